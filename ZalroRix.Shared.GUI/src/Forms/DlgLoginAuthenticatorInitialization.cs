/*
 * Runs the first-time setup of an authenticator: it shows a QR code and the secret so the user can
 * register them, then asks for a generated code to confirm that setup worked. The constructor
 * stores the user name, the secret and two switches. The load handler builds either the full QR
 * layout or, without a QR code, a shorter layout with those controls removed. btnOK_Click verifies
 * the code, can record it through User.SetInitialOnetimePassword, and reports OK or Retry through
 * DialogResult, with the code in InitialOTPW.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.QRCoder;
using SELLAZA.CoreLib;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Forms
{
	public partial class DlgLoginAuthenticatorInitialization : DlgParent
	{
		/// <summary>
		/// updateDatabase decides whether a verified code is also stored for the user; showQRCode
		/// picks the layout built at load.
		/// </summary>
		public DlgLoginAuthenticatorInitialization(string userName, string secret, bool showQRCode, bool updateDatabase, bool showInTaskbar = false)
		{
			InitializeComponent();
			//
			// We want to handle the enter key pressed event in this dialog.
			// This must be done on this level.
			//
			this.textBoxAuthentificationcode.KeyPress += new KeyPressEventHandler(this.TextBox1_KeyPress);

			UserName = userName;
			Secret = secret;
			ShowInTaskbar = showInTaskbar;
			InitialOTPW = string.Empty;

			UpdateDatabase = updateDatabase;
			ShowQRCode = showQRCode;
		}

		/// <summary>
		/// Enter with a non-blank code acts like the OK button.
		/// </summary>
		private void TextBox1_KeyPress(object sender, KeyPressEventArgs e)
		{
			if ((e.KeyChar == (char)13) && (string.IsNullOrWhiteSpace(this.textBoxAuthentificationcode.Text) == false))
			{
				this.btnOK_Click(sender, null);
			}
		}

		private bool ShowQRCode
		{
			get;
			set;
		}

		private string Secret
		{
			get;
			set;
		}

		private string UserName
		{
			get;
			set;
		}

		private bool UpdateDatabase
		{
			get;
			set;
		}

		/// <summary>
		/// succesfully initalized 6 digit code after return OK.
		/// </summary>
		public string InitialOTPW
		{
			get;
			private set;
		}

		public string InvalidOnetimePasswordMessage
		{
			get
			{
				return Strings.InvalidOnetimePassword;
			}
		}

		private void DlgLoginInitializeOTPW_Load(object sender, EventArgs e)
		{
			this.Icon = UserContext.Instance.ProgramIcon;
			this.SuspendLayout();
			try
			{
				if (this.ShowQRCode)
				{
					string title = ProductInformation.GetProductTitle();
					this.Text = string.Format("{0} - {1}", title, Strings.InitializeAuthenticator);
					this.label1.Text = Strings.InitializeAuthenticator + ":";
					this.label4.Text = Strings.InitializeAuthenticatorDetails;

					// The QR bitmap is built from the product title, the secret and the user name
					// at 200 by 200 pixels.
					this.pictureBoxQRCode.Image = QRCodeGenerator.GetAuthenticatorQRCodeBitmap(title, this.Secret, this.UserName, 200, 200);

					this.labelSecretValue.Text = this.Secret;
					this.labelSecretLabel.Text = Strings.AuthenticatorSecurityKey;
				}
				else
				{
					this.Text = string.Format("{0} - {1}", ProductInformation.GetProductTitle(), Strings.FinalizeTwoFactorAuthorization);
					this.label1.Text = Strings.FinalizeTwoFactorAuthorization + ":";
					this.label4.Text = Strings.FinalizeGoogleAutheticatorWithoutQRCode;

					// Without a QR code, the QR picture and secret labels are disposed, the form
					// and panel shrink by 260 pixels, and the code controls and buttons move up by
					// the same amount. Moving the form down by half of that (130) keeps its
					// vertical centre: a form at Y 100 with height 600 ends at Y 230 with height
					// 340, and its centre stays at 400.
					int diff = 260;

					this.pictureBoxQRCode.Dispose();
					this.labelSecretValue.Dispose();
					this.labelSecretLabel.Dispose();

					this.Height -= diff;
					this.customPanel.Height -= diff;

					this.labelAuthenticationCode.Location = new Point(this.labelAuthenticationCode.Location.X, this.labelAuthenticationCode.Location.Y - diff);
					this.textBoxAuthentificationcode.Location = new Point(this.textBoxAuthentificationcode.Location.X, this.textBoxAuthentificationcode.Location.Y - diff);
					this.btnOK.Location = new Point(this.btnOK.Location.X, this.btnOK.Location.Y - diff);
					this.btnCancel.Location = new Point(this.btnCancel.Location.X, this.btnCancel.Location.Y - diff);

					this.Location = new Point(this.Location.X, this.Location.Y + (diff / 2));
					
				}

				//
				// Translation
				//
				this.labelAuthenticationCode.Text = Strings.AuthentifiationCode;
				this.btnOK.Text = Strings.Ok;
				this.btnCancel.Text = Strings.Cancel;
			}
			finally
			{
				this.ResumeLayout();
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			int value = 0;

			// InitialOTPW is cleared and Retry is preset so any failing path closes with Retry.
			// The text is stored once it parses as an integer, before verification, so it is the
			// accepted code only when the result is OK.
			this.InitialOTPW = string.Empty;
			this.DialogResult = System.Windows.Forms.DialogResult.Retry;

			if (!string.IsNullOrEmpty(this.textBoxAuthentificationcode.Text))
			{
				if (int.TryParse(this.textBoxAuthentificationcode.Text, out value) == true)
				{
					this.InitialOTPW = this.textBoxAuthentificationcode.Text;

					if (OneTimePasswordAuthenticator.VerifyPassword(this.Secret, value) == true)
					{
						// With UpdateDatabase false, the verified code alone gives OK; otherwise
						// SetInitialOnetimePassword must also return true, and a false return
						// leaves Retry.
						if ((this.UpdateDatabase == false) ||(User.SetInitialOnetimePassword(this.UserName, this.InitialOTPW) == true))
						{
							this.DialogResult = System.Windows.Forms.DialogResult.OK;
						}
					}
				}
			}
			
			this.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Cancel clears InitialOTPW so no code is reported.
			this.InitialOTPW = string.Empty;
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}
	}
}
