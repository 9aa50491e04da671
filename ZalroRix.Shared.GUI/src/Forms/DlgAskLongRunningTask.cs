using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.Shared.GUI.Forms
{
    /// <summary>
    /// Asks before a task that may run long (export, import, migration); OK starts it.
    /// </summary>
    public class DlgAskLongRunningTask : DlgParent
    {
        private Label lbQuestion;
        private GlassButton btnOK;
        private GlassButton btnCancel;

        /// <param name="standalone">No window owns the dialog: it gets its own taskbar entry and is centred on the screen.</param>
        public DlgAskLongRunningTask(bool standalone)
        {
            InitializeComponent();
            Text = UserContext.Instance.ProductTitle;
            if (standalone)
            {
                ShowInTaskbar = true;
                ShowIcon = true;
                StartPosition = FormStartPosition.CenterScreen;
                Icon = UserContext.Instance.ProgramIcon;
            }
        }

        private void InitializeComponent()
        {
            lbQuestion = new Label { Location = new Point(12, 12), Size = new Size(330, 60), Name = "lbQuestion",
                Text = "Dieser Vorgang kann längere Zeit dauern. Möchten Sie fortfahren?" };
            btnOK = new GlassButton { Location = new Point(184, 96), Size = new Size(75, 23), Name = "btnOK", Text = Strings.Ok, DialogResult = DialogResult.OK };
            btnCancel = new GlassButton { Location = new Point(265, 96), Size = new Size(75, 23), Name = "btnCancel", Text = Strings.Cancel, DialogResult = DialogResult.Cancel };
            SuspendLayout();
            customPanel.Location = new Point(0, 0);
            customPanel.Size = new Size(354, 84);
            customPanel.Controls.Add(lbQuestion);
            ClientSize = new Size(354, 130);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            StartPosition = FormStartPosition.CenterParent;
            Name = "DlgAskLongRunningTask";
            ResumeLayout(false);
        }
    }
}
