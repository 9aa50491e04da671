/*
 * A dialog that backs up the user data folder into a zip archive in a chosen folder, then deletes
 * older archives beyond a kept count. The OK button checks the folder, stores it and the
 * generation count in the profile, and calls CreateSave, which takes a lock, shows a wait window,
 * starts bwZIP and pumps messages until the worker's completion handler has run. The worker
 * resolves the target folder and calls the static CreateBackup, which can first zip PayMaker32
 * data into the user data folder, writes appInfo.xml there and then zips the whole folder. The
 * completion handler closes the wait window, trims old generations, informs the user, releases the
 * lock and raises SaveCompleted.
 */
using System;
using System.IO;
using System.CodeDom.Compiler;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SqlClient;
using System.Threading;
using System.ComponentModel;
using Ionic.Zip;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.LockAreas;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.Core.Locking;
using ZalroRix.Shared.Core.Extensions;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Globals;
using ZalroRix.Shared.DAL.Database;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.PayMaker32Interface;
using SELLAZA.CoreLib;
using Microsoft.VisualBasic.FileIO;
using ZalroRix.Shared.DAL.VistaDBMigration;

namespace ZalroRix.Shared.GUI.Forms
{
	public class DlgSaveData : ZalroRix.Shared.GUI.Forms.DlgParent
	{
		/// <summary>
		/// Set false when the worker starts and true as the last step of bwZIP_RunWorkerCompleted;
		/// CreateSave loops on this flag to block until the whole save, including its completion
		/// handling, has finished.
		/// </summary>
		public bool bwZipTerminated;
		private System.Windows.Forms.TextBox tbPath;
		private System.Windows.Forms.Label lblPath;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Starts as the common documents path; the constructor appends the company name and
		/// creates the folder. Used as the profile default and as the fallback when the stored
		/// folder does not exist.
		/// </summary>
		private readonly string defaultSavePath = Win32Functions.GetCommonDocumentsPath();
        /// <summary>
        /// Copied from CreateSave's argument; selects the zip name in CreateBackup and suppresses
        /// the completion message and LastSaveName update.
        /// </summary>
        private bool saveBeforeRestore;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.NumericUpDown nudGenerations;
		private GlassButton btnSearch;
        private readonly bool isExiting = false;
		private System.Windows.Forms.RadioButton rbLocal;
		private GlassButton btnOK;
		private GlassButton btnCancel;
		private GlassButton btnNoSave;
		private BackgroundWorker bwZIP;
        /// <summary>
        /// Created anew by each CreateSave call, fed by OnWriteZipPercentDone and closed first in
        /// bwZIP_RunWorkerCompleted.
        /// </summary>
        private DlgWaitWindow wndWait;
        private readonly IWin32Window parentWindow;
        private System.ComponentModel.IContainer components;

        public event SaveCompletedHandler SaveCompleted;
        /// <summary>
        /// Held from CreateSave until Unlock; stays null for a save before restore, where no lock
        /// is taken here.
        /// </summary>
        private Lock backupLock;
		private System.Windows.Forms.PictureBox pictureBox2;
        /// <summary>
        /// Cache for IsLicenseOpenLicense; null until the property is first read.
        /// </summary>
        private bool? _isOpenLicense;

        public DlgSaveData( bool exiting, IWin32Window parent ) : base()
		{
			InitializeComponent();
            this.isExiting = exiting;
            this.parentWindow = parent;
            // The company name is appended before the folder is created, so the default is a
            // per-company subfolder.
            defaultSavePath = FileSystem.CombinePath(defaultSavePath, UserContext.Instance.CompanyName);
            System.IO.Directory.CreateDirectory(defaultSavePath);
			if( !exiting )
			{
				// When not exiting, the no-save button is hidden, so OK takes its position.
				btnOK.Location = new Point( btnNoSave.Location.X, btnNoSave.Location.Y );
			}

			tbPath.Text = FinalSavePath;
			// Falls back to 30 generations when nothing is stored; the designer limits the control
			// to 1 through 99.
			nudGenerations.Value = GlobalSettings.GetProfileInt( "DataSave", "KeepGenerations", 30 );

            rbLocal.Checked = true;
		}

