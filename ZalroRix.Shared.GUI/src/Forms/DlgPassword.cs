using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.Shared.GUI.Forms
{
    /// <summary>
    /// Asks for a password: a new user password (entered twice, the current one first when there
    /// is one), the password an exported mandator file gets, or the one an imported mandator file
    /// was exported with.
    /// </summary>
    public class DlgPassword : DlgParent
    {
        public enum PasswordType
        {
            User,
            MandatorExport,
            MandatorImport
        }

        private const string WrongPasswordText = "Das Passwort ist falsch.";

        private readonly string currentPassword;
        private readonly bool checkPasswordPolicy;
        private readonly PasswordType passwordType;
        private readonly bool showCancelWarning;

        private Label lbIntro;
        private Label lbOldPassword;
        private TextBox tbOldPassword;
        private Label lbNewPassword;
        private TextBox tbNewPassword;
        private Label lbConfirmation;
        private TextBox tbConfirmation;
        private GlassButton btnOK;
        private GlassButton btnCancel;

        public DlgPassword(string password, bool checkPasswordPolicy, PasswordType passwordType, string name, bool showCancelWarning)
            : this(password, checkPasswordPolicy, passwordType, name, showCancelWarning, false)
        {
        }

        public DlgPassword(string password, bool checkPasswordPolicy, PasswordType passwordType, string name, bool showCancelWarning, bool isForcedByPasswordPolicy)
        {
            this.currentPassword = password ?? string.Empty;
            this.checkPasswordPolicy = checkPasswordPolicy;
            this.passwordType = passwordType;
            this.showCancelWarning = showCancelWarning;
            InitializeComponent();

            switch (passwordType)
            {
                case PasswordType.MandatorExport:
                    Text = Strings.PasswordMandatorExportTitle;
                    lbIntro.Text = string.Format(Strings.PasswordMandatorExportLbIntro, name);
                    lbNewPassword.Text = Strings.PasswordMandatorExportPassword;
                    lbConfirmation.Text = Strings.PasswordMandatorExportPasswordConfirmation;
                    break;
                case PasswordType.MandatorImport:
                    Text = Strings.PasswordMandatorImportTitle;
                    lbIntro.Text = string.Format(Strings.PasswordMandatorImportLbIntro, name);
                    lbNewPassword.Text = Strings.PasswordMandatorExportPassword;
                    lbConfirmation.Visible = tbConfirmation.Visible = false;
                    break;
                default:
                    Text = name;
                    lbIntro.Text = isForcedByPasswordPolicy ? Strings.PasswordChangeForcedByPolicy : string.Empty;
                    break;
            }
            // The current password is asked for only when a user changes an existing one.
            lbOldPassword.Visible = tbOldPassword.Visible = passwordType == PasswordType.User && currentPassword.Length > 0;
        }

        /// <summary>The password entered; empty until the dialog was confirmed.</summary>
        public string NewPassword { get; private set; } = string.Empty;

        private void btnOK_Click(object sender, EventArgs e)
        {
            ClearErrors();
            if (tbOldPassword.Visible && tbOldPassword.Text != currentPassword)
            {
                SetError(WrongPasswordText, tbOldPassword);
            }
            else if (passwordType == PasswordType.MandatorImport)
            {
                if (currentPassword.Length > 0 && tbNewPassword.Text != currentPassword)
                    SetError(WrongPasswordText, tbNewPassword);
            }
            else if (tbNewPassword.Text != tbConfirmation.Text)
            {
                SetError("Die Passwörter stimmen nicht überein.", tbConfirmation);
            }
            else if (checkPasswordPolicy && !PasswordPolicy.MeetsPasswordPolicy(tbNewPassword.Text))
            {
                SetError(Strings.PasswordDoesntMeetRequirement, tbNewPassword);
            }

            // The buttons close the dialog only here, once the entries are checked (Mono closes a dialog whose button
            // has a DialogResult before the button's Click runs, so a refused entry could not keep it open).
            if (!FormIsValid)
                return;
            NewPassword = tbNewPassword.Text;
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (showCancelWarning &&
                MessageBox.Show(this, Strings.CancelConfirmation, Strings.CancelConfirmationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;
            DialogResult = DialogResult.Cancel;
        }

        private void InitializeComponent()
        {
            lbIntro = new Label { Location = new Point(12, 12), Size = new Size(330, 44), Name = "lbIntro" };
            lbOldPassword = new Label { Location = new Point(12, 64), Size = new Size(130, 20), Name = "lbOldPassword", Text = "Bisheriges Passwort:" };
            tbOldPassword = new TextBox { Location = new Point(150, 62), Size = new Size(190, 20), Name = "tbOldPassword", UseSystemPasswordChar = true };
            lbNewPassword = new Label { Location = new Point(12, 92), Size = new Size(130, 20), Name = "lbNewPassword", Text = Strings.PasswordMandatorExportPassword };
            tbNewPassword = new TextBox { Location = new Point(150, 90), Size = new Size(190, 20), Name = "tbNewPassword", UseSystemPasswordChar = true };
            lbConfirmation = new Label { Location = new Point(12, 120), Size = new Size(130, 20), Name = "lbConfirmation", Text = Strings.PasswordMandatorExportPasswordConfirmation };
            tbConfirmation = new TextBox { Location = new Point(150, 118), Size = new Size(190, 20), Name = "tbConfirmation", UseSystemPasswordChar = true };
            btnOK = new GlassButton { Location = new Point(184, 168), Size = new Size(75, 23), Name = "btnOK", Text = Strings.Ok };
            btnCancel = new GlassButton { Location = new Point(265, 168), Size = new Size(75, 23), Name = "btnCancel", Text = Strings.Cancel };
            btnOK.Click += btnOK_Click;
            btnCancel.Click += btnCancel_Click;

            customPanel.SuspendLayout();
            SuspendLayout();
            customPanel.Location = new Point(0, 0);
            customPanel.Size = new Size(354, 156);
            customPanel.Controls.AddRange(new Control[] { lbIntro, lbOldPassword, tbOldPassword, lbNewPassword, tbNewPassword, lbConfirmation, tbConfirmation });
            ClientSize = new Size(354, 202);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            StartPosition = FormStartPosition.CenterParent;
            Name = "DlgPassword";
            customPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
