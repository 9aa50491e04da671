/*
 * Holds two address editors, one structured and one international, and shows only the one that
 * matches the type of the address last assigned. The setter records that type and swaps which
 * editor is visible. The getter uses the recorded type to pick which editor to read. Any other
 * type yields null.
 */
using System;
using System.Windows.Forms;

using ZalroRix.Shared.Core.StructuredAddress;

namespace ZalroRix.Shared.GUI.Controls.TextBoxes
{
    public partial class TBAddressWithLabel : UserControl
    {
        public TBAddressWithLabel()
        {
            InitializeComponent();

            // The getter handles neither Structured nor International, so Address returns null
            // until a non-null structured or international address is assigned.
            this.AddressType = AddressType.Unstructured;
        }

        public AddressType AddressType { get; private set; }

        /// <summary>The address or null if the address has not been entered correctly with the text fields.</summary>
        public AddressBase Address
        {
            get
            {
                if (this.AddressType == AddressType.Structured)
                {
                    return this.tbStructuredAddress.Addess;
                }
                else if (this.AddressType == AddressType.International)
                {
                    return this.tbInternationalAddress.Addess;
                }

                // Reached for Unstructured, the initial type, and for any other type value.
                return null;
            }

            set
            {
                this.SetAddress(value);
            }
        }

        private void SetAddress(AddressBase address)
        {
            // A null assignment is ignored, so the previous type, the visible editor and its
            // contents all stay.
            if (address != null)
            {
                // The type is recorded before branching, so assigning an Unstructured address
                // changes no editor but makes later reads return null.
                this.AddressType = address.Type;

                if (address.Type == AddressType.International)
                {
                    // Visibility and z-order change only when the other editor is showing, so
                    // repeated assignments of the same type do not touch the layout.
                    if (this.tbStructuredAddress.Visible)
                    {
                        this.tbStructuredAddress.SendToBack();
                        this.tbStructuredAddress.Visible = false;
                    }

                    if (!this.tbInternationalAddress.Visible)
                    {
                        this.tbInternationalAddress.Visible = true;
                        this.tbInternationalAddress.BringToFront();
                    }

                    // The cast relies on Type matching the runtime class; a mismatch throws
                    // InvalidCastException.
                    this.tbInternationalAddress.Addess = (InternationalAddress)address;
                }
                else if (address.Type == AddressType.Structured)
                {
                    if (this.tbInternationalAddress.Visible)
                    {
                        this.tbInternationalAddress.SendToBack();
                        this.tbInternationalAddress.Visible = false;
                    }

                    if (!this.tbStructuredAddress.Visible)
                    {
                        this.tbStructuredAddress.Visible = true;
                        this.tbStructuredAddress.BringToFront();
                    }

                    this.tbStructuredAddress.Addess = (StructuredAddress)address;
                }
            }
        }
    }
}
