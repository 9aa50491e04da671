using System.Collections.Generic;
using System.Linq;
using Sellaza.Welletro.Portable.FormatHandler;

namespace ZalroRix.Utilities.EsrStatements.Common
{
    /// <summary>
    /// ISR reference number helpers.
    /// </summary>
    internal static class EsrString
    {
        /// <summary>
        /// The BESR-ID of the list with which the reference number (blanks ignored) starts: a bank ISR reference
        /// begins with the BESR-ID of the bank's customer. Null when none matches or either is missing.
        /// </summary>
        public static string GetBesrId(string referenceNo, List<string> listBesrIds)
        {
            string besrId = null;
            if (!string.IsNullOrEmpty(referenceNo) && (listBesrIds != null))
            {
                string reference = referenceNo.Replace(" ", string.Empty);
                besrId = listBesrIds.FirstOrDefault(id => !string.IsNullOrEmpty(id) && reference.StartsWith(id.Replace(" ", string.Empty)));
            }
            return besrId;
        }

        /// <summary>
        /// The modulo 10 recursive check digit of the digits, as a character. Text that is not digits only has
        /// no check digit: the result is a blank, which no check digit equals.
        /// </summary>
        public static char GetCheckNumber_Modulo10Recursive(string digits)
        {
            if (digits == null || !digits.All(char.IsDigit))
            {
                return ' ';
            }
            return (char)('0' + ESRNumber.Modulo10Recursive(digits));
        }
    }
}
