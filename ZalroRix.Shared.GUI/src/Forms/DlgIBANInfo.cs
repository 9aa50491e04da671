/*
 * Shows a fixed information dialog with a bulb picture and four texts. All layout and text come
 * from the form's resources. Its single button returns DialogResult.OK and serves as both the
 * accept and the cancel button, so Enter, Escape and a click all close it.
 */
using System.Windows.Forms;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.Shared.GUI.Forms
{
    /// <summary>
    /// Dialog that will show a information about to the iban problem.
    /// </summary>
    public class DlgIBANInfo : DlgParent
    {
        private System.ComponentModel.IContainer components;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private GlassButton glassButton1;
        private PictureBox pictureBox1;

        /// <summary>
        /// Constructor
        /// </summary>
        public DlgIBANInfo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Dispose 
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgIBANInfo));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.glassButton1 = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            this.customPanel.BackColor = System.Drawing.SystemColors.ControlDark;
            this.customPanel.Controls.Add(this.pictureBox1);
            this.customPanel.Controls.Add(this.label1);
            this.customPanel.Controls.Add(this.label2);
            this.customPanel.Controls.Add(this.label4);
            this.customPanel.Controls.Add(this.label3);
            resources.ApplyResources(this.customPanel, "customPanel");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ZalroRix.Shared.GUI.Images.bulb;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // glassButton1
            // 
            this.glassButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.glassButton1, "glassButton1");
            this.glassButton1.Name = "glassButton1";
            // 
            // DlgIBANInfo
            // 
            this.AcceptButton = this.glassButton1;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.glassButton1;
            this.Controls.Add(this.glassButton1);
            this.HandleEnterKey = false;
            this.Name = "DlgIBANInfo";
            this.ShowIcon = false;
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.glassButton1, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
