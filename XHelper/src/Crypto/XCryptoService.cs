using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using XHelper.Ebics;
using XHelper.ServiceContracts;

namespace XHelper.Crypto
{
    /// <summary>
    /// Signatures for bank logins (challenge signing with a soft certificate, JWT) and for EBICS
    /// (A005 order signatures, X002 request signatures).
    /// </summary>
    public class XCryptoService : ICryptoService
    {
        public Task<string> SignChallenge(string challengeString, string certFile, string certPwd)
        {
            return Task.FromResult(SignChallenge(challengeString, new X509Certificate2(certFile, certPwd)));
        }

        public Task<string> SignChallenge(string challengeString, byte[] data, string certPwd)
        {
            return Task.FromResult(SignChallenge(challengeString, new X509Certificate2(data, certPwd)));
        }

        private static string SignChallenge(string challengeString, X509Certificate2 certificate)
        {
            byte[] signature = certificate.GetRSAPrivateKey().SignData(Encoding.UTF8.GetBytes(challengeString), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            return Convert.ToBase64String(signature);
        }

        /// <summary>
        /// Compact JWS of the challenge; algorithm ES256/ES384/ES512, key = base64 PKCS#8 EC private key.
        /// </summary>
        public Task<string> SignChallengeJwt(string challengeString, string algorithm, string key)
        {
            string header = Base64Url(Encoding.UTF8.GetBytes("{\"alg\":\"" + algorithm + "\",\"typ\":\"JWT\"}"));
            string payload = Base64Url(Encoding.UTF8.GetBytes(challengeString));
            using (var ecdsa = new ECDsaCng(CngKey.Import(Convert.FromBase64String(key), CngKeyBlobFormat.Pkcs8PrivateBlob)))
            {
                ecdsa.HashAlgorithm = new CngAlgorithm("SHA" + algorithm.Substring(2));
                byte[] signature = ecdsa.SignData(Encoding.ASCII.GetBytes(header + "." + payload));
                return Task.FromResult(header + "." + payload + "." + Base64Url(signature));
            }
        }

        private static string Base64Url(byte[] data)
        {
            return Convert.ToBase64String(data).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        /// <summary>
        /// A005 signature of the order data with the key of the PKCS#12 file.
        /// </summary>
        public byte[] Sign(string privateKeyFile, string privateKeyFilePwd, string orderData)
        {
            var certificate = new X509Certificate2(privateKeyFile, privateKeyFilePwd);
            return certificate.GetRSAPrivateKey().SignData(EbicsSignedBytes(Encoding.UTF8.GetBytes(orderData)), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        }

        public void SignXmlWithMultipleFragments(bool oldNodeCheck, string signedInfoXmlNs, IRSACryptoServiceProvider key, string sourceString, out string targetString)
        {
            targetString = XmlSignaturesAndDigests.CreateAuthSignature(sourceString, signedInfoXmlNs, oldNodeCheck, key);
        }

        /// <summary>
        /// UserSignatureData (S001) with the A005 signature of the file.
        /// </summary>
        public string GetFileSignatureDataDoc(string toSignFilename, string partnerId, string userId, IRSACryptoServiceProvider key)
        {
            byte[] signature = key.SignData(EbicsSignedBytes(File.ReadAllBytes(toSignFilename)), "SHA256");
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                "<UserSignatureData xmlns=\"http://www.ebics.org/S001\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" " +
                "xsi:schemaLocation=\"http://www.ebics.org/S001 http://www.ebics.org/S001/ebics_signature.xsd\">" +
                "<OrderSignatureData><SignatureVersion>A005</SignatureVersion><SignatureValue>" + Convert.ToBase64String(signature) +
                "</SignatureValue><PartnerID>" + partnerId + "</PartnerID><UserID>" + userId + "</UserID></OrderSignatureData></UserSignatureData>";
        }

        /// <summary>
        /// EBICS signs the order data without CR, LF and Ctrl-Z.
        /// </summary>
        private static byte[] EbicsSignedBytes(byte[] data)
        {
            return data.Where(b => b != 0x0D && b != 0x0A && b != 0x1A).ToArray();
        }
    }
}
