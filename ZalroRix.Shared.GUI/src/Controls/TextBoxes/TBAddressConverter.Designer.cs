namespace ZalroRix.Shared.GUI.Controls.TextBoxes
{
    partial class TBAddressConverter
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
            ZalroRix.Shared.Core.StructuredAddress.UnstructuredAddress unstructuredAddress1 = new ZalroRix.Shared.Core.StructuredAddress.UnstructuredAddress();
            this.tbUnstructedAddress = new TBAddressBox();
            this.tbConvertedAddress = new TBAddressWithLabel();
            this.labelUnstructured = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tbUnstructedAddress
            // 
            this.tbUnstructedAddress.AcceptButton = null;
            this.tbUnstructedAddress.Addr1 = "";
            this.tbUnstructedAddress.Addr2 = "";
            this.tbUnstructedAddress.Addr3 = "";
            this.tbUnstructedAddress.Addr4 = "";
            unstructuredAddress1.AddressLine1 = "";
            unstructuredAddress1.AddressLine2 = "";
            unstructuredAddress1.AddressLine3 = "";
            unstructuredAddress1.AddressLine4 = "";
            unstructuredAddress1.Type = ZalroRix.Shared.Core.StructuredAddress.AddressType.Unstructured;
            this.tbUnstructedAddress.Address = unstructuredAddress1;
            this.tbUnstructedAddress.BackColor = System.Drawing.SystemColors.Window;
            this.tbUnstructedAddress.Location = new System.Drawing.Point(10, 23);
            this.tbUnstructedAddress.MaximumSize = new System.Drawing.Size(246, 68);
            this.tbUnstructedAddress.MaxLineLength = 50;
            this.tbUnstructedAddress.MinimumSize = new System.Drawing.Size(246, 68);
            this.tbUnstructedAddress.Name = "tbUnstructedAddress";
            this.tbUnstructedAddress.NumberOfParents = 1;
            this.tbUnstructedAddress.Size = new System.Drawing.Size(246, 68);
            this.tbUnstructedAddress.TabIndex = 0;
            // 
            // tbConvertedAddress
            // 
            this.tbConvertedAddress.Address = null;
            this.tbConvertedAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbConvertedAddress.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tbConvertedAddress.Location = new System.Drawing.Point(280, 11);
            this.tbConvertedAddress.MaximumSize = new System.Drawing.Size(333, 78);
            this.tbConvertedAddress.MinimumSize = new System.Drawing.Size(333, 78);
            this.tbConvertedAddress.Name = "tbConvertedAddress";
            this.tbConvertedAddress.Size = new System.Drawing.Size(333, 78);
            this.tbConvertedAddress.TabIndex = 1;
            // 
            // labelUnstructured
            // 
            this.labelUnstructured.AutoSize = true;
            this.labelUnstructured.Location = new System.Drawing.Point(7, 4);
            this.labelUnstructured.MaximumSize = new System.Drawing.Size(240, 13);
            this.labelUnstructured.Name = "labelUnstructured";
            this.labelUnstructured.Size = new System.Drawing.Size(120, 13);
            this.labelUnstructured.TabIndex = 2;
            this.labelUnstructured.Text = "Unstrukturierte Adresse:";
            // 
            // TBAddressConverter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelUnstructured);
            this.Controls.Add(this.tbConvertedAddress);
            this.Controls.Add(this.tbUnstructedAddress);
            this.MaximumSize = new System.Drawing.Size(620, 100);
            this.MinimumSize = new System.Drawing.Size(620, 100);
            this.Name = "TBAddressConverter";
            this.Size = new System.Drawing.Size(620, 100);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private TBAddressBox tbUnstructedAddress;
        private TBAddressWithLabel tbConvertedAddress;
        private System.Windows.Forms.Label labelUnstructured;
    }
}
