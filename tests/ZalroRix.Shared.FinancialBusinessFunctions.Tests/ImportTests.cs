using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.Tests;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.FinancialBusinessFunctions.ImportExport;

namespace ZalroRix.Shared.FinancialBusinessFunctions.Tests
{
    /// <summary>
    /// The local import jobs of Import on a fresh copy of the template databases: two accounts of the current
    /// mandator, files for one of them.
    /// </summary>
    public class ImportTests : IDisposable
    {
        internal const string Iban1 = "CH9300762011623852957";
        internal const string Iban2 = "CH5604835012345678009";
        internal const string QrIban = "CH4431999123000889012";

        private readonly TestDatabases databases = new TestDatabases();
        private readonly Guid account1;
        private readonly Guid account2;

        /// <summary>
        /// Each test gets fresh databases. The mandator is made current and the user an
        /// administrator before the two accounts are inserted.
        /// </summary>
        public ImportTests()
        {
            var mandator = new Mandator(KindOfDB.UserData, DbOpenMode.ReadWrite);
            mandator.AddNew();
            mandator.Name = "Muster AG";
            mandator.Number = 1;
            mandator.DBType = 0;
            mandator.Id = Guid.NewGuid();
            mandator.Save();
            UserContext.Instance.CurrentMandatorId = mandator.MandatorId.Value;
            UserContext.Instance.UserIsAdmin = true;

            account1 = Account.InsertAccount(KindOfDB.UserData, Iban1, DebitAccountType.Bank, "", "762", "Betriebskonto", new StructuredAddress { Name = "Muster AG" }, "CHF", "");
            account2 = Account.InsertAccount(KindOfDB.UserData, Iban2, DebitAccountType.Bank, "", "4835", "Lohnkonto", new StructuredAddress { Name = "Muster AG" }, "CHF", "");
            // Import keeps static state (isrFileList, newAccounts) that the tests read after each
            // import.
            Import.InitImport();
        }

        public void Dispose() => databases.Dispose();

        private string WriteFile(string name, string content)
        {
            string path = Path.Combine(databases.Folder, name);
            File.WriteAllText(path, content);
            return path;
        }

        /// <summary>
        /// Sorted ascending, so the order of booking does not matter; debits come back negative,
        /// e.g. -100.00 before 250.50.
        /// </summary>
        private static decimal[] Amounts(Guid accountId)
        {
            var transactions = new AccountTransactionCollection(KindOfDB.UserData);
            transactions.Query.Where(transactions.Query.AccountId == accountId);
            transactions.Query.Load();
            return transactions.Select(t => t.Amount.Value).OrderBy(a => a).ToArray();
        }

        /// <summary>The account shows the balance stored with its latest booked transaction.</summary>
        private static void AssertBalanceOfLastTransaction(Guid accountId)
        {
            decimal? last = AccountTransaction.SearchLastBalance(KindOfDB.UserData, accountId);
            Assert.True(last.HasValue);
            // Balance is a double, hence the cast and the comparison to 2 decimal places.
            Assert.Equal((double)last.Value, Account.GetAccount(KindOfDB.UserData, accountId).Balance.Value, 2);
        }

        /// <summary>
        /// Opening 1000.00 + 250.50 - 100.00 = 1150.50, the closing balance in :62F and :64.
        /// </summary>
        internal static string Mt940(string iban) => string.Join("\r\n",
            ":20:STMT1",
            ":25:" + iban,
            ":28C:1/1",
            ":60F:C261130CHF1000,00",
            ":61:2612011201C250,50NTRFNONREF",
            ":86:Zahlung Kunde",
            ":61:2612011201D100,00NTRFNONREF",
            ":86:Belastung Lieferant",
            ":62F:C261201CHF1150,50",
            ":64:C261201CHF1150,50",
            "-");

