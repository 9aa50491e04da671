using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Text;
using System.Threading.Tasks;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace XHelper
{
    /// <summary>
    /// Every path taking a name is combined with the root folder through Path.Combine, so a rooted
    /// name replaces the root entirely and is used as given.
    /// </summary>
    public class XFileManager : IFileManager
    {
        private readonly string _applicationFolder;
        private readonly string _tempApplicationFolder;
        /// <summary>
        /// All text reads and writes except the append methods use this single-byte encoding, so
        /// characters outside it are not kept.
        /// </summary>
        private const string _LATIN1 = "ISO-8859-1";

        /// <summary>
        /// The 'XFileManager' constructor.
        /// </summary>
        /// <param name="rootFolder">Optional root folder where all files managing will take place.<br />
        /// All path parameters will be mapped to this path.
        /// if NULL is used the current Environment.CurrentDirectory will be used as the root folder.<br /><br />
        /// THe rootFolder will get created if it not exist.
        /// </param>
        public XFileManager(string rootFolder)
        {
            _applicationFolder = rootFolder;
            if (string.IsNullOrEmpty(rootFolder))
            {
                _applicationFolder = Environment.CurrentDirectory;
            }
            if (!Directory.Exists(_applicationFolder))
            {
                Directory.CreateDirectory(_applicationFolder);
            }

            _tempApplicationFolder = Path.GetTempPath();
        }

        /// <summary>
        /// The root (application) folder where all files managing will point to.
        /// </summary>
        public string ApplicationFolder
        {
            get { return _applicationFolder; }
        }
        

        /// <summary>
        /// Create a new file and return its stream. <br />
        ///  If openIfExists is true and the file exists it will return the original file and NOT overwrite the file
        /// </summary>
        /// <param name="fileName">The file that need to be created.</param>
        /// <param name="openIfExists">Opens the existing file if it exists</param>
        /// <returns>A Stream object if the file was created successfully. NULL if not.</returns>
        public async Task<Stream> CreateFile(string fileName, bool openIfExists)
        {
            var filePath = Path.Combine(_applicationFolder, fileName);
            Stream fs = null;
            try
            {
                if (openIfExists)
                {
                    // OpenOrCreate keeps existing content and the position starts at 0, so writes
                    // overwrite from the start rather than append.
                    await Task.Run(() => fs = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite));
                }
                else
                {
                    // CreateNew throws when the file exists; the empty catch turns that, and any
                    // other failure, into a null result.
                    await Task.Run(() => fs = new FileStream(filePath, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.ReadWrite));
                }
            }
            catch (Exception)
            {
            }


            return fs;
        }

        /// <summary>
        /// Check if a file exists.
        /// </summary>
        /// <param name="fileName">The file name to check.</param>
        /// <returns>True if the file exists.</returns>
        public async Task<bool> Exists(string fileName)
        {
            bool exists = false;
            string filePath = Path.Combine(_applicationFolder, fileName);
            try
            {
                if (await Task.Run(() => File.Exists(filePath)))
                {
                    exists = true;
                }
                
            }
            catch (Exception)
            {
            }
            
            return exists;
        }

        /// <summary>
        /// Return the stream for an existing file.
        /// </summary>
        /// <param name="fileName">The file name to open.</param>
        /// <returns>Return the Stream of the file or null if it does not exist.</returns>
        public async Task<Stream> OpenFile(string fileName)
        {
            Stream fs = null;
            var filePath = Path.Combine(_applicationFolder, fileName);

            try
            {
                await
                    Task.Run(
                        () => fs =
                            new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite));
            }
            catch (Exception)
            {
            }
            return fs;
        }

        /// <summary>
        /// Return a read-only stream for an existing file at the given location.
        /// </summary>
        /// <param name="url">Full path of the file.</param>
        /// <returns>Return the Stream of the file or null if it does not exist.</returns>
        public async Task<Stream> OpenFileFromUrlString(string url)
        {
            Stream fs = null;

            try
            {
                await Task.Run(() => fs = new FileStream(url, FileMode.Open, FileAccess.Read));
            }
            catch (Exception)
            {
            }
            return fs;
        }

        /// <summary>
        /// Write into a text file. If file exists, it will overwrite.
        /// </summary>
        /// <param name="fileName">Name of the file to write to.</param>
        /// <param name="text">Text to be stored into the file.</param>
        /// <returns>True if the data was stored successfully.</returns>
        public async Task<bool> WriteLine(string fileName, string text)
        {
            string filePath = Path.Combine(_applicationFolder, fileName);
            try
            {
                await Task.Run(() =>
                {
                    // WriteAllLines adds a line terminator after the text, unlike Write.
                    File.WriteAllLines(filePath, new List<string> { text }, Encoding.GetEncoding(_LATIN1));
                });

                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Write into a text file. If file exists, it will overwrite.
        /// </summary>
        /// <param name="fileName">Name of the file to write to.</param>
        /// <param name="text">Text to be stored into the file.</param>
        /// <returns>True if the data was stored successfully.</returns>
        public async Task<bool> Write(string fileName, string text)
        {
            string filePath = Path.Combine(_applicationFolder, fileName);
            try
            {
                await Task.Run(() =>
                {
                    File.WriteAllText(filePath, text, Encoding.GetEncoding(_LATIN1));
                });
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Write bytes to file. If file exists, it will overwrite.
        /// </summary>
        /// <param name="fileName">Name of the file to write to.</param>
        /// <param name="bytes">Bytes to be stored into the file.</param>
        /// <returns>True if the data was stored successfully.</returns>
        public async Task<bool> WriteBytes(string fileName, byte[] bytes)
        {
            string filePath = Path.Combine(_applicationFolder, fileName);
            try
            {
                await Task.Run(() =>
                {
                    File.WriteAllBytes(filePath, bytes);
                });
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Read text file lines into array. 
        /// </summary>
        /// <param name="fileName">The file to read from.</param>
        /// <returns>Array of strings that contains all the lines.</returns>
        public async Task<List<string>> ReadAllLinesFromResources(string fileName)
        {
            // fileName is used as given, not combined with the root folder; null is returned on
            // any read failure.
            List<string> content = new List<string>();
            try
            {
                await Task.Run(() =>
                {
                    using (FileStream sourceStream = new FileStream(fileName, FileMode.Open, FileAccess.Read,
                        FileShare.ReadWrite))
                    {
                        using (StreamReader sourceReader = new StreamReader(sourceStream, Encoding.GetEncoding(_LATIN1)))
                        {
                            while (!sourceReader.EndOfStream)
                            {
                                content.Add(sourceReader.ReadLine());
                            }
                        }
                    }

                });
            }
            catch (Exception)
            {
                return null;
            }
            return content;
        }

        /// <summary>
        /// Delete a file.
        /// </summary>
        /// <param name="fileName">The file that needs to be deleted.</param>
        /// <returns>True if the file was deleted.</returns>
        public async Task<bool> DeleteFile(string fileName)
        {
            string filePath = Path.Combine(_applicationFolder, fileName);
            try
            {
                await Task.Run(() =>
                {
                    File.Delete(filePath);
                });
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }


        /// <summary>
        /// Return file size, short name and appName level security attributes for a file.
        /// </summary>
        /// <param name="fileName">The file name to query for its details.</param>
        /// <returns>FileAttribute object that contains all attributes of the file or null if the file does not exists.</returns>
        public async Task<XFileAttributes> GetDetails(string fileName)
        {
            // Null is returned on any failure, including a missing file, since File.GetAttributes
            // throws for it.
            var xfa = new XFileAttributes();
            string filePath = Path.Combine(_applicationFolder, fileName);
            try
            {
                await Task.Run(() =>
                {
                    var fileInfo = new FileInfo(filePath);
                    var attribute = File.GetAttributes(filePath);
                        
                    xfa.Size = fileInfo.Length;
                    xfa.Name = fileInfo.Name;
                    xfa.FullName = fileInfo.FullName;
                    xfa.Extension = fileInfo.Extension;

                    // The flag text is matched case-insensitively within the enum's string form,
                    // which lists each set flag by name.
                    if (attribute.ToString().ToLower().Contains("hidden"))
                    {
                        xfa.IsHidden = true;
                    }

                    if (attribute.ToString().ToLower().Contains("system"))
                    {
                        xfa.IsSystem = true;
                    }
                });
            }
            catch (Exception)
            {
                return null;
            }
            return xfa;
        }


        /// <summary>
        /// Copy a file from one location to another. Optionally overriding files with same name.
        /// </summary>
        /// <param name="sourceFileName">Source file path with file name.</param>
        /// <param name="destFileName">Destination file path with file name.</param>
        /// <param name="overWrite">True to overwrite exisiting file with the same name.</param>
        /// <returns>Task&gt;object&lt;.</returns>
        public async Task CopyFile(string sourceFileName, string destFileName, bool overWrite)
        {
            try
            {
                string sourceFileNameFix = Path.Combine(_applicationFolder, sourceFileName);
                string destFileNameFix = Path.Combine(_applicationFolder, destFileName);

                await Task.Run(() =>
                {
                    File.Copy(sourceFileNameFix, destFileNameFix, overWrite);
                });
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Move a file from one location to another.
        /// </summary>
        /// <param name="sourceFileName">Source file path with file name.</param>
        /// <param name="destFileName">Destination file path with file name.</param>
        /// <returns>Task&gt;object&lt;.</returns>
        public async Task MoveFile(string sourceFileName, string destFileName)
        {
            try
            {
                string sourceFileNameFix = Path.Combine(_applicationFolder, sourceFileName);
                string destFileNameFix = Path.Combine(_applicationFolder, destFileName);

                await Task.Run(() =>
                {
                    File.Move(sourceFileNameFix, destFileNameFix);
                });
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Move a file from one location to another. Optionally overriding files with same name.
        /// </summary>
        /// <param name="sourceFileName">Source file path with file name.</param>
        /// <param name="destFileName">Destination file path with file name.</param>
        /// <param name="overWrite">True to overwrite exisiting file with the same name.</param>
        /// <returns>Task&gt;object&lt;.</returns>
        public async Task MoveFile(string sourceFileName, string destFileName, bool overWrite)
        {
            try
            {
                if (overWrite)
                {
                    // The existence check and the copy are separate steps, so another writer can
                    // change the destination in between.
                    if (await Exists(destFileName))
                    {
                        // The source is copied over the destination before it is removed, so if the
                        // copy fails the old destination is kept.
                        await CopyFile(sourceFileName, destFileName, true);
                        await DeleteFile(sourceFileName);
                        return;
                    }
                }
                await MoveFile(sourceFileName, destFileName);

            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Save a stream to the app's local storage.
        /// </summary>
        /// <param name="sourceStream">Input stream to be saved.</param>
        /// <param name="newFileName">The name that the file should be saved as.</param>
        /// <returns>true if successful.</returns>
        public async Task<bool> CopyStreamToLocalStorage(Stream sourceStream, string newFileName)
        {
            try
            {
                // With openIfExists true, an existing file is opened and truncated before copying;
                // a null stream from CreateFile makes SetLength throw, which returns false.
                Stream destinationStream = await this.CreateFile(newFileName, true);
                destinationStream.SetLength(0);
                sourceStream.CopyTo(destinationStream);
                // Both streams are closed here only on success; on an exception they stay open.
                sourceStream.Close();
                destinationStream.Close();
            }
            catch (Exception exc)
            {
                Console.WriteLine("CopyStreamToLocalStorage() Error: " + exc.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Unlike Exists(string), exceptions from the check are not caught here.
        /// </summary>
        public async Task<bool> Exists(string fileName, bool isTemporaryLocation)
        {
            var exists = false;
            string filePath;

            if (isTemporaryLocation)
            {
                filePath = Path.Combine(_tempApplicationFolder, fileName);
            }
            else
            {
                filePath = Path.Combine(_applicationFolder, fileName);
            }

            await Task.Run(() =>
            {
                exists = File.Exists(filePath);
            });
            
            return exists;
        }

        public async Task<bool> CreateFileTask(string fileName, bool isTemporaryLocation)
        {
            string filePath;

            if (isTemporaryLocation)
            {
                filePath = Path.Combine(_tempApplicationFolder, fileName);
            }
            else
            {
                filePath = Path.Combine(_applicationFolder, fileName);
            }
            
            return await CreateFileTask(filePath);
        }

        public async Task<bool> DeleteFileTask(string fileName, bool isTemporaryLocation)
        {
            string filePath;

            if (isTemporaryLocation)
            {
                filePath = Path.Combine(_tempApplicationFolder, fileName);
            }
            else
            {
                filePath = Path.Combine(_applicationFolder, fileName);
            }
            
            return await DeleteFileTask(filePath);
        }

        public async Task<bool> AppendLineTask(string fileName, bool isTemporaryLocation, string text)
        {
            string filePath;

            if (isTemporaryLocation)
            {
                filePath = Path.Combine(_tempApplicationFolder, fileName);
            }
            else
            {
                filePath = Path.Combine(_applicationFolder, fileName);
            }
            
            return await AppendLineTask(filePath, text);
        }

        public async Task<bool> AppendAllTextTask(string fileName, bool isTemporaryLocation, string text)
        {
            string filePath;

            if (isTemporaryLocation)
            {
                filePath = Path.Combine(_tempApplicationFolder, fileName);
            }
            else
            {
                filePath = Path.Combine(_applicationFolder, fileName);
            }
            
            return await AppendAllTextTask(filePath, text);
        }

        public async Task<string> ReadAllTextTask(string fileName, bool isTemporaryLocation)
        {
            string filePath;

            if (isTemporaryLocation)
            {
                filePath = Path.Combine(_tempApplicationFolder, fileName);
            }
            else
            {
                filePath = Path.Combine(_applicationFolder, fileName);
            }
            
            return await ReadAllTextTask(filePath);
        }

        /// <summary>
        /// Reads all bytes of a file.
        /// </summary>
        /// <param name="fileName">The file to read from.</param>
        /// <returns>The content of the file.</returns>
        public async Task<byte[]> ReadAllBytes(string fileName)
        {
            // Exceptions from reading propagate; null is never returned on success.
            byte[] buffer = null;

            string filePath = Path.Combine(_applicationFolder, fileName);
            
            await Task.Run(() =>
            {
                buffer = File.ReadAllBytes(filePath);
            });
            
            return buffer;
        }

        /// <summary>
        /// Reads one segment of a file.
        /// </summary>
        /// <param name="sourceFile">The file to read from.</param>
        /// <param name="segmentNumber">One-based number of the segment.</param>
        /// <param name="segmentSize">Size of a segment in bytes.</param>
        /// <returns>The bytes of the segment.</returns>
        public async Task<byte[]> ReadFile(string sourceFile, int segmentNumber, int segmentSize)
        {
            //Open the file, seek to the correct startpoint and read the requested length
            var fInfo = new FileInfo(sourceFile);
            byte[] plainOrderDataBuffer = null;
            
            await Task.Run(() =>
            {
                using (var fs = new FileStream(sourceFile, FileMode.Open, FileAccess.Read))
                {
                    // Segment numbers are one-based: segment 3 of size 1024 starts at byte 2048;
                    // the multiplication is done in long, so offsets beyond int range are kept.
                    long startPosition = (long)(segmentNumber - 1)*segmentSize;
                    // The length is taken from FileInfo created before the stream was opened, so a
                    // file that changes in between can disagree with the stream.
                    if (startPosition >= fInfo.Length)
                    {
                        throw new Exception("Invalid Segment number. Cannot read behind EOF.");
                    }
                    int length = segmentSize;
                    // The last segment is shortened to what remains: a 2500-byte file with size
                    // 1024 gives 452 bytes for segment 3.
                    if ((startPosition + length) > fInfo.Length)
                    {
                        length = Convert.ToInt32(fInfo.Length - startPosition);
                    }
                    fs.Seek(startPosition, SeekOrigin.Begin);
                    var br = new BinaryReader(fs, Encoding.Default);
                    plainOrderDataBuffer = br.ReadBytes(length);
                    br.Close();
                }
            });
            
            return plainOrderDataBuffer;
        }

        /// <summary>
        /// Gets the number of segments of a file.
        /// </summary>
        /// <param name="sourceFile">The file to examine.</param>
        /// <param name="segmentSize">Size of a segment in bytes.</param>
        /// <returns>The number of segments.</returns>
        public async Task<int> GetNumSegments(string sourceFile, int segmentSize)
        {
            if (string.IsNullOrEmpty(sourceFile))
            {
                throw new Exception("'sourceFile' is NULL or empty.");
            }
            long numSegments = 0;
            await Task.Run(() =>
            {
                if (!File.Exists(sourceFile))
                {
                    throw new FileNotFoundException("GetNumSegments() cannot find file.", sourceFile);
                }
                var fileInfo = new FileInfo(sourceFile);
                // Rounding the division up counts a trailing partial segment, while an exact
                // multiple gains none: 2048 bytes at 1024 per segment gives 2.
                numSegments = (fileInfo.Length + segmentSize - 1)/segmentSize;
            });
            
            // An empty file reports no segments; a segmentSize of zero throws
            // DivideByZeroException inside the task.
            return Convert.ToInt32(numSegments);
        }



        #region Private Methods

        /// <summary>
        /// The private *Task helpers catch each exception type, capture it and rethrow it with its
        /// original stack, so callers see the same exception; unlike the public methods, they never
        /// swallow errors.
        /// </summary>
        private async Task<bool> CreateFileTask(string fullFilePath)
        {
            ExceptionDispatchInfo capturedException = null;
            try
            {
                await
                    Task.Run(
                        () =>
                        {
                            using (File.Create(fullFilePath)) { }
                        });
                return true;
            }
            catch (ArgumentNullException ane)
            {
                capturedException = ExceptionDispatchInfo.Capture(ane);
            }
            catch (ArgumentException ae)
            {
                capturedException = ExceptionDispatchInfo.Capture(ae);
            }
            catch (NotSupportedException nse)
            {
                capturedException = ExceptionDispatchInfo.Capture(nse);
            }
            catch (DirectoryNotFoundException dnfe)
            {
                capturedException = ExceptionDispatchInfo.Capture(dnfe);
            }
            catch (PathTooLongException plte)
            {
                capturedException = ExceptionDispatchInfo.Capture(plte);
            }
            catch (IOException ioe)
            {
                capturedException = ExceptionDispatchInfo.Capture(ioe);
            }
            catch (SecurityException se)
            {
                capturedException = ExceptionDispatchInfo.Capture(se);
            }
            catch (UnauthorizedAccessException uae)
            {
                capturedException = ExceptionDispatchInfo.Capture(uae);
            }
            catch (Exception e)
            {
                capturedException = ExceptionDispatchInfo.Capture(e);
            }

            // Only reached with a captured exception, since the try returns on success; Throw
            // never returns, so the final return is not reached.
            if (capturedException != null)
            {
                capturedException.Throw();
            }
            
            return false;
        }

        private async Task<bool> AppendLineTask(string fullFilePath, string text)
        {
            ExceptionDispatchInfo capturedException = null;
            try
            {
                // The writer is opened on the calling thread and only the write runs on the pool;
                // the using block disposes it after the awaited write finishes.
                using (StreamWriter textWriter_ = File.AppendText(fullFilePath))
                {
                    await
                        Task.Run(
                            () => { textWriter_.WriteLine(text); });
                }
                return true;
            }
            catch (ArgumentNullException ane)
            {
                capturedException = ExceptionDispatchInfo.Capture(ane);
            }
            catch (ArgumentException ae)
            {
                capturedException = ExceptionDispatchInfo.Capture(ae);
            }
            catch (NotSupportedException nse)
            {
                capturedException = ExceptionDispatchInfo.Capture(nse);
            }
            catch (DirectoryNotFoundException dnfe)
            {
                capturedException = ExceptionDispatchInfo.Capture(dnfe);
            }
            catch (FileNotFoundException fnfe)
            {
                capturedException = ExceptionDispatchInfo.Capture(fnfe);
            }
            catch (PathTooLongException plte)
            {
                capturedException = ExceptionDispatchInfo.Capture(plte);
            }
            catch (IOException ioe)
            {
                capturedException = ExceptionDispatchInfo.Capture(ioe);
            }
            catch (SecurityException se)
            {
                capturedException = ExceptionDispatchInfo.Capture(se);
            }
            catch (UnauthorizedAccessException uae)
            {
                capturedException = ExceptionDispatchInfo.Capture(uae);
            }
            catch (Exception e)
            {
                capturedException = ExceptionDispatchInfo.Capture(e);
            }

            if (capturedException != null)
            {
                capturedException.Throw();
            }
            return false;
        }

        private async Task<bool> DeleteFileTask(string fullFilePath)
        {
            ExceptionDispatchInfo capturedException = null;
            try
            {
                await
                    Task.Run(
                        () => { File.Delete(fullFilePath); });

                return true;
            }
            catch (ArgumentNullException ane)
            {
                capturedException = ExceptionDispatchInfo.Capture(ane);
            }
            catch (ArgumentException ae)
            {
                capturedException = ExceptionDispatchInfo.Capture(ae);
            }
            catch (NotSupportedException nse)
            {
                capturedException = ExceptionDispatchInfo.Capture(nse);
            }
            catch (DirectoryNotFoundException dnfe)
            {
                capturedException = ExceptionDispatchInfo.Capture(dnfe);
            }
            catch (PathTooLongException plte)
            {
                capturedException = ExceptionDispatchInfo.Capture(plte);
            }
            catch (IOException ioe)
            {
                capturedException = ExceptionDispatchInfo.Capture(ioe);
            }
            catch (UnauthorizedAccessException uae)
            {
                capturedException = ExceptionDispatchInfo.Capture(uae);
            }
            catch (Exception e)
            {
                capturedException = ExceptionDispatchInfo.Capture(e);
            }

            if (capturedException != null)
            {
                capturedException.Throw();
            }
            
            return false;
        }

        private async Task<string> ReadAllTextTask(string fullFilePath)
        {
            ExceptionDispatchInfo capturedException = null;
            var txt = string.Empty;
            try
            {
                await
                    Task.Run(() =>
                    {
                        txt = File.ReadAllText(fullFilePath, Encoding.GetEncoding(_LATIN1));
                    });
            }
            catch (ArgumentNullException ane)
            {
                capturedException = ExceptionDispatchInfo.Capture(ane);
            }
            catch (ArgumentException ae)
            {
                capturedException = ExceptionDispatchInfo.Capture(ae);
            }
            catch (PathTooLongException plte)
            {
                capturedException = ExceptionDispatchInfo.Capture(plte);
            }
            catch (DirectoryNotFoundException dnfe)
            {
                capturedException = ExceptionDispatchInfo.Capture(dnfe);
            }
            catch (FileNotFoundException fnfe)
            {
                capturedException = ExceptionDispatchInfo.Capture(fnfe);
            }
            catch (IOException ioe)
            {
                capturedException = ExceptionDispatchInfo.Capture(ioe);
            }
            catch (UnauthorizedAccessException uae)
            {
                capturedException = ExceptionDispatchInfo.Capture(uae);
            }
            catch (NotSupportedException nse)
            {
                capturedException = ExceptionDispatchInfo.Capture(nse);
            }
            catch (Exception e)
            {
                capturedException = ExceptionDispatchInfo.Capture(e);
            }

            if (capturedException != null)
            {
                capturedException.Throw();
            }
            return txt;
        }

        private async Task<bool> AppendAllTextTask(string fullFilePath, string text)
        {
            ExceptionDispatchInfo capturedException = null;
            try
            {
                await
                    Task.Run(
                        () => { File.AppendAllText(fullFilePath, text); });
                return true;
            }
            catch (ArgumentNullException ane)
            {
                capturedException = ExceptionDispatchInfo.Capture(ane);
            }
            catch (ArgumentException ae)
            {
                capturedException = ExceptionDispatchInfo.Capture(ae);
            }
            catch (PathTooLongException plte)
            {
                capturedException = ExceptionDispatchInfo.Capture(plte);
            }
            catch (DirectoryNotFoundException dnfe)
            {
                capturedException = ExceptionDispatchInfo.Capture(dnfe);
            }
            catch (IOException ioe)
            {
                capturedException = ExceptionDispatchInfo.Capture(ioe);
            }
            catch (UnauthorizedAccessException uae)
            {
                capturedException = ExceptionDispatchInfo.Capture(uae);
            }
            catch (NotSupportedException nse)
            {
                capturedException = ExceptionDispatchInfo.Capture(nse);
            }
            catch (SecurityException se)
            {
                capturedException = ExceptionDispatchInfo.Capture(se);
            }
            catch (Exception e)
            {
                capturedException = ExceptionDispatchInfo.Capture(e);
            }

            if (capturedException != null)
            {
                capturedException.Throw();
            }
            return false;
        }

        private string GetAppFriendlyName()
        {
            string appFriendlyName = Process.GetCurrentProcess().ProcessName;

            appFriendlyName = appFriendlyName.Replace(" ", "_");
            var invalids = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());
            for (int i = 0; i < invalids.Length; i++)
            {
                appFriendlyName = appFriendlyName.Replace(invalids[i].ToString(), "_");
            }
            return appFriendlyName;
        }

        #endregion

        public async Task EmptyTempFolder(string pattern = null)
        {
            // This folder is under the current directory, not the root or temp folder; DeleteFile
            // combines the full enumerated paths with the root, and a rooted path stays unchanged.
            var tempPath = Path.Combine(Environment.CurrentDirectory, "Tmp");

            // Enumeration throws if the Tmp folder does not exist.
            var tmpItems = pattern == null
                ? Directory.EnumerateFiles(tempPath)
                : Directory.EnumerateFiles(tempPath, pattern);

            foreach (var tmpFileName in tmpItems)
            {
                await DeleteFile(tmpFileName);
            }
        }

    }
}
