using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.Shared.GUI.Forms
{
    /// <summary>
    /// All concurrent user licences are in use: tells the user how many the licence allows.
    /// The caller refuses the login.
    /// </summary>
    public class DlgLicenseLimit : DlgParent
    {
        private Label lbMessage;
        private LinkLabel llShop;
        private GlassButton btnOK;

        public DlgLicenseLimit(int maxLicenses, bool showInTaskbar)
        {
            InitializeComponent();
            Text = string.Format(Strings.DefaultLockNoFreeLicencesTitle, UserContext.Instance.ProductTitle);
            lbMessage.Text = string.Format("Die Lizenz erlaubt höchstens {0} gleichzeitige Benutzer. Alle Lizenzen sind zurzeit belegt.", maxLicenses);
            Icon = UserContext.Instance.ProgramIcon;
            if (showInTaskbar)
            {
                ShowInTaskbar = true;
                ShowIcon = true;
                StartPosition = FormStartPosition.CenterScreen;
            }
        }

        private void llShop_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            e.Link.Visited = true;
            System.Diagnostics.Process.Start(Strings.SHOP_URL);
        }

        private void InitializeComponent()
        {
            lbMessage = new Label { Location = new Point(12, 12), Size = new Size(330, 50), Name = "lbMessage" };
            llShop = new LinkLabel { Location = new Point(12, 66), Size = new Size(330, 20), Name = "llShop", Text = Strings.SHOP_URL };
            llShop.LinkClicked += llShop_LinkClicked;
            btnOK = new GlassButton { Location = new Point(265, 108), Size = new Size(75, 23), Name = "btnOK", Text = Strings.Ok, DialogResult = DialogResult.OK };
            SuspendLayout();
            customPanel.Location = new Point(0, 0);
            customPanel.Size = new Size(354, 96);
            customPanel.Controls.AddRange(new Control[] { lbMessage, llShop });
            ClientSize = new Size(354, 142);
            Controls.Add(btnOK);
            AcceptButton = btnOK;
            CancelButton = btnOK;
            StartPosition = FormStartPosition.CenterParent;
            Name = "DlgLicenseLimit";
            ResumeLayout(false);
        }
    }
}
