namespace ZalroRix.PaymentComponents.PCPayments.Controls
{
    partial class ArchivListPanel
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
            if (disposing)
            {
                ZalroRix.Shared.Core.EventCenter.ArchivedPaymentsChanged -= new Shared.Core.EventCenter.ArchivedPaymentsChangedHandler(EventCenter_ArchivedPaymentsChanged);
                ZalroRix.Shared.Core.EventCenter.AccountListModified -= new Shared.Core.EventCenter.AccountListModifiedHandler(EventCenter_AccountListModified);
                Classes.AssemblyEventCenter.ReactivatwelleTros -=
                    AssemblyEventCenter_ReactivatwelleTros;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArchivListPanel));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DETAILS = new System.Windows.Forms.ToolStripMenuItem();
            this.DELETE = new System.Windows.Forms.ToolStripMenuItem();
            this.menuConvertPaymentToStandingOrder = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemNormalizeAdddress = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemPrintPaymentJournal = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.REACTIV = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemStatusDone = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemStatusAccept = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemStatusError = new System.Windows.Forms.ToolStripMenuItem();
            this.listLabel1 = new combit.Reporting.ListLabel(this.components);
            this.bgWorkerProtocol = new System.ComponentModel.BackgroundWorker();
            this.timerPain002 = new System.Windows.Forms.Timer(this.components);
            this.listViewDataSet = new ZalroRix.Shared.GUI.Controls.DataListView();
            this.olvColumnBeg = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnStatus = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnVisum = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnSource = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnTermin = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnArchiv = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnWaehrung = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnBetrag = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnBegKonto = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnLastkonto = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnDescription = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnBookingtext = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnFibu = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnPayList = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnMessage = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnIsSalary = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.panelTitle1 = new ZalroRix.Shared.GUI.Controls.Panels.PanelTitle();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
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
            this.imageList1.Images.SetKeyName(11, "wir.png");
            this.imageList1.Images.SetKeyName(12, "wird.png");
            this.imageList1.Images.SetKeyName(ImageIndexPain002StatusAccepted, "Pain002StatusAccepted.png");
            this.imageList1.Images.SetKeyName(ImageIndexPain002StatusExecuted, "Pain002StatusExecuted.png");
            this.imageList1.Images.SetKeyName(ImageIndexPain002StatusPending, "Pain002StatusPending.png");
            this.imageList1.Images.SetKeyName(16, "Pain002StatusRejected.png");
            this.imageList1.Images.SetKeyName(ImageIndexPain002StatusUndefined, "Pain002StatusUndefined.png");
            this.imageList1.Images.SetKeyName(ImageIndexPain002StatusUnknown, "Pain002StatusUnknown.png");
            this.imageList1.Images.SetKeyName(ImageIndexPain002StatusClosed, "Pain002StatusClosed.png");
            this.imageList1.Images.SetKeyName(ImageIndexPain002StatusTransmitted, "Pain002StatusTransmitted.png");
            this.imageList1.Images.SetKeyName(ImageIndexNoPainPayment, "NoPainPayment.png");
            this.imageList1.Images.SetKeyName(ImageIndexPain002StatusAcceptedTechnical, "Pain002StatusAcceptedTechnical.png");
            this.imageList1.Images.SetKeyName(23, "Icon_QR_Code_16x16.png");
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.Images.SetKeyName(0, "idi_orange_32x32.png");
            this.imageList2.Images.SetKeyName(1, "idi_red_32x32.png");
            this.imageList2.Images.SetKeyName(2, "idi_ipi.ico");
            this.imageList2.Images.SetKeyName(3, "utrag2.ico");
            this.imageList2.Images.SetKeyName(4, "earth_32x32.png");
            this.imageList2.Images.SetKeyName(5, "schweiz_32x32.png");
            this.imageList2.Images.SetKeyName(6, "PGI_32x32.png");
            this.imageList2.Images.SetKeyName(7, "GIP_32x32.png");
            this.imageList2.Images.SetKeyName(8, "BGI_32x32.png");
            this.imageList2.Images.SetKeyName(9, "PCA_32x32.png");
            this.imageList2.Images.SetKeyName(10, "ZA32.png");
            this.imageList2.Images.SetKeyName(11, "wir32.ico");
            this.imageList2.Images.SetKeyName(12, "wird32.ico");
            this.imageList2.Images.SetKeyName(ImageIndexPain002StatusAccepted, "Pain002StatusAccepted.png");
            this.imageList2.Images.SetKeyName(ImageIndexPain002StatusExecuted, "Pain002StatusExecuted.png");
            this.imageList2.Images.SetKeyName(ImageIndexPain002StatusPending, "Pain002StatusPending.png");
            this.imageList2.Images.SetKeyName(16, "Pain002StatusRejected.png");
            this.imageList2.Images.SetKeyName(ImageIndexPain002StatusUndefined, "Pain002StatusUndefined.png");
            this.imageList2.Images.SetKeyName(ImageIndexPain002StatusUnknown, "Pain002StatusUnknown.png");
            this.imageList2.Images.SetKeyName(ImageIndexPain002StatusClosed, "Pain002StatusClosed.png");
            this.imageList2.Images.SetKeyName(ImageIndexPain002StatusTransmitted, "Pain002StatusTransmitted.png");
            this.imageList2.Images.SetKeyName(ImageIndexNoPainPayment, "NoPainPayment.png");
            this.imageList2.Images.SetKeyName(ImageIndexPain002StatusAcceptedTechnical, "Pain002StatusAcceptedTechnical.png");
            this.imageList2.Images.SetKeyName(23, "Icon_QR_Code_32x32.png");
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(ImageIndexPain002StatusTransmitted, ImageIndexPain002StatusTransmitted);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DETAILS,
            this.DELETE,
            this.menuConvertPaymentToStandingOrder,
            this.menuItemNormalizeAdddress,
            this.menuItemPrintPaymentJournal,
            this.toolStripSeparator1,
            this.REACTIV,
            this.menuStatus});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            this.contextMenuStrip1.ItemClicked += contextMenuStrip1_ItemClicked;
            // 
            // DETAILS
            // 
            resources.ApplyResources(this.DETAILS, "DETAILS");
            this.DETAILS.Name = "DETAILS";
            this.DETAILS.Tag = "DETAILS";
            // 
            // DELETE
            // 
            resources.ApplyResources(this.DELETE, "DELETE");
            this.DELETE.Name = "DELETE";
            this.DELETE.Tag = "DELETE";
            // 
            // menuConvertPaymentToStandingOrder
            // 
            resources.ApplyResources(this.menuConvertPaymentToStandingOrder, "menuConvertPaymentToStandingOrder");
            this.menuConvertPaymentToStandingOrder.Name = "menuConvertPaymentToStandingOrder";
            this.menuConvertPaymentToStandingOrder.Tag = "ConvertPaymentToStandingOrder";
            // 
            // menuItemNormalizeAdddress
            // 
            this.menuItemNormalizeAdddress.Name = "menuItemNormalizeAdddress";
            resources.ApplyResources(this.menuItemNormalizeAdddress, "menuItemNormalizeAdddress");
            this.menuItemNormalizeAdddress.Tag = "NormalizeAddress";
            this.menuItemNormalizeAdddress.Text = Strings.NormalizeAddress;
            // 
            // menuItemPrintPaymentJournal
            // 
            this.menuItemPrintPaymentJournal.Name = "menuItemPrintPaymentJournal";
            resources.ApplyResources(this.menuItemPrintPaymentJournal, "menuItemPrintPaymentJournal");
            this.menuItemPrintPaymentJournal.Tag = "PrintPaymentJournal";
            this.menuItemPrintPaymentJournal.Text = Strings.PrintPaymentJournal;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // REACTIV
            // 
            resources.ApplyResources(this.REACTIV, "REACTIV");
            this.REACTIV.Name = "REACTIV";
            this.REACTIV.Tag = "REACTIV";
            // 
            // menuStatus
            // 
            this.menuStatus.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemStatusDone,
            this.menuItemStatusAccept,
            this.menuItemStatusError});
            this.menuStatus.Name = "menuStatus";
            resources.ApplyResources(this.menuStatus, "menuStatus");
            this.menuStatus.DropDownOpening += new System.EventHandler(this.menuStatus_DropDownOpening);
            this.menuStatus.DropDownItemClicked += contextMenuStrip1_ItemClicked;
            // 
            // menuItemStatusDone
            // 
            this.menuItemStatusDone.Name = "menuItemStatusDone";
            resources.ApplyResources(this.menuItemStatusDone, "menuItemStatusDone");
            this.menuItemStatusDone.Tag = "StatusClosed";
            // 
            // menuItemStatusAccept
            // 
            this.menuItemStatusAccept.Name = "menuItemStatusAccept";
            resources.ApplyResources(this.menuItemStatusAccept, "menuItemStatusAccept");
            this.menuItemStatusAccept.Tag = "StatusAccepted";
            // 
            // menuItemStatusError
            // 
            this.menuItemStatusError.Name = "menuItemStatusError";
            resources.ApplyResources(this.menuItemStatusError, "menuItemStatusError");
            this.menuItemStatusError.Tag = "StatusRejected";
            // 
            // listLabel1
            // 
            this.listLabel1.AutoPrinterSettingsStream = null;
            this.listLabel1.AutoProjectStream = null;
            this.listLabel1.DataBindingMode = combit.Reporting.DataBindingMode.None;
            this.listLabel1.DrilldownAvailable = true;
            this.listLabel1.EMFResolution = 100;
            this.listLabel1.FileRepository = null;
            this.listLabel1.GenericMaximumRecordCount = -1;
            this.listLabel1.LicensingInfo = "YOUR_LICENSING_INFO";
            this.listLabel1.LockNextChar = ((char)(8288));
            this.listLabel1.MaxRTFVersion = ((ushort)(65280));
            this.listLabel1.PhantomSpace = ((char)(8203));
            this.listLabel1.PreviewControl = null;
            this.listLabel1.Unit = combit.Reporting.LlUnits.SystemDefault;
            this.listLabel1.UseHardwareCopiesForLabels = false;
            this.listLabel1.UseTableSchemaForDesignMode = false;
            // 
            // bgWorkerProtocol
            // 
            this.bgWorkerProtocol.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorkerProtocol_DoWork);
            this.bgWorkerProtocol.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorkerProtocol_RunWorkerCompleted);
            // 
            // timerPain002
            // 
            this.timerPain002.Interval = 5000;
            this.timerPain002.Tick += new System.EventHandler(this.timerPain002_Tick);
            // 
            // listViewDataSet
            // 
            this.listViewDataSet.AllowColumnReorder = true;
            this.listViewDataSet.AlternateRowBackColor = System.Drawing.Color.Empty;
            this.listViewDataSet.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumnBeg,
            this.olvColumnStatus,
            this.olvColumnVisum,
            this.olvColumnSource,
            this.olvColumnTermin,
            this.olvColumnArchiv,
            this.olvColumnWaehrung,
            this.olvColumnBetrag,
            this.olvColumnBegKonto,
            this.olvColumnLastkonto,
            this.olvColumnDescription,
            this.olvColumnBookingtext,
            this.olvColumnFibu,
            this.olvColumnPayList,
            this.olvColumnMessage,
            this.olvColumnIsSalary});
            this.listViewDataSet.ContextMenuStrip = this.contextMenuStrip1;
            this.listViewDataSet.DataSource = null;
            resources.ApplyResources(this.listViewDataSet, "listViewDataSet");
            this.listViewDataSet.EmptyListMsgFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewDataSet.FullRowSelect = true;
            this.listViewDataSet.HideSelection = false;
            this.listViewDataSet.LargeImageList = this.imageList2;
            this.listViewDataSet.Name = "listViewDataSet";
            this.listViewDataSet.OwnerDraw = true;
            this.listViewDataSet.ShowGroups = false;
            this.listViewDataSet.ShowImagesOnSubItems = true;
            this.listViewDataSet.ShowItemCountOnGroups = true;
            this.listViewDataSet.ShowItemToolTips = true;
            this.listViewDataSet.SmallImageList = this.imageList1;
            this.listViewDataSet.SortGroupItemsByPrimaryColumn = false;
            this.listViewDataSet.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewDataSet.Tag = "ArchiveView";
            this.listViewDataSet.UseCompatibleStateImageBehavior = false;
            this.listViewDataSet.View = System.Windows.Forms.View.Details;
            this.listViewDataSet.SelectionChanged += new System.EventHandler(this.listViewDataSet_SelectionChanged);
            this.listViewDataSet.DeletePressed += listViewDataSet_DeletePressed;
            this.listViewDataSet.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewDataSet_ItemDrag);
            this.listViewDataSet.VisibleChanged += new System.EventHandler(this.listViewDataSet_VisibleChanged);
            this.listViewDataSet.Click += new System.EventHandler(this.listViewDataSet_Click);
            this.listViewDataSet.DoubleClick += new System.EventHandler(this.listViewDataSet_DoubleClick);
            this.listViewDataSet.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewDataSet_KeyDown);
            this.listViewDataSet.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listViewDataSet_MouseMove);
            // 
            // olvColumnBeg
            // 
            this.olvColumnBeg.AspectName = "PABegAddr1";
            this.olvColumnBeg.IsEditable = false;
            this.olvColumnBeg.IsTileViewColumn = true;
            this.olvColumnBeg.Tag = "BEG";
            resources.ApplyResources(this.olvColumnBeg, "olvColumnBeg");
            // 
            // olvColumnStatus
            // 
            this.olvColumnStatus.AspectName = "PAStatus";
            this.olvColumnStatus.IsEditable = false;
            this.olvColumnStatus.IsTileViewColumn = true;
            this.olvColumnStatus.Tag = "STATUS";
            resources.ApplyResources(this.olvColumnStatus, "olvColumnStatus");
            this.olvColumnStatus.UserCanChangeVisibility = false;
            // 
            // olvColumnVisum
            // 
            this.olvColumnVisum.AspectName = "PAVISUM";
            this.olvColumnVisum.Tag = "VISUM";
            resources.ApplyResources(this.olvColumnVisum, "olvColumnVisum");
            this.olvColumnVisum.UserCanChangeVisibility = false;
            // 
            // olvColumnSource
            // 
            this.olvColumnSource.AspectName = "PASource";
            this.olvColumnSource.Tag = "SOURCE";
            resources.ApplyResources(this.olvColumnSource, "olvColumnSource");
            // 
            // olvColumnTermin
            // 
            this.olvColumnTermin.AspectName = "PATermin";
            this.olvColumnTermin.AspectToStringFormat = "{0:d}";
            resources.ApplyResources(this.olvColumnTermin, "olvColumnTermin");
            this.olvColumnTermin.IsEditable = false;
            this.olvColumnTermin.Tag = "DUEDATE";
            // 
            // olvColumnArchiv
            // 
            this.olvColumnArchiv.AspectName = "PAArchiv";
            this.olvColumnArchiv.AspectToStringFormat = "{0:d}";
            resources.ApplyResources(this.olvColumnArchiv, "olvColumnArchiv");
            this.olvColumnArchiv.IsEditable = false;
            this.olvColumnArchiv.IsTileViewColumn = true;
            this.olvColumnArchiv.Tag = "ARCHIVE";
            // 
            // olvColumnWaehrung
            // 
            this.olvColumnWaehrung.AspectName = "PAWaehrung";
            resources.ApplyResources(this.olvColumnWaehrung, "olvColumnWaehrung");
            this.olvColumnWaehrung.IsEditable = false;
            this.olvColumnWaehrung.IsTileViewColumn = true;
            this.olvColumnWaehrung.Tag = "CURR";
            // 
            // olvColumnBetrag
            // 
            this.olvColumnBetrag.AspectName = "PABetrag";
            this.olvColumnBetrag.AspectToStringFormat = "{0:#,##0.00}";
            resources.ApplyResources(this.olvColumnBetrag, "olvColumnBetrag");
            this.olvColumnBetrag.IsEditable = false;
            this.olvColumnBetrag.IsTileViewColumn = true;
            this.olvColumnBetrag.Tag = "AMOUNT";
            // 
            // olvColumnBegKonto
            // 
            this.olvColumnBegKonto.AspectName = "PABegKonto";
            resources.ApplyResources(this.olvColumnBegKonto, "olvColumnBegKonto");
            this.olvColumnBegKonto.IsEditable = false;
            this.olvColumnBegKonto.Tag = "BEGACC";
            // 
            // olvColumnLastkonto
            // 
            this.olvColumnLastkonto.AspectName = "ACNummer";
            resources.ApplyResources(this.olvColumnLastkonto, "olvColumnLastkonto");
            this.olvColumnLastkonto.IsEditable = false;
            this.olvColumnLastkonto.Tag = "DEBACC";
            // 
            // olvColumnDescription
            // 
            this.olvColumnDescription.AspectName = "Description";
            this.olvColumnDescription.Tag = "DESCRIPTION";
            resources.ApplyResources(this.olvColumnDescription, "olvColumnDescription");
            // 
            // olvColumnBookingtext
            // 
            this.olvColumnBookingtext.AspectName = "PABookingText";
            this.olvColumnBookingtext.Tag = "BOOKTXT";
            resources.ApplyResources(this.olvColumnBookingtext, "olvColumnBookingtext");
            // 
            // olvColumnFibu
            // 
            this.olvColumnFibu.AspectName = "PAFibu";
            this.olvColumnFibu.Tag = "FIBU";
            resources.ApplyResources(this.olvColumnFibu, "olvColumnFibu");
            // 
            // olvColumnPayList
            // 
            this.olvColumnPayList.AspectName = "PAPayList";
            this.olvColumnPayList.Tag = "PAYLIST";
            resources.ApplyResources(this.olvColumnPayList, "olvColumnPayList");
            // 
            // olvColumnMessage
            // 
            this.olvColumnMessage.AspectName = "Message";
            this.olvColumnMessage.Tag = "MESSAGE";
            resources.ApplyResources(this.olvColumnMessage, "olvColumnMessage");
            // 
            // olvColumnIsSalary
            // 
            this.olvColumnIsSalary.AspectName = "IsSalary";
            this.olvColumnIsSalary.IsEditable = false;
            this.olvColumnIsSalary.IsVisible = false;
            this.olvColumnIsSalary.Tag = "ISSALARY";
            resources.ApplyResources(this.olvColumnIsSalary, "olvColumnIsSalary");
            // 
            // panelTitle1
            // 
            this.panelTitle1.Caption = Pain.Pain002StatusShortUndefined;
            resources.ApplyResources(this.panelTitle1, "panelTitle1");
            this.panelTitle1.DrawBorder = true;
            this.panelTitle1.LeftMargin = 8;
            this.panelTitle1.MainTitle = false;
            this.panelTitle1.Name = "panelTitle1";
            this.panelTitle1.TabStop = false;
            // 
            // ArchivListPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.listViewDataSet);
            this.Controls.Add(this.panelTitle1);
            this.Name = "ArchivListPanel";
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem DELETE;
        private Shared.GUI.Controls.Panels.PanelTitle panelTitle1;
        public Shared.GUI.Controls.DataListView listViewDataSet;
        private Shared.GUI.Controls.OLVColumn olvColumnBeg;
        private Shared.GUI.Controls.OLVColumn olvColumnSource;
        private Shared.GUI.Controls.OLVColumn olvColumnTermin;
        private Shared.GUI.Controls.OLVColumn olvColumnBegKonto;
        private Shared.GUI.Controls.OLVColumn olvColumnLastkonto;
        private Shared.GUI.Controls.OLVColumn olvColumnWaehrung;
        private Shared.GUI.Controls.OLVColumn olvColumnBetrag;
        private Shared.GUI.Controls.OLVColumn olvColumnArchiv;
        private System.Windows.Forms.ToolStripMenuItem DETAILS;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem REACTIV;
        private Shared.GUI.Controls.OLVColumn olvColumnFibu;
        private Shared.GUI.Controls.OLVColumn olvColumnBookingtext;
        private combit.Reporting.ListLabel listLabel1;
        private Shared.GUI.Controls.OLVColumn olvColumnVisum;
        private Shared.GUI.Controls.OLVColumn olvColumnPayList;
        private Shared.GUI.Controls.OLVColumn olvColumnMessage;
        private Shared.GUI.Controls.OLVColumn olvColumnDescription;
        private Shared.GUI.Controls.OLVColumn olvColumnStatus;
        private System.ComponentModel.BackgroundWorker bgWorkerProtocol;
        private System.Windows.Forms.Timer timerPain002;
        private Shared.GUI.Controls.OLVColumn olvColumnIsSalary;
        private System.Windows.Forms.ToolStripMenuItem menuStatus;
        private System.Windows.Forms.ToolStripMenuItem menuItemStatusAccept;
        private System.Windows.Forms.ToolStripMenuItem menuItemStatusDone;
        private System.Windows.Forms.ToolStripMenuItem menuItemStatusError;
        private System.Windows.Forms.ToolStripMenuItem menuConvertPaymentToStandingOrder;
        private System.Windows.Forms.ToolStripMenuItem menuItemNormalizeAdddress;
        private System.Windows.Forms.ToolStripMenuItem menuItemPrintPaymentJournal;

        private const int ImageIndexPain002StatusAccepted = 13;
        private const int ImageIndexPain002StatusExecuted = 14;
        private const int ImageIndexPain002StatusPending = 15;
        private const int ImageIndexPain002StatusRejected = 16;
        private const int ImageIndexPain002StatusUndefined = 17;
        private const int ImageIndexPain002StatusUnknown = 18;
        private const int ImageIndexPain002StatusClosed = 19;
        private const int ImageIndexPain002StatusTransmitted = 20;
        private const int ImageIndexNoPainPayment = 21;
        private const int ImageIndexPain002StatusAcceptedTechnical = 22;
    }
}
