/*
 * Dialog for creating or editing a standing order, payment list item or archived payment that
 * moves money from a chosen debit account to a target account. The constructors only store ids or
 * preset values, and the Load handler then decides where the fields come from: the archive view,
 * the payment list view, a stored standing order, a passed StandingOrder object or the presets.
 * Choosing a debit account sets the Visible flags of typePanel and pbWir. ValidateData uses those
 * flags to pick the validation path, and btnOK_Click uses them to pick the payment type.
 * btnOK_Click saves through StandingOrder.UpdateStandingOrder, or through
 * PaymentListItem.UpdatwelleTro in payment-list mode. The shared fields modifiedStandingOrderId,
 * PaymentListId, currency and the beneficiary address link these steps.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.ComboBoxes;
using ZalroRix.Shared.GUI.Controls.TextBoxes;
using ZalroRix.Shared.GUI.Forms;

using EntitySpaces.Core;
using SELLAZA.CoreLib;
using DocHandlerInterface;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
  /// <summary>
  /// Builds on DlgStandingOrder, which supplies the debit account combo, booking texts, period,
  /// date and active controls, and the mode properties this dialog branches on.
  /// </summary>
  public class DlgStandingOrderAccountTransfer : DlgStandingOrder
  {
    private System.ComponentModel.IContainer components;
    private Label lblAccount;
    private TBMessage tbMessage;
    private TBBetrag tbBetrag1;
    private Label label8;
    private Label label7;
    private Label label10;
    private CBCurrencies mccbWaehrungen1;
    /// <summary>
    /// Currency passed by the preset constructor and read by the Load handler; btnOK_Click
    /// overwrites it with the combo's currency just before saving.
    /// </summary>
    private string currency = string.Empty;
    private Panel typePanel;
    private Label label14;
    private FocusedRadioButton rbBank;
    private FocusedRadioButton rbZAInland;
    private Label lblEigenhaendig;
    private CheckBox chbEigenhaendig;
    private PictureBox pbWir;
    /// <summary>
    /// Beneficiary passed by the preset constructor; Guid.Empty means none, and the Load handler
    /// then falls back to a lookup by account number.
    /// </summary>
    private Guid beneficiaryId = Guid.Empty;
    protected Label lblBeneficiaryAddress;
    protected Label lblBeneficiaryBezeichnung;
    private Label label11;
    private Label label9;
    private Label lblBankkontoDescription;
    private Button btnAccountSearch;
    private TBDictionary tbBankkonto;
    private Label lblBC;
    protected Label lblBCNumber;

    /// <summary>
    /// Clears the list and EBPP ids before building the controls; the Payment itself goes to the
    /// base constructor.
    /// </summary>
    public DlgStandingOrderAccountTransfer(Payment payment)
      : base(payment)
    {
      PaymentListId = Guid.Empty;
      EbppPaymentId = Guid.Empty;
      InitializeComponent();
    }

    /// <summary>
    /// Same as the Payment constructor, but hands the create/update parameters to the base.
    /// </summary>
    public DlgStandingOrderAccountTransfer(StandingOrderCreateOrUpdateParam createParam)
      : base(createParam)
    {
      PaymentListId = Guid.Empty;
      EbppPaymentId = Guid.Empty;
      InitializeComponent();
    }

    /// <summary>
    /// Dialog for editing a existing standing order only
    /// </summary>
    /// <param name="paymentId">Standing order id of standing order which should be load</param>
    /// <param name="paymentListId">Payment list id where paymentid belong to</param>
    public DlgStandingOrderAccountTransfer(Guid paymentId, Guid paymentListId)
    {
      // The wait cursor covers only control construction and is reset to the default right after
      // InitializeComponent.
      System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
      // A non-empty id makes the Load handler read stored data instead of using presets.
      modifiedStandingOrderId = paymentId;
      PaymentListId = paymentListId;
      EbppPaymentId = Guid.Empty;
      InitializeComponent();
      System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
    }

    /// <summary>
    /// Used to create a new order with preset values; the fields are applied later in the Load
    /// handler, so currency and debit account are only stored here.
    /// </summary>
    public DlgStandingOrderAccountTransfer(string strDebitAccount, string strAccount, double dAmount, string strCurrency, bool addNewDebitAccount, Guid beneficiaryId)
    {
      modifiedStandingOrderId = Guid.Empty;
      PaymentListId = Guid.Empty;
      EbppPaymentId = Guid.Empty;
      InitializeComponent();
      // Controls exist only after InitializeComponent, so the account and amount presets must be
      // written after it.
      tbBankkonto.Text = strAccount;
      tbBetrag1.Betrag = dAmount;
      currency = strCurrency;
      debitAccount = strDebitAccount;
      this.addNewDebitAccount = addNewDebitAccount;
      this.beneficiaryId = beneficiaryId;
    }


    private void DlgInternerÜbertrag_Load(object sender, System.EventArgs e)
    {
      PerformanceLog("DlgInternerÜbertrag_Load", "Entry");
      // Periods are loaded first so that comboBoxPeriod already has entries when LoadMask sets its
      // SelectedIndex.
      LoadPeriods();
      // Autocomplete offers account numbers of beneficiaries stored for bank transfers (CHINTRAN).
      tbBankkonto.AutoCompleteCustomSource = Beneficiary.GetAutoCompleteAccounts(Constants.PaymentType.CHINTRAN);

      // A stored id wins over a passed StandingOrder object. The same id is treated as an archive
      // payment id in archive mode, as a list item id in payment-list mode and as a standing order
      // id otherwise.
      if (modifiedStandingOrderId != Guid.Empty)
      {
        if (ArchiveMode)
        {
          LoadMaskArchiv();
        }
        else if (PaymentListMode)
        {
          LoadMaskPaymentList();
        }
        else
        {
          LoadMask();
        }
      }
      else if (StandingOrder != null)
      {
        LoadMask(StandingOrder);
      }
      else
      {
        // New order with no stored data: falls back to CHF when the caller passed no currency, and
        // to the default debit account when no debit account number was passed.
        mccbWaehrungen1.Text = string.IsNullOrEmpty(currency) ? "CHF" : currency;

        // A passed debit account number is shown in display format; an empty one selects the
        // default debit account.
        if (debitAccount.Length > 0)
        {
          cbDebitAccounts1.SelectedAccount = IBANFunc.DisplayFormat(debitAccount);
        }
        else
        {
          // The default debit account is stored as an id, so it is turned into an account number
          // before being selected.
          cbDebitAccounts1.SelectedAccount = Account.GetAccountFromID(DefaultItemFunctions.GetDefaultDebitAccount(), false);
        }

        if (beneficiaryId != Guid.Empty)
        {
          LoadBeneficiary(beneficiaryId);
          // A beneficiary given by id wins over the passed account number. With CHW the debit side
          // is forced to Wir; with no target account number a Post debit account is preferred, and
          // the order then goes out as a domestic payment slip.
          if (currency == "CHW")
          {
            EnsureDebitType(DebitAccountType.Wir);
          }
          else if (tbBankkonto.Text.Length == 0)
          {
            if (EnsureDebitType(DebitAccountType.Post))
            {
              rbZAInland.Checked = true;
            }
          }
        }
        else if (currency == "CHW") // dont chang the order of these tests, currency is important
        {
          // With CHW and no beneficiary id, the debit side is switched to Wir first. Only then is
          // the beneficiary looked up by the preset account number, and the combo is refilled with
          // Wir accounts only.
          EnsureDebitType(DebitAccountType.Wir);
          if (tbBankkonto.Text.Length > 0)
          {
            LoadBeneficiary(tbBankkonto.Text);
          }
          // ShowTypes also limits the account search dialog opened by btnAccountSearch_Click, so
          // in CHW mode it offers only Wir accounts.
          cbDebitAccounts1.ShowTypes = DebitAccountType.Wir;
          cbDebitAccounts1.FillCombo();
        }
        else if (tbBankkonto.Text.Length > 0)
        {
          LoadBeneficiary(tbBankkonto.Text);
        }
      }
      PerformanceLog("DlgBankCH_Load", "Exit");
    }


    /// <summary>
    /// Reads the amount from the amount box text through the base's parsing helper.
    /// </summary>
    protected override double GetAmount()
    {
      return GetAmount(tbBetrag1.Text);
    }

    /// <summary>
    /// Reads the currency from the combo text through the base's helper; btnOK_Click relies on this
    /// for the saved currency.
    /// </summary>
    protected override string GetCurrency()
    {
      return GetCurrency(mccbWaehrungen1.Text);
    }


    private void btnOK_Click(object sender, System.EventArgs e)
    {
      PerformanceLog("btnOK_Click", "Entry");
      // Nothing is saved unless every check passes; the validators show their own balloon or
      // message box and may rewrite the account field.
      if (!ValidateData())
      {
        return;
      }
      PerformanceLog("btnOK_Click", "ValidateData done");
      Guid beneficiarysPaymentListId = Guid.Empty;
      // Returns without saving when the base reports false for the payment list lookup.
      if (!GetPaymentListIdForPayment(ref beneficiarysPaymentListId))
      {
        return;
      }

      // The selected debit account id is read once and used both for the account lookup and for
      // the saved order.
      Guid debitAccountId = cbDebitAccounts1.SelectedAccountId;

      // set paymenttype and fix to zv or bank
      Constants.PaymentType paymentType = Constants.PaymentType.INTERNALTRANSFER;
      Account debitAccount = Account.GetAccount(KindOfDB.UserData, debitAccountId);

      // find beneficiary and copy new address to external account
      AccountCollection accounts = Account.GetAccountsByNr(tbBankkonto.Text, true, false);
      if (accounts != null && accounts.Count > 0)
      {
        _beneficiaryAddress = accounts[0].GetHolderAddress();
      }
      else if (debitAccount != null)
      {
        _beneficiaryAddress = debitAccount.GetHolderAddress();
      }

      PaymentFlag paymentFlag = PaymentFlag.None;
      // Flags start empty and are built up bit by bit; the balance-relevant bit is added for every
      // payment type, so it must stay after the type-specific branch.
      if (typePanel.Visible && rbZAInland.Checked)
      {
        paymentType = Constants.PaymentType.CHVIREMENT;
        // A payment slip has no target account, so the clearing number and account field are
        // cleared. BenAccount and BankBC are therefore saved empty, matching ValidatePostPayment,
        // which skips these fields for slips.
        lblBCNumber.Text = string.Empty;
        tbBankkonto.Text = string.Empty;
        // PU_Eigenhaendig is set only when the slip option box is checked.
        paymentFlag |= chbEigenhaendig.Checked ? PaymentFlag.PU_Eigenhaendig : PaymentFlag.None;
        if (DebitIsSepa)
        {
          paymentFlag |= PaymentFlag.None;
        }
      }
      else
      {
        // pbWir is visible only for Wir debit accounts. For example, a Post debit account with
        // rbBank checked keeps INTERNALTRANSFER, while a Wir debit account saves WIR.
        if (pbWir.Visible)
        {
          paymentType = Constants.PaymentType.WIR;
        }
        paymentFlag |= PaymentFlag.None;
      }

      //save balance relevant flag
      paymentFlag |= checkBoxUseInBalance.Checked ? PaymentFlag.BalanceRelevant : PaymentFlag.None;

      // The field is refreshed from the combo so the saved currency matches what is shown, not the
      // constructor preset.
      currency = GetCurrency();

      PerformanceLog("btnOK_Click", "Before saving payment");
      // In payment-list mode the list item opened (modifiedStandingOrderId) is saved instead of a
      // standing order.
      if (!PaymentListMode)
      {
        StandingOrderCreateOrUpdateParam createParam = new StandingOrderCreateOrUpdateParam();
        // modifiedStandingOrderId is Guid.Empty for new orders and the loaded id when editing.
        createParam.StandingOrderId = modifiedStandingOrderId;
        createParam.PaymentType = paymentType;
        createParam.AccountId = debitAccountId;
        createParam.Bookingtext = cbBookingtexts1.Text;
        // The amount is converted from the box text with 0.0m as the default value.
        createParam.Amount = StringEx.ToDecimal(tbBetrag1.Text, 0.0m);
        // TransferFormat stores the account in transfer form; LoadMask shows it again through
        // DisplayFormat.
        createParam.BenAccount = IBANFunc.TransferFormat(tbBankkonto.Text);
        // The clearing number label is converted to an integer; for payment slips it was cleared
        // above.
        createParam.BankBC = StringEx.ToInteger(lblBCNumber.Text);
        createParam.Message = tbMessage.Text;
        createParam.Currency = currency;
        // The flag bits are stored as an int; LoadMask tests BalanceRelevant and PU_Eigenhaendig
        // against this same field.
        createParam.Flags = (int)paymentFlag;
        createParam.Abroad = false;
        // The base's UpdateStandingOrderParam runs after the fields here are set and before the
        // save call.
        UpdateStandingOrderParam(createParam);
        affectedDSN = StandingOrder.UpdateStandingOrder(createParam);
      }
      else
      {
        // The list path passes the amount as text, and passes the bookkeeping counter account and
        // first split account only when chbFibu is checked; otherwise those arguments are empty
        // strings.
        affectedDSN = PaymentListItem.UpdatwelleTro(modifiedStandingOrderId, PaymentListId, paymentType, debitAccountId, null, cbBookingtexts1.Text,
          null, _beneficiaryAddress, IBANFunc.TransferFormat(tbBankkonto.Text), lblBCNumber.Text, string.Empty, string.Empty, currency, tbBetrag1.Text,
          string.Empty, tbMessage.Text, paymentFlag, false, string.Empty, string.Empty,
          chbFibu.Checked ? fibudata.lGegenkonto.ToString() : string.Empty, chbFibu.Checked ? fibudata.lSplitkonto[0].ToString() : string.Empty);
      }
      PerformanceLog("btnOK_Click", "Saving payment done");

      if (EbppMode)
      {
        // In EBPP mode, the EBPP payment id is linked to the id returned by the save.
        EbppPayment.LinkToPayment(EbppPaymentId, affectedDSN);
      }

      // An empty id means the save failed; the dialog stays open and shows the last error message.
      if (affectedDSN == Guid.Empty)
      {
        MessageBox.Show(string.Format("{0}\n{1}", Strings.String5, UserContext.Instance.LastErrorMessage), null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      // The last used debit account is only remembered for new orders, not when an existing one is
      // edited.
      if (modifiedStandingOrderId == Guid.Empty)
      {
        // Stored in the IxsaTro profile under LastAccountUsed as the Guid string of the debit
        // account.
        Settings.WriteProfileString("IxsaTro", "LastAccountUsed", debitAccountId.ToString());
      }
      PerformanceLog("btnOK_Click", "Before freshing up basedata");
      PerformanceLog("btnOK_Click", "Freshing up basedata done");
      // Closes with DialogResult.OK and hands the booking text to the base.
      FinalizeDialog(System.Windows.Forms.DialogResult.OK, cbBookingtexts1.Text);
      PerformanceLog("btnOK_Click", "Exit");
    }

    /// <summary>
    /// Loads the standing order by modifiedStandingOrderId; when nothing is found the mask stays
    /// empty.
    /// </summary>
    private void LoadMask()
    {
      PerformanceLog("LoadMask", "Entry");
      StandingOrder standingOrder = StandingOrder.Get(modifiedStandingOrderId);
      // The mask is filled only when the query finds a row.
      if (standingOrder.Query.Load())
      {
        PerformanceLog("LoadMask", "Standing order read");
        LoadMask(standingOrder);
      }
      PerformanceLog("LoadMask", "Exit");
    }


    /// <summary>
    /// Fills the mask from a stored standing order. Throws when standingOrder is null. The period
    /// index, the balance-relevant bit and the personal-delivery bit are all read back from the
    /// same fields btnOK_Click writes.
    /// </summary>
    protected override void LoadMask(StandingOrder standingOrder)
    {
      if (standingOrder == null)
      {
        throw new ArgumentNullException("standingOrder");
      }
      // The stored AccountId is cast to Guid; the account number for display is looked up from the
      // same id.
      Guid accountId = (Guid)standingOrder.AccountId;
      string accountNr = Account.GetAccountFromID((Guid)standingOrder.AccountId, true);
      // The combo is refilled before selection so the stored account is among its items; both
      // number and id are set so either property reads back correctly.
      cbDebitAccounts1.FillCombo();
      cbDebitAccounts1.SelectedAccount = accountNr;
      cbDebitAccounts1.SelectedAccountId = accountId;

      if (standingOrder.FirstTime != null)
      {
        // Dates are shown in the current culture's short date format.
        dateTimePickerFirstTime.Text = ((DateTime)standingOrder.FirstTime).ToShortDateString();
      }
      if (standingOrder.LastTime != null)
      {
        dateTimePickerLastTime.Text = ((DateTime)standingOrder.LastTime).ToShortDateString();
        // The box state follows whether an end date is stored, and the box is invalidated so it
        // redraws at once.
        checkBoxLastTime.Checked = true;
        checkBoxLastTime.Invalidate();
      }
      else
      {
        checkBoxLastTime.Checked = false;
        checkBoxLastTime.Invalidate();
      }
      if (standingOrder.LastPer != null)
      {
        lbTxtLastPer.Text = ((DateTime)standingOrder.LastPer).ToShortDateString();
      }
      if (standingOrder.NextPer != null)
      {
        lbTxtNextPer.Text = ((DateTime)standingOrder.NextPer).ToShortDateString();
      }
      // Period.GetIndex turns the stored period into a combo index; this only works because
      // LoadPeriods already ran in the Load handler.
      int iPeriodIndex = Period.GetIndex(standingOrder.Period);
      comboBoxPeriod.SelectedIndex = iPeriodIndex;
      checkBoxActive.Checked = (bool)standingOrder.Active;
      // Tests just the BalanceRelevant bit of the flag field; a null flag counts as zero, so the
      // box is cleared.
      checkBoxUseInBalance.Checked = (((Utilities.GetSafeInt(standingOrder.Flag)) & ((int)PaymentFlag.BalanceRelevant)) == ((int)PaymentFlag.BalanceRelevant));

      tbDescription.Text = standingOrder.Description;
      cbBookingtexts1.Text = standingOrder.Bookingtext;
      tbBankkonto.Text = IBANFunc.DisplayFormat(standingOrder.BenAccount);
      tbBetrag1.Betrag = Convert.ToDouble(standingOrder.Amount);
      tbMessage.Text = standingOrder.Message;
      // The target account description comes from the first own account with that number.
      AccountCollection accounts = Account.GetAccountsByNr(standingOrder.BenAccount, true, false);
      if (accounts.Count > 0)
      {
        lblBankkontoDescription.Text = accounts[0].Description;
      }
      mccbWaehrungen1.Text = standingOrder.Currency;
      lblBeneficiaryAddress.Text = standingOrder.GetBeneficiaryAddress().ToDisplayText(Environment.NewLine);
      // The shown clearing number is derived from the target account number and the stored BankBC.
      lblBCNumber.Text = Payment.ClearingFromAccountOrDatabase(standingOrder.BenAccount, standingOrder.BankBC);
      // Only bank transfers and domestic payment slips set the radio buttons; other stored types
      // leave the designer default, with Bank checked.
      switch (standingOrder.StandingOrderType)
      {
        case (short)Constants.PaymentType.CHINTRAN:
          rbBank.Checked = true;
          break;
        case (short)Constants.PaymentType.CHVIREMENT:
          rbZAInland.Checked = true;
          // The PU_Eigenhaendig bit is read back only for payment slips; a null flag leaves the
          // box unchecked.
          chbEigenhaendig.Checked = standingOrder.Flag.HasValue && (standingOrder.Flag.Value & (int)PaymentFlag.PU_Eigenhaendig) == (int)PaymentFlag.PU_Eigenhaendig;
          break;
      }
    }

    /// <summary>
    /// Fills payment mask with values
    /// </summary>
    private void LoadMaskPaymentList()
    {
      // Reads the payment list item whose id equals modifiedStandingOrderId; period, dates and the
      // active flag are not loaded on this path.
      VWPaymentListItem paymentListItems = new VWPaymentListItem(KindOfDB.UserData);
      paymentListItems.Query.Where(paymentListItems.Query.PaymentListItemId.Equal(modifiedStandingOrderId));

      if (paymentListItems.Query.Load())
      {
        // The debit account is selected by number here, not by id as in LoadMask.
        cbDebitAccounts1.SelectedAccount = paymentListItems.Number;
        cbBookingtexts1.Text = paymentListItems.Bookingtext;
        tbBankkonto.Text = IBANFunc.DisplayFormat(paymentListItems.BenAccount);
        lblBeneficiaryAddress.Text = paymentListItems.GetBeneficiaryAddress().ToDisplayText(Environment.NewLine);
        lblBCNumber.Text = Payment.ClearingFromAccountOrDatabase(paymentListItems.BenAccount, paymentListItems.BankBC);
        tbBetrag1.Betrag = Convert.ToDouble(paymentListItems.Amount);
        tbMessage.Text = paymentListItems.Message;
        mccbWaehrungen1.Text = paymentListItems.Currency;

        // Like LoadMask, only CHINTRAN and CHVIREMENT change the radio buttons.
        switch (paymentListItems.PaymentType)
        {
          case (short)Constants.PaymentType.CHINTRAN:
            rbBank.Checked = true;
            break;
          case (short)Constants.PaymentType.CHVIREMENT:
            rbZAInland.Checked = true;
            chbEigenhaendig.Checked = paymentListItems.Flag.HasValue && (paymentListItems.Flag.Value & (int)PaymentFlag.PU_Eigenhaendig) == (int)PaymentFlag.PU_Eigenhaendig;
            break;
        }
      }
    }

    /// <summary>
    /// Fills payment mask with values (Used for Archive)
    /// </summary>
    private void LoadMaskArchiv()
    {
      // Same filling as LoadMaskPaymentList, but from the archive view, matched by PaymentId.
      VWArchiv paymentListItems = new VWArchiv(KindOfDB.UserData);

      paymentListItems.Query.Where(paymentListItems.Query.PaymentId.Equal(modifiedStandingOrderId));

      if (paymentListItems.Query.Load())
      {
        cbDebitAccounts1.SelectedAccount = paymentListItems.Number;
        cbBookingtexts1.Text = paymentListItems.Bookingtext;
        tbBankkonto.Text = IBANFunc.DisplayFormat(paymentListItems.BenAccount);
        lblBeneficiaryAddress.Text = paymentListItems.GetBeneficiaryAddress().ToDisplayText(Environment.NewLine);
        lblBCNumber.Text = Payment.ClearingFromAccountOrDatabase(paymentListItems.BenAccount, paymentListItems.BankBC);
        tbBetrag1.Betrag = Convert.ToDouble(paymentListItems.Amount);
        tbMessage.Text = paymentListItems.Message;
        mccbWaehrungen1.Text = paymentListItems.Currency;

        switch (paymentListItems.PaymentType)
        {
          case (short)Constants.PaymentType.CHINTRAN:
            rbBank.Checked = true;
            break;
          case (short)Constants.PaymentType.CHVIREMENT:
            rbZAInland.Checked = true;
            chbEigenhaendig.Checked = paymentListItems.Flag.HasValue && (paymentListItems.Flag.Value & (int)PaymentFlag.PU_Eigenhaendig) == (int)PaymentFlag.PU_Eigenhaendig;
            break;
        }
      }
    }


    /// <summary>
    /// Common checks run first; the rest is chosen by the debit account type: Post, then Wir, then
    /// bank. The branch order follows the Visible flags set in
    /// cbDebitAccounts1_AccountSelectionChanged.
    /// </summary>
    private bool ValidateData()
    {
      // The base's common checks run first; when they fail, no type-specific check runs.
      if (!ValidateCommonData())
      {
        return false;
      }
      // typePanel is visible only for Post debit accounts.
      if (typePanel.Visible)
      {
        if (!ValidatePostPayment())
        {
          return false;
        }
      }
      else if (pbWir.Visible)
      {
        if (!ValidateWirPayment())
        {
          return false;
        }
      }
      else
      {
        if (!ValidateBankPayment())
        {
          return false;
        }
      }
      return true;
    }

    private bool ValidateBankPayment()
    {
      // Checks run in a fixed order, and the first failure puts a balloon on the control concerned
      // and stops.
      if (tbBankkonto.Text.Length == 0)
      {
        ShowBalloonMessage(Strings.String356, tbBankkonto);
        return false;
      }
      // "0" counts as a missing clearing number, the same as an empty label.
      if (lblBCNumber.Text.Length == 0 || lblBCNumber.Text == "0")
      {
        ShowBalloonMessage(Strings.String83, lblBCNumber);
        return false;
      }
      // When the debit bank uses the IBAN converter, the entered number may be turned into an
      // IBAN. A converted number is written back and validation stops, so the user sees it and has
      // to confirm with OK again.
      if (BankFeature.IBANConverterForCredit(Account.GetBcFromAccount(KindOfDB.UserData, cbDebitAccounts1.SelectedAccountId)))
      {
        // FormatOk continues with the next checks; Converted writes the new number back and stops;
        // Canceled stops silently; the other two results show an error. Any other result also
        // continues.
        switch (IBANToolDialogInterface.IBAN_Convert(tbBankkonto.Text, lblBCNumber.Text, out var convertedNr))
        {
          case IBANToolInterface.IBANToolResponse.IbanConv_FormatOk:
            break;
          case IBANToolInterface.IBANToolResponse.IbanConv_Converted: tbBankkonto.Text = IBANFunc.DisplayFormat(convertedNr);
            return false;
          case IBANToolInterface.IBANToolResponse.IbanConv_Canceled:
            return false;
          case IBANToolInterface.IBANToolResponse.IbanConv_NotConverted: ShowBalloonMessage(Strings.String55, tbBankkonto);
            return false;
          case IBANToolInterface.IBANToolResponse.IbanConv_NativePZBad: ShowBalloonMessage(Strings.String112, tbBankkonto);
            return false;
        }
      }
      else
      {
        // A correct IBAN is reformatted for display and checking goes on; IBAN_not and IBAN_wrong
        // show different messages and stop.
        switch (IBANFunc.IsIBAN(tbBankkonto.Text))
        {
          case IBANType.IBAN_correct:
            tbBankkonto.Text = IBANFunc.DisplayFormat(tbBankkonto.Text);
            break;
          case IBANType.IBAN_not:
            ShowBalloonMessage(Strings.String223, tbBankkonto);
            return false;
          case IBANType.IBAN_wrong:
            ShowBalloonMessage(Strings.String55, tbBankkonto);
            return false;
        }
      }

      // The beneficiary address needs at least two non-empty lines; otherwise the user is asked to
      // complete the account in DlgAccount.
      if (AddressParts(lblBeneficiaryAddress.Text).Length < 2)
      {
        MessageBox.Show(Strings.String357, Strings.String252, MessageBoxButtons.OK, MessageBoxIcon.Information);
        if (!AskBeneficiaryAddress())
        {
          return false;
        }
      }
      // Bank and Wir payments allow at most 120 message characters; the Post path allows 140.
      if (tbMessage.Text.Length > 120)
      {
        ShowBalloonMessage(string.Format(Strings.String85, 120), tbMessage);
        return false;
      }
      // A zero amount is only accepted in payment-list mode.
      if (!PaymentListMode && tbBetrag1.Betrag == 0)
      {
        ShowBalloonMessage(Strings.String53, tbBetrag1);
        return false;
      }
      // The currency code must be exactly three characters long, for example CHF or CHW.
      if (mccbWaehrungen1.Text.Length != 3)
      {
        ShowBalloonMessage(Strings.String54, mccbWaehrungen1);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Opens the account dialog for the target account and re-reads its holder address afterwards.
    /// Returns false when the account is not found or the address still has fewer than two lines;
    /// only on success are listeners told that the external account list changed.
    /// </summary>
    private bool AskBeneficiaryAddress()
    {
      // The target account is looked up by its text, which is passed for both the number and the
      // second lookup argument.
      Guid accountId = Account.GetAccountId(KindOfDB.UserData, tbBankkonto.Text, tbBankkonto.Text, true);
      if (accountId != Guid.Empty)
      {
        DlgAccount dlgAccount = new DlgAccount(accountId);
        // The dialog result is ignored, and the address is read again whatever the user did.
        dlgAccount.ShowDialog();

        Account account = Account.GetAccount(KindOfDB.UserData, accountId);
        lblBeneficiaryAddress.Text = account.GetHolderAddress().ToDisplayText(Environment.NewLine);
        if (AddressParts(lblBeneficiaryAddress.Text).Length < 2)
        {
          return false;
        }
        // The list-changed event fires only when the address now has at least two lines.
        EventCenter.FireExternalAccountListModified(accountId);
        return true;
      }
      return false;
    }

    /// <summary>
    /// Same as ValidateBankPayment without the clearing number check, since a Wir debit account
    /// sets a fixed clearing number itself.
    /// </summary>
    private bool ValidateWirPayment()
    {
      if (tbBankkonto.Text.Length == 0)
      {
        ShowBalloonMessage(Strings.String356, tbBankkonto);
        return false;
      }

      // Unlike the bank path, FormatOk has no case here. It ends the switch, so validation
      // continues just as it does for any unlisted result.
      if (BankFeature.IBANConverterForCredit(Account.GetBcFromAccount(KindOfDB.UserData, cbDebitAccounts1.SelectedAccountId)))
      {
        switch (IBANToolDialogInterface.IBAN_Convert(tbBankkonto.Text, lblBCNumber.Text, out var convertedNr))
        {
          case IBANToolInterface.IBANToolResponse.IbanConv_Converted: tbBankkonto.Text = IBANFunc.DisplayFormat(convertedNr);
            return false;
          case IBANToolInterface.IBANToolResponse.IbanConv_Canceled:
            return false;
          case IBANToolInterface.IBANToolResponse.IbanConv_NotConverted: ShowBalloonMessage(Strings.String55, tbBankkonto);
            return false;
          case IBANToolInterface.IBANToolResponse.IbanConv_NativePZBad: ShowBalloonMessage(Strings.String112, tbBankkonto);
            return false;
        }
      }
      else
      {
        switch (IBANFunc.IsIBAN(tbBankkonto.Text))
        {
          case IBANType.IBAN_correct:
            tbBankkonto.Text = IBANFunc.DisplayFormat(tbBankkonto.Text);
            break;
          case IBANType.IBAN_not:
            ShowBalloonMessage(Strings.String223, tbBankkonto);
            return false;
          case IBANType.IBAN_wrong:
            ShowBalloonMessage(Strings.String55, tbBankkonto);
            return false;
        }
      }

      if (AddressParts(lblBeneficiaryAddress.Text).Length < 2)
      {
        MessageBox.Show(Strings.String357, Strings.String252, MessageBoxButtons.OK, MessageBoxIcon.Information);
        if (!AskBeneficiaryAddress())
        {
          return false;
        }
      }
      // The message limit of 120 characters matches the bank path.
      if (tbMessage.Text.Length > 120)
      {
        ShowBalloonMessage(string.Format(Strings.String85, 120), tbMessage);
        return false;
      }
      // As on the other paths, a zero amount is rejected outside payment-list mode.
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

    /// <summary>
    /// For a payment slip (rbZAInland) only address, message, amount and currency rules apply;
    /// account, clearing number and IBAN are checked only when rbBank is checked. The currency
    /// length is also only checked for Bank, because a payment slip always uses CHF.
    /// </summary>
    private bool ValidatePostPayment()
    {
      // When rbBank is checked, the account, clearing number and IBAN checks are the same as in
      // ValidateBankPayment.
      if (rbBank.Checked)
      {
        if (tbBankkonto.Text.Length == 0)
        {
          ShowBalloonMessage(Strings.String356, tbBankkonto);
          return false;
        }
        if (lblBCNumber.Text.Length == 0 || lblBCNumber.Text == "0")
        {
          ShowBalloonMessage(Strings.String83, lblBCNumber);
          return false;
        }
        if (BankFeature.IBANConverterForCredit(Account.GetBcFromAccount(KindOfDB.UserData, cbDebitAccounts1.SelectedAccountId)))
        {
          switch (IBANToolDialogInterface.IBAN_Convert(tbBankkonto.Text, lblBCNumber.Text, out var convertedNr))
          {
            case IBANToolInterface.IBANToolResponse.IbanConv_FormatOk:
              break;
            case IBANToolInterface.IBANToolResponse.IbanConv_Converted: tbBankkonto.Text = IBANFunc.DisplayFormat(convertedNr);
              return false;
            case IBANToolInterface.IBANToolResponse.IbanConv_Canceled:
              return false;
            case IBANToolInterface.IBANToolResponse.IbanConv_NotConverted: ShowBalloonMessage(Strings.String55, tbBankkonto);
              return false;
            case IBANToolInterface.IBANToolResponse.IbanConv_NativePZBad: ShowBalloonMessage(Strings.String112, tbBankkonto);
              return false;
          }
        }
        else
        {
          switch (IBANFunc.IsIBAN(tbBankkonto.Text))
          {
            case IBANType.IBAN_correct:
              tbBankkonto.Text = IBANFunc.DisplayFormat(tbBankkonto.Text);
              break;
            case IBANType.IBAN_not:
              ShowBalloonMessage(Strings.String223, tbBankkonto);
              return false;
            case IBANType.IBAN_wrong:
              ShowBalloonMessage(Strings.String55, tbBankkonto);
              return false;
          }
        }
      }

      if (AddressParts(lblBeneficiaryAddress.Text).Length < 2)
      {
        MessageBox.Show(Strings.String357, Strings.String252, MessageBoxButtons.OK, MessageBoxIcon.Information);
        if (!AskBeneficiaryAddress())
        {
          return false;
        }
      }
      // 140 Zeichen da neu der QR-Receipt unterstützt wird, 120 Zeichen sind für den QR-Receipt nicht erlaubt
      if (tbMessage.Text.Length > 140)
      {
        ShowBalloonMessage(string.Format(Strings.String85, 140), tbMessage);
        return false;
      }
      // For example, a list item with amount 0 passes this check, while a standing order with
      // amount 0 does not.
      if (!PaymentListMode && tbBetrag1.Betrag == 0)
      {
        ShowBalloonMessage(Strings.String53, tbBetrag1);
        return false;
      }
      if (rbBank.Checked && mccbWaehrungen1.Text.Length != 3)
      {
        ShowBalloonMessage(Strings.String54, mccbWaehrungen1);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Looks up a beneficiary by account number as a bank transfer; nothing changes when none is
    /// found.
    /// </summary>
    private void LoadBeneficiary(string strKonto)
    {
      // Only a found beneficiary changes the mask; LoadBeneficiaryEx fills in its clearing number
      // and booking text.
      var beneficiary = Beneficiary.GetBeneficiaryFromAccount(strKonto, DebitAccountType.Nothing, Constants.PaymentType.CHINTRAN);
      if (beneficiary != null)
      {
        LoadBeneficiaryEx(beneficiary);
      }
    }

    /// <summary>
    /// Load Beneficiary by beneficiary id
    /// </summary>
    private void LoadBeneficiary(Guid beneficiaryId)
    {
      // Lookup by id; an unknown id leaves the mask as it is.
      var beneficiary = Beneficiary.GetEntity(beneficiaryId);
      if (beneficiary != null)
      {
        LoadBeneficiaryEx(beneficiary);
      }
    }

    /// <summary>
    /// Loads beneficiary data into the mask
    /// </summary>
    private void LoadBeneficiaryEx(Beneficiary ben)
    {
      // Only the clearing number and booking text are overwritten; the account field, address and
      // amount stay unchanged.
      lblBCNumber.Text = ben.BankBC.ToString();
      cbBookingtexts1.Text = ben.Bookingtext;
    }

    /// <summary>
    /// Reuses the radio-button handler so the Post layout matches the current radio choice.
    /// </summary>
    private void PreparePost()
    {
      // The handler ignores its arguments, so passing a null sender is enough to apply the layout
      // for the current radio state.
      rbPostZA_CheckedChanged(null, new EventArgs());
    }

    private void PrepareBank()
    {
      // Non-Post debit accounts have no slip choice, so all target account controls are shown
      // whatever state the radio buttons are in.
      tbBankkonto.Visible = true; // hier ist das rbBank = Account
      lblBCNumber.Visible = true;
      btnAccountSearch.Visible = true;
      lblAccount.Visible = true;
      lblBC.Visible = true;
    }

    /// <summary>
    /// Wired to both radio buttons, so it runs twice per switch; the result depends only on the
    /// final Checked state. A payment slip forces CHF and disables the currency box.
    /// </summary>
    private void rbPostZA_CheckedChanged(object sender, EventArgs e)
    {
      // Target account controls show only for a bank transfer, and the PU_Eigenhaendig box shows
      // only for a payment slip.
      tbBankkonto.Visible = rbBank.Checked;
      lblBCNumber.Visible = rbBank.Checked;
      btnAccountSearch.Visible = rbBank.Checked;
      lblAccount.Visible = rbBank.Checked;
      lblBC.Visible = rbBank.Checked;
      chbEigenhaendig.Visible = rbZAInland.Checked;
      lblEigenhaendig.Visible = rbZAInland.Checked;
      mccbWaehrungen1.Enabled = rbBank.Checked;
      if (rbZAInland.Checked)
      {
        mccbWaehrungen1.Text = "CHF";
      }
    }


    protected override void OnHelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // When the online FAQ is shown, the event is cancelled so the default help does not open as
      // well.
      if (OnlineFAQManager.ShowFAQ(this))
      {
        e.Cancel = true;
      }
    }


    /// <summary>
    /// Called by the amount box to round CHF amounts to 5 Rappen, e.g. 12.33 becomes 12.35. When
    /// the user cancels the warning, rounding is turned off for good in the profile and the amount
    /// stays unchanged.
    /// </summary>
    private double tbBetrag1_TBBetragRoundAmount(double amount)
    {
      // Rounding applies only to CHF and only while roundCHFAmount is still enabled; any other
      // currency returns the amount unchanged.
      if (mccbWaehrungen1.Text == "CHF" && roundCHFAmount)
      {
        double newAmount = Utilities.RoundAmountTo5(amount);
        // Already-rounded amounts, for example 12.35, skip the warning and are returned as they
        // are.
        if (newAmount != amount)
        {
          MsgBoxCheck msgBox = new MsgBoxCheck();
          // OK takes the rounded value; Cancel keeps the entered amount and turns rounding off.
          if (msgBox.Show("ShowRoundAmountWarning", DialogResult.OK, Strings.String104, Strings.String160, Strings.String161, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
          {
            Settings.WriteProfileBool("IxsaTro", "RoundCHFAmount", false);
            roundCHFAmount = false;
          }
          else
          {
            amount = newAmount;
          }
        }
      }
      return amount;
    }

    /// <summary>
    /// Fills the booking text template. %ZA is the payment kind, %KO the target account (empty for
    /// payment slips), %BT the booking text and %BE1-%BE4 the first four address lines. Missing
    /// lines become empty, e.g. a two-line address leaves %BE3 and %BE4 empty.
    /// </summary>
    protected override string GetWinFibuDefaultText()
    {
      // The template comes from the IxsaTro profile key WinFibuBuchungstext, with "%BT - %BE1,
      // %BE4" as its default.
      string strBookingtext = Settings.GetProfileString("IxsaTro", "WinFibuBuchungstext", "%BT - %BE1, %BE4");
      if (typePanel.Visible && rbZAInland.Checked)
      {
        // A payment slip gets its own payment kind text and an empty %KO, because it has no target
        // account.
        strBookingtext = strBookingtext.Replace("%ZA", Strings.String174);
        strBookingtext = strBookingtext.Replace("%KO", string.Empty);
      }
      else
      {
        strBookingtext = strBookingtext.Replace("%ZA", Strings.String172);
        strBookingtext = strBookingtext.Replace("%KO", tbBankkonto.Text);
      }
      strBookingtext = strBookingtext.Replace("%BT", cbBookingtexts1.Text);
      // Empty lines are dropped, so a blank line in the address moves later lines up one
      // placeholder.
      string[] strAddressParts = lblBeneficiaryAddress.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
      if (strAddressParts != null && strAddressParts.Length >= 1)
      {
        strBookingtext = strBookingtext.Replace("%BE1", strAddressParts[0]);
      } else
      {
        strBookingtext = strBookingtext.Replace("%BE1", string.Empty);
      }
      if (strAddressParts != null && strAddressParts.Length >= 2)
      {
        strBookingtext = strBookingtext.Replace("%BE2", strAddressParts[1]);
      } else
      {
        strBookingtext = strBookingtext.Replace("%BE2", string.Empty);
      }
      if (strAddressParts != null && strAddressParts.Length >= 3)
      {
        strBookingtext = strBookingtext.Replace("%BE3", strAddressParts[2]);
      } else
      {
        strBookingtext = strBookingtext.Replace("%BE3", string.Empty);
      }
      if (strAddressParts != null && strAddressParts.Length >= 4)
      {
        strBookingtext = strBookingtext.Replace("%BE4", strAddressParts[3]);
      } else
      {
        strBookingtext = strBookingtext.Replace("%BE4", string.Empty);
      }
      return strBookingtext;
    }

    private void cbDebitAccounts1_AccountSelectionChanged(Account account)
    {
      // A null account changes nothing, so the previous layout and currency stay.
      if (account == null)
      {
        return;
      }
      // The debit account type decides which part of the form is active: Post shows the
      // bank/payment-slip choice, Wir shows the WIR logo and locks the currency. ValidateData and
      // btnOK_Click read these Visible flags to pick the validation path and the payment type, so
      // they must be set before anything else here.
      pbWir.Visible = account.Type == (int)DebitAccountType.Wir;
      typePanel.Visible = account.Type == (int)DebitAccountType.Post;

      // Post accounts return early; PreparePost sets visibility and currency from the radio
      // buttons, and the currency lock below must not override that.
      if (account.Type == (int)DebitAccountType.Post)
      {
        PreparePost();
        return;
      }
      else if (account.Type == (int)DebitAccountType.Wir)
      {
        // A Wir debit account always pays in CHW with a fixed clearing number, and the currency
        // box is disabled below so the user cannot change it.
        mccbWaehrungen1.Text = "CHW";
        lblBCNumber.Text = "8391";
      }
      else if (mccbWaehrungen1.Text == "CHW")
      {
        // Leaving a Wir account turns CHW back into CHF; other currencies, for example EUR, are
        // kept.
        mccbWaehrungen1.Text = "CHF";
      }

      // Only Wir accounts lock the currency; Post accounts returned earlier and got their currency
      // state from the radio handler.
      mccbWaehrungen1.Enabled = (account.Type != (int)DebitAccountType.Wir); // Wir-Account immer WIR
      // PrepareBank re-shows the target account controls, which a previous Post slip layout may
      // have hidden.
      PrepareBank();
    }


    /// <summary>
    /// Takes account, description, holder address and clearing number from the chosen own account.
    /// The search is limited to the account types shown in the debit combo.
    /// </summary>
    private void btnAccountSearch_Click(object sender, EventArgs e)
    {
      // The search dialog offers only the account types the debit combo currently shows, so after
      // the CHW setup only Wir accounts appear.
      DlgSelectInternalAccount selectInternalAccount = new DlgSelectInternalAccount(null, cbDebitAccounts1.ShowTypes);
      if (selectInternalAccount.ShowDialog() == DialogResult.OK)
      {
        // On OK, the account, description, holder address and clearing number all come from the
        // chosen account, replacing whatever a beneficiary lookup had set.
        tbBankkonto.Text = IBANFunc.DisplayFormat(selectInternalAccount.SelectedAccountNr);
        lblBankkontoDescription.Text = selectInternalAccount.SelectedDescription;
        lblBeneficiaryBezeichnung.Text = selectInternalAccount.SelectedDescription;
        lblBeneficiaryAddress.Text = selectInternalAccount.SelectedAccountHolderAddress.ToDisplayText(Environment.NewLine);
        lblBCNumber.Text = selectInternalAccount.SelectedBC;
      }
    }
    /// <summary>
    /// Splits the beneficiary address label into lines and drops empty ones; the validators need at
    /// least two lines.
    /// </summary>
    private string[] AddressParts(string address)
    {
      return lblBeneficiaryAddress.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
    }


    #region Windows Form Designer generated code
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Disposes the component container only on explicit disposal, then lets the base release its
      // own resources.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgStandingOrderAccountTransfer));
      this.tbMessage = new TBMessage();
      this.lblAccount = new Label();
      this.label7 = new Label();
      this.label8 = new Label();
      this.label10 = new Label();
      this.mccbWaehrungen1 = new CBCurrencies();
      this.tbBetrag1 = new TBBetrag();
      this.typePanel = new Panel();
      this.lblEigenhaendig = new Label();
      this.chbEigenhaendig = new CheckBox();
      this.label14 = new Label();
      this.rbZAInland = new FocusedRadioButton();
      this.rbBank = new FocusedRadioButton();
      this.pbWir = new PictureBox();
      this.lblBeneficiaryAddress = new System.Windows.Forms.Label();
      this.lblBeneficiaryBezeichnung = new System.Windows.Forms.Label();
      this.label9 = new System.Windows.Forms.Label();
      this.label11 = new System.Windows.Forms.Label();
      this.lblBankkontoDescription = new System.Windows.Forms.Label();
      this.btnAccountSearch = new System.Windows.Forms.Button();
      this.tbBankkonto = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBDictionary();
      this.lblBC = new System.Windows.Forms.Label();
      this.lblBCNumber = new System.Windows.Forms.Label();
      this.panelES.SuspendLayout();
      this.panelHeader.SuspendLayout();
      this.panelStandingOrder.SuspendLayout();
      this.panelCommon.SuspendLayout();
      this.typePanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pbWir)).BeginInit();
      this.SuspendLayout();
      // 
      // label4
      // 
      resources.ApplyResources(this.label4, "label4");
      this.helpProvider.SetShowHelp(this.label4, ((bool)(resources.GetObject("label4.ShowHelp"))));
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.helpProvider.SetShowHelp(this.label3, ((bool)(resources.GetObject("label3.ShowHelp"))));
      // 
      // panelES
      // 
      this.panelES.BackColor = System.Drawing.Color.White;
      this.panelES.BackgroundImage = global::ZalroRix.Shared.Core.Images.bc;
      resources.ApplyResources(this.panelES, "panelES");
      this.panelES.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panelES.Controls.Add(this.lblBCNumber);
      this.panelES.Controls.Add(this.lblBeneficiaryAddress);
      this.panelES.Controls.Add(this.lblBeneficiaryBezeichnung);
      this.panelES.Controls.Add(this.pbWir);
      this.panelES.Controls.Add(this.label10);
      this.panelES.Controls.Add(this.typePanel);
      this.panelES.Controls.Add(this.lblBC);
      this.panelES.Controls.Add(this.lblAccount);
      this.panelES.Controls.Add(this.label8);
      this.panelES.Controls.Add(this.mccbWaehrungen1);
      this.panelES.Controls.Add(this.tbBetrag1);
      this.panelES.Controls.Add(this.label7);
      this.panelES.Controls.Add(this.tbMessage);
      this.helpProvider.SetShowHelp(this.panelES, ((bool)(resources.GetObject("panelES.ShowHelp"))));
      this.panelES.Controls.SetChildIndex(this.tbMessage, 0);
      this.panelES.Controls.SetChildIndex(this.label7, 0);
      this.panelES.Controls.SetChildIndex(this.tbBetrag1, 0);
      this.panelES.Controls.SetChildIndex(this.mccbWaehrungen1, 0);
      this.panelES.Controls.SetChildIndex(this.label8, 0);
      this.panelES.Controls.SetChildIndex(this.lblAccount, 0);
      this.panelES.Controls.SetChildIndex(this.lblBC, 0);
      this.panelES.Controls.SetChildIndex(this.typePanel, 0);
      this.panelES.Controls.SetChildIndex(this.label10, 0);
      this.panelES.Controls.SetChildIndex(this.pbWir, 0);
      this.panelES.Controls.SetChildIndex(this.lblBeneficiaryBezeichnung, 0);
      this.panelES.Controls.SetChildIndex(this.lblBeneficiaryAddress, 0);
      this.panelES.Controls.SetChildIndex(this.lblLastBezeichnung, 0);
      this.panelES.Controls.SetChildIndex(this.lblLastInhaber, 0);
      this.panelES.Controls.SetChildIndex(this.lblBCNumber, 0);
      // 
      // cbBookingtexts1
      // 
      resources.ApplyResources(this.cbBookingtexts1, "cbBookingtexts1");
      this.helpProvider.SetShowHelp(this.cbBookingtexts1, ((bool)(resources.GetObject("cbBookingtexts1.ShowHelp"))));
      // 
      // btnOK
      // 
      this.helpProvider.SetShowHelp(this.btnOK, ((bool)(resources.GetObject("btnOK.ShowHelp"))));
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // btnCancel
      // 
      this.helpProvider.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
      // 
      // cbDebitAccounts1
      // 
      this.helpProvider.SetShowHelp(this.cbDebitAccounts1, ((bool)(resources.GetObject("cbDebitAccounts1.ShowHelp"))));
      this.cbDebitAccounts1.AccountSelectionChanged += new ZalroRix.Shared.GUI.Controls.ComboBoxes.AccountSelectionChangedHandler(this.cbDebitAccounts1_AccountSelectionChanged);
      // 
      // lblLastInhaber
      // 
      resources.ApplyResources(this.lblLastInhaber, "lblLastInhaber");
      this.helpProvider.SetShowHelp(this.lblLastInhaber, ((bool)(resources.GetObject("lblLastInhaber.ShowHelp"))));
      // 
      // lblLastBezeichnung
      // 
      resources.ApplyResources(this.lblLastBezeichnung, "lblLastBezeichnung");
      this.helpProvider.SetShowHelp(this.lblLastBezeichnung, ((bool)(resources.GetObject("lblLastBezeichnung.ShowHelp"))));
      // 
      // lbPeriod
      // 
      this.helpProvider.SetShowHelp(this.lbPeriod, ((bool)(resources.GetObject("lbPeriod.ShowHelp"))));
      // 
      // panelHeader
      // 
      this.panelHeader.BackColor = System.Drawing.SystemColors.Control;
      this.helpProvider.SetShowHelp(this.panelHeader, ((bool)(resources.GetObject("panelHeader.ShowHelp"))));
      resources.ApplyResources(this.panelHeader, "panelHeader");
      // 
      // panelStandingOrder
      // 
      this.helpProvider.SetShowHelp(this.panelStandingOrder, ((bool)(resources.GetObject("panelStandingOrder.ShowHelp"))));
      resources.ApplyResources(this.panelStandingOrder, "panelStandingOrder");
      // 
      // panelCommon
      // 
      this.panelCommon.Controls.Add(this.btnAccountSearch);
      this.panelCommon.Controls.Add(this.tbBankkonto);
      this.panelCommon.Controls.Add(this.lblBankkontoDescription);
      this.panelCommon.Controls.Add(this.label11);
      this.panelCommon.Controls.Add(this.label9);
      this.helpProvider.SetShowHelp(this.panelCommon, ((bool)(resources.GetObject("panelCommon.ShowHelp"))));
      resources.ApplyResources(this.panelCommon, "panelCommon");
      this.panelCommon.Controls.SetChildIndex(this.label3, 0);
      this.panelCommon.Controls.SetChildIndex(this.label9, 0);
      this.panelCommon.Controls.SetChildIndex(this.label11, 0);
      this.panelCommon.Controls.SetChildIndex(this.lblBankkontoDescription, 0);
      this.panelCommon.Controls.SetChildIndex(this.tbBankkonto, 0);
      this.panelCommon.Controls.SetChildIndex(this.btnAccountSearch, 0);
      this.panelCommon.Controls.SetChildIndex(this.label4, 0);
      this.panelCommon.Controls.SetChildIndex(this.cbBookingtexts1, 0);
      this.panelCommon.Controls.SetChildIndex(this.cbDebitAccounts1, 0);
      this.panelCommon.Controls.SetChildIndex(this.label16, 0);
      // 
      // label16
      // 
      this.helpProvider.SetShowHelp(this.label16, ((bool)(resources.GetObject("label16.ShowHelp"))));
      // 
      // comboBoxPeriod
      // 
      this.helpProvider.SetShowHelp(this.comboBoxPeriod, ((bool)(resources.GetObject("comboBoxPeriod.ShowHelp"))));
      // 
      // tbDescription
      // 
      this.helpProvider.SetShowHelp(this.tbDescription, ((bool)(resources.GetObject("tbDescription.ShowHelp"))));
      // 
      // checkBoxActive
      // 
      this.helpProvider.SetShowHelp(this.checkBoxActive, ((bool)(resources.GetObject("checkBoxActive.ShowHelp"))));
      // 
      // dateTimePickerLastTime
      // 
      this.helpProvider.SetShowHelp(this.dateTimePickerLastTime, ((bool)(resources.GetObject("dateTimePickerLastTime.ShowHelp"))));
      // 
      // dateTimePickerFirstTime
      // 
      this.helpProvider.SetShowHelp(this.dateTimePickerFirstTime, ((bool)(resources.GetObject("dateTimePickerFirstTime.ShowHelp"))));
      // 
      // checkBoxLastTime
      // 
      this.helpProvider.SetShowHelp(this.checkBoxLastTime, ((bool)(resources.GetObject("checkBoxLastTime.ShowHelp"))));
      // 
      // checkBoxUseInBalance
      // 
      this.helpProvider.SetShowHelp(this.checkBoxUseInBalance, ((bool)(resources.GetObject("checkBoxUseInBalance.ShowHelp"))));
      // 
      // lbTxtNextPer
      // 
      this.helpProvider.SetShowHelp(this.lbTxtNextPer, ((bool)(resources.GetObject("lbTxtNextPer.ShowHelp"))));
      // 
      // lbTxtLastPer
      // 
      this.helpProvider.SetShowHelp(this.lbTxtLastPer, ((bool)(resources.GetObject("lbTxtLastPer.ShowHelp"))));
      // 
      // customPanel
      // 
      this.customPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(229)))), ((int)(((byte)(230)))));
      this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
      // 
      // tbMessage
      // 
      this.tbMessage.AcceptsReturn = true;
      resources.ApplyResources(this.tbMessage, "tbMessage");
      this.tbMessage.Name = "tbMessage";
      // 
      // lblAccount
      // 
      resources.ApplyResources(this.lblAccount, "lblAccount");
      this.lblAccount.BackColor = System.Drawing.Color.Transparent;
      this.lblAccount.Name = "lblAccount";
      // 
      // label7
      // 
      resources.ApplyResources(this.label7, "label7");
      this.label7.BackColor = System.Drawing.Color.Transparent;
      this.label7.Name = "label7";
      // 
      // label8
      // 
      resources.ApplyResources(this.label8, "label8");
      this.label8.BackColor = System.Drawing.Color.Transparent;
      this.label8.Name = "label8";
      // 
      // label10
      // 
      resources.ApplyResources(this.label10, "label10");
      this.label10.BackColor = System.Drawing.Color.Transparent;
      this.label10.Name = "label10";
      // 
      // mccbWaehrungen1
      // 
      resources.ApplyResources(this.mccbWaehrungen1, "mccbWaehrungen1");
      this.mccbWaehrungen1.BackColor = System.Drawing.Color.Transparent;
      this.mccbWaehrungen1.Name = "mccbWaehrungen1";
      // 
      // tbBetrag1
      // 
      this.tbBetrag1.AllowNegative = false;
      this.tbBetrag1.AnzahlNachkommaStellen = 2;
      this.tbBetrag1.Betrag = 0D;
      this.tbBetrag1.BetragDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      resources.ApplyResources(this.tbBetrag1, "tbBetrag1");
      this.tbBetrag1.Name = "tbBetrag1";
      this.tbBetrag1.TBBetragRoundAmount += new ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetragRoundAmountHandler(this.tbBetrag1_TBBetragRoundAmount);
      // 
      // typePanel
      // 
      this.typePanel.BackColor = System.Drawing.Color.Transparent;
      this.typePanel.Controls.Add(this.lblEigenhaendig);
      this.typePanel.Controls.Add(this.chbEigenhaendig);
      this.typePanel.Controls.Add(this.label14);
      this.typePanel.Controls.Add(this.rbZAInland);
      this.typePanel.Controls.Add(this.rbBank);
      resources.ApplyResources(this.typePanel, "typePanel");
      this.typePanel.Name = "typePanel";
      // 
      // lblEigenhaendig
      // 
      resources.ApplyResources(this.lblEigenhaendig, "lblEigenhaendig");
      this.lblEigenhaendig.Name = "lblEigenhaendig";
      // 
      // chbEigenhaendig
      // 
      resources.ApplyResources(this.chbEigenhaendig, "chbEigenhaendig");
      this.chbEigenhaendig.Name = "chbEigenhaendig";
      this.chbEigenhaendig.UseVisualStyleBackColor = true;
      // 
      // label14
      // 
      resources.ApplyResources(this.label14, "label14");
      this.label14.Name = "label14";
      // 
      // rbZAInland
      // 
      resources.ApplyResources(this.rbZAInland, "rbZAInland");
      this.rbZAInland.BackColor = System.Drawing.Color.Transparent;
      this.rbZAInland.Name = "rbZAInland";
      this.rbZAInland.UseVisualStyleBackColor = false;
      this.rbZAInland.CheckedChanged += new System.EventHandler(this.rbPostZA_CheckedChanged);
      // 
      // rbBank
      // 
      resources.ApplyResources(this.rbBank, "rbBank");
      this.rbBank.BackColor = System.Drawing.Color.Transparent;
      this.rbBank.Checked = true;
      this.rbBank.Name = "rbBank";
      this.rbBank.TabStop = true;
      this.rbBank.UseVisualStyleBackColor = false;
      this.rbBank.CheckedChanged += new System.EventHandler(this.rbPostZA_CheckedChanged);
      // 
      // pbWir
      // 
      this.pbWir.BackColor = System.Drawing.Color.Transparent;
      this.pbWir.Image = global::ZalroRix.Shared.Core.Images.wirlogo;
      resources.ApplyResources(this.pbWir, "pbWir");
      this.pbWir.Name = "pbWir";
      this.pbWir.TabStop = false;
      // 
      // lblBeneficiaryAddress
      // 
      resources.ApplyResources(this.lblBeneficiaryAddress, "lblBeneficiaryAddress");
      this.lblBeneficiaryAddress.BackColor = System.Drawing.Color.Transparent;
      this.lblBeneficiaryAddress.Name = "lblBeneficiaryAddress";
      this.helpProvider.SetShowHelp(this.lblBeneficiaryAddress, ((bool)(resources.GetObject("lblBeneficiaryAddress.ShowHelp"))));
      // 
      // lblBeneficiaryBezeichnung
      // 
      resources.ApplyResources(this.lblBeneficiaryBezeichnung, "lblBeneficiaryBezeichnung");
      this.lblBeneficiaryBezeichnung.BackColor = System.Drawing.Color.Transparent;
      this.lblBeneficiaryBezeichnung.Name = "lblBeneficiaryBezeichnung";
      this.helpProvider.SetShowHelp(this.lblBeneficiaryBezeichnung, ((bool)(resources.GetObject("lblBeneficiaryBezeichnung.ShowHelp"))));
      // 
      // label9
      // 
      resources.ApplyResources(this.label9, "label9");
      this.label9.BackColor = System.Drawing.Color.Transparent;
      this.label9.Name = "label9";
      this.helpProvider.SetShowHelp(this.label9, ((bool)(resources.GetObject("label9.ShowHelp"))));
      // 
      // label11
      // 
      resources.ApplyResources(this.label11, "label11");
      this.label11.BackColor = System.Drawing.Color.Transparent;
      this.label11.Name = "label11";
      this.helpProvider.SetShowHelp(this.label11, ((bool)(resources.GetObject("label11.ShowHelp"))));
      // 
      // lblBankkontoDescription
      // 
      resources.ApplyResources(this.lblBankkontoDescription, "lblBankkontoDescription");
      this.lblBankkontoDescription.Name = "lblBankkontoDescription";
      this.helpProvider.SetShowHelp(this.lblBankkontoDescription, ((bool)(resources.GetObject("lblBankkontoDescription.ShowHelp"))));
      // 
      // btnAccountSearch
      // 
      this.btnAccountSearch.BackColor = System.Drawing.Color.Transparent;
      this.btnAccountSearch.FlatAppearance.BorderSize = 0;
      this.btnAccountSearch.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
      this.btnAccountSearch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.btnAccountSearch, "btnAccountSearch");
      this.btnAccountSearch.Image = global::ZalroRix.Shared.Core.Images.lupe;
      this.btnAccountSearch.Name = "btnAccountSearch";
      this.helpProvider.SetShowHelp(this.btnAccountSearch, ((bool)(resources.GetObject("btnAccountSearch.ShowHelp"))));
      this.btnAccountSearch.UseVisualStyleBackColor = false;
      this.btnAccountSearch.Click += new System.EventHandler(this.btnAccountSearch_Click);
      // 
      // tbBankkonto
      // 
      this.tbBankkonto.BackColor = System.Drawing.SystemColors.Window;
      this.tbBankkonto.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
      resources.ApplyResources(this.tbBankkonto, "tbBankkonto");
      this.tbBankkonto.Name = "tbBankkonto";
      this.tbBankkonto.ReadOnly = true;
      this.helpProvider.SetShowHelp(this.tbBankkonto, ((bool)(resources.GetObject("tbBankkonto.ShowHelp"))));
      // 
      // lblBC
      // 
      resources.ApplyResources(this.lblBC, "lblBC");
      this.lblBC.BackColor = System.Drawing.Color.Transparent;
      this.lblBC.Name = "lblBC";
      this.helpProvider.SetShowHelp(this.lblBC, ((bool)(resources.GetObject("lblBC.ShowHelp"))));
      // 
      // lblBCNumber
      // 
      resources.ApplyResources(this.lblBCNumber, "lblBCNumber");
      this.lblBCNumber.BackColor = System.Drawing.Color.Transparent;
      this.lblBCNumber.Name = "lblBCNumber";
      this.helpProvider.SetShowHelp(this.lblBCNumber, ((bool)(resources.GetObject("lblBCNumber.ShowHelp"))));
      // 
      // DlgStandingOrderAccountTransfer
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.HelpButton = true;
      this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
      this.Name = "DlgStandingOrderAccountTransfer";
      this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
      this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.OnHelpButtonClicked);
      this.Load += new System.EventHandler(this.DlgInternerÜbertrag_Load);
      this.panelES.ResumeLayout(false);
      this.panelES.PerformLayout();
      this.panelHeader.ResumeLayout(false);
      this.panelStandingOrder.ResumeLayout(false);
      this.panelStandingOrder.PerformLayout();
      this.panelCommon.ResumeLayout(false);
      this.panelCommon.PerformLayout();
      this.typePanel.ResumeLayout(false);
      this.typePanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pbWir)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

  }
}
