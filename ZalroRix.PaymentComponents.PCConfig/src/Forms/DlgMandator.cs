/*
 * A WinForms dialog that creates or edits one mandator: its name, description and four-eyes flag,
 * an optional WinFibu link, the users assigned to it with their permissions, and the contracts
 * assigned to it. The constructor stores the id and the grant-all-rights default, and Load then
 * either fills the lists from the database for an existing mandator or only offers every user and
 * contract as available for a new one. Users and contracts move between a left "available" list
 * and a right "assigned" list, and only the right lists are written back. OK runs SaveMandant,
 * which validates, inserts or updates inside one transaction and sets the WinFibu login/logout
 * flags that the caller reads after the dialog closes. On SQLite a pack button runs
 * DalDBManager.PackDatabase on a BackgroundWorker while the whole form is disabled.
 */
namespace ZalroRix.PaymentComponents.PCConfig.Forms
{
	#region

	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using ZalroRix.Shared.Core;
	using ZalroRix.Shared.DAL.DalWelletro;
	using ZalroRix.Shared.DAL.DalShared;
	using ZalroRix.Shared.DAL.DalUserData;
	using ZalroRix.Shared.FinancialBusinessFunctions;
	using ZalroRix.Shared.GUI.Controls;
	using ZalroRix.Shared.GUI.Forms;

	using EntitySpaces.Interfaces;

	#endregion

	/// <summary>
	///     The dlg mandator.
	/// </summary>
	public class DlgMandator : DlgParent
	{
		#region Fields

		/// <summary>
		/// The mandator id.
		/// </summary>
		private int mandatorID;

		/// <summary>
		/// The m_n mandant no.
		/// </summary>
		private int m_nMandantNo;

		/// <summary>
		/// The old password.
		/// </summary>
		private string oldPassword;

		/// <summary>
		/// The new password.
		/// </summary>
		private string newPassword;

		/// <summary>
		/// The grant all rights.
		/// </summary>
		private bool grantAllRights;

		/// <summary>
		/// The save four eyes.
		/// </summary>
		private bool saveFourEyes;

		/// <summary>
		/// The login to win fibu.
		/// </summary>
		private bool loginToWinFibu;

		/// <summary>
		/// The logout from win fibu.
		/// </summary>
		private bool logoutFromWinFibu;

		/// <summary>
		/// The org progress style.
		/// </summary>
		private ProgressBarStyle? orgProgressStyle;

		/// <summary>
		/// Denotes if the mandator is synchronized with the WinFibu.
		/// </summary>
		private bool isWinFibuRelated;

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.ImageList imageList1;

		private System.Windows.Forms.TabControl tabControl1;

		private System.Windows.Forms.TabPage tabPage1;

		private System.Windows.Forms.TabPage tabPage2;

		private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;

		private ZalroRix.Shared.GUI.Controls.GlassButton btnOk;

		private System.Windows.Forms.PictureBox pictureBox1;

		private System.Windows.Forms.TextBox tbMandant;

		private System.Windows.Forms.Label label1;

		private System.Windows.Forms.TextBox tbDescription;

		private System.Windows.Forms.Label label2;

		private ZalroRix.Shared.GUI.Controls.GlassButton btnPermission;

		private ZalroRix.Shared.GUI.Controls.GlassButton btnMAllLeft;

		private ZalroRix.Shared.GUI.Controls.GlassButton btnMAllRight;

		private ZalroRix.Shared.GUI.Controls.GlassButton btnMLeft;

		private ZalroRix.Shared.GUI.Controls.GlassButton btnMRight;

		private System.Windows.Forms.Label label9;

		private System.Windows.Forms.Label label10;

		/// <summary>
		/// Users assigned to this mandator. Each item carries its own permission array in
		/// m_oPermit, and SaveMandant writes out exactly the items in this list.
		/// </summary>
		private System.Windows.Forms.ListBox lbUser2;

		private System.Windows.Forms.Label label11;

		/// <summary>
		/// Users not assigned to this mandator. When grantAllRights is set, items here already hold
		/// a full positive permission list, so moving them right carries those rights along.
		/// </summary>
		private System.Windows.Forms.ListBox lbUser1;

		private System.Windows.Forms.TabPage tabPage3;

		private ZalroRix.Shared.GUI.Controls.GlassButton btnUAllLeft;

		private ZalroRix.Shared.GUI.Controls.GlassButton btnUAllRight;

		private ZalroRix.Shared.GUI.Controls.GlassButton btnULeft;

		private ZalroRix.Shared.GUI.Controls.GlassButton btnURight;

		private System.Windows.Forms.Label label8;

		private System.Windows.Forms.Label label7;

		/// <summary>
		/// Contracts assigned to this mandator; SaveMandant writes exactly these items.
		/// </summary>
		private System.Windows.Forms.ListBox lbContract2;

		private System.Windows.Forms.Label label6;

		/// <summary>
		/// Contracts not assigned to this mandator, shown by number or else by name.
		/// </summary>
		private System.Windows.Forms.ListBox lbContract1;

		public ProgressBar progressBar1;

		private Label lblFeedback;

