namespace ZalroRix.PaymentComponents.PCAccounts {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der Option /str erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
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
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalroRix.PaymentComponents.PCAccounts.Strings", typeof(Strings).Assembly);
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

        internal static string AccountTransactionAlreadyBookedWarning {
            get {
                return ResourceManager.GetString("AccountTransactionAlreadyBookedWarning", resourceCulture);
            }
        }
        
        internal static string BesrIdNotAssigned {
            get {
                return ResourceManager.GetString("BesrIdNotAssigned", resourceCulture);
            }
        }
        
        internal static string Bezeichnung {
            get {
                return ResourceManager.GetString("Bezeichnung", resourceCulture);
            }
        }
        
        internal static string ConfirmDeleteAccountTransactionsBefore {
            get {
                return ResourceManager.GetString("ConfirmDeleteAccountTransactionsBefore", resourceCulture);
            }
        }
        
        internal static string ContractNotSupported {
            get {
                return ResourceManager.GetString("ContractNotSupported", resourceCulture);
            }
        }
        
        internal static string DdCancellation {
            get {
                return ResourceManager.GetString("DdCancellation", resourceCulture);
            }
        }
        
        internal static string DdCredit {
            get {
                return ResourceManager.GetString("DdCredit", resourceCulture);
            }
        }
        
        internal static string DeleteAccounts {
            get {
                return ResourceManager.GetString("DeleteAccounts", resourceCulture);
            }
        }
        
        internal static string DeleteAccountsAndEDocuments {
            get {
                return ResourceManager.GetString("DeleteAccountsAndEDocuments", resourceCulture);
            }
        }
        
        internal static string DeleteAccountTransactionsAfter {
            get {
                return ResourceManager.GetString("DeleteAccountTransactionsAfter", resourceCulture);
            }
        }
        
        internal static string DeleteAccountTransactionsBefore {
            get {
                return ResourceManager.GetString("DeleteAccountTransactionsBefore", resourceCulture);
            }
        }
        
        internal static string DownloadDTAProtocol {
            get {
                return ResourceManager.GetString("DownloadDTAProtocol", resourceCulture);
            }
        }
        
        internal static string DownloadDTAProtocolToolTipBank {
            get {
                return ResourceManager.GetString("DownloadDTAProtocolToolTipBank", resourceCulture);
            }
        }
        
        internal static string DownloadDTAProtocolToolTipContract {
            get {
                return ResourceManager.GetString("DownloadDTAProtocolToolTipContract", resourceCulture);
            }
        }
        
        internal static string DownloadDTAProtocolToolTipStart {
            get {
                return ResourceManager.GetString("DownloadDTAProtocolToolTipStart", resourceCulture);
            }
        }
        
        internal static string DownloadEBill {
            get {
                return ResourceManager.GetString("DownloadEBill", resourceCulture);
            }
        }
        
        internal static string DownloadEBillToolTipBank {
            get {
                return ResourceManager.GetString("DownloadEBillToolTipBank", resourceCulture);
            }
        }
        
        internal static string DownloadEBillToolTipContract {
            get {
                return ResourceManager.GetString("DownloadEBillToolTipContract", resourceCulture);
            }
        }
        
        internal static string DownloadEBillToolTipStart {
            get {
                return ResourceManager.GetString("DownloadEBillToolTipStart", resourceCulture);
            }
        }
        
        internal static string DownloadEDocuments {
            get {
                return ResourceManager.GetString("DownloadEDocuments", resourceCulture);
            }
        }
        
        internal static string DownloadEDocumentsToolTipBank {
            get {
                return ResourceManager.GetString("DownloadEDocumentsToolTipBank", resourceCulture);
            }
        }
        
        internal static string DownloadEDocumentsToolTipContract {
            get {
                return ResourceManager.GetString("DownloadEDocumentsToolTipContract", resourceCulture);
            }
        }
        
        internal static string DownloadEDocumentsToolTipStart {
            get {
                return ResourceManager.GetString("DownloadEDocumentsToolTipStart", resourceCulture);
            }
        }
        
        internal static string DownloadEsr {
            get {
                return ResourceManager.GetString("DownloadEsr", resourceCulture);
            }
        }
        
        internal static string DownloadEsrToolTipBank {
            get {
                return ResourceManager.GetString("DownloadEsrToolTipBank", resourceCulture);
            }
        }
        
        internal static string DownloadEsrToolTipContract {
            get {
                return ResourceManager.GetString("DownloadEsrToolTipContract", resourceCulture);
            }
        }
        
        internal static string DownloadEsrToolTipStart {
            get {
                return ResourceManager.GetString("DownloadEsrToolTipStart", resourceCulture);
            }
        }
        
        internal static string DownloadLsvFeedback {
            get {
                return ResourceManager.GetString("DownloadLsvFeedback", resourceCulture);
            }
        }
        
        internal static string DownloadLsvFeedbackToolTipBank {
            get {
                return ResourceManager.GetString("DownloadLsvFeedbackToolTipBank", resourceCulture);
            }
        }
        
