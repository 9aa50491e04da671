/*
 * Shows an about dialog with tabs for program and OS data, file versions, configuration and, for
 * permitted administrators, license data. OnLoad fills the tabs and then calls
 * UpdateProductInfoLabels, which reads the stored product information, shows the maintenance state
 * and starts an address lookup on bgWorkerAddressUpdate. Activating a key runs
 * bgWorkerLicenseCheck. Its DoWork checks the key online, may fetch an address, and hands a
 * two-element array to the completed handler, which refreshes the labels and sets the flag that
 * Display and DisplayLicenseInfo return. currMaintMsg is shared by the label refresh, the
 * maintenance link and the update check handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Init;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls.TextBoxes;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using WelleTro.SELLAZAUpdate.Client;
using WelleTro.SELLAZAUpdate.Shared;

namespace ZalroRix.Shared.GUI.Forms
{
	public class DlgAbout : Form
	{
		#region Members

		/// <summary>
		/// indicates if the license key has changed
		/// </summary>
		private bool licenseKeyChanged;

		/// <summary>
		/// Maintenance end message of the current license, or null. UpdateProductInfoLabels resets
		/// it on every call and sets it again when the license info carries content. The
		/// maintenance link reads it, and the update handler receives the object that is current
		/// when the update button is clicked.
		/// </summary>
		private MaintenanceEndMsg currMaintMsg;

		#endregion

		#region Controls

		/// <summary>
		/// One row per file that FileVersionHelper reports: the file name, plus a sub-item with its
		/// file version.
		/// </summary>
		private System.Windows.Forms.ListView lvAssemblies;

		private System.Windows.Forms.Label lbApplication;
        private ZalroRix.Shared.GUI.Controls.GlassButton pbCheckUpdate;

        private System.Windows.Forms.TabControl tabAbout;
		private System.Windows.Forms.TabPage tabVersions;
		private System.Windows.Forms.TabPage tabConfiguration;

		private System.Windows.Forms.Label lbUser;
		private System.Windows.Forms.Label lbUser_;
		private System.Windows.Forms.Label lbMandant;
		private System.Windows.Forms.Label lbMandant_;
		private System.Windows.Forms.Label lbBaseDataPath;
		private System.Windows.Forms.Label lbBaseDataPath_;
		private System.Windows.Forms.Label lbProgramPath;
		private System.Windows.Forms.Label lbRootDataPath_;
		private System.Windows.Forms.Label lbProgramPath_;
		private System.Windows.Forms.Label lbRootDataPath;

		private TabPage tabProgram;
		private Label lbProgrammname;
		private Label lbLizenz;
		private Label lbProgram;
		private Label lbLizenztype;
		private Label label1;
		private Label label2;
		private Label label3;
		private LinkLabel llWeb;
		private LinkLabel llMail;
		private TabPage tabLicense;
		private Label lbLicensekey;
		private Label lbLicenseInfo;
		private Label lbLicense;
		private Label labelGUID;
		/// <summary>
		/// Entry field for a new key. Its text is sent to the online check, becomes the shown
		/// current key on success and is then cleared.
		/// </summary>
		private MaskedTextBoxEx mtbLicensekey;
		private Label lbGUIDInfo;
		/// <summary>
		/// Three columns are filled in OnLoad: mandator name, database kind text and major version.
		/// </summary>
		private ListView lvDatabases;
		private ColumnHeader lvcMandant;
		private Label lbDatabases;
		private ColumnHeader lvcDatabase;
		private GlassButton gbSaveLicense;
		private Label lbCurrentLicenseKey;
		private Label lbLicenceFor;
		private GroupBox gbOS;
		private Label lbPlatform_;
		private GroupBox gbPaymentStudio;
		private Label lbVersion_;
		private Label lbVersion;
		private Label lbServicePack;
		private Label lbPlatform;
		private Label lbServicePack_;
		private ContextMenuStrip contextMenuStrip1;
		private ColumnHeader lvcVersion;
		private Label label5;
		private Label lbPrgVersion_;
		private Label lbPrgVersion;
		/// <summary>
		/// Runs the online activation. gbSaveLicense_Click checks IsBusy before starting it.
		/// </summary>
		private BackgroundWorker bgWorkerLicenseCheck;
		/// <summary>
		/// Marquee bar, visible exactly while SwitchRemoteActionStatus has the remote action
		/// buttons disabled.
		/// </summary>
		private ProgressBar progressBar;
		/// <summary>
		/// Handed to CheckOnlineUpdate. Only its completed event is wired in this class, and that
		/// handler re-enables the remote action buttons.
		/// </summary>
		private BackgroundWorker bgWorkerUpdate;
		/// <summary>
		/// Fetches a formatted address for a license key. ShowAddressInfo starts it with the key as
		/// argument.
		/// </summary>
		private BackgroundWorker bgWorkerAddressUpdate;
		private ColumnHeader Programmodul;
		private ColumnHeader FileVersion;
		private Label lblAddress;
		private GlassButton gbCopyLicense;
		private GlassButton gbRegister;

		private System.ComponentModel.IContainer components;
		private PictureBox customProductLogo;
		private Panel panelTop;
		private PictureBox pictureBox1;
		private Panel panelBottom;
		private Label lblMaintEnd;
		private LinkLabel lblMaintEndText;
		private ToolTip toolTip;
		/// <summary>
		/// Warning icon. UpdateProductInfoLabels makes it visible only when the maintenance end
		/// lies in the past.
		/// </summary>
		private PictureBox pictureBoxMaintEnd;
		private ImageList imageList1;
		private LinkLabel lbLicenseAgreement;
		private GlassButton gbChangeLicenseInfo;
		#endregion

		internal DlgAbout()
		{
			// Creates the controls and wires all event handlers, including Load to OnLoad and the
			// three background workers.
			InitializeComponent();
		}

		/// <summary>
		/// gets or set if the license info tab should selected on startup
		/// </summary>
		public bool ShowLicenseInfoTab { get; set; }

		/// <summary>
		/// indicates if the license key has changed
		/// </summary>
		public bool LicenseKeyChanged
		{
			get { return licenseKeyChanged; }
		}

		/// <summary>
		/// Returns true if a license key was activated while the dialog was open.
		/// </summary>
		public static bool Display(IWin32Window owner)
		{
			// The using block disposes the form after ShowDialog returns, so callers get only the
			// bool and never the dialog.
			using (var dlg = new DlgAbout())
			{
				dlg.ShowLicenseInfoTab = false;
                dlg.ShowDialog(owner);
				// Read before Dispose runs. The value is true if an activation succeeded while the
				// dialog was open and no later possible-manipulation result cleared it.
				return dlg.LicenseKeyChanged;
			}
		}

		/// <summary>
		/// Opens without an owner and with the license tab preselected. The tab is only shown to
		/// administrators who have license info enabled.
		/// </summary>
		public static bool DisplayLicenseInfo()
		{
			using (var dlg = new DlgAbout())
			{
				dlg.ShowLicenseInfoTab = true;
                // A null owner makes ShowDialog behave like the parameterless overload, which uses
                // the active window as owner.
                dlg.ShowDialog(null);
				return dlg.LicenseKeyChanged;
			}
		}

		private void gbSaveLicense_Click(object sender, EventArgs e)
		{
			// Only one license check can run at a time. A click while a check is running, or while
			// there is no connection, is ignored without any message.
			if (!bgWorkerLicenseCheck.IsBusy)
			{
                if (CheckOnlineUpdate.CheckConnection())
                {
					// The buttons are disabled before the worker starts, so no second activation
					// or update check begins meanwhile. bgWorkerLicenseCheck_RunWorkerCompleted
					// enables them again.
					SwitchRemoteActionStatus(false);
					bgWorkerLicenseCheck.RunWorkerAsync();
				}
			}
		}

		/// <summary>
		/// Runs from OnLoad and again after each successful activation, so it must be repeatable.
		/// It resets currMaintMsg, rewrites the license, maintenance and version labels, and may
		/// start an address lookup for the stored key.
		/// </summary>
		private void UpdateProductInfoLabels()
		{
			var pi = ProductInformation.Get();
			lbApplication.Text = ProductInformation.GetMainWindowTitle();

			var pinfo = ProductInformation.Get();
			if (!string.IsNullOrEmpty(pinfo.Product))
				lbProgrammname.Text = pinfo.Product;
			string licType = "License";

			// licType names the code group that GetCodeDescription looks the license code up in.
			// The same group is used for both license labels below.
			var desc = ProductCodes.GetCodeDescription(licType, pinfo.License);
			if (!string.IsNullOrEmpty(desc))
				lbLizenztype.Text = desc;

			if(pinfo.Guid != null)
				lbGUIDInfo.Text = pinfo.Guid;
			if(pinfo.License == null)
				lbLicenseInfo.Text = "-";
			else
				lbLicenseInfo.Text = ProductCodes.GetCodeDescription(licType, pinfo.License);

			// Text for lblMaintEndText. It stays "-" when there is no key or no maintenance end,
			// and may get a <Link> part appended further down.
			string maintString = "-";
			bool showMaintTimeOver = false;

			//Resetting for the sake of it
			currMaintMsg = null;

			// Without a license key no maintenance or address data is queried. The maintenance
			// label then shows "-".
			if (string.IsNullOrEmpty(pinfo.LicenseKey))
				lbCurrentLicenseKey.Text = "-";
			else 
			{
				// A null result leaves the maintenance text as "-" and the warning icon hidden.
				LicenseInfo licInfo = LicenseKeyChecker.GetCurrentLicenseInfo();
				if (licInfo != null)
				{
					// A maintenance end of "_" marks a license that has no real end date. A date
					// is shown in local time, but it is compared against UtcNow further down.
					if (licInfo.MaintenanceEnd != null)
					{
						if (licInfo.HasMaintenanceEnd() == false)
							maintString = "_";
						else
						{
							// ToLocalTime runs before formatting. For example, an end at 23:30 UTC
							// shows as the following day in a zone one hour ahead of UTC.
							var datetime = licInfo.MaintenanceEnd.Value;
							datetime = datetime.ToLocalTime();
							maintString = datetime.ToShortDateString();
						}

						// The maintenance message is kept in currMaintMsg. It is used later by the
						// link click and by the update check handler.
						if (licInfo.MaintenanceEndMessage != null && licInfo.MaintenanceEndMessage.Content != null)
						{
							//We're having a MaintenanceEndMessage, adding a link to that.
							maintString += $@" <Link>({Strings.DlgAboutMoreInfo})</Link>";
							currMaintMsg = licInfo.MaintenanceEndMessage;
						}

						// The warning icon is shown only when maintenance ended before now, in
						// UTC.
						if (licInfo.MaintenanceEnd.Value < DateTime.UtcNow)
							showMaintTimeOver = true;
					}
				}
				// Set before the address lookup starts, because ShowAddressInfo receives this
				// label's text as the key.
				lbCurrentLicenseKey.Text = pinfo.LicenseKey;
				
				//check if it's an open license
				if (pinfo.License != null && ProductCodes.IsLicenseOpenLicense(pinfo.License.Value))
				{
					//the open license has no address
				}
				else
				{
					ShowAddressInfo(lbCurrentLicenseKey.Text);
				}
			}

			// Applied on every call, so a "-" or "_" replaces any text from an earlier refresh.
			GuiUtilities.ActiveLinks(lblMaintEndText, maintString);
			pictureBoxMaintEnd.Visible = showMaintTimeOver;

			// This overwrites both license labels unconditionally. A null license ends up as
			// whatever GetCodeDescription returns, not as "-".
			lbLicenseInfo.Text = ProductCodes.GetCodeDescription(licType, pi.License);
			lbLizenztype.Text = lbLicenseInfo.Text;

			// Program version comes from the user context, not from the product information.
			lbPrgVersion.Text = UserContext.Instance.ProgramVersion;
		}

		/// <summary>
		/// The result arrives in bgWorkerAddressUpdate_RunWorkerCompleted, which fills lblAddress
		/// and sets the copy, change and register buttons.
		/// </summary>
		private void ShowAddressInfo(string licenseKey)
		{
			// If a lookup is already running, a new request is dropped and not queued.
			if (!bgWorkerAddressUpdate.IsBusy)
				bgWorkerAddressUpdate.RunWorkerAsync(licenseKey);
		}

		/// <summary>
		/// Passing false shows the progress bar and blocks the license and update buttons until the
		/// remote action has finished.
		/// </summary>
		private void SwitchRemoteActionStatus(bool enable)
		{
			progressBar.Visible = !enable;
			gbSaveLicense.Enabled = enable;
			pbCheckUpdate.Enabled = enable;
		}

		/// <summary>
		/// Does not disable the buttons or check IsBusy itself. It passes bgWorkerUpdate to
		/// CheckOnlineUpdate, and the worker's completed event calls
		/// SwitchRemoteActionStatus(true).
		/// </summary>
		private void pbCheckUpdate_Click(object sender, EventArgs e)
		{
            // The current maintenance message is handed over, so the update check can show it when
            // no updates are available.
            var x = new CheckOnlineUpdate(bgWorkerUpdate, true, true, new AboutDlgUpdateHandler(currMaintMsg, this), ApplicationInfo.InfoType.AddInProposal);
			x.Run(true);
		}

		/// <summary>
		/// Runs once on the Load event, before the dialog is first shown. It fills all tabs and
		/// finishes the license tab through UpdateProductInfoLabels.
		/// </summary>
		private void OnLoad(object sender, EventArgs e)
		{
			// A null image keeps the designer layout: the default icon on top and the empty custom
			// logo box at the bottom.
			var image = InitEnvironment.GetProductResource(InitEnvironment.ProductImage.AboutPicture);
			if (image != null)
			{
				customProductLogo.Image = image;
				// With a product-specific image the two panels are swapped: the custom logo goes
				// on top and the default icon goes to the bottom.
				panelTop.Controls.Clear();
				panelBottom.Controls.Clear();
				panelTop.Controls.Add(customProductLogo);
				panelBottom.Controls.Add(pictureBox1);
			}
			// Overrides the visual-style background that the designer set on the pages.
			foreach (TabPage tab in tabAbout.TabPages)
				tab.BackColor = ColorSettings.GlobalBackColor;

			// Only administrators who are allowed to see license info get the license tab. It must
			// be removed before ShowLicenseInfoTab is applied, so that a removed tab is never
			// selected.
			if (!UserContext.Instance.UserIsAdmin || !UserContext.Instance.ShowLicenseInfo)
			{
				// The page is looked up by the Name given in InitializeComponent.
				if (tabAbout.TabPages["tabLicense"] != null)
					tabAbout.TabPages.Remove(tabLicense);
			}

			if (ShowLicenseInfoTab)
				tabAbout.SelectedTab = this.tabLicense;

			if (!UserContext.Instance.OnlineUpdateEnabled)
				pbCheckUpdate.Enabled = false;

			// show os info
			lbPlatform.Text = OSVersion.Name;
			lbServicePack.Text = OSVersion.ServicePack;
			lbVersion.Text = OSVersion.VersionString;

			// web link
			llWeb.Links.Add(0, llWeb.Text.Length, "www.vendor.example");
			// Each link spans the whole label text and stores its target as LinkData, which the
			// two click handlers pass to Process.Start.
			llMail.Links.Add(0, llMail.Text.Length, "mailto:support@vendor.example");

			var fv = new FileVersionHelper();
			fv.GetInfo(Application.StartupPath, false);
			// Files from the startup path and from the Valnerel program path are both listed. The
			// second call passes true, unlike the first.
			fv.GetInfo(UserContext.Instance.ValnerelProgramPath, true);
			
			// Only the file name part of each path is shown, so files of the same name from both
			// folders appear as separate rows with equal names.
			foreach (FileVersionInfo fvi in fv.GetList())
			{
				lvAssemblies.Items.Add(Path.GetFileName(fvi.FileName)).SubItems.Add(fvi.FileVersion);
			}
			// Sizes column 0 to the longest file name once all rows are added.
			lvAssemblies.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.ColumnContent);

			lbUser.Text = UserContext.Instance.UserName;
			
			lbMandant.Text = UserContext.Instance.CurrentMandatorName;
			lbBaseDataPath.Text = UserContext.Instance.BaseDataPath;
			lbProgramPath.Text = UserContext.Instance.ProgramPath;
			lbRootDataPath.Text = UserContext.Instance.RootDataPath;

			UpdateProductInfoLabels();

			// The entry field starts empty whatever key is stored, so the current key is only
			// shown in lbCurrentLicenseKey.
			mtbLicensekey.Text = string.Empty;

			MandatorCollection mdtColl = new MandatorCollection(KindOfDB.UserData);
			// Mandators are listed by ascending Number. If Load returns false, lvDatabases stays
			// empty.
			mdtColl.Query.OrderBy(mdtColl.Query.Number.Ascending);
			if (mdtColl.Query.Load())
			{
				//get the version to display
				int version = ZalroRix.Shared.DAL.DalUserData.Version.GetMajorVersion();
				// One major version is read once and shown in every mandator row.
				string versionTxt = version.ToString();

				foreach (var mdt in mdtColl)
				{
					// The database type is taken from the global setting, so all clients show the
					// same kind.
					bool isSql = UserContext.Instance.UsedDatabase == UsedDatabase.SqlServer;
					var item = lvDatabases.Items.Add(mdt.Name);
					item.SubItems.Add(isSql ? Strings.DBSQLServer : Strings.DBLocal);
					item.SubItems.Add(versionTxt);
				}
			}
		}

		/// <summary>
		/// LinkData is the target string added in OnLoad.
		/// </summary>
		private void OnWebLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			e.Link.Visited = true;
			System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
		}

		private void OnMailLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			e.Link.Visited = true;
			System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
		}

		private string OnlineUpdateUrl => InfoUrl.GetUrlFromKey("OnlineUpdateURL_Prod");

		/// <summary>
		/// Runs on a worker thread. It sets the thread's UI culture first, so culture-dependent
		/// texts created here follow the user's setting, and it ends by storing {status,
		/// addressInfo} in e.Result.
		/// </summary>
		private void bgWorkerLicenseCheck_DoWork(object sender, DoWorkEventArgs e)
		{
            UserContext.Instance.SetCurrentThreadUICulture();
			AddressInfo addressInfo = null;
			var pi = ProductInformation.Get();
			var oldLicenseKey = pi.LicenseKey;
            int daysSoonToExpire;
			// mtbLicensekey is read from the worker thread. This relies on the text box not being
			// edited during the check, because SwitchRemoteActionStatus(false) only disables the
			// buttons and not the text box.
			LicenseKeyChecker.LicenseStatus status = LicenseKeyChecker.CheckLicenseOnlineAndUpdateLocalProductInformation(mtbLicensekey.Text, CheckOnlineUpdate.GetCallbackHandler(), out daysSoonToExpire);
			var url = OnlineUpdateUrl;
			// The address lookup is only run after a successful activation and only for licenses
			// that are not open licenses. In every other case addressInfo stays null.
			if (status == LicenseKeyChecker.LicenseStatus.Valid)
			{
				// Product information is read again after the check instead of reusing pi from
				// before it.
				var pInfo = ProductInformation.Get();
				if (pInfo.License != null && !ProductCodes.IsLicenseOpenLicense(pInfo.License.Value))
				{
					var nova = UserContext.Instance.NovaLicenseServer;
					// A license server set in the ini file overrides the one from the user
					// context. An empty or missing value keeps the default.
					var licSrvIni = InitEnvironment.GetLicenseServer();
					if (!string.IsNullOrEmpty(licSrvIni))
						nova = licSrvIni;

					// An exception here ends DoWork. BackgroundWorker passes it as e.Error, which
					// the completed handler hands to ProcessOnlineUpdateException.
					var res = NovaClient.GetAddressInfoForPayMaker(nova, mtbLicensekey.Text);
					// Title is passed for all five trailing parameters.
					addressInfo = new AddressInfo(mtbLicensekey.Text, res.EMail, res.OxCustNr, res.Enterprise, res.FirstName, res.LastName, res.Street, res.StreetNr, res.Annex,
									res.City, res.Zip, res.Tel, res.Fax, res.Title, res.Title, res.Title, res.Title, res.Title);
				}
			}
			e.Result = new object[] { status, addressInfo };
		}

		private void bgWorkerLicenseCheck_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Buttons are enabled again before the visibility check, so the dialog is left in a
			// consistent state even when it has been closed while the worker ran.
			this.SwitchRemoteActionStatus(true);
			// The dialog may have been closed while the worker was still running. In that case no
			// message box is shown and no labels are updated.
			if (!this.Visible)
				return;

			if (e.Error != null)
			{
				Exception error = e.Error;

				// On error the labels, the entry field and licenseKeyChanged stay as they were.
				CheckOnlineUpdate.ProcessOnlineUpdateException(Strings.LicenseCheckError, error, this, true);
				return;
			}

			// The result array is built in bgWorkerLicenseCheck_DoWork: index 0 holds the status
			// and index 1 holds the address, which is null when no lookup was made. Both sides
			// must keep this layout.
			var result = (object[])e.Result;
			LicenseKeyChecker.LicenseStatus status = (LicenseKeyChecker.LicenseStatus)result[0];
			var addressInfo = result[1] != null ? (AddressInfo)result[1] : null;

			if (status == LicenseKeyChecker.LicenseStatus.Valid)
			{
				// The entered key is still in the text box at this point, so it becomes the shown
				// key before the field is cleared.
				this.lbCurrentLicenseKey.Text = mtbLicensekey.Text;
				mtbLicensekey.Text = string.Empty;

				// update address
				if (addressInfo == null)
				{
					// no address found
					lblAddress.Text = "-";
					// Without an address, copying and changing stay off. The register button is
					// offered only for licenses that are not open licenses.
					gbCopyLicense.Enabled = false;
					gbChangeLicenseInfo.Enabled = false;
					var pInfo = ProductInformation.Get();
					if (pInfo.License != null && !ProductCodes.IsLicenseOpenLicense(pInfo.License.Value))
					{
						gbRegister.Visible = true;
					}
				}
				else
				{
					lblAddress.Text = WelleTro.SELLAZAUpdate.Client.OnlineUpdate.GetFormattedAddress(addressInfo);
					gbCopyLicense.Enabled = true;
					// With an address from the activation, copying is enabled and changing is not.
					// The address worker's handler enables both.
					gbChangeLicenseInfo.Enabled = false;
					gbRegister.Visible = false;
				}

				// show message on successful activation
				MessageBox.Show(LicenseKeyChecker.GetMessageText(status), LicenseKeyChecker.MessageTitle, MessageBoxButtons.OK,
								MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);

				// Both the title and the labels are refreshed. UpdateProductInfoLabels may start
				// the address worker for the new key, which can overwrite lblAddress again.
				UserContext.Instance.MainWindowTitle = ProductInformation.GetMainWindowTitle();
				UpdateProductInfoLabels();
				// The owner reads this through LicenseKeyChanged after the dialog closes.
				licenseKeyChanged = true;
			}
			else 
			{
				// Delays the error message on purpose so a failed activation is not answered at
				// once. It blocks the UI thread for one second, so the dialog does not respond
				// during that time.
				System.Threading.Thread.Sleep(1000);

				// On a possible manipulation the changed flag is cleared, so the caller is not
				// told about a key change that should not count, even if an earlier activation in
				// this dialog set it.
				if (status == LicenseKeyChecker.LicenseStatus.PossibleManipulation)
					licenseKeyChanged = false;

				// show error message
				MessageBox.Show(LicenseKeyChecker.GetMessageText(status), LicenseKeyChecker.MessageTitle, MessageBoxButtons.OK,
								MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
			}
		}

		#region bgWorkerAddressUpdate

		/// <summary>
		/// e.Argument is the key string passed in by ShowAddressInfo.
		/// </summary>
		private void bgWorkerAddressUpdate_DoWork(object sender, DoWorkEventArgs e)
		{
            UserContext.Instance.SetCurrentThreadUICulture();
			var licenseKey = (string)e.Argument;
            var address = "";
			// Without an internet connection e.Result stays null. The completed handler then shows
			// the register button instead of an address.
			if (InternetConnection.CheckInternetConnection())
			{
				// Same server choice as in the license check: a non-empty ini value replaces the
				// user context value.
				var nova = UserContext.Instance.NovaLicenseServer;
				var licSrvIni = InitEnvironment.GetLicenseServer();
				if (!string.IsNullOrEmpty(licSrvIni))
					nova = licSrvIni;

                // If the address lookup fails, the error is logged and an empty string is still
                // returned. The completed handler treats this as a found address, shows nothing
                // and enables the copy and change buttons.
                try
                {
                    address = NovaClient.GetFormattedAddressForPayMaker(nova, licenseKey);
                }
                catch (Exception ex)
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.Partner, "The GetFormattedAddressForPayMaker failed", ex.Message);
                }
				e.Result = address;
			}
		}

		/// <summary>
		/// e.Error is set only by exceptions outside the try block in DoWork, such as in the
		/// connection check or the server lookup. Those are logged, and all controls stay as they
		/// are.
		/// </summary>
		private void bgWorkerAddressUpdate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Deprecated, LogManager.LogType.Technical, Strings.AddressRequestError, e.Error);
				return;
			}

			// A null result only comes from a missing connection, as described in
			// bgWorkerAddressUpdate_DoWork.
			if (e.Result != null)
			{
				lblAddress.Text = (string)e.Result;
				gbCopyLicense.Enabled = true;
				gbChangeLicenseInfo.Enabled = true;
			}
			else 
			{
				// The address label and the copy and change buttons keep their current state in
				// this branch.
				var pInfo = ProductInformation.Get();
				if (pInfo.License != null && !ProductCodes.IsLicenseOpenLicense(pInfo.License.Value))
					gbRegister.Visible = true;
			}
		}
		#endregion

		#region OnlineUpdate

		private void bgWorkerUpdate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// RunWorkerCompleted fires whether the worker succeeded, failed or was cancelled, so
			// the buttons are always enabled again.
			SwitchRemoteActionStatus(true);
		}
		#endregion

		/// <summary>
		/// Opens the shop login page with a store parameter taken from the user language. For
		/// example, English and English_US both give "en", and French gives "fr".
		/// </summary>
		private void gbChangeLicenseInfo_Click(object sender, EventArgs e)
		{
			string baseurl = "https://shop.vendor.example" + "/customer/account/login/";
			string url = baseurl;
			string store = "?___store=";
			string lang = "de";

			// Unknown languages fall back to the German shop store.
			switch (UserContext.Instance.Language) {
				case Constants.UserLanguage.English:
					lang = "en";
					break;
				case Constants.UserLanguage.French:
					lang = "fr";
					break;
				case Constants.UserLanguage.English_US:
					lang = "en";
					break;
				case Constants.UserLanguage.German:
					lang = "de";
					break;
				default:
					lang = "de";
					break;
			}

			// If Process.Start fails, the built URL and the exception are logged and the user sees
			// no message.
			try
			{
				url = baseurl + store + lang;
				Process.Start(url);
			}
			catch (Exception ex)
			{
				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Deprecated, LogManager.LogType.Partner, "LicenceModification Link:" + url);
				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Deprecated, LogManager.LogType.Partner, ex);
			}
		}
		
		private void gbRegister_Click(object sender, EventArgs e)
		{
			var key = string.Empty;
            var shopURL = InfoUrl.GetUrlFromKey("WebShopRegistrationURL_Prod");
			var pinfo = ProductInformation.Get();
                        
			if (!string.IsNullOrEmpty(pinfo.LicenseKey))
			{
				key =pinfo.LicenseKey;
			}

			// The registration URL from the configuration is a format string. {0} receives the
			// URL-encoded key and {1} the URL-encoded product title. Without a key, {0} is an
			// empty string.
			shopURL = string.Format(shopURL, System.Web.HttpUtility.UrlEncode(key), System.Web.HttpUtility.UrlEncode(ProductInformation.GetProductTitle()));
			// UseShellExecute true lets the shell open the URL with the default handler.
			Process.Start(new ProcessStartInfo { FileName = shopURL, UseShellExecute = true });
			// The dialog closes after the shop is opened.
			this.Close();
		}

		#region maintenance end

		/// <summary>
		/// Does nothing when the current license has no maintenance message. Otherwise it shows the
		/// message's HTML content modally over this dialog.
		/// </summary>
		private void lblMaintEndText_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (currMaintMsg != null)
			{
				using (var dlg = new DlgBrowserMessage(currMaintMsg.Content, ".html", null, false, null))
				{
					dlg.ShowDialog(this);
				}
			}
		}
		#endregion

		private void lbLicenseAgreement_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			using (var dlg = new DlgLicenseAgreement(false, false))
			{
				dlg.ShowDialog(this);
			}
		}

		/// <summary>
		/// Copies the label text as shown, so with no stored key the clipboard receives "-".
		/// </summary>
		private void copyLicenseKeyToClipboard_Click(object sender, EventArgs e)
		{
			string licensekey = lbCurrentLicenseKey.Text;
			Clipboard.SetData(DataFormats.Text, licensekey);
		}

		/// <summary>
		/// components holds the context menu, tooltip and image list. Child controls are disposed
		/// by base.Dispose through the Controls collection.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region eigener Code
		// ********************************************************************************************************
		//                Code für OnlineUpdater

		private class AboutDlgUpdateHandler : CheckOnlineUpdate.IUpdateResultHandler
		{
			/// <summary>
			/// Fixed at construction, so a later change to the dialog's currMaintMsg is not seen by
			/// a running check.
			/// </summary>
			private readonly MaintenanceEndMsg endMsg;
			private readonly IWin32Window dialogOwner;

			public AboutDlgUpdateHandler(MaintenanceEndMsg endMsg, IWin32Window dialogOwner)
			{
				this.endMsg = endMsg;
				this.dialogOwner = dialogOwner;
			}

			/// <summary>
			/// Returning false leaves error and download handling to the default processing.
			/// </summary>
			public bool ProcessError(Exception e)
			{
				return false;
			}

			/// <summary>
			/// Returns true only when a maintenance message exists and no update is available (null
			/// infos or UpdatesAvailable false), after the message was shown. For example, with a
			/// message set and UpdatesAvailable true it returns false and normal processing goes
			/// on.
			/// </summary>
			public bool ProcessUpdateInfos(UpdateInfos updateInfo)
			{
				bool skipNormalProcessing = false;

				if (endMsg != null)
				{
					if (updateInfo == null || !updateInfo.UpdatesAvailable)
					{
						using (var dlg = new DlgBrowserMessage(endMsg.Content, ".html", null, false, null))
						{
							dlg.ShowDialog(dialogOwner);
						}

						skipNormalProcessing = true;
					}
				}

				return skipNormalProcessing;
			}

			/// <summary>
			/// Download handling is always left to CheckOnlineUpdate.
			/// </summary>
			public bool ProcessDownload(UpdateInfos updateInfo)
			{
				return false;
			}
		}
		#endregion

		#region InitializeComponent
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgAbout));
            this.lvAssemblies = new System.Windows.Forms.ListView();
            this.Programmodul = new System.Windows.Forms.ColumnHeader();
            this.FileVersion = new System.Windows.Forms.ColumnHeader();
            this.lbApplication = new System.Windows.Forms.Label();
            this.tabAbout = new System.Windows.Forms.TabControl();
            this.tabProgram = new System.Windows.Forms.TabPage();
            this.gbOS = new System.Windows.Forms.GroupBox();
            this.lbVersion_ = new System.Windows.Forms.Label();
            this.lbVersion = new System.Windows.Forms.Label();
            this.lbServicePack = new System.Windows.Forms.Label();
            this.lbPlatform = new System.Windows.Forms.Label();
            this.lbServicePack_ = new System.Windows.Forms.Label();
            this.lbPlatform_ = new System.Windows.Forms.Label();
            this.gbPaymentStudio = new System.Windows.Forms.GroupBox();
            this.lbPrgVersion_ = new System.Windows.Forms.Label();
            this.lbPrgVersion = new System.Windows.Forms.Label();
            this.lbProgram = new System.Windows.Forms.Label();
            this.lbLizenztype = new System.Windows.Forms.Label();
            this.lbLizenz = new System.Windows.Forms.Label();
            this.lbProgrammname = new System.Windows.Forms.Label();
            this.tabVersions = new System.Windows.Forms.TabPage();
            this.tabConfiguration = new System.Windows.Forms.TabPage();
            this.lvDatabases = new System.Windows.Forms.ListView();
            this.lvcMandant = new System.Windows.Forms.ColumnHeader();
            this.lvcDatabase = new System.Windows.Forms.ColumnHeader();
            this.lvcVersion = new System.Windows.Forms.ColumnHeader();
            this.lbDatabases = new System.Windows.Forms.Label();
            this.lbRootDataPath = new System.Windows.Forms.Label();
            this.lbProgramPath = new System.Windows.Forms.Label();
            this.lbBaseDataPath = new System.Windows.Forms.Label();
            this.lbMandant = new System.Windows.Forms.Label();
            this.lbUser = new System.Windows.Forms.Label();
            this.lbRootDataPath_ = new System.Windows.Forms.Label();
            this.lbProgramPath_ = new System.Windows.Forms.Label();
            this.lbBaseDataPath_ = new System.Windows.Forms.Label();
            this.lbMandant_ = new System.Windows.Forms.Label();
            this.lbUser_ = new System.Windows.Forms.Label();
            this.tabLicense = new System.Windows.Forms.TabPage();
            this.gbChangeLicenseInfo = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.lbLicenseAgreement = new System.Windows.Forms.LinkLabel();
            this.pictureBoxMaintEnd = new System.Windows.Forms.PictureBox();
            this.lblMaintEndText = new System.Windows.Forms.LinkLabel();
            this.lblMaintEnd = new System.Windows.Forms.Label();
            this.lblAddress = new System.Windows.Forms.Label();
            this.lbLicenceFor = new System.Windows.Forms.Label();
            this.lbCurrentLicenseKey = new System.Windows.Forms.Label();
            this.lbGUIDInfo = new System.Windows.Forms.Label();
            this.labelGUID = new System.Windows.Forms.Label();
            this.lbLicensekey = new System.Windows.Forms.Label();
            this.lbLicenseInfo = new System.Windows.Forms.Label();
            this.lbLicense = new System.Windows.Forms.Label();
            this.mtbLicensekey = new ZalroRix.Shared.GUI.Controls.TextBoxes.MaskedTextBoxEx();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.gbRegister = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.gbCopyLicense = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.gbSaveLicense = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.llWeb = new System.Windows.Forms.LinkLabel();
            this.llMail = new System.Windows.Forms.LinkLabel();
            this.label5 = new System.Windows.Forms.Label();
            this.bgWorkerLicenseCheck = new System.ComponentModel.BackgroundWorker();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.bgWorkerUpdate = new System.ComponentModel.BackgroundWorker();
            this.bgWorkerAddressUpdate = new System.ComponentModel.BackgroundWorker();
            this.customProductLogo = new System.Windows.Forms.PictureBox();
            this.pbCheckUpdate = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.panelTop = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tabAbout.SuspendLayout();
            this.tabProgram.SuspendLayout();
            this.gbOS.SuspendLayout();
            this.gbPaymentStudio.SuspendLayout();
            this.tabVersions.SuspendLayout();
            this.tabConfiguration.SuspendLayout();
            this.tabLicense.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMaintEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.customProductLogo)).BeginInit();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvAssemblies
            // 
            resources.ApplyResources(this.lvAssemblies, "lvAssemblies");
            this.lvAssemblies.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Programmodul,
            this.FileVersion});
            this.lvAssemblies.Name = "lvAssemblies";
            this.toolTip.SetToolTip(this.lvAssemblies, resources.GetString("lvAssemblies.ToolTip"));
            this.lvAssemblies.UseCompatibleStateImageBehavior = false;
            this.lvAssemblies.View = System.Windows.Forms.View.Details;
            // 
            // Programmodul
            // 
            resources.ApplyResources(this.Programmodul, "Programmodul");
            // 
            // FileVersion
            // 
            resources.ApplyResources(this.FileVersion, "FileVersion");
            // 
            // lbApplication
            // 
            resources.ApplyResources(this.lbApplication, "lbApplication");
            this.lbApplication.AutoEllipsis = true;
            this.lbApplication.BackColor = System.Drawing.Color.Transparent;
            this.lbApplication.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbApplication.Name = "lbApplication";
            this.toolTip.SetToolTip(this.lbApplication, resources.GetString("lbApplication.ToolTip"));
            // 
            // tabAbout
            // 
            resources.ApplyResources(this.tabAbout, "tabAbout");
            this.tabAbout.Controls.Add(this.tabProgram);
            this.tabAbout.Controls.Add(this.tabVersions);
            this.tabAbout.Controls.Add(this.tabConfiguration);
            this.tabAbout.Controls.Add(this.tabLicense);
            this.tabAbout.Name = "tabAbout";
            this.tabAbout.SelectedIndex = 0;
            this.toolTip.SetToolTip(this.tabAbout, resources.GetString("tabAbout.ToolTip"));
            // 
            // tabProgram
            // 
            resources.ApplyResources(this.tabProgram, "tabProgram");
            this.tabProgram.Controls.Add(this.gbOS);
            this.tabProgram.Controls.Add(this.gbPaymentStudio);
            this.tabProgram.Name = "tabProgram";
            this.tabProgram.Tag = "V";
            this.toolTip.SetToolTip(this.tabProgram, resources.GetString("tabProgram.ToolTip"));
            this.tabProgram.UseVisualStyleBackColor = true;
            // 
            // gbOS
            // 
            resources.ApplyResources(this.gbOS, "gbOS");
            this.gbOS.Controls.Add(this.lbVersion_);
            this.gbOS.Controls.Add(this.lbVersion);
            this.gbOS.Controls.Add(this.lbServicePack);
            this.gbOS.Controls.Add(this.lbPlatform);
            this.gbOS.Controls.Add(this.lbServicePack_);
            this.gbOS.Controls.Add(this.lbPlatform_);
            this.gbOS.Name = "gbOS";
            this.gbOS.TabStop = false;
            this.toolTip.SetToolTip(this.gbOS, resources.GetString("gbOS.ToolTip"));
            // 
            // lbVersion_
            // 
            resources.ApplyResources(this.lbVersion_, "lbVersion_");
            this.lbVersion_.Name = "lbVersion_";
            this.toolTip.SetToolTip(this.lbVersion_, resources.GetString("lbVersion_.ToolTip"));
            // 
            // lbVersion
            // 
            resources.ApplyResources(this.lbVersion, "lbVersion");
            this.lbVersion.Name = "lbVersion";
            this.toolTip.SetToolTip(this.lbVersion, resources.GetString("lbVersion.ToolTip"));
            // 
            // lbServicePack
            // 
            resources.ApplyResources(this.lbServicePack, "lbServicePack");
            this.lbServicePack.Name = "lbServicePack";
            this.toolTip.SetToolTip(this.lbServicePack, resources.GetString("lbServicePack.ToolTip"));
            // 
            // lbPlatform
            // 
            resources.ApplyResources(this.lbPlatform, "lbPlatform");
            this.lbPlatform.Name = "lbPlatform";
            this.toolTip.SetToolTip(this.lbPlatform, resources.GetString("lbPlatform.ToolTip"));
            // 
            // lbServicePack_
            // 
            resources.ApplyResources(this.lbServicePack_, "lbServicePack_");
            this.lbServicePack_.Name = "lbServicePack_";
            this.toolTip.SetToolTip(this.lbServicePack_, resources.GetString("lbServicePack_.ToolTip"));
            // 
            // lbPlatform_
            // 
            resources.ApplyResources(this.lbPlatform_, "lbPlatform_");
            this.lbPlatform_.Name = "lbPlatform_";
            this.toolTip.SetToolTip(this.lbPlatform_, resources.GetString("lbPlatform_.ToolTip"));
            // 
            // gbPaymentStudio
            // 
            resources.ApplyResources(this.gbPaymentStudio, "gbPaymentStudio");
            this.gbPaymentStudio.Controls.Add(this.lbPrgVersion_);
            this.gbPaymentStudio.Controls.Add(this.lbPrgVersion);
            this.gbPaymentStudio.Controls.Add(this.lbProgram);
            this.gbPaymentStudio.Controls.Add(this.lbLizenztype);
            this.gbPaymentStudio.Controls.Add(this.lbLizenz);
            this.gbPaymentStudio.Controls.Add(this.lbProgrammname);
            this.gbPaymentStudio.Name = "gbPaymentStudio";
            this.gbPaymentStudio.TabStop = false;
            this.toolTip.SetToolTip(this.gbPaymentStudio, resources.GetString("gbPaymentStudio.ToolTip"));
            // 
            // lbPrgVersion_
            // 
            resources.ApplyResources(this.lbPrgVersion_, "lbPrgVersion_");
            this.lbPrgVersion_.Name = "lbPrgVersion_";
            this.toolTip.SetToolTip(this.lbPrgVersion_, resources.GetString("lbPrgVersion_.ToolTip"));
            // 
            // lbPrgVersion
            // 
            resources.ApplyResources(this.lbPrgVersion, "lbPrgVersion");
            this.lbPrgVersion.Name = "lbPrgVersion";
            this.toolTip.SetToolTip(this.lbPrgVersion, resources.GetString("lbPrgVersion.ToolTip"));
            // 
            // lbProgram
            // 
            resources.ApplyResources(this.lbProgram, "lbProgram");
            this.lbProgram.Name = "lbProgram";
            this.toolTip.SetToolTip(this.lbProgram, resources.GetString("lbProgram.ToolTip"));
            // 
            // lbLizenztype
            // 
            resources.ApplyResources(this.lbLizenztype, "lbLizenztype");
            this.lbLizenztype.Name = "lbLizenztype";
            this.toolTip.SetToolTip(this.lbLizenztype, resources.GetString("lbLizenztype.ToolTip"));
            // 
            // lbLizenz
            // 
            resources.ApplyResources(this.lbLizenz, "lbLizenz");
            this.lbLizenz.Name = "lbLizenz";
            this.toolTip.SetToolTip(this.lbLizenz, resources.GetString("lbLizenz.ToolTip"));
            // 
            // lbProgrammname
            // 
            resources.ApplyResources(this.lbProgrammname, "lbProgrammname");
            this.lbProgrammname.Name = "lbProgrammname";
            this.toolTip.SetToolTip(this.lbProgrammname, resources.GetString("lbProgrammname.ToolTip"));
            // 
            // tabVersions
            // 
            resources.ApplyResources(this.tabVersions, "tabVersions");
            this.tabVersions.Controls.Add(this.lvAssemblies);
            this.tabVersions.Name = "tabVersions";
            this.toolTip.SetToolTip(this.tabVersions, resources.GetString("tabVersions.ToolTip"));
            this.tabVersions.UseVisualStyleBackColor = true;
            // 
            // tabConfiguration
            // 
            resources.ApplyResources(this.tabConfiguration, "tabConfiguration");
            this.tabConfiguration.Controls.Add(this.lvDatabases);
            this.tabConfiguration.Controls.Add(this.lbDatabases);
            this.tabConfiguration.Controls.Add(this.lbRootDataPath);
            this.tabConfiguration.Controls.Add(this.lbProgramPath);
            this.tabConfiguration.Controls.Add(this.lbBaseDataPath);
            this.tabConfiguration.Controls.Add(this.lbMandant);
            this.tabConfiguration.Controls.Add(this.lbUser);
            this.tabConfiguration.Controls.Add(this.lbRootDataPath_);
            this.tabConfiguration.Controls.Add(this.lbProgramPath_);
            this.tabConfiguration.Controls.Add(this.lbBaseDataPath_);
            this.tabConfiguration.Controls.Add(this.lbMandant_);
            this.tabConfiguration.Controls.Add(this.lbUser_);
            this.tabConfiguration.Name = "tabConfiguration";
            this.toolTip.SetToolTip(this.tabConfiguration, resources.GetString("tabConfiguration.ToolTip"));
            this.tabConfiguration.UseVisualStyleBackColor = true;
            // 
            // lvDatabases
            // 
            resources.ApplyResources(this.lvDatabases, "lvDatabases");
            this.lvDatabases.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.lvcMandant,
            this.lvcDatabase,
            this.lvcVersion});
            this.lvDatabases.GridLines = true;
            this.lvDatabases.Name = "lvDatabases";
            this.toolTip.SetToolTip(this.lvDatabases, resources.GetString("lvDatabases.ToolTip"));
            this.lvDatabases.UseCompatibleStateImageBehavior = false;
            this.lvDatabases.View = System.Windows.Forms.View.Details;
            // 
            // lvcMandant
            // 
            resources.ApplyResources(this.lvcMandant, "lvcMandant");
            // 
            // lvcDatabase
            // 
            resources.ApplyResources(this.lvcDatabase, "lvcDatabase");
            // 
            // lvcVersion
            // 
            resources.ApplyResources(this.lvcVersion, "lvcVersion");
            // 
            // lbDatabases
            // 
            resources.ApplyResources(this.lbDatabases, "lbDatabases");
            this.lbDatabases.Name = "lbDatabases";
            this.toolTip.SetToolTip(this.lbDatabases, resources.GetString("lbDatabases.ToolTip"));
            // 
            // lbRootDataPath
            // 
            resources.ApplyResources(this.lbRootDataPath, "lbRootDataPath");
            this.lbRootDataPath.Name = "lbRootDataPath";
            this.toolTip.SetToolTip(this.lbRootDataPath, resources.GetString("lbRootDataPath.ToolTip"));
            // 
            // lbProgramPath
            // 
            resources.ApplyResources(this.lbProgramPath, "lbProgramPath");
            this.lbProgramPath.Name = "lbProgramPath";
            this.toolTip.SetToolTip(this.lbProgramPath, resources.GetString("lbProgramPath.ToolTip"));
            // 
            // lbBaseDataPath
            // 
            resources.ApplyResources(this.lbBaseDataPath, "lbBaseDataPath");
            this.lbBaseDataPath.Name = "lbBaseDataPath";
            this.toolTip.SetToolTip(this.lbBaseDataPath, resources.GetString("lbBaseDataPath.ToolTip"));
            // 
            // lbMandant
            // 
            resources.ApplyResources(this.lbMandant, "lbMandant");
            this.lbMandant.Name = "lbMandant";
            this.toolTip.SetToolTip(this.lbMandant, resources.GetString("lbMandant.ToolTip"));
            // 
            // lbUser
            // 
            resources.ApplyResources(this.lbUser, "lbUser");
            this.lbUser.Name = "lbUser";
            this.toolTip.SetToolTip(this.lbUser, resources.GetString("lbUser.ToolTip"));
            // 
            // lbRootDataPath_
            // 
            resources.ApplyResources(this.lbRootDataPath_, "lbRootDataPath_");
            this.lbRootDataPath_.Name = "lbRootDataPath_";
            this.toolTip.SetToolTip(this.lbRootDataPath_, resources.GetString("lbRootDataPath_.ToolTip"));
            // 
            // lbProgramPath_
            // 
            resources.ApplyResources(this.lbProgramPath_, "lbProgramPath_");
            this.lbProgramPath_.Name = "lbProgramPath_";
            this.toolTip.SetToolTip(this.lbProgramPath_, resources.GetString("lbProgramPath_.ToolTip"));
            // 
            // lbBaseDataPath_
            // 
            resources.ApplyResources(this.lbBaseDataPath_, "lbBaseDataPath_");
            this.lbBaseDataPath_.Name = "lbBaseDataPath_";
            this.toolTip.SetToolTip(this.lbBaseDataPath_, resources.GetString("lbBaseDataPath_.ToolTip"));
            // 
            // lbMandant_
            // 
            resources.ApplyResources(this.lbMandant_, "lbMandant_");
            this.lbMandant_.Name = "lbMandant_";
            this.toolTip.SetToolTip(this.lbMandant_, resources.GetString("lbMandant_.ToolTip"));
            // 
            // lbUser_
            // 
            resources.ApplyResources(this.lbUser_, "lbUser_");
            this.lbUser_.Name = "lbUser_";
            this.toolTip.SetToolTip(this.lbUser_, resources.GetString("lbUser_.ToolTip"));
            // 
            // tabLicense
            // 
            resources.ApplyResources(this.tabLicense, "tabLicense");
            this.tabLicense.Controls.Add(this.gbChangeLicenseInfo);
            this.tabLicense.Controls.Add(this.lbLicenseAgreement);
            this.tabLicense.Controls.Add(this.pictureBoxMaintEnd);
            this.tabLicense.Controls.Add(this.lblMaintEndText);
            this.tabLicense.Controls.Add(this.lblMaintEnd);
            this.tabLicense.Controls.Add(this.lblAddress);
            this.tabLicense.Controls.Add(this.lbLicenceFor);
            this.tabLicense.Controls.Add(this.lbCurrentLicenseKey);
            this.tabLicense.Controls.Add(this.lbGUIDInfo);
            this.tabLicense.Controls.Add(this.labelGUID);
            this.tabLicense.Controls.Add(this.lbLicensekey);
            this.tabLicense.Controls.Add(this.lbLicenseInfo);
            this.tabLicense.Controls.Add(this.lbLicense);
            this.tabLicense.Controls.Add(this.mtbLicensekey);
            this.tabLicense.Controls.Add(this.gbRegister);
            this.tabLicense.Controls.Add(this.gbCopyLicense);
            this.tabLicense.Controls.Add(this.gbSaveLicense);
            this.tabLicense.Name = "tabLicense";
            this.toolTip.SetToolTip(this.tabLicense, resources.GetString("tabLicense.ToolTip"));
            this.tabLicense.UseVisualStyleBackColor = true;
            // 
            // gbChangeLicenseInfo
            // 
            resources.ApplyResources(this.gbChangeLicenseInfo, "gbChangeLicenseInfo");
            this.gbChangeLicenseInfo.Name = "gbChangeLicenseInfo";
            this.toolTip.SetToolTip(this.gbChangeLicenseInfo, resources.GetString("gbChangeLicenseInfo.ToolTip"));
            this.gbChangeLicenseInfo.Click += new System.EventHandler(this.gbChangeLicenseInfo_Click);
            // 
            // lbLicenseAgreement
            // 
            resources.ApplyResources(this.lbLicenseAgreement, "lbLicenseAgreement");
            this.lbLicenseAgreement.Name = "lbLicenseAgreement";
            this.lbLicenseAgreement.TabStop = true;
            this.toolTip.SetToolTip(this.lbLicenseAgreement, resources.GetString("lbLicenseAgreement.ToolTip"));
            this.lbLicenseAgreement.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbLicenseAgreement_LinkClicked);
            // 
            // pictureBoxMaintEnd
            // 
            this.pictureBoxMaintEnd.Image = global::ZalroRix.Shared.GUI.Images.warning;
            resources.ApplyResources(this.pictureBoxMaintEnd, "pictureBoxMaintEnd");
            this.pictureBoxMaintEnd.Name = "pictureBoxMaintEnd";
            this.pictureBoxMaintEnd.TabStop = false;
            this.toolTip.SetToolTip(this.pictureBoxMaintEnd, resources.GetString("pictureBoxMaintEnd.ToolTip"));
            // 
            // lblMaintEndText
            // 
            resources.ApplyResources(this.lblMaintEndText, "lblMaintEndText");
            this.lblMaintEndText.Name = "lblMaintEndText";
            this.lblMaintEndText.TabStop = true;
            this.toolTip.SetToolTip(this.lblMaintEndText, resources.GetString("lblMaintEndText.ToolTip"));
            this.lblMaintEndText.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblMaintEndText_LinkClicked);
            // 
            // lblMaintEnd
            // 
            resources.ApplyResources(this.lblMaintEnd, "lblMaintEnd");
            this.lblMaintEnd.Name = "lblMaintEnd";
            this.toolTip.SetToolTip(this.lblMaintEnd, resources.GetString("lblMaintEnd.ToolTip"));
            // 
            // lblAddress
            // 
            resources.ApplyResources(this.lblAddress, "lblAddress");
            this.lblAddress.Name = "lblAddress";
            this.toolTip.SetToolTip(this.lblAddress, resources.GetString("lblAddress.ToolTip"));
            // 
            // lbLicenceFor
            // 
            resources.ApplyResources(this.lbLicenceFor, "lbLicenceFor");
            this.lbLicenceFor.Name = "lbLicenceFor";
            this.toolTip.SetToolTip(this.lbLicenceFor, resources.GetString("lbLicenceFor.ToolTip"));
            // 
            // lbCurrentLicenseKey
            // 
            resources.ApplyResources(this.lbCurrentLicenseKey, "lbCurrentLicenseKey");
            this.lbCurrentLicenseKey.Name = "lbCurrentLicenseKey";
            this.toolTip.SetToolTip(this.lbCurrentLicenseKey, resources.GetString("lbCurrentLicenseKey.ToolTip"));
            // 
            // lbGUIDInfo
            // 
            resources.ApplyResources(this.lbGUIDInfo, "lbGUIDInfo");
            this.lbGUIDInfo.Name = "lbGUIDInfo";
            this.toolTip.SetToolTip(this.lbGUIDInfo, resources.GetString("lbGUIDInfo.ToolTip"));
            // 
            // labelGUID
            // 
            resources.ApplyResources(this.labelGUID, "labelGUID");
            this.labelGUID.Name = "labelGUID";
            this.toolTip.SetToolTip(this.labelGUID, resources.GetString("labelGUID.ToolTip"));
            // 
            // lbLicensekey
            // 
            resources.ApplyResources(this.lbLicensekey, "lbLicensekey");
            this.lbLicensekey.Name = "lbLicensekey";
            this.toolTip.SetToolTip(this.lbLicensekey, resources.GetString("lbLicensekey.ToolTip"));
            // 
            // lbLicenseInfo
            // 
            resources.ApplyResources(this.lbLicenseInfo, "lbLicenseInfo");
            this.lbLicenseInfo.Name = "lbLicenseInfo";
            this.toolTip.SetToolTip(this.lbLicenseInfo, resources.GetString("lbLicenseInfo.ToolTip"));
            // 
            // lbLicense
            // 
            resources.ApplyResources(this.lbLicense, "lbLicense");
            this.lbLicense.Name = "lbLicense";
            this.toolTip.SetToolTip(this.lbLicense, resources.GetString("lbLicense.ToolTip"));
            // 
            // mtbLicensekey
            // 
            this.mtbLicensekey.ContextMenuStrip = this.contextMenuStrip1;
            this.mtbLicensekey.CutAndPasteAllowed = true;
            resources.ApplyResources(this.mtbLicensekey, "mtbLicensekey");
            this.mtbLicensekey.Name = "mtbLicensekey";
            this.toolTip.SetToolTip(this.mtbLicensekey, resources.GetString("mtbLicensekey.ToolTip"));
            // 
            // contextMenuStrip1
            // 
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.toolTip.SetToolTip(this.contextMenuStrip1, resources.GetString("contextMenuStrip1.ToolTip"));
            // 
            // gbRegister
            // 
            resources.ApplyResources(this.gbRegister, "gbRegister");
            this.gbRegister.Name = "gbRegister";
            this.toolTip.SetToolTip(this.gbRegister, resources.GetString("gbRegister.ToolTip"));
            this.gbRegister.Click += new System.EventHandler(this.gbRegister_Click);
            // 
            // gbCopyLicense
            // 
            resources.ApplyResources(this.gbCopyLicense, "gbCopyLicense");
            this.gbCopyLicense.Name = "gbCopyLicense";
            this.toolTip.SetToolTip(this.gbCopyLicense, resources.GetString("gbCopyLicense.ToolTip"));
            this.gbCopyLicense.Click += new System.EventHandler(this.copyLicenseKeyToClipboard_Click);
            // 
            // gbSaveLicense
            // 
            resources.ApplyResources(this.gbSaveLicense, "gbSaveLicense");
            this.gbSaveLicense.Name = "gbSaveLicense";
            this.toolTip.SetToolTip(this.gbSaveLicense, resources.GetString("gbSaveLicense.ToolTip"));
            this.gbSaveLicense.Click += new System.EventHandler(this.gbSaveLicense_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            this.toolTip.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Name = "label2";
            this.toolTip.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Name = "label3";
            this.toolTip.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            // 
            // llWeb
            // 
            resources.ApplyResources(this.llWeb, "llWeb");
            this.llWeb.BackColor = System.Drawing.Color.Transparent;
            this.llWeb.Name = "llWeb";
            this.llWeb.TabStop = true;
            this.toolTip.SetToolTip(this.llWeb, resources.GetString("llWeb.ToolTip"));
            this.llWeb.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnWebLinkClicked);
            // 
            // llMail
            // 
            resources.ApplyResources(this.llMail, "llMail");
            this.llMail.BackColor = System.Drawing.Color.Transparent;
            this.llMail.Name = "llMail";
            this.llMail.TabStop = true;
            this.toolTip.SetToolTip(this.llMail, resources.GetString("llMail.ToolTip"));
            this.llMail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnMailLinkClicked);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Name = "label5";
            this.toolTip.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
            // 
            // bgWorkerLicenseCheck
            // 
            this.bgWorkerLicenseCheck.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorkerLicenseCheck_DoWork);
            this.bgWorkerLicenseCheck.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorkerLicenseCheck_RunWorkerCompleted);
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.toolTip.SetToolTip(this.progressBar, resources.GetString("progressBar.ToolTip"));
            // 
            // bgWorkerUpdate
            // 
            this.bgWorkerUpdate.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorkerUpdate_RunWorkerCompleted);
            // 
            // bgWorkerAddressUpdate
            // 
            this.bgWorkerAddressUpdate.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorkerAddressUpdate_DoWork);
            this.bgWorkerAddressUpdate.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorkerAddressUpdate_RunWorkerCompleted);
            // 
            // customProductLogo
            // 
            resources.ApplyResources(this.customProductLogo, "customProductLogo");
            this.customProductLogo.Name = "customProductLogo";
            this.customProductLogo.TabStop = false;
            this.toolTip.SetToolTip(this.customProductLogo, resources.GetString("customProductLogo.ToolTip"));
            // 
            // pbCheckUpdate
            // 
            resources.ApplyResources(this.pbCheckUpdate, "pbCheckUpdate");
            this.pbCheckUpdate.Name = "pbCheckUpdate";
            this.toolTip.SetToolTip(this.pbCheckUpdate, resources.GetString("pbCheckUpdate.ToolTip"));
            this.pbCheckUpdate.Click += new System.EventHandler(this.pbCheckUpdate_Click);
            // 
            // panelTop
            // 
            resources.ApplyResources(this.panelTop, "panelTop");
            this.panelTop.Controls.Add(this.pictureBox1);
            this.panelTop.Name = "panelTop";
            this.toolTip.SetToolTip(this.panelTop, resources.GetString("panelTop.ToolTip"));
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ZalroRix.Shared.GUI.Images.sellaza_icon_about;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.toolTip.SetToolTip(this.pictureBox1, resources.GetString("pictureBox1.ToolTip"));
            // 
            // panelBottom
            // 
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Controls.Add(this.customProductLogo);
            this.panelBottom.Name = "panelBottom";
            this.toolTip.SetToolTip(this.panelBottom, resources.GetString("panelBottom.ToolTip"));
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imageList1, "imageList1");
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // DlgAbout
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.llMail);
            this.Controls.Add(this.llWeb);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tabAbout);
            this.Controls.Add(this.lbApplication);
            this.Controls.Add(this.pbCheckUpdate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgAbout";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.OnLoad);
            this.tabAbout.ResumeLayout(false);
            this.tabProgram.ResumeLayout(false);
            this.gbOS.ResumeLayout(false);
            this.gbOS.PerformLayout();
            this.gbPaymentStudio.ResumeLayout(false);
            this.gbPaymentStudio.PerformLayout();
            this.tabVersions.ResumeLayout(false);
            this.tabConfiguration.ResumeLayout(false);
            this.tabConfiguration.PerformLayout();
            this.tabLicense.ResumeLayout(false);
            this.tabLicense.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMaintEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.customProductLogo)).EndInit();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
