using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using ZalroRix.Shared.SDK;

namespace SELLAZA.CoreLib
{
    /// <summary>
    /// Special folders, INI values and native libraries. The INI values go through ZalroRix.Shared.SDK.Kernel32
    /// (managed outside Windows). Native libraries are Windows DLLs: outside Windows none is loaded.
    /// </summary>
    public static class Win32Functions
    {
        private static readonly bool isWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;

        /// <summary>
        /// Where the system has no shared folder of a kind (Mono outside Windows gives none for the common
        /// documents and the common desktop), the user's own one stands in.
        /// </summary>
        private static readonly Dictionary<Environment.SpecialFolder, Environment.SpecialFolder> OwnFolders = new Dictionary<Environment.SpecialFolder, Environment.SpecialFolder>
        {
            { Environment.SpecialFolder.CommonDocuments, Environment.SpecialFolder.MyDocuments },
            { Environment.SpecialFolder.CommonDesktopDirectory, Environment.SpecialFolder.DesktopDirectory },
        };

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr LoadLibrary(string lpFileName);

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary", SetLastError = true)]
        private static extern bool NativeFreeLibrary(IntPtr hModule);

        /// <summary>
        /// The path of a special folder given by its CSIDL (the values of Environment.SpecialFolder), created
        /// when create is set; an empty string when the system has none.
        /// </summary>
        public static string GetSpecialFolder(int csidl, bool create)
        {
            Environment.SpecialFolder folder = (Environment.SpecialFolder)csidl;
            string path = Environment.GetFolderPath(folder, create ? Environment.SpecialFolderOption.Create : Environment.SpecialFolderOption.None);
            Environment.SpecialFolder own;
            if (path.Length == 0 && OwnFolders.TryGetValue(folder, out own))
            {
                path = Environment.GetFolderPath(own);
                if (create && path.Length > 0)
                    Directory.CreateDirectory(path);
            }
            return path;
        }

        public static string GetCommonDocumentsPath()
        {
            return GetSpecialFolder((int)Environment.SpecialFolder.CommonDocuments, false);
        }

        /// <summary>
        /// The value of a key in an INI file, defaultValue when the key is missing.
        /// </summary>
        public static string GetKeyValue(string section, string key, string defaultValue, string fileName)
        {
            StringBuilder value = new StringBuilder(2048);
            Kernel32.ReadIniString(section, key, defaultValue, value, value.Capacity, fileName);
            return value.ToString();
        }

        /// <summary>
        /// Writes a key of an INI file (the file is created when missing).
        /// </summary>
        public static bool WriteValue(string section, string key, string value, string fileName)
        {
            return Kernel32.WriteIniString(section, key, value, fileName) != 0;
        }

        /// <summary>
        /// The handle of a loaded native library; an ApplicationException naming the file and the reason when it
        /// cannot be loaded.
        /// </summary>
        public static IntPtr LoadWin32Library(string fileName)
        {
            IntPtr hModule = isWindows ? LoadLibrary(fileName) : IntPtr.Zero;
            if (hModule == IntPtr.Zero)
                throw new ApplicationException(string.Format("The library {0} could not be loaded: {1}", fileName, isWindows
                    ? new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error()).Message : "no native Windows library is loaded outside Windows."));
            return hModule;
        }

        public static IntPtr GetProcAddress32(IntPtr hModule, string functionName)
        {
            return isWindows && hModule != IntPtr.Zero ? GetProcAddress(hModule, functionName) : IntPtr.Zero;
        }

        public static bool FreeLibrary(IntPtr hModule)
        {
            return isWindows && hModule != IntPtr.Zero && NativeFreeLibrary(hModule);
        }

        /// <summary>
        /// Loads the library (its handle goes to hModule, for FreeLibrary) and returns its function as a
        /// delegate, null when the library or the function is missing.
        /// </summary>
        public static T GetMethodeDelegateFromDll<T>(string dllName, string functionName, ref IntPtr hModule) where T : Delegate
        {
            hModule = isWindows ? LoadLibrary(dllName) : IntPtr.Zero;
            IntPtr function = GetProcAddress32(hModule, functionName);
            return function == IntPtr.Zero ? null : Marshal.GetDelegateForFunctionPointer<T>(function);
        }

        /// <summary>
        /// Text of the OEM code page that was read as ANSI characters, turned into the ANSI characters it means.
        /// </summary>
        public static string OemToCharEx(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            TextInfo codePages = CultureInfo.CurrentCulture.TextInfo;
            return Encoding.GetEncoding(codePages.OEMCodePage).GetString(Encoding.GetEncoding(codePages.ANSICodePage).GetBytes(text));
        }
    }
}
