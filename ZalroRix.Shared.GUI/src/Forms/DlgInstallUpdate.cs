using System;
using System.Drawing;
using System.Windows.Forms;
using WelleTro.SELLAZAUpdate.Shared;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.Shared.GUI.Forms
{
    /// <summary>
    /// A downloaded update waits: OK installs it now (the program ends for it), Cancel keeps it
    /// for the next start. The change list can be opened.
    /// </summary>
    public class DlgInstallUpdate : DlgParent
    {
        private readonly UpdateInfos updateInfos;
        private Label lbQuestion;
        private LinkLabel llChanges;
        private GlassButton btnOK;
        private GlassButton btnCancel;

        public DlgInstallUpdate(UpdateInfos updateInfos)
        {
            this.updateInfos = updateInfos;
            InitializeComponent();
            Text = Strings.OnlineUpdateStartInstallTitle;
            lbQuestion.Text = Strings.OnlineUpdateInstallReady + " (" + updateInfos.PrgVersion + ")" + Environment.NewLine + Strings.OnlineUpdateStartInstallQuestion;
            Icon = UserContext.Instance.ProgramIcon;
            if (ActiveForm == null)
            {
                ShowInTaskbar = true;
                ShowIcon = true;
                StartPosition = FormStartPosition.CenterScreen;
            }
        }

        private void llChanges_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (DlgOnlineUpdateChanges dlg = new DlgOnlineUpdateChanges(updateInfos, true, false))
            {
                dlg.ShowDialog(this);
            }
        }

        private void InitializeComponent()
        {
            lbQuestion = new Label { Location = new Point(12, 12), Size = new Size(330, 60), Name = "lbQuestion" };
            llChanges = new LinkLabel { Location = new Point(12, 76), Size = new Size(330, 20), Name = "llChanges", Text = Strings.OnlineUpdateChangeListName };
            llChanges.LinkClicked += llChanges_LinkClicked;
            btnOK = new GlassButton { Location = new Point(184, 118), Size = new Size(75, 23), Name = "btnOK", Text = Strings.Ok, DialogResult = DialogResult.OK };
            btnCancel = new GlassButton { Location = new Point(265, 118), Size = new Size(75, 23), Name = "btnCancel", Text = Strings.Cancel, DialogResult = DialogResult.Cancel };
            SuspendLayout();
            customPanel.Location = new Point(0, 0);
            customPanel.Size = new Size(354, 106);
            customPanel.Controls.AddRange(new Control[] { lbQuestion, llChanges });
            ClientSize = new Size(354, 152);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            StartPosition = FormStartPosition.CenterParent;
            Name = "DlgInstallUpdate";
            ResumeLayout(false);
        }
    }
}
