using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using Xunit;
using ZalroRix.Utilities.EsrStatements;

namespace ZalroRix.Utilities.Tests
{
    public class EsrStatementsTests
    {
        private const string Participant = "010001628";
        private const string Reference = "210000000003139471430009017";
        private const string WrongCheckDigit = "210000000003139471430009018";

        private static string Type3Credit(string reference, string amount) =>
            "002" + Participant + reference + amount + "      0012" + "260313" + "260314" + "260315" + "000000000" + "0" + "         " + "0090";

        private static string Type3Total(string amount, string count, string fees) =>
            "999" + Participant + new string('9', 27) + amount + count + "260315" + fees + "000000000" + new string(' ', 13);

        private static string Type4Credit(string reference) =>
            ("011011" + Participant + reference + "CHF" + "000000004950" + new string(' ', 35) + "20260313" + "20260314" + "20260315" + "0" + "CHF" + "000120").PadRight(200);

        private static string Type4Total(string count) =>
            ("991011" + Participant + new string('9', 27) + "CHF" + "000000004950" + count + "20260315" + "CHF" + "00000000120").PadRight(200);

        private static bool Convert(string file, out XmlDocument xml, out string errorMessage)
        {
            EsrStatements.EsrStatements.InputData inputData = new EsrStatements.EsrStatements.InputData { Data = Encoding.GetEncoding("ISO-8859-1").GetBytes(file) };
            return new EsrStatements.EsrStatements().ExecuteDataConversion(new List<EsrStatements.EsrStatements.InputData> { inputData }, out xml, out errorMessage);
        }

        private static string[] Texts(XmlDocument xml, string xpath) =>
            xml.SelectNodes(xpath).Cast<XmlNode>().Select(n => n.InnerText).ToArray();

        [Fact]
        public void Type3RecordsGiveCreditsAndTheirTotal()
        {
            string file = Type3Credit(Reference, "0000001250") + "\r\n" + Type3Credit("000000000000000000123456786", "0000010000") + "\r\n"
                + Type3Total("000000011250", "000000000002", "000000180") + "\r\n";

            XmlDocument xml;
            string errorMessage;
            Assert.True(Convert(file, out xml, out errorMessage), errorMessage);

            Assert.Equal("EsrV11Type3", xml.SelectSingleNode("/Data/TransactionType/File/@Type").Value);
            string transaction = "/Data/TransactionType/File/Account/Transactions/Transaction/";
            Assert.Equal(new[] { "12.50", "100.00" }, Texts(xml, transaction + "Amount"));
            Assert.Equal(new[] { Reference, "000000000000000000123456786" }, Texts(xml, transaction + "ReferenceNo"));
            Assert.Equal(new[] { "15.03.2026", "15.03.2026" }, Texts(xml, transaction + "DateCrediting"));
            Assert.Equal(new[] { "0.90", "0.90" }, Texts(xml, transaction + "FeesInpayment"));
            Assert.Equal(new[] { "112.50" }, Texts(xml, "/Data/TransactionType/File/Account/Transactions/Total/Amount"));
        }

        [Fact]
        public void Type4RecordsGiveCreditsAndTheirTotal()
        {
            XmlDocument xml;
            string errorMessage;
            Assert.True(Convert(Type4Credit(Reference) + "\r\n" + Type4Total("000000000001") + "\r\n", out xml, out errorMessage), errorMessage);

            Assert.Equal("EsrV11Type4", xml.SelectSingleNode("/Data/TransactionType/File/@Type").Value);
            Assert.Equal(new[] { "49.50" }, Texts(xml, "/Data/TransactionType/File/Account/Transactions/Transaction/Amount"));
            Assert.Equal(new[] { "CHF" }, Texts(xml, "/Data/TransactionType/File/Account/Transactions/Transaction/CurrencyAmount"));
        }

        [Fact]
        public void IpiDebitEntryIsNoCredit()
        {
            string entry = "<Entry><Indicator>{0}</Indicator><EntryAmount currencyCode=\"CHF\">12.50</EntryAmount><EntryDate><Date>260315</Date></EntryDate><ValueDate><Date>260315</Date></ValueDate>"
                + "<NotInterestEntry xsi:type=\"Transfer\"><TransferID>T{0}</TransferID><TransferReason>11</TransferReason></NotInterestEntry></Entry>";
            string file = "<Document xmlns=\"urn:ipi\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><Advices><Advice><AdviceDate><Date>260315</Date></AdviceDate>"
                + "<AdvicedAccount><AccountID><IBAN_Identifier>CH9300762011623852957</IBAN_Identifier></AccountID><Currency>CHF</Currency>"
                + string.Format(entry, "Credit") + string.Format(entry, "Debit") + "</AdvicedAccount></Advice></Advices></Document>";

            XmlDocument xml;
            string errorMessage;
            Assert.True(Convert(file, out xml, out errorMessage), errorMessage);

            Assert.Equal("IpiXml", xml.SelectSingleNode("/Data/TransactionType/File/@Type").Value);
            Assert.Equal(new[] { "ISR credit", "ISR reversal" }, Texts(xml, "/Data/TransactionType/File/Account/Transactions/Transaction/TransactionDescription"));
            Assert.Equal(new[] { "0.00" }, Texts(xml, "/Data/TransactionType/File/Account/Transactions/Total/Amount"));
        }

        [Fact]
        public void WrongCheckDigitOrShortRecordRejectsTheFile()
        {
            XmlDocument xml;
            string errorMessage;
            Assert.False(Convert(Type3Credit(WrongCheckDigit, "0000001250") + "\r\n" + Type3Total("000000001250", "000000000001", "000000090") + "\r\n", out xml, out errorMessage));
            Assert.NotNull(errorMessage);
            Assert.Empty(Texts(xml, "//Transaction"));

            Assert.False(Convert(Type4Credit(Reference).Substring(0, 110) + "\r\n" + Type4Total("000000000001") + "\r\n", out xml, out errorMessage));
            Assert.Empty(Texts(xml, "//Transaction"));
        }

        [Fact]
        public void LettersInAnAmountAreAParseErrorOfTheFile()
        {
            XmlDocument xml;
            string errorMessage;
            Assert.False(Convert(Type3Credit(Reference, "00000012A0") + "\r\n" + Type3Total("000000001250", "000000000001", "000000090") + "\r\n", out xml, out errorMessage));
            Assert.NotNull(errorMessage);
            Assert.Empty(Texts(xml, "//Transaction"));
        }
    }
}
