using Xunit;
using ZalroRix.Utilities.SharedUtilities.Data.AccountInfos;

namespace ZalroRix.Utilities.Tests
{
    public class IbanTests
    {
        [Fact]
        public void An_iban_with_wrong_check_digits_still_gives_its_clearing_number()
        {
            ClearingNumber clearingNumber = null;

            // The check digits are wrong, yet the clearing number is still cut from the IBAN
            // without its leading zeros: 00762 gives 762.
            Iban.Create("CH94 0076 2011 6238 5295 7", ref clearingNumber);

            Assert.Equal("762", clearingNumber.clearingNumber);
        }
    }
}
