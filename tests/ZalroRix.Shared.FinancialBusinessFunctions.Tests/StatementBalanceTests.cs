using System;
using System.IO;
using System.Linq;
using Xunit;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.Tests;
using ZalroRix.Shared.FinancialBusinessFunctions.ImportExport;

namespace ZalroRix.Shared.FinancialBusinessFunctions.Tests
{
    /// <summary>
    /// The balances a statement file hands over: the account shows the statement's closing balance, and each
    /// transaction the balance after it.
    /// </summary>
    public class StatementBalanceTests : IDisposable
    {
        private readonly TestDatabases databases = new TestDatabases();
        private readonly Guid account;

        /// <summary>
        /// The account is inserted after the mandator is made current.
        /// </summary>
        public StatementBalanceTests()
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
            account = Account.InsertAccount(KindOfDB.UserData, ImportTests.Iban1, DebitAccountType.Bank, "", "762", "Betriebskonto", new StructuredAddress { Name = "Muster AG" }, "CHF", "");
        }

        public void Dispose() => databases.Dispose();

        /// <summary>
        /// The helper is itself named Import, so the Import class has to be reached through its
        /// namespace.
        /// </summary>
        private bool Import(string name, string content)
        {
            string path = Path.Combine(databases.Folder, name);
            File.WriteAllText(path, content);
            return ImportExport.Import.MT940(WorkCommand.MT940Import, path, out _);
        }

        /// <summary>Amount and closing balance of each booked transaction, oldest first.</summary>
        private (decimal, decimal?)[] Transactions()
        {
            var transactions = new AccountTransactionCollection(KindOfDB.UserData);
            transactions.Query.Where(transactions.Query.AccountId == account);
            transactions.Query.Load();
            // Each entry has its own booking date, so ordering by BookingDate fixes the order.
            return transactions.OrderBy(t => t.BookingDate).Select(t => (t.Amount.Value, t.ClosingBalance)).ToArray();
        }

        private double Balance() => Account.GetAccount(KindOfDB.UserData, account).Balance.Value;

        /// <summary>
        /// 15000.00 + 2000.00 = 17000.00, and - 140.35 = 16859.65, the :62F closing. With false,
        /// the :64 line is null and filtered out.
        /// </summary>
        private static string Mt940(bool withAvailableBalance) => string.Join("\r\n", new[]
        {
            ":20:STMT1", ":25:" + ImportTests.Iban1, ":28C:1/1",
            ":60F:C261130CHF15000,00",
            ":61:2612011201C2000,00NTRFNONREF", ":86:Zahlung Kunde",
            ":61:2612021202D140,35NTRFNONREF", ":86:Belastung Lieferant",
            ":62F:C261202CHF16859,65",
            withAvailableBalance ? ":64:C261202CHF16859,65" : null,
            "-",
        }.Where(line => line != null));

        /// <summary>
        /// Only the type code of the opening balance varies. 500.00 + 20.00 = 520.00, and - 100.00
        /// = 420.00, the CLBD closing.
        /// </summary>
        private static string Camt053(string openingCode) => @"<?xml version=""1.0"" encoding=""UTF-8""?>
<Document xmlns=""urn:iso:std:iso:20022:tech:xsd:camt.053.001.04"">
  <BkToCstmrStmt>
    <GrpHdr><MsgId>STMT-MSG-1</MsgId><CreDtTm>2026-12-02T10:00:00</CreDtTm></GrpHdr>
    <Stmt>
      <Id>STMT-1</Id><ElctrncSeqNb>1</ElctrncSeqNb><CreDtTm>2026-12-02T10:00:00</CreDtTm>
      <Acct><Id><IBAN>" + ImportTests.Iban1 + @"</IBAN></Id><Ccy>CHF</Ccy></Acct>
      <Bal><Tp><CdOrPrtry><Cd>" + openingCode + @"</Cd></CdOrPrtry></Tp><Amt Ccy=""CHF"">500.00</Amt><CdtDbtInd>CRDT</CdtDbtInd><Dt><Dt>2026-11-30</Dt></Dt></Bal>
      <Bal><Tp><CdOrPrtry><Cd>CLBD</Cd></CdOrPrtry></Tp><Amt Ccy=""CHF"">420.00</Amt><CdtDbtInd>CRDT</CdtDbtInd><Dt><Dt>2026-12-02</Dt></Dt></Bal>
      <Ntry><Amt Ccy=""CHF"">20.00</Amt><CdtDbtInd>CRDT</CdtDbtInd><Sts>BOOK</Sts><BookgDt><Dt>2026-12-01</Dt></BookgDt><ValDt><Dt>2026-12-01</Dt></ValDt><AcctSvcrRef>REF-1</AcctSvcrRef></Ntry>
      <Ntry><Amt Ccy=""CHF"">100.00</Amt><CdtDbtInd>DBIT</CdtDbtInd><Sts>BOOK</Sts><BookgDt><Dt>2026-12-02</Dt></BookgDt><ValDt><Dt>2026-12-02</Dt></ValDt><AcctSvcrRef>REF-2</AcctSvcrRef></Ntry>
    </Stmt>
  </BkToCstmrStmt>
</Document>";

        [Fact]
        public void Mt940_gives_the_account_its_closing_balance_and_each_transaction_the_balance_after_it()
        {
            Assert.True(Import("auszug.mt940", Mt940(true)));

            // Each transaction carries the running balance after it, counted on from the opening
            // balance.
            Assert.Equal(new (decimal, decimal?)[] { (2000.00m, 17000.00m), (-140.35m, 16859.65m) }, Transactions());
            Assert.Equal(16859.65, Balance(), 2);
        }

        [Fact]
        public void Mt940_without_available_balance_is_imported()
        {
            Assert.True(Import("auszug.mt940", Mt940(false)));

            // Without :64 the account still gets the 16859.65 carried by :62F.
            Assert.Equal(16859.65, Balance(), 2);
        }

        /// <summary>
        /// All three opening codes must give the same balances.
        /// </summary>
        [Theory]
        [InlineData("PRCD")]
        [InlineData("OPBD")]
        [InlineData("ITBD")]
        public void Camt053_gives_the_account_its_closing_booked_balance(string openingCode)
        {
            Assert.True(Import("auszug.xml", Camt053(openingCode)));

            Assert.Equal(new (decimal, decimal?)[] { (20.00m, 520.00m), (-100.00m, 420.00m) }, Transactions());
            Assert.Equal(420.00, Balance(), 2);
        }

        [Fact]
        public void Camt053_without_closing_booked_balance_stores_no_transaction_balances()
        {
            // With CLBD renamed to CLAV the file has no closing booked balance; the transactions
            // get null balances.
            Assert.True(Import("auszug.xml", Camt053("PRCD").Replace("<Cd>CLBD</Cd>", "<Cd>CLAV</Cd>")));

            Assert.Equal(new (decimal, decimal?)[] { (20.00m, null), (-100.00m, null) }, Transactions());
        }
    }
}
