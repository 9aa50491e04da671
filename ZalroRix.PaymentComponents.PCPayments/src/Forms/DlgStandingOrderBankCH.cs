using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls.ComboBoxes;
using ZalroRix.Shared.GUI.Controls.TextBoxes;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.PaymentComponents.PCPayments.Managers;
using SELLAZA.CoreLib;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    /// <summary>
    /// Standing order of a domestic bank payment: the beneficiary's IBAN (its bank's clearing number
    /// is taken from it), the beneficiary's address, amount, currency and message, on top of the
    /// period, debit account and booking text of DlgStandingOrder.
    /// </summary>
    public class DlgStandingOrderBankCH : DlgStandingOrder
    {
        private Label lblAccount;
        private TBDictionary tbBankkonto;
        private Label lblBC;
        private Label lblBCNumber;
        private Label lblBeneficiary;
        private TBAddress plzAddress;
        private Label lblAmount;
        private TBBetrag tbBetrag1;
        private Label lblCurrency;
        private CBCurrencies mccbWaehrungen1;
        private Label lblMessage;
        private TBMessage tbMessage;
        private string currency = string.Empty;
        private Guid beneficiaryId = Guid.Empty;

        public DlgStandingOrderBankCH(Payment payment)
            : base(payment)
        {
            InitializeComponent();
        }

        public DlgStandingOrderBankCH(StandingOrderCreateOrUpdateParam createParam)
            : base(createParam)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Edits an existing standing order.
        /// </summary>
        public DlgStandingOrderBankCH(Guid standingOrderId, Guid paymentListId)
        {
            modifiedStandingOrderId = standingOrderId;
            PaymentListId = paymentListId;
            InitializeComponent();
        }

        /// <summary>
        /// A new standing order with preset values (all may be empty).
        /// </summary>
        public DlgStandingOrderBankCH(string strDebitAccount, string strAccount, double dAmount, string strCurrency, bool addNewDebitAccount, Guid beneficiaryId)
        {
            InitializeComponent();
            tbBankkonto.Text = strAccount;
            tbBetrag1.Betrag = dAmount;
            currency = strCurrency;
            debitAccount = strDebitAccount ?? string.Empty;
            this.addNewDebitAccount = addNewDebitAccount;
            this.beneficiaryId = beneficiaryId;
        }

        protected override double GetAmount()
        {
            return GetAmount(tbBetrag1.Text);
        }

        protected override string GetCurrency()
        {
            return GetCurrency(mccbWaehrungen1.Text);
        }

        private void DlgStandingOrderBankCH_Load(object sender, EventArgs e)
        {
            LoadPeriods();
            tbBankkonto.AutoCompleteCustomSource = Beneficiary.GetAutoCompleteAccounts(Constants.PaymentType.BC);
            if (modifiedStandingOrderId != Guid.Empty)
            {
                StandingOrder standingOrder = StandingOrder.Get(modifiedStandingOrderId);
                if (standingOrder.Query.Load())
                    LoadMask(standingOrder);
            }
            else if (StandingOrder != null)
            {
                LoadMask(StandingOrder);
            }
            else
            {
                mccbWaehrungen1.Text = string.IsNullOrEmpty(currency) ? "CHF" : currency;
                cbDebitAccounts1.SelectedAccount = debitAccount.Length > 0
                    ? IBANFunc.DisplayFormat(debitAccount)
                    : Account.GetAccountFromID(DefaultItemFunctions.GetDefaultDebitAccount(), false);
                Beneficiary ben = beneficiaryId != Guid.Empty
                    ? Beneficiary.GetEntity(beneficiaryId)
                    : tbBankkonto.Text.Length > 0 ? Beneficiary.GetBeneficiaryFromAccount(tbBankkonto.Text, DebitAccountType.None, Constants.PaymentType.BC) : null;
                if (ben != null && BeneficiaryAddressConversionManager.Convert(ben.BeneficiaryID.Value, ref ben))
                {
                    tbBankkonto.Text = IBANFunc.DisplayFormat(ben.BenAccount);
                    plzAddress.Address = ben.GetBeneficiaryAddress();
                    cbBookingtexts1.Text = ben.Bookingtext;
                }
                UpdateClearing(null, EventArgs.Empty);
            }
            SetReadOnly();
        }

        protected override void LoadMask(StandingOrder standingOrder)
        {
            if (standingOrder == null)
                throw new ArgumentNullException("standingOrder");
            cbDebitAccounts1.FillCombo();
            cbDebitAccounts1.SelectedAccount = Account.GetAccountFromID((Guid)standingOrder.AccountId, true);
            cbDebitAccounts1.SelectedAccountId = (Guid)standingOrder.AccountId;
            if (standingOrder.FirstTime != null)
                dateTimePickerFirstTime.Value = (DateTime)standingOrder.FirstTime;
            checkBoxLastTime.Checked = standingOrder.LastTime != null;
            if (standingOrder.LastTime != null)
                dateTimePickerLastTime.Value = (DateTime)standingOrder.LastTime;
            if (standingOrder.LastPer != null)
                lbTxtLastPer.Text = ((DateTime)standingOrder.LastPer).ToShortDateString();
            if (standingOrder.NextPer != null)
                lbTxtNextPer.Text = ((DateTime)standingOrder.NextPer).ToShortDateString();
            comboBoxPeriod.SelectedIndex = Period.GetIndex(standingOrder.Period);
            checkBoxActive.Checked = standingOrder.Active == true;
            checkBoxUseInBalance.Checked = (Utilities.GetSafeInt(standingOrder.Flag) & (int)PaymentFlag.BalanceRelevant) == (int)PaymentFlag.BalanceRelevant;
            tbDescription.Text = standingOrder.Description;
            cbBookingtexts1.Text = standingOrder.Bookingtext;
            tbBankkonto.Text = IBANFunc.DisplayFormat(standingOrder.BenAccount);
            plzAddress.Address = standingOrder.GetBeneficiaryAddress();
            tbBetrag1.Betrag = Convert.ToDouble(standingOrder.Amount);
            mccbWaehrungen1.Text = standingOrder.Currency;
            tbMessage.Text = standingOrder.Message;
            lblBCNumber.Text = Payment.ClearingFromAccountOrDatabase(standingOrder.BenAccount, standingOrder.BankBC);
        }

        private void SetReadOnly()
        {
            if (!ReadOnlyMode)
                return;
            foreach (Control control in new Control[] { panelCommon, panelStandingOrder, panelES })
                control.Enabled = false;
            btnOK.Enabled = false;
        }

        private void UpdateClearing(object sender, EventArgs e)
        {
            lblBCNumber.Text = IBANFunc.IsIBAN(tbBankkonto.Text, true) == IBANType.IBAN
                ? IBANFunc.ExtractClearing(tbBankkonto.Text)
                : string.Empty;
        }

        private bool ValidateData()
        {
            if (!ValidateCommonData())
                return false;
            if (tbBankkonto.Text.Trim().Length == 0)
            {
                ShowBalloonMessage(Strings.String356, tbBankkonto);
                return false;
            }
            switch (IBANFunc.IsIBAN(tbBankkonto.Text, true))
            {
                case IBANType.IBAN:
                    tbBankkonto.Text = IBANFunc.DisplayFormat(tbBankkonto.Text);
                    break;
                case IBANType.InvalidIBAN:
                    ShowBalloonMessage(Strings.String223, tbBankkonto);
                    return false;
                default:
                    ShowBalloonMessage(Strings.String55, tbBankkonto);
                    return false;
            }
            if (plzAddress.Address.LineCount() < 2)
            {
                ShowBalloonMessage(Strings.String84, plzAddress);
                return false;
            }
            if (tbMessage.Text.Length > 140)
            {
                ShowBalloonMessage(string.Format(Strings.String85, 140), tbMessage);
                return false;
            }
            if (!PaymentListMode && tbBetrag1.Betrag == 0)
            {
                ShowBalloonMessage(Strings.String53, tbBetrag1);
                return false;
            }
            if (mccbWaehrungen1.Text.Length != 3)
            {
                ShowBalloonMessage(Strings.String54, mccbWaehrungen1);
                return false;
            }
            return true;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!ValidateData())
                return;
            Guid debitAccountId = cbDebitAccounts1.SelectedAccountId;
            _beneficiaryAddress = plzAddress.Address;
            PaymentFlag paymentFlag = checkBoxUseInBalance.Checked ? PaymentFlag.BalanceRelevant : PaymentFlag.None;
            if (!PaymentListMode)
            {
                StandingOrderCreateOrUpdateParam createParam = new StandingOrderCreateOrUpdateParam
                {
                    StandingOrderId = modifiedStandingOrderId,
                    PaymentType = Constants.PaymentType.BC,
                    AccountId = debitAccountId,
                    Bookingtext = cbBookingtexts1.Text,
                    Amount = tbBetrag1.BetragDecimal,
                    BenAccount = IBANFunc.TransferFormat(tbBankkonto.Text),
                    BankBC = int.TryParse(lblBCNumber.Text, out int bc) ? bc : 0,
                    Message = tbMessage.Text,
                    Currency = GetCurrency(),
                    Flags = (int)paymentFlag,
                    Abroad = false
                };
                UpdateStandingOrderParam(createParam);
                affectedDSN = StandingOrder.UpdateStandingOrder(createParam);
            }
            if (EbppMode)
                EbppPayment.LinkToPayment(EbppPaymentId, affectedDSN);
            if (affectedDSN == Guid.Empty)
            {
                MessageBox.Show(string.Format("{0}\n{1}", Strings.String5, UserContext.Instance.LastErrorMessage), null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (modifiedStandingOrderId == Guid.Empty)
                Settings.WriteProfileString("IxsaTro", "LastAccountUsed", debitAccountId.ToString());
            FinalizeDialog(DialogResult.OK, cbBookingtexts1.Text);
        }

        private void InitializeComponent()
        {
            lblAccount = new Label { Location = new Point(8, 10), Size = new Size(120, 20), Name = "lblAccount", Text = "Konto (IBAN):" };
            tbBankkonto = new TBDictionary { Location = new Point(136, 8), Size = new Size(230, 20), Name = "tbBankkonto", AutoCompleteMode = AutoCompleteMode.SuggestAppend, AutoCompleteSource = AutoCompleteSource.CustomSource };
            lblBC = new Label { Location = new Point(376, 10), Size = new Size(30, 20), Name = "lblBC", Text = "BC:" };
            lblBCNumber = new Label { Location = new Point(410, 10), Size = new Size(60, 20), Name = "lblBCNumber" };
            lblBeneficiary = new Label { Location = new Point(8, 38), Size = new Size(120, 20), Name = "lblBeneficiary", Text = "Begünstigter:" };
            plzAddress = new TBAddress { Location = new Point(136, 36), Size = new Size(334, 110), Name = "plzAddress" };
            lblAmount = new Label { Location = new Point(8, 156), Size = new Size(120, 20), Name = "lblAmount", Text = "Betrag:" };
            tbBetrag1 = new TBBetrag { Location = new Point(136, 154), Size = new Size(110, 20), Name = "tbBetrag1" };
            lblCurrency = new Label { Location = new Point(256, 156), Size = new Size(60, 20), Name = "lblCurrency", Text = "Währung:" };
            mccbWaehrungen1 = new CBCurrencies { Location = new Point(320, 153), Size = new Size(80, 24), Name = "mccbWaehrungen1" };
            lblMessage = new Label { Location = new Point(8, 184), Size = new Size(120, 20), Name = "lblMessage", Text = "Mitteilung:" };
            tbMessage = new TBMessage { Location = new Point(136, 182), Size = new Size(334, 50), Name = "tbMessage", Multiline = true };
            plzAddress.Address = new StructuredAddress { CountryCode = "CH", Type = AddressType.Structured };
            tbBankkonto.TextChanged += UpdateClearing;

            panelES.SuspendLayout();
            panelES.Controls.AddRange(new Control[] { lblAccount, tbBankkonto, lblBC, lblBCNumber, lblBeneficiary, plzAddress, lblAmount, tbBetrag1, lblCurrency, mccbWaehrungen1, lblMessage, tbMessage });
            panelES.ResumeLayout(false);
            Text = "Dauerauftrag Bankzahlung Inland";
            Name = "DlgStandingOrderBankCH";
            btnOK.Click += btnOK_Click;
            Load += DlgStandingOrderBankCH_Load;
        }
    }
}