        /// <summary>
        /// Opening 500.00 + 20.00 - 100.00 = 420.00, the CLBD balance. The names in RltdPties
        /// become the booking texts checked below.
        /// </summary>
        internal static string Camt053(string iban) => @"<?xml version=""1.0"" encoding=""UTF-8""?>
<Document xmlns=""urn:iso:std:iso:20022:tech:xsd:camt.053.001.04"">
  <BkToCstmrStmt>
    <GrpHdr><MsgId>STMT-MSG-1</MsgId><CreDtTm>2026-12-01T10:00:00</CreDtTm></GrpHdr>
    <Stmt>
      <Id>STMT-1</Id><ElctrncSeqNb>1</ElctrncSeqNb><CreDtTm>2026-12-01T10:00:00</CreDtTm>
      <Acct><Id><IBAN>" + iban + @"</IBAN></Id><Ccy>CHF</Ccy></Acct>
      <Bal><Tp><CdOrPrtry><Cd>PRCD</Cd></CdOrPrtry></Tp><Amt Ccy=""CHF"">500.00</Amt><CdtDbtInd>CRDT</CdtDbtInd><Dt><Dt>2026-11-30</Dt></Dt></Bal>
      <Bal><Tp><CdOrPrtry><Cd>CLBD</Cd></CdOrPrtry></Tp><Amt Ccy=""CHF"">420.00</Amt><CdtDbtInd>CRDT</CdtDbtInd><Dt><Dt>2026-12-01</Dt></Dt></Bal>
      <Ntry><Amt Ccy=""CHF"">20.00</Amt><CdtDbtInd>CRDT</CdtDbtInd><Sts>BOOK</Sts><BookgDt><Dt>2026-12-01</Dt></BookgDt><ValDt><Dt>2026-12-01</Dt></ValDt><AcctSvcrRef>REF-1</AcctSvcrRef>
        <NtryDtls><TxDtls><Amt Ccy=""CHF"">20.00</Amt><CdtDbtInd>CRDT</CdtDbtInd><RltdPties><Dbtr><Nm>Kunde AG</Nm></Dbtr><Cdtr><Nm>Muster AG</Nm></Cdtr></RltdPties></TxDtls></NtryDtls></Ntry>
      <Ntry><Amt Ccy=""CHF"">100.00</Amt><CdtDbtInd>DBIT</CdtDbtInd><Sts>BOOK</Sts><BookgDt><Dt>2026-12-01</Dt></BookgDt><AcctSvcrRef>REF-2</AcctSvcrRef>
        <NtryDtls><TxDtls><Amt Ccy=""CHF"">100.00</Amt><CdtDbtInd>DBIT</CdtDbtInd><RltdPties><Dbtr><Nm>Muster AG</Nm></Dbtr><Cdtr><Nm>Lieferant GmbH</Nm></Cdtr></RltdPties></TxDtls></NtryDtls></Ntry>
    </Stmt>
  </BkToCstmrStmt>
</Document>";

        /// <summary>
        /// One credit of 75.25 with a QRR reference, on the account whose IBAN is passed in.
        /// </summary>
        internal static string Camt054(string iban) => @"<?xml version=""1.0"" encoding=""UTF-8""?>
<Document xmlns=""urn:iso:std:iso:20022:tech:xsd:camt.054.001.04"">
  <BkToCstmrDbtCdtNtfctn>
    <GrpHdr><MsgId>NTF-MSG-1</MsgId><CreDtTm>2026-12-02T08:00:00</CreDtTm></GrpHdr>
    <Ntfctn>
      <Id>NTF-1</Id><CreDtTm>2026-12-02T08:00:00</CreDtTm>
      <Acct><Id><IBAN>" + iban + @"</IBAN></Id></Acct>
      <Ntry><Amt Ccy=""CHF"">75.25</Amt><CdtDbtInd>CRDT</CdtDbtInd><Sts>BOOK</Sts><BookgDt><Dt>2026-12-02</Dt></BookgDt><ValDt><Dt>2026-12-02</Dt></ValDt><NtryRef>" + QrIban + @"</NtryRef><AcctSvcrRef>NTF-REF-1</AcctSvcrRef>
        <NtryDtls><TxDtls><Refs><EndToEndId>E2E-75</EndToEndId></Refs><Amt Ccy=""CHF"">75.25</Amt><CdtDbtInd>CRDT</CdtDbtInd>
          <BkTxCd><Domn><Cd>PMNT</Cd><Fmly><Cd>RCDT</Cd><SubFmlyCd>VCOM</SubFmlyCd></Fmly></Domn></BkTxCd>
          <RltdPties><Dbtr><Nm>Kunde AG</Nm></Dbtr></RltdPties><RltdDts><AccptncDtTm>2026-12-01T12:00:00</AccptncDtTm></RltdDts>
          <RmtInf><Strd><CdtrRefInf><Tp><CdOrPrtry><Prtry>QRR</Prtry></CdOrPrtry></Tp><Ref>000000000000000000012345676</Ref></CdtrRefInf></Strd></RmtInf></TxDtls></NtryDtls>
      </Ntry>
    </Ntfctn>
  </BkToCstmrDbtCdtNtfctn>
</Document>";

        /// <summary>
        /// OrgnlMsgId, count and sum (MSG-1, 2, 350.75) are those of the export test's document.
        /// </summary>
        internal const string Pain002 = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<Document xmlns=""http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd"">
  <CstmrPmtStsRpt>
    <GrpHdr><MsgId>STS-1</MsgId><CreDtTm>2026-12-03T09:00:00</CreDtTm></GrpHdr>
    <OrgnlGrpInfAndSts><OrgnlMsgId>MSG-1</OrgnlMsgId><OrgnlMsgNmId>pain.001.001.03.ch.02</OrgnlMsgNmId><OrgnlNbOfTxs>2</OrgnlNbOfTxs><OrgnlCtrlSum>350.75</OrgnlCtrlSum><GrpSts>RJCT</GrpSts></OrgnlGrpInfAndSts>
  </CstmrPmtStsRpt>
</Document>";

