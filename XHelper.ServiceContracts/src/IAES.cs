/*
 * Symmetric AES facade: set Key or call GenerateKey, set IV and Padding, then Encrypt or Decrypt
 * byte arrays with those same settings.
 */
using XHelper.ServiceContracts.Data;

namespace XHelper.ServiceContracts
{
    public interface IAES
    {
        byte[] IV { get; set; }

        byte[] Key { get; set; }

        XPaddingMode Padding { get; set; }

        void GenerateKey();

        byte[] Encrypt(byte[] plainText);

        byte[] Decrypt(byte[] dataToDecrypt);
    }
}
