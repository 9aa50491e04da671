using System;
using System.IO;
using System.Text;

#pragma warning disable 1591
namespace ZalroRix.Shared.Core
{
    //http://de.wikipedia.org/wiki/Byte_Order_Mark
    //http://unicode.org/faq/utf_bom.html#BOM
    //http://msdn.microsoft.com/en-us/goglobal/bb688113.aspx
    //default values: http://www.iana.org/assignments/character-sets/character-sets.xml

    #region FileFormat

    /// <summary>
    /// Class for file format helper methods
    /// </summary>
    public class FileFormat
    {
        /// <summary>
        /// Default file encoding is ISO-8859-1. Impor/export usually run on windows client.
        /// ISO-8859-1 on windows means codepage: 1252 (iso-8859-1), too.
        /// ThrowExceptionForInvalidCharacters on export because C3, C4 reports are in UTF-8.
        /// </summary>
        public static readonly Encoding DefaultFileEncoding = Encoding.GetEncoding("ISO-8859-1");

        public const string DefaultCharset = "ISO-8859-1";

        private const string FormatBinaryData = "[{0} ({1}, {2} Bytes)]";

        /// <summary>
        /// Gibt eine kurzen Text zu einer Datei zurück. Versucht zu erkennen, ob die Datei Text oder Binärdaten enthält
        /// und bereitet die Ausgabe dann entsprechend auf. Wird von der Logging-Funktion genutzt.
        /// </summary>
        /// <param name="fileContent">Inhalt der Datei</param>
        /// <returns>Ergebnis</returns>
        public static string GetFileContentForLogging(byte[] fileContent)
        {
            // Stays null only when fileContent is null, which is the one case where null is
            // returned.
            string result = null;

            if (fileContent != null)
            {
                // PDF
                if (IsPdfFile(fileContent))
                {
                    // PDF is checked first and wins, so later checks run only while result is
                    // still null.
                    result = string.Format(FormatBinaryData, Strings.PdfFile, Strings.BinaryData, fileContent.Length);
                }

                // targz
                if (result == null && UserContext.Instance.IsEnabled(Feature.EDocumentCenter) && IsTarGzFile(fileContent))
                {
                    // tar.gz and tar are only recognised when the EDocumentCenter feature is
                    // enabled; otherwise such content falls through to the text branch.
                    result = string.Format(FormatBinaryData, Strings.TargzFile, Strings.BinaryData, fileContent.Length);
                }

                // tar
                if (result == null && UserContext.Instance.IsEnabled(Feature.EDocumentCenter) && IsTarFile(fileContent))
                {
                    result = string.Format(FormatBinaryData, Strings.TarFile, Strings.BinaryData, fileContent.Length);
                }

                // Es ist scheinbar Text, in Huellen verpacken (um potentielle abgeschnittene Multibyte Zeichen zu verstecken)
                if (result == null)
                {
                    // zuerst konvertieren, vor dem left
                    result = TryGetString(DefaultFileEncoding, fileContent).Left(10000);
                }
                else
                {
                    // binary => verschlüsselt, kodieren
                    string encoded = EncodeData(fileContent, 10000);
                    result += string.Format(", Content = {0}", encoded);
                }
            }

            return result;
        }

        /// <summary>
        /// Prüfung auf Dateityp werden durchgeführt
        /// </summary>
        /// <param name="fileContent">Dateiinhalt</param>
        /// <returns>Ist es eine Tar Datei ?</returns>
        public static bool IsTarGzFile(byte[] fileContent)
        {
            bool result = false;
            // Needs at least four bytes although only three are read, so a three-byte gzip header
            // alone is not recognised.
            if (fileContent.Length > 3)
            {
                var b0 = fileContent[0];
                var b1 = fileContent[1];
                var b2 = fileContent[2];

                // Magic Word for tarGz : 1F8B08
                if (b0 == 0x1f && b1 == 0x8b && b2 == 0x08)
                {
                    result = true;
                }
            }

            return result;
        }

        public static bool IsTarFile(byte[] fileContent)
        {
            bool result = false;

            // Requires more than 262 bytes so indexes 257 to 261 are in range.
            if (fileContent.Length > (257 + 5))
            {
                var b257 = fileContent[257];
                var b258 = fileContent[258];
                var b259 = fileContent[259];
                var b260 = fileContent[260];
                var b261 = fileContent[261];

                // Magic Word for tar (inside the header) : ustar
                if (b257 == 0x75 && b258 == 0x73 && b259 == 0x74 && b260 == 0x61 && b261 == 0x72)
                {
                    result = true;
                }
            }

            return result;
        }

        public static bool IsPdfFile(byte[] fileContent)
        {
            // Prüfung auf Dateityp werden durchgeführt
            string str = TryGetString(DefaultFileEncoding, fileContent, 0, Math.Min(fileContent.Length, 1024));

            // erst auf den Anfang prüfen
            bool bRet = str?.StartsWith("%PDF") ?? false;

            if (!bRet)
            {
                // nicht am Anfang: PDF Version deklariert im Header (1.7)
                bRet = str.IndexOf("%PDF-") != -1;
            }

            return bRet;
        }

