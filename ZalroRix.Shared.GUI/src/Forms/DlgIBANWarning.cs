/*
 * Shows an account number and lets the user convert it into an IBAN through IBANToolInterface,
 * recording whether the warning should be hidden next time. The caller constructs it with the
 * account and bank number, shows it, and reads IBAN afterwards; IBAN stays null unless a
 * conversion succeeded. The Load handler fills the labels, the convert button updates them and the
 * stored IBAN, and OK or Cancel persist the cbHide choice before closing. ToolIsValid works apart
 * from the dialog's display: it checks the installed IBAN tool's expiry date, may prompt through
 * DlgIbanUpdate and may start an online update using this instance's background worker.
 */
using System;
using System.Configuration;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.DAL.DalUserData;
using SELLAZA.CoreLib;

using WelleTro.SELLAZAUpdate.Shared;
using DocHandlerInterface;

namespace ZalroRix.Shared.GUI.Forms
{
    /// <summary>
    /// Dialog that will show a link to sepa.ch and let the user convert the account in iban.
    /// </summary>
    public class DlgIBANWarning : DlgParent
    {
        /// <summary>
        /// Stays null until btnConvert_Click receives IbanConv_Converted; exposed read-only through
        /// IBAN.
        /// </summary>
        private string iban;
        /// <summary>
        /// Input number shown on Load and copied into a local before conversion, so conversion
        /// itself never alters it.
        /// </summary>
        private string account;
        /// <summary>
        /// Bank clearing number handed to IBANToolInterface.ConvertAccount together with the
        /// account.
        /// </summary>
        private string bcNumber;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label lblAccount;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private GlassButton btnOK;
        private GlassButton btnCancel;
        private System.Windows.Forms.Label lblConfirm;
        private GlassButton btnConvert;
        private System.Windows.Forms.Label lblIban;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private CheckBox cbHide;
        /// <summary>
        /// Handed to CheckOnlineUpdate in ToolIsValid; it is created in InitializeComponent, so
        /// ToolIsValid needs a constructed dialog.
        /// </summary>
        private BackgroundWorker bgWorkerOnlineUpdate;

        /// <summary>
        /// constructor of the dlg
        /// </summary>
        /// <param Account="Account">Account number or IBAN</param>
        /// <param BCNummer="BC">Bank number for which to convert</param>
        public DlgIBANWarning(string account, string bcNumber)
        {
            // Controls must exist before the Load handler formats them; the fields set next are
            // read only later, on Load and on convert.
            InitializeComponent();
            this.account = account;
            this.bcNumber = bcNumber;
        }

        /// <summary>
        /// Get converted IBAN string 
        /// </summary>
        public string IBAN { get { return iban; } }


        /// <summary>
        /// Gets/sets the account
        /// </summary>
        public string Account
        {
            get { return account; }
            set { account = value; }
        }


        /// <summary>
        /// Gets/sets the bank number
        /// </summary>
        public string BcNumber
        {
            get { return bcNumber; }
            set { bcNumber = value; }
        }


