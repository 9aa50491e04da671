namespace ZalroRix.PaymentComponents.PCEDocCenter {
    /// <summary>
    /// Carries the inputs of an account-statement import from the caller to the worker that reads
    /// the files: the clearing number, the explicit file list or the base directory, and the import
    /// objects. All fields are readonly, but the array is held by reference, so later changes to
    /// the caller's array are visible here.
    /// </summary>
    internal class EDocAccountStatementRequestBag {
        internal readonly string ValnerelClearingNo;
        internal readonly string[] PathFileNames;
        internal readonly string BaseImportPath;
        internal readonly EDocImport EDocImport;
        internal readonly SaveSpaceInfoImport SaveSpaceInfoImport;
        internal readonly EDocImportRequestBag EDocImportRequestBag;

        internal EDocAccountStatementRequestBag(string valnerelClearingNo, string[] pathFileNames, string baseImportPath, EDocImport eDocImport, SaveSpaceInfoImport saveSpaceInfoImport, EDocImportRequestBag eDocImportRequestBag) {
            ValnerelClearingNo = valnerelClearingNo;
            PathFileNames = pathFileNames;
            BaseImportPath = baseImportPath;
            EDocImport = eDocImport;
            SaveSpaceInfoImport = saveSpaceInfoImport;
            EDocImportRequestBag = eDocImportRequestBag;
        }
    }
}

namespace ZalroRix.PaymentComponents.PCEDocCenter {
    internal class EDocAccountStatements {
        /// <summary>
        /// Wraps the single file's bytes in a one-element list because the converter takes a list
        /// of file contents. The converter's out document is returned whatever the outcome. A
        /// failed conversion is only logged with the converter's user message, so the caller's null
        /// check alone decides whether anything is kept.
        /// </summary>
        private static System.Xml.XmlDocument GetAccountStatements(string pathFileName, byte[] fileContent) {
            System.Xml.XmlDocument xmlDoc = null;

            System.Collections.Generic.List<byte[]> contentOfFiles = new System.Collections.Generic.List<byte[]>();
            contentOfFiles.Add(fileContent);

            string userErrorMessage = null;
            if (!new ZalroRix.Utilities.AccountStatements.AccountStatements().ExecuteDataConversion(contentOfFiles, out xmlDoc, out userErrorMessage))
            {
                string logMessage = string.Format("Could not convert \"{0}\"", pathFileName);
                string exceptionMessage = userErrorMessage;
                ZalroRix.Shared.Core.Log.LogManager.Instance.WriteLogMsg(ZalroRix.Shared.Core.Log.LogManager.LogLevel.Error,
                                                                         ZalroRix.Shared.Core.Log.LogManager.LogType.File,
                                                                         logMessage,
                                                                         exceptionMessage);
            }
            return xmlDoc;
        }

        /// <summary>
        /// Scans the directory and every subdirectory for all files and passes the paths to the
        /// array overload, which filters them by name. A null or empty path skips the scan and
        /// returns null. A missing directory makes GetFiles throw, and that exception is not caught
        /// here.
        /// </summary>
        internal static System.Collections.Generic.List<System.Xml.XmlDocument> GetListAccountStatements(string baseImportPath, System.ComponentModel.BackgroundWorker backgroundWorker) {
            System.Collections.Generic.List<System.Xml.XmlDocument> listAccountStatements = null;
            if (!string.IsNullOrEmpty(baseImportPath)) {
                listAccountStatements = GetListAccountStatements(System.IO.Directory.GetFiles(baseImportPath,
                                                                                     "*.*",
                                                                                     System.IO.SearchOption.AllDirectories),
                                                                 backgroundWorker);
            }
            return listAccountStatements;
        }

