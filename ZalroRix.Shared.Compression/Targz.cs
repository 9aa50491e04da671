using System.Collections.Generic;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;

namespace ZalroRix.Shared.Compression
{
    /// <summary>
    /// Reads the files of a tar.gz or tar archive (as PostFinance delivers statements with their pictures)
    /// into memory. Tar and gzip are done by SharpZipLib.
    /// </summary>
    public static class Targz
    {
        /// <summary>
        /// Header data of one file of the archive.
        /// </summary>
        public class TargzFileInfo
        {
            /// <summary>
            /// The name with its path inside the archive.
            /// </summary>
            public readonly string fileName;
            public readonly long size;
            public readonly System.DateTime modTime;

            public TargzFileInfo(string fileName, long size, System.DateTime modTime)
            {
                this.fileName = fileName;
                this.size = size;
                this.modTime = modTime;
            }
        }

        /// <summary>
        /// One file of the archive with its content.
        /// </summary>
        public class TargzFile
        {
            public readonly TargzFileInfo targzFileInfo;
            public readonly MemoryStream memoryStreamFile;

            public TargzFile(TargzFileInfo targzFileInfo, MemoryStream memoryStreamFile)
            {
                this.targzFileInfo = targzFileInfo;
                this.memoryStreamFile = memoryStreamFile;
            }
        }

        /// <summary>
        /// The files of a tar.gz archive, read from the start of the stream; null when the stream is no gzip
        /// compressed tar archive. The stream stays open.
        /// </summary>
        public static List<TargzFile> GetListFiles(MemoryStream memoryStreamTarGz, Encoding encoding)
        {
            if (!HasGzipHeader(memoryStreamTarGz))
            {
                return null;
            }
            try
            {
                memoryStreamTarGz.Position = 0;
                using (GZipInputStream gzipStream = new GZipInputStream(memoryStreamTarGz) { IsStreamOwner = false })
                {
                    return ReadTar(gzipStream, encoding);
                }
            }
            catch (SharpZipBaseException)
            {
                return null;
            }
            catch (EndOfStreamException)
            {
                return null;
            }
        }

        /// <summary>
        /// The files of an uncompressed tar archive, read from the start of the stream; null when the stream
        /// is no tar archive. The stream stays open.
        /// </summary>
        public static List<TargzFile> GetListFilesTar(MemoryStream memoryStreamTar, Encoding encoding)
        {
            try
            {
                memoryStreamTar.Position = 0;
                return ReadTar(memoryStreamTar, encoding);
            }
            catch (SharpZipBaseException)
            {
                return null;
            }
            catch (EndOfStreamException)
            {
                return null;
            }
        }

        private static bool HasGzipHeader(MemoryStream stream)
        {
            stream.Position = 0;
            return stream.Length >= 2 && stream.ReadByte() == 0x1f && stream.ReadByte() == 0x8b;
        }

        /// <summary>
        /// Null when the first block is no valid tar header or the archive holds no file.
        /// </summary>
        private static List<TargzFile> ReadTar(Stream stream, Encoding encoding)
        {
            List<TargzFile> listFiles = new List<TargzFile>();
            using (TarInputStream tarStream = new TarInputStream(stream, encoding) { IsStreamOwner = false })
            {
                TarEntry tarEntry;
                while ((tarEntry = tarStream.GetNextEntry()) != null)
                {
                    if (tarEntry.IsDirectory)
                    {
                        continue;
                    }
                    MemoryStream memoryStreamFile = new MemoryStream();
                    tarStream.CopyEntryContents(memoryStreamFile);
                    memoryStreamFile.Position = 0;
                    listFiles.Add(new TargzFile(new TargzFileInfo(tarEntry.Name, tarEntry.Size, tarEntry.ModTime), memoryStreamFile));
                }
            }
            return listFiles.Count > 0 ? listFiles : null;
        }
    }
}