        /// <summary>
        /// Check whether the installed ibantool is valid or not
        /// </summary>
        public bool ToolIsValid(out string strDate, out bool bStartOnlineUpdate)
        {
            bStartOnlineUpdate = false;

            // Every path that returns normally yields true, expired tool included; only an
            // exception caught below makes the result false.
            const bool bIsValid = true;
            // Receives the tool's expiry date as text; its capacity of 64 is passed as the buffer
            // length.
            var sbExpDate = new System.Text.StringBuilder(64);
            strDate = string.Empty;

            int nLowVersion = 0;
            int nHighVersion = 0;

            try
            {
                // Get version
                int nRet = IBANToolInterface.IT_IBANVersion(ref nLowVersion, ref nHighVersion, sbExpDate, sbExpDate.Capacity);
                strDate = sbExpDate.ToString();

                // A zero return ends the check at once, with no expiry handling and no prompt.
                if (nRet == 0)
                {
                    return bIsValid;
                }

                var nBlatinaWarningDeltaInDays = 7;

                // The optional app setting overrides the 7-day lead time; when it is missing the
                // default stays, and when it fails to parse TryParse leaves 0, which is reset to
                // 7.
                var sBlatinaWarningDeltaInDays = ConfigurationManager.AppSettings["IbanToolWarnDelta"];
                if (sBlatinaWarningDeltaInDays != null && !int.TryParse(sBlatinaWarningDeltaInDays, out nBlatinaWarningDeltaInDays))
                {
                    nBlatinaWarningDeltaInDays = 7;
                }

                // Throws unless the text is exactly in yyyyMMdd form, which lands in the catch and
                // returns false; the warning date lies the configured number of days before
                // expiry.
                DateTime exp = DateTime.ParseExact(strDate, "yyyyMMdd", CultureInfo.InvariantCulture);
                DateTime warn = exp.AddDays(-nBlatinaWarningDeltaInDays);


                // Keys built from the two version numbers, prefixed WarnA for the warning stage
                // and WarnB for the locked stage; the chosen one goes to DlgIbanUpdate with the
                // message.
                string sVersionA = string.Format("WarnA{0}{1}{2}{3}", Utilities.HiWord(nLowVersion), Utilities.LoWord(nLowVersion), Utilities.HiWord(nHighVersion), Utilities.LoWord(nHighVersion));
                string sVersionB = string.Format("WarnB{0}{1}{2}{3}", Utilities.HiWord(nLowVersion), Utilities.LoWord(nLowVersion), Utilities.HiWord(nHighVersion), Utilities.LoWord(nHighVersion));

                // yyyyMMdd strings sort like the dates they encode, so this compares calendar days
                // only; a warning date of today or later ends the check here.
                if (warn.ToString("yyyyMMdd").CompareTo(DateTime.Now.ToString("yyyyMMdd")) >= 0)
                {
                    // Not yet in the messaging period
                    return bIsValid;
                }

                string strVersion = string.Empty;
                string strMessage = string.Empty;

                // Past the return above, the warning date is before today, so exactly one branch
                // runs: expiry before today picks WarnB and the deadline-reached text, otherwise
                // WarnA. Example: expiry 5 days ahead with a 7-day delta gives a warning date 2
                // days back, so the second branch applies.
                if (exp.ToString("yyyyMMdd").CompareTo(DateTime.Now.ToString("yyyyMMdd")) < 0)
                {
                    // Locked
                    // IBAN lib version is invalid and should not be used anymore
                    strVersion = sVersionB;
                    strMessage = BuildMessage(exp, true);
                }
                else if (warn.ToString("yyyyMMdd").CompareTo(DateTime.Now.ToString("yyyyMMdd")) < 0)
                {
                    strVersion = sVersionA;
                    strMessage = BuildMessage(exp, false);
                }

                // DlgIbanUpdate.DialogWanted decides whether the prompt appears at all; only an OK
                // answer requests the online update.
                if (strMessage.Length > 0)
                {
                    var dlg = new DlgIbanUpdate(strMessage, strVersion);
                    if (dlg.DialogWanted())
                    {
                        if (dlg.ShowDialog() == DialogResult.OK)
                        {
                            bStartOnlineUpdate = true;
                        }
                    }
                }

                if (bStartOnlineUpdate)
                {
                    // Without a connection the update is skipped without any message and the
                    // result is still true.
                    if (!InternetConnection.CheckInternetConnection())
                    {
                        return bIsValid;
                    }

                    // Runs the update for the financial libraries category on the form's
                    // background worker.
                    var iuce = new CheckOnlineUpdate(bgWorkerOnlineUpdate, true, false, null, ApplicationInfo.InfoType.FinancialLibraries);
                    iuce.Run();
                }
            }
            catch
            {
                return false;
            }

            return bIsValid;
        }

        /// <summary>
        /// build the message to show up in the warn dialog
        /// </summary>
        /// <param name="dtDeadline">Date comming from the ServiceNet update</param>
        /// <param name="bDeadlineReached">true if date is already overtime</param>
        public string BuildMessage(DateTime dtDeadline, bool bDeadlineReached)
        {
            // String21 is used once the deadline has passed and String22 before it; the date is
            // the single format argument, in the current culture's short date form.
            return string.Format(bDeadlineReached ? Strings.String21 : Strings.String22, dtDeadline.ToShortDateString());
        }


        /// <summary>
        /// link to sepa.ch has been cliked -> open the info dlg
        /// </summary>
        private void linkLabel1_Click(object sender, EventArgs e)
        {
            // Opens the info dialog modally on top of this one.
            var dlg = new DlgIBANInfo();
            dlg.ShowDialog();
        }

        /// <summary>
        /// fill in the account number into the dlg
        /// </summary>
        private void IBANWarning_Load(object sender, EventArgs e)
        {
            // lblAccount's resource text serves as a format pattern filled once with Account;
            // doing this on Load lets a caller change Account through the property after
            // construction.
            lblAccount.Text = string.Format(lblAccount.Text, Account);
            // Shows the unconverted number until a successful conversion replaces it.
            lblIban.Text = Account;
        }

