/*
 * Sets the inherited OrderTypeBaseData flags for one EBICS request before the base class renders
 * it. The constructor picks the root element, nonce, order ID and order attribute from the order
 * type. The two LoadUploadData overloads and CreateTransferXML switch the same object into upload
 * initialisation or the transfer phase. AddBankPubKeyDigests edits an already rendered request,
 * inserting hashes of the bank's authentication and encryption public keys from the client
 * configuration after OrderDetails. All state lives in inherited fields, so each setter call
 * changes what the next CreateXml produces.
 */
using Sellaza.Welletro.Valnerel.CommModule.Common.Crypto;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.Xml.Serialization;
using Sellaza.Welletro.Valnerel.CommModule.Jobs;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Ebics;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Ebics.Order
{
    internal class ReqInitialisationData : OrderTypeBaseData
    {
        public ReqInitialisationData(IValnerelLogManager logger, LogType logType, IHelperManager specificPlatform, string hostId, string partnerId, string userId, string orderType, ClientConfiguration config, string ebicsVersion)
			: base(logger, logType, specificPlatform, ebicsVersion)
        {
            this.hostId = hostId;
            this.PartnerId = partnerId;
            this.UserId = userId;
            Config = config;
            // Upper-casing makes the switch and the first-letter rules case-insensitive, so "sta"
            // matches "STA".
            orderdetailsOrderType = orderType.ToUpper();

            // Initialisieren der OrderTypeBaseData Werte, von denen aus der Welt der OrderType Klassen abgewichen wird
            useXmldsigReference = true;
            // Defaults for ordinary requests. A nonce is created here, and the HEV branch clears
            // it again.
            CreateNonce(out nonce);
            sendPubKeys = false;
            useStandardOrderParams = true;
            transactionPhase = "Initialisation";
            calculateNumberOfSegments = false;
            rootElementName = "ebicsRequest";

            switch (orderdetailsOrderType)
            {
                // HEV uses its own root element and drops the nonce, the standard order params,
                // the transaction phase and the order attribute.
                case "HEV":
                    useXmldsigReference = false;
                    nonce = string.Empty;
                    sendPubKeys = false;
                    useStandardOrderParams = false;
                    transactionPhase = string.Empty;
                    calculateNumberOfSegments = false;
                    rootElementName = "ebicsHEVRequest";
                    orderdetailsOrderAttribute = string.Empty;
                    isHev = true;
                    break;
                case "FTB":
                case "RFT":
                case "XKC":
                case "XKD":
                case "IZV":
                case "DTE":
                case "IZG":
                case "IZL":
                case "ECS":
                case "POZ":
                case "DTV":
                case "GENERICSENDFILE":
                    // Upload order types send an order ID and use the attribute OZHNN.
                    useOrderId = true;
                    orderdetailsOrderAttribute = "OZHNN";
                    break;

                case "C52":
                case "C53":
                case "HPD":
                case "ZC1":
                case "DKI":
                case "HKD":
                case "PTK":
                case "STA":
                case "ZB2":
                case "VMK":
                case "ZB3":
                case "ZB1":
                case "HAC":
                case "GENERICDOWNLDFILE":
                    // Download order types send a nonce and no order ID, and use the attribute
                    // DZHNN.
                    useNonce = true;
                    useOrderId = false;
                    orderdetailsOrderAttribute = "DZHNN";
                    break;
                default:
                    // Unlisted types are routed by their first letter. "ZXY" takes the download
                    // settings, "XAB" takes the upload settings, and anything else gets DZHNN
                    // without setting the nonce flag here. An empty order type throws at the [0]
                    // index.
                    if (orderdetailsOrderType[0] == 'Z')
                    {
                        goto case "C52";
                    }
                    if (orderdetailsOrderType[0] == 'X')
                    {
                        goto case "FTB";
                    }
                    // no specific code class
                    useOrderId = false;
                    orderdetailsOrderAttribute = "DZHNN";
                    break;
            }

        }

        // Initialisierung für die Übertragung einer Datei
        internal void LoadUploadData(string sourceFile, string userSignatureData)
        {
            // Upload initialisation: the nonce is on and the segment count is computed from
            // sourceFile. The signature data is kept for the base class to embed.
            useNonce = true;
            calculateNumberOfSegments = true;
            this.sourceFile = sourceFile;
            this.userSignatureData = userSignatureData;
        }


        // Initialisierung für alle weiteren Client/Backend Nachrichten auf dem Übertragungskanal während einer "Transfer" Transaction
        internal void LoadUploadData(string sourceFile, string transactionId, IAES transactionKeyAesAlg, int segmentNumber)
        {
            // Transfer phase for one upload segment. The transaction ID and segment number
            // identify the piece, and the AES instance is stored as the transaction key for the
            // base class.
            useTransactionId = true;
            transactionPhase = "Transfer";
            useSegmentNumber = true;

            this.sourceFile = sourceFile;

            this.ebicsTransactionId = transactionId;
            this.transactionKeyAesAlg = transactionKeyAesAlg;

            this.segmentNumber = segmentNumber;
        }

        /// <summary>
        /// Parses the request and requires exactly one &lt;static&gt; element with exactly one
        /// OrderDetails inside it, otherwise it throws. It then inserts a BankPubKeyDigests element
        /// with Authentication and Encryption children directly after OrderDetails. Names are
        /// namespace-qualified unless the EBICS version maps to an empty namespace. The rewritten
        /// XML comes from XDocument.ToString, which leaves out the XML declaration and re-indents
        /// the output.
        /// </summary>
        internal void AddBankPubKeyDigests(ref string msgXml)
        {
            System.Xml.Linq.XDocument xdoc = System.Xml.Linq.XDocument.Parse(msgXml);
            string eNs = EbicsNameSpaces.GetEbicsXmlns(ebicsVersion);
            var ns = (XNamespace)eNs;

            // Im EBICS Request immer nur ein <static> Element
            var nodes1 = string.IsNullOrEmpty(eNs) ? xdoc.Descendants("static") : xdoc.Descendants(ns + "static");
            var nodes2 = nodes1 as XElement[] ?? nodes1.ToArray();
            if (nodes2 == null || nodes2.Count() != 1)
            {
                throw new Exception("Cannot finde node <static>");
            }
            // Immer nur einen Inhalt für static
            var staticNode = nodes2[0];

            nodes1 = string.IsNullOrEmpty(eNs) ? staticNode.Descendants("OrderDetails") : staticNode.Descendants(ns + "OrderDetails");
            nodes2 = nodes1 as XElement[] ?? nodes1.ToArray();
            if (nodes2 == null || nodes2.Count() != 1)
            {
                throw new Exception("Cannot finde node <OrderDetails>");
            }

            string authVersion;
            string authAlgo;
            string authenticationDigestB64;
            string encrVersion;
            string encrAlgo;
            string encryptionDigestB64;

            GetBankPubKeyDigestsData(out authVersion, out authAlgo, out authenticationDigestB64, out encrVersion, out encrAlgo, out encryptionDigestB64);

            var authDigest = string.IsNullOrEmpty(eNs) ? new XElement("Authentication", authenticationDigestB64) : new XElement(ns + "Authentication", authenticationDigestB64);
            authDigest.Add(new XAttribute("Version", authVersion));
            authDigest.Add(new XAttribute("Algorithm", authAlgo));

            var encDigest = string.IsNullOrEmpty(eNs) ? new XElement("Encryption", encryptionDigestB64) : new XElement(ns + "Encryption", encryptionDigestB64);
            encDigest.Add(new XAttribute("Version", encrVersion));
            encDigest.Add(new XAttribute("Algorithm", encrAlgo));

            var bankDigests = string.IsNullOrEmpty(eNs) ? new XElement("BankPubKeyDigests", authDigest, encDigest) : new XElement(ns + "BankPubKeyDigests", authDigest, encDigest);

            // nodes2 now holds the OrderDetails match, so the digests become its next sibling.
            nodes2[0].AddAfterSelf(bankDigests);
            msgXml = xdoc.ToString();
        }

        /// <summary>
        /// Both digests use ebicsDigestMethod as the algorithm and the key versions stored for
        /// hostId. Each exponent loses a leading 0x00 only when its array is 257 or 129 bytes long,
        /// i.e. a 256- or 128-byte value with a sign byte. Exponent and modulus become lowercase
        /// hex without blanks and are passed to AesManager.CreateHash, modulus first.
        /// </summary>
        private void GetBankPubKeyDigestsData(out string authVersion, out string authAlgo, out string authenticationDigestB64, out string encrVersion, out string encrAlgo, out string encryptionDigestB64)
        {
            authAlgo = ebicsDigestMethod;

            encrAlgo = ebicsDigestMethod;

            string authenticationFactorB64;
            string authenticationModulusB64;
            string authenticationKeyVersion;
            string encryptionFactorB64;
            string encryptionModulusB64;
            string encryptionKeyVersion;
            Config.GetBancsPublicKeys(hostId, out authenticationFactorB64, out authenticationModulusB64, out authenticationKeyVersion, out encryptionFactorB64, out encryptionModulusB64, out encryptionKeyVersion);

            authVersion = authenticationKeyVersion;
            encrVersion = encryptionKeyVersion;

            // Apply "Hack" known from ebicspp
            // https://ebicspp.svn.sourceforge.net/svnroot/ebicspp/trunk/ebics-0.6.1.0/ebicspp/user/bankkeydlg.cpp

            // Fix #96212: Dynamical Len (256 + x Bytes)
            byte[] seqValue = Convert.FromBase64String(authenticationFactorB64);
            // 257 bytes beginning with 0x00 become 256, while 3 bytes beginning with 0x00 are left
            // as they are.
            if (seqValue[0] == 0)
            {
                if (seqValue.Length == 257 || seqValue.Length == 129)
                    seqValue = seqValue.Skip(1).ToArray();
            }

            var exponToneHex = ToHexString(seqValue, false);

            // The modulus is not trimmed, so any leading zero byte it carries stays in the hashed
            // hex.
            var testModulusHex = ToHexString(Convert.FromBase64String(authenticationModulusB64), false);

            authenticationDigestB64 = AesManager.CreateHash(testModulusHex, exponToneHex);

            // Fix #96212: Dynamical Len (256 + x Bytes)
            seqValue = Convert.FromBase64String(encryptionFactorB64);
            // Same trimming rule as for the authentication exponent, applied to the encryption
            // exponent.
            if (seqValue[0] == 0)
            {
                if (seqValue.Length == 257 || seqValue.Length == 129)
                    seqValue = seqValue.Skip(1).ToArray();
            }

            exponToneHex = ToHexString(seqValue, false);

            testModulusHex = ToHexString(Convert.FromBase64String(encryptionModulusB64), false);

            encryptionDigestB64 = AesManager.CreateHash(testModulusHex, exponToneHex);
        }

        /// <summary>
        /// Same layout as the other ToHexString copies; here it is always called without blanks, so
        /// {0x01, 0x00, 0x01} gives "010001".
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
                chars[i * blanks] = hexDigits[b >> 4];
                chars[i * blanks + 1] = hexDigits[b & 0x0F];
                if (withBlanks)
                    chars[i * blanks + 2] = ' ';
            }

            return new string(chars);
        }

        /// <summary>
        /// Switches this object into the transfer phase for segment segmentNr of a download,
        /// storing maxSegments as maxSegmentsToReceive. It turns the nonce off, sets the
        /// transaction ID and renders through the base CreateXml. The flags stay set for later
        /// calls on the same instance.
        /// </summary>
        internal async Task<string> CreateTransferXML(string transactionId, int segmentNr, int maxSegments)
        {
            transactionPhase = "Transfer";
            useNonce = false;
            useSegmentNumber = true;

            segmentNumber = segmentNr;

            maxSegmentsToReceive = maxSegments;

            useTransactionId = true;
            this.ebicsTransactionId = transactionId;

            return await CreateXml();
        }
    }
}
