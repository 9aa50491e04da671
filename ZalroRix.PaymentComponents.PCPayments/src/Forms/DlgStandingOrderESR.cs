/*
 * A dialog that creates or edits a standing order, or a payment list item, of payment type Esr on
 * top of the DlgStandingOrder base. The constructor picks the starting state: an empty id, an
 * existing id together with a payment list id, a base Payment or create param, or values filled in
 * up front such as account, amount, reference and code line. The Load handler picks one loader
 * that fills the two address boxes, the participant number, the amount, the currency and the
 * reference. OK validates, decides whether plzAddress1 holds the beneficiary or the bank (a valid
 * plzAddress2 means two addresses), saves the order, then refreshes the beneficiary records and
 * the debit account. The currency lives in radioButton1 (CHF) versus radioButton2 (EUR), and each
 * place that sets Checked in code then calls radioButton1_Click so lblCurrency matches.
 */
using System;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using System.Drawing;
using System.Text;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.ComboBoxes;
using ZalroRix.PaymentComponents.PCPayments.Managers;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.GUI.Controls.TextBoxes;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.Shared.Core.StructuredAddress;
using SELLAZA.CoreLib;
using static ZalroRix.Shared.Core.Constants;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
	/// <summary>
	/// Dialog for the Esr standing order; plzAddress1 holds the beneficiary or the bank, and
	/// plzAddress2 holds an optional separate beneficiary.
	/// </summary>
	public class DlgStandingOrderESR : DlgStandingOrder
	{
		private System.ComponentModel.IContainer components = null;
		private TBAddress plzAddress2;
		private TBAddress plzAddress1;
		private TBReferenz tbReferenz1;
		private Label lblCurrency;
		private FocusedRadioButton radioButton2;
		private FocusedRadioButton radioButton1;
		private TBBetrag tbBetrag1;
		private TBESRTeilnehmer tbesrTeilnehmer1;
		private Label lblLInhaber4;
		private Label lblLInhaber3;
		private Label lblLInhaber2;
		private Label lblLInhaber1;
		private Button btnPostAddrSearch;
		private Button btnBankAddrSearch;
		private Button btnPostkontoSearch;
		private Label lblCodeLine;

		/// <summary>
		/// These four values are set only by the constructor that takes them up front, and are read
		/// in the Load handler when no id, StandingOrder or e-bill is present.
		/// </summary>
		private Guid beneficiaryID = Guid.Empty;
		private string comReference = string.Empty;
		private string codeLine = string.Empty;
		private string esrAccount = string.Empty;

		/// <summary>
		/// Leaves the payment list and e-bill ids empty, so Load uses StandingOrder when the base
		/// has set it.
		/// </summary>
		public DlgStandingOrderESR(Payment payment) : base(payment)
		{
			PaymentListId = Guid.Empty;
			EbppPaymentId = Guid.Empty;

			InitializeComponent();
		}

		public DlgStandingOrderESR(StandingOrderCreateOrUpdateParam createParam) : base(createParam)
		{
			PaymentListId = Guid.Empty;
			EbppPaymentId = Guid.Empty;

			InitializeComponent();
		}

		/// <summary>
		/// Edit mode: a non-empty id makes Load pick the archive, payment list or standing order
		/// loader, according to the base mode flags.
		/// </summary>
		public DlgStandingOrderESR(Guid paymentId, Guid paymentListId)
		{
			Cursor.Current = Cursors.WaitCursor;

			this.modifiedStandingOrderId = paymentId;
			PaymentListId = paymentListId;
			EbppPaymentId = Guid.Empty;

			InitializeComponent();

			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// New-order mode with values filled in; the account and reference are shown in display
		/// format, and the raw values are kept in fields for Load.
		/// </summary>
		public DlgStandingOrderESR(string strDebitAccount, string strAccount, double dAmount, string strCurrency, Guid pBeneficiaryID, string strReference, string codeLine, bool addNewDebitAccount)
		{
			this.modifiedStandingOrderId = Guid.Empty;
			PaymentListId = Guid.Empty;
			EbppPaymentId = Guid.Empty;

			InitializeComponent();

			this.esrAccount = strAccount;
			this.tbesrTeilnehmer1.Text = ESRFunc.DisplayFormatTN(strAccount);
			this.tbBetrag1.Betrag = dAmount;
			// Any currency other than exactly "CHF" selects EUR, so "USD" shows as EUR.
			this.radioButton1.Checked = strCurrency == "CHF";
			this.radioButton2.Checked = strCurrency != "CHF";
			radioButton1_Click(null, null);
			this.debitAccount = strDebitAccount;
			this.beneficiaryID = pBeneficiaryID;
			this.comReference = strReference;
			this.codeLine = codeLine;
			this.tbReferenz1.Text = ESRFunc.DisplayFormatRN(strReference);
			this.addNewDebitAccount = addNewDebitAccount;
		}

		/// <summary>
		/// LoadPeriods runs before the design-mode exit, so the period combo is filled in the
		/// designer as well.
		/// </summary>
		private void DlgStandingOrderESR_Load(object sender, EventArgs e)
		{
			LoadPeriods();

			if (Utilities.DesignMode())
			{
				return;
			}

			lblCodeLine.Text = codeLine;

			// The branch order sets priority: an existing id wins over a StandingOrder passed in,
			// which wins over e-bill mode; the last branch is a new order.
			if (this.modifiedStandingOrderId != Guid.Empty)
			{
				if (ArchiveMode)
				{
					LoadMaskArchiv();
				}
				else if (PaymentListMode)
				{
					LoadMaskPaymentList();
				}
				else
				{
					LoadMask();
				}
			}
			else if (StandingOrder != null)
			{
				LoadMask(StandingOrder);
			}
			else if (EbppMode)
			{
				LoadMaskEbpp();
			}
			else
			{
				// A debit account passed in is shown in IBAN display format; otherwise the profile
				// default account is selected.
				if (this.debitAccount.Length > 0)
				{
					cbDebitAccounts1.SelectedAccount = IBANFunc.DisplayFormat(debitAccount);
				}
				else
				{
					cbDebitAccounts1.SelectedAccount = Account.GetAccountFromID(DefaultItemFunctions.GetDefaultDebitAccount(), false);
				}

				// Fills plzAddress1 and the booking text from a stored Esr beneficiary with this
				// participant number, if one exists.
				LoadBank(esrAccount);

				if (beneficiaryID != Guid.Empty)
				{
					LoadBeneficiary(beneficiaryID);
					this.tbReferenz1.Select();
				}
				else if (comReference.Length == 27)
				{
					LoadBeneficiary(comReference, esrAccount);
					if (tbBetrag1.Betrag > 0)
					{
						this.btnOK.Select();
					}
					else
					{
						this.tbBetrag1.Select();
					}
				}
			}

			// Runs after the fields are filled, so the height and address-format checks see the
			// loaded addresses.
			GuiUtilities.ValidateFormHeight(this);
			CheckAddressFormat(plzAddress1, btnIso1);
			CheckAddressFormat(plzAddress2, btnIso2);
		}

		/// <summary>
		/// Both click handlers read only radioButton1, so calling either one after any Checked
		/// change gives the right label.
		/// </summary>
		private void radioButton1_Click(object sender, EventArgs e)
		{
			lblCurrency.Text = radioButton1.Checked ? "CHF:" : "EUR:";
		}

		private void radioButton2_Click(object sender, EventArgs e)
		{
			lblCurrency.Text = radioButton1.Checked ? "CHF:" : "EUR:";
		}

		private void btnPostAddrSearch_Click(object sender, EventArgs e)
		{
			// Searches Esr holders by the name or first line of plzAddress1; the choice fills the
			// participant side.
			var dlg = new DlgSelectHolder(PaymentType.Esr, plzAddress1.Address.GetNameOrAddressLine1(), DlgSelectHolder.SortType.Name);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				FillPostBeneficiary(dlg.Holder);
				this.tbBetrag1.Select();
			}
		}

		private void OnMouseEnterSearch(object sender, EventArgs e)
		{
			this.Cursor = Cursors.Hand;
		}

		private void OnMouseLeaveSearch(object sender, EventArgs e)
		{
			this.Cursor = Cursors.Default;
		}

		private void btnPostkontoSearch_Click(object sender, EventArgs e)
		{
			// Same search, but it uses the typed participant number and sorts by account.
			var dlg = new DlgSelectHolder(PaymentType.Esr, this.tbesrTeilnehmer1.Text, DlgSelectHolder.SortType.Account);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				FillPostBeneficiary(dlg.Holder);
				this.tbBetrag1.Select();
			}
		}

		private void btnBankAddrSearch_Click(object sender, EventArgs e)
		{
			// Searches Ch-type holders for the separate beneficiary in plzAddress2.
			var dlg = new DlgSelectHolder(PaymentType.Ch, plzAddress2.Address.GetNameOrAddressLine1(), DlgSelectHolder.SortType.Name);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				FillBankBeneficiary(dlg.Holder);
				this.tbBetrag1.Select();
			}
		}

		/// <summary>
		/// Ctrl+Enter in the participant box runs the account search, as if the button were
		/// clicked.
		/// </summary>
		private void tbesrTeilnehmer1_CtrlEnterPressed()
		{
			btnPostkontoSearch.PerformClick();
		}

		protected override double GetAmount()
		{
			return GetAmount(tbBetrag1.Text);
		}

		protected override string GetCurrency()
		{
			return GetCurrency(this.radioButton1.Checked ? "CHF" : "EUR");
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// The dialog's own Validate, which stops at the first failing field and shows a
			// balloon there.
			if (!Validate())
			{
				return;
			}

			var paymentType = PaymentType.Esr;
			Guid paymentListId = Guid.Empty;

			// The base may cancel here, for example when no payment list can be chosen.
			if (!GetPaymentListIdForPayment(ref paymentListId))
			{
				return;
			}

			string bankAccount = string.Empty;
			string benAccount = string.Empty;

			// With a valid plzAddress2, plzAddress1 is the bank, benAccount is the first 14
			// characters of the transfer-formatted reference, and bankAccount is the participant
			// number; otherwise plzAddress1 is the beneficiary itself.
			_beneficiaryAddress = plzAddress2.Address;

			if (_beneficiaryAddress == null || !_beneficiaryAddress.IsValid())
			{
				_beneficiaryAddress = plzAddress1.Address;
				benAccount = tbesrTeilnehmer1.Text;
			}
			else
			{
				_bankAddress = plzAddress1.Address;
				benAccount = tbReferenz1.TransferFormat(tbesrTeilnehmer1.Text).Substring(0, 14);
				bankAccount = tbesrTeilnehmer1.Text;
			}

			var selectedAccountID = cbDebitAccounts1.SelectedAccountId;
			var currency = GetCurrency();

			if (!this.PaymentListMode)
			{
				// Flags gets bit 0x40 for "use in balance", the same bit LoadMask tests when
				// reading an order back.
				var param = new StandingOrderCreateOrUpdateParam
				{
					StandingOrderId = this.modifiedStandingOrderId,
					PaymentType = paymentType,
					AccountId = selectedAccountID,
					Bookingtext = cbBookingtexts1.Text,
					Amount = tbBetrag1.Text.ToDecimal(0.0m),
					BenAccount = tbesrTeilnehmer1.TransferFormat(),
					Currency = currency,
					Flags = checkBoxUseInBalance.Checked ? 0x40 : 0x00,
					Abroad = false,
					ComReference = tbReferenz1.TransferFormat(tbesrTeilnehmer1.Text)
				};

				// Lets the base add its shared fields (dates, period and so on) before the save.
				UpdateStandingOrderParam(param);

				// A non-empty returned id means success; the id is kept for the caller.
				this.affectedDSN = StandingOrder.UpdateStandingOrder(param);
			}
			else
			{
				// In payment list mode the list item opened (modifiedStandingOrderId) is saved; the
				// reference only when one was typed, as Validate lets it be empty there.
				this.affectedDSN = PaymentListItem.UpdatwelleTro(this.modifiedStandingOrderId, this.PaymentListId, paymentType, selectedAccountID, null,
					cbBookingtexts1.Text, _bankAddress, _beneficiaryAddress, tbesrTeilnehmer1.TransferFormat(), string.Empty, string.Empty, string.Empty,
					currency, tbBetrag1.Text, tbReferenz1.Text.Trim().Length > 0 ? tbReferenz1.TransferFormat(tbesrTeilnehmer1.Text) : string.Empty,
					string.Empty, checkBoxUseInBalance.Checked ? PaymentFlag.UseInBalance : PaymentFlag.None, false, string.Empty, string.Empty,
					chbFibu.Checked ? fibudata.lGegenkonto.ToString() : string.Empty, chbFibu.Checked ? fibudata.lSplitkonto[0].ToString() : string.Empty);
			}

			// An empty id stops the dialog with the last error message.
			if (this.affectedDSN == Guid.Empty)
			{
				MessageBox.Show(string.Format("{0}\n{1}", Strings.String5, UserContext.Instance.LastErrorMessage), null, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			// Only new orders store the chosen debit account as the last one used.
			if (this.modifiedStandingOrderId == Guid.Empty)
			{
				Settings.WriteProfileString("IxsaTro", "LastAccountUsed", selectedAccountID.ToString());
			}

			// Two-address case: stores the bank as an Esr beneficiary under the participant
			// number, then the real beneficiary as a Ch beneficiary with the reference prefix, the
			// bank account and the formatted reference.
			if (_bankAddress != null && _bankAddress.IsValid())
			{
				var paramBen = new BeneficiaryCreateOrUpdateParam
				{
					PaymentType = PaymentType.Esr,
					BenAccount = bankAccount,
					Currency = this.radioButton1.Checked ? "CHF" : "EUR",
					Date = dateTimePickerFirstTime.Value.Date,
					Bookingtext = cbBookingtexts1.Text,
					BeneficiaryAddress = _bankAddress
				};

				Beneficiary.FreshUpAccount(paramBen);

				var paramBen2 = new BeneficiaryCreateOrUpdateParam
				{
					PaymentType = PaymentType.Ch,
					BenAccount = benAccount,
					Currency = this.radioButton1.Checked ? "CHF" : "EUR",
					BankAccount = bankAccount,
					Date = dateTimePickerFirstTime.Value.Date,
					Bookingtext = cbBookingtexts1.Text,
					ComReference = !string.IsNullOrEmpty(this.tbReferenz1.Text.Trim()) ? tbReferenz1.TransferFormat(tbesrTeilnehmer1.Text) : string.Empty,
					BeneficiaryAddress = _beneficiaryAddress
				};

				Beneficiary.FreshUpAccount(paramBen2);
			}
			else
			{
				// One-address case: a single Esr beneficiary under the participant number as
				// typed.
				var paramBen = new BeneficiaryCreateOrUpdateParam
				{
					PaymentType = PaymentType.Esr,
					BenAccount = benAccount,
					Currency = this.radioButton1.Checked ? "CHF" : "EUR",
					Date = dateTimePickerFirstTime.Value.Date,
					Bookingtext = cbBookingtexts1.Text,
					BeneficiaryAddress = _beneficiaryAddress
				};

				Beneficiary.FreshUpAccount(paramBen);
			}

			Account.UpdateAccount(KindOfDB.Default, selectedAccountID, string.Empty);

			FinalizeDialog(DialogResult.OK, cbBookingtexts1.Text);
		}

		/// <summary>
		/// Nothing is filled if the address conversion returns false. The bank's Esr record, found
		/// by the bank account, fills plzAddress1; the booking text is set only when empty, and the
		/// currency only while the amount is still 0.
		/// </summary>
		private void FillBankBeneficiary(Beneficiary ben)
		{
			if (ben != null)
			{
				if (BeneficiaryAddressConversionManager.Convert(ben.BeneficiaryID.Value, ref ben))
				{
					plzAddress2.Address = ben.GetBeneficiaryAddress();
					if (ben.BankAccount.Length > 0)
					{
						this.tbesrTeilnehmer1.Text = ESRFunc.DisplayFormatTN(ben.BankAccount);
						var esrBen = Beneficiary.GetBeneficiaryFromAccount(ben.BankAccount, ZalroRix.Shared.Core.DebitAccountType.All, PaymentType.Esr);
						if (esrBen != null)
						{
							if (BeneficiaryAddressConversionManager.Convert(esrBen.BeneficiaryID.Value, ref esrBen))
							{
								plzAddress1.Address = esrBen.GetBeneficiaryAddress();
							}
						}
					}

					if (cbBookingtexts1.Text.Length == 0 && ben.Bookingtext.Length > 0)
					{
						cbBookingtexts1.Text = ben.Bookingtext;
					}

					if (this.tbBetrag1.Betrag == 0)
					{
						this.radioButton1.Checked = ben.Currency == "CHF";
						this.radioButton2.Checked = ben.Currency != "CHF";
						radioButton1_Click(null, null);
					}
				}
			}
		}

		/// <summary>
		/// Fills the participant side; the currency follows the holder only when there is no
		/// separate beneficiary and no amount yet, so user input is kept.
		/// </summary>
		private void FillPostBeneficiary(Beneficiary ben)
		{
			if (ben != null)
			{
				if (BeneficiaryAddressConversionManager.Convert(ben.BeneficiaryID.Value, ref ben))
				{
					plzAddress1.Address = ben.GetBeneficiaryAddress();

					this.tbesrTeilnehmer1.Text = ESRFunc.DisplayFormatTN(ben.BenAccount);
					if (cbBookingtexts1.Text.Length == 0)
					{
						cbBookingtexts1.Text = ben.Bookingtext;
					}

					if (!plzAddress2.Address.IsValid() && this.tbBetrag1.Betrag == 0)
					{
						this.radioButton1.Checked = ben.Currency == "CHF";
						this.radioButton2.Checked = ben.Currency != "CHF";
						radioButton1_Click(null, null);
					}
				}
			}
		}

		/// <summary>
		/// Loads the order by id; if none is found the form stays empty.
		/// </summary>
		private void LoadMask()
		{
			var t = StandingOrder.Get(this.modifiedStandingOrderId);
			if (t.Query.Load())
			{
				LoadMask(t);
			}
		}

		protected override void LoadMask(StandingOrder standingOrder)
		{
			if (standingOrder == null)
			{
				throw new ArgumentNullException("standingOrder");
			}

			var selectedAccountID = standingOrder.AccountId.Value;
			var selectedAccount = Account.GetAccountFromID(selectedAccountID, true);
			// The combo is filled before the account is selected, so the selection can find its
			// entry.
			cbDebitAccounts1.FillCombo();
			cbDebitAccounts1.SelectedAccount = selectedAccount;
			cbDebitAccounts1.SelectedAccountId = selectedAccountID;

			if (standingOrder.FirstTime.HasValue)
			{
				this.dateTimePickerFirstTime.Text = standingOrder.FirstTime.Value.ToShortDateString();
			}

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

			var idx = Period.GetIndex(standingOrder.Period);
			this.comboBoxPeriod.SelectedIndex = idx;

			this.checkBoxActive.Checked = standingOrder.Active.Value;

			this.checkBoxUseInBalance.Checked = (Utilities.GetSafeInt(standingOrder.Flag) & 0x40) == 0x40;

			this.tbDescription.Text = standingOrder.Description;

			this.cbBookingtexts1.Text = standingOrder.Bookingtext;

			this.tbReferenz1.Text = ESRFunc.DisplayFormatRN(standingOrder.ComReference);
			this.tbBetrag1.Betrag = Convert.ToDouble(standingOrder.Amount);

			// A valid bank address means the order was saved in the two-address layout, so it is
			// split back into both boxes.
			var bankAdress = standingOrder.GetBankAddress();

			if (!bankAdress.IsValid())
			{
				plzAddress1.Address = standingOrder.GetBeneficiaryAddress();
			}
			else
			{
				plzAddress1.Address = standingOrder.GetBankAddress();
				plzAddress2.Address = standingOrder.GetBeneficiaryAddress();
			}

			string account = standingOrder.BenAccount;
			// The participant box changes only when the stored account can be put into display
			// format.
			if (ESRFunc.DisplayFormatTN(ref account))
			{
				this.tbesrTeilnehmer1.Text = account;
			}

			this.radioButton1.Checked = standingOrder.Currency == "CHF";
			this.radioButton2.Checked = standingOrder.Currency != "CHF";
			radioButton1_Click(null, null);
		}

		/// <summary>
		/// Fills the account, booking text, addresses, participant number, currency, amount and
		/// reference from the archive row whose PaymentId matches the id.
		/// </summary>
		private void LoadMaskArchiv()
		{
			VWArchiv vwA = new VWArchiv(KindOfDB.Default);
			vwA.Query.Where(vwA.Query.PaymentId.Equal(this.modifiedStandingOrderId));
			if (vwA.Query.Load())
			{
				cbDebitAccounts1.SelectedAccount = vwA.Number;

				this.cbBookingtexts1.Text = vwA.Bookingtext;
				var bankAdress = vwA.GetBankAddress();
				if (!bankAdress.IsValid())
				{
					plzAddress1.Address = vwA.GetBeneficiaryAddress();
				}
				else
				{
					plzAddress1.Address = vwA.GetBankAddress();
					plzAddress2.Address = vwA.GetBeneficiaryAddress();
				}

				string account = vwA.BenAccount;
				if (ESRFunc.DisplayFormatTN(ref account))
				{
					this.tbesrTeilnehmer1.Text = account;
				}
				this.radioButton1.Checked = vwA.Currency == "CHF";
				this.radioButton2.Checked = vwA.Currency != "CHF";

				// Setting Checked in code does not raise Click, so the handler is called directly
				// to bring lblCurrency in line.
				radioButton1_Click(null, null);

				this.tbBetrag1.Betrag = Convert.ToDouble(vwA.Amount);
				this.tbReferenz1.Text = ESRFunc.DisplayFormatRN(vwA.ComReference);
			}
		}

		/// <summary>
		/// Same as the archive loader, but it reads the payment list item view by
		/// PaymentListItemId.
		/// </summary>
		private void LoadMaskPaymentList()
		{
			VWPaymentListItem vwA = new VWPaymentListItem(KindOfDB.Default);
			vwA.Query.Where(vwA.Query.PaymentListItemId.Equal(this.modifiedStandingOrderId));
			if (vwA.Query.Load())
			{
				cbDebitAccounts1.SelectedAccount = vwA.Number;

				this.cbBookingtexts1.Text = vwA.Bookingtext;
				var bankAdress = vwA.GetBankAddress();
				if (!bankAdress.IsValid())
				{
					plzAddress1.Address = vwA.GetBeneficiaryAddress();
				}
				else
				{
					plzAddress1.Address = vwA.GetBankAddress();
					plzAddress2.Address = vwA.GetBeneficiaryAddress();
				}

				string account = vwA.BenAccount;
				if (ESRFunc.DisplayFormatTN(ref account))
				{
					this.tbesrTeilnehmer1.Text = account;
				}
				this.radioButton1.Checked = vwA.Currency == "CHF";
				this.radioButton2.Checked = vwA.Currency != "CHF";

				// Keeps lblCurrency in step with the radio buttons.
				radioButton1_Click(null, null);

				this.tbBetrag1.Betrag = Convert.ToDouble(vwA.Amount);
				this.tbReferenz1.Text = ESRFunc.DisplayFormatRN(vwA.ComReference);
			}
		}

		/// <summary>
		/// E-bill mode: LoadBank may set the booking text from a stored beneficiary, but
		/// plzAddress1 is then replaced by the e-bill's own address.
		/// </summary>
		private void LoadMaskEbpp()
		{
			var ebp = new EbppPayment(KindOfDB.Default);
			if (ebp.LoadByPrimaryKey(EbppPaymentId))
			{
				cbDebitAccounts1.SelectedAccount = Account.GetAccountFromID(DefaultItemFunctions.GetDefaultDebitAccount(), false);
				this.LoadBank(ebp.BenAccount);
				plzAddress1.Address = ebp.GetBeneficiaryAddress();
				this.tbesrTeilnehmer1.Text = ESRFunc.DisplayFormatTN(ebp.BenAccount);
				this.radioButton1.Checked = ebp.Currency == "CHF";
				this.radioButton2.Checked = ebp.Currency != "CHF";
				// Keeps lblCurrency in step with the radio buttons.
				radioButton1_Click(null, null);
				this.tbBetrag1.Betrag = Convert.ToDouble(ebp.Amount);
				this.tbReferenz1.Text = ESRFunc.DisplayFormatRN(ebp.ComReference);
			}
		}

		/// <summary>
		/// Checks in a fixed order: common data; at least 2 lines in plzAddress1; plzAddress2
		/// either empty or with more than one line; participant number against the currency; a
		/// non-zero amount except in payment list mode; the reference, unless it is left empty in
		/// payment list mode.
		/// </summary>
		private bool Validate()
		{
			if (!ValidateCommonData())
			{
				return false;
			}

			if (plzAddress1.Address.LineCount() < 2)
			{
				Balloon.Instance.ShowBalloonMessage(this, Strings.String34, plzAddress1, true);
				return false;
			}

			if (plzAddress2.Address.LineCount() == 1)
			{
				Balloon.Instance.ShowBalloonMessage(this, Strings.String275, plzAddress2, true);
				return false;
			}

			string error;
			if (!tbesrTeilnehmer1.Validate(this.radioButton1.Checked ? "CHF" : "EUR", out error))
			{
				Balloon.Instance.ShowBalloonMessage(this, error, tbesrTeilnehmer1, true);
				return false;
			}

			if (!PaymentListMode)
			{
				if (tbBetrag1.Betrag == 0)
				{
					Balloon.Instance.ShowBalloonMessage(this, Strings.String39, tbBetrag1, true);
					return false;
				}
			}

			if (!this.PaymentListMode || this.tbReferenz1.Text.Trim().Length > 0)
			{
				if (!tbReferenz1.Validate(this.tbesrTeilnehmer1.Text, out error))
				{
					Balloon.Instance.ShowBalloonMessage(this, error, tbReferenz1, true);
					return false;
				}
			}

			return true;
		}

		private void LoadBeneficiary(Guid beneficiaryID)
		{
			var ben = Beneficiary.GetEntity(beneficiaryID);

			LoadBeneficiaryData(ben);
		}

		/// <summary>
		/// Tries the first 14 reference characters, then the first 6, among Ch beneficiaries of
		/// this participant number; Load calls it only with a 27-character reference.
		/// </summary>
		private void LoadBeneficiary(string comReference, string esrAccount)
		{
			var ben = Beneficiary.GetBeneficiaryFromComReferenceESR(comReference.Substring(0, 14), esrAccount, PaymentType.Ch);
			if (ben == null)
			{
				ben = Beneficiary.GetBeneficiaryFromComReferenceESR(comReference.Substring(0, 6), esrAccount, PaymentType.Ch);
			}

			LoadBeneficiaryData(ben);
		}

		/// <summary>
		/// Fills only the separate beneficiary (plzAddress2) and the booking text; a null or failed
		/// conversion changes nothing.
		/// </summary>
		private void LoadBeneficiaryData(Beneficiary ben)
		{
			if (ben != null)
			{
				if (BeneficiaryAddressConversionManager.Convert(ben.BeneficiaryID.Value, ref ben))
				{
					plzAddress2.Address = ben.GetBeneficiaryAddress();

					this.cbBookingtexts1.Text = ben.Bookingtext;
				}
			}
		}

		/// <summary>
		/// Returns true only when a beneficiary was found and its address converted.
		/// </summary>
		private bool LoadBank(string strKonto)
		{
			var ben = Beneficiary.GetBeneficiaryFromAccount(strKonto, DebitAccountType.All, PaymentType.Esr);
			if (ben != null)
			{
				if (BeneficiaryAddressConversionManager.Convert(ben.BeneficiaryID.Value, ref ben))
				{
					plzAddress1.Address = ben.GetBeneficiaryAddress();
					this.cbBookingtexts1.Text = ben.Bookingtext;

					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Called by the amount box to round CHF amounts. When RoundAmountTo5 changes the value,
		/// the user is asked: OK keeps the rounded value, Cancel keeps the typed value and turns
		/// rounding off in the profile and for this dialog.
		/// </summary>
		private double tbBetrag1_TBBetragRoundAmount(double amount)
		{
			if (this.radioButton1.Checked && this.roundCHFAmount)
			{
				var newAmount = Utilities.RoundAmountTo5(amount);
				if (newAmount != amount)
				{
					var result = new MsgBoxCheck().Show("ShowRoundAmountWarning", DialogResult.OK, Strings.String104, Strings.String160, Strings.String161, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
					if (result == DialogResult.Cancel)
					{
						Settings.WriteProfileBool("IxsaTro", "RoundCHFAmount", false);
						this.roundCHFAmount = false;
					}
					else
					{
						amount = newAmount;
					}
				}
			}

			return amount;
		}

		/// <summary>
		/// Return default fibu text
		/// </summary>
		protected override string GetWinFibuDefaultText()
		{
			// Template tokens: %ZA, %BT (booking text) and %KO (reference) are replaced here, and
			// the rest by the address. The default "%BT - %BE1, %BE4" with booking text "Rent"
			// becomes "Rent - %BE1, %BE4" before the address step.
			var sTemp = Settings.GetProfileString("IxsaTro", "WinFibuBuchungstext", @"%BT - %BE1, %BE4");
			sTemp = sTemp.Replace("%ZA", Strings.String173);
			sTemp = sTemp.Replace("%BT", cbBookingtexts1.Text);

			// The separate beneficiary is used when valid; otherwise plzAddress1.
			AddressBase beneficiaryAddress = plzAddress2.Address;
			if (!beneficiaryAddress.IsValid())
			{
				beneficiaryAddress = plzAddress1.Address;
			}

			sTemp = sTemp.Replace("%KO", tbReferenz1.Text);

			return beneficiaryAddress.ReplaceFibuDefaultText(sTemp);
		}

		/// <summary>
		/// Only the button that becomes checked sets the panel image, so the image shows the
		/// selected currency.
		/// </summary>
		private void radioButton1_CheckedChanged(object sender, EventArgs e)
		{
			if (this.radioButton1.Checked)
			{
				this.panelES.BackgroundImage = Images.chfesr;
			}
		}

		private void radioButton2_CheckedChanged(object sender, EventArgs e)
		{
			if (this.radioButton2.Checked)
			{
				this.panelES.BackgroundImage = Images.euresr;
			}
		}

		/// <summary>
		/// Address format is checked again on leaving either box and when the debit account
		/// changes, since both can change the result.
		/// </summary>
		private void plzAddress1_Leave(object sender, EventArgs e)
		{
			CheckAddressFormat(plzAddress1, btnIso1);
		}

		private void plzAddress2_Leave(object sender, EventArgs e)
		{
			CheckAddressFormat(plzAddress2, btnIso2);
		}

		private void cbDebitAccounts1_AccountSelectionChanged(Account account)
		{
			CheckAddressFormat(plzAddress1, btnIso1);
			CheckAddressFormat(plzAddress2, btnIso2);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout of the controls added to the base panelES. Each SetChildIndex(…, 0) brings its
		/// control to the front, so the control moved last (lblCodeLine) ends up on top. Both
		/// address boxes start as empty structured addresses with country CH, CHF is checked by
		/// default, and the amount takes two decimals and no negatives.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgStandingOrderESR));
			ZalroRix.Shared.Core.StructuredAddress.StructuredAddress structuredAddress1 = new ZalroRix.Shared.Core.StructuredAddress.StructuredAddress();
			ZalroRix.Shared.Core.StructuredAddress.StructuredAddress structuredAddress2 = new ZalroRix.Shared.Core.StructuredAddress.StructuredAddress();
			this.plzAddress1 = new TBAddress(true);
			this.plzAddress2 = new TBAddress(true);
			this.tbReferenz1 = new TBReferenz();
			this.tbesrTeilnehmer1 = new TBESRTeilnehmer();
			this.tbBetrag1 = new TBBetrag();
			this.radioButton1 = new FocusedRadioButton();
			this.radioButton2 = new FocusedRadioButton();
			this.lblCurrency = new Label();
			this.lblLInhaber1 = new Label();
			this.lblLInhaber2 = new Label();
			this.lblLInhaber3 = new Label();
			this.lblLInhaber4 = new Label();
			this.btnPostAddrSearch = new Button();
			this.btnBankAddrSearch = new Button();
			this.btnPostkontoSearch = new Button();
			this.lblCodeLine = new Label();
			this.panelES.SuspendLayout();
			this.panelHeader.SuspendLayout();
			this.panelStandingOrder.SuspendLayout();
			this.panelCommon.SuspendLayout();
			this.SuspendLayout();

			this.helpProvider.SetShowHelp(this.label4, (bool)resources.GetObject("label4.ShowHelp"));
			this.helpProvider.SetShowHelp(this.label3, (bool)resources.GetObject("label3.ShowHelp"));

			resources.ApplyResources(this.panelES, "panelES");
			this.panelES.Controls.Add(this.lblCodeLine);
			this.panelES.Controls.Add(this.btnPostkontoSearch);
			this.panelES.Controls.Add(this.btnBankAddrSearch);
			this.panelES.Controls.Add(this.btnPostAddrSearch);
			this.panelES.Controls.Add(this.lblLInhaber4);
			this.panelES.Controls.Add(this.lblLInhaber3);
			this.panelES.Controls.Add(this.lblLInhaber2);
			this.panelES.Controls.Add(this.lblLInhaber1);
			this.panelES.Controls.Add(this.lblCurrency);
			this.panelES.Controls.Add(this.radioButton2);
			this.panelES.Controls.Add(this.radioButton1);
			this.panelES.Controls.Add(this.tbBetrag1);
			this.panelES.Controls.Add(this.tbesrTeilnehmer1);
			this.panelES.Controls.Add(this.tbReferenz1);
			this.panelES.Controls.Add(this.plzAddress2);
			this.panelES.Controls.Add(this.plzAddress1);
			this.helpProvider.SetShowHelp(this.panelES, (bool)resources.GetObject("panelES.ShowHelp"));
			this.panelES.Controls.SetChildIndex(this.btnIso1, 0);
			this.panelES.Controls.SetChildIndex(this.btnIso2, 0);
			this.panelES.Controls.SetChildIndex(this.plzAddress1, 0);
			this.panelES.Controls.SetChildIndex(this.plzAddress2, 0);
			this.panelES.Controls.SetChildIndex(this.tbReferenz1, 0);
			this.panelES.Controls.SetChildIndex(this.tbesrTeilnehmer1, 0);
			this.panelES.Controls.SetChildIndex(this.tbBetrag1, 0);
			this.panelES.Controls.SetChildIndex(this.radioButton1, 0);
			this.panelES.Controls.SetChildIndex(this.radioButton2, 0);
			this.panelES.Controls.SetChildIndex(this.lblCurrency, 0);
			this.panelES.Controls.SetChildIndex(this.lblLInhaber1, 0);
			this.panelES.Controls.SetChildIndex(this.lblLInhaber2, 0);
			this.panelES.Controls.SetChildIndex(this.lblLInhaber3, 0);
			this.panelES.Controls.SetChildIndex(this.lblLastInhaber, 0);
			this.panelES.Controls.SetChildIndex(this.lblLastBezeichnung, 0);
			this.panelES.Controls.SetChildIndex(this.lblLInhaber4, 0);
			this.panelES.Controls.SetChildIndex(this.btnPostAddrSearch, 0);
			this.panelES.Controls.SetChildIndex(this.btnBankAddrSearch, 0);
			this.panelES.Controls.SetChildIndex(this.btnPostkontoSearch, 0);
			this.panelES.Controls.SetChildIndex(this.lblCodeLine, 0);

			this.helpProvider.SetShowHelp(this.cbBookingtexts1, (bool)resources.GetObject("cbBookingtexts1.ShowHelp"));

			this.helpProvider.SetShowHelp(this.btnOK, (bool)resources.GetObject("btnOK.ShowHelp"));
			this.btnOK.Click += new EventHandler(this.btnOK_Click);

			this.helpProvider.SetShowHelp(this.btnCancel, (bool)resources.GetObject("btnCancel.ShowHelp"));

			this.helpProvider.SetShowHelp(this.cbDebitAccounts1, (bool)resources.GetObject("cbDebitAccounts1.ShowHelp"));
			this.cbDebitAccounts1.ShowTypes = DebitAccountType.Domestic;
			this.cbDebitAccounts1.AccountSelectionChanged += new AccountSelectionChangedHandler(this.cbDebitAccounts1_AccountSelectionChanged);

			resources.ApplyResources(this.lblLastInhaber, "lblLastInhaber");
			this.helpProvider.SetShowHelp(this.lblLastInhaber, (bool)resources.GetObject("lblLastInhaber.ShowHelp"));

			resources.ApplyResources(this.lblLastBezeichnung, "lblLastBezeichnung");
			this.helpProvider.SetShowHelp(this.lblLastBezeichnung, (bool)resources.GetObject("lblLastBezeichnung.ShowHelp"));

			this.helpProvider.SetShowHelp(this.lbPeriod, (bool)resources.GetObject("lbPeriod.ShowHelp"));

			this.panelHeader.BackColor = SystemColors.Control;
			this.helpProvider.SetShowHelp(this.panelHeader, (bool)resources.GetObject("panelHeader.ShowHelp"));

			this.helpProvider.SetShowHelp(this.panelStandingOrder, (bool)resources.GetObject("panelStandingOrder.ShowHelp"));
			this.helpProvider.SetShowHelp(this.panelCommon, (bool)resources.GetObject("panelCommon.ShowHelp"));
			this.helpProvider.SetShowHelp(this.label16, (bool)resources.GetObject("label16.ShowHelp"));
			this.helpProvider.SetShowHelp(this.comboBoxPeriod, (bool)resources.GetObject("comboBoxPeriod.ShowHelp"));
			this.helpProvider.SetShowHelp(this.tbDescription, (bool)resources.GetObject("tbDescription.ShowHelp"));
			this.helpProvider.SetShowHelp(this.checkBoxActive, (bool)resources.GetObject("checkBoxActive.ShowHelp"));
			this.helpProvider.SetShowHelp(this.dateTimePickerLastTime, (bool)resources.GetObject("dateTimePickerLastTime.ShowHelp"));
			this.helpProvider.SetShowHelp(this.dateTimePickerFirstTime, (bool)resources.GetObject("dateTimePickerFirstTime.ShowHelp"));
			this.helpProvider.SetShowHelp(this.checkBoxLastTime, (bool)resources.GetObject("checkBoxLastTime.ShowHelp"));
			this.helpProvider.SetShowHelp(this.checkBoxUseInBalance, (bool)resources.GetObject("checkBoxUseInBalance.ShowHelp"));
			this.helpProvider.SetShowHelp(this.lbTxtNextPer, (bool)resources.GetObject("lbTxtNextPer.ShowHelp"));
			this.helpProvider.SetShowHelp(this.lbTxtLastPer, (bool)resources.GetObject("lbTxtLastPer.ShowHelp"));

			this.btnIso2.FlatAppearance.BorderSize = 0;
			this.btnIso2.FlatAppearance.MouseDownBackColor = Color.Transparent;
			this.btnIso2.FlatAppearance.MouseOverBackColor = Color.Transparent;
			resources.ApplyResources(this.btnIso2, "btnIso2");
			this.helpProvider.SetShowHelp(this.btnIso2, (bool)resources.GetObject("btnIso2.ShowHelp"));

			this.btnIso1.FlatAppearance.BorderSize = 0;
			this.btnIso1.FlatAppearance.MouseDownBackColor = Color.Transparent;
			this.btnIso1.FlatAppearance.MouseOverBackColor = Color.Transparent;
			resources.ApplyResources(this.btnIso1, "btnIso1");
			this.helpProvider.SetShowHelp(this.btnIso1, (bool)resources.GetObject("btnIso1.ShowHelp"));

			this.customPanel.BackColor = Color.FromArgb(255, 238, 206);
			resources.ApplyResources(this.customPanel, "customPanel");
			this.helpProvider.SetShowHelp(this.customPanel, (bool)resources.GetObject("customPanel.ShowHelp"));

			structuredAddress1.BuildingNumber = "";
			structuredAddress1.CountryCode = "CH";
			structuredAddress1.Name = "";
			structuredAddress1.PostCode = "";
			structuredAddress1.StreetName = "";
			structuredAddress1.TownName = "";
			structuredAddress1.Type = AddressType.Structured;
			this.plzAddress1.Address = structuredAddress1;
			this.plzAddress1.BackColor = SystemColors.Window;
			resources.ApplyResources(this.plzAddress1, "plzAddress1");
			this.plzAddress1.Name = "plzAddress1";
			this.plzAddress1.Leave += new EventHandler(this.plzAddress1_Leave);

			structuredAddress2.BuildingNumber = "";
			structuredAddress2.CountryCode = "CH";
			structuredAddress2.Name = "";
			structuredAddress2.PostCode = "";
			structuredAddress2.StreetName = "";
			structuredAddress2.TownName = "";
			structuredAddress2.Type = AddressType.Structured;
			this.plzAddress2.Address = structuredAddress2;
			this.plzAddress2.BackColor = SystemColors.Window;
			resources.ApplyResources(this.plzAddress2, "plzAddress2");
			this.plzAddress2.Name = "plzAddress2";
			this.plzAddress2.Leave += new EventHandler(this.plzAddress2_Leave);

			resources.ApplyResources(this.tbReferenz1, "tbReferenz1");
			this.tbReferenz1.Name = "tbReferenz1";

			resources.ApplyResources(this.tbesrTeilnehmer1, "tbesrTeilnehmer1");
			this.tbesrTeilnehmer1.Name = "tbesrTeilnehmer1";
			this.tbesrTeilnehmer1.CtrlEnterPressed += new CtrlEnterPressedHandler(this.tbesrTeilnehmer1_CtrlEnterPressed);

			this.tbBetrag1.AllowNegative = false;
			this.tbBetrag1.AnzahlNachkommaStellen = 2;
			this.tbBetrag1.Betrag = 0D;
			this.tbBetrag1.BetragDecimal = 0.00m;
			resources.ApplyResources(this.tbBetrag1, "tbBetrag1");
			this.tbBetrag1.Name = "tbBetrag1";
			this.tbBetrag1.TBBetragRoundAmount += new TBBetragRoundAmountHandler(this.tbBetrag1_TBBetragRoundAmount);

			resources.ApplyResources(this.radioButton1, "radioButton1");
			this.radioButton1.Checked = true;
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.TabStop = true;
			this.radioButton1.UseVisualStyleBackColor = true;
			this.radioButton1.CheckedChanged += new EventHandler(this.radioButton1_CheckedChanged);
			this.radioButton1.Click += new EventHandler(this.radioButton1_Click);

			resources.ApplyResources(this.radioButton2, "radioButton2");
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.UseVisualStyleBackColor = true;
			this.radioButton2.CheckedChanged += new EventHandler(this.radioButton2_CheckedChanged);
			this.radioButton2.Click += new EventHandler(this.radioButton2_Click);

			resources.ApplyResources(this.lblCurrency, "lblCurrency");
			this.lblCurrency.Name = "lblCurrency";

			resources.ApplyResources(this.lblLInhaber1, "lblLInhaber1");
			this.lblLInhaber1.Name = "lblLInhaber1";

			resources.ApplyResources(this.lblLInhaber2, "lblLInhaber2");
			this.lblLInhaber2.Name = "lblLInhaber2";

			resources.ApplyResources(this.lblLInhaber3, "lblLInhaber3");
			this.lblLInhaber3.Name = "lblLInhaber3";

			resources.ApplyResources(this.lblLInhaber4, "lblLInhaber4");
			this.lblLInhaber4.Name = "lblLInhaber4";

			this.btnPostAddrSearch.BackColor = Color.Transparent;
			this.btnPostAddrSearch.FlatAppearance.BorderSize = 0;
			this.btnPostAddrSearch.FlatAppearance.MouseDownBackColor = Color.Transparent;
			this.btnPostAddrSearch.FlatAppearance.MouseOverBackColor = Color.Transparent;
			resources.ApplyResources(this.btnPostAddrSearch, "btnPostAddrSearch");
			this.btnPostAddrSearch.Name = "btnPostAddrSearch";
			this.btnPostAddrSearch.UseVisualStyleBackColor = false;
			this.btnPostAddrSearch.Click += new EventHandler(this.btnPostAddrSearch_Click);
			this.btnPostAddrSearch.MouseEnter += new EventHandler(this.OnMouseEnterSearch);
			this.btnPostAddrSearch.MouseLeave += new EventHandler(this.OnMouseLeaveSearch);

			this.btnBankAddrSearch.BackColor = Color.Transparent;
			this.btnBankAddrSearch.FlatAppearance.BorderSize = 0;
			this.btnBankAddrSearch.FlatAppearance.MouseDownBackColor = Color.Transparent;
			this.btnBankAddrSearch.FlatAppearance.MouseOverBackColor = Color.Transparent;
			resources.ApplyResources(this.btnBankAddrSearch, "btnBankAddrSearch");
			this.btnBankAddrSearch.Name = "btnBankAddrSearch";
			this.btnBankAddrSearch.UseVisualStyleBackColor = false;
			this.btnBankAddrSearch.Click += new EventHandler(this.btnBankAddrSearch_Click);
			this.btnBankAddrSearch.MouseEnter += new EventHandler(this.OnMouseEnterSearch);
			this.btnBankAddrSearch.MouseLeave += new EventHandler(this.OnMouseLeaveSearch);

			this.btnPostkontoSearch.BackColor = Color.Transparent;
			this.btnPostkontoSearch.FlatAppearance.BorderSize = 0;
			this.btnPostkontoSearch.FlatAppearance.MouseDownBackColor = Color.Transparent;
			this.btnPostkontoSearch.FlatAppearance.MouseOverBackColor = Color.Transparent;
			resources.ApplyResources(this.btnPostkontoSearch, "btnPostkontoSearch");
			this.btnPostkontoSearch.Name = "btnPostkontoSearch";
			this.btnPostkontoSearch.UseVisualStyleBackColor = false;
			this.btnPostkontoSearch.Click += new EventHandler(this.btnPostkontoSearch_Click);
			this.btnPostkontoSearch.MouseEnter += new EventHandler(this.OnMouseEnterSearch);
			this.btnPostkontoSearch.MouseLeave += new EventHandler(this.OnMouseLeaveSearch);

			resources.ApplyResources(this.lblCodeLine, "lblCodeLine");
			this.lblCodeLine.Name = "lblCodeLine";

			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.HelpButton = true;
			this.helpProvider.SetHelpNavigator(this, (HelpNavigator)resources.GetObject("$this.HelpNavigator"));
			this.Name = "DlgStandingOrderESR";
			this.helpProvider.SetShowHelp(this, (bool)resources.GetObject("$this.ShowHelp"));
			this.Load += new EventHandler(this.DlgStandingOrderESR_Load);
			this.panelES.ResumeLayout(false);
			this.panelES.PerformLayout();
			this.panelHeader.ResumeLayout(false);
			this.panelStandingOrder.ResumeLayout(false);
			this.panelStandingOrder.PerformLayout();
			this.panelCommon.ResumeLayout(false);
			this.panelCommon.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
