/*
 * Runs one batch command chosen by the caller and reports its outcome as a status string in a
 * settings-style response file. The constructor restores the environment. `Start` then picks a
 * user and mandator, and runs one of three commands. "import" converts a local file and copies it
 * into a folder. "upload" sends a direct debit file through a wizard and records it. Any other
 * command downloads statements for a contract chosen in a wizard and removes Pain.002 files.
 * Afterwards converted statement bytes go into `esrPathFileName`, e-documents go into a sibling
 * folder, and `WriteResult` stores the final status.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ZalroRix.PaymentComponents.PCAccounts.Classes;
using ZalroRix.PaymentComponents.PCAccounts.Forms;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.SDK;
using ZalroRix.Utilities.EsrStatements;
using SELLAZA.CoreLib;
using Sellaza.Welletro.DocumentHandler;
using Sellaza.Welletro.DocumentHandler.DocReaderImpl;

namespace ZalroRix.Utilities.SellazaWfBesr2
{
    public class EsrDownload
    {
        /// <summary>
        /// Set once by the constructor; when false, `Start` skips all work and only writes the
        /// Failed status.
        /// </summary>
        private bool environmentRestored = false;

        const string DefaultCharset = "ISO-8859-1";

        /// <summary>
        /// Latin-1 encoding used to read the clear file line by line. Being internal static, any
        /// class in the assembly can reach it.
        /// </summary>
        internal static Encoding DefaultFileEncoding = Encoding.GetEncoding("ISO-8859-1");

        /// <summary>
        /// Combined with the data path for the key WinDtaStaticData in
        /// `GetFirstClearingNoOfOldPayMaker`.
        /// </summary>
        const string ClearDatOfOldPayMaker = "Clear.dat";

        /// <summary>
        /// Relative path with a subfolder, combined with the data path for the key
        /// ShellDynamicData, so the response file sits in a Settings subfolder there.
        /// </summary>
        const string ResultFileName = @"Settings\PeWbFiletransferResponse.cci";

        /// <summary>
        /// `WriteResult` stores every status under this section and the key below, so each call
        /// replaces the value written before.
        /// </summary>
        const string SectionTransfer = "Transfer";

        const string KeyBESRFileTransfer = "BESRFileTransfer";

        /// <summary>
        /// Written right after user selection succeeds. It stays in the file if `Start` returns
        /// early or throws before a final status is written.
        /// </summary>
        const string ResultInitializing = @"Initializing";

        /// <summary>
        /// Written when user/mandator selection returns false.
        /// </summary>
        const string ResultNotStarted = @"NotStarted";

        /// <summary>
        /// Written when the environment was not restored or when `esrPathFileName` is null or
        /// empty.
        /// </summary>
        const string ResultFailed = @"Failed";

        /// <summary>
        /// Final status for import and transfer when `importResult` ends true; upload uses the
        /// literals UploadOk and UploadFailed instead.
        /// </summary>
        const string ResultOk = @"Ok";

        /// <summary>
        /// Final status for import and transfer when `importResult` ends false.
        /// </summary>
        const string ResultNoData = @"NoData";

        /// <summary>
        /// Written only when the upload wizard closes with Cancel; other non-OK dialog results
        /// leave the earlier status in place.
        /// </summary>
        const string RESULT_CANCELLED = @"Cancelled";
        /// <summary>
        ///     c'tor
        /// </summary>
        public EsrDownload()
        {
            // The restore result gates all of `Start`. The constructor itself never throws on a
            // failed restore; it only records false.
            var sellazaPayMakerEnvironment = new SellazaPayMakerEnvironment();
            this.environmentRestored = sellazaPayMakerEnvironment.RestoreEnvironment();

            // Current directory and command line are logged so a run can be matched with the
            // arguments it got.
            var currentDir = Directory.GetCurrentDirectory();

            var msg = "SellazaWfBesr.exe started (EsrDownload Constructor called)";
            var details = string.Format("CurrentDirectory: \"{0}\"", currentDir);
            details += string.Format("\r\nCommandline: \"{0}\"", Environment.CommandLine);
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.File, msg, details);
        }

        /// <summary>
        ///     Call EsrDownload.
        /// </summary>
        /// <param name="command">The command, "import", "upload" or "transfer"</param>
        /// <param name="esrPathFileName">Path and filename, where ESR is written (or null)</param>
        /// <param name="technicalBankNameOfOldPayMaker">Name of technical bank of old PayMaker (or null)</param>
        /// <param name="accountNumber">Bank account number (or null)</param>
        /// <param name="folderName">Download download wizard files </param>
        /// <param name="importFilePath">The path to the import file</param>
        public void Start(string command, string esrPathFileName, string technicalBankNameOfOldPayMaker, string accountNumber, string folderName, string importFilePath)
        {
            if (this.environmentRestored)
            {
                var msg = "EsrDownload.Start() started";

                var details = string.Format("esrPathFileName: \"{0}\"\r\nTechnicalBankName: \"{1}\"\r\nAccountNumber: \"{2}\"", 
                    esrPathFileName, 
                    technicalBankNameOfOldPayMaker,
                    accountNumber);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.File, msg, details);

                // May show selection dialogs. On false nothing is transferred and the NotStarted
                // status is written.
                if (this.SelectUserMandant())
                {
                    // Writing a status this early means the response file shows a run in progress
                    // even if a later step ends the method.
                    this.WriteResult(ResultInitializing);

                    msg = "User/Mandant selected";
                    details = string.Format("UserId = {0}\r\n", UserContext.Instance.UserId);
                    details += string.Format("UserName = \"{0}\"\r\n", UserContext.Instance.UserName);
                    details += string.Format("CurrentMandatorId = {0}\r\n", UserContext.Instance.CurrentMandatorId);
                    details += string.Format("CurrentMandatorName = \"{0}\"\r\n", UserContext.Instance.CurrentMandatorName);
                    details += string.Format("CurrentMandatorNumber = {0}\r\n", UserContext.Instance.CurrentMandatorNumber);
                    details += string.Format("UserIsAdmin = {0}\r\n", UserContext.Instance.UserIsAdmin);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.File, msg, details);

                    // Decides the final status below. It becomes true after an import copy, a
                    // gateway response of 0 on upload, or any successful write of the statement
                    // file.
                    var importResult = false;
                    // Set when at least one statement file is a QR file. Such files are not
                    // written, and the user gets a message afterwards.
                    var containsQRInformation = false;
                    // Every command needs this path, because the statement file and the e-document
                    // folder are both derived from it.
                    if (!string.IsNullOrEmpty(esrPathFileName))
                    {
                        // The file is emptied first because `File.OpenWrite` below overwrites from
                        // the start without truncating. Without this, a shorter new content would
                        // leave old bytes at the end, and a run with no data would keep the old
                        // content.
                        if (File.Exists(esrPathFileName))
                        {
                            // clear TZV.tmp file
                            File.WriteAllText(esrPathFileName, string.Empty);
                        }

                        // One instance serves the whole command and is released by
                        // `UnloadValnerel` at the end of this block. The bag is replaced in the
                        // upload and transfer branches.
                        var valnerel = new ValnerelFinancialBusinessFunctions();
                        var commonResponseBag = new CommonResponseBag();
                        var rawFileInfoList = new List<RawFileInfo>();
                        // The comparison is exact and case-sensitive. Any command other than
                        // "import" or "upload" falls through to the download branch.
                        if (command == "import")
                        {
                            var esrV11Import = new EsrV11Import();
                            var importString = importFilePath;
                            // With a null or empty `importFilePath` the array stays empty, so a
                            // zero-length `RawFileInfo` with an empty name is still built and
                            // converted.
                            var readAllBytes = new byte[] { };
                            if (!string.IsNullOrEmpty(importString))
                            {
                                readAllBytes = File.ReadAllBytes(importString);
                            }

                            var listByteArray = new List<byte[]>();
                            listByteArray.Add(readAllBytes);
                            var emptyStringList = new List<string>();
                            // Wraps the bytes with the path as name and today's date; the last
                            // argument is null.
                            var fi = new RawFileInfo(readAllBytes, importString, DateTime.Today, null);
                            // The same object goes into the bag and into a local list. The local
                            // list keeps a reference even if the conversion below replaces or
                            // empties the bag's list.
                            commonResponseBag.ListRawFileInfo = new List<RawFileInfo>();
                            commonResponseBag.ListRawFileInfo.Add(fi);
                            rawFileInfoList.Add(fi);
                            var fileName = string.Empty;
                            // Only the name part is kept, so the copy below lands directly in
                            // `folderName` under the same file name.
                            if (!string.IsNullOrEmpty(importFilePath))
                            {
                                fileName = new FileInfo(importFilePath).Name;
                            }

                            // The bag is passed by ref, so the call can replace it or change its
                            // `ListRawFileInfo`; the check below depends on what it leaves.
                            valnerel.ConvertValnerelFilesWithDocumentHandler(WorkCommand.Ctazv, ref commonResponseBag, emptyStringList);

                            // Files in an existing folder are deleted but subfolders are kept. A
                            // missing folder is created. Any failure is only logged, and the write
                            // below then gets its own try.
                            try
                            {
                                if (Directory.Exists(folderName))
                                {
                                    var dir = new DirectoryInfo(folderName);
                                    foreach (var file in dir.GetFiles())
                                    {
                                        file.Delete();
                                    }
                                }
                                else
                                {
                                    Directory.CreateDirectory(folderName);
                                }
                            }
                            catch (Exception ex)
                            {
                                ex.AddData("folderName", folderName);
                                msg = string.Format("Can't write in \"{0}\"", folderName);
                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, msg, ex);
                            }

                            // The original file is copied only when the conversion left the bag's
                            // list empty. Example: conversion consumed the single entry, so the
                            // counts are 0 and 1, the bytes are written and the import counts as
                            // done. If the entry stays in the list, the statement-writing block
                            // below decides the result instead.
                            if (commonResponseBag.ListRawFileInfo.Count == 0 && rawFileInfoList.Count > 0)
                            {
                                try
                                {
                                    File.WriteAllBytes(Path.Combine(folderName, fileName), rawFileInfoList[0].FileContent);
                                    importResult = true;
                                }
                                catch (Exception ex)
                                {
                                    ex.AddData("folderName", folderName);
                                    msg = string.Format("Can't write file \"{0}\"", fileName);
                                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, msg, ex);
                                }
                            }
                        }
                        else if (command == "upload")
                        {
                            // A fresh bag is used, so the result check below only sees what
                            // `LsvUpload` puts into it.
                            commonResponseBag = new CommonResponseBag();

                            var readAllText = File.ReadAllText(importFilePath);
                            // An empty file ends `Start` at once. No final status is written, the
                            // bank interface is not unloaded, and the finish log is not written.
                            if (string.IsNullOrEmpty(readAllText))
                            {
                                return;
                            }

                            // The wizard supplies contract and clearing data for the upload. Its
                            // values are read from `dlg` after the dialog closes.
                            var dlg = new DlgAccountDownloadWizard(WorkCommand.ValnerelLsv008, Feature.Lsv008);
                            var dialogResult = dlg.ShowDialog();

                            if (dialogResult != DialogResult.OK)
                            {
                                if (dialogResult == DialogResult.Cancel)
                                {
                                    this.WriteResult(RESULT_CANCELLED);
                                }

                                return;
                            }

                            // The started and stopped events are paired through the finally block,
                            // so the stop event also fires when the upload or the file check
                            // throws.
                            EventCenter.FireTransferStarted();
                            try
                            {
                                var lsvRequestBag = new LsvUploadRequestBag();
                                lsvRequestBag.ContractId = dlg.ContractId;
                                lsvRequestBag.ValnerelContractId = dlg.ValnerelContractId;
                                lsvRequestBag.ValnerelClearingNo = dlg.ValnerelClearingNo;
                                // The session is logged out after the upload when the user ticked
                                // the close-session option in the wizard.
                                lsvRequestBag.Logout = dlg.CloseSession;
                                lsvRequestBag.Data = readAllText;

                                msg = string.Format("send Pain.008 \"{0}\" ", importFilePath);
                                details = readAllText;
                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.File, msg, details);

                                // `LsvUpload` fills `BankGatewayResponse` on the bag, and only a
                                // value of 0 counts as success.
                                valnerel.LsvUpload(lsvRequestBag, commonResponseBag);

                                if (commonResponseBag.BankGatewayResponse == 0)
                                {
                                    importResult = true;

                                    // The uploaded file is opened again to detect its format. Only
                                    // the DirectDebit format group is accepted for recording.
                                    var fileInfo = new FileInfo(importFilePath);
                                    var stream = fileInfo.OpenRead();
                                    var fileType = ReaderFactory.GetFileType(stream, null);
                                    if (fileType.Group == Sellaza.Welletro.Common.Constants.FileFormatGroup.DirectDebit)
                                    {
                                        // The handler collects the A-level message id, creation
                                        // time, transaction count and control sum while the reader
                                        // reads the stream.
                                        var pain001Handler = new ImportPain008Handler();
                                        var pain008Reader = ReaderFactory.GetReader(fileType, pain001Handler);
                                        if (pain008Reader != null)
                                        {
                                            pain008Reader.ReadStream(stream, true, null, null, null);
                                            // These header values are stored with the clearing
                                            // number from the request and the file's raw bytes.
                                            Pain001File.AddFile(pain001Handler.ALevelMsgId, pain001Handler.ALevelCreDtTm, pain001Handler.ALevelNbOfTxs, pain001Handler.ALevelCtrlSum, lsvRequestBag.ValnerelClearingNo, File.ReadAllBytes(importFilePath));

                                            var dateMandator = DateTime.MinValue;
                                            if (dateMandator < DateTime.Today)
                                            {
                                                dateMandator = DateTime.Today;
                                            }

                                            // Links the message id to the current mandator with
                                            // the date computed above.
                                            PainPerMandator.AddFile(pain001Handler.ALevelMsgId, UserContext.Instance.CurrentMandatorId, dateMandator);
                                        }
                                        else
                                        {
                                            // The exception leaves `Start` after the finally block
                                            // runs. The import result set above is then never
                                            // turned into a status.
                                            throw new Exception("Import failed: Can't find reader for this file!");
                                        }
                                    }
                                    else
                                    {
                                        throw new Exception("File is not of type 'DirectDebit'");
                                    }
                                }
                                else
                                {
                                    importResult = false;
                                }
                            }
                            finally
                            {
                                EventCenter.FireTransferStopped();
                            }
                        }
                        else // command "transfer"
                        {
                            // Shows the contract wizard and returns null when it is not confirmed;
                            // then no download is made and the bag created earlier is checked
                            // instead.
                            var esrRequestBag = GetEsrRequestBag(technicalBankNameOfOldPayMaker, accountNumber, ref valnerel);
                            if (esrRequestBag != null)
                            {
                                // The bag is created with the chosen contract id, and
                                // `ESRDownload` puts the downloaded files into it.
                                commonResponseBag = new CommonResponseBag(esrRequestBag.ContractId);
                                valnerel.ESRDownload(esrRequestBag, commonResponseBag);
                            }

                            if (commonResponseBag != null && commonResponseBag.ListRawFileInfo != null)
                            {
                                // Pain.002 entries are gathered first and removed in a second
                                // loop, because removing items from a `List` while a foreach runs
                                // over it throws `InvalidOperationException`.
                                var pain002 = new List<RawFileInfo>();
                                foreach (var rfi in commonResponseBag.ListRawFileInfo)
                                {
                                    if (rfi.ValnerelSessionType == ValnerelFinancialBusinessFunctions.GetValnerelSessionTypePain002())
                                    {
                                        pain002.Add(rfi);
                                    }
                                }

                                foreach (var p in pain002)
                                {
                                    commonResponseBag.ListRawFileInfo.Remove(p);
                                }

                                var widthList = 0;
                                // The separated Pain.002 files are passed on for saving, and a log
                                // entry is made only when saving reports true.
                                if (DtaProtocol.SavePain002(ref pain002, out widthList))
                                {
                                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.File, "Pain.002 found");
                                }
                            }
                            else
                            {
                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.File, "ESRDownload returned an empty list");
                            }
                        }

                        // Runs for every command. The gate checks `ListRawFileInfo`, but the bytes
                        // written come from `ListOfStatementFiles`.
                        if (commonResponseBag != null && commonResponseBag.ListRawFileInfo != null && commonResponseBag.ListRawFileInfo.Count > 0)
                        {
                            //// Write ESR into Tzv.tmp
                            try
                            {
                                using (var stream = File.OpenWrite(esrPathFileName))
                                {
                                    // QR files only set the flag, and files without a converted
                                    // file are skipped. The rest are appended in list order. If
                                    // every file is skipped, the file stays empty but the result
                                    // still counts as true.
                                    foreach (var file in commonResponseBag.ListOfStatementFiles)
                                    {
                                        var f = file.ConvertedFile;
                                        if (file.IsQRFile)
                                        {
                                            containsQRInformation = true;
                                        }
                                        else if (f != null)
                                        {
                                            byte[] bytes = f.Data;
                                            stream.Write(bytes, 0, bytes.Length);
                                        }
                                    }

                                    stream.Close();
                                }

                                importResult = true;

                                // The message box waits for the user before the log entry and
                                // final status are written.
                                if (containsQRInformation)
                                {
                                    MessageBox.Show(Resource1.WarningQRCantBeProcessed, "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }

                                msg = string.Format("ESR file \"{0}\" written", esrPathFileName);
                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.File, msg, details);
                            }
                            catch (Exception ex)
                            {
                                ex.AddData("esrPathFileName", esrPathFileName);
                                msg = string.Format("Can't write ESR file \"{0}\"", esrPathFileName);
                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, msg, ex);
                            }
                        }
                        else
                        {
                            // With no files, the message is logged with the Message log type, and
                            // `importResult` keeps whatever the branch above set.
                            msg = Resource1.NoEsrData;
                            details = string.Empty;
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.Message, msg, details);
                        }

                        // Upload reports UploadOk/UploadFailed, while import and download report
                        // Ok or NoData from the same flag.
                        if (command == "upload")
                        {
                            if (importResult == true)
                            {
                                this.WriteResult("UploadOk");
                            }
                            else
                            {
                                this.WriteResult("UploadFailed");
                            }
                        }
                        else
                        {
                            if (importResult == true)
                            {
                                this.WriteResult(ResultOk);
                            }
                            else
                            {
                                this.WriteResult(ResultNoData);
                            }
                        }

                        // E-documents are saved for any command whose bag carries them,
                        // independent of the statement result above.
                        if (commonResponseBag != null && commonResponseBag.ListEDocumentInfos != null && commonResponseBag.ListEDocumentInfos.Count > 0)
                        {
                            var exportfileName = "";
                            try
                            {
                                var fileName = "";
                                var exportfileName_wo_Extension = "";
                                // The folder is derived from the statement path. Example: for
                                // C:\Data\BESRFILE\Tzv.tmp, the text before the first
                                // case-sensitive "BESRFILE" plus "EDocs" gives C:\Data\EDocs.
                                // Without that marker the full statement path is used as the
                                // folder path.
                                var strExportPath = esrPathFileName;
                                var index = esrPathFileName.IndexOf("BESRFILE");
                                if (index != -1)
                                {
                                    strExportPath = string.Format("{0}EDocs", strExportPath.Substring(0, index));
                                }

                                DirectoryInfo dirEDocs = null;
                                // When the helper reports no folder, the error is logged and no
                                // e-document is written.
                                if (DirectoryHelper.ExistsStorageFolder(strExportPath, out dirEDocs))
                                {
                                    foreach (FileInfoDownloadFile efilename in commonResponseBag.ListEDocumentInfos)
                                    {

                                        fileName = efilename.FileName;
                                        // Every ".xml" occurrence is removed to form the base for
                                        // numbered names.
                                        exportfileName_wo_Extension = fileName.Replace(".xml", "");

                                        exportfileName = Path.Combine(dirEDocs.FullName, fileName);
                                        // Existing files are never overwritten. Example: if
                                        // doc.xml and doc_1.xml exist, the loop tries doc_1.xml,
                                        // then writes doc_2.xml. A name without ".xml" still gets
                                        // ".xml" appended, as in doc.txt_1.xml.
                                        int counter = 0;
                                        while (File.Exists(exportfileName))
                                        {
                                            counter++;
                                            fileName = string.Format("{0}_{1}.xml", exportfileName_wo_Extension, counter);
                                            exportfileName = Path.Combine(dirEDocs.FullName, fileName);
                                        }
                                        File.WriteAllBytes(exportfileName, efilename.FileContent);
                                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.Message, string.Format("E-Document \"{0}\" written", exportfileName));
                                    }
                                }
                                else
                                {
                                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, string.Format("E-Document Export path \"{0}\" does not exists!", strExportPath));
                                }
                            }
                            catch (Exception ex)
                            {
                                // Holds the last path tried, or an empty string if the failure
                                // came before the first document.
                                ex.AddData("Exportpath", exportfileName);
                                msg = string.Format("Can't write E-Document \"{0}\"", exportfileName);
                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, msg, ex);
                            }
                        }

                        // Reached only after the chosen command finished without returning or
                        // throwing.
                        valnerel.UnloadValnerel();
                    }
                    else
                    {
                        // The statement path is required, so no command runs without it.
                        this.WriteResult(ResultFailed);

                        msg = "esrPathFileName not defined!";
                        details = string.Empty;
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, msg, details);
                    }
                }
                else
                {
                    // The user aborted selection, so the bank interface is never created.
                    this.WriteResult(ResultNotStarted);

                    msg = "User/Mandant selection aborted";
                    details = string.Empty;
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, msg, details);
                }
            }
            else
            {
                // The environment was not restored, so neither user selection nor any command
                // runs.
                this.WriteResult(ResultFailed);
            }

            {
                // Placed in its own block so `msg` can be declared again. It logs every run that
                // did not return early or throw.
                var msg = "EsrDownload.Start() finished";
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.File, msg, string.Empty);
            }
        }

        /// <summary>
        ///     Make user/mandant selection dialog.
        /// </summary>
        /// <returns>true - User and mandant selected, false - selection canceled.</returns>
        private bool SelectUserMandant()
        {
            // Whether selection succeeded. It comes either from a dialog or from matching the
            // single user and mandator against `UserContext`.
            var ret = false;

            // first check if there's only one user and one mandant
            var users = User.GetCollection();
            var mandants = Mandator.GetAll();

            var msg = string.Format("Count users: {0}, count mandators: {1}"
                , users == null ? "null" : users.Count.ToString()
                , mandants == null ? "null" : mandants.Count.ToString());

            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.File, msg, string.Empty);

            // Without both lists there is nothing to decide from, so the full user/mandator dialog
            // is shown.
            if (users == null || mandants == null)
            {
                ret = MainFormInitialization.SelectUserMandant(false);
            }
            else if (users.Count > 1)
            {
                ret = MainFormInitialization.SelectUserMandant(false);
            }
            else if (users.Count == 1 && mandants.Count > 1)
            {
                // With one user and several mandators, the only user is put into `UserContext` and
                // its admin flag is fetched by name. Then only the mandator is asked for.
                UserContext.Instance.UserId = (int)users[0].UserId;
                UserContext.Instance.UserName = User.GetNameFromId(UserContext.Instance.UserId);
                {
                    var isAdmin = false;
                    User.GetIdFromName(UserContext.Instance.UserName, ref isAdmin);

                    UserContext.Instance.UserIsAdmin = isAdmin;
                }

                ret = MainFormInitialization.SelectMandator();
            }
            else if (users.Count >= 1 && mandants.Count >= 1)
            {
                // The dialog is skipped only when that single user and mandator already equal the
                // non-zero ids held in `UserContext`.
                if (users[0] != null && users[0].UserId != null
                    && mandants[0] != null && mandants[0].MandatorId != null
                    && users[0].UserId == UserContext.Instance.UserId
                    && UserContext.Instance.UserId != 0
                    && mandants[0].MandatorId == UserContext.Instance.CurrentMandatorId
                    && UserContext.Instance.CurrentMandatorId != 0)
                {
                    ret = true;
                }

                if (ret == false)
                {
                    msg = "User / mandant different to \"SELLAZA.PayMaker Settings.cci\"";
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.File, msg, string.Empty);

                    ret = MainFormInitialization.SelectUserMandant(false);
                }
            }
            else
            {
                ret = MainFormInitialization.SelectUserMandant(false);
            }

            // The window title is set after every branch, including a cancelled selection.
            UserContext.Instance.MainWindowTitle = ProductInformation.GetMainWindowTitle();
            return ret;
        }

        /// <summary>
        ///     Write result to PeWbFiletransferResponse.cci
        /// </summary>
        /// <param name="result">Result</param>
        private void WriteResult(string result)
        {
            // A null path means the data path could not be found. The status is then only logged
            // as an error, never written.
            var fn = this.GetPathFileNameResult();

            if (!string.IsNullOrEmpty(fn))
            {
                // Writes the status as the BESRFileTransfer key in the Transfer section. A failed
                // write is logged, and the caller is not told.
                if (Kernel32.WritePrivateProfileString(SectionTransfer, KeyBESRFileTransfer, result, fn))
                {
                    var msg = string.Format("Result \"{0}\" written", result);
                    var details = string.Format("Result file name: \"{0}\"\r\nResult: \"{1}\"", fn, result);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.File, msg, details);
                }
                else
                {
                    var msg = string.Format("Cannot write result to file PeWbFiletransferResponse.cci");
                    var details = string.Format("Result file name: \"{0}\"\r\nResult: \"{1}\"", fn, result);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, msg, details);
                }
            }
            else
            {
                var msg = "Path of result file (PeWbFiletransferResponse.cci) cannot be defined";
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, msg, string.Empty);
            }
        }

        /// <summary>
        ///     Get full path filename of PeWbFiletransferResponse.cci file
        /// </summary>
        /// <returns>Path filename or null</returns>
        private string GetPathFileNameResult()
        {
            string fn = null;
            // The base folder comes from the data path for the key ShellDynamicData. An empty
            // result makes this method return null.
            var path = SellazaPayMakerEnvironment.GetDataPath("ShellDynamicData");
            if (!string.IsNullOrEmpty(path))
            {
                fn = Path.Combine(path, ResultFileName);
            }

            return fn;
        }

        /// <summary>
        ///     Get EsrDownload request bag
        /// </summary>
        /// <param name="technicalBankNameOfOldPayMaker">Technical bank name</param>
        /// <param name="accountNumber">Account number</param>
        /// <param name="valnerelFinancialBusinessFunctions">VALNEREL bank interface</param>
        /// <returns>EsrDownload request bag</returns>
        private static EsrRequestBag GetEsrRequestBag(string technicalBankNameOfOldPayMaker, string accountNumber, ref ValnerelFinancialBusinessFunctions valnerelFinancialBusinessFunctions)
        {
            // May be null when the clear file has no entry for the name or when no mapping exists;
            // the wizard then gets a null clearing number.
            var valnerelClearingNo = GetValnerelClearingNo(technicalBankNameOfOldPayMaker, ref valnerelFinancialBusinessFunctions);
            var dlg = new DlgAccountDownloadWizard(WorkCommand.Ctazv, Feature.CTAZV100000);
            // The wizard gets no technical bank name and hides its close-session and
            // print-protocol options, so only contract choice is left to the user.
            dlg.TechbankName = null;
            dlg.ValnerelClearingNo = valnerelClearingNo;
            dlg.ShowCloseSession = false;
            dlg.ShowPrintProtocol = false;
            // Any result other than OK returns null, and the caller then skips the download.
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return null;
            }

            var esrRequestBag = new EsrRequestBag();
            // A zero handle is passed as parent form, and `Bc` stays null.
            esrRequestBag.ParentForm = (IntPtr)0;
            esrRequestBag.ContractId = dlg.ContractId;
            esrRequestBag.ContractNumber = dlg.ContractNumber;
            esrRequestBag.ValnerelContractId = dlg.ValnerelContractId;
            esrRequestBag.ValnerelClearingNo = dlg.ValnerelClearingNo;
            esrRequestBag.Bc = null;
            // The account number is passed as given. It is also copied to `Iban` only when
            // `IsIBAN` classifies it as an IBAN.
            esrRequestBag.AccountNumber = accountNumber;

            ////iban
            if (!string.IsNullOrEmpty(accountNumber) && accountNumber.IsIBAN() == IBANType.IBAN)
            {
                esrRequestBag.Iban = accountNumber;
            }

            // An empty BESR id list is passed, and logout follows the wizard's `CloseSession`
            // value.
            esrRequestBag.ListBesrIds = new List<string>();
            esrRequestBag.Logout = dlg.CloseSession;

            // Called only after every value has been copied from the dialog.
            dlg.RevertPrintProtocol();

            return esrRequestBag;
        }

        /// <summary>
        ///     Get ValnerelClearingNo given the technical bank name of PayMaker. Try the first banking entry
        ///     from clear.dat to get ValnerelClearingNo where this banking entry was copied to.
        /// </summary>
        /// <param name="technicalBankNameOfOldPayMaker">Technical bank name</param>
        /// <param name="valnerelFinancialBusinessFunctions">VALNEREL bank interface</param>
        /// <returns>ValnerelClearingNo or null</returns>
        private static string GetValnerelClearingNo(string technicalBankNameOfOldPayMaker, ref ValnerelFinancialBusinessFunctions valnerelFinancialBusinessFunctions)
        {
            string ret = null;
            // The clear-file entry for the bank name gives a clearing number, which is then mapped
            // through `BankClearing` with a false flag.
            var firstClearingNo = GetFirstClearingNoOfOldPayMaker(technicalBankNameOfOldPayMaker);

            if (!string.IsNullOrEmpty(firstClearingNo))
            {
                ret = BankClearing.Instance.GetValnerelClearingNo(firstClearingNo, false);
            }

            // Logged on every call, including when the result is null.
            var msg = string.Format("GetValnerelClearingNo(\"{0}\") returns \"{1}\"", technicalBankNameOfOldPayMaker, ret);
            var details = string.Format("TechnicalBankName PayMaker 16.x: \"{0}\"\r\nFirst clearingNo of TechnicalBankName: \"{1}\"\r\nValnerelClearingNo: \"{2}\"", technicalBankNameOfOldPayMaker, firstClearingNo, ret);
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.File, msg, details);

            return ret;
        }

        /// <summary>
        ///     Get the first clearing nr of given technical bank name of PayMaker from file clear.dat.
        /// </summary>
        /// <param name="technicalBankNameOfOldPayMaker">Technical bank name</param>
        /// <returns>Bank clearing nr or null</returns>
        private static string GetFirstClearingNoOfOldPayMaker(string technicalBankNameOfOldPayMaker)
        {
            string ret = null;
            var path = SellazaPayMakerEnvironment.GetDataPath("WinDtaStaticData");
            if (!string.IsNullOrEmpty(path))
            {
                var fn = Path.Combine(path, ClearDatOfOldPayMaker);
                if (File.Exists(fn))
                {
                    // Lines are read as Latin-1 through `DefaultFileEncoding`.
                    var lines = File.ReadAllLines(fn, DefaultFileEncoding);

                    for (var i = 1; i < lines.Length; i += 2)
                    {
                        string technicalBankName = lines[i];
                        if (technicalBankNameOfOldPayMaker == technicalBankName)
                        {
                            ret = lines[i - 1];
                            break;
                        }
                    }
                }
                else
                {
                    // A missing file is logged, and null is returned, so no clearing number is put
                    // into the wizard.
                    var msg = string.Format("Could not find file \"{0}\"!", fn);
                    var details = string.Empty;
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, msg, details);
                }
            }
            else
            {
                var msg = "WinDta program path not found";
                var details = string.Empty;
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, msg, details);
            }

            return ret;
        }
    }
}
