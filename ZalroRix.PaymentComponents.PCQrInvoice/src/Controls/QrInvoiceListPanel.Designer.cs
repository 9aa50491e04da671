namespace ZalroRix.PaymentComponents.PCQrInvoice.Controls
{
    partial class QrInvoiceListPanel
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QrInvoiceListPanel));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.olvInvNumber = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvDescription = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvDate = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.listLabel1 = new combit.Reporting.ListLabel(this.components);
            this.olvName = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.duplicateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.duplizierenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTitle1
            // 
            this.panelTitle1.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.panelTitle1, "panelTitle1");
            // 
            // listViewDataSet
            // 
            this.listViewDataSet.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvName,
            this.olvDescription,
            this.olvInvNumber,
            this.olvDate});
            resources.ApplyResources(this.listViewDataSet, "listViewDataSet");
            this.listViewDataSet.OwnerDraw = true;
            this.listViewDataSet.Tag = "QrInvoiceListView";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "user.png");
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "user_32.png");
            // 
            // olvInvNumber
            // 
            this.olvInvNumber.AspectName = "Number";
            this.olvInvNumber.IsVisible = false;
            this.olvInvNumber.Tag = "Number";
            resources.ApplyResources(this.olvInvNumber, "olvInvNumber");
            // 
            // olvDescription
            // 
            this.olvDescription.AspectName = "Description";
            this.olvDescription.Tag = "Description";
            resources.ApplyResources(this.olvDescription, "olvDescription");
            // 
            // olvDate
            // 
            this.olvDate.AspectName = "Date";
            this.olvDate.Tag = "Datum";
            resources.ApplyResources(this.olvDate, "olvDate");
            // 
            // listLabel1
            // 
            this.listLabel1.AutoPrinterSettingsStream = null;
            this.listLabel1.AutoProjectStream = null;
            this.listLabel1.DataBindingMode = combit.Reporting.DataBindingMode.DelayAutofill;
            this.listLabel1.DrilldownAvailable = true;
            this.listLabel1.EMFResolution = 100;
            this.listLabel1.FileRepository = null;
            this.listLabel1.GenericMaximumRecordCount = -1;
            this.listLabel1.LicensingInfo = "LICENSING_INFO_PLACEHOLDER";
            this.listLabel1.LockNextChar = 8288;
            this.listLabel1.MaxRTFVersion = 65280;
            this.listLabel1.PhantomSpace = 8203;
            this.listLabel1.PreviewControl = null;
            this.listLabel1.Printerless = false;
            this.listLabel1.Unit = combit.Reporting.LlUnits.Millimeter_1_100;
            this.listLabel1.UseHardwareCopiesForLabels = false;
            this.listLabel1.UseTableSchemaForDesignMode = false;
            // 
            // olvName
            // 
            this.olvName.AspectName = "InvName";
            this.olvName.Tag = "InvName";
            resources.ApplyResources(this.olvName, "olvName");
            // 
            // duplicateToolStripMenuItem
            // 
            this.duplicateToolStripMenuItem.Name = "duplicateToolStripMenuItem";
            resources.ApplyResources(this.duplicateToolStripMenuItem, "duplicateToolStripMenuItem");
            this.duplicateToolStripMenuItem.Tag = "DUPLICATE";
            // 
            // duplizierenToolStripMenuItem
            // 
            resources.ApplyResources(this.duplizierenToolStripMenuItem, "duplizierenToolStripMenuItem");
            this.duplizierenToolStripMenuItem.Name = "duplizierenToolStripMenuItem";
            // 
            // QrInvoiceListPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "QrInvoiceListPanel";
            this.Controls.SetChildIndex(this.panelTitle1, 0);
            this.Controls.SetChildIndex(this.listViewDataSet, 0);
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ImageList imageList2;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvInvNumber;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvDescription;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvDate;
        private combit.Reporting.ListLabel listLabel1;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvName;
        private System.Windows.Forms.ToolStripMenuItem duplicateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem duplizierenToolStripMenuItem;
    }
}
