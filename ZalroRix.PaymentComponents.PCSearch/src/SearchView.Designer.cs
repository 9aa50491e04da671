namespace ZalroRix.PaymentComponents.PCSearch
{
    public partial class SearchView : System.Windows.Forms.UserControl
    {
        #region Variablen

        private System.ComponentModel.IContainer components = new System.ComponentModel.Container();

        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem menuItemToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        public System.Windows.Forms.ToolStrip toolStrip1;
        public System.Windows.Forms.MenuStrip menuStrip1;
        public System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripMenuItem minumumMenuToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuItem1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;

        private System.Windows.Forms.DataGridView searchDataGridView;
        protected ZalroRix.Shared.GUI.Controls.Panels.PanelTitle panelTitle;

        private System.Windows.Forms.DataGridViewTextBoxColumn Id;
        private System.Windows.Forms.DataGridViewImageColumn ColumnIcon;
        private System.Windows.Forms.DataGridViewTextBoxColumn Objekt;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnType;
        private System.Windows.Forms.DataGridViewTextBoxColumn Amount;
        private ZalroRix.Shared.GUI.Controls.CalendarColumn Date;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnText;
        private System.Windows.Forms.DataGridViewTextBoxColumn Text2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Text3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Text4;
        #endregion

        private System.Windows.Forms.ToolStripDropDownButton printToolStripDropDownButton;
        private System.Windows.Forms.ToolStripMenuItem printLLToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem designLLToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripDropDownButton exportToolStripDropDownButton;
        private System.Windows.Forms.ToolStripMenuItem exportExcelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportCSVToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonFilter;
        private System.Windows.Forms.ToolStripMenuItem previewLLToolStripMenuItem;

        internal static FulltextSearchToolStrip.ExtendedToolStripTextBox SearchTextBox { get; set; }

        private string _currentSearchText = string.Empty;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchView));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.printToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.printLLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.designLLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.exportExcelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportCSVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonFilter = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.minumumMenuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.searchDataGridView = new System.Windows.Forms.DataGridView();
            this.Id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIcon = new System.Windows.Forms.DataGridViewImageColumn();
            this.Objekt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Amount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Date = new ZalroRix.Shared.GUI.Controls.CalendarColumn();
            this.ColumnText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Text2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Text3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Text4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.previewLLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelTitle = new ZalroRix.Shared.GUI.Controls.Panels.PanelTitle();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.searchDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonFilter,
            this.printToolStripDropDownButton,
            this.exportToolStripDropDownButton});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Stretch = true;
            // 
            // printToolStripDropDownButton
            // 
            this.printToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printLLToolStripMenuItem,
            this.previewLLToolStripMenuItem,
            this.toolStripSeparator1,
            this.designLLToolStripMenuItem});
            resources.ApplyResources(this.printToolStripDropDownButton, "printToolStripDropDownButton");
            this.printToolStripDropDownButton.Name = "printToolStripDropDownButton";
            // 
            // printLLToolStripMenuItem
            // 
            resources.ApplyResources(this.printLLToolStripMenuItem, "printLLToolStripMenuItem");
            this.printLLToolStripMenuItem.Name = "printLLToolStripMenuItem";
            // 
            // previewLLToolStripMenuItem
            // 
            this.previewLLToolStripMenuItem.Name = "previewLLToolStripMenuItem";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // designLLToolStripMenuItem
            // 
            this.designLLToolStripMenuItem.Name = "designLLToolStripMenuItem";
            resources.ApplyResources(this.designLLToolStripMenuItem, "designLLToolStripMenuItem");
            // 
            // exportToolStripDropDownButton
            // 
            this.exportToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportExcelToolStripMenuItem,
            this.exportCSVToolStripMenuItem});
            resources.ApplyResources(this.exportToolStripDropDownButton, "exportToolStripDropDownButton");
            this.exportToolStripDropDownButton.Name = "exportToolStripDropDownButton";
            // 
            // exportExcelToolStripMenuItem
            // 
            this.exportExcelToolStripMenuItem.Name = "exportExcelToolStripMenuItem";
            resources.ApplyResources(this.exportExcelToolStripMenuItem, "exportExcelToolStripMenuItem");
            // 
            // exportCSVToolStripMenuItem
            // 
            this.exportCSVToolStripMenuItem.Name = "exportCSVToolStripMenuItem";
            resources.ApplyResources(this.exportCSVToolStripMenuItem, "exportCSVToolStripMenuItem");
            // 
            // toolStripButtonFilter
            // 
            resources.ApplyResources(this.toolStripButtonFilter, "toolStripButtonFilter");
            this.toolStripButtonFilter.Name = "toolStripButtonFilter";
            // 
            // toolStripButton1
            // 
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            // 
            // menuStrip1
            // 
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // menuItemToolStripMenuItem
            // 
            resources.ApplyResources(this.menuItemToolStripMenuItem, "menuItemToolStripMenuItem");
            this.menuItemToolStripMenuItem.Name = "menuItemToolStripMenuItem";
            // 
            // statusStrip1
            // 
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            this.minumumMenuToolStripMenuItem.Name = "minumumMenuToolStripMenuItem";
            resources.ApplyResources(this.minumumMenuToolStripMenuItem, "minumumMenuToolStripMenuItem");
            // 
            // menuItem1ToolStripMenuItem
            // 
            resources.ApplyResources(this.menuItem1ToolStripMenuItem, "menuItem1ToolStripMenuItem");
            this.menuItem1ToolStripMenuItem.Name = "menuItem1ToolStripMenuItem";
            // 
            // toolStripButton2
            // 
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            resources.ApplyResources(this.toolStripStatusLabel2, "toolStripStatusLabel2");
            // 
            // searchDataGridView
            // 
            this.searchDataGridView.AllowUserToAddRows = false;
            this.searchDataGridView.AllowUserToDeleteRows = false;
            this.searchDataGridView.AllowUserToOrderColumns = true;
            this.searchDataGridView.BackgroundColor = System.Drawing.SystemColors.Control;
            this.searchDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.searchDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Id,
            this.ColumnIcon,
            this.Objekt,
            this.ColumnType,
            this.Amount,
            this.Date,
            this.ColumnText,
            this.Text2,
            this.Text3,
            this.Text4});
            resources.ApplyResources(this.searchDataGridView, "searchDataGridView");
            this.searchDataGridView.GridColor = System.Drawing.SystemColors.Control;
            this.searchDataGridView.Name = "searchDataGridView";
            this.searchDataGridView.ReadOnly = true;
            // 
            // Id
            // 
            resources.ApplyResources(this.Id, "Id");
            this.Id.Name = "Id";
            this.Id.ReadOnly = true;
            // 
            // ColumnIcon
            // 
            resources.ApplyResources(this.ColumnIcon, "ColumnIcon");
            this.ColumnIcon.Name = "ColumnIcon";
            this.ColumnIcon.ReadOnly = true;
            // 
            // Objekt
            // 
            resources.ApplyResources(this.Objekt, "Objekt");
            this.Objekt.Name = "Objekt";
            this.Objekt.ReadOnly = true;
            // 
            // ColumnType
            // 
            resources.ApplyResources(this.ColumnType, "ColumnType");
            this.ColumnType.Name = "ColumnType";
            this.ColumnType.ReadOnly = true;
            // 
            // Amount
            // 
            resources.ApplyResources(this.Amount, "Amount");
            this.Amount.Name = "Amount";
            this.Amount.ReadOnly = true;
            // 
            // Date
            // 
            resources.ApplyResources(this.Date, "Date");
            this.Date.Name = "Date";
            this.Date.ReadOnly = true;
            this.Date.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // ColumnText
            // 
            resources.ApplyResources(this.ColumnText, "ColumnText");
            this.ColumnText.Name = "ColumnText";
            this.ColumnText.ReadOnly = true;
            // 
            // Text2
            // 
            resources.ApplyResources(this.Text2, "Text2");
            this.Text2.Name = "Text2";
            this.Text2.ReadOnly = true;
            // 
            // Text3
            // 
            resources.ApplyResources(this.Text3, "Text3");
            this.Text3.Name = "Text3";
            this.Text3.ReadOnly = true;
            // 
            // Text4
            // 
            resources.ApplyResources(this.Text4, "Text4");
            this.Text4.Name = "Text4";
            this.Text4.ReadOnly = true;
            // 
            // panelTitle
            // 
            this.panelTitle.BackColor = System.Drawing.SystemColors.Control;
            this.panelTitle.Caption = "";
            resources.ApplyResources(this.panelTitle, "panelTitle");
            this.panelTitle.DrawBorder = true;
            this.panelTitle.LeftMargin = 8;
            this.panelTitle.MainTitle = false;
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.TabStop = false;
            // 
            // SearchView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.searchDataGridView);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.panelTitle);
            this.Name = "SearchView";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.searchDataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
