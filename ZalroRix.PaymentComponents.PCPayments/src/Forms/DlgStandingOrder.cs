/*
 * A WinForms base dialog for entering a standing order: the debit account, the period, the first
 * and optional last date, a description and optional Fibu booking data. Derived dialogs plug in
 * the amount, the currency, the default Fibu text and any SEPA-specific layout through the virtual
 * hooks. Load sets the colours and the Fibu controls. Shown either locks the form for read-only
 * use or opens the new-account flow. Changing the account refreshes the holder labels and the
 * debitIsSepa flag. Derived dialogs use ValidateCommonData, UpdateStandingOrderParam and
 * FinalizeDialog to check the input, copy the form into a create/update parameter and close the
 * dialog.
 */
namespace ZalroRix.PaymentComponents.PCPayments.Forms {
	using System;
	using System.Configuration;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;

	using ZalroRix.PaymentComponents.PCPayments.Classes;
	using ZalroRix.PaymentComponents.PCPayments.Managers;
	using ZalroRix.Shared.Core;
	using ZalroRix.Shared.Core.Log;
	using ZalroRix.Shared.Core.StructuredAddress;
	using ZalroRix.Shared.DAL.DalShared;
	using ZalroRix.Shared.DAL.DalUserData;
	using ZalroRix.Shared.GUI.Controls;
	using ZalroRix.Shared.GUI.Controls.ComboBoxes;
	using ZalroRix.Shared.GUI.Controls.TextBoxes;
	using ZalroRix.Shared.GUI.Forms;
	using ZalroRix.Shared.PayMaker32Interface;

	using SELLAZA.CoreLib;
	using DalUserData = ZalroRix.Shared.DAL.DalUserData;

    /// <summary>
    /// Summary description for DlgStandingOrder.
    /// </summary>
    public class DlgStandingOrder : DlgParent
    {
		#region Events & Delegates

		/// <summary>
		/// 
		/// </summary>
		public Guid AffectedDSN { get { return this.affectedDSN; } }

		/// <summary>
		/// 
		/// </summary>
		public Guid PaymentListId { get { return this.paymentListId; } set { this.paymentListId = value; } }

		/// <summary>
		/// 
		/// </summary>
		public Guid EbppPaymentId { get { return this.ebppPaymentId; } set { this.ebppPaymentId = value; } }

		/// <summary>
		/// 
		/// </summary>
		public bool ReadOnlyMode { get { return this.readOnly; } set { this.readOnly = value; } }

		/// <summary>
		/// 
		/// </summary>
		public bool DebitIsSepa { get { return this.debitIsSepa; } }

		/// <summary>
		/// 
		/// </summary>
		public bool ArchiveMode { get { return this.archiveMode; } set { this.archiveMode = value; } }

		/// <summary>
		/// 
		/// </summary>
		public bool PaymentListMode { get { return this.paymentListId != Guid.Empty; } }

		/// <summary>
		/// Gets a value that indicates if the dialog is opened in EBPP mode.
		/// </summary>
		public bool EbppMode { get { return this.ebppPaymentId != Guid.Empty; } }
		#endregion

		#region Member Variables
		/// <summary>
		/// 
		/// </summary>
		protected Guid affectedDSN = Guid.Empty;
		/// <summary>
		/// 
		/// </summary>
		protected Guid modifiedStandingOrderId = Guid.Empty;
		/// <summary>
		/// 
		/// </summary>
		protected string debitAccount = string.Empty;
		/// <summary>
		/// 
		/// </summary>
		protected bool addNewDebitAccount = false;
		/// <summary>
		/// 
		/// </summary>
		protected bool debitIsSepa = false;
		/// <summary>
		/// 
		/// </summary>
		protected bool readOnly = false;
		/// <summary>
		/// 
		/// </summary>
		protected bool archiveMode = false;
		/// <summary>
		/// 
		/// </summary>
		private Guid paymentListId = Guid.Empty;
		/// <summary>
		/// defines the payment of the ebpp xml import file.
		/// </summary>
		private Guid ebppPaymentId = Guid.Empty;

		/// <summary>
		/// 
		/// </summary>
		protected bool roundCHFAmount = true;
		/// <summary>
		/// 
		/// </summary>
		protected int winFibuPeriodeId = 0;
		/// <summary>
		/// 
		/// </summary>
		protected bool performanceLog = false;
		/// <summary>
		/// 
		/// </summary>
		protected WinFibuData fibudata = new WinFibuData();

		/// <summary>
		/// 
		/// </summary>
		protected AddressBase _beneficiaryAddress = null;
		/// <summary>
		/// 
		/// </summary>
		protected AddressBase _bankAddress = null;
		#endregion

		#region Windows Forms Designer Components
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		protected System.Windows.Forms.Label label4;
        protected System.Windows.Forms.Label label3;
		protected System.Windows.Forms.Panel panelES;
		protected ZalroRix.Shared.GUI.Controls.ComboBoxes.CBBookingtexts cbBookingtexts1;
		protected ZalroRix.Shared.GUI.Controls.GlassButton btnOK;
		protected ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
		protected ZalroRix.Shared.GUI.Controls.ComboBoxes.CBDebitAccounts cbDebitAccounts1;
		protected System.Windows.Forms.Label lblLastInhaber;
		protected System.Windows.Forms.Label lblLastBezeichnung;
		private System.Windows.Forms.Label lbDescription;
		protected System.Windows.Forms.Label lbPeriod;
        protected ZalroRix.Shared.GUI.Controls.Panels.CustomPanel panelHeader;
        protected System.Windows.Forms.Panel panelStandingOrder;
        protected System.Windows.Forms.Panel panelCommon;
        private System.Windows.Forms.Button btnSelectDebitAccount;
        protected System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Label lbFirstTime;
        /// <summary>
        /// PeriodCode casts SelectedIndex straight to Period.PeriodEnum, so the order of the items
        /// bound in LoadPeriods must match the order of the enum.
        /// </summary>
        protected System.Windows.Forms.ComboBox comboBoxPeriod;
        protected System.Windows.Forms.TextBox tbDescription;
        protected System.Windows.Forms.CheckBox checkBoxActive;
        /// <summary>
        /// The value of this picker only counts while checkBoxLastTime is checked; otherwise
        /// LastTime returns null.
        /// </summary>
        protected System.Windows.Forms.DateTimePicker dateTimePickerLastTime;
        protected System.Windows.Forms.DateTimePicker dateTimePickerFirstTime;
        protected System.Windows.Forms.CheckBox checkBoxLastTime;
        protected System.Windows.Forms.CheckBox checkBoxUseInBalance;
        /// <summary>
        /// The text of these two labels is parsed back into dates by NextPer and LastPer, so it
        /// must stay in a format that DateTime.TryParse accepts.
        /// </summary>
        protected System.Windows.Forms.Label lbTxtNextPer;
        protected System.Windows.Forms.Label lbTxtLastPer;
        private System.Windows.Forms.Label lbNextPer;
        private System.Windows.Forms.Label lbLastPer;
        private System.Windows.Forms.Panel panelSeparator;
        protected System.Windows.Forms.Button btnIso2;
        protected System.Windows.Forms.Button btnIso1;
        protected ZalroRix.Shared.GUI.Controls.GlassButton btnFibu;
        protected System.Windows.Forms.CheckBox chbFibu;
		#endregion