        internal static string DownloadLsvFeedbackToolTipContract {
            get {
                return ResourceManager.GetString("DownloadLsvFeedbackToolTipContract", resourceCulture);
            }
        }
        
        internal static string DownloadLsvFeedbackToolTipStart {
            get {
                return ResourceManager.GetString("DownloadLsvFeedbackToolTipStart", resourceCulture);
            }
        }
        
        internal static string DownloadMT940 {
            get {
                return ResourceManager.GetString("DownloadMT940", resourceCulture);
            }
        }
        
        internal static string DownloadMT940ToolTipBank {
            get {
                return ResourceManager.GetString("DownloadMT940ToolTipBank", resourceCulture);
            }
        }
        
        internal static string DownloadMT940ToolTipContract {
            get {
                return ResourceManager.GetString("DownloadMT940ToolTipContract", resourceCulture);
            }
        }
        
        internal static string DownloadMT940ToolTipStart {
            get {
                return ResourceManager.GetString("DownloadMT940ToolTipStart", resourceCulture);
            }
        }
        
        internal static string FilterAllFiles {
            get {
                return ResourceManager.GetString("FilterAllFiles", resourceCulture);
            }
        }
        
        internal static string ForeignCurrencyTransactionWarning {
            get {
                return ResourceManager.GetString("ForeignCurrencyTransactionWarning", resourceCulture);
            }
        }
        
        internal static string FunctionNotSupported {
            get {
                return ResourceManager.GetString("FunctionNotSupported", resourceCulture);
            }
        }
        
        internal static string IDS_STRING_1 {
            get {
                return ResourceManager.GetString("IDS_STRING_1", resourceCulture);
            }
        }
        
        internal static string IDS_STRING_2 {
            get {
                return ResourceManager.GetString("IDS_STRING_2", resourceCulture);
            }
        }
        
        internal static string IDS_STRING_3 {
            get {
                return ResourceManager.GetString("IDS_STRING_3", resourceCulture);
            }
        }
        
        internal static string IDS_STRING_4 {
            get {
                return ResourceManager.GetString("IDS_STRING_4", resourceCulture);
            }
        }
        
        internal static string IDS_STRING_5 {
            get {
                return ResourceManager.GetString("IDS_STRING_5", resourceCulture);
            }
        }
        
        internal static string ImportEsrDataBank {
            get {
                return ResourceManager.GetString("ImportEsrDataBank", resourceCulture);
            }
        }
        
        internal static string ImportEsrDataPost {
            get {
                return ResourceManager.GetString("ImportEsrDataPost", resourceCulture);
            }
        }
        
        internal static string ImportingMT940 {
            get {
                return ResourceManager.GetString("ImportingMT940", resourceCulture);
            }
        }
        
        internal static string ImportMT940 {
            get {
                return ResourceManager.GetString("ImportMT940", resourceCulture);
            }
        }
        
        internal static string ImportMT940ToolTipBank {
            get {
                return ResourceManager.GetString("ImportMT940ToolTipBank", resourceCulture);
            }
        }
        
        internal static string ImportMT940ToolTipContract {
            get {
                return ResourceManager.GetString("ImportMT940ToolTipContract", resourceCulture);
            }
        }
        
        internal static string ImportMT940ToolTipStart {
            get {
                return ResourceManager.GetString("ImportMT940ToolTipStart", resourceCulture);
            }
        }
        
        internal static string Inhaber {
            get {
                return ResourceManager.GetString("Inhaber", resourceCulture);
            }
        }
        
        internal static string IsrCancellation {
            get {
                return ResourceManager.GetString("IsrCancellation", resourceCulture);
            }
        }
        
        internal static string IsrCredit {
            get {
                return ResourceManager.GetString("IsrCredit", resourceCulture);
            }
        }
        
        internal static string IsrExportCamt053 {
            get {
                return ResourceManager.GetString("IsrExportCamt053", resourceCulture);
            }
        }
        
        internal static string IsrExportCamt054 {
            get {
                return ResourceManager.GetString("IsrExportCamt054", resourceCulture);
            }
        }
        
        internal static string IsrImportQuestion {
            get {
                return ResourceManager.GetString("IsrImportQuestion", resourceCulture);
            }
        }
        
        internal static string IsrType3 {
            get {
                return ResourceManager.GetString("IsrType3", resourceCulture);
            }
        }
        
        internal static string IsrType4 {
            get {
                return ResourceManager.GetString("IsrType4", resourceCulture);
            }
        }
        
        internal static string Konto {
            get {
                return ResourceManager.GetString("Konto", resourceCulture);
            }
        }
        
        internal static string LockMessageBoxTitle {
            get {
                return ResourceManager.GetString("LockMessageBoxTitle", resourceCulture);
            }
        }
        
        internal static string ManageAccount {
            get {
                return ResourceManager.GetString("ManageAccount", resourceCulture);
            }
        }
        
        internal static string ManageAccountBound {
            get {
                return ResourceManager.GetString("ManageAccountBound", resourceCulture);
            }
        }
        
        internal static string ManageAccountInAnOtherMandator {
            get {
                return ResourceManager.GetString("ManageAccountInAnOtherMandator", resourceCulture);
            }
        }
        
