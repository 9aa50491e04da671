using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalroRix.Shared.Core.StructuredAddress;

namespace ZalroRix.Shared.GUI.Controls.TextBoxes
{
    /// <summary>
    /// Entry of an international address: name, two address lines and the country from a drop
    /// down list, laid out like TBStructuredAddressWithoutLabel.
    /// </summary>
    public class TBInternationalAddressWithoutLabel : UserControl
    {
        private TextBox textBoxName;
        private TextBox textBoxAddressLine1;
        private TextBox textBoxAddressLine2;
        private StringDropDownList dropDownListCountryCode;

        public TBInternationalAddressWithoutLabel()
        {
            InitializeComponent();
        }

        /// <summary>Fills the country list; CH is preselected when it is in the list.</summary>
        public Dictionary<string, string> CountryCodesByDisplayTexts
        {
            set
            {
                if (value != null)
                {
                    dropDownListCountryCode.Initialize(value, value.ContainsValue("CH") ? "CH" : string.Empty);
                }
            }
        }

        public InternationalAddress Address
        {
            get
            {
                InternationalAddress adr = new InternationalAddress();
                adr.Name = textBoxName.Text.Trim();
                adr.AddressLine1 = textBoxAddressLine1.Text.Trim();
                adr.AddressLine2 = textBoxAddressLine2.Text.Trim();
                string country = dropDownListCountryCode.SelectedItemValue;
                adr.CountryCode = string.IsNullOrWhiteSpace(country) ? string.Empty : country.Trim();
                return adr;
            }
            set
            {
                textBoxName.Text = value?.Name ?? string.Empty;
                textBoxAddressLine1.Text = value?.AddressLine1 ?? string.Empty;
                textBoxAddressLine2.Text = value?.AddressLine2 ?? string.Empty;
                CountryCode = value?.CountryCode;
            }
        }

        /// <summary>A code that is not in the list clears the selection.</summary>
        public string CountryCode
        {
            get { return Address.CountryCode; }
            set
            {
                dropDownListCountryCode.SelectedItemValue = !string.IsNullOrEmpty(value) && dropDownListCountryCode.HasDropdownValue(value) ? value : null;
            }
        }

        public void SetCountryCodeChangedEventHandler(EventHandler eventHandler)
        {
            dropDownListCountryCode.SelectedDisplayTextChanged += eventHandler;
        }

        private void InitializeComponent()
        {
            textBoxName = new TextBox();
            textBoxAddressLine1 = new TextBox();
            textBoxAddressLine2 = new TextBox();
            dropDownListCountryCode = new StringDropDownList();
            SuspendLayout();
            AnchorStyles stretch = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxName.Anchor = stretch;
            textBoxName.Location = new System.Drawing.Point(0, 0);
            textBoxName.MaxLength = InternationalAddress.MAX_LENGTH_NAME;
            textBoxName.Name = "textBoxName";
            textBoxName.Size = new System.Drawing.Size(185, 20);
            textBoxName.TabIndex = 0;
            textBoxAddressLine1.Anchor = stretch;
            textBoxAddressLine1.Location = new System.Drawing.Point(0, 19);
            textBoxAddressLine1.MaxLength = InternationalAddress.MAX_LENGTH_ADDRESSLINE;
            textBoxAddressLine1.Name = "textBoxAddressLine1";
            textBoxAddressLine1.Size = new System.Drawing.Size(185, 20);
            textBoxAddressLine1.TabIndex = 1;
            textBoxAddressLine2.Anchor = stretch;
            textBoxAddressLine2.Location = new System.Drawing.Point(0, 38);
            textBoxAddressLine2.MaxLength = InternationalAddress.MAX_LENGTH_ADDRESSLINE;
            textBoxAddressLine2.Name = "textBoxAddressLine2";
            textBoxAddressLine2.Size = new System.Drawing.Size(185, 20);
            textBoxAddressLine2.TabIndex = 2;
            dropDownListCountryCode.Anchor = stretch;
            dropDownListCountryCode.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            dropDownListCountryCode.Location = new System.Drawing.Point(0, 57);
            dropDownListCountryCode.Name = "dropDownListCountryCode";
            dropDownListCountryCode.Size = new System.Drawing.Size(185, 21);
            dropDownListCountryCode.TabIndex = 3;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(dropDownListCountryCode);
            Controls.Add(textBoxAddressLine2);
            Controls.Add(textBoxAddressLine1);
            Controls.Add(textBoxName);
            Name = "TBInternationalAddressWithoutLabel";
            Size = new System.Drawing.Size(185, 78);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
