/*
 * Shows an error message with Retry and Cancel and, when online update is enabled, searches for a
 * fallback program version that the user can download and install. On Shown a check-only
 * CheckOnlineUpdate run is started with an UpdateHandler whose install flag is false; its
 * ProcessUpdateInfos reports to FallbackVersionAvailable, which enables Install. The Install click
 * starts a second run with install set to true; its ProcessDownload calls InstallUpdate, which
 * exits the application on success. Both runs share the updateCheck worker for progress. Callbacks
 * check AlreadyClosed, because the dialog may close while a run is still active.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.GUI.Classes;
using WelleTro.SELLAZAUpdate.Shared;

namespace ZalroRix.Shared.GUI.Forms
{
    public partial class DlgRetryOrPrgFallback : DlgParent
    {
        /// <summary>
        /// The same value is passed as PatchStateFlags to both the check run and the install run,
        /// so the two runs see the same patch states.
        /// </summary>
        private const int PatchStateFallbackProd = 65;

        private readonly string title;
        private CheckOnlineUpdate installer;
        /// <summary>
        /// Holds the last received update information, even when no version could be parsed; the
        /// details button reads it.
        /// </summary>
        private UpdateInfos currUpdateInfos;

        /// <summary>
        /// The designer sets ShowIcon to false, so the icon is shown only when the dialog also
        /// appears in the taskbar.
        /// </summary>
        public DlgRetryOrPrgFallback(string title, string message, bool showInTaskBar)
        {
            this.title = title;
            InitializeComponent();
            lblMessage.Text = message;
            ShowInTaskbar = showInTaskBar;
            if (showInTaskBar)
            {
                ShowIcon = true;
            }
        }

        /// <summary>
        /// Setting Text in Load replaces the caption applied from resources in InitializeComponent.
        /// </summary>
        private void DlgRetryOrPrgFallback_Load(object sender, EventArgs e)
        {
            this.Text = title;
            Icon = UserContext.Instance.ProgramIcon;
        }

        private void DlgRetryOrPrgFallback_Shown(object sender, EventArgs e)
        {
            // Clears the selection in the read-only message box so the text is not shown
            // highlighted.
            lblMessage.SelectionLength = 0;
            if (UserContext.Instance.OnlineUpdateEnabled)
            {
                // Check-only run: AutoStartDownload is false, so the results arrive only through
                // ProcessUpdateInfos, and the progress bar keeps its marquee style.
                new CheckOnlineUpdate(updateCheck, false, false, new UpdateHandler(this, false), ApplicationInfo.InfoType.Fallback)
                {
                    AutoStartDownload = false,
                    PatchStateFlags = PatchStateFallbackProd
                }.Run();
                lblCheckLabel.Text = Strings.OnlineUpdateSearchInProgress;
                return;
            }
            // With online update disabled no check runs and the progress bar is hidden.
            lblCheckLabel.Text = Strings.DlgNewerDBVersionUpdateDisabled;
            prgBar.Visible = false;
        }

        /// <summary>
        /// The UI is updated only while the dialog is open, and the exception text is placed in the
        /// label's tooltip; the error is logged in both cases.
        /// </summary>
        private void ProcessUpdateError(Exception ex)
        {
            if (!AlreadyClosed())
            {
                prgBar.Visible = false;
                lblCheckLabel.Text = Strings.OnlineUpdateSearchFailed;
                toolTip1.SetToolTip(lblCheckLabel, Exceptions.ToUserText(ex));
            }
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Error, "OnlineUpdate failure.", ex);
        }

        /// <summary>
        /// A null version means no file title could be parsed, so it is treated like no updates
        /// even when updateInfos is not null.
        /// </summary>
        private void FallbackVersionAvailable(Version version, UpdateInfos updateInfos)
        {
            if (AlreadyClosed())
            {
                return;
            }
            prgBar.Visible = false;
            currUpdateInfos = updateInfos;
            if (version != null && updateInfos != null)
            {
                // When administrator rights are needed, only the message changes: Install stays as
                // it was and the log checkbox stays hidden, though the details button is still
                // shown.
                if (WelleTro.SELLAZAUpdate.Client.OnlineUpdate.NeedRunAsAdminstrator())
                {
                    lblCheckLabel.Text = Strings.PleaseRunAsAdministrator;
                }
                else
                {
                    // The fallback text is chosen only when the running version is lower than the
                    // offered one, e.g. 3.2 running and 3.1 offered keeps the generic text. If
                    // ProgramVersion cannot be parsed, the generic text stays and the error is
                    // logged.
                    string text = Strings.OnlineUpdateVersionAvailable;
                    try
                    {
                        if (new Version(UserContext.Instance.ProgramVersion) < version)
                        {
                            text = Strings.OnlineUpdateFallbackVersionAvailable;
                        }
                    }
                    catch (Exception ex)
                    {
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Error, "Could not detect Program-Version:" + UserContext.Instance.ProgramVersion, ex);
                    }
                    lblCheckLabel.Text = text;
                    btnInstall.Enabled = true;
                    cbSendLog.Visible = true;
                }
                tbUpdateDetails.Visible = true;
                return;
            }
            lblCheckLabel.Text = Strings.NO_UPDATES_AVAILABLE;
        }

        /// <summary>
        /// The log is sent in the background only when the checkbox is checked and no send is
        /// already running.
        /// </summary>
        private void btnInstall_Click(object sender, EventArgs e)
        {
            if (cbSendLog.Checked && !logSendWorker.IsBusy)
            {
                logSendWorker.RunWorkerAsync();
            }
            // Disabling the controls keeps a second click from starting another install run.
            btnInstall.Enabled = false;
            cbSendLog.Enabled = false;
            tbUpdateDetails.Visible = false;
            prgBar.Visible = true;
            // Blocks style is needed because updateCheck_ProgressChanged ignores progress while
            // the bar is in marquee style.
            prgBar.Style = ProgressBarStyle.Blocks;
            // installer is assigned before Run, because InstallUpdate calls
            // installer.InstallUpdate from the download callback.
            installer = new CheckOnlineUpdate(updateCheck, false, false, new UpdateHandler(this, true), ApplicationInfo.InfoType.Fallback);
            installer.PatchStateFlags = PatchStateFallbackProd;
            installer.Run();
            lblCheckLabel.Text = Strings.OnlineUpdateDownloadInProgress;
        }

        private void InstallUpdate(UpdateInfos updateInfos)
        {
            if (AlreadyClosed())
            {
                return;
            }
            if (installer.InstallUpdate(updateInfos))
            {
                // The exit flag is set before Application.Exit so the shutdown triggered by the
                // install runs with SuppressSafeOnExit set.
                UserContext.Instance.SuppressSafeOnExit = true;
                Application.Exit();
            }
        }

        private bool AlreadyClosed()
        {
            return this.IsDisposed || this.Disposing;
        }

        /// <summary>
        /// Progress from the check-only run leaves the marquee bar unchanged; only the install run,
        /// after the bar switches to Blocks, moves it.
        /// </summary>
        private void updateCheck_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (!AlreadyClosed() && prgBar.Style != ProgressBarStyle.Marquee)
            {
                prgBar.Value = e.ProgressPercentage;
            }
        }

        /// <summary>
        /// Does nothing until FallbackVersionAvailable has stored update information; the changes
        /// dialog is shown modally and disposed afterwards.
        /// </summary>
        private void tbUpdateDetails_Click(object sender, EventArgs e)
        {
            if (currUpdateInfos != null)
            {
                using (DlgOnlineUpdateChanges dlg = new DlgOnlineUpdateChanges(currUpdateInfos, true, false))
                {
                    dlg.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread and sends the current XML log file only when a log writer
        /// exists and its file is present. Exceptions are passed on to RunWorkerCompleted.
        /// </summary>
        private void logSendWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (UserContext.Instance.XmlLogWriter != null)
            {
                string logPath = UserContext.Instance.XmlLogWriter.Log;
                if (!string.IsNullOrEmpty(logPath) && File.Exists(logPath))
                {
                    DlgLogSend.SendLog(new LogFile(logPath), null, ZalroRix.Shared.DAL.DalWelletro.ProductInformation.CreateMinimalAppInfo(), "Log with Exception info. Please forward to Development department. [!DEV!]", false);
                }
            }
        }

        /// <summary>
        /// A failed log send is only logged and does not affect the install.
        /// </summary>
        private void logSendWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Error, "Send log with an migration error was failed.", e.Error);
            }
        }

        /// <summary>
        /// Links CheckOnlineUpdate results back to the dialog; install chooses whether update infos
        /// or downloads are acted on, and each callback returns true.
        /// </summary>
        private class UpdateHandler : CheckOnlineUpdate.IUpdateResultHandler
        {
            private readonly DlgRetryOrPrgFallback dlg;
            private readonly bool install;

            public UpdateHandler(DlgRetryOrPrgFallback dlg, bool install)
            {
                this.dlg = dlg;
                this.install = install;
            }

            public bool ProcessError(Exception e)
            {
                dlg.ProcessUpdateError(e);
                return true;
            }

            public bool ProcessUpdateInfos(UpdateInfos updateInfo)
            {
                if (!install)
                {
                    Version version = null;
                    if (updateInfo != null && updateInfo.UpdatesAvailable)
                    {
                        // Every file title is parsed and the last one that parses wins; a later
                        // title that fails keeps the earlier value. Example: "2.1.0" then "beta"
                        // gives 2.1.0 and logs one error.
                        foreach (UpdateFileInfo fileInfo in updateInfo.UpdateFileInfos)
                        {
                            try
                            {
                                version = new Version(fileInfo.Title);
                            }
                            catch (Exception ex)
                            {
                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Error, "Could not detect Patch-Version from title:" + fileInfo.Title, ex);
                            }
                        }
                    }
                    dlg.FallbackVersionAvailable(version, updateInfo);
                }
                return true;
            }

            /// <summary>
            /// Only the install run acts on downloads, which goes to InstallUpdate.
            /// </summary>
            public bool ProcessDownload(UpdateInfos updateInfo)
            {
                if (install)
                {
                    dlg.InstallUpdate(updateInfo);
                }
                return true;
            }
        }
    }
}
