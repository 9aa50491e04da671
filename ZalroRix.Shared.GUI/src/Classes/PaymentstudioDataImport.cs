/*
 * Copies a user-data folder tree from a source directory into the current user-data path, and
 * separately imports older per-mandator databases. StartImport shows a modal wait window that runs
 * DoImport as background work with DoComplete as its completion handler, then returns the flag
 * DoImport sets only on reaching its end. DoImport closes all database connections and moves any
 * existing destination aside. It then copies the tree through CopyAll with progress reports and
 * deletes the moved folder. ImportCmBmLsvDatabases makes each linked mandator the current one in
 * UserContext before running its imports.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.Shared.GUI.Classes
{
	public class PaymentstudioDataImport
	{
		private readonly string sourceDataDir;
		private readonly bool showInTaskbar;
		private DlgWaitWindow waitWindow;
		/// <summary>
		/// Written on the worker thread and read on the UI thread; it stays false when DoImport
		/// throws.
		/// </summary>
		private volatile bool successful;

		public PaymentstudioDataImport(string sourceDataDir, bool showInTaskbar)
		{
			this.sourceDataDir = sourceDataDir;
			this.showInTaskbar = showInTaskbar;
		}

		public bool StartImport()
		{
			waitWindow = new DlgWaitWindow(Strings.ImportWaitMessage, true, showInTaskbar, DoImport, DoComplete);
			waitWindow.SetAnimation(Images.dbToDbTransferAnimation);
			waitWindow.ShowDialog();
			return successful;
		}

		private void DoImport(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker worker = sender as BackgroundWorker;

			// Connections are closed first because the folder holding the databases is moved and
			// overwritten next.
			DAL.DalShared.DalDBManager.CloseAllConnections();

			string sourceUserDataDir = Path.Combine(sourceDataDir, "Mandant");

			// rename existing destination directory so that we can continue to access the compressed databases
			DirectoryInfo destUserData = new DirectoryInfo(UserContext.Instance.UserDataPath);
			string destUserDataOld = null;
			if (destUserData.Exists)
			{
				destUserDataOld = Path.Combine(destUserData.Parent.FullName, destUserData.Name + ".old");
				string destUserDataOldBase = destUserDataOld;
				int n = 0;
				// Picks the first free backup name. For example, for UserData it tries
				// UserData.old, then UserData.old1, UserData.old2, and so on.
				while (Directory.Exists(destUserDataOld))
				{
					++n;
					destUserDataOld = destUserDataOldBase + n.ToString();
				}
				destUserData.MoveTo(destUserDataOld);
				// MoveTo repoints the old DirectoryInfo at the moved folder. The fresh instance
				// refers to the original path, which is now missing and is created by CopyAll.
				destUserData = new DirectoryInfo(UserContext.Instance.UserDataPath);
			}

			CopyAll(new DirectoryInfo(sourceUserDataDir), destUserData, worker);

			// now delete the previous Destinations
			if (!string.IsNullOrEmpty(destUserDataOld))
			{
				// Runs only after the copy succeeded. If CopyAll throws, the .old folder remains.
				Directory.Delete(destUserDataOld, true);
			}
			worker.ReportProgress(100);
			this.successful = true;
		}

		/// <summary>
		/// Walks the source tree breadth-first with a queue, creating each subfolder under the
		/// target and collecting every file. It then copies the files, so progress is a share of a
		/// known total.
		/// </summary>
		private static void CopyAll(DirectoryInfo source, DirectoryInfo target, BackgroundWorker worker)
		{
			// Get all files to set up progress bar correctly
			Queue<FileInfo> filesTocopy = new Queue<FileInfo>();
			Queue<DirectoryInfo> dirsTocopy = new Queue<DirectoryInfo>();
			dirsTocopy.Enqueue(source);

			// Source path length plus one separator, used to cut a path down to its relative part.
			// For example, C:\A has length 4, giving 5, so C:\A\B\C becomes B\C.
			int srcBaseLen = (source.FullName.Length + 1);
			string targetBaseName = target.ToString();

			if (!target.Exists)
			{
				target.Create();
			}

			while (dirsTocopy.Count > 0)
			{
				DirectoryInfo thisDir = dirsTocopy.Dequeue();

				// The root is skipped because the target itself was created above.
				if (thisDir.FullName.Length > srcBaseLen)
				{
					// determine what we need to add to source to get target (recreate the subdir)
					string baseName = thisDir.FullName.Substring(srcBaseLen);
					string dirname = Path.Combine(targetBaseName, baseName);
					if (!Directory.Exists(dirname))
					{
						Directory.CreateDirectory(dirname);
					}
				}

				foreach (FileInfo file in thisDir.GetFiles())
				{
					filesTocopy.Enqueue(file);
				}
				foreach (DirectoryInfo subdir in thisDir.GetDirectories())
				{
					dirsTocopy.Enqueue(subdir);
				}
			}

			int totalFiles = filesTocopy.Count;
			// Copy all files
			int copied = 0;
			foreach (FileInfo file in filesTocopy)
			{
				string baseName = string.Empty;
				if (file.DirectoryName.Length > srcBaseLen)
				{
					// determine what we need to add to source to get target
					baseName = file.DirectoryName.Substring(srcBaseLen);
				}
				// Overwrites existing files. Files directly in the source root have an empty
				// relative part.
				file.CopyTo(Path.Combine(Path.Combine(targetBaseName, baseName), file.Name), true);
				copied++;
				// Integer percentage: 3 of 8 files gives 300/8 = 37. The loop runs only when there
				// is at least one file, so totalFiles is not zero here.
				int progress = (100 * copied) / totalFiles;
				worker.ReportProgress(progress);
			}
		}

		private void DoComplete(object sender, RunWorkerCompletedEventArgs e)
		{
			// An exception thrown in DoImport arrives here as e.Error and is logged and shown with
			// the import-failed text.
			if (e.Error != null)
			{
				GuiUtilities.LogAndShowException(Strings.ImportFailed, e.Error, null, LogManager.LogLevel.Error);
			}
			else
			{
				// The completion notice is skipped when the profile value under this key is 1. The
				// same key is passed to MsgBoxCheck.
				if (GlobalSettings.GetProfileInt("MsgBoxCheck", "ImportPaymentStudioCompleted", 0) != 1)
				{
					MsgBoxCheck dlg = new MsgBoxCheck();
					dlg.parentWindow = waitWindow;
					dlg.Show("ImportPaymentStudioCompleted", DialogResult.OK, Strings.String48, Strings.ImportCompleted, Strings.String130, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
		}

		public static bool ImportCmBmLsvDatabases(String oldDataPath)
		{
			LogManager.Instance.WriteLogMsg(ZalroRix.Shared.Core.Log.LogManager.LogLevel.Info, ZalroRix.Shared.Core.Log.LogManager.LogType.IO,
													"ImportCmBmLsvDatabases: Entering");

			// Returns true without importing when the feature is off, which callers cannot tell
			// apart from a successful import.
			if (!UserContext.Instance.IsEnabled(Feature.Fibu))
			{
				LogManager.Instance.WriteLogMsg(ZalroRix.Shared.Core.Log.LogManager.LogLevel.Info, ZalroRix.Shared.Core.Log.LogManager.LogType.IO,
														"ImportCmBmLsvDatabases: Leaving because feature not set.");
				return true;

			}
			try
			{
				foreach (Mandator mandatorRec in Mandator.GetCollection())
				{
					LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.IO,
													string.Format("ImportCmBmLsvDatabases: processing mandator {0}", mandatorRec.Number));
					// Only mandators with a positive linked old number are processed. The current
					// mandator path is built from its number, for example number 7 with data path
					// D:\Data\ gives D:\Data\Mand007\.
					if (mandatorRec.CMMandator.GetSafeInt() > 0)
					{
						LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.IO,
														string.Format("ImportCmBmLsvDatabases: linked to old mandator {0}", mandatorRec.CMMandator));
						UserContext.Instance.CurrentMandatorNumber = mandatorRec.Number.GetSafeInt();
						UserContext.Instance.CurrentMandatorId = mandatorRec.MandatorId.GetSafeInt();
						UserContext.Instance.CurrentMandatorPath = String.Format("{0}Mand{1:000}\\", 
																					UserContext.Instance.UserDataPath, 
																					UserContext.Instance.CurrentMandatorNumber);
						UserContext.Instance.CurrentMandator4Eyes = false;
						UserContext.Instance.NotifyCurrentMandatorChanged();

						ZalroRix.Shared.PayMaker32Interface.WinPayPaymentImport winPayImport = new ZalroRix.Shared.PayMaker32Interface.WinPayPaymentImport(oldDataPath);
						LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.IO,
														string.Format("ImportCmBmLsvDatabases: importing from {0}", oldDataPath));

						// Each import result is only logged. A false result does not stop the old
						// CM info from being removed.
						if (winPayImport.ImportWinFibuDatabases(mandatorRec.CMPassword, mandatorRec.CMMandator.GetSafeInt().ToString()))
						{
							LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.IO, "ImportCmBmLsvDatabases: imported WinFibu Databases");
						}
						if (winPayImport.ImportWinFakturaDatabases(mandatorRec.CMPassword, mandatorRec.CMMandator.GetSafeInt().ToString()))
						{
							LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.IO, "ImportCmBmLsvDatabases: imported WinFaktura Database");
						}
						Mandator.RemoveOldCMInfo(UserContext.Instance.CurrentMandatorId);
						LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.IO, "ImportCmBmLsvDatabases: removed old CM Info");
					}
				}
				// UserContext keeps the last processed mandator as the current one after the
				// method returns.
				return true;
			}
			catch (Exception ex)
			{
				// Any exception stops processing of the remaining mandators, is logged and shown
				// to the user, and makes the method return false.
				GuiUtilities.LogAndShowException(Strings.ImportFailed, ex);
				return false;
			}
		}
	}
}
