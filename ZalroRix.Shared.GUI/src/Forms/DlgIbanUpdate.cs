using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.Shared.GUI.Forms
{
    /// <summary>
    /// The IBAN conversion library expires or has expired: shows the message and offers the online
    /// update (OK). "Do not show again" is kept per library version, so a dismissed version stays
    /// quiet while a newer warning is shown again.
    /// </summary>
    public class DlgIbanUpdate : DlgParent
    {
        private const string ProfileSection = "DlgIbanUpdate";

        private readonly string version;
        private Label lbMessage;
        private CheckBox cbDontShowAgain;
        private GlassButton btnOK;
        private GlassButton btnCancel;

        public DlgIbanUpdate(string message, string version)
        {
            this.version = version ?? string.Empty;
            InitializeComponent();
            Text = UserContext.Instance.ProductTitle;
            lbMessage.Text = message;
            if (!UserContext.Instance.OnlineUpdateEnabled)
            {
                lbMessage.Text += Environment.NewLine + Environment.NewLine + Strings.DlgIbanUpdateOnlineUpdateDisabled;
                btnOK.Visible = false;
            }
        }

        /// <summary>False when the user chose not to see the warning for this version again.</summary>
        public bool DialogWanted()
        {
            return !GlobalSettings.GetProfileBoolean(ProfileSection, version, false);
        }

        private void DlgIbanUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (cbDontShowAgain.Checked)
                GlobalSettings.WriteProfileBool(ProfileSection, version, true);
        }

        private void InitializeComponent()
        {
            lbMessage = new Label { Location = new Point(12, 12), Size = new Size(400, 110), Name = "lbMessage" };
            cbDontShowAgain = new CheckBox { Location = new Point(12, 128), Size = new Size(400, 22), Name = "cbDontShowAgain",
                Text = "Diese Meldung nicht mehr anzeigen" };
            btnOK = new GlassButton { Location = new Point(254, 174), Size = new Size(75, 23), Name = "btnOK", Text = Strings.ONLINE_UPDATE, DialogResult = DialogResult.OK };
            btnCancel = new GlassButton { Location = new Point(335, 174), Size = new Size(75, 23), Name = "btnCancel", Text = Strings.Cancel, DialogResult = DialogResult.Cancel };
            SuspendLayout();
            customPanel.Location = new Point(0, 0);
            customPanel.Size = new Size(424, 162);
            customPanel.Controls.AddRange(new Control[] { lbMessage, cbDontShowAgain });
            ClientSize = new Size(424, 208);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            StartPosition = FormStartPosition.CenterParent;
            Name = "DlgIbanUpdate";
            FormClosed += DlgIbanUpdate_FormClosed;
            ResumeLayout(false);
        }
    }
}