        /// <summary>
        /// Returns null rather than an empty list when no file yields a document, including a null
        /// input array, so callers must test for null. The list is created lazily on the first
        /// document. A read or conversion failure for one file is logged and the loop goes on with
        /// the next file.
        /// </summary>
        internal static System.Collections.Generic.List<System.Xml.XmlDocument> GetListAccountStatements(string[] pathFileNames, System.ComponentModel.BackgroundWorker backgroundWorker) {
            System.Collections.Generic.List<System.Xml.XmlDocument> listAccountStatements = null;

            if (pathFileNames != null) {
                int i = 0;
                foreach (string pathFileName in pathFileNames)
                {
                    // Files that fail the name test are skipped but still counted below, so
                    // progress reaches 100 percent even when most files are ignored.
                    if (IsTarGzWithAccountStatements(pathFileName))
                    {
                        try
                        {
                            byte[] fileContent = System.IO.File.ReadAllBytes(pathFileName);
                            System.Xml.XmlDocument xmlDoc = GetAccountStatements(pathFileName, fileContent);
                            if (xmlDoc != null)
                            {
                                if (listAccountStatements == null)
                                    listAccountStatements = new System.Collections.Generic.List<System.Xml.XmlDocument>();

                                listAccountStatements.Add(xmlDoc);
                            }
                        }
                        catch (System.Exception ex)
                        {
                            // Attaches the path to the exception's data before logging, so the log
                            // entry names the file that failed.
                            ZalroRix.Shared.Core.Exceptions.AddData(ex, "pathFileName", pathFileName);
                            string logMessage = string.Format("Could not read file \"{0}\"",
                                                              pathFileName);
                            ZalroRix.Shared.Core.Log.LogManager.Instance.WriteLogMsg(ZalroRix.Shared.Core.Log.LogManager.LogLevel.Error,
                                                                                     ZalroRix.Shared.Core.Log.LogManager.LogType.File,
                                                                                     logMessage,
                                                                                     ex);
                        }
                    }
                    // The counter runs for every path, matched or not. For 3 paths, after the
                    // second one i is 2 and the percent is (2 / 3) * 100 = 66.
                    i++;
                    if (backgroundWorker != null) {
                        // The float casts keep the division from truncating to 0 before the
                        // multiplication. The range check below keeps ReportProgress from
                        // receiving a value outside 0 to 100.
                        int percent = (int)(((float)i / (float)pathFileNames.Length) * 100);
                        if (percent >= 0 && percent <= 100) {
                            backgroundWorker.ReportProgress(percent);
                        }
                    }
                }
            }
            return listAccountStatements;
        }

        /// <summary>
        /// Fires one import event per non-null document, each wrapped in a response bag marked OK
        /// and carrying the XML. A null list does nothing, so the null result of
        /// GetListAccountStatements can be passed in directly.
        /// </summary>
        internal static void SaveAccountStatements(string valnerelClearingNo, System.Collections.Generic.List<System.Xml.XmlDocument> listAccountStatements, System.IntPtr windowHandle) {
            if (listAccountStatements != null) {
                foreach (System.Xml.XmlDocument xmlDoc in listAccountStatements)
                {
                    if (xmlDoc != null)
                    {
                        ZalroRix.Shared.FinancialBusinessFunctions.CommonResponseBag commonResponseBag = new ZalroRix.Shared.FinancialBusinessFunctions.CommonResponseBag(null);
                        commonResponseBag.BankGatewayResponse = ZalroRix.Shared.FinancialBusinessFunctions.BankGatewayResponse.OK;
                        commonResponseBag.XmlData = xmlDoc;
                        ZalroRix.Shared.Core.EventCenter.FireImportXmlAccountStatements(commonResponseBag, valnerelClearingNo, windowHandle, false);
                    }
                }
            }
        }

        /// <summary>
        /// Matches when the lowercased path ends in ".tar.gz" and the bare file name starts with
        /// "as". For example, "C:\in\ASdaily.TAR.GZ" matches, but "C:\in\statement.tar.gz" does
        /// not. The path must not be null, because ToLower is called on it outside any try block.
        /// </summary>
        private static bool IsTarGzWithAccountStatements(string pathFileName) {
            bool result = false;
            string tmpPathFileName = pathFileName.ToLower();
            if (tmpPathFileName.EndsWith(".tar.gz") &&
                System.IO.Path.GetFileName(tmpPathFileName).StartsWith("as")) {
                result = true;
            }
            return result;
        }
    }
}

namespace ZalroRix.PaymentComponents.PCEDocCenter {
    public class BaseFileInfo {
        private string fileName = string.Empty;
        public string FileName { get { return fileName; } }
        /// <summary>
        /// Stores the name first, so that the extension check can read it. When the name does not
        /// end with the extension, the exception thrown below is caught at once and only its
        /// message goes to the trace, so the object is always built even for a wrong extension.
        /// </summary>
        public BaseFileInfo(string fileName, string extintion) {
            this.fileName = fileName;
            try {
                if (!FileHasExtincion(extintion))
                    throw new System.Exception();
            }
            catch (System.Exception ex) {
                System.Diagnostics.Trace.Write(ex.Message + "\n", "Error");
            }
        }

        private bool FileHasExtincion(string extintion) {
            // Only the file name is lowercased before the ordinal comparison, so the extension
            // argument must be given in lowercase. A ".pdf" argument matches "Report.PDF", but
            // ".PDF" would match nothing. A null name gives false.
            return fileName != null && fileName.ToLower().EndsWith(extintion, System.StringComparison.Ordinal);
        }
    }
}

namespace ZalroRix.PaymentComponents.PCEDocCenter {
    /// <summary>
    /// Returns the request's data together with the statements read from disk.
    /// ListAccountStatements may be null when no file was converted.
    /// </summary>
    internal class EDocAccountStatementsResponseBag {
        internal readonly string ValnerelClearingNo;
        internal readonly string[] PathFileNames;
        internal readonly string BaseImportPath;
        internal readonly EDocImport EDocImport;
        internal readonly SaveSpaceInfoImport SaveSpaceInfoImport;
        internal readonly System.Collections.Generic.List<System.Xml.XmlDocument> ListAccountStatements;
        private EDocImportRequestBag EDocImportRequestBag;

