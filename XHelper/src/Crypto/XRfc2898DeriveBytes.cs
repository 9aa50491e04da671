using System.Security.Cryptography;
using XHelper.ServiceContracts;

namespace XHelper.Crypto
{
    public class XRfc2898DeriveBytes : IRfc2898DeriveBytes
    {
        private readonly Rfc2898DeriveBytes _rfc2898;

        public XRfc2898DeriveBytes(Rfc2898DeriveBytes rfc2898)
        {
            _rfc2898 = rfc2898;
        }

        public int IterationCount
        {
            get { return _rfc2898.IterationCount; }
            set { _rfc2898.IterationCount = value; }
        }

        public byte[] Salt
        {
            get { return _rfc2898.Salt; }
            set { _rfc2898.Salt = value; }
        }

        public byte[] GetBytes(int cb)
        {
            return _rfc2898.GetBytes(cb);
        }

        public override int GetHashCode()
        {
            return _rfc2898.GetHashCode();
        }

        public void Reset()
        {
            _rfc2898.Reset();
        }

        public void Dispose()
        {
            _rfc2898.Dispose();
        }
    }
}
