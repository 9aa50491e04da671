namespace ZalroRix.Shared.GUI.Forms
{
    partial class DlgStructuredAddressesConverter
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
            ZalroRix.Shared.Core.StructuredAddress.UnstructuredAddress unstructuredAddress1 = new ZalroRix.Shared.Core.StructuredAddress.UnstructuredAddress();
            ZalroRix.Shared.Core.StructuredAddress.UnstructuredAddress unstructuredAddress2 = new ZalroRix.Shared.Core.StructuredAddress.UnstructuredAddress();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgStructuredAddressesConverter));
            this.groupBoxBeneficiaryAddress = new System.Windows.Forms.GroupBox();
            this.tbAddressConverterBeneficiary = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddressConverter();
            this.groupBoxBank = new System.Windows.Forms.GroupBox();
            this.tbAddressConverterBank = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddressConverter();
            this.labelConversionText = new System.Windows.Forms.Label();
            this.labelIcon = new System.Windows.Forms.Label();
            this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.customPanel.SuspendLayout();
            this.groupBoxBeneficiaryAddress.SuspendLayout();
            this.groupBoxBank.SuspendLayout();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            this.customPanel.BackColor = System.Drawing.Color.FromArgb(189, 193, 200);
            this.customPanel.Controls.Add(this.labelIcon);
            this.customPanel.Controls.Add(this.labelConversionText);
            this.customPanel.Controls.Add(this.groupBoxBeneficiaryAddress);
            this.customPanel.Controls.Add(this.groupBoxBank);
            this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
            resources.ApplyResources(this.customPanel, "customPanel");
            // 
            // groupBoxBeneficiaryAddress
            // 
            resources.ApplyResources(this.groupBoxBeneficiaryAddress, "groupBoxBeneficiaryAddress");
            this.groupBoxBeneficiaryAddress.Controls.Add(this.tbAddressConverterBeneficiary);
            this.groupBoxBeneficiaryAddress.Name = "groupBoxBeneficiaryAddress";
            this.groupBoxBeneficiaryAddress.TabStop = false;
            // 
            // tbAddressConverterBeneficiary
            // 
            this.tbAddressConverterBeneficiary.ConvertedAddress = null;
            resources.ApplyResources(this.tbAddressConverterBeneficiary, "tbAddressConverterBeneficiary");
            this.tbAddressConverterBeneficiary.Name = "tbAddressConverterBeneficiary";
            unstructuredAddress1.AddressLine1 = "";
            unstructuredAddress1.AddressLine2 = "";
            unstructuredAddress1.AddressLine3 = "";
            unstructuredAddress1.AddressLine4 = "";
            unstructuredAddress1.CountryCode = "";
            unstructuredAddress1.Type = ZalroRix.Shared.Core.StructuredAddress.AddressType.Unstructured;
            this.tbAddressConverterBeneficiary.UnstructuredAddress = unstructuredAddress1;
            // 
            // groupBoxBank
            // 
            resources.ApplyResources(this.groupBoxBank, "groupBoxBank");
            this.groupBoxBank.Controls.Add(this.tbAddressConverterBank);
            this.groupBoxBank.Name = "groupBoxBank";
            this.groupBoxBank.TabStop = false;
            // 
            // tbAddressConverterBank
            // 
            this.tbAddressConverterBank.ConvertedAddress = null;
            resources.ApplyResources(this.tbAddressConverterBank, "tbAddressConverterBank");
            this.tbAddressConverterBank.Name = "tbAddressConverterBank";
            unstructuredAddress2.AddressLine1 = "";
            unstructuredAddress2.AddressLine2 = "";
            unstructuredAddress2.AddressLine3 = "";
            unstructuredAddress2.AddressLine4 = "";
            unstructuredAddress2.CountryCode = "";
            unstructuredAddress2.Type = ZalroRix.Shared.Core.StructuredAddress.AddressType.Unstructured;
            this.tbAddressConverterBank.UnstructuredAddress = unstructuredAddress2;
            // 
            // labelConversionText
            // 
            resources.ApplyResources(this.labelConversionText, "labelConversionText");
            this.labelConversionText.Name = "labelConversionText";
            // 
            // labelIcon
            // 
            resources.ApplyResources(this.labelIcon, "labelIcon");
            this.labelIcon.Image = Images.warning32;
            this.labelIcon.Name = "labelIcon";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // DlgStructuredAddressesConverter
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.HelpButton = true;
            this.Name = "DlgStructuredAddressesConverter";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            this.groupBoxBeneficiaryAddress.ResumeLayout(false);
            this.groupBoxBank.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBoxBeneficiaryAddress;
        private System.Windows.Forms.GroupBox groupBoxBank;
        private ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddressConverter tbAddressConverterBeneficiary;
        private ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddressConverter tbAddressConverterBank;
        private System.Windows.Forms.Label labelConversionText;
        private System.Windows.Forms.Label labelIcon;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnOK;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
    }
}
