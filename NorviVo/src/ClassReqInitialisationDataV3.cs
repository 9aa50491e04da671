/*
 * Prepares the order state for EBICS version 3 requests, so the inherited XML builder can emit
 * initialisation and transfer messages. The order type and upload/download direction are read from
 * a ClassEbicsOrderParams object rather than from plain strings. Unlike the older path, no order
 * attribute is set, and the dialect is fixed to ebics_v3. The load methods attach payload,
 * signature, segment and transaction-key data. AddBankPubKeyDigests inserts bank key digests into
 * finished XML. For 3072-bit bank keys the digests are taken over the bank certificates; otherwise
 * they are taken over exponent and modulus text. CreateTransferXml moves the instance to the
 * transfer phase for the next segment.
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
    /// Version 3 counterpart of the order-type profile; ebicsOrderParams is kept so later calls can
    /// read from it and write HCS data back into it.
    /// </summary>
    internal class ClassReqInitialisationDataV3 : ClassOrderTypeBaseData
    {
        /// <summary>
        /// Only hostId, partnerId, userId and the order parameters identify the order; there is no
        /// direction flag, since the parameters carry the load type.
        /// </summary>
        public ClassReqInitialisationDataV3(string hostId,string partnerId,string userId,
            ClassEbicsOrderParams ebicsOrderParams,
            ClassClientConfiguration config,
            string ebicsVersion,
            string jobParameter,
            bool uploadWithTransportSignatureOnly) :
        base(ebicsVersion, jobParameter)
        {
            this.hostId = hostId;
            this.partnerId = partnerId;
            this.userId = userId;
            this.config = config;
            this.ebicsOrderParams = ebicsOrderParams;

            // The admin order type is used as given, with no case change, so it must match the
            // case labels exactly.
            orderdetailsOrderType = ebicsOrderParams.GetAdminOrderType();
            useXmldsigReference = true;
            CreateNonce(out nonce);
            sendPubKeys = false;
            useStandardOrderParams = true;
            transactionPhase = "Initialisation";
            calculateNumberOfSegments = false;
            rootElementName = "ebicsRequest";

            // The dialect is fixed here and is not taken from the caller.
            ebicsDialect = ClassEClientJob1.EbicsDialect.ebics_v3;

            // Each branch only decides useOrderId and useNonce; HEV additionally clears the
            // initialisation defaults set above.
            switch (ebicsOrderParams.GetAdminOrderType())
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
                    // As in the older request path, HEV requests go out without nonce, transaction
                    // phase or standard order parameters.
                    isHev = true;
                    break;

                case ("BTU"):
                case ("GenericSendFile"):
                    // Upload 
                    useOrderId = true;
                    // BTU and the generic send type request an order id and leave useNonce
                    // untouched until LoadUploadData sets it.
                    break;
                case ("HVE"):
                case ("HVS"):
                case ("SPR"):
                    // ***************************************** Electronic signature for files
                    // ***************************************** Download SPR:cancel the suspension of the access authorisation 
                    useOrderId = true;
                    break;

                case ("BTD"):
                case ("HPD"):
                case ("HKD"):
                case ("HTD"):
                case ("HAA"):
                case ("HVU"):
                case ("HVZ"):
                case ("HVD"):
                case ("HVT"):
                case ("GenericDownldFile"):
                    // Download
                    useNonce = true;
                    useOrderId = false;
                    break;
                default:
                    // For unlisted admin types the first character of the load type decides, e.g.
                    // a load type starting with 'D' or 'y' is handled as a download, one starting
                    // with 'U' or 'x' as an upload.
                    if (ebicsOrderParams.GetXLoadType()[0] == 'D' || ebicsOrderParams.GetXLoadType()[0] == 'y')
                    {
                        goto case ("BTD");
                    }
                    if (ebicsOrderParams.GetXLoadType()[0] == 'U' || ebicsOrderParams.GetXLoadType()[0] == 'x')
                    {
                        goto case ("BTU");
                    }
                    // Any other load type gets no order id and keeps the inherited nonce setting.
                    useOrderId = false;
                    break;

            }

        }

        /// <summary>
        /// Upload initialisation with a file: nonce on, segment count computed from sourceFile,
        /// user signature stored.
        /// </summary>
        internal void LoadUploadData(string sourceFile, string userSignatureData)
        {
            useNonce = true;
            calculateNumberOfSegments = true;
            this.sourceFile = sourceFile;
            this.userSignatureData = userSignatureData;
        }

        /// <summary>
        /// Initialisation for uploading HCS data instead of a file: it fixes segment number 1 and
        /// still computes the segment count.
        /// </summary>
        internal void LoadUploadData4Hcs(string hcsPubKeyOrderDataB64, string userSignatureData)
        {
            useSegmentNumber = true;
            segmentNumber = 1;
            calculateNumberOfSegments = true;
            useNonce = true;
            sourceFile = string.Empty;
            this.hcsPubKeyOrderDataB64 = hcsPubKeyOrderDataB64;
            // The HCS data is stored both here and in the order parameters, so both sides see the
            // same value.
            ebicsOrderParams.SetHcsPubKeyOrderDataB64(hcsPubKeyOrderDataB64);
            this.userSignatureData = userSignatureData;
        }

        /// <summary>
        /// Transfer-phase segment of an already opened upload, identified by transaction id and
        /// encrypted with the supplied AES key; unlike the older class, the HCS data is left as it
        /// was.
        /// </summary>
        internal void LoadUploadData(string sourceFile, string transactionId, RijndaelManaged transactionKeyAesAlg, int segmentNumber)
        {
            useTransactionId = true;
            transactionPhase = "Transfer";
            useSegmentNumber = true;
            this.sourceFile = sourceFile;
            ebicsTransactionId = transactionId;
            this.transactionKeyAesAlg = transactionKeyAesAlg;
            this.segmentNumber = segmentNumber;
        }

        /// <summary>
        /// Adds the BankPubKeyDigests element after the first OrderDetails inside the first
        /// &lt;static&gt; element and returns the re-serialised XML through msgXml.
        /// </summary>
        internal void AddBankPubKeyDigests(ref string msgXml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(msgXml);
            XmlNodeList mnList = doc.GetElementsByTagName("static", ClassEbicsNameSpaces1.GetEbicsXmlns(ebicsVersion));
            if (mnList.Count == 0) throw new Exception("Cannot finde node <static>");
            XmlElement staticElem = (XmlElement)mnList[0];

            XmlNodeList list = staticElem.GetElementsByTagName("OrderDetails", ClassEbicsNameSpaces1.GetEbicsXmlns(ebicsVersion));
            if (list.Count == 0) throw new Exception("Cannot finde node <OrderDetails>");
            XmlElement orderDetailsElem = (XmlElement)list[0];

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
            // Insert position matters: the new element directly follows OrderDetails rather than
            // being appended at the end of <static>.
            staticElem.InsertAfter(bankPubKeyDigestsElem, orderDetailsElem);

            msgXml = doc.OuterXml;
        }


        /// <summary>
        /// The version strings come straight from the configuration; the algorithm for both digests
        /// is ebicsDigestMethod.
        /// </summary>
        private void GetBankPubKeyDigestsData(out string authVersion, out string authAlgo, out string authenticationDigestB64, out string encrVersion, out string encrAlgo, out string encryptionDigestB64)
        {
            authAlgo = ebicsDigestMethod;
            encrAlgo = ebicsDigestMethod;

            config.GetBancsPublicKeys(hostId,
                        out string sXaModulusB64,
                        out string sXaExponentB64,
                        out authVersion,
                        out string sXbModulusB64,
                        out string sXbExponentB64,
                        out encrVersion,
                        out bool is3072,
                        out X509Certificate2 certXaAuthenticate,
                        out X509Certificate2 certXbEncrypt);

            // With 3072-bit bank keys, the raw DER bytes of each certificate go to
            // X509Certificate2Builder.ComputeSHA256Hash and the method returns before the
            // exponent/modulus path runs.
            if (is3072)
            {
                authenticationDigestB64 = X509Certificate2Builder.ComputeSHA256Hash(certXaAuthenticate.RawData);
                encryptionDigestB64 = X509Certificate2Builder.ComputeSHA256Hash(certXbEncrypt.RawData);
                return;
            }

            // Without 3072-bit keys, a 257- or 129-byte modulus with a zero first byte loses that
            // byte before hex conversion.
            byte[] modBytes = Convert.FromBase64String(sXaModulusB64);
            if (modBytes[0] == 0) // Do not use leading zero byte -- fall 289370
            {
                if (modBytes.Length == 257 || modBytes.Length == 129)
                {
                    modBytes = modBytes.Skip(1).ToArray();
                }
            }
            string modulusHex = ToHexString(modBytes, false);
            string exponentHex = ToHexString(Convert.FromBase64String(sXaExponentB64), false);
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
        /// Lower-case hex without separators when withBlanks is false, e.g. byte 0x0F gives "0f".
        /// </summary>
        private static string ToHexString(byte[] bytes, bool withBlanks)
        {
            int charsPerByte = withBlanks ? 3 : 2; // 2 Hexadezimal-Chars plus 1 Blank
            char[] hexDigits = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'a', 'b', 'c', 'd', 'e', 'f' };

            char[] chars = new char[bytes.Length * charsPerByte];
            for (int i = 0; i < bytes.Length; i++)
            {
                int b = bytes[i];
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
        /// Same digest rule as the older class: leading '0' characters are dropped from the
        /// exponent hex, then "exponent modulus" is hashed as ASCII with SHA-256 and returned in
        /// Base64.
        /// </summary>
        private string CreateHash(string exponent, string modulus)
        {
            // Remove leading zero chars from exponent -- fall 238819
            while (exponent[0] == '0')
            {
                exponent = exponent.Substring(1);
            }

            string str = string.Format("{0} {1}", exponent, modulus);
            byte[] bytes = Encoding.ASCII.GetBytes(str);
            SHA256Managed sha = new SHA256Managed();
            return Convert.ToBase64String(sha.ComputeHash(bytes));
        }

        /// <summary>
        /// Switches to the transfer phase for segment segmentNr of maxSegments under the given
        /// transaction id and builds the message through the inherited CreateXml.
        /// </summary>
        internal void CreateTransferXml(string transactionId, int segmentNr, int maxSegments, out string msg)
        {
            transactionPhase = "Transfer";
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
