/*
 * Restores user data from a ZIP backup chosen by the user, optionally after making a fresh backup
 * first. The OK button checks that the file exists and asks about saving first.
 * DlgSaveData_SaveCompleted then opens the wait window and starts bwZIP. bwZIP_DoWork validates
 * the archive, moves the current data directory aside and extracts the backup. It then restores
 * any nested PayMaker32 and SwissMoney archives and reads appInfo.xml from the backup.
 * bwZIP_RunWorkerCompleted reads the worker's result (null, an error string or an ApplicationInfo)
 * to decide between a warning, a migration notice or a normal close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using Microsoft.VisualBasic.FileIO;
using Ionic.Zip;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.PayMaker32Interface;
using System.Xml;
using System.Linq;
using ZalroRix.Shared.Core.Init;
using UserLanguage = ZalroRix.Shared.Core.Constants.UserLanguage;
using SELLAZA.CoreLib;

namespace ZalroRix.Shared.GUI.Forms
{
	public class DlgRestoreData : DlgParent
	{
		#region Types

		/// <summary>
		/// Lets AskMessage call itself through Control.Invoke when it is reached from the worker
		/// thread.
		/// </summary>
		private delegate Boolean AskMessageInvoker(string message);

		#endregion

		#region Properties

		/// <summary>
		/// Starts as the common documents folder; the constructor appends the company name and
		/// creates that folder.
		/// </summary>
		private string defaultSavePath = Win32Functions.GetCommonDocumentsPath();
		/// <summary>
		/// Created in DlgSaveData_SaveCompleted and closed in bwZIP_RunWorkerCompleted. It is also
		/// the owner window for the Yes/No questions and receives the extraction progress.
		/// </summary>
		private DlgWaitWindow wndWait;
		/// <summary>
		/// Compared with the current product id in bwZIP_RunWorkerCompleted to decide whether the
		/// edition migration notice applies.
		/// </summary>
		private const long PayMaker32ProductId = 1;
		private const string SELLAZAUrlDe = "http://support.vendor.example/download/books/Anleitung_SecureSafe_DE.pdf";
		private const string SELLAZAUrlFr = "http://support.vendor.example/download/books/Anleitung_SecureSafe_FR.pdf";
		private const string SELLAZAUrlEn = "http://support.vendor.example/download/books/Anleitung_SecureSafe_DE.pdf";
		private const string SELLAZAUrlIt = "http://support.vendor.example/download/books/Anleitung_SecureSafe_DE.pdf";
		private Controls.GlassButton btnCancel;
		private Controls.GlassButton btnOK;
		private System.ComponentModel.BackgroundWorker bwZIP;
		private Controls.GlassButton btnSearch;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblPath;
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TBDictionary tbPath;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.ComponentModel.IContainer components;

		#endregion

		#region Construction

		/// <summary>
		/// Builds the controls, makes sure the per-company default folder exists and pre-fills the
		/// path with the last name stored under profile section "DataSave", key "LastSaveName".
		/// </summary>
		public DlgRestoreData()
		{
			InitializeComponent();
			defaultSavePath = FileSystem.CombinePath(defaultSavePath, UserContext.Instance.CompanyName);
			Directory.CreateDirectory(defaultSavePath);

			tbPath.Text = GlobalSettings.GetProfileString("DataSave", "LastSaveName", string.Empty);
		}
		/// <summary>
		/// Calls the radio handler directly so the path label, text box and search button match the
		/// radio state as soon as the form loads.
		/// </summary>
		private void DlgRestoreData_Load(object sender, EventArgs e)
		{
			radioButton2.Checked = false;

			OnRadio12Changed(null, new EventArgs());
		}
		/// <summary>
		/// Opens the file picker and starts in the typed path when it names an existing directory,
		/// otherwise in the per-company default folder.
		/// </summary>
		private void btnSearch_Click(object sender, EventArgs e)
		{
			string initialDir;
			string initialFilename;
			if(Directory.Exists(tbPath.Text))
			{
				initialDir = tbPath.Text;
				initialFilename = Path.GetFileName(tbPath.Text);
			}
			else
			{
				initialDir = defaultSavePath;
				initialFilename = string.Empty;
			}
			// Any exception while presetting the dialog is ignored, so the picker still opens with
			// its own defaults.
			try
			{
				openFileDialog1.InitialDirectory = initialDir;
				openFileDialog1.FileName = initialFilename;
			}
			catch (Exception) { }

			if(openFileDialog1.ShowDialog(this) == DialogResult.OK)
			{
				tbPath.Text = openFileDialog1.FileName;
			}
		}
		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Process.Start(Strings.DataSafeInfoLink);
		}
		/// <summary>
		/// Starts the restore chain. A missing file only shows a balloon at the text box.
		/// Cancelling the save question leaves the form unchanged. Otherwise the form is disabled
		/// until the worker or the save reports back.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			if(!File.Exists(tbPath.Text))
			{
				ShowBalloonMessage(Strings.String89, tbPath);
				return;
			}

			DlgSaveBeforeRestore dlg = new DlgSaveBeforeRestore();
			if(dlg.ShowDialog() != DialogResult.OK)
				return;

			this.Enabled = false;
			try
			{
				// When a backup is wanted, the restore continues from the SaveCompleted event of
				// DlgSaveData; otherwise the same callback is invoked at once with success.
				if(dlg.CreateSave)
				{
					DlgSaveData dlgSaveData = new DlgSaveData(true,this);
					dlgSaveData.SaveCompleted += DlgSaveData_SaveCompleted;
					dlgSaveData.CreateSave(true);
				}
				else
				{
					DlgSaveData_SaveCompleted(true);
				}
			}
			catch (Exception)
			{
				// Re-enables the form so a synchronous failure does not leave it locked, then
				// rethrows.
				this.Enabled = true;
				throw;
			}

		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		#endregion

		#region Store/Restore data

		/// <summary>
		/// Ctrl+Enter in the path box opens the file picker.
		/// </summary>
		private void tbPath_CtrlEnterPressed()
		{
			btnSearch.PerformClick();
		}

		/// <summary>
		/// Path label, text box and search button are enabled only while the radio button is
		/// checked.
		/// </summary>
		private void OnRadio12Changed(object sender, EventArgs e)
		{
			lblPath.Enabled = radioButton2.Checked;
			tbPath.Enabled = radioButton2.Checked;
			btnSearch.Enabled = radioButton2.Checked;
		}

		/// <summary>
		/// Runs on the BackgroundWorker thread with the backup path as argument. An exception
		/// thrown here reaches bwZIP_RunWorkerCompleted as e.Error. A string stored in e.Result is
		/// shown there as a warning.
		/// </summary>
		private void bwZIP_DoWork(object sender,
			DoWorkEventArgs e)
		{
			// Worker threads do not take the UI culture on their own, so localized messages built
			// here would otherwise use the wrong language.
			UserContext.Instance.SetCurrentThreadUICulture();

            // The old appInfo.xml is deleted first, so a file found at this path after extraction
            // can only come from the backup.
            string appInfoXmlPath = Path.Combine(UserContext.Instance.UserDataPath, "appInfo.xml");
            File.Delete(appInfoXmlPath);

			PayMaker32Tools.DeletePayMaker32ZIPFiles();

            //get restore zip
            string zip = e.Argument.ToString();
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.File, $"Unzip file {zip}");
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.File, $"ZIP TempDir: {UserContext.Instance.TempDataPath}");
            
            using(ZipFile zipFile = ZipFile.Read(zip))
            {
                // Extraction uses the prepared temp folder and reports per-entry progress through
                // OnUnzipPercentDone.
                zipFile.TempFileFolder = UserContext.Instance.GetPreparedTempDataPath();
                zipFile.ExtractProgress += OnUnzipPercentDone;

                // Both checks throw InvalidDataException, and they run before the data directory
                // is moved or overwritten.
                CheckImportAllowed(zipFile);
                EnsureEntriesInsideFolder(zipFile, UserContext.Instance.UserDataPath);

                //get db depot and db configuration
                ZipEntry userDB = zipFile["PmUserData.sqlite"];
                // An archive counts as a backup if it holds at least one of these two database
                // entries at its root.
                ZipEntry vdbDB = zipFile["PmConfiguration.vdb4"];

                if(userDB == null && vdbDB == null)
                {
                    // The message goes back as the result before any connection is closed or any
                    // file moved.
                    e.Result = String.Format(Strings.String175, zip);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.File, e.Result.ToString());
                    return;
                }

                //close all DB connections
                DalDBManager.CloseAllConnections();
    
                string dataDir = UserContext.Instance.UserDataPath;

                // The old data directory is renamed to a random sibling folder next to it.
                // Connections are closed first because the move fails while any file inside is
                // open.
                string tempDir = Path.Combine(new DirectoryInfo(dataDir).Parent.FullName, "temp" + Path.GetRandomFileName());
				try
				{
					//try to move directory - this will fail if anything is still accessing any file in it (e.g. McAfee)
					Directory.Move(dataDir, tempDir);
                    // Directory.Delete without recursion only works on an empty directory, so it
                    // runs only when EmptyFolder reports success.
                    if(ZalroRix.Shared.Core.Utilities.EmptyFolder(new DirectoryInfo(tempDir))) //delete empty directory
                    {
                        Directory.Delete(tempDir);
                    }
				}
				catch(Exception ex)
				{
					LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.File, "Move and Delete DataDir before restore has failed.", ex);
					// On failure the restore stops before extraction, and the user sees the data
					// path and the error text.
					e.Result = String.Format(Strings.RestoreDataOverwriteFileFailed, dataDir, ex.ToUserText());
					return;
				}

                //create dir again; normally it is not necessary anymore but PM32 package is using it...
                Directory.CreateDirectory(dataDir);

                //unzip now
                zipFile.ExtractAll(dataDir, ExtractExistingFileAction.OverwriteSilently);
                
                // After this point the outer archive is disposed; the nested PM32 archives below
                // are read from the restored data directory.
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.File, "ZIP unzip successful");
            }

            //an error string to set as result on errors
            string errorMessage = String.Empty;
            // Set once the common base archive has been restored, so the SwissMoney branch does
            // not restore it a second time.
            bool commonBaseDataRestored = false;

            //Restore PayMaker 32 data
            if (File.Exists(Path.Combine(UserContext.Instance.UserDataPath, "PM32ShellUserData.Zip")))
            {
                // With the Fibu product installed, the shell archive is extracted into a temp
                // folder and imported. With only WinFibu, the common and shell archives are
                // extracted straight into their data folders, and only after the user agrees.
                if(PayMaker32Tools.SellazaWinFibuInstalled())
                {
                    if (!RestoreAndImportPM32DataZip("PM32ShellUserData.Zip", ref errorMessage))
                    {
                        e.Result = errorMessage;
                        return;
                    }

                    // Backups without BaseData.mdb get a copy of the template from the program
                    // folder.
                    if (!File.Exists(Path.Combine(UserContext.Instance.UserDataPath, "BaseData.mdb")))
                    {
                        File.Copy(Path.Combine(UserContext.Instance.ProgramPath, @"Template\BaseData.mdb"),
                               Path.Combine(UserContext.Instance.UserDataPath, "BaseData.mdb"));
                    }

                } else if(PayMaker32Tools.WinFibu32Installed()) //WinFibu only
                {
                    // AskMessage marshals to the UI thread, so the worker waits here for the
                    // Yes/No answer.
                    if(AskMessage(Strings.String189))
                    {
                        if (!RestorePM32DataZip(PayMaker32Tools.GetCommonDataPath(), "PM32CommonBaseUserData.Zip", ref errorMessage))
                        {
                            e.Result = errorMessage;
                            return;
                        }
                        commonBaseDataRestored = true;

                        if (!RestorePM32DataZip(PayMaker32Tools.GetUserDataPath(), "PM32ShellUserData.Zip", ref errorMessage))
                        {
                            e.Result = errorMessage;
                            return;
                        }
                    }
                }
            }

            //Restore SwissMoney data
            if (PayMaker32Tools.SwissMoneyInstalled() && File.Exists(Path.Combine(UserContext.Instance.UserDataPath, "PM32SwissMoneyUserData.Zip")) && AskMessage(Strings.String190))
            {
                //base data of SwissMoney restored unless already done above
                if (!commonBaseDataRestored && !RestorePM32DataZip(PayMaker32Tools.GetCommonDataPath(), "PM32CommonBaseUserData.Zip", ref errorMessage))
                {
                    // A failed common base restore stops the SwissMoney restore before its own
                    // archive is touched.
                    e.Result = errorMessage;
                    return;
                }

                if (!RestorePM32DataZip(PayMaker32Tools.GetSwissMoneyUserDataPath(), "PM32SwissMoneyUserData.Zip", ref errorMessage))
                {
                    e.Result = errorMessage;
                    return;
                }
            }

            // Removes the nested PM32 archives extracted from the backup, now that their content
            // has been restored.
            PayMaker32Tools.DeletePayMaker32ZIPFiles();
			
			//read appInfo.xml from restored data for displaying versions
			try
			{
				// Present only if the backup contained appInfo.xml, since the old copy was deleted
				// at the start.
				if (File.Exists(appInfoXmlPath))
				{
					XmlDocument appInfoXml = new XmlDocument();
					appInfoXml.Load(appInfoXmlPath);
                    // The ApplicationInfo becomes the worker result, and the completion handler
                    // uses it for the product migration check.
                    if (e.Result == null)
                    {
                        e.Result = new WelleTro.SELLAZAUpdate.Shared.ApplicationInfo(appInfoXml);
                    }
				}
			}
			catch (Exception ex)
			{
				// An unreadable appInfo.xml is only logged; the restore still counts as completed.
				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warn, LogManager.LogType.File, "Could not read appInfo.xml from backup. File ignored.", ex);
			}

		}

        /// <summary>
        /// Without import restrictions (null) any backup may be restored. Otherwise the backup must
        /// contain appInfo.xml, and its product id must equal the current product or appear in the
        /// permitted list. A backup without appInfo.xml is rejected.
        /// </summary>
        private void CheckImportAllowed(ZipFile zip)
        {
            long[] premittedRestores = InitEnvironment.GetDataImportRestrictions();
            if (premittedRestores != null)
            {
                bool restoreOkay = false;

                ZipEntry appInfoEntry = zip["appInfo.xml"];
                if (appInfoEntry != null)
                {
                    // The entry is read into memory, so nothing is written to disk before the
                    // check passes.
                    MemoryStream str = new MemoryStream();
                    appInfoEntry.Extract(str);
                    str.Position = 0;
                    WelleTro.SELLAZAUpdate.Shared.ApplicationInfo  appInfo = new WelleTro.SELLAZAUpdate.Shared.ApplicationInfo(XmlFunctions.LoadXml(str));

                    if (appInfo.ProductId == UserContext.Instance.ProductId)
                    {
                        restoreOkay = true;
                    }
                    else if (premittedRestores.Any(allowedImportId => allowedImportId == appInfo.ProductId))
                    {
                        restoreOkay = true;
                    }
                }

                if (!restoreOkay)
                {
                    throw new InvalidDataException(Strings.RestoreNotAllowedForProduct);
                }
            }
        }

        /// <summary>
        /// Rejects archives whose entry names resolve outside targetDir, for example through ".."
        /// segments or rooted paths, before anything is extracted.
        /// </summary>
        private static void EnsureEntriesInsideFolder(ZipFile zipFile, string targetDir)
        {
            string basePath = Path.GetFullPath(targetDir);
            // The trailing separator keeps prefix matching exact. Without it, a base "C:\Data"
            // would accept an entry resolving to "C:\DataOld\x".
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;

            foreach (ZipEntry entry in zipFile)
            {
                string entryPath = Path.GetFullPath(Path.Combine(basePath, entry.FileName));
                // Matching ignores case, since Windows paths do.
                if (!entryPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                    throw new InvalidDataException($"Invalid entry name in archive: {entry.FileName}");
            }
        }

		/// <summary>
		/// Runs on the UI thread after the worker ends. An exception re-enables the form and shows
		/// a warning. A string result is shown as a warning and the dialog stays open. An
		/// ApplicationInfo result may lead to the migration notice. Otherwise the completion notice
		/// is shown and the dialog closes with OK.
		/// </summary>
		private void bwZIP_RunWorkerCompleted(object sender,
			RunWorkerCompletedEventArgs e)
		{
			wndWait.Close();
			if(e.Error != null)
			{
				this.Enabled = true;
				string text = string.Format(Strings.RestoreDataFailed, e.Error.ToUserText());
				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, text, e.Error);
				MessageBox.Show(this, text, Strings.String56, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else 
			{
				if (!e.Cancelled && e.Result != null)
				{
					if(e.Result is WelleTro.SELLAZAUpdate.Shared.ApplicationInfo)
					{
						WelleTro.SELLAZAUpdate.Shared.ApplicationInfo restoredAppInfo = (WelleTro.SELLAZAUpdate.Shared.ApplicationInfo)e.Result;
                        // The notice appears only when the backup has a product id that differs
                        // from the current one, the current product is PayMaker32ProductId and the
                        // two products have different features; the dialog then closes with OK
                        // without the completion message.
                        if(restoredAppInfo.ProductId != null && (UserContext.Instance.ProductId != restoredAppInfo.ProductId.Value) && UserContext.Instance.ProductId == PayMaker32ProductId && UserContext.Instance.HasDifferentFeatures(UserContext.Instance.ProductId, restoredAppInfo.ProductId.Value))
						{
							using(DlgMigratePayMaker32EditionInfo dlg = new DlgMigratePayMaker32EditionInfo(DlgMigratePayMaker32EditionInfo.ImportNotSupportedFor.DifferentFeatures))
							{
								dlg.ShowDialog();
								this.DialogResult = System.Windows.Forms.DialogResult.OK;
								this.Close();
							}
							return;
						}
					}
					else
					{
						// The form is re-enabled so the user can pick another file and try again.
						MessageBox.Show(this, e.Result.ToString(), Strings.String56, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						this.Enabled = true;
						return;
					}
				}
				
				// check MsgBoxCheck
				if(GlobalSettings.GetProfileInt("MsgBoxCheck", "RestoreCompleted", 0) != 1)
				{
				    // The completion message is shown unless profile value
				    // "MsgBoxCheck/RestoreCompleted" is 1; its key is passed to Show.
				    MsgBoxCheck msg = new MsgBoxCheck();
				    msg.parentWindow = new WindowWrapper(this.Handle);
				    msg.Show("RestoreCompleted", DialogResult.OK, Strings.String48, Strings.String57, Strings.String56, MessageBoxButtons.OK, MessageBoxIcon.Information);
			    }
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		/// <summary>
		/// Called for each extracted entry of any archive opened in this dialog, and also requests
		/// cancellation of the extraction when the worker has been asked to stop.
		/// </summary>
		public void OnUnzipPercentDone(object source,
			ExtractProgressEventArgs args)
		{
			if(args.EventType == ZipProgressEventType.Extracting_AfterExtractEntry)
			{
				if(bwZIP.CancellationPending)
					args.Cancel = true;

				// The guard avoids dividing by zero. Multiplying before dividing keeps whole
				// percentages: 3 of 12 entries gives 300 / 12 = 25.
				if(args.EntriesTotal > 0)
				{
					int percentage = (args.EntriesExtracted * 100) / args.EntriesTotal;
					bwZIP.ReportProgress(percentage);
					wndWait.SetProgress(percentage);
				}
			}
		}

		/// <summary>
		/// On success, shows the wait window and starts the worker with the chosen path. DoEvents
		/// lets the window paint before the worker begins. On failure, only re-enables the form.
		/// </summary>
		private void DlgSaveData_SaveCompleted(bool succeeded)
		{
			if(succeeded)
			{
				wndWait = new DlgWaitWindow(Strings.String55, true);
				wndWait.Show();			
				Application.DoEvents();
				bwZIP.RunWorkerAsync(this.tbPath.Text);
			}
			else
				this.Enabled = true;
		}

        /// <summary>
        /// Returns true only for Yes. Calls from the worker thread are re-run on the UI thread
        /// through Invoke, and the answer is handed back.
        /// </summary>
        private bool AskMessage(string message)
        {
            if(this.InvokeRequired)
                return (bool)this.Invoke(new AskMessageInvoker(AskMessage), message);

            return MessageBox.Show(wndWait, message, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>
        /// Restore PayMaker32 Data
        /// </summary>
        private bool RestorePM32DataZip(string filePath, string zipName, ref string errorMessage)
        {
            // zipName names a file inside the restored data directory; the archive is extracted
            // into filePath.
            zipName = Path.Combine(UserContext.Instance.UserDataPath, zipName);
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.File,
                                        $"Unzip file {zipName}");
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.File,
                                            $"ZIP TempDir: {UserContext.Instance.TempDataPath}");

            string exc = null;
            //get restore zip
            using (ZipFile zipFile = ZipFile.Read(zipName))
            {
                zipFile.TempFileFolder = UserContext.Instance.GetPreparedTempDataPath();
                zipFile.ExtractProgress += OnUnzipPercentDone;

                EnsureEntriesInsideFolder(zipFile, filePath);

                //empty directory first (overwriting not always possible...)
                if (!Utilities.EmptyFolder(new DirectoryInfo(filePath), true, out exc))
                {
                    errorMessage = string.Format(Strings.String188, exc);
                    return false;
                }

                zipFile.ExtractAll(filePath, ExtractExistingFileAction.OverwriteSilently);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.File, "ZIP unzip successful");
            }
            return true;
        }

        /// <summary>
        /// Restore PayMaker32 Data
        /// </summary>
        private bool RestoreAndImportPM32DataZip(string zipName, ref string errorMessage)
        {
            // Extracts the nested archive into a "PM16Data" folder under the zip temp folder,
            // imports the databases found there, and then empties that folder again.
            zipName = Path.Combine(UserContext.Instance.UserDataPath, zipName);
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.File, $"Unzip file {zipName}");

            string exc = null;
            //get restore zip
            using (ZipFile zipFile = ZipFile.Read(zipName))
            {
                zipFile.TempFileFolder = UserContext.Instance.GetPreparedTempDataPath();
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.File, $"ZIP TempDir: {zipFile.TempFileFolder}");
                zipFile.ExtractProgress += OnUnzipPercentDone;
                    
                // The extraction folder is derived from TempFileFolder, so the property must be
                // set first.
                string filePath = Path.Combine(zipFile.TempFileFolder, "PM16Data");

                DirectoryInfo tempDir = new DirectoryInfo(filePath);

                EnsureEntriesInsideFolder(zipFile, filePath);

                //empty directory first (overwriting not always possible...)
                if (!Utilities.EmptyFolder(tempDir,true, out exc))
                {
                    errorMessage = string.Format(Strings.String188, exc);
                    return false;
                }

                zipFile.ExtractAll(filePath, ExtractExistingFileAction.OverwriteSilently);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.File, "ZIP unzip successful");

                // The import reads from the extracted folder, so it must run before the folder is
                // emptied on the next line.
                ZalroRix.Shared.GUI.Classes.PaymentstudioDataImport.ImportCmBmLsvDatabases(filePath);

                Utilities.EmptyFolder(tempDir, true, out exc);

                return true;
            }
        }

        /// <summary>
        /// Opens the guide that matches the user language; any language other than the three Swiss
        /// ones uses the English constant.
        /// </summary>
        private void OnLineLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string linkUrl;
            switch (UserContext.Instance.Language)
            {
                case UserLanguage.FrenchCH:
                    linkUrl = SELLAZAUrlFr;
                    break;
                case UserLanguage.GermanCH:
                    linkUrl = SELLAZAUrlDe;
                    break;
                case UserLanguage.ItalianCH:
                    linkUrl = SELLAZAUrlIt;
                    break;
                default:
                    linkUrl = SELLAZAUrlEn;
                    break;
            }
            Process.Start(linkUrl);
        }

		#endregion
        
		#region Windows Forms Designer

		/// <summary>
		/// Disposes the designer container and its components before the base form cleans up.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
					components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls and wires the event handlers. bwZIP reports progress and supports
		/// cancellation, and btnCancel is the form's cancel button.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgRestoreData));
			this.label1 = new System.Windows.Forms.Label();
			this.lblPath = new System.Windows.Forms.Label();
			this.tbPath = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBDictionary();
			this.btnSearch = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.bwZIP = new System.ComponentModel.BackgroundWorker();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.customPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.SuspendLayout();
			// 
			// customPanel
			// 
			this.customPanel.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.customPanel.Controls.Add(this.pictureBox2);
			this.customPanel.Controls.Add(this.radioButton2);
			this.customPanel.Controls.Add(this.btnSearch);
			this.customPanel.Controls.Add(this.tbPath);
			this.customPanel.Controls.Add(this.lblPath);
			this.customPanel.Controls.Add(this.label1);
			resources.ApplyResources(this.customPanel, "customPanel");
			// 
			// helpProvider
			// 
			resources.ApplyResources(this.helpProvider, "helpProvider");
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// lblPath
			// 
			resources.ApplyResources(this.lblPath, "lblPath");
			this.lblPath.Name = "lblPath";
			// 
			// tbPath
			// 
			resources.ApplyResources(this.tbPath, "tbPath");
			this.tbPath.Name = "tbPath";
			this.tbPath.TabStop = false;
			this.tbPath.CtrlEnterPressed += new ZalroRix.Shared.GUI.Controls.TextBoxes.CtrlEnterPressedHandler(this.tbPath_CtrlEnterPressed);
			// 
			// btnSearch
			// 
			resources.ApplyResources(this.btnSearch, "btnSearch");
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// radioButton2
			// 
			resources.ApplyResources(this.radioButton2, "radioButton2");
			this.radioButton2.Checked = true;
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.TabStop = true;
			this.radioButton2.UseVisualStyleBackColor = true;
			this.radioButton2.CheckedChanged += new System.EventHandler(this.OnRadio12Changed);
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// bwZIP
			// 
			this.bwZIP.WorkerReportsProgress = true;
			this.bwZIP.WorkerSupportsCancellation = true;
			this.bwZIP.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwZIP_DoWork);
			this.bwZIP.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwZIP_RunWorkerCompleted);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.DefaultExt = "zip";
			resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
			this.openFileDialog1.RestoreDirectory = true;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = global::ZalroRix.Shared.GUI.Images.restore;
			resources.ApplyResources(this.pictureBox2, "pictureBox2");
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.TabStop = false;
			// 
			// DlgRestoreData
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.HandleEnterKey = false;
			this.HelpButton = true;
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "DlgRestoreData";
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.ShowIcon = false;
			this.Load += new System.EventHandler(this.DlgRestoreData_Load);
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.Controls.SetChildIndex(this.customPanel, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.customPanel.ResumeLayout(false);
			this.customPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.ResumeLayout(false);

		}
	
		#endregion
	
	}

}
