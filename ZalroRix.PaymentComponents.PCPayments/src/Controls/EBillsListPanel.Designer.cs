namespace ZalroRix.PaymentComponents.PCPayments.Controls
{
    partial class EBillsListPanel
    {
        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EBillsListPanel));
            this.dataListView1 = new ZalroRix.Shared.GUI.Controls.DataListView();
            this.olvBiller = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvSource = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvAmount = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvCurrency = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvDueDate = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvImported = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.rechnungenBereitstellenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.löschenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelTitle1 = new ZalroRix.Shared.GUI.Controls.Panels.PanelTitle();
            ((System.ComponentModel.ISupportInitialize)(this.dataListView1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataListView1
            // 
            resources.ApplyResources(this.dataListView1, "dataListView1");
            this.dataListView1.AllowColumnReorder = true;
            this.dataListView1.AlternateRowBackColor = System.Drawing.Color.Empty;
            this.dataListView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvBiller,
            this.olvSource,
            this.olvAmount,
            this.olvCurrency,
            this.olvDueDate,
            this.olvImported});
            this.dataListView1.ContextMenuStrip = this.contextMenuStrip1;
            this.dataListView1.DataSource = null;
            this.dataListView1.EmptyListMsgFont = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.dataListView1.FullRowSelect = true;
            this.dataListView1.HideSelection = false;
            this.dataListView1.Name = "dataListView1";
            this.dataListView1.OwnerDraw = true;
            this.dataListView1.ShowGroups = false;
            this.dataListView1.ShowImagesOnSubItems = true;
            this.dataListView1.ShowItemCountOnGroups = true;
            this.dataListView1.ShowItemToolTips = true;
            this.dataListView1.SortGroupItemsByPrimaryColumn = false;
            this.dataListView1.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.dataListView1.Tag = "EBillListView";
            this.dataListView1.UseCompatibleStateImageBehavior = false;
            this.dataListView1.View = System.Windows.Forms.View.Details;
            this.dataListView1.DeletePressed += new ZalroRix.Shared.GUI.Controls.ObjectListView.DeletePressedHandler(this.dataListView1_DeletePressed);
            this.dataListView1.SelectedIndexChanged += new System.EventHandler(this.dataListView1_SelectionChanged);
            this.dataListView1.DoubleClick += new System.EventHandler(this.dataListView1_DoubleClick);
            this.dataListView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataListView1_KeyDown);
            // 
            // olvBiller
            // 
            this.olvBiller.AspectName = "olvBiller";
            resources.ApplyResources(this.olvBiller, "olvBiller");
            // 
            // olvSource
            // 
            this.olvSource.AspectName = "olvSource";
            resources.ApplyResources(this.olvSource, "olvSource");
            // 
            // olvAmount
            // 
            this.olvAmount.AspectName = "olvAmount";
            this.olvAmount.AspectToStringFormat = "{0:#,##0.00}";
            resources.ApplyResources(this.olvAmount, "olvAmount");
            // 
            // olvCurrency
            // 
            this.olvCurrency.AspectName = "olvCurrency";
            resources.ApplyResources(this.olvCurrency, "olvCurrency");
            // 
            // olvDueDate
            // 
            this.olvDueDate.AspectName = "olvDueDate";
            this.olvDueDate.AspectToStringFormat = "{0:d}";
            resources.ApplyResources(this.olvDueDate, "olvDueDate");
            // 
            // olvImported
            // 
            this.olvImported.AspectName = "olvImported";
            resources.ApplyResources(this.olvImported, "olvImported");
            // 
            // contextMenuStrip1
            // 
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.rechnungenBereitstellenToolStripMenuItem,
            this.löschenToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            // 
            // rechnungenBereitstellenToolStripMenuItem
            // 
            resources.ApplyResources(this.rechnungenBereitstellenToolStripMenuItem, "rechnungenBereitstellenToolStripMenuItem");
            this.rechnungenBereitstellenToolStripMenuItem.Image = ZalroRix.Shared.Core.Images.zahlungen_bereitstellen;
            this.rechnungenBereitstellenToolStripMenuItem.Name = "rechnungenBereitstellenToolStripMenuItem";
            this.rechnungenBereitstellenToolStripMenuItem.Click += new System.EventHandler(this.btnPrepare_Click);
            // 
            // löschenToolStripMenuItem
            // 
            resources.ApplyResources(this.löschenToolStripMenuItem, "löschenToolStripMenuItem");
            this.löschenToolStripMenuItem.Name = "löschenToolStripMenuItem";
            this.löschenToolStripMenuItem.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // panelTitle1
            // 
            resources.ApplyResources(this.panelTitle1, "panelTitle1");
            this.panelTitle1.Caption = Strings.EmptyString;
            this.panelTitle1.DrawBorder = true;
            this.panelTitle1.LeftMargin = 8;
            this.panelTitle1.MainTitle = false;
            this.panelTitle1.Name = "panelTitle1";
            this.panelTitle1.TabStop = false;
            // 
            // EBillsListPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataListView1);
            this.Controls.Add(this.panelTitle1);
            this.Name = "EBillsListPanel";
            this.Tag = Strings.EmptyString;
            this.Load += new System.EventHandler(this.EBillsListPanel_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataListView1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private ZalroRix.Shared.GUI.Controls.Panels.PanelTitle panelTitle1;
        private ZalroRix.Shared.GUI.Controls.DataListView dataListView1;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvBiller;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvSource;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvAmount;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvCurrency;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvDueDate;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvImported;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem rechnungenBereitstellenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem löschenToolStripMenuItem;
    }
}
