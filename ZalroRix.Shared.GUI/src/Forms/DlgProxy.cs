using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.Shared.GUI.Forms
{
    /// <summary>
    /// The proxy asks for authentication: user name and password for the given proxy host.
    /// </summary>
    public class DlgProxy : DlgParent
    {
        private Label lbIntro;
        private Label lbUserName;
        private TextBox tbUserName;
        private Label lbPassword;
        private TextBox tbPassword;
        private GlassButton btnOK;
        private GlassButton btnCancel;

        public DlgProxy(string hostname)
        {
            InitializeComponent();
            Text = "Proxy";
            lbIntro.Text = string.Format("Der Proxy-Server {0} verlangt eine Anmeldung.", hostname);
        }

        public string ProxyUserName
        {
            get { return tbUserName.Text; }
        }

        public string ProxyPassword
        {
            get { return tbPassword.Text; }
        }

        private void InitializeComponent()
        {
            lbIntro = new Label { Location = new Point(12, 12), Size = new Size(330, 32), Name = "lbIntro" };
            lbUserName = new Label { Location = new Point(12, 54), Size = new Size(130, 20), Name = "lbUserName", Text = Strings.User };
            tbUserName = new TextBox { Location = new Point(150, 52), Size = new Size(190, 20), Name = "tbUserName" };
            lbPassword = new Label { Location = new Point(12, 82), Size = new Size(130, 20), Name = "lbPassword", Text = "Passwort:" };
            tbPassword = new TextBox { Location = new Point(150, 80), Size = new Size(190, 20), Name = "tbPassword", UseSystemPasswordChar = true };
            btnOK = new GlassButton { Location = new Point(184, 126), Size = new Size(75, 23), Name = "btnOK", Text = Strings.Ok, DialogResult = DialogResult.OK };
            btnCancel = new GlassButton { Location = new Point(265, 126), Size = new Size(75, 23), Name = "btnCancel", Text = Strings.Cancel, DialogResult = DialogResult.Cancel };
            SuspendLayout();
            customPanel.Location = new Point(0, 0);
            customPanel.Size = new Size(354, 114);
            customPanel.Controls.AddRange(new Control[] { lbIntro, lbUserName, tbUserName, lbPassword, tbPassword });
            ClientSize = new Size(354, 160);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Name = "DlgProxy";
            ResumeLayout(false);
        }
    }
}