        internal EDocAccountStatementsResponseBag(string valnerelClearingNo, string[] pathFileNames, string baseImportPath, EDocImport eDocImport, SaveSpaceInfoImport saveSpaceInfoImport, System.Collections.Generic.List<System.Xml.XmlDocument> listAccountStatements, EDocImportRequestBag eDocImportRequestBag) {
            ValnerelClearingNo = valnerelClearingNo;
            PathFileNames = pathFileNames;
            BaseImportPath = baseImportPath;
            EDocImport = eDocImport;
            SaveSpaceInfoImport = saveSpaceInfoImport;
            ListAccountStatements = listAccountStatements;
            EDocImportRequestBag = eDocImportRequestBag;
        }
    }
}

namespace ZalroRix.PaymentComponents.PCEDocCenter {
    /// <summary>
    /// Holds what a download step needs: the gateway response, the clearing number, whether to show
    /// a message, the chosen save space and the window that owns any dialog.
    /// </summary>
    internal class EDocDownloadRequestBag {
        internal readonly ZalroRix.Shared.FinancialBusinessFunctions.CommonResponseBag CommonResponseBag;
        internal readonly string ValnerelClearingNo;
        internal readonly bool ShowMessage;
        internal readonly SaveSpaceInfoDownload SaveSpaceInfoDownload;
        internal readonly System.Windows.Forms.IWin32Window ParentWindow;
        internal EDocDownloadRequestBag(ZalroRix.Shared.FinancialBusinessFunctions.CommonResponseBag commonResponseBag, string valnerelClearingNo, bool showMessage, SaveSpaceInfoDownload saveSpaceInfoDownload, System.Windows.Forms.IWin32Window parentWindow) {
            CommonResponseBag = commonResponseBag;
            ValnerelClearingNo = valnerelClearingNo;
            ShowMessage = showMessage;
            SaveSpaceInfoDownload = saveSpaceInfoDownload;
            ParentWindow = parentWindow;
        }
    }
}

namespace ZalroRix.PaymentComponents.PCEDocCenter {
    /// <summary>
    /// Groups an export with its packages and the target base path. The list is held by reference,
    /// so packages added to it later are seen through this bag.
    /// </summary>
    internal class EDocExportRequestBag {
        public readonly EDocExport EDocExport;
        public readonly System.Collections.Generic.List<EDocExportPackage> ListEDocExportPackage;
        public readonly string BaseExportPath;
        internal EDocExportRequestBag(EDocExport eDocExport, System.Collections.Generic.List<EDocExportPackage> listEDocExportPackage, string baseExportPath) {
            EDocExport = eDocExport;
            ListEDocExportPackage = listEDocExportPackage;
            BaseExportPath = baseExportPath;
        }
    }
}

namespace ZalroRix.PaymentComponents.PCEDocCenter {
    /// <summary>
    /// Pairs an import format with the extension text that goes into a file-open dialog filter.
    /// </summary>
    internal class EDocImportFormat {
        internal readonly EDocImportFormat.ImportFormatType ImportFormat;
        internal readonly string Extension;
        internal enum ImportFormatType {
            Undefined,
            Pdf,
            TarGz
        }

        /// <summary>
        /// The parameter named exportFormat is stored as the import format. Extension is used
        /// verbatim as both the shown pattern text and the filter pattern.
        /// </summary>
        internal EDocImportFormat(EDocImportFormat.ImportFormatType exportFormat, string filterExtension) {
            ImportFormat = exportFormat;
            Extension = filterExtension;
        }

        /// <summary>
        /// With several formats, it builds one combined entry: the texts joined by "/" and the
        /// extensions by "; ", with the trailing separators trimmed. For example, texts A and B
        /// with "*.pdf" and "*.tar.gz" give "A/B (*.pdf; *.tar.gz) | *.pdf; *.tar.gz". One format
        /// gives "A (*.pdf) | *.pdf", an empty list gives null, and a null list throws.
        /// </summary>
        internal static string GetFileOpenDialogFilters(System.Collections.Generic.List<EDocImportFormat> eDocImportFormatFilters) {
            if (eDocImportFormatFilters.Count > 1) {
                System.Text.StringBuilder filterText = new System.Text.StringBuilder();
                System.Text.StringBuilder filterExtension = new System.Text.StringBuilder();
                foreach (EDocImportFormat item in eDocImportFormatFilters)
                {
                    // A format with no text gives null, and appending null adds nothing, so that
                    // entry contributes only its "/" separator, which the trim removes when it is
                    // last.
                    filterText.Append(item.GetFilterText()).Append("/");
                    filterExtension.Append(item.Extension).Append("; ");
                }

                string aggregatedFilterText = filterText.ToString().TrimEnd(new char[] { '/' });
                string aggregatedFilterExtension = filterExtension.ToString().TrimEnd(new char[] { ';', ' ' });

                return string.Format("{0} ({1}) | {2}", aggregatedFilterText, aggregatedFilterExtension, aggregatedFilterExtension);
            }
            else if (eDocImportFormatFilters.Count == 1) {
                return string.Format("{0} ({1}) | {1}", eDocImportFormatFilters[0].GetFilterText(), eDocImportFormatFilters[0].Extension);
            }
            else
                return null;
        }

