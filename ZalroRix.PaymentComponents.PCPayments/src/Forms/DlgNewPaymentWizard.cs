/*
 * Runs a four-page Windows Forms wizard that turns a typed or looked-up account, an amount and a
 * currency into a payment type, then picks a beneficiary and a debit account; callers read the
 * results from the public properties once the dialog closes. The wizard control asks
 * wizardPages1_NextPageRequested and wizardPages1_PreviousPageRequested for the page index to
 * show, so page validation and processing happen there: page 0 is the information page, page 1 the
 * credit data, page 2 the beneficiaries and page 3 the debit accounts. ValidatePageCredit sets
 * paymentType and paymentTransferFormat, and later steps depend on both: ProcessPageCredit queries
 * beneficiaries by paymentTransferFormat, and FilterAccounts narrows the debit accounts by
 * paymentType. The dialog ends with OK from the finish handler or from a shortcut on page 1, with
 * Cancel, or with Abort on F8.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.Shared.Core;
using static ZalroRix.Shared.Core.Constants;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.TextBoxes;
using ZalroRix.Shared.GUI.Forms;
using SELLAZA.CoreLib;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    /// <summary>
    ///  The "New Payment Wizard Dialog window.
    /// </summary>
    public class DlgNewPaymentWizard : DlgParent
    {
        #region Fields 

        /// <summary>
        /// Stores the <see cref="PaymentType"/> value.
        /// </summary>
        private PaymentType paymentType = (PaymentType)(-1);

        /// <summary>
        /// Stores the account number for ESR with webreferences on the page "POST" or IBAN.
        /// </summary>
        private string paymentTransferFormat = string.Empty;

        /// <summary>
        /// Stores the displayed account number for ESR with webreferences on the page "POST" or IBAN.
        /// </summary>
        private string accountNumber = "";

        /// <summary>
        /// Stores the currency ISO-code for the amount on the page "POST".
        /// </summary>
        private string currency = "";

        /// <summary>
        /// Stores the amount.
        /// </summary>
        private double amount;

        /// <summary>
        ///  Contains the debit account (ISO) as string.
        /// </summary> 
        private string debitAccount = "";

        /// <summary>
        /// Holds the <see cref="Guid"/>  of a selected beneficiary.
        /// </summary>
        private Guid beneficiaryID = Guid.Empty;

        /// <summary>
        /// Formatted account text of a holder of type ESRB picked in the search dialog;
        /// ValidatePageCredit chooses ESRB only while tbAccount.Text still equals it exactly. Each
        /// confirmed search resets it to empty.
        /// </summary>
        private string selectedESRIBeneficiary = string.Empty;

        /// <summary>
        /// BankAccount of the ESRB holder picked in the search dialog, exposed through BankAccount;
        /// empty for any other pick.
        /// </summary>
        private string selectedESRITeilnehmer = string.Empty;

        /// <summary>
        /// Full debit-account list loaded in PopulateDataListViewAccounts; FilterAccounts derives
        /// the list shown after the credit page from it. It falls back to an empty list, so it is
        /// never null.
        /// </summary>
        private List<Account> accounts = new List<Account>();

        #endregion Fields 
        #region Constructor 

        /// <summary>
        ///	Initializes a new instance of the <see cref="DlgNewPaymentWizard"/> class.  
        /// </summary>
        public DlgNewPaymentWizard()
        {
            InitializeComponent();
            // Hands the title labels and the Back and Next buttons to the wizard control; it has
            // to follow InitializeComponent, which creates those controls.
            wizardPages1.InitWizard(lblTitle, lblSubTitle, btnBack, btnNext);
        }

        #endregion Constructor
        #region Properties (public)

        /// <summary>
        /// Gets the <see cref="PaymentType"/> of the payment created.   
        /// </summary>
        /// <value>The type of payment.</value>
        public PaymentType PaymentType
        {
            // Holds the sentinel (PaymentType)(-1) until ValidatePageCredit gets past its
            // empty-text check, and it also holds that value when the IBAN check rejects the text.
            get
            {
                return paymentType;
            }
        }

        /// <summary>
        ///  Gets the payment account number for an ESR with webreferences.  
        /// </summary>
        /// <value>The account number.</value>
        public string AccountNumber
        {
            get
            {
                // Set in ProcessPageCredit to the display form of the entered account, so it stays
                // empty if the credit page never passed.
                return accountNumber;
            }
        }

        /// <summary>
        /// Gets the currency for the amount.
        /// </summary>
        /// <value>The currency.</value>
        public string Currency
        {
            get
            {
                // Copied from the currency combo box in ProcessPageCredit; ValidatePageCredit has
                // checked that it is three characters long.
                return currency;
            }
        }

        /// <summary>
        /// Gets the amount.
        /// </summary>
        /// <value>The amount.</value>
        public double Amount
        {
            get
            {
                return amount;
            }
        }

        /// <summary>
        /// Gets the debit account.
        /// </summary>
        /// <value>The debit account.</value>
        public string DebitAccount
        {
            // Empty when "new debit account" is checked, or when no row is selected and the list
            // does not hold exactly one account.
            get { return debitAccount; }
        }

        /// <summary>
        /// Gets the ID of the selected beneficiary.
        /// </summary>
        /// <value>ID of the beneficiary.</value>
        public Guid BeneficiaryID
        {
            // Guid.Empty when a new beneficiary was requested, no row was selected, or the
            // beneficiary page was skipped.
            get { return beneficiaryID; }
        }

        /// <summary>
        /// Gets the BankAccount (teilnehmer-kontonummer)
        /// </summary>
        public string BankAccount
        {
            // Non-empty only after an ESRB holder was picked through the search dialog.
            get { return selectedESRITeilnehmer; }
        }

        #endregion Properties (public) 
        #region Functions 
        
        /// <summary>
        /// Validates the page credit.
        /// </summary>
        /// <returns>True if succesfull.</returns>
        private bool ValidatePageCredit()
        {
            // Resets the type to the sentinel so a failed attempt keeps no type from an earlier
            // one. The transfer format starts as the raw text and is replaced by a normalized form
            // for ESR, postal and plain IBAN inputs.
            paymentType = (PaymentType)(-1);
            paymentTransferFormat = tbAccount.Text;

            // A valid Swiss IBAN is a domestic account (ESRfull), any other valid IBAN a foreign one.
            IBANType ibanType = IBANFunc.IsSwissIBAN(tbAccount.Text) ? IBANType.ESRfull : IBANFunc.IsIBAN(tbAccount.Text);
            // Out flag of the ESR and postal checks; when it comes back true the step fails and
            // the last character of the account is left selected for the user to overwrite.
            var bSuggestedAccount = false;

            // Text that is empty or only whitespace fails before any classification.
            if (tbAccount.Text.Trim().Length == 0)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String52, tbAccount, true);
                return false;
            }

            // The order of the checks decides the type when text could match several forms: ESR
            // participant number first, then an exact ESRB pick, then a postal account, then the
            // IBAN result.
            if (TBESRTeilnehmer.CheckForESRAccount(tbAccount.Text, true, out bSuggestedAccount))
            {
                if (bSuggestedAccount)
                {
                    tbAccount.Select();
                    // Length - 1 is at least 0 here, because the trimmed text was checked to be
                    // non-empty.
                    tbAccount.SelectionStart = tbAccount.Text.Length - 1;
                    tbAccount.SelectionLength = 1;
                    return false;
                }

                paymentType = PaymentType.ESRWithRef;
                // Stores the normalized participant number; it is later used as the beneficiary
                // lookup key.
                paymentTransferFormat = ESRFunc.TransferFormatTN(tbAccount.Text);
            }
            else if (selectedESRIBeneficiary == tbAccount.Text)
                paymentType = PaymentType.ESRB;

            else if (TBPostkonto.CheckForPostAccount(tbAccount.Text, true, out bSuggestedAccount))
            {
                if (bSuggestedAccount)
                {
                    tbAccount.Select();
                    tbAccount.SelectionStart = tbAccount.Text.Length - 1;
                    tbAccount.SelectionLength = 1;
                    return false;
                }

                // A postal account with a currency other than CHF or EUR becomes ESRL, so "USD"
                // gives ESRL and "EUR" gives ESRP.
                if (mccbWaehrungen.Text != "CHF" && mccbWaehrungen.Text != "EUR")
                    paymentType = PaymentType.ESRL;
                else
                    paymentType = PaymentType.ESRP;

                paymentTransferFormat = ESRFunc.TransferFormatPK(tbAccount.Text);
            }
            else if (ibanType == IBANType.Invalid)
            {
                // Only text that the IBAN check calls Invalid stops here; text that is not an IBAN
                // at all falls through to the radio-button choice.
                Balloon.Instance.ShowBalloonMessage(this, Strings.String55, tbAccount, true);
                return false;
            }
            else if (ibanType != IBANType.NoIBAN)
            {
                    // A Swiss QR-IBAN becomes QRPayment and keeps the raw text as its transfer
                    // format.
                    if (IBANFunc.IsSwissQRIBAN(tbAccount.Text))
                    {
                        paymentType = PaymentType.QRPayment;
                    }
                    else
                    {
                        // A foreign IBAN becomes PaymentAbroad; any other IBAN type, such as
                        // ESRfull for a Swiss IBAN, becomes ESRL.
                        if (ibanType == IBANType.IBAN)
                        {
                            paymentType = PaymentType.PaymentAbroad;
                        }
                        else
                        {
                            paymentType = PaymentType.ESRL;
                        }

                        paymentTransferFormat = IBANFunc.TransferFormat(tbAccount.Text);
                    }
            }
            else if (radioButton1.Checked)  // zahlung an inland konto
                paymentType = PaymentType.ESRL;
            else
                paymentType = PaymentType.PaymentAbroad;


            // Runs after every branch and overrides the type with Wir when the transfer format is
            // a Swiss WIR IBAN. For QR and unrecognized input that format is still the raw text.
            if (IBANFunc.IsSwissWirIBAN(paymentTransferFormat))
                paymentType = PaymentType.Wir;

            // The amount and currency checks come after classification, so paymentType is already
            // set when one of them fails.
            if (tbBetrag.Betrag == 0)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String53, tbBetrag, true);
                return false;
            }

            // Any currency text that is not exactly three characters is rejected, and the
            // drop-down is opened so a code can be picked.
            if (mccbWaehrungen.Text.Length != 3)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String54, mccbWaehrungen, true);
                mccbWaehrungen.ShowDropDown(true);
                return false;
            }

            return true;
        }


        /// <summary>
        /// Validates the page beneficiary.
        /// </summary>
        /// <returns>True if succesfull.</returns>
        private bool ValidatePageBeneficiary()
        {
            // Passes when a row is selected or a new beneficiary is requested.
            if (listViewBeneficiaries.SelectedItem == null && !cbNewBeneficiary.Checked)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String70, cbNewBeneficiary, true);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates the page accounts.
        /// </summary>
        /// <returns>True if validation was successful.</returns>
        private bool ValidatePageAccounts()
        {
            // Checked only when the list is enabled and has a selection, and only for WIR
            // payments, whose debit account must have Type 2. With no selection it passes.
            if ((listViewAccounts.Enabled) && (listViewAccounts.SelectedItem != null))
                if (paymentType == PaymentType.Wir || paymentType == PaymentType.Wir3)
                    if (((Account)listViewAccounts.SelectedItem.RowObject).Type != 2)
                    {
                        Balloon.Instance.ShowBalloonMessage(this, Strings.String284, listViewAccounts, true);
                        return false;
                    }

            return true;
        }

        /// <summary>
        /// Processes the page accounts.
        /// </summary>
        private void ProcessPageAccounts()
        {
            // Cleared first, so a checked "new debit account" or an empty list yields an empty
            // DebitAccount.
            debitAccount = string.Empty;
            Account wantedAccount = null;

            if (!cbNewDebitAccount.Checked)
            {
                if (listViewAccounts.SelectedItem != null)
                {
                    wantedAccount = (Account)listViewAccounts.SelectedItem.RowObject;
                    debitAccount = wantedAccount.Number;
                }
                else if (listViewAccounts.Items.Count == 1)
                {
                    wantedAccount = (Account)((OLVListItem)listViewAccounts.Items[0]).RowObject;
                    debitAccount = wantedAccount.Number;
                }
            }
        }

        /// <summary>
        /// Processes the page beneficiaries.
        /// </summary>
        private void ProcessPageBeneficiaries()
        {
            // Cleared first, so a requested new beneficiary or no selection leaves Guid.Empty.
            beneficiaryID = Guid.Empty;

            if (!cbNewBeneficiary.Checked)
                if (listViewBeneficiaries.SelectedItem != null)
                {
                    var wantedBeneficiary = (Beneficiary)listViewBeneficiaries.SelectedItem.RowObject;
                    // GetSafeGuid converts the row's BeneficiaryID into the stored Guid.
                    beneficiaryID = wantedBeneficiary.BeneficiaryID.GetSafeGuid();
                }
        }

        /// <summary>
        /// Processes the page credit.
        /// </summary>
        private void ProcessPageCredit()
        {
            // ESR participant numbers and postal accounts get their display form only when the
            // text passes ESRFunc.Modulo10 and the formatter returns true; otherwise accountNumber
            // is not assigned in that branch.
            if (ESRFunc.Modulo10(tbAccount.Text) && paymentType == PaymentType.ESRWithRef)
            {
                var ta = tbAccount.Text;
                if (ESRFunc.DisplayFormatTN(ref ta))
                    accountNumber = ta;
            }
            else if (ESRFunc.Modulo10(tbAccount.Text) && paymentType == PaymentType.ESRP)
            {
                var ta = tbAccount.Text;
                if (ESRFunc.DisplayFormatPK(ref ta))
                    accountNumber = ta;
            }
            else
                if (IBANFunc.IsIBAN(tbAccount.Text) != IBANType.NoIBAN)
                    accountNumber = IBANFunc.DisplayFormat(tbAccount.Text);
                else
                    accountNumber = tbAccount.Text;

            // Amount and currency are copied only here, so they reflect the values confirmed on
            // page 1.
            amount = tbBetrag.Betrag;
            currency = mccbWaehrungen.Text;

            // Must run after ValidatePageCredit, because the beneficiary query matches on
            // paymentTransferFormat; with beneficiaryID still empty the first row is selected.
            PopulateDataListViewBeneficiaries(beneficiaryID);
            lblPostAccount.Text = tbAccount.Text;
            // Fills the beneficiary page header from the normalized transfer format, not from the
            // typed text.
            lblPostBank.Text = Beneficiary.GetEinzahlungFuerFromKonto(paymentTransferFormat);
            lblAccountText.Text = string.Format(Strings.String56, currency, amount);
        }

        /// <summary>
        /// Populates the DataListView accounts.
        /// </summary>
        /// <param name="affectedDSN">The affected DSN.</param>
        private void PopulateDataListViewAccounts(Guid affectedDSN)
        {
            listViewAccounts.Items.Clear();               // enabling event handler for selection
            listViewAccounts.SelectedIndices.Clear();
            listViewAccounts.DataSource = null;

            // original list of all accounts 
            accounts = Account.GetFilteredCollection()?.ToList() ?? new List<Account>();

            // The collection is fetched again as the list's data source, while the accounts field
            // keeps its own copy for FilterAccounts. A null collection leaves the list empty and
            // the getters unset.
            var acCol = Account.GetFilteredCollection();
            if (acCol != null)
            {
                // Picks the image index by currency: CHF gives 0, EUR 1, USD 2 and any other
                // currency, such as "GBP", 3.
                olvColumnAccount.ImageGetter = row =>
                             {
                                 var strWaehrung = ((Account)row).Currency;
                                 if (strWaehrung == "CHF")
                                     return 0;
                                 if (strWaehrung == "EUR")
                                     return 1;
                                 return strWaehrung == "USD" ? 2 : 3;
                             };

                // Shows the postal display form when DisplayFormatPK accepts the number, otherwise
                // the IBAN display form.
                olvColumnAccount.AspectGetter = row =>
                                                {
                                                    var strKonto = ((Account)row).Number;
                                                    var tmp = strKonto;
                                                    if (ESRFunc.DisplayFormatPK(ref tmp))
                                                        strKonto = tmp;
                                                    else
                                                        strKonto = IBANFunc.DisplayFormat(strKonto);

                                                    return strKonto;
                                                };

                // Tooltip of three lines: description, first address line of the holder, and
                // currency with the balance formatted as #,##0.00.
                olvColumnAccount.ToolTipGetter = row =>
                                                     {
                                                         var strKonto = string.Format("Bezeichnung: {0}\n",
                                                             ((Account)row).Description);
                                                         strKonto += string.Format("Inhaber: {0}\n",
                                                             ((Account) row).GetHolderAddress().ToUnstructuredAddress().
                                                                 AddressLine1);
                                                         strKonto += string.Format("Saldo: {0} {1:#,##0.00}",
                                                             ((Account)row).Currency,
                                                             ((Account)row).Balance
                                                             );
                                                         return strKonto;
                                                     };
                

                olvColumnBC.AspectGetter = row => ((Account)row).Bc;

                olvColumnName.AspectGetter = row => ((Account)row).Description;

                olvColumnOwner.AspectGetter = row => ((Account)row).GetHolderAddress().ToUnstructuredAddress().AddressLine1;

                olvColumnCurrency.AspectGetter = row => ((Account)row).Currency;

                olvColumnLastUpdate.AspectGetter = row => ((Account)row).LastUpdate;

                // One boundary and two labels: a null LastUpdate groups under "nie", any date
                // under an empty label. Groups appear only when ShowGroups is on, and the designer
                // sets it to false.
                olvColumnLastUpdate.MakeGroupies(new DateTime?[] { null }, new[] { "nie", "" });

                olvColumnSaldo.AspectGetter = row => ((Account)row).Balance;

                // Five boundaries give six labels: a balance below 0 is "Negativ", and 5000 lies
                // between 1000 and 10000, so it gets "1'000.- bis 10'000.-".
                olvColumnSaldo.MakeGroupies(new double[] { 0, 1000, 10000, 50000, 100000 },
                            new[] { "Negativ", "kleiner 1'000.-", "1'000.- bis 10'000.-", "10'000.- bis 50'000.-", "50'000.- bis 100'000.-", "grösser 100'000.-" });

                // Tags each row with its AccountId and shows a negative balance in bold red. The
                // balance cell is found by the column's DisplayIndex and read back from its
                // formatted text.
                listViewAccounts.RowFormatter = olvi =>
                                          {
                                              olvi.Tag = ((Account)olvi.RowObject).AccountId;

                                              if (olvColumnSaldo.IsVisible)
                                              {
                                                  var iSubItemIndexSaldo = olvColumnSaldo.DisplayIndex;
                                                  decimal amount;
                                                  if (decimal.TryParse(olvi.SubItems[iSubItemIndexSaldo].Text, out amount) && amount < 0)
                                                  {
                                                      // Without turning off UseItemStyleForSubItems,
                                                      // WinForms would ignore the colour and font set on
                                                      // the single sub-item.
                                                      olvi.UseItemStyleForSubItems = false;
                                                      olvi.SubItems[iSubItemIndexSaldo].ForeColor = System.Drawing.Color.Red;
                                                      olvi.SubItems[iSubItemIndexSaldo].Font = new System.Drawing.Font(olvi.SubItems[iSubItemIndexSaldo].Font, System.Drawing.FontStyle.Bold);
                                                  }
                                              }
                                          };

                // After binding, the row whose AccountId equals affectedDSN is selected, focused
                // and scrolled into view; the search stops at the first match.
                listViewAccounts.DataSource = acCol;
                foreach (OLVListItem itm in listViewAccounts.Items)
                    if (((Account)itm.RowObject).AccountId == affectedDSN)
                    {
                        itm.Selected = itm.Focused = true;
                        itm.EnsureVisible();
                        return;
                    }
            }
        }

        /// <summary>
        /// Populates the DataListView beneficiaries.
        /// </summary>
        /// <param name="affectedDSN">The affected DSN.</param>
        private void PopulateDataListViewBeneficiaries(Guid affectedDSN)
        {
            listViewBeneficiaries.Items.Clear();               // enabling event handler for selection
            listViewBeneficiaries.SelectedIndices.Clear();
            listViewBeneficiaries.DataSource = null;

            // Loads beneficiaries from the user-data database whose BankAccount equals the
            // normalized transfer format set by ValidatePageCredit.
            var beneficiaryCollection = new BeneficiaryCollection(KindOfDB.UserData);

            beneficiaryCollection.Query.Where(
                beneficiaryCollection.Query.BankAccount.Equal(paymentTransferFormat));
            // The columns and data source are set only when Load reports success; otherwise the
            // list stays cleared.
            if (beneficiaryCollection.Query.Load())
            {
                olvColumnZugunstenVon.AspectGetter = row => ((Beneficiary)row).GetBeneficiaryAddress().ToDisplayText(", ");
                olvColumnLastDate.AspectGetter = row =>
                {
                    // A beneficiary without LastDate shows an empty cell instead of a date.
                    if (((Beneficiary)row).LastDate != null)
                        return ((Beneficiary)row).LastDate.Value.ToShortDateString();
                    return string.Empty;
                };
                listViewBeneficiaries.DataSource = beneficiaryCollection;
                // A given ID selects its matching row, and when none matches nothing is selected;
                // an empty ID selects the first row.
                if (affectedDSN != Guid.Empty)
                {
                    foreach (OLVListItem itm in listViewBeneficiaries.Items)
                        if (((Beneficiary)itm.RowObject).BeneficiaryID == affectedDSN)
                        {
                            itm.Selected = itm.Focused = true;
                            itm.EnsureVisible();
                            return;
                        }
                }
                else
                    listViewBeneficiaries.Items[0].Selected = true;
            }

        }

        /// <summary>
        /// Performs the account analysis.
        /// </summary>
        private void PerformAccountAnalysis()
        {
            // Called on every text change and when the field loses focus; empty text leaves the
            // radio buttons and the label as they are.
            if (tbAccount.Text.Length == 0)
                return;

            var bPreSelectedDebitAccount = false;
            var bNonDomestic = false;
            var ibanType = IBANFunc.IsSwissIBAN(tbAccount.Text) ? IBANType.ESRfull : IBANFunc.IsIBAN(tbAccount.Text);
            mccbWaehrungen.Enabled = true;

            // The IBAN type is looked at only when the text is neither an ESR nor a postal
            // account: a Swiss IBAN checks the domestic button and hides it, a foreign IBAN checks
            // the abroad button and shows it, and any other text shows the buttons with their
            // current choice.
            if (!TBESRTeilnehmer.CheckForESRAccount(tbAccount.Text, false, out bPreSelectedDebitAccount))
                if (!TBPostkonto.CheckForPostAccount(tbAccount.Text, false, out bPreSelectedDebitAccount))
                {
                    if (ibanType == IBANType.ESRfull)
                    {
                        radioButton1.Checked = true;
                        radioButton2.Checked = false;
                    }
                    else if (ibanType == IBANType.IBAN)
                    {
                        radioButton1.Checked = false;
                        radioButton2.Checked = true;
                        bNonDomestic = true;
                    }
                    else
                        bNonDomestic = true;
                }

            // The domestic/abroad choice is visible only for unclassified or foreign input;
            // ValidatePageCredit reads radioButton1 only when the text matches no other form.
            radioButton1.Visible = bNonDomestic;
            radioButton2.Visible = bNonDomestic;
            lblAbroad.Visible = bNonDomestic;
        }
        #endregion Functions
        #region Events Handling 

        #region Wizard & Form

        /// <summary>
        /// Handles the Load event of the DlgNewPaymentWizard control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void DlgNewPaymentWizard_Load(object sender, EventArgs e)
        {
            // The sentinel payment type is passed so the completion list is not narrowed to one
            // type.
            tbAccount.AutoCompleteCustomSource = Beneficiary.GetAutoCompleteAccounts((PaymentType)(-1));

            // Data is loaded only at run time, so the designer can open the form without a
            // database.
            if (!Utilities.DesignMode())
            {
                listViewAccounts.InitializeColumns();
                // Preselects the default debit account in the list.
                PopulateDataListViewAccounts(DefaultItemFunctions.GetDefaultDebitAccount());

                listViewBeneficiaries.Columns[0].Width = listViewBeneficiaries.Width - 100;
                listViewBeneficiaries.InitializeColumns();
            }

            // Only a stored value of false skips the information page; null or true shows page 0.
            // That value is written by the page-0 handler as the inverse of chbShowFirstPage, and
            // the checkbox is set here to match it.
            var isShowFirstPage = GlobalSettings.GetProfileBool("PaymentWizard", "ShowFirstPage", true);
            if (isShowFirstPage != null && isShowFirstPage.Value == false)
            {
                chbShowFirstPage.Checked = true;
                wizardPages1.ShowPage(1);
            }
            else
                wizardPages1.ShowPage(0);
        }

        /// <summary>
        /// Handles the CheckedChanged event of the cbNewDebitAccount control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cbNewDebitAccount_CheckedChanged(object sender, EventArgs e)
        {
            // A disabled list also makes ValidatePageAccounts skip its WIR check.
            listViewAccounts.Enabled = !cbNewDebitAccount.Checked;
        }

        /// <summary>
        /// Handles the DoubleClick event of the listViewAccounts control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void listViewAccounts_DoubleClick(object sender, EventArgs e)
        {
            // A double-click acts like Next for the current page.
            btnNext.PerformClick();
        }

        /// <summary>
        /// Handles the DoubleClick event of the listViewBeneficiaries control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void listViewBeneficiaries_DoubleClick(object sender, EventArgs e)
        {
            // A double-click acts like Next for the current page.
            btnNext.PerformClick();
        }

        /// <summary>
        /// Handles the CheckedChanged event of the cbNewBeneficiary control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cbNewBeneficiary_CheckedChanged(object sender, EventArgs e)
        {
            // A disabled list tells ValidatePageBeneficiary that no selection is required.
            listViewBeneficiaries.Enabled = !cbNewBeneficiary.Checked;
        }

        /// <summary>
        /// Handles the Leave event of the tbAccount control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void tbAccount_Leave(object sender, EventArgs e)
        {
            PerformAccountAnalysis();
        }

        /// <summary>
        /// Handles the Click event of the btnBCSearch control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnBCSearch_Click(object sender, EventArgs e)
        {
            // Opens the holder search, pre-filled with the current text and sorted by account.
            var dlgSelectHolder = new DlgSelectHolder(PaymentType.Any, tbAccount.Text, DlgSelectHolder.SortType.Account);
            if (dlgSelectHolder.ShowDialog() == DialogResult.OK)
            {
                // Clears the ESRB pick first, so only an ESRB holder chosen now can set it again.
                selectedESRIBeneficiary = string.Empty;
                selectedESRITeilnehmer = string.Empty;
                // Starts from the IBAN display form and reformats it below for ESR and postal
                // holder types.
                var sTmp = IBANFunc.DisplayFormat(dlgSelectHolder.Holder.BenAccount);
                switch (Utilities.GetSafeInt(dlgSelectHolder.Holder.PaymentType))
                {
                    case (int)PaymentType.ESRP:
                        // The postal formatter rewrites sTmp in place; its return value is not
                        // used.
                        ESRFunc.DisplayFormatPK(ref sTmp);
                        break;

                    case (int)PaymentType.ESRWithRef:
                        sTmp = ESRFunc.DisplayFormatTN(sTmp);
                        break;

                    // Holder types treated as foreign show the radio buttons with "abroad"
                    // checked.
                    case (int)PaymentType.PaymentAbroad:
                    case (int)PaymentType.ESRWithoutRef:
                    case (int)PaymentType.CBillDDAbroad:
                    case (int)PaymentType.ESRSEPAWithPostAccount:
                        radioButton1.Checked = false;
                        radioButton2.Checked = true;
                        radioButton1.Visible = true;
                        radioButton2.Visible = true;
                        lblAbroad.Visible = true;
                        break;

                    case (int)PaymentType.ESRB:
                        // Keeps the exact text put into tbAccount below, so ValidatePageCredit can
                        // recognize the ESRB pick by string equality.
                        selectedESRIBeneficiary = sTmp;
                        selectedESRITeilnehmer = dlgSelectHolder.Holder.BankAccount;
                        break;
                }
                // Setting Text raises TextChanged, so PerformAccountAnalysis runs again and may
                // change the radio buttons set above.
                tbAccount.Text = sTmp;
                mccbWaehrungen.Text = dlgSelectHolder.Holder.Currency;
            }
        }

        /// <summary>
        /// Handles the CtrlEnterPressed event of the tbAccount control.
        /// </summary>
        private void tbAccount_CtrlEnterPressed()
        {
            // Ctrl+Enter in the account field opens the holder search.
            btnBCSearch.PerformClick();
        }

        /// <summary>
        /// Handles the KeyDown event of the tbAccount control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void tbAccount_KeyDown(object sender, KeyEventArgs e)
        {
            if (!e.Handled)
                if (e.KeyCode == Keys.Enter)
                {
                    // Enter in the account field moves on to the currency instead of leaving the
                    // page.
                    mccbWaehrungen.Focus();
                    e.Handled = true;
                }
        }

        /// <summary>
        /// Handles the TextChanged event of the tbAccount control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void tbAccount_TextChanged(object sender, EventArgs e)
        {
            PerformAccountAnalysis();
        }


        /// <summary>
        /// Handles the KeyDown event of the tbBetrag control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void tbBetrag_KeyDown(object sender, KeyEventArgs e)
        {
            if (!e.Handled)
                if (e.KeyCode == Keys.Enter)
                {
                    // Enter in the amount field acts like Next.
                    btnNext.PerformClick();
                    e.Handled = true;
                }
        }

        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Handles the NextPageRequested event of the wizardPages1 control.
        /// </summary>
        int wizardPages1_NextPageRequested(int pageIndex)
        {
            // Returns the index of the page to show; returning the index unchanged keeps the
            // current page, which is how a failed validation blocks the step.
            switch (pageIndex)
            {
                case 0: // first page (information page)
                    pageIndex += 1;
                    // Stores the inverse of "do not show again", which DlgNewPaymentWizard_Load
                    // reads on the next start.
                    GlobalSettings.WriteProfileBool("PaymentWizard", "ShowFirstPage", !chbShowFirstPage.Checked);
                    // Clears the domestic/abroad choice whenever the credit page is entered from
                    // the information page.
                    radioButton1.Visible = false;
                    radioButton2.Visible = false;
                    lblAbroad.Visible = false;
                    break;

                case 1: // second page (transfer credit information)
                    if (ValidatePageCredit())
                    {
                        // Filtering has to follow validation, because FilterAccounts depends on
                        // paymentType.
                        var filteredAccounts = FilterAccounts();
                        listViewAccounts.DataSource = filteredAccounts;

                        pageIndex += 1;
                        // ProcessPageCredit also fills the beneficiary list tested right after it.
                        ProcessPageCredit();
                        // The beneficiary page is shown only for ESRP and ESRWithRef payments that
                        // have matching beneficiaries; otherwise it is skipped and beneficiaryID
                        // stays as it was.
                        if (listViewBeneficiaries.Items.Count != 0 &&
                            (paymentType == PaymentType.ESRP || paymentType == PaymentType.ESRWithRef))
                        {
                            listViewBeneficiaries.Select();
                            listViewBeneficiaries.Focus();
                        }
                        else
                            // check if there are multiple or single accounts in the underlaying DataListView
                            if (listViewAccounts.Items.Count < 2)
                            {
                                // With zero or one account the dialog ends at once with OK, and
                                // ProcessPageAccounts takes the single row if there is one. With
                                // more accounts the index goes from 1 to 2 and then 3, straight to
                                // the account page.
                                ProcessPageAccounts();
                                DialogResult = DialogResult.OK;
                                Close();
                            }
                            else
                                pageIndex += 1;
                    }
                    break;

                case 2: // beneficiary page
                    // On success the index moves past the beneficiary page, and the chosen
                    // beneficiary ID is recorded.
                    if (ValidatePageBeneficiary())
                    {
                        pageIndex += 1;
                        ProcessPageBeneficiaries();
                    }
                    break;

                case 3: // account page
                    // The WIR account-type check is the only rule on the account page.
                    if (ValidatePageAccounts())
                        pageIndex += 1;
                    break;
            }

            return pageIndex;
        }

        private List<Account> FilterAccounts()
        {
            // Default set: Swiss IBANs whose Type is not 3, plus valid ESR and postal accounts,
            // leaving out WIR IBANs with Type 2.
            var filteredAccounts = accounts.Where(
                    acc => ((acc.Type.Value != 3 && IBANFunc.IsSwissIBAN(acc.Number)) ||
                        Sellaza.Welletro.Portable.FormatHandler.Account.IsValidEsrAccount(acc.Number) ||
                        Sellaza.Welletro.Portable.FormatHandler.Account.IsValidPostalAccount(acc.Number)) &&
                        !(IBANFunc.IsSwissWirIBAN(acc.Number) && acc.Type.Value == 2)
                        ).ToList();

            // QR payments replace the default set with every Swiss IBAN, whatever its Type.
            if (paymentType == PaymentType.QRPayment)
            {
                filteredAccounts = accounts.Where(
                    acc => IBANFunc.IsSwissIBAN(acc.Number)
                    ).ToList();
            }
            else if (paymentType == PaymentType.Wir || paymentType == PaymentType.Wir3)
            {
                // WIR payments replace the default set with WIR IBANs or accounts of Type 2, which
                // matches the rule in ValidatePageAccounts.
                filteredAccounts = accounts.Where(
                        acc => IBANFunc.IsSwissWirIBAN(acc.Number) ||
                        acc.Type.Value == 2
                    ).ToList();
            }
            return filteredAccounts;
        }

        /// <summary>
        /// Handles the FinishRequested event of the wizardPages1 control.
        /// </summary>
        private void wizardPages1_FinishRequested()
        {
            // Finish records the debit account and closes with OK; the other results were stored
            // on earlier pages.
            ProcessPageAccounts();
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Handles the PreviousPageRequested event of the wizardPages1 control.
        /// </summary>
        int wizardPages1_PreviousPageRequested(int pageIndex)
        {
            // Going back from page 0 stays on page 0.
            if (pageIndex > 0)
            {
                pageIndex--;

                // With no recorded beneficiary, page 2 is stepped over: going back from 3 lands on
                // 1, which matches the forward skip.
                if (pageIndex == 2 && beneficiaryID == Guid.Empty)      // new beneficiary
                    pageIndex--;
            }
            else
                pageIndex = 0;

            return pageIndex;
        }

        /// <summary>
        /// Handles the KeyDown event of the wizardPages1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void wizardPages1_KeyDown(object sender, KeyEventArgs e)
        {
            if (!e.Handled)
                if (e.KeyCode == Keys.Enter)
                {
                    // On the credit page Enter is left to the field handlers: the account field
                    // moves to the currency, and the amount field advances.
                    if (wizardPages1.CurrentPageIndex == 1) // credit
                        return;

                    btnNext.PerformClick();
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.Escape)
                    btnCancel.PerformClick();
        }

        /// <summary>
        /// Handles the KeyDown event of the DlgNewPaymentWizard control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
        private void DlgNewPaymentWizard_KeyDown(object sender, KeyEventArgs e)
        {
            // F8 closes the dialog with Abort, which is neither OK nor Cancel.
            if (!e.Handled)
                if (e.KeyCode == Keys.F8)
                {
                    DialogResult = DialogResult.Abort;
                    Close();
                }
        }

        #endregion Wizard
        #endregion Events Handling

        #region Designer

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Tab-page host that decides which page is shown; the credit, beneficiary and account
        /// pages are tabPage2, tabPage3 and tabPage4.
        /// </summary>
        private ZalroRix.Shared.GUI.Controls.Wizard.WizardPages wizardPages1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private FocusedCheckBox checkBox1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private FocusedCheckBox chbShowFirstPage;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label lblSubTitle;
        private System.Windows.Forms.Label lblTitle;
        private GlassButton btnCancel;
        private GlassButton btnNext;
        private GlassButton btnBack;
        private System.Windows.Forms.RadioButton radioButton2;
        /// <summary>
        /// Checked means a domestic payment; ValidatePageCredit reads it only when the account text
        /// matches no known form.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.Label lblAbroad;
        private TBBetrag tbBetrag;
        private ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCurrencies mccbWaehrungen;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        /// <summary>
        /// Account entry field; its text is uppercased and drives the analysis, the search and the
        /// page-1 validation.
        /// </summary>
        private TBDictionary tbAccount;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button btnBCSearch;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Label lblPostBank;
        private System.Windows.Forms.Label lblPostAccount;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private DataListView listViewBeneficiaries;
        private OLVColumn olvColumnZugunstenVon;
        private OLVColumn olvColumnLastDate;
        private System.Windows.Forms.TabPage tabPage4;
        private DataListView listViewAccounts;
        private OLVColumn olvColumnAccount;
        private OLVColumn olvColumnBC;
        private OLVColumn olvColumnName;
        private OLVColumn olvColumnOwner;
        private OLVColumn olvColumnCurrency;
        private OLVColumn olvColumnSaldo;
        private OLVColumn olvColumnLastUpdate;
        private System.Windows.Forms.CheckBox cbNewDebitAccount;
        private System.Windows.Forms.Label lblAccountText;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.CheckBox cbNewBeneficiary;

        /// <summary>
        /// Releases the resources used by the dialog.
        /// </summary>
        /// <param name="disposing">True to release managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container before the base class releases its own resources.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the four wizard pages and wires their events. btnNext and btnBack get no Click
        /// handlers here; they are handed to the wizard control in the constructor. The starting
        /// page set here is overridden by ShowPage in DlgNewPaymentWizard_Load.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgNewPaymentWizard));
            wizardPages1 = new ZalroRix.Shared.GUI.Controls.Wizard.WizardPages();
            tabPage1 = new System.Windows.Forms.TabPage();
            label20 = new System.Windows.Forms.Label();
            label19 = new System.Windows.Forms.Label();
            chbShowFirstPage = new FocusedCheckBox();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label11 = new System.Windows.Forms.Label();
            label12 = new System.Windows.Forms.Label();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            tabPage2 = new System.Windows.Forms.TabPage();
            pictureBox2 = new System.Windows.Forms.PictureBox();
            btnBCSearch = new System.Windows.Forms.Button();
            radioButton2 = new System.Windows.Forms.RadioButton();
            radioButton1 = new System.Windows.Forms.RadioButton();
            lblAbroad = new System.Windows.Forms.Label();
            tbBetrag = new TBBetrag();
            mccbWaehrungen = new ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCurrencies();
            label13 = new System.Windows.Forms.Label();
            label14 = new System.Windows.Forms.Label();
            label15 = new System.Windows.Forms.Label();
            tbAccount = new TBDictionary();
            label16 = new System.Windows.Forms.Label();
            tabPage3 = new System.Windows.Forms.TabPage();
            cbNewBeneficiary = new System.Windows.Forms.CheckBox();
            lblPostBank = new System.Windows.Forms.Label();
            lblPostAccount = new System.Windows.Forms.Label();
            label17 = new System.Windows.Forms.Label();
            label18 = new System.Windows.Forms.Label();
            listViewBeneficiaries = new DataListView();
            olvColumnZugunstenVon = new OLVColumn();
            olvColumnLastDate = new OLVColumn();
            tabPage4 = new System.Windows.Forms.TabPage();
            lblAccountText = new System.Windows.Forms.Label();
            listViewAccounts = new DataListView();
            olvColumnAccount = new OLVColumn();
            olvColumnBC = new OLVColumn();
            olvColumnName = new OLVColumn();
            olvColumnOwner = new OLVColumn();
            olvColumnCurrency = new OLVColumn();
            olvColumnSaldo = new OLVColumn();
            olvColumnLastUpdate = new OLVColumn();
            cbNewDebitAccount = new System.Windows.Forms.CheckBox();
            checkBox1 = new FocusedCheckBox();
            label10 = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            label7 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            lblSubTitle = new System.Windows.Forms.Label();
            lblTitle = new System.Windows.Forms.Label();
            btnCancel = new GlassButton();
            btnNext = new GlassButton();
            btnBack = new GlassButton();
            customPanel.SuspendLayout();
            wizardPages1.SuspendLayout();
            tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox2).BeginInit();
            tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)listViewBeneficiaries).BeginInit();
            tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)listViewAccounts).BeginInit();
            SuspendLayout();

            resources.ApplyResources(customPanel, "customPanel");
            customPanel.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            customPanel.Controls.Add(lblSubTitle);
            customPanel.Controls.Add(lblTitle);
            helpProvider.SetShowHelp(customPanel, (bool)resources.GetObject("customPanel.ShowHelp"));

            resources.ApplyResources(helpProvider, "helpProvider");

            resources.ApplyResources(wizardPages1, "wizardPages1");
            wizardPages1.Controls.Add(tabPage1);
            wizardPages1.Controls.Add(tabPage2);
            wizardPages1.Controls.Add(tabPage3);
            wizardPages1.Controls.Add(tabPage4);
            wizardPages1.CurrentPageIndex = 1;
            wizardPages1.Name = "wizardPages1";
            wizardPages1.SelectedIndex = 0;
            helpProvider.SetShowHelp(wizardPages1, (bool)resources.GetObject("wizardPages1.ShowHelp"));
            wizardPages1.Tag = "";
            wizardPages1.NextPageRequested += new ZalroRix.Shared.GUI.Controls.Wizard.WizardPages.NextPageRequestedHandler(wizardPages1_NextPageRequested);
            wizardPages1.PreviousPageRequested += new ZalroRix.Shared.GUI.Controls.Wizard.WizardPages.PreviousPageRequestedHandler(wizardPages1_PreviousPageRequested);
            wizardPages1.FinishRequested += new ZalroRix.Shared.GUI.Controls.Wizard.WizardPages.FinishRequestedHandler(wizardPages1_FinishRequested);
            wizardPages1.KeyDown += new KeyEventHandler(wizardPages1_KeyDown);

            tabPage1.BackColor = System.Drawing.SystemColors.Window;
            tabPage1.BorderStyle = BorderStyle.FixedSingle;
            tabPage1.Controls.Add(label20);
            tabPage1.Controls.Add(label19);
            tabPage1.Controls.Add(chbShowFirstPage);
            tabPage1.Controls.Add(label1);
            tabPage1.Controls.Add(label2);
            tabPage1.Controls.Add(label3);
            tabPage1.Controls.Add(label4);
            tabPage1.Controls.Add(label11);
            tabPage1.Controls.Add(label12);
            tabPage1.Controls.Add(pictureBox1);
            resources.ApplyResources(tabPage1, "tabPage1");
            tabPage1.Name = "tabPage1";
            tabPage1.Tag = "";

            resources.ApplyResources(label20, "label20");
            label20.Name = "label20";

            resources.ApplyResources(label19, "label19");
            label19.Name = "label19";

            resources.ApplyResources(chbShowFirstPage, "chbShowFirstPage");
            chbShowFirstPage.Name = "chbShowFirstPage";
            chbShowFirstPage.UseVisualStyleBackColor = true;

            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";

            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";

            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";

            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";

            resources.ApplyResources(label11, "label11");
            label11.Name = "label11";

            resources.ApplyResources(label12, "label12");
            label12.Name = "label12";

            resources.ApplyResources(pictureBox1, "pictureBox1");
            pictureBox1.Name = "pictureBox1";
            pictureBox1.TabStop = false;

            tabPage2.BackColor = System.Drawing.SystemColors.Window;
            tabPage2.BorderStyle = BorderStyle.FixedSingle;
            tabPage2.Controls.Add(pictureBox2);
            tabPage2.Controls.Add(btnBCSearch);
            tabPage2.Controls.Add(radioButton2);
            tabPage2.Controls.Add(radioButton1);
            tabPage2.Controls.Add(lblAbroad);
            tabPage2.Controls.Add(tbBetrag);
            tabPage2.Controls.Add(mccbWaehrungen);
            tabPage2.Controls.Add(label13);
            tabPage2.Controls.Add(label14);
            tabPage2.Controls.Add(label15);
            tabPage2.Controls.Add(tbAccount);
            tabPage2.Controls.Add(label16);
            resources.ApplyResources(tabPage2, "tabPage2");
            tabPage2.Name = "tabPage2";
            tabPage2.Tag = "";

            resources.ApplyResources(pictureBox2, "pictureBox2");
            pictureBox2.Name = "pictureBox2";
            pictureBox2.TabStop = false;

            btnBCSearch.BackColor = System.Drawing.Color.Transparent;
            btnBCSearch.FlatAppearance.BorderSize = 0;
            btnBCSearch.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            btnBCSearch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(btnBCSearch, "btnBCSearch");
            btnBCSearch.Name = "btnBCSearch";
            btnBCSearch.UseVisualStyleBackColor = false;
            btnBCSearch.Click += new EventHandler(btnBCSearch_Click);

            resources.ApplyResources(radioButton2, "radioButton2");
            radioButton2.Name = "radioButton2";
            radioButton2.UseVisualStyleBackColor = true;

            resources.ApplyResources(radioButton1, "radioButton1");
            radioButton1.Checked = true;
            radioButton1.Name = "radioButton1";
            radioButton1.TabStop = true;
            radioButton1.UseVisualStyleBackColor = true;

            resources.ApplyResources(lblAbroad, "lblAbroad");
            lblAbroad.Name = "lblAbroad";

            tbBetrag.AllowNegative = false;
            tbBetrag.AnzahlNachkommaStellen = 2;
            tbBetrag.Betrag = 0D;
            tbBetrag.BetragDecimal = new decimal(new int[] { 0, 0, 0, 131072 });
            resources.ApplyResources(tbBetrag, "tbBetrag");
            tbBetrag.Name = "tbBetrag";
            tbBetrag.Tag = "0.00";
            tbBetrag.KeyDown += new KeyEventHandler(tbBetrag_KeyDown);

            resources.ApplyResources(mccbWaehrungen, "mccbWaehrungen");
            mccbWaehrungen.BackColor = System.Drawing.Color.Transparent;
            mccbWaehrungen.Name = "mccbWaehrungen";

            resources.ApplyResources(label13, "label13");
            label13.Name = "label13";

            resources.ApplyResources(label14, "label14");
            label14.Name = "label14";

            resources.ApplyResources(label15, "label15");
            label15.Name = "label15";

            tbAccount.CharacterCasing = CharacterCasing.Upper;
            resources.ApplyResources(tbAccount, "tbAccount");
            tbAccount.Name = "tbAccount";
            tbAccount.CtrlEnterPressed += new CtrlEnterPressedHandler(tbAccount_CtrlEnterPressed);
            tbAccount.TextChanged += new EventHandler(tbAccount_TextChanged);
            tbAccount.KeyDown += new KeyEventHandler(tbAccount_KeyDown);
            tbAccount.Leave += new EventHandler(tbAccount_Leave);

            resources.ApplyResources(label16, "label16");
            label16.Name = "label16";

            tabPage3.BackColor = System.Drawing.SystemColors.Window;
            tabPage3.BorderStyle = BorderStyle.FixedSingle;
            tabPage3.Controls.Add(cbNewBeneficiary);
            tabPage3.Controls.Add(lblPostBank);
            tabPage3.Controls.Add(lblPostAccount);
            tabPage3.Controls.Add(label17);
            tabPage3.Controls.Add(label18);
            tabPage3.Controls.Add(listViewBeneficiaries);
            resources.ApplyResources(tabPage3, "tabPage3");
            tabPage3.Name = "tabPage3";
            tabPage3.Tag = "";

            resources.ApplyResources(cbNewBeneficiary, "cbNewBeneficiary");
            cbNewBeneficiary.Name = "cbNewBeneficiary";
            helpProvider.SetShowHelp(cbNewBeneficiary, (bool)resources.GetObject("cbNewBeneficiary.ShowHelp"));
            cbNewBeneficiary.UseVisualStyleBackColor = true;
            cbNewBeneficiary.CheckedChanged += new EventHandler(cbNewBeneficiary_CheckedChanged);

            resources.ApplyResources(lblPostBank, "lblPostBank");
            lblPostBank.Name = "lblPostBank";

            resources.ApplyResources(lblPostAccount, "lblPostAccount");
            lblPostAccount.Name = "lblPostAccount";

            resources.ApplyResources(label17, "label17");
            label17.Name = "label17";

            resources.ApplyResources(label18, "label18");
            label18.Name = "label18";

            listViewBeneficiaries.AlternateRowBackColor = System.Drawing.Color.Empty;
            resources.ApplyResources(listViewBeneficiaries, "listViewBeneficiaries");
            listViewBeneficiaries.Columns.AddRange(new ColumnHeader[] { olvColumnZugunstenVon, olvColumnLastDate });
            listViewBeneficiaries.DataSource = null;
            listViewBeneficiaries.EmptyListMsgFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            listViewBeneficiaries.FullRowSelect = true;
            listViewBeneficiaries.HideSelection = false;
            listViewBeneficiaries.MultiSelect = false;
            listViewBeneficiaries.Name = "listViewBeneficiaries";
            listViewBeneficiaries.ShowGroups = false;
            listViewBeneficiaries.Tag = "NewPaymentBeneficiaryView";
            listViewBeneficiaries.UseCompatibleStateImageBehavior = false;
            listViewBeneficiaries.View = View.Details;
            listViewBeneficiaries.DoubleClick += new EventHandler(listViewBeneficiaries_DoubleClick);

            olvColumnZugunstenVon.AspectName = null;
            olvColumnZugunstenVon.Tag = "Beneficiary";
            resources.ApplyResources(olvColumnZugunstenVon, "olvColumnZugunstenVon");

            olvColumnLastDate.AspectName = null;
            olvColumnLastDate.Tag = "LastDate";
            resources.ApplyResources(olvColumnLastDate, "olvColumnLastDate");

            tabPage4.BackColor = System.Drawing.SystemColors.Window;
            tabPage4.BorderStyle = BorderStyle.FixedSingle;
            tabPage4.Controls.Add(lblAccountText);
            tabPage4.Controls.Add(listViewAccounts);
            tabPage4.Controls.Add(cbNewDebitAccount);
            resources.ApplyResources(tabPage4, "tabPage4");
            tabPage4.Name = "tabPage4";
            tabPage4.Tag = "";

            resources.ApplyResources(lblAccountText, "lblAccountText");
            lblAccountText.Name = "lblAccountText";

            listViewAccounts.AllowColumnReorder = true;
            listViewAccounts.AlternateRowBackColor = System.Drawing.Color.Empty;
            resources.ApplyResources(listViewAccounts, "listViewAccounts");
            listViewAccounts.Columns.AddRange(new ColumnHeader[] { olvColumnAccount, olvColumnBC, olvColumnName, olvColumnOwner, olvColumnCurrency, olvColumnSaldo, olvColumnLastUpdate });
            listViewAccounts.DataSource = null;
            listViewAccounts.EmptyListMsgFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            listViewAccounts.FullRowSelect = true;
            listViewAccounts.GridLines = true;
            listViewAccounts.HideSelection = false;
            listViewAccounts.MultiSelect = false;
            listViewAccounts.Name = "listViewAccounts";
            listViewAccounts.ShowGroups = false;
            listViewAccounts.Sorting = SortOrder.Ascending;
            listViewAccounts.Tag = "NewPaymentAccountsV iew";
            listViewAccounts.UseCompatibleStateImageBehavior = false;
            listViewAccounts.View = View.Details;
            listViewAccounts.DoubleClick += new EventHandler(listViewAccounts_DoubleClick);

            olvColumnAccount.AspectName = "Number";
            olvColumnAccount.IsEditable = false;
            olvColumnAccount.IsTileViewColumn = true;
            resources.ApplyResources(olvColumnAccount, "olvColumnAccount");

            olvColumnBC.AspectName = "Bc";
            resources.ApplyResources(olvColumnBC, "olvColumnBC");
            olvColumnBC.IsEditable = false;

            olvColumnName.AspectName = "Description";
            resources.ApplyResources(olvColumnName, "olvColumnName");
            olvColumnName.IsEditable = false;

            olvColumnOwner.AspectName = "HolderAddr1";
            resources.ApplyResources(olvColumnOwner, "olvColumnOwner");
            olvColumnOwner.IsEditable = false;
            olvColumnOwner.IsTileViewColumn = true;

            olvColumnCurrency.AspectName = "Currency";
            resources.ApplyResources(olvColumnCurrency, "olvColumnCurrency");
            olvColumnCurrency.IsEditable = false;
            olvColumnCurrency.IsTileViewColumn = true;

            olvColumnSaldo.AspectName = "Balance";
            olvColumnSaldo.AspectToStringFormat = "{0:#,##0.00}";
            resources.ApplyResources(olvColumnSaldo, "olvColumnSaldo");
            olvColumnSaldo.IsEditable = false;
            olvColumnSaldo.IsTileViewColumn = true;

            olvColumnLastUpdate.AspectName = "LastUpdate";
            olvColumnLastUpdate.AspectToStringFormat = "{0:g}";
            resources.ApplyResources(olvColumnLastUpdate, "olvColumnLastUpdate");
            olvColumnLastUpdate.IsEditable = false;

            resources.ApplyResources(cbNewDebitAccount, "cbNewDebitAccount");
            cbNewDebitAccount.Name = "cbNewDebitAccount";
            cbNewDebitAccount.UseVisualStyleBackColor = true;
            cbNewDebitAccount.CheckedChanged += new EventHandler(cbNewDebitAccount_CheckedChanged);

            resources.ApplyResources(checkBox1, "checkBox1");
            checkBox1.Name = "checkBox1";
            checkBox1.UseVisualStyleBackColor = true;

            resources.ApplyResources(label10, "label10");
            label10.Name = "label10";

            resources.ApplyResources(label9, "label9");
            label9.Name = "label9";

            resources.ApplyResources(label8, "label8");
            label8.Name = "label8";

            resources.ApplyResources(label7, "label7");
            label7.Name = "label7";

            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";

            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";

            resources.ApplyResources(lblSubTitle, "lblSubTitle");
            lblSubTitle.Name = "lblSubTitle";

            resources.ApplyResources(lblTitle, "lblTitle");
            lblTitle.Name = "lblTitle";

            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Name = "btnCancel";
            btnCancel.Click += new EventHandler(btnCancel_Click);

            resources.ApplyResources(btnNext, "btnNext");
            btnNext.Name = "btnNext";

            resources.ApplyResources(btnBack, "btnBack");
            btnBack.Name = "btnBack";

            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            Controls.Add(btnCancel);
            Controls.Add(btnNext);
            Controls.Add(btnBack);
            Controls.Add(wizardPages1);
            FormBorderStyle = FormBorderStyle.Sizable;
            HelpButton = true;
            helpProvider.SetHelpNavigator(this, (HelpNavigator)resources.GetObject("$this.HelpNavigator"));
            Name = "DlgNewPaymentWizard";
            helpProvider.SetShowHelp(this, (bool)resources.GetObject("$this.ShowHelp"));
            ShowIcon = false;
            Load += new EventHandler(DlgNewPaymentWizard_Load);
            KeyDown += new KeyEventHandler(DlgNewPaymentWizard_KeyDown);
            Controls.SetChildIndex(wizardPages1, 0);
            Controls.SetChildIndex(btnBack, 0);
            Controls.SetChildIndex(btnNext, 0);
            Controls.SetChildIndex(btnCancel, 0);
            Controls.SetChildIndex(customPanel, 0);
            customPanel.ResumeLayout(false);
            customPanel.PerformLayout();
            wizardPages1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            tabPage2.ResumeLayout(false);
            tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox2).EndInit();
            tabPage3.ResumeLayout(false);
            tabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)listViewBeneficiaries).EndInit();
            tabPage4.ResumeLayout(false);
            tabPage4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)listViewAccounts).EndInit();
            ResumeLayout(false);
        }

        #endregion Designer
    }
}
