/*
 * Implements a Windows Forms dialog for entering, editing and viewing a Swiss credit transfer, on
 * top of the shared payment dialog base. It covers a bank transfer, a WIR transfer and a domestic
 * payment order. One of three constructors picks the mode: editing a stored payment or list item,
 * taking over an e-bill payment, or starting a new payment with preset values. The Load handler
 * fills the controls from the matching source. The choice of debit account then decides which
 * panels are shown, and so which validation path and payment type OK uses. OK validates the input,
 * writes the payment and/or payment-list item, links e-bills, and refreshes beneficiary and
 * account master data before closing.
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
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.ComboBoxes;
using ZalroRix.Shared.GUI.Controls.TextBoxes;
using ZalroRix.Shared.GUI.Forms;
using SELLAZA.CoreLib;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using Balloon = ZalroRix.Shared.GUI.Controls.Balloon;
using IBANToolDialogInterface = ZalroRix.Shared.GUI.Classes.IBANToolDialogInterface;
using DocHandlerInterface;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    //----------------------------------------------------------------------------------------------------
    /// <summary>
    /// Summary description for DlgBankCH.
    /// </summary>
    //----------------------------------------------------------------------------------------------------
    public class DlgBankCH : DlgZahlung
    {
        #region constructor

        //----------------------------------------------------------------------------------------------------
        /// <summary>
        /// Initializes a new instance of the <see cref="DlgBankCH"/> class. 
        /// </summary>
        /// <param name="paymentId">The payment id.</param>
        /// <param name="paymentListId">The payment list id.</param>
        public DlgBankCH(Guid paymentId, Guid paymentListId)
        {
            // The wait cursor stays on only while the designer builds the controls; the mask
            // itself is filled later by the Load handler.
            Cursor.Current = Cursors.WaitCursor;

            // A non-empty payment id makes Load take the edit path; whether it reads the archive,
            // a payment list item or a live payment is decided there by the base class flags.
            modifiedPaymentId = paymentId;
            // The list id is passed back to PaymentListItem when OK writes a list entry in place
            // of this item.
            PaymentListId = paymentListId;
            // Clearing the e-bill id keeps this instance out of the e-bill branch of Load and OK.
            EbppPaymentId = Guid.Empty;

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // add constructor code after the InitializeComponent() call
            Cursor.Current = Cursors.Default;
        }

        //----------------------------------------------------------------------------------------------------
        /// <summary>
        /// Initializes a new instance of the <see cref="DlgBankCH"/> class. 
        /// </summary>
        /// <param name="ebppPaymentId">The ebpp payment id.</param>
        public DlgBankCH(Guid ebppPaymentId)
        {
            // Same cursor handling as the editing constructor.
            Cursor.Current = Cursors.WaitCursor;

            // With no payment id and a set e-bill id, Load falls through to LoadMaskEbpp and OK
            // links the saved payment to the e-bill.
            modifiedPaymentId = Guid.Empty;
            // No list context, so OK writes a standalone payment unless the base class returns a
            // list id for it.
            PaymentListId = Guid.Empty;
            // Stored for LoadMaskEbpp, which loads the e-bill by this key, and for the link
            // written after saving.
            EbppPaymentId = ebppPaymentId;

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // add constructor code after the InitializeComponent() call
            Cursor.Current = Cursors.Default;
        }

        //----------------------------------------------------------------------------------------------------
        /// <summary>
        /// Initializes a new instance of the <see cref="DlgBankCH"/> class. 
        /// </summary>
        /// <param name="strDebitAccount">The debit account.</param>
        /// <param name="strAccount">The bank account.</param>
        /// <param name="dAmount">The amount.</param>
        /// <param name="strCurrency">The currency.</param>
        /// <param name="addNewDebitAccount">If true, add a new debit account.</param>
        /// <param name="beneficiaryId">The beneficiary id.</param>
        public DlgBankCH(string strDebitAccount, string strAccount, double dAmount, string strCurrency, bool addNewDebitAccount, Guid beneficiaryId)
        {
            // All three ids are empty, so Load takes the new-payment path and uses the values
            // stored below as presets.
            modifiedPaymentId = Guid.Empty;
            PaymentListId = Guid.Empty;
            EbppPaymentId = Guid.Empty;

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // add constructor code after the InitializeComponent() call
            tbBankkonto.Text = strAccount;
            // Sets the amount before Load runs; Load's new-payment branch leaves the amount alone.
            tbBetrag1.Betrag = dAmount;
            // Kept for Load: an empty value gives CHF, and "CHW" switches to a WIR debit account.
            currency = strCurrency;
            // A non-empty value is preselected in Load in display format; an empty one makes Load
            // use the default debit account.
            debitAccount = strDebitAccount;
            // Kept in a base-class field that this class never reads again.
            this.addNewDebitAccount = addNewDebitAccount;
            // A non-empty id makes Load fill the beneficiary by id instead of by the preset
            // account number.
            this.beneficiaryId = beneficiaryId;
        }

        #endregion

        #region properties

        /// <summary>
        /// Returns the currency given to the preset constructor, or empty; it does not follow later
        /// changes in the currency combo.
        /// </summary>
        public string Currency
        {
            get { return currency; }
        }

        /// <summary>
        /// Must be set before the dialog loads; Load then locks the salary checkbox as checked, and
        /// the loaders and beneficiary lookups stop overwriting it.
        /// </summary>
        public bool FixedSalary
        {
            get { return fixedSalary; }
            set { fixedSalary = value; }
        }

        #endregion properties
        #region private variables

		/// <summary>
		/// Preset currency from the constructor; empty for the edit and e-bill constructors.
		/// </summary>
		private string currency = string.Empty;
        /// <summary>
        /// First nine characters of the last CH/LI IBAN from which the clearing was taken, so that
        /// repeated TextChanged events do not overwrite tbBC again; reset to empty when the text is
        /// no longer such an IBAN.
        /// </summary>
        private string currentIBANStamm = string.Empty;
        /// <summary>
        /// Preset beneficiary from the constructor; Guid.Empty means none.
        /// </summary>
        private Guid beneficiaryId = Guid.Empty;
        /// <summary>
        /// Backing field of FixedSalary.
        /// </summary>
        private bool fixedSalary;

        #endregion private variables

        #region events

        /// <summary>
        /// Fills the mask once the form loads. A stored payment id takes precedence over e-bill
        /// mode, and only if neither applies are the new-payment defaults used.
        /// </summary>
        private void DlgBankCH_Load(object sender, System.EventArgs e)
        {
            PerformanceLog("DlgBankCH_Load", "Entry");
            // The autocomplete list is built from accounts stored for bank credit transfers.
            tbBankkonto.AutoCompleteCustomSource = Beneficiary.GetAutoCompleteAccounts(PaymentType.Kreditbuchung);
            // The salary checkbox is only offered when the APS feature is enabled; later account
            // changes can hide it again.
            chbSalaer.Visible = UserContext.Instance.IsEnabled(Feature.APS);
            // A fixed salary payment cannot be unchecked by the user, and the loaders skip the
            // salary flag in this case.
            if (this.fixedSalary)
            {
                chbSalaer.Checked = true;
                chbSalaer.Enabled = false;
            }
            // Editing: archive mode is checked before list mode, so an archived entry is always
            // read from the archive view.
            if (modifiedPaymentId != Guid.Empty)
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
            else if (EbppMode)
            {
                LoadMaskEbpp();
            }
            else
            {
                // New payment: due date, currency and balance flag get defaults, and the preset
                // currency wins over CHF when given.
                dtDueDate.Value = DefaultItemFunctions.GetDefaultDueDate();
                mccbWaehrungen1.Text = string.IsNullOrEmpty(currency) ? "CHF" : currency;
                chbUseInBalance.Checked = true;
                // Assumes debitAccount is not null, which holds because every constructor path
                // leaves it set, here to the caller's string.
                if (debitAccount.Length > 0)
                {
                    cbDebitAccounts1.SelectedAccount = IBANFunc.DisplayFormat(debitAccount);
                }
                else
                {
                    // The default debit account id is turned back into the account number the
                    // combo expects.
                    cbDebitAccounts1.SelectedAccount = Account.GetAccountFromID(DefaultItemFunctions.GetDefaultDebitAccount(), false);
                }
                // Beneficiary preset by id: the WIR currency forces a WIR debit account, while a
                // missing account number makes the dialog try a postal check account and preselect
                // the domestic payment order.
                if (beneficiaryId != Guid.Empty)
                {
                    this.LoadBeneficiary(beneficiaryId);
                    if (currency == "CHW")
                    {
                        EnsureDebitType(DebitAccountType.Wir);
                    }
                    else if (tbBankkonto.Text.Length == 0) // show only bank and cash selection in case of regular payments
                    {
                        // EnsureDebitType reports whether such a debit account could be selected;
                        // only then is the domestic order radio set.
                        if (EnsureDebitType(DebitAccountType.PostalCheck))
                        {
                            rbZAInland.Checked = true;
                        }
                    }
                }
                else if (currency == "CHW")
                {
                    // WIR preset without a beneficiary id: the combo is limited to WIR accounts
                    // and refilled, after any beneficiary was found by the preset account number.
                    EnsureDebitType(DebitAccountType.Wir);
                    if(tbBankkonto.Text.Length > 0)
                        LoadBeneficiary(tbBankkonto.Text); 
                    cbDebitAccounts1.ShowTypes = DebitAccountType.Wir;
                    cbDebitAccounts1.FillCombo();
                }
                else if(tbBankkonto.Text.Length > 0)
                    LoadBeneficiary(tbBankkonto.Text);
            }
            // The height check and address format check run after every branch, so they see the
            // controls as filled.
            PerformanceLog("DlgBankCH_Load", "Exit");
            GuiUtilities.ValidateFormHeight(this);
            CheckAddressFormat(plzAddress, btnIso1);
        }

        /// <summary>
        /// Saves the payment. Every early return leaves the dialog open with the user's input
        /// unchanged.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            PerformanceLog("btnOK_Click", "Entry");

            // ValidateData can also rewrite the account text (IBAN conversion) and return false,
            // so the user sees the converted value before saving.
            if (!ValidateData())
                return;

            PerformanceLog("btnOK_Click", "ValidateData done");

            Guid changedPaymentListId = Guid.Empty;
            // The base class may report a payment list the payment should be moved into; false
            // aborts the save.
            if (!GetPaymentListIdForPayment(ref changedPaymentListId))
                return;

            double amount = 0;
            // A text that does not parse leaves the amount at 0 for the booking check.
            Double.TryParse(tbBetrag1.Text, out amount);

            // The second argument is true for any currency other than CHF, including WIR.
            if (!FibuFinishBookingOpen(amount, mccbWaehrungen1.Text != "CHF", mccbWaehrungen1.Text))
                return;

            AddressBase address = plzAddress.Address;
            AddressBase address2 = null;
            Guid kontoID = cbDebitAccounts1.SelectedAccountId;
            PaymentType zahlungsart = PaymentType.Kreditbuchung;
            PaymentFlag iFlag = PaymentFlag.None;

            // A domestic payment order is chosen only when the type panel is shown and its radio
            // is set; account and clearing are cleared because such orders carry neither.
            if (typePanel.Visible && rbZAInland.Checked)
            {
                zahlungsart = PaymentType.ZahlungsauftragInland;
                tbBC.Text = string.Empty;
                tbBankkonto.Text = string.Empty;
                iFlag |= (chbEigenhaendig.Checked) ? PaymentFlag.ZAInland_Eigenhaendig : PaymentFlag.None;
                // SEPA?
                if (this.DebitIsSepa)
                {
                    // For domestic orders the salary flag is only added when the debit account is
                    // SEPA, matching PreparePost, which shows the checkbox only then.
                    iFlag |= (chbSalaer.Checked) ? PaymentFlag.ZAInland_Salaer : PaymentFlag.None;
                }
            }
            else
            {
                // pbWir is visible only for WIR debit accounts, so that case is stored as a WIR
                // credit transfer.
                if (pbWir.Visible)
                {
                    zahlungsart = PaymentType.WirKreditbuchung;
                }
                iFlag |= (chbSalaer.Checked) ? PaymentFlag.ZAInland_Salaer : PaymentFlag.None;
            }
            // The balance flag is added in every branch.
            iFlag |= (chbUseInBalance.Checked) ? PaymentFlag.UseInBalance : PaymentFlag.None;

            string fibuData = string.Empty;
            int periodeId = 0;
            int bookingID = 0;

            string curr = mccbWaehrungen1.Text;
            // The currency combo may show "WIR", which is stored as "CHW".
            if (curr == "WIR")
                curr = "CHW";

            PerformanceLog("btnOK_Click", "Before saving payment");
            // Outside list mode the accounting booking is written first, and its name, period and
            // booking id go into the stored payment; in list mode only the list item below is
            // written.
            if(!PaymentListMode)
            {
                FibuWriteBooking(out fibuData, out periodeId, out bookingID);

                affectedDSN = Payment.UpdatwelleTro(this.modifiedPaymentId, zahlungsart, kontoID,
                                                       null,
                                                       this.dtDueDate.Value.Date,
                                                       null,
                                                       cbBookingtexts1.Text,
                                                       tbBetrag1.Text, address,
                                                       IBANFunc.TransferFormat(tbBankkonto.Text), tbBC.Text,
                                                       tbMessage.Text, curr,
                                                       address2, string.Empty, string.Empty, iFlag, string.Empty,
                                                       string.Empty, false, string.Empty, fibuData, periodeId, bookingID,
                                                       string.Empty, 0);
                
            }
            PerformanceLog("btnOK_Click", "Saving payment done");

            // E-bill mode links the e-bill to the id just saved; list handling is skipped then.
            if (EbppMode)
            {
                EbppPayment.LinkToPayment(EbppPaymentId, affectedDSN);
            }
            else if (PaymentListMode || (changedPaymentListId != Guid.Empty))
            {
                if (PaymentListMode || (changedPaymentListId != Guid.Empty))
                {
                    // By default the list item being edited is updated in its own list.
                    Guid listItemId = modifiedPaymentId;
                    Guid listId = PaymentListId;
                    // When the payment is moved to another list, an empty item id makes
                    // UpdatwelleTro create a new item in that list and the payment record is
                    // pointed to it.
                    if (changedPaymentListId != Guid.Empty)
                    {
                        listItemId = Guid.Empty;
                        listId = changedPaymentListId;
                        Payment.UpdatwelleTroListId(affectedDSN, listId);
                    }
                    var newPaymentListItemId = PaymentListItem.UpdatwelleTro(listItemId, listId,
                                zahlungsart, kontoID, null,
                                cbBookingtexts1.Text,
                                address2, address, IBANFunc.TransferFormat(tbBankkonto.Text), tbBC.Text,
                                string.Empty, string.Empty, curr,
                                tbBetrag1.Text, String.Empty,
                                tbMessage.Text,
                                iFlag,
                                false, string.Empty, string.Empty,
                                (chbFibu.Checked) ? fibudata.lGegenkonto.ToString() : string.Empty,
                                (chbFibu.Checked) ? fibudata.lSplitkonto[0].ToString() : string.Empty,
                                null,
                                0);
                    
                    // In list mode the list item id becomes the result that the check below tests;
                    // otherwise the saved payment id is kept and listeners of the changed list are
                    // notified.
                    if (PaymentListMode)
                        affectedDSN = newPaymentListItemId;
                    else
                        EventCenter.FirwelleTroListChanged(listId);
                }
            }
            // An empty id means the save failed; the message adds the last error from the user
            // context and the dialog stays open.
            if (affectedDSN == Guid.Empty)
            {
                MessageBox.Show(string.Format("{0}\n{1}", Strings.String5, UserContext.Instance.LastErrorMessage), null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Only new payments update the remembered debit account and due date in the profile.
            if (modifiedPaymentId == Guid.Empty)
            {
                Settings.WriteProfileString("IxsaTro", "LastAccountUsed", kontoID.ToString());
                Settings.WriteProfileString("IxsaTro", "LastDueDateUsed", dtDueDate.Value.ToString());
            }

            PerformanceLog("btnOK_Click", "Before freshing up basedata");
            // The beneficiary master data is refreshed from what was saved; a clearing text that
            // is not a number becomes 0.
            var beneficiaryParams = new BeneficiaryCreateOrUpdateParam
            {
                PaymentType = zahlungsart,
                BenAccount = tbBankkonto.Text,
                BankBC = tbBC.Text.ToInteger(0),
                Currency = curr,
                Date = dtDueDate.Value.Date,
                Bookingtext = cbBookingtexts1.Text,
                BeneficiaryAddress = address,
                Flags = iFlag,
                FibuAccount = FibuBeneficiary()
            };
            Beneficiary.FreshUpAccount(beneficiaryParams);
            // Stores the accounting debtor account on the selected debit account.
            Account.UpdateAccount(KindOfDB.UserData, kontoID, FibuDebitor());
            PerformanceLog("btnOK_Click", "Freshing up basedata done");

            // Closes with OK and passes the booking text to the base class.
            FinalizeDialog(DialogResult.OK, cbBookingtexts1.Text);
            PerformanceLog("btnOK_Click", "Exit");
        }

        /// <summary>
        /// Opens the clearing search with the current clearing as start value; Cancel returns the
        /// focus to the clearing field.
        /// </summary>
        private void btnBCSearch_Click(object sender, System.EventArgs e)
        {
            DlgSelectBC dlgSelBC = new DlgSelectBC(tbBC.Text);
            if (dlgSelBC.ShowDialog() == DialogResult.OK)
            {
                tbBC.Text = dlgSelBC.EntryBC;
            }
            else
            {
                tbBC.Focus();
            }
        }

        /// <summary>
        /// Runs on every change of the account text. For a Swiss or Liechtenstein IBAN it takes the
        /// clearing from the IBAN and locks the clearing field; otherwise it unlocks it. In both
        /// cases it fills the address and currency from a stored beneficiary with this account.
        /// </summary>
        private void tbBankkonto_TextChanged(object sender, System.EventArgs e)
        {
            string new_konto, new_kto, new_iban;
            long number = 0;
            bool is_iban_check_needed = true;

            new_konto = tbBankkonto.Text;

            // remove spaces
            if (new_konto.IndexOf(' ') > -1) new_konto = new_konto.Replace(" ", "");

            // Nine characters are enough for the country code, the two check digits and the five
            // clearing positions.
            if (new_konto.Length >= 9)
            {
                // Characters 3 to 9: the check digits and the clearing positions, which must read
                // back as the same digits.
                new_kto = new_konto.Substring(2, 7);

                if (long.TryParse(new_kto, out number))
                {
                    new_iban = string.Format("{0}", number);

                    if (new_konto.Substring(0, 2) == "CH" || new_konto.Substring(0, 2) == "LI")
                    {
                        // Both sides drop leading zeros, so "0012345" matches 12345, while text
                        // such as "+012345" fails and leaves the clearing field open.
                        if (new_kto.TrimStart('0') == new_iban)
                        {
                            is_iban_check_needed = false;

							// do not extract the clearing again while the IBAN prefix is unchanged
							if (this.currentIBANStamm != new_konto.Substring(0, 9))
							{
								this.currentIBANStamm = new_konto.Substring(0, 9);
								
								// Characters 5 to 9 are the clearing; for "CH1200483..." this
								// gives "00483", trimmed to "483", and "CH1200483" becomes the
								// stored prefix.
								new_konto = new_konto.Substring(4, 5);
								new_konto = new_konto.TrimStart('0');

								tbBC.Text = new_konto;

								// While the clearing comes from the IBAN, it cannot be edited or
								// searched.
								tbBC.ReadOnly = true;
								btnBCSearch.Enabled = false;

								// Setting tbBC may move the focus, so it is put back into the
								// account field.
								tbBankkonto.Focus();
							}
                        }
                    }
                }
            }

            if(is_iban_check_needed)
            {
                // For WIR the clearing stays locked, as set by the account selection.
                if (mccbWaehrungen1.Text != "CHW")
                {
                    tbBC.ReadOnly = false;
                    btnBCSearch.Enabled = true;
                }
                this.currentIBANStamm = string.Empty;
            }

            // fill address if beneficiary exists for current bank account
            if (tbBankkonto.Text.Length > 0)
            {
                // The lookup uses the text as shown, including spaces.
                Beneficiary ben = Beneficiary.GetBeneficiaryFromAccount(tbBankkonto.Text, (DebitAccountType)(-1), PaymentType.Kreditbuchung);
                
                // fill beneficiary address if exists
                if (ben != null)
                {
                    // The address is only taken over when the beneficiary's address conversion
                    // succeeds.
                    if (BeneficiaryAddressConversionManager.Convert(ben.BeneficiaryID.Value, ref ben))
                    {
                        plzAddress.Address = ben.GetBeneficiaryAddress();

                        // do not fill currency for WIR accounts
                        if (cbDebitAccounts1.SelectedAccountCurrency != "CHW")
                        {
                            mccbWaehrungen1.Text = ben.Currency;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Reformats the account into display format on leaving, for valid IBANs and for IBANs with
        /// a wrong checksum; that check is left to validation. Any other text is left as typed. The
        /// change raises TextChanged again.
        /// </summary>
        private void tbBankkonto_Leave(object sender, EventArgs e)
        {
            IBANType iban_type = IBANFunc.IsIBAN(tbBankkonto.Text, true);

            if (iban_type == IBANType.Valid || iban_type == IBANType.InvalidChecksum)
            {
                tbBankkonto.Text = IBANFunc.DisplayFormat(tbBankkonto.Text);
            }
        }

        /// <summary>
        /// Searches stored beneficiaries by name.
        /// </summary>
        private void btnHolderSearch_Click(object sender, System.EventArgs e)
        {
            SelectHolder(DlgSelectHolder.SortType.Name);
        }

        /// <summary>
        /// Searches stored beneficiaries by account number.
        /// </summary>
        private void btnAccountSearch_Click(object sender, System.EventArgs e)
        {
            SelectHolder(DlgSelectHolder.SortType.Account);
        }

        /// <summary>
        /// Opens the beneficiary search for the current payment kind and, on OK, copies the chosen
        /// beneficiary into the mask.
        /// </summary>
        private void SelectHolder(DlgSelectHolder.SortType sortType)
        {
            // Bank credit transfer by default, domestic order when the type panel offers it and it
            // is selected, and WIR when the WIR marker is shown.
            PaymentType zart = PaymentType.Kreditbuchung;
            if (typePanel.Visible)
            {
                if (rbZAInland.Checked)
                {
                    zart = PaymentType.ZahlungsauftragInland;
                }
            }
            else if (pbWir.Visible)
            {
                zart = PaymentType.WirDebitbuchung;
            }

            DlgSelectHolder dlg;
            if (sortType == DlgSelectHolder.SortType.Account)
            {
                // An account search starts from the typed account; a name search starts from the
                // address name or first line.
                dlg = new DlgSelectHolder(zart, tbBankkonto.Text, sortType);
            }
            else
            {
                dlg = new DlgSelectHolder(zart, plzAddress.Address.GetNameOrAddressLine1(), sortType);
            }

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // take over all data from selected beneficiary
                plzAddress.Address = dlg.Holder.GetBeneficiaryAddress();
                // Setting the account raises TextChanged, which may already set the clearing; the
                // lines below then set it again.
                tbBankkonto.Text = IBANFunc.DisplayFormat(dlg.Holder.BenAccount);

                // A WIR holder always gets the fixed WIR clearing that the account selection also
                // uses; other holders get the clearing from their account or the stored value.
                if (dlg.Holder.PaymentType == (int) PaymentType.WirDebitbuchung)
                    tbBC.Text = "8391";
                else
                    tbBC.Text = Payment.ClearingFromAccountOrDatabase(dlg.Holder.BenAccount, dlg.Holder.BankBC);

                mccbWaehrungen1.Text = dlg.Holder.Currency;

                // The stored booking text only fills an empty field, so text the user already
                // typed is kept.
                if (cbBookingtexts1.Text.Length == 0 && dlg.Holder.Bookingtext.Length > 0)
                {
                    cbBookingtexts1.Text = dlg.Holder.Bookingtext;
                }

                //--------------------------------------------------------------------------
                // only take over the salary flag if the salary option is not fixed by the caller
                if (UserContext.Instance.IsEnabled(Feature.APS) && !this.fixedSalary)
                {
                    // The salary checkbox follows the holder's stored flag unless it is fixed by
                    // the caller.
                    chbSalaer.Checked = ((Payment.GetPaymentFlag(dlg.Holder.Flag) & PaymentFlag.ZAInland_Salaer) == PaymentFlag.ZAInland_Salaer);
                }
                
                FibuInitBeneficiary(dlg.Holder.FibuAccountNo);
            }
            else
            {
                // On Cancel the focus goes back to the field the search started from.
                if (sortType == DlgSelectHolder.SortType.Account)
                    tbBankkonto.Focus();
                else
                    plzAddress.Focus();
            }
        }

        /// <summary>
        /// Shows a hand cursor while over one of the three search buttons; the matching leave
        /// handler resets it.
        /// </summary>
        private void OnMouseEnterLupe(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void OnMouseLeaveLupe(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Ctrl+Enter in the account field starts the search by account.
        /// </summary>
        private void tbBankkonto_CtrlEnterPressed()
        {
            this.btnAccountSearch.PerformClick();
        }

        /// <summary>
        /// Ctrl+Enter in the clearing field opens the clearing search.
        /// </summary>
        private void tbBC_CtrlEnterPressed()
        {
            this.btnBCSearch.PerformClick();
        }

        /// <summary>
        /// Ctrl+Enter in the address starts the search by name.
        /// </summary>
        private void plzAddress_CtrlEnterPressed()
        {
            this.btnHolderSearch.PerformClick();
        }

        #endregion events

        #region workers

        /// <summary>
        /// Fills the mask from the live payment view. A payment id that is not found leaves the
        /// mask empty, and OK would then save it as an update of that id.
        /// </summary>
        private void LoadMask()
        {
            PerformanceLog("LoadMask", "Entry");

            VWPayment pzahlung = new VWPayment(KindOfDB.UserData);
            pzahlung.Query.Where(pzahlung.Query.PaymentId == this.modifiedPaymentId);
            if (pzahlung.Query.Load())
            {
                PerformanceLog("LoadMask", "Payment read");

                // A payment without a due date shows today.
                dtDueDate.Value = pzahlung.DueDate ?? DateTime.Today;
                cbDebitAccounts1.SelectedAccount = pzahlung.Number;
                cbBookingtexts1.Text = pzahlung.Bookingtext;
                tbBankkonto.Text = IBANFunc.DisplayFormat(pzahlung.BenAccount);
                this.plzAddress.Address = pzahlung.GetBeneficiaryAddress();
                // The clearing is taken from the account when possible, else from the stored
                // clearing.
                tbBC.Text = Payment.ClearingFromAccountOrDatabase(pzahlung.BenAccount, pzahlung.BankBC);
                tbBetrag1.Betrag = Convert.ToDouble(pzahlung.Amount);
                tbMessage.Text = pzahlung.Message;

                mccbWaehrungen1.Text = pzahlung.Currency;
                if (UserContext.Instance.IsEnabled(Feature.APS) && !this.fixedSalary)
                {
                    // Bit value 1 of the stored flags drives the salary checkbox, bit value 64 the
                    // balance checkbox and, for domestic orders, bit value 4 the checkbox for
                    // delivery in person.
                    chbSalaer.Checked = ((pzahlung.Flag ?? 0) & 1) == 1;
                }
                chbUseInBalance.Checked = ((pzahlung.Flag.GetSafeInt() & 64) == 64);

                // Other payment types leave the radio at the designer default, the bank radio.
                switch (pzahlung.PaymentType)
                {
                    case (short)PaymentType.Kreditbuchung:
                        rbBank.Checked = true;
                        break;
                    case (short)PaymentType.ZahlungsauftragInland:
                        rbZAInland.Checked = true;
                        chbEigenhaendig.Checked = ((pzahlung.Flag ?? 0) & 4) == 4;
                        break;
                }

                // Loads the accounting booking linked to this payment, then the e-bill data shown
                // in the e-bill panel.
                FibuReadBooking(pzahlung.CMFibuName, pzahlung.CMPeriodeId.GetSafeInt(), pzahlung.CMBookingId.GetSafeInt());
                ReadEbppInfo(pzahlung.EbppPaymentId, Utilities.GetSafeInt(pzahlung.DocType), pzahlung.InDate.GetSafeDateTime(),
                             pzahlung.DetailLink1, pzahlung.XmlAvailable.GetSafeBool(), pzahlung.PdfAvailable.GetSafeBool());
            }
            PerformanceLog("LoadMask", "Exit");
        }

        /// <summary>
        /// Fills the mask from a payment list item. Unlike LoadMask it sets no due date, reads the
        /// accounting accounts in place of a booking, and loads no e-bill data.
        /// </summary>
        private void LoadMaskPaymentList()
        {
            VWPaymentListItem piItem = new VWPaymentListItem(KindOfDB.UserData);
            piItem.Query.Where(piItem.Query.PaymentListItemId == this.modifiedPaymentId);
            if (piItem.Query.Load())
            {
                cbDebitAccounts1.SelectedAccount = piItem.Number;
                cbBookingtexts1.Text = piItem.Bookingtext;
                tbBankkonto.Text = IBANFunc.DisplayFormat(piItem.BenAccount);
                this.plzAddress.Address = piItem.GetBeneficiaryAddress();
                tbBC.Text = Payment.ClearingFromAccountOrDatabase(piItem.BenAccount, piItem.BankBC);
                tbBetrag1.Betrag = Convert.ToDouble(piItem.Amount);
                tbMessage.Text = piItem.Message;

                mccbWaehrungen1.Text = piItem.Currency;
                if (UserContext.Instance.IsEnabled(Feature.APS) && !this.fixedSalary)
                {
                    chbSalaer.Checked = ((piItem.Flag ?? 0) & 1) == 1;
                }
                chbUseInBalance.Checked = ((piItem.Flag.GetSafeInt() & 64) == 64);

                switch (piItem.PaymentType)
                {
                    case (short)PaymentType.Kreditbuchung:
                        rbBank.Checked = true;
                        break;
                    case (short)PaymentType.ZahlungsauftragInland:
                        rbZAInland.Checked = true;
                        chbEigenhaendig.Checked = ((piItem.Flag ?? 0) & 4) == 4;
                        break;
                }

                // The accounting debit and credit accounts are stored on the list item itself.
                FibuReadAccounts(piItem.CMFibuSoll, piItem.CMFibuHaben);
            }
        }

        /// <summary>
        /// Fills the mask from the archive view, with the same field rules as LoadMask, but without
        /// reading an accounting booking.
        /// </summary>
        private void LoadMaskArchiv()
        {
            VWArchiv archiv = new VWArchiv(KindOfDB.UserData);
            archiv.Query.Where(archiv.Query.PaymentId == this.modifiedPaymentId);
            if (archiv.Query.Load())
            {
                dtDueDate.Value = archiv.DueDate ?? DateTime.Today;
                cbDebitAccounts1.SelectedAccount = archiv.Number;
                cbBookingtexts1.Text = archiv.Bookingtext;
                tbBankkonto.Text = IBANFunc.DisplayFormat(archiv.BenAccount);
                this.plzAddress.Address = archiv.GetBeneficiaryAddress();
                tbBC.Text = Payment.ClearingFromAccountOrDatabase(archiv.BenAccount, archiv.BankBC);
                tbBetrag1.Betrag = Convert.ToDouble(archiv.Amount);
                tbMessage.Text = archiv.Message;

                mccbWaehrungen1.Text = archiv.Currency;
                if (UserContext.Instance.IsEnabled(Feature.APS) && !this.fixedSalary) 
                {
                    chbSalaer.Checked = ((archiv.Flag ?? 0) & 1) == 1;
                }
                chbUseInBalance.Checked = ((archiv.Flag.GetSafeInt() & 64) == 64);

                switch (archiv.PaymentType)
                {
                    case (short)PaymentType.Kreditbuchung:
                        rbBank.Checked = true;
                        break;
                    case (short)PaymentType.ZahlungsauftragInland:
                        rbZAInland.Checked = true;
                        chbEigenhaendig.Checked = ((archiv.Flag ?? 0) & 4) == 4;
                        break;
                }
                ReadEbppInfo(archiv.EbppPaymentId, Utilities.GetSafeInt(archiv.DocType), archiv.InDate.GetSafeDateTime(),
                             archiv.DetailLink1, archiv.XmlAvailable.GetSafeBool(), archiv.PdfAvailable.GetSafeBool());
            }
        }

        /// <summary>
        /// Fills the mask from an e-bill; nothing is set when the key is not found.
        /// </summary>
        private void LoadMaskEbpp()
        {
            EbppPayment pa = new EbppPayment(KindOfDB.UserData);
            if (pa.LoadByPrimaryKey(EbppPaymentId))
            {
                // XML and PDF are only offered when flagged and their data is present and
                // non-empty.
                PrepareEbppControls(Utilities.GetSafeInt(pa.DocType), pa.InDate.GetSafeDateTime(), pa.DetailLink1,
                                    pa.XmlAvailable.GetSafeBool() && (pa.XmlData != null) && (pa.XmlData.Length > 0),
                                    pa.PdfAvailable.GetSafeBool() && (pa.PdfData != null) && (pa.PdfData.Length > 0));
                
                // E-bills carry no debit account, so the default debit account is used.
                cbDebitAccounts1.SelectedAccount = Account.GetAccountFromID(DefaultItemFunctions.GetDefaultDebitAccount(), false);
                dtDueDate.Value = pa.DueDate.GetSafeDateTime();
                tbBankkonto.Text = IBANFunc.DisplayFormat(pa.BenAccount);
                this.plzAddress.Address = pa.GetBeneficiaryAddress();
                // A missing clearing becomes "0", which bank validation rejects.
                tbBC.Text = pa.BankBc.GetSafeInt().ToString();
                tbBetrag1.Betrag = Convert.ToDouble(pa.Amount);
                mccbWaehrungen1.Text = pa.Currency;
                // E-bill payments always start as bank credit transfers counted in the balance.
                rbBank.Checked = true;
                chbUseInBalance.Checked = true;
            }
        }

        //----------------------------------------------------------------------------------------------------
        /// <summary>
        /// Validates the data.
        /// </summary>
        /// <returns></returns>
        private bool ValidateData()
        {
            // alle switches
            if (!ValidateCommonData())
            {
                // Checks shared by all payment dialogs come first.
                return false;
            }

            // Swiss QR-IBANs are rejected here for every payment kind.
            if (!String.IsNullOrEmpty(tbBankkonto.Text) && tbBankkonto.Text.IsSwissQRIBAN())
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.ErrorQRIbanNotAllowed, tbBankkonto, true);
                return false;
            }

            // The panel visibility set by the debit account selection picks the rule set: the type
            // panel for postal check accounts, the WIR marker for WIR accounts, bank rules
            // otherwise.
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
                    return false;
            }
            else
            {
                if (!ValidateBankPayment())
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Checks a bank credit transfer in order: account, clearing, IBAN conversion or format,
        /// address, message length, amount and currency. It stops at the first failure with a
        /// balloon on the offending field.
        /// </summary>
        private bool ValidateBankPayment()
        {
            if (tbBankkonto.Text.Length == 0)
            {
                ShowBalloonMessage(Strings.String82, tbBankkonto);
                return false;
            }

            // A clearing of "0" counts as missing.
            if (tbBC.Text.Length == 0 || tbBC.Text == "0")
            {
                ShowBalloonMessage(Strings.String83, tbBC);
                return false;
            }

            // Whether the IBAN converter is used depends on the clearing of the selected debit
            // account.
            if (BankFeature.IBANConverterForCredit(Account.GetBcFromAccount(KindOfDB.UserData, cbDebitAccounts1.SelectedAccountId)))
            {
                string strKonto;

                switch (IBANToolDialogInterface.IBAN_Convert(tbBankkonto.Text, tbBC.Text, out strKonto, true))
                {
                    case IBANToolInterface.IBANToolResponse.IbanConv_NotSwiss:
                    // A non-Swiss account or an IBAN already in order passes on to the remaining
                    // checks.
                    case IBANToolInterface.IBANToolResponse.IbanConv_FormatOk:
                        break;
                    case IBANToolInterface.IBANToolResponse.IbanConv_Converted:
                        {
                            // A converted account is shown but not saved yet; returning false
                            // makes the user confirm the converted value with a second OK.
                            this.tbBankkonto.Text = IBANFunc.DisplayFormat(strKonto);
                            return false;
                        }
                    case IBANToolInterface.IBANToolResponse.IbanConv_Canceled:
                        {
                            return false;
                        }
                    case IBANToolInterface.IBANToolResponse.IbanConv_NotConverted:
                        {
                            ShowBalloonMessage(Strings.String55, tbBankkonto);
                            return false;
                        }
                    case IBANToolInterface.IBANToolResponse.IbanConv_BankUnknown:
                        {
                            ShowBalloonMessage(Strings.String112, tbBankkonto);
                            return false;
                        }
                }
            }
            else
            {
                // Without the converter, a valid IBAN is reformatted and accepted; an invalid IBAN
                // or a non-IBAN is rejected. Other results pass.
                switch (IBANFunc.IsIBAN(tbBankkonto.Text, true))
                {
                    case IBANType.IBAN:
                        tbBankkonto.Text = IBANFunc.DisplayFormat(tbBankkonto.Text);
                        break;
                    case IBANType.InvalidIBAN:
                        ShowBalloonMessage(Strings.String223, tbBankkonto);
                        return false;
                    case IBANType.NoIBAN:
                        {
                            ShowBalloonMessage(Strings.String55, tbBankkonto);
                            return false;
                        }
                }
            }

            // At least two address lines are required.
            if (plzAddress.Address.LineCount() < 2)
            {
                ShowBalloonMessage(Strings.String84, plzAddress);
                return false;
            }

            // Bank transfer messages are limited to 120 characters; domestic orders allow 140.
            if (tbMessage.Text.Length > 120)
            {
                ShowBalloonMessage(string.Format(Strings.String85, 120), tbMessage);
                return false;
            }

            // Payment list items may keep a zero amount; single payments may not.
            if (!PaymentListMode && tbBetrag1.Betrag == 0)
            {
                ShowBalloonMessage(Strings.String53, tbBetrag1);
                return false;
            }

            // Any currency code must have exactly three characters.
            if (mccbWaehrungen1.Text.Length != 3)
            {
                ShowBalloonMessage(Strings.String54, mccbWaehrungen1);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks a WIR transfer. The rules match the bank checks, except that no clearing check is
        /// made and a valid IBAN must carry the WIR clearing.
        /// </summary>
        private bool ValidateWirPayment()
        {
            if (tbBankkonto.Text.Length == 0)
            {
                ShowBalloonMessage(Strings.String283, tbBankkonto);
                return false;
            }

            // A valid IBAN whose clearing differs from the WIR clearing is rejected with the same
            // message as an empty account.
            if (IBANFunc.IsIBAN(tbBankkonto.Text) == IBANType.Valid && IBANFunc.ExtractClearing(tbBankkonto.Text) != "8391")
            {
                ShowBalloonMessage(Strings.String283, tbBankkonto);
                return false;
            }

            if (BankFeature.IBANConverterForCredit(Account.GetBcFromAccount(KindOfDB.UserData, cbDebitAccounts1.SelectedAccountId)))
            {
                string strKonto;

                // Only three converter results are handled; all others, such as an unknown bank,
                // go on to the remaining checks.
                switch (IBANToolDialogInterface.IBAN_Convert(tbBankkonto.Text, tbBC.Text, out strKonto, true))
                {
                    case IBANToolInterface.IBANToolResponse.IbanConv_Converted:
                        {
                            this.tbBankkonto.Text = IBANFunc.DisplayFormat(strKonto);
                            return false;
                        }
                    case IBANToolInterface.IBANToolResponse.IbanConv_Canceled:
                        {
                            return false;
                        }
                    case IBANToolInterface.IBANToolResponse.IbanConv_NotConverted:
                        {
                            ShowBalloonMessage(Strings.String55, tbBankkonto);
                            return false;
                        }
                }
            }
            else
            {
                switch (IBANFunc.IsIBAN(tbBankkonto.Text, true))
                {
                    case IBANType.IBAN:
                        tbBankkonto.Text = IBANFunc.DisplayFormat(tbBankkonto.Text);
                        break;
                    case IBANType.InvalidIBAN:
                        ShowBalloonMessage(Strings.String223, tbBankkonto);
                        return false;
                    case IBANType.NoIBAN:
                        {
                            ShowBalloonMessage(Strings.String55, tbBankkonto);
                            return false;
                        }
                }
            }

            if (plzAddress.Address.LineCount() < 2)
            {
                ShowBalloonMessage(Strings.String84, plzAddress);
                return false;
            }

            if (tbMessage.Text.Length > 120)
            {
                ShowBalloonMessage(string.Format(Strings.String85, 120), tbMessage);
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

        /// <summary>
        /// Checks input when the type panel is shown. The account checks apply only when the bank
        /// radio is set; a domestic order needs just address, message and amount.
        /// </summary>
        private bool ValidatePostPayment()
        {
            if (rbBank.Checked)
            {
                if (tbBankkonto.Text.Length == 0)
                {
                    ShowBalloonMessage(Strings.String82, tbBankkonto);
                    return false;
                }

                if (tbBC.Text.Length == 0 || tbBC.Text == "0")
                {
                    ShowBalloonMessage(Strings.String83, tbBC);
                    return false;
                }

                if (BankFeature.IBANConverterForCredit(Account.GetBcFromAccount(KindOfDB.UserData, cbDebitAccounts1.SelectedAccountId)))
                {
                    string strKonto;

                    switch (IBANToolDialogInterface.IBAN_Convert(tbBankkonto.Text, tbBC.Text, out strKonto, true))
                    {
                        case IBANToolInterface.IBANToolResponse.IbanConv_NotSwiss:
                        case IBANToolInterface.IBANToolResponse.IbanConv_FormatOk:
                            break;
                        case IBANToolInterface.IBANToolResponse.IbanConv_Converted:
                            {
                                this.tbBankkonto.Text = IBANFunc.DisplayFormat(strKonto);
                                return false;
                            }
                        case IBANToolInterface.IBANToolResponse.IbanConv_Canceled:
                            {
                                return false;
                            }
                        case IBANToolInterface.IBANToolResponse.IbanConv_NotConverted:
                            {
                                ShowBalloonMessage(Strings.String55, tbBankkonto);
                                return false;
                            }
                        case IBANToolInterface.IBANToolResponse.IbanConv_BankUnknown:
                            {
                                ShowBalloonMessage(Strings.String112, tbBankkonto);
                                return false;
                            }
                    }
                }
                else
                {
                    switch (IBANFunc.IsIBAN(tbBankkonto.Text, true))
                    {
                        case IBANType.IBAN:
                            tbBankkonto.Text = IBANFunc.DisplayFormat(tbBankkonto.Text);
                            break;
                        case IBANType.InvalidIBAN:
                            ShowBalloonMessage(Strings.String223, tbBankkonto);
                            return false;
                        case IBANType.NoIBAN:
                            {
                                ShowBalloonMessage(Strings.String55, tbBankkonto);
                                return false;
                            }
                    }
                }
            }

            if (plzAddress.Address.LineCount() < 2)
            {
                ShowBalloonMessage(Strings.String84, plzAddress);
                return false;
            }

            // Domestic and bank payments from this panel allow 140 message characters.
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

            // The currency check is skipped for domestic orders because their currency is fixed to
            // CHF.
            if (rbBank.Checked && (mccbWaehrungen1.Text.Length != 3))
            {
                ShowBalloonMessage(Strings.String54, mccbWaehrungen1);
                return false;
            }

            return true;
        }

        //----------------------------------------------------------------------------------------------------
        /// <summary>
        /// Loads the beneficiary by account.
        /// </summary>
        /// <param name="strKonto">The bank account.</param>
        private void LoadBeneficiary(string strKonto)
        {
            // Looks up a stored bank credit beneficiary by account; nothing changes when none is
            // found.
            Beneficiary ben = Beneficiary.GetBeneficiaryFromAccount(strKonto, (DebitAccountType) (-1), PaymentType.Kreditbuchung);
            if (ben != null)
            {
                LoadBeneficiaryEx(ben);
            }
        }

        //----------------------------------------------------------------------------------------------------
        /// <summary>
        /// Loads the beneficiary by beneficiaryId.
        /// </summary>
        /// <param name="beneficiaryId">ID of the beneficiary.</param>
        private void LoadBeneficiary(Guid beneficiaryId)
        {
            // Loads the beneficiary by id; nothing changes when it is not found.
            Beneficiary ben = Beneficiary.GetEntity(beneficiaryId);
            if (ben != null)
            {
                LoadBeneficiaryEx(ben);
            }
        }

        //----------------------------------------------------------------------------------------------------
        /// <summary>
        /// Loads the data into GUI for a given beneficiary.
        /// </summary>
        /// <param name="ben">The beneficiary.</param>
        private void LoadBeneficiaryEx(Beneficiary ben)
        {
            // Unlike SelectHolder, this overwrites the booking text and does not touch the account
            // or currency. It only applies data when the address conversion succeeds.
            if (BeneficiaryAddressConversionManager.Convert(ben.BeneficiaryID.Value, ref ben))
            {
                plzAddress.Address = ben.GetBeneficiaryAddress();
                // A stored clearing is copied as its string value.
                tbBC.Text = ben.BankBC.ToString();
                cbBookingtexts1.Text = ben.Bookingtext;
                if (UserContext.Instance.IsEnabled(Feature.APS) && !this.fixedSalary)
                {
                    chbSalaer.Checked = ((Payment.GetPaymentFlag(ben.Flag) & PaymentFlag.ZAInland_Salaer) == PaymentFlag.ZAInland_Salaer);
                }

                // Presets the accounting account stored for this beneficiary.
                FibuInitBeneficiary(ben.FibuAccountNo);
            }
        }

        /// <summary>
        /// Enter inserts a new line until the message has four lines, or when all text is selected;
        /// then it moves the focus to the next control and swallows the key.
        /// </summary>
        private void tbMessage_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {	// enter gedrückt
                if (tbMessage.Lines.Length >= 4 || AllSelected())
                {	// dann Focus auf nächstes Feld wechseln
                    SelectNextControl(ActiveControl, true, true, true, false);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Also true for an empty message, since both lengths are 0, so Enter in an empty field
        /// moves on.
        /// </summary>
        private bool AllSelected()
        {
            if (tbMessage.Text.Length == tbMessage.SelectedText.Length)
                return true;
            return false;
        }

        private void tbMessage_Leave(object sender, EventArgs e)
        {
            // Removes trailing line breaks left by Enter, which would otherwise count toward the
            // message length.
            tbMessage.Text = tbMessage.Text.TrimEnd(new char[] { '\r', '\n' });
        }

        /// <summary>
        /// Prepares the controls for postal check debit accounts: salary only for SEPA debit with
        /// APS.
        /// </summary>
        private void PreparePost()
        {
            chbSalaer.Visible = UserContext.Instance.IsEnabled(Feature.APS) && DebitIsSepa;
            // Calls the radio handler directly so the panel state applies at once, since
            // CheckedChanged does not fire when the radio state stays the same.
            rbPostZA_CheckedChanged(null, new EventArgs());
        }

        /// <summary>
        /// Shows again the account and clearing controls that rbPostZA_CheckedChanged may have
        /// hidden for domestic orders.
        /// </summary>
        private void PrepareBank()
        {
            tbBankkonto.Visible = true;
            tbBC.Visible = true;
            btnAccountSearch.Visible = true;
            btnBCSearch.Visible = true;
            lblAccount.Visible = true;
            lblBC.Visible = true;
            chbSalaer.Visible = UserContext.Instance.IsEnabled(Feature.APS);
        }

        /// <summary>
        /// Shared handler of both radios: the bank radio shows the account and clearing controls,
        /// and the domestic order radio shows the delivery-in-person option and fixes the currency.
        /// </summary>
        private void rbPostZA_CheckedChanged(object sender, System.EventArgs e)
        {
            tbBankkonto.Visible = rbBank.Checked;
            tbBC.Visible = rbBank.Checked;
            btnAccountSearch.Visible = rbBank.Checked;
            btnBCSearch.Visible = rbBank.Checked;
            lblAccount.Visible = rbBank.Checked;
            lblBC.Visible = rbBank.Checked;

            chbEigenhaendig.Visible = rbZAInland.Checked;
            lblEigenhaendig.Visible = rbZAInland.Checked;


            mccbWaehrungen1.Enabled = rbBank.Checked;
            if (rbZAInland.Checked)
            {
                // Domestic orders are always in CHF; the combo is disabled above.
                mccbWaehrungen1.Text = "CHF";
            }
        }

        //----------------------------------------------------------------------------------------------------
        /// <summary>
        /// Called when the help button (??) is clicked.
        /// Shows the FAQ help topic.
        /// </summary>
        protected override void OnHelpButtonClicked(object sender, CancelEventArgs e)
        {
            // when the FAQ can't be shown, we show the default context help
            if (OnlineFAQManager.ShowFAQ(this))
            {
                // set Cancel = true to NOT show the default context help as well
                e.Cancel = true;
            }
            // otherwise (FAQ could not be shown) we don't cancel, so the mouse pointer becomes the context help mouse pointer and
            // by the clicking on the control the default context help is shown...
        }

        /// <summary>
        /// Offered by the amount box before it takes an amount; only CHF amounts are rounded, and
        /// only while rounding is on.
        /// </summary>
        private double tbBetrag1_TBBetragRoundAmount(double amount)
        {
            if (mccbWaehrungen1.Text == "CHF" && roundCHFAmount)
            {
                double amount_new = Utilities.RoundAmountTo5(amount);
                if (amount != amount_new)
                {
                    // The warning can be turned off through MsgBoxCheck; Cancel keeps the typed
                    // amount and turns rounding off in the profile and for this dialog.
                    if (new MsgBoxCheck().Show("ShowRoundAmountWarning", DialogResult.OK, Strings.String104, Strings.String160, Strings.String161, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                    {
                        Settings.WriteProfileBool("IxsaTro", "RoundCHFAmount", false);
                        roundCHFAmount = false;
                    }
                    else
                    {
                        amount = amount_new;
                    }
                }
            }
            return amount;
        }

        /// <summary>
        /// For CHF the typed amount becomes the accounting total, and it also fills the first split
        /// when the second split is 0, so a single-line booking matches the payment.
        /// </summary>
        private void btnFibu_Click(object sender, System.EventArgs e)
        {
            if (mccbWaehrungen1.Text == "CHF")
            {
                double.TryParse(tbBetrag1.Text, out fibudata.dTotalBetrag);
                if (fibudata.dBetrag[1] == 0)
                {
                    fibudata.dBetrag[0] = fibudata.dTotalBetrag;
                }
            }

            // The first flag marks a foreign currency and the second marks CHF.
            FibuPressed(mccbWaehrungen1.Text != "CHF", mccbWaehrungen1.Text == "CHF");
        }

        /// <summary>
        /// Builds the default accounting text from the profile template. With the default "%BT -
        /// %BE1, %BE4" and booking text "Rent", %BT gives "Rent - %BE1, %BE4"; the address then
        /// fills the remaining placeholders.
        /// </summary>
        protected override string GetWinFibuDefaultText()
        {
            string rawTemplate = Settings.GetProfileString("IxsaTro", "WinFibuBuchungstext", "%BT - %BE1, %BE4", null, false);
            // Domestic orders put their own payment-kind text for %ZA and leave %KO empty; bank
            // transfers use the other text and the account number.
            if (typePanel.Visible && rbZAInland.Checked)
            {
                rawTemplate = rawTemplate.Replace("%ZA", Strings.String174);
                rawTemplate = rawTemplate.Replace("%KO", string.Empty);
            }
            else
            {
                rawTemplate = rawTemplate.Replace("%ZA", Strings.String172);
                rawTemplate = rawTemplate.Replace("%KO", tbBankkonto.Text);
            }
            rawTemplate = rawTemplate.Replace("%BT", cbBookingtexts1.Text);
            return plzAddress.Address.ReplaceFibuDefaultText(rawTemplate);
        }

        /// <summary>
        /// Adapts the mask to the selected debit account type; a null account changes nothing.
        /// </summary>
        private void cbDebitAccounts1_AccountSelectionChanged(Account account)
        {
            if (account == null)
            {
                return;
            }

            // Type 2 marks a WIR account and type 1 shows the type panel; these two flags decide
            // the validation path in ValidateData and the payment type in btnOK_Click.
            pbWir.Visible = (account.Type == 2);

            typePanel.Visible = (account.Type == 1);
            if (account.Type == 1)
            {
                PreparePost();
            }
            else
            {
                if (account.Type == 2)
                {
                    // WIR debit forces currency "CHW" and the fixed WIR clearing.
                    mccbWaehrungen1.Text = "CHW";
                    // set bank clearing to 8391
                    tbBC.Text = "8391";
                }
                else if (mccbWaehrungen1.Text == "CHW")
                {
                    // Leaving a WIR account resets a WIR currency to CHF.
                    mccbWaehrungen1.Text = "CHF";
                }
                // For WIR the currency and clearing are locked and the clearing search is off.
                mccbWaehrungen1.Enabled = (account.Type != 2);
                tbBC.ReadOnly = (account.Type == 2);
                btnBCSearch.Enabled = (account.Type != 2);
                PrepareBank();
            }
            // The address format check depends on the debit account, so it runs again after each
            // change.
            CheckAddressFormat(plzAddress, btnIso1);
        }

        /// <summary>
        /// Rechecks the address format whenever the address field loses focus.
        /// </summary>
        private void plzAddress_Leave(object sender, System.EventArgs e)
        {
            CheckAddressFormat(plzAddress, btnIso1);
        }

        #endregion workers

        #region GUI specific

        /// <summary>
        /// Designer container for components; disposed in Dispose.
        /// </summary>
        private IContainer components;

        private System.Windows.Forms.Label lblBC;
        private System.Windows.Forms.Label lblAccount;
		/// <summary>
		/// Clearing field; locked while the clearing comes from an IBAN or for WIR accounts.
		/// </summary>
		private TBNumber tbBC;
        /// <summary>
        /// Beneficiary account field; its TextChanged handler drives clearing and address lookup.
        /// </summary>
        private TBDictionary tbBankkonto;
        private TBMessage tbMessage;
        private TBBetrag tbBetrag1;
        private TBAddress plzAddress;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label10;
        private CBCurrencies mccbWaehrungen1;
        private System.Windows.Forms.Button btnBCSearch;
        private System.Windows.Forms.Button btnHolderSearch;
        private System.Windows.Forms.Button btnAccountSearch;
        /// <summary>
        /// Shown only for postal check debit accounts; holds the bank or domestic-order choice.
        /// </summary>
        private System.Windows.Forms.Panel typePanel;
        private System.Windows.Forms.Label label14;
        private FocusedRadioButton rbBank;
        private FocusedRadioButton rbZAInland;
        private System.Windows.Forms.Label lblEigenhaendig;
        private System.Windows.Forms.CheckBox chbEigenhaendig;
        /// <summary>
        /// Salary flag; its visibility depends on APS and, for domestic orders, on SEPA debit.
        /// </summary>
        private FocusedCheckBox chbSalaer;
        /// <summary>
        /// Visible only for WIR debit accounts; read as the WIR indicator in validation, saving and
        /// beneficiary search.
        /// </summary>
        private System.Windows.Forms.PictureBox pbWir;

        //----------------------------------------------------------------------------------------------------
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components before the base dialog cleans up.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#endregion GUI specific

        #region Windows Form Designer generated code

        //----------------------------------------------------------------------------------------------------
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgBankCH));
            ZalroRix.Shared.Core.StructuredAddress.StructuredAddress structuredAddress1 = new ZalroRix.Shared.Core.StructuredAddress.StructuredAddress();
            this.tbBankkonto = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBDictionary();
            this.tbMessage = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBMessage();
            this.lblAccount = new System.Windows.Forms.Label();
            this.lblBC = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.btnBCSearch = new System.Windows.Forms.Button();
            this.btnHolderSearch = new System.Windows.Forms.Button();
            this.btnAccountSearch = new System.Windows.Forms.Button();
            this.mccbWaehrungen1 = new ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCurrencies();
            this.tbBC = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBNumber();
            this.tbBetrag1 = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag();
            this.plzAddress = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddress(true);
            this.typePanel = new System.Windows.Forms.Panel();
            this.lblEigenhaendig = new System.Windows.Forms.Label();
            this.chbEigenhaendig = new System.Windows.Forms.CheckBox();
            this.label14 = new System.Windows.Forms.Label();
            this.rbZAInland = new ZalroRix.Shared.GUI.Controls.FocusedRadioButton();
            this.rbBank = new ZalroRix.Shared.GUI.Controls.FocusedRadioButton();
            this.chbSalaer = new ZalroRix.Shared.GUI.Controls.FocusedCheckBox();
            this.pbWir = new System.Windows.Forms.PictureBox();
            this.panelES.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHtml)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPdf)).BeginInit();
            this.panelHeader.SuspendLayout();
            this.panelEbpp.SuspendLayout();
            this.panelCommon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbXml)).BeginInit();
            this.typePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbWir)).BeginInit();
            this.SuspendLayout();
            // 
            // dtDueDate
            // 
            resources.ApplyResources(this.dtDueDate, "dtDueDate");
            helpProvider.SetShowHelp(this.dtDueDate, ((bool)(resources.GetObject("dtDueDate.ShowHelp"))));
            helpProvider.SetShowHelp(this.lblTermin, ((bool)(resources.GetObject("lblTermin.ShowHelp"))));
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            helpProvider.SetShowHelp(this.label4, ((bool)(resources.GetObject("label4.ShowHelp"))));
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            helpProvider.SetShowHelp(this.label3, ((bool)(resources.GetObject("label3.ShowHelp"))));
            // 
            // panelES
            // 
            this.panelES.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.panelES, "panelES");
            this.panelES.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelES.Controls.Add(this.pbWir);
            this.panelES.Controls.Add(this.btnAccountSearch);
            this.panelES.Controls.Add(this.btnHolderSearch);
            this.panelES.Controls.Add(this.btnBCSearch);
            this.panelES.Controls.Add(this.label10);
            this.panelES.Controls.Add(this.label8);
            this.panelES.Controls.Add(this.mccbWaehrungen1);
            this.panelES.Controls.Add(this.chbSalaer);
            this.panelES.Controls.Add(this.label6);
            this.panelES.Controls.Add(this.lblBC);
            this.panelES.Controls.Add(this.typePanel);
            this.panelES.Controls.Add(this.tbBankkonto);
            this.panelES.Controls.Add(this.label7);
            this.panelES.Controls.Add(this.lblAccount);
            this.panelES.Controls.Add(this.tbBC);
            this.panelES.Controls.Add(this.plzAddress);
            this.panelES.Controls.Add(this.tbMessage);
            this.panelES.Controls.Add(this.tbBetrag1);
            helpProvider.SetShowHelp(this.panelES, ((bool)(resources.GetObject("panelES.ShowHelp"))));
            this.panelES.Controls.SetChildIndex(this.btnIso2, 0);
            this.panelES.Controls.SetChildIndex(this.btnIso1, 0);
            this.panelES.Controls.SetChildIndex(this.tbBetrag1, 0);
            this.panelES.Controls.SetChildIndex(this.tbMessage, 0);
            this.panelES.Controls.SetChildIndex(this.plzAddress, 0);
            this.panelES.Controls.SetChildIndex(this.tbBC, 0);
            this.panelES.Controls.SetChildIndex(this.lblAccount, 0);
            this.panelES.Controls.SetChildIndex(this.label7, 0);
            this.panelES.Controls.SetChildIndex(this.tbBankkonto, 0);
            this.panelES.Controls.SetChildIndex(this.typePanel, 0);
            this.panelES.Controls.SetChildIndex(this.lblBC, 0);
            this.panelES.Controls.SetChildIndex(this.label6, 0);
            this.panelES.Controls.SetChildIndex(this.chbSalaer, 0);
            this.panelES.Controls.SetChildIndex(this.mccbWaehrungen1, 0);
            this.panelES.Controls.SetChildIndex(this.label8, 0);
            this.panelES.Controls.SetChildIndex(this.label10, 0);
            this.panelES.Controls.SetChildIndex(this.btnBCSearch, 0);
            this.panelES.Controls.SetChildIndex(this.btnHolderSearch, 0);
            this.panelES.Controls.SetChildIndex(this.lblLastBezeichnung, 0);
            this.panelES.Controls.SetChildIndex(this.lblLastInhaber, 0);
            this.panelES.Controls.SetChildIndex(this.btnAccountSearch, 0);
            this.panelES.Controls.SetChildIndex(this.pbWir, 0);
            // 
            // cbBookingtexts1
            // 
            helpProvider.SetShowHelp(this.cbBookingtexts1, ((bool)(resources.GetObject("cbBookingtexts1.ShowHelp"))));
            // 
            // btnOK
            // 
            helpProvider.SetShowHelp(this.btnOK, ((bool)(resources.GetObject("btnOK.ShowHelp"))));
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            helpProvider.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
            // 
            // cbDebitAccounts1
            // 
            helpProvider.SetShowHelp(this.cbDebitAccounts1, ((bool)(resources.GetObject("cbDebitAccounts1.ShowHelp"))));
            this.cbDebitAccounts1.AccountSelectionChanged += new ZalroRix.Shared.GUI.Controls.ComboBoxes.AccountSelectionChangedHandler(this.cbDebitAccounts1_AccountSelectionChanged);
            // 
            // lblLastInhaber
            // 
            resources.ApplyResources(this.lblLastInhaber, "lblLastInhaber");
            helpProvider.SetShowHelp(this.lblLastInhaber, ((bool)(resources.GetObject("lblLastInhaber.ShowHelp"))));
            // 
            // lblLastBezeichnung
            // 
            resources.ApplyResources(this.lblLastBezeichnung, "lblLastBezeichnung");
            helpProvider.SetShowHelp(this.lblLastBezeichnung, ((bool)(resources.GetObject("lblLastBezeichnung.ShowHelp"))));
            // 
            // btnFibu
            // 
            helpProvider.SetShowHelp(this.btnFibu, ((bool)(resources.GetObject("btnFibu.ShowHelp"))));
            this.btnFibu.Click += new System.EventHandler(this.btnFibu_Click);
            // 
            // chbFibu
            // 
            this.chbFibu.Checked = false;
            this.chbFibu.CheckState = System.Windows.Forms.CheckState.Unchecked;
            helpProvider.SetShowHelp(this.chbFibu, ((bool)(resources.GetObject("chbFibu.ShowHelp"))));
            // 
            // llblLocal
            // 
            helpProvider.SetShowHelp(this.llblLocal, ((bool)(resources.GetObject("llblLocal.ShowHelp"))));
            // 
            // llblOnline
            // 
            helpProvider.SetShowHelp(this.llblOnline, ((bool)(resources.GetObject("llblOnline.ShowHelp"))));
            // 
            // lblEbppDate
            // 
            helpProvider.SetShowHelp(this.lblEbppDate, ((bool)(resources.GetObject("lblEbppDate.ShowHelp"))));
            // 
            // pbHtml
            // 
            helpProvider.SetShowHelp(this.pbHtml, ((bool)(resources.GetObject("pbHtml.ShowHelp"))));
            // 
            // pbPdf
            // 
            helpProvider.SetShowHelp(this.pbPdf, ((bool)(resources.GetObject("pbPdf.ShowHelp"))));
            // 
            // panelHeader
            // 
            this.panelHeader.BackColor = System.Drawing.SystemColors.Control;
            helpProvider.SetShowHelp(this.panelHeader, ((bool)(resources.GetObject("panelHeader.ShowHelp"))));
            // 
            // panelEbpp
            // 
            helpProvider.SetShowHelp(this.panelEbpp, ((bool)(resources.GetObject("panelEbpp.ShowHelp"))));
            // 
            // panelCommon
            // 
            helpProvider.SetShowHelp(this.panelCommon, ((bool)(resources.GetObject("panelCommon.ShowHelp"))));
            // 
            // pbXml
            // 
            helpProvider.SetShowHelp(this.pbXml, ((bool)(resources.GetObject("pbXml.ShowHelp"))));
            // 
            // llblXml
            // 
            helpProvider.SetShowHelp(this.llblXml, ((bool)(resources.GetObject("llblXml.ShowHelp"))));
            // 
            // chbUseInBalance
            // 
            helpProvider.SetShowHelp(this.chbUseInBalance, ((bool)(resources.GetObject("chbUseInBalance.ShowHelp"))));
            // 
            // label16
            // 
            helpProvider.SetShowHelp(this.label16, ((bool)(resources.GetObject("label16.ShowHelp"))));
            // 
            // btnPain
            // 
            helpProvider.SetShowHelp(this.btnPain, ((bool)(resources.GetObject("btnPain.ShowHelp"))));
            // 
            // btnTechInfos
            // 
            helpProvider.SetShowHelp(this.btnTechInfos, ((bool)(resources.GetObject("btnTechInfos.ShowHelp"))));
            // 
            // btnIso1
            // 
            this.btnIso1.BackColor = System.Drawing.Color.Transparent;
            this.btnIso1.FlatAppearance.BorderSize = 0;
            this.btnIso1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnIso1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnIso1, "btnIso1");
            helpProvider.SetShowHelp(this.btnIso1, ((bool)(resources.GetObject("btnIso1.ShowHelp"))));
            this.btnIso1.UseVisualStyleBackColor = false;
            // 
            // btnIso2
            // 
            this.btnIso2.FlatAppearance.BorderSize = 0;
            this.btnIso2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnIso2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            helpProvider.SetShowHelp(this.btnIso2, ((bool)(resources.GetObject("btnIso2.ShowHelp"))));
            // 
            // customPanel
            // 
            this.customPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(229)))), ((int)(((byte)(230)))));
            helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
            // 
            // tbBankkonto
            // 
            this.tbBankkonto.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.tbBankkonto, "tbBankkonto");
            this.tbBankkonto.Name = "tbBankkonto";
            this.tbBankkonto.CtrlEnterPressed += new ZalroRix.Shared.GUI.Controls.TextBoxes.CtrlEnterPressedHandler(this.tbBankkonto_CtrlEnterPressed);
            this.tbBankkonto.TextChanged += new System.EventHandler(this.tbBankkonto_TextChanged);
            this.tbBankkonto.Leave += new System.EventHandler(this.tbBankkonto_Leave);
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
            // lblBC
            // 
            resources.ApplyResources(this.lblBC, "lblBC");
            this.lblBC.BackColor = System.Drawing.Color.Transparent;
            this.lblBC.Name = "lblBC";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Name = "label6";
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
            // btnBCSearch
            // 
            this.btnBCSearch.BackColor = System.Drawing.Color.Transparent;
            this.btnBCSearch.FlatAppearance.BorderSize = 0;
            this.btnBCSearch.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBCSearch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnBCSearch, "btnBCSearch");
            this.btnBCSearch.Name = "btnBCSearch";
            this.btnBCSearch.UseVisualStyleBackColor = false;
            this.btnBCSearch.Click += new System.EventHandler(this.btnBCSearch_Click);
            this.btnBCSearch.MouseEnter += new System.EventHandler(this.OnMouseEnterLupe);
            this.btnBCSearch.MouseLeave += new System.EventHandler(this.OnMouseLeaveLupe);
            // 
            // btnHolderSearch
            // 
            this.btnHolderSearch.BackColor = System.Drawing.Color.Transparent;
            this.btnHolderSearch.FlatAppearance.BorderSize = 0;
            this.btnHolderSearch.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnHolderSearch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnHolderSearch, "btnHolderSearch");
            this.btnHolderSearch.Name = "btnHolderSearch";
            this.btnHolderSearch.UseVisualStyleBackColor = false;
            this.btnHolderSearch.Click += new System.EventHandler(this.btnHolderSearch_Click);
            this.btnHolderSearch.MouseEnter += new System.EventHandler(this.OnMouseEnterLupe);
            this.btnHolderSearch.MouseLeave += new System.EventHandler(this.OnMouseLeaveLupe);
            // 
            // btnAccountSearch
            // 
            this.btnAccountSearch.BackColor = System.Drawing.Color.Transparent;
            this.btnAccountSearch.FlatAppearance.BorderSize = 0;
            this.btnAccountSearch.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAccountSearch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnAccountSearch, "btnAccountSearch");
            this.btnAccountSearch.Name = "btnAccountSearch";
            this.btnAccountSearch.UseVisualStyleBackColor = false;
            this.btnAccountSearch.Click += new System.EventHandler(this.btnAccountSearch_Click);
            this.btnAccountSearch.MouseEnter += new System.EventHandler(this.OnMouseEnterLupe);
            this.btnAccountSearch.MouseLeave += new System.EventHandler(this.OnMouseLeaveLupe);
            // 
            // mccbWaehrungen1
            // 
            resources.ApplyResources(this.mccbWaehrungen1, "mccbWaehrungen1");
            this.mccbWaehrungen1.BackColor = System.Drawing.Color.Transparent;
            this.mccbWaehrungen1.Name = "mccbWaehrungen1";
            // 
            // tbBC
            // 
            this.tbBC.AcceptedKeys = ZalroRix.Shared.GUI.Controls.TextBoxes.TBNumber.AcceptedKeysEnum.None;
            resources.ApplyResources(this.tbBC, "tbBC");
            this.tbBC.Name = "tbBC";
            this.tbBC.CtrlEnterPressed += new ZalroRix.Shared.GUI.Controls.TextBoxes.CtrlEnterPressedHandler(this.tbBC_CtrlEnterPressed);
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
            // plzAddress
            // 
            structuredAddress1.BuildingNumber = "";
            structuredAddress1.CountryCode = "CH";
            structuredAddress1.Name = "";
            structuredAddress1.PostCode = "";
            structuredAddress1.StreetName = "";
            structuredAddress1.TownName = "";
            structuredAddress1.Type = ZalroRix.Shared.Core.StructuredAddress.AddressType.Structured;
            this.plzAddress.Address = structuredAddress1;
            this.plzAddress.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.plzAddress, "plzAddress");
            this.plzAddress.Name = "plzAddress";
            this.plzAddress.Leave += new System.EventHandler(this.plzAddress_Leave);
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
            // chbSalaer
            // 
            this.chbSalaer.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.chbSalaer, "chbSalaer");
            this.chbSalaer.Name = "chbSalaer";
            this.chbSalaer.UseVisualStyleBackColor = false;
            // 
            // pbWir
            // 
            this.pbWir.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pbWir, "pbWir");
            this.pbWir.Name = "pbWir";
            this.pbWir.TabStop = false;
            // 
            // DlgBankCH
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.HelpButton = true;
            helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgBankCH";
            helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.OnHelpButtonClicked);
            this.Load += new System.EventHandler(this.DlgBankCH_Load);
            this.panelES.ResumeLayout(false);
            this.panelES.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHtml)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPdf)).EndInit();
            this.panelHeader.ResumeLayout(false);
            this.panelEbpp.ResumeLayout(false);
            this.panelEbpp.PerformLayout();
            this.panelCommon.ResumeLayout(false);
            this.panelCommon.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbXml)).EndInit();
            this.typePanel.ResumeLayout(false);
            this.typePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbWir)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
