/*
 * Factory for the crypto facades in this namespace. Callers obtain RSA, random, hash, AES,
 * key-derivation, signing and certificate objects here instead of creating platform types. The
 * Rfc2898DeriveBytes overloads take either a salt or a salt size, with or without an explicit
 * iteration count. GetCryptographer can also derive its key from a password, a salt and an
 * iteration count.
 */
namespace XHelper.ServiceContracts
{
    public interface ICryptoManager
    {
        ICryptographer GetCryptographer();
        ICryptographer GetCryptographer(string password, string salt, int iterationCount);
        IRSACryptoServiceProvider GetRsaCryptoServiceProvider(int keySize);
        IRandomNumberGenerator GetRandomNumberGenerator();
        ISHA256 Sha256();
        IMD5 Md5();
        IAES Aes();
        IRfc2898DeriveBytes Rfc2898DeriveBytes(byte[] password, byte[] salt, int iterations);
        IRfc2898DeriveBytes Rfc2898DeriveBytes(string password, byte[] salt);
        IRfc2898DeriveBytes Rfc2898DeriveBytes(string password, byte[] salt, int iterations);
        IRfc2898DeriveBytes Rfc2898DeriveBytes(string password, int saltSize);
        IRfc2898DeriveBytes Rfc2898DeriveBytes(string password, int saltSize, int iterations);
        ICryptoService GetCryptoService();
        /// <summary>
        /// The second overload also accepts the certificate as base64 raw data, in addition to the
        /// file name.
        /// </summary>
        IX509Certificate GetX509Certificate(string filename);
        IX509Certificate GetX509Certificate(string filename, string certBase64RawData);
    }
}
