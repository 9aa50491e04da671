/*
 * Turns user search text with * and ? wildcards into case-insensitive regular expressions, and
 * supplies the Matches helpers that filters use to test strings, amounts, integers and dates
 * against them. Non-string values are first rendered in fixed text forms, grouped two-decimal
 * amounts and dd.MM.yyyy dates, and the pattern is matched against that text. ToQRCodeSearchRegex
 * keeps a one-entry cache in two static fields. The remaining methods prepare a SearchResult for
 * display: a row icon chosen by table name, a payment-type subtype label, and localized column
 * names through GetTranslation.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using ZalroRix.Shared.Core;
using static ZalroRix.Shared.Core.Constants;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.PaymentComponents.PCSearch.Managers
{
    public static class Extensions
    {
        /// <summary>
        /// Dates are formatted with the invariant culture, so the separators are always dots
        /// whatever the user's locale.
        /// </summary>
        public const string DATE_FORMAT_STRING = "dd.MM.yyyy";

        public const string WILDCARD_ANY = "*";

        public const string WILDCARD_SINGLE_CHAR = "?";

        /// <summary>
        /// Wildcards are swapped for these placeholder tokens before Regex.Escape, which would
        /// otherwise turn * and ? into literals, and are swapped back to regex syntax afterwards.
        /// </summary>
        public const string WILDCARD_ANY_TEXT = "_WILDCARD_ANY_";

        /// <summary>
        /// This token begins with WILDCARD_ANY_TEXT, so it must be replaced first; otherwise the
        /// shorter token inside it would be turned into .* and leave TEXT_ behind.
        /// </summary>
        public const string WILDCARD_SINGLE_CHAR_TEXT = "_WILDCARD_ANY_TEXT_";

        public const string CR_LF_OR_SINGLE_SPACE = "_CR_LF_OR_SINGLE_SPACE_";

        /// <summary>
        /// A one-entry cache for ToQRCodeSearchRegex holds the last pattern text and the Regex
        /// built from it; a different pattern overwrites both.
        /// </summary>
        private static string _lastCachedSingleLinePattern;

        private static Regex _lastCachedSingleLineRegex;

        /// <summary>
        /// Returns null for null or empty input, and also when construction throws, after logging a
        /// warning; every Matches overload treats a null pattern as no match.
        /// </summary>
        public static Regex ToRegex(this string pattern)
        {
            if (!String.IsNullOrEmpty(pattern))
            {
                try
                {
                    // Example: ab*c? becomes ab_WILDCARD_ANY_c_WILDCARD_ANY_TEXT_, passes through
                    // escaping unchanged and ends as ab.*c., while a dot typed by the user, as in
                    // 12.5, is escaped to match only a literal dot; the expression is unanchored,
                    // so IsMatch finds it anywhere in the text.
                    return
                        new Regex(
                            Regex.Escape(pattern.Replace(WILDCARD_ANY, WILDCARD_ANY_TEXT).Replace(WILDCARD_SINGLE_CHAR, WILDCARD_SINGLE_CHAR_TEXT))
                                 .Replace(WILDCARD_SINGLE_CHAR_TEXT, ".")
                                 .Replace(WILDCARD_ANY_TEXT, @".*"), 
                                 RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
                }
                catch (Exception e1)
                {
                    string meg = String.Format("Can not convert \"{0}\" to regular expression", pattern);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.File, meg, e1.Message);
                }
            }

            return null;
        }

        internal static Regex ToQRCodeSearchRegex(this string pattern)
        {
            if (!String.IsNullOrEmpty(pattern))
            {
                // A repeated call with the same text reuses the compiled Regex instead of building
                // and compiling it again.
                if (!String.IsNullOrEmpty(_lastCachedSingleLinePattern) && _lastCachedSingleLineRegex != null && _lastCachedSingleLinePattern == pattern)
                {
                    return _lastCachedSingleLineRegex;
                }

                // Spaces are turned into a token before escaping and then into (\r\n| ), so one
                // space in the query matches either a space or a CRLF line break, and Singleline
                // lets . and .* cross line breaks too; example: a b* becomes a(\r\n| )b.*.
                try
                {
                    // create pattern for single pattern search for multiline text
                    Regex singleLineRegEx =
                        new Regex(
                            Regex.Escape(pattern.Replace(" ", CR_LF_OR_SINGLE_SPACE).Replace(WILDCARD_ANY, WILDCARD_ANY_TEXT).Replace(WILDCARD_SINGLE_CHAR, WILDCARD_SINGLE_CHAR_TEXT))
                                 .Replace(WILDCARD_SINGLE_CHAR_TEXT, ".")
                                 .Replace(WILDCARD_ANY_TEXT, @".*")
                                 .Replace(CR_LF_OR_SINGLE_SPACE, @"(\r\n| )"),
                                 RegexOptions.Singleline | RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

                    // The cache is written only after the Regex has been built, so a pattern that
                    // fails is not cached and is tried again on the next call.
                    _lastCachedSingleLinePattern = pattern;
                    _lastCachedSingleLineRegex = singleLineRegEx;

                    return singleLineRegEx;
                }
                catch (Exception e1)
                {
                    string meg = String.Format("Can not convert \"{0}\" to regular expression", pattern);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.File, meg, e1.Message);
                }
            }

            return null;
        }

        /// <summary>
        /// Null or empty text never matches, so filters can pass optional fields without checking
        /// them first.
        /// </summary>
        public static bool Matches(this string text, Regex pattern)
        {
            return !string.IsNullOrEmpty(text) && pattern != null && pattern.IsMatch(text);
        }

        public static bool Matches(this decimal? thisValue, Regex pattern)
        {
            // The amount is tested in both the grouped two-decimal form and the plain ToString
            // form; with comma grouping and dot decimals in the current culture, 1234.5 is tried
            // as 1,234.50 and as 1234.5, so either way of typing it matches.
            return thisValue.HasValue && pattern != null && ( pattern.IsMatch(thisValue.AsCurrencyValue()) || pattern.IsMatch(thisValue.ToString()) );
        }

        public static bool Matches(this double? thisValue, Regex pattern)
        {
            // Uses the same two forms as the decimal overload, but with the double's own ToString
            // for the plain form.
            return thisValue.HasValue && pattern != null && ( pattern.IsMatch(thisValue.AsCurrencyValue()) || pattern.IsMatch(thisValue.ToString()) );
        }

        public static string AsCurrencyValue(this double? thisValue)
        {
            if ( thisValue.HasValue ) 
            {
                // The format uses the current culture's group and decimal separators; only the
                // null fallback below is the fixed literal 0.00.
                return thisValue.Value.ToString("#,##0.00");
            }

            return "0.00";
        }

        public static string AsCurrencyValue(this decimal? thisValue)
        {
            if (thisValue.HasValue)
            {
                return thisValue.Value.ToString("#,##0.00");
            }

            return "0.00";
        }

        public static bool Matches(this int? thisValue, Regex pattern)
        {
            if (thisValue.HasValue && pattern != null)
            {
                // The value is compared as its plain ToString digits, with no grouping.
                return pattern.IsMatch(thisValue.Value.ToString());
            }

            return false;
        }

        public static bool Matches(this DateTime? thisValue, Regex pattern)
        {
            // A null date never matches; otherwise the pattern is tested against the dd.MM.yyyy
            // invariant text, so a query can target just the day and month or just the year.
            return thisValue.HasValue && pattern != null && pattern.IsMatch(thisValue.ToFormattedString());
        }

        public static string ToFormattedString(this DateTime? thisValue)
        {
            if (thisValue.HasValue)
            {
                return thisValue.Value.ToString(DATE_FORMAT_STRING, CultureInfo.InvariantCulture);
            }

            // Null becomes an empty string rather than null, so callers can use the result
            // directly as text.
            return String.Empty;
        }

        public static string ToFormattedString(this DateTime thisValue)
        {
            return thisValue.ToString(DATE_FORMAT_STRING, CultureInfo.InvariantCulture);
        }

        public static Image GetPaymentTypeImage(this SearchResult result)
        {
            // no Image if DataGridView Cell for Headers.
            if ( result != null && result.ObjectType > -1 ) 
            {
                // Only archived payments, pending payments and beneficiaries get an icon here;
                // Account and every other table name fall through to null.
                switch (result.TableName)
                {
                    case "VWArchiv":
                        return Images.page_white_database;
                    case "VWPayment":
                        return Images.pendenteZahlung;
                    case "Beneficiary":
                        return Images.user;
                }
            }

            return null;
        }

        public static void TranslateColumns(this SearchResult result)
        {
            if (result != null && result.ObjectType > -1)
            {
                // ObjectType is read as a PaymentType only for these three tables; other tables
                // keep the ObjectSubTypeName their filter set, as AccountFilter does from the
                // description or currency.
                if (result.TableName == "VWArchiv" || result.TableName == "VWPayment" || result.TableName == "Beneficiary")
                {
                    switch ((PaymentType)result.ObjectType)
                    {
                        case PaymentType.ESRI:
                            result.ObjectSubTypeName = Strings.PaymentTypeESRI;
                            break;
                        case PaymentType.ESR:
                            result.ObjectSubTypeName = Strings.PaymentTypeESR;
                            break;
                        case PaymentType.ES:
                            result.ObjectSubTypeName = Strings.PaymentTypeES;
                            break;
                        case PaymentType.Fichier_SAG_BEDAG_BC:
                            result.ObjectSubTypeName = Strings.PaymentTypeBC;
                            break;
                        case PaymentType.Fichier_SAG_BEDAG_DTA:
                            result.ObjectSubTypeName = Strings.PaymentTypeFW;
                            break;
                        case PaymentType.Fichier_SAG_BEDAG_DTA_SEPA:
                            result.ObjectSubTypeName = Strings.PaymentTypeFWSEPA;
                            break;
                        case PaymentType.WireESR:
                            result.ObjectSubTypeName = Strings.PaymentTypeWIRESR;
                            break;
                        case PaymentType.WireESRDirect:
                            result.ObjectSubTypeName = Strings.PaymentTypeWIRDIR;
                            break;
                        case PaymentType.BGI:
                            result.ObjectSubTypeName = Strings.PaymentTypeBGI;
                            break;
                        case PaymentType.CreditTransfer:
                            result.ObjectSubTypeName = Strings.PaymentTypeUTrag;
                            break;
                        default:
                            // A payment type not listed here gets an empty subtype label rather
                            // than keeping any earlier value.
                            result.ObjectSubTypeName = "";
                            break;
                    }
                }
            }

            // translate column names
            for (int i = 0; i < 4; i ++)
            {
                // Column indexes 0 to 3 are translated in place and empty names are skipped;
                // because the name is also passed as the default, a name without a known
                // translation is kept as it is.
                var name = result.GetColumnName(i);

                if (!String.IsNullOrEmpty(name))
                {
                    result.SetColumnName(i, GetTranslation(name, name));
                }
            }
        }


        public static string GetTranslation(string text, string defaultTranslation)
        {
            // Null and empty text are returned unchanged, before the switch is reached.
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            switch (text)
            {
                case "Bookingtext":

                    return Strings.Bookingtext;

                // BookingText1 to BookingText8 share one localized label with the index appended;
                // for example, BookingText3 gives the Bookingtext string followed by a space and
                // 3.
                case "BookingText1":

                    return Strings.Bookingtext + " 1";

                case "BookingText2":

                    return Strings.Bookingtext + " 2";

                case "BookingText3":

                    return Strings.Bookingtext + " 3";

                case "BookingText4":

                    return Strings.Bookingtext + " 4";

                case "BookingText5":

                    return Strings.Bookingtext + " 5";

                case "BookingText6":

                    return Strings.Bookingtext + " 6";

                case "BookingText7":

                    return Strings.Bookingtext + " 7";

                case "BookingText8":

                    return Strings.Bookingtext + " 8";

                case "ComReference":

                    return Strings.ComReference;

                case "Message":

                    return Strings.Message;

                case "Currency":
                    
                    return Strings.Currency;

                case "CategoryName":
                    
                    return Strings.CategoryName;

                case "CostCenter":

                    return Strings.CostCenter;

                case "Country":

                    return Strings.Country;

                // Several field names map to one label, so Number, BankAccount and PropNumber all
                // display as the account number.
                case "Number":
                case "BankAccount":
                case "PropNumber":

                    return Strings.AccountNumber;

                case "BenAccount":

                    return Strings.BenAccount;

                case "BankBIC":

                    return Strings.BIC;

                case "Bc":
                case "BankBC":

                    return Strings.BC;

                case "BankAddr1":

                    return Strings.BankAddr;

                case "BankAddr2":

                    return Strings.BankAddr + " 2";

                case "BankAddr3":

                    return Strings.BankAddr + " 3";

                case "BankAddr4":

                    return Strings.BankAddr + " 4";

                case "BenAddr1":

                    return Strings.BenAccount;

                case "BenAddr2":

                    return Strings.BenAccount + " 2";

                case "BenAddr3":

                    return Strings.BenAccount + " 3";

                case "BenAddr4":

                    return Strings.BenAccount + " 4";

                case "HolderAddr1":

                    return Strings.HolderAddr;

                case "HolderAddr2":

                    return Strings.HolderAddr + " 2";

                case "HolderAddr3":

                    return Strings.HolderAddr + " 3";

                case "HolderAddr4":

                    return Strings.HolderAddr + " 4";

                case "Description":

                    return Strings.Description;

                case "DueDate":

                    return Strings.DueDate;

                case "Amount":

                    return Strings.Amount;

                case "Balance":

                    return Strings.Balance;

                case "ClosingBalance":

                    return Strings.ClosingBalance;

                case "OpeningBalance":

                    return Strings.OpeningBalance;

                case "ESRInfo":

                    return Strings.ESRInfo;

                case "CustomerNo":

                    return Strings.CustomerNo;

                case "BesrId":

                    return Strings.BesrId;

                case "ReferenceNo":

                    return Strings.ReferenceNo;

                case "DatwelleTro":

                    return Strings.DatwelleTro;

                case "DateProcessing":

                    return Strings.DateProcessing;

                case "DateCrediting":

                    return Strings.DateCrediting;

                case "CurrencyFees":

                    return Strings.CurrencyFees;

                case "FileNumber":

                    return Strings.FileNumber;

                default:

                    // Keys not listed here, such as AccountHolderAddress from AccountFilter,
                    // return the caller's default; TranslateColumns passes the key itself as the
                    // default, which leaves such a key untranslated.
                    return defaultTranslation;
            }
        }
    }
}
