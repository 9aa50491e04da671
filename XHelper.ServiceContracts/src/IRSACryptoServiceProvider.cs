/*
 * RSA key facade: encrypt and decrypt with an OAEP flag, import or export keys as CSP blobs or as
 * RSAParams, and sign bytes or streams.
 */
using XHelper.ServiceContracts.Data;

namespace XHelper.ServiceContracts
{
    public interface IRSACryptoServiceProvider
    {
        byte[] Encrypt(byte[] rgb, bool fOAEP);

        byte[] Decrypt(byte[] rgb, bool fOAEP);

        byte[] ExportCspBlob(bool includePrivateParameters);

        void ImportCspBlob(byte[] keyBlob);

        void ImportParameters(RSAParams parameter);

        RSAParams ExportParameters(bool includePrivateParameters);

        string SignatureAlgorithm { get; }

        /// <summary>
        /// halg is typed as object, so the hash choice is passed to the implementation without a
        /// type check.
        /// </summary>
        byte[] SignData(byte[] buffer, object halg);
        byte[] SignData(System.IO.Stream stream, object halg);

        void Clear();
    }
}
