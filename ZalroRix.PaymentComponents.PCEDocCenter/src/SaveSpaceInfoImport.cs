/*
 * Decides whether imported files may also be copied to the local storage folder, and turns that
 * off when the import path and the storage folder overlap. The path constructor runs the base
 * setup first, then checks for overlap only when file-system writing is on.
 */
using ZalroRix.Shared.Core.Log;


namespace ZalroRix.PaymentComponents.PCEDocCenter
{
    internal class SaveSpaceInfoImport : SaveSpaceInfoFeature
    {
        #region public Methods
        public SaveSpaceInfoImport(): base()
        {
        }

        public SaveSpaceInfoImport(string path) : base()
        {
            if (this.WriteToFileSystem == true)
            {
                if (string.IsNullOrEmpty(base.SaveDir) == false)
                {
                    // Overlap is plain ordinal substring containment in either direction, e.g.
                    // import "C:\Data\In" against storage "C:\Data" matches, as would "C:\Data2".
                    if (SameImportDirOrSaveDir(path, base.SaveDir))
                    {
                        this.WriteToFileSystem = false;
                        string message = string.Format("Import path:{0}\r\nStorage path:{1}", path, base.SaveDir);
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, ZalroRix.Shared.Core.Log.LogManager.LogType.File, Strings.SameImportAndSaveDir, message);
                    }
                    else
                    {
                        this.WriteToFileSystem = true;
                    }
                }
                else
                {
                    // Writing stays enabled here even though no storage folder is set; only an
                    // error is logged.
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, ZalroRix.Shared.Core.Log.LogManager.LogType.DB, Strings.StorageDirNotFound);
                }
            }
        }
        #endregion
        #region private methods

        /// <summary>
        /// Proüft ob das import Verzeichnis und Speicher Verzeichnis gleich sind.
        /// </summary>
        /// <returns>Return true wenn die gleich sind ansonte false</returns>
        private static bool SameImportDirOrSaveDir(string importDir, string saveDir)
        {
            // Both arguments must be non-null, as Contains is called on each.
            bool importDirContainsSaveDir = importDir.Contains(saveDir);
            bool saveDirContainsImportDir = saveDir.Contains(importDir);
            return importDirContainsSaveDir || saveDirContainsImportDir;
        }
        #endregion
    }
}
