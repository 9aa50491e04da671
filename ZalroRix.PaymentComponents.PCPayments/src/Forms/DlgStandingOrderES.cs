/*
 * Builds a dialog for payment orders that credit a postal account, either directly or through a
 * bank to a separate beneficiary, and saves each as a standing order or as a payment list item. A
 * constructor stores the data it is given. The Load handler then fills the controls from an
 * archive entry, a payment list item, a stored order, or fresh payee lookups by id, reference or
 * account. While the user edits, the bank account handler detects CH/LI IBANs, fills the clearing
 * number and switches the layout, and the leave and search handlers pull saved payee addresses. On
 * OK, Validate runs its checks in order, then the order is saved, the payees involved are
 * refreshed and the base class closes the dialog.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.PaymentComponents.PCPayments.Managers;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;
using SELLAZA.CoreLib;
using DocHandlerInterface;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
	/// <summary>
	/// Specialises DlgStandingOrder for two addresses. plzAddress1 holds the payee, or the bank
	/// when plzAddress2 holds a beneficiary. The class overrides the amount, currency, load and
	/// booking-text hooks of the base dialog and adds its own Load and OK handlers, which
	/// InitializeComponent wires up.
	/// </summary>
	public class DlgStandingOrderES : DlgStandingOrder
	{
		/// <summary>
		/// The payment goes to the base constructor. This class only resets PaymentListId and
		/// EbppPaymentId before building its own controls.
		/// </summary>
		public DlgStandingOrderES(ZalroRix.Shared.DAL.DalUserData.Payment payment)
			: base(payment)
		{
			base.PaymentListId = Guid.Empty;
			base.EbppPaymentId = Guid.Empty;
			this.InitializeComponent();
		}

		/// <summary>
		/// Same as the payment constructor, but the base receives a create-or-update parameter
		/// object instead.
		/// </summary>
		public DlgStandingOrderES(ZalroRix.Shared.DAL.DalUserData.StandingOrderCreateOrUpdateParam createParam)
			: base(createParam)
		{
			base.PaymentListId = Guid.Empty;
			base.EbppPaymentId = Guid.Empty;
			this.InitializeComponent();
		}

		/// <summary>
		/// This opens an existing order, payment list item or archive entry by id. The load handler
		/// picks which one from the base mode flags.
		/// </summary>
		public DlgStandingOrderES(Guid paymentId, Guid paymentListId)
		{
			// The wait cursor covers only control creation. Loading the data happens later, in the
			// Load handler.
			Cursor.Current = Cursors.WaitCursor;
			this.modifiedStandingOrderId = paymentId;
			base.PaymentListId = paymentListId;
			base.EbppPaymentId = Guid.Empty;
			this.InitializeComponent();
			Cursor.Current = Cursors.Default;
			// An empty strCurrency lets tbBankkonto_TextChanged take the currency from a stored
			// payee on its first successful lookup.
			this.strCurrency = string.Empty;
		}

		/// <summary>
		/// This creates a new order from given data. A 27-character reference or a beneficiary id
		/// triggers a payee lookup on load.
		/// </summary>
		public DlgStandingOrderES(string strDebitAccount, string strAccount, double dAmount, string strCurrency, PaymentFlag flag, Guid pBeneficiaryID, string strReference, string bcNumber, string strCodeLine, bool addNewDebitAccount)
		{
			// strDebitAccount and strReference must not be null, because the Load handler reads
			// their Length when no order id or StandingOrder is present. An empty Guid id sends
			// Load into the new-order branch.
			this.modifiedStandingOrderId = Guid.Empty;
			base.PaymentListId = Guid.Empty;
			base.EbppPaymentId = Guid.Empty;
			this.InitializeComponent();
			// tbPostkonto has no TextChanged handler, so this assignment triggers no lookup here.
			// The Load handler later calls LoadBank for a non-empty postal account.
			this.tbPostkonto.Text = ESRFunc.DisplayFormatPK(strAccount);
			this.tbBetrag1.Betrag = dAmount;
			// Any currency other than CHF selects the EUR option.
			this.radioButton1.Checked = (strCurrency == "CHF");
			this.radioButton2.Checked = (strCurrency != "CHF");
			// Keeping the passed currency makes the first bank-account lookup leave the radio
			// buttons alone instead of taking the payee's currency.
			this.strCurrency = strCurrency;
			this.debitAccount = strDebitAccount;
			this.paymentFlag = flag;
			this.beneficiaryID = pBeneficiaryID;
			this.comReference = strReference;
			this.bcNumber = bcNumber;
			this.strCodeLine = strCodeLine;
			this.addNewDebitAccount = addNewDebitAccount;
		}

		/// <summary>
		/// Steps run in a fixed order: shared setup, then exactly one source of data, then layout
		/// and address-format checks. The order matters because the later checks need the filled
		/// addresses.
		/// </summary>
		private void DlgStandingOrderES_Load(object sender, EventArgs e)
		{
			// LoadPeriods runs before any LoadMask variant, and LoadMask sets
			// comboBoxPeriod.SelectedIndex.
			this.LoadPeriods();
			this.tbPostkonto.AutoCompleteCustomSource = Beneficiary.GetAutoCompleteAccounts(ZalroRix.Shared.Core.Constants.PaymentType.ES);
			// Visibility may change again later, because cbDebitAccounts1_AccountSelectionChanged
			// sets it from the selected account's type and bank.
			this.chbSalaer.Visible = UserContext.Instance.IsEnabled(Feature.Salair);
			// With fixedSalary set, the checkbox is forced on and locked. Every loader and fill
			// method below then skips it, so a stored flag can't clear it.
			if (this.fixedSalary)
			{
				this.chbSalaer.Checked = true;
				this.chbSalaer.Enabled = false;
			}
			this.lblCodeLine.Text = this.strCodeLine;
			// A non-empty id means an existing record. Archive mode is tested before payment-list
			// mode, and plain stored orders come last.
			if (this.modifiedStandingOrderId != Guid.Empty)
			{
				if (base.ArchiveMode)
				{
					this.LoadMaskArchiv();
				}
				else if (base.PaymentListMode)
				{
					this.LoadMaskPaymentList();
				}
				else
				{
					this.LoadMask();
				}
			}
			else if (this.StandingOrder != null)
			{
				this.LoadMask(this.StandingOrder);
			}
			else
			{
				// For a new order without a saved payee, use the debit account passed in.
				// Otherwise fall back to the default debit account.
				if (this.debitAccount.Length > 0)
				{
					this.cbDebitAccounts1.SelectedAccount = IBANFunc.DisplayFormat(this.debitAccount);
				}
				else
				{
					this.cbDebitAccounts1.SelectedAccount = Account.GetAccountFromID(DefaultItemFunctions.GetDefaultDebitAccount(), false);
				}
				// A beneficiary id takes precedence over a reference. Only when no id is given is
				// a reference of exactly 27 characters used for the lookup.
				if (this.beneficiaryID != Guid.Empty)
				{
					this.LoadBeneficiary(this.beneficiaryID);
				}
				else if (this.comReference.Length == 27)
				{
					this.LoadBeneficiary(this.comReference, this.bcNumber);
					// Focus goes to OK when the amount is already known, for example 150.00 passed
					// in, and to the amount box when it is 0.
					if (this.tbBetrag1.Betrag > 0.0)
					{
						this.btnOK.Select();
					}
					else
					{
						this.tbBetrag1.Select();
					}
				}
				else if (UserContext.Instance.IsEnabled(Feature.Salair) && !this.fixedSalary)
				{
					this.chbSalaer.Checked = ((this.paymentFlag & PaymentFlag.Salair) == PaymentFlag.Salair);
				}
				// The bank address is filled from the postal account as a payee. LoadBank fills
				// the booking text only when it is still empty.
				if (this.tbPostkonto.Text.Length > 0)
				{
					this.LoadBank(this.tbPostkonto.Text);
				}
			}
			// These run after the data is filled, so the height and format checks see the final
			// addresses.
			GuiUtilities.ValidateFormHeight(this);
			this.CheckAddressFormat(this.plzAddress1, this.btnIso1);
			this.CheckAddressFormat(this.plzAddress2, this.btnIso2);
		}

		/// <summary>
		/// The base parses the amount text of tbBetrag1.
		/// </summary>
		protected override double GetAmount()
		{
			return base.GetAmount(this.tbBetrag1.Text);
		}

		/// <summary>
		/// radioButton1 stands for CHF and radioButton2 for EUR. The base receives the chosen code
		/// as a string.
		/// </summary>
		protected override string GetCurrency()
		{
			return base.GetCurrency(this.radioButton1.Checked ? "CHF" : "EUR");
		}

		/// <summary>
		/// Validate must pass first. After that the order is saved, and only after a successful
		/// save are the last-used account, the payees and the account record updated and the dialog
		/// closed.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			if (!this.Validate())
			{
				return;
			}
			double betrag = 0.0;
			double.TryParse(this.tbBetrag1.Text, out betrag);
			// ES is the default type. It becomes Bank only when a beneficiary address is present
			// and the bank address is not valid.
			ZalroRix.Shared.Core.Constants.PaymentType paymentType = ZalroRix.Shared.Core.Constants.PaymentType.ES;
			string account = string.Empty;
			string benAccount;
			string bankClearing = string.Empty;
			// A valid beneficiary address in plzAddress2 means a bank payment. The first address
			// then belongs to the bank and the postal account is the bank's account. Otherwise
			// plzAddress1 is the payee and the postal account is the one credited.
			this._beneficiaryAddress = this.plzAddress2.Address;
			if (this._beneficiaryAddress == null || !this._beneficiaryAddress.IsValid(false))
			{
				this._beneficiaryAddress = this.plzAddress1.Address;
				benAccount = this.tbPostkonto.TransferFormat();
			}
			else
			{
				this._bankAddress = this.plzAddress1.Address;
				benAccount = this.tbBankkonto.Text;
				bankClearing = this.tbBC.Text;
				account = this.tbPostkonto.TransferFormat();
				// With a beneficiary but no valid bank address, the order is saved as a plain bank
				// payment instead of an inpayment slip.
				if (this._bankAddress == null || !this._bankAddress.IsValid(false))
				{
					paymentType = ZalroRix.Shared.Core.Constants.PaymentType.Bank;
				}
			}
			// The two checkboxes are combined bitwise, so with both ticked the saved flags are
			// Salair | UseInBalance.
			PaymentFlag paymentFlag = this.chbSalaer.Checked ? PaymentFlag.Salair : PaymentFlag.None;
			paymentFlag |= (this.checkBoxUseInBalance.Checked ? PaymentFlag.UseInBalance : PaymentFlag.None);
			Guid selectedAccountId = this.cbDebitAccounts1.SelectedAccountId;
			// Outside payment-list mode, the save goes through StandingOrder.UpdateStandingOrder
			// with a parameter object. An empty StandingOrderId in that object comes from the
			// new-order constructors.
			if (!base.PaymentListMode)
			{
				StandingOrderCreateOrUpdateParam standingOrderCreateOrUpdateParam = new StandingOrderCreateOrUpdateParam
				{
					StandingOrderId = this.modifiedStandingOrderId,
					PaymentType = paymentType,
					AccountId = selectedAccountId,
					Bookingtext = this.cbBookingtexts1.Text,
					Amount = this.tbBetrag1.Text.ToDecimal(0.0m),
					BenAccount = IBANFunc.TransferFormat(benAccount),
					BankBC = new int?(bankClearing.ToInteger(0)),
					Message = this.tbMessage.Text,
					Currency = this.radioButton1.Checked ? "CHF" : "EUR",
					BankAccount = account,
					Flags = new int?((int)paymentFlag),
					Abroad = new bool?(false)
				};
				// The base receives the parameter object before it is saved.
				this.UpdateStandingOrderParam(standingOrderCreateOrUpdateParam);
				// The Guid returned by the save is kept in affectedDSN and checked below.
				this.affectedDSN = StandingOrder.UpdateStandingOrder(standingOrderCreateOrUpdateParam);
			}
			else
			{
				// In payment list mode the list item opened (modifiedStandingOrderId) is saved.
				this.affectedDSN = PaymentListItem.UpdatwelleTro(this.modifiedStandingOrderId, base.PaymentListId, paymentType, selectedAccountId, null,
					this.cbBookingtexts1.Text, this._bankAddress, this._beneficiaryAddress, IBANFunc.TransferFormat(benAccount), bankClearing, account,
					string.Empty, this.radioButton1.Checked ? "CHF" : "EUR", this.tbBetrag1.Text, string.Empty, this.tbMessage.Text, paymentFlag, false,
					string.Empty, string.Empty,
					chbFibu.Checked ? fibudata.lGegenkonto.ToString() : string.Empty, chbFibu.Checked ? fibudata.lSplitkonto[0].ToString() : string.Empty);
			}
			// An empty Guid is treated as a failed save.
			if (this.affectedDSN == Guid.Empty)
			{
				// The message joins a fixed text with UserContext.Instance.LastErrorMessage. The
				// dialog stays open so the user can correct and retry.
				MessageBox.Show(string.Format("{0}\n{1}", Strings.String5, UserContext.Instance.LastErrorMessage), null, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			// The last used debit account is remembered only for new orders, not for edits.
			if (this.modifiedStandingOrderId == Guid.Empty)
			{
				// The id is written to the profile setting LastAccountUsed.
				Settings.WriteProfileString("IxsaTro", "LastAccountUsed", selectedAccountId.ToString());
			}
			// When a bank is involved, both the bank's postal account, if any, and the end
			// beneficiary are recorded as payees. Each is recorded under its own payment type.
			if (this._bankAddress != null && this._bankAddress.IsValid(false))
			{
				if (!string.IsNullOrEmpty(account))
				{
					Beneficiary.FreshUpAccount(new BeneficiaryCreateOrUpdateParam
					{
						PaymentType = ZalroRix.Shared.Core.Constants.PaymentType.ES,
						BenAccount = account,
						Currency = (this.radioButton1.Checked ? "CHF" : "EUR"),
						Date = new DateTime?(this.dateTimePickerFirstTime.Value.Date),
						Bookingtext = this.cbBookingtexts1.Text,
						BeneficiaryAddress = this._bankAddress
					});
				}
				// The end beneficiary is stored as a Bank payee with the bank account, clearing
				// number, the bank's postal account, the reference and the salary flag.
				Beneficiary.FreshUpAccount(new BeneficiaryCreateOrUpdateParam
				{
					PaymentType = ZalroRix.Shared.Core.Constants.PaymentType.Bank,
					BenAccount = benAccount,
					BankBC = bankClearing.ToInteger(0),
					BankAccount = account,
					Currency = (this.radioButton1.Checked ? "CHF" : "EUR"),
					Date = new DateTime?(this.dateTimePickerFirstTime.Value.Date),
					Bookingtext = this.cbBookingtexts1.Text,
					ComReference = this.comReference,
					BeneficiaryAddress = this._beneficiaryAddress,
					Flags = (this.chbSalaer.Checked ? PaymentFlag.Salair : PaymentFlag.None)
				});
			}
			else
			{
				// Only one payee is recorded, under the payment type chosen above, with no bank
				// postal account and no reference.
				Beneficiary.FreshUpAccount(new BeneficiaryCreateOrUpdateParam
				{
					PaymentType = paymentType,
					BenAccount = benAccount,
					BankBC = bankClearing.ToInteger(0),
					Currency = (this.radioButton1.Checked ? "CHF" : "EUR"),
					Date = new DateTime?(this.dateTimePickerFirstTime.Value.Date),
					Bookingtext = this.cbBookingtexts1.Text,
					BeneficiaryAddress = this._beneficiaryAddress,
					Flags = (this.chbSalaer.Checked ? PaymentFlag.Salair : PaymentFlag.None)
				});
			}
			Account.UpdateAccount(KindOfDB.IxsaTro, selectedAccountId, string.Empty);
			// The booking text is handed to the base along with the OK result.
			base.FinalizeDialog(DialogResult.OK, this.cbBookingtexts1.Text);
		}

		/// <summary>
		/// Programmatic assignments to tbBankkonto.Text also raise this event. The load and fill
		/// methods therefore go through the same IBAN detection and payee lookup as typing does.
		/// </summary>
		private void tbBankkonto_TextChanged(object sender, EventArgs e)
		{
			string account = this.tbBankkonto.Text;
			if (account.IndexOf(' ') > -1)
			{
				account = account.Replace(" ", "");
			}
			long clearingNumber = 0L;
			bool noIBAN = true;
			// At least 9 characters are needed, because Substring(2, 7) and Substring(0, 9) are
			// taken below.
			if (account.Length >= 9)
			{
				// Positions 2..8 of the space-stripped text hold the 7 digits that follow a
				// two-letter country code and two check digits. For example,
				// "CH9300762011623852957" gives "0076201", which parses to 76201.
				string clearingPart = account.Substring(2, 7);
				if (long.TryParse(clearingPart, out clearingNumber))
				{
					string clearingText = string.Format("{0}", clearingNumber);
					string countryCode = account.Substring(0, 2);
					// The text only counts as an IBAN when the country is CH or LI and the 7
					// digits are purely numeric. The TrimStart comparison rejects a sign or other
					// text that long.TryParse would still accept. For example, "0076201" trimmed
					// is "76201", which matches clearingNumber 76201.
					if ((countryCode == "CH" || countryCode == "LI") && clearingPart.TrimStart(new char[]
					{
						'0'
					}) == clearingText)
					{
						noIBAN = false;
						// The clearing number is refilled only when the first 9 characters change.
						// Further typing in the account part then leaves tbBC and the layout
						// alone.
						if (this.currentIBANStamm != account.Substring(0, 9))
						{
							this.currentIBANStamm = account.Substring(0, 9);
							// Positions 4..8 hold the five-digit clearing field, and its leading
							// zeros are dropped. For example, "CH9300762..." gives "00762" and
							// then "762".
							account = account.Substring(4, 5);
							account = account.TrimStart(new char[]
							{
								'0'
							});
							this.tbBC.Text = account;
							this.tbBC.ReadOnly = true;
							// Focus stays in the account box, since tbBC has just become read-only
							// and may be hidden by SetIBANModus.
							this.tbBankkonto.Focus();
							this.SetIBANModus(true);
						}
					}
				}
			}
			// Any text that isn't a CH/LI IBAN returns tbBC to manual entry and forgets the stored
			// prefix. Re-entering an IBAN then refills the clearing number.
			if (noIBAN)
			{
				this.tbBC.ReadOnly = false;
				this.currentIBANStamm = string.Empty;
				this.SetIBANModus(false);
			}
			// The lookup uses the text as shown, spaces included, not the stripped copy used for
			// IBAN detection.
			if (this.tbBankkonto.Text.Length > 0)
			{
				Beneficiary beneficiaryFromAccount = Beneficiary.GetBeneficiaryFromAccount(this.tbBankkonto.Text, DebitAccountType.All, ZalroRix.Shared.Core.Constants.PaymentType.Bank);
				// Convert works on the beneficiary by reference and may replace it. The address is
				// used only when it returns true.
				if (beneficiaryFromAccount != null && BeneficiaryAddressConversionManager.Convert(beneficiaryFromAccount.BeneficiaryID.Value, ref beneficiaryFromAccount))
				{
					this.plzAddress2.Address = beneficiaryFromAccount.GetBeneficiaryAddress();
					// A currency passed in by the constructor wins over the saved payee's currency
					// once, because it is cleared after the first lookup. Later lookups may then
					// set the currency from the payee.
					if (string.IsNullOrEmpty(this.strCurrency))
					{
						this.radioButton1.Checked = (beneficiaryFromAccount.Currency == "CHF");
						this.radioButton2.Checked = (beneficiaryFromAccount.Currency != "CHF");
						// This return skips clearing strCurrency, which is already empty on this
						// path.
						return;
					}
					this.strCurrency = string.Empty;
				}
			}
		}

		/// <summary>
		/// Only an IBAN classed as convertible is reformatted. The new text raises TextChanged
		/// again, so the IBAN check runs once more. FillBankBeneficiary also calls this handler
		/// directly.
		/// </summary>
		private void tbBankkonto_Leave(object sender, EventArgs e)
		{
			if (IBANFunc.IsIBAN(this.tbBankkonto.Text, true) == IBANType.ConvertibleIBAN)
			{
				this.tbBankkonto.Text = IBANFunc.DisplayFormat(this.tbBankkonto.Text);
			}
		}

		/// <summary>
		/// The search opens with the ES payees, sorted by account and prefilled with the current
		/// postal account. Cancelling leaves every field unchanged.
		/// </summary>
		private void btnPostkontoSearch_Click(object sender, EventArgs e)
		{
			DlgSelectHolder dlgSelectHolder = new DlgSelectHolder(ZalroRix.Shared.Core.Constants.PaymentType.ES, this.tbPostkonto.Text, DlgSelectHolder.SortType.Account);
			if (dlgSelectHolder.ShowDialog() == DialogResult.OK)
			{
				this.FillPostBeneficiary(dlgSelectHolder.Holder);
			}
		}

		/// <summary>
		/// The search starts from the name, or the first address line, of plzAddress1. Cancelling
		/// returns focus to that address box.
		/// </summary>
		private void btnPostAddrSearch_Click(object sender, EventArgs e)
		{
			DlgSelectHolder dlgSelectHolder = new DlgSelectHolder(ZalroRix.Shared.Core.Constants.PaymentType.ES, this.plzAddress1.Address.GetNameOrAddressLine1(), DlgSelectHolder.SortType.Name);
			if (dlgSelectHolder.ShowDialog() == DialogResult.OK)
			{
				this.FillPostBeneficiary(dlgSelectHolder.Holder);
				return;
			}
			this.plzAddress1.Focus();
		}

		/// <summary>
		/// All five search buttons share this handler and OnMouseLeaveSearch for the hand cursor.
		/// </summary>
		private void OnMouseEnterSearch(object sender, EventArgs e)
		{
			base.Cursor = Cursors.Hand;
		}

		private void OnMouseLeaveSearch(object sender, EventArgs e)
		{
			base.Cursor = Cursors.Default;
		}

		/// <summary>
		/// This searches Bank payees by the beneficiary's name. A chosen holder fills the bank side
		/// and moves on to the amount.
		/// </summary>
		private void btnBankAddrSearch_Click(object sender, EventArgs e)
		{
			DlgSelectHolder dlgSelectHolder = new DlgSelectHolder(ZalroRix.Shared.Core.Constants.PaymentType.Bank, this.plzAddress2.Address.GetNameOrAddressLine1(), DlgSelectHolder.SortType.Name);
			if (dlgSelectHolder.ShowDialog() == DialogResult.OK)
			{
				this.FillBankBeneficiary(dlgSelectHolder.Holder);
				this.tbBetrag1.Select();
				return;
			}
			this.plzAddress2.Focus();
		}

		/// <summary>
		/// Works like the address search, but sorts by account and starts from the bank account
		/// text.
		/// </summary>
		private void btnBankAccountSearch_Click(object sender, EventArgs e)
		{
			DlgSelectHolder dlgSelectHolder = new DlgSelectHolder(ZalroRix.Shared.Core.Constants.PaymentType.Bank, this.tbBankkonto.Text, DlgSelectHolder.SortType.Account);
			if (dlgSelectHolder.ShowDialog() == DialogResult.OK)
			{
				this.FillBankBeneficiary(dlgSelectHolder.Holder);
				this.tbBetrag1.Focus();
				return;
			}
			this.tbBankkonto.Focus();
		}

		/// <summary>
		/// A chosen entry sets both the clearing number and the bank address in plzAddress1. Focus
		/// then goes to the beneficiary address when it is not yet valid, otherwise to the amount.
		/// </summary>
		private void btnBCSearch_Click(object sender, EventArgs e)
		{
			DlgSelectBC dlgSelectBC = new DlgSelectBC(this.tbBC.Text);
			if (dlgSelectBC.ShowDialog() == DialogResult.OK)
			{
				this.tbBC.Text = dlgSelectBC.EntryBC;
				this.plzAddress1.Address = dlgSelectBC.BankAddress;
				if (!this.plzAddress2.Address.IsValid(false))
				{
					this.plzAddress2.Focus();
					return;
				}
				this.tbBetrag1.Focus();
				return;
			}
			else
			{
				this.tbBC.Focus();
			}
		}

		/// <summary>
		/// The lookup runs only while plzAddress1 is not valid, so an address the user typed is
		/// never overwritten. When a payee is found, its currency is applied unconditionally.
		/// </summary>
		private void tbPostkonto_Leave(object sender, EventArgs e)
		{
			if (this.tbPostkonto.Text.Length > 0 && !this.plzAddress1.Address.IsValid(false))
			{
				Beneficiary beneficiaryFromAccount = Beneficiary.GetBeneficiaryFromAccount(this.tbPostkonto.Text, DebitAccountType.All, ZalroRix.Shared.Core.Constants.PaymentType.ES);
				if (beneficiaryFromAccount != null && BeneficiaryAddressConversionManager.Convert(beneficiaryFromAccount.BeneficiaryID.Value, ref beneficiaryFromAccount))
				{
					this.plzAddress1.Address = beneficiaryFromAccount.GetBeneficiaryAddress();
					this.radioButton1.Checked = (beneficiaryFromAccount.Currency == "CHF");
					this.radioButton2.Checked = (beneficiaryFromAccount.Currency != "CHF");
				}
			}
		}

		/// <summary>
		/// Ctrl+Enter in each of the three account boxes triggers the matching search button's
		/// Click handler.
		/// </summary>
		private void tbPostkonto_CtrlEnterPressed()
		{
			this.btnPostkontoSearch.PerformClick();
		}

		private void tbBankkonto_CtrlEnterPressed()
		{
			this.btnBankAccountSearch.PerformClick();
		}

		private void tbBC_CtrlEnterPressed()
		{
			this.btnBCSearch.PerformClick();
		}

		/// <summary>
		/// The payee is read by primary key from the IxsaTro database. A missing record leaves the
		/// form untouched.
		/// </summary>
		private void LoadBeneficiary(Guid beneficiaryID)
		{
			Beneficiary beneficiary = new Beneficiary(KindOfDB.IxsaTro);
			if (beneficiary.LoadByPrimaryKey(beneficiaryID))
			{
				this.LoadBeneficiaryData(beneficiary);
			}
		}

		/// <summary>
		/// Order of lookups: first by reference, then by the account derived from reference and
		/// clearing number, then by that account converted. When all three fail, the derived
		/// account is only put into the bank account box.
		/// </summary>
		private void LoadBeneficiary(string comReference, string bcNumber)
		{
			if (!string.IsNullOrEmpty(bcNumber))
			{
				// The clearing number and the bank's name, post code and town from the clearing
				// table are filled first, before and independent of whether a payee is found.
				this.tbBC.Text = bcNumber;
				BankClearingEntry bankFromBC = BankClearing.Instance.GetBankFromBC(bcNumber);
				if (bankFromBC != null)
				{
					this.plzAddress1.Address = new StructuredAddress
					{
						Name = bankFromBC.Bankinstitut,
						PostCode = bankFromBC.Plz,
						TownName = bankFromBC.Ort
					};
				}
			}
			Beneficiary beneficiary = Beneficiary.GetBeneficiaryFromComReferenceES(comReference);
			if (beneficiary == null)
			{
				string transformedAccount = string.Empty;
				// The account is derived from the reference and the clearing number. Unless the
				// tool answers Converted, no further lookup happens.
				if (IBANToolInterface.TransformToAccount(comReference, bcNumber, out transformedAccount) == IBANToolInterface.IBANToolResponse.IbanConv_Converted)
				{
					beneficiary = Beneficiary.GetBeneficiaryFromAccount(transformedAccount, DebitAccountType.None, ZalroRix.Shared.Core.Constants.PaymentType.All);
					if (beneficiary == null)
					{
						string convertedAccount = transformedAccount;
						if (IBANToolInterface.ConvertAccount(ref convertedAccount, bcNumber) == IBANToolInterface.IBANToolResponse.IbanConv_Converted)
						{
							beneficiary = Beneficiary.GetBeneficiaryFromAccount(convertedAccount, DebitAccountType.None, ZalroRix.Shared.Core.Constants.PaymentType.All);
							if (beneficiary == null)
							{
								// The derived account is written only after ConvertAccount
								// succeeds and its lookup also finds nothing. If ConvertAccount
								// fails, the bank account box stays unchanged.
								this.tbBankkonto.Text = transformedAccount;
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
		/// Fills the beneficiary side of the form from a stored payee. Setting tbBankkonto.Text
		/// raises tbBankkonto_TextChanged, which may switch to IBAN mode and look up the payee
		/// again.
		/// </summary>
		private void LoadBeneficiaryData(Beneficiary ben)
		{
			if (ben != null && BeneficiaryAddressConversionManager.Convert(ben.BeneficiaryID.Value, ref ben))
			{
				this.plzAddress2.Address = ben.GetBeneficiaryAddress();
				// The clearing number comes from the account itself or from the stored clearing
				// value, via Payment.ClearingFromAccountOrDatabase.
				this.tbBC.Text = Payment.ClearingFromAccountOrDatabase(ben.BenAccount, ben.BankBC);
				this.tbBankkonto.Text = IBANFunc.DisplayFormat(ben.BenAccount);
				this.cbBookingtexts1.Text = ben.Bookingtext;
				// Only a 9-character bank postal account is shown. The text is set only when
				// formatting succeeds.
				if (ben.BankAccount.Length == 9)
				{
					string account = ben.BankAccount;
					if (ESRFunc.DisplayFormatPK(ref account))
					{
						this.tbPostkonto.Text = account;
					}
				}
				// Bit 1 of the flag field is the salary flag, the same bit tested in the LoadMask
				// variants.
				if (UserContext.Instance.IsEnabled(Feature.Salair) && !this.fixedSalary && (Utilities.GetSafeInt(ben.Flag) & 1) == 1)
				{
					// A set bit ticks the checkbox, but this method never unticks it.
					this.chbSalaer.Checked = true;
				}
			}
		}

		/// <summary>
		/// The postal account is looked up as an ES payee and its address goes into plzAddress1.
		/// </summary>
		private void LoadBank(string strKonto)
		{
			Beneficiary beneficiaryFromAccount = Beneficiary.GetBeneficiaryFromAccount(strKonto, DebitAccountType.All, ZalroRix.Shared.Core.Constants.PaymentType.ES);
			if (beneficiaryFromAccount != null && BeneficiaryAddressConversionManager.Convert(beneficiaryFromAccount.BeneficiaryID.Value, ref beneficiaryFromAccount))
			{
				this.plzAddress1.Address = beneficiaryFromAccount.GetBeneficiaryAddress();
				if (this.cbBookingtexts1.Text.Length == 0)
				{
					this.cbBookingtexts1.Text = beneficiaryFromAccount.Bookingtext;
				}
			}
		}

		/// <summary>
		/// If the order can't be loaded, the form keeps its empty defaults.
		/// </summary>
		private void LoadMask()
		{
			StandingOrder standingOrder = StandingOrder.Get(this.modifiedStandingOrderId);
			if (standingOrder.Query.Load())
			{
				this.LoadMask(standingOrder);
			}
		}

		protected override void LoadMask(StandingOrder standingOrder)
		{
			if (standingOrder == null)
			{
				throw new ArgumentNullException("standingOrder");
			}
			// AccountId and Active are read through .Value, so a stored order needs both set.
			Guid accountId = standingOrder.AccountId.Value;
			string accountFromID = Account.GetAccountFromID(accountId, true);
			// The combo is filled before both the display text and the id are selected.
			this.cbDebitAccounts1.FillCombo();
			this.cbDebitAccounts1.SelectedAccount = accountFromID;
			this.cbDebitAccounts1.SelectedAccountId = accountId;
			if (standingOrder.FirstTime != null)
			{
				this.dateTimePickerFirstTime.Text = standingOrder.FirstTime.Value.ToShortDateString();
			}
			if (standingOrder.LastTime != null)
			{
				this.dateTimePickerLastTime.Text = standingOrder.LastTime.Value.ToShortDateString();
				// Invalidate repaints the checkbox after its state changes in code.
				this.checkBoxLastTime.Checked = true;
				this.checkBoxLastTime.Invalidate();
			}
			else
			{
				this.checkBoxLastTime.Checked = false;
				this.checkBoxLastTime.Invalidate();
			}
			if (standingOrder.LastPer != null)
			{
				this.lbTxtLastPer.Text = standingOrder.LastPer.Value.ToShortDateString();
			}
			if (standingOrder.NextPer != null)
			{
				this.lbTxtNextPer.Text = standingOrder.NextPer.Value.ToShortDateString();
			}
			// The stored period is mapped to a combo index by Period.GetIndex.
			int index = Period.GetIndex(standingOrder.Period);
			this.comboBoxPeriod.SelectedIndex = index;
			this.checkBoxActive.Checked = standingOrder.Active.Value;
			// Bit 64 of the flag field marks use in balance, matching PaymentFlag.UseInBalance as
			// set on save.
			this.checkBoxUseInBalance.Checked = ((Utilities.GetSafeInt(standingOrder.Flag) & 64) == 64);
			this.tbDescription.Text = standingOrder.Description;
			this.cbBookingtexts1.Text = standingOrder.Bookingtext;
			if (UserContext.Instance.IsEnabled(Feature.Salair) && !this.fixedSalary)
			{
				this.chbSalaer.Checked = (standingOrder.Flag != null && (standingOrder.Flag.Value & 1) == 1);
			}
			// A stored order without a valid bank address is a direct postal payment, so its
			// BenAccount is the postal account. With a bank address, the postal account sits in
			// BankAccount instead.
			if (!standingOrder.GetBankAddress().IsValid(false))
			{
				this.plzAddress1.Address = standingOrder.GetBeneficiaryAddress();
				string account = standingOrder.BenAccount;
				if (ESRFunc.DisplayFormatPK(ref account))
				{
					this.tbPostkonto.Text = account;
				}
			}
			else
			{
				string account = standingOrder.BankAccount;
				if (ESRFunc.DisplayFormatPK(ref account))
				{
					this.tbPostkonto.Text = account;
				}
				this.tbBankkonto.Text = IBANFunc.DisplayFormat(standingOrder.BenAccount);
				this.tbBC.Text = Payment.ClearingFromAccountOrDatabase(standingOrder.BenAccount, standingOrder.BankBC);
				this.plzAddress1.Address = standingOrder.GetBankAddress();
				this.plzAddress2.Address = standingOrder.GetBeneficiaryAddress();
			}
			this.radioButton1.Checked = (standingOrder.Currency == "CHF");
			this.radioButton2.Checked = (standingOrder.Currency != "CHF");
			this.tbBetrag1.Betrag = Convert.ToDouble(standingOrder.Amount);
			this.tbMessage.Text = standingOrder.Message;
		}

		/// <summary>
		/// Loads the payment list item whose PaymentListItemId equals modifiedStandingOrderId.
		/// Unlike LoadMask, it sets no dates, period, active state, description or use-in-balance
		/// flag.
		/// </summary>
		private void LoadMaskPaymentList()
		{
			VWPaymentListItem vwpaymentListItem = new VWPaymentListItem(KindOfDB.IxsaTro);
			vwpaymentListItem.Query.Where(new object[]
			{
				vwpaymentListItem.Query.PaymentListItemId.Equal(this.modifiedStandingOrderId)
			});
			if (vwpaymentListItem.Query.Load())
			{
				// The debit account is selected by its number text, not by id.
				this.cbDebitAccounts1.SelectedAccount = vwpaymentListItem.Number;
				this.cbBookingtexts1.Text = vwpaymentListItem.Bookingtext;
				if (UserContext.Instance.IsEnabled(Feature.Salair) && !this.fixedSalary)
				{
					this.chbSalaer.Checked = (vwpaymentListItem.Flag != null && (vwpaymentListItem.Flag.Value & 1) == 1);
				}
				// This uses the same split as LoadMask. With no valid bank address, BenAccount is
				// the postal account. Otherwise the postal account is in BankAccount and
				// BenAccount is the bank account.
				if (!vwpaymentListItem.GetBankAddress().IsValid(false))
				{
					this.plzAddress1.Address = vwpaymentListItem.GetBeneficiaryAddress();
					string account = vwpaymentListItem.BenAccount;
					if (ESRFunc.DisplayFormatPK(ref account))
					{
						this.tbPostkonto.Text = account;
					}
				}
				else
				{
					this.plzAddress1.Address = vwpaymentListItem.GetBankAddress();
					this.plzAddress2.Address = vwpaymentListItem.GetBeneficiaryAddress();
					string account = vwpaymentListItem.BankAccount;
					if (ESRFunc.DisplayFormatPK(ref account))
					{
						this.tbPostkonto.Text = account;
					}
					this.tbBankkonto.Text = IBANFunc.DisplayFormat(vwpaymentListItem.BenAccount);
					this.tbBC.Text = Payment.ClearingFromAccountOrDatabase(vwpaymentListItem.BenAccount, vwpaymentListItem.BankBC);
				}
				this.radioButton1.Checked = (vwpaymentListItem.Currency == "CHF");
				this.radioButton2.Checked = (vwpaymentListItem.Currency != "CHF");
				this.tbBetrag1.Betrag = Convert.ToDouble(vwpaymentListItem.Amount);
				this.tbMessage.Text = vwpaymentListItem.Message;
			}
		}

		/// <summary>
		/// Loads the archive entry by primary key and fills the same fields as the payment-list
		/// loader. A null result leaves the form unchanged.
		/// </summary>
		private void LoadMaskArchiv()
		{
			VWArchiv vwarchiv = VWArchiv.LoadByPrimaryKey(this.modifiedStandingOrderId);
			if (vwarchiv != null)
			{
				this.cbDebitAccounts1.SelectedAccount = vwarchiv.Number;
				this.cbBookingtexts1.Text = vwarchiv.Bookingtext;
				if (UserContext.Instance.IsEnabled(Feature.Salair) && !this.fixedSalary)
				{
					this.chbSalaer.Checked = (vwarchiv.Flag != null && (vwarchiv.Flag.Value & 1) == 1);
				}
				if (!vwarchiv.GetBankAddress().IsValid(false))
				{
					this.plzAddress1.Address = vwarchiv.GetBeneficiaryAddress();
					string account = vwarchiv.BenAccount;
					if (ESRFunc.DisplayFormatPK(ref account))
					{
						this.tbPostkonto.Text = account;
					}
				}
				else
				{
					this.plzAddress1.Address = vwarchiv.GetBankAddress();
					this.plzAddress2.Address = vwarchiv.GetBeneficiaryAddress();
					string account = vwarchiv.BankAccount;
					if (ESRFunc.DisplayFormatPK(ref account))
					{
						this.tbPostkonto.Text = account;
					}
					this.tbBankkonto.Text = IBANFunc.DisplayFormat(vwarchiv.BenAccount);
					this.tbBC.Text = Payment.ClearingFromAccountOrDatabase(vwarchiv.BenAccount, vwarchiv.BankBC);
				}
				this.radioButton1.Checked = (vwarchiv.Currency == "CHF");
				this.radioButton2.Checked = (vwarchiv.Currency != "CHF");
				this.tbBetrag1.Betrag = Convert.ToDouble(vwarchiv.Amount);
				this.tbMessage.Text = vwarchiv.Message;
			}
		}

		/// <summary>
		/// Checks run in order, and the first failure shows a balloon on the offending field and
		/// returns false. An empty bank account means a postal payment, so the payee address then
		/// needs at least 2 lines.
		/// </summary>
		private bool Validate()
		{
			bool isPostBank = false;
			// The base checks shared fields first. Any failure there stops before the fields of
			// this form are checked.
			if (!this.ValidateCommonData())
			{
				return false;
			}
			string message;
			if (!this.tbPostkonto.Validate(out message))
			{
				Balloon.Instance.ShowBalloonMessage(this, message, this.tbPostkonto, true);
				return false;
			}
			// After the check above this always succeeds. A postal account found in the clearing
			// table belongs to a bank, so the first address is filled from the table and locked. A
			// missing country code defaults to CH.
			if (this.tbPostkonto.Validate(out message))
			{
				// The postal account is searched in the Postkonto column of the bank clearing
				// table.
				DataRow dataRow = DataTables.Find(new BankClearing().GetDataTableBankClearing(), "Postkonto", this.tbPostkonto.Text);
				if (dataRow != null)
				{
					isPostBank = true;
					object postAccount = dataRow["Postkonto"];
					string bankName = dataRow["Bankinstitut"] as string;
					string postCode = dataRow["Plz"] as string;
					string townName = dataRow["Ort"] as string;
					string countryCode = dataRow["Landcode"] as string;
					StructuredAddress address = new StructuredAddress
					{
						Name = (string.IsNullOrWhiteSpace(bankName) ? string.Empty : bankName),
						PostCode = (string.IsNullOrWhiteSpace(postCode) ? string.Empty : postCode),
						TownName = (string.IsNullOrWhiteSpace(townName) ? string.Empty : townName),
						CountryCode = (string.IsNullOrWhiteSpace(countryCode) ? "CH" : countryCode)
					};
					this.plzAddress1.Address = address;
				}
				// The lock is recomputed on each validation. Changing to a postal account that is
				// not in the table unlocks plzAddress1 on the next OK.
				if (isPostBank)
				{
					this.plzAddress1.Enabled = false;
				}
				else
				{
					this.plzAddress1.Enabled = true;
				}
			}
			// Bank payments are refused when EUR is selected.
			if (this.tbBankkonto.Text.Length != 0)
			{
				if (this.radioButton2.Checked)
				{
					Balloon.Instance.ShowBalloonMessage(this, Strings.String201, this.tbBankkonto, true);
					return false;
				}
			}
			else
			{
				// An empty bank account means a postal payment, so at least 2 lines are needed in
				// plzAddress1.
				if (this.plzAddress1.Address.LineCount() < 2)
				{
					Balloon.Instance.ShowBalloonMessage(this, Strings.String34, this.plzAddress1, true);
					return false;
				}
				if (!this.tbPostkonto.Validate(out message))
				{
					Balloon.Instance.ShowBalloonMessage(this, message, this.tbPostkonto, true);
					return false;
				}
			}
			// The next three checks keep the bank side complete. A beneficiary address needs both
			// a bank account and a clearing number, and a bank account needs a beneficiary
			// address.
			if (this.tbBankkonto.Text.Length == 0 && this.plzAddress2.Address.LineCount() > 0)
			{
				Balloon.Instance.ShowBalloonMessage(this, Strings.String35, this.tbBankkonto, true);
				return false;
			}
			if (this.tbBC.Text.Length == 0 && this.plzAddress2.Address.LineCount() > 0)
			{
				Balloon.Instance.ShowBalloonMessage(this, Strings.String36, this.tbBC, true);
				return false;
			}
			if (this.tbBankkonto.Text.Length > 0 && this.plzAddress2.Address.LineCount() == 0)
			{
				Balloon.Instance.ShowBalloonMessage(this, Strings.String37, this.plzAddress2, true);
				return false;
			}
			// A beneficiary address of a single line is incomplete and is rejected.
			if (this.plzAddress2.Address.LineCount() == 1)
			{
				Balloon.Instance.ShowBalloonMessage(this, Strings.String38, this.plzAddress2, true);
				return false;
			}
			if (this.tbBankkonto.Text.Length > 0)
			{
				// A successful online conversion still returns false. The converted IBAN stays in
				// the box and the user must press OK again. Responses not listed here fall through
				// to the remaining checks.
				if (BankFeature.IBANConverterForCredit(Account.GetBcFromAccount(KindOfDB.IxsaTro, this.cbDebitAccounts1.SelectedAccountId)))
				{
					string account;
					// Which converter runs depends on whether the bank behind the selected debit
					// account supports the online IBAN converter for credits.
					switch (IBANToolDialogInterface.IBAN_Convert(this.tbBankkonto.Text, this.tbBC.Text, out account, true))
					{
					case IBANToolInterface.IBANToolResponse.IbanConv_Converted:
						this.tbBankkonto.Text = IBANFunc.DisplayFormat(account);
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
					}
				}
				else
				{
					switch (IBANFunc.IsIBAN(this.tbBankkonto.Text, true))
					{
					case IBANType.ConvertibleIBAN:
						this.tbBankkonto.Text = IBANFunc.DisplayFormat(this.tbBankkonto.Text);
						// A convertible IBAN is shown in display format and the clearing, amount
						// and message checks below still apply.
						break;
					case IBANType.NotIBAN:
						Balloon.Instance.ShowBalloonMessage(this, Strings.String223, this.tbBankkonto, true);
						return false;
					case IBANType.Unknown:
						Balloon.Instance.ShowBalloonMessage(this, Strings.String55, this.tbBankkonto, true);
						return false;
					}
				}
			}
			// This uses the non-short-circuit &. Both sides are plain booleans, so the result is
			// the same as &&.
			if (this.tbBC.Text == "9000" & isPostBank)
			{
				Balloon.Instance.ShowBalloonMessage(this, Strings.String217, this.tbBankkonto, true);
				return false;
			}
			// A zero amount is allowed only in payment-list mode.
			if (!base.PaymentListMode && this.tbBetrag1.Betrag == 0.0)
			{
				Balloon.Instance.ShowBalloonMessage(this, Strings.String39, this.tbBetrag1, true);
				return false;
			}
			// The payment message is capped at 120 characters.
			if (this.tbMessage.Text.Length > 120)
			{
				Balloon.Instance.ShowBalloonMessage(this, Strings.String40, this.tbMessage, true);
				return false;
			}
			return true;
		}

		/// <summary>
		/// In IBAN mode the account box widens to cover the clearing number box, and that box and
		/// its search button are hidden. Leaving IBAN mode restores the width to 114.
		/// </summary>
		private void SetIBANModus(bool bNewModus)
		{
			// The early return skips resizing when the mode is unchanged, so repeated TextChanged
			// events don't move the button again.
			if (bNewModus == this.ibanModus)
			{
				return;
			}
			this.ibanModus = bNewModus;
			if (this.ibanModus)
			{
				// The new width reaches the right edge of tbBC. For example, tbBankkonto at x=100
				// with tbBC at x=230 and width 60 gives 230 + 60 - 100 = 190.
				this.tbBankkonto.Size = new Size(this.tbBC.Location.X + this.tbBC.Size.Width - this.tbBankkonto.Location.X, this.tbBankkonto.Size.Height);
			}
			else
			{
				this.tbBankkonto.Size = new Size(114, this.tbBankkonto.Size.Height);
			}
			// The search button is kept next to the right edge of the account box in both modes.
			this.btnBankAccountSearch.Location = new Point(this.tbBankkonto.Location.X + this.tbBankkonto.Size.Width, this.btnBankAccountSearch.Location.Y);
			this.btnBCSearch.Visible = !this.ibanModus;
			this.tbBC.Visible = !this.ibanModus;
		}

		/// <summary>
		/// Fills the direct postal payee, that is plzAddress1 and the postal account, from a holder
		/// chosen in the search. A booking text the user already typed is kept.
		/// </summary>
		private void FillPostBeneficiary(Beneficiary ben)
		{
			if (ben != null && BeneficiaryAddressConversionManager.Convert(ben.BeneficiaryID.Value, ref ben))
			{
				this.plzAddress1.Address = ben.GetBeneficiaryAddress();
				string account = ben.BenAccount;
				if (ESRFunc.DisplayFormatPK(ref account))
				{
					this.tbPostkonto.Text = account;
				}
				if (this.cbBookingtexts1.Text.Length == 0)
				{
					this.cbBookingtexts1.Text = ben.Bookingtext;
				}
			}
			// This block reads ben.Currency even when ben is null, so a null holder throws here.
			if (!this.plzAddress2.Address.IsValid(false) && this.tbBetrag1.Betrag == 0.0)
			{
				this.radioButton1.Checked = (ben.Currency == "CHF");
				this.radioButton2.Checked = (ben.Currency != "CHF");
			}
		}

		/// <summary>
		/// Fills the bank side from a chosen Bank payee, then the bank's own postal account and its
		/// ES payee address. The Leave handler is called directly so a convertible IBAN is shown
		/// formatted, and the selection is cleared afterwards.
		/// </summary>
		private void FillBankBeneficiary(Beneficiary ben)
		{
			if (ben != null && BeneficiaryAddressConversionManager.Convert(ben.BeneficiaryID.Value, ref ben))
			{
				this.plzAddress2.Address = ben.GetBeneficiaryAddress();
				this.tbBC.Text = Payment.ClearingFromAccountOrDatabase(ben.BenAccount, ben.BankBC);
				this.tbBankkonto.Text = IBANFunc.DisplayFormat(ben.BenAccount);
				this.tbBankkonto_Leave(this.tbBankkonto, new EventArgs());
				this.tbBankkonto.SelectionStart = 0;
				this.tbBankkonto.SelectionLength = 0;
				if (ben.BankAccount.Length > 0)
				{
					this.tbPostkonto.Text = ESRFunc.DisplayFormatPK(ben.BankAccount);
					Beneficiary beneficiaryFromAccount = Beneficiary.GetBeneficiaryFromAccount(ben.BankAccount, DebitAccountType.All, ZalroRix.Shared.Core.Constants.PaymentType.ES);
					if (beneficiaryFromAccount != null && BeneficiaryAddressConversionManager.Convert(beneficiaryFromAccount.BeneficiaryID.Value, ref beneficiaryFromAccount))
					{
						this.plzAddress1.Address = beneficiaryFromAccount.GetBeneficiaryAddress();
					}
				}
			}
			// This is outside the null check, so a null ben throws here.
			if (this.cbBookingtexts1.Text.Length == 0 && ben.Bookingtext.Length > 0)
			{
				this.cbBookingtexts1.Text = ben.Bookingtext;
			}
			if (UserContext.Instance.IsEnabled(Feature.Salair) && !this.fixedSalary)
			{
				// Unlike LoadBeneficiaryData, this sets the checkbox both on and off from the
				// payee's flag.
				this.chbSalaer.Checked = ((Payment.GetPaymentFlag(ben.Flag) & PaymentFlag.Salair) == PaymentFlag.Salair);
			}
			// The payee's currency applies only while the amount is still 0, so a currency chosen
			// alongside an amount stays.
			if (this.tbBetrag1.Betrag == 0.0)
			{
				this.radioButton1.Checked = (ben.Currency == "CHF");
				this.radioButton2.Checked = (ben.Currency != "CHF");
			}
		}

		/// <summary>
		/// CHF amounts are rounded to 5 through Utilities.RoundAmountTo5. If the user cancels the
		/// warning, rounding is switched off and the setting is saved, and the amount is kept
		/// unrounded.
		/// </summary>
		private double tbBetrag1_TBBetragRoundAmount(double amount)
		{
			if (this.radioButton1.Checked && this.roundCHFAmount)
			{
				double rounded = Utilities.RoundAmountTo5(amount);
				// The warning appears only when rounding changes the amount. Once the user
				// cancels, roundCHFAmount stays false and this dialog does no further rounding.
				// EUR amounts are never rounded.
				if (rounded != amount && new MsgBoxCheck().Show("ShowRoundAmountWarning", DialogResult.OK, Strings.String104, Strings.String160, Strings.String161, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
				{
					Settings.WriteProfileBool("IxsaTro", "RoundCHFAmount", false);
					this.roundCHFAmount = false;
				}
				else
				{
					amount = rounded;
				}
			}
			return amount;
		}

		protected override string GetWinFibuDefaultText()
		{
			// Placeholders: %ZA, %BT for the booking text, and %KO for the account. The bank
			// account is used when one is entered, otherwise the postal account. Address
			// placeholders come from the beneficiary address, falling back to the first address.
			string text = Settings.GetProfileString("IxsaTro", "WinFibuBuchungstext", "%BT - %BE1, %BE4", null, false);
			text = text.Replace("%ZA", Strings.String214);
			text = text.Replace("%BT", this.cbBookingtexts1.Text);
			AddressBase address = this.plzAddress2.Address;
			if (!address.IsValid(false))
			{
				address = this.plzAddress1.Address;
			}
			text = address.ReplaceFibuDefaultText(text);
			if (this.tbBankkonto.Text.Length > 0)
			{
				text = text.Replace("%KO", this.tbBankkonto.Text);
			}
			else
			{
				text = text.Replace("%KO", this.tbPostkonto.Text);
			}
			return text;
		}

		/// <summary>
		/// A null account leaves the salary checkbox's visibility alone. The address formats are
		/// still rechecked on every change.
		/// </summary>
		private void cbDebitAccounts1_AccountSelectionChanged(Account account)
		{
			if (UserContext.Instance.IsEnabled(Feature.Salair) && account != null)
			{
				int? type = account.Type;
				// The salary option is shown for account type 0, or for a bank that supports
				// pain.001.
				if ((type.GetValueOrDefault() == 0 && type != null) || BankFeature.Pain001Supported(account.Bc))
				{
					this.chbSalaer.Visible = true;
				}
				else
				{
					this.chbSalaer.Visible = false;
				}
			}
			this.CheckAddressFormat(this.plzAddress1, this.btnIso1);
			this.CheckAddressFormat(this.plzAddress2, this.btnIso2);
		}

		/// <summary>
		/// Each radio button reacts only when it becomes checked. The unchecking event of the other
		/// button changes nothing, so the panel image is set once per switch.
		/// </summary>
		private void radioButton2_CheckedChanged(object sender, EventArgs e)
		{
			if (this.radioButton2.Checked)
			{
				this.panelES.BackgroundImage = ZalroRix.Shared.Core.Images.eures;
			}
		}

		private void radioButton1_CheckedChanged(object sender, EventArgs e)
		{
			if (this.radioButton1.Checked)
			{
				this.panelES.BackgroundImage = ZalroRix.Shared.Core.Images.chfes;
			}
		}

		/// <summary>
		/// Both address boxes recheck their format, and the matching ISO button, when focus leaves.
		/// </summary>
		private void plzAddress1_Leave(object sender, EventArgs e)
		{
			this.CheckAddressFormat(this.plzAddress1, this.btnIso1);
		}

		private void plzAddress2_Leave(object sender, EventArgs e)
		{
			this.CheckAddressFormat(this.plzAddress2, this.btnIso2);
		}

		/// <summary>
		/// Disposes the designer components container, then lets the base dispose the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the controls of this class, adds them to the inherited panelES and wires every
		/// event handler used above. Each SetChildIndex call with 0 moves a control to the front,
		/// so lblCodeLine, moved last, ends up frontmost. Both address boxes start as empty
		/// unstructured CH addresses, and radioButton1 (CHF) starts checked.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(DlgStandingOrderES));
			this.tbMessage = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBMessage();
			this.lblLInhaber4 = new Label();
			this.lblLInhaber3 = new Label();
			this.lblLInhaber2 = new Label();
			this.lblLInhaber1 = new Label();
			this.tbBankkonto = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBDictionary();
			this.btnPostAddrSearch = new Button();
			this.btnPostkontoSearch = new Button();
			this.btnBankAddrSearch = new Button();
			this.btnBankAccountSearch = new Button();
			this.btnBCSearch = new Button();
			this.tbPostkonto = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBPostkonto();
			this.tbBC = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBNumber();
			this.radioButton2 = new FocusedRadioButton();
			this.radioButton1 = new FocusedRadioButton();
			this.tbBetrag1 = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag();
			this.plzAddress2 = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddress(true);
			this.plzAddress1 = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddress(true);
			this.chbSalaer = new FocusedCheckBox();
			this.lblCodeLine = new Label();
			this.panelES.SuspendLayout();
			this.panelHeader.SuspendLayout();
			this.panelStandingOrder.SuspendLayout();
			this.panelCommon.SuspendLayout();
			base.SuspendLayout();
			this.helpProvider.SetShowHelp(this.label4, (bool)componentResourceManager.GetObject("label4.ShowHelp"));
			this.helpProvider.SetShowHelp(this.label3, (bool)componentResourceManager.GetObject("label3.ShowHelp"));
			componentResourceManager.ApplyResources(this.panelES, "panelES");
			this.panelES.Controls.Add(this.lblCodeLine);
			this.panelES.Controls.Add(this.btnBankAccountSearch);
			this.panelES.Controls.Add(this.btnBCSearch);
			this.panelES.Controls.Add(this.btnBankAddrSearch);
			this.panelES.Controls.Add(this.btnPostkontoSearch);
			this.panelES.Controls.Add(this.btnPostAddrSearch);
			this.panelES.Controls.Add(this.chbSalaer);
			this.panelES.Controls.Add(this.tbPostkonto);
			this.panelES.Controls.Add(this.tbBC);
			this.panelES.Controls.Add(this.tbBankkonto);
			this.panelES.Controls.Add(this.lblLInhaber4);
			this.panelES.Controls.Add(this.lblLInhaber3);
			this.panelES.Controls.Add(this.tbMessage);
			this.panelES.Controls.Add(this.lblLInhaber2);
			this.panelES.Controls.Add(this.lblLInhaber1);
			this.panelES.Controls.Add(this.radioButton2);
			this.panelES.Controls.Add(this.radioButton1);
			this.panelES.Controls.Add(this.tbBetrag1);
			this.panelES.Controls.Add(this.plzAddress2);
			this.panelES.Controls.Add(this.plzAddress1);
			this.helpProvider.SetShowHelp(this.panelES, (bool)componentResourceManager.GetObject("panelES.ShowHelp"));
			this.panelES.Controls.SetChildIndex(this.btnIso1, 0);
			this.panelES.Controls.SetChildIndex(this.btnIso2, 0);
			this.panelES.Controls.SetChildIndex(this.plzAddress1, 0);
			this.panelES.Controls.SetChildIndex(this.plzAddress2, 0);
			this.panelES.Controls.SetChildIndex(this.tbBetrag1, 0);
			this.panelES.Controls.SetChildIndex(this.radioButton1, 0);
			this.panelES.Controls.SetChildIndex(this.radioButton2, 0);
			this.panelES.Controls.SetChildIndex(this.lblLInhaber1, 0);
			this.panelES.Controls.SetChildIndex(this.lblLInhaber2, 0);
			this.panelES.Controls.SetChildIndex(this.tbMessage, 0);
			this.panelES.Controls.SetChildIndex(this.lblLInhaber3, 0);
			this.panelES.Controls.SetChildIndex(this.lblLInhaber4, 0);
			this.panelES.Controls.SetChildIndex(this.tbBankkonto, 0);
			this.panelES.Controls.SetChildIndex(this.tbBC, 0);
			this.panelES.Controls.SetChildIndex(this.lblLastInhaber, 0);
			this.panelES.Controls.SetChildIndex(this.tbPostkonto, 0);
			this.panelES.Controls.SetChildIndex(this.lblLastBezeichnung, 0);
			this.panelES.Controls.SetChildIndex(this.chbSalaer, 0);
			this.panelES.Controls.SetChildIndex(this.btnPostAddrSearch, 0);
			this.panelES.Controls.SetChildIndex(this.btnPostkontoSearch, 0);
			this.panelES.Controls.SetChildIndex(this.btnBankAddrSearch, 0);
			this.panelES.Controls.SetChildIndex(this.btnBCSearch, 0);
			this.panelES.Controls.SetChildIndex(this.btnBankAccountSearch, 0);
			this.panelES.Controls.SetChildIndex(this.lblCodeLine, 0);
			this.helpProvider.SetShowHelp(this.cbBookingtexts1, (bool)componentResourceManager.GetObject("cbBookingtexts1.ShowHelp"));
			this.helpProvider.SetShowHelp(this.btnOK, (bool)componentResourceManager.GetObject("btnOK.ShowHelp"));
			this.btnOK.Click += this.btnOK_Click;
			this.helpProvider.SetShowHelp(this.btnCancel, (bool)componentResourceManager.GetObject("btnCancel.ShowHelp"));
			this.helpProvider.SetShowHelp(this.cbDebitAccounts1, (bool)componentResourceManager.GetObject("cbDebitAccounts1.ShowHelp"));
			this.cbDebitAccounts1.ShowTypes = (DebitAccountType.AccountESRYellow | DebitAccountType.AccountESRRed | DebitAccountType.AccountESRIBAN);
			this.cbDebitAccounts1.AccountSelectionChanged += this.cbDebitAccounts1_AccountSelectionChanged;
			componentResourceManager.ApplyResources(this.lblLastInhaber, "lblLastInhaber");
			this.helpProvider.SetShowHelp(this.lblLastInhaber, (bool)componentResourceManager.GetObject("lblLastInhaber.ShowHelp"));
			componentResourceManager.ApplyResources(this.lblLastBezeichnung, "lblLastBezeichnung");
			this.helpProvider.SetShowHelp(this.lblLastBezeichnung, (bool)componentResourceManager.GetObject("lblLastBezeichnung.ShowHelp"));
			this.helpProvider.SetShowHelp(this.lbPeriod, (bool)componentResourceManager.GetObject("lbPeriod.ShowHelp"));
			this.panelHeader.BackColor = SystemColors.Control;
			this.helpProvider.SetShowHelp(this.panelHeader, (bool)componentResourceManager.GetObject("panelHeader.ShowHelp"));
			this.helpProvider.SetShowHelp(this.panelStandingOrder, (bool)componentResourceManager.GetObject("panelStandingOrder.ShowHelp"));
			this.helpProvider.SetShowHelp(this.panelCommon, (bool)componentResourceManager.GetObject("panelCommon.ShowHelp"));
			this.helpProvider.SetShowHelp(this.label16, (bool)componentResourceManager.GetObject("label16.ShowHelp"));
			this.helpProvider.SetShowHelp(this.comboBoxPeriod, (bool)componentResourceManager.GetObject("comboBoxPeriod.ShowHelp"));
			this.helpProvider.SetShowHelp(this.tbDescription, (bool)componentResourceManager.GetObject("tbDescription.ShowHelp"));
			this.helpProvider.SetShowHelp(this.checkBoxActive, (bool)componentResourceManager.GetObject("checkBoxActive.ShowHelp"));
			this.helpProvider.SetShowHelp(this.dateTimePickerLastTime, (bool)componentResourceManager.GetObject("dateTimePickerLastTime.ShowHelp"));
			this.helpProvider.SetShowHelp(this.dateTimePickerFirstTime, (bool)componentResourceManager.GetObject("dateTimePickerFirstTime.ShowHelp"));
			this.helpProvider.SetShowHelp(this.checkBoxLastTime, (bool)componentResourceManager.GetObject("checkBoxLastTime.ShowHelp"));
			this.helpProvider.SetShowHelp(this.checkBoxUseInBalance, (bool)componentResourceManager.GetObject("checkBoxUseInBalance.ShowHelp"));
			this.helpProvider.SetShowHelp(this.lbTxtNextPer, (bool)componentResourceManager.GetObject("lbTxtNextPer.ShowHelp"));
			this.helpProvider.SetShowHelp(this.lbTxtLastPer, (bool)componentResourceManager.GetObject("lbTxtLastPer.ShowHelp"));
			this.btnIso2.FlatAppearance.BorderSize = 0;
			this.btnIso2.FlatAppearance.MouseDownBackColor = Color.Transparent;
			this.btnIso2.FlatAppearance.MouseOverBackColor = Color.Transparent;
			componentResourceManager.ApplyResources(this.btnIso2, "btnIso2");
			this.helpProvider.SetShowHelp(this.btnIso2, (bool)componentResourceManager.GetObject("btnIso2.ShowHelp"));
			this.btnIso1.FlatAppearance.BorderSize = 0;
			this.btnIso1.FlatAppearance.MouseDownBackColor = Color.Transparent;
			this.btnIso1.FlatAppearance.MouseOverBackColor = Color.Transparent;
			componentResourceManager.ApplyResources(this.btnIso1, "btnIso1");
			this.helpProvider.SetShowHelp(this.btnIso1, (bool)componentResourceManager.GetObject("btnIso1.ShowHelp"));
			this.customPanel.BackColor = Color.FromArgb(255, 208, 208);
			this.helpProvider.SetShowHelp(this.customPanel, (bool)componentResourceManager.GetObject("customPanel.ShowHelp"));
			this.tbMessage.AcceptsReturn = true;
			componentResourceManager.ApplyResources(this.tbMessage, "tbMessage");
			this.tbMessage.Name = "tbMessage";
			componentResourceManager.ApplyResources(this.lblLInhaber4, "lblLInhaber4");
			this.lblLInhaber4.Name = "lblLInhaber4";
			componentResourceManager.ApplyResources(this.lblLInhaber3, "lblLInhaber3");
			this.lblLInhaber3.Name = "lblLInhaber3";
			componentResourceManager.ApplyResources(this.lblLInhaber2, "lblLInhaber2");
			this.lblLInhaber2.Name = "lblLInhaber2";
			componentResourceManager.ApplyResources(this.lblLInhaber1, "lblLInhaber1");
			this.lblLInhaber1.Name = "lblLInhaber1";
			this.tbBankkonto.CharacterCasing = CharacterCasing.Upper;
			componentResourceManager.ApplyResources(this.tbBankkonto, "tbBankkonto");
			this.tbBankkonto.Name = "tbBankkonto";
			this.tbBankkonto.CtrlEnterPressed += this.tbBankkonto_CtrlEnterPressed;
			this.tbBankkonto.TextChanged += this.tbBankkonto_TextChanged;
			this.tbBankkonto.Leave += this.tbBankkonto_Leave;
			this.btnPostAddrSearch.BackColor = Color.Transparent;
			this.btnPostAddrSearch.FlatAppearance.BorderSize = 0;
			this.btnPostAddrSearch.FlatAppearance.MouseDownBackColor = Color.Transparent;
			this.btnPostAddrSearch.FlatAppearance.MouseOverBackColor = Color.Transparent;
			componentResourceManager.ApplyResources(this.btnPostAddrSearch, "btnPostAddrSearch");
			this.btnPostAddrSearch.Name = "btnPostAddrSearch";
			this.btnPostAddrSearch.UseVisualStyleBackColor = false;
			this.btnPostAddrSearch.Click += this.btnPostAddrSearch_Click;
			this.btnPostAddrSearch.MouseEnter += this.OnMouseEnterSearch;
			this.btnPostAddrSearch.MouseLeave += this.OnMouseLeaveSearch;
			this.btnPostkontoSearch.BackColor = Color.Transparent;
			this.btnPostkontoSearch.FlatAppearance.BorderSize = 0;
			this.btnPostkontoSearch.FlatAppearance.MouseDownBackColor = Color.Transparent;
			this.btnPostkontoSearch.FlatAppearance.MouseOverBackColor = Color.Transparent;
			componentResourceManager.ApplyResources(this.btnPostkontoSearch, "btnPostkontoSearch");
			this.btnPostkontoSearch.Name = "btnPostkontoSearch";
			this.btnPostkontoSearch.UseVisualStyleBackColor = false;
			this.btnPostkontoSearch.Click += this.btnPostkontoSearch_Click;
			this.btnPostkontoSearch.MouseEnter += this.OnMouseEnterSearch;
			this.btnPostkontoSearch.MouseLeave += this.OnMouseLeaveSearch;
			this.btnBankAddrSearch.BackColor = Color.Transparent;
			this.btnBankAddrSearch.FlatAppearance.BorderSize = 0;
			this.btnBankAddrSearch.FlatAppearance.MouseDownBackColor = Color.Transparent;
			this.btnBankAddrSearch.FlatAppearance.MouseOverBackColor = Color.Transparent;
			componentResourceManager.ApplyResources(this.btnBankAddrSearch, "btnBankAddrSearch");
			this.btnBankAddrSearch.Name = "btnBankAddrSearch";
			this.btnBankAddrSearch.UseVisualStyleBackColor = false;
			this.btnBankAddrSearch.Click += this.btnBankAddrSearch_Click;
			this.btnBankAddrSearch.MouseEnter += this.OnMouseEnterSearch;
			this.btnBankAddrSearch.MouseLeave += this.OnMouseLeaveSearch;
			this.btnBankAccountSearch.BackColor = Color.Transparent;
			this.btnBankAccountSearch.FlatAppearance.BorderSize = 0;
			this.btnBankAccountSearch.FlatAppearance.MouseDownBackColor = Color.Transparent;
			this.btnBankAccountSearch.FlatAppearance.MouseOverBackColor = Color.Transparent;
			componentResourceManager.ApplyResources(this.btnBankAccountSearch, "btnBankAccountSearch");
			this.btnBankAccountSearch.Name = "btnBankAccountSearch";
			this.btnBankAccountSearch.UseVisualStyleBackColor = false;
			this.btnBankAccountSearch.Click += this.btnBankAccountSearch_Click;
			this.btnBankAccountSearch.MouseEnter += this.OnMouseEnterSearch;
			this.btnBankAccountSearch.MouseLeave += this.OnMouseLeaveSearch;
			this.btnBCSearch.BackColor = Color.Transparent;
			this.btnBCSearch.FlatAppearance.BorderSize = 0;
			this.btnBCSearch.FlatAppearance.MouseDownBackColor = Color.Transparent;
			this.btnBCSearch.FlatAppearance.MouseOverBackColor = Color.Transparent;
			componentResourceManager.ApplyResources(this.btnBCSearch, "btnBCSearch");
			this.btnBCSearch.Name = "btnBCSearch";
			this.btnBCSearch.UseVisualStyleBackColor = false;
			this.btnBCSearch.Click += this.btnBCSearch_Click;
			this.btnBCSearch.MouseEnter += this.OnMouseEnterSearch;
			this.btnBCSearch.MouseLeave += this.OnMouseLeaveSearch;
			this.tbPostkonto.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			this.tbPostkonto.AutoCompleteSource = AutoCompleteSource.CustomSource;
			componentResourceManager.ApplyResources(this.tbPostkonto, "tbPostkonto");
			this.tbPostkonto.Name = "tbPostkonto";
			this.tbPostkonto.CtrlEnterPressed += this.tbPostkonto_CtrlEnterPressed;
			this.tbPostkonto.Leave += this.tbPostkonto_Leave;
			this.tbBC.AcceptedKeys = ZalroRix.Shared.GUI.Controls.TextBoxes.TBNumber.AcceptedKeysEnum.None;
			componentResourceManager.ApplyResources(this.tbBC, "tbBC");
			this.tbBC.Name = "tbBC";
			this.tbBC.CtrlEnterPressed += this.tbBC_CtrlEnterPressed;
			componentResourceManager.ApplyResources(this.radioButton2, "radioButton2");
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.TabStop = true;
			this.radioButton2.UseVisualStyleBackColor = true;
			this.radioButton2.CheckedChanged += this.radioButton2_CheckedChanged;
			componentResourceManager.ApplyResources(this.radioButton1, "radioButton1");
			this.radioButton1.Checked = true;
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.TabStop = true;
			this.radioButton1.UseVisualStyleBackColor = true;
			this.radioButton1.CheckedChanged += this.radioButton1_CheckedChanged;
			this.tbBetrag1.AllowNegative = false;
			this.tbBetrag1.AnzahlNachkommaStellen = 2;
			this.tbBetrag1.Betrag = 0.0;
			this.tbBetrag1.BetragDecimal = new decimal(new int[]
			{
				0,
				0,
				0,
				131072
			});
			componentResourceManager.ApplyResources(this.tbBetrag1, "tbBetrag1");
			this.tbBetrag1.Name = "tbBetrag1";
			this.tbBetrag1.TBBetragRoundAmount += this.tbBetrag1_TBBetragRoundAmount;
			this.plzAddress2.Address = new StructuredAddress
			{
				BuildingNumber = "",
				CountryCode = "CH",
				Name = "",
				PostCode = "",
				StreetName = "",
				TownName = "",
				Type = AddressType.Unstructured
			};
			this.plzAddress2.BackColor = SystemColors.Window;
			componentResourceManager.ApplyResources(this.plzAddress2, "plzAddress2");
			this.plzAddress2.Name = "plzAddress2";
			this.plzAddress2.Leave += this.plzAddress2_Leave;
			this.plzAddress1.Address = new StructuredAddress
			{
				BuildingNumber = "",
				CountryCode = "CH",
				Name = "",
				PostCode = "",
				StreetName = "",
				TownName = "",
				Type = AddressType.Unstructured
			};
			this.plzAddress1.BackColor = SystemColors.Window;
			componentResourceManager.ApplyResources(this.plzAddress1, "plzAddress1");
			this.plzAddress1.Name = "plzAddress1";
			this.plzAddress1.Leave += this.plzAddress1_Leave;
			componentResourceManager.ApplyResources(this.chbSalaer, "chbSalaer");
			this.chbSalaer.Name = "chbSalaer";
			this.chbSalaer.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(this.lblCodeLine, "lblCodeLine");
			this.lblCodeLine.Name = "lblCodeLine";
			componentResourceManager.ApplyResources(this, "$this");
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Control;
			base.HelpButton = true;
			this.helpProvider.SetHelpNavigator(this, (HelpNavigator)componentResourceManager.GetObject("$this.HelpNavigator"));
			base.Name = "DlgStandingOrderES";
			this.helpProvider.SetShowHelp(this, (bool)componentResourceManager.GetObject("$this.ShowHelp"));
			this.Load += this.DlgStandingOrderES_Load;
			this.panelES.ResumeLayout(false);
			this.panelES.PerformLayout();
			this.panelHeader.ResumeLayout(false);
			this.panelStandingOrder.ResumeLayout(false);
			this.panelStandingOrder.PerformLayout();
			this.panelCommon.ResumeLayout(false);
			this.panelCommon.PerformLayout();
			base.ResumeLayout(false);
		}

		/// <summary>
		/// The current layout mode. SetIBANModus compares against it before resizing.
		/// </summary>
		private bool ibanModus;

		/// <summary>
		/// The flag passed by the data constructor. It is read only to set the salary checkbox for
		/// a new order without a payee source.
		/// </summary>
		private PaymentFlag paymentFlag;

		/// <summary>
		/// When set, this payee is loaded for a new order ahead of any reference lookup.
		/// </summary>
		private Guid beneficiaryID = Guid.Empty;

		/// <summary>
		/// It triggers a lookup when exactly 27 characters long. It is also saved on the Bank payee
		/// after OK.
		/// </summary>
		private string comReference = string.Empty;

		/// <summary>
		/// Shown unchanged in lblCodeLine by the Load handler.
		/// </summary>
		private string strCodeLine = string.Empty;

		/// <summary>
		/// A clearing number used with the reference lookup, and to prefill tbBC and the bank
		/// address.
		/// </summary>
		private string bcNumber = string.Empty;

		/// <summary>
		/// The first 9 characters of the last CH/LI IBAN seen. It is reset to empty when the text
		/// no longer is such an IBAN.
		/// </summary>
		private string currentIBANStamm = string.Empty;

		/// <summary>
		/// A currency passed in that wins over a payee's currency for one bank-account lookup,
		/// after which it is cleared.
		/// </summary>
		private string strCurrency = string.Empty;

		/// <summary>
		/// When true, the salary checkbox is forced on and locked in Load and ignored by every
		/// loader.
		/// </summary>
		private bool fixedSalary;

		/// <summary>
		/// Disposed in Dispose when it is not null.
		/// </summary>
		private IContainer components;

		/// <summary>
		/// The payee address for a postal payment, or the bank's address when plzAddress2 holds a
		/// beneficiary.
		/// </summary>
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddress plzAddress1;

		/// <summary>
		/// The end beneficiary's address. A valid address here makes the save treat the order as
		/// going through a bank.
		/// </summary>
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddress plzAddress2;

		private FocusedRadioButton radioButton2;

		private FocusedRadioButton radioButton1;

		private ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag tbBetrag1;

		private ZalroRix.Shared.GUI.Controls.TextBoxes.TBMessage tbMessage;

		private Label lblLInhaber4;

		private Label lblLInhaber3;

		private Label lblLInhaber2;

		private Label lblLInhaber1;

		/// <summary>
		/// The clearing number. It is read-only and hidden while IBAN mode is on.
		/// </summary>
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TBNumber tbBC;

		/// <summary>
		/// Entry is upper-cased, so IBAN country codes like CH and LI match without case handling.
		/// </summary>
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TBDictionary tbBankkonto;

		/// <summary>
		/// Autocomplete suggestions come from ES accounts, loaded in the Load handler.
		/// </summary>
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TBPostkonto tbPostkonto;

		private Button btnPostAddrSearch;

		private Button btnPostkontoSearch;

		private Button btnBankAddrSearch;

		private Button btnBankAccountSearch;

		private Button btnBCSearch;

		private FocusedCheckBox chbSalaer;

		private Label lblCodeLine;
	}
}
