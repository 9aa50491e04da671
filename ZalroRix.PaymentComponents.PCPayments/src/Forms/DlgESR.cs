/*
 * Edits an existing slip payment, takes over an e-bill, or prefills a new one in a Windows Forms
 * dialog built on DlgZahlung. Each constructor sets the mode fields (modifiedPaymentId,
 * PaymentListId, EbppPaymentId) or the raw prefill values. DlgESR_Load reads them to pick one
 * loader or the new-payment path, which looks holders up through Beneficiary and
 * BeneficiaryAddressConversionManager. The search buttons and Ctrl+Enter open DlgSelectHolder, and
 * the chosen holder goes to FillPostBeneficiary or FillBankBeneficiary. btnOK_Click validates the
 * input, writes the booking, the payment and the list item, then refreshes the stored beneficiary
 * records. It shares debitAccount, fibudata and roundCHFAmount with the base dialog.
 */
using System;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.PaymentComponents.PCPayments.Managers;
using ZalroRix.Shared.GUI.Controls.TextBoxes;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.Core.StructuredAddress;
using SELLAZA.CoreLib;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    /// <summary>
    /// Dialog for an orange payment slip. One address box holds either the beneficiary or the bank,
    /// and the other holds the beneficiary when a bank is involved. The constructor used decides
    /// whether an open or list payment is edited, an e-bill is taken over, or a new payment is
    /// prefilled.
    /// </summary>
    public class DlgESR : DlgZahlung
    {
        /// <summary>
        /// Disposed in Dispose only when it is not null.
        /// </summary>
        System.ComponentModel.IContainer components;
    	ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddress plzAddress2;
        /// <summary>
        /// plzAddress1 holds the bank when plzAddress2 has a valid address, and the beneficiary
        /// otherwise. btnOK_Click and GetWinFibuDefaultText both decide this from plzAddress2's
        /// validity.
        /// </summary>
        ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddress plzAddress1;
        ZalroRix.Shared.GUI.Controls.TextBoxes.TBReferenz tbReferenz1;
		Label lblCurrency;
        FocusedRadioButton radioButton2;
        /// <summary>
        /// Checked means CHF and unchecked means EUR. Every currency code, flag and label in this
        /// class is derived from radioButton1.Checked alone.
        /// </summary>
        FocusedRadioButton radioButton1;
        ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag tbBetrag1;
		ZalroRix.Shared.GUI.Controls.TextBoxes.TBESRTeilnehmer tbesrTeilnehmer1;
		/// <summary>
		/// These four labels only get text and layout from resources. No code in this class changes
		/// them.
		/// </summary>
		Label lblLInhaber4;
		Label lblLInhaber3;
		Label lblLInhaber2;
		Label lblLInhaber1;
		Button btnPostAddrSearch;
		Button btnBankAddrSearch;
		Button btnPostkontoSearch;
		Label lblCodeLine;
  		/// <summary>
  		/// Set only by the prefill constructor. When it is not empty, Load loads the beneficiary by
  		/// this id and skips the reference lookup.
  		/// </summary>
  		Guid beneficiaryID = Guid.Empty;
        /// <summary>
        /// Raw reference from the prefill constructor. Load uses it for a lookup only when it is
        /// exactly 27 characters long. btnOK_Click declares a local with the same name, and that
        /// local hides this field there.
        /// </summary>
        string comReference = string.Empty;
        /// <summary>
        /// Shown as-is in lblCodeLine in every mode, so it stays empty unless the prefill
        /// constructor set it.
        /// </summary>
        string codeLine = string.Empty;
        /// <summary>
        /// Raw participant account from the prefill constructor, passed to LoadBank and to the
        /// reference lookup. The text box holds only the display format.
        /// </summary>
        string esrAccount = string.Empty;

        /// <summary>
        /// Opens an existing payment or list item. Load reads modifiedPaymentId to choose between
        /// the archive, list and open-payment loaders.
        /// </summary>
        public DlgESR(Guid paymentId, Guid paymentListId)
        {
            // The wait cursor covers only the control construction in InitializeComponent.
            Cursor.Current = Cursors.WaitCursor;
            modifiedPaymentId = paymentId;
            PaymentListId = paymentListId;
            EbppPaymentId = Guid.Empty;
            InitializeComponent();
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Takes over an e-bill. With modifiedPaymentId empty, Load skips the edit loaders and goes
        /// to LoadMaskEbpp when EbppMode is set.
        /// </summary>
        public DlgESR(Guid ebppPaymentId)
        {
            Cursor.Current = Cursors.WaitCursor;
            modifiedPaymentId = Guid.Empty;
            PaymentListId = Guid.Empty;
            EbppPaymentId = ebppPaymentId;
            InitializeComponent();
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Prefill for a scanned or passed-in slip. The account and reference are stored raw for
        /// the lookups in Load, and only formatted copies are shown.
        /// </summary>
        public DlgESR(string strDebitAccount, string strAccount, double dAmount, string strCurrency, Guid pBeneficiaryID, string strReference, string codeLine, bool addNewDebitAccount)
        {
            modifiedPaymentId = Guid.Empty;
            PaymentListId = Guid.Empty;
            EbppPaymentId = Guid.Empty;
            InitializeComponent();

            esrAccount = strAccount;
            tbesrTeilnehmer1.Text = ESRFunc.DisplayFormatTN(strAccount);
            tbBetrag1.Betrag = dAmount;
            // Any currency other than "CHF", including null or an empty string, selects EUR.
            radioButton1.Checked = strCurrency == "CHF";
            radioButton2.Checked = strCurrency != "CHF";
            if (radioButton2.Checked)
            {
                // Only the EUR case writes the label. For CHF the label keeps the text loaded from
                // resources.
                lblCurrency.Text = "EUR";
            }
            // debitAccount is a base-class field. Load shows it through IBANFunc.DisplayFormat
            // when it is not empty.
            debitAccount = strDebitAccount;
            beneficiaryID = pBeneficiaryID;
            comReference = strReference;
            this.codeLine = codeLine;
            tbReferenz1.Text = ESRFunc.DisplayFormatRN(strReference);
            // Stored in the base-class field and not read anywhere in this class.
            this.addNewDebitAccount = addNewDebitAccount;
        }

        /// <summary>
        /// Shown is subscribed here so DisablwelleTro runs after the fields are filled. In design
        /// mode nothing is loaded.
        /// </summary>
        void DlgESR_Load(object sender, EventArgs e)
        {
            Shown += DlgESR_Shown;

            if (Utilities.DesignMode())
                return;

            // Set before the mode branches, so an edited or e-bill payment also shows whatever
            // codeLine holds.
            lblCodeLine.Text = codeLine;

            // A non-empty payment id wins over EbppMode. Among edits, ArchiveMode is tested before
            // PaymentListMode.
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
                // For a new payment the debit account comes from the caller when one was given,
                // otherwise from the default.
                dtDueDate.Value = DefaultItemFunctions.GetDefaultDueDate();
                if (debitAccount.Length > 0)
                {
                    // SelectedAccount is set from formatted text here. The default branch gets the
                    // text from an account id instead.
                    cbDebitAccounts1.SelectedAccount = IBANFunc.DisplayFormat(debitAccount);
                }
                else
                {
                    cbDebitAccounts1.SelectedAccount = Account.GetAccountFromID(DefaultItemFunctions.GetDefaultDebitAccount(), false);
                }
                // New payments are counted in the balance by default.
                chbUseInBalance.Checked = true;
                // LoadBank runs first and fills the first address with the holder of the account.
                // If LoadBeneficiaryData then succeeds, it overwrites the booking text and
                // accounting account that LoadBank set. LoadBank's return value is ignored.
                LoadBank(esrAccount);
                // A known beneficiary id wins over the reference lookup, and focus then moves to
                // the reference field.
                if (beneficiaryID != Guid.Empty)
                {
                    LoadBeneficiary(beneficiaryID);
                    tbReferenz1.Select();
                }
                else if (comReference.Length == 27)
                {
                    // For a 27-character reference, LoadBeneficiary tries its first 14 characters
                    // and then its first 6. A reference of any other length skips both the lookup
                    // and the focus change.
                    LoadBeneficiary(comReference, esrAccount);
                    // Focus goes to OK when an amount was prefilled, otherwise to the amount
                    // field.
                    if (tbBetrag1.Betrag > 0)
                    {
                        btnOK.Select();
                    }
                    else
                    {
                        tbBetrag1.Select();
                    }
                }
            }

            // The address format is checked after loading, because loading can replace both
            // addresses.
            GuiUtilities.ValidateFormHeight(this);
            CheckAddressFormat(plzAddress1, btnIso1);
            CheckAddressFormat(plzAddress2, btnIso2);
        }

        void DlgESR_Shown(object sender, EventArgs e)
        {
            DisablwelleTro();
        }
        /// <summary>
        /// Both click handlers read radioButton1, so either button gives the same label. The
        /// loaders call this one with null arguments, because sender and e are not used.
        /// </summary>
        void radioButton1_Click(object sender, EventArgs e)
        {
            lblCurrency.Text = radioButton1.Checked ? "CHF:" : "EUR:";
        }
        void radioButton2_Click(object sender, EventArgs e)
        {
            lblCurrency.Text = radioButton1.Checked ? "CHF:" : "EUR:";
        }
        void btnPostAddrSearch_Click(object sender, EventArgs e)
        {
            // Searches ESR_Z holders by the first line of the first address, sorted by name. The
            // chosen holder fills the first address and the participant number.
            DlgSelectHolder dlg = new DlgSelectHolder(Constants.PaymentType.ESR_Z, plzAddress1.Address.GetNameOrAddressLine1(), DlgSelectHolder.SortType.Name);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                FillPostBeneficiary(dlg.Holder);
                // Focus moves to the amount after a selection. A cancelled search leaves focus
                // where it was.
                tbBetrag1.Select();
            }
        }
        /// <summary>
        /// Shared by all three flat search buttons to show a hand cursor while hovering.
        /// </summary>
        void OnMouseEnterSearch(object sender, EventArgs e)
        {
            Cursor = Cursors.Hand;
        }
        void OnMouseLeaveSearch(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
        }
        void btnPostkontoSearch_Click(object sender, EventArgs e)
        {
            // Searches by the displayed participant number, sorted by account, and feeds the
            // result into the same path as the name search.
            DlgSelectHolder dlg = new DlgSelectHolder(Constants.PaymentType.ESR_Z, tbesrTeilnehmer1.Text, DlgSelectHolder.SortType.Account);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                FillPostBeneficiary(dlg.Holder);
                tbBetrag1.Select();
            }
        }
        void btnBankAddrSearch_Click(object sender, EventArgs e)
        {
            // Searches ESR_ES holders by the first line of the second address. The result fills
            // the second address, and the first address too when a matching ESR_Z holder is found.
            DlgSelectHolder dlg = new DlgSelectHolder(Constants.PaymentType.ESR_ES, plzAddress2.Address.GetNameOrAddressLine1(), DlgSelectHolder.SortType.Name);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                FillBankBeneficiary(dlg.Holder);
                // The accounting account comes from the ESR_ES holder every time.
                // FillPostBeneficiary applies a holder's account only when no second address is
                // set.
                FibuInitBeneficiary(dlg.Holder.FibuAccountNo);
                tbBetrag1.Select();
            }
        }
        /// <summary>
        /// PerformClick reuses the button's handler, so Ctrl+Enter and a click take the same path.
        /// </summary>
        void plzAddress1_CtrlEnterPressed()
        {
            btnPostAddrSearch.PerformClick();              
        }

        void plzAddress2_CtrlEnterPressed()
        {
            btnBankAddrSearch.PerformClick();
        }

        void tbesrTeilnehmer1_CtrlEnterPressed()
        {
 		    btnPostkontoSearch.PerformClick();              		
        }

        /// <summary>
        /// Steps run in order: validate, pick the target list, close the booking, then write the
        /// payment and list item, then update beneficiaries. Any earlier step that returns false
        /// ends the handler before anything is saved.
        /// </summary>
        void btnOK_Click(object sender, EventArgs e)
        {
            // Resolves to the parameterless Validate defined in this class, which runs before
            // anything is written.
            if (!Validate())
            {
                return;
            }

            Guid paymentListId = Guid.Empty;
            // paymentListId is passed by ref and stays Guid.Empty unless the call sets it. Empty
            // means no list is involved.
            if (!GetPaymentListIdForPayment(ref paymentListId))
            {
                return;
            }

            double temp = 0;
            // If parsing fails, temp stays 0, and that 0 is what is passed on to the booking.
            double.TryParse(tbBetrag1.Text, out temp);
            // The second argument is true for EUR. The currency code is derived from the same
            // radio button.
            if (!FibuFinishBookingOpen(temp, !radioButton1.Checked, radioButton1.Checked ? "CHF" : "EUR"))
            {
                return;
            }

            var benefitAccount = string.Empty;
            var comReference = string.Empty;
            AddressBase bankaddress = null;
            // The second address is read first, because its validity decides which box is the
            // beneficiary.
            var benefitAddress = plzAddress2.Address;
            // With no valid second address this is a direct slip: the first address is the
            // beneficiary and the participant number serves as the beneficiary account. Otherwise
            // the first address is the bank and the second is the beneficiary.
            if (!benefitAddress.IsValid(false))
            {
                benefitAddress = plzAddress1.Address;
                // Here comReference holds the displayed participant text. It becomes the
                // BenAccount key of the single ESR_Z beneficiary refresh.
                comReference = tbesrTeilnehmer1.Text;
            }
            else
            {
                bankaddress = plzAddress1.Address;
                // Only the first 14 characters of the transfer-format reference are kept as the
                // key for the bank-side beneficiary. LoadBeneficiary(string, string) looks it up
                // by the same 14 characters.
                comReference = tbReferenz1.TransferFormat(tbesrTeilnehmer1.Text).Substring(0, 14);
                // Used as BenAccount of the bank record and as BankAccount of the ESR_ES record
                // further down.
                benefitAccount = tbesrTeilnehmer1.Text;
            }

            // The same account id goes into the payment, the list item, the profile and
            // UpdateAccount.
            Guid debAccountId = cbDebitAccounts1.SelectedAccountId;

            string fibuName = string.Empty;
            int periodeID = 0;
            int bookingID = 0;

            // In payment-list mode no payment record or booking is written here, so affectedDSN is
            // only set further down from the list item.
            if (!PaymentListMode)
            {
                // The booking is written before the payment, so its accounting name, period id and
                // booking id can be stored with the payment.
                FibuWriteBooking(out fibuName, out periodeID, out bookingID);

                // modifiedPaymentId is Guid.Empty for a new payment. The reference is passed in
                // transfer format built with the participant number. The returned id is kept in
                // affectedDSN.
                affectedDSN = Payment.UpdatwelleTro(modifiedPaymentId, Constants.PaymentType.ESR_Z,
                     debAccountId, null, this.dtDueDate.Value.Date,
                     null, this.cbBookingtexts1.Text, this.tbBetrag1.Text,
                     benefitAddress,
                     tbesrTeilnehmer1.TransferFormat(), string.Empty,
                     string.Empty, radioButton1.Checked ? "CHF" : "EUR",
                     bankaddress, string.Empty, string.Empty,
                     this.chbUseInBalance.Checked ? PaymentFlag.UseInBalance : 0, string.Empty,
                     string.Empty, false, tbReferenz1.TransferFormat(tbesrTeilnehmer1.Text),
                     fibuName, periodeID, bookingID, string.Empty, 0);
            }
            // Links the e-bill to affectedDSN. Because the branches exclude each other, an e-bill
            // payment never writes a list item here.
            if (EbppMode)
            {
                EbppPayment.LinkToPayment(EbppPaymentId, affectedDSN);
            }
            else if (PaymentListMode || paymentListId != Guid.Empty)
            {
                // The defaults target the item being edited on the dialog's own list.
                Guid paymentId = modifiedPaymentId;
                Guid paymentListIdUsed = PaymentListId;
                // A list chosen for a new payment gets a fresh item, because paymentId is cleared.
                // The stored payment is also moved onto that list first.
                if (paymentListId != Guid.Empty)
                {
                    paymentId = Guid.Empty;
                    paymentListIdUsed = paymentListId;
                    Payment.UpdatwelleTroListId(affectedDSN, paymentListIdUsed);
                }
                // The reference is stored only when the field holds text, which matches Validate
                // letting it be empty in list mode.
                Guid retPaymentId = PaymentListItem.UpdatwelleTro(paymentId, paymentListIdUsed,
                    Constants.PaymentType.ESR_Z, debAccountId, null,
                    this.cbBookingtexts1.Text, bankaddress, benefitAddress,
                    tbesrTeilnehmer1.TransferFormat(), string.Empty,
                    string.Empty, string.Empty, radioButton1.Checked ? "CHF" : "EUR",
                    this.tbBetrag1.Text, 
                    this.tbReferenz1.Text.Trim().Length > 0 ? tbReferenz1.TransferFormat(tbesrTeilnehmer1.Text) : string.Empty, string.Empty,
                    this.chbUseInBalance.Checked ? PaymentFlag.UseInBalance : 0, false,
                    string.Empty, string.Empty,
                    chbFibu.Checked ? fibudata.lGegenkonto.ToString() : string.Empty,
                    chbFibu.Checked ? fibudata.lSplitkonto[0].ToString() : string.Empty,
                    null, 0);

                // In list mode the returned item id becomes the result, so the empty check below
                // also covers a failed list write.
                if (PaymentListMode)
                {
                    // When chbFibu is checked, the call above also passes the counter account and
                    // the first split account as strings. Otherwise it passes empty strings.
                    affectedDSN = retPaymentId;
                }
                else
                {
                    // Outside list mode, listeners are told which list received the item.
                    EventCenter.FirwelleTroListChanged(paymentListIdUsed);
                }
            }
            // Guid.Empty here means the write failed, and the dialog stays open showing the last
            // error.
            if (affectedDSN == Guid.Empty)
            {
                // Shows String5 and the last error message on separate lines in a warning box.
                MessageBox.Show(string.Format("{0}\n{1}", Strings.String5, UserContext.Instance.LastErrorMessage), null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // The remembered account and due date are only updated for new payments, so
                // editing an old one does not change the defaults.
                if (modifiedPaymentId == Guid.Empty)
                {
                    Settings.WriteProfileString("IxsaTro", "LastAccountUsed", debAccountId.ToString());
                    // The due date is stored as its full DateTime text.
                    Settings.WriteProfileString("IxsaTro", "LastDueDateUsed", this.dtDueDate.Value.ToString());
                }

                // With a bank, two beneficiary records are refreshed. The bank record is keyed by
                // the participant number, and the beneficiary record is keyed by the 14-character
                // reference with the participant number as its bank account.
                if (bankaddress != null && bankaddress.IsValid(false))
                {
                    // Both records below get the same currency, due date, booking text and
                    // FibuBeneficiary() value.
                    Beneficiary.FreshUpAccount(new BeneficiaryCreateOrUpdateParam
                    {
                        PaymentType = Constants.PaymentType.ESR_Z,
                        BenAccount = benefitAccount,
                        Currency = radioButton1.Checked ? Constants.constCHF : Constants.constEUR,
                        Date = dtDueDate.Value.Date,
                        Bookingtext = cbBookingtexts1.Text,
                        BeneficiaryAddress = bankaddress,
                        FibuAccount = FibuBeneficiary()
                    });
                    // ComReference keeps the full transfer-format reference, but only when the
                    // field has text. BenAccount keeps just its first 14 characters.
                    Beneficiary.FreshUpAccount(new BeneficiaryCreateOrUpdateParam
                    {
                        PaymentType = Constants.PaymentType.ESR_ES,
                        BenAccount = comReference,
                        BankAccount = benefitAccount,
                        Currency = radioButton1.Checked ? Constants.constCHF : Constants.constEUR,
                        Date = dtDueDate.Value.Date,
                        Bookingtext = cbBookingtexts1.Text,
                        ComReference = this.tbReferenz1.Text.Trim().Length > 0 ? tbReferenz1.TransferFormat(tbesrTeilnehmer1.Text) : string.Empty,
                        BeneficiaryAddress = benefitAddress,
                        FibuAccount = FibuBeneficiary()
                    });
                }
                else
                {
                    // A direct slip refreshes one ESR_Z record, keyed by the displayed participant
                    // text, with the first address.
                    Beneficiary.FreshUpAccount(new BeneficiaryCreateOrUpdateParam
                    {
                        PaymentType = Constants.PaymentType.ESR_Z,
                        BenAccount = comReference,
                        Currency = radioButton1.Checked ? Constants.constCHF : Constants.constEUR,
                        Date = dtDueDate.Value.Date,
                        Bookingtext = cbBookingtexts1.Text,
                        BeneficiaryAddress = benefitAddress,
                        FibuAccount = FibuBeneficiary()
                    });
                }
                // Runs in both branches and stores FibuDebitor() with the debit account.
                Account.UpdateAccount(KindOfDB.ESR, debAccountId, FibuDebitor());
                // Hands the booking text to FinalizeDialog together with DialogResult.OK.
                FinalizeDialog(DialogResult.OK, cbBookingtexts1.Text);
            }
        }

        /// <summary>
        /// After the bank is filled, the postal holder is looked up by the bank's account, and it
        /// fills the first address only if address conversion succeeds.
        /// </summary>
        void FillBankBeneficiary(Beneficiary ben)
        {
        	// The selected holder's own address fills the second box.
        	plzAddress2.Address = ben.GetBeneficiaryAddress();
            // With no BankAccount, the participant number and the first address stay as they were.
            if(ben.BankAccount.Length>0)
            {
            	tbesrTeilnehmer1.Text = ESRFunc.DisplayFormatTN(ben.BankAccount);
                // Despite its name, benefitAddress is a Beneficiary. Convert may replace it
                // through ref before its address is read.
                var benefitAddress = Beneficiary.GetBeneficiaryFromAccount(ben.BankAccount, DebitAccountType.All, Constants.PaymentType.ESR_Z);
                if (benefitAddress != null)
                {
                    if (BeneficiaryAddressConversionManager.Convert(benefitAddress.BeneficiaryID.Value, ref benefitAddress))
                    {
                        plzAddress1.Address = benefitAddress.GetBeneficiaryAddress();
                    }
                }
            }
            // The booking text is filled only when the field is empty and the holder has text.
            if (cbBookingtexts1.Text.Length == 0 && ben.Bookingtext.Length > 0)
            {
                cbBookingtexts1.Text = ben.Bookingtext;
            }
            // The currency follows the beneficiary only while no amount has been entered.
            if (tbBetrag1.Betrag == 0)
            {
                radioButton1.Checked = ben.Currency == Constants.constCHF;
                radioButton2.Checked = ben.Currency != Constants.constCHF;
            }
        }
        
        /// <summary>
        /// Currency and accounting account are taken from the holder only when no bank address is
        /// set. The currency additionally requires no amount yet, so existing input wins.
        /// </summary>
        void FillPostBeneficiary(Beneficiary ben)
        {
      		// The participant number comes from BenAccount here, whereas FillBankBeneficiary uses
      		// BankAccount.
      		plzAddress1.Address = ben.GetBeneficiaryAddress();
            tbesrTeilnehmer1.Text = ESRFunc.DisplayFormatTN(ben.BenAccount);
            // Replaced whenever the field is empty, even with an empty holder text.
            if (cbBookingtexts1.Text.Length == 0)
            {
                cbBookingtexts1.Text = ben.Bookingtext;
            }
            if (!plzAddress2.Address.IsValid(false) && tbBetrag1.Betrag == 0)
            {
                radioButton1.Checked = ben.Currency == Constants.constCHF;
                radioButton2.Checked = ben.Currency != Constants.constCHF;
            }
            // FillPostBeneficiary never touches plzAddress2, so this test gives the same result as
            // the one above.
            if (!plzAddress2.Address.IsValid(false))
            {
                FibuInitBeneficiary(ben.FibuAccountNo);
            }
        }        
        
        void LoadMask()
        {
            // The query selects by PaymentId. If no row loads, the form keeps its designer
            // defaults.
            VWPayment vwpayment = new VWPayment(KindOfDB.ESR);
            vwpayment.Query.Where(vwpayment.Query.PaymentId == modifiedPaymentId);

            if (vwpayment.Query.Load())
            {
                // A null due date becomes today.
                this.dtDueDate.Value = vwpayment.DueDate ?? DateTime.Today;
                cbDebitAccounts1.SelectedAccount = vwpayment.Number;
                cbBookingtexts1.Text = vwpayment.Bookingtext;
                // Bit value 64 of the stored flag sets the balance checkbox.
                chbUseInBalance.Checked = ((vwpayment.Flag.GetSafeInt() & 64) == 64);

                // Same layout rule as btnOK_Click, reversed: a valid bank address goes to the
                // first box and the beneficiary to the second.
                if (!vwpayment.GetBankAddress().IsValid(false))
                {
                    plzAddress1.Address = vwpayment.GetBeneficiaryAddress();
                }
                else
                {
                    plzAddress1.Address = vwpayment.GetBankAddress();
                    plzAddress2.Address = vwpayment.GetBeneficiaryAddress();
                }
                string strKonto = vwpayment.BenAccount;
                // DisplayFormatTN returns a bool. When it returns false, the participant field
                // stays empty.
                if (ESRFunc.DisplayFormatTN(ref strKonto))
                {
                    tbesrTeilnehmer1.Text = strKonto;
                }

                radioButton1.Checked = vwpayment.Currency == Constants.constCHF;
                radioButton2.Checked = vwpayment.Currency != Constants.constCHF;
                // The Click handler is called by hand because setting Checked in code does not
                // raise Click, and the currency label would otherwise keep its old text.
                radioButton1_Click(null, null);
                tbBetrag1.Betrag = Convert.ToDouble(vwpayment.Amount);
                tbReferenz1.Text = ESRFunc.DisplayFormatRN(vwpayment.ComReference);
                // Only open payments restore a booking. Archive, list and e-bill loading do not
                // call FibuReadBooking.
                FibuReadBooking(vwpayment.CMFibuName, vwpayment.CMPeriodeId.GetSafeInt(), vwpayment.CMBookingId.GetSafeInt());
                // Passes the stored e-bill details to the base class for display.
                ReadEbppInfo(vwpayment.EbppPaymentId, ((int?)vwpayment.DocType).GetSafeInt(), vwpayment.InDate.GetSafeDateTime(), vwpayment.DetailLink1, vwpayment.XmlAvailable.GetSafeBool(), vwpayment.PdfAvailable.GetSafeBool());
            }
        }
        void LoadMaskArchiv()
        {
            // Fills the form from VWArchiv field by field, in the same order as LoadMask.
            VWArchiv vwArchiv = new VWArchiv(KindOfDB.ESR);
            vwArchiv.Query.Where(vwArchiv.Query.PaymentId == modifiedPaymentId);

            if (vwArchiv.Query.Load())
            {
                this.dtDueDate.Value = vwArchiv.DueDate ?? DateTime.Today;
                cbDebitAccounts1.SelectedAccount = vwArchiv.Number;
                cbBookingtexts1.Text = vwArchiv.Bookingtext;
                chbUseInBalance.Checked = ((vwArchiv.Flag.GetSafeInt() & 64) == 64);
                if (!vwArchiv.GetBankAddress().IsValid(false))
                {
                    plzAddress1.Address = vwArchiv.GetBeneficiaryAddress();
                }
                else
                {
                    plzAddress1.Address = vwArchiv.GetBankAddress();
                    plzAddress2.Address = vwArchiv.GetBeneficiaryAddress();
                }
                string strKonto = vwArchiv.BenAccount;
                if (ESRFunc.DisplayFormatTN(ref strKonto))
                {
                    tbesrTeilnehmer1.Text = strKonto;
                }

                radioButton1.Checked = vwArchiv.Currency == Constants.constCHF;
                radioButton2.Checked = vwArchiv.Currency != Constants.constCHF;
                radioButton1_Click(null, null);
                tbBetrag1.Betrag = Convert.ToDouble(vwArchiv.Amount);
                tbReferenz1.Text = ESRFunc.DisplayFormatRN(vwArchiv.ComReference);
                ReadEbppInfo(vwArchiv.EbppPaymentId, ((int?)vwArchiv.DocType).GetSafeInt(), vwArchiv.InDate.GetSafeDateTime(), vwArchiv.DetailLink1, vwArchiv.XmlAvailable.GetSafeBool(), vwArchiv.PdfAvailable.GetSafeBool());
            }
        }
        void LoadMaskPaymentList()
        {
            VWPaymentListItem vwPaymentListItem = new VWPaymentListItem(KindOfDB.ESR);
            // Selects by PaymentListItemId, because in list mode modifiedPaymentId holds the list
            // item id.
            vwPaymentListItem.Query.Where(vwPaymentListItem.Query.PaymentListItemId == modifiedPaymentId);

            if (vwPaymentListItem.Query.Load())
            {
                // List items have no due date, so the date control keeps its default.
                cbDebitAccounts1.SelectedAccount = vwPaymentListItem.Number;
                cbBookingtexts1.Text = vwPaymentListItem.Bookingtext;
                chbUseInBalance.Checked = ((vwPaymentListItem.Flag.GetSafeInt() & 64) == 64);

                if (!vwPaymentListItem.GetBankAddress().IsValid(false))
                {
                    plzAddress1.Address = vwPaymentListItem.GetBeneficiaryAddress();
                }
                else
                {
                    plzAddress1.Address = vwPaymentListItem.GetBankAddress();
                    plzAddress2.Address = vwPaymentListItem.GetBeneficiaryAddress();
                }
                string strKonto = vwPaymentListItem.BenAccount;
                if (ESRFunc.DisplayFormatTN(ref strKonto))
                {
                    tbesrTeilnehmer1.Text = strKonto;
                }

                radioButton1.Checked = vwPaymentListItem.Currency == Constants.constCHF;
                radioButton2.Checked = vwPaymentListItem.Currency != Constants.constCHF;
                radioButton1_Click(null, null);
                tbBetrag1.Betrag = Convert.ToDouble(vwPaymentListItem.Amount);
                tbReferenz1.Text = ESRFunc.DisplayFormatRN(vwPaymentListItem.ComReference);
            }
        }
     	void LoadMaskEbpp()
        {
            EbppPayment ebpp = new EbppPayment(KindOfDB.ESR);
            // When the primary key does not load, the form stays empty.
            if (ebpp.LoadByPrimaryKey(EbppPaymentId))
            {
                // An attachment counts as available only when its flag is set and its data is
                // non-empty.
                PrepareEbppControls(((int?)ebpp.DocType).GetSafeInt(), ebpp.InDate.GetSafeDateTime(), ebpp.DetailLink1, ebpp.XmlAvailable.GetSafeBool() && ebpp.XmlData != null && ebpp.XmlData.Length != 0,
                    ebpp.PdfAvailable.GetSafeBool() && ebpp.PdfData != null && ebpp.PdfData.Length != 0);

                // The default debit account is used, as on the new-payment path.
                cbDebitAccounts1.SelectedAccount = Account.GetAccountFromID(DefaultItemFunctions.GetDefaultDebitAccount(), false);

                dtDueDate.Value = ebpp.DueDate.GetSafeDateTime();
                chbUseInBalance.Checked = true;
                // LoadBank fills the first address, but the next line replaces it with the e-bill
                // address. So only the booking text and accounting account from LoadBank remain.
                LoadBank(ebpp.BenAccount);
                plzAddress1.Address = ebpp.GetBeneficiaryAddress();
                tbesrTeilnehmer1.Text = ESRFunc.DisplayFormatTN(ebpp.BenAccount);

                radioButton1.Checked = ebpp.Currency == Constants.constCHF;
                radioButton2.Checked = ebpp.Currency != Constants.constCHF;
                radioButton1_Click(null, null);
                tbBetrag1.Betrag = Convert.ToDouble(ebpp.Amount);

                tbReferenz1.Text = ESRFunc.DisplayFormatRN(ebpp.ComReference);
            }
        }
        /// <summary>
        /// The first address needs at least two lines. The second may be empty but not exactly one
        /// line. A zero amount and an empty reference are accepted only in payment-list mode.
        /// </summary>
        bool Validate()
        {
            // The base class's common checks run first, and their failure ends validation.
            if (!ValidateCommonData())
            {
                return false;
            }
            // A name alone counts as one line and fails here.
            if (plzAddress1.Address.LineCount() < 2)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String34, plzAddress1, true);
                return false;
            }
            // Zero lines is allowed and means a direct slip. Two or more lines mean a bank is
            // involved.
            if (plzAddress2.Address.LineCount() == 1)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String275, plzAddress2, true);
                return false;
            }
            string msg;
            // The participant number is checked against the selected currency.
            if (!tbesrTeilnehmer1.Validate(radioButton1.Checked ? "CHF" : "EUR", out msg))
            {
                Balloon.Instance.ShowBalloonMessage(this, msg, tbesrTeilnehmer1, true);
                return false;
            }
            if (!PaymentListMode && tbBetrag1.Betrag == 0)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String39, tbBetrag1, true);
                return false;
            }
            // The reference is checked against the participant number, since the format of a valid
            // reference depends on it.
            if (!PaymentListMode || tbReferenz1.Text.Trim().Length > 0)
            {
                if (!tbReferenz1.Validate(tbesrTeilnehmer1.Text, out msg))
                {
                    Balloon.Instance.ShowBalloonMessage(this, msg, tbReferenz1, true);
                    return false;
                }
            }
            return true;
        }

        void LoadBeneficiary(Guid beneficiaryID)
        {
            // A null result is handled by LoadBeneficiaryData, which then changes nothing.
            Beneficiary ben = Beneficiary.GetEntity(beneficiaryID);
            LoadBeneficiaryData(ben);
        }

        /// <summary>
        /// The first 14 reference characters are tried first, then the first 6, for beneficiaries
        /// saved under a shorter key. A null result leaves the controls unchanged.
        /// </summary>
        void LoadBeneficiary(string comReference, string esrAccount)
        {
            Beneficiary ben = Beneficiary.GetBeneficiaryFromComReferenceESR(comReference.Substring(0, 14), esrAccount, Constants.PaymentType.ESR_ES);
            if (ben == null)
            {
                // Both tries are limited to ESR_ES holders of the same account.
                ben = Beneficiary.GetBeneficiaryFromComReferenceESR(comReference.Substring(0, 6), esrAccount, Constants.PaymentType.ESR_ES);
            }
            LoadBeneficiaryData(ben);
        }

        /// <summary>
        /// A null beneficiary, or one whose address conversion fails, leaves the form unchanged.
        /// </summary>
        void LoadBeneficiaryData(Beneficiary ben)
        {
            if (ben != null)
            {
                // Convert may replace ben through ref, and only a true result lets its data fill
                // the form.
                if (BeneficiaryAddressConversionManager.Convert(ben.BeneficiaryID.Value, ref ben))
                {
                    // Unlike the Fill methods, this sets the booking text without checking whether
                    // it is empty.
                    plzAddress2.Address = ben.GetBeneficiaryAddress();
                    cbBookingtexts1.Text = ben.Bookingtext;
                    FibuInitBeneficiary(ben.FibuAccountNo);
                }
            }
        }
        /// <summary>
        /// Returns true only when a holder was found and its address converted. The first address,
        /// booking text and accounting account are then replaced.
        /// </summary>
        bool LoadBank(string strKonto)
        {
            // Looks up an ESR_Z holder of the account across all debit account types.
            Beneficiary ben = Beneficiary.GetBeneficiaryFromAccount(strKonto, DebitAccountType.All, Constants.PaymentType.ESR_Z);
            if (ben != null)
            {
                if (BeneficiaryAddressConversionManager.Convert(ben.BeneficiaryID.Value, ref ben))
                {
                    plzAddress1.Address = ben.GetBeneficiaryAddress();
                    cbBookingtexts1.Text = ben.Bookingtext;
                    FibuInitBeneficiary(ben.FibuAccountNo);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Rounding applies only to CHF while the setting is on. Cancel keeps the typed amount and
        /// turns rounding off for good through the profile. OK replaces the amount with the rounded
        /// one.
        /// </summary>
        double tbBetrag1_TBBetragRoundAmount(double amount)
        {
            if (radioButton1.Checked && roundCHFAmount)
            {
                double roundedAmount = Utilities.RoundAmountTo5(amount);
                // No prompt appears when the amount is already rounded.
                if (roundedAmount != amount)
                {
                    if (new MsgBoxCheck().Show("ShowRoundAmountWarning", DialogResult.OK, Strings.String104, 
                        Strings.String160, Strings.String161, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                    {
                        Settings.WriteProfileBool("IxsaTro", "RoundCHFAmount", false);
                        this.roundCHFAmount = false;
                    }
                    else
                    {
                        amount = roundedAmount;
                    }
                }
            }
            // The amount comes back unchanged for EUR, when rounding is off, when it is already
            // rounded, or after Cancel.
            return amount;
        }

        /// <summary>
        /// For CHF the total comes from the amount text. When there is no second split amount, the
        /// first split takes the whole total.
        /// </summary>
        void btnFibu_Click(object sender, EventArgs e)
        {
            if (radioButton1.Checked)
            {
                // A failed parse writes 0 into dTotalBetrag.
                double.TryParse(tbBetrag1.Text, out this.fibudata.dTotalBetrag);
                // For example, a total of 100 with dBetrag[1] equal to 0 sets dBetrag[0] to 100.
                if (fibudata.dBetrag[1] == 0)
                {
                    fibudata.dBetrag[0] = fibudata.dTotalBetrag;
                }
            }
            // The first argument is true for EUR.
            FibuPressed(!radioButton1.Checked, radioButton1.Checked);
        }
		/// <summary>
		/// Placeholders %ZA, %BT and %KO are replaced here, and the rest come from the beneficiary
		/// address. For example, the default "%BT - %BE1, %BE4" becomes the booking text followed
		/// by address fields.
		/// </summary>
		protected override string GetWinFibuDefaultText()
        {
            string winFibu = Settings.GetProfileString("IxsaTro", "WinFibuBuchungstext", "%BT - %BE1, %BE4");
            // %ZA and %BT are replaced before the address step, so placeholders inside the booking
            // text are expanded by ReplaceFibuDefaultText as well.
            winFibu = winFibu.Replace("%ZA", Strings.String173);
            winFibu = winFibu.Replace("%BT", cbBookingtexts1.Text);
			// The beneficiary is the second address when it is valid, otherwise the first one, the
			// same rule btnOK_Click uses.
			AddressBase benaddress = plzAddress2.Address;
			if (!benaddress.IsValid(false))
			{
				benaddress = plzAddress1.Address;
            }
			winFibu = benaddress.ReplaceFibuDefaultText(winFibu);
			// %KO takes the reference exactly as displayed.
			winFibu = winFibu.Replace("%KO", tbReferenz1.Text);
            return winFibu;
        }

        /// <summary>
        /// CheckedChanged fires on both buttons at each switch. Only the button that became checked
        /// sets the image, so it changes once per switch.
        /// </summary>
        void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton1.Checked)
            {
                panelES.BackgroundImage = Images.chfesr;
            }
        }
        void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton2.Checked)
            {
                panelES.BackgroundImage = Images.euresr;
            }
        }

        /// <summary>
        /// Changing the debit account can change which address format applies, so both addresses
        /// are checked again.
        /// </summary>
        void cbDebitAccounts1_AccountSelectionChanged(Account account)
        {
            CheckAddressFormat(plzAddress1, btnIso1);
            CheckAddressFormat(plzAddress2, btnIso2);
        }

        /// <summary>
        /// Leaving the box checks its format again against the current debit account.
        /// </summary>
        void plzAddress1_Leave(object sender, EventArgs e)
        {
            CheckAddressFormat(plzAddress1, btnIso1);
        }

        void plzAddress2_Leave(object sender, EventArgs e)
        {
            CheckAddressFormat(plzAddress2, btnIso2);
        }

        /// <summary>
        /// Only the designer container is disposed here, and the base handles the rest.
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
        /// Builds the controls this class adds and only adjusts the controls inherited from
        /// DlgZahlung. The event wiring here connects OK, the accounting button, the search
        /// buttons, the radio buttons, the address Leave events, rounding and Load. Layout is
        /// suspended first and resumed at the end.
        /// </summary>
        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgESR));
            var address1 = new StructuredAddress();
            var address2 = new StructuredAddress();
        	this.plzAddress1 = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddress(true);
        	this.plzAddress2 = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddress(true);
        	this.tbReferenz1 = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBReferenz();
        	this.tbesrTeilnehmer1 = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBESRTeilnehmer();
        	this.tbBetrag1 = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag();
        	this.radioButton1 = new ZalroRix.Shared.GUI.Controls.FocusedRadioButton();
        	this.radioButton2 = new ZalroRix.Shared.GUI.Controls.FocusedRadioButton();
        	this.lblCurrency = new System.Windows.Forms.Label();
        	this.lblLInhaber1 = new System.Windows.Forms.Label();
        	this.lblLInhaber2 = new System.Windows.Forms.Label();
        	this.lblLInhaber3 = new System.Windows.Forms.Label();
        	this.lblLInhaber4 = new System.Windows.Forms.Label();
        	this.btnPostAddrSearch = new System.Windows.Forms.Button();
        	this.btnBankAddrSearch = new System.Windows.Forms.Button();
        	this.btnPostkontoSearch = new System.Windows.Forms.Button();
        	this.lblCodeLine = new System.Windows.Forms.Label();

        	this.panelES.SuspendLayout();
        	((System.ComponentModel.ISupportInitialize)(this.pbHtml)).BeginInit();
        	((System.ComponentModel.ISupportInitialize)(this.pbPdf)).BeginInit();
            this.panelHeader.SuspendLayout();
        	this.panelEbpp.SuspendLayout();
        	this.panelCommon.SuspendLayout();
        	((System.ComponentModel.ISupportInitialize)(this.pbXml)).BeginInit();
            this.SuspendLayout();
            // 
            // dtDueDate
            // 
            this.helpProvider.SetShowHelp(this.dtDueDate, ((bool)(resources.GetObject("dtDueDate.ShowHelp"))));
            // 
            // lblTermin
            // 
            this.helpProvider.SetShowHelp(this.lblTermin, ((bool)(resources.GetObject("lblTermin.ShowHelp"))));
            // 
            // label4
            // 
            this.helpProvider.SetShowHelp(this.label4, ((bool)(resources.GetObject("label4.ShowHelp"))));
            // 
            // label3
            // 
            this.helpProvider.SetShowHelp(this.label3, ((bool)(resources.GetObject("label3.ShowHelp"))));
            // 
            // panelES
            // 
            resources.ApplyResources(this.panelES, "panelES");
            this.panelES.Controls.Add(this.lblCodeLine);
            this.panelES.Controls.Add(this.btnPostkontoSearch);
            this.panelES.Controls.Add(this.btnBankAddrSearch);
            this.panelES.Controls.Add(this.btnPostAddrSearch);
            this.panelES.Controls.Add(this.lblLInhaber4);
            this.panelES.Controls.Add(this.lblLInhaber3);
            this.panelES.Controls.Add(this.lblLInhaber2);
            this.panelES.Controls.Add(this.lblLInhaber1);
            this.panelES.Controls.Add(this.lblCurrency);
            this.panelES.Controls.Add(this.radioButton2);
            this.panelES.Controls.Add(this.radioButton1);
            this.panelES.Controls.Add(this.tbBetrag1);
            this.panelES.Controls.Add(this.tbesrTeilnehmer1);
            this.panelES.Controls.Add(this.tbReferenz1);
            this.panelES.Controls.Add(this.plzAddress2);
            this.panelES.Controls.Add(this.plzAddress1);
            this.helpProvider.SetShowHelp(this.panelES, ((bool)(resources.GetObject("panelES.ShowHelp"))));
            this.panelES.Controls.SetChildIndex(this.btnIso2, 0);
            this.panelES.Controls.SetChildIndex(this.btnIso1, 0);
            this.panelES.Controls.SetChildIndex(this.plzAddress1, 0);
            this.panelES.Controls.SetChildIndex(this.plzAddress2, 0);
            this.panelES.Controls.SetChildIndex(this.tbReferenz1, 0);
            this.panelES.Controls.SetChildIndex(this.tbesrTeilnehmer1, 0);
            this.panelES.Controls.SetChildIndex(this.tbBetrag1, 0);
            this.panelES.Controls.SetChildIndex(this.radioButton1, 0);
            this.panelES.Controls.SetChildIndex(this.radioButton2, 0);
            this.panelES.Controls.SetChildIndex(this.lblCurrency, 0);
            this.panelES.Controls.SetChildIndex(this.lblLInhaber1, 0);
            this.panelES.Controls.SetChildIndex(this.lblLInhaber2, 0);
            this.panelES.Controls.SetChildIndex(this.lblLInhaber3, 0);
            this.panelES.Controls.SetChildIndex(this.lblLastInhaber, 0);
            this.panelES.Controls.SetChildIndex(this.lblLastBezeichnung, 0);
            this.panelES.Controls.SetChildIndex(this.lblLInhaber4, 0);
            this.panelES.Controls.SetChildIndex(this.btnPostAddrSearch, 0);
            this.panelES.Controls.SetChildIndex(this.btnBankAddrSearch, 0);
            this.panelES.Controls.SetChildIndex(this.btnPostkontoSearch, 0);
            this.panelES.Controls.SetChildIndex(this.lblCodeLine, 0);
            // 
            // cbBookingtexts1
            // 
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
            // Bank and postal accounts: DebitAccountType holds no combinable flags, AllbutCashWIR is that choice.
            this.cbDebitAccounts1.ShowTypes = ZalroRix.Shared.Core.DebitAccountType.AllbutCashWIR;
            this.cbDebitAccounts1.AccountSelectionChanged += new Shared.GUI.Controls.ComboBoxes.AccountSelectionChangedHandler(this.cbDebitAccounts1_AccountSelectionChanged);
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
            // btnFibu
            // 
            this.helpProvider.SetShowHelp(this.btnFibu, ((bool)(resources.GetObject("btnFibu.ShowHelp"))));
            this.btnFibu.Click += new System.EventHandler(this.btnFibu_Click);
            // 
            // chbFibu
            // 
            this.chbFibu.Checked = false;
            this.chbFibu.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.helpProvider.SetShowHelp(this.chbFibu, ((bool)(resources.GetObject("chbFibu.ShowHelp"))));
            // 
            // llblLocal
            // 
            this.helpProvider.SetShowHelp(this.llblLocal, ((bool)(resources.GetObject("llblLocal.ShowHelp"))));
            // 
            // llblOnline
            // 
            resources.ApplyResources(this.llblOnline, "llblOnline");
            this.helpProvider.SetShowHelp(this.llblOnline, ((bool)(resources.GetObject("llblOnline.ShowHelp"))));
            // 
            // lblEbppDate
            // 
            resources.ApplyResources(this.lblEbppDate, "lblEbppDate");
            this.helpProvider.SetShowHelp(this.lblEbppDate, ((bool)(resources.GetObject("lblEbppDate.ShowHelp"))));
            // 
            // pbHtml
            // 
            resources.ApplyResources(this.pbHtml, "pbHtml");
            this.helpProvider.SetShowHelp(this.pbHtml, ((bool)(resources.GetObject("pbHtml.ShowHelp"))));
            // 
            // pbPdf
            // 
            this.helpProvider.SetShowHelp(this.pbPdf, ((bool)(resources.GetObject("pbPdf.ShowHelp"))));
            // 
            // panelHeader
            // 
            this.panelHeader.BackColor = System.Drawing.SystemColors.Control;
            this.helpProvider.SetShowHelp(this.panelHeader, ((bool)(resources.GetObject("panelHeader.ShowHelp"))));
            // 
            // panelEbpp
            // 
            this.helpProvider.SetShowHelp(this.panelEbpp, ((bool)(resources.GetObject("panelEbpp.ShowHelp"))));
            // 
            // panelCommon
            // 
            this.helpProvider.SetShowHelp(this.panelCommon, ((bool)(resources.GetObject("panelCommon.ShowHelp"))));
            // 
            // pbXml
            // 
            resources.ApplyResources(this.pbXml, "pbXml");
            this.helpProvider.SetShowHelp(this.pbXml, ((bool)(resources.GetObject("pbXml.ShowHelp"))));
            // 
            // llblXml
            // 
            resources.ApplyResources(this.llblXml, "llblXml");
            this.helpProvider.SetShowHelp(this.llblXml, ((bool)(resources.GetObject("llblXml.ShowHelp"))));
            // 
            // chbUseInBalance
            // 
            this.helpProvider.SetShowHelp(this.chbUseInBalance, ((bool)(resources.GetObject("chbUseInBalance.ShowHelp"))));
            // 
            // label16
            // 
            this.helpProvider.SetShowHelp(this.label16, ((bool)(resources.GetObject("label16.ShowHelp"))));
            // 
            // btnPain
            // 
            this.helpProvider.SetShowHelp(this.btnPain, ((bool)(resources.GetObject("btnPain.ShowHelp"))));
            // 
            // btnTechInfos
            // 
            this.helpProvider.SetShowHelp(this.btnTechInfos, ((bool)(resources.GetObject("btnTechInfos.ShowHelp"))));
            // 
            // btnIso1
            // 
            this.btnIso1.FlatAppearance.BorderSize = 0;
            this.btnIso1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnIso1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnIso1, "btnIso1");
            this.helpProvider.SetShowHelp(this.btnIso1, ((bool)(resources.GetObject("btnIso1.ShowHelp"))));
            // 
            // btnIso2
            // 
            this.btnIso2.FlatAppearance.BorderSize = 0;
            this.btnIso2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnIso2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnIso2, "btnIso2");
            this.helpProvider.SetShowHelp(this.btnIso2, ((bool)(resources.GetObject("btnIso2.ShowHelp"))));
            // 
            // customPanel
            // 
            this.customPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(238)))), ((int)(((byte)(206)))));
            this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
            // 
            // plzAddress1
            // 
            address1.BuildingNumber = "";
            address1.CountryCode = "CH";
            address1.Name = "";
            address1.PostCode = "";
            address1.StreetName = "";
            address1.TownName = "";
            address1.Type = ZalroRix.Shared.Core.StructuredAddress.AddressType.Structured;
            this.plzAddress1.Address =  address1;
            this.plzAddress1.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.plzAddress1, "plzAddress1");
            this.plzAddress1.Name = "plzAddress1";
            this.plzAddress1.Leave += new System.EventHandler(this.plzAddress1_Leave);
            // 
            // plzAddress2
            // 
            address2.BuildingNumber = "";
            address2.CountryCode = "CH";
            address2.Name = "";
            address2.PostCode = "";
            address2.StreetName = "";
            address2.TownName = "";
            address2.Type = ZalroRix.Shared.Core.StructuredAddress.AddressType.Structured;
            this.plzAddress2.Address = address2;
            this.plzAddress2.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.plzAddress2, "plzAddress2");
            this.plzAddress2.Name = "plzAddress2";
            this.plzAddress2.Leave += new System.EventHandler(this.plzAddress2_Leave);
            // 
            // tbReferenz1
            // 
            resources.ApplyResources(this.tbReferenz1, "tbReferenz1");
            this.tbReferenz1.Name = "tbReferenz1";
            // 
            // tbesrTeilnehmer1
            // 
            resources.ApplyResources(this.tbesrTeilnehmer1, "tbesrTeilnehmer1");
            this.tbesrTeilnehmer1.Name = "tbesrTeilnehmer1";
            this.tbesrTeilnehmer1.CtrlEnterPressed += new Shared.GUI.Controls.TextBoxes.CtrlEnterPressedHandler(this.tbesrTeilnehmer1_CtrlEnterPressed);
            // 
            // tbBetrag1
            // 
            this.tbBetrag1.AllowNegative = false;
            this.tbBetrag1.AnzahlNachkommaStellen = 2;
            this.tbBetrag1.Betrag = 0;
            this.tbBetrag1.BetragDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            resources.ApplyResources(this.tbBetrag1, "tbBetrag1");
            this.tbBetrag1.Name = "tbBetrag1";
            this.tbBetrag1.TBBetragRoundAmount += tbBetrag1_TBBetragRoundAmount;
            // 
            // radioButton1
            // 
            resources.ApplyResources(this.radioButton1, "radioButton1");
            this.radioButton1.Checked = true;
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.TabStop = true;
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            this.radioButton1.Click += new System.EventHandler(this.radioButton1_Click);
            // 
            // radioButton2
            // 
            resources.ApplyResources(this.radioButton2, "radioButton2");
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            this.radioButton2.Click += new System.EventHandler(this.radioButton2_Click);
            // 
            // lblCurrency
            // 
            resources.ApplyResources(this.lblCurrency, "lblCurrency");
            this.lblCurrency.Name = "lblCurrency";
            // 
            // lblLInhaber1
            // 
            resources.ApplyResources(this.lblLInhaber1, "lblLInhaber1");
            this.lblLInhaber1.Name = "lblLInhaber1";
            // 
            // lblLInhaber2
            // 
            resources.ApplyResources(this.lblLInhaber2, "lblLInhaber2");
            this.lblLInhaber2.Name = "lblLInhaber2";
            // 
            // lblLInhaber3
            // 
            resources.ApplyResources(this.lblLInhaber3, "lblLInhaber3");
            this.lblLInhaber3.Name = "lblLInhaber3";
            // 
            // lblLInhaber4
            // 
            resources.ApplyResources(this.lblLInhaber4, "lblLInhaber4");
            this.lblLInhaber4.Name = "lblLInhaber4";
            // 
            // btnPostAddrSearch
            // 
            this.btnPostAddrSearch.BackColor = System.Drawing.Color.Transparent;
            this.btnPostAddrSearch.FlatAppearance.BorderSize = 0;
            this.btnPostAddrSearch.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnPostAddrSearch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnPostAddrSearch, "btnPostAddrSearch");
            this.btnPostAddrSearch.Name = "btnPostAddrSearch";
            this.btnPostAddrSearch.UseVisualStyleBackColor = false;
            this.btnPostAddrSearch.Click += new System.EventHandler(this.btnPostAddrSearch_Click);
            this.btnPostAddrSearch.MouseEnter += new System.EventHandler(this.OnMouseEnterSearch);
            this.btnPostAddrSearch.MouseLeave += new System.EventHandler(this.OnMouseLeaveSearch);
            // 
            // btnBankAddrSearch
            // 
            this.btnBankAddrSearch.BackColor = System.Drawing.Color.Transparent;
            this.btnBankAddrSearch.FlatAppearance.BorderSize = 0;
            this.btnBankAddrSearch.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBankAddrSearch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnBankAddrSearch, "btnBankAddrSearch");
            this.btnBankAddrSearch.Name = "btnBankAddrSearch";
            this.btnBankAddrSearch.UseVisualStyleBackColor = false;
            this.btnBankAddrSearch.Click += new System.EventHandler(this.btnBankAddrSearch_Click);
            this.btnBankAddrSearch.MouseEnter += new System.EventHandler(this.OnMouseEnterSearch);
            this.btnBankAddrSearch.MouseLeave += new System.EventHandler(this.OnMouseLeaveSearch);
            // 
            // btnPostkontoSearch
            // 
            this.btnPostkontoSearch.BackColor = System.Drawing.Color.Transparent;
            this.btnPostkontoSearch.FlatAppearance.BorderSize = 0;
            this.btnPostkontoSearch.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnPostkontoSearch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnPostkontoSearch, "btnPostkontoSearch");
            this.btnPostkontoSearch.Name = "btnPostkontoSearch";
            this.btnPostkontoSearch.UseVisualStyleBackColor = false;
            this.btnPostkontoSearch.Click += new System.EventHandler(this.btnPostkontoSearch_Click);
            this.btnPostkontoSearch.MouseEnter += new System.EventHandler(this.OnMouseEnterSearch);
            this.btnPostkontoSearch.MouseLeave += new System.EventHandler(this.OnMouseLeaveSearch);
            // 
            // lblCodeLine
            // 
            resources.ApplyResources(this.lblCodeLine, "lblCodeLine");
            this.lblCodeLine.Name = "lblCodeLine";
            // 
            // DlgESR
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.HelpButton = true;
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgESR";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.DlgESR_Load);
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
            this.ResumeLayout(false);

        }
    }
}
