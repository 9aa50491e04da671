/*
 * Carries AES key and IV bytes together with three string results, CipherB64, EncryptionDigestB64
 * and TransactionKeyB64; TransactionKeyAES holds only a key and IV pair.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.Crypto
{
    public class AESResponse
    {
        public byte[] Key { get; set; }
        public byte[] IV { get; set; }

        public string CipherB64 { get; set; }
        public string EncryptionDigestB64 { get; set; }
        public string TransactionKeyB64 { get; set; }
    }

    public class TransactionKeyAES
    {
        public byte[] Key { get; set; }
        public byte[] IV { get; set; }
    }
}
