using System.IO;
using System.Security.Cryptography;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace XHelper.Crypto
{
    /// <summary>
    /// AES in CBC mode; the padding names map one to one onto PaddingMode.
    /// </summary>
    public class XAES : IAES
    {
        private readonly Aes _aes = System.Security.Cryptography.Aes.Create();

        public byte[] IV
        {
            get { return _aes.IV; }
            set { _aes.IV = value; }
        }

        public byte[] Key
        {
            get { return _aes.Key; }
            set { _aes.Key = value; }
        }

        public XPaddingMode Padding
        {
            get { return (XPaddingMode)System.Enum.Parse(typeof(XPaddingMode), _aes.Padding.ToString()); }
            set { _aes.Padding = (PaddingMode)System.Enum.Parse(typeof(PaddingMode), value.ToString()); }
        }

        public void GenerateKey()
        {
            _aes.GenerateKey();
        }

        public byte[] Encrypt(byte[] plainText)
        {
            return Transform(_aes.CreateEncryptor(), plainText);
        }

        public byte[] Decrypt(byte[] dataToDecrypt)
        {
            return Transform(_aes.CreateDecryptor(), dataToDecrypt);
        }

        private static byte[] Transform(ICryptoTransform transform, byte[] data)
        {
            using (transform)
            using (var ms = new MemoryStream())
            {
                using (var cs = new CryptoStream(ms, transform, CryptoStreamMode.Write))
                {
                    cs.Write(data, 0, data.Length);
                }
                return ms.ToArray();
            }
        }
    }
}
