/*
 * Handles one payment in a dialog with two address sides: the left side (plzAddress1, tbPostkonto)
 * holds the postal account holder or the bank, and the right side (plzAddress2, tbBankkonto, tbBC)
 * holds the beneficiary when paying to a bank account. The constructor sets which IDs are known,
 * and DlgES_Load uses them to pick a loader (archive, payment list item, stored payment, e-bill)
 * or to prepare a new payment from the values passed in. While the user types, the field handlers
 * look up stored beneficiaries and fill the addresses, and the search buttons open selection
 * dialogs that fill the same fields. btnOK_Click runs Validate and then decides the payment type
 * from which addresses are valid. It then saves a payment and/or payment list item, links it,
 * refreshes the beneficiary records and closes the dialog. State shared across handlers includes
 * strCurrency, currentIBANStamm, ibanModus and fixedSalary.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using SELLAZA.CoreLib;
using ZalroRix.Shared.Core.StructuredAddress;
using Sellaza.Welletro.Portable.FormatHandler;
using ZalroRix.PaymentComponents.PCPayments.Managers;
using DocHandlerInterface;
using Account = ZalroRix.Shared.DAL.DalUserData.Account;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
	public partial class DlgES : DlgZahlung
	{
		// member variables

		private Guid									beneficiaryID       = Guid.Empty;
		/// <summary>
		/// Reference passed by the prefill constructor; Load looks up the beneficiary by it only
		/// when it is exactly 27 characters long, and OK stores it with the bank-side beneficiary
		/// record.
		/// </summary>
		private string                                  comReference        = string.Empty;
		/// <summary>
		/// True while tbBankkonto holds a recognised CH/LI IBAN stem; SetIBANModus compares against
		/// it so the layout is changed only on a real switch.
		/// </summary>
		private bool                                    ibanModus           = false;
		/// <summary>
		/// Set only by the prefill constructor and shown read-only in lblCodeLine during Load.
		/// </summary>
		private string									strCodeLine         = string.Empty;
		/// <summary>
		/// Clearing number from the prefill constructor; LoadBeneficiary uses it to fill tbBC, to
		/// find the bank address and as input to the IBAN tool conversions.
		/// </summary>
		private string									bcNumber            = string.Empty;
		/// <summary>
		/// First nine characters (country, check digits, five bank digits) of the last recognised
		/// IBAN, so tbBC is derived again only when this stem changes and not on every keystroke.
		/// </summary>
		private string								    currentIBANStamm    = string.Empty;
		/// <summary>
		/// Non-empty only after the prefill constructor; tbBankkonto_TextChanged then keeps the
		/// caller's currency once instead of taking the beneficiary's, and clears this field so
		/// later lookups apply the stored currency.
		/// </summary>
		private string									strCurrency         = string.Empty;
        /// <summary>
        /// Only its ESalerPayment bit is read, in Load, for a new payment that has neither a
        /// beneficiary ID nor a 27-character reference.
        /// </summary>
        private PaymentFlag                             paymentFlag         = PaymentFlag.NoFlag;
        /// <summary>
        /// When true, Load checks and locks chbSalaer, and the loaders and fill methods leave that
        /// checkbox alone.
        /// </summary>
        private bool                                    fixedSalary         = false;
	
		#region Constructor

		/// <summary>
		/// Opens an existing payment or payment list item; whether it is read as archive, list item
		/// or plain payment is decided later in Load from the base class modes.
		/// </summary>
		public DlgES(Guid paymentId, Guid paymentListId)
		{
			// The wait cursor only covers InitializeComponent; nothing is loaded from the database
			// until Load runs.
			Cursor.Current = Cursors.WaitCursor;
			this.modifiedPaymentId = paymentId;
			this.PaymentListId = paymentListId;
			this.EbppPaymentId = Guid.Empty;
			InitializeComponent();
			Cursor.Current = Cursors.Default;
			this.strCurrency = string.Empty; // Prevent useless filling of fields lost while focus change.
		}

		/// <summary>
		/// Opens the dialog for an e-bill record; both other IDs stay empty so Load neither edits a
		/// payment nor adds a list item.
		/// </summary>
		public DlgES(Guid ebppPaymentId)
		{
			Cursor.Current = Cursors.WaitCursor;
			this.modifiedPaymentId = Guid.Empty;
			this.PaymentListId = Guid.Empty;
			this.EbppPaymentId = ebppPaymentId;
			InitializeComponent();
			Cursor.Current = Cursors.Default;
			this.strCurrency = string.Empty; // Prevent useless filling of fields lost while focus change.
		}

		/// <summary>
		/// Prepares a new payment from caller values (for example a scanned slip); these fields are
		/// consumed in Load, which runs after the constructor.
		/// </summary>
		public DlgES(string strDebitAccount, string strAccount, double dAmount, string strCurrency, PaymentFlag flag, Guid pBeneficiaryID, string strReference, string bcNumber, string strCodeLine, bool addNewDebitAccount)
		{
			this.modifiedPaymentId = Guid.Empty;
			this.PaymentListId = Guid.Empty;
			this.EbppPaymentId = Guid.Empty;
			InitializeComponent();
			// The postal account is shown in display format right away, so Load later finds text
			// in tbPostkonto and calls LoadBank for it.
			tbPostkonto.Text = ESRFunc.DisplayFormatPK(strAccount);
			tbBetrag1.Betrag = dAmount;
			// Only the exact string "CHF" selects radioButton1; any other value, e.g. "EUR" or
			// "USD", selects radioButton2, which OK saves as "EUR".
			radioButton1.Checked = strCurrency == "CHF";
			radioButton2.Checked = strCurrency != "CHF";
			this.strCurrency = strCurrency;
			this.debitAccount = strDebitAccount;
            this.paymentFlag = flag;
			this.beneficiaryID	= pBeneficiaryID;
			this.comReference = strReference;
			this.bcNumber = bcNumber;
			this.strCodeLine = strCodeLine;
			// Stored in the base class field; this file only passes it through.
			this.addNewDebitAccount = addNewDebitAccount;
		}

		#endregion

        /// <summary>
        /// Must be set before the dialog loads, because DlgES_Load reads it once to check and
        /// disable chbSalaer.
        /// </summary>
        public bool FixedSalary 
        {
            get { return fixedSalary; }
            set { fixedSalary = value; }
        }

		#region Events

		/// <summary>
		/// Load runs in this order: hook Shown, set up autocomplete and the salary checkbox, fill
		/// the fields for the chosen mode, then fit the form height and check both address formats
		/// last, once all address fields are filled.
		/// </summary>
		private void DlgES_Load(object sender, System.EventArgs e)
		{
            //Initialize button state
            this.Shown += new EventHandler(DlgES_Shown);

            // Load PostKonto autocomplete suggestions
			tbPostkonto.AutoCompleteCustomSource = Beneficiary.GetAutoCompleteAccounts(Constants.PaymentType.Credit);
            
            // New function that allows payments via E-Salary accounts
            chbSalaer.Visible = UserContext.Instance.IsEnabled(Feature.ESalaerAccounts);
            // A fixed salary payment forces the checkbox on and stops the user from clearing it.
            if (fixedSalary)
            {
                chbSalaer.Checked = true;
                chbSalaer.Enabled = false;
            }

			// CodeLine for Information
			lblCodeLine.Text = strCodeLine;

			// A non-empty payment ID means editing; archive mode is tested before payment list
			// mode, and the plain payment loader is the fallback.
			if (this.modifiedPaymentId != Guid.Empty)
			{
				// Laden der Daten für eine vorhandene Zahlung.
                if (this.ArchiveMode)
                {
                    this.LoadMaskArchiv();
                }
                else if (this.PaymentListMode)
				{
					this.LoadMaskPaymentList();
				}
				else
				{
					this.LoadMask();
				}
			}
			else if (EbppMode)
			{
				this.LoadMaskEbpp();
			}
			else
			{
				// Daten für die neue Zahlung vorbereiten.
				this.dtDueDate.Value = DefaultItemFunctions.GetDefaultDueDate();
				// The debit account string from the prefill constructor wins; without it the
				// stored default debit account is selected.
				if (this.debitAccount.Length > 0)
				{
					this.cbDebitAccounts1.SelectedAccount = IBANFunc.DisplayFormat(this.debitAccount);
				}
				else
				{
					// The second argument false is passed as-is to the account lookup for the
					// default debit account ID.
					this.cbDebitAccounts1.SelectedAccount = Account.GetAccountFromID(DefaultItemFunctions.GetDefaultDebitAccount(), false);
				}

				// Zahlung wird per Grundeinstellung an der Bilanzanteil der.
				chbUseInBalance.Checked = true;

                // A beneficiary ID takes precedence over a reference; the reference path also
                // moves focus to OK when an amount is already set, or to the amount field
                // otherwise.
                if (this.beneficiaryID != Guid.Empty)
				{
					this.LoadBeneficiary(this.beneficiaryID);
				}
				else if (this.comReference.Length == 27)
				{
					this.LoadBeneficiary(this.comReference, bcNumber);

					// Check, ob der Empfänger verwendet werden kann, ohne dass alle Felder ausgefüllt werden müssen
					if (tbBetrag1.Betrag > 0.0) 
					{
						// Betrag vorhanden: OK-Button auswählen
						btnOK.Select();
					} 
					else 
					{
						// Ohne Betrag den Eingabeort auf den Betrag setzen
						tbBetrag1.Select();
					}
				}
                else if (UserContext.Instance.IsEnabled(Feature.ESalaerAccounts) && !fixedSalary)
                {
                    // Example: a flag with the ESalerPayment bit set checks the box; NoFlag leaves
                    // it unchecked.
                    chbSalaer.Checked = (paymentFlag & PaymentFlag.ESalerPayment) == PaymentFlag.ESalerPayment;
                }

		        // Runs after the beneficiary loaders, so when a postal account is present LoadBank
		        // may replace plzAddress1 with that account's stored holder address.
		        if (this.tbPostkonto.Text.Length > 0)
		        {
		            // Bankstammdaten holen, falls das Konto bereits eingegeben wurde.
		            this.LoadBank(this.tbPostkonto.Text);
		        }
		    }

            // If valid adress, restore field size
            GuiUtilities.ValidateFormHeight(this);

            // Each address control is checked together with its own ISO button, left with btnIso1
            // and right with btnIso2.
            CheckAddressFormat(plzAddress1, btnIso1);
            CheckAddressFormat(plzAddress2, btnIso2);
		}

        /// <summary>
        /// Runs after the form is first displayed, so the button state is set once all controls are
        /// visible.
        /// </summary>
        private void DlgES_Shown(object sender, EventArgs e)
        {
            //Initialize button state
            DisablwelleTro();
        }

		/// <summary>
		/// The save path: validate, resolve the payment list, finish the open booking, choose the
		/// payment type from the addresses, save and link, then refresh beneficiaries and the debit
		/// account before closing.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Validate can also rewrite fields (an IBAN conversion, a clearing address) and then
			// return false so the user sees the change and presses OK again.
			if (!Validate())
			{
				return;
			}

			// Check for PaymentList
			Guid paymentListId = Guid.Empty;
			// May hand back a list ID to add this payment to; false aborts the whole save.
			if (!GetPaymentListIdForPayment(ref paymentListId))
			{
				return;
			}

			// Open booking from bank
			double amount = 0;
			// A failed parse leaves amount at 0 for the booking check.
			double.TryParse(tbBetrag1.Text, out amount);
			// The second argument is true for a non-CHF payment, and the currency passed is "CHF"
			// or "EUR" to match the radio buttons.
			if (!this.FibuFinishBookingOpen(amount, !radioButton1.Checked, radioButton1.Checked ? "CHF" : "EUR"))
			{
				return;
			}

			// Default type; it becomes EsrCredit only when the right side is valid but the left
			// side is not.
			Constants.PaymentType typ = Constants.PaymentType.Credit;
			string strAccount = string.Empty;
			string strBankAccount;
			string strBC = string.Empty;

			// Check if both address are valid 
			AddressBase benAddress = plzAddress2.Address;
			AddressBase bankAddress = null;
			// Right side invalid: the left address is the beneficiary and the postal account is
			// the target account, bankAddress stays null and strAccount stays empty. Right side
			// valid: the bank account is the target and the postal account goes into strAccount.
			if (!benAddress.IsValid(false))
			{
				// Only beneficiary address is valid.
				// Take local fields or the ESR - Account as beneficiary
				benAddress = plzAddress1.Address;
				strBankAccount = tbPostkonto.TransferFormat();
			}
			else
			{
				// Both addresses are valid.
				// Take the left side as bank data
				// and the right side as beneficiary data
				bankAddress = plzAddress1.Address;
				strBankAccount = tbBankkonto.Text;
				strBC = tbBC.Text;
				strAccount = tbPostkonto.TransferFormat();
				if (!bankAddress.IsValid(false))
				{
					// Normal ESR payment, even that both address ars valid
					typ = Constants.PaymentType.EsrCredit;
				}
			}

            /*
                   * Build payment flag
                   */
            PaymentFlag flags = chbSalaer.Checked ? PaymentFlag.ESalerPayment : PaymentFlag.NoFlag;
            // Example: both checkboxes ticked gives ESalerPayment | UseInBalance; neither gives
            // NoFlag.
            flags |= chbUseInBalance.Checked ? PaymentFlag.UseInBalance : PaymentFlag.NoFlag;

            // Debit account
            Guid debitAccountID = cbDebitAccounts1.SelectedAccountId;
			string strDebitDIName = string.Empty;
			int iDebitPeriodeId = 0;
			int iDebitBookingId = 0;
			// In payment list mode no payment record is written here; affectedDSN is then taken
			// from the list item further down.
			if (PaymentListId == Guid.Empty)
			{
				// The booking identifiers returned here are stored with the payment so the booking
				// can be read back in LoadMask.
				this.FibuWriteBooking(out strDebitDIName, out iDebitPeriodeId, out iDebitBookingId);

				// Save data
				this.affectedDSN = Payment.UpdatwelleTro(
					this.modifiedPaymentId, typ,
					debitAccountID,
					null,
					this.dtDueDate.Value.Date,
					null,
					this.cbBookingtexts1.Text,
					this.tbBetrag1.Text, // Must go directly because of the format in net
					benAddress,
					IBANFunc.TransferFormat(strBankAccount), // Remove Spaces
					strBC,
					this.tbMessage.Text,
					radioButton1.Checked ? "CHF" : "EUR",
					bankAddress,
					string.Empty,
					strAccount,
					flags,
					string.Empty,
					string.Empty,
					false,
					String.Empty,
					strDebitDIName,
					iDebitPeriodeId, 
					iDebitBookingId,
					"",
					0
				);
			}

			// Link to e-bill or payment list
			if (this.EbppMode)
			{
				// Ties the e-bill record to the payment just saved.
				EbppPayment.LinkToPayment(this.EbppPaymentId, this.affectedDSN);
			}
			else if (this.PaymentListMode || paymentListId != Guid.Empty)
			{
				// When GetPaymentListIdForPayment returned a list, the payment saved above is
				// moved into that list and a new list item is created for it, because
				// editPaymentId is cleared.
				if (this.PaymentListMode || paymentListId != Guid.Empty)
				{
					Guid editPaymentId = this.modifiedPaymentId;
					Guid paymentListIdting = this.PaymentListId;
					// Example: a standalone payment assigned to list L keeps its own ID in
					// affectedDSN, gets L as its list ID, and L is announced as changed below.
					if (paymentListId != Guid.Empty)
					{
						editPaymentId = Guid.Empty;
						paymentListIdting = paymentListId;
						// Records the target list ID on the payment saved just above.
						Payment.UpdatwelleTroListId(affectedDSN, paymentListIdting);
					}
					Guid paymentListItemId = PaymentListItem.UpdatwelleTro(
						editPaymentId,
						paymentListIdting,
						typ,
						debitAccountID,
						null, //valueDate
						this.cbBookingtexts1.Text,
						bankAddress,
						benAddress,
						IBANFunc.TransferFormat(strBankAccount), // Remove Spaces
						strBC,
						strAccount,
						string.Empty,
						radioButton1.Checked ? "CHF" : "EUR", 
						tbBetrag1.Text,
						string.Empty,
						this.tbMessage.Text,
						flags,
						false,
						String.Empty,
						String.Empty,
						chbFibu.Checked ? this.fibudata.lGegenkonto.ToString() : string.Empty,
						chbFibu.Checked ? this.fibudata.lSplitkonto[0].ToString() : string.Empty,
						null,
						0
						);
					// In list mode the list item ID becomes affectedDSN, so the empty-ID check
					// below also covers a failed list save.
					if (this.PaymentListMode)
					{
						this.affectedDSN = paymentListItemId;
					}
					else
					{
						// The order page does not react to changes in the payment lust
						EventCenter.FirwelleTroListChanged(paymentListIdting);
					}
				}
			}

			// An empty ID means the save failed; the warning adds the last error message kept by
			// the user context.
			if (this.affectedDSN == Guid.Empty)
			{
				// Ungültige Angaben
                MessageBox.Show(string.Format("{0}\n{1}", Strings.String5, UserContext.Instance.LastErrorMessage), null,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			else
			{
				// Only new payments remember the debit account and due date as defaults for the
				// next one; edits leave those defaults untouched.
				if (this.modifiedPaymentId == Guid.Empty)
				{
					// Konto und Termin speichern
					Settings.WriteProfileString("IxsaTro", "LastAccountUsed", debitAccountID.ToString());
					// The full date-time value is written as text.
					Settings.WriteProfileString("IxsaTro", "LastDueDateUsed", this.dtDueDate.Value.ToString());
				}
			}

			// Beneficiary Data
			if (bankAddress != null && bankAddress.IsValid(false))
			{
				// With a valid bank address and a postal account, two beneficiary records are
				// refreshed: a Credit record for the postal account with the bank address, and an
				// EsrCredit record for the bank account with the beneficiary.
				if (!string.IsNullOrEmpty(strAccount))
				{
					// Create multiple records if bank and post account
					Beneficiary.FreshUpAccount(new BeneficiaryCreateOrUpdateParam { PaymentType = Constants.PaymentType.Credit, BenAccount = strAccount, Currency = radioButton1.Checked ? "CHF" : "EUR", 
						Date = dtDueDate.Value.Date, Bookingtext = this.cbBookingtexts1.Text, BeneficiaryAddress = bankAddress, FibuAccount = this.FibuBeneficiary() });
				}
				// The bank-side record also stores the clearing (0 when tbBC is not a number), the
				// postal account and the reference.
				Beneficiary.FreshUpAccount(new BeneficiaryCreateOrUpdateParam { PaymentType = Constants.PaymentType.EsrCredit, 
					BenAccount = strBankAccount, BankBC = StringEx.ToInteger(strBC, 0), BankAccount = strAccount, Currency = radioButton1.Checked ? "CHF" : "EUR", 
					Date = dtDueDate.Value.Date, Bookingtext = this.cbBookingtexts1.Text, ComReference = this.comReference, 
                    BeneficiaryAddress = benAddress, Flags = chbSalaer.Checked ? PaymentFlag.ESalerPayment : PaymentFlag.NoFlag, 
                    FibuAccount = this.FibuBeneficiary() });
			}
			else
			{
				// Bei postalischen Zahlungen wird die Bankadresse nicht mit abgespeichert
				Beneficiary.FreshUpAccount(new BeneficiaryCreateOrUpdateParam { PaymentType = typ, BenAccount = strBankAccount, BankBC = StringEx.ToInteger(strBC, 0), Currency = radioButton1.Checked ? "CHF" : "EUR", 
					Date = dtDueDate.Value.Date, Bookingtext = this.cbBookingtexts1.Text, BeneficiaryAddress = benAddress, Flags = chbSalaer.Checked ? PaymentFlag.ESalerPayment : PaymentFlag.NoFlag, 
                    FibuAccount = this.FibuBeneficiary() });
			}

			// Update Debitor
			Account.UpdateAccount(KindOfDB.DBUserData, debitAccountID, this.FibuDebitor());

			// Closes the dialog with OK and hands back the booking text.
			this.FinalizeDialog(DialogResult.OK, this.cbBookingtexts1.Text);
		}

		/// <summary>
		/// Recognises a CH or LI IBAN while the user types and derives the clearing from it.
		/// Example: "CH12 0483 5012 ..." loses its spaces, characters 2–8 "1204835" parse as a
		/// number and have no leading zeros lost, so the stem "CH1204835" is stored. Characters 4–8
		/// "04835" become tbBC "4835". Any text that does not match restores the normal layout.
		/// </summary>
		private void tbBankkonto_TextChanged(object sender, System.EventArgs e)
		{
            string strKontonummer, strIBAN, strBearbeitung;
            long lPostkonto = 0;
            bool changed = true;

            // Check IBAN Eingabe
            strBearbeitung = this.tbBankkonto.Text;
            // Spaces are removed first so display-formatted input is read the same as typed input.
            if (strBearbeitung.IndexOf(' ') > -1) strBearbeitung = strBearbeitung.Replace(" ", "");
            // Nine characters are the minimum for a country code, check digits and five bank
            // digits.
            if (strBearbeitung.Length >= 9)
            {
                strIBAN = strBearbeitung.Substring(2, 7);
                if (long.TryParse(strIBAN, out lPostkonto))
                {
                    strKontonummer = lPostkonto.ToString();
                    if (strBearbeitung.Substring(0, 2) == "CH" || strBearbeitung.Substring(0, 2) == "LI")
                    {
                        if (strIBAN.TrimStart('0') == strKontonummer)
                        {
                            changed = false;
                            // Only a new stem rewrites tbBC and switches layout; further digits
                            // with the same stem leave both alone.
                            if (this.currentIBANStamm != strBearbeitung.Substring(0, 9))
                            {
                                // Erweitertes Format
                                this.currentIBANStamm = strBearbeitung.Substring(0, 9);

                                // Clearing aus BLZ ermitteln
                                strBearbeitung = strBearbeitung.Substring(4, 5);
                                strBearbeitung = strBearbeitung.TrimStart('0');
                                this.tbBC.Text = strBearbeitung;

                                this.tbBC.ReadOnly = true;
                                // Focus is put back on tbBankkonto because switching to IBAN mode
                                // hides tbBC.
                                this.tbBankkonto.Focus();
                                this.SetIBANModus(true);
                            }
                        }
                    }
                }
            }

            // Any text that was not recognised, including text shorter than nine characters, makes
            // tbBC editable again and clears the stored stem.
            if (changed)
            {
                this.tbBC.ReadOnly = false;
                this.currentIBANStamm = string.Empty;
                this.SetIBANModus(false);
            }

			// Runs on every text change, and also when code sets the text, looking up a stored
			// EsrCredit beneficiary for the typed account and filling the right address from it.
			if (this.tbBankkonto.Text.Length > 0)
			{
				// Check, ob die Kontonummer bereits in einer Adresse hinterlegt ist.
				Beneficiary beneficiary = Beneficiary.GetBeneficiaryFromAccount(this.tbBankkonto.Text, DebitAccountType.Na, Constants.PaymentType.EsrCredit);
				if (beneficiary != null)
				{
					// Load address in the new tables
					if (BeneficiaryAddressConversionManager.Convert(beneficiary.BeneficiaryID.Value, ref beneficiary)) 
					{
						this.plzAddress2.Address = beneficiary.GetBeneficiaryAddress();
						// Only the first lookup after the prefill constructor keeps the caller's
						// currency; from then on the beneficiary's currency is applied.
						if (string.IsNullOrEmpty(strCurrency))
						{
							radioButton1.Checked = beneficiary.Currency == "CHF";
							radioButton2.Checked = beneficiary.Currency != "CHF";
						}
						else{
							strCurrency = string.Empty;	// Set via import file
						}
					}
				}
			}
		}

		/// <summary>
		/// Also called directly from FillBankBeneficiary; non-IBAN text is left as typed.
		/// </summary>
		private void tbBankkonto_Leave(object sender, System.EventArgs e)
		{
			// Insert spaces while leaving field
			if (IBANFunc.IsIBAN(this.tbBankkonto.Text, true) == IBANType.Iban)
			{
				this.tbBankkonto.Text = IBANFunc.DisplayFormat(this.tbBankkonto.Text);
			}
		}

		/// <summary>
		/// Searches Credit beneficiaries sorted by account, starting from the current postal
		/// account text.
		/// </summary>
		private void btnPostkontoSearch_Click(object sender, System.EventArgs e)
		{
            DlgSelectHolder dialog = new DlgSelectHolder(Constants.PaymentType.Credit, this.tbPostkonto.Text, DlgSelectHolder.SortType.Account);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.FillPostBeneficiary(dialog.Holder);

                // The accounting account of the postal holder is taken only when no bank account
                // is entered, since otherwise the bank-side beneficiary's account applies.
                if (this.tbBankkonto.Text.Length == 0)
                {
                    this.FibuInitBeneficiary(dialog.Holder.FibuAccountNo);                 
                }
            
                // Selektieren
                this.tbBetrag1.Select();
            }
		}

		/// <summary>
		/// Same as the postal account search, but sorted by name and starting from the left
		/// address's name or first line.
		/// </summary>
		private void btnPostAddrSearch_Click(object sender, System.EventArgs e)
		{
			DlgSelectHolder dialog = new DlgSelectHolder(Constants.PaymentType.Credit, plzAddress1.Address.GetNameOrAddressLine1(), DlgSelectHolder.SortType.Name);
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				this.FillPostBeneficiary(dialog.Holder);

                if (this.tbBankkonto.Text.Length == 0)
                {
                    this.FibuInitBeneficiary(dialog.Holder.FibuAccountNo);                 
                }
            
                // Selektieren
                this.tbBetrag1.Select();
			}
			else
			{
				// On cancel, focus returns to the address that was searched.
				plzAddress1.Focus();
			}
		}

		/// <summary>
		/// Shared by all five search buttons to show a hand cursor while the mouse is over one of
		/// them.
		/// </summary>
		private void OnMouseEnterSearch(object sender, System.EventArgs e)
		{
			this.Cursor = System.Windows.Forms.Cursors.Hand;
		}

		private void OnMouseLeaveSearch(object sender, System.EventArgs e)
		{
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}

		/// <summary>
		/// Searches EsrCredit beneficiaries by name and fills the right side; the accounting
		/// account is always taken from the selection.
		/// </summary>
		private void btnBankAddrSearch_Click(object sender, System.EventArgs e)
		{
			DlgSelectHolder dialog = new DlgSelectHolder(Constants.PaymentType.EsrCredit, plzAddress2.Address.GetNameOrAddressLine1(), DlgSelectHolder.SortType.Name);
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				this.FillBankBeneficiary(dialog.Holder);
                this.FibuInitBeneficiary(dialog.Holder.FibuAccountNo);
                // Selektieren
                this.tbBetrag1.Select();
			}
			else
			{
				plzAddress2.Focus();
			}
		}

		/// <summary>
		/// Same as the bank address search, but keyed and sorted by the bank account text.
		/// </summary>
		private void btnBankAccountSearch_Click(object sender, System.EventArgs e)
		{
			// Call Search for value in Kontonummer field
			DlgSelectHolder dialog = new DlgSelectHolder(Constants.PaymentType.EsrCredit, this.tbBankkonto.Text, DlgSelectHolder.SortType.Account);
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				this.FillBankBeneficiary(dialog.Holder);
                this.FibuInitBeneficiary(dialog.Holder.FibuAccountNo);
                // Selektieren
                this.tbBetrag1.Focus();
			}
			else
			{
				tbBankkonto.Focus();
			}
		}

		/// <summary>
		/// The selected clearing also puts the bank's address into the left side; focus then goes
		/// to the beneficiary address if it is not valid yet, else to the amount.
		/// </summary>
		private void btnBCSearch_Click(object sender, System.EventArgs e)
		{
			DlgSelectBC dialog = new DlgSelectBC(this.tbBC.Text);
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				this.tbBC.Text = dialog.EntryBC;
				this.plzAddress1.Address = dialog.BankAddress;

				if (!this.plzAddress2.Address.IsValid(false))
				{
					this.plzAddress2.Focus();
				}
				else
				{
					this.tbBetrag1.Focus();
				}
			}
			else
			{
				this.tbBC.Focus();
			}
		}

        /// <summary>
        /// Fills the left side only while it is not valid yet, so an address the user already
        /// entered is never overwritten; the currency is then always taken from the stored
        /// beneficiary.
        /// </summary>
        private void tbPostkonto_Leave(object sender, EventArgs e)
        {
            // Check if beneficiary is already in database
            if (tbPostkonto.Text.Length > 0 && !plzAddress1.Address.IsValid(false))
            {
                Beneficiary beneficiary = Beneficiary.GetBeneficiaryFromAccount(tbPostkonto.Text, DebitAccountType.Na, Constants.PaymentType.Credit);
                if (beneficiary != null)
                {                    
                    // Load address in the new tables
                    if (BeneficiaryAddressConversionManager.Convert(beneficiary.BeneficiaryID.Value, ref beneficiary))
                    {
                        plzAddress1.Address = beneficiary.GetBeneficiaryAddress();
                        radioButton1.Checked = beneficiary.Currency == "CHF";
                        radioButton2.Checked = beneficiary.Currency != "CHF";
                    }
                }
            }
        }

        private void plzAddress1_CtrlEnterPressed()
        {
			btnPostAddrSearch.PerformClick();
		}

		private void plzAddress2_CtrlEnterPressed()
		{
			btnBankAddrSearch.PerformClick();
		}

        /// <summary>
        /// Each Ctrl+Enter handler triggers the matching search button through PerformClick, so the
        /// keyboard shortcut and the mouse run the same code.
        /// </summary>
        private void tbPostkonto_CtrlEnterPressed()
        {
			btnPostkontoSearch.PerformClick();
		}

		private void tbBankkonto_CtrlEnterPressed()
		{
			btnBankAccountSearch.PerformClick();
		}

		private void tbBC_CtrlEnterPressed()
		{
			btnBCSearch.PerformClick();
		}


        #endregion

		#region Own Methods

		/// <summary>
		/// A beneficiary ID that is not found leaves all fields unchanged.
		/// </summary>
		private void LoadBeneficiary(Guid beneficiaryID)
		{
			Beneficiary beneficiary = new Beneficiary(KindOfDB.DBUserData);
			if (beneficiary.LoadByPrimaryKey(beneficiaryID))
			{
				this.LoadBeneficiaryData(beneficiary);
			}
		}

		/// <summary>
		/// Fills the bank side from the clearing number, then looks up the beneficiary by
		/// reference; if none is found it tries the account produced by converting the reference,
		/// then a second conversion of that account.
		/// </summary>
		private void LoadBeneficiary(string comReference, string bcNumber)
		{
			// Ausgewählte BC-Nummer im Empfängerfeld übernehmen
			if (!string.IsNullOrEmpty(bcNumber))
			{
				// The bank address built from the clearing entry has only name, postcode and town;
				// the other address fields keep their defaults.
				this.tbBC.Text = bcNumber;

				// Bank Address
				BankClearingEntry bank = BankClearing.Instance.GetBankFromBC(bcNumber);
				if (bank != null)
				{
					ZalroRix.Shared.Core.StructuredAddress.StructuredAddress strctAddress = new ZalroRix.Shared.Core.StructuredAddress.StructuredAddress
					{ 
						Name = bank.Bankinstitut,
						PostCode = bank.Plz,
						TownName = bank.Ort,
					};
					this.plzAddress1.Address = strctAddress;
				}
			}

			// Empfänger anhand der ISR-Teilnehmernummer suchen.
			Beneficiary beneficiary = Beneficiary.GetBeneficiaryFromComReferenceES(comReference);
			// No beneficiary for this reference: the IBAN tool tries to turn the reference into an
			// account, and on Converted its out string holds that account.
			if (beneficiary == null)
			{
				string errorMessage = "";

				// E-Facture möglich
				if (IBANToolInterface.TransformToAccount(comReference, this.bcNumber, out errorMessage) == IBANToolInterface.IBANToolResponse.IbanConv_Converted)
				{
					// Test first in orginal n field
					beneficiary = Beneficiary.GetBeneficiaryFromAccount(errorMessage, DebitAccountType.None, ZalroRix.Shared.Core.Constants.PaymentType.All);
					// The account is first looked up as converted, across all payment types,
					// before a second conversion is tried.
					if (beneficiary == null)
					{
						// Beneficiary did not exist so we search by account conversation
						string account = errorMessage;
						if (IBANToolInterface.ConvertAccount(ref account, this.bcNumber) == IBANToolInterface.IBANToolResponse.IbanConv_Converted)
						{
							beneficiary = Beneficiary.GetBeneficiaryFromAccount(account, DebitAccountType.None, ZalroRix.Shared.Core.Constants.PaymentType.All);
							// With no match after both conversions, the first converted account is
							// put into tbBankkonto, which also runs tbBankkonto_TextChanged and
							// its lookup.
							if (beneficiary == null)
							{
								// Still no beneficiary found set Bankaccount
								this.tbBankkonto.Text = errorMessage;
							} 
						}
					}
				}
			}

			if (beneficiary != null)
			{
				this.LoadBeneficiaryData(beneficiary);
			}
		}

		/// <summary>
		/// Fills the bank side (right address, clearing, bank account, booking text) and the postal
		/// account from a stored beneficiary; a null beneficiary or a failed address conversion
		/// leaves all fields unchanged.
		/// </summary>
		private void LoadBeneficiaryData(Beneficiary ben)
		{
			if (ben != null)
			{
				// Convert must succeed before the beneficiary's address is read; on false nothing
				// is loaded.
				if (BeneficiaryAddressConversionManager.Convert((Guid)ben.BeneficiaryID, ref ben)) 
				{
					// Postadresse
					this.plzAddress2.Address = ben.GetBeneficiaryAddress();
					this.tbBC.Text = Payment.ClearingFromAccountOrDatabase(ben.BenAccount, ben.BankBC);
					this.tbBankkonto.Text = IBANFunc.DisplayFormat(ben.BenAccount);
					this.cbBookingtexts1.Text = ben.Bookingtext;

					// ESR-Konto
					if (ben.BankAccount.Length == 9)
					{
						// Only a nine-character postal account is shown; if formatting fails,
						// tbPostkonto keeps its text.
						string displayPostkonto = ben.BankAccount;
						if (ESRFunc.DisplayFormatPK(ref displayPostkonto))
						{
							this.tbPostkonto.Text = displayPostkonto;
						}
					}

                    // E-Saleraccount
                    if (UserContext.Instance.IsEnabled(Feature.ESalaerAccounts) && !fixedSalary && ((Utilities.GetSafeInt(ben.Flag) & (int)PaymentFlag.ESalerPayment) == (int)PaymentFlag.ESalerPayment))
                    {
                        // This only sets the checkbox; a beneficiary without the flag does not
                        // clear it.
                        this.chbSalaer.Checked = true;
                    }

                    // Sets the accounting account from the beneficiary last, after the form
                    // fields.
                    FibuInitBeneficiary(ben.FibuAccountNo);
                }
			}
		}

		/// <summary>
		/// Looks up the holder of a postal account as a Credit beneficiary, puts its address on the
		/// left side and sets its booking text only if none is entered yet.
		/// </summary>
		private void LoadBank(string strKonto)
		{
			// Standardtext mit dem Bezeichnung der Bank einladen
			Beneficiary beneficiary = Beneficiary.GetBeneficiaryFromAccount(strKonto, DebitAccountType.Na, Constants.PaymentType.Credit);
			if (beneficiary != null)
			{
				// Load address in the new tables
				if (BeneficiaryAddressConversionManager.Convert((Guid)beneficiary.BeneficiaryID, ref beneficiary)) 
				{
					this.plzAddress1.Address = beneficiary.GetBeneficiaryAddress();
					if (this.cbBookingtexts1.Text.Length == 0)
					{
						this.cbBookingtexts1.Text = beneficiary.Bookingtext;
					}
				}
			}
		}

		/// <summary>
		/// Loads a stored payment. With no valid bank address it is a plain ESR payment: the
		/// beneficiary goes left and BenAccount is the postal account. With a valid bank address,
		/// BankAccount is the postal account, BenAccount the bank account, and the bank and
		/// beneficiary go left and right.
		/// </summary>
		private void LoadMask()
		{
			VWPayment payment = VWPayment.LoadByPrimaryKey(this.modifiedPaymentId);
			if (payment != null)
			{
				// A payment without due date is shown with today's date.
				this.dtDueDate.Value = payment.DueDate ?? DateTime.Today;
				this.cbDebitAccounts1.SelectedAccount = payment.Number;

				this.cbBookingtexts1.Text = payment.Bookingtext;
				// A null flag counts as no bits set, which leaves the checkbox unchecked.
				this.chbUseInBalance.Checked = (Utilities.GetSafeInt(payment.Flag) & (int)PaymentFlag.UseInBalance) == (int)PaymentFlag.UseInBalance;
                if (UserContext.Instance.IsEnabled(Feature.ESalaerAccounts) && !fixedSalary)
                {
                    this.chbSalaer.Checked = (payment.Flag != null) && ((payment.Flag.Value & (int)PaymentFlag.ESalerPayment) == (int)PaymentFlag.ESalerPayment);
                }

				// Here the stored bank address decides the layout, the same test OK uses when it
				// sets bankAddress.
				if (!payment.GetBankAddress().IsValid(false))
				{
					// Normal ESR payment
					this.plzAddress1.Address = payment.GetBeneficiaryAddress();
					string displayPostkonto = payment.BenAccount;
					if (ESRFunc.DisplayFormatPK(ref displayPostkonto))
					{
						this.tbPostkonto.Text = displayPostkonto;
					}
				}
				else
				{
					// Payment via bank
					string displayPostkonto = payment.BankAccount;
					if (ESRFunc.DisplayFormatPK(ref displayPostkonto))
					{
						this.tbPostkonto.Text = displayPostkonto;
					}
					this.tbBankkonto.Text = IBANFunc.DisplayFormat(payment.BenAccount);
					this.tbBC.Text = Payment.ClearingFromAccountOrDatabase(payment.BenAccount, payment.BankBC);
					this.plzAddress1.Address = payment.GetBankAddress();
					this.plzAddress2.Address = payment.GetBeneficiaryAddress();
				}

				this.radioButton1.Checked = payment.Currency == "CHF";
				this.radioButton2.Checked = payment.Currency != "CHF";

				// The stored amount is converted to double for the amount control.
				this.tbBetrag1.Betrag = Convert.ToDouble(payment.Amount);

				this.tbMessage.Text = payment.Message;

				// Reads back the booking that OK wrote with FibuWriteBooking.
				this.FibuReadBooking(payment.CMFibuName, Utilities.GetSafeInt(payment.CMPeriodeId), Utilities.GetSafeInt(payment.CMBookingId));
    
				// Passes the linked e-bill details, with null values replaced by safe defaults.
				this.ReadEbppInfo(payment.EbppPaymentId, 
				                  Utilities.GetSafeInt(payment.DocType), 
				                  Utilities.GetSafeDateTime(payment.InDate), 
				                  payment.DetailLink1, 
				                  Utilities.GetSafeBool(payment.XmlAvailable),
				                  Utilities.GetSafeBool(payment.PdfAvailable));
			}
		}

		/// <summary>
		/// Same split as LoadMask for a payment list item, but it sets no due date and reads no
		/// booking or e-bill details.
		/// </summary>
		private void LoadMaskPaymentList()
		{
			VWPaymentListItem paymentListItem = new VWPaymentListItem(KindOfDB.DBUserData);
			paymentListItem.Query.Where(
				paymentListItem.Query.PaymentListItemId.Equal(modifiedPaymentId));
			// No matching item leaves all fields at their designer defaults.
			if (paymentListItem.Query.Load())
			{
				this.cbDebitAccounts1.SelectedAccount = paymentListItem.Number;
				this.cbBookingtexts1.Text = paymentListItem.Bookingtext;
				this.chbUseInBalance.Checked = (Utilities.GetSafeInt(paymentListItem.Flag) & (int)PaymentFlag.UseInBalance) == (int)PaymentFlag.UseInBalance;
                if (UserContext.Instance.IsEnabled(Feature.ESalaerAccounts) && !fixedSalary)
                {
                    this.chbSalaer.Checked = (paymentListItem.Flag != null) && ((paymentListItem.Flag.Value & (int)PaymentFlag.ESalerPayment) == (int)PaymentFlag.ESalerPayment);
                }

				if (!paymentListItem.GetBankAddress().IsValid(false))
				{
					// Normal ESR payment
					this.plzAddress1.Address = paymentListItem.GetBeneficiaryAddress();
					string displayPostkonto = paymentListItem.BenAccount;
					if (ESRFunc.DisplayFormatPK(ref displayPostkonto))
					{
						this.tbPostkonto.Text = displayPostkonto;
					}
				}
				else
				{
					// Payment via bank
					this.plzAddress1.Address = paymentListItem.GetBankAddress();
					this.plzAddress2.Address = paymentListItem.GetBeneficiaryAddress();
					string displayPostkonto = paymentListItem.BankAccount;
					if (ESRFunc.DisplayFormatPK(ref displayPostkonto))
					{
						this.tbPostkonto.Text = displayPostkonto;
					}
					this.tbBankkonto.Text = IBANFunc.DisplayFormat(paymentListItem.BenAccount);
					this.tbBC.Text = Payment.ClearingFromAccountOrDatabase(paymentListItem.BenAccount, paymentListItem.BankBC);
				}

				this.radioButton1.Checked = paymentListItem.Currency == "CHF";
				this.radioButton2.Checked = paymentListItem.Currency != "CHF";

				this.tbBetrag1.Betrag = Convert.ToDouble(paymentListItem.Amount);

				this.tbMessage.Text = paymentListItem.Message;
			}
        }

        /// <summary>
        /// Same as LoadMask for an archived payment, except that no booking is read back.
        /// </summary>
        private void LoadMaskArchiv()
        {
            VWArchiv arcive = VWArchiv.LoadByPrimaryKey(this.modifiedPaymentId);
            if (arcive != null)
            {
                this.dtDueDate.Value = arcive.DueDate ?? DateTime.Today;
                this.cbDebitAccounts1.SelectedAccount = arcive.Number;

                this.cbBookingtexts1.Text = arcive.Bookingtext;
                this.chbUseInBalance.Checked = (Utilities.GetSafeInt(arcive.Flag) & (int)PaymentFlag.UseInBalance) == (int)PaymentFlag.UseInBalance;
                if (UserContext.Instance.IsEnabled(Feature.ESalaerAccounts) && !fixedSalary)
                {
                    this.chbSalaer.Checked = (arcive.Flag != null) && ((arcive.Flag.Value & (int)PaymentFlag.ESalerPayment) == (int)PaymentFlag.ESalerPayment);
                }

                if (!arcive.GetBankAddress().IsValid(false))
                {
                    // Normal ESR payment
                    this.plzAddress1.Address = arcive.GetBeneficiaryAddress();
                    string displayPostkonto = arcive.BenAccount;
                    if (ESRFunc.DisplayFormatPK(ref displayPostkonto))
                    {
                        this.tbPostkonto.Text = displayPostkonto;
                    }
                }
                else
                {
                    // Payment via bank
                    this.plzAddress1.Address = arcive.GetBankAddress();
                    this.plzAddress2.Address = arcive.GetBeneficiaryAddress();
                    string displayPostkonto = arcive.BankAccount;
                    if (ESRFunc.DisplayFormatPK(ref displayPostkonto))
                    {
                        this.tbPostkonto.Text = displayPostkonto;
                    }
                    this.tbBankkonto.Text = IBANFunc.DisplayFormat(arcive.BenAccount);
                    this.tbBC.Text = Payment.ClearingFromAccountOrDatabase(arcive.BenAccount, arcive.BankBC);
                }

                this.radioButton1.Checked = arcive.Currency == "CHF";
                this.radioButton2.Checked = arcive.Currency != "CHF";

                this.tbBetrag1.Betrag = Convert.ToDouble(arcive.Amount);

                this.tbMessage.Text = arcive.Message;

                this.ReadEbppInfo(arcive.EbppPaymentId,
                                  Utilities.GetSafeInt(arcive.DocType),
                                  Utilities.GetSafeDateTime(arcive.InDate),
                                  arcive.DetailLink1,
                                  Utilities.GetSafeBool(arcive.XmlAvailable),
                                  Utilities.GetSafeBool(arcive.PdfAvailable));
            }
        }

		/// <summary>
		/// Prepares a new payment from an e-bill. LoadBank runs first, but its left address is then
		/// replaced by the e-bill's address, so in effect it only adds the holder's booking text
		/// when the field is empty.
		/// </summary>
		private void LoadMaskEbpp()
		{
			EbppPayment payment = new EbppPayment(KindOfDB.DBUserData);
			if (payment.LoadByPrimaryKey(this.EbppPaymentId))
			{
				// XML and PDF count as available only when the flag is set and the stored data is
				// non-empty.
				this.PrepareEbppControls(	Utilities.GetSafeInt(payment.DocType),
					Utilities.GetSafeDateTime(payment.InDate),
					payment.DetailLink1,
					Utilities.GetSafeBool(payment.XmlAvailable) && payment.XmlData != null && payment.XmlData.Length > 0,
					Utilities.GetSafeBool(payment.PdfAvailable) && payment.PdfData != null && payment.PdfData.Length > 0);

				this.cbDebitAccounts1.SelectedAccount = Account.GetAccountFromID(DefaultItemFunctions.GetDefaultDebitAccount(), false);
				// The due date comes from the e-bill, through a safe conversion for null values.
				this.dtDueDate.Value = Utilities.GetSafeDateTime(payment.DueDate);
			
				this.chbUseInBalance.Checked = true;

				this.LoadBank(payment.BenAccount);

                this.plzAddress1.Address = payment.GetBeneficiaryAddress();
                this.tbPostkonto.Text = ESRFunc.DisplayFormatPK(payment.BenAccount);
				this.radioButton1.Checked = payment.Currency == "CHF";
				this.radioButton2.Checked = payment.Currency != "CHF";
				this.tbBetrag1.Betrag = Convert.ToDouble(payment.Amount);
			}
		}

		/// <summary>
		/// Checks run in a fixed order; the first failure shows a balloon on the offending control
		/// and returns false. Some checks also rewrite fields (clearing address, IBAN conversion or
		/// format).
		/// </summary>
		private bool Validate()
		{
			bool bPLZ = false;

			// Validate common data	
			if (!this.ValidateCommonData())
			{
				return false;
			}

            // A Swiss QR-IBAN in the bank account field is refused before any other account check.
            if(!string.IsNullOrEmpty(this.tbBankkonto.Text) && IBANFunc.IsSwissQRIBAN(this.tbBankkonto.Text))
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.ErrorQRIbanNotAllowed, this.tbBankkonto, true);
                return false;
            }

            // Fill address automatically if necessary
            string strPKError;
			// A postal account that does not pass its control's check stops validation here.
			if (!this.tbPostkonto.Validate(out strPKError))
			{
				Balloon.Instance.ShowBalloonMessage(this, strPKError, this.tbPostkonto, true);
				return false;
			}
			// When the postal account is in the bank clearing table, the left address is always
			// rebuilt from that row and locked; otherwise the left side is enabled for editing.
			if (this.tbPostkonto.Validate(out strPKError))
			{
				DataRow drClearing = DataTables.Find(new BankClearing().GetDataTableBankClearing(), "Postkonto", this.tbPostkonto.Text);
				if (drClearing != null)
				{
					// Immer aus der BankClearing Tabelle holen.
					bPLZ = true;
					string strBezeichnung = drClearing["Bankinstitut"] as string;
					string strPlz = drClearing["Plz"] as string;
					string strOrt = drClearing["Ort"] as string;
					string strLandCode = drClearing["Landcode"] as string;

					// Missing fields become empty, and a missing country code defaults to "CH".
					ZalroRix.Shared.Core.StructuredAddress.StructuredAddress benAddress = new ZalroRix.Shared.Core.StructuredAddress.StructuredAddress { 
						Name = !string.IsNullOrWhiteSpace(strBezeichnung) ? strBezeichnung : string.Empty,
						PostCode = !string.IsNullOrWhiteSpace(strPlz) ? strPlz : string.Empty,
						TownName = !string.IsNullOrWhiteSpace(strOrt) ? strOrt : string.Empty,
						CountryCode = !string.IsNullOrWhiteSpace(strLandCode) ? strLandCode : "CH"
					};
					// Street name and building number are split from the row's postal address
					// line.
					ZalroRix.Shared.Core.StructuredAddress.StructuredAddressParser.SetStreetNameAndBuildingNumber(drClearing["Postadresse"] as string, benAddress);
					this.plzAddress1.Address = benAddress;
				}

				if (bPLZ)
				{
					// Eingangsadresse mit Daten aus Datenbank vorbelegen
					this.plzAddress1.Enabled = false;
				}
				else
				{
					this.plzAddress1.Enabled = true;
				}
			}

			string strPLZError;
			// Without a bank account the left address needs at least two lines and a valid postal
			// account.
			if (this.tbBankkonto.Text.Length == 0)
			{
				// Wenn kein Bankkonto angegeben wird, muss auf alle Fälle eine vollständige Empfängeradresse
				// angegeben werden.
                if (this.plzAddress1.Address.LineCount() < 2)
				{
					// Ungültige Empfängeradresse.
					Balloon.Instance.ShowBalloonMessage(this, Strings.String34, this.plzAddress1, true);
					return false;
				}
                if (!this.tbPostkonto.Validate(out strPLZError))
				{
					// Wenn keine Bankkontonummer angegeben wird, muss die Postkontonummer
					// auf alle Fälle korrekt sein.
					Balloon.Instance.ShowBalloonMessage(this, strPLZError, this.tbPostkonto, true);
					return false;
				}
			}
			else if (this.radioButton2.Checked)
			{
				// Für Zahlungen nach SAD ist die Angabe einer Bankverbindung nicht zulässig.
				Balloon.Instance.ShowBalloonMessage(this, Strings.String201, this.tbBankkonto, true);
				return false;
			}

			// Wenn eine Empfängeradresse erfasst wird, muss auch eine Bankkontonummer angegeben werden.
			if (this.tbBankkonto.Text.Length == 0 && this.plzAddress2.Address.LineCount() > 0)
			{
				Balloon.Instance.ShowBalloonMessage(this, Strings.String35, this.tbBankkonto, true);
				return false;
			}

			// Wenn eine Bankkontonummer eingegeben wird, muss auf alle Fälle eine Clearingnummer angegeben 
			// werden.
			if (this.tbBC.Text.Length == 0 && this.plzAddress2.Address.LineCount() > 0)
			{
				Balloon.Instance.ShowBalloonMessage(this, Strings.String36, this.tbBC, true);
				return false;
			}

			// Wenn eine Bankkontonummer eingegeben wird, muss auf alle Fälle eine Empfängeradresse 
			// erfasst werden.
			if (this.tbBankkonto.Text.Length > 0 && this.plzAddress2.Address.LineCount() == 0)
			{
				Balloon.Instance.ShowBalloonMessage(this, Strings.String37, this.plzAddress2, true);
				return false;
			}
			// A one-line beneficiary address is refused even when a bank account is given.
			if (this.plzAddress2.Address.LineCount() == 1)
			{
				// Mindestens auch die zweite Zeile des Adressfeldes füllen.
				Balloon.Instance.ShowBalloonMessage(this, Strings.String38, this.plzAddress2, true);
				return false;
			}

			// IBAN Konversion
			if (this.tbBankkonto.Text.Length > 0)
			{
				// Whether the IBAN tool runs depends on the clearing of the selected debit
				// account.
				if (BankFeature.IBANConverterForCredit(Account.GetBcFromAccount(KindOfDB.DBUserData, cbDebitAccounts1.SelectedAccountId)))
				{
					string strKonto;
					IBANToolInterface.IBANToolResponse ret = IBANToolDialogInterface.IBAN_Convert(this.tbBankkonto.Text, this.tbBC.Text, out strKonto, true);
					switch (ret)
					{
						// A converted account replaces the text and validation stops, so the user
						// sees the IBAN before pressing OK again.
						case IBANToolInterface.IBANToolResponse.IbanConv_Converted:
							this.tbBankkonto.Text = IBANFunc.DisplayFormat(strKonto);
							this.tbBankkonto.SelectionStart = 0;
							this.tbBankkonto.SelectionLength = 0;
							return false;
						case IBANToolInterface.IBANToolResponse.IbanConv_Canceled:
							return false;
						case IBANToolInterface.IBANToolResponse.IbanConv_NotConverted:
							Balloon.Instance.ShowBalloonMessage(this, Strings.String55, this.tbBankkonto, true);
							return false;
						case IBANToolInterface.IBANToolResponse.IbanConv_BankUnknown:
							base.ShowBalloonMessage(Strings.String112, this.tbBankkonto);
							return false;
						default:
							break;
					}
				}
				else
				{
					// Normale Prüfung auf gültige Iban
					switch (IBANFunc.IsIBAN(this.tbBankkonto.Text, true))
					{
						// A valid IBAN is only reformatted, and validation goes on.
						case IBANType.Iban:
							// Wandle in Display Format
							this.tbBankkonto.Text = IBANFunc.DisplayFormat(this.tbBankkonto.Text);
							break;
						case IBANType.SwissQr:
							Balloon.Instance.ShowBalloonMessage(this, Strings.String223, this.tbBankkonto, true);
							return false;
						case IBANType.Error:
							Balloon.Instance.ShowBalloonMessage(this, Strings.String55, this.tbBankkonto, true);
							return false;
						default:
							break;
					}
				}
			}

			// Das Clearing 09000 darf nur für Post Risiko benutzt werden
			if (this.tbBC.Text == "9000" & bPLZ)
			{
				// bPLZ is true only when the postal account matched a clearing-table row, so this
				// refuses clearing "9000" together with such an account.
				Balloon.Instance.ShowBalloonMessage(this, Strings.String217, this.tbBankkonto, true);
				return false;
			}

			// A zero amount is allowed in payment list mode only.
			if (!this.PaymentListMode && this.tbBetrag1.Betrag == 0)
			{
				Balloon.Instance.ShowBalloonMessage(this, Strings.String39, this.tbBetrag1, true);
				return false;
			}

			// Example: 120 characters pass, 121 are refused.
			if (this.tbMessage.Text.Length > 120)
			{
				Balloon.Instance.ShowBalloonMessage(this, Strings.String40, this.tbMessage, true);
				return false;
			}

			return true;
		}

		/// <summary>
		/// In IBAN mode tbBankkonto is widened to end where tbBC ends, and tbBC and its search
		/// button are hidden. In normal mode it goes back to a fixed width of 114, and the account
		/// search button is always moved to the field's new right edge. Example: field at X=100 and
		/// tbBC at X=220 with width 60 gives a width of 180 and the button at X=280.
		/// </summary>
		private void SetIBANModus(bool bNewModus)
		{
			if (bNewModus == this.ibanModus)
			{
				return;
			}

			this.ibanModus = bNewModus;

			if (this.ibanModus)
			{
				this.tbBankkonto.Size = new System.Drawing.Size(this.tbBC.Location.X 
					+ this.tbBC.Size.Width - this.tbBankkonto.Location.X, this.tbBankkonto.Size.Height);
			}
			else
			{
				this.tbBankkonto.Size = new System.Drawing.Size(114, this.tbBankkonto.Size.Height);
			}

			// Width of search button
			this.btnBankAccountSearch.Location = new System.Drawing.Point(this.tbBankkonto.Location.X 
				+ this.tbBankkonto.Size.Width, this.btnBankAccountSearch.Location.Y);

			// The clearing is derived from the IBAN in this mode, so manual entry and search are
			// hidden.
			this.btnBCSearch.Visible = !this.ibanModus;
			this.tbBC.Visible = !this.ibanModus;
		}

		/// <summary>
		/// Fills the left side from a selected postal beneficiary; the booking text is set only
		/// when empty.
		/// </summary>
		private void FillPostBeneficiary(Beneficiary ben)
		{
			// Adressfelder
			this.plzAddress1.Address = ben.GetBeneficiaryAddress();

			// PostKonto
			string displayAccountNumber = ben.BenAccount;
			if (ESRFunc.DisplayFormatPK(ref displayAccountNumber))
			{
				this.tbPostkonto.Text = displayAccountNumber;
			}

			// Buchungstext
			if (this.cbBookingtexts1.Text.Length == 0)
			{
				this.cbBookingtexts1.Text = ben.Bookingtext;
			}

			// The currency is taken only when the right side is not valid and no amount is entered
			// yet, so a bank payment or an entered amount keeps the current currency.
			if (!this.plzAddress2.Address.IsValid(false) && this.tbBetrag1.Betrag == 0)
			{
				// Zusätzlich die Felder für den Betrag und für die Währung vorbelegen
				this.radioButton1.Checked = ben.Currency == "CHF";
				this.radioButton2.Checked = ben.Currency != "CHF";
			}
		}

		/// <summary>
		/// Fills the right side from a selected bank beneficiary, then the postal account and the
		/// left address from a second lookup of its postal account.
		/// </summary>
		private void FillBankBeneficiary(Beneficiary ben)
		{
			// Adressfelder
			this.plzAddress2.Address = ben.GetBeneficiaryAddress();

			// Clearing
			this.tbBC.Text = Payment.ClearingFromAccountOrDatabase(ben.BenAccount, ben.BankBC);

			// Bankkontonummer
			this.tbBankkonto.Text = IBANFunc.DisplayFormat(ben.BenAccount);
			// Reuses the leave handler to format an IBAN; resetting the selection keeps the text
			// from showing as selected.
			this.tbBankkonto_Leave(this.tbBankkonto, new EventArgs());
			this.tbBankkonto.SelectionStart = 0;
			this.tbBankkonto.SelectionLength = 0;

			// PostKonto-Kontonummer
			if (ben.BankAccount.Length > 0)
			{
				// Bank im BLZ File suchen

				// IBAN muss nicht formatiert werden, weil die Felder im GetBeneficiaryFromBankAccount
				// so oder so formatiert werden.
				this.tbPostkonto.Text = ESRFunc.DisplayFormatPK(ben.BankAccount);
				// The holder of the postal account is looked up as a Credit beneficiary and, if
				// found, replaces the left address.
				Beneficiary beneficiary = Beneficiary.GetBeneficiaryFromAccount(ben.BankAccount, DebitAccountType.Na, Constants.PaymentType.Credit);
				if (beneficiary != null)
				{
					// Load address in the new tables
					if (BeneficiaryAddressConversionManager.Convert((Guid)beneficiary.BeneficiaryID, ref beneficiary)) 
					{
						this.plzAddress1.Address = beneficiary.GetBeneficiaryAddress();
					}
				}
			}

			// Buchungsext
			if (this.cbBookingtexts1.Text.Length == 0 && ben.Bookingtext.Length > 0)
			{
				this.cbBookingtexts1.Text = ben.Bookingtext;
			}

            // Flags
            if (UserContext.Instance.IsEnabled(Feature.ESalaerAccounts) && !fixedSalary)
            {
                // Unlike LoadBeneficiaryData, this also clears the checkbox when the beneficiary
                // lacks the salary flag.
                this.chbSalaer.Checked = (Payment.GetPaymentFlag(ben.Flag) & PaymentFlag.ESalerPayment) == PaymentFlag.ESalerPayment;
            }

			// The currency is taken only while no amount is entered.
			if (this.tbBetrag1.Betrag == 0)
			{
				// Zusätzlich die Felder für den Betrag und für die Währung vorbelegen
				this.radioButton1.Checked = ben.Currency == "CHF";
				this.radioButton2.Checked = ben.Currency != "CHF";
			}
		}

		/// <summary>
		/// Called by the amount control to round CHF amounts; EUR amounts and amounts already equal
		/// to the rounded value come back unchanged.
		/// </summary>
		double tbBetrag1_TBBetragRoundAmount(double amount)
		{
			// Round
			if (this.radioButton1.Checked && this.roundCHFAmount)
			{
				double tmp = Utilities.RoundAmountTo5(amount);
				if (tmp != amount)
				{
					// Bestätigung des Anwenders einholen um den CHF Betrag zu runden.
					MsgBoxCheck mbck = new MsgBoxCheck();
					if (mbck.Show("ShowRoundAmountWarning", DialogResult.OK, Strings.String104, Strings.String160, Strings.String161, 
						MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
					{
						// CHF Rundung ist für immer deaktiviert.
						Settings.WriteProfileBool("IxsaTro", "RoundCHFAmount", false);
						// Cancel turns rounding off in the stored profile and for this dialog, and
						// returns the amount unrounded.
						this.roundCHFAmount = false;
						return amount;
					}
					else
					{
						// Otherwise the rounded value replaces the entered amount.
						amount = tmp;
					}
				}
			}
			return amount;
		}

		#endregion

		/// <summary>
		/// Open the accounting split for this payment.
		/// </summary>
		private void btnFibu_Click(object sender, EventArgs e)
		{
			// Only for CHF is the total taken from the amount text; a failed parse sets the total
			// to 0.
			if (this.radioButton1.Checked)
			{
				// Get value from total field if currency is CHF
				double.TryParse(this.tbBetrag1.Text, out this.fibudata.dTotalBetrag);
				// A zero second split amount means a single split, so the whole total goes into
				// the first split.
				if (this.fibudata.dBetrag[1] == 0)
				{
					// Only use for single split account
					this.fibudata.dBetrag[0] = this.fibudata.dTotalBetrag;
				}
			}

			// Call FIBU splitting
			this.FibuPressed(!this.radioButton1.Checked, this.radioButton1.Checked);
		}

		// Return text for WinFibu field
		protected override string GetWinFibuDefaultText()
		{
			// The template comes from the profile; %ZA, %BT, the address placeholders and %KO are
			// replaced in turn.
			string winFibuTextDefaultValue = Settings.GetProfileString("IxsaTro", "WinFibuBuchungstext", "%BT - %BE1, %BE4");
			winFibuTextDefaultValue = winFibuTextDefaultValue.Replace("%ZA", Strings.String214);	// Zahlung an 
			winFibuTextDefaultValue = winFibuTextDefaultValue.Replace("%BT", this.cbBookingtexts1.Text);
			AddressBase address = this.plzAddress2.Address;
			// The right address is used when valid, otherwise the left one, matching how OK picks
			// the beneficiary.
			if (!address.IsValid(false))
			{
				// Use ESR - Address
				address = this.plzAddress1.Address;
			}
			winFibuTextDefaultValue = address.ReplaceFibuDefaultText(winFibuTextDefaultValue);
			// %KO becomes the bank account if one is entered, else the postal account.
			if (this.tbBankkonto.Text.Length > 0)
			{
				winFibuTextDefaultValue = winFibuTextDefaultValue.Replace("%KO", this.tbBankkonto.Text);
			}
			else
			{
				winFibuTextDefaultValue = winFibuTextDefaultValue.Replace("%KO", this.tbPostkonto.Text);
			}
			return winFibuTextDefaultValue;
		}

        /// <summary>
        /// With the salary feature on and an account selected, the checkbox is shown for type-0
        /// accounts or when the account's clearing supports pain.001, and hidden otherwise. Without
        /// the feature or with a null account its visibility is left as it was.
        /// </summary>
        private void cbDebitAccounts1_AccountSelectionChanged(ZalroRix.Shared.DAL.DalUserData.Account account)
        {
            // Show/Hide salary checkbox
            if (UserContext.Instance.IsEnabled(Feature.ESalaerAccounts) && (account != null))
            {
                if ((account.Type == 0) || BankFeature.Pain001Supported(account.Bc))
                {
                    this.chbSalaer.Visible = true;
                }
                else
                {
                    this.chbSalaer.Visible = false;
                }
            }

            // Make sure panel adapt to the new currecney image, in case of no currency selection change
            CheckAddressFormat(plzAddress1, btnIso1);
            // Both address formats are checked again even when the currency did not change.
            CheckAddressFormat(plzAddress2, btnIso2);
        }

        /// <summary>
        /// Only the button that became checked sets the image, so one switch between currencies
        /// sets the background once.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if(radioButton2.Checked)
                this.panelES.BackgroundImage = ZalroRix.Shared.Core.Images.eures;
        }

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton1.Checked)
                this.panelES.BackgroundImage = ZalroRix.Shared.Core.Images.chfes;
        }

        /// <summary>
        /// Each leave handler checks its own address against its own ISO button.
        /// </summary>
        private void plzAddress1_Leave(object sender, EventArgs e)
        {
            CheckAddressFormat(plzAddress1, btnIso1);
        }

        private void plzAddress2_Leave(object sender, EventArgs e)
        {
            CheckAddressFormat(plzAddress2, btnIso2);
        }
	}
}
