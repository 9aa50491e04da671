/*
 * Shows a read-only unstructured address next to its converted form. Both address properties read
 * and write the child controls directly and keep no copy here.
 */
using System.Windows.Forms;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.GUI.Classes;

namespace ZalroRix.Shared.GUI.Controls.TextBoxes
{
    public partial class TBAddressConverter : UserControl
    {
        public TBAddressConverter()
        {
            InitializeComponent();

            // Locks the source box so users can only view the unstructured address.
            this.tbUnstructedAddress.ReadOnly = true;

            this.labelUnstructured.Text = Strings.UnstructuredAddress;
        }

        public UnstructuredAddress UnstructuredAddress { get => tbUnstructedAddress.Address; set => tbUnstructedAddress.Address = value; }

        public AddressBase ConvertedAddress { get => tbConvertedAddress.Address; set => tbConvertedAddress.Address = value; }
    }
}
