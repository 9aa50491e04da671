/*
 * Turns an error code into a localized message from the ErrorCodes resource table, using the
 * requested culture or the thread's UI language. The public overloads funnel into the string-based
 * Get, which calls the private lookup. That lookup retries with the thread's UI language if
 * anything throws. A found message gets field and value appended in brackets; otherwise the error
 * text plus code, or the bare code, is returned.
 */
using System;
using System.Globalization;
using System.Text;
using System.Threading;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.Helper;

namespace Sellaza.Welletro.DocumentHandler.Resources
{
    public static class ErrorCodesTranslation
    {
        public static string Get(Error error, string culture = null)
        {
            if (error == null) return string.Empty;

            // Unpacks the Error so both overloads share one formatting path.
            return Get(error.Code, error.ErrorText, error.Field, error.Value, error.Position, culture);
        }

        public static string Get(string code, string errorText, string field, string value, int? position, string culture = null)
        {
            var messages = new StringBuilder();

            if (ExtensionMethods.IsNullOrWhiteSpace(culture))
            {
                culture = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
            }

            if (ExtensionMethods.IsNullOrWhiteSpace(code))
            {
                // With no code there is nothing to look up, so the raw error text is all that can
                // be shown.
                if (!ExtensionMethods.IsNullOrWhiteSpace(errorText)) return errorText;

                return string.Empty;
            }

            messages.Append(Get(code, culture));

            // Empty means the lookup gave null or an empty string, since appending null adds
            // nothing; e.g. errorText "Bad date", code "E12" gives "Bad date [E12]".
            if (messages.Length == 0)
            {
                if (!ExtensionMethods.IsNullOrWhiteSpace(errorText))
                {
                    // Fallback to text only
                    messages.AppendFormat("{0} [{1}]", errorText, code);
                }
                else
                {
                    // Code as last fallback
                    messages.Append(code);
                }

                return messages.ToString();
            }

            // At most one bracket is appended: field "Amount", value "5" gives "message [Amount:
            // 5]", while a value alone gives "message [5]".
            if (!ExtensionMethods.IsNullOrWhiteSpace(field) && !ExtensionMethods.IsNullOrWhiteSpace(value))
            {
                messages.AppendFormat(" [{0}: {1}]", field, value);
                return messages.ToString();
            }
            if (!ExtensionMethods.IsNullOrWhiteSpace(value))
            {
                messages.AppendFormat(" [{0}]", value);
                return messages.ToString();
            }
            if (!ExtensionMethods.IsNullOrWhiteSpace(field))
            {
                messages.AppendFormat(" [{0}]", field);
                return messages.ToString();
            }

            return messages.ToString();
        }

        private static string Get(string code, string culture = null)
        {
            try
            {
                if (ExtensionMethods.IsNullOrWhiteSpace(code))
                {
                    return string.Empty;
                }

                // Codes are upper-cased first, so "e12" and "E12" find the same resource key.
                code = code.ToUpper();
                // An unrecognized culture name makes the CultureInfo constructor throw, which
                // sends the lookup to the fallback below.
                return ErrorCodes.ResourceManager.GetString(code, new CultureInfo(culture));
            }
            catch (Exception)
            {
                return GetWithDefaultLanguage(code);
            }
        }

        private static string GetWithDefaultLanguage(string code)
        {
            try
            {
                return ErrorCodes.ResourceManager.GetString(code, new CultureInfo(Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName));
            }
            catch
            {
                // A null here makes the caller fall back to the error text or the bare code.
                return null;
            }
        }
    }
}
