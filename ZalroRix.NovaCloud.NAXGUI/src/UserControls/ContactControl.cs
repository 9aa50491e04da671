/*
 * Shows one contact record as ten labelled text boxes and converts between those boxes and a
 * ContactInfoDto. The constructor calls InitializeComponent, which creates every label and box and
 * applies the class's resource entries to each, so ContactInfo and ReadOnly work only after
 * construction. ContactInfo keeps no copy of its own: it writes a DTO into the boxes, or builds a
 * new one from them on each read. ReadOnly stores its flag in _readOnly and copies it onto every
 * text box. Dispose releases the designer container before the base control.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;

namespace ZalroRix.NovaCloud.NAXGUI.UserControls
{
    /// <summary>
    /// Code-behind for the ContactControl.
    /// </summary>
    public class ContactControl : UserControl
    {
        #region Fields

       /// <summary>
       /// Indicates whether the control is in read only mode or allows modification.
       /// </summary>
       private bool _readOnly;

        /// <summary>
        /// InitializeComponent never assigns this field, so the null check in Dispose decides
        /// whether anything here is released.
        /// </summary>
        private IContainer components;
        private Label labelCompanyName;
        private Label labelFirstName;
        private Label labelLastName;
        private Label labelStreet;
        private Label labelHouseNumber;
        private Label labelPostalCode;
        private Label labelCity;
        private Label labelCountry;
        private TextBox textBoxCompanyName;
        private TextBox textBoxFirstName;
        private TextBox textBoxLastName;
        private TextBox textBoxStreet;
        private TextBox textBoxHouseNumber;
        private TextBox textBoxPostalCode;
        private TextBox textBoxCity;
        private TextBox textBoxCountry;
        private TextBox textBoxEmail;
        private Label labelEmail;
        private TextBox textBoxPhone;
        private Label labelPhone;

        #endregion

        #region Ctor
        /// <summary>
        /// Ctor
        /// </summary>
        public ContactControl()
        {
            // The box fields stay null until this call returns, so touching ContactInfo or
            // ReadOnly before it would throw a NullReferenceException.
            InitializeComponent();  
        }
        #endregion

        #region Propertes

        /// <summary>
        /// Contact details entered in, or shown by, the text boxes of this control.
        /// </summary>
        public ContactInfoDto ContactInfo
        {
            // Every field is trimmed, and a null Text becomes an empty string, so callers never
            // receive null members.
            get
            {
                // Each read builds a new DTO, so changing the returned object leaves the boxes
                // untouched. For example, City text "  Berlin " becomes "Berlin".
                return new ContactInfoDto
                {
                    CompanyName = textBoxCompanyName.Text != null ? textBoxCompanyName.Text.Trim() : string.Empty,
                    FirstName = textBoxFirstName.Text != null ? textBoxFirstName.Text.Trim() : string.Empty,
                    LastName = textBoxLastName.Text != null ? textBoxLastName.Text.Trim() : string.Empty,
                    Street = textBoxStreet.Text != null ? textBoxStreet.Text.Trim() : string.Empty,
                    HouseNumber = textBoxHouseNumber.Text != null ? textBoxHouseNumber.Text.Trim() : string.Empty,
                    PostalCode = textBoxPostalCode.Text != null ? textBoxPostalCode.Text.Trim() : string.Empty,
                    City = textBoxCity.Text != null ? textBoxCity.Text.Trim() : string.Empty,
                    Country = textBoxCountry.Text != null ? textBoxCountry.Text.Trim() : string.Empty,
                    Email = textBoxEmail.Text != null ? textBoxEmail.Text.Trim() : string.Empty,
                    Phone = textBoxPhone.Text != null ? textBoxPhone.Text.Trim() : string.Empty
                };
            }
            // The value itself must not be null. Null members become empty boxes, and text is
            // shown untrimmed, so reading it back may drop surrounding whitespace.
            set
            {
                // Every box is overwritten, so a DTO with only some members filled clears the
                // other boxes instead of keeping their earlier text.
                textBoxCompanyName.Text = (value.CompanyName != null) ? value.CompanyName : string.Empty;
                textBoxFirstName.Text =  (value.FirstName != null) ? value.FirstName : string.Empty;
                textBoxLastName.Text =  (value.LastName != null) ? value.LastName : string.Empty;               
                textBoxStreet.Text =  (value.Street != null) ? value.Street : string.Empty;               
                textBoxHouseNumber.Text =  (value.HouseNumber != null) ? value.HouseNumber : string.Empty;               
                textBoxPostalCode.Text =  (value.PostalCode != null) ? value.PostalCode : string.Empty;               
                textBoxCity.Text = (value.City != null) ? value.City : string.Empty;               
                textBoxCountry.Text =  (value.Country != null) ? value.Country : string.Empty;
                textBoxEmail.Text = (value.Email != null) ? value.Email : string.Empty;
                textBoxPhone.Text =  (value.Phone != null) ? value.Phone : string.Empty;
            }
        }

        /// <summary>
        /// Get or set readonly flag.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
            // Only a change of value touches the boxes. This relies on them starting editable,
            // which matches the default false of _readOnly.
            set
            {
                if(_readOnly!=value)
                {
                    _readOnly = value;
                    // The property is read after _readOnly has been assigned, so each box gets the
                    // new value. Only the ten text boxes change; the labels are left as they are.
                    textBoxCompanyName.ReadOnly = ReadOnly;
                    textBoxFirstName.ReadOnly = ReadOnly;
                    textBoxLastName.ReadOnly = ReadOnly;
                    textBoxStreet.ReadOnly = ReadOnly;
                    textBoxHouseNumber.ReadOnly = ReadOnly;
                    textBoxPostalCode.ReadOnly = ReadOnly;
                    textBoxCity.ReadOnly = ReadOnly;
                    textBoxCountry.ReadOnly = ReadOnly;
                    textBoxEmail.ReadOnly = ReadOnly;
                    textBoxPhone.ReadOnly = ReadOnly;
                }
            }
        }
        #endregion

        #region Designer

        /// <summary>
        /// The framework calls this with disposing true from Dispose() and false from the
        /// finalizer. In the finalizer case, managed children are skipped and only the base cleanup
        /// runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All twenty child controls are created first, then configured between SuspendLayout and
        /// ResumeLayout, so layout runs once at the end through PerformLayout. The order of the
        /// Controls.Add calls sets the collection indexes, and so the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ContactControl));
            labelCompanyName = new Label();
            labelFirstName = new Label();
            labelLastName = new Label();
            labelStreet = new Label();
            labelHouseNumber = new Label();
            labelPostalCode = new Label();
            labelCity = new Label();
            labelCountry = new Label();
            textBoxCompanyName = new TextBox();
            textBoxFirstName = new TextBox();
            textBoxLastName = new TextBox();
            textBoxStreet = new TextBox();
            textBoxHouseNumber = new TextBox();
            textBoxPostalCode = new TextBox();
            textBoxCity = new TextBox();
            textBoxCountry = new TextBox();
            textBoxEmail = new TextBox();
            labelEmail = new Label();
            textBoxPhone = new TextBox();
            labelPhone = new Label();
            SuspendLayout();
            // 
            // labels
            // 
            resources.ApplyResources(labelCompanyName, "labelCompanyName");
            labelCompanyName.Name = "labelCompanyName";
            resources.ApplyResources(labelFirstName, "labelFirstName");
            labelFirstName.Name = "labelFirstName";
            resources.ApplyResources(labelLastName, "labelLastName");
            labelLastName.Name = "labelLastName";
            resources.ApplyResources(labelStreet, "labelStreet");
            labelStreet.Name = "labelStreet";
            resources.ApplyResources(labelHouseNumber, "labelHouseNumber");
            labelHouseNumber.Name = "labelHouseNumber";
            resources.ApplyResources(labelPostalCode, "labelPostalCode");
            labelPostalCode.Name = "labelPostalCode";
            resources.ApplyResources(labelCity, "labelCity");
            labelCity.Name = "labelCity";
            resources.ApplyResources(labelCountry, "labelCountry");
            labelCountry.Name = "labelCountry";
            // 
            // text boxes
            // 
            resources.ApplyResources(textBoxCompanyName, "textBoxCompanyName");
            textBoxCompanyName.Name = "textBoxCompanyName";
            resources.ApplyResources(textBoxFirstName, "textBoxFirstName");
            textBoxFirstName.Name = "textBoxFirstName";
            resources.ApplyResources(textBoxLastName, "textBoxLastName");
            textBoxLastName.Name = "textBoxLastName";
            resources.ApplyResources(textBoxStreet, "textBoxStreet");
            textBoxStreet.Name = "textBoxStreet";
            resources.ApplyResources(textBoxHouseNumber, "textBoxHouseNumber");
            textBoxHouseNumber.Name = "textBoxHouseNumber";
            resources.ApplyResources(textBoxPostalCode, "textBoxPostalCode");
            textBoxPostalCode.Name = "textBoxPostalCode";
            resources.ApplyResources(textBoxCity, "textBoxCity");
            textBoxCity.Name = "textBoxCity";
            resources.ApplyResources(textBoxCountry, "textBoxCountry");
            textBoxCountry.Name = "textBoxCountry";
            resources.ApplyResources(textBoxEmail, "textBoxEmail");
            textBoxEmail.Name = "textBoxEmail";
            resources.ApplyResources(labelEmail, "labelEmail");
            labelEmail.Name = "labelEmail";
            resources.ApplyResources(textBoxPhone, "textBoxPhone");
            textBoxPhone.Name = "textBoxPhone";
            resources.ApplyResources(labelPhone, "labelPhone");
            labelPhone.Name = "labelPhone";
            // 
            // ContactControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(textBoxPhone);
            Controls.Add(labelPhone);
            Controls.Add(textBoxEmail);
            Controls.Add(labelEmail);
            Controls.Add(textBoxCountry);
            Controls.Add(textBoxCity);
            Controls.Add(textBoxPostalCode);
            Controls.Add(textBoxHouseNumber);
            Controls.Add(textBoxStreet);
            Controls.Add(textBoxLastName);
            Controls.Add(textBoxFirstName);
            Controls.Add(textBoxCompanyName);
            Controls.Add(labelCountry);
            Controls.Add(labelCity);
            Controls.Add(labelPostalCode);
            Controls.Add(labelHouseNumber);
            Controls.Add(labelStreet);
            Controls.Add(labelLastName);
            Controls.Add(labelFirstName);
            Controls.Add(labelCompanyName);
            DoubleBuffered = true;
            Name = "ContactControl";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
