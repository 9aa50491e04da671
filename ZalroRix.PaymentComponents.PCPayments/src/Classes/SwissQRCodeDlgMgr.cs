/*
 * Backs a dialog that reviews and saves a payment described by a Swiss QR code, either as a
 * standalone payment, as an item of a payment list, or both. The constructor can load an existing
 * payment, taking its due date, household flag, booking and amount, and FillDebitorAccounts builds
 * the debit-account maps that DebitorAccount, BelastungskontoId and validation depend on.
 * CreateOrUpdatwelleTro validates, locks the pending list, runs an optional WinFibu booking
 * (StartFibuBooking, then CommitFibuBooking), and only then writes the payment and list item.
 * After a save it refreshes last-used settings, the beneficiary, the booking text and the account,
 * and fires change events.
 */
using ZalroRix.Shared.Core;
using static ZalroRix.Shared.Core.Constants;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls.ComboBoxes;
using ZalroRix.Shared.PayMaker32Interface;
using ZalroRix.Shared.SwissQRCode;
using SELLAZA.CoreLib;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DalUserData = ZalroRix.Shared.DAL.DalUserData;
using LockAreas = ZalroRix.Shared.Core.LockAreas;
using Locking = ZalroRix.Shared.Core.Locking;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
    public class SwissQRCodeDlgMgr
    {
        /// <summary>
        /// Standalone-payment mode: no payment list or list item ids are set.
        /// </summary>
        public SwissQRCodeDlgMgr(Shared.SwissQRCode.SwissQRCode qrCode, Guid paymentId, string bookingText)
            :this(qrCode, paymentId, Guid.Empty, Guid.Empty, bookingText)
        {

        }

        /// <summary>
        /// Payment-list mode: no payment id is set, so no existing Payment is loaded.
        /// </summary>
        public SwissQRCodeDlgMgr(Shared.SwissQRCode.SwissQRCode qrCode, Guid paymentListId, Guid paymentListItemId, string bookingText)
            : this(qrCode, Guid.Empty, paymentListId, paymentListItemId, bookingText)
        {

        }

        private SwissQRCodeDlgMgr(Shared.SwissQRCode.SwissQRCode qrCode, Guid paymentId, Guid paymentListId, Guid paymentListItemId, string bookingText)
        {
            QRCode = qrCode;
            PaymentId = paymentId;
            PaymentListId = paymentListId;
            PaymentListItemId = paymentListItemId;
            FibuData = new WinFibuData();
            // In design mode DueDate falls back to the current time instead of the configured
            // default.
            if (!Utilities.DesignMode())
                DueDate = DefaultItemFunctions.GetDefaultDueDate();
            else
                DueDate = DateTime.Now;
            BrokenRules = new List<string>();
            WinFibuPeriodeId = 0;
            BookingText = bookingText ?? string.Empty;
            AccountDescription = string.Empty;
            SavwelleTroInPaymentList = false;
            UseInHousehold = true;
            // The profile default for booking is read only when the user can use WinFibu at all;
            // otherwise booking starts off.
            BookPaymentInFinancialAccounting = UserCanUseFIBU ? DalUserData.Settings.GetProfileBool("IxsaTro", "WinFibuNachfuehren", true) : false;
            DebitorAccount = string.Empty;
            AccountIdByNummber = new Dictionary<string, Guid>();
            AccountDescriptionByAccountId = new Dictionary<Guid, string>();

            if (paymentListId != Guid.Empty)
                paymentListMode = true;

            if (PaymentId != Guid.Empty)
            {
                Payment = DalUserData.Payment.Get(PaymentId);
                if (Payment != null)
                {
                    int cmBookingId = Payment.CMBookingId ?? 0;
                    // For an existing payment, the profile default is replaced: booking stays on
                    // only if the payment already has a positive CMBookingId.
                    BookPaymentInFinancialAccounting = cmBookingId > 0 ? true : false;

                    DueDate = Payment.DueDate.Value;
                    UseInHousehold = Payment.Flag == (int)PaymentFlag.FlagSwissQrHousehold;
                    // Loads the payment's stored booking into FibuData, or resets the booking id
                    // and period to 0 if it can't be read.
                    FibuReadBooking(Payment.CMFibuName, Payment.CMPeriodeId ?? 0, Payment.CMBookingId ?? 0);

                    decimal? one_decimal = Payment.Amount;
                    // The stored amount wins over the QR amount when both exist, they differ and
                    // the stored one is positive. For example, a QR amount of "100.00" and a
                    // stored 120 rewrite the QR amount from 120.
                    if (one_decimal != null && (one_decimal!= null && !string.IsNullOrEmpty(QRCode.PaymentInformation.Amount)))
                    {
                        decimal two_decimal = QRCode.PaymentInformation.Amount.ToDecimal();
                        if (two_decimal != one_decimal.Value && one_decimal.Value > 0.0m)
                        {
                             QRCode.PaymentInformation.Amount = Utilities.ConvertAmountToString(Convert.ToDouble(one_decimal.Value));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loaded once in the constructor; null when no payment id was given or none was found.
        /// </summary>
        private Payment Payment { get; }

        public Guid PaymentListId { get; set; }

        public DateTime DueDate { get; set; }

        public Shared.SwissQRCode.SwissQRCode QRCode { get; set; }

        /// <summary>
        /// Placeholders in the WinFibu booking-text template that are replaced with
        /// Strings.String173, the booking text and the payment reference.
        /// </summary>
        private const string PLACE_HOLDER_STR = "%ZA";
        private const string PLACE_HOLDER_BOOKING_TEXT = "%BT";
        private const string PLACE_HOLDER_REFERENCE = "%KO";

        /// <summary>
        /// Set only in the constructor from the list id; IsPaymentListMode instead reads
        /// PaymentListId on each access.
        /// </summary>
        private bool paymentListMode = false;
        /// <summary>
        /// Defaults to false, so the payment record is written only when the caller sets this
        /// before saving.
        /// </summary>
        public bool SaveToPayments;

        /// <summary>
        /// Public backing field, so FibuReadBooking can pass it by ref; a property can't be passed
        /// by ref.
        /// </summary>
        public WinFibuData _fibuData;

        public WinFibuData FibuData
        {
            get { return _fibuData; }
            set
            {
                if (value != _fibuData)
                {
                    _fibuData = value;
                }
            }
        }

        public List<string> BrokenRules { get; set; }

        public int WinFibuPeriodeId { get; set; }

        public string BookingText { get; set; }

        public string AccountDescription { get; set; }

        public bool SavwelleTroInPaymentList { get; set; }

        public bool UseInHousehold { get; set; }

        public bool BookPaymentInFinancialAccounting { get; set; }

        public string DebitorAccount { get; set; }

        /// <summary>
        /// Reads and writes the amount stored in the QR code itself. Blank or whitespace input is
        /// ignored, so the existing amount stays.
        /// </summary>
        public string AmountAsString
        {
            get { return QRCode.PaymentInformation.Amount; }
            set
            {
                if (!String.IsNullOrWhiteSpace(value))
                {
                    QRCode.PaymentInformation.Amount = value;
                }
            }
        }

        // Belastungskonto
        public void SetAccountDescription()
        {
            // Resolves through both maps: the display number gives the account id, and the id
            // gives the description. Before FillDebitorAccounts runs, the maps are empty and the
            // description is empty.
            if (!string.IsNullOrWhiteSpace(DebitorAccount) && AccountIdByNummber.ContainsKey(DebitorAccount))
                AccountDescription = AccountDescriptionByAccountId[AccountIdByNummber[DebitorAccount]];
            else
                AccountDescription = string.Empty;
        }

        public void FillDebitorAccounts(ComboBox comboBox = null)
        {
            DataTable data;
            // Loads all debit account types into a table; an empty row is then appended to it.
            Account.GetAccountsSortedForDropdown(out data, null, null, DebitAccountType.All, false);
            DataRow emptyRow = data.NewRow();
            data.Rows.Add(emptyRow);

            foreach (DataRow row in data.Rows)
            {
                var intValue = 0;
                int.TryParse(row[Account.AccountTypeFieldName()].ToString(), out intValue);

                // Post accounts whose number is not an IBAN get their number rewritten in ESR
                // post-account display form before sorting.
                if (intValue == (int)DebitAccountType.Post)
                {
                    var accountNr = row[Account.AccountNumberFieldName()].ToString();
                    if (IBANFunc.IsIBAN(accountNr) == IBANType.NoIBAN)
                    {
                        accountNr = ESRFunc.DisplayFormatPK(accountNr);
                        row[Account.AccountNumberFieldName()] = accountNr;
                    }
                }
            }

            var view = new DataView(data)
            {
                Sort = Account.AccountNumberFieldName()
            };

            DataTable dt = CBDebitAccounts.CreateTable(view);
            // The display string computed here is the key of AccountIdByNummber, so DebitorAccount
            // must hold this form for lookups to match.
            dt.Columns.Add("DisplayFormat");

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                object objAccountNumber = dt.Rows[i][Account.AccountNumberFieldName()];
                if (objAccountNumber != DBNull.Value && objAccountNumber != null)
                {
                    var accountNumber = (string)objAccountNumber;
                    var iban = IBANFunc.DisplayFormat(accountNumber);
                    dt.Rows[i]["DisplayFormat"] = iban;

                    // Rows whose display format comes out empty are left out of both maps.
                    if (!string.IsNullOrEmpty(iban))
                    {
                        var objAccountId = dt.Rows[i][Account.AccountIdFieldName()];
                        var accountDescription = dt.Rows[i][Account.AccountDescriptionFieldName()] as string;

                        // Only rows with an id are mapped (the data layer gives it as a Guid). A
                        // duplicate display number keeps the last id seen.
                        if (objAccountId != null && objAccountId != DBNull.Value)
                        {
                            var accountId = new Guid(objAccountId.ToString());
                            AccountIdByNummber[iban] = accountId;
                            if (string.IsNullOrWhiteSpace(accountDescription))
                                accountDescription = string.Empty;
                            AccountDescriptionByAccountId[accountId] = accountDescription;
                        }
                    }
                }
            }

            if (comboBox != null)
            {
                comboBox.DataSource = dt;
                comboBox.DisplayMember = "DisplayFormat";
                comboBox.ValueMember = Account.AccountNumberFieldName();
            }

            // Runs last because it searches the maps that were just filled.
            SetDebitorAccount();
        }

        /// <summary>
        /// QRCode.Validate appends its messages to the cleared BrokenRules. Outside invoice mode a
        /// resolved debit account is also needed, but its absence adds no message.
        /// </summary>
        public bool Validate(bool qrInvoice = false)
        {
            BrokenRules.Clear();
            this.QRCode.Validate(BrokenRules);
            if (!qrInvoice)
                return BrokenRules.Count == 0 && BelastungskontoId != Guid.Empty;
            else
                return BrokenRules.Count == 0;
        }

        public bool CreateOrUpdateQrInvoice(Form parent, QRDialogTypes manuallyCreated)
        {
            // Invoice mode skips the debit-account requirement.
            if (!Validate(qrInvoice: true))
                return false;

            try
            {
                return true;
            }
            catch(Exception)
            {
                MessageBox.Show($"{Strings.String5}\n{UserContext.Instance.LastErrorMessage}", null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

        }

        /// <summary>
        /// Order matters: validate, lock, book in WinFibu, save the payment, save the list item,
        /// link the two, then update dependent data. The lock is released in the finally block on
        /// every exit, including the early false returns.
        /// </summary>
        public bool CreateOrUpdatwelleTro(Form parent, QRDialogTypes manuallyCreated)
        {
            if (!Validate())
                return false;

            var manuallyCreatedInt = (int)manuallyCreated;
            PaymentType paymentType = PaymentType;

            // Optimistic Locking der Zahlungsliste holen, bevor die Fibu aufgerufen wird, da die Zahlung evtl. von einer
            // anderen Station in der Zwischenzeit verändert wurde. Erst nach Prüfung des Optimistic Locks wird in der Fibu eine Buchung erzeugt.
            Locking.Lock paymentsListLock = null;

            try
            {
                // 3PC products skip the pending-list lock, so the lock stays null.
                if (!UserContext.Instance.Is3PCProduct)
                {
                    var pendentListLockArea = new LockAreas.PendentListLockArea();
                    paymentsListLock = UserContext.Instance.LockManager.LockWithRetry(parent, new TimeSpan(0, 0, 1), pendentListLockArea);
                }

                string fibuName = string.Empty;
                int dsnPeriode = 0;
                int bookingId = 0;

                // A cancelled or failed booking ends the save before anything is written.
                if (!ProcessFibuBooking(parent, out fibuName, out dsnPeriode, out bookingId))
                    return false;

                // CreditorAddress builds a new object on each read, so it is taken once and the
                // same instance is used for both saves and the beneficiary update.
                var beneficiaryAddress = CreditorAddress;

                var somethingWasSaved = false;

                // A false result only leaves the flag unset; the list-item save below still runs.
                if (CreateOrUpdatwelleTro(fibuName, dsnPeriode, bookingId, beneficiaryAddress, paymentType, manuallyCreatedInt))
                    somethingWasSaved = true;

                // The returned value is PaymentListId, so this branch runs whenever a payment list
                // is set.
                var paymentListItemId = this.CreateOrUpdatwelleTroList(beneficiaryAddress, paymentType, manuallyCreatedInt);

                if (paymentListItemId != Guid.Empty)
                {
                    somethingWasSaved = true;

                    if (PaymentListId != Guid.Empty)
                        DalUserData.Payment.UpdatwelleTroListId(PaymentId, PaymentListId);
                }

                if (somethingWasSaved)
                {
                    try
                    {
                        UpdateLastUsedValues();
                        UpdateBeneficiary(paymentType, beneficiaryAddress);
                        UpdateBookingText();
                        DalUserData.Account.UpdateAccount(KindOfDB.CmBase, BelastungskontoId, FibuDebitor());
                    }
                    finally
                    {
                        // Fires even if one of the updates above throws; the exception still
                        // propagates after the event.
                        EventCenter.FirePendingPaymentsChanged(PaymentId);
                    }
                }

                return true;
            }
            finally
            {
                if (paymentsListLock != null)
                {
                    paymentsListLock.Dispose();
                    paymentsListLock = null;
                }

            }
        }

        /// <summary>
        /// Returns the id that the list-item save last stored, or Guid.Empty if no list save has
        /// run.
        /// </summary>
        public Guid GetPaymentLIstItemId()
        {
            return PaymentListItemId;
        }

        public void FibuPressed(Form parent)
        {
            // Non-CHF payments only get a warning; the dialog still opens, with its CHF flag
            // passed as false.
            if (!this.IsCHFPayment)
            {
                MessageBox.Show(Strings.String171, null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            WinFibuData wfd = this.FibuData;
            // The due date is passed in day.month.four-digit-year form.
            WinFibu.WFSetDefaultBookingDate(ref wfd, DueDate.ToString("dd.MM.yyyy"));
            WinFibu.WFSetDefaultBookingText(ref wfd, this.GetWinFibuDefaultText());

            WinFibu.WFBookingDlg(ref wfd, parent, !this.IsCHFPayment, this.WinFibuPeriodeId);
            wfd = this.FibuData;
        }

        private string GetWinFibuDefaultText()
        {
            // The template comes from the profile, with a built-in default. Known placeholders are
            // replaced here, and the rest go through the creditor address. For example, "%BT /
            // %KO" with booking text "Rent" and reference "R1" becomes "Rent / R1" before the
            // address step.
            string winFibuDefaultText = DalUserData.Settings.GetProfileString("IxsaTro", "WinFibuBuchungstext", "%BT - %BE1, %BE4");
            winFibuDefaultText = winFibuDefaultText.Replace(PLACE_HOLDER_STR, Strings.String173);
            winFibuDefaultText = winFibuDefaultText.Replace(PLACE_HOLDER_BOOKING_TEXT, this.BookingText);
            winFibuDefaultText = winFibuDefaultText.Replace(PLACE_HOLDER_REFERENCE, this.QRCode.PaymentReference.Reference);
            return CreditorAddress.ReplaceFibuDefaultText(winFibuDefaultText);
        }

        public bool UserCanUseFIBU
        {
            // All three must hold: the WinFibu feature is enabled, WFVerifyFIBU passes, and the
            // booking mode is per payment.
            get { return UserContext.Instance.IsEnabled(Feature.WinFibu) && WinFibu.WFVerifyFIBU() && DalUserData.Settings.GetFibuBookingMode() == Defaults.FibuBookingMode.PerPayment; }
        }

        private bool RequiresFibuBooking
        {
            // Gates every booking step. When false, booking is skipped and empty account strings
            // are returned.
            get { return this.BookPaymentInFinancialAccounting && this.UserCanUseFIBU; }
        }

        /// <summary>
        /// Stores the ids in FibuData first, then reads the booking only when WinFibu verifies and
        /// the name, period and booking id are all set. On failure the booking id and period go
        /// back to 0, but szFIBU keeps the given name.
        /// </summary>
        protected bool FibuReadBooking(string fibuName, int dsnPeriode, int bookingId)
        {
            if (!UserContext.Instance.IsEnabled(Feature.WinFibu))
                return false;

            if (FibuData == null)
                return false;

            FibuData.lBookID = bookingId;
            WinFibuPeriodeId = dsnPeriode;
            FibuData.szFIBU = fibuName;

            bool result = false;

            if (WinFibu.WFVerifyFIBU() && fibuName.GetSafeString().Length > 0 && dsnPeriode > 0 && bookingId > 0)
                result = WinFibu.WFReadBooking(ref _fibuData, WinFibuPeriodeId, null);

            if (!result)
            {
                FibuData.lBookID = 0;
                WinFibuPeriodeId = 0;
            }

            return result;
        }

        public bool StartFibuBooking(Form parent, bool showAlways = false)
        {
            // Returning true with no booking needed lets ProcessFibuBooking go on to
            // CommitFibuBooking, which also returns early.
            if (!RequiresFibuBooking)
                return true;

            if (!this.IsCHFPayment)
            {
                System.Windows.Forms.MessageBox.Show(Strings.String171, null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            WinFibuData wfd = this.FibuData;
            WinFibu.WFSetDefaultBookingDate(ref wfd, DueDate.ToString("dd.MM.yyyy"));
            WinFibu.WFSetDefaultBookingText(ref wfd, this.GetWinFibuDefaultText());

            // For CHF the total always becomes the QR amount. The first split amount is set only
            // when dBetrag[1] is 0, so existing split lines are kept.
            if (this.IsCHFPayment)
            {
                wfd.dTotalBetrag = Convert.ToDouble(this.Amount);

                if (wfd.dBetrag[1] == 0)
                {
                    wfd.dBetrag[0] = Convert.ToDouble(this.Amount);
                }
            }

            // Recalculates the MWSt amounts after the amounts change.
            WinFibu.WFRecalcMWStAmount(ref wfd);


            // Decides whether to show the dialog. The profile setting defaults to showing it. If
            // it is off, a non-zero WFCheckBooking result or showAlways still forces the dialog,
            // and non-CHF payments always get it.
            var result = DalUserData.Settings.GetProfileBool("IxsaTro", "WinFibuAnzeigen", true);
            if (!result && WinFibu.WFCheckBooking(ref wfd) != 0)
            {
                result = true;
            }

            if (showAlways)
                result = true;

            if (result || !this.IsCHFPayment)
            {
                if (!WinFibu.WFBookingDlg(ref wfd, parent, !this.IsCHFPayment, this.WinFibuPeriodeId))
                {
                    // On cancel the edited data is kept in FibuData, and false stops the save.
                    FibuData = wfd;
                    return false;
                }
            }
            else
            {
                FibuData = wfd;
            }

            return true;
        }

        /// <summary>
        /// Writes the booking through WFDoBooking, which can change the period. The outputs and
        /// FibuData are updated only on success. When no booking is required it returns true with
        /// 0, 0 and an empty name, so the payment is saved without a booking reference.
        /// </summary>
        private bool CommitFibuBooking(out string fibuName, out int dsnPeriode, out int bookingId)
        {
            bookingId = 0;
            dsnPeriode = 0;
            fibuName = string.Empty;

            if (!RequiresFibuBooking)
                return true;

            WinFibuData wfd = this.FibuData;
            int dsnPeriodeInt = this.WinFibuPeriodeId;

            if (WinFibu.WFDoBooking(ref wfd, ref dsnPeriodeInt))
            {
                bookingId = wfd.lBookID;
                dsnPeriode = dsnPeriodeInt;
                fibuName = wfd.szFIBU;

                FibuData = wfd;
                WinFibuPeriodeId = dsnPeriodeInt;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Prepares, then commits the booking. The out values stay 0 and empty if preparation
        /// fails.
        /// </summary>
        private bool ProcessFibuBooking(Form parent, out string fibuName, out int dsnPeriode, out int bookingId)
        {
            bookingId = 0;
            dsnPeriode = 0;
            fibuName = string.Empty;

            if (!StartFibuBooking(parent))
                return false;

            return CommitFibuBooking(out fibuName, out dsnPeriode, out bookingId);
        }

        /// <summary>
        /// Mirrors FibuDebitor: the opposite of lGegenkonto and lSplitkonto[0] is chosen by
        /// bGegenkontoIstHaben. For example, with bGegenkontoIstHaben true, lGegenkonto 1020 and
        /// lSplitkonto[0] 6000, this gives "6000" and FibuDebitor gives "1020". Non-positive values
        /// give an empty string.
        /// </summary>
        protected string FibuBeneficiary()
        {
            if (!RequiresFibuBooking)
                return string.Empty;

            if (FibuData.bGegenkontoIstHaben)
            {
                if (FibuData.lSplitkonto[0] <= 0)
                    return string.Empty;
                else
                    return FibuData.lSplitkonto[0].ToString();
            }
            else
            {
                if (FibuData.lGegenkonto <= 0)
                    return string.Empty;
                else
                    return FibuData.lGegenkonto.ToString();
            }
        }

        /// <summary>
        /// Its result is written to the debit account record after a save.
        /// </summary>
        protected string FibuDebitor()
        {
            if (!RequiresFibuBooking)
                return string.Empty;

            if (FibuData.bGegenkontoIstHaben)
            {
                if (FibuData.lGegenkonto <= 0)
                    return string.Empty;
                else
                    return FibuData.lGegenkonto.ToString();
            }
            else
            {
                if (FibuData.lSplitkonto[0] <= 0)
                    return string.Empty;
                else
                    return FibuData.lSplitkonto[0].ToString();
            }
        }

        private Guid PaymentListItemId { get; set; }

        internal Guid PaymentId { get; private set; }

        /// <summary>
        /// QRR with a 27-character reference and a QR-IBAN gives QrInvoice. SCOR with a non-blank
        /// reference of at most 25 characters and a Swiss IBAN gives QRESR. Everything else is
        /// treated as Iso20022.
        /// </summary>
        private PaymentType PaymentType
        {
            get
            {
                // The reference type is compared exactly. For example, a QRR reference of 27
                // characters on a non-QR IBAN fails the first test and can't match the SCOR test,
                // so it is treated as Iso20022.
                if (this.QRCode.PaymentReference.ReferenceType == "QRR" && this.QRCode.PaymentReference.Reference.Length == 27 && this.CreditorIBAN.IsSwissQRIBAN())
                    return PaymentType.QrInvoice;
                else if (this.QRCode.PaymentReference.ReferenceType == "SCOR" && !string.IsNullOrWhiteSpace(this.QRCode.PaymentReference.Reference) && this.QRCode.PaymentReference.Reference.Length <= 25 && this.CreditorIBAN.IsSwissIBAN())
                    return PaymentType.QRESR;
                else
                    return PaymentType.Iso20022;
            }
        }

        private bool IsPaymentListMode
        {
            get { return PaymentListId != Guid.Empty; }
        }

        /// <summary>
        /// Only runs when a payment list is set; the item id is passed in and replaced by the
        /// returned id. Unlike FibuBeneficiary and FibuDebitor, the WinFibu accounts are passed as
        /// raw numbers, so a 0 becomes "0".
        /// </summary>
        private Guid CreateOrUpdatwelleTroList(AddressBase beneficiaryAddress, PaymentType paymentType, int manuallyCreated)
        {
            if (PaymentListId != Guid.Empty)
            {
                PaymentListItemId = DalUserData.PaymentListItem.UpdatwelleTro(
                    PaymentListItemId,
                    PaymentListId,
                    paymentType,
                    BelastungskontoId,
                    null,
                    BookingText,
                    null,
                    beneficiaryAddress,
                    CreditorIBAN,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    CurrencyCode,
                    AmountAsString,
                    Reference,
                    Zahlungszweck,
                    UseInHousehold ? PaymentFlag.FlagSwissQrHousehold : PaymentFlag.FlagNone,
                    false,
                    string.Empty,
                    string.Empty,
                    this.RequiresFibuBooking ? FibuData.lGegenkonto.ToString() : string.Empty,
                    this.RequiresFibuBooking ? FibuData.lSplitkonto[0].ToString() : string.Empty,
                    this.QRCode.StringValue,
                    manuallyCreated);

                // Notifies listeners of the list after every item write.
                EventCenter.FirwelleTroListChanged(PaymentListId);
            }

            return PaymentListId;
        }


        /// <summary>
        /// Returns true without writing when SaveToPayments is false, so the caller counts that as
        /// saved. An empty saved id shows the last error and returns false.
        /// </summary>
        private bool CreateOrUpdatwelleTro(string fibuName, int dsnPeriode, int bookingId, AddressBase beneficiaryAddress, PaymentType paymentType, int manuallyCreated)
        {
            if (SaveToPayments)
            {
                Guid savedId = DalUserData.Payment.UpdatwelleTro(
                    paymentId: PaymentId,
                    paymentType: paymentType,
                    lDSNLastkonto: BelastungskontoId,
                    categoryId: null,
                    dtTermin: DueDate.Date,
                    dtArchiv: null,
                    strBuchungstext: BookingText,
                    strBetrag: AmountAsString,
                    beneficiaryAddress: beneficiaryAddress,
                    strBankkonto: this.CreditorIBAN,
                    strBC: this.CreditorBankClearningNr,
                    strMessage: this.Zahlungszweck,
                    strWaehrung: this.CurrencyCode,
                    bankAddress: null,
                    strBIC: string.Empty,
                    strFedwire: string.Empty,
                    flags: this.UseInHousehold ? PaymentFlag.FlagSwissQrHousehold : PaymentFlag.FlagNone,
                    strInstructions: string.Empty,
                    strCountry: string.Empty,
                    bAbroad: false,
                    comReference: this.Reference,
                    fibuName: fibuName,
                    fibuPeriodeId: dsnPeriode,
                    fibuBookingId: bookingId,
                    qrCode: this.QRCode.StringValue,
                    qrManuallyCreated: manuallyCreated);

                if (savedId == Guid.Empty)
                {
                    MessageBox.Show($"{Strings.String5}\n{UserContext.Instance.LastErrorMessage}", null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                else
                {
                    // The new or updated id replaces PaymentId, so later linking and events refer
                    // to the saved record.
                    PaymentId = savedId;
                    EventCenter.FirePendingPaymentsChanged(PaymentId);
                }
            }

            return true;
        }

        private string Zahlungszweck
        {
            get { return this.QRCode.AdditionalInfo.UnstructuredMsg; }
        }

        private string CreditorBankClearningNr
        {
            // The clearing number is extracted from the creditor IBAN.
            get { return IBANFunc.ExtractClearing(this.CreditorIBAN); }
        }

        private void UpdateLastUsedValues()
        {
            DalUserData.Settings.WriteProfileString("IxsaTro", "LastAccountUsed", this.BelastungskontoId.ToString());
            // DueDate is written with the default ToString format of the current culture.
            DalUserData.Settings.WriteProfileString("IxsaTro", "LastDueDateUsed", this.DueDate.ToString());
        }

        private void UpdateBookingText()
        {
            // The event carries the result of FreshUpBookingText, not BookingText itself.
            EventCenter.FireBookingTextAdded(DalUserData.BookingText.FreshUpBookingText(this.BookingText));
        }

        /// <summary>
        /// The beneficiary's WinFibu account comes from FibuBeneficiary, so it is empty when no
        /// booking is required.
        /// </summary>
        private void UpdateBeneficiary(PaymentType paymentType, AddressBase beneficiaryAddress)
        {
            DalUserData.Beneficiary.FreshUpAccount(new BeneficiaryCreateOrUpdateParam
            {
                PaymentType = paymentType,
                BenAccount = this.CreditorIBAN,
                Currency = this.CurrencyCode,
                Date = this.DueDate,
                Bookingtext = this.BookingText,
                BeneficiaryAddress = beneficiaryAddress,
                BankAddress = null,
                FibuAccount = FibuBeneficiary()
            });

            EventCenter.FireBeneficiaryAdded(0);
        }

        private StructuredAddress CreditorAddress
        {
            get
            {
                var address = new StructuredAddress();

                // A non-empty definitive creditor takes precedence over the creditor.
                if (this.QRCode.DefinitiveCreditor.IsEmpty)
                {
                    var creditor = this.QRCode.Creditor;

                    // Structured addresses are copied field by field, and blank fields are left
                    // unset.
                    if (creditor.AddressTypeAsEnum == Shared.SwissQRCode.SwissQRCodeAddressType.Structured)
                    {
                        if (!string.IsNullOrWhiteSpace(creditor.Name))
                            address.Name = creditor.Name;

                        if (!string.IsNullOrWhiteSpace(creditor.StreetOrAddressLine1))
                            address.StreetName = creditor.StreetOrAddressLine1;

                        if (!string.IsNullOrWhiteSpace(creditor.HouseNumberOrAddressLine2))
                            address.BuildingNumber = creditor.HouseNumberOrAddressLine2;

                        if (!string.IsNullOrWhiteSpace(creditor.PostalCode))
                            address.PostCode = creditor.PostalCode;

                        if (!string.IsNullOrWhiteSpace(creditor.Town))
                            address.TownName = creditor.Town;
                    }
                    else
                    {
                        // Any address type other than structured is parsed from four lines: name,
                        // both address lines and the country code.
                        address = StructuredAddressParser.Parse(
                            new UnstructuredAddress()
                            {
                                AddressLine1 = creditor.Name ?? string.Empty,
                                AddressLine2 = creditor.StreetOrAddressLine1 ?? string.Empty,
                                AddressLine3 = creditor.HouseNumberOrAddressLine2 ?? string.Empty,
                                AddressLine4 = creditor.CountryCode ?? string.Empty
                            });
                    }
                }
                else
                {
                    var definitive = this.QRCode.DefinitiveCreditor;

                    if (definitive.AddressTypeAsEnum == Shared.SwissQRCode.SwissQRCodeAddressType.Structured)
                    {
                        if (!string.IsNullOrWhiteSpace(definitive.Name))
                            address.Name = definitive.Name;

                        if (!string.IsNullOrWhiteSpace(definitive.StreetOrAddressLine1))
                            address.StreetName = definitive.StreetOrAddressLine1;

                        if (!string.IsNullOrWhiteSpace(definitive.HouseNumberOrAddressLine2))
                            address.BuildingNumber = definitive.HouseNumberOrAddressLine2;

                        if (!string.IsNullOrWhiteSpace(definitive.PostalCode))
                            address.PostCode = definitive.PostalCode;

                        if (!string.IsNullOrWhiteSpace(definitive.Town))
                            address.TownName = definitive.Town;
                    }
                    else
                    {
                        address = StructuredAddressParser.Parse(
                            new UnstructuredAddress()
                            {
                                AddressLine1 = definitive.Name ?? string.Empty,
                                AddressLine2 = definitive.StreetOrAddressLine1 ?? string.Empty,
                                AddressLine3 = definitive.HouseNumberOrAddressLine2 ?? string.Empty,
                                AddressLine4 = definitive.CountryCode ?? string.Empty
                            });
                    }
                }

                return address;
            }
        }

        // Belastungskonto

        private void SetDebitorAccount()
        {
            // Precedence for the selected account: the default account, then the loaded payment's
            // account, then the list item's account in list mode.
            var matchingAccountId = DefaultItemFunctions.GetDefaultDebitAccount();

            if (this.Payment != null)
            {
                matchingAccountId = this.Payment.AccountId.Value;
            }

            if (this.paymentListMode)
            {
                var pliEsl = DalUserData.PaymentListItem.GetItemFromId(this.PaymentListItemId);
                if (pliEsl != null)
                {
                    matchingAccountId = pliEsl.AccountId.Value;
                }
            }

            // The chosen id is applied only if it appears in the map and the account still exists;
            // otherwise DebitorAccount keeps its value. If several display numbers map to the id,
            // the first one found is used.
            if (matchingAccountId != Guid.Empty && this.AccountIdByNummber.Values.Any(id => id == matchingAccountId) && DalUserData.Account.GetAccount(KindOfDB.CmBase, matchingAccountId) != null)
            {
                this.DebitorAccount = this.AccountIdByNummber.First(r => r.Value == matchingAccountId).Key;
            }
        }

        private bool IsCHFPayment
        {
            // Case-sensitive comparison with "CHF".
            get { return this.QRCode.PaymentInformation.CurrencyCode == "CHF"; }
        }

        private decimal Amount
        {
            get
            {
                decimal x;
                // Parsed with the invariant culture, so "12.50" gives 12.50; text that doesn't
                // parse, such as "abc", gives 0.
                if (decimal.TryParse(this.QRCode.PaymentInformation.Amount, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out x))
                {
                    return x;
                }
                else
                {
                    return 0;
                }
            }
        }

        private string CreditorIBAN
        {
            get { return this.QRCode.CreditorInformation.Iban; }
        }

        private string CurrencyCode
        {
            get { return this.QRCode.PaymentInformation.CurrencyCode; }
        }

        private string Reference
        {
            get { return this.QRCode.PaymentReference.Reference; }
        }

        /// <summary>
        /// The debit account id chosen through DebitorAccount; empty when it is unset or not in the
        /// map, which makes Validate() fail outside invoice mode.
        /// </summary>
        private System.Guid BelastungskontoId
        {
            get
            {
                if (!string.IsNullOrEmpty(this.DebitorAccount) && this.AccountIdByNummber.ContainsKey(this.DebitorAccount))
                    return this.AccountIdByNummber[this.DebitorAccount];
                else
                    return System.Guid.Empty;
            }
        }

        /// <summary>
        /// Keyed by the display string built in FillDebitorAccounts. When a display string repeats,
        /// the last id seen wins.
        /// </summary>
        private Dictionary<string, Guid> AccountIdByNummber { get; set; }

        private Dictionary<Guid, string> AccountDescriptionByAccountId { get; set; }
    }
}
