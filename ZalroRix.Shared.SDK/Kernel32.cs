using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace ZalroRix.Shared.SDK
{
    /// <summary>
    /// The kernel32 functions the parts call. Where the process runs without kernel32.dll (Mono outside
    /// Windows) each does in managed code what the API did: the INI files are read and written by
    /// Kernel32.Ini.cs, the debugger check asks the managed debugger, the thread id is the runtime's.
    /// </summary>
    public static partial class Kernel32
    {
        private static readonly bool hasKernel32 = Environment.OSVersion.Platform == PlatformID.Win32NT;

        [DllImport("kernel32.dll", EntryPoint = "IsDebuggerPresent")]
        private static extern int NativeIsDebuggerPresent();

        [DllImport("kernel32.dll", EntryPoint = "GetCurrentThreadId")]
        private static extern uint NativeGetCurrentThreadId();

        /// <summary>
        /// 1 while a debugger is attached, else 0. Outside Windows only a managed debugger can be attached.
        /// </summary>
        public static int IsDebuggerPresent()
        {
            if (hasKernel32)
                return NativeIsDebuggerPresent();
            return Debugger.IsAttached ? 1 : 0;
        }

        /// <summary>
        /// The system id of the calling thread.
        /// </summary>
        public static uint GetCurrentThreadId()
        {
            if (hasKernel32)
                return NativeGetCurrentThreadId();
#pragma warning disable 618
            return (uint)AppDomain.GetCurrentThreadId();
#pragma warning restore 618
        }

        /// <summary>
        /// The value of a key, cut to 254 characters; a missing key gives an empty string, an error null.
        /// </summary>
        public static string GetPrivateProfileString(string section, string keyName, string fileName)
        {
            try
            {
                StringBuilder value = new StringBuilder(255);
                ReadIniString(section, keyName, "", value, 255, fileName);
                return value.ToString();
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static bool WritePrivateProfileString(string section, string keyName, string keyValue, string fileName)
        {
            try
            {
                WriteIniString(section, keyName, keyValue, fileName);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The key/value pairs of a section (at most 8192 bytes); null when the section is empty or missing, or on error.
        /// </summary>
        public static Dictionary<string, string> GetPrivateProfileSection(string fileName, string section)
        {
            try
            {
                byte[] buf = new byte[8192];
                ReadIniSection(section, buf, buf.Length, fileName);
                string[] entries = Encoding.Default.GetString(buf).Split(new char[] { (char)0 }, StringSplitOptions.RemoveEmptyEntries);
                if (entries.Length == 0)
                    return null;
                Dictionary<string, string> result = new Dictionary<string, string>();
                foreach (string entry in entries)
                {
                    string[] keyValue = entry.Split('=');
                    if (keyValue.Length == 2)
                        result.Add(keyValue[0], keyValue[1]);
                }
                return result;
            }
            catch (Exception ex)
            {
                Trace.Write(ex.Message + "\n", "Error");
                return null;
            }
        }
    }
}
