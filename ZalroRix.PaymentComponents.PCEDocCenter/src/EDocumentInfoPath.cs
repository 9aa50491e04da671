using System.IO;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.FinancialBusinessFunctions;


namespace ZalroRix.PaymentComponents.PCEDocCenter
{
    /// <summary>
    /// Holds a download's file info together with a path; which fields are filled depends on the
    /// constructor used, and the others keep their defaults (null info, empty path and directory).
    /// </summary>
    public class EDocumentInfoPath
    {
        /// <summary>
        /// Informaiton enthält über Information von der Anfrage einer bestimmten Datei
        /// </summary>
        private FileInfoDownloadFile fileInfoDownloadFile;
        /// <summary>
        /// Informationen enthält über die Datei
        /// </summary>
        public FileInfoDownloadFile DocumentInfo
        {
            get
            {
                return this.fileInfoDownloadFile;
            }
        }

        /// <summary>
        /// E-Document Pfad
        /// </summary>
        private string documentPath = string.Empty;
        /// <summary>
        /// E-Document Pfad
        /// </summary>
        public string DocumentPath
        {
            get
            {
                return this.documentPath;
            }
        }
        
        /// <summary>
        /// Verzeichnis der Datei <see cref="DocumentPath"/>
        /// </summary>
        private string directory = string.Empty;
        /// <summary>
        /// Verzeichnis der Datei <see cref="DocumentPath"/>
        /// </summary>
        public string Directory
        {
            get
            {
                return this.directory;
            }
        }



        /// <summary>
        /// Konstruktor
        /// </summary>
        public EDocumentInfoPath(FileInfoDownloadFile fileInfoDownloadFile)
        {
            this.fileInfoDownloadFile = fileInfoDownloadFile;
        }
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="path">Pfad der Datei</param>
        public EDocumentInfoPath(string path)
        {
            // Only this constructor passes the path through DirectoryHelper.GetSavePath; the
            // others store path and directory unchanged.
            this.documentPath = DirectoryHelper.GetSavePath(path);
        }
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="path">Pfad der Datei</param>
        public EDocumentInfoPath(FileInfoDownloadFile fileInfoDownloadFile, string path)
        {
            this.fileInfoDownloadFile = fileInfoDownloadFile;
            this.documentPath = path;
        }
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="path">Pfad der Datei</param> 
        public EDocumentInfoPath(FileInfoDownloadFile fileInfoDownloadFile, string path, string directory)
        {
            this.fileInfoDownloadFile = fileInfoDownloadFile;
            this.documentPath = path;
            this.directory = directory;
        }

        public void AddPathPart(string pathPart)
        {
            // Each part is passed through GetSavePath before it is appended, so repeated calls
            // build a nested path one level at a time.
            this.documentPath = Path.Combine(this.documentPath, DirectoryHelper.GetSavePath(pathPart));
        }
    }
}
