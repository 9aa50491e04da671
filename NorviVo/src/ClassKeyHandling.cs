/*
 * Generates or loads RSA key pairs and writes their public halves into XML order data documents:
 * signature key order data, combined authentication and encryption key order data, and a three-key
 * HCS document. Each instance holds one current key in RsaKeys. The create and load methods
 * replace that key, the export methods read it, and several builders swap it partway through by
 * loading private-key files through ClassCertificate1. Every builder writes to a StringBuilder
 * through XmlWriter with hand-placed CR LF and tab whitespace, then relabels the UTF-16
 * declaration as UTF-8. The HCS builders also strip that whitespace and return Base64. Small
 * helpers turn key bytes into hex text and parse hex text back into bytes.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using System.Xml;

using System.Web;


namespace NorviVo
{
    class ClassKeyHandling
    {
        /// <summary>
        /// Current key pair, shared by all methods of the instance. It stays null until
        /// CreateRsaKeys or LoadKeyFromBlob assigns it, and the export methods and most builders
        /// throw a plain Exception while it is null.
        /// </summary>
        public RSACryptoServiceProvider RsaKeys;
        /// <summary>
        /// Self-signed certificate matching RsaKeys. Within this class only the two-argument
        /// CreateRsaKeys assigns it, and CreateXmlHcsH005 reads it from each key object passed in.
        /// </summary>
        public X509Certificate2 cert4Hcs;
        /// <summary>
        /// Modulus length in bits for keys generated here; keys imported from a blob keep whatever
        /// size the blob carries.
        /// </summary>
        private readonly int keySize = 2048;
        /// <summary>
        /// Default namespace of the older signature key documents.
        /// </summary>
        private readonly string eSigS001 = "http://www.ebics.org/S001";
        /// <summary>
        /// Namespace used by the H005 signature document and as the esig prefix in
        /// CreateXmlHcsH005.
        /// </summary>
        private readonly string eSigS002 = "http://www.ebics.org/S002";
        /// <summary>
        /// XML Signature namespace for the RSAKeyValue, Modulus and Exponent elements.
        /// </summary>
        private readonly string xmlnsDs = "http://www.w3.org/2000/09/xmldsig#";

        #region RSA Keys
        /// <summary>
        /// Generates a fresh key pair of keySize bits and leaves cert4Hcs untouched, so a key made
        /// here has no matching certificate for CreateXmlHcsH005.
        /// </summary>
        public void CreateRsaKeys()
        {
            RsaKeys = new RSACryptoServiceProvider(this.keySize);
             
        }
        /// <summary>
        /// Generates a key pair plus a self-signed certificate for it, with subject and issuer set
        /// to the same name. The name comes from the trimmed, upper-cased IDs: partner " ab1 " and
        /// user "x" give "CN=AB1_X;C=CH". A null ID throws NullReferenceException at Trim before
        /// any certificate is built.
        /// </summary>
        public void CreateRsaKeys(string partnerId, string userId)
        {
            RsaKeys = new RSACryptoServiceProvider(this.keySize);
            string name = "CN=" + partnerId.Trim().ToUpper() + "_" + userId.Trim().ToUpper() + ";C=CH";
            DateTime startdate = new DateTime(2021, 01, 01);
            DateTime enddate = new DateTime(9999, 12, 31);
            // The new key pair becomes the certificate's subject key. KeyStrength is a literal, so
            // changing keySize does not change it.
            cert4Hcs = new X509Certificate2Builder
            {
                SubjectName = name,
                IssuerName = name,
                SubjectPrivateKey = RsaKeys,
                NotBefore = startdate,
                NotAfter = enddate,
                KeyStrength = 2048,
                Intermediate = false,
                UseBaseContraints = false,
                SetKeyUsage = true
            }.Build();
        }
        /// <summary>
        /// Exports the whole key pair, private part included, as a CSP blob. To read it back with
        /// LoadKeyFromBlob, convert it to Base64 first.
        /// </summary>
        public byte[] GetKeyBlob()
        {
            if (RsaKeys == null)
            {
                throw new Exception("No RSA key loaded.");
            }
	        return RsaKeys.ExportCspBlob(true);
        }
        
        /// <summary>
        /// Replaces RsaKeys with a key imported from a Base64 CSP blob, such as the Base64 form of
        /// GetKeyBlob output. RsaKeys is reassigned before the string is decoded. If the Base64 is
        /// invalid, Convert throws FormatException and the previous key is already gone.
        /// </summary>
        public void LoadKeyFromBlob(string base64String)
        {
	        RsaKeys = new RSACryptoServiceProvider();
	        RsaKeys.ImportCspBlob(System.Convert.FromBase64String(base64String));
        }

        /// <summary>
        /// Returns the public modulus and exponent as big-endian bytes from RSAParameters. Only the
        /// modulus gets an extra leading byte, and it is added on every call whatever the top byte
        /// is.
        /// </summary>
        public void GetPubKeyParameter(out byte[] modulus, out byte[] exponent)
        {
            if (RsaKeys == null)
            {
                throw new Exception("No RSA key loaded.");
            }
	        RSAParameters rsaParams = RsaKeys.ExportParameters(false);
            // prepend a zero byte so the modulus is read as unsigned
            byte[] extraByteArray = new byte[1];
            // For a 2048-bit key the 256-byte modulus becomes 257 bytes, which WriteBase64 later
            // renders as 344 characters.
            modulus = System.Linq.Enumerable.ToArray<byte>(System.Linq.Enumerable.Concat<byte>(extraByteArray, rsaParams.Modulus));
	
            exponent = rsaParams.Exponent;
        }

        #endregion

        #region xml key stuff
        /// <summary>
        /// Builds signature key order data in the S001 namespace: certificate info from
        /// pubCertificate, then the public key read from privateKeyFile. The null check requires
        /// some key to be loaded beforehand. The key actually written is the one loaded from the
        /// file, and it stays in RsaKeys after return.
        /// </summary>
        internal void CreateXmlSigVersionA005_SnailEaterType(string partnerId, string userId,
                                                    ClassCertificate1 pubCertificate, string privateKeyFile,
                                                    string privateKeyFilePwd, out string signaturePubKeyOrderData)
        {
            if (RsaKeys == null)
            {
                throw new Exception("No RSA key loaded.");
            }

            signaturePubKeyOrderData = string.Empty;

            byte[] modulusArray;
            byte[] exponentArray;

            // Indentation stays off, so all layout comes from the explicit WriteWhitespace calls.
            // Replace makes every newline the writer emits come out as CR LF.
            XmlWriterSettings writerSettings = new XmlWriterSettings();
            writerSettings.NewLineChars = "\r\n";
            writerSettings.NewLineHandling = NewLineHandling.Replace;

            StringBuilder sb = new StringBuilder();
            // A StringBuilder target makes the writer declare utf-16, which the last step
            // rewrites.
            XmlWriter xml = XmlWriter.Create(sb, writerSettings);
            xml.WriteStartDocument();

            xml.WriteWhitespace("\r\n");
            // Children written without a namespace argument land in this S001 default namespace.
            xml.WriteStartElement("SignaturePubKeyOrderData", eSigS001);
            xml.WriteWhitespace("\r\n\t");
            xml.WriteStartElement("SignaturePubKeyInfo");
            xml.WriteWhitespace("\r\n\t\t");
            // The open writer is handed to pubCertificate, which writes its fragment here, between
            // SignaturePubKeyInfo and PubKeyValue.
            pubCertificate.GetCertificateInfo(ref xml);
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteStartElement("PubKeyValue");
            xml.WriteWhitespace("\r\n\t\t\t");
            // The ds prefix is declared on RSAKeyValue itself, so the Modulus and Exponent
            // children reuse it.
            xml.WriteStartElement("ds", "RSAKeyValue", xmlnsDs);
            xml.WriteWhitespace("\r\n\t\t\t\t");
            xml.WriteStartElement("ds", "Modulus", xmlnsDs);

            // The key file is opened only after the Modulus element is open. Its password is set
            // before the key string is read, and loading that string replaces RsaKeys just before
            // the public values are taken from it.
            ClassCertificate1 newAuthCertificate = new ClassCertificate1(privateKeyFile);
            newAuthCertificate.SetPassword(privateKeyFilePwd);
            this.LoadKeyFromBlob(newAuthCertificate.GetBazoogaString());

            this.GetPubKeyParameter(out modulusArray, out exponentArray);
            xml.WriteBase64(modulusArray, 0, modulusArray.Length);
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t\t\t");
            xml.WriteStartElement("ds", "Exponent", xmlnsDs);
            xml.WriteBase64(exponentArray, 0, exponentArray.Length);
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t\t");
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t");
            // Current time converted to UTC and written in round-trip format ("o"), so the value
            // ends with Z and has seven fractional second digits.
            xml.WriteElementString("TimeStamp", DateTime.Now.ToUniversalTime().ToString("o"));
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteEndElement(); // Ende PubKeyValue
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteElementString("SignatureVersion", "A005"); // // NEW for MY14
            xml.WriteWhitespace("\r\n\t");
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t");
            xml.WriteElementString("PartnerID", partnerId);
            xml.WriteWhitespace("\r\n\t");
            xml.WriteElementString("UserID", userId);
            xml.WriteWhitespace("\r\n");
            xml.WriteEndElement();
            xml.WriteEndDocument();
            xml.Close();

            // Only the quoted encoding name in the declaration changes. The result is still a .NET
            // string, so the declared utf-8 holds only once the caller encodes it as UTF-8.
            signaturePubKeyOrderData = sb.ToString().Replace("\"utf-16\"", "\"utf-8\"");
        }
        /// <summary>
        /// Same document as the certificate variant above, minus the certificate info. The public
        /// key comes from the key already in RsaKeys, and no instance state changes.
        /// </summary>
        public void CreateXmlSigVersionA005_H004(string partnerId, string userId, out string signaturePubKeyOrderData)
        {
            if (RsaKeys == null)
            {
                throw new Exception("No RSA key loaded.");
            }

            byte[] modulusArray;
            byte[] exponentArray;

            XmlWriterSettings writerSettings = new XmlWriterSettings();
            writerSettings.NewLineChars = "\r\n";
            writerSettings.NewLineHandling = NewLineHandling.Replace;

            StringBuilder sb = new StringBuilder();
            XmlWriter xml = XmlWriter.Create(sb, writerSettings);
            xml.WriteStartDocument();

            xml.WriteWhitespace("\r\n");
            xml.WriteStartElement("SignaturePubKeyOrderData", eSigS001);
            xml.WriteWhitespace("\r\n\t");
            xml.WriteStartElement("SignaturePubKeyInfo");
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteStartElement("PubKeyValue");
            xml.WriteWhitespace("\r\n\t\t\t");
            xml.WriteStartElement("ds", "RSAKeyValue", xmlnsDs);
            xml.WriteWhitespace("\r\n\t\t\t\t");
            xml.WriteStartElement("ds", "Modulus", xmlnsDs);

            this.GetPubKeyParameter(out modulusArray, out exponentArray);
            xml.WriteBase64(modulusArray, 0, modulusArray.Length);
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t\t\t");
            xml.WriteStartElement("ds", "Exponent", xmlnsDs);
            xml.WriteBase64(exponentArray, 0, exponentArray.Length);
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t\t");
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteElementString("TimeStamp", DateTime.Now.ToUniversalTime().ToString("o"));
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteEndElement(); // Ende PubKeyValue
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteElementString("SignatureVersion", "A005"); // // NEW for MY14
            xml.WriteWhitespace("\r\n\t");
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t");
            xml.WriteElementString("PartnerID", partnerId);
            xml.WriteWhitespace("\r\n\t");
            xml.WriteElementString("UserID", userId);
            xml.WriteWhitespace("\r\n");
            xml.WriteEndElement();
            xml.WriteEndDocument();
            xml.Close();

            signaturePubKeyOrderData = sb.ToString().Replace("\"utf-16\"", "\"utf-8\"");
        }

        /// <summary>
        /// Builds signature key order data in the S002 namespace, where the key is carried only by
        /// pubCertificate's X.509 data; no modulus, exponent or timestamp is written. With a null
        /// pubCertificate, SignaturePubKeyInfo holds only SignatureVersion. signatureVersion is
        /// written unchecked, and the XML is returned rather than passed out.
        /// </summary>
        public string CreateXmlSignatureKey_H005(string partnerId, string userId, ClassCertificate1 pubCertificate, string signatureVersion)
        {
            if (RsaKeys == null)
            {
                throw new Exception("No RSA key loaded.");
            }

            XmlWriterSettings writerSettings = new XmlWriterSettings();
            writerSettings.NewLineChars = "\r\n";
            writerSettings.NewLineHandling = NewLineHandling.Replace;

            StringBuilder sb = new StringBuilder();
            XmlWriter xml = XmlWriter.Create(sb, writerSettings);
            xml.WriteStartDocument();

            xml.WriteWhitespace("\r\n");
            xml.WriteStartElement("SignaturePubKeyOrderData", eSigS002);
            xml.WriteWhitespace("\r\n\t");
            xml.WriteStartElement("SignaturePubKeyInfo");
            if(pubCertificate != null)
            { 
                xml.WriteWhitespace("\r\n\t\t");
                // The open writer is handed to pubCertificate to write its X.509 data directly
                // inside SignaturePubKeyInfo.
                pubCertificate.Get509DataNode4Ebics3(ref xml);
            }
            xml.WriteWhitespace("\r\n\t\t");
            
            xml.WriteElementString("SignatureVersion", signatureVersion); // NEW for MY18
            xml.WriteWhitespace("\r\n\t");
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t");
            xml.WriteElementString("PartnerID", partnerId);
            xml.WriteWhitespace("\r\n\t");
            xml.WriteElementString("UserID", userId);
            xml.WriteWhitespace("\r\n");
            xml.WriteEndElement();
            xml.WriteEndDocument();
            xml.Close();

            return sb.ToString().Replace("\"utf-16\"", "\"utf-8\"");
        }

        /// <summary>
        /// Builds HIA order data from four files. Each block gets certificate info from its public
        /// file, then the modulus and exponent of the key loaded from its private file. Both loads
        /// go through LoadKeyFromBlob, so order matters: each GetPubKeyParameter call reads
        /// whichever key was loaded last. After return, RsaKeys holds the encryption key. There is
        /// no null check, because the method loads its own keys.
        /// </summary>
        internal void CreateXmlKeyVersionXandE002(string partnerId, string userId,
                                                string certFilenameAuthPublic, string certFilenameAuthPrivate,
                                                string certPwdAuth, string certFilenameCryptPublic,
                                                string certFilenameCryptPrivate, string certPwdCrypt,
                                                string ebicsXmlns, out string pubKeyOrderData)
        {
            pubKeyOrderData = string.Empty;

            byte[] modulusArray;
            byte[] exponentArray;

            XmlWriterSettings writerSettings = new XmlWriterSettings();
            writerSettings.NewLineChars = "\r\n";
            writerSettings.NewLineHandling = NewLineHandling.Replace;

            StringBuilder sb = new StringBuilder();
            XmlWriter xml = XmlWriter.Create(sb, writerSettings);
            xml.WriteStartDocument();

            xml.WriteWhitespace("\r\n");
            // ebicsXmlns becomes the default namespace, so the unqualified children below belong
            // to it.
            xml.WriteStartElement("HIARequestOrderData", ebicsXmlns);
            xml.WriteWhitespace("\r\n\t");
            xml.WriteStartElement("AuthenticationPubKeyInfo");

            ClassCertificate1 newAuthCertificatePub = new ClassCertificate1(certFilenameAuthPublic);
            ClassCertificate1 newAuthCertificatePriv = new ClassCertificate1(certFilenameAuthPrivate);
            newAuthCertificatePriv.SetPassword(certPwdAuth);
            // Replaces RsaKeys with the authentication private key; its public values are read a
            // few steps below.
            this.LoadKeyFromBlob(newAuthCertificatePriv.GetBazoogaString());

            xml.WriteWhitespace("\r\n\t\t");
            newAuthCertificatePub.GetCertificateInfo(ref xml);
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteStartElement("PubKeyValue");
            xml.WriteWhitespace("\r\n\t\t\t");
            xml.WriteStartElement("ds", "RSAKeyValue", xmlnsDs);
            xml.WriteWhitespace("\r\n\t\t\t\t");
            xml.WriteStartElement("ds", "Modulus", xmlnsDs);

            // Reads the authentication key loaded above; this has to happen before the encryption
            // key is loaded.
            this.GetPubKeyParameter(out modulusArray, out exponentArray);
            xml.WriteBase64(modulusArray, 0, modulusArray.Length);
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t\t\t");
            xml.WriteStartElement("ds", "Exponent", xmlnsDs);
            xml.WriteBase64(exponentArray, 0, exponentArray.Length);
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t\t");
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteElementString("TimeStamp", DateTime.Now.ToUniversalTime().ToString("o"));
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteEndElement(); // Ende PubKeyValue
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteElementString("AuthenticationVersion", "X002"); // NEW for MY14
            xml.WriteWhitespace("\r\n\t");
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t");
            xml.WriteStartElement("EncryptionPubKeyInfo");

            ClassCertificate1 newCryptCertificatePub = new ClassCertificate1(certFilenameCryptPublic);
            ClassCertificate1 newCryptCertificatePriv = new ClassCertificate1(certFilenameCryptPrivate);
            newCryptCertificatePriv.SetPassword(certPwdCrypt);
            // Overwrites the authentication key in RsaKeys. Its values are already in the writer,
            // so only the encryption block depends on this key.
            this.LoadKeyFromBlob(newCryptCertificatePriv.GetBazoogaString());

            xml.WriteWhitespace("\r\n\t\t");
            newCryptCertificatePub.GetCertificateInfo(ref xml);
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteStartElement("PubKeyValue");
            xml.WriteWhitespace("\r\n\t\t\t");
            xml.WriteStartElement("ds", "RSAKeyValue", xmlnsDs);
            xml.WriteWhitespace("\r\n\t\t\t\t");
            xml.WriteStartElement("ds", "Modulus", xmlnsDs);

            this.GetPubKeyParameter(out modulusArray, out exponentArray);
            xml.WriteBase64(modulusArray, 0, modulusArray.Length);
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t\t\t");
            xml.WriteStartElement("ds", "Exponent", xmlnsDs);
            xml.WriteBase64(exponentArray, 0, exponentArray.Length);
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t\t");
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteElementString("TimeStamp", DateTime.Now.ToUniversalTime().ToString("o"));
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteEndElement(); // Ende PubKeyValue
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteElementString("EncryptionVersion", "E002"); // NEW for MY14
            xml.WriteWhitespace("\r\n\t");
            // Closes EncryptionPubKeyInfo; PartnerID and UserID follow as direct children of the
            // root.
            xml.WriteEndElement(); // Ende target = 4) EncryptionPubKeyInfo
            xml.WriteWhitespace("\r\n\t");
            xml.WriteElementString("PartnerID", partnerId);
            xml.WriteWhitespace("\r\n\t");
            xml.WriteElementString("UserID", userId);
            xml.WriteWhitespace("\r\n");
            xml.WriteEndElement();
            xml.WriteEndDocument();
            xml.Close();

            pubKeyOrderData = sb.ToString().Replace("\"utf-16\"", "\"utf-8\"");
        }

        /// <summary>
        /// Variant with one key pair and one certificate file. AuthenticationPubKeyInfo and
        /// EncryptionPubKeyInfo carry the same certificate info from pubKeysFile and the same
        /// modulus and exponent of the key from privateKeyFile. Only their timestamps are taken
        /// separately. The key is loaded before any XML is written and stays in RsaKeys afterwards.
        /// </summary>
        internal void CreateXmlKeyVersionXandE002(
            string partnerId, string userId,
            string pubKeysFile, string privateKeyFile, string privateKeyFilePwd,
            string ebicsXmlns, out string pubKeyOrderData)
        {
            byte[] modulusArray;
            byte[] exponentArray;

            ClassCertificate1 newCertificate = new ClassCertificate1(privateKeyFile);
            newCertificate.SetPassword(privateKeyFilePwd);
            this.LoadKeyFromBlob(newCertificate.GetBazoogaString());

            pubKeyOrderData = string.Empty;

            XmlWriterSettings writerSettings = new XmlWriterSettings();
            writerSettings.NewLineChars = "\r\n";
            writerSettings.NewLineHandling = NewLineHandling.Replace;

            StringBuilder sb = new StringBuilder();
            XmlWriter xml = XmlWriter.Create(sb, writerSettings);
            xml.WriteStartDocument();

            xml.WriteWhitespace("\r\n");
            xml.WriteStartElement("HIARequestOrderData", ebicsXmlns);
            xml.WriteWhitespace("\r\n\t");
            xml.WriteStartElement("AuthenticationPubKeyInfo");
            xml.WriteWhitespace("\r\n\t\t");
            // One ClassCertificate1 instance serves both blocks.
            ClassCertificate1 cert = new ClassCertificate1(pubKeysFile);
            cert.GetCertificateInfo(ref xml);
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteStartElement("PubKeyValue");
            xml.WriteWhitespace("\r\n\t\t\t");
            xml.WriteStartElement("ds", "RSAKeyValue", xmlnsDs);
            xml.WriteWhitespace("\r\n\t\t\t\t");
            xml.WriteStartElement("ds", "Modulus", xmlnsDs);

            this.GetPubKeyParameter(out modulusArray, out exponentArray);
            xml.WriteBase64(modulusArray, 0, modulusArray.Length);
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t\t\t");
            xml.WriteStartElement("ds", "Exponent", xmlnsDs);
            xml.WriteBase64(exponentArray, 0, exponentArray.Length);
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t\t");
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteElementString("TimeStamp", DateTime.Now.ToUniversalTime().ToString("o"));
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteEndElement(); // end PubKeyValue
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteElementString("AuthenticationVersion", "X002"); // NEW for MY18            
            xml.WriteWhitespace("\r\n\t");
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t");
            xml.WriteStartElement("EncryptionPubKeyInfo");
            xml.WriteWhitespace("\r\n\t\t");
            cert.GetCertificateInfo(ref xml);
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteStartElement("PubKeyValue");
            xml.WriteWhitespace("\r\n\t\t\t");
            xml.WriteStartElement("ds", "RSAKeyValue", xmlnsDs);
            xml.WriteWhitespace("\r\n\t\t\t\t");
            xml.WriteStartElement("ds", "Modulus", xmlnsDs);

            // RsaKeys has not changed since the authentication block, so these bytes match the
            // ones written there.
            this.GetPubKeyParameter(out modulusArray, out exponentArray);
            xml.WriteBase64(modulusArray, 0, modulusArray.Length);
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t\t\t");
            xml.WriteStartElement("ds", "Exponent", xmlnsDs);
            xml.WriteBase64(exponentArray, 0, exponentArray.Length);
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t\t");
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteElementString("TimeStamp", DateTime.Now.ToUniversalTime().ToString("o"));
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteEndElement(); // end PubKeyValue
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteElementString("EncryptionVersion", "E002"); // NEW for MY14
            xml.WriteWhitespace("\r\n\t");
            xml.WriteEndElement(); // end target = 4) EncryptionPubKeyInfo
            xml.WriteWhitespace("\r\n\t");
            xml.WriteElementString("PartnerID", partnerId);
            xml.WriteWhitespace("\r\n\t");
            xml.WriteElementString("UserID", userId);
            xml.WriteWhitespace("\r\n");
            xml.WriteEndElement();
            xml.WriteEndDocument();
            xml.Close();

            pubKeyOrderData = sb.ToString().Replace("\"utf-16\"", "\"utf-8\"");
        }

        /// <summary>
        /// Builds HIA order data from two in-memory keys, with no certificate info. The
        /// authentication block uses authKey and the encryption block uses this instance's RsaKeys.
        /// Only this instance is checked up front. An authKey without a key throws from its own
        /// GetPubKeyParameter, and a null authKey throws NullReferenceException. Neither key is
        /// modified.
        /// </summary>
        public void CreateXmlKeyVersionXandE002(ClassKeyHandling authKey, string partnerId, string userId, 
            string ebicsXmlns, out string pubKeyOrderData)
        {
            if (RsaKeys == null)
            {
                throw new Exception("No RSA key loaded.");
            }
            byte[] modulusArray;
            byte[] exponentArray;

            pubKeyOrderData = string.Empty;

            XmlWriterSettings writerSettings = new XmlWriterSettings();
            writerSettings.NewLineChars = "\r\n";
            writerSettings.NewLineHandling = NewLineHandling.Replace;

            StringBuilder sb = new StringBuilder();
            XmlWriter xml = XmlWriter.Create(sb, writerSettings);
            xml.WriteStartDocument();

            xml.WriteWhitespace("\r\n");
            xml.WriteStartElement("HIARequestOrderData", ebicsXmlns);
            xml.WriteWhitespace("\r\n\t");
            xml.WriteStartElement("AuthenticationPubKeyInfo");
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteStartElement("PubKeyValue");
            xml.WriteWhitespace("\r\n\t\t\t");
            xml.WriteStartElement("ds", "RSAKeyValue", xmlnsDs);
            xml.WriteWhitespace("\r\n\t\t\t\t");
            xml.WriteStartElement("ds", "Modulus", xmlnsDs);

            // Authentication values come from the other key object.
            authKey.GetPubKeyParameter(out modulusArray, out exponentArray);
            xml.WriteBase64(modulusArray, 0, modulusArray.Length);
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t\t\t");
            xml.WriteStartElement("ds", "Exponent", xmlnsDs);
            xml.WriteBase64(exponentArray, 0, exponentArray.Length);
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t\t");
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteElementString("TimeStamp", DateTime.Now.ToUniversalTime().ToString("o"));
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteEndElement(); // end PubKeyValue
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteElementString("AuthenticationVersion", "X002"); // NEW for MY18            
            xml.WriteWhitespace("\r\n\t");
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t");
            xml.WriteStartElement("EncryptionPubKeyInfo");
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteStartElement("PubKeyValue");
            xml.WriteWhitespace("\r\n\t\t\t");
            xml.WriteStartElement("ds", "RSAKeyValue", xmlnsDs);
            xml.WriteWhitespace("\r\n\t\t\t\t");
            xml.WriteStartElement("ds", "Modulus", xmlnsDs);

            // Encryption values come from this instance.
            this.GetPubKeyParameter(out modulusArray, out exponentArray);
            xml.WriteBase64(modulusArray, 0, modulusArray.Length);
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t\t\t");
            xml.WriteStartElement("ds", "Exponent", xmlnsDs);
            xml.WriteBase64(exponentArray, 0, exponentArray.Length);
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t\t");
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteElementString("TimeStamp", DateTime.Now.ToUniversalTime().ToString("o"));
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteEndElement(); // end PubKeyValue
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteElementString("EncryptionVersion", "E002"); // NEW for MY14
            xml.WriteWhitespace("\r\n\t");
            xml.WriteEndElement(); // end target = 4) EncryptionPubKeyInfo
            xml.WriteWhitespace("\r\n\t");
            xml.WriteElementString("PartnerID", partnerId);
            xml.WriteWhitespace("\r\n\t");
            xml.WriteElementString("UserID", userId);
            xml.WriteWhitespace("\r\n");
            xml.WriteEndElement();
            xml.WriteEndDocument();
            xml.Close();

            pubKeyOrderData = sb.ToString().Replace("\"utf-16\"", "\"utf-8\"");
        }

        /// <summary>
        /// Builds HIA order data in which each key appears only as its certificate's X.509 data. A
        /// null certificate leaves just the version element in its block. The method reads no
        /// instance state, so it works without a loaded key.
        /// </summary>
        internal string CreateXmlKeyVersionXandE002_H005(string partnerId, string userId,
                                                         ClassCertificate1 authCertificate, ClassCertificate1 cryptCertificate,
                                                         string ebicsXmlns)
        {
            XmlWriterSettings writerSettings = new XmlWriterSettings();
            writerSettings.NewLineChars = "\r\n";
            writerSettings.NewLineHandling = NewLineHandling.Replace;

            StringBuilder sb = new StringBuilder();
            XmlWriter xml = XmlWriter.Create(sb, writerSettings);
            xml.WriteStartDocument();

            xml.WriteWhitespace("\r\n");
            xml.WriteStartElement("HIARequestOrderData", ebicsXmlns);
            xml.WriteWhitespace("\r\n\t");
            xml.WriteStartElement("AuthenticationPubKeyInfo");
            if (authCertificate != null)
            {
                xml.WriteWhitespace("\r\n\t\t");

                // The certificate writes its X.509 data into the open writer;
                // AuthenticationVersion follows it directly.
                authCertificate.Get509DataNode4Ebics3(ref xml);
            }
            xml.WriteElementString("AuthenticationVersion", "X002"); // NEW for MY18            
            xml.WriteWhitespace("\r\n\t");
            xml.WriteEndElement(); // end target = 4) AuthenticationPubKeyInfo
            xml.WriteWhitespace("\r\n\t");
            xml.WriteStartElement("EncryptionPubKeyInfo");
            if (cryptCertificate != null)
            {
                xml.WriteWhitespace("\r\n\t\t");
                cryptCertificate.Get509DataNode4Ebics3(ref xml);
            }
            xml.WriteElementString("EncryptionVersion", "E002"); // NEW for MY14
            xml.WriteWhitespace("\r\n\t");
            xml.WriteEndElement(); // end target = 4) EncryptionPubKeyInfo
            xml.WriteWhitespace("\r\n\t");
            xml.WriteElementString("PartnerID", partnerId);
            xml.WriteWhitespace("\r\n\t");
            xml.WriteElementString("UserID", userId);
            xml.WriteWhitespace("\r\n");
            xml.WriteEndElement();
            xml.WriteEndDocument();
            xml.Close();

            return sb.ToString().Replace("\"utf-16\"", "\"utf-8\"");
        }


        #endregion

        #region utilities
        /// <summary>
        /// Produces lower-case hex, two characters per byte, plus one blank after each byte when
        /// withBlanks is set. For example, {0xAB, 0x05} gives "ab05", or "ab 05 " with the trailing
        /// blank kept. An empty array gives an empty string.
        /// </summary>
        private static string ToHexString (byte[] bytes, bool withBlanks)
        {
	        int stride = (withBlanks ? 3 : 2);
	        char[] xchars = new char[]{'0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'a', 'b', 'c', 'd', 'e', 'f'};
	        char[] chars = new char[bytes.Length * stride];
	        for(int i = 0; i < bytes.Length; i++)
	        {
	            int val = (int) bytes[i];
	            // High nibble first. Both val >> 4 and val & 0x0f fall in 0..15, so they always
	            // index into xchars.
	            chars[i * stride] = xchars[val >> 4];
	            chars[i * stride + 1] = xchars[val & 0x0f];
		        if (withBlanks)
		        {
	                chars[i * stride + 2] = ' ';
		        }
	        }
	        return new string(chars);
        }
        /// <summary>
        /// The three type names match the versions the non-HCS builders write; the HCS builders
        /// write signature version A006 instead.
        /// </summary>
        public string GetEuKeyType()
        {
	        return "A005";
        }
        public string GetAuthKeyType()
        {
	        return "X002";
        }
        public string GetCryptKeyType()
        {
	         return "E002";
        }
        /// <summary>
        /// Hex of the public exponent from RsaKeys as exported, without any added leading byte.
        /// </summary>
        public string GetExponentString(bool withBlanks)
        {
            if (RsaKeys == null)
            {
                throw new Exception("No RSA key loaded.");
            }
	        return ToHexString(this.RsaKeys.ExportParameters(false).Exponent, withBlanks);
        }
        /// <summary>
        /// Hex of the modulus without the zero byte that GetPubKeyParameter prepends: a 2048-bit
        /// key gives 512 characters, or 768 with blanks.
        /// </summary>
        public string GetModulusString(bool withBlanks)
        {
            if (RsaKeys == null)
            {
                throw new Exception("No RSA key loaded.");
            }
	        return ToHexString(this.RsaKeys.ExportParameters(false).Modulus, withBlanks);
        }

        /// <summary>
        /// Parses hex text into bytes, skipping every non-hex character and counting each skipped
        /// character in discarded. For "0a 1G f", the digits 0, a, 1, f remain; the two blanks and
        /// G make discarded 3; the result is {0x0a, 0x1f}. Empty input gives an empty array.
        /// </summary>
        public static byte[] GetBytes(string hexString, out int discarded) 
        {
            discarded = 0;
            string newString = "";
            char c;
            // remove any characters that are not digits (like blanks)
            for (int i = 0; i < hexString.Length; ++i)
            {
                c = hexString[i];
                if (IsHexDigit(c))
                {
                    newString += c;
                }
                else
                {
                    ++discarded;
                }
            }
            // if odd number of characters, discard last character
            if (newString.Length % 2 != 0)
            {
                ++discarded;
                newString = newString.Substring(0, newString.Length - 1);
            }

            // With "abc" the trailing "c" was dropped above, leaving "ab", byteLength 1 and
            // discarded 1.
            int byteLength = newString.Length / 2;
            byte[] bytes = new byte[byteLength];
            string hex;
            int j = 0;
            // j walks the filtered string two characters per output byte, so for "0a1f" it takes
            // "0a" and then "1f".
            for (int i = 0; i < bytes.Length; ++i)
            {
                hex = new String(new Char[] { newString[j], newString[j + 1] });
                bytes[i] = HexToByte(hex);
                j = j + 2;
            }
            return bytes;
        }
        /// <summary>
        /// Upper-cases the character, then tests its code point against the six letters starting at
        /// 'A' and the ten digits starting at '0'. For example, 'b' becomes 'B' and passes, while
        /// 'g' becomes 'G', lies past 'F', and is rejected.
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
        /// Parses one or two hex characters. GetBytes always passes exactly two characters that
        /// IsHexDigit has already accepted.
        /// </summary>
        private static byte HexToByte(string hex)
        {
            if (hex.Length > 2 || hex.Length <= 0)
                throw new ArgumentException("hex must be 1 or 2 characters in length");
            return byte.Parse(hex, System.Globalization.NumberStyles.HexNumber);
        }


        #endregion

        #region HCS

        /// <summary>
        /// Convenience overload without certificates. The nulls send the full overload down the
        /// path that needs RsaKeys loaded and writes only the three keys' public values.
        /// </summary>
        public void CreateXmlHcsH004(ClassKeyHandling newAuthKey, ClassKeyHandling newCryptKey,
                                            ClassKeyHandling newSignKey,
                                            string partnerId, string userId, string ebicsXmlns,
                                            out string pubKeyOrderDataB64)
        {
            this.CreateXmlHcsH004(newAuthKey, newCryptKey, newSignKey,
                                  partnerId, userId, null, null, null, null, null, null, ebicsXmlns, out pubKeyOrderDataB64);
        }

        /// <summary>
        /// Builds HCS order data with the authentication, encryption and signature public keys of
        /// three key objects, and passes it out as Base64 of the flattened UTF-8 XML. Certificate
        /// info is added only when all six certificate arguments are non-null; otherwise this
        /// instance must have a key loaded. In the certificate path RsaKeys is reassigned three
        /// times, ending with the signature key. The written Modulus and Exponent still come from
        /// newAuthKey, newCryptKey and newSignKey.
        /// </summary>
        public void CreateXmlHcsH004(ClassKeyHandling newAuthKey, ClassKeyHandling newCryptKey,
                                    ClassKeyHandling newSignKey, string partnerId, string userId,
                                    ClassCertificate1 newPubCertAuth, ClassCertificate1 newPrivCertAuth,
                                    ClassCertificate1 newPubCertCrypt, ClassCertificate1 newPrivCertCrypt,
                                    ClassCertificate1 newPubCertSign, ClassCertificate1 newPrivCertSign,
                                    string ebicsXmlns,
                                    out string pubKeyOrderDataB64)
        {
            // If any single argument is null, certificate info is left out of all three blocks.
            bool useSignedCerts = (newPubCertAuth != null) && (newPrivCertAuth != null) &&
                                    (newPubCertCrypt != null) && (newPrivCertCrypt != null) &&
                                    (newPubCertSign != null) && (newPrivCertSign != null);

            if (!useSignedCerts && RsaKeys == null)
            {
                throw new Exception("No RSA key loaded.");
            }

            pubKeyOrderDataB64 = null;

            byte[] modulusArray;
            byte[] exponentArray;

            XmlWriterSettings writerSettings = new XmlWriterSettings();
            writerSettings.NewLineChars = "\r\n";
            writerSettings.NewLineHandling = NewLineHandling.Replace;

            StringBuilder sb = new StringBuilder();
            XmlWriter xml = XmlWriter.Create(sb, writerSettings);
            xml.WriteStartDocument();

            xml.WriteWhitespace("\r\n");
            xml.WriteStartElement("HCSRequestOrderData", ebicsXmlns);
            // Declaring dsig and esig on the root lets the later elements in those namespaces,
            // written without a prefix argument, pick up these prefixes.
            xml.WriteAttributeString("xmlns", "dsig", null, this.xmlnsDs);
            xml.WriteAttributeString("xmlns", "esig", null, "http://www.ebics.org/S001");
            xml.WriteWhitespace("\r\n\t");
            xml.WriteStartElement("AuthenticationPubKeyInfo");
            if (useSignedCerts)
            {
                xml.WriteWhitespace("\r\n\t\t");
                newPubCertAuth.GetCertificateInfo(ref xml);

                // The cast throws InvalidCastException if the certificate's private key object is
                // not an RSACryptoServiceProvider.
                this.RsaKeys = (RSACryptoServiceProvider)newPrivCertAuth.GetPrivateKey();
            }
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteStartElement("PubKeyValue");
            xml.WriteWhitespace("\r\n\t\t\t");
            xml.WriteStartElement("RSAKeyValue", xmlnsDs);
            xml.WriteWhitespace("\r\n\t\t\t\t");
            xml.WriteStartElement("Modulus", xmlnsDs);

            // The written values come from newAuthKey, not from the RsaKeys just assigned.
            newAuthKey.GetPubKeyParameter(out modulusArray, out exponentArray);
            xml.WriteBase64(modulusArray, 0, modulusArray.Length);
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t\t\t");
            xml.WriteStartElement("Exponent", xmlnsDs);
            xml.WriteBase64(exponentArray, 0, exponentArray.Length);
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t\t");
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteElementString("TimeStamp", DateTime.Now.ToUniversalTime().ToString("o"));
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteEndElement(); // Ende PubKeyValue
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteElementString("AuthenticationVersion", "X002"); // NEW for MY14
            xml.WriteWhitespace("\r\n\t");
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t");
            xml.WriteStartElement("EncryptionPubKeyInfo");
            if (useSignedCerts)
            {
                xml.WriteWhitespace("\r\n\t\t");
                newPubCertCrypt.GetCertificateInfo(ref xml);

                this.RsaKeys = (RSACryptoServiceProvider)newPrivCertCrypt.GetPrivateKey();
            }
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteStartElement("PubKeyValue");
            xml.WriteWhitespace("\r\n\t\t\t");
            xml.WriteStartElement("RSAKeyValue", xmlnsDs);
            xml.WriteWhitespace("\r\n\t\t\t\t");
            xml.WriteStartElement("Modulus", xmlnsDs);

            newCryptKey.GetPubKeyParameter(out modulusArray, out exponentArray);
            xml.WriteBase64(modulusArray, 0, modulusArray.Length);
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t\t\t");
            xml.WriteStartElement("Exponent", xmlnsDs);
            xml.WriteBase64(exponentArray, 0, exponentArray.Length);
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t\t");
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteElementString("TimeStamp", DateTime.Now.ToUniversalTime().ToString("o"));
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteEndElement(); // Ende PubKeyValue
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteElementString("EncryptionVersion", "E002"); // NEW for MY14
            xml.WriteWhitespace("\r\n\t");
            xml.WriteEndElement(); // Ende target = 4) EncryptionPubKeyInfo
            xml.WriteWhitespace("\r\n\t");
            // SignaturePubKeyInfo and its PubKeyValue, TimeStamp and SignatureVersion are in S001
            // and take the esig prefix, unlike the unprefixed blocks above.
            xml.WriteStartElement("SignaturePubKeyInfo", "http://www.ebics.org/S001");
            if (useSignedCerts)
            {
                xml.WriteWhitespace("\r\n\t\t");
                newPubCertSign.GetCertificateInfo(ref xml);

                this.RsaKeys = (RSACryptoServiceProvider)newPrivCertSign.GetPrivateKey();
            }
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteStartElement("PubKeyValue", "http://www.ebics.org/S001");
            xml.WriteWhitespace("\r\n\t\t\t");
            xml.WriteStartElement("RSAKeyValue", xmlnsDs);
            xml.WriteWhitespace("\r\n\t\t\t\t");
            xml.WriteStartElement("Modulus", xmlnsDs);

            newSignKey.GetPubKeyParameter(out modulusArray, out exponentArray);
            xml.WriteBase64(modulusArray, 0, modulusArray.Length);
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t\t\t");
            xml.WriteStartElement("Exponent", xmlnsDs);
            xml.WriteBase64(exponentArray, 0, exponentArray.Length);
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t\t");
            xml.WriteEndElement();
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteElementString("TimeStamp", "http://www.ebics.org/S001", DateTime.Now.ToUniversalTime().ToString("o"));
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteEndElement(); // Ende PubKeyValue
            xml.WriteWhitespace("\r\n\t\t");
            // Signature version A006, not the A005 written by the signature-only builders.
            xml.WriteElementString("SignatureVersion", "http://www.ebics.org/S001", "A006"); // NEW for MY18
            xml.WriteWhitespace("\r\n\t");
            xml.WriteEndElement(); // Ende SignaturePubKeyInfo
            xml.WriteWhitespace("\r\n\t");
            xml.WriteElementString("PartnerID", partnerId);
            xml.WriteWhitespace("\r\n\t");
            xml.WriteElementString("UserID", userId);
            xml.WriteWhitespace("\r\n");
            xml.WriteEndElement();
            xml.WriteEndDocument();
            xml.Close();

            // Removes every CR, LF and tab, including any inside element text, so the encoded XML
            // is one unbroken line. Encoding it with UTF8 makes the rewritten utf-8 declaration
            // true for these bytes.
            string pubKeyOrderData = sb.ToString().Replace("\"utf-16\"", "\"utf-8\"").Replace("\r", "").Replace("\n", "").Replace("\t", "");
            byte[] st = Encoding.UTF8.GetBytes(pubKeyOrderData);
            pubKeyOrderDataB64 = System.Convert.ToBase64String(st);
        }

        /// <summary>
        /// Builds HCS order data for the S002 schema, where each of the three keys appears only as
        /// the X.509 data of its cert4Hcs. Within this class, only the two-argument CreateRsaKeys
        /// provides that certificate. No RsaKeys check is made. The result is returned as Base64 of
        /// the flattened UTF-8 XML, in the same form as the H004 out value.
        /// </summary>
        public string CreateXmlHcsH005(ClassKeyHandling newAuthKey, ClassKeyHandling newCryptKey,
                                        ClassKeyHandling newSignKey,
                                        string partnerId, string userId, string ebicsXmlns)
        {
            XmlWriterSettings writerSettings = new XmlWriterSettings();
            writerSettings.NewLineChars = "\r\n";
            writerSettings.NewLineHandling = NewLineHandling.Replace;

            StringBuilder sb = new StringBuilder();
            XmlWriter xml = XmlWriter.Create(sb, writerSettings);
            xml.WriteStartDocument();

            xml.WriteWhitespace("\r\n");
            xml.WriteStartElement("HCSRequestOrderData", ebicsXmlns);
            xml.WriteAttributeString("xmlns", "dsig", null, this.xmlnsDs);
            xml.WriteAttributeString("xmlns", "esig", null, eSigS002);
            xml.WriteWhitespace("\r\n\t");
            xml.WriteStartElement("AuthenticationPubKeyInfo");
            xml.WriteWhitespace("\r\n\t\t");

            // Wraps the stored X509Certificate2 in a ClassCertificate1 so it can write its X.509
            // data into the open writer.
            ClassCertificate1 cert = new ClassCertificate1(newAuthKey.cert4Hcs);

            cert.Get509DataNode4Ebics3(ref xml);

            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteElementString("AuthenticationVersion", "X002"); // NEW for MY18
            xml.WriteWhitespace("\r\n\t");
            xml.WriteEndElement(); // Ende target = 4) AuthenticationPubKeyInfo
            xml.WriteWhitespace("\r\n\t");
            xml.WriteStartElement("EncryptionPubKeyInfo");
            xml.WriteWhitespace("\r\n\t\t");

            ClassCertificate1 cert2 = new ClassCertificate1(newCryptKey.cert4Hcs);

            cert2.Get509DataNode4Ebics3(ref xml);
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteElementString("EncryptionVersion", "E002"); // NEW for MY14
            xml.WriteWhitespace("\r\n\t");
            xml.WriteEndElement(); // Ende target = 4) EncryptionPubKeyInfo
            xml.WriteWhitespace("\r\n\t");
            // The S002 namespace is already bound to esig on the root, so this element and
            // SignatureVersion take that prefix.
            xml.WriteStartElement("SignaturePubKeyInfo", eSigS002);
            xml.WriteWhitespace("\r\n\t\t");

            ClassCertificate1 cert3 = new ClassCertificate1(newSignKey.cert4Hcs);

            cert3.Get509DataNode4Ebics3(ref xml);
            xml.WriteWhitespace("\r\n\t\t");
            xml.WriteElementString("SignatureVersion", eSigS002,  "A006"); // NEW for MY18
            xml.WriteWhitespace("\r\n\t");
            xml.WriteEndElement(); // Ende SignaturePubKeyInfo
            xml.WriteWhitespace("\r\n\t");
            xml.WriteElementString("PartnerID", partnerId);
            xml.WriteWhitespace("\r\n\t");
            xml.WriteElementString("UserID", userId);
            xml.WriteWhitespace("\r\n");
            xml.WriteEndElement();
            xml.WriteEndDocument();
            xml.Close();

            // Same flattening as the H004 variant: all CR, LF and tab characters go, then the text
            // is encoded as UTF-8 and Base64.
            string pubKeyOrderData = sb.ToString().Replace("\"utf-16\"", "\"utf-8\"").Replace("\r", "").Replace("\n", "").Replace("\t", "");
            byte[] xmlByte = Encoding.UTF8.GetBytes(pubKeyOrderData);

            return System.Convert.ToBase64String(xmlByte);
        }
        #endregion HCS
    }
}
