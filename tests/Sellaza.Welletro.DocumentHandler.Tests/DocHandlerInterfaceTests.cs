using System.IO;
using DocHandlerInterface;
using Xunit;

namespace Sellaza.Welletro.DocumentHandler.Tests
{
    public class DocHandlerInterfaceTests
    {
        [Fact]
        public void Pain008_BuiltStepByStep_ReturnsDocumentAndIdentifiers()
        {
            // Each call returns 0 on success; the document is built in this order, from header
            // through transaction to adding it.
            var com = new FunctionPain008();

            Assert.Equal(0, com.CreateDocument());
            Assert.Equal(0, com.SetGroupHeader("", "Muster AG", "12345", "Hans Muster", "044 000 00 00"));
            Assert.Equal(0, com.CreateTransactionDirectDebit());
            Assert.Equal(0, com.SetPaymentInformation("PMT-1", "DD", "CHTA", "LSV+", "2026-12-20", "120.40", "CHF", "E2E-1"));
            Assert.Equal(0, com.SetCreditorInformation("Muster AG", "Bahnhofstrasse 1", "8001", "Zuerich", "CH", "CH9300762011623852957", "762", "", ""));
            Assert.Equal(0, com.SetDebtorInformation("Kunde AG", "Weg 2", "3000", "Bern", "CH", "CH5604835012345678009", "4835", "", ""));
            // A transaction counts only once AddTransactionDirectDebit is called, before
            // GetPain008.
            Assert.Equal(0, com.AddTransactionDirectDebit());

            Assert.Equal(0, com.GetPain008(out var pain));
            Assert.Contains("120.40", pain);
            Assert.Contains("CH5604835012345678009", pain);
            Assert.Equal(0, com.GetPain008Identifier(out var identifiers));
            // Identifiers come as name and value on separate newline-terminated lines.
            Assert.Contains("EndToEndId\nE2E-1\n", identifiers);
        }

        [Fact]
        public void Camt054_ReadFromFile_GivesOneLinePerTransaction()
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, DocumentHandlerTests.Camt054);
            string content = null, invoices = null;

            // Content holds the XML; each transaction in invoices is a semicolon-separated line
            // ending in "|".
            Assert.Equal(0, new FunctionPain008().ReadCamt054(path, 0, ref content, ref invoices));
            File.Delete(path);

            Assert.StartsWith("<?xml", content);
            Assert.Contains("E2E-75;", invoices);
            Assert.EndsWith("|", invoices);
        }

        [Fact]
        public void Camt054_TransactionWithoutDebtor_ShowsNoneOfThePreviousOne()
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, DocumentHandlerTests.Camt054.Replace("</TxDtls></NtryDtls>",
                "</TxDtls><TxDtls><Refs><EndToEndId>E2E-2</EndToEndId></Refs><Amt Ccy=\"CHF\">10.00</Amt><CdtDbtInd>CRDT</CdtDbtInd>" +
                "<BkTxCd><Domn><Cd>PMNT</Cd><Fmly><Cd>RCDT</Cd><SubFmlyCd>VCOM</SubFmlyCd></Fmly></Domn></BkTxCd><RltdPties><Cdtr><Nm>Muster AG</Nm></Cdtr></RltdPties><RltdDts><IntrBkSttlmDt>2026-12-02</IntrBkSttlmDt></RltdDts></TxDtls></NtryDtls>"));
            string content = null, invoices = null;

            Assert.Equal(0, new FunctionPain008().ReadCamt054(path, 0, ref content, ref invoices));
            File.Delete(path);

            // The second transaction has no debtor, so its debtor fields show "_" instead of the
            // first transaction's "Kunde AG".
            Assert.Contains("E2E-2;75.25;_;_;", invoices);
        }

        [Fact]
        public void Convert2IBAN_PostalAccount_GivesIban()
        {
            var account = "80-2-2";

            // The converted IBAN is written back through ref, as Account.ConvertToIBAN gives with
            // clearing 9000.
            Assert.Equal(0, new FunctionPain008().Convert2IBAN(ref account, "9000"));
            Assert.Equal("CH1409000000800000022", account);
        }
    }
}
