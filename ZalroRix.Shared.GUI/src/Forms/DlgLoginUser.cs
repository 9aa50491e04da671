/*
 * Runs the user login dialog. A caller first calls PrepareStartupLogin or PrepareNormalLogin to
 * fill in the user name and pick the control to focus; PrepareStartupLogin can also return
 * AUTOSTART so the dialog is never shown when the password may be skipped. On OK, ValidateUser
 * checks the name and password or a pending reset password, then password policy and change
 * dialogs may run. SaveUserToContext records the user in the shared UserContext and takes a
 * user-in-use lock. failedTries counts wrong passwords and reveals the reset button after three,
 * and typing a new user name clears it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.DAL.DalShared;
using LockAreas = ZalroRix.Shared.Core.LockAreas;

namespace ZalroRix.Shared.GUI.Forms
{
	public class DlgLoginUser : DlgParent
	{
		#region enums
		/// <summary>
		/// Continue and HasError are aliases with the same values as SHOW_LOGIN_DLG and CANCEL, so
		/// a result compares equal under either name.
		/// </summary>
		public enum PrepareResult
		{
			SHOW_LOGIN_DLG = 0,
			AUTOSTART = 1,
			CANCEL = 2,
			// The names the program's start uses:
			Continue = SHOW_LOGIN_DLG, HasError = CANCEL
		}
		#endregion


		#region private fields
		/// <summary>
		/// Chosen by the Prepare methods but only focused in the Shown handler, once the form is
		/// visible; null leaves the default focus.
		/// </summary>
		private System.Windows.Forms.Control focusControl = null;
		/// <summary>
		/// When true, closing the dialog without an OK result asks for confirmation and can be
		/// refused.
		/// </summary>
		private bool userMUSTLogin = true;
		/// <summary>
		/// Consecutive wrong passwords for the current user name; reset to zero whenever the name
		/// text changes.
		/// </summary>
		int failedTries = 0;
		#endregion


		#region designer fields
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBox1;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnOK;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnShowHideUserPassword;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label4;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnReset;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#endregion


		/// <summary>
		/// InitializeComponent must run first because the designer fields are null until then.
		/// </summary>
		public DlgLoginUser(bool userMUSTLogin, bool showInTaskbar)
		{
			InitializeComponent();
			this.userMUSTLogin = userMUSTLogin;
			this.ShowInTaskbar = showInTaskbar;
		}


		#region public methods
		/// <summary>
		/// Proposes the user already stored in UserContext, for a login while the program is
		/// running.
		/// </summary>
		public void PrepareNormalLogin()
		{
			textBox1.Text = UserContext.Instance.UserName;
			this.focusControl = textBox1;
		}
		
		
		/// <summary>
		/// Decides between auto-login, cancel and showing the dialog. Auto-login needs the implicit
		/// login flag and a password that is absent or empty, and it succeeds only if
		/// SaveUserToContext gets the user lock.
		/// </summary>
		public PrepareResult PrepareStartupLogin()
		{
			string userNameOld = string.Empty;
			string passwordHashOld = string.Empty;
			int userAccountCount = 0;
			bool passwordMustBeEntered = true;
			// The AutoUser profile setting; a single user account forces it to true below.
			bool useCurrentWindowsUserImplicitLogin = GlobalSettings.GetProfileBoolean(UserProfileSections.CommonApplicationProperties, UserProfileKeys.AutoUser, Defaults.DefaultAutoUser, null);

			// read saved user which was last used
			string lastUserName = GlobalSettings.GetProfileString(UserProfileSections.Options, UserProfileKeys.LastUser, string.Empty, null);

			// check if one user exists only; prepare to auto-login ...
			userAccountCount = User.GetUserCount(ref userAccountCount, ref userNameOld, ref passwordHashOld);
			if (userAccountCount == 1)
			{
				textBox1.Text = userNameOld;
				textBox1.Enabled = false;
				// A password is needed only when a hash is stored and it differs from the MD5 of
				// the empty string. Example: the stored hash equals MD5("") gives false, so the
				// auto-login branch below is taken; a null hash also gives false.
				passwordMustBeEntered = passwordHashOld != null && Utilities.GetMd5HashString(string.Empty) != passwordHashOld;
				useCurrentWindowsUserImplicitLogin = true;
			}
			// if multiple users are defined ...
			else if (userAccountCount > 1 && useCurrentWindowsUserImplicitLogin && lastUserName.Length > 0)
			{
				// With several accounts, the last used name is proposed and its stored hash
				// decides whether the password may be skipped.
				textBox1.Text = lastUserName;
 				passwordHashOld = User.GetPasswordHashFromUsername(textBox1.Text);
				passwordMustBeEntered = passwordHashOld != null && Utilities.GetMd5HashString(string.Empty) != passwordHashOld;
			}
			// if saved user exists: propose ...
			else
			{
				// No accounts, implicit login off, or no saved last user: only the name is
				// proposed and passwordMustBeEntered stays true, so the dialog is shown.
				textBox1.Text = lastUserName;
			}

			User primaryUser;
			if (useCurrentWindowsUserImplicitLogin && ! passwordMustBeEntered)
			{   // password is empty and may be skipped ...
				// Under the password policy the user must set a password in DlgPassword before
				// auto start. If the name is not a defined user, control falls through and the
				// dialog is shown.
				if (UserContext.Instance.IsEnabled(Feature.PasswordPolicy))
				{
					if (User.IsUserDefined(textBox1.Text, out primaryUser))
					{
						// only password has to be entered; start transaktion will occur (if all user and mandator settings are complete)
						if (ShowPasswortChangeDlg(primaryUser, true, false))
						{
							if (SaveUserToContext(textBox1.Text) == false)
							{
								return PrepareResult.CANCEL;
							}
							else
							{
								return PrepareResult.AUTOSTART;
							}
						}
						else
						{
							return PrepareResult.CANCEL;
						}
					}
				}
				else
				{
					if (SaveUserToContext(textBox1.Text) == false)
					{
						return PrepareResult.CANCEL;
					}
					else
					{
						return PrepareResult.AUTOSTART;
					}
				}
			}

			// show dialog; wait for correct password ...
			if (useCurrentWindowsUserImplicitLogin == false)
			{
				// With implicit login off, the proposed name is selected so typing replaces it.
				this.focusControl = textBox1;
				textBox1.SelectAll();
			}
			else if (textBox1.Text.Length == 0)
			{
				this.focusControl = textBox1;
			}
			else if (passwordMustBeEntered)
			{
				this.focusControl = textBox2;
			}

			return PrepareResult.SHOW_LOGIN_DLG;
		}
		#endregion


		#region private methods
		/// <summary>
		/// Puts the product title and a fixed string into the caption.
		/// </summary>
		private void DlgLoginUser_Load(object sender, System.EventArgs e)
		{
			this.Icon = UserContext.Instance.ProgramIcon;

			this.Text = string.Format("{0} - {1}", ProductInformation.GetProductTitle(), Strings.String14);
		}


		private void DlgLoginUser_Shown(object sender, EventArgs e)
		{
			if (this.focusControl != null)
			{
				this.focusControl.Focus();
			}
		}


		/// <summary>
		/// Also runs for the Close in btnOK_Click when the authenticator step fails. Answering
		/// anything but Yes cancels the close, so a required login cannot be left silently.
		/// </summary>
		private void DlgLoginUser_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if (this.DialogResult != DialogResult.OK && userMUSTLogin)
			{
				if (MessageBox.Show(Strings.String10, Strings.String14, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				{
					e.Cancel = true;
				}
			}
		}


		/// <summary>
		/// Writes the last-user setting before the lock is attempted, so it is saved even when the
		/// lock fails. Any earlier lock is disposed first, which also makes a second call for the
		/// same user take a fresh lock. Returns false when LockWithRetry returns null after its
		/// one-second retry span.
		/// </summary>
		private bool SaveUserToContext(string userName)
		{
			// save user name ...
			GlobalSettings.WriteProfileString(UserProfileSections.Options, UserProfileKeys.LastUser, userName);

			// update the user context ...
			bool isAdmin = false;
			int userId = User.GetIdFromName(userName, ref isAdmin);
			UserContext.Instance.UserName = userName;
			UserContext.Instance.UserId = userId;
			UserContext.Instance.UserIsAdmin = isAdmin;

			if (UserContext.Instance.UserLock != null)
			{
				UserContext.Instance.UserLock.Dispose();
				UserContext.Instance.UserLock = null;
			}

			LockAreas.UserInUseLockArea userInUseLockArea = new LockAreas.UserInUseLockArea(userName, Utilities.GetSafeInt(userId));
			UserContext.Instance.UserLock = UserContext.Instance.LockManager.LockWithRetry(this, new TimeSpan(0, 0, 1), userInUseLockArea);
			if (UserContext.Instance.UserLock == null)
			{
				// control will be handled outside
				return false;
			}

			return true;
		}


		private bool ValidateUser(out User user)
		{
			if (! User.IsUserDefined(textBox1.Text, out user))
			{
				// The balloon points at the password box when a name was typed, otherwise at the
				// name box.
				this.ShowBalloonMessage(Strings.String1, (textBox1.Text.Length > 0? textBox2 : textBox1));
				return false;
			}

			if (! this.ValidateUserPassword(Utilities.GetSafeString(user.PasswordHash), this.textBox2.Text))
			{
				// A wrong password can still pass through a matching reset password. In that case
				// the stored password and the reset password are both cleared and the password box
				// is emptied, which leaves the user with an empty password.
				if (String.IsNullOrEmpty(user.ResetPassword) || !this.ValidateResetPassword(Utilities.GetSafeString(user.ResetPassword), this.textBox2.Text))
				{
					this.failedTries++;
					// From the third consecutive failure on, the reset button is shown.
					if (this.failedTries >= 3)
					{
						this.btnReset.Visible = true;
					}
					this.ShowBalloonMessage(Strings.String1, textBox1.Text.Length > 0 ? textBox2 : textBox1);

					return false;
				}
				else
				{
					User.SetUserPassword(Utilities.GetSafeInt(user.UserId), string.Empty);
					User.SetResetPassword(Utilities.GetSafeInt(user.UserId), null);
					user.PasswordHash = string.Empty;
					user.ResetPassword = null;
					this.textBox2.Text = string.Empty;
					MessageBox.Show(Strings.String210, Strings.String208, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}

			// store the password to the context, so it will be possible to show another mandants ...
			UserContext.Instance.UserPassword = this.textBox2.Text;

			return true;
		}


		/// <summary>
		/// The stored hash arrives through GetSafeString. Example: an empty input and an empty
		/// stored hash return true, while an empty input against a non-empty hash returns false.
		/// </summary>
		private bool ValidateUserPassword(string passwordHash, string password)
		{	// check for correct password ...

			// an empty password matches only an empty hash; any other is checked against the salted form, or the MD5 of older user databases
			if (string.IsNullOrEmpty(password) ? passwordHash.Length != 0 : ! Utilities.VerifyPasswordHash(password, passwordHash))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// The reset password is compared as a plain, case-sensitive string against the typed text.
		/// </summary>
		private bool ValidateResetPassword(string resetPassword, string password)
		{
			if (resetPassword != password)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns false when the user cancels DlgPassword or when storing the new password fails;
		/// in the second case UserContext's last error is shown.
		/// </summary>
		private bool ShowPasswortChangeDlg(User user, bool showCancelWarning, bool isForcedByPasswordPolicy)
		{
			DlgPassword dlg = new DlgPassword(string.Empty, UserContext.Instance.IsEnabled(Feature.PasswordPolicy), DlgPassword.PasswordType.User, user.Name, showCancelWarning, isForcedByPasswordPolicy);
			
			if (dlg.ShowDialog(this) != DialogResult.OK)
			{
				return false;
			}

			if (User.SetUserPassword(Utilities.GetSafeInt(user.UserId), dlg.NewPassword) == false)
			{
				MessageBox.Show(StringEx.Join(": ", Strings.String182, UserContext.Instance.LastErrorMessage), null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			
			return true;
		}


		/// <summary>
		/// Does the same as the first step of btnOK_Click: the policy check, then a forced change
		/// dialog, then the user context update.
		/// </summary>
		private bool EnforcePasswordPolicy(User user, string password)
		{
			if (PasswordPolicy.MeetsPasswordPolicy(password))
			{
				return true;
			}
		
			if (! ShowPasswortChangeDlg(user, false, true))
			{
				return false;
			}
			
			return SaveUserToContext((string) user.Name);
		}
		#endregion
		
		
		#region event handler
		/// <summary>
		/// Order: validate credentials, run the optional authenticator, force a change if the typed
		/// password breaks the policy, require a password if none is stored under the policy, then
		/// save the user and lock. Any failed step returns and leaves the dialog open.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			User user;
			if (! ValidateUser(out user))
			{	// stop the events ...
				return;
			}

			// When this returns false, only Close runs with no OK result, so FormClosing may ask
			// for confirmation.
			if (DlgLoginAuthenticator.ShowDialogIfRequired(this, user, OnetimePasswordOptions.NoUpdate))
			{
				// first: check for new password policy ...
				if (! PasswordPolicy.MeetsPasswordPolicy(this.textBox2.Text))
				{	
					if (! ShowPasswortChangeDlg(user, false, true))
					{
						return;
					}

					// The user context is saved here and again below; the second call replaces
					// this lock with a new one.
					if (! SaveUserToContext((string) user.Name))
					{
						return;
					}
				}

				// second: check if no password is filled and password policy is enabled ...
				if (UserContext.Instance.IsEnabled(Feature.PasswordPolicy) && user.PasswordHash == null)
				{
					// A null stored hash under the policy means no password was ever set, so one
					// must be chosen now.
					if (! ShowPasswortChangeDlg(user, false, false))
					{
						return;
					}
				}

				// third: normal procedure ...
				if (! SaveUserToContext((string) user.Name))
				{
					return;
				}

				// Setting DialogResult to OK is what lets FormClosing pass without the
				// confirmation.
				this.DialogResult = DialogResult.OK;
			}

			this.Close();
		}
		


		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}


		private void OnShowHideUserPasswordClick(object sender, System.EventArgs e)
		{
			Utilities.TogglePasswordChar(this.textBox2);
		}


		/// <summary>
		/// Enables the password controls when the name is unknown or the user has a stored hash
		/// that is not the MD5 of the empty string. Example: a known user with a null hash disables
		/// the password box, and through EnabledChanged the reset button too.
		/// </summary>
		private void textBox1_TextChanged(object sender, System.EventArgs e)
		{
			bool emptypassword = false;
			bool undef = true;
			if (!String.IsNullOrEmpty(this.textBox1.Text))
			{
				User user;
				undef = !User.IsUserDefined(this.textBox1.Text, out user);
				String ph = user != null ? user.PasswordHash : null;
				emptypassword = ph != null && Utilities.GetMd5HashString(string.Empty) != ph;
			}
			bool empty = undef || emptypassword;

			this.textBox2.Enabled = empty;
			this.btnShowHideUserPassword.Enabled = empty;
			this.label3.Enabled = empty;
			this.btnReset.Visible = false;
			this.failedTries = 0;
		}

		/// <summary>
		/// Only administrators may request a reset. TopMost is turned off so the message boxes and
		/// the request dialog can appear above this form, and the finally block restores it on
		/// every path.
		/// </summary>
		private void btnReset_Click(object sender, System.EventArgs e)
		{
			User user;

			try
			{
				this.TopMost = false;
				if (!User.IsUserDefined(this.textBox1.Text, out user))
				{
					this.ShowBalloonMessage(Strings.String1, (this.textBox1.Text.Length > 0 ? this.textBox2 : this.textBox1));
					return;
				}
				else if (user.Type == null || (int)user.Type.Value != (int)UserTypes.Administrator)
				{
					MessageBox.Show(Strings.String209, Strings.String208, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				else
				{
					PasswordGenerator passwordGenerator = new PasswordGenerator();
					// The generated reset password contains no symbols.
					passwordGenerator.ExcludeSymbols = true;

					String password = passwordGenerator.Generate();

					User.SetResetPassword(this.textBox1.Text, password);
					if (User.SetResetPassword(this.textBox1.Text, password))
					{
						// The request dialog receives the encrypted form of the reset password,
						// not the plain one.
						String resetPassword = passwordGenerator.EncryptResetPassword(password);
						var xmlDoc = new System.Xml.XmlDocument();

						System.Xml.XmlDeclaration dclElem = xmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
						xmlDoc.AppendChild(dclElem);

						// create main parent element
						System.Xml.XmlElement mainParent = xmlDoc.CreateElement("ResetPassword");

						// create child element for users
						XmlFunctions.AddElement(ref xmlDoc, ref mainParent, "UserName", this.textBox1.Text);

						// create child element for the password
						XmlFunctions.AddElement(ref xmlDoc, ref mainParent, "Password", resetPassword);

						xmlDoc.AppendChild(mainParent);
						var requestDlg = new DlgRequestPWReset(this.textBox1.Text, resetPassword, false);
						requestDlg.ShowDialog();
					}
					else
					{
						MessageBox.Show(Strings.String207, Strings.String208, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
			finally
			{
				this.TopMost = true;
			}
		}

		/// <summary>
		/// Keeps the reset button usable only while the password box is.
		/// </summary>
		private void textBox2_EnabledChanged(object sender, EventArgs e)
		{
			this.btnReset.Enabled = textBox2.Enabled;
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is disposed only on an explicit Dispose, not from a finalizer.
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgLoginUser));
			this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.btnShowHideUserPassword = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.btnReset = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.customPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// customPanel
			// 
			resources.ApplyResources(this.customPanel, "customPanel");
			this.customPanel.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.customPanel.Controls.Add(this.label1);
			this.customPanel.Controls.Add(this.label4);
			this.customPanel.Controls.Add(this.pictureBox1);
			this.customPanel.Controls.Add(this.textBox1);
			this.customPanel.Controls.Add(this.label2);
			this.customPanel.Controls.Add(this.textBox2);
			this.customPanel.Controls.Add(this.btnShowHideUserPassword);
			this.customPanel.Controls.Add(this.label3);
			// 
			// helpProvider
			// 
			resources.ApplyResources(this.helpProvider, "helpProvider");
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.OuterBorderColor = System.Drawing.Color.Gray;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// textBox1
			// 
			resources.ApplyResources(this.textBox1, "textBox1");
			this.textBox1.Name = "textBox1";
			this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// textBox2
			// 
			resources.ApplyResources(this.textBox2, "textBox2");
			this.textBox2.Name = "textBox2";
			this.textBox2.EnabledChanged += new System.EventHandler(this.textBox2_EnabledChanged);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// btnShowHideUserPassword
			// 
			resources.ApplyResources(this.btnShowHideUserPassword, "btnShowHideUserPassword");
			this.btnShowHideUserPassword.Name = "btnShowHideUserPassword";
			this.btnShowHideUserPassword.Click += new System.EventHandler(this.OnShowHideUserPasswordClick);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ZalroRix.Shared.GUI.Images.user_32;
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// btnReset
			// 
			resources.ApplyResources(this.btnReset, "btnReset");
			this.btnReset.Name = "btnReset";
			this.btnReset.OuterBorderColor = System.Drawing.Color.Gray;
			this.helpProvider.SetShowHelp(this.btnReset, ((bool)(resources.GetObject("btnReset.ShowHelp"))));
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// DlgLoginUser
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnReset);
			this.HandleEnterKey = false;
			this.HelpButton = true;
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "DlgLoginUser";
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgLoginUser_FormClosing);
			this.Load += new System.EventHandler(this.DlgLoginUser_Load);
			this.Shown += new System.EventHandler(this.DlgLoginUser_Shown);
			this.Controls.SetChildIndex(this.btnReset, 0);
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.customPanel, 0);
			this.customPanel.ResumeLayout(false);
			this.customPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}

	/// <summary>
	/// Plain holder of an error flag, a message, a mandator name and a mandator id. The
	/// two-argument constructor leaves the name empty and the id 0.
	/// </summary>
	class ExMandatorImportFeedback
	{
		public ExMandatorImportFeedback(bool error, string message)
		{
			this.error = error;
			this.message = message;
		}

		public ExMandatorImportFeedback(bool error, string message, string mandName, int mandId)
		{
			this.error = error;
			this.message = message;
			this.mandName = mandName;
			this.mandId = mandId;
		}

		public bool error = false;
		public string message = String.Empty;
		public string mandName = String.Empty;
		public int mandId = 0;
	}

}
