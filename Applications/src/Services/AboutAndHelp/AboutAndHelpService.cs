/*
 * Serves the about and help data by passing two requests straight to the injected repository, last
 * accessed time and client id. Both come back as strings with no checks or caching.
 */
using Applications.Services.AboutAndHelp.Contract;
using DataAccess.SQLite.AboutAndHelp.Contract;

namespace Applications.Services.AboutAndHelp
{
    public class AboutAndHelpService : IAboutAndHelpService
    {
        private readonly IAboutAndHelpRepository _aboutAndHelpRepository;
        #region constructor

        public AboutAndHelpService(IAboutAndHelpRepository aboutAndHelpRepository)
        {
            _aboutAndHelpRepository = aboutAndHelpRepository;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns the repository's text unchanged, so its format and any null come from
        /// GetLastAccedTimeFromDB.
        /// </summary>
        public string GetLastAccessedData()
        {
            return _aboutAndHelpRepository.GetLastAccedTimeFromDB();
        }

        public string GetClientID()
        {
            return _aboutAndHelpRepository.GetClientID();
        }
        #endregion
    }
}
