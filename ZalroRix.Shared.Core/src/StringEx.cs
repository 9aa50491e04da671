/*
 * Extension helpers for strings: character-class tests, line-break normalization, quoting for
 * display, null-tolerant substring helpers, lenient number parsing and a substring filter.
 * SatisfiesCriteria uses a regex to split criteria written with ++ and -- operators into required
 * and forbidden substrings. It caches the parsed form in a static dictionary keyed by the criteria
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace ZalroRix.Shared.Core
{
    public static class StringEx
    {
        #region Constants

        private const string MUST_CONTAIN_OPERATOR  = "++";
        private const string NOT_ALLOWED_OPERATOR   = "--";

        #endregion Constants

        #region Persistent Attributes

        /// <summary>
        /// Each match is one term together with its leading operator. A term is a run of characters
        /// not followed by ++ or --, plus the single character just before the next operator. For
        /// "abc--def" the matches are "abc" and "--def"; for "++abc--def" they are "++abc" and
        /// "--def".
        /// </summary>
        private static readonly Regex _criteriaParser = new Regex(@"(?<=[+]{2}|[-]{2})?(.(?![+]{2}|[-]{2}))+(.(?=[+]{2}|[-]{2}))*", RegexOptions.Compiled);

        /// <summary>
        /// Shared by all calls; entries are never removed, so each distinct criteria string stays
        /// cached once parsed.
        /// </summary>
        private static Dictionary<string, ParsedCriteria> _parsedCriteriaByOriginalCriteria = new Dictionary<string, ParsedCriteria>();

        #endregion Persistent Attributes

        #region Methods

        public static bool IsNumeric(this string text)
        {
            // Null gives false, but an empty string gives true because the loop never runs;
            // IsAlphaNumeric and IsAlpha behave the same way.
            bool result = true;
            if (text != null)
            {
                foreach (var c in text)
                {
                    result = ('0' <= c) && (c <= '9');
                    if (!result)
                    {
                        break;
                    }
                }
            }
            else
            {
                result = false;
            }

            return result;
        }

        public static bool IsAlphaNumeric(this string text)
        {
            bool result = true;
            if (text != null)
            {
                foreach (var c in text)
                {
                    // Only ASCII letters, digits and the space pass, so accented letters such as ä
                    // fail.
                    result = ('0' <= c && c <= '9') || ('A' <= c && c <= 'Z') || ('a' <= c && c <= 'z') || (c == ' ');
                    if (!result)
                    {
                        break;
                    }
                }
            }
            else
            {
                result = false;
            }

            return result;
        }

        public static bool IsAlpha(this string text)
        {
            bool result = true;
            if (text != null)
            {
                foreach (var c in text)
                {
                    result = ('A' <= c && c <= 'Z') || ('a' <= c && c <= 'z') || (c == ' ');
                    if (!result)
                    {
                        break;
                    }
                }
            }
            else
            {
                result = false;
            }

            return result;
        }

        public static void NormalizeLineBreaks(ref string text)
        {
            // CRLF is replaced before LFCR and lone CR, so "\r\n" becomes one \n rather than two.
            text = text.Replace("\r\n", "\n");
            text = text.Replace("\n\r", "\n");
            text = text.Replace('\r', '\n');
        }

        public static bool IsInvisible(this string str)
        {
            // True for null, empty or whitespace-only strings; IsVisible is its exact opposite.
            return ((str == null) || (str.Trim() == string.Empty));
        }

        public static bool IsVisible(this string str)
        {
            return ((str != null) && (str.Trim() != string.Empty));
        }

        public static string ToSymbolString(this object obj)
        {
            if (obj == null)
            {
                return "null";
            }
            else if (obj is string)
            {
                return Quote(obj.ToString());
            }
            else if (obj is Guid)
            {
                return "{" + obj.ToString() + "}";
            }
            else
            {
                return obj.ToString();
            }
        }

        public static string Quote(this string str)
        {
            // Escapes only the double quote, LF, CR and tab; every other character is copied as it
            // is.
            StringBuilder result = new StringBuilder("\"");
            foreach (var c in str)
            {
                switch (c)
                {
                case '"':  result.Append("\\\"");
                           break;
                case '\n': result.Append("\\n");
                           break;
                case '\r': result.Append("\\r");
                           break;
                case '\t': result.Append("\\t");
                           break;
                default:   result.Append(c);
                           break;
                }
            }
            result.Append("\"");

            return result.ToString();
        }

        public static string Apostrophize(this string str)
        {
            return $"'{str.Replace("'", "\\'")}'";
        }

        public static string Left(this string str, int length)
        {
            if (str == null)
            {
                return (string.Empty);
            }
            else if (length >= str.Length)
            {
                return (str);
            }
            else
            {
                return (str.Substring(0, length));
            }
        }

        public static string Mid(this string str, int index, int length)
        {
            if (str == null)
            {
                return (string.Empty);
            }
            else
            {
                // Both the start and the end go through MathEx.MinMax with bounds 0 and
                // str.Length, and Math.Max turns an end that lies before the start into an empty
                // result.
                int indexFirst = MathEx.MinMax(index,          0, str.Length);
                int indexLast  = MathEx.MinMax(index + length, 0, str.Length);

                return (str.Substring(indexFirst, Math.Max(indexLast - indexFirst, 0)));
            }
        }

        public static string Right(this string str, int length)
        {
            if (str == null)
            {
                return (string.Empty);
            }
            else if (str.Length <= length)
            {
                return (str);
            }
            else
            {
                return (str.Substring(str.Length - length));
            }
        }

        public static string Rest(this string str, int index)
        {
            // An index at or past the end gives an empty string instead of an exception.
            if (index >= str.Length)
            {
                return (string.Empty);
            }
            else
            {
                return (str.Substring(index));
            }
        }

        public static string Clip(this string str, int length)
        {
            if ((str == null) || (str.Length <= length))
            {
                return (str);
            }
            else
            {
                // Keeps length-2 characters and adds one ellipsis character, so the result is one
                // shorter than length; for example, "abcdef".Clip(4) gives "ab…".
                return (str.Substring(0, length - 2) + "…");
            }
        }

        public static string Join(string delimiter, params object[] objects)
        {
            StringBuilder result = new StringBuilder();
            foreach (var obj in objects)
            {
                // Convert.ToString turns null into an empty string, so null and whitespace-only
                // items are skipped and never produce doubled delimiters.
                string str = Convert.ToString(obj);
                if (str.IsVisible())
                {
                    if (result.Length > 0)
                    {
                        result.Append(delimiter);
                    }
                    result.Append(str);
                }
            }

            return (result.ToString());
        }

        public static char Char(this string str, int index)
        {
            if ((0 <= index) && (index < str.Length))
            {
                return (str[index]);
            }
            else
            {
                // An out-of-range index returns the NUL character instead of throwing.
                return ('\x0');
            }
        }

        public static int ToInteger(this string str, int defaultValue = 0)
        {
            int value;
            // Parses with the current culture; an empty input or any parse failure gives
            // defaultValue.
            if (!string.IsNullOrEmpty(str) && int.TryParse(str, out value))
            {
                return value;
            }
            return defaultValue;
        }

        public static decimal ToDecimal(this string str, decimal defaultValue = 0.0m)
        {
            decimal value;
            // Dots are first replaced by the current culture's decimal separator, so "1.5" also
            // parses as 1.5 under a culture that uses a comma.
            if (!string.IsNullOrEmpty(str) && decimal.TryParse(str.Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator), out value))
            {
                return value;
            }
            return defaultValue;
        }

        public static bool SatisfiesCriteria(this string s, string criteria)
        {
            if (string.IsNullOrWhiteSpace(s))
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(criteria))
            {
                return false;
            }

            // Without any operator, the criteria is a plain case-sensitive substring test.
            if (!criteria.Contains(MUST_CONTAIN_OPERATOR) && !criteria.Contains(NOT_ALLOWED_OPERATOR))
            {
                return s.Contains(criteria);
            }

            if (!_parsedCriteriaByOriginalCriteria.TryGetValue(criteria, out ParsedCriteria parsedCriteria))
            {
                parsedCriteria = new ParsedCriteria();
                _parsedCriteriaByOriginalCriteria[criteria] = parsedCriteria;

                for (Match match = _criteriaParser.Match(criteria); match.Success; match = match.NextMatch())
                {
                    // Terms that start with -- become forbidden substrings; all other terms, with
                    // ++ or no operator, become required ones. The operator text is removed but
                    // spaces are kept, so "abc --def" requires "abc " with its trailing space.
                    if (match.Value.StartsWith(NOT_ALLOWED_OPERATOR))
                    {
                        string notAllowed = match.Value.Replace(NOT_ALLOWED_OPERATOR, string.Empty);
                        if (!string.IsNullOrEmpty(notAllowed))
                        {
                            parsedCriteria.NotAllowedSubstrings.Add(notAllowed);
                        }
                    }
                    else
                    {
                        string required = match.Value.Replace(MUST_CONTAIN_OPERATOR, string.Empty);
                        if (!string.IsNullOrEmpty(required))
                        {
                            parsedCriteria.RequiredSubstrings.Add(required);
                        }
                    }
                }
            }


            // For example, with "abc--def" the string "xabcx" is accepted and "abcdef" is
            // rejected.
            return parsedCriteria.Satisfies(s);
        }

        #endregion Methods

        #region SubsClasses

        /// <summary>
        /// This holds the original cresteria and splittet up the string term and the required or not allowed operator.
        /// To achive this the single informations were hold in two lists - one for required, one for not allowed.
        /// </summary>
        private class ParsedCriteria
        {
            internal List<string> RequiredSubstrings { get; } = new List<string>();

            internal List<string> NotAllowedSubstrings { get; } = new List<string>();

            /// <summary>
            /// Requires every required substring to be present and every forbidden one to be
            /// absent, using case-sensitive Contains.
            /// </summary>
            internal bool Satisfies(string s)
            {
                // Criteria that parse to no terms at all, such as "++--", never match.
                if (NotAllowedSubstrings.Any() || RequiredSubstrings.Any())
                {
                    // An empty required list counts as satisfied, so "--def" on its own accepts
                    // any string that lacks "def".
                    if (!RequiredSubstrings.Any() || RequiredSubstrings.All(required => s.Contains(required)))
                    {
                        return !NotAllowedSubstrings.Any() || !NotAllowedSubstrings.Any(notAllowed => s.Contains(notAllowed));
                    }
                }

                return false;
            }
        }

        #endregion SubsClasses
    }
}
