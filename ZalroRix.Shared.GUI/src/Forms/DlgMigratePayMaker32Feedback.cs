/*
 * Shows the results of a migration run in a read-only grid and lets the user export them to a
 * semicolon-separated file. The caller passes a DataTable whose first ten columns feed the ten
 * grid columns in order. Load copies each row into the grid and turns the status code in the first
 * column into an icon. Load also adds up the last two columns into two counters, which Shown then
 * uses to decide which warning message, if any, to display. The export item on the grid's context
 * menu writes the original table, not the grid, to a file the user picks, and can then open that
 * file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.DAL.DalWelletro;

namespace ZalroRix.Shared.GUI.Forms
{
    public class DlgMigratePayMaker32Feedback : DlgParent
    {
        /// <summary>
        /// Source table. Load reads it to fill the grid and the export handler writes it out. It
        /// must be set before the form is shown, because the Load event reads it.
        /// </summary>
        DataTable dt;
        /// <summary>
        /// Sum of column 8 over all rows. It is built in Load and read in Shown, which runs after
        /// Load.
        /// </summary>
        int paymentListOk = 0;
        /// <summary>
        /// Sum of column 9 over all rows. A value above zero selects the longer warning in Shown.
        /// </summary>
        int paymentListBad = 0;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Label label1;
        private ZalroRix.Shared.GUI.Controls.GlassButton glassButton1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.DataGridViewImageColumn dgvic;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvOld;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvNew;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvRemarks;
        private System.Windows.Forms.DataGridViewTextBoxColumn PendingImported;
        private System.Windows.Forms.DataGridViewTextBoxColumn PaymentsBad;
        private System.Windows.Forms.DataGridViewTextBoxColumn ArchiveOK;
        private System.Windows.Forms.DataGridViewTextBoxColumn ArchiveBad;
        private System.Windows.Forms.DataGridViewTextBoxColumn ListOK;
        private System.Windows.Forms.DataGridViewTextBoxColumn ListBad;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem exportierenToolStripMenuItem;

        public DlgMigratePayMaker32Feedback(DataTable dt)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Load fires only when the form is shown, so storing the table after
            // InitializeComponent is enough for the grid to be filled from it.
            this.dt = dt;
        }

        private void DlgMigratePayMaker32Feedback_Load(object sender, System.EventArgs e)
        {
            dataGridView1.EditMode = DataGridViewEditMode.EditProgrammatically;
            dataGridView1.BackgroundColor = SystemColors.Window;
            dataGridView1.ReadOnly = true; 

            Image ok = Images.ok16;
            Image nok = Images.nok16;
            Image warning = Images.warning;

            // add each result to the dataview
            if (this.dt.Rows.Count > 0)
            {
                // Rows.Add(int) creates that many empty rows at once, so the indexer calls below
                // can address cell (column, i) directly. The table needs at least ten columns, or
                // ItemArray indexing throws.
                dataGridView1.Rows.Add(this.dt.Rows.Count);
                for (int i = 0; i < this.dt.Rows.Count; i++)
                {
                    // The status must be a boxed Int32, since an unboxing cast of any other type
                    // throws. 0 gives the error icon and 1 the ok icon. Any other value, such as 2
                    // or -1, gives the warning icon.
                    if ((int) this.dt.Rows[i].ItemArray[0] == 0)
                        this.dataGridView1[0, i].Value = nok;
                    else if ((int) this.dt.Rows[i].ItemArray[0] == 1)
                        this.dataGridView1[0, i].Value = ok;
                    else
                        this.dataGridView1[0, i].Value = warning;

                    // Cells receive string copies, so the grid keeps no link to the table. Later
                    // changes to the table do not show up in the grid.
                    this.dataGridView1[1, i].Value = this.dt.Rows[i].ItemArray[1].ToString();
                    this.dataGridView1[2, i].Value = this.dt.Rows[i].ItemArray[2].ToString();
                    this.dataGridView1[3, i].Value = this.dt.Rows[i].ItemArray[3].ToString();
                    this.dataGridView1[4, i].Value = this.dt.Rows[i].ItemArray[4].ToString();

                    this.dataGridView1[5, i].Value = this.dt.Rows[i].ItemArray[5].ToString();
                    this.dataGridView1[6, i].Value = this.dt.Rows[i].ItemArray[6].ToString();
                    this.dataGridView1[7, i].Value = this.dt.Rows[i].ItemArray[7].ToString();

                    this.dataGridView1[8, i].Value = this.dt.Rows[i].ItemArray[8].ToString();
                    this.dataGridView1[9, i].Value = this.dt.Rows[i].ItemArray[9].ToString();

                    // paymentlist info
                    int temp = 0;
                    // TryParse leaves temp at 0 when the text is empty or not an integer, so such
                    // cells add nothing. For example, rows holding "3", "" and "2" give a total of
                    // 5.
                    int.TryParse(this.dt.Rows[i].ItemArray[8].ToString(), out temp);
                    this.paymentListOk += temp;
                    temp = 0;
                    int.TryParse(this.dt.Rows[i].ItemArray[9].ToString(), out temp);
                    this.paymentListBad += temp;
                }
            }

            // general
            dataGridView1.Columns[4].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView1.Columns[5].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView1.Columns[6].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView1.Columns[7].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView1.Columns[8].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView1.Columns[9].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
        }

        /// <summary>
        /// Writes a header line with the column names, then one line per row. Fields are separated
        /// by the given separator, with none after the last field. The file is overwritten (append
        /// is false) and uses Encoding.Default. Returns false after showing a warning if anything
        /// throws, so the caller can skip its follow-up step.
        /// </summary>
        private bool WriteDataTable(string path, DataTable datatable, char seperator)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(path, false, Encoding.Default))
                {
                    int iColCount = datatable.Columns.Count;

                    for (int i = 0; i < iColCount; i++)
                    {
                        // Writing a DataColumn calls its ToString, which yields the column name.
                        sw.Write(datatable.Columns[i]);
                        if (i < iColCount - 1)
                        {
                            sw.Write( seperator );
                        }
                    }
            
                    sw.Write(sw.NewLine);

                    foreach (DataRow dr in datatable.Rows)
                    {
                        for (int i = 0; i < iColCount; i++)
                        {   
                            // Values are written through ToString with no quoting, so DBNull
                            // becomes an empty field.
                            sw.Write( dr[i].ToString() );
                            if (i < iColCount - 1)
                            {
                                sw.Write( seperator );
                            }
                        }
                        sw.Write(sw.NewLine);
                    }
                }

                // Reached only after the using block has flushed and closed the writer, so true
                // means the whole file was written.
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    string.Format(Strings.ExportFailed, ex.Message), 
                    Strings.String98,
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Warning);

                return false;
            }
        }

        /// <summary>
        /// Runs after Load, so both counters are already final. Bad entries take precedence: the
        /// three-part message has no caption. Otherwise ok entries give the two-part message with
        /// the product title. If both counters are zero, no message appears.
        /// </summary>
        private void DlgMigratePayMaker32Feedback_Shown(object sender, EventArgs e)
        {
            if (this.paymentListBad > 0)
            {
                MessageBox.Show(String.Format("{0}\n\n{1}\n\n{2}", Strings.String135, Strings.String136, Strings.String137), null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (this.paymentListOk > 0)
            {
                MessageBox.Show(String.Format("{0}\n\n{1}", Strings.String135, Strings.String136), ProductInformation.GetProductTitle(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void exportierenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // get export path

            string path = System.IO.Path.Combine(UserContext.Instance.RootDataPath, "Export");

            // save path           

            saveFileDialog1.InitialDirectory = path;
            // The dialog's DefaultExt is csv and RestoreDirectory is set in the designer, so the
            // starting folder is RootDataPath\Export each time.
            if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // export

                if (this.WriteDataTable(this.saveFileDialog1.FileName, dt, ';'))
                {
                    // The user is asked whether to open the file only after WriteDataTable returns
                    // true. A failed write has already shown its own warning.
                    if (MessageBox.Show(
                        string.Format(Strings.String96, this.saveFileDialog1.FileName), Strings.String98,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // open file

                        try
                        {
                            // Hands the file name to Process.Start so it opens in whatever
                            // application the system uses for it. Any exception is caught and
                            // shown rather than ending the dialog.
                            System.Diagnostics.Process.Start(this.saveFileDialog1.FileName);
                        }
                        catch (Exception f)
                        {
                            GuiUtilities.ShowErrorMessage(
                                Strings.String97,
                                null,
                                f, Strings.String98, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed disposal releases the designer container, which owns the context menu
            // created with it.
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            // Always called so that the base dialog releases its own resources too.
            base.Dispose(disposing);
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgMigratePayMaker32Feedback));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.dgvic = new System.Windows.Forms.DataGridViewImageColumn();
            this.dgvOld = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvNew = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvRemarks = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PendingImported = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PaymentsBad = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ArchiveOK = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ArchiveBad = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ListOK = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ListBad = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.exportierenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.glassButton1 = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.customPanel.Controls.Add(this.label1);
            this.customPanel.Controls.Add(this.dataGridView1);
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvic,
            this.dgvOld,
            this.dgvNew,
            this.dgvRemarks,
            this.PendingImported,
            this.PaymentsBad,
            this.ArchiveOK,
            this.ArchiveBad,
            this.ListOK,
            this.ListBad});
            this.dataGridView1.ContextMenuStrip = this.contextMenuStrip1;
            this.dataGridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // dgvic
            // 
            resources.ApplyResources(this.dgvic, "dgvic");
            this.dgvic.Name = "dgvic";
            this.dgvic.ReadOnly = true;
            // 
            // dgvOld
            // 
            this.dgvOld.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvOld.FillWeight = 35F;
            resources.ApplyResources(this.dgvOld, "dgvOld");
            this.dgvOld.Name = "dgvOld";
            this.dgvOld.ReadOnly = true;
            // 
            // dgvNew
            // 
            this.dgvNew.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvNew.FillWeight = 35F;
            resources.ApplyResources(this.dgvNew, "dgvNew");
            this.dgvNew.Name = "dgvNew";
            this.dgvNew.ReadOnly = true;
            // 
            // dgvRemarks
            // 
            this.dgvRemarks.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvRemarks.FillWeight = 30F;
            resources.ApplyResources(this.dgvRemarks, "dgvRemarks");
            this.dgvRemarks.Name = "dgvRemarks";
            this.dgvRemarks.ReadOnly = true;
            // 
            // PendingImported
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.PendingImported.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.PendingImported, "PendingImported");
            this.PendingImported.Name = "PendingImported";
            this.PendingImported.ReadOnly = true;
            // 
            // PaymentsBad
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Red;
            this.PaymentsBad.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.PaymentsBad, "PaymentsBad");
            this.PaymentsBad.Name = "PaymentsBad";
            this.PaymentsBad.ReadOnly = true;
            // 
            // ArchiveOK
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ArchiveOK.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.ArchiveOK, "ArchiveOK");
            this.ArchiveOK.Name = "ArchiveOK";
            this.ArchiveOK.ReadOnly = true;
            // 
            // ArchiveBad
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Red;
            this.ArchiveBad.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.ArchiveBad, "ArchiveBad");
            this.ArchiveBad.Name = "ArchiveBad";
            this.ArchiveBad.ReadOnly = true;
            // 
            // ListOK
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ListOK.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.ListOK, "ListOK");
            this.ListOK.Name = "ListOK";
            this.ListOK.ReadOnly = true;
            // 
            // ListBad
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.Color.Red;
            this.ListBad.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.ListBad, "ListBad");
            this.ListBad.Name = "ListBad";
            this.ListBad.ReadOnly = true;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportierenToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // exportierenToolStripMenuItem
            // 
            this.exportierenToolStripMenuItem.Image = global::ZalroRix.Shared.GUI.Images.export;
            this.exportierenToolStripMenuItem.Name = "exportierenToolStripMenuItem";
            resources.ApplyResources(this.exportierenToolStripMenuItem, "exportierenToolStripMenuItem");
            this.exportierenToolStripMenuItem.Click += new System.EventHandler(this.exportierenToolStripMenuItem_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // glassButton1
            // 
            resources.ApplyResources(this.glassButton1, "glassButton1");
            this.glassButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.glassButton1.Name = "glassButton1";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "csv";
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            this.saveFileDialog1.RestoreDirectory = true;
            // 
            // DlgMigratePayMaker32Feedback
            // 
            this.AcceptButton = this.glassButton1;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.glassButton1;
            this.Controls.Add(this.glassButton1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgMigratePayMaker32Feedback";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.DlgMigratePayMaker32Feedback_Load);
            this.Shown += new System.EventHandler(this.DlgMigratePayMaker32Feedback_Shown);
            this.Controls.SetChildIndex(this.glassButton1, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
		}
		#endregion
    }
}
