/*
 * Lets the user pick one of three registration kinds with radio buttons inside a group box and
 * maps the choice to CloudRegistrationTypes. Reading checks Recovery first, then Deregistration,
 * and otherwise falls back to InitialRegistration. Writing checks exactly one button. ReadOnly
 * disables all three buttons. Setting it back to false re-enables them except Deregistration,
 * which stays disabled.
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
    public class RegistrationTypeControl :  UserControl
    {
        #region Ctor & Fields

        /// <summary>
        /// Indicates whether the control is in read only mode or allows modification.
        /// </summary>
        private bool _readOnly;

        private IContainer components;
        private GroupBox groupBoxRegistrationOptions;
        private RadioButton radioButtonRecovery;
        private RadioButton radioButtonInitialRegistration;
        private RadioButton radioButtonDeregistration;

        /// <summary>
        /// Ctor.
        /// </summary>
        public RegistrationTypeControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Public properties
        /// <summary>
        /// Get or sets the selected registration type.
        /// </summary>
        public CloudRegistrationTypes RegistrationType
        {
            get
            {
                // The checks run in a fixed order. If no button is checked, the result is
                // InitialRegistration.
                return radioButtonRecovery.Checked ? CloudRegistrationTypes.Recovery : radioButtonDeregistration.Checked ? CloudRegistrationTypes.Deregistration : CloudRegistrationTypes.InitialRegistration;
            }
            set
            {
                // Each branch sets all three buttons, so exactly one ends up checked. Any value
                // that is neither Recovery nor Deregistration checks InitialRegistration.
                if (value.Equals(CloudRegistrationTypes.Recovery))
                {
                    radioButtonInitialRegistration.Checked = false;
                    radioButtonDeregistration.Checked = false;
                    radioButtonRecovery.Checked = true;
                }
                else if (value.Equals(CloudRegistrationTypes.Deregistration))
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
                // There is no change check, so every assignment rewrites all three Enabled states.
                _readOnly = value;
                radioButtonInitialRegistration.Enabled = !ReadOnly;
                radioButtonDeregistration.Enabled = !ReadOnly;
                // Because Deregistration is disabled again right after this, only
                // InitialRegistration and Recovery can be picked in editable mode.
                // RegistrationType can still check Deregistration from code.
                radioButtonRecovery.Enabled = !ReadOnly;
                // deregistration is currently not supported
                if (!ReadOnly)
                    radioButtonDeregistration.Enabled = false;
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
        /// All three buttons are children of the same group box, which makes them one mutually
        /// exclusive set.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RegistrationTypeControl));
            groupBoxRegistrationOptions = new GroupBox();
            radioButtonDeregistration = new RadioButton();
            radioButtonRecovery = new RadioButton();
            radioButtonInitialRegistration = new RadioButton();
            groupBoxRegistrationOptions.SuspendLayout();
            SuspendLayout();
            // 
            // groupBoxRegistrationOptions
            // 
            groupBoxRegistrationOptions.Controls.Add(radioButtonDeregistration);
            groupBoxRegistrationOptions.Controls.Add(radioButtonRecovery);
            groupBoxRegistrationOptions.Controls.Add(radioButtonInitialRegistration);
            resources.ApplyResources(groupBoxRegistrationOptions, "groupBoxRegistrationOptions");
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
            // RegistrationTypeControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(groupBoxRegistrationOptions);
            DoubleBuffered = true;
            Name = "RegistrationTypeControl";
            groupBoxRegistrationOptions.ResumeLayout(false);
            groupBoxRegistrationOptions.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
