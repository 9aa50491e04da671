using System.Data.Entity;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

namespace ZalroRix.Shared.DAL.Database.Infrastructure.Implementation
{
    /// <summary>
    /// Entity Framework configuration of this assembly's contexts (found by Entity Framework beside them): SQLite as
    /// the store of the connections DatabaseConnectionFactory hands them, without an entityFramework config section.
    /// </summary>
    public class SQLiteDbConfiguration : DbConfiguration
    {
        public SQLiteDbConfiguration()
        {
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderServices("System.Data.SQLite", SQLiteProviderServices.Instance);
        }
    }
}
