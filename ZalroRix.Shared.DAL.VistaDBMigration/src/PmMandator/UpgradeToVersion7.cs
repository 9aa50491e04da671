/*
 * Moves a PmMandator database to version 7 by running SQLServerVersion7a to 7d in order. VistaDB
 * gets them through a single command, inside a transaction begun on the database and committed
 * after the connection's using block. SQL Server gets them through CallSqlServer inside one
 * transaction named VistaDBUpgrade.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using System.Data.SqlClient;
using VistaDB.DDA;
using VistaDB.Provider;

namespace ZalroRix.Shared.DAL.VistaDBMigration.PmMandator
{
    public class UpgradeToVersion7 : PmMandatorUpgrade
    {
        public override int VersionNumber => 7;

        protected override void UpgradeVistaDB(IVistaDBDatabase database)
        {
            // Begun before the connection is created; the commit at the end is not reached if any
            // statement throws.
            database.BeginTransaction();

            using (var connection = new VistaDBConnection(database))
            {
                var command = new VistaDBCommand
                {
                    Connection = connection
                };

                {
                    // Step goes from 1 to 4, one number per statement, and is set before the
                    // statement runs.
                    Step = 1;
                    command.CommandText = SQLQueries.SQLServerVersion7a;
                    command.ExecuteNonQuery();

                    Step = 2;
                    command.CommandText = SQLQueries.SQLServerVersion7b;
                    command.ExecuteNonQuery();

                    Step = 3;
                    command.CommandText = SQLQueries.SQLServerVersion7c;
                    command.ExecuteNonQuery();

                    Step = 4;
                    command.CommandText = SQLQueries.SQLServerVersion7d;
                    command.ExecuteNonQuery();
                }
            }
            database.CommitTransaction();
        }

        protected override void UpgradeSqlServer(SqlConnection connection)
        {
            var transaction = connection.BeginTransaction("VistaDBUpgrade");
            SqlServerFunctions.CallSqlServer("7a", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion7a);
            SqlServerFunctions.CallSqlServer("7b", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion7b);
            SqlServerFunctions.CallSqlServer("7c", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion7c);
            SqlServerFunctions.CallSqlServer("7d", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion7d);
            // Runs only after all four calls return without throwing.
            transaction.Commit();
        }
    }
}
