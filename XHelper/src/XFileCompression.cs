/*
 * Wraps System.IO.Compression and Ionic.Zip behind IFileCompression to zip and unzip files, check
 * for the zip signature, and read or extract archive entries from files or byte arrays. Several
 * methods produce "result file lists", which are text files that start with FILE_LIST_HEADER and
 * then list one path per line; WriteOrAppendResultFileList and AppendArchiveContentsToFilelist
 * write them, and ReadResultFileList reads them back. Most file methods catch every exception and
 * report failure as false or null, while the byte-array enumeration and the byte compression
 * helpers let exceptions through. CompressBytesZlib and DecompressBytes work as a pair over a
 * one-entry zip archive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;
namespace XHelper
{
    public class XFileCompression : IFileCompression
    {
        /// <summary>
        /// Compared with the first four bytes of a file or array after BitConverter.ToUInt32 turns
        /// them into a number.
        /// </summary>
        const int ZIP_LEAD_BYTES = 0x04034b50;
        /// <summary>
        /// First line of every result file list; ReadResultFileList rejects files that do not start
        /// with it.
        /// </summary>
        public const string FILE_LIST_HEADER = "+++ Result File List +++";
        public bool CompressFile(string sourceFilePath, string dstFilePath)
        {
            return compressFileUsingZip(sourceFilePath, dstFilePath);
        }

        /// <summary>
        /// With no target given, the archive is extracted into a "decompress" folder next to the
        /// archive; any exception, for example from an existing file in the target, gives false.
        /// </summary>
        public bool UncompressFile(string sourceFilePath, string dstFilePath)
        {
            bool ret = true;
            try
            {
                string dstFolder = System.IO.Path.GetDirectoryName(sourceFilePath);
                if (string.IsNullOrEmpty(dstFilePath))
                {
                    dstFilePath = System.IO.Path.Combine(dstFolder, "decompress");
                }
                ZipFile.ExtractToDirectory(sourceFilePath, dstFilePath);
            }
            catch (Exception)
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Copies the single source file into a "compress" staging folder next to it, zips that
        /// folder into the target and deletes the folder; any exception gives false and leaves the
        /// staging folder in place.
        /// </summary>
        protected bool compressFileUsingZip(string sourceFilePath, string targetZip)
        {
            bool ret = true;
            try
            {
                string folderPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(sourceFilePath), "compress");
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }
                else
                {
                    // Only files in the staging folder are deleted; subfolders left there would
                    // also end up in the archive.
                    IEnumerable<string> target = Directory.EnumerateFiles(folderPath);
                    if (target.Count() != 0)
                    {
                        foreach (var item in target)
                        {
                            File.Delete(item);
                        }
                    }
                }

                // The test uses the whole path, so a folder name containing "dat" also takes this
                // branch; the copy is renamed to .pdf, for example in\a.dat becomes
                // compress\a.pdf, and it does not overwrite.
                if (sourceFilePath.Contains("dat"))
                {
                    string targetfileName = Path.GetFileNameWithoutExtension(sourceFilePath) + ".pdf";
                    File.Copy(sourceFilePath, Path.Combine(folderPath, targetfileName));
                }
                else
                {
                    File.Copy(sourceFilePath, Path.Combine(folderPath, Path.GetFileName(sourceFilePath)), true);
                }

                // When the target equals the source, the source is deleted after being copied to
                // staging so the archive can be created at that path.
                if (sourceFilePath == targetZip)
                {
                    File.Delete(sourceFilePath);
                }
                string realTargetZip = string.Empty;
                // GetExtension includes the dot, so a target such as out.bin becomes out.zip, and
                // out.zip stays out.zip; when the source extension contains "dat", the target is
                // kept unchanged.
                if (Path.GetExtension(targetZip) != "zip" && !Path.GetExtension(sourceFilePath).Contains("dat"))
                {
                    realTargetZip = ChangeFileNameExtension(targetZip, ".zip");
                }
                else
                {
                    realTargetZip = targetZip;
                }

                // CreateFromDirectory throws when the target file already exists, which this
                // method reports as false.
                ZipFile.CreateFromDirectory(folderPath, realTargetZip);
                Directory.Delete(folderPath, true);
            }
            catch (Exception)
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Replaces the extension while keeping the directory; for example, C:\a\b.txt with ".zip"
        /// gives C:\a\b.zip, and the second argument must include its dot.
        /// </summary>
        public string ChangeFileNameExtension(string targetZip, string v)
        {
            string dir = Path.GetDirectoryName(targetZip);
            string filenamewoext = Path.GetFileNameWithoutExtension(targetZip);
            return Path.Combine(dir, filenamewoext + v);
        }

        /// <summary>
        /// Verifies whether a given file is a valid zip archive
        /// : http://stackoverflow.com/questions/21637695/how-to-check-if-a-file-path-is-a-valid-zipped-archive
        /// </summary>
        public bool IsValidZipArchive(string filePath)
        {
            bool ret = true;
            FileStream stream = null;
            try
            {
                // Opens with FileMode.Open, so a missing file throws and ends up as false in the
                // catch.
                stream = File.Open(filePath, FileMode.Open);
                stream.Seek(0, SeekOrigin.Begin);
                var buffer = new byte[4];
                stream.Read(buffer, 0, 4);
                // If the file is shorter than four bytes, the unread bytes stay zero and the
                // comparison fails.
                ret = BitConverter.ToUInt32(buffer, 0) == ZIP_LEAD_BYTES; // Check for magic sequence
            }
            catch (Exception)
            {
                ret = false;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
            return ret;
        }

        public bool IsValidZipArchive(byte[] contents)
        {
            bool ret = false;
            // Needs more than four bytes, so an array of exactly four bytes returns false even if
            // it holds the signature; a null array throws.
            if (contents.Length > 4)
            {
                ret = BitConverter.ToUInt32(new byte[] { contents[0], contents[1], contents[2], contents[3] }, 0) == ZIP_LEAD_BYTES; // Check for magic sequence
            }
            return ret;
        }

        /// <summary>
        /// Anzeigen des Inhalt eines Zip-Archives
        /// MLHIDE
        /// </summary>
        public List<string> EnumerateFilesInArchive(string archivePath)
        {
            List<string> fileList = new List<string>();
            // Lists entry FullName values as stored in the archive, including folder parts;
            // nothing is extracted, and errors are passed on to the caller.
            using (FileStream archivetoOpen = File.Open(archivePath, FileMode.Open))
            {
                using (System.IO.Compression.ZipArchive archive = new System.IO.Compression.ZipArchive(archivetoOpen))
                {
                    foreach (var entry in archive.Entries)
                    {
                        fileList.Add(entry.FullName);
                    }
                }
            }
            return fileList;
        }

        /// <summary>
        /// Combines each entry name with the given folder and, when extractFiles is set, writes the
        /// entry there, overwriting existing files.
        /// </summary>
        public List<string> EnumerateFilesInArchive(byte[] content, string archive, bool extractFiles)
        {
            List<string> fileList = new List<string>();
            using (MemoryStream stream = new MemoryStream(content))
            {
                using (ZipArchive archiv = new ZipArchive(stream))
                {
                    foreach (var entry in archiv.Entries)
                    {
                        string fileName = Path.Combine(archive, entry.FullName);
                        fileList.Add(fileName);
                        if (extractFiles)
                        {
                            // An entry whose name climbs out of the folder, such as one starting
                            // with ..\, throws here, and entries already extracted earlier in the
                            // loop stay on disk.
                            if (!IsInsideFolder(archive, fileName))
                            {
                                throw new IOException(string.Format("Archive entry '{0}' would be extracted outside of the target folder.", entry.FullName));
                            }
                            entry.ExtractToFile(fileName, true);
                        }
                    }
                }
            }
            return fileList;
        }

        /// <summary>
        /// Resolves both paths to full paths and checks whether the candidate lies under the
        /// folder.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            // An empty or null folder means the current directory.
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            // The trailing separator stops a sibling such as C:\outside from counting as inside
            // C:\out.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            // The comparison ignores case, matching the file system's usual case handling on
            // Windows.
            return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Schreiben des Inhalt eines Zip-Archives in eine Datei
        /// MLHIDE
        /// </summary>
        public void WriteArchiveContentsToFile(string archive, string fileName)
        {
            // Reads the names without extracting anything, then writes each one combined with the
            // archive's folder under the header line.
            List<string> fileList = EnumerateFilesInArchive(archive);

            StringBuilder sb = new StringBuilder(FILE_LIST_HEADER);
            sb.AppendLine();

            foreach (string file in fileList)
            {
                string fullFilename = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(archive), file);
                sb.AppendLine(fullFilename);
            }
            File.WriteAllText(fileName, sb.ToString());
        }

        public void WriteArchiveContentsToFile(byte[] content, string fileName, bool extractFiles = true)
        {
            // The list file's folder is used as the extraction folder, and entries are extracted
            // there unless extractFiles is false.
            string archive = Path.GetDirectoryName(fileName);
            List<string> fileList = EnumerateFilesInArchive(content, archive, extractFiles);

            StringBuilder sb = new StringBuilder(FILE_LIST_HEADER);
            sb.AppendLine();

            fileList.ForEach(x =>
            {
                sb.AppendLine(x);
            });
            File.WriteAllText(fileName, sb.ToString());
        }

        /// <summary>
        /// 1. Schritt der Filelisterzeugung
        /// Zippt den Inhalt auf Platte, gibt Filelist zurück, die in den ersten Aufruf eingehen müssen,
        /// da es keine einfachere Möglichkeit als Inhalt in Listen zu zippen gibt!!
        /// </summary>
        /// <param name="base64ZippedContent"></param>
        /// <param name="fileListTarget"></param>
        public List<string> AppendArchiveContentsToFilelist(string base64ZippedContent, string fileListTarget)
        {
            // Decodes the Base64 text, extracts every entry into the list file's folder, and then
            // appends the extracted paths to the list file.
            string archive = Path.GetDirectoryName(fileListTarget);
            List<string> list = EnumerateFilesInArchive(Convert.FromBase64String(base64ZippedContent), archive, true);
            StringBuilder sb = new System.Text.StringBuilder();

            // The header is written only when the list file is missing or empty, so repeated calls
            // add entries under a single header.
            if (!System.IO.File.Exists(fileListTarget))
            {
                sb.AppendLine(FILE_LIST_HEADER);
            }
            else
            {
                FileInfo fi = new FileInfo(fileListTarget);
                if (fi.Length == 0)
                {
                    sb.AppendLine(FILE_LIST_HEADER);
                }
            }

            list.ForEach(x =>
            {
                sb.AppendLine(x);
            });
            System.IO.File.AppendAllText(fileListTarget, sb.ToString());
            return list;
        }

        /// <summary>
        /// Zerlegt die Zip-Datei in die einzelnen enthaltenen Dateien
        /// </summary>
        public List<XFileListItem> WriteArchiveContentToFileList(string archive) // MLHIDE
        {
            if (!File.Exists(archive))
            {
                return null;
            }
            // Returns null when the file does not exist; otherwise the whole archive is read into
            // memory first.
            return WriteArchiveContentToFileList(File.ReadAllBytes(archive));
        }

        /// <summary>
        /// Loads every entry's bytes into memory; any exception, including from invalid archive
        /// data, gives null instead of a partial list.
        /// </summary>
        public List<XFileListItem> WriteArchiveContentToFileList(byte[] content)
        {
            try
            {
                List<XFileListItem> files = new List<XFileListItem>();
                using (MemoryStream z = new MemoryStream(content))
                {
                    using (ZipArchive archiv = new ZipArchive(z))
                    {
                        foreach (ZipArchiveEntry file in archiv.Entries)
                        {
                            XFileListItem item = new XFileListItem();
                            // Name has no folder part, so entries with the same name in different
                            // folders produce items with the same FileName.
                            item.FileName = file.Name;
                            var st = file.Open();
                            using (MemoryStream ms = new MemoryStream())
                            {
                                st.CopyTo(ms);
                                item.Content = ms.ToArray();
                            }
                            files.Add(item);
                        }
                    }

                }
                return files;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Schreibt eine neue Listendatei, oder hängt an eine bestehende Listendatei die Liste fileList an
        /// MLHIDE
        /// </summary>
        /// <param name="fileList"></param>
        /// <param name="fileName"></param>
        public bool WriteOrAppendResultFileList(List<string> fileList, string fileName)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                string path = Path.GetDirectoryName(fileName);
                // Rebuilds the whole file from its old text plus the new lines, rather than
                // appending in place.
                if (File.Exists(fileName))
                {
                    sb.Append(File.ReadAllText(fileName));
                }
                // The header is added only when there is no previous content, for example when the
                // file is new or empty.
                if (sb.Length == 0)
                {
                    sb.AppendLine(FILE_LIST_HEADER);
                }
                fileList.ForEach(x =>
                {
                    sb.AppendLine(x);
                });

                File.WriteAllText(fileName, sb.ToString());
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Liest eine Resultatsliste ein
        /// MLHIDE
        /// </summary>
        public List<string> ReadResultFileList(string fileName)
        {
            List<string> ret;

            try
            {
                // A missing file, a wrong first line, a list with no entries, and any exception
                // all give null, so callers cannot tell these cases apart.
                if (File.Exists(fileName))
                {
                    List<string> strings = new List<string>();

                    using (StreamReader reader = new StreamReader(fileName))
                    {
                        while (!reader.EndOfStream)
                        {
                            // The header is checked while no entry has been collected yet, that
                            // is, on the first pass.
                            if (!strings.Any())
                            {
                                if (reader.ReadLine() != FILE_LIST_HEADER)
                                {
                                    return null;
                                }
                            }
                            string row = reader.ReadLine();
                            // Blank and whitespace-only lines are skipped and never returned.
                            if (!String.IsNullOrWhiteSpace(row))
                            {
                                strings.Add(row);
                            }
                        }
                    }
                    ret = strings.Any() ? strings : null;
                }
                else
                {
                    ret = null;
                }
            }
            catch (Exception)
            {
                ret = null;
            }

            return ret;
        }

        /// <summary>
        /// Ermittelt, ob eine base64-String vorliegt
        /// http://codereview.stackexchange.com/questions/4123/how-can-i-check-if-a-string-is-a-valid-base-64-string
        /// </summary>
        public bool IsBase64String(string value)
        {
            // Quick rejections before trying to decode: null or empty input, a length that is not
            // a multiple of four (for example length 5), and any space, tab or line break.
            if (string.IsNullOrEmpty(value) || value.Length % 4 != 0
                || value.Contains(" ") || value.Contains("\t") || value.Contains("\r") || value.Contains("\n"))
                return false;

            try
            {
                // The result is discarded; only whether decoding throws matters.
                Convert.FromBase64String(value);
                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Produces raw Deflate data with no zip container, so DecompressBytes, which expects a zip
        /// archive, cannot read this output.
        /// </summary>
        public byte[] CompressBytes(byte[] data)
        {
            MemoryStream output = new MemoryStream();
            using (DeflateStream dstream = new DeflateStream(output, CompressionLevel.Optimal))
            {
                dstream.Write(data, 0, data.Length);
            }
            // ToArray still works after disposing the DeflateStream closes the MemoryStream, and
            // disposing first flushes the remaining compressed data.
            return output.ToArray();
        }

        /// <summary>
        /// Builds an in-memory zip archive with Ionic.Zip that holds the data as a single entry
        /// named zipped_file; DecompressBytes reads this format back.
        /// </summary>
        public byte[] CompressBytesZlib(byte[] data)
        {
            using (var compressedStream = new MemoryStream())
            using (var zipStream = new Ionic.Zip.ZipOutputStream(compressedStream))
            {
                using (var writerStream = new StreamWriter(zipStream))
                {
                    zipStream.PutNextEntry("zipped_file");
                    zipStream.Write(data, 0, data.Length);

                    writerStream.Close();
                    zipStream.Close();
                }
                compressedStream.Close();
                // Reading the bytes after Close works because MemoryStream.ToArray is still
                // allowed on a closed stream, and closing the zip stream first completes the
                // archive.
                return compressedStream.ToArray();
            }
        }

        /// <summary>
        /// Reads the data as a zip archive and returns only the contents of its first entry; an
        /// archive with no entries gives null, and data that is not a zip archive throws.
        /// </summary>
        public byte[] DecompressBytes(byte[] data)
        {
            using (var compressedZipStream = new MemoryStream(data))
            using (var zip = new ZipArchive(compressedZipStream))
            {
                var entry = zip.Entries.FirstOrDefault();

                if (entry == null)
                    return null;

                using (var stream = new MemoryStream())
                {
                    entry.Open().CopyTo(stream);
                    return stream.ToArray();
                }
            }
        }
    }
}
