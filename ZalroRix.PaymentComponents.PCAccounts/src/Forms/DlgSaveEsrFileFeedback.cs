/*
 * Shows which files a save produced, one grid row per item pairing its id with its file name, plus
 * a link to the target path. The constructor only stores its arguments. The Load handler then
 * reads them to fill the grid, choose the first column's header and set the link text.
 */
namespace ZalroRix.PaymentComponents.PCAccounts.Forms
{
    using ZalroRix.PaymentComponents.PCAccounts.Classes;
    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.GUI.Controls;
    using ZalroRix.Shared.GUI.Forms;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    public class DlgSaveEsrFileFeedback : DlgParent
    {
        private IContainer components;
        private GlassButton btnOk;
        private int splitFile;
        private DataGridView dataGridView1;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DebitAccountType accountType;
        private string filepath;
        private List<SaveEsrFileItem> files;
        private Label label1;
        private Label label2;
        private LinkLabel linkLabel1;

        public DlgSaveEsrFileFeedback(string filepath, List<SaveEsrFileItem> files, DebitAccountType accountType, int splitFile)
        {
            this.InitializeComponent();
            this.filepath = filepath;
            this.files = files;
            this.accountType = accountType;
            this.splitFile = splitFile;
        }

        private void DlgSaveEsrFileFeedback_Load(object sender, EventArgs e)
        {
            // The grid has no data source, so each row is added empty and filled by index. An
            // empty list leaves only the headers.
            foreach (SaveEsrFileItem item in this.files)
            {
                int index = this.dataGridView1.Rows.Add();
                this.dataGridView1.Rows[index].Cells[0].Value = (this.accountType == DebitAccountType.ESR) ? SELLAZA.CoreLib.ESRFunc.DisplayFormatTN(item.Id) : item.Id;
                this.dataGridView1.Rows[index].Cells[1].Value = item.Filename;
            }
            // A splitFile value of 2 gets its own id-column header whatever the account type; any
            // other value lets the type choose.
            if (this.splitFile == 2)
            {
                this.dataGridView1.Columns[0].HeaderText = Strings.String44;
            }
            else
            {
                this.dataGridView1.Columns[0].HeaderText = (this.accountType == DebitAccountType.ESR) ? Strings.String155 : Strings.String196;
            }
            this.linkLabel1.Text = this.filepath;
        }

        /// <summary>
        /// The link text is the stored path, so a click passes that path to Process.Start, which
        /// opens it with the shell's associated program.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(this.linkLabel1.Text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// btnOk is both AcceptButton and CancelButton with DialogResult Cancel, so Enter, Esc and
        /// the button all just close the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgSaveEsrFileFeedback));
            this.btnOk = new GlassButton();
            this.label1 = new Label();
            this.label2 = new Label();
            this.dataGridView1 = new DataGridView();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.linkLabel1 = new LinkLabel();
            this.customPanel.SuspendLayout();
            ((ISupportInitialize)this.dataGridView1).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = SystemColors.Control;
            this.customPanel.Controls.Add(this.linkLabel1);
            this.customPanel.Controls.Add(this.dataGridView1);
            this.customPanel.Controls.Add(this.label1);
            this.customPanel.Controls.Add(this.label2);
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = DialogResult.Cancel;
            this.btnOk.Name = "btnOk";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.BackgroundColor = SystemColors.Window;
            this.dataGridView1.CellBorderStyle = DataGridViewCellBorderStyle.SingleVertical;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] { this.Column1, this.Column2 });
            this.dataGridView1.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.ShowEditingIcon = false;
            // 
            // Column1
            // 
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // linkLabel1
            // 
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // DlgSaveEsrFileFeedback
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnOk;
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.helpProvider.SetHelpNavigator(this, (HelpNavigator)resources.GetObject("$this.HelpNavigator"));
            this.Name = "DlgSaveEsrFileFeedback";
            this.helpProvider.SetShowHelp(this, (bool)resources.GetObject("$this.ShowHelp"));
            this.ShowIcon = false;
            this.Load += new EventHandler(this.DlgSaveEsrFileFeedback_Load);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            ((ISupportInitialize)this.dataGridView1).EndInit();
            this.ResumeLayout(false);
        }
    }
}
