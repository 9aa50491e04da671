/*
 * Downloads a setup executable and launches it with elevation, optionally closing the running
 * application afterwards. TryInstall drives the steps: GetLocalFileName picks a free file name in
 * the user's Downloads folder, TryDownload fetches into it under a cancellable progress dialog,
 * CreateDatabaseBackupIfRequired asks for a data save when the application will close, and
 * StartInstallation runs the setup and then TryCloseCurrentApplication. Links that do not look
 * like a direct executable are handed to the default browser instead. Failures are logged and
 * shown to the user rather than thrown to the caller.
 */
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Forms;
using System;
using System.IO;
using System.Diagnostics;
using ZalroRix.Shared.Core;
using System.Linq;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.VistaDBMigration;
using ZalroRix.Shared.Core.Extensions;
using System.Net;
using System.Net.NetworkInformation;

namespace ZalroRix.Shared.GUI.Classes
{
    /// <summary>
    /// Update manager.
    /// </summary>
    public class UpdateManager
    {
        /// <summary>
        /// Tries to download and then install the setup from the passed download link.
        /// </summary>
        /// <param name="downloadLink">The download link where the setup will be loaded from.</param>
        /// <param name="closeCurrentApplication">Whether or not the current application should be closed after the startup of the updater.</param>
        public static void TryInstall(string downloadLink, bool closeCurrentApplication = true, string cmdArgs = "")
        {
            // A null or empty link makes the call do nothing.
            if (!string.IsNullOrEmpty(downloadLink))
            {
                string localFileName = string.Empty;

                try
                {
                    // Empty when the link is not a ".exe" URL with a slash or no Downloads folder
                    // exists; the browser then opens the link and the file check below only logs.
                    localFileName = GetLocalFileName(downloadLink);

                    if (!string.IsNullOrEmpty(localFileName))
                        TryDownload(downloadLink, localFileName);
                    else
                        DownloadUseDefaultBrowser(downloadLink);

                }
                catch (Exception error)
                {
                    // Reached when TryDownload rethrows a failed download's error or the browser
                    // cannot be started; installation is then skipped below because the partial
                    // file was deleted.
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Client, $@"Downloading setup file {downloadLink} failed", error);
                    using (var errrDlg = new DlgErrorMessage(Strings.DownloadingSetupFailed, Strings.DownloadingSetupFailedDetail))
                    {
                        errrDlg.ShowDialog();
                    }
                }

                // A cancelled download also leaves no file, since TryDownload deletes it, so it
                // ends in the log branch.
                if (!string.IsNullOrEmpty(localFileName) && File.Exists(localFileName))
                {
                    // When the application stays open no backup dialog is shown; when it will
                    // close, installation goes ahead only if the save dialog reported success.
                    if (CreateDatabaseBackupIfRequired(closeCurrentApplication) || (closeCurrentApplication == false))
                    {
                        try
                        {
                            // Errors from starting the setup, such as a declined elevation prompt,
                            // are only logged.
                            StartInstallation(localFileName, cmdArgs, closeCurrentApplication);
                        }
                        catch (Exception error)
                        {
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Client, $@"Installing update {downloadLink} failed", error);
                        }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(null,
                            Strings.InstallationCancelledBecauseOfNoBackup,
                            Strings.String146,
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Error);
                        return;
                    }
                }
                else
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Client, $@"Could not find the downloaded file {localFileName}");
            }
        }

        private static bool CreateDatabaseBackupIfRequired(bool requiresDatabaseBackup)
        {
            // Starts as true when no backup is needed, so the method returns true without showing
            // anything.
            var backupSucceeded = !requiresDatabaseBackup;

            if (requiresDatabaseBackup == true)
            {
                // The first open form, if any, becomes the dialog's owner; null is passed when no
                // form is open.
                var mainForm = System.Windows.Forms.Application.OpenForms != null && System.Windows.Forms.Application.OpenForms.Count > 0 ?
                    System.Windows.Forms.Application.OpenForms[0] : null;

                using (var saveViewSettingsDlg = new DlgSaveData(true, mainForm))
                {
                    // The flag changes only through this event; if the dialog closes without
                    // raising it, the result stays false and the update is cancelled.
                    saveViewSettingsDlg.SaveCompleted += (completed) =>
                    {
                        backupSucceeded = completed;
                    };

                    saveViewSettingsDlg.ShowDialog();
                }
            }

            return backupSucceeded;
        }

        /// <summary>
        /// Downloads the setup from the passed download link using the default browser.
        /// </summary>
        /// <param name="downloadLink">Download link for the setup to download.</param>
        private static void DownloadUseDefaultBrowser(string downloadLink)
        {
            // With UseShellExecute the operating system opens the URL in the default browser;
            // nothing is saved locally by this code.
            Process process = new Process();
            process.StartInfo.UseShellExecute = true;
            process.StartInfo.FileName = downloadLink;
            process.Start();
        }

        /// <summary>
        /// Starts the installation of the downloaded setup.
        /// </summary>
        /// <param name="localFileName">Name of the locally downloaded file to be installed.</param>
        /// <param name="cmdArgs">Command line arguments with which the setup should be started.</param>
        /// <param name="closeCurrentApplication">Whether or not to close the current application after starting the setup.</param>
        private static void StartInstallation(string localFileName, string cmdArgs, bool closeCurrentApplication)
        {
            Process process = new Process();
            // The "runas" verb together with UseShellExecute asks Windows for administrator rights
            // before the setup starts.
            process.StartInfo.Verb = @"runas";
            process.StartInfo.UseShellExecute = true;
            process.StartInfo.FileName = localFileName;

            // Arguments stay unset for an empty cmdArgs.
            if (!string.IsNullOrEmpty(cmdArgs))
                process.StartInfo.Arguments = cmdArgs;

            process.Start();

            // Closing happens only after Start returned, so the setup is already running.
            if (closeCurrentApplication == true)
                TryCloseCurrentApplication();
        }

        /// <summary>
        /// Tries to close the current application.
        /// </summary>
        private static void TryCloseCurrentApplication()
        {
            try
            {
                // Other components are told about the shutdown before the flags are set; any
                // exception is swallowed so the started setup is unaffected.
                ZalroRix.Shared.Core.EventCenter.FireApplicationShutDown();

                if (ZalroRix.Shared.Core.UserContext.Instance != null)
                {
                    // SuppressSafeOnExit skips the save on exit; the save dialog already ran in
                    // TryInstall whenever closing was requested.
                    ZalroRix.Shared.Core.UserContext.Instance.SuppressSafeOnExit = true;
                    ZalroRix.Shared.Core.UserContext.Instance.TerminateApplication = true;
                }
            }
            catch { }
        }

        /// <summary>
        /// Tries to download the setup from the link.
        /// </summary>
        /// <param name="downloadLink">The link where the setup will be downloaded from.</param>
        /// <param name="localFileName">The local file name that will receive the setup.</param>
        private static void TryDownload(string downloadLink, string localFileName)
        {
            // Start returns the TaskRunningState produced by the delegate, which is inspected
            // after the download.
            var taskDlg = new DlgTaskInfo(Strings.Download, Strings.SetupDownloadDetail, true, true);

            var setupTaskRunningState = taskDlg.Start((dlg) =>
            {
                // Locals shared with the event handlers below: the handlers write them and the
                // delegate reads them after the download finishes.
                bool clientCancelled;
                TaskRunningState state;
                bool networkLost;

                try
                {
                    using (WebClient client = new WebClient())
                    {
                        clientCancelled = false;
                        state = null;

                        client.DownloadProgressChanged += (sender, e) =>
                        {
                            // Cancel requests are noticed only when progress is reported;
                            // CancelAsync is issued once and later progress events no longer
                            // update the dialog.
                            if (!clientCancelled)
                            {
                                if (dlg.IsCancelled)
                                {
                                    client.CancelAsync();
                                    clientCancelled = true;
                                }
                                dlg.ProgressValue = e.ProgressPercentage;
                            }
                        };

                        client.DownloadFileCompleted += (sender, e) =>
                        {
                            // Maps the download outcome to the state returned by the delegate:
                            // cancelled, failed with the error, or completed.
                            if (e.Cancelled)
                                state = new TaskRunningState(TaskRunningState.StateEnum.Cancelled);
                            else if (e.Error != null)
                                state = new TaskRunningState(TaskRunningState.StateEnum.Failed, e.Error, e.Error.Message);
                            else
                                state = new TaskRunningState(TaskRunningState.StateEnum.Completed);
                        };

                        networkLost = false;
                        // Losing the network cancels the dialog, which the progress handler turns
                        // into CancelAsync on the next progress event.
                        NetworkChange.NetworkAvailabilityChanged += (sender, e) =>
                        {
                            if (!e.IsAvailable)
                            {
                                networkLost = true;
                                dlg.Cancel();
                            }

                        };

                        var response = client.DownloadFileTaskAsync(downloadLink, localFileName);
                        response.ConfigureAwait(false);

                        try
                        {
                            // Exceptions from the task are swallowed because the outcome is read
                            // from state, set by the completed handler.
                            response.Wait();
                        }
                        catch { }

                        // A download stopped by network loss is reported as Failed with
                        // "NetworkLost" rather than Cancelled, so it is rethrown below and reaches
                        // the error dialog.
                        if (networkLost && state.State != TaskRunningState.StateEnum.Completed)
                        {
                            var networkLostText = "NetworkLost";
                            state = new TaskRunningState(TaskRunningState.StateEnum.Failed, new Exception(networkLostText), networkLostText);
                        }

                        return state;
                    }
                }
                catch (Exception error)
                {
                    // Anything thrown while setting up or running the client becomes a Failed
                    // state carrying that error.
                    return new TaskRunningState(TaskRunningState.StateEnum.Failed, error, error.Message);
                }
            });


            /* Check if download failed, and if yes, 
                * delete local file.*/
            if (setupTaskRunningState.State != TaskRunningState.StateEnum.Completed)
            {
                // Any unfinished download has its partial file removed; errors while deleting are
                // ignored.
                try
                {
                    if (File.Exists(localFileName))
                        File.Delete(localFileName);
                }
                catch { }

                // Only Failed is rethrown, into TryInstall's catch; a Cancelled download returns
                // normally.
                if (setupTaskRunningState.State == TaskRunningState.StateEnum.Failed)
                    throw setupTaskRunningState.Error;
            }
        }

        /// <summary>
        /// Gets the local file name where the setup will be saved.
        /// </summary>
        private static string GetLocalFileName(string downloadLink)
        {
            try
            {
                // A link ending in "/setup.exe" passes; one ending in ".msi" or ".EXE" does not,
                // since this EndsWith check is case-sensitive.
                if (!string.IsNullOrEmpty(downloadLink) &&
                    downloadLink.Contains(@"/") &&
                    downloadLink.EndsWith(@".exe"))
                {
                    var downloadPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), @"Downloads");

                    // Without this folder the name stays empty and TryInstall falls back to the
                    // browser.
                    if (Directory.Exists(downloadPath))
                    {
                        // The last URL segment becomes the file name.
                        var setupFileName = Path.GetFileName(downloadLink);

                        /* Construct a unique file name.*/
                        var localFileName = Path.Combine(downloadPath, setupFileName);
                        // The loop body is empty and the increment clause builds the next
                        // candidate: with setup.exe and setup_1.exe already present, it tries
                        // setup_1.exe and then returns setup_2.exe.
                        for (var invCounter = 0;
                            File.Exists(localFileName);
                            localFileName = Path.Combine(downloadPath, $"{Path.GetFileNameWithoutExtension(setupFileName)}_{++invCounter}{Path.GetExtension(setupFileName)}")) ;

                        return localFileName;
                    }
                }
            }
            catch (Exception error)
            {
                // The error is logged and an empty name returned, which sends TryInstall to the
                // browser.
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Client, $@"Could not derive the local file name from {downloadLink}", error);
            }

            return string.Empty;
        }
    }
}
