/*
 * Contract for turning a string into encrypted text and back.
 */
namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces
{
    public interface ICryptoService
    {
        string Decrypt(string plainText);
        string Encrypt(string cipherText);
    }
}
