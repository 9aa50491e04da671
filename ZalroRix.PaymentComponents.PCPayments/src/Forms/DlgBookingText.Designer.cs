namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    partial class DlgBookingText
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgBookingText));
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tbBookingText = new ZalroRix.Shared.GUI.Controls.TextBoxes.TextBoxBase();
            this.label2 = new System.Windows.Forms.Label();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            this.customPanel.BackColor = System.Drawing.SystemColors.ControlDark;
            this.customPanel.Controls.Add(this.pictureBox1);
            this.customPanel.Controls.Add(this.tbBookingText);
            this.customPanel.Controls.Add(this.label2);
            resources.ApplyResources(this.customPanel, "customPanel");
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ZalroRix.Shared.Core.Images.bookingtext32;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // tbBookingText
            // 
            resources.ApplyResources(this.tbBookingText, "tbBookingText");
            this.tbBookingText.Name = "tbBookingText";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // DlgBookingText
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgBookingText";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.DlgBookingText_Load);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnOK;
        private ZalroRix.Shared.GUI.Controls.TextBoxes.TextBoxBase tbBookingText;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
