using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.UserControls;
namespace ZalroRix.Shared.GUI.Forms {
    partial class DlgMail {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgMail));
            this.MyColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnOk = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.contextMenuStrip.SuspendLayout();
            this.customPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // MyColumnHeader
            // 
            this.MyColumnHeader.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("MyColumnHeader.TextAlign")));
            this.MyColumnHeader.Width = ((int)(resources.GetObject("MyColumnHeader.Width")));
            // 
            // columnHeader2
            // 
            this.columnHeader2.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeader2.TextAlign")));
            this.columnHeader2.Width = ((int)(resources.GetObject("columnHeader2.Width")));
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.AutomaticDropDownDirection = false;
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.Name = "contextMenuStrip1";
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.ControlDark;
            this.customPanel.BorderColor = System.Drawing.SystemColors.Control;
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            // 
            // DlgMail
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Name = "DlgMail";
            this.contextMenuStrip.ResumeLayout(false);
            this.customPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ColumnHeader MyColumnHeader;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private GlassButton btnCancel;
        private GlassButton btnOk;

    }
}
