using System.IO;
using System.Text;
using Sellaza.Welletro.Common.Service;
using Sellaza.Welletro.Core.Service.DataContracts;
using Sellaza.Welletro.Portable.FormatHandler;
using Xunit;

namespace Sellaza.Welletro.Common.Tests
{
    public class FormatHandlerTests
    {
        [Theory]
        [InlineData("CH93 0076 2011 6238 5295 7", true)]
        [InlineData("CH9300762011623852958", false)] // check digits (modulo 97)
        [InlineData("CH930076201162385295", false)]  // length of a Swiss IBAN
        [InlineData("", false)]
        public void Iban(string account, bool valid)
        {
            Assert.Equal(valid, Account.IsValidBankAccount(account));
        }

        [Theory]
        [InlineData("CH44 3199 9123 0008 8901 2", true)]
        [InlineData("CH9300762011623852957", false)] // IID outside 30000-31999
        [InlineData("CH4431999123000889013", false)] // QR-IID, broken check digits
        public void QrIban(string account, bool valid)
        {
            Assert.Equal(valid, Account.IsValidQrIban(account));
        }

        [Theory]
        [InlineData("21 00000 00003 13947 14300 09017", true)]
        [InlineData("210000000003139471430009016", false)] // check digit (modulo 10 recursive)
        [InlineData("2100000000031394714300090", false)]   // length
        public void IsrReference(string reference, bool valid)
        {
            Assert.Equal(valid, ESRNumber.IsValid(reference));
            Assert.Equal(valid, Account.IsValidQrReference(reference));
        }

        [Fact]
        public void ShortIsrReferenceIsNoQrReference()
        {
            Assert.True(ESRNumber.IsValid("0000000000000011"));
            Assert.False(Account.IsValidQrReference("0000000000000011"));
        }

        [Theory]
        [InlineData("01-162-8", true, true)]
        [InlineData("010001628", true, true)]
        [InlineData("01-162-7", false, false)] // check digit
        [InlineData("80-2-2", false, true)]    // a postal account, no ISR prefix
        [InlineData("80-2", false, false)]
        public void IsrParticipantAndPostalAccount(string account, bool isr, bool postal)
        {
            Assert.Equal(isr, Account.IsValidEsrAccount(account));
            Assert.Equal(postal, Account.IsValidPostalAccount(account));
        }

        [Fact]
        public void PostalAccountToIbanAndBack()
        {
            var iban = Account.ConvertToIBAN("CH", "9000", "80-2-2");

            Assert.Equal("CH1409000000800000022", iban);
            Assert.True(iban.IsIBANSwissPostalAccount());
            var data = Account.GetIBANData(iban);
            Assert.Equal("CH", data.CountryCode);
            Assert.Equal("09000", data.BCNumber);
            Assert.Equal("800000022", data.AccountNumber.TrimStart('0'));
            Assert.Throws<System.FormatException>(() => Account.GetIBANData("CH1409000000800000023"));
        }

        [Theory]
        [InlineData("UBSWCHZH80A", true)]
        [InlineData("POFICHBE", true)]
        [InlineData("POFICHBE1", false)]
        [InlineData("pofichbe", false)]
        public void Bic(string bic, bool valid)
        {
            Assert.Equal(valid, FinancialInstitution.IsBICValid(bic));
        }

        [Fact]
        public void ColumnReaderReadsCsvLinesUpToEndMark()
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, "Id;Name;Count\n// remark\n1;\"a;b\";x\n\n2;c;5 // rest\nEND\n3;d;6\n");
            try
            {
                using (var reader = new ColumnReader(path, Encoding.UTF8))
                {
                    Assert.Equal("a;b", reader["Name"]);
                    Assert.Null(reader.GetInt("Count"));
                    reader.Next();
                    Assert.Equal(5, reader.GetInt("Count"));
                    reader.Next();
                    Assert.True(reader.End);
                    Assert.Contains("Invalid integer value \"\"x\"\"", reader.LogText.ToString()); // CSV-quoted
                    Assert.Throws<Sellaza.Welletro.DotNetExtensions.Exceptions.InvalidArgumentException>(() => reader.ColumnIndex("Missing"));
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void CryptographerTellsItsOwnCipherTextFromPlainText()
        {
            var cryptographer = new Cryptographer("password", "salt-value");
            Assert.True(cryptographer.IsDataEncrypted(cryptographer.Encrypt("Kontoauszug")));
            Assert.False(cryptographer.IsDataEncrypted("Kontoauszug"));
            Assert.True(cryptographer.IsDataEncrypted(cryptographer.Encrypt(Encoding.UTF8.GetBytes("Kontoauszug"))));
            Assert.False(cryptographer.IsDataEncrypted(Encoding.UTF8.GetBytes("Kontoauszug")));
        }
    }

    public class DataContractTests
    {
        [Fact]
        public void BulkItemState_TakesTheZeroStateBack()
        {
            var item = new BulkItemStateDTO<OperationState> { OperationState = OperationState.Fail };

            item.OperationState = OperationState.Success;

            Assert.Equal(OperationState.Success, item.OperationState);
        }

        [Fact]
        public void CollateralArrangement_HashesWithoutNominalAmount()
        {
            var arrangement = new CollateralArrangementDTO { NominalAmount = null };

            Assert.Equal(arrangement.GetHashCode(), arrangement.GetHashCode());
        }

        [Fact]
        public void CopyFromAndClear_KeepNoOldMember()
        {
            var createdAt = new System.DateTime(2024, 5, 6);
            Assert.Equal(createdAt, new DocumentDTO().CopyFrom(new DocumentDTO { CreatedAt = createdAt }).CreatedAt);
            Assert.Equal("Lohnkonto", new EDocumentListViewDTO().CopyFrom(new EDocumentListViewDTO { AccountName = "Lohnkonto" }).AccountName);
            var logo = new byte[] { 1, 2 };
            Assert.Same(logo, new MandatorDTO().CopyFrom(new MandatorDTO { Logo = logo }).Logo);
            var account = new SummaryAccountDTO { MandatorId = System.Guid.NewGuid() };
            account.Clear();
            Assert.Equal(System.Guid.Empty, account.MandatorId);
        }
    }
}
