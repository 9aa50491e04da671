/*
 * Signing operations: sign challenge strings with a certificate given as a file or as bytes, or
 * produce a JWT with a given algorithm and key. It also signs order data with a private key file
 * and signs XML with an IRSACryptoServiceProvider key.
 */
using System.Threading.Tasks;
using XHelper.ServiceContracts.Data;

namespace XHelper.ServiceContracts
{
    public interface ICryptoService
    {
        /// <summary>
        /// replaces former CryptoService.SignXml_SHA256_RSA
        /// </summary>
        /// <returns>base64 encoded clear SignatureValue</returns>
        Task<string> SignChallenge(string challengeString, string certFile, string certPwd);
        
        /// <summary>
        /// Same as the file overload, but the certificate contents are passed in as bytes.
        /// </summary>
        Task<string> SignChallenge(string challengeString, byte[] data, string certPwd);

        Task<string> SignChallengeJwt(string challengeString, string algorithm, string key);


        byte[] Sign(string privateKeyFile, string privateKeyFilePwd, string orderData);

        /// <summary>
        /// The signed XML comes back through targetString instead of a return value. oldNodeCheck
        /// and signedInfoXmlNs control the XML handling.
        /// </summary>
        void SignXmlWithMultipleFragments(
            bool oldNodeCheck,
            string signedInfoXmlNs,
            IRSACryptoServiceProvider key,
            string sourceString,
            out string targetString);

        string GetFileSignatureDataDoc(string toSignFilename, string partnerId, string userId, IRSACryptoServiceProvider key);
    }
}
