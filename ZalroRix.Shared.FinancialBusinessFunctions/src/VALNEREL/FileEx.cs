using System;
using System.IO;
using System.Text;
using System.Web;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL;

namespace ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL
{
    /// <summary>
    /// Read file contents, e.g. payment.xml, sepapaymentMsg.sct, batch.xml and gbil.xml
    /// </summary>
    public static class FileEx
    {
        private const string DefaultCharset = "ISO-8859-1";

        /// <summary>
        /// Read XML data (encoding has to be set in first line of file)
        /// </summary>
        /// <param name="pathFileName">Path and name of the file.</param>
        /// <param name="data">The file content.</param>
        /// <returns>True, if the file has been read.</returns>
        internal static bool ReadDataFromFile(string pathFileName, out string data)
        {
            // The encoding comes from the XML declaration; the ASCII retry below only runs if
            // reading with this encoding throws.
            var encoding = XmlFunctions.GetXmlEncoding(pathFileName);
            bool isOk = ReadDataFromFile(pathFileName, encoding, out data);

            if (!isOk)
            {
                // A second failure logs again with the ASCII encoding, so one unreadable file
                // produces two error entries.
                isOk = ReadDataFromFile(pathFileName, Encoding.ASCII, out data);
            }

            return isOk;
        }

        /// <summary>
        /// Read data (e.g. zip, mp4) into data
        /// </summary>
        /// <param name="pathFileName">Path and name of the file.</param>
        /// <param name="data">The file content.</param>
        /// <returns>True, if the file has been read.</returns>
        internal static bool ReadDataFromFile(string pathFileName, out byte[] data)
        {
            data = null;
            bool isOk = false;

            // A missing file returns false with data null and logs nothing; read errors from
            // ReadAllBytes are not caught.
            if (File.Exists(pathFileName))
            {
                data = File.ReadAllBytes(pathFileName);
                isOk = true;
            }

            return isOk;
        }

        /// <summary>
        /// Static field; it is initialized on first use of the class. Only an explicit caller of
        /// the three-argument overload uses it.
        /// </summary>
        internal static Encoding DefaultFileEncoding = Encoding.GetEncoding(DefaultCharset);

        /// <summary>
        /// Read text data using the specified encoding
        /// </summary>
        /// <param name="pathFileName">Path and name of the file.</param>
        /// <param name="encoding">Encoding of the file.</param>
        /// <param name="data">The file content.</param>
        /// <returns>True, if the file has been read.</returns>
        internal static bool ReadDataFromFile(string pathFileName, Encoding encoding, out string data)
        {
            data = null;
            bool isOk = false;

            // A missing file is not logged; only a read that throws is.
            if (File.Exists(pathFileName))
            {
                try
                {
                    data = File.ReadAllText(pathFileName, encoding);
                    isOk = true;
                }
                catch (Exception e)
                {
                    // The whole file is read a second time and Base64-encoded into the log and
                    // exception data; a large file makes a large log entry, and if this read
                    // throws, the content is logged as empty.
                    string bytesString;
                    try
                    {
                        bytesString = Convert.ToBase64String(File.ReadAllBytes(pathFileName));
                    }
                    catch (Exception)
                    {
                        bytesString = string.Empty;
                    }
                    e.AddData("pathFileName", pathFileName);
                    e.AddData("encoding", encoding);
                    e.AddData("content", bytesString);
                    var msg = $"Error reading file \"{pathFileName}\" using encoding '{encoding}'. Data = \"{bytesString}\"" ;
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Technical,  msg, e);
                }
            }

            // False means the file is missing or could not be decoded; data is then null.
            return isOk;
        }
    }
}
