namespace ZalroRix.Shared.GUI.Controls.TextBoxes
{
    partial class TBStructuredAddressWithLabel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TBStructuredAddressWithLabel));
            ZalroRix.Shared.Core.StructuredAddress.StructuredAddress structuredAddress1 = new ZalroRix.Shared.Core.StructuredAddress.StructuredAddress();
            this.labelName = new System.Windows.Forms.Label();
            this.labelStreetBuildingNr = new System.Windows.Forms.Label();
            this.labelPostCodeTownName = new System.Windows.Forms.Label();
            this.labelCountry = new System.Windows.Forms.Label();
            this.tbStructuredAddressWithoutLabel = new TBStructuredAddressWithoutLabel();
            this.SuspendLayout();
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // labelStreetBuildingNr
            // 
            resources.ApplyResources(this.labelStreetBuildingNr, "labelStreetBuildingNr");
            this.labelStreetBuildingNr.Name = "labelStreetBuildingNr";
            // 
            // labelPostCodeTownName
            // 
            resources.ApplyResources(this.labelPostCodeTownName, "labelPostCodeTownName");
            this.labelPostCodeTownName.Name = "labelPostCodeTownName";
            // 
            // labelCountry
            // 
            resources.ApplyResources(this.labelCountry, "labelCountry");
            this.labelCountry.Name = "labelCountry";
            // 
            // tbStructuredAddressWithoutLabel
            // 
            structuredAddress1.BuildingNumber = "";
            structuredAddress1.CountryCode = "";
            structuredAddress1.Name = "";
            structuredAddress1.PostCode = "";
            structuredAddress1.StreetName = "";
            structuredAddress1.TownName = "";
            structuredAddress1.Type = ZalroRix.Shared.Core.StructuredAddress.AddressType.Structured;
            this.tbStructuredAddressWithoutLabel.Address = structuredAddress1;
            resources.ApplyResources(this.tbStructuredAddressWithoutLabel, "tbStructuredAddressWithoutLabel");
            this.tbStructuredAddressWithoutLabel.CountryCode = "";
            this.tbStructuredAddressWithoutLabel.Name = "tbStructuredAddressWithoutLabel";
            // 
            // TBStructuredAddressWithLabel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelCountry);
            this.Controls.Add(this.labelPostCodeTownName);
            this.Controls.Add(this.labelStreetBuildingNr);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.tbStructuredAddressWithoutLabel);
            this.DoubleBuffered = true;
            this.Name = "TBStructuredAddressWithLabel";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private TBStructuredAddressWithoutLabel tbStructuredAddressWithoutLabel;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelStreetBuildingNr;
        private System.Windows.Forms.Label labelPostCodeTownName;
        private System.Windows.Forms.Label labelCountry;
    }
}
