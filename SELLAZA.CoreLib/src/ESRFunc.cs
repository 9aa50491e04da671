using System;
using System.Linq;
using System.Text;
using Sellaza.Welletro.Portable.FormatHandler;

namespace SELLAZA.CoreLib
{
    /// <summary>
    /// Swiss postal accounts (PK), ISR participant numbers (TN) and ISR/QR reference numbers (RN): display and
    /// transfer formats and the modulo 10 recursive check digit of Sellaza.Welletro.Portable.FormatHandler.
    /// </summary>
    public static class ESRFunc
    {
        /// <summary>
        /// True when the digits (blanks ignored) end with their modulo 10 recursive check digit.
        /// </summary>
        public static bool Modulo10(string number)
        {
            return number != null && ESRNumber.HasValidCheckDigit(number.Replace(" ", string.Empty));
        }

        /// <summary>
        /// A postal account in its nine-digit transfer form: "80-2-2" gives "800000022"; other text loses its blanks and dashes.
        /// </summary>
        public static string TransferFormatPK(string account)
        {
            return account == null ? string.Empty : Account.GetTechnicalFormatPostalAccount(account.Trim());
        }

        /// <summary>
        /// "800000022" gives "80-2-2"; text that is not nine digits in transfer form is returned as it is.
        /// </summary>
        public static string DisplayFormatPK(this string account)
        {
            string display = account;
            DisplayFormatPK(ref display);
            return display;
        }

        /// <summary>
        /// Puts the account into its display form; false (account unchanged) when it is not nine digits in transfer form.
        /// </summary>
        public static bool DisplayFormatPK(ref string account)
        {
            string number = TransferFormatPK(account);
            if (number.Length != 9 || !number.All(char.IsDigit))
                return false;
            string middle = number.Substring(2, 6).TrimStart('0');
            account = number.Substring(0, 2) + "-" + (middle.Length == 0 ? "0" : middle) + "-" + number.Substring(8);
            return true;
        }

        /// <summary>
        /// An ISR participant number: the nine-digit form of "01-162-8" is "010001628"; a five-digit number stays as it is.
        /// </summary>
        public static string TransferFormatTN(string participant)
        {
            return TransferFormatPK(participant);
        }

        public static string DisplayFormatTN(string participant)
        {
            return DisplayFormatPK(participant);
        }

        public static bool DisplayFormatTN(ref string participant)
        {
            return DisplayFormatPK(ref participant);
        }

        /// <summary>
        /// The reference of a payment to the participant in transfer form: without blanks; for a nine-digit
        /// participant a numeric reference is filled with leading zeros to its 27 digits.
        /// </summary>
        public static string TransferFormatRN(string participant, string reference)
        {
            string number = (reference ?? string.Empty).Replace(" ", string.Empty);
            if (TransferFormatTN(participant).TrimStart('0').Length == 8 && number.Length > 0 && number.Length < 27 && number.All(char.IsDigit))
                number = number.PadLeft(27, '0');
            return number;
        }

        /// <summary>
        /// An ISR or QR reference in groups of five counted from the right: "21 00000 00003 13947 14300 09017".
        /// </summary>
        public static string DisplayFormatRN(string reference)
        {
            if (reference == null)
                return string.Empty;
            string number = reference.Replace(" ", string.Empty);
            StringBuilder display = new StringBuilder();
            for (int i = 0; i < number.Length; i++)
            {
                if (i > 0 && (number.Length - i) % 5 == 0)
                    display.Append(' ');
                display.Append(number[i]);
            }
            return display.ToString();
        }

        /// <summary>
        /// A creditor reference (ISO 11649, "RF18 5390 0754 7034") in groups of four from the left.
        /// </summary>
        public static string DisplayFormatCR(string reference)
        {
            if (reference == null)
                return string.Empty;
            return Account.GetTechnicalFormatBankAccount(reference, true);
        }
    }
}
