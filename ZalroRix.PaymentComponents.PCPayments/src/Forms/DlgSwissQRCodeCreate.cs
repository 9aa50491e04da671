/*
 * Runs a Windows Forms dialog that creates or edits a Swiss QR bill payment. A SwissQRCodeDlgMgr
 * holds the QR code model, the debit account, the booking text and the save flags, and the
 * handlers read and write its state. Constructors build the manager first, then the controls, then
 * fill the two address boxes. The Load handler then wires events, copies manager state into the
 * controls, computes the error flags and draws the code. Leave and change handlers write each
 * edited field into DlgMgr.QRCode, redraw the code from its string value and recompute the error
 * flags, which ValidateQRBill reads when OK is pressed before the manager saves.
 */
using ZalroRix.PaymentComponents.PCAccounts.Managers;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.PaymentComponents.PCPayments.Managers;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.BankHolidays;
using static ZalroRix.Shared.Core.Constants;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData.Extensions;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.ComboBoxes;
using ZalroRix.Shared.GUI.Controls.TextBoxes;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.SwissQRCode;
using ZalroRix.Shared.QRCoder;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DalUserData = ZalroRix.Shared.DAL.DalUserData;
using SELLAZA.CoreLib;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    public class DlgSwissQRCodeCreate : Form
    {
        /// <summary>
        /// Error flags are reset and recomputed by UpdateErrors and read by ValidateQRBill, so they
        /// only reflect the state as of the last UpdateErrors call. This one is raised when the
        /// creditor part of the QR code fails validation.
        /// </summary>
        private bool errorAddressCreditor = false;
        /// <summary>
        /// Baseline for CheckIfAccountChanged. UpdateValues sets it from the manager's account
        /// during Load, and the account handler updates it after a DEPT-type address refresh.
        /// </summary>
        private string previousDebitorAccount;
        /// <summary>
        /// Raised by UpdateErrors when the debtor part fails validation. ValidateQRBill acts on it
        /// only when the debtor box holds an address that passes IsValid(true).
        /// </summary>
        private bool errorAddressDebitor = false;

        /// <summary>
        /// Raised when any of the additional-info broken rules (invoice info, unstructured message,
        /// trailer) is reported by the manager.
        /// </summary>
        private bool errorAdditionalInfo = false;
        /// <summary>
        /// Raised when the manager reports a broken CurrencyCode rule; ValidateQRBill checks it
        /// before the amount.
        /// </summary>
        private bool errorCurrencyCode = false;
        private bool errorAmount = false;
        private bool errorIBAN = false;
        private bool errorReference = false;

        /// <summary>
        /// Set only by the constructor that takes a stored payment, when that payment carries an
        /// Archived value; Load then hides the OK button so the dialog can only be cancelled.
        /// </summary>
        private bool isArchived = false;

        /// <summary>
        /// Gets or sets the DLG Mgr.
        /// </summary>
        /// <value>
        /// The DLG Mgr.
        /// </value>
        protected ZalroRix.PaymentComponents.PCPayments.Classes.SwissQRCodeDlgMgr DlgMgr { get; set; }

        /// <summary>
        /// Set once by each constructor. It is read by DisableSubControls to lock the account,
        /// booking and option controls, and by GetPaymentListIdForPayment to skip the payment list
        /// prompt.
        /// </summary>
        private bool ReadOnly
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the payment list item id.
        /// </summary>
        /// <value>
        /// The payment list item id.
        /// </value>
        public Guid PaymentListItemId
        {
            // Read from the manager on each access, so the value reflects whatever the manager
            // holds at that moment, including after a save.
            get { return DlgMgr.GetPaymentLIstItemId(); }
        }

        /// <summary>
        /// Gets the id of the payment the dialog saved.
        /// </summary>
        public Guid PaymentId
        {
            // Taken from the manager, which receives the id from the constructor; callers read it
            // after the dialog closes with OK.
            get { return DlgMgr.PaymentId; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DlgSwissQRCodeCreate"/> class.
        /// </summary>
        /// <param name="qrCode">The qr code.</param>
        public DlgSwissQRCodeCreate(SwissQRCode qrCode, QRDialogTypes typeOfCreatingQR) : this(qrCode, Guid.Empty, Guid.Empty, Guid.Empty, false, null, typeOfCreatingQR)
        {
            // Runs after the chained constructor has built DlgMgr and the controls. It looks for a
            // stored beneficiary with the same IBAN and reuses its booking text, and because Load
            // runs later, UpdateValues then shows that text in the booking combo.
            if (qrCode != null)
            {
                // Spaces are removed so a display-formatted IBAN such as "CH12 34" is looked up as
                // "CH1234".
                var ibanStr = qrCode.CreditorInformation?.Iban?.Replace(" ", "");

                if (!string.IsNullOrEmpty(ibanStr))
                {
                    var beneficiaryByIban = DalUserData.Beneficiary.GetBeneficiariesFromAccount(ibanStr);

                    if (beneficiaryByIban != null)
                    {
                        foreach (var item in beneficiaryByIban)
                        {
                            var benName = item.GetBeneficiaryName();
                            // The first beneficiary whose name occurs anywhere in the creditor's
                            // formatted text wins, and the loop stops there; it compares against
                            // the manager's copy of the code, not the qrCode argument.
                            if (DlgMgr.QRCode.Creditor.FormattedStringValue.Contains(benName))
                            {
                                DlgMgr.BookingText = item.Bookingtext;
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chains with an empty payment id, so the main constructor takes the branch that ties the
        /// manager to the given payment list and list item.
        /// </summary>
        public DlgSwissQRCodeCreate(SwissQRCode qrCode, Guid paymentListId, Guid paymentListItemId, string bookingText, QRDialogTypes typeOfCreatingQR) : this(qrCode, Guid.Empty, paymentListId, paymentListItemId, false, bookingText, typeOfCreatingQR)
        {
        }

        /// <summary>
        /// Defaults to BILL. It decides whether the string constructor fills the debtor address,
        /// how the account handler refreshes the debtor address, and it is handed to the manager's
        /// save call.
        /// </summary>
        private QRDialogTypes typeOfCreation = QRDialogTypes.BILL;
        /// <summary>
        /// Initializes a new instance of the <see cref="DlgSwissQRCodeCreate"/> class.
        /// </summary>
        /// <param name="qrCode">The qr code.</param>
        /// <param name="paymentId">The payment id.</param>
        /// <param name="readOnly">if set to <c>true</c> [read only].</param>
        public DlgSwissQRCodeCreate(SwissQRCode qrCode, Guid paymentId, Guid paymentListId, Guid paymentListItemId, bool readOnly, string bookingText, QRDialogTypes typeOfCreatingQR = QRDialogTypes.BILL)
        {
            // These two assignments come first because nothing later in the constructor sets them
            // again.
            typeOfCreation = typeOfCreatingQR;
            this.ReadOnly = readOnly;

            // A non-empty payment id builds the manager for that payment; otherwise the manager is
            // tied to the payment list and list item ids, which may themselves be empty.
            if (paymentId != Guid.Empty)
                DlgMgr = new Classes.SwissQRCodeDlgMgr(qrCode, paymentId, bookingText);
            else
                DlgMgr = new Classes.SwissQRCodeDlgMgr(qrCode, paymentListId, paymentListItemId, bookingText);

            // The controls must exist before FillAddressBox writes into plzAddressBy and
            // plzAddressTo, and DlgMgr must exist before that because the boxes are filled from
            // DlgMgr.QRCode.
            this.InitializeComponent();

            // Debtor goes into the payable-by box and creditor into the payable-to box, each
            // converted to a StructuredAddress according to its address type.
            this.FillAddressBox(this.plzAddressBy, DlgMgr.QRCode.Debitor.Name, DlgMgr.QRCode.Debitor.StreetOrAddressLine1, DlgMgr.QRCode.Debitor.HouseNumberOrAddressLine2, DlgMgr.QRCode.Debitor.PostalCode, DlgMgr.QRCode.Debitor.Town, DlgMgr.QRCode.Debitor.CountryCode, DlgMgr.QRCode.Debitor.AddressTypeAsEnum);
            this.FillAddressBox(this.plzAddressTo, DlgMgr.QRCode.Creditor.Name, DlgMgr.QRCode.Creditor.StreetOrAddressLine1, DlgMgr.QRCode.Creditor.HouseNumberOrAddressLine2, DlgMgr.QRCode.Creditor.PostalCode, DlgMgr.QRCode.Creditor.Town, DlgMgr.QRCode.Creditor.CountryCode, DlgMgr.QRCode.Creditor.AddressTypeAsEnum);

            // Event wiring and value copying are deferred to Load, so everything set on DlgMgr
            // between construction and ShowDialog is still picked up.
            this.Load += new EventHandler(this.DlgSwissQRCodeCreate_Load);

            // Default target is the payments store; SaveInPaymentList switches this off, and
            // GetPaymentListIdForPayment switches it back on after a list is chosen.
            DlgMgr.SaveToPayments = true;
        }

        /// <summary>
        /// Parameterless form for the designer and callers with no data: an empty QR code with
        /// isEmpty true, so currency and IBAN are editable and the currency starts as CHF.
        /// </summary>
        public DlgSwissQRCodeCreate() : this(string.Empty, string.Empty, Guid.Empty, false, string.Empty, 0.00, string.Empty, true, QRDialogTypes.BILL)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DlgSwissQRCodeCreate"/> class.
        /// </summary>
        /// <param name="payment">The payment.</param>
        public DlgSwissQRCodeCreate(DalUserData.Payment payment, QRDialogTypes typeOfCreatingQR)
        {
            // Builds the dialog from a stored payment by parsing its saved QR payload, with the
            // payment's booking text and id handed to the manager.
            typeOfCreation = typeOfCreatingQR;
            // The expression yields Archived.HasValue, so a payment with any Archived value opens
            // read-only and, through isArchived, without an OK button.
            this.ReadOnly = payment.Archived != null && payment.Archived.HasValue ? payment.Archived.HasValue : false;
            this.isArchived = payment.Archived != null && payment.Archived.HasValue ? payment.Archived.HasValue : false;

            SwissQRCode qrCode = SwissQRCode.Parse(payment.QRCode);

            // A payment without an id is passed on as Guid.Empty.
            DlgMgr = new Classes.SwissQRCodeDlgMgr(qrCode, payment.PaymentId != null ? payment.PaymentId.Value : Guid.Empty, payment.Bookingtext);

            this.InitializeComponent();

            this.FillAddressBox(this.plzAddressBy, DlgMgr.QRCode.Debitor.Name, DlgMgr.QRCode.Debitor.StreetOrAddressLine1, DlgMgr.QRCode.Debitor.HouseNumberOrAddressLine2, DlgMgr.QRCode.Debitor.PostalCode, DlgMgr.QRCode.Debitor.Town, DlgMgr.QRCode.Debitor.CountryCode, DlgMgr.QRCode.Debitor.AddressTypeAsEnum);
            this.FillAddressBox(this.plzAddressTo, DlgMgr.QRCode.Creditor.Name, DlgMgr.QRCode.Creditor.StreetOrAddressLine1, DlgMgr.QRCode.Creditor.HouseNumberOrAddressLine2, DlgMgr.QRCode.Creditor.PostalCode, DlgMgr.QRCode.Creditor.Town, DlgMgr.QRCode.Creditor.CountryCode, DlgMgr.QRCode.Creditor.AddressTypeAsEnum);

            this.Load += new EventHandler(this.DlgSwissQRCodeCreate_Load);

            DlgMgr.SaveToPayments = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DlgSwissQRCodeCreate"/> class.
        /// </summary>
        /// <param name="qrCode">The qr code.</param>
        /// <param name="paymentId">The payment id.</param> Not Mandatory
        /// <param name="readOnly">if set to <c>true</c> [read only].</param>
        public DlgSwissQRCodeCreate(string debitAccount, string qrCode, Guid paymentId, bool readOnly, string bookingText, double amount, string currency, bool isEmpty, QRDialogTypes typeOfCreatingQR)
        {
            // Builds a fresh QR code from loose values: debit account, creditor IBAN (passed as
            // qrCode), amount and currency.
            typeOfCreation = typeOfCreatingQR;
            this.ReadOnly = readOnly;

            // A non-empty paymentId ends the constructor here, before DlgMgr or any control is
            // created and before the Load handler is attached.
            if (paymentId != Guid.Empty)
                return;

            // The empty code is filled with fixed header and trailer fields, QRR as the starting
            // reference type and CH as both country codes; TbQRIBAN_Leave and
            // TbReferenzNr_LostFocus may later change the reference type.
            var qRCode = SwissQRCode.CreateEmpty();
            // The IBAN is trimmed and its spaces removed, so " CH12 34 " is stored as "CH1234";
            // null or empty gives an empty IBAN.
            qRCode.CreditorInformation.Iban = !string.IsNullOrEmpty(qrCode) ? qrCode.Trim().Replace(" ", "") : string.Empty;
            qRCode.PaymentReference.ReferenceType = "QRR";
            qRCode.Header.QRType = "SPC";
            qRCode.Header.CodingType = "1";
            qRCode.Header.Version = "0200";
            qRCode.AdditionalInfo.Trailer = "EPD";
            qRCode.Debitor.CountryCode = "CH";
            qRCode.Creditor.CountryCode = "CH";
            // A zero or negative amount leaves both amount and currency unset, and UpdateErrors
            // treats a blank amount as incomplete.
            if (amount > 0)
            {
                qRCode.PaymentInformation.Amount = Utilities.ConvertAmountToString(amount);
                qRCode.PaymentInformation.CurrencyCode = currency;
            }

            // In the designer an empty code with no payment or booking text is used, so nothing
            // from the arguments reaches the manager.
            if (!Utilities.DesignMode())
                DlgMgr = new Classes.SwissQRCodeDlgMgr(qRCode, paymentId, bookingText);
            else
                DlgMgr = new Classes.SwissQRCodeDlgMgr(SwissQRCode.CreateEmpty(), Guid.Empty, "");

            this.InitializeComponent();

            // Set after InitializeComponent but before Load, where this value is saved and passed
            // to SetDebitAccount once the account list has been refilled.
            if (!string.IsNullOrEmpty(debitAccount))
                DlgMgr.DebitorAccount = debitAccount;

            this.Load += new EventHandler(this.DlgSwissQRCodeCreate_Load);

            // isEmpty opens currency and IBAN for input and sets CHF as currency, overwriting any
            // currency passed with a positive amount. Otherwise both fields stay locked to the
            // values given.
            if (isEmpty)
            {
                cmbCurrency.Enabled = true;
                tbQRIBAN.Enabled = true;
                DlgMgr.QRCode.PaymentInformation.CurrencyCode = "CHF";
            }
            else
            {
                cmbCurrency.Enabled = false;
                tbQRIBAN.Enabled = false;
            }
            DlgMgr.SaveToPayments = true;
            // Only BILL dialogs fill the debtor box here, from the holder address of the account
            // currently selected in the debit account combo; if none is found the box keeps its
            // content.
            if (typeOfCreation == QRDialogTypes.BILL)
                UpdateAddress();
        }

        private void DlgSwissQRCodeCreate_Load(object sender, EventArgs e)
        {
            // Runs once when the form first shows, after all constructor work. The order below
            // matters: settings and handlers first, then account data, then values, errors and the
            // rendered code.
            buttonOK.Visible = !isArchived;
            this.KeyPreview = true;
            this.KeyDown += this.DlgSwissQRCodeCreate_KeyDown;

            // These settings override the designer's (BankEsrPlus and AddNewAccountMember true),
            // because Load runs after InitializeComponent.
            comboBoxBelastungskonto.BackColor = Color.Transparent;
            comboBoxBelastungskonto.BankClearingNo = null;
            comboBoxBelastungskonto.SelectedAccount = "";
            comboBoxBelastungskonto.SelectedAccountId = new System.Guid("00000000-0000-0000-0000-000000000000");
            comboBoxBelastungskonto.ShowAccountsWithEsrInfo = true;
            comboBoxBelastungskonto.ShowTypes = DebitAccountType.BankEsr;
            comboBoxBelastungskonto.Combobox.DropDownStyle = ComboBoxStyle.Simple;
            comboBoxBelastungskonto.AddNewAccountMember = false;

            // The account list is loaded from the data layer only at run time, never in the
            // designer.
            if (!Utilities.DesignMode())
                comboBoxBelastungskonto.FillCombo();

            // Starts alphanumeric; TbQRIBAN_Leave switches it to numeric when the IBAN is a
            // QR-IBAN.
            tbReferenzNr.UseAlphaNumeric = true;

            // The amount is committed on Leave rather than per keystroke, while OnlyDecimal
            // filters the keys as they are typed.
            textBoxAmount.Leave += new EventHandler(this.TextBoxAmount_Leave);
            textBoxAmount.KeyPress += new KeyPressEventHandler(this.OnlyDecimal);

            dateTimeTermin.ValueChanged += new EventHandler(this.DateTimeTermin_ValueChanged);

            textBoxAdditionalInfo.TextChanged += new EventHandler(this.TextBoxAdditionalInfo_TextChanged);

            // All four booking-text events funnel into ComboBoxBuchungstext_SelectedValueChanged,
            // so typed, picked and left text all reach DlgMgr.BookingText.
            comboBoxBuchungstext.SelectedIndexChanged += new EventHandler(this.ComboBoxBuchungstext_SelectedIndexChanged);
            comboBoxBuchungstext.SelectedValueChanged += new EventHandler(this.ComboBoxBuchungstext_SelectedValueChanged);
            comboBoxBuchungstext.Leave += new EventHandler(this.ComboBoxBuchungstext_Leave);
            comboBoxBuchungstext.TextUpdate += new EventHandler(this.ComboBoxBuchungstext_TextUpdate);

            // Removing a handler that was never attached does nothing. The inner combo's index
            // change is then routed to the address-refresh handler instead of the Leave logic.
            this.comboBoxBelastungskonto.Combobox.SelectedIndexChanged -= new System.EventHandler(this.ComboBoxBelastungskonto_SelectedIndexChanged);
            this.comboBoxBelastungskonto.Combobox.SelectedIndexChanged += new System.EventHandler(this.ComboBoxBelastungskonto_SelectedValueChanged);

            // Sets the FIBU and household checkboxes from the manager before their CheckedChanged
            // handlers are attached below, so those initial assignments do not write back.
            CheckFibuAndHouseholding();

            // Runs after CheckFibuAndHouseholding and sets Enabled from UserCanUseFIBU, whichever
            // branch that method took.
            this.checkBoxFIBUNachfuehren.Enabled = DlgMgr.UserCanUseFIBU;

            if (!this.checkBoxFIBUNachfuehren.Enabled)
                this.buttonFUBUDaten.Enabled = false;

            this.checkBoxFIBUNachfuehren.CheckedChanged += new EventHandler(this.CheckBoxFIBUNachfuehren_CheckedChanged);
            this.checkBoxZahlungslisteSpeichern.CheckedChanged += new EventHandler(this.CheckBoxZahlungslisteSpeichern_CheckedChanged);
            this.checkBoxSaldoverlaufBeruecksichtigen.CheckedChanged += new EventHandler(this.CheckBoxSaldoverlaufBeruecksichtigen_CheckedChanged);

            this.tbQRIBAN.Focus();
            this.tbQRIBAN.Leave += new EventHandler(this.TbQRIBAN_Leave);
            this.tbReferenzNr.LostFocus += new EventHandler(this.TbReferenzNr_LostFocus);
            this.textBoxAdditionalInfo.Leave += new EventHandler(this.TextBoxAdditionalInfo_Leave);

            this.cmbCurrency.ComboBox.SelectedValueChanged += new EventHandler(this.ComboBox_SelectedValueChanged);

            // Save account holder for column comparison to detect user changes
            var account = DlgMgr.DebitorAccount;

            if (!Utilities.DesignMode())
                DlgMgr.FillDebitorAccounts(null);

            // Both branches pass the value saved before the refill, so an account given to the
            // constructor survives FillDebitorAccounts; SetDebitAccount ignores it if empty and
            // accepts it only if it is a Swiss IBAN.
            SetDebitAccount((account != DlgMgr.DebitorAccount) ? account : DlgMgr.DebitorAccount);

            DlgMgr.SetAccountDescription();

            this.dateTimeTermin.Value = DlgMgr.DueDate;

            // UpdateValues must follow the account setup, because it copies DlgMgr.DebitorAccount
            // into the combo and into previousDebitorAccount; UpdateErrors then works on the
            // values just shown.
            this.UpdateLabels();
            this.UpdateValues();
            this.UpdateErrors();
            this.DisableSubControls();

            this.RenderQRCode();

            // Runs last so it can see the IBAN box filled by UpdateValues; it only acts when the
            // creditor box has no valid address.
            this.LoadBeneficiary();
        }

        /// <summary>
        /// Keeps the additional info to one line of at most 140 characters. Each CR or LF becomes a
        /// space, so "a\r\nb" turns into "a  b", and a 150-character paste is cut to its first 140.
        /// </summary>
        private void TextBoxAdditionalInfo_TextChanged(object sender, EventArgs e)
        {
            string altPattern = @"[\r\n]";
            var additional = textBoxAdditionalInfo.Text;

            if (Regex.IsMatch(additional, altPattern))
                additional = Regex.Replace(additional, altPattern, " ");

            if (additional != null)
            {
                if (additional.Length > 140)
                    additional = additional.Substring(0, 140);
            }

            // Text is written back only when it changed. The assignment fires this handler again,
            // which then finds nothing to change and stops; the caret is moved to the end.
            if (additional != textBoxAdditionalInfo.Text)
            {
                textBoxAdditionalInfo.Text = additional;
                textBoxAdditionalInfo.SelectionStart = textBoxAdditionalInfo.Text.Length;
                textBoxAdditionalInfo.SelectionLength = 0;
            }
        }

        /// <summary>
        ///     Returns the Address of the debitor account. (Not the salutation!)
        /// </summary>
        /// <returns></returns>
        protected AddressBase GetDebitorAddress()
        {
            // Looks up the debit account selected in the combo and returns its holder address; an
            // empty selection or an unknown number yields null, and callers then leave the debtor
            // box as it is.
            var AccountNumber = this.comboBoxBelastungskonto.SelectedAccount;

            if (!string.IsNullOrEmpty(AccountNumber))
            {
                // The first matching account is used when the number matches several.
                var account = (from Account in DalUserData.Account.GetAccountsByNr(AccountNumber, true)
                               select Account).FirstOrDefault();

                if (account != null)
                    return account.GetHolderAddress();                
            }

            return null;
        }

        /// <summary>
        /// True when the combo has a non-blank selection that differs from previousDebitorAccount.
        /// Only the stored value has its spaces removed before the comparison, and it must not be
        /// null there, or Replace throws.
        /// </summary>
        private bool CheckIfAccountChanged()
        {
            return !string.IsNullOrEmpty(comboBoxBelastungskonto.SelectedAccount.Replace(" ", string.Empty)) &&
                   previousDebitorAccount.Replace(" ", string.Empty) != comboBoxBelastungskonto.SelectedAccount;
        }

        /// <summary>
        /// Prefills the creditor from a stored beneficiary whose account equals the IBAN box's text
        /// with spaces removed; skipped when the creditor box already holds a valid address or the
        /// IBAN box is empty.
        /// </summary>
        private void LoadBeneficiary()
        {
            if (this.plzAddressTo.Address.IsValid(false))
                return;

            if (!string.IsNullOrEmpty(this.tbQRIBAN.Text))
            {
                string Account = this.tbQRIBAN.Text;

                DalUserData.BeneficiaryCollection coll = new DalUserData.BeneficiaryCollection(KindOfDB.Userdata);
                coll.Query.Where(coll.Query.BenAccount.Equal(Account.Replace(" ","")));
                if (coll.Query.Load())
                {
                    var ben = (from b in coll select b).FirstOrDefault();
                    if (ben != null)
                    {
                        // The beneficiary is used only if the address conversion for its id
                        // succeeds; the call may replace ben through the ref argument.
                        if (Managers.BeneficiaryAddressConversionManager.Convert(ben.BeneficiaryID.Value, ref ben))
                        {
                            this.SetBeneficiary(ben);
                            // Set again here regardless of whether SetBeneficiary found the
                            // address valid.
                            this.comboBoxBuchungstext.Text = ben.Bookingtext;
                        }
                    }
                }
            }
        }

        #region Public Methods

        /// <summary>
        /// Sets the type of creation.
        /// </summary>
        /// <param name="type">The type.</param>
        public void SetCreationType(int type)
        {
            // 1 maps to BILL, 0 to DEPT and 2 to DEPTANDORDER; any other value leaves the current
            // type unchanged.
            if (type == 1)
                typeOfCreation = QRDialogTypes.BILL;
            else if (type == 0)
                typeOfCreation = QRDialogTypes.DEPT;
            else if (type == 2)
                typeOfCreation = QRDialogTypes.DEPTANDORDER;
        }

        /// <summary>
        /// Saves the in payment list.
        /// </summary>
        /// <param name="paymentListId">The payment list id.</param>
        public void SaveInPaymentList(Guid paymentListId)
        {
            // Forces saving into the given list: the checkbox is ticked and hidden so the user
            // cannot undo it. buttonOK_Click then skips the list prompt because PaymentListId is
            // set.
            this.checkBoxZahlungslisteSpeichern.Checked = true;

            this.checkBoxZahlungslisteSpeichern.Visible = false;

            DlgMgr.PaymentListId = paymentListId;
            DlgMgr.SavwelleTroInPaymentList = true;

            // Switches off the default payments target set by the constructors, so the manager
            // saves into the list instead.
            DlgMgr.SaveToPayments = false;
        }

        /// <summary>
        /// Sets the beneficiary.
        /// </summary>
        /// <param name="ben">The ben.</param>
        public void SetBeneficiary(DalUserData.Beneficiary ben)
        {
            // A null beneficiary is ignored; otherwise its address is applied to the creditor box
            // only if valid, along with its booking text.
            if(ben != null)
                FillBeneficiaryData(ben, this.plzAddressTo);
        }

        #endregion

        #region Events

        /// <summary>
        /// Syncs the household and FIBU options with the manager and with the enabled features. The
        /// household checkbox is shown only when that feature is enabled.
        /// </summary>
        private void CheckFibuAndHouseholding()
        {
            this.checkBoxSaldoverlaufBeruecksichtigen.Checked = DlgMgr.UseInHousehold;
            this.checkBoxSaldoverlaufBeruecksichtigen.Visible = UserContext.Instance.IsHouseHoldFeatureAndComponentEnabled();

            if (UserContext.Instance.IsEnabled(Feature.FibuIntegration))
            {
                // A user without FIBU rights gets the option cleared in the manager as well, so a
                // previously stored booking flag cannot survive.
                if (!DlgMgr.UserCanUseFIBU)
                {
                    this.checkBoxFIBUNachfuehren.Checked = false;
                    DlgMgr.BookPaymentInFinancialAccounting = false;
                    this.checkBoxFIBUNachfuehren.Enabled = false;
                }
                else
                {
                    this.checkBoxFIBUNachfuehren.Checked = DlgMgr.BookPaymentInFinancialAccounting;
                    // Called directly because its handler is not yet attached in Load; this syncs
                    // the manager and the FIBU data button with the checkbox.
                    CheckBoxFIBUNachfuehren_CheckedChanged(null, new EventArgs());
                }
            }
            else
            {
                // Without FIBU integration both the option and its data button are hidden.
                this.checkBoxFIBUNachfuehren.Visible = false;
                this.buttonFUBUDaten.Visible = false;
            }
        }

        /// <summary>
        /// Commits the reference when the field loses focus, and also when TbQRIBAN_Leave calls it
        /// with null arguments. It reformats valid input, stores it without spaces, derives the
        /// reference type, redraws and refreshes errors.
        /// </summary>
        private void TbReferenzNr_LostFocus(object sender, EventArgs e)
        {
            string valueProp = string.Empty;
            string newRef = this.tbReferenzNr.Text?.Trim();

            // Text that the control's own Validate rejects is kept as typed, but is still stored
            // below.
            if (!string.IsNullOrEmpty(newRef) && this.tbReferenzNr.Validate(newRef, out valueProp))
            {
                newRef = this.tbReferenzNr.TransferFormat(newRef?.Replace(" ", ""));
                this.tbReferenzNr.Text = newRef;
            }

            DlgMgr.QRCode.PaymentReference.Reference = newRef?.Replace(" ", "");

            // With type QRR the code is redrawn only for a valid QR reference and the type is
            // kept.
            if (!string.IsNullOrEmpty(DlgMgr.QRCode?.PaymentReference?.ReferenceType) && DlgMgr.QRCode.PaymentReference.ReferenceType.Equals("QRR"))
            {
                if (ValidationRules.ValidateQRReferenceNumber(newRef))
                    this.RenderQRCode();
            }
            else
            {
                // Otherwise the type follows the input: a valid creditor reference gives SCOR, an
                // empty one NON, and any other text leaves the type unchanged before redrawing.
                if (ValidationRules.ValidateReferenceNumber(newRef))
                    DlgMgr.QRCode.PaymentReference.ReferenceType = "SCOR";
                else if (string.IsNullOrEmpty(newRef))
                    DlgMgr.QRCode.PaymentReference.ReferenceType = "NON";

                this.RenderQRCode();
            }
            this.UpdateErrors();
        }

        /// <summary>
        /// Only text accepted by ValidateAdditionalInfo reaches the QR code; rejected text stays in
        /// the box, and ValidateQRBill blocks saving on it.
        /// </summary>
        private void TextBoxAdditionalInfo_Leave(object sender, EventArgs e)
        {
            if (ValidationRules.ValidateAdditionalInfo(this.textBoxAdditionalInfo.Text))
            {
                DlgMgr.QRCode.AdditionalInfo.UnstructuredMsg = this.textBoxAdditionalInfo.Text;
                this.RenderQRCode();
            }
        }

        /// <summary>
        /// Commits the IBAN. A QR-IBAN sets type QRR and a numeric reference field, any other
        /// accepted IBAN sets NON and an alphanumeric field, before the reference is re-derived.
        /// </summary>
        private void TbQRIBAN_Leave(object sender, EventArgs e)
        {
            string newIban = this.tbQRIBAN.Text?.Trim();

            if (ValidationRules.ValidateQRIban(newIban))
            {
                if (IBANFunc.IsSwissQRIBAN(newIban))
                {
                    this.tbReferenzNr.UseAlphaNumeric = false;
                    DlgMgr.QRCode.PaymentReference.ReferenceType = "QRR";
                }
                else
                {
                    this.tbReferenzNr.UseAlphaNumeric = true;
                    DlgMgr.QRCode.PaymentReference.ReferenceType = "NON";
                }

                // Stored without spaces and shown in display format; a rejected IBAN is stored
                // trimmed as typed and the code is not redrawn.
                DlgMgr.QRCode.CreditorInformation.Iban = newIban.Replace(" ", "");

                this.tbQRIBAN.Text = SELLAZA.CoreLib.IBANFunc.DisplayFormat(newIban);
                this.RenderQRCode();
            }
            else
            {
                DlgMgr.QRCode.CreditorInformation.Iban = newIban;
            }

            // A non-empty reference is re-run through its own handler, which may replace the type
            // set above and ends with UpdateErrors, so the method returns here to avoid a second
            // call.
            if (!string.IsNullOrEmpty(this.tbReferenzNr.Text))
            {
                this.TbReferenzNr_LostFocus(null, null);
                return;
            }
            
            this.UpdateErrors();
        }

        /// <summary>
        /// Fills the address box.
        /// </summary>
        /// <param name="addressBox">The address box.</param>
        /// <param name="name">The name.</param>
        /// <param name="street">The street.</param>
        /// <param name="houseNum">The house num.</param>
        /// <param name="postCode">The post code.</param>
        /// <param name="city">The city.</param>
        /// <param name="countryCode">The country code.</param>
        /// <param name="aType">A type.</param>
        private void FillAddressBox(TBAddress addressBox, string name, string street, string houseNum, string postCode, string city, string countryCode, SwissQRCodeAddressType aType)
        {
            // Converts a QR code party into a StructuredAddress for the box. Combined addresses go
            // through the parser and structured ones are copied field by field; null parts become
            // empty strings.
            var structuredAddress = new StructuredAddress();

            if (aType == SwissQRCodeAddressType.Combined)
            {
                var hasHouseNumberInStreetIssue = false;

                var unstructuredAddress = new UnstructuredAddress();
                unstructuredAddress.AddressLine1 = !string.IsNullOrEmpty(name) ? name : string.Empty;
                unstructuredAddress.AddressLine2 = !string.IsNullOrEmpty(houseNum) ? houseNum : string.Empty;
                unstructuredAddress.AddressLine3 = !string.IsNullOrEmpty(street) ? street : string.Empty;
                unstructuredAddress.CountryCode = !string.IsNullOrEmpty(countryCode) ? countryCode : string.Empty;

                // A street without a usable house number gets " 1" appended so the parser can
                // split it, for example "Bahnhofstrasse" becomes "Bahnhofstrasse 1". The building
                // number is then cleared again so the placeholder never reaches the box.
                if (!ValidationRules.CheckIfStreetAndHouseNumberAreValid(unstructuredAddress.AddressLine3))
                {
                    hasHouseNumberInStreetIssue = true;
                    unstructuredAddress.AddressLine3 += " 1";
                }

                structuredAddress = StructuredAddressParser.Parse(unstructuredAddress, false);

                if (hasHouseNumberInStreetIssue)
                {
                    structuredAddress.BuildingNumber = "";
                }
            }
            else if (aType == SwissQRCodeAddressType.Structured)
            {
                structuredAddress.Name = !string.IsNullOrEmpty(name) ? name : string.Empty;
                structuredAddress.BuildingNumber = !string.IsNullOrEmpty(houseNum) ? houseNum : string.Empty;
                structuredAddress.StreetName = !string.IsNullOrEmpty(street) ? street : string.Empty;
                structuredAddress.PostCode = !string.IsNullOrEmpty(postCode) ? postCode : string.Empty;
                structuredAddress.TownName = !string.IsNullOrEmpty(city) ? city : string.Empty;
                structuredAddress.CountryCode = !string.IsNullOrEmpty(countryCode) ? countryCode : string.Empty;
            }

            // Any other address type leaves a new, empty StructuredAddress, which is still
            // assigned; the box keeps its old address only when the parser returns null.
            if (structuredAddress != null)
                addressBox.Address = structuredAddress;
        }

        /// <summary>
        /// Updates the address.
        /// </summary>
        private void UpdateAddress()
        {
            // Fills the debtor box from the selected account's holder; with no account or no match
            // the box is left untouched.
            var address = this.GetDebitorAddress();

            if (address != null)
                this.plzAddressBy.Address = address;
        }

        /// <summary>
        /// Selects whether CheckAddresses copies the debtor box, the creditor box or both into the
        /// QR code.
        /// </summary>
        private enum CheckAddressTypes
        {
            CheckAll,
            PayableBy,
            PayableTo
        }
        /// <summary>
        /// Copies the address boxes into the QR code as structured addresses, redraws if anything
        /// was copied, and always recomputes errors.
        /// </summary>
        private void CheckAddresses(CheckAddressTypes typeOfCheck)
        {
            bool updateQRCode = false;

            if (typeOfCheck == CheckAddressTypes.PayableBy || typeOfCheck == CheckAddressTypes.CheckAll)
            {
                if (this.plzAddressBy.Address != null)
                {
                    // The cast requires the box to hold a StructuredAddress; any other AddressBase
                    // type throws InvalidCastException here.
                    var newAddress = (StructuredAddress)this.plzAddressBy.Address;

                    DlgMgr.QRCode.Debitor.Name = !string.IsNullOrEmpty(newAddress.Name) ? newAddress.Name : string.Empty;
                    DlgMgr.QRCode.Debitor.HouseNumberOrAddressLine2 = !string.IsNullOrEmpty(newAddress.BuildingNumber) ? newAddress.BuildingNumber : string.Empty;
                    DlgMgr.QRCode.Debitor.StreetOrAddressLine1 = !string.IsNullOrEmpty(newAddress.StreetName) ? newAddress.StreetName : string.Empty;
                    DlgMgr.QRCode.Debitor.PostalCode = !string.IsNullOrEmpty(newAddress.PostCode) ? newAddress.PostCode : string.Empty;
                    DlgMgr.QRCode.Debitor.Town = !string.IsNullOrEmpty(newAddress.TownName) ? newAddress.TownName : string.Empty;
                    DlgMgr.QRCode.Debitor.CountryCode = !string.IsNullOrEmpty(newAddress.CountryCode) ? newAddress.CountryCode : string.Empty;
                    // The type is always forced to Structured, so a combined address read in by
                    // FillAddressBox is saved back in structured form.
                    DlgMgr.QRCode.Debitor.AddressTypeAsEnum = SwissQRCodeAddressType.Structured;

                    updateQRCode = true;
                }
            }

            if (typeOfCheck == CheckAddressTypes.PayableTo || typeOfCheck == CheckAddressTypes.CheckAll)
            {
                if (this.plzAddressTo.Address != null)
                {
                    var newAddress = (StructuredAddress)this.plzAddressTo.Address;

                    DlgMgr.QRCode.Creditor.Name = !string.IsNullOrEmpty(newAddress.Name) ? newAddress.Name : string.Empty;
                    DlgMgr.QRCode.Creditor.HouseNumberOrAddressLine2 = !string.IsNullOrEmpty(newAddress.BuildingNumber) ? newAddress.BuildingNumber : string.Empty;
                    DlgMgr.QRCode.Creditor.StreetOrAddressLine1 = !string.IsNullOrEmpty(newAddress.StreetName) ? newAddress.StreetName : string.Empty;
                    DlgMgr.QRCode.Creditor.PostalCode = !string.IsNullOrEmpty(newAddress.PostCode) ? newAddress.PostCode : string.Empty;
                    DlgMgr.QRCode.Creditor.Town = !string.IsNullOrEmpty(newAddress.TownName) ? newAddress.TownName : string.Empty;
                    DlgMgr.QRCode.Creditor.CountryCode = !string.IsNullOrEmpty(newAddress.CountryCode) ? newAddress.CountryCode : string.Empty;
                    DlgMgr.QRCode.Creditor.AddressTypeAsEnum = SwissQRCodeAddressType.Structured;

                    updateQRCode = true;
                }
            }

            // A redraw is needed only when at least one side was copied, but the error flags are
            // refreshed either way.
            if (updateQRCode)
                this.RenderQRCode();

            this.UpdateErrors();
        }

        /// <summary>
        /// Mirrors the household option into the manager on every change.
        /// </summary>
        private void CheckBoxSaldoverlaufBeruecksichtigen_CheckedChanged(object sender, EventArgs e)
        {
            DlgMgr.UseInHousehold = this.checkBoxSaldoverlaufBeruecksichtigen.Checked;
        }

        private void CheckBoxZahlungslisteSpeichern_CheckedChanged(object sender, EventArgs e)
        {
            // Mirrors the payment-list option into the manager; ValidateQRBill reads that flag to
            // decide whether the due date is checked.
            DlgMgr.SavwelleTroInPaymentList = this.checkBoxZahlungslisteSpeichern.Checked;
        }

        /// <summary>
        /// Keeps the manager flag and the FIBU data button in step with the checkbox.
        /// </summary>
        private void CheckBoxFIBUNachfuehren_CheckedChanged(object sender, EventArgs e)
        {
            DlgMgr.BookPaymentInFinancialAccounting = this.checkBoxFIBUNachfuehren.Checked;
            this.buttonFUBUDaten.Enabled = this.checkBoxFIBUNachfuehren.Checked;
        }
        
        /// <summary>
        /// Accepts typed account text only when it is a Swiss IBAN, then refreshes the manager,
        /// description and OK button. Other text disables OK but leaves the manager's account as it
        /// was.
        /// </summary>
        private void ComboBoxBelastungskonto_Leave(object sender, EventArgs e)
        {
            string oldValue = DlgMgr.DebitorAccount;

            string selected = this.comboBoxBelastungskonto.Text;
            if (!string.IsNullOrEmpty(selected))
            {
                if(SELLAZA.CoreLib.IBANFunc.IsSwissIBAN(selected))
                {
                    DlgMgr.DebitorAccount = selected;
                    DlgMgr.SetAccountDescription();
                    this.labelDescription.Text = DlgMgr.AccountDescription;

                    this.buttonOK.Enabled = true;
                }
                else
                {
                    this.buttonOK.Enabled = false;
                }
            }
            else
            {
                // Clearing the field clears the manager's account and description, and OK stays
                // disabled until a valid account is entered.
                DlgMgr.DebitorAccount = string.Empty;
                DlgMgr.SetAccountDescription();
                this.labelDescription.Text = DlgMgr.AccountDescription;

                this.buttonOK.Enabled = false;
            }

            // Errors are recomputed only when the stored account actually changed.
            if (oldValue != DlgMgr.DebitorAccount)
                this.UpdateErrors();
        }

        private void ComboBoxBelastungskonto_TextUpdate(object sender, EventArgs e)
        {
            ComboBoxBelastungskonto_Leave(null, null);
        }

        /// <summary>
        /// For DEPT dialogs the debtor address is refreshed only when the selection differs from
        /// the last recorded account, and that account is then recorded. Every other type refreshes
        /// on each change.
        /// </summary>
        private void ComboBoxBelastungskonto_SelectedValueChanged(object sender, EventArgs e)
        {
            if (typeOfCreation == QRDialogTypes.DEPT)
            {
                if (CheckIfAccountChanged())
                {
                    this.UpdateAddress();
                    this.previousDebitorAccount = this.comboBoxBelastungskonto.SelectedAccount;
                }
            }
            else
                this.UpdateAddress();
        }

        private void ComboBoxBelastungskonto_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBoxBelastungskonto_Leave(null, null);
        }

        private void ComboBoxBuchungstext_TextUpdate(object sender, EventArgs e)
        {
            ComboBoxBuchungstext_SelectedValueChanged(null, null);
        }

        private void ComboBoxBuchungstext_Leave(object sender, EventArgs e)
        {
            ComboBoxBuchungstext_SelectedValueChanged(null, null);
        }

        /// <summary>
        /// Copies the booking text to the manager, with empty or null text stored as an empty
        /// string.
        /// </summary>
        private void ComboBoxBuchungstext_SelectedValueChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.comboBoxBuchungstext.Text))
                DlgMgr.BookingText = this.comboBoxBuchungstext.Text;
            else
                DlgMgr.BookingText = string.Empty;
        }

        private void ComboBoxBuchungstext_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBoxBuchungstext_SelectedValueChanged(null, null);
        }

        /// <summary>
        /// Keeps the manager's due date in step with the picker, including when ValidateQRBill
        /// moves it to a work day.
        /// </summary>
        private void DateTimeTermin_ValueChanged(object sender, EventArgs e)
        {
            DlgMgr.DueDate = this.dateTimeTermin.Value;
        }

        #endregion

        #region Changing Controls

        /// <summary>
        /// Updates the labels.
        /// </summary>
        private void UpdateLabels()
        {
            // Label texts are read from DlgZahlung's resources under that form's own keys, so both
            // dialogs show the same wording.
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgZahlung));

            this.labelTermin.Text = resources.GetString("lblTermin.Text");
            this.labelBelastungskonto.Text = resources.GetString("label3.Text");
            this.labelBezeichnung.Text = resources.GetString("label16.Text");
            this.labelBuchungstext.Text = resources.GetString("label4.Text");

            this.checkBoxZahlungslisteSpeichern.Text = resources.GetString("chbPaymentList.Text");
            this.checkBoxSaldoverlaufBeruecksichtigen.Text = resources.GetString("chbUseInBalance.Text");
            this.checkBoxFIBUNachfuehren.Text = resources.GetString("chbFibu.Text");
            this.buttonFUBUDaten.Text = resources.GetString("btnFibu.Text");

            this.labelCurrency.Text = Strings.Currency;
            this.labelAmount.Text = Strings.Amount;
            this.labelTitle.Text = Strings.PaymentPart;
        }


        /// <summary>
        /// Resets every error flag, then raises them from the manager's broken rules when
        /// validation fails or the amount is blank. A fully valid code moves the focus to OK
        /// instead.
        /// </summary>
        private void UpdateErrors()
        {
            errorAddressCreditor = false;
            errorAddressDebitor = false;
            errorAdditionalInfo = false;
            errorCurrencyCode = false;
            errorAmount = false;
            errorIBAN = false;
            errorReference = false;

            if (!DlgMgr.Validate(false) || string.IsNullOrWhiteSpace(DlgMgr?.QRCode?.PaymentInformation?.Amount))
            {
                var s = Strings.Invalid;

                // The creditor flag is raised whenever the creditor part fails its own validation,
                // whichever creditor rules the manager lists.
                if (!DlgMgr.QRCode.Creditor.Validate())
                {
                    var sb = new StringBuilder();

                    if (DlgMgr.BrokenRules.Contains("CreditorCountryCode"))
                        sb.Append(Strings.InvalidCountryCode);

                    if (DlgMgr.BrokenRules.Contains("CreditorPostalCode"))
                    {
                        if (sb.Length > 0) sb.Append("\r\n");
                        sb.Append(Strings.InvalidPLZ);
                    }

                    if (DlgMgr.BrokenRules.Contains("CreditorTown"))
                    {
                        if (sb.Length > 0) sb.Append("\r\n");
                        sb.Append(Strings.InvalidTown);
                    }

                    if (DlgMgr.BrokenRules.Contains("CreditorStreet"))
                    {
                        if (sb.Length > 0) sb.Append("\r\n");
                        sb.Append(Strings.InvalidStreet);
                    }

                    if (DlgMgr.BrokenRules.Contains("CreditorHouseNumber"))
                    {
                        if (sb.Length > 0) sb.Append("\r\n");
                        sb.Append(Strings.InvalidHouseNumber);
                    }

                    if (DlgMgr.BrokenRules.Contains("CreditorName"))
                    {
                        if (sb.Length > 0) sb.Append("\r\n");
                        sb.Append(Strings.InvalidName);
                    }

                    if (DlgMgr.BrokenRules.Contains("CreditorAddressType"))
                    {
                        if (sb.Length > 0) sb.Append("\r\n");
                        sb.Append(Strings.InvalidAddressType);
                    }

                    errorAddressCreditor = true;
                }

                // The final creditor is checked against its own rule names, but its failure raises
                // none of the error flags.
                if (!DlgMgr.QRCode.DefinitiveCreditor.Validate())
                {
                    StringBuilder sb = new StringBuilder();

                    if (DlgMgr.BrokenRules.Contains("FinalCreditorCountryCode"))
                        sb.Append(Strings.InvalidCountryCode);

                    if (DlgMgr.BrokenRules.Contains("FinalCreditorPostalCode"))
                    {
                        if (sb.Length > 0) sb.Append("\r\n");
                        sb.Append(Strings.InvalidPLZ);
                    }

                    if (DlgMgr.BrokenRules.Contains("FinalCreditorTown"))
                    {
                        if (sb.Length > 0) sb.Append("\r\n");
                        sb.Append(Strings.InvalidTown);
                    }

                    if (DlgMgr.BrokenRules.Contains("FinalCreditorStreet"))
                    {
                        if (sb.Length > 0) sb.Append("\r\n");
                        sb.Append(Strings.InvalidStreet);
                    }

                    if (DlgMgr.BrokenRules.Contains("FinalCreditorHouseNumber"))
                    {
                        if (sb.Length > 0) sb.Append("\r\n");
                        sb.Append(Strings.InvalidHouseNumber);
                    }

                    if (DlgMgr.BrokenRules.Contains("FinalCreditorName"))
                    {
                        if (sb.Length > 0) sb.Append("\r\n");
                        sb.Append(Strings.InvalidName);
                    }

                    if (DlgMgr.BrokenRules.Contains("FinalCreditorAddressType"))
                    {
                        if (sb.Length > 0) sb.Append("\r\n");
                        sb.Append(Strings.InvalidAddressType);
                    }
                }

                // A failing debtor part raises errorAddressDebitor for ValidateQRBill to act on.
                if (!DlgMgr.QRCode.Debitor.Validate())
                {
                    StringBuilder sb = new StringBuilder();

                    if (DlgMgr.BrokenRules.Contains("DebitorCountryCode"))
                        sb.Append(Strings.InvalidCountryCode);

                    if (DlgMgr.BrokenRules.Contains("DebitorPostalCode"))
                    {
                        if (sb.Length > 0) sb.Append("\r\n");
                        sb.Append(Strings.InvalidPLZ);
                    }

                    if (DlgMgr.BrokenRules.Contains("DebitorTown"))
                    {
                        if (sb.Length > 0) sb.Append("\r\n");
                        sb.Append(Strings.InvalidTown);
                    }

                    if (DlgMgr.BrokenRules.Contains("DebitorStreet"))
                    {
                        if (sb.Length > 0) sb.Append("\r\n");
                        sb.Append(Strings.InvalidStreet);
                    }

                    if (DlgMgr.BrokenRules.Contains("DebitorHouseNumber"))
                    {
                        if (sb.Length > 0) sb.Append("\r\n");
                        sb.Append(Strings.InvalidHouseNumber);
                    }

                    if (DlgMgr.BrokenRules.Contains("DebitorName"))
                    {
                        if (sb.Length > 0) sb.Append("\r\n");
                        sb.Append(Strings.InvalidName);
                    }

                    if (DlgMgr.BrokenRules.Contains("DebitorAddressType"))
                    {
                        if (sb.Length > 0) sb.Append("\r\n");
                        sb.Append(Strings.InvalidAddressType);
                    }

                    errorAddressDebitor = true;
                }

                // Currency errors are flagged only through the manager's broken-rule list.
                if (DlgMgr.BrokenRules.Contains("CurrencyCode"))
                {
                    errorCurrencyCode = true;
                }

                if (DlgMgr.BrokenRules.Contains("Amount") || string.IsNullOrWhiteSpace(DlgMgr.QRCode.PaymentInformation.Amount))
                {
                    errorAmount = false;
                }

                if (DlgMgr.BrokenRules.Contains("IBAN"))
                {
                    errorIBAN = false;
                }

                if (DlgMgr.BrokenRules.Contains("Reference") || DlgMgr.BrokenRules.Contains("ReferenceType"))
                {
                    errorReference = false;
                }

                // Any of the three additional-info rules raises the same flag.
                if (DlgMgr.BrokenRules.Contains("AdditionalInfo.InvoiceInfo") ||
                    DlgMgr.BrokenRules.Contains("AdditionalInfo.UnstructuredMsg") ||
                    DlgMgr.BrokenRules.Contains("AdditionalInfo.Trailer"))
                {
                    errorAdditionalInfo = true;
                }
            }
            else
            {
                this.buttonOK.Focus();
            }
        }

        /// <summary>
        /// Copies manager state into the controls; Load calls it once, after the account setup and
        /// before UpdateErrors.
        /// </summary>
        private void UpdateValues()
        {
            this.dateTimeTermin.Value = DlgMgr.DueDate;

            // Records the baseline that CheckIfAccountChanged compares against later.
            this.previousDebitorAccount = DlgMgr.DebitorAccount;
            this.comboBoxBelastungskonto.SelectedAccount = SELLAZA.CoreLib.IBANFunc.DisplayFormat(DlgMgr.DebitorAccount);
            this.labelDescription.Text = DlgMgr.AccountDescription;

            this.comboBoxBuchungstext.Text = DlgMgr.BookingText;

            this.checkBoxZahlungslisteSpeichern.Checked = DlgMgr.SavwelleTroInPaymentList;
            this.checkBoxSaldoverlaufBeruecksichtigen.Checked = DlgMgr.UseInHousehold;
            this.checkBoxFIBUNachfuehren.Checked = DlgMgr.BookPaymentInFinancialAccounting;

            this.cmbCurrency.Text = DlgMgr.QRCode.PaymentInformation.CurrencyCode;
            // An amount string that cannot be converted is passed through with 0.0M as the
            // fallback value.
            this.textBoxAmount.BetragDecimal = DlgMgr.QRCode.PaymentInformation.Amount.ToDecimal(0.0M);

            // IBAN and reference are shown in display format, while the QR code keeps them without
            // spaces.
            this.tbQRIBAN.Text = SELLAZA.CoreLib.IBANFunc.DisplayFormat(DlgMgr.QRCode.CreditorInformation.Iban);

            this.tbReferenzNr.Text = DlgMgr.QRCode.PaymentReference.FormattedReference;
            this.lblBillingInfo.Text = DlgMgr.QRCode.AdditionalInfo.InvoiceInformation;

            // The boxes get the party country codes separately from their addresses.
            this.plzAddressBy.CountryCode = DlgMgr.QRCode.Debitor.CountryCode;
            this.plzAddressTo.CountryCode = DlgMgr.QRCode.Creditor.CountryCode;

            // Only a non-blank unstructured message is shown; otherwise the box is cleared.
            var st = new List<string>();

            if (!string.IsNullOrWhiteSpace(DlgMgr.QRCode.AdditionalInfo.UnstructuredMsg))
                st.Add(DlgMgr.QRCode.AdditionalInfo.UnstructuredMsg);

            if (st.Any())
            {
                this.textBoxAdditionalInfo.Lines = st.ToArray();
            }
            else
            {
                this.textBoxAdditionalInfo.Text = string.Empty;
            }
        }

        /// <summary>
        /// In read-only mode only the amount, option, date, account and booking controls are
        /// locked. IBAN, reference, address and additional-info fields stay enabled, and Load hides
        /// OK for archived payments.
        /// </summary>
        private void DisableSubControls()
        {
            if (ReadOnly)
            {
                this.textBoxAmount.Enabled = false;
                this.checkBoxFIBUNachfuehren.Enabled = false;
                this.checkBoxSaldoverlaufBeruecksichtigen.Enabled = false;
                this.checkBoxZahlungslisteSpeichern.Enabled = false;
                this.buttonFUBUDaten.Enabled = false;
                this.dateTimeTermin.Enabled = false;

                this.comboBoxBelastungskonto.Enabled = false;
                this.comboBoxBuchungstext.Enabled = false;
            }
        }

        /// <summary>
        /// Renders the qr code.
        /// </summary>
        private void RenderQRCode()
        {
            // The bitmap is generated from the QR code's current string value at the picture box's
            // size. Whatever the handlers last wrote to DlgMgr.QRCode is what appears.
            this.pictureBoxQRCode.BackgroundImage = QRCodeGenerator.GetSwissQRCodeBitmap(DlgMgr.QRCode.StringValue, this.pictureBoxQRCode.Height,this.pictureBoxQRCode.Width);
            this.pictureBoxQRCode.Size = new Size(this.pictureBoxQRCode.Width, this.pictureBoxQRCode.Height);
            this.pictureBoxQRCode.SizeMode = PictureBoxSizeMode.CenterImage;
            // StretchImage is the mode left in place, so the image is stretched to fill the box.
            this.pictureBoxQRCode.SizeMode = PictureBoxSizeMode.StretchImage;
        }

        /// <summary>
        /// Creates the error provider.
        /// </summary>
        /// <param name="ctrl">The control.</param>
        /// <param name="errorAlignment">The error alignment.</param>
        /// <param name="padding">The padding.</param>
        /// <returns>Eine Instanz von <see cref="ErrorProvider"/></returns>
        private ErrorProvider CreateErrorProvider(Control ctrl, ErrorIconAlignment errorAlignment = ErrorIconAlignment.TopLeft, int padding = 0)
        {
            // Builds a blinking error provider for one control, with a 1000 ms blink rate; a null
            // control yields null.
            if (ctrl != null)
            {
                var errorProvider = new System.Windows.Forms.ErrorProvider();
                errorProvider.SetIconAlignment(ctrl, errorAlignment);
                errorProvider.SetIconPadding(ctrl, padding);
                errorProvider.BlinkRate = 1000;
                errorProvider.BlinkStyle = ErrorBlinkStyle.AlwaysBlink;

                return errorProvider;
            }

            return null;
        }
        #endregion

        #region Control Events

        /// <summary>
        /// Only Decimal Point- and Numbers
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnlyDecimal(object sender, KeyPressEventArgs e)
        {
            // Lets through digits, '.' and backspace (char 8) and swallows every other key, so
            // typing "12,50" enters "1250".
            e.Handled = !(Regex.IsMatch(e.KeyChar.ToString(), "[0-9.]") || e.KeyChar == (char)8);
        }

        /// <summary>
        /// Commits the amount when the field is left. A changed non-empty value is normalised by
        /// ConvertAmountToString and stored, then errors are refreshed and the code is redrawn only
        /// while OK is enabled.
        /// </summary>
        private void TextBoxAmount_Leave(object sender, EventArgs e)
        {
            var amount = this.textBoxAmount.Text;

            if (!string.IsNullOrEmpty(amount))
            {
                if (amount != DlgMgr.QRCode.PaymentInformation.Amount)
                {
                    amount = Utilities.ConvertAmountToString(amount);

                    DlgMgr.QRCode.PaymentInformation.Amount = amount;
                    this.UpdateErrors();

                    if (buttonOK.Enabled)
                        this.RenderQRCode();
                }
            }
            else
            {
                // An empty field clears the stored amount, and UpdateErrors then sees a blank
                // amount; no redraw happens.
                DlgMgr.QRCode.PaymentInformation.Amount = this.textBoxAmount.Text;
                this.UpdateErrors();
            }
        }

        private void buttonFUBUDaten_Click(object sender, EventArgs e)
        {
            // The creditor name is taken from the box first, so the FIBU booking works with the
            // name currently shown.
            if (!string.IsNullOrEmpty(this.plzAddressTo.Address.GetNameOrAddressLine1()))
            {
                DlgMgr.QRCode.Creditor.Name = this.plzAddressTo.Address.GetNameOrAddressLine1();
            }

            DlgMgr.StartFibuBooking(this, true);
        }

        private void btnSelectDebitAccount_Click(object sender, EventArgs e)
        {
            // Accounts that pay ESR and ESR+ slips: bank and postal accounts (AllbutCashWIR; the enum holds no such alias of its own).
            var dlg = new DlgSelectDebitAccount(new DlgZahlung(), Shared.Core.DebitAccountType.AllbutCashWIR);
            if (dlg.ShowDialog() == DialogResult.OK)
            {               
                // Combo and manager refilled first, as DlgZahlung does: the account may have been created in the selection dialog.
                comboBoxBelastungskonto.FillCombo();
                DlgMgr.FillDebitorAccounts();
                // Runs after both refills so the chosen number can be matched against the updated
                // list; it is accepted only if it is a Swiss IBAN.
                SetDebitAccount(dlg.SelectedAccountNr);
            }
        }

        /// <summary>
        /// Applies an account number to both the manager and the combo. Empty input is ignored, and
        /// a number that is not a Swiss IBAN changes nothing.
        /// </summary>
        private void SetDebitAccount(string account)
        {
            if (string.IsNullOrEmpty(account))
                return;

            string oldValue = string.Empty;

            if (!string.IsNullOrEmpty(this.comboBoxBelastungskonto.SelectedAccount))
            {
                oldValue = SELLAZA.CoreLib.IBANFunc.DisplayFormat(this.comboBoxBelastungskonto.SelectedAccount);
            }

            // Both sides are compared in display format, so "CH1234" and "CH12 34" count as the
            // same account and do not trigger UpdateErrors.
            var newAccount = SELLAZA.CoreLib.IBANFunc.DisplayFormat(account);
            if (!string.IsNullOrEmpty(newAccount))
            {
                if (SELLAZA.CoreLib.IBANFunc.IsSwissIBAN(newAccount))
                {
                    DlgMgr.DebitorAccount = newAccount;
                    this.comboBoxBelastungskonto.SelectedAccount = newAccount;
                    DlgMgr.SetAccountDescription();
                    this.labelDescription.Text = DlgMgr.AccountDescription;
                }
            }
            else
            {
                // Reached only when display formatting returns an empty string; the account and
                // description are cleared.
                DlgMgr.DebitorAccount = string.Empty;
                this.comboBoxBelastungskonto.SelectedAccount = string.Empty;
                DlgMgr.SetAccountDescription();
                this.labelDescription.Text = DlgMgr.AccountDescription;
            }

            if (oldValue != newAccount)
                this.UpdateErrors();
        }

        /// <summary>
        /// Gets the payment list id to save a payment in a payment list
        /// </summary>
        /// <param name="guid">The GUID of the selected payment list</param>
        /// <returns>Returns true, if the payment could be saved with the payment list id</returns>
        protected bool GetPaymentListIdForPayment(ref Guid guid)
        {
            // Returns true with an empty id when nothing needs choosing (read-only, or list saving
            // not ticked), and false when the user cancels the list selection.
            guid = Guid.Empty;

            if (ReadOnly)
                return true;

            if (!this.checkBoxZahlungslisteSpeichern.Checked)
                return true;

            DlgSelectPaymentList dlg = new DlgSelectPaymentList();

            if (dlg.ShowDialog() != DialogResult.OK)
                return false;

            guid = dlg.PaymentListId;

            // Once a list is chosen, the payments target is switched back on.
            DlgMgr.SaveToPayments = true;

            return true;
        }
        #endregion

        #region Search

        /// <summary>
        /// Searches holders by the debtor's current name, fills the debtor box with the choice, and
        /// copies it into the QR code.
        /// </summary>
        private void btnPayableBySearch_Click(object sender, EventArgs e)
        {
            DlgSelectHolder dialog = new DlgSelectHolder(PaymentType.SwissQRBill, this.plzAddressBy.Address.GetNameOrAddressLine1(), DlgSelectHolder.SortType.Name);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                DalUserData.Beneficiary ben = dialog.Holder;

                FillBeneficiaryData(ben, this.plzAddressBy);

                CheckAddresses(CheckAddressTypes.PayableBy);
            }
        }

        private void btnPayableToSearch_Click(object sender, EventArgs e)
        {
            DlgSelectHolder dialog = new DlgSelectHolder(PaymentType.SwissQRBill, this.plzAddressTo.Address.GetNameOrAddressLine1(), DlgSelectHolder.SortType.Name);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                DalUserData.Beneficiary ben = dialog.Holder;

                // The holder's account is applied first through the IBAN handler, so the reference
                // type is set before the address is copied.
                if (!string.IsNullOrEmpty(ben.BenAccount))
                {
                    this.tbQRIBAN.Text = ben.BenAccount;
                    TbQRIBAN_Leave(tbQRIBAN, null);
                }

                FillBeneficiaryData(ben, this.plzAddressTo);

                CheckAddresses(CheckAddressTypes.PayableTo);
            }
        }

        /// <summary>
        /// Stores a newly chosen currency and refreshes errors; an empty or unchanged selection is
        /// ignored.
        /// </summary>
        private void ComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            string selectedCode = this.cmbCurrency.Text;
            if (!string.IsNullOrEmpty(selectedCode) &&
                !selectedCode.Equals(DlgMgr.QRCode.PaymentInformation.CurrencyCode))
            {
                DlgMgr.QRCode.PaymentInformation.CurrencyCode = selectedCode;

                this.UpdateErrors();
            }
        }

        /// <summary>
        /// Applies a beneficiary's address to a box only when it is valid under IsValid(false). For
        /// the creditor box its booking text goes into the booking combo as well.
        /// </summary>
        private void FillBeneficiaryData(DalUserData.Beneficiary ben, TBAddress addressBox)
        {
            if (ben != null)
            {
                AddressBase benAddress = ben.GetBeneficiaryAddress();

                if (benAddress != null && benAddress.IsValid(false))
                {
                    addressBox.Address = benAddress;

                    if (addressBox == this.plzAddressTo)
                    {
                        this.comboBoxBuchungstext.Text = ben.Bookingtext;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// KeyPreview, set in Load, lets the form see keys first. F8 is consumed here and answered
        /// with a message while this payment is open.
        /// </summary>
        private void DlgSwissQRCodeCreate_KeyDown(object sender, KeyEventArgs e)
        {
            if (!e.Handled)
            {
                if (e.KeyCode == Keys.F8)
                {
                    e.Handled = true;
                    IgnoreAllKeysMessageBox.Show(this, Strings.FinishCurrentPaymentFirstBeforeScanningANewPayment, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        protected void buttonOK_Click(object sender, EventArgs e)
        {
            // Moving the focus to OK fires Leave and LostFocus on the field being edited, so its
            // value is committed to the QR code before validation runs.
            this.buttonOK.Focus();

            if (ValidateQRBill())
            {
                // The list prompt appears only when list saving is ticked and no list was set by
                // SaveInPaymentList. If the prompt is cancelled, PaymentListId stays empty and
                // saving still goes ahead.
                if (this.checkBoxZahlungslisteSpeichern.Checked && (DlgMgr.PaymentListId == Guid.Empty))
                {
                    Guid guid = Guid.Empty;
                    if (this.GetPaymentListIdForPayment(ref guid))
                    {
                        if (guid != Guid.Empty)
                        {
                            DlgMgr.PaymentListId = guid;
                        }
                    }
                }

                // On success the dialog is hidden rather than closed, so callers can still read
                // PaymentId and PaymentListItemId.
                if (DlgMgr.CreateOrUpdatwelleTro(this, typeOfCreation))
                {
                    this.DialogResult = DialogResult.OK;
                    this.Hide();
                }
            }
        }

        /// <summary>
        /// Ends the dialog with OK without validating or saving anything.
        /// </summary>
        protected void SaveQRStandingOrder()
        {
            this.DialogResult = DialogResult.OK;
            this.Hide();
        }

        /// <summary>
        /// Checks the bill in a fixed order and stops at the first failure, showing a balloon on
        /// the offending control. Address boxes are copied into the code first, so the error flags
        /// match what is on screen.
        /// </summary>
        protected bool ValidateQRBill()
        {
            CheckAddresses(CheckAddressTypes.CheckAll);

            if (string.IsNullOrEmpty(this.comboBoxBelastungskonto.SelectedAccount))
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.FillDebitAccountHolder, this.comboBoxBelastungskonto, true);
                return false;
            }

            if (errorCurrencyCode)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.ErrorQRCurrencyCode, this.cmbCurrency, true);
                return false;
            }

            if (!ValidationRules.ValidateAmount(this.textBoxAmount.Text) || errorAmount)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String53, this.textBoxAmount, true);
                return false;
            }

            var iban = this.tbQRIBAN.Text?.Trim();
            if (string.IsNullOrEmpty(iban))
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.ErrorQRIban, this.tbQRIBAN, true);
                return false;
            }

            // IBAN and reference type must agree. A QR-IBAN requires QRR, a plain Swiss IBAN must
            // not use QRR, and an IBAN that is not Swiss is rejected whatever the type.
            if (!IBANFunc.IsSwissQRIBAN(iban) && DlgMgr.QRCode.PaymentReference.ReferenceType == "QRR")
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.ErrorQRIban, this.tbQRIBAN, true);
                return false;
            }            

            if (!IBANFunc.IsSwissIBAN(iban))
            {
                if (DlgMgr.QRCode.PaymentReference.ReferenceType == "SCOR" || DlgMgr.QRCode.PaymentReference.ReferenceType == "NON")
                {
                    Balloon.Instance.ShowBalloonMessage(this, Strings.String55, this.tbQRIBAN, true);
                    return false;
                }
            }

            if(IBANFunc.IsSwissIBAN(iban) && !IBANFunc.IsSwissQRIBAN(iban) && DlgMgr.QRCode.PaymentReference.ReferenceType == "QRR")
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.ErrorIbanWithQRRef, this.tbQRIBAN, true);
                return false;
            }
            if (!IBANFunc.IsSwissIBAN(iban))
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.ErrorQRIban, this.tbQRIBAN, true);
                return false;
            }

            // With a QR-IBAN the reference must be a valid QR reference. An empty field fails
            // ValidateQRReferenceNumber here as well, unless that method accepts empty input.
            if (!ValidationRules.ValidateQRReferenceNumber(this.tbReferenzNr.Text) || errorReference)
            {
                if (IBANFunc.IsSwissQRIBAN(iban))
                {
                    Balloon.Instance.ShowBalloonMessage(this, Strings.ErrorQRReferenceNumber, this.tbReferenzNr, true);
                    return false;
                }
            }

            // With a plain Swiss IBAN a non-empty reference must be a valid creditor reference,
            // while an empty one is allowed and is saved with type NON.
            if (!ValidationRules.ValidateReferenceNumber(this.tbReferenzNr.Text) || errorReference)
            {
                if (IBANFunc.IsSwissIBAN(iban) && !IBANFunc.IsSwissQRIBAN(iban))
                {
                    if (!string.IsNullOrEmpty(this.tbReferenzNr.Text))
                    {
                        Balloon.Instance.ShowBalloonMessage(this, Strings.ErrorSCORReferenceNumberInvalid, this.tbReferenzNr, true);
                        return false;
                    }
                }
            }

            // A creditor reference typed against a QR-IBAN is rejected with its own message, even
            // though it passes the creditor reference check.
            if (ValidationRules.ValidateReferenceNumber(this.tbReferenzNr.Text) && IBANFunc.IsSwissQRIBAN(iban) && !string.IsNullOrEmpty(this.tbReferenzNr.Text))
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.ErrorSCORReferenceNumber, this.tbReferenzNr, true);
                return false;
            }

            if (string.IsNullOrEmpty(this.tbReferenzNr.Text) && IBANFunc.IsSwissQRIBAN(iban))
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.ErrorNONEReferenceNumber, this.tbReferenzNr, true);
                return false;
            }

            // A debtor error only blocks saving when the debtor box holds an address that passes
            // IsValid(true); the creditor error always blocks.
            if (this.plzAddressBy.Address.IsValid(true) && errorAddressDebitor)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.ErrorQRAddress, this.plzAddressBy, true);
                return false;
            }

            if (errorAddressCreditor)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.ErrorQRAddress, this.plzAddressTo, true);
                return false;
            }

            if (!ValidationRules.ValidateAdditionalInfo(this.textBoxAdditionalInfo.Text) || errorAdditionalInfo)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.ErrorQRAdditionalInfo, this.textBoxAdditionalInfo, true);
                return false;
            }

            // The due date is checked only when saving directly, not into a payment list. Past
            // dates are rejected, and other dates are moved to a work day through the bank holiday
            // dialog.
            if (!DlgMgr.SavwelleTroInPaymentList)
            {
                if (this.dateTimeTermin.Value.Date < DateTime.Today.Date)
                {
                    Balloon.Instance.ShowBalloonMessage(this, Strings.String57, dateTimeTermin, true);
                    return false;
                }

                DateTime value = dateTimeTermin.Value.Date;
                if (new BankHolidays(value.Year).AdjustToWorkDay(this.Handle, ref value) == DialogResult.OK)
                {
                    // If the adjusted date differs it is written back to the picker, which also
                    // updates DlgMgr.DueDate; cancelling the adjustment fails validation.
                    if (value != dateTimeTermin.Value.Date)
                        dateTimeTermin.Value = value;
                }
                else
                {
                    return false;
                }
            }
            
            // The last step converts the selected debit account's address, and the result of that
            // conversion is the result of validation.
            return AccountAddressConversionManager.Convert(this.comboBoxBelastungskonto.SelectedAccountId);
        }

        /// <summary>
        /// Disposes the designer container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSwissQRCodeCreate));
            ZalroRix.Shared.Core.StructuredAddress.StructuredAddress structuredAddress3 = new ZalroRix.Shared.Core.StructuredAddress.StructuredAddress();
            ZalroRix.Shared.Core.StructuredAddress.StructuredAddress structuredAddress4 = new ZalroRix.Shared.Core.StructuredAddress.StructuredAddress();
            this.pictureBoxQRCode = new System.Windows.Forms.PictureBox();
            this.buttonCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.buttonOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.panelDebitorAccount = new System.Windows.Forms.Panel();
            this.btnSelectDebitAccount = new System.Windows.Forms.Button();
            this.labelDescription = new System.Windows.Forms.Label();
            this.buttonFUBUDaten = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.checkBoxFIBUNachfuehren = new System.Windows.Forms.CheckBox();
            this.checkBoxSaldoverlaufBeruecksichtigen = new System.Windows.Forms.CheckBox();
            this.checkBoxZahlungslisteSpeichern = new System.Windows.Forms.CheckBox();
            this.comboBoxBuchungstext = new ZalroRix.Shared.GUI.Controls.ComboBoxes.CBBookingtexts();
            this.labelBuchungstext = new System.Windows.Forms.Label();
            this.labelBezeichnung = new System.Windows.Forms.Label();
            this.comboBoxBelastungskonto = new ZalroRix.Shared.GUI.Controls.ComboBoxes.CBDebitAccounts();
            this.labelBelastungskonto = new System.Windows.Forms.Label();
            this.dateTimeTermin = new System.Windows.Forms.DateTimePicker();
            this.labelTermin = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnPayableToSearch = new System.Windows.Forms.Button();
            this.btnPayableBySearch = new System.Windows.Forms.Button();
            this.textBoxAdditionalInfo = new System.Windows.Forms.TextBox();
            this.panelAdditionalInfo = new System.Windows.Forms.Panel();
            this.lblBillingInfo = new System.Windows.Forms.Label();
            this.labelAdditionalInfo = new System.Windows.Forms.Label();
            this.lblRefNum = new System.Windows.Forms.Label();
            this.tbReferenzNr = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBReferenz();
            this.lblQRIBANName = new System.Windows.Forms.Label();
            this.tbQRIBAN = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBNumber();
            this.lblPayableTo = new System.Windows.Forms.Label();
            this.lblPayableBy = new System.Windows.Forms.Label();
            this.plzAddressTo = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddress(true);
            this.plzAddressBy = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddress(false);
            this.labelTitle = new System.Windows.Forms.Label();
            this.textBoxAmount = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag();
            this.panelCurrencyAmount = new System.Windows.Forms.Panel();
            this.cmbCurrency = new ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCurrencies();
            this.labelAmount = new System.Windows.Forms.Label();
            this.labelCurrency = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxQRCode)).BeginInit();
            this.panelDebitorAccount.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelAdditionalInfo.SuspendLayout();
            this.panelCurrencyAmount.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxQRCode
            // 
            resources.ApplyResources(this.pictureBoxQRCode, "pictureBoxQRCode");
            this.pictureBoxQRCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxQRCode.Name = "pictureBoxQRCode";
            this.pictureBoxQRCode.TabStop = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // panelDebitorAccount
            // 
            this.panelDebitorAccount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDebitorAccount.Controls.Add(this.btnSelectDebitAccount);
            this.panelDebitorAccount.Controls.Add(this.labelDescription);
            this.panelDebitorAccount.Controls.Add(this.buttonFUBUDaten);
            this.panelDebitorAccount.Controls.Add(this.checkBoxFIBUNachfuehren);
            this.panelDebitorAccount.Controls.Add(this.checkBoxSaldoverlaufBeruecksichtigen);
            this.panelDebitorAccount.Controls.Add(this.checkBoxZahlungslisteSpeichern);
            this.panelDebitorAccount.Controls.Add(this.comboBoxBuchungstext);
            this.panelDebitorAccount.Controls.Add(this.labelBuchungstext);
            this.panelDebitorAccount.Controls.Add(this.labelBezeichnung);
            this.panelDebitorAccount.Controls.Add(this.comboBoxBelastungskonto);
            this.panelDebitorAccount.Controls.Add(this.labelBelastungskonto);
            this.panelDebitorAccount.Controls.Add(this.dateTimeTermin);
            this.panelDebitorAccount.Controls.Add(this.labelTermin);
            resources.ApplyResources(this.panelDebitorAccount, "panelDebitorAccount");
            this.panelDebitorAccount.Name = "panelDebitorAccount";
            // 
            // btnSelectDebitAccount
            // 
            this.btnSelectDebitAccount.BackColor = System.Drawing.Color.Transparent;
            this.btnSelectDebitAccount.FlatAppearance.BorderSize = 0;
            this.btnSelectDebitAccount.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSelectDebitAccount.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnSelectDebitAccount, "btnSelectDebitAccount");
            this.btnSelectDebitAccount.Name = "btnSelectDebitAccount";
            this.btnSelectDebitAccount.UseVisualStyleBackColor = false;
            this.btnSelectDebitAccount.Click += new System.EventHandler(this.btnSelectDebitAccount_Click);
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.Name = "labelDescription";
            // 
            // buttonFUBUDaten
            // 
            resources.ApplyResources(this.buttonFUBUDaten, "buttonFUBUDaten");
            this.buttonFUBUDaten.Name = "buttonFUBUDaten";
            this.buttonFUBUDaten.Click += new System.EventHandler(this.buttonFUBUDaten_Click);
            // 
            // checkBoxFIBUNachfuehren
            // 
            resources.ApplyResources(this.checkBoxFIBUNachfuehren, "checkBoxFIBUNachfuehren");
            this.checkBoxFIBUNachfuehren.Name = "checkBoxFIBUNachfuehren";
            this.checkBoxFIBUNachfuehren.UseVisualStyleBackColor = true;
            // 
            // checkBoxSaldoverlaufBeruecksichtigen
            // 
            resources.ApplyResources(this.checkBoxSaldoverlaufBeruecksichtigen, "checkBoxSaldoverlaufBeruecksichtigen");
            this.checkBoxSaldoverlaufBeruecksichtigen.Name = "checkBoxSaldoverlaufBeruecksichtigen";
            this.checkBoxSaldoverlaufBeruecksichtigen.UseVisualStyleBackColor = true;
            // 
            // checkBoxZahlungslisteSpeichern
            // 
            resources.ApplyResources(this.checkBoxZahlungslisteSpeichern, "checkBoxZahlungslisteSpeichern");
            this.checkBoxZahlungslisteSpeichern.Name = "checkBoxZahlungslisteSpeichern";
            this.checkBoxZahlungslisteSpeichern.UseVisualStyleBackColor = true;
            // 
            // comboBoxBuchungstext
            // 
            this.comboBoxBuchungstext.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.comboBoxBuchungstext.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxBuchungstext.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxBuchungstext, "comboBoxBuchungstext");
            this.comboBoxBuchungstext.Name = "comboBoxBuchungstext";
            // 
            // labelBuchungstext
            // 
            resources.ApplyResources(this.labelBuchungstext, "labelBuchungstext");
            this.labelBuchungstext.Name = "labelBuchungstext";
            // 
            // labelBezeichnung
            // 
            resources.ApplyResources(this.labelBezeichnung, "labelBezeichnung");
            this.labelBezeichnung.Name = "labelBezeichnung";
            // 
            // comboBoxBelastungskonto
            // 
            this.comboBoxBelastungskonto.AddNewAccountMember = true;
            resources.ApplyResources(this.comboBoxBelastungskonto, "comboBoxBelastungskonto");
            this.comboBoxBelastungskonto.BackColor = System.Drawing.Color.Transparent;
            this.comboBoxBelastungskonto.BankClearingNo = null;
            this.comboBoxBelastungskonto.Name = "comboBoxBelastungskonto";
            this.comboBoxBelastungskonto.SelectedAccount = "";
            this.comboBoxBelastungskonto.SelectedAccountId = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.comboBoxBelastungskonto.ShowAccountsWithEsrInfo = true;
            this.comboBoxBelastungskonto.ShowTypes = ZalroRix.Shared.Core.DebitAccountType.BankEsrPlus;
            // 
            // labelBelastungskonto
            // 
            resources.ApplyResources(this.labelBelastungskonto, "labelBelastungskonto");
            this.labelBelastungskonto.Name = "labelBelastungskonto";
            // 
            // dateTimeTermin
            // 
            this.dateTimeTermin.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dateTimeTermin, "dateTimeTermin");
            this.dateTimeTermin.Name = "dateTimeTermin";
            // 
            // labelTermin
            // 
            resources.ApplyResources(this.labelTermin, "labelTermin");
            this.labelTermin.Name = "labelTermin";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.btnPayableToSearch);
            this.panel1.Controls.Add(this.buttonOK);
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.btnPayableBySearch);
            this.panel1.Controls.Add(this.textBoxAdditionalInfo);
            this.panel1.Controls.Add(this.panelAdditionalInfo);
            this.panel1.Controls.Add(this.lblRefNum);
            this.panel1.Controls.Add(this.tbReferenzNr);
            this.panel1.Controls.Add(this.lblQRIBANName);
            this.panel1.Controls.Add(this.tbQRIBAN);
            this.panel1.Controls.Add(this.lblPayableTo);
            this.panel1.Controls.Add(this.lblPayableBy);
            this.panel1.Controls.Add(this.plzAddressTo);
            this.panel1.Controls.Add(this.plzAddressBy);
            this.panel1.Controls.Add(this.labelTitle);
            this.panel1.Controls.Add(this.textBoxAmount);
            this.panel1.Controls.Add(this.pictureBoxQRCode);
            this.panel1.Controls.Add(this.panelCurrencyAmount);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // btnPayableToSearch
            // 
            this.btnPayableToSearch.BackColor = System.Drawing.Color.Transparent;
            this.btnPayableToSearch.FlatAppearance.BorderSize = 0;
            this.btnPayableToSearch.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnPayableToSearch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnPayableToSearch, "btnPayableToSearch");
            this.btnPayableToSearch.Name = "btnPayableToSearch";
            this.btnPayableToSearch.UseVisualStyleBackColor = false;
            this.btnPayableToSearch.Click += new System.EventHandler(this.btnPayableToSearch_Click);
            // 
            // btnPayableBySearch
            // 
            this.btnPayableBySearch.BackColor = System.Drawing.Color.Transparent;
            this.btnPayableBySearch.FlatAppearance.BorderSize = 0;
            this.btnPayableBySearch.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnPayableBySearch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnPayableBySearch, "btnPayableBySearch");
            this.btnPayableBySearch.Name = "btnPayableBySearch";
            this.btnPayableBySearch.UseVisualStyleBackColor = false;
            this.btnPayableBySearch.Click += new System.EventHandler(this.btnPayableBySearch_Click);
            // 
            // textBoxAdditionalInfo
            // 
            this.textBoxAdditionalInfo.BackColor = System.Drawing.Color.White;
            this.textBoxAdditionalInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBoxAdditionalInfo, "textBoxAdditionalInfo");
            this.textBoxAdditionalInfo.Name = "textBoxAdditionalInfo";
            // 
            // panelAdditionalInfo
            // 
            this.panelAdditionalInfo.BackColor = System.Drawing.Color.White;
            this.panelAdditionalInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelAdditionalInfo.Controls.Add(this.lblBillingInfo);
            this.panelAdditionalInfo.Controls.Add(this.labelAdditionalInfo);
            resources.ApplyResources(this.panelAdditionalInfo, "panelAdditionalInfo");
            this.panelAdditionalInfo.Name = "panelAdditionalInfo";
            // 
            // lblBillingInfo
            // 
            resources.ApplyResources(this.lblBillingInfo, "lblBillingInfo");
            this.lblBillingInfo.Name = "lblBillingInfo";
            // 
            // labelAdditionalInfo
            // 
            resources.ApplyResources(this.labelAdditionalInfo, "labelAdditionalInfo");
            this.labelAdditionalInfo.BackColor = System.Drawing.Color.White;
            this.labelAdditionalInfo.Name = "labelAdditionalInfo";
            // 
            // lblRefNum
            // 
            resources.ApplyResources(this.lblRefNum, "lblRefNum");
            this.lblRefNum.Name = "lblRefNum";
            // 
            // tbReferenzNr
            // 
            this.tbReferenzNr.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.tbReferenzNr, "tbReferenzNr");
            this.tbReferenzNr.Name = "tbReferenzNr";
            this.tbReferenzNr.UseAlphaNumeric = false;
            // 
            // lblQRIBANName
            // 
            resources.ApplyResources(this.lblQRIBANName, "lblQRIBANName");
            this.lblQRIBANName.Name = "lblQRIBANName";
            // 
            // tbQRIBAN
            // 
            this.tbQRIBAN.AcceptedKeys = ZalroRix.Shared.GUI.Controls.TextBoxes.TBNumber.AcceptedKeysEnum.ANP;
            this.tbQRIBAN.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.tbQRIBAN, "tbQRIBAN");
            this.tbQRIBAN.Name = "tbQRIBAN";
            // 
            // lblPayableTo
            // 
            resources.ApplyResources(this.lblPayableTo, "lblPayableTo");
            this.lblPayableTo.Name = "lblPayableTo";
            // 
            // lblPayableBy
            // 
            resources.ApplyResources(this.lblPayableBy, "lblPayableBy");
            this.lblPayableBy.Name = "lblPayableBy";
            // 
            // plzAddressTo
            // 
            structuredAddress3.BuildingNumber = "";
            structuredAddress3.CountryCode = "";
            structuredAddress3.Name = "";
            structuredAddress3.PostCode = "";
            structuredAddress3.StreetName = "";
            structuredAddress3.TownName = "";
            structuredAddress3.Type = ZalroRix.Shared.Core.StructuredAddress.AddressType.Structured;
            this.plzAddressTo.Address = structuredAddress3;
            this.plzAddressTo.BackColor = System.Drawing.SystemColors.Window;
            this.plzAddressTo.CountryCode = "";
            resources.ApplyResources(this.plzAddressTo, "plzAddressTo");
            this.plzAddressTo.Name = "plzAddressTo";
            // 
            // plzAddressBy
            // 
            structuredAddress4.BuildingNumber = "";
            structuredAddress4.CountryCode = "";
            structuredAddress4.Name = "";
            structuredAddress4.PostCode = "";
            structuredAddress4.StreetName = "";
            structuredAddress4.TownName = "";
            structuredAddress4.Type = ZalroRix.Shared.Core.StructuredAddress.AddressType.Structured;
            this.plzAddressBy.Address = structuredAddress4;
            this.plzAddressBy.BackColor = System.Drawing.SystemColors.Window;
            this.plzAddressBy.CountryCode = "";
            resources.ApplyResources(this.plzAddressBy, "plzAddressBy");
            this.plzAddressBy.Name = "plzAddressBy";
            // 
            // labelTitle
            // 
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.Name = "labelTitle";
            // 
            // textBoxAmount
            // 
            this.textBoxAmount.AllowNegative = false;
            this.textBoxAmount.AnzahlNachkommaStellen = 2;
            this.textBoxAmount.BackColor = System.Drawing.Color.White;
            this.textBoxAmount.Betrag = 0D;
            this.textBoxAmount.BetragDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            resources.ApplyResources(this.textBoxAmount, "textBoxAmount");
            this.textBoxAmount.Name = "textBoxAmount";
            this.textBoxAmount.Tag = "0.00";
            // 
            // panelCurrencyAmount
            // 
            this.panelCurrencyAmount.BackColor = System.Drawing.Color.White;
            this.panelCurrencyAmount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelCurrencyAmount.Controls.Add(this.cmbCurrency);
            this.panelCurrencyAmount.Controls.Add(this.labelAmount);
            this.panelCurrencyAmount.Controls.Add(this.labelCurrency);
            resources.ApplyResources(this.panelCurrencyAmount, "panelCurrencyAmount");
            this.panelCurrencyAmount.Name = "panelCurrencyAmount";
            // 
            // cmbCurrency
            // 
            resources.ApplyResources(this.cmbCurrency, "cmbCurrency");
            this.cmbCurrency.BackColor = System.Drawing.Color.Transparent;
            this.cmbCurrency.Name = "cmbCurrency";
            this.cmbCurrency.SetSwissCurrenciesOnly = false;
            // 
            // labelAmount
            // 
            resources.ApplyResources(this.labelAmount, "labelAmount");
            this.labelAmount.BackColor = System.Drawing.Color.White;
            this.labelAmount.Name = "labelAmount";
            // 
            // labelCurrency
            // 
            resources.ApplyResources(this.labelCurrency, "labelCurrency");
            this.labelCurrency.BackColor = System.Drawing.Color.White;
            this.labelCurrency.Name = "labelCurrency";
            this.labelCurrency.UseWaitCursor = true;
            // 
            // DlgSwissQRCodeCreate
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.panelDebitorAccount);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgSwissQRCodeCreate";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxQRCode)).EndInit();
            this.panelDebitorAccount.ResumeLayout(false);
            this.panelDebitorAccount.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelAdditionalInfo.ResumeLayout(false);
            this.panelAdditionalInfo.PerformLayout();
            this.panelCurrencyAmount.ResumeLayout(false);
            this.panelCurrencyAmount.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Designer-created controls are public fields, so code holding the dialog can reach them
        /// directly. They are assigned only in InitializeComponent and exist only after a
        /// constructor has called it.
        /// </summary>
        public System.Windows.Forms.PictureBox pictureBoxQRCode;
        public ZalroRix.Shared.GUI.Controls.GlassButton buttonCancel;
        public ZalroRix.Shared.GUI.Controls.GlassButton buttonOK;
        public System.Windows.Forms.Panel panelDebitorAccount;
        public System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.Label labelAmount;
        public System.Windows.Forms.Label labelCurrency;
        public ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag textBoxAmount;
        public System.Windows.Forms.Label labelTermin;
        public System.Windows.Forms.DateTimePicker dateTimeTermin;
        public ZalroRix.Shared.GUI.Controls.ComboBoxes.CBBookingtexts comboBoxBuchungstext;
        public System.Windows.Forms.Label labelBuchungstext;
        public System.Windows.Forms.Label labelBezeichnung;
        public ZalroRix.Shared.GUI.Controls.ComboBoxes.CBDebitAccounts comboBoxBelastungskonto;
        public System.Windows.Forms.Label labelBelastungskonto;
        public ZalroRix.Shared.GUI.Controls.GlassButton buttonFUBUDaten;
        public System.Windows.Forms.CheckBox checkBoxFIBUNachfuehren;
        public System.Windows.Forms.CheckBox checkBoxSaldoverlaufBeruecksichtigen;
        public System.Windows.Forms.CheckBox checkBoxZahlungslisteSpeichern;
        public System.Windows.Forms.Label labelDescription;
        public System.Windows.Forms.Panel panelCurrencyAmount;
        public System.Windows.Forms.Label labelTitle;
        public ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddress plzAddressTo;
        public ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddress plzAddressBy;
        public System.Windows.Forms.Label lblPayableTo;
        public System.Windows.Forms.Label lblPayableBy;
        public System.Windows.Forms.Label lblQRIBANName;
        public ZalroRix.Shared.GUI.Controls.TextBoxes.TBNumber tbQRIBAN;
        public System.Windows.Forms.Label lblRefNum;
        public ZalroRix.Shared.GUI.Controls.TextBoxes.TBReferenz tbReferenzNr;
        public System.Windows.Forms.TextBox textBoxAdditionalInfo;
        public System.Windows.Forms.Label labelAdditionalInfo;
        public System.Windows.Forms.Panel panelAdditionalInfo;
        public System.Windows.Forms.Button btnPayableBySearch;
        public System.Windows.Forms.Button btnPayableToSearch;
        public ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCurrencies cmbCurrency;
        public System.Windows.Forms.Button btnSelectDebitAccount;
        /// <summary>
        /// Shows the invoice information from the QR code; UpdateValues fills it, and it is never
        /// written back.
        /// </summary>
        private System.Windows.Forms.Label lblBillingInfo;
    }
}
