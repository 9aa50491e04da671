/*
 * Counts the rows of the Customer table in an external SQLite file, running the query through
 * IExternalDataBaseHelper and reading the single result column with IDataRecordMappingHelper.
 */
using DataAccess.SQLExternalReference.Common.Contract;
using DataAccess.SQLExternalReference.Migration.Contract;
using Infrastructure.Cache.Contract;
using System.Data;
using DataAccess.SQLite.Common.Contract;
using DataAccess.SQLExternalReference.Common;
using DataAccess.SQLite.Common.Model;

namespace DataAccess.SQLExternalReference.Migration
{
    public class ExternalMigrationRepository : IExternalMigrationRepository
    {
        private readonly IExternalDataBaseHelper _externalDatabaseHelper;
        private readonly IDataRecordMappingHelper _dataRecordMappingHelper;
        private IApplicationState _applicationState;

        public ExternalMigrationRepository(IExternalDataBaseHelper externalDatabaseHelper,
                                  IDataRecordMappingHelper dataRecordMappingHelper,
                                  IApplicationState applicationState)
        {
            _externalDatabaseHelper = externalDatabaseHelper;
            _dataRecordMappingHelper = dataRecordMappingHelper;
            _applicationState = applicationState;
        }
        /// <summary>
        /// count(*) always yields exactly one row, so the result is the row count, e.g. 0 for an
        /// empty table; the alias cutomers must match the column name MapClubID reads.
        /// </summary>
        public int GetCcustomerCount(string dbFile)
        {
            var sql = "SELECT count(*) cutomers FROM Customer";
            return _externalDatabaseHelper.GetFirstorDefault(dbFile, sql, MapClubID);
        }

        /// <summary>
        /// Passes the record and the column name cutomers to GetInteger, whose int result is the
        /// count.
        /// </summary>
        private int MapClubID(IDataRecord dataRecord)
        {
            return _dataRecordMappingHelper.GetInteger(dataRecord, "cutomers");
         
        }


    }
}