        /// <summary>
        /// user has click convert to iban button -> convert the number using the blatina dll
        /// </summary>
        private void btnConvert_Click(object sender, EventArgs e)
        {
            // ConvertAccount takes the number by ref and writes its result into this local,
            // leaving account unchanged.
            string convertedIban = account;
            var ret = IBANToolInterface.ConvertAccount(ref convertedIban, bcNumber);
            switch (ret)
            {
                // Only this case sets iban; the label shows the display format while iban keeps
                // the raw result, and disabling the button prevents a second conversion.
                case IBANToolInterface.IBANToolResponse.IbanConv_Converted:
                    lblIban.Text = IBANFunc.DisplayFormat(convertedIban);
                    iban = convertedIban;
                    lblConfirm.Visible = true;
                    lblTitle.Text = Strings.String31;
                    btnConvert.Enabled = false;
                    break;

                // Both known failures use the String32 pattern filled with a reason text and leave
                // iban and the labels untouched.
                case IBANToolInterface.IBANToolResponse.IbanConv_NativePZBad:
                    MessageBox.Show(
                        String.Format(Strings.String32,
                            Strings.String33),
                        Strings.String30,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    break;

                case IBANToolInterface.IBANToolResponse.IbanConv_NotSwiss:
                    MessageBox.Show(
                        String.Format(Strings.String32, Strings.String34),
                        Strings.String30,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    break;

                // Any other tool response falls back to the generic cannot-convert message.
                default:
                    ShowCanNotAutoConvertToIBAN();
                    break;
            }
        }

        /// <summary>
        /// Method will present the user a dialog to the user to inform that the IBAN tool is not able to auto convert the account in IBAN.
        /// </summary>
        public static void ShowCanNotAutoConvertToIBAN()
        {
            // Static, so other code can show the same message without creating this dialog.
            MessageBox.Show(
                Strings.String29,
                Strings.String30,
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
        }

        /// <summary>
        /// user click OK button -> store the show this again flag or not and close the dlg.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The flag is stored as "1" or "0" under MsgBoxCheck/IBANWarning only while the
            // checkbox is visible; its visibility comes from the resources, since nothing here
            // changes it.
            if (cbHide.Visible)
            {
                ZalroRix.Shared.DAL.DalUserData.GlobalSettings.WriteProfileString("MsgBoxCheck", "IBANWarning", cbHide.Checked ? "1" : "0");
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// user clicked on cancel button -> store the show this again flag or not and close the dlg.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Same persistence as btnOK_Click, so the hide choice is saved whichever button closes
            // the dialog.
            if (cbHide.Visible)
            {
                ZalroRix.Shared.DAL.DalUserData.GlobalSettings.WriteProfileString("MsgBoxCheck", "IBANWarning", cbHide.Checked ? "1" : "0");
            }
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Dispose 
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Let visual studio design the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgIBANWarning));
            this.label1 = new System.Windows.Forms.Label();
            this.lblConfirm = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.btnConvert = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.lblIban = new System.Windows.Forms.Label();
            this.lblAccount = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.cbHide = new System.Windows.Forms.CheckBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.bgWorkerOnlineUpdate = new System.ComponentModel.BackgroundWorker();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            this.customPanel.BackColor = System.Drawing.SystemColors.ControlDark;
            this.customPanel.Controls.Add(this.label1);
            this.customPanel.Controls.Add(this.pictureBox2);
            this.customPanel.Controls.Add(this.lblConfirm);
            this.customPanel.Controls.Add(this.label2);
            this.customPanel.Controls.Add(this.linkLabel1);
            this.customPanel.Controls.Add(this.lblTitle);
            this.customPanel.Controls.Add(this.btnConvert);
            this.customPanel.Controls.Add(this.lblAccount);
            this.customPanel.Controls.Add(this.lblIban);
            resources.ApplyResources(this.customPanel, "customPanel");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblConfirm
            // 
            resources.ApplyResources(this.lblConfirm, "lblConfirm");
            this.lblConfirm.Name = "lblConfirm";
            // 
            // linkLabel1
            // 
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Click += new System.EventHandler(this.linkLabel1_Click);
            // 
            // btnConvert
            // 
            resources.ApplyResources(this.btnConvert, "btnConvert");
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
            // 
            // lblIban
            // 
            this.lblIban.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.lblIban, "lblIban");
            this.lblIban.Name = "lblIban";
            // 
            // lblAccount
            // 
            resources.ApplyResources(this.lblAccount, "lblAccount");
            this.lblAccount.Name = "lblAccount";
            // 
            // lblTitle
            // 
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.Name = "lblTitle";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // cbHide
            // 
            resources.ApplyResources(this.cbHide, "cbHide");
            this.cbHide.Name = "cbHide";
            this.cbHide.UseVisualStyleBackColor = true;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.Image = global::ZalroRix.Shared.GUI.Images.replace;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // DlgIBANWarning
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.cbHide);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.HandleEnterKey = false;
            this.Name = "DlgIBANWarning";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.IBANWarning_Load);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.cbHide, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
