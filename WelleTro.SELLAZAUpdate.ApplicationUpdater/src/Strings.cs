namespace WelleTro.SELLAZAUpdate.ApplicationUpdater
{
  internal static class Strings
  {
    internal const string BACKUP = "Sicherung der Installation wird erstellt ...";
    internal const string BACKUP_DETAILS = "Sichere {0} nach {1} (Version {2})";
    internal const string BACKUP_FAILED = "Die Sicherung ist fehlgeschlagen.\n{0}";
    internal const string BACKUP_FAILED_CAPTION = "Sicherung fehlgeschlagen";
    internal const string BACKUP_FILE_IN_USE = "Die Sicherung ist fehlgeschlagen, eine Datei wird noch verwendet.\n{0}";
    internal const string BACKUP_FINISHED = "Sicherung abgeschlossen.";
    internal const string COPY = "Installiere {0}";
    internal const string INSTALL_MSI = "Installiere {0} ...";
    internal const string MissingUpdateFile = "Die Update-Datei {0} fehlt.";
    internal const string OpenZipFailed = "Die Update-Datei {0} konnte nicht geöffnet werden.\n{1}";
    internal const string ProgressCaption = "SELLAZA Online-Update";
    internal const string RestoreFailed = "Die Wiederherstellung der Sicherung ist fehlgeschlagen.\n{0}";
    internal const string RestoreFailedCaption = "Wiederherstellung fehlgeschlagen";
    internal const string STILL_RUNNING = "{0}: {1} läuft noch. Warte auf das Beenden ...";
    internal const string TIMEOUT = "{0} läuft immer noch. Weiter warten?";
    internal const string TO = "nach {0}";
    internal const string UnzipFileFailedBadRead = "Die Datei {1} konnte nicht entpackt werden, die Update-Datei ist beschädigt.\n{0}";
    internal const string UnzipFileFailedCaption = "Entpacken fehlgeschlagen";
    internal const string UnzipFileFailedFileInUse = "Die Datei {1} konnte nicht geschrieben werden, sie wird noch verwendet.\n{0}";
    internal const string UnzipFileFailedLowSpace = "Die Datei {2} konnte nicht geschrieben werden, auf {1} ist zu wenig Speicher frei.\n{0}";
    internal const string UnzipFileFailedMsg = "Die Datei {1} konnte nicht entpackt werden.\n{0}";
  }
}
