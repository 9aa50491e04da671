/*
 * Static helpers used across the application. They cover date strings in yyyyMMdd and dd.MM.yyyy
 * form, amount formatting and rounding, and compacting address lines. They also read and write
 * settings from an XML config, the app config, hashtables and the registry, hash passwords, drive
 * WinForms list boxes, menus and text boxes, read and write members by reflection over dotted
 * paths, and clean up folders, set folder ACLs and log through LogManager. Most methods stand
 * alone, but a few call each other: the string amount formatter parses and hands off to the double
 * overload, StackAdressePO compacts lines with StackAdresse first, and VerifyPasswordHash
 * re-derives with GetPasswordHash using the salt GetPasswordHashString stored. The reflection
 * pair, EmptyFolder and TryRecursiveDelete recurse on themselves, and the class's own fields are
 * only the four binding-flag constants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Text;
using System.Security.Cryptography;
using System.Data;
using System.Runtime.InteropServices;
using System.Collections;
using Ionic.Zip;
using System.Drawing;
using AutoMapper;
using System.Reflection;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Drawing.Imaging;
using System.Configuration;
using System.Security;
using System.Security.Permissions;
using Microsoft.Win32;
using ZalroRix.Shared.Core.Extensions;
using ZalroRix.Shared.Core.Log;
using SELLAZA.CoreLib;
using SELLAZA.Sia;


namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// Handles general utilities
    /// </summary>
    public class Utilities : SELLAZA.CoreLib.Utility
    {
        // static BindingFlags
        private const BindingFlags bindingFlags_GetFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetField;
        /// <summary>
        /// Each set matches instance members, public and non-public, so the reflection helpers
        /// below never find static fields or properties.
        /// </summary>
        private const BindingFlags bindingFlags_SetFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.SetField;
        private const BindingFlags bindingFlags_GetProperties = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty;
        private const BindingFlags bindingFlags_SetProperties = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.SetProperty;


        // Formats a "Datum" element
        public static string FormatDatum(string strDatum)
        {
            // Converts in both directions, checking only length and dot positions, never that the
            // characters are digits: the 8-character "20050131" becomes "31.01.2005", and the
            // 10-character "31.01.2005" with dots at index 2 and 5 becomes "20050131".
            if (strDatum.Length == 8)
            {
                return string.Format("{0}.{1}.{2}",
                    strDatum.Substring(6, 2),
                    strDatum.Substring(4, 2),
                    strDatum.Substring(0, 4));

            }
            else if (strDatum.Length == 10
                && strDatum.Substring(2, 1) == "."
                && strDatum.Substring(5, 1) == ".")
            {
                return string.Format("{0}{1}{2}",
                    strDatum.Substring(6, 4),
                    strDatum.Substring(3, 2),
                    strDatum.Substring(0, 2));

            }

            // Any other length or separator layout, including the empty string, yields the empty
            // string instead of throwing.
            return string.Empty;
        }


        // Gets the current localized weekday name of DayOfWeek
        public static string GetLocalizedWeekdayName(DayOfWeek d)
        {
            // get a sample date when the specific DayOfWeek has been on that day
            DateTime current = DateTime.Today;
            // Steps forward from today until the weekday matches, which takes at most six steps,
            // so the loop always ends. The date's year and month play no part in the result.
            while (current.DayOfWeek != d)
            {
                current = current.AddDays(1);
            }

            // The "dddd" pattern formats with the current thread culture, which is what makes the
            // name localized.
            return current.ToString("dddd");
        }


        // Formats an nullable double (e.g. 17,45)
        public static string ConvertAmountToString(Double? amount)
        {
            string result = "";
            // A null amount yields the empty string, not "0.00".
            if (amount != null)
            {
                // The value is first rounded to five decimals and then formatted with two. The
                // decimal separator comes from the provider returned by
                // Constants.GetNumberFormatDecimalPoint rather than the current culture, so 17.4
                // becomes 17 and 40 joined by that provider's separator.
                result = string.Format(Constants.GetNumberFormatDecimalPoint(), "{0:F2}", System.Math.Round((double)amount, 5));
            }
            return result;
        }

        // Formats an (nullable) string (e.g. 17.45 or 17,45 or 17,45)
        public static string ConvertAmountToString(string amount)
        {
            string result = "";
            if (!string.IsNullOrEmpty(amount))
            {
                double dParsedAmount = 0;
                // Parsing uses the current culture. Null, empty or unparsable input leaves the
                // result empty rather than throwing, and a parsed value goes through the double
                // overload so both overloads produce identical formatting.
                if (double.TryParse(amount, out dParsedAmount))
                {
                    result = ConvertAmountToString(dParsedAmount);
                }
            }
            return result;
        }


        // Parses a date in the form "yyyyMMdd" or "dd.MM.yyyy" into a DateTime (e.g. 20050131 or 31.01.2005)
        public static DateTime FormatDatumDate(string strDatum)
        {
            try
            {
                int jahr, monat, tag;
                // Exactly 8 characters means yyyyMMdd. Every other length is read by position as
                // dd.MM.yyyy, and the characters at index 2 and 5 are not checked, so "31-01-2005"
                // parses too.
                if (strDatum.Length == 8)
                {
                    tag = Convert.ToInt16(strDatum.Substring(6, 2));
                    monat = Convert.ToInt16(strDatum.Substring(4, 2));
                    jahr = Convert.ToInt16(strDatum.Substring(0, 4));
                }
                else
                {
                    tag = Convert.ToInt16(strDatum.Substring(0, 2));
                    monat = Convert.ToInt16(strDatum.Substring(3, 2));
                    jahr = Convert.ToInt16(strDatum.Substring(6, 4));
                }

                // Impossible dates such as "20050231" make the constructor throw and land in the
                // catch below.
                return new DateTime(jahr, monat, tag);
            }
            catch
            {
                // Every failure, whether from null, a string too short, non-digits or an invalid
                // date, returns new DateTime(), which is DateTime.MinValue (01.01.0001). Callers
                // must test for that value instead of catching an exception.
                return new DateTime();
            }
        }

        /// <summary>
        /// Produces a six-digit yyMMdd string from either input layout that FormatDatumDate
        /// accepts.
        /// </summary>
        public static string FormatDatumDTA(string strDatum)
        {
            try
            {
                if (strDatum.Length == 8)
                {
                    // yyyyMMdd input drops the century: "20050131" gives "05", "01", "31", so
                    // "050131".
                    return string.Format("{0:00}{1:00}{2:00}",
                        strDatum.Substring(2, 2),
                        strDatum.Substring(4, 2),
                        strDatum.Substring(6, 2));
                }
                else
                {
                    // Any other length is read as dd.MM.yyyy. Index 8 holds the last two year
                    // digits, so "31.01.2005" also gives "050131".
                    return string.Format("{0:00}{1:00}{2:00}",
                        strDatum.Substring(8, 2),
                        strDatum.Substring(3, 2),
                        strDatum.Substring(0, 2));
                }
            }
            catch
            {
                // Null or a string too short for the substrings returns six zeros instead of
                // throwing.
                return "000000";
            }
        }

        /// <summary>
        /// Compacts four address lines in place so the non-empty ones move to the top in their
        /// original order and the rest become empty. For example ("", "A", "", "B") becomes ("A",
        /// "B", "", "") and the method returns 2. Each argument must be non-null, because Length is
        /// read on all four.
        /// </summary>
        public static int StackAdresse(ref string strA1, ref string strA2, ref string strA3, ref string strA4)
        {
            string[] strA = new string[4];

            int count = 0;

            if (strA1.Length > 0)
            {
                strA[count] = strA1;
                count++;
            }

            if (strA2.Length > 0)
            {
                strA[count] = strA2;
                count++;
            }

            if (strA3.Length > 0)
            {
                strA[count] = strA3;
                count++;
            }

            if (strA4.Length > 0)
            {
                strA[count] = strA4;
                count++;
            }

            // Slots that received no line stay null in the array and are written back as empty
            // strings, never null.
            strA1 = (strA[0] == null) ? string.Empty : strA[0];
            strA2 = (strA[1] == null) ? string.Empty : strA[1];
            strA3 = (strA[2] == null) ? string.Empty : strA[2];
            strA4 = (strA[3] == null) ? string.Empty : strA[3];

            return count;
        }

        /// <summary>
        /// After compacting, treats the last non-empty line as the postal-code-and-town line. It
        /// removes that line from the address and splits it into plz and ort.
        /// </summary>
        public static void StackAdressePO(ref string strA1, ref string strA2, ref string strA3, ref string strA4, ref string plz, ref string ort)
        {
            string po = string.Empty;

            StackAdresse(ref strA1, ref strA2, ref strA3, ref strA4);

            if (strA4.Length > 0)
            {
                po = strA4;
                strA4 = string.Empty;
            }
            else if (strA3.Length > 0)
            {
                po = strA3;
                strA3 = string.Empty;
            }
            else if (strA2.Length > 0)
            {
                po = strA2;
                strA2 = string.Empty;
            }
            else
            {
                po = strA1;
                strA1 = string.Empty;
            }

            // Splits only when a space exists at index 10 or earlier. "1234 Town" gives plz "1234"
            // and ort "Town". A leading space gives an empty plz and the rest as ort.
            if (po.IndexOf(' ') > -1 && po.IndexOf(' ') <= 10)
            {
                plz = po.Substring(0, po.IndexOf(' '));
                ort = po.Substring(po.IndexOf(' ') + 1);
            }
            else
            {
                // With no space, or with the first space past index 10, the whole line becomes ort
                // and plz keeps whatever value the caller passed in.
                ort = po;
            }
        }

        public static bool IsInteger(string theValue)
        {
            int i = 0;
            // Uses the default integer style and current culture, so surrounding white space and a
            // leading sign are accepted. Null, empty and values outside the Int32 range return
            // false.
            return Int32.TryParse(theValue, out i);
        }

        public static string ByteArrayToString(byte[] arr, System.Text.Encoding encoding)
        {
            string s = null;
            if (arr != null)
            {
                // A null array yields null rather than an empty string, and the caller must supply
                // a non-null encoding.
                s = encoding.GetString(arr);
            }
            return s;
        }

        public static string ByteArrayToString(byte[] arr)
        {
            string s = null;
            if (arr != null)
            {
                // ASCII decoding turns every byte above 0x7F into '?', so text in any other
                // encoding loses its non-ASCII characters here.
                s = new System.Text.ASCIIEncoding().GetString(arr);
            }
            return s;
        }

        public static long GetProfileLong(string strSection, string strKey, long nDefault, Xmlconfig xmlFile)
        {
            try
            {
                // Any exception raised while looking up the section or key through Xmlconfig is
                // swallowed by the catch and turns into nDefault, exactly like an empty value or
                // text that does not parse as Int64.
                string strValue = xmlFile.Settings[strSection][strKey].Value;
                if (strValue.Length == 0)
                {
                    return nDefault;
                }
                long retValue;
                if (Int64.TryParse(strValue, out retValue))
                {
                    return retValue;
                }

                return nDefault;
            }
            catch
            {
                return nDefault;
            }
        }

        public static int GetProfileInt(string strSection, string strKey, int nDefault, Xmlconfig xmlFile)
        {
            try
            {
                // Same rules as GetProfileLong, but values outside the Int32 range fail TryParse
                // and return nDefault.
                string strValue = xmlFile.Settings[strSection][strKey].Value;
                if (strValue.Length == 0)
                {
                    return nDefault;
                }

                int retValue;
                if (Int32.TryParse(strValue, out retValue))
                {
                    return retValue;
                }

                return nDefault;
            }
            catch
            {
                return nDefault;
            }
        }

        public static void WriteProfileString(string strSection, string strKey, string strValue, Xmlconfig xmlFile)
        {
            // A null key removes the whole section with all its keys, and a null value removes
            // only that key. Otherwise the value is set.
            if (strKey == null)
            {
                //Delete a whole Section with all Keys+Values
                xmlFile.Settings[strSection].Remove();
            }
            else
            {
                if (strValue == null)
                {
                    xmlFile.Settings[strSection][strKey].Remove();
                }
                else
                {
                    xmlFile.Settings[strSection][strKey].Value = strValue;
                }
            }
            // Commit runs after every one of the three cases, so each call persists immediately.
            // Several writes in a row therefore cause several commits.
            xmlFile.Commit();
        }

        /// <summary>
        /// Returns true only when the current process is named "devenv". It is meant for code that
        /// must behave differently while hosted in the designer.
        /// </summary>
        public static bool DesignMode()
        {
            // Hilfsmethode Siehe http://msdn2.microsoft.com/en-us/library/system.componentmodel.component.designmode.aspx
            return System.Diagnostics.Process.GetCurrentProcess().ProcessName == "devenv";
        }

        /// <summary>
        /// The text box is masked when PasswordChar is the dot character 0x25CF, and '\0' switches
        /// masking off so the text shows plainly. Any other current mask character, or none, is
        /// switched to the dot.
        /// </summary>
        public static void TogglePasswordChar(TextBox tb)
        {
            // Password-Chars ein und ausschalten
            if (tb.PasswordChar == 9679)   //● (0x25CF)      
            {
                tb.PasswordChar = '\0';
            }
            else
            {
                tb.PasswordChar = '●';    //● (0x25CF)
            }
        }

        public static string GetMd5HashString(string str)
        {
            // The 16 MD5 bytes are rendered as uppercase hex with "X2", giving a fixed
            // 32-character string. VerifyPasswordHash compares stored values of that form
            // case-sensitively.
            byte[] bytes = GetMd5Hash(str);

            StringBuilder s = new StringBuilder();

            // Each byte of a hash is converted to a hexadecimal string and concatenated with the others.
            for (int i = 0; i < bytes.Length; i++)
            {
                s.Append(bytes[i].ToString("X2"));
            }

            return s.ToString();
        }

        private static byte[] GetMd5Hash(string str)
        {
            // Convert a String for digestion
            System.Text.Encoder encoder = System.Text.Encoding.Unicode.GetEncoder();
            // Encoding.Unicode is UTF-16 little-endian, two bytes per char. "A" is therefore
            // hashed as the bytes 41 00, not as the single ASCII byte, and any stored MD5 value
            // depends on this byte layout.
            byte[] bytes = new byte[str.Length * 2];
            encoder.GetBytes(str.ToCharArray(), 0, str.Length, bytes, 0, true);

            using (var md5Hasher = new MD5CryptoServiceProvider())
            {
                return md5Hasher.ComputeHash(bytes);
            }
        }

        /// <summary>
        /// The stored form of a user password: 16 random salt bytes followed by 20 bytes of PBKDF2 (HMAC-SHA256,
        /// 100000 rounds) over the password, as 48 Base64 characters (the User table's PasswordHash holds 50).
        /// </summary>
        public static string GetPasswordHashString(string password)
        {
            byte[] salt = new byte[16];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(salt);
            }
            // The salt is placed before the derived bytes, giving 16 + 20 = 36 bytes.
            // VerifyPasswordHash relies on that order when it takes the first 16 bytes back as the
            // salt.
            return Convert.ToBase64String(salt.Concat(GetPasswordHash(password, salt)).ToArray());
        }

        /// <summary>
        /// Whether the password gives the stored hash: the form of GetPasswordHashString, or the unsalted
        /// GetMd5HashString (32 characters) that user databases of older versions hold.
        /// </summary>
        public static bool VerifyPasswordHash(string password, string passwordHash)
        {
            // Only a length of exactly 48 is treated as salted PBKDF2. Null, 32-character MD5 hex
            // and any other length fall back to comparing the unsalted MD5 string, so a null
            // stored hash never matches.
            if (passwordHash == null || passwordHash.Length != 48)
            {
                return GetMd5HashString(password) == passwordHash;
            }
            // A 48-character string that is not valid Base64 makes FromBase64String throw a
            // FormatException, which is not caught here.
            byte[] stored = Convert.FromBase64String(passwordHash);
            byte[] hash = GetPasswordHash(password, stored.Take(16).ToArray());
            // All 20 bytes are OR-ed together before the result is checked, so the loop has no
            // early exit at the first differing byte.
            int difference = 0;
            for (int i = 0; i < hash.Length; i++)
            {
                difference |= hash[i] ^ stored[16 + i];
            }
            return difference == 0;
        }

        private static byte[] GetPasswordHash(string password, byte[] salt)
        {
            // Generation and verification share this one derivation. Changing the iteration count,
            // the hash algorithm or the 20-byte length would make every stored PBKDF2 hash fail to
            // verify.
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, salt, 100000, HashAlgorithmName.SHA256))
            {
                return pbkdf2.GetBytes(20);
            }
        }


        public static void MoveSelectedListBoxItems(ListBox lbSource, ListBox lbDest)
        {
            // The selected items are copied into an array before any removal, because removing
            // items changes the SelectedItems collection.
            object[] selItems = new object[lbSource.SelectedItems.Count];

            lbSource.SelectedItems.CopyTo(selItems, 0);
            lbDest.Items.AddRange(selItems);

            // Removal runs from the highest selected index down, so earlier indices stay valid
            // while items are removed. Going upward would shift positions and remove the wrong
            // items.
            for (int i = lbSource.SelectedItems.Count - 1; i >= 0; i--)
            {
                lbSource.Items.RemoveAt(lbSource.SelectedIndices[i]);
            }
        }

        public static void MoveAllListBoxItems(ListBox lbSource, ListBox lbDest)
        {
            object[] selItems = new object[lbSource.Items.Count];

            lbSource.Items.CopyTo(selItems, 0);
            lbDest.Items.AddRange(selItems);
            // All items are copied into the destination before the source is cleared, so none are
            // lost and their order is preserved.
            lbSource.Items.Clear();
        }

        public static string GetProductTitle()
        {
            // A fixed title literal, the same one GetHTTPFile sends as its user agent.
            return "PayMaker";
        }

        public static int HiWord(int number)
        {
            // For a non-negative number this is the upper 16 bits, so 0x00120034 gives 0x12. For a
            // negative number the arithmetic shift keeps the sign, so -65536 (0xFFFF0000) gives -1
            // and not 0xFFFF.
            return (number & 0x80000000) == 0x80000000 ? number >> 16 : (number >> 16) & 0xffff;
        }

        public static int LoWord(int number)
        {
            // Always the lower 16 bits as a value from 0 to 65535. 0x00120034 gives 0x34, and -1
            // gives 65535.
            return number & 0xffff;
        }

        public static string GetSafeConfigurationSettings(string key, string defaultValue)
        {
            // AppSettings returns null only when the key is absent. A key that is present with an
            // empty value returns the empty string, not defaultValue.
            string result = System.Configuration.ConfigurationManager.AppSettings[key];
            if (result == null)
            {
                result = defaultValue;
            }

            return result;
        }

        public static string GetSafeHashtableString(Hashtable table, string key, string defaultValue)
        {
            // A missing key and a key stored with a null value both return defaultValue.
            if (table[key] == null)
            {
                return defaultValue;
            }

            return table[key].ToString();
        }

        public static int GetSafeHashtableInt(Hashtable table, string key, int defaultValue)
        {
            if (table[key] == null)
            {
                return defaultValue;
            }

            // The stored value is converted to text and parsed, so both a boxed 12 and the string
            // "12" give 12. Text such as "abc" gives defaultValue.
            if (int.TryParse(table[key].ToString(), out int value))
            {
                return value;
            }

            return defaultValue;
        }

        public static Bitmap GetStandardIcon(string extension)
        {
            try
            {
                // Builds the path of a dummy file, named after the extension, inside the Export
                // folder under the user's root data path. ShellIcon turns that path into a small
                // icon.
                string filePath = Path.Combine(UserContext.Instance.RootDataPath, "Export");
                string fileStructure = string.Format("\\dummy.{0}", extension);

                Icon iicon = ShellIcon.GetSmallIcon(filePath + fileStructure);
                return iicon.ToBitmap();
            }
            catch (Exception ex)
            {
                // Any failure is logged and yields null, so callers such as SetMenuIcon may assign
                // a null image.
                LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Gibt dateTime falls gesetzt zurück, ansonsten DateTime.MinValue
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static DateTime GetSafeDateTime(DateTime? dateTime)
        {
            if (dateTime.HasValue)
            {
                return dateTime.Value;
            }

            return DateTime.MinValue;
        }

        /// <summary>
        /// Gibt decimalValue falls gesetzt zurück, ansonsten decimal.Zero
        /// </summary>
        /// <param name="decimalValue"></param>
        /// <returns></returns>
        public static decimal GetSafeDecimal(decimal? decimalValue)
        {
            if (decimalValue.HasValue)
            {
                return decimalValue.Value;
            }

            return decimal.Zero;
        }

        public static double GetSafeDouble(double? doubleValue)
        {
            if (doubleValue.HasValue)
            {
                return doubleValue.Value;
            }

            return 0;
        }

        /// <summary>
        /// Gibt intValue falls gesetzt zurück, ansonsten 0
        /// </summary>
        /// <param name="intValue"></param>
        /// <returns></returns>
        public static int GetSafeInt(int? intValue)
        {
            if (intValue.HasValue)
            {
                return intValue.Value;
            }

            return 0;
        }


        public static Guid GetSafeGuid(Guid? guidValue)
        {
            if (guidValue.HasValue)
            {
                return guidValue.Value;
            }

            return Guid.Empty;
        }

        public static bool GuidIsDefined(Guid? guid)
        {
            // False both for null and for Guid.Empty, so an all-zero Guid counts as not set.
            return guid.HasValue && guid.Value != Guid.Empty;
        }

        /// <summary>
        /// Gibt strValue falls gesetzt zurück, ansonsten string.Empty
        /// </summary>
        /// <param name="strValue">The string value.</param>
        /// <returns></returns>
        public static String GetSafeString(String strValue)
        {
            if (strValue != null)
            {
                return strValue;
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns strValue.ToString() if not null, string.Empty otherwise
        /// </summary>
        /// <param name="strValue">The value.</param>
        /// <returns></returns>
        public static string GetSafeTag(object strValue)
        {
            if (strValue != null)
            {
                // Unlike GetSafeString this accepts any object and returns its ToString() result,
                // as used for control Tag values.
                return strValue.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns value if set, otherwise false
        /// </summary>
        /// <param name="value">Value</param>
        /// <returns>True or False</returns>
        public static bool GetSafeBool(bool? value)
        {
            if (value != null)
            {
                return (bool)value;
            }
            return false;
        }

        public static string GetHTTPFile(string url, ref string errorMessage)
        {
            try
            {
                // The error message is cleared first, so after a successful call it is empty even
                // if it held an earlier error.
                errorMessage = string.Empty;

                var result = string.Empty;

                var req = (HttpWebRequest)WebRequest.Create(url);
                req.Accept = "*/*";
                req.UserAgent = "PayMaker";
                // GetResponse throws a WebException for HTTP error statuses, so those also reach
                // the catch and never the code below.
                using (var resp = (HttpWebResponse)req.GetResponse())
                {
                    if (resp == null)
                    {
                        return string.Empty;
                    }

                    // The body is always decoded as ISO-8859-1, whatever charset the response
                    // declares.
                    using (var sr = new StreamReader(resp.GetResponseStream(), Encoding.GetEncoding("ISO-8859-1")))
                    {
                        result = sr.ReadToEnd().ToString();
                        sr.Close();
                    }

                    return result;
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                // Failure returns null, while success can return an empty string. Callers tell the
                // two apart by null and read the reason from errorMessage.
                return null;
            }
        }

        public static double RoundAmountTo5(double dBetrag)
        {
            // Rounds to the nearest 0.05 by scaling with 20: 17.43 × 20 = 348.6, which rounds to
            // 349, and 349 / 20 = 17.45. Math.Round without a mode rounds exact midpoints to the
            // even integer.
            if (dBetrag != 0)
            {
                dBetrag *= 20;
                dBetrag = System.Math.Round(dBetrag, 0);
                dBetrag /= 20;
            }

            return dBetrag;
        }

        public static void SetMenuIcon(ToolStripDropDownItem dropDown)
        {
            foreach (ToolStripItem item in dropDown.DropDownItems)
            {
                // The exact type is compared, so subclasses of ToolStripMenuItem are skipped. Only
                // direct children are visited, not nested submenus.
                if (item.GetType() == typeof(ToolStripMenuItem)
                    && ((ToolStripMenuItem)item).Tag != null)
                {
                    // The tag is matched case-sensitively. "SPDF" and "SHTML" get the same PDF and
                    // HTML icons as their unprefixed forms, and any other tag leaves the image
                    // unchanged.
                    if (((ToolStripMenuItem)item).Tag.ToString() == "PDF")
                    {
                        ((ToolStripMenuItem)item).Image = GetStandardIcon("pdf");
                    }
                    else if (((ToolStripMenuItem)item).Tag.ToString() == "HTML")
                    {
                        ((ToolStripMenuItem)item).Image = GetStandardIcon("html");
                    }
                    else if (((ToolStripMenuItem)item).Tag.ToString() == string.Format("S{0}", "PDF"))
                    {
                        ((ToolStripMenuItem)item).Image = GetStandardIcon("pdf");
                    }
                    else if (((ToolStripMenuItem)item).Tag.ToString() == string.Format("S{0}", "HTML"))
                    {
                        ((ToolStripMenuItem)item).Image = GetStandardIcon("html");
                    }
                    else if (((ToolStripMenuItem)item).Tag.ToString() == "ExportExcel")
                    {
                        ((ToolStripMenuItem)item).Image = GetStandardIcon("xls");
                    }
                    else if (((ToolStripMenuItem)item).Tag.ToString() == "ExportCSV")
                    {
                        ((ToolStripMenuItem)item).Image = GetStandardIcon("csv");
                    }
                }
            }
        }

        /// <summary>
        /// Maps a menu item tag to an output mode by exact, case-sensitive text. Null and unknown
        /// tags, including the "SPDF" form SetMenuIcon accepts, give PrinterOutput.undefined.
        /// </summary>
        public static PrinterOutput DropDownItemTagToPrintCommand(object tag)
        {
            if (tag != null)
            {
                string strTag = tag.ToString();
                if (strTag == "PRINTER")
                {
                    return PrinterOutput.Printer;
                }
                else if (strTag == "PREVIEW")
                {
                    return PrinterOutput.Preview;
                }
                else if (strTag == "PDF")
                {
                    return PrinterOutput.PDF;
                }
                else if (strTag == "HTML")
                {
                    return PrinterOutput.HTML;
                }
            }

            return PrinterOutput.undefined;
        }

        public static bool CheckFolderEmpty(string path)
        {
            // A path that does not exist makes GetDirectories throw DirectoryNotFoundException, so
            // callers must check for the folder beforehand.
            string[] dirs = Directory.GetDirectories(path);
            string[] files = Directory.GetFiles(path);
            if (dirs.Length == 0 && files.Length == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Empties the folder.
        /// </summary>
        /// <param name="directoryInfo">The directory info.</param>
        /// <returns></returns>
        public static bool EmptyFolder(DirectoryInfo directoryInfo)
        {
            // Runs with returnOnError false, so it keeps deleting past failures and the failing
            // path is discarded.
            return EmptyFolder(directoryInfo, false, out string fileInError);
        }

        public static bool EmptyFolder(DirectoryInfo directoryInfo, bool returnOnError, out string fileInError)
        {
            fileInError = string.Empty;

            // A folder that does not exist counts as already empty and returns true.
            if (!Directory.Exists(directoryInfo.FullName))
            {
                return true;
            }

            foreach (FileInfo file in directoryInfo.GetFiles())
            {
                try
                {
                    // The attributes are reset to Normal first because a read-only file cannot be
                    // deleted.
                    file.Attributes = FileAttributes.Normal;
                    file.Delete();
                }
                catch
                {
                    fileInError = file.FullName;
                    if (returnOnError)
                    {
                        return false;
                    }
                }
            }
            // Each subfolder is emptied by recursion before it is deleted, because
            // Directory.Delete without the recursive flag only removes empty folders.
            foreach (DirectoryInfo subDirectory in directoryInfo.GetDirectories())
            {
                if (!EmptyFolder(subDirectory, returnOnError, out fileInError))
                {
                    // A false from the recursive call can only occur when returnOnError is true,
                    // so with false the walk never stops early.
                    return false;
                }

                try
                {
                    Directory.Delete(subDirectory.FullName);
                }
                catch
                {
                    fileInError = subDirectory.FullName;
                    if (returnOnError)
                    {
                        return false;
                    }
                }
            }

            // The folder itself is never removed, only its contents.
            return true;
        }

        public static int CountChar(string input, char c)
        {
            int count = 0;
            for (int i = 0; i < input.Length; i++)
            {
                if (c == input[i])
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Returns the exception rather than throwing it, so callers must throw it themselves.
        /// Before returning it tags ex with the database name and logs the message.
        /// </summary>
        public static InvalidOperationException CreateMigrationException(Exception ex, string dbName)
        {
            Exceptions.AddData(ex, "dbName", dbName);
          
            // String9 is formatted with dbName as its {0} argument. The final message is this
            // text, a blank line, String10 and then the original exception's message, with ex kept
            // as the inner exception.
            string resultMsg = string.Format(SELLAZA.Sia.Strings.String9, dbName);

            // error in log
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Technical, resultMsg, ex);

            // inform user
            return new InvalidOperationException(resultMsg + Environment.NewLine + Environment.NewLine + SELLAZA.Sia.Strings.String10 + Environment.NewLine + ex.Message, ex);
        }

        /// <summary>
        /// Compares 2 nullable integers. If one of both variables is null, this variable is considered to be smaller than the other.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static int Compare(int? x, int? y)
        {
            // Null sorts before every value: Compare(null, 3) is -1, Compare(3, null) is 1 and
            // Compare(null, null) is 0. Two values compare normally.
            if (!x.HasValue)
            {
                if (!y.HasValue)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (!y.HasValue)
                {
                    return 1;
                }
            }
            if (x > y)
            {
                return 1;
            }
            if (x < y)
            {
                return -1;
            }
            return 0;
        }

        public static bool GuidTryParse(String s, out Guid result)
        {
            result = Guid.Empty;
            if (s == null)
            {
                return false;
            }

            // Three accepted layouts: 32 bare hex digits; the 8-4-4-4-12 dashed form, optionally
            // wrapped in braces or parentheses; and the hex-list form starting with 0x and ending
            // in }}. A new Regex is built on every call.
            Regex format = new Regex(
               "^[A-Fa-f0-9]{32}$|" +
               "^({|\\()?[A-Fa-f0-9]{8}-([A-Fa-f0-9]{4}-){3}[A-Fa-f0-9]{12}(}|\\))?$|" +
               "^({)?[0xA-Fa-f0-9]{3,10}(, {0,1}[0xA-Fa-f0-9]{3,6}){2}, {0,1}({)([0xA-Fa-f0-9]{3,4}, {0,1}){7}[0xA-Fa-f0-9]{3,4}(}})$");
            Match match = format.Match(s);
            if (match.Success)
            {
                // The Guid is built only after the pattern has matched, so input that fails the
                // pattern returns false without reaching the constructor.
                result = new Guid(s);
                return true;
            }
            else
            {
                result = Guid.Empty;
                return false;
            }
        }

        /// <summary>
        /// Writes at Error level with the User log type, unlike CreateMigrationException, which
        /// logs as Technical.
        /// </summary>
        public static void LogException(string msg, Exception ex)
        {
            // Log to exception manager (not very good but better than silently ignoring everything)
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.User, msg, ex);
        }

        /// <summary>
        /// Logs with a null message, leaving the exception as the only content.
        /// </summary>
        public static void LogException(Exception ex)
        {
            LogException(null, ex);
        }

        public static bool AddDirectoryAccessRights(FileSystemRights rights, IdentityReference user, string dirPath)
        {
            bool result = false;

            // Add access rule for the parit & the rest to the container
            DriveInfo drive = new DriveInfo(Path.GetPathRoot(dirPath));
            // ACLs are written only on NTFS drives. Any other file system returns false without
            // changes, and a drive that is not ready or has an unknown root throws.
            if (drive.DriveFormat == "NTFS")
            {
                DirectorySecurity oACL = Directory.GetAccessControl(dirPath);
                // The first rule grants the rights on the directory itself without passing them to
                // children.
                oACL.AddAccessRule(new FileSystemAccessRule(user, rights, InheritanceFlags.None, PropagationFlags.NoPropagateInherit, AccessControlType.Allow));
                // The second rule is inherit-only, so it applies to all subfolders and files but
                // not the folder itself. Together the two rules cover the folder and everything
                // below it.
                oACL.AddAccessRule(new FileSystemAccessRule(user, rights, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlType.Allow));

                Directory.SetAccessControl(dirPath, oACL);

                result = true;
            }

            return result;
        }

        public static bool SetFieldOrPropertyValue(object objClass, string fieldOrPropertyName, object fieldOrPropertyValue)
        {
            // Splits a dotted path such as "Address.City" into segments. Empty segments are
            // dropped, so "" or ".." gives no segments and the call returns false.
            string[] propertyNames = fieldOrPropertyName.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

            return SetFieldOrPropertyValue(objClass, propertyNames, fieldOrPropertyValue);
        }

        private static bool SetFieldOrPropertyValue(object objClass, string[] arrayFieldOrPropertyNames, object fieldOrPropertyValue)
        {
            bool result = false;

            if (arrayFieldOrPropertyNames.Length > 0)
            {
                string mainFieldOrPropertyName = arrayFieldOrPropertyNames[0];

                try
                {
                    // At each level a field is looked up before a property, so a field wins when
                    // both share a name. Only the last segment is assigned, and the earlier
                    // segments are navigated by reading their current values.
                    FieldInfo theField = objClass.GetType().GetField(mainFieldOrPropertyName, bindingFlags_SetFields);
                    if (theField != null)
                    {
                        if (arrayFieldOrPropertyNames.Length == 1)
                        {
                            theField.SetValue(objClass, fieldOrPropertyValue);
                            result = true;
                        }
                        else
                            if (arrayFieldOrPropertyNames.Length > 1)
                        {
                            string[] subPropertyNames = new string[arrayFieldOrPropertyNames.Length - 1];
                            for (int i = 1; i < arrayFieldOrPropertyNames.Length; i++)
                            {
                                subPropertyNames[i - 1] = arrayFieldOrPropertyNames[i];
                            }
                            // The value of the current member becomes the target for the remaining
                            // segments. If that value is null, GetType throws inside the
                            // recursion, which its own catch reports as false.
                            result = SetFieldOrPropertyValue(theField.GetValue(objClass), subPropertyNames, fieldOrPropertyValue);
                        }
                    }
                    else
                    {
                        PropertyInfo theProperty = objClass.GetType().GetProperty(mainFieldOrPropertyName, bindingFlags_SetProperties);
                        if (theProperty != null)
                        {
                            if (arrayFieldOrPropertyNames.Length == 1)
                            {
                                theProperty.SetValue(objClass, fieldOrPropertyValue, null);
                                result = true;
                            }
                            else
                                if (arrayFieldOrPropertyNames.Length > 1)
                            {
                                string[] subPropertyNames = new string[arrayFieldOrPropertyNames.Length - 1];
                                for (int i = 1; i < arrayFieldOrPropertyNames.Length; i++)
                                {
                                    subPropertyNames[i - 1] = arrayFieldOrPropertyNames[i];
                                }
                                result = SetFieldOrPropertyValue(theProperty.GetValue(objClass, null), subPropertyNames, fieldOrPropertyValue);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception, such as a value of the wrong type or a null along the path,
                    // is written to Trace and reported as false. A name that matches no field or
                    // property also gives false, but without a trace.
                    result = false;
                    System.Diagnostics.Trace.Write(e.Message + "\n", "");
                }
            }
            return result;
        }

        public static object GetFieldOrProperty(object objClass, string fieldOrPropertyName)
        {
            string[] propertyNames = fieldOrPropertyName.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

            return GetFieldOrProperty(objClass, propertyNames);
        }

        private static object GetFieldOrProperty(object objClass, string[] arrayFieldOrPropertyNames)
        {
            // Null comes back for a missing member, an empty path, a failure, and a member whose
            // value is actually null, so callers cannot tell these apart.
            object result = null;

            if (arrayFieldOrPropertyNames.Length > 0)
            {
                string mainFieldOrPropertyName = arrayFieldOrPropertyNames[0];

                try
                {
                    FieldInfo theField = objClass.GetType().GetField(mainFieldOrPropertyName, bindingFlags_GetFields);
                    if (theField != null)
                    {
                        if (arrayFieldOrPropertyNames.Length == 1)
                        {
                            result = theField.GetValue(objClass);
                        }
                        else
                            if (arrayFieldOrPropertyNames.Length > 1)
                        {
                            string[] subPropertyNames = new string[arrayFieldOrPropertyNames.Length - 1];
                            for (int i = 1; i < arrayFieldOrPropertyNames.Length; i++)
                            {
                                subPropertyNames[i - 1] = arrayFieldOrPropertyNames[i];
                            }
                            result = GetFieldOrProperty(theField.GetValue(objClass), subPropertyNames);
                        }
                    }
                    else
                    {
                        PropertyInfo theProperty = objClass.GetType().GetProperty(mainFieldOrPropertyName, bindingFlags_GetProperties);
                        if (theProperty != null)
                        {
                            if (arrayFieldOrPropertyNames.Length == 1)
                            {
                                result = theProperty.GetValue(objClass, null);
                            }
                            else
                                if (arrayFieldOrPropertyNames.Length > 1)
                            {
                                string[] subPropertyNames = new string[arrayFieldOrPropertyNames.Length - 1];
                                for (int i = 1; i < arrayFieldOrPropertyNames.Length; i++)
                                {
                                    subPropertyNames[i - 1] = arrayFieldOrPropertyNames[i];
                                }
                                result = GetFieldOrProperty(theProperty.GetValue(objClass, null), subPropertyNames);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    result = null;
                    Trace.Write(e.Message + "\n", "");
                }
            }
            return result;
        }

        public static PropertyInfo[] GetAllProperties(object objClass)
        {
            // Includes non-public instance properties but never static ones, as set by the shared
            // binding flags.
            return objClass.GetType().GetProperties(bindingFlags_GetProperties);
        }

        /// <summary>
        /// Includes non-public fields, among them compiler-generated backing fields of
        /// auto-properties, but no static fields.
        /// </summary>
        public static FieldInfo[] GetAllFields(object objClass)
        {
            return objClass.GetType().GetFields(bindingFlags_GetFields);
        }

        public static void AddRtfText(RichTextBox tb, string text, Color color, bool bold)
        {
            // The colour and font are set on the current selection or caret first, so the text
            // inserted at the end takes them on.
            tb.SelectionColor = color;
            if (tb.SelectionFont != null)
            {
                FontStyle f = tb.SelectionFont.Style;
                // Only the Bold flag is added or removed. Italic, underline and the other flags of
                // the current font are kept.
                if (tb.SelectionFont.Bold)
                {
                    if (!bold)
                        f = (f & ~FontStyle.Bold);
                }
                else if (bold)
                    f |= FontStyle.Bold;
                // When the selection spans mixed fonts, SelectionFont is null and this step is
                // skipped, so bold is not applied in that case.
                tb.SelectionFont = new Font(tb.SelectionFont, f);
            }
            // Assigning SelectedText replaces any selected text with the new text, and with no
            // selection it inserts the text at the caret.
            tb.SelectedText = text;
        }

        public static bool IsInterfaceLogEnabled()
        {
            try
            {
                RegistryKey key = Registry.CurrentUser;
                // Opens the product's key under the current-user hive. A missing key, a missing
                // value or any exception all mean the log is off.
                key = key.OpenSubKey("SOFTWARE\\Melbetra\\SELLAZA.PayMaker");
                if (key != null)
                {
                    object val = key.GetValue("InterfaceLog");
                    if (val != null)
                    {
                        // Only a value whose text is exactly "1" enables the log, so values such
                        // as "true" or "01" do not.
                        return val.ToString() == "1";
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void SaveIconsFormImageList(string path, ImageList imageList1)
        {
            int count = 0;
            foreach (Image image in imageList1.Images)
            {
                Graphics g = Graphics.FromImage((Image)image);
                // Each image is copied into a Bitmap with black turned transparent before saving.
                Bitmap bitmap = new Bitmap(image);
                bitmap.MakeTransparent(Color.Black);
                ImageFormat imageFormat = System.Drawing.Imaging.ImageFormat.Png;
                string fileExt = ".png";

                // Files are named by position, for example imageList-0.png and imageList-1.png,
                // and saving over an existing name replaces that file.
                string fileName = "imageList" + "-" + count.ToString() + fileExt;

                string filePath = Path.Combine(path, fileName);
                bitmap.Save(filePath, imageFormat);
                count++;
            }
        }

        /// <summary>
        /// Determines whether the user is administrator
        /// </summary>
        /// <returns></returns>
        public static bool IsUserAdministrator()
        {
            try
            {
                // Checks the current Windows identity against the built-in Administrators role.
                // Any exception is treated as not an administrator.
                return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch (Exception) {
                return false;
            }
        }

        /// <summary>Logs debug information to the system message log.</summary>
        public static void LogDebug(string msg, string details)
        {
            // Always uses Debug level with the Technical type, and details is passed as a separate
            // string.
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug,
                LogManager.LogType.Technical, // log technical events only for now
                msg,
                details);
        }

        /// <summary>
        /// Logs user info to log manager. Uses the same interface as a normal MessageBox.Show() using the same itnernal string.Format syntax
        /// Example: Utilities.LogUserInfo("Configuration successfully uploaded to {0}", webSite);
        /// </summary>
        public static void LogUserInfo(string message, params object[] arguments)
        {
            // The message always goes through string.Format, even without arguments. Literal
            // braces must therefore be doubled, or a FormatException is thrown.
            var resultMsg = string.Format(message, arguments);

            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.User, resultMsg);
        }

        /// <summary>
        /// Logs user errors to log manager. Uses the same interface as a normal MessageBox.Show() using the same itnernal string.Format syntax
        /// Example: Utilities.LogUserError("The application crashed.");
        /// </summary>
        public static void LogUserError(string message, params object[] arguments)
        {
            // Same formatting rules as LogUserInfo, logged at Error level.
            var resultMsg = string.Format(message, arguments);

            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.User, resultMsg);
        }


        /// <summary>
        /// Creates a new string with only the first n lines of text
        /// </summary>
        /// <param name="inString">In string.</param>
        /// <param name="lines">The lines.</param>
        /// <returns></returns>
        public static string LimitLines(string inString, int lines)
        {
            var result = String.Empty;

            using (var stringReader = new StringReader(inString))
            {
                int count = 0;
                string line;
                while ((line = stringReader.ReadLine()) != null)
                {
                    // A CRLF separator is added only once the result is non-empty, so leading
                    // blank lines vanish: "\nA" limited to 2 lines gives "A". Every line break in
                    // the output is CRLF, whatever the input used.
                    if (!String.IsNullOrEmpty(result))
                    {
                        result += "\r\n";
                    }

                    ++count;
                    result += line;
                    // The check comes after the line is appended, so lines of 0 or less still
                    // returns the first line.
                    if (count >= lines)
                    {
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Deletes files matching mask in dir and in every subfolder, but leaves all folders in
        /// place. Each deleted file is logged.
        /// </summary>
        public static void TryRecursiveDelete(string dir, string mask)
        {
            try
            {
                if (!String.IsNullOrWhiteSpace(dir))
                {
                    if (Directory.Exists(dir))
                    {
                        // The mask uses Directory.GetFiles wildcard rules, for example "*.tmp".
                        // Only this level is searched here, and the loop below handles deeper
                        // levels.
                        var files = Directory.GetFiles(dir, mask);
                        if (files != null && files.Length > 0)
                        {
                            foreach (var file in files)
                            {
                                try
                                {
                                    // A file that cannot be deleted is skipped silently and not
                                    // logged, and the remaining files are still tried.
                                    File.Delete(file);
                                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.Technical, String.Format("Deleted {0}", file));
                                }
                                catch { }
                            }
                        }

                        var dirs = Directory.GetDirectories(dir);
                        if (dirs != null && dirs.Length > 0)
                        {
                            foreach (var d in dirs)
                            {
                                // Each subfolder gets its own try block through the recursion, so
                                // a failure inside one does not stop its siblings. A failure while
                                // listing this level is logged by the outer catch and ends this
                                // level only.
                                TryRecursiveDelete(d, mask);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
            }
        }

        public static string GetRegistryEntryString(RegistryKey registryKey, string registryKeyName, string registryKeyEntry, string defaultValue)
        {
            var result = defaultValue;
            // The subkey is opened relative to the key passed in and replaces the local reference
            // to it. A missing subkey or value returns defaultValue.
            registryKey = registryKey.OpenSubKey(registryKeyName);
            if (registryKey != null)
            {
                var val = registryKey.GetValue(registryKeyEntry);
                if (val != null)
                {
                    result = val.ToString();
                }
            }

            return result;
        }

        public static int GetRegistryEntryInt(RegistryKey registryKey, string registryKeyName, string registryKeyEntry, int defaultValue)
        {
            var result = defaultValue;
            registryKey = registryKey.OpenSubKey(registryKeyName);
            if (registryKey != null)
            {
                var val = registryKey.GetValue(registryKeyEntry);
                if (val != null)
                {
                    if (!Int32.TryParse(val.ToString(), out result))
                    {
                        // TryParse sets result to 0 when parsing fails, so it must be reset here
                        // or a value such as "abc" would return 0 instead of defaultValue.
                        result = defaultValue;
                    }
                }
            }

            return result;
        }

        private static long GetFreeDiskSpace(string path)
        {
            if (!String.IsNullOrEmpty(path))
            {
                try
                {
                    var drives = DriveInfo.GetDrives();
                    foreach (var drive in drives)
                    {
                        // Returns the free space of the first ready drive whose root name begins
                        // the path, compared case-insensitively. "c:\data" matches the drive
                        // "C:\", but a UNC path matches no drive letter.
                        if (drive.IsReady && path.ToLower().StartsWith(drive.Name.ToLower()))
                        {
                            return drive.TotalFreeSpace;
                        }
                    }
                }
                catch { }
            }

            // -1 stands for an empty path, no matching drive or an exception, which keeps unknown
            // apart from 0 bytes free.
            return -1;
        }

        public static bool TryCheckIsFreeDiskSpaceTooLowWithin3Seconds(string path, long mindFreeDiskSpace)
        {
            // make sure to execute in another thread to avoid long lasting network drive checks
            Func<bool> func = () =>
            {
                var freeDiskSpace = GetFreeDiskSpace(path);
                // True only when the free space is known and below the minimum. An unknown size
                // (-1) reports false, so the space is not treated as too low.
                return (freeDiskSpace >= 0) && (freeDiskSpace < mindFreeDiskSpace);
            };

            // The check runs through ExecuteWithoutSynchronizationContextWithTimeout with a limit
            // of 3 * 1000 ms and false as the last argument, so a slow network drive cannot block
            // the caller beyond that limit.
            return Extensions.TaskExtensions.ExecuteWithoutSynchronizationContextWithTimeout(func, 3 * 1000, false);
        }
    }
}
