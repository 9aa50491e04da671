/*
 * Shapes for file transfers. DxFile is one name plus its text content. DxFileResponse groups
 * several with a separate count that is not tied to the list. FileListEntry describes one listed
 * file, with every field, including date and size, kept as a string.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login;
using System.Collections.Generic;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Files
{
    public class DxFile
    {
        public string Filename { get; set; }

        public string FileContent { get; set; }
    }

    public class DxFileResponse
    {
		public int NumberOfFiles { get; set; }
        public List<DxFile> DxFiles { get; set; }
    }

    public class FileListEntry
    {
        public string AccountNumber { get; set; }
        public string Filename { get; set; }
        public string FileStatus { get; set; }
        public string Date { get; set; }
        public string Size { get; set; }

        public string FileId { get; set; }
    }
}
