/*
 * Runs SQL against the local database for version and configuration handling, and reads values
 * from the fg_seltedor_meta param/value table. ExecuteQueryFromServer and IsTableAvailable pass
 * the given SQL unchanged to the helper and return its int result, a non-query result or a scalar.
 * GetConfigValueByParam looks up one value by its param name.
 */
namespace DataAccess.SQLite
{
    #region References

    using DataAccess.Model;
    using DataAccess.Model.Version;
    using DataAccess.SQLite.Common.Contract;
    using Infrastructure.Cache.Contract;
    using System;
    using System.Data;
    using Settings;

    #endregion

    public class VersionDetailsRepository : IVersionDetailsRepository
    {
        #region Private Variables

        private readonly IDatabaseHelper _databaseHelper;
        private readonly IDataRecordMappingHelper _dataRecordMappingHelper;
        private IApplicationState _applicationState;

        #endregion

        #region Constructor

        public VersionDetailsRepository(IDatabaseHelper databaseHelper, IDataRecordMappingHelper dataRecordMappingHelper, IApplicationState applicationState)
        {
            _databaseHelper = databaseHelper;
            _dataRecordMappingHelper = dataRecordMappingHelper;
            _applicationState = applicationState;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Updates table from server
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public int ExecuteQueryFromServer(string query)
        {
            return _databaseHelper.ExecuteNonQuery(query);
        }
        /// <summary>
        /// Runs a scalar query that checks whether a table is available
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public int IsTableAvailable(string query)
        {
            // The caller's query must return a single integer-compatible value, since it goes
            // through GetScalar.
            return _databaseHelper.GetScalar(query);
        }

        /// <summary>
        /// Gets the config parameter's value
        /// </summary>
        /// <param name="Param"></param>
        /// <returns></returns>
        public string GetConfigValueByParam(string Param)
        {
            // Single quotes in Param are doubled so the name stays inside the SQL literal, and a
            // null Param searches for an empty name. If several rows share a param,
            // GetFirstorDefault picks one.
            var query = "select value from fg_seltedor_meta where param = '" + (Param ?? string.Empty).Replace("'", "''") + "'";
            var config = _databaseHelper.GetFirstorDefault(query, MapParamValue);
            // Returns null when no row matches, so callers can tell a missing param from a stored
            // empty value.
            return config == null ? null : config.value;
        }

        

        private ConfigParams MapParamValue(IDataRecord dataRecord)
        {
            if (dataRecord == null)
            {
                throw new ArgumentNullException("dataRecord");
            }

            return new ConfigParams
            {
                param = _dataRecordMappingHelper.GetString(dataRecord, "param"),
                value = _dataRecordMappingHelper.GetString(dataRecord, "value")

            };
        }




        #endregion

    }
}
