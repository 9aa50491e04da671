/*
 * Adapts RSACryptoServiceProvider to IRSACryptoServiceProvider, forwarding each call to one
 * provider created in the constructor and kept for the object's life. Key material crosses the
 * boundary either as a CSP blob or as the library-neutral RSAParams, which ExportParameters and
 * ImportParameters convert field by field to and from RSAParameters.
 */
using System.IO;
using System.Security.Cryptography;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace XHelper.Crypto
{
    public class XRSACryptoServiceProvider : IRSACryptoServiceProvider
    {
        private RSACryptoServiceProvider _rsaCryptoServiceProvider;

        public XRSACryptoServiceProvider(int keySize)
        {
            _rsaCryptoServiceProvider = new RSACryptoServiceProvider(keySize);
        }

        /// <summary>
        /// Without an explicit size, the provider's default key size is used.
        /// </summary>
        public XRSACryptoServiceProvider()
        {
            _rsaCryptoServiceProvider = new RSACryptoServiceProvider();
        }

        public byte[] Encrypt(byte[] rgb, bool fOAEP)
        {
            return _rsaCryptoServiceProvider.Encrypt(rgb, fOAEP);
        }

        public byte[] Decrypt(byte[] rgb, bool fOAEP)
        {
            return _rsaCryptoServiceProvider.Decrypt(rgb, fOAEP);
        }

        public byte[] ExportCspBlob(bool includePrivateParameters)
        {
            return _rsaCryptoServiceProvider.ExportCspBlob(includePrivateParameters);
        }

        public RSAParams ExportParameters(bool includePrivateParameters)
        {
            // With includePrivateParameters false only Modulus and Exponent are filled; D, DP, DQ,
            // InverseQ, P and Q come back null and are copied into RSAParams as null.
            RSAParameters rsaParameters = _rsaCryptoServiceProvider.ExportParameters(includePrivateParameters);

            return new RSAParams
            {
                D = rsaParameters.D,
                DP = rsaParameters.DP,
                DQ = rsaParameters.DQ,
                Exponent = rsaParameters.Exponent,
                InverseQ = rsaParameters.InverseQ,
                Modulus = rsaParameters.Modulus,
                P = rsaParameters.P,
                Q = rsaParameters.Q
            };
        }

        public void ImportCspBlob(byte[] keyBlob)
        {
            _rsaCryptoServiceProvider.ImportCspBlob(keyBlob);
        }

        /// <summary>
        /// All eight fields are copied, so a public-key-only RSAParams with just Modulus and
        /// Exponent set imports a key that can encrypt and verify but not decrypt or sign.
        /// </summary>
        public void ImportParameters(RSAParams parameter)
        {
            RSAParameters rsaParameters = new RSAParameters
            {
                D = parameter.D,
                DP = parameter.DP,
                DQ = parameter.DQ,
                Exponent = parameter.Exponent,
                InverseQ = parameter.InverseQ,
                Modulus = parameter.Modulus,
                P = parameter.P,
                Q = parameter.Q
            };

            _rsaCryptoServiceProvider.ImportParameters(rsaParameters);
        }

        /// <summary>
        /// halg is passed straight to the provider, which accepts a hash algorithm name, a
        /// HashAlgorithm instance or its Type.
        /// </summary>
        public byte[] SignData(byte[] buffer, object halg)
        {
            return _rsaCryptoServiceProvider.SignData(buffer, halg);
        }

        public byte[] SignData(Stream stream, object halg)
        {
            return _rsaCryptoServiceProvider.SignData(stream, halg);
        }

        public string SignatureAlgorithm { get { return _rsaCryptoServiceProvider.SignatureAlgorithm; } }

        public void Clear()
        {
            _rsaCryptoServiceProvider.Clear();
        }
    }
}
