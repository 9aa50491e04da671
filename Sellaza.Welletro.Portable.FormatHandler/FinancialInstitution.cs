using System.Text.RegularExpressions;

namespace Sellaza.Welletro.Portable.FormatHandler
{
    public static class FinancialInstitution
    {
        private static readonly Regex BicPattern = new Regex("^[A-Z]{4}[A-Z]{2}[A-Z0-9]{2}([A-Z0-9]{3})?$");
        private static readonly Regex ClearingPattern = new Regex("[0-9]+");

        /// <summary>
        /// A BIC: bank (4 letters), country (2 letters), location (2), optional branch (3); 8 or 11 characters.
        /// </summary>
        public static bool IsBICValid(string bic)
        {
            return !string.IsNullOrEmpty(bic) && BicPattern.IsMatch(bic);
        }

        /// <summary>
        /// The clearing number in a text such as "00700", "BC 700" or "CH-BC 700", without leading zeros ("700").
        /// Text without digits is returned trimmed.
        /// </summary>
        public static string ParseClearingNumber(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return string.Empty;
            var match = ClearingPattern.Match(text);
            if (!match.Success) return text.Trim();
            var number = match.Value.TrimStart('0');
            return number.Length == 0 ? "0" : number;
        }
    }
}
