/*
 * Looks up an executable's file version, giving an empty string on any failure.
 */
using System;
using System.Diagnostics;

namespace UpdaterSupport
{
    public class APPSupport
    {
        public static string GetExeVersion(string exeName)
        {
            try
            {
                // Callers pass the name without extension, since ".exe" is appended here.
                return FileVersionInfo.GetVersionInfo(exeName + ".exe").FileVersion;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
