using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml;
using System.Text;
using System.Text.RegularExpressions;

namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// Provides functions to format the value of a parameter according to the specified formatting methods.
    /// </summary>
    public class ParamFormatter
    {
        private const int BUFFER_SIZE = 256;

        /// <summary>
        /// Holds the replacement template for RegExReplaceMatchEvaluator. Because it is static,
        /// RegExReplace must set it right before each Regex.Replace that uses the evaluator.
        /// </summary>
        private static string MatchEvaluatorTemplate = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParamFormatter"/> class.
        /// </summary>
        public ParamFormatter()
        {
        }

        /// <summary>
        /// Compresses a specified byte array using the specified method.
        /// </summary>
        /// <param name="eKomprimierungArt">Compression Type: Zip, GZip</param>
        /// <param name="unzippedData">decompressed data</param>
        /// <returns>A compressed byte array</returns>
        private static byte[] Compress(EnumKomprimierungArt eKomprimierungArt, byte[] unzippedData)
        {
            // Any exception is caught and the method returns null. This includes an unsupported
            // compression kind that leaves the stream null.
            byte[] zippedData = null;
            try
            {
                MemoryStream memoryStream = new MemoryStream();
                Stream zipStream = null;

                if (eKomprimierungArt == EnumKomprimierungArt.ZIP)
                {
                    zipStream = new System.IO.Compression.DeflateStream(memoryStream, CompressionMode.Compress);
                }
                else if (eKomprimierungArt == EnumKomprimierungArt.GZIP)
                {
                    zipStream = new System.IO.Compression.GZipStream(memoryStream, CompressionMode.Compress);
                }

                zipStream.Write(unzippedData, 0, unzippedData.Length);

                zippedData = new byte[memoryStream.Length];
                memoryStream.Position = 0;
                memoryStream.Read(zippedData, 0, (int)memoryStream.Length);

                // Closing the compression stream writes the final compressed block and also closes
                // the memory stream. ToArray still works on a closed MemoryStream, so the result
                // is taken after Close.
                zipStream.Close();
                zippedData = memoryStream.ToArray();
                memoryStream.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
            }

            return zippedData;
        }

        /// <summary>
        /// Decompresses a byte array using a specified compression method.
        /// </summary>
        /// <param name="eKomprimierungArt">The kind of compression used on the data.</param>
        /// <param name="data">The compressed data</param>
        /// <returns>An uncompressed byte array</returns>
        private static byte[] Decompress(EnumKomprimierungArt eKomprimierungArt, byte[] data)
        {
            // Returns null on any failure, for example data that is not valid Deflate or GZip.
            byte[] decompressedData = null; ;
            try
            {
                byte[] bytes = new byte[BUFFER_SIZE];
                Stream DecompressionStream = null;
                List<byte[]> list = new List<byte[]>();
                int intReadCount = 0;
                int intDecompressedLength = 0;

                MemoryStream memoryStream = new MemoryStream(data);

                if (eKomprimierungArt == EnumKomprimierungArt.ZIP)
                {
                    DecompressionStream = new DeflateStream(memoryStream, CompressionMode.Decompress);
                }
                else if (eKomprimierungArt == EnumKomprimierungArt.GZIP)
                {
                    DecompressionStream = new GZipStream(memoryStream, CompressionMode.Decompress);
                }

                // Read may return fewer than BUFFER_SIZE bytes before the end. Short reads are
                // copied into an exact-size array, so the total length is the sum of the counts.
                while ((intReadCount = DecompressionStream.Read(bytes, 0, BUFFER_SIZE)) > 0)
                {
                    if (intReadCount == BUFFER_SIZE)
                    {
                        list.Add(bytes);

                        // A full buffer is stored as is, so a fresh one is needed to keep the next
                        // read from overwriting it.
                        bytes = new byte[BUFFER_SIZE];
                    }
                    else
                    {
                        byte[] bytes1B = new byte[intReadCount];
                        Array.Copy(bytes, 0, bytes1B, 0, intReadCount);
                        list.Add(bytes1B);
                    }

                    intDecompressedLength += intReadCount;
                }

                // Example: reads of 256, 256 and 88 bytes give a 600-byte result.
                decompressedData = new byte[intDecompressedLength];

                int intPosition = 0;
                foreach (byte[] b in list)
                {
                    Array.Copy(b, 0, decompressedData, intPosition, b.Length);
                    intPosition = intPosition + b.Length;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
            }

            return decompressedData;
        }


        /// <summary>
        /// Decompresses the specified byte array value using Zip
        /// </summary>
        /// <param name="byteArrayValue">A parameters value</param>
        /// <returns>A byte array decompressed using Zip</returns>
        public static byte[] FromZip(byte[] byteArrayValue)
        {
            return Decompress(EnumKomprimierungArt.ZIP, byteArrayValue);
        }

        /// <summary>
        /// Decompresses the specified byte array value using GZip
        /// </summary>
        /// <param name="byteArrayValue">A parameters value</param>
        /// <returns>A byte array decompressed using GZip</returns>
        public static byte[] FromGZip(byte[] byteArrayValue)
        {
            return Decompress(EnumKomprimierungArt.GZIP, byteArrayValue);
        }

        /// <summary>
        /// Compresses the specified byte array value using Zip
        /// </summary>
        /// <param name="byteArrayValue">A parameters value</param>
        /// <returns>A byte array compressed using Zip</returns>
        public static byte[] ToZip(byte[] byteArrayValue)
        {
            return Compress(EnumKomprimierungArt.ZIP, byteArrayValue);
        }

        /// <summary>
        /// Compresses the specified byte array value using GZip
        /// </summary>
        /// <param name="byteArrayValue">A parameters value</param>
        /// <returns>A byte array compressed using GZip</returns>
        public static byte[] ToGZip(byte[] byteArrayValue)
        {
            return Compress(EnumKomprimierungArt.GZIP, byteArrayValue);
        }

        /// <summary>
        /// Decodes a base64 encoded byte array
        /// </summary>
        /// <param name="byteArrayValue">A parameter's value</param>
        /// <returns>The base64 decoded byte array</returns>
        public static byte[] FromBase64(byte[] byteArrayValue)
        {
            // The bytes are read as ASCII text. Invalid Base64 throws FormatException, which is
            // not caught here.
            return Convert.FromBase64String(Encoding.ASCII.GetString(byteArrayValue));
        }

        /// <summary>
        /// Decodes a HEX encoded byte array
        /// </summary>
        /// <param name="byteArrayValue">A parameter's value</param>
        /// <returns>The HEX decoded byte array</returns>
        public static byte[] FromHex(byte[] byteArrayValue)
        {
            string encodedValue = Encoding.ASCII.GetString(byteArrayValue);
            // Two hex digits make one byte, e.g. "0AFF" gives 0x0A, 0xFF. With an odd character
            // count the last character is not decoded.
            int bytesLength = encodedValue.Length / 2;
            byte[] decodedValue = new byte[bytesLength];

            for (int offset = 0; offset < bytesLength; ++offset)
            {
                decodedValue[offset] = Convert.ToByte(encodedValue.Substring(offset * 2, 2), 16);
            }

            return decodedValue;
        }


        /// <summary>
        /// Encodes a byte array using base64
        /// </summary>
        /// <param name="byteArrayValue">A parameter's value</param>
        /// <returns>The base64 encoded byte array</returns>
        public static byte[] ToBase64(byte[] byteArrayValue)
        {
            string strBase64 = Convert.ToBase64String(byteArrayValue);

            return Encoding.ASCII.GetBytes(strBase64);
        }


        /// <summary>
        /// Performs an xPath on the specified encoded byte array and returns the result.
        /// </summary>
        /// <param name="byteArrayValue">A parameter's value</param>
        /// <param name="strFormatTemplate">The xPath format template</param>
        /// <param name="encoding">The encoding of the initial byte array</param>
        /// <returns>The shortened byte array</returns>
        public static byte[] MultiSelectXPath(byte[] byteArrayValue, string strFormatTemplate, Encoding encoding)
        {
            string sElementName = "select";
            string strBuffer = encoding.GetString(byteArrayValue);
            XmlDocument xmlDocument = new XmlDocument();
            // Wrapping the text in a single root element lets fragments with several top-level
            // elements load as one document.
            string strBufferAsRootnode = "<" + sElementName + ">" + strBuffer + "</" + sElementName + ">";

            xmlDocument.LoadXml(strBufferAsRootnode);

            // Example: "[a][b]" selects //select/a and //select/b and returns their inner XML
            // joined by a colon. At least two paths are required. Paths cannot contain square
            // brackets, since those are the separators.
            string[] delimiters = { "[", "][", "]" };
            string[] xPath = strFormatTemplate.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);

            XmlNode xmlNode1 = xmlDocument.SelectSingleNode("//" + sElementName + "/" + xPath[0]);
            XmlNode xmlNode2 = xmlDocument.SelectSingleNode("//" + sElementName + "/" + xPath[1]);

            string strReturnValue = string.Empty;

            // If either node is missing, the result is empty.
            if ((xmlNode1 != null) && (xmlNode2 != null))
            {
                strReturnValue = xmlNode1.InnerXml + ":" + xmlNode2.InnerXml;
            }

            return encoding.GetBytes(strReturnValue);
        }

        /// <summary>
        /// Formats - using the match evaluator template - strings with regular expressions
        /// </summary>
        /// <param name="match">A match of a regular expression</param>
        /// <returns>The result of the regex prepared by the template</returns>
        private static string RegExReplaceMatchEvaluator(Match match)
        {
            return MatchEvaluatorTemplate.Replace("%MATCH%", match.ToString());
        }

        /// <summary>
        /// Formats a value using regular expressions (regex) and the specified encoding
        /// </summary>
        /// <param name="byteArrayValue">A parameter's values</param>
        /// <param name="strFormatTemplate">The regex format template</param>
        /// <param name="encoding">The encoding</param>
        public static byte[] RegExReplace(byte[] byteArrayValue, string strFormatTemplate, Encoding encoding)
        {
            string strBuffer = encoding.GetString(byteArrayValue);

            // Example: "[\d+][<%MATCH%>]" gives a pattern and a replacement. Patterns and
            // replacements cannot contain square brackets, since those are the separators.
            string[] delimiters = { "[", "][", "]" };
            string[] expressions = strFormatTemplate.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);

            string strReturnValue = string.Empty;

            // Singleline is used throughout so that '.' also matches line breaks.
            if (expressions.Length > 1)
            {
                // With %MATCH%, the evaluator substitutes each match into the template. Otherwise
                // the replacement uses normal .NET substitution syntax such as $1.
                if (expressions[1].Contains("%MATCH%"))
                {
                    MatchEvaluatorTemplate = expressions[1];
                    strReturnValue = Regex.Replace(strBuffer, expressions[0],
                        new MatchEvaluator(RegExReplaceMatchEvaluator),
                        RegexOptions.Singleline);
                }
                else
                {
                    strReturnValue = Regex.Replace(strBuffer, expressions[0], expressions[1], RegexOptions.Singleline);
                }
            }
            else if (expressions.Length == 1)
            {
                // A single expression deletes every match. An empty template leaves the result
                // empty.
                strReturnValue = Regex.Replace(strBuffer, expressions[0], string.Empty, RegexOptions.Singleline);
            }

            return encoding.GetBytes(strReturnValue);
        }

        /// <summary>
        /// Formats a parameter's value using the specified formatting rules.
        /// </summary>
        /// <param name="paramValue">Parameter Value</param>
        /// <param name="formatTemplate">The format template.</param>
        /// <returns>Formatted parameter value</returns>
        public static string FormatParamValue(string paramValue, string formatTemplate)
        {
            // Bytes start in the system default code page. The chosen encoding only affects the
            // final decode; the XPath and regex steps always use the default encoding.
            Encoding encodingDefault = Encoding.Default;
            string encodingName = encodingDefault.BodyName;
            byte[] byteArrayValue = Encoding.Default.GetBytes(paramValue);

            // Tokens are the texts between angle brackets, applied left to right. For example,
            // "<FROMBASE64><FROMGZIP><UTF8>" Base64-decodes, then GZip-decompresses, then decodes
            // the result as UTF-8. Matching is case-sensitive, FromHex is spelled in mixed case,
            // and unknown tokens are ignored.
            MatchCollection matchCollection = Regex.Matches(formatTemplate, "(?<=^<|><).+?(?=><|>$)", RegexOptions.Singleline);

            foreach (Match match in matchCollection)
            {
                string matchValue = match.Value;
                matchValue = matchValue.TrimStart('<');
                matchValue = matchValue.TrimEnd('>');

                switch (matchValue)
                {
                    // DONOTHING returns the original value at once, discarding all other tokens,
                    // including earlier ones.
                    case "DONOTHING":
                        return paramValue;

                    case "FROMZIP":
                        byteArrayValue = FromZip(byteArrayValue);
                        break;

                    case "FROMGZIP":
                        byteArrayValue = FromGZip(byteArrayValue);
                        break;

                    case "TOZIP":
                        byteArrayValue = ToZip(byteArrayValue);
                        break;

                    case "TOGZIP":
                        byteArrayValue = ToGZip(byteArrayValue);
                        break;

                    case "FROMBASE64":
                        byteArrayValue = FromBase64(byteArrayValue);
                        break;

                    case "TOBASE64":
                        byteArrayValue = ToBase64(byteArrayValue);
                        break;

                    case "FromHex":
                        byteArrayValue = FromHex(byteArrayValue);
                        break;

                    // Encoding tokens only record a name. The last one wins and is used when the
                    // bytes are turned back into text.
                    case "UNICODE":
                        encodingName = matchValue;
                        break;

                    case "UTF32":
                        encodingName = matchValue;
                        break;

                    case "UTF8":
                        encodingName = matchValue;
                        break;

                    case "UTF7":
                        encodingName = matchValue;
                        break;

                    case "ISO-8859-1":
                        encodingName = matchValue;
                        break;

                    default:
                        if (matchValue.StartsWith("MultiSel.XPath"))
                        {
                            byteArrayValue = MultiSelectXPath(byteArrayValue, matchValue.Replace("MultiSel.XPath", ""), encodingDefault);
                        }
                        else if (matchValue.StartsWith("RegEx.Replace"))
                        {
                            byteArrayValue = RegExReplace(byteArrayValue, matchValue.Replace("RegEx.Replace", ""), encodingDefault);
                        }

                        break;
                }
            }


            string newParamValue = string.Empty;
            // A <VALUE> placeholder makes the template a text pattern: the original value is
            // inserted and all byte transformations are discarded.
            if (formatTemplate.Contains("<VALUE>"))
            {
                newParamValue = formatTemplate.Replace("<VALUE>", paramValue);
                return newParamValue;
            }

            switch (encodingName)
            {
                case "UNICODE":
                    newParamValue = Encoding.Unicode.GetString(byteArrayValue);
                    break;

                case "UTF32":
                    newParamValue = Encoding.UTF32.GetString(byteArrayValue);
                    break;

                case "UTF8":
                    newParamValue = Encoding.UTF8.GetString(byteArrayValue);
                    break;

                case "UTF7":
                    newParamValue = Encoding.UTF7.GetString(byteArrayValue);
                    break;

                case "ISO-8859-1":
                    newParamValue = Encoding.GetEncoding("ISO-8859-1").GetString(byteArrayValue);
                    break;

                default:
                    newParamValue = encodingDefault.GetString(byteArrayValue);
                    break;
            }

            return newParamValue;
        }
    }
}
