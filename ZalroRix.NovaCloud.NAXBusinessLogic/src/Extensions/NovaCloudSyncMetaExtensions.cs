/*
 * Builds readable text from a change-tracking record by filling placeholder tokens in a format
 * string with the record's four additional fields. ToDisplayText does the substitution, and the
 * Payment and AccountTransaction variants only supply fixed comma-separated formats that set which
 * fields appear and in what order. A token whose field is null or empty is removed together with
 * the comma that follows it, so the list shows no blank entries.
 */
namespace ZalroRix.NovaCloud.NAXBusinessLogic.Extensions
{
    using System;

    using ZalroRix.NovaCloud.NAXDatabase.Entities;

    public static class NovaCloudSyncMetaExtensions
    {
        /// <summary>
        /// Tokens are matched as literal text, braces included, so a format string must spell them
        /// exactly.
        /// </summary>
        public const string ADDITIONAL_FIELD1 = "{AdditionalField1}";

        public const string ADDITIONAL_FIELD2 = "{AdditionalField2}";

        public const string ADDITIONAL_FIELD3 = "{AdditionalField3}";

        public const string ADDITIONAL_FIELD4 = "{AdditionalField4}";

        public static string ToDisplayText(this NovaCloudChangeTracking meta, string formatString)
        {
            // A null record or an empty format yields an empty string rather than an exception.
            if (meta == null || string.IsNullOrEmpty(formatString))
            {
                return string.Empty;
            }

            var text = formatString;
            if (text.Contains(ADDITIONAL_FIELD1))
            {
                if (string.IsNullOrEmpty(meta.AdditionalField1))
                {
                    // The longest form is removed first: "token, " then "token," then the bare
                    // token, so a following separator goes away with the token instead of leaving
                    // a stray ", ".
                    text = text.Replace($"{ADDITIONAL_FIELD1}, ", string.Empty).Replace($"{ADDITIONAL_FIELD1},", string.Empty).Replace(ADDITIONAL_FIELD1, string.Empty);
                }
                else
                {
                    // Every occurrence of the token is replaced, and fields are processed in the
                    // order 1, 2, 3, 4.
                    text = text.Replace(ADDITIONAL_FIELD1, meta.AdditionalField1);
                }
            }

            if (text.Contains(ADDITIONAL_FIELD2))
            {
                if (string.IsNullOrEmpty(meta.AdditionalField2))
                {
                    text = text.Replace($"{ADDITIONAL_FIELD2}, ", string.Empty).Replace($"{ADDITIONAL_FIELD2},", string.Empty).Replace(ADDITIONAL_FIELD2, string.Empty);
                }
                else
                {
                    text = text.Replace(ADDITIONAL_FIELD2, meta.AdditionalField2);
                }
            }

            if (text.Contains(ADDITIONAL_FIELD3))
            {
                if (string.IsNullOrEmpty(meta.AdditionalField3))
                {
                    text = text.Replace($"{ADDITIONAL_FIELD3}, ", string.Empty).Replace($"{ADDITIONAL_FIELD3},", string.Empty).Replace(ADDITIONAL_FIELD3, string.Empty);
                }
                else
                {
                    text = text.Replace(ADDITIONAL_FIELD3, meta.AdditionalField3);
                }
            }

            if (text.Contains(ADDITIONAL_FIELD4))
            {
                if (string.IsNullOrEmpty(meta.AdditionalField4))
                {
                    text = text.Replace($"{ADDITIONAL_FIELD4}, ", string.Empty).Replace($"{ADDITIONAL_FIELD4},", string.Empty).Replace(ADDITIONAL_FIELD4, string.Empty);
                }
                else
                {
                    text = text.Replace(ADDITIONAL_FIELD4, meta.AdditionalField4);
                }
            }

            return text;
        }

        public static string ToDisplayTextPayment(this NovaCloudChangeTracking meta)
        {
            // Example: field 2 "Smith", field 3 empty, field 4 "EUR", field 1 "Ref" becomes
            // "Smith, {F3}, EUR, Ref" after fields 1 and 2, then "Smith, EUR, Ref" once
            // "{AdditionalField3}, " is removed.
            return meta.ToDisplayText($"{ADDITIONAL_FIELD2}, {ADDITIONAL_FIELD3}, {ADDITIONAL_FIELD4}, {ADDITIONAL_FIELD1}");
        }

        public static string ToDisplayTextAccountTransaction(this NovaCloudChangeTracking meta)
        {
            // Shows field 2 first, then field 1.
            return meta.ToDisplayText($"{ADDITIONAL_FIELD2}, {ADDITIONAL_FIELD1}");
        }
    }
}
