/*
 * Shows a modal dialog that turns free-form address lines into a structured or international
 * address for the user to confirm. The static ToStructuredAddress helpers build the dialog, run
 * it, and read StructureAddress before the using block disposes it. The constructor parses the
 * lines into an UnstructuredAddress, converts it with the parser chosen by targetAddressType, and
 * gives both to tbAddressConverter. The Shown handler then disables OK if the converted address
 * fails IsValid(false), and only an OK result yields an address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.TextBoxes;

namespace ZalroRix.Shared.GUI.Forms
{
    public partial class DlgStructuredAddressConverter : DlgParent
    {
        /// <summary>
        /// Opens the dialog with no input lines, so the control starts from empty addresses; any
        /// result other than OK, including Cancel, gives null.
        /// </summary>
        public static StructuredAddress ToStructuredAddress()
        {
            using (var dlg = new DlgStructuredAddressConverter(AddressType.Structured, null, ""))
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    return dlg.StructureAddress;
                }
            }
            return null;
        }

        public static StructuredAddress ToStructuredAddress(List<string> unstructuredAddressLines, string countryCodeHint = "")
        {
            // A null or empty list returns null without showing any dialog.
            if (unstructuredAddressLines != null && unstructuredAddressLines.Any())
            {
                using (var dlg = new DlgStructuredAddressConverter(AddressType.Structured, unstructuredAddressLines, countryCodeHint))
                {
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        return dlg.StructureAddress;
                    }
                }
            }

            return null;
        }

        public DlgStructuredAddressConverter(AddressType targetAddressType, List<string> unstructuredAddressLines, string countryCodeHint)
        {
            InitializeComponent();

            labelConversionText.Text = Strings.AddressConversionText;
            btnOK.Text = Strings.Ok;
            btnCancel.Text = Strings.Cancel;
            this.Text = Strings.AddressConverter;

            if (unstructuredAddressLines != null && unstructuredAddressLines.Count > 0)
            {
                var unstructured = UnstructuredAddressParser.Parse(unstructuredAddressLines);

                tbAddressConverter.UnstructuredAddress = unstructured;
                // The as AddressBase casts give both branches of the conditional one type, and the
                // parser's result becomes the address the user reviews.
                tbAddressConverter.ConvertedAddress = targetAddressType == AddressType.Structured 
                    ? StructuredAddressParser.Parse(unstructured, false) as AddressBase
                    : InternationalAddressParser.Parse(unstructured, countryCodeHint) as AddressBase;
            }  
            else
            {
                // With no lines, both addresses start empty, and the converted one is a
                // StructuredAddress whatever targetAddressType says.
                tbAddressConverter.UnstructuredAddress = new UnstructuredAddress();
                tbAddressConverter.ConvertedAddress = new StructuredAddress();
            }

            Shown += DlgStructuredAddressConverter_Shown;
        }

        private void DlgStructuredAddressConverter_Shown(object sender, EventArgs e)
        {
            if (tbAddressConverter != null && tbAddressConverter.ConvertedAddress != null)
            {
                var converted = tbAddressConverter.ConvertedAddress;
                // Assigning the address back runs the control's ConvertedAddress setter again now
                // that the form is on screen.
                tbAddressConverter.ConvertedAddress = converted;
                if(!converted.IsValid(false))
                {
                    // Nothing in this class enables OK again, so after a failing check the dialog
                    // can only be left through Cancel.
                    btnOK.Enabled = false;
                }
            } 
        }

        public StructuredAddress StructureAddress
        {
            // Yields null when the converted address is missing or is an InternationalAddress.
            get { return tbAddressConverter.ConvertedAddress as StructuredAddress; }
        }

        public InternationalAddress InternationalAddress
        {
            get { return tbAddressConverter.ConvertedAddress as InternationalAddress; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The designer gives btnOK no DialogResult of its own, so the handler sets OK before
            // closing.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
