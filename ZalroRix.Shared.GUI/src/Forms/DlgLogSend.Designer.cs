namespace ZalroRix.Shared.GUI.Forms
{
    partial class DlgLogSend
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgLogSend));
            this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.lbIntro = new System.Windows.Forms.Label();
            this.addrPanel = new System.Windows.Forms.Panel();
            this.lbMail = new System.Windows.Forms.Label();
            this.tbMail = new System.Windows.Forms.TextBox();
            this.lbTel = new System.Windows.Forms.Label();
            this.tbTel = new System.Windows.Forms.TextBox();
            this.tbName = new System.Windows.Forms.TextBox();
            this.lbLastName = new System.Windows.Forms.Label();
            this.tbTitle = new System.Windows.Forms.TextBox();
            this.lbTitle = new System.Windows.Forms.Label();
            this.tbFirstName = new System.Windows.Forms.TextBox();
            this.lbFirstName = new System.Windows.Forms.Label();
            this.linkShop = new System.Windows.Forms.LinkLabel();
            this.lbShop = new System.Windows.Forms.Label();
            this.lbNoLicense = new System.Windows.Forms.Label();
            this.tbSend = new System.Windows.Forms.Label();
            this.cbWantResponse = new System.Windows.Forms.CheckBox();
            this.pgBar = new System.Windows.Forms.ProgressBar();
            this.bgWorkerLogSend = new System.ComponentModel.BackgroundWorker();
            this.bgWorkerLoadAddr = new System.ComponentModel.BackgroundWorker();
            this.tbErrorDescription = new System.Windows.Forms.TextBox();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.customPanel.SuspendLayout();
            this.addrPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.Control;
            this.customPanel.Controls.Add(this.linkShop);
            this.customPanel.Controls.Add(this.lbShop);
            this.customPanel.Controls.Add(this.tbErrorDescription);
            this.customPanel.Controls.Add(this.cbWantResponse);
            this.customPanel.Controls.Add(this.tbSend);
            this.customPanel.Controls.Add(this.addrPanel);
            this.customPanel.Controls.Add(this.lbIntro);
            this.customPanel.Controls.Add(this.lbNoLicense);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.OuterBorderColor = System.Drawing.Color.Gray;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // lbIntro
            // 
            resources.ApplyResources(this.lbIntro, "lbIntro");
            this.lbIntro.Name = "lbIntro";
            // 
            // addrPanel
            // 
            resources.ApplyResources(this.addrPanel, "addrPanel");
            this.addrPanel.Controls.Add(this.lbMail);
            this.addrPanel.Controls.Add(this.tbMail);
            this.addrPanel.Controls.Add(this.lbTel);
            this.addrPanel.Controls.Add(this.tbTel);
            this.addrPanel.Controls.Add(this.tbName);
            this.addrPanel.Controls.Add(this.lbLastName);
            this.addrPanel.Controls.Add(this.tbTitle);
            this.addrPanel.Controls.Add(this.lbTitle);
            this.addrPanel.Controls.Add(this.tbFirstName);
            this.addrPanel.Controls.Add(this.lbFirstName);
            this.addrPanel.Name = "addrPanel";
            // 
            // lbMail
            // 
            resources.ApplyResources(this.lbMail, "lbMail");
            this.lbMail.Name = "lbMail";
            // 
            // tbMail
            // 
            resources.ApplyResources(this.tbMail, "tbMail");
            this.tbMail.Name = "tbMail";
            // 
            // lbTel
            // 
            resources.ApplyResources(this.lbTel, "lbTel");
            this.lbTel.Name = "lbTel";
            // 
            // tbTel
            // 
            resources.ApplyResources(this.tbTel, "tbTel");
            this.tbTel.Name = "tbTel";
            // 
            // tbName
            // 
            resources.ApplyResources(this.tbName, "tbName");
            this.tbName.Name = "tbName";
            // 
            // lbLastName
            // 
            resources.ApplyResources(this.lbLastName, "lbLastName");
            this.lbLastName.Name = "lbLastName";
            // 
            // tbTitle
            // 
            resources.ApplyResources(this.tbTitle, "tbTitle");
            this.tbTitle.Name = "tbTitle";
            // 
            // lbTitle
            // 
            resources.ApplyResources(this.lbTitle, "lbTitle");
            this.lbTitle.Name = "lbTitle";
            // 
            // tbFirstName
            // 
            resources.ApplyResources(this.tbFirstName, "tbFirstName");
            this.tbFirstName.Name = "tbFirstName";
            // 
            // lbFirstName
            // 
            resources.ApplyResources(this.lbFirstName, "lbFirstName");
            this.lbFirstName.Name = "lbFirstName";
            // 
            // linkShop
            // 
            resources.ApplyResources(this.linkShop, "linkShop");
            this.linkShop.Name = "linkShop";
            this.linkShop.TabStop = true;
            this.linkShop.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkShop_LinkClicked);
            // 
            // lbShop
            // 
            resources.ApplyResources(this.lbShop, "lbShop");
            this.lbShop.Name = "lbShop";
            // 
            // lbNoLicense
            // 
            resources.ApplyResources(this.lbNoLicense, "lbNoLicense");
            this.lbNoLicense.Name = "lbNoLicense";
            // 
            // tbSend
            // 
            resources.ApplyResources(this.tbSend, "tbSend");
            this.tbSend.Name = "tbSend";
            // 
            // cbWantResponse
            // 
            resources.ApplyResources(this.cbWantResponse, "cbWantResponse");
            this.cbWantResponse.Checked = true;
            this.cbWantResponse.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbWantResponse.Name = "cbWantResponse";
            this.cbWantResponse.UseVisualStyleBackColor = true;
            this.cbWantResponse.CheckedChanged += new System.EventHandler(this.cbWantResponse_CheckedChanged);
            // 
            // pgBar
            // 
            resources.ApplyResources(this.pgBar, "pgBar");
            this.pgBar.Name = "pgBar";
            this.pgBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // bgWorkerLogSend
            // 
            this.bgWorkerLogSend.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorkerLogSend_DoWork);
            this.bgWorkerLogSend.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorkerLogSend_RunWorkerCompleted);
            // 
            // bgWorkerLoadAddr
            // 
            this.bgWorkerLoadAddr.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorkerLoadAddr_DoWork);
            this.bgWorkerLoadAddr.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorkerLoadAddr_RunWorkerCompleted);
            // 
            // tbErrorDescription
            // 
            this.tbErrorDescription.AcceptsReturn = true;
            resources.ApplyResources(this.tbErrorDescription, "tbErrorDescription");
            this.tbErrorDescription.Name = "tbErrorDescription";
            this.tbErrorDescription.TextChanged += new System.EventHandler(this.tbErrorDescription_TextChanged);
            this.tbErrorDescription.Validating += new System.ComponentModel.CancelEventHandler(this.tbErrorDescription_Validating);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // DlgLogSend
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.pgBar);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Name = "DlgLogSend";
            this.Load += new System.EventHandler(this.DlgLogSend_Load);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.pgBar, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            this.addrPanel.ResumeLayout(false);
            this.addrPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        private ZalroRix.Shared.GUI.Controls.GlassButton btnOK;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
        private System.Windows.Forms.Label lbIntro;
        private System.Windows.Forms.Panel addrPanel;
        private System.Windows.Forms.Label lbTitle;
        private System.Windows.Forms.TextBox tbFirstName;
        private System.Windows.Forms.Label lbFirstName;
        private System.Windows.Forms.TextBox tbTitle;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label lbLastName;
        private System.Windows.Forms.Label lbTel;
        private System.Windows.Forms.TextBox tbTel;
        private System.Windows.Forms.Label lbMail;
        private System.Windows.Forms.TextBox tbMail;
        private System.Windows.Forms.Label lbNoLicense;
        private System.Windows.Forms.Label tbSend;
        private System.Windows.Forms.CheckBox cbWantResponse;
        private System.Windows.Forms.ProgressBar pgBar;
        private System.ComponentModel.BackgroundWorker bgWorkerLogSend;
        private System.ComponentModel.BackgroundWorker bgWorkerLoadAddr;
        private System.Windows.Forms.TextBox tbErrorDescription;
        private System.Windows.Forms.LinkLabel linkShop;
        private System.Windows.Forms.Label lbShop;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.ToolTip toolTip;
    }
}
