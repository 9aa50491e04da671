/*
 * Computes SHA-256 over a string's ASCII bytes, reusing one SHA256Managed instance that is
 * released through the standard dispose pattern.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using XHelper.ServiceContracts;

namespace XHelper.Crypto
{
    public class XSHA256 : ISHA256, IDisposable
    {
        private readonly SHA256Managed _sha256;


        private bool _disposed;

        public XSHA256()
        {
            _sha256 = new SHA256Managed();
        }

        public byte[] ComputeHash(string string2Hash)
        {
            // ASCII encoding turns every non-ASCII character into '?', so for example "é" and "ü"
            // produce the same bytes and therefore the same hash.
            byte[] s256HashValue = System.Text.Encoding.ASCII.GetBytes(string2Hash);

            byte[] sha256 = _sha256.ComputeHash(s256HashValue);

            // Resets the hash state so the shared instance starts clean for the next call.
            _sha256.Initialize();

            return sha256;
        }

        ~XSHA256()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            if (!_disposed)
            {
                Dispose(true);
                GC.SuppressFinalize(this);
                _disposed = true;
            }
        }


        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _sha256.Dispose();
            }
        }
    }
}