        internal static string ManageAccountInThisMandator {
            get {
                return ResourceManager.GetString("ManageAccountInThisMandator", resourceCulture);
            }
        }
        
        internal static string ManageAccountNotBound {
            get {
                return ResourceManager.GetString("ManageAccountNotBound", resourceCulture);
            }
        }
        
        internal static string ManageAccountSetInactive {
            get {
                return ResourceManager.GetString("ManageAccountSetInactive", resourceCulture);
            }
        }
        
        internal static string ManageAccountSyncFailed {
            get {
                return ResourceManager.GetString("ManageAccountSyncFailed", resourceCulture);
            }
        }
        
        internal static string MissingAccount {
            get {
                return ResourceManager.GetString("MissingAccount", resourceCulture);
            }
        }
        
        internal static string MissingAccountCaption {
            get {
                return ResourceManager.GetString("MissingAccountCaption", resourceCulture);
            }
        }
        
        internal static string MissingAnyAccount {
            get {
                return ResourceManager.GetString("MissingAnyAccount", resourceCulture);
            }
        }
        
        internal static string MissingCashAccount {
            get {
                return ResourceManager.GetString("MissingCashAccount", resourceCulture);
            }
        }
        
        internal static string MissiongAnyAccountTitle {
            get {
                return ResourceManager.GetString("MissiongAnyAccountTitle", resourceCulture);
            }
        }
        
        internal static string NEVER {
            get {
                return ResourceManager.GetString("NEVER", resourceCulture);
            }
        }
        
        internal static string NewContract {
            get {
                return ResourceManager.GetString("NewContract", resourceCulture);
            }
        }
        
        internal static string NoData {
            get {
                return ResourceManager.GetString("NoData", resourceCulture);
            }
        }
        
        internal static string NoData2 {
            get {
                return ResourceManager.GetString("NoData2", resourceCulture);
            }
        }
        
        internal static string NoDataSelected {
            get {
                return ResourceManager.GetString("NoDataSelected", resourceCulture);
            }
        }
        
        internal static string NONE {
            get {
                return ResourceManager.GetString("NONE", resourceCulture);
            }
        }
        
        internal static string NoPermissionForTransfer {
            get {
                return ResourceManager.GetString("NoPermissionForTransfer", resourceCulture);
            }
        }
        
        internal static string ParticipantColumnName {
            get {
                return ResourceManager.GetString("ParticipantColumnName", resourceCulture);
            }
        }
        
        internal static string PaymentDetails {
            get {
                return ResourceManager.GetString("PaymentDetails", resourceCulture);
            }
        }
        
        internal static string PoCancellation {
            get {
                return ResourceManager.GetString("PoCancellation", resourceCulture);
            }
        }
        
        internal static string PoCredit {
            get {
                return ResourceManager.GetString("PoCredit", resourceCulture);
            }
        }
        
        internal static string QrIsrExportCamt053 {
            get {
                return ResourceManager.GetString("QrIsrExportCamt053", resourceCulture);
            }
        }
        
        internal static string QrIsrExportCamt054 {
            get {
                return ResourceManager.GetString("QrIsrExportCamt054", resourceCulture);
            }
        }
        
        internal static string QrIsrImportQuestion {
            get {
                return ResourceManager.GetString("QrIsrImportQuestion", resourceCulture);
            }
        }
        
        internal static string QrIsrMsgBoxTitle {
            get {
                return ResourceManager.GetString("QrIsrMsgBoxTitle", resourceCulture);
            }
        }
        
        internal static string ReceiveEDocuments {
            get {
                return ResourceManager.GetString("ReceiveEDocuments", resourceCulture);
            }
        }
        
        internal static string Saldo {
            get {
                return ResourceManager.GetString("Saldo", resourceCulture);
            }
        }
        
        internal static string SaveEsrDataBank {
            get {
                return ResourceManager.GetString("SaveEsrDataBank", resourceCulture);
            }
        }
        
        internal static string SaveEsrDataPost {
            get {
                return ResourceManager.GetString("SaveEsrDataPost", resourceCulture);
            }
        }
        
        internal static string SelectMt940File {
            get {
                return ResourceManager.GetString("SelectMt940File", resourceCulture);
            }
        }
        
        internal static string StartImport {
            get {
                return ResourceManager.GetString("StartImport", resourceCulture);
            }
        }
        
        internal static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        internal static string String10 {
            get {
                return ResourceManager.GetString("String10", resourceCulture);
            }
        }
        
        internal static string String100 {
            get {
                return ResourceManager.GetString("String100", resourceCulture);
            }
        }
        
        internal static string String101 {
            get {
                return ResourceManager.GetString("String101", resourceCulture);
            }
        }
        
        internal static string String102 {
            get {
                return ResourceManager.GetString("String102", resourceCulture);
            }
        }
        
        internal static string String103 {
            get {
                return ResourceManager.GetString("String103", resourceCulture);
            }
        }
        
        internal static string String104 {
            get {
                return ResourceManager.GetString("String104", resourceCulture);
            }
        }
        
        internal static string String105 {
            get {
                return ResourceManager.GetString("String105", resourceCulture);
            }
        }
        
