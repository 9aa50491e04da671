/*
 * Shows a dialog that loads the customer's address for the current license key in the background
 * and then sends a password or initialization-code reset request to a license server. On load,
 * bgwGetUserData fetches the address; its completion handler fills a read-only text box and
 * enables the send button only when an e-mail address is present. Clicking send starts
 * bgWorkerSendRequest, which builds application info, picks the server and posts the request. Its
 * completion handler maps the outcome to a message box and either keeps the dialog open or closes
 * it with OK.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.GUI.Classes;
using WelleTro.SELLAZAUpdate.Shared;

using ZalroRix.Shared.Core;
using Init = ZalroRix.Shared.Core.Init;

namespace ZalroRix.Shared.GUI.Forms
{
    ///<summary>
    /// A dialog for requesting a password reset
    ///</summary>
    public class DlgRequestPWReset : DlgParent
    {

        /// <summary>
        /// Holds the address returned by bgwGetUserData; stays null until that worker completes
        /// without error.
        /// </summary>
        private AddressInfo customerInfo;
        /// <summary>
        /// Replaced in bgWorkerSendRequest_DoWork by CreateAppInfo, whose Language goes with the
        /// reset request.
        /// </summary>
        private ApplicationInfo applicationInfo;
        private string userName;        // nur für PayMaker
        private string encryptedPW;     // nur für PayMaker

        private string PUK = string.Empty;

        /// <summary>
        /// Stores the given value in PUK; userName and encryptedPW stay null with this constructor
        /// and are passed on as null.
        /// </summary>
        public DlgRequestPWReset(string encryptedPassword)
        {
            InitializeComponent();
            applicationInfo = new ApplicationInfo();
            this.PUK = encryptedPassword;
        }

        /// <summary>
        /// When isSecurtiyKeyResetRequest is true, the title and intro text switch to the
        /// initialization-code wording; the rest of the flow is the same.
        /// </summary>
        public DlgRequestPWReset(string user, string encrypted, bool isSecurtiyKeyResetRequest = false)
        {
            InitializeComponent();
            applicationInfo = new ApplicationInfo();
            this.userName = user;
            this.encryptedPW = encrypted;
            if (isSecurtiyKeyResetRequest)
            {
                try
                {
                    // Layout is suspended while both texts change, and the finally block resumes
                    // it even if a string lookup throws.
                    SuspendLayout();
                    this.Text = Strings.RequestInitializationCodeByEmail;
                    lbIntro.Text = Strings.RequestInitializationCodeByEmailIntro;
                }
                finally
                {
                    ResumeLayout();
                }
            }
        }

        #region DialogHandlers

        private void DlgRequestPWReset_Load(object sender, EventArgs e)
        {
            ProductInformation productInfo = ProductInformation.Get(DbOpenMode.ReadOnly);
            // The key is handed over as the worker argument, so DoWork reads it from e.Argument
            // rather than reopening product information on the worker thread.
            bgwGetUserData.RunWorkerAsync(productInfo.LicenseKey);
        }

        private void bgwGetUserData_DoWork(object sender, DoWorkEventArgs e)
        {
             UserContext.Instance.SetCurrentThreadUICulture();   // not done by bgWorker
            string licKey = (string)e.Argument;
            e.Result = CheckOnlineUpdate.GetCustomerAddress(licKey);
            return;
        }

        private void bgwGetUserData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                CheckOnlineUpdate.ProcessOnlineUpdateException(Strings.PasswordResetErrorGetUserData, e.Error, this, true);
                return;
            }
            this.customerInfo = (AddressInfo)e.Result;
            // Requires a non-null, non-empty e-mail; otherwise the warning hint is shown and
            // sending stays disabled, though any other address parts are still listed below.
            if (customerInfo != null && customerInfo.EMail != null && customerInfo.EMail != "")
            {
                this.lbHint.Text = Strings.PasswordResetRequestHint;
                this.pictureBoxHint.Image = Images.info;
                this.btnSendRequest.Enabled = true;
                btnSendRequest.Select();
            }
            else
            {
                this.lbHint.Text = Strings.PasswordResetRequestInsufficientHint;
                this.pictureBoxHint.Image = Images.warning;
                this.btnSendRequest.Enabled = false;
            }
            // Each pair is appended only when both parts are non-null; for example title "Dr",
            // first "Ann", last "Lee" gives "Dr Ann Lee" followed by a newline.
            if (customerInfo != null)
            {
                if (this.customerInfo.LocalizedTitle != null && this.customerInfo.LocalizedTitle.Length > 0)
                {
                    this.textBoxUserData.Text = customerInfo.LocalizedTitle + " ";
                }
                else
                {
                    this.textBoxUserData.Text = "";
                }
                if (customerInfo.FirstName != null && customerInfo.LastName != null)
                    this.textBoxUserData.Text += customerInfo.FirstName + " " + customerInfo.LastName + System.Environment.NewLine;
                if (customerInfo.Street !=null && customerInfo.StreetNr != null)
                    this.textBoxUserData.Text += customerInfo.Street + " " + customerInfo.StreetNr + System.Environment.NewLine;
                if (customerInfo.Zip != null && customerInfo.City != null)
                    this.textBoxUserData.Text += customerInfo.Zip + " " + customerInfo.City + System.Environment.NewLine;
                if (customerInfo.Tel != null)
                    this.textBoxUserData.Text += customerInfo.Tel + System.Environment.NewLine;
                if (customerInfo.EMail != null)
                    this.textBoxUserData.Text += customerInfo.EMail + System.Environment.NewLine;
            }
        }

        /// <summary>
        /// Closing is done by the button's DialogResult of Cancel, set in InitializeComponent, so
        /// this handler needs no code.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            return;
        }

        private void btnSendRequest_Click(object sender, EventArgs e)
        {
            // RunWorkerAsync throws when the worker is already running, so repeated clicks during
            // a request are ignored here.
            if (!bgWorkerSendRequest.IsBusy)
            {
                bgWorkerSendRequest.RunWorkerAsync();
            }
        }

        private void bgWorkerSendRequest_DoWork(object sender, DoWorkEventArgs e)
        {
            UserContext.Instance.SetCurrentThreadUICulture();   // not done by bgWorker

            string strURL = InfoUrl.GetUrlFromKey("OnlineUpdateURL_Prod");
            applicationInfo = CheckOnlineUpdate.CreateAppInfo(ApplicationInfo.InfoType.ApplicationAccDataOnline);

            LicenseInfo li = LicenseKeyChecker.GetCurrentLicenseInfo();
            applicationInfo.SetLicenseKey(li.LicenseKey);

            // A non-empty server from the environment overrides the configured one; null or empty
            // keeps the configured value.
            string NovaLicenseServer = UserContext.Instance.NovaLicenseServer; // aus der app.xml
            string LicenseServerURL = Init.InitEnvironment.GetLicenseServer();  // from environment variable
            if (!string.IsNullOrEmpty(LicenseServerURL))
            {
                NovaLicenseServer = LicenseServerURL;
            }

            // Only a false return sets e.Result; on success e.Result stays null, which the
            // completion handler reads as success.
            bool rc = NovaClient.PwResetForPayMaker(NovaLicenseServer, userName, encryptedPW, li.LicenseKey, applicationInfo.Language, false);
            if (rc == false) e.Result = false;
        }

        private void bgWorkerSendRequest_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void bgWorkerSendRequest_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            bool posted = true;
            // A worker error or a non-null result means the reset request failed. DialogResult None
            // keeps the dialog open so the user can retry or cancel.
            if (e.Error != null || e.Result != null)
            {
                // When the failure came from a false result rather than an exception, e.Error is
                // null and is passed to the log as such.
                DialogResult = DialogResult.None;
                posted = false;
                Utilities.LogException("Send PasswortReset-Request failed", e.Error);
            }
            else
            {
                // Success is signalled with OK before the message box, so the caller sees OK once
                // Close runs.
                DialogResult = DialogResult.OK;
            }
            if (!posted)
            {
                MessageBox.Show(this, Strings.PasswordResetPostFailed);
            }
            else
            {
                MessageBox.Show(this, Strings.PasswordResetPostSucceded);
                Close();
            }
        }

        #endregion DialogHandlers

        #region Dialog code generated by VS

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer components only on explicit disposal, then lets the base form
            // release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgRequestPWReset));
            this.btnSendRequest = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.lbIntro = new System.Windows.Forms.Label();
            this.textBoxUserData = new System.Windows.Forms.TextBox();
            this.lbHint = new System.Windows.Forms.Label();
            this.pictureBoxHint = new System.Windows.Forms.PictureBox();
            this.bgwGetUserData = new System.ComponentModel.BackgroundWorker();
            this.bgWorkerSendRequest = new System.ComponentModel.BackgroundWorker();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHint)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            this.customPanel.BackColor = System.Drawing.SystemColors.Control;
            this.customPanel.Controls.Add(this.pictureBoxHint);
            this.customPanel.Controls.Add(this.lbHint);
            this.customPanel.Controls.Add(this.textBoxUserData);
            this.customPanel.Controls.Add(this.lbIntro);
            resources.ApplyResources(this.customPanel, "customPanel");
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // btnSendRequest
            // 
            resources.ApplyResources(this.btnSendRequest, "btnSendRequest");
            this.btnSendRequest.Name = "btnSendRequest";
            this.btnSendRequest.OuterBorderColor = System.Drawing.Color.Gray;
            this.helpProvider.SetShowHelp(this.btnSendRequest, ((bool)(resources.GetObject("btnSendRequest.ShowHelp"))));
            this.btnSendRequest.Click += new System.EventHandler(this.btnSendRequest_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.helpProvider.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lbIntro
            // 
            resources.ApplyResources(this.lbIntro, "lbIntro");
            this.lbIntro.Name = "lbIntro";
            this.helpProvider.SetShowHelp(this.lbIntro, ((bool)(resources.GetObject("lbIntro.ShowHelp"))));
            // 
            // textBoxUserData
            // 
            resources.ApplyResources(this.textBoxUserData, "textBoxUserData");
            this.textBoxUserData.Name = "textBoxUserData";
            this.textBoxUserData.ReadOnly = true;
            this.textBoxUserData.TabStop = false;
            // 
            // lbHint
            // 
            resources.ApplyResources(this.lbHint, "lbHint");
            this.lbHint.Name = "lbHint";
            this.helpProvider.SetShowHelp(this.lbHint, ((bool)(resources.GetObject("lbHint.ShowHelp"))));
            // 
            // pictureBoxHint
            // 
            this.pictureBoxHint.Image = Images.info;
            resources.ApplyResources(this.pictureBoxHint, "pictureBoxHint");
            this.pictureBoxHint.Name = "pictureBoxHint";
            this.pictureBoxHint.TabStop = false;
            // 
            // bgwGetUserData
            // 
            this.bgwGetUserData.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwGetUserData_DoWork);
            this.bgwGetUserData.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwGetUserData_RunWorkerCompleted);
            // 
            // bgWorkerSendRequest
            // 
            this.bgWorkerSendRequest.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorkerSendRequest_DoWork);
            this.bgWorkerSendRequest.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgWorkerSendRequest_ProgressChanged);
            this.bgWorkerSendRequest.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorkerSendRequest_RunWorkerCompleted);
            // 
            // DlgRequestPWReset
            // 
            this.AcceptButton = this.btnSendRequest;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnSendRequest);
            this.Controls.Add(this.btnCancel);
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgRequestPWReset";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.DlgRequestPWReset_Load);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnSendRequest, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHint)).EndInit();
            this.ResumeLayout(false);

        }


        private Controls.GlassButton btnSendRequest;
        private Controls.GlassButton btnCancel;
        private System.Windows.Forms.TextBox textBoxUserData;
        private System.Windows.Forms.Label lbIntro;
        private System.Windows.Forms.Label lbHint;
        private System.Windows.Forms.PictureBox pictureBoxHint;
        /// <summary>
        /// Runs the address lookup started in the Load handler.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bgwGetUserData;
        /// <summary>
        /// Runs the reset request; its ProgressChanged handler is wired but empty.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bgWorkerSendRequest;
        #endregion



        #endregion
    }
}
