using System;

namespace XHelper.ServiceContracts
{
    /// <summary>
    /// Disposable PBKDF2 facade; successive GetBytes calls continue the same output unless Reset is
    /// called.
    /// </summary>
    public interface IRfc2898DeriveBytes : IDisposable
    {
        /// <summary>
        /// Facade that replaces Rfc2898DeriveBytes IterationCount
        /// </summary>
        int IterationCount { get; set; }

        /// <summary>
        /// Facade that replaces Rfc2898DeriveBytes Salt
        /// Salt property in the wrappers AssignSalt
        /// </summary>
        byte[] Salt { get; set; }

        /// <summary>
        /// Provides a pseudo-random key from a password, salt and iteration count.
        /// </summary>
        byte[] GetBytes(int cb);

        /// <summary>
        /// Present on the facade so implementations can override it.
        /// </summary>
        int GetHashCode();

        /// <summary>
        /// Resets the state of the operation.
        /// </summary>
        void Reset();
    }
}
