namespace ZalroRix.PaymentComponents.PCEDocCenter {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Strings() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ZalroRix.PaymentComponents.PCEDocCenter.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string AdditionalInformation {
            get { return ResourceManager.GetString("AdditionalInformation", resourceCulture); }
        }

        internal static string AllFilesNotExported {
            get { return ResourceManager.GetString("AllFilesNotExported", resourceCulture); }
        }

        internal static string Amount {
            get { return ResourceManager.GetString("Amount", resourceCulture); }
        }

        internal static string AmountCcy {
            get { return ResourceManager.GetString("AmountCcy", resourceCulture); }
        }

        internal static string Beneficiary {
            get { return ResourceManager.GetString("Beneficiary", resourceCulture); }
        }

        internal static string BookedTransactions {
            get { return ResourceManager.GetString("BookedTransactions", resourceCulture); }
        }

        internal static string BookingDate {
            get { return ResourceManager.GetString("BookingDate", resourceCulture); }
        }

        internal static string Contact {
            get { return ResourceManager.GetString("Contact", resourceCulture); }
        }

        internal static string CreationDate {
            get { return ResourceManager.GetString("CreationDate", resourceCulture); }
        }

        internal static string Currency {
            get { return ResourceManager.GetString("Currency", resourceCulture); }
        }

        internal static string DebitAccount {
            get { return ResourceManager.GetString("DebitAccount", resourceCulture); }
        }

        internal static string DebitCcy {
            get { return ResourceManager.GetString("DebitCcy", resourceCulture); }
        }

        internal static string Delete {
            get { return ResourceManager.GetString("Delete", resourceCulture); }
        }

        internal static string DeleteEDocuments {
            get { return ResourceManager.GetString("DeleteEDocuments", resourceCulture); }
        }

        internal static string DeleteFolder {
            get { return ResourceManager.GetString("DeleteFolder", resourceCulture); }
        }

        internal static string DeleteFolderMenu {
            get { return ResourceManager.GetString("DeleteFolderMenu", resourceCulture); }
        }

        internal static string DeleteFolderWithDocuments {
            get { return ResourceManager.GetString("DeleteFolderWithDocuments", resourceCulture); }
        }

        internal static string Delivered {
            get { return ResourceManager.GetString("Delivered", resourceCulture); }
        }

        internal static string DeliveredTransactions {
            get { return ResourceManager.GetString("DeliveredTransactions", resourceCulture); }
        }

        internal static string EDocCenterViewAscending {
            get { return ResourceManager.GetString("EDocCenterViewAscending", resourceCulture); }
        }

        internal static string EDocCenterViewDescending {
            get { return ResourceManager.GetString("EDocCenterViewDescending", resourceCulture); }
        }

        internal static string EDocPrintDialog {
            get { return ResourceManager.GetString("EDocPrintDialog", resourceCulture); }
        }

        internal static string EDocPrintDialogWindow {
            get { return ResourceManager.GetString("EDocPrintDialogWindow", resourceCulture); }
        }

        internal static string EDocsReceived {
            get { return ResourceManager.GetString("EDocsReceived", resourceCulture); }
        }

        internal static string EDokToolTip {
            get { return ResourceManager.GetString("EDokToolTip", resourceCulture); }
        }

        internal static string EDokumentCenter {
            get { return ResourceManager.GetString("EDokumentCenter", resourceCulture); }
        }

        internal static string Error {
            get { return ResourceManager.GetString("Error", resourceCulture); }
        }

        internal static string ErrorCreatingFolder {
            get { return ResourceManager.GetString("ErrorCreatingFolder", resourceCulture); }
        }

        internal static string ErrorLoadingDocFailed {
            get { return ResourceManager.GetString("ErrorLoadingDocFailed", resourceCulture); }
        }

        internal static string ErrorWritingFile {
            get { return ResourceManager.GetString("ErrorWritingFile", resourceCulture); }
        }

        internal static string ErrrorImportEDocuments {
            get { return ResourceManager.GetString("ErrrorImportEDocuments", resourceCulture); }
        }

