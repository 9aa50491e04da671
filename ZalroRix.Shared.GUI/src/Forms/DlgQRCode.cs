/*
 * Modal dialog showing a QR code image with a description; both are given to the constructor and
 * put into the controls on Load. OK closes it with DialogResult.OK.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Forms
{
    public class DlgQRCode : DlgParent
    {
        private System.ComponentModel.IContainer components;
        private GlassButton btnOK;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.PictureBox pictureBoxQRCode;

        /// <summary>
        /// Stores the values only; the controls get them in DlgQRCode_Load.
        /// </summary>
        public DlgQRCode(string description, Image qrCode)
        {
            InitializeComponent();
            this.QRCode = qrCode;
            this.Description = description;
        }

        private Image QRCode { get; set; }
        private string Description { get; set; }

        /// <summary>
        /// Sets the program icon, then assigns image and text between SuspendLayout and
        /// ResumeLayout, so layout resumes even if an assignment throws.
        /// </summary>
        private void DlgQRCode_Load(object sender, EventArgs e)
        {
            this.Icon = UserContext.Instance.ProgramIcon;

            this.SuspendLayout();
            try
            {
                this.pictureBoxQRCode.Image = this.QRCode;
                this.labelDescription.Text = this.Description;
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgQRCode));
            this.btnOK = new GlassButton();
            this.pictureBoxQRCode = new System.Windows.Forms.PictureBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxQRCode)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            this.customPanel.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.customPanel.Controls.Add(this.labelDescription);
            this.customPanel.Controls.Add(this.pictureBoxQRCode);
            resources.ApplyResources(this.customPanel, "customPanel");
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.OuterBorderColor = System.Drawing.Color.Gray;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // pictureBoxQRCode
            // 
            resources.ApplyResources(this.pictureBoxQRCode, "pictureBoxQRCode");
            this.pictureBoxQRCode.Name = "pictureBoxQRCode";
            this.pictureBoxQRCode.TabStop = false;
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.Name = "labelDescription";
            this.helpProvider.SetShowHelp(this.labelDescription, ((bool)(resources.GetObject("labelDescription.ShowHelp"))));
            // 
            // DlgQRCode
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.btnOK);
            this.HandleEnterKey = false;
            this.HelpButton = true;
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgQRCode";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.DlgQRCode_Load);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxQRCode)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
