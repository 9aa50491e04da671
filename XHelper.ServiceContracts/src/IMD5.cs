using System;
using System.IO;

namespace XHelper.ServiceContracts
{
    /// <summary>
    /// Disposable: dispose after hashing.
    /// </summary>
    public interface IMD5 : IDisposable
    {
        /* Facade to avoid implicit type conversion hassle with Xamarin */

        byte[] ComputeHash(Stream inputStream);
    }
}
