/*
 * Moves a PmMandator database to version 4 by running fourteen fixed statements in order, the same
 * list on both backends: SQLServerVersion4a through 4l, followed by SQLServerVersion5e and 5f. On
 * VistaDB the statements share one VistaDBCommand whose text is swapped before each run, all
 * between a transaction begun on the database object and a commit after the last one. On SQL
 * Server each statement goes through SqlServerFunctions.CallSqlServer under one transaction named
 * VistaDBUpgrade, which is committed only after all fourteen calls return.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using System.Data.SqlClient;
using VistaDB.DDA;
using VistaDB.Provider;

namespace ZalroRix.Shared.DAL.VistaDBMigration.PmMandator
{
    public class UpgradeToVersion4 : PmMandatorUpgrade
    {
        public override int VersionNumber => 4;

        protected override void UpgradeVistaDB(IVistaDBDatabase database)
        {
            // The transaction is begun on the database before the connection is built on it, and
            // CommitTransaction below is reached only if no statement throws.
            database.BeginTransaction();

            using (var connection = new VistaDBConnection(database))
            {
                // One command object serves every step; only CommandText changes between runs.
                var command = new VistaDBCommand
                {
                    Connection = connection
                };

                {
                    // Step is set before each statement, so after an exception it holds the number
                    // of the statement that was running, from 1 to 14.
                    Step = 1;
                    command.CommandText = SQLQueries.SQLServerVersion4a;
                    command.ExecuteNonQuery();

                    Step = 2;
                    command.CommandText = SQLQueries.SQLServerVersion4b;
                    command.ExecuteNonQuery();

                    Step = 3;
                    command.CommandText = SQLQueries.SQLServerVersion4c;
                    command.ExecuteNonQuery();

                    Step = 4;
                    command.CommandText = SQLQueries.SQLServerVersion4d;
                    command.ExecuteNonQuery();

                    Step = 5;
                    command.CommandText = SQLQueries.SQLServerVersion4e;
                    command.ExecuteNonQuery();

                    Step = 6;
                    command.CommandText = SQLQueries.SQLServerVersion4f;
                    command.ExecuteNonQuery();

                    Step = 7;
                    command.CommandText = SQLQueries.SQLServerVersion4g;
                    command.ExecuteNonQuery();

                    Step = 8;
                    command.CommandText = SQLQueries.SQLServerVersion4h;
                    command.ExecuteNonQuery();

                    Step = 9;
                    command.CommandText = SQLQueries.SQLServerVersion4i;
                    command.ExecuteNonQuery();

                    Step = 10;
                    command.CommandText = SQLQueries.SQLServerVersion4j;
                    command.ExecuteNonQuery();

                    Step = 11;
                    command.CommandText = SQLQueries.SQLServerVersion4k;
                    command.ExecuteNonQuery();

                    Step = 12;
                    command.CommandText = SQLQueries.SQLServerVersion4l;
                    command.ExecuteNonQuery();

                    // Steps 13 and 14 run the SQLServerVersion5e and 5f statements, which
                    // UpgradeToVersion5 also runs as its steps 5 and 6.
                    Step = 13;
                    command.CommandText = SQLQueries.SQLServerVersion5e;
                    command.ExecuteNonQuery();

                    Step = 14;
                    command.CommandText = SQLQueries.SQLServerVersion5f;
                    command.ExecuteNonQuery();
                }
            }
            // Placed after the using block, so the connection is disposed before the commit.
            database.CommitTransaction();
        }

        protected override void UpgradeSqlServer(SqlConnection connection)
        {
            var command = new SqlCommand(SQLQueries.SQLServerVersion4a, connection);
            // Every call below is passed this same transaction together with the connection.
            var transaction = connection.BeginTransaction("VistaDBUpgrade");

            command.Transaction = transaction;
            // The first argument is a short string that follows call order, 4a to 4n; 4m and 4n go
            // with the SQLServerVersion5e and 5f statements.
            SqlServerFunctions.CallSqlServer("4a", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion4a);
            SqlServerFunctions.CallSqlServer("4b", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion4b);
            SqlServerFunctions.CallSqlServer("4c", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion4c);
            SqlServerFunctions.CallSqlServer("4d", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion4d);
            SqlServerFunctions.CallSqlServer("4e", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion4e);
            SqlServerFunctions.CallSqlServer("4f", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion4f);
            SqlServerFunctions.CallSqlServer("4g", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion4g);
            SqlServerFunctions.CallSqlServer("4h", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion4h);
            SqlServerFunctions.CallSqlServer("4i", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion4i);
            SqlServerFunctions.CallSqlServer("4j", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion4j);
            SqlServerFunctions.CallSqlServer("4k", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion4k);
            SqlServerFunctions.CallSqlServer("4l", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion4l);
            SqlServerFunctions.CallSqlServer("4m", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion5e);
            SqlServerFunctions.CallSqlServer("4n", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion5f);
            // Reached only if none of the fourteen calls throws.
            transaction.Commit();
        }
    }
}
