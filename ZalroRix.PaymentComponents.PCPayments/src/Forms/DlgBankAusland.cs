/*
 * Provides the dialog for entering, editing and viewing payments to accounts abroad, and switches
 * between two layouts depending on the chosen debit account. A debit account of type 1 shows
 * typePanel, with three radio choices (giro plus, bank giro, post giro) and the
 * panelPost1/panelPost2 inputs, which are checked against the IZV option rows. Any other type
 * shows panelBank, with either a BIC or a bank address plus Fedwire field, and an optional bank
 * country combo for ISO bank payments. Load fills the form from an archive row, a payment list
 * item, a stored payment, an EBPP record or a new beneficiary lookup. OK runs ValidateData, then
 * SaveDataBank or SaveDataPostGiro, which write the payment or list item, refresh the beneficiary
 * and close the dialog. Event handlers keep the IBAN country, the three address controls and the
 * two country combos in step.
 */
using ZalroRix.Shared.GUI.Forms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using SELLAZA.CoreLib;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls;
using System.Windows.Forms.Design;
using ZalroRix.PaymentComponents.PCPayments.Managers;
using ZalroRix.Shared.GUI.Controls.TextBoxes;
using System.Text;
using System.Text.RegularExpressions;
using Sellaza.Welletro.DocumentHandler.Resources;
using ZalroRix.Shared.GUI.Controls.ComboBoxes;
using ZalroRix.Shared.DAL.DalShared;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    /// <summary>
    /// Form for payments abroad built on DlgZahlung, whose members it uses throughout:
    /// modifiedPaymentId, PaymentListId, EbppPaymentId, the Archive/PaymentList/Ebpp/ReadOnly mode
    /// flags, the Fibu booking helpers, debitAccount and FinalizeDialog. The constructor only
    /// records the ids and values. All loading from the database happens later in
    /// DlgBankAusland_Load, so any new initialisation that needs data belongs there and not in a
    /// constructor.
    /// </summary>
    public class DlgBankAusland : DlgZahlung
	{
        /// <summary>
        /// Animation phase for btnMoreInstruktion, flipped by every timer1_Tick so that the button
        /// alternates between two images while extra instructions are present.
        /// </summary>
        private bool moreInstruktionAlternativeIcon;
        /// <summary>
        /// Applied in the new-payment branch of Load only when it is exactly three characters long,
        /// for example "EUR". Otherwise the currency combo keeps its default.
        /// </summary>
        private string currency = string.Empty;        // wird verwendet für alle Aufrufe außer im Konstruktor mit payment als Parameter
        private string currentIBANStamm = string.Empty;
        /// <summary>
        /// Backing store of MoreInstructions. A non-empty value makes the payment fail the SEPA
        /// check in IsAuslandSepa and keeps timer1 running.
        /// </summary>
        private string moreInstructions = string.Empty;
        /// <summary>
        /// Created on the first call of any of the three country-combo loaders and handed, together
        /// with ezagListe, to DlgIZVListe.BuildCountryMap. Later calls reuse it and do not rebuild.
        /// </summary>
        private Hashtable ezagCountries;
        /// <summary>
        /// Fetched once from ExternalClearingSystemIdentification, and only when
        /// LoadLaenderComboBank is asked to filter. It stays null as long as no filtered load has
        /// happened.
        /// </summary>
        private List<string> clearingSystemCountries;
        /// <summary>
        /// IZV option rows used by ValidateEZAGCombination to decide whether a country, product,
        /// currency and cost combination is allowed. Filled by DlgIZVListe.LoadIZVListe during Load
        /// and again after every CallIZVDialog.
        /// </summary>
        private List<IZVItem> IZVListe = new List<IZVItem>();
        /// <summary>
        /// Country codes allowed for giro plus, filled together with IZVListe. If it is empty,
        /// LoadLaenderComboGIP leaves cbPostLand without entries.
        /// </summary>
        private List<string> GIPListe = new List<string>();
        /// <summary>
        /// Country list searched by GetCountryCodeNameFromCode and shown in both country combos. It
        /// is the empty list it was created with until a combo loader first passes it to
        /// BuildCountryMap, so lookups before that return null.
        /// </summary>
        private List<CountryCodeName> ezagListe = new List<CountryCodeName>();
        /// <summary>
        /// Set only by the constructor that takes GUI values. A non-empty id makes Load look up the
        /// beneficiary by id instead of by the account text.
        /// </summary>
        private Guid beneficiaryId = Guid.Empty;
        /// <summary>
        /// Decides whether cbBankLand and its label are shown in bank mode. It is reset to false on
        /// every debit account change and set from BankFeature.Pain001Supported for non-type-1
        /// accounts. In archive mode PrepareBank overrides it from the stored payment.
        /// </summary>
        private bool isIsoBankPayment;
        #region --> Windows Form Designer generated code
        /// <summary>
        /// Designer container. timer1 is created inside it, so Dispose stops and releases the timer
        /// through this container.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Label label1;
        /// <summary>
        /// Beneficiary account (IBAN or other account text). It is upper-cased by the designer,
        /// offers auto-complete from stored beneficiaries and is reformatted by the validators.
        /// </summary>
        private TBDictionary tbBankkonto;
        private TBMessage tbMessage;
        private TBBetrag tbBetrag1;
        private Label label8;
        private Label label7;
        private Label label6;
        private Label label10;
        private CBCurrencies mccbWaehrungen1;
        private Button btnHolderSearch;
        private Button btnAccountSearch;
        private Label label5;
        private FocusedCheckBox chbBIC;
        /// <summary>
        /// Bank code entered instead of a BIC. It is saved as the bank account column, and
        /// non-empty text switches the bank country combo to clearing-system countries.
        /// </summary>
        private ZalroRix.Shared.GUI.Controls.TextBoxes.TextBoxBase tbFedwire;
        private Label lblFedwire;
        private ZalroRix.Shared.GUI.Controls.TextBoxes.TextBoxBase tbBIC;
        private GlassButton btnMoreInstruktion;
        /// <summary>
        /// Charges choice with three entries added in Load. Index 0, 1 and 2 map to the flags
        /// AllChargesBorneByUs, DetractedNotAllowed and AllChargesBorneByBeneficiary in
        /// SaveDataBank and back in SetChargesDropdown.
        /// </summary>
        private ComboBox cbbInstruktion;
        private Label label13;
        private Label lblBank;
        /// <summary>
        /// Bank address used in bank mode when chbBIC is unchecked. Its country changes are
        /// synchronised into cbBankLand by BankCountryCodeChanged.
        /// </summary>
        private TBAddress plzAddressBank;
        /// <summary>
        /// Beneficiary address. Validation needs at least two lines, and it also feeds the Fibu
        /// default booking text.
        /// </summary>
        private TBAddress plzAddress;
        private Timer timer1;
        /// <summary>
        /// The three payment-kind radios in typePanel all share rbPostZA_CheckedChanged. rbBankGiro
        /// is checked by the designer, so bank giro is the starting layout.
        /// </summary>
        private FocusedRadioButton rbGiroPlus;
        private FocusedRadioButton rbPostGiro;
        private FocusedRadioButton rbBankGiro;
        /// <summary>
        /// Visible only for debit accounts of type 1. Its visibility also selects the debit type
        /// used for beneficiary lookups and the loader used for BankAbroad beneficiaries.
        /// </summary>
        private Panel typePanel;
        /// <summary>
        /// Bank layout, shown by PrepareBank and hidden by UpdateTypeControls. btnOK_Click and
        /// ValidateData test its visibility to choose between the bank path and the giro paths.
        /// </summary>
        private Panel panelBank;
        private Panel panelPost2;
        private CheckBox chbOurCost;
        private ComboBox cbPostLand;
        private Label label11;
        private CheckBox chbUrgent;
        private Panel panelPost1;
        /// <summary>
        /// BIC or bank code for the giro layouts. MaxLength is 11 for giro plus and 15 for bank
        /// giro, and a valid BIC here disables tbPostAddress.
        /// </summary>
        private ZalroRix.Shared.GUI.Controls.TextBoxes.TextBoxBase tbPostBIC;
        private Label lblPostBIC;
        private TBAddress tbPostAddress;
        private Label label12;
        private Button btnInfo;
        private Label label14;
        private PictureBox pbSEPA;
        private LinkLabel lblSEPA;
        /// <summary>
        /// Bank country for ISO bank payments. It is shown only when isIsoBankPayment is true, and
        /// its selection counts as a SEPA criterion and is stored as the payment country.
        /// </summary>
        private ComboBox cbBankLand;
        private Label lblBankLand;
        private Label labelBeneficiaryAccount;
        #endregion

        #region --> Constructors
        /// <summary>
        /// Constructor for existing payments
        /// </summary>
        /// <param name="paymentId">Guid primary key for modified payment must be set</param>
        /// <param name="paymentListId">Guid primary key of active payment list must be set</param>
        public DlgBankAusland(Guid paymentId, Guid paymentListId)
        {
            // The wait cursor covers InitializeComponent and is reset before the extra event
            // wiring.
            Cursor.Current = Cursors.WaitCursor;
			// save parameters in dedicated variables
            modifiedPaymentId = paymentId;
            // A non-empty modifiedPaymentId sends Load into the branch for stored payments, where
            // the mode flags choose the archive, list or plain loader.
            PaymentListId = paymentListId;
            EbppPaymentId = Guid.Empty;

            InitializeComponent();

            Cursor.Current = Cursors.Default;
            // Must run after InitializeComponent, because it subscribes to controls created there.
            RegisterAdditionalEvents();
        }

        /// <summary>
        /// Constructor for new in payments
        /// </summary>
        /// <param name="ebppPaymentId">PrimaryKey for Ebpp-Payment, can be empty if no ebpp-payment used</param>
        public DlgBankAusland(Guid ebppPaymentId)
        {
            // With modifiedPaymentId empty, Load treats this as a new payment, and EbppMode
            // decides between LoadMaskEbpp and an empty entry form.
            Cursor.Current = Cursors.WaitCursor;
			// save parameters in dedicated variables
            modifiedPaymentId = Guid.Empty;
            PaymentListId = Guid.Empty;
            EbppPaymentId = ebppPaymentId;

            InitializeComponent();

            Cursor.Current = Cursors.Default;
            RegisterAdditionalEvents();
        }

        /// <summary>
        /// Constructor for creating payment from gui
        /// </summary>
        /// <param name="strDebitAccount">DebitAccount</param>
        /// <param name="strAccount">Account of Beneficiary</param>
        /// <param name="dAmount">Amout (Betrag)</param>
        /// <param name="strCurrency">Currency (Währung)</param>
        /// <param name="addNewDebitAccount"></param>
        /// <param name="beneficiaryId">Beneficiary which should be selected in the dialog</param>
        public DlgBankAusland(string strDebitAccount, string strAccount, double dAmount, string strCurrency, bool addNewDebitAccount, Guid beneficiaryId)
        {
            // save parameters in dedicated variables
            modifiedPaymentId = Guid.Empty;
            PaymentListId = Guid.Empty;
            EbppPaymentId = Guid.Empty;
            // inittialize frame innitially
            InitializeComponent();
            // set passed parameters to dialog members
            tbBankkonto.Text = strAccount;
            // These values are only stored here. Load's new-payment branch reads tbBankkonto.Text,
            // currency and debitAccount later, when controls and lookups are ready.
            tbBetrag1.Betrag = dAmount;
            currency = strCurrency;
            debitAccount = strDebitAccount;
            this.addNewDebitAccount = addNewDebitAccount;
            this.beneficiaryId = beneficiaryId;

            RegisterAdditionalEvents();
        }

        /// <summary>
        /// The setter restarts or stops the button animation on every assignment, so loaders and
        /// the instruction dialog never need to touch timer1 themselves.
        /// </summary>
        public string MoreInstructions
        {
            get
            { return moreInstructions; }
            set
            {
                moreInstructions = value;
                SetInstructionAnimation();
            }
        }
        #endregion

        /// <summary>
        /// Builds the accounting booking text from the profile template, whose default is "%BT -
        /// %BE1, %BE4". %ZA becomes a fixed resource string, %KO the account text and %BT the
        /// booking text, and the beneficiary address fills the %BE placeholders. For a booking text
        /// "Rent", the default template becomes "Rent - %BE1, %BE4" before the address step
        /// replaces the two address fields.
        /// </summary>
        protected override string GetWinFibuDefaultText()
        {
            string defaultBookingText = Settings.GetProfileString("IxsaTro", "WinFibuBuchungstext", "%BT - %BE1, %BE4", null, false);
            defaultBookingText = defaultBookingText.Replace("%ZA", Strings.String175);
            defaultBookingText = defaultBookingText.Replace("%KO", this.tbBankkonto.Text);
            defaultBookingText = defaultBookingText.Replace("%BT", this.cbBookingtexts1.Text);
            return plzAddress.Address.ReplaceFibuDefaultText(defaultBookingText);  // %BE1..%BE7
        }

        /// <summary>
        /// Both SelectedIndexChanged and SelectedValueChanged of each country combo go to
        /// TargetCountryChanged, so one selection can run it twice. The second run finds the codes
        /// already equal and only rewrites empty addresses again.
        /// </summary>
        private void RegisterAdditionalEvents()
        {
            // Init Events
            cbPostLand.SelectedIndexChanged += new System.EventHandler(this.TargetCountryChanged);
            cbPostLand.SelectedValueChanged += new System.EventHandler(this.TargetCountryChanged);
            cbBankLand.SelectedIndexChanged += new System.EventHandler(this.TargetCountryChanged);
            cbBankLand.SelectedValueChanged += new System.EventHandler(this.TargetCountryChanged);
            plzAddressBank.SetCountryCodeChangedEventHandler(this.BankCountryCodeChanged);
            tbPostAddress.SetCountryCodeChangedEventHandler(this.PostCountryCodeChanged);

            // if user leaves the iban-bankaccount field and the new payment-type is
            // Ausland Allgemein -> the country should be adopted to the country code of the iban
            tbBankkonto.Leave += TbBankkonto_Leave;
        }

        /// <summary>
        /// Copies the country part of the entered IBAN into the bank and post address controls. For
        /// example, a code "DE" from the IBAN sets both to "DE". Their country-changed events then
        /// run BankCountryCodeChanged and PostCountryCodeChanged, which move the two combos to the
        /// matching entry. Blank text or no extractable code leaves everything unchanged.
        /// </summary>
        private void TbBankkonto_Leave(object sender, EventArgs e)
        {
            string txtac = this.tbBankkonto.Text;

            if (!string.IsNullOrWhiteSpace(txtac))
            {
                string countryCode = IBANManager.ExtractCountryCodeFromIBAN(txtac);

                if (!string.IsNullOrWhiteSpace(countryCode))
                {
                    plzAddressBank.CountryCode = countryCode;
                    tbPostAddress.CountryCode = countryCode;
                }
            }
        }

        /// <summary>
        /// Moves cbBankLand to the address country only when the current selection differs. The
        /// check stops a loop with TargetCountryChanged, which writes the combo country back into
        /// the address. A code missing from ezagListe gives null, which clears the selection.
        /// </summary>
        private void BankCountryCodeChanged(object sender, EventArgs e)
        {
            // get changed countrycode, set cb to coudes name
            string land = plzAddressBank.CountryCode;
            if (!string.IsNullOrWhiteSpace(land))
            {
                var countryCodeName = cbBankLand.SelectedItem as CountryCodeName;
                if (countryCodeName == null || countryCodeName.Kennz != land)
                {
                    cbBankLand.SelectedItem = GetCountryCodeNameFromCode(land);
                }
            }
        }

        /// <summary>
        /// Same synchronisation as BankCountryCodeChanged, for the post address and cbPostLand.
        /// </summary>
        private void PostCountryCodeChanged(object sender, EventArgs e)
        {
            // get changed countrycode, set cb to coudes name
            string land = tbPostAddress.CountryCode;
            if (!string.IsNullOrWhiteSpace(land))
            {
                var countryCodeName = cbPostLand.SelectedItem as CountryCodeName;
                if (countryCodeName == null || countryCodeName.Kennz != land)
                {
                    cbPostLand.SelectedItem = GetCountryCodeNameFromCode(land);
                }
            }
        }

        /// <summary>
        /// Pushes a newly selected country into the visible address controls. The bank and post
        /// addresses are overwritten when their country is empty, they have no lines or the country
        /// differs. The beneficiary address is only filled when it has no country or no lines, so a
        /// beneficiary country already entered is never replaced by the bank country.
        /// </summary>
        private void TargetCountryChanged(object sender, EventArgs e)
        {
            var cb = sender as ComboBox;
            if (cb != null)
            {
                var selectedItem = cb.SelectedItem as CountryCodeName;
                if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.Kennz))
                {
                    // update addresses if enabled
                    if (tbPostAddress != null && !tbPostAddress.IsDisposed && tbPostAddress.IsVisible())
                    {
                        var adr = tbPostAddress.Address;
                        var cc = adr.CountryCode;
                        if (string.IsNullOrWhiteSpace(cc) || adr.LineCount() == 0 || cc != selectedItem.Kennz)
                        {
                            tbPostAddress.CountryCode = selectedItem.Kennz;
                        }
                    }

                    if (plzAddressBank != null && !plzAddressBank.IsDisposed && plzAddressBank.IsVisible())
                    {
                        var adr = plzAddressBank.Address;
                        var cc = adr.CountryCode;
                        if (string.IsNullOrWhiteSpace(cc) || adr.LineCount() == 0 || cc != selectedItem.Kennz)
                        {
                            plzAddressBank.CountryCode = selectedItem.Kennz;
                        }
                    }

                    if (plzAddress != null && !plzAddress.IsDisposed && plzAddress.IsVisible())
                    {
                        var adr = plzAddress.Address;
                        var cc = adr.CountryCode;
                        if (string.IsNullOrWhiteSpace(cc) || adr.LineCount() == 0)
                        {
                            plzAddress.CountryCode = selectedItem.Kennz;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Order matters here. PreparePostAndGiro may first refresh the IZV data, then the lists
        /// are read, and the charges combo gets its three entries before any loader calls
        /// SetChargesDropdown. Only after that is the payment source chosen. The final explicit
        /// chbBIC_CheckedChanged call syncs the BIC and bank-address visibility even when no loader
        /// changed the checkbox, since CheckedChanged does not fire for an unchanged value.
        /// </summary>
        private void DlgBankAusland_Load(object sender, System.EventArgs e)
        {
            // Init only::
            PreparePostAndGiro();
            // The dialog is created only to read its option rows and is never shown here. The
            // lists stay as filled until CallIZVDialog reloads them.
            using (DlgIZVListe dlg = new DlgIZVListe(false))
            {
                dlg.LoadIZVListe(IZVListe, GIPListe);
            }

            // Möglichkeit der Vervollständigung der Bankkonto-Eingabe
            tbBankkonto.AutoCompleteCustomSource = Beneficiary.GetAutoCompleteAccounts(Constants.PaymentType.BankAbroad);

            cbbInstruktion.Items.Add(Strings.String91);
            cbbInstruktion.Items.Add(Strings.String92);
            cbbInstruktion.Items.Add(Strings.String93);
            cbbInstruktion.SelectedIndex = 0;

            // End of init
            if (this.modifiedPaymentId != Guid.Empty)
            {
                // vorhandene Zahlung
                if (ArchiveMode)
                {
                    LoadMaskArchiv();
                }
                else if (PaymentListMode)
                {
                    this.LoadMaskPaymentList();
                }
                else
                {
                    LoadMask();
                }
            }
            else
            {
                if (EbppMode)
                {
                    LoadMaskEbpp();
                }
                else
                {
                    // neue Zahlung                
                    dtDueDate.Value = DefaultItemFunctions.GetDefaultDueDate();
                    // Currency, debit account and account text come from the GUI constructor. The
                    // other constructors leave currency empty, so the combo keeps its default.
                    if (currency.Length == 3)
                    {
                        mccbWaehrungen1.Text = currency;
                    }
                    if (debitAccount.Length > 0)
                    {
                        cbDebitAccounts1.SelectedAccount = IBANFunc.DisplayFormat(debitAccount);
                    }
                    else
                    {
                        cbDebitAccounts1.SelectedAccount = Account.GetAccountFromID(DefaultItemFunctions.GetDefaultDebitAccount(), false);
                    }

                    // Without a pre-filled account, the bank layout starts in BIC mode.
                    if (tbBankkonto.Text.Length == 0)
                    {
                        chbBIC.Checked = true;
                    }
                    chbUseInBalance.Checked = true;

                    // A beneficiary id from the constructor takes precedence over a lookup by
                    // account text. If the beneficiary's type is one of the four domestic types,
                    // EnsureDebitType is asked for an inland debit account before its fields are
                    // loaded.
                    var requestedDebitAccountType = DebitAccountType.All;
                    Beneficiary ben = null;
                    if (beneficiaryId != Guid.Empty)
                    {
                        ben = GetBeneficiary(beneficiaryId, out requestedDebitAccountType);
                    }
                    else if (tbBankkonto.Text.Length > 0)
                    {
                        ben = GetBeneficiary(tbBankkonto.Text, out requestedDebitAccountType);
                    }

                    if (requestedDebitAccountType != DebitAccountType.All)
                    {
                        EnsureDebitType(requestedDebitAccountType);
                    }

                    LoadBeneficiary(ben);
                }
            }

            // Called explicitly because setting chbBIC.Checked to its current value raises no
            // event, and the panels would otherwise keep their designer visibility.
            chbBIC_CheckedChanged(chbBIC, new EventArgs());
            GuiUtilities.ValidateFormHeight(this);
            CheckAddressFormat(plzAddress, btnIso1);
		}

        /// <summary>
        /// Steps in order: validate all fields, ask the base class for a target payment list (it
        /// may abort), and read the amount from text (0 if it does not parse). Next, finish any
        /// open accounting booking, with the foreign-currency flag set for every currency except
        /// CHF. Only then does it save through the layout that is showing. When the bank panel is
        /// hidden, the checked radio picks SaveDataPostGiro.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!ValidateData())
                return;

            var paymentListId = Guid.Empty;
            if (!GetPaymentListIdForPayment(ref paymentListId)) return;

            double tbBetrag1Value = 0;
            double.TryParse(tbBetrag1.Text, out tbBetrag1Value);

            if (!FibuFinishBookingOpen(tbBetrag1Value, mccbWaehrungen1.Text != "CHF", mccbWaehrungen1.Text))
                return;
            
            if (this.panelBank.Visible)
                SaveDataBank(paymentListId);
            else if (rbGiroPlus.Checked || rbBankGiro.Checked || rbPostGiro.Checked)
                SaveDataPostGiro(paymentListId);
        }

        /// <summary>
        /// Opens the holder search sorted by name. The account search opens it sorted by account.
        /// Both end in ProcessAccountSearch.
        /// </summary>
        private void btnHolderSearch_Click(object sender, System.EventArgs e)
        {
            ProcessAccountSearch(DlgSelectHolder.SortType.Name);
		}

		private void btnAccountSearch_Click(object sender, System.EventArgs e)
		{
            ProcessAccountSearch(DlgSelectHolder.SortType.Account);
		}

        /// <summary>
        /// Shared by the two search buttons and btnInfo, to show a hand cursor while hovering.
        /// </summary>
        private void OnMouseEnterSearch(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void OnMouseLeaveSearch(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// In BIC mode only tbBIC is shown. Otherwise the bank address and the Fedwire field
		/// replace it. The SEPA icon and the bank-country list depend on this mode, so both are
		/// refreshed.
		/// </summary>
		private void chbBIC_CheckedChanged(object sender, System.EventArgs e)
		{
            tbBIC.Visible = chbBIC.Checked;
            lblBank.Visible = !chbBIC.Checked;
            lblFedwire.Visible = !chbBIC.Checked;
            plzAddressBank.Visible = !chbBIC.Checked;
            tbFedwire.Visible = !chbBIC.Checked;
            ShowHideSepaIcon();
            UpdateLaenderComboBank();
		}

		/// <summary>
		/// Swaps between the two button images each tick (the designer sets a 500 ms interval) and
		/// flips the phase flag.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
            if (moreInstruktionAlternativeIcon)
                btnMoreInstruktion.Image = Images.weitere_instr_step0;
			else
                btnMoreInstruktion.Image = Images.weitere_instr_step1;
            moreInstruktionAlternativeIcon = !moreInstruktionAlternativeIcon;
		}

		/// <summary>
		/// The instructions dialog opens read-only when the form is. Only OK writes back through
		/// the MoreInstructions setter. The SEPA icon is recomputed because any instruction text
		/// fails the SEPA check.
		/// </summary>
		private void btnMoreInstruktion_Click(object sender, System.EventArgs e)
		{
            using (DlgInstructions dlg = new DlgInstructions(this.MoreInstructions, this.ReadOnlyMode))
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    MoreInstructions = dlg.Instructions;
                    ShowHideSepaIcon();
                }
            }
		}

        private void tbBankkonto_Leave(object sender, EventArgs e)
        {
            var iban = IBANFunc.IsIBAN(this.tbBankkonto.Text, true);
            if (IBANType.International == iban || IBANType.InternationalESR == iban)
            {
                this.tbBankkonto.Text = IBANFunc.DisplayFormat(this.tbBankkonto.Text);
            }
        }

        /// <summary>
        /// Extra instructions are disabled while the account is recognised as an international
        /// IBAN, and enabled again for other formats or empty text. DlgBankAusland_Shown repeats
        /// the same rule once the form appears.
        /// </summary>
        private void tbBankkonto_TextChanged(object sender, EventArgs e)
        {
            ShowHideSepaIcon();

            if (this.tbBankkonto.Text.Trim().Length > 0)
            {
                btnMoreInstruktion.Enabled = !(IBANFunc.IsIBAN(this.tbBankkonto.Text) == IBANType.International);
            }
            else
            {
                btnMoreInstruktion.Enabled = true;
            }
        }

        /// <summary>
        /// Ctrl+Enter in the beneficiary address starts a holder search, and in the account field
        /// an account search.
        /// </summary>
        private void plzAddress_CtrlEnterPressed()
        {
            this.btnHolderSearch.PerformClick();
        }

        private void tbBankkonto_CtrlEnterPressed()
        {
            this.btnAccountSearch.PerformClick();
        }

        /// <summary>
        /// Shows the IZV option dialog without a forced refresh, then reloads IZVListe and GIPListe
        /// from it.
        /// </summary>
        private void btnInfo_Click(object sender, EventArgs e)
        {
            CallIZVDialog(false);
        }

        /// <summary>
        /// CheckedChanged fires for the radio that loses its check as well as for the one that
        /// gains it. UpdateTypeControls acts only for the sender that is now checked.
        /// </summary>
        private void rbPostZA_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateTypeControls(sender);
        }

        /// <summary>
        /// Always switches to the giro layout (bank panel hidden, panelPost2 shown), then
        /// configures it for the checked radio. A null sender, as from PreparePostAndGiro, applies
        /// whichever radio is checked. Giro plus fixes the currency to EUR and limits countries to
        /// GIPListe. Bank giro allows a 15-character bank field. Post giro hides the account and
        /// bank inputs completely.
        /// </summary>
        private void UpdateTypeControls(object sender)
        {
            this.panelBank.Visible = false;
            this.panelPost2.Visible = true;
            if ((this.rbGiroPlus.Checked) && ((sender == this.rbGiroPlus) || (sender == null)))
            {
                this.label1.Visible = true;
                this.tbBankkonto.Visible = true;
                this.labelBeneficiaryAccount.Visible = true;
                this.btnAccountSearch.Visible = true;
                this.panelPost1.Visible = true;
                this.lblPostBIC.Text = Strings.String131;
                // Eleven characters is the longest BIC form, which ValidatePostGiroPlus enforces.
                this.tbPostBIC.MaxLength = 11;
                // if (DebitIsSepa) -> checkbox should be disabled and hidden
                // (requirement for EZAG-Products GI, CI and EG is, that the debit account is SEPA-capable)
                if (this.DebitIsSepa)
                {
                    this.chbOurCost.Checked = false;
                    this.chbOurCost.Visible = false;
                    this.chbOurCost.Enabled = false;
                }
                else
                {
                    // With a non-SEPA debit account the our-cost option is forced on and shown,
                    // but the user cannot clear it.
                    this.chbOurCost.Checked = true;
                    this.chbOurCost.Visible = true;
                    this.chbOurCost.Enabled = false;
                }
                this.chbUrgent.Checked = false;
                this.chbUrgent.Visible = false;
                // Giro plus is EUR-only. The currency combo is locked, and the other two kinds
                // unlock it again.
                this.mccbWaehrungen1.Text = "EUR";
                this.mccbWaehrungen1.Enabled = false;
                this.LoadLaenderComboGIP();
            }
            else if ((this.rbBankGiro.Checked) && ((sender == this.rbBankGiro) || (sender == null)))
            {
                this.label1.Visible = true;
                this.tbBankkonto.Visible = true;
                this.labelBeneficiaryAccount.Visible = true;
                this.btnAccountSearch.Visible = true;
                this.panelPost1.Visible = true;
                this.lblPostBIC.Text = Strings.String130;
                // Fifteen matches the upper limit checked in ValidateBankGiro, because this field
                // may also hold a bank code instead of a BIC.
                this.tbPostBIC.MaxLength = 15;
                this.chbOurCost.Visible = true;
                this.chbOurCost.Enabled = true;
                this.chbUrgent.Visible = true;
                this.mccbWaehrungen1.Enabled = true;
                this.LoadLaenderComboEZAG();
            }
            else if ((this.rbPostGiro.Checked) && ((sender == this.rbPostGiro) || (sender == null)))
            {
                this.label1.Visible = false;
                this.tbBankkonto.Visible = false;
                this.labelBeneficiaryAccount.Visible = false;
                this.btnAccountSearch.Visible = false;
                this.panelPost1.Visible = false;
                this.chbOurCost.Visible = true;
                this.chbOurCost.Enabled = true;
                this.chbUrgent.Visible = true;
                this.mccbWaehrungen1.Enabled = true;
                this.LoadLaenderComboEZAG();
            }
        }

        /// <summary>
        /// Called by tbBetrag1 to adjust a typed amount. Only CHF amounts are checked, and only
        /// while roundCHFAmount is on. If Utilities.RoundAmountTo5 changes the value, the user
        /// confirms: OK returns the rounded amount, while Cancel keeps the typed amount and
        /// switches rounding off for good in the profile.
        /// </summary>
        private double tbBetrag1_TBBetragRoundAmount(double amount)
        {
            if (this.mccbWaehrungen1.Text == "CHF" && roundCHFAmount)
            {
                double roundedAmount = Utilities.RoundAmountTo5(amount);
                if (roundedAmount != amount)
                {
                    if (new MsgBoxCheck().Show("ShowRoundAmountWarning", DialogResult.OK, Strings.String104, Strings.String160, Strings.String161, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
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
            return amount;
        }

        private void btnFibu_Click(object sender, System.EventArgs e)
        {
            // The flags passed are currency not CHF and currency is CHF. btnOK_Click uses the same
            // foreign-currency test.
            FibuPressed(mccbWaehrungen1.Text != "CHF", mccbWaehrungen1.Text == "CHF");
        }
        #region --> Load and Save
        /// <summary>
        /// Loads a stored payment by id from VWPayment. If no row is found, the form stays as Load
        /// prepared it. The four domestic payment types select a giro radio and its fields, and
        /// every other type is loaded into the bank layout. Accounting and EBPP details are read
        /// after the fields.
        /// </summary>
        private void LoadMask()
        {
            var tmpvwpayment = new VWPayment(ZalroRix.Shared.Core.KindOfDB.Current);
            tmpvwpayment.Query.Where(tmpvwpayment.Query.PaymentId.Equal(modifiedPaymentId));
            if (tmpvwpayment.Query.Load())
            {
                // A missing due date falls back to today.
                dtDueDate.Value = tmpvwpayment.DueDate ?? System.DateTime.Today;
                cbDebitAccounts1.SelectedAccount = tmpvwpayment.Number;
                cbBookingtexts1.Text = tmpvwpayment.Bookingtext;
                plzAddress.Address = tmpvwpayment.GetBeneficiaryAddress();
                tbBetrag1.Betrag = Convert.ToDouble(tmpvwpayment.Amount);
                tbMessage.Text = tmpvwpayment.Message;
                mccbWaehrungen1.Text = tmpvwpayment.Currency;
                // The checkbox is checked when the NotIncludeInBalance bit is set. Both save
                // methods set that bit when the box is checked, so the value round-trips.
                chbUseInBalance.Checked = (Utilities.GetSafeInt(tmpvwpayment.Flag) & (int)PaymentFlag.NotIncludeInBalance) == (int)PaymentFlag.NotIncludeInBalance;

                // save payment infos
                switch (tmpvwpayment.PaymentType)
                {
                    case (int)Constants.PaymentType.BankGiroPlusInland:   // GI
                        this.LoadGIPFields(tmpvwpayment);
                        break;
                    case (int)Constants.PaymentType.InlandZahlung:        // bank giro
                        this.LoadBGIFields(tmpvwpayment);
                        break;
                    case (int)Constants.PaymentType.Zahlungsauftrag:      // Sepa bank giro
                        this.LoadPGIFields(tmpvwpayment);
                        break;
                    case (int)Constants.PaymentType.PostAuftragInland:    // CI
                        this.LoadPCAFields(tmpvwpayment);
                        break;
                    default:                							// Ausland Allgemein
                        this.LoadFWFields(tmpvwpayment);
                        break;
                }

                // bookings infos
                FibuReadBooking(tmpvwpayment.CMFibuName, Utilities.GetSafeInt(tmpvwpayment.CMPeriodeId), Utilities.GetSafeInt(tmpvwpayment.CMBookingId));

                // save ebpp infos
                ReadEbppInfo(tmpvwpayment.EbppPaymentId, Utilities.GetSafeInt(tmpvwpayment.DocType), Utilities.GetSafeDateTime(tmpvwpayment.InDate), tmpvwpayment.DetailLink1, Utilities.GetSafeBool(tmpvwpayment.XmlAvailable), Utilities.GetSafeBool(tmpvwpayment.PdfAvailable));
            }
        }

        /// <summary>
        /// Same as LoadMask but reads VWPaymentListItem by list item id. It sets no due date and
        /// reads no accounting or EBPP details.
        /// </summary>
        private void LoadMaskPaymentList()
        {
            var tmpvwpayment = new VWPaymentListItem(ZalroRix.Shared.Core.KindOfDB.Current);
            tmpvwpayment.Query.Where(tmpvwpayment.Query.PaymentListItemId.Equal(modifiedPaymentId));
            if (tmpvwpayment.Query.Load())
            {
                cbDebitAccounts1.SelectedAccount = tmpvwpayment.Number;
                cbBookingtexts1.Text = tmpvwpayment.Bookingtext;
                plzAddress.Address = tmpvwpayment.GetBeneficiaryAddress();
                tbBetrag1.Betrag = Convert.ToDouble(tmpvwpayment.Amount);
                tbMessage.Text = tmpvwpayment.Message;
                mccbWaehrungen1.Text = tmpvwpayment.Currency;
                chbUseInBalance.Checked = (Utilities.GetSafeInt(tmpvwpayment.Flag) & (int)PaymentFlag.NotIncludeInBalance) == (int)PaymentFlag.NotIncludeInBalance;

                // save payment infos
                switch (tmpvwpayment.PaymentType)
                {
                    case (int)Constants.PaymentType.BankGiroPlusInland:   // GI			   
                        this.LoadGIPFields(tmpvwpayment);
                        break;
                    case (int)Constants.PaymentType.InlandZahlung:        // bank giro
                        this.LoadBGIFields(tmpvwpayment);
                        break;
                    case (int)Constants.PaymentType.Zahlungsauftrag:      // Sepa bank giro
                        this.LoadPGIFields(tmpvwpayment);
                        break;
                    case (int)Constants.PaymentType.PostAuftragInland:    // CI
                        this.LoadPCAFields(tmpvwpayment);
                        break;
                    default:												// Ausland Allgemein
                        this.LoadFWFields(tmpvwpayment);
                        break;
                }
            }
        }

        /// <summary>
        /// Prefills a new payment from an EBPP record. The XML and PDF links are enabled only when
        /// the flag is set and the stored data is non-empty. The debit account is the default one.
        /// A stored BIC switches to BIC mode, and the explicit handler call updates visibility even
        /// when the checkbox value did not change.
        /// </summary>
        private void LoadMaskEbpp()
        {
            // load from database
            var ebppPayment = new EbppPayment(ZalroRix.Shared.Core.KindOfDB.Current);
            if (ebppPayment.LoadByPrimaryKey(EbppPaymentId))
            {
                // ebpp elements
                PrepareEbppControls(Utilities.GetSafeInt(ebppPayment.DocType), Utilities.GetSafeDateTime(ebppPayment.InDate), ebppPayment.DetailLink1, Utilities.GetSafeBool(ebppPayment.XmlAvailable) && ebppPayment.XmlData != null && ebppPayment.XmlData.Length > 0, Utilities.GetSafeBool(ebppPayment.PdfAvailable) && ebppPayment.PdfData != null && ebppPayment.PdfData.Length > 0);

                // default selection for last used debit account
                cbDebitAccounts1.SelectedAccount = Account.GetAccountFromID(DefaultItemFunctions.GetDefaultDebitAccount(), false);

                // payment infos
                dtDueDate.Value = Utilities.GetSafeDateTime(ebppPayment.DueDate);
                plzAddress.Address = ebppPayment.GetBeneficiaryAddress();
                tbBetrag1.Betrag = System.Convert.ToDouble(ebppPayment.Amount);
                mccbWaehrungen1.Text = ebppPayment.Currency;
                chbUseInBalance.Checked = true;

                // bank infos
                tbBankkonto.Text = IBANFunc.DisplayFormat(ebppPayment.BenAccount); // may be empty
                tbBIC.Text = ebppPayment.BankBic; // may be empty
                chbBIC.Checked = tbBIC.Text.Length > 0;
                chbBIC_CheckedChanged(chbBIC, new EventArgs());
            }
        }

        //<summary>
        //All payment data are loaded from the data bank
        //</summary>
        private void LoadGIPFields(VWPayment vwp)
        {
            // Checking the radio first runs UpdateTypeControls, which rebuilds cbPostLand with
            // giro-plus countries. The country selection below must therefore come after it. The
            // account is put into IBAN display form, and the result is then passed through ESR
            // formatting.
            this.rbGiroPlus.Checked = true;
            this.tbBankkonto.Text = IBANFunc.DisplayFormat(vwp.BenAccount);
            this.tbBankkonto.Text = ESRFunc.DisplayFormatPK(this.tbBankkonto.Text);
            this.tbPostAddress.Address = vwp.GetBankAddress();
            this.tbPostBIC.Text = vwp.BankBIC;
            cbPostLand.SelectedItem = GetCountryCodeNameFromCode(vwp.Country);
            cbBankLand.SelectedItem = GetCountryCodeNameFromCode(vwp.Country);

        }

        private void LoadGIPFields(VWPaymentListItem vwp)
        {
            this.rbGiroPlus.Checked = true;
            this.tbBankkonto.Text = IBANFunc.DisplayFormat(vwp.BenAccount);
            this.tbBankkonto.Text = ESRFunc.DisplayFormatPK(this.tbBankkonto.Text);
            this.tbPostAddress.Address = vwp.GetBankAddress();
            this.tbPostBIC.Text = vwp.BankBIC;
            cbPostLand.SelectedItem = GetCountryCodeNameFromCode(vwp.Country);
            cbBankLand.SelectedItem = GetCountryCodeNameFromCode(vwp.Country);
        }

        /// <summary>
        /// Account text is not touched here. Callers such as ProcessAccountSearch set it before
        /// loading the beneficiary.
        /// </summary>
        private void LoadGIPFields(Beneficiary ben)
        {
            this.rbGiroPlus.Checked = true;
            this.tbPostBIC.Text = ben.BankBIC;
            this.tbPostAddress.Address = ben.GetBankAddress();
            cbPostLand.SelectedItem = GetCountryCodeNameFromCode(ben.Country);
            cbBankLand.SelectedItem = GetCountryCodeNameFromCode(ben.Country);
        }

        /// <summary>
        /// Fills the bank layout. A stored BIC selects BIC mode, and the Fedwire field comes from
        /// the bank account column. The charges combo is decoded from the flag bits, and the
        /// explicit handler call refreshes visibility even when chbBIC kept its value.
        /// </summary>
        private void LoadFWFields(VWPayment vwp)
        {
            // load data into form
            this.tbBankkonto.Text = IBANFunc.DisplayFormat(vwp.BenAccount);
            plzAddressBank.Address = vwp.GetBankAddress();
            this.tbFedwire.Text = vwp.BankAccount;
            this.tbBIC.Text = vwp.BankBIC;
            chbBIC.Checked = tbBIC.Text.Length > 0;
            MoreInstructions = vwp.BankInstruction;
            SetChargesDropdown(Utilities.GetSafeInt(vwp.Flag));
            cbPostLand.SelectedItem = GetCountryCodeNameFromCode(vwp.Country);
            cbBankLand.SelectedItem = GetCountryCodeNameFromCode(vwp.Country);
            chbBIC_CheckedChanged(chbBIC, new EventArgs());
        }

        private void LoadFWFields(VWPaymentListItem vwp)
        {
            // load data into form
            this.tbBankkonto.Text = IBANFunc.DisplayFormat(vwp.BenAccount);
            plzAddressBank.Address = vwp.GetBankAddress();
            this.tbFedwire.Text = vwp.BankAccount;
            this.tbBIC.Text = vwp.BankBIC;
            chbBIC.Checked = tbBIC.Text.Length > 0;
            MoreInstructions = vwp.BankInstruction;
            SetChargesDropdown(Utilities.GetSafeInt(vwp.Flag));
            cbPostLand.SelectedItem = GetCountryCodeNameFromCode(vwp.Country);
            cbBankLand.SelectedItem = GetCountryCodeNameFromCode(vwp.Country);
            chbBIC_CheckedChanged(chbBIC, new EventArgs());
        }

        private void LoadFWFields(Beneficiary ben)
        {
            // load data into form
            plzAddressBank.Address = ben.GetBankAddress();
            this.tbFedwire.Text = ben.BankAccount;
            this.tbBIC.Text = ben.BankBIC;
            chbBIC.Checked = tbBIC.Text.Length > 0;
            MoreInstructions = ben.BankInstruction;
            SetChargesDropdown(Utilities.GetSafeInt(ben.Flag));
            cbPostLand.SelectedItem = GetCountryCodeNameFromCode(ben.Country);
            cbBankLand.SelectedItem = GetCountryCodeNameFromCode(ben.Country);
            chbBIC_CheckedChanged(chbBIC, new EventArgs());
        }

        /// <summary>
        /// Shows the bank account column in the post BIC field when present and the BIC otherwise.
        /// This is the reverse of SaveDataPostGiro, which splits that field into BIC or bank
        /// account.
        /// </summary>
        private void LoadBGIFields(VWPayment vwp)
        {
            this.rbBankGiro.Checked = true;
            this.tbBankkonto.Text = IBANFunc.DisplayFormat(vwp.BenAccount);
            this.tbPostAddress.Address = vwp.GetBankAddress();
            this.tbPostBIC.Text = String.IsNullOrEmpty(vwp.BankAccount) ? vwp.BankBIC : vwp.BankAccount;
            cbPostLand.SelectedItem = GetCountryCodeNameFromCode(vwp.Country);
            cbBankLand.SelectedItem = GetCountryCodeNameFromCode(vwp.Country);
            // Each option checkbox reflects one flag bit. For example, a flag holding both
            // CostPayedByUs and UrgentPayment checks both boxes.
            this.chbOurCost.Checked = ((Utilities.GetSafeInt(vwp.Flag) & (int)PaymentFlag.CostPayedByUs) == (int)PaymentFlag.CostPayedByUs);
            this.chbUrgent.Checked = ((Utilities.GetSafeInt(vwp.Flag) & (int)PaymentFlag.UrgentPayment) == (int)PaymentFlag.UrgentPayment);
        }

        private void LoadBGIFields(VWPaymentListItem vwp)
        {
            this.rbBankGiro.Checked = true;
            this.tbBankkonto.Text = IBANFunc.DisplayFormat(vwp.BenAccount);
            this.tbPostAddress.Address = vwp.GetBankAddress();
            this.tbPostBIC.Text = String.IsNullOrEmpty(vwp.BankAccount) ? vwp.BankBIC : vwp.BankAccount;
            cbPostLand.SelectedItem = GetCountryCodeNameFromCode(vwp.Country);
            cbBankLand.SelectedItem = GetCountryCodeNameFromCode(vwp.Country);
            this.chbOurCost.Checked = ((Utilities.GetSafeInt(vwp.Flag) & (int)PaymentFlag.CostPayedByUs) == (int)PaymentFlag.CostPayedByUs);
            this.chbUrgent.Checked = ((Utilities.GetSafeInt(vwp.Flag) & (int)PaymentFlag.UrgentPayment) == (int)PaymentFlag.UrgentPayment);
        }

        private void LoadBGIFields(Beneficiary ben)
        {
            this.rbBankGiro.Checked = true;
            this.tbPostAddress.Address = ben.GetBankAddress();
            this.tbPostBIC.Text = ben.BankBIC;
            cbPostLand.SelectedItem = GetCountryCodeNameFromCode(ben.Country);
            cbBankLand.SelectedItem = GetCountryCodeNameFromCode(ben.Country);
            this.chbOurCost.Checked = ((Utilities.GetSafeInt(ben.Flag) & (int)PaymentFlag.CostPayedByUs) == (int)PaymentFlag.CostPayedByUs);
            this.chbUrgent.Checked = ((Utilities.GetSafeInt(ben.Flag) & (int)PaymentFlag.UrgentPayment) == (int)PaymentFlag.UrgentPayment);
        }

        /// <summary>
        /// Loads a stored payment for the post giro radio with account text. There is no bank
        /// address or BIC, because that layout hides panelPost1.
        /// </summary>
        private void LoadPGIFields(VWPayment vwp)
        {
            this.rbPostGiro.Checked = true;
            this.tbBankkonto.Text = IBANFunc.DisplayFormat(vwp.BenAccount);
            cbPostLand.SelectedItem = GetCountryCodeNameFromCode(vwp.Country);
            cbBankLand.SelectedItem = GetCountryCodeNameFromCode(vwp.Country);
            this.chbOurCost.Checked = ((Utilities.GetSafeInt(vwp.Flag) & (int)PaymentFlag.CostPayedByUs) == (int)PaymentFlag.CostPayedByUs);
            this.chbUrgent.Checked = ((Utilities.GetSafeInt(vwp.Flag) & (int)PaymentFlag.UrgentPayment) == (int)PaymentFlag.UrgentPayment);
        }

        private void LoadPGIFields(VWPaymentListItem vwp)
        {
            this.rbPostGiro.Checked = true;
            this.tbBankkonto.Text = IBANFunc.DisplayFormat(vwp.BenAccount);
            cbPostLand.SelectedItem = GetCountryCodeNameFromCode(vwp.Country);
            cbBankLand.SelectedItem = GetCountryCodeNameFromCode(vwp.Country);
            this.chbOurCost.Checked = ((Utilities.GetSafeInt(vwp.Flag) & (int)PaymentFlag.CostPayedByUs) == (int)PaymentFlag.CostPayedByUs);
            this.chbUrgent.Checked = ((Utilities.GetSafeInt(vwp.Flag) & (int)PaymentFlag.UrgentPayment) == (int)PaymentFlag.UrgentPayment);
        }

        private void LoadPGIFields(Beneficiary ben)
        {
            this.rbPostGiro.Checked = true;
            cbPostLand.SelectedItem = GetCountryCodeNameFromCode(ben.Country);
            cbBankLand.SelectedItem = GetCountryCodeNameFromCode(ben.Country);
            this.chbOurCost.Checked = ((Utilities.GetSafeInt(ben.Flag) & (int)PaymentFlag.CostPayedByUs) == (int)PaymentFlag.CostPayedByUs);
            this.chbUrgent.Checked = ((Utilities.GetSafeInt(ben.Flag) & (int)PaymentFlag.UrgentPayment) == (int)PaymentFlag.UrgentPayment);
        }

        /// <summary>
        /// Also selects the post giro radio, but sets no account text. On save, post giro always
        /// writes PostAuftragInland with the account cleared.
        /// </summary>
        private void LoadPCAFields(VWPayment vwp)
        {
            this.rbPostGiro.Checked = true;
            cbPostLand.SelectedItem = GetCountryCodeNameFromCode(vwp.Country);
            cbBankLand.SelectedItem = GetCountryCodeNameFromCode(vwp.Country);
            this.chbOurCost.Checked = ((Utilities.GetSafeInt(vwp.Flag) & (int)PaymentFlag.CostPayedByUs) == (int)PaymentFlag.CostPayedByUs);
            this.chbUrgent.Checked = ((Utilities.GetSafeInt(vwp.Flag) & (int)PaymentFlag.UrgentPayment) == (int)PaymentFlag.UrgentPayment);
        }

        private void LoadPCAFields(VWPaymentListItem vwp)
        {
            this.rbPostGiro.Checked = true;
            cbPostLand.SelectedItem = GetCountryCodeNameFromCode(vwp.Country);
            cbBankLand.SelectedItem = GetCountryCodeNameFromCode(vwp.Country);
            this.chbOurCost.Checked = ((Utilities.GetSafeInt(vwp.Flag) & (int)PaymentFlag.CostPayedByUs) == (int)PaymentFlag.CostPayedByUs);
            this.chbUrgent.Checked = ((Utilities.GetSafeInt(vwp.Flag) & (int)PaymentFlag.UrgentPayment) == (int)PaymentFlag.UrgentPayment);
        }

        private void LoadPCAFields(Beneficiary ben)
        {
            this.rbPostGiro.Checked = true;
            cbPostLand.SelectedItem = GetCountryCodeNameFromCode(ben.Country);
            cbBankLand.SelectedItem = GetCountryCodeNameFromCode(ben.Country);
            this.chbOurCost.Checked = ((Utilities.GetSafeInt(ben.Flag) & (int)PaymentFlag.CostPayedByUs) == (int)PaymentFlag.CostPayedByUs);
            this.chbUrgent.Checked = ((Utilities.GetSafeInt(ben.Flag) & (int)PaymentFlag.UrgentPayment) == (int)PaymentFlag.UrgentPayment);
        }

        /// <summary>
        /// Archive variant of LoadMask, reading VWArchiv. It reads EBPP details but no accounting
        /// booking.
        /// </summary>
        private void LoadMaskArchiv()
        {
            var tmpvwpayment = new VWArchiv(ZalroRix.Shared.Core.KindOfDB.Current);
            tmpvwpayment.Query.Where(tmpvwpayment.Query.PaymentId.Equal(modifiedPaymentId));
            if (tmpvwpayment.Query.Load())
            {
                this.dtDueDate.Value = tmpvwpayment.DueDate ?? System.DateTime.Today;
                this.cbDebitAccounts1.SelectedAccount = tmpvwpayment.Number;
                this.cbBookingtexts1.Text = tmpvwpayment.Bookingtext;
                this.plzAddress.Address = tmpvwpayment.GetBeneficiaryAddress();
                this.tbBetrag1.Betrag = Convert.ToDouble(tmpvwpayment.Amount);
                this.tbMessage.Text = tmpvwpayment.Message;
                this.mccbWaehrungen1.Text = tmpvwpayment.Currency;
                this.chbUseInBalance.Checked = (Utilities.GetSafeInt(tmpvwpayment.Flag) & (int)PaymentFlag.NotIncludeInBalance) == (int)PaymentFlag.NotIncludeInBalance;

                switch (tmpvwpayment.PaymentType)
                {
                    case (int)Constants.PaymentType.BankGiroPlusInland:	// GI
                        this.LoadGIPFieldsArchiv(tmpvwpayment);
                        break;
                    case (int)Constants.PaymentType.InlandZahlung:      // bank giro
                        this.LoadBGIFieldsArchiv(tmpvwpayment);
                        break;
                    case (int)Constants.PaymentType.Zahlungsauftrag:	// Sepa bank giro
                        this.LoadPGIFieldsArchiv(tmpvwpayment);
                        break;
                    case (int)Constants.PaymentType.PostAuftragInland:	// CI
                        this.LoadPCAFieldsArchiv(tmpvwpayment);
                        break;
                    default:
                        this.LoadFWFieldsArchiv(tmpvwpayment);			// Ausland Allgemein
                        break;
                }

                // save ebpp infos
                ReadEbppInfo(tmpvwpayment.EbppPaymentId, Utilities.GetSafeInt(tmpvwpayment.DocType), Utilities.GetSafeDateTime(tmpvwpayment.InDate), tmpvwpayment.DetailLink1, Utilities.GetSafeBool(tmpvwpayment.XmlAvailable), Utilities.GetSafeBool(tmpvwpayment.PdfAvailable));
            }
        }

        private void LoadFWFieldsArchiv(VWArchiv vwp)
        {
            // load data into form
            tbBankkonto.Text = IBANFunc.DisplayFormat(vwp.BenAccount);
            plzAddressBank.Address = vwp.GetBankAddress();
            tbFedwire.Text = vwp.BankAccount;
            tbBIC.Text = vwp.BankBIC;
            // Bankdaten wie BIC, Fedwire, SAD sind nur hier und im Feld tbBankkonto möglich
            chbBIC.Checked = tbBIC.Text.Length > 0;
            MoreInstructions = vwp.BankInstruction;
            SetChargesDropdown(Utilities.GetSafeInt(vwp.Flag));
            cbPostLand.SelectedItem = GetCountryCodeNameFromCode(vwp.Country);
            cbBankLand.SelectedItem = GetCountryCodeNameFromCode(vwp.Country);
            chbBIC_CheckedChanged(chbBIC, new EventArgs());
        }

        /// <summary>
        /// Maps stored flag bits to the charges combo index. AllChargesBorneByBeneficiary is tested
        /// first, so a value with both bits selects index 2. DetractedNotAllowed alone selects 1,
        /// and anything else selects 0. Enum.Parse of a numeric string yields a value even for
        /// undefined combinations, and any exception falls back to index 0.
        /// </summary>
        private void SetChargesDropdown(int flagFromDB)
        {
            try
            {
                var paymentFlag = (PaymentFlag)Enum.Parse(typeof(PaymentFlag), flagFromDB.ToString());

                if ((paymentFlag & PaymentFlag.AllChargesBorneByBeneficiary) == PaymentFlag.AllChargesBorneByBeneficiary)
                {
                    cbbInstruktion.SelectedIndex = 2;
                }
                else if ((paymentFlag & PaymentFlag.DetractedNotAllowed) == PaymentFlag.DetractedNotAllowed)
                {
                    cbbInstruktion.SelectedIndex = 1;
                }
                else
                {
                    cbbInstruktion.SelectedIndex = 0;
                }
            }
            catch
            {
                cbbInstruktion.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Unlike the live giro-plus loaders, the archive version fills the post BIC field from the
        /// bank account column, not from the BIC column.
        /// </summary>
        private void LoadGIPFieldsArchiv(VWArchiv vwp)
        {
            this.rbGiroPlus.Checked = true;

            this.tbBankkonto.Text = IBANFunc.DisplayFormat(vwp.BenAccount);
            this.tbBankkonto.Text = ESRFunc.DisplayFormatPK(this.tbBankkonto.Text);
            this.tbPostAddress.Address = vwp.GetBankAddress();
            this.tbPostBIC.Text = vwp.BankAccount;
            cbPostLand.SelectedItem = GetCountryCodeNameFromCode(vwp.Country);
            cbBankLand.SelectedItem = GetCountryCodeNameFromCode(vwp.Country);
        }

        private void LoadBGIFieldsArchiv(VWArchiv vwp)
        {
            this.rbBankGiro.Checked = true;
            this.tbBankkonto.Text = IBANFunc.DisplayFormat(vwp.BenAccount);
            this.tbPostAddress.Address = vwp.GetBankAddress();
            this.tbPostBIC.Text = String.IsNullOrEmpty(vwp.BankAccount) ? vwp.BankBIC : vwp.BankAccount;
            cbPostLand.SelectedItem = GetCountryCodeNameFromCode(vwp.Country);
            cbBankLand.SelectedItem = GetCountryCodeNameFromCode(vwp.Country);
            this.chbOurCost.Checked = ((Utilities.GetSafeInt(vwp.Flag) & (int)PaymentFlag.CostPayedByUs) == (int)PaymentFlag.CostPayedByUs);
            this.chbUrgent.Checked = ((Utilities.GetSafeInt(vwp.Flag) & (int)PaymentFlag.UrgentPayment) == (int)PaymentFlag.UrgentPayment);
        }

        private void LoadPGIFieldsArchiv(VWArchiv vwp)
        {
            this.rbPostGiro.Checked = true;
            this.tbBankkonto.Text = IBANFunc.DisplayFormat(vwp.BenAccount);
            cbPostLand.SelectedItem = GetCountryCodeNameFromCode(vwp.Country);
            cbBankLand.SelectedItem = GetCountryCodeNameFromCode(vwp.Country);
            this.chbOurCost.Checked = ((Utilities.GetSafeInt(vwp.Flag) & (int)PaymentFlag.CostPayedByUs) == (int)PaymentFlag.CostPayedByUs);
            this.chbUrgent.Checked = ((Utilities.GetSafeInt(vwp.Flag) & (int)PaymentFlag.UrgentPayment) == (int)PaymentFlag.UrgentPayment);
        }

        private void LoadPCAFieldsArchiv(VWArchiv vwp)
        {
            this.rbPostGiro.Checked = true;
            cbPostLand.SelectedItem = GetCountryCodeNameFromCode(vwp.Country);
            cbBankLand.SelectedItem = GetCountryCodeNameFromCode(vwp.Country);
            this.chbOurCost.Checked = ((Utilities.GetSafeInt(vwp.Flag) & (int)PaymentFlag.CostPayedByUs) == (int)PaymentFlag.CostPayedByUs);
            this.chbUrgent.Checked = ((Utilities.GetSafeInt(vwp.Flag) & (int)PaymentFlag.UrgentPayment) == (int)PaymentFlag.UrgentPayment);
        }
        #endregion

        #region --> Internal methods
        /// <summary>
        ///  returns the country-code-name for a iso-code (spelling for frontend e.g. Oesterreich for AT
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private CountryCodeName GetCountryCodeNameFromCode(string code)
        {
            foreach (CountryCodeName t in ezagListe)
            {
                if (t.Kennz == code)
                {
                    return t;
                }
            }
            return null;
        }

        /// <summary>
        /// Runs the holder search and applies the chosen holder. With an account, the beneficiary
        /// is reloaded by id, and a domestic beneficiary needs an inland debit account. If
        /// EnsureDebitType refuses, the method returns and keeps the address and account already
        /// copied. A holder without account but of type PostAuftragInland also needs an inland
        /// debit account. Currency and accounting account are taken from the holder on success. The
        /// dialog is disposed on every path.
        /// </summary>
        private void ProcessAccountSearch(DlgSelectHolder.SortType sortType)
        {
            DlgSelectHolder dlgs;
            if (sortType == DlgSelectHolder.SortType.Account)
                dlgs = new DlgSelectHolder(ZalroRix.Shared.Core.Constants.PaymentType.AllAbroad, tbBankkonto.Text, sortType);
            else
                dlgs = new DlgSelectHolder(ZalroRix.Shared.Core.Constants.PaymentType.BankAbroad, (plzAddress.Address as InternationalAddress).Name, sortType);

            if (dlgs.ShowDialog() == DialogResult.OK)
            {
                this.plzAddress.Address = dlgs.Holder.GetBeneficiaryAddress();
                this.tbBankkonto.Text = IBANFunc.DisplayFormat(dlgs.Holder.BenAccount);
                if (tbBankkonto.Text.Length > 0)
                {
                    var requestedDebitAccountType = DebitAccountType.All;
                    var ben = this.GetBeneficiary(dlgs.Holder.BeneficiaryID.Value, out requestedDebitAccountType);
                    if (requestedDebitAccountType != DebitAccountType.All)
                    {
                        if (!EnsureDebitType(requestedDebitAccountType))
                        {
                            dlgs.Dispose();
                            return;
                        }
                    }
                    LoadBeneficiary(ben);
                }
                else if ((int)Constants.PaymentType.PostAuftragInland == dlgs.Holder.PaymentType)
                {
                    if (!EnsureDebitType(DebitAccountType.Inland))
                    {
                        dlgs.Dispose();
                        return;
                    }
                    LoadBeneficiary(dlgs.Holder);
                }
                this.mccbWaehrungen1.Text = dlgs.Holder.Currency;
                FibuInitBeneficiary(dlgs.Holder.FibuAccountNo);
            }
            dlgs.Dispose();
        }

        /// <summary>
        /// Looks up a stored beneficiary by account. The debit type searched is Inland while the
        /// giro layout is visible and Bank otherwise. type stays All when nothing is found.
        /// </summary>
        private Beneficiary GetBeneficiary(string strKonto, out DebitAccountType type)
        {
            type = DebitAccountType.All;
			// Konto bereits vorhanden
            var ben = Beneficiary.GetBeneficiaryFromAccount(strKonto, typePanel.Visible ? DebitAccountType.Inland : DebitAccountType.Bank, Constants.PaymentType.Undefined);
            if (ben != null)
            {
                GetRequestedDebitAccountType(ben, out type);
            }
            return ben;
        }

        private Beneficiary GetBeneficiary(Guid beneficiaryId, out DebitAccountType type)
        {
            type = DebitAccountType.All;
            // Konto bereits vorhanden
            var ben = Beneficiary.GetEntity(beneficiaryId);
            if (ben != null)
            {
                GetRequestedDebitAccountType(ben, out type);
            }
            return ben;
        }

        /// <summary>
        /// Only the four domestic payment types ask for an inland debit account. Every other type
        /// leaves All, which callers read as no change needed.
        /// </summary>
        private void GetRequestedDebitAccountType(Beneficiary ben, out DebitAccountType type)
        {
            type = DebitAccountType.All;
            if (ben != null)
            {
                var paymentType = (Constants.PaymentType)Enum.Parse(typeof(Constants.PaymentType), ben.PaymentType.ToString());
                switch (paymentType)
                {
                    case Constants.PaymentType.BankGiroPlusInland:
                    case Constants.PaymentType.PostAuftragInland:
                    case Constants.PaymentType.Zahlungsauftrag:
                    case Constants.PaymentType.InlandZahlung:
                        type = DebitAccountType.Inland;
                        break;
                }
            }
        }

        /// <summary>
        /// The beneficiary is used only if BeneficiaryAddressConversionManager.Convert succeeds on
        /// it. The payment type chooses the field loader, and BankAbroad beneficiaries go to the
        /// bank giro fields while typePanel is visible. Afterwards the common and bank fields are
        /// set for every type, so a later switch of debit account finds BIC, bank address and
        /// Fedwire already filled. With no usable beneficiary, only BIC mode is switched on.
        /// </summary>
        private void LoadBeneficiary(Beneficiary ben)
        {
            if (ben != null && BeneficiaryAddressConversionManager.Convert(ben.BeneficiaryID.Value, ref ben))
            {
                switch ((Constants.PaymentType)Enum.Parse(typeof(Constants.PaymentType), ben.PaymentType.ToString()))
                {
                    case Constants.PaymentType.BankGiroPlusInland:
                        this.LoadGIPFields(ben);
                        break;
                    case Constants.PaymentType.InlandZahlung:
                        this.LoadBGIFields(ben);
                        break;
                    case Constants.PaymentType.BankAbroad:
                    case Constants.PaymentType.BankAbroadSepa:
                        if (typePanel.Visible)
                        {
                            this.LoadBGIFields(ben);
                        }
                        else
                        {
                            this.LoadFWFields(ben);
                        }
                        break;
                    case Constants.PaymentType.PostAuftragInland:
                        this.LoadPCAFields(ben);
                        break;
                    case Constants.PaymentType.Zahlungsauftrag:
                        this.LoadPGIFields(ben);
                        break;
                }

                this.plzAddress.Address = ben.GetBeneficiaryAddress();
                this.mccbWaehrungen1.Text = ben.Currency;
                tbBIC.Text = ben.BankBIC;
                // The checkbox follows whether a BIC is stored.
                chbBIC.Checked = (ben.BankBIC.Length > 0);

                this.plzAddressBank.Address = ben.GetBankAddress();
                this.tbFedwire.Text = ben.BankAccount;
                SetChargesDropdown(Utilities.GetSafeInt(ben.Flag));
                MoreInstructions = ben.BankInstruction;

                this.cbBookingtexts1.Text = ben.Bookingtext;

                FibuInitBeneficiary(ben.FibuAccountNo);
            }
            else
            {
                chbBIC.Checked = true;
            }
        }
        #endregion

        #region --> Validieren & Speichern
		/// <summary>
		/// Runs ValidateCommonData, then the checks for the active layout. Next come the OK/Cancel
		/// confirmations for our-cost and urgent options in bank giro and post giro, and last the
		/// decimal check for currencies without decimals. Any failing step returns false, and
		/// btnOK_Click then saves nothing.
		/// </summary>
		private bool ValidateData()
		{
            // Zahlungsart prüfen
            if (!ValidateCommonData())
                return false;

            if (this.panelBank.Visible)
            {
                if (!ValidateBankPayment())
                    return false;
            }
            else if (rbGiroPlus.Checked)
            {
                if (!ValidatePostGiroPlus())
                    return false;
            }
            else if (rbPostGiro.Checked)
            {
                if (!ValidatePostGiro())
                    return false;
            }
            else if (rbBankGiro.Checked)
            {
                if (!ValidateBankGiro())
                    return false;
            }

            if ((!this.panelBank.Visible) && (rbBankGiro.Checked || rbPostGiro.Checked))
            {
                if (this.chbOurCost.Checked)
                    if (MessageBox.Show(Strings.String177, Strings.String179, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
                        return false;

                if (this.chbUrgent.Checked)
                    if (MessageBox.Show(Strings.String178, Strings.String179, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
                        return false;
            }

            // Validieren: Beträge dürfen keine Kommawerte haben bei Währungen ohne Dezimalstellen.
            return ValidateCurrencyDecimal();
		}

        /// <summary>
        /// Returns the selected post country code, or an empty string when nothing is selected.
        /// </summary>
        private string GetPostLandKennzeichen()
        {
            if (cbPostLand.SelectedIndex >= 0)
                return ((CountryCodeName)cbPostLand.SelectedItem).Kennz;
            else
                return string.Empty;
        }

        /// <summary>
        /// Checks for the bank layout, stopping at the first failure with a balloon on the
        /// offending control. An international IBAN is reformatted, and any other recognised
        /// account type passes only after ShowIbanWarning is confirmed. The message may hold at
        /// most 120 characters, and a zero amount is allowed only in payment list mode. In BIC mode
        /// a valid BIC is needed, otherwise a bank address of at least two lines. EUR payments go
        /// through the SEPA dialog, and a visible bank country combo must have a selection.
        /// </summary>
        private bool ValidateBankPayment()
        {
            if (this.tbBankkonto.Text.Length == 0)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String82, tbBankkonto, true);
                return false;
            }

            var iban = IBANFunc.IsIBAN(this.tbBankkonto.Text, false);
            switch (iban)
            {
                case IBANType.No:
                    Balloon.Instance.ShowBalloonMessage(this, Strings.String55, tbBankkonto, true);
                    return false;

                case IBANType.International:
                    this.tbBankkonto.Text = IBANFunc.DisplayFormat(this.tbBankkonto.Text);
                    break;

                default:
                    if (!ShowIbanWarning())
                    {
                        this.tbBankkonto.SelectAll();
                        this.tbBankkonto.Focus();
                        return false;
                    }
                    break;
            }

            if (plzAddress.Address.LineCount() < 2)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String84, plzAddress, true);
                return false;
            }

            if (tbMessage.Text.Length > 120)
            {
                Balloon.Instance.ShowBalloonMessage(this, string.Format(Strings.String85, 120), tbMessage, true);
                return false;
            }

            if (!PaymentListMode && tbBetrag1.Betrag == 0)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String53, this.tbBetrag1, true);
                return false;
            }

            if (this.mccbWaehrungen1.Text.Length != 3)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String54, this.mccbWaehrungen1, true);
                return false;
            }

            if (chbBIC.Checked)
            {
                if (!ValidateBIC(this.tbBIC.Text, this.tbBIC))
                {
                    return false;
                }
            }
            else
            {
                if (plzAddressBank.Address.LineCount() < 2)
                {
                    Balloon.Instance.ShowBalloonMessage(this, Strings.String95, this.plzAddressBank, true);
                    return false;
                }
            }

            // ShowSepaDialog(false) opens the dialog only when the payment misses a SEPA
            // criterion, and returns false if the user does not confirm with OK.
            if ((this.mccbWaehrungen1.Text == "EUR") && (!ShowSepaDialog(false)))    // auch sepa ^^
                return false;

            if (this.cbBankLand.Visible && this.cbBankLand.SelectedIndex == -1)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String152, this.cbBankLand, true);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Giro plus accepts only an international IBAN. Any other recognised format gets its own
        /// message. It then requires the beneficiary address, a message of at most 140 characters,
        /// a non-zero amount outside list mode, a valid BIC, a bank address with at least two lines
        /// and a country. The final check asks for an IZV row for product "GI".
        /// </summary>
        private bool ValidatePostGiroPlus()
        {
            if (tbBankkonto.Text.Length == 0)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String82, tbBankkonto, true);
                return false;
            }

            var iban = IBANFunc.IsIBAN(this.tbBankkonto.Text, false);
            switch (iban)
            {
                case IBANType.No:
                    Balloon.Instance.ShowBalloonMessage(this, Strings.String55, tbBankkonto, true);
                    return false;

                case IBANType.International:
                    tbBankkonto.Text = IBANFunc.DisplayFormat(tbBankkonto.Text);
                    break;

                default:
                    Balloon.Instance.ShowBalloonMessage(this, Strings.String151, tbBankkonto, true);
                    return false;
            }

            if (plzAddress.Address.LineCount() < 2)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String84, plzAddress, true);
                return false;
            }

            if (tbMessage.Text.Length > 140)
            {
                Balloon.Instance.ShowBalloonMessage(this, string.Format(Strings.String85, 140), tbMessage, true);
                return false;
            }

            if (!PaymentListMode && tbBetrag1.Betrag == 0)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String53, tbBetrag1, true);
                return false;
            }

            if (!ValidateBIC(this.tbPostBIC.Text, this.tbPostBIC))
            {
                return false;
            }

            if (this.tbPostAddress.Address.LineCount() < 2)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String95, this.tbPostAddress, true);
                return false;
            }

            if (cbPostLand.SelectedIndex == -1)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String152, this.cbPostLand, true);
                return false;
            }

            return ValidateEZAGCombination(cbDebitAccounts1.SelectedAccountCurrency, ((CountryCodeName)cbPostLand.SelectedItem).Kennz, "GI", mccbWaehrungen1.Text, chbOurCost.Checked, chbUrgent.Checked);
        }

        /// <summary>
        /// For country CH with a national account, the account must pass ESR formatting, then the
        /// modulo-10 check, and must not start with "01", "03" or "00". The formatted form replaces
        /// the text before the later checks. An international IBAN must carry a fixed value in its
        /// five characters after country code and check digits. An international ESR account is
        /// refused for CH. The product checked against IZVListe is "GI" with an account and "CI"
        /// without.
        /// </summary>
        private bool ValidatePostGiro()
        {
            var iban = IBANFunc.IsIBAN(this.tbBankkonto.Text, true);
            var country = GetPostLandKennzeichen();

            // check bank if swiss
            if (country == "CH")
            {
                // check for esr (p-konto)
                var esr = this.tbBankkonto.Text;
                if (iban == IBANType.National)
                {
                    if (!ESRFunc.DisplayFormatPK(ref esr))
                    {
                        Balloon.Instance.ShowBalloonMessage(this, Strings.String153, tbBankkonto, true);
                        return false;
                    }

                    this.tbBankkonto.Text = esr;

                    if (!ESRFunc.Modulo10(esr))
                    {
                        Balloon.Instance.ShowBalloonMessage(this, Strings.String154, this.tbBankkonto, true);
                        return false;
                    }

                    if (esr.StartsWith("01") || esr.StartsWith("03") || esr.StartsWith("00"))
                    {
                        Balloon.Instance.ShowBalloonMessage(this, Strings.String155, this.tbBankkonto, true);
                        return false;
                    }
                }
            }

            switch (iban)
            {
                case IBANType.International:
                    tbBankkonto.Text = IBANFunc.DisplayFormat(tbBankkonto.Text);
                    // TransferFormat gives the plain IBAN. Substring(4, 5) takes the five
                    // characters after the two-letter country code and two check digits.
                    if (IBANFunc.TransferFormat(tbBankkonto.Text).Substring(4, 5) != "0" + "9000")
                    {
                        Balloon.Instance.ShowBalloonMessage(this, Strings.String156, tbBankkonto, true);
                        return false;
                    }
                    break;

                case IBANType.No:
                    Balloon.Instance.ShowBalloonMessage(this, Strings.String55, tbBankkonto, true);
                    return false;

                case IBANType.InternationalESR:
                    if (country == "CH")
                    {
                        Balloon.Instance.ShowBalloonMessage(this, Strings.String156, tbBankkonto, true);
                        return false;
                    }
                    break;
            }

            if (plzAddress.Address.LineCount() < 2)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String84, plzAddress, true);
                return false;
            }

            if (tbMessage.Text.Length > 140)
            {
                Balloon.Instance.ShowBalloonMessage(this, string.Format(Strings.String85, 140), tbMessage, true);
                return false;
            }

            if (!PaymentListMode && tbBetrag1.Betrag == 0)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String53, tbBetrag1, true);
                return false;
            }

            if (this.mccbWaehrungen1.Text.Length != 3)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String54, this.mccbWaehrungen1, true);
                return false;
            }

            if (this.cbPostLand.SelectedIndex == -1)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String152, cbPostLand, true);
                return false;
            }

            // A post giro payment without account text is checked as product "CI".
            // SaveDataPostGiro clears the account text anyway.
            var produkt = (this.tbBankkonto.Text.Length > 0) ? "GI" : "CI";

            return ValidateEZAGCombination(cbDebitAccounts1.SelectedAccountCurrency, ((CountryCodeName)cbPostLand.SelectedItem).Kennz, produkt, mccbWaehrungen1.Text, chbOurCost.Checked, chbUrgent.Checked);
        }

        /// <summary>
        /// Bank giro takes any recognised account format, and national formats pass without the
        /// IBAN warning. The bank field only needs 1 to 15 characters, because it may hold a BIC or
        /// a bank code. The bank address is required only while tbPostAddress is enabled, and
        /// tbPostBIC_TextChanged disables it as soon as the field holds a valid BIC.
        /// </summary>
        private bool ValidateBankGiro()
        {
            if (this.tbBankkonto.Text.Length == 0)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String82, this.tbBankkonto, true);
                return false;
            }
            
            var iban = IBANFunc.IsIBAN(this.tbBankkonto.Text, false);
            switch (iban)
            {
                case IBANType.No:
                    Balloon.Instance.ShowBalloonMessage(this, Strings.String55, this.tbBankkonto, true);
                    return false;

                case IBANType.International:
                    this.tbBankkonto.Text = IBANFunc.DisplayFormat(this.tbBankkonto.Text);
                    break;
            }

            if (this.plzAddress.Address.LineCount() < 2)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String84, this.plzAddress, true);
                return false;
            }

            if (this.tbMessage.Text.Length > 140)
            {
                Balloon.Instance.ShowBalloonMessage(this, string.Format(Strings.String85, 140), this.tbMessage, true);
                return false;
            }

            if (!PaymentListMode && this.tbBetrag1.Betrag == 0)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String53, this.tbBetrag1, true);
                return false;
            }

			// Eingabe BankGiro bzw Postauftrag Ausland  
            if ((this.tbPostBIC.Text.Length == 0) || (this.tbPostBIC.Text.Length > 15))
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String159, this.tbPostBIC, true);
                return false;
            }

            if ((this.tbPostAddress.Enabled) && (this.tbPostAddress.Address.LineCount() < 2))
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String95, this.tbPostAddress, true);
                return false;
            }

            if (cbPostLand.SelectedIndex == -1)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String152, cbPostLand, true);
                return false;
            }

            return ValidateEZAGCombination(cbDebitAccounts1.SelectedAccountCurrency, ((CountryCodeName)cbPostLand.SelectedItem).Kennz, "GI", mccbWaehrungen1.Text, chbOurCost.Checked, chbUrgent.Checked);
        }

        /// <summary>
        /// Accepts the options if IZVListe has a row with the same account kind, product, country
        /// and currency. For "GI" such a row suffices, and other products also need equal our-cost
        /// and urgent values. For example, a EUR debit account with product "CI", country "DE",
        /// EUR, our cost on and urgent off needs a row with Konto 2 and exactly those values.
        /// Without a match the user can open the option list for that country (returns false) or
        /// accept anyway through a second prompt whose default is No.
        /// </summary>
        private bool ValidateEZAGCombination(string debitCurrency, string land, string produkt, string currency, bool ourCost, bool urgent)
        {
            // PC10-8-Prüfungen (E-ZAG-Kombi)
            if ((produkt == "GI") && (land == "CH") && (currency == "CHF"))
                return true;
            int kontotyp = (debitCurrency == "CHF") ? 1 : 2;  // 1 = CHF, 2 = EUR
            foreach (var item in IZVListe)
            {
                if ((item.Konto == kontotyp) && (item.Produkt == produkt) && (item.Land == land) && (item.Waehrung == currency))
                {
                    if (produkt == "GI")
                    {
                        return true;
                    }
                    if ((item.OurCost == ourCost) && (item.Urgent == urgent))
                    {
                        return true;
                    }
                }
            }

            // Die getätigten Optionen würden gegen die definierten Preferenzen für E-ZAG verstossen. In der E-ZAG Option-Übersicht können Sie die Kosten laden und die Optionen für diese Zahlung anpassen.
            if (MessageBox.Show(Strings.String157, Strings.String179, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                using (DlgIZVListe dlg = new DlgIZVListe(land))
                {
                    dlg.ShowDialog();
                }
                return false;
            }
            else
            {
                // Optionen ignorieren und nur die Zahlung erfassen ?
                if (MessageBox.Show(Strings.String158, Strings.String179, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// With no instructions the timer stops and the button is reset to its first image. Setting
        /// the phase to true before the manual tick makes timer1_Tick choose step0 and flip the
        /// flag back. Any text starts the blinking.
        /// </summary>
        private void SetInstructionAnimation()
        {
            if (string.IsNullOrEmpty(moreInstructions))
            {
                this.timer1.Stop();
                moreInstruktionAlternativeIcon = true;
                this.timer1_Tick(this.timer1, new EventArgs());
            }
            else
            {
                this.timer1.Start();
            }
        }

        /// <summary>
        /// Saves the bank layout. Only one of BIC or bank address plus Fedwire is stored, depending
        /// on chbBIC, and the other stays empty or null. The charges index becomes a flag, and the
        /// balance bit is added. The payment row is written only when no list item is being edited.
        /// It may then be linked to EBPP or copied into a payment list. An empty result id shows
        /// the last error and keeps the dialog open. Otherwise the beneficiary and debit account
        /// are updated and the dialog closes.
        /// </summary>
        private void SaveDataBank(Guid targetPaymentListId)
        {
            var tmpPlzAddress = this.plzAddress.Address;
            AddressBase tmpPlzAddressBank = null;
            string bic = string.Empty;
            string bankAccount = string.Empty;

            if (this.chbBIC.Checked)
            {
                bic = this.tbBIC.Text;
            }
            else
            {
                tmpPlzAddressBank = this.plzAddressBank.Address;
                bankAccount = this.tbFedwire.Text;
            }

            PaymentFlag flag = PaymentFlag.None;
            switch (this.cbbInstruktion.SelectedIndex)
            {
                case 1:
                    flag = PaymentFlag.DetractedNotAllowed;
                    break;
                case 2:
                    flag = PaymentFlag.AllChargesBorneByBeneficiary;
                    break;
                default:
                    flag = PaymentFlag.AllChargesBorneByUs;
                    break;
            }
            // The balance bit is set when the box is checked, matching how the loaders read it
            // back.
            flag |= this.chbUseInBalance.Checked ? PaymentFlag.NotIncludeInBalance : PaymentFlag.None;

            Guid tmpDebitAccountId = this.cbDebitAccounts1.SelectedAccountId;

            string bookingNumber = String.Empty;
            int bookingPeriodId = 0;
            int bookingId = 0;
            string tmpCountrySelected = string.Empty;
            ZalroRix.Shared.Core.Constants.PaymentType paymentType = ZalroRix.Shared.Core.Constants.PaymentType.BankAbroad;

            // Country and the SEPA payment type are used only when the bank country combo is
            // shown. ValidateBankPayment has already refused an empty selection in that case, so
            // the cast finds an item.
            if (this.cbBankLand.Visible)
            {
                tmpCountrySelected = ((CountryCodeName)this.cbBankLand.SelectedItem).Kennz;
                if (this.IsAuslandSepa())
                    paymentType = ZalroRix.Shared.Core.Constants.PaymentType.BankAbroadSepa;

            }

            // Editing a list item skips the payment table. affectedDSN then gets its value from
            // PaymentListItem.UpdatwelleTro in list mode.
            if (this.PaymentListId == Guid.Empty)	// kein Listeneintrag
            {
                // Buchhaltung
                FibuWriteBooking(out bookingNumber, out bookingPeriodId, out bookingId);

                // Also writes the accounting booking first, so that its number, period and id can
                // be stored with the payment.
                affectedDSN = Payment.UpdatwelleTro(this.modifiedPaymentId, paymentType,
                     tmpDebitAccountId, // Dropdown
                     null,	// kein Typ
                     this.dtDueDate.Value.Date,
                     null,	// kein Input-Date
                     this.cbBookingtexts1.Text,  // Dropdown
                     this.tbBetrag1.Text,
                     tmpPlzAddress,
                     IBANFunc.TransferFormat(this.tbBankkonto.Text),
                     string.Empty,
                     this.tbMessage.Text,
                     this.mccbWaehrungen1.Text,
                     tmpPlzAddressBank,
                     bic,
                     bankAccount,
                     flag,
                     MoreInstructions,
                     tmpCountrySelected,
                     true,
                     string.Empty,
                     bookingNumber,
                     bookingPeriodId,
                     bookingId,
                     string.Empty,
                     0);
            }

            // Daten für Ebpp-Verknüpfung
            if (this.EbppMode)
                EbppPayment.LinkToPayment(this.EbppPaymentId, this.affectedDSN);
            // Daten in CCWin&Co verschieben. Einträge in Zahlungsliste
            else if (this.PaymentListMode || targetPaymentListId != Guid.Empty)
            {
                // Moving into a target list points the stored payment at the new list. The list
                // item id is cleared so that UpdatwelleTro creates a new item instead of updating
                // one.
                Guid newPaymentId = this.modifiedPaymentId;
                Guid newPaymentListId = this.PaymentListId;
                if (targetPaymentListId != Guid.Empty)
                {
                    // clear payment id on both tables
                    newPaymentId = Guid.Empty;
                    newPaymentListId = targetPaymentListId;
                    Payment.UpdatwelleTroListId(affectedDSN, newPaymentListId);
                }

                // process
                Guid processedId = PaymentListItem.UpdatwelleTro(newPaymentId, newPaymentListId, paymentType,
                      tmpDebitAccountId, null, this.cbBookingtexts1.Text, tmpPlzAddressBank, tmpPlzAddress,
                      IBANFunc.TransferFormat(this.tbBankkonto.Text),
                      string.Empty,bankAccount, bic,
                      this.mccbWaehrungen1.Text,
                      this.tbBetrag1.Text, string.Empty, this.tbMessage.Text,
                      flag,   // pos column
                      true, MoreInstructions,
                      tmpCountrySelected,
                      this.chbFibu.Checked ? this.fibudata.lGegenkonto.ToString() : string.Empty,
                      this.chbFibu.Checked ? this.fibudata.lSplitkonto[0].ToString() : string.Empty,
                      null,
                      0);

                // result
                if (this.PaymentListMode)
                    this.affectedDSN = processedId;
                else if (this.PaymentListMode == false)
                    EventCenter.FirwelleTroListChanged(newPaymentListId);
            }

            // Testen
            if (this.affectedDSN == Guid.Empty)
            {
                MessageBox.Show(Strings.String5 + "\n" + UserContext.Instance.LastErrorMessage, null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Aktualisieren der letzten Eingaben
            if (this.modifiedPaymentId == Guid.Empty)
            {
                Settings.WriteProfileString("IxsaTro", "LastAccountUsed", tmpDebitAccountId.ToString());
                Settings.WriteProfileString("IxsaTro", "LastDueDateUsed", dtDueDate.Value.ToString());
            }

            // The beneficiary is stored as BankAbroad even when the payment was saved as
            // BankAbroadSepa. FreshUpAccount gets the same BIC or bank address split as the
            // payment.
            var param = new BeneficiaryCreateOrUpdateParam
            {
                PaymentType = ZalroRix.Shared.Core.Constants.PaymentType.BankAbroad,
                BenAccount = tbBankkonto.Text,
                Currency = mccbWaehrungen1.Text,
                Date = dtDueDate.Value.Date,
                Bookingtext = cbBookingtexts1.Text,
                BankAddress = tmpPlzAddressBank,
                BeneficiaryAddress = tmpPlzAddress,
                Country = tmpCountrySelected,
                BankBIC = bic,
                FedWire = bankAccount,
                Flags = flag,
                BankInstruction = MoreInstructions,
                FibuAccount = FibuBeneficiary(),
            };
            Beneficiary.FreshUpAccount(param);

            Account.UpdateAccount(ZalroRix.Shared.Core.KindOfDB.Current, tmpDebitAccountId, FibuDebitor());

            FinalizeDialog(DialogResult.OK, cbBookingtexts1.Text);
        }

        /// <summary>
        /// Saves the giro layout. The radio decides the payment type, and post giro clears the
        /// account text before anything is stored. Bank data is taken only for the two kinds that
        /// show it. The flags come from SEPA status and the checkboxes. The tail follows
        /// SaveDataBank: payment row, EBPP link or list copy, the error check, remembered defaults,
        /// beneficiary and account update. No extra instructions are stored.
        /// </summary>
        private void SaveDataPostGiro(Guid targetPaymentListId)
        {
            Constants.PaymentType paymentType = ZalroRix.Shared.Core.Constants.PaymentType.BankGiroPlusInland;

            if (rbBankGiro.Checked)
            {
                paymentType = ZalroRix.Shared.Core.Constants.PaymentType.InlandZahlung;
            }
            else if (rbPostGiro.Checked)
            {
                paymentType = ZalroRix.Shared.Core.Constants.PaymentType.PostAuftragInland;
                tbBankkonto.Text = string.Empty;
            }

            var tmpPlzAddress = this.plzAddress.Address;
            AddressBase tmpPlzAddressBank = null;
            var bic = string.Empty;
            var bankAccount = string.Empty;

            if (paymentType != ZalroRix.Shared.Core.Constants.PaymentType.PostAuftragInland)
            {
                bic = this.tbPostBIC.Text;
                tmpPlzAddressBank = this.tbPostAddress.Address;
            }

            String tmpCountrySelected = ((CountryCodeName)cbPostLand.SelectedItem).Kennz;

            PaymentFlag flag = PaymentFlag.None;
            // Giro plus from a SEPA debit account gets CreateAutomaticCrossAccountTransaction
            // instead of the our-cost bit. Urgent and balance bits are added in both cases.
            if (DebitIsSepa && paymentType == ZalroRix.Shared.Core.Constants.PaymentType.BankGiroPlusInland)
            {
                flag = PaymentFlag.CreateAutomaticCrossAccountTransaction;
            }
            else
            {
                flag = chbOurCost.Checked ? PaymentFlag.CostPayedByUs : PaymentFlag.None;
            }

            flag |= this.chbUrgent.Checked ? PaymentFlag.UrgentPayment : PaymentFlag.None;
            flag |= this.chbUseInBalance.Checked ? PaymentFlag.NotIncludeInBalance : PaymentFlag.None;

            Guid tmpDebitAccountId = cbDebitAccounts1.SelectedAccountId;
            string bookingNumber = String.Empty;
            int bookingPeriodId = 0;
            int bookingId = 0;
            string bankBic = string.Empty;

            switch (paymentType)
            {
                case ZalroRix.Shared.Core.Constants.PaymentType.BankGiroPlusInland:
                    bankBic = bic.Trim();
                    break;
                case ZalroRix.Shared.Core.Constants.PaymentType.InlandZahlung:
                    //Crappy but working solution, always validation of Fedwire. Could be shift in validation if Fedwire allways has 11 chars
                    string iban = bic.Replace(" ", String.Empty);
                    // The pattern is not anchored, so it also matches inside longer text. Only a
                    // matching text of exactly 8 or 11 characters is stored as BIC. For example,
                    // "ABCDCHZZ" becomes the BIC, while "ABCDCHZZ12" (10 characters) and
                    // "021000089" (no match) become the bank account.
                    var regex = new Regex(@"[A-Z]{6,6}[A-Z2-9][A-NP-Z0-9]([A-Z0-9]{3,3}){0,1}");
                    if (regex.IsMatch(iban))
                    {
                        if (iban.Trim().Length == 8 || iban.Trim().Length == 11)
                        {
                            bankBic = iban.Trim();
                        }
                        else
                        {
                            bankAccount = bic.Trim();
                        }
                    }
                    else
                    {
                        bankAccount = bic.Trim();
                    }
                    break;
                default:
                    // Post giro reaches this branch with an empty bank field, so bankAccount stays
                    // empty.
                    bankAccount = bic.Trim();
                    break;
            }

            if (PaymentListId == Guid.Empty)	// keine Liste -> kein Listeneintrag
            {
                // Buchhaltung
                FibuWriteBooking(out bookingNumber, out bookingPeriodId, out bookingId);

                affectedDSN = Payment.UpdatwelleTro(modifiedPaymentId, paymentType, tmpDebitAccountId, null, // kein Typ
                     dtDueDate.Value.Date,
                     null,	// kein Input-Date
                     cbBookingtexts1.Text,
                     tbBetrag1.Text,
                     tmpPlzAddress,
                     IBANFunc.TransferFormat(tbBankkonto.Text),
                     string.Empty,
                     tbMessage.Text,
                     mccbWaehrungen1.Text,
                     tmpPlzAddressBank,
                     bankBic,
                     bankAccount,
                     flag, //möglicheSpesenRegelung,
                          string.Empty, tmpCountrySelected, true, string.Empty, bookingNumber, bookingPeriodId, bookingId, string.Empty, 0
                    );
            }

            // Daten für Ebpp-Verknüpfung
            if (EbppMode)
                EbppPayment.LinkToPayment(EbppPaymentId, affectedDSN);
            // Daten in CCWin&Co verschieben. Einträge in Zahlungsliste
            else if (PaymentListMode || targetPaymentListId != Guid.Empty)
            {
                Guid newPaymentId = modifiedPaymentId;
                Guid newPaymentListId = PaymentListId;
                if (targetPaymentListId != Guid.Empty)
                {
                    // clear payment id on both tables
                    newPaymentId = Guid.Empty;
                    newPaymentListId = targetPaymentListId;
                    Payment.UpdatwelleTroListId(affectedDSN, newPaymentListId);
                }

                // process
                Guid processedId = PaymentListItem.UpdatwelleTro(newPaymentId, newPaymentListId, paymentType,
                    tmpDebitAccountId, null, cbBookingtexts1.Text, tmpPlzAddressBank, tmpPlzAddress,
                    IBANFunc.TransferFormat(tbBankkonto.Text),
                    string.Empty, bankAccount, bankBic, mccbWaehrungen1.Text,
                    tbBetrag1.Text, string.Empty, tbMessage.Text, flag,   // pos column
                    true, string.Empty, tmpCountrySelected,
                    this.chbFibu.Checked ? this.fibudata.lGegenkonto.ToString() : string.Empty,
                    this.chbFibu.Checked ? this.fibudata.lSplitkonto[0].ToString() : string.Empty, null, 0);

                // result
                if (PaymentListMode)
                    this.affectedDSN = processedId;
                else
                    EventCenter.FirwelleTroListChanged(newPaymentListId);
            }

            // Testen
            if (this.affectedDSN == Guid.Empty)
            {
                MessageBox.Show(Strings.String5 + "\n" + UserContext.Instance.LastErrorMessage, null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Aktualisieren der letzten Eingaben
            if (this.modifiedPaymentId == Guid.Empty)
            {
                Settings.WriteProfileString("IxsaTro", "LastAccountUsed", tmpDebitAccountId.ToString());
                Settings.WriteProfileString("IxsaTro", "LastDueDateUsed", dtDueDate.Value.ToString());
            }

            var param = new BeneficiaryCreateOrUpdateParam
            {
                PaymentType = paymentType,
                BenAccount = tbBankkonto.Text,
                Currency = mccbWaehrungen1.Text,
                Date = dtDueDate.Value.Date,
                Bookingtext = cbBookingtexts1.Text,
                BeneficiaryAddress = tmpPlzAddress,
                BankAddress = tmpPlzAddressBank,
                Country = tmpCountrySelected,
                BankBIC = bankBic,
                FedWire = bankAccount,
                Flags = flag,
                FibuAccount = FibuBeneficiary(),
            };
            Beneficiary.FreshUpAccount(param);

            Account.UpdateAccount(ZalroRix.Shared.Core.KindOfDB.Current, tmpDebitAccountId, FibuDebitor());

            FinalizeDialog(DialogResult.OK, cbBookingtexts1.Text);
        }
        #endregion

		#region --> Ländre für Combobox laden
		/// <summary>
		/// If the IZV data needs a refresh, pending messages are processed, and the option dialog
		/// runs with a wait cursor before the giro layout is built. UpdateTypeControls(null) then
		/// applies the checked radio, which rebuilds cbPostLand.
		/// </summary>
		private void PreparePostAndGiro()
		{
            if (DlgIZVListe.RefreshNeeded())
            {
                Application.DoEvents();
                Cursor = Cursors.WaitCursor;
                CallIZVDialog(true);
                Cursor = Cursors.Default;
            }

            UpdateTypeControls(null);
		}

        /// <summary>
        /// Shows the bank layout and hides both post panels and the currency lock of giro plus. The
        /// bank country combo follows isIsoBankPayment, after the archive override below.
        /// </summary>
        private void PrepareBank()
        {
            this.label1.Visible = true;
            this.tbBankkonto.Visible = true;
            this.labelBeneficiaryAccount.Visible = true;
            this.btnAccountSearch.Visible = true;
            this.panelBank.Visible = true;
            this.panelPost1.Visible = false;
            this.panelPost2.Visible = false;
            this.mccbWaehrungen1.Enabled = true;
 
            // In archive mode the stored payment decides: a payment that has a SELLAZA status
            // flag is treated as an ISO bank payment, overriding the value from the account.
            if (ArchiveMode)
            {
                var tmpPayment = Payment.Get(this.modifiedPaymentId);
                if (tmpPayment != null)
                {
                    if (tmpPayment.SELLAZAStatusFlag.HasValue)
                        isIsoBankPayment = true;
                    else
                        isIsoBankPayment = false;
                }
            }

            cbBankLand.Visible = isIsoBankPayment;
            lblBankLand.Visible = isIsoBankPayment;
        }

        /// <summary>
        /// Shows the option dialog modally, then copies its rows into IZVListe and GIPListe, so
        /// later checks see any changes made there.
        /// </summary>
        private void CallIZVDialog(bool refresh)
        {
            using (DlgIZVListe dlg = new DlgIZVListe(refresh))
            {
                dlg.ShowDialog();
                dlg.LoadIZVListe(IZVListe, GIPListe);
            }
        }

        /// <summary>
        /// True only for the country code "AE", which all three country loaders skip.
        /// </summary>
        private bool HideUAE(CountryCodeName item)
        {
            if (!item.Kennz.Equals("AE")) return false;

            return true;
        }

        /// <summary>
        /// Rebuilds cbPostLand with the giro-plus countries in ezagListe order, except "AE". With
        /// an empty GIPListe it returns before building the country map, leaving the combo empty.
        /// The selection is cleared, so callers must reselect a country afterwards.
        /// </summary>
        private void LoadLaenderComboGIP()
        {
            cbPostLand.Items.Clear();
            if (GIPListe.Count == 0)
            {
               return;
            }

            if (ezagCountries == null)
            {
                ezagCountries = new Hashtable();
                DlgIZVListe.BuildCountryMap(ezagListe, ezagCountries, false);
            }
            foreach (CountryCodeName cc in ezagListe)
            {
                if (HideUAE(cc)) continue;

                if (FoundInArray(GIPListe, cc.Kennz))
                    cbPostLand.Items.Add(cc);
            }
            cbPostLand.SelectedIndex = -1;
        }

        /// <summary>
        /// Compares trimmed list entries with the untrimmed target. For example, " DE" in the list
        /// matches "DE".
        /// </summary>
        private bool FoundInArray(List<string> arr, string target)
        {
            return arr.Exists(p => p.Trim() == target);
        }

        /// <summary>
        /// Fills cbPostLand with every country except "AE" and clears its selection. It then
        /// rebuilds the unfiltered bank country combo without a selection.
        /// </summary>
        private void LoadLaenderComboEZAG()
        {
            cbPostLand.Items.Clear();
            if (ezagCountries == null)
            {
                ezagCountries = new Hashtable();
                DlgIZVListe.BuildCountryMap(ezagListe, ezagCountries, false);
            }

            foreach (CountryCodeName cc in ezagListe)
            {
                if (HideUAE(cc)) continue;

                cbPostLand.Items.Add(cc);
            }
            cbPostLand.SelectedIndex = -1;
            //init bank country
            LoadLaenderComboBank();
        }

        /// <summary>
        /// Rebuilds cbBankLand. With filter set, only countries supported by the clearing-system
        /// list are added. selectedField is matched by code, because the items are rebuilt. A
        /// selected country removed by the filter is not in the list any more and stays unselected.
        /// </summary>
        private void LoadLaenderComboBank(bool filter = false, CountryCodeName selectedField = null)
        {
            cbBankLand.Items.Clear();
            if (ezagCountries == null)
            {
                ezagCountries = new Hashtable();
                DlgIZVListe.BuildCountryMap(ezagListe, ezagCountries, false);
            }

            if (filter && clearingSystemCountries == null)
            {
                clearingSystemCountries = ExternalClearingSystemIdentification.GetSupportedCountries();
            }

            foreach (CountryCodeName cc in ezagListe)
            {
                if (HideUAE(cc)) continue;

                if (filter)
                {
                    if (clearingSystemCountries.IndexOf(cc.Kennz) != -1)
                    {
                        cbBankLand.Items.Add(cc);
                    }
                }
                else
                {
                    cbBankLand.Items.Add(cc);
                }

                if (selectedField != null && selectedField.Kennz == cc.Kennz)
                {
                    cbBankLand.SelectedItem = cc;
                }
            }
        }

        /// <summary>
        /// Does nothing while the bank country combo is hidden. The filter applies when BIC mode is
        /// off and a Fedwire code is entered, and the current selection is passed on to be
        /// restored.
        /// </summary>
        private void UpdateLaenderComboBank()
        {
            if (this.cbBankLand.Visible)
            {
                if (this.cbBankLand.SelectedItem != null)
                {
                    LoadLaenderComboBank(!chbBIC.Checked && tbFedwire.TextLength > 0, (CountryCodeName)this.cbBankLand.SelectedItem);
                }
                else
                {
                    LoadLaenderComboBank(!chbBIC.Checked && tbFedwire.TextLength > 0, null);
                }
            }
        }

        /// <summary>
        /// Shows the colored SEPA image when IsAuslandSepa holds, and the grey one otherwise. The
        /// handlers for account, currency, charges, due date, BIC mode and bank country all call
        /// this.
        /// </summary>
        private void ShowHideSepaIcon()
        {
            if (IsAuslandSepa())
                pbSEPA.Image = Images.sepa2.ToBitmap();
            else
                pbSEPA.Image = Images.sepa2grey.ToBitmap();
        }

        /// <summary>
        /// Opens DlgSepa with the criterion results when the payment is not SEPA-conform, or always
        /// when infoOnly is set. Anything but OK returns false. In the info-only case the caller
        /// ignores the result.
        /// </summary>
        private bool ShowSepaDialog(Boolean infoOnly)
        {
            // SEPA-Kriterien:
            // International (IBAN, BIC)
            // EUR
            // SEPA-Land
            // SHA
            // Keine weiteren Anweisungen
            // Wertstellung nach heute
            bool sepaIban = false, sepaEur = false, sepaBic = false, sepaSha = false, sepaIns = false, sepaValuta = false;
            bool? sepaCountry = null;
            if (!IsAuslandSepa(ref sepaIban, ref sepaEur, ref sepaBic, ref sepaSha, ref sepaIns, ref sepaValuta, ref sepaCountry) || infoOnly)
            {
                using(DlgSepa dlg = new DlgSepa(sepaIban, sepaEur, sepaBic, sepaSha, sepaIns, sepaValuta, sepaCountry, infoOnly))
                {
                    if (dlg.ShowDialog() != DialogResult.OK)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Shorthand for the SEPA test when the single criteria are not needed.
        /// </summary>
        private bool IsAuslandSepa()
        {
            bool sepaIban = false, sepaEur = false, sepaBic = false, sepaSha = false, sepaIns = false, sepaValuta = false;
            bool? sepaCountry = false;
            return IsAuslandSepa(ref sepaIban, ref sepaEur, ref sepaBic, ref sepaSha, ref sepaIns, ref sepaValuta, ref sepaCountry);
        }

        /// <summary>
        /// Every criterion starts as true and is cleared when it fails. The country result stays
        /// null when the bank country combo is hidden, which counts as passing. Example: an
        /// international IBAN, BIC mode with text, EUR, charges index 0, no instructions, due
        /// tomorrow and a hidden combo gives true. The same payment due today gives false.
        /// </summary>
        private bool IsAuslandSepa(ref bool bSEPAIBAN, ref bool bSEPAEUR, ref bool bSEPABIC, ref bool bSEPASHA, ref bool bSEPAINS, ref bool bSEPAVAL, ref bool? bSEPACOUNTRY)
        {
            // SEPA-Kriterien:
            // International (IBAN, BIC)
            // EUR
            // SEPA-Land
            // SHA
            // Keine weiteren Anweisungen
            // Wertstellung nach heute
            bSEPAVAL = bSEPAINS = bSEPASHA = bSEPABIC = bSEPAEUR = bSEPAIBAN = true;
            bSEPACOUNTRY = null;
            if (this.tbBankkonto.Text.Trim().Length > 0)
            {
                if (IBANFunc.IsIBAN(tbBankkonto.Text) != IBANType.International)
                {
                    bSEPAIBAN = false; // kein IBAN
                }
            }
            else
            {
                bSEPAIBAN = false; // kein Ausland
            }

            if ((!this.chbBIC.Checked) || (this.tbBIC.Text.Trim().Length == 0))
            {
                bSEPABIC = false;// kein BIC
            }

            if (this.mccbWaehrungen1.Text != "EUR")
            {
                bSEPAEUR = false; // keine Euro
            }
            if (this.cbbInstruktion.SelectedIndex != 0)
            {
                bSEPASHA = false; // keine Sha
            }
            if (!string.IsNullOrEmpty(moreInstructions))
            {
                bSEPAINS = false; // weitere Instruktion gesetzt
            }
            if (this.dtDueDate.Value.Date <= System.DateTime.Today.Date)
            {
                bSEPAVAL = false; // Valuta nicht nach heute !
            }

            if (this.cbBankLand.Visible)
            {
                if (this.cbBankLand.SelectedItem != null)
                {
                    if (SepaData.IsSepaCountry(((CountryCodeName)this.cbBankLand.SelectedItem).Kennz))
                    {
                        bSEPACOUNTRY = true;
                    }
                    else
                    {
                        bSEPACOUNTRY = false;
                    }
                }
                else
                {
                    bSEPACOUNTRY = false;
                }
            }
            if (bSEPAIBAN && bSEPAEUR && bSEPABIC && bSEPASHA && bSEPAINS && bSEPAVAL && (bSEPACOUNTRY == null || (bool)bSEPACOUNTRY == true))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The charges, currency and bank-country handlers only refresh the SEPA icon, since each
        /// value is a SEPA criterion.
        /// </summary>
        private void cbbInstruktion_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowHideSepaIcon();
        }

        private void mccbWaehrungen1_EventCurrencySelectionChangedHandler(string currency)
        {
            ShowHideSepaIcon();
        }

        /// <summary>
        /// The link opens the SEPA criteria dialog in info mode.
        /// </summary>
        private void lblSEPA_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowSepaDialog(true);
        }

        /// <summary>
        /// The IBAN notice is skipped when the global "HideIbanInfo" setting is on. Otherwise the
        /// user must confirm it with OK.
        /// </summary>
        private bool ShowIbanWarning()
        {
            if (Utilities.GetSafeBool(GlobalSettings.GetProfileBool("MsgBoxCheck", "HideIbanInfo", false, null, false)))
            {
                return true;
            }
            else
            {
                using (DlgIbanInfo dlg = new DlgIbanInfo())
                {
                    return dlg.ShowDialog() == DialogResult.OK;                
                }
            }
        }
        #endregion

        #region --> Implizite Ereignishandler
        /// <summary>
        /// Runs once the form is visible. It repeats the instruction-button rule for the account
        /// text, then propagates the IBAN country for a pre-filled account, as from the GUI
        /// constructor.
        /// </summary>
        private void DlgBankAusland_Shown(object sender, EventArgs e)
        {
            // Prüfung iban vorhanden, bei visible eventChanged ausgelöst?
            if (this.tbBankkonto.Text.Trim().Length > 0)
            {
                btnMoreInstruktion.Enabled = !(IBANFunc.IsIBAN(this.tbBankkonto.Text) == IBANType.International);
            }
            else
            {
                btnMoreInstruktion.Enabled = true;
            }

            //Init BankCode -> only if consol wants to start the dlg with it -> IBAN-Checks are needed
            if (!string.IsNullOrWhiteSpace(this.tbBankkonto.Text))
            {
                TbBankkonto_Leave(null, null);
            }
        }

        /// <summary>
        /// Switches layouts when a debit account is chosen. The current country is read first,
        /// preferring the post combo, because the rebuild below clears the combos. Type 1 builds
        /// the giro layout, and other types build the bank layout with the ISO flag from
        /// Pain001Supported. A BIC is copied between tbBIC and tbPostBIC in the direction of the
        /// new layout. The country is then reapplied to both combos.
        /// </summary>
        private void cbDebitAccounts1_AccountSelectionChanged(Account account)
        {
            if (account == null) return;

            string countryCode = String.Empty;

            if (this.cbPostLand.SelectedItem != null)
                countryCode = ((CountryCodeName)cbPostLand.SelectedItem).Kennz;

            if (this.cbBankLand.SelectedItem != null && String.IsNullOrEmpty(countryCode))
                countryCode = ((CountryCodeName)cbBankLand.SelectedItem).Kennz;

            // Type 1 accounts use the giro layout. This also changes which debit type
            // GetBeneficiary searches.
            this.typePanel.Visible = (account.Type == 1);

            this.isIsoBankPayment = false;

            if (account.Type == 1)
            {
                // bank giro          
                PreparePostAndGiro();

                if (!string.IsNullOrEmpty(tbBIC.Text))
                {
                    tbPostBIC.Text = tbBIC.Text;
                    tbPostBIC.Invalidate();
                }
            }
            else
            {
                // bank
                this.isIsoBankPayment = BankFeature.Pain001Supported(account.Bc);
                PrepareBank();

                if (!string.IsNullOrEmpty(tbPostBIC.Text))
                {
                    tbBIC.Text = tbPostBIC.Text;
                    tbBIC.Invalidate();
                }
            }

            if (string.IsNullOrWhiteSpace(countryCode))
            {
                cbPostLand.SelectedItem = -1;
                cbBankLand.SelectedItem = -1;
            }
            else
            {
                // The remembered code is reapplied to both rebuilt combos. A code missing from
                // ezagListe yields null and no selection.
                cbPostLand.SelectedItem = GetCountryCodeNameFromCode(countryCode);
                cbBankLand.SelectedItem = GetCountryCodeNameFromCode(countryCode);
            }
            CheckAddressFormat(plzAddress, btnIso1);
        }

        private void dtDueDate_ValueChanged(object sender, EventArgs e)
        {
            ShowHideSepaIcon();
        }

        /// <summary>
        /// Relabels the post giro and giro plus radios for the SEPA or non-SEPA case and hides the
        /// urgent and our-cost options when isSepa is true.
        /// </summary>
        protected override void PrepareForSepa(bool isSepa)
        {
            rbPostGiro.Text = isSepa ? Strings.String324 : Strings.String325;
            rbGiroPlus.Text = isSepa ? Strings.String338 : Strings.String339;
            chbUrgent.Visible = !isSepa;
            chbOurCost.Visible = !isSepa;
        }

        /// <summary>
        /// When the bank country combo appears or disappears, its list is rebuilt and the SEPA icon
        /// recomputed, because the combo only counts as a SEPA criterion while visible.
        /// </summary>
        private void cbBankLand_VisibleChanged(object sender, EventArgs e)
        {
            UpdateLaenderComboBank();
            ShowHideSepaIcon();
        }

        /// <summary>
        /// Typing a Fedwire code can switch the bank country list to clearing-system countries.
        /// </summary>
        private void tbFedwire_TextChanged(object sender, EventArgs e)
        {
            UpdateLaenderComboBank();
        }

        private void cbBankLand_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowHideSepaIcon();
        }

        /// <summary>
        /// Rechecks the beneficiary address format through btnIso1 each time the field is left.
        /// </summary>
        private void plzAddress_Leave(object sender, EventArgs e)
        {
            CheckAddressFormat(plzAddress, btnIso1);
        }

        /// <summary>
        /// A valid BIC makes the bank address optional: the address control is disabled, and
        /// ValidateBankGiro skips it while disabled.
        /// </summary>
        private void tbPostBIC_TextChanged(object sender, EventArgs e)
        {
            tbPostAddress.Enabled = !IsValidBic(this.tbPostBIC.Text);
        }
        #endregion

        #region --> Feldvalidierung
        /// <summary>
        /// Removes spaces first, then checks length and pattern, each with its own message. For
        /// example, "ABCD CH ZZ" becomes "ABCDCHZZ" (8 characters) and passes. Seven or ten
        /// characters fail the length step.
        /// </summary>
        private bool ValidateBIC(string bic, Control c)
        {
            bic = bic.Replace(" ", "");
            if (string.IsNullOrEmpty(bic) || (bic.Length != 8 && bic.Length != 11))
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String94, c, true);
                return false;
            }
            if (!IsValidBic(bic))
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.InvalidBIC, c, true);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Anchored check on the space-free text: six letters, a letter or digit 2 to 9, a letter
        /// other than O or a digit, and an optional block of three letters or digits. Lowercase
        /// fails, and the BIC boxes upper-case their input.
        /// </summary>
        bool IsValidBic(string bic)
        {
            bic = bic.Replace(" ", "");
            return Regex.IsMatch(bic, @"^[A-Z]{6}[A-Z2-9][A-NP-Z0-9]([A-Z0-9]{3})?$");
        }

        /// <summary>
        /// Runs only when an amount contains "." or ",". Such an amount is refused for a currency
        /// without decimal places unless it ends in "00". "1000.00" passes, "1000.50" fails and
        /// "1000" is not checked.
        /// </summary>
        private bool ValidateCurrencyDecimal()
        {
            if (this.mccbWaehrungen1 != null &&
                !String.IsNullOrEmpty(this.mccbWaehrungen1.Text) &&
                this.tbBetrag1 != null &&
                !String.IsNullOrEmpty(this.tbBetrag1.Text))
            {
                if ( this.tbBetrag1.Text.Contains(".") || this.tbBetrag1.Text.Contains(","))
                {
                    if (!this.tbBetrag1.Text.EndsWith("00") &&
                    Sellaza.Welletro.Common.Constants.Currencies.IsCurrencyWithoutDecimal(this.mccbWaehrungen1.Text))
                    {
                        Balloon.Instance.ShowBalloonMessage(this, Strings.CurrencyDoesNotAllowDecimalPlaces, tbBetrag1, true);
                        return false;
                    }
                }
            }

            return true;
        }
        #endregion
        #region --> Designer generated code
        /// <summary>
        /// The components container also holds timer1, so disposing it stops the animation timer.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
                // just dispose, if it is not null
				if (this.components != null) 
				{
					this.components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Designer layout. Besides placing controls it wires the handlers this class relies on:
		/// due date, OK and Fibu buttons, debit account selection, amount rounding, chbBIC,
		/// Fedwire, the shared radio handler, a 500 ms timer, bank country changes, Load and Shown.
		/// It also checks rbBankGiro by default.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgBankAusland));
            ZalroRix.Shared.Core.StructuredAddress.InternationalAddress internationalAddress1 = new ZalroRix.Shared.Core.StructuredAddress.InternationalAddress();
            ZalroRix.Shared.Core.StructuredAddress.InternationalAddress internationalAddress2 = new ZalroRix.Shared.Core.StructuredAddress.InternationalAddress();
            ZalroRix.Shared.Core.StructuredAddress.InternationalAddress internationalAddress3 = new ZalroRix.Shared.Core.StructuredAddress.InternationalAddress();
            this.tbBankkonto = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBDictionary();
            this.tbMessage = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBMessage();
            this.tbBetrag1 = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag();
            this.label1 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.mccbWaehrungen1 = new ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCurrencies();
            this.btnHolderSearch = new System.Windows.Forms.Button();
            this.btnAccountSearch = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.chbBIC = new ZalroRix.Shared.GUI.Controls.FocusedCheckBox();
            this.tbBIC = new ZalroRix.Shared.GUI.Controls.TextBoxes.TextBoxBase();
            this.lblFedwire = new System.Windows.Forms.Label();
            this.tbFedwire = new ZalroRix.Shared.GUI.Controls.TextBoxes.TextBoxBase();
            this.plzAddress = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddress(true);
            this.plzAddressBank = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddress(true);
            this.lblBank = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.cbbInstruktion = new System.Windows.Forms.ComboBox();
            this.btnMoreInstruktion = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.rbPostGiro = new ZalroRix.Shared.GUI.Controls.FocusedRadioButton();
            this.rbBankGiro = new ZalroRix.Shared.GUI.Controls.FocusedRadioButton();
            this.rbGiroPlus = new ZalroRix.Shared.GUI.Controls.FocusedRadioButton();
            this.typePanel = new System.Windows.Forms.Panel();
            this.label14 = new System.Windows.Forms.Label();
            this.btnInfo = new System.Windows.Forms.Button();
            this.panelBank = new System.Windows.Forms.Panel();
            this.cbBankLand = new System.Windows.Forms.ComboBox();
            this.lblBankLand = new System.Windows.Forms.Label();
            this.lblSEPA = new System.Windows.Forms.LinkLabel();
            this.pbSEPA = new System.Windows.Forms.PictureBox();
            this.panelPost1 = new System.Windows.Forms.Panel();
            this.tbPostBIC = new ZalroRix.Shared.GUI.Controls.TextBoxes.TextBoxBase();
            this.lblPostBIC = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.tbPostAddress = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddress(true);
            this.panelPost2 = new System.Windows.Forms.Panel();
            this.chbUrgent = new System.Windows.Forms.CheckBox();
            this.chbOurCost = new System.Windows.Forms.CheckBox();
            this.cbPostLand = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.labelBeneficiaryAccount = new System.Windows.Forms.Label();
            this.panelES.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHtml)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPdf)).BeginInit();
            this.panelHeader.SuspendLayout();
            this.panelEbpp.SuspendLayout();
            this.panelCommon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbXml)).BeginInit();
            this.typePanel.SuspendLayout();
            this.panelBank.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSEPA)).BeginInit();
            this.panelPost1.SuspendLayout();
            this.panelPost2.SuspendLayout();
            this.SuspendLayout();
            // 
            // dtDueDate
            // 
            resources.ApplyResources(this.dtDueDate, "dtDueDate");
            this.helpProvider.SetShowHelp(this.dtDueDate, ((bool)(resources.GetObject("dtDueDate.ShowHelp"))));
            this.dtDueDate.ValueChanged += new System.EventHandler(this.dtDueDate_ValueChanged);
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
            this.panelES.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.panelES, "panelES");
            this.panelES.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelES.Controls.Add(this.labelBeneficiaryAccount);
            this.panelES.Controls.Add(this.panelPost1);
            this.panelES.Controls.Add(this.btnAccountSearch);
            this.panelES.Controls.Add(this.typePanel);
            this.panelES.Controls.Add(this.btnHolderSearch);
            this.panelES.Controls.Add(this.panelPost2);
            this.panelES.Controls.Add(this.mccbWaehrungen1);
            this.panelES.Controls.Add(this.label8);
            this.panelES.Controls.Add(this.label7);
            this.panelES.Controls.Add(this.label10);
            this.panelES.Controls.Add(this.label6);
            this.panelES.Controls.Add(this.tbBankkonto);
            this.panelES.Controls.Add(this.tbMessage);
            this.panelES.Controls.Add(this.tbBetrag1);
            this.panelES.Controls.Add(this.plzAddress);
            this.panelES.Controls.Add(this.panelBank);
            this.helpProvider.SetShowHelp(this.panelES, ((bool)(resources.GetObject("panelES.ShowHelp"))));
            this.panelES.Controls.SetChildIndex(this.panelBank, 0);
            this.panelES.Controls.SetChildIndex(this.btnIso2, 0);
            this.panelES.Controls.SetChildIndex(this.plzAddress, 0);
            this.panelES.Controls.SetChildIndex(this.tbBetrag1, 0);
            this.panelES.Controls.SetChildIndex(this.tbMessage, 0);
            this.panelES.Controls.SetChildIndex(this.tbBankkonto, 0);
            this.panelES.Controls.SetChildIndex(this.label6, 0);
            this.panelES.Controls.SetChildIndex(this.label10, 0);
            this.panelES.Controls.SetChildIndex(this.label7, 0);
            this.panelES.Controls.SetChildIndex(this.label8, 0);
            this.panelES.Controls.SetChildIndex(this.mccbWaehrungen1, 0);
            this.panelES.Controls.SetChildIndex(this.panelPost2, 0);
            this.panelES.Controls.SetChildIndex(this.btnHolderSearch, 0);
            this.panelES.Controls.SetChildIndex(this.typePanel, 0);
            this.panelES.Controls.SetChildIndex(this.btnAccountSearch, 0);
            this.panelES.Controls.SetChildIndex(this.panelPost1, 0);
            this.panelES.Controls.SetChildIndex(this.btnIso1, 0);
            this.panelES.Controls.SetChildIndex(this.lblLastBezeichnung, 0);
            this.panelES.Controls.SetChildIndex(this.lblLastInhaber, 0);
            this.panelES.Controls.SetChildIndex(this.labelBeneficiaryAccount, 0);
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
            this.cbDebitAccounts1.ShowTypes = ZalroRix.Shared.Core.DebitAccountType.Abroad;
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
            this.helpProvider.SetShowHelp(this.llblOnline, ((bool)(resources.GetObject("llblOnline.ShowHelp"))));
            // 
            // lblEbppDate
            // 
            this.helpProvider.SetShowHelp(this.lblEbppDate, ((bool)(resources.GetObject("lblEbppDate.ShowHelp"))));
            // 
            // pbHtml
            // 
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
            this.helpProvider.SetShowHelp(this.pbXml, ((bool)(resources.GetObject("pbXml.ShowHelp"))));
            // 
            // llblXml
            // 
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
            this.btnIso1.BackColor = System.Drawing.Color.Transparent;
            this.btnIso1.FlatAppearance.BorderSize = 0;
            this.btnIso1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnIso1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnIso1, "btnIso1");
            this.helpProvider.SetShowHelp(this.btnIso1, ((bool)(resources.GetObject("btnIso1.ShowHelp"))));
            this.btnIso1.UseVisualStyleBackColor = false;
            // 
            // btnIso2
            // 
            this.btnIso2.FlatAppearance.BorderSize = 0;
            this.btnIso2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnIso2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.helpProvider.SetShowHelp(this.btnIso2, ((bool)(resources.GetObject("btnIso2.ShowHelp"))));
            // 
            // customPanel
            // 
            this.customPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(242)))), ((int)(((byte)(219)))));
            resources.ApplyResources(this.customPanel, "customPanel");
            this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
            // 
            // tbBankkonto
            // 
            this.tbBankkonto.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.tbBankkonto.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.tbBankkonto.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.tbBankkonto, "tbBankkonto");
            this.tbBankkonto.Name = "tbBankkonto";
            this.tbBankkonto.CtrlEnterPressed += new ZalroRix.Shared.GUI.Controls.TextBoxes.CtrlEnterPressedHandler(this.tbBankkonto_CtrlEnterPressed);
            this.tbBankkonto.TextChanged += new System.EventHandler(this.tbBankkonto_TextChanged);
            // 
            // tbMessage
            // 
            this.tbMessage.AcceptsReturn = true;
            resources.ApplyResources(this.tbMessage, "tbMessage");
            this.tbMessage.Name = "tbMessage";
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
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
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
            // mccbWaehrungen1
            // 
            resources.ApplyResources(this.mccbWaehrungen1, "mccbWaehrungen1");
            this.mccbWaehrungen1.BackColor = System.Drawing.Color.Transparent;
            this.mccbWaehrungen1.Name = "mccbWaehrungen1";
            this.mccbWaehrungen1.EventCurrencySelectionChangedHandler += new ZalroRix.Shared.GUI.Controls.ComboBoxes.EventCurrencySelectionChanged(this.mccbWaehrungen1_EventCurrencySelectionChangedHandler);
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
            this.btnHolderSearch.MouseEnter += new System.EventHandler(this.OnMouseEnterSearch);
            this.btnHolderSearch.MouseLeave += new System.EventHandler(this.OnMouseLeaveSearch);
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
            this.btnAccountSearch.MouseEnter += new System.EventHandler(this.OnMouseEnterSearch);
            this.btnAccountSearch.MouseLeave += new System.EventHandler(this.OnMouseLeaveSearch);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Name = "label5";
            // 
            // chbBIC
            // 
            this.chbBIC.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.chbBIC, "chbBIC");
            this.chbBIC.Name = "chbBIC";
            this.chbBIC.UseVisualStyleBackColor = false;
            this.chbBIC.CheckedChanged += new System.EventHandler(this.chbBIC_CheckedChanged);
            // 
            // tbBIC
            // 
            this.tbBIC.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.tbBIC, "tbBIC");
            this.tbBIC.Name = "tbBIC";
            // 
            // lblFedwire
            // 
            resources.ApplyResources(this.lblFedwire, "lblFedwire");
            this.lblFedwire.BackColor = System.Drawing.Color.Transparent;
            this.lblFedwire.Name = "lblFedwire";
            // 
            // tbFedwire
            // 
            resources.ApplyResources(this.tbFedwire, "tbFedwire");
            this.tbFedwire.Name = "tbFedwire";
            this.tbFedwire.TextChanged += new System.EventHandler(this.tbFedwire_TextChanged);
            // 
            // plzAddress
            // 
            internationalAddress1.AddressLine1 = "";
            internationalAddress1.AddressLine2 = "";
            internationalAddress1.CountryCode = "";
            internationalAddress1.Name = "";
            internationalAddress1.Type = ZalroRix.Shared.Core.StructuredAddress.AddressType.International;
            this.plzAddress.Address = internationalAddress1;
            this.plzAddress.BackColor = System.Drawing.SystemColors.Window;
            this.plzAddress.CountryCode = "";
            resources.ApplyResources(this.plzAddress, "plzAddress");
            this.plzAddress.Name = "plzAddress";
            this.plzAddress.Leave += new System.EventHandler(this.plzAddress_Leave);
            // 
            // plzAddressBank
            // 
            internationalAddress2.AddressLine1 = "";
            internationalAddress2.AddressLine2 = "";
            internationalAddress2.CountryCode = "";
            internationalAddress2.Name = "";
            internationalAddress2.Type = ZalroRix.Shared.Core.StructuredAddress.AddressType.International;
            this.plzAddressBank.Address = internationalAddress2;
            this.plzAddressBank.BackColor = System.Drawing.SystemColors.Window;
            this.plzAddressBank.CountryCode = "";
            resources.ApplyResources(this.plzAddressBank, "plzAddressBank");
            this.plzAddressBank.Name = "plzAddressBank";
            // 
            // lblBank
            // 
            resources.ApplyResources(this.lblBank, "lblBank");
            this.lblBank.BackColor = System.Drawing.Color.Transparent;
            this.lblBank.Name = "lblBank";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.Name = "label13";
            // 
            // cbbInstruktion
            // 
            resources.ApplyResources(this.cbbInstruktion, "cbbInstruktion");
            this.cbbInstruktion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbInstruktion.FormattingEnabled = true;
            this.cbbInstruktion.Name = "cbbInstruktion";
            this.cbbInstruktion.SelectedIndexChanged += new System.EventHandler(this.cbbInstruktion_SelectedIndexChanged);
            // 
            // btnMoreInstruktion
            // 
            resources.ApplyResources(this.btnMoreInstruktion, "btnMoreInstruktion");
            this.btnMoreInstruktion.Name = "btnMoreInstruktion";
            this.btnMoreInstruktion.TabStop = false;
            this.btnMoreInstruktion.Click += new System.EventHandler(this.btnMoreInstruktion_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // rbPostGiro
            // 
            resources.ApplyResources(this.rbPostGiro, "rbPostGiro");
            this.rbPostGiro.BackColor = System.Drawing.Color.Transparent;
            this.rbPostGiro.Name = "rbPostGiro";
            this.rbPostGiro.UseVisualStyleBackColor = false;
            this.rbPostGiro.CheckedChanged += new System.EventHandler(this.rbPostZA_CheckedChanged);
            // 
            // rbBankGiro
            // 
            resources.ApplyResources(this.rbBankGiro, "rbBankGiro");
            this.rbBankGiro.BackColor = System.Drawing.Color.Transparent;
            this.rbBankGiro.Checked = true;
            this.rbBankGiro.Name = "rbBankGiro";
            this.rbBankGiro.TabStop = true;
            this.rbBankGiro.UseVisualStyleBackColor = false;
            this.rbBankGiro.CheckedChanged += new System.EventHandler(this.rbPostZA_CheckedChanged);
            // 
            // rbGiroPlus
            // 
            resources.ApplyResources(this.rbGiroPlus, "rbGiroPlus");
            this.rbGiroPlus.BackColor = System.Drawing.Color.Transparent;
            this.rbGiroPlus.Name = "rbGiroPlus";
            this.rbGiroPlus.UseVisualStyleBackColor = false;
            this.rbGiroPlus.CheckedChanged += new System.EventHandler(this.rbPostZA_CheckedChanged);
            // 
            // typePanel
            // 
            this.typePanel.BackColor = System.Drawing.Color.Transparent;
            this.typePanel.Controls.Add(this.label14);
            this.typePanel.Controls.Add(this.rbBankGiro);
            this.typePanel.Controls.Add(this.rbPostGiro);
            this.typePanel.Controls.Add(this.rbGiroPlus);
            this.typePanel.Controls.Add(this.btnInfo);
            resources.ApplyResources(this.typePanel, "typePanel");
            this.typePanel.Name = "typePanel";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // btnInfo
            // 
            this.btnInfo.BackColor = System.Drawing.Color.Transparent;
            this.btnInfo.FlatAppearance.BorderSize = 0;
            this.btnInfo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnInfo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnInfo, "btnInfo");
            this.btnInfo.Name = "btnInfo";
            this.btnInfo.TabStop = false;
            this.btnInfo.UseVisualStyleBackColor = false;
            this.btnInfo.Click += new System.EventHandler(this.btnInfo_Click);
            this.btnInfo.MouseEnter += new System.EventHandler(this.OnMouseEnterSearch);
            this.btnInfo.MouseLeave += new System.EventHandler(this.OnMouseLeaveSearch);
            // 
            // panelBank
            // 
            this.panelBank.BackColor = System.Drawing.Color.Transparent;
            this.panelBank.Controls.Add(this.cbBankLand);
            this.panelBank.Controls.Add(this.lblBankLand);
            this.panelBank.Controls.Add(this.lblSEPA);
            this.panelBank.Controls.Add(this.pbSEPA);
            this.panelBank.Controls.Add(this.chbBIC);
            this.panelBank.Controls.Add(this.tbBIC);
            this.panelBank.Controls.Add(this.btnMoreInstruktion);
            this.panelBank.Controls.Add(this.lblFedwire);
            this.panelBank.Controls.Add(this.lblBank);
            this.panelBank.Controls.Add(this.tbFedwire);
            this.panelBank.Controls.Add(this.cbbInstruktion);
            this.panelBank.Controls.Add(this.plzAddressBank);
            this.panelBank.Controls.Add(this.label13);
            resources.ApplyResources(this.panelBank, "panelBank");
            this.panelBank.Name = "panelBank";
            this.helpProvider.SetShowHelp(this.panelBank, ((bool)(resources.GetObject("panelBank.ShowHelp"))));
            // 
            // cbBankLand
            // 
            resources.ApplyResources(this.cbBankLand, "cbBankLand");
            this.cbBankLand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBankLand.FormattingEnabled = true;
            this.cbBankLand.Name = "cbBankLand";
            this.helpProvider.SetShowHelp(this.cbBankLand, ((bool)(resources.GetObject("cbBankLand.ShowHelp"))));
            this.cbBankLand.SelectedIndexChanged += new System.EventHandler(this.cbBankLand_SelectedIndexChanged);
            this.cbBankLand.VisibleChanged += new System.EventHandler(this.cbBankLand_VisibleChanged);
            // 
            // lblBankLand
            // 
            resources.ApplyResources(this.lblBankLand, "lblBankLand");
            this.lblBankLand.Name = "lblBankLand";
            this.helpProvider.SetShowHelp(this.lblBankLand, ((bool)(resources.GetObject("lblBankLand.ShowHelp"))));
            // 
            // lblSEPA
            // 
            resources.ApplyResources(this.lblSEPA, "lblSEPA");
            this.lblSEPA.Name = "lblSEPA";
            this.lblSEPA.TabStop = true;
            this.lblSEPA.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblSEPA_LinkClicked);
            // 
            // pbSEPA
            // 
            resources.ApplyResources(this.pbSEPA, "pbSEPA");
            this.pbSEPA.Name = "pbSEPA";
            this.pbSEPA.TabStop = false;
            // 
            // panelPost1
            // 
            this.panelPost1.BackColor = System.Drawing.Color.Transparent;
            this.panelPost1.Controls.Add(this.tbPostBIC);
            this.panelPost1.Controls.Add(this.lblPostBIC);
            this.panelPost1.Controls.Add(this.label12);
            this.panelPost1.Controls.Add(this.tbPostAddress);
            resources.ApplyResources(this.panelPost1, "panelPost1");
            this.panelPost1.Name = "panelPost1";
            // 
            // tbPostBIC
            // 
            this.tbPostBIC.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.tbPostBIC, "tbPostBIC");
            this.tbPostBIC.Name = "tbPostBIC";
            this.tbPostBIC.TextChanged += new System.EventHandler(this.tbPostBIC_TextChanged);
            // 
            // lblPostBIC
            // 
            resources.ApplyResources(this.lblPostBIC, "lblPostBIC");
            this.lblPostBIC.Name = "lblPostBIC";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.Name = "label12";
            // 
            // tbPostAddress
            // 
            internationalAddress3.AddressLine1 = "";
            internationalAddress3.AddressLine2 = "";
            internationalAddress3.CountryCode = "";
            internationalAddress3.Name = "";
            internationalAddress3.Type = ZalroRix.Shared.Core.StructuredAddress.AddressType.International;
            this.tbPostAddress.Address = internationalAddress3;
            this.tbPostAddress.BackColor = System.Drawing.SystemColors.Window;
            this.tbPostAddress.CountryCode = "";
            resources.ApplyResources(this.tbPostAddress, "tbPostAddress");
            this.tbPostAddress.Name = "tbPostAddress";
            // 
            // panelPost2
            // 
            this.panelPost2.BackColor = System.Drawing.Color.Transparent;
            this.panelPost2.Controls.Add(this.chbUrgent);
            this.panelPost2.Controls.Add(this.chbOurCost);
            this.panelPost2.Controls.Add(this.cbPostLand);
            this.panelPost2.Controls.Add(this.label11);
            resources.ApplyResources(this.panelPost2, "panelPost2");
            this.panelPost2.Name = "panelPost2";
            // 
            // chbUrgent
            // 
            resources.ApplyResources(this.chbUrgent, "chbUrgent");
            this.chbUrgent.Name = "chbUrgent";
            this.chbUrgent.UseVisualStyleBackColor = true;
            // 
            // chbOurCost
            // 
            resources.ApplyResources(this.chbOurCost, "chbOurCost");
            this.chbOurCost.Name = "chbOurCost";
            this.chbOurCost.UseVisualStyleBackColor = true;
            // 
            // cbPostLand
            // 
            this.cbPostLand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPostLand.FormattingEnabled = true;
            resources.ApplyResources(this.cbPostLand, "cbPostLand");
            this.cbPostLand.Name = "cbPostLand";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // labelBeneficiaryAccount
            // 
            resources.ApplyResources(this.labelBeneficiaryAccount, "labelBeneficiaryAccount");
            this.labelBeneficiaryAccount.BackColor = System.Drawing.Color.Transparent;
            this.labelBeneficiaryAccount.Name = "labelBeneficiaryAccount";
            this.helpProvider.SetShowHelp(this.labelBeneficiaryAccount, ((bool)(resources.GetObject("labelBeneficiaryAccount.ShowHelp"))));
            // 
            // DlgBankAusland
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.HelpButton = true;
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgBankAusland";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.DlgBankAusland_Load);
            this.Shown += new System.EventHandler(this.DlgBankAusland_Shown);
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
            this.panelBank.ResumeLayout(false);
            this.panelBank.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSEPA)).EndInit();
            this.panelPost1.ResumeLayout(false);
            this.panelPost1.PerformLayout();
            this.panelPost2.ResumeLayout(false);
            this.panelPost2.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
	}
}