        internal static string String106 {
            get {
                return ResourceManager.GetString("String106", resourceCulture);
            }
        }
        
        internal static string String107 {
            get {
                return ResourceManager.GetString("String107", resourceCulture);
            }
        }
        
        internal static string String108 {
            get {
                return ResourceManager.GetString("String108", resourceCulture);
            }
        }
        
        internal static string String109 {
            get {
                return ResourceManager.GetString("String109", resourceCulture);
            }
        }
        
        internal static string String11 {
            get {
                return ResourceManager.GetString("String11", resourceCulture);
            }
        }
        
        internal static string String110 {
            get {
                return ResourceManager.GetString("String110", resourceCulture);
            }
        }
        
        internal static string String111 {
            get {
                return ResourceManager.GetString("String111", resourceCulture);
            }
        }
        
        internal static string String112 {
            get {
                return ResourceManager.GetString("String112", resourceCulture);
            }
        }
        
        internal static string String113 {
            get {
                return ResourceManager.GetString("String113", resourceCulture);
            }
        }
        
        internal static string String114 {
            get {
                return ResourceManager.GetString("String114", resourceCulture);
            }
        }
        
        internal static string String115 {
            get {
                return ResourceManager.GetString("String115", resourceCulture);
            }
        }
        
        internal static string String116 {
            get {
                return ResourceManager.GetString("String116", resourceCulture);
            }
        }
        
        internal static string String117 {
            get {
                return ResourceManager.GetString("String117", resourceCulture);
            }
        }
        
        internal static string String118 {
            get {
                return ResourceManager.GetString("String118", resourceCulture);
            }
        }
        
        internal static string String119 {
            get {
                return ResourceManager.GetString("String119", resourceCulture);
            }
        }
        
        internal static string String12 {
            get {
                return ResourceManager.GetString("String12", resourceCulture);
            }
        }
        
        internal static string String120 {
            get {
                return ResourceManager.GetString("String120", resourceCulture);
            }
        }
        
        internal static string String121 {
            get {
                return ResourceManager.GetString("String121", resourceCulture);
            }
        }
        
        internal static string String122 {
            get {
                return ResourceManager.GetString("String122", resourceCulture);
            }
        }
        
        internal static string String123 {
            get {
                return ResourceManager.GetString("String123", resourceCulture);
            }
        }
        
        internal static string String124 {
            get {
                return ResourceManager.GetString("String124", resourceCulture);
            }
        }
        
        internal static string String125 {
            get {
                return ResourceManager.GetString("String125", resourceCulture);
            }
        }
        
        internal static string String126 {
            get {
                return ResourceManager.GetString("String126", resourceCulture);
            }
        }
        
        internal static string String127 {
            get {
                return ResourceManager.GetString("String127", resourceCulture);
            }
        }
        
        internal static string String128 {
            get {
                return ResourceManager.GetString("String128", resourceCulture);
            }
        }
        
        internal static string String129 {
            get {
                return ResourceManager.GetString("String129", resourceCulture);
            }
        }
        
        internal static string String13 {
            get {
                return ResourceManager.GetString("String13", resourceCulture);
            }
        }
        
        internal static string String130 {
            get {
                return ResourceManager.GetString("String130", resourceCulture);
            }
        }
        
        internal static string String131 {
            get {
                return ResourceManager.GetString("String131", resourceCulture);
            }
        }
        
        internal static string String132 {
            get {
                return ResourceManager.GetString("String132", resourceCulture);
            }
        }
        
        internal static string String133 {
            get {
                return ResourceManager.GetString("String133", resourceCulture);
            }
        }
        
        internal static string String134 {
            get {
                return ResourceManager.GetString("String134", resourceCulture);
            }
        }
        
        internal static string String135 {
            get {
                return ResourceManager.GetString("String135", resourceCulture);
            }
        }
        
        internal static string String136 {
            get {
                return ResourceManager.GetString("String136", resourceCulture);
            }
        }
        
        internal static string String137 {
            get {
                return ResourceManager.GetString("String137", resourceCulture);
            }
        }
        
        internal static string String138 {
            get {
                return ResourceManager.GetString("String138", resourceCulture);
            }
        }
        
        internal static string String139 {
            get {
                return ResourceManager.GetString("String139", resourceCulture);
            }
        }
        
        internal static string String14 {
            get {
                return ResourceManager.GetString("String14", resourceCulture);
            }
        }
        
        internal static string String140 {
            get {
                return ResourceManager.GetString("String140", resourceCulture);
            }
        }
        
        internal static string String141 {
            get {
                return ResourceManager.GetString("String141", resourceCulture);
            }
        }
        
        internal static string String142 {
            get {
                return ResourceManager.GetString("String142", resourceCulture);
            }
        }
        
        internal static string String143 {
            get {
                return ResourceManager.GetString("String143", resourceCulture);
            }
        }
        
        internal static string String144 {
            get {
                return ResourceManager.GetString("String144", resourceCulture);
            }
        }
        
        internal static string String145 {
            get {
                return ResourceManager.GetString("String145", resourceCulture);
            }
        }
        
