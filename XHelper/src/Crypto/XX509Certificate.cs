using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using XHelper.ServiceContracts;

namespace XHelper.Crypto
{
    /// <summary>
    /// A certificate file (PKCS#12 with private key, or public only). The certificate is read
    /// again when the password is set, since the private key can only be opened with it.
    /// </summary>
    public class XX509Certificate : IX509Certificate
    {
        private readonly string _filename;
        private readonly byte[] _rawData;
        private X509Certificate2 _certificate;

        public XX509Certificate(string filename, string certBase64RawData)
        {
            _filename = filename;
            _rawData = string.IsNullOrEmpty(certBase64RawData) ? null : Convert.FromBase64String(certBase64RawData);
            _certificate = Load(null);
        }

        private X509Certificate2 Load(string pwd)
        {
            var flags = X509KeyStorageFlags.Exportable;
            return _rawData != null ? new X509Certificate2(_rawData, pwd, flags) : new X509Certificate2(_filename, pwd, flags);
        }

        public string GetFilename() => _filename;

        public string GetIssuerName() => _certificate.Issuer;

        public string GetSerialNumber() => _certificate.SerialNumber;

        public string GetSki()
        {
            var ski = _certificate.Extensions.OfType<X509SubjectKeyIdentifierExtension>().FirstOrDefault();
            return ski?.SubjectKeyIdentifier ?? string.Empty;
        }

        public string GetSubjectName() => _certificate.Subject;

        /// <summary>
        /// The certificate's CRL distribution points (extension 2.5.29.31) as text, empty if it has none.
        /// </summary>
        public string GetClr()
        {
            var crl = _certificate.Extensions["2.5.29.31"];
            return crl?.Format(false) ?? string.Empty;
        }

        public bool VerifySignature(string originalText, byte[] signature)
        {
            var rsa = (RSA)_certificate.PublicKey.Key;
            return rsa.VerifyData(Encoding.UTF8.GetBytes(originalText), signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        }

        public byte[] Sign(string originalText)
        {
            return _certificate.GetRSAPrivateKey().SignData(Encoding.UTF8.GetBytes(originalText), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        }

        public string GetCertificateBase64()
        {
            return Convert.ToBase64String(_certificate.RawData);
        }

        public void SetPassword(string pwd)
        {
            _certificate = Load(pwd);
        }

        /// <summary>
        /// The key pair of the certificate as a base64 CSP blob with the private part, the form the
        /// EBICS key handling imports.
        /// </summary>
        public string GetBazoogaString()
        {
            var rsa = new RSACryptoServiceProvider();
            rsa.ImportParameters(_certificate.GetRSAPrivateKey().ExportParameters(true));
            return Convert.ToBase64String(rsa.ExportCspBlob(true));
        }
    }
}