        /// <summary>
        /// Maps the format to its localized filter text. Undefined falls through the switch and
        /// yields null.
        /// </summary>
        private string GetFilterText() {
            string result = null;
            switch (ImportFormat)
            {
                case EDocImportFormat.ImportFormatType.Pdf:
                    result = Strings.SaveFileDialogFilterPdf;
                    break;
                case EDocImportFormat.ImportFormatType.TarGz:
                    result = Strings.SaveFileDialogFilterTarGz;
                    break;
            }
            return result;
        }
    }
}

namespace ZalroRix.PaymentComponents.PCEDocCenter {

    /// <summary>
    /// Collects the distinct package ids that are to be exported under one node path.
    /// </summary>
    internal class EDocExportPackage {
        private System.Collections.Generic.List<System.Guid> listPackageIds;
        private readonly string nodePath;

        internal EDocExportPackage(string nodePath) {
            this.nodePath = nodePath;
        }

        /// <summary>
        /// The list is created on the first call, so ListPackageIds stays null until an id has been
        /// added. Later calls append only ids that are not already present, so adding the same Guid
        /// twice keeps one entry. Contains is a linear scan, so each add costs time proportional to
        /// the number of ids held.
        /// </summary>
        internal void AddPackageId(System.Guid packageId) {
            if (listPackageIds == null) {
                listPackageIds = new System.Collections.Generic.List<System.Guid>();
                listPackageIds.Add(packageId);
            }
            else {
                if (!listPackageIds.Contains(packageId)) {
                    listPackageIds.Add(packageId);
                }
            }
        }

        internal System.Collections.Generic.List<System.Guid> ListPackageIds { get { return listPackageIds; } }
        internal string NodePath { get { return nodePath; } }
    }
}

namespace ZalroRix.PaymentComponents.PCEDocCenter {
    /// <summary>
    /// Describes an import either from an explicit file list or from a directory tree. ImportFrom
    /// records which constructor built the bag.
    /// </summary>
    internal class EDocImportRequestBag {
        internal readonly EDocImport EDocImport;
        internal readonly string[] PathFileNames;
        internal readonly EDocImportRequestBag.From ImportFrom;
        internal readonly int FilesCount;
        internal readonly SaveSpaceInfoImport SaveSpaceInfoImport;
        internal readonly string BaseImportPath = string.Empty;

        internal enum From {
            Directory,
            Files
        }

        /// <summary>
        /// BaseImportPath is taken from the directory of the first file only. An empty array leaves
        /// BaseImportPath empty and FilesCount at 0, and a null array throws on Length.
        /// </summary>
        internal EDocImportRequestBag(EDocImport eDocImport, string[] files, SaveSpaceInfoImport saveSpaceInfoImport) {
            ImportFrom = EDocImportRequestBag.From.Files;
            EDocImport = eDocImport;
            PathFileNames = files;
            SaveSpaceInfoImport = saveSpaceInfoImport;
            if (files.Length >= 1) {
                BaseImportPath = System.IO.Path.GetDirectoryName(files[0]);
                FilesCount = files.Length;
            }
        }

        /// <summary>
        /// Counts files with the same recursive all-files search that GetListAccountStatements
        /// uses, so FilesCount equals the number of paths that will be iterated, as long as the
        /// directory does not change in between. Every file is counted, not only the ones that pass
        /// the name filter.
        /// </summary>
        internal EDocImportRequestBag(EDocImport eDocImport, string baseImportPath, SaveSpaceInfoImport saveSpaceInfoImport) {
            ImportFrom = EDocImportRequestBag.From.Directory;
            EDocImport = eDocImport;
            BaseImportPath = baseImportPath;
            SaveSpaceInfoImport = saveSpaceInfoImport;
            FilesCount = System.IO.Directory.GetFiles(baseImportPath, "*.*", System.IO.SearchOption.AllDirectories).Length;
        }
    }
}

namespace ZalroRix.PaymentComponents.PCEDocCenter {

    /// <summary>
    /// Holds the text and display options of a message that is shown to the user after an
    /// operation.
    /// </summary>
    internal class Feedback {
        private string messageText;
        private string caption;
        private System.Windows.Forms.MessageBoxButtons messageBoxButtons;
        private System.Windows.Forms.MessageBoxIcon messageBoxIcon = System.Windows.Forms.MessageBoxIcon.Error;

