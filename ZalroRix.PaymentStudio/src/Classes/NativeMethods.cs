using System;
using ZalroRix.Shared.SDK;


namespace ZalroRix.PaymentStudio.Classes
{
	/// <summary>
    /// Validates assemblies via Strong name signature validation (SNSV)
	/// </summary>
	public sealed class NativeMethods
	{
        /// <summary>
        /// Prevents instantiation
        /// </summary>
	    private NativeMethods()
		{
		}


		/// <summary>
        /// Determines whether [is unmanaged debugger present].
		/// </summary>
        /// <returns>
        /// 	<c>true</c> if [is unmanaged debugger present]; otherwise, <c>false</c>.
        /// </returns>
		public static bool UnmanagedDebuggerPresent()
		{
			// IsDebuggerPresent reports only a debugger attached to this process. Any return value
			// other than exactly 1 is read as false.
			return ((Kernel32.IsDebuggerPresent()) == 1); //(BOOL = WIN32 = 4 bytes / 32 bit = int)
		}


		/// <summary>
        /// Will determine if a signed assembly passes signature validation as the system's
        /// loader will (within an AppDomain with Evidence).
		/// </summary>
		/// <param name="assemblyName">Fully qualified file path to an assembly</param>
		/// <param name="forceVerification">
        /// Setting to <c>true</c> will force verification even if reg-disabled; worthless
        /// on 64 bit OS's sometimes
		/// </param>
		/// <param name="wasVerified">
		/// This is set to <c>true</c> if pfWasVerified is not NULL and the verification is attempted.
		/// This will, most likely, always only matter for 32 bit OSes, as the registry entry
		/// that could force verification stops working on Windows64-bit platform.
		/// </param>
		/// <returns>
		/// <c>true</c> if signature verified correctly
		/// </returns>
		public static bool CheckSignature(string assemblyName, bool forceVerification, ref bool wasVerified)
		{
			// Read wasVerified as well as the result. As documented above, it shows whether
			// verification was attempted, which forceVerification cannot always force.
			return StrongNameSignatureValidator.Validate(assemblyName, forceVerification, ref wasVerified);
		}
	}
}
