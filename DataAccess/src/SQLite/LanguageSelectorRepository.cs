/*
 * Stores and reads the UI language in fg_seltedor_clientapp. LanguageSavedForApp returns
 * user_language from the first row, and UpdateAppLanguage writes the current language from the
 * application state.
 */
using DataAccess.Model;
using DataAccess.SQLite.Common.Contract;
using System.Data;
using Infrastructure.Cache.Contract;

namespace DataAccess.SQLite
{
    public class LanguageSelectorRepository : ILanguageSelectorRepository
    {
        #region Private Variables

        private readonly IDatabaseHelper _databaseHelper;
        private readonly IDataRecordMappingHelper _dataRecordMappingHelper;
        private IApplicationState _applicationState;

        #endregion

        #region Constructor

        public LanguageSelectorRepository(IDatabaseHelper databaseHelper, IDataRecordMappingHelper dataRecordMappingHelper, IApplicationState applicationState)
        {
            _databaseHelper = databaseHelper;
            _dataRecordMappingHelper = dataRecordMappingHelper;
            _applicationState = applicationState;
        }

        #endregion

        #region Public Methods

        public string LanguageSavedForApp()
        {
            var query = "select user_language from fg_seltedor_clientapp Limit 1";
            return _databaseHelper.GetFirstorDefault(query, MapLanguage);
        }

        #endregion

        /// <summary>
        /// Any exception from the mapping helper yields an empty string, so a read failure looks
        /// the same as no saved language.
        /// </summary>
        private string MapLanguage(IDataRecord dataRecord)
        {
            string language = string.Empty;
            try
            {
                language= _dataRecordMappingHelper.GetString(dataRecord, "user_language");
            }
            catch
            {
                language = string.Empty;
            }
            return language;
        }

        public void UpdateAppLanguage()
        {
            // Has no WHERE clause, so every client app row gets the language. A null language is
            // stored as empty, and single quotes are doubled for the SQL literal, so O'x becomes
            // 'O''x'.
            var query = "update fg_seltedor_clientapp set user_language= '" + (_applicationState.GetValue<string>("language") ?? string.Empty).Replace("'", "''")+"'";
            _databaseHelper.ExecuteNonQuery(query);
        }
    }
}
