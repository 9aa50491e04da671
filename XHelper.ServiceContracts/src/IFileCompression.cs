/*
 * Compression contract: compress or uncompress files, and list or extract archive entries from a
 * path or from bytes. It also compresses and decompresses byte arrays, with a separate zlib
 * variant, and checks for base64 text or a valid zip. AppendArchiveContentsToFilelist takes base64
 * zipped content and returns file names. WriteOrAppendResultFileList writes such a list to a file.
 */
using System;
using System.Collections.Generic;

namespace XHelper.ServiceContracts
{
    public interface IFileCompression
    {
        bool CompressFile(string sourceFilePath, string dstFilePath);

        bool UncompressFile(string sourceFilePath, string dstFilePath);

        List<String> EnumerateFilesInArchive(string archivePath);

        List<String> EnumerateFilesInArchive(byte[] content, string archive, bool extractFiles);

        void WriteArchiveContentsToFile(string archive, string fileName);

        /// <summary>
        /// extractFiles defaults to true, so this overload extracts unless the caller passes false.
        /// </summary>
        void WriteArchiveContentsToFile(byte[] content, string fileName, bool extractFiles = true);

        List<String> AppendArchiveContentsToFilelist(string base64ZippedContent, string fileListTarget);

        bool WriteOrAppendResultFileList(List<String> fileList, string fileName);

        bool IsBase64String(string value);

        bool IsValidZipArchive(string filePath);

        bool IsValidZipArchive(byte[] contents);

        byte[] CompressBytes(byte[] data);


        byte[] CompressBytesZlib(byte[] data);

        byte[] DecompressBytes(byte[] data);
    }
}