        public static bool IsHtmlFile(byte[] fileContent)
        {
            // Up to 10000 bytes are decoded; detection needs both an html and a head tag, compared
            // case-insensitively in the current culture.
            string str = TryGetString(DefaultFileEncoding, fileContent, 0, Math.Min(fileContent.Length, 10000));

            if (str == null)
            {
                return false;
            }

            // <html>, <head> und <body> dürfen nicht mehrfach im Dokument vorkommen und müssen wenn dann zwingend auftreten
            // wenn <html> vorhanden, dann zusätzliche <head>, bzw <body>
            return str.IndexOf("<html", StringComparison.CurrentCultureIgnoreCase) != -1 &&
                   str.IndexOf("<head", StringComparison.CurrentCultureIgnoreCase) != -1;
        }

        /// <summary>
        /// Kodiert ein Byte-Array mit einer XOR verknüpften Base64-Codierung.
        /// </summary>
        /// <param name="data">Zu kodierendes Byte-Array</param>
        /// <param name="maxLength">Länge der zu kodierenden Datei</param>
        /// <returns></returns>
        public static string EncodeData(byte[] data, int maxLength = int.MaxValue)
        {
            // Only the first maxLength bytes are encoded; the rest is dropped, so DecodeData of
            // the result returns a shorter array.
            int len = Math.Min(data.Length, maxLength);
            var newData = new byte[len];

            // The fixed seed makes the key stream repeatable, so DecodeData can undo the XOR with
            // the same sequence; changing the seed here or there breaks decoding of existing logs.
            var rand = new Random(473492347);

            for (int i = 0; i < len; i++)
            {
                // XOR with the same byte twice restores the original, which is what makes
                // DecodeData the exact inverse.
                byte b = (byte)(data[i] ^ rand.Next(256));
                newData[i] = b;
            }

            return Convert.ToBase64String(newData);
        }

        /// <summary>
        /// Dekodiert einen Base64-String mit einer XOR codierten Base64-Codierung zurück in ein Byte-Array.
        /// </summary>
        /// <param name="base64">Codierter Base64-String</param>
        /// <returns></returns>
        public static byte[] DecodeData(string base64)
        {
            byte[] data = Convert.FromBase64String(base64);

            var rand = new Random(473492347);

            for (int i = 0; i < data.Length; i++)
            {
                // Decodes in place over the Base64 bytes; the i-th random draw must match the one
                // used by EncodeData.
                data[i] = (byte)(data[i] ^ rand.Next(256));
            }

            return data;
        }

        public static void DecodeData(string hex, string fileName)
        {
            // The parameter expects Base64 text, as produced by EncodeData, despite its name.
            byte[] data = DecodeData(hex);

            File.WriteAllBytes(fileName, data);
        }

        /// <summary>
        /// Gibt String aus einem Byte-Array in der richtigen Codierung wieder
        /// </summary>
        /// <param name="encoding">Richtiges Encoding</param>
        /// <param name="data">Ein byte[] Array</param>
        /// <returns>Den binären Daten entsprechender String</returns>
        public static String TryGetString(Encoding encoding, byte[] data)
        {
            if (data == null)
            {
                return null;
            }

            return TryGetString(encoding, data, 0, data.Length);
        }

        /// <summary>
        /// Gibt String aus einem Byte-Array in der richtigen Codierung wieder
        /// </summary>
        /// <param name="encoding">Richtiges Encoding</param>
        /// <param name="data">Ein byte[] Array</param>
        /// <param name="index">offset</param>
        /// <param name="count">.. und länge</param>
        /// <returns>Den binären Daten entsprechender String</returns>
        public static String TryGetString(Encoding encoding, byte[] data, int index, int count)
        {
            String str = null;

            if (data != null)
            {
                try
                {
                    // ISO-8859-1 maps every byte to a character, so with the default encoding this
                    // rarely fails; other encodings may throw and yield null.
                    str = encoding.GetString(data, index, count);
                }
                catch (DecoderFallbackException dfe)
                {
                    // Decoding failures are logged and swallowed; callers must treat a null result
                    // as undecodable.
                    Log.LogManager.Instance.WriteLogMsg(Log.LogManager.LogLevel.Information, Log.LogManager.LogType.Technical, "TryDecode failed: A fallback occurred.", dfe);
                }
                catch (ArgumentException ae)
                {
                    Log.LogManager.Instance.WriteLogMsg(Log.LogManager.LogLevel.Information, Log.LogManager.LogType.Technical, "TryDecode failed: The byte array contains invalid Unicode code points.", ae);
                }
            }

            return str;
        }
    }
    #endregion // FileFormat
}