        internal static string ExcecutionDate {
            get { return ResourceManager.GetString("ExcecutionDate", resourceCulture); }
        }

        internal static string ExchangeRate {
            get { return ResourceManager.GetString("ExchangeRate", resourceCulture); }
        }

        internal static string Fee {
            get { return ResourceManager.GetString("Fee", resourceCulture); }
        }

        internal static string FileNameFormatError {
            get { return ResourceManager.GetString("FileNameFormatError", resourceCulture); }
        }

        internal static string Files {
            get { return ResourceManager.GetString("Files", resourceCulture); }
        }

        internal static string FilesAccountStatements {
            get { return ResourceManager.GetString("FilesAccountStatements", resourceCulture); }
        }

        internal static string FilesDownloaded {
            get { return ResourceManager.GetString("FilesDownloaded", resourceCulture); }
        }

        internal static string FilesExport {
            get { return ResourceManager.GetString("FilesExport", resourceCulture); }
        }

        internal static string FilesExported {
            get { return ResourceManager.GetString("FilesExported", resourceCulture); }
        }

        internal static string FilesImport {
            get { return ResourceManager.GetString("FilesImport", resourceCulture); }
        }

        internal static string FilesImported {
            get { return ResourceManager.GetString("FilesImported", resourceCulture); }
        }

        internal static string FilesNotExported {
            get { return ResourceManager.GetString("FilesNotExported", resourceCulture); }
        }

        internal static string FilesSaved {
            get { return ResourceManager.GetString("FilesSaved", resourceCulture); }
        }

        internal static string Filtereinstellungen {
            get { return ResourceManager.GetString("Filtereinstellungen", resourceCulture); }
        }

        internal static string FilterYear {
            get { return ResourceManager.GetString("FilterYear", resourceCulture); }
        }

        internal static string FinalBeneficiary {
            get { return ResourceManager.GetString("FinalBeneficiary", resourceCulture); }
        }

        internal static string Folder {
            get { return ResourceManager.GetString("Folder", resourceCulture); }
        }

        internal static string FolderNameExists {
            get { return ResourceManager.GetString("FolderNameExists", resourceCulture); }
        }

        internal static string GeneralInformation {
            get { return ResourceManager.GetString("GeneralInformation", resourceCulture); }
        }

        internal static string IsrCancellation {
            get { return ResourceManager.GetString("IsrCancellation", resourceCulture); }
        }

        internal static string IsrCredit {
            get { return ResourceManager.GetString("IsrCredit", resourceCulture); }
        }

        internal static string IsrIncomingPayments {
            get { return ResourceManager.GetString("IsrIncomingPayments", resourceCulture); }
        }

        internal static string Issuer {
            get { return ResourceManager.GetString("Issuer", resourceCulture); }
        }

        internal static string Message {
            get { return ResourceManager.GetString("Message", resourceCulture); }
        }

        internal static string MessageFromBank {
            get { return ResourceManager.GetString("MessageFromBank", resourceCulture); }
        }

        internal static string MessageID {
            get { return ResourceManager.GetString("MessageID", resourceCulture); }
        }

        internal static string MultipleFile {
            get { return ResourceManager.GetString("MultipleFile", resourceCulture); }
        }

        internal static string MultipleFiles {
            get { return ResourceManager.GetString("MultipleFiles", resourceCulture); }
        }

        internal static string NewFolder {
            get { return ResourceManager.GetString("NewFolder", resourceCulture); }
        }

        internal static string NewFolderMenu {
            get { return ResourceManager.GetString("NewFolderMenu", resourceCulture); }
        }

        internal static string NoData {
            get { return ResourceManager.GetString("NoData", resourceCulture); }
        }

        internal static string NoData2 {
            get { return ResourceManager.GetString("NoData2", resourceCulture); }
        }

        internal static string Node_PDF {
            get { return ResourceManager.GetString("Node_PDF", resourceCulture); }
        }

        internal static string Node_RootDownloaded {
            get { return ResourceManager.GetString("Node_RootDownloaded", resourceCulture); }
        }

        internal static string Node_RootFolder {
            get { return ResourceManager.GetString("Node_RootFolder", resourceCulture); }
        }

