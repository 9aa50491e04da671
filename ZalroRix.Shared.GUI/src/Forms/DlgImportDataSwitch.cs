/*
 * Shows a list of sources to import data from: a new empty data directory, product data
 * directories taken from the entries that EnvRegistry.ReadEntries returns, and a PayMaker32
 * installation. DetectAvailableDataDirs builds the list in the constructor and again each time the
 * extended-options box is toggled, and it stores each product entry's import info under its
 * ListViewItem. Selection changes fill the hint box. On closing, the selected item becomes the
 * public SelectedDataImportType, SelectedProductName, SelectedProductIcon and PMImportInfo. An OK
 * close can be held back by a version prompt or by a backup run, whose SaveCompleted callback
 * closes the dialog again.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Init;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.PayMaker32Interface;
using Log = ZalroRix.Shared.Core.Log;
using Version = System.Version;

namespace ZalroRix.Shared.GUI.Forms
{
	public partial class DlgImportDataSwitch : DlgParent
	{
		private readonly bool allowImportFromBackup;
		private readonly bool showNewDataEntries;
		private readonly bool abortWhenCancel;
		/// <summary>
		/// Not readonly: SaveCompleted clears it after a successful backup, so the second close
		/// does not offer the backup again.
		/// </summary>
		private bool enableBackupOption;
		/// <summary>
		/// Set only when the PayMaker32 edition is ClubMaker or BusinessMaker.
		/// </summary>
		private bool oldFibuDataAvailable;
		/// <summary>
		/// Set when a detected product directory carries PmOfficeProductCode.
		/// </summary>
		private bool officeDataAvailable;
		/// <summary>
		/// Stays null when the edition info can't be read or has no version number. The hint treats
		/// null as unsupported, but the close-time version prompt is skipped for null.
		/// </summary>
		private Version pm16Version;
		private const int PmOfficeProductCode = 2;

		#region Embedded types

		/// <summary>
		/// Every list item stores one of these in its Tag, and both handlers cast it back. None (4)
		/// is the result when no single item is selected. The aliases share values, so
		/// PaymentStudio16 and PaymaterDbMigration both equal PayMakerDatadir (1).
		/// </summary>
		public enum DataImportType
		{
			PaymentstudioProduct = 0,
			PayMakerDatadir = 1,
			PayMakerBackupfile = 2,
			NewDatadir = 3,
			None,
			// The names the program uses, at its start and in the main window's import:
			NoImport = NewDatadir, PaymaterDbMigration = PayMakerDatadir, EbankOldDataImport = PaymentstudioProduct,
			PaymentStudio16 = PayMakerDatadir, PaymentStudioV5 = PayMakerBackupfile, PaymentStudioV6 = PaymentstudioProduct
		}

		/// <summary>
		/// Data for one detected product directory. productId is -1 when no product code could be
		/// read.
		/// </summary>
		public struct PaymentstudioImportInfo
		{
			public string dataDir;
			public long productId;
			public string productVersion;
		}

		#endregion

		private DataImportType selectedDataImportType = DataImportType.None;
		/// <summary>
		/// Keyed by the item object itself, so the handlers can find the info for a selected
		/// PaymentstudioProduct entry directly.
		/// </summary>
		private readonly System.Collections.Generic.Dictionary<ListViewItem, PaymentstudioImportInfo> cachedDataDirs = new System.Collections.Generic.Dictionary<ListViewItem, PaymentstudioImportInfo>();

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="showInTaskbar">Vollständige Taskleiste darstellen?</param>
		/// <param name="allowImportFromBackup"></param>
		/// <param name="showNewDataEntries">Entry for creating new Datadir availble?</param>
		/// <param name="abortWhenCancel">STA will be closed when user cancel this dialogue?</param>
		/// <param name="enableBackupOption"></param>
		public DlgImportDataSwitch(bool showInTaskbar, bool allowImportFromBackup, bool showNewDataEntries, bool abortWhenCancel, bool enableBackupOption)
		{
			ShowInTaskbar = showInTaskbar;
			this.allowImportFromBackup = allowImportFromBackup;
			this.showNewDataEntries = showNewDataEntries;
			this.abortWhenCancel = abortWhenCancel;
			this.enableBackupOption = enableBackupOption;

			// The fields above must be set first because detection reads showNewDataEntries.
			// InitializeComponent must run before detection because it creates the list view and
			// the image list.
			InitializeComponent();
			DetectAvailableDataDirs();

			Icon = UserContext.Instance.ProgramIcon;
		}


		/// <summary>
		/// True only if at least one product directory or PayMaker32 entry was added. The new-data
		/// entry does not count.
		/// </summary>
		public bool ImportAvailable { get; private set; }


		private void DetectAvailableDataDirs()
		{
			// In a designer host the list stays empty.
			if (Utilities.DesignMode()) return;

			var listView = this.importSourceListView;

			var enableExtendedImport = false;
			// prevents doubled entries when showing datadirs from registry
			var allDetectedDirs = new System.Collections.Hashtable();
			// The new-data entry, if shown, becomes the fallback selection.
			ListViewItem defaultSelectionItem = null;

			// reference selected entry to reselect on relayout
			// (only works as expected for the first item)
			var selectedItem = listView.SelectedItems.Count > 0 ? listView.SelectedItems[0] : null;

			// restore default entries (expected by users want)

			smallImageList.Images.Clear();
			// The items and images are both rebuilt on every run, so image keys are added again
			// each time.
			listView.Items.Clear();

			if (showNewDataEntries)
			{
				this.smallImageList.Images.Add("newDataDir", Images.newDataDir);
				var li = new ListViewItem(Strings.ImportNameNewDataDir, "newDataDir");
				li.SubItems.Add(Strings.ImportNameNewDataDirPath);
				li.Tag = DataImportType.NewDatadir;
				listView.Items.Add(li);
				defaultSelectionItem = li;
			}

			// Null means no restriction: every product code is accepted, and PayMaker32 detection
			// is allowed.
			long[] importRestrictions = InitEnvironment.GetDataImportRestrictions();
			ListViewItem officeItem = null;

			// Product directories are looked for only with the PaymentStudio feature and a local
			// database.
			if (UserContext.Instance.IsEnabled(Feature.PaymentStudio) &&
				UserContext.Instance.UsedDatabase == UsedDatabase.Local)
			{
				// detect databasedirs 
				var productBindings = UserContext.Instance.GetEnabledBinding(Feature.PaymentStudio, null);
				// GetProductCodeFromDb is passed in as a method group. It returns -1 when no code
				// can be read.
				var registryEntries = EnvRegistry.ReadEntries(GetProductCodeFromDb);

				foreach (var dataDirCandidate in registryEntries)
				{
					var productCodeCandidate = dataDirCandidate.ProductId;

					// smaller sub-type exactly the same used like application in use
					if (importRestrictions == null ||
						productCodeCandidate == UserContext.Instance.ProductId ||
						importRestrictions.Any(id => id == productCodeCandidate))
					{
						// allow imports when productcode is not read, or can be 
						// also accepted for importing data.
						var imageKey = productCodeCandidate.ToString();
						// The image key is the product code as text (for example "2"). Entries of
						// the same product share one image, which is added only once.
						var icon = productCodeCandidate != -1 ? InitEnvironment.GetProductIcon(productCodeCandidate, false) : null;
						if (icon != null && !smallImageList.Images.ContainsKey(imageKey)) smallImageList.Images.Add(imageKey, icon);

						string productName = ProductCodes.GetCodeDescription("SoftwareProduct", productCodeCandidate);

						// An unknown code (-1) passes through the negative check and gets the "not
						// recognized" name. Known codes that have no description are skipped.
						if (!string.IsNullOrEmpty(productName) || productCodeCandidate < 0)
						{
							if (productCodeCandidate == -1) productName = Strings.ImportProductNameNotRecognized;

							// A directory qualifies if either of these two files exists under it.
							string cfgPath1 = Path.Combine("Mandant", "PmConfiguration.vdb4");
							string cfgPath2 = Path.Combine("Mandant", "PmUserData.sqlite");

							foreach (var subdirPath in dataDirCandidate.DataRoot)
							{
								var subdir = subdirPath.Key;
								var configPath_1 = Path.Combine(subdir, cfgPath2);
								var configPath_2 = Path.Combine(subdir, cfgPath1);

								// prevent doubled entries when detaching multiple products
								var detectionKey = subdir.ToLowerInvariant();
								if (allDetectedDirs.ContainsKey(detectionKey)) continue;

								// prevent detecting related application (e.g. fwt/umsa/elfak) datadir
								if (Directory.Exists(subdir) &&
									!subdir.Equals(UserContext.Instance.RootDataPath, StringComparison.CurrentCultureIgnoreCase) &&
										(File.Exists(configPath_1) || File.Exists(configPath_2)))
								{
									// filter if install-wizard started with binding restrictions
									if (productBindings != null && !(productBindings.Contains(Convert.ToString(dataDirCandidate.ProductId)))) continue;

									ListViewItem productEntry;

									if (icon != null)
									{
										// The leading space separates the text from the icon.
										productEntry = new ListViewItem(" " + productName, imageKey);
									}
									else
									{
										productEntry = new ListViewItem(productName);
									}

									productEntry.SubItems.Add(subdir);
									allDetectedDirs.Add(detectionKey, string.Empty);
									enableExtendedImport = true;

									var ii = new PaymentstudioImportInfo
									{
										dataDir = subdir,
										productId = productCodeCandidate,
										productVersion = subdirPath.Value
									};
									// This stores the directory, code and version that the hints
									// and PMImportInfo use later.
									this.cachedDataDirs.Add(productEntry, ii);

									productEntry.Tag = DataImportType.PaymentstudioProduct;

									listView.Items.Add(productEntry);
									// The office entry is remembered so it can be the default
									// selection.
									if (productCodeCandidate == PmOfficeProductCode)
									{
										officeDataAvailable = true;
										officeItem = productEntry;
									}
								}
							}
						}
					}
				}
			}

			var doPayMakerTabLayout = false;

			// PayMaker32 is offered only when there are no import restrictions.
			if (importRestrictions == null && PayMaker32Tools.PayMaker32Installed())
			{
				if (UserContext.Instance.IsEnabled(Feature.FinancialBusinessSoftware) ||
					UserContext.Instance.IsEnabled(Feature.CreditManagementSoftware))
				{
					// PayMaker32 Fibu, GOÄ .. etc allowed
					EditionInfo productInfo = null;

					// If the edition info fails, it is logged and the defaults below are kept: the
					// paymaker32 icon and the title "PayMaker".
					try
					{
						productInfo = EditionInfo.GetPayMaker32EditionInfo();
						if (productInfo != null && !string.IsNullOrEmpty(productInfo.VersionNo))
						{
							pm16Version = new Version(productInfo.VersionNo);
						}
	}
					catch (Exception ex) // fallback to defaults, because error doesn't matter here
					{
						Log.LogManager.Instance.WriteLogMsg(Log.LogManager.LogLevel.Warning, Log.LogManager.LogType.Error,
							"Could detect the exact EditionInfo for the detected PM-Installation. Fallback to default.", ex);
	}

					Image paymakerIcon = Images.paymaker32;
					string paymakerTitle = "PayMaker";

					if (productInfo != null)
					{
						// NetBanking drops the icon. ClubMaker and BusinessMaker mark old Fibu
						// data and use their own icons.
						switch (productInfo.Product)
						{
							case EditionInfo.ProductType.NetBanking:
								paymakerIcon = null;
								break;
							case EditionInfo.ProductType.ClubMaker:
								oldFibuDataAvailable = true;
								paymakerIcon = Images.cm;
								break;
							case EditionInfo.ProductType.BusinessMaker:
								oldFibuDataAvailable = true;
								paymakerIcon = Images.bm;
								break;
						}

						string editionName = productInfo.ProductName;

						// "NetBanking" is used only when several editions are installed. Otherwise
						// a non-empty edition name replaces the default title.
						if (productInfo.Product == EditionInfo.ProductType.NetBanking &&
							productInfo.DifferentEditionsInstalled)
						{
							paymakerTitle = "NetBanking";
						}
						else if (!string.IsNullOrEmpty(editionName))
						{
							paymakerTitle = editionName;
						}
					}

					// Without an icon no "pm32" image exists, so the item below shows no image.
					if (paymakerIcon != null)
					{
						smallImageList.Images.Add("pm32", paymakerIcon);
					}

					if (officeDataAvailable)
					{ //also FIBU-data available - need configuration option
						doPayMakerTabLayout = true;
					}

					// When office data exists, the PayMaker32 entry appears only while the
					// extended-options box is checked. Toggling the box reruns this method.
					if (!officeDataAvailable || chkExtendedOptions.Checked)
					{
						var pmDatadirSource = new ListViewItem(paymakerTitle, "pm32")
						{
							Tag = DataImportType.PayMakerDatadir
						};
						pmDatadirSource.SubItems.Add(PayMaker32Tools.GetCommonDataPath());
						enableExtendedImport = true;
						listView.Items.Add(pmDatadirSource);
					}
				}
			}

			// The box is shown only when office data and a PayMaker32 installation were both
			// found.
			chkExtendedOptions.Visible = doPayMakerTabLayout;

			// reselect previous selected entry (will reduce functionality on later changes)
			if (selectedItem != null)
			{
				// Matching by text reselects the first item with the same caption.
				foreach (ListViewItem item in listView.Items)
				{
					if (item.Text == selectedItem.Text)
					{
						item.Selected = true;
						break;
					}
				}
			}

			// important: must be last, because of other changes need to complete first
			if (listView.SelectedItems.Count == 0)
			{
				listView.SelectedItems.Clear();

				// Fallback order: the office item (when old Fibu data is also present), then the
				// new-data item. With neither, OK is disabled.
				if (oldFibuDataAvailable && officeItem != null)
				{
					officeItem.Selected = true;
				}
				else if (defaultSelectionItem != null)
				{
					defaultSelectionItem.Selected = true;
				}
				else
				{ //nothing detected, prevent starting the import 
					btnOk.Enabled = false;
				}
			}

			// Set last, after every source has been checked.
			this.ImportAvailable = enableExtendedImport;
		}

		/// <summary>
		/// Opens Base/PmWelletro.sqlite as exclusive read-only, loads ProductInformation record 1,
		/// and maps its product name to a code. It returns -1 if the file or record is missing or
		/// the name is null or unmapped.
		/// </summary>
		private static long GetProductCodeFromDb(string subdir)
		{
			long productCode = -1;

			if (File.Exists(Path.Combine(Path.Combine(subdir, "Base"), "PmWelletro.sqlite")))
			{
				var pirecord = new ProductInformation();
				pirecord.es.Connection.ConnectionString = SQLiteFunctions.BuildConnectionString(DbOpenMode.ExclusiveReadOnly, subdir,
								            "PmWelletro.sqlite", Cryptor.GetSQLitePassword(), true, true);

				if (pirecord.LoadByPrimaryKey(1))
				{
					string productName = pirecord.Product;
					var longCode = productName != null ? ProductCodes.GetCodeId("SoftwareProduct", productName) : null;
					if (longCode != null) productCode = longCode.Value;
				}
			}

			return productCode;
		}

		/// <summary>
		/// Returns the selected Import Type
		/// </summary>
		public DataImportType SelectedDataImportType
		{
			// These values are assigned only in DlgImportDataSwitch_FormClosing.
			get { return this.selectedDataImportType; }
			private set { this.selectedDataImportType = value; }
		}

		public string SelectedProductName { get; private set; }

		public Image SelectedProductIcon { get; private set; }

		public PaymentstudioImportInfo PMImportInfo { get; private set; }

		/// <summary>
		/// Both strings are parsed as System.Version. For example, "6.1" against program "6.0.5"
		/// gives true because minor 1 &gt; 0. Empty input returns false, and unparseable input is
		/// logged and returns false.
		/// </summary>
		private static bool IsGreaterVersion(string versionStr)
		{
			if (string.IsNullOrEmpty(versionStr)) return false;

			var isGreaterVersion = false;

			try
			{
				var backupVersion = new Version(versionStr);
				var programVersion = new Version(UserContext.Instance.ProgramVersion); // eg 5
				if (backupVersion > programVersion)
				{
					isGreaterVersion = true;
				}
			}
			catch (Exception ex) /* may encounter strange values */
			{
				Log.LogManager.Instance.WriteLogMsg(Log.LogManager.LogLevel.Warning, Log.LogManager.LogType.Error,
						"Ignoring invalid version-info:" + versionStr, ex);
			}

			return isGreaterVersion;
		}

		private void importSourceListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// OK is enabled only while an item is selected.
			this.btnOk.Enabled = this.importSourceListView.SelectedItems.Count > 0;
			string displayMessage = string.Empty;

			var itemsCol = this.importSourceListView.SelectedItems;
			var fontToBold = false;

			// MultiSelect is off, so at most one item can be selected.
			if (itemsCol.Count == 1)
			{
				var selectedItem = itemsCol[0];
				var importType = (DataImportType)selectedItem.Tag;
				switch (importType)
				{
					case DataImportType.PaymentstudioProduct:
						var importInfo = cachedDataDirs[selectedItem];

						// The Fibu migration hint is the only one that switches the hint font to
						// bold.
						if (importInfo.productId == PmOfficeProductCode &&
							UserContext.Instance.IsEnabled(Feature.ProductMigrationFibuOffice) &&
							oldFibuDataAvailable)
						{
							displayMessage += String.Format("{0}\r\n\r\n", Strings.ImportHintMigrateFibuData);
							fontToBold = true;
						}

						// No feature hint is shown when the code is unknown, matches the running
						// product, or DetectProductFeatureDifference returns 0 or 1.
						if (importInfo.productId != -1 && importInfo.productId != UserContext.Instance.ProductId)
						{ // no importtype-hintdisplay
							var difference = UserContext.Instance.DetectProductFeatureDifference(importInfo.productId, UserContext.Instance.ProductId);
							if (difference != 0 && difference != 1)
							{ // guaranteed some differences detected (none or more-option included)
								displayMessage += String.Format("{0}\r\n\r\n", Strings.ImportHintCreatedWithMoreFeatures);
							}
						}

						// importsource created with a greater version
						if (IsGreaterVersion(importInfo.productVersion))
						{
							displayMessage += String.Format("{0}\r\n\r\n", Strings.ImportHintCreatedWithNewerVersion);
						}

						// Warns that existing data will be replaced, together with the backup
						// offered at close.
						if (this.enableBackupOption)
						{
							displayMessage += String.Format("{0}\r\n\r\n", Strings.ImportHintReplaceExistingData);
						}

						break;
					case DataImportType.NewDatadir:
						displayMessage += Strings.String129;
						break;
					case DataImportType.PayMakerDatadir:
						if (oldFibuDataAvailable && officeDataAvailable &&
							UserContext.Instance.IsEnabled(Feature.ProductMigrationFibuOffice))
						{
							displayMessage += String.Format("{0}\r\n\r\n", Strings.ImportHintUseOfficeImportForFibu);
						}

						// For example, version 13.2 or an unknown version shows the
						// supported-version hint, while 14.0 does not.
						if (this.pm16Version == null || this.pm16Version.Major < 14)
						{ // must be migrated first on XP
							displayMessage += String.Format("{0}\r\n", Strings.ImportHintSupportedPMVersion);
						}
						break;
					case DataImportType.PayMakerBackupfile:
						displayMessage += String.Format("{0}\r\n", Strings.ImportHintSupportedPMVersion);
						break;
				}
			}

			// hinweistext setzen (bold oder normal)
			if (fontToBold != hintText.Font.Bold)
			{
				// A new font is built only when the bold state changes. The hint label and text
				// always share the same font.
				Font newfont = new Font(hintText.Font, fontToBold ? FontStyle.Bold : FontStyle.Regular);
				hintText.Font = newfont;
				hintLabel.Font = newfont;
			}

			hintText.Text = displayMessage;

			// An empty message hides both hint controls.
			bool displayHints = !String.IsNullOrEmpty(displayMessage);
			hintText.Visible = displayHints;
			hintLabel.Visible = displayHints;
		}

		/// <summary>
		/// With abortWhenCancel, cancelling by the user asks for confirmation, and "No" keeps the
		/// dialog open. The selection is still published below even when the close is cancelled.
		/// </summary>
		private void DlgImportDataSwitch_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (this.abortWhenCancel && this.DialogResult == DialogResult.Cancel)
			{
				if (e.CloseReason == CloseReason.None || e.CloseReason == CloseReason.UserClosing)
				{
					// smallest evil is best to remind on STA shutdown
					DialogResult result = MessageBox.Show(Strings.String10, Strings.String130, MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
					if (result != DialogResult.Yes) { e.Cancel = true; }
				}
			}

			var itemsCol = this.importSourceListView.SelectedItems;
			DataImportType importType = DataImportType.None;
			Image productIcon = null;
			string displayName = null;

			// detect selection type by item type
			if (itemsCol.Count == 1)
			{
				var selectedItem = itemsCol[0];
				importType = (DataImportType)selectedItem.Tag;

				switch (importType)
				{
					case DataImportType.PaymentstudioProduct:
						// PMImportInfo changes only for product entries. Other types leave its
						// previous value.
						var info = this.cachedDataDirs[selectedItem];
						this.PMImportInfo = info;
						break;
				}

                // Items created without an image key get no icon.
                string imageKey = selectedItem.ImageKey;
                if (imageKey != null && smallImageList.Images.ContainsKey(imageKey))
                {
                    productIcon = this.smallImageList.Images[imageKey];
                }

				displayName = selectedItem.Text;
			}

			this.SelectedProductIcon = productIcon;
			this.SelectedProductName = displayName;
			this.SelectedDataImportType = importType;

			// exit on the fly: DialogResult == DialogResult.Cancel 
			if (this.DialogResult != DialogResult.OK) return;

			// wrong Version: abort
			if (importType == DataImportType.PayMakerDatadir && this.pm16Version != null)
			{
				if (this.pm16Version.Major < 14)
				{
					var overrideResult = MessageBox.Show(
						string.Format(Strings.ImportFromUnsupportedVersion, this.pm16Version.ToString()),
						Strings.String130,
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button2);

					if (overrideResult != DialogResult.Yes)
					{
						e.Cancel = true;
						return;
					}
				}

				Log.LogManager.Instance.WriteLogMsg(Log.LogManager.LogLevel.Warning,
					Log.LogManager.LogType.Error,
					string.Format("ImportData PayMakerDataDir Product:{0} Version:{1}", this.SelectedProductName, pm16Version));
			}

			// Save existing data before overwriting them
			if (enableBackupOption &&
				(importType == DataImportType.PaymentstudioProduct ||
				importType == DataImportType.NewDatadir))
			{
				// lokal aufrufen, weil die öffentliche Variable nur für SELLAZA gedacht ist
				var dlgS = new DlgSaveBeforeRestore();
				// Anything but OK from the backup question keeps this dialog open.
				DialogResult result = dlgS.ShowDialog(this);

				if (result != DialogResult.OK)
				{
					e.Cancel = true;
					return;
				}

				if (dlgS.CreateSave)
				{
					// Closing is held back while the backup runs asynchronously. SaveCompleted
					// closes the dialog with OK once the backup succeeds. On failure the form
					// is enabled again.
					e.Cancel = true; // disable ok button press before save complete
					this.Enabled = false;

					// This dialog is passed to DlgSaveData, and SaveCompleted is hooked before the
					// save starts.
					var sds = new DlgSaveData(true, this);
					sds.SaveCompleted += new SaveCompletedHandler(SaveCompleted);
					sds.CreateSave(true);
				}
			}
		}

		/// <summary>
		/// On success, clearing enableBackupOption lets the Close below pass through
		/// DlgImportDataSwitch_FormClosing without asking again. On failure the dialog stays open
		/// and is usable again.
		/// </summary>
		private void SaveCompleted(bool succeded)
		{
			if (succeded)
			{
				this.enableBackupOption = false;

				this.DialogResult = DialogResult.OK;
				Close();
			}
			else
			{
				this.Enabled = true;
			}
		}

		/// <summary>
		/// Pressing "Ok"
		/// </summary>
		private void importSourceListView_DoubleClick(object sender, EventArgs e)
		{
			// A double-click goes through the same OK and closing path as the button.
			this.btnOk.PerformClick();
		}

		private void chkExtendedOptions_CheckedChanged(object sender, EventArgs e)
		{
			// Rebuilding the list adds or removes the PayMaker32 entry and keeps the selection by
			// its text.
			DetectAvailableDataDirs();
		}

		private void DlgImportDataSwitch_Load(object sender, EventArgs e)
		{
			// The title combines the product title with the dialog's caption string.
			this.Text = string.Format("{0} - {1}", ProductInformation.GetProductTitle(), Strings.String130);
		}
	}
}
