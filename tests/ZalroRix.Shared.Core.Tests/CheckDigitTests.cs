using SELLAZA.CoreLib;
using Xunit;

namespace ZalroRix.Shared.Core.Tests
{
    public class CheckDigitTests
    {
        [Fact]
        public void IsIBANSortsByFormCheckDigitsAndCountry()
        {
            // Grouping spaces are accepted. A changed last digit or a missing digit both give
            // InvalidIBAN.
            Assert.Equal(IBANType.IBAN, IBANFunc.IsIBAN("CH93 0076 2011 6238 5295 7"));
            Assert.Equal(IBANType.IBAN, IBANFunc.IsIBAN("DE89 3704 0044 0532 0130 00"));
            Assert.Equal(IBANType.InvalidIBAN, IBANFunc.IsIBAN("CH93 0076 2011 6238 5295 8"));
            Assert.Equal(IBANType.InvalidIBAN, IBANFunc.IsIBAN("CH93 0076 2011 6238 5295"));
            // With the second argument true, an otherwise valid German IBAN is refused by its
            // country.
            Assert.Equal(IBANType.InvalidCountryCode, IBANFunc.IsIBAN("DE89370400440532013000", true));
            // A postal account in display form is SwissPK. Free text and null are NoIBAN, not an
            // exception.
            Assert.Equal(IBANType.SwissPK, IBANFunc.IsIBAN("80-2-2"));
            Assert.Equal(IBANType.NoIBAN, IBANFunc.IsIBAN("Konto 4711"));
            Assert.Equal(IBANType.NoIBAN, IBANFunc.IsIBAN(null));
        }

        [Fact]
        public void SwissIBANPartsAndFormats()
        {
            Assert.Equal("9000", IBANFunc.ExtractClearing("CH14 0900 0000 8000 0002 2"));
            // A non-Swiss IBAN has no clearing, so the result is empty.
            Assert.Equal(string.Empty, IBANFunc.ExtractClearing("DE89370400440532013000"));
            Assert.True(IBANFunc.IsPostfinanceIBAN("CH1409000000800000022"));
            Assert.True("CH44 3199 9123 0008 8901 2".IsSwissQRIBAN());
            Assert.False("CH93 0076 2011 6238 5295 7".IsSwissQRIBAN());
            // DisplayFormat upper-cases and groups in fours. A non-IBAN is returned unchanged.
            Assert.Equal("CH93 0076 2011 6238 5295 7", IBANFunc.DisplayFormat("ch9300762011623852957"));
            Assert.Equal("CH9300762011623852957", IBANFunc.TransferFormat("CH93 0076 2011 6238 5295 7"));
            Assert.Equal("80-2-2", IBANFunc.DisplayFormat("80-2-2"));
        }

        [Fact]
        public void Modulo10RecursiveAndPostalAccountFormats()
        {
            // Spaces are ignored. A changed last digit, a letter or null all give false.
            Assert.True(ESRFunc.Modulo10("21 00000 00003 13947 14300 09017"));
            Assert.False(ESRFunc.Modulo10("210000000003139471430009018"));
            Assert.False(ESRFunc.Modulo10("21A"));
            Assert.False(ESRFunc.Modulo10(null));

            // The middle part is padded to six digits: 01 + 000162 + 8 = "010001628", nine digits
            // that still pass Modulo10.
            Assert.Equal("010001628", ESRFunc.TransferFormatTN("01-162-8"));
            Assert.True(ESRFunc.Modulo10(ESRFunc.TransferFormatTN("01-162-8")));
            // The reverse step drops the middle part's leading zeros: 80 + 000002 + 2 becomes
            // "80-2-2".
            Assert.Equal("80-2-2", ESRFunc.DisplayFormatPK("800000022"));

            string notAnAccount = "12-34";
            // The ref overload returns false on a non-account and leaves the input unchanged.
            Assert.False(ESRFunc.DisplayFormatPK(ref notAnAccount));
            Assert.Equal("12-34", notAnAccount);

            Assert.Equal("21 00000 00003 13947 14300 09017", ESRFunc.DisplayFormatRN("210000000003139471430009017"));
            // The account is not part of the result. The spaces are removed and the reference is
            // left-padded with zeros to 27 digits.
            Assert.Equal("000000000000000000000123453", ESRFunc.TransferFormatRN("01-162-8", "12345 3"));
        }
    }
}
