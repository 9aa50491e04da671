namespace ZalroRix.Shared.GUI.Controls.TextBoxes
{
    partial class TBAddressConverterVertical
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TBAddressConverterVertical));
            ZalroRix.Shared.Core.StructuredAddress.UnstructuredAddress unstructuredAddress1 = new ZalroRix.Shared.Core.StructuredAddress.UnstructuredAddress();
            this.labelUnstructured = new System.Windows.Forms.Label();
            this.labelStructured = new System.Windows.Forms.Label();
            this.tbConvertedAddress = new TBAddressWithLabel();
            this.tbUnstructuredAddress = new TBAddressBox();
            this.SuspendLayout();
            // 
            // labelUnstructured
            // 
            resources.ApplyResources(this.labelUnstructured, "labelUnstructured");
            this.labelUnstructured.Name = "labelUnstructured";
            // 
            // labelStructured
            // 
            resources.ApplyResources(this.labelStructured, "labelStructured");
            this.labelStructured.Name = "labelStructured";
            // 
            // tbConvertedAddress
            // 
            resources.ApplyResources(this.tbConvertedAddress, "tbConvertedAddress");
            this.tbConvertedAddress.Address = null;
            this.tbConvertedAddress.Name = "tbConvertedAddress";
            // 
            // tbUnstructuredAddress
            // 
            this.tbUnstructuredAddress.AcceptButton = null;
            resources.ApplyResources(this.tbUnstructuredAddress, "tbUnstructuredAddress");
            this.tbUnstructuredAddress.Addr1 = "";
            this.tbUnstructuredAddress.Addr2 = "";
            this.tbUnstructuredAddress.Addr3 = "";
            this.tbUnstructuredAddress.Addr4 = "";
            unstructuredAddress1.AddressLine1 = "";
            unstructuredAddress1.AddressLine2 = "";
            unstructuredAddress1.AddressLine3 = "";
            unstructuredAddress1.AddressLine4 = "";
            unstructuredAddress1.CountryCode = "";
            unstructuredAddress1.Type = ZalroRix.Shared.Core.StructuredAddress.AddressType.Unstructured;
            this.tbUnstructuredAddress.Address = unstructuredAddress1;
            this.tbUnstructuredAddress.BackColor = System.Drawing.SystemColors.Window;
            this.tbUnstructuredAddress.MaxLineLength = 50;
            this.tbUnstructuredAddress.Name = "tbUnstructuredAddress";
            this.tbUnstructuredAddress.NumberOfParents = 1;
            this.tbUnstructuredAddress.ReadOnly = false;
            // 
            // TBAddressConverterVertical
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelStructured);
            this.Controls.Add(this.labelUnstructured);
            this.Controls.Add(this.tbConvertedAddress);
            this.Controls.Add(this.tbUnstructuredAddress);
            this.DoubleBuffered = true;
            this.Name = "TBAddressConverterVertical";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private TBAddressBox tbUnstructuredAddress;
        private TBAddressWithLabel tbConvertedAddress;
        private System.Windows.Forms.Label labelUnstructured;
        private System.Windows.Forms.Label labelStructured;
    }
}
