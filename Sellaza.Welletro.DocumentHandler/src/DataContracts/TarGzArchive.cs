/*
 * Unpacks a gzip-compressed tar stream into in-memory files and finds files by kind and name. Open
 * reads each non-directory entry, adjusts its path, copies its bytes into a MemoryStream, and tags
 * it as document, attachment or other using two optional case-insensitive regular expressions.
 * GetFileByName searches those tagged files by exact name or by name ending, trying each given
 * extension in order.
 */
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Sellaza.Welletro.DocumentHandler.DataContracts
{
    [Serializable]
    public class TarGzArchive
    {
        public List<TarGzFile> Files { get; set; }

        private const string DefaultCharset = "ISO-8859-1";

        public static TarGzArchive Open(Stream input, string regexDocument = null, string regexAttachment = null)
        {
            try
            {
                Regex reDocument = null;
                if (!string.IsNullOrEmpty(regexDocument))
                {
                    reDocument = new Regex(regexDocument, RegexOptions.IgnoreCase);
                }

                Regex reAttachment = null;
                if (!string.IsNullOrEmpty(regexAttachment))
                {
                    reAttachment = new Regex(regexAttachment, RegexOptions.IgnoreCase);
                }

                // The whole input is buffered in memory first, which leaves the input at its end
                // until the finally block rewinds it.
                MemoryStream ms = new MemoryStream();
                input.CopyTo(ms);
                ms.Seek(0, SeekOrigin.Begin);

                var archive = new TarGzArchive();

                using (Stream inStream = new GZipInputStream(ms))
                {
                    TarInputStream tarIn = new TarInputStream(inStream, 20);

                    archive.Files = new List<TarGzFile>();

                    TarEntry tarEntry;

                    while ((tarEntry = tarIn.GetNextEntry()) != null)
                    {
                        if (!tarEntry.IsDirectory)
                        {
                            // Tar paths use '/', so they are converted to the platform separator.
                            // A rooted name loses its root, so '/data/a.xml' is stored as data,
                            // separator, a.xml.
                            string fileName = tarEntry.Name.Replace('/', Path.DirectorySeparatorChar);

                            if (Path.IsPathRooted(fileName))
                            {
                                fileName = fileName.Substring(Path.GetPathRoot(fileName).Length);
                            }

                            var file = new TarGzFile
                            {
                                Filename = fileName
                            };

                            var content = new MemoryStream();
                            tarIn.CopyEntryContents(content);
                            content.Seek(0, SeekOrigin.Begin);
                            file.Content = content;

                            file.Type = TarGzFile.Types.Other;

                            if (reDocument != null && reDocument.IsMatch(file.Filename))
                            {
                                file.Type = TarGzFile.Types.Document;
                            }

                            // The attachment test runs last, so a name that matches both patterns
                            // becomes Attachment. If no pattern is given, every file stays Other.
                            if (reAttachment != null && reAttachment.IsMatch(file.Filename))
                            {
                                file.Type = TarGzFile.Types.Attachment;
                            }

                            archive.Files.Add(file);
                        }
                    }

                    tarIn.Close();

                    // An archive with no regular files returns null. Any exception also returns
                    // null, for example an invalid pattern or input that is not gzip or tar.
                    return archive.Files.Any() ? archive : null;
                }
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                // Runs after success and after failure, so a seekable input can be read again from
                // the start.
                if (input.CanSeek)
                {
                    input.Seek(0, SeekOrigin.Begin);
                }
            }
        }

        /// <summary>
        /// Without extensions, only an exact match on name and type is returned. Each extension,
        /// given without the dot, goes through three checks before the next extension is tried:
        /// exact name.ext, a file name ending in name.ext, and, when name is longer than 23
        /// characters, a file name ending in its first 23 characters plus .ext. An empty array
        /// returns null.
        /// </summary>
        public TarGzFile GetFileByName(TarGzFile.Types type, string name, string[] extension = null)
        {
            try
            {
                if (Files == null)
                {
                    return null;
                }

                TarGzFile file = null;

                if (extension == null)
                {
                    file = Files.FirstOrDefault(x => x.Type == type && x.Filename == name);
                }
                else
                {
                    foreach (var item in extension)
                    {
                        file = Files.FirstOrDefault(x => x.Type == type && x.Filename == $"{name}.{item}");
                        if (file == null)
                        {
                            file = Files.FirstOrDefault(x => x.Type == type && x.Filename.EndsWith($"{name}.{item}"));
                        }

                        if (file==null && name.Length>23)
                        {
                            file = Files.FirstOrDefault(x => x.Type == type && x.Filename.EndsWith($"{name.Substring(0,23)}.{item}"));
                        }

                        if (file !=null)
                        {
                            return file;
                        }
                    }
                }

                return file;
            }
            catch (Exception)
            {
                // Any exception is reported as null, the same as when no file matches.
                return null;
            }
        }
    }

    [Serializable]
    public class TarGzFile
    {
        public string Filename { get; set; }
        /// <summary>
        /// Open leaves this stream at position 0. Reading it moves the position, so another reader
        /// must rewind it first.
        /// </summary>
        public MemoryStream Content { get; set; }
        public Types Type { get; set; }

        public enum Types
        {
            Document = 0,
            Attachment = 1,
            Other = 2
        }
    }
}
