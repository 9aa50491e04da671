/*
 * A Windows Forms dialog that extends the Swiss QR code dialog with a standing-order panel and
 * saves the entered QR bill as a standing order. On Load it fills the period list, then fills the
 * mask from one of three sources: the archive view, a stored standing order fetched by id, or an
 * in-memory order built from a create parameter. The OK handler copies the QR fields into
 * DlgMgr.QRCode, builds a StandingOrderCreateOrUpdateParam from the controls, and saves it. It
 * then updates the beneficiary table and the debit account, and finally calls SaveQRStandingOrder.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.PayMaker32Interface;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.SwissQRCode;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.PaymentComponents.PCPayments.Managers;
using SELLAZA.CoreLib;
using ZalroRix.Shared.GUI.Controls;



namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    public partial class DlgStandingOrderQR : DlgSwissQRCodeCreate
    {

        // -------------------------------------------------------------------
        #region Hilfsmethoden
        // -------------------------------------------------------------------

        protected ZalroRix.Shared.DAL.DalUserData.StandingOrder StandingOrder { get; set; }


        // -------------------------------------------------------------------
        #endregion Hilfsmethoden
        // -------------------------------------------------------------------

        // Zugriffsmethoden
        // -------------------------------------------------------------------
        #region Zugriffsmethoden
        // -------------------------------------------------------------------

        /// <summary>
        /// Gets affected dsn.
        /// </summary>
        /// <value>Affected dsn.</value>
        public Guid AffectedDSN {
            // Holds the Guid returned by StandingOrder.UpdateStandingOrder in the OK handler; it
            // stays Guid.Empty until a save succeeds.
            get {
                return affectedDSN;
            }
        }

        /// <summary>
        /// Gets payment list id.
        /// </summary>
        /// <value>The payment list id.</value>
        public Guid PaymentListId {
            get {
                return paymentListId;
            }
            // Any non-empty id switches the dialog into PaymentListMode, which makes the Load
            // handler skip loading a stored standing order.
            set
            {
                paymentListId = value;
            }
        }

        public bool ReadOnlyMode {
            get {
                return readOnly;
            }
            set {
                readOnly = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [debit is sepa].
        /// </summary>
        /// <value><c>true</c> if [debit is sepa]; otherwise, <c>false</c>.</value>
        public bool DebitIsSepa {
            get {
                return debitIsSepa;
            }
        }

        public bool ArchiveMode {
            get {
                return archiveMode;
            }
            // Must be set before the form loads, because the Load handler reads it once to choose
            // between LoadMaskArchiv and LoadMask.
            set {
                archiveMode = value;
            }
        }

        /// <summary>
        /// Sammelzahlungsmodus
        /// </summary>
        /// <value><c>true</c> if [payment list mode]; otherwise, <c>false</c>.</value>
        public bool PaymentListMode {
            // Derived only from the id, with no separate flag; for example, the (Guid, Guid)
            // constructor turns the mode on whenever it gets a non-empty payment list id.
            get {
                return (paymentListId != Guid.Empty);
            }
        }

        /// <summary>
        /// Gets the next per.
        /// </summary>
        /// <value>The next per.</value>
        protected DateTime? NextPer {
            get {
                DateTime lPer;

                // The label text is written only by LoadMask as ToShortDateString, so TryParse
                // under the same culture reads it back as a date at midnight; an empty or
                // never-set label gives null.
                if (DateTime.TryParse(lbTxtNextPer.Text, out lPer)) {
                    return lPer;
                }
                else {
                    return null;
                }
            }

        }

        /// <summary>
        /// Gets the last per.
        /// </summary>
        /// <value>The last per.</value>
        protected DateTime? LastPer {
            get {
                DateTime lPer;

                // Same round trip as NextPer, for the last-execution label.
                if (DateTime.TryParse(lbTxtLastPer.Text, out lPer)) {
                    return lPer;
                }
                else {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets the last time.
        /// </summary>
        /// <value>The last time.</value>
        protected DateTime? LastTime {
            get {
                // The picker value is used only while the checkbox is ticked; an unticked box
                // means the order has no end date and null is sent.
                if (checkBoxLastTime.Checked) {
                    return dateTimePickerLastTime.Value;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the period code.
        /// </summary>
        /// <value>The period code.</value>
        protected string PeriodCode {
            get {
                // Casts the list position directly to Period.PeriodEnum, so the order of
                // Period.GetAllDisplayTexts must match the enum order; with no selection the index
                // is -1.
                return Period.GetPeriodCode((Period.PeriodEnum)comboBoxPeriod.SelectedIndex);
            }
        }

        /// <summary>
        /// Updates the standing order param.
        /// </summary>
        /// <param name="param">The param.</param>
        protected void UpdateStandingOrderParam(StandingOrderCreateOrUpdateParam param)
        {
            // Copies the standing-order panel into the parameter; the OK handler calls this after
            // its object initializer, so these values override any overlapping fields set there.
            param.Description = tbDescription.Text;
            param.Active = checkBoxActive.Checked;
            param.FirstTime = dateTimePickerFirstTime.Value;
            param.LastTime = LastTime;
            param.LastPer = LastPer;
            param.NextPer = NextPer;
            param.Period = PeriodCode;
            // Both addresses come from fields that the OK handler assigns just before calling this
            // method; if called earlier they would still be null or stale.
            param.BankAddress = _bankAddress;
            param.BeneficiaryAddress = _beneficiaryAddress;
            // FibuData is filled only when UpdateFibu is explicitly true; a null or false value,
            // or JSON that is blank, leaves param.FibuData as it was.
            if (param.UpdateFibu.HasValue && param.UpdateFibu.Value)
            {
                var fibudatajson = WinFibuDataManager.ToJson(fibudata);
                if (!string.IsNullOrWhiteSpace(fibudatajson))
                {
                    // JSON longer than 2000 characters throws a plain Exception, which the OK
                    // handler does not catch, so nothing is saved.
                    if (fibudatajson.Length > 2000)
                        throw new Exception("FibuData exceeds 2000 characters");
                    param.FibuData = fibudatajson;
                }
            }
        }

        // -------------------------------------------------------------------
        #endregion
        // -------------------------------------------------------------------

        /// <summary>
        /// Initialisiert die Combobox
        /// </summary>
        public void LoadPeriods()
        {
            // Assigning a DataSource resets the selection, so this must run before LoadMask sets
            // the stored period; the Load handler keeps that order.
            comboBoxPeriod.DataSource = Period.GetAllDisplayTexts();
            // Position 3 is the default for a new order; LoadMask replaces it with the stored
            // period when an order is loaded.
            comboBoxPeriod.SelectedIndex = 3;
        }

        // -------------------------------------------------------------------
        #region private Methoden
        // -------------------------------------------------------------------

        /// <summary>
        /// Loads the mask.
        /// </summary>
        private void LoadMask()
        {
            // Builds the entity for modifiedStandingOrderId; if the query loads no row, the mask
            // keeps its defaults and no error is shown.
            StandingOrder lStandingOrder = StandingOrder.Get(modifiedStandingOrderId);
            if (lStandingOrder.Query.Load())
            {
                LoadMask(lStandingOrder);
            }
        }

        /// <summary>
        /// Laden eines Standingorders in die Ansicht
        /// </summary>
        /// <param name="standingOrder"></param>
        private void LoadMask(StandingOrder standingOrder)
        {
            if (standingOrder == null)
            {
                throw new ArgumentNullException("standingOrder");
            }

            // Belastungskonto holen und anzeigen:
            Guid lAccountid = standingOrder.AccountId.Value;
            // AccountId.Value throws InvalidOperationException when the stored order has no
            // account; the combo is refilled before both the number and the id are selected so the
            // selection can match an entry.
            string lAccountNumber = Account.GetAccountFromID(lAccountid, true);
            this.comboBoxBelastungskonto.FillCombo();
            this.comboBoxBelastungskonto.SelectedAccount = lAccountNumber;
            this.comboBoxBelastungskonto.SelectedAccountId = lAccountid;

            // Missing first, last, next or previous dates leave the controls at their current
            // values instead of clearing them.
            if (standingOrder.FirstTime.HasValue)
            {
                this.dateTimePickerFirstTime.Text = standingOrder.FirstTime.Value.ToShortDateString();
            }

            // Setting Checked fires checkBoxLastTime_CheckedChanged, which shows or hides the
            // end-date picker to match.
            if (standingOrder.LastTime.HasValue)
            {
                this.dateTimePickerLastTime.Text = standingOrder.LastTime.Value.ToShortDateString();
                this.checkBoxLastTime.Checked = true;
                this.checkBoxLastTime.Invalidate();
            }
            else
            {
                this.checkBoxLastTime.Checked = false;
                this.checkBoxLastTime.Invalidate();
            }

            if (standingOrder.LastPer.HasValue)
            {
                this.lbTxtLastPer.Text = standingOrder.LastPer.Value.ToShortDateString();
            }

            if (standingOrder.NextPer.HasValue)
            {
                this.lbTxtNextPer.Text = standingOrder.NextPer.Value.ToShortDateString();
            }

            // Period.GetIndex maps the stored period code back to a list position, the reverse of
            // what PeriodCode does on save.
            int lIndex = Period.GetIndex(standingOrder.Period);
            this.comboBoxPeriod.SelectedIndex = lIndex;

            // Active.Value throws if the stored Active flag is null.
            this.checkBoxActive.Checked = standingOrder.Active.Value;
            // Tests a single bit, for example Flag 5 with UseInBalance 1 gives 5 AND 1 = 1, so the
            // box is ticked; GetSafeInt converts Flag before the mask is applied.
            this.checkBoxUseInBalance.Checked = (ZalroRix.Shared.Core.Utilities.GetSafeInt(standingOrder.Flag) & (int)PaymentFlag.UseInBalance) == (int)PaymentFlag.UseInBalance;

            this.tbDescription.Text = standingOrder.Description;
            this.comboBoxBuchungstext.Text = standingOrder.Bookingtext;
            this.tbReferenzNr.Text = ESRFunc.DisplayFormatRN(standingOrder.ComReference);
            this.textBoxAmount.Betrag = Convert.ToDouble(standingOrder.Amount);

            // The beneficiary address from the order is used only when the control does not
            // already hold a valid address; the bank address control is not filled here.
            if (!plzAddressTo.Address.IsValid())
            {
                plzAddressTo.Address = standingOrder.GetBeneficiaryAddress();
            }

            string lBenAccount = standingOrder.BenAccount;
            this.tbQRIBAN.Text = lBenAccount;
            textBoxAdditionalInfo.Text = standingOrder.Message;
        }


        /// <summary>
        /// Archivdaten in die Maske laden
        /// </summary>
        private void LoadMaskArchiv()
        {
            // Looks up the archive row whose PaymentId equals modifiedStandingOrderId, so in
            // archive mode that id refers to a payment rather than a standing order.
            VWArchiv lWinPayment = new VWArchiv(KindOfDB.UserData);
            lWinPayment.Query.Where(lWinPayment.Query.PaymentId.Equal(modifiedStandingOrderId));
            if (lWinPayment.Query.Load())
            {
                this.comboBoxBelastungskonto.SelectedAccount = lWinPayment.Number;
                this.comboBoxBuchungstext.Text = lWinPayment.Bookingtext;

                // Without a valid bank address only the beneficiary is shown; with one, both
                // address controls are filled from the archive row.
                if (!lWinPayment.GetBankAddress().IsValid())
                {
                    plzAddressTo.Address = lWinPayment.GetBeneficiaryAddress();
                }
                else
                {
                    plzAddressBy.Address = lWinPayment.GetBankAddress();
                    plzAddressTo.Address = lWinPayment.GetBeneficiaryAddress();
                }

                string lBenAccount = lWinPayment.BenAccount;
                this.tbQRIBAN.Text = lBenAccount;
                this.textBoxAmount.Betrag = Convert.ToDouble(lWinPayment.Amount);
                this.tbReferenzNr.Text = ESRFunc.DisplayFormatRN(lWinPayment.ComReference);
            }
        }

        private bool ValidateStandingOrderPart()
        {
            return true;
        }

        // -------------------------------------------------------------------
        #endregion
        // -------------------------------------------------------------------

        #region Place your implementations here

        protected bool addNewDebitAccount;
        protected bool debitIsSepa;
        protected bool readOnly;
        protected bool archiveMode;
        protected int winFibuPeriodeId;
        protected bool performanceLog;
        protected AddressBase _beneficiaryAddress;
        protected AddressBase _bankAddress;

        protected Guid affectedDSN = Guid.Empty;
        protected Guid modifiedStandingOrderId = Guid.Empty;
        protected string debitAccount = string.Empty;
        private System.Guid paymentListId = System.Guid.Empty;

        protected bool roundCHFAmount = true;

        protected WinFibuData fibudata = new WinFibuData();

        /// <summary>
        /// Every public QR-code constructor funnels through this one, which hands all values to the
        /// base dialog before building the designer controls.
        /// </summary>
        private DlgStandingOrderQR(SwissQRCode qrCode, Guid paymentId, Guid paymentListId, Guid paymentListItemId, bool readOnly, string bookingText, QRDialogTypes typeOfCreatingQR = QRDialogTypes.StandingOrder) : base(qrCode, paymentId, paymentListId, paymentListItemId, readOnly, bookingText, typeOfCreatingQR)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Starts with no payment, payment list, list item or booking text, and editing allowed.
        /// </summary>
        public DlgStandingOrderQR(SwissQRCode qrCode, QRDialogTypes typeOfCreatingQR) : this(qrCode, System.Guid.Empty, System.Guid.Empty, System.Guid.Empty, false, null, typeOfCreatingQR)
        {
        }

        /// <summary>
        /// Sets a payment list id, so PaymentListMode is true and Load skips LoadMask.
        /// </summary>
        public DlgStandingOrderQR(SwissQRCode qrCode, Guid paymentListId, Guid paymentListItemId, string bookingText, QRDialogTypes typeOfCreatingQR) : this(qrCode, Guid.Empty, paymentListId, paymentListItemId, false, bookingText, typeOfCreatingQR)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DlgStandingOrderQR"/> class.
        /// </summary>
        public DlgStandingOrderQR() : this(String.Empty, String.Empty, Guid.Empty, false, String.Empty, 0.00, String.Empty, true, QRDialogTypes.StandingOrder)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DlgStandingOrderQR"/> class.
        /// </summary>
        public DlgStandingOrderQR(Payment payment, QRDialogTypes typeOfCreatingQR) : base(payment, typeOfCreatingQR)
        {
            // The base constructor fills the dialog from the given payment.
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DlgStandingOrderQR"/> class.
        /// </summary>
        /// <param name="debitAccount"></param>
        /// <param name="qrCode"></param>
        /// <param name="paymentId"></param>
        /// <param name="readOnly"></param>
        /// <param name="bookingText"></param>
        /// <param name="amount"></param>
        /// <param name="currency"></param>
        /// <param name="isEmpty"></param>
        /// <param name="typeOfCreatingQR"></param>
        public DlgStandingOrderQR(string debitAccount, string qrCode, Guid paymentId, bool readOnly, string bookingText, double amount,
            string currency, bool isEmpty, QRDialogTypes typeOfCreatingQR)
            : base(debitAccount, qrCode, paymentId, readOnly, bookingText, amount, currency, isEmpty, typeOfCreatingQR)
        {
            // The parameterless constructor also ends here, with empty strings, amount 0.00,
            // isEmpty true and the StandingOrder dialog type.
            InitializeComponent();
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DlgStandingOrderQR"/> class.
        /// </summary>
        /// <param name="staningOrderId"></param>
        /// <param name="paymentListId"></param>
        public DlgStandingOrderQR(Guid staningOrderId, Guid paymentListId)
        {
            // This constructor uses the base parameterless constructor; a non-empty id makes Load
            // fetch the order, unless the payment list id is also non-empty.
            this.modifiedStandingOrderId = staningOrderId;
            this.PaymentListId = paymentListId;

            InitializeComponent();
        }

        public DlgStandingOrderQR(StandingOrderCreateOrUpdateParam createParam)
        {
            // Creates an unsaved order with a fresh Id from the create parameter, and Load shows
            // it through LoadMask(StandingOrder).
            StandingOrder = new StandingOrder(KindOfDB.UserData, DbOpenMode.ReadWrite);
            StandingOrder.Id = Guid.NewGuid();
            StandingOrder.Initialize(createParam);

            // An empty id makes the OK handler send StandingOrderId as Guid.Empty and write the
            // last-used account setting.
            this.modifiedStandingOrderId = Guid.Empty;
            this.PaymentListId = Guid.Empty;

            InitializeComponent();
        }

        /// <summary>
        /// Handles the Load event of the DlgStandingOrderQR control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void DlgStandingOrderQR_Load(object sender, EventArgs e)
        {
            // In the designer no data is loaded and the balance checkbox stays visible.
            if (Shared.Core.Utilities.DesignMode())
                return;

            // Must precede the mask loaders, which set comboBoxPeriod.SelectedIndex on the filled
            // list.
            LoadPeriods();

            #region Laden der Standing order-Details

            // A stored id takes priority; StandingOrder is used only when the id is empty, as with
            // the create-parameter constructor.
            if (modifiedStandingOrderId != Guid.Empty)
            {
                if (ArchiveMode)
                {
                    LoadMaskArchiv();
                }
                else
                {
                    // With a payment list id nothing is loaded from the standing order table, and
                    // the hide step below still runs.
                    if (PaymentListMode == false)
                    {
                        LoadMask();
                    }
                }
            }
            else if (StandingOrder != null)
            {
                // Loads the in-memory order built from the create parameter.
                LoadMask(StandingOrder);
            }
            #endregion Laden der Standing order-Details
            // Saldo beim Speichern ..
            checkBoxSaldoverlaufBeruecksichtigen.Visible = false;
        }

        /// <summary>
        /// OK-Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOkStnOrder_Click(object sender, EventArgs e)
        {

            if (!ValidateStandingOrderPart())
                return;

            // ValidateQRBill from the base dialog gates the whole save; on false nothing is
            // written.
            if (ValidateQRBill())
            {
                ZalroRix.Shared.Core.Constants.PaymentType lPaymentType = GetQrPaymentType();

                // Falls Sammelzahlung, dann muss die Id angegeben werden!
                Guid lPaymentListId = Guid.Empty;
                // Returns false to stop the save; lPaymentListId itself is not used further here.
                if (!GetPaymentListIdForPayment(ref lPaymentListId))
                {
                    return;
                }

                // Fields already present in the QR code win; only empty ones are filled from the
                // text boxes, with spaces removed from IBAN and reference.
                if(string.IsNullOrEmpty(DlgMgr.QRCode.CreditorInformation.Iban))
                    DlgMgr.QRCode.CreditorInformation.Iban = this.tbQRIBAN.Text.Replace(" ", "");

                if (string.IsNullOrEmpty(DlgMgr.QRCode.PaymentReference.Reference))
                    DlgMgr.QRCode.PaymentReference.Reference = this.tbReferenzNr.Text.Replace(" ", "");

                if (string.IsNullOrEmpty(DlgMgr.QRCode.PaymentInformation.Amount))
                    DlgMgr.QRCode.PaymentInformation.Amount = this.textBoxAmount.Text;

                // Read after the fill above, so it also holds an IBAN taken from tbQRIBAN; it
                // becomes BenAccount in the beneficiary updates.
                var acctnr = DlgMgr.QRCode.CreditorInformation.Iban;
                var debitAccountNr = this.comboBoxBelastungskonto.SelectedAccount;
                _beneficiaryAddress = plzAddressTo.Address;
                _bankAddress = plzAddressBy.Address;

                // Without a valid beneficiary address the debtor address from the base dialog is
                // used instead.
                if (_beneficiaryAddress == null || !_beneficiaryAddress.IsValid())
                {
                    // debtor
                    _beneficiaryAddress = GetDebitorAddress();
                    // In that case the QR IBAN text replaces the selected debit account number as
                    // BankAccount for the second beneficiary update.
                    debitAccountNr = this.tbQRIBAN.Text;
                }

                // The account is looked up by the selected number, not by SelectedAccountId. If no
                // account matches, a message is shown and nothing is saved.
                var lAccount = Account.GetAccountsByNr(comboBoxBelastungskonto.SelectedAccount, true, false).FirstOrDefault();
                if (lAccount == null)
                {
                    System.Windows.Forms.MessageBox.Show(Strings.String5, null, MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    return;
                }
                Guid lAccountId = lAccount.AccountId.Value;
                string lCurrency = cmbCurrency.Text;
                StandingOrderCreateOrUpdateParam lStandingOrderParam = new StandingOrderCreateOrUpdateParam
                {
                    StandingOrderId = this.modifiedStandingOrderId,
                    PaymentType = lPaymentType,
                    AccountId = lAccountId,
                    Bookingtext = this.comboBoxBuchungstext.Text,
                    Amount = this.textBoxAmount.Text.ToDecimal(new decimal(0, 0, 0, false, 1)),
                    BenAccount = tbQRIBAN.Text,
                    Currency = lCurrency,
                    Flags = checkBoxUseInBalance.Checked ? (int)PaymentFlag.UseInBalance : 0, //Flag zurücksetzen
                    Abroad = false,
                    ComReference = tbReferenzNr.TransferFormat(string.Empty),
                    Message = textBoxAdditionalInfo.Text,
                    QrCode = DlgMgr.QRCode.StringValue,
                };
                // Runs after the initializer so the panel values and the addresses captured above
                // are added to the parameter.
                UpdateStandingOrderParam(lStandingOrderParam);
                // A Guid.Empty result means the save failed; UserContext.Instance.LastErrorMessage
                // is shown to explain why.
                affectedDSN = StandingOrder.UpdateStandingOrder(lStandingOrderParam);


                if (affectedDSN == Guid.Empty)
                {
                    System.Windows.Forms.MessageBox.Show(Strings.String5 + "\n" + UserContext.Instance.LastErrorMessage, null, MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    return;
                }

                // Only new orders remember the account; editing an existing order leaves the
                // stored profile value unchanged.
                if (this.modifiedStandingOrderId == Guid.Empty)
                {
                    Settings
                        .WriteProfileString("IxsaTro", "LastAccountUsed", lAccountId.ToString());
                }

                #region Pflege der Benificiary-Tabelle

                // With a valid bank address the beneficiary table gets two updates, one for the
                // bank address and one for the beneficiary with BankAccount and reference;
                // otherwise there is a single beneficiary update. Currency is always CHF here,
                // whatever cmbCurrency holds.
                if (_bankAddress != null && _bankAddress.IsValid())
                {
                    // First, update account, based on bank address
                    Beneficiary.FreshUpAccount(new BeneficiaryCreateOrUpdateParam
                    {
                        PaymentType = lPaymentType,
                        BenAccount = acctnr,
                        Currency = "CHF",
                        Date = dateTimePickerFirstTime.Value.Date,
                        Bookingtext = this.comboBoxBuchungstext.Text,
                        BeneficiaryAddress = _bankAddress,
                    });

                    // Next update account, based on beneficiary address
                    Beneficiary.FreshUpAccount(new BeneficiaryCreateOrUpdateParam
                    {
                        PaymentType = lPaymentType,
                        BenAccount = acctnr,
                        Currency = "CHF",
                        BankAccount = debitAccountNr,
                        Date = dateTimePickerFirstTime.Value.Date,
                        Bookingtext = this.comboBoxBuchungstext.Text,
                        ComReference = tbReferenzNr.Text.Trim(),
                        BeneficiaryAddress = _beneficiaryAddress
                    });
                }
                else
                {
                    // We have a standard payment/standing order
                    Beneficiary.FreshUpAccount(new BeneficiaryCreateOrUpdateParam
                    {
                        PaymentType = lPaymentType,
                        BenAccount = acctnr,
                        Currency = "CHF",
                        Date = dateTimePickerFirstTime.Value.Date,
                        Bookingtext = this.comboBoxBuchungstext.Text,
                        BeneficiaryAddress = _beneficiaryAddress,
                    });
                }

                // Runs after the beneficiary updates and before SaveQRStandingOrder, on every
                // successful save.
                Account.UpdateAccount(KindOfDB.UserData, lAccountId, String.Empty);
                #endregion Pflege der Benificiary-Tabelle

                // QR-Zahlschein drucken
                SaveQRStandingOrder();
            }
        }

        // -------------------------------

        /// <summary>
        /// Liefert den PaymentTyp für Swiss QR-Code zurück
        /// </summary>
        private Constants.PaymentType GetQrPaymentType()
        {
            // QRR is the default type; any reference type other than SCOR or NON, including an
            // empty one, keeps it.
            Constants.PaymentType lPaymentType = Constants.PaymentType.SwissQRStandingOrderQrr;

            // Matching is exact and case-sensitive on the ReferenceType string.
            switch(DlgMgr.QRCode.PaymentReference.ReferenceType)
            {
                case "SCOR":
                    lPaymentType = Constants.PaymentType.SwissQRStandingOrderScor;
                    break;
                case "NON":
                    lPaymentType = Constants.PaymentType.SwissQRStandingOrderNon;
                    break;
            }

            return lPaymentType;
        }

        private void checkBoxLastTime_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the end-date picker visible only while an end date applies; LastTime also
            // returns null when the box is unticked.
            dateTimePickerLastTime.Visible = checkBoxLastTime.Checked;
        }
        // -------------------------------

        #endregion Place your implementations here

    }
}
