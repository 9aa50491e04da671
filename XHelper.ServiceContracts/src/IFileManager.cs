/*
 * Async file storage contract: create, check, open, read, write, append, copy, move and delete
 * files by name. Several methods take isTemporaryLocation to choose the temporary area instead of
 * the normal one. EmptyTempFolder clears that area, and its pattern defaults to null. Large files
 * can be read piece by piece with GetNumSegments and ReadFile.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using XHelper.ServiceContracts.Data;

namespace XHelper.ServiceContracts
{
    public interface IFileManager
    {
        /// <summary>
        /// openIfExists decides whether an existing file is opened instead of created anew.
        /// </summary>
        Task<Stream> CreateFile(string fileName, bool openIfExists);

        Task<bool> CreateFileTask(string fileName, bool isTemporaryLocation);

        Task<bool> Exists(string fileName);

        Task<bool> Exists(string fileName, bool isTemporaryLocation);

        Task<Stream> OpenFile(string fileName);

        /// <summary>
        /// Opens a stream from a URL string instead of a local file name.
        /// </summary>
        Task<Stream> OpenFileFromUrlString(string url);

        Task<bool> WriteLine(string fileName, string text);

        Task<bool> Write(string fileName, string text);

        Task<bool> WriteBytes(string fileName, byte[] bytes);

        Task<List<string>> ReadAllLinesFromResources(string fileName);

        Task<string> ReadAllTextTask(string fileName, bool isTemporaryLocation);

        Task<byte[]> ReadAllBytes(string fileName);

        Task<bool> DeleteFile(string fileName);

        Task<bool> DeleteFileTask(string fileName, bool isTemporaryLocation);

        Task<XFileAttributes> GetDetails(string fileName);

        Task CopyFile(string sourceFileName, string destFileName, bool overWrite);

        Task MoveFile(string sourceFileName, string destFileName);

        /// <summary>
        /// The overload without overWrite leaves that choice to the implementation.
        /// </summary>
        Task MoveFile(string sourceFileName, string destFileName, bool overWrite);

        Task<bool> CopyStreamToLocalStorage(Stream sourceStream, string newFileName);

        Task<bool> AppendLineTask(string fileName, bool isTemporaryLocation, string text);

        Task<bool> AppendAllTextTask(string fileName, bool isTemporaryLocation, string text);

        /// <summary>
        /// Use the same segmentSize as in GetNumSegments, so that segmentNumber stays within the
        /// count that call returned.
        /// </summary>
        Task<byte[]> ReadFile(string sourceFile, int segmentNumber, int segmentSize);

        Task<int> GetNumSegments(string sourceFile, int segmentSize);

        Task EmptyTempFolder(string pattern = null);
    }
}
