/*
 * Asks a user for the current authenticator code at login and turns the answer into a yes-or-no
 * decision. ShowDialogIfRequired loads or receives the user and skips the check when no secret is
 * stored. Otherwise it shows this dialog up to three times, or shows the initialization dialog
 * when the user's initial password has not been recorded yet. Each dialog instance keeps the user
 * name and secret given to its constructor. btnOK_Click checks the typed code against the secret
 * and reports OK or Retry through DialogResult, which the static method reads after ShowDialog
 * returns.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls;
using SELLAZA.CoreLib;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Forms
{
	public partial class DlgLoginAuthenticator : DlgParent
	{
		public DlgLoginAuthenticator(string userName, string secret, bool showResetButton = false, bool showInTaskbar = false)
		{
			InitializeComponent();
			//
			// We want to handle the enter key pressed event in this dialog.
			// This must be done on this level.
			//
			this.textBox1.KeyPress += new KeyPressEventHandler(this.TextBox1_KeyPress);

            this.UserName = userName;
			this.Secret = secret;

			if(showResetButton == true)
			{
				this.btnReset.Visible = true;
			}
			this.ShowInTaskbar = showInTaskbar;
		}

		/// <summary>
		/// Pressing Enter (character 13) with a non-blank code runs the same check as the OK
		/// button; Enter on an empty or whitespace-only box does nothing.
		/// </summary>
		private void TextBox1_KeyPress(object sender, KeyPressEventArgs e)
		{
			if ((e.KeyChar == (char)13) && (string.IsNullOrWhiteSpace(this.textBox1.Text) == false))
			{
				this.btnOK_Click(sender, null);
			}
		}

		/// <summary>
		/// Returns false when userId is zero or negative or no user loads; otherwise the loaded
		/// user is disposed once the overload below returns.
		/// </summary>
		public static bool ShowDialogIfRequired(IWin32Window owner, int userId, OnetimePasswordOptions option)
		{
			if(userId > 0)
			{ 
				using (User user = User.Load(userId, DbOpenMode.ReadOnly))
				{
					if(user != null)
					{
						return ShowDialogIfRequired(owner, user, option);
					}
				}
			}	
			return false;
		}

		/// <summary>
		/// Returns true when no check is needed (null user or empty secret) or the code is
		/// accepted, and false on cancel or after three failed passes. numberOfRetries starts at 3
		/// and is decremented at the top of each pass, so the passes see 2, 1 and 0 and the loop
		/// ends after the third; only a Retry result keeps it going.
		/// </summary>
		public static bool ShowDialogIfRequired(IWin32Window owner, ZalroRix.Shared.DAL.DalUserData.User user, OnetimePasswordOptions option)
		{
			User administratorUser = null;

			if ((user != null) && (string.IsNullOrEmpty(user.OTPWSecret) == false))
			{
				int numberOfRetries = 3;
				DialogResult result;
				do
				{
					numberOfRetries--;
					// A recorded initial password means setup is done, so the normal code prompt
					// is shown; otherwise the setup dialog runs instead.
					if(string.IsNullOrWhiteSpace(user.OTPWInitialPassword) == false)
					{
						// When a specific option is requested, a user whose OTPWOptions lack it
						// passes without a prompt; None always prompts.
						if(option != OnetimePasswordOptions.None)
						{ 
							if(user.OTPWOptions.Has(option) == false)
							{
								return true;
							}
						}

						string name = user.Name;
						string otpw_secret = user.OTPWSecret;
						// The reset button appears only on the third pass (numberOfRetries 0), and
						// only for administrators.
						using (DlgLoginAuthenticator dlg = new DlgLoginAuthenticator(name, otpw_secret, ((numberOfRetries == 0) && (user.Type == (int)UserTypes.Administrator)), false))
						{
							result = dlg.ShowDialog(owner);
							// Retry means a wrong, empty or non-numeric code, so warn and loop;
							// any result other than OK or Retry ends the check as failed.
							if (result == System.Windows.Forms.DialogResult.Retry)
							{
								MessageBox.Show(owner, Strings.InvalidOnetimePassword, Strings.TwoFactorAuthentification, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
							else if (result == System.Windows.Forms.DialogResult.OK)
							{
								return true;
							}
							else
							{
								return false;
							}
						}
					}
					else
					{ //
					  // User defined an authenticator in the program, but did not execute the initialization yet.
					  //
						using (DlgLoginAuthenticatorInitialization dlgInit = new DlgLoginAuthenticatorInitialization(user.Name, user.OTPWSecret, true, true))
						{
							// A Retry from the setup dialog also uses up one of the three passes.
							result = dlgInit.ShowDialog(owner);
							if (result == System.Windows.Forms.DialogResult.Retry)
							{
								MessageBox.Show(owner, Strings.InvalidOnetimePassword, Strings.TwoFactorAuthentification, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
							else if (result == System.Windows.Forms.DialogResult.OK)
							{
								if (System.Windows.Forms.MessageBox.Show(owner, Strings.PrintInitializationLetterDetails, Strings.PrintInitializationLetter, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
								{
									AuthenticatorActivationLetterManager.PrintLetter(user.Name, user.OTPWSecret);
								}
								return true;
							}
							else
							{
								// Cancelling setup still lets an administrator through; other
								// users are refused.
								if (user.Type == (int)UserTypes.Administrator)
								{
									return true;
								}
								return false;
							}
						}
					}
				}
				while (numberOfRetries > 0);

				// All three passes returned Retry. Administrators get the admin message when they
				// are the user named Administrator or no user of that name exists; everyone else
				// gets the general message.
				if(user.Type == (int)UserTypes.Administrator)
				{
					if((user.Name == "Administrator") || (User.IsUserDefined("Administrator", out administratorUser) == false))
					{
						MessageBox.Show(owner, Strings.InvalidOnetimePassword3TimesAdmin, Strings.TwoFactorAuthentification, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else
					{
						MessageBox.Show(owner, Strings.InvalidOnetimePassword3Times, Strings.TwoFactorAuthentification, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				else
				{
					MessageBox.Show(owner, Strings.InvalidOnetimePassword3Times, Strings.TwoFactorAuthentification, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				return false;
			}
			return true;
		}

		private string UserName
		{
			get;
			set;
		}

		private string Secret
		{
			get;
			set;
		}

		/// <summary>
		/// Sets the icon and all captions from Strings inside a layout suspension, so the changes
		/// are laid out once.
		/// </summary>
		private void DlgLoginOTPW_Load(object sender, EventArgs e)
		{
			this.Icon = UserContext.Instance.ProgramIcon;
			this.SuspendLayout();
			try
			{ 
				this.Text 		= string.Format("{0} - {1}", ProductInformation.GetProductTitle(), Strings.TwoFactorAuthentification);
				this.label1.Text = Strings.TwoFactorAuthentification + ":";
				this.label4.Text = Strings.PleaseEnterAuthenticatorCode;
				this.labelAuthenticationCode.Text = Strings.AuthentifiationCode;
				this.btnOK.Text = Strings.Ok;
				this.btnCancel.Text = Strings.Cancel;
				this.btnReset.Text = Strings.RequestInitializationCodeByEmail;
			}
			finally
			{
				this.ResumeLayout();
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			int value = 0;

			// Retry is preset so every failing path (empty text, text int.TryParse rejects, or a
			// wrong code) closes with Retry; only a verified code changes it to OK.
			this.DialogResult = System.Windows.Forms.DialogResult.Retry;
 
			if (!string.IsNullOrEmpty(this.textBox1.Text))
			{
				// int.TryParse drops leading zeros, so a typed 012345 is verified as the number
				// 12345.
				if (int.TryParse(this.textBox1.Text, out value) == true)
				{
					if (OneTimePasswordAuthenticator.VerifyPassword(this.Secret, value) == true)
					{
						this.DialogResult = System.Windows.Forms.DialogResult.OK;
					}
				}
			}
			
			this.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Three checks must pass before a request is built: the user exists, is an administrator,
		/// and either is named Administrator or no administrator with that name exists.
		/// </summary>
		private void btnReset_Click(object sender, EventArgs e)
		{
			ZalroRix.Shared.DAL.DalUserData.User user = new ZalroRix.Shared.DAL.DalUserData.User();
			ZalroRix.Shared.DAL.DalUserData.User administratorUser = new ZalroRix.Shared.DAL.DalUserData.User();

			if(User.IsUserDefined(this.UserName, out user) == false)
			{
				string message = string.Format(Strings.CanNotFindUserWithName, this.UserName);
				MessageBox.Show(this, message, Strings.RequestInitializationCodeByEmail, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			if(user.Type != (int)UserTypes.Administrator)
			{
				MessageBox.Show(this, Strings.OnlyUserWithAdminPrivilegeCanExecuteOperation, Strings.RequestInitializationCodeByEmail, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			if((this.UserName != "Administrator") && (User.IsUserDefined("Administrator", out administratorUser) == true))
			{
				if(administratorUser.Type == (int)UserTypes.Administrator)
				{
					MessageBox.Show(this, Strings.OnlyUserWithNameAdministratorCanExceuteOperation, Strings.RequestInitializationCodeByEmail, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
			}
			
			// The secret goes into this text and through EncryptResetPassword with symbols
			// excluded; DlgRequestPWReset receives only the encrypted text and the user name.
			string resetText = string.Format("\nAuthenticator {0} {1}", Strings.AuthenticatorSecurityKey, this.Secret);
			PasswordGenerator generator = new PasswordGenerator();
			generator.ExcludeSymbols = true;
			string encryptedText = generator.EncryptResetPassword(resetText);

			using (DlgRequestPWReset dlg = new DlgRequestPWReset(this.UserName, encryptedText, true))
			{
				dlg.ShowDialog();
			}
		}
	}
}
