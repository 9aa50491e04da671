/*
 * Shows a Swiss QR bill as a modal payment dialog. The QR payment part appears as disabled fields
 * with a rendered QR image, and a side panel lets the user set the debit account, due date,
 * booking text, amount and accounting options. All payment state lives in a SwissQRCodeDlgMgr
 * built in the constructor: event handlers write control values into it, and the Update methods
 * read them back into the controls. Load fills the accounts, then runs the update, layout and
 * rendering steps in a fixed order. OK validates the input, may ask for a payment list and saves
 * through the manager.
 */
using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI;
using ZalroRix.Shared.QRCoder;
using ZalroRix.Shared.SwissQRCode;
using SELLAZA.CoreLib;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    /// <summary>
    /// #18710
    /// #18583
    /// Summary description for DlgSwissQRCode.
    /// </summary>
    public class DlgSwissQRCode : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Fixed at construction, and only the public overload taking a payment id can set it to
        /// true. When true, DisableSubControls locks the editable settings and buttonOK_Click
        /// reports Cancel without saving.
        /// </summary>
        private bool ReadOnly { get; set; }

        /// <summary>
        /// All three ids are empty here, so the private constructor takes the payment-list branch
        /// with empty list ids, and the dialog stays editable.
        /// </summary>
        public DlgSwissQRCode(SwissQRCode qrCode) : this(qrCode, Guid.Empty, Guid.Empty, Guid.Empty, false, null) { }

        /// <summary>
        /// Opens the QR bill for a payment id. This is the only constructor that can make the
        /// dialog read-only.
        /// </summary>
        public DlgSwissQRCode(SwissQRCode qrCode, Guid paymentId, bool readOnly, string bookingText) : this(qrCode, paymentId, Guid.Empty, Guid.Empty, readOnly, bookingText)
        {
        }

        /// <summary>
        /// Opens the QR bill for an entry of a payment list. The payment id stays empty, so the
        /// list-based manager is built, and the dialog is always editable.
        /// </summary>
        public DlgSwissQRCode(SwissQRCode qrCode, Guid paymentListId, Guid paymentListItemId, string bookingText) : this(qrCode, Guid.Empty, paymentListId, paymentListItemId, false, bookingText)
        { }

        /// <summary>
        /// A non-empty payment id wins over the list ids when choosing the manager constructor.
        /// DlgMgr is created before InitializeComponent, and all handler wiring follows
        /// InitializeComponent because the controls only exist after it.
        /// </summary>
        private DlgSwissQRCode(SwissQRCode qrCode, Guid paymentId, Guid paymentListId, Guid paymentListItemId, bool readOnly, string bookingText)
        {
            ReadOnly = readOnly;

            if (paymentId != Guid.Empty)
                DlgMgr = new SwissQRCodeDlgMgr(qrCode, paymentId, bookingText);
            else
                DlgMgr = new SwissQRCodeDlgMgr(qrCode, paymentListId, paymentListItemId, bookingText);

            this.InitializeComponent();

            Load += new EventHandler(DlgSwissQRCode_Load);

            #region BelastungskontoControl Event Handler
            // These settings run after InitializeComponent, so they override its designer values
            // for this combo: ShowTypes widens from saldo accounts to payment and saldo accounts,
            // and AddNewAccountMember is turned off. FillCombo comes after them, so the list is
            // built with the final filters.
            comboBoxBelastungskonto.BackColor = System.Drawing.Color.Transparent;
            comboBoxBelastungskonto.BankClearingNo = null;
            comboBoxBelastungskonto.SelectedAccount = "";
            comboBoxBelastungskonto.SelectedAccountId = new System.Guid("00000000-0000-0000-0000-000000000000");
            comboBoxBelastungskonto.ShowAccountsWithEsrInfo = true;
            comboBoxBelastungskonto.ShowTypes = DebitAccountType.PaymentAccount | DebitAccountType.SaldoAccount;
            comboBoxBelastungskonto.Combobox.DropDownStyle = ComboBoxStyle.Simple;
            comboBoxBelastungskonto.AddNewAccountMember = false;
            comboBoxBelastungskonto.FillCombo();
            // Three combo events plus Leave all route into ComboBoxBelastungskonto_Leave, so the
            // manager's account follows the combo on every edit, not only when focus moves away.
            comboBoxBelastungskonto.Combobox.TextUpdate += new System.EventHandler(this.ComboBoxBelastungskonto_TextUpdate);
            comboBoxBelastungskonto.Combobox.SelectedValueChanged += new System.EventHandler(this.ComboBoxBelastungskonto_SelectedValueChanged);
            comboBoxBelastungskonto.Combobox.SelectedIndexChanged += new System.EventHandler(this.ComboBoxBelastungskonto_SelectedIndexChanged);
            comboBoxBelastungskonto.Leave += new System.EventHandler(this.ComboBoxBelastungskonto_Leave);
            #endregion

            // The amount is committed to the QR code only on Leave. Before that, OnlyDecimal
            // filters each keystroke.
            textBoxAmount.Leave += new System.EventHandler(this.TextBoxAmount_Leave);
            textBoxAmount.KeyPress += new KeyPressEventHandler(this.OnlyDecimal);
            dateTimeTermin.ValueChanged += new System.EventHandler(this.DateTimeTermin_ValueChanged);

            // All four booking-text events share one handler, so typing, picking and leaving all
            // store the text the same way.
            comboBoxBuchungstext.SelectedIndexChanged += new System.EventHandler(this.ComboBoxBuchungstext_SelectedIndexChanged);
            comboBoxBuchungstext.SelectedValueChanged += new System.EventHandler(this.ComboBoxBuchungstext_SelectedValueChanged);
            comboBoxBuchungstext.Leave += new System.EventHandler(this.ComboBoxBuchungstext_Leave);
            comboBoxBuchungstext.TextUpdate += new System.EventHandler(this.ComboBoxBuchungstext_TextUpdate);

            // When the user may not use FIBU, both the checkbox and the FIBU data button start
            // disabled. CheckFibuAndHouseholding applies this again on Load.
            checkBoxFIBUNachfuehren.Enabled = DlgMgr.UserCanUseFIBU;
            if (!checkBoxFIBUNachfuehren.Enabled)
            {
                buttonFUBUDaten.Enabled = false;
            }
            // The checked state is loaded before the CheckedChanged handler is attached, so this
            // assignment does not write back into DlgMgr.
            checkBoxFIBUNachfuehren.Checked = DlgMgr.BookPaymentInFinancialAccounting;
            checkBoxFIBUNachfuehren.CheckedChanged += new EventHandler(this.CheckBoxFIBUNachfuehren_CheckedChanged);
            checkBoxZahlungslisteSpeichern.CheckedChanged += new EventHandler(this.CheckBoxZahlungslisteSpeichern_CheckedChanged);
            checkBoxSaldoverlaufBeruecksichtigen.CheckedChanged += new EventHandler(this.CheckBoxSaldoverlaufBeruecksichtigen_CheckedChanged);

            // Error Mgmt.
            CreateErrorProviders();
        }

        #region Events
        /// <summary>
        /// Order matters here. Accounts are filled before the manager's account is placed in the
        /// combo, and values are written before errors are computed. CheckFibuAndHouseholding runs
        /// last, so its recalculation of the FIBU controls overrides what DisableSubControls set.
        /// </summary>
        private void DlgSwissQRCode_Load(object sender, EventArgs e)
        {
            // The manager fills its accounts before its DebitorAccount is read on the next line.
            DlgMgr.FillDebitorAccounts(null); // #18989
            SetDebitAccount(DlgMgr.DebitorAccount);
            dateTimeTermin.Value = DlgMgr.DueDate;

            UpdateLabels();
            UpdateValues();
            UpdateErrors();
            DisableSubControls();
            RenderQRCode();
            HideEmptyBoxes();
            CheckFibuAndHouseholding();
        }

        /// <summary>
        /// Each of the three checkbox handlers copies the checked state into the manager. They also
        /// fire when UpdateValues or CheckFibuAndHouseholding assign a different Checked value.
        /// </summary>
        private void CheckBoxSaldoverlaufBeruecksichtigen_CheckedChanged(object sender, EventArgs e)
        {
            DlgMgr.UseInHousehold = checkBoxSaldoverlaufBeruecksichtigen.Checked;
        }
        private void CheckBoxZahlungslisteSpeichern_CheckedChanged(object sender, EventArgs e)
        {
            DlgMgr.SavwelleTroInPaymentList = checkBoxZahlungslisteSpeichern.Checked;
        }
        private void CheckBoxFIBUNachfuehren_CheckedChanged(object sender, EventArgs e)
        {
            DlgMgr.BookPaymentInFinancialAccounting = checkBoxFIBUNachfuehren.Checked;
            // The FIBU data button is usable only while FIBU booking is on and the dialog is
            // editable. For example, checked but read-only gives a disabled button.
            buttonFUBUDaten.Enabled = checkBoxFIBUNachfuehren.Checked && !ReadOnly;
        }

        /// <summary>
        /// The household checkbox gets the manager's value even when it is hidden, so
        /// UseInHousehold is kept either way. Without the FibuBookings feature, the FIBU controls
        /// are hidden but the manager's BookPaymentInFinancialAccounting flag is left unchanged.
        /// </summary>
        private void CheckFibuAndHouseholding()
        {
            checkBoxSaldoverlaufBeruecksichtigen.Checked = DlgMgr.UseInHousehold;
            checkBoxSaldoverlaufBeruecksichtigen.Visible = UserContext.Instance.IsHouseHoldFeatureAndComponentEnabled();


            #region Fibu-Nachführung
            if (UserContext.Instance.IsEnabled(Feature.FibuBookings))
            {
                if (!DlgMgr.UserCanUseFIBU)
                {
                    // Unchecking fires CheckBoxFIBUNachfuehren_CheckedChanged only if the box was
                    // checked. The explicit flag assignment below also clears the manager when the
                    // box was already unchecked.
                    checkBoxFIBUNachfuehren.Checked = false;
                    DlgMgr.BookPaymentInFinancialAccounting = false;
                    checkBoxFIBUNachfuehren.Enabled = false;
                    return;
                }
                checkBoxFIBUNachfuehren.Checked = DlgMgr.BookPaymentInFinancialAccounting;
                // Called directly because assigning an unchanged Checked value raises no event.
                // This keeps the FIBU button in step with the checkbox and ReadOnly in every case.
                CheckBoxFIBUNachfuehren_CheckedChanged(null, new System.EventArgs());
            }
            else
            {
                checkBoxFIBUNachfuehren.Visible = false;
                buttonFUBUDaten.Visible = false;
            }
            #endregion
        }

        /// <summary>
        /// Reads the account shown in the combo. Text that is not a Swiss IBAN is ignored: DlgMgr keeps its
        /// previous account and errors are not refreshed. Empty text clears the account.
        /// </summary>
        private void ComboBoxBelastungskonto_Leave(object sender, System.EventArgs e)
        {
            // old is compared at the end, so errors are recomputed only when the stored account
            // actually changed. For example, re-selecting the same IBAN triggers no refresh.
            var old = DlgMgr.DebitorAccount;
            var newValue = comboBoxBelastungskonto.SelectedAccount;
            if (!String.IsNullOrEmpty(newValue))
            {
                if (!IBANFunc.IsSwissIBAN(newValue)) return;
                DlgMgr.DebitorAccount = newValue;
                // SetAccountDescription takes no argument, so it is called after the account is
                // stored and before AccountDescription is read for the label.
                DlgMgr.SetAccountDescription();
                labelDescription.Text = DlgMgr.AccountDescription;
            }
            else
            {
                DlgMgr.DebitorAccount = string.Empty;
                DlgMgr.SetAccountDescription();
                labelDescription.Text = DlgMgr.AccountDescription;
            }
            if (old != DlgMgr.DebitorAccount)
            {
                UpdateErrors();
            }
        }

        /// <summary>
        /// Because keystrokes go through the Leave logic, each partial entry is tested with
        /// IsSwissIBAN. Until the text forms a Swiss IBAN, the manager keeps the previous account.
        /// </summary>
        private void ComboBoxBelastungskonto_TextUpdate(object sender, System.EventArgs e) => ComboBoxBelastungskonto_Leave(null, null);

        private void ComboBoxBelastungskonto_SelectedValueChanged(object sender, System.EventArgs e) => ComboBoxBelastungskonto_Leave(null, null);

        private void ComboBoxBelastungskonto_SelectedIndexChanged(object sender, System.EventArgs e) => ComboBoxBelastungskonto_Leave(null, null);

        private void ComboBoxBuchungstext_TextUpdate(object sender, System.EventArgs e) => ComboBoxBuchungstext_SelectedValueChanged(null, null);
        private void ComboBoxBuchungstext_Leave(object sender, System.EventArgs e) => ComboBoxBuchungstext_SelectedValueChanged(null, null);

        private void ComboBoxBuchungstext_SelectedValueChanged(object sender, System.EventArgs e)
        {
            // Null or empty text is stored as string.Empty, so this handler never passes null to
            // BookingText.
            if (!string.IsNullOrEmpty(this.comboBoxBuchungstext.Text))
            {
                DlgMgr.BookingText = comboBoxBuchungstext.Text;
            }
            else
            {
                DlgMgr.BookingText = string.Empty;
            }
        }
        private void ComboBoxBuchungstext_SelectedIndexChanged(object sender, System.EventArgs e) => ComboBoxBuchungstext_SelectedValueChanged(null, null);

        private void DateTimeTermin_ValueChanged(object sender, System.EventArgs e)
         => DlgMgr.DueDate = dateTimeTermin.Value;

        /// <summary>
        /// Opens the account selector with a null first argument and the CreditCard account type.
        /// Only an OK result passes the chosen number to SetDebitAccount; any other result changes
        /// nothing.
        /// </summary>
        private void btnSelectDebitAccount_Click(object sender, EventArgs e)
        {
            DlgSelectDebitAccount dlg = new DlgSelectDebitAccount(null, DebitAccountType.CreditCard);
            var res = dlg.ShowDialog();
            if (res == System.Windows.Forms.DialogResult.OK)
            {
                SetDebitAccount(dlg.SelectedAccountNr);
            }
        }

        /// <summary>
        /// Called on Load with the manager's own account and after the selector dialog; null or
        /// empty input is ignored. Both the combo's current text and the new account go through
        /// DisplayFormat before comparing, so two spellings that format alike count as unchanged. A
        /// non-empty value that is not a Swiss IBAN stores nothing, but still refreshes errors when
        /// its display form differs from the combo.
        /// </summary>
        private void SetDebitAccount(string account)
        {
            if (string.IsNullOrEmpty(account)) return;
            var old = IBANFunc.DisplayFormat(comboBoxBelastungskonto.SelectedAccount);
            var newValue = IBANFunc.DisplayFormat(account);
            if (!String.IsNullOrEmpty(newValue))
            {
                if (IBANFunc.IsSwissIBAN(newValue))
                {
                    DlgMgr.DebitorAccount = newValue;
                    // The manager and the combo both get the display-formatted value, so later
                    // Leave events compare like with like.
                    comboBoxBelastungskonto.SelectedAccount = newValue;
                    DlgMgr.SetAccountDescription();
                    labelDescription.Text = DlgMgr.AccountDescription;
                }
            }
            else
            {
                // Reached only when DisplayFormat turns a non-empty account into empty text, since
                // empty input already returned above.
                DlgMgr.DebitorAccount = string.Empty;
                comboBoxBelastungskonto.SelectedAccount = string.Empty;
                DlgMgr.SetAccountDescription();
                labelDescription.Text = DlgMgr.AccountDescription;
            }
            if (old != newValue)
            {
                UpdateErrors();
            }
        }
        #endregion Events

        #region UPDATE
        /// <summary>
        /// Texts for the settings panel come from DlgZahlung's resources under that form's control
        /// names, so these keys must match DlgZahlung. The QR payment-part labels come from Strings
        /// instead.
        /// </summary>
        private void UpdateLabels()
        {
            var resources = new ComponentResourceManager(typeof(DlgZahlung));
            this.labelTermin.Text = resources.GetString("lblTermin.Text");
            this.labelBelastungskonto.Text = resources.GetString("label3.Text");
            this.labelBezeichnung.Text = resources.GetString("label16.Text");
            this.labelBuchungstext.Text = resources.GetString("label4.Text");
            this.checkBoxZahlungslisteSpeichern.Text = resources.GetString("chbPaymentList.Text");
            this.checkBoxSaldoverlaufBeruecksichtigen.Text = resources.GetString("chbUseInBalance.Text");
            this.checkBoxFIBUNachfuehren.Text = resources.GetString("chbFibu.Text");
            this.buttonFUBUDaten.Text = resources.GetString("btnFibu.Text");

            this.labelAlternativwelleTroMethods.Text = Strings.Supported;
            this.labelCurrency.Text = Strings.Currency;
            this.labelAmount.Text = Strings.Amount;
            this.labelCreditorAccount.Text = Strings.PayableTo;
            this.labelTitle.Text = Strings.PaymentPart;
            this.labelDefinitiveCreditor.Text = Strings.InfavourOf;
            this.labelReference.Text = Strings.Reference;
            this.labelUnstructuredMsg.Text = Strings.AdditionalInformation;
            this.labelDebitor.Text = Strings.PayableBy;
        }

        /// <summary>
        /// Each provider is built once; the null checks make repeated calls harmless. This must run
        /// after InitializeComponent, because CreateErrorProvider returns null for a null control,
        /// and ClearAllErrors calls Clear on all nine providers without null checks.
        /// </summary>
        private void CreateErrorProviders()
        {
            if (errorProviderCreditor == null)
            {
                errorProviderCreditor = CreateErrorProvider(this.textBoxCreditor, ErrorIconAlignment.TopLeft);
            }
            if (errorProviderDefinitiveCreditor == null)
            {
                errorProviderDefinitiveCreditor = CreateErrorProvider(this.textBoxDefinitiveCreditor, ErrorIconAlignment.TopLeft);
            }
            if (errorProviderDebitor == null)
            {
                errorProviderDebitor = CreateErrorProvider(this.textBoxDebitor, ErrorIconAlignment.TopLeft);
            }
            if (errorProviderCurrencyCode == null)
            {
                errorProviderCurrencyCode = CreateErrorProvider(this.textBoxCurrencyCode, ErrorIconAlignment.TopLeft);
            }
            if (errorProviderAmount == null)
            {
                errorProviderAmount = CreateErrorProvider(this.textBoxAmount, ErrorIconAlignment.TopLeft);
            }
            if (errorProviderIBAN == null)
            {
                errorProviderIBAN = CreateErrorProvider(this.textBoxIBAN, ErrorIconAlignment.TopLeft);
            }
            if (errorProviderReference == null)
            {
                errorProviderReference = CreateErrorProvider(this.textBoxReference, ErrorIconAlignment.TopLeft);
            }
            if (errorProviderUnstructuredMsg == null)
            {
                errorProviderUnstructuredMsg = CreateErrorProvider(this.textBoxUnstructuredMsg, ErrorIconAlignment.TopLeft);
            }
            if (errorProviderAlternativwelleTroMethods == null)
            {
                errorProviderAlternativwelleTroMethods = CreateErrorProvider(this.textBoxAlternativwelleTroMethods, ErrorIconAlignment.TopLeft);
            }
        }

        /// <summary>
        /// Starts by clearing every icon, so errors from an earlier check do not stay on screen
        /// after the data changed.
        /// </summary>
        private void UpdateErrors()
        {
            ClearAllErrors();

            this.buttonOK.Enabled = true; // #21058

            if (this.buttonOK.Enabled != true)
            {
                string INVALID = Strings.Invalid;
                #region PAYABLE TO
                if (!DlgMgr.QRCode.Creditor.Validate())
                {
                    // Holds one localized line per broken address rule, separated by CRLF. The
                    // separator is added only when text already exists, so broken PostalCode and
                    // Town give two lines with no leading break.
                    StringBuilder sb = new StringBuilder();

                    if (DlgMgr.BrokenRules.Contains("CreditorCountryCode"))
                    {
                        sb.Append(Strings.InvalidCountryCode);
                    }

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

                    errorProviderCreditor.SetError(textBoxCreditor, sb.ToString());
                }
                #endregion
                #region IN FAVOUR OF
                // Same mapping as for the creditor, using the FinalCreditor rule names.
                if (!DlgMgr.QRCode.DefinitiveCreditor.Validate())
                {
                    StringBuilder sb = new StringBuilder();

                    if (DlgMgr.BrokenRules.Contains("FinalCreditorCountryCode"))
                    {
                        sb.Append(Strings.InvalidCountryCode);
                    }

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

                    errorProviderDefinitiveCreditor.SetError(textBoxDefinitiveCreditor, sb.ToString());
                }

                #endregion
                #region Payor
                // Same mapping again, using the Debitor rule names.
                if (!DlgMgr.QRCode.Debitor.Validate())
                {
                    StringBuilder sb = new StringBuilder();

                    if (DlgMgr.BrokenRules.Contains("DebitorCountryCode"))
                    {
                        sb.Append(Strings.InvalidCountryCode);
                    }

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

                    errorProviderDebitor.SetError(textBoxDebitor, sb.ToString());
                }

                #endregion
                #region Currency
                if (DlgMgr.BrokenRules.Contains("CurrencyCode"))
                {
                    errorProviderCurrencyCode.SetError(textBoxCurrencyCode, INVALID);
                }
                #endregion
                #region Amount
                // A blank amount string is flagged even when no Amount rule is listed.
                if (DlgMgr.BrokenRules.Contains("Amount") || string.IsNullOrWhiteSpace(DlgMgr.QRCode.PaymentInformation.Amount))
                {
                    errorProviderAmount.SetError(textBoxAmount, INVALID);
                }
                #endregion
                #region CreditorInformation
                // IBAN takes precedence: when both IBAN and IBAN_ESR are listed, only the generic
                // invalid text is shown.
                if (DlgMgr.BrokenRules.Contains("IBAN"))
                {
                    errorProviderIBAN.SetError(this.textBoxIBAN, INVALID);
                }
                else if (DlgMgr.BrokenRules.Contains("IBAN_ESR"))
                {
                    errorProviderIBAN.SetError(this.textBoxIBAN, Strings.NotEsrIBAN);
                }
                #endregion
                #region Reference
                if (DlgMgr.BrokenRules.Contains("Reference") || DlgMgr.BrokenRules.Contains("ReferenceType"))
                {
                    errorProviderReference.SetError(textBoxReference, INVALID);
                }
                #endregion
                #region AdditionalInfo
                // Any of the three additional-info rules flags the single unstructured-message
                // box.
                if (
                    DlgMgr.BrokenRules.Contains("AdditionalInfo.InvoiceInfo") ||
                    DlgMgr.BrokenRules.Contains("AdditionalInfo.UnstructuredMsg") ||
                    DlgMgr.BrokenRules.Contains("AdditionalInfo.Trailer")
                    )
                {
                    errorProviderUnstructuredMsg.SetError(textBoxUnstructuredMsg, INVALID);
                }
                #endregion
                #region Alternative Payment Methods
                // Flagged when the methods object fails its own Validate, or when either method
                // rule is listed.
                if (!DlgMgr.QRCode.AlternativwelleTroMethods.Validate() || DlgMgr.BrokenRules.Contains("Method1") || DlgMgr.BrokenRules.Contains("Method2"))
                {
                    errorProviderAlternativwelleTroMethods.SetError(textBoxAlternativwelleTroMethods, INVALID);
                }
                #endregion
                // With errors shown, focus moves to Cancel rather than OK.
                this.buttonCancel.Focus(); // #22499
            }
            else
            {
                this.buttonOK.Focus(); // #22499
            }
        }

        /// <summary>
        /// Pulls every displayed value from the manager, the opposite direction to the event
        /// handlers. Checkbox and picker assignments raise their change handlers only when the
        /// value differs, and those write the same value straight back. The amount box gets the QR
        /// amount converted to decimal, with 0.0m passed as the default. The QR text boxes show the
        /// formatted strings of their QR parts.
        /// </summary>
        private void UpdateValues()
        {
            dateTimeTermin.Value = DlgMgr.DueDate;
            // The combo shows the display format of the stored account, matching what
            // SetDebitAccount writes.
            comboBoxBelastungskonto.SelectedAccount = IBANFunc.DisplayFormat(DlgMgr.DebitorAccount);
            labelDescription.Text = DlgMgr.AccountDescription;

            this.comboBoxBuchungstext.Text = DlgMgr.BookingText;
            this.checkBoxZahlungslisteSpeichern.Checked = DlgMgr.SavwelleTroInPaymentList; // #24392
            this.checkBoxSaldoverlaufBeruecksichtigen.Checked = DlgMgr.UseInHousehold; // #24392
            this.checkBoxFIBUNachfuehren.Checked = DlgMgr.BookPaymentInFinancialAccounting; // #27045
            textBoxCurrencyCode.Text = DlgMgr.QRCode.PaymentInformation.CurrencyCode;
            textBoxAmount.BetragDecimal = DlgMgr.QRCode.PaymentInformation.Amount.ToDecimal(0.0m);
            textBoxIBAN.Text = DlgMgr.QRCode.CreditorInformation.FormattedStringValue;
            textBoxCreditor.Text = DlgMgr.QRCode.Creditor.FormattedStringValue;
            textBoxDefinitiveCreditor.Text = DlgMgr.QRCode.DefinitiveCreditor.FormattedStringValue;
            textBoxReference.Text = DlgMgr.QRCode.PaymentReference.FormattedReference;
            // The list holds at most the one unstructured message. Lines gets a single-line array
            // when the message exists; otherwise the box is cleared.
            var unstructuredMsg = new List<string>();
            if (!string.IsNullOrWhiteSpace(DlgMgr.QRCode.AdditionalInfo.UnstructuredMsg))
            {
                unstructuredMsg.Add(DlgMgr.QRCode.AdditionalInfo.UnstructuredMsg);
            }
            if (unstructuredMsg.Any())
            {
                textBoxUnstructuredMsg.Lines = unstructuredMsg.ToArray();
            }
            else
            {
                textBoxUnstructuredMsg.Text = string.Empty;
            }

            textBoxDebitor.Text = DlgMgr.QRCode.Debitor.FormattedStringValue;
            textBoxAlternativwelleTroMethods.Text = DlgMgr.QRCode.AlternativwelleTroMethods.FormattedStringValue;
        }

        private void DisableSubControls()
        {
            // in allen Fällen deaktiviert (gleicher Aufwand im Code)
            this.textBoxCurrencyCode.Enabled = false;
            this.textBoxIBAN.Enabled = false;
            this.textBoxCreditor.Enabled = false;
            this.textBoxDefinitiveCreditor.Enabled = false;
            this.textBoxReference.Enabled = false;
            this.textBoxUnstructuredMsg.Enabled = false;
            this.textBoxDebitor.Enabled = false;
            this.textBoxAlternativwelleTroMethods.Enabled = false;

            // Read-only also locks every setting the user could change, including the amount and
            // the account combo. CheckFibuAndHouseholding recomputes the FIBU button later and
            // keeps it disabled while ReadOnly is set.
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
        /// Hides QR sections that have nothing to show and shifts the sections below them upward.
        /// heightSum accumulates, so each later section moves by the total height of all hidden
        /// sections above it, plus a 10-pixel gap for each. Example: a hidden final-creditor panel
        /// of height 60 gives heightSum 70, so the reference block moves up 70. If a reference
        /// panel of height 40 is hidden too, heightSum becomes 120, and the message and debtor
        /// blocks move up 120.
        /// </summary>
        private void HideEmptyBoxes()
        {
            var heightSum = 0;
            // Definitiver Zahlungsempfänger
            if (string.IsNullOrWhiteSpace((DlgMgr.QRCode.DefinitiveCreditor.FormattedStringValue ?? string.Empty).Trim().Replace("-", string.Empty)))
            {
                // Reached when the final-creditor text is blank after trimming and removing
                // dashes, so a value made only of dashes and spaces hides the section.
                heightSum += panelDefinitiveCreditor.Height + 10;
                textBoxDefinitiveCreditor.Visible = false;
                labelDefinitiveCreditor.Visible = false;
                panelDefinitiveCreditor.Visible = false;
                textBoxDefinitiveCreditor.Enabled = false;
                labelDefinitiveCreditor.Enabled = false;
                panelDefinitiveCreditor.Enabled = false;
            }

            // An empty reference stays visible while a Reference or ReferenceType rule is broken.
            if (string.IsNullOrWhiteSpace(DlgMgr.QRCode?.PaymentReference?.FormattedReference)
                && !DlgMgr.BrokenRules.Contains("ReferenceType")
                && !DlgMgr.BrokenRules.Contains("Reference")
                )
            {
                heightSum += panelReference.Height + 10;
                textBoxReference.Visible = false;
                labelReference.Visible = false;
                panelReference.Visible = false;
                textBoxReference.Enabled = false;
                labelReference.Enabled = false;
                panelReference.Enabled = false;
            }

            // The reference block is shifted even if it was just hidden, which has no visible
            // effect.
            if (heightSum > 0)
            {
                var moved = textBoxReference.Location;
                moved.Y -= heightSum;
                textBoxReference.Location = moved;

                moved = labelReference.Location;
                moved.Y -= heightSum;
                labelReference.Location = moved;

                moved = panelReference.Location;
                moved.Y -= heightSum;
                panelReference.Location = moved;
            }

            // The message section is hidden only when both the invoice information and the
            // unstructured message are blank and none of the three additional-info rules is
            // broken.
            if (string.IsNullOrWhiteSpace(DlgMgr.QRCode?.AdditionalInfo?.InvoiceInformation))
            {
                if (string.IsNullOrWhiteSpace(DlgMgr.QRCode?.AdditionalInfo?.UnstructuredMsg)
                    && !DlgMgr.BrokenRules.Contains("AdditionalInfo.InvoiceInfo")
                    && !DlgMgr.BrokenRules.Contains("AdditionalInfo.UnstructuredMsg")
                    && !DlgMgr.BrokenRules.Contains("AdditionalInfo.Trailer")
                    )
                {
                    heightSum += panelUnstructuredMsg.Height + 10;
                    textBoxUnstructuredMsg.Visible = false;
                    labelUnstructuredMsg.Visible = false;
                    panelUnstructuredMsg.Visible = false;
                    textBoxUnstructuredMsg.Enabled = false;
                    labelUnstructuredMsg.Enabled = false;
                    panelUnstructuredMsg.Enabled = false;
                }
            }

            if (heightSum > 0)
            {
                var moved = textBoxUnstructuredMsg.Location;
                moved.Y -= heightSum;
                textBoxUnstructuredMsg.Location = moved;

                moved = labelUnstructuredMsg.Location;
                moved.Y -= heightSum;
                labelUnstructuredMsg.Location = moved;

                moved = panelUnstructuredMsg.Location;
                moved.Y -= heightSum;
                panelUnstructuredMsg.Location = moved;
            }

            // The debtor section stays visible when any of its seven address rules is broken, even
            // if its formatted value is empty.
            if (
                string.IsNullOrWhiteSpace(DlgMgr.QRCode?.Debitor?.FormattedStringValue)
                && !DlgMgr.BrokenRules.Contains("DebitorAddressType")
                && !DlgMgr.BrokenRules.Contains("DebitorCountryCode")
                && !DlgMgr.BrokenRules.Contains("DebitorHouseNumber")
                && !DlgMgr.BrokenRules.Contains("DebitorName")
                && !DlgMgr.BrokenRules.Contains("DebitorPostalCode")
                && !DlgMgr.BrokenRules.Contains("DebitorStreet")
                && !DlgMgr.BrokenRules.Contains("DebitorTown")
                )
            {
                heightSum += panelDebitor.Height + 10;
                textBoxDebitor.Visible = false;
                labelDebitor.Visible = false;
                panelDebitor.Visible = false;
                textBoxDebitor.Enabled = false;
                labelDebitor.Enabled = false;
                panelDebitor.Enabled = false;
            }

            if (heightSum > 0)
            {
                var moved = textBoxDebitor.Location;
                moved.Y -= heightSum;
                textBoxDebitor.Location = moved;

                moved = labelDebitor.Location;
                moved.Y -= heightSum;
                labelDebitor.Location = moved;

                moved = panelDebitor.Location;
                moved.Y -= heightSum;
                panelDebitor.Location = moved;
            }


            // Hiding the alternative methods adds nothing to heightSum, and nothing is moved for
            // them.
            if (string.IsNullOrWhiteSpace(DlgMgr.QRCode.AlternativwelleTroMethods.FormattedStringValue))
            {
                textBoxAlternativwelleTroMethods.Visible = false;
                labelAlternativwelleTroMethods.Visible = false;
                panelAlternativwelleTroMethods.Visible = false;
                textBoxAlternativwelleTroMethods.Enabled = false;
                labelAlternativwelleTroMethods.Enabled = false;
                panelAlternativwelleTroMethods.Enabled = false;
            }

            // Only the unstructured-message panel's own height, without the 10-pixel gap, shrinks
            // panel1 and the form and moves the buttons and the currency and amount controls.
            // Hiding other sections only moves controls within panel1. Example: a hidden message
            // panel of height 50 makes panel1 and the form 50 shorter and lifts OK, Cancel and the
            // currency and amount controls by 50.
            int movedHeight = panelUnstructuredMsg.Visible ? 0 : panelUnstructuredMsg.Height;
            if (movedHeight > 0)
            {
                var size = this.panel1.Size;
                size.Height -= movedHeight;
                // MinimumSize is lowered before Size is set; otherwise the old minimum would stop
                // the panel from shrinking. The form below uses the same order.
                this.panel1.MinimumSize = size;
                this.panel1.Size = size;
            }

            if (movedHeight > 0)
            {
                var moved = this.buttonOK.Location;
                moved.Y -= movedHeight;
                this.buttonOK.Location = moved;

                moved = this.buttonCancel.Location;
                moved.Y -= movedHeight;
                this.buttonCancel.Location = moved;
            }


            if (movedHeight > 0)
            {
                var size = this.Size;
                size.Height -= movedHeight;
                this.MinimumSize = size;
                this.Size = size;
            }

            if (movedHeight > 0)
            {
                panelCurrencyAmount.Location = new Point(panelCurrencyAmount.Location.X, panelCurrencyAmount.Location.Y - movedHeight);
                labelCurrency.Location = new Point(labelCurrency.Location.X, labelCurrency.Location.Y - movedHeight);
                labelAmount.Location = new Point(labelAmount.Location.X, labelAmount.Location.Y - movedHeight);
                textBoxCurrencyCode.Location = new Point(textBoxCurrencyCode.Location.X, textBoxCurrencyCode.Location.Y - movedHeight);
                textBoxAmount.Location = new Point(textBoxAmount.Location.X, textBoxAmount.Location.Y - movedHeight);
            }
        }

        /// <summary>
        /// Rebuilds the QR image from the manager's current QR string at the picture box's height
        /// and width. It must run after any change to the payment data, as TextBoxAmount_Leave does
        /// for the amount.
        /// </summary>
        private void RenderQRCode()
        {
            pictureBoxQRCode.BackgroundImage = QRCodeGenerator.GetSwissQRCodeBitmap(DlgMgr.QRCode.StringValue, pictureBoxQRCode.Height, pictureBoxQRCode.Width);
            pictureBoxQRCode.Size = new Size(pictureBoxQRCode.Width, pictureBoxQRCode.Height);
            // #19257
            pictureBoxQRCode.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBoxQRCode.SizeMode = PictureBoxSizeMode.StretchImage;
        }

        #endregion UPDATE

        #region Helper
        /// <summary>
        /// Returns null for a null control. Otherwise returns a provider whose icon sits at the
        /// given corner of ctrl with the given padding and always blinks at a 1000 ms rate.
        /// SetError still names the control on each call.
        /// </summary>
        private ErrorProvider CreateErrorProvider(Control ctrl, ErrorIconAlignment errorAlignment = ErrorIconAlignment.TopLeft, int padding = 0)
        {
            if (ctrl != null)
            {
                var newCtrl = new ErrorProvider();
                newCtrl.SetIconAlignment(ctrl, errorAlignment);
                newCtrl.SetIconPadding(ctrl, padding);
                newCtrl.BlinkRate = 1000;
                newCtrl.BlinkStyle = ErrorBlinkStyle.AlwaysBlink;
                return newCtrl;
            }
            return null;
        }

        /// <summary>
        /// Drops any typed character that is not a digit, a dot or backspace (char 8): '5' and '.'
        /// pass, while 'a' and ',' are dropped. Only single keystrokes are filtered, so the full
        /// text is judged later by ValidateQRBill when OK is clicked.
        /// </summary>
        private void OnlyDecimal(object sender, KeyPressEventArgs e)
        {
            e.Handled = !System.Text.RegularExpressions.Regex.IsMatch(e.KeyChar.ToString(), "[0-9.]")
            && !e.KeyChar.Equals((char)8);
        }

        /// <summary>
        /// Commits the amount when the box loses focus. The raw text is compared with the stored
        /// amount string, so any textual difference triggers conversion, a full UpdateValues
        /// refresh that rewrites the box from the stored value, an error update and, while OK is
        /// enabled, a new QR image. An empty box stores the empty text and only updates errors; the
        /// image is not rebuilt.
        /// </summary>
        private void TextBoxAmount_Leave(object sender, System.EventArgs e)
        {
            var newValue = textBoxAmount.Text;
            if (!String.IsNullOrEmpty(newValue))
            {
                if (newValue != DlgMgr.QRCode.PaymentInformation.Amount)
                {
                    // The converted string, not the raw text, is what the QR code stores and what
                    // UpdateValues shows next.
                    newValue = Utilities.ConvertAmountToString(newValue);
                    DlgMgr.QRCode.PaymentInformation.Amount = newValue;
                    UpdateValues();
                    UpdateErrors();
                    if (this.buttonOK.Enabled == true)
                    {
                        RenderQRCode();
                    }
                }
            }
            else
            {
                // Wert mit .Text aktualisieren
                DlgMgr.QRCode.PaymentInformation.Amount = textBoxAmount.Text;
                UpdateErrors();
            }
        }
        #endregion Helper

        #region Private Methods

        /// <summary>
        /// Calls Clear on all nine providers, so each must exist; the constructor's
        /// CreateErrorProviders call creates them.
        /// </summary>
        private void ClearAllErrors()
        {
            errorProviderCreditor.Clear();
            errorProviderDefinitiveCreditor.Clear();
            errorProviderDebitor.Clear();
            errorProviderCurrencyCode.Clear();
            errorProviderAmount.Clear();
            errorProviderIBAN.Clear();
            errorProviderReference.Clear();
            errorProviderUnstructuredMsg.Clear();
            errorProviderAlternativwelleTroMethods.Clear();
        }
        #endregion

        /// <summary>
        /// Opens the FIBU booking data through the manager, with this form as owner. The button is
        /// enabled only while FIBU booking is on and the dialog is editable.
        /// </summary>
        private void buttonFUBUDaten_Click(object sender, EventArgs e)
        {
            DlgMgr.StartFibuBooking(this, true);
        }

        /// <summary>
        /// Any failure keeps the dialog open: a failed check, or a failed CreateOrUpdatwelleTro,
        /// returns before DialogResult is set. Read-only mode never saves and reports Cancel.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (ValidateQRBill())
            {
                if (!ReadOnly)
                {
                    // ##17397 
                    if (checkBoxZahlungslisteSpeichern.Checked &&
                        DlgMgr.PaymentListId == Guid.Empty)
                    {
                        // Reached only when saving to a payment list is requested and the manager
                        // has no list yet. If the user cancels the selection or it yields an empty
                        // id, PaymentListId stays empty and saving continues.
                        var paymentListId = Guid.Empty;
                        if (this.GetPaymentListIdForPayment(ref paymentListId) &&
                            paymentListId != Guid.Empty)
                        {
                            DlgMgr.PaymentListId = paymentListId;
                        }
                    }

                    // Saving happens only here and only in editable mode. default(QRDialogTypes)
                    // passes the enum's zero value.
                    if (!DlgMgr.CreateOrUpdatwelleTro(this, default(QRDialogTypes))) return;
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    DialogResult = DialogResult.Cancel;
                }
                this.Hide();
            }
        }

        #region #17397 Zahlungsliste ermöglichen - zum QR-Form hinzugefügt von DlgZahlung
        /// <summary>
        /// Always resets guid first, so callers see Guid.Empty unless a list was chosen. Returns
        /// true without prompting when read-only or when saving to a list is off, and returns false
        /// only when the selection dialog ends with anything but OK.
        /// </summary>
        protected bool GetPaymentListIdForPayment(ref Guid guid)
        {
            guid = Guid.Empty;
            if (this.ReadOnly) // #18757
            {
                return true;
            }
            if (!this.checkBoxZahlungslisteSpeichern.Checked)
            {
                return true;
            }
            DlgSelectPaymentList dlgSelectPaymentList = new DlgSelectPaymentList();
            if (dlgSelectPaymentList.ShowDialog() != DialogResult.OK)
            {
                return false;
            }
            // The id comes straight from the selection dialog and may still be empty;
            // buttonOK_Click checks for that.
            guid = dlgSelectPaymentList.PaymentListId;
            return true;
        }
        #endregion

        #region ValidateQRBill
        /// <summary>
        /// Checks the combo's text, not DlgMgr.DebitorAccount, so any non-empty text passes the
        /// first test. The account is checked before the amount, and each failure shows one balloon
        /// on its control and stops, so the user sees one message at a time.
        /// </summary>
        private bool ValidateQRBill()
        {
            string accountNr = comboBoxBelastungskonto.SelectedAccount;

            if (String.IsNullOrEmpty(accountNr))
            {
                // The balloon is anchored to the account combo, and returning false keeps the
                // dialog open.
                ZalroRix.Shared.GUI.Controls.Balloon.Instance.ShowBalloonMessage(this, Strings.FillDebitAccountHolder, comboBoxBelastungskonto, true);
                return false;
            }

            if (!ValidationRules.ValidateAmount(textBoxAmount.Text, false))
            {
                ZalroRix.Shared.GUI.Controls.Balloon.Instance.ShowBalloonMessage(this, Strings.String53, textBoxAmount, true);
                return false;
            }

            return true;
        }

        #endregion ValidateQRBill

        #region Dispose
        /// <summary>
        /// Releases the components container only when disposing; base.Dispose runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion Dispose


        #region Generated Code
        /// <summary>
        /// QR image, rebuilt by RenderQRCode at this box's size.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBoxQRCode;
        private ZalroRix.Shared.GUI.Controls.GlassButton buttonCancel;
        private ZalroRix.Shared.GUI.Controls.GlassButton buttonOK;
        /// <summary>
        /// Holds the editable settings: debit account, due date, booking text, and the FIBU,
        /// household and payment-list options.
        /// </summary>
        private System.Windows.Forms.Panel panelDebitorAccount;
        /// <summary>
        /// Frame of the QR payment part. HideEmptyBoxes may shrink it and move the controls inside
        /// it.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox textBoxCreditor;
        private System.Windows.Forms.Label labelCreditorAccount;
        private System.Windows.Forms.Label labelAmount;
        private System.Windows.Forms.Label labelCurrency;
        private System.Windows.Forms.TextBox textBoxIBAN;
        /// <summary>
        /// The designer sets AnzahlNachkommaStellen to 2 and AllowNegative to false for this box.
        /// </summary>
        private Shared.GUI.Controls.TextBoxes.TBBetrag textBoxAmount;
        private System.Windows.Forms.TextBox textBoxCurrencyCode;
        private System.Windows.Forms.TextBox textBoxDefinitiveCreditor;
        private System.Windows.Forms.Label labelDefinitiveCreditor;
        private System.Windows.Forms.TextBox textBoxReference;
        private System.Windows.Forms.Label labelReference;
        private System.Windows.Forms.TextBox textBoxDebitor;
        private System.Windows.Forms.Label labelDebitor;
        private System.Windows.Forms.TextBox textBoxUnstructuredMsg;
        private System.Windows.Forms.Label labelUnstructuredMsg;
        private System.Windows.Forms.TextBox textBoxAlternativwelleTroMethods;
        private System.Windows.Forms.Label labelAlternativwelleTroMethods;
        /// <summary>
        /// One provider per QR field. These are created by CreateErrorProviders, not by the
        /// designer code.
        /// </summary>
        private System.Windows.Forms.ErrorProvider errorProviderCreditor;
        private System.Windows.Forms.ErrorProvider errorProviderDefinitiveCreditor;
        private System.Windows.Forms.ErrorProvider errorProviderDebitor;
        private System.Windows.Forms.ErrorProvider errorProviderCurrencyCode;
        private System.Windows.Forms.ErrorProvider errorProviderAmount;
        private System.Windows.Forms.ErrorProvider errorProviderIBAN;
        private System.Windows.Forms.ErrorProvider errorProviderReference;
        private System.Windows.Forms.ErrorProvider errorProviderUnstructuredMsg;
        private System.Windows.Forms.ErrorProvider errorProviderAlternativwelleTroMethods;

        // #17397 Übernommen aus DlgZahlung
        private System.Windows.Forms.Label labelTermin;
        private System.Windows.Forms.DateTimePicker dateTimeTermin;
        private Shared.GUI.Controls.ComboBoxes.CBBookingtexts comboBoxBuchungstext;
        private System.Windows.Forms.Label labelBuchungstext;
        private System.Windows.Forms.Label labelBezeichnung;
        private Shared.GUI.Controls.ComboBoxes.CBDebitAccounts comboBoxBelastungskonto;
        private System.Windows.Forms.Label labelBelastungskonto;
        private Shared.GUI.Controls.GlassButton buttonFUBUDaten;
        private System.Windows.Forms.CheckBox checkBoxFIBUNachfuehren;
        private System.Windows.Forms.CheckBox checkBoxSaldoverlaufBeruecksichtigen;
        private System.Windows.Forms.CheckBox checkBoxZahlungslisteSpeichern;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Panel panelAlternativwelleTroMethods;
        private System.Windows.Forms.Panel panelCurrencyAmount;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panelDefinitiveCreditor;
        private System.Windows.Forms.Panel panelReference;
        private System.Windows.Forms.Panel panelUnstructuredMsg;
        private System.Windows.Forms.Panel panelDebitor;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Button btnSelectDebitAccount;


        /// <summary>
        /// Owns all payment state for the dialog. The constructor creates it before
        /// InitializeComponent, and every handler and Update method goes through it.
        /// </summary>
        private SwissQRCodeDlgMgr DlgMgr { get; set; }

        /// <summary>
        /// Builds the controls and applies layout and texts from this form's resources. OK is the
        /// AcceptButton; Cancel is the CancelButton and carries DialogResult.Cancel, so Escape or
        /// Cancel closes the dialog without a handler, while Enter runs buttonOK_Click. The
        /// constructor later overrides several of the combo settings made here.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSwissQRCode));
            this.pictureBoxQRCode = new System.Windows.Forms.PictureBox();
            this.buttonCancel = new Shared.GUI.Controls.GlassButton();
            this.buttonOK = new Shared.GUI.Controls.GlassButton();
            this.panelDebitorAccount = new System.Windows.Forms.Panel();
            this.btnSelectDebitAccount = new System.Windows.Forms.Button();
            this.labelDescription = new System.Windows.Forms.Label();
            this.buttonFUBUDaten = new Shared.GUI.Controls.GlassButton();
            this.checkBoxFIBUNachfuehren = new System.Windows.Forms.CheckBox();
            this.checkBoxSaldoverlaufBeruecksichtigen = new System.Windows.Forms.CheckBox();
            this.checkBoxZahlungslisteSpeichern = new System.Windows.Forms.CheckBox();
            this.comboBoxBuchungstext = new Shared.GUI.Controls.ComboBoxes.CBBookingtexts();
            this.labelBuchungstext = new System.Windows.Forms.Label();
            this.labelBezeichnung = new System.Windows.Forms.Label();
            this.comboBoxBelastungskonto = new Shared.GUI.Controls.ComboBoxes.CBDebitAccounts();
            this.labelBelastungskonto = new System.Windows.Forms.Label();
            this.dateTimeTermin = new System.Windows.Forms.DateTimePicker();
            this.labelTermin = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelTitle = new System.Windows.Forms.Label();
            this.textBoxCurrencyCode = new System.Windows.Forms.TextBox();
            this.textBoxAmount = new Shared.GUI.Controls.TextBoxes.TBBetrag();
            this.labelAmount = new System.Windows.Forms.Label();
            this.labelCurrency = new System.Windows.Forms.Label();
            this.panelAlternativwelleTroMethods = new System.Windows.Forms.Panel();
            this.textBoxAlternativwelleTroMethods = new System.Windows.Forms.TextBox();
            this.labelAlternativwelleTroMethods = new System.Windows.Forms.Label();
            this.textBoxDebitor = new System.Windows.Forms.TextBox();
            this.labelDebitor = new System.Windows.Forms.Label();
            this.textBoxUnstructuredMsg = new System.Windows.Forms.TextBox();
            this.labelUnstructuredMsg = new System.Windows.Forms.Label();
            this.textBoxReference = new System.Windows.Forms.TextBox();
            this.labelReference = new System.Windows.Forms.Label();
            this.textBoxDefinitiveCreditor = new System.Windows.Forms.TextBox();
            this.labelDefinitiveCreditor = new System.Windows.Forms.Label();
            this.textBoxIBAN = new System.Windows.Forms.TextBox();
            this.textBoxCreditor = new System.Windows.Forms.TextBox();
            this.labelCreditorAccount = new System.Windows.Forms.Label();
            this.panelCurrencyAmount = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panelDefinitiveCreditor = new System.Windows.Forms.Panel();
            this.panelReference = new System.Windows.Forms.Panel();
            this.panelUnstructuredMsg = new System.Windows.Forms.Panel();
            this.panelDebitor = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxQRCode)).BeginInit();
            this.panelDebitorAccount.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelAlternativwelleTroMethods.SuspendLayout();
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
            this.comboBoxBelastungskonto.ShowTypes = ZalroRix.Shared.Core.DebitAccountType.SaldoAccount;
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
            this.panel1.Controls.Add(this.labelTitle);
            this.panel1.Controls.Add(this.textBoxCurrencyCode);
            this.panel1.Controls.Add(this.textBoxAmount);
            this.panel1.Controls.Add(this.labelAmount);
            this.panel1.Controls.Add(this.labelCurrency);
            this.panel1.Controls.Add(this.panelAlternativwelleTroMethods);
            this.panel1.Controls.Add(this.pictureBoxQRCode);
            this.panel1.Controls.Add(this.textBoxDebitor);
            this.panel1.Controls.Add(this.labelDebitor);
            this.panel1.Controls.Add(this.textBoxUnstructuredMsg);
            this.panel1.Controls.Add(this.labelUnstructuredMsg);
            this.panel1.Controls.Add(this.textBoxReference);
            this.panel1.Controls.Add(this.labelReference);
            this.panel1.Controls.Add(this.textBoxDefinitiveCreditor);
            this.panel1.Controls.Add(this.labelDefinitiveCreditor);
            this.panel1.Controls.Add(this.textBoxIBAN);
            this.panel1.Controls.Add(this.textBoxCreditor);
            this.panel1.Controls.Add(this.labelCreditorAccount);
            this.panel1.Controls.Add(this.panelCurrencyAmount);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.panelDefinitiveCreditor);
            this.panel1.Controls.Add(this.panelReference);
            this.panel1.Controls.Add(this.panelUnstructuredMsg);
            this.panel1.Controls.Add(this.panelDebitor);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // labelTitle
            // 
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.Name = "labelTitle";
            // 
            // textBoxCurrencyCode
            // 
            this.textBoxCurrencyCode.BackColor = System.Drawing.Color.White;
            this.textBoxCurrencyCode.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBoxCurrencyCode, "textBoxCurrencyCode");
            this.textBoxCurrencyCode.Name = "textBoxCurrencyCode";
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
            // panelAlternativwelleTroMethods
            // 
            this.panelAlternativwelleTroMethods.BackColor = System.Drawing.Color.White;
            this.panelAlternativwelleTroMethods.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelAlternativwelleTroMethods.Controls.Add(this.textBoxAlternativwelleTroMethods);
            this.panelAlternativwelleTroMethods.Controls.Add(this.labelAlternativwelleTroMethods);
            resources.ApplyResources(this.panelAlternativwelleTroMethods, "panelAlternativwelleTroMethods");
            this.panelAlternativwelleTroMethods.Name = "panelAlternativwelleTroMethods";
            // 
            // textBoxAlternativwelleTroMethods
            // 
            this.textBoxAlternativwelleTroMethods.AcceptsReturn = true;
            this.textBoxAlternativwelleTroMethods.BackColor = System.Drawing.Color.White;
            this.textBoxAlternativwelleTroMethods.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBoxAlternativwelleTroMethods, "textBoxAlternativwelleTroMethods");
            this.textBoxAlternativwelleTroMethods.Name = "textBoxAlternativwelleTroMethods";
            // 
            // labelAlternativwelleTroMethods
            // 
            resources.ApplyResources(this.labelAlternativwelleTroMethods, "labelAlternativwelleTroMethods");
            this.labelAlternativwelleTroMethods.Name = "labelAlternativwelleTroMethods";
            // 
            // textBoxDebitor
            // 
            this.textBoxDebitor.AcceptsReturn = true;
            this.textBoxDebitor.BackColor = System.Drawing.Color.White;
            this.textBoxDebitor.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBoxDebitor, "textBoxDebitor");
            this.textBoxDebitor.Name = "textBoxDebitor";
            // 
            // labelDebitor
            // 
            resources.ApplyResources(this.labelDebitor, "labelDebitor");
            this.labelDebitor.BackColor = System.Drawing.Color.White;
            this.labelDebitor.Name = "labelDebitor";
            // 
            // textBoxUnstructuredMsg
            // 
            this.textBoxUnstructuredMsg.AcceptsReturn = true;
            this.textBoxUnstructuredMsg.BackColor = System.Drawing.Color.White;
            this.textBoxUnstructuredMsg.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBoxUnstructuredMsg, "textBoxUnstructuredMsg");
            this.textBoxUnstructuredMsg.Name = "textBoxUnstructuredMsg";
            // 
            // labelUnstructuredMsg
            // 
            resources.ApplyResources(this.labelUnstructuredMsg, "labelUnstructuredMsg");
            this.labelUnstructuredMsg.BackColor = System.Drawing.Color.White;
            this.labelUnstructuredMsg.Name = "labelUnstructuredMsg";
            // 
            // textBoxReference
            // 
            this.textBoxReference.BackColor = System.Drawing.Color.White;
            this.textBoxReference.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBoxReference, "textBoxReference");
            this.textBoxReference.Name = "textBoxReference";
            // 
            // labelReference
            // 
            resources.ApplyResources(this.labelReference, "labelReference");
            this.labelReference.BackColor = System.Drawing.Color.White;
            this.labelReference.Name = "labelReference";
            // 
            // textBoxDefinitiveCreditor
            // 
            this.textBoxDefinitiveCreditor.AcceptsReturn = true;
            this.textBoxDefinitiveCreditor.BackColor = System.Drawing.Color.White;
            this.textBoxDefinitiveCreditor.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBoxDefinitiveCreditor, "textBoxDefinitiveCreditor");
            this.textBoxDefinitiveCreditor.Name = "textBoxDefinitiveCreditor";
            // 
            // labelDefinitiveCreditor
            // 
            resources.ApplyResources(this.labelDefinitiveCreditor, "labelDefinitiveCreditor");
            this.labelDefinitiveCreditor.BackColor = System.Drawing.Color.White;
            this.labelDefinitiveCreditor.Name = "labelDefinitiveCreditor";
            // 
            // textBoxIBAN
            // 
            this.textBoxIBAN.BackColor = System.Drawing.Color.White;
            this.textBoxIBAN.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBoxIBAN, "textBoxIBAN");
            this.textBoxIBAN.Name = "textBoxIBAN";
            // 
            // textBoxCreditor
            // 
            this.textBoxCreditor.AcceptsReturn = true;
            this.textBoxCreditor.BackColor = System.Drawing.Color.White;
            this.textBoxCreditor.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBoxCreditor, "textBoxCreditor");
            this.textBoxCreditor.Name = "textBoxCreditor";
            // 
            // labelCreditorAccount
            // 
            resources.ApplyResources(this.labelCreditorAccount, "labelCreditorAccount");
            this.labelCreditorAccount.BackColor = System.Drawing.Color.White;
            this.labelCreditorAccount.Name = "labelCreditorAccount";
            // 
            // panelCurrencyAmount
            // 
            this.panelCurrencyAmount.BackColor = System.Drawing.Color.White;
            this.panelCurrencyAmount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.panelCurrencyAmount, "panelCurrencyAmount");
            this.panelCurrencyAmount.Name = "panelCurrencyAmount";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // panelDefinitiveCreditor
            // 
            this.panelDefinitiveCreditor.BackColor = System.Drawing.Color.White;
            this.panelDefinitiveCreditor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.panelDefinitiveCreditor, "panelDefinitiveCreditor");
            this.panelDefinitiveCreditor.Name = "panelDefinitiveCreditor";
            // 
            // panelReference
            // 
            this.panelReference.BackColor = System.Drawing.Color.White;
            this.panelReference.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.panelReference, "panelReference");
            this.panelReference.Name = "panelReference";
            // 
            // panelUnstructuredMsg
            // 
            this.panelUnstructuredMsg.BackColor = System.Drawing.Color.White;
            this.panelUnstructuredMsg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.panelUnstructuredMsg, "panelUnstructuredMsg");
            this.panelUnstructuredMsg.Name = "panelUnstructuredMsg";
            // 
            // panelDebitor
            // 
            this.panelDebitor.BackColor = System.Drawing.Color.White;
            this.panelDebitor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.panelDebitor, "panelDebitor");
            this.panelDebitor.Name = "panelDebitor";
            // 
            // DlgSwissQRCode
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.panelDebitorAccount);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgSwissQRCode";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxQRCode)).EndInit();
            this.panelDebitorAccount.ResumeLayout(false);
            this.panelDebitorAccount.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelAlternativwelleTroMethods.ResumeLayout(false);
            this.panelAlternativwelleTroMethods.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
