using System.Text;

/// <summary>
/// The profile functions hand on to ZalroRix.Shared.SDK.Kernel32, which calls kernel32.dll on Windows
/// and reads and writes the INI file in managed code elsewhere (Mono).
/// </summary>
public partial class Kernel32
{
    private static int ReadIniString(string section, string key, string defaultValue, StringBuilder retVal, int nSize, string fileName)
    {
        return ZalroRix.Shared.SDK.Kernel32.ReadIniString(section, key, defaultValue, retVal, nSize, fileName);
    }

    private static int WriteIniString(string section, string key, string value, string fileName)
    {
        return ZalroRix.Shared.SDK.Kernel32.WriteIniString(section, key, value, fileName);
    }

    private static int ReadIniSectionNames(byte[] buffer, int nSize, string fileName)
    {
        return ZalroRix.Shared.SDK.Kernel32.ReadIniSectionNames(buffer, nSize, fileName);
    }

    private static int ReadIniSection(string section, byte[] buffer, int nSize, string fileName)
    {
        return ZalroRix.Shared.SDK.Kernel32.ReadIniSection(section, buffer, nSize, fileName);
    }
}