		#region Constructors
		/// <summary>
		/// 
		/// </summary>
		public DlgStandingOrder()
		{
			//
			// Required for Win32 Forms Support
			//
			InitializeComponent();

			// Profile settings are read only at runtime, not when the designer creates the form.
			if (!Utilities.DesignMode())
			{
				this.roundCHFAmount = DalUserData.Settings.GetProfileBool("IxsaTro",
					"RoundCHFAmount", true, null, false);
			}
			// The comparison ignores case, so "True" and "TRUE" also turn logging on; a missing
			// key gives null, which compares unequal, so logging stays off.
			if (string.Compare(ConfigurationManager.AppSettings["PerformanceLog"], "true", true) == 0)
			{
				performanceLog = true;
			}

			// The design-time texts are cleared until cbDebitAccounts1_AccountSelectionChanged
			// fills them for a chosen account.
			this.labelDescription.Text = string.Empty;
			this.lblLastBezeichnung.Text = string.Empty;
			this.lblLastInhaber.Text = string.Empty;
			// The Simple style keeps the list always visible, and AddNewAccountMember is turned
			// back off after the designer had set it to true.
			this.cbDebitAccounts1.Combobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
			this.cbDebitAccounts1.AddNewAccountMember = false;
		}

        /// <summary>
        /// 
        /// </summary>
        public DlgStandingOrder(Payment payment) : this(StandingOrderManager.GetCreateParam(payment, null))
        { }

        /// <summary>
        /// Dialog for create or update a standing order.
        /// </summary>
        /// <param name="createParam"></param>
        public DlgStandingOrder(StandingOrderCreateOrUpdateParam createParam)
		{
			//
			// Required for Win32 Forms Support
			//
			InitializeComponent();

            // This constructor does not chain to the parameterless one, so it skips the profile
            // and config reads and the label clearing; roundCHFAmount stays true and
            // performanceLog stays false.
            StandingOrder = new StandingOrder(KindOfDB.User, DbOpenMode.Add) 
            { 
                Id = Guid.NewGuid() 
            };
            // InitializeFibu later reads UpdateFibu and FibuData from this order when no existing
            // order is being modified.
            StandingOrder.Initialize(createParam);
		}

		#endregion

		#region Methods

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		protected virtual string GetWinFibuDefaultText()
		{
			// The default text is empty; FibuPressed passes whatever a derived dialog returns here
			// on to the Fibu dialog.
			return string.Empty;
		}

		#region Windows Forms Events

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DlgDA_Load(object sender, System.EventArgs e)
		{
			this.Hide();

			if (!Utilities.DesignMode())
			{
				this.cbDebitAccounts1.SelectedAccount = Pain.Pain002StatusShortUndefined;
			}

            this.BackColor = ColorSettings.GlobalBackColor;
            this.panelHeader.BackColor = ColorSettings.GlobalPanelBackColor;

			// This must run after modifiedStandingOrderId and StandingOrder are set, because
			// InitializeFibu decides from them where the Fibu data is loaded from.
			InitializeFibu();
		}

