#region namespaces

using System.Data.Entity;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using ZalroRix.InkassoDatabase.AccessDb;
using ZalroRix.InkassoDatabase.Sqlite;

#endregion

namespace ZalroRix.InkassoDatabase
{
    /// <summary>
    /// Entity Framework configuration of this assembly's contexts (found by Entity Framework beside them):
    /// SQLite as the store, and no database initializers, since the tables come from the update scripts
    /// (SqlScripts) and the Access database is only read.
    /// </summary>
    public class InkassoDbConfiguration : DbConfiguration
    {
        public InkassoDbConfiguration()
        {
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderServices("System.Data.SQLite", SQLiteProviderServices.Instance);
            SetDatabaseInitializer<InkassoSqliteDbContext>(null);
            SetDatabaseInitializer<InkassoAccessDbContext>(null);
        }
    }
}
