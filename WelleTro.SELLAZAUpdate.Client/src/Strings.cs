namespace WelleTro.SELLAZAUpdate.Client
{
    internal static class Strings
    {
        internal const string ApplicationName = "Applikation: {0}";
        internal const string CurrentVersion = "Aktuelle Version: {0}";
        internal const string DestinationPath = "Zielverzeichnis: {0}";
        internal const string DownloadFileFailed = "Download der Datei {0} fehlgeschlagen: {1}";
        internal const string DownloadHashMismatch = "Die Prüfsumme der Datei {0} stimmt nicht.";
        internal const string DownloadItem = "Lade {0} herunter ({1}) ...";
        internal const string DownloadNotOK = "Die Datei {0} wurde nicht vollständig heruntergeladen.";
        internal const string DownloadOK = "Die Datei {0} wurde heruntergeladen.";
        internal const string EMail = "E-Mail:";
        internal const string Fax = "Fax:";
        internal const string Finish = "{0} wird beendet, das Update wird installiert.";
        internal const string MissingUpdateFile = "Die Update-Datei {0} fehlt.";
        internal const string Phone = "Tel.:";
        internal const string ProcessName = "Prozess: {0}";
        internal const string RequestAborted = "Die Anfrage an {0} wurde abgebrochen.";
        internal const string RequestFailed = "Die Anfrage an den Update-Server ist fehlgeschlagen.";
        internal const string ServerError = "Der Update-Server hat einen Fehler gemeldet.";
        internal const string SourcePath = "Quellverzeichnis: {0}";
        internal const string StartCopyProcess = "Die Installation des Updates wird vorbereitet.";
        internal const string StartSELLAZAApplicationUpdater = "SELLAZAApplicationUpdater wird gestartet.";
        internal const string WrongUpdateSize = "Die Grösse der Update-Datei {0} stimmt nicht.";
    }
}
