/*
 * Builds or edits a Swiss QR-bill invoice in a modal Windows Forms dialog and keeps a live preview
 * of the QR code. Each constructor creates a SwissQRCode, either parsed from a stored invoice or
 * created empty with fixed header values, and wraps it in a SwissQRCodeDlgMgr held in DlgMgr, the
 * single model every handler reads and writes. Load wires the handlers and copies the model into
 * the controls. After that, each Leave, LostFocus or change handler writes one control back into
 * DlgMgr.QRCode, redraws the preview with RenderQRCode and refreshes the error flags with
 * UpdateErrors. On OK or Print, SaveForm runs ValidateQRBill, which first copies both address
 * boxes into the code, and then asks the manager to create or update the invoice before hiding the
 * form so the caller can read the results.
 */
using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.PaymentComponents.PCPayments.Forms;
using ZalroRix.PaymentComponents.PCQrInvoice.Classes;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.ComboBoxes;
using ZalroRix.Shared.GUI.Controls.TextBoxes;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.SwissQRCode;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SELLAZA.CoreLib;

namespace ZalroRix.PaymentComponents.PCQrInvoice.Forms
{
    public class DlgSwissQRCodeInvoice : Form
    {
        /// <summary>
        /// Chooses which address box CheckAddresses copies into the QR code.
        /// </summary>
        private enum CheckAddressTypes
        {
            /// <summary>
            /// Copies both boxes. ValidateQRBill uses this before every save, so the saved code
            /// matches what the boxes show.
            /// </summary>
            CheckAll,
            /// <summary>
            /// Copies only the debtor box. btnPayableBySearch_Click uses this after a holder has
            /// been picked.
            /// </summary>
            PayableBy,
            /// <summary>
            /// Copies only the creditor box. btnPayableToSearch_Click uses this after an account
            /// has been picked.
            /// </summary>
            PayableTo
        }

        #region Eigene Variablen

        /// <summary>
        /// UpdateErrors sets this when the creditor fails validation. ValidateQRBill then refuses
        /// to save and shows a balloon on plzAddressTo.
        /// </summary>
        private bool errorAddressCreditor;

        /// <summary>
        /// UpdateErrors sets this when the debtor fails validation. It blocks saving only when the
        /// debtor box holds an address that passes IsValid(true).
        /// </summary>
        private bool errorAddressDebitor;

        /// <summary>
        /// Set when BrokenRules names any of the three additional-info keys. ValidateQRBill reports
        /// it on textBoxAdditionalInfo.
        /// </summary>
        private bool errorAdditionalInfo;

        /// <summary>
        /// Set from the "CurrencyCode" broken rule. ValidateQRBill checks it before the amount and
        /// reports it on cmbCurrency.
        /// </summary>
        private bool errorCurrencyCode;

        /// <summary>
        /// UpdateErrors clears it. ValidateQRBill reads it together with ValidateAmount on the raw
        /// amount text.
        /// </summary>
        private bool errorAmount;

        private bool errorIBAN;

        /// <summary>
        /// UpdateErrors clears it. ValidateQRBill reads it in both reference checks, next to the QR
        /// and creditor reference validators.
        /// </summary>
        private bool errorReference;

        private string previousDebitorAccount;

        /// <summary>
        /// Holds the displayed reference text from the end of the last TbReferenzNr_LostFocus run.
        /// It starts as null, so the first run always processes the reference.
        /// </summary>
        private string previousReference;

        /// <summary>
        /// Callers read this after the dialog hides. Both click handlers reset it to false before
        /// SaveForm, so a save that fails validation or creation leaves it false.
        /// </summary>
        public bool SaveOnly;

        /// <summary>
        /// Load reads this to hide the OK button when it is true. Cancel stays visible in either
        /// case.
        /// </summary>
        private bool isArchived;

        /// <summary>
        /// The shared model for the whole form. Each constructor assigns it before
        /// InitializeComponent, and every handler afterwards works on DlgMgr.QRCode, while Validate
        /// and BrokenRules drive UpdateErrors.
        /// </summary>
        protected SwissQRCodeDlgMgr DlgMgr { get; set; }

        /// <summary>
        /// Gives callers the same manager instance, so they can read the finished code and payment
        /// data after the dialog hides.
        /// </summary>
        public SwissQRCodeDlgMgr QrManager => DlgMgr;

        /// <summary>
        /// Reads the payload string from the current model, so it reflects every change written
        /// back by the handlers.
        /// </summary>
        public string QrCode => DlgMgr.QRCode.StringValue;

        public string InvoiceDescription => txtInvDescription.Text;

        /// <summary>
        /// Falls back to "DefaultName" when no template name was entered.
        /// </summary>
        public string InvoiceTemplateName
        {
            get
            {
                if (!string.IsNullOrEmpty(txtTempName.Text))
                {
                    return txtTempName.Text;
                }

                return "DefaultName";
            }
        }

        public string InvoiceNumber => txtInvNumber.Text;
        public DateTime InvoiceDate => dateTimeTermin.Value;
        /// <summary>
        /// Returns the NumericUpDown value as a decimal. The QrInvoice constructor fills it from
        /// the stored DueDatePeriod.
        /// </summary>
        public decimal InvoiceDueDatePeriod => numDueDate.Value;

        /// <summary>
        /// SaveForm fills this just before the invoice is created or updated. Until then it keeps
        /// whatever a caller assigned.
        /// </summary>
        public string ReferenceType { get; set; }
        /// <summary>
        /// Spaces are removed, so a displayed grouped reference comes back as one continuous
        /// string.
        /// </summary>
        public string ReferenceNumber => tbReferenzNr.Text.Replace(" ", "");
        public string AdditionalInfo => textBoxAdditionalInfo.Text;

        /// <summary>
        /// Within this form only the QrInvoice constructor assigns it. The other constructors leave
        /// it null unless a caller sets it.
        /// </summary>
        public QrInvoice Invoice { get; set; }

        /// <summary>
        /// The check box handlers write the two series flags into this object, and the Shown
        /// handler reads them to pre-check the boxes. Every use is null-checked, because it can be
        /// null, for example after deserializing a JSON null.
        /// </summary>
        public QrInvoiceSeries QrInvoiceSeries { get; set; }

        /// <summary>
        /// Set by the full constructor. DisableSubControls then locks the amount and the due date
        /// when it is true.
        /// </summary>
        private bool ReadOnly { get; set; }

        public Guid PaymentListItemId => DlgMgr.GetPaymentLIstItemId();

        #endregion Eigene Variablen

        /// <summary>
        /// Konstruktor um leere QR-Code-Suchbox zu erstellen
        /// </summary>
        public DlgSwissQRCodeInvoice() : this(string.Empty, string.Empty, Guid.Empty, false, string.Empty, 0, string.Empty, true, QRDialogTypes.InvoiceCreateNew)
        {
           // This runs after the chained constructor. So the series object exists before Load and
           // Shown, and the check box handlers can write into it. The chained call passes isEmpty
           // as true, which makes currency and IBAN editable and sets CHF, and an amount of 0,
           // which leaves the amount unset.
           QrInvoiceSeries =  new QrInvoiceSeries();
        }

        /// <summary>
        /// Passed to CreateOrUpdateQrInvoice when saving. The initializer runs before any
        /// constructor body, and the constructor bodies and SetCreationType overwrite it.
        /// </summary>
        private QRDialogTypes typeOfCreation = QRDialogTypes.InvoiceCreateNew;

        /// <summary>
        /// Konstruktor um Dialog und Daten mit vorhandenem Zahlungsdatensatz zu erstellen
        /// </summary>
        public DlgSwissQRCodeInvoice(QrInvoice inv)
        {
            plzAddressTo = new TBAddress(true);
            plzAddressBy = new TBAddress(false);
            // The series options are stored in the invoice as JSON text. An empty or null string
            // gives default options instead.
            if (!string.IsNullOrEmpty(inv.InvoiceSeries))
            {
                var x = new QrInvoiceSeries();
                // A stored JSON literal null makes this null. The later null checks on
                // QrInvoiceSeries tolerate that.
                x = Newtonsoft.Json.JsonConvert.DeserializeObject<QrInvoiceSeries>(inv.InvoiceSeries);
                QrInvoiceSeries = x;
            }
            else
            {
                QrInvoiceSeries = new QrInvoiceSeries();
            }

            // Marks the dialog as editing a stored invoice. SetCreationType can still override
            // this before the dialog is shown.
            typeOfCreation = QRDialogTypes.InvoiceEditGenerated;
            // The stored payload becomes the model as it is. Unlike the full constructor, no
            // header, trailer or country defaults are set here, so every field comes from the
            // parsed code.
            SwissQRCode swissQR = SwissQRCode.Parse(inv.QrCode);
            // In the designer, a blank code is used instead of parsing the stored payload.
            if (!Utilities.DesignMode())
            {
                // The manager gets an empty payment id and an empty booking text. This path also
                // leaves SaveToPayments at the manager's own default.
                DlgMgr = new SwissQRCodeDlgMgr(swissQR, Guid.Empty, string.Empty);
            }
            else
            {
                DlgMgr = new SwissQRCodeDlgMgr(SwissQRCode.CreateEmpty(), Guid.Empty, "");
            }

            // The address boxes are filled after InitializeComponent, because InitializeComponent
            // assigns empty structured addresses to both boxes.
            InitializeComponent();

            // Fills the debtor box from the parsed debtor fields. FillAddressBox decides, by
            // address type, whether these fields are parsed as lines or copied one by one.
            FillAddressBox(plzAddressBy, DlgMgr.QRCode.Debitor.Name, DlgMgr.QRCode.Debitor.StreetOrAddressLine1, DlgMgr.QRCode.Debitor.HouseNumberOrAddressLine2, DlgMgr.QRCode.Debitor.PostalCode, DlgMgr.QRCode.Debitor.Town, DlgMgr.QRCode.Debitor.CountryCode, DlgMgr.QRCode.Debitor.AddressTypeAsEnum);
            FillAddressBox(plzAddressTo, DlgMgr.QRCode.Creditor.Name, DlgMgr.QRCode.Creditor.StreetOrAddressLine1, DlgMgr.QRCode.Creditor.HouseNumberOrAddressLine2, DlgMgr.QRCode.Creditor.PostalCode, DlgMgr.QRCode.Creditor.Town, DlgMgr.QRCode.Creditor.CountryCode, DlgMgr.QRCode.Creditor.AddressTypeAsEnum);

            // The invoice object is kept for callers. The three text boxes below are filled from
            // it after InitializeComponent has created them.
            Invoice = inv;
            txtInvDescription.Text = inv.InvoiceDescription;
            txtTempName.Text = inv.TemplateName;
            txtInvNumber.Text = inv.InvoiceNumber;

            // A missing due date or due period keeps the designer defaults, which means today and
            // 20 days.
            if (inv.DueDate == null)
            {

            }
            else
            {
                // The date goes into both the picker and DlgMgr. Load later sets the picker from
                // DlgMgr.DueDate, so without the second assignment the stored date would be
                // replaced.
                if (inv.DueDate.HasValue)
                {
                    dateTimeTermin.Value = inv.DueDate.Value;
                    DlgMgr.DueDate = inv.DueDate.Value;
                }
            }

            if (inv.DueDatePeriod == null)
            {

            }
            else
            {
                if (inv.DueDatePeriod.HasValue)
                {
                    // numDueDate accepts 0 to 366. The NumericUpDown setter throws for a stored
                    // period outside that range.
                    numDueDate.Value = inv.DueDatePeriod.Value;
                }
            }

            // Load is subscribed in code, not by the designer. So it runs after everything this
            // constructor filled in.
            Load += DlgSwissQRCodeCreate_Load;
        }

