/*
 * Imports electronic documents from a chosen folder tree or a list of files into the database as
 * folder nodes, packages, documents and files, and can also write each file to a save directory on
 * disk. Import dispatches on the request's source; a directory import walks the folders
 * recursively and creates a subfolder node per directory, and both paths read file bytes into
 * listEDocumentInfos and hand them to SaveEDocuments. SaveEDocuments pairs each entry with its
 * source directory and calls SaveEDocument, which branches on the extension (.tar.gz archive,
 * .pdf, or CAMT.054 .xml) and writes each file's records inside one transaction scope; it then
 * reports progress. The imported and saved name lists and the progress counter grow across the
 * whole run, and LogActionSummary logs the lists at the end.
 */
using System;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.FinancialBusinessFunctions;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using ZalroRix.Shared.Core.Log;
using System.ComponentModel;
using Sellaza.Welletro.DocumentHandler;
using ZalroRix.Utilities.AccountStatements;
using ZalroRix.Shared.Compression;
using static ZalroRix.Shared.Compression.Targz;
using ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalUserData;
using SELLAZA.CoreLib;

namespace ZalroRix.PaymentComponents.PCEDocCenter
{
    class EDocImport
    {
        /// <summary>
        /// Buffer of file contents waiting to be saved. SaveEDocuments walks all of it and pairs
        /// entry i with fileDir[i], so it must hold only the files added by the current
        /// WriteFilesToDB call; WriteDirectoryToDB clears it before each folder.
        /// </summary>
        List<FileInfoDownloadFile> listEDocumentInfos = new List<FileInfoDownloadFile>();
        /// <summary>
        /// This readonly field is only ever given its empty initializer, so SaveEDocument always
        /// receives an empty clearing number. The archive branch replaces it with a constant, and
        /// the XML branch replaces it with the number read from the file.
        /// </summary>
        private readonly string ValnerelClearingNr = string.Empty;
        private List<EDocImportFormat> EDocImportFormats;
        /// <summary>
        /// Names of files whose database save succeeded. Neither this list nor the saved-file list
        /// is ever cleared in this class, so both keep growing for the lifetime of the instance.
        /// </summary>
        private List<string> listImportedFileName = new List<string> { };
        private List<string> listSavedFileName = new List<string> { };
        /// <summary>
        /// Root folder node that every imported folder and document hangs under. The constructor
        /// sets it once.
        /// </summary>
        private EDocNode parentStartNode;
        /// <summary>
        /// Expected number of files, copied from the request. Together with progressCount, which
        /// counts every processed file whether it saved or not, it yields the progress percentage.
        /// </summary>
        private int progressCountTotal = 0;
        private int progressCount = 0;

        public EDocImport()
        {
            // These patterns only build the open-file dialog filter; SaveEDocument decides how to
            // handle each file by its own extension checks.
            this.EDocImportFormats = new List<EDocImportFormat> 
            {
                new EDocImportFormat(EDocImportFormat.ImportFormatType.Pdf, "*.pdf"),
                new EDocImportFormat(EDocImportFormat.ImportFormatType.TarGz, "*.tar.gz"),
                new EDocImportFormat(EDocImportFormat.ImportFormatType.Undefined, "*.xml")
            };

            // Creating the importer fails at once without a root node, because every later step
            // needs parentStartNode.NodeId.
            this.parentStartNode = EDocNode.CreateRootFolderNode();
            if (this.parentStartNode == null)
            {
                throw new System.Exception("RootFolderNode was not found or can't be created");
            }
        }

        /// <summary>
        /// Returns the single enabled clearing number when exactly one exists, for example the list
        /// {"A"} gives "A". With two or more it returns null. With a null or empty list it reaches
        /// the last branch, whose check is always true at that point, and throws.
        /// </summary>
        internal static string GetValnerelClearingNo()
        {
            string valnerelClearingNo = null;
            var clearingNrs = UserContext.Instance.GetEnabledClearingNr(Feature.CreatwelleTros, null);
            if (clearingNrs != null && clearingNrs.Count == 1)
            {
                valnerelClearingNo = clearingNrs[0];
            }
            else if (clearingNrs != null && clearingNrs.Count >= 1)
            {
                // multiple clearing numbers still allowed, so leave valnerelClearingNo = null
                valnerelClearingNo = null;
            }
            else if (String.IsNullOrEmpty(valnerelClearingNo))
            {
                throw new System.Exception(Strings.NoEnabledClearingNr);
            }

            return valnerelClearingNo;
        }

