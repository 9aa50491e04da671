namespace ZalroRix.Shared.GUI {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Nachschlagen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen hinzuzufügen oder zu entfernen, bearbeiten Sie die ResX-Datei und führen Sie ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalroRix.Shared.GUI.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AccountImportAvailableInOtherMandator {
            get {
                return ResourceManager.GetString("AccountImportAvailableInOtherMandator", resourceCulture);
            }
        }
        
        public static string AccountImportLabel {
            get {
                return ResourceManager.GetString("AccountImportLabel", resourceCulture);
            }
        }
        
        public static string AccountImportLabelProgressAccount {
            get {
                return ResourceManager.GetString("AccountImportLabelProgressAccount", resourceCulture);
            }
        }
        
        public static string AccountImportNotSupported {
            get {
                return ResourceManager.GetString("AccountImportNotSupported", resourceCulture);
            }
        }
        
        public static string AccountImportNotSupportedLong {
            get {
                return ResourceManager.GetString("AccountImportNotSupportedLong", resourceCulture);
            }
        }
        
        public static string AccountImportSelectMandant {
            get {
                return ResourceManager.GetString("AccountImportSelectMandant", resourceCulture);
            }
        }
        
        public static string AccountImportUserReadFailed {
            get {
                return ResourceManager.GetString("AccountImportUserReadFailed", resourceCulture);
            }
        }
        
        public static string AccountTransactionImportFailed {
            get {
                return ResourceManager.GetString("AccountTransactionImportFailed", resourceCulture);
            }
        }
        
        public static string ActivationLetterContent {
            get {
                return ResourceManager.GetString("ActivationLetterContent", resourceCulture);
            }
        }
        
        public static string ActivationLetterCopyRight {
            get {
                return ResourceManager.GetString("ActivationLetterCopyRight", resourceCulture);
            }
        }
        
        public static string ActivationLetterHelp {
            get {
                return ResourceManager.GetString("ActivationLetterHelp", resourceCulture);
            }
        }
        
        public static string ActivationLetterTitle {
            get {
                return ResourceManager.GetString("ActivationLetterTitle", resourceCulture);
            }
        }
        
        public static string ActivationLetterWarningDetail {
            get {
                return ResourceManager.GetString("ActivationLetterWarningDetail", resourceCulture);
            }
        }
        
        public static string ActivationLetterWarningTitle {
            get {
                return ResourceManager.GetString("ActivationLetterWarningTitle", resourceCulture);
            }
        }
        
        public static string AddressConversionText {
            get {
                return ResourceManager.GetString("AddressConversionText", resourceCulture);
            }
        }
        
        public static string AddressConverter {
            get {
                return ResourceManager.GetString("AddressConverter", resourceCulture);
            }
        }
        
        public static string AddressLine1 {
            get {
                return ResourceManager.GetString("AddressLine1", resourceCulture);
            }
        }
        
        public static string AddressLine2 {
            get {
                return ResourceManager.GetString("AddressLine2", resourceCulture);
            }
        }
        
        public static string AddressRequestError {
            get {
                return ResourceManager.GetString("AddressRequestError", resourceCulture);
            }
        }
        
        public static string AllAccountTransactionImportFailed {
            get {
                return ResourceManager.GetString("AllAccountTransactionImportFailed", resourceCulture);
            }
        }
        
        public static string AllowAllCategories {
            get {
                return ResourceManager.GetString("AllowAllCategories", resourceCulture);
            }
        }
        
        public static string AuthenticatorSecurityKey {
            get {
                return ResourceManager.GetString("AuthenticatorSecurityKey", resourceCulture);
            }
        }
        
        public static string AuthentifiationCode {
            get {
                return ResourceManager.GetString("AuthentifiationCode", resourceCulture);
            }
        }
        
        public static string BankAddress {
            get {
                return ResourceManager.GetString("BankAddress", resourceCulture);
            }
        }
        
        public static string BeneficiaryAddress {
            get {
                return ResourceManager.GetString("BeneficiaryAddress", resourceCulture);
            }
        }
        
        public static string BesrIdAlreadyDefinedAnotherMandant {
            get {
                return ResourceManager.GetString("BesrIdAlreadyDefinedAnotherMandant", resourceCulture);
            }
        }
        
        public static string BesrIdAlreadyDefinedSameMandant {
            get {
                return ResourceManager.GetString("BesrIdAlreadyDefinedSameMandant", resourceCulture);
            }
        }
        
        public static string BuildingNr {
            get {
                return ResourceManager.GetString("BuildingNr", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string CancelConfirmation {
            get {
                return ResourceManager.GetString("CancelConfirmation", resourceCulture);
            }
        }
        
        public static string CancelConfirmationTitle {
            get {
                return ResourceManager.GetString("CancelConfirmationTitle", resourceCulture);
            }
        }
        
        public static string CanNotFindUserWithName {
            get {
                return ResourceManager.GetString("CanNotFindUserWithName", resourceCulture);
            }
        }
        
        public static string ClearingNoNotEnabled {
            get {
                return ResourceManager.GetString("ClearingNoNotEnabled", resourceCulture);
            }
        }
        
        public static string ClientListCaption {
            get {
                return ResourceManager.GetString("ClientListCaption", resourceCulture);
            }
        }
        
        public static string CommonErrorMsg {
            get {
                return ResourceManager.GetString("CommonErrorMsg", resourceCulture);
            }
        }
        
        public static string CommunicationError {
            get {
                return ResourceManager.GetString("CommunicationError", resourceCulture);
            }
        }
        
        public static string ConfigureColumns {
            get {
                return ResourceManager.GetString("ConfigureColumns", resourceCulture);
            }
        }
        
        public static string ContractAlreadyExists {
            get {
                return ResourceManager.GetString("ContractAlreadyExists", resourceCulture);
            }
        }
        
        public static string ContractErrorAssignment {
            get {
                return ResourceManager.GetString("ContractErrorAssignment", resourceCulture);
            }
        }
        
        public static string ContractErrorClearingNo {
            get {
                return ResourceManager.GetString("ContractErrorClearingNo", resourceCulture);
            }
        }
        
        public static string CouldNotDisableAllowAllCategories {
            get {
                return ResourceManager.GetString("CouldNotDisableAllowAllCategories", resourceCulture);
            }
        }
        
        public static string Country {
            get {
                return ResourceManager.GetString("Country", resourceCulture);
            }
        }
        
        public static string CountryCodeIsARequiredField {
            get {
                return ResourceManager.GetString("CountryCodeIsARequiredField", resourceCulture);
            }
        }
        
        public static string CreatingExportFile {
            get {
                return ResourceManager.GetString("CreatingExportFile", resourceCulture);
            }
        }
        
        public static string DatabaseName {
            get {
                return ResourceManager.GetString("DatabaseName", resourceCulture);
            }
        }
        
        public static string DataSafeInfoLink {
            get {
                return ResourceManager.GetString("DataSafeInfoLink", resourceCulture);
            }
        }
        
        public static string DataSave {
            get {
                return ResourceManager.GetString("DataSave", resourceCulture);
            }
        }
        
        public static string DBLocal {
            get {
                return ResourceManager.GetString("DBLocal", resourceCulture);
            }
        }
        
        public static string DBSQLServer {
            get {
                return ResourceManager.GetString("DBSQLServer", resourceCulture);
            }
        }
        
        public static string DBVersionMismatch {
            get {
                return ResourceManager.GetString("DBVersionMismatch", resourceCulture);
            }
        }
        
        public static string DefaultLockNoFreeLicences {
            get {
                return ResourceManager.GetString("DefaultLockNoFreeLicences", resourceCulture);
            }
        }
        
        public static string DefaultLockNoFreeLicencesTitle {
            get {
                return ResourceManager.GetString("DefaultLockNoFreeLicencesTitle", resourceCulture);
            }
        }
        
        public static string DeferInstallInProgress {
            get {
                return ResourceManager.GetString("DeferInstallInProgress", resourceCulture);
            }
        }
        
        public static string DirectoryDoesNotExists {
            get {
                return ResourceManager.GetString("DirectoryDoesNotExists", resourceCulture);
            }
        }
        
        public static string DlgAboutMoreInfo {
            get {
                return ResourceManager.GetString("DlgAboutMoreInfo", resourceCulture);
            }
        }
        
        public static string DlgClientListEditorFreeLicense {
            get {
                return ResourceManager.GetString("DlgClientListEditorFreeLicense", resourceCulture);
            }
        }
        
        public static string DlgIbanUpdateOnlineUpdateDisabled {
            get {
                return ResourceManager.GetString("DlgIbanUpdateOnlineUpdateDisabled", resourceCulture);
            }
        }
        
        public static string DlgNewerDBVersionUpdateDisabled {
            get {
                return ResourceManager.GetString("DlgNewerDBVersionUpdateDisabled", resourceCulture);
            }
        }
        
        public static string Download {
            get {
                return ResourceManager.GetString("Download", resourceCulture);
            }
        }
        
        public static string DownloadingSetupFailed {
            get {
                return ResourceManager.GetString("DownloadingSetupFailed", resourceCulture);
            }
        }
        
        public static string DownloadingSetupFailedDetail {
            get {
                return ResourceManager.GetString("DownloadingSetupFailedDetail", resourceCulture);
            }
        }
        
        public static string DSwissAccountBound {
            get {
                return ResourceManager.GetString("DSwissAccountBound", resourceCulture);
            }
        }
        
        public static string DSwissAccountBoundFailed {
            get {
                return ResourceManager.GetString("DSwissAccountBoundFailed", resourceCulture);
            }
        }
        
        public static string DSwissAccountRemoved {
            get {
                return ResourceManager.GetString("DSwissAccountRemoved", resourceCulture);
            }
        }
        
        public static string DSwissAccountValid {
            get {
                return ResourceManager.GetString("DSwissAccountValid", resourceCulture);
            }
        }
        
        public static string DSwissAskToRetry {
            get {
                return ResourceManager.GetString("DSwissAskToRetry", resourceCulture);
            }
        }
        
        public static string DSwissBindAgain {
            get {
                return ResourceManager.GetString("DSwissBindAgain", resourceCulture);
            }
        }
        
        public static string DSwissBindRemoved {
            get {
                return ResourceManager.GetString("DSwissBindRemoved", resourceCulture);
            }
        }
        
        public static string DSwissConnectionError {
            get {
                return ResourceManager.GetString("DSwissConnectionError", resourceCulture);
            }
        }
        
        public static string DSwissMsgBind {
            get {
                return ResourceManager.GetString("DSwissMsgBind", resourceCulture);
            }
        }
        
        public static string DSwissMsgBindingAccount {
            get {
                return ResourceManager.GetString("DSwissMsgBindingAccount", resourceCulture);
            }
        }
        
        public static string DSwissMsgCheckAccount {
            get {
                return ResourceManager.GetString("DSwissMsgCheckAccount", resourceCulture);
            }
        }
        
        public static string DSwissMsgCheckMobileSet {
            get {
                return ResourceManager.GetString("DSwissMsgCheckMobileSet", resourceCulture);
            }
        }
        
        public static string DSwissMsgEditBinding {
            get {
                return ResourceManager.GetString("DSwissMsgEditBinding", resourceCulture);
            }
        }
        
        public static string DSwissMsgUploading {
            get {
                return ResourceManager.GetString("DSwissMsgUploading", resourceCulture);
            }
        }
        
        public static string DSwissStatusExpired {
            get {
                return ResourceManager.GetString("DSwissStatusExpired", resourceCulture);
            }
        }
        
        public static string DSwissStoreDataOnSecureSafeAccount {
            get {
                return ResourceManager.GetString("DSwissStoreDataOnSecureSafeAccount", resourceCulture);
            }
        }
        
        public static string DSwissUploadCancelHint {
            get {
                return ResourceManager.GetString("DSwissUploadCancelHint", resourceCulture);
            }
        }
        
        public static string DSwissUploadNotOK {
            get {
                return ResourceManager.GetString("DSwissUploadNotOK", resourceCulture);
            }
        }
        
        public static string DSwissUploadOK {
            get {
                return ResourceManager.GetString("DSwissUploadOK", resourceCulture);
            }
        }
        
        public static string DSwissUploadProgressStatus {
            get {
                return ResourceManager.GetString("DSwissUploadProgressStatus", resourceCulture);
            }
        }
        
        public static string DSwissUploadProgressText {
            get {
                return ResourceManager.GetString("DSwissUploadProgressText", resourceCulture);
            }
        }
        
        public static string DSwissUploadProgressURL {
            get {
                return ResourceManager.GetString("DSwissUploadProgressURL", resourceCulture);
            }
        }
        
        public static string EndDataMigration {
            get {
                return ResourceManager.GetString("EndDataMigration", resourceCulture);
            }
        }
        
        public static string EnterOnlyStreetNameInThisField {
            get {
                return ResourceManager.GetString("EnterOnlyStreetNameInThisField", resourceCulture);
            }
        }
        
        public static string ERROR_IN_ONLINEUPDATE {
            get {
                return ResourceManager.GetString("ERROR_IN_ONLINEUPDATE", resourceCulture);
            }
        }
        
        public static string ErrorAccountQRIBAN {
            get {
                return ResourceManager.GetString("ErrorAccountQRIBAN", resourceCulture);
            }
        }
        
        public static string EsrCustomerNoAlreadyDefinedAnotherMandant {
            get {
                return ResourceManager.GetString("EsrCustomerNoAlreadyDefinedAnotherMandant", resourceCulture);
            }
        }
        
        public static string EsrCustomerNoAlreadyDefinedSameMandant {
            get {
                return ResourceManager.GetString("EsrCustomerNoAlreadyDefinedSameMandant", resourceCulture);
            }
        }
        
        public static string ExportCancelHint {
            get {
                return ResourceManager.GetString("ExportCancelHint", resourceCulture);
            }
        }
        
        public static string ExportFailed {
            get {
                return ResourceManager.GetString("ExportFailed", resourceCulture);
            }
        }
        
        public static string ExportFileCreated {
            get {
                return ResourceManager.GetString("ExportFileCreated", resourceCulture);
            }
        }
        
        public static string ExportFileCreationFailed {
            get {
                return ResourceManager.GetString("ExportFileCreationFailed", resourceCulture);
            }
        }
        
        public static string Exporting {
            get {
                return ResourceManager.GetString("Exporting", resourceCulture);
            }
        }
        
        public static string ExportingAccount {
            get {
                return ResourceManager.GetString("ExportingAccount", resourceCulture);
            }
        }
        
        public static string ExportingAccountTransactions {
            get {
                return ResourceManager.GetString("ExportingAccountTransactions", resourceCulture);
            }
        }
        
        public static string ExportingEDocuments {
            get {
                return ResourceManager.GetString("ExportingEDocuments", resourceCulture);
            }
        }
        
        public static string ExportingESR {
            get {
                return ResourceManager.GetString("ExportingESR", resourceCulture);
            }
        }
        
        public static string ExportingMandatorData {
            get {
                return ResourceManager.GetString("ExportingMandatorData", resourceCulture);
            }
        }
        
        public static string ExportingPayments {
            get {
                return ResourceManager.GetString("ExportingPayments", resourceCulture);
            }
        }
        
        public static string ExportMsg1 {
            get {
                return ResourceManager.GetString("ExportMsg1", resourceCulture);
            }
        }
        
        public static string ExportMsg2 {
            get {
                return ResourceManager.GetString("ExportMsg2", resourceCulture);
            }
        }
        
        public static string ExportMsg3 {
            get {
                return ResourceManager.GetString("ExportMsg3", resourceCulture);
            }
        }
        
        public static string ExportMsg4 {
            get {
                return ResourceManager.GetString("ExportMsg4", resourceCulture);
            }
        }
        
        public static string ExportMsg5 {
            get {
                return ResourceManager.GetString("ExportMsg5", resourceCulture);
            }
        }
        
        public static string FactsheetLinkText {
            get {
                return ResourceManager.GetString("FactsheetLinkText", resourceCulture);
            }
        }
        
        public static string FinalizeGoogleAutheticatorWithoutQRCode {
            get {
                return ResourceManager.GetString("FinalizeGoogleAutheticatorWithoutQRCode", resourceCulture);
            }
        }
        
        public static string FinalizeTwoFactorAuthorization {
            get {
                return ResourceManager.GetString("FinalizeTwoFactorAuthorization", resourceCulture);
            }
        }
        
        public static string Finish {
            get {
                return ResourceManager.GetString("Finish", resourceCulture);
            }
        }
        
        public static string HinweistextNetBankingLinkHere {
            get {
                return ResourceManager.GetString("HinweistextNetBankingLinkHere", resourceCulture);
            }
        }
        
        public static string HinweistextNetBankingLinkUrl {
            get {
                return ResourceManager.GetString("HinweistextNetBankingLinkUrl", resourceCulture);
            }
        }
        
        public static string HinweistextNetBankingMeldung1 {
            get {
                return ResourceManager.GetString("HinweistextNetBankingMeldung1", resourceCulture);
            }
        }
        
        public static string HinweistextNetBankingMeldung2 {
            get {
                return ResourceManager.GetString("HinweistextNetBankingMeldung2", resourceCulture);
            }
        }
        
        public static string HinweistextNetBankingMeldung3 {
            get {
                return ResourceManager.GetString("HinweistextNetBankingMeldung3", resourceCulture);
            }
        }
        
        public static string HinweistextNetBankingMeldung4 {
            get {
                return ResourceManager.GetString("HinweistextNetBankingMeldung4", resourceCulture);
            }
        }
        
        public static string IgnoringEsrOfExistingAccount {
            get {
                return ResourceManager.GetString("IgnoringEsrOfExistingAccount", resourceCulture);
            }
        }
        
        public static string IgnoringInactiveAccount {
            get {
                return ResourceManager.GetString("IgnoringInactiveAccount", resourceCulture);
            }
        }
        
        public static string IgnoringOlderActiveAccount {
            get {
                return ResourceManager.GetString("IgnoringOlderActiveAccount", resourceCulture);
            }
        }
        
        public static string ImportBackup {
            get {
                return ResourceManager.GetString("ImportBackup", resourceCulture);
            }
        }
        
        public static string ImportCancelHint {
            get {
                return ResourceManager.GetString("ImportCancelHint", resourceCulture);
            }
        }
        
        public static string ImportCompleted {
            get {
                return ResourceManager.GetString("ImportCompleted", resourceCulture);
            }
        }
        
        public static string ImportFailed {
            get {
                return ResourceManager.GetString("ImportFailed", resourceCulture);
            }
        }
        
        public static string ImportFileDeleteFailed {
            get {
                return ResourceManager.GetString("ImportFileDeleteFailed", resourceCulture);
            }
        }
        
        public static string ImportFromUnsupportedVersion {
            get {
                return ResourceManager.GetString("ImportFromUnsupportedVersion", resourceCulture);
            }
        }
        
        public static string ImportHintCreatedWithMoreFeatures {
            get {
                return ResourceManager.GetString("ImportHintCreatedWithMoreFeatures", resourceCulture);
            }
        }
        
        public static string ImportHintCreatedWithNewerVersion {
            get {
                return ResourceManager.GetString("ImportHintCreatedWithNewerVersion", resourceCulture);
            }
        }
        
        public static string ImportHintMigrateFibuData {
            get {
                return ResourceManager.GetString("ImportHintMigrateFibuData", resourceCulture);
            }
        }
        
        public static string ImportHintReplaceExistingData {
            get {
                return ResourceManager.GetString("ImportHintReplaceExistingData", resourceCulture);
            }
        }
        
        public static string ImportHintSupportedPMVersion {
            get {
                return ResourceManager.GetString("ImportHintSupportedPMVersion", resourceCulture);
            }
        }
        
        public static string ImportHintUseOfficeImportForFibu {
            get {
                return ResourceManager.GetString("ImportHintUseOfficeImportForFibu", resourceCulture);
            }
        }
        
        public static string Importing {
            get {
                return ResourceManager.GetString("Importing", resourceCulture);
            }
        }
        
        public static string ImportingActiveAccount {
            get {
                return ResourceManager.GetString("ImportingActiveAccount", resourceCulture);
            }
        }
        
        public static string ImportingESR {
            get {
                return ResourceManager.GetString("ImportingESR", resourceCulture);
            }
        }
        
        public static string ImportingMandatorData {
            get {
                return ResourceManager.GetString("ImportingMandatorData", resourceCulture);
            }
        }
        
        public static string ImportingNewAccount {
            get {
                return ResourceManager.GetString("ImportingNewAccount", resourceCulture);
            }
        }
        
        public static string ImportingNewerActiveAccount {
            get {
                return ResourceManager.GetString("ImportingNewerActiveAccount", resourceCulture);
            }
        }
        
        public static string ImportInvalidZipFormat {
            get {
                return ResourceManager.GetString("ImportInvalidZipFormat", resourceCulture);
            }
        }
        
        public static string ImportNameNewDataDir {
            get {
                return ResourceManager.GetString("ImportNameNewDataDir", resourceCulture);
            }
        }
        
        public static string ImportNameNewDataDirPath {
            get {
                return ResourceManager.GetString("ImportNameNewDataDirPath", resourceCulture);
            }
        }
        
        public static string ImportNamePayMakerBackup {
            get {
                return ResourceManager.GetString("ImportNamePayMakerBackup", resourceCulture);
            }
        }
        
        public static string ImportNamePayMakerBackupPath {
            get {
                return ResourceManager.GetString("ImportNamePayMakerBackupPath", resourceCulture);
            }
        }
        
        public static string ImportNotSupportedDiffrentProd {
            get {
                return ResourceManager.GetString("ImportNotSupportedDiffrentProd", resourceCulture);
            }
        }
        
        public static string ImportNotSupportedForOtherCLXNB {
            get {
                return ResourceManager.GetString("ImportNotSupportedForOtherCLXNB", resourceCulture);
            }
        }
        
        public static string ImportNotSupportedForPM {
            get {
                return ResourceManager.GetString("ImportNotSupportedForPM", resourceCulture);
            }
        }
        
        public static string ImportProductNameNotRecognized {
            get {
                return ResourceManager.GetString("ImportProductNameNotRecognized", resourceCulture);
            }
        }
        
        public static string ImportSuccessful {
            get {
                return ResourceManager.GetString("ImportSuccessful", resourceCulture);
            }
        }
        
        public static string ImportWaitMessage {
            get {
                return ResourceManager.GetString("ImportWaitMessage", resourceCulture);
            }
        }
        
        public static string ImportWrongBackupFormat {
            get {
                return ResourceManager.GetString("ImportWrongBackupFormat", resourceCulture);
            }
        }
        
        public static string InitializeAuthenticator {
            get {
                return ResourceManager.GetString("InitializeAuthenticator", resourceCulture);
            }
        }
        
        public static string InitializeAuthenticatorDetails {
            get {
                return ResourceManager.GetString("InitializeAuthenticatorDetails", resourceCulture);
            }
        }
        
        public static string InstallationCancelledBecauseOfNoBackup {
            get {
                return ResourceManager.GetString("InstallationCancelledBecauseOfNoBackup", resourceCulture);
            }
        }
        
        public static string Internetverbindung {
            get {
                return ResourceManager.GetString("Internetverbindung", resourceCulture);
            }
        }
        
        public static string InvalidCommonDir {
            get {
                return ResourceManager.GetString("InvalidCommonDir", resourceCulture);
            }
        }
        
        public static string InvalidCommonDirNotExist {
            get {
                return ResourceManager.GetString("InvalidCommonDirNotExist", resourceCulture);
            }
        }
        
        public static string InvalidDataPath {
            get {
                return ResourceManager.GetString("InvalidDataPath", resourceCulture);
            }
        }
        
        public static string InvalidDirFailedToCreate {
            get {
                return ResourceManager.GetString("InvalidDirFailedToCreate", resourceCulture);
            }
        }
        
        public static string InvalidDirTitle {
            get {
                return ResourceManager.GetString("InvalidDirTitle", resourceCulture);
            }
        }
        
        public static string InvalidOnetimePassword {
            get {
                return ResourceManager.GetString("InvalidOnetimePassword", resourceCulture);
            }
        }
        
        public static string InvalidOnetimePassword3Times {
            get {
                return ResourceManager.GetString("InvalidOnetimePassword3Times", resourceCulture);
            }
        }
        
        public static string InvalidOnetimePassword3TimesAdmin {
            get {
                return ResourceManager.GetString("InvalidOnetimePassword3TimesAdmin", resourceCulture);
            }
        }
        
        public static string InvalidQRIban {
            get {
                return ResourceManager.GetString("InvalidQRIban", resourceCulture);
            }
        }
        
        public static string InvalidTempDir {
            get {
                return ResourceManager.GetString("InvalidTempDir", resourceCulture);
            }
        }
        
        public static string InvalidTempDirNotExist {
            get {
                return ResourceManager.GetString("InvalidTempDirNotExist", resourceCulture);
            }
        }
        
        public static string KtoXmlNotification {
            get {
                return ResourceManager.GetString("KtoXmlNotification", resourceCulture);
            }
        }
        
        public static string KtoXmlStatement {
            get {
                return ResourceManager.GetString("KtoXmlStatement", resourceCulture);
            }
        }
        
        public static string LicenseAgreementTitle {
            get {
                return ResourceManager.GetString("LicenseAgreementTitle", resourceCulture);
            }
        }
        
        public static string LicenseCheckError {
            get {
                return ResourceManager.GetString("LicenseCheckError", resourceCulture);
            }
        }
        
        public static string LicenseInfoFirstOption {
            get {
                return ResourceManager.GetString("LicenseInfoFirstOption", resourceCulture);
            }
        }
        
        public static string LicenseInfoSecondOption {
            get {
                return ResourceManager.GetString("LicenseInfoSecondOption", resourceCulture);
            }
        }
        
        public static string LicenseInfoSendEmailSuccess {
            get {
                return ResourceManager.GetString("LicenseInfoSendEmailSuccess", resourceCulture);
            }
        }
        
        public static string LicenseInfoThirdOption {
            get {
                return ResourceManager.GetString("LicenseInfoThirdOption", resourceCulture);
            }
        }
        
        public static string MandatorInUse {
            get {
                return ResourceManager.GetString("MandatorInUse", resourceCulture);
            }
        }
        
        public static string MigratePayMaker32ContractNotMigrated {
            get {
                return ResourceManager.GetString("MigratePayMaker32ContractNotMigrated", resourceCulture);
            }
        }
        
        public static string MigratePayMaker32CreateContract {
            get {
                return ResourceManager.GetString("MigratePayMaker32CreateContract", resourceCulture);
            }
        }
        
        public static string MigratePayMaker32UnsupportedVersion {
            get {
                return ResourceManager.GetString("MigratePayMaker32UnsupportedVersion", resourceCulture);
            }
        }
        
        public static string MultiUserLicenseMaxVersion {
            get {
                return ResourceManager.GetString("MultiUserLicenseMaxVersion", resourceCulture);
            }
        }
        
        public static string MultiUserLicenseMinVersion {
            get {
                return ResourceManager.GetString("MultiUserLicenseMinVersion", resourceCulture);
            }
        }
        
        public static string MultiUserLicenseWrongProduct {
            get {
                return ResourceManager.GetString("MultiUserLicenseWrongProduct", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string NameCompany {
            get {
                return ResourceManager.GetString("NameCompany", resourceCulture);
            }
        }
        
        public static string NameIsARequiredField {
            get {
                return ResourceManager.GetString("NameIsARequiredField", resourceCulture);
            }
        }
        
        public static string Next {
            get {
                return ResourceManager.GetString("Next", resourceCulture);
            }
        }
        
        public static string NO_UPDATES_AVAILABLE {
            get {
                return ResourceManager.GetString("NO_UPDATES_AVAILABLE", resourceCulture);
            }
        }
        
        public static string NoWebConnection {
            get {
                return ResourceManager.GetString("NoWebConnection", resourceCulture);
            }
        }
        
        public static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        public static string ONLINE_UPDATE {
            get {
                return ResourceManager.GetString("ONLINE_UPDATE", resourceCulture);
            }
        }
        
        public static string OnlineUpdateChangeListDescription {
            get {
                return ResourceManager.GetString("OnlineUpdateChangeListDescription", resourceCulture);
            }
        }
        
        public static string OnlineUpdateChangeListName {
            get {
                return ResourceManager.GetString("OnlineUpdateChangeListName", resourceCulture);
            }
        }
        
        public static string OnlineUpdateDownloadCompleted {
            get {
                return ResourceManager.GetString("OnlineUpdateDownloadCompleted", resourceCulture);
            }
        }
        
        public static string OnlineUpdateDownloadInProgress {
            get {
                return ResourceManager.GetString("OnlineUpdateDownloadInProgress", resourceCulture);
            }
        }
        
        public static string OnlineUpdateDownloadRemainingMinute {
            get {
                return ResourceManager.GetString("OnlineUpdateDownloadRemainingMinute", resourceCulture);
            }
        }
        
        public static string OnlineUpdateDownloadRemainingMinutes {
            get {
                return ResourceManager.GetString("OnlineUpdateDownloadRemainingMinutes", resourceCulture);
            }
        }
        
        public static string OnlineUpdateDownloadRemainingSecond {
            get {
                return ResourceManager.GetString("OnlineUpdateDownloadRemainingSecond", resourceCulture);
            }
        }
        
        public static string OnlineUpdateDownloadRemainingSeconds {
            get {
                return ResourceManager.GetString("OnlineUpdateDownloadRemainingSeconds", resourceCulture);
            }
        }
        
        public static string OnlineUpdateFallbackVersionAvailable {
            get {
                return ResourceManager.GetString("OnlineUpdateFallbackVersionAvailable", resourceCulture);
            }
        }
        
        public static string OnlineUpdateInstallReady {
            get {
                return ResourceManager.GetString("OnlineUpdateInstallReady", resourceCulture);
            }
        }
        
        public static string OnlineUpdateNeedNewVersion {
            get {
                return ResourceManager.GetString("OnlineUpdateNeedNewVersion", resourceCulture);
            }
        }
        
        public static string OnlineUpdatePerhabsNewVersion {
            get {
                return ResourceManager.GetString("OnlineUpdatePerhabsNewVersion", resourceCulture);
            }
        }
        
        public static string OnlineUpdateSearchFailed {
            get {
                return ResourceManager.GetString("OnlineUpdateSearchFailed", resourceCulture);
            }
        }
        
        public static string OnlineUpdateSearchInProgress {
            get {
                return ResourceManager.GetString("OnlineUpdateSearchInProgress", resourceCulture);
            }
        }
        
        public static string OnlineUpdateStartInstallFailed {
            get {
                return ResourceManager.GetString("OnlineUpdateStartInstallFailed", resourceCulture);
            }
        }
        
        public static string OnlineUpdateStartInstallFailedCaption {
            get {
                return ResourceManager.GetString("OnlineUpdateStartInstallFailedCaption", resourceCulture);
            }
        }
        
        public static string OnlineUpdateStartInstallQuestion {
            get {
                return ResourceManager.GetString("OnlineUpdateStartInstallQuestion", resourceCulture);
            }
        }
        
        public static string OnlineUpdateStartInstallTitle {
            get {
                return ResourceManager.GetString("OnlineUpdateStartInstallTitle", resourceCulture);
            }
        }
        
        public static string OnlineUpdateValidationFailed {
            get {
                return ResourceManager.GetString("OnlineUpdateValidationFailed", resourceCulture);
            }
        }
        
        public static string OnlineUpdateVersionAvailable {
            get {
                return ResourceManager.GetString("OnlineUpdateVersionAvailable", resourceCulture);
            }
        }
        
        public static string OnlyUserWithAdminPrivilegeCanExecuteOperation {
            get {
                return ResourceManager.GetString("OnlyUserWithAdminPrivilegeCanExecuteOperation", resourceCulture);
            }
        }
        
        public static string OnlyUserWithNameAdministratorCanExceuteOperation {
            get {
                return ResourceManager.GetString("OnlyUserWithNameAdministratorCanExceuteOperation", resourceCulture);
            }
        }
        
        public static string PasswordChangeForcedByPolicy {
            get {
                return ResourceManager.GetString("PasswordChangeForcedByPolicy", resourceCulture);
            }
        }
        
        public static string PasswordDoesntMeetRequirement {
            get {
                return ResourceManager.GetString("PasswordDoesntMeetRequirement", resourceCulture);
            }
        }
        
        public static string PasswordMandatorExportLbIntro {
            get {
                return ResourceManager.GetString("PasswordMandatorExportLbIntro", resourceCulture);
            }
        }
        
        public static string PasswordMandatorExportPassword {
            get {
                return ResourceManager.GetString("PasswordMandatorExportPassword", resourceCulture);
            }
        }
        
        public static string PasswordMandatorExportPasswordConfirmation {
            get {
                return ResourceManager.GetString("PasswordMandatorExportPasswordConfirmation", resourceCulture);
            }
        }
        
        public static string PasswordMandatorExportTitle {
            get {
                return ResourceManager.GetString("PasswordMandatorExportTitle", resourceCulture);
            }
        }
        
        public static string PasswordMandatorImportLbIntro {
            get {
                return ResourceManager.GetString("PasswordMandatorImportLbIntro", resourceCulture);
            }
        }
        
        public static string PasswordMandatorImportTitle {
            get {
                return ResourceManager.GetString("PasswordMandatorImportTitle", resourceCulture);
            }
        }
        
        public static string PasswordResetAdminRequired {
            get {
                return ResourceManager.GetString("PasswordResetAdminRequired", resourceCulture);
            }
        }
        
        public static string PasswordResetErrorGetUserData {
            get {
                return ResourceManager.GetString("PasswordResetErrorGetUserData", resourceCulture);
            }
        }
        
        public static string PasswordResetPostFailed {
            get {
                return ResourceManager.GetString("PasswordResetPostFailed", resourceCulture);
            }
        }
        
        public static string PasswordResetPostSucceded {
            get {
                return ResourceManager.GetString("PasswordResetPostSucceded", resourceCulture);
            }
        }
        
        public static string PasswordResetRequestHint {
            get {
                return ResourceManager.GetString("PasswordResetRequestHint", resourceCulture);
            }
        }
        
        public static string PasswordResetRequestInsufficientHint {
            get {
                return ResourceManager.GetString("PasswordResetRequestInsufficientHint", resourceCulture);
            }
        }
        
        public static string PayNetInvalidPID {
            get {
                return ResourceManager.GetString("PayNetInvalidPID", resourceCulture);
            }
        }
        
        public static string PayNetMessageActivationError {
            get {
                return ResourceManager.GetString("PayNetMessageActivationError", resourceCulture);
            }
        }
        
        public static string PayNetMessageActivationOk {
            get {
                return ResourceManager.GetString("PayNetMessageActivationOk", resourceCulture);
            }
        }
        
        public static string PayNetMessageDeactivationError {
            get {
                return ResourceManager.GetString("PayNetMessageDeactivationError", resourceCulture);
            }
        }
        
        public static string PayNetMessageDeactivationOk {
            get {
                return ResourceManager.GetString("PayNetMessageDeactivationOk", resourceCulture);
            }
        }
        
        public static string PayNetPwdNotIdentical {
            get {
                return ResourceManager.GetString("PayNetPwdNotIdentical", resourceCulture);
            }
        }
        
        public static string PleaseEnterAuthenticatorCode {
            get {
                return ResourceManager.GetString("PleaseEnterAuthenticatorCode", resourceCulture);
            }
        }
        
        public static string PleaseRunAsAdministrator {
            get {
                return ResourceManager.GetString("PleaseRunAsAdministrator", resourceCulture);
            }
        }
        
        public static string PostalcodeCity {
            get {
                return ResourceManager.GetString("PostalcodeCity", resourceCulture);
            }
        }
        
        public static string PostCode {
            get {
                return ResourceManager.GetString("PostCode", resourceCulture);
            }
        }
        
        public static string PrintInitializationLetter {
            get {
                return ResourceManager.GetString("PrintInitializationLetter", resourceCulture);
            }
        }
        
        public static string PrintInitializationLetterDetails {
            get {
                return ResourceManager.GetString("PrintInitializationLetterDetails", resourceCulture);
            }
        }
        
        public static string ProductInfo {
            get {
                return ResourceManager.GetString("ProductInfo", resourceCulture);
            }
        }
        
        public static string QRIbanAlreadyLinkedWithAnotherAccount {
            get {
                return ResourceManager.GetString("QRIbanAlreadyLinkedWithAnotherAccount", resourceCulture);
            }
        }
        
        public static string RequestAborted {
            get {
                return ResourceManager.GetString("RequestAborted", resourceCulture);
            }
        }
        
        public static string RequestInitializationCodeByEmail {
            get {
                return ResourceManager.GetString("RequestInitializationCodeByEmail", resourceCulture);
            }
        }
        
        public static string RequestInitializationCodeByEmailIntro {
            get {
                return ResourceManager.GetString("RequestInitializationCodeByEmailIntro", resourceCulture);
            }
        }
        
        public static string RestoreDataFailed {
            get {
                return ResourceManager.GetString("RestoreDataFailed", resourceCulture);
            }
        }
        
        public static string RestoreDataOverwriteFileFailed {
            get {
                return ResourceManager.GetString("RestoreDataOverwriteFileFailed", resourceCulture);
            }
        }
        
        public static string RestoreNotAllowedForProduct {
            get {
                return ResourceManager.GetString("RestoreNotAllowedForProduct", resourceCulture);
            }
        }
        
        public static string SEND_LOGFILE {
            get {
                return ResourceManager.GetString("SEND_LOGFILE", resourceCulture);
            }
        }
        
        public static string SendLogCommentMandatory {
            get {
                return ResourceManager.GetString("SendLogCommentMandatory", resourceCulture);
            }
        }
        
        public static string SendLogFailed {
            get {
                return ResourceManager.GetString("SendLogFailed", resourceCulture);
            }
        }
        
        public static string SendLogSuccess {
            get {
                return ResourceManager.GetString("SendLogSuccess", resourceCulture);
            }
        }
        
        public static string SendLogSuccessResponse {
            get {
                return ResourceManager.GetString("SendLogSuccessResponse", resourceCulture);
            }
        }
        
        public static string ServerError {
            get {
                return ResourceManager.GetString("ServerError", resourceCulture);
            }
        }
        
        public static string SetupDownloadDetail {
            get {
                return ResourceManager.GetString("SetupDownloadDetail", resourceCulture);
            }
        }
        
        public static string SHOP_URL {
            get {
                return ResourceManager.GetString("SHOP_URL", resourceCulture);
            }
        }
        
        public static string StartDataMigration {
            get {
                return ResourceManager.GetString("StartDataMigration", resourceCulture);
            }
        }
        
        public static string StreetName {
            get {
                return ResourceManager.GetString("StreetName", resourceCulture);
            }
        }
        
        public static string StreetNumber {
            get {
                return ResourceManager.GetString("StreetNumber", resourceCulture);
            }
        }
        
        public static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        public static string String10 {
            get {
                return ResourceManager.GetString("String10", resourceCulture);
            }
        }
        
        public static string String100 {
            get {
                return ResourceManager.GetString("String100", resourceCulture);
            }
        }
        
        public static string String101 {
            get {
                return ResourceManager.GetString("String101", resourceCulture);
            }
        }
        
        public static string String102 {
            get {
                return ResourceManager.GetString("String102", resourceCulture);
            }
        }
        
        public static string String103 {
            get {
                return ResourceManager.GetString("String103", resourceCulture);
            }
        }
        
        public static string String104 {
            get {
                return ResourceManager.GetString("String104", resourceCulture);
            }
        }
        
        public static string String105 {
            get {
                return ResourceManager.GetString("String105", resourceCulture);
            }
        }
        
        public static string String106 {
            get {
                return ResourceManager.GetString("String106", resourceCulture);
            }
        }
        
        public static string String107 {
            get {
                return ResourceManager.GetString("String107", resourceCulture);
            }
        }
        
        public static string String108 {
            get {
                return ResourceManager.GetString("String108", resourceCulture);
            }
        }
        
        public static string String109 {
            get {
                return ResourceManager.GetString("String109", resourceCulture);
            }
        }
        
        public static string String11 {
            get {
                return ResourceManager.GetString("String11", resourceCulture);
            }
        }
        
        public static string String110 {
            get {
                return ResourceManager.GetString("String110", resourceCulture);
            }
        }
        
        public static string String111 {
            get {
                return ResourceManager.GetString("String111", resourceCulture);
            }
        }
        
        public static string String112 {
            get {
                return ResourceManager.GetString("String112", resourceCulture);
            }
        }
        
        public static string String113 {
            get {
                return ResourceManager.GetString("String113", resourceCulture);
            }
        }
        
        public static string String114 {
            get {
                return ResourceManager.GetString("String114", resourceCulture);
            }
        }
        
        public static string String115 {
            get {
                return ResourceManager.GetString("String115", resourceCulture);
            }
        }
        
        public static string String116 {
            get {
                return ResourceManager.GetString("String116", resourceCulture);
            }
        }
        
        public static string String117 {
            get {
                return ResourceManager.GetString("String117", resourceCulture);
            }
        }
        
        public static string String118 {
            get {
                return ResourceManager.GetString("String118", resourceCulture);
            }
        }
        
        public static string String119 {
            get {
                return ResourceManager.GetString("String119", resourceCulture);
            }
        }
        
        public static string String12 {
            get {
                return ResourceManager.GetString("String12", resourceCulture);
            }
        }
        
        public static string String120 {
            get {
                return ResourceManager.GetString("String120", resourceCulture);
            }
        }
        
        public static string String121 {
            get {
                return ResourceManager.GetString("String121", resourceCulture);
            }
        }
        
        public static string String122 {
            get {
                return ResourceManager.GetString("String122", resourceCulture);
            }
        }
        
        public static string String123 {
            get {
                return ResourceManager.GetString("String123", resourceCulture);
            }
        }
        
        public static string String124 {
            get {
                return ResourceManager.GetString("String124", resourceCulture);
            }
        }
        
        public static string String125 {
            get {
                return ResourceManager.GetString("String125", resourceCulture);
            }
        }
        
        public static string String126 {
            get {
                return ResourceManager.GetString("String126", resourceCulture);
            }
        }
        
        public static string String127 {
            get {
                return ResourceManager.GetString("String127", resourceCulture);
            }
        }
        
        public static string String128 {
            get {
                return ResourceManager.GetString("String128", resourceCulture);
            }
        }
        
        public static string String129 {
            get {
                return ResourceManager.GetString("String129", resourceCulture);
            }
        }
        
        public static string String13 {
            get {
                return ResourceManager.GetString("String13", resourceCulture);
            }
        }
        
        public static string String130 {
            get {
                return ResourceManager.GetString("String130", resourceCulture);
            }
        }
        
        public static string String131 {
            get {
                return ResourceManager.GetString("String131", resourceCulture);
            }
        }
        
        public static string String132 {
            get {
                return ResourceManager.GetString("String132", resourceCulture);
            }
        }
        
        public static string String133 {
            get {
                return ResourceManager.GetString("String133", resourceCulture);
            }
        }
        
        public static string String134 {
            get {
                return ResourceManager.GetString("String134", resourceCulture);
            }
        }
        
        public static string String135 {
            get {
                return ResourceManager.GetString("String135", resourceCulture);
            }
        }
        
        public static string String136 {
            get {
                return ResourceManager.GetString("String136", resourceCulture);
            }
        }
        
        public static string String137 {
            get {
                return ResourceManager.GetString("String137", resourceCulture);
            }
        }
        
        public static string String138 {
            get {
                return ResourceManager.GetString("String138", resourceCulture);
            }
        }
        
        public static string String139 {
            get {
                return ResourceManager.GetString("String139", resourceCulture);
            }
        }
        
        public static string String14 {
            get {
                return ResourceManager.GetString("String14", resourceCulture);
            }
        }
        
        public static string String140 {
            get {
                return ResourceManager.GetString("String140", resourceCulture);
            }
        }
        
        public static string String141 {
            get {
                return ResourceManager.GetString("String141", resourceCulture);
            }
        }
        
        public static string String142 {
            get {
                return ResourceManager.GetString("String142", resourceCulture);
            }
        }
        
        public static string String143 {
            get {
                return ResourceManager.GetString("String143", resourceCulture);
            }
        }
        
        public static string String144 {
            get {
                return ResourceManager.GetString("String144", resourceCulture);
            }
        }
        
        public static string String145 {
            get {
                return ResourceManager.GetString("String145", resourceCulture);
            }
        }
        
        public static string String146 {
            get {
                return ResourceManager.GetString("String146", resourceCulture);
            }
        }
        
        public static string String147 {
            get {
                return ResourceManager.GetString("String147", resourceCulture);
            }
        }
        
        public static string String148 {
            get {
                return ResourceManager.GetString("String148", resourceCulture);
            }
        }
        
        public static string String149 {
            get {
                return ResourceManager.GetString("String149", resourceCulture);
            }
        }
        
        public static string String15 {
            get {
                return ResourceManager.GetString("String15", resourceCulture);
            }
        }
        
        public static string String150 {
            get {
                return ResourceManager.GetString("String150", resourceCulture);
            }
        }
        
        public static string String151 {
            get {
                return ResourceManager.GetString("String151", resourceCulture);
            }
        }
        
        public static string String152 {
            get {
                return ResourceManager.GetString("String152", resourceCulture);
            }
        }
        
        public static string String153 {
            get {
                return ResourceManager.GetString("String153", resourceCulture);
            }
        }
        
        public static string String154 {
            get {
                return ResourceManager.GetString("String154", resourceCulture);
            }
        }
        
        public static string String155 {
            get {
                return ResourceManager.GetString("String155", resourceCulture);
            }
        }
        
        public static string String156 {
            get {
                return ResourceManager.GetString("String156", resourceCulture);
            }
        }
        
        public static string String157 {
            get {
                return ResourceManager.GetString("String157", resourceCulture);
            }
        }
        
        public static string String158 {
            get {
                return ResourceManager.GetString("String158", resourceCulture);
            }
        }
        
        public static string String159 {
            get {
                return ResourceManager.GetString("String159", resourceCulture);
            }
        }
        
        public static string String16 {
            get {
                return ResourceManager.GetString("String16", resourceCulture);
            }
        }
        
        public static string String160 {
            get {
                return ResourceManager.GetString("String160", resourceCulture);
            }
        }
        
        public static string String161 {
            get {
                return ResourceManager.GetString("String161", resourceCulture);
            }
        }
        
        public static string String162 {
            get {
                return ResourceManager.GetString("String162", resourceCulture);
            }
        }
        
        public static string String163 {
            get {
                return ResourceManager.GetString("String163", resourceCulture);
            }
        }
        
        public static string String164 {
            get {
                return ResourceManager.GetString("String164", resourceCulture);
            }
        }
        
        public static string String165 {
            get {
                return ResourceManager.GetString("String165", resourceCulture);
            }
        }
        
        public static string String166 {
            get {
                return ResourceManager.GetString("String166", resourceCulture);
            }
        }
        
        public static string String167 {
            get {
                return ResourceManager.GetString("String167", resourceCulture);
            }
        }
        
        public static string String168 {
            get {
                return ResourceManager.GetString("String168", resourceCulture);
            }
        }
        
        public static string String169 {
            get {
                return ResourceManager.GetString("String169", resourceCulture);
            }
        }
        
        public static string String17 {
            get {
                return ResourceManager.GetString("String17", resourceCulture);
            }
        }
        
        public static string String170 {
            get {
                return ResourceManager.GetString("String170", resourceCulture);
            }
        }
        
        public static string String171 {
            get {
                return ResourceManager.GetString("String171", resourceCulture);
            }
        }
        
        public static string String172 {
            get {
                return ResourceManager.GetString("String172", resourceCulture);
            }
        }
        
        public static string String173 {
            get {
                return ResourceManager.GetString("String173", resourceCulture);
            }
        }
        
        public static string String174 {
            get {
                return ResourceManager.GetString("String174", resourceCulture);
            }
        }
        
        public static string String175 {
            get {
                return ResourceManager.GetString("String175", resourceCulture);
            }
        }
        
        public static string String176 {
            get {
                return ResourceManager.GetString("String176", resourceCulture);
            }
        }
        
        public static string String177 {
            get {
                return ResourceManager.GetString("String177", resourceCulture);
            }
        }
        
        public static string String178 {
            get {
                return ResourceManager.GetString("String178", resourceCulture);
            }
        }
        
        public static string String179 {
            get {
                return ResourceManager.GetString("String179", resourceCulture);
            }
        }
        
        public static string String18 {
            get {
                return ResourceManager.GetString("String18", resourceCulture);
            }
        }
        
        public static string String180 {
            get {
                return ResourceManager.GetString("String180", resourceCulture);
            }
        }
        
        public static string String181 {
            get {
                return ResourceManager.GetString("String181", resourceCulture);
            }
        }
        
        public static string String182 {
            get {
                return ResourceManager.GetString("String182", resourceCulture);
            }
        }
        
        public static string String183 {
            get {
                return ResourceManager.GetString("String183", resourceCulture);
            }
        }
        
        public static string String184 {
            get {
                return ResourceManager.GetString("String184", resourceCulture);
            }
        }
        
        public static string String185 {
            get {
                return ResourceManager.GetString("String185", resourceCulture);
            }
        }
        
        public static string String186 {
            get {
                return ResourceManager.GetString("String186", resourceCulture);
            }
        }
        
        public static string String187 {
            get {
                return ResourceManager.GetString("String187", resourceCulture);
            }
        }
        
        public static string String188 {
            get {
                return ResourceManager.GetString("String188", resourceCulture);
            }
        }
        
        public static string String189 {
            get {
                return ResourceManager.GetString("String189", resourceCulture);
            }
        }
        
        public static string String19 {
            get {
                return ResourceManager.GetString("String19", resourceCulture);
            }
        }
        
        public static string String190 {
            get {
                return ResourceManager.GetString("String190", resourceCulture);
            }
        }
        
        public static string String191 {
            get {
                return ResourceManager.GetString("String191", resourceCulture);
            }
        }
        
        public static string String192 {
            get {
                return ResourceManager.GetString("String192", resourceCulture);
            }
        }
        
        public static string String193 {
            get {
                return ResourceManager.GetString("String193", resourceCulture);
            }
        }
        
        public static string String194 {
            get {
                return ResourceManager.GetString("String194", resourceCulture);
            }
        }
        
        public static string String195 {
            get {
                return ResourceManager.GetString("String195", resourceCulture);
            }
        }
        
        public static string String196 {
            get {
                return ResourceManager.GetString("String196", resourceCulture);
            }
        }
        
        public static string String197 {
            get {
                return ResourceManager.GetString("String197", resourceCulture);
            }
        }
        
        public static string String198 {
            get {
                return ResourceManager.GetString("String198", resourceCulture);
            }
        }
        
        public static string String199 {
            get {
                return ResourceManager.GetString("String199", resourceCulture);
            }
        }
        
        public static string String2 {
            get {
                return ResourceManager.GetString("String2", resourceCulture);
            }
        }
        
        public static string String20 {
            get {
                return ResourceManager.GetString("String20", resourceCulture);
            }
        }
        
        public static string String200 {
            get {
                return ResourceManager.GetString("String200", resourceCulture);
            }
        }
        
        public static string String201 {
            get {
                return ResourceManager.GetString("String201", resourceCulture);
            }
        }
        
        public static string String202 {
            get {
                return ResourceManager.GetString("String202", resourceCulture);
            }
        }
        
        public static string String203 {
            get {
                return ResourceManager.GetString("String203", resourceCulture);
            }
        }
        
        public static string String204 {
            get {
                return ResourceManager.GetString("String204", resourceCulture);
            }
        }
        
        public static string String205 {
            get {
                return ResourceManager.GetString("String205", resourceCulture);
            }
        }
        
        public static string String206 {
            get {
                return ResourceManager.GetString("String206", resourceCulture);
            }
        }
        
        public static string String207 {
            get {
                return ResourceManager.GetString("String207", resourceCulture);
            }
        }
        
        public static string String208 {
            get {
                return ResourceManager.GetString("String208", resourceCulture);
            }
        }
        
        public static string String209 {
            get {
                return ResourceManager.GetString("String209", resourceCulture);
            }
        }
        
        public static string String21 {
            get {
                return ResourceManager.GetString("String21", resourceCulture);
            }
        }
        
        public static string String210 {
            get {
                return ResourceManager.GetString("String210", resourceCulture);
            }
        }
        
        public static string String211 {
            get {
                return ResourceManager.GetString("String211", resourceCulture);
            }
        }
        
        public static string String212 {
            get {
                return ResourceManager.GetString("String212", resourceCulture);
            }
        }
        
        public static string String213 {
            get {
                return ResourceManager.GetString("String213", resourceCulture);
            }
        }
        
        public static string String214 {
            get {
                return ResourceManager.GetString("String214", resourceCulture);
            }
        }
        
        public static string String215 {
            get {
                return ResourceManager.GetString("String215", resourceCulture);
            }
        }
        
        public static string String216 {
            get {
                return ResourceManager.GetString("String216", resourceCulture);
            }
        }
        
        public static string String217 {
            get {
                return ResourceManager.GetString("String217", resourceCulture);
            }
        }
        
        public static string String218 {
            get {
                return ResourceManager.GetString("String218", resourceCulture);
            }
        }
        
        public static string String22 {
            get {
                return ResourceManager.GetString("String22", resourceCulture);
            }
        }
        
        public static string String23 {
            get {
                return ResourceManager.GetString("String23", resourceCulture);
            }
        }
        
        public static string String24 {
            get {
                return ResourceManager.GetString("String24", resourceCulture);
            }
        }
        
        public static string String25 {
            get {
                return ResourceManager.GetString("String25", resourceCulture);
            }
        }
        
        public static string String26 {
            get {
                return ResourceManager.GetString("String26", resourceCulture);
            }
        }
        
        public static string String27 {
            get {
                return ResourceManager.GetString("String27", resourceCulture);
            }
        }
        
        public static string String28 {
            get {
                return ResourceManager.GetString("String28", resourceCulture);
            }
        }
        
        public static string String29 {
            get {
                return ResourceManager.GetString("String29", resourceCulture);
            }
        }
        
        public static string String3 {
            get {
                return ResourceManager.GetString("String3", resourceCulture);
            }
        }
        
        public static string String30 {
            get {
                return ResourceManager.GetString("String30", resourceCulture);
            }
        }
        
        public static string String31 {
            get {
                return ResourceManager.GetString("String31", resourceCulture);
            }
        }
        
        public static string String32 {
            get {
                return ResourceManager.GetString("String32", resourceCulture);
            }
        }
        
        public static string String33 {
            get {
                return ResourceManager.GetString("String33", resourceCulture);
            }
        }
        
        public static string String34 {
            get {
                return ResourceManager.GetString("String34", resourceCulture);
            }
        }
        
        public static string String35 {
            get {
                return ResourceManager.GetString("String35", resourceCulture);
            }
        }
        
        public static string String36 {
            get {
                return ResourceManager.GetString("String36", resourceCulture);
            }
        }
        
        public static string String37 {
            get {
                return ResourceManager.GetString("String37", resourceCulture);
            }
        }
        
        public static string String38 {
            get {
                return ResourceManager.GetString("String38", resourceCulture);
            }
        }
        
        public static string String39 {
            get {
                return ResourceManager.GetString("String39", resourceCulture);
            }
        }
        
        public static string String4 {
            get {
                return ResourceManager.GetString("String4", resourceCulture);
            }
        }
        
        public static string String40 {
            get {
                return ResourceManager.GetString("String40", resourceCulture);
            }
        }
        
        public static string String41 {
            get {
                return ResourceManager.GetString("String41", resourceCulture);
            }
        }
        
        public static string String42 {
            get {
                return ResourceManager.GetString("String42", resourceCulture);
            }
        }
        
        public static string String43 {
            get {
                return ResourceManager.GetString("String43", resourceCulture);
            }
        }
        
        public static string String44 {
            get {
                return ResourceManager.GetString("String44", resourceCulture);
            }
        }
        
        public static string String45 {
            get {
                return ResourceManager.GetString("String45", resourceCulture);
            }
        }
        
        public static string String46 {
            get {
                return ResourceManager.GetString("String46", resourceCulture);
            }
        }
        
        public static string String47 {
            get {
                return ResourceManager.GetString("String47", resourceCulture);
            }
        }
        
        public static string String48 {
            get {
                return ResourceManager.GetString("String48", resourceCulture);
            }
        }
        
        public static string String49 {
            get {
                return ResourceManager.GetString("String49", resourceCulture);
            }
        }
        
        public static string String5 {
            get {
                return ResourceManager.GetString("String5", resourceCulture);
            }
        }
        
        public static string String50 {
            get {
                return ResourceManager.GetString("String50", resourceCulture);
            }
        }
        
        public static string String51 {
            get {
                return ResourceManager.GetString("String51", resourceCulture);
            }
        }
        
        public static string String52 {
            get {
                return ResourceManager.GetString("String52", resourceCulture);
            }
        }
        
        public static string String53 {
            get {
                return ResourceManager.GetString("String53", resourceCulture);
            }
        }
        
        public static string String55 {
            get {
                return ResourceManager.GetString("String55", resourceCulture);
            }
        }
        
        public static string String56 {
            get {
                return ResourceManager.GetString("String56", resourceCulture);
            }
        }
        
        public static string String57 {
            get {
                return ResourceManager.GetString("String57", resourceCulture);
            }
        }
        
        public static string String58 {
            get {
                return ResourceManager.GetString("String58", resourceCulture);
            }
        }
        
        public static string String59 {
            get {
                return ResourceManager.GetString("String59", resourceCulture);
            }
        }
        
        public static string String6 {
            get {
                return ResourceManager.GetString("String6", resourceCulture);
            }
        }
        
        public static string String60 {
            get {
                return ResourceManager.GetString("String60", resourceCulture);
            }
        }
        
        public static string String61 {
            get {
                return ResourceManager.GetString("String61", resourceCulture);
            }
        }
        
        public static string String62 {
            get {
                return ResourceManager.GetString("String62", resourceCulture);
            }
        }
        
        public static string String63 {
            get {
                return ResourceManager.GetString("String63", resourceCulture);
            }
        }
        
        public static string String64 {
            get {
                return ResourceManager.GetString("String64", resourceCulture);
            }
        }
        
        public static string String65 {
            get {
                return ResourceManager.GetString("String65", resourceCulture);
            }
        }
        
        public static string String66 {
            get {
                return ResourceManager.GetString("String66", resourceCulture);
            }
        }
        
        public static string String67 {
            get {
                return ResourceManager.GetString("String67", resourceCulture);
            }
        }
        
        public static string String68 {
            get {
                return ResourceManager.GetString("String68", resourceCulture);
            }
        }
        
        public static string String69 {
            get {
                return ResourceManager.GetString("String69", resourceCulture);
            }
        }
        
        public static string String7 {
            get {
                return ResourceManager.GetString("String7", resourceCulture);
            }
        }
        
        public static string String70 {
            get {
                return ResourceManager.GetString("String70", resourceCulture);
            }
        }
        
        public static string String71 {
            get {
                return ResourceManager.GetString("String71", resourceCulture);
            }
        }
        
        public static string String72 {
            get {
                return ResourceManager.GetString("String72", resourceCulture);
            }
        }
        
        public static string String73 {
            get {
                return ResourceManager.GetString("String73", resourceCulture);
            }
        }
        
        public static string String74 {
            get {
                return ResourceManager.GetString("String74", resourceCulture);
            }
        }
        
        public static string String75 {
            get {
                return ResourceManager.GetString("String75", resourceCulture);
            }
        }
        
        public static string String76 {
            get {
                return ResourceManager.GetString("String76", resourceCulture);
            }
        }
        
        public static string String77 {
            get {
                return ResourceManager.GetString("String77", resourceCulture);
            }
        }
        
        public static string String78 {
            get {
                return ResourceManager.GetString("String78", resourceCulture);
            }
        }
        
        public static string String79 {
            get {
                return ResourceManager.GetString("String79", resourceCulture);
            }
        }
        
        public static string String8 {
            get {
                return ResourceManager.GetString("String8", resourceCulture);
            }
        }
        
        public static string String85 {
            get {
                return ResourceManager.GetString("String85", resourceCulture);
            }
        }
        
        public static string String88 {
            get {
                return ResourceManager.GetString("String88", resourceCulture);
            }
        }
        
        public static string String89 {
            get {
                return ResourceManager.GetString("String89", resourceCulture);
            }
        }
        
        public static string String9 {
            get {
                return ResourceManager.GetString("String9", resourceCulture);
            }
        }
        
        public static string String90 {
            get {
                return ResourceManager.GetString("String90", resourceCulture);
            }
        }
        
        public static string String91 {
            get {
                return ResourceManager.GetString("String91", resourceCulture);
            }
        }
        
        public static string String92 {
            get {
                return ResourceManager.GetString("String92", resourceCulture);
            }
        }
        
        public static string String93 {
            get {
                return ResourceManager.GetString("String93", resourceCulture);
            }
        }
        
        public static string String94 {
            get {
                return ResourceManager.GetString("String94", resourceCulture);
            }
        }
        
        public static string String96 {
            get {
                return ResourceManager.GetString("String96", resourceCulture);
            }
        }
        
        public static string String97 {
            get {
                return ResourceManager.GetString("String97", resourceCulture);
            }
        }
        
        public static string String98 {
            get {
                return ResourceManager.GetString("String98", resourceCulture);
            }
        }
        
        public static string String99 {
            get {
                return ResourceManager.GetString("String99", resourceCulture);
            }
        }
        
        public static string StringFM01 {
            get {
                return ResourceManager.GetString("StringFM01", resourceCulture);
            }
        }
        
        public static string StringFM02 {
            get {
                return ResourceManager.GetString("StringFM02", resourceCulture);
            }
        }
        
        public static string StringFM03 {
            get {
                return ResourceManager.GetString("StringFM03", resourceCulture);
            }
        }
        
        public static string StringFM04 {
            get {
                return ResourceManager.GetString("StringFM04", resourceCulture);
            }
        }
        
        public static string StringFMTitle {
            get {
                return ResourceManager.GetString("StringFMTitle", resourceCulture);
            }
        }
        
        public static string SwissPLZHas4Digits {
            get {
                return ResourceManager.GetString("SwissPLZHas4Digits", resourceCulture);
            }
        }
        
        public static string SystemNewsWindowTitle {
            get {
                return ResourceManager.GetString("SystemNewsWindowTitle", resourceCulture);
            }
        }
        
        public static string TeamViewerIsBeingDownloaded {
            get {
                return ResourceManager.GetString("TeamViewerIsBeingDownloaded", resourceCulture);
            }
        }
        
        public static string TeamViewerIsBeingStarted {
            get {
                return ResourceManager.GetString("TeamViewerIsBeingStarted", resourceCulture);
            }
        }
        
        public static string TEXT_ADD_OR_REMOVE_BUTTON {
            get {
                return ResourceManager.GetString("TEXT_ADD_OR_REMOVE_BUTTON", resourceCulture);
            }
        }
        
        public static string TEXT_BUTTON_CANCEL {
            get {
                return ResourceManager.GetString("TEXT_BUTTON_CANCEL", resourceCulture);
            }
        }
        
        public static string TEXT_BUTTON_HIDE {
            get {
                return ResourceManager.GetString("TEXT_BUTTON_HIDE", resourceCulture);
            }
        }
        
        public static string TEXT_BUTTON_MOVE_DOWN {
            get {
                return ResourceManager.GetString("TEXT_BUTTON_MOVE_DOWN", resourceCulture);
            }
        }
        
        public static string TEXT_BUTTON_MOVE_UP {
            get {
                return ResourceManager.GetString("TEXT_BUTTON_MOVE_UP", resourceCulture);
            }
        }
        
        public static string TEXT_BUTTON_OK {
            get {
                return ResourceManager.GetString("TEXT_BUTTON_OK", resourceCulture);
            }
        }
        
        public static string TEXT_BUTTON_RESET {
            get {
                return ResourceManager.GetString("TEXT_BUTTON_RESET", resourceCulture);
            }
        }
        
        public static string TEXT_COLLAPSE_BUTTON_COLLAPSE {
            get {
                return ResourceManager.GetString("TEXT_COLLAPSE_BUTTON_COLLAPSE", resourceCulture);
            }
        }
        
        public static string TEXT_COLLAPSE_BUTTON_EXPAND {
            get {
                return ResourceManager.GetString("TEXT_COLLAPSE_BUTTON_EXPAND", resourceCulture);
            }
        }
        
        public static string TEXT_CONFIGURE_BUTTONS {
            get {
                return ResourceManager.GetString("TEXT_CONFIGURE_BUTTONS", resourceCulture);
            }
        }
        
        public static string TEXT_LABEL_ORDER_DESCRIPTION {
            get {
                return ResourceManager.GetString("TEXT_LABEL_ORDER_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string TEXT_MENU_OPTIONS {
            get {
                return ResourceManager.GetString("TEXT_MENU_OPTIONS", resourceCulture);
            }
        }
        
        public static string TEXT_SELECT_COLOR_TABLE {
            get {
                return ResourceManager.GetString("TEXT_SELECT_COLOR_TABLE", resourceCulture);
            }
        }
        
        public static string TEXT_SHOW_FEWER_BUTTONS {
            get {
                return ResourceManager.GetString("TEXT_SHOW_FEWER_BUTTONS", resourceCulture);
            }
        }
        
        public static string TEXT_SHOW_MORE_BUTTONS {
            get {
                return ResourceManager.GetString("TEXT_SHOW_MORE_BUTTONS", resourceCulture);
            }
        }
        
        public static string TownName {
            get {
                return ResourceManager.GetString("TownName", resourceCulture);
            }
        }
        
        public static string TwoFactorAuthentification {
            get {
                return ResourceManager.GetString("TwoFactorAuthentification", resourceCulture);
            }
        }
        
        public static string UnstructuredAddress {
            get {
                return ResourceManager.GetString("UnstructuredAddress", resourceCulture);
            }
        }
        
        public static string UnsupportedVirtualPrinter {
            get {
                return ResourceManager.GetString("UnsupportedVirtualPrinter", resourceCulture);
            }
        }
        
        public static string User {
            get {
                return ResourceManager.GetString("User", resourceCulture);
            }
        }
        
        public static string VistaDbMigrationCancelMsg {
            get {
                return ResourceManager.GetString("VistaDbMigrationCancelMsg", resourceCulture);
            }
        }
        
        public static string VistaDbMigrationClearStart {
            get {
                return ResourceManager.GetString("VistaDbMigrationClearStart", resourceCulture);
            }
        }
        
        public static string VistaDbMigrationClearStartTitle {
            get {
                return ResourceManager.GetString("VistaDbMigrationClearStartTitle", resourceCulture);
            }
        }
        
        public static string VistaDbMigrationFailed {
            get {
                return ResourceManager.GetString("VistaDbMigrationFailed", resourceCulture);
            }
        }
        
        public static string VistaDbMigrationHint {
            get {
                return ResourceManager.GetString("VistaDbMigrationHint", resourceCulture);
            }
        }
        
        public static string VistaDbMigrationStartMigration {
            get {
                return ResourceManager.GetString("VistaDbMigrationStartMigration", resourceCulture);
            }
        }
        
        public static string VistaDbMigrationStartMsg {
            get {
                return ResourceManager.GetString("VistaDbMigrationStartMsg", resourceCulture);
            }
        }
        
        public static string VistaDbMigrationTitle {
            get {
                return ResourceManager.GetString("VistaDbMigrationTitle", resourceCulture);
            }
        }
        
        public static string WEB_URL {
            get {
                return ResourceManager.GetString("WEB_URL", resourceCulture);
            }
        }
        
        public static string WebBrowserPDFViewerErrorTitle {
            get {
                return ResourceManager.GetString("WebBrowserPDFViewerErrorTitle", resourceCulture);
            }
        }
        
        public static string WebBrowserPDFViewerIntegration {
            get {
                return ResourceManager.GetString("WebBrowserPDFViewerIntegration", resourceCulture);
            }
        }
        
        public static string WebBrowserPDFViewerNotInstalled {
            get {
                return ResourceManager.GetString("WebBrowserPDFViewerNotInstalled", resourceCulture);
            }
        }
        
        public static string WelcomeBusinessMaker {
            get {
                return ResourceManager.GetString("WelcomeBusinessMaker", resourceCulture);
            }
        }
        
        public static string WelcomeClubMaker {
            get {
                return ResourceManager.GetString("WelcomeClubMaker", resourceCulture);
            }
        }
        
        public static string WelcomeClubMakerPro {
            get {
                return ResourceManager.GetString("WelcomeClubMakerPro", resourceCulture);
            }
        }
        
        public static string WelcomePayMakerHome {
            get {
                return ResourceManager.GetString("WelcomePayMakerHome", resourceCulture);
            }
        }
        
        public static string WelcomePayMakerOffice {
            get {
                return ResourceManager.GetString("WelcomePayMakerOffice", resourceCulture);
            }
        }
        
        public static string WelcomeProduct {
            get {
                return ResourceManager.GetString("WelcomeProduct", resourceCulture);
            }
        }
    }
}
