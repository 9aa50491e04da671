namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// The texts of ZalroRix.Shared.Core (German, the product's language). Placeholders as the callers fill them.
    /// </summary>
    internal class Strings
    {
        public static string AccountListLockAreaDescription { get { return "Kontenliste"; } }
        public static string AddUserLockAreaDescription { get { return "Benutzer hinzufügen"; } }
        public static string AssemblyLoadFailed { get { return "Die Komponente konnte nicht geladen werden:"; } }
        public static string BinaryData { get { return "Binärdaten"; } }
        /// <summary>{0}: contract number.</summary>
        public static string ContractLockAreaDescription { get { return "Vertrag {0}"; } }
        /// <summary>{0}: data folder.</summary>
        public static string CreateDataRootFailed { get { return "Das Datenverzeichnis {0} konnte nicht erstellt werden."; } }
        /// <summary>{0}: data folder.</summary>
        public static string DataDirReadWriteFailed { get { return "Im Datenverzeichnis {0} kann nicht gelesen und geschrieben werden."; } }
        public static string EntireDBLockAreaDescription { get { return "Gesamte Datenbank"; } }
        public static string ExclusiveDBLockAreaDescription { get { return "Exklusiver Zugriff auf die Datenbank"; } }
        /// <summary>{0}: error message, {1}: data folder.</summary>
        public static string InitEnvironmentAccessDataRootFailed { get { return "Auf das Datenverzeichnis {1} kann nicht zugegriffen werden: {0}"; } }
        /// <summary>{0}: data folder.</summary>
        public static string InitEnvironmentInvalidDataRoot { get { return "Ungültiges Datenverzeichnis: {0}"; } }
        /// <summary>The date follows.</summary>
        public static string LicenseExpiryDate { get { return "Lizenz gültig bis: "; } }
        public static string LicenseStatus3 { get { return "Die Lizenz ist gesperrt."; } }
        /// <summary>{0}: process id, {1}: computer.</summary>
        public static string LockOwnerKeyDescription { get { return "Prozess {0} auf {1}"; } }
        public static string LogCause { get { return "Ursache:"; } }
        /// <summary>{0}: mandator name, {1}: number.</summary>
        public static string MandatorInUseLockAreaDescription { get { return "Mandant {0} ({1}) wird verwendet"; } }
        /// <summary>{0}: mandator name, {1}: number.</summary>
        public static string MandatorLockAreaDescription { get { return "Mandant {0} ({1})"; } }
        /// <summary>{0}: the error.</summary>
        public static string MultiUserLicenseWrongSyntax { get { return "Die Mehrbenutzer-Lizenz ist ungültig angegeben: {0}"; } }
        public static string OnetimePasswordOptionsLogin { get { return "Anmeldung"; } }
        public static string OnetimePasswordOptionsSignPayment { get { return "Zahlung unterzeichnen"; } }
        public static string OnetimePasswordOptionsSubmitPaymentViaDirectContract { get { return "Zahlung über Direktvertrag übermitteln"; } }
        public static string OnlineFAQError { get { return "Die Online-Hilfe konnte nicht geöffnet werden."; } }
        /// <summary>{0}: address, {1}: error message.</summary>
        public static string OnlineFAQErrorDetail { get { return "Adresse: {0}\nFehler: {1}"; } }
        public static string PdfFile { get { return "PDF-Datei"; } }
        /// <summary>{0}: owner.</summary>
        public static string PendentListLockAreaDescription { get { return "Pendenzenliste {0}"; } }
        /// <summary>A plug-in without the program's strong name.</summary>
        public static string String4 { get { return "Die Komponente ist nicht gültig signiert."; } }
        public static string String5 { get { return "Die Komponente konnte nicht geladen werden:"; } }
        public static string String6 { get { return "Fehler:"; } }
        /// <summary>{0}: component.</summary>
        public static string String7 { get { return "Lade {0} ..."; } }
        /// <summary>The mandator name while none is chosen.</summary>
        public static string String8 { get { return "(kein Mandant)"; } }
        /// <summary>{0}: the list.</summary>
        public static string StringListLockAreaDescription { get { return "Liste {0}"; } }
        public static string TarFile { get { return "TAR-Datei"; } }
        public static string TargzFile { get { return "TAR.GZ-Datei"; } }
        public static string TwoFactorAuthentificationStateDisabled { get { return "Deaktiviert"; } }
        public static string TwoFactorAuthentificationStateEnabled { get { return "Aktiviert"; } }
        public static string TwoFactorAuthentificationStateWaitingForInitialization { get { return "Wartet auf Initialisierung"; } }
        /// <summary>{0}: user name, {1}: id.</summary>
        public static string UserInUseLockAreaDescription { get { return "Benutzer {0} ({1}) wird verwendet"; } }
        /// <summary>{0}: user name, {1}: id.</summary>
        public static string UserLockAreaDescription { get { return "Benutzer {0} ({1})"; } }
        /// <summary>{0}: owner.</summary>
        public static string VALNERELLockAreaDescription { get { return "VALNEREL {0}"; } }
        public static string XmlError { get { return "XML-Fehler"; } }
        /// <summary>{0}: element, {1}: its XML, {2}: the missing path.</summary>
        public static string XmlErrorMissingNode { get { return "Im Element {0} fehlt {2}: {1}"; } }
        /// <summary>{0}: element, {1}: its XML, {2}: path, {3}: the missing attribute.</summary>
        public static string XmlErrorMissingAttribute { get { return "Im Element {0} fehlt bei {2} das Attribut {3}: {1}"; } }
    }
}