        internal static string String146 {
            get {
                return ResourceManager.GetString("String146", resourceCulture);
            }
        }
        
        internal static string String147 {
            get {
                return ResourceManager.GetString("String147", resourceCulture);
            }
        }
        
        internal static string String148 {
            get {
                return ResourceManager.GetString("String148", resourceCulture);
            }
        }
        
        internal static string String149 {
            get {
                return ResourceManager.GetString("String149", resourceCulture);
            }
        }
        
        internal static string String15 {
            get {
                return ResourceManager.GetString("String15", resourceCulture);
            }
        }
        
        internal static string String150 {
            get {
                return ResourceManager.GetString("String150", resourceCulture);
            }
        }
        
        internal static string String151 {
            get {
                return ResourceManager.GetString("String151", resourceCulture);
            }
        }
        
        internal static string String152 {
            get {
                return ResourceManager.GetString("String152", resourceCulture);
            }
        }
        
        internal static string String153 {
            get {
                return ResourceManager.GetString("String153", resourceCulture);
            }
        }
        
        internal static string String154 {
            get {
                return ResourceManager.GetString("String154", resourceCulture);
            }
        }
        
        internal static string String155 {
            get {
                return ResourceManager.GetString("String155", resourceCulture);
            }
        }
        
        internal static string String156 {
            get {
                return ResourceManager.GetString("String156", resourceCulture);
            }
        }
        
        internal static string String157 {
            get {
                return ResourceManager.GetString("String157", resourceCulture);
            }
        }
        
        internal static string String158 {
            get {
                return ResourceManager.GetString("String158", resourceCulture);
            }
        }
        
        internal static string String159 {
            get {
                return ResourceManager.GetString("String159", resourceCulture);
            }
        }
        
        internal static string String16 {
            get {
                return ResourceManager.GetString("String16", resourceCulture);
            }
        }
        
        internal static string String160 {
            get {
                return ResourceManager.GetString("String160", resourceCulture);
            }
        }
        
        internal static string String161 {
            get {
                return ResourceManager.GetString("String161", resourceCulture);
            }
        }
        
        internal static string String162 {
            get {
                return ResourceManager.GetString("String162", resourceCulture);
            }
        }
        
        internal static string String163 {
            get {
                return ResourceManager.GetString("String163", resourceCulture);
            }
        }
        
        internal static string String164 {
            get {
                return ResourceManager.GetString("String164", resourceCulture);
            }
        }
        
        internal static string String165 {
            get {
                return ResourceManager.GetString("String165", resourceCulture);
            }
        }
        
        internal static string String166 {
            get {
                return ResourceManager.GetString("String166", resourceCulture);
            }
        }
        
        internal static string String167 {
            get {
                return ResourceManager.GetString("String167", resourceCulture);
            }
        }
        
        internal static string String168 {
            get {
                return ResourceManager.GetString("String168", resourceCulture);
            }
        }
        
        internal static string String169 {
            get {
                return ResourceManager.GetString("String169", resourceCulture);
            }
        }
        
        internal static string String17 {
            get {
                return ResourceManager.GetString("String17", resourceCulture);
            }
        }
        
        internal static string String170 {
            get {
                return ResourceManager.GetString("String170", resourceCulture);
            }
        }
        
        internal static string String171 {
            get {
                return ResourceManager.GetString("String171", resourceCulture);
            }
        }
        
        internal static string String172 {
            get {
                return ResourceManager.GetString("String172", resourceCulture);
            }
        }
        
        internal static string String173 {
            get {
                return ResourceManager.GetString("String173", resourceCulture);
            }
        }
        
        internal static string String174 {
            get {
                return ResourceManager.GetString("String174", resourceCulture);
            }
        }
        
        internal static string String175 {
            get {
                return ResourceManager.GetString("String175", resourceCulture);
            }
        }
        
        internal static string String176 {
            get {
                return ResourceManager.GetString("String176", resourceCulture);
            }
        }
        
        internal static string String177 {
            get {
                return ResourceManager.GetString("String177", resourceCulture);
            }
        }
        
        internal static string String178 {
            get {
                return ResourceManager.GetString("String178", resourceCulture);
            }
        }
        
        internal static string String179 {
            get {
                return ResourceManager.GetString("String179", resourceCulture);
            }
        }
        
        internal static string String18 {
            get {
                return ResourceManager.GetString("String18", resourceCulture);
            }
        }
        
        internal static string String180 {
            get {
                return ResourceManager.GetString("String180", resourceCulture);
            }
        }
        
        internal static string String181 {
            get {
                return ResourceManager.GetString("String181", resourceCulture);
            }
        }
        
        internal static string String182 {
            get {
                return ResourceManager.GetString("String182", resourceCulture);
            }
        }
        
        internal static string String183 {
            get {
                return ResourceManager.GetString("String183", resourceCulture);
            }
        }
        
        internal static string String184 {
            get {
                return ResourceManager.GetString("String184", resourceCulture);
            }
        }
        
        internal static string String185 {
            get {
                return ResourceManager.GetString("String185", resourceCulture);
            }
        }
        
