/*
 * Declares reading the saved language value and switching the app language.
 */
namespace Applications.Services.Language
{
    public interface ILanguageSelectorService
    {
        string LanguageSavedValue();
        void ChangeAppLanguage();
    }
}
