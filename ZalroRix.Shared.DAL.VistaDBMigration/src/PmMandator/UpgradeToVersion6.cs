/*
 * Brings a PmMandator database to schema version 6 through one of two paths. On the embedded
 * backend, nineteen statement texts, 6a to 6s, run one after another on a single reused command.
 * The inherited Step value is set before each, and it runs from 1 to 18 because two texts share
 * step 15. On the server backend, a named transaction is started on the caller's connection. Six
 * labelled statements run through CallSqlServer on that transaction, and the commit follows only
 * if all six calls return.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using System.Data.SqlClient;
using VistaDB.DDA;
using VistaDB.Provider;

namespace ZalroRix.Shared.DAL.VistaDBMigration.PmMandator
{
    /// <summary>
    /// Upgrades a PmMandator database to schema version 6.
    /// </summary>
    public class UpgradeToVersion6 : PmMandatorUpgrade
    {
        public override int VersionNumber => 6;

        /// <summary>
        /// Unlike versions 4, 5 and 7, this method opens no database-level transaction of its own.
        /// </summary>
        protected override void UpgradeVistaDB(IVistaDBDatabase database)
        {
            // The using block disposes the connection once the statements finish or one throws. No
            // Open call precedes the commands here, unlike versions 8 and 9.
            using (var connection = new VistaDBConnection(database))
            {
                // Every statement below goes through this one command and its connection. Only
                // CommandText changes from step to step.
                var command = new VistaDBCommand
                {
                    Connection = connection
                };

                {
                    // Step records the statement that is about to run, for progress and error
                    // reporting.
                    Step = 1;
                    // The texts run strictly in order from 6a to 6s. A throw at any step stops the
                    // rest, and this method does nothing to undo the statements that already ran.
                    command.CommandText = SQLQueries.SQLServerVersion6a;
                    command.ExecuteNonQuery();

                    Step = 2;
                    command.CommandText = SQLQueries.SQLServerVersion6b;
                    command.ExecuteNonQuery();

                    Step = 3;
                    command.CommandText = SQLQueries.SQLServerVersion6c;
                    command.ExecuteNonQuery();

                    Step = 4;
                    command.CommandText = SQLQueries.SQLServerVersion6d;
                    command.ExecuteNonQuery();

                    Step = 5;
                    command.CommandText = SQLQueries.SQLServerVersion6e;
                    command.ExecuteNonQuery();

                    Step = 6;
                    command.CommandText = SQLQueries.SQLServerVersion6f;
                    command.ExecuteNonQuery();

                    Step = 7;
                    command.CommandText = SQLQueries.SQLServerVersion6g;
                    command.ExecuteNonQuery();

                    Step = 8;
                    command.CommandText = SQLQueries.SQLServerVersion6h;
                    command.ExecuteNonQuery();

                    Step = 9;
                    command.CommandText = SQLQueries.SQLServerVersion6i;
                    command.ExecuteNonQuery();

                    Step = 10;
                    command.CommandText = SQLQueries.SQLServerVersion6j;
                    command.ExecuteNonQuery();

                    Step = 11;
                    command.CommandText = SQLQueries.SQLServerVersion6k;
                    command.ExecuteNonQuery();

                    Step = 12;
                    command.CommandText = SQLQueries.SQLServerVersion6l;
                    command.ExecuteNonQuery();

                    // Each ExecuteNonQuery runs only the CommandText assigned most recently, so
                    // each text is executed before the next assignment.
                    Step = 13;
                    command.CommandText = SQLQueries.SQLServerVersion6m;
                    command.ExecuteNonQuery();
                    Step = 14;
                    command.CommandText = SQLQueries.SQLServerVersion6n;
                    command.ExecuteNonQuery();

                    // Step stays at 15 across both assignments here, and both texts are
                    // executed.
                    Step = 15;
                    command.CommandText = SQLQueries.SQLServerVersion6o;
                    command.ExecuteNonQuery();
                    Step = 15;
                    command.CommandText = SQLQueries.SQLServerVersion6p;
                    command.ExecuteNonQuery();

                    // Because step 15 is used twice, each later text reports one less than its
                    // position. For example, 6s is the nineteenth text but leaves Step at 18.
                    Step = 16;
                    command.CommandText = SQLQueries.SQLServerVersion6q;
                    command.ExecuteNonQuery();
                    Step = 17;
                    command.CommandText = SQLQueries.SQLServerVersion6r;
                    command.ExecuteNonQuery();

                    Step = 18;
                    command.CommandText = SQLQueries.SQLServerVersion6s;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// On the server, statements 6a to 6f run inside one transaction, which is committed after
        /// the last of them.
        /// </summary>
        protected override void UpgradeSqlServer(SqlConnection connection)
        {
            // Every call below receives this same transaction and connection. Each statement
            // therefore sees the uncommitted changes of the ones before it.
            var transaction = connection.BeginTransaction("VistaDBUpgrade");
            // Each label matches the suffix of its query name, so "6a" goes with
            // SQLServerVersion6a. The texts 6g to 6s from the embedded path are not among these
            // six calls.
            SqlServerFunctions.CallSqlServer("6a", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion6a);
            SqlServerFunctions.CallSqlServer("6b", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion6b);
            SqlServerFunctions.CallSqlServer("6c", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion6c);
            SqlServerFunctions.CallSqlServer("6d", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion6d);
            SqlServerFunctions.CallSqlServer("6e", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion6e);
            SqlServerFunctions.CallSqlServer("6f", transaction, connection, KindOfDB.PmMandator, SQLQueries.SQLServerVersion6f);
            // Commit is reached only after all six calls return. If one throws, this method leaves
            // the transaction uncommitted.
            transaction.Commit();
        }
    }
}
