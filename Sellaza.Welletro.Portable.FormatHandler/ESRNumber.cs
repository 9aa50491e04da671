using System.Linq;

namespace Sellaza.Welletro.Portable.FormatHandler
{
    /// <summary>
    /// ISR (ESR) reference numbers and the Swiss modulo 10 recursive check digit they, the ISR participant
    /// numbers, the postal accounts and the QR references use.
    /// </summary>
    public static class ESRNumber
    {
        private static readonly int[] CarryTable = { 0, 9, 4, 6, 8, 2, 7, 1, 3, 5 };

        /// <summary>
        /// The check digit of a string of digits, modulo 10 recursive.
        /// Example: "21000000000313947143000901" gives 7.
        /// </summary>
        public static int Modulo10Recursive(string digits)
        {
            var carry = 0;
            foreach (var c in digits)
            {
                carry = CarryTable[(carry + (c - '0')) % 10];
            }
            return (10 - carry) % 10;
        }

        /// <summary>
        /// True when the digits end with their modulo 10 recursive check digit.
        /// </summary>
        public static bool HasValidCheckDigit(string digits)
        {
            return digits.Length > 1 && digits.All(char.IsDigit)
                && Modulo10Recursive(digits.Substring(0, digits.Length - 1)) == digits[digits.Length - 1] - '0';
        }

        /// <summary>
        /// An ISR reference: 27 digits (or 16 for the short ISR form), blanks allowed, the last one the check digit.
        /// </summary>
        public static bool IsValid(string reference)
        {
            if (string.IsNullOrWhiteSpace(reference)) return false;
            var digits = reference.Replace(" ", string.Empty);
            return (digits.Length == 27 || digits.Length == 16) && HasValidCheckDigit(digits);
        }
    }
}