        /// <summary>
        /// Dispatches on ImportFrom. The out feedback only carries a message when there is nothing
        /// to import; after a real import it comes back null, because WriteFilesToDB and
        /// SaveEDocuments both reset it. An unknown source throws NotSupportedException.
        /// </summary>
        internal void Import(EDocImportRequestBag eDocImportRequestBag, BackgroundWorker backgroundWorker, out Feedback feedback)
        {
            feedback = null;

            switch (eDocImportRequestBag.ImportFrom)
            {
                case EDocImportRequestBag.From.Directory:
                    if (eDocImportRequestBag != null && !string.IsNullOrEmpty(eDocImportRequestBag.BaseImportPath))
                    {
                        var saveSpaceInfoImport = eDocImportRequestBag.SaveSpaceInfoImport;
                        // The name of the root node becomes the base of the relative structure
                        // path that each file carries into EDocumentInfoPath for the optional disk
                        // copy.
                        var importStructurPath = EDocCenterUtilities.GetSaveEDocNodeName(this.parentStartNode);
                        // The total is taken from the request rather than counted here, so
                        // percentages are only meaningful if FilesCount matches the files actually
                        // processed.
                        progressCountTotal = eDocImportRequestBag.FilesCount;

                        this.WriteDirectoryToDB(eDocImportRequestBag.BaseImportPath, this.parentStartNode, importStructurPath, saveSpaceInfoImport, backgroundWorker, out feedback);
                        // Logging runs once, after the whole tree has been processed, using the
                        // cumulative name lists.
                        this.LogActionSummary(eDocImportRequestBag.BaseImportPath, saveSpaceInfoImport);
                    }
                    else
                    {
                        // no filenames selected, no files to import
                        feedback = new Feedback(Strings.NoFilesToImport, Strings.FilesImport, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    break;

                case EDocImportRequestBag.From.Files:
                    if (eDocImportRequestBag != null && (eDocImportRequestBag.PathFileNames != null && eDocImportRequestBag.PathFileNames.Length > 0))
                    {
                        var saveSpaceInfoImport = eDocImportRequestBag.SaveSpaceInfoImport;
                        var importStructurPath = EDocCenterUtilities.GetSaveEDocNodeName(this.parentStartNode);
                        progressCountTotal = eDocImportRequestBag.FilesCount;

                        this.WriteFilesToDB(eDocImportRequestBag.PathFileNames, this.parentStartNode, importStructurPath, saveSpaceInfoImport, backgroundWorker, out feedback);
                        // The logged import path is BaseImportPath here too, even though this
                        // source is a list of files.
                        this.LogActionSummary(eDocImportRequestBag.BaseImportPath, saveSpaceInfoImport);
                    }
                    else
                    {
                        // no filenames selected, no files to import
                        feedback = new Feedback(Strings.NoFilesToImport, Strings.FilesImport, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    break;

                default:
                    throw new NotSupportedException(eDocImportRequestBag.ImportFrom.ToString());
            }
        }

        /// <summary>
        /// Counts files of any extension in basePath and all its subfolders. It uses an explicit
        /// stack for an iterative depth-first walk, so deep trees cannot exhaust the call stack.
        /// </summary>
        private int CountFilesInDirectoriesRecursive(string basePath)
        {
            List<string> allFiles = new List<string>();
            Stack<string> stack = new Stack<string>();

            stack.Push(basePath);

            while (stack.Count > 0)
            {
                var path = stack.Pop();
                // If GetFiles or GetDirectories throws for a folder, the empty catch below skips
                // it, so that folder's remaining entries and subfolders are silently left out of
                // the count.
                try
                {
                    allFiles.AddRange(Directory.GetFiles(path, "*.*"));

                    foreach (string directoryName in Directory.GetDirectories(path))
                    {
                        stack.Push(directoryName);
                    }
                }

                catch
                {
                    // no try to read forbidden folder.
                }
            }

            return allFiles.Count;
        }

        /// <summary>
        /// Writes one log entry listing every imported file name. A second entry for the saved
        /// copies is written only when writing to the file system was requested.
        /// </summary>
        private void LogActionSummary(string importPath, SaveSpaceInfoImport saveSpaceInfoImport)
        {
            EDocCenterUtilities.LogAction(EDocCenterUtilities.LogActionType.ImportFiles, string.Empty, importPath, listImportedFileName);
            if (saveSpaceInfoImport.WriteToFileSystem)
            {
                EDocCenterUtilities.LogAction(EDocCenterUtilities.LogActionType.SaveFiles, string.Empty, saveSpaceInfoImport.SaveDir, listSavedFileName);
            }
        }

        /// <summary>
        /// Saves this folder's own files first, then recurses into each subfolder with a new child
        /// node and an extended structure path, so the node tree mirrors the directory tree. No
        /// exception is caught here, so an unreadable folder or file ends the import by propagating
        /// out of Import.
        /// </summary>
        private void WriteDirectoryToDB(string path, EDocNode parentNode, string importStructurPath, SaveSpaceInfoImport saveSpaceInfoImport, BackgroundWorker backgroundWorker, out Feedback feedback)
        {
            // Clearing first keeps the buffer in step with the fileDir array built by
            // WriteFilesToDB for this folder only.
            listEDocumentInfos.Clear();

            EDocNode node = null;
            string directory = string.Empty;

            // No extension filter is applied; unsupported files still reach SaveEDocument, which
            // logs them as unknown.
            string[] files = Directory.GetFiles(path);
            this.WriteFilesToDB(files, parentNode, importStructurPath, saveSpaceInfoImport, backgroundWorker, out feedback);

            //foreach folder - recursiv
            foreach (string directoryName in Directory.GetDirectories(path))
            {
                string directoryFolderName = Path.GetFileName(directoryName);

                node = EDocNode.CreateSubFolderNode(parentNode.NodeId.Value, directoryFolderName);
                // The disk structure path grows by one sanitized segment per level, via
                // DirectoryHelper.GetSavePath, alongside the node created for the same folder.
                directory = Path.Combine(importStructurPath, DirectoryHelper.GetSavePath(directoryFolderName));

                this.WriteDirectoryToDB(directoryName, node, directory, saveSpaceInfoImport, backgroundWorker, out feedback);
            }
        }

        /// <summary>
        /// Reads every file fully into memory and appends it to listEDocumentInfos. fileDir records
        /// each file's source directory at the same position, and then the whole batch is saved. An
        /// empty array does nothing and leaves feedback null.
        /// </summary>
        private void WriteFilesToDB(string[] files, EDocNode parentNode, string importStructurPath, SaveSpaceInfoImport saveSpaceInfo, BackgroundWorker backgroundWorker, out Feedback feedback)
        {
            feedback = null;
            string[] fileDir = new string[files.Length];

            if (files.Length > 0)
            {
                int count = 0;
                foreach (string fileName in files)
                {
                    string fileNameShort = Path.GetFileName(fileName);

                    // The PDF branch later uses this directory to read the file's creation time
                    // when the file name carries no date.
                    fileDir[count] = Path.GetDirectoryName(fileName);
                    count++;

                    // A read failure throws here and aborts the whole import, before any file of
                    // this batch is saved.
                    byte[] fileContent = File.ReadAllBytes(fileName);
                    listEDocumentInfos.Add(new FileInfoDownloadFile(fileContent, fileNameShort, null));
                }

                if (listEDocumentInfos.Count > 0)
                {
                    SaveEDocuments(listEDocumentInfos, parentNode, importStructurPath, fileDir, saveSpaceInfo, backgroundWorker, out feedback);
                }
            }
        }

        /// <summary>
        /// Shows a multi-select file dialog filtered to the import formats. Returns null when the
        /// user cancels or picks nothing, never an empty array.
        /// </summary>
        internal string[] GetImportPathFileNames()
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = EDocImportFormat.GetFileOpenDialogFilters(EDocImportFormats);
            fileDialog.Title = Strings.FilesImport;
            fileDialog.RestoreDirectory = true;
            fileDialog.ValidateNames = true;
            fileDialog.Multiselect = true;
            fileDialog.SupportMultiDottedExtensions = true;
            fileDialog.CheckFileExists = true;
            fileDialog.CheckPathExists = true;
            DialogResult diaRes = fileDialog.ShowDialog();

            if (diaRes == DialogResult.OK && fileDialog.FileNames.Length > 0)
            {
                return fileDialog.FileNames;
            }

            return null;
        }

        /// <summary>
        /// Shows a folder picker rooted at the desktop without a new-folder button. Returns null on
        /// cancel or an empty selection.
        /// </summary>
        internal string GetImportPath()
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.Description = Strings.FilesImport;
            folderBrowserDialog.RootFolder = Environment.SpecialFolder.Desktop;
            folderBrowserDialog.ShowNewFolderButton = false;
            DialogResult diaRes = folderBrowserDialog.ShowDialog();

            if (diaRes == DialogResult.OK && !string.IsNullOrEmpty(folderBrowserDialog.SelectedPath))
            {
                return folderBrowserDialog.SelectedPath;
            }

            return null;
        }

        /// <summary>
        /// For each buffered file it saves to the database, then optionally writes a disk copy,
        /// then advances the progress counter.
        /// </summary>
        private void SaveEDocuments(List<FileInfoDownloadFile> listEDocumentInfos, EDocNode parentNode, string importStructurPath, string[] fileDir, SaveSpaceInfoImport saveSpaceInfo, BackgroundWorker backgroundWorker, out Feedback feedback)
        {
            feedback = null;
            int count = 0;
            foreach (FileInfoDownloadFile eDocumentInfo in listEDocumentInfos)
            {
                EDocumentInfoPath eDocumentInfoPath = new EDocumentInfoPath(eDocumentInfo, importStructurPath, fileDir[count]);
                count++;

                // SaveEDocument never throws and returns false on any failure, so one bad file
                // does not stop the loop.
                if (this.SaveEDocument(eDocumentInfo, ValnerelClearingNr, parentNode, ref eDocumentInfoPath))
                {
                    this.listImportedFileName.Add(eDocumentInfo.FileName);
                }

                // The disk copy is attempted whether or not the database save succeeded; the two
                // name lists are filled independently.
                if (saveSpaceInfo.WriteToFileSystem && EDocSave.WriteDocumentOnFileSystem(saveSpaceInfo.SaveDir, eDocumentInfoPath))
                {
                    this.listSavedFileName.Add(eDocumentInfo.FileName);
                }

                progressCount++;
                if (backgroundWorker != null)
                {
                    // The float cast avoids integer division, which would give 0 until the end.
                    // For example, 3 of 12 files gives 3 / 12 * 100 = 25.
                    var progressPercent = (int)(((float)progressCount) / progressCountTotal * 100);
                    // Values outside 0 to 100 are not reported, for instance when more files are
                    // processed than FilesCount announced.
                    if (progressPercent >= 0 && progressPercent <= 100)
                    {
                        backgroundWorker.ReportProgress(progressPercent);
                    }
                }
            }
        }

        /// <summary>
        /// Chooses a branch by case-insensitive extension and creates the package, folder, document
        /// and file records for one input file. Any exception is logged with the file name and
        /// turns into false instead of propagating.
        /// </summary>
        private bool SaveEDocument(FileInfoDownloadFile eDocumentInfo, string valnerelClearingNo, EDocNode parentNode, ref EDocumentInfoPath eDocumentInfoPath)
        {
            bool saved = false;
            FileChecker fileChecker = new FileChecker();

            try
            {
                // .tar.gz is tested first, so such a name is never handled by the later .pdf or
                // .xml checks.
                if (eDocumentInfo.FileName.ToLower().EndsWith(".tar.gz"))
                {
                    // Archive packages are always stored with clearing number "1". The
                    // valnerelClearingNo passed in is ignored for this branch.
                    valnerelClearingNo = Constants.constPostFinanceValnerelClearingNo;

                    // The archive is unpacked in memory; a null result means it could not be read
                    // and goes to the error branch below.
                    List<TargzFile> tarfiles = Targz.GetListFiles(new MemoryStream(eDocumentInfo.FileContent) { Position = 0 }, EDocCenterUtilities.DefaultEncodingFile);

                    if (tarfiles != null)
                    {
                        // Each entry stream is rewound so that later readers, such as
                        // GetPostMainFileList, start at the first byte.
                        for (int i = 0; i < tarfiles.Count; i++)
                        {
                            tarfiles[i].memoryStreamFile.Seek(0, SeekOrigin.Begin);
                        }

                        // Complete is reached only after every record for the archive has been
                        // created; an exception before that leaves the scope uncompleted.
                        using (esTransactionScope eSTransaction = new esTransactionScope())
                        {
                            // PostFinanceTarGzFileInfo saves information as properties
                            PostFinanceTarGzFileInfo fileNameInfo = new PostFinanceTarGzFileInfo(eDocumentInfo.FileName);

                            // An unrecognised file-name format is only logged; the archive is
                            // still imported.
                            if (fileNameInfo.EDocTypeOfDocument == EDocDocument.TypeOfDocument.Undefined)
                            {
                                string message = string.Format(Strings.FileNameFormatError, eDocumentInfo.FileName);
                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.EDoc, message, FileFormat.GetFileContentForLogging(eDocumentInfo.FileContent));
                            }

                            EDocNode tarGzNodes = EDocNode.CreateSubFolderNode(parentNode.NodeId.Value, EDocDocument.GetFileTypeText(EDocDocument.TypeOfFile.OnlyInfos));

                            EDocPackage ePackage = EDocPackage.Create(eDocumentInfo.FileContent, eDocumentInfo.FileName, valnerelClearingNo, fileNameInfo.DeliveryType, true, null);

                            List<TargzFile> mainfiles = new List<TargzFile>();
                            // Splits the archive entries into parsed XML info records and the main
                            // payload files returned through mainfiles.
                            List<PostFinanceXmlInfo> xmlFilesInfo = EDocSave.GetPostMainFileList(tarfiles, out mainfiles);

                            for (int i = 0; i < mainfiles.Count; i++)
                            {
                                mainfiles[i].memoryStreamFile.Seek(0, SeekOrigin.Begin);
                            }

                            // Each payload file is stored once and its id is linked to every info
                            // document. For example, 2 payloads and 3 XML infos give 2 payload
                            // file records, 3 documents and 6 payload relations.
                            Guid[] fileIdsPayloads = new Guid[mainfiles.Count];
                            int count = 0;
                            foreach (TargzFile tarfile in mainfiles)
                            {
                                EDocFile eDocPostFilePayload = EDocFile.Create(tarfile.targzFileInfo.fileName, tarfile.memoryStreamFile.ToArray(), EDocFile.TypeOfFileUsage.Payload);
                                fileIdsPayloads[count] = eDocPostFilePayload.FileId.Value;
                                count++;
                            }

                            foreach (PostFinanceXmlInfo xmlFileInfo in xmlFilesInfo)
                            {
                                string accountNr = xmlFileInfo.AccountNumber;
                                ESRFunc.DisplayFormatPK(ref accountNr);
                                // The subfolder is named with the display-formatted account
                                // number, while the account id lookup below uses the unformatted
                                // number.
                                EDocNode tarGzAccountNodes = EDocNode.CreateSubFolderNode(tarGzNodes.NodeId.Value, accountNr);

                                EDocDocument eDocDocument = EDocDocument.Create(ePackage.PackageId.Value, tarGzAccountNodes.NodeId.Value, Account.GetIDFromAccount(KindOfDB.Userdata, xmlFileInfo.AccountNumber, true, false),
                                                    xmlFileInfo.CreationDate, xmlFileInfo.DocumentType, xmlFileInfo.Language, EDocDocument.TypeOfFile.OnlyInfos, xmlFileInfo.StartDate, xmlFileInfo.EndDate, xmlFileInfo.DueDate);

                                // the xml info file belongs to the payload file filenameXml is the same as xmlFileInfo.XmlFileName
                                EDocFile eDocXmlFileInfo = EDocFile.Create(xmlFileInfo.XmlFileName, FileFormat.DefaultFileEncoding.GetBytes(xmlFileInfo.XmlFileContent), EDocFile.TypeOfFileUsage.Description);
                                EDocDocumentFile.CreateRelation(eDocDocument.DocumentId.Value, eDocXmlFileInfo.FileId.Value);

                                // add all payload files
                                foreach (Guid fileIdsPayload in fileIdsPayloads)
                                {
                                    EDocDocumentFile.CreateRelation(eDocDocument.DocumentId.Value, fileIdsPayload);
                                }

                                // Images are optional per info file; each is stored with Logo
                                // usage and linked to the same document.
                                if (xmlFileInfo.ListPicture != null)
                                {
                                    foreach (Picture picture in xmlFileInfo.ListPicture)
                                    {
                                        EDocFile eDocFileImage = EDocFile.Create(picture.FileName, picture.Image, EDocFile.TypeOfFileUsage.Logo);

                                        EDocDocumentFile.CreateRelation(eDocDocument.DocumentId.Value, eDocFileImage.FileId.Value);
                                    }
                                }
                            }

                            saved = true;
                            eSTransaction.Complete();
                        }
                    }
                    else
                    {
                        // An unreadable archive creates no records and only logs the content.
                        saved = false;
                        string message = string.Format(Strings.UnknowTarGz, eDocumentInfo.FileName);
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.EDoc, message, FileFormat.GetFileContentForLogging(eDocumentInfo.FileContent));
                    }
                }

                else if (eDocumentInfo.FileName.ToLower().EndsWith(".pdf"))
                {
                    using (esTransactionScope eSTransaction = new esTransactionScope())
                    {
                        PostFinancePDFFileInfo fileNameInfo = new PostFinancePDFFileInfo(eDocumentInfo.FileName);

                        // When the file name carries no creation date, the file system creation
                        // time of the source file is used instead. If that lookup fails, the error
                        // is logged and DateTime.MinValue stays as the date for the package and
                        // document.
                        if (fileNameInfo.CreationDate.Equals(DateTime.MinValue))
                        {
                            try
                            {
                                // The full path is rebuilt from the source directory recorded in
                                // EDocumentInfoPath, because eDocumentInfo holds only the short
                                // name.
                                DateTime creationDate = File.GetCreationTime(Path.Combine(eDocumentInfoPath.Directory, eDocumentInfo.FileName));
                                fileNameInfo.creationDate = creationDate;
                            }
                            catch
                            {
                                string message = string.Format("File.GetCreationTime {0}", eDocumentInfo.FileName);
                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.EDoc, message, FileFormat.GetFileContentForLogging(eDocumentInfo.FileContent));
                            }
                        }

                        if (fileNameInfo.EDocTypeOfDocument == EDocDocument.TypeOfDocument.Undefined)
                        {
                            string message = string.Format(Strings.FileNameFormatError, eDocumentInfo.FileName);
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.EDoc, message, FileFormat.GetFileContentForLogging(eDocumentInfo.FileContent));
                        }

                        EDocNode pdfNode = EDocNode.CreateSubFolderNode(parentNode.NodeId.Value, EDocDocument.GetFileTypeText(EDocDocument.TypeOfFile.Document));

                        EDocPackage ePackage = EDocPackage.Create(eDocumentInfo.FileContent, eDocumentInfo.FileName, valnerelClearingNo, fileNameInfo.DeliveryType, true, fileNameInfo.CreationDate);

                        // A PDF document is stored without an account, with an undefined language
                        // and without start, end or due dates.
                        EDocDocument eDocDocumentPDF = EDocDocument.Create(ePackage.PackageId.Value, pdfNode.NodeId.Value, null, fileNameInfo.CreationDate, fileNameInfo.EDocTypeOfDocument, EDocDocument.DocumentLanguage.Undefined,
                                                                            fileNameInfo.EDocTypeOfFile, null, null, null);

                        EDocFile eDocPdfFile = EDocFile.Create(eDocumentInfo.FileName, eDocumentInfo.FileContent, EDocFile.TypeOfFileUsage.Description);
                        EDocDocumentFile.CreateRelation(eDocDocumentPDF.DocumentId.Value, eDocPdfFile.FileId.Value);

                        saved = true;
                        eSTransaction.Complete();
                    }
                }

