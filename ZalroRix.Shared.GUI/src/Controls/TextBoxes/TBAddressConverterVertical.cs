/*
 * Vertical layout of the same converter: a read-only unstructured address box above a
 * converted-address panel, with both properties passed straight to the child controls.
 */
using System.ComponentModel;
using System.Windows.Forms;

using ZalroRix.Shared.Core.StructuredAddress;

namespace ZalroRix.Shared.GUI.Controls.TextBoxes
{
    public partial class TBAddressConverterVertical : UserControl
    {
        public TBAddressConverterVertical()
        {
            InitializeComponent();

            // Overrides the designer's ReadOnly = false, so the source box only displays.
            this.tbUnstructuredAddress.ReadOnly = true;
        }

        public UnstructuredAddress UnstructuredAddress { get => tbUnstructuredAddress.Address; set => tbUnstructuredAddress.Address = value; }

        public AddressBase ConvertedAddress { get => tbConvertedAddress.Address; set => tbConvertedAddress.Address = value; }
    }

}
