/*
 * Moves the data of the old VistaDB (or SQL Server) master, mandator and welletro databases into
 * the user-data database of the current provider, which is a SQLite file in the file-based case.
 * MigrateVistaDbDatabases first upgrades every source database, then copies the master
 * configuration, each mandator and the master accounts inside one target transaction. If a VistaDB
 * file turns out to be corrupt, it repairs the files and retries once. ImportVistaDbMandator
 * merges a single mandator file into existing user data. Rows pass through AddImportedRows, which
 * gives keys new values and records old-to-new pairs in columnValueMapping, so tables read later
 * can rewrite their id columns; tables are therefore imported parents first. The static fields for
 * password, mandator number, mode and target mandator id are shared state that the path,
 * connection and import helpers read, so each caller sets them right before opening or importing.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.VistaDBMigration.PmConfiguration;
using ZalroRix.Shared.DAL.VistaDBMigration.PmMandator;
using VistaDB.Diagnostic;
using VistaDB.Provider;

namespace ZalroRix.Shared.DAL.VistaDBMigration
{
    /// <summary>
    /// Every member is static and the run state lives in static fields, so two runs at the same
    /// time would share one set of passwords, one mandator number and one id mapping.
    /// </summary>
    public static class VistaDbMigration
    {
        /// <summary>
        /// Called from MergeAccount only when the imported and the existing account are both
        /// active, the import is not newer and their contents differ; returning true copies the
        /// imported values over the existing row. The shown caller always passes true as the first
        /// argument.
        /// </summary>
        public delegate bool AskOverwriteAccountMethod(bool invokeRequired, DataRow importedAccount, DataRow existingAccount);

        /// <summary>
        /// Per-mandator source data from the master Mandator table. A file-based mandator gets only
        /// passwort, a server-based one only connectionString, and the migration picks how to open
        /// the mandator by whether connectionString is empty.
        /// </summary>
        private struct MandInfo
        {
            public string passwort;
            public string connectionString;
        }

        /// <summary>
        /// Source provider for the master and mandator databases. The target provider comes from
        /// UserContext instead, so source and target can differ.
        /// </summary>
        private static UsedDatabase usedDatabase;
        /// <summary>
        /// Old-to-new key pairs per column name for the running import. It is created at the start
        /// of each run and set back to null after commit, so GenerateNewGuid, ImportRowValues and
        /// the settings correction work only while a run is in progress.
        /// </summary>
        private static ColumnValueMapping columnValueMapping;
        /// <summary>
        /// Password that OpenConnection and GetSqLiteConnectionString use for both VistaDB and
        /// SQLite files. It is switched between the VistaDB, SQLite and per-mandator passwords
        /// right before each open, so its value is whatever the last caller set.
        /// </summary>
        internal static string FileBasedDBPassword;
        /// <summary>
        /// When not null, OpenConnection uses it for SQL Server mandator connections instead of
        /// building one. In this file only RepairVistaDBs writes it.
        /// </summary>
        internal static string MandConnectionString;
        /// <summary>
        /// CompleteMigration adds the .migrate staging suffix to the user-data and welletro SQLite
        /// names. It also turns off duplicate checks when accounts are merged and lets conflicting
        /// active accounts be overwritten without a callback.
        /// </summary>
        private static Mode CurrentMode;
        /// <summary>
        /// Number of the mandator being processed. Both path builders derive the Mand folder from
        /// it, so it is set before each mandator path is resolved; -1 until first set.
        /// </summary>
        internal static int CurrentMandatorNumber = -1;
        /// <summary>
        /// Target MandatorId of the mandator being imported. It is -1 outside ImportPmMandator,
        /// which keeps master-database accounts from being bound to a mandator and rows from
        /// getting a MandatorId.
        /// </summary>
        private static int importExportMandatorId = -1;
        /// <summary>
        /// EsrFile ids already copied in this run. It is cleared at the start of a migration or
        /// single import, so a file shared by several statements or accounts is inserted once.
        /// </summary>
        private static readonly HashSet<object> ImportedEsrFileIds = new HashSet<object>();

        /// <summary>
        /// Database type to migrate from
        /// </summary>
        public static UsedDatabase UsedDatabase
        {
            get { return usedDatabase; }
            set
            {
                if (value != UsedDatabase.SqlServer && value != UsedDatabase.VistaDB) throw new InvalidEnumValueException("value", value);
                usedDatabase = value;
            }
        }

        /// <summary>
        /// Migrates vstaDB-databases to sqlite-databases
        /// </summary>
        public static void MigrateVistaDbDatabases(
            ProgressChangedEventHandler progressHandler, ICancelableWorker worker)
        {
            // Source databases are upgraded before the copy starts. A failure there propagates
            // directly, because only the migration step below is covered by the repair-and-retry
            // path.
            UpgradeVistaDbFilesToLatestVersion(progressHandler, worker);
            worker.CheckCancellationPending();

            try
            {
                MigrateVistaDbFilesToSqliteFiles(progressHandler, worker);
            }
            catch (Exception ex)
            {
                var handled = false;

                // Only a corrupt-database failure leads to a repair. If the error is of another
                // kind or RepairVistaDBs returns false, the original exception is rethrown with
                // its stack. A failure of the second migration attempt is not caught here and
                // propagates to the caller.
                if (ex.IsDatabaseCorrupt())
                {
                    if (RepairVistaDBs(worker))
                    {
                        MigrateVistaDbFilesToSqliteFiles(progressHandler, worker);
                        handled = true;
                    }
                }

                if (!handled) throw;
            }
        }

        /// <summary>
        /// Checks and, if is neccessary, repairs vistaDBs
        /// </summary>
        private static bool RepairVistaDBs(ICancelableWorker worker)
        {
            worker.CheckCancellationPending();
            var repaired = false;

            // Repairs the master file, each file-based mandator file found on disk and the
            // welletro file if present. Any exception stops the remaining repairs, is logged as a
            // warning and makes the method return false.
            try
            {
                // MasterDatabase
                VistaDBFunctions.RepairDatabase(GetVistaDbPathName(KindOfDB.MasterDb),
                    Cryptor.GetVistaDBPassword());

                // Mandator databases
                foreach (var mand in GetMandators())
                {
                    worker.CheckCancellationPending();

                    // The shared fields are set per mandator because GetVistaDbPathName reads
                    // CurrentMandatorNumber. After the loop they keep the values of the last
                    // mandator.
                    FileBasedDBPassword = mand.Value.passwort;
                    MandConnectionString = mand.Value.connectionString;
                    CurrentMandatorNumber = mand.Key;

                    // DB file based
                    var pathName = GetVistaDbPathName(KindOfDB.MandatorDb);
                    // A mandator without a file at the computed path, such as a server-based one,
                    // is skipped.
                    if (File.Exists(pathName))
                    {
                        // An empty stored password is passed to the repair as null.
                        var password = string.IsNullOrEmpty(FileBasedDBPassword)
                                            ? null
                                            : FileBasedDBPassword;
                        VistaDBFunctions.RepairDatabase(pathName, password);
                    }
                }

                // WelleTro files
                var ePmPathName = GetVistaDbPathName(KindOfDB.PmWelletroDb);
                // Unlike the master file, the welletro file is repaired only if it exists.
                if (File.Exists(ePmPathName))
                {
                    VistaDBFunctions.RepairDatabase(ePmPathName,
                        Cryptor.GetVistaDBPassword());
                }

                repaired = true;
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warn, LogManager.LogType.File, "Repair Databases failed", ex);
            }

            return repaired;
        }

        /// <summary>
        /// Sets the database type to migrate from according to the current database provider
        /// </summary>
        private static void SetOldUsedDatabase()
        {
            // Any current provider other than SqlServer, SQLite included, makes VistaDB the source
            // type.
            UsedDatabase = UserContext.Instance.UsedDatabase == UsedDatabase.SqlServer ? UsedDatabase.SqlServer : UsedDatabase.VistaDB;
        }

        /// <summary>
        /// Upgrades all Vista databases to the latest version using the current PmConfiguration
        /// </summary>
        private static void UpgradeVistaDbFilesToLatestVersion(
            ProgressChangedEventHandler progressHandler, ICancelableWorker worker)
        {
            worker.CheckCancellationPending();

            progressHandler(null, new ProgressChangedEventArgs(0, Strings.UpdateConfigurationVersionMsg));

            // UsedDatabase must be set before GetMandators below, which opens the master database
            // with it.
            SetOldUsedDatabase();

            // The configuration upgrade runs with the VistaDB password in FileBasedDBPassword;
            // GetMandators sets the same value again.
            FileBasedDBPassword = Cryptor.GetVistaDBPassword();
            PmConfigurationUpgrade.UpgradeDatabase(worker);

            var mandators = GetMandators();
            if (mandators.Count > 0)
            {
                // The upgrade phase reports up to 20 percent. With 4 mandators the share is 5, and
                // because mandNo starts at 1 the reports are 5, 10, 15 and 20, each made before
                // that mandator's upgrade.
                var mandProgress = 20.0 / mandators.Count;
                var mandNo = 1;

                foreach (var mand in mandators)
                {
                    worker.CheckCancellationPending();

                    var currProgress = Convert.ToInt32(mandProgress * mandNo);
                    progressHandler(null, new ProgressChangedEventArgs(currProgress, string.Format(Strings.UpgradingMandator, mand.Key)));
                    try
                    {
                        PmMandatorUpgrade.Upgrade(mand.Key, mand.Value.passwort, mand.Value.connectionString, worker);
                    }
                    catch (Exception ex)
                    {
                        // The exception is annotated with the shared mandator number and the file
                        // path built from it, then rethrown unchanged.
                        ex.AddData("MandatorNumber", CurrentMandatorNumber);
                        ex.AddData("ErrorDatabase", GetVistaDbPathName(KindOfDB.MandatorDb));
                        throw;
                    }
                    mandNo++;
                }
            }
        }

        /// <summary>
        /// Gets all connections matching "Mandator" connection infos
        /// </summary>
        private static Dictionary<int, MandInfo> GetMandators()
        {
            // The VistaDB password is set before opening the master database.
            FileBasedDBPassword = Cryptor.GetVistaDBPassword();
            Dictionary<int, MandInfo> mandatorConns;
            using (var conn = OpenConnection(UsedDatabase, KindOfDB.MasterDb))
            {
                mandatorConns = GetMandators(conn, false);
            }
            return mandatorConns;
        }

        /// <summary>
        /// Gets all mandators as key-value(connectionString) from the given masterdbConnection
        /// </summary>
        /// <param name="conn">masterdbConnection</param>
        /// <param name="logUnavailableMand">Creates a user log entry when a mandator is not available on the system</param>
        private static Dictionary<int, MandInfo> GetMandators(DbConnection conn, bool logUnavailableMand)
        {
            // Builds number-to-MandInfo for every Mandator row. DBType 0 means a file-based
            // mandator and DBType 1 a server-based one; rows with any other type are left out.
            var mandatorConns = new Dictionary<int, MandInfo>();
            var cmd = conn.CreateCommand();
            cmd.CommandText = "SELECT Number, Password, DBType, DBConnectionString FROM Mandator";
            using (var dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    // Written before the path is built, because GetVistaDbPathName reads it. After
                    // the loop it holds the number of the last row read.
                    CurrentMandatorNumber = Convert.ToInt32(dr["Number"]);
                    var dbType = Convert.ToInt32(dr["DBType"]);
                    if (dbType == 0)
                    {
                        var pathName = GetVistaDbPathName(KindOfDB.MandatorDb);
                        // A file-based mandator whose file is missing is left out of the result. A
                        // user log entry is written only when logUnavailableMand is true.
                        if (File.Exists(pathName))
                        {
                            var mandPassw = Convert.ToString(dr["Password"]);
                            // Dictionary.Add throws ArgumentException if two rows have the same
                            // Number.
                            mandatorConns.Add(CurrentMandatorNumber, new MandInfo { passwort = mandPassw });
                        }
                        else
                        {
                            if (logUnavailableMand)
                            {
                                Utilities.LogUserInfo(Strings.MandatorDBNotFound, pathName, CurrentMandatorNumber);
                            }
                        }
                    }
                    else if (dbType == 1)
                    {
                        var mandConStr = Convert.ToString(dr["DBConnectionString"]);
                        mandatorConns.Add(CurrentMandatorNumber, new MandInfo { connectionString = mandConStr });
                    }
                }
            }
            return mandatorConns;
        }

        /// <summary>
        /// Migrates all Vista databases into sqlite databases
        /// </summary>
        private static void MigrateVistaDbFilesToSqliteFiles(ProgressChangedEventHandler progressHandler, ICancelableWorker worker)
        {
            worker.CheckCancellationPending();

            // Progress runs from 20: it reports 25 when the mandators start, 90 for the addons, 95
            // for the check and 100 for the welletro step.
            var progress = 20;
            Utilities.LogUserInfo(Strings.MigratingVistaDB);
            progressHandler(null, new ProgressChangedEventArgs(progress, Strings.MigratingVistaDB));

            // The Esr file ids are cleared at the start of the run.
            ImportedEsrFileIds.Clear();
            var migratedFiles = new StringCollection();

            // The SQLite password must be in place before CreatePmUserData and before the
            // user-data connection is opened.
            FileBasedDBPassword = Cryptor.GetSQLitePassword();
            // In this mode the user-data target resolves to its staging name, for example
            // PmUserData.sqlite.migrate, which is renamed near the end.
            CurrentMode = Mode.CompleteMigration;

            CreatePmUserData();

            // The target uses the current provider of UserContext, while the sources use
            // UsedDatabase. One transaction on this connection covers the whole copy, so rows
            // written before a failure are rolled back when the uncommitted transaction is
            // disposed.
            using (var conn = OpenConnection(UserContext.Instance.UsedDatabase, KindOfDB.PmUserDataDb))
            {
                using (var transaction = conn.BeginTransaction())
                {
                    // CreateAdapter, GetVersion and ImportPmMandator read this shared transaction,
                    // so their commands on the target join it.
                    DalDBManager.ActiveTransaction = transaction;
                    var dataSet = new DataSet("UserData");
                    columnValueMapping = new ColumnValueMapping();

                    // Writes a Version row with 1 into the target inside the transaction.
                    UpdateVersion(conn, 1);

                    // Switches to the VistaDB password so the master database can be opened.
                    FileBasedDBPassword = Cryptor.GetVistaDBPassword();
                    using (var masterDbConn = OpenConnection(UsedDatabase, KindOfDB.MasterDb))
                    {
                        progressHandler(null, new ProgressChangedEventArgs(progress, Strings.ImportingConfigurationBase));
                        ImportPmConfigurationBase(masterDbConn, conn, dataSet, worker);
                        progress += 5;

                        var mandators = GetMandators(masterDbConn, true);
                        // Each mandator gets an equal share of 65 points. With no mandators the
                        // loop body never runs, so the division result is not used.
                        var mandProgress = 65.0 / mandators.Count;
                        var mandNo = 0;
                        foreach (var mand in mandators)
                        {
                            worker.CheckCancellationPending();

                            // Password and number are set before the mandator connection and path
                            // are resolved.
                            FileBasedDBPassword = mand.Value.passwort;
                            CurrentMandatorNumber = mand.Key;
                            
                            DbConnection mandConn;
                            string migratedFile = null;
                            // A mandator with a connection string is read through a new
                            // SqlConnection. Otherwise its VistaDB file is opened and its path
                            // kept for deletion after success.
                            if (!string.IsNullOrEmpty(mand.Value.connectionString))
                            {
                                mandConn = new SqlConnection(mand.Value.connectionString);
                                mandConn.Open();
                            }
                            else
                            {
                                mandConn = OpenConnection(UsedDatabase.VistaDB, KindOfDB.MandatorDb);
                                migratedFile = GetVistaDbPathName(KindOfDB.MandatorDb);
                            }

                            using (mandConn)
                            {
                                // Copies of the loop values for the progress lambda, so each
                                // mandator's handler keeps its own index and base.
                                var currIndex = mandNo;
                                var currProgress = progress;
                                ProgressChangedEventHandler mandHandler =
                                    (sender, args) =>
                                        {
                                            // Maps a mandator's own 0 to 100 progress into its
                                            // share. With 2 mandators of 32.5 each, the second one
                                            // at 50 percent reports 25 + 32.5 + 16.25 = 73.75,
                                            // rounded to 74.
                                            var masterProgress = currProgress + mandProgress * currIndex;
                                            if (args.ProgressPercentage > 0)
                                            {
                                                masterProgress += mandProgress * args.ProgressPercentage / 100;
                                            }
                                            progressHandler(null, new ProgressChangedEventArgs(Convert.ToInt32(masterProgress), args.UserState));
                                        };

                                try
                                {
                                    ImportPmMandator(mandConn, conn, dataSet, worker, null, mandHandler);
                                }
                                catch (Exception ex)
                                {
                                    // The exception gets the mandator number and its VistaDB path
                                    // attached and is rethrown.
                                    ex.AddData("MandatorNumber", CurrentMandatorNumber);
                                    ex.AddData("ErrorDatabase", GetVistaDbPathName(KindOfDB.MandatorDb));
                                    throw;
                                }
                            }

                            // Only file-based sources are queued for deletion; server databases
                            // stay in place.
                            if (migratedFile != null)
                            {
                                migratedFiles.Add(migratedFile);
                            }
                            mandNo++;
                        }
                        progress += 65;

                        progressHandler(null, new ProgressChangedEventArgs(progress, Strings.ImportingConfigurationAddons));
                        // Settings values that hold account or link ids are rewritten once all
                        // mandators are imported, so the mappings made during their import are
                        // available, and before the master accounts are merged.
                        CorrectGuidsInSettingsTable(conn, worker);
                        // Master-database accounts are merged last. With MasterDb as source, a
                        // matching existing account only gets the imported id mapped to it, and
                        // its data is not changed.
                        ImportPmConfigurationAddons(masterDbConn, conn, dataSet, worker);
                        progress += 5;
                    }

                    // The transaction is committed once for all imported tables; the mapping and
                    // dataset are released afterwards.
                    transaction.Commit();
                    columnValueMapping = null;
                    dataSet.Dispose();
                }
                DalDBManager.ActiveTransaction = null;
            }

            // The master VistaDB file is queued for deletion only when it was the source.
            if (UsedDatabase == UsedDatabase.VistaDB)
            {
                migratedFiles.Add(GetVistaDbPathName(KindOfDB.MasterDb));
            }

            // Forces a collection after the large dataset has been disposed.
            GC.Collect();

            progressHandler(null, new ProgressChangedEventArgs(progress, Strings.CheckDatabase));
            // The integrity check runs on the staging file before any rename or deletion.
            CheckPmUserData(worker);
            progress += 5;

            progressHandler(null, new ProgressChangedEventArgs(progress, Strings.UpgradingPmWelletro));
            // Files are renamed only for a SQLite target. CurrentMode is toggled between calls so
            // the same kind resolves once to the staging name and once to the final name.
            if (UserContext.Instance.UsedDatabase == UsedDatabase.SQLite)
            {
                CurrentMode = Mode.ImportVistaDbMandator;

                // In this mode the path is the final welletro name, and migration runs only when
                // that file does not exist yet.
                var welletroPath = GetSqLitePathName(KindOfDB.PmWelletroDb);
                if (!File.Exists(welletroPath))
                {
                    CurrentMode = Mode.CompleteMigration;

                    if (MigratePmWelletro(migratedFiles, worker))
                    {
                        // CurrentMode is CompleteMigration here, so this is the staging name with
                        // .migrate. The next path is the final name, and the move renames the
                        // staged file to it.
                        welletroPath = GetSqLitePathName(KindOfDB.PmWelletroDb);

                        CurrentMode = Mode.ImportVistaDbMandator;
                        var ePmPath = GetSqLitePathName(KindOfDB.PmWelletroDb);
                        File.Move(welletroPath, ePmPath);
                    }
                }

                // The old VistaDB BaseDb file is deleted right away instead of being queued in
                // migratedFiles.
                var oldMasterPath = GetVistaDbPathName(KindOfDB.BaseDb);
                if (File.Exists(oldMasterPath))
                {
                    File.Delete(oldMasterPath);
                }

                CurrentMode = Mode.CompleteMigration;
                // Staging name first, then the final name. File.Move throws IOException if a file
                // with the final name already exists.
                var userDataPath = GetSqLitePathName(KindOfDB.PmUserDataDb);
                CurrentMode = Mode.ImportVistaDbMandator;
                var uDataPath = GetSqLitePathName(KindOfDB.PmUserDataDb);
                File.Move(userDataPath, uDataPath);
            }

            // Source files are deleted last, after commit, check and renames, so a failure in any
            // earlier step leaves them on disk.
            migratedFiles.ForEach(path => File.Delete((string)path));
        }

        /// <summary>
        /// Imports the welleTro File
        /// </summary>
        /// <returns>Returns true when the welleTro database was migrated</returns>
        private static bool MigratePmWelletro(StringCollection migratedFiles,
                                                ICancelableWorker worker)
        {
            var migrated = false;
            var sourcePath = GetVistaDbPathName(KindOfDB.PmWelletroDb);
            // Returns false without any change when no VistaDB welletro file exists.
            if (File.Exists(sourcePath))
            {
                // Reset the password to the VistaDB password
                FileBasedDBPassword = Cryptor.GetVistaDBPassword();
                
                // Create target database path
                var templatePath = Path.Combine(Path.Combine(UserContext.Instance.ProgramPath, "Template"), "PmWelletro_V1.sqlite");
                var targetPath = GetSqLitePathName(KindOfDB.PmWelletroDb);
                // An existing target is renamed to a random name in the same folder and then
                // deleted, which frees targetPath for the template copy. The temp folder is used
                // if the directory is null.
                if (File.Exists(targetPath))
                {
                    var tmpPath = Path.Combine(Path.GetDirectoryName(targetPath) ?? Path.GetTempPath(), Path.GetRandomFileName());
                    File.Move(targetPath, tmpPath);
                    File.Delete(tmpPath);
                }
                File.Copy(templatePath, targetPath);

                // Update version table
                UpdateVersion(UsedDatabase.SQLite, KindOfDB.PmWelletroDb, 3);

                // Import data
                columnValueMapping = new ColumnValueMapping();
                using (var targetDbConn = OpenConnection(UsedDatabase.SQLite, KindOfDB.PmWelletroDb))
                using (var transaction = targetDbConn.BeginTransaction())
                {
                    var dataSet = new DataSet("PmWelletro");

                    using (var sourceDbConn = OpenConnection(UsedDatabase.VistaDB, KindOfDB.PmWelletroDb))
                    {
                        // Only the ProductInformation table is copied from the welletro source.
                        AddImportedRows("ProductInformation", sourceDbConn, targetDbConn, dataSet, worker);
                    }

                    transaction.Commit();
                    dataSet.Dispose();
                }
                columnValueMapping = null;

                // The source is queued for deletion by the caller once the whole migration
                // succeeds.
                migratedFiles.Add(sourcePath);

                GC.Collect();
                migrated = true;
            }
            return migrated;
        }
        
        /// <summary>
        /// For a VistaDB source, a fresh target is copied from the PmUserData_V1 template to the
        /// staging or final path, depending on CurrentMode. An existing file at that path is
        /// removed the same way as in MigratePmWelletro. For other sources nothing is created here.
        /// </summary>
        private static void CreatePmUserData()
        {
            // Copy the template file to the target directory
            if (UsedDatabase == UsedDatabase.VistaDB)
            {
                Utilities.LogUserInfo(Strings.CreatingPmUserData);

                var templatePath = Path.Combine(Path.Combine(UserContext.Instance.ProgramPath, "Template"), "PmUserData_V1.sqlite");
                var targetPath = GetSqLitePathName(KindOfDB.PmUserDataDb);
                if (File.Exists(targetPath))
                {
                    var tmpPath = Path.Combine(Path.GetDirectoryName(targetPath) ?? Path.GetTempPath(), Path.GetRandomFileName());
                    File.Move(targetPath, tmpPath);
                    File.Delete(tmpPath);
                }
                File.Copy(templatePath, targetPath);
            }
        }

        /// <summary>
        /// Merges a VistaDB mandator into the given database using the current PmConfiguration
        /// </summary>
        public static void ImportVistaDbMandator(int mandatorNumber, string password,
                                                    AskOverwriteAccountMethod askOverwriteAccountMethod,
                                                    ProgressChangedEventHandler importProgress, ICancelableWorker worker)
        {
            worker.CheckCancellationPending();

            // A single import always reads a VistaDB file, whatever UsedDatabase held before.
            UsedDatabase = UsedDatabase.VistaDB;
            CurrentMandatorNumber = mandatorNumber;

            // This mode resolves the final, unsuffixed SQLite names. It also enables duplicate
            // checks when an existing account is merged and routes content conflicts to
            // askOverwriteAccountMethod.
            CurrentMode = Mode.ImportVistaDbMandator;
            ImportedEsrFileIds.Clear();

            // The mandator file is upgraded to the current schema before it is read.
            PmMandatorUpgrade.Upgrade(mandatorNumber, password, null, worker);

            // The SQLite password opens the user data; the mandator's own password then opens the
            // VistaDB file.
            FileBasedDBPassword = Cryptor.GetSQLitePassword();
            using (var connUserData = OpenConnection(UserContext.Instance.UsedDatabase, KindOfDB.PmUserDataDb))
            {
                FileBasedDBPassword = password;
                using (var conn = OpenConnection(UsedDatabase.VistaDB, KindOfDB.MandatorDb))
                {
                    // The transaction is kept in the shared field because CreateAdapter and
                    // ImportPmMandator attach their commands to it.
                    DalDBManager.ActiveTransaction = connUserData.BeginTransaction();
                    var dataSet = new DataSet("UserData");
                    columnValueMapping = new ColumnValueMapping();

                    ImportPmMandator(conn, connUserData, dataSet, worker, askOverwriteAccountMethod, importProgress);

                    DalDBManager.ActiveTransaction.Commit();
                    DalDBManager.ActiveTransaction = null;

                    columnValueMapping = null;
                    dataSet.Dispose();
                }
            }

            GC.Collect();

            CheckPmUserData(worker);

            // The source mandator file is deleted only after the commit and the integrity check
            // have passed.
            File.Delete(GetVistaDbPathName(KindOfDB.MandatorDb));
        }

        /// <summary>
        /// Checks the Created PmUserData
        /// </summary>
        private static void CheckPmUserData(ICancelableWorker worker)
        {
            // Only a SQLite target is checked. The connection string is built with the SQLite
            // password directly, not from FileBasedDBPassword.
            if (UserContext.Instance.UsedDatabase == UsedDatabase.SQLite)
            {
                var dbPath = GetSqLitePathName(KindOfDB.PmUserDataDb);
                SQLiteFunctions.CheckDatabase(SQLiteFunctions.BuildConnectionString(DbOpenMode.File, dbPath, Cryptor.GetSQLitePassword(), true, true), worker);
            }
        }

        /// <summary>
        /// Imports the basic settings into the given PmUserData
        /// </summary>
        /// <param name="configurationConn">Connection to the source configuration database</param>
        /// <param name="userDataConn">Connection to the target pm_userdata database</param>
        /// <param name="dataSet">DataSet used for faster import</param>
        private static void ImportPmConfigurationBase(DbConnection configurationConn, DbConnection userDataConn,
                                                        DataSet dataSet, ICancelableWorker worker)
        {
            Utilities.LogUserInfo(Strings.ImportingConfigurationBase);

            // Tables are imported parents first, so the link tables that follow can have their id
            // columns rewritten through the mapping.
            AddImportedRows("GlobalSettings", configurationConn, userDataConn, dataSet, worker);
            AddImportedRows("Contract", configurationConn, userDataConn, dataSet, worker);
            AddImportedRows("Mandator", configurationConn, userDataConn, dataSet, worker);
            AddImportedRows("User", configurationConn, userDataConn, dataSet, worker);
            AddImportedRows("ContractDtaOrder", configurationConn, userDataConn, dataSet, worker);
            AddImportedRows("ContractDtaProtocol", configurationConn, userDataConn, dataSet, worker);
            AddImportedRows("MandatorContract", configurationConn, userDataConn, dataSet, worker);
            AddImportedRows("MandatorUser", configurationConn, userDataConn, dataSet, worker);
            AddImportedRows("MandatorUserPermission", configurationConn, userDataConn, dataSet, worker);
            AddImportedRows("UserContract", configurationConn, userDataConn, dataSet, worker);

            // Contract and Mandator are not in this list, so those tables stay loaded in the
            // dataset for the rest of the run.
            UnloadTables(dataSet, "UserContract", "MandatorUserPermission",
                                    "MandatorUser", "MandatorContract",
                                    "ContractDtaProtocol", "ContractDtaOrder",
                                    "User", "GlobalSettings");
        }

        /// <summary>
        /// Imports the remaining configuration data into the given PmUserData
        /// </summary>
        /// <param name="configurationConn">Connection to the source configuration database</param>
        /// <param name="userDataConn">Connection to the target pm_userdata database</param>
        /// <param name="dataSet">DataSet used for faster import</param>
        private static void ImportPmConfigurationAddons(DbConnection configurationConn, DbConnection userDataConn,
                                                        DataSet dataSet, ICancelableWorker worker)
        {
            worker.CheckCancellationPending();

            Utilities.LogUserInfo(Strings.ImportingConfigurationAddons);

            // Merges the master Account table with no callback and no progress handler.
            // importExportMandatorId is -1 at this point, so no AccountPerMandator rows are added.
            MergeAccounts(configurationConn, userDataConn, dataSet, worker, null, KindOfDB.MasterDb, null);
        }

        /// <summary>
        /// Imports on PmMandator into the given PmUserData
        /// </summary>
        /// <param name="mandatorConn">Connection to the source mandator</param>
        /// <param name="userDataConn">Connection to the target pm_userdata database</param>
        /// <param name="dataSet">DataSet used for faster import</param>
        /// <param name="worker"></param>
        private static void ImportPmMandator(DbConnection mandatorConn, DbConnection userDataConn,
                                                DataSet dataSet, ICancelableWorker worker,
                                                AskOverwriteAccountMethod askOverwriteAccountMethod,
                                                ProgressChangedEventHandler eventHandler)
        {
            worker.CheckCancellationPending();

            Utilities.LogUserInfo(Strings.ImportingMandator, CurrentMandatorNumber);

            // Looks up the target MandatorId by mandator number inside the shared transaction. The
            // Mandator table must already contain this number, as it does after
            // ImportPmConfigurationBase in a full migration.
            var selectCommand = userDataConn.CreateCommand();
            selectCommand.Transaction = DalDBManager.ActiveTransaction;
            selectCommand.CommandText =
                "SELECT MandatorId FROM Mandator WHERE Number = " + CurrentMandatorNumber;
            // Held in the shared field until the end of this method, so new accounts and rows
            // without a MandatorId are tied to this mandator.
            importExportMandatorId = Convert.ToInt32(selectCommand.ExecuteScalar());

            var progress = 0.0;
            eventHandler(null, new ProgressChangedEventArgs(0, null));

            // Progress is spread in 32nds. The first wrapper gets a share of 100/32 = 3.125 and
            // the account merge 700/32 = 21.875, and each new wrapper starts at the Progress its
            // predecessor reached.
            var handler = new ProgressHandlerWrapper(eventHandler, progress, 100.0 / 32, true);

            ProgressChangedEventHandler handlerMethod = handler.HandleProgress;
            // Categories and cost centers come before accounts and transactions, so their new ids
            // are already mapped when rows referring to them are read.
            AddImportedRows("MainCategory", mandatorConn, userDataConn, dataSet, worker, handlerMethod);
            AddImportedRows("Category", mandatorConn, userDataConn, dataSet, worker, handlerMethod);
            AddImportedRows("CostCenter", mandatorConn, userDataConn, dataSet, worker, handlerMethod);

            progress = handler.Progress;
            var accountsHandler = new ProgressHandlerWrapper(eventHandler, progress, 700.0 / 32);
            MergeAccounts(mandatorConn, userDataConn, dataSet, worker, askOverwriteAccountMethod, KindOfDB.MandatorDb, accountsHandler.HandleProgress);

            // The Esr tables loaded for new accounts are released once all accounts are done.
            UnloadTables(dataSet, "EsrStatement", "EsrFileBesr", "EsrFile");

            progress = accountsHandler.Progress;
            // The last wrapper puts the mandator number in front of its status text through the
            // {0} placeholder.
            handlerMethod =
                new ProgressHandlerWrapper(eventHandler, progress, 100.0 / 32, true,
                    string.Format(Strings.MandatorNr, CurrentMandatorNumber) + ": {0}").
                    HandleProgress;
            // Each group is imported parents first, and then its tables are unloaded to free
            // memory before the next group.
            AddImportedRows("CategoryRoule", mandatorConn, userDataConn, dataSet, worker, handlerMethod);
            AddImportedRows("PlannedTransaction", mandatorConn, userDataConn, dataSet, worker, handlerMethod);
            AddImportedRows("PlannedTransactionDescription", mandatorConn, userDataConn, dataSet, worker, handlerMethod);
            AddImportedRows("Beneficiary", mandatorConn, userDataConn, dataSet, worker, handlerMethod);
            AddImportedRows("BookingText", mandatorConn, userDataConn, dataSet, worker, handlerMethod);
            AddImportedRows("FinanceLinks", mandatorConn, userDataConn, dataSet, worker, handlerMethod);
            AddImportedRows("Settings", mandatorConn, userDataConn, dataSet, worker, handlerMethod);
            AddImportedRows("PaymentList", mandatorConn, userDataConn, dataSet, worker, handlerMethod);
            AddImportedRows("PaymentListItem", mandatorConn, userDataConn, dataSet, worker, handlerMethod);
            AddImportedRows("Payment", mandatorConn, userDataConn, dataSet, worker, handlerMethod);
            AddImportedRows("EbppPayment", mandatorConn, userDataConn, dataSet, worker, handlerMethod);
            // PAY
            AddImportedRows("PayPayment", mandatorConn, userDataConn, dataSet, worker, handlerMethod);

            UnloadTables(dataSet, "PayPayment", "EbppPayment", "PaymentListItem", "PaymentList");// PAY

            // PAY
            AddImportedRows("Pain001File", mandatorConn, userDataConn, dataSet, worker, handlerMethod);
            AddImportedRows("Pain001BLevel", mandatorConn, userDataConn, dataSet, worker, handlerMethod);
            AddImportedRows("Pain001CLevel", mandatorConn, userDataConn, dataSet, worker, handlerMethod);
            AddImportedRows("Pain002File", mandatorConn, userDataConn, dataSet, worker, handlerMethod);
            AddImportedRows("Pain002Status", mandatorConn, userDataConn, dataSet, worker, handlerMethod);

            UnloadTables(dataSet, "Pain002Status", "Pain002File", "Pain001CLevel", "Pain001BLevel", "Pain001File"); // PAY

            // EDoc nodes go through ImportEDocNodes, which orders parents before children, before
            // the other EDoc tables are read.
            ImportEDocNodes(mandatorConn, userDataConn, dataSet, worker, handlerMethod);
            AddImportedRows("EDocPackage", mandatorConn, userDataConn, dataSet, worker, handlerMethod);
            AddImportedRows("EDocDocument", mandatorConn, userDataConn, dataSet, worker, handlerMethod);
            AddImportedRows("EDocFile", mandatorConn, userDataConn, dataSet, worker, handlerMethod);
            AddImportedRows("EDocDocumentFile", mandatorConn, userDataConn, dataSet, worker, handlerMethod);
            UnloadTables(dataSet, "EDocDocumentFile", "EDocFile", "EDocDocument", "EDocPackage", "EDocNodes");

            // Reset so that account merges run outside a mandator import bind nothing.
            importExportMandatorId = -1;
        }

        private static void MergeAccounts(DbConnection accountConn, DbConnection userDataConn, DataSet dataSet, ICancelableWorker worker,
                                            AskOverwriteAccountMethod askOverwriteAccountMethod, KindOfDB sourceKindOfDb,
                                            ProgressChangedEventHandler progressHandler)
        {
            worker.CheckCancellationPending();

            Utilities.LogUserInfo(Strings.MergingAccounts);

            try
            {
                // Source accounts go into a separate ImportedAccounts table, so they do not
                // collide with the target Account table held in the same dataset.
                var importedAccounts = ImportTable("Account", accountConn, dataSet, worker, "ImportedAccounts");
                var idColumn = importedAccounts.Columns["AccountId"];
                var activeColumn = importedAccounts.Columns["Active"];

                // All target accounts and AccountPerMandator rows are loaded, and their adapters
                // are stored in ExtendedProperties, which Save reads later.
                var adapter = CreateAdapter(userDataConn, "SELECT * FROM Account", true);
                adapter.Fill(dataSet, "Account");
                var accounts = dataSet.Tables["Account"];
                accounts.ExtendedProperties["Adapter"] = adapter;

                var accPerMandAdapt = CreateAdapter(userDataConn, "SELECT * FROM AccountPerMandator", true);
                accPerMandAdapt.Fill(dataSet, "AccountPerMandator");
                var accountsPerMandator = dataSet.Tables["AccountPerMandator"];
                accountsPerMandator.ExtendedProperties["Adapter"] = accPerMandAdapt;

                // Each account gets an equal share of 100: with 4 accounts the share is 25 and the
                // account at index 2 reports 50. With no accounts the loop never runs.
                var progressStep = 100.0/importedAccounts.Rows.Count;

                for (var i = 0; i < importedAccounts.Rows.Count; i++)
                {
                    worker.CheckCancellationPending();

                    var progress = progressStep*i;
                    if (progressHandler != null)
                    {
                        progressHandler(null, new ProgressChangedEventArgs(Convert.ToInt32(progress), null));
                    }

                    var importedAccount = importedAccounts.Rows[i];
                    var importNewAccount = false;

                    // Finds the first target account with the same BC and the same number,
                    // ignoring dashes and case.
                    var existingAccount = accounts.Rows.Cast<DataRow>().
                                            FirstOrDefault(checkAccount => IsSameRealWorldAccount(checkAccount, importedAccount));
                    if (existingAccount != null)
                    {
                        // A Cash account is always imported as a new account, even when a match
                        // exists.
                        if ((DebitAccountType)importedAccount["Type"] == DebitAccountType.Cash)
                        {
                            importNewAccount = true;
                        }
                        else
                        {
                            // From the master database, an existing match only redirects the
                            // imported AccountId to the existing one; the existing row's values
                            // stay as they are.
                            if (sourceKindOfDb == KindOfDB.MasterDb)
                            {
                                Utilities.LogUserInfo(Strings.MappingAccountToExistingAccount,
                                                        BuildAccountDescription(importedAccount), sourceKindOfDb,
                                                        BuildAccountDescription(existingAccount));
                                columnValueMapping.Add("AccountId", importedAccount["AccountId"], existingAccount["AccountId"]);
                            }
                            else
                            {
                                ProgressChangedEventHandler accountHandler = null;
                                if (progressHandler != null)
                                {
                                    accountHandler = new ProgressHandlerWrapper(progressHandler, progress, progressStep).HandleProgress;
                                }
                                // From a mandator database, the match is merged column by column
                                // in MergeAccount, with a progress share for its transactions.
                                MergeAccount(importedAccount, existingAccount, accountsPerMandator, idColumn, activeColumn,
                                                accountConn, userDataConn, dataSet, worker, askOverwriteAccountMethod,
                                                sourceKindOfDb, accountHandler);
                            }
                        }
                    }
                    else
                    {
                        importNewAccount = true;
                    }

                    if (importNewAccount)
                    {
                        ProgressChangedEventHandler newAccountHandler = null;
                        if (progressHandler != null)
                        {
                            // Status prefix for the new-account wrapper, with {0} left for the
                            // inner text.
                            var partUserState = "{0}, "
                                                + string.Format(Strings.Account, BuildAccountDescription(importedAccount));
                            newAccountHandler = new ProgressHandlerWrapper(progressHandler, progress, progressStep,
                                                                            false, partUserState).HandleProgress;
                        }

                        ImportNewAccount(importedAccounts, importedAccount, accounts, accountsPerMandator,
                                            activeColumn, accountConn, userDataConn, dataSet, worker,
                                            sourceKindOfDb, newAccountHandler);
                    }
                }
                worker.CheckCancellationPending();

                // The imported copy is dropped from the dataset before the target tables are
                // saved.
                dataSet.Tables.Remove(importedAccounts);
                importedAccounts.Dispose();

                // Changed accounts and new AccountPerMandator rows are written through their
                // stored adapters.
                accounts.Save();
                accountsPerMandator.Save();
            }
            catch (Exception ex)
            {
                // Every failure, including one from a nested import, is rethrown wrapped in
                // InvalidDataException with the original as inner exception.
                throw new InvalidDataException("Account table can't be migrated/merged", ex);
            }
        }

        private static void ImportNewAccount(DataTable importedAccounts, DataRow importedAccount, DataTable accounts,
                                                DataTable accountPerMandators, DataColumn activeColumn,
                                                DbConnection mandatorConn, DbConnection userDataConn,
                                                DataSet dataSet, ICancelableWorker worker, KindOfDB sourceKindOfDb,
                                                ProgressChangedEventHandler eventHandler = null)
        {
            worker.CheckCancellationPending();

            Utilities.LogUserInfo(string.Format(Strings.ImportingNewAccount, BuildAccountDescription(importedAccount)));

            var account = accounts.NewRow();

            // Active is not copied into the account row; it goes into the AccountPerMandator
            // binding below.
            foreach (DataColumn column in importedAccounts.Columns)
            {
                if (column != activeColumn)
                {
                    account[column.ColumnName] = importedAccount[column];
                }
            }

            // The account gets a new id, and the old-to-new pair is recorded so the transactions
            // read next get the new AccountId.
            GenerateNewGuid(account);
            accounts.Rows.Add(account);

            // Binding happens only during a mandator import; accounts from the master database are
            // added without a mandator link.
            if (importExportMandatorId != -1)
            {
                BindAccountToMandator(account, importExportMandatorId, importedAccount[activeColumn].ToBoolean(),
                    accountPerMandators);
            }

            // The account is saved before its transactions and Esr rows are imported.
            accounts.Save();
            ImportAccountTransactions(importedAccount, account, false, mandatorConn, userDataConn, dataSet, worker, sourceKindOfDb, eventHandler);
            // Only new accounts bring along their Esr files and statements; MergeAccount skips
            // them.
            ImportEsrStatements(importedAccount, mandatorConn, userDataConn, dataSet, worker);
        }

        private static void BindAccountToMandator(DataRow account, int mandatorId, bool active,
            DataTable accountPerMandators)
        {
            // account[0] already holds the account's new id here, and the binding row gets its own
            // fresh Guid.
            var accountPerMandator = accountPerMandators.NewRow();
            accountPerMandator["AccountPerMandatorId"] = Guid.NewGuid();
            accountPerMandator["MandatorId"] = mandatorId;
            accountPerMandator["AccountId"] = account[0];
            accountPerMandator["Active"] = active;
            accountPerMandators.Rows.Add(accountPerMandator);
        }

        /// <summary>
        /// Replaces column 0 with a new Guid and records old-to-new under that column's name, such
        /// as AccountId, so later columns with that name are rewritten by ImportRowValues. Column 0
        /// must hold a value ToGuid accepts, and columnValueMapping must exist.
        /// </summary>
        private static void GenerateNewGuid(DataRow row)
        {
            var oldId = row[0].ToGuid();
            var newId = Guid.NewGuid();
            columnValueMapping.Add(row.Table.Columns[0].ColumnName, oldId, newId);
            row[0] = newId;
        }

        private static void MergeAccount(DataRow importedAccount, DataRow userDataAccount,
                                            DataTable accountPerMandators, DataColumn accountIdColumn,
                                            DataColumn activeColumn, DbConnection mandatorConn,
                                            DbConnection userDataConn, DataSet dataSet, ICancelableWorker worker,
                                            AskOverwriteAccountMethod askOverwriteAccountMethod,
                                            KindOfDB sourceKindOfDb,
                                            ProgressChangedEventHandler eventHandler = null)
        {
            worker.CheckCancellationPending();

            var accountDescr = BuildAccountDescription(importedAccount);
            // An inactive import is only logged. An active import overwrites an inactive or
            // unbound existing account. When both are active, the newer LastUpdate wins, identical
            // content keeps the existing row, a complete migration without callback overwrites,
            // and otherwise the callback decides.
            var importedActive = importedAccount[activeColumn].ToBoolean();
            if (importedActive) // importedAccount is active
            {
                var accountId = userDataAccount["AccountId"].ToGuid();
                // The existing account counts as active only if a binding row for its id is found
                // with Active true; without such a row it counts as inactive.
                var aMap = DataTables.Find(accountPerMandators, "AccountId", accountId);
                var userDataAccountActive = false;
                if (aMap != null)
                {
                    userDataAccountActive = (bool)aMap["Active"];
                }

                if (userDataAccountActive) // the existing account in the database is also active
                {
                    // Both times are cut to whole seconds, so an imported 10:00:05.700 and an
                    // existing 10:00:05.200 compare equal and fall through to the content check.
                    var importedLastUpdate = GetLastUpdate(importedAccount);
                    var userDataLastUpdate = GetLastUpdate(userDataAccount);

                    bool overwrite;
                    if (importedLastUpdate > userDataLastUpdate)
                    {
                        overwrite = true;
                    }
                    else if (AccountsHaveSameContent(importedAccount, userDataAccount))
                    {
                        overwrite = false;
                    }
                    else if (askOverwriteAccountMethod == null && CurrentMode == Mode.CompleteMigration)
                    {
                        overwrite = true;
                    }
                    else
                    {
                        // Reaching the callback with a null askOverwriteAccountMethod fails the
                        // assertion instead of invoking it.
                        Assertions.CheckObject(nameof(askOverwriteAccountMethod), askOverwriteAccountMethod);
                        overwrite = askOverwriteAccountMethod(true, importedAccount, userDataAccount);
                    }

                    if (overwrite)
                    {
                        Utilities.LogUserInfo(Strings.ImportingNewerActiveAccount, importedAccount["BC"], accountDescr);
                        // Every column except id and Active is copied onto the existing row, so
                        // the existing AccountId is kept.
                        foreach (DataColumn column in importedAccount.Table.Columns)
                        {
                            if (column != accountIdColumn && column != activeColumn)
                            {
                                userDataAccount[column.ColumnName] = importedAccount[column];
                            }
                        }
                    }
                    else
                    {
                        Utilities.LogUserInfo(Strings.IgnoringOlderActiveAccount, importedAccount["BC"], accountDescr);
                    }
                }
                else // the existing account in the database is inactive, so overwrite the account with the active account
                {
                    foreach (DataColumn column in importedAccount.Table.Columns)
                    {
                        if (column != accountIdColumn && column != activeColumn)
                        {
                            userDataAccount[column.ColumnName] = importedAccount[column];
                        }
                    }
                    Utilities.LogUserInfo(Strings.ImportingActiveAccount, importedAccount["BC"], accountDescr);
                }
            }
            else // importedAccount is inactive
            {
                Utilities.LogUserInfo(Strings.IgnoringInactiveAccount, importedAccount["BC"], accountDescr);
            }

            // In a mandator import, the existing account is linked to the mandator if it has no
            // link yet, using the imported Active flag.
            if (importExportMandatorId != -1)
            {
                AddAccountToMandatorIfNotYet(userDataAccount, importExportMandatorId,
                                                importedActive, accountPerMandators);
            }

            // The imported id is redirected to the existing id, so the imported transactions end
            // up on the existing account.
            columnValueMapping.Add("AccountId", importedAccount["AccountId"], userDataAccount["AccountId"]);
            // Duplicate transactions are skipped only outside a complete migration.
            ImportAccountTransactions(importedAccount, userDataAccount, CurrentMode != Mode.CompleteMigration,
                                        mandatorConn, userDataConn, dataSet, worker, sourceKindOfDb, eventHandler);
            // Esr data of merged accounts is not imported, only logged.
            Utilities.LogUserInfo(Strings.IgnoringEsrOfExistingAccount, importedAccount["BC"], accountDescr);
        }

        private static void AddAccountToMandatorIfNotYet(DataRow userDataAccount, int mandatorId, bool active,
            DataTable accountPerMandators)
        {
            // Linear search for a row with this account and mandator. Equals compares the boxed
            // values, so the stored MandatorId matches only if it is an int.
            var found = false;
            foreach (DataRow apm in accountPerMandators.Rows)
            {
                if (Equals(apm["AccountId"], userDataAccount["AccountId"]) && Equals(apm["MandatorId"], mandatorId))
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                BindAccountToMandator(userDataAccount, mandatorId, active, accountPerMandators);
            }
        }

        public static bool AccountsHaveSameContent(DataRow account0, DataRow account1)
        {
            // Compares every column of account0's table except AccountId, LastUpdate and Active
            // with object Equals, so values of different boxed types such as 1 and 1L count as
            // different. account1 must have each of these columns, or the lookup by name throws
            // ArgumentException.
            foreach (DataColumn column in account0.Table.Columns)
            {
                var name = column.ColumnName;
                if (name == "AccountId" || name == "LastUpdate" || name == "Active")
                {
                    continue;
                }

                var value0 = account0[name];
                var value1 = account1[name];
                if (!Equals(value0, value1))
                {
                    return false;
                }
            }
            return true;
        }

        private static DateTime GetLastUpdate(DataRow account)
        {
            if (account["LastUpdate"].IsVisible())
            {
                var dt = (DateTime) account["LastUpdate"];
                dt = dt.AddMilliseconds(-dt.Millisecond); // round to full seconds as VistaDB does
                return dt;
            }
            // Accounts without a LastUpdate that IsVisible get DateTime.MinValue, so they are
            // never newer than an account that has one.
            return DateTime.MinValue;
        }

        private static void ImportAccountTransactions(DataRow importedAccount, DataRow account, bool preventDuplicates,
                                                        DbConnection mandatorConn, DbConnection userDataConn,
                                                        DataSet dataSet, ICancelableWorker worker,
                                                        KindOfDB sourceKindOfDb,
                                                        ProgressChangedEventHandler eventHandler = null)
        {
            worker.CheckCancellationPending();

            // This is the source AccountId. The WHERE clauses select source rows by it, while
            // ImportRowValues rewrites the stored AccountId through the mapping.
            var importedAccountId = importedAccount["AccountId"].ToGuid();

            Utilities.LogUserInfo(Strings.ImportingAccountTransactions, BuildAccountDescription(importedAccount));

            Dictionary<string, Guid> accountTransactionHashes = null;
            // Row filter for AccountTransaction. Because a filter is given, AddImportedRows loads
            // the existing target rows into the table. On the first call, the hashes of the rows
            // already on the target account are built from them, and a source row whose hash is
            // among them is skipped.
            Func<DbDataReader, DataTable, bool> transactionFilter = (reader, dataTable) =>
            {
                if (preventDuplicates)
                {
                    if (accountTransactionHashes == null)
                    {
                        accountTransactionHashes = new Dictionary<string, Guid>();
                        var accountId = account["AccountId"].ToGuid();
                        foreach (DataRow row in dataTable.Rows)
                        {
                            worker.CheckCancellationPending();

                            if (row["AccountId"].ToGuid() == accountId)
                            {
                                var rowHash = CalcAccountTransactionHash(row);
                                accountTransactionHashes[rowHash] = row["AccountTransactionId"].ToGuid();
                            }
                        }
                    }

                    var hash = CalcAccountTransactionHash(reader);
                    if (accountTransactionHashes.ContainsKey(hash))
                    {
                        return false;
                    }
                }
                return true;
            };

            // Source ids of the transactions actually imported in this call.
            var accountTransIds = new HashSet<Guid>();
            // Runs after each row is added. It records the row's hash, so a second identical
            // source row is filtered out, and keeps its source id for the detail filter. Without
            // duplicate prevention it does nothing.
            Action<DbDataReader> accountTransactionAdded = reader =>
            {
                var accountTransId = reader["AccountTransactionId"].ToGuid();
                if (preventDuplicates)
                {
                    accountTransactionHashes.Add(CalcAccountTransactionHash(reader), accountTransId);
                    accountTransIds.Add(accountTransId);
                }
            };

            Func<DbDataReader, DataTable, bool> detailFilter = null;
            if (preventDuplicates)
            {
                // Details, images and descriptions are copied only for transactions imported in
                // this call, so those of skipped duplicates stay out. Without duplicate prevention
                // the filter is null and all of them are copied.
                detailFilter = (reader, dataTable) =>
                {
                    var accountTransId = reader["AccountTransactionId"].ToGuid();
                    return accountTransIds.Contains(accountTransId);
                };
            }

            AddImportedRows("AccountTransaction", mandatorConn, userDataConn, dataSet, worker,
                            eventHandler, "AccountId", importedAccountId, transactionFilter, accountTransactionAdded);

            // Child tables are selected through a join on AccountTransaction, so the source
            // AccountId can filter them.
            AddImportedRows("AccountTransactionDetail", mandatorConn, userDataConn, dataSet, worker,
                            whereColumnName: "AccountTransaction.AccountId", whereColumnValue: importedAccountId,
                            filter: detailFilter, addAction: null,
                            joinTable: "INNER JOIN AccountTransaction ON AccountTransaction.AccountTransactionId=AccountTransactionDetail.AccountTransactionId");

            AddImportedRows("AccountTransactionImage", mandatorConn, userDataConn, dataSet, worker,
                            whereColumnName: "AccountTransaction.AccountId", whereColumnValue: importedAccountId,
                            filter: detailFilter, addAction: null,
                            joinTable: "INNER JOIN AccountTransaction ON AccountTransaction.AccountTransactionId=AccountTransactionImage.AccountTransactionId");

            // Descriptions are read only from mandator sources, not from the master database.
            if (sourceKindOfDb != KindOfDB.MasterDb)
            {
                AddImportedRows("AccountTransactionDescription", mandatorConn, userDataConn, dataSet, worker,
                                whereColumnName: "AccountTransaction.AccountId", whereColumnValue: importedAccountId,
                                filter: detailFilter, addAction: null,
                                joinTable: "INNER JOIN AccountTransaction ON AccountTransaction.AccountTransactionId=AccountTransactionDescription.AccountTransactionId");
            }
        }


        private static void ImportEsrStatements(DataRow importedAccount, DbConnection mandatorConn,
            DbConnection userDataConn, DataSet dataSet, ICancelableWorker worker)
        {
            worker.CheckCancellationPending();

            Utilities.LogUserInfo(Strings.ImportingESR, BuildAccountDescription(importedAccount));

            // The join yields an EsrFile once per matching statement. The filter lets each file id
            // through only once per run, across all accounts.
            Func<DbDataReader, DataTable, bool> fileFilter = (reader, dataTable) =>
            {
                var fileId = reader["EsrFileId"];
                var isUnimported = !ImportedEsrFileIds.Contains(fileId);
                if (isUnimported)
                {
                    ImportedEsrFileIds.Add(fileId);
                }
                return isUnimported;
            };

            // post false with no addAction has no effect here. Because a filter is given, the
            // existing target EsrFile rows are loaded as well.
            AddImportedRows("EsrFile", mandatorConn, userDataConn, dataSet, worker,
                whereColumnName: "EsrStatement.AccountId", whereColumnValue: importedAccount["AccountId"],
                filter: fileFilter,
                post: false,
                joinTable:
                    "INNER JOIN EsrStatement ON EsrStatement.EsrFileId=EsrFile.EsrFileId");

            AddImportedRows("EsrStatement", mandatorConn, userDataConn, dataSet, worker,
                whereColumnName: "AccountId", whereColumnValue: importedAccount["AccountId"],
                post: false);
        }

        private static bool IsSameRealWorldAccount(DataRow account0, DataRow account1)
        {
            // For example, numbers 12-345-6 and 123456 match when the BC values are equal ignoring
            // case. BC must hold a string for the cast.
            var number0 = RemoveAccountNumberFormatting(account0["Number"].ToString());
            var number1 = RemoveAccountNumberFormatting(account1["Number"].ToString());
            return string.Compare((string)account0["BC"], (string)account1["BC"], true) == 0
                && string.Compare(number0, number1, true) == 0;
        }

        private static string RemoveAccountNumberFormatting(string formattedNumber)
        {
            // Only dashes are removed; spaces, dots and other separators still count.
            return formattedNumber.Replace("-", "");
        }

        /// <summary>
        /// The DataRow and reader overloads build the same key, so existing target rows and
        /// incoming source rows can be compared. Dates are reduced to yyyyMMdd, so the time of day
        /// is ignored.
        /// </summary>
        private static string CalcAccountTransactionHash(DataRow accountTransaction)
        {
            var amount = Convert.ToString(accountTransaction["Amount"]);
            var closingBalance = Convert.ToString(accountTransaction["ClosingBalance"]);
            var bookingDate = ((DateTime)accountTransaction["BookingDate"]).ToString("yyyyMMdd");
            var valutaDate = ((DateTime)accountTransaction["ValutaDate"]).ToString("yyyyMMdd");
            var txIdBank = Convert.ToString(accountTransaction["TxIdBank"]);
            var txIdIntraDay = Convert.ToString(accountTransaction["TxIdIntraDay"]);
            return CalcHash(amount, closingBalance, bookingDate, valutaDate, txIdBank, txIdIntraDay);
        }

        private static string CalcAccountTransactionHash(DbDataReader accountTransactionReader)
        {
            var amount = Convert.ToString(accountTransactionReader["Amount"]);
            var closingBalance = Convert.ToString(accountTransactionReader["ClosingBalance"]);
            var bookingDate = ((DateTime)accountTransactionReader["BookingDate"]).ToString("yyyyMMdd");
            var valutaDate = ((DateTime)accountTransactionReader["ValutaDate"]).ToString("yyyyMMdd");
            var txIdBank = Convert.ToString(accountTransactionReader["TxIdBank"]);
            var txIdIntraDay = Convert.ToString(accountTransactionReader["TxIdIntraDay"]);
            return CalcHash(amount, closingBalance, bookingDate, valutaDate, txIdBank, txIdIntraDay);
        }

        private static string CalcHash(string amount, string closingBalance, string bookingDate, string valutaDate,
            string txIdBank, string txIdIntraDay)
        {
            // The six parts are joined as plain text without separators.
            return string.Format("{0}{1}{2}{3}{4}{5}",
                amount, closingBalance, bookingDate, valutaDate, txIdBank, txIdIntraDay);
        }

        private static void ImportEDocNodes(DbConnection sourceConn, DbConnection destConn,
                                            DataSet dataSet, ICancelableWorker worker,
                                            ProgressChangedEventHandler eventHandler)
        {
            worker.CheckCancellationPending();
            Assertions.CheckObject(nameof(dataSet), dataSet);

            eventHandler(null, new ProgressChangedEventArgs(0, "EDocNode"));

            try
            {
                var sourceCmd = sourceConn.CreateCommand();
                sourceCmd.CommandText = "SELECT * FROM EDocNode";

                DataTable destTable;
                // The target EDocNode rows are loaded once per dataset with schema and adapter,
                // and the table is reused for later mandators.
                if (!dataSet.Tables.Contains("EDocNode"))
                {
                    var adapter = CreateAdapter(destConn, "SELECT * FROM EDocNode", true);
                    adapter.FillSchema(dataSet, SchemaType.Source, "EDocNode");
                    adapter.Fill(dataSet, "EDocNode");
                    destTable = dataSet.Tables["EDocNode"];
                    destTable.ExtendedProperties.Add("Adapter", adapter);
                }
                else
                {
                    destTable = dataSet.Tables["EDocNode"];
                }

                using (var reader = sourceCmd.ExecuteReader())
                {
                    // All source nodes are read into detached rows first; column 0, the node id,
                    // is kept as read.
                    var importedRows = new List<DataRow>();
                    while (reader.Read())
                    {
                        worker.CheckCancellationPending();
                        var row = destTable.NewRow();
                        ImportRowValues(reader, row, true);
                        importedRows.Add(row);
                    }

                    // Adds nodes parents first. Each pass takes the first remaining row whose
                    // ParentId IsInvisible or names an already added node. Read in the order C
                    // (parent B), B (parent A), A (root), the passes add A, then B, then C.
                    var addedNodeIds = new HashSet<Guid>();
                    while (importedRows.Count > 0)
                    {
                        worker.CheckCancellationPending();
                        int i;
                        for (i = 0; i < importedRows.Count; i++)
                        {
                            var parentId = importedRows[i]["ParentId"];
                            if (parentId.IsInvisible() || addedNodeIds.Contains(parentId.ToGuid()))
                            {
                                break;
                            }
                        }
                        // When no remaining row qualifies, the first one is logged and made a root
                        // by clearing its ParentId. This ends both cycles and links to parents
                        // that are absent.
                        if (i >= importedRows.Count) // cyclic dependents
                        {
                            i = 0;
                            var msg = $"EDocNode {importedRows[0]["Name"]}({importedRows[0]["NodeId"].ToSymbolString()}): " +
                                      $"Parent {importedRows[0]["ParentId"].ToSymbolString()} doesn't exist (legacy). Setting root as parent.";
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.File, msg);
                            importedRows[0]["ParentId"] = DBNull.Value;
                        }

                        var importedRow = importedRows[i];

                        if (importedRow["ParentId"].IsVisible())
                        {
                            // The parent's old id is replaced by the new id recorded for it under
                            // ParentId.
                            importedRow["ParentId"] =
                                columnValueMapping.Map("ParentId", importedRow["ParentId"].ToGuid());
                        }

                        var nodeId = importedRow["NodeId"].ToGuid();
                        GenerateNewGuid(importedRow);
                        // The new id is also recorded under ParentId, the key that children look
                        // up in the step above.
                        columnValueMapping.Add("ParentId", nodeId, importedRow["NodeId"].ToGuid());
                        // Every node is assigned to the mandator being imported.
                        importedRow["MandatorId"] = importExportMandatorId;
                        try
                        {
                            destTable.Rows.Add(importedRow);
                        }
                        catch (Exception ex)
                        {
                            ex.AddData("table", destTable);
                            ex.AddData("new node", importedRow);
                            ex.AddData("old NodeId", nodeId);
                            throw;
                        }

                        // addedNodeIds holds old ids, matching the old ParentId values of the rows
                        // still waiting.
                        addedNodeIds.Add(nodeId);
                        importedRows.RemoveAt(i);
                    }
                }

                worker.CheckCancellationPending();
                // All nodes are written in a single save after the loop.
                destTable.Save();

                eventHandler(null, new ProgressChangedEventArgs(100, "EDocNode"));
            }
            catch (Exception ex)
            {
                // Any failure is logged for the user and rethrown as InvalidDataException tagged
                // with the table name.
                var msg = string.Format(Strings.RowImportErrors, "EDocNode");
                Utilities.LogUserError(msg);
                var exx = new InvalidDataException(msg, ex);
                exx.AddData("tableName", "EDocNode");
                throw exx;
            }
        }
        
        /// <summary>
        /// Copies one source table into the target DataTable of the same name and saves it through
        /// that table's adapter. whereColumnName limits the source rows, joinTable adds a join,
        /// filter can skip a row, and addAction runs before (post false) or after (post true) each
        /// add. The handler gets 0 first, then a row counter, then 100.
        /// </summary>
        private static void AddImportedRows(
            string tableName, DbConnection sourceConn, DbConnection destConn,
            DataSet dataSet, ICancelableWorker worker,
            ProgressChangedEventHandler eventHandler = null,
            string whereColumnName = null, object whereColumnValue = null,
            Func<DbDataReader, DataTable, bool> filter = null,
            Action<DbDataReader> addAction = null, bool post = true, string joinTable = null)
        {
            worker.CheckCancellationPending();
            Assertions.CheckObject(nameof(dataSet), dataSet);

            if (eventHandler != null)
            {
                eventHandler(null, new ProgressChangedEventArgs(0, tableName));
            }

            try
            {
                string sql;
                if (joinTable != null)
                {
                    // With a join, the WHERE column is left unquoted so a qualified name like
                    // AccountTransaction.AccountId works; without a join it is quoted. The value
                    // is written into the SQL text by DbConnections.GetSQLOfValue.
                    sql = $"SELECT {tableName}.* FROM \"{tableName}\" {joinTable}";
                    if (whereColumnName != null)
                    {
                        sql += $" WHERE {whereColumnName} = {DbConnections.GetSQLOfValue(sourceConn, whereColumnValue)}";
                    }
                }
                else
                {
                    sql = "SELECT * FROM \"" + tableName + "\"";
                    if (whereColumnName != null)
                    {
                        sql += $" WHERE \"{whereColumnName}\" = {DbConnections.GetSQLOfValue(sourceConn, whereColumnValue)}";
                    }
                }

                var selectCommand = sourceConn.CreateCommand();
                selectCommand.CommandText = sql;

                DataTable dataTable;
                // The target table is created once per dataset from the target schema. Existing
                // target rows are loaded only when a filter is given, so filters can look at them.
                if (!dataSet.Tables.Contains(tableName))
                {
                    var selectStar = "SELECT * FROM \"" + tableName + "\"";
                    var adapter = CreateAdapter(destConn, selectStar, true);
                    adapter.FillSchema(dataSet, SchemaType.Source, tableName);
                    if (filter != null)
                    {
                        adapter.Fill(dataSet, tableName);
                    }
                    dataTable = dataSet.Tables[tableName];
                    // On SQL Server, read-only auto-increment columns are made writable so
                    // imported or temporary keys can be written into them.
                    if (UserContext.Instance.UsedDatabase == UsedDatabase.SqlServer)
                    {
                        foreach (DataColumn column in dataTable.Columns)
                        {
                            if (column.AutoIncrement && column.ReadOnly)
                            {
                                column.ReadOnly = false;
                            }
                        }
                    }
                    dataTable.ExtendedProperties.Add("Adapter", adapter);
                }
                else
                {
                    dataTable = dataSet.Tables[tableName];
                }

                // Column 0 is taken as the key. An auto-increment key is replaced by the
                // database-generated one, and a Guid key by a new Guid.
                var hasAutoIncPK = dataTable.Columns[0].AutoIncrement;
                bool colIsPkGuid;
                // Column 0 of EDocDocumentFile is not treated as a Guid key: it keeps its value,
                // passed through the mapping like any other column.
                if (tableName == "EDocDocumentFile")
                {
                    colIsPkGuid = false;
                }
                else
                {
                    colIsPkGuid = ColumnIsGuid(dataTable.Columns[0]);
                }

                using (var dataReader = selectCommand.ExecuteReader())
                {
                    bool existMandatorIdInReader;
                    try
                    {
                        // A GetOrdinal that throws IndexOutOfRangeException is taken to mean the
                        // reader has no MandatorId.
                        existMandatorIdInReader = dataReader.GetOrdinal("MandatorId") != -1;
                    }
                    catch (IndexOutOfRangeException)
                    {
                        existMandatorIdInReader = false;
                    }
                    var existMandatorIdInTable = dataTable.Columns.Contains("MandatorId");

                    // MandatorId is set from importExportMandatorId only when the target has that
                    // column and the source does not.
                    var fillMandatorId = !existMandatorIdInReader && existMandatorIdInTable;

                    var importedRowCount = 0;
                    var updateProgress = DateTime.Now;
                    while (dataReader.Read())
                    {
                        importedRowCount++;
                        // Status with the row counter, at most once a second and always at 0
                        // percent.
                        if (eventHandler != null && DateTime.Now >= updateProgress)
                        {
                            eventHandler(null, new ProgressChangedEventArgs(0, string.Format(Strings.LineNr, importedRowCount) + ", " + tableName));
                            updateProgress = DateTime.Now + new TimeSpan(0, 0, 1);
                        }

                        worker.CheckCancellationPending();

                        // A filtered row is skipped before any row or key is created, so it leaves
                        // no mapping behind.
                        if (filter != null && !filter(dataReader, dataTable))
                        {
                            continue;
                        }

                        // For a kind of file based transactions, add or action has to be before the modification; so for example,
                        // if a picture was added to a transaction the insert has to be finished before an update can modify the row.
                        if (addAction != null && !post)
                        {
                            addAction(dataReader);
                        }

                        var row = dataTable.NewRow();
                        ImportRowValues(dataReader, row, colIsPkGuid);
                        if (colIsPkGuid)
                        {
                            GenerateNewGuid(row);
                        }

                        if (fillMandatorId)
                        {
                            row["MandatorId"] = importExportMandatorId;
                        }

                        var oldTempPK = -1;
                        if (hasAutoIncPK)
                        {
                            oldTempPK = Convert.ToInt32(row[0]);
                            // The temporary key is minus the row count before the add, for example
                            // -3 with 3 rows present, so it stays off the positive keys already in
                            // the table until the database assigns the real one.
                            row[0] = -dataTable.Rows.Count;
                        }

                        try
                        {
                            dataTable.Rows.Add(row);
                        }
                        catch (Exception ex)
                        {
                            ex.AddData("table", dataTable);
                            ex.AddData("row", row);
                            ex.AddData("row[0]", row[0]);
                            throw;
                        }

                        if (hasAutoIncPK)
                        {
                            // The row is saved at once so the generated key can be read back. The
                            // source value is then mapped to the new key.
                            dataTable.Save();

                            var newPk = Convert.ToInt32(DalDBManager.GetGeneratedRowId(destConn));
                            columnValueMapping.Add(dataTable.Columns[0].ColumnName, oldTempPK, newPk);
                            row[0] = newPk; // update the row, so post or addAction get the correct transaction
                            dataTable.AcceptChanges(); // to prevent saving the row another time
                        }

                        // for a kind of file based transactions, add or action has to be before the modification; so for example,
                        // if a picture was added to a transaction the insert has to be finished before an update can modify the row (see above)
                        if (addAction != null && post)
                        {
                            if (UserContext.Instance.UsedDatabase == UsedDatabase.SqlServer)
                            {
                                dataTable.Save(); // save is required before adding images
                            }
                            addAction(dataReader);
                        }
                    }
                }

                // Writes all added rows that were not saved one by one.
                dataTable.Save();

                if (eventHandler != null)
                {
                    eventHandler(null, new ProgressChangedEventArgs(100, tableName));
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged for the user and rethrown as InvalidDataException tagged
                // with the table name.
                var msg = string.Format(Strings.RowImportErrors, tableName);
                Utilities.LogUserError(msg);
                var exx = new InvalidDataException(msg, ex);
                exx.AddData("tableName", tableName);
                throw exx;
            }
        }

        private static void CorrectGuidsInSettingsTable(DbConnection userDataConn, ICancelableWorker worker)
        {
            // A null worker skips the cancellation check.
            if (worker != null)
            {
                worker.CheckCancellationPending();
            }

            // In section IxsaTro, the keys LastAccountUsed and DefaultAccountId hold an account id
            // as text. A value of 36 characters is parsed and replaced by its mapped AccountId
            // when the mapping gives a different one.
            using (var adapter = CreateAdapter(userDataConn,
                                                "SELECT * FROM Settings where Section='IxsaTro' and (Key='LastAccountUsed' or Key='DefaultAccountId')",
                                                true))
            using (var dataTable = new DataTable())
            {
                adapter.Fill(dataTable);
                foreach (DataRow row in dataTable.Rows)
                {
                    var value = Convert.ToString(row["Value"]);
                    try
                    {
                        var valueGuid = (value != null && value.Length == 36)
                                            ? value.ToGuid()
                                            : (Guid?)null;
                        if (valueGuid != null)
                        {
                            var newRowId = columnValueMapping.Map("AccountId", valueGuid);
                            if (newRowId != null && !newRowId.Equals(valueGuid))
                            {
                                row["Value"] = newRowId.ToString();
                            }
                        }
                    }
                    catch (FormatException fex)
                    {
                        // A 36-character value that is not a Guid is logged at debug level and
                        // left unchanged.
                        Utilities.LogDebug(
                            "Settings with a CCPayment-Value which looks like a Guid but could not be parsed. Value:" + value,
                            Exceptions.ToText(fex, true));
                    }
                }
                // Changes go back through the adapter, whose select command runs in the shared
                // transaction.
                adapter.Update(dataTable);
            }

            // In EBankingLinks, the key itself is the id and is rewritten through the LinkId
            // mapping in the same way.
            using (var adapter = CreateAdapter(userDataConn,
                                                "SELECT * FROM Settings where Section='EBankingLinks'", true))
            using (var dataTable = new DataTable())
            {
                adapter.Fill(dataTable);
                foreach (DataRow row in dataTable.Rows)
                {
                    var key = Convert.ToString(row["Key"]);
                    try
                    {
                        var linkId =
                            (key != null && key.Length == 36)
                                ? key.ToGuid()
                                : (Guid?)null;
                        if (linkId != null)
                        {
                            var newId = columnValueMapping.Map("LinkId", linkId);
                            if (newId != null && !newId.Equals(linkId))
                            {
                                row["Key"] = newId.ToString();
                            }
                        }
                    }
                    catch (FormatException fex)
                    {
                        Utilities.LogDebug(
                            "Settings with a finance-key which looks like a Guid but could not be parsed. Value:" + key,
                            Exceptions.ToText(fex, true));
                    }
                }
                adapter.Update(dataTable);
            }
        }
        
        private static string BuildAccountDescription(DataRow account)
        {
            // Number alone, or Number (Description) when the description IsVisible and differs
            // from it; for example ' 123 ' and 'Savings' give '123 (Savings)'.
            var numberText = Convert.ToString(account["Number"]).Trim();
            var descriptionText = Convert.ToString(account["Description"]).Trim();
            var accountDescr = numberText;
            if (descriptionText.IsVisible() && descriptionText != numberText)
            {
                accountDescr += " (" + descriptionText + ")";
            }
            return accountDescr;
        }

        private static bool ColumnIsGuid(DataColumn column)
        {
            // On SQLite a Guid column is recognised by its shape: a string of maximum length 36
            // whose name ends with Id in any case and has a letter before Id. AccountId qualifies,
            // Col2Id does not. Other providers need the Guid data type.
            if (UserContext.Instance.UsedDatabase == UsedDatabase.SQLite)
            {
                return column.DataType == typeof(string)
                    && column.MaxLength == 36
                    && column.ColumnName.EndsWith("Id",StringComparison.CurrentCultureIgnoreCase)
                    && char.IsLetter(column.ColumnName.Char(column.ColumnName.Length-3));
            }
            return column.DataType == typeof (Guid);
        }

        /// <summary>
        /// Writes the table's pending changes through the adapter stored under Adapter in
        /// ExtendedProperties; a table without one fails the assertion. Errors get the adapter and
        /// table attached and are rethrown.
        /// </summary>
        private static void Save(this DataTable table)
        {
            var adapter = (DbDataAdapter) table.ExtendedProperties["Adapter"];
            Assertions.CheckObject(nameof(adapter), adapter);
            try
            {
                adapter.Update(table);
            }
            catch (Exception ex)
            {
                ex.AddData("adapter", adapter);
                ex.AddData("table", table);
                throw;
            }
        }

        /// <summary>
        /// Unloads the given tables for releasing memory
        /// </summary>
        /// <param name="tableNames"></param>
        public static void UnloadTables(this DataSet dataSet, params string[] tableNames)
        {
            // Names not in the dataset are skipped. Each present table has its stored adapter
            // disposed and is removed and disposed, and a forced collection follows.
            Assertions.CheckObject(nameof(dataSet), dataSet);

            foreach (var tableName in tableNames)
            {
                if (dataSet.Tables.Contains(tableName))
                {
                    var table = dataSet.Tables[tableName];
                    if (table.ExtendedProperties.ContainsKey("Adapter"))
                    {
                        ((DbDataAdapter) table.ExtendedProperties["Adapter"]).Dispose();
                    }
                    dataSet.Tables.Remove(tableName);
                    table.Dispose();
                }
            }
            GC.Collect();
        }

        /// <summary>
        /// Reads a whole source table into a new table named newTableName through a table mapping.
        /// The adapter is used only for the schema and then disposed, so the result has no stored
        /// adapter and cannot be written with Save.
        /// </summary>
        private static DataTable ImportTable(
            string tableName, DbConnection sourceConn, DataSet dataSet, ICancelableWorker worker, string newTableName)
        {
            worker.CheckCancellationPending();

            try
            {
                var sourceCmd = sourceConn.CreateCommand();
                sourceCmd.CommandText = "SELECT * FROM \"" + tableName + "\"";

                var dataAdapter = CreateAdapter(sourceConn, sourceCmd.CommandText);
                dataAdapter.TableMappings.Add(tableName, newTableName);
                dataAdapter.FillSchema(dataSet, SchemaType.Mapped, tableName);
                var destTable = dataSet.Tables[newTableName];
                // True when column 0 alone is the primary key; then ImportRowValues keeps its
                // value as read instead of mapping it.
                var colIsPkInt = destTable.PrimaryKey.Length == 1 && destTable.PrimaryKey[0] == destTable.Columns[0];

                using (var reader = sourceCmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        worker.CheckCancellationPending();

                        var row = destTable.NewRow();
                        ImportRowValues(reader, row, colIsPkInt);
                        destTable.Rows.Add(row);
                    }
                }

                dataAdapter.Dispose();
                return destTable;
            }
            catch (Exception ex)
            {
                var msg = string.Format(Strings.RowImportErrors, tableName);
                Utilities.LogUserError(msg);
                var exx = new InvalidDataException(msg, ex);
                exx.AddData("tableName", tableName);
                exx.AddData("newTableName", newTableName);
                throw exx;
            }
        }

        /// <summary>
        /// Copies reader fields into the row by name, so the row needs a column for each field.
        /// Guid, Int32 and Int64 values are passed through the mapping keyed by the field name, so
        /// an id column is rewritten when it has the same name as the key column it refers to.
        /// Column 0 skips this when it is the key.
        /// </summary>
        private static void ImportRowValues(DbDataReader reader, DataRow row, bool col0IsPrimaryKey)
        {
            for (var i = 0; i < reader.FieldCount; i++)
            {
                var columnName = reader.GetName(i);
                var value = reader[i].NullToDBNull();
                if (i > 0 || !col0IsPrimaryKey)
                {
                    if (value is Guid || value is Int32 || value is Int64) // Map GUIDs and Int32s
                    {
                        value = columnValueMapping.Map(columnName, value);
                    }
                }
                row[columnName] = value;
            }
        }

        public static string GetVistaDbPathName(KindOfDB kindOfDb)
        {
            string basePath;
            // Mandator files sit in a folder named from CurrentMandatorNumber in three digits, so
            // 7 gives Mand007. Welletro and BaseDb use BaseDataPath, and every other kind uses
            // UserDataPath.
            if (kindOfDb == KindOfDB.MandatorDb)
            {
                basePath = Path.Combine(UserContext.Instance.UserDataPath,
                    $"Mand{CurrentMandatorNumber:000}");
            }
            else if (kindOfDb == KindOfDB.PmWelletroDb || kindOfDb == KindOfDB.BaseDb)
            {
                basePath = UserContext.Instance.BaseDataPath;
            }
            else
            {
                basePath = UserContext.Instance.UserDataPath;
            }
            return Path.Combine(basePath, GetVistaDbFileName(kindOfDb));
        }

        public static string GetVistaDbFileName(KindOfDB kindOfDb)
        {
            // The file name is the declared name of the kind, for example PmMandator.vdb4.
            return GetFileBaseName(kindOfDb) + ".vdb4";
        }

        /// <summary>
        /// The declared name of a kind (KindOfDB also carries other spellings of the same value, and ToString may
        /// return any of them): PmUserData, PmWelletro, PmMandator, PmConfiguration, as the files are named.
        /// </summary>
        private static string GetFileBaseName(KindOfDB kindOfDb)
        {
            return typeof(KindOfDB).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)
                .First(field => Equals(field.GetValue(null), kindOfDb)).Name;
        }

        public static string GetVistaDbConnectionString(string pathName, string password)
        {
            // The password is put in double quotes and the file is opened in exclusive read-write
            // mode.
            return $"Data Source={pathName};Password=\"{password}\";Open Mode=EXCLUSIVEREADWRITE";
        }

        public static string GetSqLitePathName(KindOfDB kindOfDb)
        {
            string basePath;
            // Same layout as GetVistaDbPathName, except that BaseDb falls under UserDataPath here.
            if (kindOfDb == KindOfDB.MandatorDb)
            {
                basePath = Path.Combine(UserContext.Instance.UserDataPath,
                    $"Mand{CurrentMandatorNumber:000}");
            }
            else if (kindOfDb == KindOfDB.PmWelletroDb)
            {
                basePath = UserContext.Instance.BaseDataPath;
            }
            else
            {
                basePath = UserContext.Instance.UserDataPath;
            }

            return Path.Combine(basePath, GetSqLiteFileName(kindOfDb));
        }

        public static string GetSqLiteFileName(KindOfDB kindOfDb)
        {
            var fileName = GetFileBaseName(kindOfDb) + ".sqlite";
            // During CompleteMigration the user-data and welletro files get a .migrate suffix, for
            // example PmUserData.sqlite.migrate, which the migration renames to the final name at
            // its end.
            if (CurrentMode == Mode.CompleteMigration)
            {
                if (kindOfDb == KindOfDB.PmUserDataDb || kindOfDb == KindOfDB.PmWelletroDb)
                {
                    fileName += ".migrate";
                }
            }
            return fileName;
        }

        public static string GetSqLiteConnectionString(KindOfDB kindOfDb)
        {
            // The connection uses whatever FileBasedDBPassword holds at the moment of the call.
            var pathName = GetSqLitePathName(kindOfDb);
            return SQLiteFunctions.BuildConnectionString(DbOpenMode.File, pathName,
                                                            FileBasedDBPassword, false, true);
        }

        public static DbConnection OpenConnection(UsedDatabase dbType, KindOfDB kindOfDb)
        {
            switch (dbType)
            {
                case UsedDatabase.VistaDB:
                    {
                        var pathName = GetVistaDbPathName(kindOfDb);
                        VistaDBConnection connection = null;
                        var passwordProtected = false;
                        try
                        {
                            // The file is opened with the current FileBasedDBPassword. On VistaDB
                            // error code 117 the open is retried with an empty password, and any
                            // other VistaDB error is rethrown.
                            connection = new VistaDBConnection(GetVistaDbConnectionString(pathName, FileBasedDBPassword));
                            connection.Open();
                        }
                        catch (VistaDBException vex)
                        {
                            if (vex.ErrorCode == 117)
                            {
                                passwordProtected = true;
                            }
                            else
                            {
                                throw;
                            }
                        }
                        if (passwordProtected)
                        {
                            connection = new VistaDBConnection(GetVistaDbConnectionString(pathName, ""));
                            connection.Open();
                        }
                        return connection;
                    }
                case UsedDatabase.SqlServer:
                    {
                        // A mandator uses MandConnectionString when it is set; every other kind
                        // gets a connection string built for that kind.
                        var connectionString = (kindOfDb == KindOfDB.MandatorDb && MandConnectionString != null)
                                                   ? MandConnectionString
                                                   : SqlServerFunctions.BuildConnectionString(kindOfDb);
                        var connection = new SqlConnection(connectionString);
                        connection.Open();
                        return connection;
                    }
                case UsedDatabase.SQLite:
                    {
                        var connection = new SQLiteConnection(GetSqLiteConnectionString(kindOfDb));
                        connection.Open();
                        return connection;
                    }
                default:
                    // A provider value outside the three handled ones throws.
                    throw new InvalidEnumValueException("usedDatabase", dbType);
            }
        }

        public static DbDataAdapter CreateAdapter(DbConnection connection, string selectCommandText,
                                                    bool attachTransaction = false)
        {
            DbDataAdapter adapter;

            if (connection is VistaDBConnection)
            {
                var dataAdapter = new VistaDBDataAdapter(selectCommandText, (VistaDBConnection)connection);
                // The command builder is created only for its effect on the adapter. Once
                // attached, it supplies the insert, update and delete commands that Update needs.
                new VistaDBCommandBuilder(dataAdapter);
                dataAdapter.RowUpdated += vistaDBAdapter_RowUpdated;
                adapter = dataAdapter;
            }
            else if (connection is SqlConnection)
            {
                var dataAdapter = new SqlDataAdapter(selectCommandText, (SqlConnection)connection);
                new SqlCommandBuilder(dataAdapter);
                dataAdapter.RowUpdated += sqlServerAdapter_RowUpdated;
                adapter = dataAdapter;
            }
            else if (connection is SQLiteConnection)
            {
                var dataAdapter = new SQLiteDataAdapter(selectCommandText, (SQLiteConnection)connection);
                new SQLiteCommandBuilder(dataAdapter);
                dataAdapter.RowUpdated += sqliteAdapter_RowUpdated;
                adapter = dataAdapter;
            }
            else
            {
                throw new InvalidDataTypeException("connection", connection);
            }

            // Every adapter logs fill errors.
            adapter.FillError += adapter_FillError;
            if (attachTransaction)
            {
                // Only the select command gets the shared transaction, and it is read when the
                // adapter is created, so the transaction has to be set first.
                adapter.SelectCommand.Transaction = DalDBManager.ActiveTransaction;
            }

            return adapter;
        }

        private static void vistaDBAdapter_RowUpdated(object sender, VistaDBRowUpdatedEventArgs e)
        {
            // Logs a failed row with its text. Status is left as it is, so the adapter's own error
            // handling goes on.
            if (e.Status == UpdateStatus.ErrorsOccurred)
            {
                Utilities.LogUserError("Adapter row update error");
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File,
                                                    "Adapter row update error", e.Row.ToText());
            }
        }

        private static void sqlServerAdapter_RowUpdated(object sender, SqlRowUpdatedEventArgs e)
        {
            if (e.Status == UpdateStatus.ErrorsOccurred)
            {
                Utilities.LogUserError("Adapter row update error");
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File,
                                                    "Adapter row update error", e.Row.ToText());
            }
        }

        private static void sqliteAdapter_RowUpdated(object sender, RowUpdatedEventArgs e)
        {
            if (e.Status == UpdateStatus.ErrorsOccurred)
            {
                Utilities.LogUserError("Adapter row update error");
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File,
                                                    "Adapter row update error", e.Row.ToText());
            }
        }

        private static void adapter_FillError(object sender, FillErrorEventArgs e)
        {
            // Logs the errors; Continue is not set, so the fill error is not suppressed here.
            Utilities.LogUserError("Adapter fill error");
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File,
                                                    "Adapter fill error", e.Errors);
        }

        public static int GetVersion(UsedDatabase dbType, KindOfDB kindOfDb)
        {
            using (var conn = OpenConnection(dbType, kindOfDb))
            {
                var cmd = conn.CreateCommand();
                if (dbType == UsedDatabase.SqlServer)
                {
                    cmd.Transaction = DalDBManager.ActiveTransaction;
                }
                // Returns the highest number in the Version table. On SQL Server the command joins
                // the shared transaction.
                cmd.CommandText = "SELECT MAX(Version) FROM Version";
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        public static void UpdateVersion(UsedDatabase dbType, KindOfDB kindOfDb, int version)
        {
            using (var conn = OpenConnection(dbType, kindOfDb))
            {
                UpdateVersion(conn, version);
            }
        }

        private static void UpdateVersion(DbConnection conn, int version)
        {
            // Appends a Version row with a new id, the given number and the current time. Older
            // rows are kept, so GetVersion returns the maximum of all of them.
            var cmd = CreateAdapter(conn, @"SELECT * FROM Version", true);
            var dataSet = new DataSet("VersionSet");
            cmd.Fill(dataSet, "Version");
            var dataTable = dataSet.Tables["Version"];
            var newRow = dataTable.NewRow();
            newRow["VersionId"] = Guid.NewGuid();
            newRow["Version"] = version;
            newRow["MigrationDate"] = DateTime.Now;
            dataTable.Rows.Add(newRow);
            cmd.Update(dataSet, "Version");
        }
    }
}