                else if (eDocumentInfo.FileName.ToLower().EndsWith(".xml") && (fileChecker.GetFileType(new MemoryStream(eDocumentInfo.FileContent)).Format == Sellaza.Welletro.Common.Constants.FileFormat.CAMT054)) //eBillXX-01User01Infos-GB 20151019_090229-001.xml
                {
                    // Reached only for .xml files whose content FileChecker recognises as
                    // CAMT.054; any other XML falls through to the unknown-file branch.
                    using (esTransactionScope eSTransaction = new esTransactionScope())
                    {
                        Camt054FileInfo xmlFileInfo = new Camt054FileInfo(eDocumentInfo.FileName, eDocumentInfo.FileContent);

                        if (xmlFileInfo.EDocTypeOfDocument == EDocDocument.TypeOfDocument.Undefined)
                        {
                            string message = string.Format(Strings.FileNameFormatError, eDocumentInfo.FileName);
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.EDoc, message, FileFormat.GetFileContentForLogging(eDocumentInfo.FileContent));
                        }

                        EDocNode xmlNodes = EDocNode.CreateSubFolderNode(parentNode.NodeId.Value, EDocDocument.GetFileTypeText(EDocDocument.TypeOfFile.OnlyInfos));

                        string accountNr = xmlFileInfo.AccountNumber;
                        ESRFunc.DisplayFormatPK(ref accountNr);
                        EDocNode xmlNodesAccountNodes = EDocNode.CreateSubFolderNode(xmlNodes.NodeId.Value, accountNr);

                        // An empty clearing number, which is what SaveEDocuments always passes, is
                        // replaced by the one read from the XML content.
                        if (String.IsNullOrEmpty(valnerelClearingNo))
                        {
                            valnerelClearingNo = xmlFileInfo.ClearingNumber;
                        }
                        EDocPackage ePackage = EDocPackage.Create(eDocumentInfo.FileContent, eDocumentInfo.FileName, valnerelClearingNo, xmlFileInfo.DeliveryType, true, xmlFileInfo.CreationDate, xmlFileInfo.MessageArtText);

                        EDocDocument eDocDocument = EDocDocument.Create(ePackage.PackageId.Value, xmlNodesAccountNodes.NodeId.Value, Account.GetIDFromAccount(KindOfDB.Userdata, xmlFileInfo.AccountNumber, true, false), xmlFileInfo.CreationDate, xmlFileInfo.EDocTypeOfDocument, xmlFileInfo.EDocumentLanguage, xmlFileInfo.EDocTypeOfFile, null, null, null);

                        EDocFile eDocXmlFileInfo = EDocFile.Create(eDocumentInfo.FileName, eDocumentInfo.FileContent, EDocFile.TypeOfFileUsage.Description);
                        EDocDocumentFile.CreateRelation(eDocDocument.DocumentId.Value, eDocXmlFileInfo.FileId.Value);

                        saved = true;
                        eSTransaction.Complete();
                    }
                }

                else
                {
                    // Files with any other extension are logged as unknown and count as not saved.
                    saved = false;
                    string message = string.Format(Strings.UnknowFileImport, eDocumentInfo.FileName);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.EDoc, message, FileFormat.GetFileContentForLogging(eDocumentInfo.FileContent));
                }
            }
            catch (Exception ex)
            {
                // The message includes the full exception and the file name; the file content is
                // added through FileFormat.GetFileContentForLogging.
                saved = false;
                string message = string.Format("Exception while saveing to DB. FileName: {1}\r\n{0}", ex.ToString(), eDocumentInfo.FileName);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.EDoc, message, FileFormat.GetFileContentForLogging(eDocumentInfo.FileContent));
            }

            return saved;
        }
    }
}
