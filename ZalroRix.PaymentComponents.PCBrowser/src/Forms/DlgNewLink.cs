/*
 * Dialog that collects a link's display name and URL. LinkName and URL read and write the two text
 * boxes directly, so a caller can fill them in before showing the dialog and read them back
 * afterwards. OK and Cancel close it through their DialogResult, and as AcceptButton and
 * CancelButton they also respond to Enter and Escape.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentComponents.PCBrowser.Forms
{
    public class DlgNewLink : ZalroRix.Shared.GUI.Forms.DlgParent
    {
        private System.ComponentModel.IContainer components;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnOK;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
        private System.Windows.Forms.TextBox addrTextBox;
        private System.Windows.Forms.TextBox bezTextBox;
        private System.Windows.Forms.Label labelURL;
        private System.Windows.Forms.Label bezLabel;
        private System.Windows.Forms.Label lbTitle;

        public DlgNewLink()
        {
            InitializeComponent();
        }

        public string LinkName 
        {
           get
           {
                return this.bezTextBox.Text;
           }
           set
           {
               this.bezTextBox.Text = value;
           }
        }

        public string URL
        {
            get
            {
                return this.addrTextBox.Text;
            }
            set
            {
                this.addrTextBox.Text = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// customPanel comes from DlgParent. Each SetChildIndex call moves its control to the
        /// front, so customPanel ends up frontmost, followed by btnCancel and then btnOK.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgNewLink));
            this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.lbTitle = new System.Windows.Forms.Label();
            this.addrTextBox = new System.Windows.Forms.TextBox();
            this.bezTextBox = new System.Windows.Forms.TextBox();
            this.labelURL = new System.Windows.Forms.Label();
            this.bezLabel = new System.Windows.Forms.Label();
            this.customPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.Control;
            this.customPanel.Controls.Add(this.addrTextBox);
            this.customPanel.Controls.Add(this.bezTextBox);
            this.customPanel.Controls.Add(this.labelURL);
            this.customPanel.Controls.Add(this.bezLabel);
            this.customPanel.Controls.Add(this.lbTitle);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // lbTitle
            // 
            resources.ApplyResources(this.lbTitle, "lbTitle");
            this.lbTitle.Name = "lbTitle";
            // 
            // addrTextBox
            // 
            resources.ApplyResources(this.addrTextBox, "addrTextBox");
            this.addrTextBox.Name = "addrTextBox";
            // 
            // bezTextBox
            // 
            resources.ApplyResources(this.bezTextBox, "bezTextBox");
            this.bezTextBox.Name = "bezTextBox";
            // 
            // labelURL
            // 
            resources.ApplyResources(this.labelURL, "labelURL");
            this.labelURL.Name = "labelURL";
            // 
            // bezLabel
            // 
            resources.ApplyResources(this.bezLabel, "bezLabel");
            this.bezLabel.Name = "bezLabel";
            // 
            // DlgNewLink
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Name = "DlgNewLink";
            this.ShowIcon = false;
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