        internal Feedback(string messageText, string caption, System.Windows.Forms.MessageBoxButtons messageBoxButtons, System.Windows.Forms.MessageBoxIcon messageBoxIcon) {
            this.messageText = messageText;
            this.caption = caption;
            this.messageBoxButtons = messageBoxButtons;
            this.messageBoxIcon = messageBoxIcon;
        }

        /// <summary>
        /// Wraps the native handle, so the message box can take a window known only as an IntPtr as
        /// its owner and stay modal to it.
        /// </summary>
        internal void Show(System.IntPtr windowHandle) {
            System.Windows.Forms.MessageBox.Show(new ZalroRix.Shared.Core.WindowWrapper(windowHandle),
                                                 messageText,
                                                 Strings.FilesExport,
                                                 System.Windows.Forms.MessageBoxButtons.OK,
                                                 System.Windows.Forms.MessageBoxIcon.Information);
        }        

        internal string MessageText { get { return messageText; } }
    }
}

namespace ZalroRix.PaymentComponents.PCEDocCenter {
    /// <summary>
    /// Adds batch printing to the browser. When isPrintActivated is set, each finished document is
    /// printed and then the next queued URL is loaded, whose completion prints again.
    /// </summary>
    public class ExtendedWebBrowser : System.Windows.Forms.WebBrowser {
        public bool isPrintActivated;
        /// <summary>
        /// URLs waiting to be printed, consumed from the front in the order they were added.
        /// </summary>
        public System.Collections.Generic.List<string> urls;
        private readonly EDocCenterView eDocCenterView;
        public ExtendedWebBrowser(EDocCenterView parent) {
            eDocCenterView = parent;
            isPrintActivated = false;
            DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(ExtendedWebBrowser_DocumentCompleted);
            urls = new System.Collections.Generic.List<string>(0);
        }

        /// <summary>
        /// Navigating to the next URL before it is removed is safe, because the completion event
        /// for that page arrives later. The chain stops when the list is empty. isPrintActivated is
        /// not reset here and stays true for later navigations.
        /// </summary>
        private void ExtendedWebBrowser_DocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e) {
            if (isPrintActivated) {
                Print();
                if (urls.Count > 0) {
                    Navigate(urls[0]);
                    urls.RemoveAt(0);
                }
            }
        }
    }
}

namespace ZalroRix.PaymentComponents.PCEDocCenter {
    /// <summary>
    /// Describes an imported PDF file as a document of type Document, dated today, with the subject
    /// text as its description.
    /// </summary>
    public class FinnovaPDFFileInfo : BaseFileInfo, IBaseFileInfo {
        private const string EXTENSION = ".pdf";
        private ZalroRix.Shared.DAL.DalUserData.EDocPackage.TypeOfDelivery deliveryType;
        private ZalroRix.Shared.DAL.DalUserData.EDocDocument.TypeOfDocument eDocTypeOfDocument;
        private string messageArtText = string.Empty;
        /// <summary>
        /// Public and writable, so callers can override the date that the constructor sets.
        /// </summary>
        public System.DateTime creationDate = System.DateTime.MinValue;
        private ZalroRix.Shared.DAL.DalUserData.EDocDocument.TypeOfFile eDocTypeOfFile = ZalroRix.Shared.DAL.DalUserData.EDocDocument.TypeOfFile.Pdf;
        private string descr = string.Empty;

        public string Extension { get { return EXTENSION; } }
        public ZalroRix.Shared.DAL.DalUserData.EDocDocument.TypeOfDocument EDocTypeOfDocument {
            get {
                return eDocTypeOfDocument;
            }
        }
        public ZalroRix.Shared.DAL.DalUserData.EDocDocument.TypeOfFile EDocTypeOfFile { get { return eDocTypeOfFile; } }
        public System.DateTime CreationDate { get { return creationDate; } }
        public string MessageArtText { get { return messageArtText; } }

        /// <summary>
        /// The base constructor checks the name against ".pdf" and only traces a mismatch.
        /// CreationDate gets today's date with a time of midnight.
        /// </summary>
        public FinnovaPDFFileInfo(string fileName, string Betreff) : base(fileName, ".pdf")  {
            creationDate = System.DateTime.Today;
            eDocTypeOfDocument = ZalroRix.Shared.DAL.DalUserData.EDocDocument.TypeOfDocument.Document;
            descr = Betreff;
        }

        public ZalroRix.Shared.DAL.DalUserData.EDocPackage.TypeOfDelivery DeliveryType { get { return deliveryType; } }
        private string MessageTyp {
            set {
                eDocTypeOfDocument = ZalroRix.Shared.DAL.DalUserData.EDocDocument.TypeOfDocument.Document;
                messageArtText = ZalroRix.Shared.DAL.DalUserData.EDocDocument.GetDocumentTypeText(EDocTypeOfDocument);
            }
        }
        public string Description { get { return descr; } }
    }
}

