/*
 * Copies finance data from the Access databases in one mandator folder into SQLite databases, one
 * per ledger file. FillSqliteDatabase reads the shared document tables once from wfadata20.mdb
 * when it exists. For each *.WinFIBU.mdb ledger it then creates a SQLite database, updates a copy
 * of the ledger through a single DbUpdater, reads its journal, period and account tables, and maps
 * every table into FGSelteDor rows with the Populate methods. PopulateInvoice fills a per-ledger
 * set of kept invoice IDs, which the item and dunning mappers then filter on. Each ledger's
 * inserts run on a background task, and all tasks are awaited before the migrated DB folder is
 * removed.
 */
namespace SELLAZA.DataMigration.Utils
{
    using ZalroRix.Shared.DAL.DalUserData;
    using SELLAZA.DataMigration.DB.AccessDb;
    using SELLAZA.DataMigration.DB.AccessDb.Finance;
    using SELLAZA.DataMigration.DB.AccessDb.Finance.SQliteDb;
    using SELLAZA.DataMigration.Entities;
    using SELLAZA.DataMigration.Finance.DB;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using SELLAZA.DataMigration.Utils.Mapper;

    /// <summary>
    /// Migrate finance information
    /// </summary>
    /// /// <seealso cref="SELLAZA.DataMigration.Utils.BaseMigrator" />
    public class FinanceMigrator : BaseMigrator
    {
        public FinanceMigrator(MigrationSettings migrationSettings, IMapper mapper) : base(migrationSettings, mapper)
        {
        }

        /// <summary>
        /// Gets the SQLite command script.
        /// </summary>
        /// <value>
        /// The SQLite command script.
        /// </value>
        protected override string sqliteCommandScript => ResourcesFG.LanrelorDbSqliteFinanceScript;

        /// <summary>
        /// Gets the migration message.
        /// </summary>
        /// <value>
        /// The migration message.
        /// </value>
        protected override string MigrationMessage => "Migrate finance";

