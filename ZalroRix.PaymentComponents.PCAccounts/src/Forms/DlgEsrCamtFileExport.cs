using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Sellaza.Welletro.DocumentHandler.DocReaderImpl;
using ZalroRix.PaymentComponents.PCAccounts.Classes;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;
using FileFormat = Sellaza.Welletro.Common.Constants.FileFormat;

namespace ZalroRix.PaymentComponents.PCAccounts.Forms
{
    /// <summary>
    /// Saves the chosen ISR files: the camt files as they were received, here, or as V11 files,
    /// which the caller then writes through DlgSaveEsrFile (OpenEsrV11DialogFlag). The formats a
    /// file allows come from ExportFileChecker.
    /// </summary>
    public class DlgEsrCamtFileExport : DlgParent
    {
        private readonly List<Guid> fileIds;
        private Label lbFormat;
        private RadioButton rbCamt;
        private RadioButton rbV11;
        private Label lbPath;
        private TextBox tbPath;
        private GlassButton btnBrowse;
        private GlassButton btnOK;
        private GlassButton btnCancel;

        public DlgEsrCamtFileExport(List<Guid> fileIds)
        {
            this.fileIds = fileIds;
            InitializeComponent();
            tbPath.Text = DlgSaveEsrFile.GetSavePath();

            PossibleExport possible = new ExportFileChecker(fileIds).DetermineTypeOfFile();
            rbCamt.Enabled = possible != PossibleExport.V11Only;
            rbV11.Enabled = possible != PossibleExport.CamtOnly;
            rbCamt.Checked = rbCamt.Enabled;
            rbV11.Checked = !rbCamt.Enabled;
            EsrFile first = EsrFile.GetEsrFile(KindOfDB.UserData, fileIds[0]);
            rbCamt.Text = ReaderFactory.GetFileType(new MemoryStream(first.FileData), null).Format == FileFormat.Camt053
                ? Strings.IsrExportCamt053 : Strings.IsrExportCamt054;
        }

        /// <summary>The folder the files go to.</summary>
        public string FilePath { get; private set; }

        /// <summary>True when the files are to be saved as V11.</summary>
        public bool OpenEsrV11DialogFlag { get; private set; }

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
            {
                SetError("Der Ordner existiert nicht.", tbPath);
                return;
            }
            FilePath = tbPath.Text;
            OpenEsrV11DialogFlag = rbV11.Checked;
            if (rbCamt.Checked)
            {
                var saved = new List<string>();
                try
                {
                    foreach (Guid fileId in fileIds)
                    {
                        var camtFile = new CamtFileFunction(fileId, FilePath);
                        if (camtFile.SaveFiles(KindOfDB.UserData))
                            saved.Add(camtFile.ResultFile);
                    }
                }
                catch (Exception ex)
                {
                    Utilities.LogException(ex);
                    MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (saved.Count > 0)
                    MessageBox.Show(this, string.Format(Strings.String46, string.Join(Environment.NewLine, saved)), Strings.String47,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            lbFormat = new Label { Location = new Point(12, 12), AutoSize = true, Name = "lbFormat", Text = "Speichern als:" };
            rbCamt = new RadioButton { Location = new Point(24, 34), Size = new Size(370, 20), Name = "rbCamt", TabIndex = 0 };
            rbV11 = new RadioButton { Location = new Point(24, 56), Size = new Size(370, 20), Name = "rbV11", Text = "V11-Datei", TabIndex = 1 };
            lbPath = new Label { Location = new Point(12, 91), AutoSize = true, Name = "lbPath", Text = "Ordner:" };
            tbPath = new TextBox { Location = new Point(70, 88), Size = new Size(288, 20), Name = "tbPath", TabIndex = 2 };
            btnBrowse = new GlassButton { Location = new Point(364, 86), Size = new Size(30, 23), Name = "btnBrowse", Text = "...", TabIndex = 3 };
            btnBrowse.Click += btnBrowse_Click;
            btnOK = new GlassButton { Location = new Point(238, 134), Size = new Size(75, 23), Name = "btnOK", Text = "OK", TabIndex = 4 };
            btnOK.Click += btnOK_Click;
            btnCancel = new GlassButton { Location = new Point(319, 134), Size = new Size(75, 23), Name = "btnCancel", Text = "Abbrechen", DialogResult = DialogResult.Cancel, TabIndex = 5 };
            customPanel.SuspendLayout();
            SuspendLayout();
            customPanel.Location = new Point(0, 0);
            customPanel.Size = new Size(406, 122);
            customPanel.Controls.AddRange(new Control[] { lbFormat, rbCamt, rbV11, lbPath, tbPath, btnBrowse });
            ClientSize = new Size(406, 168);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "ESR-Dateien speichern";
            Name = "DlgEsrCamtFileExport";
            customPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
