/*
 * Supplies regex text for field rules and for the whole-code parse pattern. Anchored constants
 * check a complete value, while the one-character classes serve the builder methods, which add a
 * count and, on request, ^ and $; MakeNamedGroup and Concatenate then assemble these pieces.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace ZalroRix.Shared.SwissQRCode
{
    public class RegexPatterns
    {
        /// <summary>
        /// Regex.Escape turns the carriage return and line feed into the escaped text \r\n, which
        /// works both on its own and inside a character class.
        /// </summary>
        public static string CR_LF_REGEX = Regex.Escape(CR_LF);

        public const string ALPHA_NUMERIC = 	            @"[a-zA-Z0-9]";
        public const string NUMERIC = 		                @"\d";
        /// <summary>
        /// One to nine digits, a point and exactly two decimals: 10.50 matches, while 10.5 and 10
        /// do not.
        /// </summary>
        public const string DECIMAL =	                    @"^\d{1,9}[.]\d{2}$";
        public const string CR_LF = 		                "\r\n";
        public const string LATIN_CHARACTERS =              @"[\x20-\x7F\u00C0-\u00D6\u00D8-\u00f6\u00f8-\u00ff\s]";
        public const string COUNTRY_CODE =                  @"^[A-Z]{2}$";
        /// <summary>
        /// The month part allows 01 to 12, and the day part allows 00 to 31. Only the
        /// shape is checked, not the calendar.
        /// </summary>
        public const string DATE =                          @"^\d{4}-(0[1-9]|1[0-2])-([0-2]\d|30|31)$";
        public const string CURRENCY_CODE =                 @"^[A-Z]{3}$";
        /// <summary>
        /// The parentheses make both anchors apply to each alternative, so only QRR, SCOR or NON
        /// match.
        /// </summary>
        public const string REFERENCE_TYPE =                @"^(QRR|SCOR|NON)$";
        /// <summary>
        /// Two letters or digits, then 1 to 98 characters without a line break, so 3 to 100
        /// characters in all.
        /// </summary>
        public const string ALTERNATIV_PAYMENT_METHOD =     @"^[a-zA-Z0-9]{2}[^\r\n]{1,98}$";

        internal static string GetCRLF(int numberOfCLLFs)
        {
            // Each repetition is a run of non-line-break characters ended by CRLF; for 2 the
            // result is ([^\r\n]*\r\n){2}.
            return $"([^{CR_LF_REGEX}]*{CR_LF_REGEX}){{{numberOfCLLFs}}}";
        }

        internal static string GetCRLF(int minNumberOfCLLFs, int maxNumberOfCLLFs)
        {
            return $"([^{CR_LF_REGEX}]*{CR_LF_REGEX}){{{minNumberOfCLLFs},{maxNumberOfCLLFs}}}";
        }

        internal static string GetLatin(int minCharacters, int maxCharacters, bool includeStartAndEnd = false)
        {
            // The interpolation leaves doubled braces, which string.Format then collapses:
            // GetLatin(1, 70, true) gives ^, the Latin class, then {1,70}$. This relies on the
            // class text holding no braces of its own.
            var format = includeStartAndEnd ? $@"^{LATIN_CHARACTERS}{{{{{minCharacters},{maxCharacters}}}}}$" : $@"{LATIN_CHARACTERS}{{{{{minCharacters},{maxCharacters}}}}}";
            return string.Format(format, new[] { "{{", "}}" });
        }

        internal static string GetAlphaNumeric(int numberOfCharacters, bool includeStartAndEnd = false)
        {
            // A fixed length becomes a range whose minimum equals its maximum, so 3 gives {3,3}.
            return GetAlphaNumeric(numberOfCharacters, numberOfCharacters, includeStartAndEnd);
        }

        internal static string GetAlphaNumeric(int minNumberOfCharaccters, int maxNumberOfCharacters, bool includeStartAndEnd = false)
        {
            var format = includeStartAndEnd ? $@"^{ALPHA_NUMERIC}{{{{{minNumberOfCharaccters},{maxNumberOfCharacters}}}}}$" : $@"{ALPHA_NUMERIC}{{{{{minNumberOfCharaccters},{maxNumberOfCharacters}}}}}";
            return string.Format(format, new[] { "{{", "}}" });
        }

        internal static string GetNumeric(int numberOfCharacters, bool includeStartAndEnd = false)
        {
            var format = includeStartAndEnd ? $@"^{NUMERIC}{{{{{numberOfCharacters}}}}}$" : $@"{NUMERIC}{{{{{numberOfCharacters}}}}}";
            return string.Format(format, new[] { "{{", "}}" });
        }

        internal static string MakeNamedGroup(string name, string regPattern)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");

            if (string.IsNullOrEmpty(regPattern))
                throw new ArgumentNullException("regPattern");

            return $"(?<{name}>{regPattern})";
        }

        internal static string Concatenate(bool includeStartAndEnd, params string[] groups)
        {
            var result = new StringBuilder();
            if (includeStartAndEnd) result.Append("^");
            // Null or empty parts are skipped, so a group with no pattern leaves nothing behind.
            foreach (var s in groups.Where((r) => !string.IsNullOrEmpty(r)))
            {
                result.Append(s);
            }

            if (includeStartAndEnd) result.Append("$");

            return result.ToString();
        }

        internal static bool IsValid(string inputString, string regPattern, bool includeStartAndEnd = true)
        {
            // Null or empty input throws rather than returning false.
            if (string.IsNullOrEmpty(inputString))
                throw new ArgumentNullException("name");

            if (string.IsNullOrEmpty(regPattern))
                throw new ArgumentNullException("regPattern");

            // With anchors added, only a match of the whole input counts; otherwise a match
            // anywhere inside it is enough.
            if (includeStartAndEnd)
                return Regex.IsMatch(inputString, $"^{regPattern}$");
            else
                return Regex.IsMatch(inputString, regPattern);
        }
    }
}