		/// <summary>
		/// The constructor removes this page when the feature is off or no WinFibu kernel handle
		/// exists, so chbFibu then stays unchecked for a new mandator.
		/// </summary>
		private System.Windows.Forms.TabPage tabFibu;

		private ZalroRix.Shared.GUI.Controls.Panels.CustomPanel cpanFibu;

		private ZalroRix.Shared.GUI.Controls.Panels.CustomPanel cpanContract;

		private ZalroRix.Shared.GUI.Controls.Panels.CustomPanel cpanCommon;

		private ZalroRix.Shared.GUI.Controls.Panels.CustomPanel cpanUser;

		private PictureBox pictureBox2;

		private CheckBox chbFibu;

		private CheckBox chbEyes;

		private Label label4;

		private ZalroRix.Shared.GUI.Controls.GlassButton btnPack;

		/// <summary>
		/// DoWork runs off the UI thread and touches no controls; RunWorkerCompleted runs back on
		/// the UI thread and restores the form.
		/// </summary>
		private BackgroundWorker packBgWorker;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the mandator id.
        /// </summary>
        public int MandatorId
		{
			// Zero means a new mandator; after a successful insert this holds the id the database
			// assigned.
			get
			{
				return this.mandatorID;
			}

			set
			{
				this.mandatorID = value;
			}
		}

		/// <summary>
		/// Gets a value indicating whether login to win fibu.
		/// </summary>
		public bool LoginToWinFibu
		{
			// True only after a save that links a mandator that was not linked when it was loaded.
			get
			{
				return this.loginToWinFibu;
			}
		}

		/// <summary>
		/// Gets a value indicating whether logout from win fibu.
		/// </summary>
		public bool LogoutFromWinFibu
		{
			// True only after a save that unlinks a mandator that was linked when it was loaded.
			get
			{
				return this.logoutFromWinFibu;
			}
		}
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DlgMandator"/> class.
        /// </summary>
        /// <param name="paramMandatorId">
        /// The param mandator id.
        /// </param>
		public DlgMandator(int paramMandatorId)
		{
			// Must run first, because every following line uses controls that it creates.
			this.InitializeComponent();
			this.mandatorID = paramMandatorId;

			// Get default value for new mandators from the user settings
			this.grantAllRights = GlobalSettings.GetProfileBoolean(
				"CommonApplicationProperties",
				"GrantUserPermissions",
				Defaults.DefaultgrantPermissions,
				null,
				false);

			// TabPages enumerates as object, hence the cast to TabPage.
			foreach (var tPage in this.tabControl1.TabPages)
			{
				((TabPage)tPage).BackColor = ColorSettings.GlobalBackColor;
			}

			this.cpanFibu.BackColor = ColorSettings.GlobalPanelBackColor;
			this.cpanContract.BackColor = ColorSettings.GlobalPanelBackColor;
			this.cpanUser.BackColor = ColorSettings.GlobalPanelBackColor;
			this.cpanCommon.BackColor = ColorSettings.GlobalPanelBackColor;

			// The WinFibu tab is offered only when both the feature is licensed and the kernel
			// handle is set; either missing removes it.
			if (!UserContext.Instance.IsEnabled(Feature.MandatorFibu) || UserContext.Instance.WinFibuKernel == IntPtr.Zero)
			{
				tabControl1.TabPages.Remove(tabFibu);
			}
		}
        #endregion

        #region Private Event Handling Methods

        /// <summary>
        /// The dialog mandator on load.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
		private void DlgMandator_Load(object sender, EventArgs e)
		{
			// The window icon is built from the shared 16-pixel mandator image.
			this.Icon = Icon.FromHandle(Images.mand16.GetHicon());

			// Show 4Eyes-flag only if feature enabled
			this.chbEyes.Visible = UserContext.Instance.IsEnabled(Feature.Prufregeln);
			// Packing is offered only for a SQLite database; PrepareAddEntity also disables it for
			// a new mandator.
			this.btnPack.Visible = UserContext.Instance.UsedDatabase == UsedDatabase.SQLite;

			// Only an id of exactly 0 takes the new-mandator path; any other id, including a
			// negative one, is looked up by LoadProperties.
			if (this.mandatorID == 0)
			{
				this.PrepareAddEntity();
			}
			else
			{
				this.LoadProperties(this.mandatorID);
			}

			// Puts the caret in the name box so the user can type at once.
			this.tbMandant.Select();

			// Snapshot of the loaded four-eyes state, taken after loading, so SaveMandant can tell
			// whether the user changed it.
			saveFourEyes = chbEyes.Checked;

			chbFibu_CheckedChanged(null, new EventArgs());
		}

