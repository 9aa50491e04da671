/*
 * Lets the user choose between an address service and a payment service with two radio buttons.
 * The address option is gated by UserContext.Instance.CanHaveAddressService, which is read afresh
 * on every access. The constructor and the ReadOnly setter disable the address button whenever
 * that permission is false. ServiceType throws for any state or value it cannot map rather than
 * falling back to a default.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Classes;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalroRix.NovaCloud.NAXGUI.UserControls
{
    public class ServiceRegistrationServiceTypeControl : UserControl
    {
        #region Fields

        private Boolean _readOnly = false;

        private IContainer components;
        private GroupBox groupBoxRegistrationOptions;
        private RadioButton radioButtonAddressService;
        private RadioButton radioButtonPaymentService;

        #endregion

        #region Constructor

        public ServiceRegistrationServiceTypeControl()
        {
            InitializeComponent();

            // Runs after InitializeComponent, which creates the button being disabled.
            if (this.CanHaveAddressService == false)
            {
                DisableAddressService();
            }
        }

        #endregion

        #region Public Properties

        public ServiceType ServiceType
        {
            get
            {
                if (radioButtonAddressService.Checked)
                {
                    // The permission is checked again on every read. A checked address button
                    // throws if the permission has become false in the meantime.
                    if (!this.CanHaveAddressService)
                    {
                        throw new InvalidOperationException("AddressService is not supported");
                    }

                    return ServiceType.AddressService;
                }
                else if (radioButtonPaymentService.Checked)
                {
                    return ServiceType.PaymentService;
                }
                else if (GuiUtilities.IsInDesignerMode)
                {
                    return ServiceType.NotSet;
                }
                else
                {
                    throw new Exception("Invalid ServiceType");
                }
            }
            set
            {
                if (value == ServiceType.AddressService)
                {
                    if (!this.CanHaveAddressService)
                    {
                        throw new InvalidOperationException("AddressService is not supported");
                    }

                    radioButtonAddressService.Checked = true;
                    radioButtonPaymentService.Checked = false;
                }
                else if (value == ServiceType.PaymentService)
                {
                    radioButtonAddressService.Checked = false;
                    radioButtonPaymentService.Checked = true;
                }
                else
                {
                    // Rejects any value other than the two services, NotSet included.
                    throw new Exception("Invalid ServiceType");
                }
            }
        }

        public Boolean ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                // Enables or disables both buttons together. The permission check below must run
                // afterward to undo the re-enable of the address button when it is not permitted.
                radioButtonAddressService.Enabled = !this.ReadOnly;
                radioButtonPaymentService.Enabled = !this.ReadOnly;

                if (this.CanHaveAddressService == false)
                {
                    DisableAddressService();
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Unchecks the button as well as disabling it. If the payment button is not checked
        /// either, reading ServiceType then throws outside the designer.
        /// </summary>
        public void DisableAddressService()
        {
            radioButtonAddressService.Checked = false;
            radioButtonAddressService.Enabled = false;
        }

        #endregion

        #region Private Properties

        private Boolean CanHaveAddressService
        {
            get { return UserContext.Instance.CanHaveAddressService; }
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

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ServiceRegistrationServiceTypeControl));
            groupBoxRegistrationOptions = new GroupBox();
            radioButtonAddressService = new RadioButton();
            radioButtonPaymentService = new RadioButton();
            groupBoxRegistrationOptions.SuspendLayout();
            SuspendLayout();
            // 
            // groupBoxRegistrationOptions
            // 
            resources.ApplyResources(groupBoxRegistrationOptions, "groupBoxRegistrationOptions");
            groupBoxRegistrationOptions.Controls.Add(radioButtonAddressService);
            groupBoxRegistrationOptions.Controls.Add(radioButtonPaymentService);
            groupBoxRegistrationOptions.Name = "groupBoxRegistrationOptions";
            groupBoxRegistrationOptions.TabStop = false;
            // 
            // radioButtonAddressService
            // 
            resources.ApplyResources(radioButtonAddressService, "radioButtonAddressService");
            radioButtonAddressService.Name = "radioButtonAddressService";
            radioButtonAddressService.TabStop = true;
            radioButtonAddressService.UseVisualStyleBackColor = true;
            // 
            // radioButtonPaymentService
            // 
            resources.ApplyResources(radioButtonPaymentService, "radioButtonPaymentService");
            radioButtonPaymentService.Name = "radioButtonPaymentService";
            radioButtonPaymentService.TabStop = true;
            radioButtonPaymentService.UseVisualStyleBackColor = true;
            // 
            // ServiceRegistrationServiceTypeControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(groupBoxRegistrationOptions);
            Name = "ServiceRegistrationServiceTypeControl";
            groupBoxRegistrationOptions.ResumeLayout(false);
            groupBoxRegistrationOptions.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

    }
}
