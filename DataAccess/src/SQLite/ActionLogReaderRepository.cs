/*
 * Reads the audit table newest first and turns each row into a LogAndStatisticsDataModel.
 * GetLogAndStatisticsFromDB hands the query and MapLogDetails to the database helper, which calls
 * the mapper once for each record. Every column, including Timestamp, is read as a string through
 * the mapping helper.
 */
namespace DataAccess.SQLite
{
    #region References

    using System;
    using System.Collections.Generic;
    using System.Data;
    using DataAccess.Model;
    using DataAccess.SQLite.Common.Contract;
    #endregion

    public class ActionLogReaderRepository : IActionLogReaderRepository
    {
        #region Private Variables

        private readonly IDatabaseHelper _databaseHelper;
        private readonly IDataRecordMappingHelper _dataRecordMappingHelper;
        #endregion

        #region Constructor

        public ActionLogReaderRepository(IDatabaseHelper databaseHelper, IDataRecordMappingHelper dataRecordMappingHelper)
        {
            _databaseHelper = databaseHelper;
            _dataRecordMappingHelper = dataRecordMappingHelper;
        }

        #endregion

        #region Public

        public List<LogAndStatisticsDataModel> GetLogAndStatisticsFromDB()
        {
            // Ordering by id descending puts the most recently inserted audit rows first. The
            // selected column names must match the names MapLogDetails reads.
            var query = "select Timestamp, level, message, user from audit order by id desc";
            return _databaseHelper.GetAll(query, MapLogDetails);
        }

        #endregion


        /// <summary>
        /// Public row mapper passed as the per-record callback to GetAll. A null record throws
        /// rather than producing an empty model.
        /// </summary>
        public LogAndStatisticsDataModel MapLogDetails(IDataRecord dataRecord)
        {
            if (dataRecord == null)
                throw new ArgumentNullException("dataRecord");

            var LogAndStatisticDetailsDataModel = new LogAndStatisticsDataModel
            {
                Level = _dataRecordMappingHelper.GetString(dataRecord, "level"),
                Timestamp = _dataRecordMappingHelper.GetString(dataRecord, "Timestamp"),
                Message = _dataRecordMappingHelper.GetString(dataRecord, "message"),
                User = _dataRecordMappingHelper.GetString(dataRecord, "user"),

            };

            return LogAndStatisticDetailsDataModel;
        }
    }
}
