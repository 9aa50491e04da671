namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    partial class DlgDtaFeedback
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgDtaFeedback));
            this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.lblContract = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.lblBankName = new System.Windows.Forms.Label();
            this.lblOKCountTitle = new System.Windows.Forms.Label();
            this.lblOKCount = new System.Windows.Forms.Label();
            this.lblFilename = new System.Windows.Forms.Label();
            this.lblFilenameTitle = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.pbIcon = new System.Windows.Forms.PictureBox();
            this.btnServerResponse = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnSaveProtocol = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.ControlDark;
            this.customPanel.Controls.Add(this.dataGridView);
            this.customPanel.Controls.Add(this.pbIcon);
            this.customPanel.Controls.Add(this.linkLabel1);
            this.customPanel.Controls.Add(this.lblFilename);
            this.customPanel.Controls.Add(this.lblFilenameTitle);
            this.customPanel.Controls.Add(this.lblOKCount);
            this.customPanel.Controls.Add(this.lblOKCountTitle);
            this.customPanel.Controls.Add(this.lblContract);
            this.customPanel.Controls.Add(this.pictureBox2);
            this.customPanel.Controls.Add(this.lblBankName);
            this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.helpProvider.SetShowHelp(this.btnOK, ((bool)(resources.GetObject("btnOK.ShowHelp"))));
            // 
            // lblContract
            // 
            resources.ApplyResources(this.lblContract, "lblContract");
            this.lblContract.Name = "lblContract";
            this.helpProvider.SetShowHelp(this.lblContract, ((bool)(resources.GetObject("lblContract.ShowHelp"))));
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.Name = "pictureBox2";
            this.helpProvider.SetShowHelp(this.pictureBox2, ((bool)(resources.GetObject("pictureBox2.ShowHelp"))));
            this.pictureBox2.TabStop = false;
            // 
            // lblBankName
            // 
            resources.ApplyResources(this.lblBankName, "lblBankName");
            this.lblBankName.Name = "lblBankName";
            this.helpProvider.SetShowHelp(this.lblBankName, ((bool)(resources.GetObject("lblBankName.ShowHelp"))));
            // 
            // lblOKCountTitle
            // 
            resources.ApplyResources(this.lblOKCountTitle, "lblOKCountTitle");
            this.lblOKCountTitle.Name = "lblOKCountTitle";
            this.helpProvider.SetShowHelp(this.lblOKCountTitle, ((bool)(resources.GetObject("lblOKCountTitle.ShowHelp"))));
            // 
            // lblOKCount
            // 
            resources.ApplyResources(this.lblOKCount, "lblOKCount");
            this.lblOKCount.Name = "lblOKCount";
            this.helpProvider.SetShowHelp(this.lblOKCount, ((bool)(resources.GetObject("lblOKCount.ShowHelp"))));
            // 
            // lblFilename
            // 
            resources.ApplyResources(this.lblFilename, "lblFilename");
            this.lblFilename.Name = "lblFilename";
            this.helpProvider.SetShowHelp(this.lblFilename, ((bool)(resources.GetObject("lblFilename.ShowHelp"))));
            // 
            // lblFilenameTitle
            // 
            resources.ApplyResources(this.lblFilenameTitle, "lblFilenameTitle");
            this.lblFilenameTitle.Name = "lblFilenameTitle";
            this.helpProvider.SetShowHelp(this.lblFilenameTitle, ((bool)(resources.GetObject("lblFilenameTitle.ShowHelp"))));
            // 
            // linkLabel1
            // 
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.Name = "linkLabel1";
            this.helpProvider.SetShowHelp(this.linkLabel1, ((bool)(resources.GetObject("linkLabel1.ShowHelp"))));
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Click += new System.EventHandler(this.linkLabel1_Click);
            // 
            // pbIcon
            // 
            resources.ApplyResources(this.pbIcon, "pbIcon");
            this.pbIcon.Name = "pbIcon";
            this.helpProvider.SetShowHelp(this.pbIcon, ((bool)(resources.GetObject("pbIcon.ShowHelp"))));
            this.pbIcon.TabStop = false;
            // 
            // btnServerResponse
            // 
            resources.ApplyResources(this.btnServerResponse, "btnServerResponse");
            this.btnServerResponse.Name = "btnServerResponse";
            this.helpProvider.SetShowHelp(this.btnServerResponse, ((bool)(resources.GetObject("btnServerResponse.ShowHelp"))));
            this.btnServerResponse.Click += new System.EventHandler(this.btnServerResponse_Click);
            // 
            // btnSaveProtocol
            // 
            resources.ApplyResources(this.btnSaveProtocol, "btnSaveProtocol");
            this.btnSaveProtocol.Name = "btnSaveProtocol";
            this.helpProvider.SetShowHelp(this.btnSaveProtocol, ((bool)(resources.GetObject("btnSaveProtocol.ShowHelp"))));
            this.btnSaveProtocol.Click += new System.EventHandler(this.btnSaveProtocol_Click);
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.dataGridView, "dataGridView");
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.RowHeadersVisible = false;
            // 
            // DlgDtaFeedback
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnServerResponse);
            this.Controls.Add(this.btnSaveProtocol);
            this.HelpButton = true;
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgDtaFeedback";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.DlgDtaFeedback_Load);
            this.Controls.SetChildIndex(this.btnSaveProtocol, 0);
            this.Controls.SetChildIndex(this.btnServerResponse, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private ZalroRix.Shared.GUI.Controls.GlassButton btnOK;
        private System.Windows.Forms.Label lblContract;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label lblBankName;
        private System.Windows.Forms.Label lblOKCountTitle;
        private System.Windows.Forms.Label lblOKCount;
        private System.Windows.Forms.Label lblFilename;
        private System.Windows.Forms.Label lblFilenameTitle;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.PictureBox pbIcon;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnServerResponse;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnSaveProtocol;
        private System.Windows.Forms.DataGridView dataGridView;
    }
}
