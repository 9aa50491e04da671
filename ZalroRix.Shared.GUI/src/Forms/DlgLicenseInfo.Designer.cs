namespace ZalroRix.Shared.GUI.Forms
{
    using ZalroRix.Shared.GUI.Controls;
    partial class DlgLicenseInfo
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

        #region Vom Windows Form-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgLicenseInfo));
            this.lbMsg = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnYes = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnNo = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.tbUpdateDetails = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.glassButton1 = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.Control;
            this.customPanel.Controls.Add(this.pictureBox1);
            this.customPanel.Controls.Add(this.lbMsg);
            this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // lbMsg
            // 
            resources.ApplyResources(this.lbMsg, "lbMsg");
            this.lbMsg.Name = "lbMsg";
            this.helpProvider.SetShowHelp(this.lbMsg, ((bool)(resources.GetObject("lbMsg.ShowHelp"))));
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ZalroRix.Shared.GUI.Images.update;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.helpProvider.SetShowHelp(this.pictureBox1, ((bool)(resources.GetObject("pictureBox1.ShowHelp"))));
            this.pictureBox1.TabStop = false;
            // 
            // btnYes
            // 
            resources.ApplyResources(this.btnYes, "btnYes");
            this.btnYes.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnYes.Name = "btnYes";
            this.helpProvider.SetShowHelp(this.btnYes, ((bool)(resources.GetObject("btnYes.ShowHelp"))));
            this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
            // 
            // btnNo
            // 
            resources.ApplyResources(this.btnNo, "btnNo");
            this.btnNo.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnNo.Name = "btnNo";
            this.helpProvider.SetShowHelp(this.btnNo, ((bool)(resources.GetObject("btnNo.ShowHelp"))));
            this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
            // 
            // tbUpdateDetails
            // 
            resources.ApplyResources(this.tbUpdateDetails, "tbUpdateDetails");
            this.tbUpdateDetails.Name = "tbUpdateDetails";
            this.tbUpdateDetails.OuterBorderColor = System.Drawing.Color.Gray;
            this.helpProvider.SetShowHelp(this.tbUpdateDetails, ((bool)(resources.GetObject("tbUpdateDetails.ShowHelp"))));
            this.tbUpdateDetails.Click += new System.EventHandler(this.tbUpdateDetails_Click);
            // 
            // glassButton1
            // 
            resources.ApplyResources(this.glassButton1, "glassButton1");
            this.glassButton1.Name = "glassButton1";
            this.glassButton1.OuterBorderColor = System.Drawing.Color.Gray;
            this.helpProvider.SetShowHelp(this.glassButton1, ((bool)(resources.GetObject("glassButton1.ShowHelp"))));
            this.glassButton1.Click += new System.EventHandler(this.glassButton1_Click);
            // 
            // DlgLicenseInfo
            // 
            this.AcceptButton = this.btnYes;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnNo;
            this.Controls.Add(this.glassButton1);
            this.Controls.Add(this.tbUpdateDetails);
            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.btnYes);
            this.HelpButton = true;
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgLicenseInfo";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowInTaskbar = true;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.DlgNovaUpdate_Load);
            this.Controls.SetChildIndex(this.btnYes, 0);
            this.Controls.SetChildIndex(this.btnNo, 0);
            this.Controls.SetChildIndex(this.tbUpdateDetails, 0);
            this.Controls.SetChildIndex(this.glassButton1, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.customPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        private System.Windows.Forms.Label lbMsg;
        private System.Windows.Forms.PictureBox pictureBox1;
        private GlassButton btnYes;
        private GlassButton btnNo;
        private GlassButton tbUpdateDetails;
        private GlassButton glassButton1;
    }
}
