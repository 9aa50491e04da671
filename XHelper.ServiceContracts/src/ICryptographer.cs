/*
 * Symmetric encryption on byte arrays or strings, where Decrypt reverses Encrypt.
 */
namespace XHelper.ServiceContracts
{
    public interface ICryptographer
    {
        byte[] Encrypt(byte[] dataToEncrypt);
        string Encrypt(string dataToEncrypt);

        byte[] Decrypt(byte[] dataToDecrypt);
        string Decrypt(string dataToDecrypt);
    }
}
