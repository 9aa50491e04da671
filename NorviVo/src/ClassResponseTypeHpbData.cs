/*
 * Decrypts and imports a bank's public keys from an EBICS key-management response. ParseResponse
 * checks the root element. ParseEbicsKeyManagementResponse then checks the header and body,
 * confirms that the encryption-key digest matches the user's own encryption key, and unwraps the
 * RSA-encrypted transaction key. With that key it AES-decrypts and inflates the order data. For
 * versions before H005, ParseAndImportBankKeys reads the XML fragment's raw modulus and exponent.
 * From H005 on, ParseAndImportBankCertificates reads them from X.509 certificates and also stores
 * each certificate. Both import paths add an unaccepted partner-keys row to configUser's dataset
 * and save it, after asking before they overwrite matching keys.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace NorviVo
{
    /// <summary>
    /// Handles one response to a bank-key download. Parsing changes configUser's dataset and saves
    /// it, so calling ParseResponse twice imports twice.
    /// </summary>
    internal class ClassResponseTypeHpbData : ClassResponseBase
    {
        /// <summary>
        /// Holds the decrypted, decompressed order-data XML. It is set before the import step runs,
        /// so it is filled even if the import then throws.
        /// </summary>
        public string theXmlFragment;

        public ClassResponseTypeHpbData(
          string responseXML,
          ClassClientConfiguration configUser,
          ClassClientConfiguration configTechUser,
          bool isTechUserUsed,
          string ebicsVersion)
          : base(responseXML, configUser, configTechUser, isTechUserUsed, ebicsVersion)
        {
        }

        /// <summary>
        /// Returns 0 on success; every failure is reported by throwing. The root name is compared
        /// case-insensitively, so "EbicsKeyManagementResponse" and "ebicskeymanagementresponse"
        /// both pass.
        /// </summary>
        public int ParseResponse()
        {
            if (this.responseDoc.DocumentElement.LocalName.ToLower() == "ebicskeymanagementresponse")
                return this.ParseEbicsKeyManagementResponse();
            throw new Exception(string.Format("Unknown Root-Element <{0}>", this.responseDoc.DocumentElement.LocalName));
        }

        /// <summary>
        /// The steps must run in this order. The digest check proves that the transaction key was
        /// encrypted for the key held in keysHiaCryp. That key is then needed to decrypt the
        /// transaction key, which is in turn needed to decrypt OrderData.
        /// </summary>
        private int ParseEbicsKeyManagementResponse()
        {
            // GetElementsByTagName searches every depth, and the Count != 1 checks below demand
            // exactly one match in the whole document or body. Zero matches or duplicates both
            // throw.
            XmlNodeList headerNodes = this.responseDoc.GetElementsByTagName("header", this.ebicsNameSpace);
            if (headerNodes == null || headerNodes.Count != 1)
                throw new Exception("Node <header> not found.");
            XmlNodeList headerReturnCodeNodes = ((XmlElement)headerNodes[0]).GetElementsByTagName("ReturnCode", this.ebicsNameSpace);
            if (headerReturnCodeNodes == null || headerReturnCodeNodes.Count != 1)
                throw new Exception("Node <ReturnCode> (in <header>) not found.");
            string headerReturnCode = headerReturnCodeNodes[0].InnerText;
            XmlNodeList reportTextNodes = ((XmlElement)headerNodes[0]).GetElementsByTagName("ReportText", this.ebicsNameSpace);
            if (reportTextNodes == null || reportTextNodes.Count != 1)
                throw new Exception("Node <ReportText> (in <header>) not found.");
            string reportText = reportTextNodes[0].InnerText;
            XmlNodeList bodyNodes = this.responseDoc.GetElementsByTagName("body", this.ebicsNameSpace);
            if (bodyNodes == null || bodyNodes.Count != 1)
                throw new Exception("Node <body>) not found.");
            XmlElement body = (XmlElement)bodyNodes[0];
            XmlNodeList bodyReturnCodeNodes = body.GetElementsByTagName("ReturnCode", this.ebicsNameSpace);
            if (bodyReturnCodeNodes == null || bodyReturnCodeNodes.Count != 1)
                throw new Exception("Node <ReturnCode> (in <body>) not found.");
            string bodyReturnCode = bodyReturnCodeNodes[0].InnerText;
            XmlNodeList transactionKeyNodes = body.GetElementsByTagName("TransactionKey", this.ebicsNameSpace);
            if (transactionKeyNodes == null || transactionKeyNodes.Count != 1)
                throw new Exception("Node <TransactionKey> not found.");
            // Convert.FromBase64String throws a FormatException when the TransactionKey text is
            // not valid Base64.
            byte[] encryptedTransactionKey = Convert.FromBase64String(transactionKeyNodes[0].InnerText);
            XmlNodeList digestNodes = body.GetElementsByTagName("EncryptionPubKeyDigest", this.ebicsNameSpace);
            if (digestNodes == null || digestNodes.Count != 1)
                throw new Exception("Node <EncryptionPubKeyDigest> not found.");
            XmlElement digestElement = (XmlElement)digestNodes[0];
            string receivedDigest = digestElement.InnerText;
            string digestAlgorithm = digestElement.GetAttribute("Algorithm");
            string digestVersion = digestElement.GetAttribute("Version");
            // The version must be "E002", in any letter case; any other value stops the import
            // before any decryption.
            if (digestVersion.ToUpper() != "E002")
                throw new Exception(string.Format("Invalid Digest Version (received: {0}, expected: {1}", digestVersion, "E002"));
            // The Algorithm attribute must equal the base class's EbicsDigestMethod, ignoring
            // case. A missing attribute gives an empty string, which fails unless
            // EbicsDigestMethod is also empty.
            if (digestAlgorithm.ToLower() != this.EbicsDigestMethod.ToLower())
                throw new Exception(string.Format("Invalid Digest Algorithm (received: {0}, expected: {1}", digestAlgorithm, this.EbicsDigestMethod));
            // Builds the expected digest from the user's own encryption public key. The comparison
            // below is an exact string match, so a difference in case or padding also counts as a
            // mismatch.
            string modulusString = this.configUser.keysHiaCryp.GetModulusString(false);
            string exponentString = this.configUser.keysHiaCryp.GetExponentString(false);
            string expectedDigest = this.CreateHash(exponentString, modulusString);
            if (receivedDigest != expectedDigest)
                throw new Exception("Invalid EncryptionPubKeyDigest");
            bool fDOAEP = false;
            // Exports the private parameters (true), because RsaDecrypt needs the private exponent
            // to unwrap the transaction key. The OAEP flag passed is false.
            RSAParameters parameters = this.configUser.keysHiaCryp.RsaKeys.ExportParameters(true);
            RijndaelManaged rijndaelManaged = new RijndaelManaged();
            byte[] iv = new byte[16];
            rijndaelManaged.IV = iv;
            rijndaelManaged.Key = this.RsaDecrypt(encryptedTransactionKey, parameters, fDOAEP);
            XmlNodeList orderDataNodes = body.GetElementsByTagName("OrderData", this.ebicsNameSpace);
            if (orderDataNodes == null || orderDataNodes.Count != 1)
                throw new Exception("Node <OrderData> not found.");
            string orderData = orderDataNodes[0].InnerText;
            // Reverses the order-data encoding in three steps: Base64-decode, AES-decrypt with the
            // unwrapped key, then zlib-inflate to the XML string. Any step fails if the one before
            // it produced wrong bytes.
            string xmlFragment = Ionic.Zlib.ZlibStream.UncompressString(this.DecryptToBytesAes(Convert.FromBase64String(orderData), rijndaelManaged.Key, rijndaelManaged.IV));
            this.theXmlFragment = xmlFragment;
            // The string comparison selects the format. For example, "H004".CompareTo("H005") is
            // negative, so H004 takes the raw key path, while "H005" gives 0 and takes the
            // certificate path.
            if (this.ebicsVersion.CompareTo("H005") < 0)
                this.ParseAndImportBankKeys(xmlFragment);
            else
                this.ParseAndImportBankCertificates(xmlFragment);
            // Always 0 when it is reached, including when the user declines to overwrite existing
            // keys inside the import methods.
            return 0;
        }

        /// <summary>
        /// Used before H005, when the fragment carries each key as a raw XML-DSig modulus and
        /// exponent. The row is stored with no certificate links.
        /// </summary>
        private void ParseAndImportBankKeys(string xmlFragment)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xmlFragment);
            // Unlike the response checks, these lookups take the first match and throw only when
            // none exists.
            XmlNodeList authKeyInfoNodes = xmlDocument.GetElementsByTagName("AuthenticationPubKeyInfo", this.ebicsNameSpace);
            if (authKeyInfoNodes.Count <= 0)
                throw new Exception("Node <AuthenticationPubKeyInfo> not found.");
            XmlElement authKeyInfo = (XmlElement)authKeyInfoNodes[0];
            XmlNodeList cryptKeyInfoNodes = xmlDocument.GetElementsByTagName("EncryptionPubKeyInfo", this.ebicsNameSpace);
            if (cryptKeyInfoNodes.Count <= 0)
                throw new Exception("Node <EncryptionPubKeyInfo> not found.");
            XmlElement cryptKeyInfo = (XmlElement)cryptKeyInfoNodes[0];
            // The row is created detached. It joins the table only at AddDataTablePartnerKeysRow,
            // so a throw before that point leaves the table unchanged.
            DataSetClientConfig.DataTablePartnerKeysRow tablePartnerKeysRow = this.configUser.dataSetClientConfig.DataTablePartnerKeys.NewDataTablePartnerKeysRow();
            XmlNodeList hostIdNodes = xmlDocument.GetElementsByTagName("HostID", this.ebicsNameSpace);
            if (hostIdNodes.Count <= 0)
                throw new Exception("Node <HostID> not found.");
            tablePartnerKeysRow.HostID = hostIdNodes[0].InnerText;
            // Modulus and Exponent use the XML-DSig namespace and are searched only under their
            // own info element. This keeps the authentication and encryption keys apart even
            // though both use the same tag names.
            XmlNodeList authModulusNodes = authKeyInfo.GetElementsByTagName("Modulus", "http://www.w3.org/2000/09/xmldsig#");
            if (authModulusNodes.Count <= 0)
                throw new Exception("Node <AuthenticationPubKeyInfo/Modulus> not found.");
            tablePartnerKeysRow.ModulusAuthB64 = authModulusNodes[0].InnerText;
            XmlNodeList authExponentNodes = authKeyInfo.GetElementsByTagName("Exponent", "http://www.w3.org/2000/09/xmldsig#");
            if (authExponentNodes.Count <= 0)
                throw new Exception("Node <AuthenticationPubKeyInfo/Exponent> not found.");
            tablePartnerKeysRow.ExponentAuthB64 = authExponentNodes[0].InnerText;
            XmlNodeList authVersionNodes = authKeyInfo.GetElementsByTagName("AuthenticationVersion", this.ebicsNameSpace);
            if (authVersionNodes.Count <= 0)
                throw new Exception("Node <AuthenticationVersion> not found.");
            tablePartnerKeysRow.VersionAuth = authVersionNodes[0].InnerText;
            XmlNodeList cryptModulusNodes = cryptKeyInfo.GetElementsByTagName("Modulus", "http://www.w3.org/2000/09/xmldsig#");
            if (cryptModulusNodes.Count <= 0)
                throw new Exception("Node <EncryptionPubKeyInfo/Modulus> not found.");
            tablePartnerKeysRow.ModulusCryptB64 = cryptModulusNodes[0].InnerText;
            XmlNodeList cryptExponentNodes = cryptKeyInfo.GetElementsByTagName("Exponent", "http://www.w3.org/2000/09/xmldsig#");
            if (cryptExponentNodes.Count <= 0)
                throw new Exception("Node <EncryptionPubKeyInfo/Exponent> not found.");
            tablePartnerKeysRow.ExponentCryptB64 = cryptExponentNodes[0].InnerText;
            XmlNodeList cryptVersionNodes = cryptKeyInfo.GetElementsByTagName("EncryptionVersion", this.ebicsNameSpace);
            if (cryptVersionNodes.Count <= 0)
                throw new Exception("Node <EncryptionPubKeyInfo> not found.");
            tablePartnerKeysRow.VersionCrypt = cryptVersionNodes[0].InnerText;
            // A new key starts unaccepted, with a receive time and a null accept time, so a
            // separate step must accept it before it is used.
            tablePartnerKeysRow.Accepted = false;
            tablePartnerKeysRow.TsReceived = DateTime.Now;
            tablePartnerKeysRow.SetTsAccesptedNull();
            // Existing keys count as the same when HostID, VersionAuth and VersionCrypt all match.
            // A key pair with a different version for the same host is added next to the old one.
            DataSetClientConfig.DataTablePartnerKeysRow[] existingKeys = this.configUser.dataSetClientConfig.DataTablePartnerKeys.Where<DataSetClientConfig.DataTablePartnerKeysRow>(k => k.HostID == tablePartnerKeysRow.HostID && k.VersionAuth == tablePartnerKeysRow.VersionAuth && k.VersionCrypt == tablePartnerKeysRow.VersionCrypt).ToArray<DataSetClientConfig.DataTablePartnerKeysRow>();
            if (existingKeys.Count<DataSetClientConfig.DataTablePartnerKeysRow>() > 0)
            {
                // Any answer other than Yes returns before the new row is added or the config
                // saved, so the stored keys stay as they were.
                if (DialogResult.Yes != MessageBox.Show(string.Format("Public Keys of '{0}' already exists.\r\n\r\nOverwrite the existring keys?", tablePartnerKeysRow.HostID), "Existring Public Keys", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    return;
                // Deletes the certificate rows linked to the old key, matching Ids after trimming.
                // FirstOrDefault with ?. skips a link whose certificate row no longer exists.
                if (!existingKeys[0].IsSelfSignedCertAuthIdNull())
                    this.configUser.dataSetClientConfig.DataTableSelfSignedCerts.Where<DataSetClientConfig.DataTableSelfSignedCertsRow>(cert => cert.Id.Trim() == existingKeys[0].SelfSignedCertAuthId.Trim()).FirstOrDefault<DataSetClientConfig.DataTableSelfSignedCertsRow>()?.Delete();
                if (!existingKeys[0].IsSelfSignedCertCryptIdNull())
                    this.configUser.dataSetClientConfig.DataTableSelfSignedCerts.Where<DataSetClientConfig.DataTableSelfSignedCertsRow>(cert => cert.Id.Trim() == existingKeys[0].SelfSignedCertCryptId.Trim()).FirstOrDefault<DataSetClientConfig.DataTableSelfSignedCertsRow>()?.Delete();
                // Only the first matching row is deleted, together with its linked certificates.
                existingKeys[0].Delete();
            }
            // This path produces no certificates, so both link columns are set to null.
            tablePartnerKeysRow.SetSelfSignedCertAuthIdNull();
            tablePartnerKeysRow.SetSelfSignedCertCryptIdNull();
            this.configUser.dataSetClientConfig.DataTablePartnerKeys.AddDataTablePartnerKeysRow(tablePartnerKeysRow);
            // Persists the whole client dataset, including the deletions above.
            this.configUser.SaveConfigData();
        }

        /// <summary>
        /// Used from H005 on, when each key arrives inside an X.509 certificate. The modulus and
        /// exponent are taken from the certificate, and each certificate is stored as its own row
        /// linked from the partner-keys row.
        /// </summary>
        private void ParseAndImportBankCertificates(string xmlFragment)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xmlFragment);
            XmlNodeList authKeyInfoNodes = xmlDocument.GetElementsByTagName("AuthenticationPubKeyInfo", this.ebicsNameSpace);
            if (authKeyInfoNodes.Count <= 0)
                throw new Exception("Node <AuthenticationPubKeyInfo> not found.");
            XmlElement authKeyInfo = (XmlElement)authKeyInfoNodes[0];
            XmlNodeList cryptKeyInfoNodes = xmlDocument.GetElementsByTagName("EncryptionPubKeyInfo", this.ebicsNameSpace);
            if (cryptKeyInfoNodes.Count <= 0)
                throw new Exception("Node <EncryptionPubKeyInfo> not found.");
            XmlElement cryptKeyInfo = (XmlElement)cryptKeyInfoNodes[0];
            DataSetClientConfig.DataTablePartnerKeysRow tablePartnerKeysRow = this.configUser.dataSetClientConfig.DataTablePartnerKeys.NewDataTablePartnerKeysRow();
            XmlNodeList hostIdNodes = xmlDocument.GetElementsByTagName("HostID", this.ebicsNameSpace);
            if (hostIdNodes.Count <= 0)
                throw new Exception("Node <HostID> not found.");
            tablePartnerKeysRow.HostID = hostIdNodes[0].InnerText;
            // ParseX509Data also parses the certificate, so a bad certificate throws here, before
            // any table is changed.
            X509DataDto authX509Data = ClassResponseTypeHpbData.ParseX509Data(authKeyInfo, "AuthenticationPubKeyInfo");
            tablePartnerKeysRow.ModulusAuthB64 = authX509Data.RsaModulusB64;
            tablePartnerKeysRow.ExponentAuthB64 = authX509Data.RsaExponentB64;
            XmlNodeList authVersionNodes = authKeyInfo.GetElementsByTagName("AuthenticationVersion", this.ebicsNameSpace);
            if (authVersionNodes.Count <= 0)
                throw new Exception("Node <AuthenticationVersion> not found.");
            tablePartnerKeysRow.VersionAuth = authVersionNodes[0].InnerText;
            X509DataDto cryptX509Data = ClassResponseTypeHpbData.ParseX509Data(cryptKeyInfo, "EncryptionPubKeyInfo");
            tablePartnerKeysRow.ModulusCryptB64 = cryptX509Data.RsaModulusB64;
            tablePartnerKeysRow.ExponentCryptB64 = cryptX509Data.RsaExponentB64;
            XmlNodeList cryptVersionNodes = cryptKeyInfo.GetElementsByTagName("EncryptionVersion", this.ebicsNameSpace);
            if (cryptVersionNodes.Count <= 0)
                throw new Exception("Node <EncryptionPubKeyInfo> not found.");
            tablePartnerKeysRow.VersionCrypt = cryptVersionNodes[0].InnerText;
            tablePartnerKeysRow.Accepted = false;
            tablePartnerKeysRow.TsReceived = DateTime.Now;
            tablePartnerKeysRow.SetTsAccesptedNull();
            DataSetClientConfig.DataTablePartnerKeysRow[] existingKeys = this.configUser.dataSetClientConfig.DataTablePartnerKeys.Where<DataSetClientConfig.DataTablePartnerKeysRow>(k => k.HostID == tablePartnerKeysRow.HostID && k.VersionAuth == tablePartnerKeysRow.VersionAuth && k.VersionCrypt == tablePartnerKeysRow.VersionCrypt).ToArray<DataSetClientConfig.DataTablePartnerKeysRow>();
            if (existingKeys.Count<DataSetClientConfig.DataTablePartnerKeysRow>() > 0)
            {
                if (DialogResult.Yes != MessageBox.Show(string.Format("Public Keys of '{0}' already exists.\r\n\r\nOverwrite the existring keys?", tablePartnerKeysRow.HostID), "Existring Public Keys", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    return;
                if (!existingKeys[0].IsSelfSignedCertAuthIdNull())
                    this.configUser.dataSetClientConfig.DataTableSelfSignedCerts.Where<DataSetClientConfig.DataTableSelfSignedCertsRow>(cert => cert.Id.Trim() == existingKeys[0].SelfSignedCertAuthId.Trim()).FirstOrDefault<DataSetClientConfig.DataTableSelfSignedCertsRow>()?.Delete();
                if (!existingKeys[0].IsSelfSignedCertCryptIdNull())
                    this.configUser.dataSetClientConfig.DataTableSelfSignedCerts.Where<DataSetClientConfig.DataTableSelfSignedCertsRow>(cert => cert.Id.Trim() == existingKeys[0].SelfSignedCertCryptId.Trim()).FirstOrDefault<DataSetClientConfig.DataTableSelfSignedCertsRow>()?.Delete();
                existingKeys[0].Delete();
            }
            // The certificate rows are created only after the overwrite decision, so a declined
            // import adds none. They are added to their table before the partner row that refers
            // to them.
            tablePartnerKeysRow.SelfSignedCertAuthId = this.CreateSelfSignedCertEntry(authX509Data);
            tablePartnerKeysRow.SelfSignedCertCryptId = this.CreateSelfSignedCertEntry(cryptX509Data);
            this.configUser.dataSetClientConfig.DataTablePartnerKeys.AddDataTablePartnerKeysRow(tablePartnerKeysRow);
            this.configUser.SaveConfigData();
        }

        /// <summary>
        /// Adds a certificate row for a bank certificate and returns its new GUID Id, which the
        /// caller stores as the partner row's link. The PKCS#12 fields stay empty because no
        /// private key is held for a bank certificate.
        /// </summary>
        private string CreateSelfSignedCertEntry(X509DataDto x509Data)
        {
            DataSetClientConfig.DataTableSelfSignedCertsRow tableSelfSignedCertsRow = this.configUser.dataSetClientConfig.DataTableSelfSignedCerts.NewDataTableSelfSignedCertsRow();
            tableSelfSignedCertsRow.Id = Guid.NewGuid().ToString();
            tableSelfSignedCertsRow.Hash_B64 = x509Data.RawHashB64;
            tableSelfSignedCertsRow.CertDER_B64 = x509Data.CertDerB64;
            tableSelfSignedCertsRow.NotBefore = x509Data.NotBefore;
            tableSelfSignedCertsRow.NotAfter = x509Data.NotAfter;
            tableSelfSignedCertsRow.Pkcs12_B64 = string.Empty;
            tableSelfSignedCertsRow.Pkcs12_Pwd = string.Empty;
            tableSelfSignedCertsRow.Version = 1;
            this.configUser.dataSetClientConfig.DataTableSelfSignedCerts.AddDataTableSelfSignedCertsRow(tableSelfSignedCertsRow);
            return tableSelfSignedCertsRow.Id;
        }

        /// <summary>
        /// Reads the first X509Data under baseNode. X509Certificate is required and throws when
        /// absent. IssuerSerial, IssuerName, SerialNumber, SKI, SubjectName and CRL are optional
        /// and become null when missing. baseNodeName is used only to build error messages.
        /// </summary>
        private static X509DataDto ParseX509Data(XmlElement baseNode, string baseNodeName)
        {
            XmlNodeList x509DataNodes = baseNode.GetElementsByTagName("X509Data", "http://www.w3.org/2000/09/xmldsig#");
            if (x509DataNodes.Count <= 0)
                throw new Exception("Node <" + baseNodeName + "/X509Data> not found.");
            XmlElement x509DataElement = x509DataNodes[0] as XmlElement;
            XmlNodeList issuerSerialNodes = x509DataElement.GetElementsByTagName("X509IssuerSerial", "http://www.w3.org/2000/09/xmldsig#");
            XmlElement issuerSerial = issuerSerialNodes.Count > 0 ? issuerSerialNodes[0] as XmlElement : null;
            X509DataDto x509DataDto = new X509DataDto();
            if (issuerSerial != null)
            {
                XmlNodeList issuerNameNodes = issuerSerial.GetElementsByTagName("X509IssuerName", "http://www.w3.org/2000/09/xmldsig#");
                x509DataDto.IssuerName = issuerNameNodes.Count <= 0 ? null : issuerNameNodes[0].InnerText;
                XmlNodeList serialNumberNodes = issuerSerial.GetElementsByTagName("X509SerialNumber", "http://www.w3.org/2000/09/xmldsig#");
                x509DataDto.SerialNumberDec = serialNumberNodes.Count <= 0 ? null : serialNumberNodes[0].InnerText;
            }
            else
            {
                x509DataDto.IssuerName = null;
                x509DataDto.SerialNumberDec = null;
            }
            XmlNodeList skiNodes = x509DataElement.GetElementsByTagName("X509SKI", "http://www.w3.org/2000/09/xmldsig#");
            x509DataDto.SKI = skiNodes.Count <= 0 ? null : skiNodes[0].InnerText;
            XmlNodeList subjectNameNodes = x509DataElement.GetElementsByTagName("X509SubjectName", "http://www.w3.org/2000/09/xmldsig#");
            x509DataDto.Subject = subjectNameNodes.Count <= 0 ? null : subjectNameNodes[0].InnerText;
            XmlNodeList certificateNodes = x509DataElement.GetElementsByTagName("X509Certificate", "http://www.w3.org/2000/09/xmldsig#");
            if (certificateNodes.Count <= 0)
                throw new Exception("Node <" + baseNodeName + "/X509Data/X509Certificate> not found.");
            x509DataDto.CertRawDataB64 = certificateNodes[0].InnerText;
            XmlNodeList crlNodes = x509DataElement.GetElementsByTagName("X509CRL", "http://www.w3.org/2000/09/xmldsig#");
            x509DataDto.CRL = crlNodes.Count <= 0 ? null : crlNodes[0].InnerText;
            // Fills the fields derived from the certificate itself, which the XML elements read
            // above do not give.
            ClassResponseTypeHpbData.ExportRsaKeys(ref x509DataDto);
            return x509DataDto;
        }

        /// <summary>
        /// Loads the certificate from CertRawDataB64 and replaces the stored fields with values
        /// taken from it. The ref parameter lets the DTO be updated in place.
        /// </summary>
        private static void ExportRsaKeys(ref X509DataDto x509Data)
        {
            X509Certificate2 certificate = new X509Certificate2(Convert.FromBase64String(x509Data.CertRawDataB64));
            // Re-encodes from RawData, so the stored Base64 has no line breaks or whitespace that
            // the XML text may have carried.
            x509Data.CertRawDataB64 = Convert.ToBase64String(certificate.RawData);
            // The cast requires an RSA public key held as RSACryptoServiceProvider; any other key
            // type throws InvalidCastException. Only public parameters (false) are exported.
            RSAParameters parameters = ((RSACryptoServiceProvider)certificate.PublicKey.Key).ExportParameters(false);
            x509Data.RsaModulusB64 = Convert.ToBase64String(parameters.Modulus);
            x509Data.RsaExponentB64 = Convert.ToBase64String(parameters.Exponent);
            // Note that CertDerB64 holds Base64 of the PEM text, not Base64 of the DER bytes.
            x509Data.CertDerB64 = ClassResponseTypeHpbData.ExportDER2String(certificate, true);
            x509Data.NotBefore = certificate.NotBefore;
            x509Data.NotAfter = certificate.NotAfter;
            byte[] hash;
            using (SHA256 shA256 = new SHA256Managed())
            {
                // A SHA-256 hash over the DER bytes is always 32 bytes, which Base64 turns into 44
                // characters, ending in one '=' pad.
                hash = shA256.ComputeHash(certificate.RawData);
                shA256.Clear();
            }
            x509Data.RawHashB64 = Convert.ToBase64String(hash);
        }

        /// <summary>
        /// Wraps the DER bytes as PEM, with Base64 broken into 76-character lines between BEGIN and
        /// END markers. When createB64 is true, it then Base64-encodes that whole PEM text as
        /// UTF-8.
        /// </summary>
        private static string ExportDER2String(X509Certificate2 cert, bool createB64)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("-----BEGIN CERTIFICATE-----");
            sb.AppendLine(Convert.ToBase64String(cert.RawData, Base64FormattingOptions.InsertLineBreaks));
            sb.AppendLine("-----END CERTIFICATE-----");
            return createB64 ? ClassResponseTypeHpbData.Base64Encode(sb.ToString()) : sb.ToString();
        }

        /// <summary>
        /// Base64 of the UTF-8 bytes. Since PEM text is ASCII, each character becomes one byte.
        /// </summary>
        private static string Base64Encode(string plainText) => Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText));
    }
}
