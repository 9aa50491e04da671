/*
 * Pairs a culture code such as "en", the value checked by validation, with the language name shown
 * to the user.
 */
namespace ClientApp
{
    public class CorrespondenceLanguageClass
    {
        string _language;
        public string Language { get { return _language; } set { _language = value; }}
        string _languageculture;
        public string LanguageCulture { get { return _languageculture; } set { _languageculture = value; } }
    }
}
