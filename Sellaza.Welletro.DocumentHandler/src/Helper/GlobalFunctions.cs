/*
 * Zip helpers built on the Ionic.Zip library that let one input stream be either a zip archive or
 * a plain file. IsStreamZipped probes by trying to read the archive. TryToUnzipStream returns the
 * single contained file or a copy of the input, and GetFilesFromZip extracts every entry into its
 * own MemoryStream keyed by entry name. Each method rewinds the input to position 0 before
 * returning, so the same stream can be probed and then read again; this needs a seekable input.
 */
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Sellaza.Welletro.DocumentHandler.Helper
{
    internal static class GlobalFunctions
    {
        /// <summary>
        /// Checks a file for valid zip signature.
        /// </summary>
        /// <param name="checkFile">Reference to filestream.(Must be Seekable!)</param>
        /// <returns>True if the file has valid zip signature.</returns>
        public static bool IsStreamZipped(this Stream checkFile)
        {
            // Validity is judged only by whether ZipFile.Read succeeds; the stream is rewound on
            // both paths.
            try
            {
                using (var zipFile = ZipFile.Read(checkFile))
                {
                    checkFile.Seek(0, SeekOrigin.Begin);
                    return true;
                }
            }
            catch (Exception)
            {
                checkFile.Seek(0, SeekOrigin.Begin);
                return false;
            }
        }

        /// <summary>
        /// Converts a zipfile to Memorystream.
        /// </summary>
        /// <param name="input">Reference to filestream.</param>
        /// <param name="fileName">Output Parameter, returns ZIP filename.</param>
        /// <returns>Unzipped MemoryStream.</returns>
        public static MemoryStream TryToUnzipStream(this Stream input, out string fileName)
        {
            // Only an archive with exactly one entry is unpacked, returning that entry's content
            // and name. With zero or several entries, or when the input is not a valid archive, a
            // copy of the whole input is returned and fileName stays empty. The returned stream is
            // positioned at 0 and belongs to the caller.
            fileName = string.Empty;
            try
            {
                MemoryStream result = new System.IO.MemoryStream();
                using (ZipFile zip = ZipFile.Read(input))
                {
                    if (zip.Entries.Count == 1)
                    {
                        ZipEntry entry = zip.FirstOrDefault();
                        // The entry is extracted into a temporary stream and copied into result,
                        // so result outlives the using block.
                        using (MemoryStream zipStream = new System.IO.MemoryStream())
                        {
                            entry.Extract(zipStream);
                            zipStream.Seek(0, SeekOrigin.Begin);
                            zipStream.CopyTo(result);
                            result.Seek(0, SeekOrigin.Begin);
                            fileName = entry.FileName;
                            return result;
                        }
                    }
                    else
                    {
                        input.Seek(0, SeekOrigin.Begin);
                        input.CopyTo(result);
                        result.Seek(0, SeekOrigin.Begin);
                        return result;
                    }
                }
            }
            catch (Exception)
            {
                // The input is rewound before copying so the copy starts at its first byte,
                // whatever position the failed read left behind.
                input.Seek(0, SeekOrigin.Begin);
                MemoryStream result = new System.IO.MemoryStream();
                input.CopyTo(result);
                result.Seek(0, SeekOrigin.Begin);
                return result;
            }
            finally
            {
                // Runs after every path, leaving the input at position 0 for the caller.
                input.Seek(0, SeekOrigin.Begin);
            }
        }

        /// <summary>
        /// Extracts all files of a zipfile into MemoryStreams.
        /// </summary>
        /// <param name="input">Reference to filestream.</param>
        /// <returns>The extracted files by their names, or null if the zipfile is empty or invalid.</returns>
        internal static Dictionary<string, MemoryStream> GetFilesFromZip(Stream input)
        {
            // Each entry's content becomes its own MemoryStream at position 0, keyed by the
            // entry's FileName. Any error, including two entries with the same name
            // (Dictionary.Add throws), returns null, and the streams built so far are dropped.
            try
            {
                Dictionary<string, MemoryStream> result = new Dictionary<string, MemoryStream>();
                using (ZipFile zip = ZipFile.Read(input))
                {
                    if (zip.Entries.Count > 0)
                    {
                        foreach (ZipEntry entry in zip.Entries)
                        {
                            using (MemoryStream zipStream = new System.IO.MemoryStream())
                            {
                                MemoryStream fileMemoryStream = new MemoryStream();
                                entry.Extract(zipStream);
                                zipStream.Seek(0, SeekOrigin.Begin);
                                zipStream.CopyTo(fileMemoryStream);
                                fileMemoryStream.Seek(0, SeekOrigin.Begin);
                                result.Add(entry.FileName, fileMemoryStream);
                            }
                        }
                        return result;
                    }
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                input.Seek(0, SeekOrigin.Begin);
            }
        }
    }
}
