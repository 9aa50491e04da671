/*
 * Offers the same three-button choice of registration kind as a user control, mapped to
 * RegistrationTypes. Unlike the cloud variant, ReadOnly does not force any option off. Enable
 * turns single options on or off instead. ReadOnly rewrites the Enabled state of all three buttons
 * at once, which overrides earlier Enable calls. Callers that want to restrict the choices
 * therefore need to call Enable after setting ReadOnly to false.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;

namespace ZalroRix.NovaCloud.NAXGUI.UserControls
{
    /// <summary>
    /// Usercontrol to select the registration type.
    /// </summary>
    public class ServiceRegistrationTypeControl : UserControl
    {
        #region Ctor & Fields

        /// <summary>
        /// Indicates whether the control is in read only mode or allows modification.
        /// </summary>
        private bool _readOnly;

        private IContainer components;
        private GroupBox groupBoxRegistrationOptions;
        private RadioButton radioButtonDeregistration;
        private RadioButton radioButtonRecovery;
        private RadioButton radioButtonInitialRegistration;

        /// <summary>
        /// Ctor.
        /// </summary>
        public ServiceRegistrationTypeControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Public properties
        /// <summary>
        /// Get or sets the selected registration type.
        /// </summary>
        public RegistrationTypes RegistrationType
        {
            get
            {
                // Recovery is checked first and Deregistration second. When nothing is checked,
                // the result falls back to InitialRegistration.
                return radioButtonRecovery.Checked ? RegistrationTypes.Recovery : radioButtonDeregistration.Checked ? RegistrationTypes.Deregistration : RegistrationTypes.InitialRegistration;
            }
            set
            {
                // All three buttons are set in every branch, so exactly one stays checked. Values
                // other than Recovery and Deregistration select InitialRegistration.
                if (value.Equals(RegistrationTypes.Recovery))
                {
                    radioButtonInitialRegistration.Checked = false;
                    radioButtonDeregistration.Checked = false;
                    radioButtonRecovery.Checked = true;
                }
                else if (value.Equals(RegistrationTypes.Deregistration))
                {
                    radioButtonInitialRegistration.Checked = false;
                    radioButtonDeregistration.Checked = true;
                    radioButtonRecovery.Checked = false;
                }
                else
                {
                    radioButtonInitialRegistration.Checked = true;
                    radioButtonDeregistration.Checked = false;
                    radioButtonRecovery.Checked = false;
                }
            }
        }

        /// <summary>
        /// Get or set readonly flag.
        /// </summary>
        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                // Every assignment sets all three buttons to !value, replacing anything Enable set
                // before.
                _readOnly = value;
                radioButtonInitialRegistration.Enabled = !ReadOnly;
                radioButtonDeregistration.Enabled = !ReadOnly;
                radioButtonRecovery.Enabled = !ReadOnly;
            }
        }
        #endregion

        #region Public methodsm

        /// <summary>
        /// Enables or disables the specified registration type.
        /// </summary>
        /// <param name="type">The registration type</param>
        /// <param name="enable">Enables or disables the specified registration type.</param>
        public void Enable(RegistrationTypes type, bool enable)
        {
            // Only the button matching type changes. A value outside the three handled cases
            // leaves every button as it was.
            switch (type)
            {
                case RegistrationTypes.Deregistration:
                    radioButtonDeregistration.Enabled = enable;
                    break;
                case RegistrationTypes.InitialRegistration:
                    radioButtonInitialRegistration.Enabled = enable;
                    break;
                case RegistrationTypes.Recovery:
                    radioButtonRecovery.Enabled = enable;
                    break;
            }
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
        /// The three buttons share one group box, so checking one unchecks the others.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ServiceRegistrationTypeControl));
            groupBoxRegistrationOptions = new GroupBox();
            radioButtonDeregistration = new RadioButton();
            radioButtonRecovery = new RadioButton();
            radioButtonInitialRegistration = new RadioButton();
            groupBoxRegistrationOptions.SuspendLayout();
            SuspendLayout();
            // 
            // groupBoxRegistrationOptions
            // 
            resources.ApplyResources(groupBoxRegistrationOptions, "groupBoxRegistrationOptions");
            groupBoxRegistrationOptions.Controls.Add(radioButtonDeregistration);
            groupBoxRegistrationOptions.Controls.Add(radioButtonRecovery);
            groupBoxRegistrationOptions.Controls.Add(radioButtonInitialRegistration);
            groupBoxRegistrationOptions.Name = "groupBoxRegistrationOptions";
            groupBoxRegistrationOptions.TabStop = false;
            // 
            // radioButtonDeregistration
            // 
            resources.ApplyResources(radioButtonDeregistration, "radioButtonDeregistration");
            radioButtonDeregistration.Name = "radioButtonDeregistration";
            radioButtonDeregistration.TabStop = true;
            radioButtonDeregistration.UseVisualStyleBackColor = true;
            // 
            // radioButtonRecovery
            // 
            resources.ApplyResources(radioButtonRecovery, "radioButtonRecovery");
            radioButtonRecovery.Name = "radioButtonRecovery";
            radioButtonRecovery.TabStop = true;
            radioButtonRecovery.UseVisualStyleBackColor = true;
            // 
            // radioButtonInitialRegistration
            // 
            resources.ApplyResources(radioButtonInitialRegistration, "radioButtonInitialRegistration");
            radioButtonInitialRegistration.Name = "radioButtonInitialRegistration";
            radioButtonInitialRegistration.TabStop = true;
            radioButtonInitialRegistration.UseVisualStyleBackColor = true;
            // 
            // ServiceRegistrationTypeControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(groupBoxRegistrationOptions);
            Name = "ServiceRegistrationTypeControl";
            groupBoxRegistrationOptions.ResumeLayout(false);
            groupBoxRegistrationOptions.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
