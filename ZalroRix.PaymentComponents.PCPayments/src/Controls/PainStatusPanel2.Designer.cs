namespace ZalroRix.PaymentComponents.PCPayments.Controls
{
    partial class PainStatusPanel2
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PainStatusPanel2));
            this.lbStatusInfoText = new System.Windows.Forms.ListBox();
            this.lblStatusInfo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbStatusInfoText
            // 
            resources.ApplyResources(this.lbStatusInfoText, "lbStatusInfoText");
            this.lbStatusInfoText.FormattingEnabled = true;
            this.lbStatusInfoText.Name = "lbStatusInfoText";
            // 
            // lblStatusInfo
            // 
            resources.ApplyResources(this.lblStatusInfo, "lblStatusInfo");
            this.lblStatusInfo.Name = "lblStatusInfo";
            // 
            // PainStatusPanel2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbStatusInfoText);
            this.Controls.Add(this.lblStatusInfo);
            this.Name = "PainStatusPanel2";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ListBox lbStatusInfoText;
        private System.Windows.Forms.Label lblStatusInfo;
    }
}
