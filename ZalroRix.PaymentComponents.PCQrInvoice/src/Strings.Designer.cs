namespace ZalroRix.PaymentComponents.PCQrInvoice {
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
                    resourceMan = new global::System.Resources.ResourceManager("ZalroRix.PaymentComponents.PCQrInvoice.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string Cancel {
            get { return ResourceManager.GetString("Cancel", resourceCulture); }
        }

        internal static string ColAmount {
            get { return ResourceManager.GetString("ColAmount", resourceCulture); }
        }

        internal static string ColCity {
            get { return ResourceManager.GetString("ColCity", resourceCulture); }
        }

        internal static string ColCurrency {
            get { return ResourceManager.GetString("ColCurrency", resourceCulture); }
        }

        internal static string ColMessage {
            get { return ResourceManager.GetString("ColMessage", resourceCulture); }
        }

        internal static string ColName {
            get { return ResourceManager.GetString("ColName", resourceCulture); }
        }

        internal static string CommandDelete {
            get { return ResourceManager.GetString("CommandDelete", resourceCulture); }
        }

        internal static string CommandEdit {
            get { return ResourceManager.GetString("CommandEdit", resourceCulture); }
        }

        internal static string CommandNew {
            get { return ResourceManager.GetString("CommandNew", resourceCulture); }
        }

        internal static string CsvFilter {
            get { return ResourceManager.GetString("CsvFilter", resourceCulture); }
        }

        internal static string ErrorCsvFields {
            get { return ResourceManager.GetString("ErrorCsvFields", resourceCulture); }
        }

        internal static string ErrorCsvLine {
            get { return ResourceManager.GetString("ErrorCsvLine", resourceCulture); }
        }

        internal static string ErrorItemDescription {
            get { return ResourceManager.GetString("ErrorItemDescription", resourceCulture); }
        }

        internal static string ErrorItemNumber {
            get { return ResourceManager.GetString("ErrorItemNumber", resourceCulture); }
        }

        internal static string ErrorQRGeneralSpecialChars {
            get { return ResourceManager.GetString("ErrorQRGeneralSpecialChars", resourceCulture); }
        }

        internal static string ErrorQRInvoiceSeriesPath {
            get { return ResourceManager.GetString("ErrorQRInvoiceSeriesPath", resourceCulture); }
        }

        internal static string ErrorQRInvoiceSeriesPathDoesNotExist {
            get { return ResourceManager.GetString("ErrorQRInvoiceSeriesPathDoesNotExist", resourceCulture); }
        }

        internal static string Export {
            get { return ResourceManager.GetString("Export", resourceCulture); }
        }

        internal static string ExportFolder {
            get { return ResourceManager.GetString("ExportFolder", resourceCulture); }
        }

        internal static string InvAcceptPoint {
            get { return ResourceManager.GetString("InvAcceptPoint", resourceCulture); }
        }

        internal static string InvAdditionalInfo {
            get { return ResourceManager.GetString("InvAdditionalInfo", resourceCulture); }
        }

        internal static string InvAmount {
            get { return ResourceManager.GetString("InvAmount", resourceCulture); }
        }

        internal static string InvCurrency {
            get { return ResourceManager.GetString("InvCurrency", resourceCulture); }
        }

        internal static string InvPayableBy {
            get { return ResourceManager.GetString("InvPayableBy", resourceCulture); }
        }

        internal static string InvPayableTo {
            get { return ResourceManager.GetString("InvPayableTo", resourceCulture); }
        }

        internal static string InvQrIban {
            get { return ResourceManager.GetString("InvQrIban", resourceCulture); }
        }

        internal static string InvReceipt {
            get { return ResourceManager.GetString("InvReceipt", resourceCulture); }
        }

        internal static string InvRefNum {
            get { return ResourceManager.GetString("InvRefNum", resourceCulture); }
        }

        internal static string InvTitle {
            get { return ResourceManager.GetString("InvTitle", resourceCulture); }
        }

        internal static string ItemAmount {
            get { return ResourceManager.GetString("ItemAmount", resourceCulture); }
        }

        internal static string ItemDescription {
            get { return ResourceManager.GetString("ItemDescription", resourceCulture); }
        }

        internal static string ItemPrice {
            get { return ResourceManager.GetString("ItemPrice", resourceCulture); }
        }

        internal static string ItemQuantity {
            get { return ResourceManager.GetString("ItemQuantity", resourceCulture); }
        }

        internal static string ItemTitle {
            get { return ResourceManager.GetString("ItemTitle", resourceCulture); }
        }

        internal static string ListSeriesTitle {
            get { return ResourceManager.GetString("ListSeriesTitle", resourceCulture); }
        }

        internal static string MenuItemDuplicate {
            get { return ResourceManager.GetString("MenuItemDuplicate", resourceCulture); }
        }

        internal static string MsgSelectInvoices {
            get { return ResourceManager.GetString("MsgSelectInvoices", resourceCulture); }
        }

        internal static string Print {
            get { return ResourceManager.GetString("Print", resourceCulture); }
        }

        internal static string QrInfoText {
            get { return ResourceManager.GetString("QrInfoText", resourceCulture); }
        }

        internal static string QrInfoTitle {
            get { return ResourceManager.GetString("QrInfoTitle", resourceCulture); }
        }

        internal static string QrInvoicesExportingMergedProgressMsg {
            get { return ResourceManager.GetString("QrInvoicesExportingMergedProgressMsg", resourceCulture); }
        }

        internal static string QrInvoicesExportingProgressMsg {
            get { return ResourceManager.GetString("QrInvoicesExportingProgressMsg", resourceCulture); }
        }

        internal static string QrInvoiceTextNext {
            get { return ResourceManager.GetString("QrInvoiceTextNext", resourceCulture); }
        }

        internal static string QrInvoiceTextSave {
            get { return ResourceManager.GetString("QrInvoiceTextSave", resourceCulture); }
        }

        internal static string QrPanelListTitle {
            get { return ResourceManager.GetString("QrPanelListTitle", resourceCulture); }
        }

        internal static string QrPaneToolTip {
            get { return ResourceManager.GetString("QrPaneToolTip", resourceCulture); }
        }

        internal static string QuestionDeleteInvoice {
            get { return ResourceManager.GetString("QuestionDeleteInvoice", resourceCulture); }
        }

        internal static string QuestionDuplicateInvoice {
            get { return ResourceManager.GetString("QuestionDuplicateInvoice", resourceCulture); }
        }

        internal static string QuestionTitleDeleteInvoice {
            get { return ResourceManager.GetString("QuestionTitleDeleteInvoice", resourceCulture); }
        }

        internal static string QuestionTitleDuplicateInvoice {
            get { return ResourceManager.GetString("QuestionTitleDuplicateInvoice", resourceCulture); }
        }

        internal static string QuestionTitleEditInvoice {
            get { return ResourceManager.GetString("QuestionTitleEditInvoice", resourceCulture); }
        }

        internal static string RecipientList {
            get { return ResourceManager.GetString("RecipientList", resourceCulture); }
        }
    }
}
