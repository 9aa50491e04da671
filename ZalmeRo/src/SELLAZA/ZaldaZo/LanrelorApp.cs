/*
 * Drives the external client and self-updater executables and keeps migration progress in step
 * with the status rows of the local migration database. One lazily created instance owns the
 * database broker and a cached contact-me status. LoadModel and CheckFGCurrentContactMeStatus read
 * status from the database, SetFGStatus writes it, and both paths raise FGStatusHandler.
 * ContactMe, MigrateMe and FinanceMigration check the updater, may export data and record status,
 * then start the client; when a client started by CreateFGProcess exits, status is read again so
 * its changes reach subscribers.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using SELLAZA.ZaldaZo.DB;
using SELLAZA.DataMigration.Entities.Mapper;
using SELLAZA.ZaldaZo.Utils;
using SELLAZA.DataMigration.Utils.Mapper;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace SELLAZA.ZaldaZo
{
    /// <summary>
    /// Statuses are compared with &lt;, &gt;= and &lt;=, so their numeric order defines progress: a
    /// contact-me value of 3 or more counts as contact done, and a migration value of 10 (contacts)
    /// or 22 (finance) or less still allows a new export.
    /// </summary>
    public class FGStatuses
    {
        public const int None = 0;
        public const int Virgin = 1;
        public const int GetFirstContact = 2; //user clicked on ContactMe for the firs time, to trigger FG app install
        public const int ContactMeDone = 3; //contact me done, no data collected
        public const int ContactsDataExported = 10;
        public const int ContactsMigrationDoneSuccess = 17;
        public const int ContactsMigrationCancelled = 18;

        public const int FinanceDataExported = 22;
        public const int FinanceMigrationDone = 29;
        public const int FinanceMigrationDoneSuccess = 31;
        public const int FinanceMigrationCancelled = 30;

        public int Other = -1;
    }

    /// <summary>
    /// Holds one status per status type; a field left at None (0) means SetFGStatus leaves that
    /// type unchanged.
    /// </summary>
    public class FGStatusArgs : EventArgs
    {
        public int  ContactMeStatus;
        public int ContactMigrationStatus;
        public int FinanceMigrationStatus;
    }

    /// <summary>
    /// Class to handle lanrelor processes
    /// </summary>
    public class LanrelorApp : IDisposable
    {
        /// <summary>
        /// Cached singleton created on first access to Instance; its constructor opens the
        /// migration database and creates it if needed.
        /// </summary>
        private static LanrelorApp util;
        /// <summary>
        /// Executable paths are joined by plain concatenation, so the folder path must end with a
        /// separator.
        /// </summary>
        string fgmApp = UserContext.Instance.ZaldaZoFolderPath + "ClientApp.exe";
        string fgmSelfupdater = UserContext.Instance.ZaldaZoFolderPath + "Selfupdater.exe";

        /// <summary>
        /// Last client process made by CreateFGProcess; used to detect a client that is still
        /// running and to close it.
        /// </summary>
        Process currentProcess;

        /// <summary>
        /// Copy of the contact-me status from the database; ContactMe, MigrateMe and
        /// FinanceMigration branch on it, and CheckFGCurrentContactMeStatus compares against it to
        /// detect changes.
        /// </summary>
        private int currentStatus = FGStatuses.Virgin;

        IntermediateDBBroker dbBroker;
        public IntermediateDBBroker DbBroker
        {
            get { return dbBroker; }
            set { dbBroker = value; }
        }

        public static LanrelorApp Instance
        {
            get {
                if (util == null)
                {
                    util = new LanrelorApp();
                }
                return util;
            }
        }

        /// <summary>
        /// Raised with the singleton as sender and an FGStatusArgs holding all three statuses.
        /// </summary>
        public event EventHandler FGStatusHandler;

        private LanrelorApp()
        {
            DbBroker = new IntermediateDBBroker();
        }

        /// <summary>
        /// Seeds the cached status from the database and pushes the full status set to subscribers,
        /// so a handler must already be attached to receive this first update.
        /// </summary>
        public void LoadModel()
        { 
            currentStatus = DbBroker.DbStatusBroker.GetCurrentContactMeStatusEnum();
            var fgStatusArgs = DbBroker.DbStatusBroker.GetFGStatusArgsObject();
            OnStatusUpdate(fgStatusArgs);
        }

        /// <summary>
        /// Writes each non-zero status to its own status type, then notifies. For example, {
        /// ContactMeStatus = 2 } writes only the contact-me row and leaves both migration rows
        /// untouched. A null argument does nothing.
        /// </summary>
        public void SetFGStatus(FGStatusArgs fg)
        {
            if (fg != null)
            {
                if (fg.ContactMeStatus != FGStatuses.None)
                {
                    DbBroker.DbStatusBroker.WriteFGStatus(fg.ContactMeStatus, DbStatusBroker.StatusType.ContactMe);
                }

                if (fg.ContactMigrationStatus != FGStatuses.None)
                {
                    DbBroker.DbStatusBroker.WriteFGStatus(fg.ContactMigrationStatus, DbStatusBroker.StatusType.ContactMigration);
                }

                if (fg.FinanceMigrationStatus != FGStatuses.None)
                {
                    DbBroker.DbStatusBroker.WriteFGStatus(fg.FinanceMigrationStatus, DbStatusBroker.StatusType.FinanceMigration);
                }

                OnStatusUpdate(fg);
            }
        }

        /// <summary>
        /// Updates the cached contact-me status from the arguments and forwards them; both steps
        /// happen only while at least one handler is subscribed.
        /// </summary>
        void OnStatusUpdate(FGStatusArgs status)
        {
            if (FGStatusHandler != null)
            {
                currentStatus = status.ContactMeStatus;
                FGStatusHandler(LanrelorApp.Instance, status);
            }
        }

        /// <summary>
        /// Check if Lanrelor has changed DB status and sent notification to ClubMaker
        /// </summary>
        public int CheckFGCurrentContactMeStatus()
        {
            // Only a value different from the cached one reloads all three statuses and notifies
            // subscribers, so repeated calls without a change raise nothing.
            var status = DbBroker.DbStatusBroker.GetCurrentContactMeStatusEnum();

            if (status != currentStatus)
            {
                currentStatus = status;
                var fgStatusArgs = DbBroker.DbStatusBroker.GetFGStatusArgsObject();
                OnStatusUpdate(fgStatusArgs);
            }

            return currentStatus;
        }

        public void ContactMe()
        {
            // The updater check comes first; a false result stops here, without changing status or
            // starting anything.
            if (SelfUpdater.Instance.ShowMsgIfError() == false)
            {
                return;
            }

            // None and Virgin (0 and 1) are raised to GetFirstContact (2); this call never lowers
            // a higher status.
            if (currentStatus < FGStatuses.GetFirstContact)
            {
                var fgStatusArgs = new FGStatusArgs() { ContactMeStatus= FGStatuses.GetFirstContact};
                SetFGStatus(fgStatusArgs);
            }

            // The client starts in every case that passed the updater check, including when the
            // status was already past first contact.
            StartLanrelorApp();
        }

        /// <summary>
        /// Stard contact migration
        /// </summary>
        public void MigrateMe()
        {
            // Any exception, including one from the migrator, is logged and shown in an error box;
            // the exported status is then not written.
            try
            {
                if (SelfUpdater.Instance.ShowMsgIfError() == false)
                {
                    return;
                }

                // Below ContactMeDone (3) no export is attempted, and the client is simply started
                // as in the else branch.
                if (currentStatus >= FGStatuses.ContactMeDone)
                {
                    var fgMigrationStatus = DbBroker.DbStatusBroker.GetCurrentContactMigrationStatusEnum();
                    // A null status means no contact-migration value is stored yet. Together with
                    // values up to ContactsDataExported (10), it allows a fresh export; a stored
                    // 17 or 18 skips straight to starting the client.
                    if (fgMigrationStatus == null || fgMigrationStatus.Value <= FGStatuses.ContactsDataExported)
                    {
                        IMapper entitiesMapper = new ContactEntitiesMapper(new ContactsTypeConverter());
                        // The doubled braces in the interpolated string produce literal {0} and
                        // {1} placeholders in MandatorDbFile, which are left for later formatting.
                        var settings = new DataMigration.Utils.MigrationSettings()
                        {
                            WorkingDirectory = UserContext.Instance.UserDataPath,
                            MandatorDbFile = $"{{0}}Mand{{1}}\\wfadata20.mdb",
                            SqliteDirectory = UserContext.Instance.LanrelorContactMigrationFolderPath
                        };

                        var migrator = new DataMigration.Utils.ContactMigrator(settings, entitiesMapper);
                        migrator.MigrateAll();
                        // Status is reloaded so that the other two types keep their stored values
                        // when SetFGStatus rewrites every non-zero field; only the contact
                        // migration is set to ContactsDataExported.
                        var fgStatusArgs = DbBroker.DbStatusBroker.GetFGStatusArgsObject();
                        fgStatusArgs.ContactMigrationStatus = FGStatuses.ContactsDataExported;
                        SetFGStatus(fgStatusArgs);
                    }
                    
                    StartLanrelorApp();
                }
                else
                {
                    StartLanrelorApp();
                }
            }
            catch (Exception exx)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, "Migrate me: " + exx);
                MessageBox.Show("App encountered a problem. Please try to run action again, if problem persist, please contact LanreLor support: support@migration-help.example", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Stard finance migration
        /// </summary>
        public void FinanceMigration()
        {
            // Follows the same sequence as MigrateMe, but for the finance status type: updater
            // check, ContactMeDone gate, export, status write, client start.
            try
            {
                if (SelfUpdater.Instance.ShowMsgIfError() == false)
                {
                    return;
                }

                if (currentStatus >= FGStatuses.ContactMeDone)
                {
                    var fgMigrationStatus = DbBroker.DbStatusBroker.GetCurrentFinanceMigrationStatusEnum();
                    // For example, a stored finance status of 29, 30 or 31 skips the export. After
                    // an export, the value becomes 22, and the contact-me and contact-migration
                    // values are written back unchanged.
                    if (fgMigrationStatus == null || fgMigrationStatus.Value <= FGStatuses.FinanceDataExported)
                    {
                        IMapper entitiesMapper = new ContactEntitiesMapper(new ContactsTypeConverter());

                        // Here MandatorDbFile holds only the folder template, with nothing after
                        // the trailing separator.
                        var settings = new DataMigration.Utils.MigrationSettings()
                        {
                            WorkingDirectory = UserContext.Instance.UserDataPath,
                            MandatorDbFile = $"{{0}}Mand{{1}}\\",
                            SqliteDirectory = UserContext.Instance.LanrelorFinanceMigrationFolderPath
                        };

                        var migrator = new DataMigration.Utils.FinanceMigrator(settings, entitiesMapper);
                        migrator.MigrateAll();
                        var fgStatusArgs = DbBroker.DbStatusBroker.GetFGStatusArgsObject();
                        fgStatusArgs.FinanceMigrationStatus = FGStatuses.FinanceDataExported;
                        SetFGStatus(fgStatusArgs);
                    }
                    StartLanrelorApp();
                }
                else
                {
                    StartLanrelorApp();
                }
            }
            catch (Exception exx)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, "Finance migration: " + exx);
                MessageBox.Show("App encountered a problem. Please try to run action again, if problem persist, please contact LanreLor support: support@migration-help.example", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Create Lanrelor self updater process
        /// </summary>
        /// <param name="clientApp"></param>
        /// <returns></returns>
        internal Process CreateFGSelfupdater(bool clientApp = false)
        {
            try
            {
                // Returns an unstarted process for the caller to start, or null when the updater
                // executable is missing or setup throws.
                if(File.Exists(fgmSelfupdater) == false)
                {
                    return null;
                }

                if (DbBroker != null)
                {
                    // The database is ensured before launch, so the updater gets an existing file
                    // with tables.
                    DbBroker.CreateIfNotExist();
                }

                // Arguments are space-separated key=value pairs; QuotePath wraps the documents
                // path so a path with spaces stays one argument.
                string userLanguage = this.GetLanguageString(UserContext.Instance.Language);

                //parameters: Echo=1 - force selfupdate with a log file update
                string args = "uilang=" + userLanguage + " errorlog=true debug=true documentspath=" + QuotePath(UserContext.Instance.UserDataPath) + " Echo=1";

                if (!clientApp)
                {
                    args += " FGClientappOpen=No";
                }
                else
                {
                    args += " FGClientappOpen=Yes";
                }

                // CreateNoWindow and a hidden window style keep the updater invisible; with
                // UseShellExecute false, the executable is started directly in the given working
                // directory.
                Process process = new Process()
                {
                    StartInfo = new ProcessStartInfo
                    {
                        FileName = fgmSelfupdater,
                        CreateNoWindow = true,
                        WindowStyle = ProcessWindowStyle.Hidden,
                        Arguments = args,
                        UseShellExecute = false,
                        WorkingDirectory = UserContext.Instance.ZaldaZoFolderPath
                    }
                };

                process.Exited += this.Process_Exited;
                return process;
            }
            catch (Exception exx)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, "Couldn't start FG selfupdater: " + exx);
            }

            return null;
        }

        /// <summary>
        /// Create Zaldazo client process
        /// </summary>
        /// <param name="selfUpdate"></param>
        /// <returns></returns>
        internal Process CreateFGProcess(bool selfUpdate = false)
        {
            try
            {
                // If the client from an earlier start is still running, the user must choose: Yes
                // kills it so a fresh one replaces it, while No returns null and the caller starts
                // nothing.
                if (currentProcess != null && !currentProcess.HasExited)
                {
                    if (MessageBox.Show("Are you sure that you want to start from beginning?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        this.CloseProcessIfExist();
                    }
                    else
                    {
                        return null;
                    }
                }

                bool redirectOutput = false;

                if (File.Exists(fgmApp) == false)
                {
                    return null;
                }

                if (DbBroker != null)
                {
                    DbBroker.CreateIfNotExist();
                }

                string userLanguage = this.GetLanguageString(UserContext.Instance.Language);

                // lastversion passes this program's version. checkupdates=true is added only when
                // selfUpdate is true, which StartLanrelorApp does not request.
                string args = "uilang=" + userLanguage + " errorlog=true debug=true lastversion=" + UserContext.Instance.ProgramVersion + " documentspath=" + QuotePath(UserContext.Instance.UserDataPath);
                if (selfUpdate)
                {
                    args += " checkupdates=true";
                }

                Process process = new Process()
                {
                    StartInfo = new ProcessStartInfo
                    {
                        FileName = fgmApp,
                        Arguments = args,
                        UseShellExecute = false,
                        RedirectStandardOutput = redirectOutput,
                        WorkingDirectory = UserContext.Instance.ZaldaZoFolderPath
                    }
                };

                // EnableRaisingEvents is required for Exited to fire. Keeping the process lets the
                // next call and both close methods find it.
                process.EnableRaisingEvents = true;
                process.Exited += new EventHandler(Process_Exited);
                currentProcess = process;
                return process;
            }
            catch (Exception exx)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, "Couldn't start FG application: " + exx);
            }

            return null;
        }

        /// <summary>
        /// Catch Lanrelor process Exited event
        /// </summary>
        private void Process_Exited(object sender, EventArgs e)
        {
            // Re-reads the status the client left in the database. Process.Exited is raised on a
            // thread-pool thread when no SynchronizingObject is set, so FGStatusHandler
            // subscribers may run off the UI thread.
            LanrelorApp.Instance.CheckFGCurrentContactMeStatus();
        }

        /// <summary>
        /// Test start Lanrelor client process
        /// </summary>
        void StartLanrelorApp()
        {
            try
            {
                // Creation returns null when the executable is missing, the user declined a
                // restart, or setup failed; nothing is started then. A start failure is logged
                // without exception details.
                Process process = CreateFGProcess();

                if (process == null)
                {
                    return;
                }

                process.Start();
            }
            catch (Exception)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, "Couldn't start FG application.");
            }
        }

        private static string QuotePath(string path)
        {
            // A trailing backslash is doubled so it does not escape the closing quote under
            // Windows command-line parsing. For example, C:\Data\ becomes "C:\Data\\" and C:\Data
            // becomes "C:\Data"; a null path yields two quotes only.
            if (path != null && path.EndsWith("\\"))
            {
                path += "\\";
            }
            return "\"" + path + "\"";
        }

        string GetLanguageString(Constants.UserLanguage userLang)
        {
            // Maps the user's language to the two-letter code passed as uilang; any language not
            // listed falls back to "de".
            switch (UserContext.Instance.Language)
            {
                case Constants.UserLanguage.French:
                    return "fr";
                case Constants.UserLanguage.Italian:
                    return "it";
                case Constants.UserLanguage.English:
                    return "en";
                default:
                    return "de";
            }
        }
        #region - Dispose -

        public void Dispose()
        {
         
        }
        #endregion
        

        #region - Close Lanrelor process -

        public void CloseFGMainWindow()
        {            
            // Asks the client to close through its main window first, and kills it when that
            // request cannot be sent, for example when there is no main window. Exceptions are
            // swallowed, and an exception skips clearing the reference.
            try
            {
                if (currentProcess != null)
                {
                    if (!currentProcess.HasExited)
                    {
                        if (!currentProcess.CloseMainWindow())
                        {
                            currentProcess.Kill();
                        }
                    }

                    currentProcess = null;
                }
            }
            catch (Exception)
            {
            }
        }

        private void CloseProcessIfExist()
        {            
            // Kills without a close request; CreateFGProcess uses it after the user confirms a
            // restart. Errors are ignored and leave the reference as it was.
            try
            {
                if (currentProcess != null)
                {
                    if (!currentProcess.HasExited)
                    {
                        currentProcess.Kill();
                    }

                    currentProcess = null;
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