namespace ZalroRix.PaymentComponents.PCEDocCenter {
    /// <summary>
    /// Adds no behaviour of its own. It exists so the download path has its own save-space type,
    /// and its parameterless constructor reaches the feature constructor with forceSelection false.
    /// </summary>
    public class SaveSpaceInfoDownload : SaveSpaceInfoFeature {
        public SaveSpaceInfoDownload() : base() {
        }

        public SaveSpaceInfoDownload(bool forceSelection) : base(forceSelection) {
        }
    }
}

namespace ZalroRix.PaymentComponents.PCEDocCenter {
    /// <summary>
    /// Asks the user where to store documents, but only while the feature is enabled and the
    /// profile flag is still true. The flag defaults to true when it is unset, so the first use
    /// prompts.
    /// </summary>
    public class SaveSpaceInfoFeature : SaveSpaceInfo {
        /// <summary>
        /// True only when the dialog was shown and not confirmed. When no dialog appears it stays
        /// false, and WriteToFileSystem and SaveDir keep whatever the base class sets.
        /// </summary>
        internal readonly bool SaveSpaceCancledByUser;

        public SaveSpaceInfoFeature() : this(false)
        {
            
        }

        public SaveSpaceInfoFeature(bool forceSelection) {

            if (ZalroRix.Shared.Core.UserContext.Instance.IsEnabled(ZalroRix.Shared.Core.Feature.EDocCenter) &&
                ZalroRix.Shared.DAL.DalUserData.Settings.GetProfileBool("CCEDocCenter", "UserMustChooseSaveSpaceType", true))
            {
                ZalroRix.PaymentComponents.PCEDocCenter.Forms.DlgEDocStorageFolder
                    dlgStorageFolder = new ZalroRix.PaymentComponents.PCEDocCenter.Forms.DlgEDocStorageFolder(forceSelection);

                // On OK the choice is saved and the prompt flag is cleared, so later constructions
                // skip the dialog and rely on the stored setting.
                if (dlgStorageFolder.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    ZalroRix.Shared.DAL.DalUserData.Settings.WriteProfileBool("CCEDocCenter", "UserMustChooseSaveSpaceType", false);
                    if (dlgStorageFolder.SaveOnlyInDB){
                        // A SaveSpaceType of 0 stands for database-only storage. A value of 1,
                        // below, means file-system storage, with SaveDir stored next to it.
                        ZalroRix.Shared.DAL.DalUserData.Settings.WriteProfileInt("CCEDocCenter", "SaveSpaceType", 0);
                        WriteToFileSystem = false;
                    } else  {
                        ZalroRix.Shared.DAL.DalUserData.Settings.WriteProfileInt("CCEDocCenter", "SaveSpaceType", 1);
                        ZalroRix.Shared.DAL.DalUserData.Settings.WriteProfileString("CCEDocCenter", "SaveDir", dlgStorageFolder.StorageFolder);
                        WriteToFileSystem = true;
                        SaveDir = dlgStorageFolder.StorageFolder;
                    }
                    SaveSpaceCancledByUser = false;
                    // Returning here keeps the line below from overwriting the false that was just
                    // assigned with true.
                    return;
                }
                SaveSpaceCancledByUser = true;
            }
        }
    }
}

namespace ZalroRix.PaymentComponents.PCEDocCenter {
    /// <summary>
    /// Holds the document ids of the last copy or cut in memory and applies them to a target node
    /// on paste.
    /// </summary>
    internal class Clipboard {
        private System.Guid[] documentIdsOfLastAction;
        private Clipboard.Action lastAction;

        internal Clipboard() {
        }

        /// <summary>
        /// Stores the caller's array reference rather than a copy, so changes the caller makes to
        /// the array before pasting change what is pasted.
        /// </summary>
        internal void Copy(System.Guid[] documentIds) {
            documentIdsOfLastAction = documentIds;
            lastAction = Clipboard.Action.Copy;
        }

        internal void Cut(System.Guid[] documentIds) {
            documentIdsOfLastAction = documentIds;
            lastAction = Clipboard.Action.Cut;
        }

        /// <summary>
        /// A copy can be pasted again and again, because its ids are kept. A cut is applied once,
        /// because GetLastAction clears it as it reads. Returns false only when nothing is pending.
        /// </summary>
        internal bool Paste(System.Guid newNodeId) {
            bool result = false;
            System.Guid[] documentIds = null;
            switch (GetLastAction(out documentIds)) {
                case Clipboard.Action.Copy:
                    ZalroRix.Shared.DAL.DalUserData.EDocDocument.CopyEDocDocument(documentIds, newNodeId);
                    result = true;
                    break;
                case Clipboard.Action.Cut:
                    ZalroRix.Shared.DAL.DalUserData.EDocDocument.MoveEDocDocument(documentIds, newNodeId);
                    result = true;
                    break;
                case Clipboard.Action.NoAction:
                    break;
            }           
            return result;
        }

