using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ZalroRix.Shared.SDK
{
    /// <summary>
    /// The Windows Installer functions the parts call. The installer database exists only on Windows:
    /// outside Windows (Mono) no related product is found and the product code stays empty.
    /// </summary>
    public static class Msi
    {
        private static readonly bool hasMsi = Environment.OSVersion.Platform == PlatformID.Win32NT;

        private const int ErrorNoMoreItems = 259;

        [DllImport("msi.dll", EntryPoint = "MsiEnumRelatedProductsW", CharSet = CharSet.Unicode)]
        private static extern int NativeMsiEnumRelatedProducts(string lpUpgradeCode, int dwReserved, int iProductIndex, StringBuilder lpProductBuf);

        /// <summary>
        /// The product code of the iProductIndex-th installed product with the given upgrade code
        /// (lpProductBuf needs room for 39 characters); 0 when found.
        /// </summary>
        public static int MsiEnumRelatedProducts(string lpUpgradeCode, int dwReserved, int iProductIndex, StringBuilder lpProductBuf)
        {
            return hasMsi ? NativeMsiEnumRelatedProducts(lpUpgradeCode, dwReserved, iProductIndex, lpProductBuf) : ErrorNoMoreItems;
        }
    }
}
