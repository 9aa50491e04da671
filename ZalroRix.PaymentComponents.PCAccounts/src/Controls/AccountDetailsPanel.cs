/*
 * A WinForms control that shows one account's statement entries or ESR entries under a title bar,
 * or search results when several accounts are passed. RefreshStatements is the central path: it
 * decides which of the three child panels is visible, builds the title caption from the account
 * number, description, holder and balance, and has only the visible panel load data. The two radio
 * buttons in the title select the view, and their CheckedChanged handlers call RefreshStatements
 * again with the cached account arguments. HandleCommand and ConfigureEsr post commands
 * asynchronously to a child panel or to ListPanel. ListPanel must be assigned before
 * RefreshStatements or ConfigureEsr runs.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalUserData.Extensions;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.GUI.Controls.NavigationPane;
using ZalroRix.PaymentComponents.PCAccounts.Controls;
using SELLAZA.CoreLib;
using System.Web;
using System.Xml.Linq;

namespace ZalroRix.PaymentComponents.PCAccounts.Controls
{
	public class AccountDetailsPanel : UserControl
	{
        /// <summary>
        /// accountId through accountESR cache the arguments of the last single-account
        /// RefreshStatements call, so that the radio handlers can replay that call when the view is
        /// switched.
        /// </summary>
        private Guid accountId = Guid.Empty;
        private string accountName = string.Empty;
        private string accountDesc = string.Empty;
        private string accountHolder = string.Empty;
        private string accountESR = string.Empty;
        private DateTime statementFrom = DateTime.MinValue;
        private DateTime statementTo = DateTime.MinValue;
        private AccountListPanel listPanel;
        private readonly StatementFilter statementFilter;
        /// <summary>
        /// One-shot flag: when set, the next radioButton1_CheckedChanged clears it and returns
        /// without refreshing.
        /// </summary>
        private bool vetoRadioButton1CheckedChanged;
        private IContainer components;
        private ZalroRix.Shared.GUI.Controls.Panels.PanelTitle panelTitle1;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private AccountStatementPanel accountStatementPanel1;
        private AccountESRPanel accountESRPanel1;
        private AccountSearchPanel accountSearchPanel1;
        /// <summary>
        /// Raised again for this control's subscribers whenever the ESR child panel raises its own
        /// transfer events.
        /// </summary>
        public event AccountViewTranferStartedHandler AccountTransferStarted;
        public event AccountViewTranferStoppedHandler AccountTransferStopped;
        public AccountESRPanel AccountESRPanel { get { return accountESRPanel1; } }
        public AccountListPanel ListPanel { get { return listPanel; } set { listPanel = value; } }
        public AccountSearchPanel SearchPanel { get { return accountSearchPanel1; } }
        public ZalroRix.Shared.GUI.Controls.Panels.PanelTitle PanelTitle { get { return panelTitle1; } }
        /// <summary>
        /// These four counts are read straight from the statement panel or the ESR panel, whichever
        /// is named, regardless of which one is currently visible.
        /// </summary>
        public int SelectedStatementsCount { get { return accountStatementPanel1.SelectedCount; } }
        public int StatementsCount { get { return accountStatementPanel1.ItemCount; } }
        public int SelectedEsrCount { get { return accountESRPanel1.SelectedCount; } }
        public int EsrCount { get { return accountESRPanel1.ItemCount; } }
        public StatementFilter DetailFilter { get { return statementFilter; } }
        public DateTime StatementFrom { get { return statementFrom; } set { statementFrom = value; } }
        public DateTime StatementTo { get { return statementTo; } set { statementTo = value; } }

        /// <summary>
        /// ParentPanel is assigned after InitializeComponent, because InitializeComponent sets it
        /// to null on both child panels.
        /// </summary>
        public AccountDetailsPanel()
            : base()
        {
            InitializeComponent();

            panelTitle1.Caption = Strings.String7;
            panelTitle1.MainTitle = false;

            // Both radios share one 8-point font that uses the system dialog font's family.
            Font radioFont = new Font(SystemFonts.DialogFont.Name, 8F, FontStyle.Regular);
            radioButton1.Font = radioFont;
            radioButton2.Font = radioFont;

            this.accountStatementPanel1.ParentPanel = this;
            this.accountSearchPanel1.ParentPanel = this;

            this.statementFilter = new StatementFilter();
        }

        /// <summary>
        /// RefreshStatements sets this value for each account, and it stays false when the account
        /// has neither ESR info nor a QRIban.
        /// </summary>
        public bool EsrPanelEnabled { get { return this.radioButton2.Enabled; } }

        public AccountStatementPanel AccountStatementPanel { get { return accountStatementPanel1; } }

        public void UpdateEsrStatements()
        {
            // If the radio was not already checked, its CheckedChanged handler refreshes into the
            // ESR view, so HandleCommand below routes ESRUPDATE to the ESR panel.
            this.radioButton2.Checked = true;

            this.HandleCommand("ESRUPDATE");
        }

        public void ConfigureEsr()
        {
            // Unlike HandleCommand, this posts ESRCONFIG to ListPanel, not to a child panel.
            // BeginInvoke needs this control's window handle to exist.
            this.BeginInvoke(new AccountStatementPanel.HandleCommandDelegate(this.ListPanel.HandleCommand), new object[] { "ESRCONFIG" });
        }

        /// <summary>
        /// acct, desc and holder have their Length read in the single-account path, so they must
        /// not be null there. A null id array or a one-element array selects the single-account
        /// view.
        /// </summary>
        public void RefreshStatements(Guid[] paramAccountId, string acct, string desc, string holder, string esrInfo)
        {
            // With more than one id the radios are hidden and unchecked, and the search panel
            // takes over. Unchecking does not refresh, because both CheckedChanged handlers act
            // only when a radio becomes checked.
            if (paramAccountId != null && paramAccountId.Length > 1)
            {
                this.radioButton1.Checked = false;
                this.radioButton2.Checked = false;
                this.radioButton1.Visible = false;
                this.radioButton2.Visible = false;
                this.accountStatementPanel1.Visible = !this.radioButton1.Checked;
                this.accountESRPanel1.Visible = !this.radioButton2.Checked;
                this.accountSearchPanel1.Visible = true;
                this.listPanel.menuBewegungen.Enabled = false;
                this.listPanel.menuZahlungseingaenge.Enabled = false;
                // The radios are hidden here, so the caption starts where the first radio would
                // be.
                this.panelTitle1.LeftMargin = this.radioButton1.Location.X;
                this.panelTitle1.Caption = Strings.String172;

                this.accountSearchPanel1.RefreshStatements(paramAccountId);
            }
            else
            {
                // The radios are shown only when the FtStatementAndEsr feature is enabled. In that
                // case the caption starts to the right of the second radio so that the two do not
                // overlap.
                var statementAndEsr = UserContext.Instance.IsEnabled(Feature.FtStatementAndEsr);
                this.radioButton1.Visible = statementAndEsr;
                this.radioButton2.Visible = statementAndEsr;
                if (statementAndEsr)
                {
                    this.panelTitle1.LeftMargin = this.radioButton2.Location.X + this.radioButton2.Size.Width;
                }
                else
                {
                    this.panelTitle1.LeftMargin = this.radioButton1.Location.X;
                }

                if (paramAccountId == null)
                {
                    this.accountId = Guid.Empty;
                }
                else
                {
                    this.accountId = paramAccountId[0];
                }
                this.accountName = acct;
                this.accountDesc = desc;
                this.accountHolder = holder;
                this.accountESR = esrInfo;

                // The ESR view is allowed only when esrInfo is non-empty or the loaded account has
                // a QRIban. Otherwise the statement view is forced. If that flips radioButton1
                // from unchecked to checked, its handler re-enters RefreshStatements with the
                // fields cached just above, and this call then continues afterwards.
                if (UserContext.Instance.IsEnabled(Feature.FtStatementAndEsr))
                {
                    Account acc;
                    if (paramAccountId != null && paramAccountId.Length == 1)
                    {
                        acc = Account.GetAccount(KindOfDB.ucDB, paramAccountId[0]);
                    }
                    else
                    {
                        acc = null;
                    }

                    if (!string.IsNullOrEmpty(esrInfo) || acc != null && !string.IsNullOrEmpty(acc.QRIban))
                    {
                        this.radioButton2.Enabled = true;
                    }
                    else
                    {
                        this.radioButton1.Checked = true;
                        this.radioButton2.Enabled = false;
                    }
                }
                else
                {
                    // With the feature off the radios are hidden and the statement view is forced.
                    this.radioButton1.Checked = true;
                    this.radioButton2.Enabled = true;
                }

                // Ensures that one view is always selected, for example after search mode has
                // unchecked both radios.
                if (!this.radioButton1.Checked && !this.radioButton2.Checked)
                {
                    this.radioButton1.Checked = true;
                }

                // The caption prefix depends on the chosen view: String8 for statements, String36
                // for ESR.
                string fixedText = this.radioButton1.Checked ? Strings.String8 : Strings.String36;
                string actLongText = string.Empty;

                Account account;
                if (paramAccountId != null && paramAccountId.Length == 1)
                {
                    account = Account.GetAccount(KindOfDB.ucDB, paramAccountId[0]);
                }
                else
                {
                    account = null;
                }

                // Reads AccountBalanceTotal from this type's resources. The balance text defaults
                // to "<label>: 0.00" when no account was loaded or its Currency is null.
                var resourceManager = new System.Resources.ResourceManager(typeof(AccountDetailsPanel));

                string balanceText = String.Format("{0}{1} {2}", resourceManager.GetString("AccountBalanceTotal"), ":",
                    "0.00");

                if (account != null && account.Currency != null)
                {
                    // Currency and Balance are written with their default ToString. A null Balance
                    // is shown as 0.00.
                    if (account.Balance.HasValue)
                    {
                        balanceText = String.Format("{0}{1} {2} {3}", resourceManager.GetString("AccountBalanceTotal"),
                            ":", account.Currency, account.Balance.ToString());
                    }
                    else
                    {
                        balanceText = String.Format("{0}{1} {2} {3}", resourceManager.GetString("AccountBalanceTotal"),
                            ":", account.Currency, "0.00");
                    }
                }

                // An IBAN is reformatted for display. Otherwise, if the account type for accountId
                // is Postomat, ESRFunc.DisplayFormatPK is used. Any other number is shown
                // unchanged.
                if (acct.Length > 0)
                {
                    actLongText = acct;

                    if (IBANFunc.IsIBAN(acct) == IBANType.IBAN)
                    {
                        actLongText = IBANFunc.DisplayFormat(acct);
                    }
                    else if (Account.GetTypeFromID(accountId) == DebitAccountType.Postomat)
                    {
                        actLongText = ESRFunc.DisplayFormatPK(acct);
                    }
                    // Caption shapes, with three spaces before the balance: "prefix number
                    // balance", "prefix number (holder)   balance", "prefix number (desc)
                    // balance" or "prefix number (desc - holder)   balance".
                    if (desc.Length == 0 && holder.Length == 0)
                    {
                        this.panelTitle1.Caption = String.Format("{0} {1}   {2}", fixedText, actLongText, balanceText);
                    }
                    else if (desc.Length == 0)
                    {
                        this.panelTitle1.Caption = String.Format("{0} {1} ({2})   {3}", fixedText, actLongText, holder,
                            balanceText);
                    }
                    else if (holder.Length == 0)
                    {
                        this.panelTitle1.Caption = String.Format("{0} {1} ({2})   {3}", fixedText, actLongText, desc,
                            balanceText);
                    }
                    else
                    {
                        this.panelTitle1.Caption = String.Format("{0} {1} ({2} - {3})   {4}", fixedText, actLongText,
                            desc, holder, balanceText);
                    }
                }
                else
                {
                    // With no account number, a generic view title replaces the number and the
                    // balance.
                    this.panelTitle1.Caption = this.radioButton1.Checked ? Strings.String7 : Strings.String37;
                }
                // Panel visibility and the list panel's menuBewegungen and menuZahlungseingaenge
                // items follow the checked radio, and the search panel is hidden.
                this.accountStatementPanel1.Visible = this.radioButton1.Checked;
                this.accountESRPanel1.Visible = this.radioButton2.Checked;
                this.accountSearchPanel1.Visible = false;
                this.listPanel.menuBewegungen.Enabled = this.radioButton1.Checked;
                this.listPanel.menuZahlungseingaenge.Enabled = this.radioButton2.Checked;

                // Only the visible panel loads entries. The hidden panel just receives AccountId.
                if (this.radioButton2.Checked)
                {
                    this.accountESRPanel1.RefreshStatements(accountId, actLongText, desc, holder);
                    this.accountStatementPanel1.AccountId = accountId;
                }
                else
                {
                    this.accountStatementPanel1.RefreshStatements(accountId, actLongText, desc, holder);
                    this.accountESRPanel1.AccountId = accountId;
                }
                
            }
        }

        /// <summary>
        /// Posts the command through BeginInvoke to the statement panel or the ESR panel, depending
        /// on the checked radio. In search mode neither radio is checked, so the command is
        /// dropped. The ESR panel's HandleCommand is wrapped in AccountStatementPanel's delegate
        /// type.
        /// </summary>
        public void HandleCommand(string cmdName)
        {
            if (this.radioButton1.Checked)
            {
                this.BeginInvoke(new AccountStatementPanel.HandleCommandDelegate(this.accountStatementPanel1.HandleCommand), new object[] { cmdName });
            }
            else if (this.radioButton2.Checked)
            {
                this.BeginInvoke(new AccountStatementPanel.HandleCommandDelegate(this.accountESRPanel1.HandleCommand), new object[] { cmdName });
            }
        }

        private void AccountDetailsPanel_Load(object sender, EventArgs e)
        {
            // Places the second radio 5 pixels right of the first on the same row and starts the
            // caption after it. When the feature is off, both radios are hidden.
            if (UserContext.Instance.IsEnabled(Feature.FtStatementAndEsr))
            {
                this.radioButton2.Location = new Point(this.radioButton1.Location.X + this.radioButton1.Width + 5, this.radioButton1.Location.Y);
                this.panelTitle1.LeftMargin = this.radioButton2.Location.X + this.radioButton2.Size.Width;
            }
            else
            {
                this.radioButton1.Visible = false;
                this.radioButton2.Visible = false;
                this.panelTitle1.LeftMargin = this.radioButton1.Location.X;
            }
            // All three child panels fill the area left beside the title, so whichever one is
            // visible takes that whole space.
            this.accountStatementPanel1.Dock = DockStyle.Fill;
            this.accountESRPanel1.Dock = DockStyle.Fill;
            this.accountSearchPanel1.Dock = DockStyle.Fill;
        }

        private void radioButton12_Paint(object sender, PaintEventArgs e)
        {
            // On each paint, both radios take the navigation bar's text colour.
            // UserContext.Instance.NavigateBar must be a NavigateBar, or the cast throws.
            if (!Utilities.DesignMode())
            {
                radioButton1.ForeColor = ((NavigateBar)UserContext.Instance.NavigateBar).NavigateBarColorTable.TextColor;
                radioButton2.ForeColor = ((NavigateBar)UserContext.Instance.NavigateBar).NavigateBarColorTable.TextColor;
            }
        }

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            if (this.vetoRadioButton1CheckedChanged)
            {
                this.vetoRadioButton1CheckedChanged = false;
                return;
            }
            // Replays the cached arguments as a one-element array, so this always takes the
            // single-account path. When nothing was cached, that element is Guid.Empty.
            if (this.radioButton1.Checked)
            {
                this.RefreshStatements(new Guid[] { accountId }, accountName, accountDesc, accountHolder, accountESR);
            }
        }

        private void accountESRPanel1_AccountTransferStarted()
        {
            // The null check skips raising when nothing is subscribed.
            if (this.AccountTransferStarted != null)
            {
                this.AccountTransferStarted();
            }
        }

        private void accountESRPanel1_AccountTransferStopped()
        {
            if (this.AccountTransferStopped != null)
            {
                this.AccountTransferStopped();
            }
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            // When the feature is off, the veto flag is set before radioButton1 is checked again.
            // Checking it unchecks radioButton2, since both radios share panelTitle1, and the flag
            // stops radioButton1's handler from refreshing.
            if (this.radioButton2.Checked)
            {
                if (UserContext.Instance.IsEnabled(Feature.FtStatementAndEsr))
                {
                    this.RefreshStatements(new Guid[] { accountId }, accountName, accountDesc, accountHolder, accountESR);
                }
                else
                {
                    MessageBox.Show("Feature nicht unterstützt");
                    this.vetoRadioButton1CheckedChanged = true;
                    this.radioButton1.Checked = true;
                }
            }
        }

        /// <summary>
        /// Static passthrough to AccountExtensions.GetNumberAsDisplayText with the same arguments.
        /// </summary>
        public static string AccountDisplayFormat(string number, string propNumber, string bc, int type)
        {
            return AccountExtensions.GetNumberAsDisplayText(number, propNumber, bc, type);
        }

        protected override void Dispose(bool disposing)
        {
            // components is only disposed when it is non-null and disposal is explicit.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// radioButton1 starts checked, so the statement view is the default. Both radios are
        /// children of panelTitle1, which makes them one mutually exclusive group.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AccountDetailsPanel));
            this.panelTitle1 = new ZalroRix.Shared.GUI.Controls.Panels.PanelTitle();
            this.radioButton2 = new RadioButton();
            this.radioButton1 = new RadioButton();
            this.accountStatementPanel1 = new AccountStatementPanel();
            this.accountESRPanel1 = new AccountESRPanel();
            this.accountSearchPanel1 = new AccountSearchPanel();
            this.panelTitle1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTitle1
            // 
            this.panelTitle1.Caption = "";
            this.panelTitle1.Controls.Add(this.radioButton2);
            this.panelTitle1.Controls.Add(this.radioButton1);
            resources.ApplyResources(this.panelTitle1, "panelTitle1");
            this.panelTitle1.DrawBorder = true;
            this.panelTitle1.LeftMargin = 8;
            this.panelTitle1.MainTitle = false;
            this.panelTitle1.Name = "panelTitle1";
            this.panelTitle1.TabStop = false;
            // 
            // radioButton2
            // 
            resources.ApplyResources(this.radioButton2, "radioButton2");
            this.radioButton2.BackColor = Color.Transparent;
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.UseVisualStyleBackColor = false;
            this.radioButton2.Paint += new PaintEventHandler(this.radioButton12_Paint);
            this.radioButton2.CheckedChanged += new EventHandler(this.radioButton2_CheckedChanged);
            // 
            // radioButton1
            // 
            resources.ApplyResources(this.radioButton1, "radioButton1");
            this.radioButton1.BackColor = Color.Transparent;
            this.radioButton1.Checked = true;
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.TabStop = true;
            this.radioButton1.UseVisualStyleBackColor = false;
            this.radioButton1.Paint += new PaintEventHandler(this.radioButton12_Paint);
            this.radioButton1.CheckedChanged += new EventHandler(this.radioButton1_CheckedChanged);
            // 
            // accountStatementPanel1
            // 
            this.accountStatementPanel1.AccountId = new Guid("00000000-0000-0000-0000-000000000000");
            resources.ApplyResources(this.accountStatementPanel1, "accountStatementPanel1");
            this.accountStatementPanel1.Name = "accountStatementPanel1";
            this.accountStatementPanel1.ParentPanel = null;
            // 
            // accountESRPanel1
            // 
            this.accountESRPanel1.AccountId = new Guid("00000000-0000-0000-0000-000000000000");
            resources.ApplyResources(this.accountESRPanel1, "accountESRPanel1");
            this.accountESRPanel1.Name = "accountESRPanel1";
            this.accountESRPanel1.AccountTransferStarted += new AccountViewTranferStartedHandler(this.accountESRPanel1_AccountTransferStarted);
            this.accountESRPanel1.AccountTransferStopped += new AccountViewTranferStoppedHandler(this.accountESRPanel1_AccountTransferStopped);
            // 
            // accountSearchPanel1
            // 
            resources.ApplyResources(this.accountSearchPanel1, "accountSearchPanel1");
            this.accountSearchPanel1.Name = "accountSearchPanel1";
            this.accountSearchPanel1.ParentPanel = null;
            // 
            // AccountDetailsPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.accountSearchPanel1);
            this.Controls.Add(this.accountESRPanel1);
            this.Controls.Add(this.accountStatementPanel1);
            this.Controls.Add(this.panelTitle1);
            this.Name = "AccountDetailsPanel";
            this.Load += new EventHandler(this.AccountDetailsPanel_Load);
            this.panelTitle1.ResumeLayout(false);
            this.panelTitle1.PerformLayout();
            this.ResumeLayout(false);
        }
	}
}
