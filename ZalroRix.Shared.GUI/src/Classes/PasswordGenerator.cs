using System;
using System.Security.Cryptography;
using System.Text;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.GUI.Classes
{
    /// <summary>
    /// Random passwords (the reset password of a user) and their encrypted form for the reset
    /// request to the support.
    /// </summary>
    public class PasswordGenerator
    {
        private const string Letters = "abcdefghijkmnopqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ";
        private const string Digits = "23456789";
        private const string Symbols = "!#$%&*+-=?@_";

        public PasswordGenerator()
        {
            Length = 10;
        }

        public int Length { get; set; }

        /// <summary>Only letters and digits.</summary>
        public bool ExcludeSymbols { get; set; }

        public string Generate()
        {
            string chars = Letters + Digits + (ExcludeSymbols ? string.Empty : Symbols);
            byte[] random = new byte[Length];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(random);
            }
            StringBuilder password = new StringBuilder(Length);
            foreach (byte b in random)
            {
                password.Append(chars[b % chars.Length]);
            }
            return password.ToString();
        }

        /// <summary>
        /// The text encrypted with the program's own encryption of long-lived data.
        /// </summary>
        public string EncryptResetPassword(string text)
        {
            return Cryptor.EncryptString(text);
        }
    }
}
