/*
 * Lets the user choose whether documents are kept only in the database or also in a folder on
 * disk. The choice is reported through two read-only properties after the dialog closes. Loading
 * checks the database-only option, and the shared CheckedChanged handler enables the folder
 * controls only while the other option is checked. The OK handler sets DialogResult only after a
 * valid choice; otherwise it shows an error and the dialog stays open.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentComponents.PCEDocCenter.Forms
{
    public class DlgEDocStorageFolder : DlgParent
    {
        #region Public properties

        /// <summary>
        /// True until an OK with a confirmed folder sets it to false.
        /// </summary>
        public bool SaveOnlyInDB
        {
            get { return saveOnlyInDB; }
        }

        /// <summary>
        /// After a successful folder choice, this holds the full path from DirectoryInfo rather
        /// than the typed text.
        /// </summary>
        public string StorageFolder
        {
            get { return storageFolder; }
        }

        #endregion Public properties

        #region Variables

        private bool saveOnlyInDB = true;
        private string storageFolder = string.Empty;

        private IContainer components;

        private Button btnCancel;
        private Button btnOK;
        private FolderBrowserDialog folderBrowserDialog1;
        private GroupBox groupBox1;
        private Button buttonFolderSelect;
        private TextBox textBoxAblageOrdner;
        private Label label1;
        private RadioButton rbDBandHD;
        private RadioButton rbDB;
        private Label label2;
        private Panel panel1;

        #endregion Variables

        #region Constructor

        /// <summary>
        /// With forceSelection, the Cancel button is hidden and the control box removed, so OK is
        /// the button left for closing.
        /// </summary>
        public DlgEDocStorageFolder(bool forceSelection) : base()
        {
            this.InitializeComponent();

            if (forceSelection)
            {
                btnCancel.Visible = false;
                btnOK.Dock = DockStyle.Right;
                this.ControlBox = false;
            }
        }

        #endregion Constructor

        #region Private methods

        private void EnableFields(bool enable)
        {
            this.label1.Enabled = enable;
            this.textBoxAblageOrdner.Enabled = enable;
            this.buttonFolderSelect.Enabled = enable;
        }

        #endregion Private methods

        #region Eventhandlers

        private void DlgEDocStorageFolder_Load(object sender, EventArgs e)
        {
            // Checking rbDB raises CheckedChanged, which disables the folder fields, so the dialog
            // opens in database-only mode.
            this.rbDB.Checked = true;
            this.btnOK.Dock = DockStyle.Right;
        }

        private void buttonFolderSelect_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                this.textBoxAblageOrdner.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        /// <summary>
        /// Both radio buttons share this handler. It reads the current state rather than the
        /// sender, so the uncheck and check events give the same result.
        /// </summary>
        private void CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbDB.Checked)
            {
                EnableFields(false);
            }
            else if (this.rbDBandHD.Checked)
            {
                EnableFields(true);
            }
        }

        /// <summary>
        /// btnOK has no DialogResult of its own, so the dialog closes only on the branches that
        /// assign one.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this.rbDB.Checked)
            {
                this.saveOnlyInDB = true;
                this.DialogResult = DialogResult.OK;
            }
            else if (this.rbDBandHD.Checked)
            {
                // Trim is used only for the emptiness test. Input made only of spaces gets the
                // same message as a folder that does not exist.
                if (!string.IsNullOrEmpty(this.textBoxAblageOrdner.Text.Trim()))
                {
                    // Assigned before the check, so after a failed check StorageFolder returns the
                    // rejected text while SaveOnlyInDB keeps its previous value.
                    this.storageFolder = this.textBoxAblageOrdner.Text;
                    DirectoryInfo dirInfo;
                    if (DirectoryHelper.ExistsStorageFolder(storageFolder, out dirInfo))
                    {
                        this.saveOnlyInDB = false;
                        // Replaces the typed text with DirectoryInfo.FullName, the absolute form
                        // of the path.
                        this.storageFolder = dirInfo.FullName;
                        this.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        MessageBox.Show(this, Strings.StorageFolderNotExist, Strings.Error,
                               MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    MessageBox.Show(this, Strings.StorageFolderNotExist, Strings.Error,
                              MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        #endregion Eventhandlers

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(DlgEDocStorageFolder));

            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonFolderSelect = new System.Windows.Forms.Button();
            this.textBoxAblageOrdner = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.rbDBandHD = new System.Windows.Forms.RadioButton();
            this.rbDB = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.customPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();

            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.Control;
            this.customPanel.Controls.Add(this.label2);
            
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);

            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.buttonFolderSelect);
            this.groupBox1.Controls.Add(this.textBoxAblageOrdner);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.rbDBandHD);
            this.groupBox1.Controls.Add(this.rbDB);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;

            resources.ApplyResources(this.buttonFolderSelect, "buttonFolderSelect");
            this.buttonFolderSelect.Name = "buttonFolderSelect";
            this.buttonFolderSelect.UseVisualStyleBackColor = true;
            this.buttonFolderSelect.Click += new System.EventHandler(this.buttonFolderSelect_Click);
            resources.ApplyResources(this.textBoxAblageOrdner, "textBoxAblageOrdner");
            this.textBoxAblageOrdner.Name = "textBoxAblageOrdner";
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            resources.ApplyResources(this.rbDBandHD, "rbDBandHD");
            this.rbDBandHD.Name = "rbDBandHD";
            this.rbDBandHD.TabStop = true;
            this.rbDBandHD.UseVisualStyleBackColor = true;
            this.rbDBandHD.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            resources.ApplyResources(this.rbDB, "rbDB");
            this.rbDB.Name = "rbDB";
            this.rbDB.TabStop = true;
            this.rbDB.UseVisualStyleBackColor = true;
            this.rbDB.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";

            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";

            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox1);
            this.Name = "DlgEDocStorageFolder";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.DlgEDocStorageFolder_Load);
            
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
