namespace ZalroRix.PaymentComponents.PCSearch {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalroRix.PaymentComponents.PCSearch.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Account {
            get {
                return ResourceManager.GetString("Account", resourceCulture);
            }
        }
        
        internal static string AccountMovement {
            get {
                return ResourceManager.GetString("AccountMovement", resourceCulture);
            }
        }
        
        internal static string AccountMovements {
            get {
                return ResourceManager.GetString("AccountMovements", resourceCulture);
            }
        }
        
        internal static string AccountNumber {
            get {
                return ResourceManager.GetString("AccountNumber", resourceCulture);
            }
        }
        
        internal static string Accounts {
            get {
                return ResourceManager.GetString("Accounts", resourceCulture);
            }
        }
        
        internal static string Amount {
            get {
                return ResourceManager.GetString("Amount", resourceCulture);
            }
        }
        
        internal static string ArchivedPayment {
            get {
                return ResourceManager.GetString("ArchivedPayment", resourceCulture);
            }
        }
        
        internal static string ArchivedPayments {
            get {
                return ResourceManager.GetString("ArchivedPayments", resourceCulture);
            }
        }
        
        internal static string ArchivwelleTro {
            get {
                return ResourceManager.GetString("ArchivwelleTro", resourceCulture);
            }
        }
        
        internal static string ArchivwelleTroText {
            get {
                return ResourceManager.GetString("ArchivwelleTroText", resourceCulture);
            }
        }
        
        internal static string AssignCategory {
            get {
                return ResourceManager.GetString("AssignCategory", resourceCulture);
            }
        }
        
        internal static string AssignCategoryText {
            get {
                return ResourceManager.GetString("AssignCategoryText", resourceCulture);
            }
        }
        
        internal static string Balance {
            get {
                return ResourceManager.GetString("Balance", resourceCulture);
            }
        }
        
        internal static string BankAddr {
            get {
                return ResourceManager.GetString("BankAddr", resourceCulture);
            }
        }
        
        internal static string BC {
            get {
                return ResourceManager.GetString("BC", resourceCulture);
            }
        }
        
        internal static string BenAccount {
            get {
                return ResourceManager.GetString("BenAccount", resourceCulture);
            }
        }
        
        internal static string BenAddr {
            get {
                return ResourceManager.GetString("BenAddr", resourceCulture);
            }
        }
        
        internal static string Beneficiaries {
            get {
                return ResourceManager.GetString("Beneficiaries", resourceCulture);
            }
        }
        
        internal static string Beneficiary {
            get {
                return ResourceManager.GetString("Beneficiary", resourceCulture);
            }
        }
        
        internal static string BesrId {
            get {
                return ResourceManager.GetString("BesrId", resourceCulture);
            }
        }
        
        internal static string BIC {
            get {
                return ResourceManager.GetString("BIC", resourceCulture);
            }
        }
        
        internal static string Bookingtext {
            get {
                return ResourceManager.GetString("Bookingtext", resourceCulture);
            }
        }
        
        internal static string CategoryName {
            get {
                return ResourceManager.GetString("CategoryName", resourceCulture);
            }
        }
        
        internal static string ClearAllCriteria {
            get {
                return ResourceManager.GetString("ClearAllCriteria", resourceCulture);
            }
        }
        
        internal static string ClosingBalance {
            get {
                return ResourceManager.GetString("ClosingBalance", resourceCulture);
            }
        }
        
        internal static string CommandCouldNotBeExecuted {
            get {
                return ResourceManager.GetString("CommandCouldNotBeExecuted", resourceCulture);
            }
        }
        
        internal static string ComponentToolTip {
            get {
                return ResourceManager.GetString("ComponentToolTip", resourceCulture);
            }
        }
        
        internal static string ComReference {
            get {
                return ResourceManager.GetString("ComReference", resourceCulture);
            }
        }
        
        internal static string CostCenter {
            get {
                return ResourceManager.GetString("CostCenter", resourceCulture);
            }
        }
        
