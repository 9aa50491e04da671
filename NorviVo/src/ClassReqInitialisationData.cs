/*
 * Builds the order-specific state for an EBICS request, so that the inherited XML builder can
 * produce the initialisation message and its later transfer segments. The constructor sets default
 * fields for an initialisation request. It then maps the order type to an upload, download,
 * signature or HEV profile. Callers then use LoadUploadData or LoadUploadData4Hcs to attach
 * payload, segment and transaction-key data. AddBankPubKeyDigests rewrites finished XML by
 * inserting SHA-256 digests of the bank's authentication and encryption keys. CreateTransferXml
 * switches the same instance to the transfer phase and emits the next segment request.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;

namespace NorviVo
{
    /// <summary>
    /// Order-type profile for the pre-V3 request path; the dialect, file format and country code
    /// are kept on the instance alongside the base-class fields.
    /// </summary>
    internal class ClassReqInitialisationData : ClassOrderTypeBaseData
    {
        /// <summary>
        /// directionKnown and isReceive only matter for order types that no case label lists;
        /// uploadWithTransportSignatureOnly only changes the order attribute chosen for uploads.
        /// </summary>
        public ClassReqInitialisationData(string hostId, string partnerId, string userId,
                ClassEClientJob1.EbicsDialect ebicsDialect,
                string orderType,
                string fdlFileformat,
                string countryCode,
                ClassClientConfiguration config,
                string ebicsVersion,
                string jobParameter,
                bool directionKnown,
                bool isReceive,
                bool uploadWithTransportSignatureOnly

                ) :
            base(ebicsVersion, jobParameter)
        {
            this.hostId = hostId;
            this.partnerId = partnerId;
            this.userId = userId;
            this.config = config;

            // The type is upper-cased before the switch, except for the mixed-case "GenericSendFile"
            // and "GenericDownldFile" labels, which are kept as given so their cases match.
            orderdetailsOrderType = (orderType == "GenericSendFile" || orderType == "GenericDownldFile") ? orderType : orderType.ToUpper();
            // These defaults describe a normal initialisation request with a fresh nonce; the
            // switch below overrides only what differs for each profile.
            useXmldsigReference = true;
            CreateNonce(out nonce);
            sendPubKeys = false;
            useStandardOrderParams = true;
            transactionPhase = "Initialisation";
            calculateNumberOfSegments = false;
            rootElementName = "ebicsRequest";

            this.ebicsDialect = ebicsDialect;
            this.fdlFileformat = fdlFileformat;
            this.countryCode = countryCode;


            // Each case sets useOrderId and the order attribute; HEV also clears the defaults
            // above. Case labels are upper-case apart from the two mixed-case generic types.
            switch (orderdetailsOrderType)
            {
                case ("HEV"):

                    // ***************************************** Protocol and version package support 
                    useXmldsigReference = false;
                    nonce = string.Empty;
                    sendPubKeys = false;
                    useStandardOrderParams = false;
                    transactionPhase = string.Empty;
                    calculateNumberOfSegments = false;
                    rootElementName = "ebicsHEVRequest";
                    orderdetailsOrderAttribute = string.Empty;
                    // HEV is the only profile that sets isHev, and it empties the nonce and
                    // transaction phase, so that request carries none of the standard order data.
                    isHev = true;
                    break;
                case ("FTB"):
                case ("RFT"):
                case ("XKC"):
                case ("XKD"):
                case ("DTA"):
                case ("IZV"):
                case ("DTE"):
                case ("IZG"):

                case ("IZL"):
                case ("ECS"):
                case ("POZ"):
                case ("DTV"):
                case ("AZV"):
                case ("CCT"): // SEPA Credit Transfer
                case ("CDD"): // SEPA direct debit with core scheme
                case ("XE3"):
                case ("XE4"):
                case ("XL3"):
                case ("XL4"):
                case ("FUL"):
                case ("GenericSendFile"):
                    // Upload 
                    useOrderId = true;
                    // With uploadWithTransportSignatureOnly set, the upload gets "DZHNN", the same
                    // attribute the download profile uses; otherwise it gets "OZHNN".
                    orderdetailsOrderAttribute = uploadWithTransportSignatureOnly ? "DZHNN" : "OZHNN";
                    break;
                case ("HVE"):
                case ("HVS"):
                case ("SPR"):
                    // ***************************************** Electronic signature for files
                    // ***************************************** Download SPR:cancel the suspension of the access authorisation 
                    useOrderId = true;
                    // Signature-related types share the upload's use of an order id but always get
                    // the attribute "UZHNN".
                    orderdetailsOrderAttribute = "UZHNN";
                    break;
                case ("C52"):
                case ("C53"):
                case ("C54"):
                case ("Z52"):
                case ("Z53"):
                case ("ZZT"):
                case ("ZZ3"):
                case ("Z54"):
                case ("ZS2"):
                case ("ZZ4"):
                case ("HPD"):
                case ("ZC1"):
                case ("DKI"):
                case ("ZX1"):
                case ("HKD"):
                case ("PTK"):
                case ("STA"):
                case ("ZB2"):
                case ("ZZ9"):
                case ("VMK"):
                case ("ZB3"):
                case ("ZB1"):
                case ("HAC"):
                case ("WPC"):
                case ("FDL"):                    
                case ("ZB6"):
                case ("X2A"):
                case ("X2D"):
                case ("X2E"):
                case ("X3A"):
                case ("X3B"):
                case ("X3C"):
                case ("X4C"):
                case ("X4A"):
                case ("X4B"):
                case ("XB6"):
                case ("ZK3"):
                case ("ZK4"):
                case ("ZST"):
                case ("ZVM"):
                case ("ZZB"):
                case ("ZZC"):
                case ("ZZD"):
                case ("ZZE"):
                case ("ZZF"):
                case ("ZZG"):
                case ("ZZQ"):
                case ("ZZJ"):
                case ("ZZK"):
                case ("ZZL"):
                case ("ZAG"):
                case ("ZD1"):
                case ("ZD2"):
                case ("ZD3"):
                case ("ZD4"):
                case ("ZD5"):
                case ("ZW1"):
                case ("ZW2"):
                case ("ZW3"):
                case ("ZW4"):
                case ("ZW5"):
                case ("ZK1"):
                case ("ZK2"):
                case ("ZK5"):
                case ("HTD"):
                case ("HAA"):
                case ("HVU"):
                case ("HVZ"):
                case ("HVD"):
                case ("HVT"):
                case ("ZL1"):
                case ("ZL2"):
                case ("GenericDownldFile"):
                    // Download
                    useNonce = true;
                    useOrderId = false;
                    orderdetailsOrderAttribute = "DZHNN";
                    break;
                default:
                    // Unlisted types are classified by their first letter before the direction
                    // flags are consulted, e.g. "ZQQ" jumps to the download profile and "XQQ" to
                    // the upload profile, whatever isReceive says.
                    if (orderdetailsOrderType[0] == 'Z')
                    {
                        goto case ("C52");
                    }
                    if (orderdetailsOrderType[0] == 'X')
                    {
                        goto case ("FTB");
                    }
                    // For other unknown types the caller-supplied direction decides: isReceive
                    // picks the download profile, otherwise the upload profile.
                    if (directionKnown)
                    {
                        if (isReceive)
                        {
                            goto case ("C52");
                        }
                        goto case ("FTB");
                    }
                    // With no known direction, the request gets no order id and the "DZHNN"
                    // attribute, but unlike the download profile it leaves useNonce untouched.
                    useOrderId = false;
                    orderdetailsOrderAttribute = "DZHNN";
                    break;

            }
        }

        /// <summary>
        /// Prepares an upload initialisation: the nonce is used and the segment count is computed
        /// from sourceFile, and the user signature data is stored for the request.
        /// </summary>
        internal void LoadUploadData(string sourceFile, string userSignatureData)
        {
            useNonce = true;
            calculateNumberOfSegments = true;
            this.sourceFile = sourceFile;
            this.userSignatureData = userSignatureData;
        }

        /// <summary>
        /// Prepares one transfer-phase upload segment of a transaction the bank has already opened;
        /// the caller supplies the transaction id, the AES key agreed for it and the segment
        /// number.
        /// </summary>
        internal void LoadUploadData(string sourceFile, string transactionId, RijndaelManaged transactionKeyAesAlg, int segmentNumber)
        {
            useTransactionId = true;
            transactionPhase = "Transfer";
            useSegmentNumber = true;
            this.sourceFile = sourceFile;
            // Clearing the HCS data leaves sourceFile as the only payload source for this segment.
            hcsPubKeyOrderDataB64 = null; // not used here
            ebicsTransactionId = transactionId;
            this.transactionKeyAesAlg = transactionKeyAesAlg;
            this.segmentNumber = segmentNumber;
        }

        /// <summary>
        /// Transfer-phase counterpart of the other overload, with the Base64 HCS order data as
        /// payload instead of a file; sourceFile is emptied so the two cannot mix.
        /// </summary>
        internal void LoadUploadData4Hcs(string hcsPubKeyOrderDataB64, string transactionId, RijndaelManaged transactionKeyAesAlg, int segmentNumber)
        {
            useTransactionId = true;
            transactionPhase = "Transfer";
            useSegmentNumber = true;
            sourceFile = string.Empty;
            this.hcsPubKeyOrderDataB64 = hcsPubKeyOrderDataB64;
            ebicsTransactionId = transactionId;
            this.transactionKeyAesAlg = transactionKeyAesAlg;
            this.segmentNumber = segmentNumber;
        }

        /// <summary>
        /// Parses msgXml, finds the first &lt;static&gt; element in the EBICS namespace of
        /// ebicsVersion and its first &lt;OrderDetails&gt;, and writes the result back through the
        /// ref parameter.
        /// </summary>
        internal void AddBankPubKeyDigests(ref string msgXml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(msgXml);
            XmlNodeList mnList = doc.GetElementsByTagName("static", ClassEbicsNameSpaces1.GetEbicsXmlns(ebicsVersion));
            // A message without these elements stops here with an exception and msgXml is left
            // unchanged.
            if (mnList.Count == 0) throw new Exception("Cannot finde node <static>");
            XmlElement staticElem = (XmlElement)mnList[0];

            XmlNodeList list = staticElem.GetElementsByTagName("OrderDetails", ClassEbicsNameSpaces1.GetEbicsXmlns(ebicsVersion));
            if (list.Count == 0) throw new Exception("Cannot finde node <OrderDetails>");
            XmlElement orderDetailsElem = (XmlElement)list[0];

            // Both digests come from the bank keys stored in the configuration for hostId; nothing
            // is read from the message itself.
            GetBankPubKeyDigestsData(out string authVersion, out string authAlgo, out string authenticationDigestB64,
                out string encrVersion, out string encrAlgo, out string encryptionDigestB64);

            XmlElement bankPubKeyDigestsElem = doc.CreateElement("BankPubKeyDigests", ClassEbicsNameSpaces1.GetEbicsXmlns(ebicsVersion));

            XmlElement myElem = doc.CreateElement("Authentication", ClassEbicsNameSpaces1.GetEbicsXmlns(ebicsVersion));
            myElem.SetAttribute("Version", authVersion);
            myElem.SetAttribute("Algorithm", authAlgo);
            myElem.InnerText = authenticationDigestB64;
            bankPubKeyDigestsElem.AppendChild(myElem);

            myElem = doc.CreateElement("Encryption", ClassEbicsNameSpaces1.GetEbicsXmlns(ebicsVersion));
            myElem.SetAttribute("Version", encrVersion);
            myElem.SetAttribute("Algorithm", encrAlgo);
            myElem.InnerText = encryptionDigestB64;
            bankPubKeyDigestsElem.AppendChild(myElem);
            // BankPubKeyDigests is placed directly after OrderDetails, with Authentication before
            // Encryption, inside the same <static> element.
            staticElem.InsertAfter(bankPubKeyDigestsElem, orderDetailsElem);

            // The whole document is re-serialised, so any formatting of the input string is not
            // preserved.
            msgXml = doc.OuterXml;
        }


        /// <summary>
        /// The authentication digest uses the bank's first key pair (Xa) and the encryption digest
        /// the second (Xb); both report ebicsDigestMethod as their algorithm and take their version
        /// strings from the configuration.
        /// </summary>
        private void GetBankPubKeyDigestsData(out string authVersion, out string authAlgo, out string authenticationDigestB64, out string encrVersion, out string encrAlgo, out string encryptionDigestB64)
        {
            authAlgo = ebicsDigestMethod;
            encrAlgo = ebicsDigestMethod;

            // The flag in the seventh position is discarded here, so this path always hashes
            // exponent and modulus and never the certificates.
            config.GetBancsPublicKeys(hostId,
                        out string sXaModulusB64,
                        out string sXaExponentB64,
                        out string sCertXaVersion,
                        out string sXbModulusB64,
                        out string sXbExponentB64,
                        out string sCertXbVersion,
                        out _,
                        out X509Certificate2 certXaAuthenticate,
                        out X509Certificate2 certXbEncrypt);

            authVersion = sCertXaVersion;
            encrVersion = sCertXbVersion;

            byte[] modBytes = Convert.FromBase64String(sXaModulusB64);
            if (modBytes[0] == 0) // Do not use leading zero byte -- fall 289370
            {
                // Only a 257- or 129-byte modulus with a zero first byte is trimmed, to 256 or 128
                // bytes; a zero-led modulus of any other length is hashed as is.
                if (modBytes.Length == 257 || modBytes.Length == 129)
                {
                    modBytes = modBytes.Skip(1).ToArray();
                }
            }
            string modulusHex = ToHexString(modBytes, false);
            string exponentHex = ToHexString(Convert.FromBase64String(sXaExponentB64), false);
            // The exponent and modulus are hashed as lower-case hex text, not as raw bytes.
            authenticationDigestB64 = CreateHash(exponentHex, modulusHex);

            modBytes = Convert.FromBase64String(sXbModulusB64);
            if (modBytes[0] == 0) // Do not use leading zero byte -- fall 289370
            {
                if (modBytes.Length == 257 || modBytes.Length == 129)
                {
                    modBytes = modBytes.Skip(1).ToArray();
                }
            }
            modulusHex = ToHexString(modBytes, false);
            exponentHex = ToHexString(Convert.FromBase64String(sXbExponentB64), false);
            encryptionDigestB64 = CreateHash(exponentHex, modulusHex);
        }

        /// <summary>
        /// Converts bytes to lower-case hex, two characters per byte, e.g. { 0x01, 0xA5 } gives
        /// "01a5"; with withBlanks each pair is followed by a space, giving "01 a5 ".
        /// </summary>
        private static string ToHexString(byte[] bytes, bool withBlanks)
        {
            int charsPerByte = withBlanks ? 3 : 2; // 2 Hexadezimal-Chars plus 1 Blank
            char[] hexDigits = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'a', 'b', 'c', 'd', 'e', 'f' };

            char[] chars = new char[bytes.Length * charsPerByte];
            for (int i = 0; i < bytes.Length; i++)
            {
                int b = bytes[i];
                // The high nibble picks the first digit and the low nibble the second, e.g. 0xA5
                // gives 'a' then '5'.
                chars[i * charsPerByte + 0] = hexDigits[b >> 4];
                chars[i * charsPerByte + 1] = hexDigits[b & 0xF];
                if (withBlanks)
                {
                    chars[i * charsPerByte + 2] = ' ';
                }
            }

            return new string(chars);
        }

        /// <summary>
        /// Hashes "exponent modulus" as ASCII with SHA-256 and returns it in Base64, e.g. exponent
        /// "010001" becomes "10001" and the hashed text is "10001 " followed by the modulus hex.
        /// </summary>
        private string CreateHash(string exponent, string modulus)
        {
            // Remove leading zero chars from exponent -- fall 238819
            while (exponent[0] == '0')
            {
                exponent = exponent.Substring(1);
            }

            // A single space separates the two hex strings; the modulus keeps its leading zeros,
            // only the exponent is stripped.
            string str = string.Format("{0} {1}", exponent, modulus);
            byte[] bytes = Encoding.ASCII.GetBytes(str);
            SHA256Managed sha = new SHA256Managed();
            return Convert.ToBase64String(sha.ComputeHash(bytes));
        }

        /// <summary>
        /// Reuses this instance for a download transfer-phase request: segmentNr is the segment
        /// being asked for, maxSegments the total announced, and the result is returned through msg
        /// by the inherited CreateXml.
        /// </summary>
        internal void CreateTransferXml(string transactionId, int segmentNr, int maxSegments, out string msg)
        {
            transactionPhase = "Transfer";
            // The nonce is turned off because transfer requests are identified by the transaction
            // id set below.
            useNonce = false;
            useSegmentNumber = true;

            segmentNumber = segmentNr;
            maxSegmentsToReceive = maxSegments;
            useTransactionId = true;
            ebicsTransactionId = transactionId;

            CreateXml(out msg);
        }

    }
}
