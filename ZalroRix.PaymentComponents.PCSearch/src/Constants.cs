/*
 * Gathers the fixed strings that name database tables and columns for the payment search, so each
 * name is spelled in one place. The class derives from Shared.Core.Constants, so code that uses it
 * also sees the inherited members. Every member shown here is a compile-time constant, which the
 * compiler copies into each place that uses it.
 */
namespace ZalroRix.PaymentComponents.PCSearch
{
    #region <using directives>
    using Shared.Core;
    #endregion

    /// <summary>
    /// Internal, so the public constants below can still be reached only from inside this assembly.
    /// </summary>
    internal class Constants : Shared.Core.Constants
    {

        #region <settings>
        

        // tables
        internal const string TableName_VWArchiv = "VWArchiv";
        /// <summary>
        /// If filters report these strings as their table names, they must match the entries of
        /// SearchManager.IncludedSearchTables exactly, because that set compares with ordinary
        /// case-sensitive string equality.
        /// </summary>
        public const string TableName_VWPayment = "VWPayment";
        public const string TableName_Beneficiary = "Beneficiary";
        public const string TableName_Account = "Account";
        public const string TableName_EsrFile = "EsrFile";
        public const string TableName_AccountMovement = "AccountMovement";
        /// <summary>
        /// The table this names is EsrStatement, which is not the same as the constant's own name.
        /// </summary>
        public const string TableName_EsrFileStatement = "EsrStatement";
        public const string TableName_Category = "Category";
        public const string TableName_CostCenter = "CostCenter";
        public const string TableName_EbppPayment = "EbppPayment";

        // columns
        internal const string Bookingtext = "Bookingtext";
        internal const string ComReference = "ComReference";
        internal const string Message = "Message";
        internal const string Currency = "Currency";
        internal const string CategoryName = "CategoryName";
        internal const string Country = "Country";
        internal const string Number = "Number";
        internal const string Bc = "Bc";
        internal const string BankAccount = "BankAccount";
        internal const string BankAddr1 = "BankAddr1";
        internal const string BankAddr2 = "BankAddr2";
        internal const string BankAddr3 = "BankAddr3";
        internal const string BankAddr4 = "BankAddr4";
        internal const string BenAccount = "BenAccount";
        internal const string BenAddr1 = "BenAddr1";
        internal const string BenAddr2 = "BenAddr2";
        internal const string BenAddr3 = "BenAddr3";
        internal const string BenAddr4 = "BenAddr4";
        internal const string BankBIC = "BankBIC";
        internal const string BankBC = "BankBC";
        internal const string Description = "Description";
        internal const string HolderAddr1 = "HolderAddr1";
        internal const string HolderAddr2 = "HolderAddr2";
        internal const string HolderAddr3 = "HolderAddr3";
        internal const string HolderAddr4 = "HolderAddr4";
        internal const string Amount = "Amount";
        internal const string DueDate = "DueDate";
        /// <summary>
        /// The value capitalises Code, unlike the constant's name.
        /// </summary>
        internal const string QRcode = "QRCode";
        internal const string PropNumber = "PropNumber";
        internal const string Balance = "Balance";
        internal const string EsrFileId = "EsrFileId";
        internal const string ESRInfo = "ESRInfo";
        internal const string UserName = "UserName";
        internal const string TechBankName = "TechBankName";
        internal const string FileContents = "FileContents";
        internal const string BookingText1 = "BookingText1";
        internal const string BookingText2 = "BookingText2";
        internal const string BookingText3 = "BookingText3";
        internal const string BookingText4 = "BookingText4";
        internal const string BookingText5 = "BookingText5";
        internal const string BookingText6 = "BookingText6";
        internal const string BookingText7 = "BookingText7";
        internal const string BookingText8 = "BookingText8";
        internal const string ClosingBalance = "ClosingBalance";
        internal const string OpeningBalance = "OpeningBalance";
        /// <summary>
        /// Holds the same string as TableName_CostCenter, so the two can only be told apart by
        /// which constant is used, never by their values.
        /// </summary>
        internal const string CostCenterName = "CostCenter";
        internal const string StatementNumber = "StatementNumber";
        /// <summary>
        /// The value is StatementType, without the Esr prefix that the constant's name carries.
        /// </summary>
        internal const string EsrStatementType = "StatementType";
        internal const string DatwelleTro = "DatwelleTro";
        internal const string DateProcessing = "DateProcessing";
        internal const string DateCrediting = "DateCrediting";
        internal const string RejectCode = "RejectCode";
        internal const string FeesAmount = "FeesAmount";
        internal const string OriginalData = "OriginalData";
        internal const string CategoryBudget = "CategoryBudget";
        internal const string BudgetPeriod = "BudgetPeriod";
        internal const string BudgetStart = "BudgetStart";
        internal const string ValutaDate = "ValutaDate";
        internal const string BookingDate = "BookingDate";
        internal const string TxIdBank = "TxIdBank";
        internal const string TxIdIntraDay = "TxIdIntraDay";
        internal const string Comment = "Comment";
        internal const string CustomerNo = "CustomerNo";
        internal const string ReferenceNo = "ReferenceNo";
        internal const string BesrId = "BesrId";
        internal const string TransactionId = "TransactionId";
        internal const string MicrofilmNo = "MicrofilmNo";
        internal const string CurrencyFees = "CurrencyFees";
        internal const string FileNumber = "FileNumber";
        internal const string UniqueKey = "UniqueKey";
        internal const string DocType = "DocType";
        /// <summary>
        /// Differs from BankBIC only in letter case, so a comparison that ignores case treats both
        /// as the same column name.
        /// </summary>
        internal const string BankBic = "BankBic";
        /// <summary>
        /// Spelled with a double m, unlike ComReference, and both are kept as distinct strings.
        /// </summary>
        internal const string CommReference = "CommReference";
        internal const string CodeLine = "CodeLine";
        internal const string InDate = "InDate";
        internal const string InvoiceType = "IvoiceType";
        internal const string PdfData = "PdfData";
        internal const string XmlData = "XmlData";
        internal const string DetailLink1 = "DetailLink1";
        internal const string DetailLink2 = "DetailLink2";
        /// <summary>
        /// A single address column, held alongside the numbered BankAddr1 to BankAddr4 parts.
        /// </summary>
        internal const string BankAddress = "BankAddress";
        internal const string BeneficiaryAddress = "BeneficiaryAddress";
        internal const string AccountHolderAddress = "AccountHolderAddress";

        #endregion </settings>

    }
}
