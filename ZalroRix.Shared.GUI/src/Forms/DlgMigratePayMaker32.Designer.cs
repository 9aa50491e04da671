namespace ZalroRix.Shared.GUI.Forms
{
    partial class DlgMigratePayMaker32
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgMigratePayMaker32));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblContentTitle = new System.Windows.Forms.Label();
            this.progressBar2 = new System.Windows.Forms.ProgressBar();
            this.lblFeedback2 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblFeedback1 = new System.Windows.Forms.Label();
            this.customPanel2 = new ZalroRix.Shared.GUI.Controls.Panels.CustomPanel();
            this.bgwUnzip = new System.ComponentModel.BackgroundWorker();
            this.label1 = new System.Windows.Forms.Label();
            this.lblProductName = new System.Windows.Forms.Label();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.customPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            this.customPanel.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.customPanel.Controls.Add(this.lblProductName);
            this.customPanel.Controls.Add(this.label1);
            this.customPanel.Controls.Add(this.progressBar2);
            this.customPanel.Controls.Add(this.lblContentTitle);
            this.customPanel.Controls.Add(this.lblFeedback2);
            this.customPanel.Controls.Add(this.progressBar1);
            this.customPanel.Controls.Add(this.lblFeedback1);
            this.customPanel.CurveMode = ZalroRix.Shared.GUI.Controls.Panels.CornerCurveMode.TopRight;
            this.customPanel.GradientMode = ZalroRix.Shared.GUI.Controls.Panels.LinearGradientMode.Horizontal;
            resources.ApplyResources(this.customPanel, "customPanel");
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Images.paymakerbox_p1;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // lblContentTitle
            // 
            resources.ApplyResources(this.lblContentTitle, "lblContentTitle");
            this.lblContentTitle.Name = "lblContentTitle";
            // 
            // progressBar2
            // 
            resources.ApplyResources(this.progressBar2, "progressBar2");
            this.progressBar2.Name = "progressBar2";
            // 
            // lblFeedback2
            // 
            resources.ApplyResources(this.lblFeedback2, "lblFeedback2");
            this.lblFeedback2.Name = "lblFeedback2";
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            // 
            // lblFeedback1
            // 
            resources.ApplyResources(this.lblFeedback1, "lblFeedback1");
            this.lblFeedback1.Name = "lblFeedback1";
            // 
            // customPanel2
            // 
            this.customPanel2.BackColor = System.Drawing.Color.White;
            this.customPanel2.BorderWidth = 0;
            this.customPanel2.Controls.Add(this.pictureBox1);
            this.customPanel2.Curvature = 10;
            this.customPanel2.CurveMode = ZalroRix.Shared.GUI.Controls.Panels.CornerCurveMode.TopLeft;
            resources.ApplyResources(this.customPanel2, "customPanel2");
            this.customPanel2.Name = "customPanel2";
            // 
            // bgwUnzip
            // 
            this.bgwUnzip.WorkerReportsProgress = true;
            this.bgwUnzip.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwUnzip_DoWork);
            this.bgwUnzip.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwUnzip_RunWorkerCompleted);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblProductName
            // 
            resources.ApplyResources(this.lblProductName, "lblProductName");
            this.lblProductName.Name = "lblProductName";
            // 
            // DlgMigratePayMaker32
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.customPanel2);
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgMigratePayMaker32";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgMigratePayMaker32Question_FormClosing);
            this.Load += new System.EventHandler(this.DlgMigratePayMaker32Question_Load);
            this.Shown += new System.EventHandler(this.DlgMigratePayMaker32_Shown);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.customPanel2, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.customPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblContentTitle;
        private ZalroRix.Shared.GUI.Controls.Panels.CustomPanel customPanel2;
        private System.Windows.Forms.Label lblFeedback1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.ProgressBar progressBar2;
        private System.Windows.Forms.Label lblFeedback2;
        private System.ComponentModel.BackgroundWorker bgwUnzip;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblProductName;
    }
}
