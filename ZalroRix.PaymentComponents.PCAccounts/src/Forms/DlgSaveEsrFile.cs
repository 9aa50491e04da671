using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentComponents.PCAccounts.Forms
{
    /// <summary>
    /// Where and how ISR files are saved as V11: the folder, one file or one per participant
    /// number or per part of the reference number, the file name ('*' stands for the file number,
    /// the participant number or the reference part), overwriting, and saving after each download.
    /// The choices are kept in the profile section ESRSaveFile, where the static getters read them.
    /// </summary>
    public class DlgSaveEsrFile : DlgParent
    {
        private const string Section = "ESRSaveFile";
        private const string DefaultMask = "ESR*.v11";

        private Label lbPath;
        private TextBox tbPath;
        private GlassButton btnBrowse;
        private GroupBox gbSplit;
        private RadioButton rbSplit0;
        private RadioButton rbSplit1;
        private RadioButton rbSplit2;
        private Label lbFrom;
        private NumericUpDown nudStart;
        private Label lbTo;
        private NumericUpDown nudEnd;
        private Label lbMask;
        private TextBox tbMask;
        private CheckBox cbOverwrite;
        private CheckBox cbAutoSave;
        private GlassButton btnOK;
        private GlassButton btnCancel;
        private readonly string[] masks = new string[3];

        public DlgSaveEsrFile(string savePath)
        {
            InitializeComponent();
            tbPath.Text = string.IsNullOrEmpty(savePath) ? GetSavePath() : savePath;
            for (int i = 0; i < masks.Length; i++)
                masks[i] = GetMask(i);
            int split = GetSplitFile();
            shownSplit = split == 1 || split == 2 ? split : 0;
            tbMask.Text = masks[shownSplit];
            rbSplit0.Checked = shownSplit == 0;
            rbSplit1.Checked = shownSplit == 1;
            rbSplit2.Checked = shownSplit == 2;
            nudStart.Value = Math.Max(nudStart.Minimum, Math.Min(nudStart.Maximum, GetSplitStart()));
            nudEnd.Value = Math.Max(nudEnd.Minimum, Math.Min(nudEnd.Maximum, GetSplitEnd()));
            cbOverwrite.Checked = GetOverwriteFile();
            cbAutoSave.Checked = GetAutoSave();
            EnableRange();
        }

        public static bool GetAutoSave() { return Settings.GetProfileBool(Section, "AutoSave", false); }
        public static int GetSplitFile() { return Settings.GetProfileInt(Section, "SplitFile", 0); }
        public static int GetSplitStart() { return Settings.GetProfileInt(Section, "SplitStart", 1); }
        public static int GetSplitEnd() { return Settings.GetProfileInt(Section, "SplitEnd", 6); }
        public static bool GetOverwriteFile() { return Settings.GetProfileBool(Section, "OverwriteFile", false); }
        public static string GetSavePath() { return Settings.GetProfileString(Section, "Path", UserContext.Instance.ExportPath); }
        public static string GetMask(int splitFile) { return Settings.GetProfileString(Section, "Mask" + splitFile, DefaultMask); }

        private int SelectedSplit
        {
            get { return rbSplit1.Checked ? 1 : rbSplit2.Checked ? 2 : 0; }
        }

        private void EnableRange()
        {
            nudStart.Enabled = nudEnd.Enabled = rbSplit2.Checked;
        }

        private int shownSplit;

        private void Split_CheckedChanged(object sender, EventArgs e)
        {
            if (!((RadioButton)sender).Checked)
                return;
            masks[shownSplit] = tbMask.Text;
            shownSplit = SelectedSplit;
            tbMask.Text = masks[shownSplit];
            EnableRange();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = tbPath.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    tbPath.Text = dialog.SelectedPath;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            ClearErrors();
            if (!Directory.Exists(tbPath.Text))
                SetError("Der Ordner existiert nicht.", tbPath);
            if (tbMask.Text.Trim().Length == 0 || (SelectedSplit > 0 && tbMask.Text.IndexOf('*') < 0))
                SetError("Der Dateiname braucht ein '*' für die Nummer, nach der aufgeteilt wird.", tbMask);
            if (rbSplit2.Checked && nudStart.Value > nudEnd.Value)
                SetError("Die erste Stelle liegt nach der letzten.", nudEnd);
            if (!FormIsValid)
                return;

            masks[SelectedSplit] = tbMask.Text.Trim();
            Settings.WriteProfileString(Section, "Path", tbPath.Text);
            Settings.WriteProfileInt(Section, "SplitFile", SelectedSplit);
            Settings.WriteProfileInt(Section, "SplitStart", (int)nudStart.Value);
            Settings.WriteProfileInt(Section, "SplitEnd", (int)nudEnd.Value);
            Settings.WriteProfileString(Section, "Mask" + SelectedSplit, masks[SelectedSplit]);
            Settings.WriteProfileBool(Section, "OverwriteFile", cbOverwrite.Checked);
            Settings.WriteProfileBool(Section, "AutoSave", cbAutoSave.Checked);
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            lbPath = new Label { Location = new Point(12, 15), AutoSize = true, Name = "lbPath", Text = "Speichern in:" };
            tbPath = new TextBox { Location = new Point(100, 12), Size = new Size(280, 20), Name = "tbPath", TabIndex = 0 };
            btnBrowse = new GlassButton { Location = new Point(386, 10), Size = new Size(30, 23), Name = "btnBrowse", Text = "...", TabIndex = 1 };
            btnBrowse.Click += btnBrowse_Click;
            gbSplit = new GroupBox { Location = new Point(12, 42), Size = new Size(404, 118), Name = "gbSplit", Text = "Aufteilen", TabIndex = 2 };
            rbSplit0 = new RadioButton { Location = new Point(12, 20), Size = new Size(380, 20), Name = "rbSplit0", Text = "Eine Datei pro Download", TabIndex = 0 };
            rbSplit1 = new RadioButton { Location = new Point(12, 42), Size = new Size(380, 20), Name = "rbSplit1", Text = "Eine Datei pro ESR-Teilnehmernummer", TabIndex = 1 };
            rbSplit2 = new RadioButton { Location = new Point(12, 64), Size = new Size(380, 20), Name = "rbSplit2", Text = "Eine Datei pro Teil der Referenznummer", TabIndex = 2 };
            lbFrom = new Label { Location = new Point(30, 91), AutoSize = true, Name = "lbFrom", Text = "Stellen von" };
            nudStart = new NumericUpDown { Location = new Point(100, 88), Size = new Size(50, 20), Name = "nudStart", Minimum = 1, Maximum = 27, Value = 1, TabIndex = 3 };
            lbTo = new Label { Location = new Point(160, 91), AutoSize = true, Name = "lbTo", Text = "bis" };
            nudEnd = new NumericUpDown { Location = new Point(190, 88), Size = new Size(50, 20), Name = "nudEnd", Minimum = 1, Maximum = 27, Value = 6, TabIndex = 4 };
            gbSplit.Controls.AddRange(new Control[] { rbSplit0, rbSplit1, rbSplit2, lbFrom, nudStart, lbTo, nudEnd });
            rbSplit0.CheckedChanged += Split_CheckedChanged;
            rbSplit1.CheckedChanged += Split_CheckedChanged;
            rbSplit2.CheckedChanged += Split_CheckedChanged;
            lbMask = new Label { Location = new Point(12, 173), AutoSize = true, Name = "lbMask", Text = "Dateiname:" };
            tbMask = new TextBox { Location = new Point(100, 170), Size = new Size(316, 20), Name = "tbMask", TabIndex = 3 };
            cbOverwrite = new CheckBox { Location = new Point(12, 198), Size = new Size(404, 20), Name = "cbOverwrite", Text = "Vorhandene Dateien überschreiben", TabIndex = 4 };
            cbAutoSave = new CheckBox { Location = new Point(12, 220), Size = new Size(404, 20), Name = "cbAutoSave", Text = "Nach jedem Download automatisch speichern", TabIndex = 5 };
            btnOK = new GlassButton { Location = new Point(260, 264), Size = new Size(75, 23), Name = "btnOK", Text = "OK", TabIndex = 6 };
            btnOK.Click += btnOK_Click;
            btnCancel = new GlassButton { Location = new Point(341, 264), Size = new Size(75, 23), Name = "btnCancel", Text = "Abbrechen", DialogResult = DialogResult.Cancel, TabIndex = 7 };
            customPanel.SuspendLayout();
            SuspendLayout();
            customPanel.Location = new Point(0, 0);
            customPanel.Size = new Size(428, 252);
            customPanel.Controls.AddRange(new Control[] { lbPath, tbPath, btnBrowse, gbSplit, lbMask, tbMask, cbOverwrite, cbAutoSave });
            ClientSize = new Size(428, 298);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "ESR-Daten speichern";
            Name = "DlgSaveEsrFile";
            customPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
