namespace Sellaza.Welletro.DocumentHandler.Resources {
    using System;
    using Sellaza.Welletro.DocumentHandler.Helper;

    public static class BankTransactionCodesTranslation {

        /// <summary>
        /// Gets the bank transaction code description based on its definition in the stp5 documentation
        /// </summary>
        /// <param name="code">
        /// The bank transaction code in the format XXX:YYY:ZZZ
        /// </param>
        /// <param name="culture">The culture of translation</param>
        /// <param name="prefix">The prefix of code.</param>
        /// <returns>The description found in the Resource file</returns>
        public static string GetByCode(string code, string culture = null, string prefix = null)
        {
            var key = code;

            if (!prefix.IsNullOrWhiteSpace())
            {
                key = $"{prefix}_{code}";
            }

            try
            {
                if (culture.IsNullOrWhiteSpace())
                {
                    culture = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
                }

                return BankTransactionCodes.ResourceManager.GetString(key, new System.Globalization.CultureInfo(culture));
            }
            catch
            {
                return GetWithDefaultLanguage(key);
            }
        }

        /// <summary>
        /// Gets the bank transaction code description combine detailed filleds.
        /// </summary>
        /// <param name="domain">The domain.</param>
        /// <param name="family">The family.</param>
        /// <param name="subFamily">The sub family.</param>
        /// <param name="culture">The culture.</param>
        public static string GetByFields(string domain, string family, string subFamily, string culture = null)
        {
            System.Text.StringBuilder desc = new System.Text.StringBuilder();
            string val = string.Empty;

            if (culture.IsNullOrWhiteSpace())
            {
                culture = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
            }

            //Domain
            val = Get(domain, culture);
            if (!val.IsNullOrWhiteSpace())
            {
                desc.Append(val);
            }

            //Family
            val = Get(family, culture);
            if (!val.IsNullOrWhiteSpace())
            {
                if (desc.Length > 0)
                    desc.Append(" | ");
                desc.Append(val);
            }

            //Subfamily
            val = Get(subFamily, culture);
            if (!val.IsNullOrWhiteSpace())
            {
                if (desc.Length > 0)
                    desc.Append(" | ");

                desc.Append(val);
            }

            return desc.ToString();
        }

        /// <summary>
        /// Gets the specified code value.
        /// </summary>
        /// <param name="codeValue">The code value.</param>
        /// <param name="culture">The culture.</param>
        private static string Get(string codeValue, string culture)
        {
            try
            {
                if (codeValue.IsNullOrWhiteSpace())
                    return string.Empty;

                codeValue = codeValue.ToUpper();
                return BankTransactionCodes.ResourceManager.GetString(codeValue, new System.Globalization.CultureInfo(culture));
            }
            catch (Exception)
            {
                return GetWithDefaultLanguage(codeValue);
            }
        }
        /// <summary>
        /// Gets the with default language.
        /// </summary>
        /// <param name="code">The code.</param>
        private static string GetWithDefaultLanguage(string code)
        {
            try
            {
                return BankTransactionCodes.ResourceManager.GetString(code, new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName));
            }
            catch
            {
                //It is possible to be translated, or not having any translation
                return null;
            }
        }
    }
}