        internal static string String186 {
            get {
                return ResourceManager.GetString("String186", resourceCulture);
            }
        }
        
        internal static string String187 {
            get {
                return ResourceManager.GetString("String187", resourceCulture);
            }
        }
        
        internal static string String188 {
            get {
                return ResourceManager.GetString("String188", resourceCulture);
            }
        }
        
        internal static string String189 {
            get {
                return ResourceManager.GetString("String189", resourceCulture);
            }
        }
        
        internal static string String19 {
            get {
                return ResourceManager.GetString("String19", resourceCulture);
            }
        }
        
        internal static string String190 {
            get {
                return ResourceManager.GetString("String190", resourceCulture);
            }
        }
        
        internal static string String191 {
            get {
                return ResourceManager.GetString("String191", resourceCulture);
            }
        }
        
        internal static string String192 {
            get {
                return ResourceManager.GetString("String192", resourceCulture);
            }
        }
        
        internal static string String193 {
            get {
                return ResourceManager.GetString("String193", resourceCulture);
            }
        }
        
        internal static string String194 {
            get {
                return ResourceManager.GetString("String194", resourceCulture);
            }
        }
        
        internal static string String195 {
            get {
                return ResourceManager.GetString("String195", resourceCulture);
            }
        }
        
        internal static string String196 {
            get {
                return ResourceManager.GetString("String196", resourceCulture);
            }
        }
        
        internal static string String197 {
            get {
                return ResourceManager.GetString("String197", resourceCulture);
            }
        }
        
        internal static string String198 {
            get {
                return ResourceManager.GetString("String198", resourceCulture);
            }
        }
        
        internal static string String199 {
            get {
                return ResourceManager.GetString("String199", resourceCulture);
            }
        }
        
        internal static string String2 {
            get {
                return ResourceManager.GetString("String2", resourceCulture);
            }
        }
        
        internal static string String20 {
            get {
                return ResourceManager.GetString("String20", resourceCulture);
            }
        }
        
        internal static string String200 {
            get {
                return ResourceManager.GetString("String200", resourceCulture);
            }
        }
        
        internal static string String201 {
            get {
                return ResourceManager.GetString("String201", resourceCulture);
            }
        }
        
        internal static string String202 {
            get {
                return ResourceManager.GetString("String202", resourceCulture);
            }
        }
        
        internal static string String203 {
            get {
                return ResourceManager.GetString("String203", resourceCulture);
            }
        }
        
        internal static string String204 {
            get {
                return ResourceManager.GetString("String204", resourceCulture);
            }
        }
        
        internal static string String205 {
            get {
                return ResourceManager.GetString("String205", resourceCulture);
            }
        }
        
        internal static string String206 {
            get {
                return ResourceManager.GetString("String206", resourceCulture);
            }
        }
        
        internal static string String207 {
            get {
                return ResourceManager.GetString("String207", resourceCulture);
            }
        }
        
        internal static string String208 {
            get {
                return ResourceManager.GetString("String208", resourceCulture);
            }
        }
        
        internal static string String209 {
            get {
                return ResourceManager.GetString("String209", resourceCulture);
            }
        }
        
        internal static string String21 {
            get {
                return ResourceManager.GetString("String21", resourceCulture);
            }
        }
        
        internal static string String22 {
            get {
                return ResourceManager.GetString("String22", resourceCulture);
            }
        }
        
        internal static string String23 {
            get {
                return ResourceManager.GetString("String23", resourceCulture);
            }
        }
        
        internal static string String24 {
            get {
                return ResourceManager.GetString("String24", resourceCulture);
            }
        }
        
        internal static string String25 {
            get {
                return ResourceManager.GetString("String25", resourceCulture);
            }
        }
        
        internal static string String26 {
            get {
                return ResourceManager.GetString("String26", resourceCulture);
            }
        }
        
        internal static string String27 {
            get {
                return ResourceManager.GetString("String27", resourceCulture);
            }
        }
        
        internal static string String28 {
            get {
                return ResourceManager.GetString("String28", resourceCulture);
            }
        }
        
        internal static string String29 {
            get {
                return ResourceManager.GetString("String29", resourceCulture);
            }
        }
        
        internal static string String3 {
            get {
                return ResourceManager.GetString("String3", resourceCulture);
            }
        }
        
        internal static string String30 {
            get {
                return ResourceManager.GetString("String30", resourceCulture);
            }
        }
        
        internal static string String31 {
            get {
                return ResourceManager.GetString("String31", resourceCulture);
            }
        }
        
        internal static string String32 {
            get {
                return ResourceManager.GetString("String32", resourceCulture);
            }
        }
        
        internal static string String33 {
            get {
                return ResourceManager.GetString("String33", resourceCulture);
            }
        }
        
        internal static string String34 {
            get {
                return ResourceManager.GetString("String34", resourceCulture);
            }
        }
        
        internal static string String35 {
            get {
                return ResourceManager.GetString("String35", resourceCulture);
            }
        }
        
        internal static string String36 {
            get {
                return ResourceManager.GetString("String36", resourceCulture);
            }
        }
        
        internal static string String37 {
            get {
                return ResourceManager.GetString("String37", resourceCulture);
            }
        }
        