        internal static string Country {
            get {
                return ResourceManager.GetString("Country", resourceCulture);
            }
        }
        
        internal static string CreateStandingOrderFromArchivedPayment {
            get {
                return ResourceManager.GetString("CreateStandingOrderFromArchivedPayment", resourceCulture);
            }
        }
        
        internal static string CreateStandingOrderFromPayment {
            get {
                return ResourceManager.GetString("CreateStandingOrderFromPayment", resourceCulture);
            }
        }
        
        internal static string Credit {
            get {
                return ResourceManager.GetString("Credit", resourceCulture);
            }
        }
        
        internal static string Currency {
            get {
                return ResourceManager.GetString("Currency", resourceCulture);
            }
        }
        
        internal static string CurrencyFees {
            get {
                return ResourceManager.GetString("CurrencyFees", resourceCulture);
            }
        }
        
        internal static string CustomerNo {
            get {
                return ResourceManager.GetString("CustomerNo", resourceCulture);
            }
        }
        
        internal static string DateCrediting {
            get {
                return ResourceManager.GetString("DateCrediting", resourceCulture);
            }
        }
        
        internal static string DatwelleTro {
            get {
                return ResourceManager.GetString("DatwelleTro", resourceCulture);
            }
        }
        
        internal static string DateProcessing {
            get {
                return ResourceManager.GetString("DateProcessing", resourceCulture);
            }
        }
        
        internal static string Debit {
            get {
                return ResourceManager.GetString("Debit", resourceCulture);
            }
        }
        
        internal static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        internal static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        internal static string DueDate {
            get {
                return ResourceManager.GetString("DueDate", resourceCulture);
            }
        }
        
        internal static string DuplicatwelleTro {
            get {
                return ResourceManager.GetString("DuplicatwelleTro", resourceCulture);
            }
        }
        
        internal static string DuplicatwelleTroText {
            get {
                return ResourceManager.GetString("DuplicatwelleTroText", resourceCulture);
            }
        }
        
        internal static string EbppPayment {
            get {
                return ResourceManager.GetString("EbppPayment", resourceCulture);
            }
        }
        
        internal static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        internal static string EsrFile {
            get {
                return ResourceManager.GetString("EsrFile", resourceCulture);
            }
        }
        
        internal static string ESRInfo {
            get {
                return ResourceManager.GetString("ESRInfo", resourceCulture);
            }
        }
        
        internal static string EsrStatement {
            get {
                return ResourceManager.GetString("EsrStatement", resourceCulture);
            }
        }
        
        internal static string Export {
            get {
                return ResourceManager.GetString("Export", resourceCulture);
            }
        }
        
        internal static string ExportAsCsv {
            get {
                return ResourceManager.GetString("ExportAsCsv", resourceCulture);
            }
        }
        
        internal static string ExportAsExcel {
            get {
                return ResourceManager.GetString("ExportAsExcel", resourceCulture);
            }
        }
        
        internal static string FileNumber {
            get {
                return ResourceManager.GetString("FileNumber", resourceCulture);
            }
        }
        
        internal static string Filter {
            get {
                return ResourceManager.GetString("Filter", resourceCulture);
            }
        }
        
        internal static string HolderAddr {
            get {
                return ResourceManager.GetString("HolderAddr", resourceCulture);
            }
        }
        
        internal static string ISRIncomingPayments {
            get {
                return ResourceManager.GetString("ISRIncomingPayments", resourceCulture);
            }
        }
        
        internal static string Message {
            get {
                return ResourceManager.GetString("Message", resourceCulture);
            }
        }
        
        internal static string NewPayment {
            get {
                return ResourceManager.GetString("NewPayment", resourceCulture);
            }
        }
        
        internal static string OpeningBalance {
            get {
                return ResourceManager.GetString("OpeningBalance", resourceCulture);
            }
        }
        
        internal static string PaymentCreated {
            get {
                return ResourceManager.GetString("PaymentCreated", resourceCulture);
            }
        }
        
