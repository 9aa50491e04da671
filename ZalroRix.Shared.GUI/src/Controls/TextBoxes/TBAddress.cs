/*
 * Wraps three address editors in one user control and shows the one that matches the type of the
 * last address assigned. Assigning Address records that address's Type, makes the matching editor
 * the topmost child and passes the address to it. Reading Address or CountryCode is then routed by
 * that recorded type. The structured and international editors share one country list, loaded at
 * construction, and can share one country-change handler. AddressType is the state all members
 * rely on, and only the constructor and SetAddress set it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZalroRix.Shared.GUI.Classes;

using ZalroRix.Shared.Core.StructuredAddress;


namespace ZalroRix.Shared.GUI.Controls.TextBoxes
{
    /// <summary>
    /// Stacks structured, international and free-text address editors, each docked to fill. The one
    /// matching AddressType is brought forward, and Address reads from it.
    /// </summary>
    public class TBAddress : UserControl
    {
        #region Member vars

        private IContainer components;
        private TBStructuredAddressWithoutLabel tbStructuredAddress;
        private TBInternationalAddressWithoutLabel tbInternationalAddress;
        private TBAddressBox tbUnstructuredAddress;

        /// <summary>
        /// The private setter means outside code changes this only by assigning Address, which
        /// keeps it in step with the editor on top.
        /// </summary>
        public AddressType AddressType { get; private set; } = AddressType.None;

        #endregion 


        //Constructor
        public TBAddress(bool isAddressRequired = true)
        {
            InitializeComponent();

            // Starts as None, so Address reads the free-text box until an address is set.
            AddressType = AddressType.None;

            // In designer mode construction stops here, so the country lists and the required flag
            // are not set, and the editors keep what InitializeComponent gave them.
            if (GuiUtilities.IsInDesignerMode)
            {
                return;
            }

            // Country codes
            Dictionary<string, string> countryCodesByDisplayTexts = EzgLandManager.GetEzgLandAsDropDownListContents();
            // The single dictionary returned is handed to both the structured and the
            // international editor.
            tbStructuredAddress.CountryCodesByDisplayTexts = countryCodesByDisplayTexts;
            tbInternationalAddress.CountryCodesByDisplayTexts = countryCodesByDisplayTexts;
            

            // Only the structured editor gets the required flag; the international and free-text
            // editors are not given it.
            tbStructuredAddress.IsAddressIsRequired = isAddressRequired;



        }


        /// <summary>
        /// The handler is attached to both the structured and the international editor, so it can
        /// fire from whichever one is shown. The free-text editor gets none.
        /// </summary>
        public void SetCountryCodeChangedEventHandler(EventHandler eventHandler)
        {
            tbStructuredAddress.SetCountryCodeChangedEventHandler(eventHandler);
            tbInternationalAddress.SetCountryCodeChangedEventHandler(eventHandler);
        }

        public string CountryCode
        {
            get 
            {
                // This reads through Address, so for type None it gives the free-text editor's
                // country code, and for an unhandled type that of a new AddressBase.
                return Address.CountryCode;
            }
            // Empty values are ignored, as are values for a free-text address, which has no
            // country field here.
            set 
            {
                if (!string.IsNullOrEmpty(value))
                {
                    if (AddressType == AddressType.Structured)
                    {
                        tbStructuredAddress.CountryCode = value;
                    }
                    else if (AddressType == AddressType.International)
                    {
                        tbInternationalAddress.CountryCode = value;
                    }
                }
            }
        }


        public AddressBase Address
        {
            get
            {
                if (AddressType == AddressType.Structured)
                {
                    return tbStructuredAddress.Address;
                }
                else if (AddressType == AddressType.International)
                {
                    return tbInternationalAddress.Address;
                }
                else if (AddressType == AddressType.None)
                {
                    return tbUnstructuredAddress.Address;
                }
                // Reached only for an AddressType not handled above; returns an empty address.
                return new AddressBase();
            }
            set
            {
                SetAddress(value);
            }
        }

        private void SetAddress(AddressBase address)
        {
            // A null address changes nothing.
            if (address != null)
            {
                // Set first so that Address and CountryCode route to the editor chosen below. The
                // runtime class must match Type, or the casts below throw.
                AddressType = address.Type;

                if (address.Type == AddressType.International)
                {
                    // Structured and international types take the other editors out of Controls,
                    // while None only hides them.
                    Controls.Remove(tbStructuredAddress);
                    // Removing a control that is not a child has no effect, so this branch works
                    // whichever editor was shown before.
                    Controls.Remove(tbUnstructuredAddress);

                    // An earlier switch to None may have hidden this editor, so it is made visible
                    // again before being added.
                    if (!tbInternationalAddress.Visible)
                    {
                        tbInternationalAddress.Visible = true;
                    }
                    Controls.Add(tbInternationalAddress);
                    // With every editor docked to Fill, the front child is the one that covers the
                    // control and takes input.
                    tbInternationalAddress.BringToFront();

                    tbInternationalAddress.Address = (InternationalAddress)address;
                }
                else if (address.Type == AddressType.Structured)
                {
                    Controls.Remove(tbInternationalAddress);
                    Controls.Remove(tbUnstructuredAddress);

                    if (!tbStructuredAddress.Visible)
                    {
                        tbStructuredAddress.Visible = true;
                    }
                    Controls.Add(tbStructuredAddress);
                    tbStructuredAddress.BringToFront();

                    tbStructuredAddress.Address = (StructuredAddress)address;
                }
                else if (address.Type == AddressType.None)
                {
                    // In this branch the other editors stay in Controls but are hidden and sent
                    // back, unlike the two branches above.
                    if (tbInternationalAddress.Visible)
                    {
                        tbInternationalAddress.SendToBack();
                        tbInternationalAddress.Visible = false;
                    }

                    if (tbStructuredAddress.Visible)
                    {
                        tbStructuredAddress.SendToBack();
                        tbStructuredAddress.Visible = false;
                    }

                    if (!tbUnstructuredAddress.Visible)
                    {
                        tbUnstructuredAddress.Visible = true;
                    }
                    Controls.Add(tbUnstructuredAddress);
                    tbUnstructuredAddress.BringToFront();

                    // From now on the Address getter reads this editor, because AddressType was
                    // set to None above.
                    tbUnstructuredAddress.Address = (UnstructuredAddress)address;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Child editors still in Controls are disposed by the base call that follows.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer Generated Code

        /// <summary>
        /// The free-text box is added first, so it sits on top, matching the initial type None.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbStructuredAddress = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBStructuredAddressWithoutLabel();
            this.tbInternationalAddress = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBInternationalAddressWithoutLabel();
            this.tbUnstructuredAddress = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddressBox();

            this.SuspendLayout();
            #region New Address
            // 
            // tbStructuredAddress
            // 
            StructuredAddress sa = new StructuredAddress();
            sa.BuildingNumber = "";
            sa.CountryCode = "CH";
            sa.Name = "";
            sa.PostCode = "";
            sa.StreetName = "";
            sa.TownName = "";
            sa.Type = AddressType.Structured;

            this.tbStructuredAddress.Address = sa;
            this.tbStructuredAddress.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tbStructuredAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbStructuredAddress.Location = new Point(0, 0);
            this.tbStructuredAddress.Name = "tbStructuredAddress";
            this.tbStructuredAddress.Size = new System.Drawing.Size(164, 90);
            this.tbStructuredAddress.TabIndex = 0;

            // 
            // tbInternationalAddress
            // 
            InternationalAddress intAdr = new InternationalAddress();
            intAdr.AddressLine1 = "";
            intAdr.AddressLine2 = "";
            intAdr.Name = "";
            intAdr.Type = AddressType.International;
            this.tbInternationalAddress.Address = intAdr;
            this.tbInternationalAddress.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tbInternationalAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbInternationalAddress.Location = new Point(0, 0);
            this.tbInternationalAddress.Name = "tbInternationalAddress";
            this.tbInternationalAddress.Size = new System.Drawing.Size(164, 90);
            this.tbInternationalAddress.TabIndex = 1;

            this.tbUnstructuredAddress.AcceptButton = null;
            this.tbUnstructuredAddress.Addr1 = "";
            this.tbUnstructuredAddress.Addr2 = "";
            this.tbUnstructuredAddress.Addr3 = "";
            this.tbUnstructuredAddress.Addr4 = "";
            UnstructuredAddress unAdr = new UnstructuredAddress();
            unAdr.AddressLine1 = "";
            unAdr.AddressLine2 = "";
            unAdr.AddressLine3 = "";
            unAdr.AddressLine4 = "";
            unAdr.Type = AddressType.None;
            this.tbUnstructuredAddress.Address = unAdr;
            this.tbUnstructuredAddress.BackColor = System.Drawing.SystemColors.Window;
            this.tbUnstructuredAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbUnstructuredAddress.Location = new Point(0, 0);
            this.tbUnstructuredAddress.MaxLineLength = 50;
            this.tbUnstructuredAddress.Name = "tbUnstructuredAddress";
            this.tbUnstructuredAddress.NumberOfParents = 1;
            this.tbUnstructuredAddress.Size = new System.Drawing.Size(164, 90);

            this.tbUnstructuredAddress.TabIndex = 2;
            #endregion
            
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbUnstructuredAddress);
            this.Controls.Add(this.tbInternationalAddress);
            this.Controls.Add(this.tbStructuredAddress);
            this.DoubleBuffered = true;
            this.Name = "TBAddress";
            this.Size = new System.Drawing.Size(164, 90);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
