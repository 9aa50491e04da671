using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroRix.PaymentStudio.Forms
{
	/// <summary>
	/// Tells the user that an integrity check of the program failed. Where the program may go on (in unsecure mode,
	/// or without the certificate check) the user chooses to continue (OK) or to end it (Cancel); a program file
	/// that fails its check ends the program, the dialog only says which file.
	/// </summary>
	public class DlgIntegrityWarning : Form
	{
		public enum IntegrityWarningType
		{
			SignatureInvalid,
			CertificateCheckImpossible,
			CertificateInvalid,
			AssemblySignatureInvalid,
			WrongCertificate
		}

		private PictureBox picIcon;
		private Label lbMessage;
		private TextBox tbDetail;
		private Button btnContinue;
		private Button btnExit;

		public DlgIntegrityWarning(IntegrityWarningType type, string detail)
		{
			InitializeComponent();

			bool canContinue = type == IntegrityWarningType.SignatureInvalid || type == IntegrityWarningType.CertificateCheckImpossible
				|| type == IntegrityWarningType.CertificateInvalid;
			switch (type)
			{
				case IntegrityWarningType.SignatureInvalid:
					lbMessage.Text = Strings.IntegritySignatureInvalid;
					break;
				case IntegrityWarningType.CertificateCheckImpossible:
					lbMessage.Text = Strings.IntegrityCertificateCheckImpossible;
					break;
				case IntegrityWarningType.CertificateInvalid:
					lbMessage.Text = Strings.IntegrityCertificateInvalid;
					break;
				case IntegrityWarningType.AssemblySignatureInvalid:
					lbMessage.Text = Strings.IntegrityAssemblySignatureInvalid;
					break;
				default:
					lbMessage.Text = Strings.IntegrityWrongCertificate;
					break;
			}
			picIcon.Image = (canContinue ? SystemIcons.Warning : SystemIcons.Error).ToBitmap();
			tbDetail.Text = detail;
			if (string.IsNullOrEmpty(detail))
			{
				tbDetail.Visible = false;
				btnContinue.Top -= 30;
				btnExit.Top -= 30;
				ClientSize = new Size(ClientSize.Width, ClientSize.Height - 30);
			}
			btnContinue.Visible = canContinue;
			AcceptButton = canContinue ? btnContinue : btnExit;
		}

		private void btnContinue_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}

		private void btnExit_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void InitializeComponent()
		{
			picIcon = new PictureBox { Location = new Point(12, 12), Size = new Size(32, 32), Name = "picIcon", TabStop = false };
			lbMessage = new Label { Location = new Point(56, 12), Size = new Size(380, 52), Name = "lbMessage" };
			tbDetail = new TextBox { Location = new Point(56, 70), Size = new Size(380, 20), Name = "tbDetail", ReadOnly = true, TabIndex = 2 };
			btnContinue = new Button { Location = new Point(248, 104), Size = new Size(92, 26), Name = "btnContinue", Text = Strings.IntegrityContinue, TabIndex = 0 };
			btnExit = new Button { Location = new Point(346, 104), Size = new Size(92, 26), Name = "btnExit", Text = Strings.IntegrityExit, TabIndex = 1 };
			btnContinue.Click += btnContinue_Click;
			btnExit.Click += btnExit_Click;

			SuspendLayout();
			Controls.AddRange(new Control[] { picIcon, lbMessage, tbDetail, btnContinue, btnExit });
			ClientSize = new Size(450, 142);
			CancelButton = btnExit;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = true;
			StartPosition = FormStartPosition.CenterScreen;
			TopMost = true;
			Text = Strings.IntegrityWarningTitle;
			Name = "DlgIntegrityWarning";
			ResumeLayout(false);
		}
	}
}
