namespace ZalroRix.PaymentComponents.PCAccounts.Controls
{
    partial class AccountStatementPanel
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountStatementPanel));
            this.saveFileDialogExcel = new System.Windows.Forms.SaveFileDialog();
            this.saveFileDialogCSV = new System.Windows.Forms.SaveFileDialog();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.TNEW = new System.Windows.Forms.ToolStripButton();
            this.TEDIT = new System.Windows.Forms.ToolStripButton();
            this.TDELETE = new System.Windows.Forms.ToolStripButton();
            this.TPRINT = new System.Windows.Forms.ToolStripSplitButton();
            this.TStatementsPrinter = new System.Windows.Forms.ToolStripMenuItem();
            this.TStatementsPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.TStatementsPDF = new System.Windows.Forms.ToolStripMenuItem();
            this.TStatementsHTML = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.TSPRINT = new System.Windows.Forms.ToolStripSplitButton();
            this.TSlipsPrinter = new System.Windows.Forms.ToolStripMenuItem();
            this.TSlipsPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.TSlipsPDF = new System.Windows.Forms.ToolStripMenuItem();
            this.TSlipsHTML = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.druckvorlageGestaltenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TEXPORT = new System.Windows.Forms.ToolStripDropDownButton();
            this.TStatementsExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.TStatementsCSV = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.TROULES = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tbFilter = new System.Windows.Forms.ToolStripButton();
            this.tsbFilter = new System.Windows.Forms.ToolStripLabel();
            this.tsbBis = new System.Windows.Forms.ToolStripLabel();
            this.TMONTH = new System.Windows.Forms.ToolStripButton();
            this.TYEAR = new System.Windows.Forms.ToolStripButton();
            this.TALL = new System.Windows.Forms.ToolStripButton();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmItemNew = new System.Windows.Forms.ToolStripMenuItem();
            this.cmItemEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.cmItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.listLabel1 = new combit.Reporting.ListLabel(this.components);
            this.listViewDataSet = new ZalroRix.Shared.GUI.Controls.DataListView();
            this.olvBookingDate = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvBookingText = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvDetails = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvValutaDate = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvDebitAmount = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvCreditAmount = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvBalance = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvCategory = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvCostCenter = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvComment = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnFibu = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.cmItemDuplicate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // saveFileDialogExcel
            // 
            this.saveFileDialogExcel.DefaultExt = "xml";
            resources.ApplyResources(this.saveFileDialogExcel, "saveFileDialogExcel");
            this.saveFileDialogExcel.RestoreDirectory = true;
            // 
            // saveFileDialogCSV
            // 
            this.saveFileDialogCSV.DefaultExt = "csv";
            resources.ApplyResources(this.saveFileDialogCSV, "saveFileDialogCSV");
            this.saveFileDialogCSV.RestoreDirectory = true;
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TNEW,
            this.TEDIT,
            this.TDELETE,
            this.TPRINT,
            this.TSPRINT,
            this.TEXPORT,
            this.tsSep1,
            this.TROULES,
            this.toolStripSeparator2,
            this.tbFilter,
            this.tsbFilter,
            this.tsbBis,
            this.TMONTH,
            this.TYEAR,
            this.TALL});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Stretch = true;
            this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
            // 
            // TNEW
            // 
            this.TNEW.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.TNEW, "TNEW");
            this.TNEW.Name = "TNEW";
            this.TNEW.Tag = "NEW";
            // 
            // TEDIT
            // 
            this.TEDIT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.TEDIT, "TEDIT");
            this.TEDIT.Name = "TEDIT";
            this.TEDIT.Tag = "EDIT";
            // 
            // TDELETE
            // 
            this.TDELETE.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.TDELETE, "TDELETE");
            this.TDELETE.Name = "TDELETE";
            this.TDELETE.Tag = "DELETE";
            // 
            // TPRINT
            // 
            this.TPRINT.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TStatementsPrinter,
            this.TStatementsPreview,
            this.toolStripSeparator3,
            this.TStatementsPDF,
            this.TStatementsHTML,
            this.toolStripSeparator1,
            this.toolStripMenuItem1});
            resources.ApplyResources(this.TPRINT, "TPRINT");
            this.TPRINT.Name = "TPRINT";
            this.TPRINT.ButtonClick += new System.EventHandler(this.TPRINT_ButtonClick);
            this.TPRINT.DropDownOpening += new System.EventHandler(this.TPRINT_DropDownOpening);
            this.TPRINT.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.TPRINT_DropDownItemClicked);
            // 
            // TStatementsPrinter
            // 
            resources.ApplyResources(this.TStatementsPrinter, "TStatementsPrinter");
            this.TStatementsPrinter.Name = "TStatementsPrinter";
            this.TStatementsPrinter.Tag = "PRINTER";
            // 
            // TStatementsPreview
            // 
            resources.ApplyResources(this.TStatementsPreview, "TStatementsPreview");
            this.TStatementsPreview.Name = "TStatementsPreview";
            this.TStatementsPreview.Tag = "PREVIEW";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // TStatementsPDF
            // 
            this.TStatementsPDF.Name = "TStatementsPDF";
            resources.ApplyResources(this.TStatementsPDF, "TStatementsPDF");
            this.TStatementsPDF.Tag = "PDF";
            // 
            // TStatementsHTML
            // 
            this.TStatementsHTML.Name = "TStatementsHTML";
            resources.ApplyResources(this.TStatementsHTML, "TStatementsHTML");
            this.TStatementsHTML.Tag = "HTML";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Tag = "LLDESIGNEROPTION";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Tag = "LLDESIGNEROPTION";
            // 
            // TSPRINT
            // 
            this.TSPRINT.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSlipsPrinter,
            this.TSlipsPreview,
            this.toolStripSeparator4,
            this.TSlipsPDF,
            this.TSlipsHTML,
            this.toolStripSeparator5,
            this.druckvorlageGestaltenToolStripMenuItem});
            resources.ApplyResources(this.TSPRINT, "TSPRINT");
            this.TSPRINT.Name = "TSPRINT";
            this.TSPRINT.ButtonClick += new System.EventHandler(this.TSPRINT_ButtonClick);
            this.TSPRINT.DropDownOpening += new System.EventHandler(this.TPRINT_DropDownOpening);
            this.TSPRINT.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.TSPRINT_DropDownItemClicked);
            // 
            // TSlipsPrinter
            // 
            resources.ApplyResources(this.TSlipsPrinter, "TSlipsPrinter");
            this.TSlipsPrinter.Name = "TSlipsPrinter";
            this.TSlipsPrinter.Tag = "SPRINTER";
            // 
            // TSlipsPreview
            // 
            resources.ApplyResources(this.TSlipsPreview, "TSlipsPreview");
            this.TSlipsPreview.Name = "TSlipsPreview";
            this.TSlipsPreview.Tag = "SPREVIEW";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // TSlipsPDF
            // 
            this.TSlipsPDF.Name = "TSlipsPDF";
            resources.ApplyResources(this.TSlipsPDF, "TSlipsPDF");
            this.TSlipsPDF.Tag = "SPDF";
            // 
            // TSlipsHTML
            // 
            this.TSlipsHTML.Name = "TSlipsHTML";
            resources.ApplyResources(this.TSlipsHTML, "TSlipsHTML");
            this.TSlipsHTML.Tag = "SHTML";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            this.toolStripSeparator5.Tag = "LLDESIGNEROPTION";
            // 
            // druckvorlageGestaltenToolStripMenuItem
            // 
            this.druckvorlageGestaltenToolStripMenuItem.Name = "druckvorlageGestaltenToolStripMenuItem";
            resources.ApplyResources(this.druckvorlageGestaltenToolStripMenuItem, "druckvorlageGestaltenToolStripMenuItem");
            this.druckvorlageGestaltenToolStripMenuItem.Tag = "SLLDESIGNEROPTION";
            // 
            // TEXPORT
            // 
            this.TEXPORT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TEXPORT.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TStatementsExcel,
            this.TStatementsCSV});
            resources.ApplyResources(this.TEXPORT, "TEXPORT");
            this.TEXPORT.Name = "TEXPORT";
            this.TEXPORT.Tag = "EXPORT";
            this.TEXPORT.DropDownOpening += new System.EventHandler(this.TEXPORT_DropDownOpening);
            this.TEXPORT.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.TEXPORT_DropDownItemClicked);
            // 
            // TStatementsExcel
            // 
            this.TStatementsExcel.Name = "TStatementsExcel";
            resources.ApplyResources(this.TStatementsExcel, "TStatementsExcel");
            this.TStatementsExcel.Tag = "EXCEL";
            // 
            // TStatementsCSV
            // 
            this.TStatementsCSV.Name = "TStatementsCSV";
            resources.ApplyResources(this.TStatementsCSV, "TStatementsCSV");
            this.TStatementsCSV.Tag = "CSV";
            // 
            // tsSep1
            // 
            this.tsSep1.Name = "tsSep1";
            resources.ApplyResources(this.tsSep1, "tsSep1");
            // 
            // TROULES
            // 
            resources.ApplyResources(this.TROULES, "TROULES");
            this.TROULES.Name = "TROULES";
            this.TROULES.Tag = "ROULES";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // tbFilter
            // 
            resources.ApplyResources(this.tbFilter, "tbFilter");
            this.tbFilter.Margin = new System.Windows.Forms.Padding(0, 1, 20, 2);
            this.tbFilter.Name = "tbFilter";
            this.tbFilter.Tag = "FILTER";
            // 
            // tsbFilter
            // 
            resources.ApplyResources(this.tsbFilter, "tsbFilter");
            this.tsbFilter.Name = "tsbFilter";
            // 
            // tsbBis
            // 
            this.tsbBis.Name = "tsbBis";
            resources.ApplyResources(this.tsbBis, "tsbBis");
            // 
            // TMONTH
            // 
            resources.ApplyResources(this.TMONTH, "TMONTH");
            this.TMONTH.Margin = new System.Windows.Forms.Padding(12, 1, 0, 2);
            this.TMONTH.Name = "TMONTH";
            this.TMONTH.Tag = "MONTH";
            // 
            // TYEAR
            // 
            resources.ApplyResources(this.TYEAR, "TYEAR");
            this.TYEAR.Name = "TYEAR";
            this.TYEAR.Tag = "YEAR";
            // 
            // TALL
            // 
            resources.ApplyResources(this.TALL, "TALL");
            this.TALL.Name = "TALL";
            this.TALL.Tag = "ALL";
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dateTimePicker1, "dateTimePicker1");
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.ValueChanged += new System.EventHandler(this.DateFrom_ValueChanged);
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dateTimePicker2, "dateTimePicker2");
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.ValueChanged += new System.EventHandler(this.DateTo_ValueChanged);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmItemNew,
            this.cmItemEdit,
            this.cmItemDelete,
            this.cmItemDuplicate});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            this.contextMenuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
            // 
            // cmItemNew
            // 
            resources.ApplyResources(this.cmItemNew, "cmItemNew");
            this.cmItemNew.Name = "cmItemNew";
            this.cmItemNew.Tag = "NEW";
            // 
            // cmItemEdit
            // 
            resources.ApplyResources(this.cmItemEdit, "cmItemEdit");
            this.cmItemEdit.Name = "cmItemEdit";
            this.cmItemEdit.Tag = "EDIT";
            // 
            // cmItemDelete
            // 
            resources.ApplyResources(this.cmItemDelete, "cmItemDelete");
            this.cmItemDelete.Name = "cmItemDelete";
            this.cmItemDelete.Tag = "DELETE";
            // 
            // listLabel1
            // 
            this.listLabel1.AutoPrinterSettingsStream = null;
            this.listLabel1.AutoProjectStream = null;
            this.listLabel1.DrilldownAvailable = true;
            this.listLabel1.EMFResolution = 100;
            this.listLabel1.FileRepository = null;
            this.listLabel1.GenericMaximumRecordCount = -1;
            this.listLabel1.LicensingInfo = "<LISTLABEL_LICENSING_INFO>";
            this.listLabel1.LockNextChar = 8288;
            this.listLabel1.MaxRTFVersion = 65280;
            this.listLabel1.PhantomSpace = 8203;
            this.listLabel1.PreviewControl = null;
            this.listLabel1.UseHardwareCopiesForLabels = false;
            this.listLabel1.UseTableSchemaForDesignMode = false;
            // 
            // listViewDataSet
            // 
            this.listViewDataSet.AllowColumnReorder = true;
            this.listViewDataSet.AlternateRowBackColor = System.Drawing.Color.Empty;
            this.listViewDataSet.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvBookingDate,
            this.olvBookingText,
            this.olvDetails,
            this.olvValutaDate,
            this.olvDebitAmount,
            this.olvCreditAmount,
            this.olvBalance,
            this.olvCategory,
            this.olvCostCenter,
            this.olvComment,
            this.olvColumnFibu});
            this.listViewDataSet.ContextMenuStrip = this.contextMenuStrip1;
            this.listViewDataSet.DataSource = null;
            resources.ApplyResources(this.listViewDataSet, "listViewDataSet");
            this.listViewDataSet.EmptyListMsgFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewDataSet.EnableQuickSearch = false;
            this.listViewDataSet.FullRowSelect = true;
            this.listViewDataSet.Name = "listViewDataSet";
            this.listViewDataSet.OwnerDraw = true;
            this.listViewDataSet.ShowGroups = false;
            this.listViewDataSet.Tag = "AccountStatementsView";
            this.listViewDataSet.UseAlternatingBackColors = true;
            this.listViewDataSet.UseCompatibleStateImageBehavior = false;
            this.listViewDataSet.View = System.Windows.Forms.View.Details;
            this.listViewDataSet.SelectionChanged += new System.EventHandler(this.listViewDataSet_SelectionChanged);
            this.listViewDataSet.DeletePressed += new ZalroRix.Shared.GUI.Controls.ObjectListView.DeletePressedHandler(this.listViewDataSet_DeletePressed);
            this.listViewDataSet.SelectedIndexChanged += new System.EventHandler(this.listViewDataSet_SelectedIndexChanged);
            this.listViewDataSet.VisibleChanged += new System.EventHandler(this.listViewDataSet_VisibleChanged);
            this.listViewDataSet.Click += new System.EventHandler(this.listViewDataSet_Click);
            this.listViewDataSet.DoubleClick += new System.EventHandler(this.listViewDataSet_DoubleClick);
            this.listViewDataSet.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listViewDataSet_MouseMove);
            // 
            // olvBookingDate
            // 
            this.olvBookingDate.AspectName = "BookingDate";
            this.olvBookingDate.AspectToStringFormat = "{0:d}";
            this.olvBookingDate.Tag = "BookingDate";
            resources.ApplyResources(this.olvBookingDate, "olvBookingDate");
            // 
            // olvBookingText
            // 
            this.olvBookingText.AspectName = "BookingText";
            this.olvBookingText.Tag = "BookingText";
            resources.ApplyResources(this.olvBookingText, "olvBookingText");
            // 
            // olvDetails
            // 
            this.olvDetails.AspectName = "Details";
            this.olvDetails.IsTileViewColumn = true;
            this.olvDetails.Tag = "DETAILS";
            resources.ApplyResources(this.olvDetails, "olvDetails");
            // 
            // olvValutaDate
            // 
            this.olvValutaDate.AspectName = "ValutaDate";
            this.olvValutaDate.AspectToStringFormat = "{0:d}";
            this.olvValutaDate.Tag = "ValutaDate";
            resources.ApplyResources(this.olvValutaDate, "olvValutaDate");
            // 
            // olvDebitAmount
            // 
            this.olvDebitAmount.AspectName = "DebitAmount";
            this.olvDebitAmount.Tag = "DebitAmount";
            resources.ApplyResources(this.olvDebitAmount, "olvDebitAmount");
            // 
            // olvCreditAmount
            // 
            this.olvCreditAmount.AspectName = "CreditAmount";
            this.olvCreditAmount.Tag = "CreditAmount";
            resources.ApplyResources(this.olvCreditAmount, "olvCreditAmount");
            // 
            // olvBalance
            // 
            this.olvBalance.AspectName = "Balance";
            this.olvBalance.Tag = "BALANCE";
            resources.ApplyResources(this.olvBalance, "olvBalance");
            // 
            // olvCategory
            // 
            this.olvCategory.AspectName = "Category";
            this.olvCategory.Tag = "Category";
            resources.ApplyResources(this.olvCategory, "olvCategory");
            // 
            // olvCostCenter
            // 
            this.olvCostCenter.AspectName = "CostCenter";
            this.olvCostCenter.Tag = "Cost";
            resources.ApplyResources(this.olvCostCenter, "olvCostCenter");
            // 
            // olvComment
            // 
            this.olvComment.AspectName = "Comment";
            this.olvComment.Tag = "Comm";
            resources.ApplyResources(this.olvComment, "olvComment");
            // 
            // olvColumnFibu
            // 
            this.olvColumnFibu.AspectName = "PAFibu";
            this.olvColumnFibu.Tag = "FIBU";
            resources.ApplyResources(this.olvColumnFibu, "olvColumnFibu");
            // 
            // cmItemDuplicate
            // 
            resources.ApplyResources(this.cmItemDuplicate, "cmItemDuplicate");
            this.cmItemDuplicate.Name = "cmItemDuplicate";
            this.cmItemDuplicate.Tag = "DUPLICATE";
            // 
            // AccountStatementPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dateTimePicker2);
            this.Controls.Add(this.listViewDataSet);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.dateTimePicker1);
            this.Name = "AccountStatementPanel";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ZalroRix.Shared.GUI.Controls.DataListView listViewDataSet;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvValutaDate;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvBookingText;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvDebitAmount;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvBalance;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvBookingDate;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvCreditAmount;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvDetails;
        private System.Windows.Forms.SaveFileDialog saveFileDialogExcel;
        private System.Windows.Forms.SaveFileDialog saveFileDialogCSV;
        private System.Windows.Forms.ToolStripSplitButton TPRINT;
        private System.Windows.Forms.ToolStripMenuItem TStatementsPrinter;
        private System.Windows.Forms.ToolStripMenuItem TStatementsPreview;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem TStatementsPDF;
        private System.Windows.Forms.ToolStripMenuItem TStatementsHTML;
        private System.Windows.Forms.ToolStripDropDownButton TEXPORT;
        private System.Windows.Forms.ToolStripMenuItem TStatementsExcel;
        private System.Windows.Forms.ToolStripMenuItem TStatementsCSV;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.ToolStripLabel tsbFilter;
        private System.Windows.Forms.DateTimePicker dateTimePicker2;
        private System.Windows.Forms.ToolStripLabel tsbBis;
        private System.Windows.Forms.ToolStripButton TMONTH;
        private System.Windows.Forms.ToolStripButton TYEAR;
        private System.Windows.Forms.ToolStripButton TALL;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvCategory;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvCostCenter;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvComment;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripSeparator tsSep1;
        private System.Windows.Forms.ToolStripButton TROULES;
        private System.Windows.Forms.ToolStripMenuItem cmItemNew;
        private System.Windows.Forms.ToolStripButton TNEW;
        private System.Windows.Forms.ToolStripButton TEDIT;
        private System.Windows.Forms.ToolStripButton TDELETE;
        private System.Windows.Forms.ToolStripMenuItem cmItemEdit;
        private System.Windows.Forms.ToolStripMenuItem cmItemDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripButton tbFilter;
        private combit.Reporting.ListLabel listLabel1;
        private System.Windows.Forms.ToolStripSplitButton TSPRINT;
        private System.Windows.Forms.ToolStripMenuItem TSlipsPrinter;
        private System.Windows.Forms.ToolStripMenuItem TSlipsPreview;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem TSlipsPDF;
        private System.Windows.Forms.ToolStripMenuItem TSlipsHTML;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem druckvorlageGestaltenToolStripMenuItem;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnFibu;
        private System.Windows.Forms.ToolStripMenuItem cmItemDuplicate;
    }
}
