/*
 * Compares a database's stored major version with the version this program expects and, when the
 * database is older (or, for the shared database, newer), migrates it on a background worker
 * behind a modal wait dialog. The public MigrateDatabase reads both versions through
 * GetMajorVersion and ExpectedVersion. For a newer non-shared database it only shows a warning
 * dialog. Otherwise it takes an exclusive database lock and hands a MigrationInfo to
 * DlgWaitWindow, which runs DoMigrationWork on a worker thread and DoMigrationComplete when it
 * ends. The completion handler turns the worker's result into the dialog's DialogResult, and the
 * caller reads that back as true or false. Equal versions skip all of this and return true.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Locking;
using ZalroRix.Shared.Core.LockAreas;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData.Migration;
using ZalroRix.Shared.GUI;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Forms;


namespace ZalroRix.PaymentStudio.Classes
{
    /// <summary>
    /// Migrates the DB and analyzes the return code
    /// </summary>
    public class DBMigration
    {
        /// <summary>
        /// Gets the expected version for a database
        /// </summary>
        /// <param name="database"></param>
        /// <returns></returns>
        public static int ExpectedVersion(KindOfDB database)
        {
            switch (database)
            {
                case KindOfDB.SharedDatabase:
                    return MigratePmShared.ExpectedVersion();

                case KindOfDB.DccWelletro:
                    return MigratePmWelletro.ExpectedVersion();

                case KindOfDB.UserdataAccess:
                    return MigratePmUserData.ExpectedVersion();
            }

            // Any other kind yields 0; GetMajorVersion also yields 0 for it, so the versions
            // compare equal and no migration runs.
            return 0;
        }
        /// <summary>
        /// Gets the Major version for a database
        /// </summary>
        /// <param name="databaseType"></param>
        public static int GetMajorVersion(KindOfDB databaseType)
        {
            switch (databaseType)
            {
                case KindOfDB.SharedDatabase:
                    return ZalroRix.Shared.DAL.DalShared.Version.GetMajorVersion();

                case KindOfDB.UserdataAccess:
                    return ZalroRix.Shared.DAL.DalUserData.Version.GetMajorVersion();

                case KindOfDB.DccWelletro:
                    return ZalroRix.Shared.DAL.DalWelletro.Version.GetMajorVersion();
            }
            return 0;
        }


        /// <summary>
        /// Migrates the database
        /// </summary>
        /// <param name="databaseType"></param>
        /// <returns></returns>
        public static bool MigrateDatabase(KindOfDB databaseType)
        {
            // Stays true when the versions are equal, since neither branch below runs.
            bool result = true;

            int databaseVersion = GetMajorVersion(databaseType);
            int programVersion = ExpectedVersion(databaseType);

            // Example: database 7, program 6, kind DccWelletro gives the warning dialog and false;
            // for the shared database a newer version falls through to the migration branch
            // instead.
            if (databaseVersion > programVersion && databaseType != KindOfDB.SharedDatabase)
            {
                string msg = string.Format(Strings.DBVersionNotMatchLogMsg, databaseType, programVersion, databaseVersion);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Informational, LogManager.LogType.General, msg);

                using (DlgNewerDBVersion dialog = new DlgNewerDBVersion(databaseVersion, programVersion, databaseType))
                {
                    dialog.ShowDialog();
                }

                return false;
            }
            else if (databaseVersion < programVersion || (databaseVersion > programVersion && databaseType == KindOfDB.SharedDatabase))
            {
                // Ensure we get an exclusive DB lock
                ExclusiveDBLockArea lockArea = new ExclusiveDBLockArea();
                // Remains null when we already hold the exclusive area, so the finally block
                // releases only a lock taken here.
                Lock l = null;
                try
                {
                    // Skips locking when this user context already owns the exclusive area, for
                    // example when a caller took it first; a failed LockWithRetry aborts without
                    // migrating.
                    if (!UserContext.Instance.LockManager.AreaIsLockedByOurselves(lockArea))
                    {
                        l = UserContext.Instance.LockManager.LockWithRetry(null, new TimeSpan(0, 0, 1), new LockArea[] { lockArea });
                        if (l == null)
                        {
                            return false;
                        }
                    }

                    // The struct reaches the worker through the wait dialog, which DoMigrationWork
                    // reads back as DoWorkHandlerArgument.
                    MigrationInfo info = new MigrationInfo();
                    info.currentVersion = databaseVersion;
                    info.databaseType = databaseType;
                    Form owner = GuiUtilities.GetDialogOwner();
                    using (DlgWaitWindow w = new DlgWaitWindow(string.Format(Strings.String13, databaseType), false,
                        owner == null,
                        DoMigrationWork, DoMigrationComplete, 
                        Strings.DbMigrationHint, info, Strings.DbMigrationCancelMsg, Images.dbToDbTransferAnimation))
                    {
                        w.ShowDialog(owner);
                        // Cancel stands for failure, an error or a cancellation, because
                        // DoMigrationComplete sets Cancel in every case except a true result.
                        result = w.DialogResult != DialogResult.Cancel;
                    }
                }
                finally
                {
                    if (l != null)
                    {
                        // Disposed only after the dialog has closed, so the lock covers the whole
                        // migration.
                        l.Dispose();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Info struct for migration
        /// </summary>
        private struct MigrationInfo
        {
            public KindOfDB databaseType;
            public int currentVersion;
        }

        /// <summary>
        /// Worker thread entry point for db migration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void DoMigrationWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            // e.Argument is the wait dialog itself, not the MigrationInfo; the struct is unboxed
            // from the dialog's DoWorkHandlerArgument.
            MigrationInfo info = (MigrationInfo)(e.Argument as DlgWaitWindow).DoWorkHandlerArgument;
            // Wraps the worker as an ICancelableWorker; only the user data migration receives it
            // and can observe cancellation.
            CancelableBackgroundWorker cw = new CancelableBackgroundWorker(worker);
            // The bool result travels through e.Result to DoMigrationComplete.
            e.Result = MigrateDatabase(info.databaseType, info.currentVersion, cw);
        }

        /// <summary>
        /// Completion handler for db migration worker thread
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void DoMigrationComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            // Defaults to false so that every error or cancellation ends as DialogResult.Cancel.
            bool valuesProvided = false;

            // An OperationCanceledException is not reported as an error but still ends as Cancel.
            if (null != e.Error && !(e.Error is OperationCanceledException))
            {
                GuiUtilities.LogAndShowException(Strings.MigrationPmUserDataFailed, e.Error);
            }
            else if (null == e.Error && !e.Cancelled)
            {
                // Result is read only when there is no error and no cancellation, because
                // RunWorkerCompletedEventArgs.Result throws in those cases.
                valuesProvided = (bool)e.Result;
            }

            (sender as DlgWaitWindow).DialogResult = valuesProvided ?  DialogResult.OK :
                                                                            DialogResult.Cancel;
        }

        /// <summary>
        /// Migrates database to current version
        /// </summary>
        /// <param name="databaseType"></param>
        /// <param name="currentVersion"></param>
        /// <param name="worker"></param>
        /// <returns></returns>
        private static bool MigrateDatabase(KindOfDB databaseType, int currentVersion, ICancelableWorker worker)
        {
            switch (databaseType)
            {
                case KindOfDB.SharedDatabase:
                    return MigratePmShared.MigrateDatabase(currentVersion);

                case KindOfDB.UserdataAccess:
                    return MigratePmUserData.MigrateDatabase(currentVersion, worker);

                case KindOfDB.DccWelletro:
                    return MigratePmWelletro.MigrateDatabase(currentVersion);

            }
            // An unknown kind reports failure.
            return false;
        }
    }
}
