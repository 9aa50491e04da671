/*
 * Looks up the text for a code in the ExternalCodeSet resources. Without a culture it uses the
 * current UI culture; otherwise it tries the named culture. If that throws, for example on an
 * unknown culture name, it retries with "de", and if that also throws it returns null. A code that
 * is simply missing returns null from GetString without triggering the fallback.
 */
using System.Globalization;

namespace Sellaza.Welletro.DocumentHandler.Resources
{
    public static class ExternalCodeSetTranslation
    {
        private const string DefaultLanguage = "de";

        public static string Get(string code, string culture = null)
        {
            try
            {
                if (string.IsNullOrEmpty(culture))
                {
                    return ExternalCodeSet.ResourceManager.GetString(code);
                }
                else
                {
                    return ExternalCodeSet.ResourceManager.GetString(code, new CultureInfo(culture));
                }
            }
            catch
            {
                return GetWithDefaultLanguage(code);
            }
        }

        private static string GetWithDefaultLanguage(string code)
        {
            try
            {
                return ExternalCodeSet.ResourceManager.GetString(code, new CultureInfo(DefaultLanguage));
            }
            catch
            {
                return null;
            }
        }
    }
}
