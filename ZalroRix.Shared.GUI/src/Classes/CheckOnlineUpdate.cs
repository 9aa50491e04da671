/*
 * Checks for program updates, downloads them and either installs them at once or saves them for
 * the next start. CheckForUpdatesOnNova asks the license server directly and shows its own
 * dialogs. The BackgroundWorker path runs SearchForUpdates on the worker, then
 * ProcessUpdateCheckResult, which can re-arm the same worker with DownloadUpdates and
 * ProcessDownloadResult. That last step either copies the files and exits, or stores the update
 * infos as base64 XML in the user config, where CheckForDeferredUpdates and GetDeferredUpdate read
 * them back. The completion handlers share UserContext.OnlineTransactionsAllowed, the onlineUpdate
 * field and installWhenDownloaded, so the search must finish before download or install.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.Core;
using System.Runtime.InteropServices;
using System.Net.Sockets;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.Core.Init;
using System.Xml;
using System.Web.Compilation;
using System.Xml.XPath;
using System.Threading;
using ZalroRix.Shared.DAL.DalWelletro;
using WelleTro.SELLAZAUpdate.Client;
using WelleTro.SELLAZAUpdate.Shared;
using System.Windows.Forms;
using System.ComponentModel;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using System.Drawing;
using System.Text.RegularExpressions;
using Version = System.Version;

namespace ZalroRix.Shared.GUI.Classes
{
	// für die Updateüberprüfung
	public class CheckOnlineUpdate
	{
		/// <summary>
		/// Each method returns true when the handler has fully dealt with the case. Callers negate
		/// the result, so true suppresses the built-in error dialog or the default install, save
		/// and dialog steps.
		/// </summary>
		public interface IUpdateResultHandler
		{
			bool ProcessError(Exception e);

			bool ProcessUpdateInfos(WelleTro.SELLAZAUpdate.Shared.UpdateInfos updateInfo);

			bool ProcessDownload(WelleTro.SELLAZAUpdate.Shared.UpdateInfos updateInfo);
		}

		/// <summary>
		/// Created by SearchForUpdates on the worker thread and reused later by DownloadUpdates and
		/// the instance InstallUpdate, so a search must have run first.
		/// </summary>
		private volatile WelleTro.SELLAZAUpdate.Client.OnlineUpdate onlineUpdate = null;
		/// <summary>
		/// May be null; UpdateProgress and StopPatchDownload then do nothing.
		/// </summary>
		private readonly BackgroundWorker bg;
		private readonly bool showUserDialogs;
		private readonly bool showSystemNews;
		private readonly ApplicationInfo.InfoType infoType;
		/// <summary>
		/// Set to true only when the user accepts the changes dialog in ProcessUpdateCheckResult.
		/// ProcessDownloadResult reads it to choose between installing now and saving for the next
		/// start. A No to the confirmation box resets it.
		/// </summary>
		private bool installWhenDownloaded = false;
		/// <summary>
		/// Percent where the download starts when search progress is included. The search takes
		/// 0..10 and the download is scaled into 10..100.
		/// </summary>
		private const int DownloadProgressStart = 10;
		private readonly IUpdateResultHandler updateResultHandler;

		public CheckOnlineUpdate(BackgroundWorker bg, bool showUserDialogs, bool showSystemNews, IUpdateResultHandler updateResultHandler, ApplicationInfo.InfoType? infoType)
		{
			this.bg = bg;
			this.showUserDialogs = showUserDialogs;
			this.showSystemNews = showSystemNews;
			this.updateResultHandler = updateResultHandler;
			// A null infoType falls back to the online-update type stored in the user context.
			this.infoType = infoType ?? UserContext.Instance.OnlineUpdate;
			this.IncludeDownloadInfoProgress = true;
			this.AutoStartDownload = true;
			this.IgnoreDeferredPatch = false;
		}

		/// <summary>
		/// When true, the search reports 0 and 10 or 100, and download progress is scaled from 10.
		/// When false, the download reports its raw percentage starting at 0.
		/// </summary>
		public bool IncludeDownloadInfoProgress { get; set; }
		/// <summary>
		/// Read by ProcessUpdateCheckResult to decide whether a found update is downloaded right
		/// after the check.
		/// </summary>
		public bool AutoStartDownload { get; set; }
		/// <summary>
		/// When true, an update whose first patch ID equals that of the update saved for the next
		/// start counts as not available.
		/// </summary>
		public bool IgnoreDeferredPatch { get; set; }
		/// <summary>
		/// OR-ed into the app info's patch state before the search; null leaves the state
		/// unchanged.
		/// </summary>
		public int? PatchStateFlags { get; set; }

		/// <summary>
		/// Supplies proxy credentials to the update client. All fields are static and guarded by
		/// ProxyLock, so only one proxy dialog is open at a time across all threads and instances.
		/// </summary>
		protected class ClientCallbackHandler : CallbackHandler
		{
			private delegate void ProxyAuthInvoker(DlgProxy currProxyDlg, string hostname, out string password, out string username);

			/// <summary>
			/// Dialog currently shown, or null when none is open; other callers wait while it is
			/// set.
			/// </summary>
			private static DlgProxy activeProxy = null;

			/// <summary>
			/// Result of the last dialog, handed to callers that waited. It is null after a cancel.
			/// </summary>
			private static string lastUserName = null;

			private static string lastPassword = null;

			private static readonly object ProxyLock = new object();

			/// <summary>
			/// The first caller creates the dialog and shows it after leaving the lock. Concurrent
			/// callers block in Monitor.Wait until PulseAll, then reuse the stored credentials
			/// instead of opening a second dialog.
			/// </summary>
			public void GetProxyAuthentification(string hostname, out string password, out string username, int retryCount,
				string requestUrl)
			{
				DlgProxy newProxy = null;
				password = null;
				username = null;
				lock (ProxyLock)
				{
					if (activeProxy == null)
					{
						newProxy = new DlgProxy(hostname);
						activeProxy = newProxy;
					}
					else
					{
						while (activeProxy != null) Monitor.Wait(ProxyLock);
						// Reached only after the showing thread has cleared activeProxy and
						// pulsed. The credentials were stored under the same lock, so they are
						// complete here.
						username = lastUserName;
						password = lastPassword;
					}
				}
				// Shown outside the lock, so ProxyLock is not held while the modal dialog waits
				// for the user.
				if (newProxy != null)
				{
					ShowProxyAuthentification(newProxy, hostname, out password, out username);
				}
			}

			/// <summary>
			/// Marshals itself onto the dialog's UI thread when needed. The out values come back
			/// through the args array, because Invoke copies by-ref results into it; the two empty
			/// strings only fill those slots.
			/// </summary>
			private void ShowProxyAuthentification(DlgProxy currProxyDlg, string hostname, out string password, out string username)
			{
				if (currProxyDlg.InvokeRequired)
				{
					ProxyAuthInvoker authInvoker = ShowProxyAuthentification;
					object[] args = { currProxyDlg, hostname, "", "" };
					currProxyDlg.Invoke(authInvoker, args);
					password = (string)args[2];
					username = (string)args[3];
					return;
				}
				var mainWin = UserContext.Instance.MainWindow;
				currProxyDlg.StartPosition = FormStartPosition.CenterScreen;
				// Centres the dialog over a visible main window, otherwise on the screen. Example:
				// main window at X=100, width 800, dialog width 300 gives X = 100 + 400 - 150 =
				// 350.
				if (mainWin != null && mainWin.Visible)
				{
					currProxyDlg.Location = new System.Drawing.Point(mainWin.Location.X + mainWin.Width / 2 - currProxyDlg.Width / 2,
						mainWin.Location.Y + mainWin.Height / 2 - currProxyDlg.Height / 2);
					currProxyDlg.StartPosition = FormStartPosition.Manual;
				}
				DialogResult result = currProxyDlg.ShowDialog(null);
				// Reset before the check, so any result other than OK yields null credentials.
				password = null;
				username = null;
				if (result == DialogResult.OK)
				{
					password = currProxyDlg.ProxyPassword;
					username = currProxyDlg.ProxyUserName;
				}
				// Clearing activeProxy and pulsing must happen together under the lock. Without
				// that, waiters would never wake, and the next request could not open a new
				// dialog.
				lock (ProxyLock)
				{
					activeProxy = null;
					lastPassword = password;
					lastUserName = username;
					Monitor.PulseAll(ProxyLock);
				}
			}
		}

		/// <summary>
		/// A single shared instance, so the proxy serialization spans every CheckOnlineUpdate.
		/// </summary>
		private static readonly CallbackHandler Handler = new ClientCallbackHandler();

		public bool Run()
		{
			// Uses the static license-server check, not the worker; the "no updates" and
			// maintenance message stays off.
			return CheckForUpdatesOnNova(false);
		}

		public bool Run(bool showMaintenanceEnd)
		{
			// Same check; showMaintenanceEnd decides whether the maintenance-end dialog or the "no
			// updates" box appears when nothing is found.
			return CheckForUpdatesOnNova(showMaintenanceEnd);
		}

		/// <summary>
		/// Only requests cancellation. The running download sees it through CancellationPending in
		/// ProcessDownloadUpdate. Returns false when there is no worker or it is idle.
		/// </summary>
		public bool StopPatchDownload()
		{
			if (bg != null && bg.IsBusy)
			{
				bg.CancelAsync();
				return true;
			}
			return false;
		}

		#region Rest

		/// <summary>
		/// DoWork handler for the search. It sets the UI culture on the worker thread so localized
		/// strings and messages match the user's language. e.Result becomes the UpdateInfos, or
		/// null when the server returned nothing.
		/// </summary>
		private void SearchForUpdates(object sender, DoWorkEventArgs e)
		{
			UserContext.Instance.SetCurrentThreadUICulture();

			// Removed again in ProcessUpdateCheckResult or ProcessDownloadResult. Removal matches
			// because the same static method is the target.
			WelleTro.SELLAZAUpdate.Client.EventCenter.EventMessage += new WelleTro.SELLAZAUpdate.Client.EventCenter.EventMessageHandler(OnOnlineUpdateMessage);
			if (IncludeDownloadInfoProgress)
			{
				UpdateProgress(0, Strings.OnlineUpdateSearchInProgress);
			}
			var appInfo = CreateAppInfo(infoType);
			if (PatchStateFlags != null)
			{
				// A null patch state counts as 0. Example: state 2 with flags 4 becomes 6.
				appInfo.SetPatchState(appInfo.PatchState.GetValueOrDefault() | PatchStateFlags.Value);
			}
			string updateUrl = GetUpdateUrl();
			// Kept in the field because DownloadUpdates and InstallUpdate need this same instance
			// later.
			onlineUpdate = new WelleTro.SELLAZAUpdate.Client.OnlineUpdate(appInfo);
			var updateInfo = onlineUpdate.GetUpdate(updateUrl, GetCallbackHandler());
			if (updateInfo != null && updateInfo.UpdatesAvailable)
			{
				if (IncludeDownloadInfoProgress)
				{
					// Here the user object is the UpdateInfos itself, while other reports pass a
					// string or null. Progress listeners must cope with all three.
					UpdateProgress(DownloadProgressStart, updateInfo);
				}
			}
			else
			{
				LogManager.Instance.WriteLogMsg(ZalroRix.Shared.Core.Log.LogManager.LogLevel.Info,
					LogManager.LogType.Programmbetrieb, Strings.NO_UPDATES_AVAILABLE);
				if (IncludeDownloadInfoProgress)
				{
					UpdateProgress(100, Strings.NO_UPDATES_AVAILABLE);
				}
			}
			e.Result = updateInfo;
		}

		/// <summary>
		/// DoWork handler for the download. Its argument is the UpdateInfos found by the search.
		/// The result is set first, so the completion handler gets back the same infos it started
		/// with.
		/// </summary>
		private void DownloadUpdates(object sender, DoWorkEventArgs e)
		{
			UserContext.Instance.SetCurrentThreadUICulture();
			var updateInfos = (WelleTro.SELLAZAUpdate.Shared.UpdateInfos)e.Argument;
			e.Result = updateInfos;
			string updateUrl = GetUpdateUrl();
			if (IncludeDownloadInfoProgress)
			{
				UpdateProgress(DownloadProgressStart, Strings.OnlineUpdateDownloadInProgress);
			}
			else
			{
				UpdateProgress(0, Strings.OnlineUpdateDownloadInProgress);
			}
			// Makes the log viewer visible so update-client messages can be followed during the
			// download.
			ZalroRix.Shared.Core.EventCenter.FireChangeLogViewerVisible(true);
			// ProcessDownloadUpdate is called with the raw percentage and returns false once
			// cancellation is pending.
			onlineUpdate.DownloadUpdate(updateUrl, updateInfos, GetCallbackHandler(), ProcessDownloadUpdate);
			UpdateProgress(100, Strings.OnlineUpdateDownloadCompleted);
		}

		/// <summary>
		/// ReportProgress throws when WorkerReportsProgress is false, so reports are dropped when
		/// there is no worker or reporting is off.
		/// </summary>
		private void UpdateProgress(int progress, object userObject)
		{
			if (bg != null
				&& bg.WorkerReportsProgress)
			{
				bg.ReportProgress(progress, userObject);
			}
		}

		/// <summary>
		/// Maps the raw percentage and clamps it to 0..100. Example with scaling: 50 gives 10 +
		/// 90*50/100 = 55, and 33 gives 10 + 29 = 39 by integer division. Without scaling the value
		/// passes through, so 120 becomes 100.
		/// </summary>
		private bool ProcessDownloadUpdate(int progress)
		{
			if (bg.CancellationPending)
			{
				return false;
			}
			var displayProgress = IncludeDownloadInfoProgress ?
				DownloadProgressStart + (90 * progress / 100)
				: progress;

			UpdateProgress(Math.Min(100, Math.Max(0, displayProgress)), null);
			return true;
		}

		/// <summary>
		/// Builds minimal app info and adds the last news time. If loading that time fails, the
		/// failure is logged and the field keeps its default. Also used by CheckForDeferredUpdates.
		/// </summary>
		public static ApplicationInfo CreateAppInfo(ApplicationInfo.InfoType infoType)
		{
			var appInfo = ProductInformation.CreateMinimalAppInfo();
			try
			{
				appInfo.LastUpdateNewsTime = CommonAppPropertiesLoader.LastOnlineUpdate;
			}
			catch (Exception lastUpdateNewsException)
			{
				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Notice, LogManager.LogType.FileOperation,
					lastUpdateNewsException);
			}
			appInfo.InfoTypeRequest = infoType;
			return appInfo;
		}

		private static string GetUpdateUrl()
		{
			return InfoUrl.GetUrlFromKey("OnlineUpdateURL_Prod");
		}

		private static string GetAppUpdaterPath()
		{
			// Destination folder for the copied update files, below the program's startup folder.
			return System.IO.Path.Combine(Application.StartupPath, "AppUpdater");
		}

		/// <summary>
		/// Completion handler for the download. It removes its own handlers so the worker can be
		/// reused. The finally block re-enables online transactions on every path, including
		/// errors, a declined install and the exit path.
		/// </summary>
		private void ProcessDownloadResult(object sender, RunWorkerCompletedEventArgs e)
		{
			try
			{
				var currBackgroundWorker = sender as BackgroundWorker;
				currBackgroundWorker.DoWork -= new DoWorkEventHandler(DownloadUpdates);
				currBackgroundWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(ProcessDownloadResult);
				WelleTro.SELLAZAUpdate.Client.EventCenter.EventMessage -= new WelleTro.SELLAZAUpdate.Client.EventCenter.EventMessageHandler(OnOnlineUpdateMessage);

				if (e.Error != null)
				{
					var exceptionProcessed = true;
					if (updateResultHandler != null)
					{
						exceptionProcessed = !updateResultHandler.ProcessError(e.Error);
					}
					if (exceptionProcessed)
					{
						// The worker's Container is cast to serve as the owner of the error
						// dialog.
						ProcessOnlineUpdateException(Strings.ERROR_IN_ONLINEUPDATE, e.Error, (IWin32Window)currBackgroundWorker.Container, showUserDialogs);
					}
				}
				else
				{
					var updateInfos = e.Result == null ? null
						: (WelleTro.SELLAZAUpdate.Shared.UpdateInfos)e.Result;
					var userContinue = true;
					if (updateResultHandler != null)
					{
						userContinue = !updateResultHandler.ProcessDownload(updateInfos);
					}
					if (userContinue)
					{
						if (installWhenDownloaded)
						{
							// A No answer cancels the install, and the code falls through to
							// saving the update for the next start.
							var confirmationMessage = GetConfirmationMsg(updateInfos);
							if (string.IsNullOrEmpty(confirmationMessage))
							{
								confirmationMessage = Strings.OnlineUpdateStartInstallQuestion;
							}
							if (MessageBox.Show(GuiUtilities.GetDialogOwner(),
								confirmationMessage, Strings.OnlineUpdateStartInstallTitle,
								MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)
								!= DialogResult.Yes)
							{
								installWhenDownloaded = false;
							}
						}
						if (installWhenDownloaded)
						{
							// Only a successful copy ends the application. On failure nothing is
							// saved and the update is not kept.
							if (InstallUpdate(updateInfos))
							{
								// Warning: "safe exit" might hang on patch installed
								// Warning: "safe exit" is very dangerous on patch installation
								// No "safe exit" indicator -> e.g. useless warning on next online update: "[12:28:02:779 Programmbetrieb     ] Vorheriger Online Update-Vorgang wurde nicht sauber beendet."
								UserContext.Instance.SuppressSafeOnExit = true;
								Application.Exit();
								return;
							}
						}
						else // Save for next application start
						{
							// Writes the update XML to memory, encodes it as base64 and stores it
							// under Installer/UpdateInfo in the user config. GetDeferredUpdate
							// reverses this.
							using (var memStream = new System.IO.MemoryStream())
							{
								var xwriter = XmlWriter.Create(memStream);
								updateInfos.XmlDoc.WriteTo(xwriter);
								xwriter.Close();
								string value = Convert.ToBase64String(memStream.ToArray());
								ZalroRix.Shared.Core.Utilities.WriteProfileString("Installer", "UpdateInfo", value, UserContext.Instance.XmlConfig);
							}
						}
					}
				}
			}
			finally
			{
				UserContext.Instance.OnlineTransactionsAllowed = true;
			}
		}

		/// <summary>
		/// Reads the confirmation text of the last update file. English, French and Italian use
		/// their own field, and any other language or an empty text falls back to the German field.
		/// An empty German text becomes null, so the caller uses its default question. Example:
		/// French with an empty ConfirmFr and ConfirmDe "X" returns "X". Returns null when there
		/// are no infos or no files.
		/// </summary>
		internal static string GetConfirmationMsg(WelleTro.SELLAZAUpdate.Shared.UpdateInfos updateInfos)
		{
			var msg = (string)null;
			if (updateInfos != null && updateInfos.NumberOfUpdateFiles > 0)
			{
				var lastFileInfo = updateInfos.UpdateFileInfos[updateInfos.NumberOfUpdateFiles - 1];
				switch (UserContext.Instance.Language)
				{
					case ZalroRix.Shared.Core.Constants.UserLanguage.English:
						msg = lastFileInfo.ConfirmEn;
						break;
					case ZalroRix.Shared.Core.Constants.UserLanguage.French:
						msg = lastFileInfo.ConfirmFr;
						break;
					case ZalroRix.Shared.Core.Constants.UserLanguage.Italian:
						msg = lastFileInfo.ConfirmIt;
						break;
				}
				if (string.IsNullOrEmpty(msg))
				{
					msg = lastFileInfo.ConfirmDe;
				}
				if (string.IsNullOrEmpty(msg))
				{
					msg = null;
				}
			}
			return msg;
		}

		/// <summary>
		/// Completion handler for the search. The flag written in finally starts true. It is turned
		/// off while an update is pending and back on when the user declines or elevation is
		/// needed. After an accepted download it stays off until ProcessDownloadResult turns it on.
		/// </summary>
		private void ProcessUpdateCheckResult(object sender, RunWorkerCompletedEventArgs e)
		{
			var allowOnlineTransactions = true;
			try
			{
				var currBackgroundWorker = sender as BackgroundWorker;
				currBackgroundWorker.DoWork -= new DoWorkEventHandler(SearchForUpdates);
				currBackgroundWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(ProcessUpdateCheckResult);
				WelleTro.SELLAZAUpdate.Client.EventCenter.EventMessage -= new WelleTro.SELLAZAUpdate.Client.EventCenter.EventMessageHandler(OnOnlineUpdateMessage);

				if (e.Error != null)
				{
					var exceptionProcessed = true;
					if (updateResultHandler != null)
					{
						exceptionProcessed = !updateResultHandler.ProcessError(e.Error);
					}
					if (exceptionProcessed)
					{
						ProcessOnlineUpdateException(Strings.ERROR_IN_ONLINEUPDATE, e.Error, (IWin32Window)currBackgroundWorker.Container, showUserDialogs);
					}
				}
				else
				{
					var updateInfos = e.Result == null ? null
						: (WelleTro.SELLAZAUpdate.Shared.UpdateInfos)e.Result;
					var userContinue = true;
					if (updateResultHandler != null)
					{
						userContinue = !updateResultHandler.ProcessUpdateInfos(updateInfos);
					}
					var updateAvailable = updateInfos != null
						&& updateInfos.UpdatesAvailable;
					if (updateAvailable
						&& IgnoreDeferredPatch)
					{
						// Compares only the patch ID of the first update file, and only when both
						// sides have at least one file.
						var deferredUpdate = CheckOnlineUpdate.GetDeferredUpdate();
						if (deferredUpdate != null
							&& deferredUpdate.NumberOfUpdateFiles > 0
							&& updateInfos.NumberOfUpdateFiles > 0
							&& deferredUpdate.UpdateFileInfos[0].PatchID
								== updateInfos.UpdateFileInfos[0].PatchID)
						{
							updateAvailable = false;
						}
					}

					if (updateAvailable)
					{
						allowOnlineTransactions = false;
						installWhenDownloaded = false;
						if (userContinue)
						{
							// When elevation is needed the user is told and nothing is downloaded.
							// The return still runs finally with transactions allowed.
							if (ShowRunAsAdministrator())
							{
								allowOnlineTransactions = true;
								return;
							}
							// Defaults to No, so a dialog that throws counts as declined; the
							// exception is only logged.
							DialogResult result = DialogResult.No;
							try
							{
								var dlgChanges = new DlgOnlineUpdateChanges(updateInfos, true, true);
								result = dlgChanges.ShowDialog(GuiUtilities.GetDialogOwner());
							}
							catch (Exception exception)
							{
								LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error,
									LogManager.LogType.FileOperation, null, exception);
							}
							if (result == DialogResult.Yes)
							{
								installWhenDownloaded = true;
							}
							else
							{
								allowOnlineTransactions = true;
							}
						}
						// Runs even when the user declined or the result handler took over;
						// without a later install the download is saved for the next start. The
						// download handlers replace the search handlers removed above, and the
						// same worker is restarted.
						if (!currBackgroundWorker.IsBusy && AutoStartDownload)
						{
							currBackgroundWorker.DoWork += new DoWorkEventHandler(DownloadUpdates);
							currBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ProcessDownloadResult);
							WelleTro.SELLAZAUpdate.Client.EventCenter.EventMessage += new WelleTro.SELLAZAUpdate.Client.EventCenter.EventMessageHandler(OnOnlineUpdateMessage);
							currBackgroundWorker.RunWorkerAsync(updateInfos);
						}
					}
					else
					{
						if (showUserDialogs & userContinue)
						{
							// A maintenance end earlier than the current UTC time shows the
							// maintenance dialog instead of the "no updates" box.
							DateTime? maintenanceDateTime = LicenseKeyChecker.GetMaintenanceEnd();
							if (maintenanceDateTime != null && maintenanceDateTime < DateTime.UtcNow)
							{
								DlgMaintenanceEnd dlgMaintEnd = new DlgMaintenanceEnd();
								dlgMaintEnd.Show();
							}
							else
							{
								MessageBox.Show(GuiUtilities.GetDialogOwner(),
								Strings.NO_UPDATES_AVAILABLE, Strings.ONLINE_UPDATE,
								MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
							}
						}
						if ((showSystemNews && updateInfos != null) && userContinue)
						{
							var news = updateInfos.GetSystemNews();
							// News are shown only when their content is not null. The news time is
							// recorded before the dialog opens.
							if (((TextContent)news).Content != null)
							{
								UpdateLastUpdateNewsTime();
								var dlg = new DlgBrowserMessage(((TextContent)news).Content, ".xml", Strings.SystemNewsWindowTitle, true, null);
								{
									var mainWindow = UserContext.Instance.MainWindow;
									// Prefers the main window as owner while it is visible and not
									// being disposed.
									var dialogOwner = (mainWindow != null && mainWindow.Visible && !mainWindow.Disposing) ? mainWindow : GuiUtilities.GetDialogOwner();
									if (dialogOwner != null)
									{
										dlg.StartPosition = FormStartPosition.Manual;
										var ownerBounds = dialogOwner.Bounds;
										var screenBounds = Screen.GetWorkingArea(dialogOwner);
										// Places the news dialog at the lower right of its owner,
										// clipped to the working area. Example: owner right edge
										// 1200, screen right 1920, dialog width 400 gives X = 800;
										// an owner right edge of 2000 is clipped to 1920, giving
										// 1520.
										dlg.Location = new System.Drawing.Point(Math.Min(ownerBounds.Right, screenBounds.Right) - dlg.Width, Math.Min(ownerBounds.Bottom, screenBounds.Bottom) - dlg.Height);
									}
									dlg.Show(dialogOwner);
								}
							}
						}
					}
				}
			}
			finally
			{
				UserContext.Instance.OnlineTransactionsAllowed = allowOnlineTransactions;
			}
		}

		private void UpdateLastUpdateNewsTime()
		{
			// Flag test: the time is saved only when the requested info type includes NEWS. A save
			// failure is logged as a notice.
			if ((infoType & ApplicationInfo.InfoType.NEWS) == ApplicationInfo.InfoType.NEWS)
			{
				try
				{
					CommonAppPropertiesLoader.LastOnlineUpdate = DateTime.Now;
				}
				catch (Exception saveTimeException)
				{
					LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Notice, LogManager.LogType.FileOperation,
						"Save UpdateNewsTime failed.", saveTimeException);
				}
			}
		}

		/// <summary>
		/// Shows message, if admin start needed
		/// </summary>
		public static bool ShowRunAsAdministrator()
		{
			// Returns true when the client reports that elevation is needed and the message was
			// shown; callers then stop the update.
			bool runAsAdmin = false;
			if (OnlineUpdate.NeedRunAsAdminstrator())
			{
				MessageBox.Show(GuiUtilities.GetDialogOwner(), Strings.PleaseRunAsAdministrator, String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
				runAsAdmin = true;
			}
			return runAsAdmin;
		}

		public bool InstallUpdate(WelleTro.SELLAZAUpdate.Shared.UpdateInfos updateInfos)
		{
			return InstallUpdate(updateInfos, onlineUpdate);
		}

		/// <summary>
		/// Copies the update files into the AppUpdater folder and returns whether that worked. A
		/// validation failure shows and logs the reason and returns false without a retry. The
		/// native error 0x4C7 is only logged and also returns false. Any other exception asks the
		/// user, and Yes repeats the whole copy.
		/// </summary>
		private static bool InstallUpdate(WelleTro.SELLAZAUpdate.Shared.UpdateInfos updateInfos, WelleTro.SELLAZAUpdate.Client.OnlineUpdate onlineUpdate)
		{
			string updateUrl = GetUpdateUrl();
			var result = false;
			bool runAgain;
			string reason = null;

			do
			{
				runAgain = false;
				try
				{
					result = onlineUpdate.CopyUpdateFilesToDestination(updateUrl, updateInfos, GetAppUpdaterPath(), out reason);
					if (!result)
					{
						MessageBox.Show(string.Format(Strings.OnlineUpdateValidationFailed, reason), Strings.OnlineUpdateStartInstallFailedCaption);
						LogManager.Instance.WriteLogMsg(ZalroRix.Shared.Core.Log.LogManager.LogLevel.Info, ZalroRix.Shared.Core.Log.LogManager.LogType.FileOperation, reason);
					}
				}
				catch (Exception ex)
				{
					if (ex is Win32Exception && ((Win32Exception)ex).NativeErrorCode == 0x4C7)
					{
						// Cancel privileged run
						LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Notice, LogManager.LogType.FileOperation,
							Strings.OnlineUpdateStartInstallFailedCaption, ex);
					}
					else
					{
						LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Programmbetrieb,
							Strings.OnlineUpdateStartInstallFailedCaption, ex);

						if (MessageBox.Show(string.Format(Strings.OnlineUpdateStartInstallFailed, ex.Message),
							Strings.OnlineUpdateStartInstallFailedCaption,
							MessageBoxButtons.YesNo) == DialogResult.Yes)
						{
							runAgain = true;
						}
					}
				}
			} while (runAgain);
			return result;
		}

		public static WelleTro.SELLAZAUpdate.Shared.AddressInfo GetCustomerAddress(string licenseKey)
		{
			// The license server from the init environment, when set, overrides the one in the
			// user context.
			var url1 = UserContext.Instance.NovaLicenseServer;
			var url2 = InitEnvironment.GetLicenseServer();
			if (!string.IsNullOrEmpty(url2))
			{
				url1 = url2;
			}
			var novaAddressResult = ZalroRix.Shared.Core.NovaClient.GetAddressInfoForPayMaker(url1, licenseKey);
			// Uses the license server's answer only when it has an e-mail address; otherwise it
			// asks the update service with the shared callback handler.
			if (novaAddressResult.EMail != null)
			{
				return new AddressInfo(novaAddressResult.LicenseKey, novaAddressResult.EMail,
					novaAddressResult.OxCustNr, novaAddressResult.Enterprise, novaAddressResult.FirstName,
					novaAddressResult.LastName, novaAddressResult.Street, novaAddressResult.StreetNr,
					novaAddressResult.Annex, novaAddressResult.City, novaAddressResult.Zip,
					novaAddressResult.Tel, novaAddressResult.Fax, novaAddressResult.Title,
					novaAddressResult.Title, novaAddressResult.Title, novaAddressResult.Title,
					novaAddressResult.Title);
			}
			string updateUrl = GetUpdateUrl();
			return OnlineUpdate.GetAddressInfo(licenseKey, updateUrl, GetCallbackHandler());
		}

		/// <summary>
		/// Decodes the base64 XML written by ProcessDownloadResult. An empty entry gives null.
		/// Invalid XML and any other failure, such as bad base64, are logged and also give null.
		/// </summary>
		private static WelleTro.SELLAZAUpdate.Shared.UpdateInfos GetDeferredUpdate()
		{
			var updateInfoString = UserContext.Instance.XmlConfig.Settings["Installer"]["UpdateInfo"].Value;
			WelleTro.SELLAZAUpdate.Shared.UpdateInfos result = null;
			if (!string.IsNullOrEmpty(updateInfoString))
			{
				try
				{
					using (var memStream = new System.IO.MemoryStream(Convert.FromBase64String(updateInfoString)))
					{
						var readUpdateInfo = new WelleTro.SELLAZAUpdate.Shared.UpdateInfos();
						var document = new System.Xml.XmlDocument();
						document.Load(memStream);
						readUpdateInfo.Load(document.DocumentElement);
						result = readUpdateInfo;
					}
				}
				catch (System.Xml.XmlException xe)
				{
					LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.FileOperation,
						"Update-Info ignoriert. Ungültiges UpdateInfo-Xml", xe);
				}
				catch (Exception ex)
				{
					LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error,
						LogManager.LogType.FileOperation, "Fehler bei Update-Info-Verarbeitung.", ex);
				}
			}
			return result;
		}

		/// <summary>
		/// Startup check of a saved update. It returns true only when the files were copied for
		/// installation, with safe-exit handling suppressed.
		/// </summary>
		public static bool CheckForDeferredUpdates()
		{
			var result = false;
			bool deleteDeferredUpdate = false;
			try
			{
				var updateInfos = GetDeferredUpdate();
				if (updateInfos != null && updateInfos.UpdatesAvailable)
				{
					// Set as soon as a saved update exists, so the entry is removed after a
					// version mismatch, a failed validation or an exception too. Declining the
					// install dialog clears this flag and keeps the entry for the next start.
					deleteDeferredUpdate = true;
					var appInfo = CreateAppInfo(ApplicationInfo.InfoType.PATCH_IMMEDIATELY);
					// Compare program version (validates patches, which could install updates on older versions)
					if (appInfo.ProgramVersion == updateInfos.PrgVersion)
					{
						var onlineUpdate = new WelleTro.SELLAZAUpdate.Client.OnlineUpdate(appInfo);
						string reason = null;
						if (onlineUpdate.ValidateDownloadInfos(updateInfos, out reason))
						{
							bool continueToInstall = true;
							// Prompt additional applying before silient exit / restart (which has security issues)
							// In addition it is a nice feature to know when an update was installed. (We log the time in the file cache.)
							using (var dlgInstall = new DlgInstallUpdate(updateInfos))
							{
								if (dlgInstall.ShowDialog() != System.Windows.Forms.DialogResult.OK)
								{
									continueToInstall = false;
									deleteDeferredUpdate = false;
								}
							}
							if (continueToInstall && InstallUpdate(updateInfos, onlineUpdate))
							{
								// Skip OnExit
								UserContext.Instance.SuppressSafeOnExit = true;
								result = true;
							}
						}
						else
						{
							LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.FileOperation,
								"Update wurde ignoriert, da Validierung der Update-Dateien fehlschlug: " + reason);
						}
					}
					else
					{
						LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Notice, LogManager.LogType.FileOperation,
							"Update wurde ignoriert, da Programm-Version unterschiedlich war. Update-Version:" + updateInfos.PrgVersion);
					}
				}
			}
			catch (Exception ex)
			{
				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error,
					LogManager.LogType.FileOperation, "Fehler bei Update-Info-Verarbeitung.", ex);
			}
			if (deleteDeferredUpdate)
			{
				try
				{
					// Remove Update-Info after evaluation (doesn't matter if successful)
					UserContext.Instance.XmlConfig.Settings["Installer"]["UpdateInfo"].SetValue(string.Empty, true);
				}
				catch (Exception ex)
				{
					LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Notice, LogManager.LogType.FileOperation,
						"Remove Update-Info failed.", ex);
				}
			}
			return result;
		}

		/// <summary>
		/// Method for new Online-Update over NOVA Infoserver
		/// </summary>
		public static bool CheckForUpdatesOnNova(bool showMaintenanceEnd = false)
		{
			// Returns true only when the user accepted an update and TryInstall was called. Every
			// other path, including an invalid license and exceptions, returns false.
			bool allowOnlineTransactions = false;
			bool deleteDeferredUpdate = false;
			try
			{
				// Only Major, Minor and Build of this version are sent. A malformed version string
				// throws and ends up in the catch below.
				Version currProductVersion = new Version(UserContext.Instance.ProgramVersion);
				LicenseInfo licInfo = LicenseKeyChecker.GetCurrentLicenseInfo();
				var productInformation = ProductInformation.Get(default(DbOpenMode));
				var serverUrl = UserContext.Instance.NovaLicenseServer;
				var serverUrl2 = InitEnvironment.GetLicenseServer();
				if (!string.IsNullOrEmpty(serverUrl2))
				{
					serverUrl = serverUrl2;
				}
				var productKind = productInformation.Product;
				// Nothing is queried unless the current license status is LICENSE_OK.
				if (licInfo != null && licInfo.Status == LicenseStatus.LICENSE_OK)
				{
					// Maps the product name to a key, trying the patterns in order, so office.3pc
					// is matched before the general office pattern that would also fit it.
					// Example: "pm6.office.3pc.x" gives "pm5.office.3pc", and both "bm" and "bm5"
					// give "bm5". Names that match no pattern keep the empty key.
					string productKeyClean = "";
					if (productKind != null)
					{
						if (Regex.IsMatch(productKind, @"^pm.?[.]home.*"))
						{
							productKeyClean = "pm5.home";
						}
						else if (Regex.IsMatch(productKind, @"^pm.?[.]office[.]3pc.*"))
						{
							productKeyClean = "pm5.office.3pc";
						}
						else if (Regex.IsMatch(productKind, @"^pm.?[.]office.*"))
						{
							productKeyClean = "pm5.office";
						}
						else if (Regex.IsMatch(productKind, @"^bm.?$"))
						{
							productKeyClean = "bm5";
						}
						else if (Regex.IsMatch(productKind, @"^cm.?(oAXL)?$"))
						{
							productKeyClean = "cm5";
						}
						else if (Regex.IsMatch(productKind, @"^pm.?[.]club.*"))
						{
							productKeyClean = "pm5.club";
						}
						else if (ProductCodes.NetbankingAlternativeNameReg.IsMatch(productInformation.Product))
						{
							productKeyClean = productInformation.Product;
						}
					}
					else
					{
						productKeyClean = "";
					}
					NovaClient.UpdateInfos updateInfo = ZalroRix.Shared.Core.NovaClient.CheckLicenseServerForUpdate(
						serverUrl, productKeyClean, productInformation.LicenseKey, currProductVersion.Major, currProductVersion.Minor, currProductVersion.Build);

					if (updateInfo != null)
					{
						if (updateInfo.UpdatesAvailable)
						{
							// A new offered update marks any saved deferred update for removal;
							// declining the dialog keeps it.
							deleteDeferredUpdate = true;
							bool showDateMaintenance = true;
							using (var dlgChanges = new DlgNovaUpdate(updateInfo))
							{
								if (dlgChanges.ShowDialog() != System.Windows.Forms.DialogResult.OK)
								{
									showDateMaintenance = false;
									deleteDeferredUpdate = false;
								}
								else
								{
									// Starts installation from the download path reported by the
									// server.
									UpdateManager.TryInstall(updateInfo.DownloadPath, true, "");
									allowOnlineTransactions = showDateMaintenance;
								}
							}

						}
						else if (showMaintenanceEnd)
						{
							DateTime? maintenanceDateTime = LicenseKeyChecker.GetMaintenanceEnd();

							if (maintenanceDateTime != null && maintenanceDateTime < DateTime.UtcNow)
							{
								DlgMaintenanceEnd dlgMaintEnd = new DlgMaintenanceEnd();
								dlgMaintEnd.Show();
							}
							else
							{
								MessageBox.Show(GuiUtilities.GetDialogOwner(),
									Strings.NO_UPDATES_AVAILABLE, Strings.ONLINE_UPDATE,
									MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
							}
						}
						// fertig
					}
				}
			}
			catch (Exception ex)
			{
				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error,
					LogManager.LogType.FileOperation, "Fehler bei Update-Info-Verarbeitung.", ex);
			}
			if (deleteDeferredUpdate)
			{
				try
				{
					// Remove Update-Info after evaluation (doesn't matter if successful)
					ZalroRix.Shared.Core.Utilities.WriteProfileString("Installer", "UpdateInfo", string.Empty, UserContext.Instance.XmlConfig);
				}
				catch (Exception ex)
				{
					LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.FileOperation,
						"Remove Update-Info failed.", ex);
				}
			}
			return allowOnlineTransactions;
		}

		/// <summary>
		/// Maps update-client events to log levels: Warning goes to Notice, Information to Info,
		/// and every other entry type to Error.
		/// </summary>
		public static void OnOnlineUpdateMessage(string message, EventLogEntryType type)
		{
			LogManager.Instance.WriteLogMsg(
				type == EventLogEntryType.Warning ? LogManager.LogLevel.Notice
					: (type == EventLogEntryType.Information ? LogManager.LogLevel.Info : LogManager.LogLevel.Error),
				LogManager.LogType.Programmbetrieb, message);
		}

		/// <summary>
		/// Call this function to make sure, no transactions are performed while actually working in the catalog.
		/// </summary>
		/// <returns>True if online transactions are allowed, false if the user cancelled.</returns>
		public static bool OnlineTransactionsAllowed()
		{
			// Keeps asking while online transactions are blocked; Retry checks again and any other
			// answer returns false. The flag is released in the finally blocks of the completion
			// handlers.
			while (!UserContext.Instance.OnlineTransactionsAllowed)
			{
				if (MessageBox.Show(Strings.String145, Strings.String146,
					MessageBoxButtons.RetryCancel, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2)
					!= System.Windows.Forms.DialogResult.Retry)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Checks if an Internet connection is available
		/// </summary>
		/// <returns>True = Connection, False = No Connection</returns>
		public static bool CheckConnection()
		{
			bool isConnected = true;

			// Shows a warning box and returns false when no connection is found.
			if (!InternetConnection.CheckInternetConnection())
			{
				MessageBox.Show(Strings.NoWebConnection, Strings.Internetverbindung, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				isConnected = false;
			}
			return isConnected;
		}

		public static void ProcessOnlineUpdateException(string mainMsg, Exception ex, IWin32Window dialogOwner, bool displayError = true)
		{
			// A user abort adds the aborted text to the message, logs it without an exception and
			// shows no dialog; the log viewer is made visible instead.
			if (ex is UserAbortedException)
			{
				mainMsg += Strings.RequestAborted;
				ex = null;
				displayError = false;
			}

			if (!displayError)
			{
				ZalroRix.Shared.Core.EventCenter.FireChangeLogViewerVisible(true);
			}

			LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Notice,
				LogManager.LogType.Programmbetrieb, mainMsg, ex);

			if (displayError)
			{
				// Exact type comparisons, so subclasses of these exceptions fall through to the
				// generic error dialog.
				if (ex.GetType() == typeof(ServerErrorException))
				{
					var msg = (mainMsg == null)
						? Strings.ServerError
						: mainMsg + "\r\n" + Strings.ServerError;
					MessageBox.Show(dialogOwner, msg, Strings.Internetverbindung, MessageBoxButtons.OK,
									MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
				}
				else
				{
					if (ex.GetType() == typeof(RequestFailedException))
					{
						// Prefers the inner exception's message, since it usually carries the
						// actual communication error.
						var innerMsg = ex.InnerException == null
							? ex.Message : ex.InnerException.Message;
						var msg = string.Format(Strings.CommunicationError, innerMsg);
						var msg1 = (mainMsg == null)
							? msg
							: mainMsg + "\r\n" + msg;
						MessageBox.Show(dialogOwner, msg1, Strings.Internetverbindung, MessageBoxButtons.OK,
										MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
					}
					else
					{
						GuiUtilities.ShowErrorMessage(mainMsg, null, ex, null, dialogOwner);
					}
				}
			}
		}

		/// <summary>
		/// Always the same static instance, so proxy prompts are shared by all update calls.
		/// </summary>
		public static CallbackHandler GetCallbackHandler()
		{
			return Handler;
		}
		#endregion
	}
}
