using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace NorviVo
{
    /// <summary>
    /// Reads the bank's key-management reply. It checks the digest, decrypts and unpacks the order
    /// data, and stores the bank's public keys or certificates as a not-yet-accepted partner-key
    /// row.
    /// </summary>
    internal class ClassResponseTypeHpbData : ClassResponseBase
    {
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

        public int ParseResponse()
        {
            if (this.responseDoc.DocumentElement.LocalName.ToLower() == "ebicskeymanagementresponse")
                return this.ParseEbicsKeyManagementResponse();
            throw new Exception(string.Format("Unknown Root-Element <{0}>", (object)this.responseDoc.DocumentElement.LocalName));
        }

        /// <summary>
        /// The steps must run in this order. Check the digest, then RSA-decrypt the transaction
        /// key, then AES-decrypt the order data, then zlib-inflate it, then import. Any missing or
        /// duplicated node throws before anything is stored.
        /// </summary>
        private int ParseEbicsKeyManagementResponse()
        {
            XmlNodeList elementsByTagName1 = this.responseDoc.GetElementsByTagName("header", this.ebicsNameSpace);
            // A count other than one throws, so a duplicated element fails as well as a missing
            // one.
            if (elementsByTagName1 == null || elementsByTagName1.Count != 1)
                throw new Exception("Node <header> not found.");
            XmlNodeList elementsByTagName2 = ((XmlElement)elementsByTagName1[0]).GetElementsByTagName("ReturnCode", this.ebicsNameSpace);
            if (elementsByTagName2 == null || elementsByTagName2.Count != 1)
                throw new Exception("Node <ReturnCode> (in <header>) not found.");
            string innerText1 = elementsByTagName2[0].InnerText;
            XmlNodeList elementsByTagName3 = ((XmlElement)elementsByTagName1[0]).GetElementsByTagName("ReportText", this.ebicsNameSpace);
            if (elementsByTagName3 == null || elementsByTagName3.Count != 1)
                throw new Exception("Node <ReportText> (in <header>) not found.");
            string innerText2 = elementsByTagName3[0].InnerText;
            XmlNodeList elementsByTagName4 = this.responseDoc.GetElementsByTagName("body", this.ebicsNameSpace);
            if (elementsByTagName4 == null || elementsByTagName4.Count != 1)
                throw new Exception("Node <body>) not found.");
            XmlElement xmlElement1 = (XmlElement)elementsByTagName4[0];
            XmlNodeList elementsByTagName5 = xmlElement1.GetElementsByTagName("ReturnCode", this.ebicsNameSpace);
            if (elementsByTagName5 == null || elementsByTagName5.Count != 1)
                throw new Exception("Node <ReturnCode> (in <body>) not found.");
            string innerText3 = elementsByTagName5[0].InnerText;
            XmlNodeList elementsByTagName6 = xmlElement1.GetElementsByTagName("TransactionKey", this.ebicsNameSpace);
            if (elementsByTagName6 == null || elementsByTagName6.Count != 1)
                throw new Exception("Node <TransactionKey> not found.");
            byte[] num = Convert.FromBase64String(elementsByTagName6[0].InnerText);
            XmlNodeList elementsByTagName7 = xmlElement1.GetElementsByTagName("EncryptionPubKeyDigest", this.ebicsNameSpace);
            if (elementsByTagName7 == null || elementsByTagName7.Count != 1)
                throw new Exception("Node <EncryptionPubKeyDigest> not found.");
            XmlElement xmlElement2 = (XmlElement)elementsByTagName7[0];
            string innerText4 = xmlElement2.InnerText;
            string attribute1 = xmlElement2.GetAttribute("Algorithm");
            string attribute2 = xmlElement2.GetAttribute("Version");
            // Only version E002 is accepted, in any letter case. The algorithm must match
            // EbicsDigestMethod, also without regard to case.
            if (attribute2.ToUpper() != "E002")
                throw new Exception(string.Format("Invalid Digest Version (received: {0}, expected: {1}", (object)attribute2, (object)"E002"));
            if (attribute1.ToLower() != this.EbicsDigestMethod.ToLower())
                throw new Exception(string.Format("Invalid Digest Algorithm (received: {0}, expected: {1}", (object)attribute1, (object)this.EbicsDigestMethod));
            string modulusString = this.configUser.keysHiaCryp.GetModulusString(false);
            string exponentString = this.configUser.keysHiaCryp.GetExponentString(false);
            // The digest is recomputed from the user's own encryption public key, the same key
            // whose private half decrypts the transaction key below.
            string str = this.CreateHash(exponentString, modulusString);
            // This runs before the private key is used. A mismatch means the reply was not
            // encrypted for the key this client holds, so nothing is decrypted.
            if (innerText4 != str)
                throw new Exception("Invalid EncryptionPubKeyDigest");
            bool fDOAEP = false;
            // ExportParameters(true) includes the private RSA parts, which are needed to decrypt
            // the transaction key.
            RSAParameters parameters = this.configUser.keysHiaCryp.RsaKeys.ExportParameters(true);
            RijndaelManaged rijndaelManaged = new RijndaelManaged();
            // The IV must be 16 bytes, one AES block. The array is used as created.
            byte[] numArray = new byte[16];
            rijndaelManaged.IV = numArray;
            rijndaelManaged.Key = this.RsaDecrypt(num, parameters, fDOAEP);
            XmlNodeList elementsByTagName8 = xmlElement1.GetElementsByTagName("OrderData", this.ebicsNameSpace);
            if (elementsByTagName8 == null || elementsByTagName8.Count != 1)
                throw new Exception("Node <OrderData> not found.");
            string innerText5 = elementsByTagName8[0].InnerText;
            // The decrypted bytes are zlib data, so they are inflated only after decryption.
            string str1 = Ionic.Zlib.ZlibStream.UncompressString(this.DecryptToBytesAes(Convert.FromBase64String(innerText5), rijndaelManaged.Key, rijndaelManaged.IV));
            // This is stored before the import, so the fragment is still readable if the import
            // throws.
            this.theXmlFragment = str1;
            // This is a string comparison. For example, "H004" sorts before "H005" and takes the
            // raw key path, while "H005" and later take the certificate path.
            if (this.ebicsVersion.CompareTo("H005") < 0)
                this.ParseAndImportBankKeys(str1);
            else
                this.ParseAndImportBankCertificates(str1);
            return 0;
        }

        /// <summary>
        /// Used for versions before H005. The fragment carries the bare RSA modulus and exponent
        /// for authentication and encryption, and no certificates.
        /// </summary>
        private void ParseAndImportBankKeys(string xmlFragment)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xmlFragment);
            // GetElementsByTagName searches at any depth. Only the first match is used.
            XmlNodeList elementsByTagName1 = xmlDocument.GetElementsByTagName("AuthenticationPubKeyInfo", this.ebicsNameSpace);
            if (elementsByTagName1.Count <= 0)
                throw new Exception("Node <AuthenticationPubKeyInfo> not found.");
            XmlElement xmlElement1 = (XmlElement)elementsByTagName1[0];
            XmlNodeList elementsByTagName2 = xmlDocument.GetElementsByTagName("EncryptionPubKeyInfo", this.ebicsNameSpace);
            if (elementsByTagName2.Count <= 0)
                throw new Exception("Node <EncryptionPubKeyInfo> not found.");
            XmlElement xmlElement2 = (XmlElement)elementsByTagName2[0];
            // A new row stays detached until AddDataTablePartnerKeysRow. Returning early therefore
            // leaves the table unchanged.
            DataSetClientConfig.DataTablePartnerKeysRow tablePartnerKeysRow = this.configUser.dataSetClientConfig.DataTablePartnerKeys.NewDataTablePartnerKeysRow();
            XmlNodeList elementsByTagName3 = xmlDocument.GetElementsByTagName("HostID", this.ebicsNameSpace);
            if (elementsByTagName3.Count <= 0)
                throw new Exception("Node <HostID> not found.");
            tablePartnerKeysRow.HostID = elementsByTagName3[0].InnerText;
            // Modulus and Exponent sit in the XML-DSig namespace, not in the EBICS namespace.
            XmlNodeList elementsByTagName4 = xmlElement1.GetElementsByTagName("Modulus", "http://www.w3.org/2000/09/xmldsig#");
            if (elementsByTagName4.Count <= 0)
                throw new Exception("Node <AuthenticationPubKeyInfo/Modulus> not found.");
            tablePartnerKeysRow.ModulusAuthB64 = elementsByTagName4[0].InnerText;
            XmlNodeList elementsByTagName5 = xmlElement1.GetElementsByTagName("Exponent", "http://www.w3.org/2000/09/xmldsig#");
            if (elementsByTagName5.Count <= 0)
                throw new Exception("Node <AuthenticationPubKeyInfo/Exponent> not found.");
            tablePartnerKeysRow.ExponentAuthB64 = elementsByTagName5[0].InnerText;
            XmlNodeList elementsByTagName6 = xmlElement1.GetElementsByTagName("AuthenticationVersion", this.ebicsNameSpace);
            if (elementsByTagName6.Count <= 0)
                throw new Exception("Node <AuthenticationVersion> not found.");
            tablePartnerKeysRow.VersionAuth = elementsByTagName6[0].InnerText;
            XmlNodeList elementsByTagName7 = xmlElement2.GetElementsByTagName("Modulus", "http://www.w3.org/2000/09/xmldsig#");
            if (elementsByTagName7.Count <= 0)
                throw new Exception("Node <EncryptionPubKeyInfo/Modulus> not found.");
            tablePartnerKeysRow.ModulusCryptB64 = elementsByTagName7[0].InnerText;
            XmlNodeList elementsByTagName8 = xmlElement2.GetElementsByTagName("Exponent", "http://www.w3.org/2000/09/xmldsig#");
            if (elementsByTagName8.Count <= 0)
                throw new Exception("Node <EncryptionPubKeyInfo/Exponent> not found.");
            tablePartnerKeysRow.ExponentCryptB64 = elementsByTagName8[0].InnerText;
            XmlNodeList elementsByTagName9 = xmlElement2.GetElementsByTagName("EncryptionVersion", this.ebicsNameSpace);
            if (elementsByTagName9.Count <= 0)
                throw new Exception("Node <EncryptionPubKeyInfo> not found.");
            tablePartnerKeysRow.VersionCrypt = elementsByTagName9[0].InnerText;
            // Keys arrive unaccepted and with no acceptance time. They wait for the user's
            // explicit acceptance.
            tablePartnerKeysRow.Accepted = false;
            tablePartnerKeysRow.TsReceived = DateTime.Now;
            tablePartnerKeysRow.SetTsAccesptedNull();
            // A duplicate is a row with the same HostID, authentication version and encryption
            // version.
            DataSetClientConfig.DataTablePartnerKeysRow[] array = this.configUser.dataSetClientConfig.DataTablePartnerKeys.Where<DataSetClientConfig.DataTablePartnerKeysRow>((Func<DataSetClientConfig.DataTablePartnerKeysRow, bool>)(k => k.HostID == tablePartnerKeysRow.HostID && k.VersionAuth == tablePartnerKeysRow.VersionAuth && k.VersionCrypt == tablePartnerKeysRow.VersionCrypt)).ToArray<DataSetClientConfig.DataTablePartnerKeysRow>();
            if (((IEnumerable<DataSetClientConfig.DataTablePartnerKeysRow>)array).Count<DataSetClientConfig.DataTablePartnerKeysRow>() > 0)
            {
                // If the user answers No, the method returns and nothing is deleted, added or
                // saved.
                if (DialogResult.Yes != MessageBox.Show(string.Format("Public Keys of '{0}' already exists.\r\n\r\nOverwrite the existring keys?", (object)tablePartnerKeysRow.HostID), "Existring Public Keys", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    return;
                // Linked certificate rows are deleted before their owner row, and only for the
                // first match. Ids are compared after trimming.
                if (!array[0].IsSelfSignedCertAuthIdNull())
                    this.configUser.dataSetClientConfig.DataTableSelfSignedCerts.Where<DataSetClientConfig.DataTableSelfSignedCertsRow>((Func<DataSetClientConfig.DataTableSelfSignedCertsRow, bool>)(cert => cert.Id.Trim() == array[0].SelfSignedCertAuthId.Trim())).FirstOrDefault<DataSetClientConfig.DataTableSelfSignedCertsRow>()?.Delete();
                if (!array[0].IsSelfSignedCertCryptIdNull())
                    this.configUser.dataSetClientConfig.DataTableSelfSignedCerts.Where<DataSetClientConfig.DataTableSelfSignedCertsRow>((Func<DataSetClientConfig.DataTableSelfSignedCertsRow, bool>)(cert => cert.Id.Trim() == array[0].SelfSignedCertCryptId.Trim())).FirstOrDefault<DataSetClientConfig.DataTableSelfSignedCertsRow>()?.Delete();
                array[0].Delete();
            }
            // This path has no certificates, so both certificate links stay null.
            tablePartnerKeysRow.SetSelfSignedCertAuthIdNull();
            tablePartnerKeysRow.SetSelfSignedCertCryptIdNull();
            this.configUser.dataSetClientConfig.DataTablePartnerKeys.AddDataTablePartnerKeysRow(tablePartnerKeysRow);
            // One save persists the deletions and the new row together.
            this.configUser.SaveConfigData();
        }

        /// <summary>
        /// Used for H005 and later. The keys are taken from X.509 certificates, and each
        /// certificate is also stored in DataTableSelfSignedCerts.
        /// </summary>
        private void ParseAndImportBankCertificates(string xmlFragment)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xmlFragment);
            XmlNodeList elementsByTagName1 = xmlDocument.GetElementsByTagName("AuthenticationPubKeyInfo", this.ebicsNameSpace);
            if (elementsByTagName1.Count <= 0)
                throw new Exception("Node <AuthenticationPubKeyInfo> not found.");
            XmlElement baseNode1 = (XmlElement)elementsByTagName1[0];
            XmlNodeList elementsByTagName2 = xmlDocument.GetElementsByTagName("EncryptionPubKeyInfo", this.ebicsNameSpace);
            if (elementsByTagName2.Count <= 0)
                throw new Exception("Node <EncryptionPubKeyInfo> not found.");
            XmlElement baseNode2 = (XmlElement)elementsByTagName2[0];
            DataSetClientConfig.DataTablePartnerKeysRow tablePartnerKeysRow = this.configUser.dataSetClientConfig.DataTablePartnerKeys.NewDataTablePartnerKeysRow();
            XmlNodeList elementsByTagName3 = xmlDocument.GetElementsByTagName("HostID", this.ebicsNameSpace);
            if (elementsByTagName3.Count <= 0)
                throw new Exception("Node <HostID> not found.");
            tablePartnerKeysRow.HostID = elementsByTagName3[0].InnerText;
            X509DataDto x509DataDto1 = ClassResponseTypeHpbData.ParseX509Data(baseNode1, "AuthenticationPubKeyInfo");
            tablePartnerKeysRow.ModulusAuthB64 = x509DataDto1.RsaModulusB64;
            tablePartnerKeysRow.ExponentAuthB64 = x509DataDto1.RsaExponentB64;
            XmlNodeList elementsByTagName4 = baseNode1.GetElementsByTagName("AuthenticationVersion", this.ebicsNameSpace);
            if (elementsByTagName4.Count <= 0)
                throw new Exception("Node <AuthenticationVersion> not found.");
            tablePartnerKeysRow.VersionAuth = elementsByTagName4[0].InnerText;
            X509DataDto x509DataDto2 = ClassResponseTypeHpbData.ParseX509Data(baseNode2, "EncryptionPubKeyInfo");
            tablePartnerKeysRow.ModulusCryptB64 = x509DataDto2.RsaModulusB64;
            tablePartnerKeysRow.ExponentCryptB64 = x509DataDto2.RsaExponentB64;
            XmlNodeList elementsByTagName5 = baseNode2.GetElementsByTagName("EncryptionVersion", this.ebicsNameSpace);
            if (elementsByTagName5.Count <= 0)
                throw new Exception("Node <EncryptionPubKeyInfo> not found.");
            tablePartnerKeysRow.VersionCrypt = elementsByTagName5[0].InnerText;
            tablePartnerKeysRow.Accepted = false;
            tablePartnerKeysRow.TsReceived = DateTime.Now;
            tablePartnerKeysRow.SetTsAccesptedNull();
            DataSetClientConfig.DataTablePartnerKeysRow[] array = this.configUser.dataSetClientConfig.DataTablePartnerKeys.Where<DataSetClientConfig.DataTablePartnerKeysRow>((Func<DataSetClientConfig.DataTablePartnerKeysRow, bool>)(k => k.HostID == tablePartnerKeysRow.HostID && k.VersionAuth == tablePartnerKeysRow.VersionAuth && k.VersionCrypt == tablePartnerKeysRow.VersionCrypt)).ToArray<DataSetClientConfig.DataTablePartnerKeysRow>();
            if (((IEnumerable<DataSetClientConfig.DataTablePartnerKeysRow>)array).Count<DataSetClientConfig.DataTablePartnerKeysRow>() > 0)
            {
                if (DialogResult.Yes != MessageBox.Show(string.Format("Public Keys of '{0}' already exists.\r\n\r\nOverwrite the existring keys?", (object)tablePartnerKeysRow.HostID), "Existring Public Keys", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    return;
                if (!array[0].IsSelfSignedCertAuthIdNull())
                    this.configUser.dataSetClientConfig.DataTableSelfSignedCerts.Where<DataSetClientConfig.DataTableSelfSignedCertsRow>((Func<DataSetClientConfig.DataTableSelfSignedCertsRow, bool>)(cert => cert.Id.Trim() == array[0].SelfSignedCertAuthId.Trim())).FirstOrDefault<DataSetClientConfig.DataTableSelfSignedCertsRow>()?.Delete();
                if (!array[0].IsSelfSignedCertCryptIdNull())
                    this.configUser.dataSetClientConfig.DataTableSelfSignedCerts.Where<DataSetClientConfig.DataTableSelfSignedCertsRow>((Func<DataSetClientConfig.DataTableSelfSignedCertsRow, bool>)(cert => cert.Id.Trim() == array[0].SelfSignedCertCryptId.Trim())).FirstOrDefault<DataSetClientConfig.DataTableSelfSignedCertsRow>()?.Delete();
                array[0].Delete();
            }
            // Certificate rows are created only after the overwrite prompt, so answering No leaves
            // no unlinked certificate rows.
            tablePartnerKeysRow.SelfSignedCertAuthId = this.CreateSelfSignedCertEntry(x509DataDto1);
            tablePartnerKeysRow.SelfSignedCertCryptId = this.CreateSelfSignedCertEntry(x509DataDto2);
            this.configUser.dataSetClientConfig.DataTablePartnerKeys.AddDataTablePartnerKeysRow(tablePartnerKeysRow);
            this.configUser.SaveConfigData();
        }

        /// <summary>
        /// Adds a certificate row to the table without saving it. The caller's SaveConfigData
        /// persists it. Returns the new GUID id, which the partner-key row stores as its link.
        /// </summary>
        private string CreateSelfSignedCertEntry(X509DataDto x509Data)
        {
            DataSetClientConfig.DataTableSelfSignedCertsRow tableSelfSignedCertsRow = this.configUser.dataSetClientConfig.DataTableSelfSignedCerts.NewDataTableSelfSignedCertsRow();
            tableSelfSignedCertsRow.Id = Guid.NewGuid().ToString();
            tableSelfSignedCertsRow.Hash_B64 = x509Data.RawHashB64;
            tableSelfSignedCertsRow.CertDER_B64 = x509Data.CertDerB64;
            tableSelfSignedCertsRow.NotBefore = x509Data.NotBefore;
            tableSelfSignedCertsRow.NotAfter = x509Data.NotAfter;
            // Only the public certificate is held, so the PKCS#12 fields stay empty.
            tableSelfSignedCertsRow.Pkcs12_B64 = string.Empty;
            tableSelfSignedCertsRow.Pkcs12_Pwd = string.Empty;
            tableSelfSignedCertsRow.Version = 1;
            this.configUser.dataSetClientConfig.DataTableSelfSignedCerts.AddDataTableSelfSignedCertsRow(tableSelfSignedCertsRow);
            return tableSelfSignedCertsRow.Id;
        }

        /// <summary>
        /// Only X509Certificate is required. IssuerSerial, SKI, SubjectName and CRL become null
        /// when they are absent. Only the first X509Data element under baseNode is read.
        /// </summary>
        private static X509DataDto ParseX509Data(XmlElement baseNode, string baseNodeName)
        {
            XmlNodeList elementsByTagName1 = baseNode.GetElementsByTagName("X509Data", "http://www.w3.org/2000/09/xmldsig#");
            if (elementsByTagName1.Count <= 0)
                throw new Exception("Node <" + baseNodeName + "/X509Data> not found.");
            XmlElement xmlElement = elementsByTagName1[0] as XmlElement;
            XmlNodeList elementsByTagName2 = xmlElement.GetElementsByTagName("X509IssuerSerial", "http://www.w3.org/2000/09/xmldsig#");
            XmlElement baseNode2 = elementsByTagName2.Count > 0 ? elementsByTagName2[0] as XmlElement : (XmlElement)null;
            X509DataDto x509DataDto = new X509DataDto();
            if (baseNode2 != null)
            {
                XmlNodeList elementsByTagName3 = baseNode2.GetElementsByTagName("X509IssuerName", "http://www.w3.org/2000/09/xmldsig#");
                x509DataDto.IssuerName = elementsByTagName3.Count <= 0 ? (string)null : elementsByTagName3[0].InnerText;
                XmlNodeList elementsByTagName4 = baseNode2.GetElementsByTagName("X509SerialNumber", "http://www.w3.org/2000/09/xmldsig#");
                x509DataDto.SerialNumberDec = elementsByTagName4.Count <= 0 ? (string)null : elementsByTagName4[0].InnerText;
            }
            else
            {
                x509DataDto.IssuerName = (string)null;
                x509DataDto.SerialNumberDec = (string)null;
            }
            XmlNodeList elementsByTagName5 = xmlElement.GetElementsByTagName("X509SKI", "http://www.w3.org/2000/09/xmldsig#");
            x509DataDto.SKI = elementsByTagName5.Count <= 0 ? (string)null : elementsByTagName5[0].InnerText;
            XmlNodeList elementsByTagName6 = xmlElement.GetElementsByTagName("X509SubjectName", "http://www.w3.org/2000/09/xmldsig#");
            x509DataDto.Subject = elementsByTagName6.Count <= 0 ? (string)null : elementsByTagName6[0].InnerText;
            XmlNodeList elementsByTagName7 = xmlElement.GetElementsByTagName("X509Certificate", "http://www.w3.org/2000/09/xmldsig#");
            if (elementsByTagName7.Count <= 0)
                throw new Exception("Node <" + baseNodeName + "/X509Data/X509Certificate> not found.");
            x509DataDto.CertRawDataB64 = elementsByTagName7[0].InnerText;
            XmlNodeList elementsByTagName8 = xmlElement.GetElementsByTagName("X509CRL", "http://www.w3.org/2000/09/xmldsig#");
            x509DataDto.CRL = elementsByTagName8.Count <= 0 ? (string)null : elementsByTagName8[0].InnerText;
            // Fills in the key, validity, PEM and hash fields from the certificate bytes.
            ClassResponseTypeHpbData.ExportRsaKeys(ref x509DataDto);
            return x509DataDto;
        }

        /// <summary>
        /// Derives all stored key material from the certificate itself, not from separate XML
        /// elements.
        /// </summary>
        private static void ExportRsaKeys(ref X509DataDto x509Data)
        {
            X509Certificate2 certificate2 = new X509Certificate2(Convert.FromBase64String(x509Data.CertRawDataB64));
            // Re-encoding RawData replaces the received Base64, including any line breaks, with
            // one continuous string.
            x509Data.CertRawDataB64 = Convert.ToBase64String(certificate2.RawData);
            // A certificate whose key is not RSA fails on this cast.
            RSAParameters parameters = ((RSACryptoServiceProvider)certificate2.PublicKey.Key).ExportParameters(false);
            x509Data.RsaModulusB64 = Convert.ToBase64String(parameters.Modulus);
            x509Data.RsaExponentB64 = Convert.ToBase64String(parameters.Exponent);
            x509Data.CertDerB64 = ClassResponseTypeHpbData.ExportDER2String(certificate2, true);
            x509Data.NotBefore = certificate2.NotBefore;
            x509Data.NotAfter = certificate2.NotAfter;
            byte[] hash;
            using (SHA256 shA256 = new SHA256Managed())
            {
                // The SHA-256 is computed over the DER bytes. The 32-byte hash becomes 44 Base64
                // characters.
                hash = shA256.ComputeHash(certificate2.RawData);
                shA256.Clear();
            }
            x509Data.RawHashB64 = Convert.ToBase64String(hash);
        }

        /// <summary>
        /// Builds PEM text from the DER bytes, with line breaks every 76 characters.
        /// </summary>
        private static string ExportDER2String(X509Certificate2 cert, bool createB64)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("-----BEGIN CERTIFICATE-----");
            sb.AppendLine(Convert.ToBase64String(cert.RawData, Base64FormattingOptions.InsertLineBreaks));
            sb.AppendLine("-----END CERTIFICATE-----");
            // With createB64 set, the whole PEM text, including the BEGIN and END lines, is
            // Base64-encoded again as UTF-8. CertDER_B64 therefore holds encoded PEM, not DER.
            return createB64 ? ClassResponseTypeHpbData.Base64Encode(sb.ToString()) : sb.ToString();
        }

        private static string Base64Encode(string plainText) => Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText));
    }
}
