namespace DataAccess.SQLite
{
    using Model;
    /// <summary>
    /// Defines the methods to read and update the language of the app
    /// </summary>
    public interface ILanguageSelectorRepository
    {
        /// <summary>
        /// Saved language of the app
        /// </summary>
        string LanguageSavedForApp();

        /// <summary>
        /// update the selected language
        /// </summary>
        void UpdateAppLanguage();
    }
}
