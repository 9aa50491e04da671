/*
 * Folder details returned by IFolderManager.CreateFolder: an int attributes value and the creation
 * time.
 */
using System;

namespace XHelper.ServiceContracts.Data
{
    public class XFolderAttribute
    {
        public int Attributes { get; set; }

        public DateTime CreationTime { get; set; }
    }
}
