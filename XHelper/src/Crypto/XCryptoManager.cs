using Sellaza.Welletro.Common.Service;
using XHelper.ServiceContracts;

namespace XHelper.Crypto
{
    /// <summary>
    /// Hands out the crypto objects of this platform; every call returns a new object, except the
    /// default cryptographer, which is shared.
    /// </summary>
    public class XCryptoManager : ICryptoManager
    {
        public ICryptographer GetCryptographer()
        {
            return Cryptographer.Default;
        }

        public ICryptographer GetCryptographer(string password, string salt, int iterationCount)
        {
            return new Cryptographer(password, salt, iterationCount);
        }

        public IRSACryptoServiceProvider GetRsaCryptoServiceProvider(int keySize)
        {
            return new XRSACryptoServiceProvider(keySize);
        }

        public IRandomNumberGenerator GetRandomNumberGenerator()
        {
            return new XRandomNumberGenerator();
        }

        public ISHA256 Sha256()
        {
            return new XSHA256();
        }

        public IMD5 Md5()
        {
            return new XMD5();
        }

        public IAES Aes()
        {
            return new XAES();
        }

        public IRfc2898DeriveBytes Rfc2898DeriveBytes(byte[] password, byte[] salt, int iterations)
        {
            return new XRfc2898DeriveBytes(new System.Security.Cryptography.Rfc2898DeriveBytes(password, salt, iterations));
        }

        public IRfc2898DeriveBytes Rfc2898DeriveBytes(string password, byte[] salt)
        {
            return new XRfc2898DeriveBytes(new System.Security.Cryptography.Rfc2898DeriveBytes(password, salt));
        }

        public IRfc2898DeriveBytes Rfc2898DeriveBytes(string password, byte[] salt, int iterations)
        {
            return new XRfc2898DeriveBytes(new System.Security.Cryptography.Rfc2898DeriveBytes(password, salt, iterations));
        }

        public IRfc2898DeriveBytes Rfc2898DeriveBytes(string password, int saltSize)
        {
            return new XRfc2898DeriveBytes(new System.Security.Cryptography.Rfc2898DeriveBytes(password, saltSize));
        }

        public IRfc2898DeriveBytes Rfc2898DeriveBytes(string password, int saltSize, int iterations)
        {
            return new XRfc2898DeriveBytes(new System.Security.Cryptography.Rfc2898DeriveBytes(password, saltSize, iterations));
        }

        public ICryptoService GetCryptoService()
        {
            return new XCryptoService();
        }

        public IX509Certificate GetX509Certificate(string filename)
        {
            return new XX509Certificate(filename, null);
        }

        public IX509Certificate GetX509Certificate(string filename, string certBase64RawData)
        {
            return new XX509Certificate(filename, certBase64RawData);
        }
    }
}
