/*
 * File details returned by IFileManager.GetDetails: name, full path, size in a long, extension,
 * and hidden and system flags.
 */
namespace XHelper.ServiceContracts.Data
{
    public class XFileAttributes
    {
        public string Name { get; set; }

        public string FullName { get; set; }

        public long Size { get; set; }

        public string Extension { get; set; }

        public bool IsHidden { get; set; }

        public bool IsSystem { get; set; }
    }
}
