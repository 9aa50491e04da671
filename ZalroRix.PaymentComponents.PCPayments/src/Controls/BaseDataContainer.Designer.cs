namespace ZalroRix.PaymentComponents.PCPayments.Controls
{
    partial class BaseDataContainer
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();            
            System.ComponentModel.ComponentResourceManager resources =new System.ComponentModel.ComponentResourceManager(typeof(BaseDataContainer));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CADD = new System.Windows.Forms.ToolStripMenuItem();
            this.CEDIT = new System.Windows.Forms.ToolStripMenuItem();
            this.CDELETE = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ansichtToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CVIEW_LARGE = new System.Windows.Forms.ToolStripMenuItem();
            this.CVIEW_SMALL = new System.Windows.Forms.ToolStripMenuItem();
            this.CVIEW_DETAILS = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.Element = new System.Windows.Forms.ToolStripMenuItem();
            this.neuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.MEDIT = new System.Windows.Forms.ToolStripMenuItem();
            this.MDELETE = new System.Windows.Forms.ToolStripMenuItem();
            this.Ansicht = new System.Windows.Forms.ToolStripMenuItem();
            this.MVIEW_LARGE = new System.Windows.Forms.ToolStripMenuItem();
            this.MVIEW_SMALL = new System.Windows.Forms.ToolStripMenuItem();
            this.MVIEW_LIST = new System.Windows.Forms.ToolStripMenuItem();
            this.MVIEW_DETAILS = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.MVIEW_REFRESH = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.TADD = new System.Windows.Forms.ToolStripButton();
            this.TEDIT = new System.Windows.Forms.ToolStripButton();
            this.TDELETE = new System.Windows.Forms.ToolStripButton();
            this.TUPDATE = new System.Windows.Forms.ToolStripButton();
            this.TPREPARE = new System.Windows.Forms.ToolStripButton();
            this.TPRINT = new System.Windows.Forms.ToolStripSplitButton();
            this.TPRINTER = new System.Windows.Forms.ToolStripMenuItem();
            this.TPREVIEW = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.TPDF = new System.Windows.Forms.ToolStripMenuItem();
            this.THTML = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.druckvorlagenGestaltenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.TVIEW = new System.Windows.Forms.ToolStripDropDownButton();
            this.TVIEW_LARGE = new System.Windows.Forms.ToolStripMenuItem();
            this.TVIEW_SMALL = new System.Windows.Forms.ToolStripMenuItem();
            this.TVIEW_DETAILS = new System.Windows.Forms.ToolStripMenuItem();
            this.panelTitle1 = new ZalroRix.Shared.GUI.Controls.Panels.PanelTitle();
            this.listViewDataSet = new ZalroRix.Shared.GUI.Controls.DataListView();
            this.listLabel1 = new combit.Reporting.ListLabel(this.components);
            this.contextMenuStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CADD,
            this.CEDIT,
            this.CDELETE,
            this.toolStripSeparator2,
            this.ansichtToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // CADD
            // 
            this.CADD.Image = ZalroRix.Shared.Core.Images.page_add;
            this.CADD.Name = "CADD";
            resources.ApplyResources(this.CADD, "CADD");
            this.CADD.Click += new System.EventHandler(this.TADD_Click);
            // 
            // CEDIT
            // 
            this.CEDIT.Image = ZalroRix.Shared.Core.Images.page_edit;
            this.CEDIT.Name = "CEDIT";
            resources.ApplyResources(this.CEDIT, "CEDIT");
            this.CEDIT.Click += new System.EventHandler(this.TEDIT_Click);
            // 
            // CDELETE
            // 
            this.CDELETE.Image = ZalroRix.Shared.Core.Images.page_del;
            this.CDELETE.Name = "CDELETE";
            resources.ApplyResources(this.CDELETE, "CDELETE");
            this.CDELETE.Click += new System.EventHandler(this.TDELETE_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // ansichtToolStripMenuItem
            // 
            this.ansichtToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CVIEW_LARGE,
            this.CVIEW_SMALL,
            this.CVIEW_DETAILS});
            this.ansichtToolStripMenuItem.Name = "ansichtToolStripMenuItem";
            resources.ApplyResources(this.ansichtToolStripMenuItem, "ansichtToolStripMenuItem");
            this.ansichtToolStripMenuItem.DropDownOpening += new System.EventHandler(this.TVIEW_DropDownOpening);
            this.ansichtToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.TVIEW_DropDownItemClicked);
            // 
            // CVIEW_LARGE
            // 
            this.CVIEW_LARGE.Name = "CVIEW_LARGE";
            resources.ApplyResources(this.CVIEW_LARGE, "CVIEW_LARGE");
            // 
            // CVIEW_SMALL
            // 
            this.CVIEW_SMALL.Name = "CVIEW_SMALL";
            resources.ApplyResources(this.CVIEW_SMALL, "CVIEW_SMALL");
            // 
            // CVIEW_DETAILS
            // 
            this.CVIEW_DETAILS.Name = "CVIEW_DETAILS";
            resources.ApplyResources(this.CVIEW_DETAILS, "CVIEW_DETAILS");
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Element,
            this.Ansicht});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Tag = "Currency";
            // 
            // Element
            // 
            this.Element.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.neuToolStripMenuItem,
            this.toolStripSeparator1,
            this.MEDIT,
            this.MDELETE});
            this.Element.Name = "Element";
            resources.ApplyResources(this.Element, "Element");
            this.Element.Tag = "Currency";
            this.Element.DropDownOpening += new System.EventHandler(this.Element_DropDownOpening);
            // 
            // neuToolStripMenuItem
            // 
            this.neuToolStripMenuItem.Image = ZalroRix.Shared.Core.Images.page_add;
            this.neuToolStripMenuItem.Name = "neuToolStripMenuItem";
            resources.ApplyResources(this.neuToolStripMenuItem, "neuToolStripMenuItem");
            this.neuToolStripMenuItem.Click += new System.EventHandler(this.TADD_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // MEDIT
            // 
            this.MEDIT.Image = ZalroRix.Shared.Core.Images.page_edit;
            this.MEDIT.Name = "MEDIT";
            resources.ApplyResources(this.MEDIT, "MEDIT");
            this.MEDIT.Click += new System.EventHandler(this.TEDIT_Click);
            // 
            // MDELETE
            // 
            this.MDELETE.Image = ZalroRix.Shared.Core.Images.page_del;
            this.MDELETE.Name = "MDELETE";
            resources.ApplyResources(this.MDELETE, "MDELETE");
            this.MDELETE.Click += new System.EventHandler(this.TDELETE_Click);
            // 
            // Ansicht
            // 
            this.Ansicht.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MVIEW_LARGE,
            this.MVIEW_SMALL,
            this.MVIEW_LIST,
            this.MVIEW_DETAILS,
            this.toolStripSeparator5,
            this.MVIEW_REFRESH});
            this.Ansicht.Name = "Ansicht";
            resources.ApplyResources(this.Ansicht, "Ansicht");
            this.Ansicht.Tag = "Currency";
            this.Ansicht.DropDownOpening += new System.EventHandler(this.TVIEW_DropDownOpening);
            this.Ansicht.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.TVIEW_DropDownItemClicked);
            // 
            // MVIEW_LARGE
            // 
            this.MVIEW_LARGE.Name = "MVIEW_LARGE";
            resources.ApplyResources(this.MVIEW_LARGE, "MVIEW_LARGE");
            this.MVIEW_LARGE.Tag = "VIEW_LARGE";
            // 
            // MVIEW_SMALL
            // 
            this.MVIEW_SMALL.Name = "MVIEW_SMALL";
            resources.ApplyResources(this.MVIEW_SMALL, "MVIEW_SMALL");
            this.MVIEW_SMALL.Tag = "VIEW_SMALL";
            // 
            // MVIEW_LIST
            // 
            this.MVIEW_LIST.Name = "MVIEW_LIST";
            resources.ApplyResources(this.MVIEW_LIST, "MVIEW_LIST");
            this.MVIEW_LIST.Tag = "VIEW_LIST";
            // 
            // MVIEW_DETAILS
            // 
            this.MVIEW_DETAILS.Name = "MVIEW_DETAILS";
            resources.ApplyResources(this.MVIEW_DETAILS, "MVIEW_DETAILS");
            this.MVIEW_DETAILS.Tag = "VIEW_DETAILS";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // MVIEW_REFRESH
            // 
            this.MVIEW_REFRESH.Image = ZalroRix.Shared.Core.Images.refresh16;
            this.MVIEW_REFRESH.Name = "MVIEW_REFRESH";
            resources.ApplyResources(this.MVIEW_REFRESH, "MVIEW_REFRESH");
            this.MVIEW_REFRESH.Tag = "VIEW_REFRESH";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TADD,
            this.TEDIT,
            this.TDELETE,
            this.TUPDATE,
            this.TPREPARE,
            this.TPRINT,
            this.toolStripSeparator6,
            this.TVIEW});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Stretch = true;
            // 
            // TADD
            // 
            this.TADD.Image = ZalroRix.Shared.Core.Images.page_add;
            resources.ApplyResources(this.TADD, "TADD");
            this.TADD.Name = "TADD";
            this.TADD.Click += new System.EventHandler(this.TADD_Click);
            // 
            // TEDIT
            // 
            this.TEDIT.Image = ZalroRix.Shared.Core.Images.page_edit;
            resources.ApplyResources(this.TEDIT, "TEDIT");
            this.TEDIT.Name = "TEDIT";
            this.TEDIT.Click += new System.EventHandler(this.TEDIT_Click);
            // 
            // TDELETE
            // 
            this.TDELETE.Image = ZalroRix.Shared.Core.Images.page_del;

            resources.ApplyResources(this.TDELETE, "TDELETE");
            this.TDELETE.Name = "TDELETE";
            this.TDELETE.Click += new System.EventHandler(this.TDELETE_Click);
            // 
            // TUPDATE
            // 
            this.TUPDATE.Image = ZalroRix.Shared.Core.Images.page_white_get;
            resources.ApplyResources(this.TUPDATE, "TUPDATE");
            this.TUPDATE.Name = "TUPDATE";
            this.TUPDATE.Click += new System.EventHandler(this.OnUpdateClick);
            // 
            // TPREPARE
            // 
            this.TPREPARE.Image = ZalroRix.Shared.Core.Images.zahlungen_bereitstellen;
            resources.ApplyResources(this.TPREPARE, "TPREPARE");
            this.TPREPARE.Name = "TPREPARE";
            this.TPREPARE.Click += new System.EventHandler(this.OnPrepareClick);
            // 
            // TPRINT
            // 
            this.TPRINT.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TPRINTER,
            this.TPREVIEW,
            this.toolStripSeparator3,
            this.TPDF,
            this.THTML,
            this.toolStripSeparator4,
            this.druckvorlagenGestaltenToolStripMenuItem});
            this.TPRINT.Image = ZalroRix.Shared.Core.Images.printer;
            resources.ApplyResources(this.TPRINT, "TPRINT");
            this.TPRINT.Name = "TPRINT";
            this.TPRINT.ButtonClick += new System.EventHandler(this.TPRINT_ButtonClick);
            this.TPRINT.DropDownOpening += new System.EventHandler(this.TPRINT_DropDownOpening);
            this.TPRINT.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.TPRINT_DropDownItemClicked);
            // 
            // TPRINTER
            // 
            this.TPRINTER.Image = ZalroRix.Shared.Core.Images.printer;
            this.TPRINTER.Name = "TPRINTER";
            resources.ApplyResources(this.TPRINTER, "TPRINTER");
            this.TPRINTER.Tag = "PRINTER";
            // 
            // TPREVIEW
            // 
            this.TPREVIEW.Image = ZalroRix.Shared.Core.Images.druckvorschau;
            this.TPREVIEW.Name = "TPREVIEW";
            resources.ApplyResources(this.TPREVIEW, "TPREVIEW");
            this.TPREVIEW.Tag = "PREVIEW";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // TPDF
            // 
            this.TPDF.Name = "TPDF";
            resources.ApplyResources(this.TPDF, "TPDF");
            this.TPDF.Tag = "PDF";
            // 
            // THTML
            // 
            this.THTML.Name = "THTML";
            resources.ApplyResources(this.THTML, "THTML");
            this.THTML.Tag = "HTML";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            this.toolStripSeparator4.Tag = "LLDESIGNEROPTION";
            // 
            // druckvorlagenGestaltenToolStripMenuItem
            // 
            this.druckvorlagenGestaltenToolStripMenuItem.Name = "druckvorlagenGestaltenToolStripMenuItem";
            resources.ApplyResources(this.druckvorlagenGestaltenToolStripMenuItem, "druckvorlagenGestaltenToolStripMenuItem");
            this.druckvorlagenGestaltenToolStripMenuItem.Tag = "LLDESIGNEROPTION";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // TVIEW
            // 
            this.TVIEW.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TVIEW_LARGE,
            this.TVIEW_SMALL,
            this.TVIEW_DETAILS});
            this.TVIEW.Image = ZalroRix.Shared.Core.Images.appl_view;
            resources.ApplyResources(this.TVIEW, "TVIEW");
            this.TVIEW.Name = "TVIEW";
            this.TVIEW.DropDownOpening += new System.EventHandler(this.TVIEW_DropDownOpening);
            this.TVIEW.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.TVIEW_DropDownItemClicked);
            // 
            // TVIEW_LARGE
            // 
            this.TVIEW_LARGE.Name = "TVIEW_LARGE";
            resources.ApplyResources(this.TVIEW_LARGE, "TVIEW_LARGE");
            // 
            // TVIEW_SMALL
            // 
            this.TVIEW_SMALL.CheckOnClick = true;
            this.TVIEW_SMALL.Name = "TVIEW_SMALL";
            resources.ApplyResources(this.TVIEW_SMALL, "TVIEW_SMALL");
            // 
            // TVIEW_DETAILS
            // 
            this.TVIEW_DETAILS.CheckOnClick = true;
            this.TVIEW_DETAILS.Name = "TVIEW_DETAILS";
            resources.ApplyResources(this.TVIEW_DETAILS, "TVIEW_DETAILS");
            // 
            // panelTitle1
            // 
            this.panelTitle1.Caption = "";
            resources.ApplyResources(this.panelTitle1, "panelTitle1");
            this.panelTitle1.DrawBorder = true;
            this.panelTitle1.LeftMargin = 8;
            this.panelTitle1.MainTitle = false;
            this.panelTitle1.Name = "panelTitle1";
            this.panelTitle1.TabStop = false;
            // 
            // listViewDataSet
            // 
            this.listViewDataSet.AllowColumnReorder = true;
            this.listViewDataSet.AlternateRowBackColor = System.Drawing.Color.Empty;
            this.listViewDataSet.ContextMenuStrip = this.contextMenuStrip1;
            this.listViewDataSet.DataSource = null;
            resources.ApplyResources(this.listViewDataSet, "listViewDataSet");
            this.listViewDataSet.EmptyListMsgFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewDataSet.FullRowSelect = true;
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
            this.listViewDataSet.SelectionChanged += new System.EventHandler(this.listViewDataSet_SelectionChanged);
            this.listViewDataSet.DeletePressed += new ZalroRix.Shared.GUI.Controls.ObjectListView.DeletePressedHandler(this.listViewDataSet_DeletePressed);
            this.listViewDataSet.VisibleChanged += new System.EventHandler(this.listViewDataSet_VisibleChanged);
            this.listViewDataSet.DoubleClick += new System.EventHandler(this.listViewDataSet_DoubleClick);
            this.listViewDataSet.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewDataSet_KeyDown);
            // 
            // listLabel1
            // 
            this.listLabel1.LicensingInfo = "YOUR_LICENSING_INFO";
            this.listLabel1.MaxRTFVersion = 65280;
            this.listLabel1.PreviewControl = null;
            this.listLabel1.Unit = combit.Reporting.LlUnits.SysDefault;
            // 
            // BaseDataContainer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listViewDataSet);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.panelTitle1);
            this.Controls.Add(this.menuStrip1);
            this.Name = "BaseDataContainer";
            this.contextMenuStrip1.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private ZalroRix.Shared.GUI.Controls.Panels.PanelTitle panelTitle1;
        protected  ZalroRix.Shared.GUI.Controls.DataListView listViewDataSet;
        private  System.Windows.Forms.MenuStrip menuStrip1;
        protected  System.Windows.Forms.ToolStripMenuItem Element;
        protected  System.Windows.Forms.ToolStripMenuItem Ansicht;
        protected  System.Windows.Forms.ToolStripButton TADD;
        private  System.Windows.Forms.ToolStripButton TEDIT;
        private  System.Windows.Forms.ToolStripButton TDELETE;
        private  System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private  System.Windows.Forms.ToolStripDropDownButton TVIEW;
        private  System.Windows.Forms.ToolStripMenuItem TVIEW_LARGE;
        private  System.Windows.Forms.ToolStripMenuItem TVIEW_SMALL;
        private  System.Windows.Forms.ToolStripMenuItem TVIEW_DETAILS;
        private  System.Windows.Forms.ToolStripMenuItem MVIEW_LARGE;
        private  System.Windows.Forms.ToolStripMenuItem MVIEW_LIST;
        private  System.Windows.Forms.ToolStripMenuItem MVIEW_DETAILS;
        protected  System.Windows.Forms.ToolStripMenuItem neuToolStripMenuItem;
        private  System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private  System.Windows.Forms.ToolStripMenuItem MEDIT;
        private  System.Windows.Forms.ToolStripMenuItem MDELETE;
        private  System.Windows.Forms.ToolStrip toolStrip1;
        private  System.Windows.Forms.ToolStripMenuItem CADD;
        private  System.Windows.Forms.ToolStripMenuItem CEDIT;
        private  System.Windows.Forms.ToolStripMenuItem CDELETE;
        private  System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private  System.Windows.Forms.ToolStripMenuItem ansichtToolStripMenuItem;
        private  System.Windows.Forms.ToolStripMenuItem CVIEW_LARGE;
        private  System.Windows.Forms.ToolStripMenuItem CVIEW_SMALL;
        private  System.Windows.Forms.ToolStripMenuItem CVIEW_DETAILS;        
        protected  System.Windows.Forms.ToolStripSplitButton TPRINT;
        private  System.Windows.Forms.ToolStripMenuItem TPRINTER;
        private  System.Windows.Forms.ToolStripMenuItem TPREVIEW;
        private  System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private  System.Windows.Forms.ToolStripMenuItem TPDF;
        protected   System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private  System.Windows.Forms.ToolStripButton TUPDATE;
        private  System.Windows.Forms.ToolStripMenuItem THTML;
        private  System.Windows.Forms.ToolStripButton TPREPARE;       
        protected  combit.Reporting.ListLabel listLabel1;
        private  System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private  System.Windows.Forms.ToolStripMenuItem druckvorlagenGestaltenToolStripMenuItem;
        private  System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem MVIEW_REFRESH;
        private System.Windows.Forms.ToolStripMenuItem MVIEW_SMALL;
    }
}
