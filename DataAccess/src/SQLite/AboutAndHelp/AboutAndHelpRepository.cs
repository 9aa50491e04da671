/*
 * Reads the last access time and the client id from the fg_seltedor_clientapp row with the highest
 * id, each through a separate call to IDatabaseHelper.
 */
using DataAccess.SQLite.AboutAndHelp.Contract;
using DataAccess.SQLite.Common.Contract;
using System.Data;
using System.Windows.Forms;

namespace DataAccess.SQLite.AboutAndHelp
{
    public class AboutAndHelpRepository : IAboutAndHelpRepository
    {
        private readonly IDatabaseHelper _databaseHelper;
        private readonly IDataRecordMappingHelper _dataRecordMappingHelper;

        public AboutAndHelpRepository(IDatabaseHelper databaseHelper, IDataRecordMappingHelper dataRecordMappingHelper)
        {
            _databaseHelper = databaseHelper;
            _dataRecordMappingHelper = dataRecordMappingHelper;
        }

        public string GetLastAccedTimeFromDB()
        {
            var sql = "select last_accessed_at from fg_seltedor_clientapp  ORDER BY id DESC LIMIT 1";
            // With DatabaseHelper, an empty table gives no row, so the mapper is not called and
            // default(string), null, is returned.
            return _databaseHelper.GetFirstorDefault(sql, MapToString);
        }

        public string GetClientID()
        {
            var sql = "select cm_client_id from fg_seltedor_clientapp  ORDER BY id DESC LIMIT 1";
            // Uses GetClientID rather than a mapper, so the first column of the first row comes
            // back already converted to a string.
            return _databaseHelper.GetClientID(sql);
        }

        private string MapToString(IDataRecord dataRecord)
        {
            return _dataRecordMappingHelper.GetString(dataRecord, "last_accessed_at");
        }

    }
}
