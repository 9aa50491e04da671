/*
 * Wraps one RSA key provider, first obtained at 2048 bits from the injected crypto manager and
 * later replaceable through RsaKeys, LoadKeyFromBlob or ImportKey, and turns its key into the
 * forms EBICS key exchange needs. The two XML builders write the public modulus and exponent into
 * SignaturePubKeyOrderData or HIARequestOrderData documents by hand, with explicit CRLF and tab
 * layout. GetModulusString and GetExponentString give lowercase hex for display and hashing. Most
 * exporting methods check that a provider is present before they use it. GetBytes, IsHexDigit and
 * HexToByte parse blank-separated hex into bytes for ImportKey.
 */
using System;
using System.IO;
using System.Linq;
using XHelper.ServiceContracts;
using System.Globalization;
using System.Xml;
using System.Text;
using XHelper.ServiceContracts.Data;
using System.Security.Cryptography;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Ebics.Crypto
{
    // http://openebics.sourceforge.net/html/overview.php3
    // http://www.hbci-zka.de/ebics/versions.htm

    public class KeyHandling
    {
        /// <summary>
        /// Every export and import goes through this one provider, so replacing it via RsaKeys or
        /// importing into it changes what all later calls return.
        /// </summary>
        private IRSACryptoServiceProvider _rsa;

        public IRSACryptoServiceProvider RsaKeys { get => _rsa; set => _rsa = value; }

        /// <summary>
        /// Namespace of the SignaturePubKeyOrderData root in CreateXmlSigVersionA005. The HIA
        /// document takes its root namespace from the caller instead.
        /// </summary>
        private readonly string _XML_NS = "http://www.ebics.org/S001";
        /// <summary>
        /// XML Signature namespace, written with the ds prefix for RSAKeyValue, Modulus and
        /// Exponent in both order data documents.
        /// </summary>
        private readonly string _XML_NS_DS = "http://www.w3.org/2000/09/xmldsig#";

        private readonly int _KEY_SIZE = 2048;

        public KeyHandling(XHelper.ServiceContracts.ICryptoManager cryptoManager)
        {
            // The provider comes from the crypto manager at 2048 bits. A key loaded later with
            // LoadKeyFromBlob or ImportKey replaces its contents.
            _rsa = cryptoManager.GetRsaCryptoServiceProvider(_KEY_SIZE);
        }

        public byte[] GetKeyBlob()
        {
            if (_rsa == null)
            {
                throw new Exception("No RSA key loaded.");
            }
            // Passing true includes the private parameters, so the blob can restore the full key
            // pair through LoadKeyFromBlob.
            return _rsa.ExportCspBlob(true);
        }

        public void LoadKeyFromBlob(string base64String)
        {
            // Expects the base64 text of a blob such as GetKeyBlob returns. Invalid base64 makes
            // Convert.FromBase64String throw a FormatException before the provider is touched.
            _rsa.ImportCspBlob(Convert.FromBase64String(base64String));
        }

        public void GetPubKeyParameter(out byte[] modulus, out byte[] exponent)
        {
            if(_rsa==null)
            {
                throw new Exception("No RSA key loaded.");
            }

            // Passing false exports only the public modulus and exponent.
            RSAParams key = _rsa.ExportParameters(false);
            //Include leading 0 (Sign) 
            var leadingZero = new byte[1];
            // A 256-byte modulus of a 2048-bit key becomes 257 bytes starting with 0x00. Readers
            // that treat the value as a signed big-endian integer then see it as positive. The
            // zero is added whatever the top bit is, and the exponent is passed through unchanged.
            modulus = leadingZero.Concat(key.Modulus).ToArray();
            exponent = key.Exponent;
        }

        // http://openebics.sourceforge.net/html/ebics/section_I.php3

        // http://www.w3.org/TR/xmldsig-core/ 

        public void CreateXmlSigVersionA005(string partnerId, string userId, out string signaturePubKeyOrderData)
        {
            if (_rsa == null)
            {
                throw new Exception("No RSA key loaded.");
            }

            byte[] modulus;
            byte[] exponent;

            XmlWriterSettings settings = new XmlWriterSettings();
            // Pruefung auf CR+LF statt in XMLSpy nur LF: <$CR><$LF><sic:SignaturePubKeyOrderData version="..." xmlns:sic="...">
            //$LF<sic:SignaturePubKeyInfo>$LF<sic:PubKeyValue>$LF<ds:...>$LF...$LF...$LF</ds:...>$LF...<sic:TimeStamp>...</sic:TimeStamp>$LF</sic:...>$LF 
            //<sic:SignatureVersion>...</sic:SignatureVersion>$LF</sic:...>$LF<sic:PartnerID>...</sic:PartnerID>$LF<sic:UserID>...</sic:UserID>$LF</sic:...> 
            settings.NewLineChars = "\r\n";
            // Replace turns line breaks inside written text into CRLF. No indenting is configured,
            // so the layout between elements comes only from the explicit WriteWhitespace calls.
            settings.NewLineHandling = NewLineHandling.Replace;

            StringBuilder modulusStrBuilder = new StringBuilder();
            // Writing into a StringBuilder makes the writer declare utf-16 in the XML declaration,
            // which is patched at the end.
            XmlWriter writer = XmlWriter.Create(modulusStrBuilder, settings);

            writer.WriteStartDocument();
            writer.WriteWhitespace("\r\n");
            writer.WriteStartElement("SignaturePubKeyOrderData", _XML_NS); // root element
            writer.WriteWhitespace("\r\n\t");
            writer.WriteStartElement("SignaturePubKeyInfo");
            writer.WriteWhitespace("\r\n\t\t");
            writer.WriteStartElement("PubKeyValue");
            writer.WriteWhitespace("\r\n\t\t\t");
            // Only the RSAKeyValue subtree carries the ds prefix and XML Signature namespace. The
            // surrounding order data elements are written without a namespace argument.
            writer.WriteStartElement("ds", "RSAKeyValue", _XML_NS_DS);
            writer.WriteWhitespace("\r\n\t\t\t\t");
            writer.WriteStartElement("ds", "Modulus", _XML_NS_DS);
            // Reads this instance's own public key, so the document describes the key held in
            // _rsa, including the added leading zero byte.
            GetPubKeyParameter(out modulus, out exponent);
            writer.WriteBase64(modulus, 0, modulus.Length);
            writer.WriteEndElement();
            writer.WriteWhitespace("\r\n\t\t\t\t");
            writer.WriteStartElement("ds", "Exponent", _XML_NS_DS);
            writer.WriteBase64(exponent, 0, exponent.Length);
            writer.WriteEndElement();
            writer.WriteWhitespace("\r\n\t\t\t");
            writer.WriteEndElement();
            writer.WriteWhitespace("\r\n\t\t");
            // UTC time in round-trip format ending in Z, taken while the document is written. It
            // sits inside PubKeyValue after RSAKeyValue.
            writer.WriteElementString("TimeStamp", DateTime.Now.ToUniversalTime().ToString("o"));
            writer.WriteWhitespace("\r\n\t\t");
            // Closes PubKeyValue, so SignatureVersion follows as the last child of
            // SignaturePubKeyInfo.
            writer.WriteEndElement();
            writer.WriteWhitespace("\r\n\t\t");
            writer.WriteElementString("SignatureVersion", "A005");
            writer.WriteWhitespace("\r\n\t");
            // Closes SignaturePubKeyInfo, so PartnerID and UserID become direct children of the
            // root.
            writer.WriteEndElement();
            writer.WriteWhitespace("\r\n\t");

            writer.WriteElementString("PartnerID", partnerId);
            writer.WriteWhitespace("\r\n\t");

            writer.WriteElementString("UserID", userId);
            writer.WriteWhitespace("\r\n");
            writer.WriteEndElement();
            writer.WriteEndDocument();
            // Disposing flushes the remaining output into the StringBuilder; reading it earlier
            // could miss the tail.
            writer.Dispose();

            // Only the declaration's encoding label changes, e.g. encoding="utf-16" becomes
            // encoding="utf-8". The result is still a .NET string, and the caller must encode it
            // as UTF-8 for the label to hold.
            signaturePubKeyOrderData = modulusStrBuilder.ToString().Replace("\"utf-16\"", "\"utf-8\"");
        }

        /// <summary>
        /// Builds the HIA order data with two keys. The authKey argument's public key goes under
        /// AuthenticationPubKeyInfo (X002) and this instance's key under EncryptionPubKeyInfo
        /// (E002), so this has to be called on the instance holding the encryption key. The root
        /// namespace is the caller's ebicsXmlns; layout, time stamps and the encoding patch work as
        /// in CreateXmlSigVersionA005.
        /// </summary>
        public void CreateXmlKeyVersionXandE002(KeyHandling authKey, string partnerId, string userId, string ebicsXmlns, out string pubKeyOrderData)
        {

            // Only this instance is checked here. A missing authentication key surfaces from
            // authKey.GetPubKeyParameter.
            if (_rsa == null)
            {
                throw new Exception("No RSA key loaded.");
            }

            byte[] modulus;
            byte[] exponent;

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.NewLineChars = "\r\n";
            settings.NewLineHandling = NewLineHandling.Replace;

            StringBuilder modulusStrBuilder = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(modulusStrBuilder, settings);

            writer.WriteStartDocument();
            writer.WriteWhitespace("\r\n");
            writer.WriteStartElement("HIARequestOrderData", ebicsXmlns); // root element
            writer.WriteWhitespace("\r\n\t");



            writer.WriteStartElement("AuthenticationPubKeyInfo");
            writer.WriteWhitespace("\r\n\t\t");
            writer.WriteStartElement("PubKeyValue");
            writer.WriteWhitespace("\r\n\t\t\t");
            writer.WriteStartElement("ds", "RSAKeyValue", _XML_NS_DS);
            writer.WriteWhitespace("\r\n\t\t\t\t");
            writer.WriteStartElement("ds", "Modulus", _XML_NS_DS);
            // Reads the other instance's key, unlike the encryption block below, which uses _rsa.
            authKey.GetPubKeyParameter(out modulus, out exponent);
            writer.WriteBase64(modulus, 0, modulus.Length);
            writer.WriteEndElement();
            writer.WriteWhitespace("\r\n\t\t\t\t");
            writer.WriteStartElement("ds", "Exponent", _XML_NS_DS);
            writer.WriteBase64(exponent, 0, exponent.Length);
            writer.WriteEndElement();
            writer.WriteWhitespace("\r\n\t\t\t");
            writer.WriteEndElement();
            writer.WriteWhitespace("\r\n\t\t");
            writer.WriteElementString("TimeStamp", DateTime.Now.ToUniversalTime().ToString("o"));
            writer.WriteWhitespace("\r\n\t\t");
            writer.WriteEndElement();
            writer.WriteWhitespace("\r\n\t\t");
            writer.WriteElementString("AuthenticationVersion", "X002");
            writer.WriteWhitespace("\r\n\t");
            writer.WriteEndElement();
            writer.WriteWhitespace("\r\n\t");

            writer.WriteStartElement("EncryptionPubKeyInfo");
            writer.WriteWhitespace("\r\n\t\t");
            writer.WriteStartElement("PubKeyValue");
            writer.WriteWhitespace("\r\n\t\t\t");
            writer.WriteStartElement("ds", "RSAKeyValue", _XML_NS_DS);
            writer.WriteWhitespace("\r\n\t\t\t\t");
            writer.WriteStartElement("ds", "Modulus", _XML_NS_DS);
            GetPubKeyParameter(out modulus, out exponent);
            writer.WriteBase64(modulus, 0, modulus.Length);
            writer.WriteEndElement();
            writer.WriteWhitespace("\r\n\t\t\t\t");
            writer.WriteStartElement("ds", "Exponent", _XML_NS_DS);
            writer.WriteBase64(exponent, 0, exponent.Length);
            writer.WriteEndElement();
            writer.WriteWhitespace("\r\n\t\t\t");
            writer.WriteEndElement();
            writer.WriteWhitespace("\r\n\t\t");
            // A separate time stamp is taken for the encryption key, so it can differ slightly
            // from the authentication one.
            writer.WriteElementString("TimeStamp", DateTime.Now.ToUniversalTime().ToString("o"));
            writer.WriteWhitespace("\r\n\t\t");
            writer.WriteEndElement();
            writer.WriteWhitespace("\r\n\t\t");
            writer.WriteElementString("EncryptionVersion", "E002");
            writer.WriteWhitespace("\r\n\t");
            writer.WriteEndElement();
            writer.WriteWhitespace("\r\n\t");

            writer.WriteElementString("PartnerID", partnerId);
            writer.WriteWhitespace("\r\n\t");

            writer.WriteElementString("UserID", userId);
            writer.WriteWhitespace("\r\n");
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Dispose();

            pubKeyOrderData = modulusStrBuilder.ToString().Replace("\"utf-16\"", "\"utf-8\"");

        }

        /// <summary>
        /// Same version string as the one written into SignatureVersion, used by the letter.
        /// </summary>
        public string GetEuKeyType()
        {
            return "A005";
        }

        /// <summary>
        /// Matches the AuthenticationVersion element written by CreateXmlKeyVersionXandE002.
        /// </summary>
        public string GetAuthKeyType()
        {
            return "X002";
        }

        /// <summary>
        /// Matches the EncryptionVersion element written by CreateXmlKeyVersionXandE002.
        /// </summary>
        public string GetCryptKeyType()
        {
            return "E002";
        }

        /// <summary>
        /// Writes two lowercase hex digits per byte, plus a blank after each byte when withBlanks
        /// is set. {0x0A, 0xFF} gives "0a ff " with blanks and "0aff" without; an empty array gives
        /// an empty string.
        /// </summary>
        private static string ToHexString(byte[] bytes, bool withBlanks)
        {
            int blanks = withBlanks ? 3 : 2;
            char[] hexDigits =
                {
                    '0', '1', '2', '3', '4', '5', '6', '7',
                    '8', '9', 'a', 'b', 'c', 'd', 'e', 'f'
                };

            var chars = new char[bytes.Length * blanks];
            for (int i = 0; i < bytes.Length; i++)
            {
                int b = bytes[i];
                // High nibble first: 0xA6 >> 4 = 10 selects 'a', and 0xA6 & 0x0F = 6 selects '6'.
                chars[i * blanks] = hexDigits[b >> 4];
                chars[i * blanks + 1] = hexDigits[b & 0x0F];
                if (withBlanks)
                    chars[i * blanks + 2] = ' ';
            }

            return new string(chars);
        }

        public string GetExponentString(bool withBlanks)
        {
            if (_rsa == null)
            {
                throw new Exception("No RSA key loaded.");
            }

            // Reads directly from the provider, so unlike GetPubKeyParameter no leading zero byte
            // is added.
            RSAParams key = _rsa.ExportParameters(false);

            return ToHexString(key.Exponent, withBlanks);
        }

        public string GetModulusString(bool withBlanks)
        {
            if (_rsa == null)
            {
                throw new Exception("No RSA key loaded.");
            }

            // Reads directly from the provider, so the hex has no added leading zero byte, unlike
            // the XML modulus.
            RSAParams key = _rsa.ExportParameters(false);

            return ToHexString(key.Modulus, withBlanks);
        }

        /// <summary>
        /// Builds a key from fixed hex text and imports it, overwriting the provider's current key.
        /// Blanks are stripped, then modulus, public exponent and private exponent D are parsed
        /// with GetBytes. Only those three parameters are set, and the discarded counts are not
        /// checked.
        /// </summary>
        public void ImportKey()
        {
            string strKey = "A6 17 E0 E4 6B FF E3 0A EC 1A D3 B6 9A 8D F7 53 17 22 0B F0 D2 9B 0D 11 75 B0 61 0B 9B D5 3E CA A0 9A F9 43 81 9D 5B A6 C1 96 C2 C5 CE 88 15 39 07 1A 5B 08 DB ED 04 B4 BB 8D 1F F8 B5 28 0D 88 3A D6 98 93 CB 33 4E 72 80 52 B3 87 28 7F F0 D7 76 AA D6 42 B7 F2 5A 42 E9 EC 49 F3 69 20 B9 BE 6F D8 75 66 2B 90 46 70 8E B2 FB 09 AB B7 94 0A BA 89 9D 4E 4B 7F F0 16 58 4E 60 F4 F9 5A 39 C5 34 D4 D4 6A 25 A3 11 C0 E2 38 23 EE 6E D3 52 F5 25 D2 7D EB CA D7 02 48 60 94 82 D2 C3 0D 32 B8 A7 68 E6 A4 FF 0A 43 8F 03 AB B8 7B 88 B3 3F 1B C7 3C 62 79 E9 D7 7A D6 B4 5F 3C AB DD AE F4 AE BB A8 04 3B 3A 25 4B A3 3A B9 EA C6 0F AA C8 32 29 0C 86 E4 1F ED 1D 42 1B 97 0B 0A 31 90 28 30 C3 A7 63 5A A9 EC D6 03 5A C3 DF 44 71 6C 86 0B DB 7A BB 54 B3 95 D2 7E BB DE F8 E2 0E 56 AB 5D";
            strKey = strKey.Replace(" ", "");

            // Privater Schlüssel
            string hexD = "<PRIVATE_EXPONENT_HEX_PLACEHOLDER>";
            hexD = hexD.Replace(" ", "");

            string exponentStr = "01 00 01".Replace(" ", "");

            int discardedBytes = 0;

            RSAParams key_euklString = new RSAParams();
            key_euklString.Modulus = GetBytes(strKey, out discardedBytes);
            key_euklString.Exponent = GetBytes(exponentStr, out discardedBytes);
            key_euklString.D = GetBytes(hexD, out discardedBytes);
            _rsa.ImportParameters(key_euklString);
        }
        /// <summary>
        /// Keeps only hex digits and counts every other character in discarded, then drops a final
        /// odd digit and converts the pairs. "A6 1" keeps "A61" (1 discarded), trims to "A6" (2
        /// discarded) and returns {0xA6}. An input with no hex digits returns an empty array.
        /// </summary>
        public static byte[] GetBytes(string hexString, out int discarded)
        {
            discarded = 0;
            string newString = "";
            char c;

            // remove all none A-F, 0-9, characters and collect discarded
            for (int i = 0; i < hexString.Length; i++)
            {
                c = hexString[i];
                if (IsHexDigit(c))
                    newString += c.ToString();
                else
                    discarded++;
            }

            // if odd number of characters, discard last character
            if (newString.Length % 2 != 0)
            {
                discarded++;
                newString = newString.Substring(0, newString.Length - 1);
            }

            byte[] ret = new byte[newString.Length / 2];

            int _byte = 0;
            for (int i = 0; i < ret.Length; i++)
            {
                // _byte walks the filtered string two characters at a time, so pair i sits at
                // positions 2i and 2i+1.
                string hex = new String(new Char[] { newString[_byte], newString[_byte + 1] });
                ret[i] = HexToByte(hex);
                _byte = _byte + 2;
            }
            return ret;
        }

        /// <summary>
        /// Upper-cases first, then accepts the six codes from 'A' to 'F' and the ten from '0' to
        /// '9'. Characters such as 'g', '-' or a blank return false.
        /// </summary>
        public static bool IsHexDigit(Char c)
        {
            int numChar;
            int numA = Convert.ToInt32('A');
            int num0 = Convert.ToInt32('0');
            c = Char.ToUpper(c);
            numChar = Convert.ToInt32(c);
            if (numChar >= numA && numChar < (numA + 6))
                return true;
            if (numChar >= num0 && numChar < (num0 + 10))
                return true;
            return false;
        }

        /// <summary>
        /// Parses one or two hex characters. Within this class it only receives two-character pairs
        /// from GetBytes.
        /// </summary>
        private static byte HexToByte(string hex)
        {
            if (hex.Length > 2 || hex.Length <= 0)
                throw new ArgumentException("hex must be 1 or 2 characters in length");
            byte newByte = byte.Parse(hex, System.Globalization.NumberStyles.HexNumber);
            return newByte;
        }

    }

}