        internal static string Node_XML {
            get { return ResourceManager.GetString("Node_XML", resourceCulture); }
        }

        internal static string NoDocumentToShow {
            get { return ResourceManager.GetString("NoDocumentToShow", resourceCulture); }
        }

        internal static string NoEDocsReceived {
            get { return ResourceManager.GetString("NoEDocsReceived", resourceCulture); }
        }

        internal static string NoEnabledClearingNr {
            get { return ResourceManager.GetString("NoEnabledClearingNr", resourceCulture); }
        }

        internal static string NoFilesToExport {
            get { return ResourceManager.GetString("NoFilesToExport", resourceCulture); }
        }

        internal static string NoFilesToImport {
            get { return ResourceManager.GetString("NoFilesToImport", resourceCulture); }
        }

        internal static string NoPermissionForTransfer {
            get { return ResourceManager.GetString("NoPermissionForTransfer", resourceCulture); }
        }

        internal static string OrderID {
            get { return ResourceManager.GetString("OrderID", resourceCulture); }
        }

        internal static string Participants {
            get { return ResourceManager.GetString("Participants", resourceCulture); }
        }

        internal static string Payment {
            get { return ResourceManager.GetString("Payment", resourceCulture); }
        }

        internal static string PaymentDetails {
            get { return ResourceManager.GetString("PaymentDetails", resourceCulture); }
        }

        internal static string PoCancellation {
            get { return ResourceManager.GetString("PoCancellation", resourceCulture); }
        }

        internal static string PoCredit {
            get { return ResourceManager.GetString("PoCredit", resourceCulture); }
        }

        internal static string PoIncomingPayments {
            get { return ResourceManager.GetString("PoIncomingPayments", resourceCulture); }
        }

        internal static string PoPayment {
            get { return ResourceManager.GetString("PoPayment", resourceCulture); }
        }

        internal static string ProcessingDate {
            get { return ResourceManager.GetString("ProcessingDate", resourceCulture); }
        }

        internal static string Reference {
            get { return ResourceManager.GetString("Reference", resourceCulture); }
        }

        internal static string RenameFolderMenu {
            get { return ResourceManager.GetString("RenameFolderMenu", resourceCulture); }
        }

        internal static string SameImportAndSaveDir {
            get { return ResourceManager.GetString("SameImportAndSaveDir", resourceCulture); }
        }

        internal static string SaveFileDialogFilterCsv {
            get { return ResourceManager.GetString("SaveFileDialogFilterCsv", resourceCulture); }
        }

        internal static string SaveFileDialogFilterPdf {
            get { return ResourceManager.GetString("SaveFileDialogFilterPdf", resourceCulture); }
        }

        internal static string SaveFileDialogFilterTarGz {
            get { return ResourceManager.GetString("SaveFileDialogFilterTarGz", resourceCulture); }
        }

        internal static string StorageDirNotFound {
            get { return ResourceManager.GetString("StorageDirNotFound", resourceCulture); }
        }

        internal static string StorageFolderNotExist {
            get { return ResourceManager.GetString("StorageFolderNotExist", resourceCulture); }
        }

        internal static string SubmissionDate {
            get { return ResourceManager.GetString("SubmissionDate", resourceCulture); }
        }

        internal static string TotalCcy {
            get { return ResourceManager.GetString("TotalCcy", resourceCulture); }
        }

        internal static string TransactionType {
            get { return ResourceManager.GetString("TransactionType", resourceCulture); }
        }

        internal static string TransferFailedEDoc {
            get { return ResourceManager.GetString("TransferFailedEDoc", resourceCulture); }
        }

        internal static string UnknowEDocument {
            get { return ResourceManager.GetString("UnknowEDocument", resourceCulture); }
        }

        internal static string UnknowFileImport {
            get { return ResourceManager.GetString("UnknowFileImport", resourceCulture); }
        }

        internal static string UnknowTarGz {
            get { return ResourceManager.GetString("UnknowTarGz", resourceCulture); }
        }

        internal static string Valuta {
            get { return ResourceManager.GetString("Valuta", resourceCulture); }
        }
    }
}
