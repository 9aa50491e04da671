/*
 * Edits one user's two-factor settings in a modal dialog: whether an authenticator secret is
 * active, and which actions (portal login, signing and submitting payments) require a one-time
 * code. The working key lives in Secret. It is seeded from the user at construction and load,
 * replaced on reset or activation, and only copied onto a user object by UpdateUser. Load
 * translates the texts, mirrors the stored option flags into checkboxes and enables the dependent
 * controls. OK, or a confirmed save on cancel, runs SaveChanges, which re-verifies the logged-in
 * user, applies the form state, saves, and may start follow-up steps for a newly activated key.
 * Unsaved changes are found by applying the form state to a freshly loaded copy of the user.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.QRCoder;
using SELLAZA.CoreLib;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroRix.PaymentComponents.PCConfig.Forms
{
    public partial class Dlg2FactorAuthentification : DlgParent
    {
        #region Private fields

        /// <summary>
        /// Shown in the secret label whenever a key exists, so the key itself is never displayed in
        /// this dialog.
        /// </summary>
        private const string DUMMY = @"****************";

        #endregion // Private fields

        #region Constructor

        /// <summary>
        /// The passed user is edited in place; Secret starts as its stored key, which may be empty.
        /// </summary>
        public Dlg2FactorAuthentification( User user )
        {
            CommonInitialize();

            // Every close whose DialogResult is Cancel (Cancel button, Escape, close box) passes
            // through this handler and its unsaved-changes prompt.
            this.FormClosing += new FormClosingEventHandler( Dlg2FactorAuthentification_FormClosing );

            User = user;
            Secret = User.OTPWSecret;
        }

        #endregion // Constructor

        #region Private members

        /// <summary>
        /// The instance SaveChanges writes the checkbox state into and saves; HasUnsavedChanges
        /// compares a reloaded copy against it.
        /// </summary>
        private User User { get; set; }

        /// <summary>
        /// Pending key. It differs from User.OTPWSecret after a reset or a first activation, until
        /// UpdateUser copies it over on save.
        /// </summary>
        private string Secret { get; set; }

        /// <summary>
        /// Cancelling the event when the FAQ was shown keeps the base help handling from running as
        /// well.
        /// </summary>
        protected override void OnHelpButtonClicked( object sender, System.ComponentModel.CancelEventArgs e )
        {
            if( OnlineFAQManager.ShowFAQ( this, @"http://help.example/authenticator" ) && e != null )
            {
                e.Cancel = true;
            }
        }

        #endregion // Private members

        #region Event Handlers
        
        /// <summary>
        /// A new key is only generated after the logged-in user passes the authenticator check. It
        /// stays pending in Secret until saved, so cancelling the dialog discards it.
        /// </summary>
        private void glassButtonReset_Click( object sender, EventArgs e )
        {
            if( ZalroRix.Shared.GUI.Forms.DlgLoginAuthenticator.ShowDialogIfRequired( this, UserContext.Instance.UserId, OnetimePasswordOptions.None ) )
            {
                Secret = OneTimePasswordAuthenticator.NewSecret;
                labelSecretValue.Text = DUMMY;
            }
        }

        /// <summary>
        /// Turning activation on reuses the stored key if there is one, so switching off and on
        /// again within the dialog keeps a working key. Only a user without a key gets a new one.
        /// Turning it off leaves Secret as it is, because UpdateUser decides from the checkbox, not
        /// from Secret.
        /// </summary>
        private void checkBoxEnableGoogleAuthenticator_CheckedChanged( object sender, EventArgs e )
        {
            bool enable = checkBoxEnableGoogleAuthenticator.Checked;
            
            if( enable )
            {
                if( !string.IsNullOrWhiteSpace( User.OTPWSecret ) )
                {
                    Secret = User.OTPWSecret;
                }
                else
                {
                    Secret = OneTimePasswordAuthenticator.NewSecret;
                }

                labelSecretValue.Text = DUMMY;
            }

            DisableOrEnableGoogleAuthenticatorRelatedSubControls( enable );
        }

        /// <summary>
        /// Sets or clears a single flag in the user's option bits and assigns the result back; the
        /// other flags are untouched.
        /// </summary>
        private void UpdateOTPWOptions( User user, OnetimePasswordOptions option, bool isSet )
        {
            if( isSet )
            {
                user.OTPWOptions = user.OTPWOptions.Set( option );
            }
            else
            {
                user.OTPWOptions = user.OTPWOptions.Clear( option );
            }
        }

        /// <summary>
        /// Disabling blanks the masked label, but Secret keeps its value.
        /// </summary>
        private void DisableOrEnableGoogleAuthenticatorRelatedSubControls( bool enable )
        {
            if( !enable )
            {
                labelSecretValue.Text = string.Empty;
            }

            // QR and letter buttons are only usable when the edited user is the logged-in user;
            // editing another account keeps them disabled even with activation on.
            bool showQRCodeButtons = User.UserId == UserContext.Instance.UserId;

            labelSecretLabel.Enabled = enable;
            labelShowQRCodeOnLogin.Enabled = true;

            glassButtonReset.Enabled = enable;

            glassButtonShowQRCode.Enabled = enable && showQRCodeButtons;
            glassButtonPrintQRLetter.Enabled = enable && showQRCodeButtons;

            checkBoxLogin.Enabled = enable;

            DisableOrEnableProductSpecificSubControls( enable );
        }

        /// <summary>
        /// Signing and submitting checkboxes need both activation and one of these four product ids
        /// from the current context. For any other product they stay disabled, whatever the user's
        /// flags are.
        /// </summary>
        private void DisableOrEnableProductSpecificSubControls( bool enable )
        {
            long productId = UserContext.Instance.ProductId;
            bool isPaymentSigningProduct = productId == 2L 
                || productId == 524288L 
                || productId == 524289L
                || productId == 1048576L;

            checkBoxSignPayment.Enabled = enable && isPaymentSigningProduct ;
            checkBoxSubmitPayments.Enabled = enable && isPaymentSigningProduct ;
        }

        private void TranslateSubControls()
        {
            Text = string.Format( @"{0} - {1}", Strings.TwoFactorAuthentification, User.Name );
            labelUserNameValue.Text = User.Name;
            labelUserName.Text = ZalroRix.Shared.GUI.Strings.User + ":";
            labelDescription.Text = Strings.TwoFactorAuthentificationDescription;

            groupBoxActivateAuthenticator.Text = Strings.TwoFactorAuthentification;
            groupBoxOptions.Text = Strings.FollowingFunctionsRequiresAuthenticationCode;
            labelDescription2.Text = Strings.AuthenticationCodeNote;

            checkBoxEnableGoogleAuthenticator.Text = Strings.ActivateAuthenticator;
            labelSecretLabel.Text = ZalroRix.Shared.GUI.Strings.AuthenticatorSecurityKey;

            // Reloads Secret from the stored user, so a pending key from earlier toggling is
            // dropped; the mask only appears when a non-blank key is stored.
            Secret = User.OTPWSecret;

            if( !string.IsNullOrWhiteSpace( Secret ) )
            {
                labelSecretValue.Text = DUMMY;
            }
            else
            {
                labelSecretValue.Text = string.Empty;
            }

            labelShowQRCodeOnLogin.Text = Strings.ShowInitializationQRCodeOnScreen;

            checkBoxLogin.Text = OnetimePasswordOptions.PortalLogIn.Translate();
            checkBoxSignPayment.Text = OnetimePasswordOptions.SignPayment.Translate();
            checkBoxSubmitPayments.Text = OnetimePasswordOptions.SubmitPayment.Translate();

            glassButtonReset.Text = Strings.ResetInitializationKey;
            glassButtonShowQRCode.Text = Strings.ShowQRCode;
            glassButtonPrintQRLetter.Text = Strings.PrintInitializationLetter;

            btnOk.Text = Strings.OK;
            btnCancel.Text = Strings.Cancel;
        }

        private void CommonInitialize()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Order matters. Texts are set first. Setting Checked to true raises CheckedChanged, which
        /// reseeds Secret and toggles the controls. When it stays false no event fires, so the
        /// explicit toggle call below is still needed.
        /// </summary>
        private void Dlg2FactorAuthentification_Load( object sender, EventArgs e )
        {
            SuspendLayout();

            try
            {
                TranslateSubControls();
                
                bool enableGoogleAuthenticator = !string.IsNullOrWhiteSpace( User.OTPWSecret );
                checkBoxEnableGoogleAuthenticator.Checked = enableGoogleAuthenticator;
                checkBoxLogin.Checked = User.OTPWOptions.Has( OnetimePasswordOptions.PortalLogIn );
                checkBoxSignPayment.Checked = User.OTPWOptions.Has( OnetimePasswordOptions.SignPayment );
                checkBoxSubmitPayments.Checked = User.OTPWOptions.Has( OnetimePasswordOptions.SubmitPayment );

                DisableOrEnableGoogleAuthenticatorRelatedSubControls( enableGoogleAuthenticator );
            }
            finally
            {
                ResumeLayout();
            }
        }

        /// <summary>
        /// Copies the form state onto the given user and returns true only when a key was newly set
        /// or changed. Example: stored "A" and Secret "A" give no change and false. After a reset
        /// to "B" the user gets "B", the initial password is cleared, and the result is true. A
        /// blank stored key with activation on also gives true. Deactivating clears the key and
        /// initial password but returns false.
        /// </summary>
        private bool UpdateUser( User user )
        {
            bool wasActivatedNow = false;

            if( checkBoxEnableGoogleAuthenticator.Checked )
            {
                if( !string.IsNullOrWhiteSpace( user.OTPWSecret ) )
                {
                    if( user.OTPWSecret != Secret )
                    {
                        user.OTPWSecret = Secret;
                        user.OTPWInitialPassword = string.Empty;
                        wasActivatedNow = true;
                    }
                }
                else
                {
                    user.OTPWSecret = Secret;
                    user.OTPWInitialPassword = string.Empty;
                    wasActivatedNow = true;
                }
                
                // This flag is only ever set here, never cleared, so it survives deactivation.
                UpdateOTPWOptions( user, OnetimePasswordOptions.AuthenticatorAppUsed, true );
            }
            else
            {
                user.OTPWSecret = string.Empty;
                user.OTPWInitialPassword = string.Empty;
            }

            // The three action flags always follow their checkboxes, even when activation is off.
            UpdateOTPWOptions( user, OnetimePasswordOptions.PortalLogIn, checkBoxLogin.Checked );
            UpdateOTPWOptions( user, OnetimePasswordOptions.SignPayment, checkBoxSignPayment.Checked );
            UpdateOTPWOptions( user, OnetimePasswordOptions.SubmitPayment, checkBoxSubmitPayments.Checked );
            
            return wasActivatedNow;
        }

        private void SaveChanges()
        {
            // verify user authentication
            if( DlgLoginAuthenticator.ShowDialogIfRequired( this, UserContext.Instance.UserId, OnetimePasswordOptions.None ) )
            {    
                // UpdateUser runs only after verification succeeds, so a failed check leaves User
                // unchanged.
                bool wasActivatedNow = UpdateUser( User );
                User.Save();
                
                DialogResult = System.Windows.Forms.DialogResult.OK;

                // Follow-up steps only run for a key set or changed in this save; re-saving an
                // unchanged key triggers nothing.
                if( wasActivatedNow )
                {
                    if( !User.OTPWOptions.Has( OnetimePasswordOptions.AuthenticatorAppUsed ) )
                    {
                        // reset could be done by a user not allowed to disable two factor authentication
                        // in this case when users logs in he/she will be forced to configure it, anyway
                        // let's print initialization letter.
                        PrintActivationLetter();
                    }
                    else if( UserContext.Instance.UserId == User.UserId.Value )
                    {
                        // when the user has initialized the google authenticator we show the dialog;
                        ShowInitializationDialog();
                    }
                
                }
            }
            else
            {
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Saving only happens when the form differs from the stored record. Close is only called
        /// on OK, because SaveChanges reports Cancel when verification fails.
        /// </summary>
        private void btnOk_Click( object sender, EventArgs e )
        {
            if( HasUnsavedChanges )
            {
                SaveChanges();
            }
            else
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }

            if( DialogResult == System.Windows.Forms.DialogResult.OK )
            {
                Close();
            }
        }

        /// <summary>
        /// Retry means the entered code was wrong and only shows the message. OK stores the initial
        /// one-time password on User, after User.Save has already run in SaveChanges.
        /// </summary>
        private void ShowInitializationDialog()
        {
            using( DlgLoginAuthenticatorInitialization dlg =
                new Shared.GUI.Forms.DlgLoginAuthenticatorInitialization( User.Name
                    , User.OTPWSecret
                    , true
                    , true
                    , false ) )
            {
                DialogResult dialogResult = dlg.ShowDialog( this );

                if( dialogResult == System.Windows.Forms.DialogResult.Retry )
                {
                    MessageBox.Show( dlg.InvalidOnetimePasswordMessage );
                }
                else if( dialogResult == System.Windows.Forms.DialogResult.OK )
                {
                    User.OTPWInitialPassword = dlg.InitialOTPW;
                }
            }
        }
        
        /// <summary>
        /// The QR image is built from the pending Secret, so a reset that is not yet saved is what
        /// gets shown; the image is 200 by 200.
        /// </summary>
        private void glassButtonShowQRCode_Click( object sender, EventArgs e )
        {
            // verify user authentication
            if( DlgLoginAuthenticator.ShowDialogIfRequired( this, UserContext.Instance.UserId, OnetimePasswordOptions.None ) )
            {            
                string productName = ProductInformation.GetProductTitle();
                Image image = QRCodeGenerator.GetAuthenticatorQRCodeBitmap( productName, Secret, User.Name, 200, 200 );
                
                using ( DlgQRCode dlgQRCode = new DlgQRCode( Secret, image ) )
                {
                    dlgQRCode.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Loads a fresh copy by UserId, which must have a value, and runs UpdateUser on it. A
        /// change is reported for a new or changed key, then for differing option bits against
        /// User, then for a key held by User but blank in storage. If the load returns null, no
        /// change is reported.
        /// </summary>
        private bool HasUnsavedChanges
        {
            get
            {
                bool hasUnsavedChanges = false;

                User complateUser = User.Load( User.UserId.Value );

                if( complateUser != null )
                {
                    hasUnsavedChanges = UpdateUser( complateUser );

                    if( !hasUnsavedChanges )
                    {
                        hasUnsavedChanges = complateUser.OTPWOptions != User.OTPWOptions;
                    }

                    if( !hasUnsavedChanges )
                    {
                        hasUnsavedChanges = string.IsNullOrWhiteSpace( complateUser.OTPWSecret )
                            && !string.IsNullOrWhiteSpace( User.OTPWSecret );
                    }
                }

                return hasUnsavedChanges;
            }
        }

        /// <summary>
        /// Declining the prompt closes without saving. Confirming runs SaveChanges, whose
        /// verification can still fail.
        /// </summary>
        private void Dlg2FactorAuthentification_FormClosing( object sender, FormClosingEventArgs e )
        {
            if( DialogResult == System.Windows.Forms.DialogResult.Cancel )
            {
                bool hasUnsavedChanges = HasUnsavedChanges;

                if( hasUnsavedChanges )
                {
                    if( MessageBox.Show( this
                        , Strings.SaveChangesBeforeCancel
                        , Strings.SaveChanges
                        , MessageBoxButtons.YesNo
                        , MessageBoxIcon.Question
                        , MessageBoxDefaultButton.Button2 ) == System.Windows.Forms.DialogResult.Yes )
                    {
                        SaveChanges();
                    }
                }
            }
        }

        private void glassButtonPrintQRLetter_Click( object sender, EventArgs e )
        {
            PrintActivationLetter();
        }
        
        /// <summary>
        /// The letter uses the pending Secret after verifying the logged-in user, so a reset key
        /// that is not yet saved is printed.
        /// </summary>
        private void PrintActivationLetter()
        {
            // verify user authentication
            if( DlgLoginAuthenticator.ShowDialogIfRequired( this, UserContext.Instance.UserId, OnetimePasswordOptions.None ) )
            {
                string googleAuthenticatorSecret = Secret;
                AuthenticatorActivationLetterManager.PrintLetter( User.Name, googleAuthenticatorSecret );
            }
        }
        
        #endregion // Event Handlers
    }
}