        internal static string String38 {
            get {
                return ResourceManager.GetString("String38", resourceCulture);
            }
        }
        
        internal static string String39 {
            get {
                return ResourceManager.GetString("String39", resourceCulture);
            }
        }
        
        internal static string String4 {
            get {
                return ResourceManager.GetString("String4", resourceCulture);
            }
        }
        
        internal static string String40 {
            get {
                return ResourceManager.GetString("String40", resourceCulture);
            }
        }
        
        internal static string String41 {
            get {
                return ResourceManager.GetString("String41", resourceCulture);
            }
        }
        
        internal static string String42 {
            get {
                return ResourceManager.GetString("String42", resourceCulture);
            }
        }
        
        internal static string String43 {
            get {
                return ResourceManager.GetString("String43", resourceCulture);
            }
        }
        
        internal static string String44 {
            get {
                return ResourceManager.GetString("String44", resourceCulture);
            }
        }
        
        internal static string String45 {
            get {
                return ResourceManager.GetString("String45", resourceCulture);
            }
        }
        
        internal static string String46 {
            get {
                return ResourceManager.GetString("String46", resourceCulture);
            }
        }
        
        internal static string String47 {
            get {
                return ResourceManager.GetString("String47", resourceCulture);
            }
        }
        
        internal static string String48 {
            get {
                return ResourceManager.GetString("String48", resourceCulture);
            }
        }
        
        internal static string String49 {
            get {
                return ResourceManager.GetString("String49", resourceCulture);
            }
        }
        
        internal static string String5 {
            get {
                return ResourceManager.GetString("String5", resourceCulture);
            }
        }
        
        internal static string String50 {
            get {
                return ResourceManager.GetString("String50", resourceCulture);
            }
        }
        
        internal static string String51 {
            get {
                return ResourceManager.GetString("String51", resourceCulture);
            }
        }
        
        internal static string String52 {
            get {
                return ResourceManager.GetString("String52", resourceCulture);
            }
        }
        
        internal static string String53 {
            get {
                return ResourceManager.GetString("String53", resourceCulture);
            }
        }
        
        internal static string String54 {
            get {
                return ResourceManager.GetString("String54", resourceCulture);
            }
        }
        
        internal static string String55 {
            get {
                return ResourceManager.GetString("String55", resourceCulture);
            }
        }
        
        internal static string String56 {
            get {
                return ResourceManager.GetString("String56", resourceCulture);
            }
        }
        
        internal static string String57 {
            get {
                return ResourceManager.GetString("String57", resourceCulture);
            }
        }
        
        internal static string String58 {
            get {
                return ResourceManager.GetString("String58", resourceCulture);
            }
        }
        
        internal static string String59 {
            get {
                return ResourceManager.GetString("String59", resourceCulture);
            }
        }
        
        internal static string String6 {
            get {
                return ResourceManager.GetString("String6", resourceCulture);
            }
        }
        
        internal static string String60 {
            get {
                return ResourceManager.GetString("String60", resourceCulture);
            }
        }
        
        internal static string String61 {
            get {
                return ResourceManager.GetString("String61", resourceCulture);
            }
        }
        
        internal static string String62 {
            get {
                return ResourceManager.GetString("String62", resourceCulture);
            }
        }
        
        internal static string String63 {
            get {
                return ResourceManager.GetString("String63", resourceCulture);
            }
        }
        
        internal static string String64 {
            get {
                return ResourceManager.GetString("String64", resourceCulture);
            }
        }
        
        internal static string String65 {
            get {
                return ResourceManager.GetString("String65", resourceCulture);
            }
        }
        
        internal static string String66 {
            get {
                return ResourceManager.GetString("String66", resourceCulture);
            }
        }
        
        internal static string String67 {
            get {
                return ResourceManager.GetString("String67", resourceCulture);
            }
        }
        
        internal static string String68 {
            get {
                return ResourceManager.GetString("String68", resourceCulture);
            }
        }
        
        internal static string String69 {
            get {
                return ResourceManager.GetString("String69", resourceCulture);
            }
        }
        
        internal static string String7 {
            get {
                return ResourceManager.GetString("String7", resourceCulture);
            }
        }
        
        internal static string String70 {
            get {
                return ResourceManager.GetString("String70", resourceCulture);
            }
        }
        
        internal static string String71 {
            get {
                return ResourceManager.GetString("String71", resourceCulture);
            }
        }
        
        internal static string String72 {
            get {
                return ResourceManager.GetString("String72", resourceCulture);
            }
        }
        
        internal static string String73 {
            get {
                return ResourceManager.GetString("String73", resourceCulture);
            }
        }
        
        internal static string String74 {
            get {
                return ResourceManager.GetString("String74", resourceCulture);
            }
        }
        
        internal static string String75 {
            get {
                return ResourceManager.GetString("String75", resourceCulture);
            }
        }
        
        internal static string String76 {
            get {
                return ResourceManager.GetString("String76", resourceCulture);
            }
        }
        
        internal static string String77 {
            get {
                return ResourceManager.GetString("String77", resourceCulture);
            }
        }
        
