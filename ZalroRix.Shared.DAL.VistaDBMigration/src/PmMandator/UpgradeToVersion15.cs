/*
 * Moves a PmMandator database to version 15 with one script per backend. The VistaDB path opens a
 * connection on the given database and passes it the VistaDBVersion15 script. The SQL Server path
 * runs SQLServerVersion15 inside a transaction named VistaDBUpgrade.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using System.Data.SqlClient;
using VistaDB.DDA;
using VistaDB.Provider;

namespace ZalroRix.Shared.DAL.VistaDBMigration.PmMandator
{
    public class UpgradeToVersion15 : PmMandatorUpgrade
    {
        public override int VersionNumber => 15;

        protected override void UpgradeVistaDB(IVistaDBDatabase database)
        {
            using (var connection = new VistaDBConnection(database))
            {
                connection.Open();
                {

                    Step = 1;
                    VistaDBFunctions.ExecuteVistaDBScript("15", SQLQueries.VistaDBVersion15, connection, KindOfDB.PmMandator);

                    connection.Close();
                }
            }
        }

        protected override void UpgradeSqlServer(SqlConnection connection)
        {
            var transaction = connection.BeginTransaction("VistaDBUpgrade");

            // Commit is reached only if this call returns without throwing.
            SqlServerFunctions.ExecuteSqlServerScript("15", SQLQueries.SQLServerVersion15, transaction, connection, KindOfDB.PmMandator);
            transaction.Commit();
        }
    }
}
