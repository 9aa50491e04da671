using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace ZalroRix.Shared.SDK
{
    /// <summary>
    /// The profile functions, and where the process runs without kernel32.dll (Mono outside Windows)
    /// their managed form: the INI file is read and written in managed code with the same rules. Section and key names match
    /// without regard to case, blanks around names and values are dropped, a missing file reads as
    /// empty and is created on the first write. The global Kernel32 of EBillInterface hands its
    /// profile calls on to the four public ones.
    /// </summary>
    public static partial class Kernel32
    {
        [DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileSectionNamesA(byte[] lpszReturnBuffer, int nSize, string lpFileName);

        [DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileStringA(string strSection, string strKeyName, string strNull, StringBuilder RetVal, int nSize, string strFileName);

        [DllImport("kernel32.dll")]
        private static extern int WritePrivateProfileStringA(string lpApplicationName, string lpKeyName, string lpString, string lpFileName);

        [DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileSectionA(string lpApplicationName, byte[] lpszReturnBuffer, int nSize, string lpFileName);

        public static int ReadIniString(string section, string key, string defaultValue, StringBuilder retVal, int nSize, string fileName)
        {
            if (hasKernel32)
                return GetPrivateProfileStringA(section, key, defaultValue, retVal, nSize, fileName);

            List<string> lines = ReadIniLines(fileName);
            int start = FindIniSection(lines, section);
            int at = start < 0 ? -1 : FindIniKey(lines, start, key);
            // A missing section or key gives the default, and a null default gives an empty
            // string. The value is everything after the first '=', so a value may itself hold '='.
            string value = at < 0 ? (defaultValue ?? "") : lines[at].Substring(lines[at].IndexOf('=') + 1).Trim();
            // Only a matching pair of quotes is stripped, e.g. "ab" becomes ab. A value that is
            // just one quote character stays as it is.
            if (value.Length > 1 && (value[0] == '"' || value[0] == '\'') && value[value.Length - 1] == value[0])
                value = value.Substring(1, value.Length - 2);
            // One place is left for the terminator, as with the API: with nSize 5, "abcdef"
            // becomes "abcd" and 4 is returned.
            if (value.Length > nSize - 1)
                value = value.Substring(0, nSize - 1);
            // Clears whatever the caller's builder held before.
            retVal.Length = 0;
            retVal.Append(value);
            return value.Length;
        }

        /// <summary>
        /// A null value deletes the key, a null key the whole section.
        /// </summary>
        public static int WriteIniString(string section, string key, string value, string fileName)
        {
            if (hasKernel32)
                return WritePrivateProfileStringA(section, key, value, fileName);

            List<string> lines = ReadIniLines(fileName);
            int start = FindIniSection(lines, section);
            if (start < 0)
            {
                // With no section there is nothing to delete, so this returns 1 and leaves the
                // file untouched.
                if (key == null || value == null)
                    return 1;
                lines.Add("[" + section + "]");
                lines.Add(key + "=" + value);
            }
            else if (key == null)
            {
                // Removes the header and every line up to the next header, including comments and
                // blank lines.
                lines.RemoveRange(start, IniSectionEnd(lines, start) - start);
            }
            else
            {
                int at = FindIniKey(lines, start, key);
                if (at >= 0 && value == null)
                    lines.RemoveAt(at);
                else if (at >= 0)
                    lines[at] = key + "=" + value;
                else if (value != null)
                {
                    // After the last line of the section, not after the blank lines before the next one.
                    int end = IniSectionEnd(lines, start);
                    // For "[a]", "x=1", "", "[b]", end moves back from 3 to 2, so the new key
                    // lands right after x=1. The loop never moves end onto the header.
                    while (end > start + 1 && lines[end - 1].Trim().Length == 0)
                        end--;
                    lines.Insert(end, key + "=" + value);
                }
            }
            // Every line is written back, so comments and blank lines outside the change survive.
            // A missing file is created here.
            File.WriteAllLines(fileName, lines.ToArray(), Encoding.Default);
            return 1;
        }

        public static int ReadIniSectionNames(byte[] buffer, int nSize, string fileName)
        {
            if (hasKernel32)
                return GetPrivateProfileSectionNamesA(buffer, nSize, fileName);

            StringBuilder names = new StringBuilder();
            foreach (string line in ReadIniLines(fileName))
            {
                // Names come in file order, and a duplicated section is listed once for each
                // header.
                string name = IniSectionName(line);
                if (name != null)
                    names.Append(name).Append('\0');
            }
            return ToIniBuffer(names.ToString(), buffer, nSize);
        }

        public static int ReadIniSection(string section, byte[] buffer, int nSize, string fileName)
        {
            if (hasKernel32)
                return GetPrivateProfileSectionA(section, buffer, nSize, fileName);

            List<string> lines = ReadIniLines(fileName);
            int start = FindIniSection(lines, section);
            StringBuilder entries = new StringBuilder();
            // With no section, the loop runs from 0 to 0 and the buffer gets only the terminators.
            int end = start < 0 ? 0 : IniSectionEnd(lines, start);
            for (int i = start + 1; i < end; i++)
            {
                string line = lines[i].Trim();
                if (line.Length > 0 && !line.StartsWith(";"))
                    entries.Append(line).Append('\0');
            }
            return ToIniBuffer(entries.ToString(), buffer, nSize);
        }

        private static List<string> ReadIniLines(string fileName)
        {
            // A missing file reads as no lines.
            return File.Exists(fileName) ? new List<string>(File.ReadAllLines(fileName, Encoding.Default)) : new List<string>();
        }

        private static string IniSectionName(string line)
        {
            line = line.Trim();
            // "[ a ]" gives "a".
            return line.StartsWith("[") && line.EndsWith("]") ? line.Substring(1, line.Length - 2).Trim() : null;
        }

        private static int FindIniSection(List<string> lines, string section)
        {
            // Only the first matching header counts, so later sections with the same name are
            // never read or written.
            return lines.FindIndex(line => string.Equals(IniSectionName(line), section.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        private static int IniSectionEnd(List<string> lines, int start)
        {
            int next = lines.FindIndex(start + 1, line => IniSectionName(line) != null);
            return next < 0 ? lines.Count : next;
        }

        private static int FindIniKey(List<string> lines, int start, string key)
        {
            // eq > 0 means a line that starts with '=' is never a key. The first matching key
            // wins.
            for (int i = start + 1; i < IniSectionEnd(lines, start); i++)
            {
                int eq = lines[i].IndexOf('=');
                if (eq > 0 && string.Equals(lines[i].Substring(0, eq).Trim(), key.Trim(), StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Null-separated list ending in two nulls, cut to the buffer as the API does.
        /// </summary>
        private static int ToIniBuffer(string list, byte[] buffer, int nSize)
        {
            byte[] bytes = Encoding.Default.GetBytes(list);
            // Two bytes are kept for the terminators. With nSize 10 and 12 bytes, 8 are copied and
            // bytes 8 and 9 are zeroed, and 8 is returned.
            int count = Math.Max(0, Math.Min(bytes.Length, nSize - 2));
            Array.Copy(bytes, buffer, count);
            for (int i = count; i < Math.Min(count + 2, nSize); i++)
                buffer[i] = 0;
            return count;
        }
    }
}
