/*
 * Creates the dialog's controls. The user name and description labels come first. An activation
 * group holds the checkbox, the secret label and the reset, QR and letter buttons. An options
 * group holds the three action checkboxes. Texts and layout come from the form's resources and are
 * overwritten later by the translation step on load; the Load, CheckedChanged and button Click
 * handlers are wired here.
 */
namespace ZalroRix.PaymentComponents.PCConfig.Forms
{
    partial class Dlg2FactorAuthentification
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            // The container is only disposed on an explicit dispose, not from the finalizer path.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Erstellt von Windows Form-Designer

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Codeinhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg2FactorAuthentification));
            this.labelUserName = new System.Windows.Forms.Label();
            this.labelUserNameValue = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnOk = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.checkBoxEnableGoogleAuthenticator = new System.Windows.Forms.CheckBox();
            this.labelSecretLabel = new System.Windows.Forms.Label();
            this.labelSecretValue = new System.Windows.Forms.Label();
            this.groupBoxActivateAuthenticator = new System.Windows.Forms.GroupBox();
            this.labelShowQRCodeOnLogin = new System.Windows.Forms.Label();
            this.glassButtonPrintQRLetter = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.glassButtonShowQRCode = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.glassButtonReset = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.groupBoxOptions = new System.Windows.Forms.GroupBox();
            this.checkBoxSubmitPayments = new System.Windows.Forms.CheckBox();
            this.checkBoxSignPayment = new System.Windows.Forms.CheckBox();
            this.checkBoxLogin = new System.Windows.Forms.CheckBox();
            this.labelDescription2 = new System.Windows.Forms.Label();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBoxActivateAuthenticator.SuspendLayout();
            this.groupBoxOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            this.customPanel.BackColor = System.Drawing.SystemColors.ControlDark;
            this.customPanel.Controls.Add(this.labelDescription2);
            this.customPanel.Controls.Add(this.groupBoxOptions);
            this.customPanel.Controls.Add(this.groupBoxActivateAuthenticator);
            this.customPanel.Controls.Add(this.pictureBox1);
            this.customPanel.Controls.Add(this.labelDescription);
            this.customPanel.Controls.Add(this.labelUserNameValue);
            this.customPanel.Controls.Add(this.labelUserName);
            this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
            resources.ApplyResources(this.customPanel, "customPanel");
            // 
            // labelUserName
            // 
            resources.ApplyResources(this.labelUserName, "labelUserName");
            this.labelUserName.Name = "labelUserName";
            this.helpProvider.SetShowHelp(this.labelUserName, ((bool)(resources.GetObject("labelUserName.ShowHelp"))));
            // 
            // labelUserNameValue
            // 
            resources.ApplyResources(this.labelUserNameValue, "labelUserNameValue");
            this.labelUserNameValue.Name = "labelUserNameValue";
            this.helpProvider.SetShowHelp(this.labelUserNameValue, ((bool)(resources.GetObject("labelUserNameValue.ShowHelp"))));
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.Name = "labelDescription";
            this.helpProvider.SetShowHelp(this.labelDescription, ((bool)(resources.GetObject("labelDescription.ShowHelp"))));
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.helpProvider.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.helpProvider.SetShowHelp(this.btnOk, ((bool)(resources.GetObject("btnOk.ShowHelp"))));
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.helpProvider.SetShowHelp(this.pictureBox1, ((bool)(resources.GetObject("pictureBox1.ShowHelp"))));
            this.pictureBox1.TabStop = false;
            // 
            // checkBoxEnableGoogleAuthenticator
            // 
            resources.ApplyResources(this.checkBoxEnableGoogleAuthenticator, "checkBoxEnableGoogleAuthenticator");
            this.checkBoxEnableGoogleAuthenticator.Name = "checkBoxEnableGoogleAuthenticator";
            this.helpProvider.SetShowHelp(this.checkBoxEnableGoogleAuthenticator, ((bool)(resources.GetObject("checkBoxEnableGoogleAuthenticator.ShowHelp"))));
            this.checkBoxEnableGoogleAuthenticator.UseVisualStyleBackColor = true;
            this.checkBoxEnableGoogleAuthenticator.CheckedChanged += new System.EventHandler(this.checkBoxEnableGoogleAuthenticator_CheckedChanged);
            // 
            // labelSecretLabel
            // 
            resources.ApplyResources(this.labelSecretLabel, "labelSecretLabel");
            this.labelSecretLabel.Name = "labelSecretLabel";
            this.helpProvider.SetShowHelp(this.labelSecretLabel, ((bool)(resources.GetObject("labelSecretLabel.ShowHelp"))));
            // 
            // labelSecretValue
            // 
            resources.ApplyResources(this.labelSecretValue, "labelSecretValue");
            this.labelSecretValue.Name = "labelSecretValue";
            this.helpProvider.SetShowHelp(this.labelSecretValue, ((bool)(resources.GetObject("labelSecretValue.ShowHelp"))));
            // 
            // groupBoxActivateAuthenticator
            // 
            this.groupBoxActivateAuthenticator.Controls.Add(this.labelShowQRCodeOnLogin);
            this.groupBoxActivateAuthenticator.Controls.Add(this.glassButtonPrintQRLetter);
            this.groupBoxActivateAuthenticator.Controls.Add(this.glassButtonShowQRCode);
            this.groupBoxActivateAuthenticator.Controls.Add(this.glassButtonReset);
            this.groupBoxActivateAuthenticator.Controls.Add(this.labelSecretValue);
            this.groupBoxActivateAuthenticator.Controls.Add(this.labelSecretLabel);
            this.groupBoxActivateAuthenticator.Controls.Add(this.checkBoxEnableGoogleAuthenticator);
            resources.ApplyResources(this.groupBoxActivateAuthenticator, "groupBoxActivateAuthenticator");
            this.groupBoxActivateAuthenticator.Name = "groupBoxActivateAuthenticator";
            this.helpProvider.SetShowHelp(this.groupBoxActivateAuthenticator, ((bool)(resources.GetObject("groupBoxActivateAuthenticator.ShowHelp"))));
            this.groupBoxActivateAuthenticator.TabStop = false;
            // 
            // labelShowQRCodeOnLogin
            // 
            resources.ApplyResources(this.labelShowQRCodeOnLogin, "labelShowQRCodeOnLogin");
            this.labelShowQRCodeOnLogin.Name = "labelShowQRCodeOnLogin";
            // 
            // glassButtonPrintQRLetter
            // 
            resources.ApplyResources(this.glassButtonPrintQRLetter, "glassButtonPrintQRLetter");
            this.glassButtonPrintQRLetter.Name = "glassButtonPrintQRLetter";
            this.helpProvider.SetShowHelp(this.glassButtonPrintQRLetter, ((bool)(resources.GetObject("glassButtonPrintQRLetter.ShowHelp"))));
            this.glassButtonPrintQRLetter.Click += new System.EventHandler(this.glassButtonPrintQRLetter_Click);
            // 
            // glassButtonShowQRCode
            // 
            resources.ApplyResources(this.glassButtonShowQRCode, "glassButtonShowQRCode");
            this.glassButtonShowQRCode.Name = "glassButtonShowQRCode";
            this.helpProvider.SetShowHelp(this.glassButtonShowQRCode, ((bool)(resources.GetObject("glassButtonShowQRCode.ShowHelp"))));
            this.glassButtonShowQRCode.Click += new System.EventHandler(this.glassButtonShowQRCode_Click);
            // 
            // glassButtonReset
            // 
            resources.ApplyResources(this.glassButtonReset, "glassButtonReset");
            this.glassButtonReset.Name = "glassButtonReset";
            this.helpProvider.SetShowHelp(this.glassButtonReset, ((bool)(resources.GetObject("glassButtonReset.ShowHelp"))));
            this.glassButtonReset.Click += new System.EventHandler(this.glassButtonReset_Click);
            // 
            // groupBoxOptions
            // 
            this.groupBoxOptions.Controls.Add(this.checkBoxSubmitPayments);
            this.groupBoxOptions.Controls.Add(this.checkBoxSignPayment);
            this.groupBoxOptions.Controls.Add(this.checkBoxLogin);
            resources.ApplyResources(this.groupBoxOptions, "groupBoxOptions");
            this.groupBoxOptions.Name = "groupBoxOptions";
            this.groupBoxOptions.TabStop = false;
            // 
            // checkBoxSubmitPayments
            // 
            resources.ApplyResources(this.checkBoxSubmitPayments, "checkBoxSubmitPayments");
            this.checkBoxSubmitPayments.Name = "checkBoxSubmitPayments";
            this.helpProvider.SetShowHelp(this.checkBoxSubmitPayments, ((bool)(resources.GetObject("checkBoxSubmitPayments.ShowHelp"))));
            this.checkBoxSubmitPayments.UseVisualStyleBackColor = true;
            // 
            // checkBoxSignPayment
            // 
            resources.ApplyResources(this.checkBoxSignPayment, "checkBoxSignPayment");
            this.checkBoxSignPayment.Name = "checkBoxSignPayment";
            this.helpProvider.SetShowHelp(this.checkBoxSignPayment, ((bool)(resources.GetObject("checkBoxSignPayment.ShowHelp"))));
            this.checkBoxSignPayment.UseVisualStyleBackColor = true;
            // 
            // checkBoxLogin
            // 
            resources.ApplyResources(this.checkBoxLogin, "checkBoxLogin");
            this.checkBoxLogin.Name = "checkBoxLogin";
            this.helpProvider.SetShowHelp(this.checkBoxLogin, ((bool)(resources.GetObject("checkBoxLogin.ShowHelp"))));
            this.checkBoxLogin.UseVisualStyleBackColor = true;
            // 
            // labelDescription2
            // 
            resources.ApplyResources(this.labelDescription2, "labelDescription2");
            this.labelDescription2.Name = "labelDescription2";
            this.helpProvider.SetShowHelp(this.labelDescription2, ((bool)(resources.GetObject("labelDescription2.ShowHelp"))));
            // 
            // Dlg2FactorAuthentification
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.HelpButton = true;
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "Dlg2FactorAuthentification";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.Dlg2FactorAuthentification_Load);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBoxActivateAuthenticator.ResumeLayout(false);
            this.groupBoxActivateAuthenticator.PerformLayout();
            this.groupBoxOptions.ResumeLayout(false);
            this.groupBoxOptions.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelUserName;
        private System.Windows.Forms.Label labelUserNameValue;
        private System.Windows.Forms.Label labelDescription;
        /// <summary>
        /// Carries DialogResult Cancel and is the form's CancelButton, so a click or Escape closes
        /// with Cancel and triggers the unsaved-changes prompt.
        /// </summary>
        private Shared.GUI.Controls.GlassButton btnCancel;
        /// <summary>
        /// Has no DialogResult of its own and is the AcceptButton; closing is done by its Click
        /// handler.
        /// </summary>
        private Shared.GUI.Controls.GlassButton btnOk;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.GroupBox groupBoxActivateAuthenticator;
        /// <summary>
        /// Only ever shows the mask or nothing, never the key.
        /// </summary>
        private System.Windows.Forms.Label labelSecretValue;
        private System.Windows.Forms.Label labelSecretLabel;
        /// <summary>
        /// Its CheckedChanged handler is already wired when Load sets Checked, so loading a user
        /// with a key runs the activation logic.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxEnableGoogleAuthenticator;
        private Shared.GUI.Controls.GlassButton glassButtonReset;
        private Shared.GUI.Controls.GlassButton glassButtonPrintQRLetter;
        private Shared.GUI.Controls.GlassButton glassButtonShowQRCode;
        private System.Windows.Forms.Label labelDescription2;
        private System.Windows.Forms.GroupBox groupBoxOptions;
        private System.Windows.Forms.CheckBox checkBoxSubmitPayments;
        private System.Windows.Forms.CheckBox checkBoxSignPayment;
        private System.Windows.Forms.CheckBox checkBoxLogin;
        private System.Windows.Forms.Label labelShowQRCodeOnLogin;
    }
}
