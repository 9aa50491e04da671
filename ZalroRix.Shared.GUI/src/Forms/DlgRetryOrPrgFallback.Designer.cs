using ZalroRix.Shared.GUI.Controls;
namespace ZalroRix.Shared.GUI.Forms
{
    partial class DlgRetryOrPrgFallback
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgRetryOrPrgFallback));
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnRetry = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbSendLog = new System.Windows.Forms.CheckBox();
            this.tbUpdateDetails = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.lblCheckLabel = new System.Windows.Forms.Label();
            this.prgBar = new System.Windows.Forms.ProgressBar();
            this.btnInstall = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.lblFallback = new System.Windows.Forms.Label();
            this.lblMessage = new System.Windows.Forms.TextBox();
            this.updateCheck = new System.ComponentModel.BackgroundWorker();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.logSendWorker = new System.ComponentModel.BackgroundWorker();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.ControlDark;
            this.customPanel.Controls.Add(this.lblMessage);
            this.customPanel.Controls.Add(this.groupBox1);
            this.customPanel.Controls.Add(this.pictureBox1);
            this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.helpProvider.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
            // 
            // btnRetry
            // 
            resources.ApplyResources(this.btnRetry, "btnRetry");
            this.btnRetry.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.btnRetry.Name = "btnRetry";
            this.helpProvider.SetShowHelp(this.btnRetry, ((bool)(resources.GetObject("btnRetry.ShowHelp"))));
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ZalroRix.Shared.GUI.Images.warning32;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.helpProvider.SetShowHelp(this.pictureBox1, ((bool)(resources.GetObject("pictureBox1.ShowHelp"))));
            this.pictureBox1.TabStop = false;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.cbSendLog);
            this.groupBox1.Controls.Add(this.tbUpdateDetails);
            this.groupBox1.Controls.Add(this.lblCheckLabel);
            this.groupBox1.Controls.Add(this.prgBar);
            this.groupBox1.Controls.Add(this.btnInstall);
            this.groupBox1.Controls.Add(this.lblFallback);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // cbSendLog
            // 
            resources.ApplyResources(this.cbSendLog, "cbSendLog");
            this.cbSendLog.Checked = true;
            this.cbSendLog.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSendLog.Name = "cbSendLog";
            this.toolTip1.SetToolTip(this.cbSendLog, resources.GetString("cbSendLog.ToolTip"));
            this.cbSendLog.UseVisualStyleBackColor = true;
            // 
            // tbUpdateDetails
            // 
            resources.ApplyResources(this.tbUpdateDetails, "tbUpdateDetails");
            this.tbUpdateDetails.Name = "tbUpdateDetails";
            this.tbUpdateDetails.OuterBorderColor = System.Drawing.Color.Gray;
            this.helpProvider.SetShowHelp(this.tbUpdateDetails, ((bool)(resources.GetObject("tbUpdateDetails.ShowHelp"))));
            this.tbUpdateDetails.Click += new System.EventHandler(this.tbUpdateDetails_Click);
            // 
            // lblCheckLabel
            // 
            resources.ApplyResources(this.lblCheckLabel, "lblCheckLabel");
            this.lblCheckLabel.Name = "lblCheckLabel";
            this.helpProvider.SetShowHelp(this.lblCheckLabel, ((bool)(resources.GetObject("lblCheckLabel.ShowHelp"))));
            // 
            // prgBar
            // 
            resources.ApplyResources(this.prgBar, "prgBar");
            this.prgBar.Name = "prgBar";
            this.helpProvider.SetShowHelp(this.prgBar, ((bool)(resources.GetObject("prgBar.ShowHelp"))));
            this.prgBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // btnInstall
            // 
            resources.ApplyResources(this.btnInstall, "btnInstall");
            this.btnInstall.Name = "btnInstall";
            this.helpProvider.SetShowHelp(this.btnInstall, ((bool)(resources.GetObject("btnInstall.ShowHelp"))));
            this.btnInstall.Click += new System.EventHandler(this.btnInstall_Click);
            // 
            // lblFallback
            // 
            resources.ApplyResources(this.lblFallback, "lblFallback");
            this.lblFallback.Name = "lblFallback";
            this.helpProvider.SetShowHelp(this.lblFallback, ((bool)(resources.GetObject("lblFallback.ShowHelp"))));
            // 
            // lblMessage
            // 
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.ReadOnly = true;
            this.lblMessage.TabStop = false;
            // 
            // updateCheck
            // 
            this.updateCheck.WorkerReportsProgress = true;
            this.updateCheck.WorkerSupportsCancellation = true;
            this.updateCheck.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.updateCheck_ProgressChanged);
            // 
            // logSendWorker
            // 
            this.logSendWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.logSendWorker_DoWork);
            this.logSendWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.logSendWorker_RunWorkerCompleted);
            // 
            // DlgRetryOrPrgFallback
            // 
            this.AcceptButton = this.btnRetry;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnRetry);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgRetryOrPrgFallback";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.DlgRetryOrPrgFallback_Load);
            this.Shown += new System.EventHandler(this.DlgRetryOrPrgFallback_Shown);
            this.Controls.SetChildIndex(this.btnRetry, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private GlassButton btnCancel;
        private GlassButton btnRetry;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblCheckLabel;
        private System.Windows.Forms.ProgressBar prgBar;
        private GlassButton btnInstall;
        private System.Windows.Forms.Label lblFallback;
        private System.Windows.Forms.TextBox lblMessage;
        private System.ComponentModel.BackgroundWorker updateCheck;
        private System.Windows.Forms.ToolTip toolTip1;
        private GlassButton tbUpdateDetails;
        private System.Windows.Forms.CheckBox cbSendLog;
        private System.ComponentModel.BackgroundWorker logSendWorker;

    }
}
