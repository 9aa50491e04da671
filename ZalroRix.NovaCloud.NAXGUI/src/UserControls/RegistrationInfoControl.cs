/*
 * Collects registration details in text boxes and maps them to and from a RegistrationInfoDto: an
 * id, a license key, a registration code, a password entered twice and an installation name.
 * Passwords pass through CryptoService. They are encrypted when RegistrationInfo is read and
 * decrypted when it is written, so the service must be assigned before either accessor meets a
 * non-empty password. The id and license boxes start read only. A double-click toggles them, but
 * only while the control's own ReadOnly flag is false.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;

namespace ZalroRix.NovaCloud.NAXGUI.UserControls
{
    public class RegistrationInfoControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Readonly flag
        /// </summary>
        private bool _readOnly;  

        private IContainer components;
        private TextBox textBoxPasswordRepeat;
        private TextBox textBoxPassword;
        private TextBox textBoxRegistrationCode;
        private TextBox textBoxLicense;
        private TextBox textBoxPayMakerId;
        private Label labelPasswordRepeat;
        private Label labelPassword;
        private Label labelRegistrationCode;
        private Label labelLicenseKey;
        private Label labelPayMakerId;
        private TextBox textBoxInstallationName;
        private Label labelInstallationName;
        #endregion

        #region CTOR
        public RegistrationInfoControl()
        {
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Both RegistrationInfo accessors call this without a null check, so it must be set first
        /// whenever a password field is non-empty.
        /// </summary>
        internal ICryptoService CryptoService { get; set; }

        #region Properties
        /// <summary>
        /// Registration info data Transfer Object
        /// </summary>
        public RegistrationInfoDto RegistrationInfo
        {
            get
            {
                Guid id;
                // A new DTO is built on every read, so each read encrypts the password boxes
                // again.
                return new RegistrationInfoDto
                {
                    Id = Guid.TryParse(textBoxPayMakerId.Text, out id) ? id : Guid.Empty,
                    LicenseKey = !string.IsNullOrEmpty(textBoxLicense.Text) ? textBoxLicense.Text.Trim() : string.Empty,
                    RegistrationCode = !string.IsNullOrEmpty(textBoxRegistrationCode.Text) ? textBoxRegistrationCode.Text.Trim() : string.Empty,
                    Password = !string.IsNullOrEmpty(textBoxPassword.Text) ? CryptoService.Encrypt(textBoxPassword.Text) : string.Empty,
                    RepeatPassword = !string.IsNullOrEmpty(textBoxPasswordRepeat.Text) ? CryptoService.Encrypt(textBoxPasswordRepeat.Text) : string.Empty,
                    InstallationName = !string.IsNullOrEmpty(textBoxInstallationName.Text) ? textBoxInstallationName.Text : string.Empty
                };
            }
            set
            {
                // The setter reads members of value directly, so value must not be null.
                // Guid.Empty is shown as a blank box, which the getter turns back into Guid.Empty
                // on the next read.
                textBoxPayMakerId.Text = (value.Id != Guid.Empty) ? value.Id.ToString() : string.Empty;
                textBoxLicense.Text =  (!string.IsNullOrEmpty(value.LicenseKey)) ? value.LicenseKey : string.Empty;  
                textBoxRegistrationCode.Text = (!string.IsNullOrEmpty(value.RegistrationCode)) ? value.RegistrationCode : string.Empty;  
                // Stored passwords are decrypted for display. The boxes mask them through
                // UseSystemPasswordChar.
                textBoxPassword.Text = (!string.IsNullOrEmpty(value.Password)) ? CryptoService.Decrypt(value.Password) : string.Empty;  
                textBoxPasswordRepeat.Text = (!string.IsNullOrEmpty(value.RepeatPassword)) ? CryptoService.Decrypt(value.RepeatPassword) : string.Empty; 
                textBoxInstallationName.Text = (!string.IsNullOrEmpty(value.InstallationName)) ? value.InstallationName : string.Empty;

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
            set
            {
                // Nothing happens when the value is unchanged, so repeated assignments do not
                // reset the boxes' read-only states.
                if(ReadOnly!=value)
                {
                    _readOnly = value;
                    textBoxRegistrationCode.ReadOnly = ReadOnly;
                    textBoxPassword.ReadOnly = ReadOnly;
                    textBoxPasswordRepeat.ReadOnly = ReadOnly;
                    textBoxInstallationName.ReadOnly = ReadOnly;
                    // In both branches the id and license boxes end up read only. When ReadOnly is
                    // false, !ReadOnly is true. After any change, only a double-click can unlock
                    // them.
                    if (!ReadOnly)
                    {
                        textBoxPayMakerId.ReadOnly = !ReadOnly;
                        textBoxLicense.ReadOnly = !ReadOnly;
                    }
                    else
                    {
                        textBoxPayMakerId.ReadOnly = ReadOnly;
                        textBoxLicense.ReadOnly = ReadOnly;
                    }
                }
            }
        }


        #endregion

        #region Event implementation
        /// <summary>
        ///  Event implementation on text changed -> read only
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBoxPayMakerIdTextChanged(object sender, EventArgs e)
        {
            textBoxPayMakerId.ReadOnly = true;
        }

        /// <summary>
        ///  Event implementation on text changed -> read only
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBoxLicenseTextChanged(object sender, EventArgs e)
        {
            textBoxLicense.ReadOnly = true;
        }

        /// <summary>
        /// Event implementation on double click -> not read only
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBoxLicenseToggleReadOnly(object sender, EventArgs e)
        {
            // While the whole control is read only, a double-click does nothing. Otherwise each
            // double-click flips the license box between editable and locked.
            if (!ReadOnly)
                this.textBoxLicense.ReadOnly = !this.textBoxLicense.ReadOnly;
        }

        /// <summary>
        /// Event implementation on double click -> not read only
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBoxPayMakerIdToggleReadOnly(object sender, EventArgs e)
        {
            // Works like the license toggle: each double-click flips the id box, but only while
            // the control is editable.
            if (!ReadOnly)
                textBoxPayMakerId.ReadOnly = !textBoxPayMakerId.ReadOnly;
        } 
        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the license and id boxes start read only and get DoubleClick handlers. The two
        /// password boxes hide their input.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RegistrationInfoControl));
            textBoxPasswordRepeat = new TextBox();
            textBoxPassword = new TextBox();
            textBoxRegistrationCode = new TextBox();
            textBoxLicense = new TextBox();
            textBoxPayMakerId = new TextBox();
            labelPasswordRepeat = new Label();
            labelPassword = new Label();
            labelRegistrationCode = new Label();
            labelLicenseKey = new Label();
            labelPayMakerId = new Label();
            textBoxInstallationName = new TextBox();
            labelInstallationName = new Label();
            SuspendLayout();
            // 
            // textBoxPasswordRepeat
            // 
            resources.ApplyResources(textBoxPasswordRepeat, "textBoxPasswordRepeat");
            textBoxPasswordRepeat.Name = "textBoxPasswordRepeat";
            textBoxPasswordRepeat.UseSystemPasswordChar = true;
            // 
            // textBoxPassword
            // 
            resources.ApplyResources(textBoxPassword, "textBoxPassword");
            textBoxPassword.Name = "textBoxPassword";
            textBoxPassword.UseSystemPasswordChar = true;
            // 
            // textBoxRegistrationCode
            // 
            resources.ApplyResources(textBoxRegistrationCode, "textBoxRegistrationCode");
            textBoxRegistrationCode.Name = "textBoxRegistrationCode";
            // 
            // textBoxLicense
            // 
            resources.ApplyResources(textBoxLicense, "textBoxLicense");
            textBoxLicense.Name = "textBoxLicense";
            textBoxLicense.ReadOnly = true;
            textBoxLicense.DoubleClick += new EventHandler(TextBoxLicenseToggleReadOnly);
            // 
            // textBoxPayMakerId
            // 
            resources.ApplyResources(textBoxPayMakerId, "textBoxPayMakerId");
            textBoxPayMakerId.Name = "textBoxPayMakerId";
            textBoxPayMakerId.ReadOnly = true;
            textBoxPayMakerId.DoubleClick += new EventHandler(TextBoxPayMakerIdToggleReadOnly);
            // 
            // labels
            // 
            resources.ApplyResources(labelPasswordRepeat, "labelPasswordRepeat");
            labelPasswordRepeat.Name = "labelPasswordRepeat";
            resources.ApplyResources(labelPassword, "labelPassword");
            labelPassword.Name = "labelPassword";
            resources.ApplyResources(labelRegistrationCode, "labelRegistrationCode");
            labelRegistrationCode.Name = "labelRegistrationCode";
            resources.ApplyResources(labelLicenseKey, "labelLicenseKey");
            labelLicenseKey.Name = "labelLicenseKey";
            resources.ApplyResources(labelPayMakerId, "labelPayMakerId");
            labelPayMakerId.Name = "labelPayMakerId";
            // 
            // textBoxInstallationName
            // 
            resources.ApplyResources(textBoxInstallationName, "textBoxInstallationName");
            textBoxInstallationName.Name = "textBoxInstallationName";
            // 
            // labelInstallationName
            // 
            resources.ApplyResources(labelInstallationName, "labelInstallationName");
            labelInstallationName.Name = "labelInstallationName";
            // 
            // RegistrationInfoControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(textBoxInstallationName);
            Controls.Add(labelInstallationName);
            Controls.Add(textBoxPasswordRepeat);
            Controls.Add(textBoxPassword);
            Controls.Add(textBoxRegistrationCode);
            Controls.Add(textBoxLicense);
            Controls.Add(textBoxPayMakerId);
            Controls.Add(labelPasswordRepeat);
            Controls.Add(labelPassword);
            Controls.Add(labelRegistrationCode);
            Controls.Add(labelLicenseKey);
            Controls.Add(labelPayMakerId);
            Name = "RegistrationInfoControl";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
