namespace ZalroRix.Shared.GUI.Forms
{
    partial class DlgAssignCategorySplit
    {
        private System.ComponentModel.IContainer components = null;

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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgAssignCategorySplit));
            this.label1 = new System.Windows.Forms.Label();
            this.lblAmount = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.ColCategory = new ZalroRix.Shared.GUI.Controls.DataGridViewCategoryComboColumn();
            this.ColAmount = new ZalroRix.Shared.GUI.Controls.TNumEditDataGridViewColumn();
            this.ColCostCenter = new ZalroRix.Shared.GUI.Controls.DataGridViewCostCenterComboColumn();
            this.ColComment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnOk = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.Column2 = new ZalroRix.Shared.GUI.Controls.CalendarColumn();
            this.btnDelete = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.checkBoxAllowAllCategory = new System.Windows.Forms.CheckBox();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            this.customPanel.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.customPanel.Controls.Add(this.checkBoxAllowAllCategory);
            this.customPanel.Controls.Add(this.btnDelete);
            this.customPanel.Controls.Add(this.dataGridView1);
            this.customPanel.Controls.Add(this.label2);
            this.customPanel.Controls.Add(this.lblAmount);
            this.customPanel.Controls.Add(this.label1);
            resources.ApplyResources(this.customPanel, "customPanel");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblAmount
            // 
            resources.ApplyResources(this.lblAmount, "lblAmount");
            this.lblAmount.Name = "lblAmount";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColCategory,
            this.ColAmount,
            this.ColCostCenter,
            this.ColComment});
            this.dataGridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridView1_RowsAdded);
            // 
            // ColCategory
            // 
            resources.ApplyResources(this.ColCategory, "ColCategory");
            this.ColCategory.MaxDropDownItems = 20;
            this.ColCategory.Name = "ColCategory";
            // 
            // ColAmount
            // 
            this.ColAmount.AllowNegative = false;
            this.ColAmount.DecimalLength = 2;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle1.Format = "F2";
            this.ColAmount.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.ColAmount, "ColAmount");
            this.ColAmount.Name = "ColAmount";
            // 
            // ColCostCenter
            // 
            resources.ApplyResources(this.ColCostCenter, "ColCostCenter");
            this.ColCostCenter.Name = "ColCostCenter";
            this.ColCostCenter.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColCostCenter.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // ColComment
            // 
            resources.ApplyResources(this.ColComment, "ColComment");
            this.ColComment.Name = "ColComment";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // Column2
            // 
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // checkBoxAllowAllCategory
            // 
            resources.ApplyResources(this.checkBoxAllowAllCategory, "checkBoxAllowAllCategory");
            this.checkBoxAllowAllCategory.Name = "checkBoxAllowAllCategory";
            this.checkBoxAllowAllCategory.UseVisualStyleBackColor = true;
            this.checkBoxAllowAllCategory.CheckedChanged += new System.EventHandler(this.checkBoxAllowAllCategory_CheckedChanged);
            // 
            // DlgAssignCategorySplit
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.HelpButton = true;
            this.Name = "DlgAssignCategorySplit";
            this.Load += new System.EventHandler(this.DlgAssignCategorySplit_Load);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblAmount;
        private System.Windows.Forms.Label label1;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnOk;
        private ZalroRix.Shared.GUI.Controls.CalendarColumn Column2;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnDelete;
        private ZalroRix.Shared.GUI.Controls.DataGridViewCategoryComboColumn ColCategory;
        private ZalroRix.Shared.GUI.Controls.TNumEditDataGridViewColumn ColAmount;
        private ZalroRix.Shared.GUI.Controls.DataGridViewCostCenterComboColumn ColCostCenter;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColComment;
        private System.Windows.Forms.CheckBox checkBoxAllowAllCategory;
    }
}