        /// <summary>
        /// Both conditions are needed: a Copy or Cut of a null array leaves the action set while no
        /// ids are present.
        /// </summary>
        internal bool IsPasteAvailable() {
            return lastAction != Action.NoAction && documentIdsOfLastAction != null;
        }

        /// <summary>
        /// Reading a Cut resets the state to NoAction, which makes the move one-shot. A Copy is
        /// returned without being cleared.
        /// </summary>
        private Clipboard.Action GetLastAction(out System.Guid[] documentIds) {
            Clipboard.Action result;
            result = this.lastAction;
            if (this.lastAction != Action.NoAction) {
                documentIds = this.documentIdsOfLastAction;
                if (this.lastAction == Action.Cut) {
                    this.lastAction = Action.NoAction;
                    this.documentIdsOfLastAction = null;
                }
            } else {
                documentIds = null;
            }
            return result;
        }

        public enum Action {
            NoAction,
            Copy,
            Cut
        }
    }
}

namespace ZalroRix.PaymentComponents.PCEDocCenter {
    internal class EDocAction {
        /// <summary>
        /// Removes the documents of an account. When the count returned for this account is 1, the
        /// whole node for the clearing number is deleted. Otherwise only this account's node under
        /// it is removed. In both cases the account id is stripped from documents afterwards.
        /// </summary>
        internal static void DeleteEDocuments(string valnerelClearingNo, System.Guid accountId) {
            // Disposing at the end of the using block restores the cursor, even when a DAL call
            // throws.
            using (ZalroRix.Shared.Core.ShowWaitCursor busy = new ZalroRix.Shared.Core.ShowWaitCursor(System.Windows.Forms.Form.ActiveForm)) {

                if (ZalroRix.Shared.DAL.DalUserData.Account.GetCountAccountsWithSameBc(
                        ZalroRix.Shared.Core.KindOfDB.UserData,
                        accountId) == 1) {
                    ZalroRix.Shared.DAL.DalUserData.EDocNode eDocNodeForValnerelClearingNo =
                        ZalroRix.Shared.DAL.DalUserData.EDocNode.GetNodeByValnerelClearingNo(valnerelClearingNo);

                    // When no node exists for the clearing number, there is nothing to delete, and
                    // only the id removal below runs.
                    if (eDocNodeForValnerelClearingNo != null) {
                        int documentCount = 0;
                        ZalroRix.Shared.DAL.DalUserData.EDocNode.DeleteNode((System.Guid)eDocNodeForValnerelClearingNo.NodeId,
                                                                            out documentCount,
                                                                            true);
                    }
                } else {
                    ZalroRix.Shared.DAL.DalUserData.EDocNode.DeleteAccountNode(valnerelClearingNo, accountId);
                }
                ZalroRix.Shared.DAL.DalUserData.EDocDocument.RemoveAccountIds(accountId);
            }
        }
    }
}

namespace ZalroRix.PaymentComponents.PCEDocCenter {
    /// <summary>
    /// Plugs the document center into the host's navigation bar. It creates the button, the view
    /// and the navigation control, and exposes them through the component interface.
    /// </summary>
    public class EDocCenterButton : ZalroRix.Shared.Core.IPaymentComponent, System.IDisposable {
        private ZalroRix.Shared.GUI.Controls.NavigationPane.NavigateBarButton btn;
        private EDocCenterNavigation ctlNavigation;
        private EDocCenterView ctlView;

        public event ZalroRix.Shared.Core.PaymentComponentSignalHandler PaymentComponentSignalHandler;
        /// <summary>
        /// Copies the delegate to a local first, so a handler that unsubscribes between the null
        /// check and the call cannot cause a null invocation.
        /// </summary>
        protected virtual void OnPaymentComponentSignal(ZalroRix.Shared.Core.PaymentComponentSignalType signal, object param) { var handler = PaymentComponentSignalHandler; if (handler != null) handler(signal, param); }

