/*
 * Lets the user pick a debit account for a given besrId, limiting the combo box to ESR accounts or
 * to bank, post and Wir accounts depending on the requested type. The constructor runs after
 * InitializeComponent, so its ShowTypes and ShowAccountsWithEsrInfo settings replace the designer
 * values. The Load handler then preselects the account id that was passed in. When the combo box
 * asks for a new account, a DlgAccount opens with matching type limits. A valid OK copies the
 * selection into the fields that AccountId and AccountNumber expose.
 */
namespace ZalroRix.PaymentComponents.PCAccounts.Forms
{
    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.DAL.DalUserData;
    using ZalroRix.Shared.GUI.Controls;
    using ZalroRix.Shared.GUI.Forms;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class DlgSelectDebitAccount : DlgParent
    {
        private DebitAccountType accountType;
        private string accountNumber = string.Empty;
        private Guid accountId = Guid.Empty;
        private string besrId;
        private IContainer components;
        private Label label1;
        private ZalroRix.Shared.GUI.Controls.ComboBoxes.CBDebitAccounts cbDebitAccounts1;
        private GlassButton btnCancel;
        private GlassButton btnOk;

        public DlgSelectDebitAccount(DebitAccountType accountType, Guid accountId, string bankClearingNo, string besrId)
        {
            this.InitializeComponent();
            this.accountType = accountType;
            this.besrId = besrId;
            this.accountId = accountId;
            this.cbDebitAccounts1.ShowAccountsWithEsrInfo = false;
            if (accountType == DebitAccountType.ESR)
            {
                this.label1.Text = string.Format(Strings.String150, besrId);
                this.cbDebitAccounts1.ShowTypes = DebitAccountType.ESR;
            }
            else
            {
                this.label1.Text = string.Format(Strings.String43, besrId);
                this.cbDebitAccounts1.ShowTypes = DebitAccountType.BankAccount | DebitAccountType.PostAccount | DebitAccountType.WirAccount;
            }
            this.cbDebitAccounts1.BankClearingNo = bankClearingNo;
        }

        /// <summary>
        /// Handles the combo box's new-account request. It returns the new account's IBANAccount
        /// after a confirmed DlgAccount, or an empty string if the user cancels. For ESR it forbids
        /// bank and Wir accounts, and otherwise post accounts. Cash accounts and the ESR tab are
        /// off in both cases.
        /// </summary>
        private string cbDebitAccounts1_EventNewAccount()
        {
            DlgAccount account = new DlgAccount(false)
            {
                EsrInfo = this.besrId,
                HideEsrTab = true,
                AllowCashAccount = false
            };
            if (this.accountType == DebitAccountType.ESR)
            {
                account.AllowBankAccount = false;
                account.AllowWirAccount = false;
            }
            else
            {
                account.AllowPostAccount = false;
            }
            account.FormTitle = Strings.String23;
            account.IntroText = Strings.String151;
            if (account.ShowDialog() == DialogResult.OK)
            {
                // Raised with AddedAccountDSN before returning, so account lists elsewhere are
                // told that an account was added.
                EventCenter.FireExternalAccountListModified(account.AddedAccountDSN);
                return account.IBANAccount;
            }
            return string.Empty;
        }

        /// <summary>
        /// btnOk carries DialogResult OK, so without VetoClosing the form would close with no
        /// account chosen; the balloon points at the combo box instead. Until this succeeds,
        /// AccountNumber stays empty and AccountId keeps the constructor value.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (this.cbDebitAccounts1.SelectedAccountId == Guid.Empty)
            {
                base.ShowBalloonMessage(Strings.String152, this.cbDebitAccounts1);
                base.VetoClosing = true;
            }
            else
            {
                this.accountId = this.cbDebitAccounts1.SelectedAccountId;
                this.accountNumber = this.cbDebitAccounts1.SelectedAccount;
            }
        }

        private void DlgSelectDebitAccount_Load(object sender, EventArgs e)
        {
            this.cbDebitAccounts1.SelectedAccountId = this.accountId;
        }

        public Guid AccountId
        {
            get
            {
                return this.accountId;
            }
        }

        public string AccountNumber
        {
            get
            {
                return this.accountNumber;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgSelectDebitAccount));
            this.cbDebitAccounts1 = new ZalroRix.Shared.GUI.Controls.ComboBoxes.CBDebitAccounts();
            this.label1 = new Label();
            this.btnCancel = new GlassButton();
            this.btnOk = new GlassButton();
            this.customPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            this.customPanel.BackColor = SystemColors.Control;
            this.customPanel.Controls.Add(this.label1);
            this.customPanel.Controls.Add(this.cbDebitAccounts1);
            resources.ApplyResources(this.customPanel, "customPanel");
            // 
            // cbDebitAccounts1
            // 
            this.cbDebitAccounts1.AddNewAccountMember = true;
            resources.ApplyResources(this.cbDebitAccounts1, "cbDebitAccounts1");
            this.cbDebitAccounts1.BackColor = Color.Transparent;
            this.cbDebitAccounts1.Name = "cbDebitAccounts1";
            this.cbDebitAccounts1.SelectedAccount = "";
            this.cbDebitAccounts1.SelectedAccountId = new Guid("00000000-0000-0000-0000-000000000000");
            this.cbDebitAccounts1.ShowAccountsWithEsrInfo = true;
            this.cbDebitAccounts1.ShowTypes = DebitAccountType.BankAccount | DebitAccountType.PostAccount | DebitAccountType.WirAccount;
            this.cbDebitAccounts1.EventNewAccount += new ZalroRix.Shared.GUI.Controls.ComboBoxes.EventNewAccount(this.cbDebitAccounts1_EventNewAccount);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // DlgSelectDebitAccount
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Name = "DlgSelectDebitAccount";
            this.Load += new EventHandler(this.DlgSelectDebitAccount_Load);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.customPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