		/// <summary>
		/// Ereignis wird gefeuert wenn der Anwender im cbDebitAccounts1 ein neues Konto hinzufügen will.
		/// </summary>
		/// <returns></returns>
		public string cbDebitAccounts1_EventNewAccount()
		{
			try 
			{
				DlgAccount dlg = new DlgAccount(false);
				dlg.AllowCashAccount = false;
				dlg.FormTitle = Strings.String127;
				// wir is always false, so only the exact runtime type DlgWIR gets the WIR intro
				// text and the CHW currency; a class derived from DlgWIR does not match the typeof
				// comparison.
				bool wir = false;
				if (this.GetType() == typeof(DlgWIR) || wir)
				{
					dlg.IntroText = Strings.String283;
					dlg.CurrencyCode = "CHW";
				}
				else
				{
					dlg.IntroText = Strings.String128;
				}		

				// On OK, listeners learn the new account's DSN and the combo receives its IBAN;
				// any other result returns an empty string to the combo.
				if (dlg.ShowDialog() == DialogResult.OK)
				{
                    EventCenter.FireExternalAccountListModified(dlg.AddedAccountDSN);
					return dlg.IBANAccount;
				}

				return string.Empty;
			} 
			finally 
			{
				// This runs in the finally block, so the repaint happens even if the account
				// dialog throws.
				Invalidate(true); /// erzwingt neuladen des backgrounds
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DlgDA_Shown(object sender, System.EventArgs e)
		{
			// In read-only mode the title gets a suffix, every input is locked, OK is hidden and
			// Cancel becomes the only way to close the dialog.
			if (this.ReadOnlyMode)
			{
				this.Text = string.Format("{0} {1}", this.Text, Strings.String169);
				this.SetReadOnly(this.Controls);
				this.btnOK.Visible = false;
				this.btnCancel.Text = Strings.String170; //Beenden
			}
			else if(!Utilities.DesignMode())
			{
				// The new-account dialog opens on its own only when a new order is being created,
				// no debit account is preset and a derived dialog has set addNewDebitAccount.
				if (this.addNewDebitAccount && this.modifiedStandingOrderId == Guid.Empty && this.debitAccount.Length == 0)
				{
					this.cbDebitAccounts1.FireEventNewAccount();
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="Controls"></param>
		private void SetReadOnly(Control.ControlCollection Controls)
		{
			// TextBoxes become ReadOnly rather than disabled, so their text can still be selected;
			// the other input controls are disabled. RadioButton and CheckBox derive from
			// ButtonBase, not Button, so the Button branch does not catch them. The reference
			// checks keep btnOK and btnCancel enabled.
			foreach (Control ctrl in Controls)
			{
				if (ctrl is TextBox)
				{
					((TextBox)ctrl).ReadOnly = true;
				}
				else if(ctrl is ComboBox)
				{
					((ComboBox)ctrl).Enabled = false;
				}
				else if (ctrl is DateTimePicker)
				{
					((DateTimePicker)ctrl).Enabled = false;
				}
				else if (ctrl is RadioButton)
				{
					((RadioButton)ctrl).Enabled = false;
				}
				else if (ctrl is CheckBox)
				{
					((CheckBox)ctrl).Enabled = false;
				}
				else if (ctrl is Button)
				{
                    if (((Button)ctrl) != this.btnCancel && ((Button)ctrl) != this.btnOK)
					    ((Button)ctrl).Enabled = false;
				}

				// The method recurses into containers such as panelHeader, then panelCommon; the
				// panels themselves stay enabled.
				if (ctrl.Controls.Count > 0)
				{
					SetReadOnly(ctrl.Controls);
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DlgDA_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// A key that a child control already handled is ignored.
			if (e.Handled)
				return;

			// F8 closes with DialogResult.Abort, which the caller can tell apart from Cancel.
			if (e.KeyCode == Keys.F8)
			{
				this.DialogResult = DialogResult.Abort;
				this.Close();
			}
		}

		/// <summary>
		/// Überprüft, ob das ausgewählte Debit-Konto Pflichteingaben enthält.
		/// </summary>
		/// <returns></returns>
		protected bool ValidateCommonData()
		{
			// An account must be chosen; the balloon points at the combo and the check stops
			// there.
			if (this.cbDebitAccounts1.SelectedAccountId == Guid.Empty)
			{
				Balloon.Instance.ShowBalloonMessage(this, 
					Strings.String355, 
					cbDebitAccounts1, 
					true); 
				return false;
			}

			Account account = Account.GetAccount(KindOfDB.User, cbDebitAccounts1.SelectedAccountId);
			var accountHolder1 = account.GetHolderAddress();
			// The holder address needs at least two lines. With one line, the user is told, the
			// account editor opens once, and the account is read again from the database. If it is
			// still short, validation fails; otherwise listeners are notified and the selection is
			// refreshed.
			if (accountHolder1.LineCount() < 2)
			{
				MessageBox.Show(
					Strings.String357, 
					Strings.String253, 
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);

				using (DlgAccount dlg = new DlgAccount(this.cbDebitAccounts1.SelectedAccountId))
				{
					dlg.ShowDialog();
				}
				
				accountHolder1 = Account.GetAccount(KindOfDB.User, cbDebitAccounts1.SelectedAccountId).GetHolderAddress();
				if (accountHolder1.LineCount() < 2)
				{
					return false; //Force the user to set these values
				}

                EventCenter.FireExternalAccountListModified(cbDebitAccounts1.SelectedAccountId);
				// The current id is assigned again so the combo applies it once more after the
				// account list was announced as modified.
				cbDebitAccounts1.SelectedAccountId = cbDebitAccounts1.SelectedAccountId;
			}

			return true;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="result"></param>
		protected void FinalizeDialog(DialogResult result, string bookingText)
		{
            // The booking text is stored first to get its Guid for the event. Setting DialogResult
            // then ends the modal dialog, and the two events fire after that.
            Guid guidBookingText = BookingText.FreshUpBookingText(bookingText);

			this.DialogResult = result;

			EventCenter.FireBeneficiaryAdded(0); //slot id, currently still unused
            EventCenter.FireBookingTextAdded(guidBookingText);
		}

		/// <summary>
		/// 
		/// </summary>
		protected DateTime? NextPer
		{
			get
			{
				DateTime d;
				// The label text is parsed with the current culture; an empty or unparsable label
				// gives null instead of an exception.
				return DateTime.TryParse(this.lbTxtNextPer.Text, out d) ? (DateTime?)d : null;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		protected DateTime? LastPer
		{
			get
			{
				DateTime d;
				return DateTime.TryParse(this.lbTxtLastPer.Text, out d) ? (DateTime?)d : null;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		protected DateTime? LastTime
		{
			// While the checkbox is unchecked the order has no end date, whatever the picker
			// shows.
			get { return this.checkBoxLastTime.Checked ? (DateTime?)this.dateTimePickerLastTime.Value : null; }
		}

		/// <summary>
		/// 
		/// </summary>
		protected string PeriodCode
		{
			get { return Period.GetPeriodCode((Period.PeriodEnum)this.comboBoxPeriod.SelectedIndex); }
		}

		/// <summary>
		/// 
		/// </summary>
		protected void UpdateStandingOrderParam(StandingOrderCreateOrUpdateParam param)
		{
			param.Description = this.tbDescription.Text;
			param.Active = this.checkBoxActive.Checked;
			param.FirstTime = this.dateTimePickerFirstTime.Value;
			param.LastTime = this.LastTime;
			param.LastPer = this.LastPer;
			param.NextPer = this.NextPer;
			param.Period = this.PeriodCode;
			param.BankAddress = this._bankAddress;
			param.BeneficiaryAddress = this._beneficiaryAddress;
			// UpdateFibu is true only when the checkbox is ticked and fibudata.dTotalBetrag is
			// above zero. For example, ticked with a total of 0 gives false, and FibuData is left
			// as it was. When it is true, the JSON is stored only if it is not blank and is at
			// most 2000 characters; longer JSON throws before anything is assigned.
			param.UpdateFibu = chbFibu.Checked && fibudata.dTotalBetrag > 0;
			if (param.UpdateFibu != null)
			{
				if (param.UpdateFibu.Value == true)
				{
					var js = WinFibuDataManager.ToJson(this.fibudata);
					if(!string.IsNullOrWhiteSpace(js))
					{
						if(js.Length > 2000)
						{
							throw new Exception("FibuData exceeds 2000 characters");
						}
						param.FibuData = js;
					}
				}
			}
        }

		/// <summary>
		/// 
		/// </summary>
		/// <param name="typeRequested"></param>
		/// <returns></returns>
		protected bool EnsureDebitType(DebitAccountType typeRequested)
		{
			// If the selected account already has the requested type, the selection is kept.
			// Otherwise the first account in the combo list whose number (column 0) has that type
			// is selected. If none matches, the method returns false and the selection is
			// unchanged.
			DebitAccountType type = Account.GetTypeFromID(this.cbDebitAccounts1.SelectedAccountId);
			if (type == typeRequested)
			{
				return true;
			}

			for (int i = 0; i < this.cbDebitAccounts1.Accounts.Count; i++)
			{
				string s = ((DataRowView)this.cbDebitAccounts1.Accounts[i])[0].ToString();

				if (Account.GetTypeFromAccount(KindOfDB.User, s) == typeRequested)
				{
					this.cbDebitAccounts1.SelectedAccount = s;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// determines if a payments2payment correlation needs to be generated for the specified payment,
		/// meaning that the payment has to be appended to its parent corraltor paymentslist.
		/// </summary>
		/// <param name="guid">
		/// the guid of the parent correlator paymentslist of the specified payment. it's guid.empty, if the
		/// payment does not belog to a paymentslist.
		/// </param>
		/// <returns>true, if succeeds. if the payment is already part of a paymentslist, the function succeeds always.</returns>
		protected bool GetPaymentListIdForPayment(ref Guid guid)
		{
			// In every branch guid ends up as Guid.Empty and the method returns true.
			guid = Guid.Empty;

			if (this.PaymentListMode)
			{
				return true;
			}

			if (ArchiveMode)
			{
				return true;
			}

			return true;
		}

		/// <summary>
		/// Ladet die Text Mappings von Period
		/// </summary>
		public void LoadPeriods()
		{
            // Index 3 is the default selection; the data source order has to follow
            // Period.PeriodEnum for PeriodCode to map correctly.
            this.comboBoxPeriod.DataSource = Period.GetAllDisplayTexts();
			this.comboBoxPeriod.SelectedIndex = 3;
        }
        #endregion

        /// <summary>
        /// Selected debit account changed.
        /// </summary>
        /// <param name="account">Account</param>
        private void cbDebitAccounts1_AccountSelectionChanged(Account account)
        {
            // With no account, the labels are cleared and SEPA is switched off; PrepareForSepa is
            // still called so derived dialogs can reset their layout.
            if (account == null)
            {
                this.lblLastBezeichnung.Text = string.Empty;
                this.lblLastInhaber.Text = string.Empty;
                this.debitIsSepa = false;
                this.PrepareForSepa(this.debitIsSepa);
                return;
            }

            // debitIsSepa comes from the bank clearing number's pain.001 support;
            // CheckAddressFormat reads it again later.
            this.debitIsSepa = BankFeature.Pain001Supported(account.Bc);
            this.PrepareForSepa(this.debitIsSepa);

            this.lblLastBezeichnung.Text = account.Description;
            this.labelDescription.Text = account.Description;
            // The holder address lines are joined with newlines for the multi-line label.
            this.lblLastInhaber.Text = account.GetHolderAddress().ToDisplayText(Environment.NewLine);
        }

        /// <summary>
        /// The remaining UI elements may be prepared for ISO 20022 input.
        /// </summary>
        /// <param name="isSepa">Debit account supports SEPA</param>
        protected virtual void PrepareForSepa(bool isSepa)
        {}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="text1"></param>
		/// <param name="text2"></param>
		protected void PerformanceLog(string text1, string text2)
		{
			// Messages are written only when the PerformanceLog app setting was "true" when the
			// parameterless constructor ran.
			if (performanceLog)
			{
				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Debug, text1, text2);
			}
		}

        /// <summary>
        /// Anklicken des Kontoauswaehl Buttons: Dlg zeigen und Kontoliste mit dem gewaehlten Konto
        /// aktualisieren. Falls ein Konto ausgewaehlt wurde, das nicht in der Kontoliste ist, z.B.
        /// ein OBF-Konto, dann soll dieses zur Auftragserfassung angeboten werden, also in die
        /// Kontoliste aufgenommen werden.
        /// </summary>
        /// <param name="sender">Button-Sender</param>
        /// <param name="e">EventArgs.</param>
private void btnSelectDebitAccount_Click(object sender, System.EventArgs e)
{
	// The combo is refilled before its text is set, so an account that was not listed before can
	// appear and be selected.
	DlgSelectDebitAccount dlg = new DlgSelectDebitAccount(null, this.cbDebitAccounts1.ShowTypes);
	if (dlg.ShowDialog() == DialogResult.OK)
	{
		cbDebitAccounts1.FillCombo();

		this.cbDebitAccounts1.Combobox.Text = dlg.SelectedAccountNr.DisplayFormat();
		this.cbDebitAccounts1.Combobox.Update();
	}
}

		private void checkBoxLastTime_CheckedChanged(object sender, EventArgs e)
		{
			// The picker's visibility follows the checkbox, matching how LastTime ignores the
			// picker while it is unchecked.
			this.dateTimePickerLastTime.Visible = this.checkBoxLastTime.Checked;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="addressBox"></param>
		/// <param name="btn"></param>
		protected bool CheckAddressFormat(TBAddress addressBox, Button btn)
		{
			// A disabled button keeps its current visibility. Otherwise the ISO hint button shows
			// only for a SEPA debit account and an address of exactly four lines; three or five
			// lines hide it. The method returns true in every case.
			if (!btn.Enabled)
				return true;

			if(debitIsSepa && addressBox.Address.LineCount() == 4)
				btn.Visible = true;
			else
				btn.Visible = false;

			return true;
		}

		/// <summary>
		/// ISO 20022 name information needed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnIso1_Click(object sender, EventArgs e)
		{
			MessageBox.Show(this, Strings.Iso20022AddressLinesText, Strings.Iso20022AddressLinesTitle,
				MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		/// <summary>
		/// ISO 20022 name information needed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnIso2_Click(object sender, EventArgs e)
		{
			// Both hint buttons show the same ISO 20022 message.
			btnIso1_Click(null, null);
		}

        #endregion

        #region Properties

        /// <summary>
        /// Standing order.
        /// </summary>
        protected StandingOrder StandingOrder { get; set; }

        #endregion

        #region Virtual Methods

        /// <summary>
        /// Load mask.
        /// </summary>
        /// <param name="standingOrder">Standing order</param>
        protected virtual void LoadMask(StandingOrder standingOrder)
        {}

        #endregion

        #region Private methods

        /// <summary>
        /// 
        /// </summary>
        private void InitializeFibu()
        {
            // The Fibu controls start hidden and disabled. They appear only when the BookToFibu
            // feature is on, the mandator's Fibu type is positive and the WinFibu check succeeds.
            this.chbFibu.Visible = false;
            this.btnFibu.Visible = false;

            this.chbFibu.Enabled = false;
            this.btnFibu.Enabled = false;
            if (UserContext.Instance.IsEnabled(Feature.BookToFibu)
                && UserContext.Instance.CurrentMandatorFibuType > 0 
                && WinFibu.WFVerifyFIBU())
            {
                this.chbFibu.Visible = true;
                this.btnFibu.Visible = true;

                // Read the modified layout if any is available.
                this.chbFibu.Enabled = WinFibuDataManager.EnableFibuUpdate(this.modifiedStandingOrderId);
                // The button's enabled state starts from this checked state, and the handler below
                // keeps it in step with later changes.
                this.chbFibu.Checked = WinFibuDataManager.NeedsFibuUpdate(this.modifiedStandingOrderId);
                this.btnFibu.Enabled = this.chbFibu.Checked;

                this.chbFibu.CheckedChanged += (sender, e) =>
                {
                    this.btnFibu.Enabled = this.chbFibu.Checked;
                };

                this.btnFibu.Click += this.FibuPressed;

                // An existing order reloads its stored Fibu data by id. A new order takes it from
                // the StandingOrder built from the create parameter, but only if UpdateFibu is
                // true and FibuData is not blank. A null result from ToWinFibuData keeps the empty
                // default.
                if (this.modifiedStandingOrderId != Guid.Empty)
                {
                    // load the fibudata for the current standing order
                    WinFibuDataManager.ReadFibuData(this.modifiedStandingOrderId, ref this.fibudata);
                }
                else if (this.StandingOrder != null)
                {
                    //Check if there is a Fibu Data and Init Field 
                    if (this.StandingOrder.UpdateFibu != null )
                    {
                        if (this.StandingOrder.UpdateFibu.Value && !string.IsNullOrWhiteSpace(this.StandingOrder.FibuData))
                        {
                            var fibuData = WinFibuDataManager.ToWinFibuData(this.StandingOrder.FibuData);
                            if (fibuData != null)
                            {
                                this.fibudata = fibuData;
                            }
                        }
                    }
                }
            }
        }

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		protected virtual double GetAmount()
		{
			// The default amount is 0; FibuPressed passes it to the Fibu dialog unless a derived
			// dialog overrides it.
			return 0;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		protected virtual string GetCurrency()
		{
			// The default currency is CHF.
			return "CHF";
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="amount"></param>
		/// <returns></returns>
		protected double GetAmount(string amount)
		{
			// The text is converted with ToDecimal, passing 0.0m, and widened to double.
			return (double)amount.ToDecimal(0.0m);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="currency"></param>
		/// <returns></returns>
		protected string GetCurrency(string currency)
		{
			// Null or empty becomes "CHF" and "WIR" becomes "CHW", the code also used for WIR
			// accounts in cbDebitAccounts1_EventNewAccount. The check is case-sensitive, so "wir"
			// and any other value pass through unchanged.
			if (string.IsNullOrEmpty(currency))
			{
				currency = "CHF";
			}
			else if (currency == "WIR")
			{
				currency = "CHW";
			}
			return currency;
		}

        private void FibuPressed(object sender, EventArgs e)
        {
            // The due date is computed from today, the first execution date and the selected
            // period, so the period combo must have a valid selection before the button is used.
            var validDate =
                GenerateStandingOrderManager.CalculateNextPaymentDueDate(DateTime.Now.Date,
                    dateTimePickerFirstTime.Value, this.PeriodCode);

            var fibuDefaultText = GetWinFibuDefaultText();

            // fibudata is passed by ref so the dialog can replace it; UpdateStandingOrderParam
            // serializes whatever it holds afterwards. winFibuPeriodeId stays 0 unless a derived
            // dialog sets it.
            WinFibuDataManager.OpenFibuDialog(ref fibudata, this, GetCurrency(), GetAmount(), validDate, fibuDefaultText, winFibuPeriodeId);
        }

		#endregion

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed components are released when disposing; the base class handles the
			// rest.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Control

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgStandingOrder));
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.cbBookingtexts1 = new ZalroRix.Shared.GUI.Controls.ComboBoxes.CBBookingtexts();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.panelES = new System.Windows.Forms.Panel();
			this.btnIso2 = new System.Windows.Forms.Button();
			this.btnIso1 = new System.Windows.Forms.Button();
			this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.cbDebitAccounts1 = new ZalroRix.Shared.GUI.Controls.ComboBoxes.CBDebitAccounts();
			this.lblLastInhaber = new System.Windows.Forms.Label();
			this.lblLastBezeichnung = new System.Windows.Forms.Label();
			this.lbDescription = new System.Windows.Forms.Label();
			this.lbPeriod = new System.Windows.Forms.Label();
			this.panelHeader = new ZalroRix.Shared.GUI.Controls.Panels.CustomPanel();
            this.panelCommon = new System.Windows.Forms.Panel();
            this.btnFibu = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.chbFibu = new System.Windows.Forms.CheckBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.btnSelectDebitAccount = new System.Windows.Forms.Button();
            this.panelSeparator = new System.Windows.Forms.Panel();
            this.panelStandingOrder = new System.Windows.Forms.Panel();
            this.checkBoxUseInBalance = new System.Windows.Forms.CheckBox();
            this.checkBoxLastTime = new System.Windows.Forms.CheckBox();
            this.dateTimePickerLastTime = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerFirstTime = new System.Windows.Forms.DateTimePicker();
            this.lbTxtNextPer = new System.Windows.Forms.Label();
            this.lbTxtLastPer = new System.Windows.Forms.Label();
            this.checkBoxActive = new System.Windows.Forms.CheckBox();
            this.comboBoxPeriod = new System.Windows.Forms.ComboBox();
            this.tbDescription = new System.Windows.Forms.TextBox();
            this.lbFirstTime = new System.Windows.Forms.Label();
            this.lbNextPer = new System.Windows.Forms.Label();
            this.lbLastPer = new System.Windows.Forms.Label();
            this.panelES.SuspendLayout();
            this.panelHeader.SuspendLayout();
            this.panelCommon.SuspendLayout();
            this.panelStandingOrder.SuspendLayout();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            this.customPanel.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.customPanel, "customPanel");
            this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            this.helpProvider.SetShowHelp(this.label16, ((bool)(resources.GetObject("label16.ShowHelp"))));
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.helpProvider.SetShowHelp(this.label3, ((bool)(resources.GetObject("label3.ShowHelp"))));
            // 
            // panelES
            // 
            this.panelES.BackColor = System.Drawing.Color.Transparent;
            this.panelES.Controls.Add(this.btnIso2);
            this.panelES.Controls.Add(this.btnIso1);
            this.panelES.Controls.Add(this.lblLastInhaber);
            this.panelES.Controls.Add(this.lblLastBezeichnung);
            resources.ApplyResources(this.panelES, "panelES");
            this.panelES.Name = "panelES";
            this.helpProvider.SetShowHelp(this.panelES, ((bool)(resources.GetObject("panelES.ShowHelp"))));
            // btnIso2
            this.btnIso2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnIso2.FlatAppearance.BorderSize = 0;
            this.btnIso2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnIso2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnIso2, "btnIso2");
            this.btnIso2.Name = "btnIso2";
            this.helpProvider.SetShowHelp(this.btnIso2, ((bool)(resources.GetObject("btnIso2.ShowHelp"))));
            this.btnIso2.TabStop = false;
            this.btnIso2.UseVisualStyleBackColor = true;
            this.btnIso2.Click += new System.EventHandler(this.btnIso2_Click);
            // btnIso1
            this.btnIso1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnIso1.FlatAppearance.BorderSize = 0;
            this.btnIso1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnIso1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnIso1, "btnIso1");
            this.btnIso1.Name = "btnIso1";
            this.helpProvider.SetShowHelp(this.btnIso1, ((bool)(resources.GetObject("btnIso1.ShowHelp"))));
            this.btnIso1.TabStop = false;
            this.btnIso1.UseVisualStyleBackColor = true;
            this.btnIso1.Click += new System.EventHandler(this.btnIso1_Click);
            // 
            // lblLastInhaber
            // 
            resources.ApplyResources(this.lblLastInhaber, "lblLastInhaber");
            this.lblLastInhaber.BackColor = System.Drawing.Color.Transparent;
            this.lblLastInhaber.Name = "lblLastInhaber";
            this.helpProvider.SetShowHelp(this.lblLastInhaber, ((bool)(resources.GetObject("lblLastInhaber.ShowHelp"))));
            this.lblLastInhaber.UseMnemonic = false;
            // 
            // lblLastBezeichnung
            // 
            resources.ApplyResources(this.lblLastBezeichnung, "lblLastBezeichnung");
            this.lblLastBezeichnung.BackColor = System.Drawing.Color.Transparent;
            this.lblLastBezeichnung.Name = "lblLastBezeichnung";
            this.helpProvider.SetShowHelp(this.lblLastBezeichnung, ((bool)(resources.GetObject("lblLastBezeichnung.ShowHelp"))));
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.helpProvider.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.helpProvider.SetShowHelp(this.btnOK, ((bool)(resources.GetObject("btnOK.ShowHelp"))));
            // 
            // cbDebitAccounts1
            // 
            this.cbDebitAccounts1.AddNewAccountMember = true;
            resources.ApplyResources(this.cbDebitAccounts1, "cbDebitAccounts1");
            this.cbDebitAccounts1.BackColor = System.Drawing.Color.Transparent;
            this.cbDebitAccounts1.BankClearingNo = null;
            this.cbDebitAccounts1.Name = "cbDebitAccounts1";
            this.cbDebitAccounts1.SelectedAccount = "";
            this.cbDebitAccounts1.SelectedAccountId = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.cbDebitAccounts1.ShowAccountsWithEsrInfo = true;
            this.helpProvider.SetShowHelp(this.cbDebitAccounts1, ((bool)(resources.GetObject("cbDebitAccounts1.ShowHelp"))));
            // Bank and postal accounts: DebitAccountType holds no combinable flags, AllbutCashWIR is that choice.
            this.cbDebitAccounts1.ShowTypes = ZalroRix.Shared.Core.DebitAccountType.AllbutCashWIR;
            this.cbDebitAccounts1.EventNewAccount += new ZalroRix.Shared.GUI.Controls.ComboBoxes.EventNewAccount(this.cbDebitAccounts1_EventNewAccount);
            this.cbDebitAccounts1.AccountSelectionChanged += this.cbDebitAccounts1_AccountSelectionChanged;
            // 
            // cbBookingtexts1
            // 
            this.cbBookingtexts1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbBookingtexts1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbBookingtexts1.FormattingEnabled = true;
            resources.ApplyResources(this.cbBookingtexts1, "cbBookingtexts1");
            this.cbBookingtexts1.Name = "cbBookingtexts1";
            this.helpProvider.SetShowHelp(this.cbBookingtexts1, ((bool)(resources.GetObject("cbBookingtexts1.ShowHelp"))));
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.helpProvider.SetShowHelp(this.label4, ((bool)(resources.GetObject("label4.ShowHelp"))));
            // 
            // panelHeader
            // 
            this.panelHeader.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.panelHeader.BackColor2 = System.Drawing.Color.Transparent;
            this.panelHeader.Controls.Add(this.panelCommon);
            this.panelHeader.Controls.Add(this.panelSeparator);
            this.panelHeader.Controls.Add(this.panelStandingOrder);
            this.panelHeader.Curvature = 10;
            this.panelHeader.CurveMode = ZalroRix.Shared.GUI.Controls.Panels.CornerCurveMode.AllCorner;
            this.panelHeader.GradientMode = ZalroRix.Shared.GUI.Controls.Panels.LinearGradientMode.Vertical;
            resources.ApplyResources(this.panelHeader, "panelHeader");
            this.panelHeader.Name = "panelHeader";
            this.helpProvider.SetShowHelp(this.panelHeader, ((bool)(resources.GetObject("panelHeader.ShowHelp"))));
            // panelCommon
            // 
            this.panelCommon.Controls.Add(this.btnFibu);
            this.panelCommon.Controls.Add(this.chbFibu);
            this.panelCommon.Controls.Add(this.labelDescription);
            this.panelCommon.Controls.Add(this.label16);
            this.panelCommon.Controls.Add(this.btnSelectDebitAccount);
            this.panelCommon.Controls.Add(this.cbDebitAccounts1);
            this.panelCommon.Controls.Add(this.cbBookingtexts1);
            this.panelCommon.Controls.Add(this.label4);
            this.panelCommon.Controls.Add(this.label3);
            resources.ApplyResources(this.panelCommon, "panelCommon");
            this.panelCommon.Name = "panelCommon";
            this.helpProvider.SetShowHelp(this.panelCommon, ((bool)(resources.GetObject("panelCommon.ShowHelp"))));
            // 
            // btnFibu
            // 
            resources.ApplyResources(this.btnFibu, "btnFibu");
            this.btnFibu.Name = "btnFibu";
            this.helpProvider.SetShowHelp(this.btnFibu, ((bool)(resources.GetObject("btnFibu.ShowHelp"))));
            // 
            // chbFibu
            // 
            resources.ApplyResources(this.chbFibu, "chbFibu");
            this.chbFibu.Checked = true;
            this.chbFibu.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbFibu.Name = "chbFibu";
            this.helpProvider.SetShowHelp(this.chbFibu, ((bool)(resources.GetObject("chbFibu.ShowHelp"))));
            this.chbFibu.UseVisualStyleBackColor = true;
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.Name = "labelDescription";
            this.helpProvider.SetShowHelp(this.labelDescription, ((bool)(resources.GetObject("labelDescription.ShowHelp"))));
            // 
            // btnSelectDebitAccount
            // 
            this.btnSelectDebitAccount.BackColor = System.Drawing.Color.Transparent;
            this.btnSelectDebitAccount.FlatAppearance.BorderSize = 0;
            this.btnSelectDebitAccount.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSelectDebitAccount.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnSelectDebitAccount, "btnSelectDebitAccount");
            this.btnSelectDebitAccount.Name = "btnSelectDebitAccount";
            this.helpProvider.SetShowHelp(this.btnSelectDebitAccount, ((bool)(resources.GetObject("btnSelectDebitAccount.ShowHelp"))));
            this.btnSelectDebitAccount.UseVisualStyleBackColor = false;
            this.btnSelectDebitAccount.Click += new System.EventHandler(this.btnSelectDebitAccount_Click);
            // panelSeparator
            // 
            this.panelSeparator.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.panelSeparator, "panelSeparator");
            this.panelSeparator.Name = "panelSeparator";
            this.helpProvider.SetShowHelp(this.panelSeparator, ((bool)(resources.GetObject("panelSeparator.ShowHelp"))));
            // 
            // panelStandingOrder
            // 
            this.panelStandingOrder.Controls.Add(this.checkBoxUseInBalance);
            this.panelStandingOrder.Controls.Add(this.checkBoxLastTime);
            this.panelStandingOrder.Controls.Add(this.dateTimePickerLastTime);
            this.panelStandingOrder.Controls.Add(this.dateTimePickerFirstTime);
            this.panelStandingOrder.Controls.Add(this.lbTxtNextPer);
            this.panelStandingOrder.Controls.Add(this.lbTxtLastPer);
            this.panelStandingOrder.Controls.Add(this.checkBoxActive);
            this.panelStandingOrder.Controls.Add(this.comboBoxPeriod);
            this.panelStandingOrder.Controls.Add(this.tbDescription);
            this.panelStandingOrder.Controls.Add(this.lbFirstTime);
            this.panelStandingOrder.Controls.Add(this.lbPeriod);
            this.panelStandingOrder.Controls.Add(this.lbDescription);
            this.panelStandingOrder.Controls.Add(this.lbNextPer);
            this.panelStandingOrder.Controls.Add(this.lbLastPer);
            resources.ApplyResources(this.panelStandingOrder, "panelStandingOrder");
            this.panelStandingOrder.Name = "panelStandingOrder";
            this.helpProvider.SetShowHelp(this.panelStandingOrder, ((bool)(resources.GetObject("panelStandingOrder.ShowHelp"))));
            // 
            // checkBoxUseInBalance
            // 
            this.checkBoxUseInBalance.Checked = true;
            this.checkBoxUseInBalance.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.checkBoxUseInBalance, "checkBoxUseInBalance");
            this.checkBoxUseInBalance.Name = "checkBoxUseInBalance";
            this.helpProvider.SetShowHelp(this.checkBoxUseInBalance, ((bool)(resources.GetObject("checkBoxUseInBalance.ShowHelp"))));
            this.checkBoxUseInBalance.UseVisualStyleBackColor = true;
            // 
            // checkBoxLastTime
            // 
            resources.ApplyResources(this.checkBoxLastTime, "checkBoxLastTime");
            this.checkBoxLastTime.Name = "checkBoxLastTime";
            this.helpProvider.SetShowHelp(this.checkBoxLastTime, ((bool)(resources.GetObject("checkBoxLastTime.ShowHelp"))));
            this.checkBoxLastTime.UseVisualStyleBackColor = true;
            this.checkBoxLastTime.CheckedChanged += new System.EventHandler(this.checkBoxLastTime_CheckedChanged);
            // 
            // dateTimePickerLastTime
            // 
            this.dateTimePickerLastTime.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dateTimePickerLastTime, "dateTimePickerLastTime");
            this.dateTimePickerLastTime.Name = "dateTimePickerLastTime";
            this.helpProvider.SetShowHelp(this.dateTimePickerLastTime, ((bool)(resources.GetObject("dateTimePickerLastTime.ShowHelp"))));
            // 
            // dateTimePickerFirstTime
            // 
            this.dateTimePickerFirstTime.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dateTimePickerFirstTime, "dateTimePickerFirstTime");
            this.dateTimePickerFirstTime.Name = "dateTimePickerFirstTime";
            this.helpProvider.SetShowHelp(this.dateTimePickerFirstTime, ((bool)(resources.GetObject("dateTimePickerFirstTime.ShowHelp"))));
            // 
            // lbTxtNextPer
            // 
            resources.ApplyResources(this.lbTxtNextPer, "lbTxtNextPer");
            this.lbTxtNextPer.Name = "lbTxtNextPer";
            this.helpProvider.SetShowHelp(this.lbTxtNextPer, ((bool)(resources.GetObject("lbTxtNextPer.ShowHelp"))));
            // 
            // lbTxtLastPer
            // 
            resources.ApplyResources(this.lbTxtLastPer, "lbTxtLastPer");
            this.lbTxtLastPer.Name = "lbTxtLastPer";
            this.helpProvider.SetShowHelp(this.lbTxtLastPer, ((bool)(resources.GetObject("lbTxtLastPer.ShowHelp"))));
            // 
            // checkBoxActive
            // 
            resources.ApplyResources(this.checkBoxActive, "checkBoxActive");
            this.checkBoxActive.Checked = true;
            this.checkBoxActive.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxActive.Name = "checkBoxActive";
            this.helpProvider.SetShowHelp(this.checkBoxActive, ((bool)(resources.GetObject("checkBoxActive.ShowHelp"))));
            this.checkBoxActive.UseVisualStyleBackColor = true;
            // 
            // comboBoxPeriod
            // 
            this.comboBoxPeriod.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxPeriod, "comboBoxPeriod");
            this.comboBoxPeriod.Name = "comboBoxPeriod";
            this.helpProvider.SetShowHelp(this.comboBoxPeriod, ((bool)(resources.GetObject("comboBoxPeriod.ShowHelp"))));
            // 
            // tbDescription
            // 
            resources.ApplyResources(this.tbDescription, "tbDescription");
            this.tbDescription.Name = "tbDescription";
            this.helpProvider.SetShowHelp(this.tbDescription, ((bool)(resources.GetObject("tbDescription.ShowHelp"))));
            // 
            // lbFirstTime
            // 
            resources.ApplyResources(this.lbFirstTime, "lbFirstTime");
            this.lbFirstTime.Name = "lbFirstTime";
            this.helpProvider.SetShowHelp(this.lbFirstTime, ((bool)(resources.GetObject("lbFirstTime.ShowHelp"))));
            // 
            // lbPeriod
            // 
            resources.ApplyResources(this.lbPeriod, "lbPeriod");
            this.lbPeriod.Name = "lbPeriod";
            this.helpProvider.SetShowHelp(this.lbPeriod, ((bool)(resources.GetObject("lbPeriod.ShowHelp"))));
            // 
            // lbDescription
            // 
            resources.ApplyResources(this.lbDescription, "lbDescription");
            this.lbDescription.Name = "lbDescription";
            this.helpProvider.SetShowHelp(this.lbDescription, ((bool)(resources.GetObject("lbDescription.ShowHelp"))));
            // 
            // lbNextPer
            // 
            resources.ApplyResources(this.lbNextPer, "lbNextPer");
            this.lbNextPer.Name = "lbNextPer";
            this.helpProvider.SetShowHelp(this.lbNextPer, ((bool)(resources.GetObject("lbNextPer.ShowHelp"))));
            // 
            // lbLastPer
            // 
            resources.ApplyResources(this.lbLastPer, "lbLastPer");
            this.lbLastPer.Name = "lbLastPer";
            this.helpProvider.SetShowHelp(this.lbLastPer, ((bool)(resources.GetObject("lbLastPer.ShowHelp"))));
            // 
            // DlgStandingOrder
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.panelES);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.panelHeader);
            this.Controls.Add(this.btnOK);
            this.HelpButton = true;
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgStandingOrder";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.DlgDA_Load);
            this.Shown += new System.EventHandler(this.DlgDA_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DlgDA_KeyDown);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.panelHeader, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.panelES, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.panelES.ResumeLayout(false);
            this.panelES.PerformLayout();
            this.panelHeader.ResumeLayout(false);
            this.panelCommon.ResumeLayout(false);
            this.panelCommon.PerformLayout();
            this.panelStandingOrder.ResumeLayout(false);
            this.panelStandingOrder.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
