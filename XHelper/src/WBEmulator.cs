using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

/// <summary>
/// Browser emulation level of the embedded IE WebBrowser for this program, kept per user in the
/// FEATURE_BROWSER_EMULATION registry key under the program's file name.
/// </summary>
public static class WBEmulator
{
    private const string BrowserEmulationKey = @"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION";

    public static bool IsBrowserEmulationSet()
    {
        using (var key = Registry.CurrentUser.OpenSubKey(BrowserEmulationKey, false))
        {
            return key?.GetValue(ProgramName) != null;
        }
    }

    public static bool SetBrowserEmulationVersion()
    {
        return SetBrowserEmulationVersion(BrowserEmulationVersion.Version11);
    }

    public static bool SetBrowserEmulationVersion(BrowserEmulationVersion version)
    {
        try
        {
            using (var key = Registry.CurrentUser.CreateSubKey(BrowserEmulationKey))
            {
                if (version == BrowserEmulationVersion.Default)
                {
                    key.DeleteValue(ProgramName, false);
                }
                else
                {
                    key.SetValue(ProgramName, (int)version, RegistryValueKind.DWord);
                }
                return true;
            }
        }
        catch (UnauthorizedAccessException)
        {
            return false;
        }
    }

    private static string ProgramName => Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName);
}