        /// <summary>
        /// Konstruktor um alle Eingabe-/Anzeige-Daten zu initialisieren
        /// </summary>
        /// <param name="debitAccount">Debit-Konto-ID</param>
        /// <param name="paymentId">Zahlung ID</param>
        public DlgSwissQRCodeInvoice(string debitAccount, string qrCode, Guid paymentId, bool readOnly, string bookingText, double amount, string currency, bool isEmpty, QRDialogTypes typeOfCreatingQR)
        {
            plzAddressTo = new TBAddress(true);
            plzAddressBy = new TBAddress(false);

            // The parameterless constructor passes InvoiceCreateNew here.
            typeOfCreation = typeOfCreatingQR;
            ReadOnly = readOnly;

            // Starts from an empty code and fills in the header and trailer fields. These are the
            // same for every code this constructor creates.
            var code = SwissQRCode.CreateEmpty();

            // The IBAN is stored without spaces. An empty or null value gives an empty IBAN.
            code.CreditorInformation.Iban = !string.IsNullOrEmpty(qrCode) ? qrCode.Trim().Replace(" ", "") : string.Empty;
            // New codes start with reference type "QRR". TbQRIBAN_Leave switches it to "NON" for
            // an IBAN that is not a QR-IBAN, and TbReferenzNr_LostFocus may set "SCOR".
            code.PaymentReference.ReferenceType = "QRR";
            code.Header.QRType = "SPC";
            code.Header.CodingType = "1";
            code.Header.Version = "0200";
            code.AdditionalInfo.Trailer = "EPD";
            // Both parties default to "CH". SaveForm clears the debtor country again when no valid
            // debtor address has been entered.
            code.Debitor.CountryCode = "CH";
            code.Creditor.CountryCode = "CH";

            // An amount of zero or less leaves both amount and currency unset, so the user has to
            // enter an amount.
            if (amount > 0)
            {
                // Utilities.ConvertAmountToString turns the double into the code's amount string.
                // The passed currency is taken without checks.
                code.PaymentInformation.Amount = Utilities.ConvertAmountToString(amount);
                code.PaymentInformation.CurrencyCode = currency;
            }

            if (!Utilities.DesignMode())
            {
                // paymentId and bookingText are handed to the manager only outside the designer.
                DlgMgr = new SwissQRCodeDlgMgr(code, paymentId, bookingText);
            }
            else
            {
                DlgMgr = new SwissQRCodeDlgMgr(SwissQRCode.CreateEmpty(), Guid.Empty, "");
            }

            InitializeComponent();

            // The debit account is set after InitializeComponent. An empty or null value leaves
            // DlgMgr.DebitorAccount as the manager created it.
            if (!string.IsNullOrEmpty(debitAccount))
            {
                DlgMgr.DebitorAccount = debitAccount;
            }

            Load += DlgSwissQRCodeCreate_Load;

            // An empty dialog lets the user edit the currency and IBAN and starts with CHF.
            // Otherwise both are locked to the passed values.
            if (isEmpty)
            {
                cmbCurrency.Enabled = true;
                tbQRIBAN.Enabled = true;
                // This overrides any passed currency, even when a positive amount came with it.
                DlgMgr.QRCode.PaymentInformation.CurrencyCode = "CHF";
            }
            else
            {
                cmbCurrency.Enabled = false;
                tbQRIBAN.Enabled = false;
            }

            // Set for every dialog built through this constructor, including the parameterless
            // one. The QrInvoice constructor leaves it at the manager's default.
            DlgMgr.SaveToPayments = true;
        }

        /// <summary>
        /// Initialisierung von Anzeige-Elementen um Formular vorzubereiten
        /// </summary>
        private void DlgSwissQRCodeCreate_Load(object sender, EventArgs e)
        {
            // The series check boxes are set in Shown, after the form is visible. Checking them
            // runs their CheckedChanged handlers, which hide Print and relabel OK.
            Shown += DlgSwissQRCodeInvoice_Shown;

            // Limits the currency list to Swiss currencies at run time. The designer sets this to
            // false.
            cmbCurrency.SetSwissCurrenciesOnly = true;
            // An archived invoice can be viewed but not saved through OK.
            buttonOK.Visible = !isArchived;
            buttonCancel.Text = PCPayments.Strings.String170;

            // KeyPreview lets the form see F8 before the focused control handles it.
            KeyPreview = true;
            KeyDown += DlgSwissQRCodeCreate_KeyDown;

            // The reference box starts out allowing letters. TbQRIBAN_Leave turns that off when a
            // QR-IBAN is entered and back on for other IBANs.
            tbReferenzNr.UseAlphaNumeric = true;

            // The amount is committed on Leave, not on each keystroke, while OnlyDecimal filters
            // the typed keys.
            textBoxAmount.Leave += TextBoxAmount_Leave;
            textBoxAmount.KeyPress += OnlyDecimal;

            // These handlers are attached only now. So values set by the constructors, such as the
            // due date, did not raise them.
            dateTimeTermin.ValueChanged += DateTimeTermin_ValueChanged;
            textBoxAdditionalInfo.TextChanged += TextBoxAdditionalInfo_TextChanged;

            tbQRIBAN.Focus();
            tbQRIBAN.Leave += TbQRIBAN_Leave;
            // The reference box uses LostFocus while the other boxes use Leave. TbQRIBAN_Leave
            // also calls this handler directly.
            tbReferenzNr.LostFocus += TbReferenzNr_LostFocus;
            textBoxAdditionalInfo.Leave += TextBoxAdditionalInfo_Leave;

            cmbCurrency.ComboBox.SelectedValueChanged += ComboBox_SelectedValueChanged;

            // The order matters. Values go into the controls first, then errors are computed from
            // the model, controls are locked, the preview is drawn, and last the creditor lookup
            // runs, because it reads the IBAN text that UpdateValues has just placed in tbQRIBAN.
            DlgMgr.SetAccountDescription();
            dateTimeTermin.Value = DlgMgr.DueDate;
            UpdateLabels();
            UpdateValues();
            UpdateErrors();
            DisableSubControls();
            RenderQRCode();
            LoadBeneficiary();
        }

        private void DlgSwissQRCodeInvoice_Shown(object sender, EventArgs e)
        {
            // Checking a box runs its CheckedChanged handler, which writes the flag back into
            // QrInvoiceSeries and sets Print and OK to match.
            if (QrInvoiceSeries != null && QrInvoiceSeries.InvoiceSeriesEnabled)
            {
                cbSeries.Checked = true;
            }

            // Example with both flags stored as true. cbSeries is checked first. Checking
            // cbListSeries then clears cbSeries through its handler, so the list series wins and
            // InvoiceSeriesEnabled ends up false.
            if (QrInvoiceSeries != null && QrInvoiceSeries.InvoiceListSeriesEnabled)
            {
                cbListSeries.Checked = true;
            }
        }


