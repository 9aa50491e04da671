namespace Sellaza.Welletro.DocumentHandler.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ProtocolResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ProtocolResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Sellaza.Welletro.DocumentHandler.Resources.ProtocolResources", typeof(ProtocolResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string Accepted {
            get {
                return ResourceManager.GetString("Accepted", resourceCulture);
            }
        }
        
        public static string AcceptedCancellationRequest {
            get {
                return ResourceManager.GetString("AcceptedCancellationRequest", resourceCulture);
            }
        }
        
        public static string AcceptedCustomerProfile {
            get {
                return ResourceManager.GetString("AcceptedCustomerProfile", resourceCulture);
            }
        }
        
        public static string AcceptedSettlementCompleted {
            get {
                return ResourceManager.GetString("AcceptedSettlementCompleted", resourceCulture);
            }
        }
        
        public static string AcceptedSettlementInProcess {
            get {
                return ResourceManager.GetString("AcceptedSettlementInProcess", resourceCulture);
            }
        }
        
        public static string AcceptedTechnicalValidation {
            get {
                return ResourceManager.GetString("AcceptedTechnicalValidation", resourceCulture);
            }
        }
        
        public static string AcceptedWithChange {
            get {
                return ResourceManager.GetString("AcceptedWithChange", resourceCulture);
            }
        }
        
        public static string AccountOfTheZPInvalid {
            get {
                return ResourceManager.GetString("AccountOfTheZPInvalid", resourceCulture);
            }
        }
        
        public static string AccountTransfer {
            get {
                return ResourceManager.GetString("AccountTransfer", resourceCulture);
            }
        }
        
        public static string Amount {
            get {
                return ResourceManager.GetString("Amount", resourceCulture);
            }
        }
        
        public static string BankNotAuthorized {
            get {
                return ResourceManager.GetString("BankNotAuthorized", resourceCulture);
            }
        }
        
        public static string CodeNotTranslated {
            get {
                return ResourceManager.GetString("CodeNotTranslated", resourceCulture);
            }
        }
        
        public static string ContentsOfFieldNotValid {
            get {
                return ResourceManager.GetString("ContentsOfFieldNotValid", resourceCulture);
            }
        }
        
        public static string Creditor {
            get {
                return ResourceManager.GetString("Creditor", resourceCulture);
            }
        }
        
        public static string CreditorAccount {
            get {
                return ResourceManager.GetString("CreditorAccount", resourceCulture);
            }
        }
        
        public static string DatabaseServerNotAvailable {
            get {
                return ResourceManager.GetString("DatabaseServerNotAvailable", resourceCulture);
            }
        }
        
        public static string Date_Time {
            get {
                return ResourceManager.GetString("Date_Time", resourceCulture);
            }
        }
        
        public static string Debitor {
            get {
                return ResourceManager.GetString("Debitor", resourceCulture);
            }
        }
        
        public static string DebitorAccount {
            get {
                return ResourceManager.GetString("DebitorAccount", resourceCulture);
            }
        }
        
        public static string DetailsErroneous {
            get {
                return ResourceManager.GetString("DetailsErroneous", resourceCulture);
            }
        }
        
        public static string DifferentCreationDate {
            get {
                return ResourceManager.GetString("DifferentCreationDate", resourceCulture);
            }
        }
        
        public static string Document {
            get {
                return ResourceManager.GetString("Document", resourceCulture);
            }
        }
        
        public static string DomesticBankPaymentCHF {
            get {
                return ResourceManager.GetString("DomesticBankPaymentCHF", resourceCulture);
            }
        }
        
        public static string DomesticBankPaymentOther {
            get {
                return ResourceManager.GetString("DomesticBankPaymentOther", resourceCulture);
            }
        }
        
        public static string DTA_IncorrectFormatRec3 {
            get {
                return ResourceManager.GetString("DTA_IncorrectFormatRec3", resourceCulture);
            }
        }
        
        public static string DTA_IncorrectFormatRec35 {
            get {
                return ResourceManager.GetString("DTA_IncorrectFormatRec35", resourceCulture);
            }
        }
        
        public static string DTA_IncorrectFormatRec46 {
            get {
                return ResourceManager.GetString("DTA_IncorrectFormatRec46", resourceCulture);
            }
        }
        
        public static string DTA_IncorrectFormatRec5 {
            get {
                return ResourceManager.GetString("DTA_IncorrectFormatRec5", resourceCulture);
            }
        }
        
        public static string DTA_InvalidAmountInTotalRecord {
            get {
                return ResourceManager.GetString("DTA_InvalidAmountInTotalRecord", resourceCulture);
            }
        }
        
        public static string DTA_InvalidIdentification {
            get {
                return ResourceManager.GetString("DTA_InvalidIdentification", resourceCulture);
            }
        }
        
        public static string DTA_InvalidTransactionType {
            get {
                return ResourceManager.GetString("DTA_InvalidTransactionType", resourceCulture);
            }
        }
        
        public static string DTA_NoAccessForAccount {
            get {
                return ResourceManager.GetString("DTA_NoAccessForAccount", resourceCulture);
            }
        }
        
        public static string DTA_NoEndOfFileAfter890 {
            get {
                return ResourceManager.GetString("DTA_NoEndOfFileAfter890", resourceCulture);
            }
        }
        
        public static string DTA_OrderDoesNotBeginWithRecord01 {
            get {
                return ResourceManager.GetString("DTA_OrderDoesNotBeginWithRecord01", resourceCulture);
            }
        }
        
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        public static string ErrorCode {
            get {
                return ResourceManager.GetString("ErrorCode", resourceCulture);
            }
        }

        public static string ErrorDescription {
            get {
                return ResourceManager.GetString("ErrorDescription", resourceCulture);
            }
        }
        
        public static string ErrorList {
            get {
                return ResourceManager.GetString("ErrorList", resourceCulture);
            }
        }
        
        public static string ErrorMessage {
            get {
                return ResourceManager.GetString("ErrorMessage", resourceCulture);
            }
        }
        
        public static string ExecutionDate {
            get {
                return ResourceManager.GetString("ExecutionDate", resourceCulture);
            }
        }
        
        public static string FatalError {
            get {
                return ResourceManager.GetString("FatalError", resourceCulture);
            }
        }
        
        public static string File {
            get {
                return ResourceManager.GetString("File", resourceCulture);
            }
        }
        
        public static string FileId {
            get {
                return ResourceManager.GetString("FileId", resourceCulture);
            }
        }
        
        public static string FileIsCheckedInProgress {
            get {
                return ResourceManager.GetString("FileIsCheckedInProgress", resourceCulture);
            }
        }
        
        public static string Filename {
            get {
                return ResourceManager.GetString("Filename", resourceCulture);
            }
        }
        
        public static string FileRejected {
            get {
                return ResourceManager.GetString("FileRejected", resourceCulture);
            }
        }
        
        public static string FileStatus {
            get {
                return ResourceManager.GetString("FileStatus", resourceCulture);
            }
        }
        
        public static string FileType {
            get {
                return ResourceManager.GetString("FileType", resourceCulture);
            }
        }
        
        public static string FileTypeAutoPkFin {
            get {
                return ResourceManager.GetString("FileTypeAutoPkFin", resourceCulture);
            }
        }
        
        public static string FileTypeAutoPtkCls {
            get {
                return ResourceManager.GetString("FileTypeAutoPtkCls", resourceCulture);
            }
        }
        
        public static string FileTypePain002 {
            get {
                return ResourceManager.GetString("FileTypePain002", resourceCulture);
            }
        }
        
        public static string FileTypeBriritorAck {
            get {
                return ResourceManager.GetString("FileTypeBriritorAck", resourceCulture);
            }
        }

        public static string FileWithError {
            get {
                return ResourceManager.GetString("FileWithError", resourceCulture);
            }
        }
        
        public static string FollowingCancellationRequest {
            get {
                return ResourceManager.GetString("FollowingCancellationRequest", resourceCulture);
            }
        }
        
        public static string FunctionIsDeactivated {
            get {
                return ResourceManager.GetString("FunctionIsDeactivated", resourceCulture);
            }
        }
        
        public static string GeneralErrorAbort {
            get {
                return ResourceManager.GetString("GeneralErrorAbort", resourceCulture);
            }
        }
        
        public static string GeneralInformation {
            get {
                return ResourceManager.GetString("GeneralInformation", resourceCulture);
            }
        }
        
        public static string GeneratedBy {
            get {
                return ResourceManager.GetString("GeneratedBy", resourceCulture);
            }
        }
        
        public static string Identification {
            get {
                return ResourceManager.GetString("Identification", resourceCulture);
            }
        }
        
        public static string IncorrectAccountNumber {
            get {
                return ResourceManager.GetString("IncorrectAccountNumber", resourceCulture);
            }
        }
        
        public static string IncorrectFileFormat {
            get {
                return ResourceManager.GetString("IncorrectFileFormat", resourceCulture);
            }
        }
        
        public static string IncorrectSeqNoInMsgHeader {
            get {
                return ResourceManager.GetString("IncorrectSeqNoInMsgHeader", resourceCulture);
            }
        }
        
        public static string InternationalBankPayment {
            get {
                return ResourceManager.GetString("InternationalBankPayment", resourceCulture);
            }
        }
        
        public static string InternationalPaymentInstruction {
            get {
                return ResourceManager.GetString("InternationalPaymentInstruction", resourceCulture);
            }
        }
        
        public static string InterpretedContent {
            get {
                return ResourceManager.GetString("InterpretedContent", resourceCulture);
            }
        }
        
        public static string InvalidCurrency {
            get {
                return ResourceManager.GetString("InvalidCurrency", resourceCulture);
            }
        }
        
        public static string InvalidEsrPartnerNo {
            get {
                return ResourceManager.GetString("InvalidEsrPartnerNo", resourceCulture);
            }
        }
        
        public static string InvalidMACInClientOrder {
            get {
                return ResourceManager.GetString("InvalidMACInClientOrder", resourceCulture);
            }
        }
        
        public static string InvalidMessageType {
            get {
                return ResourceManager.GetString("InvalidMessageType", resourceCulture);
            }
        }
        
        public static string InvalidOrDifferentCreationDate {
            get {
                return ResourceManager.GetString("InvalidOrDifferentCreationDate", resourceCulture);
            }
        }
        
        public static string InvalidTransactionType {
            get {
                return ResourceManager.GetString("InvalidTransactionType", resourceCulture);
            }
        }
        
        public static string InvalidValueDate {
            get {
                return ResourceManager.GetString("InvalidValueDate", resourceCulture);
            }
        }
        
        public static string List {
            get {
                return ResourceManager.GetString("List", resourceCulture);
            }
        }
        
        public static string LSV_DoesNotBeginWithRecord01 {
            get {
                return ResourceManager.GetString("LSV_DoesNotBeginWithRecord01", resourceCulture);
            }
        }
        
        public static string LSV_InvalidAmountOrTotalAmount {
            get {
                return ResourceManager.GetString("LSV_InvalidAmountOrTotalAmount", resourceCulture);
            }
        }
        
        public static string LSV_InvalidBcNoOrZpFi {
            get {
                return ResourceManager.GetString("LSV_InvalidBcNoOrZpFi", resourceCulture);
            }
        }
        
        public static string LSV_InvalidIdentification {
            get {
                return ResourceManager.GetString("LSV_InvalidIdentification", resourceCulture);
            }
        }
        
        public static string LSV_InvalidReferenceFlag {
            get {
                return ResourceManager.GetString("LSV_InvalidReferenceFlag", resourceCulture);
            }
        }
        
        public static string LSV_InvalidReferenceNo {
            get {
                return ResourceManager.GetString("LSV_InvalidReferenceNo", resourceCulture);
            }
        }
        
        public static string LSV_TotalRecordIsMissing {
            get {
                return ResourceManager.GetString("LSV_TotalRecordIsMissing", resourceCulture);
            }
        }
        
        public static string MandatoryFieldNotPresent {
            get {
                return ResourceManager.GetString("MandatoryFieldNotPresent", resourceCulture);
            }
        }
        
        public static string Message {
            get {
                return ResourceManager.GetString("Message", resourceCulture);
            }
        }
        
        public static string MessageConfirmation {
            get {
                return ResourceManager.GetString("MessageConfirmation", resourceCulture);
            }
        }
        
        public static string MessageFormatError {
            get {
                return ResourceManager.GetString("MessageFormatError", resourceCulture);
            }
        }
        
        public static string MessageHeaderLineIncorrect {
            get {
                return ResourceManager.GetString("MessageHeaderLineIncorrect", resourceCulture);
            }
        }
        
        public static string MessageType {
            get {
                return ResourceManager.GetString("MessageType", resourceCulture);
            }
        }
        
        public static string MessageType_Priority {
            get {
                return ResourceManager.GetString("MessageType_Priority", resourceCulture);
            }
        }
        
        public static string MissingFileHeader {
            get {
                return ResourceManager.GetString("MissingFileHeader", resourceCulture);
            }
        }
        
        public static string NoErrorsPaymentsAreProcessed {
            get {
                return ResourceManager.GetString("NoErrorsPaymentsAreProcessed", resourceCulture);
            }
        }
        
        public static string NoRejectReasonAvailable {
            get {
                return ResourceManager.GetString("NoRejectReasonAvailable", resourceCulture);
            }
        }
        
        public static string NotAuthorisedForAccount {
            get {
                return ResourceManager.GetString("NotAuthorisedForAccount", resourceCulture);
            }
        }
        
        public static string NotAuthorisedForObject {
            get {
                return ResourceManager.GetString("NotAuthorisedForObject", resourceCulture);
            }
        }
        
        public static string NotSpecified {
            get {
                return ResourceManager.GetString("NotSpecified", resourceCulture);
            }
        }
        
        public static string NotUniqueTxReference {
            get {
                return ResourceManager.GetString("NotUniqueTxReference", resourceCulture);
            }
        }
        
        public static string NoValidFile_FileContainsFormatError {
            get {
                return ResourceManager.GetString("NoValidFile_FileContainsFormatError", resourceCulture);
            }
        }
        
        public static string OrangwelleTroSlip {
            get {
                return ResourceManager.GetString("OrangwelleTroSlip", resourceCulture);
            }
        }
        
        public static string OriginalContent {
            get {
                return ResourceManager.GetString("OriginalContent", resourceCulture);
            }
        }
        
        public static string PartiallyAccepted {
            get {
                return ResourceManager.GetString("PartiallyAccepted", resourceCulture);
            }
        }
        
        public static string PartiallyProcessed {
            get {
                return ResourceManager.GetString("PartiallyProcessed", resourceCulture);
            }
        }
        
        public static string Payment {
            get {
                return ResourceManager.GetString("Payment", resourceCulture);
            }
        }
        
        public static string PaymentInformationIdentification {
            get {
                return ResourceManager.GetString("PaymentInformationIdentification", resourceCulture);
            }
        }
        
        public static string Payments {
            get {
                return ResourceManager.GetString("Payments", resourceCulture);
            }
        }
        
        public static string PaymentsCount {
            get {
                return ResourceManager.GetString("PaymentsCount", resourceCulture);
            }
        }
        
        public static string PaymentsCountErroneous {
            get {
                return ResourceManager.GetString("PaymentsCountErroneous", resourceCulture);
            }
        }
        
        public static string PaymentsCountMtan {
            get {
                return ResourceManager.GetString("PaymentsCountMtan", resourceCulture);
            }
        }
        
        public static string PaymentsCountValid {
            get {
                return ResourceManager.GetString("PaymentsCountValid", resourceCulture);
            }
        }
        
        public static string Pending {
            get {
                return ResourceManager.GetString("Pending", resourceCulture);
            }
        }
        
        public static string PossibleDuplicateTransmission {
            get {
                return ResourceManager.GetString("PossibleDuplicateTransmission", resourceCulture);
            }
        }
        
        public static string Reason {
            get {
                return ResourceManager.GetString("Reason", resourceCulture);
            }
        }
        
        public static string Received {
            get {
                return ResourceManager.GetString("Received", resourceCulture);
            }
        }
        
        public static string Receiver {
            get {
                return ResourceManager.GetString("Receiver", resourceCulture);
            }
        }
        
        public static string RecordsCount {
            get {
                return ResourceManager.GetString("RecordsCount", resourceCulture);
            }
        }
        
        public static string RedPaymentSlip {
            get {
                return ResourceManager.GetString("RedPaymentSlip", resourceCulture);
            }
        }
        
        public static string Reference {
            get {
                return ResourceManager.GetString("Reference", resourceCulture);
            }
        }
        
        public static string ReferenceError {
            get {
                return ResourceManager.GetString("ReferenceError", resourceCulture);
            }
        }
        
        public static string ReferenceNumber {
            get {
                return ResourceManager.GetString("ReferenceNumber", resourceCulture);
            }
        }
        
        public static string Rejected {
            get {
                return ResourceManager.GetString("Rejected", resourceCulture);
            }
        }
        
        public static string RejectReason {
            get {
                return ResourceManager.GetString("RejectReason", resourceCulture);
            }
        }
        
        public static string RequestedExecutionDate {
            get {
                return ResourceManager.GetString("RequestedExecutionDate", resourceCulture);
            }
        }
        
        public static string SeeDetails {
            get {
                return ResourceManager.GetString("SeeDetails", resourceCulture);
            }
        }
        
        public static string SeeFollowing {
            get {
                return ResourceManager.GetString("SeeFollowing", resourceCulture);
            }
        }
        
        public static string Sender {
            get {
                return ResourceManager.GetString("Sender", resourceCulture);
            }
        }
        
        public static string Sender_SequenceNumber {
            get {
                return ResourceManager.GetString("Sender_SequenceNumber", resourceCulture);
            }
        }
        
        public static string SequenceNumber {
            get {
                return ResourceManager.GetString("SequenceNumber", resourceCulture);
            }
        }
        
        public static string SessionError {
            get {
                return ResourceManager.GetString("SessionError", resourceCulture);
            }
        }
        
        public static string Status {
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }
        
        public static string SystemCurrentlyNotAvailable {
            get {
                return ResourceManager.GetString("SystemCurrentlyNotAvailable", resourceCulture);
            }
        }
        
        public static string TheFurtherStatusHasToBeRequested {
            get {
                return ResourceManager.GetString("TheFurtherStatusHasToBeRequested", resourceCulture);
            }
        }
        
        public static string TooManyErrorsFound {
            get {
                return ResourceManager.GetString("TooManyErrorsFound", resourceCulture);
            }
        }
        
        public static string TotalAmount {
            get {
                return ResourceManager.GetString("TotalAmount", resourceCulture);
            }
        }
        
        public static string TransactionIsDestinedToAnotherBank {
            get {
                return ResourceManager.GetString("TransactionIsDestinedToAnotherBank", resourceCulture);
            }
        }
        
        public static string TransactionReference {
            get {
                return ResourceManager.GetString("TransactionReference", resourceCulture);
            }
        }
        
        public static string TransactionReferenceNumber {
            get {
                return ResourceManager.GetString("TransactionReferenceNumber", resourceCulture);
            }
        }
        
        public static string TreatmentTypeInvalidOrDifferent {
            get {
                return ResourceManager.GetString("TreatmentTypeInvalidOrDifferent", resourceCulture);
            }
        }
        
        public static string TypeOfPayment {
            get {
                return ResourceManager.GetString("TypeOfPayment", resourceCulture);
            }
        }
        
        public static string Undefined {
            get {
                return ResourceManager.GetString("Undefined", resourceCulture);
            }
        }
        
        public static string UnknownFunction {
            get {
                return ResourceManager.GetString("UnknownFunction", resourceCulture);
            }
        }
        
        public static string UnrecognisedInitiatingParty {
            get {
                return ResourceManager.GetString("UnrecognisedInitiatingParty", resourceCulture);
            }
        }

        public static string UploadStatus {
            get {
                return ResourceManager.GetString("UploadStatus", resourceCulture);
            }
        }

        public static string UploadSuccessful {
            get {
                return ResourceManager.GetString("UploadSuccessful", resourceCulture);
            }
        }
        
        public static string VersionNoInvalidOrDifferent {
            get {
                return ResourceManager.GetString("VersionNoInvalidOrDifferent", resourceCulture);
            }
        }
        
        public static string WrongFileFormat_FileRejected {
            get {
                return ResourceManager.GetString("WrongFileFormat_FileRejected", resourceCulture);
            }
        }
        
        public static string WrongOrMissingChecksumInTrailer {
            get {
                return ResourceManager.GetString("WrongOrMissingChecksumInTrailer", resourceCulture);
            }
        }
        
        public static string WrongOrMissingChecksumInTrailerFT62 {
            get {
                return ResourceManager.GetString("WrongOrMissingChecksumInTrailerFT62", resourceCulture);
            }
        }
    }
}
