/*
 * Upgrades the PmConfiguration database schema step by step up to version 9, for either a VistaDB
 * file or SQL Server. UpgradeDatabase reads the stored version and DoUpgrade walks a fall-through
 * switch, creating one UpgradeToVersionN object per step and recording the new version whenever
 * its Execute returns true. The subclasses supply VersionNumber and override the
 * UpgradeVistaDB(string) and UpgradeSqlServer(SqlConnection) hooks, setting Step before each
 * statement so that a wrapped error names the failing statement. For VistaDB, the base class
 * copies the file to a ".upgrade" backup, upgrades the original in exclusive mode, then re-ciphers
 * it and deletes the backup, or restores the backup on failure.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using VistaDB;
using VistaDB.DDA;
using VistaDB.Provider;
using ZalroRix.Shared.DAL.VistaDBMigration.PmMandator;

namespace ZalroRix.Shared.DAL.VistaDBMigration.PmConfiguration
{
    public class PmConfigurationUpgrade : VistaDbUpgrade
    {
        /// <summary>
        /// Loops at most twice. If the first attempt fails with an exception that
        /// VistaDBFunctions.IsDatabaseCorrupt recognises, the file is repaired and the whole
        /// upgrade runs again. Any other failure, or a second failure, is logged and rethrown. The
        /// method never returns false, so callers see either true or an exception.
        /// </summary>
        public static bool UpgradeDatabase(ICancelableWorker worker)
        {
            // Kept at -1 so the failure message still has a value when GetVersion throws on the
            // first pass before assigning it.
            var currentVersion = -1;
            bool repaired;
            // Ensures only one repair per call, so a file that stays corrupt cannot make the loop
            // retry forever.
            var tryRepair = false;
            do
            {
                repaired = false;
                try
                {
                    // The version is read again on each pass, so the retry after a repair resumes
                    // after the last step whose version was recorded.
                    currentVersion = VistaDbMigration.GetVersion(VistaDbMigration.UsedDatabase, KindOfDB.PmConfiguration);
                    DoUpgrade(currentVersion, worker);
                }
                catch (Exception ex)
                {
                    if (VistaDBFunctions.IsDatabaseCorrupt(ex) && !tryRepair)
                    {
                        try
                        {
                            var dbFile = VistaDbMigration.GetVistaDbPathName(KindOfDB.PmConfiguration);
                            // An empty configured password is passed to the repair as null.
                            var filebasedDbPassword = string.IsNullOrEmpty(VistaDbMigration.FileBasedDBPassword)
                                                          ? null
                                                          : VistaDbMigration.FileBasedDBPassword;
                            VistaDBFunctions.RepairDatabase(dbFile, filebasedDbPassword);
                            // Setting this makes the while condition true, which starts the second
                            // pass.
                            repaired = true;
                            tryRepair = true;
                        }
                        catch (Exception ex2)
                        {
                            // A failed repair leaves repaired false, so the block below rethrows
                            // the original upgrade exception, not ex2.
                            Utilities.LogException("Database Repair failed.", ex2);
                        }
                    }

                    if (!repaired)
                    {
                        Utilities.LogUserInfo(string.Format(Strings.UpgradeFailure, KindOfDB.PmConfiguration,
                                                            currentVersion));
                        // A bare throw keeps the original exception and its stack trace.
                        throw;
                    }
                }
            } while (repaired);
            return true;
        }

        /// <summary>
        /// Each case runs its step and then jumps to the next one. For example, a stored version of
        /// 5 runs UpgradeToVersion6 through UpgradeToVersion9 and records 6, 7, 8 and 9 in turn.
        /// Versions 0 to 3 all start at step 4. Version 9 does nothing, and any other value,
        /// negative or above 9, returns without change. When Execute returns false the version is
        /// not recorded, but the chain still moves on. When a step throws, the later steps do not
        /// run.
        /// </summary>
        private static void DoUpgrade(int currentVersion, ICancelableWorker worker)
        {
            switch (currentVersion)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                    if (new UpgradeToVersion4().Execute(worker))
                        UpdateVersion(KindOfDB.PmConfiguration, 4);
                    goto case 4;
                case 4:
                    if (new UpgradeToVersion5().Execute(worker))
                        UpdateVersion(KindOfDB.PmConfiguration, 5);
                    goto case 5;
                case 5:
                    if (new UpgradeToVersion6().Execute(worker))
                        UpdateVersion(KindOfDB.PmConfiguration, 6);
                    goto case 6;
                case 6:
                    if (new UpgradeToVersion7().Execute(worker))
                        UpdateVersion(KindOfDB.PmConfiguration, 7);
                    goto case 7;
                case 7:
                    if (new UpgradeToVersion8().Execute(worker))
                        UpdateVersion(KindOfDB.PmConfiguration, 8);
                    goto case 8;
                case 8:
                    if (new UpgradeToVersion9().Execute(worker))
                        UpdateVersion(KindOfDB.PmConfiguration, 9);
                    goto case 9;
                case 9:
                    break;
                default:
                    return;

            }
        }

        /// <summary>
        /// Writes the version for the given kind into VistaDbMigration.UsedDatabase.
        /// </summary>
        public static void UpdateVersion(KindOfDB kindOfDb, int version)
        {
            VistaDbMigration.UpdateVersion(VistaDbMigration.UsedDatabase, kindOfDb, version);
        }

        /// <summary>
        /// These static fields are shared by every instance. Because DoUpgrade creates a new
        /// instance per step, the password is reloaded and MandConnectionString is cleared before
        /// each step.
        /// </summary>
        public PmConfigurationUpgrade()
        {
            VistaDbMigration.FileBasedDBPassword = Cryptor.GetVistaDBPassword();
            VistaDbMigration.MandConnectionString = null;
        }

        /// <summary>
        /// The order matters: back up, run the subclass statements, clear the VistaDB engine's
        /// connections, log, then commit. Any exception in that sequence, including one from the
        /// commit, copies the backup back over the file. It is then rethrown wrapped with the kind,
        /// VersionNumber and the Step reached.
        /// </summary>
        protected override void UpgradeVistaDB()
        {
            // The catch block reads these two values, so they need an initial value before the
            // try.
            var vDbSourceConnectionString = string.Empty;
            var vDbTempConnectionString = string.Empty;
            try
            {
                var vDbConnectionString = PrepareVdbUpgrade(out vDbSourceConnectionString, out vDbTempConnectionString);
                UpgradeVistaDB(vDbConnectionString);
                VistaDBEngine.Connections.Clear();
                Utilities.LogUserInfo(string.Format(Strings.UpgradeSuccessful, KindOfDB.PmConfiguration,
                                                    VersionNumber));
                CommitVdbUpgrade(vDbTempConnectionString);
            }
            catch (Exception ex)
            {
                RollbackVdbUpgrade(vDbSourceConnectionString, vDbTempConnectionString);
                throw new InvalidOperationException(string.Format(Strings.UpgradeFailureOnStep,
                                                                  KindOfDB.PmConfiguration, VersionNumber, Step),
                                                    ex);
            }
        }

        /// <summary>
        /// The default hook does nothing. Subclasses put their VistaDB statements here.
        /// </summary>
        protected virtual void UpgradeVistaDB(string vDbConnectionString)
        {
        }

        /// <summary>
        /// Opens a connection built for PmConfiguration and hands it to the subclass hook. A
        /// failure is wrapped with the kind and VersionNumber but, unlike the VistaDB path, without
        /// Step.
        /// </summary>
        protected override void UpgradeSqlServer()
        {
            try
            {
                var sqlServerConnection =
                    new SqlConnection(SqlServerFunctions.BuildConnectionString(KindOfDB.PmConfiguration));
                sqlServerConnection.Open();
                UpgradeSqlServer(sqlServerConnection);
                Utilities.LogUserInfo(string.Format(Strings.UpgradeSuccessful, KindOfDB.PmConfiguration,
                                                    VersionNumber));
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException(String.Format(Strings.UpgradeFailure, KindOfDB.PmConfiguration,
                                                                  VersionNumber), ex);
            }
        }

        /// <summary>
        /// The default hook does nothing. Subclasses run their SQL Server statements here, inside
        /// their own transaction.
        /// </summary>
        protected virtual void UpgradeSqlServer(SqlConnection connection)
        {
        }

        /// <summary>
        /// The backup copy is written next to the database as path + ".upgrade" and overwrites any
        /// earlier copy. The returned connection string points at the original path, so the
        /// statements change the live file while the copy keeps the old state.
        /// </summary>
        public static string PrepareVdbUpgrade(out string pathName, out string tempName)
        {
            pathName = VistaDbMigration.GetVistaDbPathName(KindOfDB.PmConfiguration);
            tempName = pathName + ".upgrade";
            File.Copy(pathName, tempName, true);
            return string.Format("Data Source={0};Password={1};Open Mode=EXCLUSIVEREADWRITE", pathName,
                                 VistaDbMigration.FileBasedDBPassword);
        }

        /// <summary>
        /// Ciphers the file with a key one character shorter than the password and then back to the
        /// full password, so the file ends with its original password. The password comes from
        /// Cryptor, not from FileBasedDBPassword, and must be at least one character long or
        /// Substring throws. The backup is deleted only after both cipher calls succeed.
        /// </summary>
        public static void CommitVdbUpgrade(string tempName)
        {
            var password = Cryptor.GetVistaDBPassword();
            var newPassword = password.Substring(0, password.Length - 1);

            var databaseFile = VistaDbMigration.GetVistaDbPathName(KindOfDB.PmConfiguration);

            VistaDBFunctions.CipherDatabase(databaseFile, password, newPassword, null);
            VistaDBFunctions.CipherDatabase(databaseFile, newPassword, password, null);

            File.Delete(tempName);
        }

        /// <summary>
        /// Restores the backup over the database file and then removes the backup.
        /// </summary>
        public static void RollbackVdbUpgrade(string fileName, string tempName)
        {
            File.Copy(tempName, fileName, true);
            File.Delete(tempName);
        }
    }

    /// <summary>
    /// Step 4 runs four statements. On VistaDB, statements a and c use "vdb" variants. On SQL
    /// Server, a and c use "sql" variants. Statements b and d are shared by both.
    /// </summary>
    class UpgradeToVersion4: PmConfigurationUpgrade
    {
        public override int VersionNumber
        {
            get { return 4; }
        }

        protected override void UpgradeVistaDB(string connectionString)
        {
            using (var vDbUpgradeConnection = new VistaDBConnection(connectionString))
            {
                vDbUpgradeConnection.Open();
                using (var vDbCommands = new VistaDBCommand())
                {
                    vDbCommands.Connection = vDbUpgradeConnection;
                    // Step is updated before each command, so the error wrapped in
                    // UpgradeVistaDB() reports the statement that failed, for example Step 3 for
                    // the 4c statement.
                    Step = 1;
                    vDbCommands.CommandText = SQLQueries.SQLServerVersion4avdb;
                    vDbCommands.ExecuteNonQuery();
                    Step = 2;
                    vDbCommands.CommandText = SQLQueries.SQLServerVersion4b;
                    vDbCommands.ExecuteNonQuery();
                    Step = 3;
                    vDbCommands.CommandText = SQLQueries.SQLServerVersion4cvdb;
                    vDbCommands.ExecuteNonQuery();
                    Step = 4;
                    vDbCommands.CommandText = SQLQueries.SQLServerVersion4d;
                    vDbCommands.ExecuteNonQuery();
                }
                vDbUpgradeConnection.Close();
            }
        }

        protected override void UpgradeSqlServer(SqlConnection connection)
        {
            // All four statements share one transaction, which is committed only after the last
            // statement returns. The labels "4a" to "4d" identify each call.
            var tran = connection.BeginTransaction("VistaDBUpgrade");
            SqlServerFunctions.CallSqlServer("4a", tran, connection, KindOfDB.PmConfiguration, SQLQueries.SQLServerVersion4asql);
            SqlServerFunctions.CallSqlServer("4b", tran, connection, KindOfDB.PmConfiguration, SQLQueries.SQLServerVersion4b);
            SqlServerFunctions.CallSqlServer("4c", tran, connection, KindOfDB.PmConfiguration, SQLQueries.SQLServerVersion4csql);
            SqlServerFunctions.CallSqlServer("4d", tran, connection, KindOfDB.PmConfiguration, SQLQueries.SQLServerVersion4d);
            tran.Commit();
        }
    }

    /// <summary>
    /// Step 5 runs thirteen statements. The letters skip "e", so Step 5 runs the "f" statement and
    /// Step 13 runs "n". Statements a to h use separate VistaDB and SQL Server variants, while i to
    /// n are shared text.
    /// </summary>
    class UpgradeToVersion5 : PmConfigurationUpgrade
    {
        public override int VersionNumber
        {
            get { return 5; }
        }

        protected override void UpgradeVistaDB(string vDbConnectionString)
        {
            using (var vDbUpgradeConnection = new VistaDBConnection(vDbConnectionString))
            {
                vDbUpgradeConnection.Open();
                using (var vDbCommands = new VistaDBCommand())
                {
                    vDbCommands.Connection = vDbUpgradeConnection;
                    Step = 1;
                    vDbCommands.CommandText = SQLQueries.SQLServerVersion5avdb;
                    vDbCommands.ExecuteNonQuery();
                    Step = 2;
                    vDbCommands.CommandText = SQLQueries.SQLServerVersion5bvdb;
                    vDbCommands.ExecuteNonQuery();
                    Step = 3;
                    vDbCommands.CommandText = SQLQueries.SQLServerVersion5cvdb;
                    vDbCommands.ExecuteNonQuery();
                    Step = 4;
                    vDbCommands.CommandText = SQLQueries.SQLServerVersion5dvdb;
                    vDbCommands.ExecuteNonQuery();
                    Step = 5;
                    vDbCommands.CommandText = SQLQueries.SQLServerVersion5fvdb;
                    vDbCommands.ExecuteNonQuery();
                    Step = 6;
                    vDbCommands.CommandText = SQLQueries.SQLServerVersion5gvdb;
                    vDbCommands.ExecuteNonQuery();
                    Step = 7;
                    vDbCommands.CommandText = SQLQueries.SQLServerVersion5hvdb;
                    vDbCommands.ExecuteNonQuery();
                    Step = 8;
                    vDbCommands.CommandText = SQLQueries.SQLServerVersion5i;
                    vDbCommands.ExecuteNonQuery();
                    Step = 9;
                    vDbCommands.CommandText = SQLQueries.SQLServerVersion5j;
                    vDbCommands.ExecuteNonQuery();
                    Step = 10;
                    vDbCommands.CommandText = SQLQueries.SQLServerVersion5k;
                    vDbCommands.ExecuteNonQuery();
                    Step = 11;
                    vDbCommands.CommandText = SQLQueries.SQLServerVersion5l;
                    vDbCommands.ExecuteNonQuery();
                    Step = 12;
                    vDbCommands.CommandText = SQLQueries.SQLServerVersion5m;
                    vDbCommands.ExecuteNonQuery();
                    Step = 13;
                    vDbCommands.CommandText = SQLQueries.SQLServerVersion5n;
                    vDbCommands.ExecuteNonQuery();
                }
                vDbUpgradeConnection.Close();
            }
        }

        protected override void UpgradeSqlServer(SqlConnection connection)
        {
            // The thirteen calls run in one transaction. The commit is reached only if every call
            // returns.
            var tran = connection.BeginTransaction("VistaDBUpgrade");
            SqlServerFunctions.CallSqlServer("5a", tran, connection, KindOfDB.PmConfiguration, SQLQueries.SQLServerVersion5asql);
            SqlServerFunctions.CallSqlServer("5b", tran, connection, KindOfDB.PmConfiguration, SQLQueries.SQLServerVersion5bsql);
            SqlServerFunctions.CallSqlServer("5c", tran, connection, KindOfDB.PmConfiguration, SQLQueries.SQLServerVersion5csql);
            SqlServerFunctions.CallSqlServer("5d", tran, connection, KindOfDB.PmConfiguration, SQLQueries.SQLServerVersion5dsql);
            SqlServerFunctions.CallSqlServer("5f", tran, connection, KindOfDB.PmConfiguration, SQLQueries.SQLServerVersion5fsql);
            SqlServerFunctions.CallSqlServer("5g", tran, connection, KindOfDB.PmConfiguration, SQLQueries.SQLServerVersion5gsql);
            SqlServerFunctions.CallSqlServer("5h", tran, connection, KindOfDB.PmConfiguration, SQLQueries.SQLServerVersion5hsql);
            SqlServerFunctions.CallSqlServer("5i", tran, connection, KindOfDB.PmConfiguration, SQLQueries.SQLServerVersion5i);
            SqlServerFunctions.CallSqlServer("5j", tran, connection, KindOfDB.PmConfiguration, SQLQueries.SQLServerVersion5j);
            SqlServerFunctions.CallSqlServer("5k", tran, connection, KindOfDB.PmConfiguration, SQLQueries.SQLServerVersion5k);
            SqlServerFunctions.CallSqlServer("5l", tran, connection, KindOfDB.PmConfiguration, SQLQueries.SQLServerVersion5l);
            SqlServerFunctions.CallSqlServer("5m", tran, connection, KindOfDB.PmConfiguration, SQLQueries.SQLServerVersion5m);
            SqlServerFunctions.CallSqlServer("5n", tran, connection, KindOfDB.PmConfiguration, SQLQueries.SQLServerVersion5n);
            tran.Commit();
        }
    }

    /// <summary>
    /// Step 9 runs three VistaDB statements and three SQL Server statements. The third SQL Server
    /// statement goes through ExecuteSqlServerScript rather than CallSqlServer.
    /// </summary>
    class UpgradeToVersion9 : PmConfigurationUpgrade
    {
        public override int VersionNumber
        {
            get { return 9; }
        }


        protected override void UpgradeVistaDB(string vDbConnectionString)
        {
            using (var vDbUpgradeConnection = new VistaDBConnection(vDbConnectionString))
            {
                vDbUpgradeConnection.Open();
                using (var vDbCommands = new VistaDBCommand())
                {
                    vDbCommands.Connection = vDbUpgradeConnection;
                    Step = 1;
                    // Uses the VistaDBVersion9 texts, which are separate from the
                    // SQLServerVersion9 texts used below.
                    vDbCommands.CommandText = SQLQueries.VistaDBVersion9a;
                    vDbCommands.ExecuteNonQuery();
                    Step = 2;
                    vDbCommands.CommandText = SQLQueries.VistaDBVersion9b;
                    vDbCommands.ExecuteNonQuery();
                    Step = 3;
                    vDbCommands.CommandText = SQLQueries.VistaDBVersion9c;
                    vDbCommands.ExecuteNonQuery();
                }
                vDbUpgradeConnection.Close();
            }
        }

        protected override void UpgradeSqlServer(SqlConnection connection)
        {
            var tran = connection.BeginTransaction("VistaDBUpgrade");
            SqlServerFunctions.CallSqlServer("9a", tran, connection, KindOfDB.PmConfiguration, SQLQueries.SQLServerVersion9a);
            SqlServerFunctions.CallSqlServer("9b", tran, connection, KindOfDB.PmConfiguration, SQLQueries.SQLServerVersion9b);
            // The argument order here differs from CallSqlServer: label, then script, transaction,
            // connection and kind. It still runs inside the same transaction before the commit.
            SqlServerFunctions.ExecuteSqlServerScript("9c", SQLQueries.SQLServerVersion9c, tran, connection, KindOfDB.PmConfiguration);
            tran.Commit();
        }
    }

}
