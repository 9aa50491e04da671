/*
 * Forwards a pain.008 status update to a native function in the DLL named by StatusMessagesDll,
 * loading the library for each call and releasing it in a finally block. The function is resolved
 * by name into a cdecl delegate, and a nullable creation time is turned into a string before the
 * call.
 */
namespace ZalroRix.Shared.PayMaker32Interface
{
    using ZalroRix.Shared.SDK;
    using SELLAZA.CoreLib;
    using System;
    using System.Runtime.InteropServices;

    public class WinFaktura
    {
        private const string StatusMessagesDll = "SELLAZACppUtilities.dll";

        /// <summary>
        /// Must match the native export's cdecl signature; the delegate type name SetPain008Status
        /// is also the export name looked up.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int SetPain008Status(string MandatorPath, string MsgId, string BLVLId, string CLVLId, string EndToEndId, string Status, string StatusDateTime, string StatusReason);

        /// <summary>
        /// Returns -1 when the export cannot be resolved, otherwise the native function's return
        /// value. A null creation time is passed as an empty string; a set one uses
        /// DateTime.ToString(), so its text follows the current culture.
        /// </summary>
        public static int WinFakturaSetPain008Status(string MandatorPath, string MsgId, string BLVLId, string CLVLId, string EndToEndId, string Status, DateTime? messageCreationDateTime, string StatusReason)
        {
            IntPtr intPtr = IntPtr.Zero;
            string text = "";
            if (messageCreationDateTime.HasValue)
            {
                text = messageCreationDateTime.Value.ToString();
            }
            int result;
            try
            {
                // intPtr receives the module handle by ref, so the finally block can free it even
                // when resolution or the call fails.
                WinFaktura.SetPain008Status methodeDelegateFromDll = Win32Functions.GetMethodeDelegateFromDll<WinFaktura.SetPain008Status>(StatusMessagesDll, typeof(WinFaktura.SetPain008Status).Name, ref intPtr);
                if (methodeDelegateFromDll == null)
                {
                    result = -1;
                }
                else
                {
                    MandatorPath.Replace("\\", "\\\\");
                    result = methodeDelegateFromDll(MandatorPath, MsgId, BLVLId, CLVLId, EndToEndId, Status, text, StatusReason);
                }
            }
            finally
            {
                // Skipped when loading failed and the handle stayed IntPtr.Zero.
                if (intPtr != IntPtr.Zero)
                {
                    Win32Functions.FreeLibrary(intPtr);
                }
            }
            return result;
        }
    }
}
