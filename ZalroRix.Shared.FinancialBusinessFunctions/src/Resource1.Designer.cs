namespace ZalroRix.Shared.FinancialBusinessFunctions {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource1 {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource1() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalroRix.Shared.FinancialBusinessFunctions.Resource1", typeof(Resource1).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AvaloqPain001Upload {
            get {
                return ResourceManager.GetString("AvaloqPain001Upload", resourceCulture);
            }
        }
        
        internal static string BankResponse {
            get {
                return ResourceManager.GetString("BankResponse", resourceCulture);
            }
        }
        
        internal static string BankResponseDetails {
            get {
                return ResourceManager.GetString("BankResponseDetails", resourceCulture);
            }
        }
        
        internal static string BriritorKeyDirect_Error {
            get {
                return ResourceManager.GetString("BriritorKeyDirect_Error", resourceCulture);
            }
        }
        
        internal static string BriritorKeyDirect_ErrorCodeUnknown {
            get {
                return ResourceManager.GetString("BriritorKeyDirect_ErrorCodeUnknown", resourceCulture);
            }
        }
        
        internal static string BriritorKeyDirect_LsvError {
            get {
                return ResourceManager.GetString("BriritorKeyDirect_LsvError", resourceCulture);
            }
        }
        
        internal static string BriritorOfx_ErrorCode {
            get {
                return ResourceManager.GetString("BriritorOfx_ErrorCode", resourceCulture);
            }
        }
        
        internal static string BriritorOfx_Error_11100 {
            get {
                return ResourceManager.GetString("BriritorOfx_Error_11100", resourceCulture);
            }
        }
        
        internal static string BriritorOfx_Error_11101 {
            get {
                return ResourceManager.GetString("BriritorOfx_Error_11101", resourceCulture);
            }
        }
        
        internal static string BriritorOfx_Error_11102 {
            get {
                return ResourceManager.GetString("BriritorOfx_Error_11102", resourceCulture);
            }
        }
        
        internal static string BriritorOfx_Error_11103 {
            get {
                return ResourceManager.GetString("BriritorOfx_Error_11103", resourceCulture);
            }
        }
        
        internal static string BriritorOfx_Error_11104 {
            get {
                return ResourceManager.GetString("BriritorOfx_Error_11104", resourceCulture);
            }
        }
        
        internal static string BriritorOfx_Error_11105 {
            get {
                return ResourceManager.GetString("BriritorOfx_Error_11105", resourceCulture);
            }
        }
        
        internal static string BriritorOfx_Error_11106 {
            get {
                return ResourceManager.GetString("BriritorOfx_Error_11106", resourceCulture);
            }
        }
        
        internal static string BriritorOfx_Error_11107 {
            get {
                return ResourceManager.GetString("BriritorOfx_Error_11107", resourceCulture);
            }
        }
        
        internal static string BriritorOfx_Error_11108 {
            get {
                return ResourceManager.GetString("BriritorOfx_Error_11108", resourceCulture);
            }
        }
        
        internal static string CommonErrorMessage {
            get {
                return ResourceManager.GetString("CommonErrorMessage", resourceCulture);
            }
        }
        
        internal static string DataConversionFailed {
            get {
                return ResourceManager.GetString("DataConversionFailed", resourceCulture);
            }
        }
        
        internal static string DataConversionNoData {
            get {
                return ResourceManager.GetString("DataConversionNoData", resourceCulture);
            }
        }
        
        internal static string DataConversionOK {
            get {
                return ResourceManager.GetString("DataConversionOK", resourceCulture);
            }
        }
        
        internal static string DtaErrorColumnDescriptionAmount {
            get {
                return ResourceManager.GetString("DtaErrorColumnDescriptionAmount", resourceCulture);
            }
        }
        
        internal static string DtaErrorColumnDescriptionBeneficiary {
            get {
                return ResourceManager.GetString("DtaErrorColumnDescriptionBeneficiary", resourceCulture);
            }
        }
        
        internal static string DtaErrorColumnDescriptionCurrency {
            get {
                return ResourceManager.GetString("DtaErrorColumnDescriptionCurrency", resourceCulture);
            }
        }
        
        internal static string DtaErrorColumnDescriptionDate {
            get {
                return ResourceManager.GetString("DtaErrorColumnDescriptionDate", resourceCulture);
            }
        }
        
        internal static string DtaErrorColumnDescriptionMessage {
            get {
                return ResourceManager.GetString("DtaErrorColumnDescriptionMessage", resourceCulture);
            }
        }
        
        internal static string DtaErrors {
            get {
                return ResourceManager.GetString("DtaErrors", resourceCulture);
            }
        }
        
        internal static string EVVIZA_DoubleUpload {
            get {
                return ResourceManager.GetString("EVVIZA_DoubleUpload", resourceCulture);
            }
        }
        
        internal static string ErrorCreatingContract {
            get {
                return ResourceManager.GetString("ErrorCreatingContract", resourceCulture);
            }
        }
        
        internal static string ErrorReadingContract {
            get {
                return ResourceManager.GetString("ErrorReadingContract", resourceCulture);
            }
        }
        
        internal static string EsrDownload {
            get {
                return ResourceManager.GetString("EsrDownload", resourceCulture);
            }
        }
        
        internal static string LsvError {
            get {
                return ResourceManager.GetString("LsvError", resourceCulture);
            }
        }
        
        internal static string LsvOk {
            get {
                return ResourceManager.GetString("LsvOk", resourceCulture);
            }
        }
        
        internal static string PaymentError {
            get {
                return ResourceManager.GetString("PaymentError", resourceCulture);
            }
        }
        
        internal static string PaymentOk {
            get {
                return ResourceManager.GetString("PaymentOk", resourceCulture);
            }
        }
        
        internal static string QuickLink_CheckOnEBanking {
            get {
                return ResourceManager.GetString("QuickLink_CheckOnEBanking", resourceCulture);
            }
        }
        
        internal static string RtcError_AllOrdersRejected {
            get {
                return ResourceManager.GetString("RtcError_AllOrdersRejected", resourceCulture);
            }
        }
        
        internal static string RtcError_DoubleDelivery {
            get {
                return ResourceManager.GetString("RtcError_DoubleDelivery", resourceCulture);
            }
        }
        
        internal static string RtcError_FatalError {
            get {
                return ResourceManager.GetString("RtcError_FatalError", resourceCulture);
            }
        }
        
        internal static string RtcError_IncorrectOrders {
            get {
                return ResourceManager.GetString("RtcError_IncorrectOrders", resourceCulture);
            }
        }
        
        internal static string RtcError_OrdersRejected {
            get {
                return ResourceManager.GetString("RtcError_OrdersRejected", resourceCulture);
            }
        }
        
        internal static string RtcError_OrdersToSign {
            get {
                return ResourceManager.GetString("RtcError_OrdersToSign", resourceCulture);
            }
        }
        
        internal static string SecurityWarning {
            get {
                return ResourceManager.GetString("SecurityWarning", resourceCulture);
            }
        }
        
        internal static string SimulationEsrDownload {
            get {
                return ResourceManager.GetString("SimulationEsrDownload", resourceCulture);
            }
        }
        
        internal static string TORLEVEX_Pain001Upload {
            get {
                return ResourceManager.GetString("TORLEVEX_Pain001Upload", resourceCulture);
            }
        }
        
        internal static string Text_WorkitemDTAUpload {
            get {
                return ResourceManager.GetString("Text_WorkitemDTAUpload", resourceCulture);
            }
        }
        
        internal static string Text_WorkitemEBillDownload {
            get {
                return ResourceManager.GetString("Text_WorkitemEBillDownload", resourceCulture);
            }
        }
        
        internal static string Text_WorkitemEDocsDownload {
            get {
                return ResourceManager.GetString("Text_WorkitemEDocsDownload", resourceCulture);
            }
        }
        
        internal static string Text_WorkitemESRDownload {
            get {
                return ResourceManager.GetString("Text_WorkitemESRDownload", resourceCulture);
            }
        }
        
        internal static string Text_WorkitemIPIDownload {
            get {
                return ResourceManager.GetString("Text_WorkitemIPIDownload", resourceCulture);
            }
        }
        
        internal static string Text_WorkitemLSVDownload {
            get {
                return ResourceManager.GetString("Text_WorkitemLSVDownload", resourceCulture);
            }
        }
        
        internal static string Text_WorkitemLSVUpload {
            get {
                return ResourceManager.GetString("Text_WorkitemLSVUpload", resourceCulture);
            }
        }
        
        internal static string Text_WorkitemLogin {
            get {
                return ResourceManager.GetString("Text_WorkitemLogin", resourceCulture);
            }
        }
        
        internal static string Text_WorkitemMT940Download {
            get {
                return ResourceManager.GetString("Text_WorkitemMT940Download", resourceCulture);
            }
        }
        
        internal static string VALNERELActionTransferData {
            get {
                return ResourceManager.GetString("VALNERELActionTransferData", resourceCulture);
            }
        }
        
        internal static string ValnerelActionDownloadData {
            get {
                return ResourceManager.GetString("ValnerelActionDownloadData", resourceCulture);
            }
        }
        
        internal static string ValnerelActionEndCommunication {
            get {
                return ResourceManager.GetString("ValnerelActionEndCommunication", resourceCulture);
            }
        }
        
        internal static string ValnerelActionInformationMessage {
            get {
                return ResourceManager.GetString("ValnerelActionInformationMessage", resourceCulture);
            }
        }
        
        internal static string ValnerelActionInformationMessageCaption {
            get {
                return ResourceManager.GetString("ValnerelActionInformationMessageCaption", resourceCulture);
            }
        }
        
        internal static string ValnerelActionLoginFailed {
            get {
                return ResourceManager.GetString("ValnerelActionLoginFailed", resourceCulture);
            }
        }
        
        internal static string ValnerelActionLoginOk {
            get {
                return ResourceManager.GetString("ValnerelActionLoginOk", resourceCulture);
            }
        }
        
        internal static string ValnerelActionLoginStep {
            get {
                return ResourceManager.GetString("ValnerelActionLoginStep", resourceCulture);
            }
        }
        
        internal static string ValnerelActionStartCommunication {
            get {
                return ResourceManager.GetString("ValnerelActionStartCommunication", resourceCulture);
            }
        }
        
        internal static string ValnerelActionStartValnerel {
            get {
                return ResourceManager.GetString("ValnerelActionStartValnerel", resourceCulture);
            }
        }
        
        internal static string ValnerelActionUploadData {
            get {
                return ResourceManager.GetString("ValnerelActionUploadData", resourceCulture);
            }
        }
        
        internal static string ValnerelActionWaitForUserInput {
            get {
                return ResourceManager.GetString("ValnerelActionWaitForUserInput", resourceCulture);
            }
        }
        
        internal static string ValnerelJobList {
            get {
                return ResourceManager.GetString("ValnerelJobList", resourceCulture);
            }
        }
        
        internal static string ValnerelJobListError {
            get {
                return ResourceManager.GetString("ValnerelJobListError", resourceCulture);
            }
        }
        
        internal static string ValnerelJobListFormatError {
            get {
                return ResourceManager.GetString("ValnerelJobListFormatError", resourceCulture);
            }
        }
        
        internal static string ValnerelJobListNotFound {
            get {
                return ResourceManager.GetString("ValnerelJobListNotFound", resourceCulture);
            }
        }
        
        internal static string ValnerelJobListOk {
            get {
                return ResourceManager.GetString("ValnerelJobListOk", resourceCulture);
            }
        }
        
        internal static string ValnerelJobListReadError {
            get {
                return ResourceManager.GetString("ValnerelJobListReadError", resourceCulture);
            }
        }
        
        internal static string ValnerelLoadError {
            get {
                return ResourceManager.GetString("ValnerelLoadError", resourceCulture);
            }
        }
        
        internal static string ValnerelLoadErrorCaption {
            get {
                return ResourceManager.GetString("ValnerelLoadErrorCaption", resourceCulture);
            }
        }
        
        internal static string ValnerelLogFile {
            get {
                return ResourceManager.GetString("ValnerelLogFile", resourceCulture);
            }
        }
        
        internal static string ValnerelLogFileContent {
            get {
                return ResourceManager.GetString("ValnerelLogFileContent", resourceCulture);
            }
        }
        
        internal static string ValnerelLogFileExtraction {
            get {
                return ResourceManager.GetString("ValnerelLogFileExtraction", resourceCulture);
            }
        }
        
        internal static string ValnerelReceiveEBillsFailed {
            get {
                return ResourceManager.GetString("ValnerelReceiveEBillsFailed", resourceCulture);
            }
        }
        
        internal static string ValnerelReceiveFileFailed {
            get {
                return ResourceManager.GetString("ValnerelReceiveFileFailed", resourceCulture);
            }
        }
        
        internal static string ValnerelSendFileExFailed {
            get {
                return ResourceManager.GetString("ValnerelSendFileExFailed", resourceCulture);
            }
        }
        
        internal static string ValnerelSettingsFile {
            get {
                return ResourceManager.GetString("ValnerelSettingsFile", resourceCulture);
            }
        }
        
        internal static string ValnerelSettingsFileContent {
            get {
                return ResourceManager.GetString("ValnerelSettingsFileContent", resourceCulture);
            }
        }
        
        internal static string ValnerelTechnicalErrorMessage {
            get {
                return ResourceManager.GetString("ValnerelTechnicalErrorMessage", resourceCulture);
            }
        }
        
        internal static string ValnerelTransferFailed {
            get {
                return ResourceManager.GetString("ValnerelTransferFailed", resourceCulture);
            }
        }
        
        internal static string ValnerelVerify {
            get {
                return ResourceManager.GetString("ValnerelVerify", resourceCulture);
            }
        }
        
        internal static string ValnerelVerifyFailed {
            get {
                return ResourceManager.GetString("ValnerelVerifyFailed", resourceCulture);
            }
        }
        
        internal static string ValnerelVerifyOk {
            get {
                return ResourceManager.GetString("ValnerelVerifyOk", resourceCulture);
            }
        }
        
        internal static string ValnerelWording {
            get {
                return ResourceManager.GetString("ValnerelWording", resourceCulture);
            }
        }
        
        internal static string WarningTestConfig {
            get {
                return ResourceManager.GetString("WarningTestConfig", resourceCulture);
            }
        }
        
        internal static string ZHKBELink_NoOrderId {
            get {
                return ResourceManager.GetString("ZHKBELink_NoOrderId", resourceCulture);
            }
        }
        
        internal static string ZHKBELink_PaymentRelease {
            get {
                return ResourceManager.GetString("ZHKBELink_PaymentRelease", resourceCulture);
            }
        }
        
        internal static string ZHKBELink_PaymentSign {
            get {
                return ResourceManager.GetString("ZHKBELink_PaymentSign", resourceCulture);
            }
        }
        
        internal static string ZHKBELink_Unknown {
            get {
                return ResourceManager.GetString("ZHKBELink_Unknown", resourceCulture);
            }
        }
    }
}
