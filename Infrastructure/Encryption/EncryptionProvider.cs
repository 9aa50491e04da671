using System.Security.Cryptography;
using System.Text;

namespace Infrastructure.Encryption
{
    public static class EncryptionProvider
    {
        /// <summary>
        /// SHA-256 of the UTF-8 text as lowercase hex.
        /// </summary>
        public static string SHA256ToString(string text)
        {
            using (var sha = SHA256.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text));
                // A SHA-256 hash is 32 bytes, so the result is always 64 characters; "x2" pads
                // each byte, e.g. 10 becomes "0a".
                var builder = new StringBuilder(hash.Length * 2);
                foreach (var b in hash)
                    builder.Append(b.ToString("x2"));
                return builder.ToString();
            }
        }
    }
}
