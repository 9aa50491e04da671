/*
 * Shows a warning dialog with the system warning icon, text and layout loaded from resources, a
 * help link, and OK and Cancel buttons that set the matching dialog result. When the form closes
 * with the checkbox ticked, it writes true to the profile entry HideIbanInfo in section
 * MsgBoxCheck.
 */
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Forms;
using System.Windows.Forms;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    /// <summary>
    /// Zusammenfassung für DlgIbanInfo.
    /// </summary>
    public class DlgIbanInfo : DlgParent
    {
        #region Members
        private System.ComponentModel.IContainer components;
        private PictureBox pictureBox1;
        private Label label1;
        private Label label3;
        private LinkLabel linkLabel1;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnOK;
        private CheckBox chbHide;
        #endregion

        /// <summary>
        /// Konstruktor
        /// </summary>
        public DlgIbanInfo()
            : base()
        {
            //
            // Erforderlich für die Unterstützung des Windows Forms-Designers
            //
            InitializeComponent();
            // Hinweissymbol einblenden
            pictureBox1.Image = System.Drawing.SystemIcons.Warning.ToBitmap();
        }

        #region Event Handling
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {     // Hilfelink aufrufen
            // The help URL is looked up by the key IbanInfo2 and passed to Process.Start.
            System.Diagnostics.Process.Start(InfoUrl.GetUrlFromKey("IbanInfo2"));
        }

        /// <summary>
        /// FormClosed fires after OK, Cancel, Escape or the window close box, so the chosen result
        /// does not affect saving.
        /// </summary>
        private void DlgIbanInfo_FormClosed(object sender, FormClosedEventArgs e)
        {
            // An unticked box writes nothing, so a value stored earlier is never reset to false
            // here.
            if (chbHide.Checked)
            {   // Hinweismeldung künftig ausblenden
                GlobalSettings.WriteProfileBool("MsgBoxCheck", "HideIbanInfo", true);
            }
        }
        #endregion

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on explicit disposal, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The base class is disposed in either case.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgIbanInfo));
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.chbHide = new System.Windows.Forms.CheckBox();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.ControlLight;
            this.customPanel.Controls.Add(this.linkLabel1);
            this.customPanel.Controls.Add(this.label3);
            this.customPanel.Controls.Add(this.label1);
            this.customPanel.Controls.Add(this.pictureBox1);
            this.helpProvider.SetHelpKeyword(this.customPanel, resources.GetString("customPanel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.customPanel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("customPanel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.customPanel, resources.GetString("customPanel.HelpString"));
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // linkLabel1
            // 
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.helpProvider.SetHelpKeyword(this.linkLabel1, resources.GetString("linkLabel1.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.linkLabel1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("linkLabel1.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.linkLabel1, resources.GetString("linkLabel1.HelpString"));
            this.linkLabel1.ImageKey = global::ZalroRix.PaymentComponents.PCPayments.Strings.EmptyString;
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.helpProvider.SetHelpKeyword(this.label3, resources.GetString("label3.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.label3, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label3.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.label3, resources.GetString("label3.HelpString"));
            this.label3.ImageKey = global::ZalroRix.PaymentComponents.PCPayments.Strings.EmptyString;
            this.label3.Name = "label3";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.helpProvider.SetHelpKeyword(this.label1, resources.GetString("label1.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.label1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label1.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.label1, resources.GetString("label1.HelpString"));
            this.label1.ImageKey = global::ZalroRix.PaymentComponents.PCPayments.Strings.EmptyString;
            this.label1.Name = "label1";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.helpProvider.SetHelpKeyword(this.pictureBox1, resources.GetString("pictureBox1.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.pictureBox1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("pictureBox1.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.pictureBox1, resources.GetString("pictureBox1.HelpString"));
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.helpProvider.SetHelpKeyword(this.btnCancel, resources.GetString("btnCancel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.btnCancel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnCancel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.btnCancel, resources.GetString("btnCancel.HelpString"));
            this.btnCancel.ImageKey = global::ZalroRix.PaymentComponents.PCPayments.Strings.EmptyString;
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.helpProvider.SetHelpKeyword(this.btnOK, resources.GetString("btnOK.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.btnOK, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnOK.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.btnOK, resources.GetString("btnOK.HelpString"));
            this.btnOK.ImageKey = global::ZalroRix.PaymentComponents.PCPayments.Strings.EmptyString;
            this.btnOK.Name = "btnOK";
            // 
            // chbHide
            // 
            resources.ApplyResources(this.chbHide, "chbHide");
            this.helpProvider.SetHelpKeyword(this.chbHide, resources.GetString("chbHide.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.chbHide, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chbHide.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.chbHide, resources.GetString("chbHide.HelpString"));
            this.chbHide.ImageKey = global::ZalroRix.PaymentComponents.PCPayments.Strings.EmptyString;
            this.chbHide.Name = "chbHide";
            this.chbHide.UseVisualStyleBackColor = true;
            // 
            // DlgIbanInfo
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.chbHide);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
            this.Name = "DlgIbanInfo";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DlgIbanInfo_FormClosed);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.chbHide, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
