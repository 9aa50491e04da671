/*
 * Turns a user name and password into a hex string and back. CodeTo001 joins with tabs a random
 * 20-char prefix, the hex CRC value of the user name, the user name and the password. It encrypts
 * this with Des CBC, keyed by DeskeyDiskette, and writes each char as two hex digits.
 * DecodeFrom001 reverses these steps and accepts the result in two cases: the literal substituted
 * for an empty password is found with a matching user name, or the embedded checksum equals both
 * the recomputed one and the caller's oldPassword.
 */
namespace Sellaza.Welletro.Valnerel.Implementation.Crypto
{
    using System;
    using System.Linq;
    using System.Text;

    public class Rsa
    {
        public static readonly char[] DeskeyDiskette = new char[]
        {
            'P', 'L', 'A', 'C',
            'E', 'H', 'O', 'L',
            'D', 'E', 'R', 'K',
            'E', 'Y', '1', '6'
        };

        /// <summary>
        /// Always returns true. oldPassword receives the uppercase hex of the user name's CRC
        /// value, or an empty string when the password was empty. codedPwd receives the hex text.
        /// </summary>
        public bool CodeTo001(string userName, string password, out string oldPassword, out string codedPwd)
        {
            uint crc;
            string ss;
            bool applyHaschiWaschi = false;
            Crc crc32 = new Crc();
            
            crc = crc32.CalcCrc32(userName);

            oldPassword = crc.ToString("X");

            if (string.IsNullOrEmpty(password))
            {
                password = "haschiwaschi";
                applyHaschiWaschi = true;
            }

            uint lastLength = 0;
            uint len = 0;

            StringBuilder sb = new StringBuilder();
            Des des = new Des();

            string deskey = new string(DeskeyDiskette);

            while (true)
            {
                // Random is reseeded on every pass from TickCount plus the checksum, so each retry
                // can draw a different 20-char prefix.
                Random rnd = new Random(Environment.TickCount + (int)crc);

                sb.Length = 0;

                for (int i = 0; i < 20; i++)
                {
                    // Next(64, 164) yields codes 64..163, so the prefix never contains a tab or
                    // '\0'.
                    sb.Append(Convert.ToChar(rnd.Next(64, 164)));
                }

                sb.Append('\t');
                sb.Append(oldPassword);
                sb.Append('\t');
                sb.Append(userName);
                sb.Append('\t');
                sb.Append(password);

                // The block count (length+8)>>3 always adds at least one padding char. For
                // example, 45 chars gives 53>>3 = 6 blocks (48 chars), while 48 chars gives 7
                // blocks, one of them all '\0'.
                ss = des.DesCbc(deskey, sb.ToString(), (ushort)((sb.Length + 8) >> 3), true);

                uint origLength = (uint)sb.Length;
                len = (uint)ss.Length;

                // A result containing '\0' or shorter than the input is discarded and rebuilt. The
                // loop ends only when two accepted passes in a row have the same length, and the
                // last ss is the one encoded.
                if (ss.Contains('\0'))
                {
                    continue;
                }

                if (len < origLength)
                {
                    continue;
                }

                if (lastLength != 0 && lastLength == len)
                {
                    break;
                }

                lastLength = len;
            }

            // 2nd encoding
            sb.Length = 0;
            foreach (char cz in ss)
            {
                // Cipher chars lie in 0..255, so "X2" always gives exactly two hex digits, which
                // DecodeFrom001 reads back in pairs.
                sb.Append(Convert.ToUInt32(cz).ToString("X2"));
            }

            codedPwd = sb.ToString();

            if (applyHaschiWaschi)
            {
                oldPassword = string.Empty;
            }

            return true;
        }

        public bool DecodeFrom001(string oldPassword, string codedPwd, ref string userName, ref string password)
        {
            StringBuilder sb = new StringBuilder();
            string deskey;
            string[] splitted;
            string un;
            string up;
            string old;
            uint newChecksumValue;
            string newChecksumString;

            deskey = new string(DeskeyDiskette);

            // An odd-length codedPwd makes the final Substring throw.
            for (int i = 0; i < codedPwd.Length; i += 2)
            {
                sb.Append(Convert.ToChar(Convert.ToUInt32(codedPwd.Substring(i, 2), 16)));
            }

            Des des = new Des();
            // sb.Length >> 3 ignores any trailing partial block. Field 0, the random prefix, is
            // skipped below.
            splitted = des.DesCbc(deskey, sb.ToString(), (ushort)(sb.Length >> 3), false).Split('\t');

            // With fewer than four fields everything is empty, and neither acceptance check can
            // succeed, so the method returns false.
            if (splitted.Length < 4)
            {
                old = string.Empty;
                un = string.Empty;
                up = string.Empty;
            }
            else
            {
                old = splitted[1];
                un = splitted[2];
                up = splitted[3];

                // Cuts the '\0' padding that encryption appended after the password; the user name
                // is trimmed the same way.
                int idx = un.IndexOf('\0');

                if (idx != -1)
                {
                    un = un.Substring(0, idx);
                }

                idx = up.IndexOf('\0');

                if (idx != -1)
                {
                    up = up.Substring(0, idx);
                }
            }

            // HaschiWaschi - prüfen zuerst
            if (!string.IsNullOrEmpty(userName) && up.Equals("haschiwaschi") && userName.Equals(un, StringComparison.CurrentCultureIgnoreCase))
            {
                // This branch returns true without writing to userName or password. The name match
                // ignores case using the current culture.
                return true;
            }

            Crc crc32 = new Crc();
            newChecksumValue = crc32.CalcCrc32(un);
            newChecksumString = newChecksumValue.ToString("X");

            // All three strings must match ordinally: the recomputed checksum of the decoded name,
            // the embedded one and oldPassword. Only then are the ref arguments overwritten.
            if (!string.IsNullOrEmpty(newChecksumString) &&
                newChecksumString.Length == old.Length &&
                newChecksumString.Equals(old) &&
                oldPassword.Length == old.Length &&
                oldPassword.Equals(old))
            {
                userName = un;
                password = up;
                return true;
            }

            return false;
        }
    }
}