        /// <summary>
        /// Line breaks become spaces and the text is cut to 140 characters. For example, 150
        /// characters pasted in keep only the first 140.
        /// </summary>
        private void TextBoxAdditionalInfo_TextChanged(object sender, EventArgs e)
        {
            // The pattern matches one CR or one LF, so a CRLF pair becomes two spaces. For example
            // "a\r\nb" becomes "a  b".
            var pattern = @"[\r\n]";
            var str = textBoxAdditionalInfo.Text;
            if (Regex.IsMatch(str, pattern))
            {
                str = Regex.Replace(str, pattern, " ");
            }

            // The cut happens after the replacement, so each former line break counts as one
            // character toward the 140.
            if (str != null && str.Length > 140)
            {
                str = str.Substring(0, 140);
            }

            // The text is written back only when it changed. Setting Text raises TextChanged
            // again, so this check ends the recursion after one pass.
            if (str == textBoxAdditionalInfo.Text)
            {
                return;
            }

            textBoxAdditionalInfo.Text = str;
            // After the text is replaced, the caret moves to the end so typing carries on after
            // the last character.
            textBoxAdditionalInfo.SelectionStart = textBoxAdditionalInfo.Text.Length;
            textBoxAdditionalInfo.SelectionLength = 0;
        }

        /// <summary>
        /// Runs only when the creditor address is not yet valid. It looks up a beneficiary in the
        /// backup database by the IBAN without spaces and takes the first match, but only if the
        /// address conversion succeeds.
        /// </summary>
        private void LoadBeneficiary()
        {
            // A creditor that already passes IsValid(false), such as one filled from a stored
            // invoice, is never replaced by the lookup.
            if (plzAddressTo.Address.IsValid(false))
            {
                return;
            }

            if (!string.IsNullOrEmpty(tbQRIBAN.Text))
            {
                // The displayed IBAN is grouped with spaces, and those are removed before the
                // database comparison.
                var searchText = tbQRIBAN.Text;
                // The lookup only searches the Backup database.
                var accounts = new BeneficiaryCollection(KindOfDB.Backup);
                accounts.Query.Where(accounts.Query.BenAccount.Equal(searchText.Replace(" ", "")));

                // If Load returns false, the method ends and the creditor box keeps its address.
                if (accounts.Query.Load())
                {
                    var account = accounts.FirstOrDefault();

                    if (account != null)
                    {
                        // The conversion gets the beneficiary by ref and may replace it. The
                        // address is taken only if the conversion reports success.
                        if (PCPayments.Managers.BeneficiaryAddressConversionManager.Convert((Guid)account.BeneficiaryID, ref account))
                        {
                            SetBeneficiary(account);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 1 means a new invoice, 0 means a new invoice from the archive and 2 means one from a
        /// standing order. Any other value leaves the type unchanged.
        /// </summary>
        public void SetCreationType(int type)
        {
            if (type == 1)
            {
                typeOfCreation = QRDialogTypes.InvoiceCreateNew;
            }
            else if (type == 0)
            {
                typeOfCreation = QRDialogTypes.InvoiceCreateNewFromArchive;
            }
            else if (type == 2)
            {
                typeOfCreation = QRDialogTypes.InvoiceCreateFromStandingOrder;
            }
        }

        public void SetBeneficiary(Beneficiary ben)
        {
            if (ben != null)
            {
                FillBeneficiaryData(ben, plzAddressTo);
            }
        }

        /// <summary>
        /// Runs when the reference box loses focus, and is called directly from TbQRIBAN_Leave. It
        /// stores the reference without spaces, completes short input into a full reference and
        /// sets the reference type. For "QRR" the type stays as it is. Otherwise the type becomes
        /// "SCOR" when the text is a valid creditor reference, "NON" when it is empty, and stays
        /// unchanged in every other case.
        /// </summary>
        private void TbReferenzNr_LostFocus(object sender, EventArgs e)
        {
            // x is trimmed but keeps its inner spaces. refWithoutSpace is used for the length
            // checks, and the same compact form is what gets stored.
            string x = tbReferenzNr.Text?.Trim();
            var refWithoutSpace = x?.Replace(" ", "");

            // A value that matches the last one written back, ignoring spaces, is left alone. This
            // stops an already completed reference from going through generation and rendering
            // again.
            if (!string.IsNullOrEmpty(previousReference) && !string.IsNullOrEmpty(x))
            {
                // Example: a previous "12 34" and a current "1234" compare equal here, so the
                // handler returns without storing or rendering.
                if (x?.Replace(" ", "") == previousReference.Replace(" ", ""))
                {
                    return;
                }
            }

            // The typed value is stored before any generation. If the generator returns nothing,
            // the code still holds what the user entered.
            DlgMgr.QRCode.PaymentReference.Reference = x?.Replace(" ", "");

            // Only TbQRIBAN_Leave sets "QRR", so this branch follows the IBAN type and not the
            // reference text.
            if (!string.IsNullOrEmpty(DlgMgr.QRCode?.PaymentReference?.ReferenceType) && DlgMgr.QRCode.PaymentReference.ReferenceType.Equals("QRR"))
            {
                // Only input shorter than 27 characters without spaces goes to the generator. Text
                // of 27 characters or more is kept exactly as typed.
                if (!string.IsNullOrEmpty(refWithoutSpace) && refWithoutSpace.Length < 27)
                {
                    // Example: 20 characters without spaces go to the generator, while a full
                    // 27-character reference skips it. An empty result leaves the typed value
                    // stored.
                    var generatedReference = QrHelperClass.GenerateQrReference(refWithoutSpace);
                    if (!string.IsNullOrEmpty(generatedReference))
                    {
                        x = generatedReference;

                        DlgMgr.QRCode.PaymentReference.Reference = x?.Replace(" ", "");
                        // The box shows the generated value as the generator returned it. The code
                        // stores it without spaces.
                        tbReferenzNr.Text = x;
                    }
                }

                // The QR code is redrawn only for a valid QR reference, so the preview keeps the
                // last valid state while the text is invalid.
                if (ValidationRules.ValidateQRReferenceNumber(x))
                {
                    RenderQRCode();
                }
            }
            else
            {
                // Only input of up to 21 characters without spaces goes to the creditor reference
                // generator. Longer text is taken as it is.
                if (!string.IsNullOrEmpty(refWithoutSpace) && refWithoutSpace.Length <= 21)
                {
                    var addValue = true;

                    // Input made only of zeros, such as "000", is not completed and stays as
                    // typed.
                    if (refWithoutSpace.StartsWith("0"))
                    {
                        // A leading zero together with one distinct character means every
                        // character is '0'. "000" has one distinct character and stays as typed,
                        // while "007" has two and is completed.
                        if (refWithoutSpace.Distinct().Count() == 1)
                        {
                            addValue = false;
                        }
                    }

                    if (addValue)
                    {
                        var generatedReference = QrHelperClass.GenerateCreditorReference(refWithoutSpace);
                        if (!string.IsNullOrEmpty(generatedReference))
                        {
                            x = generatedReference;

                            DlgMgr.QRCode.PaymentReference.Reference = x?.Replace(" ", "");
                            tbReferenzNr.Text = x;
                        }
                    }
                }

                // x is the generated reference when one was produced, so the type is decided on
                // the completed value.
                if (ValidationRules.ValidateReferenceNumber(x))
                {
                    DlgMgr.QRCode.PaymentReference.ReferenceType = "SCOR";
                }
                else if (string.IsNullOrEmpty(x))
                {
                    DlgMgr.QRCode.PaymentReference.ReferenceType = "NON";
                }

                // Unlike the QRR branch, the preview is redrawn even when the reference is not
                // valid.
                RenderQRCode();
            }

            // This holds the text as displayed, spaces included. The comparison above strips
            // spaces on both sides, so formatting alone never counts as a change.
            previousReference = tbReferenzNr.Text;
            UpdateErrors();
        }

        private void TextBoxAdditionalInfo_Leave(object sender, EventArgs e)
        {
            // Invalid text is not copied. The code keeps the last valid message while the box
            // shows the new text, and ValidateQRBill reports it on save.
            if (ValidationRules.ValidateAdditionalInfo(textBoxAdditionalInfo.Text))
            {
                DlgMgr.QRCode.AdditionalInfo.UnstructuredMsg = textBoxAdditionalInfo.Text;
                RenderQRCode();
            }
        }


        /// <summary>
        /// A valid QR-IBAN forces reference type "QRR" and a non-alphanumeric reference box. Any
        /// other valid IBAN sets "NON" and allows letters. An invalid entry is stored trimmed but
        /// with its spaces, and the QR code is not redrawn.
        /// </summary>
        private void TbQRIBAN_Leave(object sender, EventArgs e)
        {
            // The string methods below are reached only when ValidateQRIban has accepted x.
            var x = tbQRIBAN.Text?.Trim();
            if (ValidationRules.ValidateQRIban(x))
            {
                if (x.IsSwissQRIBAN())
                {
                    tbReferenzNr.UseAlphaNumeric = false;
                    DlgMgr.QRCode.PaymentReference.ReferenceType = "QRR";
                }
                else
                {
                    tbReferenzNr.UseAlphaNumeric = true;
                    DlgMgr.QRCode.PaymentReference.ReferenceType = "NON";
                }

                DlgMgr.QRCode.CreditorInformation.Iban = x.Replace(" ", "");
                // The box shows the grouped display form while the code keeps the compact form.
                // UpdateValues uses the same split.
                tbQRIBAN.Text = x.DisplayFormat();
                RenderQRCode();
            }
            else
            {
                DlgMgr.QRCode.CreditorInformation.Iban = x;
            }

            // The reference is processed again because the reference type may just have changed.
            // TbReferenzNr_LostFocus ends with UpdateErrors itself, so the method returns here and
            // does not run it twice.
            if (!string.IsNullOrEmpty(tbReferenzNr.Text))
            {
                TbReferenzNr_LostFocus(null, null);
                return;
            }

            UpdateErrors();
        }

        /// <summary>
        /// Copies an address from the QR code into an address box. A combined address is passed
        /// through StructuredAddressParser. A structured address is copied field by field, with
        /// null values turned into empty strings. Any other type leaves the box with an empty
        /// structured address.
        /// </summary>
        private void FillAddressBox(TBAddress addressBox, string name, string street, string houseNum, string postCode, string city, string countryCode, SwissQRCodeAddressType aType)
        {
            var immutableAddress = new StructuredAddress();

            if (aType == SwissQRCodeAddressType.Combined)
            {
                var unstructuredAddress = new UnstructuredAddress
                {
                    AddressLine1 = !string.IsNullOrEmpty(name) ? name : string.Empty,
                    AddressLine2 = !string.IsNullOrEmpty(houseNum) ? houseNum : string.Empty,
                    AddressLine3 = !string.IsNullOrEmpty(street) ? street : string.Empty,
                    CountryCode = !string.IsNullOrEmpty(countryCode) ? countryCode : string.Empty
                };
                // The parser result replaces the empty address created above. The null check below
                // covers a null result.
                immutableAddress = StructuredAddressParser.Parse(unstructuredAddress, false);
            }
            else if (aType == SwissQRCodeAddressType.Structured)
            {
                immutableAddress.Name = !string.IsNullOrEmpty(name) ? name : string.Empty;
                immutableAddress.BuildingNumber = !string.IsNullOrEmpty(houseNum) ? houseNum : string.Empty;
                immutableAddress.StreetName = !string.IsNullOrEmpty(street) ? street : string.Empty;
                immutableAddress.PostCode = !string.IsNullOrEmpty(postCode) ? postCode : string.Empty;
                immutableAddress.TownName = !string.IsNullOrEmpty(city) ? city : string.Empty;
                immutableAddress.CountryCode = !string.IsNullOrEmpty(countryCode) ? countryCode : string.Empty;
            }

            // A null address leaves the box unchanged. An unknown address type still assigns the
            // empty structured address.
            if (immutableAddress != null)
            {
                addressBox.Address = immutableAddress;
            }
        }

        /// <summary>
        /// Copies the address boxes into the QR code debtor and creditor and always marks them as
        /// structured. This cast assumes the boxes hold a StructuredAddress. The QR code is redrawn
        /// only if at least one address was copied, and the error flags are always refreshed.
        /// </summary>
        private void CheckAddresses(CheckAddressTypes typeOfCheck)
        {
            // Records whether any box was copied, so one redraw serves both addresses.
            var itemChange = false;

            if (typeOfCheck == CheckAddressTypes.PayableBy || typeOfCheck == CheckAddressTypes.CheckAll)
            {
                if (plzAddressBy.Address != null)
                {
                    var adr = (StructuredAddress)plzAddressBy.Address;
                    DlgMgr.QRCode.Debitor.Name = !string.IsNullOrEmpty(adr.Name) ? adr.Name : string.Empty;
                    DlgMgr.QRCode.Debitor.HouseNumberOrAddressLine2 = !string.IsNullOrEmpty(adr.BuildingNumber) ? adr.BuildingNumber : string.Empty;
                    DlgMgr.QRCode.Debitor.StreetOrAddressLine1 = !string.IsNullOrEmpty(adr.StreetName) ? adr.StreetName : string.Empty;
                    DlgMgr.QRCode.Debitor.PostalCode = !string.IsNullOrEmpty(adr.PostCode) ? adr.PostCode : string.Empty;
                    DlgMgr.QRCode.Debitor.Town = !string.IsNullOrEmpty(adr.TownName) ? adr.TownName : string.Empty;
                    DlgMgr.QRCode.Debitor.CountryCode = !string.IsNullOrEmpty(adr.CountryCode) ? adr.CountryCode : string.Empty;
                    // Forcing Structured means that a combined address parsed into the box is
                    // written back as structured fields.
                    DlgMgr.QRCode.Debitor.AddressTypeAsEnum = SwissQRCodeAddressType.Structured;

                    itemChange = true;
                }
            }

            if (typeOfCheck == CheckAddressTypes.PayableTo || typeOfCheck == CheckAddressTypes.CheckAll)
            {
                if (plzAddressTo.Address != null)
                {
                    var adr = (StructuredAddress)plzAddressTo.Address;

                    DlgMgr.QRCode.Creditor.Name = !string.IsNullOrEmpty(adr.Name) ? adr.Name : string.Empty;
                    DlgMgr.QRCode.Creditor.HouseNumberOrAddressLine2 = !string.IsNullOrEmpty(adr.BuildingNumber) ? adr.BuildingNumber : string.Empty;
                    DlgMgr.QRCode.Creditor.StreetOrAddressLine1 = !string.IsNullOrEmpty(adr.StreetName) ? adr.StreetName : string.Empty;
                    DlgMgr.QRCode.Creditor.PostalCode = !string.IsNullOrEmpty(adr.PostCode) ? adr.PostCode : string.Empty;
                    DlgMgr.QRCode.Creditor.Town = !string.IsNullOrEmpty(adr.TownName) ? adr.TownName : string.Empty;
                    DlgMgr.QRCode.Creditor.CountryCode = !string.IsNullOrEmpty(adr.CountryCode) ? adr.CountryCode : string.Empty;
                    DlgMgr.QRCode.Creditor.AddressTypeAsEnum = SwissQRCodeAddressType.Structured;

                    itemChange = true;
                }
            }

            if (itemChange)
            {
                RenderQRCode();
            }

            UpdateErrors();
        }

        private void DateTimeTermin_ValueChanged(object sender, EventArgs e)
        {
            // Only the date goes to the manager. numDueDate is read by callers through
            // InvoiceDueDatePeriod and is not synchronized with the picker.
            DlgMgr.DueDate = dateTimeTermin.Value;
        }

        private void UpdateLabels()
        {
            // The due-date label text is read from DlgZahlung's resources.
            var resources = new ComponentResourceManager(typeof(DlgZahlung));

            labelTermin.Text = resources.GetString("lblTermin.Text");
            labelCurrency.Text = PCPayments.Strings.Currency;
            labelAmount.Text = PCPayments.Strings.Amount;
            labelTitle.Text = PCPayments.Strings.PaymentPart;
        }

        /// <summary>
        /// All error flags are cleared first so none survives a correction. A missing amount counts
        /// as invalid even when DlgMgr.Validate passes. When everything is valid, focus moves to
        /// OK.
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

            // Example: a code that passes Validate but has an empty amount still takes this path,
            // so OK does not receive focus.
            if (!DlgMgr.Validate(true) || string.IsNullOrWhiteSpace(DlgMgr?.QRCode?.PaymentInformation?.Amount))
            {
                var invalidReason = PCPayments.Strings.Invalid;

                // Creditor.Validate(null) chooses the branch. The individual reasons are then
                // looked up by key in DlgMgr.BrokenRules.
                if (!DlgMgr.QRCode.Creditor.Validate(null))
                {
                    var invalidReasonCreditor = new StringBuilder();
                    // Each reason found is put on its own line, separated by "\r\n".
                    if (DlgMgr.BrokenRules.Contains("CreditorCountryCode"))
                    {
                        invalidReasonCreditor.Append(PCPayments.Strings.InvalidCountryCode);
                    }
                    if (DlgMgr.BrokenRules.Contains("CreditorPostalCode"))
                    {
                        if (invalidReasonCreditor.Length > 0) invalidReasonCreditor.Append("\r\n");
                        invalidReasonCreditor.Append(PCPayments.Strings.InvalidPLZ);
                    }
                    if (DlgMgr.BrokenRules.Contains("CreditorTown"))
                    {
                        if (invalidReasonCreditor.Length > 0) invalidReasonCreditor.Append("\r\n");
                        invalidReasonCreditor.Append(PCPayments.Strings.InvalidTown);
                    }
                    if (DlgMgr.BrokenRules.Contains("CreditorStreet"))
                    {
                        if (invalidReasonCreditor.Length > 0) invalidReasonCreditor.Append("\r\n");
                        invalidReasonCreditor.Append(PCPayments.Strings.InvalidStreet);
                    }
                    if (DlgMgr.BrokenRules.Contains("CreditorHouseNumber"))
                    {
                        if (invalidReasonCreditor.Length > 0) invalidReasonCreditor.Append("\r\n");
                        invalidReasonCreditor.Append(PCPayments.Strings.InvalidHouseNumber);
                    }
                    if (DlgMgr.BrokenRules.Contains("CreditorName"))
                    {
                        if (invalidReasonCreditor.Length > 0) invalidReasonCreditor.Append("\r\n");
                        invalidReasonCreditor.Append(PCPayments.Strings.InvalidName);
                    }
                    if (DlgMgr.BrokenRules.Contains("CreditorAddressType"))
                    {
                        if (invalidReasonCreditor.Length > 0) invalidReasonCreditor.Append("\r\n");
                        invalidReasonCreditor.Append(PCPayments.Strings.InvalidAddressType);
                    }

                    errorAddressCreditor = true;
                }

                // Unlike the creditor and debtor blocks, this one sets no error flag, so
                // ValidateQRBill does not act on the final creditor.
                if (!DlgMgr.QRCode.DefinitiveCreditor.Validate(null))
                {
                    var invalidReasonFinalCreditor = new StringBuilder();
                    if (DlgMgr.BrokenRules.Contains("FinalCreditorCountryCode"))
                    {
                        invalidReasonFinalCreditor.Append(PCPayments.Strings.InvalidCountryCode);
                    }
                    if (DlgMgr.BrokenRules.Contains("FinalCreditorPostalCode"))
                    {
                        if (invalidReasonFinalCreditor.Length > 0) invalidReasonFinalCreditor.Append("\r\n");
                        invalidReasonFinalCreditor.Append(PCPayments.Strings.InvalidPLZ);
                    }
                    if (DlgMgr.BrokenRules.Contains("FinalCreditorTown"))
                    {
                        if (invalidReasonFinalCreditor.Length > 0) invalidReasonFinalCreditor.Append("\r\n");
                        invalidReasonFinalCreditor.Append(PCPayments.Strings.InvalidTown);
                    }
                    if (DlgMgr.BrokenRules.Contains("FinalCreditorStreet"))
                    {
                        if (invalidReasonFinalCreditor.Length > 0) invalidReasonFinalCreditor.Append("\r\n");
                        invalidReasonFinalCreditor.Append(PCPayments.Strings.InvalidStreet);
                    }
                    if (DlgMgr.BrokenRules.Contains("FinalCreditorHouseNumber"))
                    {
                        if (invalidReasonFinalCreditor.Length > 0) invalidReasonFinalCreditor.Append("\r\n");
                        invalidReasonFinalCreditor.Append(PCPayments.Strings.InvalidHouseNumber);
                    }
                    if (DlgMgr.BrokenRules.Contains("FinalCreditorName"))
                    {
                        if (invalidReasonFinalCreditor.Length > 0) invalidReasonFinalCreditor.Append("\r\n");
                        invalidReasonFinalCreditor.Append(PCPayments.Strings.InvalidName);
                    }
                    if (DlgMgr.BrokenRules.Contains("FinalCreditorAddressType"))
                    {
                        if (invalidReasonFinalCreditor.Length > 0) invalidReasonFinalCreditor.Append("\r\n");
                        invalidReasonFinalCreditor.Append(PCPayments.Strings.InvalidAddressType);
                    }

                }

                if (!DlgMgr.QRCode.Debitor.Validate(null))
                {
                    var invalidReasonDebitor = new StringBuilder();
                    if (DlgMgr.BrokenRules.Contains("DebitorCountryCode"))
                    {
                        invalidReasonDebitor.Append(PCPayments.Strings.InvalidCountryCode);
                    }
                    if (DlgMgr.BrokenRules.Contains("DebitorPostalCode"))
                    {
                        if (invalidReasonDebitor.Length > 0) invalidReasonDebitor.Append("\r\n");
                        invalidReasonDebitor.Append(PCPayments.Strings.InvalidPLZ);
                    }
                    if (DlgMgr.BrokenRules.Contains("DebitorTown"))
                    {
                        if (invalidReasonDebitor.Length > 0) invalidReasonDebitor.Append("\r\n");
                        invalidReasonDebitor.Append(PCPayments.Strings.InvalidTown);
                    }
                    if (DlgMgr.BrokenRules.Contains("DebitorStreet"))
                    {
                        if (invalidReasonDebitor.Length > 0) invalidReasonDebitor.Append("\r\n");
                        invalidReasonDebitor.Append(PCPayments.Strings.InvalidStreet);
                    }
                    if (DlgMgr.BrokenRules.Contains("DebitorHouseNumber"))
                    {
                        if (invalidReasonDebitor.Length > 0) invalidReasonDebitor.Append("\r\n");
                        invalidReasonDebitor.Append(PCPayments.Strings.InvalidHouseNumber);
                    }
                    if (DlgMgr.BrokenRules.Contains("DebitorName"))
                    {
                        if (invalidReasonDebitor.Length > 0) invalidReasonDebitor.Append("\r\n");
                        invalidReasonDebitor.Append(PCPayments.Strings.InvalidName);
                    }
                    if (DlgMgr.BrokenRules.Contains("DebitorAddressType"))
                    {
                        if (invalidReasonDebitor.Length > 0) invalidReasonDebitor.Append("\r\n");
                        invalidReasonDebitor.Append(PCPayments.Strings.InvalidAddressType);
                    }

                    errorAddressDebitor = true;
                }

                // Only the flags set to true here can block saving in ValidateQRBill.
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

                // Any of the three keys sets the same flag. ValidateQRBill reports it on the
                // additional-info box.
                if (DlgMgr.BrokenRules.Contains("AdditionalInfo.InvoiceInfo") || DlgMgr.BrokenRules.Contains("AdditionalInfo.UnstructuredMsg") || DlgMgr.BrokenRules.Contains("AdditionalInfo.Trailer"))
                {
                    errorAdditionalInfo = true;
                }
            }
            else
            {
                // OK gets focus only when validation passes and an amount is present.
                buttonOK.Focus();
            }
        }

        /// <summary>
        /// Copies the manager's values into the controls. Only the unstructured message is shown as
        /// additional information, and when there is none the box is emptied.
        /// </summary>
        private void UpdateValues()
        {
            // Values flow from the manager into the controls here, which is the reverse of the
            // Leave handlers. Load calls it once.
            dateTimeTermin.Value = DlgMgr.DueDate;
            previousDebitorAccount = DlgMgr.DebitorAccount;

            cmbCurrency.Text = DlgMgr.QRCode.PaymentInformation.CurrencyCode;
            textBoxAmount.BetragDecimal = DlgMgr.QRCode.PaymentInformation.Amount.ToDecimal();
            // The IBAN and reference are shown in display form, and the handlers strip the spaces
            // again when writing back.
            tbQRIBAN.Text = DlgMgr.QRCode.CreditorInformation.Iban.DisplayFormat();
            // previousReference is not filled here, so the first LostFocus after loading always
            // processes this text.
            tbReferenzNr.Text = DlgMgr.QRCode.PaymentReference.FormattedReference;
            // The country codes come from the model, which is "CH" for new codes and the parsed
            // value for edited ones.
            plzAddressBy.CountryCode = DlgMgr.QRCode.Debitor.CountryCode;
            plzAddressTo.CountryCode = DlgMgr.QRCode.Creditor.CountryCode;

            var invInfoListAsString = new List<string>();
            if (!string.IsNullOrWhiteSpace(DlgMgr.QRCode.AdditionalInfo.UnstructuredMsg))
            {
                invInfoListAsString.Add(DlgMgr.QRCode.AdditionalInfo.UnstructuredMsg);
            }

            if (invInfoListAsString.Any())
            {
                textBoxAdditionalInfo.Lines = invInfoListAsString.ToArray();
            }
            else
            {
                textBoxAdditionalInfo.Text = string.Empty;
            }
        }

        private void DisableSubControls()
        {
            // Only amount and date are locked. IBAN and currency follow the isEmpty argument of
            // the full constructor.
            if (ReadOnly)
            {
                textBoxAmount.Enabled = false;
                dateTimeTermin.Enabled = false;
            }
        }

        /// <summary>
        /// Redraws the preview from the current QR code string at the picture box's size.
        /// </summary>
        private void RenderQRCode()
        {
            // The bitmap is built from StringValue, so it shows the model as it is now, whatever
            // its validity. Height is passed before width.
            pictureBoxQRCode.BackgroundImage = Shared.QRCoder.QRCodeGenerator.GetSwissQRCodeBitmap(DlgMgr.QRCode.StringValue, pictureBoxQRCode.Height, pictureBoxQRCode.Width);
            pictureBoxQRCode.Size = new System.Drawing.Size(pictureBoxQRCode.Width, pictureBoxQRCode.Height);
            pictureBoxQRCode.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBoxQRCode.SizeMode = PictureBoxSizeMode.StretchImage;
        }

        private ErrorProvider CreateErrorProvider(Control ctrl, ErrorIconAlignment errorAlignment = ErrorIconAlignment.TopLeft, int padding = 0)
        {
            if (ctrl != null)
            {
                var errorProvider = new ErrorProvider();
                errorProvider.SetIconAlignment(ctrl, errorAlignment);
                errorProvider.SetIconPadding(ctrl, padding);
                errorProvider.BlinkRate = 1000;
                errorProvider.BlinkStyle = ErrorBlinkStyle.AlwaysBlink;
                return errorProvider;
            }

            return null;
        }

        /// <summary>
        /// Only digits, the dot and Backspace (character code 8) are allowed as typed input.
        /// </summary>
        private void OnlyDecimal(object sender, KeyPressEventArgs e)
        {
            // Only the typed character is checked, so a second dot is not blocked. ValidateAmount
            // checks the full text on save.
            e.Handled = !Regex.IsMatch(e.KeyChar.ToString(), "[0-9.]") && e.KeyChar != 8;  // Backspace key
        }

        /// <summary>
        /// A changed amount is normalized with ConvertAmountToString before it is stored. The QR
        /// code is redrawn only when OK is enabled. An empty box clears the amount.
        /// </summary>
        private void TextBoxAmount_Leave(object sender, EventArgs e)
        {
            string value = textBoxAmount.Text;

            if (!string.IsNullOrEmpty(value))
            {
                // When the box text equals the stored string, nothing happens, not even an error
                // refresh.
                if (value != DlgMgr.QRCode.PaymentInformation.Amount)
                {
                    value = Utilities.ConvertAmountToString(value);
                    DlgMgr.QRCode.PaymentInformation.Amount = value;
                    UpdateErrors();
                    if (buttonOK.Enabled)
                    {
                        RenderQRCode();
                    }
                }
            }
            else
            {
                // An empty text is stored, and UpdateErrors then treats it as a missing amount.
                DlgMgr.QRCode.PaymentInformation.Amount = textBoxAmount.Text;
                UpdateErrors();
            }
        }

        private void buttonFUBUDaten_Click(object sender, EventArgs e)
        {
            // The creditor name from the box is copied even if CheckAddresses has not run yet. An
            // empty name leaves the code's creditor name unchanged.
            if (!string.IsNullOrEmpty(plzAddressTo.Address.GetNameOrAddressLine1()))
            {
                DlgMgr.QRCode.Creditor.Name = plzAddressTo.Address.GetNameOrAddressLine1();
            }
            DlgMgr.StartFibuBooking(this, true);
        }

        /// <summary>
        /// A chosen holder replaces the debtor address only when that address passes
        /// IsValid(false).
        /// </summary>
        private void btnPayableBySearch_Click(object sender, EventArgs e)
        {
            // The holder search opens with the current debtor name as its search text.
            var searchDialog = new DlgSelectHolder(Shared.Core.Constants.PaymentType.ExpenseEsr, plzAddressBy.Address.GetNameOrAddressLine1(), DlgSelectHolder.SortType.Name);

            if (searchDialog.ShowDialog() == DialogResult.OK)
            {
                var ben = searchDialog.Holder;
                // FillBeneficiaryData may leave the box unchanged. CheckAddresses still copies
                // whatever the box holds into the debtor.
                FillBeneficiaryData(ben, plzAddressBy);
                CheckAddresses(CheckAddressTypes.PayableBy);
            }
        }

        /// <summary>
        /// After an account is chosen, its IBAN goes through the same handling as manual input. If
        /// several active accounts share the number, the last one found supplies the creditor
        /// address.
        /// </summary>
        private void btnPayableToSearch_Click(object sender, EventArgs e)
        {
            var searchDialog = new DlgSelectDebitAccount(new DlgZahlung(), DebitAccountType.Bank);
            if (searchDialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(searchDialog.SelectedAccountNr))
            {
                tbQRIBAN.Text = searchDialog.SelectedAccountNr.DisplayFormat();
                // Calling the Leave handler directly applies the reference type, the display
                // format and the preview, just as leaving the box would.
                TbQRIBAN_Leave(tbQRIBAN, null);

                // The loop keeps the last active account, so the account found last decides the
                // address when several match.
                var accounts = Account.GetAccountsByNr(searchDialog.SelectedAccountNr, true, false);
                Account result = null;

                foreach (var item in accounts)
                {
                    if (item.IsActive())
                    {
                        result = item;
                    }
                }

                if (result != null)
                {
                    // The conversion runs before the holder address is read, and its result is not
                    // checked.
                    PCAccounts.Managers.AccountAddressConversionManager.Convert((Guid)result.AccountId);

                    var accountHolderAddress = result.GetHolderAddress();
                    // This replaces the creditor box even when it already held an address, unlike
                    // LoadBeneficiary.
                    plzAddressTo.Address = accountHolderAddress;
                    CheckAddresses(CheckAddressTypes.PayableTo);
                }
            }
        }

        private void ComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            var value = cmbCurrency.Text;

            // An empty text or an unchanged currency is skipped, so reselecting the same entry
            // does not refresh the errors.
            if (!string.IsNullOrEmpty(value) && !value.Equals(DlgMgr.QRCode.PaymentInformation.CurrencyCode))
            {
                DlgMgr.QRCode.PaymentInformation.CurrencyCode = value;
                UpdateErrors();
            }
        }

        /// <summary>
        /// Null beneficiaries and invalid addresses leave the address box unchanged.
        /// </summary>
        private void FillBeneficiaryData(Beneficiary ben, TBAddress addressBox)
        {
            if (ben != null)
            {
                var benAdr = ben.GetBeneficiaryAddress();

                // This is the same IsValid(false) test that LoadBeneficiary and IsAddressEmpty
                // use.
                if (benAdr != null && benAdr.IsValid(false))
                {
                    addressBox.Address = benAdr;
                }
            }
        }

        /// <summary>
        /// F8 is swallowed and a message is shown, so no new scan can start while this invoice is
        /// open.
        /// </summary>
        private void DlgSwissQRCodeCreate_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys already handled by a control are left alone.
            if (!e.Handled)
            {
                if (e.KeyCode == Keys.F8)
                {
                    e.Handled = true;
                    IgnoreAllKeysMessageBox.Show(this, PCPayments.Strings.FinishCurrentPaymentFirstBeforeScanningANewPayment, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }


        #region Eingabe-Formular-System-Methoden

        protected void buttonOK_Click(object sender, EventArgs e)
        {
            // Reset first, so an OK that fails validation leaves SaveOnly false.
            SaveOnly = false;
            SaveForm(false);
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            SaveOnly = false;
            SaveForm(true);
        }

        /// <summary>
        /// Runs for both OK and Print. Nothing is saved unless ValidateQRBill passes and
        /// CreateOrUpdateQrInvoice succeeds.
        /// </summary>
        private void SaveForm(bool print)
        {
            if (ValidateQRBill())
            {
                // If no debtor address is present, the address type and country code are cleared.
                // Otherwise the "CH" default set by the constructor would be the only debtor data
                // left.
                if (IsAddressEmpty(plzAddressBy))
                {
                    DlgMgr.QRCode.Debitor.AddressType = "";
                    DlgMgr.QRCode.Debitor.CountryCode = "";
                }
                // ReferenceType is copied before saving so callers can read it after the dialog
                // closes.
                ReferenceType = DlgMgr.QRCode.PaymentReference.ReferenceType;
                // On failure the dialog stays open, DialogResult is not set and SaveOnly stays
                // false.
                if (!DlgMgr.CreateOrUpdateQrInvoice(this, typeOfCreation)) return;
                if (print)
                {
                    SaveOnly = false;
                }
                else
                {
                    // SaveOnly is true after OK and false after Print, and is set before
                    // DialogResult. Hide is used instead of Close, so the caller can still read
                    // the form's properties.
                    SaveOnly = true;
                }
                // For a form shown with ShowDialog, setting DialogResult already ends the modal
                // loop. Hide then hides it in either case.
                DialogResult = DialogResult.OK;
                Hide();
            }
        }



        /// <summary>
        /// A box whose address fails IsValid(false) counts as empty, even if some fields, such as
        /// only a name, are filled.
        /// </summary>
        private bool IsAddressEmpty(TBAddress plz)
        {
            if (plz == null || plz.Address == null || !plz.Address.IsValid(false))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Closes with OK without validating or saving anything. Nothing in this form calls it.
        /// </summary>
        protected void SaveQRStandingOrder()
        {
            DialogResult = DialogResult.OK;
            Hide();
        }

        /// <summary>
        /// CheckAddresses runs first so the debtor and creditor error flags match the current
        /// address boxes. The checks run in a fixed order, and the first failure shows a balloon on
        /// its control and returns false.
        /// </summary>
        protected bool ValidateQRBill()
        {
            CheckAddresses(CheckAddressTypes.CheckAll);

            // The template name and description are checked for special characters before any
            // payment field.
            if (!ValidationRules.ValidateSpecialCharacters(txtTempName.Text))
            {
                Shared.GUI.Controls.Balloon.Instance.ShowBalloonMessage(this, Strings.ErrorQRGeneralSpecialChars, txtTempName);
                return false;
            }

            if (!ValidationRules.ValidateSpecialCharacters(txtInvDescription.Text))
            {
                Shared.GUI.Controls.Balloon.Instance.ShowBalloonMessage(this, Strings.ErrorQRGeneralSpecialChars, txtInvDescription);
                return false;
            }

            if (errorCurrencyCode)
            {
                Shared.GUI.Controls.Balloon.Instance.ShowBalloonMessage(this, PCPayments.Strings.ErrorQRCurrencyCode, cmbCurrency);
                return false;
            }

            // Both the raw text and the amount flag are checked.
            if (!ValidationRules.ValidateAmount(textBoxAmount.Text, true) || errorAmount)
            {
                Shared.GUI.Controls.Balloon.Instance.ShowBalloonMessage(this, PCPayments.Strings.String53, textBoxAmount);
                return false;
            }

            // The IBAN checks below use the trimmed box text, not the IBAN stored in the code.
            var searchText = tbQRIBAN.Text?.Trim();
            if (string.IsNullOrEmpty(searchText))
            {
                Shared.GUI.Controls.Balloon.Instance.ShowBalloonMessage(this, PCPayments.Strings.ErrorQRIban, tbQRIBAN);
                return false;
            }

            // A "QRR" reference needs a QR-IBAN.
            if ((!searchText.IsSwissQRIBAN()) && DlgMgr.QRCode.PaymentReference.ReferenceType == "QRR")
            {
                Shared.GUI.Controls.Balloon.Instance.ShowBalloonMessage(this, PCPayments.Strings.ErrorQRIban, tbQRIBAN);
                return false;
            }

            // Without a Swiss IBAN, neither a "SCOR" nor a "NON" reference is accepted.
            if (!searchText.IsSwissIBAN())
            {
                if (DlgMgr.QRCode.PaymentReference.ReferenceType == "SCOR")
                {
                    Shared.GUI.Controls.Balloon.Instance.ShowBalloonMessage(this, PCPayments.Strings.String55, tbQRIBAN);
                    return false;
                }

                if (DlgMgr.QRCode.PaymentReference.ReferenceType == "NON")
                {
                    Shared.GUI.Controls.Balloon.Instance.ShowBalloonMessage(this, PCPayments.Strings.String55, tbQRIBAN);
                    return false;
                }
            }

            // A Swiss IBAN that is not a QR-IBAN cannot carry a "QRR" reference. This gets its own
            // message.
            if (searchText.IsSwissIBAN() && !searchText.IsSwissQRIBAN() && DlgMgr.QRCode.PaymentReference.ReferenceType == "QRR")
            {
                Shared.GUI.Controls.Balloon.Instance.ShowBalloonMessage(this, PCPayments.Strings.ErrorIbanWithQRRef, tbQRIBAN);
                return false;
            }

            // This catches the remaining cases without a Swiss IBAN. For example, a foreign IBAN
            // with "QRR" or "SCOR" has already failed above, and any other type fails here.
            if (!searchText.IsSwissIBAN())
            {
                Shared.GUI.Controls.Balloon.Instance.ShowBalloonMessage(this, PCPayments.Strings.ErrorQRIban, tbQRIBAN);
                return false;
            }

            // A QR-IBAN needs a valid QR reference. For any other IBAN this check is ignored here.
            if (!ValidationRules.ValidateQRReferenceNumber(tbReferenzNr.Text) || errorReference)
            {
                if (searchText.IsSwissQRIBAN())
                {
                    Shared.GUI.Controls.Balloon.Instance.ShowBalloonMessage(this, PCPayments.Strings.ErrorQRReferenceNumber, tbReferenzNr);
                    return false;
                }
            }

            // With a plain Swiss IBAN the reference may be empty. If it is not empty, it must be a
            // valid creditor reference.
            if (!ValidationRules.ValidateReferenceNumber(tbReferenzNr.Text) || errorReference)
            {
                if (searchText.IsSwissIBAN() && !searchText.IsSwissQRIBAN())
                {
                    if (string.IsNullOrEmpty(tbReferenzNr.Text))
                    {

                    }
                    else
                    {
                        Shared.GUI.Controls.Balloon.Instance.ShowBalloonMessage(this, PCPayments.Strings.ErrorSCORReferenceNumberInvalid, tbReferenzNr);
                        return false;
                    }
                }
            }

            // A valid creditor reference together with a QR-IBAN is rejected.
            if (ValidationRules.ValidateReferenceNumber(tbReferenzNr.Text) && searchText.IsSwissQRIBAN())
            {
                if (!string.IsNullOrEmpty(tbReferenzNr.Text))
                {
                    Shared.GUI.Controls.Balloon.Instance.ShowBalloonMessage(this, PCPayments.Strings.ErrorSCORReferenceNumber, tbReferenzNr);
                    return false;
                }
            }

            // A QR-IBAN always needs a reference.
            if (string.IsNullOrEmpty(tbReferenzNr.Text) && searchText.IsSwissQRIBAN())
            {
                Shared.GUI.Controls.Balloon.Instance.ShowBalloonMessage(this, PCPayments.Strings.ErrorNONEReferenceNumber, tbReferenzNr);
                return false;
            }

            // The debtor is optional. Its errors block saving only when the box holds an address
            // that passes IsValid(true).
            if (plzAddressBy.Address.IsValid(true))
            {
                if (errorAddressDebitor)
                {
                    Shared.GUI.Controls.Balloon.Instance.ShowBalloonMessage(this, PCPayments.Strings.ErrorQRAddress, plzAddressBy);
                    return false;
                }
            }

            // The creditor is required, so its flag blocks saving in every case.
            if (errorAddressCreditor)
            {
                Shared.GUI.Controls.Balloon.Instance.ShowBalloonMessage(this, PCPayments.Strings.ErrorQRAddress, plzAddressTo);
                return false;
            }

            // Additional info is checked last, so balloons for earlier fields take precedence.
            if (!ValidationRules.ValidateAdditionalInfo(textBoxAdditionalInfo.Text) || errorAdditionalInfo)
            {
                Shared.GUI.Controls.Balloon.Instance.ShowBalloonMessage(this, PCPayments.Strings.ErrorQRAdditionalInfo, textBoxAdditionalInfo);
                return false;
            }

            return true;
        }

        #endregion Eingabe-Formular-System-Methoden

        /// <summary>
        /// The two series options exclude each other. Clearing cbListSeries first runs its own
        /// handler, which resets the buttons. The lines below then set the final state from this
        /// box.
        /// </summary>
        private void cbSeries_CheckedChanged_1(object sender, EventArgs e)
        {
            if (cbSeries.Checked && cbListSeries.Checked)
            {
                cbListSeries.Checked = false;
            }

            // For example, a JSON null read by the QrInvoice constructor leaves this null, and
            // then only the buttons are updated.
            if (QrInvoiceSeries != null)
            {
                QrInvoiceSeries.InvoiceSeriesEnabled = cbSeries.Checked;
            }

            btnPrint.Visible = !cbSeries.Checked;

            if (cbSeries.Checked)
            {
                buttonOK.Text = Strings.QrInvoiceTextNext;
            }
            else
            {
                buttonOK.Text = Strings.QrInvoiceTextSave;
            }
        }

        private void pbInfo_Click(object sender, EventArgs e)
        {
            // The info dialog is disposed as soon as it closes.
            using (var qrDialogMsg = new DlgQrInfoMsgBox())
            {
                qrDialogMsg.ShowDialog();
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Hands the help page to the shell, which opens it with the default handler.
            Process.Start("https://www.vendor.example/qrrechnung");
        }

        private void btnImportListInfo_Click(object sender, EventArgs e)
        {
            // Opens the page about external lists in the same way as the help button.
            Process.Start("https://www.vendor.example/externenliste");
        }

        /// <summary>
        /// This mirrors cbSeries_CheckedChanged_1. Unchecking cbSeries runs its handler first, and
        /// this box's state then decides Print visibility and the OK text.
        /// </summary>
        private void cbListSeries_CheckedChanged(object sender, EventArgs e)
        {
            if (cbListSeries.Checked && cbSeries.Checked)
            {
                cbSeries.Checked = false;
            }

            if (QrInvoiceSeries != null)
            {
                QrInvoiceSeries.InvoiceListSeriesEnabled = cbListSeries.Checked;
            }

            btnPrint.Visible = !cbListSeries.Checked;

            if (cbListSeries.Checked)
            {
                buttonOK.Text = Strings.QrInvoiceTextNext;
            }
            else
            {
                buttonOK.Text = Strings.QrInvoiceTextSave;
            }
        }

        #region Designer

        /// <summary>
        /// Dispose checks this for null. The InitializeComponent shown here never assigns it.
        /// </summary>
        private IContainer components;
        public PictureBox pictureBoxQRCode;
        public GlassButton buttonCancel;
        public GlassButton buttonOK;
        public Panel panelDebitorAccount;
        public Panel panel1;
        public Label labelAmount;
        public Label labelCurrency;
        /// <summary>
        /// Amount box, committed to the model in TextBoxAmount_Leave.
        /// </summary>
        public TBBetrag textBoxAmount;
        public Label labelTermin;
        public DateTimePicker dateTimeTermin;
        public Panel panelCurrencyAmount;
        public Label labelTitle;
        /// <summary>
        /// The creditor box, created with true, while the debtor box is created with false. Both
        /// are created again inside InitializeComponent.
        /// </summary>
        public TBAddress plzAddressTo;
        public TBAddress plzAddressBy;
        public Label lblPayableTo;
        public Label lblPayableBy;
        public Label lblQRIBANName;
        /// <summary>
        /// The IBAN box, upper-cased and alphanumeric. Its text drives reference type, beneficiary
        /// lookup and the IBAN checks in ValidateQRBill.
        /// </summary>
        public TBNumber tbQRIBAN;
        public Label lblRefNum;
        /// <summary>
        /// The reference box. Its text is validated directly in ValidateQRBill and completed by
        /// TbReferenzNr_LostFocus.
        /// </summary>
        public TBReferenz tbReferenzNr;
        public TextBox textBoxAdditionalInfo;
        public Label labelAdditionalInfo;
        public Panel panelAdditionalInfo;
        public Button btnPayableBySearch;
        public Button btnPayableToSearch;
        public CBCurrencies cmbCurrency;
        private TextBox txtInvDescription;
        private Label label3;
        private TextBox txtInvNumber;
        private Label label2;
        private TextBox txtTempName;
        private Label label1;
        /// <summary>
        /// Due period in days. Callers read it through InvoiceDueDatePeriod.
        /// </summary>
        private NumericUpDown numDueDate;
        private Label label4;
        /// <summary>
        /// The single-series option. Its handler excludes cbListSeries and hides Print while it is
        /// checked.
        /// </summary>
        private CheckBox cbSeries;
        public GlassButton btnHelp;
        private PictureBox pbInfo;
        public GlassButton btnPrint;
        private GroupBox gbSeries;
        /// <summary>
        /// The list-series option, mutually exclusive with cbSeries through the two CheckedChanged
        /// handlers.
        /// </summary>
        private CheckBox cbListSeries;
        private PictureBox btnImportListInfo;

        /// <summary>
        /// Disposes the component container first, then lets the base form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The due period runs from 0 to 366 days with a default of 20. The amount box allows two
        /// decimals and no negative values.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(DlgSwissQRCodeInvoice));
            var structuredAddress1 = new StructuredAddress();
            var structuredAddress2 = new StructuredAddress();
            this.pictureBoxQRCode = new PictureBox();
            this.buttonCancel = new GlassButton();
            this.buttonOK = new GlassButton();
            this.panelDebitorAccount = new Panel();
            this.gbSeries = new GroupBox();
            this.btnImportListInfo = new PictureBox();
            this.cbSeries = new CheckBox();
            this.cbListSeries = new CheckBox();
            this.numDueDate = new NumericUpDown();
            this.label4 = new Label();
            this.txtInvDescription = new TextBox();
            this.label3 = new Label();
            this.txtInvNumber = new TextBox();
            this.label2 = new Label();
            this.txtTempName = new TextBox();
            this.label1 = new Label();
            this.dateTimeTermin = new DateTimePicker();
            this.labelTermin = new Label();
            this.panel1 = new Panel();
            this.btnPrint = new GlassButton();
            this.pbInfo = new PictureBox();
            this.btnHelp = new GlassButton();
            this.btnPayableToSearch = new Button();
            this.btnPayableBySearch = new Button();
            this.textBoxAdditionalInfo = new TextBox();
            this.panelAdditionalInfo = new Panel();
            this.labelAdditionalInfo = new Label();
            this.lblRefNum = new Label();
            this.tbReferenzNr = new TBReferenz();
            this.lblQRIBANName = new Label();
            this.tbQRIBAN = new TBNumber();
            this.plzAddressTo = new TBAddress(true);
            this.plzAddressBy = new TBAddress(false);
            this.lblPayableTo = new Label();
            this.lblPayableBy = new Label();
            this.labelTitle = new Label();
            this.textBoxAmount = new TBBetrag();
            this.panelCurrencyAmount = new Panel();
            this.cmbCurrency = new CBCurrencies();
            this.labelAmount = new Label();
            this.labelCurrency = new Label();
            ((ISupportInitialize)this.pictureBoxQRCode).BeginInit();
            this.panelDebitorAccount.SuspendLayout();
            this.gbSeries.SuspendLayout();
            ((ISupportInitialize)this.btnImportListInfo).BeginInit();
            ((ISupportInitialize)this.numDueDate).BeginInit();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)this.pbInfo).BeginInit();
            this.panelAdditionalInfo.SuspendLayout();
            this.panelCurrencyAmount.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxQRCode
            // 
            resources.ApplyResources(this.pictureBoxQRCode, "pictureBoxQRCode");
            this.pictureBoxQRCode.BorderStyle = BorderStyle.FixedSingle;
            this.pictureBoxQRCode.Name = "pictureBoxQRCode";
            this.pictureBoxQRCode.TabStop = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // panelDebitorAccount
            // 
            this.panelDebitorAccount.BorderStyle = BorderStyle.FixedSingle;
            this.panelDebitorAccount.Controls.Add(this.gbSeries);
            this.panelDebitorAccount.Controls.Add(this.numDueDate);
            this.panelDebitorAccount.Controls.Add(this.label4);
            this.panelDebitorAccount.Controls.Add(this.txtInvDescription);
            this.panelDebitorAccount.Controls.Add(this.label3);
            this.panelDebitorAccount.Controls.Add(this.txtInvNumber);
            this.panelDebitorAccount.Controls.Add(this.label2);
            this.panelDebitorAccount.Controls.Add(this.txtTempName);
            this.panelDebitorAccount.Controls.Add(this.label1);
            this.panelDebitorAccount.Controls.Add(this.dateTimeTermin);
            this.panelDebitorAccount.Controls.Add(this.labelTermin);
            resources.ApplyResources(this.panelDebitorAccount, "panelDebitorAccount");
            this.panelDebitorAccount.Name = "panelDebitorAccount";
            // 
            // gbSeries
            // 
            this.gbSeries.Controls.Add(this.btnImportListInfo);
            this.gbSeries.Controls.Add(this.cbSeries);
            this.gbSeries.Controls.Add(this.cbListSeries);
            resources.ApplyResources(this.gbSeries, "gbSeries");
            this.gbSeries.Name = "gbSeries";
            this.gbSeries.TabStop = false;
            // 
            // btnImportListInfo
            // 
            resources.ApplyResources(this.btnImportListInfo, "btnImportListInfo");
            this.btnImportListInfo.Name = "btnImportListInfo";
            this.btnImportListInfo.TabStop = false;
            this.btnImportListInfo.Click += new EventHandler(this.btnImportListInfo_Click);
            // 
            // cbSeries
            // 
            resources.ApplyResources(this.cbSeries, "cbSeries");
            this.cbSeries.Name = "cbSeries";
            this.cbSeries.UseVisualStyleBackColor = true;
            this.cbSeries.CheckedChanged += new EventHandler(this.cbSeries_CheckedChanged_1);
            // 
            // cbListSeries
            // 
            resources.ApplyResources(this.cbListSeries, "cbListSeries");
            this.cbListSeries.Name = "cbListSeries";
            this.cbListSeries.UseVisualStyleBackColor = true;
            this.cbListSeries.CheckedChanged += new EventHandler(this.cbListSeries_CheckedChanged);
            // 
            // numDueDate
            // 
            resources.ApplyResources(this.numDueDate, "numDueDate");
            this.numDueDate.Maximum = new decimal(new int[] { 366, 0, 0, 0 });
            this.numDueDate.Name = "numDueDate";
            this.numDueDate.Value = new decimal(new int[] { 20, 0, 0, 0 });
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // txtInvDescription
            // 
            resources.ApplyResources(this.txtInvDescription, "txtInvDescription");
            this.txtInvDescription.Name = "txtInvDescription";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // txtInvNumber
            // 
            resources.ApplyResources(this.txtInvNumber, "txtInvNumber");
            this.txtInvNumber.Name = "txtInvNumber";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // txtTempName
            // 
            resources.ApplyResources(this.txtTempName, "txtTempName");
            this.txtTempName.Name = "txtTempName";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // dateTimeTermin
            // 
            this.dateTimeTermin.Format = DateTimePickerFormat.Short;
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
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.btnPrint);
            this.panel1.Controls.Add(this.pbInfo);
            this.panel1.Controls.Add(this.btnHelp);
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
            // btnPrint
            // 
            resources.ApplyResources(this.btnPrint, "btnPrint");
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Click += new EventHandler(this.btnPrint_Click);
            // 
            // pbInfo
            // 
            resources.ApplyResources(this.pbInfo, "pbInfo");
            this.pbInfo.Name = "pbInfo";
            this.pbInfo.TabStop = false;
            this.pbInfo.Click += new EventHandler(this.pbInfo_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Click += new EventHandler(this.btnHelp_Click);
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
            this.btnPayableToSearch.Click += new EventHandler(this.btnPayableToSearch_Click);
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
            this.btnPayableBySearch.Click += new EventHandler(this.btnPayableBySearch_Click);
            // 
            // textBoxAdditionalInfo
            // 
            this.textBoxAdditionalInfo.BackColor = System.Drawing.Color.White;
            this.textBoxAdditionalInfo.BorderStyle = BorderStyle.None;
            resources.ApplyResources(this.textBoxAdditionalInfo, "textBoxAdditionalInfo");
            this.textBoxAdditionalInfo.Name = "textBoxAdditionalInfo";
            // 
            // panelAdditionalInfo
            // 
            this.panelAdditionalInfo.BackColor = System.Drawing.Color.White;
            this.panelAdditionalInfo.BorderStyle = BorderStyle.FixedSingle;
            this.panelAdditionalInfo.Controls.Add(this.labelAdditionalInfo);
            resources.ApplyResources(this.panelAdditionalInfo, "panelAdditionalInfo");
            this.panelAdditionalInfo.Name = "panelAdditionalInfo";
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
            this.tbReferenzNr.CharacterCasing = CharacterCasing.Upper;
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
            this.tbQRIBAN.AcceptedKeys = TBNumber.AcceptedKeysEnum.AlphaNumeric;
            this.tbQRIBAN.CharacterCasing = CharacterCasing.Upper;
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
            structuredAddress1.BuildingNumber = "";
            structuredAddress1.CountryCode = "";
            structuredAddress1.Name = "";
            structuredAddress1.PostCode = "";
            structuredAddress1.StreetName = "";
            structuredAddress1.TownName = "";
            structuredAddress1.Type = AddressType.Structured;
            this.plzAddressTo.Address = structuredAddress1;
            this.plzAddressTo.BackColor = System.Drawing.SystemColors.Window;
            this.plzAddressTo.CountryCode = "";
            resources.ApplyResources(this.plzAddressTo, "plzAddressTo");
            this.plzAddressTo.Name = "plzAddressTo";
            // 
            // plzAddressBy
            // 
            structuredAddress2.BuildingNumber = "";
            structuredAddress2.CountryCode = "";
            structuredAddress2.Name = "";
            structuredAddress2.PostCode = "";
            structuredAddress2.StreetName = "";
            structuredAddress2.TownName = "";
            structuredAddress2.Type = AddressType.Structured;
            this.plzAddressBy.Address = structuredAddress2;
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
            this.textBoxAmount.BetragDecimal = new decimal(new int[] { 0, 0, 0, 131072 });
            resources.ApplyResources(this.textBoxAmount, "textBoxAmount");
            this.textBoxAmount.Name = "textBoxAmount";
            this.textBoxAmount.Tag = "0.00";
            // 
            // panelCurrencyAmount
            // 
            this.panelCurrencyAmount.BackColor = System.Drawing.Color.White;
            this.panelCurrencyAmount.BorderStyle = BorderStyle.FixedSingle;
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
            // DlgSwissQRCodeInvoice
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.panelDebitorAccount);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgSwissQRCodeInvoice";
            this.SizeGripStyle = SizeGripStyle.Hide;
            ((ISupportInitialize)this.pictureBoxQRCode).EndInit();
            this.panelDebitorAccount.ResumeLayout(false);
            this.panelDebitorAccount.PerformLayout();
            this.gbSeries.ResumeLayout(false);
            ((ISupportInitialize)this.btnImportListInfo).EndInit();
            ((ISupportInitialize)this.numDueDate).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)this.pbInfo).EndInit();
            this.panelAdditionalInfo.ResumeLayout(false);
            this.panelAdditionalInfo.PerformLayout();
            this.panelCurrencyAmount.ResumeLayout(false);
            this.panelCurrencyAmount.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion Designer
    }
}
