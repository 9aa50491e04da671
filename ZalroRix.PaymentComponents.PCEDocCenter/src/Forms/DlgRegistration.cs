/*
 * Decides whether a product registration prompt is due and shows it with a link to a registration
 * page chosen by user language. Callers use the static IsDialogToShow, which requires three
 * things: the product check passes, the per-product opt-out flag in the profile settings is not
 * true, and the time since the first recorded start reaches a per-product threshold. IsTimeExpired
 * records that first start the first time it runs. Closing with the opt-out box checked writes the
 * flag, so later IsDialogToShow calls return false.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentComponents.PCEDocCenter.Forms
{
    public class DlgRegistration : DlgParent
    {
        #region Constats

        /// <summary>
        /// Formatted with the current ProductId, so opt-out flags and first-start dates are kept
        /// separately per product.
        /// </summary>
        private const string KeyDontShowRegistrationDialog = "DontShowRegistrationDialog_ProductCode{0}";
        private const string KeyFirstStartEDocCenter = "FirstStartEDocCenter_ProductCode{0}";

        private const string SettingsGroupEDocCenter = "CCEDocCenter";

        private const string UrlRegistrationDe = "https://www.bank.example/content/de/software/docmanreg.html";
        private const string UrlRegistrationFr = "https://www.bank.example/content/fr/software/docmanreg.html";
        private const string UrlRegistrationIt = "https://www.bank.example/content/it/software/docmanreg.html";
        private const string UrlRegistrationEn = "https://www.bank.example/content/en/software/docmanreg.html";

        private const long ProductIdDocumentsManager = 16;

        /// <summary>
        /// Threshold in days, compared with the whole days elapsed since the first start.
        /// </summary>
        private const int TimeoutForRegistrationDocumentsManager = 90;

        #endregion Constats

        #region Variables

        private IContainer components;

        private System.Windows.Forms.Label lblHint;
        private System.Windows.Forms.CheckBox chbDontShow;
        private ZalroRix.Shared.GUI.Controls.GlassButton gbOK;
        private System.Windows.Forms.LinkLabel llUrlRegistration;
        private System.Windows.Forms.Label lblRegistration;
        private System.Windows.Forms.Label lblTitle;

        #endregion Variables

        #region Constructor

        public DlgRegistration() : base()
        {
            InitializeComponent();
        }

        #endregion Constructor

        #region Public methods

        public static bool IsDialogToShow()
        {
            bool returnValue = false;

            if (IsProductWithRegistration())
            {
                // The key is built the same way gbOK_Click writes it, so a saved opt-out is found
                // here.
                string key = string.Format(KeyDontShowRegistrationDialog, UserContext.Instance.ProductId);
                if (GlobalSettings.GetProfileBool(
                    SettingsGroupEDocCenter,
                    key,
                    false, null, false) != true)
                {
                    // Reached only after the product and opt-out checks pass, so the first-start
                    // date is not written for a user who opted out.
                    if (IsTimeExpired())
                    {
                        returnValue = true;
                    }
                }
            }

            return returnValue;
        }

        #endregion Public methods

        #region EventHandler

        private void gbOK_Click(object sender, System.EventArgs e)
        {
            // Enter and Esc also land here, because gbOK is both AcceptButton and CancelButton, so
            // a checked box is saved however the dialog is dismissed.
            if (chbDontShow.Checked)
            {
                string key = string.Format(KeyDontShowRegistrationDialog, UserContext.Instance.ProductId);
                GlobalSettings.WriteProfileBool(SettingsGroupEDocCenter, key, true);
            }

            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void DlgRegistration_Load(object sender, System.EventArgs e)
        {
            // Shows the same address that the click handler opens.
            this.llUrlRegistration.Text = GetUrlRegistration();
        }

        #endregion EventHandler

        #region Private methods

        private static bool IsProductWithRegistration()
        {
            bool returnValue = false;

            //not for Docment Manager
            if (UserContext.Instance.ProductId == ProductIdDocumentsManager)
            {
                returnValue = false;                
            }
            else
            {
                returnValue = false;
            }

            return returnValue;
        }

        private static bool IsTimeExpired()
        {
            bool returnValue = false;

            //Convert Days to Timeout
            int timeout;
            // A product whose ProductId differs gets a zero threshold, which any elapsed time
            // meets.
            if (UserContext.Instance.ProductId == ProductIdDocumentsManager)
            {
                timeout = TimeoutForRegistrationDocumentsManager;
            }
            else
            {
                timeout = 0;
            }

            //Read First Start
            string key = string.Format(KeyFirstStartEDocCenter, UserContext.Instance.ProductId);
            DateTime firstActivationDate = GlobalSettings.GetProfileDateTime(
                SettingsGroupEDocCenter, 
                key, 
                DateTime.MinValue, null, false);

            //If FirstStart are not in the DB we will save the FirstStart in the DB
            if (firstActivationDate == DateTime.MinValue)
            {
                // On the first call the current time is written and then read back, so the
                // comparison uses the stored value. Example: a date stored just now gives 0 days,
                // which meets a zero threshold but not 90.
                GlobalSettings.WriteProfileDateTime(SettingsGroupEDocCenter, key, DateTime.Now);
                firstActivationDate = GlobalSettings.GetProfileDateTime(
                    SettingsGroupEDocCenter,
                    key,
                    DateTime.MinValue, null, false);
            }

            //Calculate Usedtime
            if ((DateTime.Now - firstActivationDate).Days >= timeout)
            {
                // Days truncates, so 89 days and 23 hours counts as 89 and stays below 90, while
                // 90 full days sets true.
                returnValue = true;
            }
            
            return returnValue;
        }

        private string GetUrlRegistration()
        {
            string returnValue = null;

            // Any language not listed falls back to the German page.
            switch (UserContext.Instance.Language)
            {
                case Constants.UserLanguage.German:
                    returnValue = UrlRegistrationDe;
                    break;
                case Constants.UserLanguage.French:
                    returnValue = UrlRegistrationFr;
                    break;
                case Constants.UserLanguage.Italian:
                    returnValue = UrlRegistrationIt;
                    break;
                case Constants.UserLanguage.English:
                    returnValue = UrlRegistrationEn;
                    break;
                default:
                    returnValue = UrlRegistrationDe;
                    break;
            }

            return returnValue;
        }

        private void llUrlRegistration_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Marks the link visited. The address handed to Process.Start is rebuilt from the
            // current language rather than read from the label.
            e.Link.Visited = true;

            Process.Start(GetUrlRegistration());
        }

        #endregion Private methods

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(DlgRegistration));

            this.lblHint = new System.Windows.Forms.Label();
            this.chbDontShow = new System.Windows.Forms.CheckBox();
            this.gbOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.llUrlRegistration = new System.Windows.Forms.LinkLabel();
            this.lblRegistration = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();

            this.customPanel.SuspendLayout();
            this.SuspendLayout();

            this.customPanel.BackColor = System.Drawing.SystemColors.Control;
            this.customPanel.Controls.Add(this.lblTitle);
            this.customPanel.Controls.Add(this.lblRegistration);
            this.customPanel.Controls.Add(this.llUrlRegistration);
            this.customPanel.Controls.Add(this.lblHint);
            resources.ApplyResources(this.customPanel, "customPanel");

            resources.ApplyResources(this.helpProvider, "helpProvider");
            resources.ApplyResources(this.lblHint, "lblHint");
            this.lblHint.Name = "lblHint";
            resources.ApplyResources(this.chbDontShow, "chbDontShow");
            this.chbDontShow.Name = "chbDontShow";
            this.chbDontShow.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.gbOK, "gbOK");
            this.gbOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.gbOK.Name = "gbOK";
            this.gbOK.Click += new System.EventHandler(this.gbOK_Click);
            resources.ApplyResources(this.llUrlRegistration, "llUrlRegistration");
            this.llUrlRegistration.Name = "llUrlRegistration";
            this.llUrlRegistration.TabStop = true;
            this.llUrlRegistration.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llUrlRegistration_LinkClicked);
            resources.ApplyResources(this.lblRegistration, "lblRegistration");
            this.lblRegistration.Name = "lblRegistration";
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.Name = "lblTitle";

            this.AcceptButton = this.gbOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.gbOK;
            this.Controls.Add(this.gbOK);
            this.Controls.Add(this.chbDontShow);
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgRegistration";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.DlgRegistration_Load);
            
            this.Controls.SetChildIndex(this.chbDontShow, 0);
            this.Controls.SetChildIndex(this.gbOK, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
