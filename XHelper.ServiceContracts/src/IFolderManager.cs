/*
 * Async folder contract: check and create folders, list the files in a folder, and get the
 * temporary path. CreateFolder returns an XFolderAttribute.
 */
using System.Threading.Tasks;
using XHelper.ServiceContracts.Data;

namespace XHelper.ServiceContracts
{
    public interface IFolderManager
    {
        Task<bool> Exists(string fileName);
        Task<XFolderAttribute> CreateFolder(string folderName);
        Task<string[]> GetFiles(string folderPath);
        Task<string> GetTempPath();
        Task<bool> AnyFolderExists(string folderPath);
        Task CreateFreeFolder(string folderPath);
    }
}
