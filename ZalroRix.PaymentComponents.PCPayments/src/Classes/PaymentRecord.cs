/*
 * Holds one payment as a set of public fields and moves it between three shapes: a VWPayment view
 * row, a three-table DataSet named pain001, and a record again. CreateNewPain001DataSet builds the
 * schema by taking each column's type from the default value of the matching field on a throwaway
 * instance. The AddRowTo… methods write rows under the same name constants, and the DataRow
 * constructor and the …RecordFromRow factories read them, so names and types must stay in step
 * across all of them. The A-level table links to the B-level table by message id, and the B-level
 * table links to the C-level table by payment information id, with no constraints enforced. Both
 * populating constructors end with SpecialHandlingOfQRPayments, which remaps the payment type and
 * parses any QR code text into a SwissQRCode object.
 */
using System;
using System.Data;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Extensions;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.SwissQRCode;
using PaymentTypeExtensions = ZalroRix.Shared.Core.Extensions.PaymentTypeExtensions;


namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
    // This class serves the purpose to retain a record after a specific change in the underlying source (list of payments).
    // Since PC20 has the DAL in each object this is relatively easy but causes a lot of overhead.
    // Another problem is that the change event of a list does not report the affected object.

    public class PaymentRecord : IDisposable
    {
        /// <summary>
        /// Table names for the three tables of the export DataSet; each AddRowTo… method expects a
        /// table that CreateNewPain001DataSet built under one of these names.
        /// </summary>
        public const string TNALevel = "ALevel";
        public const string TNBLevel = "BLevel";
        public const string TNCLevel = "CLevel";

        /// <summary>
        /// Column names shared by schema creation, row writing and row reading, so one rename
        /// reaches all three at once; a row from a table built under the old name would make the
        /// DataRow indexer throw ArgumentException for the new name.
        /// </summary>
        public const string CNPaymentId = "PaymentId";
        public const string CNPaymentType = "PaymentType";
        public const string CNDebitorAccount = "DebitorAccount";
        public const string CNDebitorAddr1 = "DebitorAddr1";
        public const string CNDebitorAddr2 = "DebitorAddr2";
        public const string CNDebitorAddr3 = "DebitorAddr3";
        public const string CNDebitorAddr4 = "DebitorAddr4";
        public const string CNDueDate = "DueDate";
        public const string CNAmount = "Amount";
        public const string CNCurrency = "Currency";
        public const string CNBenAccount = "BenAccount";
        public const string CNBenAddr1 = "BenAddr1";
        public const string CNBenAddr2 = "BenAddr2";
        public const string CNBenAddr3 = "BenAddr3";
        public const string CNBenAddr4 = "BenAddr4";
        public const string CNBankAccount = "BankAccount";
        public const string CNBankAddr1 = "BankAddr1";
        public const string CNBankAddr2 = "BankAddr2";
        public const string CNBankAddr3 = "BankAddr3";
        public const string CNBankAddr4 = "BankAddr4";
        public const string CNBankBc = "BankBc";
        public const string CNBankBic = "BankBic";
        public const string CNComReference = "ComReference";
        public const string CNMessage = "Message";
        public const string CNBankInstruction = "BankInstruction";
        public const string CNFlags = "Flags";
        public const string CNSalary = "Salary";
        public const string CNCHK = "CHK";
        public const string CNValnerelClearingNo = "ValnerelClearingNo";
        public const string CNCountry = "Country";

        /// <summary>
        /// A-level columns. CNALevelMsgId names a column in two tables: the key column of the
        /// A-level table and the linking column of the B-level table.
        /// </summary>
        public const string CNALevelMsgId = "ALevelMsgId";
        public const string CNALevelCreDtTm = "ALevelCreDtTm";
        public const string CNALevelNbOfTxs = "ALevelNbOfTxs";
        public const string CNALevelCtrlSum = "ALevelCtrlSum";

        /// <summary>
        /// B-level columns; CNBLevelPmtInfId also names the linking column in the C-level table.
        /// </summary>
        public const string CNBLevelPmtInfId = "BLevelPmtInfId";
        public const string CNBLevelPmtMtd = "BLevelPmtMtd";
        public const string CNBLevelBtchBookg = "BLevelBtchBookg";
        public const string CNBLevelInstrPrty = "BLevelInstrPrty";
        public const string CNBLevelReqdExctnDt = "BLevelReqdExctnDt";
        public const string CNBLevelDebitAccount = "BLevelDebitAccount";
        public const string CNBLevelDebitBc = "BLevelDebitBc";

        public const string CNCLevelInstrId = "CLevelInstrId";
        public const string CNCLevelEndToEndId = "CLevelEndToEndId";
        public const string CNCLevelLclInstrm = "CLevelLclInstrm";

        /// <summary>
        /// These columns are typed as AddressType, so their cells hold enum values, which the
        /// DataRow constructor parses back from their text.
        /// </summary>
        public const string CNDebitorAddressType = "DebitorAddressType";
        public const string CNBenAddressType = "BenAddressType";
        public const string CNBankAddressType = "BankAddressType";

        public const string CNDebitorName = "DebitorName";
        public const string CNDebitorStrtNm = "DebitorStrtNm";
        public const string CNDebitorBldgNb = "DebitorBldgNb";
        public const string CNDebitorPstCd = "DebitorPstCd";
        public const string CNDebitorTwnNm = "DebitorTwnNm";
        public const string CNDebitorAdrLine1 = "DebitorAdrLine1";
        public const string CNDebitorAdrLine2 = "DebitorAdrLine2";
        public const string CNDebitorCtry = "DebitorCtry";

        public const string CNBenName = "BenName";
        public const string CNBenStrtNm = "BenStrtNm";
        public const string CNBenBldgNb = "BenBldgNb";
        public const string CNBenPstCd = "BenPstCd";
        public const string CNBenTwnNm = "BenTwnNm";
        public const string CNBenAdrLine1 = "BenAdrLine1";
        public const string CNBenAdrLine2 = "BenAdrLine2";
        public const string CNBenCtry = "BenCtry";

        public const string CNBankName = "BankName";
        public const string CNBankStrtNm = "BankStrtNm";
        public const string CNBankBldgNb = "BankBldgNb";
        public const string CNBankPstCd = "BankPstCd";
        public const string CNBankTwnNm = "BankTwnNm";
        public const string CNBankAdrLine1 = "BankAdrLine1";
        public const string CNBankAdrLine2 = "BankAdrLine2";
        public const string CNBankCtry = "BankCtry";

        /// <summary>
        /// Holds the raw QR code text only; the parsed SwissQRCode object has no column.
        /// </summary>
        public const string CNQRCode = "QRCode";


        /// <summary>
        /// These fields double as the schema source: CreateNewPain001DataSet calls GetType() on
        /// each one of a fresh instance, so a string field left null by its initializer would throw
        /// NullReferenceException there, and changing a field's type changes its column type.
        /// </summary>
        public Guid PaymentId;
        /// <summary>
        /// Both populating constructors store this only after the ToPaymentRecordPaymentType remap;
        /// its runtime enum type becomes the PaymentType column type.
        /// </summary>
        public Constants.PaymentType PaymentType;
        public string DebitorAccount = string.Empty;
        public DateTime DueDate;
        public decimal Amount;
        public string Currency = string.Empty;
        public string BenAccount = string.Empty;
        public string BankAccount = string.Empty;
        public int BankBc;
        /// <summary>
        /// Int32 column; the DataRow constructor unboxes it with an (int) cast, so the cell must
        /// hold an int.
        /// </summary>
        public string BankBic = string.Empty;
        public string ComReference = string.Empty;
        public string Message = string.Empty;
        public string BankInstruction = string.Empty;
        /// <summary>
        /// Set by parsing the flag value's text; bit 1 of the underlying value is what
        /// AddRowToCLevelTable writes to the Salary column.
        /// </summary>
        public PaymentFlag Flags;
        /// <summary>
        /// Set from bit 1 of the view's Flag or read back from the Salary column;
        /// AddRowToCLevelTable does not read this field and derives the cell from Flags.
        /// </summary>
        public bool Salary;
        /// <summary>
        /// True only for the Esr and Esrplus payment types.
        /// </summary>
        public bool CHK;
        public string ValnerelClearingNo = string.Empty;
        public string Country = string.Empty;

        public string ALevelMsgId = string.Empty;
        /// <summary>
        /// Defaults to the local time at construction; this default also makes the column type
        /// DateTime.
        /// </summary>
        public DateTime ALevelCreDtTm = DateTime.Now;
        public int ALevelNbOfTxs;
        public decimal ALevelCtrlSum;

        public string BLevelPmtInfId = string.Empty;
        public string BLevelPmtMtd = string.Empty;
        /// <summary>
        /// Nullable, but initialized to false so that GetType() on the boxed value yields Boolean
        /// in CreateNewPain001DataSet; a null here would make that call throw
        /// NullReferenceException.
        /// </summary>
        public bool? BLevelBtchBookg = false;
        public string BLevelInstrPrty = string.Empty;
        /// <summary>
        /// Defaults to the local time at construction, which also fixes the column type as
        /// DateTime.
        /// </summary>
        public DateTime BLevelReqdExctnDt = DateTime.Now;
        public string BLevelDebitAccount = string.Empty;
        public string BLevelDebitBc = string.Empty;

        public string CLevelInstrId = string.Empty;
        public string CLevelEndToEndId = string.Empty;
        public string CLevelLclInstrm = string.Empty;

        /// <summary>
        /// Set only by the DataRow constructor, to the row it read from; null on records built any
        /// other way.
        /// </summary>
        public DataRow record;

        // For display
        public string DebitorAddr1 = string.Empty;
        /// <summary>
        /// Four free-form lines per party, filled from the view's Addr1–Addr4 values and carried
        /// through the C-level table unchanged.
        /// </summary>
        public string DebitorAddr2 = string.Empty;
        public string DebitorAddr3 = string.Empty;
        public string DebitorAddr4 = string.Empty;
        public string BenAddr1 = string.Empty;
        public string BenAddr2 = string.Empty;
        public string BenAddr3 = string.Empty;
        public string BenAddr4 = string.Empty;
        public string BankAddr1 = string.Empty;
        public string BankAddr2 = string.Empty;
        public string BankAddr3 = string.Empty;
        public string BankAddr4 = string.Empty;

        // Structured addresses and parts
        public AddressType DebitorAddressType;
        /// <summary>
        /// The address type for each of the three parties, copied from the view and stored in
        /// enum-typed columns.
        /// </summary>
        public AddressType BenAddressType;
        public AddressType BankAddressType;

        /// <summary>
        /// Structured address parts per party; the Debitor group is filled from the view's Holder…
        /// properties.
        /// </summary>
        public string DebitorName = string.Empty;
        public string DebitorStrtNm = string.Empty;
        public string DebitorBldgNb = string.Empty;
        public string DebitorPstCd = string.Empty;
        public string DebitorTwnNm = string.Empty;
        public string DebitorAdrLine1 = string.Empty;
        public string DebitorAdrLine2 = string.Empty;
        public string DebitorCtry = string.Empty;

        public string BenName = string.Empty;
        public string BenStrtNm = string.Empty;
        public string BenBldgNb = string.Empty;
        public string BenPstCd = string.Empty;
        public string BenTwnNm = string.Empty;
        public string BenAdrLine1 = string.Empty;
        public string BenAdrLine2 = string.Empty;
        public string BenCtry = string.Empty;

        public string BankName = string.Empty;
        public string BankStrtNm = string.Empty;
        public string BankBldgNb = string.Empty;
        public string BankPstCd = string.Empty;
        public string BankTwnNm = string.Empty;
        public string BankAdrLine1 = string.Empty;
        public string BankAdrLine2 = string.Empty;
        public string BankCtry = string.Empty;

        public string QRCode = string.Empty;
        /// <summary>
        /// Set only when SpecialHandlingOfQRPayments parses QRCode to a non-null result and
        /// otherwise stays null; it is never written to a table, so a record read from a row gets
        /// it back only through that reparse.
        /// </summary>
        public SwissQRCode QRCodeObject;


        /// <summary>
        /// Leaves every field at its initializer value and does not call
        /// SpecialHandlingOfQRPayments; it serves as the type template in CreateNewPain001DataSet
        /// and as the base for the level factories.
        /// </summary>
        public PaymentRecord()
        {
        }

        /// <summary>
        /// Copies one payment view row field by field, mapping the view's Holder… properties and
        /// Number to the Debitor… fields and DebitorAccount.
        /// </summary>
        public PaymentRecord(VWPayment drv)
        {
            PaymentId = Utilities.GetSafeGuid(drv.PaymentId);
            // Converts between two enum types by text: the view value's ToString must be a member
            // name of Constants.PaymentType or a numeric string, otherwise Enum.Parse throws
            // ArgumentException.
            PaymentType = (Constants.PaymentType)Enum.Parse(typeof(Constants.PaymentType), drv.PaymentType.ToString());
            DebitorAccount = drv.Number;
            DebitorAddr1 = drv.HolderAddr1;
            DebitorAddr2 = drv.HolderAddr2;
            DebitorAddr3 = drv.HolderAddr3;
            DebitorAddr4 = drv.HolderAddr4;
            DueDate = Utilities.GetSafeDateTime(drv.DueDate);
            Amount = Utilities.GetSafeDecimal(drv.Amount);
            Currency = drv.Currency;
            BenAccount = drv.BenAccount;
            BenAddr1 = drv.BenAddr1;
            BenAddr2 = drv.BenAddr2;
            BenAddr3 = drv.BenAddr3;
            BenAddr4 = drv.BenAddr4;
            BankAccount = drv.BankAccount;
            BankAddr1 = drv.BankAddr1;
            BankAddr2 = drv.BankAddr2;
            BankAddr3 = drv.BankAddr3;
            BankAddr4 = drv.BankAddr4;

            DebitorAddressType = drv.HolderAddressType;
            BenAddressType = drv.BenAddressType;
            BankAddressType = drv.BankAddressType;

            DebitorName = drv.HolderName;
            DebitorStrtNm = drv.HolderStrtNm;
            DebitorBldgNb = drv.HolderBldgNb;
            DebitorPstCd = drv.HolderPstCd;
            DebitorTwnNm = drv.HolderTwnNm;
            DebitorCtry = drv.HolderCtry;
            DebitorAdrLine1 = drv.HolderAdrLine1;
            DebitorAdrLine2 = drv.HolderAdrLine2;

            BenName = drv.BenName;
            BenStrtNm = drv.BenStrtNm;
            BenBldgNb = drv.BenBldgNb;
            BenPstCd = drv.BenPstCd;
            BenTwnNm = drv.BenTwnNm;
            BenCtry = drv.BenCtry;
            BenAdrLine1 = drv.BenAdrLine1;
            BenAdrLine2 = drv.BenAdrLine2;

            BankName = drv.BankName;
            BankStrtNm = drv.BankStrtNm;
            BankBldgNb = drv.BankBldgNb;
            BankPstCd = drv.BankPstCd;
            BankTwnNm = drv.BankTwnNm;
            BankCtry = drv.BankCtry;
            BankAdrLine1 = drv.BankAdrLine1;
            BankAdrLine2 = drv.BankAdrLine2;

            BankBc = Utilities.GetSafeInt(drv.BankBC);
            BankBic = drv.BankBIC;
            ComReference = drv.ComReference;
            Message = drv.Message;
            BankInstruction = drv.BankInstruction;
            // Enum.Parse on numeric text accepts any integer, including combinations PaymentFlag
            // does not declare; for example, a Flag of 5 gives a PaymentFlag whose underlying
            // value is 5.
            Flags = (PaymentFlag)Enum.Parse(typeof(PaymentFlag), drv.Flag.ToString());
            // Tests bit 1 only: a Flag of 3 gives true, and a Flag of 2 gives false.
            Salary = (drv.Flag & 1) == 1;    // SwissPayment flag
            // Computed from the type as received from the view, before SpecialHandlingOfQRPayments
            // below remaps PaymentType; AddRowToCLevelTable later derives the CHK cell from the
            // remapped type instead.
            CHK = (PaymentType == Constants.PaymentType.Esr || PaymentType == Constants.PaymentType.Esrplus);
            // The clearing number is looked up through the shared BankClearing instance from the
            // view's Bc value, not from BankBc.
            ValnerelClearingNo = BankClearing.Instance.GetValnerelClearingNo(drv.Bc, false);
            Country = drv.Country;
            QRCode = drv.QRCode;
            // Runs last so that the remap and the QR parse see the fully copied PaymentType and
            // QRCode.
            SpecialHandlingOfQRPayments();
        }

        /// <summary>
        /// Builds the empty pain001 DataSet with its A-, B- and C-level tables and the two
        /// relations that link them; callers fill it through the AddRowTo… methods.
        /// </summary>
        public static DataSet CreateNewPain001DataSet()
        {
            // Create a dataset with the structure of the records
            using (PaymentRecord pr = new PaymentRecord())
            {
                // The template instance exists only to supply default field values whose runtime
                // types become the column types; its Dispose does nothing.
                DataSet dsExport = new DataSet("pain001");

                // Create table for a level
                DataTable tableA = new DataTable(TNALevel);
                // GetType() on the initialized defaults: the string gives String, ALevelCreDtTm
                // gives DateTime, ALevelNbOfTxs gives Int32 and ALevelCtrlSum gives Decimal.
                DataColumn colALevelMsgId = new DataColumn(CNALevelMsgId, pr.ALevelMsgId.GetType());
                DataColumn colALevelCreDtTm = new DataColumn(CNALevelCreDtTm, pr.ALevelCreDtTm.GetType());
                DataColumn colALevelNbOfTxs = new DataColumn(CNALevelNbOfTxs, pr.ALevelNbOfTxs.GetType());
                DataColumn colALevelCtrlSum = new DataColumn(CNALevelCtrlSum, pr.ALevelCtrlSum.GetType());

                tableA.Columns.Add(colALevelMsgId);
                tableA.Columns.Add(colALevelCreDtTm);
                tableA.Columns.Add(colALevelNbOfTxs);
                tableA.Columns.Add(colALevelCtrlSum);

                // Each table is in the DataSet before the relations are added at the end;
                // DataSet.Relations rejects columns from tables it does not contain.
                dsExport.Tables.Add(tableA);

                // Create table for b level
                DataTable tableB = new DataTable(TNBLevel);
                DataColumn colBLevelPmtInfId = new DataColumn(CNBLevelPmtInfId, pr.BLevelPmtInfId.GetType());
                // A second column named CNALevelMsgId, serving as the child side of rel2; it is a
                // separate DataColumn object because a column can belong to only one table.
                DataColumn colBLevelMsgId = new DataColumn(CNALevelMsgId, pr.ALevelMsgId.GetType());
                DataColumn colBLevelPmtMtd = new DataColumn(CNBLevelPmtMtd, pr.BLevelPmtMtd.GetType());
                // Boxing a bool? that holds a value gives a boxed bool, so this column is Boolean
                // rather than Nullable<bool>, a type DataColumn does not support.
                DataColumn colBLevelBtchBookg = new DataColumn(CNBLevelBtchBookg, pr.BLevelBtchBookg.GetType());
                DataColumn colBLevelInstrPrty = new DataColumn(CNBLevelInstrPrty, pr.BLevelInstrPrty.GetType());
                DataColumn colBLevelReqdExctnDt = new DataColumn(CNBLevelReqdExctnDt, pr.BLevelReqdExctnDt.GetType());
                DataColumn colBLevelDebitAccount = new DataColumn(CNBLevelDebitAccount, pr.BLevelDebitAccount.GetType());
                DataColumn colBLevelDebitBc = new DataColumn(CNBLevelDebitBc, pr.BLevelDebitBc.GetType());

                // Columns are added in a slightly different order from their creation above; all
                // code shown addresses them by name, so position matters only to consumers that
                // read by index.
                tableB.Columns.Add(colBLevelPmtInfId);
                tableB.Columns.Add(colBLevelMsgId);
                tableB.Columns.Add(colBLevelPmtMtd);
                tableB.Columns.Add(colBLevelInstrPrty);
                tableB.Columns.Add(colBLevelBtchBookg);
                tableB.Columns.Add(colBLevelReqdExctnDt);
                tableB.Columns.Add(colBLevelDebitAccount);
                tableB.Columns.Add(colBLevelDebitBc);

                dsExport.Tables.Add(tableB);

                // Create table for c level
                DataTable tableC = new DataTable(TNCLevel);

                // C-level columns; PaymentType, Flags and the three address types take their enum
                // types, so those cells hold enum values rather than text or ints.
                DataColumn colCLevelPaymentId = new DataColumn(CNPaymentId, pr.PaymentId.GetType());
                DataColumn colCLevelPaymentType = new DataColumn(CNPaymentType, pr.PaymentType.GetType());
                DataColumn colCLevelDebitorAccount = new DataColumn(CNDebitorAccount, pr.DebitorAccount.GetType());
                DataColumn colCLevelDebitorAddr1 = new DataColumn(CNDebitorAddr1, pr.DebitorAddr1.GetType());
                DataColumn colCLevelDebitorAddr2 = new DataColumn(CNDebitorAddr2, pr.DebitorAddr2.GetType());
                DataColumn colCLevelDebitorAddr3 = new DataColumn(CNDebitorAddr3, pr.DebitorAddr3.GetType());
                DataColumn colCLevelDebitorAddr4 = new DataColumn(CNDebitorAddr4, pr.DebitorAddr4.GetType());
                DataColumn colCLevelDueDate = new DataColumn(CNDueDate, pr.DueDate.GetType());
                DataColumn colCLevelAmount = new DataColumn(CNAmount, pr.Amount.GetType());
                DataColumn colCLevelCurrency = new DataColumn(CNCurrency, pr.Currency.GetType());
                DataColumn colCLevelBenAccount = new DataColumn(CNBenAccount, pr.BenAccount.GetType());
                DataColumn colCLevelBenAddr1 = new DataColumn(CNBenAddr1, pr.BenAddr1.GetType());
                DataColumn colCLevelBenAddr2 = new DataColumn(CNBenAddr2, pr.BenAddr2.GetType());
                DataColumn colCLevelBenAddr3 = new DataColumn(CNBenAddr3, pr.BenAddr3.GetType());
                DataColumn colCLevelBenAddr4 = new DataColumn(CNBenAddr4, pr.BenAddr4.GetType());
                DataColumn colCLevelBankAccount = new DataColumn(CNBankAccount, pr.BankAccount.GetType());
                DataColumn colCLevelBankAddr1 = new DataColumn(CNBankAddr1, pr.BankAddr1.GetType());
                DataColumn colCLevelBankAddr2 = new DataColumn(CNBankAddr2, pr.BankAddr2.GetType());
                DataColumn colCLevelBankAddr3 = new DataColumn(CNBankAddr3, pr.BankAddr3.GetType());
                DataColumn colCLevelBankAddr4 = new DataColumn(CNBankAddr4, pr.BankAddr4.GetType());
                DataColumn colCLevelBankBc = new DataColumn(CNBankBc, pr.BankBc.GetType());
                DataColumn colCLevelBankBic = new DataColumn(CNBankBic, pr.BankBic.GetType());
                DataColumn colCLevelComReference = new DataColumn(CNComReference, pr.ComReference.GetType());
                DataColumn colCLevelMessage = new DataColumn(CNMessage, pr.Message.GetType());
                DataColumn colCLevelBankInstruction = new DataColumn(CNBankInstruction, pr.BankInstruction.GetType());
                DataColumn colCLevelFlags = new DataColumn(CNFlags, pr.Flags.GetType());
                DataColumn colCLevelSalary = new DataColumn(CNSalary, pr.Salary.GetType());
                DataColumn colCLevelCHK = new DataColumn(CNCHK, pr.CHK.GetType());
                DataColumn colCLevelValnerelClearingNo = new DataColumn(CNValnerelClearingNo, pr.ValnerelClearingNo.GetType());
                DataColumn colCLevelCountry = new DataColumn(CNCountry, pr.Country.GetType());

                // Copy of the B-level id, serving as the child side of rel1, which ties each
                // transaction row to its payment information row.
                DataColumn colCLevelBLevelPmtInfId = new DataColumn(CNBLevelPmtInfId, pr.BLevelPmtInfId.GetType());
                DataColumn colCLevelCLevelInstrId = new DataColumn(CNCLevelInstrId, pr.CLevelInstrId.GetType());
                DataColumn colCLevelCLevelEndToEndId = new DataColumn(CNCLevelEndToEndId, pr.CLevelEndToEndId.GetType());
                DataColumn colCLevelCLevelLclInstrm = new DataColumn(CNCLevelLclInstrm, pr.CLevelLclInstrm.GetType());

                // Structured addressee data
                DataColumn colCLevelDebitorAddressType = new DataColumn(CNDebitorAddressType, pr.DebitorAddressType.GetType());
                DataColumn colCLevelBenAddressType = new DataColumn(CNBenAddressType, pr.BenAddressType.GetType());
                DataColumn colCLevelBankAddressType = new DataColumn(CNBankAddressType, pr.BankAddressType.GetType());

                DataColumn colCLevelDebitorName = new DataColumn(CNDebitorName, pr.DebitorName.GetType());
                DataColumn colCLevelDebitorStrtNm = new DataColumn(CNDebitorStrtNm, pr.DebitorStrtNm.GetType());
                DataColumn colCLevelDebitorBldgNb = new DataColumn(CNDebitorBldgNb, pr.DebitorBldgNb.GetType());
                DataColumn colCLevelDebitorPstCd = new DataColumn(CNDebitorPstCd, pr.DebitorPstCd.GetType());
                DataColumn colCLevelDebitorTwnNm = new DataColumn(CNDebitorTwnNm, pr.DebitorTwnNm.GetType());
                DataColumn colCLevelDebitorAdrLine1 = new DataColumn(CNDebitorAdrLine1, pr.DebitorAdrLine1.GetType());
                DataColumn colCLevelDebitorAdrLine2 = new DataColumn(CNDebitorAdrLine2, pr.DebitorAdrLine2.GetType());
                DataColumn colCLevelDebitorCtry = new DataColumn(CNDebitorCtry, pr.DebitorCtry.GetType());

                DataColumn colCLevelBenName = new DataColumn(CNBenName, pr.BenName.GetType());
                DataColumn colCLevelBenStrtNm = new DataColumn(CNBenStrtNm, pr.BenStrtNm.GetType());
                DataColumn colCLevelBenBldgNb = new DataColumn(CNBenBldgNb, pr.BenBldgNb.GetType());
                DataColumn colCLevelBenPstCd = new DataColumn(CNBenPstCd, pr.BenPstCd.GetType());
                DataColumn colCLevelBenTwnNm = new DataColumn(CNBenTwnNm, pr.BenTwnNm.GetType());
                DataColumn colCLevelBenAdrLine1 = new DataColumn(CNBenAdrLine1, pr.BenAdrLine1.GetType());
                DataColumn colCLevelBenAdrLine2 = new DataColumn(CNBenAdrLine2, pr.BenAdrLine2.GetType());
                DataColumn colCLevelBenCtry = new DataColumn(CNBenCtry, pr.BenCtry.GetType());

                DataColumn colCLevelBankName = new DataColumn(CNBankName, pr.BankName.GetType());
                DataColumn colCLevelBankStrtNm = new DataColumn(CNBankStrtNm, pr.BankStrtNm.GetType());
                DataColumn colCLevelBankBldgNb = new DataColumn(CNBankBldgNb, pr.BankBldgNb.GetType());
                DataColumn colCLevelBankPstCd = new DataColumn(CNBankPstCd, pr.BankPstCd.GetType());
                DataColumn colCLevelBankTwnNm = new DataColumn(CNBankTwnNm, pr.BankTwnNm.GetType());
                DataColumn colCLevelBankAdrLine1 = new DataColumn(CNBankAdrLine1, pr.BankAdrLine1.GetType());
                DataColumn colCLevelBankAdrLine2 = new DataColumn(CNBankAdrLine2, pr.BankAdrLine2.GetType());
                DataColumn colCLevelBankCtry = new DataColumn(CNBankCtry, pr.BankCtry.GetType());
                // The QR code is stored as text; parsing happens again whenever a record is built
                // from the row.
                DataColumn colCLevelQRCode = new DataColumn(CNQRCode, pr.QRCode.GetType());

                tableC.Columns.Add(colCLevelPaymentId);
                tableC.Columns.Add(colCLevelPaymentType);
                tableC.Columns.Add(colCLevelDebitorAccount);
                tableC.Columns.Add(colCLevelDebitorAddr1);
                tableC.Columns.Add(colCLevelDebitorAddr2);
                tableC.Columns.Add(colCLevelDebitorAddr3);
                tableC.Columns.Add(colCLevelDebitorAddr4);
                tableC.Columns.Add(colCLevelDueDate);
                tableC.Columns.Add(colCLevelAmount);
                tableC.Columns.Add(colCLevelCurrency);
                tableC.Columns.Add(colCLevelBenAccount);
                tableC.Columns.Add(colCLevelBenAddr1);
                tableC.Columns.Add(colCLevelBenAddr2);
                tableC.Columns.Add(colCLevelBenAddr3);
                tableC.Columns.Add(colCLevelBenAddr4);
                tableC.Columns.Add(colCLevelBankAccount);
                tableC.Columns.Add(colCLevelBankAddr1);
                tableC.Columns.Add(colCLevelBankAddr2);
                tableC.Columns.Add(colCLevelBankAddr3);
                tableC.Columns.Add(colCLevelBankAddr4);
                tableC.Columns.Add(colCLevelBankBc);
                tableC.Columns.Add(colCLevelBankBic);
                tableC.Columns.Add(colCLevelComReference);
                tableC.Columns.Add(colCLevelMessage);
                tableC.Columns.Add(colCLevelBankInstruction);
                tableC.Columns.Add(colCLevelFlags);
                tableC.Columns.Add(colCLevelSalary);
                tableC.Columns.Add(colCLevelCHK);
                tableC.Columns.Add(colCLevelValnerelClearingNo);
                tableC.Columns.Add(colCLevelCountry);
                tableC.Columns.Add(colCLevelBLevelPmtInfId);
                tableC.Columns.Add(colCLevelCLevelInstrId);
                tableC.Columns.Add(colCLevelCLevelEndToEndId);
                tableC.Columns.Add(colCLevelCLevelLclInstrm);

                tableC.Columns.Add(colCLevelDebitorAddressType);
                tableC.Columns.Add(colCLevelBenAddressType);
                tableC.Columns.Add(colCLevelBankAddressType);
                tableC.Columns.Add(colCLevelDebitorName);
                tableC.Columns.Add(colCLevelDebitorStrtNm);
                tableC.Columns.Add(colCLevelDebitorBldgNb);
                tableC.Columns.Add(colCLevelDebitorPstCd);
                tableC.Columns.Add(colCLevelDebitorTwnNm);
                tableC.Columns.Add(colCLevelDebitorAdrLine1);
                tableC.Columns.Add(colCLevelDebitorAdrLine2);
                tableC.Columns.Add(colCLevelDebitorCtry);

                tableC.Columns.Add(colCLevelBenName);
                tableC.Columns.Add(colCLevelBenStrtNm);
                tableC.Columns.Add(colCLevelBenBldgNb);
                tableC.Columns.Add(colCLevelBenPstCd);
                tableC.Columns.Add(colCLevelBenTwnNm);
                tableC.Columns.Add(colCLevelBenAdrLine1);
                tableC.Columns.Add(colCLevelBenAdrLine2);
                tableC.Columns.Add(colCLevelBenCtry);

                tableC.Columns.Add(colCLevelBankName);
                tableC.Columns.Add(colCLevelBankStrtNm);
                tableC.Columns.Add(colCLevelBankBldgNb);
                tableC.Columns.Add(colCLevelBankPstCd);
                tableC.Columns.Add(colCLevelBankTwnNm);
                tableC.Columns.Add(colCLevelBankAdrLine1);
                tableC.Columns.Add(colCLevelBankAdrLine2);
                tableC.Columns.Add(colCLevelBankCtry);
                tableC.Columns.Add(colCLevelQRCode);

                dsExport.Tables.Add(tableC);

                // relations between the tables
                DataRelation relationBevel = new DataRelation("rel1", colBLevelPmtInfId, colCLevelBLevelPmtInfId, false);
                // The final false in the constructor call skips creating a unique constraint on
                // the parent column and a foreign key on the child, so duplicate parent ids and
                // child rows with no matching parent are both accepted.
                dsExport.Relations.Add(relationBevel);

                // relation between the tables
                DataRelation relation = new DataRelation("rel2", colALevelMsgId, colBLevelMsgId, false);
                // rel2 links A to B by message id; for example, an A row with MsgId "M1" is the
                // parent of every B row whose MsgId cell is "M1".
                dsExport.Relations.Add(relation);

                // The returned DataSet outlives the using block; only the template instance is
                // disposed.
                return dsExport;
            }
        }



        /// <summary>
        /// Reads back a C-level row of the shape AddRowToCLevelTable writes; only the C-level
        /// fields and the BLevelPmtInfId link are restored, so the A-level fields and the other
        /// B-level fields keep their defaults.
        /// </summary>
        public PaymentRecord(DataRow row)
        {
            PaymentId = row[CNPaymentId].ToGuid();
            // Unboxing casts fail on a DBNull cell with InvalidCastException; the same applies to
            // DueDate, Amount, BankBc, Salary and CHK below.
            PaymentType = (Constants.PaymentType)row[CNPaymentType];
            // ToString on a DBNull cell returns an empty string, so null text cells come back as
            // empty strings instead of failing.
            DebitorAccount = row[CNDebitorAccount].ToString();
            DebitorAddr1 = row[CNDebitorAddr1].ToString();
            DebitorAddr2 = row[CNDebitorAddr2].ToString();
            DebitorAddr3 = row[CNDebitorAddr3].ToString();
            DebitorAddr4 = row[CNDebitorAddr4].ToString();
            DueDate = (DateTime)row[CNDueDate];
            Amount = (decimal)row[CNAmount];
            Currency = row[CNCurrency].ToString();
            BenAccount = row[CNBenAccount].ToString();
            BenAddr1 = row[CNBenAddr1].ToString();
            BenAddr2 = row[CNBenAddr2].ToString();
            BenAddr3 = row[CNBenAddr3].ToString();
            BenAddr4 = row[CNBenAddr4].ToString();
            BankAccount = row[CNBankAccount].ToString();
            BankAddr1 = row[CNBankAddr1].ToString();
            BankAddr2 = row[CNBankAddr2].ToString();
            BankAddr3 = row[CNBankAddr3].ToString();
            BankAddr4 = row[CNBankAddr4].ToString();
            BankBc = (int)row[CNBankBc];
            BankBic = row[CNBankBic].ToString();
            ComReference = row[CNComReference].ToString();
            Message = row[CNMessage].ToString();
            BankInstruction = row[CNBankInstruction].ToString();
            // Round-trips through text: whatever the stored value's ToString produces, whether a
            // member name, comma-separated names or digits, is accepted by Enum.Parse.
            Flags = (PaymentFlag)Enum.Parse(typeof(PaymentFlag), row[CNFlags].ToString());
            // Read as stored rather than derived from Flags, so it reflects what
            // AddRowToCLevelTable computed when the row was written.
            Salary = (bool)row[CNSalary];
            CHK = (bool)row[CNCHK];
            ValnerelClearingNo = row[CNValnerelClearingNo].ToString();
            Country = row[CNCountry].ToString();

            BLevelPmtInfId = row[CNBLevelPmtInfId].ToString();
            CLevelInstrId = row[CNCLevelInstrId].ToString();
            CLevelEndToEndId = row[CNCLevelEndToEndId].ToString();
            CLevelLclInstrm = row[CNCLevelLclInstrm].ToString();

            // A DBNull cell gives empty text here, and Enum.Parse throws ArgumentException on
            // empty text.
            DebitorAddressType = (AddressType)Enum.Parse(typeof(AddressType),row[CNDebitorAddressType].ToString());
            BenAddressType = (AddressType)Enum.Parse(typeof(AddressType), row[CNBenAddressType].ToString());
            BankAddressType = (AddressType)Enum.Parse(typeof(AddressType), row[CNBankAddressType].ToString());

            DebitorName = row[CNDebitorName].ToString();
            DebitorStrtNm = row[CNDebitorStrtNm].ToString();
            DebitorBldgNb = row[CNDebitorBldgNb].ToString();
            DebitorPstCd = row[CNDebitorPstCd].ToString();
            DebitorTwnNm = row[CNDebitorTwnNm].ToString();
            DebitorCtry = row[CNDebitorCtry].ToString();
            DebitorAdrLine1 = row[CNDebitorAdrLine1].ToString();
            DebitorAdrLine2 = row[CNDebitorAdrLine2].ToString();

            BenName = row[CNBenName].ToString();
            BenStrtNm = row[CNBenStrtNm].ToString();
            BenBldgNb = row[CNBenBldgNb].ToString();
            BenPstCd = row[CNBenPstCd].ToString();
            BenTwnNm = row[CNBenTwnNm].ToString();
            BenCtry = row[CNBenCtry].ToString();
            BenAdrLine1 = row[CNBenAdrLine1].ToString();
            BenAdrLine2 = row[CNBenAdrLine2].ToString();

            BankName = row[CNBankName].ToString();
            BankStrtNm = row[CNBankStrtNm].ToString();
            BankBldgNb = row[CNBankBldgNb].ToString();
            BankPstCd = row[CNBankPstCd].ToString();
            BankTwnNm = row[CNBankTwnNm].ToString();
            BankCtry = row[CNBankCtry].ToString();
            BankAdrLine1 = row[CNBankAdrLine1].ToString();
            BankAdrLine2 = row[CNBankAdrLine2].ToString();

            QRCode = row[CNQRCode].ToString();

            // Keeps a reference to the source row so callers can reach it later.
            record = row;
            // The PaymentType restored from the row is remapped again here, and QRCodeObject,
            // which no table stores, is rebuilt from the QRCode text.
            SpecialHandlingOfQRPayments();
        }

        /// <summary>
        /// Appends one row to a table with the C-level schema; a missing column name makes the
        /// indexer throw ArgumentException before Rows.Add, so the table gains no row.
        /// </summary>
        public void AddRowToCLevelTable(DataTable table)
        {
            DataRow row = table.NewRow();
            row[CNPaymentId] = PaymentId;
            // Parsing PaymentType's own name back yields the same value; this local supplies both
            // the PaymentType cell and the CHK cell.
            Constants.PaymentType paymentTypeOfTable = (Constants.PaymentType)Enum.Parse(typeof(Constants.PaymentType), PaymentType.ToString());
            row[CNPaymentType] = paymentTypeOfTable;
            row[CNDebitorAccount] = DebitorAccount;
            row[CNDebitorAddr1] = DebitorAddr1;
            row[CNDebitorAddr2] = DebitorAddr2;
            row[CNDebitorAddr3] = DebitorAddr3;
            row[CNDebitorAddr4] = DebitorAddr4;
            row[CNDueDate] = DueDate;
            row[CNAmount] = Amount;
            row[CNCurrency] = Currency;
            row[CNBenAccount] = BenAccount;
            row[CNBenAddr1] = BenAddr1;
            row[CNBenAddr2] = BenAddr2;
            row[CNBenAddr3] = BenAddr3;
            row[CNBenAddr4] = BenAddr4;
            row[CNBankAccount] = BankAccount;
            row[CNBankAddr1] = BankAddr1;
            row[CNBankAddr2] = BankAddr2;
            row[CNBankAddr3] = BankAddr3;
            row[CNBankAddr4] = BankAddr4;
            row[CNBankBc] = BankBc;
            row[CNBankBic] = BankBic;
            row[CNComReference] = ComReference;
            row[CNMessage] = Message;
            row[CNBankInstruction] = BankInstruction;
            row[CNFlags] = (PaymentFlag)Enum.Parse(typeof(PaymentFlag), Flags.ToString());
            // Derived from bit 1 of Flags rather than copied from the Salary field, so a change to
            // Salary alone never reaches the table; for example, Flags 1 writes true and Flags 4
            // writes false.
            row[CNSalary] = (((int)Flags & 1) == 1);
            // Derived from the current PaymentType rather than copied from the CHK field, so it
            // follows any remap done by SpecialHandlingOfQRPayments.
            row[CNCHK] = (paymentTypeOfTable == Constants.PaymentType.Esr || paymentTypeOfTable == Constants.PaymentType.Esrplus);  // Integrating with changing return values is not easy
            row[CNValnerelClearingNo] = ValnerelClearingNo;
            row[CNCountry] = Country;

            // The rel1 link value: GetParentRow finds the B-level parent only when this equals
            // that row's BLevelPmtInfId, and with no constraints a non-matching value is still
            // accepted.
            row[CNBLevelPmtInfId] = BLevelPmtInfId;
            row[CNCLevelInstrId] = CLevelInstrId;
            row[CNCLevelEndToEndId] = CLevelEndToEndId;
            row[CNCLevelLclInstrm] = CLevelLclInstrm;

            // Stored as enum values because these columns take the AddressType type.
            row[CNDebitorAddressType] = DebitorAddressType;
            row[CNBenAddressType] = BenAddressType;
            row[CNBankAddressType] = BankAddressType;

            row[CNDebitorName] = DebitorName;
            row[CNDebitorStrtNm] = DebitorStrtNm;
            row[CNDebitorBldgNb] = DebitorBldgNb;
            row[CNDebitorPstCd] = DebitorPstCd;
            row[CNDebitorTwnNm] = DebitorTwnNm;
            row[CNDebitorCtry] = DebitorCtry;
            row[CNDebitorAdrLine1] = DebitorAdrLine1;
            row[CNDebitorAdrLine2] = DebitorAdrLine2;

            row[CNBenName] = BenName;
            row[CNBenStrtNm] = BenStrtNm;
            row[CNBenBldgNb] = BenBldgNb;
            row[CNBenPstCd] = BenPstCd;
            row[CNBenTwnNm] = BenTwnNm;
            row[CNBenCtry] = BenCtry;
            row[CNBenAdrLine1] = BenAdrLine1;
            row[CNBenAdrLine2] = BenAdrLine2;

            row[CNBankName] = BankName;
            row[CNBankStrtNm] = BankStrtNm;
            row[CNBankBldgNb] = BankBldgNb;
            row[CNBankPstCd] = BankPstCd;
            row[CNBankTwnNm] = BankTwnNm;
            row[CNBankCtry] = BankCtry;
            row[CNBankAdrLine1] = BankAdrLine1;
            row[CNBankAdrLine2] = BankAdrLine2;
            row[CNQRCode] = QRCode;

            // No column is a key, so adding a record with the same PaymentId twice produces two
            // rows.
            table.Rows.Add(row);
        }

        /// <summary>
        /// Normalises PaymentType through ToPaymentRecordPaymentType and keeps the parsed
        /// SwissQRCode object when QRCode has non-blank text. Both populating constructors call it
        /// last; any further call applies the type mapping again to the already mapped value.
        /// </summary>
        public void SpecialHandlingOfQRPayments()
        {
            // Runs on every call, whether or not a QR code is present.
            PaymentType = PaymentTypeExtensions.ToPaymentRecordPaymentType(PaymentType);

            // Null, empty and whitespace-only text skip parsing and leave QRCodeObject as it was,
            // which is null on a new record.
            if (!string.IsNullOrWhiteSpace(QRCode))
            {
                SwissQRCode swissQRCode = SwissQRCode.Parse(QRCode);
                if (swissQRCode != null)
                {
                    // Only a successful parse replaces QRCodeObject; nothing here clears it.
                    QRCodeObject = swissQRCode;
                }   //else if Parse returned null we keep the PaymentType received from the UI!
            }
        }

        /// <summary>
        /// Appends one payment information row; the ALevelMsgId written here is the child side of
        /// rel2 and ties the row to its A-level parent.
        /// </summary>
        public void AddRowToBLevelTable(DataTable table)
        {
            DataRow row = table.NewRow();
            row[CNBLevelPmtInfId] = BLevelPmtInfId;
            row[CNALevelMsgId] = ALevelMsgId;
            row[CNBLevelPmtMtd] = BLevelPmtMtd;
            // A null BLevelBtchBookg is written as false, so the Boolean cell always holds a
            // value.
            row[CNBLevelBtchBookg] = BLevelBtchBookg.HasValue ? BLevelBtchBookg.Value : false;
            row[CNBLevelInstrPrty] = BLevelInstrPrty;
            row[CNBLevelReqdExctnDt] = BLevelReqdExctnDt;
            row[CNBLevelDebitAccount] = BLevelDebitAccount;
            row[CNBLevelDebitBc] = BLevelDebitBc;

            table.Rows.Add(row);
        }

        /// <summary>
        /// Appends the message header row; ALevelNbOfTxs and ALevelCtrlSum are written as the
        /// caller set them, since nothing here counts or sums the B- or C-level rows.
        /// </summary>
        public void AddRowToALevelTable(DataTable table)
        {
            DataRow row = table.NewRow();
            row[CNALevelMsgId] = ALevelMsgId;
            row[CNALevelCreDtTm] = ALevelCreDtTm;
            row[CNALevelNbOfTxs] = ALevelNbOfTxs;
            row[CNALevelCtrlSum] = ALevelCtrlSum;

            table.Rows.Add(row);
        }

        /// <summary>
        /// Builds a record holding only the four A-level values of a row; every other field keeps
        /// its initializer value, and SpecialHandlingOfQRPayments is not called. A DBNull date,
        /// count or sum cell throws InvalidCastException when unboxed.
        /// </summary>
        public static PaymentRecord ALevelRecordFromRow(DataRow row)
        {
            return new PaymentRecord()
            {
                ALevelMsgId = row[CNALevelMsgId].ToString(),
                ALevelCreDtTm = (DateTime)row[CNALevelCreDtTm],
                ALevelNbOfTxs = (int)row[CNALevelNbOfTxs],
                ALevelCtrlSum = (decimal)row[CNALevelCtrlSum]
            };
        }

        /// <summary>
        /// Builds a record from a B-level row; the row's ALevelMsgId link is not read, so the
        /// record's ALevelMsgId stays empty. A DBNull batch booking or date cell throws
        /// InvalidCastException when unboxed.
        /// </summary>
        public static PaymentRecord BLevelRecordFromRow(DataRow row)
        {
            return new PaymentRecord()
            {
                BLevelPmtInfId = row[CNBLevelPmtInfId].ToString(),
                BLevelPmtMtd = row[CNBLevelPmtMtd].ToString(),
                BLevelBtchBookg = ((bool)row[CNBLevelBtchBookg]),
                BLevelInstrPrty = row[CNBLevelInstrPrty].ToString(),
                BLevelReqdExctnDt = (DateTime)row[CNBLevelReqdExctnDt],
                BLevelDebitAccount = row[CNBLevelDebitAccount].ToString(),
                BLevelDebitBc = row[CNBLevelDebitBc].ToString()
            };
        }

        /// <summary>
        /// Releases nothing; it lets the type appear in a using block, as it does in
        /// CreateNewPain001DataSet.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
