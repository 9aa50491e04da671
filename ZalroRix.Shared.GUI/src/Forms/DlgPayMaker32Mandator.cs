using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.Shared.GUI.Forms
{
    /// <summary>
    /// During the PayMaker32 migration: asks whether a mandator is taken over (OK) or skipped.
    /// Unchecking AskAgain takes over all the remaining ones without asking.
    /// </summary>
    public class DlgPayMaker32Mandator : DlgParent
    {
        private Label lbQuestion;
        private CheckBox cbAskAgain;
        private GlassButton btnOK;
        private GlassButton btnCancel;

        public DlgPayMaker32Mandator(string mandatorName)
        {
            InitializeComponent();
            Text = Strings.String171;
            lbQuestion.Text = string.Format("Soll der Mandant \"{0}\" übernommen werden?", mandatorName);
        }

        public bool AskAgain
        {
            get { return cbAskAgain.Checked; }
        }

        private void InitializeComponent()
        {
            lbQuestion = new Label { Location = new Point(12, 12), Size = new Size(330, 44), Name = "lbQuestion" };
            cbAskAgain = new CheckBox { Location = new Point(12, 60), Size = new Size(330, 22), Name = "cbAskAgain", Checked = true,
                Text = "Bei jedem Mandanten fragen" };
            btnOK = new GlassButton { Location = new Point(184, 106), Size = new Size(75, 23), Name = "btnOK", Text = Strings.Ok, DialogResult = DialogResult.OK };
            btnCancel = new GlassButton { Location = new Point(265, 106), Size = new Size(75, 23), Name = "btnCancel", Text = Strings.Cancel, DialogResult = DialogResult.Cancel };
            SuspendLayout();
            customPanel.Location = new Point(0, 0);
            customPanel.Size = new Size(354, 94);
            customPanel.Controls.AddRange(new Control[] { lbQuestion, cbAskAgain });
            ClientSize = new Size(354, 140);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            StartPosition = FormStartPosition.CenterParent;
            Name = "DlgPayMaker32Mandator";
            ResumeLayout(false);
        }
    }
}
