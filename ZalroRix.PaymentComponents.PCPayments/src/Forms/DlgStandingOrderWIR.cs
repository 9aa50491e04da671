/*
 * Provides a dialog that creates or edits a WIR standing order, or a WIR payment-list item, on top
 * of the DlgStandingOrder base form. The constructors decide what the dialog shows: a Payment or
 * create/update parameter handed to the base, a stored record id with its payment list, or
 * prefilled values for a new order. The Load handler then picks the archive, payment-list,
 * stored-order or beneficiary-lookup path to fill the controls. OK validates the fields, saves
 * through StandingOrder.UpdateStandingOrder or PaymentListItem.UpdatwelleTro, and closes only when
 * a non-empty id comes back. The currency is fixed to "CHW" both for the saved record and for the
 * debit-account check.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.PaymentComponents.PCPayments.Managers;
using ZalroRix.Shared.Core;
using static ZalroRix.Shared.Core.Constants;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Forms;

using EntitySpaces.DynamicQuery;

using SELLAZA.CoreLib;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    public class DlgStandingOrderWIR : DlgStandingOrder
    {
        private IContainer components = null;

        private Button btnPostAddrSearch;

        /// <summary>
        /// Set only by the eight-argument constructor. The Load handler reads them to choose the
        /// beneficiary lookup and where focus goes; empty values skip that lookup.
        /// </summary>
        private Guid beneficiaryID = Guid.Empty;
        private string comReference = string.Empty;
        private string codeLine = string.Empty;
        private string esrAccount = string.Empty;

        private ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddress plzAddress1;
        private ZalroRix.Shared.GUI.Controls.TextBoxes.TBReferenz tbReferenz1;
        private ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag tbBetrag1;
        private Label lblCodeLine;

        /// <summary>
        /// Both list ids start empty, so the record is not tied to a payment list or an EBPP
        /// payment.
        /// </summary>
        public DlgStandingOrderWIR(Payment payment) : base(payment)
        {
            this.PaymentListId = Guid.Empty;
            this.EbppPaymentId = Guid.Empty;

            InitializeComponent();
        }

        public DlgStandingOrderWIR(StandingOrderCreateOrUpdateParam createParam) : base(createParam)
        {
            this.PaymentListId = Guid.Empty;
            this.EbppPaymentId = Guid.Empty;

            InitializeComponent();
        }

        /// <summary>
        /// Opens a stored record by id. The wait cursor covers only InitializeComponent. The record
        /// is read later in the Load handler, where ArchiveMode, PaymentListMode or neither picks
        /// the loader.
        /// </summary>
        public DlgStandingOrderWIR(Guid paymentId, Guid paymentListId)
        {
            Cursor.Current = Cursors.WaitCursor;

            this.modifiedStandingOrderId = paymentId;
            this.PaymentListId = paymentListId;
            this.EbppPaymentId = Guid.Empty;

            InitializeComponent();

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Prefills a new order; the empty modifiedStandingOrderId sends Load down the new-order
        /// branch. InitializeComponent must run first because it creates tbBetrag1 and tbReferenz1.
        /// The reference is shown in display format, while the raw value stays in comReference for
        /// the lookup.
        /// </summary>
        public DlgStandingOrderWIR(string strDebitAccount, string strAccount, double dAmount, string strCurrency, Guid pBeneficiaryID, string strReference, string codeLine, bool addNewDebitAccount)
        {
            this.modifiedStandingOrderId = Guid.Empty;
            this.PaymentListId = Guid.Empty;
            this.EbppPaymentId = Guid.Empty;

            InitializeComponent();

            esrAccount = strAccount;

            tbBetrag1.Betrag = dAmount;

            debitAccount = strDebitAccount;
            beneficiaryID = pBeneficiaryID;
            comReference = strReference;
            this.codeLine = codeLine;

            tbReferenz1.Text = ESRFunc.DisplayFormatRN(strReference);

            this.addNewDebitAccount = addNewDebitAccount;
        }

        /// <summary>
        /// An existing record id wins, then a StandingOrder held by the base, then the prefill
        /// fields. For a new order the debit account is the prefilled one, otherwise the stored
        /// default. The beneficiary comes from beneficiaryID, else from esrAccount, else from a
        /// 27-character comReference. With none of these, only the account is set.
        /// </summary>
        private void DlgStandingOrderWIR_Load(object sender, EventArgs e)
        {
            LoadPeriods();

            lblCodeLine.Text = codeLine;

            if (modifiedStandingOrderId != Guid.Empty)
            {
                if (this.ArchiveMode == true)
                    LoadMaskArchiv();
                else if (this.PaymentListMode == true)
                    LoadMaskPaymentList();
                else
                    LoadMask();
            }
            else
            {
                if (this.StandingOrder != null)
                    LoadMask(StandingOrder);
                else
                {
                    if (debitAccount.Length > 0)
                        cbDebitAccounts1.SelectedAccount = IBANFunc.DisplayFormat(debitAccount);
                    else
                        cbDebitAccounts1.SelectedAccount = Account.GetAccountFromID(DefaultItemFunctions.GetDefaultDebitAccount(), false);

                    if (beneficiaryID != Guid.Empty)
                    {
                        LoadBeneficiary(beneficiaryID);
                        tbReferenz1.Select();
                    }
                    else
                        if (esrAccount.Length > 0)
                    {
                        LoadBeneficiaryByAccount(esrAccount);
                        // Focus goes to the first field still missing. For example, a prefilled
                        // amount of 120.50 with an empty reference puts the cursor in the
                        // reference box, and with both filled OK is selected.
                        if (tbBetrag1.Betrag == 0)
                            tbBetrag1.Select();
                        else
                            if (String.IsNullOrEmpty(tbReferenz1.Text))
                            tbReferenz1.Select();
                        else
                            btnOK.Select();
                    }
                    else
                        if (comReference.Length == 27)
                    {
                        LoadBeneficiary(comReference);
                        if (tbBetrag1.Betrag > 0)
                            btnOK.Select();
                        else
                            tbBetrag1.Select();
                    }
                }
            }

            GuiUtilities.ValidateFormHeight(this);

            // Runs after the branches above so it sees the address they loaded. The address Leave
            // handler and the account-change handler run it again.
            CheckAddressFormat(plzAddress1, btnIso1);
        }

        private void btnPostAddrSearch_Click(object sender, EventArgs e)
        {
            // The search starts from the name or first address line currently typed. On OK the
            // chosen holder fills the address and focus moves to the amount.
            DlgSelectHolder dlgHolder = new DlgSelectHolder(PaymentType.StandingOrder, plzAddress1.Address.GetNameOrAddressLine1(), DlgSelectHolder.SortType.Name);
            if (dlgHolder.ShowDialog() == DialogResult.OK)
            {
                FillPostBeneficiary(dlgHolder.Holder);
                tbBetrag1.Select();
            }
        }

        protected void OnMouseEnterSearch(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }
        protected void OnMouseLeaveSearch(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        protected override double GetAmount()
        {
            // The amount is parsed from the box's text through the string overload, not read from
            // Betrag.
            return this.GetAmount(this.tbBetrag1.Text);
        }

        protected override string GetCurrency()
        {
            // Validate rejects any debit account whose currency is not this same string.
            return "CHW";
        }

        #region Event Handers
        private void btnOK_Click(Object sender, EventArgs e)
        {
            if (Validate() == false)
                return;

            Guid paymentListId = Guid.Empty;

            // The call may set paymentListId by ref; a false result aborts the save with the
            // dialog still open.
            if (this.GetPaymentListIdForPayment(ref paymentListId) == false)
                return;

            // Stored in the base field before either branch saves.
            _beneficiaryAddress = plzAddress1.Address;

            Guid debitAccountId = cbDebitAccounts1.SelectedAccountId;

            // Outside payment-list mode the parameter carries bit 64 when the balance box is
            // ticked, the same bit LoadMask tests when reading back. UpdateStandingOrderParam is
            // applied to it before the save.
            if (PaymentListMode == false)
            {
                //Dauerauftrag
                StandingOrderCreateOrUpdateParam par = new StandingOrderCreateOrUpdateParam()
                {
                    StandingOrderId = modifiedStandingOrderId,
                    PaymentType = PaymentType.StandingOrder,
                    AccountId = debitAccountId,
                    Bookingtext = cbBookingtexts1.Text,
                    Amount = tbBetrag1.Text.ToDecimal(),
                    BenAccount = "WIR-ESR",
                    Currency = this.GetCurrency(),
                    Flags = checkBoxUseInBalance.Checked ? 64 : 0,
                    Abroad = false,
                    ComReference = tbReferenz1.TransferFormat(String.Empty)
                };

                UpdateStandingOrderParam(par);

                affectedDSN = StandingOrder.UpdateStandingOrder(par);
            }
            else
            {
                // In payment-list mode the entry is the list item opened (modifiedStandingOrderId),
                // written to its list as DlgWIR writes one.
                affectedDSN = PaymentListItem.UpdatwelleTro(modifiedStandingOrderId, PaymentListId, PaymentType.WIR, debitAccountId, null,
                    cbBookingtexts1.Text, null, _beneficiaryAddress, "WIR-ESR", string.Empty, string.Empty, string.Empty, this.GetCurrency(),
                    tbBetrag1.Text, tbReferenz1.Text.Trim().Length > 0 ? tbReferenz1.TransferFormat(String.Empty) : string.Empty, string.Empty,
                    checkBoxUseInBalance.Checked ? PaymentFlag.BalanceIsToBeUsed : PaymentFlag.None, false, string.Empty, string.Empty,
                    chbFibu.Checked ? fibudata.lGegenkonto.ToString() : string.Empty, chbFibu.Checked ? fibudata.lSplitkonto[0].ToString() : string.Empty);
            }

            // An empty id means the standing order or the list item was not saved.
            if (affectedDSN == Guid.Empty)
            {
                // Shows a fixed text plus the user context's last error, and keeps the dialog open
                // so the entry can be corrected.
                MessageBox.Show(string.Format("{0}\n{1}", Strings.String5, UserContext.Instance.LastErrorMessage), null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Only a new entry records its debit account as the last one used; edits leave the
            // profile value alone.
            if (modifiedStandingOrderId == Guid.Empty)
                Settings.WriteProfileString("IxsaTro", "LastAccountUsed", debitAccountId.ToString());

            this.FinalizeDialog(DialogResult.OK, cbBookingtexts1.Text);
        }
        #endregion

        #region Events CurrencyTextField
        /// <summary>
        /// Called by tbBetrag1 while roundCHFAmount is set. When RoundAmountTo5 changes the value,
        /// a warning with a do-not-show-again key appears. OK accepts the rounded amount. Cancel
        /// keeps the typed amount and turns rounding off for this dialog and in the profile.
        /// </summary>
        private double tbBetrag1_TBBetragRoundAmount(double amount)
        {
            if (this.roundCHFAmount == true)
            {
                double newAmount = Utilities.RoundAmountTo5(amount);

                if (newAmount != amount)
                {
                    MsgBoxCheck msgCheck = new MsgBoxCheck();

                    if (msgCheck.Show("ShowRoundAmountWarning", DialogResult.OK, Strings.String104, Strings.String160, Strings.String161,
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                    {
                        Settings.WriteProfileBool("IxsaTro", "RoundCHFAmount", false);
                        this.roundCHFAmount = false;
                    }
                    else
                        amount = newAmount;
                }
            }

            return amount;
        }
        #endregion

        /// <summary>
        /// A null holder or a failed address conversion leaves the form unchanged. The booking text
        /// is copied only into an empty field, whereas the load helpers overwrite it.
        /// </summary>
        private void FillPostBeneficiary(Beneficiary ben)
        {
            if (ben != null)
            {
                if (BeneficiaryAddressConversionManager.Convert(ben.BeneficiaryID.Value, ref ben) == true)
                {
                    plzAddress1.Address = ben.GetBeneficiaryAddress();

                    if (this.cbBookingtexts1.Text.Length == 0)
                        this.cbBookingtexts1.Text = ben.Bookingtext;
                }
            }
        }

        private void LoadMask()
        {
            // If Load finds no row, the form stays empty.
            StandingOrder stoOrder = StandingOrder.Get(modifiedStandingOrderId);
            if (stoOrder.Query.Load() == true)
            {
                this.LoadMask(stoOrder);
            }
        }

        protected override void LoadMask(StandingOrder standingOrder)
        {
            // FillCombo runs before the account is selected so that the stored account is in the
            // list. The end-date box is ticked only when LastTime is set, and cleared otherwise so
            // an earlier state does not remain; Invalidate repaints it.
            if (standingOrder == null)
                throw new ArgumentNullException("standingOrder");

            Guid accountId = standingOrder.AccountId.Value;
            string accountNumber = Account.GetAccountFromID(accountId, true);

            cbDebitAccounts1.FillCombo();

            cbDebitAccounts1.SelectedAccount = accountNumber;
            cbDebitAccounts1.SelectedAccountId = accountId;

            if (standingOrder.FirstTime != null)
                dateTimePickerFirstTime.Text = standingOrder.FirstTime.Value.ToShortDateString();

            if (standingOrder.LastTime != null)
            {
                dateTimePickerLastTime.Text = standingOrder.LastTime.Value.ToShortDateString();
                checkBoxLastTime.Checked = true;
                checkBoxLastTime.Invalidate();
            }
            else
            {
                checkBoxLastTime.Checked = false;
                checkBoxLastTime.Invalidate();
            }

            if (standingOrder.LastPer != null)
                lbTxtLastPer.Text = standingOrder.LastPer.Value.ToShortDateString();

            if (standingOrder.NextPer != null)
                lbTxtNextPer.Text = standingOrder.NextPer.Value.ToShortDateString();

            int index = Period.GetIndex(standingOrder.Period);
            comboBoxPeriod.SelectedIndex = index;

            checkBoxActive.Checked = (bool)standingOrder.Active;

            // Bit 64 of Flag drives the balance checkbox; btnOK_Click writes the same bit back.
            checkBoxUseInBalance.Checked = (standingOrder.Flag.GetSafeInt() & 64) == 64;

            tbDescription.Text = standingOrder.Description;

            cbBookingtexts1.Text = standingOrder.Bookingtext;

            plzAddress1.Address = standingOrder.GetBeneficiaryAddress();

            tbBetrag1.Betrag = Convert.ToDouble(standingOrder.Amount);
            tbReferenz1.Text = ESRFunc.DisplayFormatRN(standingOrder.ComReference);
        }

        private void LoadMaskArchiv()
        {
            // Fills only account, booking text, address, amount and reference from the archive row
            // whose PaymentId matches. The period and date controls keep their current state.
            VWArchiv archive = new VWArchiv(KindOfDB.Userdatabase);

            archive.Query.Where(archive.Query.PaymentId.Equal(modifiedStandingOrderId));

            if (archive.Query.Load() == true)
            {
                cbDebitAccounts1.SelectedAccount = archive.Number;
                cbBookingtexts1.Text = archive.Bookingtext;
                plzAddress1.Address = archive.GetBeneficiaryAddress();
                tbBetrag1.Betrag = Convert.ToDouble(archive.Amount);
                tbReferenz1.Text = ESRFunc.DisplayFormatRN(archive.ComReference);
            }
        }

        private void LoadMaskPaymentList()
        {
            // Same fields as the archive loader, read from the payment-list item whose id matches.
            VWPaymentListItem item = new VWPaymentListItem(KindOfDB.Userdatabase);

            item.Query.Where(item.Query.PaymentListItemId.Equal(modifiedStandingOrderId));

            if (item.Query.Load() == true)
            {
                cbDebitAccounts1.SelectedAccount = item.Number;
                cbBookingtexts1.Text = item.Bookingtext;
                plzAddress1.Address = item.GetBeneficiaryAddress();
                tbBetrag1.Betrag = Convert.ToDouble(item.Amount);
                tbReferenz1.Text = ESRFunc.DisplayFormatRN(item.ComReference);
            }
        }

        private bool LoadBeneficiaryByAccount(string strKonto)
        {
            // Returns true only when a WIR standing-order beneficiary is found for the account and
            // its address converts. The Load handler ignores this result.
            Beneficiary ben = Beneficiary.GetBeneficiaryFromAccount(strKonto, DebitAccountType.WIR, PaymentType.StandingOrder);

            if (ben != null)
            {
                if (BeneficiaryAddressConversionManager.Convert(ben.BeneficiaryID.Value, ref ben) == true)
                {
                    plzAddress1.Address = ben.GetBeneficiaryAddress();
                    cbBookingtexts1.Text = ben.Bookingtext;

                    return (true);
                }
            }

            return (false);
        }

        private void LoadBeneficiary(Guid beneficiaryID)
        {
            Beneficiary ben = Beneficiary.GetEntity(beneficiaryID);
            LoadBeneficiaryData(ben);
        }

        private void LoadBeneficiary(string comReference)
        {
            // The second lookup argument is passed empty.
            Beneficiary ben = Beneficiary.GetBeneficiaryFromComReferenceESR(comReference, string.Empty, PaymentType.StandingOrder);
            LoadBeneficiaryData(ben);
        }

        private void LoadBeneficiaryData(Beneficiary ben)
        {
            // Overwrites address and booking text. A null beneficiary or a failed conversion
            // leaves both untouched.
            if (ben != null)
            {
                if (BeneficiaryAddressConversionManager.Convert(ben.BeneficiaryID.Value, ref ben) == true)
                {
                    plzAddress1.Address = ben.GetBeneficiaryAddress();
                    cbBookingtexts1.Text = ben.Bookingtext;
                }
            }
        }

        private bool Validate()
        {
            // This private method hides the inherited Validate(), so the call in btnOK_Click
            // reaches it. Checks stop at the first failure and show a balloon at that control. In
            // list mode the amount may be 0, and the reference is checked only when text was
            // typed, matching the save, which then sends an empty reference.
            if (this.ValidateCommonData() == false)
                return (false);

            if (cbDebitAccounts1.SelectedAccountCurrency != "CHW")
            {
                ShowBalloonMessage(Strings.String282, cbDebitAccounts1);
                return (false);
            }

            if (plzAddress1.Address.LineCount() < 2)
            {
                ShowBalloonMessage(Strings.String280, plzAddress1);
                return (false);
            }

            if (PaymentListMode == false && tbBetrag1.Betrag == 0)
            {
                ShowBalloonMessage(Strings.String39, tbBetrag1);
                return (false);
            }

            if (PaymentListMode == false || tbReferenz1.Text.Trim().Length > 0)
            {
                string msg;

                if (tbReferenz1.ValidateWIR(string.Empty, out msg) == false)
                {
                    ShowBalloonMessage(msg, tbReferenz1);
                    return (false);
                }
            }

            return (true);
        }

        protected override string GetWinFibuDefaultText()
        {
            // Expands the profile template: %ZA becomes a fixed string, %BT the booking text, %KO
            // the reference. The address then fills its own placeholders such as %BE1. With
            // booking text "Rent", the default starts "Rent - " and the rest comes from the
            // address.
            string winFibuDefaultText = Settings.GetProfileString("IxsaTro", "WinFibuBuchungstext", "%BT - %BE1, %BE4");

            winFibuDefaultText = winFibuDefaultText.Replace("%ZA", Strings.String173);
            winFibuDefaultText = winFibuDefaultText.Replace("%BT", cbBookingtexts1.Text);
            winFibuDefaultText = winFibuDefaultText.Replace("%KO", tbReferenz1.Text);

            return plzAddress1.Address.ReplaceFibuDefaultText(winFibuDefaultText);
        }
        #region Events Common
        /// <summary>
        /// Both handlers rerun the format check, so it follows address edits and account changes.
        /// </summary>
        private void plzAddress1_Leave(object sender, EventArgs e)
        {
            CheckAddressFormat(plzAddress1, btnIso1);
        }
        private void cbDebitAccounts1_AccountSelectionChanged(Account account)
        {
            CheckAddressFormat(plzAddress1, btnIso1);
        }
        #endregion

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            // Frees the designer container when disposing, then lets the base release its
            // controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates the amount, reference, address, code-line label and search button and adds them
        /// to the base panelES. Wires the OK, search, rounding, address-leave, account-change and
        /// Load handlers, and limits cbDebitAccounts1 to WIR accounts. Base panel layout is
        /// suspended until the end.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgStandingOrderWIR));
            this.btnPostAddrSearch = new Button();
            this.tbBetrag1 = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag();
            this.tbReferenz1 = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBReferenz();
            this.plzAddress1 = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddress(true);
            this.lblCodeLine = new Label();
            this.panelES.SuspendLayout();
            this.panelHeader.SuspendLayout();
            this.panelStandingOrder.SuspendLayout();
            this.panelCommon.SuspendLayout();
            this.SuspendLayout();
            // 
            // label4
            // 
            this.helpProvider.SetShowHelp(this.label4, (bool)resources.GetObject("label4.ShowHelp"));
            // 
            // label3
            // 
            this.helpProvider.SetShowHelp(this.label3, (bool)resources.GetObject("label3.ShowHelp"));
            // 
            // panelES
            // 
            resources.ApplyResources(this.panelES, "panelES");
            this.panelES.Controls.Add(this.lblCodeLine);
            this.panelES.Controls.Add(this.btnPostAddrSearch);
            this.panelES.Controls.Add(this.plzAddress1);
            this.panelES.Controls.Add(this.tbReferenz1);
            this.panelES.Controls.Add(this.tbBetrag1);
            this.helpProvider.SetShowHelp(this.panelES, (bool)resources.GetObject("panelES.ShowHelp"));
            this.panelES.Controls.SetChildIndex(this.btnIso1, 0);
            this.panelES.Controls.SetChildIndex(this.btnIso2, 0);
            this.panelES.Controls.SetChildIndex(this.tbBetrag1, 0);
            this.panelES.Controls.SetChildIndex(this.tbReferenz1, 0);
            this.panelES.Controls.SetChildIndex(this.plzAddress1, 0);
            this.panelES.Controls.SetChildIndex(this.lblLastInhaber, 0);
            this.panelES.Controls.SetChildIndex(this.lblLastBezeichnung, 0);
            this.panelES.Controls.SetChildIndex(this.btnPostAddrSearch, 0);
            this.panelES.Controls.SetChildIndex(this.lblCodeLine, 0);
            // 
            // cbBookingtexts1
            // 
            this.helpProvider.SetShowHelp(this.cbBookingtexts1, (bool)resources.GetObject("cbBookingtexts1.ShowHelp"));
            // 
            // btnOK
            // 
            this.helpProvider.SetShowHelp(this.btnOK, (bool)resources.GetObject("btnOK.ShowHelp"));
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.helpProvider.SetShowHelp(this.btnCancel, (bool)resources.GetObject("btnCancel.ShowHelp"));
            // 
            // cbDebitAccounts1
            // 
            this.helpProvider.SetShowHelp(this.cbDebitAccounts1, (bool)resources.GetObject("cbDebitAccounts1.ShowHelp"));
            this.cbDebitAccounts1.ShowTypes = DebitAccountType.WIR;
            this.cbDebitAccounts1.AccountSelectionChanged += new ZalroRix.Shared.GUI.Controls.ComboBoxes.AccountSelectionChangedHandler(this.cbDebitAccounts1_AccountSelectionChanged);
            // 
            // lblLastInhaber
            // 
            resources.ApplyResources(this.lblLastInhaber, "lblLastInhaber");
            this.helpProvider.SetShowHelp(this.lblLastInhaber, (bool)resources.GetObject("lblLastInhaber.ShowHelp"));
            // 
            // lblLastBezeichnung
            // 
            resources.ApplyResources(this.lblLastBezeichnung, "lblLastBezeichnung");
            this.helpProvider.SetShowHelp(this.lblLastBezeichnung, (bool)resources.GetObject("lblLastBezeichnung.ShowHelp"));
            // 
            // lbPeriod
            // 
            this.helpProvider.SetShowHelp(this.lbPeriod, (bool)resources.GetObject("lbPeriod.ShowHelp"));
            // 
            // panelHeader
            // 
            this.panelHeader.BackColor = SystemColors.Control;
            this.helpProvider.SetShowHelp(this.panelHeader, (bool)resources.GetObject("panelHeader.ShowHelp"));
            // 
            // panelStandingOrder
            // 
            this.helpProvider.SetShowHelp(this.panelStandingOrder, (bool)resources.GetObject("panelStandingOrder.ShowHelp"));
            // 
            // panelCommon
            // 
            this.helpProvider.SetShowHelp(this.panelCommon, (bool)resources.GetObject("panelCommon.ShowHelp"));
            // 
            // label16
            // 
            this.helpProvider.SetShowHelp(this.label16, (bool)resources.GetObject("label16.ShowHelp"));
            // 
            // comboBoxPeriod
            // 
            this.helpProvider.SetShowHelp(this.comboBoxPeriod, (bool)resources.GetObject("comboBoxPeriod.ShowHelp"));
            // 
            // tbDescription
            // 
            this.helpProvider.SetShowHelp(this.tbDescription, (bool)resources.GetObject("tbDescription.ShowHelp"));
            // 
            // checkBoxActive
            // 
            this.helpProvider.SetShowHelp(this.checkBoxActive, (bool)resources.GetObject("checkBoxActive.ShowHelp"));
            // 
            // dateTimePickerLastTime
            // 
            this.helpProvider.SetShowHelp(this.dateTimePickerLastTime, (bool)resources.GetObject("dateTimePickerLastTime.ShowHelp"));
            // 
            // dateTimePickerFirstTime
            // 
            this.helpProvider.SetShowHelp(this.dateTimePickerFirstTime, (bool)resources.GetObject("dateTimePickerFirstTime.ShowHelp"));
            // 
            // checkBoxLastTime
            // 
            this.helpProvider.SetShowHelp(this.checkBoxLastTime, (bool)resources.GetObject("checkBoxLastTime.ShowHelp"));
            // 
            // checkBoxUseInBalance
            // 
            this.helpProvider.SetShowHelp(this.checkBoxUseInBalance, (bool)resources.GetObject("checkBoxUseInBalance.ShowHelp"));
            // 
            // lbTxtNextPer
            // 
            this.helpProvider.SetShowHelp(this.lbTxtNextPer, (bool)resources.GetObject("lbTxtNextPer.ShowHelp"));
            // 
            // lbTxtLastPer
            // 
            this.helpProvider.SetShowHelp(this.lbTxtLastPer, (bool)resources.GetObject("lbTxtLastPer.ShowHelp"));
            // 
            // btnISO2
            // 
            btnIso2.FlatAppearance.BorderSize = 0;
            btnIso2.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btnIso2.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.helpProvider.SetShowHelp(this.btnIso2, (bool)resources.GetObject("btnIso2.ShowHelp"));

            // btnISO1
            //
            this.btnIso1.FlatAppearance.BorderSize = 0;
            this.btnIso1.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnIso1.FlatAppearance.MouseOverBackColor = Color.Transparent;
            resources.ApplyResources(this.btnIso1, "btnIso1");
            this.helpProvider.SetShowHelp(btnIso1, (bool)resources.GetObject("btnIso1.ShowHelp"));

            // 
            // customPanel
            // 
            this.customPanel.BackColor = SystemColors.Control;
            this.helpProvider.SetShowHelp(this.customPanel, (bool)resources.GetObject("customPanel.ShowHelp"));
            // 
            // btnPostAddrSearch
            // 
            this.btnPostAddrSearch.BackColor = Color.Transparent;
            this.btnPostAddrSearch.FlatAppearance.BorderSize = 0;
            this.btnPostAddrSearch.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnPostAddrSearch.FlatAppearance.MouseOverBackColor = Color.Transparent;
            resources.ApplyResources(this.btnPostAddrSearch, "btnPostAddrSearch");
            this.btnPostAddrSearch.Name = "btnPostAddrSearch";
            this.btnPostAddrSearch.UseVisualStyleBackColor = false;
            this.btnPostAddrSearch.Click += new EventHandler(this.btnPostAddrSearch_Click);
            this.btnPostAddrSearch.MouseEnter += new EventHandler(this.OnMouseEnterSearch);
            this.btnPostAddrSearch.MouseLeave += new EventHandler(this.OnMouseLeaveSearch);

            // 
            // tbBetrag
            // 
            tbBetrag1.AllowNegative = false;
            tbBetrag1.AnzahlNachkommaStellen = 2;
            tbBetrag1.Betrag = 0D;
            tbBetrag1.BetragDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            resources.ApplyResources(this.tbBetrag1, "tbBetrag1");
            this.tbBetrag1.Name = "tbBetrag1";
            this.tbBetrag1.TBBetragRoundAmount += new ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetragRoundAmountHandler(this.tbBetrag1_TBBetragRoundAmount);
            // 
            // tbReferenz
            // 
            resources.ApplyResources(this.tbReferenz1, "tbReferenz1");
            this.tbReferenz1.Name = "tbReferenz1";
            // 
            // plzAddress
            // 
            this.plzAddress1.Address = new StructuredAddress();
            this.plzAddress1.BackColor = SystemColors.Window;
            resources.ApplyResources(this.plzAddress1, "plzAddress1");
            this.plzAddress1.Name = "plzAddress1";
            this.plzAddress1.Leave += new EventHandler(this.plzAddress1_Leave);
            // 
            // lblCodeLine
            // 
            resources.ApplyResources(this.lblCodeLine, "lblCodeLine");
            this.lblCodeLine.Name = "lblCodeLine";
            // 
            // DlgStandingOrderWIR
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.HelpButton = true;
            this.helpProvider.SetHelpNavigator(this, (HelpNavigator)resources.GetObject("$this.HelpNavigator"));
            this.Name = "DlgStandingOrderWIR";
            this.helpProvider.SetShowHelp(this, (bool)resources.GetObject("$this.ShowHelp"));
            this.Load += new EventHandler(this.DlgStandingOrderWIR_Load);
            this.panelES.ResumeLayout(false);
            this.panelES.PerformLayout();
            this.panelHeader.ResumeLayout(false);
            this.panelStandingOrder.ResumeLayout(false);
            this.panelStandingOrder.PerformLayout();
            this.panelCommon.ResumeLayout(false);
            this.panelCommon.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
