using System.Linq;
using Sellaza.Welletro.Portable.FormatHandler;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
    /// <summary>
    /// References of a QR-bill: the 27-digit QR reference (modulo 10 recursive check digit) and the
    /// creditor reference of ISO 11649 ("RF" and two check digits, modulo 97).
    /// </summary>
    public static class QrHelperClass
    {
        /// <summary>
        /// 27 digits whose last one is the modulo 10 recursive check digit of the others.
        /// </summary>
        public static bool IsQrReference(string reference)
        {
            string number = (reference ?? string.Empty).Replace(" ", string.Empty);
            return number.Length == 27 && number.All(char.IsDigit) && ESRNumber.HasValidCheckDigit(number);
        }

        /// <summary>
        /// "RF", two check digits and up to 21 letters or digits, valid by modulo 97.
        /// </summary>
        public static bool IsCreditorReference(string reference)
        {
            string number = (reference ?? string.Empty).Replace(" ", string.Empty).ToUpperInvariant();
            if (number.Length < 5 || number.Length > 25 || !StartsWithRfAndCheckDigits(number))
                return false;
            string body = number.Substring(4);
            if (!body.All(char.IsLetterOrDigit))
                return false;
            return Modulo97(body + number.Substring(0, 4)) == 1;
        }

        /// <summary>
        /// The QR reference of a number of up to 26 digits: filled with leading zeros and completed with
        /// its check digit. Null when the text is not such a number.
        /// </summary>
        public static string GenerateQrReference(string number)
        {
            string digits = (number ?? string.Empty).Replace(" ", string.Empty);
            if (digits.Length == 0 || digits.Length > 26 || !digits.All(char.IsDigit))
                return null;
            digits = digits.PadLeft(26, '0');
            return digits + ESRNumber.Modulo10Recursive(digits);
        }

        /// <summary>
        /// The creditor reference of up to 21 letters or digits ("RF" and the check digits in front); a
        /// valid creditor reference stays as it is. Null when the text is neither such a reference nor its
        /// body: text with "RF" and two digits in front is a complete reference, never a body.
        /// </summary>
        public static string GenerateCreditorReference(string reference)
        {
            string body = (reference ?? string.Empty).Replace(" ", string.Empty).ToUpperInvariant();
            if (IsCreditorReference(body))
                return body;
            if (body.Length == 0 || body.Length > 21 || !body.All(char.IsLetterOrDigit) || StartsWithRfAndCheckDigits(body))
                return null;
            int check = 98 - Modulo97(body + "RF00");
            return "RF" + check.ToString("00") + body;
        }

        private static bool StartsWithRfAndCheckDigits(string text)
        {
            return text.Length > 3 && text.StartsWith("RF") && char.IsDigit(text[2]) && char.IsDigit(text[3]);
        }

        private static int Modulo97(string text)
        {
            int rest = 0;
            foreach (char c in text)
            {
                int value = char.IsDigit(c) ? c - '0' : c - 'A' + 10;
                rest = (rest * (value < 10 ? 10 : 100) + value) % 97;
            }
            return rest;
        }
    }
}
