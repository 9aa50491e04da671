using System;

namespace XHelper.ServiceContracts.Data
{
    /// <summary>
    /// One file delivered by a bank download, held in memory with its name.
    /// </summary>
    public class XFileListItem
    {
        public string FileName { get; set; }

        public string FullName { get; set; }

        public Byte[] Content { get; set; }

        /// <summary>
        /// Tells a data file apart from a file that only lists other files.
        /// </summary>
        public XFileListItemTypes Type { get; set; }

        public enum XFileListItemTypes
        {
            /// <summary>
            /// Response download file.
            /// </summary>
            Data,

            /// <summary>
            /// A file containing a list of files.
            /// </summary>
            FileList
        }
    }
}