        internal static string PaymentTypeBC {
            get {
                return ResourceManager.GetString("PaymentTypeBC", resourceCulture);
            }
        }
        
        internal static string PaymentTypeBGI {
            get {
                return ResourceManager.GetString("PaymentTypeBGI", resourceCulture);
            }
        }
        
        internal static string PaymentTypeES {
            get {
                return ResourceManager.GetString("PaymentTypeES", resourceCulture);
            }
        }
        
        internal static string PaymentTypeESR {
            get {
                return ResourceManager.GetString("PaymentTypeESR", resourceCulture);
            }
        }
        
        internal static string PaymentTypeESRI {
            get {
                return ResourceManager.GetString("PaymentTypeESRI", resourceCulture);
            }
        }
        
        internal static string PaymentTypeFW {
            get {
                return ResourceManager.GetString("PaymentTypeFW", resourceCulture);
            }
        }
        
        internal static string PaymentTypeFWSEPA {
            get {
                return ResourceManager.GetString("PaymentTypeFWSEPA", resourceCulture);
            }
        }
        
        internal static string PaymentTypeUTrag {
            get {
                return ResourceManager.GetString("PaymentTypeUTrag", resourceCulture);
            }
        }
        
        internal static string PaymentTypeWIRDIR {
            get {
                return ResourceManager.GetString("PaymentTypeWIRDIR", resourceCulture);
            }
        }
        
        internal static string PaymentTypeWIRESR {
            get {
                return ResourceManager.GetString("PaymentTypeWIRESR", resourceCulture);
            }
        }
        
        internal static string PendingPayment {
            get {
                return ResourceManager.GetString("PendingPayment", resourceCulture);
            }
        }
        
        internal static string PendingPayments {
            get {
                return ResourceManager.GetString("PendingPayments", resourceCulture);
            }
        }
        
        internal static string PrintPreview {
            get {
                return ResourceManager.GetString("PrintPreview", resourceCulture);
            }
        }
        
        internal static string Reactivate {
            get {
                return ResourceManager.GetString("Reactivate", resourceCulture);
            }
        }
        
        internal static string ReactivateSucceeded {
            get {
                return ResourceManager.GetString("ReactivateSucceeded", resourceCulture);
            }
        }
        
        internal static string ReferenceNo {
            get {
                return ResourceManager.GetString("ReferenceNo", resourceCulture);
            }
        }
        
        internal static string SaldoOrAmount {
            get {
                return ResourceManager.GetString("SaldoOrAmount", resourceCulture);
            }
        }
        
        internal static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }
        
        internal static string SearchFilter {
            get {
                return ResourceManager.GetString("SearchFilter", resourceCulture);
            }
        }
        
        internal static string SearchFilterDescription {
            get {
                return ResourceManager.GetString("SearchFilterDescription", resourceCulture);
            }
        }
        
        internal static string SearchInfoText {
            get {
                return ResourceManager.GetString("SearchInfoText", resourceCulture);
            }
        }
        
        internal static string SearchResults {
            get {
                return ResourceManager.GetString("SearchResults", resourceCulture);
            }
        }
        
        internal static string SearchReturnsNoResult {
            get {
                return ResourceManager.GetString("SearchReturnsNoResult", resourceCulture);
            }
        }
        
        internal static string SearchReturnsNoResultDetail {
            get {
                return ResourceManager.GetString("SearchReturnsNoResultDetail", resourceCulture);
            }
        }
        
        internal static string SearchReturnsTooManyItems {
            get {
                return ResourceManager.GetString("SearchReturnsTooManyItems", resourceCulture);
            }
        }
        
        internal static string SearchReturnsTooManyItemsDetail {
            get {
                return ResourceManager.GetString("SearchReturnsTooManyItemsDetail", resourceCulture);
            }
        }
        
        internal static string TransferPayment {
            get {
                return ResourceManager.GetString("TransferPayment", resourceCulture);
            }
        }
        
        internal static string TransferPaymentText {
            get {
                return ResourceManager.GetString("TransferPaymentText", resourceCulture);
            }
        }
    }
}
