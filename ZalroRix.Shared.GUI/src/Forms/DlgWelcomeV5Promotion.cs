/*
 * Shows one of two modal welcome dialogs for a given user. Each dialog picks a background image by
 * language and product title, and opens a web address when its label is clicked. Each class
 * exposes a static ShowPopup that runs in a fixed order: it checks the product title, builds the
 * dialog, lets ShowIfNeverShownBefore decide whether to show it and whether to reveal the opt-out
 * checkbox, and then calls ShowDialog. Both classes keep per-user state in the profile store
 * through GlobalSettings: a show counter in the DlgWelcomeV5 section and an opt-out flag in the
 * MsgBoxCheck section, each under its own key.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.GUI.Forms
{
    /// <summary>
    /// Accepts only the six PMHome/PMOffice titles and keeps its state under the Promotion* profile
    /// keys. Its image depends on language plus whether the title is a Home or an Office one.
    /// </summary>
    public class DlgWelcomeV5Promotion : Form
    {
        /// <summary>
        /// Holds the form's cursor from just before the pointer entered btnStartNow, so MouseLeave
        /// can put it back; it is reset to null on leave.
        /// </summary>
        private Cursor PreviousCursor;

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgWelcomeV5Promotion));
            this.btnStartNow = new System.Windows.Forms.Label();
            this.cbDontShow = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // btnStartNow
            // 
            this.btnStartNow.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnStartNow, "btnStartNow");
            this.btnStartNow.Name = "btnStartNow";
            this.btnStartNow.Click += new System.EventHandler(this.btnStartNow_Click);
            // 
            // cbDontShow
            // 
            resources.ApplyResources(this.cbDontShow, "cbDontShow");
            this.cbDontShow.BackColor = System.Drawing.Color.Transparent;
            this.cbDontShow.Name = "cbDontShow";
            this.cbDontShow.UseVisualStyleBackColor = false;
            // 
            // DlgWelcomeV5Promotion
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.Controls.Add(this.cbDontShow);
            this.Controls.Add(this.btnStartNow);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgWelcomeV5Promotion";
            this.ShowIcon = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// A Label, not a Button, serves as the clickable area over the background image. The hand
        /// cursor set in MouseEnter is its only hover feedback.
        /// </summary>
        private Label btnStartNow;
        private CheckBox cbDontShow;
        #endregion

        #region Constructor

        public DlgWelcomeV5Promotion()
        {
            InitializeComponent();
            Text = string.Empty;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;

            // Hidden by default. Only ShowIfNeverShownBefore makes it visible, in the branch where
            // the stored counter has reached the limit and the user has not opted out.
            cbDontShow.Visible = false;

            //Add MouseEnter and MouseLeave Events to Label: Start Module
            btnStartNow.MouseEnter += btnStartNow_MouseEnter;
            btnStartNow.MouseLeave += btnStartNow_MouseLeave;
            // Every change of Checked, in either direction, writes the opt-out flag straight away
            // rather than when the dialog closes.
            cbDontShow.CheckedChanged += CbDontShow_CheckedChanged;
            SetButtonSizeLocation();
            cbDontShow.Text = GetCheckBoxText();

            // A null image leaves the resource image from InitializeComponent in place instead of
            // clearing it.
            var img = GetBackgroundImage();
            if (img != null)
                BackgroundImage = img;

            // Shown fires once, on first display, after ShowDialog has started.
            Shown += DlgWelcomeV5Generic_Shown;
        }

        private void DlgWelcomeV5Generic_Shown(object sender, EventArgs e)
        {
            // Raises and focuses the dialog so it is on top when it first appears.
            BringToFront();
            Focus();
        }

        #endregion

        #region Events

        private void CbDontShow_CheckedChanged(object sender, EventArgs e)
        {
            DontShowWelcomeScreenAgain();
        }

        private void btnStartNow_MouseLeave(object sender, EventArgs e)
        {
            // Cursor here is the form's own property. The value saved in MouseEnter is put back,
            // and the saved slot is emptied for the next enter.
            Cursor = PreviousCursor;
            PreviousCursor = null;
        }

        private void btnStartNow_MouseEnter(object sender, EventArgs e)
        {
            // Saves whatever cursor the form had before switching to the hand.
            PreviousCursor = Cursor;
            Cursor = Cursors.Hand;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Should return true if Welcome screen never shown before
        /// </summary>
        public bool ShowIfNeverShownBefore()
        {
            // Both keys end in the current user id, so each user has their own counter and opt-out
            // flag; for user 7 the counter key is the PromotionNumOfShowsByUserId value followed
            // by _7.
            var numOfLoginsKey = $@"{UserProfileKeys.PromotionNumOfShowsByUserId}_{UserContext.Instance.UserId}";
            var dontShowWelcomeScreenAgainKey = $@"{UserProfileKeys.PromotionDontShowPopupByUserId}_{UserContext.Instance.UserId}";

            // Missing entries read as 0 and false, so a user with no stored state starts at
            // counter 0 and not opted out.
            var numOfOcassions = GlobalSettings.GetProfileInt(UserProfileSections.DlgWelcomeV5, numOfLoginsKey, 0);
            var dontShowWelcomeScreenAgain = GlobalSettings.GetProfileBool("MsgBoxCheck", dontShowWelcomeScreenAgainKey, false);

            //The screen is shown without the checkbox while the counter is below the limit
            const int numOfOcassionsThatWelcomeScreenIsShown = 0;
            // Counter values below the limit count up and show the dialog without the checkbox.
            // With a limit of 3 and a stored 2, it writes 3 and returns true. With the limit at 0,
            // a stored 0 skips this branch.
            if (numOfOcassions < numOfOcassionsThatWelcomeScreenIsShown)
            {
                numOfOcassions ++;
                // The counter is written before the dialog is shown, so a show counts even if the
                // user closes it without clicking.
                GlobalSettings.WriteProfileInt(UserProfileSections.DlgWelcomeV5, numOfLoginsKey, numOfOcassions);
                return true;
            }

            //Afterwards the welcome screen is shown with the checkbox visible (if not selected)
            if (numOfOcassions >= numOfOcassionsThatWelcomeScreenIsShown && !dontShowWelcomeScreenAgain.Value)
            {
                // With stored counter 0 and flag false this branch returns true with the checkbox
                // visible. With flag true it falls through to false.
                cbDontShow.Visible = true;
                return true;
            }

            // Reached only when the counter is at or past the limit and the stored opt-out flag is
            // true.
            return false;
        }

        private void DontShowWelcomeScreenAgain()
        {
            // This key has to match the one ShowIfNeverShownBefore reads, or the opt-out is
            // written but never read back.
            string dontShowWelcomeScreenAgainKey = $@"{UserProfileKeys.PromotionDontShowPopupByUserId}_{UserContext.Instance.UserId}";
            var dontShowWelcomeScreenAgainValue = cbDontShow.Checked;

            // Writes the current Checked state, so unchecking writes false and undoes an earlier
            // opt-out.
            GlobalSettings.WriteProfileBool("MsgBoxCheck", dontShowWelcomeScreenAgainKey, dontShowWelcomeScreenAgainValue);
        }

        #endregion

        #region Events

        private void btnStartNow_Click(object sender, EventArgs e)
        {
            // A blank or whitespace address makes the click do nothing.
            var url = GetUrl();
            if (!string.IsNullOrWhiteSpace(url))
            {
                try
                {
                    // Close runs only if Start returns without throwing. Any exception is caught
                    // and the dialog stays open.
                    Process.Start(url);
                    Close();
                }
                catch
                {
                }
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// French maps to its own address. Italian, English and any other language all return one
        /// shared address.
        /// </summary>
        private string GetUrl()
        {
            var language = UserContext.Instance.Language;
            switch (language)
            {
                case Constants.UserLanguage.French: return "https://www.survio.com/survey/d/J3W9Y8H8H7A1A9A9J";
                case Constants.UserLanguage.Italian: return "https://www.survio.com/survey/d/M3G1U1H6A5U4H0R6X";
                case Constants.UserLanguage.English: return "https://www.survio.com/survey/d/M3G1U1H6A5U4H0R6X";
                default: return "https://www.survio.com/survey/d/M3G1U1H6A5U4H0R6X";
            }
        }

        private Image GetBackgroundImage()
        {
            // Language picks the image set and the title picks the variant: TitleProductPMHome or
            // TitleProductPMHomeSELLAZA gets the Pop_up_1 Home image, any other title the Pop_up_2
            // Office image. Unlisted languages use the DE set, so French with TitleProductPMOffice
            // gives FR_Pop_up_2_PM_Office.
            string title = ProductInformation.GetProductTitle();
            var language = UserContext.Instance.Language;
            switch (language)
            {
                case Constants.UserLanguage.French:
                    if (title == Constants.TitleProductPMHome || title == Constants.TitleProductPMHomeSELLAZA)
                    {
                        return V5WelcomeImages.FR_Pop_up_1_PM_Home;
                    }
                    else
                    {
                        return V5WelcomeImages.FR_Pop_up_2_PM_Office;
                    }

                case Constants.UserLanguage.Italian:
                    if (title == Constants.TitleProductPMHome || title == Constants.TitleProductPMHomeSELLAZA)
                    {
                        return V5WelcomeImages.IT_Pop_up_1_PM_Home;
                    }
                    else
                    {
                        return V5WelcomeImages.IT_Pop_up_2_PM_Office;
                    }
                case Constants.UserLanguage.English: 
                    if (title == Constants.TitleProductPMHome || title == Constants.TitleProductPMHomeSELLAZA)
                    {
                        return V5WelcomeImages.EN_Pop_up_1_PM_Home;
                    }
                    else
                    {
                        return V5WelcomeImages.EN_Pop_up_2_PM_Office;
                    }
                default:
                    if (title == Constants.TitleProductPMHome || title == Constants.TitleProductPMHomeSELLAZA)
                    {
                        return V5WelcomeImages.DE_Pop_up_1_PM_Home;
                    }
                    else
                    {
                        return V5WelcomeImages.DE_Pop_up_2_PM_Office;
                    }
            }
        }

        private string GetCheckBoxText()
        {
            // Checkbox caption by language. French has its own entry and every other case returns
            // ChkBox_DontShow_de.
            var language = UserContext.Instance.Language;
            switch (language)
            {
                case Constants.UserLanguage.French: return V5WelcomeImages.ChkBox_DontShow_fr;
                case Constants.UserLanguage.Italian: return V5WelcomeImages.ChkBox_DontShow_de;
                case Constants.UserLanguage.English: return V5WelcomeImages.ChkBox_DontShow_de;
                default: return V5WelcomeImages.ChkBox_DontShow_de;
            }
        }

        private void SetButtonSizeLocation()
        {
        }

        #endregion
        /// <summary>
        /// Gate used by ShowPopup: only the six PMHome/PMOffice titles, each in plain and SELLAZA
        /// form, pass. For any other title no dialog is built at all.
        /// </summary>
        private static bool IsValidProduct()
        {
            var title = ProductInformation.GetProductTitle();

            //SELLAZA.PayMaker Home
            //PayMaker Home
            //SELLAZA.PayMaker Office
            //PayMaker Office
            //PayMaker Office (3PC)
            //SELLAZA.PayMaker Office (3PC)
            return title == Constants.TitleProductPMHome
                      || title == Constants.TitleProductPMHomeSELLAZA
                      || title == Constants.TitleProductPMOffice
                      || title == Constants.TitleProductPMOfficeSELLAZA
                      || title == Constants.TitleProductPMOfficeMultiMandator
                      || title == Constants.TitleProductPMOfficeMultiMandatorSELLAZA;
        }

        /// <summary>
        /// The dialog is constructed, and disposed by the using block, even when
        /// ShowIfNeverShownBefore decides not to show it.
        /// </summary>
        public static void ShowPopup()
        {
            if (IsValidProduct())
            {
                using (var welcome = new DlgWelcomeV5Promotion())
                {
                    // Must run before ShowDialog, because it sets the checkbox visibility and may
                    // update the counter.
                    if (welcome.ShowIfNeverShownBefore())
                    {
                        welcome.ShowDialog();
                    }
                }
            }
        }
    }



    /// <summary>
    /// Follows the same flow and cursor handling as the Promotion dialog, but with a wider product
    /// gate. It uses its own Generic* profile keys, so its counter and opt-out are independent of
    /// the Promotion dialog's. The four SIX/Pro titles get a separate image, address and button
    /// layout.
    /// </summary>
    public class DlgWelcomeV5Generic : Form
    {
        /// <summary>
        /// Saved form cursor for restoring on MouseLeave, as in the Promotion dialog.
        /// </summary>
        private Cursor PreviousCursor;

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgWelcomeV5Generic));
            btnStartNow = new Label();
            cbDontShow = new CheckBox();
            SuspendLayout();
            // 
            // btnStartNow
            // 
            btnStartNow.BackColor = Color.Transparent;
            resources.ApplyResources(btnStartNow, "btnStartNow");
            btnStartNow.Name = "btnStartNow";
            btnStartNow.Click += btnStartNow_Click;
            // 
            // cbDontShow
            // 
            resources.ApplyResources(cbDontShow, "cbDontShow");
            cbDontShow.BackColor = Color.Transparent;
            cbDontShow.Name = "cbDontShow";
            cbDontShow.UseVisualStyleBackColor = false;
            // 
            // DlgWelcomeV5Generic
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.ActiveCaption;
            BackgroundImage = V5WelcomeImages.PayEye_DE;
            Controls.Add(cbDontShow);
            Controls.Add(btnStartNow);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DlgWelcomeV5Generic";
            ShowIcon = false;
            ResumeLayout(false);
            PerformLayout();
        }

        private Label btnStartNow;
        private CheckBox cbDontShow;
        #endregion

        #region Constructor

        public DlgWelcomeV5Generic()
        {
            InitializeComponent();
            Text = string.Empty;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;

            // Revealed only by ShowIfNeverShownBefore once the counter has reached the limit.
            cbDontShow.Visible = false;

            //Add MouseEnter and MouseLeave Events to Label: Start Module
            btnStartNow.MouseEnter += btnStartNow_MouseEnter;
            btnStartNow.MouseLeave += btnStartNow_MouseLeave;
            cbDontShow.CheckedChanged += CbDontShow_CheckedChanged;
            SetButtonSizeLocation();
            cbDontShow.Text = GetCheckBoxText();

            // The language image is fetched first and then replaced for SIX/Pro titles.
            // SetButtonSizeLocationSIX runs after SetButtonSizeLocation, so its layout wins for
            // those titles.
            var img = GetBackgroundImage();
            if (IsSIXVersionProduct())
            {
                img = GetBackgroundImageSIX();
                SetButtonSizeLocationSIX();
            }
            // If neither source yields an image, the designer's PayEye_DE image stays.
            if (img != null)
                BackgroundImage = img;

            // Brings the dialog to the front on its first display.
            Shown += DlgWelcomeV5Generic_Shown;
        }

        private void DlgWelcomeV5Generic_Shown(object sender, EventArgs e)
        {
            BringToFront();
            Focus();
        }

        #endregion

        #region Events

        private void CbDontShow_CheckedChanged(object sender, EventArgs e)
        {
            // Persists the checkbox state each time it changes.
            DontShowWelcomeScreenAgain();
        }

        private void btnStartNow_MouseLeave(object sender, EventArgs e)
        {
            Cursor = PreviousCursor;
            PreviousCursor = null;
        }

        private void btnStartNow_MouseEnter(object sender, EventArgs e)
        {
            PreviousCursor = Cursor;
            Cursor = Cursors.Hand;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Should return true if Welcome screen never shown before
        /// </summary>
        public bool ShowIfNeverShownBefore()
        {
            // These Generic keys keep this counter and flag apart from the Promotion dialog's,
            // although both dialogs use the same two profile sections.
            var numOfLoginsKey = $@"{UserProfileKeys.GenericNumOfShowsByUserId}_{UserContext.Instance.UserId}";
            var dontShowWelcomeScreenAgainKey = $@"{UserProfileKeys.GenericDontShowPopupByUserId}_{UserContext.Instance.UserId}";

            var numOfOcassions = GlobalSettings.GetProfileInt(UserProfileSections.DlgWelcomeV5, numOfLoginsKey, 0);
            var dontShowWelcomeScreenAgain = GlobalSettings.GetProfileBool("MsgBoxCheck", dontShowWelcomeScreenAgainKey, false);

            //The screen is shown without the checkbox while the counter is below the limit
            const int numOfOcassionsThatWelcomeScreenIsShown = 0;
            // Same limit logic as the Promotion dialog: at limit 0 a stored 0 skips this branch.
            if (numOfOcassions < numOfOcassionsThatWelcomeScreenIsShown)
            {
                numOfOcassions ++;
                GlobalSettings.WriteProfileInt(UserProfileSections.DlgWelcomeV5, numOfLoginsKey, numOfOcassions);
                return true;
            }

            //Afterwards the welcome screen is shown with the checkbox visible (if not selected)
            if (numOfOcassions >= numOfOcassionsThatWelcomeScreenIsShown && !dontShowWelcomeScreenAgain.Value)
            {
                // Shows with the opt-out checkbox unless the stored flag is already true.
                cbDontShow.Visible = true;
                return true;
            }

            return false;
        }

        private void DontShowWelcomeScreenAgain()
        {
            // Must build the same key as ShowIfNeverShownBefore so the stored opt-out is found
            // next time.
            string dontShowWelcomeScreenAgainKey = $@"{UserProfileKeys.GenericDontShowPopupByUserId}_{UserContext.Instance.UserId}";
            var dontShowWelcomeScreenAgainValue = cbDontShow.Checked;

            GlobalSettings.WriteProfileBool("MsgBoxCheck", dontShowWelcomeScreenAgainKey, dontShowWelcomeScreenAgainValue);
        }

        #endregion

        #region Events

        private void btnStartNow_Click(object sender, EventArgs e)
        {
            var url = GetUrl();
            if (!string.IsNullOrWhiteSpace(url))
            {
                try
                {
                    // If Start throws, the catch keeps the dialog open and nothing is reported.
                    Process.Start(url);
                    Close();
                }
                catch
                {
                }
            }
        }

        #endregion

        #region Private methods

        private string GetUrl()
        {
            // SIX/Pro titles choose by language and ProductId, with 11 getting the upgrade page
            // and any other id the bundle page. Other titles choose only by language, through the
            // ___store query value. Italian uses the en pages in the first branch and has no
            // ___store value in the second.
            var isSixVersion = IsSIXVersionProduct();
            if (isSixVersion)
            {
                var language = UserContext.Instance.Language;
                switch (language)
                {
                    case Constants.UserLanguage.French: 
                    if(UserContext.Instance.ProductId == 11) //PayMaker Pro Edition Code = 11
                        {
                            return "https://shop.vendor.example/fr/upgrade-x-paymaker-pro.html";
                        }
                        else
                        {
                            return "https://shop.vendor.example/fr/payeyebundle.html?banking_code=pe_sqrc_20_xmaker";
                        }
                    case Constants.UserLanguage.Italian:
                        if (UserContext.Instance.ProductId == 11) //PayMaker Pro Edition Code = 11
                        {
                            return "https://shop.vendor.example/en/upgrade-x-paymaker-pro.html";
                        }
                        else
                        {
                            return "https://shop.vendor.example/en/payeyebundle.html?banking_code=pe_sqrc_20_xmaker";
                        }
                    case Constants.UserLanguage.English:
                        if (UserContext.Instance.ProductId == 11) //PayMaker Pro Edition Code = 11
                        {
                            return "https://shop.vendor.example/en/upgrade-x-paymaker-pro.html";
                        }
                        else
                        {
                            return "https://shop.vendor.example/en/payeyebundle.html?banking_code=pe_sqrc_20_xmaker";
                        }
                    default:
                        if (UserContext.Instance.ProductId == 11) //PayMaker Pro Edition Code = 11
                        {
                            return "https://shop.vendor.example/de/upgrade-x-paymaker-pro.html";
                        }
                        else
                        {
                            return "https://shop.vendor.example/de/payeyebundle.html?banking_code=pe_sqrc_20_xmaker";
                        }

                }
            }
            else
            {
                var language = UserContext.Instance.Language;
                switch (language)
                {
                    case Constants.UserLanguage.French: return "https://shop.vendor.example/scanner/qr-payeye/payeye.html?___store=fr&banking_code=pe_sqrc_20_xmaker";
                    case Constants.UserLanguage.Italian: return "https://shop.vendor.example/scanner/qr-payeye/payeye.html?banking_code=pe_sqrc_20_xmaker";
                    case Constants.UserLanguage.English: return "https://shop.vendor.example/scanner/qr-payeye/payeye.html?___store=en&banking_code=pe_sqrc_20_xmaker ";
                    default: return "https://shop.vendor.example/scanner/qr-payeye/payeye.html?___store=de&banking_code=pe_sqrc_20_xmaker";
                }
            }
        }

        /// <summary>
        /// Language-only image set, used for every non-SIX title and as the starting value before
        /// the SIX override.
        /// </summary>
        private Image GetBackgroundImage()
        {
            var language = UserContext.Instance.Language;
            switch (language)
            {
                case Constants.UserLanguage.French: return V5WelcomeImages.PayEye_FR;
                case Constants.UserLanguage.Italian: return V5WelcomeImages.PayEye_IT;
                case Constants.UserLanguage.English: return V5WelcomeImages.PayEye_EN;
                default: return V5WelcomeImages.PayEye_DE;
            }
        }

        private bool IsSIXVersionProduct()
        {
            // True for exactly four titles: TitleProductSIX, TitleProductProF,
            // TitleProductProMandator and TitleProductProMandatorEbics.
            var sTempPrdName = ProductInformation.GetProductTitle();
            if(sTempPrdName == Constants.TitleProductSIX 
                || sTempPrdName == Constants.TitleProductProF
                || sTempPrdName == Constants.TitleProductProMandator
                || sTempPrdName == Constants.TitleProductProMandatorEbics)
            {
                return true;
            }
            return false;
        }

        private Image GetBackgroundImageSIX()
        {
            // Called only after IsSIXVersionProduct returned true. TitleProductSIX gets the SIX
            // image and the three Pro titles the PRO image, from the language's set, with DE as
            // the fallback.
            var sTempPrdName = ProductInformation.GetProductTitle();
            var language = UserContext.Instance.Language;
            switch (language)
            {
                case Constants.UserLanguage.French:
                    if (sTempPrdName == Constants.TitleProductSIX) { return V5WelcomeImages.FR_PopUp_PayMaker_SIX; }
                    else { return V5WelcomeImages.FR_PopUp_PayMaker_PRO; }
                case Constants.UserLanguage.Italian:
                    if (sTempPrdName == Constants.TitleProductSIX) { return V5WelcomeImages.IT_PopUp_PayMaker_SIX; }
                    else { return V5WelcomeImages.IT_PopUp_PayMaker_PRO; }
                case Constants.UserLanguage.English:
                    if (sTempPrdName == Constants.TitleProductSIX) { return V5WelcomeImages.EN_PopUp_PayMaker_SIX; }
                    else { return V5WelcomeImages.EN_PopUp_PayMaker_PRO; }
                default:
                    if (sTempPrdName == Constants.TitleProductSIX) { return V5WelcomeImages.DE_PopUp_PayMaker_SIX; }
                    else { return V5WelcomeImages.DE_PopUp_PayMaker_PRO; }
            }
        }

        private string GetCheckBoxText()
        {
            // Each of the four languages has its own caption, with German as the fallback.
            var language = UserContext.Instance.Language;
            switch (language)
            {
                case Constants.UserLanguage.French: return V5WelcomeImages.ChkBox_DontShow_fr;
                case Constants.UserLanguage.Italian: return V5WelcomeImages.ChkBox_DontShow_it;
                case Constants.UserLanguage.English: return V5WelcomeImages.ChkBox_DontShow_en;
                default: return V5WelcomeImages.ChkBox_DontShow_de;
            }
        }

        private void SetButtonSizeLocationSIX()
        {
            // Both layouts share y 462 and height 43. ProductId 11 gets a label 309 wide starting
            // at x 290, right edge 599; any other id gets one 190 wide from x 346, right edge 536.
            if (UserContext.Instance.ProductId == 11) //PayMaker Pro Edition Code = 11
            {
                btnStartNow.Location = new Point(290, 462);
                btnStartNow.Size = new Size(309, 43);
            }
            else
            {
                btnStartNow.Location = new Point(346, 462);
                btnStartNow.Size = new Size(190, 43);
            }
        }

        private void SetButtonSizeLocation()
        {
            // French gets a wider label, 307 wide from x 281, right edge 588. Every other language
            // gets 189 from x 346, right edge 535. The constructor overrides this for SIX/Pro
            // titles.
            var language = UserContext.Instance.Language;
            switch (language)
            {
                case Constants.UserLanguage.French:
                    btnStartNow.Location = new Point(281, 462);
                    btnStartNow.Size = new Size(307, 43);
                    break;
                default:
                    btnStartNow.Location = new Point(346, 462);
                    btnStartNow.Size = new Size(189, 43);
                    break;
            }
        }

        #endregion
        private static bool IsValidProduct()
        {
            // Accepts twelve titles: the four SIX/Pro titles, both BusinessMaker titles, and the
            // six PMHome/PMOffice titles that the Promotion dialog also accepts.
            var title = ProductInformation.GetProductTitle();

            //SELLAZA.PayMaker Home
            //PayMaker Home
            //SELLAZA.PayMaker Office
            //PayMaker Office
            //PayMaker Office (3PC)
            //SELLAZA.PayMaker Office (3PC)
            return title == Constants.TitleProductSIX
                      || title == Constants.TitleProductProF
                      || title == Constants.TitleProductProMandator
                      || title == Constants.TitleProductProMandatorEbics
                      || title == Constants.TitleProductBusinessMaker
                      || title == Constants.TitleProductBusinessMakerSELLAZA
                      || title == Constants.TitleProductPMHome
                      || title == Constants.TitleProductPMHomeSELLAZA
                      || title == Constants.TitleProductPMOffice
                      || title == Constants.TitleProductPMOfficeSELLAZA
                      || title == Constants.TitleProductPMOfficeMultiMandator
                      || title == Constants.TitleProductPMOfficeMultiMandatorSELLAZA;
        }

        /// <summary>
        /// Same order as the Promotion ShowPopup. Because the two dialogs read different keys, a
        /// title in both gates can have each dialog shown independently.
        /// </summary>
        public static void ShowPopup()
        {
            if (IsValidProduct())
            {
                using (var welcome = new DlgWelcomeV5Generic())
                {
                    if (welcome.ShowIfNeverShownBefore())
                    {
                        welcome.ShowDialog();
                    }
                }
            }
        }
    }
}
