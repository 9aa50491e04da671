using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace ZalroRix.Shared.SDK
{
    public static class StrongNameSignatureValidator
    {
        private static readonly bool hasMscoree = Environment.OSVersion.Platform == PlatformID.Win32NT;

        [DllImport("mscoree.dll", CharSet = CharSet.Unicode)]
        private static extern bool StrongNameSignatureVerificationEx(string wszFilePath, bool fForceVerification, ref bool pfWasVerified);

        /// <summary>
        /// True when the strong-name signature of the assembly file is valid. wasVerified tells whether
        /// the signature was checked (Windows may skip assemblies it is told to trust). Under Mono the
        /// check is Mono's own strong-name verification of the file against its public key.
        /// </summary>
        public static bool Validate(string assemblyFileName, bool forceVerification, ref bool wasVerified)
        {
            if (hasMscoree)
                return StrongNameSignatureVerificationEx(assemblyFileName, forceVerification, ref wasVerified);

            byte[] publicKey = AssemblyName.GetAssemblyName(assemblyFileName).GetPublicKey();
            Type strongName = Type.GetType("Mono.Security.StrongName, Mono.Security, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756");
            if (publicKey == null || publicKey.Length == 0 || strongName == null)
            {
                wasVerified = false;
                return false;
            }
            wasVerified = true;
            object verifier = Activator.CreateInstance(strongName, publicKey);
            return (bool)strongName.GetMethod("Verify", new[] { typeof(string) }).Invoke(verifier, new object[] { assemblyFileName });
        }
    }
}
