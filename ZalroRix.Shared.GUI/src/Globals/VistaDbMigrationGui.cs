/*
 * Runs the migration of the database files in a background worker shown inside a wait dialog. It
 * repeats the run while the user chooses Retry after a failure. The worker takes the exclusive
 * database lock, stops if PmUserData.sqlite already exists, and can write a backup that takes the
 * first 5% of progress before migrating. A failure carries the backup file name in the exception's
 * Data. The completion handler can then offer to move the user data folder aside and count the run
 * as a success.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.VistaDBMigration;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.GUI.Classes;
using Ionic.Zip;

namespace ZalroRix.Shared.GUI.Globals
{
    class VistaDbMigrationGui
    {
        private readonly IWin32Window dialogOwner;
        /// <summary>
        /// When false, CreateBackup is skipped and no backup name is attached to failures.
        /// </summary>
        private readonly bool enableBackup;

        /// <summary>
        /// Key under which the backup file name travels in Exception.Data from the worker to the
        /// completion handler.
        /// </summary>
        private const string KeyBackupName = "backupName";

        public VistaDbMigrationGui(IWin32Window dialogOwner, bool enableBackup)
        {
            this.dialogOwner = dialogOwner;
            this.enableBackup = enableBackup;
        }

        /// <summary>
        /// Returns true only when the last run ended in Success, including the case where the user
        /// chose to move the data folder aside. result lives outside the loop because the
        /// completion handler assigns it.
        /// </summary>
        public bool PerformVistaDbMigration()
        {
            bool retry;
            var result = DbMigrationResult.Canceled;
            do
            {
                retry = false;

                // Runs when the worker finishes. A retry pass returns before touching result, so a
                // failure the user doesn't retry or clear leaves result at Canceled.
                RunWorkerCompletedEventHandler workerCallback = (sender, e) =>
                {
                    if (e.Error != null)
                    {
                        var exception = e.Error;
                        var sbDbHint = String.Empty;
                        if (exception.Data.Contains("ErrorDatabase"))
                            sbDbHint = String.Format(Environment.NewLine + Strings.DatabaseName,
                                exception.Data["ErrorDatabase"]);
                        var message = String.Format(Strings.VistaDbMigrationFailed,
                            exception.ToUserText() + sbDbHint);
                        Utilities.LogException(message, e.Error);

                        // The retry dialog's details button is enabled only when an owner window
                        // was given.
                        var detailsButtonEnabled = dialogOwner != null;
                        DialogResult tmpResult;
                        using (var dialog = new DlgRetryOrPrgFallback(Strings.VistaDbMigrationTitle, message,
                            detailsButtonEnabled))
                        {
                            tmpResult = dialog.ShowDialog(dialogOwner ?? GuiUtilities.GetDialogOwner());
                        }

                        if (tmpResult == DialogResult.Retry)
                        {
                            retry = true;
                            return;
                        }

                        // The backup name is attached by DoVistaDbMigrationWork or CreateBackup.
                        // The clear-start offer appears only if that backup file actually exists.
                        if (e.Error.Data.Contains(KeyBackupName))
                        {
                            var backupName = e.Error.Data[KeyBackupName] as string;
                            if (File.Exists(backupName))
                            {
                                // The default button is Cancel, so pressing Enter keeps the data
                                // folder in place.
                                if (MessageBox.Show(sender as IWin32Window,
                                        String.Format(Strings.VistaDbMigrationClearStart, backupName),
                                        Strings.VistaDbMigrationClearStartTitle,
                                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                                        MessageBoxDefaultButton.Button2) == DialogResult.OK)
                                {
                                    // move the folder
                                    var dir = UserContext.Instance.UserDataPath;
                                    // The user data folder is renamed to a random "temp…" sibling
                                    // in the same parent directory.
                                    var renameDir = Path.Combine(new DirectoryInfo(dir).Parent.FullName,
                                        $"temp{Path.GetRandomFileName()}");
                                    Directory.Move(dir, renameDir);

                                    // remove all folders that are empty
                                    if (Utilities.EmptyFolder(new DirectoryInfo(renameDir)))
                                        Directory.Delete(renameDir, true);

                                    result = DbMigrationResult.Success;
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (e.Cancelled)
                        {
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Database,
                                "Migration was cancelled.");
                            result = DbMigrationResult.Canceled;
                            return;
                        }

                        // e.Result was set by the worker: Canceled on early exits, Success after a
                        // complete migration.
                        result = (DbMigrationResult) e.Result;
                    }
                };

                using (DlgWaitWindow dlgWaitWindow = new DlgWaitWindow(
                    Strings.VistaDbMigrationStartMsg,
                    true,
                    dialogOwner == null,
                    DoVistaDbMigrationWork,
                    workerCallback,
                    Strings.VistaDbMigrationHint,
                    null,
                    Strings.VistaDbMigrationCancelMsg,
                    Images.dbToDbTransferAnimation))
                {
                    dlgWaitWindow.ShowDialog(dialogOwner);
                }
            } while (retry);

            return result == DbMigrationResult.Success;
        }

        private void DoVistaDbMigrationWork(object sender, DoWorkEventArgs e)
        {
            IWin32Window owner = (IWin32Window) e.Argument;

            // Canceled by default, so a lock failure or an existing PmUserData.sqlite makes
            // PerformVistaDbMigration return false without an error.
            e.Result = DbMigrationResult.Canceled;

            // Applied on the worker thread so texts created there use the user's UI culture.
            UserContext.Instance.SetCurrentThreadUICulture();
            var exclusiveDbLockArea = new ZalroRix.Shared.Core.LockAreas.ExclusiveDBLockArea();
            ZalroRix.Shared.Core.Locking.Lock migrationLock = null;
            try
            {
                // If this process already holds the lock, migrationLock stays null, and the
                // finally block disposes only a lock taken here.
                if (!UserContext.Instance.LockManager.AreaIsLockedByOurselves(exclusiveDbLockArea))
                {
                    migrationLock = UserContext.Instance.LockManager.LockWithRetry(owner, new TimeSpan(0, 0, 1),
                        new ZalroRix.Shared.Core.Locking.LockArea[] {exclusiveDbLockArea});
                    if (migrationLock == null)
                    {
                        //failed to get the lock.
                        return;
                    }
                }

                if (File.Exists(Path.Combine(UserContext.Instance.UserDataPath, "PmUserData.sqlite")))
                {
                    LogManager.Instance.WriteLogMsg(
                        LogManager.LogLevel.Info,
                        LogManager.LogType.Database,
                        "Stopped Migration because PmUserData is already here.");
                    return;
                }

                var bg = sender as BackgroundWorker;

                // The backup runs before migration. Its IOException is thrown outside the inner
                // try, so it reaches the completion handler directly with the backup name already
                // in its Data.
                var backupName = enableBackup ? CreateBackup(bg) : null;

                if (bg.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                try
                {
                    ProgressChangedEventHandler progressCallback = (prgSender, ev) =>
                    {
                        var progressMessage = ev.UserState as string;
                        // Maps migration progress 0–100 into 5–100 after the backup's share. 100
                        // gives 5+95 = 100, and 50 gives 5 + Convert.ToInt32(47.5) = 5+48 = 53.
                        var progress = 5 + Convert.ToInt32(ev.ProgressPercentage * 0.95);
                        bg.ReportProgress(progress, progressMessage);
                    };

                    bg.ReportProgress(5, Strings.VistaDbMigrationStartMigration);

                    //migrate
                    VistaDbMigration.MigrateVistaDbDatabases(
                        progressCallback,
                        new CancelableBackgroundWorker(sender as BackgroundWorker));
                }
                catch (Exception ex)
                {
                    // An exception raised while cancellation is pending is treated as a cancel.
                    // Any other exception gets the backup name attached and is rethrown with its
                    // stack intact.
                    if (bg.CancellationPending)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        ex.AddData(KeyBackupName, backupName);
                        throw;
                    }
                }

                // A cancel requested after migration still stops the run from reporting Success.
                if (bg.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                e.Result = DbMigrationResult.Success;
            }
            finally
            {
                // Releases the lock only if this run acquired it, on every exit path.
                migrationLock?.Dispose();
            }
        }

        private string CreateBackup(BackgroundWorker bg)
        {
            string backupFileName = null;

            // A backup is made only for the MsSqlAndVistaDb setup; otherwise the method returns
            // null.
            if (UserContext.Instance.UsedDatabase == UsedDatabase.MsSqlAndVistaDb)
            {
                //do backup
                EventHandler<SaveProgressEventArgs> backupProgress = (zip, args) =>
                {
                    if (bg.CancellationPending)
                    {
                        // Setting args.Cancel asks the zip save to stop when the worker's cancel
                        // has been requested.
                        args.Cancel = true;
                        return;
                    }
                    if (args.EventType == ZipProgressEventType.Saving_AfterWriteEntry && args.EntriesTotal > 0)
                    {
                        // Integer division maps saved entries onto 0–5%, so 3 of 10 entries
                        // reports 15/10 = 1.
                        var percentageOk = args.EntriesSaved * 5 / args.EntriesTotal; //5% is for the backup 95% for rest
                        bg.ReportProgress(percentageOk);
                    }
                };

                bg.ReportProgress(0, Strings.String47);
                var backupResult = DlgSaveData.CreateBackup(backupProgress, false, UserContext.Instance.RootDataPath);
                if (backupResult != null)
                {
                    backupFileName = backupResult.fileName;

                    // A non-empty error message turns into an IOException that still carries the
                    // backup file name.
                    if (!String.IsNullOrEmpty(backupResult.errorMsg))
                    {
                        var backup3Exception = new IOException(backupResult.errorMsg)
                        {
                            Data = {{KeyBackupName, backupFileName}}
                        };
                        throw backup3Exception;
                    }
                }
            }

            return backupFileName;
        }
    }

    /// <summary>
    /// Pairs an error message with the name of the file it concerns; the constructor overwrites
    /// both empty defaults with whatever it is given.
    /// </summary>
    public class ZipFeedback
    {
        public string errorMsg = string.Empty;
        public string fileName = string.Empty; // name of file that this object is about

        public ZipFeedback(string errorMsg, string fileName)
        {
            this.errorMsg = errorMsg;
            this.fileName = fileName;
        }
    }
}
