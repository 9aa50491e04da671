namespace ZalroRix.Shared.GUI.Controls.TextBoxes
{
    partial class TBAddressWithLabel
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            ZalroRix.Shared.Core.StructuredAddress.StructuredAddress structuredAddress1 = new ZalroRix.Shared.Core.StructuredAddress.StructuredAddress();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TBAddressWithLabel));
            ZalroRix.Shared.Core.StructuredAddress.InternationalAddress internationalAddress1 = new ZalroRix.Shared.Core.StructuredAddress.InternationalAddress();
            this.tbStructuredAddress = new TBStructuredAddressWithLabel();
            this.tbInternationalAddress = new TBInternationalAddressWithLabel();
            this.SuspendLayout();
            // 
            // tbStructuredAddress
            // 
            structuredAddress1.BuildingNumber = "";
            structuredAddress1.CountryCode = "CH";
            structuredAddress1.Name = "";
            structuredAddress1.PostCode = "";
            structuredAddress1.StreetName = "";
            structuredAddress1.TownName = "";
            structuredAddress1.Type = ZalroRix.Shared.Core.StructuredAddress.AddressType.Structured;
            this.tbStructuredAddress.Addess = structuredAddress1;
            resources.ApplyResources(this.tbStructuredAddress, "tbStructuredAddress");
            this.tbStructuredAddress.Name = "tbStructuredAddress";
            // 
            // tbInternationalAddress
            // 
            internationalAddress1.AddressLine1 = "";
            internationalAddress1.AddressLine2 = "";
            internationalAddress1.Name = "";
            internationalAddress1.Type = ZalroRix.Shared.Core.StructuredAddress.AddressType.International;
            this.tbInternationalAddress.Addess = internationalAddress1;
            resources.ApplyResources(this.tbInternationalAddress, "tbInternationalAddress");
            this.tbInternationalAddress.Name = "tbInternationalAddress";
            // 
            // TBAddressWithLabel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbStructuredAddress);
            this.Controls.Add(this.tbInternationalAddress);
            this.Name = "TBAddressWithLabel";
            this.ResumeLayout(false);
        }

        #endregion

        private TBStructuredAddressWithLabel tbStructuredAddress;
        private TBInternationalAddressWithLabel tbInternationalAddress;
    }
}
