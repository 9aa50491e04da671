/*
 * Moves a PmMandator database to version 9 by running SQLServerVersion9a, 9b and 9c in order. The
 * VistaDB path opens a connection on the given database and runs the three statements through one
 * disposable command, without a transaction. The SQL Server path hands them to CallSqlServer under
 * one transaction named VistaDBUpgrade and commits after the third.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using System.Data.SqlClient;
using VistaDB.DDA;
using VistaDB.Provider;

namespace ZalroRix.Shared.DAL.VistaDBMigration.PmMandator
{
    public class UpgradeToVersion9 : PmMandatorUpgrade
    {
        public override int VersionNumber => 9;

        protected override void UpgradeVistaDB(IVistaDBDatabase database)
        {
            using (var connection = new VistaDBConnection(database))
            {
                connection.Open();
                using (var command = new VistaDBCommand())
                {
                    command.Connection = connection;

                    // Step goes from 1 to 3 and is set before each statement, so it marks the
                    // statement in progress if one throws.
                    Step = 1;
                    command.CommandText = SQLQueries.SQLServerVersion9a;
                    command.ExecuteNonQuery();

                    Step = 2;
                    command.CommandText = SQLQueries.SQLServerVersion9b;
                    command.ExecuteNonQuery();

                    Step = 3;
                    command.CommandText = SQLQueries.SQLServerVersion9c;
                    command.ExecuteNonQuery();
                }
                connection.Close();
            }
        }

        protected override void UpgradeSqlServer(SqlConnection connection)
        {
            var transaction = connection.BeginTransaction("VistaDBUpgrade");
            SqlServerFunctions.CallSqlServer("9a", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion9a);
            SqlServerFunctions.CallSqlServer("9b", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion9b);
            SqlServerFunctions.CallSqlServer("9c", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion9c);
            // Not reached if any of the three calls throws.
            transaction.Commit();
        }
    }
}
