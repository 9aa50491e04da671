/*
 * Gathers Win32 imports and wrappers for INI-style settings files. The eBill constructor reads its
 * endpoint overrides through GetPrivateProfileString. Each wrapper catches exceptions and returns
 * a fallback: null, false, an empty list or a null dictionary. The read wrappers fill fixed-size
 * buffers and split the returned text into strings or key/value pairs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SELLAZA.Logger;
using System.Diagnostics;
using System.Runtime.InteropServices;

public partial class Kernel32
{
    [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
    public static extern int IsDebuggerPresent();

    [DllImport("KERNEL32.DLL")]
    public static extern uint GetCurrentThreadId();

    [DllImport("kernel32.dll")]
    public static extern int GetPrivateProfileSectionNamesA(byte[] lpszReturnBuffer, int nSize, string lpFileName);

    [DllImport("kernel32.dll")]
    public static extern int GetPrivateProfileStringA(string strSection,
                                                      string strKeyName, string strNull, System.Text.StringBuilder RetVal,
                                                      int nSize, string strFileName);
    [DllImport("kernel32.dll")]
    public static extern int WritePrivateProfileStringA(String lpApplicationName, String lpKeyName, String lpString, String lpFileName);

    [DllImport("kernel32.dll")]
    public static extern int GetPrivateProfileSectionA(string lpApplicationName, byte[] lpszReturnBuffer, int nSize, string lpFileName);

    /// <summary>
    /// Returns the value as text, or null if the read throws. Callers that take Length on the
    /// result must expect that null.
    /// </summary>
    public static string GetPrivateProfileString(string Section, string KeyName, string fileName)
    {
        try
        {
            // Capacity of 255 characters, passed along as the size limit, so a longer value does
            // not fit whole.
            System.Text.StringBuilder key_value = new System.Text.StringBuilder(255);
            Kernel32.ReadIniString(Section, KeyName, "", key_value, 255, fileName);
            return key_value.ToString();
        }
        catch(Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Reports only whether the write call threw, not whether the file changed.
    /// </summary>
    public static bool WritePrivateProfileString(string Section, string KeyName, string KeyValue, string fileName)
    {
        try
        {
            Kernel32.WriteIniString(Section, KeyName, KeyValue, fileName);
            return true;
        }
        catch(Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Instance method, unlike the other wrappers. It returns an empty list on failure.
    /// </summary>
    public System.Collections.ArrayList GetPrivateProfileSectionNames(string fileName)
    {
        System.Collections.ArrayList SectionList = new System.Collections.ArrayList();

        try
        {
            byte[] buf = new byte[1024];
            Kernel32.ReadIniSectionNames(buf,buf.Length,fileName);
            // Names come back separated by NUL characters, so splitting on NUL and dropping empty
            // pieces leaves just the names.
            string[] tmp = System.Text.Encoding.Default.GetString(buf).Split((char) 0);
           
            foreach(string entry in tmp)
                if (entry!=string.Empty)
                    SectionList.Add(entry);

                return SectionList;
        }
        catch
        {
            return SectionList;
        }
    
    }

    /// <summary>
    /// Returns null when the section yields no entries or any step throws.
    /// </summary>
    public static System.Collections.Generic.Dictionary<string, string> GetPrivateProfileSection(string fileName, string section)
    {
        System.Collections.Generic.Dictionary<string, string> result = null;
        
        try
        {
            byte[] buf = new byte[8192];
            Kernel32.ReadIniSection(section, buf, buf.Length, fileName);
            // NUL-separated "key=value" entries; the zeroed tail of the buffer is dropped as empty
            // pieces.
            string[] entries = System.Text.Encoding.Default.GetString(buf).Split(new char[]{(char)0}, StringSplitOptions.RemoveEmptyEntries);
            if(entries.Length >= 1)
            {
                result = new System.Collections.Generic.Dictionary<string, string>();
                foreach(string entry in entries)
                {
                    // An entry with more than one '=' splits into three or more parts and is
                    // skipped, as is one without '='.
                    string[] keyValue = entry.Split(new char[]{'='});                        
                    if(keyValue.Length == 2)
                    {
                        string key = keyValue[0];
                        string value = keyValue[1];
                        // A repeated key makes Add throw; the catch then discards the whole
                        // dictionary and returns null.
                        result.Add(key, value);
                    }
                }
            }
        }
        catch(Exception ex)
        {
            result = null;
            Trace.Write(ex.Message + "\n", "Error");
        }
        
        return result;
    }
}
