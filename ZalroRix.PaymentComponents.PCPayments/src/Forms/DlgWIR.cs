/*
 * Runs the WIR payment entry dialog: it fills its controls from one of several sources and saves
 * the result as a payment, a payment list item, or both. The constructor that is used decides
 * which of modifiedPaymentId, PaymentListId and EbppPaymentId are non-empty. The Load handler
 * combines those ids with the base-class mode flags to pick a loader: archive row, payment list
 * item, payment, Ebpp record, or a new entry prefilled from constructor arguments. On OK the
 * dialog validates, finishes the Fibu booking, then writes through Payment and PaymentListItem. It
 * closes with OK only when a non-empty id was returned into the shared affectedDSN.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls.TextBoxes;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.PaymentComponents.PCPayments.Managers;
using ZalroRix.PaymentComponents.PCPayments.Classes;

using SELLAZA.CoreLib;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
	public class DlgWIR : ZalroRix.PaymentComponents.PCPayments.Forms.DlgZahlung
	{
		private System.ComponentModel.IContainer components;

		#region Private variables

		/// <summary>
		/// These four prefill values are set only by the eight-argument constructor. Load reads
		/// them to find a beneficiary when no existing payment is being edited; with the other
		/// constructors they stay empty.
		/// </summary>
		private System.Guid beneficiaryID = Guid.Empty;
		private string comReference = string.Empty;
		private string codeLine = string.Empty;
		private string esrAccount = string.Empty;
		#endregion
		private System.Windows.Forms.Button btnPostAddrSearch;
		private TBAddress plzAddress1;
		private TBReferenz tbReferenz1;
		private TBBetrag tbBetrag1;
		private System.Windows.Forms.Label lblCodeLine;
		#region public methods


		/// <summary>
		/// Constructor for editing an existing entry. In Load, paymentId is read as a payment list
		/// item id when PaymentListMode holds, and otherwise as a payment id. The wait cursor
		/// covers only InitializeComponent.
		/// </summary>
		public DlgWIR(System.Guid paymentId, System.Guid paymentListId)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			this.modifiedPaymentId = paymentId;
			this.PaymentListId = paymentListId;
			this.EbppPaymentId = Guid.Empty;

			InitializeComponent();

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		/// <summary>
		/// Constructor for a new payment taken from an Ebpp record. The payment and list ids stay
		/// empty, so Load goes to LoadMaskEbpp when EbppMode holds.
		/// </summary>
		public DlgWIR(System.Guid ebppPaymentId)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			this.modifiedPaymentId = Guid.Empty;
			this.PaymentListId = Guid.Empty;
			this.EbppPaymentId = ebppPaymentId;

			InitializeComponent();

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		/// <summary>
		/// The values are assigned after InitializeComponent, because that call creates tbReferenz1
		/// and resets tbBetrag1.Betrag to 0. Earlier writes would hit null controls or be
		/// overwritten. strReference is kept raw in comReference for the beneficiary lookup and
		/// shown formatted by DisplayFormatRN.
		/// </summary>
		public DlgWIR(string strDebitAccount, string strAccount, double dAmount, string strCurrency, System.Guid pBeneficiaryID, string strReference, string codeLine, bool addNewDebitAccount)
		{
			this.modifiedPaymentId = Guid.Empty;
			this.PaymentListId = Guid.Empty;
			this.EbppPaymentId = Guid.Empty;

			InitializeComponent();

			esrAccount = strAccount;
			this.tbBetrag1.Betrag = dAmount;
			debitAccount = strDebitAccount;
			this.beneficiaryID = pBeneficiaryID;
			comReference = strReference;
			this.codeLine = codeLine;
			this.tbReferenz1.Text = ESRFunc.DisplayFormatRN(strReference);
			this.addNewDebitAccount = addNewDebitAccount;
		}


		#endregion

		private void DlgWIR_Load(object sender, System.EventArgs e)
		{
			// codeLine is shown as given; it is empty for the first two constructors.
			lblCodeLine.Text = codeLine;
			if (modifiedPaymentId != System.Guid.Empty)
			{
				if (ArchiveMode)
				{
					LoadMaskArchiv();
				}
				else 
				{
					if (PaymentListMode)
					{
						LoadMaskPaymentList();
					}
					else 
					{
						LoadMask();
					}				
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
					// New entry: default due date; the debit account comes from the constructor
					// string when one was passed, otherwise from the stored default.
					dtDueDate.Value = DefaultItemFunctions.GetDefaultDueDate();

					if (debitAccount.Length > 0)
					{
						cbDebitAccounts1.SelectedAccount = IBANFunc.DisplayFormat(debitAccount);
					}
					else
					{
						cbDebitAccounts1.SelectedAccount = Account.GetAccountFromID(DefaultItemFunctions.GetDefaultDebitAccount(), false);
					}

					chbUseInBalance.Checked = true;

					// Only the first matching source is used: beneficiaryID, then esrAccount, then
					// a reference of exactly 27 characters. Focus then goes to the first field
					// still needing input. For example, with the amount set and the reference
					// blank, focus lands on the reference box.
					if (beneficiaryID != System.Guid.Empty)
					{
						LoadBeneficiary(beneficiaryID);
						tbReferenz1.Select();
					}

					else if (esrAccount.Length > 0)
					{
						// The boolean result is not checked, so focus still moves even when no
						// beneficiary was found.
						LoadBeneficiaryByAccount(esrAccount);

						if (tbBetrag1.Betrag == 0.0)
						{
							tbBetrag1.Select();
						}
						else if (string.IsNullOrEmpty(tbReferenz1.Text))
						{
							tbReferenz1.Select();
						}
						else
						{
							btnOK.Select();
						}
					}

					else if (comReference.Length == 27)
					{
						LoadBeneficiary(comReference);
						if (tbBetrag1.Betrag > 0.0)
						{
							btnOK.Select();
						}
						else
						{
							tbBetrag1.Select();
						}
					}
				}

			}
			// Height validation and the address format check run after every load path.
			GuiUtilities.ValidateFormHeight(this);

			CheckAddressFormat(plzAddress1, btnIso1);

		}


		/// <summary>
		/// Searches WIR holders by the current name or first address line, sorted by name. Only an
		/// OK result changes the address, and focus then moves to the amount.
		/// </summary>
		private void btnPostAddrSearch_Click(object sender, System.EventArgs e)
		{
		    DlgSelectHolder dlgHolder = new DlgSelectHolder(Constants.PaymentType.WIR, this.plzAddress1.Address.GetNameOrAddressLine1(), DlgSelectHolder.SortType.Name);
			if (dlgHolder.ShowDialog() == System.Windows.Forms.DialogResult.OK) 
			{
				FillPostBeneficiary(dlgHolder.Holder);

				tbBetrag1.Select();
			}
		}

		/// <summary>
		/// Sets the cursor of the whole form, not just the button, while the pointer is over the
		/// search button.
		/// </summary>
		protected void OnMouseEnterSearch(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.Hand;
		}


		protected void OnMouseLeaveSearch(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.Default;
		}

		
		/// <summary>
		/// Runs the same handler as clicking the search button.
		/// </summary>
		private void plzAddress1_CtrlEnterPressed()
		{
			this.btnPostAddrSearch.PerformClick();
		}


		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// The steps run in a fixed order: validate, resolve the payment list, finish the Fibu
			// booking, then write. Each failure returns early and leaves the dialog open.
			if (!this.Validate())
			{
				return;
			}

			System.Guid oldPaymentListid = Guid.Empty;
			// Fills oldPaymentListid by ref; a false result cancels the save.
			if (!GetPaymentListIdForPayment(ref oldPaymentListid))
			{
				return;
			}

			//Fibu abschliessend abfüllen
			{
				double dForeignCurrencyAmount = 0.0;
				// If parsing fails, the amount stays 0.0; the Fibu booking is finished in "CHF".
				double.TryParse(tbBetrag1.Text, out dForeignCurrencyAmount);
				if (!FibuFinishBookingOpen(dForeignCurrencyAmount, true, "CHF"))
				{
					return;
				}
			}

			{				
				string comBankAccount = string.Empty;
				string comPaymentType = string.Empty;
				ZalroRix.Shared.Core.StructuredAddress.AddressBase comAddressBase = null;

				// Every WIR payment is saved with these fixed account and payment-type strings.
				comBankAccount = "WIR-ESR";
				comPaymentType = "CHW";

				ZalroRix.Shared.Core.StructuredAddress.AddressBase beneficiaryAddress = this.plzAddress1.Address;

				System.Guid debitAccountId = this.cbDebitAccounts1.SelectedAccountId;
				string fibuAccount = string.Empty;
				int fibuPeriodeId = 0;
				int bookingId = 0;
				// In payment list mode no Payment row and no Fibu booking are written; affectedDSN
				// is then set only from the list item further down.
				if (!PaymentListMode)
				{
					this.FibuWriteBooking(out fibuAccount, out fibuPeriodeId, out bookingId);

					affectedDSN = Payment.UpdatwelleTro(modifiedPaymentId,
													Constants.PaymentType.WIR,
													debitAccountId,
													null,
													dtDueDate.Value.Date,
													null,
													cbBookingtexts1.Text,
													tbBetrag1.Text,
													beneficiaryAddress,
													comBankAccount,
													string.Empty,
													string.Empty,
													comPaymentType,
													comAddressBase,
													string.Empty,
													string.Empty,
													this.chbUseInBalance.Checked ? PaymentFlag.BalanceIsToBeUsed : PaymentFlag.None,
													string.Empty,
													string.Empty,
													false, // dateInPast
													tbReferenz1.TransferFormat(string.Empty),
													fibuAccount,
													fibuPeriodeId,
													bookingId,
													string.Empty,
													0);
				}

				if (this.EbppMode)
				{
					EbppPayment.LinkToPayment(EbppPaymentId, affectedDSN);
				}
				else
				{
					// A list item is written when editing a list, or when the payment belongs to a
					// list returned above. In the second case the payment is first assigned to
					// that list, and an empty item id is passed.
					if (PaymentListMode || (oldPaymentListid != System.Guid.Empty))
					{
						System.Guid paymentId = this.modifiedPaymentId;
						System.Guid paymentListId = this.PaymentListId;

						if (oldPaymentListid != System.Guid.Empty)
						{
							paymentId = System.Guid.Empty;
							paymentListId = oldPaymentListid;
                            Payment.UpdatwelleTroListId(affectedDSN, paymentListId);
						}
						// The reference is passed only when it is not blank. Fibu accounts come
						// from fibudata only when chbFibu is checked, using the first split
						// account.
						System.Guid newItemPaymentListItemId = PaymentListItem.UpdatwelleTro(paymentId,
							paymentListId,
							Constants.PaymentType.WIR,
							debitAccountId,
							null,
							cbBookingtexts1.Text,
							comAddressBase,
							beneficiaryAddress,
							comBankAccount,
							string.Empty,
							string.Empty,
							string.Empty,
							comPaymentType,
							tbBetrag1.Text,
							tbReferenz1.Text.Trim().Length > 0 ? tbReferenz1.TransferFormat(string.Empty) : string.Empty,
							string.Empty,
							chbUseInBalance.Checked ? PaymentFlag.BalanceIsToBeUsed : PaymentFlag.None,
							false,
							string.Empty,
							string.Empty,
							chbFibu.Checked ? fibudata.lGegenkonto.ToString() : string.Empty,
							chbFibu.Checked ? fibudata.lSplitkonto[0].ToString() : string.Empty,
							null,
							0);

						// In list mode the new item id becomes the result; otherwise a
						// list-changed event is raised for that list.
						if (PaymentListMode)
						{
							affectedDSN = newItemPaymentListItemId;
						}
						else
						{
							// Abrechnen
							EventCenter.FirwelleTroListChanged(paymentListId);
						}
					}
				}

				// An empty id means the write failed: the message shows the last error from
				// UserContext and the dialog stays open.
				if (affectedDSN == System.Guid.Empty)
				{
					System.Windows.Forms.MessageBox.Show(string.Format("{0}\n{1}", Strings.String5, UserContext.Instance.LastErrorMessage), null, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				// Only new payments update the remembered last debit account and due date in the
				// "IxsaTro" profile section.
				if (modifiedPaymentId == System.Guid.Empty)
				{
					Settings.WriteProfileString("IxsaTro", "LastAccountUsed", debitAccountId.ToString());
					Settings.WriteProfileString("IxsaTro", "LastDueDateUsed", dtDueDate.Value.ToString());
				}
				Account.UpdateAccount(KindOfDB.UserData, debitAccountId, FibuDebitor());

				this.FinalizeDialog(System.Windows.Forms.DialogResult.OK, this.cbBookingtexts1.Text);
			}
		}


		/// <summary>
		/// Called by tbBetrag1 to round an entered amount while roundCHFAmount is set. If rounding
		/// changes the value, a warning is shown that the user can suppress. OK returns the rounded
		/// amount. Cancel keeps the entered amount and turns rounding off, both for this dialog and
		/// in the stored profile.
		/// </summary>
		private double tbBetrag1_TBBetragRoundAmount(double amount)
		{
			if (roundCHFAmount)
			{
				double roundedAmount = Utilities.RoundAmountTo5(amount);
				if (roundedAmount != amount)
				{
					if (new MsgBoxCheck().Show("ShowRoundAmountWarning", DialogResult.OK,
						Strings.String104,
						Strings.String160,
						Strings.String161,
						MessageBoxButtons.OKCancel,
						MessageBoxIcon.Warning) == DialogResult.Cancel)
					{
						// Rundung wird in Settings abgeschaltet
						Settings.WriteProfileBool("IxsaTro", "RoundCHFAmount", false);
						roundCHFAmount = false;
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
			// A failed parse leaves dTotalBetrag at 0. When the second split amount is 0, the
			// first split takes the whole total before the Fibu dialog opens.
			double.TryParse(this.tbBetrag1.Text, out fibudata.dTotalBetrag);
			if(fibudata.dBetrag[1] == 0)
				fibudata.dBetrag[0] = fibudata.dTotalBetrag;
			FibuPressed(true, true);
		}


		/// <summary>
		/// The address is always replaced, but the booking text only when the box is empty, so text
		/// the user has typed is kept.
		/// </summary>
		private void FillPostBeneficiary(Beneficiary ben)
		{
			this.plzAddress1.Address = ben.GetBeneficiaryAddress();

			if (cbBookingtexts1.Text.Length == 0)
			{
				cbBookingtexts1.Text = ben.Bookingtext;
			}
			this.FibuInitBeneficiary(ben.FibuAccountNo);
		}

		/// <summary>
		/// Loads the payment view row by modifiedPaymentId; if no row matches, the controls stay
		/// unchanged. A missing due date falls back to today.
		/// </summary>
		private void LoadMask()
		{
			VWPayment vwPayments = new VWPayment(KindOfDB.UserData);
			vwPayments.Query.Where(vwPayments.Query.PaymentId.Equal(this.modifiedPaymentId));
			if (vwPayments.Query.Load())
			{
				dtDueDate.Value = vwPayments.DueDate ?? DateTime.Today;
				this.cbDebitAccounts1.SelectedAccount = vwPayments.Number;
				cbBookingtexts1.Text = vwPayments.Bookingtext;
				// Checked only when the BalanceIsToBeUsed bit is set; other bits in Flag do not
				// matter.
				chbUseInBalance.Checked = ((vwPayments.Flag.GetSafeInt() & (int)PaymentFlag.BalanceIsToBeUsed) == (int)PaymentFlag.BalanceIsToBeUsed);
				this.plzAddress1.Address = vwPayments.GetBeneficiaryAddress();   
				tbBetrag1.Betrag = Convert.ToDouble(vwPayments.Amount);
				this.tbReferenz1.Text = ESRFunc.DisplayFormatRN(vwPayments.ComReference);

				this.FibuReadBooking(vwPayments.CMFibuName, vwPayments.CMPeriodeId.GetSafeInt(), vwPayments.CMBookingId.GetSafeInt());

				// Passes the Ebpp details stored with the payment so the base dialog can show
				// them.
				this.ReadEbppInfo(vwPayments.EbppPaymentId, ((int?)vwPayments.DocType).GetSafeInt(), vwPayments.InDate.GetSafeDateTime(), vwPayments.DetailLink1, vwPayments.XmlAvailable.GetSafeBool(), vwPayments.PdfAvailable.GetSafeBool());
			}
		}

		/// <summary>
		/// XML and PDF count as available only when the flag is set and the stored data is
		/// non-empty. Debit account, due date and balance use come from defaults and the record,
		/// not from a saved payment.
		/// </summary>
		private void LoadMaskEbpp()
		{
			EbppPayment ebppPayments = new EbppPayment(KindOfDB.UserData);
			if (ebppPayments.LoadByPrimaryKey(this.EbppPaymentId))
			{
				PrepareEbppControls(((int?)ebppPayments.DocType).GetSafeInt(), ebppPayments.InDate.GetSafeDateTime(), ebppPayments.DetailLink1, ebppPayments.XmlAvailable.GetSafeBool() && ebppPayments.XmlData != null && ebppPayments.XmlData.Length != 0, ebppPayments.PdfAvailable.GetSafeBool() && ebppPayments.PdfData != null && ebppPayments.PdfData.Length != 0);
				cbDebitAccounts1.SelectedAccount = Account.GetAccountFromID(DefaultItemFunctions.GetDefaultDebitAccount(), false);
				this.dtDueDate.Value = ebppPayments.DueDate.GetSafeDateTime();
				this.chbUseInBalance.Checked = true;
				this.plzAddress1.Address = ebppPayments.GetBeneficiaryAddress();   
				tbBetrag1.Betrag = Convert.ToDouble(ebppPayments.Amount);
				this.tbReferenz1.Text = ESRFunc.DisplayFormatRN(ebppPayments.ComReference);
			}
		}

		/// <summary>
		/// Same fields as LoadMask, read from the archive view, but without reading a Fibu booking.
		/// </summary>
		private void LoadMaskArchiv()
		{
			VWArchiv vwArchiv = new VWArchiv(KindOfDB.UserData);
			vwArchiv.Query.Where(vwArchiv.Query.PaymentId.Equal(this.modifiedPaymentId));
			if (vwArchiv.Query.Load())
			{
				dtDueDate.Value = vwArchiv.DueDate ?? DateTime.Today;
				this.cbDebitAccounts1.SelectedAccount = vwArchiv.Number;
				cbBookingtexts1.Text = vwArchiv.Bookingtext;
				chbUseInBalance.Checked = ((vwArchiv.Flag.GetSafeInt() & (int)PaymentFlag.BalanceIsToBeUsed) == (int)PaymentFlag.BalanceIsToBeUsed);
				this.plzAddress1.Address = vwArchiv.GetBeneficiaryAddress();   
				tbBetrag1.Betrag = Convert.ToDouble(vwArchiv.Amount);
				this.tbReferenz1.Text = ESRFunc.DisplayFormatRN(vwArchiv.ComReference);

                this.ReadEbppInfo(vwArchiv.EbppPaymentId, ((int?)vwArchiv.DocType).GetSafeInt(), vwArchiv.InDate.GetSafeDateTime(), vwArchiv.DetailLink1, vwArchiv.XmlAvailable.GetSafeBool(), vwArchiv.PdfAvailable.GetSafeBool());
			}
		}

		/// <summary>
		/// A list item has no due date, Fibu booking or Ebpp information, so only these fields are
		/// filled.
		/// </summary>
		private void LoadMaskPaymentList()
		{
			VWPaymentListItem vwPaymentListItems = new VWPaymentListItem(KindOfDB.UserData);
			vwPaymentListItems.Query.Where(vwPaymentListItems.Query.PaymentListItemId.Equal(this.modifiedPaymentId));
			if (vwPaymentListItems.Query.Load())
			{
				this.cbDebitAccounts1.SelectedAccount = vwPaymentListItems.Number;
				cbBookingtexts1.Text = vwPaymentListItems.Bookingtext;
				chbUseInBalance.Checked = ((vwPaymentListItems.Flag.GetSafeInt() & (int)PaymentFlag.BalanceIsToBeUsed) == (int)PaymentFlag.BalanceIsToBeUsed);
				this.plzAddress1.Address = vwPaymentListItems.GetBeneficiaryAddress();   
				tbBetrag1.Betrag = Convert.ToDouble(vwPaymentListItems.Amount);
				this.tbReferenz1.Text = ESRFunc.DisplayFormatRN(vwPaymentListItems.ComReference);
			}
		}

		/// <summary>
		/// Returns true only when a classic-account WIR beneficiary is found and the address
		/// conversion succeeds. The conversion may replace the beneficiary object through ref.
		/// </summary>
		private bool LoadBeneficiaryByAccount(string strKonto)
		{
			Beneficiary beneficiary = Beneficiary.GetBeneficiaryFromAccount(strKonto, ZalroRix.Shared.Core.DebitAccountType.Classic, Constants.PaymentType.WIR);
			if (beneficiary != null)
			{
				//Adressumwandlung gemäss Banklisteneintrag, falls erforderlich
				if (BeneficiaryAddressConversionManager.Convert(beneficiary.BeneficiaryID.Value, ref beneficiary))
				{
					this.plzAddress1.Address = beneficiary.GetBeneficiaryAddress();   
					cbBookingtexts1.Text = beneficiary.Bookingtext;
					this.FibuInitBeneficiary(beneficiary.FibuAccountNo);

					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Both overloads differ only in the lookup and share LoadBeneficiaryData for filling the
		/// controls.
		/// </summary>
		private void LoadBeneficiary(System.Guid beneficiaryID)
		{
			Beneficiary beneficiary = Beneficiary.GetEntity(beneficiaryID);
			LoadBeneficiaryData(beneficiary);
		}

		private void LoadBeneficiary(string comReference)
		{
			Beneficiary beneficiary = Beneficiary.GetBeneficiaryFromComReferenceESR(comReference, string.Empty, Constants.PaymentType.WIR);
			LoadBeneficiaryData(beneficiary);
		}

		/// <summary>
		/// A null beneficiary or a failed conversion leaves all controls unchanged.
		/// </summary>
		private void LoadBeneficiaryData(Beneficiary beneficiary)
		{
			if (beneficiary != null)
			{
				//Adressumwandlung gemäss Banklisteneintrag, falls erforderlich
				if (BeneficiaryAddressConversionManager.Convert(beneficiary.BeneficiaryID.Value, ref beneficiary))
				{
					this.plzAddress1.Address = beneficiary.GetBeneficiaryAddress();
					cbBookingtexts1.Text = beneficiary.Bookingtext;
					this.FibuInitBeneficiary(beneficiary.FibuAccountNo);
				}
			}
		}




		/// <summary>
		/// The checks run in order and stop at the first failure, showing a balloon on the
		/// offending control. The account currency must be "CHW", and the address needs at least
		/// two lines. Amount and reference may stay empty only in payment list mode; a non-blank
		/// reference is always validated.
		/// </summary>
		private bool Validate()
		{
			if (!ValidateCommonData())
			{
				return false;
			}

			if (this.cbDebitAccounts1.SelectedAccountCurrency != "CHW")
			{
				ShowBalloonMessage(Strings.String282, cbDebitAccounts1);
				return false;
			}

			if (this.plzAddress1.Address.LineCount() < 2)
			{
				ShowBalloonMessage(Strings.String280, plzAddress1);
				return false;
			}

			if (!PaymentListMode && tbBetrag1.Betrag == 0.0)
			{
				ShowBalloonMessage(Strings.String39, tbBetrag1);
				return false;
			}

			if (!PaymentListMode || (this.tbReferenz1.Text.Trim().Length > 0))
			{
			    string msg;
			    if (!this.tbReferenz1.ValidateWIR(string.Empty, out msg))
			    {
			        ShowBalloonMessage(msg, tbReferenz1);
			        return false;
			    }
			}

			return true;
		}

		protected override string GetWinFibuDefaultText()
		{
			// The template comes from the profile, defaulting to "%BT - %BE1, %BE4". %BT becomes
			// the booking text, the address replaces its own placeholders, and %KO becomes the
			// displayed reference.
			string defaultText = ZalroRix.Shared.DAL.DalUserData.Settings.GetProfileString("IxsaTro", "WinFibuBuchungstext", "%BT - %BE1, %BE4", null, false);

			defaultText = defaultText.Replace("%ZA", Strings.String173);

			defaultText = defaultText.Replace("%BT", cbBookingtexts1.Text);
			defaultText = this.plzAddress1.Address.ReplaceFibuDefaultText(defaultText);
			defaultText = defaultText.Replace("%KO", tbReferenz1.Text);
			return defaultText;
		}




		/// <summary>
		/// The address format is checked again whenever the debit account changes, since the check
		/// also runs on load.
		/// </summary>
		private void cbDebitAccounts1_AccountSelectionChanged(Account account)
		{
			CheckAddressFormat(plzAddress1, btnIso1);
		}


		/// <summary>
		/// Checks the address format again when focus leaves the address box.
		/// </summary>
		private void plzAddress1_Leave(object sender, System.EventArgs e)
		{
			CheckAddressFormat(plzAddress1, btnIso1);
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on an explicit dispose, not from a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgWIR));
			this.btnPostAddrSearch = new System.Windows.Forms.Button();
			this.tbBetrag1 = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag();
			this.tbReferenz1 = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBReferenz();
			this.plzAddress1 = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddress(true);
			this.lblCodeLine = new System.Windows.Forms.Label();
			this.panelES.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbHtml)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbPdf)).BeginInit();
			this.panelHeader.SuspendLayout();
			this.panelEbpp.SuspendLayout();
			this.panelCommon.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbXml)).BeginInit();
			this.SuspendLayout();
			// 
			// dtDueDate
			// 
			this.helpProvider.SetShowHelp(this.dtDueDate, ((bool)(resources.GetObject("dtDueDate.ShowHelp"))));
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
			resources.ApplyResources(this.panelES, "panelES");
			this.panelES.Controls.Add(this.lblCodeLine);
			this.panelES.Controls.Add(this.btnPostAddrSearch);
			this.panelES.Controls.Add(this.plzAddress1);
			this.panelES.Controls.Add(this.tbReferenz1);
			this.panelES.Controls.Add(this.tbBetrag1);
			this.helpProvider.SetShowHelp(this.panelES, ((bool)(resources.GetObject("panelES.ShowHelp"))));
			this.panelES.Controls.SetChildIndex(this.btnIso2, 0);
			this.panelES.Controls.SetChildIndex(this.btnIso1, 0);
			this.panelES.Controls.SetChildIndex(this.tbBetrag1, 0);
			this.panelES.Controls.SetChildIndex(this.tbReferenz1, 0);
			this.panelES.Controls.SetChildIndex(this.plzAddress1, 0);
			this.panelES.Controls.SetChildIndex(this.lblLastInhaber, 0);
			this.panelES.Controls.SetChildIndex(this.lblLastBezeichnung, 0);
			this.panelES.Controls.SetChildIndex(this.btnPostAddrSearch, 0);
			this.panelES.Controls.SetChildIndex(this.lblCodeLine, 0);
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
			this.cbDebitAccounts1.ShowTypes = ZalroRix.Shared.Core.DebitAccountType.Classic;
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
			this.btnIso1.FlatAppearance.BorderSize = 0;
			this.btnIso1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnIso1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.btnIso1, "btnIso1");
			this.helpProvider.SetShowHelp(this.btnIso1, ((bool)(resources.GetObject("btnIso1.ShowHelp"))));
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
			this.customPanel.BackColor = System.Drawing.SystemColors.Control;
			this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
			// 
			// btnPostAddrSearch
			// 
			this.btnPostAddrSearch.BackColor = System.Drawing.Color.Transparent;
			this.btnPostAddrSearch.FlatAppearance.BorderSize = 0;
			this.btnPostAddrSearch.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnPostAddrSearch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.btnPostAddrSearch, "btnPostAddrSearch");
			this.btnPostAddrSearch.Name = "btnPostAddrSearch";
			this.btnPostAddrSearch.UseVisualStyleBackColor = false;
			this.btnPostAddrSearch.Click += new System.EventHandler(this.btnPostAddrSearch_Click);
			this.btnPostAddrSearch.MouseEnter += new System.EventHandler(this.OnMouseEnterSearch);
			this.btnPostAddrSearch.MouseLeave += new System.EventHandler(this.OnMouseLeaveSearch);
			// 
			// tbBetrag1
			// 
			this.tbBetrag1.AllowNegative = false;
			this.tbBetrag1.AnzahlNachkommaStellen = 2;
			this.tbBetrag1.Betrag = 0D;
			this.tbBetrag1.BetragDecimal = 0.00M;
			resources.ApplyResources(this.tbBetrag1, "tbBetrag1");
			this.tbBetrag1.Name = "tbBetrag1";
			this.tbBetrag1.TBBetragRoundAmount += new ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetragRoundAmountHandler(this.tbBetrag1_TBBetragRoundAmount);
			// 
			// tbReferenz1
			// 
			resources.ApplyResources(this.tbReferenz1, "tbReferenz1");
			this.tbReferenz1.Name = "tbReferenz1";
			// 
			// plzAddress1
			// 
			this.plzAddress1.Address = new ZalroRix.Shared.Core.StructuredAddress.StructuredAddress();
			this.plzAddress1.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.plzAddress1, "plzAddress1");
			this.plzAddress1.Name = "plzAddress1";
			this.plzAddress1.Leave += new System.EventHandler(this.plzAddress1_Leave);
			// 
			// lblCodeLine
			// 
			resources.ApplyResources(this.lblCodeLine, "lblCodeLine");
			this.lblCodeLine.Name = "lblCodeLine";
			// 
			// DlgWIR
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.HelpButton = true;
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "DlgWIR";
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Load += new System.EventHandler(this.DlgWIR_Load);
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
			this.ResumeLayout(false);

		}
		#endregion
	}
}
