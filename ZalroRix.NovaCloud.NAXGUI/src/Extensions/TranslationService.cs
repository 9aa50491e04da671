/*
 * Turns a short field code into a display label by trying three sources in order. An optional
 * external delegate is asked first. Then the code is lower-cased and matched against built-in
 * resource strings. Finally the caller's default is returned. The first source that yields a
 * non-empty text wins.
 */
namespace ZalroRix.NovaCloud.NAXGUI.Extensions
{
    using System;

    public static class TranslationService
    {
        /// <summary>
        /// Optional hook that is called with the text and an empty string; a null or empty result
        /// counts as no translation, and the lookup moves on to the built-in table.
        /// </summary>
        public static Func<string, string, string> ExternalTranslation { get; set; }

        #region Methods

        /// <summary>
        /// Liefert die Übersetzung zum Text zurück.
        /// </summary>
        /// <returns>Übersetzung zum Text.</returns>
        public static string GetTranslation(this string text, string defaultTranslation)
        {
            // Null or empty input is returned unchanged and defaultTranslation is ignored, so ""
            // yields "" rather than the default.
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            // es wird eine externe Übersetzung bereitgestellt
            if (ExternalTranslation != null)
            {
                // The delegate always gets an empty string as its second argument, never the
                // caller's defaultTranslation, so the caller's default is applied only at the end
                // of this method.
                var ext = ExternalTranslation(text, string.Empty);

                if (!string.IsNullOrEmpty(ext))
                {
                    return ext;
                }
            }

            // es wird eine Übersetzung aus dem eigenen Ressource-File zurückgeliefert, falls vorhanden.
            switch (text.ToLower())
            {
                // Matching ignores case because the code is lower-cased with the current culture
                // first; "ZIP" and "zip" both return Strings.Zip.
                case "bookingdate":
                    return Strings.BookingDate;
                case "valutadate":
                    return Strings.ValutaDate;
                case "mem":
                    return Strings.MemberNr;
                case "tit":
                    return Strings.Title;
                case "lnz":
                    return Strings.NameSupplement;
                case "tlp":
                    return Strings.PhoneNrPrivate;
                case "tlg":
                    return Strings.PhoneNrBusiness;
                case "mob":
                    return Strings.PhoneNrMobile;
                case "zip":
                    return Strings.Zip;
                case "cty":
                    return Strings.City;
                case "cnt":
                    return Strings.Country;
                case "fax":
                    return Strings.Fax;
                case "eml":
                    return Strings.Email;
                case "hpg":
                    return Strings.Homepage;
                case "dbt":
                    return Strings.DebtorAccount;
                case "bir":
                    return Strings.Birthdate;
                case "ent":
                    return Strings.EntryDate;
                case "qui":
                    return Strings.LeavingDate;

                case "ad1":
                    return Strings.AddressLine1;
                case "ad2":
                    return Strings.AddressLine2;
                case "ad3":
                    return Strings.AddressLine3;
                case "ad4":
                    return Strings.AddressLine4;
            }

            // Codes that are not in the table fall through to here, so the result may be null if
            // the caller passed null.
            return defaultTranslation;
        }

        #endregion
    }
}
