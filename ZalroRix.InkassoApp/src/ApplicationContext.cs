/*
 * Holds process-wide settings as a single instance created through Initialize, which ignores every
 * call after the first. The private constructor checks the two paths, sets the UI culture on the
 * calling thread and adds an XML file log under a Support folder in the root data path. It then
 * points the database layer's default SQLite path into the data path and registers the mapping
 * profile and service module. PrepareDatabase must run after Initialize, because it resolves the
 * migration manager from the container that the constructor fills.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using ZalroRix.InkassoDatabase;
using static ZalroRix.Shared.Core.Constants;
using ZalroRix.Shared.Core.Extensions;
using ZalroRix.Shared.Core.Log;
using ZalroRix.InkassoDatabase.Interfaces;

namespace ZalroRix.InkassoApp
{
    public class ApplicationContext
    {
        private const string SQLiteDatabaseName = "Inkasso.sqlite";

        public static void Initialize(
            UserLanguage language,
            string rootDataPath,
            string dataPath,
            string callingApplicationName,
            string mandatorName)
        {
            // Only the first call builds the context, so later calls with other arguments leave
            // the first values in place.
            if (Current == null)
            {
                Current = new ApplicationContext(language, rootDataPath, dataPath, callingApplicationName, mandatorName);
            }
        }


        /// <summary>
        /// Gets the current application context instance.
        /// </summary>
        public static ApplicationContext Current { get; private set; }

        public UserLanguage Language { get; set; }

        public string DataPath { get; set; }

        public string RootDataPath { get; set; }

        public string DatabaseFullPath { get; set; }

        public string CallingApplicationName { get; set; }
        public string MandatorName { get; set; }
        /// <summary>
        /// Awaits the registered migration manager. On failure it shows a localized message box
        /// naming the database path and writes an error to the file log, then returns false so the
        /// caller can stop startup.
        /// </summary>
        public async Task<bool> PrepareDatabase()
        {
            var migrateResult = await IoCContainer.Resolve<IDatabaseMigrationManager>().MigrateAsync();
            if (migrateResult == false)
            {
                MessageBox.Show(string.Format(InkassoApp.Properties.Resources.DBMigrationFailed, DatabaseContext.DefaultSqliteDatabase));
                LogManager.Instance.WriteLogMsg(
                    LogManager.LogLevel.Error,
                    LogManager.LogType.File,
                    $"Could not create or migrated {DatabaseContext.DefaultSqliteDatabase}");
                return false;
            }

            return true;
        }

        private ApplicationContext(
            UserLanguage language,
            string rootDataPath,
            string dataPath,
            string callingApplicationName,
            string mandatorName)
        {
            // Empty or whitespace-only paths count as missing and throw ArgumentNullException,
            // just as null does.
            if (string.IsNullOrWhiteSpace(rootDataPath))
            {
                throw new ArgumentNullException(nameof(rootDataPath));
            }

            if (string.IsNullOrWhiteSpace(dataPath))
            {
                throw new ArgumentNullException(nameof(dataPath));
            }

            // Null names become empty strings, so text built from them, such as the main window
            // title, still formats.
            CallingApplicationName = callingApplicationName ?? string.Empty;
            MandatorName = mandatorName ?? string.Empty;

            Language = language;
            // Runs on the calling thread, so localized resources read later on that thread use the
            // chosen language.
            Language.SetCurrentThreadUICulture();

            RootDataPath = rootDataPath;

            // Must come after RootDataPath is set, because InitializeLog builds the log folder
            // from it, and before the info messages at the end so they reach the new sink.
            InitializeLog();

            DataPath = dataPath;
            // For example, a dataPath of C:\Data gives C:\Data\Inkasso.sqlite.
            DatabaseFullPath = Path.Combine(DataPath, SQLiteDatabaseName);

            // The database layer reads this static default, so it has to be set before any
            // migration or repository runs.
            DatabaseContext.DefaultSqliteDatabase  = DatabaseFullPath;

            ObjectMappingManager.RegisterMappingProfile(() => new ObjectMappingProfile());

            // Registers the module before PrepareDatabase resolves IDatabaseMigrationManager from
            // the container.
            IoCContainer.RegisterModule(() => new ServiceRegistrationModule());

            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info,LogManager.LogType.File,"RootDataPath " + RootDataPath);
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info,LogManager.LogType.File,"RootDataPath " + DataPath);
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info,LogManager.LogType.File, $"RootDataPath {Language}");
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info,LogManager.LogType.File,"RootDataPath " + DatabaseContext.DefaultSqliteDatabase);
        }

        /// <summary>
        /// Creates the Support folder, with no error if it already exists, turns on debug logging
        /// and adds the XML writer as a log sink.
        /// </summary>
        private void InitializeLog()
        {
            var logDataPath = Path.Combine(RootDataPath, @"Support");
            Directory.CreateDirectory(logDataPath);

            var xmlLogWriter = new XmlLogWriter(logDataPath);
            LogManager.Instance.LogDebug = true;
            LogManager.Instance.AddLogSink(xmlLogWriter.WriteLog);
        }
    }
}
