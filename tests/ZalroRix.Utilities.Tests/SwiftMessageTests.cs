using System.Linq;
using Xunit;
using ZalroRix.Shared.Core;
using ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions;
using ZalroRix.Utilities.SwiftMessage.Mt940.List;
using Swift = ZalroRix.Utilities.SwiftMessage.Common.SwiftMessage;

namespace ZalroRix.Utilities.Tests
{
    public class SwiftMessageTests
    {
        // Two statements of one account: 1000.00 + 200.50 - 50.00 = 1150.50, then + 49.50 = 1200.00.
        internal const string Mt940 =
            "{1:F01ZKBKCHZZ80A0000000000}{2:O9401200260302ZKBKCHZZ80A00000000002603021200N}{4:\r\n" +
            ":20:STMT0001\r\n" +
            ":25:CH9300762011623852957\r\n" +
            ":28C:1/1\r\n" +
            ":60F:C260301CHF1000,00\r\n" +
            ":61:2603010301C200,50NTRFNONREF\r\n" +
            ":86:Zahlung Meier\r\n" +
            ":61:2603020302D50,00NTRFNONREF\r\n" +
            ":86:Miete Maerz\r\n" +
            ":62F:C260302CHF{0}\r\n" +
            "-}\r\n" +
            "{1:F01ZKBKCHZZ80A0000000000}{2:O9401200260303ZKBKCHZZ80A00000000002603031200N}{4:\r\n" +
            ":20:STMT0002\r\n" +
            ":25:CH9300762011623852957\r\n" +
            ":28C:2/1\r\n" +
            ":60F:C260302CHF1150,50\r\n" +
            ":61:2603030303C49,50NTRFNONREF\r\n" +
            ":86:Zahlung Huber\r\n" +
            ":62F:C260303CHF1200,00\r\n" +
            "-}\r\n";

        private static ListTransactionsAllAccounts Parse(string closingBalance, out ParseErrors parseErrors)
        {
            string text;
            Assert.True(Swift.IsSwiftMessage(System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(Mt940.Replace("{0}", closingBalance)),
                System.Text.Encoding.GetEncoding("ISO-8859-1"), out text));
            ListTransactionsAllAccountsAllMessageTypes allMessageTypes = new Swift().GetListTransactionsAllAccountsAllMessageTypes(text, Swift.SwiftMessageType.NONE, null);
            ListTransactionsAllAccounts accounts = allMessageTypes.GetListTransactionsAllAccounts();
            parseErrors = accounts[0].GetParseErrors();
            return accounts;
        }

        [Fact]
        public void TwoStatementsOfOneAccountGiveItsTransactionsWithBalances()
        {
            ParseErrors parseErrors;
            ListTransactionsAllAccounts accounts = Parse("1150,50", out parseErrors);

            Assert.Single(accounts);
            Assert.Equal("CH9300762011623852957", accounts[0].accountInfo.clientAccountIban.iban);
            Assert.Empty(parseErrors.GetListParseErrors());
            AccountTransaction[] transactions = accounts[0].listAccountTransactions.ToArray();
            Assert.Equal(new double?[] { 200.50, -50.00, 49.50 }, transactions.Select(t => t.amount.value));
            Assert.Equal(new double?[] { 1000.00, 1200.50, 1150.50 }, transactions.Select(t => t.openingBalance.balance.GetRoundedValue()));
            Assert.Equal(new double?[] { 1200.50, 1150.50, 1200.00 }, transactions.Select(t => t.closingBalance.balance.GetRoundedValue()));
            Assert.Equal("Miete Maerz", transactions[1].listStatementDescriptions[0]);
            Assert.Equal(new System.DateTime(2026, 3, 2), transactions[1].bookingDate.date);
        }

        [Fact]
        public void ClosingBalanceThatDoesNotAddUpIsReported()
        {
            ParseErrors parseErrors;
            ListTransactionsAllAccounts accounts = Parse("1100,00", out parseErrors);

            ParseError balanceError = Assert.Single(parseErrors.GetListParseErrors());
            Assert.Equal(ParseError.ErrorLevel.Warning, balanceError.errorLevel);
            Assert.Contains("1100.00", balanceError.errorText);
            Assert.False(accounts.HasErrors());
        }

        [Fact]
        public void BookingDateThatIsNotANumberExpandsToNothing()
        {
            Assert.Null(ZalroRix.Utilities.SwiftMessage.Common.SwiftMessageText.ExpandBookingDate("03AB", "260301"));
        }
    }
}
