/*
 * Wraps one X509 certificate and exposes its fields, RSA SHA-256 signing and verification, and XML
 * digital signature X509Data fragments. The certificate comes from a file, from base64 bytes or
 * from an existing object. When it comes from a file, every accessor first checks interType1Done
 * and, if it is unset, loads the file with the current password through InterpreteCertType1.
 * SetPassword must therefore be called before the first accessor, and NeedPwd can test whether the
 * stored password opens the file. Imports set the Exportable flag, which Sign and GetBazoogaString
 * need to read the private key back.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using System.Numerics;
using System.Text;
using System.Globalization;

namespace NorviVo
{
    internal class ClassCertificate1
    {
        private readonly string filename;
        /// <summary>
        /// Set once theCert holds a loaded certificate; it starts false only with the filename-only
        /// constructor.
        /// </summary>
        private bool interType1Done;
        private X509Certificate2 theCert;
        private readonly string xmlnsDs = "http://www.w3.org/2000/09/xmldsig#";
        private string certPassword = string.Empty;

        /// <summary>
        /// Reads nothing yet; the file is opened by the first accessor or by NeedPwd.
        /// </summary>
        public ClassCertificate1(string filename) {
            this.filename = filename;
        }

        public ClassCertificate1(string filename, string certBase64RawData) {
            // Falls back to "temp.cer" when no name is given; the name is only stored for
            // GetFilename, because the certificate comes from the base64 bytes and no file is
            // read.
            this.filename = string.IsNullOrEmpty(filename) ? "temp.cer" : filename;
            theCert = new X509Certificate2();
            theCert.Import(Convert.FromBase64String(certBase64RawData),
                        string.Empty,
                        X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable);
            interType1Done = true;
        }

        /// <summary>
        /// Uses the given object as it is and marks it loaded, so no file is ever read.
        /// </summary>
        public ClassCertificate1(X509Certificate2 theCert) {
            this.theCert = theCert;
            interType1Done = true;
        }

        public string GetFilename() {
            return filename;
        }

        /// <summary>
        /// The issuing entity. This is an X509 standard property.
        /// It is not an Ebics standard property.
        /// 
        /// The IssuerName returns a object of type X500DistinguishedName.
        /// That has a property 'Name', a string, that is returned here.
        /// </summary>
        public string GetIssuerName() {
            if (!interType1Done) {
                InterpreteCertType1();
            }
            return theCert.IssuerName.Name;
        }

        public string GetSerialNumber() {
            if (!interType1Done) {
                InterpreteCertType1();
            }
            return theCert.SerialNumber;
        }

        public string GetSki() {
            if (!interType1Done) {
                InterpreteCertType1();
            }
            // Returns the first subject key identifier extension found, as the hex string the
            // framework gives.
            foreach (X509Extension extension in theCert.Extensions) {
                // This matches on the extension type. If nothing matches,
                // an empty string is returned.
                if (extension is X509SubjectKeyIdentifierExtension) {
                    X509SubjectKeyIdentifierExtension ext2;
                    ext2 = (X509SubjectKeyIdentifierExtension)extension;
                    return ext2.SubjectKeyIdentifier;
                }
            }
            return string.Empty;
        }

        public string GetSubjectName() {
            if (!interType1Done) {
                InterpreteCertType1();
            }
            return theCert.SubjectName.Name;
        }

        public string GetClr() {
            if (!interType1Done) {
                InterpreteCertType1();
            }
            // Wraps the certificate in an XML-DSig key info element and returns that element's CRL
            // bytes in base64.
            KeyInfoX509Data dataofkey = new KeyInfoX509Data(theCert);
            if (dataofkey.CRL == null)
                return String.Empty;
            return Convert.ToBase64String(dataofkey.CRL);
        }

        /// <summary>
        /// Verifies an RSA SHA-256 PKCS#1 signature with the certificate's public key.
        /// </summary>
        /// <param name="originalText">The signed text, read as ASCII.</param>
        /// <param name="signature">The signature bytes.</param>
        /// <returns></returns>
        internal bool VerifySignature(string originalText, byte[] signature) {
            if (!interType1Done) {
                InterpreteCertType1();
            }
            // Verification expects a counterparty's public-only certificate; one that carries a
            // private key is rejected.
            if (theCert.HasPrivateKey) {
                throw new Exception("Unexpected certificate with private key.");
            }
            // Characters outside ASCII encode as '?', so signer and verifier must pass the same
            // text.
            var source = new ASCIIEncoding().GetBytes(originalText);
            // Copies the public RSA parameters into a fresh RSA.Create instance, which does the
            // SHA-256 PKCS#1 check; the cast requires the key to be an RSACryptoServiceProvider.
            RSAParameters rsaParams = ((RSACryptoServiceProvider)theCert.PublicKey.Key).ExportParameters(false);
            RSA rsaCNG = RSA.Create();
            rsaCNG.ImportParameters(rsaParams);
            return rsaCNG.VerifyData(source, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        }

        /// <summary>
        /// Sign takes a general text using the current certificates private key, and returns the signature bytes.
        /// </summary>
        internal byte[] Sign(string originalText) {
            if (!interType1Done) {
                InterpreteCertType1();
            }
            if (!theCert.HasPrivateKey) {
                throw new Exception("Certificate does not have a private key.");
            }
            byte[] source = new ASCIIEncoding().GetBytes(originalText);
            RSACryptoServiceProvider rsaCSP = (RSACryptoServiceProvider)GetPrivateKey();
            //via: https://stackoverflow.com/questions/57655944/rsa-does-not-support-sha256-within-a-microsoft-enhanced-rsa-aes-cryptographic-pr
            RSA rsaCNG = RSA.Create();
            // Exporting the private parameters works only because imports set Exportable; the
            // fresh RSA instance, not the stored provider, performs the SHA-256 signing.
            rsaCNG.ImportParameters(rsaCSP.ExportParameters(true));
            return rsaCNG.SignData(source, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        }

        /// <summary>
        /// Returns the raw certificate data as a base64 string.
        /// </summary>
        /// <returns></returns>
        public string GetCertificateBase64() {
            if (!interType1Done) {
                InterpreteCertType1();
            }
            return Convert.ToBase64String(theCert.GetRawCertData());
        }

        /// <summary>
        /// Opens the Windows certificate dialog; the overload below parents it to the given window
        /// handle.
        /// </summary>
        internal void DisplayCertificate() {
            if (!interType1Done) {
                InterpreteCertType1();
            }
            X509Certificate2UI.DisplayCertificate(theCert);
        }

        internal void DisplayCertificate(IntPtr hwndParent)
        {
            if (!interType1Done){
                InterpreteCertType1();
            }
            X509Certificate2UI.DisplayCertificate(theCert, hwndParent);
        }

        /// <summary>
        /// theCert is replaced before Import runs; if a wrong or missing password makes Import
        /// throw, interType1Done stays false and the next accessor tries again.
        /// </summary>
        private void InterpreteCertType1()
        {
            theCert = new X509Certificate2();
            theCert.Import(File.ReadAllBytes(filename),
                            certPassword,
                            X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable);
            interType1Done = true;
        }

        /// <summary>
        /// Writes only the certificate itself inside ds:X509Data; the writer is written to, never
        /// replaced, despite ref.
        /// </summary>
        internal void GetCertificateInfo(ref XmlWriter writer)
        {
            writer.WriteStartElement("ds", "X509Data", xmlnsDs);
            writer.WriteElementString("ds", "X509Certificate", xmlnsDs, GetCertificateBase64());
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the full ds:X509Data block in a fixed order: issuer and serial, SKI, subject
        /// name, certificate, CRL; each getter loads the certificate if needed.
        /// </summary>
        internal void Get509DataNode4Ebics3(ref XmlWriter writer){
            writer.WriteStartElement("ds", "X509Data", xmlnsDs);
            writer.WriteStartElement("ds", "X509IssuerSerial", xmlnsDs);
            writer.WriteElementString("ds", "X509IssuerName", xmlnsDs, GetIssuerName());
            // The framework gives the serial as hex, while X509SerialNumber holds a decimal
            // integer, so it is parsed and printed again: "01F4" becomes "500".
            BigInteger biNumber = BigInteger.Parse(GetSerialNumber(), NumberStyles.HexNumber);
            writer.WriteElementString("ds", "X509SerialNumber", xmlnsDs, biNumber.ToString());
            writer.WriteEndElement(); // X509IssuerSerial
            writer.WriteElementString("ds", "X509SKI", xmlnsDs, GetSki());
            writer.WriteElementString("ds", "X509SubjectName", xmlnsDs, GetSubjectName());
            writer.WriteElementString("ds", "X509Certificate", xmlnsDs, GetCertificateBase64());
            // Writes an empty X509CRL element when GetClr finds no CRL data.
            writer.WriteElementString("ds", "X509CRL", xmlnsDs, GetClr());
            writer.WriteEndElement(); // X509Data
        }

        internal bool IsValid()
        {
            // Reports only whether a certificate has been loaded; it checks no dates or chain.
            return interType1Done;
        }

        /// <summary>
        /// Tries to load the file with the current password. False means it loaded, and later
        /// accessors reuse it. True means Import threw a CryptographicException, as it does for a
        /// required or wrong password. Any other failure, such as a missing file, is rethrown with
        /// the file name.
        /// </summary>
        internal bool NeedPwd()
        {
            theCert = new X509Certificate2();
            try
            {
                theCert.Import(File.ReadAllBytes(filename),
                                certPassword,
                                X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable);
                interType1Done = true;
                return false;
            }
            catch (CryptographicException)
            {
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Cannot read '{0}'.", filename), ex);
            }
        }

        internal void SetPassword(string pwd)
        {
            // Takes effect at the next load; a certificate that is already loaded is not read
            // again.
            certPassword = pwd;
        }

        internal string GetThumbprint()
        {
            if (!interType1Done)
            {
                InterpreteCertType1();
            }
            return theCert.Thumbprint;
        }

        internal AsymmetricAlgorithm GetPrivateKey()
        {
            if (!interType1Done)
            {
                InterpreteCertType1();
            }
            // Throws instead of returning null when no private key is attached.
            if (theCert.HasPrivateKey)
            {
                return theCert.PrivateKey;
            }
            throw new Exception("Certificate does not have a private key.");
        }

        internal string GetBazoogaString()
        {
            if (!interType1Done)
            {
                InterpreteCertType1();
            }
            try
            {
                // Exports the key as a CSP blob with its private parameters and encodes it in
                // base64; this needs an RSACryptoServiceProvider key and an exportable import.
                return Convert.ToBase64String(((RSACryptoServiceProvider)GetPrivateKey()).ExportCspBlob(true));
            }
            catch (CryptographicException ex)
            {
                throw new Exception("Cannot ExportCspBlog to return BazoogaString.", ex);
            }
        }
    }
}
