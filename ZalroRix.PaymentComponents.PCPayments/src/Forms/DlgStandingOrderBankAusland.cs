/*
 * Creates and edits foreign standing orders in a Windows Forms dialog whose layout depends on the
 * debit account. Post accounts get typePanel with three giro variants (rbGiroPlus, rbBankGiro,
 * rbPostGiro), whose fields are in panelPost1 and panelPost2. Every other account gets panelBank,
 * which takes a BIC or a bank address plus a charges choice. On load the form fills from a stored
 * standing order, a passed order object or constructor values, and a chosen beneficiary is
 * converted and spread over the visible fields. OK runs the validators for the visible layout,
 * then SaveDataBank or SaveDataPostGiro writes the order, refreshes the beneficiary and closes.
 * Country combos, address controls and the account field keep their country codes in step, and the
 * SEPA icon is re-evaluated after each relevant edit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using EntitySpaces.Interfaces;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.PaymentComponents.PCPayments.Managers;
using ZalroRix.Shared.Core;
using static ZalroRix.Shared.Core.Constants;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.TextBoxes;
using ZalroRix.Shared.GUI.Controls.ComboBoxes;
using ZalroRix.Shared.GUI.Forms;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.Resources;
using SELLAZA.CoreLib;

namespace ZalroRix.PaymentComponents.PCPayments.Forms {
	/// <summary>
	/// Extends DlgStandingOrder. Both save paths rely on base members such as
	/// modifiedStandingOrderId, affectedDSN, DebitIsSepa, _beneficiaryAddress and _bankAddress, so
	/// the base class state must be consistent before OK is pressed.
	/// </summary>
	public class DlgStandingOrderBankAusland : DlgStandingOrder {
		/// <summary>
		/// Currency code handed in by the prefill constructor; the load handler only applies it
		/// when it is exactly three characters long, and SaveDataPostGiro overwrites it with the
		/// value returned by GetCurrency().
		/// </summary>
		private string currency = string.Empty;
		/// <summary>
		/// Free-text bank instructions. Writing them through the MoreInstructions property also
		/// starts or stops the blinking of the instruction button, and any non-empty value makes
		/// IsAuslandSepa return false.
		/// </summary>
		private string moreInstructions = string.Empty;
		/// <summary>
		/// Toggled on every timer tick to choose which of the two instruction button images is
		/// shown next.
		/// </summary>
		private bool moreInstruktionAlternativeIcon = false;
		/// <summary>
		/// Stays null until the first country combo is loaded; the null check in the three loaders
		/// ensures DlgIZVListe.BuildCountryMap runs at most once per dialog.
		/// </summary>
		private Hashtable ezagCountries;
		private List<string> clearingSystemCountries = null;			// Länder, die SCT unter BIC oder Ortskennung zulassen
		/// <summary>
		/// Rows filled by DlgIZVListe.LoadIZVListe on load and after the info dialog;
		/// ValidateEZAGCombination searches them for a matching account, product, country and
		/// currency.
		/// </summary>
		private List<IZVItem> IZVListe = new List<IZVItem>();
		/// <summary>
		/// Country codes loaded together with IZVListe; LoadLaenderComboGIP offers only countries
		/// whose code appears here, comparing against the trimmed entries.
		/// </summary>
		private List<string> GIPListe = new List<string>();
		/// <summary>
		/// Country entries searched by GetCountryCodeNameFromCode and used to fill cbPostLand and
		/// cbBankLand; selections made by code only succeed for codes present in this list.
		/// </summary>
		private List<CountryCodeName> ezagListe = new List<CountryCodeName>();
		/// <summary>
		/// Decides whether cbBankLand and its label are shown in the bank layout; account selection
		/// sets it from the bank's pain.001 support, and archive mode can override it from the
		/// stored payment.
		/// </summary>
		private bool isIsoBankPayment = false;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TBDictionary tbBankkonto;
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TBMessage tbMessage;
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag tbBetrag1;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label10;
		private ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCurrencies mccbWaehrungen1;
		private System.Windows.Forms.Button btnHolderSearch;
		private System.Windows.Forms.Button btnAccountSearch;
		private System.Windows.Forms.Label label5;
		private ZalroRix.Shared.GUI.Controls.FocusedCheckBox chbBIC;
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TextBoxBase tbFedwire;
		private System.Windows.Forms.Label lblFedwire;
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TextBoxBase tbBIC;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnMoreInstruktion;
		private System.Windows.Forms.ComboBox cbbInstruktion;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label lblBank;
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddress plzAddressBank;
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddress plzAddress;
		private System.Windows.Forms.Timer timer1;
		/// <summary>
		/// Beneficiary passed to the prefill constructor; when set it takes priority over looking a
		/// beneficiary up by the account text on load.
		/// </summary>
		private Guid beneficiaryId = Guid.Empty;
		private FocusedRadioButton rbGiroPlus;
		private FocusedRadioButton rbPostGiro;
		private FocusedRadioButton rbBankGiro;
		private System.Windows.Forms.Panel typePanel;
		private System.Windows.Forms.Panel panelBank;
		private System.Windows.Forms.Panel panelPost2;
		private System.Windows.Forms.CheckBox chbOurCost;
		private System.Windows.Forms.ComboBox cbPostLand;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.CheckBox chbUrgent;
		private System.Windows.Forms.Panel panelPost1;
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TextBoxBase tbPostBIC;
		private System.Windows.Forms.Label lblPostBIC;
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddress tbPostAddress;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Button btnInfo;
		private System.Windows.Forms.Label label14;
		private PictureBox pbSEPA;
		private LinkLabel lblSEPA;
		private Label labelBeneficiaryAccount;
		private ComboBox cbBankLand;
		private Label lblBankLand;

		/// <summary>
		/// Opens the dialog from an existing payment, which the base class receives; no standing
		/// order id is set here, so the load handler falls through to the StandingOrder or prefill
		/// branch.
		/// </summary>
		public DlgStandingOrderBankAusland(ZalroRix.Shared.DAL.DalUserData.Payment payment) : base(payment) {
			this.PaymentListId = Guid.Empty;
			this.EbppPaymentId = Guid.Empty;
			InitializeComponent();
			// Must follow InitializeComponent because it attaches handlers to controls that method
			// creates.
			RegisterAdditionalEvents();
		}

		/// <summary>
		/// Opens the dialog from a create or update parameter; the base class takes it over, and
		/// the load handler uses this.StandingOrder when the base exposes one.
		/// </summary>
		public DlgStandingOrderBankAusland(ZalroRix.Shared.DAL.DalUserData.StandingOrderCreateOrUpdateParam createParam) : base(createParam) {
			this.PaymentListId = Guid.Empty;
			this.EbppPaymentId = Guid.Empty;
			InitializeComponent();
			RegisterAdditionalEvents();
		}

		/// <summary>
		/// Opens an existing standing order for editing; setting modifiedStandingOrderId makes the
		/// load handler read the order from storage through LoadMask().
		/// </summary>
		public DlgStandingOrderBankAusland(Guid paymentId, Guid paymentListId) {
			Cursor.Current = Cursors.WaitCursor;
			this.modifiedStandingOrderId = paymentId;
			this.PaymentListId = paymentListId;
			this.EbppPaymentId = Guid.Empty;
			InitializeComponent();
			Cursor.Current = Cursors.Default;
			RegisterAdditionalEvents();
		}

		/// <summary>
		/// Prefills a new standing order from the caller's values. The account text, currency,
		/// debit account and beneficiary id set here are read in the load handler, which picks the
		/// debit account and beneficiary from them.
		/// </summary>
		public DlgStandingOrderBankAusland(string strDebitAccount, string strAccount, double dAmount, string strCurrency, bool addNewDebitAccount, Guid beneficiaryId) {
			this.modifiedStandingOrderId = Guid.Empty;
			this.PaymentListId = Guid.Empty;
			this.EbppPaymentId = Guid.Empty;
			InitializeComponent();
			this.tbBankkonto.Text = strAccount;
			this.tbBetrag1.Betrag = dAmount;
			this.currency = strCurrency;
			this.debitAccount = strDebitAccount;
			this.addNewDebitAccount = addNewDebitAccount;
			this.beneficiaryId = beneficiaryId;
			RegisterAdditionalEvents();
		} 

		/// <summary>
		/// Setter keeps the stored text and the button animation in step; assigning the backing
		/// field directly would leave the blinking state stale.
		/// </summary>
		public string MoreInstructions {
			get { return moreInstructions; }
			set {
				moreInstructions = value;
				SetInstructionAnimation();
			}
		}
	
		#region override of DlgStandingOrder

		/// <summary>
		/// Fibu-Default-Text
		/// </summary>
		protected override string GetWinFibuDefaultText() {
			// Builds the accounting text from the profile template, defaulting to "%BT - %BE1,
			// %BE4". %ZA, %KO (account text) and %BT (booking text) are replaced here; the address
			// object replaces the remaining placeholders, such as %BE1 and %BE4 in the default.
			string strDefaultText;	
			strDefaultText = Settings.GetProfileString("IxsaTro", "WinFibuBuchungstext", "%BT - %BE1, %BE4");
			strDefaultText = strDefaultText.Replace("%ZA", Strings.String175);
			strDefaultText = strDefaultText.Replace("%KO", tbBankkonto.Text);
			strDefaultText = strDefaultText.Replace("%BT", cbBookingtexts1.Text);
			return this.plzAddress.Address.ReplaceFibuDefaultText(strDefaultText);
		}

		#endregion

		#region events

		/// <summary>
		/// Load sequence: periods and the post/giro layout first, then the IZV lists, account
		/// autocomplete and the three charge options, and only then the data. The charge options
		/// must exist before data loading, because SetChargesDropdown selects index 0 to 2.
		/// </summary>
		private void DlgStandingOrderBankAusland_Load(object sender, EventArgs e) {
			LoadPeriods();
			// May refresh the IZV list through a dialog before the lists are read on the next
			// line.
			PreparePostAndGiro();
			using (DlgIZVListe dlgIZVListe = new DlgIZVListe(false)) {
				dlgIZVListe.LoadIZVListe(IZVListe, GIPListe);
			}
			tbBankkonto.AutoCompleteCustomSource = Beneficiary.GetAutoCompleteAccounts(PaymentType.ForeignInternalTransfer);
			// The order of these three entries must match SetChargesDropdown and SaveDataBank:
			// index 0 maps to IZV_RECEIVER, 1 to IZV_SHARED and 2 to IZV_CHARGES.
			cbbInstruktion.Items.Add(ZalroRix.PaymentComponents.PCPayments.Strings.String91);
			cbbInstruktion.Items.Add(ZalroRix.PaymentComponents.PCPayments.Strings.String92);
			cbbInstruktion.Items.Add(ZalroRix.PaymentComponents.PCPayments.Strings.String93);
			cbbInstruktion.SelectedIndex = 0;
			// Data source priority: a stored order id, then a standing order object from the base
			// class, then the constructor's prefill values.
			if (modifiedStandingOrderId != Guid.Empty) {
				LoadMask();
			} else {
				if (this.StandingOrder != null) {
					LoadMask(this.StandingOrder);
				} else { 
					// Currency
					if (currency.Length == 3) {
						this.mccbWaehrungen1.Text = currency;
					} 
					// DebitAccount
					if (debitAccount.Length > 0) {
						this.cbDebitAccounts1.SelectedAccount = IBANFunc.DisplayFormat(debitAccount);
					} else {
						// Without a given debit account, the default debit account id is resolved
						// to its display name.
						this.cbDebitAccounts1.SelectedAccount = Account.GetAccountFromID(DefaultItemFunctions.GetDefaultDebitAccount(), false);
					}
					if (tbBankkonto.Text.Length == 0) {
						// An empty account field starts the form in BIC mode.
						chbBIC.Checked = true;
					}
					// Basically the present of a beneficiary ID takes priority
					DebitAccountType requestedDebitAccountType = DebitAccountType.UNKNOWN;
					Beneficiary beneficiary = null;
					if (beneficiaryId != Guid.Empty) {
						beneficiary = GetBeneficiary(beneficiaryId, out requestedDebitAccountType);
					} else {
						if (tbBankkonto.Text.Length > 0) {
							beneficiary = GetBeneficiary(tbBankkonto.Text, out requestedDebitAccountType);
						}
					}
					// Beneficiaries of the four cash or international types ask for a domestic
					// debit account; EnsureDebitType is only called when a type was requested.
					if (requestedDebitAccountType != DebitAccountType.UNKNOWN) {
						EnsureDebitType(requestedDebitAccountType);
					}
					// Also handles a null beneficiary, in which case LoadBeneficiary only checks
					// chbBIC.
					LoadBeneficiary(beneficiary);
				}
			}
			// Called by hand because setting Checked to the value it already has raises no
			// CheckedChanged, yet the BIC or bank address controls must still match the box.
			chbBIC_CheckedChanged(chbBIC, new EventArgs());
			GuiUtilities.ValidateFormHeight(this);
			CheckAddressFormat(plzAddress, btnIso1);
		}

		//abroad
		private void btnOK_Click(object sender, System.EventArgs e) {
			// Nothing is saved when any validation fails or no target payment list can be
			// determined; the visible panel, not the radio buttons alone, decides which save path
			// runs.
			if (!ValidateData()) { return; }
			Guid targetPaymentListId = Guid.Empty;
			if (!GetPaymentListIdForPayment(ref targetPaymentListId)) { return; }
			if (panelBank.Visible) {
				SaveDataBank(targetPaymentListId);
			} else {
				if (rbGiroPlus.Checked || rbBankGiro.Checked || rbPostGiro.Checked) {
					SaveDataPostGiro(targetPaymentListId);
				}
			}
		}

		private void btnHolderSearch_Click(object sender, System.EventArgs e) {
			ProcessAccountSearch(DlgSelectHolder.SortType.Name);
		}

		private void btnAccountSearch_Click(object sender, System.EventArgs e) {
			ProcessAccountSearch(DlgSelectHolder.SortType.Account);
		}

		private void OnMouseEnterSearch(object sender, System.EventArgs e) {
			this.Cursor = Cursors.Hand;
		}

		private void OnMouseLeaveSearch(object sender, System.EventArgs e) {
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// In BIC mode only the BIC box is shown; otherwise the bank name and address and the
		/// clearing field are shown. The bank country list is reloaded because its filter depends
		/// on this mode.
		/// </summary>
		private void chbBIC_CheckedChanged(object sender, System.EventArgs e) {
			tbBIC.Visible = chbBIC.Checked;
			lblBank.Visible = !chbBIC.Checked;
			lblFedwire.Visible = !chbBIC.Checked;
			plzAddressBank.Visible = !chbBIC.Checked;
			tbFedwire.Visible = !chbBIC.Checked;
			ShowHideSepaIcon();
			UpdateLaenderComboBank();
		}

		/// <summary>
		/// Runs every 500 ms while instructions exist, alternating between two images; each tick
		/// flips the flag that selects the next image.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e) {
			if (moreInstruktionAlternativeIcon) {
				btnMoreInstruktion.Image = Images.weitere_instr_step0;
			} else {
				btnMoreInstruktion.Image = Images.weitere_instr_step1;
			}
			moreInstruktionAlternativeIcon = !moreInstruktionAlternativeIcon;
		}

		/// <summary>
		/// The instructions dialog opens read-only in ReadOnlyMode; only OK replaces the text,
		/// which restarts or stops the animation and refreshes the SEPA icon.
		/// </summary>
		private void btnMoreInstruktion_Click(object sender, System.EventArgs e) {
			using (DlgInstructions dlgInstructions = new DlgInstructions(this.MoreInstructions, ReadOnlyMode)) {
				if (dlgInstructions.ShowDialog() == DialogResult.OK) {
					this.MoreInstructions = dlgInstructions.Instructions;
					ShowHideSepaIcon();
				}
			}
		}

		/// <summary>
		/// The extra instructions button stays enabled for an empty field or any value that is not
		/// a valid IBAN, and is disabled as soon as a valid IBAN is entered.
		/// </summary>
		private void tbBankkonto_TextChanged(object sender, System.EventArgs e) {
			ShowHideSepaIcon();
			if (tbBankkonto.Text.Trim().Length > 0) {
				btnMoreInstruktion.Enabled = (IBANFunc.IsIBAN(tbBankkonto.Text) != IBANType.IBAN);
			} else {
				btnMoreInstruktion.Enabled = true;
			}
		}

		private void tbBankkonto_CtrlEnterPressed() {
			btnAccountSearch.PerformClick();
		}

		private void btnInfo_Click(object sender, EventArgs e) {
			CallIZVDialog(false);
		}

		/// <summary>
		/// Shared CheckedChanged handler of all three radio buttons; the sender tells
		/// UpdateTypeControls which button raised the event.
		/// </summary>
		private void rbPostZA_CheckedChanged(object sender, System.EventArgs e) {
			UpdateTypeControls(sender);
		}

		/// <summary>
		/// Switching radio buttons raises CheckedChanged for both the unchecked and the newly
		/// checked button. Each branch only acts when the sender is the checked button, or null for
		/// a forced refresh, so the layout is rebuilt once per switch.
		/// </summary>
		private void UpdateTypeControls(object sender) {
			panelBank.Visible = false;
			panelPost2.Visible = true;
			if (rbGiroPlus.Checked) {
				if (sender == rbGiroPlus || sender == null) {
					// Ens. Gironummer/Referenznummer/IBAN
					label1.Visible = true;
					tbBankkonto.Visible = true;
					labelBeneficiaryAccount.Visible = true;
					btnAccountSearch.Visible = true;
					panelPost1.Visible = true;
					lblPostBIC.Text = Strings.String131;
					// GiroPlus takes a BIC of up to 11 characters, fixes the currency to EUR and
					// offers only the countries in GIPListe.
					tbPostBIC.MaxLength = 11;
					// With a SEPA debit account the costs box is hidden and cleared. Otherwise it
					// is shown checked and locked, so SaveDataPostGiro sets IZV_CHARGES for this
					// variant.
					if (DebitIsSepa) {
						chbOurCost.Checked = false;
						chbOurCost.Visible = false;
						chbOurCost.Enabled = false;
					} else { 
						chbOurCost.Checked = true;
						chbOurCost.Visible = true;
						chbOurCost.Enabled = false;
					}
					chbUrgent.Checked = false;
					chbUrgent.Visible = false;
					mccbWaehrungen1.Text = "EUR";
					mccbWaehrungen1.Enabled = false;
					LoadLaenderComboGIP();
				}
			} else if (rbBankGiro.Checked) {
				if (sender == rbBankGiro || sender == null) {
					// Ens. Gironummer/Referenznummer/IBAN
					label1.Visible = true;
					tbBankkonto.Visible = true;
					labelBeneficiaryAccount.Visible = true;
					btnAccountSearch.Visible = true;
					panelPost1.Visible = true;
					lblPostBIC.Text = Strings.String130;
					// BankGiro allows up to 15 characters in the same field. SaveDataPostGiro
					// stores the value as a BIC or as a bank account number depending on its form.
					tbPostBIC.MaxLength = 15;
					chbOurCost.Visible = true;
					chbOurCost.Enabled = true;
					chbUrgent.Visible = true;
					mccbWaehrungen1.Enabled = true;
					LoadLaenderComboEZAG();
				}
			} else if (rbPostGiro.Checked) {
				// PostGiro hides the beneficiary account and the bank panel; SaveDataPostGiro
				// clears the account text and stores no BIC or bank address for this variant.
				if (sender == rbPostGiro || sender == null) {
					// Ens. Gironummer/Referenznummer/IBAN
					label1.Visible = false;
					tbBankkonto.Visible = false;
					labelBeneficiaryAccount.Visible = false;
					btnAccountSearch.Visible = false;
					panelPost1.Visible = false;
					chbOurCost.Visible = true;
					chbOurCost.Enabled = true;
					chbUrgent.Visible = true;
					mccbWaehrungen1.Enabled = true;
					LoadLaenderComboEZAG();
				}
			} 
		}
		
		/// <summary>
		/// Only CHF amounts are rounded while roundCHFAmount is set. If Utilities.RoundAmountTo5
		/// changes the value, OK accepts the rounded amount; Cancel keeps the typed amount and
		/// turns the check off in the profile and in this dialog.
		/// </summary>
		private double tbBetrag1_TBBetragRoundAmount(double amount) {
			if (mccbWaehrungen1.Text == "CHF" && roundCHFAmount == true) {
				double roundedAmount = Utilities.RoundAmountTo5(amount);
				if (roundedAmount != amount) {
					DialogResult result = new MsgBoxCheck().Show("ShowRoundAmountWarning", DialogResult.OK,												
						ZalroRix.PaymentComponents.PCPayments.Strings.String104, 
						ZalroRix.PaymentComponents.PCPayments.Strings.String160,
						ZalroRix.PaymentComponents.PCPayments.Strings.String161,
						MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
					if (result == DialogResult.Cancel) {
						// Nicht mehr fragen
						Settings.WriteProfileBool("IxsaTro", "RoundCHFAmount", false);
						roundCHFAmount = false;
					} else {
						amount = roundedAmount;
					}
				}
			}
			return amount;
		}
        
		#endregion

		#region Load/Save
		
		/// <summary>
		/// Reads the order by modifiedStandingOrderId and fills the form only when the query loads
		/// a row; otherwise the fields keep their defaults.
		/// </summary>
		private void LoadMask() {
			StandingOrder standingOrder = StandingOrder.Get(this.modifiedStandingOrderId);
			if (standingOrder.Query.Load()) {
				LoadMask(standingOrder);
			}
		}
        
		/// <summary>
		/// Fills the debit account, schedule, flags and common fields, then branches on the stored
		/// type. The combo is filled before the account is selected, because selecting an account
		/// needs the combo's entries.
		/// </summary>
		protected override void LoadMask(StandingOrder standingOrder) {
			Guid accountId = (Guid)standingOrder.AccountId;
			string accountName = Account.GetAccountFromID(accountId, true);
			cbDebitAccounts1.FillCombo();
			cbDebitAccounts1.SelectedAccount = accountName;
			cbDebitAccounts1.SelectedAccountId = accountId;

			if (standingOrder.FirstTime != null) {
				dateTimePickerFirstTime.Text = ((DateTime)standingOrder.FirstTime).ToShortDateString();
			}
			if (standingOrder.LastTime != null) {
				dateTimePickerLastTime.Text = ((DateTime)standingOrder.LastTime).ToShortDateString();
				// The last-execution checkbox follows whether an end date is stored; Invalidate
				// forces a repaint of the new state.
				checkBoxLastTime.Checked = true;
				checkBoxLastTime.Invalidate();
			} else {
				checkBoxLastTime.Checked = false;
				checkBoxLastTime.Invalidate();
			}
			if (standingOrder.LastPer != null) {
				lbTxtLastPer.Text = ((DateTime)standingOrder.LastPer).ToShortDateString();
			}
			if (standingOrder.NextPer != null) {
				lbTxtNextPer.Text = ((DateTime)standingOrder.NextPer).ToShortDateString();
			}
			int periodIndex = Period.GetIndex(standingOrder.Period);
			comboBoxPeriod.SelectedIndex = periodIndex;
			this.checkBoxActive.Checked = (bool)standingOrder.Active;
			// The use-in-balance box reflects only the MARK_AS_BOOKED bit of the stored flags.
			this.checkBoxUseInBalance.Checked = ((Utilities.GetSafeInt(standingOrder.Flag) & (int)PaymentFlag.MARK_AS_BOOKED) == (int)PaymentFlag.MARK_AS_BOOKED);
			this.tbDescription.Text = standingOrder.Description;
			this.cbBookingtexts1.Text = standingOrder.Bookingtext;
			this.plzAddress.Address = standingOrder.GetBeneficiaryAddress();

			// locals
			this.tbBetrag1.Betrag = Convert.ToDouble(standingOrder.Amount);
			this.tbMessage.Text = standingOrder.Message;
			// Currency is set before the type switch; for InternationalAccount, LoadGIPFields then
			// checks rbGiroPlus, whose handler forces EUR.
			this.mccbWaehrungen1.Text = standingOrder.Currency;
			switch (standingOrder.StandingOrderType) {
				case (short)PaymentType.InternationalAccount:
					LoadGIPFields(standingOrder);
					break;
				case (short)PaymentType.InternationalBillPayment:
				case (short)PaymentType.CashOnlyBank:
					LoadBGIFields(standingOrder);
					break;
				case (short)PaymentType.CashOnlyPost:
					LoadPCAFields(standingOrder);
					break;

				// Every type not listed above is loaded into the bank layout.
				default :
					// other than the above type (such as abroad)
					LoadFWFields(standingOrder);
					break;
			}
		}

		private void LoadGIPFields(StandingOrder standingOrder) {
			// The radio button is checked before the countries are selected, because its handler
			// clears and refills cbPostLand; in the reverse order the selection would be lost.
			rbGiroPlus.Checked = true;
			this.tbBankkonto.Text = IBANFunc.DisplayFormat(standingOrder.BenAccount);
			// The account is formatted as an IBAN first, and the result is then passed through the
			// post account display format.
			this.tbBankkonto.Text = ESRFunc.DisplayFormatPK(this.tbBankkonto.Text);
			this.tbPostAddress.Address = standingOrder.GetBankAddress();
			this.tbPostBIC.Text = standingOrder.BankBIC;
			cbPostLand.SelectedItem = GetCountryCodeNameFromCode(standingOrder.Country);
			cbBankLand.SelectedItem = GetCountryCodeNameFromCode(standingOrder.Country);
		}

		private void LoadGIPFields(Beneficiary ben) {
			if (ben != null) {
				// Converts Foreign or Domestic PCPayments Beneficiary to the new IBAN type Beneficiary (if needed)
				if (BeneficiaryAddressConversionManager.Convert((Guid)ben.BeneficiaryID, ref ben)) {
					rbGiroPlus.Checked = true;
					this.tbPostBIC.Text = ben.BankBIC;
					this.tbPostAddress.Address = ben.GetBankAddress();
					cbPostLand.SelectedItem = GetCountryCodeNameFromCode(ben.Country);
					cbBankLand.SelectedItem = GetCountryCodeNameFromCode(ben.Country);
				}
			}
		}

		
		private void LoadFWFields(StandingOrder standingOrder) {
			this.tbBankkonto.Text = IBANFunc.DisplayFormat(standingOrder.BenAccount);
			this.plzAddressBank.Address = standingOrder.GetBankAddress();
			this.tbFedwire.Text = standingOrder.BankAccount;
			this.tbBIC.Text = standingOrder.BankBIC;
			// BIC mode follows whether a BIC is stored: an empty BIC switches to bank address and
			// clearing mode.
			this.chbBIC.Checked = (this.tbBIC.Text.Length > 0);
			this.MoreInstructions = standingOrder.BankInstruction;
			SetChargesDropdown(Utilities.GetSafeInt(standingOrder.Flag));
			cbPostLand.SelectedItem = GetCountryCodeNameFromCode(standingOrder.Country);
			cbBankLand.SelectedItem = GetCountryCodeNameFromCode(standingOrder.Country);
			// Synchronises control visibility even when chbBIC.Checked did not change.
			chbBIC_CheckedChanged(chbBIC, new EventArgs());
		}

		private void LoadFWFields(Beneficiary ben) {
			if (ben != null) {
				// Converts Foreign or Domestic PCPayments Beneficiary to the new IBAN type Beneficiary (if needed)
				if (BeneficiaryAddressConversionManager.Convert((Guid)ben.BeneficiaryID, ref ben)) {
					this.plzAddressBank.Address = ben.GetBankAddress();
					this.tbFedwire.Text = ben.BankAccount;
					this.tbBIC.Text = ben.BankBIC;
					this.chbBIC.Checked = (this.tbBIC.Text.Length > 0);
					this.MoreInstructions = ben.BankInstruction;
					SetChargesDropdown(Utilities.GetSafeInt(ben.Flag));
					cbPostLand.SelectedItem = GetCountryCodeNameFromCode(ben.Country);
					cbBankLand.SelectedItem = GetCountryCodeNameFromCode(ben.Country);
				}
			}
			chbBIC_CheckedChanged(chbBIC, new EventArgs());
		}
		
		private void LoadBGIFields(StandingOrder standingOrder) {
			rbBankGiro.Checked = true;
			this.tbBankkonto.Text = IBANFunc.DisplayFormat(standingOrder.BenAccount);
			this.tbPostAddress.Address = standingOrder.GetBankAddress();
			// Mirrors SaveDataPostGiro, which stores a value in either BankAccount or BankBIC; the
			// bank account is preferred when both are present.
			this.tbPostBIC.Text = string.IsNullOrEmpty(standingOrder.BankAccount) ? standingOrder.BankBIC : standingOrder.BankAccount;
			cbPostLand.SelectedItem = GetCountryCodeNameFromCode(standingOrder.Country);
			cbBankLand.SelectedItem = GetCountryCodeNameFromCode(standingOrder.Country);
			// The costs and urgent boxes are decoded from the IZV_CHARGES and IZV_EXPRESS bits of
			// the stored flags.
			this.chbOurCost.Checked = (Utilities.GetSafeInt(standingOrder.Flag) & (int)PaymentFlag.IZV_CHARGES) == (int)PaymentFlag.IZV_CHARGES;
			this.chbUrgent.Checked = (Utilities.GetSafeInt(standingOrder.Flag) & (int)PaymentFlag.IZV_EXPRESS) == (int)PaymentFlag.IZV_EXPRESS;
		}

		/// <summary>
		/// Checks rbBankGiro before anything else, so the radio handler rebuilds the layout and the
		/// country list before values are filled in.
		/// </summary>
		private void LoadBGIFields(Beneficiary ben) {
			rbBankGiro.Checked = true;
			if (ben != null) {
				// Converts Foreign or Domestic PCPayments Beneficiary to the new IBAN type Beneficiary (if needed)
				if (BeneficiaryAddressConversionManager.Convert((Guid)ben.BeneficiaryID, ref ben)) {
					this.tbPostAddress.Address = ben.GetBankAddress();
					this.tbPostBIC.Text = ben.BankBIC;
					cbPostLand.SelectedItem = GetCountryCodeNameFromCode(ben.Country);
					cbBankLand.SelectedItem = GetCountryCodeNameFromCode(ben.Country);
				}
			}
			this.chbOurCost.Checked = (Utilities.GetSafeInt(ben.Flag) & (int)PaymentFlag.IZV_CHARGES) == (int)PaymentFlag.IZV_CHARGES;
			this.chbUrgent.Checked = (Utilities.GetSafeInt(ben.Flag) & (int)PaymentFlag.IZV_EXPRESS) == (int)PaymentFlag.IZV_EXPRESS;
		}

		/// <summary>
		/// Only the country and the two flag boxes are loaded; the PostGiro variant has no account
		/// or bank fields.
		/// </summary>
		private void LoadPGIFields(Beneficiary ben) {
			rbPostGiro.Checked = true;
			cbPostLand.SelectedItem = GetCountryCodeNameFromCode(ben.Country);
			cbBankLand.SelectedItem = GetCountryCodeNameFromCode(ben.Country);
			this.chbOurCost.Checked = (Utilities.GetSafeInt(ben.Flag) & (int)PaymentFlag.IZV_CHARGES) == (int)PaymentFlag.IZV_CHARGES;
			this.chbUrgent.Checked = (Utilities.GetSafeInt(ben.Flag) & (int)PaymentFlag.IZV_EXPRESS) == (int)PaymentFlag.IZV_EXPRESS;
		}

		private void LoadPCAFields(StandingOrder standingOrder) {
			rbPostGiro.Checked = true;
			cbPostLand.SelectedItem = GetCountryCodeNameFromCode(standingOrder.Country);
			cbBankLand.SelectedItem = GetCountryCodeNameFromCode(standingOrder.Country);
			this.chbOurCost.Checked = (Utilities.GetSafeInt(standingOrder.Flag) & (int)PaymentFlag.IZV_CHARGES) == (int)PaymentFlag.IZV_CHARGES;
			this.chbUrgent.Checked = (Utilities.GetSafeInt(standingOrder.Flag) & (int)PaymentFlag.IZV_EXPRESS) == (int)PaymentFlag.IZV_EXPRESS;
		}
		
		/// <summary>
		/// Maps stored flags to the charges combo. IZV_CHARGES wins over IZV_SHARED, so a value
		/// with both bits set selects index 2; neither bit, or any parse failure, selects index 0.
		/// </summary>
		private void SetChargesDropdown(int flagFromDB) {
			try {
				PaymentFlag flags = (PaymentFlag)Enum.Parse(typeof(PaymentFlag), flagFromDB.ToString());
				if ((flags & PaymentFlag.IZV_CHARGES) == PaymentFlag.IZV_CHARGES) {
					cbbInstruktion.SelectedIndex = 2;
				} else {
					if ((flags & PaymentFlag.IZV_SHARED) == PaymentFlag.IZV_SHARED) {
						cbbInstruktion.SelectedIndex = 1;
					} else {
						cbbInstruktion.SelectedIndex = 0;
					}
				}
			} catch { cbbInstruktion.SelectedIndex = 0; }
		}

		/// <summary>
		/// Linear search of ezagListe by country code; returns null when no entry matches, so a
		/// combo selection made with the result is left without an item.
		/// </summary>
		private CountryCodeName GetCountryCodeNameFromCode(string code) {
			foreach (CountryCodeName ccn in ezagListe) {
				if (ccn.Kennz == code) { return ccn; }
			}
			return null;
		}

		/// <summary>
		/// Searching by account sends the current account text with the address book type;
		/// searching by name sends the beneficiary name or first address line with the foreign
		/// transfer type.
		/// </summary>
		private void ProcessAccountSearch(DlgSelectHolder.SortType sortType) {
			DlgSelectHolder dlgSelectHolder;
			if (sortType == DlgSelectHolder.SortType.Account) {
				dlgSelectHolder = new DlgSelectHolder(PaymentType.AddressBook, this.tbBankkonto.Text, sortType);
			} else {
				dlgSelectHolder = new DlgSelectHolder(PaymentType.ForeignInternalTransfer, plzAddress.Address.GetNameOrAddressLine1(), sortType);
			}
			if (dlgSelectHolder.ShowDialog() == DialogResult.OK) {
				this.plzAddress.Address = dlgSelectHolder.Holder.GetBeneficiaryAddress();
				this.tbBankkonto.Text = IBANFunc.DisplayFormat(dlgSelectHolder.Holder.BenAccount);
				// With an account, the full beneficiary is read again by id and may require
				// switching the debit account type. If the user refuses the switch, the dialog is
				// disposed and nothing else is loaded.
				if (this.tbBankkonto.Text.Length > 0) {			
					DebitAccountType requestedDebitAccountType = DebitAccountType.UNKNOWN;
					Beneficiary beneficiary = GetBeneficiary(dlgSelectHolder.Holder.BeneficiaryID.Value, out requestedDebitAccountType);
					if (requestedDebitAccountType != DebitAccountType.UNKNOWN) {
						if (!EnsureDebitType(requestedDebitAccountType)) {
							dlgSelectHolder.Dispose();
							return;
						}
					}
					LoadBeneficiary(beneficiary);
				} else if ((PaymentType?)dlgSelectHolder.Holder.PaymentType == PaymentType.CashOnlyPost) {     // selected a post cash beneficiary without account
					if (!EnsureDebitType(DebitAccountType.DOMESTIC)) {
						dlgSelectHolder.Dispose();
						return;
					}
					LoadBeneficiary(dlgSelectHolder.Holder);
				}
				// The currency is taken from the selected holder even when no beneficiary fields
				// were loaded.
				this.mccbWaehrungen1.Text = dlgSelectHolder.Holder.Currency;
			}
			dlgSelectHolder.Dispose();
		}

		/// <summary>
		/// Searches the beneficiary by account text, as domestic while the post type panel is
		/// visible and as foreign otherwise, and reports the debit account type it needs.
		/// </summary>
		private Beneficiary GetBeneficiary(string strKonto, out DebitAccountType type) {
			type = DebitAccountType.UNKNOWN;
			Beneficiary beneficiary = Beneficiary.GetBeneficiaryFromAccount(strKonto, (typePanel.Visible ? DebitAccountType.DOMESTIC : DebitAccountType.FOREIGN), PaymentType.UNKNOWN);
			if (beneficiary != null) {
				GetRequestedDebitAccountType(beneficiary, out type);
			}
			return beneficiary;
		}

		private Beneficiary GetBeneficiary(Guid beneficiaryId, out DebitAccountType type) {
			type = DebitAccountType.UNKNOWN;
			Beneficiary beneficiary = Beneficiary.GetEntity(beneficiaryId);
			if (beneficiary != null) {
				GetRequestedDebitAccountType(beneficiary, out type);
			}
			return beneficiary;
		}

		/// <summary>
		/// CashOnlyBank, CashOnlyPost, InternationalAccount and InternationalBillPayment ask for a
		/// domestic debit account; every other payment type leaves the result UNKNOWN.
		/// </summary>
		private void GetRequestedDebitAccountType(Beneficiary ben, out DebitAccountType type) {
			type = DebitAccountType.UNKNOWN;
			if (ben != null) {
				PaymentType paymentMethod = (PaymentType)Enum.Parse(typeof(PaymentType), ben.PaymentType.ToString());
				if (paymentMethod == PaymentType.CashOnlyBank ||
					paymentMethod == PaymentType.CashOnlyPost ||
					paymentMethod == PaymentType.InternationalAccount ||
					paymentMethod == PaymentType.InternationalBillPayment) {
						type = DebitAccountType.DOMESTIC;
				}
			}
		}

		/// <summary>
		/// Fills the form from a beneficiary after converting it to the current address format.
		/// Type-specific loading runs first; the common block below then overwrites the beneficiary
		/// address, currency, BIC, bank address, clearing field, charges, instructions and booking
		/// text.
		/// </summary>
		private void LoadBeneficiary(Beneficiary ben) {
			if (ben != null) {
				// Converts Foreign or Domestic PCPayments Beneficiary to the new IBAN type Beneficiary (if needed)
				if (BeneficiaryAddressConversionManager.Convert((Guid)ben.BeneficiaryID, ref ben)) {
					PaymentType paymentMethod = (PaymentType)Enum.Parse(typeof(PaymentType), ben.PaymentType.ToString());
					switch (paymentMethod) {
						case PaymentType.InternationalAccount:
							LoadGIPFields(ben);
							break;
						case PaymentType.CashOnlyBank:
							LoadBGIFields(ben);
							break;
						case PaymentType.ForeignInternalTransfer:
						// Foreign and SEPA beneficiaries go to the BankGiro fields when a post
						// account is selected, and to the bank layout otherwise.
						case PaymentType.SEPA:
							if (typePanel.Visible) {
								LoadBGIFields(ben);
							} else {
								LoadFWFields(ben);
							}
							break;
						case PaymentType.CashOnlyPost:
						case PaymentType.InternationalBillPayment:
							LoadPGIFields(ben);
							break;
						// Tax authority and debit advice beneficiaries only get the common fields
						// below.
						case PaymentType.TaxAuthority:
							break;
						case PaymentType.DebitAdvise:
							break;
					}

					this.plzAddress.Address = ben.GetBeneficiaryAddress();
					this.mccbWaehrungen1.Text = ben.Currency;
					this.tbBIC.Text = ben.BankBIC;
					// BIC mode follows whether the beneficiary has a BIC, just as when loading a
					// stored order.
					this.chbBIC.Checked = (ben.BankBIC.Length > 0);
					this.plzAddressBank.Address = ben.GetBankAddress();
					this.tbFedwire.Text = ben.BankAccount;
					SetChargesDropdown(Utilities.GetSafeInt(ben.Flag));
					this.MoreInstructions = ben.BankInstruction;
					this.cbBookingtexts1.Text = ben.Bookingtext;

					// ENR 76136
					return;
				}
			}
			// With no beneficiary, or when the conversion fails, the form falls back to BIC mode.
			this.chbBIC.Checked = true;
		}

		/// <summary>
		/// Common checks first, then the checks for the visible layout or chosen giro variant, then
		/// confirmation prompts for the costs and urgent options (BankGiro and PostGiro only), and
		/// finally the decimal places check for the currency.
		/// </summary>
		private bool ValidateData() {
			if (!ValidateCommonData()) { return false; }
			if (panelBank.Visible) {
				if (!ValidateBankPayment()) { return false; }
			} else {
				if (rbGiroPlus.Checked) {
					if (!ValidatePostGiroPlus()) { return false; }
				} else if (rbPostGiro.Checked) {
					if (!ValidatePostGiro()) { return false; }
				} else if (rbBankGiro.Checked) {
					if (!ValidateBankGiro()) { return false; }
				}
			}
			if (!panelBank.Visible) {
				if (rbBankGiro.Checked || rbPostGiro.Checked) {
					if (chbOurCost.Checked) {
						if (MessageBox.Show(ZalroRix.PaymentComponents.PCPayments.Strings.String177, ZalroRix.PaymentComponents.PCPayments.Strings.String179, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK) {
							return false;
						}
					}
					if (chbUrgent.Checked) {
						if (MessageBox.Show(ZalroRix.PaymentComponents.PCPayments.Strings.String178, ZalroRix.PaymentComponents.PCPayments.Strings.String179, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK) {
							return false;
						}
					}
				}
			}
			return (ValidateCurrencyDecimal());
		}

		/// <summary>
		/// Returns the code of the selected post country, or an empty string when nothing is
		/// selected.
		/// </summary>
		private string GetPostLandKennzeichen() {
			if (cbPostLand.SelectedIndex >= 0) {
				return ((CountryCodeName)cbPostLand.SelectedItem).Kennz;
			} else {
				return String.Empty;
			}
		}
		
		/// <summary>
		/// Checks the bank layout in order: account present and IBAN form, beneficiary address of
		/// at least two lines, message of at most 120 characters, non-zero amount (except in
		/// payment list mode), three-letter currency, BIC or bank address, SEPA conditions for EUR,
		/// and a selected bank country when that combo is shown.
		/// </summary>
		private bool ValidateBankPayment() {
			if (tbBankkonto.Text.Length == 0) {
				Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String82, tbBankkonto, true);
				return false;
			}
			switch (IBANFunc.IsIBAN(tbBankkonto.Text,false)) {
					case IBANType.InvalidIBAN:
						Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String55, tbBankkonto, true);
						return false;
					case IBANType.IBAN:
						tbBankkonto.Text = IBANFunc.DisplayFormat(tbBankkonto.Text);
						break;
					// A value that is neither a valid nor an invalid IBAN is allowed only after
					// the user confirms the IBAN notice, unless that notice is turned off in the
					// settings.
					default:
						if (!ShowIbanWarning()) {
							tbBankkonto.SelectAll();
							tbBankkonto.Focus();
							return false;
						}
						break;
			}
			if (plzAddress.Address.LineCount() < 2) {
				Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String84, plzAddress, true);
				return false;
			}
			if (tbMessage.Text.Length > 120) {
				Balloon.Instance.ShowBalloonMessage(this, string.Format(ZalroRix.PaymentComponents.PCPayments.Strings.String85, 120), tbMessage, true);
				return false;
			}
			if (!PaymentListMode && tbBetrag1.Betrag == 0) {
				Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String53, tbBetrag1, true);
				return false;
			}
			if (mccbWaehrungen1.Text.Length != 3) {
				Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String54, mccbWaehrungen1, true);
				return false;
			}
			if (chbBIC.Checked) {
				if (!ValidateBIC(tbBIC.Text, tbBIC)) { return false; }
			} else {
				if (plzAddressBank.Address.LineCount() < 2) {
					Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String95, plzAddressBank, true);
					return false;
				}
			}
			// For EUR the SEPA dialog appears when the order does not meet all SEPA conditions;
			// the order is rejected only when the user leaves that dialog without OK.
			if (mccbWaehrungen1.Text == "EUR") {
				if (!ShowSepaDialog(false)) {
					return false;
				}
			}
			if (cbBankLand.Visible) {
				if (cbBankLand.SelectedIndex == -1) {
					Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String152, cbBankLand, true);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// GiroPlus requires a valid IBAN (any other account form is rejected), a valid BIC, and a
		/// bank address only while that field is enabled, which happens when the BIC is invalid.
		/// </summary>
		private bool ValidatePostGiroPlus() {
			if (tbBankkonto.Text.Length == 0) {
				Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String82, tbBankkonto, true);
				return false;
			}
			switch (IBANFunc.IsIBAN(tbBankkonto.Text, false)) {
				case IBANType.InvalidIBAN:
					Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String55, tbBankkonto, true);
					return false;
				case IBANType.IBAN:
					tbBankkonto.Text = IBANFunc.DisplayFormat(tbBankkonto.Text);
					break;
				default:
					Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String151, tbBankkonto, true);
					return false;
			}
			if (plzAddress.Address.LineCount() < 2) {
				Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String84, plzAddress, true);
				return false;
			}
			if (tbMessage.Text.Length > 140) {
				Balloon.Instance.ShowBalloonMessage(this, string.Format(ZalroRix.PaymentComponents.PCPayments.Strings.String85, 140), tbMessage, true);
				return false;
			}
			if (!PaymentListMode && tbBetrag1.Betrag == 0) {
				Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String53, tbBetrag1, true);
				return false;
			}
			if (!ValidateBIC(tbPostBIC.Text, tbPostBIC)) { return false; }
			if (tbPostAddress.Enabled && tbPostAddress.Address.LineCount() < 2) {
				Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String95, tbPostAddress, true);
				return false;
			}
			if (cbPostLand.SelectedIndex == -1) {
				Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String152, cbPostLand, true);
				return false;
			}
			// GiroPlus is checked as product "GI" against the IZV rows, using the debit account
			// currency, the post country, the order currency and the two options.
			return ValidateEZAGCombination(cbDebitAccounts1.SelectedAccountCurrency, ((CountryCodeName)cbPostLand.SelectedItem).Kennz, "GI", mccbWaehrungen1.Text, chbOurCost.Checked, chbUrgent.Checked);
		}

		/// <summary>
		/// PostGiro allows an empty account. For Switzerland a value that is not an IBAN is treated
		/// as a post account reference: it must format, pass the modulo 10 check and must not start
		/// with 00, 01 or 03.
		/// </summary>
		private bool ValidatePostGiro() {
			IBANType ibanType = IBANFunc.IsIBAN(tbBankkonto.Text);
			string landKennzeichen = GetPostLandKennzeichen();
			if (landKennzeichen == "CH") {
				string versandmitteilung = tbBankkonto.Text;
				if (ibanType == IBANType.None) {
					if (!ESRFunc.DisplayFormatPK(ref versandmitteilung)) {
						Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String153, tbBankkonto, true);
						return false;
					}
					tbBankkonto.Text = versandmitteilung;
					if (!ESRFunc.Modulo10(versandmitteilung)) {
						Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String154, tbBankkonto, true);
						return false;
					}
					if (versandmitteilung.StartsWith("01") ||
							 versandmitteilung.StartsWith("03") ||
								versandmitteilung.StartsWith("00")) {
									Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String155, tbBankkonto, true);
									return false;
					}
				}

			}
			switch (ibanType) {
				case IBANType.IBAN:
					tbBankkonto.Text = IBANFunc.DisplayFormat(tbBankkonto.Text);
					// In transfer format, characters 4 to 8, right after the country code and the
					// two check digits, must read 09000; any other IBAN is rejected for this
					// variant.
					if (IBANFunc.TransferFormat(tbBankkonto.Text).Substring(4, 5) != string.Format("0{0}","9000")) {
						Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String156, tbBankkonto, true);
						return false;
					}
					break;
				case IBANType.InvalidIBAN:
					Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String55, tbBankkonto, true);
					return false;
				// A Swiss value flagged NoIBAN is rejected; for other countries it is allowed
				// through.
				case IBANType.NoIBAN:
					if (landKennzeichen == "CH") {
						Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String156, tbBankkonto, true);
						return false;
					}
					break;
			}
			if (plzAddress.Address.LineCount() < 2) {
				Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String84, plzAddress, true);
				return false;
			}
			if (tbMessage.Text.Length > 140) {
				Balloon.Instance.ShowBalloonMessage(this, string.Format(ZalroRix.PaymentComponents.PCPayments.Strings.String85, 140), tbMessage, true);
				return false;
			}
			if (!PaymentListMode && tbBetrag1.Betrag == 0) {
				Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String53, tbBetrag1, true);
				return false;
			}
			if (mccbWaehrungen1.Text.Length != 3) {
				Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String54, mccbWaehrungen1, true);
				return false;
			}
			if (cbPostLand.SelectedIndex == -1) {
				Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String152, cbPostLand, true);
				return false;
			}
			// With an account the product is "GI", without one "CI"; the CI product also has to
			// match the costs and urgent options.
			string produkt = (tbBankkonto.Text.Length > 0) ? "GI" : "CI";
			return ValidateEZAGCombination(cbDebitAccounts1.SelectedAccountCurrency, ((CountryCodeName)cbPostLand.SelectedItem).Kennz, produkt, mccbWaehrungen1.Text, chbOurCost.Checked, chbUrgent.Checked);
		}

		/// <summary>
		/// BankGiro needs an account (IBAN format is applied when it is one) and a bank code field
		/// of 1 to 15 characters, the same limit UpdateTypeControls sets as MaxLength.
		/// </summary>
		private bool ValidateBankGiro() {
			if (tbBankkonto.Text.Length == 0) {
				Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String82, tbBankkonto, true);
				return false;
			}
			switch (IBANFunc.IsIBAN(tbBankkonto.Text, false)) {
				case IBANType.InvalidIBAN:
					Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String55, tbBankkonto, true);
					return false;
				case IBANType.IBAN:
					tbBankkonto.Text = IBANFunc.DisplayFormat(tbBankkonto.Text);
					break;
			}
			if (plzAddress.Address.LineCount() < 2) {
				Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String84, plzAddress, true);
				return false;
			}
			if (tbMessage.Text.Length > 140) {
				Balloon.Instance.ShowBalloonMessage(this, string.Format(ZalroRix.PaymentComponents.PCPayments.Strings.String85, 140), tbMessage, true);
				return false;
			}
			if (!PaymentListMode && tbBetrag1.Betrag == 0) {
				Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String53, tbBetrag1, true);
				return false;
			}
			if (tbPostBIC.Text.Length == 0 || tbPostBIC.Text.Length > 15) {
				Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String159, tbPostBIC, true);
				return false;
			}
			if (tbPostAddress.Enabled && tbPostAddress.Address.LineCount() < 2) {
				Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String95, tbPostAddress, true);
				return false;
			}
			if (cbPostLand.SelectedIndex == -1) {
				Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String152, cbPostLand, true);
				return false;
			}
			return ValidateEZAGCombination(cbDebitAccounts1.SelectedAccountCurrency, ((CountryCodeName)cbPostLand.SelectedItem).Kennz, "GI", mccbWaehrungen1.Text, chbOurCost.Checked, chbUrgent.Checked);
		}

		/// <summary>
		/// Swiss CHF giros with product GI are accepted at once. Otherwise the IZV rows are
		/// searched using account number 1 for a CHF debit account and 2 for any other; for GI a
		/// match on account, product, country and currency is enough, while CI also needs equal
		/// OurCost and Urgent values.
		/// </summary>
		private bool ValidateEZAGCombination(string debitCurrency, string land, string produkt, string currency, bool ourCost, bool urgent) {
			if (produkt == "GI" && land == "CH" && currency == "CHF") { return true; }
			int kontoNummer = (debitCurrency == "CHF") ? 1 : 2;
			foreach (IZVItem izvItem in IZVListe) {
				if (izvItem.Konto == kontoNummer && izvItem.Produkt == produkt && izvItem.Land == land && izvItem.Waehrung == currency) { 
					if (produkt == "GI") {
						return true;
					} else {
						// CI
						if (izvItem.OurCost == ourCost) {
							if (izvItem.Urgent == urgent) {
								return true;
							}
						}
					}
				}
			}
			// Without a match the user can open the list for that country, which rejects the
			// order, or confirm in a second prompt whose default button is No to accept it anyway.
			if (MessageBox.Show(ZalroRix.PaymentComponents.PCPayments.Strings.String157, ZalroRix.PaymentComponents.PCPayments.Strings.String179, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes) {
				using (DlgIZVListe dlgIZVListe = new DlgIZVListe(land)) {
					dlgIZVListe.ShowDialog();
				}
				return false;
			} else {
				if (MessageBox.Show(ZalroRix.PaymentComponents.PCPayments.Strings.String158, ZalroRix.PaymentComponents.PCPayments.Strings.String179, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes) {
					return true;
				} else {
					return false;
				}
			}
		}
	
		/// <summary>
		/// An empty text stops the timer and, with the flag set to true, calls one tick by hand;
		/// that tick shows the first image and flips the flag back to false.
		/// </summary>
		private void SetInstructionAnimation() {
			if (string.IsNullOrEmpty(moreInstructions)) {
				timer1.Stop();
				moreInstruktionAlternativeIcon = true;
				timer1_Tick(timer1, new EventArgs());
			} else {
				timer1.Start();
			}
		}

		/// <summary>
		/// BIC mode stores only the BIC. Address mode stores the bank address and clearing field
		/// instead, so the BIC and clearing values are never both set.
		/// </summary>
		private void SaveDataBank(Guid targetPaymentListId) {
			this._beneficiaryAddress = plzAddress.Address;
			string bankBIC = string.Empty;
			string fedwire = string.Empty;
			if (chbBIC.Checked) {
				bankBIC = tbBIC.Text;
			} else {
				_bankAddress = plzAddressBank.Address;
				fedwire = tbFedwire.Text;
			}
			PaymentFlag flags = 0;
			// Maps the charges combo back to a flag, the reverse of SetChargesDropdown: index 1
			// gives IZV_SHARED, 2 gives IZV_CHARGES and anything else IZV_RECEIVER.
			switch (cbbInstruktion.SelectedIndex) {
				default:
					flags = PaymentFlag.IZV_RECEIVER;
					break;
				case 1:
					flags = PaymentFlag.IZV_SHARED;
					break;
				case 2:
					flags = PaymentFlag.IZV_CHARGES;
					break;
			}
			if (checkBoxUseInBalance.Checked) {
				flags = flags | PaymentFlag.MARK_AS_BOOKED;
			}
			Guid accountId = cbDebitAccounts1.SelectedAccountId;
			string country = string.Empty;			
			PaymentType paymentMethod = PaymentType.ForeignInternalTransfer;
			// The country and the SEPA payment type are only set when the bank country combo is
			// visible; in every other case the order is saved as ForeignInternalTransfer with an
			// empty country.
			if (cbBankLand.Visible) {
				country = ((CountryCodeName)cbBankLand.SelectedItem).Kennz;
				if (IsAuslandSepa()) {
					paymentMethod = PaymentType.SEPA;   // SEPA credit transfer
				}
			}
			StandingOrderCreateOrUpdateParam createOrUpdateParam = new StandingOrderCreateOrUpdateParam() {
				StandingOrderId = modifiedStandingOrderId,
				PaymentType = paymentMethod,
				AccountId = cbDebitAccounts1.SelectedAccountId,
				Bookingtext = cbBookingtexts1.Text,
				Amount = tbBetrag1.Text.ToDecimal(0.0M),
				BenAccount = IBANFunc.TransferFormat(tbBankkonto.Text),				
				Message = tbMessage.Text,
				Currency = mccbWaehrungen1.Text,
				BankBIC = bankBIC,
				BankAccount = fedwire,
				Flags = (int)flags,
				BankInstruction = this.moreInstructions,
				Country = country,
				Abroad = true };
			// Lets the base class add its common fields, such as schedule and description, to the
			// parameter before it is written.
			UpdateStandingOrderParam(createOrUpdateParam);
			// In payment list mode nothing is written here, and the success check below depends on
			// the value affectedDSN already holds.
			if (!PaymentListMode) {
				affectedDSN = StandingOrder.UpdateStandingOrder(createOrUpdateParam);
			}
			if (affectedDSN == Guid.Empty) {
				MessageBox.Show(String.Format("{0}\n{1}", ZalroRix.PaymentComponents.PCPayments.Strings.String5, UserContext.Instance.LastErrorMessage), null, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			} else {
				// Only new orders store their debit account as the last one used in the profile.
				if (modifiedStandingOrderId == Guid.Empty) {
					Settings.WriteProfileString("IxsaTro", "LastAccountUsed", accountId.ToString());
				}
				// Updates the saved beneficiary entry with the account, addresses, country, bank
				// data, flags and instructions just used.
				Beneficiary.FreshUpAccount(new BeneficiaryCreateOrUpdateParam() {
					PaymentType = PaymentType.ForeignInternalTransfer,
					BenAccount = tbBankkonto.Text,
					Currency = mccbWaehrungen1.Text,
					Date = dateTimePickerFirstTime.Value.Date,
					Bookingtext = cbBookingtexts1.Text,
					BeneficiaryAddress = _beneficiaryAddress,
					BankAddress = _bankAddress,
					Country = country,
					BankBIC= bankBIC,
					FedWire = fedwire,
					Flags = flags,
					BankInstruction = this.moreInstructions
				});
				Account.UpdateAccount(KindOfDB.Personal, accountId, string.Empty);
				FinalizeDialog(DialogResult.OK, cbBookingtexts1.Text);
			}
		}


		// Überschreibung des Standardwertes, um die Genauigkeit der Beträge (auch bei Dauerauftraegen) sicher zu stellen.
		protected override double GetAmount() {
			// Reads the amount from the amount box text; the German comment above gives the
			// reason.
			return GetAmount(tbBetrag1.Text);
		}

		protected override string GetCurrency() {
			return GetCurrency(mccbWaehrungen1.Text);
		}

		/// <summary>
		/// The variant fixes the payment type: GiroPlus gives InternationalAccount, BankGiro gives
		/// CashOnlyBank and PostGiro gives CashOnlyPost, which also clears the account text.
		/// </summary>
		private void SaveDataPostGiro(Guid targetPaymentListId) {
			PaymentType paymentMethod = PaymentType.InternationalAccount;
			if (rbBankGiro.Checked) {
				paymentMethod = PaymentType.CashOnlyBank;
			} else if (rbPostGiro.Checked) {
				paymentMethod = PaymentType.CashOnlyPost;
				tbBankkonto.Text = string.Empty;
			}
			_beneficiaryAddress = plzAddress.Address;
			string bankBIC = string.Empty;
			if (paymentMethod != PaymentType.CashOnlyPost) {
				bankBIC = tbPostBIC.Text;
				_bankAddress = tbPostAddress.Address;
			}
			string country = ((CountryCodeName)cbPostLand.SelectedItem).Kennz;
			PaymentFlag flags = 0;
			// A GiroPlus order with a SEPA debit account always gets IZV_RECEIVER; otherwise only
			// a checked costs box sets IZV_CHARGES. The express and booked bits are added on top
			// in both cases.
			if (DebitIsSepa && paymentMethod == PaymentType.InternationalAccount) {
				flags = PaymentFlag.IZV_RECEIVER;
			} else {
				flags = chbOurCost.Checked ? PaymentFlag.IZV_CHARGES : 0;
			}
			flags = flags | (chbUrgent.Checked ? PaymentFlag.IZV_EXPRESS : 0);
			flags = flags | (checkBoxUseInBalance.Checked ? PaymentFlag.MARK_AS_BOOKED : 0);
			Guid accountId = cbDebitAccounts1.SelectedAccountId;
			currency = GetCurrency();
			string bic = string.Empty;
			string fw = string.Empty;
			if (paymentMethod == PaymentType.InternationalAccount) {		// GIP
				bic = bankBIC.Trim();
			} else if (paymentMethod == PaymentType.CashOnlyBank) {         // BGI
				// The BankGiro field holds either a BIC or another bank code. The pattern is not
				// anchored, so the trimmed length decides as well: "ABCDCHZZ" (8 characters) is
				// stored as BankBIC, while "123456789" fails the pattern and goes to BankAccount.
				Regex rex = new Regex(@"[A-Z]{6,6}[A-Z2-9][A-NP-Z0-9]([A-Z0-9]{3,3}){0,1}");
				if (rex.IsMatch(bankBIC)) {
					if (bankBIC.Trim().Length == 8 || bankBIC.Trim().Length == 11) {
						bic = bankBIC.Trim();
					} else {
						fw = bankBIC.Trim();
					}
				} else {
					fw = bankBIC.Trim();
				}
			} else {	// CI
				fw = bankBIC.Trim();
			}
			StandingOrderCreateOrUpdateParam createOrUpdateParam = new StandingOrderCreateOrUpdateParam() { 
				StandingOrderId = modifiedStandingOrderId,
				PaymentType = paymentMethod,
				AccountId = accountId,
				Bookingtext = cbBookingtexts1.Text,
				Amount = tbBetrag1.Text.ToDecimal(0.0M),
				BenAccount = IBANFunc.TransferFormat(tbBankkonto.Text),
				Message = tbMessage.Text,
				Currency = currency,
				BankBIC = bic,
				BankAccount = fw,
				Flags = (int)flags,
				Country = country,
				Abroad = true
			};
			UpdateStandingOrderParam(createOrUpdateParam);

			// Unlike SaveDataBank, this path decides whether to write from PaymentListId rather
			// than PaymentListMode.
			if (PaymentListId == Guid.Empty) {
				affectedDSN = StandingOrder.UpdateStandingOrder(createOrUpdateParam);
			}
			if (affectedDSN == System.Guid.Empty) {
				MessageBox.Show(String.Format("{0}\n{1}", ZalroRix.PaymentComponents.PCPayments.Strings.String5, UserContext.Instance.LastErrorMessage), null, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			} else {
				if (modifiedStandingOrderId == Guid.Empty) {
					Settings.WriteProfileString("IxsaTro", "LastAccountUsed", accountId.ToString());
				}
				// Unlike the bank path, this update carries the payment type of the chosen variant
				// and no bank instructions.
				Beneficiary.FreshUpAccount(new BeneficiaryCreateOrUpdateParam() { 				
				  PaymentType = paymentMethod,
				  BenAccount = tbBankkonto.Text,
				  Currency = mccbWaehrungen1.Text,
				  Date = dateTimePickerFirstTime.Value.Date,
				  Bookingtext = cbBookingtexts1.Text,
				  BeneficiaryAddress= _beneficiaryAddress,
				  BankAddress = _bankAddress,
				  Country = country,
				  BankBIC = bic,
				  FedWire= fw,
				  Flags= flags
				});
				Account.UpdateAccount(KindOfDB.Personal, accountId, string.Empty);
				
				FinalizeDialog(DialogResult.OK, cbBookingtexts1.Text);
			}
		}

		#endregion

		#region additional methods

		/// <summary>
		/// Asks DlgIZVListe whether its data needs refreshing; if so the list dialog runs in
		/// refresh mode under a wait cursor. The layout is then rebuilt for the checked radio
		/// button by passing null as the sender.
		/// </summary>
		private void PreparePostAndGiro() {
			if (DlgIZVListe.RefreshNeeded()) {
				// Processes pending window messages before the refresh dialog opens.
				Application.DoEvents();
				this.Cursor = Cursors.WaitCursor;
				CallIZVDialog(true);
				this.Cursor = Cursors.Default;
			}
			UpdateTypeControls(null);
		}

		/// <summary>
		/// Shows the bank layout and hides both post panels; the country combo is shown only when
		/// isIsoBankPayment is set.
		/// </summary>
		private void PrepareBank() {
			// Ens. Gironummer/Referenznummer/IBAN
			label1.Visible = true;
			tbBankkonto.Visible = true;
			labelBeneficiaryAccount.Visible = true;
			btnAccountSearch.Visible = true;
			panelBank.Visible = true;
			panelPost1.Visible = false;
			panelPost2.Visible = false;
			mccbWaehrungen1.Enabled = true;

			// ENR 86567
			if (ArchiveMode) {
				// In archive mode, the country combo is shown only for payments that have a SELLAZA
				// status flag.
				Payment payment = Payment.Get(this.modifiedStandingOrderId);
				if (payment != null) {
					isIsoBankPayment = payment.SELLAZAStatusFlag == null ? false : true;
				}
			}
			cbBankLand.Visible = isIsoBankPayment;
			lblBankLand.Visible = isIsoBankPayment;
		}

		/// <summary>
		/// Shows the IZV list dialog, then reloads IZVListe and GIPListe from it, so later
		/// validation uses the current rows.
		/// </summary>
		private void CallIZVDialog(bool refresh) {		
			using (DlgIZVListe dlgIZVListe = new DlgIZVListe(refresh)) {
				dlgIZVListe.ShowDialog();
				dlgIZVListe.LoadIZVListe(IZVListe, GIPListe);
			}
		}

		private void LoadLaenderComboGIP() {
			this.cbPostLand.Items.Clear();
			// With an empty GIPListe the combo stays empty, and ValidatePostGiroPlus then asks for
			// a country.
			if (GIPListe.Count == 0) { return; }
			if (ezagCountries == null) {
				// Liste mit CountryCodeName-Objekten füllen, falls noch nicht geschehen
				ezagCountries = new Hashtable();
				DlgIZVListe.BuildCountryMap(ezagListe, ezagCountries);
			}
			foreach (CountryCodeName ccn in ezagListe) {
				if (FoundInArray(GIPListe, ccn.Kennz)) {
					cbPostLand.Items.Add(ccn);
				}
			}
			// Leaves no country selected, so a country must be chosen or set by the caller
			// afterwards.
			cbPostLand.SelectedIndex = -1;
		}

	
		/// <summary>
		/// True when any entry equals the target after trimming spaces from the entry; the target
		/// itself is not trimmed.
		/// </summary>
		private bool FoundInArray(List<string> arr, string target)
		{
			return arr.Exists(
				delegate(string p) {
					return p.Trim() == target;
				}
			);
		}

	
		/// <summary>
		/// Offers every country in ezagListe for BankGiro and PostGiro and reloads the unfiltered
		/// bank country list as well.
		/// </summary>
		private void LoadLaenderComboEZAG() {
			this.cbPostLand.Items.Clear();
			if (ezagCountries == null) {
				// Liste mit CountryCodeName-Objekten füllen, falls noch nicht geschehen
				ezagCountries = new Hashtable();
				DlgIZVListe.BuildCountryMap(ezagListe, ezagCountries);
			}
			foreach (CountryCodeName ccn in ezagListe) {
				cbPostLand.Items.Add(ccn);
			}
			this.cbPostLand.SelectedIndex = -1;
			LoadLaenderComboBank(false);
		}

		/// <summary>
		/// With filter set, only countries in the clearing system list (fetched once and cached)
		/// are offered. selectedField restores the previous choice when its code is still in the
		/// list.
		/// </summary>
		private void LoadLaenderComboBank(bool filter = false, CountryCodeName selectedField = null) {
			this.cbBankLand.Items.Clear();
			if (ezagCountries == null) {
				// Liste mit CountryCodeName-Objekten füllen, falls noch nicht geschehen
				ezagCountries = new Hashtable();
				DlgIZVListe.BuildCountryMap(ezagListe, ezagCountries);
			}
			if (filter && clearingSystemCountries == null) {
				clearingSystemCountries = ExternalClearingSystemIdentification.GetSupportedCountries();
			}
			foreach (CountryCodeName ccn in ezagListe) {
				if (filter) {
					if (clearingSystemCountries.IndexOf(ccn.Kennz) != -1) {
						cbBankLand.Items.Add(ccn);
					}
				} else {
					cbBankLand.Items.Add(ccn);
				}
				if (selectedField != null && selectedField.Kennz == ccn.Kennz) {
					cbBankLand.SelectedItem = ccn;
				}
			}
		}

		/// <summary>
		/// Only acts while the bank country combo is visible. Filtering applies when BIC mode is
		/// off and the clearing field has text, so typing a clearing code narrows the countries
		/// while keeping the current selection if still offered.
		/// </summary>
		private void UpdateLaenderComboBank() {
			if (cbBankLand.Visible) {
				if (cbBankLand.SelectedItem != null) {
					LoadLaenderComboBank((!chbBIC.Checked && tbFedwire.TextLength > 0), (CountryCodeName)cbBankLand.SelectedItem);
				} else {
					LoadLaenderComboBank((!chbBIC.Checked && tbFedwire.TextLength > 0), null);
				}
			}
		}

		/// <summary>
		/// Shows the coloured SEPA icon when IsAuslandSepa holds and the grey one otherwise.
		/// </summary>
		private void ShowHideSepaIcon() {
			if (IsAuslandSepa()) {
				pbSEPA.Image = Images.sepa2.ToBitmap();
			} else {
				pbSEPA.Image = Images.sepa2grey.ToBitmap();
			}
		}

		/// <summary>
		/// Opens the SEPA dialog with each condition's result when the order is not SEPA-compliant,
		/// or always in info mode; returns false only when that dialog ends without OK.
		/// </summary>
		private bool ShowSepaDialog(bool infoOnly) {
			bool bSEPAIBAN = false;
			bool bSEPAEUR = false;
			bool bSEPABIC = false;
			bool bSEPASHA = false;
			bool bSEPAINS = false;
			bool bSEPAVAL = false;
			bool? bSEPACOUNTRY = null;
			if (!IsAuslandSepa(ref bSEPAIBAN, ref bSEPAEUR, ref bSEPABIC, ref bSEPASHA, ref bSEPAINS, ref bSEPAVAL, ref bSEPACOUNTRY) || infoOnly) {
				using (DlgSepa dlgSepa = new DlgSepa(bSEPAIBAN, bSEPAEUR, bSEPABIC, bSEPASHA, bSEPAINS, bSEPAVAL, bSEPACOUNTRY, infoOnly)) {
					if (dlgSepa.ShowDialog() != DialogResult.OK) {
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Wrapper that evaluates the SEPA conditions without reporting each one.
		/// </summary>
		private bool IsAuslandSepa() {
			bool bSEPAIBAN = false;
			bool bSEPAEUR = false;
			bool bSEPABIC = false;
			bool bSEPASHA = false;
			bool bSEPAINS = false;
			bool bSEPAVAL = false;
			bool? bSEPACOUNTRY = false;
			return IsAuslandSepa(ref bSEPAIBAN, ref bSEPAEUR, ref bSEPABIC, ref bSEPASHA, ref bSEPAINS, ref bSEPAVAL, ref bSEPACOUNTRY);
		}

		/// <summary>
		/// Starts with every condition true and clears those that fail: IBAN account, BIC mode with
		/// a BIC, EUR, charges index 0 and no extra instructions. The country result is null while
		/// cbBankLand is hidden, which leaves country out of the decision.
		/// </summary>
		private bool IsAuslandSepa(ref bool bSEPAIBAN, ref bool bSEPAEUR, ref bool bSEPABIC, ref bool bSEPASHA, ref bool bSEPAINS, ref bool bSEPAVAL, ref bool? bSEPACOUNTRY) {
			bSEPAIBAN = bSEPAEUR = bSEPABIC = bSEPASHA = bSEPAINS = bSEPAVAL = true;
			if (tbBankkonto.Text.Trim().Length > 0) {
				if (IBANFunc.IsIBAN(tbBankkonto.Text) != IBANType.IBAN) {
					bSEPAIBAN = false;
				}
			} else {
				bSEPAIBAN = false;
			}
			if (this.chbBIC.Checked == false || tbBIC.Text.Trim().Length == 0) {
				bSEPABIC = false;
			}
			if (mccbWaehrungen1.Text != "EUR") {
				bSEPAEUR = false;
			}
			if (cbbInstruktion.SelectedIndex != 0) {
				bSEPASHA = false;
			}
			if (!string.IsNullOrEmpty(this.moreInstructions)) {
				bSEPAINS = false;
			}
			if (cbBankLand.Visible) {
				if (cbBankLand.SelectedItem != null) {
					if (Sellaza.Welletro.DocumentHandler.Resources.SepaData.IsSepaCountry(((CountryCodeName)cbBankLand.SelectedItem).Kennz)) {
						bSEPACOUNTRY = true;
					} else {
						bSEPACOUNTRY = false;
					}
				} else {
					bSEPACOUNTRY = false;
				}
			} else {
				bSEPACOUNTRY = null;
			}
			// Example: IBAN, BIC, EUR, first charges option, no instructions and a hidden country
			// combo give true; the same order with a selected non-SEPA country gives false.
			if (bSEPAIBAN && bSEPAEUR && bSEPABIC && bSEPASHA && bSEPAINS && bSEPAVAL) {
				if (!bSEPACOUNTRY.HasValue || bSEPACOUNTRY == true) {
					return true;
				}
			}
			return false;
		}

		private void cbbInstruktion_SelectedIndexChanged(object sender, System.EventArgs e) {
			ShowHideSepaIcon();
		}

		private void mccbWaehrungen1_EventCurrencySelectionChangedHandler(string currency) {
			ShowHideSepaIcon();
		}

		private void lblSEPA_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			ShowSepaDialog(true);
		}

		/// <summary>
		/// Skips the IBAN notice when the global setting says to hide it; otherwise continues only
		/// if the notice dialog returns OK.
		/// </summary>
		private bool ShowIbanWarning() {
			if (Utilities.GetSafeBool(GlobalSettings.GetProfileBool("MsgBoxCheck", "HideIbanInfo", false, null, false))) {
				return true;
			} else {
				using (DlgIbanInfo dlg = new DlgIbanInfo()) {
					return dlg.ShowDialog() == DialogResult.OK;
				}
			}
		}

		/// <summary>
		/// Repeats the rule from tbBankkonto_TextChanged once the form is visible, so a prefilled
		/// account sets the button state correctly.
		/// </summary>
		private void DlgStandingOrderBankAusland_Shown(object sender, System.EventArgs e) {
			if (this.tbBankkonto.Text.Trim().Length > 0) {
				btnMoreInstruktion.Enabled = (IBANFunc.IsIBAN(tbBankkonto.Text) != IBANType.IBAN);
			} else {
				btnMoreInstruktion.Enabled = true;
			}
		}

		/// <summary>
		/// A null account changes nothing. Otherwise the chosen country is remembered from the post
		/// combo, or the bank combo as fallback, and is reselected by code after the layout switch
		/// rebuilds the lists.
		/// </summary>
		private void cbDebitAccounts1_AccountSelectionChanged(Account account) {
			if (account == null) {
				return;
			}
			string currentCountry = string.Empty;
			if (cbPostLand.SelectedItem != null) { 
				currentCountry = ((CountryCodeName)cbPostLand.SelectedItem).Kennz;
			}
			if (cbBankLand.SelectedItem != null && string.IsNullOrEmpty(currentCountry)) { 
				currentCountry = ((CountryCodeName)cbBankLand.SelectedItem).Kennz;
			}
			// Post accounts get the type panel and the post/giro layout; all other accounts get
			// the bank layout, with the country combo shown only when the bank supports pain.001.
			this.typePanel.Visible = (account.Type == (short)DebitAccountType.Post);
			isIsoBankPayment = false;

			if (account.Type == (short)DebitAccountType.Post) {
				this.PreparePostAndGiro();
				// A BIC entered in one layout is copied into the other layout's field, so
				// switching accounts keeps it.
				if (!string.IsNullOrEmpty(tbBIC.Text)) {
					tbPostBIC.Text = tbBIC.Text;
					tbPostBIC.Invalidate();
				}
			} else {
				isIsoBankPayment = BankFeature.Pain001Supported(account.Bc);
				this.PrepareBank();
				if (!string.IsNullOrEmpty(tbPostBIC.Text)) {
					this.tbBIC.Text = tbPostBIC.Text;
					this.tbBIC.Invalidate();
				}
			}
			if (string.IsNullOrWhiteSpace(currentCountry)) {
				this.cbPostLand.SelectedItem = -1;
				this.cbBankLand.SelectedItem = -1;
			} else {
				this.cbPostLand.SelectedItem = GetCountryCodeNameFromCode(currentCountry);
				this.cbBankLand.SelectedItem = GetCountryCodeNameFromCode(currentCountry);
			}
			CheckAddressFormat(plzAddress, btnIso1);
		}

		private void dtDueDate_ValueChanged(object sender, System.EventArgs e) {
			ShowHideSepaIcon();
		}

		/// <summary>
		/// For SEPA debit accounts the post and giro radio labels change, and the urgent and costs
		/// boxes are hidden.
		/// </summary>
		protected override void PrepareForSepa(bool isSepa) {
			rbPostGiro.Text = isSepa ? ZalroRix.PaymentComponents.PCPayments.Strings.String324 : ZalroRix.PaymentComponents.PCPayments.Strings.String325;
			rbGiroPlus.Text = isSepa ? ZalroRix.PaymentComponents.PCPayments.Strings.String338 : ZalroRix.PaymentComponents.PCPayments.Strings.String339;
			chbUrgent.Visible = !isSepa;
			chbOurCost.Visible = !isSepa;
		}

		/// <summary>
		/// Showing or hiding the bank country combo reloads its list and rechecks SEPA, since the
		/// country only counts while the combo is visible.
		/// </summary>
		private void cbBankLand_VisibleChanged(object sender, EventArgs e) {
			this.UpdateLaenderComboBank();
			ShowHideSepaIcon();
		}

		private void tbFedwire_TextChanged(object sender, EventArgs e) {
			UpdateLaenderComboBank();
		}
	
		private void cbBankLand_SelectedIndexChanged(object sender, EventArgs e) {
			ShowHideSepaIcon();
		}

		private void plzAddress_Leave(object sender, EventArgs e) {
			CheckAddressFormat(plzAddress, btnIso1);
		}

		/// <summary>
		///	Es wird bei GIP gemacht -> ensure on switching between cash payment lists
		/// </summary>
		private void tbPostBIC_TextChanged(object sender, EventArgs e) {
			// A valid BIC disables the bank address field, and the validators ask for an address
			// only while it is enabled.
			tbPostAddress.Enabled = !IsValidBic(tbPostBIC.Text);
		}

		/// <summary>
		/// Spaces are ignored. The length must be 8 or 11 before the pattern is tried, so a wrong
		/// length and a wrong pattern show different balloon messages.
		/// </summary>
		private bool ValidateBIC(string bic, Control c) {
			bic = bic.Replace(" ", "");
			if (string.IsNullOrEmpty(bic) || bic.Length != 8 && bic.Length != 11) {
				Balloon.Instance.ShowBalloonMessage(this, ZalroRix.PaymentComponents.PCPayments.Strings.String94, c, true);
				return false;
			}
			if (!IsValidBic(bic)) {
				Balloon.Instance.ShowBalloonMessage(this, Strings.InvalidBIC, c, true);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Checks only when a currency and an amount are present. Example: with a currency that has
		/// no decimal places, "1250.00" passes and "1250.50" is rejected, because only an ending of
		/// "00" is allowed.
		/// </summary>
		private bool ValidateCurrencyDecimal() {
			if (mccbWaehrungen1 != null && !string.IsNullOrEmpty(mccbWaehrungen1.Text) &&
				tbBetrag1 != null && !string.IsNullOrEmpty(tbBetrag1.Text))	{
				if (tbBetrag1.Text.Contains(".") || tbBetrag1.Text.Contains(",")) {
					if (!tbBetrag1.Text.EndsWith("00") && Currencies.IsCurrencyWithoutDecimal(mccbWaehrungen1.Text)) {
						Balloon.Instance.ShowBalloonMessage(
							this,
							Strings.CurrencyDoesNotAllowDecimalPlaces,
							tbBetrag1,
							true);
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Anchored BIC pattern after removing spaces: "ABCDCHZZXXX" passes, while "ABCDCH1Z" fails
		/// because the seventh character may not be 0 or 1.
		/// </summary>
		private bool IsValidBic(string bic) {
			bic = bic.Replace(" ", "");
			return Regex.IsMatch(bic, "^[A-Z]{6}[A-Z2-9][A-NP-Z0-9]([A-Z0-9]{3})?$");
		}

		/// <summary>
		/// Country handlers are attached to both SelectedIndexChanged and SelectedValueChanged, so
		/// TargetCountryChanged can run twice per change. The second run finds the codes already
		/// equal and changes nothing.
		/// </summary>
		private void RegisterAdditionalEvents() {
			//Foreign target banks only
			cbPostLand.SelectedIndexChanged += new EventHandler(TargetCountryChanged);
			cbPostLand.SelectedValueChanged += new EventHandler(TargetCountryChanged);
			cbBankLand.SelectedIndexChanged += new EventHandler(TargetCountryChanged);
			cbBankLand.SelectedValueChanged += new EventHandler(TargetCountryChanged);
			plzAddressBank.SetCountryCodeChangedEventHandler(new System.EventHandler(this.BankCountryCodeChanged));
			tbPostAddress.SetCountryCodeChangedEventHandler(new System.EventHandler(this.PostCountryCodeChanged));
			tbBankkonto.Leave += new System.EventHandler(TbBankkonto_Leave);
		}

		/// <summary>
		/// When the account field is left, the country code extracted from an IBAN is copied to
		/// both bank address controls; their change handlers then update the matching country
		/// combos.
		/// </summary>
		private void TbBankkonto_Leave(object sender, EventArgs e) {
			string iban = tbBankkonto.Text;
			if (!string.IsNullOrWhiteSpace(iban)) {
				string code = IBANManager.ExtractCountryCodeFromIBAN(iban);
				if (!string.IsNullOrWhiteSpace(code)) {
					plzAddressBank.CountryCode = code;
					tbPostAddress.CountryCode = code;
				}
			}
		}

		/// <summary>
		/// Selects the matching bank country only when it differs from the current item, which
		/// stops the combo and address handlers from calling each other without end.
		/// </summary>
		private void BankCountryCodeChanged(object sender, EventArgs e) {
			string code = plzAddressBank.CountryCode;
			if (!string.IsNullOrWhiteSpace(code)) {
				CountryCodeName item = cbBankLand.SelectedItem as CountryCodeName;
				if (item == null || item.Kennz != code) {
					cbBankLand.SelectedItem = GetCountryCodeNameFromCode(code);
				}
			}
		}

		/// <summary>
		/// Same guard as for the bank address, applied to the post bank address and cbPostLand.
		/// </summary>
		private void PostCountryCodeChanged(object sender, EventArgs e) {
			string code = tbPostAddress.CountryCode;
			if (!string.IsNullOrWhiteSpace(code)) {
				CountryCodeName item = cbPostLand.SelectedItem as CountryCodeName;
				if (item == null || item.Kennz != code) {
					cbPostLand.SelectedItem = GetCountryCodeNameFromCode(code);
				}
			}
		}

		/// <summary>
		/// Copies the chosen country to each visible, undisposed address control. Bank addresses
		/// are updated whenever their code differs or they are empty; the beneficiary address only
		/// when it has no code or no lines yet.
		/// </summary>
		private void TargetCountryChanged(object sender, EventArgs e) {
			ComboBox cb = sender as ComboBox;
			if (cb != null) {
				CountryCodeName country = cb.SelectedItem as CountryCodeName;
				if (country != null && !string.IsNullOrWhiteSpace(country.Kennz)) {
					if (tbPostAddress != null && !tbPostAddress.IsDisposed && tbPostAddress.IsVisible()) {
						AddressBase address = tbPostAddress.Address;
						string code = address.CountryCode;
						if (string.IsNullOrWhiteSpace(code) || address.LineCount() == 0 || code != country.Kennz) {
							tbPostAddress.CountryCode = country.Kennz;
						}
					}
					if (plzAddressBank != null && !plzAddressBank.IsDisposed && plzAddressBank.IsVisible()) {
						AddressBase address = plzAddressBank.Address;
						string code = address.CountryCode;
						if (string.IsNullOrWhiteSpace(code) || address.LineCount() == 0 || code != country.Kennz) {
							plzAddressBank.CountryCode = country.Kennz;
						}
					}
					if (plzAddress != null && !plzAddress.IsDisposed && plzAddress.IsVisible()) {
						AddressBase address = plzAddress.Address;
						if (string.IsNullOrWhiteSpace(address.CountryCode) || address.LineCount() == 0) {
							plzAddress.CountryCode = country.Kennz;
						}
					}
				}
			}
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Disposes the designer container, including the blinking timer, before the base class
			// cleans up.
			if ( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgStandingOrderBankAusland));
			ZalroRix.Shared.Core.StructuredAddress.InternationalAddress structuredAddress1 = new ZalroRix.Shared.Core.StructuredAddress.InternationalAddress();
			ZalroRix.Shared.Core.StructuredAddress.InternationalAddress structuredAddress2 = new ZalroRix.Shared.Core.StructuredAddress.InternationalAddress();
			ZalroRix.Shared.Core.StructuredAddress.InternationalAddress structuredAddress3 = new ZalroRix.Shared.Core.StructuredAddress.InternationalAddress();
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
			this.panelHeader.SuspendLayout();
			this.panelStandingOrder.SuspendLayout();
			this.panelCommon.SuspendLayout();
			this.typePanel.SuspendLayout();
			this.panelBank.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbSEPA)).BeginInit();
			this.panelPost1.SuspendLayout();
			this.panelPost2.SuspendLayout();
			this.SuspendLayout();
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
			this.panelES.Controls.Add(this.panelBank);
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
			this.helpProvider.SetShowHelp(this.panelES, ((bool)(resources.GetObject("panelES.ShowHelp"))));
			this.panelES.Controls.SetChildIndex(this.btnIso1, 0);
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
			this.panelES.Controls.SetChildIndex(this.lblLastBezeichnung, 0);
			this.panelES.Controls.SetChildIndex(this.lblLastInhaber, 0);
			this.panelES.Controls.SetChildIndex(this.panelBank, 0);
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
			this.cbDebitAccounts1.ShowTypes = ((ZalroRix.Shared.Core.DebitAccountType)(ZalroRix.Shared.Core.DebitAccountType.FOREIGN | ZalroRix.Shared.Core.DebitAccountType.DOMESTIC));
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
			// lbPeriod
			// 
			this.helpProvider.SetShowHelp(this.lbPeriod, ((bool)(resources.GetObject("lbPeriod.ShowHelp"))));
			// 
			// panelHeader
			// 
			this.panelHeader.BackColor = System.Drawing.SystemColors.Control;
			this.helpProvider.SetShowHelp(this.panelHeader, ((bool)(resources.GetObject("panelHeader.ShowHelp"))));
			// 
			// panelStandingOrder
			// 
			this.helpProvider.SetShowHelp(this.panelStandingOrder, ((bool)(resources.GetObject("panelStandingOrder.ShowHelp"))));
			// 
			// panelCommon
			// 
			this.helpProvider.SetShowHelp(this.panelCommon, ((bool)(resources.GetObject("panelCommon.ShowHelp"))));
			// 
			// label16
			// 
			this.helpProvider.SetShowHelp(this.label16, ((bool)(resources.GetObject("label16.ShowHelp"))));
			// 
			// comboBoxPeriod
			// 
			this.helpProvider.SetShowHelp(this.comboBoxPeriod, ((bool)(resources.GetObject("comboBoxPeriod.ShowHelp"))));
			// 
			// tbDescription
			// 
			this.helpProvider.SetShowHelp(this.tbDescription, ((bool)(resources.GetObject("tbDescription.ShowHelp"))));
			// 
			// checkBoxActive
			// 
			this.helpProvider.SetShowHelp(this.checkBoxActive, ((bool)(resources.GetObject("checkBoxActive.ShowHelp"))));
			// 
			// dateTimePickerLastTime
			// 
			this.helpProvider.SetShowHelp(this.dateTimePickerLastTime, ((bool)(resources.GetObject("dateTimePickerLastTime.ShowHelp"))));
			// 
			// dateTimePickerFirstTime
			// 
			this.helpProvider.SetShowHelp(this.dateTimePickerFirstTime, ((bool)(resources.GetObject("dateTimePickerFirstTime.ShowHelp"))));
			// 
			// checkBoxLastTime
			// 
			this.helpProvider.SetShowHelp(this.checkBoxLastTime, ((bool)(resources.GetObject("checkBoxLastTime.ShowHelp"))));
			// 
			// checkBoxUseInBalance
			// 
			this.helpProvider.SetShowHelp(this.checkBoxUseInBalance, ((bool)(resources.GetObject("checkBoxUseInBalance.ShowHelp"))));
			// 
			// lbTxtNextPer
			// 
			this.helpProvider.SetShowHelp(this.lbTxtNextPer, ((bool)(resources.GetObject("lbTxtNextPer.ShowHelp"))));
			// 
			// lbTxtLastPer
			// 
			this.helpProvider.SetShowHelp(this.lbTxtLastPer, ((bool)(resources.GetObject("lbTxtLastPer.ShowHelp"))));
			// 
			// btnIso2
			// 
			this.btnIso2.FlatAppearance.BorderSize = 0;
			this.btnIso2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnIso2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.helpProvider.SetShowHelp(this.btnIso2, ((bool)(resources.GetObject("btnIso2.ShowHelp"))));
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
			// btnFibu
			// 
			this.helpProvider.SetShowHelp(this.btnFibu, ((bool)(resources.GetObject("btnFibu.ShowHelp"))));
			// 
			// chbFibu
			// 
			this.helpProvider.SetShowHelp(this.chbFibu, ((bool)(resources.GetObject("chbFibu.ShowHelp"))));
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
			this.tbBetrag1.Betrag = 0;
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
			structuredAddress1.AddressLine1 = "";
			structuredAddress1.AddressLine2 = "";
			structuredAddress1.CountryCode = "";
			structuredAddress1.Name = "";
			structuredAddress1.Type = ZalroRix.Shared.Core.StructuredAddress.AddressType.International;
			this.plzAddress.Address = structuredAddress1;
			this.plzAddress.BackColor = System.Drawing.SystemColors.Window;
			this.plzAddress.CountryCode = "";
			resources.ApplyResources(this.plzAddress, "plzAddress");
			this.plzAddress.Name = "plzAddress";
			this.plzAddress.Leave += new System.EventHandler(this.plzAddress_Leave);
			// 
			// plzAddressBank
			// 
			structuredAddress2.AddressLine1 = "";
			structuredAddress2.AddressLine2 = "";
			structuredAddress2.CountryCode = "";
			structuredAddress2.Name = "";
			structuredAddress2.Type = ZalroRix.Shared.Core.StructuredAddress.AddressType.International;
			this.plzAddressBank.Address = structuredAddress2;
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
			structuredAddress3.AddressLine1 = "";
			structuredAddress3.AddressLine2 = "";
			structuredAddress3.CountryCode = "";
			structuredAddress3.Name = "";
			structuredAddress3.Type = ZalroRix.Shared.Core.StructuredAddress.AddressType.International;
			this.tbPostAddress.Address = structuredAddress3;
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
			// DlgStandingOrderBankAusland
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "DlgStandingOrderBankAusland";
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Load += new System.EventHandler(this.DlgStandingOrderBankAusland_Load);
			this.Shown += new System.EventHandler(this.DlgStandingOrderBankAusland_Shown);
			this.panelES.ResumeLayout(false);
			this.panelES.PerformLayout();
			this.panelHeader.ResumeLayout(false);
			this.panelStandingOrder.ResumeLayout(false);
			this.panelStandingOrder.PerformLayout();
			this.panelCommon.ResumeLayout(false);
			this.panelCommon.PerformLayout();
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
