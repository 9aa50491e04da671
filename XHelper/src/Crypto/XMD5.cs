/*
 * Wraps the platform MD5 implementation behind IMD5, creating one MD5 instance per object and
 * releasing it through the standard dispose pattern.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using XHelper.ServiceContracts;

namespace XHelper.Crypto
{
    public class XMD5 : IMD5, IDisposable
    {
        private readonly MD5 _md5;

        private bool _disposed;

        public XMD5()
        {
            _md5 = MD5.Create();
        }

        /// <summary>
        /// The finalizer passes false, which releases nothing, so the MD5 instance is freed only
        /// when Dispose is called explicitly.
        /// </summary>
        ~XMD5()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            // The _disposed flag turns repeated Dispose calls into no-ops.
            if (!_disposed)
            {
                Dispose(true);
                GC.SuppressFinalize(this);
                _disposed = true;
            }
        }

        public byte[] ComputeHash(Stream inputStream)
        {
            return _md5.ComputeHash(inputStream);
        }

        public static IMD5 Create()
        {
            return new XMD5();
        }


        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _md5.Dispose();
            }
        }
    }
}
