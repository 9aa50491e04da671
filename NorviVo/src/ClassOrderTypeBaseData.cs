/*
 * Builds the XML request messages of an EBICS-style client and returns them as a string, along
 * with the encrypted payloads they carry. CreateXml reads the protected fields, which must be set
 * before it is called. It picks key order data for INI, HIA and H3K from the configuration, or a
 * segment of upload data, and then writes a header with a static and a mutable part, followed by a
 * body. For uploads, a counting call with calculateNumberOfSegments runs PrepareUploadFile, which
 * writes a compressed, AES-encrypted, Base64 file next to the source file. Later calls with
 * useSegmentNumber read that file one 1 MiB slice at a time, until DeletePreparedUploadFile
 * removes it. A single lazily created AES transaction key is shared by the prepared file, the
 * in-memory HCS data and the signature encryption.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using Ionic.Zlib;

namespace NorviVo
{
    /// <summary>
    /// Request state for one job, held in protected fields. Apart from the constructor and
    /// SetTechUser, only CreateXml and the preparation helpers write to a few of them (orderdata,
    /// orderdataString, useOrderDataString, hcsPubKeyOrderDataB64, userSignatureData,
    /// transactionKeyAesAlg). Every other field is only read here.
    /// </summary>
    class ClassOrderTypeBaseData
    {
        #region protected members
        protected const string ebicsRevision = "1";
        protected const string xmlns_ds = "http://www.w3.org/2000/09/xmldsig#";
        /// <summary>
        /// Written as the Algorithm attribute of EncryptionPubKeyDigest. It sits beside a SHA-256
        /// hash that is computed in GetDataTransferAnswerParts.
        /// </summary>
        protected const string ebicsDigestMethod = "http://www.w3.org/2001/04/xmlenc#sha256";
        protected const string XmlnsEbicsH000 = "http://www.ebics.org/H000";
        protected const string ebicsEncryptionVersion = "E002";
        /// <summary>
        /// Segment size in characters of the prepared Base64 file, 1,048,576. Base64 text is ASCII,
        /// so one character is one byte here, and the same number serves both as a byte offset for
        /// Seek and as a character count for ReadBlock.
        /// </summary>
        private const int segmentSize = 1024 * 1024;

        /// <summary>
        /// Versions are compared as strings with CompareTo and string.Compare. Ordering such as
        /// "H003" &lt; "H004" &lt; "H005" holds only because the values share the same
        /// H-plus-three-digits shape.
        /// </summary>
        protected string ebicsVersion = "H003";
        protected string hostId = string.Empty;
        protected string partnerId = string.Empty;
        protected string userId = string.Empty;
        protected string techUserSystemId = string.Empty;
        protected string productInstituteId = "Melbetra AG";
        protected string productLanguage = "de";
        protected string product = "SELLAZA.VALNEREL NG (NorviVo) 4.5.0.0";
        /// <summary>
        /// The default value matches no case in CreateXml, so an unset order type produces no key
        /// order data and falls to the default StandardOrderParams branch.
        /// </summary>
        protected string orderdetailsOrderType = "???";
        protected string orderdetailsOrderAttribute = "DZNNN";
        protected string securityMedium = "0000";
        /// <summary>
        /// Only written to the header when useNonce is set. CreateNonce returns a value through its
        /// out argument and does not fill this field itself.
        /// </summary>
        protected string nonce = string.Empty;
        protected string rootElementName = string.Empty;
        /// <summary>
        /// Set to true by CreateXml once an upload segment or the HCS data has been prepared as
        /// text. The body then writes orderdataString instead of the Base64 of orderdata.
        /// </summary>
        protected bool useOrderDataString = false;
        protected string transactionPhase = string.Empty;
        protected string ebicsTransactionId = string.Empty;
        protected string transferReceiptCode = string.Empty;
        protected string sourceFile = string.Empty;
        protected string userSignatureData = string.Empty;
        protected string privateKeyFile = string.Empty;
        protected string privateKeyFilePwd = string.Empty;
        protected string prepFileExtension = ".Prep.B64";
        /// <summary>
        /// Zlib-compressed key XML, filled when sendPubKeys is set. It is written as Base64 into
        /// OrderData, both in the plain body and in the H3K signature branch.
        /// </summary>
        protected byte[] orderdata;
        protected string orderdataString;
        protected string jobParameter = string.Empty;

        protected ClassClientConfiguration config;
        protected bool sendPubKeys = false;
        protected bool useOrderId;
        protected bool useNonce;
        protected bool useXmldsigReference = false;
        protected bool useStandardOrderParams = false;
        protected bool useTransactionId = false;
        protected bool useTransferReceipt = false;
        protected bool calculateNumberOfSegments = false;
        protected bool useSegmentNumber = false;
        protected bool isHev = false;
        /// <summary>
        /// One-based segment counter. Values of 0 and 1 both read from the start of the prepared
        /// file, and segment n starts at (n-1)*segmentSize, so segment 3 starts at 2,097,152.
        /// </summary>
        protected int segmentNumber = 0;
        /// <summary>
        /// Compared with segmentNumber by IsLastRequestedSegment to set lastSegment when there is
        /// no local source file.
        /// </summary>
        protected int maxSegmentsToReceive = 0;
        /// <summary>
        /// Null means the HCS key data has not been loaded yet. Once it is set, it takes precedence
        /// over sourceFile as the segment payload and also forces a body to be written.
        /// </summary>
        protected string hcsPubKeyOrderDataB64 = null;
        /// <summary>
        /// Created at most once by GenerateTransactionKey. Every encryption in this class reuses
        /// it, so the key sent RSA-encrypted in DataEncryptionInfo is the same key that encrypted
        /// the prepared file or string.
        /// </summary>
        protected RijndaelManaged transactionKeyAesAlg = null;
        protected ClassCertificate1 certificate = null; //x509 cert - used for cert based key encryption
        /// <summary>
        /// When set, the HIA key XML for versions before H005 is built from exponent, modulus and
        /// subject name read out of certificate files, rather than from the in-memory auth keys.
        /// </summary>
        protected bool frenchWay = false;
        protected ClassEClientJob1.EbicsDialect ebicsDialect;
        protected string fdlFileformat;
        protected string countryCode;
        protected ClassEbicsOrderParams ebicsOrderParams = null;
        #endregion

        #region constructor
        /// <summary>
        /// Stores only the version and the raw job parameter XML. Every other field keeps its
        /// initializer until it is set elsewhere.
        /// </summary>
        public ClassOrderTypeBaseData(string ebicsVersion, string jobParameter)
        {
            this.ebicsVersion = ebicsVersion;
            this.jobParameter = jobParameter;
        }
        #endregion

        #region protected methods
        /// <summary>
        /// 16 random bytes become 32 uppercase hex characters, which is 128 bits.
        /// </summary>
        protected void CreateNonce(out string nonce)
        {
            nonce = BytesToHexString(CreateNonceByteArray(16));
        }

        /// <summary>
        /// Fills the array from the cryptographic random number generator, not from System.Random.
        /// </summary>
        protected static byte[] CreateNonceByteArray(int numBytes)
        {
            RNGCryptoServiceProvider prov = new RNGCryptoServiceProvider();

            byte[] data = new byte[numBytes];
            prov.GetBytes(data);

            return data;
        }

        /// <summary>
        /// Each byte becomes two uppercase hex digits, so {0x0A, 0xFF} gives "0AFF" and an empty
        /// array gives "". The capacity of 64 is only a starting size.
        /// </summary>
        protected static string BytesToHexString(byte[] bytes)
        {
            StringBuilder hex = new StringBuilder(64);

            for (int i = 0; i < bytes.Length; i++)
            {
                hex.Append(String.Format("{0:X2}", bytes[i]));
            }

            return hex.ToString();
        }
        #endregion

        #region public members
        /// <summary>
        /// Assembles the whole request in one pass. It gathers key data or upload data into
        /// orderdata or orderdataString, writes either the short H000 form or the full header with
        /// static and mutable parts, then writes the body, and finally relabels the XML declaration
        /// as utf-8. It can create the transaction key and the prepared upload file as side
        /// effects.
        /// </summary>
        public void CreateXml(out string ebicsRequestXml)
        {
            ebicsRequestXml = string.Empty;

            string xmlString = string.Empty;

            // Without a configuration, a new key pair is generated on every call and used only to
            // build the A005 key XML. The keys are not stored on this object.
            if (config == null)
            {
                ClassKeyHandling keyHandling = new ClassKeyHandling();
                keyHandling.CreateRsaKeys();
                keyHandling.CreateXmlSigVersionA005_H004(this.partnerId, this.userId, out xmlString);
            }
            else
            {
                // This switch has no default, so order types other than INI, HIA and H3K leave
                // xmlString empty.
                switch (orderdetailsOrderType)
                {
                    case "INI":
                        {
                            // The INI keys are loaded lazily from the configuration the first time
                            // they are needed.
                            if (config.keysIni == null)
                            {
                                config.LoadConfigData();
                            }
                            // From H005 on, the signature key is sent through the X.509
                            // certificate that the configuration resolves for the INI key.
                            if (ebicsVersion.CompareTo("H005") >= 0)
                            {
                                xmlString = config.keysIni.CreateXmlSignatureKey_H005(this.partnerId, this.userId, config.GetX509("{RSA@INI}"), "A005");
                            }
                            else
                            {
                                // The certificate-based variant is used only when both a private
                                // key file and a certificate are present. Otherwise the plain
                                // H004-style A005 XML is built.
                                if (string.IsNullOrEmpty(privateKeyFile) || certificate == null)
                                {
                                    config.keysIni.CreateXmlSigVersionA005_H004(this.partnerId, this.userId, out xmlString);
                                }
                                else
                                {
                                    config.keysIni.CreateXmlSigVersionA005_SnailEaterType(this.partnerId, this.userId, certificate, privateKeyFile, privateKeyFilePwd, out xmlString);
                                }
                            }
                            break;
                        }
                    case "HIA":
                        {
                            // From H005 on, both the authentication and the encryption keys are
                            // taken from configured X.509 certificates.
                            if (ebicsVersion.CompareTo("H005") >= 0)
                            {
                                xmlString = config.keysHiaCryp.CreateXmlKeyVersionXandE002_H005(this.partnerId, this.userId, config.GetX509("{RSA@HIA_AUTH}"), config.GetX509("{RSA@HIA_CRAPT}"), ClassEbicsNameSpaces1.GetEbicsXmlns(this.ebicsVersion));
                            }
                            else
                            {
                                if (!this.frenchWay)
                                {
                                    config.keysHiaCryp.CreateXmlKeyVersionXandE002(config.keysHiaAuth, this.partnerId, this.userId, ClassEbicsNameSpaces1.GetEbicsXmlns(this.ebicsVersion), out xmlString);
                                }
                                else
                                {
                                    string exponentHiaAuth;
                                    string modulusHiaAuth;
                                    string subjectNameHiaAuth;

                                    // Reads the authentication key parts out of the certificate
                                    // file, and the next call does the same for the encryption
                                    // key. Together they replace the keysHiaAuth object used by
                                    // the branch above.
                                    config.GetCertFileDetails("{RSA@HIA_AUTH}", out exponentHiaAuth, out modulusHiaAuth, out subjectNameHiaAuth);

                                    string exponentHiaCrypt;
                                    string modulusHiaCrypt;
                                    string subjectNameHiaCrypt;

                                    config.GetCertFileDetails("{RSA@HIA_CRAPT}", out exponentHiaCrypt, out modulusHiaCrypt, out subjectNameHiaCrypt);

                                    config.keysHiaCryp.CreateXmlKeyVersionXandE002(this.partnerId, this.userId, exponentHiaAuth, modulusHiaAuth, subjectNameHiaAuth, exponentHiaCrypt, modulusHiaCrypt, subjectNameHiaCrypt, ClassEbicsNameSpaces1.GetEbicsXmlns(this.ebicsVersion), out xmlString);
                                }
                            }
                            break;
                        }
                    case "H3K":
                        {
                            // H3K yields two results: the key XML, and userSignatureData through
                            // the out argument. A non-empty userSignatureData later sends the body
                            // down the SignatureData branch.
                            config.CreateXmlAllKeyVersions(this.privateKeyFile, this.privateKeyFilePwd, this.certificate, this.partnerId, this.userId, this.ebicsVersion, ClassEbicsNameSpaces1.GetEbicsXmlns(this.ebicsVersion), out xmlString, out userSignatureData);
                            ClassLogger.DebugLog(string.Format("H3K signature data:\r\n{0}\r\n", userSignatureData));
                            break;
                        }
                }
                if (!string.IsNullOrWhiteSpace(xmlString))
                {
                    ClassLogger.DebugLog(string.Format("INI/HIA/H3K public key order data:\r\n{0}\r\n", xmlString));
                }
            }

            // If no key case filled xmlString, an empty string is compressed here.
            if (this.sendPubKeys)
            {
                // since H003
                orderdata = ZlibStream.CompressString(xmlString);
            }

            // For HCS from H005 on, the public key data is fetched once and then kept in the
            // field. The fetch is skipped on the segment-counting request, which writes a fixed
            // NumSegments of 1 without reading any data.
            if (this.orderdetailsOrderType == "HCS" && !calculateNumberOfSegments && hcsPubKeyOrderDataB64 == null && string.Compare(ebicsVersion, "H005") >= 0)
            {
                hcsPubKeyOrderDataB64 = this.ebicsOrderParams.GetHcsPubKeyOrderDataB64();
            }

            // On segmented requests, the body payload is prepared as text. HCS key data is
            // encrypted in memory and wins over sourceFile; otherwise the current slice of the
            // prepared file is read, and that file must already exist.
            if (useSegmentNumber)
            {
                if (!string.IsNullOrEmpty(sourceFile) || hcsPubKeyOrderDataB64 != null)
                {
                    if (hcsPubKeyOrderDataB64 != null)
                    {
                        orderdataString = PrepareString4Upload(hcsPubKeyOrderDataB64);
                    }
                    else
                    {
                        orderdataString = GetUploadFileOrderData();
                    }
                    useOrderDataString = true;
                }
            }


            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
            xmlWriterSettings.NewLineChars = "\n";
            xmlWriterSettings.NewLineHandling = NewLineHandling.Replace;
            // With CheckCharacters off, characters that are invalid in XML are written without
            // raising an error.
            xmlWriterSettings.CheckCharacters = false;

            StringBuilder output = new StringBuilder();
            // The writer targets a StringBuilder, so its declaration says utf-16. The text is
            // rewritten to say utf-8 at each return, but the string itself is not re-encoded.
            XmlWriter xmlWriter = XmlWriter.Create(output, xmlWriterSettings);

            xmlWriter.WriteStartDocument();
            // The H000 variant is a minimal request carrying only HostID. It is finished and
            // returned here, before any header or body is written.
            if (this.isHev)
            {
                xmlWriter.WriteStartElement("ebics", this.rootElementName, XmlnsEbicsH000);
                // An explicit xmlns:ebics declaration is added on request. The prefix is bound by
                // WriteStartElement either way.
                if (useXmldsigReference)
                {
                    xmlWriter.WriteAttributeString("xmlns", "ebics", null, XmlnsEbicsH000);
                }
                xmlWriter.WriteElementString("ebics", "HostID", XmlnsEbicsH000, this.hostId);

                // write the end tags
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                // close and flush
                xmlWriter.Close();
                ebicsRequestXml = output.ToString().Replace("\"utf-16\"", "\"utf-8\"");
                return;
            }
            // The root element gets the namespace that belongs to ebicsVersion, so every
            // unprefixed child below inherits it.
            xmlWriter.WriteStartElement(this.rootElementName, ClassEbicsNameSpaces1.GetEbicsXmlns(ebicsVersion));
            xmlWriter.WriteAttributeString("Version", this.ebicsVersion);
            xmlWriter.WriteAttributeString("Revision", ebicsRevision);

            xmlWriter.WriteStartElement("header");
            xmlWriter.WriteAttributeString("authenticate", "true");

            // unverschlüsselter Teil (Fachlich)
            xmlWriter.WriteStartElement("static");

            xmlWriter.WriteElementString("HostID", this.hostId);
            if (this.useNonce)
            {
                // This is your nonce – a 128-bit hexadecimal value in accordance with RFC 1321. 
                // You need to generate a unique nonce before submitting the message. 
                // On receipt of messages, EBICS server compares the nonce received with the nonces already known, 
                // which have been recorded for the last 30 minutes there. 
                // For information about how to generate the nonce, 
                // please see Chapter 4.5.3 Generating cryptographic variables (Page 80)

                xmlWriter.WriteElementString("Nonce", this.nonce);

                // This is the time (to the nearest second) when your message was prepared on the user's system. 
                // The time must be entered in coordinated universal time (UTC) and in the format DateTime. 

                xmlWriter.WriteElementString("Timestamp", DateTime.Now.ToUniversalTime().ToString("o")); // o: A date and time format string that is defined to be round-trippable.
            }

            // On later transaction steps, the transaction ID replaces the whole identity block:
            // PartnerID, UserID, SystemID, Product, OrderDetails, SecurityMedium and NumSegments
            // are all skipped.
            if (this.useTransactionId)
            {
                xmlWriter.WriteElementString("TransactionID", this.ebicsTransactionId);
            }
            else
            {
                xmlWriter.WriteElementString("PartnerID", this.partnerId);
                xmlWriter.WriteElementString("UserID", this.userId);

                // SystemID is written only when a technical user was set through SetTechUser.
                if (!string.IsNullOrWhiteSpace(techUserSystemId))
                {
                    xmlWriter.WriteElementString("SystemID", this.techUserSystemId);
                }

                // Product
                xmlWriter.WriteStartElement("Product");
                xmlWriter.WriteAttributeString("InstituteID", this.productInstituteId);
                xmlWriter.WriteAttributeString("Language", this.productLanguage);
                xmlWriter.WriteString(this.product);
                // end Product
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("OrderDetails");
                // H003 and H004 describe the order with OrderType and a field-driven parameter
                // switch. Later versions use AdminOrderType and delegate to ebicsOrderParams,
                // which must then be set.
                if (string.Compare(this.ebicsVersion, "H004") <= 0)
                {
                    // The three mapped codes are replaced by their OrderDetails equivalents; all
                    // other order types pass through unchanged.
                    xmlWriter.WriteElementString("OrderType", GetOrderdetailsOrderType(this.orderdetailsOrderType));

                    // OrderID - Identifier for an order already known to EBICS, assigned by EBICS server in the context of an EBICS transaction.
                    // If this element is missing (first order), the bank will create and send you an OrderID.
                    if (this.useOrderId && this.ebicsVersion == "H003")
                    {
                        if (this.config == null)
                        {
                            xmlWriter.WriteElementString("OrderID", "AAAA");
                        }
                        else
                        {
                            xmlWriter.WriteElementString("OrderID", this.config.GetNextOrderID(this.hostId, this.partnerId, this.orderdetailsOrderType));
                        }
                    }

                    xmlWriter.WriteElementString("OrderAttribute", this.orderdetailsOrderAttribute);

                    // Records whether FDL or FUL parameters were written, so that the standard
                    // parameter switch below does not add a second parameter element.
                    bool fdlorfulparams = false;
                    if (this.ebicsDialect == ClassEClientJob1.EbicsDialect.French)
                    {
                        switch (this.orderdetailsOrderType)
                        {
                            case "FDL":
                                {
                                    xmlWriter.WriteStartElement("FDLOrderParams");
                                    xmlWriter.WriteStartElement("FileFormat");
                                    // Both FDL and FUL take their country code and file format
                                    // from the same two fields.
                                    xmlWriter.WriteAttributeString("CountryCode", countryCode);
                                    xmlWriter.WriteString(fdlFileformat);
                                    xmlWriter.WriteEndElement();
                                    xmlWriter.WriteEndElement();
                                    fdlorfulparams = true;
                                    break;
                                }
                            case "FUL":
                                {
                                    xmlWriter.WriteStartElement("FULOrderParams");
                                    xmlWriter.WriteStartElement("FileFormat");
                                    xmlWriter.WriteAttributeString("CountryCode", countryCode);
                                    xmlWriter.WriteString(fdlFileformat);
                                    xmlWriter.WriteEndElement();
                                    xmlWriter.WriteEndElement();
                                    fdlorfulparams = true;
                                    break;
                                }
                        }
                    }

                    // Standard parameters are written only when requested, and only if the French
                    // branch did not already add FDL or FUL parameters.
                    if (useStandardOrderParams && !fdlorfulparams)
                    {
                        switch (this.orderdetailsOrderType)
                        {
                            case "HVU":
                                {
                                    xmlWriter.WriteElementString("HVUOrderParams", string.Empty);
                                    break;
                                }
                            case "HVZ":
                                {
                                    xmlWriter.WriteElementString("HVZOrderParams", string.Empty);
                                    break;
                                }
                            case "HVD":
                                {
                                    // write HVD-specific parameters
                                    xmlWriter.WriteStartElement("HVDOrderParams");
                                    string partnerId;
                                    string orderType;
                                    string orderId;
                                    // The HVD parameters come from the job parameter XML, not from
                                    // the partnerId field. The local variable shadows the field
                                    // inside this block.
                                    GetEbicsHvdOrderParams(out partnerId, out orderType, out orderId);
                                    xmlWriter.WriteElementString("PartnerID", partnerId);
                                    xmlWriter.WriteElementString("OrderType", orderType);
                                    xmlWriter.WriteElementString("OrderID", orderId);
                                    xmlWriter.WriteEndElement();
                                    break;
                                }
                            case "HVT":
                                {
                                    xmlWriter.WriteStartElement("HVTOrderParams");
                                    string partnerId;
                                    string orderType;
                                    string orderId;
                                    bool completeOrderData;
                                    int fetchLimit;
                                    int fetchOffset;
                                    // Missing job parameters fall back to completeOrderData false,
                                    // fetchLimit 100 and fetchOffset 0. Non-numeric values make
                                    // Convert.ToInt32 throw.
                                    GetEbicsHvtOrderParams(out partnerId, out orderType, out orderId, out completeOrderData, out fetchLimit, out fetchOffset);
                                    xmlWriter.WriteElementString("PartnerID", partnerId);
                                    xmlWriter.WriteElementString("OrderType", orderType);
                                    xmlWriter.WriteElementString("OrderID", orderId);
                                    xmlWriter.WriteStartElement("OrderFlags");
                                    xmlWriter.WriteAttributeString("completeOrderData", completeOrderData ? "true" : "false");
                                    xmlWriter.WriteAttributeString("fetchLimit", fetchLimit.ToString());
                                    xmlWriter.WriteAttributeString("fetchOffset", fetchOffset.ToString());
                                    xmlWriter.WriteEndElement();
                                    xmlWriter.WriteEndElement();
                                    break;
                                }
                            case "HVE":
                                {
                                    xmlWriter.WriteStartElement("HVEOrderParams");
                                    bool dependsLocalFile;
                                    string partnerId;
                                    string orderType;
                                    string orderId;
                                    string hash;
                                    // From the job parameters, only PartnerID, OrderType and
                                    // OrderID are written into the HVE parameters.
                                    GetEbicsHveHvsOrderParams(out dependsLocalFile, out partnerId, out orderType, out orderId, out hash);
                                    xmlWriter.WriteElementString("PartnerID", partnerId);
                                    xmlWriter.WriteElementString("OrderType", orderType);
                                    xmlWriter.WriteElementString("OrderID", orderId);
                                    xmlWriter.WriteEndElement();
                                    break;
                                }
                            case "HVS":
                                {
                                    xmlWriter.WriteStartElement("HVSOrderParams");
                                    bool dependsLocalFile;
                                    string partnerId;
                                    string orderType;
                                    string orderId;
                                    string hash;
                                    // HVS writes the same three values as HVE, under its own
                                    // element name.
                                    GetEbicsHveHvsOrderParams(out dependsLocalFile, out partnerId, out orderType, out orderId, out hash);
                                    xmlWriter.WriteElementString("PartnerID", partnerId);
                                    xmlWriter.WriteElementString("OrderType", orderType);
                                    xmlWriter.WriteElementString("OrderID", orderId);
                                    xmlWriter.WriteEndElement();
                                    break;
                                }
                            case "STA":
                            case "ZB2":
                            case "ZZ9":
                            case "VMK":
                            case "ZB1":
                            case "ZB3":
                            case "C53":
                            case "Z53":
                            case "ZZ3":
                            case "Z54":
                            case "C54":
                            case "ZZ4":
                            case "ZB6":
                            case "HAC":
                                {
                                    string dateRangeStart;
                                    string dateRangeEnd;
                                    // A daterange element that has both a start and an end
                                    // attribute produces a DateRange. Otherwise an empty
                                    // StandardOrderParams element is written.
                                    if (GetEbicsDateRangeParams(out dateRangeStart, out dateRangeEnd))
                                    {
                                        xmlWriter.WriteStartElement("StandardOrderParams");

                                        xmlWriter.WriteStartElement("DateRange");
                                        xmlWriter.WriteElementString("Start", dateRangeStart);
                                        xmlWriter.WriteElementString("End", dateRangeEnd);
                                        xmlWriter.WriteEndElement();

                                        xmlWriter.WriteEndElement();
                                    }
                                    else
                                    {
                                        xmlWriter.WriteElementString("StandardOrderParams", string.Empty);
                                    }
                                    break;
                                }
                            // Any other order type gets an empty StandardOrderParams element.
                            default:
                                {
                                    xmlWriter.WriteElementString("StandardOrderParams", string.Empty);
                                    break;
                                }
                        }
                    }
                }
                else
                {
                    xmlWriter.WriteElementString("AdminOrderType", this.ebicsOrderParams.GetAdminOrderType());
                    // Order-specific parameters are written by ebicsOrderParams itself. A date
                    // range from the job parameters is loaded into it first, so that it can
                    // include the range.
                    if (this.ebicsOrderParams.HasOrderParams())
                    {
                        string dateRangeStart;
                        string dateRangeEnd;
                        if (GetEbicsDateRangeParams(out dateRangeStart, out dateRangeEnd))
                        {
                            ebicsOrderParams.LoadDateRange(dateRangeStart, dateRangeEnd);
                        }
                        ebicsOrderParams.WriteOrderParams(ref xmlWriter, this.jobParameter);
                    }
                    else
                    {
                        // Without order parameters, the choice depends on the transfer type. For
                        // "x", the parameter object decides whether an empty StandardOrderParams
                        // is needed; for "D" and "y", all types except HPB get one; any other type
                        // gets none.
                        switch (this.ebicsOrderParams.GetXLoadType())
                        {
                            case "x":
                                {
                                    if (ebicsOrderParams.UploadReqNeedStdOrderParam())
                                    {
                                        xmlWriter.WriteElementString("StandardOrderParams", string.Empty);
                                    }
                                }
                                break;
                            case "D":
                            case "y":
                                {
                                    if (this.ebicsOrderParams.GetAdminOrderType() != "HPB")
                                    {
                                        xmlWriter.WriteElementString("StandardOrderParams", string.Empty);
                                    }
                                    break;
                                }
                        }
                    }
                }
                // end OrderDetails
                xmlWriter.WriteEndElement();

                // SecurityMedium - Identifier for the security medium being used
                // IP66ea 					– IP66e with e-signatures for the ES client 
                // IP68ea 					– Bank-technical client EBICS 2.4 with e-signature
                // IP68ba					– Bank-technical client EBICS 2.4 with business-transaction signature for accounting purposes
                // IP80ea					– Bank-technical client EBICS 2.5 with e-signature
                // IP80ba					– Bank-technical client EBICS 2.5 with business-transaction signature for accounting purposes
                xmlWriter.WriteElementString("SecurityMedium", this.securityMedium);

                // Predicts how many segments the upload will need. Its default case builds the
                // prepared upload file, which makes this the request that creates the file that
                // later segment requests read.
                if (this.calculateNumberOfSegments)
                {
                    // calculate number of segments to expect in Bancs response message
                    string preparedFileName;
                    long preparedFileLength;

                    long numSegments4Response = 0;
                    switch (orderdetailsOrderType)
                    {
                        // These types carry no file, so NumSegments stays 0.
                        case "SPR":
                        case "HVE":
                        case "HVS":
                            {
                                break;
                            }
                        case "HCS":
                            {
                                numSegments4Response = 1;
                                break;
                            }
                        default:
                            {
                                PrepareUploadFile(out preparedFileName, out preparedFileLength);
                                // Ceiling division: a prepared length of 2,500,000 gives 2 by
                                // integer division, 2 × 1,048,576 = 2,097,152 is still short of
                                // 2,500,000, so the result becomes 3. An exact multiple gets no
                                // extra segment.
                                numSegments4Response = (long)preparedFileLength / (long)segmentSize;
                                if (numSegments4Response * segmentSize < preparedFileLength)
                                {
                                    numSegments4Response++;
                                }
                                break;
                            }
                    }
                    xmlWriter.WriteElementString("NumSegments", numSegments4Response.ToString());
                }
            }
            //end static part
            xmlWriter.WriteEndElement();

            // variabler Teil: Transaktionsphase und Segmentnummer
            if (string.IsNullOrEmpty(this.transactionPhase))
            {
                // Without a transaction phase, the mutable part is written as an empty element.
                xmlWriter.WriteElementString("mutable", "");
            }
            else
            {
                xmlWriter.WriteStartElement("mutable");
                xmlWriter.WriteElementString("TransactionPhase", this.transactionPhase);
                // SegmentNumber
                if (useSegmentNumber)
                {
                    // Outside the Transfer phase, SegmentNumber is written plainly, and only up to
                    // H004.
                    if (string.Compare(this.transactionPhase, "Transfer") != 0)
                    {
                        if (string.Compare(this.ebicsVersion, "H004") <= 0)
                        {
                            xmlWriter.WriteElementString("SegmentNumber", this.segmentNumber.ToString());
                        }
                    }
                    else
                    {
                        // In the Transfer phase, lastSegment is worked out from the local prepared
                        // file when there is one. Otherwise, from H004 on, it comes from the
                        // expected download count. For H003 without a source file, no attribute is
                        // written.
                        xmlWriter.WriteStartElement("SegmentNumber");

                        // Attribut 'lastSegment' erwünscht?
                        if (!string.IsNullOrEmpty(sourceFile))
                        {
                            xmlWriter.WriteAttributeString("lastSegment", (IsLastSegment() ? "true" : "false"));
                        }
                        else if (string.Compare(this.ebicsVersion, "H004") >= 0)
                        {
                            xmlWriter.WriteAttributeString("lastSegment", (IsLastRequestedSegment() ? "true" : "false"));
                        }
                        xmlWriter.WriteString(this.segmentNumber.ToString());

                        xmlWriter.WriteEndElement();
                    }
                }
                xmlWriter.WriteEndElement();
            }

            xmlWriter.WriteEndElement();

            // xml-body element

            if (sendPubKeys || useTransferReceipt || !string.IsNullOrEmpty(userSignatureData) || (useSegmentNumber && (!string.IsNullOrEmpty(sourceFile) || !string.IsNullOrEmpty(hcsPubKeyOrderDataB64))))
            {

                xmlWriter.WriteStartElement("body");

                // A transfer receipt excludes DataTransfer; only one of the two is written.
                if (useTransferReceipt)
                {
                    xmlWriter.WriteStartElement("TransferReceipt");
                    xmlWriter.WriteAttributeString("authenticate", "true");
                    xmlWriter.WriteElementString("ReceiptCode", transferReceiptCode);
                    xmlWriter.WriteEndElement();
                }
                else
                {
                    // DataTransfer

                    xmlWriter.WriteStartElement("DataTransfer");

                    // When signature data is present, it replaces OrderData. The only exception is
                    // H3K, which also appends OrderData further down.
                    if (!string.IsNullOrEmpty(userSignatureData))
                    {
                        string signatureDataB64 = string.Empty;
                        // All types except H3K encrypt the signature data. The encryption yields
                        // the digest of the bank encryption key, the RSA-encrypted transaction key
                        // and the AES-encrypted signature, and creates the transaction key if it
                        // does not exist yet.
                        if (this.orderdetailsOrderType != "H3K")
                        {
                            // DataEncryptionInfo
                            xmlWriter.WriteStartElement("DataEncryptionInfo", ClassEbicsNameSpaces1.GetEbicsXmlns(this.ebicsVersion));
                            xmlWriter.WriteAttributeString("authenticate", "true");

                            string encryptionPubKeyDigestB64;
                            string transactionKeyB64;
                            GetDataTransferElementDataForSignatureData(out encryptionPubKeyDigestB64, out transactionKeyB64, out signatureDataB64);

                            //    EncryptionPubKeyDigest
                            xmlWriter.WriteStartElement("EncryptionPubKeyDigest", ClassEbicsNameSpaces1.GetEbicsXmlns(this.ebicsVersion));
                            xmlWriter.WriteAttributeString("Algorithm", ebicsDigestMethod);
                            xmlWriter.WriteAttributeString("Version", ebicsEncryptionVersion);
                            xmlWriter.WriteString(encryptionPubKeyDigestB64);
                            xmlWriter.WriteEndElement();

                            //    TransactionKey
                            xmlWriter.WriteElementString("TransactionKey", ClassEbicsNameSpaces1.GetEbicsXmlns(this.ebicsVersion), transactionKeyB64);

                            xmlWriter.WriteEndElement();
                        }
                        // end DataEncryptionInfo

                        // SignatureData
                        xmlWriter.WriteStartElement("SignatureData");
                        xmlWriter.WriteAttributeString("authenticate", "true");
                        // For H3K the signature data is only compressed and Base64-encoded, not
                        // encrypted, and no DataEncryptionInfo is written.
                        if (this.orderdetailsOrderType == "H3K")
                        {
                            signatureDataB64 = Convert.ToBase64String(ZlibStream.CompressString(this.userSignatureData));
                        }
                        if (!string.IsNullOrEmpty(signatureDataB64))
                        {
                            xmlWriter.WriteString(signatureDataB64); // Inhalt: XML-Signatur, komprimiert, mit symmetrischem Schlüssel verschlüsselt und Base64-codiert
                        }
                        xmlWriter.WriteEndElement();
                        // end SignatureData

                        if (string.Compare(this.ebicsVersion, "H004") > 0)
                        {
                            xmlWriter.WriteStartElement("DataDigest");
                            xmlWriter.WriteAttributeString("SignatureVersion", "A005");
                            switch (orderdetailsOrderType)
                            {
                                case "HVE":
                                case "HVS":
                                    {
                                        break;
                                    }
                                default:
                                    {
                                        xmlWriter.WriteString(this.ebicsOrderParams.GetFileHashValueB64());
                                        break;
                                    }
                            }
                            xmlWriter.WriteEndElement();
                        }
                        // H3K also carries the key XML that was compressed into orderdata by the
                        // sendPubKeys step above.
                        if (this.orderdetailsOrderType == "H3K")
                        {
                            xmlWriter.WriteStartElement("OrderData");
                            xmlWriter.WriteBase64(this.orderdata, 0, this.orderdata.Length);
                            xmlWriter.WriteEndElement();
                        }
                    }
                    else
                    {
                        // OrderData
                        xmlWriter.WriteStartElement("OrderData");

                        // The text holds an already Base64-encoded segment or HCS string, so it is
                        // written as is. Raw orderdata bytes are Base64-encoded by the writer.
                        if (this.useOrderDataString)
                        {
                            xmlWriter.WriteString(orderdataString);
                        }
                        else
                        {
                            xmlWriter.WriteBase64(this.orderdata, 0, this.orderdata.Length);
                        }
                        xmlWriter.WriteEndElement();
                    }

                    xmlWriter.WriteEndElement();
                }
                xmlWriter.WriteEndElement();
            }
            else
            {
                xmlWriter.WriteElementString("body", "");
            }

            // write the end tags
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndDocument();

            // close and flush
            xmlWriter.Close();
            // The UTF-16 label from the StringBuilder writer is swapped for utf-8 in the returned
            // text.
            ebicsRequestXml = output.ToString().Replace("\"utf-16\"", "\"utf-8\"");
        }

        /// <summary>
        /// Parses jobParameter on every call and uses only the first daterange element anywhere in
        /// the document. It returns true only if that element has both start and end; a
        /// jobParameter that is not XML makes LoadXml throw.
        /// </summary>
        private bool GetEbicsDateRangeParams(out string dateRangeStart, out string dateRangeEnd)
        {
            dateRangeStart = dateRangeEnd = null;
            if (string.IsNullOrWhiteSpace(jobParameter))
            {
                return false;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(this.jobParameter);

            XmlNodeList dateRangeNodeList = doc.GetElementsByTagName("daterange");
            if (dateRangeNodeList.Count == 0)
            {
                return false;
            }
            if (!((XmlElement)dateRangeNodeList[0]).HasAttribute("start"))
            {
                return false;
            }
            if (!((XmlElement)dateRangeNodeList[0]).HasAttribute("end"))
            {
                return false;
            }
            dateRangeStart = ((XmlElement)dateRangeNodeList[0]).GetAttribute("start");
            dateRangeEnd = ((XmlElement)dateRangeNodeList[0]).GetAttribute("end");
            return true;
        }

        /// <summary>
        /// dependsLocalFile is true when there are no job parameters. Each text value defaults to
        /// an empty string when its element or value attribute is missing.
        /// </summary>
        private void GetEbicsHveHvsOrderParams(out bool dependsLocalFile, out string partnerId, out string orderType, out string orderId, out string hash)
        {
            dependsLocalFile = string.IsNullOrWhiteSpace(this.jobParameter);
            partnerId = GetValueFromParameters("partnerid", string.Empty);
            orderType = GetValueFromParameters("ordertype", string.Empty);
            orderId = GetValueFromParameters("orderid", string.Empty);
            hash = GetValueFromParameters("hash", string.Empty);
        }

        /// <summary>
        /// Reads each value separately through GetValueFromParameters, which parses the XML again
        /// for every value.
        /// </summary>
        private void GetEbicsHvtOrderParams(out string partnerId, out string orderType, out string orderId, out bool completeOrderData, out int fetchLimit, out int fetchOffset)
        {
            partnerId = GetValueFromParameters("partnerid", string.Empty);
            orderType = GetValueFromParameters("ordertype", string.Empty);
            orderId = GetValueFromParameters("orderid", string.Empty);

            completeOrderData = (GetValueFromParameters("completeorderdata", "false") == "true");

            string value = GetValueFromParameters("fetchlimit", "100");

            fetchLimit = Convert.ToInt32(value);

            value = GetValueFromParameters("fetchoffset", "0");

            fetchOffset = Convert.ToInt32(value);
        }

        private void GetEbicsHvdOrderParams(out string partnerId, out string orderType, out string orderId)
        {
            partnerId = GetValueFromParameters("partnerid", string.Empty);
            orderType = GetValueFromParameters("ordertype", string.Empty);
            orderId = GetValueFromParameters("orderid", string.Empty);
        }

        /// <summary>
        /// Returns the value attribute of the first element with the given tag name, matched
        /// case-sensitively at any depth. For example, with "&lt;p&gt;&lt;fetchlimit
        /// value=\"50\"/&gt;&lt;/p&gt;", the name "fetchlimit" yields "50", while a missing element
        /// or attribute yields defaultValue.
        /// </summary>
        internal string GetValueFromParameters(string nodeName, string defaultValue)
        {
            if (string.IsNullOrWhiteSpace(this.jobParameter))
            {
                return defaultValue;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(this.jobParameter);

            XmlNodeList nodes = doc.GetElementsByTagName(nodeName);
            if (nodes.Count == 0)
            {
                return defaultValue;
            }
            if (!((XmlElement)nodes[0]).HasAttribute("value"))
            {
                return defaultValue;
            }
            return ((XmlElement)nodes[0]).GetAttribute("value");
        }

        /// <summary>
        /// Maps ZN1, ZN2 and ZN7 to the codes sent in OrderDetails and returns all other types
        /// unchanged.
        /// </summary>
        private string GetOrderdetailsOrderType(string origOrderType)
        {
            switch (origOrderType)
            {
                // im Fall von TARGET2
                case "ZN1": return "XKC";
                case "ZN2": return "XKD";
                case "ZN7": return "XL1";
                default: break;
            }
            return origOrderType;
        }

        /// <summary>
        /// Creates the shared AES key only once, so repeated preparation and signature steps on
        /// this object encrypt with the same key. KeySize is set before GenerateKey, so the
        /// generated key has 16 bytes.
        /// </summary>
        private void GenerateTransactionKey()
        {
            if (transactionKeyAesAlg != null) return;
            transactionKeyAesAlg = new RijndaelManaged();

            // the initial vector has to be 0 (see EBICS doc)
            byte[] iv = new byte[16];
            transactionKeyAesAlg.IV = iv;

            // ISO10126 padding always adds between 1 and 16 bytes, so the ciphertext is a whole
            // number of 16-byte blocks.
            transactionKeyAesAlg.Padding = PaddingMode.ISO10126;

            // 128 Bit sind für EBICS vorgeschrieben
            transactionKeyAesAlg.KeySize = 128;

            // generate the symmetric key
            transactionKeyAesAlg.GenerateKey();
        }

        //637844 EbicsService2008: insert the prepared data to be sent
        private void PrepareUploadFile(out string preparedFileName, out long preparedFileLength)
        {
            // The prepared file sits next to the source file with the prepFileExtension appended.
            // GetUploadFileOrderData, GetNumSegments and DeletePreparedUploadFile find it by the
            // same rule.
            preparedFileName = this.sourceFile + this.prepFileExtension;
            preparedFileLength = 0L;
            byte[] buffer = new Byte[1024];

            // Falls schon eine Vorbereitungsdatei vorhanden ist, wird diese gelöscht.
            // (Grund: Nach erfolgreichem Sendevorgang wird die Vorbereitungsdatei nicht gelöscht (siehe unten)
            if (File.Exists(preparedFileName))
            {
                // File.OpenWrite does not truncate an existing file, so an older, longer file
                // would keep stale bytes at its end if it were not deleted first.
                File.Delete(preparedFileName);
            }

            // 10.05.2017 (Dev4): There was no TransactionKey created during an INI key order
            GenerateTransactionKey();

            int bytesRead;
            // The writing chain runs from source bytes through zlib, then AES, then Base64 into
            // the file. The inner usings dispose first, which flushes the final compressed data,
            // the last AES block and the last Base64 characters in that order.
            using (Stream destinationStream = File.OpenWrite(preparedFileName))
            using (var base64Encoder = new CryptoStream(destinationStream, new ToBase64Transform(), CryptoStreamMode.Write))
            using (var aesEncryptor = new RijndaelManaged())
            {
                // the data is first compressed, then AES encrypted, and then Base64 encoded
                aesEncryptor.Key = transactionKeyAesAlg.Key;
                aesEncryptor.IV = transactionKeyAesAlg.IV;
                aesEncryptor.Padding = transactionKeyAesAlg.Padding;

                ICryptoTransform encryptor = aesEncryptor.CreateEncryptor(aesEncryptor.Key, aesEncryptor.IV);
                // The AES stream gets its own encryptor built from the shared key, IV and padding,
                // so the shared algorithm object is never disposed here.
                using (var aesStream = new CryptoStream(base64Encoder, encryptor, CryptoStreamMode.Write))
                using (var zipStream = new ZlibStream(aesStream, CompressionMode.Compress))
                using (var sourceStream = File.OpenRead(sourceFile))
                {
                    while ((bytesRead = sourceStream.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        zipStream.Write(buffer, 0, bytesRead);
                    }
                }
            }

            // The length is read only after every stream has closed, so it includes the final
            // padded block and the Base64 tail that appear at disposal.
            FileInfo preparedFile = new FileInfo(preparedFileName);
            preparedFileLength = preparedFile.Length;
        }

        /// <summary>
        /// Runs the same compress, encrypt and Base64 chain as PrepareUploadFile, but in memory.
        /// The input is Base64-decoded first, so the output is Base64 of the encrypted, compressed
        /// raw bytes.
        /// </summary>
        private string PrepareString4Upload(string b64Data4Upload)
        {
            byte[] buffer = new Byte[1024];

            // 10.05.2017 (Dev4): There was no TransactionKey created during an INI key order
            GenerateTransactionKey();

            int bytesRead;
            MemoryStream memStream = new MemoryStream();
            using (StreamWriter destinationStreamWriter = new StreamWriter(memStream))
            using (var base64Encoder = new CryptoStream(destinationStreamWriter.BaseStream, new ToBase64Transform(), CryptoStreamMode.Write))
            using (var aesEncryptor = new RijndaelManaged())
            {
                // the data is first compressed, then AES encrypted, and then Base64 encoded
                aesEncryptor.Key = transactionKeyAesAlg.Key;
                aesEncryptor.IV = transactionKeyAesAlg.IV;
                aesEncryptor.Padding = transactionKeyAesAlg.Padding;

                ICryptoTransform encryptor = aesEncryptor.CreateEncryptor(aesEncryptor.Key, aesEncryptor.IV);
                using (var aesStream = new CryptoStream(base64Encoder, encryptor, CryptoStreamMode.Write))
                using (var zipStream = new ZlibStream(aesStream, CompressionMode.Compress))
                using (var sourceStream = new MemoryStream(Convert.FromBase64String(b64Data4Upload)))
                {
                    sourceStream.Seek(0, SeekOrigin.Begin);
                    while ((bytesRead = sourceStream.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        zipStream.Write(buffer, 0, bytesRead);
                    }
                }
            }
         
            // ToArray still works after the writer chain has disposed the memory stream. The bytes
            // are Base64 ASCII, so decoding them with Encoding.Default gives the same characters.
            return Encoding.Default.GetString(memStream.ToArray());
        }

        //637844 EbicsService2008: Gets a buffer with only one segment size
        private string GetUploadFileOrderData()
        {
            string preparedFileName = this.sourceFile + prepFileExtension;
            if (string.IsNullOrEmpty(sourceFile))
            {
                throw new Exception("Invalid 'sourceFile' name.");
            }
            // FileMode.Open throws if the prepared file does not exist, so PrepareUploadFile must
            // have run earlier on the same sourceFile.
            FileStream inFile = new FileStream(preparedFileName, FileMode.Open, FileAccess.Read);
            //637804
            if (this.segmentNumber > 1)
            {
                //Verschieben Dateiposition zum Ende des bereits uebertragenen Materiales
                inFile.Seek((this.segmentNumber - 1) * segmentSize, SeekOrigin.Begin);
            }

            StreamReader inStreamReader = new StreamReader(inFile, Encoding.Default);
            string result = string.Empty;
            if (!inStreamReader.EndOfStream)
            {
                // Whether this is the last segment is worked out again from the file length
                // through GetNumSegments.
                if (!IsLastSegment())
                {
                    char[] buffer = new char[segmentSize];
                    inStreamReader.ReadBlock(buffer, 0, segmentSize);
                    StringBuilder builder = new StringBuilder(segmentSize, segmentSize);
                    builder.Append(buffer);
                    result = builder.ToString();
                }
                else
                {
                    result = inStreamReader.ReadToEnd();
                }
            }
            inStreamReader.Close();
            inFile.Close();
            // An empty result is turned into an exception, for example when the segment number
            // points past the end of the file.
            if (string.IsNullOrEmpty(result))
            {
                throw new Exception("No 'data to send' found.");
            }
            return result;
        }

        /// <summary>
        /// Segment count of the prepared upload file, using the same ceiling rule as the
        /// NumSegments header. HVE, HVS and SPR return 0 without touching any file.
        /// </summary>
        private int GetNumSegments()
        {
            switch (orderdetailsOrderType)
            {
                case "HVE":   // Abholung VEU-Status
                case "HVS":	// Abholung VEU-Summary (since H005)
                case "SPR":	// Spernung der Teilnehmerberechtigung
                    {
                        return 0;
                    }
            }
            if (string.IsNullOrEmpty(this.sourceFile))
            {
                throw new Exception("'sourceFile' is NULL or empty.");
            }

            string preparedFilePath = this.sourceFile + this.prepFileExtension;
            if (!File.Exists(preparedFilePath))
            {
                throw new FileNotFoundException("GetNumSegments() cannot find file.", preparedFilePath);
            }

            FileInfo preparedFile = new FileInfo(preparedFilePath);
            long preparedFileLength = preparedFile.Length;

            long numSegments = preparedFileLength / segmentSize;
            //if there's a remainder, need an extra segment
            if (numSegments * segmentSize < preparedFileLength)
            {
                //One more Segment need
                numSegments++;
            }
            return Convert.ToInt32(numSegments);
        }

        /// <summary>
        /// With &gt;=, a segment number past the count also counts as last. With a count of 0,
        /// every segment is last.
        /// </summary>
        private bool IsLastSegment()
        {
            return segmentNumber >= GetNumSegments();
        }

        /// <summary>
        /// Counts against the number of segments expected for a download, not against a local file.
        /// </summary>
        private bool IsLastRequestedSegment()
        {
            return segmentNumber >= maxSegmentsToReceive;
        }
        #endregion

        #region Crypt private methods
        /// <summary>
        /// Encrypts userSignatureData for the body and throws if it is empty, before any bank keys
        /// are looked up.
        /// </summary>
        private void GetDataTransferElementDataForSignatureData(out string encryptionPubKeyDigestB64, out string transactionKeyB64, out string signatureDataB64)
        {
            if (string.IsNullOrEmpty(userSignatureData))
            {
                throw new Exception("'userSignatureData' is NULL or empty.");
            }

           GetDataTransferAnswerParts(userSignatureData, out encryptionPubKeyDigestB64, out transactionKeyB64, out signatureDataB64);
        }

        //637844: Establish order-side components for EBICS part 'DataTransfer' ------------------
        //-----------------------------------------FE: Teilnehmersignatur	etc
        protected void GetDataTransferAnswerParts(string plainOrderDataText, out string encryptionDigestB64, out string transactionKeyB64, out string orderDataB64)
        {
            string serverURL;
            string hostID;
            string version;
            string modulus;
            string exponent;
            string subjectName;
            bool isEU;
            X509Certificate2 encryptionCertAUT;
            X509Certificate2 encryptionCert;
            config.GetBancsPublicKeys(hostId, out serverURL, out hostID, out version, out modulus, out exponent, out subjectName, out isEU, out encryptionCertAUT, out encryptionCert);

            RSAParameters encPubKey = new RSAParameters();

            encPubKey.Exponent = Convert.FromBase64String(exponent);
            encPubKey.Modulus = Convert.FromBase64String(modulus);

            // A leading zero byte is dropped only when it makes the modulus 257 or 129 bytes long.
            // A 257-byte value starting with 0x00 becomes a 256-byte, 2048-bit modulus.
            if (encPubKey.Modulus[0] == 0)
            {
                // remove leading zero used to avoid a negative modulus
                if (encPubKey.Modulus.Length == 257 || encPubKey.Modulus.Length == 129)
                {
                    encPubKey.Modulus = encPubKey.Modulus.Skip(1).ToArray();
                }
            }

            // With isEU set, the digest is the SHA-256 of the encryption certificate's raw data.
            // Otherwise it is the hash of the key's hex exponent and modulus built by CreateHash.
            if (isEU)
            {
                encryptionDigestB64 = X509Certificate2Builder.ComputeSHA256Hash(encryptionCert.RawData);
            }
            else
            {
                // generate hash-value for the public encryption key
                string Mod = BytesToHexString(encPubKey.Modulus).ToLower();
                string Exp = BytesToHexString(encPubKey.Exponent).ToLower();
                encryptionDigestB64 = CreateHash(Exp, Mod);
            }

            GenerateTransactionKey();

            string signatureAlgorithm;
            bool useOaepPadding = false; 

            // TARGET2 uses no OAEP padding
            transactionKeyB64 = Convert.ToBase64String(RsaEncrypt(transactionKeyAesAlg.Key, encPubKey, useOaepPadding, out signatureAlgorithm));

            // The text is compressed before encryption, which is the order this class uses
            // everywhere.
            byte[] orderDataCompressed = ZlibStream.CompressString(plainOrderDataText); //20150812(Dev4): Fix for amendment 2014-10-02

            byte[] orderDataAesEncrypted = EncryptStringToBytesAes(orderDataCompressed, transactionKeyAesAlg.Key, transactionKeyAesAlg.IV, transactionKeyAesAlg.Padding);
            orderDataB64 = Convert.ToBase64String(orderDataAesEncrypted);
        }

        /// <summary>
        /// Strips leading '0' characters from both hex strings, joins them with one space, and
        /// returns the Base64 SHA-256 hash of the ASCII bytes. For example, exponent bytes 01 00 01
        /// give "010001", which is hashed as "10001" followed by a space and the modulus.
        /// </summary>
        private string CreateHash(string exponent, string modulus)
        {
            while (exponent[0] == '0')
            {
                // remove leading zeros
                exponent = exponent.Substring(1);
            }

            while (modulus[0] == '0')
            {
                // remove leading zeros
                modulus = modulus.Substring(1);
            }

            string exp_mod = string.Format("{0} {1}", exponent, modulus);
            byte[] test = Encoding.ASCII.GetBytes(exp_mod);

            SHA256Managed sha = new SHA256Managed();
            return Convert.ToBase64String(sha.ComputeHash(test));

        }

        /// <summary>
        /// Imports only public RSA parameters and encrypts with OAEP-SHA1 or PKCS#1 v1.5, depending
        /// on the flag. The algorithm name is returned through signatureAlgorithm.
        /// </summary>
        private static byte[] RsaEncrypt(Byte[] klartext, RSAParameters schluessel, bool mitOaepPadding, out string signatureAlgorithm)
        {
            try
            {
                RSA rsa = RSA.Create();
                rsa.ImportParameters(schluessel);   // Crypto-Provider mit EWS-PublicKey parametrieren
                // With PKCS#1 v1.5 padding, the ciphertext is as long as the modulus, so a 16-byte
                // AES key becomes 256 bytes under a 2048-bit key.
                byte[] verschluesselt = rsa.Encrypt(klartext, mitOaepPadding ? RSAEncryptionPadding.OaepSHA1 : RSAEncryptionPadding.Pkcs1);

                signatureAlgorithm = rsa.SignatureAlgorithm;

                rsa.Clear();
                return verschluesselt;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Encrypts bytes that are already compressed, using the given key, IV and padding. Null or
        /// empty arguments throw ArgumentNullException.
        /// </summary>
        private static Byte[] EncryptStringToBytesAes(Byte[] plainByteArray, Byte[] key, Byte[] IV, PaddingMode padding)
        {
            // plainByteArray contains a compressed byte[]-array
            // Check arguments. 
            if (plainByteArray == null || plainByteArray.Length == 0)
                throw new ArgumentNullException("plainByteArray");
            if (key == null || key.Length == 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length == 0)
                throw new ArgumentNullException("Key");

            // Declare the streams used to encrypt 
            MemoryStream msEncrypt = null;
            CryptoStream csEncrypt = null;
            RijndaelManaged rijAlg = null;

            // The final encrypted bytes will be placed here
            Byte[] encrypted = null;

            // Create a RijndaelManaged object 
            // with the specified key and IV. 
            try
            {
                rijAlg = new RijndaelManaged();
                rijAlg.Key = key;
                rijAlg.IV = IV;
                rijAlg.Padding = padding;

                // Create an encryptor to perform the stream transform.
                ICryptoTransform encryptor = rijAlg.CreateEncryptor(rijAlg.Key, rijAlg.IV);

                // Create the streams used for encryption.
                msEncrypt = new MemoryStream();
                csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);

                // Write the Byte[]-array to the stream and flush it.  
                csEncrypt.Write(plainByteArray, 0, plainByteArray.Length);
                // FlushFinalBlock writes the padded last block. With ISO10126, 20 input bytes give
                // 32 bytes of output, and 32 give 48.
                csEncrypt.FlushFinalBlock();

                // Get encrypted array of bytes. 
                encrypted = msEncrypt.ToArray();
            }
            finally
            {
                // Clean things up.
                // Close the streams.
                if (csEncrypt != null)
                    csEncrypt.Close();

                if (msEncrypt != null)
                    msEncrypt.Close();

                // Clear the RijndaelManaged object.
                if (rijAlg != null)
                    rijAlg.Clear();
            }

            // Return the encrypted bytes from the memory stream.
            return encrypted;
        }
        #endregion

        /// <summary>
        /// Exposes the shared AES key object. It throws until a preparation or signature step has
        /// generated it.
        /// </summary>
        public RijndaelManaged GetTransactionKey()
        {
            if (transactionKeyAesAlg == null)
            {
                throw new Exception("No transactionkey defined.");
            }

            return transactionKeyAesAlg;
        }


        /// <summary>
        /// PrepareUploadFile does not remove its output, so this has to be called once the upload
        /// has been handed over. Until then, GetUploadFileOrderData and GetNumSegments depend on
        /// the file.
        /// </summary>
        public void DeletePreparedUploadFile()
        {
            string preparedFileName = this.sourceFile + this.prepFileExtension;
            // Falls eine Vorbereitungsdatei vorhanden ist, wird diese nach Absenden der Upload-Anforderung nun gelöscht.
            if (File.Exists(preparedFileName))
            {
                File.Delete(preparedFileName);
            }
        }

        /// <summary>
        /// The system ID is stored trimmed and in upper case, and a null argument throws. CreateXml
        /// writes it as SystemID only when it is not blank.
        /// </summary>
        internal void SetTechUser(string techUserSystemId)
        {
            this.techUserSystemId = techUserSystemId.Trim().ToUpper();
        }
    }
}
