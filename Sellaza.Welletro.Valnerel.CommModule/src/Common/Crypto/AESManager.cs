/*
 * Encrypts order text for the holder of an RSA public key. The text is zlib-compressed and
 * AES-encrypted under a fresh key, that key is RSA-encrypted with the caller's modulus and
 * exponent, and CreateHash adds a SHA-256 digest of the key's hex form; everything comes back in
 * an AESResponse. Both Encrypt overloads set Key and IV on the one shared _aes object, and those
 * values stay in place after the call.
 */
using System;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.Crypto;
using Ionic.Zlib;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;
using System.Linq;

namespace Sellaza.Welletro.Valnerel.CommModule.Common.Crypto
{
    public class AESManager
    {
        private readonly ICryptoManager _cryptoManager;
        private readonly IAES _aes;
        private readonly ISHA256 _sha256;
        private readonly IRSACryptoServiceProvider _rsa;

        /// <summary>
        /// IV for the string overload; it is never reassigned, so every such call uses the same 16
        /// bytes.
        /// </summary>
        private readonly byte[] _initVektor = new byte[16];
        private readonly int _KEY_SIZE = 2048;

        public AESManager(ICryptoManager cryptoManager)
        {
            _cryptoManager = cryptoManager;
            _aes = cryptoManager.Aes();
            _sha256 = cryptoManager.Sha256();
            _rsa = cryptoManager.GetRsaCryptoServiceProvider(_KEY_SIZE);
        }

        public byte[] Encrypt(byte[] plainByteArray, byte[] key, byte[] iv)
        {
            _aes.Key = key;
            _aes.IV = iv;
            return _aes.Encrypt(plainByteArray);
        }

        public AESResponse Encrypt(string plainOrderDataText, string modulusCryptB64, string exponenteCryptB64)
        {            
            var exponent = Convert.FromBase64String(exponenteCryptB64);
            var modulus = Convert.FromBase64String(modulusCryptB64);
            // Strips a leading 0x00 only from 257- or 129-byte moduli: 257 bytes starting with 00
            // become the 256-byte, 2048-bit value, and other lengths keep the byte.
            if(modulus[0]==0x00 )
            {
                    
                if (modulus.Length == 257 || modulus.Length == 129)
                {
                    modulus = modulus.Skip(1).ToArray();
                }
            }
            // Hex is taken after trimming, so the digest sees the modulus without that extra 00.
            var modulusHex = CryptoManager.BytesToHexString(modulus).ToLower();
            var exponentHex = CryptoManager.BytesToHexString(exponent).ToLower();

            var encryptionDigest = CreateHash(exponentHex, modulusHex);

            _aes.IV = _initVektor;
            // Must run before RsaEncrypt and _aes.Encrypt, which both read _aes.Key.
            _aes.GenerateKey();

            // Encrypt the AES key
            var transactionKey = RsaEncrypt(exponent, modulus, _aes.Key);
            var transactionKeyBase64 = Convert.ToBase64String(transactionKey);

            var tempByteArray = ZlibStream.CompressString(plainOrderDataText);
            var encryptedOrderData = _aes.Encrypt(tempByteArray);
            var cipherBase64 =Convert.ToBase64String(encryptedOrderData);

            var aesResponse = new AESResponse
            {
                Key = _aes.Key,
                IV = _aes.IV,
                TransactionKeyB64 = transactionKeyBase64,
                EncryptionDigestB64 = encryptionDigest,
                CipherB64 = cipherBase64
            };

            return aesResponse;
        }

        private byte[] RsaEncrypt(byte[] exponent, byte[] modulus, byte[] key)
        {
            try
            {
                var rsaKeyInfo = new RSAParams
                {
                    Exponent = exponent,
                    Modulus = modulus
                };

                // A fresh provider per call, loaded with only the public modulus and exponent.
                var rsa = _cryptoManager.GetRsaCryptoServiceProvider(_KEY_SIZE);
                rsa.ImportParameters(rsaKeyInfo);
                var encryptedKeyByteArray = rsa.Encrypt(key, false);
                rsa.Clear();

                return encryptedKeyByteArray;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Exponent bytes 01 00 01 give "010001", trimmed to "10001", so the hashed text is "10001
        /// &lt;modulus hex&gt;"; the SHA-256 result is returned as Base64.
        /// </summary>
        public string CreateHash(string exponent, string modulus)
        {
            while (exponent[0] == '0')
            {
                exponent = exponent.Substring(1);
            }

            var dataToBeHashed = string.Format("{0} {1}", exponent, modulus);
            var hashedData = _sha256.ComputeHash(dataToBeHashed);
            var hashedDataBase64 = Convert.ToBase64String(hashedData);

            return hashedDataBase64;
        }
    }
}
