/*
 * Enters, edits and saves a transfer to an account, using the shared payment controls and mode
 * flags inherited from DlgZahlung. The constructors only record which record to open (a payment, a
 * payment-list item or an EBPP payment) or seed values for a new transfer. The Load handler then
 * picks one of four loaders by modifiedPaymentId, ArchiveMode, PaymentListMode and EbppMode, or
 * applies defaults. Choosing a debit account switches between bank, WIR-picture and type-panel
 * layouts, and those visibility states later decide which validator runs and which PaymentType
 * btnOK_Click saves. BeneficiaryAddress is shared state, set through SetBeneficiaryAddress by each
 * loader and account lookup and read on save and for the Fibu text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.ComboBoxes;
using ZalroRix.Shared.GUI.Controls.Panels;
using ZalroRix.Shared.GUI.Controls.TextBoxes;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.GUI.Classes;
using SELLAZA.CoreLib;
using System.ComponentModel.Design;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using static ZalroRix.Shared.Core.Constants;
using ZalroRix.PaymentComponents.PCPayments.Managers;
using ZalroRix.Shared.DAL.DalShared;
using DocHandlerInterface;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
	/// <summary>
	/// Inherits the debit account combo, due date, booking text, Fibu, balance and EBPP controls
	/// from DlgZahlung; the fields below are only the controls this form adds.
	/// </summary>
	public class DlgAccountTransfer : DlgZahlung
	{
		#region Designer

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblAccount;
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TBMessage tbMessage;
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag tbBetrag1;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label10;
		/// <summary>
		/// Its Text is the currency written on save ("WIR" becomes "CHW"). It also decides CHF
		/// rounding of the amount and the foreign-currency flag passed to the Fibu calls.
		/// </summary>
		private ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCurrencies mccbWaehrungen1;
		/// <summary>
		/// Visible only for debit accounts of Type 1. Its visibility selects ValidatePostPayment,
		/// and only while it is visible can rbZAInland turn the save into CreditAccounting.
		/// </summary>
		private System.Windows.Forms.Panel typePanel;
		private System.Windows.Forms.Label label14;
		private ZalroRix.Shared.GUI.Controls.FocusedRadioButton rbBank;
		private ZalroRix.Shared.GUI.Controls.FocusedRadioButton rbZAInland;
		private System.Windows.Forms.Label lblEigenhaendig;
		/// <summary>
		/// Read on save only when rbZAInland is checked, where it adds PaymentFlag.SelfApproved.
		/// </summary>
		private System.Windows.Forms.CheckBox chbEigenhaendig;
		/// <summary>
		/// Visible only for debit accounts of Type 2. Its visibility, not the currency text, makes
		/// the save use PaymentType.LSV and selects ValidateWirPayment.
		/// </summary>
		private System.Windows.Forms.PictureBox pbWir;
		protected System.Windows.Forms.Label lblBeneficiaryAddress;
		protected System.Windows.Forms.Label lblBeneficiaryBezeichnung;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label lblBankkontoDescription;
		private System.Windows.Forms.Button btnAccountSearch;
		/// <summary>
		/// Read-only in the designer, so it is filled by the constructor, the loaders and the
		/// account search. It is saved in TransferFormat and shown in DisplayFormat.
		/// </summary>
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TBDictionary tbBankkonto;
		private Label lblBC;
		/// <summary>
		/// Clearing number kept as text. It is saved as-is with the payment and parsed with
		/// ToInteger(0) for the beneficiary record; validation rejects an empty value and "0".
		/// </summary>
		protected System.Windows.Forms.Label lblBCNumber;

		#endregion

		#region C'Tors

		/// <summary>
		/// Opens an existing record by paymentId. Whether it is read as a payment, a payment-list
		/// item or an archived payment is decided in the Load handler, after the controls exist.
		/// </summary>
		public DlgAccountTransfer(Guid paymentId, Guid paymentListId)
		{
			Cursor.Current = Cursors.WaitCursor;

			modifiedPaymentId = paymentId;
			PaymentListId = paymentListId;
			EbppPaymentId = Guid.Empty;

			InitializeComponent();

			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Load looks at EbppMode only when modifiedPaymentId is empty, so this constructor clears
		/// it along with the list id.
		/// </summary>
		public DlgAccountTransfer(Guid ebppPaymentId)
		{
			Cursor.Current = Cursors.WaitCursor;

			modifiedPaymentId = Guid.Empty;
			PaymentListId = Guid.Empty;
			EbppPaymentId = ebppPaymentId;

			InitializeComponent();

			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Prefills a new transfer. The account and amount go straight into the controls; the debit
		/// account, currency and beneficiary id are kept in fields and applied in the Load handler.
		/// </summary>
		public DlgAccountTransfer(
			string strDebitAccount,
			string strAccount,
			double dAmount,
			string strCurrency,
			bool addNewDebitAccount,
			Guid beneficiaryId
			)
		{
			modifiedPaymentId = Guid.Empty;
			PaymentListId = Guid.Empty;
			EbppPaymentId = Guid.Empty;

			InitializeComponent();

			// Because the account is set here, the new-entry branch of the Load handler can look
			// up a beneficiary by it.
			tbBankkonto.Text = strAccount;
			tbBetrag1.Betrag = dAmount;
			currency = strCurrency;
			debitAccount = strDebitAccount;
			this.addNewDebitAccount = addNewDebitAccount;
			this.beneficiaryId = beneficiaryId;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Returns the currency given to the prefilling constructor, not the one currently chosen
		/// in the combo; it is empty for the other constructors.
		/// </summary>
		public string Currency
		{
			get { return currency; }
		}

		#endregion

		#region Events

		/// <summary>
		/// An existing id loads from the archive, a payment list or the payments; otherwise the
		/// form is filled from EBPP data, or with defaults for a new transfer.
		/// </summary>
		private void DlgInternerÜbertrag_Load(object sender, EventArgs e)
		{
			PerformanceLog("DlgInternerÜbertrag_Load", "Entry");

			// Autocomplete entries come from beneficiaries of PaymentType.BankCH.
			tbBankkonto.AutoCompleteCustomSource = Beneficiary.GetAutoCompleteAccounts(PaymentType.BankCH);

			if (modifiedPaymentId != Guid.Empty)
			{
				if (ArchiveMode)
					LoadMaskArchiv();
				else if (PaymentListMode)
					LoadMaskPaymentList();
				else
					LoadMask();
			}
			else if (EbppMode)
				LoadMaskEbpp();
			else
			{
				dtDueDate.Value = DefaultItemFunctions.GetDefaultDueDate();
				// An empty currency falls back to CHF, which is always the case with the two
				// Guid-only constructors.
				mccbWaehrungen1.Text = string.IsNullOrEmpty(currency) ? "CHF" : currency;
				chbUseInBalance.Checked = true;

				// A prefilled debit account takes precedence over the stored default one.
				if (debitAccount.Length > 0)
					cbDebitAccounts1.SelectedAccount = IBANFunc.DisplayFormat(debitAccount);
				else
					cbDebitAccounts1.SelectedAccount = Account.GetAccountFromID(DefaultItemFunctions.GetDefaultDebitAccount(), false);

				// A given beneficiary supplies clearing, booking text and Fibu account. A CHW
				// currency then forces a WIR debit account. With no account number, the form
				// switches to the credit-accounting radio only if EnsureDebitType returns true.
				if (beneficiaryId != Guid.Empty)
				{
					LoadBeneficiary(beneficiaryId);

					if (currency == "CHW")
						EnsureDebitType(DebitAccountType.WIR);
					else if (tbBankkonto.Text.Length == 0 && EnsureDebitType(DebitAccountType.CreditAccounting))
						rbZAInland.Checked = true;
				}
				else if (currency == "CHW")
				{
					EnsureDebitType(DebitAccountType.WIR);

					if (tbBankkonto.Text.Length > 0)
						LoadBeneficiary(tbBankkonto.Text);

					cbDebitAccounts1.ShowTypes = DebitAccountType.WIR;
					cbDebitAccounts1.FillCombo();
				}
				else if (tbBankkonto.Text.Length > 0)
					LoadBeneficiary(tbBankkonto.Text);
			}

			PerformanceLog("DlgBankCH_Load", "Exit");
		}

		/// <summary>
		/// Validates, resolves a target payment list, checks the Fibu booking and derives type and
		/// flags. It then writes a payment and/or a payment-list item, links EBPP data, and
		/// refreshes beneficiary and debit-account base data before finalizing. Every early return
		/// skips FinalizeDialog.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			PerformanceLog("btnOK_Click", "Entry");

			if (!ValidateData())
				return;

			PerformanceLog("btnOK_Click", "ValidateData done");

			Guid cmPaymentlistId = Guid.Empty;

			// A non-empty list id returned here turns a directly saved payment into an item of
			// that list further down.
			if (!GetPaymentListIdForPayment(ref cmPaymentlistId))
				return;

			double amount = 0.0;
			// A parse failure leaves amount at 0.0. ValidateData has already rejected a zero
			// amount, except in payment-list mode.
			double.TryParse(tbBetrag1.Text, out amount);

			// The second argument is true for every currency text other than CHF.
			if (!FibuFinishBookingOpen(amount, mccbWaehrungen1.Text != "CHF", mccbWaehrungen1.Text))
				return;

			Guid debitAccount = cbDebitAccounts1.SelectedAccountId;
			PaymentType paymentType = PaymentType.AccountTransfer;
			PaymentFlag flags = PaymentFlag.Default;

			// Credit accounting applies only when the type panel is visible and its radio is
			// checked. The account and clearing fields are blanked first, so the save receives
			// empty values for them.
			if (typePanel.Visible && rbZAInland.Checked)
			{
				paymentType = PaymentType.CreditAccounting;
				lblBCNumber.Text = string.Empty;
				tbBankkonto.Text = string.Empty;
				flags |= (chbEigenhaendig.Checked ? PaymentFlag.SelfApproved : PaymentFlag.Default);

				if (DebitIsSepa)
					flags |= PaymentFlag.Default;
			}
			else
			{
				// Otherwise a visible WIR picture makes the payment LSV; every other case stays
				// AccountTransfer.
				if (pbWir.Visible)
					paymentType = PaymentType.LSV;

				flags |= PaymentFlag.Default;
			}

			// Flags are combined as bits. For example, credit accounting with both chbEigenhaendig
			// and chbUseInBalance checked gives SelfApproved | UseInBalance.
			flags |= (chbUseInBalance.Checked ? PaymentFlag.UseInBalance : PaymentFlag.Default);
			string CMFibuName = string.Empty;
			int CMPeriodeId = 0;
			int CMBookingId = 0;
			String currency = mccbWaehrungen1.Text;
			if (currency == "WIR")
			{
				// WIR is stored in the data base as "CHW" currency
				currency = "CHW";
			}

			PerformanceLog("btnOK_Click", "Before saving payment");

			// Outside payment-list mode, the Fibu booking is written first so that its name,
			// period and booking id are stored with the payment. affectedDSN receives the returned
			// id.
			if (!PaymentListMode)
			{
				FibuWriteBooking(out CMFibuName, out CMPeriodeId, out CMBookingId);

				affectedDSN = Payment.UpdatwelleTro(
					modifiedPaymentId,
					paymentType,
					debitAccount,
					null,
					dtDueDate.Value.Date,
					null,
					cbBookingtexts1.Text,
					tbBetrag1.Text,
					BeneficiaryAddress,
					IBANFunc.TransferFormat(tbBankkonto.Text),
					lblBCNumber.Text,
					tbMessage.Text,
					currency,
					null,
					string.Empty,
					string.Empty,
					flags,
					string.Empty,
					string.Empty,
					false,
					string.Empty,
					CMFibuName,
					CMPeriodeId,
					CMBookingId,
					"");
			}

			PerformanceLog("btnOK_Click", "Saving payment done");

			// EBPP payments are only linked to the saved payment and are never put into a payment
			// list here.
			if (EbppMode)
				EbppPayment.LinkToPayment(EbppPaymentId, affectedDSN);
			else
			{
				// A list item is written when editing in list mode or when a list id was resolved.
				// In the second case the saved payment is given that list id, and the item is
				// written with an empty id instead of modifiedPaymentId.
				if (PaymentListMode || cmPaymentlistId != Guid.Empty)
				{
					Guid modifiedId = modifiedPaymentId;
					Guid pLId = PaymentListId;

					if (cmPaymentlistId != Guid.Empty)
					{
						modifiedId = Guid.Empty;
						pLId = cmPaymentlistId;
						Payment.UpdatwelleTroListId(affectedDSN, pLId);
					}

					// Fibu counter and split accounts (only the first split entry) go into the
					// item only when chbFibu is checked.
					Guid paylitemId = PaymentListItem.UpdatwelleTro(
						modifiedId,
						pLId,
						paymentType,
						debitAccount,
						null,
						cbBookingtexts1.Text,
						null,
						BeneficiaryAddress,
						IBANFunc.TransferFormat(tbBankkonto.Text),
						lblBCNumber.Text,
						string.Empty,
						string.Empty,
						currency,
						tbBetrag1.Text,
						string.Empty,
						tbMessage.Text,
						flags,
						false,
						string.Empty,
						string.Empty,
						chbFibu.Checked ? fibudata.lGegenkonto.ToString() : string.Empty,
						chbFibu.Checked ? fibudata.lSplitkonto[0].ToString() : string.Empty);

					// In list mode no payment was saved, so the item id becomes affectedDSN.
					// Otherwise listeners are told that list pLId changed.
					if (PaymentListMode)
						affectedDSN = paylitemId;
					else
						EventCenter.FirwelleTroListChanged(pLId);
				}
			}

			// An empty id from either save path counts as failure. The message appends the user
			// context's last error, and the method returns without finalizing.
			if (affectedDSN == Guid.Empty)
			{
				MessageBox.Show(
					string.Format("{0}\n{1}", Strings.String5, UserContext.Instance.LastErrorMessage),
					null,
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation);
				return;
			}

			// Only new entries store the debit account id and due date in the profile; edits leave
			// the stored values unchanged.
			if (modifiedPaymentId == Guid.Empty)
			{
				Settings.WriteProfileString("IxsaTro", "LastAccountUsed", debitAccount.ToString());
				Settings.WriteProfileString("IxsaTro", "LastDueDateUsed", dtDueDate.Value.ToString());
			}

			PerformanceLog("btnOK_Click", "Before freshing up basedata");

			// Base data is refreshed only after a successful save: first the beneficiary record
			// for this account, then the debit account's Fibu debitor.
			Beneficiary.FreshUpAccount(
				new BeneficiaryCreateOrUpdateParam
				{
					PaymentType = paymentType,
					BenAccount = tbBankkonto.Text,
					BankBC = lblBCNumber.Text.ToInteger(0),
					Currency = currency,
					Date = dtDueDate.Value.Date,
					Bookingtext = cbBookingtexts1.Text,
					BeneficiaryAddress = BeneficiaryAddress,
					Flags = flags,
					FibuAccount = FibuBeneficiary()
				});

			Account.UpdateAccount(KindOfDB.User, debitAccount, FibuDebitor());

			PerformanceLog("btnOK_Click", "Freshing up basedata done");

			// FinalizeDialog receives the booking text along with the OK result.
			FinalizeDialog(DialogResult.OK, cbBookingtexts1.Text);

			PerformanceLog("btnOK_Click", "Exit");
		}

		/// <summary>
		/// btnBCSearch_Click
		/// </summary>
		private void btnBCSearch_Click(object sender, EventArgs e)
		{
			// Opens the clearing selection preset with the current number. On cancel the value
			// stays and focus returns to the label.
			DlgSelectBC dlg = new DlgSelectBC(lblBCNumber.Text);

			if (dlg.ShowDialog() == DialogResult.OK)
				lblBCNumber.Text = dlg.EntryBC;
			else
				lblBCNumber.Focus();
		}

		/// <summary>
		/// The first nine characters of the last account whose clearing was copied into
		/// lblBCNumber. It is empty whenever the current text does not qualify.
		/// </summary>
		private string currentIBANStamm = string.Empty;

		/// <summary>
		/// Derives the clearing number from a CH or LI account number, then refreshes address and
		/// currency from a stored beneficiary with the same account.
		/// </summary>
		private void tbBankkonto_TextChanged(object sender, EventArgs e)
		{
			string strPlainIBAN, strAccount, strClearing;
			long lNr = 0;

			bool flag = true;

			strPlainIBAN = tbBankkonto.Text;

			if (strPlainIBAN.IndexOf(' ') > -1)
				strPlainIBAN = strPlainIBAN.Replace(" ", "");

			int length = strPlainIBAN.Length;

			// Needs at least nine characters: the country code, the two characters after it, and
			// the five characters at index 4 that become the clearing.
			if (length >= 9)
			{
				strAccount = strPlainIBAN.Substring(2, 7);

				// The seven characters after the country code must parse as a number whose printed
				// form equals them without leading zeros, which in practice means plain digits.
				if (long.TryParse(strAccount, out lNr))
				{
					strClearing = string.Format("{0}", lNr);

					if (strPlainIBAN.Substring(0, 2) == "CH" || strPlainIBAN.Substring(0, 2) == "LI")
					{
						if (strAccount.TrimStart('0') == strClearing)
						{
							flag = false;

							// Only a new nine-character prefix rewrites the clearing. Example:
							// "CH56 0012 3..." becomes "CH56001 23..." without spaces, so the
							// prefix is "CH5600123", the five characters "00123" are taken, and
							// lblBCNumber shows "123". Later edits past the prefix leave it alone.
							if (currentIBANStamm != strPlainIBAN.Substring(0, 9))
							{
								currentIBANStamm = strPlainIBAN.Substring(0, 9);

								strPlainIBAN = strPlainIBAN.Substring(4, 5);

								strPlainIBAN = strPlainIBAN.TrimStart('0');

								lblBCNumber.Text = strPlainIBAN;

								tbBankkonto.Focus();
							}
						}
					}
				}
			}

			// Text that does not qualify resets the prefix, so entering the same account again
			// derives the clearing again.
			if (flag)
				currentIBANStamm = string.Empty;

			// Each change also looks up a BankCH beneficiary by the full text. Address and
			// currency are applied only when BeneficiaryAddressConversionManager.Convert returns
			// true.
			if (tbBankkonto.Text.Length > 0)
			{
				Beneficiary ben = Beneficiary.GetBeneficiaryFromAccount(
					tbBankkonto.Text, DebitAccountType.All, PaymentType.BankCH);

				if (ben != null)
				{
					if (BeneficiaryAddressConversionManager.Convert(ben.BeneficiaryID.Value, ref ben))
					{
						SetBeneficiaryAddress(ben.GetBeneficiaryAddress());
						mccbWaehrungen1.Text = ben.Currency;
					}
				}
			}
		}

		/// <summary>
		/// Reformats for display when IsIBAN classifies the text as an IBAN, even an invalid one;
		/// other account formats stay as typed.
		/// </summary>
		private void tbBankkonto_Leave(object sender, EventArgs e)
		{
			IBANType checkAccount = IBANFunc.IsIBAN(tbBankkonto.Text, true);
			if (checkAccount == IBANType.IBAN || checkAccount == IBANType.InvalidIBAN)
				tbBankkonto.Text = IBANFunc.DisplayFormat(tbBankkonto.Text);
		}

		/// <summary>
		/// Shows a hand cursor while the pointer is over the sender; OnMouseLeaveLupe restores the
		/// default.
		/// </summary>
		private void OnMouseEnterLupe(object sender, EventArgs e)
		{
			this.Cursor = Cursors.Hand;
		}

		private void OnMouseLeaveLupe(object sender, EventArgs e)
		{
			this.Cursor = Cursors.Default;
		}

		private void tbBankkonto_CtrlEnterPressed()
		{
			btnAccountSearch.PerformClick();
		}

		/// <summary>
		/// Get the structured beneficiary address
		/// </summary>
		private AddressBase BeneficiaryAddress { get; set; }

		/// <summary>
		/// Update the beneficiary address
		/// </summary>
		/// <param name="beneficiaryAddress">The structured beneficiary address</param>
		private void SetBeneficiaryAddress(AddressBase beneficiaryAddress)
		{
			// Every assignment of BeneficiaryAddress in this class goes through here, which keeps
			// the saved address and the label in step.
			BeneficiaryAddress = beneficiaryAddress;
			
			lblBeneficiaryAddress.Text = BeneficiaryAddress.ToDisplayText(Environment.NewLine);
		}

		/// <summary>
		/// Copies an existing VWPayment row into the controls. When no row matches the id, nothing
		/// changes.
		/// </summary>
		private void LoadMask()
		{
			PerformanceLog("LoadMask", "Entry");

			VWPayment item = new VWPayment(KindOfDB.User);

			item.Query.Where(item.Query.PaymentId.Equal(modifiedPaymentId));

			if (item.Query.Load())
			{
				PerformanceLog("LoadMask", "Payment read");

				dtDueDate.Value = item.DueDate ?? DateTime.Today;
				cbDebitAccounts1.SelectedAccount = item.Number;
				cbBookingtexts1.Text = item.Bookingtext;
				tbBankkonto.Text = IBANFunc.DisplayFormat(item.BenAccount);

				// Shows the description of the first matching account; with no match the label
				// keeps its text.
				var accs = Account.GetAccountsByNr(item.BenAccount, true, false);
				if (accs.Count > 0)
					lblBankkontoDescription.Text = accs[0].Description;

				SetBeneficiaryAddress(item.GetBeneficiaryAddress());
				// The clearing comes from ClearingFromAccountOrDatabase, given both the account
				// and the stored BankBC.
				lblBCNumber.Text = Payment.ClearingFromAccountOrDatabase(item.BenAccount, item.BankBC);
				tbBetrag1.Betrag = Convert.ToDouble(item.Amount);
				tbMessage.Text = item.Message;
				mccbWaehrungen1.Text = item.Currency;
				// UseInBalance is read as a single bit, so other flag bits do not affect the
				// checkbox.
				chbUseInBalance.Checked = (item.Flag.GetSafeInt() & (int)PaymentFlag.UseInBalance) == (int)PaymentFlag.UseInBalance;


				// Only BankCH and CreditAccounting set a radio. Other types keep the designer
				// default, rbBank checked, and SelfApproved is read only for credit accounting.
				if (item.PaymentType != null)
					switch (item.PaymentType.Value)
					{
						case (short)PaymentType.BankCH:
							{
								rbBank.Checked = true;
								break;
							}
						case (short)PaymentType.CreditAccounting:
							{
								rbZAInland.Checked = true;
								chbEigenhaendig.Checked = item.Flag != null && (item.Flag.Value & (int)PaymentFlag.SelfApproved) == (int)PaymentFlag.SelfApproved;
								break;
							}
					}

				// Restores the Fibu booking stored with the payment and the EBPP document info
				// linked to it.
				FibuReadBooking(item.CMFibuName, item.CMPeriodeId.GetSafeInt(), item.CMBookingId.GetSafeInt());

				ReadEbppInfo(item.EbppPaymentId, Utilities.GetSafeInt(item.DocType), item.InDate.GetSafeDateTime(), item.DetailLink1, item.XmlAvailable == true, item.PdfAvailable == true);
			}

			PerformanceLog("LoadMask", "Exit");
		}

		/// <summary>
		/// Same pattern for a payment-list item, but the due date and account description are not
		/// set, and Fibu accounts are read instead of a booking.
		/// </summary>
		private void LoadMaskPaymentList()
		{
			VWPaymentListItem item = new VWPaymentListItem(KindOfDB.User);

			item.Query.Where(item.Query.PaymentListItemId.Equal(modifiedPaymentId));

			if (item.Query.Load())
			{
				cbDebitAccounts1.SelectedAccount = item.Number;
				cbBookingtexts1.Text = item.Bookingtext;
				tbBankkonto.Text = IBANFunc.DisplayFormat(item.BenAccount);
				SetBeneficiaryAddress(item.GetBeneficiaryAddress());
				lblBCNumber.Text = Payment.ClearingFromAccountOrDatabase(item.BenAccount, item.BankBC);
				tbBetrag1.Betrag = Convert.ToDouble(item.Amount);
				tbMessage.Text = item.Message;
				mccbWaehrungen1.Text = item.Currency;
				chbUseInBalance.Checked = (item.Flag.GetSafeInt() & (int)PaymentFlag.UseInBalance) == (int)PaymentFlag.UseInBalance;

				if (item.PaymentType != null)
					switch (item.PaymentType.Value)
					{
						case (short)PaymentType.BankCH:
							{
								rbBank.Checked = true;
								break;
							}
						case (short)PaymentType.CreditAccounting:
							{
								rbZAInland.Checked = true;
								chbEigenhaendig.Checked = item.Flag != null && (item.Flag.Value & (int)PaymentFlag.SelfApproved) == (int)PaymentFlag.SelfApproved;
								break;
							}
					}

				FibuReadAccounts(item.CMFibuSoll, item.CMFibuHaben);
			}
		}

		/// <summary>
		/// Same pattern for an archived payment, restoring EBPP info but no Fibu data.
		/// </summary>
		private void LoadMaskArchiv()
		{
			VWArchiv item = new VWArchiv(KindOfDB.User);

			item.Query.Where(item.Query.PaymentId.Equal(this.modifiedPaymentId));

			if (item.Query.Load())
			{
				dtDueDate.Value = item.DueDate ?? DateTime.Today;
				cbDebitAccounts1.SelectedAccount = item.Number ;
				cbBookingtexts1.Text = item.Bookingtext;
				tbBankkonto.Text = IBANFunc.DisplayFormat(item.BenAccount);
				SetBeneficiaryAddress(item.GetBeneficiaryAddress());
				lblBCNumber.Text = Payment.ClearingFromAccountOrDatabase(item.BenAccount, item.BankBC);
				tbBetrag1.Betrag = Convert.ToDouble(item.Amount);
				tbMessage.Text = item.Message;
				mccbWaehrungen1.Text = item.Currency;
				chbUseInBalance.Checked = (item.Flag.GetSafeInt() & (int)PaymentFlag.UseInBalance) == (int)PaymentFlag.UseInBalance;

				if (item.PaymentType != null)
				{
					switch (item.PaymentType.Value)
					{
						case (short)PaymentType.BankCH:
							{
								rbBank.Checked = true;
								break;
							}
						case (short)PaymentType.CreditAccounting:
							{
								rbZAInland.Checked = true;
								chbEigenhaendig.Checked = item.Flag != null && (item.Flag.Value & (int)PaymentFlag.SelfApproved) == (int)PaymentFlag.SelfApproved;
								break;
							}
					}
				}

				ReadEbppInfo(item.EbppPaymentId, Utilities.GetSafeInt(item.DocType), item.InDate.GetSafeDateTime(), item.DetailLink1, item.XmlAvailable == true, item.PdfAvailable == true);
			}
		}

		/// <summary>
		/// Starts a new payment from an EBPP record, with the default debit account, rbBank checked
		/// and balance use on.
		/// </summary>
		private void LoadMaskEbpp()
		{
			EbppPayment item = new EbppPayment(KindOfDB.User);

			if (item.LoadByPrimaryKey(EbppPaymentId))
			{
				// XML and PDF count as available only if they are flagged and the stored data is
				// non-empty.
				PrepareEbppControls(Utilities.GetSafeInt(item.DocType), item.InDate.GetSafeDateTime(), item.DetailLink1,
					item.XmlAvailable == true && item.XmlData != null && item.XmlData.Length > 0,
					item.PdfAvailable == true && item.PdfData != null && item.PdfData.Length > 0);

				cbDebitAccounts1.SelectedAccount = Account.GetAccountFromID(DefaultItemFunctions.GetDefaultDebitAccount(), false);
				dtDueDate.Value = item.DueDate.GetSafeDateTime();
				tbBankkonto.Text = IBANFunc.DisplayFormat(item.BenAccount);
				SetBeneficiaryAddress(item.GetBeneficiaryAddress());
				// BankBc is taken straight from the record, not through
				// ClearingFromAccountOrDatabase as in the other loaders.
				lblBCNumber.Text = item.BankBc.GetSafeInt().ToString();
				tbBetrag1.Betrag = Convert.ToDouble(item.Amount);
				mccbWaehrungen1.Text = item.Currency;
				rbBank.Checked = true;
				chbUseInBalance.Checked = true;
			}
		}

		/// <summary>
		/// Lets the user edit the holder address of the beneficiary account in DlgAccount and then
		/// reloads it. Returns true only if the account exists and the reloaded address has at
		/// least two lines.
		/// </summary>
		private bool AskBeneficiaryAddress()
		{
			string account = tbBankkonto.Text;
			// ConvertAccount may rewrite the account using the clearing; the lookup receives both
			// the converted and the original text.
			IBANToolInterface.ConvertAccount(ref account, lblBCNumber.Text);

			Guid accountId = Account.GetAccountId(KindOfDB.User, account, tbBankkonto.Text, true);
			if (accountId != Guid.Empty)
			{
				DlgAccount dlg = new DlgAccount(accountId);
				dlg.ShowDialog();

				AddressBase beneficiaryAddress = 
					Account.GetAccount(KindOfDB.User, accountId)
							.GetHolderAddress();
				SetBeneficiaryAddress(beneficiaryAddress);

				// With fewer than two lines the save stays blocked; the account-list event fires
				// only on success.
				if (beneficiaryAddress.LineCount() < 2)
					return false;
				
				EventCenter.FireExternalAccountListModified(accountId);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Runs the common checks first, then one validator per layout: type panel, then WIR
		/// picture, else bank. btnOK_Click uses the same visibility tests to pick the PaymentType,
		/// so the two must stay in step.
		/// </summary>
		private bool ValidateData()
		{
			if (!ValidateCommonData())
				return false;

			if (typePanel.Visible)
			{
				if (!ValidatePostPayment())
					return false;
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
		/// Checks run in order; the first failure shows its message and returns false.
		/// </summary>
		private bool ValidateBankPayment()
		{
			if (tbBankkonto.Text.Length == 0)
			{
				ShowBalloonMessage(Strings.String356, tbBankkonto);
				return false;
			}

			if (lblBCNumber.Text.Length == 0 || lblBCNumber.Text == "0")
			{
				ShowBalloonMessage(Strings.String83, lblBCNumber);
				return false;
			}

			// When the debit account's bank has the converter enabled, the account goes through
			// IBAN_Convert. A converted account is written back and validation still fails, so a
			// second OK is needed to save it.
			if (BankFeature.IBANConverterForCredit(Account.GetBcFromAccount(KindOfDB.User, cbDebitAccounts1.SelectedAccountId)))
			{
				string newAccount;
				// Responses not listed here fall out of the switch and count as valid.
				switch (IBANToolDialogInterface.IBAN_Convert(tbBankkonto.Text, lblBCNumber.Text, out newAccount, true))
				{
					case IBANToolInterface.IBANToolResponse.IbanConv_FormatOk:
						break;
					case IBANToolInterface.IBANToolResponse.IbanConv_Converted:
						tbBankkonto.Text = IBANFunc.DisplayFormat(newAccount);
						return false;
					case IBANToolInterface.IBANToolResponse.IbanConv_Canceled:
						return false;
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
				switch (IBANFunc.IsIBAN(tbBankkonto.Text, true))
				{
					case IBANType.IBAN:
						tbBankkonto.Text = IBANFunc.DisplayFormat(tbBankkonto.Text);
						break;
					case IBANType.InvalidIBAN:
						ShowBalloonMessage(Strings.String223, tbBankkonto);
						return false;
					case IBANType.NoIBAN:
						ShowBalloonMessage(Strings.String55, tbBankkonto);
						return false;
				}

			// A missing or one-line address shows an info box and then AskBeneficiaryAddress;
			// validation continues only if that yields at least two lines.
			if (BeneficiaryAddress == null || BeneficiaryAddress.LineCount() < 2)
			{
				MessageBox.Show(
					Strings.String357,
					Strings.String252,
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);

				if (!AskBeneficiaryAddress())
					return false;
			}

			// The message limit is 120 characters here and in ValidateWirPayment, and 140 in
			// ValidatePostPayment.
			if (tbMessage.Text.Length > 120)
			{
				ShowBalloonMessage(string.Format(Strings.String85, 120), tbMessage);
				return false;
			}

			// A zero amount is allowed only in payment-list mode.
			if (!PaymentListMode && tbBetrag1.Betrag == 0)
			{
				ShowBalloonMessage(Strings.String53, tbBetrag1);
				return false;
			}

			// The currency text must have exactly three characters, such as CHF or CHW.
			if (mccbWaehrungen1.Text.Length != 3)
			{
				ShowBalloonMessage(Strings.String54, mccbWaehrungen1);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Same order as ValidateBankPayment, but without the clearing check. The converter switch
		/// has no FormatOk or BankUnknown case, so those responses pass.
		/// </summary>
		private bool ValidateWirPayment()
		{
			if (tbBankkonto.Text.Length == 0)
			{
				ShowBalloonMessage(Strings.String356, tbBankkonto);
				return false;
			}

			if (BankFeature.IBANConverterForCredit(Account.GetBcFromAccount(KindOfDB.User, cbDebitAccounts1.SelectedAccountId)))
			{
				string newAccount;
				switch (IBANToolDialogInterface.IBAN_Convert(tbBankkonto.Text, lblBCNumber.Text, out newAccount, true))
				{
					case IBANToolInterface.IBANToolResponse.IbanConv_Converted:
						tbBankkonto.Text = IBANFunc.DisplayFormat(newAccount);
						return false;
					case IBANToolInterface.IBANToolResponse.IbanConv_Canceled:
						return false;
					case IBANToolInterface.IBANToolResponse.IbanConv_NotConverted:
						{
							ShowBalloonMessage(Strings.String55, tbBankkonto);
							return false;
						}
				}
			}
			else
				switch (IBANFunc.IsIBAN(tbBankkonto.Text, true))
				{
					case IBANType.IBAN:
						tbBankkonto.Text = IBANFunc.DisplayFormat(tbBankkonto.Text);
						break;
					case IBANType.InvalidIBAN:
						ShowBalloonMessage(Strings.String223, tbBankkonto);
						return false;
					case IBANType.NoIBAN:
						ShowBalloonMessage(Strings.String55, tbBankkonto);
						return false;
				}

			if (BeneficiaryAddress == null || BeneficiaryAddress.LineCount() < 2)
			{
				MessageBox.Show(
					Strings.String357,
					Strings.String252,
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);

				if (!AskBeneficiaryAddress())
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
		/// Account, clearing, IBAN and currency checks apply only while rbBank is checked. Credit
		/// accounting needs only the address, a message of at most 140 characters and the amount.
		/// </summary>
		private bool ValidatePostPayment()
		{
			if (rbBank.Checked)
			{
				if (tbBankkonto.Text.Length == 0)
				{
					ShowBalloonMessage(Strings.String356, tbBankkonto);
					return false;
				}

				if (lblBCNumber.Text.Length == 0 || lblBCNumber.Text == "0")
				{
					ShowBalloonMessage(Strings.String83, lblBCNumber);
					return false;
				}

				if (BankFeature.IBANConverterForCredit(Account.GetBcFromAccount(KindOfDB.User, cbDebitAccounts1.SelectedAccountId)))
				{
					string newAccount;
					switch (IBANToolDialogInterface.IBAN_Convert(tbBankkonto.Text, lblBCNumber.Text, out newAccount, true))
					{
						case IBANToolInterface.IBANToolResponse.IbanConv_FormatOk:
							break;
						case IBANToolInterface.IBANToolResponse.IbanConv_Converted:
							tbBankkonto.Text = IBANFunc.DisplayFormat(newAccount);
							return false;
						case IBANToolInterface.IBANToolResponse.IbanConv_Canceled:
							return false;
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
                    switch (IBANFunc.IsIBAN(tbBankkonto.Text, true))
                    {
                        case IBANType.IBAN:
                            tbBankkonto.Text = IBANFunc.DisplayFormat(tbBankkonto.Text);
                            break;
                        case IBANType.InvalidIBAN:
                            ShowBalloonMessage(Strings.String223, tbBankkonto);
                            return false;
                        case IBANType.NoIBAN:
                            ShowBalloonMessage(Strings.String55, tbBankkonto);
                            return false;
                    }
			}

			if (BeneficiaryAddress == null || BeneficiaryAddress.LineCount() < 2)
			{
				MessageBox.Show(
					Strings.String357,
					Strings.String252,
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);

				if (!AskBeneficiaryAddress())
					return false;
			}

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

			if (rbBank.Checked && mccbWaehrungen1.Text.Length != 3)
			{
				ShowBalloonMessage(Strings.String54, mccbWaehrungen1);
				return false;
			}

			return true;
		}

		/// <summary>
		/// LoadBeneficiary
		/// </summary>
		private void LoadBeneficiary(string strKonto)
		{
			// No BankCH beneficiary for the account leaves every field unchanged.
			Beneficiary ben = Beneficiary.GetBeneficiaryFromAccount(
				strKonto, DebitAccountType.All, PaymentType.BankCH);

			if (ben != null)
			{
				LoadBeneficiaryEx(ben);
			}
		}

		/// <summary>
		/// Same as the account-based overload, but looks the beneficiary up by id.
		/// </summary>
		private void LoadBeneficiary(Guid beneficiaryId)
		{
			Beneficiary ben = Beneficiary.GetEntity(beneficiaryId);

			if (ben != null)
				LoadBeneficiaryEx(ben);
		}

		/// <summary>
		/// Sets only clearing, booking text and Fibu account; address and currency are left
		/// untouched, unlike in the text-change lookup.
		/// </summary>
		private void LoadBeneficiaryEx(Beneficiary ben)
		{
			lblBCNumber.Text = ben.BankBC.ToString();
			cbBookingtexts1.Text = ben.Bookingtext;
			FibuInitBeneficiary(ben.FibuAccountNo);
		}

		/// <summary>
		/// Enter moves to the next control instead of adding a line once the message has four lines
		/// or all of it is selected. In every other case AcceptsReturn inserts the line break.
		/// </summary>
		private void tbMessage_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
				if (tbMessage.Lines.Length >= 4 || AllSelected())
				{
					this.SelectNextControl(this.ActiveControl, true,
						true, true, false);

					e.Handled = true;
				}
		}

		/// <summary>
		/// Also true for an empty message, where both lengths are 0.
		/// </summary>
		private bool AllSelected()
		{
			if (tbMessage.Text.Length == tbMessage.SelectedText.Length)
				return true;

			return false;
		}

		private void tbMessage_Leave(object sender, EventArgs e)
		{
			// Drops trailing line breaks left by Enter presses.
			tbMessage.Text = tbMessage.Text.TrimEnd('\r', '\n');
		}

		#endregion
		/// <summary>
		/// Reuses the radio handler with a null sender to set the layout from the current radio
		/// state.
		/// </summary>
		private void PreparePost()
		{			
			rbPostZA_CheckedChanged(null, new EventArgs());
		}

		/// <summary>
		/// Shows every bank field regardless of the radios; used for debit accounts without the
		/// type panel.
		/// </summary>
		private void PrepareBank()
		{			
			tbBankkonto.Visible = true;
			lblBCNumber.Visible = true;
			btnAccountSearch.Visible = true;
			lblAccount.Visible = true;
			lblBC.Visible = true;
		}

		/// <summary>
		/// Both radios raise this handler, so a switch runs it twice. It only reads the current
		/// states, so the order does not matter. Credit accounting forces CHF and disables the
		/// currency combo.
		/// </summary>
		private void rbPostZA_CheckedChanged(object sender, System.EventArgs e)
		{
			tbBankkonto.Visible = rbBank.Checked;
			lblBCNumber.Visible = rbBank.Checked;
			btnAccountSearch.Visible = rbBank.Checked;
			lblAccount.Visible = rbBank.Checked;
			lblBC.Visible = rbBank.Checked;

			chbEigenhaendig.Visible = rbZAInland.Checked;
			lblEigenhaendig.Visible = rbZAInland.Checked;

			mccbWaehrungen1.Enabled = rbBank.Checked;

			if (rbZAInland.Checked)
			{
				mccbWaehrungen1.Text = "CHF";
			}
		}

		/// <summary>
		/// Cancels the default help handling when OnlineFAQManager.ShowFAQ returns true.
		/// </summary>
		protected override void OnHelpButtonClicked(object sender, CancelEventArgs e)
		{
			if (OnlineFAQManager.ShowFAQ(this))
				e.Cancel = true;
		}

		/// <summary>
		/// Rounds CHF amounts with Utilities.RoundAmountTo5 while roundCHFAmount is set. When
		/// rounding changes the amount the user is asked. Cancel keeps the typed amount and
		/// switches rounding off for this dialog and in the profile; OK returns the rounded value.
		/// </summary>
		private double tbBetrag1_TBBetragRoundAmount(double amount)
		{
			if (mccbWaehrungen1.Text == "CHF" && roundCHFAmount)
			{
				double dRoundedAmount = Utilities.RoundAmountTo5(amount);

				if (dRoundedAmount != amount)
				{
					MsgBoxCheck msgBoxCheck = new MsgBoxCheck();

					if (msgBoxCheck.Show("ShowRoundAmountWarning", DialogResult.OK, Strings.String104, Strings.String160, Strings.String161, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
					{
						Settings.WriteProfileBool("IxsaTro", "RoundCHFAmount", false);
						roundCHFAmount = false;
					}
					else
						amount = dRoundedAmount;
				}
			}

			return amount;
		}

		/// <summary>
		/// For CHF, the total is parsed from the amount text. If the second split amount is 0.0,
		/// the whole total goes into the first, so an unsplit booking carries the full amount.
		/// </summary>
		private void btnFibu_Click(object sender, EventArgs e)
		{
			if (mccbWaehrungen1.Text == "CHF")
			{
				double.TryParse(tbBetrag1.Text, out fibudata.dTotalBetrag);
				if (fibudata.dBetrag[1] == 0.0)
					fibudata.dBetrag[0] = fibudata.dTotalBetrag;
			}
			FibuPressed(mccbWaehrungen1.Text != "CHF", mccbWaehrungen1.Text == "CHF");
		}

		/// <summary>
		/// Fills the profile template, which defaults to "%BT - %BE1, %BE4". %ZA becomes the kind
		/// text, %KO the account (empty for credit accounting) and %BT the booking text; the
		/// address then fills its own placeholders. With booking text "Rent", the default becomes
		/// "Rent - %BE1, %BE4" before the address step.
		/// </summary>
		protected override string GetWinFibuDefaultText()
		{
			string txt = Settings.GetProfileString("IxsaTro", "WinFibuBuchungstext", "%BT - %BE1, %BE4", null);

			if (typePanel.Visible && rbZAInland.Checked)
			{
				txt = txt.Replace("%ZA", Strings.String174);
				txt = txt.Replace("%KO", string.Empty);
			}
			else
			{
				txt = txt.Replace("%ZA", Strings.String172);
				txt = txt.Replace("%KO", tbBankkonto.Text);
			}

			txt = txt.Replace("%BT", cbBookingtexts1.Text);

			return BeneficiaryAddress.ReplaceFibuDefaultText(txt);
		}

		/// <summary>
		/// Adapts the layout to the account's Type. Type 1 shows the type panel and applies the
		/// radio state. Type 2 shows the WIR picture, sets CHW and a fixed clearing, and disables
		/// the currency combo. Any other type shows the bank fields and turns a leftover CHW back
		/// into CHF.
		/// </summary>
		private void cbDebitAccounts1_AccountSelectionChanged(Account account)
		{
			// A null selection leaves the form unchanged.
			if (account == null)
				return;

			pbWir.Visible = account.Type == 2;
			typePanel.Visible = account.Type == 1;

			if (account.Type == 1)
			{
				PreparePost();
				// Returns early so the currency combo stays enabled or disabled as the radio
				// handler set it.
				return;
			}
			else if (account.Type == 2)
			{
				mccbWaehrungen1.Text = "CHW";
				lblBCNumber.Text = "8391";
			}
			else if (mccbWaehrungen1.Text == "CHW")
			{
				mccbWaehrungen1.Text = "CHF";
			}

			mccbWaehrungen1.Enabled = (account.Type != 2);

			PrepareBank();
		}

		/// <summary>
		/// Offers only accounts of the debit combo's ShowTypes, for example only WIR after the CHW
		/// branch of the Load handler, and copies account, description, address and clearing from
		/// the choice.
		/// </summary>
		private void btnAccountSearch_Click(object sender, EventArgs e)
		{
			DlgSelectInternalAccount dlg = new DlgSelectInternalAccount(this, cbDebitAccounts1.ShowTypes);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				tbBankkonto.Text = IBANFunc.DisplayFormat(dlg.SelectedAccountNr);
				lblBankkontoDescription.Text = dlg.SelectedDescription;
				lblBeneficiaryBezeichnung.Text = dlg.SelectedDescription;
				SetBeneficiaryAddress(dlg.SelectedAccountHolderAddress);
				lblBCNumber.Text = dlg.SelectedBC;
			}
		}

		#region Dispose

		/// <summary>
		/// Releases the designer components before the base dialog's resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		#endregion
		#region Private Fields

		/// <summary>
		/// Set only by the prefilling constructor; the Load handler turns an empty value into CHF.
		/// btnOK_Click uses a local variable of the same name, taken from the combo.
		/// </summary>
		private string currency = string.Empty;
		/// <summary>
		/// When non-empty, the Load handler of a new transfer loads this beneficiary instead of
		/// searching by account.
		/// </summary>
		private Guid beneficiaryId = Guid.Empty;

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(DlgAccountTransfer));
			this.tbMessage = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBMessage();
			this.lblAccount = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.mccbWaehrungen1 = new ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCurrencies();
			this.tbBetrag1 = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag();
			this.typePanel = new System.Windows.Forms.Panel();
			this.lblEigenhaendig = new System.Windows.Forms.Label();
			this.chbEigenhaendig = new System.Windows.Forms.CheckBox();
			this.label14 = new System.Windows.Forms.Label();
			this.rbZAInland = new ZalroRix.Shared.GUI.Controls.FocusedRadioButton();
			this.rbBank = new ZalroRix.Shared.GUI.Controls.FocusedRadioButton();
			this.pbWir = new System.Windows.Forms.PictureBox();
			this.lblBeneficiaryAddress = new System.Windows.Forms.Label();
			this.lblBeneficiaryBezeichnung = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.lblBankkontoDescription = new System.Windows.Forms.Label();
			this.btnAccountSearch = new System.Windows.Forms.Button();
			this.tbBankkonto = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBDictionary();
			this.lblBC = new System.Windows.Forms.Label();
			this.lblBCNumber = new System.Windows.Forms.Label();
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
			this.helpProvider.SetShowHelp(this.dtDueDate, ((bool)(resources.GetObject("dtDueDate.ShowHelp"))));
			// 
			// lblTermin
			// 
			this.helpProvider.SetShowHelp(this.lblTermin, ((bool)(resources.GetObject("lblTermin.ShowHelp"))));
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.helpProvider.SetShowHelp(this.label4, ((bool)(resources.GetObject("label4.ShowHelp"))));
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.helpProvider.SetShowHelp(this.label3, ((bool)(resources.GetObject("label3.ShowHelp"))));
			// 
			// panelES
			// 
			this.panelES.BackColor = System.Drawing.Color.White;
			this.panelES.BackgroundImage = global::ZalroRix.Shared.Core.Images.bc;
			resources.ApplyResources(this.panelES, "panelES");
			this.panelES.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelES.Controls.Add(this.lblBCNumber);
			this.panelES.Controls.Add(this.lblBeneficiaryAddress);
			this.panelES.Controls.Add(this.lblBeneficiaryBezeichnung);
			this.panelES.Controls.Add(this.pbWir);
			this.panelES.Controls.Add(this.label10);
			this.panelES.Controls.Add(this.typePanel);
			this.panelES.Controls.Add(this.lblBC);
			this.panelES.Controls.Add(this.lblAccount);
			this.panelES.Controls.Add(this.label8);
			this.panelES.Controls.Add(this.mccbWaehrungen1);
			this.panelES.Controls.Add(this.tbBetrag1);
			this.panelES.Controls.Add(this.label7);
			this.panelES.Controls.Add(this.tbMessage);
			this.helpProvider.SetShowHelp(this.panelES, ((bool)(resources.GetObject("panelES.ShowHelp"))));
			this.panelES.Controls.SetChildIndex(this.tbMessage, 0);
			this.panelES.Controls.SetChildIndex(this.label7, 0);
			this.panelES.Controls.SetChildIndex(this.tbBetrag1, 0);
			this.panelES.Controls.SetChildIndex(this.mccbWaehrungen1, 0);
			this.panelES.Controls.SetChildIndex(this.label8, 0);
			this.panelES.Controls.SetChildIndex(this.lblAccount, 0);
			this.panelES.Controls.SetChildIndex(this.lblBC, 0);
			this.panelES.Controls.SetChildIndex(this.typePanel, 0);
			this.panelES.Controls.SetChildIndex(this.label10, 0);
			this.panelES.Controls.SetChildIndex(this.pbWir, 0);
			this.panelES.Controls.SetChildIndex(this.lblBeneficiaryBezeichnung, 0);
			this.panelES.Controls.SetChildIndex(this.lblBeneficiaryAddress, 0);
			this.panelES.Controls.SetChildIndex(this.lblLastBezeichnung, 0);
			this.panelES.Controls.SetChildIndex(this.lblLastInhaber, 0);
			this.panelES.Controls.SetChildIndex(this.lblBCNumber, 0);
			// 
			// cbBookingtexts1
			// 
			resources.ApplyResources(this.cbBookingtexts1, "cbBookingtexts1");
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
			resources.ApplyResources(this.panelHeader, "panelHeader");
			// 
			// panelEbpp
			// 
			this.helpProvider.SetShowHelp(this.panelEbpp, ((bool)(resources.GetObject("panelEbpp.ShowHelp"))));
			// 
			// panelCommon
			// 
			this.panelCommon.Controls.Add(this.btnAccountSearch);
			this.panelCommon.Controls.Add(this.tbBankkonto);
			this.panelCommon.Controls.Add(this.lblBankkontoDescription);
			this.panelCommon.Controls.Add(this.label11);
			this.panelCommon.Controls.Add(this.label9);
			this.helpProvider.SetShowHelp(this.panelCommon, ((bool)(resources.GetObject("panelCommon.ShowHelp"))));
			resources.ApplyResources(this.panelCommon, "panelCommon");
			this.panelCommon.Controls.SetChildIndex(this.label9, 0);
			this.panelCommon.Controls.SetChildIndex(this.label11, 0);
			this.panelCommon.Controls.SetChildIndex(this.lblBankkontoDescription, 0);
			this.panelCommon.Controls.SetChildIndex(this.tbBankkonto, 0);
			this.panelCommon.Controls.SetChildIndex(this.btnAccountSearch, 0);
			this.panelCommon.Controls.SetChildIndex(this.label4, 0);
			this.panelCommon.Controls.SetChildIndex(this.cbBookingtexts1, 0);
			this.panelCommon.Controls.SetChildIndex(this.chbFibu, 0);
			this.panelCommon.Controls.SetChildIndex(this.label3, 0);
			this.panelCommon.Controls.SetChildIndex(this.btnFibu, 0);
			this.panelCommon.Controls.SetChildIndex(this.dtDueDate, 0);
			this.panelCommon.Controls.SetChildIndex(this.chbUseInBalance, 0);
			this.panelCommon.Controls.SetChildIndex(this.lblTermin, 0);
			this.panelCommon.Controls.SetChildIndex(this.cbDebitAccounts1, 0);
			this.panelCommon.Controls.SetChildIndex(this.label16, 0);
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
			// customPanel
			// 
			this.customPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(229)))), ((int)(((byte)(230)))));
			this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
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
			// pbWir
			// 
			this.pbWir.BackColor = System.Drawing.Color.Transparent;
			this.pbWir.Image = global::ZalroRix.Shared.Core.Images.wirlogo;
			resources.ApplyResources(this.pbWir, "pbWir");
			this.pbWir.Name = "pbWir";
			this.pbWir.TabStop = false;
			// 
			// lblBeneficiaryAddress
			// 
			resources.ApplyResources(this.lblBeneficiaryAddress, "lblBeneficiaryAddress");
			this.lblBeneficiaryAddress.BackColor = System.Drawing.Color.Transparent;
			this.lblBeneficiaryAddress.Name = "lblBeneficiaryAddress";
			this.helpProvider.SetShowHelp(this.lblBeneficiaryAddress, ((bool)(resources.GetObject("lblBeneficiaryAddress.ShowHelp"))));
			// 
			// lblBeneficiaryBezeichnung
			// 
			resources.ApplyResources(this.lblBeneficiaryBezeichnung, "lblBeneficiaryBezeichnung");
			this.lblBeneficiaryBezeichnung.BackColor = System.Drawing.Color.Transparent;
			this.lblBeneficiaryBezeichnung.Name = "lblBeneficiaryBezeichnung";
			this.helpProvider.SetShowHelp(this.lblBeneficiaryBezeichnung, ((bool)(resources.GetObject("lblBeneficiaryBezeichnung.ShowHelp"))));
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.BackColor = System.Drawing.Color.Transparent;
			this.label9.Name = "label9";
			this.helpProvider.SetShowHelp(this.label9, ((bool)(resources.GetObject("label9.ShowHelp"))));
			// 
			// label11
			// 
			resources.ApplyResources(this.label11, "label11");
			this.label11.BackColor = System.Drawing.Color.Transparent;
			this.label11.Name = "label11";
			this.helpProvider.SetShowHelp(this.label11, ((bool)(resources.GetObject("label11.ShowHelp"))));
			// 
			// lblBankkontoDescription
			// 
			resources.ApplyResources(this.lblBankkontoDescription, "lblBankkontoDescription");
			this.lblBankkontoDescription.Name = "lblBankkontoDescription";
			this.helpProvider.SetShowHelp(this.lblBankkontoDescription, ((bool)(resources.GetObject("lblBankkontoDescription.ShowHelp"))));
			// 
			// btnAccountSearch
			// 
			this.btnAccountSearch.BackColor = System.Drawing.Color.Transparent;
			this.btnAccountSearch.FlatAppearance.BorderSize = 0;
			this.btnAccountSearch.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnAccountSearch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.btnAccountSearch, "btnAccountSearch");
			this.btnAccountSearch.Image = global::ZalroRix.Shared.Core.Images.lupe;
			this.btnAccountSearch.Name = "btnAccountSearch";
			this.helpProvider.SetShowHelp(this.btnAccountSearch, ((bool)(resources.GetObject("btnAccountSearch.ShowHelp"))));
			this.btnAccountSearch.UseVisualStyleBackColor = false;
			this.btnAccountSearch.Click += new System.EventHandler(this.btnAccountSearch_Click);
			// 
			// tbBankkonto
			// 
			this.tbBankkonto.BackColor = System.Drawing.SystemColors.Window;
			this.tbBankkonto.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			resources.ApplyResources(this.tbBankkonto, "tbBankkonto");
			this.tbBankkonto.Name = "tbBankkonto";
			this.tbBankkonto.ReadOnly = true;
			this.helpProvider.SetShowHelp(this.tbBankkonto, ((bool)(resources.GetObject("tbBankkonto.ShowHelp"))));
			// 
			// lblBC
			// 
			resources.ApplyResources(this.lblBC, "lblBC");
			this.lblBC.BackColor = System.Drawing.Color.Transparent;
			this.lblBC.Name = "lblBC";
			this.helpProvider.SetShowHelp(this.lblBC, ((bool)(resources.GetObject("lblBC.ShowHelp"))));
			// 
			// lblBCNumber
			// 
			resources.ApplyResources(this.lblBCNumber, "lblBCNumber");
			this.lblBCNumber.BackColor = System.Drawing.Color.Transparent;
			this.lblBCNumber.Name = "lblBCNumber";
			this.helpProvider.SetShowHelp(this.lblBCNumber, ((bool)(resources.GetObject("lblBCNumber.ShowHelp"))));
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.HelpButton = true;
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "DlgAccountTransfer";
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.OnHelpButtonClicked);
            this.Load += new System.EventHandler(this.DlgInternerÜbertrag_Load);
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
