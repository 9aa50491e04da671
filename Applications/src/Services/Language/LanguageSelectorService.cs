/*
 * Wraps the language repository so that callers never see its exceptions. Reading the saved
 * language falls back to an empty string when the repository throws, and changing the language
 * logs the failure and returns normally.
 */
using DataAccess.SQLite;
using NLog;
using System;

namespace Applications.Services.Language
{
    public class LanguageSelectorService : ILanguageSelectorService
    {
        private readonly ILogger _logger;
        private readonly ILanguageSelectorRepository _languageSelector;

        public LanguageSelectorService(ILogger logger, ILanguageSelectorRepository languageSelector)
        {
            _logger = logger;
            _languageSelector = languageSelector;
        }

        public string LanguageSavedValue()
        {
            // Stays empty if the read throws, so an empty result means either that nothing is
            // saved or that the read failed.
            string language = string.Empty;
            try
            {
                language = _languageSelector.LanguageSavedForApp();
            }
            catch (Exception e)
            {
                _logger.Error("DataBase Missing", e.ToString());
            }
            return language;
        }
        public void ChangeAppLanguage()
        {
            try
            {
                _languageSelector.UpdateAppLanguage();
            }
            catch (Exception e)
            {
                _logger.Error(e, "Unable to change Language");
            }
        }



    }
}
