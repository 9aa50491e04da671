/*
 * Moves a PmMandator database to version 5 by running six statements, SQLServerVersion5a through
 * 5f, in the same order on either backend. The VistaDB path wraps them in a transaction begun on
 * the database object and runs them through one reused command. The SQL Server path passes each
 * statement to CallSqlServer under one transaction named VistaDBUpgrade.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using System.Data.SqlClient;
using VistaDB.DDA;
using VistaDB.Provider;

namespace ZalroRix.Shared.DAL.VistaDBMigration.PmMandator
{
    public class UpgradeToVersion5 : PmMandatorUpgrade
    {
        public override int VersionNumber => 5;

        protected override void UpgradeVistaDB(IVistaDBDatabase database)
        {
            // CommitTransaction at the end is reached only when all six statements run without
            // throwing.
            database.BeginTransaction();

            using (var connection = new VistaDBConnection(database))
            {
                var command = new VistaDBCommand
                {
                    Connection = connection
                };

                {
                    // Step tracks the statement about to run, 1 to 6, so it points to the failing
                    // statement if one throws.
                    Step = 1;
                    command.CommandText = SQLQueries.SQLServerVersion5a;
                    command.ExecuteNonQuery();

                    Step = 2;
                    command.CommandText = SQLQueries.SQLServerVersion5b;
                    command.ExecuteNonQuery();

                    Step = 3;
                    command.CommandText = SQLQueries.SQLServerVersion5c;
                    command.ExecuteNonQuery();

                    Step = 4;
                    command.CommandText = SQLQueries.SQLServerVersion5d;
                    command.ExecuteNonQuery();

                    Step = 5;
                    command.CommandText = SQLQueries.SQLServerVersion5e;
                    command.ExecuteNonQuery();

                    Step = 6;
                    command.CommandText = SQLQueries.SQLServerVersion5f;
                    command.ExecuteNonQuery();
                }
            }
            database.CommitTransaction();
        }

        protected override void UpgradeSqlServer(SqlConnection connection)
        {
            var transaction = connection.BeginTransaction("VistaDBUpgrade");
            // Each call gets the same transaction, and the string argument matches the statement's
            // suffix, 5a to 5f.
            SqlServerFunctions.CallSqlServer("5a", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion5a);
            SqlServerFunctions.CallSqlServer("5b", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion5b);
            SqlServerFunctions.CallSqlServer("5c", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion5c);
            SqlServerFunctions.CallSqlServer("5d", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion5d);
            SqlServerFunctions.CallSqlServer("5e", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion5e);
            SqlServerFunctions.CallSqlServer("5f", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion5f);
            // Skipped if any call throws, which leaves the transaction uncommitted.
            transaction.Commit();
        }
    }
}