		/// <summary>
		/// Loads the properties.
		/// </summary>
		/// <param name="nMandatorId">
		/// The value of mandator id.
		/// </param>
		public void LoadProperties(int nMandatorId)
		{
			Mandator mandator = new Mandator(KindOfDB.K_welleTroDb);
			// On a missing record the dialog shows a message, returns Cancel and closes without
			// filling any list.
			if (!mandator.LoadByPrimaryKey(nMandatorId))
			{
				MessageBox.Show(Strings.String64, null, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				this.DialogResult = DialogResult.Cancel;
				this.Close();
				return;
			}

			this.m_nMandantNo = (int)mandator.Number;
			this.tbMandant.Text = mandator.Name;
			this.tbDescription.Text = mandator.Description;
			// A null stored password becomes an empty string, and newPassword starts equal, so an
			// unchanged password is written back as it was.
			this.oldPassword = mandator.Password == null ? string.Empty : mandator.Password;
			this.newPassword = this.oldPassword;

			if (UserContext.Instance.IsEnabled(Feature.Prufregeln))
			{
				// Bit 0 of Type holds the four-eyes flag: Type 3 gives 3 & 1 = 1 and checks the
				// box, Type 2 gives 0 and leaves it unchecked.
				this.chbEyes.Checked = (Utilities.GetSafeInt(mandator.Type) & 1) != 0 ? true : false;
			}

			this.lbUser2.Items.Clear();
			// The view rows for this mandator become the assigned list, each with the permissions
			// stored for that user.
			var mandatorUsers = new VWUserMandatorCollection(KindOfDB.K_welleTroDb);
			mandatorUsers.Query.Where(mandatorUsers.Query.MandatorId.Equal(nMandatorId));
			if (mandatorUsers.Query.Load())
			{
				foreach (VWUserMandator user in mandatorUsers)
				{
					PropertyListBoxItem propertyListBoxItem = new PropertyListBoxItem(user.Name, user.UserId.Value);
					MandatorUserPermissionCollection permissions = MandatorUserPermission.GetPermissionsForMandatorUser(nMandatorId, user.UserId.Value);
					if (permissions != null)
					{
						// The array is sized to the permission count, e.g. three stored rows give
						// indices 0 to 2, each filled below as granted.
						propertyListBoxItem.m_oPermit = Array.CreateInstance(typeof(PermissionItem), permissions.Count);

						int oPermitIdx = 0;
						foreach (var permission in permissions)
						{
							var enumType = typeof(ComponentPermission);
							// Enum.Parse accepts the stored value either as a name or as a numeric
							// string, and throws if it matches no ComponentPermission member.
							var permissionEnum = (ComponentPermission)(Enum.Parse(enumType, permission.PermissionEnum.ToString()));
							propertyListBoxItem.m_oPermit.SetValue(new PermissionItem(permissionEnum, true), oPermitIdx);
							oPermitIdx++;
						}
					}

					this.lbUser2.Items.Add(propertyListBoxItem);
				}
			}

			this.lbUser1.Items.Clear();
			// Every user not already assigned is offered on the left; the inner scan compares user
			// ids against each item in lbUser2.
			var users = new UserCollection(KindOfDB.K_welleTroDb);
			if (users.LoadAll())
			{
				foreach (User user in users)
				{
					// Add user to lbUser1 only if the user has no permission on the current mandator
					var found = false;
					foreach (PropertyListBoxItem propertyListBoxItem in lbUser2.Items)
					{
						if (user.UserId == propertyListBoxItem.Id)
						{
							found = true;
							break;
						}
					}

					if (!found)
					{
						PropertyListBoxItem propertyListBoxItem =
							new PropertyListBoxItem(user.Name, user.UserId.Value);
						if (this.grantAllRights)
						{
							Permission.CreatePositivePermissionList(ref propertyListBoxItem.m_oPermit);
						}

						this.lbUser1.Items.Add(propertyListBoxItem);
					}
				}
			}

			// Assigned contracts are shown by contract number when present, otherwise by name; a
			// row with neither is skipped.
			this.lbContract2.Items.Clear();
			var contractMandators = new VWContractMandatorCollection(KindOfDB.K_welleTroDb);
			contractMandators.Query.Where(contractMandators.Query.MandatorId.Equal(nMandatorId));
			if (contractMandators.Query.Load())
			{
				foreach (VWContractMandator contractMandator in contractMandators)
				{
					if (contractMandator.ContractNo != null)
					{
						this.lbContract2.Items.Add(
							new PropertyListBoxItem(contractMandator.ContractNo, contractMandator.ContractId.Value));
					}
					else if (contractMandator.ContractName != null)
					{
						this.lbContract2.Items.Add(
							new PropertyListBoxItem(contractMandator.ContractName, contractMandator.ContractId.Value));
					}
				}
			}

			this.lbContract1.Items.Clear();
			var contracts = new ContractCollection(KindOfDB.K_welleTroDb);
			// Only contracts that LoadAllRelevant returns and that are not already assigned go to
			// the left list, with the same number-then-name rule.
			if (contracts.LoadAllRelevant())
			{
				foreach (Contract contract in contracts)
				{
					bool found = false;
					foreach (PropertyListBoxItem entry in lbContract2.Items)
					{
						if (contract.ContractId == entry.Id)
						{
							found = true;
							break;
						}
					}

					if (!found)
					{
						if (!string.IsNullOrEmpty(contract.ContractNo))
						{
							this.lbContract1.Items.Add(
								new PropertyListBoxItem(contract.ContractNo, contract.ContractId.Value));
						}
						else if (contract.ContractName != null)
						{
							this.lbContract1.Items.Add(
								new PropertyListBoxItem(contract.ContractName, contract.ContractId.Value));
						}
					}
				}
			}

			// Mandant is linked to the WinFibu and configured to login at the WinFibu.
			if (Utilities.GetSafeInt(mandator.FIBUType) == 1)
			{
				// isWinFibuRelated records the stored link state, so SaveMandant can tell whether
				// a change of chbFibu means a login or a logout.
				chbFibu.Checked = true;
				isWinFibuRelated = true;
			}
		}

		/// <summary>
		/// Prepares add new Entity
		/// </summary>
		public void PrepareAddEntity()
		{
			// A new mandator always starts on the first tab, where the name is entered.
			this.tabControl1.SelectedTab = this.tabControl1.TabPages[0];

			// With lbUser2 still empty, this disables the permission button.
			this.EnableDisablePermission(null, null);

			btnPack.Enabled = false;

			// For a new mandator every user and every relevant contract starts as available;
			// nothing is assigned yet.
			UserCollection users = new UserCollection(KindOfDB.K_welleTroDb);
			if (users.LoadAll())
			{
				foreach (User user in users)
				{
					PropertyListBoxItem propertyListBoxItem =
						new PropertyListBoxItem(user.Name, user.UserId.Value);
					if (this.grantAllRights)
					{
						Permission.CreatePositivePermissionList(ref propertyListBoxItem.m_oPermit);
					}

					this.lbUser1.Items.Add(propertyListBoxItem);
				}
			}

			var contracts = new ContractCollection(KindOfDB.K_welleTroDb);
			if (contracts.LoadAllRelevant())
			{
				foreach (Contract contract in contracts)
				{
					if (!string.IsNullOrEmpty(contract.ContractNo))
					{
						this.lbContract1.Items.Add(
							new PropertyListBoxItem(contract.ContractNo, contract.ContractId.Value));
					}
					else if (contract.ContractName != null)
					{
						this.lbContract1.Items.Add(
							new PropertyListBoxItem(contract.ContractName, contract.ContractId.Value));
					}
				}
			}

			// A hint balloon points at the empty name box.
			Balloon.Instance.ShowBalloonMessage(this, Strings.String37, Strings.String38, ToolTipIcon.Info, this.tbMandant, true);
		}

		/// <summary>
		/// Enables the disable permission.
		/// </summary>
		/// <param name="sender">
		/// The sender.
		/// </param>
		/// <param name="e">
		/// The e.
		/// </param>
		private void EnableDisablePermission(object sender, EventArgs e)
		{
			// The permission dialog edits one user at a time, so the button is enabled only for a
			// single selection.
			this.btnPermission.Enabled = this.lbUser2.SelectedItems.Count == 1;
		}

		#endregion

		#region

		private void btnMAllLeft_Click(object sender, EventArgs e)
		{
			Utilities.MoveAllListBoxItems(this.lbUser2, this.lbUser1);
		}

		private void btnMAllRight_Click(object sender, EventArgs e)
		{
			Utilities.MoveAllListBoxItems(this.lbUser1, this.lbUser2);
		}

		private void btnMLeft_Click(object sender, EventArgs e)
		{
			Utilities.MoveSelectedListBoxItems(this.lbUser2, this.lbUser1);
		}

		private void btnMRight_Click(object sender, EventArgs e)
		{
			// Double-clicking lbUser1 is wired here as well, so it moves the selected users to the
			// assigned list.
			Utilities.MoveSelectedListBoxItems(this.lbUser1, this.lbUser2);
		}

		private void btnPermission_Click(object sender, EventArgs e)
		{
			// Double-clicking lbUser2 also routes here, where zero or several items may be
			// selected, so the count is checked again.
			if (this.lbUser2.SelectedItems.Count != 1)
			{
				return;
			}

			PropertyListBoxItem propertyListBoxItem = (PropertyListBoxItem)this.lbUser2.SelectedItems[0];
			// The selected item is passed directly together with the name as currently typed,
			// which may not be saved yet.
			DlgPermission dlg = new DlgPermission(propertyListBoxItem, this.tbMandant.Text);
			dlg.ShowDialog();
		}

		private void btnUAllLeft_Click(object sender, EventArgs e)
		{
			Utilities.MoveAllListBoxItems(this.lbContract2, this.lbContract1);
		}

		private void btnUAllRight_Click(object sender, EventArgs e)
		{
			object[] oSel = new object[this.lbContract1.Items.Count];
			this.lbContract1.Items.CopyTo(oSel, 0);
			Utilities.MoveAllListBoxItems(this.lbContract1, this.lbContract2);
		}

		private void btnULeft_Click(object sender, EventArgs e)
		{
			Utilities.MoveSelectedListBoxItems(this.lbContract2, this.lbContract1);
		}

		private void btnURight_Click(object sender, EventArgs e)
		{
			object[] oSel = new object[this.lbContract1.SelectedItems.Count];
			this.lbContract1.SelectedItems.CopyTo(oSel, 0);
			Utilities.MoveSelectedListBoxItems(this.lbContract1, this.lbContract2);
		}

		#endregion

		#region Event Handling Methods

		/// <summary>
		/// The btn ok_ click.
		/// </summary>
		/// <param name="sender">
		/// The sender.
		/// </param>
		/// <param name="e">
		/// The e.
		/// </param>
		private void btnOk_Click(object sender, EventArgs e)
		{
			// The dialog closes with OK and broadcasts the permission change only when the whole
			// save succeeded; on failure it stays open for correction.
			if (SaveMandant())
			{
				EventCenter.FirePermissionsModified();
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void PackMandatorDatabase()
		{
			this.lblFeedback.Text = Strings.String115;
			this.lblFeedback.Visible = true;
			this.progressBar1.Visible = true;
			// The current style is kept so RunWorkerCompleted can restore it after the marquee
			// animation.
			this.orgProgressStyle = this.progressBar1.Style;
			this.progressBar1.Style = ProgressBarStyle.Marquee;

			// Disabling the form stops a second pack click (RunWorkerAsync throws while the worker
			// is busy) and any save during the pack.
			this.Enabled = false;
			this.packBgWorker.RunWorkerAsync();
		}

		/// <summary>
		/// Saves the mandant.
		/// </summary>
		/// <returns>
		/// The save mandant.
		/// </returns>
		private bool SaveMandant()
		{
			// Stays -1 unless an existing number above 0 is known or Insert returns one, so
			// m_nMandantNo is only overwritten with a real number.
			int mandatorNo = -1;
			if (m_nMandantNo > 0)
			{
				mandatorNo = m_nMandantNo;
			}

			// Validation and every write share one transaction; any early return skips
			// scope.Complete and leaves the writes uncommitted.
			using (esTransactionScope scope = new esTransactionScope())
			{
				if (!this.ValidateInput())
				{
					return false;
				}

				// Should the mandator be linked to the WinFibu?
				int nFibuType = 0;
				// Both flags are reset on every save attempt, so they reflect only the last save.
				loginToWinFibu = false;
				logoutFromWinFibu = false;

				// Checked and not linked before gives login; unchecked and linked before gives
				// logout; an unchanged state gives neither.
				if (chbFibu.Checked)
				{
					nFibuType = 1;
					if (!this.isWinFibuRelated)
					{
						loginToWinFibu = true;
					}
				}
				else if (this.isWinFibuRelated)
				{
					logoutFromWinFibu = true;
				}

				// Type is 1 for a SQL Server database and 0 for the local one (Mandator: 0=MSAccess,1=MS-SQL),
				// and is passed to both Insert and Update.
				int type = (UserContext.Instance.UsedDatabase == UsedDatabase.SQLServer) ? 1 : 0;

				if (this.mandatorID <= 0)
				{
					// Insert returns the new id (0 or less means failure) and reports the mandator
					// number through mandatorNo.
					this.mandatorID = Mandator.Insert(this.tbMandant.Text, this.tbDescription.Text, this.newPassword, this.chbEyes.Checked, type, null, nFibuType, 0, string.Empty, out mandatorNo);
					if (this.mandatorID <= 0)
					{
						MessageBox.Show(Strings.String48, null, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
				}
				else if (!Mandator.Update(
							this.mandatorID,
							this.tbMandant.Text,
							this.tbDescription.Text,
							this.newPassword,
							this.chbEyes.Checked,
							type,
							null,
							nFibuType,
							0,
							string.Empty))
				{
					MessageBox.Show(Strings.String49, null, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}
				else if (this.mandatorID == UserContext.Instance.CurrentMandatorId
					&& this.saveFourEyes != this.chbEyes.Checked)
				{
					// Set current 4-eyes flag
					UserContext.Instance.CurrentMandator4Eyes = this.chbEyes.Checked;
					EventCenter.FirePendingPaymentsChanged(Guid.Empty);
					EventCenter.FireArchivedPaymentsChanged(Guid.Empty);
				}

				// The complete assigned list is handed over each time, as an array copied from the
				// list box items.
				PropertyListBoxItem[] users = new PropertyListBoxItem[this.lbUser2.Items.Count];
				this.lbUser2.Items.CopyTo(users, 0);
				MandatorUser.SaveUsersForMandatorId(this.mandatorID, users);

				PropertyListBoxItem[] contracts = new PropertyListBoxItem[this.lbContract2.Items.Count];
				this.lbContract2.Items.CopyTo(contracts, 0);
				MandatorContract.SaveContractsForMandatorId(this.mandatorID, contracts);

				// If user add new mandator - default categories should be automatically added.
				Category.AddDefaultCategories(this.mandatorID);

				if (mandatorNo > -1)
				{
					this.m_nMandantNo = mandatorNo;
				}

				// The session's WinFibu type is changed only after the transaction has been marked
				// complete.
				scope.Complete();
				if (this.mandatorID == UserContext.Instance.CurrentMandatorId)
				{
					UserContext.Instance.CurrentMandatorFibuType = nFibuType;
				}

				return true;
			}
		}

		/// <summary>
		/// The dialog mandator_ validate input.
		/// </summary>
		/// <returns>
		/// The dialog mandator_ validate input.
		/// </returns>
		private bool ValidateInput()
		{
			// An empty name switches to the first tab and shows a balloon at the name box.
			if (this.tbMandant.Text.Length == 0)
			{
				this.tabControl1.SelectedTab = this.tabControl1.TabPages[0];
				Balloon.Instance.ShowBalloonMessage(this, Strings.String50, this.tbMandant, true);
				return false;
			}

			// A name already owned by another mandator is rejected: editing id 5 with a name owned
			// by 5 passes, while a name owned by 7 fails.
			int tMandatorId = Mandator.GetIdFromName(this.tbMandant.Text);
			if (tMandatorId > 0 && tMandatorId != this.mandatorID)
			{
				this.tabControl1.SelectedTab = this.tabControl1.TabPages[0];
				Balloon.Instance.ShowBalloonMessage(this, Strings.String53, this.tbMandant, true);
				return false;
			}

			return true;
		}

		private void chbFibu_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void DlgMandator_FormClosed(object sender, FormClosedEventArgs e)
		{
		}

		private void btnPack_Click(object sender, EventArgs e)
		{
			PackMandatorDatabase();
		}

		private void packBgWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			// Runs on the worker thread; an exception here reaches RunWorkerCompleted as e.Error.
			DalDBManager.PackDatabase(KindOfDB.K_welleTroDb);
		}

		private void packBgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// The form is re-enabled and the feedback hidden whether or not the pack failed.
			this.Enabled = true;
			this.lblFeedback.Visible = false;
			this.progressBar1.Visible = false;

			if (e.Error != null)
			{
				MessageBox.Show(
					this,
					string.Format(Strings.PackFailed, e.Error.ToUserText()));
			}

			// The null check makes the restore happen once, and then clears the saved style for
			// the next pack.
			if (this.orgProgressStyle != null)
			{
				this.progressBar1.Style = this.orgProgressStyle.Value;
				this.orgProgressStyle = null;
			}
		}

		private void chbEyes_Click(object sender, EventArgs e)
		{
			// Click fires after the box has toggled, so Checked is the new state and the warning
			// appears only when the flag is switched on.
			if (chbEyes.Checked)
			{
				MessageBox.Show(Strings.FourEyesWarningMessage, Strings.FourEyesWarningCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
        #endregion


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
		{
			// components owns the designer-created image list, which is disposed with it.
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgMandator));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.cpanCommon = new ZalroRix.Shared.GUI.Controls.Panels.CustomPanel();
			this.btnPack = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.chbEyes = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lblFeedback = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.label2 = new System.Windows.Forms.Label();
			this.tbMandant = new System.Windows.Forms.TextBox();
			this.tbDescription = new System.Windows.Forms.TextBox();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.cpanUser = new ZalroRix.Shared.GUI.Controls.Panels.CustomPanel();
			this.label9 = new System.Windows.Forms.Label();
			this.btnPermission = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.lbUser1 = new System.Windows.Forms.ListBox();
			this.label10 = new System.Windows.Forms.Label();
			this.btnMAllLeft = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.lbUser2 = new System.Windows.Forms.ListBox();
			this.label11 = new System.Windows.Forms.Label();
			this.btnMAllRight = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnMRight = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnMLeft = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.cpanContract = new ZalroRix.Shared.GUI.Controls.Panels.CustomPanel();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.btnUAllLeft = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.lbContract2 = new System.Windows.Forms.ListBox();
			this.label6 = new System.Windows.Forms.Label();
			this.btnUAllRight = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.lbContract1 = new System.Windows.Forms.ListBox();
			this.btnULeft = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnURight = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.tabFibu = new System.Windows.Forms.TabPage();
			this.cpanFibu = new ZalroRix.Shared.GUI.Controls.Panels.CustomPanel();
			this.chbFibu = new System.Windows.Forms.CheckBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnOk = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.packBgWorker = new System.ComponentModel.BackgroundWorker();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.cpanCommon.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.tabPage2.SuspendLayout();
			this.cpanUser.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.cpanContract.SuspendLayout();
			this.tabFibu.SuspendLayout();
			this.cpanFibu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.SuspendLayout();
			// 
			// customPanel
			// 
			this.customPanel.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.customPanel, "customPanel");
			// 
			// helpProvider
			// 
			resources.ApplyResources(this.helpProvider, "helpProvider");
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "ebanking_vertraege.png");
			this.imageList1.Images.SetKeyName(1, "user.png");
			this.imageList1.Images.SetKeyName(2, "mand16.png");
			this.imageList1.Images.SetKeyName(3, "WinFibu16.ico");
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Controls.Add(this.tabFibu);
			this.tabControl1.ImageList = this.imageList1;
			resources.ApplyResources(this.tabControl1, "tabControl1");
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.cpanCommon);
			resources.ApplyResources(this.tabPage1, "tabPage1");
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// cpanCommon
			// 
			this.cpanCommon.BackColor = System.Drawing.SystemColors.MenuHighlight;
			this.cpanCommon.BackColor2 = System.Drawing.Color.Transparent;
			this.cpanCommon.Controls.Add(this.btnPack);
			this.cpanCommon.Controls.Add(this.chbEyes);
			this.cpanCommon.Controls.Add(this.label4);
			this.cpanCommon.Controls.Add(this.pictureBox1);
			this.cpanCommon.Controls.Add(this.lblFeedback);
			this.cpanCommon.Controls.Add(this.label1);
			this.cpanCommon.Controls.Add(this.progressBar1);
			this.cpanCommon.Controls.Add(this.label2);
			this.cpanCommon.Controls.Add(this.tbMandant);
			this.cpanCommon.Controls.Add(this.tbDescription);
			this.cpanCommon.GradientMode = ZalroRix.Shared.GUI.Controls.Panels.LinearGradientMode.Horizontal;
			resources.ApplyResources(this.cpanCommon, "cpanCommon");
			this.cpanCommon.Name = "cpanCommon";
			// 
			// btnPack
			// 
			resources.ApplyResources(this.btnPack, "btnPack");
			this.btnPack.Name = "btnPack";
			this.btnPack.Click += new System.EventHandler(this.btnPack_Click);
			// 
			// chbEyes
			// 
			resources.ApplyResources(this.chbEyes, "chbEyes");
			this.chbEyes.Name = "chbEyes";
			this.chbEyes.UseVisualStyleBackColor = true;
			this.chbEyes.Click += new System.EventHandler(this.chbEyes_Click);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Name = "label4";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::ZalroRix.Shared.Core.Images.mand32;
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// lblFeedback
			// 
			resources.ApplyResources(this.lblFeedback, "lblFeedback");
			this.lblFeedback.BackColor = System.Drawing.Color.Transparent;
			this.lblFeedback.Name = "lblFeedback";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// progressBar1
			// 
			resources.ApplyResources(this.progressBar1, "progressBar1");
			this.progressBar1.Name = "progressBar1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Name = "label2";
			// 
			// tbMandant
			// 
			resources.ApplyResources(this.tbMandant, "tbMandant");
			this.tbMandant.Name = "tbMandant";
			// 
			// tbDescription
			// 
			resources.ApplyResources(this.tbDescription, "tbDescription");
			this.tbDescription.Name = "tbDescription";
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.cpanUser);
			resources.ApplyResources(this.tabPage2, "tabPage2");
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// cpanUser
			// 
			this.cpanUser.BackColor = System.Drawing.SystemColors.MenuHighlight;
			this.cpanUser.BackColor2 = System.Drawing.Color.Transparent;
			this.cpanUser.Controls.Add(this.label9);
			this.cpanUser.Controls.Add(this.btnPermission);
			this.cpanUser.Controls.Add(this.lbUser1);
			this.cpanUser.Controls.Add(this.label10);
			this.cpanUser.Controls.Add(this.btnMAllLeft);
			this.cpanUser.Controls.Add(this.lbUser2);
			this.cpanUser.Controls.Add(this.label11);
			this.cpanUser.Controls.Add(this.btnMAllRight);
			this.cpanUser.Controls.Add(this.btnMRight);
			this.cpanUser.Controls.Add(this.btnMLeft);
			this.cpanUser.GradientMode = ZalroRix.Shared.GUI.Controls.Panels.LinearGradientMode.Horizontal;
			resources.ApplyResources(this.cpanUser, "cpanUser");
			this.cpanUser.Name = "cpanUser";
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// btnPermission
			// 
			resources.ApplyResources(this.btnPermission, "btnPermission");
			this.btnPermission.Name = "btnPermission";
			this.btnPermission.Click += new System.EventHandler(this.btnPermission_Click);
			// 
			// lbUser1
			// 
			resources.ApplyResources(this.lbUser1, "lbUser1");
			this.lbUser1.FormattingEnabled = true;
			this.lbUser1.Name = "lbUser1";
			this.lbUser1.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lbUser1.Sorted = true;
			this.lbUser1.DoubleClick += new System.EventHandler(this.btnMRight_Click);
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			// 
			// btnMAllLeft
			// 
			resources.ApplyResources(this.btnMAllLeft, "btnMAllLeft");
			this.btnMAllLeft.Name = "btnMAllLeft";
			this.btnMAllLeft.Click += new System.EventHandler(this.btnMAllLeft_Click);
			// 
			// lbUser2
			// 
			resources.ApplyResources(this.lbUser2, "lbUser2");
			this.lbUser2.FormattingEnabled = true;
			this.lbUser2.Name = "lbUser2";
			this.lbUser2.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lbUser2.Sorted = true;
			this.lbUser2.SelectedIndexChanged += new System.EventHandler(this.EnableDisablePermission);
			this.lbUser2.DoubleClick += new System.EventHandler(this.btnPermission_Click);
			// 
			// label11
			// 
			resources.ApplyResources(this.label11, "label11");
			this.label11.Name = "label11";
			// 
			// btnMAllRight
			// 
			resources.ApplyResources(this.btnMAllRight, "btnMAllRight");
			this.btnMAllRight.Name = "btnMAllRight";
			this.btnMAllRight.Click += new System.EventHandler(this.btnMAllRight_Click);
			// 
			// btnMRight
			// 
			resources.ApplyResources(this.btnMRight, "btnMRight");
			this.btnMRight.Name = "btnMRight";
			this.btnMRight.Click += new System.EventHandler(this.btnMRight_Click);
			// 
			// btnMLeft
			// 
			resources.ApplyResources(this.btnMLeft, "btnMLeft");
			this.btnMLeft.Name = "btnMLeft";
			this.btnMLeft.Click += new System.EventHandler(this.btnMLeft_Click);
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.cpanContract);
			resources.ApplyResources(this.tabPage3, "tabPage3");
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// cpanContract
			// 
			this.cpanContract.BackColor = System.Drawing.SystemColors.MenuHighlight;
			this.cpanContract.BackColor2 = System.Drawing.Color.Transparent;
			this.cpanContract.Controls.Add(this.label8);
			this.cpanContract.Controls.Add(this.label7);
			this.cpanContract.Controls.Add(this.btnUAllLeft);
			this.cpanContract.Controls.Add(this.lbContract2);
			this.cpanContract.Controls.Add(this.label6);
			this.cpanContract.Controls.Add(this.btnUAllRight);
			this.cpanContract.Controls.Add(this.lbContract1);
			this.cpanContract.Controls.Add(this.btnULeft);
			this.cpanContract.Controls.Add(this.btnURight);
			this.cpanContract.GradientMode = ZalroRix.Shared.GUI.Controls.Panels.LinearGradientMode.Horizontal;
			resources.ApplyResources(this.cpanContract, "cpanContract");
			this.cpanContract.Name = "cpanContract";
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// btnUAllLeft
			// 
			resources.ApplyResources(this.btnUAllLeft, "btnUAllLeft");
			this.btnUAllLeft.Name = "btnUAllLeft";
			this.btnUAllLeft.Click += new System.EventHandler(this.btnUAllLeft_Click);
			// 
			// lbContract2
			// 
			resources.ApplyResources(this.lbContract2, "lbContract2");
			this.lbContract2.FormattingEnabled = true;
			this.lbContract2.Name = "lbContract2";
			this.lbContract2.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lbContract2.Sorted = true;
			this.lbContract2.DoubleClick += new System.EventHandler(this.btnULeft_Click);
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// btnUAllRight
			// 
			resources.ApplyResources(this.btnUAllRight, "btnUAllRight");
			this.btnUAllRight.Name = "btnUAllRight";
			this.btnUAllRight.Click += new System.EventHandler(this.btnUAllRight_Click);
			// 
			// lbContract1
			// 
			resources.ApplyResources(this.lbContract1, "lbContract1");
			this.lbContract1.FormattingEnabled = true;
			this.lbContract1.Name = "lbContract1";
			this.lbContract1.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lbContract1.Sorted = true;
			this.lbContract1.DoubleClick += new System.EventHandler(this.btnURight_Click);
			// 
			// btnULeft
			// 
			resources.ApplyResources(this.btnULeft, "btnULeft");
			this.btnULeft.Name = "btnULeft";
			this.btnULeft.Click += new System.EventHandler(this.btnULeft_Click);
			// 
			// btnURight
			// 
			resources.ApplyResources(this.btnURight, "btnURight");
			this.btnURight.Name = "btnURight";
			this.btnURight.Click += new System.EventHandler(this.btnURight_Click);
			// 
			// tabFibu
			// 
			this.tabFibu.Controls.Add(this.cpanFibu);
			resources.ApplyResources(this.tabFibu, "tabFibu");
			this.tabFibu.Name = "tabFibu";
			this.tabFibu.UseVisualStyleBackColor = true;
			// 
			// cpanFibu
			// 
			this.cpanFibu.BackColor = System.Drawing.SystemColors.MenuHighlight;
			this.cpanFibu.BackColor2 = System.Drawing.Color.Transparent;
			this.cpanFibu.Controls.Add(this.chbFibu);
			this.cpanFibu.Controls.Add(this.pictureBox2);
			this.cpanFibu.GradientMode = ZalroRix.Shared.GUI.Controls.Panels.LinearGradientMode.Horizontal;
			resources.ApplyResources(this.cpanFibu, "cpanFibu");
			this.cpanFibu.Name = "cpanFibu";
			// 
			// chbFibu
			// 
			resources.ApplyResources(this.chbFibu, "chbFibu");
			this.chbFibu.Name = "chbFibu";
			this.chbFibu.UseVisualStyleBackColor = true;
			this.chbFibu.CheckedChanged += new System.EventHandler(this.chbFibu_CheckedChanged);
			// 
			// pictureBox2
			// 
			resources.ApplyResources(this.pictureBox2, "pictureBox2");
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.TabStop = false;
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.Name = "btnOk";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// packBgWorker
			// 
			this.packBgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.packBgWorker_DoWork);
			this.packBgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.packBgWorker_RunWorkerCompleted);
			// 
			// DlgMandator
			// 
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.tabControl1);
			this.HelpButton = true;
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "DlgMandator";
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DlgMandator_FormClosed);
			this.Load += new System.EventHandler(this.DlgMandator_Load);
			this.Controls.SetChildIndex(this.tabControl1, 0);
			this.Controls.SetChildIndex(this.btnOk, 0);
			this.Controls.SetChildIndex(this.customPanel, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.cpanCommon.ResumeLayout(false);
			this.cpanCommon.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.tabPage2.ResumeLayout(false);
			this.cpanUser.ResumeLayout(false);
			this.cpanUser.PerformLayout();
			this.tabPage3.ResumeLayout(false);
			this.cpanContract.ResumeLayout(false);
			this.cpanContract.PerformLayout();
			this.tabFibu.ResumeLayout(false);
			this.cpanFibu.ResumeLayout(false);
			this.cpanFibu.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
