using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.Shared.GUI.Forms
{
    /// <summary>
    /// Before existing data is overwritten: OK goes on, CreateSave says whether a backup of the
    /// current data is made first.
    /// </summary>
    public class DlgSaveBeforeRestore : DlgParent
    {
        private Label lbIntro;
        private CheckBox cbCreateSave;
        private GlassButton btnOK;
        private GlassButton btnCancel;

        public DlgSaveBeforeRestore()
        {
            InitializeComponent();
            Text = Strings.DataSave;
        }

        public bool CreateSave
        {
            get { return cbCreateSave.Checked; }
        }

        private void InitializeComponent()
        {
            lbIntro = new Label { Location = new Point(12, 12), Size = new Size(330, 44), Name = "lbIntro",
                Text = "Die vorhandenen Daten werden überschrieben." };
            cbCreateSave = new CheckBox { Location = new Point(12, 60), Size = new Size(330, 22), Name = "cbCreateSave", Checked = true,
                Text = "Vorher eine Datensicherung der aktuellen Daten erstellen" };
            btnOK = new GlassButton { Location = new Point(184, 106), Size = new Size(75, 23), Name = "btnOK", Text = Strings.Ok, DialogResult = DialogResult.OK };
            btnCancel = new GlassButton { Location = new Point(265, 106), Size = new Size(75, 23), Name = "btnCancel", Text = Strings.Cancel, DialogResult = DialogResult.Cancel };
            SuspendLayout();
            customPanel.Location = new Point(0, 0);
            customPanel.Size = new Size(354, 94);
            customPanel.Controls.AddRange(new Control[] { lbIntro, cbCreateSave });
            ClientSize = new Size(354, 140);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            StartPosition = FormStartPosition.CenterParent;
            Name = "DlgSaveBeforeRestore";
            ResumeLayout(false);
        }
    }
}
