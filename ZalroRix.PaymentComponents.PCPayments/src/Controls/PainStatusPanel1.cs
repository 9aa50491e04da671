/*
 * A user control that shows a status picture next to a status text, plus a second label whose
 * content and layout come only from the control's resources. Callers push values in through two
 * write-only properties, and nothing is read back.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;



namespace ZalroRix.PaymentComponents.PCPayments.Controls
{
    public class PainStatusPanel1 : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label lblStatusText;
        private System.Windows.Forms.PictureBox pbStatus;
        /// <summary>
        /// Write-only: the value goes straight into the label and is not cached, so the label holds
        /// the only copy.
        /// </summary>
        public string StatusText
        {
            set
            {
                this.lblStatusText.Text = value;
            }
        }

        public Image StatusImage
        {
            set
            {
                this.pbStatus.Image = value;
            }
        }

        /// <summary>
        /// ctor
        /// </summary>
        public PainStatusPanel1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components is never assigned in this class and stays null, so this check is what
                // keeps disposal from throwing.
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PainStatusPanel1));
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblStatusText = new System.Windows.Forms.Label();
            this.pbStatus = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // lblStatus
            // 
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.Name = "lblStatus";
            // 
            // lblStatusText
            // 
            resources.ApplyResources(this.lblStatusText, "lblStatusText");
            this.lblStatusText.Name = "lblStatusText";
            // 
            // pbStatus
            // 
            resources.ApplyResources(this.pbStatus, "pbStatus");
            this.pbStatus.Name = "pbStatus";
            this.pbStatus.TabStop = false;
            // 
            // PainStatusPanel1
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblStatusText);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.pbStatus);
            this.Name = "PainStatusPanel1";
            ((System.ComponentModel.ISupportInitialize)(this.pbStatus)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
