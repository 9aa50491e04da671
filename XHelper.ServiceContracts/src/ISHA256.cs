using System;

namespace XHelper.ServiceContracts
{
    /// <summary>
    /// Hashes text; the implementation picks the text encoding, which must stay the same for hashes
    /// to match.
    /// </summary>
    public interface ISHA256 : IDisposable
    {
        /* Facade to avoid implicit type conversion hassle with Xamarin */

        byte[] ComputeHash(string string2Hash);
    }
}
