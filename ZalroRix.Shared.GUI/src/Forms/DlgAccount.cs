/*
 * Creates or edits one debit account. The Load handler either fills the controls from the stored
 * account or prefills a new one from the public properties. The user picks a type (bank, post, WIR
 * or cash). On OK the dialog validates the input, inserts or updates the account and binds it to
 * the current mandator. The number and clearing fields drive each other: a CH or LI IBAN prefix
 * fills the clearing and fixes the type, and a type change rewrites clearing, currency and visible
 * tabs. Callers set properties before ShowDialog and read AddedAccountDSN, IBANAccount and
 * Clearing afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.DAL.Database.PmUserData;
using ZalroRix.Shared.DAL.Database.PmUserData.Entity;
using ZalroRix.Shared.DAL.Database.PmUserData.Extension;
using ZalroRix.Shared.DAL.Database.PmUserData.Interface;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.ComboBoxes;
using ZalroRix.Shared.GUI.Controls.Panels;
using ZalroRix.Shared.GUI.Controls.TextBoxes;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.Core.StructuredAddress;
using SELLAZA.CoreLib;
using DocHandlerInterface;

namespace ZalroRix.Shared.GUI.Forms
{
	/// <summary>
	/// Inherits customPanel, helpProvider and VetoClosing from DlgParent; they are used here but
	/// not declared in this class.
	/// </summary>
	public class DlgAccount : DlgParent
	{
		#region UI-Template

		private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnOK;
		private Label lblTitle;
		private Label lblBc;
		private Button btnBCSearch;
		private Label lblPropNumberTitle;
		/// <summary>
		/// Main number field; depending on the type it holds an IBAN, a postal account number or a
		/// plain number.
		/// </summary>
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TBNumber tbIban;
		/// <summary>
		/// Holds the earlier non-IBAN number once an IBAN conversion has happened; it is shown only
		/// while it has content.
		/// </summary>
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TextBoxBase tbPropNumber;
		/// <summary>
		/// Clearing number field. Editing it can switch the type through tbBc_TextChanged.
		/// </summary>
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TBNumber tbBc;
		private ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCurrencies cbCurrencies1;
		private Label label6;
		private ZalroRix.Shared.GUI.Controls.FocusedRadioButton rbWIR;
		private ZalroRix.Shared.GUI.Controls.FocusedRadioButton rbPost;
		private ZalroRix.Shared.GUI.Controls.FocusedRadioButton rbBank;
		private IContainer components;
		private TabControl tabControl1;
		private TabPage tabAllgemein;
		private TabPage tabESR;
		private Label label7;
		private Label lblBESRID;
		/// <summary>
		/// ESR participant number for post accounts, or a numeric ESR id for the other types.
		/// </summary>
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TBNumber tbBESRID;
		private Label lblBESRID2;
		private Label label4;
		private Label label3;
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TextBoxBase tbName;
		private Label label2;
		private Label label1;
		private CustomPanel cpanCommon;
		private CustomPanel cpanESR;
		private FocusedRadioButton rbInactiv;
		private FocusedRadioButton rbActiv;
		private Label label9;
		private Panel panel1;
		private FocusedRadioButton rbCash;
		private TBAddress plzAddress1;
		private TabPage tabQRIban;
		private CustomPanel cpanelQRIBAN;
		private Label lblQRIBANDesc;
		private Label lblQRIBANName;
		/// <summary>
		/// Optional QR-IBAN, validated separately and saved next to the account number.
		/// </summary>
		private TBNumber tbQRIBAN;
		#endregion
		#region consts and vars

		/// <summary>
		/// Set only by the (Guid, bool) constructor. When true, LoadMask tries to turn a stored
		/// non-IBAN number into an IBAN before showing it.
		/// </summary>
		private bool ConvertToIBAN { get; set; }

		/// <summary>
		/// On entry it prefills tbIban for a new account, and a Swiss IBAN here can also supply the
		/// clearing number.
		/// </summary>
		private string ibanAccount = string.Empty;

		public string EsrInfo
		{
			get
			{
				return esrInfo;
			}

			set
			{
				esrInfo = value;
			}
		}

		/// <summary>
		/// Prefill for a new account's clearing field. btnOK_Click replaces it with the clearing
		/// number stripped of leading zeros.
		/// </summary>
		private string clearing = string.Empty;
		private string currencyCode = string.Empty;
		private string accountName = string.Empty;
		private string accountHolderName = string.Empty;
		private double balance;
		/// <summary>
		/// Result id: the new id after an insert or the edited id after an update. It stays empty
		/// when saving fails or nothing is saved.
		/// </summary>
		private Guid addedAccountDSN = Guid.Empty;
		/// <summary>
		/// Id of the account being edited; Guid.Empty means a new account. Many checks branch on
		/// it, and btnOK_Click may redirect it to an existing account found by number.
		/// </summary>
		private Guid modifiedAccountDSN = Guid.Empty;
		/// <summary>
		/// Display text of tbIban right after loading. ValidateInput compares it with the current
		/// text so an edited account that keeps its number skips the duplicate lookup.
		/// </summary>
		private string modifiedAccount = string.Empty;
		/// <summary>
		/// First nine characters of the last recognized CH/LI IBAN in tbIban. tbIban_TextChanged
		/// reapplies clearing and type only when this prefix changes, not on every keystroke.
		/// </summary>
		private string currentIBANStamm = string.Empty;
		private string introText = string.Empty;
		private string formTitle = string.Empty;
		/// <summary>
		/// When non-empty, Cancel asks a Yes/No question with this text and closes only on Yes.
		/// </summary>
		private string cancelWarning = string.Empty;
		private bool allowWirAccount = true;
		private bool allowPostAccount = true;
		private bool allowBankAccount = true;
		/// <summary>
		/// Lets the dialog update an existing account with the same number, or with the same
		/// converted IBAN, instead of rejecting it. It also makes tbIban read-only for a new entry.
		/// </summary>
		private bool updateIfExisting;
		private bool allowCashAccount;
		private string esrInfo = string.Empty;
		private bool hideEsrTab;
		/// <summary>
		/// A value of 1 opens the ESR tab after an existing account is loaded; any other value
		/// leaves the first tab selected.
		/// </summary>
		private int focusTab;
		/// <summary>
		/// When true, Load closes the dialog with Cancel unless the BankAccountGuess permission is
		/// granted.
		/// </summary>
		private bool verifyPermission = true;
		/// <summary>
		/// When true, OK validates and fills Clearing and IBANAccount but writes nothing to the
		/// database. For new entries, Load also hides the name, currency, address and active
		/// fields.
		/// </summary>
		private bool onlyAskClearingNo_DontSaveAccount;
		#endregion
		#region properties

		/// <summary>
		/// Removes the ESR tab at load and keeps rbType_CheckedChanged from adding it back.
		/// </summary>
		public bool HideEsrTab
		{
			get
			{
				return hideEsrTab;
			}

			set
			{
				hideEsrTab = value;
			}
		}

		/// <summary>
		/// Defaults to false, so the cash type starts disabled for a new account unless a caller
		/// enables it.
		/// </summary>
		public bool AllowCashAccount
		{
			get
			{
				return allowCashAccount;
			}

			set
			{
				allowCashAccount = value;
			}
		}

		/// <summary>
		/// The Allow* flags take effect only for new accounts at load. A disallowed type is greyed
		/// out, and if it was selected the check moves on: bank to post, post to WIR, WIR to cash.
		/// </summary>
		public bool AllowWirAccount
		{
			get
			{
				return allowWirAccount;
			}

			set
			{
				allowWirAccount = value;
			}
		}

		public bool AllowPostAccount
		{
			get
			{
				return allowPostAccount;
			}

			set
			{
				allowPostAccount = value;
			}
		}

		public bool AllowBankAccount
		{
			get
			{
				return allowBankAccount;
			}

			set
			{
				allowBankAccount = value;
			}
		}

		public string IBANAccount
		{
			get{
				return ibanAccount;
			}
			set{
				ibanAccount = value;
			}
		}

		/// <summary>
		/// Reads the field with spaces removed, so it is comparable with stored values. Writes it
		/// in display format, with null written as empty.
		/// </summary>
		private string QRIBAN
		{
			get {
				return tbQRIBAN.Text?.Replace(" ", "");
			}

			set {
				tbQRIBAN.Text = IBANFunc.DisplayFormat(value ?? string.Empty);
			}
		}

		public string PropAccount
		{
			get
			{
				return tbPropNumber.Text;
			}
		}

		/// <summary>
		/// Derived from the radio buttons. Bank, and the case where no button is checked, both map
		/// to InHouse.
		/// </summary>
		public DebitAccountType DebitAccountType
		{
			get
			{
				if (this.rbPost.Checked) return DebitAccountType.Post;
				if (this.rbWIR.Checked) return DebitAccountType.WIRWIR;
				if (this.rbCash.Checked) return DebitAccountType.Cash;
				return DebitAccountType.InHouse;
			}
		}

		public string Clearing
		{
			get
			{
				return clearing;
			}

			set
			{
				clearing = value;
			}
		}

		public string AccountName
		{
			get
			{
				return accountName;
			}

			set
			{
				accountName = value;
			}
		}

		public string CurrencyCode
		{
			get
			{
				return currencyCode;
			}

			set
			{
				currencyCode = value;
			}
		}
		/// <summary>
		/// Read live from the address control, so it reflects the current edit rather than a stored
		/// value.
		/// </summary>
		public AddressBase Address
		{
			get
			{
				return plzAddress1.Address;
			}
		}

		public string AccountHolderName
		{
			get
			{
				return accountHolderName;
			}

			set
			{
				accountHolderName = value;
			}
		}

		public double Balance
		{
			get
			{
				return balance;
			}

			set
			{
				balance = value;
			}
		}

		/// <summary>
		/// Read after OK. It is Guid.Empty when nothing was saved.
		/// </summary>
		public Guid AddedAccountDSN
		{
			get
			{
				return addedAccountDSN;
			}
		}

		/// <summary>
		/// Replaces the title label text at load when non-empty.
		/// </summary>
		public string IntroText
		{
			set
			{
				introText = value;
			}
		}

		/// <summary>
		/// Becomes the window caption at load when non-empty.
		/// </summary>
		public string FormTitle
		{
			set
			{
				formTitle = value;
			}
		}

		public string CancelWarning
		{
			set
			{
				cancelWarning = value;
			}
		}

        public bool VerifyPermission
        {
            set
            {
                verifyPermission = value;
            }
        }
		
		/// <summary>
		/// Write-only switch for the clearing-only mode described on its field.
		/// </summary>
		public bool OnlyAskClearingNo_DontSaveAccount
		{
			set
			{
				onlyAskClearingNo_DontSaveAccount = value;
			}
		}

		#endregion
		#region Constructors

		/// <summary>
		/// used for ConvertIBAN
		/// </summary>
		/// <param name="accountId"></param>
		/// <param name="convertToIBAN"></param>
		public DlgAccount(Guid accountId, bool convertToIBAN)
		{
			// With convertToIBAN true, LoadMask converts the stored number before displaying it.
			modifiedAccountDSN = accountId;
			InitializeComponent();
			focusTab = 0;
			ConvertToIBAN = convertToIBAN;
		}

		/// <summary>
		/// used for ConvertIBAN form
		/// </summary>
		/// <param name="updateIfExisting"></param>
		public DlgAccount(bool updateIfExisting)
		{
			// Load reads these fields only when the form is shown, so assigning them before or
			// after InitializeComponent makes no difference.
			modifiedAccountDSN = Guid.Empty;
			this.updateIfExisting = updateIfExisting;
			focusTab = 0;
			InitializeComponent();
		}


		public DlgAccount(Guid accountId)
		{
			modifiedAccountDSN = accountId;
			InitializeComponent();
			focusTab = 0;
		}

		/// <summary>
		/// Passing focusTab 1 selects the ESR tab once the account has loaded.
		/// </summary>
		public DlgAccount(Guid accountId, int focusTab)
		{
			modifiedAccountDSN = accountId;
			InitializeComponent();
			this.focusTab = focusTab;
		}

		#endregion

		#region FormEvents-Handling

		/// <summary>
		/// Runs once when the form is shown. It applies the product and permission gates, colours
		/// and optional texts, then either loads the existing account or prefills and constrains
		/// the controls for a new one.
		/// </summary>
		private void DlgAccount_Load(object sender, System.EventArgs e)
		{
			// Product id 11 disables the QR-IBAN field; every other product enables it.
			if (UserContext.Instance.ProductId == 11)
			{
				tbQRIBAN.Enabled = false;
			}
			else {
				tbQRIBAN.Enabled = true;
			}
			// Closing with Cancel here ends ShowDialog before the user sees anything, and the
			// return keeps the remaining setup from touching the controls.
			if (verifyPermission && !DAL.DalUserData.MandatorUserPermission.PermissionGranted(ComponentPermission.BankAccountGuess, Strings.String19))
			{
				this.DialogResult = DialogResult.Cancel;
				this.Close();
				return;
			}

			foreach (TabPage tp in this.tabControl1.TabPages)
			{
				tp.BackColor = ColorSettings.GlobalBackColor;
			}

			// The ESR tab is dropped when the feature is off or the caller asked to hide it.
			if(!(UserContext.Instance.IsEnabled(Feature.Esr)) || this.hideEsrTab)
			{
				if(this.tabControl1.TabPages.Contains(this.tabESR))
				{
					this.tabControl1.TabPages.Remove(this.tabESR);
				}
			}

			this.cpanCommon.BackColor = ColorSettings.GlobalPanelBackColor;
			this.cpanESR.BackColor = ColorSettings.GlobalPanelBackColor;
			cpanelQRIBAN.BackColor = ColorSettings.GlobalPanelBackColor;
			if (this.formTitle.Length > 0)
			{
				this.Text = this.formTitle;
			}

			if(this.introText.Length > 0)
			{
				this.lblTitle.Text = this.introText;
			}

			//if it is an existing entry
			if(modifiedAccountDSN != Guid.Empty)
			{
				LoadMask();
			}
			else//if it is a new entry
			{
				// isIBAN decides both whether the clearing is taken from the IBAN and, with
				// updateIfExisting, which field gets focus.
				bool isIBAN = IBANFunc.IsIBAN(ibanAccount, true) == IBANType.SwissIBAN;

				// Super Hack
				// Ich weiss, dass ist komisch. Aber wenn ich einen IBAN bekomme mit leerem Clearing, dann verwende
				// ich einfach die Informationen aus dem IBAN.
				// Somit ist das Clearing auf alle Fälle gefülllt wegen Statischer Prüfung 5250
				if(string.IsNullOrEmpty(clearing) & isIBAN)
				{
					// Characters 5 to 9 of the IBAN are its clearing digits, with leading zeros
					// removed; for example 00762 becomes 762.
					tbBc.Text = ibanAccount.Substring(4, 5).TrimStart('0');
				}
				else
					tbBc.Text = clearing;
				tbIban.Text = ibanAccount;
				// Any currency code not exactly three characters long, including an empty one,
				// falls back to CHF.
				this.cbCurrencies1.Text = this.currencyCode.Length == 3 ? this.currencyCode : "CHF";
				// Checking WIR fires rbType_CheckedChanged, which overwrites the prefilled
				// clearing with 8391 and locks the currency at CHW.
				if(this.currencyCode == "CHW")
				{
					this.rbWIR.Checked = true;
				}
				this.tbName.Text = this.accountName;
				// Only the holder name is carried into a new structured address.
				this.plzAddress1.Address = new StructuredAddress {Name = this.AccountHolderName};

                // The order matters because each block can move the selection onto the next type
                // before that type's own block runs. For example, with bank and post both
                // disallowed, a bank selection ends on WIR.
                if (!allowBankAccount)
                {
                    if (rbBank.Checked)
                    {
                        rbPost.Checked = true;
                    }

                    rbBank.Enabled = false;
                }
                if (!allowPostAccount)
                {
                    if (rbPost.Checked)
                    {
                        rbWIR.Checked = true;
                    }

                    rbPost.Enabled = false;
                }
                if (!allowWirAccount)
                {
                    if (rbWIR.Checked)
                    {
                        rbCash.Checked = true;
                    }

                    rbWIR.Enabled = false;
                }
                if (!allowCashAccount)
                {
                    rbCash.Enabled = false;
                }

				// With updateIfExisting the number is fixed. Focus goes to the name when the IBAN
				// already supplied the clearing, and to the clearing field otherwise.
				if(updateIfExisting)
				{
					tbIban.ReadOnly = true;
					if(isIBAN)
					{
						tbName.Focus();
					}
					else
					{
						tbBc.Focus();
					}
				}
				else
				{
					this.tbIban.Focus();
				}

				// Clearing-only mode needs just the number and clearing, so everything else on the
				// general tab is hidden.
				if(onlyAskClearingNo_DontSaveAccount)
				{
					this.lblPropNumberTitle.Visible = false;
					this.tbPropNumber.Visible = false;
					this.label2.Visible = false;
					this.tbName.Visible = false;
					this.label4.Visible = false;
					this.cbCurrencies1.Visible = false;
					this.label3.Visible = false;
					this.plzAddress1.Visible = false;
					this.label9.Visible = false;
					this.rbActiv.Visible = false;
					this.rbInactiv.Visible = false;
				}
			}
		}

		/// <summary>
		/// Opens a read-only repository for this one lookup and disposes it when the lookup
		/// returns.
		/// </summary>
		private Account GetAccount(Guid accountId)
        {
            using (IUserDataReadOnlyRepositories repo = PmUserDatabase.Repo)
            {
	            return repo.Accounts.Get(accountId);
			}
        }
        
		/// <summary>
		/// Fills the controls from the stored account and locks the type choices. Nothing happens
		/// when no account comes back for modifiedAccountDSN.
		/// </summary>
		protected void LoadMask()
		{
			//get the entity
			Account a = GetAccount(modifiedAccountDSN);
			if(a != null)
			{
                // Changes only the loaded object, before anything is displayed. The converted
                // number reaches the database only if the user presses OK.
                ConvertNumberToIbanIfRequired(a);

				//get isactive status from database
				bool? per = DAL.DalUserData.AccountPerMandator.IsAccountActiveForCurrentMandant(a.Id);

				// Unknown is shown as bank. Each Checked change fires rbType_CheckedChanged, which
				// may rewrite clearing, currency and tbIban; the entity values assigned afterwards
				// win.
				this.rbBank.Checked = (a.Type == DebitAccountType.InHouse) || (a.Type == DebitAccountType.Unknown);
				this.rbPost.Checked = (a.Type == DebitAccountType.Post);
				this.rbWIR.Checked = (a.Type == DebitAccountType.WIRWIR);
				this.rbCash.Checked = (a.Type == DebitAccountType.Cash);
				this.tbPropNumber.Text = a.PropNumber;
				//Display the account number
				if (IBANFunc.IsIBAN(a.Number) == IBANType.SwissIBAN)
				{
					this.tbIban.Text = IBANFunc.DisplayFormat(a.Number);
				}
				else if (this.rbPost.Checked)
				{
					this.tbIban.Text = ESRFunc.DisplayFormatPK(a.Number);
				}
				else
				{
					this.tbIban.Text = a.Number;
				}
				this.tbBc.Text = a.BC;
				// For a known type only switching between bank and WIR remains possible, and only
				// when one of those two is current. Post and cash stay fixed.
				if(a.Type != DebitAccountType.Unknown)
				{
					this.rbBank.Enabled = rbBank.Checked || rbWIR.Checked;
					this.rbPost.Enabled = false;
					this.rbWIR.Enabled = rbBank.Checked || rbWIR.Checked;
					this.rbCash.Enabled = false;
				}

				// Captured after formatting, so ValidateInput compares display text with display
				// text.
				this.modifiedAccount = this.tbIban.Text;
				this.tbName.Text = a.Description;
				this.cbCurrencies1.Text = a.Currency;
				this.plzAddress1.Address = a.GetAddress();

				if(this.tbPropNumber.Text.Length > 0)
				{
					this.lblPropNumberTitle.Visible = true;
					this.tbPropNumber.Visible = true;
				}

                // Active and inactive are always set to opposite values from the same per-mandator
                // flag.
                this.rbActiv.Checked     = Utilities.GetSafeBool(per);
                this.rbInactiv.Checked   = !Utilities.GetSafeBool(per);
                
				this.tbBESRID.Text = a.ESRInfo;
				if (this.rbPost.Checked)
				{
					// Post accounts show the ESR participant number in its display form.
					this.tbBESRID.Text = ESRFunc.DisplayFormatTN(this.tbBESRID.Text);
				}
				if (!string.IsNullOrEmpty(a.QRIban))
				{
					QRIBAN = a.QRIban;
				}

				this.tbIban.Focus();

				// The ESR tab is selected only when the feature is on, so an edit opened with
				// focusTab 1 lands on the ESR field.
				if(UserContext.Instance.IsEnabled(Feature.Esr) && this.focusTab == 1)
				{
					this.tabControl1.SelectedTab = this.tabESR;
					this.tbBESRID.Focus();
				}
			}
		}

		/// <summary>
		/// Runs only when ConvertToIBAN is set and the number is not a Swiss IBAN. The IBAN tool
		/// converts the number using the account's clearing; if it cannot, a warning dialog appears
		/// and the account is left as it was.
		/// </summary>
		private void ConvertNumberToIbanIfRequired(Account account)
		{
			if (ConvertToIBAN && IBANFunc.IsIBAN(account.Number.Trim(), true) != IBANType.SwissIBAN)
			{
				var accountNo = account.Number.Trim();
				if (IBANToolInterface.ConvertAccount(ref accountNo, account.BC.Trim()) ==
				    IBANToolInterface.IBANToolResponse.IbanConv_Converted)
				{
					// Whichever branch runs, PropNumber ends up holding the trimmed old number
					// before Number is replaced by the IBAN.
					if (string.IsNullOrWhiteSpace(account.PropNumber) || account.PropNumber.Trim() != account.Number.Trim())
					{
						account.PropNumber = account.Number.Trim();
					}
					account.Number = accountNo;
				}
				else
				{
					DlgIBANWarning.ShowCanNotAutoConvertToIBAN();
				}
			}
		}

		/// <summary>
		/// Validates the input, normalizes the number and clearing, then inserts or updates unless
		/// in clearing-only mode. DialogResult becomes OK only on success; otherwise a warning
		/// shows the error and the dialog stays open.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// ValidateInput can return the id of an existing account with the same number. That id
			// turns the insert below into an update of that account.
			if(!this.ValidateInput(out Guid updatedAccountDSN))
			{
				return;
			}

			//now save the account in the database
			AddressBase address = this.plzAddress1.Address;

			string propNr = string.Empty;
			// Only a visible PropNumber is saved; when the field is hidden an empty one is stored.
			if(this.tbPropNumber.Visible)
				propNr = this.tbPropNumber.Text;

			string accountNr = NormalizedAccountNr();
			// The saved number in display form, which the callers read back after OK (IBANAccount).
			this.ibanAccount = IBANFunc.DisplayFormat(accountNr);

			string besrid = this.tbBESRID.Text;

			string clearing = NormalizedBCNr();
			// Post accounts store PropNumber and the ESR id in transfer form. Cash accounts store
			// neither.
			if (this.rbPost.Checked)
			{
				// Prüfzifferberechnung je nach ESR oder Post.
				propNr = ESRFunc.TransferFormatPK(propNr);
				besrid = ESRFunc.TransferFormatTN(besrid);
			}
			else if(this.rbCash.Checked)
			{
				propNr = string.Empty;
				besrid = string.Empty;
				tbBc.Text = string.Empty;
			}

			bool dbSuccess = false;
			string dbError = null;

			try
			{
				// Assigned before saving so that clearing-only mode also hands the normalized
				// clearing back to the caller.
				this.clearing = clearing;

				if (!onlyAskClearingNo_DontSaveAccount)
				{
					//Interface changed: now we use the account-dsn provided by UpdateIfExitst
                    if (updatedAccountDSN != Guid.Empty)
					{
						modifiedAccountDSN = updatedAccountDSN;
					}

					//inserting
					if (modifiedAccountDSN == Guid.Empty)
					{
						addedAccountDSN = AccountExtensions.InsertAccount(KindOfDB.SQLite,
							accountNr,
							DebitAccountType,
							propNr,
							clearing,
							this.tbName.Text,
							address,
							this.cbCurrencies1.Text,
							besrid,
							QRIBAN);
						// InsertAccount signals failure with an empty id. The mandator binding
						// with the active flag is made only after a successful insert.
						if (addedAccountDSN != Guid.Empty)
						{
							dbSuccess = true;
							DAL.DalUserData.AccountPerMandator.BindAccountPerMandator(addedAccountDSN,
								UserContext.Instance.CurrentMandatorId, this.rbActiv.Checked);
						}
					}
					//updating
					else
					{
						if (AccountExtensions.UpdateAccount(modifiedAccountDSN,
							accountNr,
							DebitAccountType,
							propNr,
							clearing,
							this.tbName.Text,
							address,
							this.cbCurrencies1.Text,
							besrid,
							QRIBAN))
						{
							// After an update, addedAccountDSN carries the edited id too, so
							// callers read the same property in both cases.
							addedAccountDSN = modifiedAccountDSN;
							dbSuccess = true;

							DAL.DalUserData.AccountPerMandator.BindAccountPerMandator(addedAccountDSN,
							                                                          UserContext.Instance.CurrentMandatorId,
							                                                          this.rbActiv.Checked);
						}
					}
					if(!dbSuccess)
					{
						// A failure without an exception takes its message from the user context's
						// last error.
						dbError = UserContext.Instance.LastErrorMessage;
					}
				}
				else
				{
					dbSuccess = true;
				}
			}
			catch(Exception ex)
			{
				// Exceptions are logged and shown in the warning instead of propagating, and the
				// dialog stays open for correction.
				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.ErrorLog, "Saving Account failed:", ex);
				dbError = ex.Message;
			}

			if(dbSuccess)
			{
				this.DialogResult = DialogResult.OK;
			}
			else
			{
				string s = string.Format("{0}\n{1}", Strings.String68, dbError);
				MessageBox.Show(this, s, null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Strips leading zeros, so 0762 becomes 762, the same form that tbIban_TextChanged derives
		/// from an IBAN.
		/// </summary>
		private string NormalizedBCNr()
		{
			return tbBc.Text.TrimStart('0');
		}

		private string NormalizedAccountNr()
		{
			//convert VESR account number to prüfziffer format
			string accountNr = IBANFunc.TransferFormat(tbIban.Text);
			// Every number first gets the general transfer form; post numbers then also get the
			// postal transfer form.
			if (this.rbPost.Checked)
			{
				accountNr = ESRFunc.TransferFormatPK(accountNr);
			}
			return accountNr;
		}

		/// <summary>
		/// Runs the checks in order and stops at the first failure. It first corrects the input:
		/// clearing 9000 on a new account forces post unless cash is chosen, and WIR forces CHW.
		/// The out id is an existing account with the same number, when one is found and allowed.
		/// </summary>
		private bool ValidateInput(out Guid updatedAccountDSN)
		{
			if (modifiedAccountDSN == Guid.Empty && tbBc.Text == "9000")
			{
				if (!rbPost.Checked && !rbCash.Checked)
				{
					rbPost.Checked = true;
				}
			}

			if (rbWIR.Checked)
			{
				cbCurrencies1.Text = "CHW";
			}

			// Assigned before the first check so every early return leaves the out id empty.
			updatedAccountDSN = Guid.Empty;

			//check the input of the textfields
			if(!this.ValidateAccount())
			{
				tabControl1.SelectedTab = tabAllgemein;
				return false;
			}

			if (!ValidateQRIBAN())
			{
				tabControl1.SelectedTab = tabQRIban;
				return false;
			}

			// Cash accounts skip both the duplicate lookup and the clearing restriction.
			if(!rbCash.Checked)
			{
				// for byTELbanking check if account is already in database, get the account ID
				if(modifiedAccountDSN == Guid.Empty || modifiedAccount != tbIban.Text)
				{
					if(rbPost.Checked)
					{
						// Post numbers are looked up as typed; other types are looked up in IBAN
						// transfer form.
						Utilities.GuidTryParse(Utilities.GetSafeGuid(DAL.DalUserData.Account.GetIDFromAccount(KindOfDB.SQLite, tbIban.Text, true, true)).ToString(), out updatedAccountDSN);
					}
					else
					{
						Utilities.GuidTryParse(DAL.DalUserData.Account.GetIDFromAccount(KindOfDB.SQLite, IBANFunc.TransferFormat(tbIban.Text), true, true).ToString(), out updatedAccountDSN);

					}

					// The user does not yet know if the account is already entered. After converting,
					// it is still possible that it was known (in case of IBANConverter). So we need
					// to search for the account again in the database after conversion and fix the
					// updated account DSN. This was the inconsistency between updated and new
					// accounts that lead to the constraint violation which caused us to comment out
					// this piece of code.
					//
					// When a new account is entered we have to check if it is already in the database or not. Because we
					// have to use Update (when it is already there) or Insert (when it is a new account). Before a scheme
					// by byTEL banking was applied the accounts 99999 and so on could be inserted multiple times and we
					// needed the updatedAccountDSN to Update the account. Now with the new scheme we are preventing any
					// hard coded accounts like 99999 and so on... (because it would cause a scheme violation when trying to
					// insert).
					//
					// We re-enable it for PC-Banking, but with new meaning: A check if entered bank already exixts
					if (updateIfExisting && updatedAccountDSN == Guid.Empty && BankFeature.IBANConverterForDebit(tbBc.Text))
					{
						// An account stored under a different number that converts to the same
						// IBAN also counts as existing. GetAccountsAsIban supplies that IBAN-to-id
						// map for all stored accounts.
						string iban;
						Classes.IBANToolDialogInterface.IBAN_Convert(tbIban.Text, tbBc.Text, out iban);
						if (GetAccountsAsIban(KindOfDB.SQLite, true).TryGetValue(iban, out var accountId))
						{
							updatedAccountDSN = accountId;
						}
					}
					//alles bestens, er will ein ConvertIBAN machen.
					if(updatedAccountDSN != Guid.Empty)
					{
						// Only admins, or a caller that set updateIfExisting, may go on to update
						// an existing account. Everyone else gets the duplicate-number message.
						bool userIsAdmin;
						if (UserContext.Instance.UserIsAdmin)
						{
							userIsAdmin = true;
						}
						else
						{
							userIsAdmin = false;
						}
						if(!updateIfExisting && !userIsAdmin)
						{
							tabControl1.SelectedTab = tabAllgemein;
							ShowBalloonMessage(Strings.String65, tbIban);
							return false;
						}
					}
				}

				// for byTELbanking check if clearing number is enabled
				if(!ValidateClearingNoConstriction())
				{
					return false;
				}
			}

			// The currency must be exactly three characters.
			if(this.cbCurrencies1.Text.Length != 3)
			{
				tabControl1.SelectedTab = tabAllgemein;
				ShowBalloonMessage(Strings.String66, cbCurrencies1);
				return false;
			}

			// The ESR id is checked only for non-cash accounts that have one. Post accounts use
			// the participant validator, with EUR when the id starts with 03 and CHF otherwise.
			// Other types need digits only.
			if(!rbCash.Checked  && this.tbBESRID.Text.Length > 0)
			{
				// Was soll eine Konto-ID denn sonst als eine Nummer sein...
				if(rbPost.Checked)
				{
					string reason;
					string currency = "CHF";
					if (tbBESRID.Text.StartsWith("03"))
					{
						currency = "EUR";
					}
					if(!TBESRTeilnehmer.Validate(tbBESRID.Text, currency, out reason))
					{
						tabControl1.SelectedTab = tabESR;
						ShowBalloonMessage(reason, tbBESRID);
						return false;
					}
				}
				else
				{
					if (!Utility.IsNumericString(tbBESRID.Text))
					{
						tabControl1.SelectedTab = tabESR;
						ShowBalloonMessage(Strings.String79, tbBESRID);
						return false;
					}
				}
				// Uniqueness is checked in the same transfer form that btnOK_Click saves for post
				// accounts.
				string esrInfoToValidate = tbBESRID.Text;
				if (rbPost.Checked)
				{
					esrInfoToValidate = ESRFunc.TransferFormatTN(esrInfoToValidate);
				}
				if (!ValidateEsrInfoAllMandators(modifiedAccountDSN, tbBc.Text, esrInfoToValidate, rbPost.Checked))
				{
					return false;
				}
			}

			// Every non-cash account needs an address of at least two lines.
			long countOfAddressLines = this.plzAddress1.Address.LineCount();
			if(!rbCash.Checked  && countOfAddressLines < 2)
			{
				tabControl1.SelectedTab = tabAllgemein;
				ShowBalloonMessage(Strings.String67, this.plzAddress1);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Finds the account holding this clearing and ESR id. If it is not the account being
		/// edited (for a new account, any hit), a balloon on the ESR tab explains the clash and
		/// false is returned. Only a clash within the current mandator names the other account's
		/// number.
		/// </summary>
		private bool ValidateEsrInfoAllMandators(Guid accountId, string bankClearingNo, string accountEsrInfo, bool isPostAccount)
		{
			bool isValid = true;
			DAL.DalUserData.Account account = DAL.DalUserData.Account.GetAccountIdFromEsrInfo(bankClearingNo, accountEsrInfo, true);
			if (account != null && account.AccountId != accountId)
			{
				isValid = false;
				string errorMessage;
				// A null AccountId is looked up as Guid.Empty.
				var accountPerMandator = DAL.DalUserData.AccountPerMandator.GetEntity(account.AccountId ?? Guid.Empty, UserContext.Instance.CurrentMandatorId);
				if (isPostAccount)
				{
					string formattedEsrInfoPost = ESRFunc.DisplayFormatTN(accountEsrInfo);
					if (accountPerMandator != null)
					{
						errorMessage = String.Format(Strings.EsrCustomerNoAlreadyDefinedSameMandant, formattedEsrInfoPost, account.Number);
					}
					else
					{
						errorMessage = String.Format(Strings.EsrCustomerNoAlreadyDefinedAnotherMandant, formattedEsrInfoPost);
					}
				}
				else
				{
					if (accountPerMandator != null)
					{
						errorMessage = String.Format(Strings.BesrIdAlreadyDefinedSameMandant, accountEsrInfo, account.Number);
					}
					else
					{
						errorMessage = String.Format(Strings.BesrIdAlreadyDefinedAnotherMandant, accountEsrInfo);
					}
				}
				tabControl1.SelectTab(tabESR);
				ShowBalloonMessage(errorMessage, tbBESRID);
			}
			return isValid;
		}

		/// <summary>
		/// Liefert eine Liste der im System hinterlegten Zahlungswege und Belastungskonten.
		/// </summary>
		/// <param name="includeIgnored">Gibt an, ob die hartcodierten Bankkonten 99999 miteinbezogen werden sollen.</param>
		/// <returns>Liste von Zahlungswegen</returns>
		public static Dictionary<string, Guid> GetAccountsAsIban(KindOfDB kindOfDB, bool includeIgnored = true)
		{
			Dictionary<string, Guid> list = new Dictionary<string, Guid>();
			DAL.DalUserData.AccountCollection accounts = DAL.DalUserData.Account.GetCollection(kindOfDB);

			foreach(DAL.DalUserData.Account account in accounts)
			{
				if(account.Bc != Constants.constIgnoredClearingNo || includeIgnored)
				{

					if(IBANFunc.IsIBAN(account.Number) == IBANType.SwissIBAN)
					{
						string accountFormated = IBANFunc.TransferFormat(account.Number);
						if(!list.ContainsKey(accountFormated))
						{
							if (account.AccountId != null) list.Add(accountFormated, account.AccountId.Value);
						}
					}
					else
					{
						// Convert to IBAN und in die Liste aufnehmen
						string iban;
						Classes.IBANToolDialogInterface.IBAN_Convert(account.Number, account.Bc, out iban);
						if (!string.IsNullOrEmpty(iban))
						{
							string ibanFormated = IBANFunc.TransferFormat(iban);
							if (!list.ContainsKey(ibanFormated))
							{
								if (account.AccountId != null) list.Add(ibanFormated, account.AccountId.Value);
							}
						}
					}
				}
			}
			return list;
		}

		#region validation Helper

		/// <summary>
		/// True when cash is selected; false while rbCash has not been created yet.
		/// </summary>
		private bool IsManualAccount
		{
			get { return rbCash != null && rbCash.Checked; }
		}

		/// <summary>
		/// Checks the number in order: not empty, not a QR-IBAN, clearing present unless cash, a
		/// recognizable format, the type-specific rules, and finally the IBAN conversion offer for
		/// non-cash accounts.
		/// </summary>
		private bool ValidateAccount()
		{
			if(this.tbIban.Text.Length == 0)
			{
				ShowBalloonMessage(Strings.String11, tbIban);
				return false;
			}

			if (IBANFunc.IsSwissQRIBAN(tbIban.Text))
			{
				ShowBalloonMessage(Strings.ErrorAccountQRIBAN, tbIban);
				return false;
			}

			if (!rbCash.Checked && (tbBc.Text.Length == 0))
			{
				ShowBalloonMessage(Strings.String12, btnBCSearch);
				return false;
			}

			// Für die Zahligsart "Manuell" ist keine gültige IBAN notwendig
			var type = IBANFunc.IsIBAN(tbIban.Text, !IsManualAccount);
			// A malformed Swiss IBAN and an unrecognized number get different messages.
			if (type == IBANType.SwissBadIBAN)
			{
				ShowBalloonMessage(Strings.String13, tbIban);
				return false;
			}

			if (type == IBANType.InvalidIBAN)
			{
				ShowBalloonMessage(Strings.String63, tbIban);
				return false;
			}

			if (!ValidateAccountType())
			{
				return false;
			}

			//Zahlart muss zwingend geprüft werden
			if (rbPost.Checked)
			{
				if (!ValidatePostAccount(type))
				{
					return false;
				}
			}
			else if (rbBank.Checked)
			{
				if (!ValidateBankAccount(type))
				{
					return false;
				}
			}
			else if (rbWIR.Checked)
			{
				if (!ValidateWIRWIRAccount(type))
				{
					return false;
				}
			}

			// ok now we have to check if the user wants known account numbers as IBAN
			// Nur wenn der Benutzer als Kontoart Postkonto oder Bank angebeben hat, ist eine solche Prüfung nötig.
			// Wir glauben sonst der Kontoart.
			if (!rbCash.Checked) 
			{
				if (!ValidateConvertIBAN())
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// An empty QR-IBAN is allowed. A filled one must be a Swiss QR-IBAN and must not be linked
		/// to any other account.
		/// </summary>
		private bool ValidateQRIBAN()
		{
			var qriban = this.QRIBAN;
			if (!string.IsNullOrEmpty(qriban))
			{
				if (!IBANFunc.IsSwissQRIBAN(qriban))
				{
					ShowBalloonMessage(Strings.InvalidQRIban, tbQRIBAN);
					return false;
				}
					

				if (!this.ValidateQRIBANIsReferencedAtMostOnce())
				{
					ShowBalloonMessage(Strings.QRIbanAlreadyLinkedWithAnotherAccount, tbQRIBAN);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Passes when no account has this QR-IBAN or every hit is the account being edited. For a
		/// new account, whose id is empty, any hit fails.
		/// </summary>
		private bool ValidateQRIBANIsReferencedAtMostOnce()
		{
			var accounts = DAL.DalUserData.Account.GetAccountsByQRIban(this.QRIBAN, false);
			if (accounts.Any() && !accounts.All(x => x.AccountId != null && x.AccountId == modifiedAccountDSN))
			{
				return false;
			}
			return true;
		}

		private bool ValidateAccountType()
		{
			return true;
		}

		private bool ValidateWIRWIRAccount(IBANType iType)
		{
			// Jede Konto-Art (IBAN, Postkonto, Clearing-Nr) mit der Börsencode 8391 ist ein WIR-Konto

			if(tbBc.Text.Trim() != "8391")
			{
				ShowBalloonMessage(Strings.String162, btnBCSearch);
				return false;
			}

			if(cbCurrencies1.Text.Trim() != "CHW")
			{
				ShowBalloonMessage(Strings.String163, cbCurrencies1);
				return false;
			}

			if(this.plzAddress1.Address.LineCount() < 2)
			{
				ShowBalloonMessage(Strings.String67, this.plzAddress1);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Applies to bank accounts at clearing 8391, which must be in CHF and have an address of
		/// at least two lines.
		/// </summary>
		private bool ValidateWIRCHFAccount(IBANType iType)
		{
			if(cbCurrencies1.Text.Trim() != "CHF")
			{
				ShowBalloonMessage(Strings.String165, cbCurrencies1);
				return false;
			}

			if(this.plzAddress1.Address.LineCount() < 2)
			{
				ShowBalloonMessage(Strings.String67, this.plzAddress1);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Bank accounts may not use clearing 9000, which belongs to post accounts. At 8391 they
		/// follow the CHF rules in ValidateWIRCHFAccount.
		/// </summary>
		private bool ValidateBankAccount(IBANType iType)
		{
			//hardcoded in DlgSelectBC...
			if(tbBc.Text.Trim() == "9000")
			{
				ShowBalloonMessage(Strings.String138, btnBCSearch);
				return false;
			}

			// If it is a Wir account it can not have the Bankart PostKonto or Bank. A
			// WirWir account can only be in the account type Wir
			if(tbBc.Text.Trim() == "8391")
				return ValidateWIRCHFAccount(iType);

			return true;
		}

		private bool ValidatePostAccount(IBANType iType)
		{
			// Rules depend on the number type. Postal numbers go through the postal validator and
			// invalid numbers fail. An IBAN must carry 09000 in characters 5 to 9, so 09000 passes
			// and 00762 fails. Other types pass this switch.
			switch(iType)
			{
				case IBANType.SwissPK:
					string reason;
					if(!TBPostkonto.Validate(tbIban.Text, out reason))
					{
						ShowBalloonMessage(reason, tbIban);
						return false;
					}
					break;
				case IBANType.InvalidIBAN:
					ShowBalloonMessage(Strings.String63, tbIban);
					return false;
				case IBANType.SwissIBAN:
					// validate 
					if (IBANFunc.TransferFormat(tbIban.Text).Substring(4, 5) != $"0{"9000"}")
					{
						ShowBalloonMessage(Strings.String64, tbIban);
						return false;
					}
					break;

				default:
					break;

			}

			// Whatever the number type, a post account may not be in CHW.
			if(cbCurrencies1.Text.Trim() == "CHW")
			{
				ShowBalloonMessage(Strings.String164, cbCurrencies1);
				return false;
			}
			return true;
		}

		/// <summary>
		/// When the clearing's bank supports conversion, the IBAN tool is offered. Converted,
		/// canceled and not-converted all stop validation. On conversion the old number moves to
		/// PropNumber and the IBAN to tbIban, so the user sees the result and presses OK again. Any
		/// other answer lets validation continue.
		/// </summary>
		private bool ValidateConvertIBAN()
		{
			if (BankFeature.IBANConverterForDebit(tbBc.Text))
			{
				string iban;
				switch (Classes.IBANToolDialogInterface.IBAN_Convert(tbIban.Text, tbBc.Text, out iban, true))
				{
					case IBANToolInterface.IBANToolResponse.IbanConv_Converted: //converted successfull
						tbPropNumber.Text = tbIban.Text;
						tbIban.Text = IBANFunc.DisplayFormat(iban);
						tbPropNumber.Visible = true;
						lblPropNumberTitle.Visible = true;
						return false;
					case IBANToolInterface.IBANToolResponse.IbanConv_Canceled:
						return false;
					case IBANToolInterface.IBANToolResponse.IbanConv_NotConverted://invalid account
						ShowBalloonMessage(Strings.String13, tbIban);
						return false;					
				}
			}
			return true;
		}

		/// <summary>
		/// Passes when the feature is off, when no list of enabled numbers exists, or when the list
		/// contains the converted clearing. Otherwise a balloon appears on the clearing field and
		/// the check fails.
		/// </summary>
		private bool ValidateClearingNoConstriction()
		{
			bool ok = false;

			if (!UserContext.Instance.IsEnabled(Feature.ClearingNoConstriction))
			{
				ok = true;
			}
			else
			{
				IList<string> clearingNumbers = UserContext.Instance.GetEnabledClearingNr();
				string bankClearingNo = tbBc.Text.Trim();
				// The check compares the converted VALNEREL clearing number, not the typed clearing.
				string valnerelClearingNo = BankClearing.Instance.GetValnerelClearingNo(bankClearingNo, false);

				if (clearingNumbers == null)
				{
					ok = true;
				}
				else if (clearingNumbers.Contains(valnerelClearingNo))
				{
					ok = true;
				}
				else if (!clearingNumbers.Contains(valnerelClearingNo))
				{
					ShowBalloonMessage(Strings.ClearingNoNotEnabled, tbBc);
				}
			}

			return ok;
		}
		#endregion
		#endregion

		private void tbIban_TextChanged(object sender, System.EventArgs e)
		{
			/* Der Benutzer erfasst nach und nach die IBAN, hat das Clearing aber nicht
				 * explizit angegeben. Anhand des eingegebenen Textes prüfen wir, ob das IBAN
				 * ein Postkonto darstellt. Falls ja, stellen wir die Kontoart um.
				 */
			string iban = this.tbIban.Text;

			// --------------------------------------------

			// Step 1: Remove spaces if any
			if(iban.IndexOf(' ') > -1)
			{
				iban = iban.Replace(" ", String.Empty);
			}

			bool resetCtrls = true;

			// --------------------------------------------

			// Step 2: Check is begin of IBAN meets criteria

			if(iban.Length >= 9)
			{
				// Characters 3 to 9 must be exactly seven digits. The round trip through long and
				// a seven-digit format rejects signs and other text that TryParse accepts; for
				// example CH9300762 gives 9300762, which formats back to itself.
				string ibanS3S9 = iban.Substring(2, 7);
				long helper;

				if(long.TryParse(ibanS3S9, out helper))
				{
					string ibanS3S9Formated = String.Format("{0:0000000}", helper);

					if(iban.Substring(0, 2) == "CH" || iban.Substring(0, 2) == "LI")
					{
						if(ibanS3S9 == ibanS3S9Formated)
						{
							resetCtrls = false;
							// Kontrolle ob IBAN Stamm durch Benutzer geändert wurde (falls ja, Kontrolle ignorieren)
							if(this.currentIBANStamm != iban.Substring(0, 9))
							{
								this.currentIBANStamm = iban.Substring(0, 9);
								// --------------------------------------------
								// Step 3: Get Bank clearing number and set radio buttons

								string helper1 = iban.Substring(4, 5).TrimStart('0');

								// Clearing holen
								tbBc.Text = helper1;
								// The clearing now comes from the IBAN, so manual editing and the
								// search button are locked.
								tbBc.ReadOnly = true;
								btnBCSearch.Enabled = false;

								// Setting tbBc.Text has already fired tbBc_TextChanged, which
								// checks post for 9000 on a new account. 8391 means WIR only if
								// the currency is already CHW, otherwise bank. All type buttons
								// are then locked because the IBAN fixes the type.
								rbBank.Checked = (helper1 != "9000") && (helper1 != "8391" || cbCurrencies1.Text != "CHW");
								rbPost.Checked = (helper1 == "9000");
								rbWIR.Checked = (helper1 == "8391" && cbCurrencies1.Text == "CHW");

								rbBank.Enabled = false;
								rbPost.Enabled = false;
								rbWIR.Enabled = false;
								rbCash.Enabled = false;

								tbIban.Focus();
							}
						}
					}
				}
			}
			// Text that does not start like a CH or LI IBAN unlocks the clearing, hides PropNumber
			// and forgets the remembered prefix, so typing the prefix again reapplies the rules.
			if(resetCtrls)
			{
				tbBc.ReadOnly = false;
				btnBCSearch.Enabled = true;

				this.currentIBANStamm = string.Empty;

				this.lblPropNumberTitle.Visible = false;
				this.tbPropNumber.Visible = false;

				// Nur wenn es eine neue Konto-Anlage ist, reaktivieren wir die Felder. Ansonsten
				// dürfen die Felder gar nie verändert werden können (Logik in form load).
				if(this.modifiedAccountDSN == Guid.Empty)
				{
					rbBank.Enabled = true;
					rbPost.Enabled = true;
					rbCash.Enabled = true;
					rbWIR.Enabled = true;
				}
			}
		}

		private void OnMouseEnterLupe(object sender, EventArgs e)
		{
			this.Cursor = Cursors.Hand;
		}

		private void OnMouseLeaveLupe(object sender, EventArgs e)
		{
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Opens the clearing search seeded with the current value. Only OK copies the chosen
		/// clearing back, which in turn fires tbBc_TextChanged.
		/// </summary>
		private void btnBCSearch_Click(object sender, System.EventArgs e)
		{
			var dlg = new DlgSelectBC(tbBc.Text);
			if(dlg.ShowDialog() == DialogResult.OK)
			{
				this.tbBc.Text = dlg.EntryBC;
			}
		}

		/// <summary>
		/// VetoClosing is false unless the user declines the warning, in which case the dialog
		/// stays open.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			VetoClosing = false;
			if(this.cancelWarning.Length > 0)
			{
				if(MessageBox.Show(this.cancelWarning, Strings.TEXT_BUTTON_CANCEL, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
				{
					VetoClosing = true;
					return;
				}
			}

			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Ctrl+Enter in the clearing field acts like the search button.
		/// </summary>
		private void tbBc_CtrlEnterPressed()
		{
			btnBCSearch.PerformClick();
		}

		/// <summary>
		/// Shared handler for all four type buttons; it runs for the button losing the check and
		/// the one gaining it, and is also called directly. Cash removes the ESR and QR-IBAN tabs
		/// and clears their fields. Other types restore the QR-IBAN tab, and the ESR tab only when
		/// enabled and not hidden.
		/// </summary>
		private void rbType_CheckedChanged(object sender, System.EventArgs e)
		{
			// Masken Funktionalität wenn Postkonto
			if(this.rbCash.Checked)
			{
				if(this.tabControl1.TabPages.Contains(this.tabESR))
				{
					this.tabControl1.TabPages.Remove(this.tabESR);
					this.tbBESRID.Clear();
				}

				if(this.tabControl1.TabPages.Contains(this.tabQRIban))
				{
					this.tabControl1.TabPages.Remove(this.tabQRIban);
					this.tbQRIBAN.Clear();
				}

				tbPropNumber.Visible = false;
				this.lblPropNumberTitle.Visible = false;

				// Cash numbers keep the user's casing; all other numbers are upper-cased.
				tbIban.CharacterCasing = CharacterCasing.Normal;
			}
			else
			{
				if(!this.tabControl1.TabPages.Contains(this.tabESR) && UserContext.Instance.IsEnabled(Feature.Esr) && !this.hideEsrTab)
				{
					this.tabControl1.TabPages.Add(this.tabESR);
				}

				if (!this.tabControl1.TabPages.Contains(this.tabQRIban))
				{
					this.tabControl1.TabPages.Add(this.tabQRIban);
				}

				if(!string.IsNullOrEmpty(tbPropNumber.Text))
				{
					this.tbPropNumber.Visible = true;
					this.lblPropNumberTitle.Visible = true;
				}

				tbIban.CharacterCasing = CharacterCasing.Upper;
			}

			// Masken Funktionalität wenn IBAN markiert ist
			if (this.rbBank.Checked)
			{
				lblBc.Visible = true;
				tbBc.Visible = true;
				tbBc.Enabled = true;
				btnBCSearch.Visible = true;
				btnBCSearch.Enabled = true;

				// Correction of falause setting
				if(this.cbCurrencies1.Text == "CHW")
				{
					this.cbCurrencies1.Text = "CHF";
				}
			}
			else if (this.rbPost.Checked)
			{
				lblBc.Visible = true;
				tbBc.Visible = true;
				tbBc.Enabled = false;
				// Post fixes the clearing at 9000, disables its editing and reformats the number
				// and PropNumber for display.
				tbBc.Text = "9000";
				btnBCSearch.Visible = true;
				btnBCSearch.Enabled = false;
				this.tbIban.Text = ESRFunc.DisplayFormatPK(this.tbIban.Text);
				this.tbIban.Text = IBANFunc.DisplayFormat(this.tbIban.Text);
				tbPropNumber.Text = ESRFunc.DisplayFormatPK(tbPropNumber.Text);

				// Correction of falause setting
				if(this.cbCurrencies1.Text == "CHW")
				{
					this.cbCurrencies1.Text = "CHF";
				}
			}
			else if (this.rbWIR.Checked)
			{
				lblBc.Visible = true;
				tbBc.Text = "8391";
				tbBc.Visible = true;
				tbBc.Enabled = false;
				btnBCSearch.Enabled = false;
				btnBCSearch.Visible = true;
				// WIR fixes the clearing at 8391 and the currency at CHW.
				this.cbCurrencies1.Text = "CHW";
			}
			else if (this.rbCash.Checked)
			{
				lblBc.Visible = false;
				tbBc.Visible = false;
				tbBc.Enabled = false;
				btnBCSearch.Visible = false;
				btnBCSearch.Enabled = false;

				// Correction of falause setting
				if(this.cbCurrencies1.Text == "CHW")
				{
					this.cbCurrencies1.Text = "CHF";
				}
			}
			// The currency stays editable for every type except WIR.
			cbCurrencies1.Enabled = !(rbWIR.Checked);
		}

		private void tbIban_Leave(object sender, System.EventArgs e)
		{
			// On leaving the field, a Swiss IBAN is spaced for display; otherwise a post number
			// gets the postal display form.
			if(IBANFunc.IsIBAN(this.tbIban.Text) == IBANType.SwissIBAN)
			{
				this.tbIban.Text = IBANFunc.DisplayFormat(this.tbIban.Text);
			}
			else // Anzeige PK-Nr. entsprechend Abschluss-Komma setzen
					if(this.rbPost.Checked)
					{
						this.tbIban.Text = ESRFunc.DisplayFormatPK(this.tbIban.Text);
					}
		}

		private void tabControl1_Selected(object sender, TabControlEventArgs e)
		{
			// The ESR label and format follow the type. Post shows a participant number in display
			// form and hides the second label; other types show the generic label and the second
			// label.
			if(e.TabPage == this.tabESR)
			{
				if(this.rbPost.Checked)
				{
					this.lblBESRID.Text = Strings.String78;
					this.tbBESRID.Text = ESRFunc.DisplayFormatTN(this.tbBESRID.Text);
					this.lblBESRID2.Visible = false;
				}
				else
				{
					this.lblBESRID.Text = Strings.String77;
					this.lblBESRID2.Visible = true;
				}
			}
		}

        private void tbBc_TextChanged(object sender, EventArgs e)
        {
			// Typing 9000 for a new account switches the type to post and applies the post layout
			// directly.
			if (modifiedAccountDSN == Guid.Empty && tbBc.Text == "9000" && !rbPost.Checked)
	        {
		            rbPost.Checked = true;
					rbType_CheckedChanged(null, null);
	         }
        }

		private void tbQRIBAN_Leave(object sender, EventArgs e)
		{
			// A Swiss IBAN entered as QR-IBAN is spaced for display when the field is left.
			if (IBANFunc.IsIBAN(this.tbQRIBAN.Text) == IBANType.SwissIBAN)
			{
				this.tbQRIBAN.Text = IBANFunc.DisplayFormat(this.tbQRIBAN.Text);
			}
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Disposes the components container before the base form cleans up.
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
		/// Creates the controls, applies localized texts and layout from the form resources, sets
		/// help flags and wires the event handlers. rbBank and rbActiv start checked, so a new
		/// account defaults to an active bank account.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgAccount));
			ZalroRix.Shared.Core.StructuredAddress.UnstructuredAddress unstructuredAddress1 = new ZalroRix.Shared.Core.StructuredAddress.UnstructuredAddress();
			this.lblTitle = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.tbName = new ZalroRix.Shared.GUI.Controls.TextBoxes.TextBoxBase();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.lblBc = new System.Windows.Forms.Label();
			this.btnBCSearch = new System.Windows.Forms.Button();
			this.lblPropNumberTitle = new System.Windows.Forms.Label();
			this.tbIban = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBNumber();
			this.tbPropNumber = new ZalroRix.Shared.GUI.Controls.TextBoxes.TextBoxBase();
			this.tbBc = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBNumber();
			this.cbCurrencies1 = new ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCurrencies();
			this.label6 = new System.Windows.Forms.Label();
			this.rbBank = new ZalroRix.Shared.GUI.Controls.FocusedRadioButton();
			this.rbPost = new ZalroRix.Shared.GUI.Controls.FocusedRadioButton();
			this.rbWIR = new ZalroRix.Shared.GUI.Controls.FocusedRadioButton();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabAllgemein = new System.Windows.Forms.TabPage();
			this.cpanCommon = new ZalroRix.Shared.GUI.Controls.Panels.CustomPanel();
			this.plzAddress1 = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddress(true);
			this.rbCash = new ZalroRix.Shared.GUI.Controls.FocusedRadioButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.rbInactiv = new ZalroRix.Shared.GUI.Controls.FocusedRadioButton();
			this.rbActiv = new ZalroRix.Shared.GUI.Controls.FocusedRadioButton();
			this.label9 = new System.Windows.Forms.Label();
			this.tabESR = new System.Windows.Forms.TabPage();
			this.cpanESR = new ZalroRix.Shared.GUI.Controls.Panels.CustomPanel();
			this.label7 = new System.Windows.Forms.Label();
			this.lblBESRID2 = new System.Windows.Forms.Label();
			this.lblBESRID = new System.Windows.Forms.Label();
			this.tbBESRID = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBNumber();
			this.tabQRIban = new System.Windows.Forms.TabPage();
			this.cpanelQRIBAN = new ZalroRix.Shared.GUI.Controls.Panels.CustomPanel();
			this.lblQRIBANDesc = new System.Windows.Forms.Label();
			this.lblQRIBANName = new System.Windows.Forms.Label();
			this.tbQRIBAN = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBNumber();
			this.tabControl1.SuspendLayout();
			this.tabAllgemein.SuspendLayout();
			this.cpanCommon.SuspendLayout();
			this.panel1.SuspendLayout();
			this.tabESR.SuspendLayout();
			this.cpanESR.SuspendLayout();
			this.tabQRIban.SuspendLayout();
			this.cpanelQRIBAN.SuspendLayout();
			this.SuspendLayout();
			this.customPanel.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.customPanel, "customPanel");
			this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
			resources.ApplyResources(this.helpProvider, "helpProvider");
			resources.ApplyResources(this.lblTitle, "lblTitle");
			this.lblTitle.Name = "lblTitle";
			this.helpProvider.SetShowHelp(this.lblTitle, ((bool)(resources.GetObject("lblTitle.ShowHelp"))));
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			this.helpProvider.SetShowHelp(this.label4, ((bool)(resources.GetObject("label4.ShowHelp"))));
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			this.helpProvider.SetShowHelp(this.label3, ((bool)(resources.GetObject("label3.ShowHelp"))));
			resources.ApplyResources(this.tbName, "tbName");
			this.tbName.Name = "tbName";
			this.helpProvider.SetShowHelp(this.tbName, ((bool)(resources.GetObject("tbName.ShowHelp"))));
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			this.helpProvider.SetShowHelp(this.label2, ((bool)(resources.GetObject("label2.ShowHelp"))));
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			this.helpProvider.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.helpProvider.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.helpProvider.SetShowHelp(this.btnOK, ((bool)(resources.GetObject("btnOK.ShowHelp"))));
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			resources.ApplyResources(this.lblBc, "lblBc");
			this.lblBc.Name = "lblBc";
			this.helpProvider.SetShowHelp(this.lblBc, ((bool)(resources.GetObject("lblBc.ShowHelp"))));
			this.btnBCSearch.BackColor = System.Drawing.Color.Transparent;
			this.btnBCSearch.FlatAppearance.BorderSize = 0;
			this.btnBCSearch.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnBCSearch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.btnBCSearch, "btnBCSearch");
			this.btnBCSearch.Image = Images.lupe;
			this.btnBCSearch.Name = "btnBCSearch";
			this.helpProvider.SetShowHelp(this.btnBCSearch, ((bool)(resources.GetObject("btnBCSearch.ShowHelp"))));
			this.btnBCSearch.TabStop = false;
			this.btnBCSearch.UseVisualStyleBackColor = false;
			this.btnBCSearch.Click += new System.EventHandler(this.btnBCSearch_Click);
			this.btnBCSearch.MouseEnter += new System.EventHandler(this.OnMouseEnterLupe);
			this.btnBCSearch.MouseLeave += new System.EventHandler(this.OnMouseLeaveLupe);
			resources.ApplyResources(this.lblPropNumberTitle, "lblPropNumberTitle");
			this.lblPropNumberTitle.Name = "lblPropNumberTitle";
			this.helpProvider.SetShowHelp(this.lblPropNumberTitle, ((bool)(resources.GetObject("lblPropNumberTitle.ShowHelp"))));
			this.tbIban.AcceptedKeys = ZalroRix.Shared.GUI.Controls.TextBoxes.TBNumber.AcceptedKeysEnum.NumbersLetters;
			this.tbIban.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			resources.ApplyResources(this.tbIban, "tbIban");
			this.tbIban.Name = "tbIban";
			this.helpProvider.SetShowHelp(this.tbIban, ((bool)(resources.GetObject("tbIban.ShowHelp"))));
			this.tbIban.TextChanged += new System.EventHandler(this.tbIban_TextChanged);
			this.tbIban.Leave += new System.EventHandler(this.tbIban_Leave);
			this.tbPropNumber.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			resources.ApplyResources(this.tbPropNumber, "tbPropNumber");
			this.tbPropNumber.Name = "tbPropNumber";
			this.helpProvider.SetShowHelp(this.tbPropNumber, ((bool)(resources.GetObject("tbPropNumber.ShowHelp"))));
			this.tbBc.AcceptedKeys = ZalroRix.Shared.GUI.Controls.TextBoxes.TBNumber.AcceptedKeysEnum.Numbers;
			resources.ApplyResources(this.tbBc, "tbBc");
			this.tbBc.Name = "tbBc";
			this.helpProvider.SetShowHelp(this.tbBc, ((bool)(resources.GetObject("tbBc.ShowHelp"))));
			this.tbBc.CtrlEnterPressed += new ZalroRix.Shared.GUI.Controls.TextBoxes.CtrlEnterPressedHandler(this.tbBc_CtrlEnterPressed);
			this.tbBc.TextChanged += new System.EventHandler(this.tbBc_TextChanged);
			resources.ApplyResources(this.cbCurrencies1, "cbCurrencies1");
			this.cbCurrencies1.BackColor = System.Drawing.Color.Transparent;
			this.cbCurrencies1.Name = "cbCurrencies1";
			this.helpProvider.SetShowHelp(this.cbCurrencies1, ((bool)(resources.GetObject("cbCurrencies1.ShowHelp"))));
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			this.helpProvider.SetShowHelp(this.label6, ((bool)(resources.GetObject("label6.ShowHelp"))));
			this.rbBank.Checked = true;
			resources.ApplyResources(this.rbBank, "rbBank");
			this.rbBank.Name = "rbBank";
			this.helpProvider.SetShowHelp(this.rbBank, ((bool)(resources.GetObject("rbBank.ShowHelp"))));
			this.rbBank.TabStop = true;
			this.rbBank.UseVisualStyleBackColor = true;
			this.rbBank.CheckedChanged += new System.EventHandler(this.rbType_CheckedChanged);
			resources.ApplyResources(this.rbPost, "rbPost");
			this.rbPost.Name = "rbPost";
			this.helpProvider.SetShowHelp(this.rbPost, ((bool)(resources.GetObject("rbPost.ShowHelp"))));
			this.rbPost.UseVisualStyleBackColor = true;
			this.rbPost.CheckedChanged += new System.EventHandler(this.rbType_CheckedChanged);
			resources.ApplyResources(this.rbWIR, "rbWIR");
			this.rbWIR.Name = "rbWIR";
			this.helpProvider.SetShowHelp(this.rbWIR, ((bool)(resources.GetObject("rbWIR.ShowHelp"))));
			this.rbWIR.UseVisualStyleBackColor = true;
			this.rbWIR.CheckedChanged += new System.EventHandler(this.rbType_CheckedChanged);
			this.tabControl1.Controls.Add(this.tabAllgemein);
			this.tabControl1.Controls.Add(this.tabESR);
			this.tabControl1.Controls.Add(this.tabQRIban);
			resources.ApplyResources(this.tabControl1, "tabControl1");
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.helpProvider.SetShowHelp(this.tabControl1, ((bool)(resources.GetObject("tabControl1.ShowHelp"))));
			this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Selected);
			this.tabAllgemein.Controls.Add(this.cpanCommon);
			resources.ApplyResources(this.tabAllgemein, "tabAllgemein");
			this.tabAllgemein.Name = "tabAllgemein";
			this.helpProvider.SetShowHelp(this.tabAllgemein, ((bool)(resources.GetObject("tabAllgemein.ShowHelp"))));
			this.tabAllgemein.UseVisualStyleBackColor = true;
			this.cpanCommon.BackColor2 = System.Drawing.Color.Transparent;
			this.cpanCommon.Controls.Add(this.plzAddress1);
			this.cpanCommon.Controls.Add(this.rbCash);
			this.cpanCommon.Controls.Add(this.panel1);
			this.cpanCommon.Controls.Add(this.label9);
			this.cpanCommon.Controls.Add(this.tbIban);
			this.cpanCommon.Controls.Add(this.lblTitle);
			this.cpanCommon.Controls.Add(this.label6);
			this.cpanCommon.Controls.Add(this.label1);
			this.cpanCommon.Controls.Add(this.cbCurrencies1);
			this.cpanCommon.Controls.Add(this.rbPost);
			this.cpanCommon.Controls.Add(this.tbName);
			this.cpanCommon.Controls.Add(this.tbPropNumber);
			this.cpanCommon.Controls.Add(this.lblBc);
			this.cpanCommon.Controls.Add(this.label3);
			this.cpanCommon.Controls.Add(this.tbBc);
			this.cpanCommon.Controls.Add(this.btnBCSearch);
			this.cpanCommon.Controls.Add(this.rbWIR);
			this.cpanCommon.Controls.Add(this.label4);
			this.cpanCommon.Controls.Add(this.lblPropNumberTitle);
			this.cpanCommon.Controls.Add(this.label2);
			this.cpanCommon.Controls.Add(this.rbBank);
			this.cpanCommon.GradientMode = ZalroRix.Shared.GUI.Controls.Panels.LinearGradientMode.Vertical;
			resources.ApplyResources(this.cpanCommon, "cpanCommon");
			this.cpanCommon.Name = "cpanCommon";
			this.helpProvider.SetShowHelp(this.cpanCommon, ((bool)(resources.GetObject("cpanCommon.ShowHelp"))));
			unstructuredAddress1.AddressLine1 = "";
			unstructuredAddress1.AddressLine2 = "";
			unstructuredAddress1.AddressLine3 = "";
			unstructuredAddress1.AddressLine4 = "";
			unstructuredAddress1.CountryCode = "";
			unstructuredAddress1.Type = ZalroRix.Shared.Core.StructuredAddress.AddressType.Unstructured;
			this.plzAddress1.Address = unstructuredAddress1;
			this.plzAddress1.CountryCode = "";
			resources.ApplyResources(this.plzAddress1, "plzAddress1");
			this.plzAddress1.Name = "plzAddress1";
			resources.ApplyResources(this.rbCash, "rbCash");
			this.rbCash.Name = "rbCash";
			this.helpProvider.SetShowHelp(this.rbCash, ((bool)(resources.GetObject("rbCash.ShowHelp"))));
			this.rbCash.UseVisualStyleBackColor = true;
			this.rbCash.CheckedChanged += new System.EventHandler(this.rbType_CheckedChanged);
			this.panel1.Controls.Add(this.rbInactiv);
			this.panel1.Controls.Add(this.rbActiv);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			this.helpProvider.SetShowHelp(this.panel1, ((bool)(resources.GetObject("panel1.ShowHelp"))));
			resources.ApplyResources(this.rbInactiv, "rbInactiv");
			this.rbInactiv.Name = "rbInactiv";
			this.helpProvider.SetShowHelp(this.rbInactiv, ((bool)(resources.GetObject("rbInactiv.ShowHelp"))));
			this.rbInactiv.UseVisualStyleBackColor = true;
			this.rbActiv.Checked = true;
			resources.ApplyResources(this.rbActiv, "rbActiv");
			this.rbActiv.Name = "rbActiv";
			this.helpProvider.SetShowHelp(this.rbActiv, ((bool)(resources.GetObject("rbActiv.ShowHelp"))));
			this.rbActiv.TabStop = true;
			this.rbActiv.UseVisualStyleBackColor = true;
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			this.helpProvider.SetShowHelp(this.label9, ((bool)(resources.GetObject("label9.ShowHelp"))));
			this.tabESR.Controls.Add(this.cpanESR);
			resources.ApplyResources(this.tabESR, "tabESR");
			this.tabESR.Name = "tabESR";
			this.helpProvider.SetShowHelp(this.tabESR, ((bool)(resources.GetObject("tabESR.ShowHelp"))));
			this.tabESR.UseVisualStyleBackColor = true;
			this.cpanESR.BackColor = System.Drawing.SystemColors.MenuHighlight;
			this.cpanESR.BackColor2 = System.Drawing.Color.Transparent;
			this.cpanESR.Controls.Add(this.label7);
			this.cpanESR.Controls.Add(this.lblBESRID2);
			this.cpanESR.Controls.Add(this.lblBESRID);
			this.cpanESR.Controls.Add(this.tbBESRID);
			this.cpanESR.GradientMode = ZalroRix.Shared.GUI.Controls.Panels.LinearGradientMode.Vertical;
			resources.ApplyResources(this.cpanESR, "cpanESR");
			this.cpanESR.Name = "cpanESR";
			this.helpProvider.SetShowHelp(this.cpanESR, ((bool)(resources.GetObject("cpanESR.ShowHelp"))));
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			this.helpProvider.SetShowHelp(this.label7, ((bool)(resources.GetObject("label7.ShowHelp"))));
			resources.ApplyResources(this.lblBESRID2, "lblBESRID2");
			this.lblBESRID2.Name = "lblBESRID2";
			this.helpProvider.SetShowHelp(this.lblBESRID2, ((bool)(resources.GetObject("lblBESRID2.ShowHelp"))));
			resources.ApplyResources(this.lblBESRID, "lblBESRID");
			this.lblBESRID.Name = "lblBESRID";
			this.helpProvider.SetShowHelp(this.lblBESRID, ((bool)(resources.GetObject("lblBESRID.ShowHelp"))));
			this.tbBESRID.AcceptedKeys = ZalroRix.Shared.GUI.Controls.TextBoxes.TBNumber.AcceptedKeysEnum.NumbersDash;
			resources.ApplyResources(this.tbBESRID, "tbBESRID");
			this.tbBESRID.Name = "tbBESRID";
			this.helpProvider.SetShowHelp(this.tbBESRID, ((bool)(resources.GetObject("tbBESRID.ShowHelp"))));
			this.tabQRIban.Controls.Add(this.cpanelQRIBAN);
			resources.ApplyResources(this.tabQRIban, "tabQRIban");
			this.tabQRIban.Name = "tabQRIban";
			this.tabQRIban.UseVisualStyleBackColor = true;
			this.cpanelQRIBAN.BackColor = System.Drawing.SystemColors.MenuHighlight;
			this.cpanelQRIBAN.BackColor2 = System.Drawing.Color.Transparent;
			this.cpanelQRIBAN.Controls.Add(this.lblQRIBANDesc);
			this.cpanelQRIBAN.Controls.Add(this.lblQRIBANName);
			this.cpanelQRIBAN.Controls.Add(this.tbQRIBAN);
			this.cpanelQRIBAN.GradientMode = ZalroRix.Shared.GUI.Controls.Panels.LinearGradientMode.Vertical;
			resources.ApplyResources(this.cpanelQRIBAN, "cpanelQRIBAN");
			this.cpanelQRIBAN.Name = "cpanelQRIBAN";
			resources.ApplyResources(this.lblQRIBANDesc, "lblQRIBANDesc");
			this.lblQRIBANDesc.Name = "lblQRIBANDesc";
			this.helpProvider.SetShowHelp(this.lblQRIBANDesc, ((bool)(resources.GetObject("lblQRIBANDesc.ShowHelp"))));
			resources.ApplyResources(this.lblQRIBANName, "lblQRIBANName");
			this.lblQRIBANName.Name = "lblQRIBANName";
			this.helpProvider.SetShowHelp(this.lblQRIBANName, ((bool)(resources.GetObject("lblQRIBANName.ShowHelp"))));
			this.tbQRIBAN.AcceptedKeys = ZalroRix.Shared.GUI.Controls.TextBoxes.TBNumber.AcceptedKeysEnum.NumbersLetters;
			this.tbQRIBAN.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			resources.ApplyResources(this.tbQRIBAN, "tbQRIBAN");
			this.tbQRIBAN.Name = "tbQRIBAN";
			this.helpProvider.SetShowHelp(this.tbQRIBAN, ((bool)(resources.GetObject("tbQRIBAN.ShowHelp"))));
			this.tbQRIBAN.Leave += new System.EventHandler(this.tbQRIBAN_Leave);
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.HelpButton = true;
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "DlgAccount";
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Load += new System.EventHandler(this.DlgAccount_Load);
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.Controls.SetChildIndex(this.customPanel, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.tabControl1, 0);
			this.tabControl1.ResumeLayout(false);
			this.tabAllgemein.ResumeLayout(false);
			this.cpanCommon.ResumeLayout(false);
			this.cpanCommon.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.tabESR.ResumeLayout(false);
			this.cpanESR.ResumeLayout(false);
			this.cpanESR.PerformLayout();
			this.tabQRIban.ResumeLayout(false);
			this.cpanelQRIBAN.ResumeLayout(false);
			this.cpanelQRIBAN.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