		/// <summary>
		/// The no-save choice exists only when the dialog was opened on exit.
		/// </summary>
		private void DlgSaveData_Load(object sender, System.EventArgs e)
		{
			btnNoSave.Enabled = isExiting;
			btnNoSave.Visible = isExiting;
		}

		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			Process.Start(Strings.DataSafeInfoLink);
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog dlg = new FolderBrowserDialog();
			dlg.SelectedPath = tbPath.Text;
			dlg.Description = lblPath.Text;
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				tbPath.Text = dlg.SelectedPath;
			}
		}

		/// <summary>
		/// True when DirectoryInfo accepts the text as a path; a malformed or empty path throws, is
		/// logged and gives false. Existence is checked separately in btnOK_Click.
		/// </summary>
		private bool IsPathValid
		{
			get
			{
				try
				{
					new System.IO.DirectoryInfo(tbPath.Text);
					return true;
				}
				catch (Exception ex)
				{
					LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.DAL, ex);
				}
				return false;
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{			
			if( !IsPathValid )
			{
				MessageBox.Show( this, Strings.InvalidDataPath, Strings.DataSave, MessageBoxButtons.OK, MessageBoxIcon.Hand );
				return;
			}
			if( !System.IO.Directory.Exists( tbPath.Text ) )
			{
				MessageBox.Show( this, Strings.DirectoryDoesNotExists, Strings.DataSave, MessageBoxButtons.OK, MessageBoxIcon.Hand );
				return;
			}
			// The profile is written before CreateSave because the worker reads the folder through
			// FinalSavePath, not from tbPath; this order routes the backup to the newly chosen
			// folder.
			GlobalSettings.WriteProfileString( "DataSave", "Path", tbPath.Text );
			GlobalSettings.WriteProfileString( "DataSave", "KeepGenerations", nudGenerations.Value.ToString() );

			CreateSave(false);
        }

		private void btnNoSave_Click(object sender, System.EventArgs e)
		{
			// Closes with OK without creating any backup.
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Runs on the worker thread; the UI culture is set first so localized strings built here
		/// match the user's language.
		/// </summary>
		private void bwZIP_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
            bwZipTerminated = false;
            UserContext.Instance.SetCurrentThreadUICulture();

			string path = FinalSavePath;

            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.UserOM,
                string.Format("defaultSavePath: {0}", defaultSavePath));
            if( !System.IO.Directory.Exists( path ) )
			{				
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.UserOM,
                    string.Format("Directory {0} does not exist", path));
				// tbPath belongs to the UI thread, so from the worker its text is changed through
				// BeginInvoke.
				if (tbPath.InvokeRequired)
				{
					tbPath.BeginInvoke((MethodInvoker)(() => tbPath.Text = defaultSavePath));
				}
				else
				{
					tbPath.Text = defaultSavePath;
				}
                // A missing stored folder is not an error here; the backup goes to the default
                // folder instead.
                path = defaultSavePath;
			}
			else
			{
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.UserOM,
                    string.Format("Directory {0} exists", path));
			}

            // The ZipFeedback becomes e.Result, which bwZIP_RunWorkerCompleted reads; an exception
            // here surfaces there as e.Error.
            e.Result = CreateBackup(OnWriteZipPercentDone, saveBeforeRestore, path);
		}

        /// <summary>
        /// Returns a ZipFeedback holding an error message and empty name on failure, or an empty
        /// message and the zip name on success. Static so it can run without the dialog; progress
        /// goes to the given handler.
        /// </summary>
        public static ZipFeedback CreateBackup(EventHandler<SaveProgressEventArgs> saveProgressHandler, bool isSaveBeforeRestore, string zipPath)
        {
            // PayMaker32 zip files are cleared here and again after a successful save.
            PayMaker32Tools.DeletePayMaker32ZIPFiles();

            string pm32DataPath = PayMaker32Tools.GetCommonDataPath();
            string pm32UserDataPath = PayMaker32Tools.GetSwissMoneyUserDataPath();
            // Both PayMaker32 archives are written only when the product is installed and both
            // folders exist; otherwise this step is skipped without error. They land in the user
            // data folder, so the main zip below includes them.
            if (PayMaker32Tools.SwissMoneyInstalled() && !String.IsNullOrEmpty(pm32DataPath) && Directory.Exists(pm32DataPath) &&
                !String.IsNullOrEmpty(pm32UserDataPath) && Directory.Exists(pm32UserDataPath))
            {
                // Create a zip file containing PM32's Data...
                string errorMessage = null;
                if (!CreatePM32DataZip(pm32DataPath, "PM32CommonBaseUserData.Zip", out errorMessage, saveProgressHandler))
                {
                    return new ZipFeedback(errorMessage, string.Empty);
                }
                if (!CreatePM32DataZip(pm32UserDataPath, "PM32SwissMoneyUserData.Zip", out errorMessage, saveProgressHandler))
                {
                    return new ZipFeedback(errorMessage, string.Empty);
                }
            }

            // Store the current app info without license key in the user data folder
            string appInfoFilePath = Path.Combine(UserContext.Instance.UserDataPath, "appInfo.xml");
            // The license key is blanked before writing, so the stored appInfo.xml carries no key.
            var appInfo = ProductInformation.CreateMinimalAppInfoWithoutDb();
            appInfo.SetLicenseKey(String.Empty);
            using (var wr = System.Xml.XmlWriter.Create(appInfoFilePath))
                appInfo.XmlDoc.WriteTo(wr);

            using (ZipFile zip = new ZipFile())
            {
                zip.TempFileFolder = UserContext.Instance.GetPreparedTempDataPath();
                zip.SaveProgress += saveProgressHandler;
                // InitializeZip receives zipName by reference and may replace it; the final value
                // names the archive and is returned to the caller.
                string zipName = ZipFunction.CreateSaveZipName(isSaveBeforeRestore);

                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.UserOM,
                    string.Format("zipName: {0}", zipName));
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.UserOM,
                    string.Format("zipPath: {0}", zipPath));

                bool zipInitialized = ZipFunction.InitializeZip(zipPath, ref zipName, "zip");
                if (!zipInitialized)
                {
                    string errorMsg = string.Format(ZalroRix.Shared.GUI.Strings.String44, zipName);
                    return new ZipFeedback(errorMsg, string.Empty);
                }

                zip.Name = zipName;

                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.UserOM,
                    string.Format("ZIP creation initialized. ZIP Filename: {0}", zipName));
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.UserOM,
                    string.Format("ZIP TempDir: {0}", zip.TempFileFolder));

                // get rid of VALNEREL backup files, so they don't get into the data zip
                string valnerelDir = Path.Combine(UserContext.Instance.UserDataPath, "VALNEREL");
                // Runs before AddDirectory so matching files under VALNEREL are not archived.
                Utilities.TryRecursiveDelete(valnerelDir, "VALNEREL.M01.2*");

                // Adds the whole user data tree, including appInfo.xml and any PayMaker32 zips
                // written above.
                zip.AddDirectory(UserContext.Instance.UserDataPath);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.UserOM,
                    "Files successfully appended to ZIP.");

                // Writing raises SaveProgress for each entry, which drives the wait window and
                // lets a pending cancellation stop the save.
                zip.Save();

                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.UserOM,
                    string.Format("ZIP successfully written: {0}", zipName));

                PayMaker32Tools.DeletePayMaker32ZIPFiles();
                // The returned name is used later by CleanGenerations to find the backup folder.
                return new ZipFeedback(string.Empty, zipName);
            }
        }


		/// <summary>
		/// Progress handler for ZipFile.SaveProgress, called while the archive is written. Percent
		/// is whole-number division, e.g. 3 of 12 entries gives 300 / 12 = 25.
		/// </summary>
		public void OnWriteZipPercentDone(Object source, SaveProgressEventArgs args)
		{
			if(bwZIP.CancellationPending)
			{
				args.Cancel = true;
			}

			if( args.EventType == ZipProgressEventType.Saving_AfterWriteEntry)
			{
				// Skips the computation when the total is zero, which would divide by zero.
				if(args.EntriesTotal > 0)
				{
					int value = (args.EntriesSaved *100) / args.EntriesTotal;
					bwZIP.ReportProgress(value);
                    wndWait.SetProgress(value);
				}
			}
		}

		/// <summary>
		/// Stored backup folder from the profile, or defaultSavePath when none is stored.
		/// </summary>
		public string FinalSavePath
		{
			get
			{
				return GlobalSettings.GetProfileString( "DataSave", "Path", defaultSavePath );
			}
		}

        /// <summary>
        /// Joins the license key parts split on '-', so "AB-12-CD" becomes "AB12CD"; a null key
        /// gives an empty string.
        /// </summary>
        private string getDSwissExtId()
        {
            var lic = ProductInformation.Get().LicenseKey;
            string license = "";
            if (lic != null)
            {
                foreach (string sPart in lic.Split('-'))
                {
                    license += sPart;
                }
            }
            return license;
        }

        /// <summary>
        /// Computed once and cached; false when there is no product information or no license
        /// value.
        /// </summary>
        private bool IsLicenseOpenLicense
        {
            get
            {
                if (!this._isOpenLicense.HasValue)
                {
                    var defProductInformation = ProductInformation.Get();
                    this._isOpenLicense = defProductInformation != null && defProductInformation.License.HasValue
                        ? ProductCodes.IsLicenseOpenLicense(defProductInformation.License.Value)
                        : false;
                }
                return this._isOpenLicense.Value;
            }
        }

		/// <summary>
		/// Three outcomes: an error becomes a feedback with a localized message, a cancellation
		/// leaves feedback null so nothing is shown, otherwise the worker's ZipFeedback is used.
		/// </summary>
		private void bwZIP_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
            bool result = false;
		    bool closeWindow = true;
            try
            {
                // The wait window is closed first so later message boxes are not covered by it.
                wndWait.Close();

                ZipFeedback feedback = null;
                if ( e.Error != null )
                {
                    string errMsg = string.Format( Strings.String174, e.Error.ToUserText() );
                    LogManager.Instance.WriteLogMsg( LogManager.LogLevel.Error, LogManager.LogType.UserOM, errMsg, e.Error );
                    feedback = new ZipFeedback( errMsg, string.Empty );
                }
                else if (!e.Cancelled)
                {
                    feedback = (ZipFeedback)e.Result;
                }

                if (feedback != null)
                {
                    if (String.IsNullOrEmpty(feedback.errorMsg))
                    {
                        // Do the generation-cleaning async and wait with timeout to prevent ui freezings
                        TaskExtensions.ExecuteWithoutSynchronizationContextWithTimeout( () => 
                        { 
                            CleanGenerations( feedback.fileName );
                            return true;
                        }, 30 * 1000, true );

                        // Only in case it is not the save-before-restore, lets tell the user that the save is completed
                        if (!saveBeforeRestore)
                        {
                            // Skipped once the profile value MsgBoxCheck/SaveCompleted is 1.
                            if ( GlobalSettings.GetProfileInt( "MsgBoxCheck", "SaveCompleted", 0 ) != 1 )
                            {
                                MsgBoxCheck msgBoxCheck = new MsgBoxCheck();
                                msgBoxCheck.parentWindow = new WindowWrapper( GuiUtilities.GetDialogOwner(this).Handle );
                                msgBoxCheck.Show( "SaveCompleted", DialogResult.OK, Strings.String48, String.Format( Strings.String46, feedback.fileName ), Strings.String45, MessageBoxButtons.OK, MessageBoxIcon.Information );
                            }
                            GlobalSettings.WriteProfileString( "DataSave", "LastSaveName", feedback.fileName );

                            string appName = UserContext.Instance.ProductTitle.Split(new char[] { ' ' })[0];
                            string extID = this.getDSwissExtId();
                        }

                        // Everything is ok, so we can exit the dialog
                        if (closeWindow)
                    {
                        DialogResult = DialogResult.OK;
                        Close();
                    }

                        result = true;
                    }
                    else
                    {
                        // On failure the dialog is re-enabled and left open, and the message is
                        // owned by the dialog when visible, otherwise by the parent window.
                        this.Enabled = true;
                        MessageBox.Show(this.Visible ? this : this.parentWindow, feedback.errorMsg, Strings.String45, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            finally
            {
                // Runs whatever happened above, so the lock taken by CreateSave is released on
                // every path through this handler.
                this.Unlock();
            }

            // Subscribers receive true only when the zip was written without an error message.
            if (SaveCompleted != null)
            {
                SaveCompleted(result);
            }

            // Set last, so CreateSave's wait loop ends only after the lock release and
            // SaveCompleted have run.
            bwZipTerminated = true;
		}

        /// <summary>
        /// For an ordinary save, locks the entire database with retry for one second and returns
        /// false if the lock is not obtained; a save before restore takes no lock here. Also
        /// returns false when the SQL Server warning is cancelled.
        /// </summary>
        public bool CreateSave(bool saveBeforeRestore)
        {
            if (!saveBeforeRestore)
            {
                this.backupLock = UserContext.Instance.LockManager.LockWithRetry(this, TimeSpan.FromSeconds(1), new EntireDBLockArea() );
                if ( this.backupLock == null )
                {
                    return false;
                }
            }
            bool saveCompleted = false;
            try
            {
                this.saveBeforeRestore = saveBeforeRestore;

                // The warning appears only for ordinary saves, when mandators on SQL Server exist
                // and the warning was not suppressed in the profile.
                if (!this.saveBeforeRestore && GlobalSettings.GetProfileInt("MsgBoxCheck", "SaveSQLServer", 0) != 1 && Mandator.CountSQLServerMandators() > 0)
                {
                    if (new MsgBoxCheck().Show("SaveSQLServer", DialogResult.OK, Strings.String48, Strings.String53, Strings.String45, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                    {
                        return false;
                    }
                }

                this.wndWait = new DlgWaitWindow(Strings.String47, true, false, null, null, null, null, null, null);

                // Owned by the dialog when visible, otherwise by parentWindow, so CreateSave also
                // works when the dialog itself is not shown.
                this.wndWait.Show(this.Visible ? (IWin32Window)this : this.parentWindow);
                Application.DoEvents();

                // RunWorkerCompleted is marshalled to the UI thread, so this loop must keep
                // pumping messages; without DoEvents the completion handler never runs and the
                // flag never turns true.
                bwZIP.RunWorkerAsync();
                while (!bwZipTerminated)
                {
                    Application.DoEvents();
                }

                // From here the completion handler has already released the lock, so the finally
                // block must not.
                saveCompleted = true;
            }
            finally
            {
                if (!saveCompleted)
                {
                    // Reached when something fails before the wait loop ends, such as a cancelled
                    // warning or an exception, so the lock is not left held.
                    this.Unlock();
                }
            }

            return true;
        }

        /// <summary>
        /// Can be called repeatedly; after the first call backupLock is null and nothing happens.
        /// </summary>
        private void Unlock()
        {
            if (this.backupLock != null)
            {
                this.backupLock.Dispose();
                this.backupLock = null;
            }
        }

        /// <summary>
        /// Zips the folder at filePath into an archive placed in the user data folder, where the
        /// main backup picks it up. Returns false with errorMessage set when InitializeZip fails.
        /// </summary>
        private static bool CreatePM32DataZip(string filePath, string zipName, out string errorMessage, EventHandler<SaveProgressEventArgs> saveProgressHandler)
        {
            errorMessage = null;
            using (ZipFile zip = new ZipFile())
            {
                zip.TempFileFolder = UserContext.Instance.GetPreparedTempDataPath();
                zip.SaveProgress += saveProgressHandler;
                string zipPath = UserContext.Instance.UserDataPath;

                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.UserOM,
                    string.Format("zipName: {0}", zipName));
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.UserOM,
                    string.Format("zipPath: {0}", zipPath));

                bool zipInitialized = ZipFunction.InitializeZip(zipPath, ref zipName, "zip");
                if (!zipInitialized)
                {
                    errorMessage = string.Format(ZalroRix.Shared.GUI.Strings.String44, zipName);
                    return false;
                }

                zip.Name = zipName;

                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.UserOM,
                    string.Format("ZIP creation initialized. ZIP Filename: {0}", zipName));
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.UserOM,
                    string.Format("ZIP TempDir: {0}", zip.TempFileFolder));

                zip.AddDirectory(filePath);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.UserOM,
                    "Files successfully appended to ZIP.");

                zip.Save();

                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.UserOM,
                    string.Format("ZIP successfully written: {0}", zipName));

                return true;
            }
        }

		/// <summary>
		/// Keeps only the newest kept-count backups in the folder of the archive just written.
		/// Names are sorted alphabetically and the first Length minus count are deleted, e.g. 32
		/// files with 30 kept deletes the two lowest names; with fewer files than the count nothing
		/// is deleted.
		/// </summary>
		private void CleanGenerations( string lastPath )
		{
            var lastFileInfo = FileSystem.GetFileInfo(lastPath);

            if (lastFileInfo == null)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.UserOM,
                    string.Format(Strings.String51, lastPath));
                return;
            }
			string path = lastFileInfo.DirectoryName;
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.UserOM,
                string.Format(Strings.String52, path, (int)nudGenerations.Value));


			// Only top-level files matching the pattern are counted or deleted; other files in the
			// folder are left alone.
			string[] fileNames = System.IO.Directory.GetFiles( path, "SELLAZA1Backup*.zip", System.IO.SearchOption.TopDirectoryOnly );
			Array.Sort( fileNames );

			int numberToDelete = fileNames.Length - (int)nudGenerations.Value;
			for(int i=0; i < numberToDelete; i++)
			{
                // A file that cannot be deleted is logged as a warning and the loop continues with
                // the next one.
                try
                {
                    File.Delete(fileNames[i]);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.UserOM,
                        string.Format(Strings.String49, fileNames[i]));
                }
                catch (Exception ex)
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.UserOM,
                        string.Format(Strings.String50, fileNames[i]), ex);
                }
            }
		}


		#region Vom Windows Form Designer generierter Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer's component container before the base class cleanup.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }



		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSaveData));
            this.label1 = new System.Windows.Forms.Label();
            this.lblPath = new System.Windows.Forms.Label();
            this.tbPath = new System.Windows.Forms.TextBox();
            this.btnSearch = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.label3 = new System.Windows.Forms.Label();
            this.nudGenerations = new System.Windows.Forms.NumericUpDown();
            this.rbLocal = new System.Windows.Forms.RadioButton();
            this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnNoSave = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.bwZIP = new System.ComponentModel.BackgroundWorker();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudGenerations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.customPanel.Controls.Add(this.pictureBox2);
            this.customPanel.Controls.Add(this.rbLocal);
            this.customPanel.Controls.Add(this.label3);
            this.customPanel.Controls.Add(this.nudGenerations);
            this.customPanel.Controls.Add(this.btnSearch);
            this.customPanel.Controls.Add(this.tbPath);
            this.customPanel.Controls.Add(this.lblPath);
            this.customPanel.Controls.Add(this.label1);
            this.helpProvider.SetHelpKeyword(this.customPanel, resources.GetString("customPanel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.customPanel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("customPanel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.customPanel, resources.GetString("customPanel.HelpString"));
            this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.helpProvider.SetHelpKeyword(this.label1, resources.GetString("label1.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.label1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label1.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.label1, resources.GetString("label1.HelpString"));
            this.label1.Name = "label1";
            this.helpProvider.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // lblPath
            // 
            resources.ApplyResources(this.lblPath, "lblPath");
            this.helpProvider.SetHelpKeyword(this.lblPath, resources.GetString("lblPath.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.lblPath, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblPath.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.lblPath, resources.GetString("lblPath.HelpString"));
            this.lblPath.Name = "lblPath";
            this.helpProvider.SetShowHelp(this.lblPath, ((bool)(resources.GetObject("lblPath.ShowHelp"))));
            // 
            // tbPath
            // 
            resources.ApplyResources(this.tbPath, "tbPath");
            this.helpProvider.SetHelpKeyword(this.tbPath, resources.GetString("tbPath.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.tbPath, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("tbPath.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.tbPath, resources.GetString("tbPath.HelpString"));
            this.tbPath.Name = "tbPath";
            this.helpProvider.SetShowHelp(this.tbPath, ((bool)(resources.GetObject("tbPath.ShowHelp"))));
            this.tbPath.TabStop = false;
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.helpProvider.SetHelpKeyword(this.btnSearch, resources.GetString("btnSearch.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.btnSearch, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnSearch.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.btnSearch, resources.GetString("btnSearch.HelpString"));
            this.btnSearch.Name = "btnSearch";
            this.helpProvider.SetShowHelp(this.btnSearch, ((bool)(resources.GetObject("btnSearch.ShowHelp"))));
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.helpProvider.SetHelpKeyword(this.label3, resources.GetString("label3.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.label3, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label3.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.label3, resources.GetString("label3.HelpString"));
            this.label3.Name = "label3";
            this.helpProvider.SetShowHelp(this.label3, ((bool)(resources.GetObject("label3.ShowHelp"))));
            // 
            // nudGenerations
            // 
            resources.ApplyResources(this.nudGenerations, "nudGenerations");
            this.helpProvider.SetHelpKeyword(this.nudGenerations, resources.GetString("nudGenerations.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.nudGenerations, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("nudGenerations.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.nudGenerations, resources.GetString("nudGenerations.HelpString"));
            this.nudGenerations.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.nudGenerations.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudGenerations.Name = "nudGenerations";
            this.helpProvider.SetShowHelp(this.nudGenerations, ((bool)(resources.GetObject("nudGenerations.ShowHelp"))));
            this.nudGenerations.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // rbLocal
            // 
            resources.ApplyResources(this.rbLocal, "rbLocal");
            this.rbLocal.Checked = true;
            this.helpProvider.SetHelpKeyword(this.rbLocal, resources.GetString("rbLocal.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.rbLocal, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("rbLocal.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.rbLocal, resources.GetString("rbLocal.HelpString"));
            this.rbLocal.Name = "rbLocal";
            this.helpProvider.SetShowHelp(this.rbLocal, ((bool)(resources.GetObject("rbLocal.ShowHelp"))));
            this.rbLocal.TabStop = true;
            this.rbLocal.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.helpProvider.SetHelpKeyword(this.btnOK, resources.GetString("btnOK.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.btnOK, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnOK.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.btnOK, resources.GetString("btnOK.HelpString"));
            this.btnOK.Name = "btnOK";
            this.helpProvider.SetShowHelp(this.btnOK, ((bool)(resources.GetObject("btnOK.ShowHelp"))));
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.helpProvider.SetHelpKeyword(this.btnCancel, resources.GetString("btnCancel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.btnCancel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnCancel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.btnCancel, resources.GetString("btnCancel.HelpString"));
            this.btnCancel.Name = "btnCancel";
            this.helpProvider.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
            // 
            // btnNoSave
            // 
            resources.ApplyResources(this.btnNoSave, "btnNoSave");
            this.helpProvider.SetHelpKeyword(this.btnNoSave, resources.GetString("btnNoSave.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.btnNoSave, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnNoSave.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.btnNoSave, resources.GetString("btnNoSave.HelpString"));
            this.btnNoSave.Name = "btnNoSave";
            this.helpProvider.SetShowHelp(this.btnNoSave, ((bool)(resources.GetObject("btnNoSave.ShowHelp"))));
            this.btnNoSave.Click += new System.EventHandler(this.btnNoSave_Click);
            // 
            // bwZIP
            // 
            this.bwZIP.WorkerReportsProgress = true;
            this.bwZIP.WorkerSupportsCancellation = true;
            this.bwZIP.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwZIP_DoWork);
            this.bwZIP.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwZIP_RunWorkerCompleted);
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.helpProvider.SetHelpKeyword(this.pictureBox2, resources.GetString("pictureBox2.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.pictureBox2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("pictureBox2.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.pictureBox2, resources.GetString("pictureBox2.HelpString"));
            this.pictureBox2.Image = global::ZalroRix.Shared.GUI.Images.save;
            this.pictureBox2.Name = "pictureBox2";
            this.helpProvider.SetShowHelp(this.pictureBox2, ((bool)(resources.GetObject("pictureBox2.ShowHelp"))));
            this.pictureBox2.TabStop = false;
            // 
            // DlgSaveData
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnNoSave);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.HandleEnterKey = false;
            this.HelpButton = true;
            this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
            this.Name = "DlgSaveData";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.DlgSaveData_Load);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnNoSave, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudGenerations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
