namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    partial class DlgEbpp
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgEbpp));
            this.dataListView1 = new ZalroRix.Shared.GUI.Controls.DataListView();
            this.olvBiller = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvSource = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvAmount = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvCurrency = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvDueDate = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvImported = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnDownload = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnPrepare = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnDelete = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnClose = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.bgwEbpp = new System.ComponentModel.BackgroundWorker();
            this.btnPayNetActivation = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnPayNetDeactivation = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataListView1)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.customPanel.Controls.Add(this.btnPayNetDeactivation);
            this.customPanel.Controls.Add(this.btnPayNetActivation);
            this.customPanel.Controls.Add(this.btnClose);
            this.customPanel.Controls.Add(this.btnDelete);
            this.customPanel.Controls.Add(this.btnPrepare);
            this.customPanel.Controls.Add(this.btnDownload);
            this.customPanel.Controls.Add(this.dataListView1);
            this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // dataListView1
            // 
            this.dataListView1.AllowColumnReorder = true;
            this.dataListView1.AlternateRowBackColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.dataListView1, "dataListView1");
            this.dataListView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvBiller,
            this.olvSource,
            this.olvAmount,
            this.olvCurrency,
            this.olvDueDate,
            this.olvImported});
            this.dataListView1.DataSource = null;
            this.dataListView1.EmptyListMsgFont = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.dataListView1.FullRowSelect = true;
            this.dataListView1.HideSelection = false;
            this.dataListView1.Name = "dataListView1";
            this.dataListView1.OwnerDraw = true;
            this.dataListView1.ShowGroups = false;
            this.helpProvider.SetShowHelp(this.dataListView1, ((bool)(resources.GetObject("dataListView1.ShowHelp"))));
            this.dataListView1.ShowImagesOnSubItems = true;
            this.dataListView1.ShowItemCountOnGroups = true;
            this.dataListView1.ShowItemToolTips = true;
            this.dataListView1.SmallImageList = this.imageList1;
            this.dataListView1.SortGroupItemsByPrimaryColumn = false;
            this.dataListView1.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.dataListView1.UseCompatibleStateImageBehavior = false;
            this.dataListView1.View = System.Windows.Forms.View.Details;
            this.dataListView1.SelectionChanged += new System.EventHandler(this.dataListView1_SelectionChanged);
            this.dataListView1.DeletePressed += new ZalroRix.Shared.GUI.Controls.ObjectListView.DeletePressedHandler(this.dataListView1_DeletePressed);
            this.dataListView1.DoubleClick += new System.EventHandler(this.dataListView1_DoubleClick);
            // 
            // olvBiller
            // 
            this.olvBiller.AspectName = null;
            resources.ApplyResources(this.olvBiller, "olvBiller");
            // 
            // olvSource
            // 
            this.olvSource.AspectName = null;
            resources.ApplyResources(this.olvSource, "olvSource");
            // 
            // olvAmount
            // 
            this.olvAmount.AspectName = null;
            this.olvAmount.AspectToStringFormat = "{0:#,##0.00}";
            resources.ApplyResources(this.olvAmount, "olvAmount");
            // 
            // olvCurrency
            // 
            this.olvCurrency.AspectName = null;
            resources.ApplyResources(this.olvCurrency, "olvCurrency");
            // 
            // olvDueDate
            // 
            this.olvDueDate.AspectName = null;
            this.olvDueDate.AspectToStringFormat = "{0:d}";
            resources.ApplyResources(this.olvDueDate, "olvDueDate");
            // 
            // olvImported
            // 
            this.olvImported.AspectName = null;
            resources.ApplyResources(this.olvImported, "olvImported");
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "idi_orange.png");
            this.imageList1.Images.SetKeyName(1, "idi_red.png");
            this.imageList1.Images.SetKeyName(2, "idi_ipi.ico");
            this.imageList1.Images.SetKeyName(3, "idi_utrag.ico");
            this.imageList1.Images.SetKeyName(4, "earth.png");
            this.imageList1.Images.SetKeyName(5, "schweiz.png");
            this.imageList1.Images.SetKeyName(6, "post16.png");
            this.imageList1.Images.SetKeyName(7, "GIP.png");
            this.imageList1.Images.SetKeyName(8, "BGI.png");
            this.imageList1.Images.SetKeyName(9, "PCA.png");
            this.imageList1.Images.SetKeyName(10, "ZA.png");
            // 
            // btnDownload
            // 
            resources.ApplyResources(this.btnDownload, "btnDownload");
            this.btnDownload.Name = "btnDownload";
            this.helpProvider.SetShowHelp(this.btnDownload, ((bool)(resources.GetObject("btnDownload.ShowHelp"))));
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // btnPrepare
            // 
            resources.ApplyResources(this.btnPrepare, "btnPrepare");
            this.btnPrepare.Name = "btnPrepare";
            this.helpProvider.SetShowHelp(this.btnPrepare, ((bool)(resources.GetObject("btnPrepare.ShowHelp"))));
            this.btnPrepare.Click += new System.EventHandler(this.btnPrepare_Click);
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.helpProvider.SetShowHelp(this.btnDelete, ((bool)(resources.GetObject("btnDelete.ShowHelp"))));
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.helpProvider.SetShowHelp(this.btnClose, ((bool)(resources.GetObject("btnClose.ShowHelp"))));
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // bgwEbpp
            // 
            this.bgwEbpp.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwEbpp_DoWork);
            this.bgwEbpp.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwEbpp_RunWorkerCompleted);
            // 
            // btnPayNetActivation
            // 
            resources.ApplyResources(this.btnPayNetActivation, "btnPayNetActivation");
            this.btnPayNetActivation.Name = "btnPayNetActivation";
            this.helpProvider.SetShowHelp(this.btnPayNetActivation, ((bool)(resources.GetObject("btnPayNetActivation.ShowHelp"))));
            this.btnPayNetActivation.Click += new System.EventHandler(this.btnPayNetActivation_Click);
            // 
            // btnPayNetDeactivation
            // 
            resources.ApplyResources(this.btnPayNetDeactivation, "btnPayNetDeactivation");
            this.btnPayNetDeactivation.Name = "btnPayNetDeactivation";
            this.helpProvider.SetShowHelp(this.btnPayNetDeactivation, ((bool)(resources.GetObject("btnPayNetDeactivation.ShowHelp"))));
            this.btnPayNetDeactivation.Click += new System.EventHandler(this.btnPayNetDeactivation_Click);
            // 
            // DlgEbpp
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgEbpp";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgEbpp_FormClosing);
            this.Load += new System.EventHandler(this.DlgEbpp_Load);
            this.customPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataListView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private ZalroRix.Shared.GUI.Controls.DataListView dataListView1;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvBiller;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvSource;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvAmount;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvCurrency;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvDueDate;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvImported;
        private System.Windows.Forms.ImageList imageList1;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnClose;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnDelete;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnPrepare;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnDownload;
        private System.ComponentModel.BackgroundWorker bgwEbpp;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnPayNetActivation;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnPayNetDeactivation;
    }
}
