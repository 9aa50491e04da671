using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Sellaza.Welletro.Portable.FormatHandler
{
    /// <summary>
    /// Account numbers: IBAN (modulo 97), QR-IBAN, Swiss postal accounts and ISR participant numbers
    /// (modulo 10 recursive), QR references and RS-PIDs.
    /// </summary>
    public static class Account
    {
        private static readonly Regex IbanPattern = new Regex("^[A-Z]{2}[0-9]{2}[A-Z0-9]{11,30}$");
        private static readonly Regex PostalPattern = new Regex(@"^(\d{1,2})-(\d{1,6})-(\d)$");

        /// <summary>
        /// IBAN lengths of the countries most used here; other countries are checked by the general form only.
        /// </summary>
        private static readonly Dictionary<string, int> IbanLengths = new Dictionary<string, int>
        {
            { "AD", 24 }, { "AT", 20 }, { "BE", 16 }, { "CH", 21 }, { "CZ", 24 }, { "DE", 22 }, { "DK", 18 },
            { "ES", 24 }, { "FI", 18 }, { "FR", 27 }, { "GB", 22 }, { "IE", 22 }, { "IT", 27 }, { "LI", 21 },
            { "LU", 20 }, { "NL", 18 }, { "NO", 15 }, { "PL", 28 }, { "PT", 25 }, { "SE", 24 },
        };

        /// <summary>
        /// Length of the bank code that follows the check digits (for CH/LI the IID, formerly clearing number).
        /// </summary>
        private static readonly Dictionary<string, int> BankCodeLengths = new Dictionary<string, int>
        {
            { "CH", 5 }, { "LI", 5 }, { "AT", 5 }, { "DE", 8 },
        };

        private const string PostFinanceIid = "09000";

        #region IBAN

        /// <summary>
        /// A valid IBAN (blanks allowed): form, length of its country and check digits (modulo 97 = 1).
        /// </summary>
        public static bool IsValidBankAccount(this string account)
        {
            if (string.IsNullOrWhiteSpace(account)) return false;
            var iban = GetTechnicalFormatBankAccount(account);
            if (!IbanPattern.IsMatch(iban)) return false;
            int length;
            if (IbanLengths.TryGetValue(iban.Substring(0, 2), out length) && iban.Length != length) return false;
            return Modulo97(iban.Substring(4) + iban.Substring(0, 4)) == 1;
        }

        /// <summary>
        /// A valid IBAN of Switzerland or Liechtenstein.
        /// </summary>
        public static bool IsSwissBankAccount(this string account)
        {
            if (!IsValidBankAccount(account)) return false;
            var country = GetTechnicalFormatBankAccount(account).Substring(0, 2);
            return country == "CH" || country == "LI";
        }

        /// <summary>
        /// A Swiss IBAN of a PostFinance postal account (IID 09000).
        /// </summary>
        public static bool IsIBANSwissPostalAccount(this string account)
        {
            return IsSwissBankAccount(account) && GetTechnicalFormatBankAccount(account).Substring(4, 5) == PostFinanceIid;
        }

        /// <summary>
        /// A QR-IBAN: a Swiss IBAN whose IID lies in 30000-31999 (only for payments with a QR reference).
        /// </summary>
        public static bool IsValidQrIban(this string account)
        {
            if (!IsSwissBankAccount(account)) return false;
            var iid = int.Parse(GetTechnicalFormatBankAccount(account).Substring(4, 5));
            return iid >= 30000 && iid <= 31999;
        }

        /// <summary>
        /// The IBAN without blanks, upper case; with withBlanks in groups of four ("CH93 0076 2011 6238 5295 7").
        /// </summary>
        public static string GetTechnicalFormatBankAccount(this string account, bool withBlanks = false)
        {
            if (account == null) return null;
            var iban = new string(account.Where(c => !char.IsWhiteSpace(c)).ToArray()).ToUpperInvariant();
            if (!withBlanks) return iban;
            var grouped = new StringBuilder();
            for (var i = 0; i < iban.Length; i += 4)
            {
                if (i > 0) grouped.Append(' ');
                grouped.Append(iban.Substring(i, Math.Min(4, iban.Length - i)));
            }
            return grouped.ToString();
        }

        /// <summary>
        /// Splits an IBAN into country, bank code and account number. With validate an invalid
        /// IBAN throws a FormatException; otherwise it is split as it stands.
        /// </summary>
        public static IBANData GetIBANData(this string account, bool validate = true)
        {
            if (validate && !IsValidBankAccount(account))
            {
                throw new FormatException(string.Format("Invalid IBAN '{0}'", account));
            }
            var iban = GetTechnicalFormatBankAccount(account) ?? string.Empty;
            var data = new IBANData { CountryCode = string.Empty, BCNumber = string.Empty, AccountNumber = string.Empty };
            if (iban.Length < 4) return data;
            data.CountryCode = iban.Substring(0, 2);
            int bankCodeLength;
            if (!BankCodeLengths.TryGetValue(data.CountryCode, out bankCodeLength)) bankCodeLength = 0;
            bankCodeLength = Math.Min(bankCodeLength, iban.Length - 4);
            data.BCNumber = iban.Substring(4, bankCodeLength);
            data.AccountNumber = iban.Substring(4 + bankCodeLength);
            return data;
        }

        /// <summary>
        /// The IBAN of an account at a bank given by country and clearing number; for Switzerland the clearing
        /// number is padded to the 5-digit IID and the account to 12 characters. A postal account ("80-2-2")
        /// is taken in its 9-digit form. Example: ("CH", "9000", "80-2-2") gives "CH1409000000800000022".
        /// </summary>
        public static string ConvertToIBAN(string countryCode, string clearingNumber, string account)
        {
            var country = countryCode.Trim().ToUpperInvariant();
            var number = PostalPattern.IsMatch(account.Trim()) ? GetTechnicalFormatPostalAccount(account) : account;
            number = new string(number.Where(char.IsLetterOrDigit).ToArray()).ToUpperInvariant();
            var clearing = clearingNumber.Trim();
            if (country == "CH" || country == "LI")
            {
                clearing = clearing.PadLeft(5, '0');
                number = number.PadLeft(12, '0');
            }
            var bban = clearing + number;
            var checkDigits = 98 - Modulo97(bban + country + "00");
            return country + checkDigits.ToString("00") + bban;
        }

        #endregion

        #region Postal accounts and ISR participant numbers

        /// <summary>
        /// A postal account in its 9-digit form: "80-2-2" gives "800000022". The same for ISR participant
        /// numbers; other text (e.g. an ISR reference) is returned without blanks and dashes.
        /// </summary>
        public static string GetTechnicalFormatPostalAccount(this string account)
        {
            if (string.IsNullOrWhiteSpace(account)) return account;
            var match = PostalPattern.Match(account.Trim());
            if (match.Success)
            {
                return match.Groups[1].Value.PadLeft(2, '0') + match.Groups[2].Value.PadLeft(6, '0') + match.Groups[3].Value;
            }
            return account.Replace(" ", string.Empty).Replace("-", string.Empty);
        }

        public static string GetTechnicalFormatEsrAccount(this string account)
        {
            return GetTechnicalFormatPostalAccount(account);
        }

        /// <summary>
        /// A postal account ("80-2-2" or "800000022"): 9 digits, the last the modulo 10 recursive check digit of the others.
        /// </summary>
        public static bool IsValidPostalAccount(this string account)
        {
            if (string.IsNullOrWhiteSpace(account)) return false;
            var number = GetTechnicalFormatPostalAccount(account);
            return number.Length == 9 && ESRNumber.HasValidCheckDigit(number);
        }

        /// <summary>
        /// An ISR participant number: a postal account with the ISR prefix 01 (CHF) or 03 (EUR).
        /// </summary>
        public static bool IsValidEsrAccount(this string account)
        {
            if (!IsValidPostalAccount(account)) return false;
            var prefix = GetTechnicalFormatEsrAccount(account).Substring(0, 2);
            return prefix == "01" || prefix == "03";
        }

        #endregion

        #region References

        /// <summary>
        /// A QR reference: 27 digits (blanks allowed), the last the modulo 10 recursive check digit.
        /// </summary>
        public static bool IsValidQrReference(this string reference)
        {
            if (string.IsNullOrWhiteSpace(reference)) return false;
            var digits = reference.Replace(" ", string.Empty);
            return digits.Length == 27 && ESRNumber.HasValidCheckDigit(digits);
        }

        /// <summary>
        /// An RS-PID (biller id of Swiss direct debit and eBill): 17 digits beginning with 41.
        /// </summary>
        public static bool IsValidRsPid(this string rsPid)
        {
            if (string.IsNullOrWhiteSpace(rsPid)) return false;
            var digits = rsPid.Trim();
            return digits.Length == 17 && digits.StartsWith("41") && digits.All(char.IsDigit);
        }

        #endregion

        /// <summary>
        /// The remainder modulo 97 of the number written by text, letters counting as A=10 ... Z=35.
        /// </summary>
        private static int Modulo97(string text)
        {
            var remainder = 0;
            foreach (var c in text)
            {
                var value = char.IsDigit(c) ? c - '0' : c - 'A' + 10;
                remainder = (value > 9 ? remainder * 100 : remainder * 10) + value;
                remainder %= 97;
            }
            return remainder;
        }
    }
}
