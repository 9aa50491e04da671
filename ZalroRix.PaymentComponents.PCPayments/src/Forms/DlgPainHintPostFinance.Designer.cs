namespace ZalroRix.PaymentComponents.PCPayments.Forms {
    partial class DlgPainHintPostFinance {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.RadioButton rbPain;
        private System.Windows.Forms.RadioButton rbNoPain;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgPainHintPostFinance));
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.rbPain = new System.Windows.Forms.RadioButton();
            this.rbNoPain = new System.Windows.Forms.RadioButton();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.customPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.Control;
            this.customPanel.Controls.Add(this.btnCancel);
            this.customPanel.Controls.Add(this.webBrowser1);
            this.customPanel.Controls.Add(this.rbNoPain);
            this.customPanel.Controls.Add(this.rbPain);
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // webBrowser1
            // 
            resources.ApplyResources(this.webBrowser1, "webBrowser1");
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            // 
            // rbPain
            // 
            resources.ApplyResources(this.rbPain, "rbPain");
            this.rbPain.Name = "rbPain";
            this.rbPain.TabStop = true;
            this.rbPain.UseVisualStyleBackColor = true;
            this.rbPain.CheckedChanged += new System.EventHandler(this.rbPain_CheckedChanged);
            // 
            // rbNoPain
            // 
            resources.ApplyResources(this.rbNoPain, "rbNoPain");
            this.rbNoPain.Name = "rbNoPain";
            this.rbNoPain.TabStop = true;
            this.rbNoPain.UseVisualStyleBackColor = true;
            this.rbNoPain.CheckedChanged += new System.EventHandler(this.rbNoPain_CheckedChanged);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // DlgPainHintPostFinance
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgPainHintPostFinance";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.DlgPainHintPostFinance_Load);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