        internal static string String78 {
            get {
                return ResourceManager.GetString("String78", resourceCulture);
            }
        }
        
        internal static string String79 {
            get {
                return ResourceManager.GetString("String79", resourceCulture);
            }
        }
        
        internal static string String8 {
            get {
                return ResourceManager.GetString("String8", resourceCulture);
            }
        }
        
        internal static string String80 {
            get {
                return ResourceManager.GetString("String80", resourceCulture);
            }
        }
        
        internal static string String81 {
            get {
                return ResourceManager.GetString("String81", resourceCulture);
            }
        }
        
        internal static string String82 {
            get {
                return ResourceManager.GetString("String82", resourceCulture);
            }
        }
        
        internal static string String83 {
            get {
                return ResourceManager.GetString("String83", resourceCulture);
            }
        }
        
        internal static string String84 {
            get {
                return ResourceManager.GetString("String84", resourceCulture);
            }
        }
        
        internal static string String85 {
            get {
                return ResourceManager.GetString("String85", resourceCulture);
            }
        }
        
        internal static string String86 {
            get {
                return ResourceManager.GetString("String86", resourceCulture);
            }
        }
        
        internal static string String87 {
            get {
                return ResourceManager.GetString("String87", resourceCulture);
            }
        }
        
        internal static string String88 {
            get {
                return ResourceManager.GetString("String88", resourceCulture);
            }
        }
        
        internal static string String89 {
            get {
                return ResourceManager.GetString("String89", resourceCulture);
            }
        }
        
        internal static string String9 {
            get {
                return ResourceManager.GetString("String9", resourceCulture);
            }
        }
        
        internal static string String90 {
            get {
                return ResourceManager.GetString("String90", resourceCulture);
            }
        }
        
        internal static string String91 {
            get {
                return ResourceManager.GetString("String91", resourceCulture);
            }
        }
        
        internal static string String92 {
            get {
                return ResourceManager.GetString("String92", resourceCulture);
            }
        }
        
        internal static string String93 {
            get {
                return ResourceManager.GetString("String93", resourceCulture);
            }
        }
        
        internal static string String94 {
            get {
                return ResourceManager.GetString("String94", resourceCulture);
            }
        }
        
        internal static string String95 {
            get {
                return ResourceManager.GetString("String95", resourceCulture);
            }
        }
        
        internal static string String96 {
            get {
                return ResourceManager.GetString("String96", resourceCulture);
            }
        }
        
        internal static string String97 {
            get {
                return ResourceManager.GetString("String97", resourceCulture);
            }
        }
        
        internal static string String98 {
            get {
                return ResourceManager.GetString("String98", resourceCulture);
            }
        }
        
        internal static string String99 {
            get {
                return ResourceManager.GetString("String99", resourceCulture);
            }
        }
        
        internal static string TransferFailedAccountData {
            get {
                return ResourceManager.GetString("TransferFailedAccountData", resourceCulture);
            }
        }
        
        internal static string TransferFailedEsr {
            get {
                return ResourceManager.GetString("TransferFailedEsr", resourceCulture);
            }
        }
        
        internal static string UpdateFibu {
            get {
                return ResourceManager.GetString("UpdateFibu", resourceCulture);
            }
        }
        
        internal static string UpdateFibuFailed {
            get {
                return ResourceManager.GetString("UpdateFibuFailed", resourceCulture);
            }
        }
        
        internal static string UploadLsv {
            get {
                return ResourceManager.GetString("UploadLsv", resourceCulture);
            }
        }
        
        internal static string UploadLsvToolTipBank {
            get {
                return ResourceManager.GetString("UploadLsvToolTipBank", resourceCulture);
            }
        }
        
        internal static string UploadLsvToolTipContract {
            get {
                return ResourceManager.GetString("UploadLsvToolTipContract", resourceCulture);
            }
        }
        
        internal static string UploadLsvToolTipStart {
            get {
                return ResourceManager.GetString("UploadLsvToolTipStart", resourceCulture);
            }
        }
        
        internal static string WorkCommandDTAProtocol {
            get {
                return ResourceManager.GetString("WorkCommandDTAProtocol", resourceCulture);
            }
        }
        
        internal static string WorkCommandEBillDownload {
            get {
                return ResourceManager.GetString("WorkCommandEBillDownload", resourceCulture);
            }
        }
        
        internal static string WorkCommandEDocuments {
            get {
                return ResourceManager.GetString("WorkCommandEDocuments", resourceCulture);
            }
        }
        
        internal static string WorkCommandEsr {
            get {
                return ResourceManager.GetString("WorkCommandEsr", resourceCulture);
            }
        }
        
        internal static string WorkCommandLsvFeedback {
            get {
                return ResourceManager.GetString("WorkCommandLsvFeedback", resourceCulture);
            }
        }
        
        internal static string WorkCommandLsvFile {
            get {
                return ResourceManager.GetString("WorkCommandLsvFile", resourceCulture);
            }
        }
        
        internal static string WorkCommandMT940 {
            get {
                return ResourceManager.GetString("WorkCommandMT940", resourceCulture);
            }
        }
    }
}
