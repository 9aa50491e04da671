// Stand-in for DbLinq's SQLite vendor (DbLinq.Sqlite.SqliteVendor), over System.Data.SQLite.
using System.Data;
using System.Data.SQLite;
using DbLinq.Vendor;

namespace DbLinq.Sqlite
{
    public class SqliteVendor : IVendor
    {
        public string GetSqlFieldSafeName(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        public string GetLastInsertIdSql()
        {
            return "SELECT last_insert_rowid()";
        }

        public IDbConnection CreateConnection(string connectionString)
        {
            return new SQLiteConnection(connectionString);
        }
    }
}
