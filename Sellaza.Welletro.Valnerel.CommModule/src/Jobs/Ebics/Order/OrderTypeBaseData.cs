/*
 * Builds the XML request documents sent for EBICS key-management, upload and receipt orders.
 * Subclass constructors only set the protected flags and fields, and CreateXml reads them to
 * decide which header, mutable and body elements to write. CreateXml first produces public-key
 * order data, from a new KeyHandling when no configuration is set or from the configuration by
 * order type. It then zlib-compresses that data when public keys are sent, or replaces it with a
 * compressed, AES-encrypted segment of sourceFile for segmented uploads. Uploads are cut into
 * fixed 1 MiB segments, so sourceFile, segmentNumber and transactionKeyAesAlg must be set before
 * CreateXml builds an upload request.
 */
using System;
using System.Text;
using System.Xml;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Ebics;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.Crypto;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Ebics.Crypto;
using Sellaza.Welletro.Valnerel.CommModule.Common.Crypto;
using Ionic.Zlib;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Ebics.Order
{
    public class OrderTypeBaseData
    {
        /// <summary>
        /// Written as the Revision attribute of the root element of every request except the HEV
        /// form.
        /// </summary>
        protected const string ebicsRevision = "1";
        /// <summary>
        /// Always overwritten by the constructor. It selects the root namespace through
        /// EbicsNameSpaces and allows OrderID only when equal to "H003". A string comparison
        /// against "H004" decides whether download transfer requests get a lastSegment attribute.
        /// </summary>
        protected string ebicsVersion = "H003";
        protected const string xmlns_ds = "http://www.w3.org/2000/09/xmldsig#";
        protected const string ebicsDigestMethod = "http://www.w3.org/2001/04/xmlenc#sha256";
        /// <summary>
        /// Used only for the HEV request, whose elements are written with the "ebics" prefix in
        /// this namespace.
        /// </summary>
        protected const string XmlnsEbicsH000 = "http://www.ebics.org/H000";

        protected string hostId = string.Empty;

        protected string rootElementName = string.Empty;

        /// <summary>
        /// When set, the zlib-compressed public-key data becomes orderdata and the request always
        /// gets a non-empty body.
        /// </summary>
        protected bool sendPubKeys;
        protected bool useOrderId;
        protected bool useNonce;
        protected bool useXmldsigReference;
        protected bool useStandardOrderParams;
        protected bool useTransactionId;
        /// <summary>
        /// Makes the body a TransferReceipt instead of a DataTransfer element.
        /// </summary>
        protected bool useTransferReceipt;
        protected bool calculateNumberOfSegments;
        /// <summary>
        /// Writes SegmentNumber in the mutable header when a transaction phase is set. Together
        /// with a non-empty sourceFile, it switches orderdata to the encrypted file segment.
        /// </summary>
        protected bool useSegmentNumber;
        /// <summary>
        /// Makes CreateXml return right after a short document that holds only HostID, ignoring
        /// every other flag.
        /// </summary>
        protected bool isHev;

        protected string PartnerId = string.Empty;
        protected string UserId = string.Empty;

        protected string productInstituteId = "Melbetra AG, (E-Payment)";
        protected string productLanguage = "de";
        protected string product = "SELLAZA.VALNEREL NG (EBICS) 1.0.2.0";

        /// <summary>
        /// Drives the key-data switch in CreateXml and the H3K body layout. It is passed through
        /// GetOrderdetailsOrderType only for the written OrderType; the OrderID lookup uses the
        /// untranslated value.
        /// </summary>
        protected string orderdetailsOrderType = "???";
        protected string orderdetailsOrderAttribute = "DZNNN";
        protected string securityMedium = "0000";

        /// <summary>
        /// Written base64 as OrderData. It is assigned only inside CreateXml, so it must already be
        /// non-null whenever the body reaches an OrderData element.
        /// </summary>
        protected byte[] orderdata;

        /// <summary>
        /// Hex string from CreateNonce, written only when useNonce is set.
        /// </summary>
        protected string nonce = string.Empty;

        /// <summary>
        /// Empty gives an empty mutable element; otherwise the value is written as
        /// TransactionPhase, and "Transfer" selects the SegmentNumber form with a lastSegment
        /// attribute.
        /// </summary>
        protected string transactionPhase = string.Empty;
        protected string ebicsTransactionId = string.Empty;

        /// <summary>
        /// Passed to FileManager.ReadFile as the segment position and compared with the segment
        /// count. For example, with 3 segments, a segmentNumber of 3 or more counts as the last
        /// segment.
        /// </summary>
        protected int segmentNumber;
        protected const string ebicsEncryptionVersion = "E002";
        /// <summary>
        /// One MiB (1,048,576 bytes), shared by ReadFile and GetNumSegments so that the counted
        /// segments and the segments read use the same boundaries.
        /// </summary>
        const int segmentSize = 1024 * 1024;

        /// <summary>
        /// Its IV, Key and Padding are copied into a fresh AES instance for each upload segment;
        /// GetTransactionKey throws while it is null.
        /// </summary>
        protected XHelper.ServiceContracts.IAES transactionKeyAesAlg;
        protected XHelper.ServiceContracts.IX509Certificate certificate;

        protected string transferReceiptCode = string.Empty;
        protected string sourceFile = string.Empty;
        /// <summary>
        /// Segment limit for download transfer requests: from H004 on, lastSegment is true once
        /// segmentNumber reaches this value.
        /// </summary>
        protected int maxSegmentsToReceive;
        

        /// <summary>
        /// When null, CreateXml uses freshly generated keys and the fixed OrderID "AAAA".
        /// </summary>
        protected ClientConfiguration Config;

        protected IValnerelLogManager _logger;
        protected LogType _logType;
        private readonly IHelperManager _specificPlatform;
        protected AESManager AesManager;

        /// <summary>
        /// Filled by the H3K branch of CreateXml. When non-empty, the body carries SignatureData:
        /// H3K data is compressed as is, while data for other order types is first encrypted with
        /// the bank encryption key.
        /// </summary>
        protected string userSignatureData = string.Empty;
        protected string privateKeyFile= string.Empty;
        protected string privateKeyFilePwd = string.Empty;

        /// <summary>
        /// Only stores the dependencies and builds the AESManager on the platform crypto manager;
        /// subclasses assign host, partner, user and the flags afterwards.
        /// </summary>
        public OrderTypeBaseData(IValnerelLogManager logger, LogType logType, IHelperManager specificPlatform, string ebicsVersion)
        {
            this.ebicsVersion = ebicsVersion;
            _logger = logger;
            _logType = logType;
            this._specificPlatform = specificPlatform;
            AesManager = new AESManager(specificPlatform.CryptoManager);
        }

        /// <summary>
        /// Takes 16 random bytes from the platform generator and renders them as a 32-character
        /// uppercase hex string.
        /// </summary>
        protected void CreateNonce(out string nonce)
        {
            nonce = OrderTypeBaseData.BytesToHexString(CreateNonceByteArray(16));
        }

        protected byte[] CreateNonceByteArray(int numBytes)
        {
            return this._specificPlatform.CryptoManager.GetRandomNumberGenerator().GetBytes(numBytes);
        }

        /// <summary>
        /// Each byte becomes two uppercase hex digits, so { 0x0A, 0xFF } gives "0AFF" and an empty
        /// array gives an empty string. The capacity of 64 is only an initial size.
        /// </summary>
        protected static string BytesToHexString(byte[] bytes)
        {
            StringBuilder stringBuilder = new StringBuilder(8 * 8);
            for (int i = 0; i < bytes.Length; i++)
            {
                stringBuilder.Append(string.Format("{0:X2}", bytes[i]));
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// The XmlWriter writes into a StringBuilder, so its declaration names utf-16; each return
        /// path replaces that with utf-8 in the returned string. Awaited calls are the logger, the
        /// upload segment read, the OrderID counter and the segment count.
        /// </summary>
        public async System.Threading.Tasks.Task<string> CreateXml()
        {
            string pubKeyOrderData = string.Empty;

            // Other order types fall through the switch and leave pubKeyOrderData empty. INI uses
            // the signature keys, HIA combines the encryption and authentication keys, and H3K
            // builds all key versions and also fills userSignatureData.
            if (Config == null)
            {
                KeyHandling keyHandling = new KeyHandling(this._specificPlatform.CryptoManager);
                keyHandling.CreateXmlSigVersionA005(PartnerId, UserId, out pubKeyOrderData);
            }
            else
            {
                switch (orderdetailsOrderType)
                {
                    case "INI":
                        Config.KeysIni.CreateXmlSigVersionA005(PartnerId, UserId, out pubKeyOrderData);
                        break;

                    case "HIA":
                        Config.KeysHiaCryp.CreateXmlKeyVersionXandE002(Config.KeysHiaAuth, PartnerId, UserId, EbicsNameSpaces.GetEbicsXmlns(ebicsVersion), out pubKeyOrderData);
                        break;

                    case "H3K":
                        Config.CreateXmlAllKeyVersions(privateKeyFile, privateKeyFilePwd, certificate, PartnerId, UserId, EbicsNameSpaces.GetEbicsXmlns(ebicsVersion), out pubKeyOrderData, out userSignatureData);
                        await _logger.DebugTask(_logType, String.Format("H3K signature data:\r\n{0}\r\n", userSignatureData));
                        break;
                }
                await _logger.DebugTask(_logType, String.Format("INI/HIA/H3K public key order data:\r\n{0}\r\n", pubKeyOrderData));
            }

            

            if (this.sendPubKeys)
            {
                this.orderdata = ZlibStream.CompressString(pubKeyOrderData);
            }

            // Runs after the public-key step, so a segmented upload's encrypted segment overrides
            // key data if both flags are set.
            if (this.useSegmentNumber && !String.IsNullOrEmpty(this.sourceFile))
            {
                this.orderdata = await this.GetUploadFileOrderData();
            }
            
            XmlWriterSettings settings = new XmlWriterSettings();
            // Newlines inside the output are normalised to "\n".
            settings.NewLineChars = "\n";
            settings.NewLineHandling = NewLineHandling.Replace;

            StringBuilder sb = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(sb, settings);

            writer.WriteStartDocument();
            // The HEV request is a root element in the H000 namespace with a single HostID child.
            // useXmldsigReference only adds an explicit xmlns:ebics declaration.
            if (isHev)
            {
	            writer.WriteStartElement("ebics", rootElementName, XmlnsEbicsH000);
                if (this.useXmldsigReference)
                {
                    writer.WriteAttributeString("xmlns", "ebics", null, XmlnsEbicsH000);
                }
	            writer.WriteElementString("ebics", "HostID", XmlnsEbicsH000, this.hostId);            
	            writer.WriteEndElement();
	            writer.WriteEndDocument();
	            writer.Dispose();
	            return sb.ToString().Replace("\"utf-16\"", "\"utf-8\"");
            }

            writer.WriteStartElement(rootElementName, EbicsNameSpaces.GetEbicsXmlns(ebicsVersion));
	        writer.WriteAttributeString("Version", ebicsVersion);
            writer.WriteAttributeString("Revision", ebicsRevision);
            writer.WriteStartElement("header");
            writer.WriteAttributeString("authenticate", "true");
            writer.WriteStartElement("static");
            writer.WriteElementString("HostID", this.hostId);

            // Timestamp is UTC in the round-trip "o" format, paired with the nonce.
            if (this.useNonce)
            {
                writer.WriteElementString("Nonce", this.nonce);
                writer.WriteElementString("Timestamp", DateTime.Now.ToUniversalTime().ToString("o"));
            }
            // With a transaction ID, the static header holds only HostID, the optional nonce pair
            // and TransactionID; PartnerID, UserID, Product, OrderDetails and SecurityMedium are
            // left out.
            if (this.useTransactionId)
            {
                writer.WriteElementString("TransactionID", this.ebicsTransactionId);
            }
            else
            {
                writer.WriteElementString("PartnerID", this.PartnerId);
                writer.WriteElementString("UserID", this.UserId);
                writer.WriteStartElement("Product");
                writer.WriteAttributeString("InstituteID", this.productInstituteId);
                writer.WriteAttributeString("Language", this.productLanguage);
                writer.WriteString(this.product);
                writer.WriteEndElement();
                writer.WriteStartElement("OrderDetails");
                writer.WriteElementString("OrderType", GetOrderdetailsOrderType(this.orderdetailsOrderType));

                // From configuration, the next OrderID comes from a counter per host, partner and
                // order type; without configuration the literal "AAAA" is written.
                if (this.useOrderId && ebicsVersion == "H003")
                {
                    if (Config == null)
                    {
                        writer.WriteElementString("OrderID", "AAAA");
                    }
                    else
                    {
                        writer.WriteElementString("OrderID", await this.Config.GetNextOrderID(this.hostId, PartnerId, orderdetailsOrderType));
                    }
                }
                writer.WriteElementString("OrderAttribute", this.orderdetailsOrderAttribute);
                if (this.useStandardOrderParams)
                {
                    writer.WriteElementString("StandardOrderParams", string.Empty);
                }
                writer.WriteEndElement();
                writer.WriteElementString("SecurityMedium", this.securityMedium);
                var numSegmentsTask = this._specificPlatform.FileManager.GetNumSegments(this.sourceFile, OrderTypeBaseData.segmentSize);
                // NumSegments is the count of segmentSize blocks in sourceFile as reported by the
                // platform FileManager.
                if (this.calculateNumberOfSegments)
                {
                    string numParam = (await numSegmentsTask).ToString();
                    writer.WriteElementString("NumSegments", numParam);
                }
            }
            writer.WriteEndElement();
            // The mutable element is always present, empty when no transaction phase is set.
            if (String.IsNullOrEmpty(this.transactionPhase))
            {
                writer.WriteElementString("mutable", "");
            }
            else
            {
                writer.WriteStartElement("mutable");
                writer.WriteElementString("TransactionPhase", this.transactionPhase);
                if (this.useSegmentNumber)
                {
                    if (transactionPhase != "Transfer")
                    {
                        writer.WriteElementString("SegmentNumber", this.segmentNumber.ToString());
                    }
                    else
                    {
                        // In the Transfer phase, an upload with sourceFile gets lastSegment from
                        // the file's segment count, and a download gets it from
                        // maxSegmentsToReceive on H004 or later. Before H004 without a sourceFile,
                        // no attribute is written. For example, maxSegmentsToReceive 4 and
                        // segmentNumber 4 give "true".
                        writer.WriteStartElement("SegmentNumber");
                        var isLastSegmentTask = await this.IsLastSegment();
                        if (!string.IsNullOrEmpty(this.sourceFile))
                        {
                            writer.WriteAttributeString("lastSegment", isLastSegmentTask ? "true" : "false");
                        }
                        else if (this.ebicsVersion.CompareTo("H004") >= 0)
                        {
                            writer.WriteAttributeString("lastSegment", IsLastRequestedSegment() ? "true" : "false");
                        }
                        writer.WriteString(this.segmentNumber.ToString());
                        writer.WriteEndElement();
                    }
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

	        //auth:DataTransfer

                if ((this.sendPubKeys == true) || (this.useTransferReceipt == true) || (String.IsNullOrEmpty(userSignatureData) == false) ||  (this.useSegmentNumber && !String.IsNullOrEmpty(this.sourceFile)))
                {
                    // A filled body is written when there are public keys, a transfer receipt,
                    // signature data or an upload segment to carry; otherwise the else branch
                    // writes an empty body element.
                    writer.WriteStartElement("body");
                if (this.useTransferReceipt)
                {
                    writer.WriteStartElement("TransferReceipt");
                    writer.WriteAttributeString("authenticate", "true");
                    writer.WriteElementString("ReceiptCode", this.transferReceiptCode);
                    writer.WriteEndElement();
                }
                else
                {
                    writer.WriteStartElement("DataTransfer");

                    if (String.IsNullOrEmpty(userSignatureData) == false)
                    {


                        string userSignatureDataChecked = string.Empty;

                        // For non-H3K orders, the signature data is AES-encrypted for the bank.
                        // DataEncryptionInfo carries the bank encryption key digest and the
                        // encrypted transaction key, and the resulting ciphertext becomes the
                        // SignatureData text.
                        if (this.orderdetailsOrderType != "H3K")
                        {
                            writer.WriteStartElement("DataEncryptionInfo", EbicsNameSpaces.GetEbicsXmlns(ebicsVersion));
                            writer.WriteAttributeString("authenticate", "true");

                            string encryptionPubKeyDigestB64 =string.Empty;
                            string transactionKeyB64 = string.Empty;
                            this.GetDataTransferElementDataForSignatureData(out encryptionPubKeyDigestB64, out transactionKeyB64, out userSignatureDataChecked);

                            writer.WriteStartElement("EncryptionPubKeyDigest", EbicsNameSpaces.GetEbicsXmlns(ebicsVersion));
                            writer.WriteAttributeString("Algorithm", OrderTypeBaseData.ebicsDigestMethod);
                            writer.WriteAttributeString("Version", OrderTypeBaseData.ebicsEncryptionVersion);
                            writer.WriteString(encryptionPubKeyDigestB64);
                            writer.WriteEndElement();
                            writer.WriteElementString("TransactionKey", EbicsNameSpaces.GetEbicsXmlns(ebicsVersion), transactionKeyB64);

                            writer.WriteEndElement();
                        }

                        writer.WriteStartElement("SignatureData");
                        writer.WriteAttributeString("authenticate", "true");

                        
                        // For H3K, the signature data is only zlib-compressed and base64-encoded,
                        // and OrderData with the key data follows SignatureData.
                        if (orderdetailsOrderType == "H3K")
                        {
                            userSignatureDataChecked = Convert.ToBase64String(ZlibStream.CompressString(userSignatureData));
                        }


                        // An empty result leaves SignatureData as an empty element.
                        if (string.IsNullOrEmpty(userSignatureDataChecked) == false)
                        {
                            writer.WriteString(userSignatureDataChecked);
                        }
                        writer.WriteEndElement();

                        if (orderdetailsOrderType == "H3K")
                        {
                            writer.WriteStartElement("OrderData");
                            writer.WriteBase64(this.orderdata, 0, this.orderdata.Length);
                            writer.WriteEndElement();
                        }
                        
                    }
                    else
                    {
                        // Without signature data, OrderData carries orderdata, which is either the
                        // compressed key data or the encrypted upload segment.
                        writer.WriteStartElement("OrderData");
                        writer.WriteBase64(this.orderdata, 0, this.orderdata.Length);
                        writer.WriteEndElement();
                    }
                    
                    writer.WriteEndElement();//#DataTransferType
                }
                writer.WriteEndElement(); //#body
            }
                else
                {
                    writer.WriteElementString("body",String.Empty);
                }

            writer.WriteEndElement();
            
            writer.WriteEndDocument();

            writer.Dispose();
            return sb.ToString().Replace("\"utf-16\"", "\"utf-8\"");
        }

        /// <summary>
        /// Only ZN1, ZN2, ZN5 and ZN7 are rewritten to other codes for the OrderType element; every
        /// other code, including an empty one, passes through unchanged.
        /// </summary>
        private string GetOrderdetailsOrderType(string origOrderType)
        {
            switch (origOrderType)
            {
                case "ZN1": return "XKC";
                case "ZN2": return "XKD";
                case "ZN5": return "RFT";
                case "ZN7": return "XL1";
                default: return origOrderType;
            }
        }

        /// <summary>
        /// Reads segment segmentNumber of sourceFile, compresses it with zlib, then encrypts it
        /// with a new AES instance configured from transactionKeyAesAlg. It throws when the file
        /// name is empty or no data comes back, and it needs transactionKeyAesAlg to be set.
        /// </summary>
        private async System.Threading.Tasks.Task<byte[]> GetUploadFileOrderData()
        {
            if (String.IsNullOrEmpty(this.sourceFile))
            {
                throw new Exception("Invalid 'sourceFile' name.");
            }

            var dataToSendTask = this._specificPlatform.FileManager.ReadFile(this.sourceFile, this.segmentNumber, OrderTypeBaseData.segmentSize);
            byte[] dataToSend = await dataToSendTask;
            if (dataToSend == null)
            {
                throw new Exception("No 'data to send' found.");
            }

            byte[] zCompressedData = ZlibStream.CompressBuffer(dataToSend);

            XHelper.ServiceContracts.IAES aes = this._specificPlatform.CryptoManager.Aes();
            aes.IV = transactionKeyAesAlg.IV;
            aes.Key = transactionKeyAesAlg.Key;
            aes.Padding = transactionKeyAesAlg.Padding;
            byte[] encryptedOrderData = aes.Encrypt(zCompressedData);

            return encryptedOrderData;
        }

        /// <summary>
        /// True once segmentNumber reaches or passes the segment count of sourceFile at
        /// segmentSize.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> IsLastSegment()
        {
            int numSegments = await this._specificPlatform.FileManager.GetNumSegments(this.sourceFile, OrderTypeBaseData.segmentSize);
            return segmentNumber >= numSegments;
        }

        private bool IsLastRequestedSegment()
        {
            return segmentNumber >= maxSegmentsToReceive;
        }

        /// <summary>
        /// Requires non-empty userSignatureData, then encrypts it through
        /// GetDataTransferAnswerParts.
        /// </summary>
        private void GetDataTransferElementDataForSignatureData(out string encryptionPubKeyDigestB64, out string transactionKeyB64, out string signatureDataB64)
        {
            if (string.IsNullOrEmpty(userSignatureData))
            {
                throw new Exception("'userSignatureData' is NULL or empty.");
            }

            GetDataTransferAnswerParts(userSignatureData, out encryptionPubKeyDigestB64, out transactionKeyB64, out signatureDataB64);
        }

        /// <summary>
        /// Reads the stored bank public keys for hostId from Config, so Config must be non-null.
        /// Only the encryption modulus and exponent are used; AesManager.Encrypt returns the key
        /// digest, the encrypted transaction key and the ciphertext, all base64.
        /// </summary>
        protected void GetDataTransferAnswerParts(string plainOrderDataText, out string encryptionDigestB64, out string transactionKeyB64, out string orderDataB64)
        {
            string publicKeyAuthModulusB64;
            string publicKeyAuthExponentB64;
            string publicKeyCryptModulusB64;
            string publicKeyCryptExponentB64;
            string versionAuth;
            string versionCrypt;
            this.Config.GetBancsPublicKeys(this.hostId, out publicKeyAuthModulusB64, out publicKeyAuthExponentB64, out versionAuth, out publicKeyCryptModulusB64, out publicKeyCryptExponentB64, out versionCrypt);

            AESResponse aesRes = this.AesManager.Encrypt(plainOrderDataText, publicKeyCryptModulusB64, publicKeyCryptExponentB64);
            encryptionDigestB64 = aesRes.EncryptionDigestB64;
            transactionKeyB64 = aesRes.TransactionKeyB64;
            orderDataB64 = aesRes.CipherB64;
        }

        /// <summary>
        /// Throws instead of returning null when no transaction key has been assigned.
        /// </summary>
        public IAES GetTransactionKey()
        {
            if (this.transactionKeyAesAlg == null)
            {
                throw new Exception("No transactionkey defined.");
            }

            return transactionKeyAesAlg;
        }
    }

}
