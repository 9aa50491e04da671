/*
 * Fetches an executable into the user's Downloads folder and starts it, falling back to a relative
 * path when the download does not succeed. TryToDownloadAndStartTeamViewer runs inside a task
 * dialog, blocks on TryDownloadTeamViewer, picks the file to launch from the result and starts it.
 * The download helper deletes any earlier copy first, so an old file is never reused, and it
 * reports failure as false rather than throwing.
 */
using ZalroRix.Shared.Core.Extensions;
using ZalroRix.Shared.GUI.Forms;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace ZalroRix.Shared.GUI.Classes
{
    /// <summary>
    /// TeamViewer download manager.
    /// </summary>
    public class TeamViewerDownloadManager
    {
        /// <summary>
        /// Download file timeout.
        /// </summary>
        const int DOWNLOAD_FILE_TIMEOUT_IN_MS = 30000;

        /// <summary>
        /// TeamViewer download url.
        /// </summary>
        const string TEAM_VIEWER_DOWNLOAD_URL = "https://support.example/downloads/TeamViewerQS.exe";

        /// <summary>
        /// TeamViewer name.
        /// </summary>
        const string TEAM_VIEWER_NAME = "TeamViewerQS.exe";

        /// <summary>
        /// Default TeamViewer process file name.
        /// </summary>
        const string DEFAULT_TEAM_VIEWER_PROCESS_FILE_NAME = @"TeamViewer\TeamViewerQS.exe";

        /// <summary>
        /// Download folder name.
        /// </summary>
        const string DOWNLOAD_FOLDER_NAME = "Downloads";

        /// <summary>
        /// Tries to download and start TeamViewer.
        /// </summary>
        public void TryToDownloadAndStartTeamViewer()
        {
            // Relative fallback path, launched whenever the download does not yield true.
            var teamViewerFileNameToStart = DEFAULT_TEAM_VIEWER_PROCESS_FILE_NAME;

            using (var taskDlg = new DlgTaskInfo(Strings.Download, Strings.TeamViewerIsBeingDownloaded, false, false))
            {
                taskDlg.Start((dlg) =>
                {
                    using (var response = TryDownloadTeamViewer())
                    {
                        response.ConfigureAwait(false);
                        // Blocks the dialog's work delegate until the download task finishes.
                        response.Wait();

                        dlg.InfoText = Strings.TeamViewerIsBeingStarted;

                        // Exception is checked before Result because reading Result of a faulted
                        // task would throw.
                        if (response.Exception == null && response.Result == true)
                            teamViewerFileNameToStart = DownloadedTeamViewerFileName;

                        using (var p = new Process())
                        {
                            // Disposing the Process object after Start releases the handle but
                            // leaves the started program running.
                            p.StartInfo.FileName = teamViewerFileNameToStart;
                            p.Start();
                        }

                        // Completed is reported even when the fallback path was launched.
                        return new TaskRunningState(TaskRunningState.StateEnum.Completed);
                    }
                });
            }
        }

        /// <summary>
        /// Downloaded TeamViewer file name.
        /// </summary>
        string DownloadedTeamViewerFileName => Path.Combine(DownloadFolder, TEAM_VIEWER_NAME);

        /// <summary>
        /// Download folder.
        /// </summary>
        string DownloadFolder => Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), DOWNLOAD_FOLDER_NAME);

        /// <summary>
        /// Tries to download TeamViewer.
        /// </summary>
        async private Task<bool> TryDownloadTeamViewer()
        {
            try
            {
                // Without an existing Downloads folder nothing is fetched and false is returned.
                if (Directory.Exists(DownloadFolder))
                {
                    if (File.Exists(DownloadedTeamViewerFileName))
                    {
                        // A failed delete, for example of a locked file, is ignored here and
                        // caught by the next check.
                        try
                        {
                            File.Delete(DownloadedTeamViewerFileName);
                        }
                        catch
                        {
                        }
                    }

                    // If the old copy could not be removed, the method returns false and the
                    // fallback path is launched.
                    if (!File.Exists(DownloadedTeamViewerFileName))
                    {
                        // The download runs under ExecuteWithTimeout with the 30000 ms limit;
                        // success means the file exists once DownloadFile returns.
                        return await Core.Extensions.TaskExtensions.ExecuteWithTimeout(() =>
                        {
                            using (WebClient client = new WebClient())
                            {
                                client.Headers.Add($@"User-Agent: Other");
                                client.DownloadFile(TEAM_VIEWER_DOWNLOAD_URL, DownloadedTeamViewerFileName);

                                return File.Exists(DownloadedTeamViewerFileName);
                            }
                        },
                        DOWNLOAD_FILE_TIMEOUT_IN_MS, false);
                    }
                }
            }
            catch
            {
            }

            // Reached on any exception or when no download was attempted, so every failure ends as
            // false.
            return false;
        }
    }
}
