/*
 * Wraps the Win32 ini-file functions from kernel32 through P/Invoke and turns their raw buffers
 * into .NET strings, lists and dictionaries. The static string reader is the one WebStamp uses to
 * load its settings, and the section readers decode the null-separated ANSI blocks that the native
 * calls fill. Exceptions inside the wrappers are caught and become null, false or an empty list
 * instead of propagating.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

public class Kernel32
{   
    [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
    public static extern int IsDebuggerPresent();
    [DllImport("KERNEL32.DLL")]
    public static extern UInt32 GetCurrentThreadId();
    [DllImport("kernel32.dll")]
    public static extern int GetPrivateProfileSectionNamesA(byte[] lpszReturnBuffer, int nSize, string lpFileName);
    [DllImport("kernel32.dll")]
    public static extern int GetPrivateProfileStringA(string strSection, string strKeyName, string strNull, StringBuilder RetVal, int nSize, string strFileName);
    [DllImport("kernel32.dll")]
    public static extern int WritePrivateProfileStringA(string lpApplicationName, string lpKeyName, string lpString, string lpFileName);
    [DllImport("kernel32.dll")]
    public static extern int GetPrivateProfileSectionA(string lpApplicationName, byte[] lpszReturnBuffer, int nSize, string lpFileName);

    /// <summary>
    /// Reads one value into a 255-character buffer with an empty default, so a missing key or file
    /// gives "" rather than null; null comes back only if the call itself throws.
    /// </summary>
    public static string GetPrivateProfileString(string Section, string KeyName, string fileName)
    {
        try
        {
            StringBuilder localBuffer = new StringBuilder(255);
            int result = GetPrivateProfileStringA(Section, KeyName, "", localBuffer, 255, fileName);

            return localBuffer.ToString();
        }
        catch (Exception ex)
        {
            return null;
        }
    }

    /// <summary>
    /// Returns true whenever the native call completes without throwing, whatever integer it
    /// returns.
    /// </summary>
    public static bool WritePrivateProfileString(string Section, string KeyName, string KeyValue, string fileName)
    {
        try
        {
            int done = WritePrivateProfileStringA(Section, KeyName, KeyValue, fileName);
            return true;
        }
        catch (Exception ex)
        {
            return false;
        }
    }

    /// <summary>
    /// Loads all the section names of the ini file into an arraylist
    /// </summary>
    /// <param name="fileName">The ini file to read from</param>
    public System.Collections.ArrayList GetPrivateProfileSectionNames(string fileName)
    {

        System.Collections.ArrayList al = new System.Collections.ArrayList();

        try
        {
            byte[] buffer = new byte[1024];

            GetPrivateProfileSectionNamesA(buffer, buffer.Length, fileName);

            // The native call fills the buffer with names separated by '\0' and padded with zeros,
            // so splitting on '\0' and dropping empty pieces turns "A\0B\0\0\0" into A and B.
            string[] tmp = Encoding.Default.GetString(buffer).Split(new Char());

            foreach (string entry in tmp)
            {
                if (entry != String.Empty)
                    al.Add(entry);
            }
            return al;
        }
        catch (Exception ex)
        {
            return al;
        }
    }

    public static Dictionary<string, string> GetPrivateProfileSection(string fileName, string section)
    {
        Dictionary<string, string> returnDictionary = null;

        try
        {
            byte[] buffer = new byte[8192];

            GetPrivateProfileSectionA(section, buffer, buffer.Length, fileName);

            // Each entry arrives as key=value followed by '\0'; removing empty pieces discards the
            // zero padding, and a section with no entries leaves the result null.
            string[] tmp = Encoding.Default.GetString(buffer).Split(new Char(), StringSplitOptions.RemoveEmptyEntries);
            if (tmp.Length >= 1)
            {
                returnDictionary = new Dictionary<string, string>();

                foreach (string item in tmp)
                {
                    // Only the first '=' separates the key; later ones stay part of the
                    // value.
                    string[] entry = item.Split(new Char[] { '=' }, 2);
                    // Lines without '=' are skipped; a repeated key makes Add throw, which the
                    // catch turns into a null result for the whole section.
                    if (entry.Length == 2)
                    {
                        string key = entry[0];
                        string value = entry[1];

                        returnDictionary.Add(key, value);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            returnDictionary = null;
            Trace.Write(ex.Message + "\n", "Error");
        }

        return returnDictionary;
    }
}
