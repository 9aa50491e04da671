/*
 * Provides the shared base dialog for entering or viewing a payment. The derived dialogs
 * (DlgBankCH, DlgWIR, DlgES and DlgESR appear in its type checks) all get a debit account picker,
 * a due date, a booking text, optional accounting (fibu) booking, an e-bill (EBPP) document panel
 * and pain status rows from it. The constructor reads profile settings. Load then shows or hides
 * controls according to the modes the caller set beforehand, and shrinks the form for every panel
 * it hides. Shown applies read-only mode or opens the new-account dialog. The protected Fibu*
 * methods share the booking record in fibudata and the period in winFibuPeriodeId: the read and
 * init calls fill that record, FibuFinishBookingOpen prepares and confirms it, and
 * FibuWriteBooking commits it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.PayMaker32Interface;
using System.IO;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.PaymentComponents.PCPayments.Controls;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.DAL.DalUserData.Extensions;
using Microsoft.Win32;
using System.Configuration;
using SELLAZA.CoreLib;
using ZalroRix.Shared.Core.StructuredAddress;
using DalUserData = ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
	/// <summary>
	/// Summary description for Zahlung.
	/// </summary>
	public class DlgZahlung : DlgParent
	{
		/// <summary>
		/// When true, Shown opens the new-account dialog, but only for a new payment
		/// (modifiedPaymentId empty) that has no preset debitAccount.
		/// </summary>
		protected bool addNewDebitAccount = false;
        /// <summary>
        /// Set again on every debit account selection change, from whether the account's bank
        /// supports pain001. CheckAddressFormat and PrepareForSepa read it.
        /// </summary>
        protected bool debitIsSepa = false;

        /// <summary>
        /// Exposed read-only through AffectedDSN and left at Guid.Empty unless assigned.
        /// </summary>
        protected System.Guid affectedDSN = Guid.Empty;

		/// <summary>
		/// Read-only mode is applied in Shown through SetReadOnly. Load also uses it to hide the
		/// payment list checkbox, and GetPaymentListIdForPayment skips its list prompt while it is
		/// set.
		/// </summary>
		protected bool readOnly = false;
        /// <summary>
        /// Guid.Empty marks a new payment. A non-empty id decides whether the EBPP panel stays
        /// visible and is the key for the pain status, EBPP document and pain001 lookups.
        /// </summary>
        protected System.Guid modifiedPaymentId = Guid.Empty;
		/// <summary>
		/// Only its length is checked, in Shown: a non-empty value stops the automatic new-account
		/// dialog.
		/// </summary>
		protected string debitAccount = string.Empty;

		/// <summary>
		/// Designer component container, disposed in Dispose together with the form.
		/// </summary>
		private System.ComponentModel.IContainer components;

		// enables the read only mode so that
		// the dialogs can be opened from an archive (reopening
		// existing data)
		public bool ReadOnlyMode
		{
			get { return this.readOnly; }
			set { this.readOnly = value; }
		}

        public bool DebitIsSepa
        {
            get { return this.debitIsSepa; }
        }

        // this is set while opening dialogs for existing data
		// so that the modification will be applied to the right
		// Guid in the case of committing the modified data
		public System.Guid AffectedDSN
		{
			get { return this.affectedDSN; }
		}

		/// <summary>
		/// allows to tell the dialog that it is opened from the archive
		/// </summary>
        protected bool archiveMode = false;
		/// <summary>
		/// Read during Load by InitializePainButton and InitializeTechInfosButton, so it must be
		/// set before the form is shown. GetPaymentListIdForPayment also skips its list prompt in
		/// archive mode.
		/// </summary>
		public bool ArchiveMode
		{
			get { return this.archiveMode; }
			set { this.archiveMode = value; }
		}

        // primary key of a payment list
		public System.Guid PaymentListId
		{
			get { return paymentListId; }
			set { paymentListId = value; }
		}

		// EBPP payment
		public System.Guid EbppPaymentId
		{
			get { return this.ebppPaymentId; }
			set { this.ebppPaymentId = value; }
		}

		/// <summary>
		/// True whenever a payment list id is assigned. In this mode the due date is hidden and not
		/// validated, FibuPressed edits only two account numbers, and FibuFinishBookingOpen returns
		/// true at once.
		/// </summary>
		public bool PaymentListMode
		{
			get { return (this.paymentListId != Guid.Empty); }
		}

		/// <summary>
		/// True whenever an EBPP payment id is assigned. It keeps the EBPP panel visible in Load
		/// and hides the payment list checkbox.
		/// </summary>
		public bool EbppMode
		{
			get { return (this.EbppPaymentId != Guid.Empty); }
		}

		protected System.Windows.Forms.DateTimePicker dtDueDate;
		protected System.Windows.Forms.Label lblTermin;
		protected System.Windows.Forms.Label label4;
		protected System.Windows.Forms.Label label3;
		protected System.Windows.Forms.Panel panelES;
		protected ZalroRix.Shared.GUI.Controls.ComboBoxes.CBBookingtexts cbBookingtexts1;
		protected ZalroRix.Shared.GUI.Controls.GlassButton btnOK;
		protected ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
		protected ZalroRix.Shared.GUI.Controls.ComboBoxes.CBDebitAccounts cbDebitAccounts1;

		/// <summary>
		/// Booking record shared by all Fibu* methods and passed by ref into the accounting calls.
		/// lGegenkonto and lSplitkonto[0] hold the two account numbers, and bGegenkontoIstHaben
		/// decides which of them is the beneficiary side and which the debit side.
		/// </summary>
		protected WinFibuData fibudata = new WinFibuData();

		/// <summary>
		/// Accounting period id. It is passed to the booking dialog and passed by ref to
		/// WFDoBooking, which can change it. FibuReadBooking resets it to 0 when no stored booking
		/// could be read.
		/// </summary>
		protected int winFibuPeriodeId;

        // "Letzter Inhaber": holder of passively chosen account
        protected Label lblLastInhaber;

        // "Letzte Beschreibung": account description of passively chosen account
        protected Label lblLastBezeichnung;

        // button "Buchungsdaten auswählen", only available if user is allowed to book to WinFibu
        protected GlassButton btnFibu;

		private System.Guid paymentListId = Guid.Empty;
		private System.Guid ebppPaymentId = Guid.Empty;
        private System.Windows.Forms.CheckBox chbPaymentList;
        protected System.Windows.Forms.CheckBox chbFibu;
        private System.Windows.Forms.PictureBox pbEbpp;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		protected System.Windows.Forms.LinkLabel llblLocal;
		protected System.Windows.Forms.LinkLabel llblOnline;
		protected System.Windows.Forms.Label lblEbppDate;
        protected System.Windows.Forms.PictureBox pbHtml;
		protected System.Windows.Forms.PictureBox pbPdf;
        protected ZalroRix.Shared.GUI.Controls.Panels.CustomPanel panelHeader;
        protected System.Windows.Forms.Panel panelEbpp;
        protected System.Windows.Forms.Panel panelCommon;
        protected PictureBox pbXml;
        protected LinkLabel llblXml;
        protected System.Windows.Forms.CheckBox chbUseInBalance;
        private System.Windows.Forms.Button btnSelectDebitAccount;
        protected System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label labelDescription;
        private ZalroRix.PaymentComponents.PCPayments.Controls.PainStatusPanel1 painStatusPanel1;
        private ZalroRix.PaymentComponents.PCPayments.Controls.PainStatusPanel2 painStatusPanel2;
        protected ZalroRix.Shared.GUI.Controls.GlassButton btnPain;
        protected ZalroRix.Shared.GUI.Controls.GlassButton btnTechInfos;
        protected System.Windows.Forms.Button btnIso1;
        protected System.Windows.Forms.Button btnIso2;

        /// <summary>
        /// Defaults to true. Outside design mode the constructor overwrites it from the profile key
        /// RoundCHFAmount.
        /// </summary>
        protected bool roundCHFAmount = true;

		//indicates where the data comes from (by blue button panel)
		public enum PaymentSource
		{
			/// <summary>
			/// Unknown is -1, so the implicit values that follow are Payments = 0 and PaymentList =
			/// 1.
			/// </summary>
			Unknown = -1,
			Payments,
			PaymentList
		} // enum PaymentSource

        /// <summary>
        /// Cut-off timestamp set to the last second of its day. DisablwelleTro compares
        /// DateTime.Now against it, and ValidateCommonData compares the due date of DlgES and
        /// DlgESR against it. A due date on the cut-off day itself is midnight, which is earlier
        /// than 23:59:59, so it passes; the following day is rejected.
        /// </summary>
        private DateTime disableDT = new DateTime(2022, 9, 30, 23, 59, 59);

		/// <summary>
		/// InitializeComponent must run first, so the controls exist before the texts and combobox
		/// settings below are applied.
		/// </summary>
		public DlgZahlung()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // The design-mode guard keeps the designer from reading user profile settings.
            if (!Utilities.DesignMode())
            {
                // Round Swiss Franks?
                roundCHFAmount = DalUserData.Settings.GetProfileBool("IxsaTro", "RoundCHFAmount", true);
            }

            // performance log info
            if (string.Compare(ConfigurationManager.AppSettings["PerformanceLog"], "true", true) == 0)
            {
                // string.Compare with ignoreCase accepts "true" in any casing. A missing
                // AppSettings entry compares as null, which is not equal, so logging stays off.
                this.performanceLog = true;
            }

			// make the labels look different than automatically filled
            this.labelDescription.Text = string.Empty;
			// Cleared so that nothing shows until an account is selected;
			// cbDebitAccounts1_AccountSelectionChanged fills these labels.
			this.lblLastBezeichnung.Text = string.Empty;
			this.lblLastInhaber.Text = string.Empty;

			// put account selection in passive mode
			this.cbDebitAccounts1.Combobox.DropDownStyle = ComboBoxStyle.Simple;
			// Runs after InitializeComponent, so it overrides the designer value true for
			// AddNewAccountMember. Together with the Simple drop-down style this puts the account
			// picker into passive mode.
			this.cbDebitAccounts1.AddNewAccountMember = false;
		}

		/// <summary>
		/// Disposes the designer container before the base form releases its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		// default behaviour: order reference is empty
		protected virtual string GetWinFibuDefaultText()
		{
			// Default booking text handed to the booking dialog by FibuPressed and
			// FibuFinishBookingOpen; derived dialogs can override it to supply their own text.
			return string.Empty;
		}
		
		/// <summary>
		/// The order of steps matters. PaymentListMode, EbppMode, ReadOnlyMode, ArchiveMode and
		/// modifiedPaymentId must already be set, because the visibility choices and the layout
		/// shifts below depend on them.
		/// </summary>
		private void DlgZahlung_Load(object sender, System.EventArgs e)
		{
			this.Hide();

            // no account
            if (!Utilities.DesignMode()) this.cbDebitAccounts1.SelectedAccount = Pain.Pain002StatusShortUndefined;

			// Applies the global colour scheme to the form and header. This runs at Load, so
			// designer colours are replaced.
			this.BackColor = ColorSettings.GlobalBackColor;
			this.panelHeader.BackColor = ColorSettings.GlobalPanelBackColor;

			// adjust visibility for payment list
			this.dtDueDate.Visible = !this.PaymentListMode;
			// Hiding the due date in payment list mode matches ValidateCommonData, which skips
			// every due-date check in that mode.
			this.lblTermin.Visible = !this.PaymentListMode;
			// The "add to payment list" checkbox is offered only for a normal editable entry: not
			// inside a list, not read-only, not EBPP.
			this.chbPaymentList.Visible = !this.PaymentListMode && !this.ReadOnlyMode && !this.EbppMode;
            
            // use in balance checkbox available for opening balance advisory balance enabled
            this.chbUseInBalance.Visible = UserContext.Instance.IsHouseHoldFeatureAndComponentEnabled();

			// accounting features
			if (UserContext.Instance.IsEnabled(Feature.WinFibu))
			{
                // Buchung of new payment
                if (!this.PaymentListMode && !this.EbppMode)
                {
                    // no connection to accounting -> checkbox false
                    if (!WinFibu.WFVerifyFIBU() || UserContext.Instance.CurrentMandatorFibuType <= 0)
                    {
                        // Without a working accounting link, or when the mandator's fibu type is 0
                        // or less, booking is forced off.
                        this.chbFibu.Checked = false;
                        // The handler is called explicitly so btnFibu is disabled even when
                        // Checked was already false, because in that case CheckedChanged would not
                        // fire.
                        chbFibu_CheckedChanged(null, new EventArgs());
                        this.chbFibu.Enabled = false;
                    }
                    // checkbox state depends on profile
                    else
                    {
                        // The checkbox is editable only in ByUser booking mode, and checked only
                        // when it is editable and the WinFibuNachfuehren profile flag (default
                        // true) is set. In any other mode Enabled is false, so Checked ends up
                        // false as well.
                        this.chbFibu.Enabled = DalUserData.Settings.GetFibuBookingMode() == ZalroRix.Shared.Core.Defaults.FibuBookingMode.ByUser;
                        // checked according to profile
                        this.chbFibu.Checked = this.chbFibu.Enabled && DalUserData.Settings.GetProfileBool("IxsaTro", "WinFibuNachfuehren", true);
                    }
                }
                // Buchung of DD
                else
                {
                    // For payment lists and EBPP only visibility is decided here; the checked
                    // state is left to FibuReadAccounts or FibuReadBooking.
                    if (!WinFibu.WFVerifyFIBU() || UserContext.Instance.CurrentMandatorFibuType <= 0)
                    {
                        this.chbFibu.Visible = false;
                        this.btnFibu.Visible = false;
                    }
                }
			}
            // no authority
            else
            {
                // Without the WinFibu feature, no accounting controls are shown at all.
                this.chbFibu.Visible = false;
                this.btnFibu.Visible = false;
            }


			// EBPP - enhancements to the dialogue
            if ((modifiedPaymentId == Guid.Empty || this.PaymentListMode) && !this.EbppMode)
			{
				// The panel is hidden for new payments and for payment lists unless EBPP mode is
				// on. Editing an existing normal payment or any EBPP payment keeps it visible.
				HideEbppPanel();
			}
			else
			{
				// images
                this.pbPdf.Image = Utilities.GetStandardIcon("pdf");
                // Standard icons for the online, PDF and XML document links.
                this.pbHtml.Image = Utilities.GetStandardIcon("html");
                this.pbXml.Image = Utilities.GetStandardIcon("xml");
			}

            // #3211  Pain EBICS
            SetPainStatusPanels();
            // These run after HideEbppPanel because they move the buttons relative to their
            // current positions. InitializePainButton and InitializeTechInfosButton align to
            // btnCancel's final Y.
            InitializePainButton();
            InitializeTechInfosButton();
		}

		#region EventNewAccount

        /// <summary>
        /// Allows the user to edit a new bank account and pass it to the combobox
        /// </summary>
        /// <returns>the ready company name (formatted) to be displayed in the combobox</returns>
        public string cbDebitAccounts1_EventNewAccount()
        {
            // Returns the formatted IBAN of the newly created account, or an empty string when the
            // user cancels. It is attached to the combobox event and is also fired from Shown.
            try
            {
                // new bank account with holder search
                DlgAccount dlgAccount = new DlgAccount(false);
                dlgAccount.AllowCashAccount = false;
                dlgAccount.FormTitle = Strings.String127;

                // WIR or CHF or CHW?
                bool special = false;
                // Exact type comparison: only a DlgBankCH itself (not a subclass) whose Currency
                // is exactly "CHW" (case-sensitive) counts as special.
                if (this.GetType() == typeof(DlgBankCH) && string.Compare(((DlgBankCH)this).Currency, "CHW") == 0) special = true;
                // WIR dialogs and CHW-currency bank dialogs create the account in currency CHW
                // with their own intro text.
                if (this.GetType() == typeof(DlgWIR) || special)
                {
                    dlgAccount.IntroText = Strings.String283;
                    dlgAccount.CurrencyCode = "CHW";
                }
                else
                {
                    dlgAccount.IntroText = Strings.String128;
                }

                // The new account's DSN is announced before its text is returned, so the account
                // lists are refreshed when the combobox receives the value.
                if (dlgAccount.ShowDialog() == DialogResult.OK)
                {
                    // fire the event (needs some time)
                    EventCenter.FireExternalAccountListModified(dlgAccount.AddedAccountDSN);

                    // handover account
                    return dlgAccount.IBANAccount;  // formatted ibanaccount
                }

                // A cancelled account dialog yields an empty string.
                return string.Empty;
            }
            finally
            {
                // Repaints the form and its children after the modal dialog closes, on both the
                // return and the exception path.
                this.Invalidate(true);
            }
		}
		
		#endregion

        /// <summary>
        /// Runs after Load, so read-only mode also covers the controls whose visibility Load has
        /// already decided.
        /// </summary>
        private void DlgZahlung_Shown(object sender, System.EventArgs e)
        {
            // read only -> no changes possible
            if (this.readOnly)
            {
                // Appends a read-only suffix to the window title.
                this.Text = string.Format("{0} {1}", this.Text, Strings.String169);
                // Cancel stays usable because SetReadOnly exempts it, and it is relabelled as the
                // only way out once OK is hidden.
                SetReadOnly(this.Controls);
                this.btnOK.Visible = false;
                this.btnCancel.Text = Strings.String170;
            }
            else
            // new account: automatically open dialog for editing account
                if (!Utilities.DesignMode() && this.addNewDebitAccount)
                    if (this.modifiedPaymentId == Guid.Empty && this.debitAccount.Length == 0)
                    {
                        // Opens the new-account dialog right away when the dialog was configured
                        // to add an account and nothing is preselected.
                        this.cbDebitAccounts1.FireEventNewAccount();
                    }
        }

        /// <summary>
        /// Recursive lock-down. Text boxes become ReadOnly, so their text can still be selected;
        /// combo boxes, date pickers, radio buttons and check boxes are disabled. Buttons are
        /// disabled except OK, Cancel, Pain and TechInfos. Link labels and picture boxes are not
        /// touched, so the EBPP document links keep working.
        /// </summary>
        private void SetReadOnly(Control.ControlCollection Controls)
        {
            foreach (Control c in Controls)
            {
                // CheckBox and RadioButton do not derive from Button, so the order of these type
                // checks does not change the outcome for them.
                if (c is TextBox)
                    ((TextBox)c).ReadOnly = true;
                else if (c is ComboBox)
                    ((ComboBox)c).Enabled = false;
                else if (c is DateTimePicker)
                    ((DateTimePicker)c).Enabled = false;
                else if (c is RadioButton)
                    ((RadioButton)c).Enabled = false;
                else if (c is CheckBox)
                    ((CheckBox)c).Enabled = false;
                else if (c is Button)
                    if (((Button)c) != this.btnCancel && ((Button)c) != this.btnOK && ((Button)c) != this.btnPain && ((Button)c) != btnTechInfos)
                        ((Button)c).Enabled = false;

                // Descends into containers such as panels, after the control itself has been
                // handled.
                if (c.Controls.Count > 0)
                    SetReadOnly(c.Controls);
            }
        }

		// avoid inadvertently dismissing the dialog
		private void DlgZahlung_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            // generic check
            if (!e.Handled && e.KeyCode == System.Windows.Forms.Keys.F8)
            {
                // F8 is marked handled and answered with a message; every other key passes through
                // unchanged.
                e.Handled = true;
                IgnoreAllKeysMessageBox.Show(this,
                    global::ZalroRix.PaymentComponents.PCPayments.Strings.FinishCurrentPaymentFirstBeforeScanningANewPayment, 
                    string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
		} // DlgZahlung_KeyDown

        // the ISO 20022 hint button is shown for four-line addresses of SEPA capable debit accounts
        protected bool CheckAddressFormat(ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddress addressBox, Button btn)
        {
            // The visibility is toggled only while the button is enabled. A SEPA account with a
            // four-line address shows it; three or five lines hide it; a disabled button keeps its
            // current visibility.
            if (btn.Enabled)
            {
                if (debitIsSepa && addressBox.Address.LineCount() == 4)
                    btn.Visible = true;
                else
                    btn.Visible = false;
            }
            // Returns true in every case, so it can sit in a validation chain without ever
            // blocking.
            return true;
        }

        // checks debit account, holder address and due date
        protected bool ValidateCommonData()
        {
            // Checks run in order and stop at the first failure: account selected, IBAN conversion
            // accepted, holder address of two or more lines, then the due-date rules (outside
            // payment lists). The due date itself may be changed along the way.
            if (this.cbDebitAccounts1.SelectedAccountId == Guid.Empty)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String355, this.cbDebitAccounts1, true);
                return false;
            }

            // The account is loaded from storage, not taken from the combobox, so checks see the
            // saved holder address.
            Account account = Account.GetAccount(KindOfDB.UserData, this.cbDebitAccounts1.SelectedAccountId);
            // A false result from the conversion prompt aborts validation.
            if (!AccountManager.AskForDebitAccountIBANConversionIfRequired(account, this.cbDebitAccounts1))
            {
                return false;
            }

            // the holder address needs at least two lines
            if (account.GetHolderAddress().LineCount() < 2)
            {
                // With fewer than two address lines the user is told and gets the account editor
                // for the selected account.
                MessageBox.Show(Strings.String357, Strings.String253, MessageBoxButtons.OK, MessageBoxIcon.Information);
                using (DlgAccount dlgAccount = new DlgAccount(this.cbDebitAccounts1.SelectedAccountId))
                {
                    dlgAccount.ShowDialog();
                }

                // Reloaded because the editor may have saved a new address. If it still has fewer
                // than two lines, validation fails without a further message.
                account = Account.GetAccount(KindOfDB.UserData, this.cbDebitAccounts1.SelectedAccountId);
                if (account.GetHolderAddress().LineCount() < 2)
                {
                    return false;
                }

                // After a successful edit the change is announced and the same id is assigned
                // again to the combobox.
                EventCenter.FireExternalAccountListModified(this.cbDebitAccounts1.SelectedAccountId);
                this.cbDebitAccounts1.SelectedAccountId = this.cbDebitAccounts1.SelectedAccountId;
            }

            // Payment lists carry no own due date, so the date rules below apply only outside list
            // mode.
            if (!this.PaymentListMode)
            {
                // Exact type check: only DlgES and DlgESR themselves get the cut-off rule.
                if (this.GetType() == typeof(DlgES) || this.GetType() == typeof(DlgESR))
                {
                    // Compares the date part against disableDT; a later due date is refused with
                    // the disabled message.
                    if (this.dtDueDate.Value.Date > this.disableDT)
                    {
                        this.ShowDisabledMessage();
                        return false;
                    }
                }

                // due date must not lie in the past
                if (this.dtDueDate.Value.Date < DateTime.Today.Date)
                {
                    // Only dates before today are refused; today itself is accepted.
                    Balloon.Instance.ShowBalloonMessage(this, Strings.String57, this.dtDueDate, true);
                    return false;
                }

                // move the due date to the next working day
                DateTime dueDate = this.dtDueDate.Value.Date;
                // The holiday table is built for the due date's year, and AdjustToWorkDay may move
                // dueDate through the ref parameter.
                DialogResult result = new ZalroRix.Shared.Core.BankHolidays.BankHolidays(dueDate.Year).AdjustToWorkDay(this.Handle, ref dueDate);
                // On OK the picker is updated only if the date actually moved, for example when a
                // non-working day is pushed to a later working day.
                if (result == DialogResult.OK)
                {
                    if (dueDate != this.dtDueDate.Value.Date)
                        this.dtDueDate.Value = dueDate;
                }
                // Any result other than OK aborts validation.
                if (result != DialogResult.OK)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Stores the booking text, sets DialogResult (which closes a modal form) and then raises
        /// the beneficiary and booking-text events.
        /// </summary>
        protected void FinalizeDialog(DialogResult result, string bookingText)
        {
            // FreshUpBookingText returns the id of the stored text, which is passed on to the
            // booking-text event.
            Guid bookingTextId = BookingText.FreshUpBookingText(bookingText);
            // Setting DialogResult while the form is shown modally ends ShowDialog with this
            // result.
            this.DialogResult = result;
            EventCenter.FireBeneficiaryAdded(0);
            EventCenter.FireBookingTextAdded(bookingTextId);
        }

		/// <summary>
		/// Designer layout. customPanel and helpProvider come from DlgParent. The handlers for
		/// Load, Shown, KeyDown, the account combobox events, the link clicks and the buttons are
		/// attached here. chbFibu starts checked, which Load may override. The SetChildIndex calls
		/// move each listed control to the front in turn, so painStatusPanel2 ends up topmost.
		/// </summary>
		private void InitializeComponent()
		{
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(DlgZahlung));
            this.panelES = new System.Windows.Forms.Panel();
            this.btnIso2 = new System.Windows.Forms.Button();
            this.btnIso1 = new System.Windows.Forms.Button();
            this.lblLastInhaber = new System.Windows.Forms.Label();
            this.lblLastBezeichnung = new System.Windows.Forms.Label();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.cbDebitAccounts1 = new ZalroRix.Shared.GUI.Controls.ComboBoxes.CBDebitAccounts();
            this.cbBookingtexts1 = new ZalroRix.Shared.GUI.Controls.ComboBoxes.CBBookingtexts();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.dtDueDate = new System.Windows.Forms.DateTimePicker();
            this.lblTermin = new System.Windows.Forms.Label();
            this.chbFibu = new System.Windows.Forms.CheckBox();
            this.btnFibu = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.chbPaymentList = new System.Windows.Forms.CheckBox();
            this.panelHeader = new ZalroRix.Shared.GUI.Controls.Panels.CustomPanel();
            this.panelCommon = new System.Windows.Forms.Panel();
            this.labelDescription = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.btnSelectDebitAccount = new System.Windows.Forms.Button();
            this.chbUseInBalance = new System.Windows.Forms.CheckBox();
            this.panelEbpp = new System.Windows.Forms.Panel();
            this.pbXml = new System.Windows.Forms.PictureBox();
            this.llblXml = new System.Windows.Forms.LinkLabel();
            this.pbPdf = new System.Windows.Forms.PictureBox();
            this.pbHtml = new System.Windows.Forms.PictureBox();
            this.llblLocal = new System.Windows.Forms.LinkLabel();
            this.llblOnline = new System.Windows.Forms.LinkLabel();
            this.lblEbppDate = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pbEbpp = new System.Windows.Forms.PictureBox();
            this.btnPain = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnTechInfos = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.painStatusPanel1 = new ZalroRix.PaymentComponents.PCPayments.Controls.PainStatusPanel1();
            this.painStatusPanel2 = new ZalroRix.PaymentComponents.PCPayments.Controls.PainStatusPanel2();
            this.panelES.SuspendLayout();
            this.panelHeader.SuspendLayout();
            this.panelCommon.SuspendLayout();
            this.panelEbpp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbXml)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPdf)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbHtml)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbEbpp)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            this.customPanel.BackColor = global::System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.customPanel, "customPanel");
            this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // panelES
            // 
            this.panelES.BackColor = global::System.Drawing.Color.Transparent;
            this.panelES.Controls.Add(this.btnIso2);
            this.panelES.Controls.Add(this.btnIso1);
            this.panelES.Controls.Add(this.lblLastInhaber);
            this.panelES.Controls.Add(this.lblLastBezeichnung);
            resources.ApplyResources(this.panelES, "panelES");
            this.panelES.Name = "panelES";
            this.helpProvider.SetShowHelp(this.panelES, ((bool)(resources.GetObject("panelES.ShowHelp"))));
            // 
            // btnIso2
            // 
            this.btnIso2.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.btnIso2.FlatAppearance.BorderSize = 0;
            this.btnIso2.FlatAppearance.MouseDownBackColor = global::System.Drawing.Color.Transparent;
            this.btnIso2.FlatAppearance.MouseOverBackColor = global::System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnIso2, "btnIso2");
            this.btnIso2.Image = global::ZalroRix.Shared.Core.Images.warning;
            this.btnIso2.Name = "btnIso2";
            this.helpProvider.SetShowHelp(this.btnIso2, ((bool)(resources.GetObject("btnIso2.ShowHelp"))));
            this.btnIso2.TabStop = false;
            this.btnIso2.UseVisualStyleBackColor = true;
            this.btnIso2.Click += new global::System.EventHandler(this.btnIso2_Click);
            // 
            // btnIso1
            // 
            this.btnIso1.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.btnIso1.FlatAppearance.BorderSize = 0;
            this.btnIso1.FlatAppearance.MouseDownBackColor = global::System.Drawing.Color.Transparent;
            this.btnIso1.FlatAppearance.MouseOverBackColor = global::System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnIso1, "btnIso1");
            this.btnIso1.Image = global::ZalroRix.Shared.Core.Images.warning;
            this.btnIso1.Name = "btnIso1";
            this.helpProvider.SetShowHelp(this.btnIso1, ((bool)(resources.GetObject("btnIso1.ShowHelp"))));
            this.btnIso1.TabStop = false;
            this.btnIso1.UseVisualStyleBackColor = true;
            this.btnIso1.Click += new global::System.EventHandler(this.btnIso1_Click);
            // 
            // lblLastInhaber
            // 
            resources.ApplyResources(this.lblLastInhaber, "lblLastInhaber");
            this.lblLastInhaber.BackColor = global::System.Drawing.Color.Transparent;
            this.lblLastInhaber.Name = "lblLastInhaber";
            this.helpProvider.SetShowHelp(this.lblLastInhaber, ((bool)(resources.GetObject("lblLastInhaber.ShowHelp"))));
            this.lblLastInhaber.UseMnemonic = false;
            // 
            // lblLastBezeichnung
            // 
            resources.ApplyResources(this.lblLastBezeichnung, "lblLastBezeichnung");
            this.lblLastBezeichnung.BackColor = global::System.Drawing.Color.Transparent;
            this.lblLastBezeichnung.Name = "lblLastBezeichnung";
            this.helpProvider.SetShowHelp(this.lblLastBezeichnung, ((bool)(resources.GetObject("lblLastBezeichnung.ShowHelp"))));
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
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
            this.cbDebitAccounts1.BackColor = global::System.Drawing.Color.Transparent;
            this.cbDebitAccounts1.BankClearingNo = null;
            this.cbDebitAccounts1.Name = "cbDebitAccounts1";
            this.cbDebitAccounts1.SelectedAccount = "";
            this.cbDebitAccounts1.SelectedAccountId = new global::System.Guid("00000000-0000-0000-0000-000000000000");
            this.cbDebitAccounts1.ShowAccountsWithEsrInfo = true;
            this.helpProvider.SetShowHelp(this.cbDebitAccounts1, ((bool)(resources.GetObject("cbDebitAccounts1.ShowHelp"))));
            // Bank and postal accounts: DebitAccountType holds no combinable flags, AllbutCashWIR is that choice.
            this.cbDebitAccounts1.ShowTypes = global::ZalroRix.Shared.Core.DebitAccountType.AllbutCashWIR;
            this.cbDebitAccounts1.AccountSelectionChanged += new global::ZalroRix.Shared.GUI.Controls.ComboBoxes.AccountSelectionChangedHandler(this.cbDebitAccounts1_AccountSelectionChanged);
            this.cbDebitAccounts1.EventNewAccount += new global::ZalroRix.Shared.GUI.Controls.ComboBoxes.EventNewAccount(this.cbDebitAccounts1_EventNewAccount);
            // 
            // cbBookingtexts1
            // 
            this.cbBookingtexts1.AutoCompleteMode = global::System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbBookingtexts1.AutoCompleteSource = global::System.Windows.Forms.AutoCompleteSource.ListItems;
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
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.helpProvider.SetShowHelp(this.label3, ((bool)(resources.GetObject("label3.ShowHelp"))));
            // 
            // dtDueDate
            // 
            this.dtDueDate.CustomFormat = global::ZalroRix.PaymentComponents.PCPayments.Pain.Pain002StatusShortUndefined;
            this.dtDueDate.Format = global::System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dtDueDate, "dtDueDate");
            this.dtDueDate.Name = "dtDueDate";
            this.helpProvider.SetShowHelp(this.dtDueDate, ((bool)(resources.GetObject("dtDueDate.ShowHelp"))));
            // 
            // lblTermin
            // 
            resources.ApplyResources(this.lblTermin, "lblTermin");
            this.lblTermin.Name = "lblTermin";
            this.helpProvider.SetShowHelp(this.lblTermin, ((bool)(resources.GetObject("lblTermin.ShowHelp"))));
            // 
            // chbFibu
            // 
            resources.ApplyResources(this.chbFibu, "chbFibu");
            this.chbFibu.Checked = true;
            this.chbFibu.CheckState = global::System.Windows.Forms.CheckState.Checked;
            this.chbFibu.Name = "chbFibu";
            this.helpProvider.SetShowHelp(this.chbFibu, ((bool)(resources.GetObject("chbFibu.ShowHelp"))));
            this.chbFibu.UseVisualStyleBackColor = true;
            this.chbFibu.CheckedChanged += new global::System.EventHandler(this.chbFibu_CheckedChanged);
            // 
            // btnFibu
            // 
            resources.ApplyResources(this.btnFibu, "btnFibu");
            this.btnFibu.Name = "btnFibu";
            this.helpProvider.SetShowHelp(this.btnFibu, ((bool)(resources.GetObject("btnFibu.ShowHelp"))));
            // 
            // chbPaymentList
            // 
            resources.ApplyResources(this.chbPaymentList, "chbPaymentList");
            this.chbPaymentList.Name = "chbPaymentList";
            this.helpProvider.SetShowHelp(this.chbPaymentList, ((bool)(resources.GetObject("chbPaymentList.ShowHelp"))));
            this.chbPaymentList.UseVisualStyleBackColor = true;
            // 
            // panelHeader
            // 
            this.panelHeader.BackColor = global::System.Drawing.SystemColors.MenuHighlight;
            this.panelHeader.BackColor2 = global::System.Drawing.Color.Transparent;
            this.panelHeader.Controls.Add(this.panelCommon);
            this.panelHeader.Controls.Add(this.panelEbpp);
            this.panelHeader.Curvature = 10;
            this.panelHeader.CurveMode = global::ZalroRix.Shared.GUI.Controls.Panels.CornerCurveMode.BottomBoth;
            this.panelHeader.GradientMode = global::ZalroRix.Shared.GUI.Controls.Panels.LinearGradientMode.Vertical;
            resources.ApplyResources(this.panelHeader, "panelHeader");
            this.panelHeader.Name = "panelHeader";
            this.helpProvider.SetShowHelp(this.panelHeader, ((bool)(resources.GetObject("panelHeader.ShowHelp"))));
            // 
            // panelCommon
            // 
            this.panelCommon.Controls.Add(this.labelDescription);
            this.panelCommon.Controls.Add(this.label16);
            this.panelCommon.Controls.Add(this.btnSelectDebitAccount);
            this.panelCommon.Controls.Add(this.cbDebitAccounts1);
            this.panelCommon.Controls.Add(this.lblTermin);
            this.panelCommon.Controls.Add(this.chbUseInBalance);
            this.panelCommon.Controls.Add(this.chbPaymentList);
            this.panelCommon.Controls.Add(this.dtDueDate);
            this.panelCommon.Controls.Add(this.cbBookingtexts1);
            this.panelCommon.Controls.Add(this.btnFibu);
            this.panelCommon.Controls.Add(this.label4);
            this.panelCommon.Controls.Add(this.label3);
            this.panelCommon.Controls.Add(this.chbFibu);
            resources.ApplyResources(this.panelCommon, "panelCommon");
            this.panelCommon.Name = "panelCommon";
            this.helpProvider.SetShowHelp(this.panelCommon, ((bool)(resources.GetObject("panelCommon.ShowHelp"))));
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.Name = "labelDescription";
            this.helpProvider.SetShowHelp(this.labelDescription, ((bool)(resources.GetObject("labelDescription.ShowHelp"))));
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            this.helpProvider.SetShowHelp(this.label16, ((bool)(resources.GetObject("label16.ShowHelp"))));
            // 
            // btnSelectDebitAccount
            // 
            this.btnSelectDebitAccount.BackColor = global::System.Drawing.Color.Transparent;
            this.btnSelectDebitAccount.FlatAppearance.BorderSize = 0;
            this.btnSelectDebitAccount.FlatAppearance.MouseDownBackColor = global::System.Drawing.Color.Transparent;
            this.btnSelectDebitAccount.FlatAppearance.MouseOverBackColor = global::System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnSelectDebitAccount, "btnSelectDebitAccount");
            this.btnSelectDebitAccount.Image = global::ZalroRix.Shared.Core.Images.lupe;
            this.btnSelectDebitAccount.Name = "btnSelectDebitAccount";
            this.helpProvider.SetShowHelp(this.btnSelectDebitAccount, ((bool)(resources.GetObject("btnSelectDebitAccount.ShowHelp"))));
            this.btnSelectDebitAccount.UseVisualStyleBackColor = false;
            this.btnSelectDebitAccount.Click += new global::System.EventHandler(this.btnSelectDebitAccount_Click);
            // 
            // chbUseInBalance
            // 
            resources.ApplyResources(this.chbUseInBalance, "chbUseInBalance");
            this.chbUseInBalance.Name = "chbUseInBalance";
            this.helpProvider.SetShowHelp(this.chbUseInBalance, ((bool)(resources.GetObject("chbUseInBalance.ShowHelp"))));
            this.chbUseInBalance.UseVisualStyleBackColor = true;
            // 
            // panelEbpp
            // 
            this.panelEbpp.Controls.Add(this.pbXml);
            this.panelEbpp.Controls.Add(this.llblXml);
            this.panelEbpp.Controls.Add(this.pbPdf);
            this.panelEbpp.Controls.Add(this.pbHtml);
            this.panelEbpp.Controls.Add(this.llblLocal);
            this.panelEbpp.Controls.Add(this.llblOnline);
            this.panelEbpp.Controls.Add(this.lblEbppDate);
            this.panelEbpp.Controls.Add(this.label5);
            this.panelEbpp.Controls.Add(this.label2);
            this.panelEbpp.Controls.Add(this.label1);
            this.panelEbpp.Controls.Add(this.pbEbpp);
            resources.ApplyResources(this.panelEbpp, "panelEbpp");
            this.panelEbpp.Name = "panelEbpp";
            this.helpProvider.SetShowHelp(this.panelEbpp, ((bool)(resources.GetObject("panelEbpp.ShowHelp"))));
            // 
            // pbXml
            // 
            resources.ApplyResources(this.pbXml, "pbXml");
            this.pbXml.Name = "pbXml";
            this.helpProvider.SetShowHelp(this.pbXml, ((bool)(resources.GetObject("pbXml.ShowHelp"))));
            this.pbXml.TabStop = false;
            // 
            // llblXml
            // 
            resources.ApplyResources(this.llblXml, "llblXml");
            this.llblXml.Name = "llblXml";
            this.helpProvider.SetShowHelp(this.llblXml, ((bool)(resources.GetObject("llblXml.ShowHelp"))));
            this.llblXml.TabStop = true;
            this.llblXml.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblXml_LinkClicked);
            // 
            // pbPdf
            // 
            resources.ApplyResources(this.pbPdf, "pbPdf");
            this.pbPdf.Name = "pbPdf";
            this.helpProvider.SetShowHelp(this.pbPdf, ((bool)(resources.GetObject("pbPdf.ShowHelp"))));
            this.pbPdf.TabStop = false;
            // 
            // pbHtml
            // 
            resources.ApplyResources(this.pbHtml, "pbHtml");
            this.pbHtml.Name = "pbHtml";
            this.helpProvider.SetShowHelp(this.pbHtml, ((bool)(resources.GetObject("pbHtml.ShowHelp"))));
            this.pbHtml.TabStop = false;
			this.pbHtml.Click += new System.EventHandler(this.pbHtml_Click);
            // 
            // llblLocal
            // 
            resources.ApplyResources(this.llblLocal, "llblLocal");
            this.llblLocal.Name = "llblLocal";
            this.helpProvider.SetShowHelp(this.llblLocal, ((bool)(resources.GetObject("llblLocal.ShowHelp"))));
            this.llblLocal.TabStop = true;
            this.llblLocal.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblLocal_LinkClicked);
            // 
            // llblOnline
            // 
            resources.ApplyResources(this.llblOnline, "llblOnline");
            this.llblOnline.Name = "llblOnline";
            this.helpProvider.SetShowHelp(this.llblOnline, ((bool)(resources.GetObject("llblOnline.ShowHelp"))));
            this.llblOnline.TabStop = true;
            this.llblOnline.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblOnline_LinkClicked);
            // 
            // lblEbppDate
            // 
            resources.ApplyResources(this.lblEbppDate, "lblEbppDate");
            this.lblEbppDate.Name = "lblEbppDate";
            this.helpProvider.SetShowHelp(this.lblEbppDate, ((bool)(resources.GetObject("lblEbppDate.ShowHelp"))));
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            this.helpProvider.SetShowHelp(this.label5, ((bool)(resources.GetObject("label5.ShowHelp"))));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.helpProvider.SetShowHelp(this.label2, ((bool)(resources.GetObject("label2.ShowHelp"))));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.helpProvider.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // pbEbpp
            // 
            this.pbEbpp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pbEbpp, "pbEbpp");
            this.pbEbpp.Name = "pbEbpp";
            this.helpProvider.SetShowHelp(this.pbEbpp, ((bool)(resources.GetObject("pbEbpp.ShowHelp"))));
            this.pbEbpp.TabStop = false;
            // 
            // btnPain
            // 
            resources.ApplyResources(this.btnPain, "btnPain");
            this.btnPain.Name = "btnPain";
            this.helpProvider.SetShowHelp(this.btnPain, ((bool)(resources.GetObject("btnPain.ShowHelp"))));
            this.btnPain.Click += new global::System.EventHandler(this.btnPain_Click);
            // 
            // btnTechInfos
            // 
            resources.ApplyResources(this.btnTechInfos, "btnTechInfos");
            this.btnTechInfos.Name = "btnTechInfos";
            this.helpProvider.SetShowHelp(this.btnTechInfos, ((bool)(resources.GetObject("btnTechInfos.ShowHelp"))));
            this.btnTechInfos.Click += new global::System.EventHandler(this.btnTechInfos_Click);
            // 
            // painStatusPanel1
            // 
            resources.ApplyResources(this.painStatusPanel1, "painStatusPanel1");
            this.painStatusPanel1.Name = "painStatusPanel1";
            this.helpProvider.SetShowHelp(this.painStatusPanel1, ((bool)(resources.GetObject("painStatusPanel1.ShowHelp"))));
            // 
            // painStatusPanel2
            // 
            resources.ApplyResources(this.painStatusPanel2, "painStatusPanel2");
            this.painStatusPanel2.Name = "painStatusPanel2";
            this.helpProvider.SetShowHelp(this.painStatusPanel2, ((bool)(resources.GetObject("painStatusPanel2.ShowHelp"))));
            // 
            // DlgZahlung
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.painStatusPanel2);
            this.Controls.Add(this.panelES);
            this.Controls.Add(this.painStatusPanel1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.panelHeader);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnPain);
            this.Controls.Add(this.btnTechInfos);
            this.helpProvider.SetHelpNavigator(this, ((global::System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgZahlung";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new global::System.EventHandler(this.DlgZahlung_Load);
            this.Shown += new global::System.EventHandler(this.DlgZahlung_Shown);
            this.KeyDown += new global::System.Windows.Forms.KeyEventHandler(this.DlgZahlung_KeyDown);
            this.Controls.SetChildIndex(this.btnTechInfos, 0);
            this.Controls.SetChildIndex(this.btnPain, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.panelHeader, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.painStatusPanel1, 0);
            this.Controls.SetChildIndex(this.panelES, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.painStatusPanel2, 0);
            this.panelES.ResumeLayout(false);
            this.panelES.PerformLayout();
            this.panelHeader.ResumeLayout(false);
            this.panelCommon.ResumeLayout(false);
            this.panelCommon.PerformLayout();
            this.panelEbpp.ResumeLayout(false);
            this.panelEbpp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbXml)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPdf)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbHtml)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbEbpp)).EndInit();
            this.ResumeLayout(false);

		}

        /// <summary>
        /// btnFibu is enabled exactly while chbFibu is checked. Load and FibuReadBooking call this
        /// directly with a null sender to resync.
        /// </summary>
        private void chbFibu_CheckedChanged(object sender, System.EventArgs e)
        {
            this.btnFibu.Enabled = this.chbFibu.Checked;
        }

        /// <summary>
        /// In payment list mode only the two account numbers are edited. Otherwise the full booking
        /// dialog opens, prefilled with the due date as dd.MM.yyyy and the default text, and its
        /// result is not evaluated.
        /// </summary>
        protected void FibuPressed(bool allowAmountEdit, bool chf)
        {
            // change account numbers for payment lists
            if (this.PaymentListMode)
            {
                // The current numbers are passed as strings, so an unset account appears as "0".
                DlgFibuAccounts dlg = new DlgFibuAccounts(this.fibudata.lGegenkonto.ToString(), this.fibudata.lSplitkonto[0].ToString());
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    int nr = 0;
                    // A failed parse leaves 0, which FibuBeneficiary and FibuDebitor treat as "no
                    // account". For example "4400" becomes 4400 and "abc" becomes 0.
                    int.TryParse(dlg.Soll, out nr);
                    this.fibudata.lGegenkonto = nr;
                    nr = 0;
                    int.TryParse(dlg.Haben, out nr);
                    this.fibudata.lSplitkonto[0] = nr;
                }
            }
            // enter booking data for new / modified payments
            else
            {
                // recalc MWST amount is done by dialog
                if (!chf)
                {
                    // Non-CHF payments get a warning first, since the VAT amount is recalculated
                    // by the dialog.
                    MessageBox.Show(Strings.String171, null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                // The booking date comes from the due date picker even though it is hidden in list
                // mode; this branch only runs outside list mode.
                WinFibu.WFSetDefaultBookingDate(ref this.fibudata, dtDueDate.Value.ToString("dd.MM.yyyy"));
                WinFibu.WFSetDefaultBookingText(ref this.fibudata, GetWinFibuDefaultText());
                WinFibu.WFBookingDlg(ref this.fibudata, this, allowAmountEdit, this.winFibuPeriodeId);
            }
        }

        // bool check for "visible" (for user feedback, invisible for batch booking)
        protected bool FibuFinishBookingOpen(double amount, bool allowAmountEdit, string currency)
        {
            // payment lists have different kind of booking
            if (this.PaymentListMode) return true;

            // bool marker for "chf craziness"
            bool chf = (currency == "CHF" || currency == "CHW");
            
            // wincasa booking is disabled
            if (!this.chbFibu.Checked) return true;
            // wincasa is not configured
            if (!WinFibu.WFVerifyFIBU()) return true;

            // recalc MWST amount is done by dialog
            if (!chf)
            {
                // Reaching this point means booking is checked and the accounting link is
                // configured. The method returns false only when the booking dialog is shown and
                // the user does not confirm it; every early exit returns true.
                MessageBox.Show(Strings.String171, null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // buchungsdialog need date and text if account is already detected
            WinFibu.WFSetDefaultBookingDate(ref this.fibudata, this.dtDueDate.Value.ToString("dd.MM.yyyy"));
            WinFibu.WFSetDefaultBookingText(ref this.fibudata, GetWinFibuDefaultText());
            // For CHF and CHW the payment amount becomes the total. The first amount is
            // overwritten only while the second amount slot is 0, so a record with a second line
            // keeps its first amount.
            if (chf)
            {
                this.fibudata.dTotalBetrag = amount;
                if (this.fibudata.dBetrag[1] == 0)
                {
                    this.fibudata.dBetrag[0] = amount;
                }
            }
            
            // VAT is recalculated from the amounts just set, before the decision to show the
            // dialog.
            WinFibu.WFRecalcMWStAmount(ref fibudata);

            // WinFibuAnzeigen (default true) asks for the dialog. With it off, a non-zero
            // WFCheckBooking result still forces the dialog, and non-CHF currencies always get it.
            // Example: CHF, profile off, check returns 0 gives no dialog and returns true.
            bool activateDialog = DalUserData.Settings.GetProfileBool("IxsaTro", "WinFibuAnzeigen", true);

            // force in doubt
            if (!activateDialog)
            {
                if (WinFibu.WFCheckBooking(ref this.fibudata) != 0) { activateDialog = true; }
            }

            if (activateDialog || !chf)
            {
                // user needs to confirm
                if (!WinFibu.WFBookingDlg(ref this.fibudata, this, allowAmountEdit, this.winFibuPeriodeId))
                {
                    // A declined booking dialog is reported to the caller as false.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Commits the prepared booking. The outputs are zeroed first, so callers get 0 and empty
        /// strings when booking is off, not configured, or WFDoBooking fails.
        /// </summary>
        protected void FibuWriteBooking(out string fibuName, out int dsnPeriode, out int bookingId) 
        {
            // initialize output parameter
            bookingId = 0;
            dsnPeriode = 0;
            fibuName = string.Empty;

            // wincasa booking is disabled
            if (!this.chbFibu.Checked) return;
            // wincasa is not configured
            if (!WinFibu.WFVerifyFIBU()) return;

            // On success the booking id, the period (possibly updated by ref) and the fibu name
            // are taken from the record after booking.
            if (WinFibu.WFDoBooking(ref fibudata, ref this.winFibuPeriodeId))
            {
                bookingId = fibudata.lBookID;
                dsnPeriode = this.winFibuPeriodeId;
                fibuName = fibudata.szFIBU;
            }
        }

        /// <summary>
        /// Soll goes to lGegenkonto and Haben to lSplitkonto[0]; unparsable text becomes 0. Without
        /// the feature the checkbox is cleared and fibudata is left untouched.
        /// </summary>
        protected void FibuReadAccounts(string soll, string haben)
        {
            if (!UserContext.Instance.IsEnabled(Feature.WinFibu))
            {
                this.chbFibu.Checked = false;
                return;
            }

            // debit: Soll; credit: Haben
            int nr = 0;
            int.TryParse(soll, out nr);
            this.fibudata.lGegenkonto = nr;

            nr = 0;
            int.TryParse(haben, out nr);
            // Booking stays checked only when both numbers are non-zero: soll "1020" with an empty
            // haben gives 1020 and 0, so the checkbox is cleared.
            this.fibudata.lSplitkonto[0] = nr;

            // buchen ist nur auf checked wenn (irgendein) Konto bekannt
            this.chbFibu.Checked = (this.fibudata.lGegenkonto != 0 && this.fibudata.lSplitkonto[0] != 0);
        }

        /// <summary>
        /// Loads a stored booking into fibudata and sets chbFibu to match. It returns true only
        /// when a complete reference exists and WFReadBooking succeeds.
        /// </summary>
        protected bool FibuReadBooking(string fibuName, int dsnPeriode, int bookingId)
        {
            // log for performance track
            this.PerformanceLog("FibuReadBooking", "Entry");

            if (!UserContext.Instance.IsEnabled(Feature.WinFibu))
            {
                this.chbFibu.Checked = false;
                // log for performance track
                this.PerformanceLog("FibuReadBooking", "Exit");
                return false;
            }

            // The identifiers are stored before any check, so WFReadBooking sees them in the
            // record. The name stays even if reading fails.
            this.fibudata.lBookID = bookingId;
            winFibuPeriodeId = dsnPeriode;
            this.fibudata.szFIBU = fibuName;

            bool bRet = false;
            bool bAllowNewBookings = false;

            if (WinFibu.WFVerifyFIBU())
            {
                bAllowNewBookings = true;
                // bking data available
                if (Utilities.GetSafeString(fibuName).Length > 0 &&
                    dsnPeriode > 0 &&
                    bookingId > 0)
                {
                    // Read only when the name is non-empty and both period and booking id are
                    // positive; otherwise bRet stays false.
                    bRet = WinFibu.WFReadBooking(ref this.fibudata, this.winFibuPeriodeId, this);
                }
            }

            // check but can be reset in "readbooking"
            this.chbFibu.Checked = bRet;
            // if this is delivered as FALSE, the user has no rights to book in winfibu
            this.chbFibu.Enabled = bAllowNewBookings;

            // Resyncs btnFibu, because setting Checked to an unchanged value raises no event.
            chbFibu_CheckedChanged(null, new EventArgs());

            // initialize counter if booking is rejected
            if (bRet == false)
            {
                // A failed read leaves no booking id or period in the shared state.
                this.fibudata.lBookID = 0;
                winFibuPeriodeId = 0;
            }

            // in manual booking mode this checkbox is just an indicator of the booking state
            if (this.chbFibu.Enabled && !this.chbFibu.Checked &&
                DalUserData.Settings.GetFibuBookingMode() != ZalroRix.Shared.Core.Defaults.FibuBookingMode.ByUser)
            {
                // Outside ByUser mode an enabled but unchecked box is locked. Example: configured
                // link, no stored booking and a non-ByUser mode give Checked false, Enabled true,
                // then Enabled false.
                this.chbFibu.Enabled = false;
            }

            // log for performance track
            this.PerformanceLog("FibuReadBooking", "Exit");

            return bRet;
        }

        /// <summary>
        /// Writes the beneficiary's account into whichever slot bGegenkontoIstHaben marks:
        /// lSplitkonto[0] when true, lGegenkonto when false. It also copies that account's VAT code
        /// and cost center. Non-numeric input is ignored.
        /// </summary>
        protected void FibuInitBeneficiary(string fibuAccountNo)
        {
            if (!UserContext.Instance.IsEnabled(Feature.WinFibu))
            {
                this.chbFibu.Checked = false;
                return;
            }

            // empty account signifies "nothing to do"
            if (StringEx.IsInvisible(fibuAccountNo)) return;

            // disable feature
            if (!this.chbFibu.Checked) return;
            // wincasa is not configured
            if (!WinFibu.WFVerifyFIBU()) return;

            int nr = 0;
            if (int.TryParse(fibuAccountNo, out nr))
            {
                // This side choice mirrors FibuBeneficiary, which reads back from the same slot.
                if (this.fibudata.bGegenkontoIstHaben)
                    this.fibudata.lSplitkonto[0] = nr;
                else
                    this.fibudata.lGegenkonto = nr;
                // Only the first VAT and cost center entries are set, from the beneficiary
                // account's defaults.
                this.fibudata.szMWStCode[0] = WinFibu.WFGetMWStCode(nr);
                this.fibudata.szKSTCode[0] = WinFibu.WFGetCostCenter(nr);
            }
        }

        /// <summary>
        /// Mirror of FibuInitBeneficiary for the debit side: lGegenkonto when bGegenkontoIstHaben
        /// is true, lSplitkonto[0] otherwise. An empty or whitespace number returns before any
        /// change, so a previous debit number stays in fibudata.
        /// </summary>
        protected void FibuInitDebit(string fibuAccountNo)
        {
            try
            {
                if (!UserContext.Instance.IsEnabled(Feature.WinFibu))
                {
                    this.chbFibu.Checked = false;
                    return;
                }

                if (!this.chbFibu.Checked)
                {
                    return;
                }

                if (!WinFibu.WFVerifyFIBU())
                {
                    return;
                }

                // empty account signifies "nothing to do"
                if (string.IsNullOrWhiteSpace(fibuAccountNo)) return;

                int nr = 0;
                if (int.TryParse(fibuAccountNo, out nr))
                {
                    // Opposite slot to the beneficiary, so the two init methods never write the
                    // same field.
                    if (this.fibudata.bGegenkontoIstHaben)
                        this.fibudata.lGegenkonto = nr;
                    else
                        this.fibudata.lSplitkonto[0] = nr;
                }
            }
            catch (Exception e1)
            {
                // Any exception is logged and swallowed; the caller gets no signal.
                Utilities.LogException(e1);
            }
        }

        /// <summary>
        /// Returns the beneficiary account as text, or empty when the feature is off, booking is
        /// unchecked, the link is missing, or the number is 0 or less. Example: bGegenkontoIstHaben
        /// false and lGegenkonto 3200 returns "3200".
        /// </summary>
        protected string FibuBeneficiary()
        {
            if (!UserContext.Instance.IsEnabled(Feature.WinFibu))
            {
                this.chbFibu.Checked = false;
                return string.Empty;
            }

            // disabled feature
            if (!this.chbFibu.Checked)
            {
                return string.Empty;
            }
            // wincasa is not configured
            if (!WinFibu.WFVerifyFIBU())
            {
                return string.Empty;
            }

            // This getter and FibuDebitor also clear chbFibu when the feature is missing, which
            // raises CheckedChanged and disables btnFibu.
            if (this.fibudata.bGegenkontoIstHaben)
            {
                // 2308 flag on book item
                if (this.fibudata.lSplitkonto[0] <= 0) return string.Empty;
                return this.fibudata.lSplitkonto[0].ToString();
            }

            // flag is on debitor
            if (this.fibudata.lGegenkonto <= 0) return string.Empty;
            return this.fibudata.lGegenkonto.ToString();
        }

        /// <summary>
        /// Reads the debit side from the slot FibuInitDebit writes, with the same guards as
        /// FibuBeneficiary.
        /// </summary>
        protected string FibuDebitor()
        {
            if (!UserContext.Instance.IsEnabled(Feature.WinFibu))
            {
                this.chbFibu.Checked = false;
                return string.Empty;
            }

            // erst wenn benutzer aktiv schaltet
            if (!this.chbFibu.Checked)
            {
                return string.Empty;
            }
            // wincasa ist nicht verfuegbar
            if (!WinFibu.WFVerifyFIBU())
            {
                return string.Empty;
            }

            // When bGegenkontoIstHaben is true the debit account is lGegenkonto, so a record with
            // only lSplitkonto[0] set returns empty here.
            if (this.fibudata.bGegenkontoIstHaben)
            {
                if (this.fibudata.lGegenkonto <= 0) return string.Empty;
                return this.fibudata.lGegenkonto.ToString();
            }

            if (this.fibudata.lSplitkonto[0] <= 0) return string.Empty;
            return this.fibudata.lSplitkonto[0].ToString();
        }

		/// <summary>
		/// Returns the first cost center code as held in fibudata, for example as set by
		/// FibuInitBeneficiary.
		/// </summary>
		protected string FibuCostCenter()
		{
			if (!UserContext.Instance.IsEnabled(Feature.WinFibu))
			{
				this.chbFibu.Checked = false;
				return string.Empty;
			}

			// erst wenn benutzer aktiv schaltet
			if (!this.chbFibu.Checked)
			{
				return string.Empty;
			}
			// wincasa ist nicht verfuegbar
			if (!WinFibu.WFVerifyFIBU())
			{
				return string.Empty;
			}

			// Can be null or empty if no cost center was ever set in the record.
			return this.fibudata.szKSTCode[0];
		}

		/// <summary>
		/// Tries to locate an account of the requested kind and selects it. If no such account was
		/// found, no account is selected.
		/// </summary>
		/// <param name="typeRequested"></param>
		/// <returns></returns>
		protected bool EnsureDebitType(DebitAccountType typeRequested)
		{
			// checking if the selected account matches the required type
			if (Account.GetTypeFromID(this.cbDebitAccounts1.SelectedAccountId) == typeRequested)
			{
				// The current selection already has the requested type, so nothing changes.
				return true;
			}

			//if not, select the first one from the available Accounts
			string accountNo;
			// Otherwise the first matching account in list order is selected.
			for (int i = 0; i < this.cbDebitAccounts1.Accounts.Count; i++)
			{
				// The first column of each bound row is taken as the account number.
				accountNo = ((DataRowView)(this.cbDebitAccounts1.Accounts[i]))[0].ToString();
				if (Account.GetTypeFromAccount(KindOfDB.UserData, accountNo) == typeRequested)
				{
					this.cbDebitAccounts1.SelectedAccount = accountNo;
					return true;
				}
			}

			// When no account matches, false is returned and the selection is not touched.
			return false;
		}

		/// <summary>
		/// if the dialog is opened in modal mode from the payment list dialog, this
		/// method returns the payment list guid, otherwise it yields Guid.Empty
		/// and asks the user to create a new payment list
		/// </summary>
		/// <param name="guid">the payment list guid</param>
		/// <returns>true on success, false if the user cancelled the dialog</returns>
		protected bool GetPaymentListIdForPayment(ref System.Guid guid)
		{
			// payment list overrules
			guid = System.Guid.Empty;

			// no duty for payment lists
			if (this.PaymentListMode)
			{
				// guid was reset to Empty above, so every early true return means "no list".
				// Payment list, archive, read-only and an unchecked box all exempt the payment.
				return true;
			}

			// no duty for the archive
			if (this.ArchiveMode)
			{
				return true;
			}

			// no duty in readonly mode
			if (this.ReadOnlyMode)
			{
				return true;
			}

			// no duty if checkbox is unchecked
			if (!this.chbPaymentList.Checked)
			{
				return true;
			}

			// ask the user to create a list
			DlgSelectPaymentList dlg = new DlgSelectPaymentList();
			// The only false result is a cancelled list selection; the caller is expected to abort
			// saving then.
			if (dlg.ShowDialog() != DialogResult.OK)
			{
				// user cancels
				return false;
			}

			// got a new list
			guid = dlg.PaymentListId;
			return true;
		}

        #region EBPP

		/// <summary>
		/// The HTML icon opens the same target as the online link, taken from llblOnline.Tag, which
		/// PrepareEbppControls fills.
		/// </summary>
		private void pbHtml_Click(object sender, System.EventArgs e)
		{
			System.Diagnostics.Process.Start(this.llblOnline.Tag.ToString());
		}

		/// <summary>
		/// shows the ebpp panel for ebpp payments, hides it otherwise
		/// </summary>
		/// <param name="ebppPaymentId"></param>
		/// <param name="docType"></param>
		/// <param name="inDate"></param>
		/// <param name="detailLink"></param>
		/// <param name="xmlAvailable"></param>
		/// <param name="pdfAvailable"></param>
		protected void ReadEbppInfo(System.Guid? ebppPaymentId, int docType, DateTime inDate, string detailLink, 
			bool xmlAvailable, bool pdfAvailable
			)
		{
			// no mode -> no panel (normal payment)
            if (ebppPaymentId == null || ebppPaymentId == Guid.Empty)
            {
                // A null or empty id hides the panel instead of filling it.
                HideEbppPanel();
                return;
            }
			
			// prepare
			this.PrepareEbppControls(docType, inDate, detailLink, xmlAvailable, pdfAvailable);
		}

		/// <summary>
		/// only to share code with the new archive dialog, not for stand-alone use
		/// </summary>
		protected void PrepareEbppControls(int docType, DateTime inDate, string detailLink, 
			bool xmlAvailable, bool pdfAvailable)
		{
            // #4014
            if (docType == 3 || docType == 4)
            {
                // The icon, link text and link target depend on docType; values 3 and 4 share one
                // variant and all other values the other.
                this.pbEbpp.Image = ZalroRix.Shared.Core.Images.ebill_icon_g;
            }
            else
            {
                this.pbEbpp.Image = ZalroRix.Shared.Core.Images.paynet_logo;
            }
            // In a .NET custom format "/" and ":" are replaced by the current culture's date and
            // time separators, so the text can show dots instead of slashes.
            this.lblEbppDate.Text = Utilities.GetSafeDateTime(inDate).ToString("dd/MM/yyyy HH:mm:ss");

            // With a visible link, types 3 and 4 get fixed text and target from resources, and
            // other types keep the designer text and point to detailLink.
            if (detailLink.IsVisible())
            {
                // #4014
                if (docType == 3 || docType == 4)
                {
                    this.llblOnline.Text = Strings.EFinanceURLText;
                    this.llblOnline.Tag = Strings.EFinanceURLLink;
                }
                else
                {
                    this.llblOnline.Tag = detailLink;
                }
            }
			else
			{
				// Without a link both the HTML icon and the online link are hidden.
				this.pbHtml.Visible = false;
				this.llblOnline.Visible = false;
			}

            if (pdfAvailable)
            {
                // The Tag only holds the flag; the click handlers load the document from storage
                // through GetEbppPayment.
                this.llblLocal.Tag = pdfAvailable;
            }
            else
            {
                this.pbPdf.Visible = false;
                this.llblLocal.Visible = false;
            }

            if (xmlAvailable)
            {
                this.llblXml.Tag = xmlAvailable;
            }
            else
            {
                this.pbXml.Visible = false;
                this.llblXml.Visible = false;
            }
		}

		/// <summary>
		/// simplify layout (no ebpp)
		/// </summary>
		protected void HideEbppPanel()
		{
            // In the designer the layout is left alone.
            if (Utilities.DesignMode()) return;

            // The form, header and all controls below the panel move up by the panel's height. For
            // a 60 px panel, a 500 px form becomes 440 and btnOK at Y 420 moves to 360. The height
            // is read before Visible is cleared.
            this.Size = new Size(this.Size.Width, this.Size.Height - this.panelEbpp.Size.Height);
			this.panelEbpp.Visible = false;
			this.panelHeader.Size = new Size(this.panelHeader.Size.Width, this.panelHeader.Size.Height - this.panelEbpp.Size.Height);
			this.panelCommon.Location = new Point(this.panelCommon.Location.X, this.panelCommon.Location.Y - this.panelEbpp.Height);
			this.panelES.Location = new Point(this.panelES.Location.X, this.panelES.Location.Y - this.panelEbpp.Height);
            this.painStatusPanel1.Location = new Point(this.painStatusPanel1.Location.X, this.painStatusPanel1.Location.Y - this.panelEbpp.Height);
            this.painStatusPanel2.Location = new Point(this.painStatusPanel2.Location.X, this.painStatusPanel2.Location.Y - this.panelEbpp.Height);
            this.btnOK.Location = new Point(this.btnOK.Location.X, this.btnOK.Location.Y - this.panelEbpp.Size.Height);
			this.btnCancel.Location = new Point(this.btnCancel.Location.X, this.btnCancel.Location.Y - this.panelEbpp.Size.Height);
            // The Pain and TechInfos buttons are put on btnCancel's new row instead of being
            // shifted separately.
            this.btnPain.Location = new Point(this.btnPain.Location.X, this.btnCancel.Location.Y);
            this.btnTechInfos.Location = new Point(this.btnTechInfos.Location.X, this.btnCancel.Location.Y);
		}

        // #3211  Pain EBICS
        /// <summary>
        /// Activate controls to display status of pain001 payment
        /// </summary>
        private void SetPainStatusPanels()
        {
            // Skipped in the designer, where no database is available.
            if (Utilities.DesignMode()) return;
            
            // Pain002Status table for the desired payment
            var infos = Pain002Status.GetStatusInfo(KindOfDB.UserData, modifiedPaymentId);
            
            // status available
            if (infos != null && infos.Count > 0)
            {
                // The headline status comes from the first status entry's flag and stays Undefined
                // when that flag is missing.
                var status = Pain002Feedback.StatusCode.Undefined;
                if (infos[0].SELLAZAStatusFlag.HasValue)
                {
                    // GPI statuses cannot have 'Rejected' and 'Closed', thus the flag is needed
                    status = Pain002Feedback.GetStatus(infos[0].SELLAZAStatusFlag);
                }

                // catch fundamental flag on payment table
                var payment = DalUserData.Payment.Get(modifiedPaymentId);
                // A Closed flag on the payment row overrides the status entries; other payment
                // flags are ignored in this branch.
                if (payment != null && payment.SELLAZAStatusFlag.HasValue)
                {
                    // Enum.Parse accepts both enum names and numeric strings, so the flag's text
                    // form maps either way.
                    var payflag = (Pain002Feedback.StatusCode)
                        Enum.Parse(typeof(Pain002Feedback.StatusCode), payment.SELLAZAStatusFlag.ToString());
                    if (payflag == Pain002Feedback.StatusCode.Closed)
                        status = payflag;
                }

                painStatusPanel1.StatusText = Pain002Feedback.GetStatusTextLong(status);
                painStatusPanel1.StatusImage = Pain002Feedback.GetStatusImage(status);

                // The second panel lists every status entry, not only the first.
                painStatusPanel2.ListPain002StatusInfo = infos;
            }
            else
            {
                // Without status entries the payment flag alone can fill the first panel. If the
                // flag is missing, both rows are removed; otherwise only the second row goes and
                // the form shrinks by that row's height.
                bool has_one = false;
                // payment closed?
                var payment = DalUserData.Payment.Get(modifiedPaymentId);
                if (payment != null && payment.SELLAZAStatusFlag.HasValue)
                {
                    has_one = true;
                    var payflag = (Pain002Feedback.StatusCode)
                        Enum.Parse(typeof(Pain002Feedback.StatusCode), payment.SELLAZAStatusFlag.ToString());
                    painStatusPanel1.StatusText = Pain002Feedback.GetStatusTextLong(payflag);
                    painStatusPanel1.StatusImage = Pain002Feedback.GetStatusImage(payflag);
                }

                // status not available -> hide panel1 and panel2
                if (!has_one) HidePainStatusPanel(painStatusPanel1, true);

                // status not available -> hide panel2
                HidePainStatusPanel(painStatusPanel2, false);
            }
        }

        // #3211  Pain EBICS
        /// <summary>
        /// Hide 1 row, reduce formsize, reposition buttons
        /// </summary>
        /// <param name="painStatusPanel">Panel1 or Panel2</param>
        /// <param name="movePainStatusPanel2">False if painStatusPanel2 is hidden</param>
        private void HidePainStatusPanel(UserControl painStatusPanel, bool movePainStatusPanel2)
        {
            if (Utilities.DesignMode()) return;

            // The form shrinks by the hidden panel's height, and the four buttons below move up by
            // the same amount.
            this.Size = new Size(this.Size.Width, this.Size.Height - painStatusPanel.Size.Height);

            painStatusPanel.Visible = false;

            // When panel1 goes, panel2 is placed at btnOK's X, one panel height above btnOK's
            // current Y. Example: with a 30 px panel, panel2 lands 30 px above btnOK before the
            // buttons move up 30 px.
            if (movePainStatusPanel2)
            {
                this.painStatusPanel2.Location =
                        new Point(this.btnOK.Location.X, this.btnOK.Location.Y - painStatusPanel.Size.Height);
            }

            this.btnOK.Location =
                new Point(this.btnOK.Location.X, this.btnOK.Location.Y - painStatusPanel.Size.Height);

            this.btnCancel.Location =
                new Point(this.btnCancel.Location.X, this.btnCancel.Location.Y - painStatusPanel.Size.Height);

            this.btnPain.Location =
                new Point(this.btnPain.Location.X, this.btnPain.Location.Y - painStatusPanel.Size.Height);

            this.btnTechInfos.Location =
                new Point(this.btnTechInfos.Location.X, this.btnTechInfos.Location.Y - painStatusPanel.Size.Height);
        }

        /// <summary>
        /// Opens the target stored in the Tag through the shell.
        /// </summary>
        private void llblOnline_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(this.llblOnline.Tag.ToString());
        }		
		
		/// <summary>
		/// Writes the stored PDF to the prepared temp folder as UniqueKey.pdf and opens it. If
		/// there is no payment, no data or no key, nothing happens.
		/// </summary>
		private void llblLocal_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			EbppPayment ebppPayment = GetEbppPayment();
			if (ebppPayment != null && ebppPayment.PdfData != null && ebppPayment.PdfData.Length != 0 && ebppPayment.UniqueKey != null)
			{
				try
				{
					// FileMode.Create replaces an earlier copy with the same key.
					string filePath = Path.Combine(UserContext.Instance.GetPreparedTempDataPath(), ebppPayment.UniqueKey + ".pdf");
					// The file is written and closed before the shell opens it.
					using (FileStream fs = new FileStream(filePath, FileMode.Create))
					{
						fs.Write(ebppPayment.PdfData, 0, ebppPayment.PdfData.Length);
						fs.Close();
					}

					if (File.Exists(filePath))
					{
						System.Diagnostics.Process.Start(filePath);
					}
				}
				catch (Exception ex)
				{
					// Failures are logged and shown to the user with "PDF" and the exception
					// message in the text.
					LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.LOG, ex);
					MessageBox.Show(string.Format(Strings.String248, "PDF", ex.Message), 
						null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		/// <summary>
		/// Same flow as the PDF link, for the stored XML document written as UniqueKey.xml.
		/// </summary>
		private void llblXml_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			EbppPayment ebppPayment = GetEbppPayment();
			if (ebppPayment != null && ebppPayment.XmlData != null && ebppPayment.XmlData.Length != 0 && ebppPayment.UniqueKey != null)
			{
				try
				{
					string filePath = Path.Combine(UserContext.Instance.GetPreparedTempDataPath(), ebppPayment.UniqueKey + ".xml");
					using (FileStream fs = new FileStream(filePath, FileMode.Create))
					{
						fs.Write(ebppPayment.XmlData, 0, ebppPayment.XmlData.Length);
						fs.Close();
					}

					if (File.Exists(filePath))
					{
						System.Diagnostics.Process.Start(filePath);
					}
				}
				catch (Exception ex)
				{
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.LOG, ex);
					MessageBox.Show(string.Format(Strings.String248, "XML", ex.Message), 
						null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		/// <summary>
		/// gets the ebpp data from the storage device
		/// </summary>
		/// <returns></returns>
		private EbppPayment GetEbppPayment()
		{
            // Prefers the explicit EBPP id; otherwise the EBPP row is looked up by the edited
            // payment's id.
            Guid paymentId = modifiedPaymentId;

            // In EBPP mode the direct id wins even when a payment id is also present.
            if (this.EbppPaymentId != Guid.Empty)
            {
			    return EbppPayment.GetEbppPayment(this.EbppPaymentId);
            }
            else
            {
                // search also ebpp table, check "paymentid" -> "deposit with paymentno"
                return EbppPayment.GetEbppPaymentByPaymentId(paymentId);
            }
		}
        #endregion

        // from now on, enable simple visual reaction in future tasks
        private void cbDebitAccounts1_AccountSelectionChanged(Account account)
        {
            // With no account, labels are cleared and SEPA is turned off. FibuInitDebit gets an
            // empty string and returns at once, so the fibu debit number is kept. labelDescription
            // is only set for a real account.
            if (account == null)
            {
                this.lblLastBezeichnung.Text = string.Empty;
                this.lblLastInhaber.Text = string.Empty;
                // An empty number makes FibuInitDebit return before touching fibudata.
                this.FibuInitDebit(string.Empty);

                debitIsSepa = false;
                PrepareForSepa(debitIsSepa);

                return;
            }

            // SEPA capability is looked up from account.Bc on every change.
            debitIsSepa = ZalroRix.Shared.DAL.DalShared.BankFeature.Pain001Supported(account.Bc);

            PrepareForSepa(debitIsSepa);

            FibuInitDebit(account.FibuAccountNo);

            this.lblLastBezeichnung.Text = account.Description;
			// The description goes to both the header label and the passive label.
			this.labelDescription.Text = account.Description;

			// The structured holder address is joined with newlines for the multi-line label.
			string holderAddress = account.GetHolderAddress().ToDisplayText(Environment.NewLine);
            this.lblLastInhaber.Text = holderAddress;
        }
        /// <summary>
        /// Hook for derived dialogs, called with the new SEPA flag on every selection change,
        /// before the fibu debit account is set.
        /// </summary>
        protected virtual void PrepareForSepa(bool isSepa)
        {
        }
      
		/// <summary>
		/// hardcoded application airbag: disables the dialog after the cut-off date
		/// </summary>
		protected void DisablwelleTro()
		{
			// stop payment after 30-09-2022
            if (DateTime.Now > this.disableDT)
            {
                // After the cut-off the whole form is disabled, the message shown, and Cancel set
                // as result, which closes a modal form.
                this.Enabled = false;
                this.ShowDisabledMessage();
                // DialogResult.Cancel ends a modal ShowDialog with Cancel.
                this.DialogResult = DialogResult.Cancel;
            }
			return;
		}

		/// <summary>
		/// Used both by the cut-off check in DisablwelleTro and by the due-date rule in
		/// ValidateCommonData; it returns the message box result.
		/// </summary>
		protected DialogResult ShowDisabledMessage()
		{
			return MessageBox.Show(
				Strings.ErrorPayementDisabledMessage,
				"Warning",
				MessageBoxButtons.OK,
				MessageBoxIcon.Warning);
		}

        #region Performancelog
        /// <summary>
        /// Set in the constructor from the PerformanceLog app setting.
        /// </summary>
        protected bool performanceLog = false;
        /// <summary>
        /// Writes at WARN level only while the flag is set; otherwise the call does nothing.
        /// </summary>
        protected void PerformanceLog(string text1, string text2)
        {
            if (this.performanceLog)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.WARN, LogManager.LogType.LOG, text1, text2);
            }
        }
        #endregion

        /// <summary>
        /// Opens the account search with the same account types as the combobox.
        /// </summary>
        private void btnSelectDebitAccount_Click(object sender, EventArgs e)
        {
			DlgSelectDebitAccount dlg = new DlgSelectDebitAccount(this, this.cbDebitAccounts1.ShowTypes); 
            DialogResult result = dlg.ShowDialog();

            if (result == DialogResult.OK)
            {
                // The list is refilled first so the chosen account is present; then the
                // display-formatted number is put into the text, and Update repaints at once.
                this.cbDebitAccounts1.FillCombo();
				this.cbDebitAccounts1.Combobox.Text = IBANFunc.DisplayFormat(dlg.SelectedAccountNr);
                this.cbDebitAccounts1.Combobox.Update();
            }
        }        
        
        #region #3211 Pain EBICS

        // #3211  Pain EBICS
        /// <summary>
        /// Show btnPain, depending on registry key
        /// </summary>
        private void InitializePainButton()
        {
            if (Utilities.DesignMode()) return;    // avoid SEHException by file logging

            const string RegistryKeyName_Debug = @"Software\MELBETRA\SELLAZA.PayMaker\Debug";
            const string RegistryKeyEntry_ShowPainButton = "ShowPainButton";
            
            int showPainButton = 0;            
            // The registry value is read only in archive mode; outside it the button stays hidden.
            if (archiveMode) showPainButton = Utilities.GetRegistryEntryInt(Registry.CurrentUser,
                                                    RegistryKeyName_Debug, RegistryKeyEntry_ShowPainButton, 0);

            // Only the value 1 shows the button; 0, a missing entry or any other number hide and
            // disable it.
            if (showPainButton == 1 && archiveMode)
            {
                this.btnPain.Enabled = true;
                this.btnPain.Visible = true;
                // Moved onto btnCancel's row, which is already final because layout shifts ran
                // earlier in Load.
                this.btnPain.Location = new Point(this.btnPain.Location.X, this.btnCancel.Location.Y);
            }
            else
            {
                this.btnPain.Enabled = false;
                this.btnPain.Visible = false;
            }
        }

        // #3211  Pain EBICS
        /// <summary>
        /// Show btnTechInfos if Pain001 technical data available
        /// </summary>
        private void InitializeTechInfosButton()
        {
            if (Utilities.DesignMode()) return;

            bool showTechInfos = false;

            // Tech infos are offered only in archive mode.
            if (archiveMode)
            {
                Pain001File ptPain001File = null;
                Pain001BLevel ptPain001BLevel = null;
                Pain001CLevel ptPain001CLevel = null;
                // Shown when the full pain001 chain exists, or when the payment row carries a
                // status flag.
                if (GetPainDetails(out ptPain001File, out ptPain001BLevel, out ptPain001CLevel))
                {
                    showTechInfos = true;
                }

                // A status flag alone is enough, so the button can appear even when the click
                // later reports "not available".
                var payment = Payment.Get(modifiedPaymentId);
                if (payment != null && payment.SELLAZAStatusFlag.HasValue) showTechInfos = true;
            }

            if (showTechInfos)
            {
                btnTechInfos.Visible = true;
                btnTechInfos.Enabled = true;
                // Right-aligned with btnOK: for btnOK at X 300 with width 90 and a 120 px button,
                // X is 270. Y is btnCancel's row.
                btnTechInfos.Location = new Point(btnOK.Location.X + btnOK.Width - btnTechInfos.Width,
                                                btnCancel.Location.Y);
            }
            else
            {
                btnTechInfos.Visible = false;
                btnTechInfos.Enabled = false;
            }
        }

        // #3211  Pain EBICS
        /// <summary>
        /// read pain001_file, pain001_blevel, pain001_clevel for current payment
        /// </summary>
        /// <param name="pain001File">EntitySpaces ESCollection</param>
        /// <param name="pain001BLevel">EntitySpaces ESCollection</param>
        /// <param name="pain001CLevel">EntitySpaces ESCollection</param>
        /// <returns></returns>
        private bool GetPainDetails(out Pain001File pain001File, out Pain001BLevel pain001BLevel, out Pain001CLevel pain001CLevel)
        {
            // Walks from the payment's C-level to its B-level and on to the file. It returns true
            // only when all three exist and the file has a MsgId.
            bool retVal = false;
            pain001File = null;
            pain001BLevel = null;
            pain001CLevel = null;

            Guid paymentBookingId = modifiedPaymentId;
            // The edited payment id is the key for the C-level lookup.
            pain001CLevel = Pain001CLevel.Get(KindOfDB.UserData, paymentBookingId);
            if (pain001CLevel != null)
            {
                if (pain001CLevel.Pain001BLevelId.HasValue)
                {
                    pain001BLevel = Pain001BLevel.Get(KindOfDB.UserData, pain001CLevel.Pain001BLevelId.Value);
                    if (pain001BLevel != null)
                    {
                        if (pain001BLevel.Pain001FileId.HasValue)
                        {
                            pain001File = Pain001File.Get(KindOfDB.UserData, pain001BLevel.Pain001FileId.Value);
                            if (pain001File != null)
                            {
                                // When false is returned the out values can be partly filled, for
                                // example C and B levels found but no file.
                                if (pain001File.MsgId != null)
                                {
                                    retVal = true;
                                }
                            }
                        }
                    }
                }
            }

            return retVal;
        }
        
        // #3211  Pain EBICS
        /// <summary>
        /// Display Pain001 technical data available from PainStatus
        /// </summary>
        private void btnTechInfos_Click(object sender, EventArgs e)
        {
            Pain001File ptPain001File = null;
            Pain001BLevel ptPain001BLevel = null;
            Pain001CLevel ptPain001CLevel = null;
            // Only MsgId, PmtInfId, InstrId and EndToEndId are shown, tab-aligned, in a message
            // box.
            if (GetPainDetails(out ptPain001File, out ptPain001BLevel, out ptPain001CLevel))
            {
                StringBuilder sb = new StringBuilder();

                // string.Format without arguments just returns the text.
                sb.Append(string.Format("A-Level\r\n"));
                sb.Append(string.Format("   MsgId:\t\t{0}\r\n", ptPain001File.MsgId));
                sb.Append(string.Format("\r\n"));

                sb.Append(string.Format("B-Level\r\n"));
                sb.Append(string.Format("   PmtInfId:\t{0}\r\n", ptPain001BLevel.PmtInfId));
                sb.Append(string.Format("\r\n"));

                sb.Append(string.Format("C-Level\r\n"));
                sb.Append(string.Format("   InstrId:\t\t{0}\r\n", ptPain001CLevel.InstrId));
                sb.Append(string.Format("   EndToEndId:\t{0}\r\n", ptPain001CLevel.EndToEndId));

                string message = sb.ToString();

                MessageBox.Show(this, message, Strings.TechnicalInfos, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // Without a complete pain chain a warning is shown instead.
                MessageBox.Show(this, Strings.NotAvailable, Strings.TechnicalInfos, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        /// <summary>
        /// Both ISO hint buttons show the same ISO 20022 address-line warning.
        /// </summary>
        private void btnIso1_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, Strings.Iso20022AddressLinesText, 
                Strings.Iso20022AddressLinesTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void btnIso2_Click(object sender, EventArgs e)
        {
            // Reuses the first handler; the sender and arguments are not read there.
            btnIso1_Click(null, null);
        }

        #region PainSavetoFile
        // #3211  Pain EBICS
        /// <summary>
        /// Save the pain Files in a File System Folder
        /// </summary>
        private void btnPain_Click(object sender, System.EventArgs e)
        {
            // Get Payment
            Payment payment = Payment.Get(modifiedPaymentId);

            // Get all Pain Files for the current Payment 
            Pain001File pain001File = null;
            // Exports the pain001 file, every linked pain002 file and a text summary into a folder
            // the user picks.
            Pain001BLevel pain001BLevel = null;
            Pain001CLevel pain001CLevel = null;
            if (GetPainDetails(out pain001File, out pain001BLevel, out pain001CLevel))
            {
                // Status entries are fetched by the C-level id found in the chain.
                Pain002StatusCollection listPain002StatusCollection = Pain002Status.GetByCLevel(KindOfDB.UserData, pain001CLevel.Pain001CLevelId.Value);
                // count of "installed Files"
                int painFiles = 0;

                // Select Pain File destination
                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                folderBrowserDialog.Description = Pain.SelectPainFolder;

                // A cancelled folder dialog exports nothing and shows no message.
                if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Folder to save Pain001 and Pain002 Files
                    string sPainPath = folderBrowserDialog.SelectedPath;

                    // #3211 Save Pain001 file to path <folder>
                    SavePainFile(sPainPath, "Pain001.xml", pain001File.XmlData);

                    // #3211 Save all Pain002 files to path <folder>
                    if (listPain002StatusCollection != null && listPain002StatusCollection.Count > 0)
                    {
                        foreach (Pain002Status pain002Status in listPain002StatusCollection)
                        {
                            // Only entries that reference a pain002 file are saved and counted, so
                            // the count excludes Pain001.xml.
                            if (pain002Status.Pain002FileId.HasValue)
                            {
                                painFiles = painFiles + 1;

                                // #3211 Save Pain002 file to path <folder>
                                Pain002File pain002File = Pain002File.Get(KindOfDB.UserData, pain002Status.Pain002FileId.Value);
                                DateTime created = pain002Status.StatusCreated.Value;
                                DateTime received = pain002Status.StatusReceived.Value;
                                string pain002Filename = string.Format("Pain002 - Created {0} - Received {1}.xml",
                                    (created.ToShortDateString() + "  " + created.ToShortTimeString()),
                                    (received.ToShortDateString() + "  " + received.ToShortTimeString())
                                    );
                                // Time strings contain ':' in many cultures, and that character is
                                // not allowed in Windows file names, so it is replaced by '.'.
                                pain002Filename = pain002Filename.Replace(':', '.');

                                SavePainFile(sPainPath, pain002Filename, pain002File.XmlData);
                            }
                        }
                    }

                    // #3211 Save additional information
                    SavePainFileInfo(sPainPath, "PainInfo.txt", payment, pain001File, pain001BLevel,
                        pain001CLevel, listPain002StatusCollection);


                    // Info Message
                    string msg = string.Format(Pain.PainFilesSaved, painFiles, sPainPath);
                    // The message reports the number of pain002 files and the folder; write errors
                    // were only logged.
                    MessageBox.Show(this, msg);
                }

            }
            else
            {
                MessageBox.Show(this, Pain.ErrorNoPain001);
            }
        }

        // #3211 Save additional information
        private void SavePainFileInfo(string painPath, string painFileName,
            Payment payment, Pain001File pain001File, Pain001BLevel pain001BLevel,
            Pain001CLevel pain001CLevel, Pain002StatusCollection pain002StatusCollection)

        {
            // Writes a readable summary of the payment, the three pain levels and the status
            // entries, using "[null]" for missing values.
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Format("Payment Pain001\r\n"));
            sb.Append(string.Format("   ValnerelClearingNo: {0}\r\n", pain001File.ValnerelClearingNo ?? "[null]"));
            sb.Append(string.Format("   Currency: {0}\r\n", pain001CLevel.Currency ?? "[null]"));
            sb.Append(string.Format("   Amount:   {0}\r\n", pain001CLevel.Amount.HasValue ? pain001CLevel.Amount.ToString() : "[null]"));
            sb.Append(string.Format("   Pain001FileId (database): {0}\r\n", pain001File.Pain001FileId.HasValue ? pain001File.Pain001FileId.ToString() : "[null]"));
            // The payment may be null, so both the row and its flag are checked before printing.
            sb.Append(string.Format("   SELLAZAStatusFlag (database): {0}\r\n", (payment == null || !payment.SELLAZAStatusFlag.HasValue) ? "[null]" : payment.SELLAZAStatusFlag.ToString()));
            sb.Append(string.Format("\r\n"));

            sb.Append(string.Format("A-Level\r\n"));
            sb.Append(string.Format("   MsgId: {0}\r\n", pain001File.MsgId ?? "[null]"));
            sb.Append(string.Format("\r\n"));

            sb.Append(string.Format("B-Level\r\n"));
            sb.Append(string.Format("   PmtInfId: {0}\r\n", pain001BLevel.PmtInfId ?? "[null]"));
            sb.Append(string.Format("   Pain001BLevelId (database): {0}\r\n", pain001BLevel.Pain001BLevelId.HasValue ? pain001BLevel.Pain001BLevelId.ToString() : "[null]"));
            sb.Append(string.Format("\r\n"));

            sb.Append(string.Format("C-Level\r\n"));
            sb.Append(string.Format("   InstrId: {0}\r\n", pain001CLevel.InstrId ?? "[null]"));
            sb.Append(string.Format("   EndToEndId: {0}\r\n", pain001CLevel.EndToEndId ?? "[null]"));
            sb.Append(string.Format("   CdtrRefInf: {0}\r\n", pain001CLevel.CdtrRefInf ?? "[null]"));
            sb.Append(string.Format("   Pain001CLevelId (database): {0}\r\n", pain001CLevel.Pain001CLevelId.HasValue ? pain001CLevel.Pain001CLevelId.ToString() : "[null]"));
            sb.Append(string.Format("\r\n\r\n"));

            sb.Append(string.Format("Pain002Status\r\n"));
            // One block per status entry with its database id and file id.
            foreach (Pain002Status pain002Status in pain002StatusCollection)
            {
                sb.Append(string.Format("   Pain002StatusId (database): {0}\r\n", pain002Status.Pain002StatusId.HasValue ? pain002Status.Pain002StatusId.ToString() : "[null]"));
                sb.Append(string.Format("   Pain002FileId (database): {0}\r\n", pain002Status.Pain002FileId.HasValue ? pain002Status.Pain002FileId.ToString() : "[null]"));
                sb.Append(string.Format("\r\n"));
            }


            string text = sb.ToString();
            string fileNamePath = System.IO.Path.Combine(painPath, painFileName);

            try
            {
                // Encoding.Unicode writes UTF-16 with a byte-order mark.
                System.IO.File.WriteAllText(fileNamePath, text, System.Text.Encoding.Unicode);
            }
            catch (Exception e)
            {
                string errorText = string.Format("Could not write file \"{0}\"", fileNamePath);
                // Write failures are logged at FATAL and not shown; btnPain_Click still reports
                // success.
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.FATAL, LogManager.LogType.LOG, errorText, e);
            }
        }

        // #3211 Save data to folder
        private void SavePainFile(string painPath, string painFileName, byte[] painFileContent)
        {
            // Joins the chosen folder with the file name and writes the raw bytes.
            string fileNamePath = System.IO.Path.Combine(painPath, painFileName);
            try
            {
                // WriteAllBytes replaces an existing file of the same name; failures are only
                // logged, so the export continues with the next file.
                System.IO.File.WriteAllBytes(fileNamePath, painFileContent);
            }
            catch (Exception e)
            {
                string errorText = string.Format("Could not write file \"{0}\"", fileNamePath);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.FATAL, LogManager.LogType.LOG, errorText, e);
            }
        }
        #endregion
	}
}
