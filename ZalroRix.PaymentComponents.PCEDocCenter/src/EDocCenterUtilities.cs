/*
 * Helpers for the document center: they resolve a display name for a document node, read a stream
 * as Latin-1 text, and write Info log entries for file export, import, save and download batches.
 * The public LogAction overloads build a one-line message and a detail block that lists the
 * batch's files relative to the base folder, then pass both to LogManager.
 */
using System;
using System.IO;
using System.Text;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalUserData;
using System.Collections.Generic;

namespace ZalroRix.PaymentComponents.PCEDocCenter
{
    public class EDocCenterUtilities
    {
        #region Constants

        /// <summary>
        /// DefaultCharset is a const, so its value is already fixed when this static field is
        /// initialized, even though it is declared below it.
        /// </summary>
        public static Encoding DefaultEncodingFile = Encoding.GetEncoding(DefaultCharset);
        private const string DefaultCharset = "ISO-8859-1";

        /// <summary>
        /// Selects which Strings template GetLogMessage uses for the summary line.
        /// </summary>
        public enum LogActionType
        {
            ExportFiles = 1,
            ImportFiles = 2,
            SaveFiles = 3,
            DownloadFiles = 4,
        }

        #endregion

        #region Public

        /// <summary>
        /// Hole den Plain Text des EDocNode.Name. Wenn ein Plain Text in den Properties eingegeben ist wird dieser zurück gegeben.
        /// Falls Kulturinfo Built-In enthält wird der Wert anhand des Kulturmappings umgewandelt
        /// </summary>
        public static string GetSaveEDocNodeName(EDocNode eDocNode)
        {
            // Priority: a resource text first, then a bank name from the clearing number, then the
            // stored Name. Any exception in the first two falls back to Name.
            string result = string.Empty;

            try
            {
                if (!string.IsNullOrEmpty(eDocNode.RessourceId))
                {
                    // ResourceManager.GetString returns null for an unknown key, and that null is
                    // returned unchanged rather than falling back to Name.
                    result = Strings.ResourceManager.GetString(eDocNode.RessourceId);
                }
                else if (!string.IsNullOrEmpty(eDocNode.ValnerelClearingNo))
                {
                    result = BankClearing.Instance.GetBankName(eDocNode.ValnerelClearingNo, false);
                }
                else
                {
                    result = eDocNode.Name;
                }
            }
            catch
            {
                result = eDocNode.Name;
            }

            return result;
        }

        /// <summary>
        /// Hole den Plain Text des EDocNode.Name. Wenn ein Plain Text in den Properties eingegeben ist wird dieser zurück gegeben.
        /// Falls Kulturinfo Built-In enthält wird der Wert anhand des Kulturmappings umgewandelt
        /// </summary>
        public static string GetSaveEDocNodeName(Guid eDocNodeId)
        {
            // Loads the node with the default open mode, then applies the same name priority as
            // the overload above.
            EDocNode eDocNode = EDocNode.Load(eDocNodeId, default(DbOpenMode));

            return GetSaveEDocNodeName(eDocNode);
        }
        /// <summary>
        /// Convert stream into string
        /// </summary>
        public static string GetStringFromStream(Stream stream)
        {
            // Rewinds first so the whole content is read whatever the current position is; the
            // stream must therefore be seekable.
            stream.Seek(0, SeekOrigin.Begin);
            // Disposing the StreamReader also closes the passed stream, so callers cannot reuse it
            // afterwards.
            using (StreamReader reader = new StreamReader(stream, DefaultEncodingFile))
            {
                return reader.ReadToEnd(); 
            }
        }

        /// <summary>
        /// Hole den Log-Eintrag für EDoc-Ex/Import-Vorgänge
        /// </summary>
        public static void LogAction(LogActionType logAction, string additionalInfo, string basePath, List<string> listPathFileNames)
        {
            // A null or empty file list writes no log entry at all.
            if (listPathFileNames == null || listPathFileNames.Count <= 0)
                return;

            // additionalInfo is prefixed with no separator, and the file count comes from the list
            // itself.
            LogAction(additionalInfo + GetLogMessage(logAction, basePath, listPathFileNames.Count), basePath, listPathFileNames);

        }

        /// <summary>
        /// Log-Eintrag für EDoc-Ex/Import-Vorgänge
        /// </summary>
        public static void LogAction(string logMessage, string basePath, List<string> listPathFileNames)
        {
            if (listPathFileNames == null || listPathFileNames.Count <= 0)
                return;

            // Flattens the message to one line; the detail text keeps its line breaks.
            ReplaceNewLine(ref logMessage);
            string logDetail = GetLogDetail(basePath, listPathFileNames);
            
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.DbEvent, logMessage, logDetail);
        }


        #endregion

        #region Private

        private static string GetLogMessage(LogActionType logAction, string basePath, int countFiles)
        {
            string logMessage = string.Empty;

            switch (logAction)
            {
                case LogActionType.ExportFiles:
                    logMessage = String.Format(Strings.FilesExported, countFiles, basePath);
                    break;
                case LogActionType.ImportFiles:
                    logMessage = String.Format(Strings.FilesImported, countFiles, basePath);
                    break;
                case LogActionType.SaveFiles:
                    logMessage = String.Format(Strings.FilesSaved, countFiles, basePath);
                    break;
                case LogActionType.DownloadFiles:
                    // The download template receives only the count, not the folder.
                    logMessage = String.Format(Strings.FilesDownloaded, countFiles);
                    break;
            }

            // An enum value not listed above leaves the message empty, and the empty string passes
            // through unchanged.
            ReplaceNewLine(ref logMessage);

            return logMessage;
        }

        private static void ReplaceNewLine(ref string text)
        {
            if (!String.IsNullOrEmpty(text))
            {
                // "\r\n" is replaced before the single characters so that each pair becomes one
                // space, not two.
                text = text.Replace("\r\n", " ");
                text = text.Replace("\r", " ");
                text = text.Replace("\n", " ");
            }
        }

        /// <summary>
        /// Erstellt ein Log-Eintrag aller gespeicherten Files
        /// </summary>
        private static string GetLogDetail(string basePath, List<string> listPathFileNames)
        {
            // Strings.Folder serves as a format string with basePath in {0}, followed by a blank
            // line and then one line per file.
            string logDetail = String.Format(Strings.Folder + "\r\n\r\n", basePath);
            logDetail += Strings.Files + "\r\n";

            foreach (string pathFileName in listPathFileNames)
            {
                logDetail += String.Format("{0}\r\n", GetShortPath(basePath, pathFileName));
            }

            return logDetail;
        }

        /// <summary>
        /// Loggt statt den vollen Pfad einen gekürzten
        /// Bsp.: "C:\Documents and Settings\user\welleTro\Export\GeschäftsDaten\02012006_hà__&ä.txt" wird zu
        ///       "...\Export\GeschäftsDaten\02012006_hà__&ä.txt"
        /// </summary>
        private static string GetShortPath(string basePath, string pathFileName)
        {
            string shortPathFileName = pathFileName;

            // Example: basePath "C:\Data" and file "C:\Data\Export\a.txt" give "\Export\a.txt",
            // then "Export\a.txt" after trimming. A file outside basePath, or one equal to it,
            // keeps its full path.
            if (pathFileName.StartsWith(basePath) && pathFileName.Length > basePath.Length)
            {
                shortPathFileName = pathFileName.Substring(basePath.Length);
                shortPathFileName = shortPathFileName.TrimStart('\\');
            }

            return shortPathFileName;
        }

        #endregion
    }
}
