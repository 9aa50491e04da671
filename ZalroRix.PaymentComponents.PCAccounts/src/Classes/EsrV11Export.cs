/*
 * Writes downloaded ISR data to disk and then reports the written files to the user, optionally
 * offering to import them. All state is static and shared. Init clears it. Export writes .v11
 * files and ExportQr writes .xml camt files, and both append to the same file name list and entry
 * list and set the camt type. Show builds one message from that state, may raise an import event
 * for each stored entry, and ends by calling Init(true), so each Show consumes whatever the export
 * calls gathered since the previous reset. Both export methods read their source entries from
 * Import.isrFileList.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.FinancialBusinessFunctions.ImportExport;
using SELLAZA.CoreLib;

namespace ZalroRix.PaymentComponents.PCAccounts.Classes
{
    /// <summary>
    /// Stores the full path of an export file in memory
    /// and determines what kind of message should be
    /// shown to the user
    /// </summary>
    public static class EsrV11Export
    {
        /// <summary>
        /// Choose whether to show a message to import the exported data or only export it 
        /// </summary>
        public static bool ShowImportMessage = true;
        /// <summary>
        /// When false, Show displays no box at all, including the import prompt. Show sets it back
        /// to true every time it runs.
        /// </summary>
        public static bool ShowMessage = true;
        /// <summary>
        /// Holds bare file names without the folder, one for each file written, in the same order
        /// as the entries added to isrFileList.
        /// </summary>
        private static List<string> fileNames;
        /// <summary>
        /// The folder chosen by the most recent export call. Show places it in the message next to
        /// the file names.
        /// </summary>
        private static string exportPath;
        /// <summary>
        /// The last file type passed to Export or ExportQr. Init does not reset it.
        /// </summary>
        private static FileType camtType;
        /// <summary>
        /// Init sets this to Type3. Export switches it to Type4 when the currency is EUR, and it
        /// stays Type4 until the next Init.
        /// </summary>
        private static IsrType isrType;

        /// <summary>
        /// Store the filename alongside the AccountId for later importing purposes
        /// </summary>
        private static List<Import.IsrFileAndAccountId> isrFileList;

        /// <summary>
        /// Clears the accumulated names, entries and path and resets the ISR type. A null showMsg
        /// leaves ShowImportMessage unchanged.
        /// </summary>
        public static void Init(bool? showMsg = null)
        {
            try
            {
                fileNames = new List<string>();
                exportPath = string.Empty;
                isrFileList = new List<Import.IsrFileAndAccountId>();
                isrType = IsrType.Type3;

                if (showMsg != null)
                {
                    ShowImportMessage = showMsg.Value;
                }
            }
            catch (Exception)
            {
            }
        }

        public enum FileType
        {
            camt053,
            camt054
        }

        public enum IsrType
        {
            Type3,
            Type4
        }

        /// <summary>
        /// Returns true without writing anything when Import.IsrFileHasData is false. Returns false
        /// when no export folder exists or when an exception occurs; files written before the
        /// exception stay on disk and stay listed.
        /// </summary>
        public static bool Export(FileType fileType)
        {
            try
            {
                if (Import.IsrFileHasData())
                {
                    //Make sure that the filename is unique
                    string dt = DateTime.Now.ToString("yyyyMMdd_HHmmss");
                    string filePath = string.Empty;
                    string fileName = string.Empty;
                    int count = 1;

                    //Determine the export path
                    exportPath = Settings.GetProfileString("ESRSaveFile", "Path", UserContext.Instance.ExportPath);

                    if (!DirectoryHelper.ExistsStorageFolder(exportPath, out DirectoryInfo pathInfo))
                    {
                        exportPath = UserContext.Instance.ExportPath;
                    }

                    if (DirectoryHelper.ExistsStorageFolder(exportPath, out pathInfo))
                    {
                        foreach (Import.IsrFileAndAccountId isrFile in Import.isrFileList)
                        {
                            if (isrFile != null)
                            {
                                // Only entries with ISR bytes whose camt file has no QR are
                                // written here as V11. Entries whose camt file has QR are left for
                                // ExportQr.
                                if (isrFile.IsrFile != null && isrFile.IsrFile.Length > 0 && !Import.FileHasQr(isrFile.CamtFile))
                                {
                                    // The timestamp has one-second resolution, so a counter keeps
                                    // names apart. The counter starts at 1 and only grows: if
                                    // {dt}_1.v11 was just written, the next entry finds it
                                    // existing and moves on to {dt}_2.v11.
                                    fileName = $"{dt}_{count}.v11";
                                    filePath = Path.Combine(pathInfo.FullName, fileName);

                                    while (File.Exists(filePath))
                                    {
                                        count++;
                                        fileName = $"{dt}_{count}.v11";
                                        filePath = Path.Combine(pathInfo.FullName, fileName);
                                    }

                                    //Export the file
                                    File.WriteAllBytes(filePath, isrFile.IsrFile.ToArray());

                                    if (fileNames == null)
                                    {
                                        fileNames = new List<string>();
                                    }

                                    fileNames.Add(fileName);

                                    if (isrFileList == null)
                                    {
                                        isrFileList = new List<Import.IsrFileAndAccountId>();
                                    }

                                    isrFileList.Add(isrFile);
                                }
                            }
                        }

                        // The currency check is case-insensitive through ToUpper. Any currency
                        // other than EUR, or none, leaves the current ISR type as it is.
                        if (Import.currency != null && Import.currency.ToUpper() == "EUR")
                        {
                            isrType = IsrType.Type4;
                        }

                        camtType = fileType;

                        // Logs only the path of the last file written in this call, or an empty
                        // string if no entry qualified. The call still returns true in that case.
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.Logfile, $"Isr file exported to '{filePath}'");
                        return true;
                    }
                    else
                    {
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Logfile, $"Export path not found: '{exportPath}'");
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Logfile, ex);
                return false;
            }
        }

        /// <summary>
        /// Follows the same folder, naming and bookkeeping steps as Export but writes camt XML. It
        /// runs only when Import.HasNoEsrFiles returns true; otherwise it returns true without
        /// writing.
        /// </summary>
        public static bool ExportQr(FileType fileType)
        {
            try
            {
                if (Import.HasNoEsrFiles())
                {
                    //Make sure that the filename is unique
                    string dt = DateTime.Now.ToString("yyyyMMdd_HHmmss");
                    string filePath = string.Empty;
                    string fileName = string.Empty;
                    int count = 1;

                    //Determine the export path
                    exportPath = Settings.GetProfileString("ESRSaveFile", "Path", UserContext.Instance.ExportPath);

                    if (!DirectoryHelper.ExistsStorageFolder(exportPath, out DirectoryInfo pathInfo))
                    {
                        exportPath = UserContext.Instance.ExportPath;
                    }

                    if (DirectoryHelper.ExistsStorageFolder(exportPath, out pathInfo))
                    {
                        foreach (Import.IsrFileAndAccountId isrFile in Import.isrFileList)
                        {
                            if (isrFile != null)
                            {
                                // Two kinds of entries qualify: entries with camt data but no ISR
                                // bytes, and entries with ISR bytes whose camt file has QR. In
                                // both cases the camt bytes are the ones written.
                                if ((isrFile.IsrFile == null && isrFile.CamtFile != null && isrFile.CamtFile.Length > 0)
                                    || (isrFile.IsrFile != null && isrFile.IsrFile.Length > 0 && Import.FileHasQr(isrFile.CamtFile)))
                                {
                                    fileName = $"{dt}_{count}.xml";
                                    filePath = Path.Combine(pathInfo.FullName, fileName);

                                    while (File.Exists(filePath))
                                    {
                                        count++;
                                        fileName = $"{dt}_{count}.xml";
                                        filePath = Path.Combine(pathInfo.FullName, fileName);
                                    }

                                    //Export the file
                                    File.WriteAllBytes(filePath, isrFile.CamtFile.ToArray());

                                    if (fileNames == null)
                                    {
                                        fileNames = new List<string>();
                                    }

                                    fileNames.Add(fileName);

                                    if (isrFileList == null)
                                    {
                                        isrFileList = new List<Import.IsrFileAndAccountId>();
                                    }

                                    isrFileList.Add(isrFile);
                                }
                            }
                        }

                        camtType = fileType;
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.Logfile, $"Camt file exported to '{filePath}'");
                        return true;
                    }
                    else
                    {
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Logfile, $"Export path not found: '{exportPath}'");
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Logfile, ex);
                return false;
            }
        }

        /// <summary>
        /// Depending on the FileType, show a special message for the user to import the erstwhile displayed data
        /// </summary>
        public static void Show()
        {
            // With no file names recorded, no message appears, but the state and both flags are
            // still reset.
            if (fileNames == null || !fileNames.Any())
            {
                //No Files to display
                Init(true);
                ShowMessage = true;
                return;
            }

            //determine isrType
            string strIsrType = Strings.IsrType3;

            if (isrType == IsrType.Type4)
            {
                strIsrType = Strings.IsrType4;
            }

            //determine camtType
            string strCamtType = Strings.QrIsrExportCamt053;

            if (camtType == FileType.camt054)
            {
                strCamtType = Strings.QrIsrExportCamt054;
            }

            string fileNamesText = string.Empty;

            foreach (string fileName in fileNames)
            {
                if (string.IsNullOrEmpty(fileNamesText))
                {
                    fileNamesText = fileName;
                }
                else
                {
                    fileNamesText = $"{fileNamesText}\n{fileName}";
                }
            }

            // The chosen camt template receives the ISR type text as {0}, the file names separated
            // by newlines as {1} and the export folder as {2}.
            strCamtType = string.Format(strCamtType, strIsrType, fileNamesText, exportPath);

            // The Yes/No import prompt appears only when ESR retrieval is enabled and neither flag
            // suppresses it. If the feature is disabled, a plain OK box is shown instead, unless
            // ShowMessage is false.
            if (UserContext.Instance.IsEnabled(Feature.EsrRetrieval)
                && ShowImportMessage
                && ShowMessage)
            {
                //Add the import question
                strCamtType = $"{strCamtType}\r\n\r\n{Strings.QrIsrImportQuestion}";

                if (MessageBox.Show(strCamtType, Strings.QrIsrMsgBoxTitle, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Information) == DialogResult.Yes)
                {

                    //Import the documents
                    foreach (Import.IsrFileAndAccountId isr in isrFileList)
                    {
                        // An entry that has ISR bytes is imported from them, even if it also
                        // carries camt data. Only entries without ISR bytes fall back to their
                        // camt bytes.
                        if (isr != null && (isr.IsrFile != null && isr.IsrFile.Length > 0))
                        {
                            EventCenter.FireImportEsrV11Data(isr.IsrFile.ToArray(), isr.AccountId);
                        }
                        else if (isr != null && (isr.IsrFile == null && isr.CamtFile != null && isr.CamtFile.Length > 0))
                        {
                            EventCenter.FireImportEsrV11Data(isr.CamtFile.ToArray(), isr.AccountId);
                        }
                    }
                }
            }
            else if (ShowMessage)
            {
                MessageBox.Show(strCamtType, Strings.QrIsrMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // The reset runs after every message, whatever the answer, so ShowImportMessage and
            // ShowMessage are both true again for the next export.
            Init(true);
            ShowMessage = true;
        }
    }
}
