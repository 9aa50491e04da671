/*
 * Edits one user account in a three-tab dialog: name, description, role, password and two-factor
 * state on the first tab, contracts on the second, and clients with per-client permissions on the
 * third. On load, an id of 0 prepares an empty form. Any other id loads that user row and splits
 * contracts and clients into an assigned right list and an unassigned left list. The move buttons
 * and double-clicks shift items between those lists, and the permission button edits the one item
 * selected on the right. OK validates, then writes the user and both right lists in one
 * transaction, and userID links loading, saving and two-factor setup.
 */
using ZalroRix.PaymentComponents.PCConfig.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using EntitySpaces.Interfaces;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroRix.PaymentComponents.PCConfig.Forms
{
	/// <summary>
	/// Left lists (lbContract1, lbMand1) hold what is not assigned and right lists (lbContract2,
	/// lbMand2) hold what is, and only the right lists are saved. Both kinds of entry are
	/// PropertyListBoxItem, which pairs display text with a database id.
	/// </summary>
	public class DlgUser : Shared.GUI.Forms.DlgParent
	{
		/// <summary>
		/// The database id of the account being edited, or 0 while the account has not been
		/// inserted. SaveUser replaces 0 with the generated id, and ValidateInput and the
		/// two-factor button read it.
		/// </summary>
		private int userID;
		/// <summary>
		/// Read once in the constructor. It applies only to clients built for the left list, so
		/// assigned clients keep their stored permissions.
		/// </summary>
		private bool grantAllRights;
		private IContainer components;
		private TabControl tabControl1;
		private TabPage tabAllgemein;
		private TabPage tabContracts;
		private TabPage tabMandator;
		private ImageList imageList1;
		private TextBox tbPassword;
		private Label lbNewPassword;
		private TextBox tbDescription;
		private PictureBox pictureBox1;
		private Label label3;
		private Label label2;
		private TextBox tbUser;
		private Label label1;
		private CheckBox cbReset;
		private PictureBox pictureBox2;
		private Label label6;
		private Label label7;
		private Label label8;
		private GlassButton btnCAllLeft;
		private GlassButton btnCAllRight;
		private GlassButton btnCLeft;
		private GlassButton btnCRight;
		private Label label9;
		private Label label10;
		private ListBox lbContract2;
		private Label label11;
		private ListBox lbContract1;
		private GlassButton btnMAllLeft;
		private GlassButton btnPermission;
		private GlassButton btnMAllRight;
		private GlassButton btnMLeft;
		private GlassButton btnMRight;
		private Label label12;
		private Label label13;
		private ListBox lbMand2;
		private Label label14;
		private ListBox lbMand1;
		private GlassButton btnCancel;
		private GlassButton btnOk;
		private RadioButton rbUser;
		private Label label4;
		private RadioButton rbAdmin;
		private Shared.GUI.Controls.Panels.CustomPanel cpanCommon;
		private Shared.GUI.Controls.Panels.CustomPanel cpanContract;
		private Shared.GUI.Controls.Panels.CustomPanel cpanMandator;
		private TextBox tbPassword2;
		private Label lbNewPassword2;
		private GlassButton glassButtonConfigure2FactorAuthentication;
		private Label label2FactorAuthenticationValue;
		private Label label2FactorAuthenticationLabel;

		/// <summary>
		/// The two-factor button loads the user through this property. Setting it before OK changes
		/// which row SaveUser updates, because it writes the same field.
		/// </summary>
		public int UserId
		{
			get
			{
				return this.userID;
			}
			set
			{
				this.userID = value;
			}
		}

		/// <summary>
		/// Pass 0 to create an account or an existing id to edit one. The data is loaded later by
		/// the Load event, not here.
		/// </summary>
		public DlgUser(int paramUserId)
		{
			this.InitializeComponent();
			this.userID = paramUserId;
			// This setting is read once per dialog. It decides whether unassigned clients start
			// with every permission granted.
			this.grantAllRights = Shared.DAL.DalUserData.GlobalSettings.GetProfileBoolean("CommonApplicationProperties", "GrantUserPermissions", Defaults.DefaultgrantPermissions, null, false);
			// Every tab page and the three panels take the shared application colours, which
			// replace the designer colours set in InitializeComponent.
			foreach (TabPage tabPage in this.tabControl1.TabPages)
			{
				tabPage.BackColor = ColorSettings.GlobalBackColor;
			}
			this.cpanMandator.BackColor = ColorSettings.GlobalPanelBackColor;
			this.cpanContract.BackColor = ColorSettings.GlobalPanelBackColor;
			this.cpanCommon.BackColor = ColorSettings.GlobalPanelBackColor;
		}

		private void DlgUser_Load(object sender, EventArgs e)
		{
			// The window icon is built from the shared user image at each load.
			base.Icon = Icon.FromHandle(Images.user.GetHicon());
			// An id of 0 means a new account. Any other id is loaded, and if it is not found the
			// dialog closes with Cancel.
			if (this.userID == 0)
			{
				this.PrepareAddEntity();
				this.Determine2FactorAuthentificationValue(null);
			}
			else
			{
				this.LoadProperties(this.userID);
			}
			// The name box gets focus in both the new and the edit case.
			this.tbUser.Select();
		}

		/// <summary>
		/// Fills the form from the database in a fixed order: general fields, assigned contracts,
		/// remaining contracts, assigned clients with their permissions, then remaining clients.
		/// Each right list is filled before its left list because the left-list loop skips ids
		/// already on the right. The method ends by syncing the password fields and the permission
		/// button.
		/// </summary>
		public void LoadProperties(int nUserId)
		{
			User user = new User(KindOfDB.MSSql);
			if (!user.LoadByPrimaryKey(nUserId))
			{
				MessageBox.Show(Strings.String64, null, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				base.DialogResult = DialogResult.Cancel;
				base.Close();
				return;
			}
			this.tbUser.Text = user.Name;
			// The built-in account keeps its name. Only the exact, case-sensitive name
			// "Administrator" locks the field.
			if (user.Name == "Administrator")
			{
				this.tbUser.ReadOnly = true;
			}
			this.tbDescription.Text = user.Description;
			// Type 1 is shown as admin. Any other value, including other numbers, selects the
			// plain user button.
			this.rbUser.Checked = (user.Type != 1);
			this.rbAdmin.Checked = (user.Type == 1);
			// Users cannot change their own role from here.
			if (nUserId == UserContext.Instance.UserId)
			{
				this.rbUser.Enabled = false;
				this.rbAdmin.Enabled = false;
			}
			this.Determine2FactorAuthentificationValue(user);
			this.label2FactorAuthenticationLabel.Text = Strings.TwoFactorAuthentification + ":";
			this.glassButtonConfigure2FactorAuthentication.Text = Strings.Configure2FactorAuthentification;
			// Only admins or the user being edited can configure two-factor sign-in.
			this.glassButtonConfigure2FactorAuthentication.Enabled = (UserContext.Instance.UserIsAdmin || UserContext.Instance.UserId == user.UserId);
			// Each list is cleared before refilling, so calling this method again does not
			// duplicate entries.
			this.lbContract2.Items.Clear();
			// The view is filtered to rows for this user, so every row becomes an assigned
			// contract on the right.
			VWContractUserCollection vWContractUserCollection = new VWContractUserCollection(KindOfDB.MSSql);
			vWContractUserCollection.Query.Where(new object[]
			{
				vWContractUserCollection.Query.UserId.Equal(nUserId)
			});
			if (vWContractUserCollection.Query.Load())
			{
				foreach (VWContractUser contractUser in vWContractUserCollection)
				{
					if (!string.IsNullOrEmpty(contractUser.ContractNo))
					{
						this.lbContract2.Items.Add(new PropertyListBoxItem(contractUser.ContractNo, contractUser.ContractId.Value));
					}
					else
					{
						if (contractUser.ContractName != null)
						{
							this.lbContract2.Items.Add(new PropertyListBoxItem(contractUser.ContractName, contractUser.ContractId.Value));
						}
					}
				}
			}
			this.lbContract1.Items.Clear();
			ContractCollection contractCollection = new ContractCollection(KindOfDB.MSSql);
			if (contractCollection.LoadAllRelevant())
			{
				foreach (Contract contract in contractCollection)
				{
					bool isAssigned = false;
					// Contracts already assigned to this user go only to the right list, so no
					// contract shows in both. Ids are matched only when ContractId has a value.
					foreach (PropertyListBoxItem propertyListBoxItem in this.lbContract2.Items)
					{
						int? contractId = contract.ContractId;
						int id = propertyListBoxItem.Id;
						if (contractId.GetValueOrDefault() == id && contractId.HasValue)
						{
							isAssigned = true;
							break;
						}
					}
					if (!isAssigned)
					{
						// The contract number is the display text. The name is used only when
						// there is no number, and a contract with neither is not listed.
						if (!string.IsNullOrEmpty(contract.ContractNo))
						{
							this.lbContract1.Items.Add(new PropertyListBoxItem(contract.ContractNo, contract.ContractId.Value));
						}
						else
						{
							if (contract.ContractName != null)
							{
								this.lbContract1.Items.Add(new PropertyListBoxItem(contract.ContractName, contract.ContractId.Value));
							}
						}
					}
				}
			}
			this.lbMand2.Items.Clear();
			VWUserMandatorCollection vWUserMandatorCollection = new VWUserMandatorCollection(KindOfDB.MSSql);
			vWUserMandatorCollection.Query.Where(new object[]
			{
				vWUserMandatorCollection.Query.UserId.Equal(nUserId)
			});
			if (vWUserMandatorCollection.Query.Load())
			{
				foreach (VWUserMandator userMandator in vWUserMandatorCollection)
				{
					// The client name is the display text and MandatorId is the item id that later
					// goes to SaveMandatorsForUserId.
					PropertyListBoxItem mandatorItem = new PropertyListBoxItem(userMandator.Mandator, userMandator.MandatorId.Value);
					MandatorUserPermissionCollection permissionsForMandatorUser = MandatorUserPermission.GetPermissionsForMandatorUser(userMandator.MandatorId.Value, nUserId);
					if (permissionsForMandatorUser != null)
					{
						// Each stored permission becomes a granted PermissionItem. If the
						// collection is null, m_oPermit keeps the value set by the
						// PropertyListBoxItem constructor.
						mandatorItem.m_oPermit = Array.CreateInstance(typeof(PermissionItem), permissionsForMandatorUser.Count);
						// Position in the permission array. It counts up once for each stored row,
						// so an array of length n is filled at indexes 0 to n-1.
						int permissionIndex = 0;
						foreach (MandatorUserPermission permission in permissionsForMandatorUser)
						{
							int? permissionEnum = permission.PermissionEnum;
							// PermissionEnum is parsed through its string form. A null value gives
							// an empty string, and Enum.Parse throws on it instead of skipping the
							// row.
							ComponentPermission value = (ComponentPermission)Enum.Parse(typeof(ComponentPermission), permissionEnum.ToString());
							mandatorItem.m_oPermit.SetValue(new PermissionItem(value, true), permissionIndex);
							permissionIndex++;
						}
					}
					this.lbMand2.Items.Add(mandatorItem);
				}
			}
			// All clients are loaded here, not only relevant ones. Any client whose id is already
			// on the right is skipped, as with contracts.
			this.lbMand1.Items.Clear();
			MandatorCollection mandatorCollection = new MandatorCollection(KindOfDB.MSSql);
			if (mandatorCollection.LoadAll())
			{
				foreach (Mandator mandator in mandatorCollection)
				{
					bool isAssigned = false;
					foreach (PropertyListBoxItem assignedItem in this.lbMand2.Items)
					{
						int? mandatorId = mandator.MandatorId;
						int id = assignedItem.Id;
						if (mandatorId.GetValueOrDefault() == id && mandatorId.HasValue)
						{
							isAssigned = true;
							break;
						}
					}
					if (!isAssigned)
					{
						PropertyListBoxItem mandatorItem = new PropertyListBoxItem(mandator.Name, mandator.MandatorId.Value);
						// Clients that are not assigned start with all permissions granted when
						// GrantUserPermissions is set. Moving one to the right list keeps those
						// permissions.
						if (this.grantAllRights)
						{
							Permission.CreatePositivePermissionList(ref mandatorItem.m_oPermit);
						}
						this.lbMand1.Items.Add(mandatorItem);
					}
				}
			}
			// If the feature is on and no password hash is stored, a new password is forced, and
			// the checkbox is locked so it cannot be cleared.
			if (user.PasswordHash == null && UserContext.Instance.IsEnabled(Feature.PasswordExpires))
			{
				this.cbReset.Checked = true;
				this.cbReset.Enabled = false;
			}
			// These handlers are called directly so the password fields and the permission button
			// match the state just loaded. Setting Checked raises no event when the value does not
			// change.
			this.cbReset_CheckedChanged(null, null);
			this.EnableDisablePermission(null, null);
		}

		/// <summary>
		/// A null user, the new-account case, shows NotConfigured without looking at any secret.
		/// Otherwise the state comes from the stored secret and initial password, and only the
		/// translated text reaches the label.
		/// </summary>
		private void Determine2FactorAuthentificationValue(User user)
		{
			TwoFactorAuthentificationState twoFactorAuthentificationState = (user != null) ? TwoFactorAuthentificationStateExtensions.DetermineState(user.OTPWSecret, user.OTPWInitialPassword) : TwoFactorAuthentificationState.NotConfigured;
			this.label2FactorAuthenticationValue.Text = twoFactorAuthentificationState.Translate();
		}

		/// <summary>
		/// For a new account nothing is assigned yet, so every relevant contract and every client
		/// goes to the left list. No duplicate check is needed. The first tab is selected, and a
		/// balloon points at the name box.
		/// </summary>
		public void PrepareAddEntity()
		{
			this.tabControl1.SelectedTab = this.tabControl1.TabPages[0];
			// A new account always needs a password, so the reset box is checked and locked.
			this.cbReset.Checked = true;
			this.cbReset.Enabled = false;
			// Called directly because Checked may already have been true before the assignment. In
			// that case no CheckedChanged event fires and the password boxes would stay in their
			// designer state.
			this.cbReset_CheckedChanged(null, null);
			this.EnableDisablePermission(null, null);
			ContractCollection contractCollection = new ContractCollection(KindOfDB.MSSql);
			if (contractCollection.LoadAllRelevant())
			{
				foreach (Contract contract in contractCollection)
				{
					// Same display rule as in LoadProperties: the number if present, else the name
					// if not null, else the contract is left out.
					if (!string.IsNullOrEmpty(contract.ContractNo))
					{
						this.lbContract1.Items.Add(new PropertyListBoxItem(contract.ContractNo, contract.ContractId.Value));
					}
					else
					{
						if (contract.ContractName != null)
						{
							this.lbContract1.Items.Add(new PropertyListBoxItem(contract.ContractName, contract.ContractId.Value));
						}
					}
				}
			}
			MandatorCollection mandatorCollection = new MandatorCollection(KindOfDB.MSSql);
			if (mandatorCollection.LoadAll())
			{
				foreach (Mandator mandator in mandatorCollection)
				{
					PropertyListBoxItem propertyListBoxItem = new PropertyListBoxItem(mandator.Name, mandator.MandatorId.Value);
					// With the setting on, each client starts with the full positive permission
					// list. Without it, m_oPermit keeps whatever the PropertyListBoxItem
					// constructor set.
					if (this.grantAllRights)
					{
						Permission.CreatePositivePermissionList(ref propertyListBoxItem.m_oPermit);
					}
					this.lbMand1.Items.Add(propertyListBoxItem);
				}
			}
            Balloon.Instance.ShowBalloonMessage(this, Strings.String29, Strings.String30, ToolTipIcon.Info, this.tbUser, true);
		}

		/// <summary>
		/// Both password boxes and their labels follow the checkbox together. While the box is
		/// clear, SaveUser still passes tbPassword.Text, along with false for the reset flag.
		/// </summary>
		private void cbReset_CheckedChanged(object sender, EventArgs e)
		{
			this.lbNewPassword.Enabled = this.cbReset.Checked;
			this.tbPassword.Enabled = this.cbReset.Checked;
			this.lbNewPassword2.Enabled = this.cbReset.Checked;
			this.tbPassword2.Enabled = this.cbReset.Checked;
		}

		/// <summary>
		/// The four client move handlers differ only in direction and in moving all or selected
		/// items. A double-click on the left client list is also wired to btnMRight_Click.
		/// </summary>
		private void btnMAllLeft_Click(object sender, EventArgs e)
		{
			Utilities.MoveAllListBoxItems(this.lbMand2, this.lbMand1);
		}

		private void btnMAllRight_Click(object sender, EventArgs e)
		{
			Utilities.MoveAllListBoxItems(this.lbMand1, this.lbMand2);
		}

		private void btnMLeft_Click(object sender, EventArgs e)
		{
			Utilities.MoveSelectedListBoxItems(this.lbMand2, this.lbMand1);
		}

		private void btnMRight_Click(object sender, EventArgs e)
		{
			Utilities.MoveSelectedListBoxItems(this.lbMand1, this.lbMand2);
		}

		/// <summary>
		/// Double-clicking the right client list is wired here too, so a double-click edits
		/// permissions instead of moving the item back.
		/// </summary>
		private void btnPermission_Click(object sender, EventArgs e)
		{
			// Permissions are edited for exactly one client. The button's enabled state follows
			// the same rule.
			if (this.lbMand2.SelectedItems.Count != 1)
			{
				return;
			}
			PropertyListBoxItem propertyListBoxItem = (PropertyListBoxItem)this.lbMand2.SelectedItems[0];
			// DlgPermission gets the list item itself, so changes are made on that item and are
			// saved with the client assignments.
			DlgPermission dlgPermission = new DlgPermission(this.tbUser.Text, propertyListBoxItem);
			dlgPermission.ShowDialog();
		}

		private void btnCAllLeft_Click(object sender, EventArgs e)
		{
			Utilities.MoveAllListBoxItems(this.lbContract2, this.lbContract1);
		}

		private void btnCAllRight_Click(object sender, EventArgs e)
		{
			Utilities.MoveAllListBoxItems(this.lbContract1, this.lbContract2);
		}

		private void btnCLeft_Click(object sender, EventArgs e)
		{
			Utilities.MoveSelectedListBoxItems(this.lbContract2, this.lbContract1);
		}

		private void btnCRight_Click(object sender, EventArgs e)
		{
			Utilities.MoveSelectedListBoxItems(this.lbContract1, this.lbContract2);
		}

		/// <summary>
		/// Wired to lbMand2.SelectedIndexChanged, and called directly after the lists are loaded.
		/// Selecting two clients, for example, disables the button.
		/// </summary>
		private void EnableDisablePermission(object sender, EventArgs e)
		{
			this.btnPermission.Enabled = (this.lbMand2.SelectedItems.Count == 1);
		}

		/// <summary>
		/// When the save fails the dialog stays open with its values, so the user can correct the
		/// input shown by the balloon and press OK again.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			if (this.SaveUser())
			{
				// Listeners are notified only after the transaction has completed.
				ZalroRix.Shared.Core.EventCenter.FirePermissionsModified();
				base.DialogResult = DialogResult.OK;
				base.Close();
			}
		}

		/// <summary>
		/// Returns true only when every step succeeded and the transaction was completed. Each
		/// false path has already shown a balloon or left the message to the User methods.
		/// </summary>
		private bool SaveUser()
		{
			// Validation, the user insert or update and both assignment saves share one
			// transaction scope. Scope.Complete runs only after all of them return, so an early
			// return or an exception rolls back every write, including the user row.
			bool result;
			using (esTransactionScope eSTransactionScope = new esTransactionScope())
			{
				if (!this.ValidateInput())
				{
					result = false;
					return result;
				}
				// A positive id updates the row. 0, or any id at or below 0, takes the insert
				// path.
				if (this.userID > 0)
				{
					if (!User.UpdateUser(this.userID, this.tbUser.Text, this.tbDescription.Text, this.cbReset.Checked, this.tbPassword.Text, this.rbAdmin.Checked))
					{
						result = false;
						return result;
					}
				}
				else
				{
					// For a new account the generated id replaces 0 in userID. After a later
					// failure userID is already positive, so a second OK goes through UpdateUser.
					// Names are checked against userID, so the new account is not flagged as its
					// own duplicate.
					this.userID = User.InsertUser(this.tbUser.Text, this.tbDescription.Text, this.tbPassword.Text, this.rbAdmin.Checked);
					// InsertUser must return a positive id. Any value at or below 0 is treated as
					// failure and stops the save before any assignment is written.
					if (this.userID <= 0)
					{
						result = false;
						return result;
					}
				}
				// lbContract2 and lbMand2 hold the assigned items, and they are saved in full.
				// Whatever is missing from these lists is passed to the save methods as
				// unassigned.
				PropertyListBoxItem[] contractItems = new PropertyListBoxItem[this.lbContract2.Items.Count];
				this.lbContract2.Items.CopyTo(contractItems, 0);
				UserContract.SaveContractsForUserId(this.userID, contractItems);
				PropertyListBoxItem[] mandatorItems = new PropertyListBoxItem[this.lbMand2.Items.Count];
				this.lbMand2.Items.CopyTo(mandatorItems, 0);
				MandatorUser.SaveMandatorsForUserId(this.userID, mandatorItems);
				eSTransactionScope.Complete();
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Checks run in order and stop at the first failure. That check switches to the first tab,
		/// shows a balloon at the box concerned and returns false. For example, if "Bob" has id 7
		/// and the dialog edits id 7, the duplicate check passes, but editing id 3 under that name
		/// fails.
		/// </summary>
		private bool ValidateInput()
		{
			if (this.tbUser.Text.Length == 0)
			{
				this.tabControl1.SelectedTab = this.tabControl1.TabPages[0];
				Balloon.Instance.ShowBalloonMessage(this, Strings.String51, this.tbUser, true);
				return false;
			}
			// Names must be unique. Matching the account being edited is allowed.
			int idFromName = User.GetIdFromName(this.tbUser.Text);
			if (idFromName > 0 && idFromName != this.userID)
			{
				this.tabControl1.SelectedTab = this.tabControl1.TabPages[0];
				Balloon.Instance.ShowBalloonMessage(this, Strings.String55, this.tbUser, true);
				return false;
			}
			// Password checks apply only when the reset box is ticked. Otherwise the stored
			// password is kept and the boxes are ignored.
			if (this.cbReset.Checked)
			{
				// An empty or whitespace-only password is refused only when passwords can expire.
				// Otherwise an empty password is allowed if both boxes match.
				if (UserContext.Instance.IsEnabled(Feature.PasswordExpires) && string.IsNullOrEmpty(this.tbPassword.Text.Trim()))
				{
					this.tabControl1.SelectedTab = this.tabControl1.TabPages[0];
					Balloon.Instance.ShowBalloonMessage(this, Strings.String121, this.tbPassword, true);
					return false;
				}
				// The comparison is exact, so surrounding whitespace must match in both boxes.
				if (this.tbPassword.Text != this.tbPassword2.Text)
				{
					this.tabControl1.SelectedTab = this.tabControl1.TabPages[0];
					Balloon.Instance.ShowBalloonMessage(this, Strings.String116, this.tbPassword2, true);
					return false;
				}
			}
			return true;
		}

		private void glassButtonConfigure2FactorAuthentication_Click(object sender, System.EventArgs e)
		{
			// For an account that is not saved yet, no user loads, so the user is asked to save
			// first. If the save fails or the answer is No, user stays null and the dialog does
			// not open.
			User user = User.Load(UserId);
			if (user == null && MessageBox.Show(this, Strings.DoYouWantSaveCurrentUser, Strings.TwoFactorAuthentification, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
			{
				SaveUser();
				user = User.Load(UserId);
			}

			if (user != null)
			{
				// The two-factor dialog is disposed when the block ends, whatever its result. A
				// result other than OK leaves the label as it was.
				using (Dlg2FactorAuthentification dlg = new Dlg2FactorAuthentification(user))
				{
					if (dlg.ShowDialog() == DialogResult.OK)
					{
						// The state label is refreshed from the same User instance that was passed
						// to the two-factor dialog.
						Determine2FactorAuthentificationValue(user);
					}
				}
			}
		}

		/// <summary>
		/// components holds imageList1, which is created with that container. The other controls
		/// are disposed through base.Dispose as children of the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls and reads their text, positions and images from the form's
		/// resources. It wires the Load event, the button clicks, list double-clicks, the checkbox
		/// and lbMand2.SelectedIndexChanged. customPanel and helpProvider are not declared in this
		/// class and come from DlgParent. All four lists are sorted with multi-select, and Enter
		/// and Escape map to OK and Cancel.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgUser));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabAllgemein = new System.Windows.Forms.TabPage();
            this.cpanCommon = new ZalroRix.Shared.GUI.Controls.Panels.CustomPanel();
            this.glassButtonConfigure2FactorAuthentication = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.label2FactorAuthenticationValue = new System.Windows.Forms.Label();
            this.label2FactorAuthenticationLabel = new System.Windows.Forms.Label();
            this.rbAdmin = new System.Windows.Forms.RadioButton();
            this.tbPassword2 = new System.Windows.Forms.TextBox();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.lbNewPassword2 = new System.Windows.Forms.Label();
            this.lbNewPassword = new System.Windows.Forms.Label();
            this.rbUser = new System.Windows.Forms.RadioButton();
            this.cbReset = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tbDescription = new System.Windows.Forms.TextBox();
            this.tbUser = new System.Windows.Forms.TextBox();
            this.tabContracts = new System.Windows.Forms.TabPage();
            this.cpanContract = new ZalroRix.Shared.GUI.Controls.Panels.CustomPanel();
            this.btnCAllLeft = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.label9 = new System.Windows.Forms.Label();
            this.btnCAllRight = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.label11 = new System.Windows.Forms.Label();
            this.btnCLeft = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.lbContract1 = new System.Windows.Forms.ListBox();
            this.btnCRight = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.lbContract2 = new System.Windows.Forms.ListBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tabMandator = new System.Windows.Forms.TabPage();
            this.cpanMandator = new ZalroRix.Shared.GUI.Controls.Panels.CustomPanel();
            this.btnMAllLeft = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.label12 = new System.Windows.Forms.Label();
            this.btnMAllRight = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnPermission = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnMLeft = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.label14 = new System.Windows.Forms.Label();
            this.btnMRight = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.lbMand1 = new System.Windows.Forms.ListBox();
            this.lbMand2 = new System.Windows.Forms.ListBox();
            this.label13 = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnOk = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.tabControl1.SuspendLayout();
            this.tabAllgemein.SuspendLayout();
            this.cpanCommon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.tabContracts.SuspendLayout();
            this.cpanContract.SuspendLayout();
            this.tabMandator.SuspendLayout();
            this.cpanMandator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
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
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabAllgemein);
            this.tabControl1.Controls.Add(this.tabContracts);
            this.tabControl1.Controls.Add(this.tabMandator);
            this.tabControl1.ImageList = this.imageList1;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabAllgemein
            // 
            this.tabAllgemein.Controls.Add(this.cpanCommon);
            resources.ApplyResources(this.tabAllgemein, "tabAllgemein");
            this.tabAllgemein.Name = "tabAllgemein";
            this.tabAllgemein.UseVisualStyleBackColor = true;
            // 
            // cpanCommon
            // 
            this.cpanCommon.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.cpanCommon.BackColor2 = System.Drawing.Color.Transparent;
            this.cpanCommon.Controls.Add(this.glassButtonConfigure2FactorAuthentication);
            this.cpanCommon.Controls.Add(this.label2FactorAuthenticationValue);
            this.cpanCommon.Controls.Add(this.label2FactorAuthenticationLabel);
            this.cpanCommon.Controls.Add(this.rbAdmin);
            this.cpanCommon.Controls.Add(this.tbPassword2);
            this.cpanCommon.Controls.Add(this.tbPassword);
            this.cpanCommon.Controls.Add(this.pictureBox2);
            this.cpanCommon.Controls.Add(this.lbNewPassword2);
            this.cpanCommon.Controls.Add(this.lbNewPassword);
            this.cpanCommon.Controls.Add(this.rbUser);
            this.cpanCommon.Controls.Add(this.cbReset);
            this.cpanCommon.Controls.Add(this.label8);
            this.cpanCommon.Controls.Add(this.label4);
            this.cpanCommon.Controls.Add(this.label7);
            this.cpanCommon.Controls.Add(this.label6);
            this.cpanCommon.Controls.Add(this.tbDescription);
            this.cpanCommon.Controls.Add(this.tbUser);
            this.cpanCommon.GradientMode = ZalroRix.Shared.GUI.Controls.Panels.LinearGradientMode.Vertical;
            resources.ApplyResources(this.cpanCommon, "cpanCommon");
            this.cpanCommon.Name = "cpanCommon";
            // 
            // glassButtonConfigure2FactorAuthentication
            // 
            resources.ApplyResources(this.glassButtonConfigure2FactorAuthentication, "glassButtonConfigure2FactorAuthentication");
            this.glassButtonConfigure2FactorAuthentication.Name = "glassButtonConfigure2FactorAuthentication";
            this.helpProvider.SetShowHelp(this.glassButtonConfigure2FactorAuthentication, ((bool)(resources.GetObject("glassButtonConfigure2FactorAuthentication.ShowHelp"))));
            this.glassButtonConfigure2FactorAuthentication.Click += new System.EventHandler(this.glassButtonConfigure2FactorAuthentication_Click);
            // 
            // label2FactorAuthenticationValue
            // 
            resources.ApplyResources(this.label2FactorAuthenticationValue, "label2FactorAuthenticationValue");
            this.label2FactorAuthenticationValue.Name = "label2FactorAuthenticationValue";
            this.helpProvider.SetShowHelp(this.label2FactorAuthenticationValue, ((bool)(resources.GetObject("label2FactorAuthenticationValue.ShowHelp"))));
            // 
            // label2FactorAuthenticationLabel
            // 
            resources.ApplyResources(this.label2FactorAuthenticationLabel, "label2FactorAuthenticationLabel");
            this.label2FactorAuthenticationLabel.Name = "label2FactorAuthenticationLabel";
            this.helpProvider.SetShowHelp(this.label2FactorAuthenticationLabel, ((bool)(resources.GetObject("label2FactorAuthenticationLabel.ShowHelp"))));
            // 
            // rbAdmin
            // 
            resources.ApplyResources(this.rbAdmin, "rbAdmin");
            this.rbAdmin.Name = "rbAdmin";
            this.rbAdmin.UseVisualStyleBackColor = true;
            // 
            // tbPassword2
            // 
            resources.ApplyResources(this.tbPassword2, "tbPassword2");
            this.tbPassword2.Name = "tbPassword2";
            // 
            // tbPassword
            // 
            resources.ApplyResources(this.tbPassword, "tbPassword");
            this.tbPassword.Name = "tbPassword";
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // lbNewPassword2
            // 
            resources.ApplyResources(this.lbNewPassword2, "lbNewPassword2");
            this.lbNewPassword2.Name = "lbNewPassword2";
            // 
            // lbNewPassword
            // 
            resources.ApplyResources(this.lbNewPassword, "lbNewPassword");
            this.lbNewPassword.Name = "lbNewPassword";
            // 
            // rbUser
            // 
            resources.ApplyResources(this.rbUser, "rbUser");
            this.rbUser.Checked = true;
            this.rbUser.Name = "rbUser";
            this.rbUser.TabStop = true;
            this.rbUser.UseVisualStyleBackColor = true;
            // 
            // cbReset
            // 
            resources.ApplyResources(this.cbReset, "cbReset");
            this.cbReset.Name = "cbReset";
            this.cbReset.UseVisualStyleBackColor = true;
            this.cbReset.CheckedChanged += new System.EventHandler(this.cbReset_CheckedChanged);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // tbDescription
            // 
            resources.ApplyResources(this.tbDescription, "tbDescription");
            this.tbDescription.Name = "tbDescription";
            // 
            // tbUser
            // 
            resources.ApplyResources(this.tbUser, "tbUser");
            this.tbUser.Name = "tbUser";
            // 
            // tabContracts
            // 
            this.tabContracts.Controls.Add(this.cpanContract);
            resources.ApplyResources(this.tabContracts, "tabContracts");
            this.tabContracts.Name = "tabContracts";
            this.tabContracts.UseVisualStyleBackColor = true;
            // 
            // cpanContract
            // 
            this.cpanContract.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.cpanContract.BackColor2 = System.Drawing.Color.Transparent;
            this.cpanContract.Controls.Add(this.btnCAllLeft);
            this.cpanContract.Controls.Add(this.label9);
            this.cpanContract.Controls.Add(this.btnCAllRight);
            this.cpanContract.Controls.Add(this.label11);
            this.cpanContract.Controls.Add(this.btnCLeft);
            this.cpanContract.Controls.Add(this.lbContract1);
            this.cpanContract.Controls.Add(this.btnCRight);
            this.cpanContract.Controls.Add(this.lbContract2);
            this.cpanContract.Controls.Add(this.label10);
            this.cpanContract.GradientMode = ZalroRix.Shared.GUI.Controls.Panels.LinearGradientMode.Vertical;
            resources.ApplyResources(this.cpanContract, "cpanContract");
            this.cpanContract.Name = "cpanContract";
            // 
            // btnCAllLeft
            // 
            resources.ApplyResources(this.btnCAllLeft, "btnCAllLeft");
            this.btnCAllLeft.Name = "btnCAllLeft";
            this.btnCAllLeft.Click += new System.EventHandler(this.btnCAllLeft_Click);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // btnCAllRight
            // 
            resources.ApplyResources(this.btnCAllRight, "btnCAllRight");
            this.btnCAllRight.Name = "btnCAllRight";
            this.btnCAllRight.Click += new System.EventHandler(this.btnCAllRight_Click);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // btnCLeft
            // 
            resources.ApplyResources(this.btnCLeft, "btnCLeft");
            this.btnCLeft.Name = "btnCLeft";
            this.btnCLeft.Click += new System.EventHandler(this.btnCLeft_Click);
            // 
            // lbContract1
            // 
            this.lbContract1.FormattingEnabled = true;
            resources.ApplyResources(this.lbContract1, "lbContract1");
            this.lbContract1.Name = "lbContract1";
            this.lbContract1.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbContract1.Sorted = true;
            this.lbContract1.DoubleClick += new System.EventHandler(this.btnCRight_Click);
            // 
            // btnCRight
            // 
            resources.ApplyResources(this.btnCRight, "btnCRight");
            this.btnCRight.Name = "btnCRight";
            this.btnCRight.Click += new System.EventHandler(this.btnCRight_Click);
            // 
            // lbContract2
            // 
            this.lbContract2.FormattingEnabled = true;
            resources.ApplyResources(this.lbContract2, "lbContract2");
            this.lbContract2.Name = "lbContract2";
            this.lbContract2.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbContract2.Sorted = true;
            this.lbContract2.DoubleClick += new System.EventHandler(this.btnCLeft_Click);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // tabMandator
            // 
            this.tabMandator.Controls.Add(this.cpanMandator);
            resources.ApplyResources(this.tabMandator, "tabMandator");
            this.tabMandator.Name = "tabMandator";
            this.tabMandator.UseVisualStyleBackColor = true;
            // 
            // cpanMandator
            // 
            this.cpanMandator.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.cpanMandator.BackColor2 = System.Drawing.Color.Transparent;
            this.cpanMandator.Controls.Add(this.btnMAllLeft);
            this.cpanMandator.Controls.Add(this.label12);
            this.cpanMandator.Controls.Add(this.btnMAllRight);
            this.cpanMandator.Controls.Add(this.btnPermission);
            this.cpanMandator.Controls.Add(this.btnMLeft);
            this.cpanMandator.Controls.Add(this.label14);
            this.cpanMandator.Controls.Add(this.btnMRight);
            this.cpanMandator.Controls.Add(this.lbMand1);
            this.cpanMandator.Controls.Add(this.lbMand2);
            this.cpanMandator.Controls.Add(this.label13);
            this.cpanMandator.GradientMode = ZalroRix.Shared.GUI.Controls.Panels.LinearGradientMode.Vertical;
            resources.ApplyResources(this.cpanMandator, "cpanMandator");
            this.cpanMandator.Name = "cpanMandator";
            // 
            // btnMAllLeft
            // 
            resources.ApplyResources(this.btnMAllLeft, "btnMAllLeft");
            this.btnMAllLeft.Name = "btnMAllLeft";
            this.btnMAllLeft.Click += new System.EventHandler(this.btnMAllLeft_Click);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // btnMAllRight
            // 
            resources.ApplyResources(this.btnMAllRight, "btnMAllRight");
            this.btnMAllRight.Name = "btnMAllRight";
            this.btnMAllRight.Click += new System.EventHandler(this.btnMAllRight_Click);
            // 
            // btnPermission
            // 
            resources.ApplyResources(this.btnPermission, "btnPermission");
            this.btnPermission.Name = "btnPermission";
            this.btnPermission.Click += new System.EventHandler(this.btnPermission_Click);
            // 
            // btnMLeft
            // 
            resources.ApplyResources(this.btnMLeft, "btnMLeft");
            this.btnMLeft.Name = "btnMLeft";
            this.btnMLeft.Click += new System.EventHandler(this.btnMLeft_Click);
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // btnMRight
            // 
            resources.ApplyResources(this.btnMRight, "btnMRight");
            this.btnMRight.Name = "btnMRight";
            this.btnMRight.Click += new System.EventHandler(this.btnMRight_Click);
            // 
            // lbMand1
            // 
            this.lbMand1.FormattingEnabled = true;
            resources.ApplyResources(this.lbMand1, "lbMand1");
            this.lbMand1.Name = "lbMand1";
            this.lbMand1.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbMand1.Sorted = true;
            this.lbMand1.DoubleClick += new System.EventHandler(this.btnMRight_Click);
            // 
            // lbMand2
            // 
            this.lbMand2.FormattingEnabled = true;
            resources.ApplyResources(this.lbMand2, "lbMand2");
            this.lbMand2.Name = "lbMand2";
            this.lbMand2.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbMand2.Sorted = true;
            this.lbMand2.SelectedIndexChanged += new System.EventHandler(this.EnableDisablePermission);
            this.lbMand2.DoubleClick += new System.EventHandler(this.btnPermission_Click);
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "ebanking_vertraege.png");
            this.imageList1.Images.SetKeyName(1, "user.png");
            this.imageList1.Images.SetKeyName(2, "mand16.png");
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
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
            // DlgUser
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
            this.Name = "DlgUser";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.DlgUser_Load);
            this.Controls.SetChildIndex(this.tabControl1, 0);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.tabControl1.ResumeLayout(false);
            this.tabAllgemein.ResumeLayout(false);
            this.cpanCommon.ResumeLayout(false);
            this.cpanCommon.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.tabContracts.ResumeLayout(false);
            this.cpanContract.ResumeLayout(false);
            this.cpanContract.PerformLayout();
            this.tabMandator.ResumeLayout(false);
            this.cpanMandator.ResumeLayout(false);
            this.cpanMandator.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

		}
	}
}
