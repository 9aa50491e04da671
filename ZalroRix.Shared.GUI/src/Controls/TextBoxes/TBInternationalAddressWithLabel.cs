/*
 * Wraps a TBInternationalAddressWithoutLabel with four captions, for name, two address lines and
 * country, and forwards the address and the country list to that inner control. At runtime the
 * constructor loads the country list from EzgLandManager and sets the captions from Strings.
 * Inside the designer it stops right after InitializeComponent, so the captions keep the texts
 * from the resource file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.Shared.GUI.Controls.TextBoxes
{
    public class TBInternationalAddressWithLabel : System.Windows.Forms.UserControl
    {
        public TBInternationalAddressWithLabel()
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();

            // if we are inside Designer... nothing to do here
            if (GuiUtilities.IsInDesignerMode) return;

            // Goes through the property setter below, so a null list from EzgLandManager leaves
            // the inner dropdown as it is.
            CountryCodesByDisplayTexts = EzgLandManager.GetEzgLandAsDropDownListContents();

            this.NameLabel = string.Concat(Strings.Name, ":");
            // The country caption is used as is, without the colon the other three captions get.
            this.CountryLabel = Strings.Country;
            this.AddressLine1Label = string.Concat(Strings.AddressLine1, ":");
            this.AddressLine2Label = string.Concat(Strings.AddressLine2, ":");
        }

        #region DropDownAusland
        /// <summary>
        /// Country codes by display texts.
        /// </summary>
        public Dictionary<string, string> CountryCodesByDisplayTexts
        {
            set
            {
                // A null list is ignored, so the inner control keeps whatever list it already has.
                if (value != null)
                {
                    tbInternationalAddress.CountryCodesByDisplayTexts = value;
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the international address.
        /// </summary>
        public InternationalAddress Addess
        {
            // No address is stored here: both get and set go straight to the inner control, so its
            // rules for reading and writing fields apply.
            get => tbInternationalAddress.Address;
            set => tbInternationalAddress.Address = value;
        }

        /// <summary>
        /// Write-only captions that replace the label texts loaded from the resource file.
        /// </summary>
        public string NameLabel { set => this.labelName.Text = value; }

        public string AddressLine1Label { set => this.labelAdrLine1.Text = value; }

        public string AddressLine2Label { set => this.labelAdrLine2.Text = value; }

        public string CountryLabel { set => this.labelCountry.Text = value; }
        #endregion

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelAdrLine1;
        private System.Windows.Forms.Label labelAdrLine2;
        private TBInternationalAddressWithoutLabel tbInternationalAddress;
        private System.Windows.Forms.Label labelCountry;

        /// <summary>
        /// Only the designer container is disposed here; the child controls belong to Controls and
        /// are handled by the base class.
        /// </summary>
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

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZalroRix.Shared.GUI.Controls.TextBoxes.TBInternationalAddressWithLabel));
            ZalroRix.Shared.Core.StructuredAddress.InternationalAddress internationalAddress1 = new ZalroRix.Shared.Core.StructuredAddress.InternationalAddress();
            this.labelName = new System.Windows.Forms.Label();
            this.labelAdrLine1 = new System.Windows.Forms.Label();
            this.labelAdrLine2 = new System.Windows.Forms.Label();
            this.tbInternationalAddress = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBInternationalAddressWithoutLabel();
            this.labelCountry = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // labelAdrLine1
            // 
            resources.ApplyResources(this.labelAdrLine1, "labelAdrLine1");
            this.labelAdrLine1.Name = "labelAdrLine1";
            // 
            // labelAdrLine2
            // 
            resources.ApplyResources(this.labelAdrLine2, "labelAdrLine2");
            this.labelAdrLine2.Name = "labelAdrLine2";
            // 
            // tbInternationalAddress
            // 
            internationalAddress1.AddressLine1 = "";
            internationalAddress1.AddressLine2 = "";
            internationalAddress1.CountryCode = "";
            internationalAddress1.Name = "";
            internationalAddress1.Type = ZalroRix.Shared.Core.StructuredAddress.AddressType.International;
            this.tbInternationalAddress.Address = internationalAddress1;
            resources.ApplyResources(this.tbInternationalAddress, "tbInternationalAddress");
            this.tbInternationalAddress.CountryCode = "";
            this.tbInternationalAddress.Name = "tbInternationalAddress";
            // 
            // labelCountry
            // 
            resources.ApplyResources(this.labelCountry, "labelCountry");
            this.labelCountry.Name = "labelCountry";
            // 
            // TBInternationalAddressWithLabel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelCountry);
            this.Controls.Add(this.tbInternationalAddress);
            this.Controls.Add(this.labelAdrLine2);
            this.Controls.Add(this.labelAdrLine1);
            this.Controls.Add(this.labelName);
            this.Name = "TBInternationalAddressWithLabel";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion
    }
}