        public EDocCenterButton(ZalroRix.Shared.GUI.Controls.NavigationPane.NavigateBar mainBar) {
            // init navigation button
            btn = new ZalroRix.Shared.GUI.Controls.NavigationPane.NavigateBarButton(Strings.EDokumentCenter);
            // The key is also used as the control name. GetNavigateButtonKey returns it, so
            // changing it changes how the host identifies this component.
            btn.Key = "EDOCCENTER";
            btn.Name = btn.Key;
            btn.Cursor = System.Windows.Forms.Cursors.Hand;
            btn.Dock = System.Windows.Forms.DockStyle.Bottom;
            btn.IsSelected = false;
            btn.IsShowCaptionDescription = true;
            btn.IsShowCollapseScreenCaption = false;
            btn.Image = ZalroRix.Shared.Core.Images.edokument_center_24x24;
            btn.MouseOverImage = ZalroRix.Shared.Core.Images.edokument_center_24x24;
            btn.SelectedImage = ZalroRix.Shared.Core.Images.edokument_center_24x24;
            btn.CaptionDescription = Strings.Filtereinstellungen;
            btn.ToolTipText = Strings.EDokToolTip;

            // The view is created first, because the navigation control is given the view in its
            // constructor. The navigation control becomes the panel shown when the button is
            // selected.
            ctlView = new EDocCenterView();
            ctlNavigation = new EDocCenterNavigation(ctlView);
            btn.RelatedControl = ctlNavigation;
        }

        public object GetNavigateButton() {
            return btn;
        }

        public string GetCaption() {
            return btn.Caption;
        }

        public string GetCaptionDescription() {
            return btn.CaptionDescription;
        }

        public string GetMenuCaption() {
            return btn.Caption;
        }

        public string GetNavigateButtonKey() {
            return btn.Key;
        }

        public string GetNavigateButtonToolTipText() {
            return btn.ToolTipText;
        }

        public System.Drawing.Bitmap GetNavigateButtonImage() {
            // The casts assume the images assigned in the constructor are bitmaps. Assigning
            // another Image type would make these getters throw.
            return (System.Drawing.Bitmap)btn.Image;
        }

        public System.Drawing.Bitmap GetNavigateButtonMouseOverImage() {
            return (System.Drawing.Bitmap)btn.MouseOverImage;
        }

        public System.Drawing.Bitmap GetNavigateButtonSelectedImage() {
            return (System.Drawing.Bitmap)btn.SelectedImage;
        }

        public System.Windows.Forms.UserControl GetNavigatePanel() {
            return (System.Windows.Forms.UserControl)ctlNavigation;
        }

        public System.Windows.Forms.UserControl GetViewPanel() {
            return ctlView as System.Windows.Forms.UserControl;
        }

        public System.Windows.Forms.ToolStrip GetToolStrip() {
            return ctlView.toolStripEDC;
        }

        public System.Windows.Forms.StatusStrip GetStatusStrip() {
            return ctlView.statusStripEDC;
        }

        public int GetMenuStripItemCount() {
            return ctlView.menuEDC.Items.Count;
        }

        /// <summary>
        /// Only the upper bound is checked, so an index at or past the end gives null, while a
        /// negative index throws. Items that are not menu items, such as separators, also give null
        /// through the as cast.
        /// </summary>
        public System.Windows.Forms.ToolStripMenuItem GetMenuStripItem(int index) {
            if (index < ctlView.menuEDC.Items.Count) {
                return ctlView.menuEDC.Items[index] as System.Windows.Forms.ToolStripMenuItem;
            }
            return null;
        }

        public EDocCenterView EDocCenterView { get { return ctlView; } }

        public void ReloadComponent() {
           ctlNavigation.ReloadComponent();
        }

        public void PaintComponent() {
        }

        /// <summary>
        /// Takes the view's strips out of the host panel without disposing them, so they can be
        /// added again later.
        /// </summary>
        public void RemoveAllToolStrips(System.Windows.Forms.ToolStripPanel panel) {
            panel.Controls.Remove(ctlView.toolStripEDC);
            panel.Controls.Remove(ctlView.statusStripEDC);
        }

        /// <summary>
        /// Appends the item at the end of the view's menu, after any items already there, and not
        /// at its earlier position.
        /// </summary>
        public void RestoreMenuItem(System.Windows.Forms.ToolStripItem item) {
            ctlView.menuEDC.Items.Add(item);
        }

        public void Activate() {
        }

        public void Dispose() {
            ZalroRix.Shared.Core.PaymentComponentHelper.DefaultDisposePCComponent(this);
        }

        /// <summary>
        /// Saves the tree's node states before the application closes, unless the navigation
        /// control is already gone, and always returns true.
        /// </summary>
        public bool ApplicationCloseSignal() {
            if(ctlNavigation != null && !ctlNavigation.IsDisposed)
                ctlNavigation.SaveTreeNodeStates(true);

            return true;
        }

        /// <summary>
        /// Returns 0 for every command.
        /// </summary>
        public int ProcessCommand(ZalroRix.Shared.Core.PaymentComponentCommandType cmd) {
            return 0;
        }

        /// <summary>
        /// Runs once, before the first instance is created or a static member is used, to set up
        /// assembly evidence for the app domain.
        /// </summary>
        static EDocCenterButton() { ZalroRix.Shared.Core.AssemblyFactory.Instance.AssureAssemblyEvidenceForAppDomainFromCallingMethod(); }
    }
}
