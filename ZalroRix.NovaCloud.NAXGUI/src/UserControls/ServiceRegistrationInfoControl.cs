/*
 * Edits a ServiceRegistrationInfoDto through a mandator combo box and text boxes for the mandator
 * name, the user name and a repeated password. Assigning the DTO fills the controls and decrypts
 * the stored passwords. Reading it writes the current control values back into the same instance
 * and encrypts the passwords again. Picking a mandator can prefill fields from lookup dictionaries
 * held in the DTO. CryptoService must be assigned before either direction handles a non-empty
 * password, because it is called without a null check.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZalroRix.NovaCloud.NAXGUI.UserControls
{
    public class ServiceRegistrationInfoControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Holds the single DTO instance handed in by the setter. The getter changes this instance
        /// and returns it rather than building a new one.
        /// </summary>
        private ServiceRegistrationInfoDto _serviceRegistrationInfo;

        private IContainer components;
        private ComboBox comboBoxPayMakerMandator;
        private Label labelPayMakerMandator;
        private Label labelNovaMandatorName;
        private TextBox textBoxNovaMandatorName;
        private Label labelNovaUserName;
        private TextBox textBoxNovaUserName;
        private Label labelPassword;
        private Label labelPasswordRepeat;
        private TextBox textBoxPassword;
        private TextBox textBoxPasswordRepeat;

        #endregion

        #region Constructor

        public ServiceRegistrationInfoControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Internal Properties

        internal ICryptoService CryptoService { get; set; }

        #endregion

        #region Public Properties

        public ServiceRegistrationInfoDto ServiceRegistrationInfo
        {
            get 
            {
                // With no DTO assigned, the getter returns null and reads nothing from the
                // controls.
                if (_serviceRegistrationInfo != null)
                {
                    // Empty or missing values become string.Empty rather than null. A selected
                    // item that is not a string counts as empty.
                    _serviceRegistrationInfo.SelectedPayMakerMandator = !string.IsNullOrEmpty(comboBoxPayMakerMandator.SelectedItem as string) ? comboBoxPayMakerMandator.SelectedItem as string : string.Empty;
                    _serviceRegistrationInfo.NovaMandatorName = !string.IsNullOrEmpty(textBoxNovaMandatorName.Text) ? textBoxNovaMandatorName.Text : string.Empty;
                    _serviceRegistrationInfo.NovaUserName = !string.IsNullOrEmpty(textBoxNovaUserName.Text) ? textBoxNovaUserName.Text : string.Empty;
                    // The DTO stores only ciphertext. An empty box gives string.Empty rather than
                    // an encrypted empty string.
                    _serviceRegistrationInfo.Password = !string.IsNullOrEmpty(textBoxPassword.Text) ? CryptoService.Encrypt(textBoxPassword.Text) : string.Empty;
                    _serviceRegistrationInfo.RepeatPassword = !string.IsNullOrEmpty(textBoxPasswordRepeat.Text) ? CryptoService.Encrypt(textBoxPasswordRepeat.Text) : string.Empty;
                }

                return _serviceRegistrationInfo;
            }
            set
            {
                _serviceRegistrationInfo = value;
                // Assigning null only clears the field, and the controls keep whatever they showed
                // before.
                if (_serviceRegistrationInfo != null)
                {
                    // The list is rebuilt from scratch and this setter selects nothing.
                    // SelectedPayMakerMandator is therefore filled only when an entry is picked or
                    // when the getter reads the combo box.
                    comboBoxPayMakerMandator.Items.Clear();
                    if (_serviceRegistrationInfo.PayMakerMandators.Any())
                    {
                        comboBoxPayMakerMandator.Items.AddRange(_serviceRegistrationInfo.PayMakerMandators.ToArray());
                    }
                    textBoxNovaMandatorName.Text = !string.IsNullOrEmpty(_serviceRegistrationInfo.NovaMandatorName) ? _serviceRegistrationInfo.NovaMandatorName : string.Empty;
                    textBoxNovaUserName.Text = !string.IsNullOrEmpty(_serviceRegistrationInfo.NovaUserName) ? _serviceRegistrationInfo.NovaUserName : string.Empty;
                    textBoxPassword.Text = !string.IsNullOrEmpty(_serviceRegistrationInfo.Password) ? CryptoService.Decrypt(_serviceRegistrationInfo.Password) : string.Empty;
                    textBoxPasswordRepeat.Text = !string.IsNullOrEmpty(_serviceRegistrationInfo.RepeatPassword) ? CryptoService.Decrypt(_serviceRegistrationInfo.RepeatPassword) : string.Empty;
                    // If the DTO holds any registrations keyed by mandator name, the mandator name
                    // box becomes read-only, because the handler fills that box from those
                    // registrations. The user name box follows its own flag instead.
                    Boolean isReadOnly = _serviceRegistrationInfo.ServiceRegistrationByPayMakerMandatorName.Any();

                    textBoxNovaMandatorName.ReadOnly = isReadOnly;
                    textBoxNovaUserName.ReadOnly = _serviceRegistrationInfo.NovaUserNameIsReadOnly;
                }
            }
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Wired to SelectedIndexChanged in InitializeComponent. It stores the new choice in the
        /// DTO and then prefills from at most one of two lookups. The user name map wins whenever
        /// it has any entries, and the registration map is consulted only when that map is null or
        /// empty.
        /// </summary>
        private void PayMakerMandantorChanged(object sender, EventArgs e)
        {
            String selectedPayMakerMandator = comboBoxPayMakerMandator.SelectedItem as string;
            if (_serviceRegistrationInfo != null)
            {
                _serviceRegistrationInfo.SelectedPayMakerMandator = selectedPayMakerMandator;
            }

            if (!String.IsNullOrEmpty(selectedPayMakerMandator) && _serviceRegistrationInfo != null)
            {
                if (_serviceRegistrationInfo.NovaUserNameByPayMakerMandatorName != null && _serviceRegistrationInfo.NovaUserNameByPayMakerMandatorName.Any())
                {
                    if (_serviceRegistrationInfo.NovaUserNameByPayMakerMandatorName.ContainsKey(selectedPayMakerMandator))
                    {
                        String novaUserName = _serviceRegistrationInfo.NovaUserNameByPayMakerMandatorName[selectedPayMakerMandator];
                        // Overwrites the box only with a non-empty mapped name that differs from
                        // its text. For example, with the map {"A": "x"}, picking "A" sets the box
                        // to "x" and leaves the passwords alone.
                        if (!string.IsNullOrEmpty(novaUserName) && (string.IsNullOrEmpty(textBoxNovaUserName.Text) || novaUserName != textBoxNovaUserName.Text))
                        {
                            textBoxNovaUserName.Text = novaUserName;
                        }
                    }
                }
                else if (_serviceRegistrationInfo.ServiceRegistrationByPayMakerMandatorName != null && _serviceRegistrationInfo.ServiceRegistrationByPayMakerMandatorName.Any())
                {
                    if (_serviceRegistrationInfo.ServiceRegistrationByPayMakerMandatorName.ContainsKey(selectedPayMakerMandator))
                    {
                        var serviceRegistration = _serviceRegistrationInfo.ServiceRegistrationByPayMakerMandatorName[selectedPayMakerMandator];
                        if (serviceRegistration != null)
                        {
                            // A matching registration replaces the user name, the mandator name
                            // and both password boxes. Both boxes receive the same decrypted
                            // password, so they agree.
                            textBoxNovaUserName.Text = serviceRegistration.NovaUserEmail;
                            textBoxNovaMandatorName.Text = serviceRegistration.MandatorDescription;
                            textBoxPassword.Text = CryptoService.Decrypt(serviceRegistration.EncryptedPassword);
                            textBoxPasswordRepeat.Text = CryptoService.Decrypt(serviceRegistration.EncryptedPassword);
                        }
                    }
                }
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
        /// Only the combo box has an event handler wired. Both password boxes mask their input with
        /// the system password character.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ServiceRegistrationInfoControl));
            comboBoxPayMakerMandator = new ComboBox();
            labelPayMakerMandator = new Label();
            labelNovaMandatorName = new Label();
            textBoxNovaMandatorName = new TextBox();
            labelNovaUserName = new Label();
            textBoxNovaUserName = new TextBox();
            labelPassword = new Label();
            labelPasswordRepeat = new Label();
            textBoxPassword = new TextBox();
            textBoxPasswordRepeat = new TextBox();
            SuspendLayout();
            // 
            // comboBoxPayMakerMandator
            // 
            resources.ApplyResources(comboBoxPayMakerMandator, "comboBoxPayMakerMandator");
            comboBoxPayMakerMandator.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxPayMakerMandator.FormattingEnabled = true;
            comboBoxPayMakerMandator.Name = "comboBoxPayMakerMandator";
            comboBoxPayMakerMandator.SelectedIndexChanged += new EventHandler(PayMakerMandantorChanged);
            // 
            // labelPayMakerMandator
            // 
            resources.ApplyResources(labelPayMakerMandator, "labelPayMakerMandator");
            labelPayMakerMandator.Name = "labelPayMakerMandator";
            // 
            // labelNovaMandatorName
            // 
            resources.ApplyResources(labelNovaMandatorName, "labelNovaMandatorName");
            labelNovaMandatorName.Name = "labelNovaMandatorName";
            // 
            // textBoxNovaMandatorName
            // 
            resources.ApplyResources(textBoxNovaMandatorName, "textBoxNovaMandatorName");
            textBoxNovaMandatorName.BackColor = Color.White;
            textBoxNovaMandatorName.Name = "textBoxNovaMandatorName";
            textBoxNovaMandatorName.TabStop = false;
            // 
            // labelNovaUserName
            // 
            resources.ApplyResources(labelNovaUserName, "labelNovaUserName");
            labelNovaUserName.Name = "labelNovaUserName";
            // 
            // textBoxNovaUserName
            // 
            resources.ApplyResources(textBoxNovaUserName, "textBoxNovaUserName");
            textBoxNovaUserName.Name = "textBoxNovaUserName";
            // 
            // labelPassword
            // 
            resources.ApplyResources(labelPassword, "labelPassword");
            labelPassword.Name = "labelPassword";
            // 
            // labelPasswordRepeat
            // 
            resources.ApplyResources(labelPasswordRepeat, "labelPasswordRepeat");
            labelPasswordRepeat.Name = "labelPasswordRepeat";
            // 
            // textBoxPassword
            // 
            resources.ApplyResources(textBoxPassword, "textBoxPassword");
            textBoxPassword.Name = "textBoxPassword";
            textBoxPassword.UseSystemPasswordChar = true;
            // 
            // textBoxPasswordRepeat
            // 
            resources.ApplyResources(textBoxPasswordRepeat, "textBoxPasswordRepeat");
            textBoxPasswordRepeat.Name = "textBoxPasswordRepeat";
            textBoxPasswordRepeat.UseSystemPasswordChar = true;
            // 
            // ServiceRegistrationInfoControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(textBoxPasswordRepeat);
            Controls.Add(textBoxPassword);
            Controls.Add(labelPasswordRepeat);
            Controls.Add(labelPassword);
            Controls.Add(textBoxNovaUserName);
            Controls.Add(labelNovaUserName);
            Controls.Add(textBoxNovaMandatorName);
            Controls.Add(labelNovaMandatorName);
            Controls.Add(labelPayMakerMandator);
            Controls.Add(comboBoxPayMakerMandator);
            DoubleBuffered = true;
            Name = "ServiceRegistrationInfoControl";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

    }
}
