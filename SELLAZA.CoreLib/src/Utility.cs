using System.Linq;
using System.Text;

namespace SELLAZA.CoreLib
{
    /// <summary>
    /// Helpers for account numbers and strings (ZalroRix.Shared.Core.Utilities builds on it).
    /// </summary>
    public class Utility
    {
        /// <summary>
        /// An account number as it is shown: an IBAN in groups of four, a postal account (clearing number
        /// 9000) as "80-2-2", any other number as it is.
        /// </summary>
        public static string DisplayFormat(string accountNumber, string bankClearingNo)
        {
            IBANType type = IBANFunc.IsIBAN(accountNumber);
            if (type != IBANType.NoIBAN && type != IBANType.SwissPK)
                return IBANFunc.DisplayFormat(accountNumber);
            if (bankClearingNo != null && bankClearingNo.Trim() == "9000")
                return ESRFunc.DisplayFormatPK(accountNumber);
            return accountNumber;
        }

        /// <summary>
        /// True for a non-empty string of the digits 0-9 only.
        /// </summary>
        public static bool IsNumericString(string text)
        {
            return !string.IsNullOrEmpty(text) && text.All(c => c >= '0' && c <= '9');
        }

        public static byte[] StringToByteArray(string text, Encoding encoding)
        {
            return encoding.GetBytes(text);
        }
    }
}
