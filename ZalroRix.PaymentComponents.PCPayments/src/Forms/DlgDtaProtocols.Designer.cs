namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    partial class DlgDtaProtocols
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgDtaProtocols));
            this.label1 = new System.Windows.Forms.Label();
            this.listViewDataSet = new ZalroRix.Shared.GUI.Controls.DataListView();
            this.olvName = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvRead = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.btnClose = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnOpen = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.Control;
            this.customPanel.Controls.Add(this.listViewDataSet);
            this.customPanel.Controls.Add(this.label1);
            this.helpProvider.SetHelpKeyword(this.customPanel, resources.GetString("customPanel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.customPanel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("customPanel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.customPanel, resources.GetString("customPanel.HelpString"));
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.helpProvider.SetHelpKeyword(this.label1, resources.GetString("label1.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.label1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label1.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.label1, resources.GetString("label1.HelpString"));
            this.label1.ImageKey = Strings.EmptyString;
            this.label1.Name = "label1";
            // 
            // listViewDataSet
            // 
            resources.ApplyResources(this.listViewDataSet, "listViewDataSet");
            this.listViewDataSet.AlternateRowBackColor = System.Drawing.Color.Empty;
            this.listViewDataSet.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvName,
            this.olvRead});
            this.listViewDataSet.DataSource = null;
            this.listViewDataSet.EmptyListMsg = Strings.EmptyString;
            this.helpProvider.SetHelpKeyword(this.listViewDataSet, resources.GetString("listViewDataSet.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.listViewDataSet, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("listViewDataSet.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.listViewDataSet, resources.GetString("listViewDataSet.HelpString"));
            this.listViewDataSet.HideSelection = false;
            this.listViewDataSet.MultiSelect = false;
            this.listViewDataSet.Name = "listViewDataSet";
            this.listViewDataSet.OwnerDraw = true;
            this.listViewDataSet.ShowGroups = false;
            this.listViewDataSet.UseCompatibleStateImageBehavior = false;
            this.listViewDataSet.View = System.Windows.Forms.View.Details;
            this.listViewDataSet.DoubleClick += new System.EventHandler(this.listViewDataSet_DoubleClick);
            // 
            // olvName
            // 
            this.olvName.AspectName = "olvName";
            resources.ApplyResources(this.olvName, "olvName");
            // 
            // olvRead
            // 
            this.olvRead.AspectName = "olvRead";
            resources.ApplyResources(this.olvRead, "olvRead");
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.helpProvider.SetHelpKeyword(this.btnClose, resources.GetString("btnClose.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.btnClose, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnClose.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.btnClose, resources.GetString("btnClose.HelpString"));
            this.btnClose.ImageKey = Strings.EmptyString;
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnOpen
            // 
            resources.ApplyResources(this.btnOpen, "btnOpen");
            this.btnOpen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.helpProvider.SetHelpKeyword(this.btnOpen, resources.GetString("btnOpen.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.btnOpen, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnOpen.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.btnOpen, resources.GetString("btnOpen.HelpString"));
            this.btnOpen.ImageKey = Strings.EmptyString;
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // DlgDtaProtocols
            // 
            this.AcceptButton = this.btnOpen;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
            this.Name = "DlgDtaProtocols";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgDtaProtocols_FormClosing);
            this.Load += new System.EventHandler(this.DlgDtaProtocols_Load);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.btnOpen, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.customPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private ZalroRix.Shared.FinancialBusinessFunctions.CommonResponseBag responseBag;
        private ZalroRix.Shared.GUI.Controls.DataListView listViewDataSet;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvName;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvRead;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnClose;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnOpen;
        private System.Windows.Forms.Label label1;
    }
}
