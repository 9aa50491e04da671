/*
 * Wraps an unlabelled structured-address editor with four captions. At runtime it fills the
 * country list and captions from localized strings. The address is read and written directly on
 * the inner editor.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.Core.StructuredAddress;

namespace ZalroRix.Shared.GUI.Controls.TextBoxes
{
    public partial class TBStructuredAddressWithLabel : UserControl
    {
        public TBStructuredAddressWithLabel()
        {
            InitializeComponent();

            // If the form is in the designer mode, the configuration file (without we can't work) is not loaded (properly.
            if (GuiUtilities.IsInDesignerMode) return;

            // In designer mode the country list and localized captions are both skipped, so the
            // values applied from resources stay.
            CountryCodesByDisplayTexts = EzgLandManager.GetEzgLandAsDropDownListContents();

            NameLabel = Strings.NameCompany;
            CountryLabel = Strings.Country;
            PostCodeTownNameLabel = Strings.PostalcodeCity;
            StreetNameBuildingNumberLabel = Strings.StreetNumber;
        }

        #region public properties

        /// <summary>
        /// Write-only; a null value is ignored, so the inner editor keeps its previous list.
        /// </summary>
        public Dictionary<string, string> CountryCodesByDisplayTexts { set { if (value != null) { tbStructuredAddressWithoutLabel.CountryCodesByDisplayTexts = value; } } }

        /// <summary>
        /// Pass-through with no local state; the getter returns whatever the inner editor currently
        /// holds.
        /// </summary>
        public StructuredAddress Addess { get => tbStructuredAddressWithoutLabel.Address; set => tbStructuredAddressWithoutLabel.Address = value; }

        public string NameLabel { set { labelName.Text = value; } }

        public string StreetNameBuildingNumberLabel { set { labelStreetBuildingNr.Text = value; } }

        public string PostCodeTownNameLabel { set { labelPostCodeTownName.Text = value; } }

        public string CountryLabel { set { labelCountry.Text = value; } }

        #endregion public properties
    }
}
