/*
 * Edits a structured address (name, street with building number, postcode, town, country) in five
 * text boxes and a country dropdown. It validates the address whenever a field or the whole
 * control loses focus, the country selection changes, the control loads or its Enabled state
 * changes. Every one of those paths ends in CheckAddress, which reads the fields back into a new
 * StructuredAddress and runs four field checks. Each failing field gets an ErrorProvider icon and
 * a marker panel, and the host form's accept button is enabled only when all four checks pass.
 * Leaving a 4-digit Swiss postcode first looks up the town through DlgSelectLocation and fills it
 * in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.GUI.Forms;


namespace ZalroRix.Shared.GUI.Controls.TextBoxes
{
    /// <summary>
    /// This control is the user interface control for the swiss standard address.
    /// </summary>
    public class TBStructuredAddressWithoutLabel : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The error providers are created after InitializeComponent because each one binds to a
        /// control that call creates.
        /// </summary>
        public TBStructuredAddressWithoutLabel()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Error Providers
            InitNameErrorProvider();
            InitPostCodeErrorProvider();
            InitStreetNameErrorProvider();
            InitCountryCodeErrorProvider();

            // Validation Handling
            this.textBoxPostCode.Leave += new EventHandler(this.TextBoxPostCode_Leave);
            // Street, name and country only revalidate on leave; the postcode uses its own handler
            // so the town lookup runs before the check.
            this.textBoxStreetName.Leave += new EventHandler(this.On_Leave);
            this.textBoxName.Leave += new EventHandler(this.On_Leave);
            this.dropDownListCountryCode.Leave += new EventHandler(this.On_Leave);
            // Leave of the whole user control also validates, covering focus that moves from a
            // field straight out of the control.
            this.Leave += new EventHandler(this.On_Leave);
            this.Load += TBStructuredAddressWithoutLabel_Load;
            this.dropDownListCountryCode.SelectedDisplayTextChanged += DropDownListCountryCode_SelectedDisplayTextChanged;

            //tooltips
            ToolTip tt_name = new ToolTip();
            // One ToolTip per field shows its caption from Strings, since this control has no
            // labels of its own.
            tt_name.SetToolTip(this.textBoxName, Strings.Name);

            ToolTip tt_strt = new ToolTip();
            tt_strt.SetToolTip(this.textBoxStreetName, Strings.StreetName);

            ToolTip tt_building = new ToolTip();
            tt_building.SetToolTip(this.textBoxBuildingNr, Strings.BuildingNr);

            ToolTip tt_plz = new ToolTip();
            tt_plz.SetToolTip(this.textBoxPostCode, Strings.PostCode);

            ToolTip tt_townname= new ToolTip();
            tt_townname.SetToolTip(this.textBoxTownName, Strings.TownName);

            // Defaults to validating; a host that sets this to false turns CheckAddress into a
            // no-op, so no errors show and the accept button is left alone.
            IsAddressIsRequired = true;
        }

        /// <summary>
        /// The postcode rule depends on the country (only CH is checked), so a new selection
        /// triggers a full recheck.
        /// </summary>
        private void DropDownListCountryCode_SelectedDisplayTextChanged(object sender, EventArgs e)
        {
            this.CheckAddress();
        }

        /// <summary>
        /// Initial check; it has no effect unless the parent form and top-level control are already
        /// visible at that moment.
        /// </summary>
        private void TBStructuredAddressWithoutLabel_Load(object sender, EventArgs e)
        {
            this.CheckAddress();
        }


        /// <summary>
        /// Gets the ok button.
        /// </summary>
        private System.Windows.Forms.Button OkButton
        {
            get
            {
                return _okButton;
            }
            set
            {
                // Null is ignored, so once a button has been found it stays cached even when a
                // later lookup finds none.
                if (value != null)
                {
                    _okButton = value;
                }
            }
        }
        /// <summary>
        /// Backing field; null until CheckAddress first finds an accept button.
        /// </summary>
        private Button _okButton;

        #region methode checkaddress

        /// <summary>
        /// Checks the entire address.
        /// </summary>
        private void CheckAddress()
        {
            // Nothing is checked or changed unless validation is required and both the parent form
            // and the top-level control are visible.
            if (this.IsAddressIsRequired &&
                ParentForm != null && ParentForm.Visible &&
                this.TopLevelControl != null && this.TopLevelControl.Visible)
            {
                // The form's AcceptButton comes first; when it is null, a DlgParent host supplies
                // its PreviousAcceptButton instead.
                OkButton = base.ParentForm.AcceptButton as Button;
                if (OkButton == null)
                    if (base.ParentForm is DlgParent)
                        OkButton = (base.ParentForm as DlgParent).PreviousAcceptButton;

                // A disabled control never blocks the form: all error marks and layout shifts are
                // undone and the accept button is enabled.
                if (!this.Enabled)
                {
                    this.ResetError();

                    if (OkButton != null)
                        OkButton.Enabled = true;

                    return;
                }

                // A fresh, trimmed snapshot of the fields; all four checks below read this one
                // object.
                StructuredAddress adr = this.Address;
                // When IsValid(true) returns false nothing below runs, so field errors and the
                // button keep their previous state.
                if (adr.IsValid(true))
                {
                    // All four checks run before their results are combined, rather than
                    // short-circuiting with &&, so every field's error mark is updated in one
                    // pass.
                    bool nameValid = this.CheckName(adr);
                    bool postCodeValid = this.CheckPostCode(adr);
                    bool streetNameValid = this.CheckStreetName(adr);
                    bool countryCodeValid = this.CheckCountryCode(adr);

                    var allvalid = nameValid && postCodeValid && streetNameValid && countryCodeValid;

                    // Enabled is written only when it differs from the combined result.
                    if (OkButton != null && OkButton.Enabled != allvalid)
                        OkButton.Enabled = allvalid;

                    this.SyncErrorProviderBlink();
                }
            }
        }

        #endregion

        #region event handling

        /// <summary>
        /// Ons the leave.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void On_Leave(object sender, EventArgs e)
        {
            this.CheckAddress();
        }

        /// <summary>
        /// Handles the Leave event of the textBoxPostCode control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void TextBoxPostCode_Leave(object sender, EventArgs e)
        {
            // Example: country CH with postcode "8000" runs the lookup; "800", or any other
            // country, goes straight to the check.
            if (this.AutoFillTownName)
            {
                using (var dlg = new DlgSelectLocation())
                {
                    // The typed postcode is trimmed before the lookup.
                    dlg.GetLocations(this.textBoxPostCode.Text.Trim());
                    if (dlg.LocationCount >= 1)
                    {
                        // With exactly one match the dialog is never shown and its location values
                        // are read directly. With several matches only an OK from the user applies
                        // a choice. With none the town stays as typed.
                        if (dlg.LocationCount == 1 || dlg.ShowDialog(this) == DialogResult.OK)
                        {
                            if (!string.IsNullOrEmpty(dlg.LocationPlz) && !string.IsNullOrEmpty(dlg.LocationName))
                            {
                                string name = dlg.LocationName;
                                // The town text is replaced and selected, so the user can type
                                // over the filled-in name at once.
                                this.textBoxTownName.Text = name;
                                this.textBoxTownName.SelectAll();
                            }
                        }
                    }
                }
            }
            // Validation runs after the lookup, whether or not the lookup happened.
            this.CheckAddress();
        }

        /// <summary>
        /// Reads the fields through Address, so surrounding blanks are already trimmed: " 8000 "
        /// with country CH counts as four digits.
        /// </summary>
        private bool AutoFillTownName
        {
            get
            {
                StructuredAddress adr = this.Address;
                if (adr.CountryCode == "CH" &&
                    !string.IsNullOrWhiteSpace(adr.PostCode) &&
                    System.Text.RegularExpressions.Regex.IsMatch(adr.PostCode, @"^\d{4}$"))
                {
                    return true;
                }
                return false;
            }
        }

        #endregion

        #region DropDownAusland

        /// <summary>
        /// Country codes by display texts.
        /// </summary>
        public Dictionary<string, string> CountryCodesByDisplayTexts
        {
            // Keys are display texts and values are country codes. CH is preselected when some
            // value equals it; otherwise the list starts with no selection. Example: values
            // {"CH","DE"} preselect CH, while {"DE","FR"} pass an empty code.
            set
            {
                if (value != null)
                {
                    var code = "CH";
                    var codeAsValues = false;
                    foreach (var val in value.Values)
                    {
                        if (!string.IsNullOrEmpty(val) && val == code)
                        {
                            codeAsValues = true;
                            break;
                        }
                    }
                    if (!codeAsValues)
                        code = string.Empty;
                    this.dropDownListCountryCode.Initialize(value, code);
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the entire address.
        /// </summary>
        public StructuredAddress Address
        {
            // Builds a new StructuredAddress from the fields on every call, so changing the
            // returned object never changes the control. Each text is trimmed, and blank or
            // whitespace-only fields are not assigned at all.
            get
            {
                var adr = new StructuredAddress { CountryCode = string.Empty };

                if (!string.IsNullOrWhiteSpace(this.textBoxName.Text))
                {
                    adr.Name = this.textBoxName.Text.Trim();
                }

                if (!string.IsNullOrWhiteSpace(this.textBoxStreetName.Text))
                {
                    adr.StreetName = this.textBoxStreetName.Text.Trim();
                }

                if (!string.IsNullOrWhiteSpace(this.textBoxBuildingNr.Text))
                {
                    adr.BuildingNumber = this.textBoxBuildingNr.Text.Trim();
                }

                if (!string.IsNullOrWhiteSpace(this.textBoxPostCode.Text))
                {
                    adr.PostCode = this.textBoxPostCode.Text.Trim();
                }

                if (!string.IsNullOrWhiteSpace(this.textBoxTownName.Text))
                {
                    adr.TownName = this.textBoxTownName.Text.Trim();
                }

                // The selected value, not its display text, becomes CountryCode; with nothing
                // selected CountryCode stays the empty string set above.
                var country = this.dropDownListCountryCode.SelectedItemValue;
                if (!string.IsNullOrWhiteSpace(country))
                {
                    adr.CountryCode = country.Trim();
                }

                return adr;
            }
            set
            {
                // Null clears every field and the country selection but, unlike a non-null value,
                // does not call CheckAddress.
                if (value == null)
                {
                    this.textBoxName.Text = string.Empty;
                    this.textBoxStreetName.Text = string.Empty;
                    this.textBoxBuildingNr.Text = string.Empty;
                    this.textBoxPostCode.Text = string.Empty;
                    this.textBoxTownName.Text = string.Empty;
                    this.CountryCode = string.Empty;
                }
                else
                {
                    // Null strings become empty text; other values are shown as given, without
                    // trimming.
                    this.textBoxName.Text = string.IsNullOrEmpty(value.Name) ? string.Empty : value.Name;
                    this.textBoxStreetName.Text = string.IsNullOrEmpty(value.StreetName) ? string.Empty : value.StreetName;
                    this.textBoxBuildingNr.Text = string.IsNullOrEmpty(value.BuildingNumber) ? string.Empty : value.BuildingNumber;
                    this.textBoxPostCode.Text = string.IsNullOrEmpty(value.PostCode) ? string.Empty : value.PostCode;
                    this.textBoxTownName.Text = string.IsNullOrEmpty(value.TownName) ? string.Empty : value.TownName;
                    // Goes through the CountryCode setter, so a code missing from the dropdown
                    // list clears the selection instead of failing.
                    this.CountryCode = value.CountryCode;

                    // Runs only after every field is set, so the checks see the complete new
                    // address.
                    this.CheckAddress();
                }
            }
        }

        /// <summary>
        /// Gets or sets the country code.
        /// </summary>
        public string CountryCode
        {
            get
            {
                // Rebuilds the whole address just to read the selected code; gives an empty string
                // when nothing is selected.
                return this.Address.CountryCode;
            }
            set
            {
                // Null, empty or unlisted codes all clear the selection.
                if (!string.IsNullOrEmpty(value) && this.dropDownListCountryCode.HasDropdownValue(value))
                {
                    this.dropDownListCountryCode.SelectedItemValue = value;
                }
                else
                {
                    this.dropDownListCountryCode.SelectedItemValue = null;
                }
            }
        }

        public bool IsAddressIsRequired { get; set; }

        /// <summary>
        /// Sets the country code changed event handler.
        /// </summary>
        /// <param name="eventHandler">The event handler.</param>
        public void SetCountryCodeChangedEventHandler(EventHandler eventHandler)
        {
            // The given handler runs alongside the control's own handler on this event, which
            // rechecks the address.
            this.dropDownListCountryCode.SelectedDisplayTextChanged += eventHandler;
        }
        #endregion

        #region EditFieldStreetName

        /// <summary>
        /// Gets or sets the street name error provider.
        /// </summary>
        /// <value>The street name error provider.</value>
        private ErrorProvider StreetNameErrorProvider { get; set; }

        /// <summary>
        /// Gets or sets the original width of the textBoxStreetName textbox.
        /// </summary>
        /// <value>The width of the original steet name textbox.</value>
        private int? OriginalSteetNameTextBoxWidth { get; set; }

        /// <summary>
        /// Inits the street name error provider.
        /// </summary>
        private void InitStreetNameErrorProvider()
        {
            // One ErrorProvider per field lets each icon be set and cleared on its own, since
            // Clear removes every error that provider holds.
            StreetNameErrorProvider = new ErrorProvider();
            StreetNameErrorProvider.SetIconAlignment(this.textBoxStreetName, ErrorIconAlignment.MiddleRight);
            StreetNameErrorProvider.BlinkRate = 1000;
            // The same rate and style that SyncErrorProviderBlink writes back after each check.
            StreetNameErrorProvider.BlinkStyle = ErrorBlinkStyle.AlwaysBlink;
        }

        /// <summary>
        /// Sets the street name error.
        /// </summary>
        /// <param name="error">The error.</param>
        private void SetStreetNameError(string error)
        {
            // Captured on the first call, before any shrink, and used as the reference for both
            // shrinking and restoring.
            if (!OriginalSteetNameTextBoxWidth.HasValue)
            {
                OriginalSteetNameTextBoxWidth = this.textBoxStreetName.Width;
            }

            if (string.IsNullOrWhiteSpace(error))
            {
                if (this.textBoxStreetName.Width != OriginalSteetNameTextBoxWidth.Value)
                {
                    this.textBoxStreetName.Width = OriginalSteetNameTextBoxWidth.Value;
                }
            }
            if (!string.IsNullOrWhiteSpace(error))
            {
                // The box shrinks only from its original width, so repeated errors never shrink it
                // twice; the extra 2 pixels leave a gap before the icon. With a 16-pixel icon the
                // 145-pixel box becomes 127.
                if (this.textBoxStreetName.Width == OriginalSteetNameTextBoxWidth.Value)
                {
                    this.textBoxStreetName.Width = this.textBoxStreetName.Width - StreetNameErrorProvider.Icon.Width - 2;
                }
            }

            if (!string.IsNullOrWhiteSpace(error))
            {
                StreetNameErrorProvider.SetError(this.textBoxStreetName, error);
            }
            else
            {
                StreetNameErrorProvider.Clear();
            }
            // The marker panel at the box's right edge is shown only while an error text is
            // present.
            this.pnlErrStreetName.Visible = string.IsNullOrEmpty(error) ? false : true;
        }

        /// <summary>
        /// Checks the street name.
        /// </summary>
        /// <param name="adr">The adr.</param>
        /// <returns></returns>
        private bool CheckStreetName(StructuredAddress adr)
        {
            bool valid = true;

            // Only a street made of digits alone fails: "12" fails, while "Main 12" and an empty
            // field pass; the message asks for the street name only.
            if (!string.IsNullOrWhiteSpace(adr.StreetName) && System.Text.RegularExpressions.Regex.IsMatch(adr.StreetName, @"^\d+$"))
            {
                valid = false;
            }

            this.SetStreetNameError(valid ? string.Empty : Strings.EnterOnlyStreetNameInThisField);
            return valid;
        }

        #endregion

        #region EditFieldPostCode

        /// <summary>
        /// Gets or sets the PostCode error provider.
        /// </summary>
        /// <value>The PostCode error provider.</value>
        private ErrorProvider PostCodeErrorProvider { get; set; }

        /// <summary>
        /// Gets or sets the original X location of the textBoxTownName textbox.
        /// </summary>
        /// <value>The X location of the original town name textbox.</value>
        private int? OriginalTownNameTextBoxLocationX { get; set; }

        /// <summary>
        /// Inits the PostCode error provider.
        /// </summary>
        private void InitPostCodeErrorProvider()
        {
            PostCodeErrorProvider = new ErrorProvider();
            PostCodeErrorProvider.SetIconAlignment(this.textBoxPostCode, ErrorIconAlignment.MiddleRight);
            PostCodeErrorProvider.BlinkRate = 1000;
            PostCodeErrorProvider.BlinkStyle = ErrorBlinkStyle.AlwaysBlink;
        }

        /// <summary>
        /// Sets the PostCode error.
        /// </summary>
        /// <param name="error">The error.</param>
        private void SetPostCodeError(string error)
        {
            // A postcode error keeps the postcode box's width and instead moves the town box right
            // by NameErrorProvider's icon width plus 2; the original X is captured on the first
            // call.
            if (!OriginalTownNameTextBoxLocationX.HasValue)
            {
                OriginalTownNameTextBoxLocationX = this.textBoxTownName.Location.X;
            }

            if (string.IsNullOrWhiteSpace(error))
            {
                if (this.textBoxTownName.Location.X != OriginalTownNameTextBoxLocationX.Value)
                {
                    this.textBoxTownName.Location = new System.Drawing.Point(OriginalTownNameTextBoxLocationX.Value, this.textBoxTownName.Location.Y);
                }
            }
            if (!string.IsNullOrWhiteSpace(error))
            {
                if (this.textBoxTownName.Location.X == OriginalTownNameTextBoxLocationX.Value)
                {
                    // Moves only from the original position, so it never moves twice. With a
                    // 16-pixel icon the town box goes from X 39 to 57.
                    this.textBoxTownName.Location = new System.Drawing.Point(this.textBoxTownName.Location.X + NameErrorProvider.Icon.Width + 2, this.textBoxTownName.Location.Y);
                }
            }

            if (!string.IsNullOrWhiteSpace(error))
            {
                PostCodeErrorProvider.SetError(this.textBoxPostCode, error);
            }
            else
            {
                PostCodeErrorProvider.Clear();
            }
            this.pnlErrPostCode.Visible = string.IsNullOrEmpty(error) ? false : true;
        }

        /// <summary>
        /// Checks the PostCode.
        /// </summary>
        /// <param name="adr">The adr.</param>
        /// <returns></returns>
        private bool CheckPostCode(StructuredAddress adr)
        {
            bool valid = true;

            // Only Swiss postcodes are checked, and only when filled: "8000" passes, "800" and
            // "80001" fail, and an empty postcode or one for any other country passes.
            if (adr.CountryCode == "CH" && !string.IsNullOrWhiteSpace(adr.PostCode) &&
                !System.Text.RegularExpressions.Regex.IsMatch(adr.PostCode, @"^\d{4}$"))
            {
                valid = false;
            }

            this.SetPostCodeError(valid ? string.Empty : Strings.SwissPLZHas4Digits);
            return valid;
        }

        #endregion

        #region EditFieldName

        /// <summary>
        /// Gets or sets the name error provider.
        /// </summary>
        /// <value>The name error provider.</value>
        private ErrorProvider NameErrorProvider { get; set; }

        /// <summary>
        /// Gets or sets the original width of the textBoxName textbox.
        /// </summary>
        /// <value>The width of the original adr line textbox.</value>
        private int? OriginalAdrLineTextBoxWidth { get; set; }

        /// <summary>
        /// Inits the name error provider.
        /// </summary>
        private void InitNameErrorProvider()
        {
            this.NameErrorProvider = new ErrorProvider();
            this.NameErrorProvider.SetIconAlignment(this.textBoxName, ErrorIconAlignment.MiddleRight);
            this.NameErrorProvider.BlinkRate = 1000;
            this.NameErrorProvider.BlinkStyle = ErrorBlinkStyle.AlwaysBlink;
        }

        /// <summary>
        /// Sets the name error.
        /// </summary>
        /// <param name="error">The error.</param>
        private void SetNameError(string error)
        {
            // Same capture, shrink and restore steps as the street name box, based on the name
            // box's width.
            if (!OriginalAdrLineTextBoxWidth.HasValue)
            {
                OriginalAdrLineTextBoxWidth = this.textBoxName.Width;
            }

            if (string.IsNullOrWhiteSpace(error))
            {
                if (this.textBoxName.Width != OriginalAdrLineTextBoxWidth.Value)
                {
                    this.textBoxName.Width = OriginalAdrLineTextBoxWidth.Value;
                }
            }
            if (!string.IsNullOrWhiteSpace(error))
            {
                if (this.textBoxName.Width == OriginalAdrLineTextBoxWidth.Value)
                {
                    // With a 16-pixel icon the 185-pixel name box becomes 167, leaving room for
                    // the icon at its right.
                    this.textBoxName.Width = this.textBoxName.Width - NameErrorProvider.Icon.Width - 2;
                }
            }

            if (!string.IsNullOrWhiteSpace(error))
            {
                NameErrorProvider.SetError(this.textBoxName, error);
            }
            else
            {
                NameErrorProvider.Clear();
            }
            this.pnlErrName.Visible = string.IsNullOrEmpty(error) ? false : true;
        }

        /// <summary>
        /// Checks the name.
        /// </summary>
        /// <param name="adr">The adr.</param>
        /// <returns></returns>
        private bool CheckName(StructuredAddress adr)
        {
            // Name is the one mandatory text field; whitespace-only text counts as missing because
            // Address never assigns it.
            bool valid = !string.IsNullOrWhiteSpace(adr.Name);

            this.SetNameError(valid ? string.Empty : Strings.NameIsARequiredField);
            return valid;
        }

        #endregion

        #region EditFieldCountryCode

        /// <summary>
        /// Gets or sets the country code error provider.
        /// </summary>
        /// <value>The country code error provider.</value>
        private ErrorProvider CountryCodeErrorProvider { get; set; }

        /// <summary>
        /// Gets or sets the original width of the country code dropdown box.
        /// </summary>
        /// <value>The width of the original country code dropdown box.</value>
        private int? OriginalCountryCodeDropdownBoxWidth { get; set; }

        /// <summary>
        /// Inits the country code error provider.
        /// </summary>
        private void InitCountryCodeErrorProvider()
        {
            CountryCodeErrorProvider = new ErrorProvider();
            CountryCodeErrorProvider.SetIconAlignment(this.dropDownListCountryCode, ErrorIconAlignment.MiddleRight);
            CountryCodeErrorProvider.BlinkRate = 1000;
            CountryCodeErrorProvider.BlinkStyle = ErrorBlinkStyle.AlwaysBlink;
        }

        /// <summary>
        /// Sets the country code error.
        /// </summary>
        /// <param name="error">The error.</param>
        private void SetCountryCodeError(string error)
        {
            if (!OriginalCountryCodeDropdownBoxWidth.HasValue)
            {
                OriginalCountryCodeDropdownBoxWidth = this.dropDownListCountryCode.Width;
            }

            if (string.IsNullOrWhiteSpace(error))
            {
                if (this.dropDownListCountryCode.Width != OriginalCountryCodeDropdownBoxWidth.Value)
                {
                    this.dropDownListCountryCode.Width = OriginalCountryCodeDropdownBoxWidth.Value;
                }
            }
            if (!string.IsNullOrWhiteSpace(error))
            {
                if (this.dropDownListCountryCode.Width == OriginalCountryCodeDropdownBoxWidth.Value)
                {
                    // The dropdown shrinks by NameErrorProvider's icon width plus 2, in the same
                    // way the postcode error moves the town box.
                    this.dropDownListCountryCode.Width = this.dropDownListCountryCode.Width
                        - NameErrorProvider.Icon.Width - 2;
                }
            }

            if (!string.IsNullOrWhiteSpace(error))
            {
                CountryCodeErrorProvider.SetError(this.dropDownListCountryCode, error);
            }
            else
            {
                CountryCodeErrorProvider.Clear();
            }
            this.pnlErrCountryCode.Visible = string.IsNullOrEmpty(error) ? false : true;
        }

        /// <summary>
        /// Checks the country code.
        /// </summary>
        /// <param name="adr">The adr.</param>
        /// <returns></returns>
        private bool CheckCountryCode(StructuredAddress adr)
        {
            // Passes only for a two-character code such as "CH"; no selection gives an empty
            // CountryCode, which fails, and so does a three-character code.
            bool valid = !string.IsNullOrWhiteSpace(adr.CountryCode) && adr.CountryCode.Length == 2;

            this.SetCountryCodeError(valid ? string.Empty : Strings.CountryCodeIsARequiredField);
            return valid;
        }
        #endregion

        /// <summary>
        /// Resets the error.
        /// </summary>
        private void ResetError()
        {
            // Each setter called with an empty string clears its provider, hides its panel and
            // restores the original width or position, so a disabled control shows no leftover
            // layout shift.
            this.SetNameError(string.Empty);
            this.SetStreetNameError(string.Empty);
            this.SetPostCodeError(string.Empty);
            this.SetCountryCodeError(string.Empty);
        }

        /// <summary>
        /// This method is a workaround to make sure the icon is blinking again, if the control is still the same.
        /// </summary>
        private void SyncErrorProviderBlink()
        {
            // Writing rate 0 and then 1000 makes each provider see a change even when its values
            // are already set.
            var rate = 1000;
            var style = ErrorBlinkStyle.AlwaysBlink;

            this.NameErrorProvider.BlinkRate = 0;
            this.StreetNameErrorProvider.BlinkRate = 0;
            this.PostCodeErrorProvider.BlinkRate = 0;
            this.CountryCodeErrorProvider.BlinkRate = 0;

            this.NameErrorProvider.BlinkRate = rate;
            this.StreetNameErrorProvider.BlinkRate = rate;
            this.PostCodeErrorProvider.BlinkRate = rate;
            this.CountryCodeErrorProvider.BlinkRate = rate;

            this.NameErrorProvider.BlinkStyle = style;
            this.StreetNameErrorProvider.BlinkStyle = style;
            this.PostCodeErrorProvider.BlinkStyle = style;
            this.CountryCodeErrorProvider.BlinkStyle = style;
        }
        #region Windwos Form Designer

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.TextBox textBoxStreetName;
        /// <summary>
        /// Equal minimum and maximum sizes fix this box at 41 pixels, and it is anchored right, so
        /// only the street box grows when the control widens.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxBuildingNr;
        private System.Windows.Forms.TextBox textBoxPostCode;
        private System.Windows.Forms.TextBox textBoxTownName;
        private StringDropDownList dropDownListCountryCode;
        /// <summary>
        /// Each marker panel sits at its field's right edge and stays hidden until that field's
        /// SetXxxError shows it.
        /// </summary>
        private System.Windows.Forms.Panel pnlErrName;
        private System.Windows.Forms.Panel pnlErrStreetName;
        private System.Windows.Forms.Panel pnlErrPostCode;
        private System.Windows.Forms.Panel pnlErrCountryCode;

        /// <summary>
        /// Wired at the end of InitializeComponent. Through CheckAddress, disabling the control
        /// clears all errors and enables the accept button, and enabling it again reruns the field
        /// checks.
        /// </summary>
        private void TBStructuredAddressWithoutLabel_EnabledChanged(object sender, EventArgs e)
        {
            this.CheckAddress();
        }
        
            /// <summary>
            /// Clean up any resources being used.
            /// </summary>
            protected override void Dispose( bool disposing )
            {
                if( disposing )
                {
                    if(components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose( disposing );
            }
		
            #region Component Designer generated code
            /// <summary>
            /// Required method for Designer support - do not modify 
            /// the contents of this method with the code editor.
            /// </summary>
            private void InitializeComponent()
            {
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.textBoxStreetName = new System.Windows.Forms.TextBox();
            this.textBoxBuildingNr = new System.Windows.Forms.TextBox();
            this.textBoxPostCode = new System.Windows.Forms.TextBox();
            this.textBoxTownName = new System.Windows.Forms.TextBox();
            this.dropDownListCountryCode = new StringDropDownList();
            this.pnlErrName = new System.Windows.Forms.Panel();
            this.pnlErrStreetName = new System.Windows.Forms.Panel();
            this.pnlErrPostCode = new System.Windows.Forms.Panel();
            this.pnlErrCountryCode = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxName.Location = new System.Drawing.Point(0, 0);
            this.textBoxName.MaxLength = 70;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(185, 20);
            this.textBoxName.TabIndex = 0;
            // 
            // textBoxStreetName
            // 
            this.textBoxStreetName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxStreetName.Location = new System.Drawing.Point(0, 19);
            this.textBoxStreetName.MaxLength = 70;
            this.textBoxStreetName.Name = "textBoxStreetName";
            this.textBoxStreetName.Size = new System.Drawing.Size(145, 20);
            this.textBoxStreetName.TabIndex = 1;
            // 
            // textBoxBuildingNr
            // 
            this.textBoxBuildingNr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxBuildingNr.Location = new System.Drawing.Point(144, 19);
            this.textBoxBuildingNr.MaximumSize = new System.Drawing.Size(41, 20);
            this.textBoxBuildingNr.MaxLength = 16;
            this.textBoxBuildingNr.MinimumSize = new System.Drawing.Size(41, 20);
            this.textBoxBuildingNr.Name = "textBoxBuildingNr";
            this.textBoxBuildingNr.Size = new System.Drawing.Size(41, 20);
            this.textBoxBuildingNr.TabIndex = 2;
            // 
            // textBoxPostCode
            // 
            this.textBoxPostCode.Location = new System.Drawing.Point(0, 38);
            this.textBoxPostCode.MaxLength = 16;
            this.textBoxPostCode.Name = "textBoxPostCode";
            this.textBoxPostCode.Size = new System.Drawing.Size(40, 20);
            this.textBoxPostCode.TabIndex = 3;
            // 
            // textBoxTownName
            // 
            this.textBoxTownName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxTownName.Location = new System.Drawing.Point(39, 38);
            this.textBoxTownName.MaxLength = 35;
            this.textBoxTownName.Name = "textBoxTownName";
            this.textBoxTownName.Size = new System.Drawing.Size(146, 20);
            this.textBoxTownName.TabIndex = 4;
            // 
            // dropDownListCountryCode
            // 
            this.dropDownListCountryCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dropDownListCountryCode.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.dropDownListCountryCode.Location = new System.Drawing.Point(0, 57);
            this.dropDownListCountryCode.Name = "dropDownListCountryCode";
            this.dropDownListCountryCode.SelectedDisplayText = "";
            this.dropDownListCountryCode.SelectedItemValue = "";
            this.dropDownListCountryCode.Size = new System.Drawing.Size(185, 21);
            this.dropDownListCountryCode.TabIndex = 5;
            // 
            // pnlErrName
            // 
            this.pnlErrName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlErrName.BackColor = System.Drawing.SystemColors.Info;
            this.pnlErrName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlErrName.Location = new System.Drawing.Point(165, 0);
            this.pnlErrName.Name = "pnlErrName";
            this.pnlErrName.Size = new System.Drawing.Size(20, 20);
            this.pnlErrName.TabIndex = 10;
            this.pnlErrName.Visible = false;
            // 
            // pnlErrStreetName
            // 
            this.pnlErrStreetName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlErrStreetName.BackColor = System.Drawing.SystemColors.Info;
            this.pnlErrStreetName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlErrStreetName.Location = new System.Drawing.Point(125, 19);
            this.pnlErrStreetName.Name = "pnlErrStreetName";
            this.pnlErrStreetName.Size = new System.Drawing.Size(20, 20);
            this.pnlErrStreetName.TabIndex = 11;
            this.pnlErrStreetName.Visible = false;
            // 
            // pnlErrPostCode
            // 
            this.pnlErrPostCode.BackColor = System.Drawing.SystemColors.Info;
            this.pnlErrPostCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlErrPostCode.Location = new System.Drawing.Point(38, 38);
            this.pnlErrPostCode.Name = "pnlErrPostCode";
            this.pnlErrPostCode.Size = new System.Drawing.Size(20, 20);
            this.pnlErrPostCode.TabIndex = 13;
            this.pnlErrPostCode.Visible = false;
            // 
            // pnlErrCountryCode
            // 
            this.pnlErrCountryCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlErrCountryCode.BackColor = System.Drawing.SystemColors.Info;
            this.pnlErrCountryCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlErrCountryCode.Location = new System.Drawing.Point(165, 57);
            this.pnlErrCountryCode.Name = "pnlErrCountryCode";
            this.pnlErrCountryCode.Size = new System.Drawing.Size(20, 21);
            this.pnlErrCountryCode.TabIndex = 15;
            this.pnlErrCountryCode.Visible = false;
            // 
            // TBStructuredAddressWithoutLabel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.pnlErrCountryCode);
            this.Controls.Add(this.pnlErrPostCode);
            this.Controls.Add(this.pnlErrStreetName);
            this.Controls.Add(this.pnlErrName);
            this.Controls.Add(this.dropDownListCountryCode);
            this.Controls.Add(this.textBoxTownName);
            this.Controls.Add(this.textBoxPostCode);
            this.Controls.Add(this.textBoxBuildingNr);
            this.Controls.Add(this.textBoxStreetName);
            this.Controls.Add(this.textBoxName);
            this.Name = "TBStructuredAddressWithoutLabel";
            this.Size = new System.Drawing.Size(185, 76);
            this.EnabledChanged += new System.EventHandler(this.TBStructuredAddressWithoutLabel_EnabledChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

            }
            #endregion

        #endregion
    }
}