        /// <summary>
        /// Fills the SQLite database.
        /// </summary>
        /// <param name="accessPath">The access path.</param>
        /// <param name="mandator">The mandator.</param>
        protected override void FillSqliteDatabase(string accessPath, Mandator mandator)
        {
            try
            {
                // Only ledger files directly inside accessPath are taken, and any path containing
                // wfadata20 is left out (see GetAllFibuDatabases).
                List<string> fibuDatabases = this.GetAllFibuDatabases(accessPath);
                // The path is built by plain concatenation, so accessPath must already end with a
                // directory separator or the file is never found.
                var wfDataPath = accessPath + @"wfadata20.mdb";
                var mandantenNo = mandator.Number.Value.ToString().PadLeft(3, '0');

                // The shared data file is optional; when it is missing the update is skipped and
                // every document list below stays empty.
                var hasWfData = File.Exists(wfDataPath);
                var dbUpdater = new DbUpdater();
                // A failed update removes the migrated DB folder before throwing, so no partial
                // copies are left behind.
                if (hasWfData && !dbUpdater.UpdatedWfadata(wfDataPath))
                {
                    DbUpdater.RemoveMigratedDBFolder();
                    throw new Exception("Updating version of " + wfDataPath + " was unsuccessful!");
                }

                // Reading goes to the copy the updater produced, not to the source file, so the
                // source is not opened by the context.
                string wfDataOldPath = dbUpdater.CopiedWfadataName;

                // These lists start empty so the per-ledger mapping still runs without wfadata20;
                // it then yields no invoices, institutions, items, dunning rows or unassigned
                // payments.
                List<DocumentText> documentText = new List<DocumentText>();
                List<DocumentBesr> documentBesr = new List<DocumentBesr>();
                List<DocumentDetail> documentDetail = new List<DocumentDetail>();
                List<DocumentMahn> documentMahn = new List<DocumentMahn>();
                List<DocumentMaster> documentMaster = new List<DocumentMaster>();
                List<ESRConfig> eSRConfig = new List<ESRConfig>();
                List<CustomerTitle> customerTitle = new List<CustomerTitle>();
                if (hasWfData)
                {
                    // Every table is materialized with ToList inside the using block, so the lists
                    // stay usable after the context and connection are disposed.
                    using (var connectionManager = new AccessDbConnectionManager())
                    using (var dbContext = new FinanceDbContextWfData(connectionManager, wfDataOldPath))
                    {
                        documentText = dbContext.DocumentText.ToList();
                        documentBesr = dbContext.DocumentBesr.ToList();
                        documentDetail = dbContext.DocumentDetail.ToList();
                        documentMahn = dbContext.DocumentMahn.ToList();
                        documentMaster = dbContext.DocumentMaster.ToList();
                        eSRConfig = dbContext.ESRConfig.ToList();
                        customerTitle = dbContext.CustomerTitle.ToList();
                    }
                }

                // Collects one insert task per ledger so the ledgers are written in parallel and
                // awaited together at the end.
                List<Task> tasks = new List<Task>();

                foreach (string fibuDatabase in fibuDatabases)
                {
                    // The SQLite name is the mandator ID, a dot and the ledger file name without
                    // its suffix; for example ID 12 and ledger Main.WinFIBU.mdb give 12.Main.
                    var dbName = $@"{mandator.MandatorId.Value}.{Path.GetFileName(fibuDatabase).Replace(".WinFIBU.mdb", string.Empty)}";
                    string sqliteMandantFibuConnection = this.CreateSqliteDatabase(dbName);

                    // The same DbUpdater is reused for every ledger, so CopiedWinFibuName must be
                    // read right after this call, before the next ledger's update replaces it.
                    if (!dbUpdater.UpdatedWinFibu(fibuDatabase))
                    {
                        DbUpdater.RemoveMigratedDBFolder();
                        throw new Exception("Updating version of " + fibuDatabase + " was unsuccessful!");
                    }

                    string newFibuDatabase = dbUpdater.CopiedWinFibuName;

                    // Not in a using block; both objects are disposed in the finally below once
                    // this ledger's tables have been read.
                    AccessDbConnectionManager connectionPlanManager = new AccessDbConnectionManager();
                    FinanceDbContext planDbContext = new FinanceDbContext(connectionPlanManager, newFibuDatabase);

                    var journalsRows = planDbContext.TBJournal.ToList();
                    var chartOfAccountRows = planDbContext.TBKontenplanPeriode.ToList();
                    var periodRows = planDbContext.TBPeriode.ToList();
                    var kontenRows = planDbContext.TBKontenplan.ToList();
                    // Fresh for each ledger; PopulateInvoice adds the DSN of every invoice it
                    // keeps, and the item and dunning mappers only take rows whose document is in
                    // this set.
                    var invoiceIds = new HashSet<int?>();

                    List<FGSelteDorJournal> journals = this.PopulateJournal(journalsRows);
                    List<FGSelteDorFinancialInstitution> financialInstitution = this.PopulateFinancialInstitution(eSRConfig);
                    // The ledger name without suffix is compared with each invoice's FIBU field to
                    // decide which ledger an invoice belongs to.
                    List<FGSelteDorInvoice> invoice = this.PopulateInvoice(documentMaster, documentText, journalsRows, customerTitle, Path.GetFileName(fibuDatabase).Replace(".WinFIBU.mdb", string.Empty), invoiceIds, fibuDatabases);
                    // Unlike the invoice call, the full file name with its suffix is passed here
                    // and stored as DbName.
                    List<FGSelteDorFiscalYear> FGSelteDorFiscalYear = this.PopulateFiscalYear(periodRows, Path.GetFileName(fibuDatabase));
                    List<FGSelteDorChartOfAccount> chartOfAccounts = this.PopulateChartOfAccounts(kontenRows);
                    List<FGSelteDorFiscalYearAccount> fiscalYearAccounts = this.PopulateFiscalYearAccount(chartOfAccountRows);
                    // Must run after PopulateInvoice, because until then invoiceIds is empty and
                    // the mapper returns no rows.
                    List<FGSelteDorInvoiceItems> invoiceItems = this.PopulateFGSelteDorInvoiceItems(documentDetail, invoiceIds);
                    List<FGSelteDorInvoiceDun> invoiceDuns = this.PopulateFGSelteDorInvoiceDun(documentMahn, invoiceIds);
                    // Unassigned payments are not filtered by invoice, so every ledger gets every
                    // BESR row.
                    List<FGSelteDorUnassignedPayM> unassignedPayMs = this.PupulateFGSelteDorUnassignedPayMs(documentBesr);

                    // The task disposes the import handler once its inserts are done.
                    var connection = new SqliteImportHandler(sqliteMandantFibuConnection);
                    {
                        try
                        {
                            // The lambda captures locals declared inside this loop iteration, so
                            // each task inserts its own ledger's lists into its own SQLite
                            // database.
                            tasks.Add(Task.Run(() =>
                            {
                                using (connection)
                                {
                                    // The nine inserts share one handler and run one after another
                                    // in this order; the using block disposes the handler when
                                    // they finish or when one throws.
                                    connection.Insert(journals);
                                    connection.Insert(financialInstitution);
                                    connection.Insert(invoice);
                                    connection.Insert(FGSelteDorFiscalYear);
                                    connection.Insert(chartOfAccounts);
                                    connection.Insert(fiscalYearAccounts);
                                    connection.Insert(invoiceItems);
                                    connection.Insert(invoiceDuns);
                                    connection.Insert(unassignedPayMs);
                                }
                            }));
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                        finally
                        {
                            // Disposing the Access objects right after scheduling the task does
                            // not affect it, since the task only touches the already-built lists.
                            connectionPlanManager.Dispose();
                            planDbContext.Dispose();
                        }
                    }
                }

                // Task.Wait rethrows a failed insert wrapped in an AggregateException, and the
                // folder removal below is then not reached.
                tasks.ForEach(t => t.Wait());
                // The migrated DB folder is removed only after every ledger's inserts have
                // finished.
                DbUpdater.RemoveMigratedDBFolder();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Maps every BESR row one to one; the booleans become 1 or 0 and the amount is written
        /// with invariant culture, so the decimal separator is always a dot.
        /// </summary>
        private List<FGSelteDorUnassignedPayM> PupulateFGSelteDorUnassignedPayMs(List<DocumentBesr> documentBesr)
        {
            var list = new List<FGSelteDorUnassignedPayM>();
            foreach (var item in documentBesr)
            {
                var newrecord = new FGSelteDorUnassignedPayM()
                {
                    RowID = item.DSN,
                    ImportDate = CreateTime(item.DSTAMP, item.TSTAMP),
                    New = item.NEU ? 1 : 0,
                    DocumentID = item.DSN_DOCUMENT,
                    FibUAccount = item.FIBUKONTO.ToString(),
                    TotalAmount = item.TOTAL.ToString(CultureInfo.InvariantCulture),
                    TRx = item.TRX,
                    BeSriD = item.TN,
                    ReferenceNo = item.REF,
                    PostingDate = FormatAsDate(item.AUFTRAG),
                    BookingDate = FormatAsDate(item.BUCHUNG),
                    ValueDate = FormatAsDate(item.VALUTA),
                    RejectCode = (int)item.REJECT,
                    Status = (int)item.STATUS,
                };

                list.Add(newrecord);
            }

            return list;
        }

        /// <summary>
        /// Expects the date as eight leading characters YYYYMMDD and returns YYYY-MM-DD; a null or
        /// blank input gives an empty string, and a non-blank input shorter than eight characters
        /// throws ArgumentOutOfRangeException. The characters are not checked to be digits.
        /// </summary>
        private string FormatAsDate(string date)
        {
            var result = string.Empty;
            string year = string.Empty;
            string mounth = string.Empty;
            string day = string.Empty;

            if (!string.IsNullOrWhiteSpace(date))
            {
                year = date.Substring(0, 4);
                mounth = date.Substring(4, 2);
                day = date.Substring(6, 2);

                result = year + "-" + mounth + "-" + day;
            }

            return result;
        }

        /// <summary>
        /// Joins a YYYYMMDD date and an HHmm time into YYYY-MM-DDTHH:mm, so a time of 0930 becomes
        /// T09:30 after the date; if either part is blank the result is empty and no partial value
        /// is written.
        /// </summary>
        private string CreateTime(string dSTAMP, string tSTAMP)
        {
            var result = string.Empty;
            if (!string.IsNullOrWhiteSpace(dSTAMP) && !string.IsNullOrWhiteSpace(tSTAMP))
            {
                string year = dSTAMP.Substring(0, 4);
                string mounth = dSTAMP.Substring(4, 2);
                string day = dSTAMP.Substring(6, 2);
                string hour = tSTAMP.Substring(0, 2);
                string min = tSTAMP.Substring(2, 2);

                result = year + "-" + mounth + "-" + day + "T" + hour + ":" + min;
            }

            return result;
        }

        /// <summary>
        /// Keeps only dunning rows whose document is an invoice kept for this ledger; an empty set
        /// returns an empty list at once.
        /// </summary>
        private List<FGSelteDorInvoiceDun> PopulateFGSelteDorInvoiceDun(List<DocumentMahn> documentMahn, HashSet<int?> invoices)
        {
            var list = new List<FGSelteDorInvoiceDun>();

            if (!invoices.Any())
            {
                return list;
            }

            foreach (var item in documentMahn)
            {
                if (!invoices.Contains(item.DSN_Document))
                {
                    continue;
                }

                var newrecord = new FGSelteDorInvoiceDun()
                {
                    RowID = item.DSN,
                    InvoiceID = item.DSN_Document,
                    DunLevel = (int)item.STUFE,
                    DunTitle = item.MAHNTEXT,
                    Amount = item.BETRAG.ToString(CultureInfo.InvariantCulture),
                };

                list.Add(newrecord);
            }

            return list;
        }

        /// <summary>
        /// Keeps only item rows whose document is an invoice kept for this ledger; an empty set
        /// returns an empty list at once, and amounts and quantities use invariant culture.
        /// </summary>
        private List<FGSelteDorInvoiceItems> PopulateFGSelteDorInvoiceItems(List<DocumentDetail> documentDetail, HashSet<int?> invoices)
        {
            var list = new List<FGSelteDorInvoiceItems>();

            if (!invoices.Any())
            {
                return list;
            }

            foreach (var item in documentDetail)
            {
                if (!invoices.Contains(item.DSN_DOCUMENT))
                {
                    continue;
                }

                var newrecord = new FGSelteDorInvoiceItems()
                {
                    RowID = item.DSN,
                    Name = item.TEXT,
                    InvoiceID = item.DSN_DOCUMENT,
                    IncomeAccount = item.ERFOLG,
                    ItemAmount = item.EINBETRAG.ToString(CultureInfo.InvariantCulture),
                    Quantity = item.ANZAHL.ToString(CultureInfo.InvariantCulture),
                    TotalItemAmount = item.BETRAG.ToString(CultureInfo.InvariantCulture),
                    Unit = item.EINHEIT,
                    Position = (int)item.POSTEN,
                };

                list.Add(newrecord);
            }

            return list;
        }

        /// <summary>
        /// Maps each account-per-period row one to one, linking the period and the account by their
        /// DSN values, with the balance in invariant culture.
        /// </summary>
        private List<FGSelteDorFiscalYearAccount> PopulateFiscalYearAccount(List<TBKontenplanPeriode> tBKontenplanPeriode)
        {
            var list = new List<FGSelteDorFiscalYearAccount>();

            foreach (var item in tBKontenplanPeriode)
            {
                var newrecord = new FGSelteDorFiscalYearAccount()
                {
                    RowID = item.DSN,
                    FiscalYearID = item.DSN_Periode,
                    ChartOfAccountID = item.DSN_Kontenplan,
                    Balance = item.Saldo.ToString(CultureInfo.InvariantCulture),
                };

                list.Add(newrecord);
            }

            return list;
        }

        /// <summary>
        /// Maps each account row one to one; KAPITAL becomes 1 or 0 and the numeric fields are cast
        /// to int.
        /// </summary>
        private List<FGSelteDorChartOfAccount> PopulateChartOfAccounts(List<TBKontenplan> tBKontenplan)
        {
            var list = new List<FGSelteDorChartOfAccount>();

            foreach (var item in tBKontenplan)
            {
                var newrecord = new FGSelteDorChartOfAccount()
                {
                    RowID = item.DSN,
                    AccountNumber = item.KONTO,
                    AccountName = item.KONTOTEXT,
                    Level = (int)item.STUFE,
                    State = (int)item.STATE,
                    Type = (int)item.TYP,
                    IsCapitalAccount = item.KAPITAL ? 1 : 0
                };

                list.Add(newrecord);
            }

            return list;
        }

        /// <summary>
        /// The period status is inverted here: a current period (AKTUELL true) becomes 0 and any
        /// other period 1, while IsClosed takes PERSTATUS as a number.
        /// </summary>
        private List<FGSelteDorFiscalYear> PopulateFiscalYear(List<TBPeriode> tBPeriode, string fibuDatabase)
        {
            var list = new List<FGSelteDorFiscalYear>();
            
            foreach (var item in tBPeriode)
            {
                var newrecord = new FGSelteDorFiscalYear()
                {
                    RowID = item.DSN,
                    Description = item.PERBEZEICHNUNG,
                    PeriodStart = this.FormatAsDate(item.PERBEGINN),
                    PeriodEnd = this.FormatAsDate(item.PERENDE),
                    Status = item.AKTUELL ? 0 : 1,
                    IsClosed = (int)item.PERSTATUS,
                    DbName = fibuDatabase
                };

                list.Add(newrecord);
            }

            return list;
        }

        /// <summary>
        /// The same document list is checked against each ledger in turn; CalculateJournalId
        /// decides whether an invoice is kept for this ledger, and -1 drops it.
        /// </summary>
        private List<FGSelteDorInvoice> PopulateInvoice(List<DocumentMaster> documentMaster, List<DocumentText> documentText, List<TBJournal> tBJournal, List<CustomerTitle> customerTitle, string databaseName, HashSet<int?> invoices, List<string> fibuDatabases)
        {
            var list = new List<FGSelteDorInvoice>();
            
            foreach (var item in documentMaster)
            {
                int? journalId = this.CalculateJournalId(item, tBJournal, databaseName, fibuDatabases);

                if (journalId >= 0)
                {
                    // string.Join writes a null or empty part as an empty line, so the payer name
                    // and address keep one line per source field even when some are blank.
                    FGSelteDorInvoice newrecord = new FGSelteDorInvoice()
                    {
                        RowID = item.DSN,
                        DebtorAccount = item.DEBITOR,
                        FinancialInstitutionID = item.DSN_ESRConfig,
                        JournalID = journalId,
                        InvoiceNumber = item.RECHNUNG.ToString(CultureInfo.InvariantCulture),
                        Subject = item.TITEL,
                        Salutation = item.ANREDE,
                        TermDays = (int)item.FAELLIG,
                        InvoiceDate = this.FormatAsDate(item.ERSTELLT),
                        OverdueDate = this.CreateOverdueDate(item.ERSTELLT, item.FAELLIG),
                        PrintedDate = this.FormatAsDate(item.GEDRUCKT),
                        InvoiceAmount = item.TOTAL.ToString(CultureInfo.InvariantCulture),
                        ContactID = item.DSN_MEMBER,
                        TemplateContentBelow = this.GetDocumentText(item, documentText),
                        PayerName = string.Join("\n", item.EMPFANGERV, item.EMPFANGERN, item.EMPFANGERZ),
                        PayerAddress = string.Join("\n", item.EMPFANGER2, item.EMPFANGER3, item.EMPFANGER4, item.EMPFANGER5, item.EMPFANGER6, item.EMPPLZ, item.EMPLAND),
                        Language = (int)item.SPRACHE,
                        Status = this.GetStatus(item),
                        PayerSalutation = this.GetPayerSalutation(item, customerTitle),
                        PayerTitle = (int)item.EMPPROFDR,
                        PaidDate = this.FormatAsDate(item.BEZAHLT)
                    };

                    // Records the kept invoice so its items and dunning rows pass the filters
                    // applied later.
                    invoices.Add(item.DSN);
                    list.Add(newrecord);
                }
            }

            return list;
        }

        /// <summary>
        /// Prefixes the first and last name with a title for EMPPROFDR 1, 2 or 3 (Prof., Dr., Prof.
        /// Dr.); any other value gives no prefix. EMPFANGERZ, when not empty, goes on a second line
        /// using Environment.NewLine, unlike the "\n" used in PopulateInvoice.
        /// </summary>
        private string GetPayerSalutation(DocumentMaster item, List<CustomerTitle> customerTitle)
        {
            string salutation = string.Empty;
            switch (item.EMPPROFDR)
            {
                case 1:
                    salutation = "Prof.";
                    break;
                case 2:
                    salutation = "Dr.";
                    break;
                case 3:
                    salutation = "Prof. Dr.";
                    break;
            }

            string result;

            if (!string.IsNullOrEmpty(salutation))
            {
                result = salutation + " " + item.EMPFANGERV + " " + item.EMPFANGERN;
            }
            else
            {
                result = item.EMPFANGERV + " " + item.EMPFANGERN;
            }

            if (!string.IsNullOrEmpty(item.EMPFANGERZ))
            {
                result = result + Environment.NewLine + item.EMPFANGERZ;
            }

            return result;
        }

        /// <summary>
        /// Adds the term in days to the creation date; for example a term of 30 gives the date 30
        /// days after ERSTELLT, formatted YYYY-MM-DD. A blank ERSTELLT gives an empty string; the
        /// ISO string is parsed with DateTime.Parse under the current culture.
        /// </summary>
        private string CreateOverdueDate(string ERSTELLT, short fAELLIG)
        {
            string result = string.Empty;

            if (!string.IsNullOrWhiteSpace(ERSTELLT))
            {
                string year = ERSTELLT.Substring(0, 4);
                string mounth = ERSTELLT.Substring(4, 2);
                string day = ERSTELLT.Substring(6, 2);

                result = year + "-" + mounth + "-" + day;

                DateTime dt = DateTime.Parse(result).AddDays(fAELLIG);
                return dt.ToString("yyyy-MM-dd");
            }

            return result;
        }

        private int? CalculateJournalId(DocumentMaster item, List<TBJournal> tBJournal, string databaseName, List<string> fibuDatabases)
        {
            // Returns -1 to skip the invoice, 0 to keep it without a journal link, or the matched
            // journal DSN. Example: BUCHUNG 0 in another ledger present stays -1 and is skipped; an
            // unbooked invoice whose FIBU names no ledger present is kept, in every ledger.
            int? resultId = -1;
            // An unbooked invoice (BUCHUNG 0 or no period) is kept with no journal link only when
            // its FIBU names none of the ledgers found; the check looks at all ledgers, not only
            // the current one.
            if ((item.BUCHUNG == 0 || !item.DSN_Periode.HasValue) && !fibuDatabases.Any(f => Path.GetFileName(f).Replace(".WinFIBU.mdb", string.Empty) == item.FIBU))
            {
                resultId = 0;
            }

            // A journal can match only when the invoice belongs to this ledger (FIBU equals
            // databaseName) and the booking number, period and BUCHTYP 0 all agree; the first
            // match wins.
            var journal = tBJournal
                .FirstOrDefault(j => j.BUCHUNG == item.BUCHUNG
                                && item.FIBU == databaseName
                                && j.DSN_Periode == item.DSN_Periode
                                && j.BUCHTYP == 0);

            if (journal != null)
            {
                resultId = journal.DSN;
            }

            // Lanrelor bug if Fibu is set to "OFF"
            if (journal == null && item.FIBU == databaseName)
            {
                // An invoice of this ledger with no matching journal is still kept, with journal
                // ID 0 instead of -1.
                resultId = 0;
            }

            return resultId;
        }

        /// <summary>
        /// Later checks override earlier ones: prepared by default, open when printed and unpaid,
        /// paid when BEZAHLT is set, and overdue when printed, unpaid and the due date has passed.
        /// The result therefore depends on the clock at migration time.
        /// </summary>
        private string GetStatus(DocumentMaster item)
        {
            string status = "prepared";
            if (string.IsNullOrWhiteSpace(item.GEDRUCKT))
            {
                status = "prepared";
            }

            bool printedWithoutPayment = !string.IsNullOrWhiteSpace(item.GEDRUCKT) && string.IsNullOrWhiteSpace(item.BEZAHLT);
            if (printedWithoutPayment)
            {
                status = "open";
            }

            if (!string.IsNullOrWhiteSpace(item.BEZAHLT))
            {
                status = "paid";
            }

            // With no creation date the due date falls back to the current time instead of a date
            // taken from the invoice.
            DateTime overdueDate = DateTime.Now;
            string date = this.CreateOverdueDate(item.ERSTELLT, item.FAELLIG);
            if (!string.IsNullOrWhiteSpace(date))
            {
                overdueDate = DateTime.Parse(date);
            }

            if (printedWithoutPayment && DateTime.Now > overdueDate)
            {
                status = "overdue";
            }

            return status;
        }

        /// <summary>
        /// Takes the first text row linked to the invoice and returns null when there is none.
        /// </summary>
        private string GetDocumentText(DocumentMaster item, List<DocumentText> documentText)
        {
            return documentText.FirstOrDefault(doc => doc.DSN_DOCUMENT == item.DSN)?.TEXT;
        }

        /// <summary>
        /// Maps each ESR configuration row one to one into a financial institution, casting the
        /// type and charge fields to int.
        /// </summary>
        private List<FGSelteDorFinancialInstitution> PopulateFinancialInstitution(List<ESRConfig> documentMaster)
        {
            var list = new List<FGSelteDorFinancialInstitution>();

            foreach (var item in documentMaster)
            {
                FGSelteDorFinancialInstitution newrecord = new FGSelteDorFinancialInstitution()
                {
                    RowID = item.DSN,
                    Code = item.CODE,
                    Name = item.NAME,
                    BankCode = item.BANKCODE,
                    InSTitUt = item.INSTITUT,
                    Account = item.KONTO,
                    Branch = item.FILIALE,
                    SenderAddR1 = item.ABSENDER1,
                    SenderAddR2 = item.ABSENDER2,
                    SenderAddR3 = item.ABSENDER3,
                    SenderAddR4 = item.ABSENDER4,
                    SenderPhone = item.ABS_TEL,
                    SenderFacsimile = item.ABS_FAX,
                    BeSriD = item.BESRID,
                    EsRAccountBank = item.BANKVESR,
                    ReleaseCode = item.FREICODE,
                    NextRNR = item.NEXTRNR,
                    EsRTYP = (int)item.ESRTYPE,
                    BankIID = item.BANKBC,
                    BankAddR1 = item.BANKADDR1,
                    BankAddR2 = item.BANKADDR2,
                    BankAddR3 = item.BANKADDR3,
                    BankAddR4 = item.BANKADDR4,
                    VERiAddR1 = item.VERIADDR1,
                    VERiAddR2 = item.VERIADDR2,
                    VERiAddR3 = item.VERIADDR3,
                    VERiAddR4 = item.VERIADDR4,
                    Currency = item.WHR,
                    IPiCharge = (int)item.IPICHARGE,
                    BillerID = item.BILLERID,
                    ABsEmail = item.ABS_EMAIL,
                };

                list.Add(newrecord);
            }

            return list;
        }

        /// <summary>
        /// Maps every journal row, whatever its BUCHTYP, even though invoices only link to rows
        /// with BUCHTYP 0.
        /// </summary>
        private List<FGSelteDorJournal> PopulateJournal(List<TBJournal> tBJournal)
        {
            var list = new List<FGSelteDorJournal>();

            foreach (var item in tBJournal)
            {
                FGSelteDorJournal newrecord = new FGSelteDorJournal()
                {
                    RowID = item.DSN,
                    FiscalYearID = item.DSN_Periode,
                    JournalNo = item.BUCHUNG,
                    EntryDate = this.FormatAsDate(item.DATUM),
                    Description = item.BOOKTEXT,
                    CreditAccountID = item.DSN_KontoHaben,
                    DebitAccountID = item.DSN_KontoSoll,
                    Amount = item.BETRAG.ToString(CultureInfo.InvariantCulture),
                    Type = (int)item.BUCHTYP,
                    SortOrder = (int)item.INDEX,
                    OpeningBooking = item.EROEFFNUNG ? 1 : 0,
                    OpenItem = item.OP ? 1 : 0,
                    Receipt = item.BELEG
                };

                list.Add(newrecord);
            }

            return list;
        }

        /// <summary>
        /// Gets all fibu databases.
        /// </summary>
        /// <param name="accessPath">The access path.</param>
        /// <returns></returns>
        private List<string> GetAllFibuDatabases(string accessPath)
        {
            // Directory.GetFiles searches only the top level of accessPath, not subfolders.
            var allFibus = Directory.GetFiles(accessPath, "*.WinFIBU.mdb");
            // The check is a case-sensitive substring test on the full path, so a folder name
            // containing wfadata20 also excludes its files.
            var fibusWithoutWfData = allFibus.Where(file => !file.Contains("wfadata20"));
            return fibusWithoutWfData.ToList();
        }
    }
}
