namespace ZalroRix.Shared.GUI.Forms
{
    partial class DlgSelectLocation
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSelectLocation));
            this.listViewDataSet = new ZalroRix.Shared.GUI.Controls.DataListView();
            this.olvColumnPlz = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnOrt = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnKanton = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            this.customPanel.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.customPanel.Controls.Add(this.listViewDataSet);
            resources.ApplyResources(this.customPanel, "customPanel");
            // 
            // listViewDataSet
            // 
            this.listViewDataSet.AllowColumnReorder = true;
            this.listViewDataSet.AlternateRowBackColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.listViewDataSet, "listViewDataSet");
            this.listViewDataSet.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumnPlz,
            this.olvColumnOrt,
            this.olvColumnKanton});
            this.listViewDataSet.DataSource = null;
            this.listViewDataSet.EmptyListMsgFont = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.listViewDataSet.FullRowSelect = true;
            this.listViewDataSet.GridLines = true;
            this.listViewDataSet.HideSelection = false;
            this.listViewDataSet.Name = "listViewDataSet";
            this.listViewDataSet.ShowGroups = false;
            this.listViewDataSet.ShowImagesOnSubItems = true;
            this.listViewDataSet.ShowItemCountOnGroups = true;
            this.listViewDataSet.ShowItemToolTips = true;
            this.listViewDataSet.SortGroupItemsByPrimaryColumn = false;
            this.listViewDataSet.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewDataSet.UseCompatibleStateImageBehavior = false;
            this.listViewDataSet.View = System.Windows.Forms.View.Details;
            this.listViewDataSet.DoubleClick += new System.EventHandler(this.listViewDataSet_DoubleClick);
            // 
            // olvColumnPlz
            // 
            this.olvColumnPlz.AspectName = "Plz";
            this.olvColumnPlz.IsEditable = false;
            this.olvColumnPlz.IsTileViewColumn = true;
            resources.ApplyResources(this.olvColumnPlz, "olvColumnPlz");
            // 
            // olvColumnOrt
            // 
            this.olvColumnOrt.AspectName = "Ort";
            resources.ApplyResources(this.olvColumnOrt, "olvColumnOrt");
            this.olvColumnOrt.IsEditable = false;
            // 
            // olvColumnKanton
            // 
            this.olvColumnKanton.AspectName = "Kanton";
            resources.ApplyResources(this.olvColumnKanton, "olvColumnKanton");
            this.olvColumnKanton.IsEditable = false;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            // 
            // DlgSelectLocation
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.HandleEnterKey = false;
            this.Name = "DlgSelectLocation";
            this.Load += new System.EventHandler(this.SelectLocation_Load);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.customPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private ZalroRix.Shared.GUI.Controls.DataListView listViewDataSet;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnPlz;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnOrt;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnKanton;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnOK;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
    }
}
