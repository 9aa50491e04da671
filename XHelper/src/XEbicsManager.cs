/*
 * Parses the XML responses of EBICS download, key-management and upload transactions and returns
 * their return codes, transaction data and decrypted order data to the caller. A download response
 * is checked in a fixed order: required header and body elements, the authentication signature
 * through XmlSignaturesAndDigests, and then, for the first segment, the digest of the bank
 * encryption key. After that the RSA-decrypted transaction key is used for AES decryption,
 * followed by zlib decompression. The two instance fields carry the AES key and the collected
 * segment text from one download call to the next. For that reason one instance must see the
 * segments of a single transaction in order, starting with segment 1.
 */
using Ionic.Zlib;
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.IO;
using XHelper.Crypto;
using XHelper.Ebics;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace XHelper
{
    /// <summary>
    /// Holds state across calls: the AES key and IV plus the buffered segment text live in instance
    /// fields. Two downloads must therefore not run interleaved on the same instance.
    /// </summary>
    public class XEbicsManager : IXEbicsManager
    {
        /// <summary>
        /// XML-DSig namespace used to look up the signature elements inside AuthSignature.
        /// </summary>
        private const string XmldsiGsharp = "http://www.w3.org/2000/09/xmldsig#";
        /// <summary>
        /// SHA-256 algorithm URI that the EncryptionPubKeyDigest Algorithm attribute and the
        /// signature DigestMethod must match; it is already lower case, so comparing it with a
        /// lowered attribute works.
        /// </summary>
        private const string EbicsDigestMethod = "http://www.w3.org/2001/04/xmlenc#sha256";
        /// <summary>
        /// Same namespace URI as XmldsiGsharp; it is used for the Modulus and Exponent elements of
        /// the bank key fragment.
        /// </summary>
        private const string DsNameSpace = "http://www.w3.org/2000/09/xmldsig#";

        /// <summary>
        /// Collects the Base64 OrderData text of a multi-segment download; it is created when
        /// segment 1 arrives and decoded as a whole when the last segment arrives.
        /// </summary>
        private StringBuilder sbSegmentedOrderData;
        /// <summary>
        /// Keeps the transaction key and IV recovered from the first segment, so later segments of
        /// the same download can be decrypted without a TransactionKey of their own.
        /// </summary>
        private IAES rijndaelManaged;

        /// <summary>
        ///  Parses and processes an EBICS download response.
        /// </summary>
        /// <param name="responseXml">The response XML.</param>
        /// <param name="ebicsNameSpace">The ebics name space.</param>
        /// <param name="expectedEncoding">The expected encoding.</param>
        /// <param name="hostId">The host identifier.</param>
        /// <param name="exponent">The exponent bytes of the users authentication public key.</param>
        /// <param name="modulus">The modulus bytes of the users authentication public key.</param>
        /// <param name="keysHiaCrypModulusString">The banks Encryption Public key modulus string.</param>
        /// <param name="keysHiaCrypExponentString">The banks Encryption Public key exponent string.</param>
        /// <param name="keysHiaCrypRsaKeys">The keys hia crypt RSA keys object.</param>
        /// <param name="resultHeaderReturnCode">The return code in the EBICS response Header.</param>
        /// <param name="resultHeaderReportText">The return code text, corresponding to the return code in the EBICS response Header.</param>
        /// <param name="resultBodyReturnCode">The return code in the EBICS response Body.</param>
        /// <param name="resultTransactionId">The transaction identifier.</param>
        /// <param name="resultTransactionPhase">The result transaction phase.</param>
        /// <param name="resultNumSegments">The number of Segments in this respones.</param>
        /// <param name="resultSegmentNumber">The segment number.</param>
        /// <param name="resultIsLastSegment">set to <c>true</c> when this segment is the last one of the download transaction.</param>
        /// <param name="resultOrderData">The order data content in this response.</param>
        /// <param name="signProofString">When the digest signature falls, this will be the input string</param>
        /// <returns>
        ///  0 \t Action was successful.
        /// </returns>
        /// <exception cref="System.Exception">
        /// Node header not found.
        /// </exception>
        public int ParseDownloadEbicsResponse(string responseXml, string ebicsNameSpace, string expectedEncoding, string hostId, byte[] exponent, byte[] modulus, string keysHiaCrypModulusString, string keysHiaCrypExponentString, IRSACryptoServiceProvider keysHiaCrypRsaKeys, ref string resultHeaderReturnCode, ref string resultHeaderReportText, ref string resultBodyReturnCode, ref string resultTransactionId, ref string resultTransactionPhase, ref int resultNumSegments, ref int resultSegmentNumber, ref bool resultIsLastSegment, ref string resultOrderData, ref string signProofString)
        {
            // PreserveWhitespace keeps the text exactly as received, because the same document is
            // handed to signature verification; dropping whitespace would change the canonical
            // form and break the digest.
            XmlDocument xmlResponse = new XmlDocument();  //response on the INITIALIZATION request
            xmlResponse.PreserveWhitespace = true;
            xmlResponse.LoadXml(responseXml);
            // GetElementsByTagName searches all descendants, so the check below requires exactly
            // one header anywhere in the document; zero or several throw.
            XmlNodeList nodeList = xmlResponse.GetElementsByTagName("header", ebicsNameSpace);
            if (nodeList == null || nodeList.Count != 1) { throw new Exception("Node <header> not found."); }
            XmlElement xmlElementHeader = (XmlElement)nodeList[0];
            //Überprüfung, ob der Download gelungen ist
            nodeList = xmlElementHeader.GetElementsByTagName("ReturnCode", ebicsNameSpace);
            if (nodeList == null || nodeList.Count != 1) { throw new Exception("Node <ReturnCode> (in <header>) not found."); }
            resultHeaderReturnCode = nodeList[0].InnerText;
            nodeList = xmlElementHeader.GetElementsByTagName("ReportText", ebicsNameSpace);
            if (nodeList == null || nodeList.Count != 1) { throw new Exception("Node <ReportText> (in <header>) not found."); }
            resultHeaderReportText = nodeList[0].InnerText;
            // The body is located from the document root, not from the header.
            nodeList = xmlResponse.GetElementsByTagName("body", ebicsNameSpace);
            if (nodeList == null || nodeList.Count != 1) { throw new Exception("Node <body>) not found."); }
            XmlElement xmlElementBody = (XmlElement)nodeList[0];
            nodeList = xmlElementBody.GetElementsByTagName("ReturnCode", ebicsNameSpace);
            if (nodeList == null || nodeList.Count != 1) { throw new Exception("Node <ReturnCode> (in <body>) not found."); }
            resultBodyReturnCode = nodeList[0].InnerText;
            // AuthSignature must occur exactly once anywhere in the response before any
            // transaction data is taken from it.
            nodeList = xmlResponse.GetElementsByTagName("AuthSignature", ebicsNameSpace);
            if (nodeList == null || nodeList.Count != 1) { throw new Exception("Node <AuthSignature> (in <body>) not found."); }
            XmlElement xmlElementAuthSignature = (XmlElement)nodeList[0];
            // Verification happens before any key or order data is read, so a response with a bad
            // digest or signature throws and is never decrypted; signProofString is written
            // through even when this throws.
            CheckAuthSignature(xmlElementAuthSignature, hostId, exponent, modulus, xmlResponse, out signProofString);
            string strSegmentNumber = string.Empty;
            string strNumSegments = string.Empty;
            nodeList = xmlElementHeader.GetElementsByTagName("TransactionID", ebicsNameSpace);
            // A missing TransactionID becomes an empty string, which later skips decryption and
            // yields null order data.
            if (nodeList == null || nodeList.Count == 0) { resultTransactionId = string.Empty; }
            else { resultTransactionId = nodeList[0].InnerText; }
            // NumSegments is optional; if it is absent or empty, resultNumSegments keeps whatever
            // value the caller passed in.
            nodeList = xmlElementHeader.GetElementsByTagName("NumSegments", ebicsNameSpace);
            if ((nodeList != null) && (nodeList.Count != 0))
            {
                strNumSegments = nodeList[0].InnerText;
                if (!String.IsNullOrEmpty(strNumSegments))
                {
                    // A non-numeric value such as "abc" is rethrown as "Invalid <NumSegments>"
                    // with the conversion error as inner exception.
                    try { resultNumSegments = System.Convert.ToInt32(strNumSegments); }
                    catch (Exception e2) { throw new Exception("Invalid <NumSegments>", e2); }
                }
            }
            nodeList = xmlElementHeader.GetElementsByTagName("TransactionPhase", ebicsNameSpace);
            if (nodeList == null || nodeList.Count == 0) { resultTransactionPhase = string.Empty; }
            else { resultTransactionPhase = nodeList[0].InnerText; }
            nodeList = xmlElementHeader.GetElementsByTagName("SegmentNumber", ebicsNameSpace);
            // Without a SegmentNumber element the segment number becomes 0, and
            // resultIsLastSegment is left at the caller's value.
            if (nodeList == null || nodeList.Count == 0) { resultSegmentNumber = 0; }
            else
            {
                strSegmentNumber = nodeList[0].InnerText;
                if (!String.IsNullOrEmpty(strSegmentNumber))
                {
                    try { resultSegmentNumber = System.Convert.ToInt32(strSegmentNumber); }
                    catch (Exception e3) { throw new Exception("Invalid <SegmentNumber>", e3); }
                }
                // GetAttribute returns an empty string when the attribute is missing, so a missing
                // lastSegment attribute counts as not last.
                string attr = ((XmlElement)nodeList[0]).GetAttribute("lastSegment");
                // Only an empty value or "false" in any letter case gives false; any other text,
                // for example "true" or "1", marks the last segment.
                resultIsLastSegment = string.IsNullOrEmpty(attr) || attr.ToLower() == "false" ? false : true;
            }
            //Only proceed if the download for this segment was successful
            if (resultBodyReturnCode == "000000" && !String.IsNullOrEmpty(resultTransactionId) && resultHeaderReturnCode == "000000")
            {
                // Segment numbers 0 and 1 both take this path, so a response without SegmentNumber
                // also reads a TransactionKey.
                if (resultSegmentNumber < 2)
                {
                    //The transaction key and its digest is transmitted with the first segment only
                    nodeList = xmlElementBody.GetElementsByTagName("TransactionKey", ebicsNameSpace);
                    if (nodeList == null || nodeList.Count != 1) { throw new Exception("Node <TransactionKey> not found."); }
                    // The transaction key arrives Base64-encoded and RSA-encrypted; it is decoded
                    // here and decrypted further down.
                    byte[] transactionKey = Convert.FromBase64String(nodeList[0].InnerText);
                    nodeList = xmlElementBody.GetElementsByTagName("EncryptionPubKeyDigest", ebicsNameSpace);
                    if (nodeList == null || nodeList.Count != 1) { throw new Exception("Node <EncryptionPubKeyDigest> not found."); }
                    XmlElement xmlElementEncryptionPubKeyDigest = (XmlElement)nodeList[0];
                    //Ensure the correct Digest Version and Algorithm
                    string strEncryptionPubKeyDigestValue = xmlElementEncryptionPubKeyDigest.InnerText;
                    string strEncryptionPubKeyDigestAlgorithm = xmlElementEncryptionPubKeyDigest.GetAttribute("Algorithm");
                    string strEncryptionPubKeyDigestVersion = xmlElementEncryptionPubKeyDigest.GetAttribute("Version");
                    // The version check ignores case, so "e002" is accepted as well as "E002".
                    if (strEncryptionPubKeyDigestVersion.ToUpper() != "E002") { throw new Exception(string.Format("Invalid Digest Version (received: {0}, expected: {1}", strEncryptionPubKeyDigestVersion, "E002")); }
                    // Both sides are lowered before comparing, so a received algorithm URI that
                    // differs only in case passes.
                    if (strEncryptionPubKeyDigestAlgorithm.ToLower() != EbicsDigestMethod.ToLower()) { throw new Exception(string.Format("Invalid Digest Algorithm (received: {0}, expected: {1}", strEncryptionPubKeyDigestAlgorithm, EbicsDigestMethod)); }
                    //Check the Key-Digest
                    string modulusString = keysHiaCrypModulusString;
                    string exponentString = keysHiaCrypExponentString;
                    // The digest is recomputed from the caller's stored bank encryption key
                    // strings and must equal the received Base64 value exactly; this rejects a
                    // transaction key encrypted for any other key.
                    string calculatedHash = CreateHash(exponentString, modulusString);
                    if (strEncryptionPubKeyDigestValue != calculatedHash) { throw new Exception("Invalid EncryptionPubKeyDigest"); }
                    bool decryptWithOaepPadding = false;
                    // ExportParameters(true) includes the private components, which RsaDecrypt
                    // needs to recover the transaction key.
                    var az = keysHiaCrypRsaKeys.ExportParameters(true);
                    rijndaelManaged = new XAES();
                    // The IV is sixteen zero bytes, and the same IV is reused for every segment of
                    // this transaction.
                    byte[] initializationVector = new byte[16];
                    rijndaelManaged.IV = initializationVector;
                    // The decrypted key is stored in the field, so later segments of the same
                    // download reuse it through rijndaelManaged.
                    rijndaelManaged.Key = RsaDecrypt(transactionKey, az, decryptWithOaepPadding);
                }
                //This is only reached when we've got a valid initialization-vector and a key (either for the first or only segment)
                XmlElement xmlElementOrderData = xmlElementBody["DataTransfer", ebicsNameSpace]["OrderData", ebicsNameSpace];
                if (xmlElementOrderData == null) { throw new Exception("Node <OrderData> not found."); }
                // On the last segment the whole payload is decoded at once; earlier segments only
                // add their text to the buffer.
                if (resultIsLastSegment)
                {
                    // For segments 2 and higher the final text is appended first, so the buffer
                    // holds segment 1 through the last one, joined as Base64 text before any
                    // decoding.
                    if (resultSegmentNumber > 1) { sbSegmentedOrderData.Append(xmlElementOrderData.InnerText); }
                    // Segment 1 flagged as last is a single-segment download and is decoded
                    // directly. Otherwise the concatenated text is used: with three segments, 1
                    // creates the buffer, 2 appends, and 3 appends and decodes everything.
                    byte[] cipheredData = DecryptToBytesAes(Convert.FromBase64String((resultSegmentNumber == 1) ? xmlElementOrderData.InnerText : sbSegmentedOrderData.ToString()), rijndaelManaged.Key, rijndaelManaged.IV);
                    // The comparison is exact and case-sensitive; only "ISO-8859-1" selects
                    // Latin-1 decoding of the decompressed bytes.
                    if (expectedEncoding == "ISO-8859-1")
                    {
                        Encoding encodingIso8859_1 = Encoding.GetEncoding("ISO-8859-1");
                        resultOrderData = encodingIso8859_1.GetString(ZlibStream.UncompressBuffer(cipheredData));
                    }
                    else
                    {
                        // Every other expected encoding uses the zlib library's own string
                        // decoding of the decompressed data.
                        resultOrderData = ZlibStream.UncompressString(cipheredData);
                    }
                }
                else if (resultSegmentNumber == 1)
                {
                    // Capacity is reserved at 1024*1024 characters per announced segment; for
                    // example NumSegments 3 reserves 3,145,728 characters.
                    sbSegmentedOrderData = new StringBuilder((1024 * 1024) * resultNumSegments);
                    // Clearing the new builder leaves it empty, so segment 1 always starts a fresh
                    // payload even if an earlier download used the field.
                    sbSegmentedOrderData.Clear();
                    // Only the Base64 text is buffered; decoding waits until the last segment,
                    // because segment boundaries need not fall on Base64 or cipher block
                    // boundaries.
                    sbSegmentedOrderData.Append(xmlElementOrderData.InnerText);
                    // Null order data tells the caller that more segments are still to come.
                    resultOrderData = null;
                }
                else
                {
                    // Middle segments rely on the buffer created by segment 1 of the same
                    // transaction on this instance.
                    sbSegmentedOrderData.Append(xmlElementOrderData.InnerText);
                    resultOrderData = null;
                }
            }
            else { resultOrderData = null; }
            // Always 0; failures surface either as exceptions or as the return codes written to
            // the ref parameters.
            return 0;
        }

        /// <summary>
        ///  Parses the ebics key management response.
        /// </summary>
        /// <param name="responseXml">The response XML.</param>
        /// <param name="ebicsNameSpace">The ebics name space.</param>
        /// <param name="keysHiaCrypModulusString">The keys hia crypt modulus string.</param>
        /// <param name="keysHiaCrypExponentString">The keys hia crypt exponent string.</param>
        /// <param name="keysHiaCrypRsaKeys">The keys hia crypt RSA keys.</param>
        /// <param name="xmlFragment">The XML fragment.</param>
        /// <param name="hostId">The host identifier.</param>
        /// <param name="modulusAuthB64">The modulus auth b64.</param>
        /// <param name="exponentAuthB64">The exponent auth b64.</param>
        /// <param name="versionAuth">The version authentication.</param>
        /// <param name="modulusCryptB64">The modulus cryptographic b64.</param>
        /// <param name="exponentCryptB64">The exponent cryptographic b64.</param>
        /// <param name="versionCrypt">The version of encryption public key.</param>
        /// <param name="accepted"><c>true</c> if the key update call has been accepted,otherweise <c>false</c>.</param>
        /// <param name="tsReceived">The time when the upate has been received</param>
        /// <param name="tsAccespted">The time when this update request was excepted.</param>
        /// <returns>
        ///  0 \t success
        /// </returns>
        /// <exception cref="System.Exception">Node <header> not found.</exception>
        public int ParseEbicsKeyManagementResponse(string responseXml, string ebicsNameSpace, string keysHiaCrypModulusString, string keysHiaCrypExponentString, IRSACryptoServiceProvider keysHiaCrypRsaKeys, out string xmlFragment, out string hostId, out string modulusAuthB64, out string exponentAuthB64, out string versionAuth, out string modulusCryptB64, out string exponentCryptB64, out string versionCrypt, out bool accepted, out DateTime tsReceived, out DateTime? tsAccespted)
        {
            //----------------------
            // 4.5.4 Processing of the EBICS response
            // The subscriber verifies the EBICS response as follows:
            XmlDocument xmlResponse = new XmlDocument() { PreserveWhitespace = true };  //response on the INITIALIZATION request
            // Key-management responses are loaded like download responses, but no AuthSignature is
            // verified before decryption.
            xmlResponse.LoadXml(responseXml);
            XmlNodeList nodeList = xmlResponse.GetElementsByTagName("header", ebicsNameSpace);
            if (nodeList == null || nodeList.Count != 1) { throw new Exception("Node <header> not found."); }
            XmlElement xmlElementHeader = (XmlElement)nodeList[0];
            nodeList = xmlElementHeader.GetElementsByTagName("ReturnCode", ebicsNameSpace);
            if (nodeList == null || nodeList.Count != 1) { throw new Exception("Node <ReturnCode> (in <header>) not found."); }
            string resultHeaderReturnCode = nodeList[0].InnerText;
            nodeList = xmlElementHeader.GetElementsByTagName("ReportText", ebicsNameSpace);
            if (nodeList == null || nodeList.Count != 1) { throw new Exception("Node <ReportText> (in <header>) not found."); }
            string resultHeaderReportText = nodeList[0].InnerText;
            nodeList = xmlResponse.GetElementsByTagName("body", ebicsNameSpace);
            if (nodeList == null || nodeList.Count != 1) { throw new Exception("Node <body>) not found."); }
            XmlElement xmlElementBody = (XmlElement)nodeList[0];
            nodeList = xmlElementBody.GetElementsByTagName("ReturnCode", ebicsNameSpace);
            if (nodeList == null || nodeList.Count != 1) { throw new Exception("Node <ReturnCode> (in <body>) not found."); }
            string resultBodyReturnCode = nodeList[0].InnerText;
            //----------------------
            // Variante 01
            // 01. The subscriberʼs client software extracts the <TransactionKey> and its <v:EncryptionPubKeyDigest>.
            nodeList = xmlElementBody.GetElementsByTagName("TransactionKey", ebicsNameSpace);
            if (nodeList == null || nodeList.Count != 1) { throw new Exception("Node <TransactionKey> not found."); }
            byte[] transactionKey = Convert.FromBase64String(nodeList[0].InnerText);
            nodeList = xmlElementBody.GetElementsByTagName("EncryptionPubKeyDigest", ebicsNameSpace);
            if (nodeList == null || nodeList.Count != 1) { throw new Exception("Node <EncryptionPubKeyDigest> not found."); }
            XmlElement xmlElementEncryptionPubKeyDigest = (XmlElement)nodeList[0];
            // 02. It compares the received hash value <v:EncryptionPubKeyDigest> with the
            string strEncryptionPubKeyDigestValue = xmlElementEncryptionPubKeyDigest.InnerText;
            string strEncryptionPubKeyDigestAlgorithm = xmlElementEncryptionPubKeyDigest.GetAttribute("Algorithm");
            string strEncryptionPubKeyDigestVersion = xmlElementEncryptionPubKeyDigest.GetAttribute("Version");
            // Same E002 and SHA-256 checks as in the download path, so both paths accept the same
            // digest attributes.
            if (strEncryptionPubKeyDigestVersion.ToUpper() != "E002") { throw new Exception(string.Format("Invalid Digest Version (received: {0}, expected: {1}", strEncryptionPubKeyDigestVersion, "E002")); }
            if (strEncryptionPubKeyDigestAlgorithm.ToLower() != EbicsDigestMethod.ToLower()) { throw new Exception(string.Format("Invalid Digest Algorithm (received: {0}, expected: {1}", strEncryptionPubKeyDigestAlgorithm, EbicsDigestMethod)); }
            string modulusString = keysHiaCrypModulusString;
            string exponentString = keysHiaCrypExponentString;
            // The received digest must match the hash of the stored bank encryption key strings
            // before the private key is used.
            string calculatedHash = CreateHash(exponentString, modulusString);
            if (strEncryptionPubKeyDigestValue != calculatedHash) { throw new Exception("Invalid EncryptionPubKeyDigest"); }
            bool decryptWithOaepPadding = false;
            var az = keysHiaCrypRsaKeys.ExportParameters(true);
            // A local cipher object is used, so this call leaves the download state in
            // rijndaelManaged and sbSegmentedOrderData untouched.
            RijndaelManaged rijndaelManaged = new RijndaelManaged();
            byte[] initializationVector = new byte[16];
            rijndaelManaged.IV = initializationVector;
            rijndaelManaged.Key = RsaDecrypt(transactionKey, az, decryptWithOaepPadding);
            // OrderData is searched anywhere in the body and must occur exactly once.
            nodeList = xmlElementBody.GetElementsByTagName("OrderData", ebicsNameSpace);
            if (nodeList == null || nodeList.Count != 1) { throw new Exception("Node <OrderData> not found."); }
            string strOrderData = nodeList[0].InnerText;
            byte[] orderData = Convert.FromBase64String(strOrderData);
            // The zero IV and the RSA-decrypted key must match what the sender used; a wrong key
            // makes both padding attempts fail or yields unreadable data.
            byte[] cipheredData = DecryptToBytesAes(orderData, rijndaelManaged.Key, rijndaelManaged.IV);
            // The decompressed fragment is both returned as xmlFragment and parsed for the bank
            // keys.
            xmlFragment = ZlibStream.UncompressString(cipheredData);
            // All key outputs come from the decrypted fragment; a missing element there throws and
            // ends the call.
            ParseAndImportBankKeys(xmlFragment, ebicsNameSpace, out hostId, out modulusAuthB64, out exponentAuthB64, out versionAuth, out modulusCryptB64, out exponentCryptB64, out versionCrypt, out accepted, out tsReceived, out tsAccespted);
            return 0;
        }

        /// <summary>
        ///  Parses and processes an EBICS upload response.
        /// </summary>
        /// <param name="responseXml">The response XML.</param>
        /// <param name="ebicsNameSpace">The ebics name space.</param>
        /// <param name="resultHeaderReturnCode">The return code in the EBICS response Header.</param>
        /// <param name="resultHeaderReportText">The return code text, corresponding to the return code in the EBICS response Header.</param>
        /// <param name="resultBodyReturnCode">The return code in the EBICS response Body.</param>
        /// <param name="resultTransactionId">The transaction identifier.</param>
        /// <param name="resultTransactionPhase">The result transaction phase.</param>
        /// <returns>
        ///  0 \t Action was successful
        /// </returns>
        /// <exception cref="System.Exception">Node header not found.
        /// </exception>

        public int ParseUploadEbicsResponse(string responseXml, string ebicsNameSpace, ref string resultHeaderReturnCode, ref string resultHeaderReportText, ref string resultBodyReturnCode, ref string resultTransactionId, ref string resultTransactionPhase)
        {
            // Upload responses carry no encrypted data, so only the status elements are read and
            // no signature is checked.
            XmlDocument xmlResponse = new XmlDocument() { PreserveWhitespace = true };  //response on the INITIALIZATION request
            xmlResponse.LoadXml(responseXml);
            //1. Element header
            XmlNodeList nodeList = xmlResponse.GetElementsByTagName("header", ebicsNameSpace);
            // Exactly one header is required; any other count throws.
            if (nodeList == null || nodeList.Count != 1) { throw new Exception("Node <header> not found."); }
            XmlElement xmlElementHeader = (XmlElement)nodeList[0];
            nodeList = xmlElementHeader.GetElementsByTagName("ReturnCode", ebicsNameSpace);
            if (nodeList == null || nodeList.Count != 1) { throw new Exception("Node <ReturnCode> (in <header>) not found."); }
            resultHeaderReturnCode = nodeList[0].InnerText;
            nodeList = xmlElementHeader.GetElementsByTagName("ReportText", ebicsNameSpace);
            if (nodeList == null || nodeList.Count != 1) { throw new Exception("Node <ReportText> (in <header>) not found."); }
            resultHeaderReportText = nodeList[0].InnerText;
            //2. Element body
            nodeList = xmlResponse.GetElementsByTagName("body", ebicsNameSpace);
            if (nodeList == null || nodeList.Count != 1) { throw new Exception("Node <body>) not found."); }
            XmlElement xmlElementBody = (XmlElement)nodeList[0];
            //3. ReturnCode in der XML Nachricht gefunden.
            nodeList = xmlElementBody.GetElementsByTagName("ReturnCode", ebicsNameSpace);
            if (nodeList == null || nodeList.Count != 1) { throw new Exception("Node <ReturnCode> (in <body>) not found."); }
            resultBodyReturnCode = nodeList[0].InnerText;
            //4. TransactionID in der XML Nachricht gefunden.
            nodeList = xmlElementHeader.GetElementsByTagName("TransactionID", ebicsNameSpace);
            // A missing TransactionID gives an empty ID.
            if (nodeList == null || nodeList.Count == 0) { resultTransactionId = string.Empty; }
            else
            {
                // TransactionPhase is read only when a TransactionID exists; otherwise
                // resultTransactionPhase keeps the caller's value.
                resultTransactionId = nodeList[0].InnerText;
                //5. TransactionPhase in der XML Nachricht gefunden.
                nodeList = xmlElementHeader.GetElementsByTagName("TransactionPhase", ebicsNameSpace);
                if (nodeList == null || nodeList.Count == 0) { resultTransactionPhase = string.Empty; }
                else { resultTransactionPhase = nodeList[0].InnerText; }
            }
            // Always 0; the caller decides success from the return codes.
            return 0;
        }

        /// <summary>
        /// Parses and processes an EBICS public key management request result, and saves the received keys.
        /// </summary>
        /// <param name="xmlFragment">The XML fragment.</param>
        /// <param name="ebicsNameSpace">The ebics name space.</param>
        /// <param name="hostId">The host identifier.</param>
        /// <param name="modulusAuthB64">The modulus authentication b64.</param>
        /// <param name="exponentAuthB64">The exponent authentication b64.</param>
        /// <param name="versionAuth">The version authentication.</param>
        /// <param name="modulusCryptB64">The modulus cryptographic b64.</param>
        /// <param name="exponentCryptB64">The exponent cryptographic b64.</param>
        /// <param name="versionCrypt">The version cryptographic.</param>
        /// <param name="accepted">if set to <c>true</c> when the key update call has been accepted, otherweise <c>false</c> .</param>
        /// <param name="tsReceived">The time when the upate has been received</param>
        /// <param name="tsAccespted">The time when this update request was excepted.</param>
        /// <exception cref="System.Exception">Node <AuthenticationPubKeyInfo> not found.</exception>
        private void ParseAndImportBankKeys(string xmlFragment, string ebicsNameSpace, out string hostId, out string modulusAuthB64, out string exponentAuthB64, out string versionAuth, out string modulusCryptB64, out string exponentCryptB64, out string versionCrypt, out bool accepted, out DateTime tsReceived, out DateTime? tsAccespted)
        {
            // The fragment is loaded without PreserveWhitespace, because it is only read for
            // values and never signature-checked.
            XmlDocument docXmlFragment = new XmlDocument();
            docXmlFragment.LoadXml(xmlFragment);
            XmlNodeList nodeList = docXmlFragment.GetElementsByTagName("AuthenticationPubKeyInfo", ebicsNameSpace);
            // Unlike the response parsers, these checks take the first match when several exist
            // and throw only when none is found.
            if (nodeList.Count == 0) { throw new Exception("Node <AuthenticationPubKeyInfo> not found."); }
            XmlElement xmlElementAuthenticationPubKeyInfo = (XmlElement)nodeList[0];
            nodeList = docXmlFragment.GetElementsByTagName("EncryptionPubKeyInfo", ebicsNameSpace);
            if (nodeList.Count == 0) { throw new Exception("Node <EncryptionPubKeyInfo> not found."); }
            XmlElement xmlElementEncryptionPubKeyInfo = (XmlElement)nodeList[0];
            nodeList = docXmlFragment.GetElementsByTagName("HostID", ebicsNameSpace);
            if (nodeList.Count == 0) { throw new Exception("Node <HostID> not found."); }
            hostId = nodeList[0].InnerText;
            // Modulus and Exponent are looked up in the XML-DSig namespace and only inside the
            // authentication key element, so the encryption key's values are not picked up by
            // mistake.
            nodeList = xmlElementAuthenticationPubKeyInfo.GetElementsByTagName("Modulus", DsNameSpace);
            if (nodeList.Count == 0) { throw new Exception("Node <AuthenticationPubKeyInfo/Modulus> not found."); }
            modulusAuthB64 = nodeList[0].InnerText;
            nodeList = xmlElementAuthenticationPubKeyInfo.GetElementsByTagName("Exponent", DsNameSpace);
            if (nodeList.Count == 0) { throw new Exception("Node <AuthenticationPubKeyInfo/Exponent> not found."); }
            exponentAuthB64 = nodeList[0].InnerText;
            // The version elements use the EBICS namespace, unlike the key values next to them.
            nodeList = xmlElementAuthenticationPubKeyInfo.GetElementsByTagName("AuthenticationVersion", ebicsNameSpace);
            if (nodeList.Count == 0) { throw new Exception("Node <AuthenticationVersion> not found."); }
            versionAuth = nodeList[0].InnerText;
            // The encryption key values are read from the EncryptionPubKeyInfo element only.
            nodeList = xmlElementEncryptionPubKeyInfo.GetElementsByTagName("Modulus", DsNameSpace);
            if (nodeList.Count == 0) { throw new Exception("Node <EncryptionPubKeyInfo/Modulus> not found."); }
            modulusCryptB64 = nodeList[0].InnerText;
            nodeList = xmlElementEncryptionPubKeyInfo.GetElementsByTagName("Exponent", DsNameSpace);
            if (nodeList.Count == 0) { throw new Exception("Node <EncryptionPubKeyInfo/Exponent> not found."); }
            exponentCryptB64 = nodeList[0].InnerText;
            nodeList = xmlElementEncryptionPubKeyInfo.GetElementsByTagName("EncryptionVersion", ebicsNameSpace);
            if (nodeList.Count == 0) { throw new Exception("Node <EncryptionPubKeyInfo> not found."); }
            versionCrypt = nodeList[0].InnerText;
            // These outputs are not read from the fragment: accepted always starts false, the
            // receive time is the local clock, and no acceptance time is set.
            accepted = false;
            tsReceived = DateTime.Now;
            tsAccespted = null;
        }

        /// <summary>
        ///  Decrypts to bytes AES.
        /// </summary>
        /// <param name="cipheredText">The ciphered text.</param>
        /// <param name="key">The key.</param>
        /// <param name="iV">The iv.</param>
        /// <returns>
        ///  The decrypted content.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// cipherText
        /// or
        /// Key
        /// </exception>
        private byte[] DecryptToBytesAes(byte[] cipheredText, byte[] key, byte[] iV)
        {
            // The first attempt uses ISO10126 padding; any exception, such as a padding error,
            // silently falls through to the second attempt.
            try { return DecryptToBytesAes1(cipheredText, key, iV, PaddingMode.ISO10126); }
            catch (Exception) { }
            // An exception from this ANSIX923 attempt reaches the caller, so data that fails under
            // both padding modes still throws.
            return DecryptToBytesAes1(cipheredText, key, iV, PaddingMode.ANSIX923);
        }

        /// <summary>
        /// Both helper attempts build a fresh cipher from the passed key and IV, so nothing is
        /// shared between the ISO10126 and ANSIX923 tries.
        /// </summary>
        private byte[] DecryptToBytesAes1(byte[] cipheredText, byte[] key, byte[] iV, PaddingMode paddingMode)
        {
            // Empty arrays are rejected like null ones, so an empty payload never reaches the
            // cipher.
            if (cipheredText == null || cipheredText.Length == 0) { throw new ArgumentNullException("cipherText"); }
            if (key == null || key.Length == 0) { throw new ArgumentNullException("Key"); }
            if (iV == null || iV.Length == 0) { throw new ArgumentNullException("Key"); }
            MemoryStream memoryStream = null;
            CryptoStream cryptoStream = null;
            RijndaelManaged rijndaelSessionKey = null;
            byte[] fromEncrypt = null;
            try
            {
                // RijndaelManaged defaults to CBC mode with a 128-bit block, which matches the
                // 16-byte IV used by both callers.
                rijndaelSessionKey = new RijndaelManaged();
                rijndaelSessionKey.Key = key;
                rijndaelSessionKey.IV = iV;
                rijndaelSessionKey.Padding = paddingMode;
                ICryptoTransform decryptor = rijndaelSessionKey.CreateDecryptor(rijndaelSessionKey.Key, rijndaelSessionKey.IV);
                memoryStream = new MemoryStream(cipheredText);
                cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
                // After removing padding, the plaintext is never longer than the ciphertext, so a
                // buffer of the cipher length is large enough.
                fromEncrypt = new byte[cipheredText.Length];
                int totalRead = 0;
                int bytesRead;
                // CryptoStream may return fewer bytes than requested, so reading loops until it
                // returns 0.
                while ((bytesRead = cryptoStream.Read(fromEncrypt, totalRead, fromEncrypt.Length - totalRead)) > 0) { totalRead += bytesRead; }
                // Trims the buffer to the real plaintext length; for example 32 cipher bytes with
                // 5 padding bytes leave 27.
                Array.Resize(ref fromEncrypt, totalRead);
            }
            finally
            {
                // The streams and the key object are released in finally, so a padding exception
                // that triggers the fallback does not leave them open.
                if (cryptoStream != null) { cryptoStream.Close(); }
                if (memoryStream != null) { memoryStream.Close(); }
                // Clear on the cipher object releases the key material held by this instance.
                if (rijndaelSessionKey != null) { rijndaelSessionKey.Clear(); }
            }
            return fromEncrypt;
        }

        /// <summary>
        ///  RSAs the decrypt.
        /// </summary>
        /// <param name="cryptedText">The crypted text.</param>
        /// <param name="schluessel">The schluessel.</param>
        /// <param name="mitOaepPadding">if set to <c>true</c> uses the OAEP padding for decyption (should be false for EBICS requests).</param>
        /// <returns>
        ///  The  decrypted content.
        /// </returns>
        private byte[] RsaDecrypt(byte[] cryptedText, RSAParams schluessel, bool mitOaepPadding)
        {
            try
            {
                // A new provider is created for every call and cleared afterwards, so the imported
                // private key does not outlive the decryption.
                IRSACryptoServiceProvider cryptoServiceProvider = new XRSACryptoServiceProvider();
                cryptoServiceProvider.ImportParameters(schluessel);
                // The OAEP flag is passed through unchanged; both callers pass false.
                byte[] result = cryptoServiceProvider.Decrypt(cryptedText, mitOaepPadding);
                cryptoServiceProvider.Clear();
                return result;
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        ///  Creates a hash string from exponent and modulus.
        /// </summary>
        /// <param name="exponent">The exponent.</param>
        /// <param name="modulus">The modulus.</param>
        /// <returns>
        ///  B64 encoded hashed string.
        /// </returns>
        private string CreateHash(string exponent, string modulus)
        {
            // Leading '0' characters are stripped from both strings before hashing, for example
            // "0042" becomes "42". An empty or all-'0' string reaches index 0 of an empty string
            // and throws IndexOutOfRangeException.
            while ( exponent[0] =='0' ) { exponent = exponent.Substring( 1 ); }
            while ( modulus[0] =='0' ) { modulus = modulus.Substring( 1 ); }
            // Exponent and modulus are joined with a single space in that order; swapping them
            // would change the hash and fail the digest comparison.
            string number = string.Format("{0} {1}", exponent, modulus);
            // ASCII encoding turns every character into one byte, so the hash input is the exact
            // text built above.
            byte[] byteArray = Encoding.ASCII.GetBytes(number);
            SHA256Managed sha256Managed = new SHA256Managed();
            // Returns the Base64 form of the 32-byte SHA-256 hash, which is the format the callers
            // compare against EncryptionPubKeyDigest.
            return System.Convert.ToBase64String(sha256Managed.ComputeHash(byteArray));
        }

        /// <summary>
        ///  Checks the authentication signature.
        /// </summary>
        /// <param name="authSigElement">The authentication signature element.</param>
        /// <param name="hostId">The host identifier.</param>
        /// <param name="exponent">The public exponent bytes.</param>
        /// <param name="modulus">The public modulus bytes.</param>
        /// <param name="responseDoc">The response document.</param>
        /// <param name="SignProofString">On return, this will contain the fragment and digest causing failure.</param>
        /// <exception cref="System.Exception">
        /// Invalid CanonicalizationMethod ( + algorithm + )
        /// </exception>
        private void CheckAuthSignature(XmlElement authSigElement, string hostId, byte[] exponent, byte[] modulus, XmlDocument responseDoc, out string SignProofString)
        {
            // Starts empty, so a successful check or an early algorithm rejection leaves no proof
            // text behind.
            SignProofString = string.Empty;
            string algorithm = string.Empty;
            // GetFirstNode throws unless exactly one SignatureValue is present; the value is
            // Base64-decoded here, so malformed Base64 throws a FormatException.
            byte[] rsaSignature = Convert.FromBase64String(GetFirstNode(authSigElement, "SignatureValue", XmldsiGsharp).InnerText);
            XmlNode xmlNode = GetFirstNode(authSigElement, "CanonicalizationMethod", XmldsiGsharp);
            // A missing Algorithm attribute leaves algorithm empty, which then fails the
            // comparison below.
            if (xmlNode.NodeType == XmlNodeType.Element)
            {
                XmlElement xmlElement = (XmlElement)xmlNode;
                algorithm = xmlElement.HasAttribute("Algorithm") ? xmlElement.GetAttribute("Algorithm") : string.Empty;
            }
            // Only inclusive XML canonicalization without comments is accepted, compared
            // case-insensitively by lowering the attribute.
            if (algorithm.ToLower() != "http://www.w3.org/tr/2001/rec-xml-c14n-20010315") { throw new Exception(string.Format("Invalid CanonicalizationMethod ({0})", algorithm)); }
            algorithm = string.Empty;
            xmlNode = GetFirstNode(authSigElement, "SignatureMethod", XmldsiGsharp);
            if (xmlNode.NodeType == XmlNodeType.Element)
            {
                XmlElement xmlElement = (XmlElement)xmlNode;
                algorithm = xmlElement.HasAttribute("Algorithm") ? xmlElement.GetAttribute("Algorithm") : string.Empty;
            }
            // Only RSA with SHA-256 is accepted as the signature method.
            if (algorithm.ToLower() != "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256") { throw new Exception(string.Format("Invalid SignatureMethod ({0})", algorithm)); }
            algorithm = string.Empty;
            // There must be exactly one Transform element, and it must name the same
            // canonicalization URI.
            xmlNode = GetFirstNode(authSigElement, "Transform", XmldsiGsharp);
            if (xmlNode.NodeType == XmlNodeType.Element)
            {
                XmlElement xmlElement = (XmlElement)xmlNode;
                algorithm = xmlElement.HasAttribute("Algorithm") ? xmlElement.GetAttribute("Algorithm") : string.Empty;
            }
            if (algorithm.ToLower() != "http://www.w3.org/tr/2001/rec-xml-c14n-20010315") { throw new Exception(String.Format("Invalid Transform ({0})", algorithm)); }
            algorithm = string.Empty;
            xmlNode = GetFirstNode(authSigElement, "DigestMethod", XmldsiGsharp);
            if (xmlNode.NodeType == XmlNodeType.Element)
            {
                XmlElement xmlElement = (XmlElement)xmlNode;
                algorithm = xmlElement.HasAttribute("Algorithm") ? xmlElement.GetAttribute("Algorithm") : string.Empty;
            }
            // The lowered attribute is compared with the SHA-256 URI, which is already stored in
            // lower case.
            if (algorithm.ToLower() != EbicsDigestMethod) { throw new Exception(string.Format("Invalid DigestMethod ({0})", algorithm)); }
            // The key is built from the raw exponent and modulus bytes given by the caller; no
            // private part is needed to verify.
            RSAParameters publicKeyParameters = new RSAParameters();
            publicKeyParameters.Exponent = exponent;
            publicKeyParameters.Modulus = modulus;
            XmlSignaturesAndDigests videns = new XmlSignaturesAndDigests(responseDoc);
            bool verifyDigestOk;
            bool verifySignatureOk;
            // The digest result and the signature result are reported separately, so the two
            // failures can be logged and reported differently.
            bool validSig = videns.VerifyDigestAndSignature(publicKeyParameters, out verifyDigestOk, out verifySignatureOk);
            // A digest mismatch is checked first; it logs the exact fragment that was hashed and
            // throws before any signature proof text is set.
            if (!verifyDigestOk == true)
            {
                XHelper.Ebics.Logger.DebugLog("Invalid fragment for digest:\r\n'" + videns.GetSavedString2CheckDigest() + "'");
                throw new Exception("Wrong DigestValue");
            }
            // The saved verification input is exposed only when the overall result is false;
            // because SignProofString is an out parameter, the caller sees it even after the
            // exception below.
            SignProofString = validSig ? string.Empty : videns.GetSavedString2Verify2();
            // Either a false overall result or a failed signature check throws, after logging the
            // input that was verified.
            if (!validSig || !verifySignatureOk)
            {
                XHelper.Ebics.Logger.DebugLog("Invalid fragment for signature:\r\n'" + SignProofString + "'");
                throw new Exception("Wrong SignatureValue");
            }
        }

        /// <summary>
        /// Requires exactly one matching descendant element; zero or several throw "Invalid
        /// Request" naming the element and namespace.
        /// </summary>
        private XmlNode GetFirstNode(XmlElement sourceFragment, string localName, string namespaceUri)
        {
            XmlNodeList xnl = sourceFragment.GetElementsByTagName(localName, namespaceUri);
            if (xnl == null || xnl.Count != 1) { throw new Exception(String.Format("Invalid Request ({0} ({1}))", localName, namespaceUri)); }
            return xnl[0];
        }
    }
}
