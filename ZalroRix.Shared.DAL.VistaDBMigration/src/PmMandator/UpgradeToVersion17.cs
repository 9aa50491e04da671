/*
 * Moves a PmMandator database to version 17 with a single script per backend. VistaDBVersion17
 * runs over a VistaDB connection opened on the given database, and SQLServerVersion17 runs on the
 * SQL Server connection inside a transaction named Upgrade.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using System.Data.SqlClient;
using VistaDB.DDA;
using VistaDB.Provider;

namespace ZalroRix.Shared.DAL.VistaDBMigration.PmMandator
{
    public class UpgradeToVersion17 : PmMandatorUpgrade
    {
        public override int VersionNumber => 17;

        protected override void UpgradeVistaDB(IVistaDBDatabase database)
        {
            using (var connection = new VistaDBConnection(database))
            {
                connection.Open();
                {

                    // The whole upgrade is one script, so Step never goes past 1.
                    Step = 1;
                    VistaDBFunctions.ExecuteVistaDBScript("17", SQLQueries.VistaDBVersion17, connection, KindOfDB.PmMandator);

                    connection.Close();
                }
            }
        }

        protected override void UpgradeSqlServer(SqlConnection connection)
        {
            var transaction = connection.BeginTransaction("Upgrade");
            SqlServerFunctions.ExecuteSqlServerScript("17", SQLQueries.SQLServerVersion17, transaction, connection, KindOfDB.PmMandator);
            transaction.Commit();
        }
    }
}
