using System;
using System.Security.Cryptography;
using System.Text;

namespace Infrastructure.Encryption
{
    public static class Security
    {
        /// <summary>
        /// AES encryption of the text with a key derived from the given key text (SHA-256 for the
        /// key, MD5 for the IV), so the same text and key give the same result; Base64 output.
        /// </summary>
        public static string Encrypt(string text, string key)
        {
            var keyBytes = Encoding.UTF8.GetBytes(key ?? string.Empty);
            using (var aes = Aes.Create())
            using (var sha = SHA256.Create())
            using (var md5 = MD5.Create())
            {
                aes.Key = sha.ComputeHash(keyBytes);
                aes.IV = md5.ComputeHash(keyBytes);
                using (var encryptor = aes.CreateEncryptor())
                {
                    var plain = Encoding.UTF8.GetBytes(text);
                    return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
                }
            }
        }
    }
}
