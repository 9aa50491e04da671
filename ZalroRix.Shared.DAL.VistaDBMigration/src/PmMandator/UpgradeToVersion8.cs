/*
 * Moves a PmMandator database to version 8 with five statements run in order. On VistaDB, an
 * explicitly opened connection and a disposable command run them one by one with no transaction.
 * Step 2 there uses SQLServerVersion8bvdb where the SQL Server path uses SQLServerVersion8b. On
 * SQL Server the five statements pass through CallSqlServer under a single transaction named
 * VistaDBUpgrade.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using System.Data.SqlClient;
using VistaDB.DDA;
using VistaDB.Provider;

namespace ZalroRix.Shared.DAL.VistaDBMigration.PmMandator
{
    public class UpgradeToVersion8 : PmMandatorUpgrade
    {
        public override int VersionNumber => 8;

        protected override void UpgradeVistaDB(IVistaDBDatabase database)
        {
            using (var connection = new VistaDBConnection(database))
            {
                // Opened before any statement runs and closed after the command's using block
                // ends.
                connection.Open();
                using (var command = new VistaDBCommand())
                {
                    command.Connection = connection;

                    // Step is set ahead of each statement, 1 to 5, so it names the one that was
                    // running if an exception escapes.
                    Step = 1;
                    command.CommandText = SQLQueries.SQLServerVersion8a;
                    command.ExecuteNonQuery();

                    Step = 2;
                    // The VistaDB path runs its own variant of the second statement; the other
                    // four are shared with the SQL Server path.
                    command.CommandText = SQLQueries.SQLServerVersion8bvdb;
                    command.ExecuteNonQuery();

                    Step = 3;
                    command.CommandText = SQLQueries.SQLServerVersion8c;
                    command.ExecuteNonQuery();

                    Step = 4;
                    command.CommandText = SQLQueries.SQLServerVersion8d;
                    command.ExecuteNonQuery();

                    Step = 5;
                    command.CommandText = SQLQueries.SQLServerVersion8e;
                    command.ExecuteNonQuery();
                }
                connection.Close();
            }
        }

        protected override void UpgradeSqlServer(SqlConnection connection)
        {
            var transaction = connection.BeginTransaction("VistaDBUpgrade");
            SqlServerFunctions.CallSqlServer("8a", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion8a);
            SqlServerFunctions.CallSqlServer("8b", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion8b);
            SqlServerFunctions.CallSqlServer("8c", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion8c);
            SqlServerFunctions.CallSqlServer("8d", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion8d);
            SqlServerFunctions.CallSqlServer("8e", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion8e);
            transaction.Commit();
        }
    }
}