        [Fact]
        public void Mt940_file_books_its_transactions_and_balance_on_the_statement_account()
        {
            Assert.True(Import.MT940(WorkCommand.MT940Import, WriteFile("auszug.mt940", Mt940(Iban1)), out var newAccounts));

            Assert.Empty(newAccounts);
            Assert.Equal(new[] { -100.00m, 250.50m }, Amounts(account1));
            Assert.Empty(Amounts(account2));
            AssertBalanceOfLastTransaction(account1);
            // account2 got no statement, so its balance stays unset.
            Assert.Null(Account.GetAccount(KindOfDB.UserData, account2).Balance);
        }

        [Fact]
        public void Camt053_file_books_its_transactions_and_balance_on_the_statement_account()
        {
            // The same MT940 entry point takes a camt.053 file.
            Assert.True(Import.MT940(WorkCommand.MT940Import, WriteFile("auszug.xml", Camt053(Iban2)), out var newAccounts));

            Assert.Empty(newAccounts);
            Assert.Equal(new[] { -100.00m, 20.00m }, Amounts(account2));
            Assert.Empty(Amounts(account1));
            AssertBalanceOfLastTransaction(account2);
            // the account's statement lists them with their counterparties
            var statement = VWAccountTransaction.LoadAllWithFilter(new StatementFilter(), account2, new DateTime(2026, 12, 1), new DateTime(2026, 12, 1));
            // The filter spans the single day 1 Dec 2026, the booking date of both entries.
            Assert.Equal(new[] { "Kunde AG", "Lieferant GmbH" }, statement.Select(t => t.GetBookingtextAsString()).OrderBy(t => t));
        }

        [Fact]
        public void Camt054_qr_credit_is_stored_as_esr_statement_of_its_account()
        {
            Assert.True(Import.Camt054(WorkCommand.ESRDownload, Encoding.UTF8.GetBytes(Camt054(Iban1))));

            var statements = new EsrStatementCollection(KindOfDB.UserData);
            statements.LoadAll();
            var statement = Assert.Single(statements);
            Assert.Equal(account1, statement.AccountId);
            Assert.Equal(75.25m, statement.Amount);
            Assert.Equal("000000000000000000012345676", statement.ReferenceNo);
            // The import records one ISR file, tied to the statement's account.
            Assert.Equal(account1, Assert.Single(Import.isrFileList).AccountId);

            // a notification for an account not set up yet takes the unknown-account path: the account is created
            Assert.True(Import.Camt054(WorkCommand.ESRDownload, Encoding.UTF8.GetBytes(Camt054("CH3500762000123456789"))));
            // An unknown IBAN creates exactly one account, and the ISR file is tied to that new
            // account.
            Assert.Equal(Assert.Single(Import.newAccounts), Assert.Single(Import.isrFileList).AccountId);
            Assert.Equal("CH3500762000123456789", Account.GetAccount(KindOfDB.UserData, Import.newAccounts[0]).Number);
        }

        [Fact]
        public void Zipped_camt054_stays_readable_for_the_isr_check_and_stores_its_own_content()
        {
            string path = Path.Combine(databases.Folder, "avis.zip");
            byte[] notification = Encoding.UTF8.GetBytes(Camt054(Iban1));
            using (var zip = new Ionic.Zip.ZipFile())
            {
                zip.AddEntry("avis.xml", notification);
                zip.Save(path);
            }

            // The zip goes through the statement entry point.
            Assert.True(Import.MT940(WorkCommand.MT940Import, path, out _));
            Assert.True(Import.HasNoEsrFiles());
            var files = new EsrFileCollection(KindOfDB.UserData);
            files.LoadAll();
            // The stored data is the unzipped notification, not the zip archive.
            Assert.Equal(notification, Assert.Single(files).FileData);
        }

        [Fact]
        public void Pain002_is_read_for_protocol_downloads_and_refused_as_statement()
        {
            byte[] report = Encoding.UTF8.GetBytes(Pain002);

            Assert.True(Import.GetPain002Infos(report, out string messageId, out string originalMessageId));
            Assert.Equal("STS-1", messageId);
            Assert.Equal("MSG-1", originalMessageId);
            // The command decides: the same report is accepted as a protocol download and refused
            // as a statement import.
            Assert.True(Import.ImportStream(WorkCommand.DTAProtocolDownload, new MemoryStream(report), report, null, out _, out _));
            Assert.False(Import.ImportStream(WorkCommand.MT940Import, new MemoryStream(report), report, null, out _, out _));

            // a statement is no status report
            byte[] statement = Encoding.UTF8.GetBytes(Camt053(Iban1));
            Assert.False(Import.GetPain002Infos(statement, out _, out _));
        }
    }
}
