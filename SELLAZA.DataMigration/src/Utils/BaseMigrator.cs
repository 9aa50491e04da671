/*
 * Migrates each mandator's data from a source database into a freshly created SQLite file while a
 * progress dialog is shown. MigrateAll loads every mandator read-only from user data and passes
 * them to MigrateSpecificMandators, which calls MigrateMandator for each one. MigrateMandator
 * builds the source path from the settings and, only if that path exists, calls
 * MigrateFromAccessDb, which by default delegates to the subclass's FillSqliteDatabase. Subclasses
 * supply the dialog message and the table script. CreateSqliteDatabase replaces any existing
 * target file, runs that script on it and returns the connection string.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalUserData;
using SELLAZA.DataMigration.Forms;
using SELLAZA.DataMigration.Utils.Mapper;

namespace SELLAZA.DataMigration.Utils
{
    public abstract class BaseMigrator
    {
        protected readonly MigrationSettings migrationSettings;
        protected readonly IMapper mapper;

        protected abstract string MigrationMessage { get; }
        protected abstract string sqliteCommandScript { get; }

        public BaseMigrator(MigrationSettings migrationSettings, IMapper mapper)
        {
            if (migrationSettings == null)
            {
                throw new Exception("migrationSettings cannot be empty");
            }
            if (mapper == null)
            {
                throw new Exception("Mapper cannot be null");
            }
            this.migrationSettings = migrationSettings;
            this.mapper = mapper;
        }

        public bool MigrateAll()
        {
            // The log label is "Finance" only for FinanceMigrator; every other subclass is logged
            // as "Contacts".
            var type = this is FinanceMigrator
                ? "Finance"
                : "Contacts";

            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Status, LogManager.LogType.Application, $"{type} Migration starting.");

            var allMandators = new MandatorCollection(kindOfDB: KindOfDB.UserData, dbOpenMode: DbOpenMode.ReadOnly);
            allMandators.LoadAll();
            var isSuccess = MigrateSpecificMandators(allMandators.ToArray());

            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Status, LogManager.LogType.Application, $"{type} Migration is finished.");
            return isSuccess;
        }

        public bool MigrateSpecificMandators(Mandator[] mandators)
        {
            var isSuccess = true;

            var loading = new LoadingDialog(MigrationMessage);
            // The per-mandator step below runs only when there are several mandators, so a single
            // mandator shows the bar at half before its work starts.
            if (mandators.Length == 1)
            {
                loading.Value = 50;
            }
            loading.Start();

            foreach (var mandator in mandators)
            {
                try
                {
                    loading.Message = $"Migrating Mandator: {mandator.Name}...";
                    if (mandators.Length > 1)
                    {
                        // The step uses integer division. With 3 mandators each step adds 33, so
                        // the bar reaches 99 until the completion step sets it to 100. With more
                        // than 100 mandators the step is 0.
                        var progress = loading.Value + 100 / mandators.Length;
                        loading.Value = progress > 100 ? 100 : progress;
                    }
                    MigrateMandator(mandator);
                }
                catch (Exception e)
                {
                    isSuccess = false;
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Status, LogManager.LogType.Application, e.ToString());

                    // The dialog is held full for three seconds and closed before rethrowing. The
                    // remaining mandators are not migrated, and the exception reaches the caller.
                    loading.Value = 100;
                    Thread.Sleep(3000);
                    loading.CloseProgressDialog();
                    throw;
                }
            }
            loading.Message = "Completed.";
            loading.Value = 100;
            Thread.Sleep(3000);
            loading.CloseProgressDialog();

            return isSuccess;
        }

        private void MigrateMandator(Mandator mandator)
        {
            // Numbers are padded to three digits, so 7 becomes "007". MandatorDbFile is a format
            // string taking the working directory as {0} and this number as {1}.
            var mandatorNumber = mandator.Number.Value.ToString().PadLeft(3, '0');
            var accessPathMandator = string.Format(this.migrationSettings.MandatorDbFile, this.migrationSettings.WorkingDirectory, mandatorNumber);

            // A mandator with no source file or directory is skipped without error.
            if (File.Exists(accessPathMandator) || Directory.Exists(accessPathMandator))
            {
                MigrateFromAccessDb(accessPathMandator, mandator);
            }
        }

        protected string CreateSqliteName(string sqliteDatabaseName)
        {
            // For example, "abc" becomes "abc.sqlite" inside SqliteDirectory.
            return Path.Combine(migrationSettings.SqliteDirectory, string.Format("{0}{1}", sqliteDatabaseName, ".sqlite"));
        }

        /// <summary>
        /// Creates SQLite database
        /// </summary>
        protected string CreateSqliteDatabase(string datbaseName)
        {
            // Only the file name of the given path is kept, so the target always lands in
            // SqliteDirectory.
            string sqliteDatabaseName = CreateSqliteName(Path.GetFileName(datbaseName));
            string mandatorConnectionString = string.Format("Data Source={0}", sqliteDatabaseName);
            CreateSQliteDbIfNotExist(sqliteDatabaseName, mandatorConnectionString);
            return mandatorConnectionString;
        }

        protected void CreateSQliteDbIfNotExist(string targetMandatorDb, string currentMandatorConnectionString)
        {
            // Despite the caller's name, an existing file is deleted and replaced, so the tables
            // are always created in an empty database.
            DeleteExistingAndCreateNewSqliteDb(targetMandatorDb);
            // create tables
            CreateSQliteTables(currentMandatorConnectionString);
        }

        protected void DeleteExistingAndCreateNewSqliteDb(string targetMandatorDb)
        {
            if (!Directory.Exists(migrationSettings.SqliteDirectory))
            {
                Directory.CreateDirectory(migrationSettings.SqliteDirectory);
            }
            if (File.Exists(targetMandatorDb))
            {
                try
                {
                    // A failed delete is swallowed. File.Create below then truncates the file, or
                    // throws if it is still locked.
                    File.Delete(targetMandatorDb);
                }
                catch
                {
                    // ignore this 
                }
            }
            // Closing the returned stream releases the file handle so SQLite can open the file.
            File.Create(targetMandatorDb).Close();
        }

        /// <summary>
        /// Creates the tables of the SQLite database from the migrator's command script
        /// </summary>
        protected void CreateSQliteTables(string currentMandatorConnectionString)
        {
            string commandScript = sqliteCommandScript;
            using (var connection = new SQLiteConnection(currentMandatorConnectionString))
            using (var sqliteCommand = connection.CreateCommand())
            {
                connection.Open();
                sqliteCommand.CommandText = commandScript;
                // The whole subclass script runs as one command against the new file.
                sqliteCommand.ExecuteNonQuery();
                connection.Close();
            }
        }

        protected abstract void FillSqliteDatabase(string accessPathMandator, Mandator mandator);

        /// <summary>
        /// This is an overridable hook, so a subclass can add work around the filling step.
        /// </summary>
        protected virtual void MigrateFromAccessDb(string accessPathMandator, Mandator mandator)
        {
            FillSqliteDatabase(accessPathMandator, mandator);
        }
    }
}
