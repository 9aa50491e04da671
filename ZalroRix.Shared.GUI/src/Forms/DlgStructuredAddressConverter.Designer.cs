namespace ZalroRix.Shared.GUI.Forms
{
    partial class DlgStructuredAddressConverter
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgStructuredAddressConverter));
            ZalroRix.Shared.Core.StructuredAddress.UnstructuredAddress unstructuredAddress1 = new ZalroRix.Shared.Core.StructuredAddress.UnstructuredAddress();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.labelConversionText = new System.Windows.Forms.Label();
            this.labelIcon = new System.Windows.Forms.Label();
            this.tbAddressConverter = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddressConverterVertical();
            this.customPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            this.customPanel.BackColor = System.Drawing.Color.FromArgb(189, 193, 200);
            this.customPanel.Controls.Add(this.labelConversionText);
            this.customPanel.Controls.Add(this.labelIcon);
            this.customPanel.Controls.Add(this.tbAddressConverter);
            this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
            resources.ApplyResources(this.customPanel, "customPanel");
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.helpProvider.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.helpProvider.SetShowHelp(this.btnOK, ((bool)(resources.GetObject("btnOK.ShowHelp"))));
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // labelConversionText
            // 
            resources.ApplyResources(this.labelConversionText, "labelConversionText");
            this.labelConversionText.Name = "labelConversionText";
            this.helpProvider.SetShowHelp(this.labelConversionText, ((bool)(resources.GetObject("labelConversionText.ShowHelp"))));
            // 
            // labelIcon
            // 
            resources.ApplyResources(this.labelIcon, "labelIcon");
            this.labelIcon.Image = Images.warning32;
            this.labelIcon.Name = "labelIcon";
            this.helpProvider.SetShowHelp(this.labelIcon, ((bool)(resources.GetObject("labelIcon.ShowHelp"))));
            // 
            // tbAddressConverter
            // 
            this.tbAddressConverter.ConvertedAddress = null;
            resources.ApplyResources(this.tbAddressConverter, "tbAddressConverter");
            this.tbAddressConverter.Name = "tbAddressConverter";
            this.helpProvider.SetShowHelp(this.tbAddressConverter, ((bool)(resources.GetObject("tbAddressConverter.ShowHelp"))));
            unstructuredAddress1.AddressLine1 = "";
            unstructuredAddress1.AddressLine2 = "";
            unstructuredAddress1.AddressLine3 = "";
            unstructuredAddress1.AddressLine4 = "";
            unstructuredAddress1.CountryCode = "";
            unstructuredAddress1.Type = ZalroRix.Shared.Core.StructuredAddress.AddressType.Unstructured;
            this.tbAddressConverter.UnstructuredAddress = unstructuredAddress1;
            // 
            // DlgStructuredAddressConverter
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.HelpButton = true;
            this.Name = "DlgStructuredAddressConverter";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddressConverterVertical tbAddressConverter;
        private System.Windows.Forms.Label labelConversionText;
        private System.Windows.Forms.Label labelIcon;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnOK;
    }
}
