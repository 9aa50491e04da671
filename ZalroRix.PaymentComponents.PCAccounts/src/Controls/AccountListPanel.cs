using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.PaymentComponents.PCAccounts.Classes;
using ZalroRix.PaymentComponents.PCAccounts.Forms;
using ZalroRix.PaymentComponents.PCAccounts.Managers;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Extensions;
using ZalroRix.Shared.Core.LockAreas;
using ZalroRix.Shared.Core.Locking;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalUserData.Extensions;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.Printing.Forms;
using SELLAZA.CoreLib;
using ImportExport = ZalroRix.Shared.FinancialBusinessFunctions.ImportExport;

namespace ZalroRix.PaymentComponents.PCAccounts.Controls
{
    /// <summary>
    ///     Account overview interface
    /// </summary>
    public class AccountListPanel : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Signature matching HandleCommand, so that BeginInvoke can queue a command string on the
        /// UI message loop. The click handler then returns before the command itself runs.
        /// </summary>
        public delegate void HandleCommandDelegate(string strCommand);

        #region Events

        /// <summary>
        /// Only InvokeAccountTransferStarted raises this, because a C# event can be invoked only
        /// inside its own class. Other classes in the assembly reach it through that internal
        /// method.
        /// </summary>
        public event AccountViewTranferStartedHandler AccountTransferStarted;
        /// <summary>
        /// Raised only through InvokeAccountTransferStopped, the counterpart of the started event
        /// above.
        /// </summary>
        public event AccountViewTranferStoppedHandler AccountTransferStopped;
        /// <summary>
        /// Raised from Timer2_Tick once the selection has settled. The arguments are the selected
        /// ids, then number, description, holder line and ESR info. The texts are filled only when
        /// exactly one account is selected, and are empty strings otherwise.
        /// </summary>
        public event AccountListSelectionChangedHandler AccountListSelectionChanged;

        #endregion

        #region Fields

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        /// <summary>
        /// Debounce timer with the 200 ms interval set in InitializeComponent. SelectedIndexChanged
        /// restarts it, and Timer2_Tick stops it before it reports the selection, so a burst of
        /// changes produces one report.
        /// </summary>
        private System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.ToolStripMenuItem CEDIT;
        private System.Windows.Forms.ToolStripMenuItem CDELETE;
        private ZalroRix.Shared.GUI.Controls.Panels.PanelTitle panelTitle1;
        /// <summary>
        /// Small-icon list, also handed to LLAccounts for printing and design. The account column's
        /// ImageGetter picks its entries by index 0 to 4.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// The bound list control. After a load its DataSource is a VWAccountCollection, and
        /// several handlers cast the data source and every RowObject back to those types.
        /// </summary>
        private ZalroRix.PaymentComponents.PCAccounts.Classes.AccountDataListView listViewDataSet;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnAccount;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnBC;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnName;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnOwner;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnCurrency;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnSaldo;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnLastUpdate;
        /// <summary>
        /// Large-icon list used by the list control when the view is LargeIcon.
        /// </summary>
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.ToolStripMenuItem CADD;
        /// <summary>
        /// Public so the host can place it. The constructor removes it from this control's
        /// Controls.
        /// </summary>
        public System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton TADD;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton TEDIT;
        private System.Windows.Forms.ToolStripButton TDELETE;
        private System.Windows.Forms.ToolStripMenuItem TListePrinter;
        private System.Windows.Forms.ToolStripMenuItem TListePreview;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem TListePDF;
        private System.Windows.Forms.ToolStripMenuItem TListeHTML;
        private System.Windows.Forms.ToolStripDropDownButton TExport;
        private System.Windows.Forms.ToolStripMenuItem TListeExcel;
        private System.Windows.Forms.ToolStripMenuItem TListeCSV;
        private System.Windows.Forms.ToolStripButton TListeUpdate;
        private System.Windows.Forms.ToolStripDropDownButton TVIEW;
        private System.Windows.Forms.ToolStripMenuItem TVIEW_SYMBOLS;
        private System.Windows.Forms.ToolStripMenuItem TVIEW_SMALLSYMBOLS;
        private System.Windows.Forms.ToolStripMenuItem TVIEW_DETAILS;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem TSORT;
        private System.Windows.Forms.ToolStripMenuItem TVIEW_ACCOUNT;
        private System.Windows.Forms.ToolStripMenuItem TVIEW_NAME;
        private System.Windows.Forms.ToolStripMenuItem TVIEW_OWNER;
        private System.Windows.Forms.ToolStripMenuItem TVIEW_CURRENCY;
        private System.Windows.Forms.ToolStripMenuItem TVIEW_SALDO;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem TVIEW_GROUPS;
        private System.Windows.Forms.SaveFileDialog saveFileDialogExcel;
        private System.Windows.Forms.SaveFileDialog saveFileDialogCSV;
        /// <summary>
        /// Public for the same reason as toolStrip1. Hosts reach its top-level items through
        /// GetMenuStripItem and put them back through RestoreMenuItem.
        /// </summary>
        public System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem PCMenu1;
        private System.Windows.Forms.ToolStripMenuItem MADD;
        private System.Windows.Forms.ToolStripMenuItem MEDIT;
        private System.Windows.Forms.ToolStripMenuItem MDELETE;
        private System.Windows.Forms.ToolStripMenuItem MDOWNLOAD;
        private System.Windows.Forms.ToolStripMenuItem PCMenu3;
        private System.Windows.Forms.ToolStripMenuItem MVIEW_SYMBOLS;
        private System.Windows.Forms.ToolStripMenuItem MVIEW_SMALL;
        private System.Windows.Forms.ToolStripMenuItem MVIEW_DETAILS;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem symboleAnordnenNachToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem MVIEW_ACCOUNT;
        private System.Windows.Forms.ToolStripMenuItem MVIEW_NAME;
        private System.Windows.Forms.ToolStripMenuItem MVIEW_OWNER;
        private System.Windows.Forms.ToolStripMenuItem MVIEW_CURRENCY;
        private System.Windows.Forms.ToolStripMenuItem MVIEW_SALDO;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem MVIEW_GROUPS;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripMenuItem MListePrint;
        private System.Windows.Forms.ToolStripMenuItem MListePrinter;
        private System.Windows.Forms.ToolStripMenuItem MListePreview;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem MListePrintPDF;
        private System.Windows.Forms.ToolStripMenuItem MListePrintHTML;
        private System.Windows.Forms.ToolStripMenuItem MListeExport;
        private System.Windows.Forms.ToolStripMenuItem MListeExcel;
        private System.Windows.Forms.ToolStripMenuItem MListeCSV;
        /// <summary>
        /// Split button whose Tag holds the last chosen print output. TPrint_ButtonClick replays
        /// that Tag as a command when the button part is clicked.
        /// </summary>
        public System.Windows.Forms.ToolStripSplitButton TPrint;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnType;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnESRInfo;
        private System.Windows.Forms.ToolStripMenuItem PCMenu2;
        private System.Windows.Forms.ToolStripMenuItem MStatementsExport;
        private System.Windows.Forms.ToolStripMenuItem MStatementsExcel;
        private System.Windows.Forms.ToolStripMenuItem MStatementsCSV;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem ZStatementsPrinter;
        private System.Windows.Forms.ToolStripMenuItem ZStatementsPreview;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem ZStatementsPDF;
        private System.Windows.Forms.ToolStripMenuItem ZStatementsHTML;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem originaldateiSpeichernUnterToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem menuBewegungen;
        public System.Windows.Forms.ToolStripMenuItem menuZahlungseingaenge;
        private System.Windows.Forms.ToolStripMenuItem downloadZahlungseingängeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnBankName;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvActiv;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        private System.Windows.Forms.ToolStripMenuItem CINACTIVE;
        public System.Windows.Forms.ToolStripMenuItem mnRoules;
        public System.Windows.Forms.ToolStripMenuItem mnNew;
        public System.Windows.Forms.ToolStripMenuItem mnEdit;
        public System.Windows.Forms.ToolStripMenuItem mnDelete;
        public System.Windows.Forms.ToolStripSeparator mnSeparator1;
        private System.Windows.Forms.ToolStripMenuItem CTOGGLESTATE;
        private System.Windows.Forms.ToolStripMenuItem tLLDesign1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
        /// <summary>
        /// List &amp; Label component passed to LLAccounts for both printing and template design.
        /// </summary>
        private combit.Reporting.ListLabel listLabel1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripButton TEsrUpdate;
        private System.Windows.Forms.ToolStripMenuItem CESRCONFIG;
        private System.Windows.Forms.ToolStripButton tSearchStatement;
        private System.Windows.Forms.ToolStripMenuItem druckenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MStatementsPrint;
        private System.Windows.Forms.ToolStripMenuItem MStatementsPrinter;
        private System.Windows.Forms.ToolStripMenuItem MStatementsPreview;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolStripMenuItem MStatementsPDF;
        private System.Windows.Forms.ToolStripMenuItem MStatementsHTML;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator18;
        private System.Windows.Forms.ToolStripMenuItem druckvorlageGestaltenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnSlipsPrint;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem MSlipsPDF;
        private System.Windows.Forms.ToolStripMenuItem MSlipsHTML;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
        private System.Windows.Forms.ToolStripMenuItem konsistenzÜberprüfenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuStrip1Mt940Import;
        private System.Windows.Forms.ToolStripMenuItem mnCategories;
        private System.Windows.Forms.ToolStripButton tbBalance;
        private System.Windows.Forms.ToolStripMenuItem aktualisierenToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator19;
        private System.Windows.Forms.ToolStripMenuItem MVIEW_LIST;
        private System.Windows.Forms.ToolStripButton TAccountTransfer;
        /// <summary>
        /// Container that owns the context menu, image lists, timer and List &amp; Label component
        /// created in InitializeComponent. Dispose disposes it.
        /// </summary>
        private System.ComponentModel.IContainer components;
    /// <summary>
    /// Companion panel for statements. It receives forwarded commands and supplies the statement
    /// and ESR counts that HandleEnablesStatements reads, so it has to be assigned before those
    /// menus or commands are used.
    /// </summary>
    private AccountDetailsPanel detailsPanel;
    /// <summary>
    /// Becomes true when PopulateDataListView starts a load. RefreshList sets it back to false
    /// while the list is hidden, so the next VisibleChanged loads again.
    /// </summary>
    private bool listInitialized;
    /// <summary>
    /// Written only by MissingSomething, which resets this flag and missingCashAccount to false
    /// before counting accounts.
    /// </summary>
    private bool missingAnyAccount;
    private bool missingCashAccount;
    /// <summary>
    /// Once true, MissingSomething returns at once. Nothing in this class sets it back to false.
    /// </summary>
    private bool MissingAskedBefore;
    /// <summary>
    /// Mandator id for which the missing-account check last ran. It starts at 0, and VisibleChanged
    /// and PCComponentSwitched compare it with the current mandator so that a switch leads to a new
    /// check.
    /// </summary>
    private int lastMandatorId;
    /// <summary>
    /// Lock on the account list area, held during add, edit, delete and MT940 import. It is null
    /// whenever none of these is running.
    /// </summary>
    private Lock lockAccountManagement;

        /// <summary>
        /// Plain get and set. The host assigns the details panel here, and every forwarding handler
        /// reads it.
        /// </summary>
        public AccountDetailsPanel DetailsPanel
        {
            get { return detailsPanel; }
            set { detailsPanel = value; }
        }

        /// <summary>
        /// Exposes the list control to other classes in the assembly without a copy.
        /// </summary>
        internal AccountDataListView AccountDataListView
        {
            get { return listViewDataSet; }
        }

        #endregion Properties 

        #region Constructors 

        public AccountListPanel()
        {
            // Creates every control and wires the event handlers, so it has to run before any
            // control is touched below.
            InitializeComponent();

            // The title caption comes from the resource strings. MainTitle is set again here,
            // although the same value is also set in InitializeComponent.
            panelTitle1.Caption = Strings.String6;
            panelTitle1.MainTitle = true;

            // Both strips are detached from the panel, because the host places them itself through
            // GetToolStrip and GetMenuStripItem.
            this.Controls.Remove(toolStrip1);
            this.Controls.Remove(menuStrip1);

            // Runs before any load is possible. PopulateDataListView binds nothing while the list
            // still has zero columns.
            listViewDataSet.InitializeColumns();
            // A PopulateListView request from the list control leads to a full reload with no
            // preferred account.
            listViewDataSet.PopulateListView += ListViewDataSet_PopulateListView;
            // The list's KeyDown is handled here for F5.
            listViewDataSet.KeyDown += ListViewDataSet_KeyDown;

            // These six static subscriptions are removed again in Dispose, so that the static
            // EventCenter holds no handler of a disposed panel.
            EventCenter.ExternalAccountListModified += EventCenter_ExternalAccountAdded;
            EventCenter.PermissionsModified += EventCenter_PermissionsModified;
            EventCenter.AccountBalanceChanged += EventCenter_AccountBalanceChanged;
            EventCenter.ImportXmlAccountStatements += EventCenter_ImportXmlAccountStatements;
            EventCenter.FocusOnStatements += EventCenter_FocusOnStatements;
            EventCenter.PCComponentSwitched += EventCenter_PCComponentSwitched;

            // List & Label designer entries in the three print menus are handled with the flag
            // false.
            ZalroRix.Shared.Printing.LLFunctions.HandleListLabelDesignerAccess(TPrint.DropDownItems, false);
            ZalroRix.Shared.Printing.LLFunctions.HandleListLabelDesignerAccess(MListePrint.DropDownItems, false);
            ZalroRix.Shared.Printing.LLFunctions.HandleListLabelDesignerAccess(MStatementsPrint.DropDownItems, false);

            // Sets up the split button with its four output items under the "CCAccounts" and
            // "AccountListPrintTool" keys. ToolDropDownItemClicked calls the same helper again
            // with the chosen Tag. Here the first argument is null.
            ZalroRix.Shared.Printing.LLFunctions.HandlePrintTool(null, "CCAccounts", "AccountListPrintTool", TPrint, TListePrinter,
                TListePreview, TListePDF, TListeHTML);

            // Permissions are not read in the designer, where no user context exists.
            if (!Utilities.DesignMode())
            {
                // Export permission decides whether the ESR download button starts enabled.
                // HandleEnables recomputes it whenever enables are refreshed.
                TEsrUpdate.Enabled = MandatorUserPermission.PermissionGranted(ComponentPermission.Export);
            }

            // Without the electronic booking statements feature, the MT940 import entry is both
            // disabled and hidden. HandleEnables never touches it because it has no Tag.
            if (!UserContext.Instance.IsEnabled(Feature.ElectronicBookingStatements))
            {
                menuStrip1Mt940Import.Enabled = false;
                menuStrip1Mt940Import.Visible = false;
            }

            // A finished account synchronization reloads the list through the parameterless
            // RefreshList, which keeps the current selection.
            EventCenter.AccountsSynchronized += EventCenter_AccountsSynchronized;
        }

        #endregion Constructors 

        #region Methods

        private void EventCenter_FocusOnStatements(Guid[] accountIds)
        {
            // If the list is not filled yet, the ids are handed to the load so it selects them
            // once the rows exist. Otherwise the existing rows are selected directly.
            if (!listInitialized) // Wenn die Liste noch den Daten l?dt, diese aber mit den neuen Daten bef?llen und diese selektieren
                PopulateDataListView(accountIds);
            else
            {
                // Ansonsten die Daten der Liste selektieren
                SelectRows(accountIds);
                // Focus moves to the list so the new selection is active and the arrow keys act on
                // it at once.
                listViewDataSet.Focus();
            }
        }

        private void EventCenter_PCComponentSwitched(string key)
        {
            // The missing-account prompt runs only when the accounts component is shown, loaded,
            // and the mandator has changed since the last check.
            if (key == "ACCOUNTS" && listViewDataSet.Visible && listInitialized &&
                lastMandatorId != UserContext.Instance.CurrentMandatorId)
            {
                // The stored id is updated only after the prompt, so moving back and forth between
                // components does not prompt again for the same mandator.
                MissingSomething();
                lastMandatorId = UserContext.Instance.CurrentMandatorId;
            }
        }

        private void EventCenter_AccountBalanceChanged(Guid accountId, double accountBalance,
            DateTime accountBalanceDateTime)
        {
            // DataSource is null before the first load and while a reload is pending, because
            // PopulateDataListView clears it first. An event in that window is ignored.
            if (listViewDataSet.DataSource != null)
            {
                // The balance is updated in place on the bound row object, without reloading the
                // list. The first matching id ends the search. An unknown id changes nothing.
                foreach (var account in (VWAccountCollection) listViewDataSet.DataSource)
                {
                    if (account.AccountId == accountId)
                    {
                        // Only the bound VWAccount object changes. The list is not reloaded and
                        // the selection stays as it is.
                        account.Balance = accountBalance;
                        account.LastUpdate = accountBalanceDateTime;
                        return;
                    }
                }
            }
        }

        private void EventCenter_PermissionsModified()
        {
            // Permission changes recompute enables on the tool strip only. The menus and the
            // context menu recompute theirs each time they open.
            HandleEnables(toolStrip1.Items);
        }

        private void ListViewDataSet_PopulateListView(object sender, EventArgs e)
        {
            // An empty array means "no specific account". PopulateDataListView then selects the
            // first row.
            PopulateDataListView(new Guid[0]);
        }

        /// <summary>
        /// Runs for ExternalAccountListModified. The given account id is selected after the reload
        /// if it is in the list.
        /// </summary>
        private void EventCenter_ExternalAccountAdded(Guid accountId)
        {
            RefreshList(accountId);
            // The external change is passed on as a list-modified event after this list has been
            // refreshed.
            EventCenter.FireAccountListModified();
        }
        /// <summary>
        /// Gets the tool strip of the account list
        /// </summary>
        public ToolStrip GetToolStrip()
        {
            // Returns the strip itself, so the host's placement and this panel's enable updates
            // act on the same items.
            return toolStrip1;
        }

        /// <summary>
        /// Removes the tool strip from the given panel.
        /// </summary>
        public void RemoveAllToolStrips(ToolStripPanel panel)
        {
            // Only detaches the strip from the given panel. The strip, its items and its handlers
            // stay alive and can be placed again.
            panel.Controls.Remove(toolStrip1);
        }

        /// <summary>
        /// Gets the number of items in the menu strip of the account list
        /// </summary>
        public int GetMenuStripItemCount()
        {
            // Counts what menuStrip1 holds now. InitializeComponent fills it with three top-level
            // menus, and RestoreMenuItem can add more.
            return menuStrip1.Items.Count;
        }

        /// <summary>
        /// Gets a menu item of the account list
        /// </summary>
        public ToolStripMenuItem GetMenuStripItem(int nIndex)
        {
            // A negative index is not guarded and will throw. An index past the end returns null.
            // Items are cast to ToolStripMenuItem, so a different item type in menuStrip1 throws.
            if (nIndex < menuStrip1.Items.Count)
                return (ToolStripMenuItem)menuStrip1.Items[nIndex];
            else
                return null;
        }

        public void RestoreMenuItem(ToolStripItem item)
        {
            // A ToolStripItem has a single owner, so adding an item that sits on another strip
            // moves it back here. It is appended at the end, so the order can differ from the
            // order in InitializeComponent.
            menuStrip1.Items.Add(item);
        }

        public void RefreshList(Guid[] affectedDSNs)
        {
            // A hidden list is not reloaded. Clearing listInitialized makes VisibleChanged load it
            // the next time it is shown.
            if (listViewDataSet.Visible)
            {
                // The given ids are selected once the data has been bound.
                PopulateDataListView(affectedDSNs);
                // With no selection, SelectedIndexChanged will not fire on its own. It is raised
                // here so the details panel is cleared through the debounce timer.
                if (listViewDataSet.SelectedItems.Count == 0)
                    ListViewDataSet_SelectedIndexChanged(null, new EventArgs());
            }
            else
                listInitialized = false;
        }

        public void RefreshList(Guid affectedDSN)
        {
            // Single-id overload. Guid.Empty matches no row, so with it the reload ends with
            // nothing selected and no first-row fallback, because the array is not empty.
            RefreshList(new[] {affectedDSN});
        }

        /// <summary>
        /// This is the single dispatcher for list commands. Toolbar, menu and context items reach
        /// it through their Tag strings, so a Tag must match a case exactly. Unknown strings are
        /// ignored.
        /// </summary>
        public void HandleCommand(string cmdName)
        {
            switch (cmdName)
            {
                case "NEW":
                    AddAccount();
                    break;
                case "EDIT":
                    // Opens the account dialog on tab 0 for the first selected account, under the
                    // account list lock.
                    EditClicked(0);
                    break;
                case "DELETE":
                    DeleteClicked();
                    break;
                case "PRINTER":
                    // The four print outputs share one path through LLAccounts and differ only in
                    // the PrinterOutput value.
                    Print(PrinterOutput.Printer);
                    break;
                case "PREVIEW":
                    Print(PrinterOutput.Preview);
                    break;
                case "PDF":
                    Print(PrinterOutput.PdfFile);
                    break;
                case "HTML":
                    Print(PrinterOutput.HtmlFile);
                    break;
                case "LLDESIGNEROPTION":
                    // Opens the List & Label template designer with the same data as printing.
                    Design();
                    break;
                case "EXCEL":
                    // The export is done by the list control's own Excel and CSV handlers. This
                    // panel only triggers them.
                    ExcelList();
                    break;
                case "CSV":
                    CsvList();
                    break;
                case "UPDATE":
                    // Starts UpdateAccountInfoManager with this panel as owner.
                    UpdateAccountInfo();
                    break;
                case "ESRUPDATE":
                    // This panel does not handle ESR downloads itself. The command is passed to
                    // the details panel, which must be assigned by then.
                    detailsPanel.HandleCommand(cmdName);
                    break;
                case "INACTIVE":
                    // Flips the stored ShowInactive setting and reloads the list.
                    ShowHideInactiveAccounts();
                    break;
                case "TOGGLE":
                    // Sets every selected account to the opposite of the focused account's state.
                    ToggleAccountStateClicked();
                    break;
                case "ESRCONFIG":
                    // Opens the same account dialog as EDIT, but on tab 1 instead of tab 0.
                    EditClicked(1);
                    break;
                case "SEARCH":
                    // The search covers either all accounts, after a note to the user, or the
                    // current multiple selection.
                    SearchClicked();
                    break;
                case "CHECK":
                    // Checks the transactions of every selected account and offers to save repairs
                    // account by account.
                    CheckConsistencyClicked();
                    break;
                case "BALANCE":
                    // Asks other components to focus on the balances of the selected accounts.
                    BalanceClicked();
                    break;

                case "VIEW_LARGE":
                    // The view change applies at once. The View menus read the current mode back
                    // each time they open.
                    listViewDataSet.View = View.LargeIcon;
                    break;
                case "VIEW_DETAILS":
                    listViewDataSet.View = View.Details;
                    break;
                case "VIEW_SMALL":
                    listViewDataSet.View = View.SmallIcon;
                    break;
                case "VIEW_LIST":
                    listViewDataSet.View = View.List;
                    break;
                case "VIEW_REFRESH":
                    // The parameterless RefreshList keeps the current selection and also fires
                    // AccountListModified.
                    RefreshList();
                    break;

                case "SORT_ACCOUNT":
                    // Each SORT_ command sorts by one fixed column. The sort menus mark the entry
                    // whose column Index equals SortColumnIndex.
                    listViewDataSet.Sort(olvColumnAccount);
                    break;
                case "SORT_NAME":
                    listViewDataSet.Sort(olvColumnName);
                    break;
                case "SORT_OWNER":
                    listViewDataSet.Sort(olvColumnOwner);
                    break;
                case "SORT_CURRENCY":
                    listViewDataSet.Sort(olvColumnCurrency);
                    break;
                case "SORT_BALANCE":
                    listViewDataSet.Sort(olvColumnSaldo);
                    break;
                case "VIEW_GROUPS":
                    // Sorting again by the current column rebuilds the groups after ShowGroups
                    // changes.
                    listViewDataSet.ShowGroups = !listViewDataSet.ShowGroups;
                    listViewDataSet.Sort(listViewDataSet.SortColumnIndex);
                    break;
                case "ACCOUNTTRANSFER":
                    var accountId = Guid.Empty;
                    // With no selection, the transfer event carries Guid.Empty. With several
                    // selected, only the first id is sent.
                    if (listViewDataSet.SelectedDSNs.Length > 0)
                    {
                        accountId = listViewDataSet.SelectedDSNs[0];
                    }
                    // The event is fired in every case, with Guid.Empty when nothing is selected.
                    EventCenter.FireAccountTransfer(accountId);
                    break;
            }
        }

        /// <summary>
        /// This returns the last transaction date for the account. If there is none, it returns the
        /// first day of the current month one year back, e.g. 1 March of last year when today is in
        /// March.
        /// </summary>
        public static DateTime LatestTxDate(string account, string bc)
        {
            // The lookup yields a nullable date, and a present value is returned unchanged.
            var date = AccountTransaction.GetLastTransactionDate(account, bc);

            if (date != null)
                return (DateTime) date;

            // Day 1 exists in every month, so a leap day today can never make this constructor
            // fail. For example, a date in month 2 of year Y gives 1 February of year Y-1.
            return new DateTime(DateTime.Today.Year - 1, DateTime.Today.Month, 1);
        }

        /// <summary>
        /// Any lock still held from an earlier call is released first, so a new one is never
        /// stacked on it. Retries wait one second. A false result means another holder has the
        /// account list area, and the caller must abort.
        /// </summary>
        private bool AccountLockEntryProtocol()
        {
            // Disposing a held lock is how it is released, here and in AccountLockExitProtocol.
            if (lockAccountManagement != null)
            {
                lockAccountManagement.Dispose();
                lockAccountManagement = null;
            }

            // Every caller of this method locks the same kind of area, so add, edit, delete and
            // MT940 import exclude one another.
            var area = new AccountListLockArea();
            // This panel is passed as the owner of the lock. The result is kept in the field, so
            // AccountLockExitProtocol can release it later.
            lockAccountManagement = UserContext.Instance.LockManager.LockWithRetry(this, new TimeSpan(0, 0, 1), area);
            return lockAccountManagement != null;
        }

        /// <summary>
        /// Releases the account list lock if one is held. It is safe to call when no lock was
        /// taken, which the finally blocks rely on.
        /// </summary>
        private void AccountLockExitProtocol()
        {
            // The field is set to null after the release, so a second call does nothing.
            if (lockAccountManagement != null)
            {
                lockAccountManagement.Dispose();
                lockAccountManagement = null;
            }
        }

        /// <summary>
        /// The current selection is captured before the reload, which clears it, so the same
        /// accounts can be selected again afterwards.
        /// </summary>
        public void RefreshList()
        {
            // parameter of the current selection has to be passed to the method
            // IMPORTANT: do not refresh the view twice
            var affectedDsns = listViewDataSet.SelectedDSNs;
            RefreshList(affectedDsns);
            // Listeners are told of the change even when the list was hidden and was only marked
            // for a later load.
            EventCenter.FireAccountListModified();
        }

        /// <summary>
        /// The dialog runs while the account list lock is held. The lock is released in finally
        /// even if the dialog throws.
        /// </summary>
        internal void AddAccount()
        {
            // When the lock is not obtained, nothing else happens and this method shows no
            // message.
            if (!AccountLockEntryProtocol())
                return;

            try
            {
                // The using block disposes the dialog before finally releases the lock.
                using (var dlg = new DlgAccount(false))
                {
                    // Cash accounts may be created from this entry point.
                    dlg.AllowCashAccount = true;
                    // Cash accounts are allowed before the dialog is shown, and nothing is
                    // reloaded unless it closes with OK.
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        // The new account's id is passed, so the reload selects it.
                        RefreshList(dlg.AddedAccountDSN);
                        // Focus is needed so Up/Down keys move through the list right away.
                        listViewDataSet.Focus(); // to allow Down / Up
                        EventCenter.FireAccountListModified();
                    }
                }
            }
            finally
            {
                AccountLockExitProtocol();
            }
        }

        /// <summary>
        /// The lock is taken before the permission check. An early return still releases it through
        /// finally.
        /// </summary>
        private void DeleteClicked()
        {
            if (!AccountLockEntryProtocol())
                return;

            try
            {
                // Hier auch nochmal checken, wegen Menu-Command
                if (!MandatorUserPermission.PermissionGranted(ComponentPermission.Edit))
                    return;

                // CommonDeleteRows returns false on an empty selection or a No answer. The reload
                // and the event are then skipped.
                if (CommonDeleteRows())
                {
                    // After deleting, the list is reloaded with Guid.Empty, which matches no row,
                    // so no deleted id is looked up.
                    RefreshList(Guid.Empty);
                    EventCenter.FireAccountListModified();
                }
            }
            finally
            {
                AccountLockExitProtocol();
            }
        }

        /// <summary>
        /// Returns true once the user confirms, even if some single deletes failed. Each failure is
        /// reported with its account number, and the loop goes on with the rest.
        /// </summary>
        private bool CommonDeleteRows()
        {
            // An empty selection only shows a warning and returns false, so DeleteClicked does not
            // reload.
            if (listViewDataSet.SelectedItems.Count <= 0)
            {
                MessageBox.Show(Strings.String105, Strings.String86, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            // The question starts with the plain text and is replaced by the stronger one below.
            string question = Strings.DeleteAccounts;

            // A stronger question is asked if any selected account has electronic documents, so
            // the user knows those are affected too.
            if (ExistsEDocuments())
            {
                question = Strings.DeleteAccountsAndEDocuments;
            }

            if (MessageBox.Show(question, Strings.String86, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) ==
                DialogResult.Yes)
            {
                foreach (OLVListItem item in listViewDataSet.SelectedItems)
                {
                    // The list is bound to VWAccount rows, so every RowObject is cast to that
                    // type.
                    var account = (VWAccount)item.RowObject;
                    try
                    {
                        // DeleteSoft is called per account. AccountId.Value throws if a row has no
                        // id.
                        Account.DeleteSoft(account.AccountId.Value);
                    }

                    catch (Exception ex)
                    {
                        // The message names the failed account by its number in IBAN display
                        // format, followed by the exception text prepared for the user.
                        string msg = string.Format(Strings.IDS_STRING_2,
                                                   IBANFunc.DisplayFormat(account.Number));
                        msg += "\n\n";
                        msg += ZalroRix.Shared.Core.Exceptions.ToUserText(ex);
                        MessageBox.Show(this, msg, Strings.String86, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }

                // True leads DeleteClicked to reload whatever the outcome of each single delete,
                // so the list shows the stored state afterwards.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Stops at the first selected account that has at least one e-document. An empty selection
        /// returns false.
        /// </summary>
        private bool ExistsEDocuments()
        {
            var hasEdocs = false;
            foreach (OLVListItem item in listViewDataSet.SelectedItems)
            {
                var account = (VWAccount)item.RowObject;
                // The clearing lookup gets false as its second argument, the same call the bank
                // name column makes.
                string clearingNoForSearch =
                    BankClearing.Instance.GetValnerelClearingNo(account.Bc, false);
                // The lookup uses both the converted clearing number and the account's own Bc.
                if (EDocNode.GetCountEDocumentsByAccountId(KindOfDB.UserData, account.AccountId.Value,
                                                           clearingNoForSearch, account.Bc) > 0)
                {
                    hasEdocs = true;
                    break;
                }
            }
            return hasEdocs;
        }

        private void SearchClicked()
        {
            // With one account or none selected, the user is told that the search covers all
            // accounts. Everything is then selected, and the search panel skips its own refresh
            // and shows the filter.
            if (listViewDataSet.SelectedItems.Count <= 1)
            {
                // MsgBoxCheck is keyed by "ExplainSearchFunction" and gets DialogResult.OK as its
                // second argument, with the resource texts for title, check text and message.
                var msgBox = new MsgBoxCheck();
                msgBox.Show("ExplainSearchFunction", DialogResult.OK, Strings.String174, Strings.String173,
                            Strings.String172, MessageBoxButtons.OK, MessageBoxIcon.Information);

                // SearchPanel anweisen, die Suche auf ALLE Konten zu machen und den Filter einzustellen
                detailsPanel.SearchPanel.VetoRefreshAndShowFilter = true;
                // Selecting every row makes the search cover all accounts, as the message has just
                // told the user.
                listViewDataSet.SelectAll();
            }
            else
                detailsPanel.SearchPanel.CallFilter();
        }

        /// <summary>
        /// Requires Edit permission and at least one selected account. Confirmation is asked once
        /// when more than one is selected.
        /// </summary>
        private void CheckConsistencyClicked()
        {
            // This permission check passes a message string, unlike the plain checks in
            // DeleteClicked and EditClicked.
            if (
                !MandatorUserPermission.PermissionGranted(ComponentPermission.Edit,
                                                          Strings.String56))
            {
                return;
            }

            // With no selection only a warning is shown, and no summary message follows.
            if (listViewDataSet.SelectedItems.Count < 1)
            {
                MessageBox.Show(Strings.String140, Strings.String165, MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);
                return;
            }

            if (listViewDataSet.SelectedItems.Count > 1)
            {
                if (
                    MessageBox.Show(Strings.String200, Strings.String165,
                                    MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                {
                    return;
                }
            }

            var i = 0;

            // Accounts are checked one at a time in selection order. A No answer for one account
            // does not stop the rest.
            foreach (OLVListItem item in listViewDataSet.SelectedItems)
            {
                var account = (VWAccount)item.RowObject;
                AccountTransactionCollection accountTransactionCollection;
                int txcnt, badcnt;
                string accountDisplayText;
                // Only accounts that return true, deliver a collection and report bad transactions
                // are offered for repair. Nothing is saved unless the user answers Yes for that
                // account.
                if (AccountTransaction.CheckConsistency(KindOfDB.UserData, DbOpenMode.ReadWrite, account.AccountId,
                                                        out accountTransactionCollection, out txcnt, out badcnt,
                                                        out accountDisplayText)
                    && accountTransactionCollection is not null && badcnt > 0)
                {
                    // Counts the accounts that had inconsistencies. This only chooses which
                    // summary message is shown.
                    i++;
                    // The account text is built from Bc, Number and PropNumber, the same text the
                    // account column shows.
                    var account2 = DisplayFormat(account.Bc, account.Number, account.PropNumber);

                    // badcnt comes before txcnt in the format arguments. For example, 3 bad
                    // transactions out of 120 fill String166 with the account text, 3 and 120.
                    var msg = string.Format(Strings.String166, account2, badcnt, txcnt);

                    if (MessageBox.Show(msg, Strings.String165, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        accountTransactionCollection.Save();
                    }

                    // The collection is disposed whether or not it was saved.
                    accountTransactionCollection.Dispose();
                }
            }

            string str = Strings.String59;
            // String199 replaces String59 as soon as at least one account had bad transactions.
            if (i > 0)
            {
                str = Strings.String199;
            }

            MessageBox.Show(str, Strings.String165, MessageBoxButtons.OK, MessageBoxIcon.Information);

            // Raises the selection change so the details panel reloads after possible repairs.
            ListViewDataSet_SelectedIndexChanged(null, new EventArgs());
        }

        private void BalanceClicked()
        {
            EventCenter.FireFocusOnBalances(listViewDataSet.SelectedDSNs);
        }

        private void EditClicked(int focusTab)
        {
            // As in AddAccount, a missing lock ends the command silently.
            if (!AccountLockEntryProtocol())
                return;

            try
            {
                // Hier auch nochmal checken, wegen Menu-Command
                if (!MandatorUserPermission.PermissionGranted(ComponentPermission.Edit))
                    return;

                // An empty selection shows a warning, and finally still releases the lock.
                if (listViewDataSet.SelectedItems.Count <= 0)
                {
                    MessageBox.Show(Strings.String107, Strings.String108,
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // Only the first selected row is edited. A row that is null or has an empty id is
                // skipped silently.
                var selectedItem = (VWAccount)((OLVListItem)listViewDataSet.SelectedItems[0]).RowObject;
                if (selectedItem == null || selectedItem.AccountId.GetValueOrDefault() == Guid.Empty)
                    return;
                // The account's address is converted first. If Convert returns false, the dialog
                // is not opened.
                if (AccountAddressConversionManager.Convert(selectedItem.AccountId.GetValueOrDefault()))
                {
                    // focusTab chooses the tab the dialog opens on: 0 for EDIT and double-click, 1
                    // for ESRCONFIG.
                    var dlg = new DlgAccount(selectedItem.AccountId.GetValueOrDefault(), focusTab);
                    // The dialog is owned by ParentForm rather than by this control.
                    if (dlg.ShowDialog(ParentForm) == DialogResult.OK)
                    {
                        // The edited account is selected again after the reload.
                        RefreshList(selectedItem.AccountId.GetValueOrDefault());
                        EventCenter.FireAccountListModified();
                    }
                }
            }
            finally
            {
                AccountLockExitProtocol();
            }
        }

        /// <summary>
        /// Every selected account gets the opposite of the focused account's state, so a mixed
        /// selection ends up uniform. Without a focused item, the first selected account's state
        /// for the current mandator is used.
        /// </summary>
        private void ToggleAccountStateClicked()
        {
            if (listViewDataSet.SelectedItems.Count == 0)
            {
                MessageBox.Show(Strings.String140, Strings.String108,
                              MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Read once before the loop. It defaults to true when the setting is missing.
            var inactiveVisible = Settings.GetProfileBool("CCAccounts", "ShowInactive", true);
            VWAccount focusedAccount =
                listViewDataSet.FocusedItem != null ? (VWAccount)((OLVListItem)listViewDataSet.FocusedItem).RowObject : null;
            // A null Active on the focused account leaves focusedAccountState null, and then
            // nothing is changed.
            bool? focusedAccountState = focusedAccount != null ? focusedAccount.Active : null;

            foreach (OLVListItem item in listViewDataSet.SelectedItems)
            {
                var account = (VWAccount)item.RowObject;
                // Without a focused item, the first row reached becomes the reference. Its state
                // is then read from AccountPerMandator, not from the row's Active value.
                if (focusedAccount == null)
                {
                    focusedAccount = account;
                    focusedAccountState = AccountPerMandator.IsAccountActiveForCurrentMandant(focusedAccount.AccountId ?? Guid.Empty);
                }

                var id = account.AccountId;
                if (id != null && focusedAccountState != null)
                {
                    // For example, an active focused account gives false for every selected
                    // account, including accounts that were already inactive.
                    bool isActive = !focusedAccountState.Value;
                    // The new state is stored for the current mandator only.
                    AccountPerMandator.BindAccountPerMandator(id.Value, UserContext.Instance.CurrentMandatorId, isActive);
                    // When inactive accounts are shown, the row is updated in place. When they are
                    // hidden, the list is reloaded below so deactivated rows disappear.
                    if (inactiveVisible)
                    {
                        account.Active = isActive;
                    }
                }
            }

            // The reload is needed only while inactive rows are hidden. It selects the focused
            // account again if that account is still listed.
            if (!inactiveVisible && focusedAccount != null)
            {
                RefreshList(focusedAccount.AccountId ?? Guid.Empty);
            }
        }

        private void Print(PrinterOutput output)
        {
            // The print helper is disposed as soon as printing returns.
            using var lra = new LLAccounts(listViewDataSet, new VWAccount(), listLabel1, imageList1);
            lra.Print(output);
        }

        private void Design()
        {
            using var dlg = new DlgDesignTemplate();

            // The template class passed to the designer dialog uses the same list, record type and
            // images as Print.
            using var lraDirect = new LLAccounts(listViewDataSet, new VWAccount(), listLabel1, imageList1);
            // The designer receives the template class built from the same list, record type and
            // images as printing.
            dlg.SetTemplateClass(lraDirect);
            // The dialog is shown without an owner. Both using declarations dispose their objects
            // when the method returns.
            dlg.ShowDialog();
        }

        private void ExcelList()
        {
            // Null sender and args are passed because no real click event occurred.
            listViewDataSet.OnClickExcel(null, null);
        }

        private void CsvList()
        {
            // Same pattern as ExcelList, for CSV.
            listViewDataSet.OnClickCsv(null, null);
        }

        private void UpdateAccountInfo()
        {
            // The manager gets this panel as its owner.
            var uai = new UpdateAccountInfoManager(this);
            // All further work, including any dialogs, belongs to the manager.
            uai.UpdateAccountInfo();
        }

        internal void InvokeAccountTransferStarted()
        {
            // The null-conditional call does nothing when no one has subscribed.
            AccountTransferStarted?.Invoke();
        }

        internal void InvokeAccountTransferStopped()
        {
            // Same pattern as InvokeAccountTransferStarted.
            AccountTransferStopped?.Invoke();
        }

        /// <summary>
        /// Returns the numbers of all legacy accounts of the current mandator whose bank shares a
        /// head-office clearing number with valnerelClearingNo. Number is preferred, and PropNumber is
        /// used only when Number is empty.
        /// </summary>
        public static List<string> GetListAccountNumbers(string valnerelClearingNo)
        {
            List<string> accountNumbers = null;

            // The head-office number of the given clearing number is computed once and compared
            // with each account's head-office number.
            var otherSclearingNoSameHeadOffice = BankClearing.Instance.GetHauptsitzClearingNo(valnerelClearingNo);

            // Only Legacy accounts of the current mandator are read. The true argument is passed
            // as it stands.
            var accounts = Account.GetCollection(KindOfDB.UserData, DebitAccountType.Legacy, true, UserContext.Instance.CurrentMandatorId);
            if (accounts != null)
            {
                foreach (var account in accounts)
                {
                    if (BankClearing.Instance.GetHauptsitzClearingNo(account.Bc) == otherSclearingNoSameHeadOffice)
                    {
                        string number = null;
                        // For example, an empty Number with PropNumber "X" adds "X", and an
                        // account where both are empty adds nothing.
                        if (!string.IsNullOrEmpty(account.Number))
                        {
                            number = account.Number;
                        }
                        else if (!string.IsNullOrEmpty(account.PropNumber))
                        {
                            number = account.PropNumber;
                        }
                        if (!string.IsNullOrEmpty(number))
                        {
                            // The list is created lazily, so callers get null, not an empty list,
                            // when nothing matches.
                            accountNumbers ??= new List<string>();
                            accountNumbers.Add(number);
                        }
                    }
                }
            }

            return accountNumbers;
        }

        /// <summary>
        ///     Fetch all accounts and populate the account list view
        /// </summary>
        private void PopulateDataListView(Guid[] affectedDSNs)
        {
            try
            {
                // The view is emptied before the permission check. A user without View permission
                // therefore sees an empty list, not stale rows from the previous mandator.
                listViewDataSet.Items.Clear();
                listViewDataSet.SelectedIndices.Clear();
                listViewDataSet.DataSource = null;

                if (
                    !MandatorUserPermission.PermissionGranted(ComponentPermission.View))
                {
                    HandleEnables(toolStrip1.Items);
                    return;
                }

                // Column setup has not happened yet. Binding data now would have nothing to render
                // into, so nothing is loaded.
                if (listViewDataSet.Columns.Count == 0)
                {
                    return;
                }

                // The Active column is shown only while inactive accounts are listed. The profile
                // setting defaults to true when it is missing.
                olvActiv.IsVisible = Settings.GetProfileBool("CCAccounts", "ShowInactive", true);

                // Without ISR support the ESR column is hidden, and the user cannot make it
                // visible again.
                if (!UserContext.Instance.IsEnabled(Feature.IsrSupport))
                {
                    olvColumnESRInfo.UserCanChangeVisibility = false;
                    olvColumnESRInfo.IsVisible = false;
                }

                // Runs on the background task. It only reads the mandator id and fetches the
                // filtered collection.
                Func<VWAccountCollection> getAccountCollection = () => VWAccount.GetFilteredCollection(UserContext.Instance.CurrentMandatorId);

                // Runs on the UI thread with the fetched collection. A null collection binds
                // nothing, hides the search button and still recomputes enables.
                Action<VWAccountCollection> actionOnAccountCollection = tba =>
                {
                    if (tba != null)
                    {
                        // The returned indices point into imageList1: CHF→0, EUR→1, USD→2, CHW→4.
                        // Any other currency, including null, gets 3. Reordering the image list
                        // changes every icon.
                        olvColumnAccount.ImageGetter = row =>
                                                           {
                                                               var strWaehrung = ((VWAccount) row).Currency;
                                                               if (strWaehrung == "CHF")
                                                                   return 0;
                                                               if (strWaehrung == "EUR")
                                                                   return 1;
                                                               if (strWaehrung == "USD")
                                                                   return 2;
                                                               if (strWaehrung == "CHW")
                                                                   return 4;
                                                               return 3;
                                                           };
                        // The account column groups rows by its aspect. An empty string is the
                        // only boundary, and both group labels are the same string.
                        olvColumnAccount.MakeGroupies<string>(
                            new[] {string.Empty}, new[] {Strings.String202, Strings.String202});
                        // The account column shows the formatted account text instead of the raw
                        // Number named by its AspectName.
                        olvColumnAccount.AspectGetter =
                            row =>
                            DisplayFormat(((VWAccount) row).Bc, ((VWAccount) row).Number, ((VWAccount) row).PropNumber);
                        // The holder name is preferred. If it is blank, the first line of the
                        // holder address is used instead.
                        olvColumnAccount.ToolTipGetter = row =>
                                                             {
                                                                 var account = row as VWAccount;

                                                                 string str =
                                                                     !string.IsNullOrWhiteSpace(account.HolderName) ? account.HolderName : account.GetHolderAddress().ToUnstructuredAddress().AddressLine1;

                                                                 // The tooltip is String190 filled with the
                                                                 // description, the holder text, the currency and the
                                                                 // balance, in that order.
                                                                 string strKonto =
                                                                     string.Format(
                                                                         Strings.String190,
                                                                         ((VWAccount) row).Description,
                                                                         str,
                                                                         ((VWAccount) row).Currency,
                                                                         ((VWAccount) row).Balance);
                                                                 return strKonto;
                                                             };
                        // Active is turned into "1"/"0" so the grouping and the image renderer
                        // below can key on strings. Null counts as "0".
                        olvActiv.AspectGetter =
                            row => Utilities.GetSafeBool(((VWAccount) row).Active) ? "1" : "0";
                        // Three labels for two boundaries: values below "0", from "0" up to "1",
                        // and "1" or above.
                        olvActiv.MakeGroupies<string>(
                            new[] {"0", "1"}, new[] { Strings.String167, Strings.String203, Strings.String204 });
                        // Maps the "1" and "0" aspect strings to the ok and nok images.
                        olvActiv.Renderer = new MappedImageRenderer(
                            new Object[] {"1", Images.ok12, "0", Images.nok12});
                        // Type text and type image come from GetAccountTypeString and
                        // GetAccountTypeImage below.
                        olvColumnType.AspectGetter =
                            row => GetAccountTypeString(((VWAccount) row).Type);
                        olvColumnType.ImageGetter =
                            row => GetAccountTypeImage(((VWAccount) row).Type);
                        // Bc is shown exactly as stored.
                        olvColumnBC.AspectGetter =
                            row => ((VWAccount) row).Bc;
                        olvColumnBankName.AspectGetter =
                            row =>
                            {
                                // Household accounts (type HOUSEHOLD_3) show no bank name. The row
                                // formatter also skips the placeholder text for them.
                                if (((VWAccount)row).Type != null && ((VWAccount)row).Type == (int)AddressRequirement.HOUSEHOLD_3)
                                {
                                    return string.Empty;
                                }

                                // The bank name is looked up through the converted clearing
                                // number, with true passed to GetBankName.
                                var clearingNo = BankClearing.Instance.GetValnerelClearingNo(((VWAccount)row).Bc, false);
                                return BankClearing.Instance.GetBankName(clearingNo, true);
                            };
                        olvColumnName.AspectGetter =
                            row => ((VWAccount) row).Description;
                        // The owner column joins all holder address parts with ", ", while the
                        // tooltip uses only the first line.
                        olvColumnOwner.AspectGetter =
                            row => (row as VWAccount).GetHolderAddress().ToDisplayText(", ");
                        // One empty-string boundary, with NONE and an empty string as the two
                        // labels.
                        olvColumnESRInfo.MakeGroupies<string>(
                            new[] {string.Empty}, new[] {Strings.NONE, string.Empty});
                        // Only type 1 gets its ESR info formatted through ESRFunc. Every other
                        // type shows the raw string, with null as empty.
                        olvColumnESRInfo.AspectGetter =
                            row =>
                            Utilities.GetSafeInt(((VWAccount) row).Type) == 1
                                ? ESRFunc.DisplayFormatTN(Utilities.GetSafeString(((VWAccount) row).ESRInfo))
                                : Utilities.GetSafeString(((VWAccount) row).ESRInfo);
                        // Currency is shown as stored. The same value chooses the account column's
                        // icon.
                        olvColumnCurrency.AspectGetter =
                            row =>
                            ((VWAccount) row).Currency;
                        // LastUpdate is formatted with "{0:g}" by the column setup in
                        // InitializeComponent.
                        olvColumnLastUpdate.AspectGetter =
                            row => ((VWAccount) row).LastUpdate;
                        // A single null boundary separates accounts never updated, labelled NEVER,
                        // from all others.
                        olvColumnLastUpdate.MakeGroupies<DateTime?>(new DateTime?[1],
                                                                    new[] {Strings.NEVER, string.Empty});
                        // The raw nullable balance is the aspect, and the column formats it as
                        // "#,##0.00".
                        olvColumnSaldo.AspectGetter =
                            row =>
                            ((VWAccount) row).Balance;
                        // Six boundaries give seven balance groups. For example, a balance of 5000
                        // falls between 1000 and 10000 and gets the fifth label. A null balance
                        // goes to the first group.
                        olvColumnSaldo.MakeGroupies<double?>(
                            new double?[] {null, 0, 1000, 10000, 50000, 100000},
                            new[]
                                {
                                    Strings.String167, Strings.String184, Strings.String185, Strings.String186,
                                    Strings.String187, Strings.String188, Strings.String189
                                });

                        // Runs for each row after its cells have been built. It stores the account
                        // id in the item Tag and restyles individual cells.
                        listViewDataSet.RowFormatter = lvi =>
                                                           {
                                                               // The Tag receives the nullable account id.
                                                               lvi.Tag = ((VWAccount) lvi.RowObject).AccountId;

                                                               // GetSafeInt turns a null Type into an int for the
                                                               // household comparison below.
                                                               int accountType = Utilities.GetSafeInt(((VWAccount) lvi.RowObject).Type);

                                                               // Sub-items are indexed by DisplayIndex, so this
                                                               // follows the column order the user has dragged into
                                                               // place. Hidden columns are skipped to avoid reading
                                                               // an index that is not rendered.
                                                               if (olvColumnSaldo.IsVisible)
                                                               {
                                                                   // For example, a balance of -1234.5 is shown as
                                                                   // "-1,234.50", parses as a negative decimal and
                                                                   // turns red and bold, while "0.00" keeps the default
                                                                   // style. Formatting and parsing both use the current
                                                                   // culture.
                                                                   var saldoPosition =
                                                                       olvColumnSaldo.DisplayIndex;
                                                                   decimal saldo;
                                                                   // The check parses the displayed text, formatted as
                                                                   // "#,##0.00", not the Balance value. Only text that
                                                                   // parses as a negative decimal turns red and bold.
                                                                   if (decimal.TryParse(lvi.SubItems[saldoPosition].Text, out saldo) && saldo < decimal.Zero)
                                                                   {
                                                                       lvi.SubItems[saldoPosition].ForeColor =
                                                                           Color.Red;
                                                                       // Without turning this off, per-sub-item colour and
                                                                       // font are ignored and the whole row uses the item
                                                                       // style.
                                                                       lvi.UseItemStyleForSubItems =
                                                                           false;
                                                                       var fs = FontStyle.Bold;
                                                                       // A new Font is built from the cell's current font
                                                                       // with only the style changed.
                                                                       lvi.SubItems[saldoPosition].Font =
                                                                           new Font(
                                                                               lvi.SubItems[saldoPosition].
                                                                                   Font, fs);
                                                                   }
                                                               }
                                                               // For non-household accounts, an empty name, holder
                                                               // or bank cell is filled with a placeholder and set
                                                               // in italics. This changes only the display, not the
                                                               // bound object.
                                                               if (accountType != (int)AddressRequirement.HOUSEHOLD_3)
                                                               {
                                                                   if (olvColumnName.IsVisible)
                                                                   {
                                                                       var namePosition = olvColumnName.DisplayIndex;
                                                                       // Only a zero-length text counts as empty, so a cell
                                                                       // that holds spaces keeps its text.
                                                                       if (lvi.SubItems[namePosition].Text.Length == 0)
                                                                       {
                                                                           lvi.SubItems[namePosition].Text =
                                                                               Strings.String1;
                                                                           lvi.UseItemStyleForSubItems = false;
                                                                           var fs = FontStyle.Italic;
                                                                           lvi.SubItems[namePosition].Font =
                                                                               new Font(
                                                                                   lvi.SubItems[namePosition].
                                                                                       Font, fs);
                                                                       }
                                                                   }
                                                                   if (olvColumnOwner.IsVisible)
                                                                   {
                                                                       var holderPosition =
                                                                           olvColumnOwner.DisplayIndex;
                                                                       if (
                                                                           lvi.SubItems[holderPosition].Text.
                                                                               Length == 0)
                                                                       {
                                                                           lvi.SubItems[holderPosition].Text =
                                                                               Strings.String1;
                                                                           lvi.UseItemStyleForSubItems = false;
                                                                           var fs = FontStyle.Italic;
                                                                           lvi.SubItems[holderPosition].Font =
                                                                               new Font(
                                                                                   lvi.SubItems[holderPosition].
                                                                                       Font, fs);
                                                                       }
                                                                   }
                                                                   if (olvColumnBankName.IsVisible)
                                                                   {
                                                                       var bankPosition =
                                                                           olvColumnBankName.DisplayIndex;
                                                                       if (
                                                                           lvi.SubItems[bankPosition].Text.
                                                                               Length == 0)
                                                                       {
                                                                           lvi.SubItems[bankPosition].Text =
                                                                               Strings.String1;
                                                                           lvi.UseItemStyleForSubItems = false;
                                                                           var fs = FontStyle.Italic;
                                                                           lvi.SubItems[bankPosition].Font =
                                                                               new Font(
                                                                                   lvi.SubItems[bankPosition].
                                                                                       Font, fs);
                                                                       }
                                                                   }
                                                               }
                                                           };

                        // The columns must be rebuilt with the new getters before DataSource is
                        // assigned, so the rows are built with them.
                        listViewDataSet.RefreshColumns();
                        // Assigning the collection builds the rows from the getters and the
                        // formatter set above.
                        listViewDataSet.DataSource = tba;

                        // Accounts passed in are selected. Otherwise the first row is selected, so
                        // the selection change also refreshes the details panel.
                        if (affectedDSNs.Length > 0)
                            SelectRows(affectedDSNs);
                        else if (listViewDataSet.Items.Count > 0)
                        {
                            // update des detailsPanels nach dem laden wieder rein
                            listViewDataSet.Items[0].Selected = true;
                            // Scrolls the first row into view after selecting it.
                            listViewDataSet.Items[0].EnsureVisible();
                        }
                        // Searching is offered only with more than one account. SearchClicked
                        // relies on multiple selection.
                        tSearchStatement.Visible = listViewDataSet.Items.Count > 1;
                    }
                    else
                    {
                        tSearchStatement.Visible = false;
                    }

                    // Enables are recomputed after the data is bound, because several of them
                    // depend on the item and selection counts.
                    HandleEnables(toolStrip1.Items);
                };

                // Daten laden auf seperatem Task um die Benutzeroberfläche nicht zu blockieren, danach in UI Thread ausführen
                getAccountCollection.ExecuteFollowedByUIAction(actionOnAccountCollection);
            }
            finally
            {
                // listInitialized is set in finally, while the data load started below is still
                // running. Handlers that check it (FocusOnStatements, VisibleChanged,
                // PCComponentSwitched) treat the list as loaded from this point on, even if the
                // rows have not arrived yet.
                listInitialized = true;
            }
        }

        /// <summary>
        /// Maps a stored account type to its display text. Null becomes 0 and goes through the same
        /// switch, and any value other than INTERN_1, EXTERN_2 and HOUSEHOLD_3 gets String33.
        /// </summary>
        public static string GetAccountTypeString(int? accountType)
        {
            switch (accountType ?? 0) 
            {
                case (int)AddressRequirement.INTERN_1:
                    return Strings.String34;
                case (int)AddressRequirement.EXTERN_2:
                    return Strings.String35;
                case (int)AddressRequirement.HOUSEHOLD_3:
                    return Strings.String110;
                default:
                    return Strings.String33;
            }
        }
        /// <summary>
        /// Maps a stored account type to a WappIcon index. CASH_0, any unmatched value and null, by
        /// way of 0, all give Sparschwein.
        /// </summary>
        public static int GetAccountTypeImage(int? accountType)
        {
            switch (accountType ?? 0)
            {
                case (int)AddressRequirement.EXTERN_2:
                    return (int) WappIcon.CR;
                case (int)AddressRequirement.CASH_0:
                    return (int)WappIcon.Sparschwein;
                case (int)AddressRequirement.INTERN_1:
                    return (int)WappIcon.PostOffice3;
                case (int)AddressRequirement.HOUSEHOLD_3:
                    return (int)WappIcon.Household;
                default:
                    return (int)WappIcon.Sparschwein;
            }
        }
        /// <summary>
        /// Selects every row whose id is in accountIds. Only the first match gets focus and is
        /// scrolled into view. A row with a null AccountId throws on .Value.
        /// </summary>
        private void SelectRows(Guid[] accountIds)
        {
            // Records whether a row has already received focus, so that only one row does.
            var selectedOnlyFirst = false;
            // The old selection is cleared first, so afterwards only rows with the given ids are
            // selected.
            listViewDataSet.SelectedItems.Clear();
            foreach (OLVListItem item in listViewDataSet.Items)
            {
                var rowObject = (VWAccount) item.RowObject;
                // The inner loop stops at the first id that matches this row.
                foreach (Guid t in accountIds)
                {
                    if (rowObject.AccountId.Value == t)
                    {
                        item.Selected = true;
                        // only the first selected account gets the focus
                        if (selectedOnlyFirst)
                            break;
                        item.Focused = true;
                        item.EnsureVisible();

                        // Focus follows list order, not the order of the ids. For ids {B, A} and
                        // rows A then B, A is selected and focused and B is only selected.
                        selectedOnlyFirst = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Triggered by the list control becoming visible or hidden. Only the transition to visible
        /// before the first load does work.
        /// </summary>
        private void ListViewDataSet_VisibleChanged(object sender, EventArgs e)
        {
            // Notiz:  sicherstellen, dass die Liste einmalig gef?llt wird, daher test auf listInitialized
            if (!Utilities.DesignMode())
            {
                // The list is filled the first time it becomes visible. A mandator must be
                // selected by then.
                if (listViewDataSet.Visible && !listInitialized)
                {
                    if (!UserContext.Instance.CurrentMandatorAvailable)
                        return; // noch wurde noch kein Mandant ausgew?hlt
                    // An empty id array makes the load select the first row.
                    PopulateDataListView(new Guid[0]);
                    // An empty result raises no selection event, so it is raised here to clear the
                    // details panel.
                    if (listViewDataSet.Items.Count == 0)
                        ListViewDataSet_SelectedIndexChanged(null, new EventArgs());

                    // The missing-account check runs once per mandator change.
                    if (lastMandatorId != UserContext.Instance.CurrentMandatorId)
                    {
                        // The prompt runs right after the load has started, on the current
                        // mandator's data.
                        MissingSomething();
                        lastMandatorId = UserContext.Instance.CurrentMandatorId;
                    }
                }
            }
        }

        private void ListViewDataSet_DeletePressed(object sender, KeyEventArgs e)
        {
            // The Delete key takes the same command path as the Delete buttons, including the lock
            // and the permission check.
            HandleCommand("DELETE");
        }

        private void ListViewDataSet_KeyDown(object sender, KeyEventArgs e)
        {
            // F5 reloads with the current selection kept and marks the key as handled, so the list
            // control does not process it further.
            if (e.KeyCode == Keys.F5)
            {
                RefreshList();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Restarting the timer debounces rapid selection changes. The details panel is informed
        /// only after 200 ms without a further change.
        /// </summary>
        private void ListViewDataSet_SelectedIndexChanged(object sender, EventArgs e)
        {
            timer2.Stop();
            timer2.Start();
        }

        private void ListViewDataSet_DoubleClick(object sender, EventArgs e)
        {
            // Double-click edits the first selected account on tab 0, the same as EDIT.
            EditClicked(0);
        }

        private void Timer2_Tick(object sender, EventArgs e)
        {
            // The timer stops on its first tick, so it acts as a one-shot delay that restarts on
            // each change.
            timer2.Stop();

            // Mandator id 0 means no mandator is active, so no selection is reported.
            if (UserContext.Instance.CurrentMandatorId == 0)
                return;

            if (listViewDataSet.SelectedItems.Count == 1)
            {
                var account = (VWAccount)((OLVListItem)listViewDataSet.SelectedItems[0]).RowObject;
                if (account.AccountId != Guid.Empty)
                {
                    var accountFormatted = account.Number;
                    // For Bc "9000" a non-empty PropNumber is shown instead of Number.
                    if (account.PropNumber != null && account.Bc == "9000" && account.PropNumber.Length > 0)
                    {
                        accountFormatted = account.PropNumber;
                    }
                    var accountName = account.Description;
                    // The holder text is the first line of the unstructured holder address.
                    var accountHolder = account.GetHolderAddress().ToUnstructuredAddress().AddressLine1;

                    // Exactly one account gives a one-element id array together with that
                    // account's texts.
                    AccountListSelectionChanged?.Invoke(new[] { Utilities.GetSafeGuid(account.AccountId) }, accountFormatted, accountName,
                        accountHolder, account.ESRInfo);
                }
            }
            else
            {
                // No selection sends null ids. Several selected send all ids but no single
                // account's texts.
                if (listViewDataSet.SelectedItems.Count == 0)
                    AccountListSelectionChanged?.Invoke(null, string.Empty, string.Empty, string.Empty, string.Empty);
                else
                {
                    var selectedDsns = listViewDataSet.SelectedDSNs;
                    AccountListSelectionChanged?.Invoke(selectedDsns, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
        }
        #region Multiple Method Forwarding
        // this way every request from acctlistview calls the method in acctdetages
        // every menu vs toolstrip button has to be in this method
        // and every enabled handler too, so a mainmenu could be added somehow
        private void PCMenu2_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Forwards by the clicked item's Name, not by its Tag as the other forwarding handlers
            // do.
            detailsPanel.HandleCommand(e.ClickedItem.Name);
        }
        private void Statements_DropDownOpening(object sender, EventArgs e)
        {
            // Icons are set on the submenu when it opens, through a shared helper.
            Utilities.SetMenuIcon((ToolStripDropDownItem)sender);
        }

        private void MStatementsPrint_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag is not null)
            {
                // Statement print items use the same Tags as the list print items (PRINTER,
                // PREVIEW, PDF, HTML), but they go to the details panel, not to HandleCommand.
                detailsPanel.HandleCommand(e.ClickedItem.Tag.ToString());
            }
        }
        #endregion //Multiple Method Forwarding
        #region Menu Events
        private void MListePrint_DropDownOpening(object sender, EventArgs e)
        {
            var item = (ToolStripDropDownItem)sender;

            // Items are looked up by their Name key, so a renamed item would no longer be found
            // here.
            item.DropDownItems["MListePrintPDF"].Image = (Image)Utilities.GetStandardIcon("pdf");
            item.DropDownItems["MListePrintHTML"].Image = (Image)Utilities.GetStandardIcon("html");
        }

        private void MListeExport_DropDownOpening(object sender, EventArgs e)
        {
            var item = (ToolStripDropDownItem)sender;

            // Same lookup by Name, for the export items.
            item.DropDownItems["MListeExcel"].Image = (Image)Utilities.GetStandardIcon("xls");
            item.DropDownItems["MListeCSV"].Image = (Image)Utilities.GetStandardIcon("csv");
        }

        private void TPrint_ButtonClick(object sender, EventArgs e)
        {
            // BeginInvoke delays the command until the click handling has finished. TPrint.Tag is
            // the last chosen output, kept up to date by HandlePrintTool.
            if (TPrint.Tag != null)
                BeginInvoke(new HandleCommandDelegate(HandleCommand), new object[] { TPrint.Tag.ToString() });
        }

        private void TPrint_DropDownOpening(object sender, EventArgs e)
        {
            var item = (ToolStripDropDownItem)sender;

            // Same icon setup as the menu version, for the tool strip's print drop-down.
            item.DropDownItems["TListePDF"].Image = (Image)Utilities.GetStandardIcon("pdf");
            item.DropDownItems["TListeHTML"].Image = (Image)Utilities.GetStandardIcon("html");
        }

        private void TExport_DropDownOpening(object sender, EventArgs e)
        {
            var item = (ToolStripDropDownItem)sender;

            // Same icon setup as the menu version, for the tool strip's export drop-down.
            item.DropDownItems["TListeExcel"].Image = (Image)Utilities.GetStandardIcon("xls");
            item.DropDownItems["TListeCSV"].Image = (Image)Utilities.GetStandardIcon("csv");
        }

        /// <summary>
        /// Shared click handler for the tool strip, the context menu and the list menus. The
        /// clicked item's Tag is the command string.
        /// </summary>
        private void ToolDropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // TPrint is excluded so its own button click is not handled twice. Items with no Tag,
            // such as separators, are ignored.
            if (e.ClickedItem.Tag != null && e.ClickedItem != TPrint)
            {
                // The chosen output is remembered on the split button before the command runs.
                ZalroRix.Shared.Printing.LLFunctions.HandlePrintTool(e.ClickedItem.Tag, "CCAccounts", "AccountListPrintTool",
                    TPrint, TListePrinter, TListePreview, TListePDF, TListeHTML);

                // Queued like in TPrint_ButtonClick, so the click handler returns before the
                // command runs. HandlePrintTool above is called for every tagged item, not only
                // for print outputs.
                BeginInvoke(new HandleCommandDelegate(HandleCommand), new object[] { e.ClickedItem.Tag.ToString() });
            }
        }

        /// <summary>
        /// Wired to TVIEW and PCMenu3. Only the four view entries get a check mark, and sort or
        /// refresh entries are left as they are.
        /// </summary>
        private void View_DropDownOpening(object sender, EventArgs e)
        {
            foreach (ToolStripItem item in ((ToolStripDropDownItem)sender).DropDownItems)
            {
                // Only plain menu items with a Tag are updated. Separators and subclasses are
                // skipped by the exact type check.
                if (item.GetType() != typeof(ToolStripMenuItem) || item.Tag == null)
                    continue;

                // Exactly one of the four view entries ends up checked, the one matching the
                // list's current View.
                switch (item.Tag.ToString())
                {
                    case "VIEW_LARGE":
                        ((ToolStripMenuItem)item).Checked = listViewDataSet.View == View.LargeIcon;
                        break;
                    case "VIEW_SMALL":
                        ((ToolStripMenuItem)item).Checked = listViewDataSet.View == View.SmallIcon;
                        break;
                    case "VIEW_LIST":
                        ((ToolStripMenuItem)item).Checked = listViewDataSet.View == View.List;
                        break;
                    case "VIEW_DETAILS":
                        ((ToolStripMenuItem)item).Checked = listViewDataSet.View == View.Details;
                        break;
                }
            }
        }

        /// <summary>
        /// Wired to TSORT and to the sort submenu of the View menu. Both are ToolStripMenuItem
        /// instances, which the cast below relies on.
        /// </summary>
        private void Sort_DropDownOpening(object sender, EventArgs e)
        {
            foreach (ToolStripItem item in ((ToolStripMenuItem)sender).DropDownItems)
            {
                if (item.GetType() != typeof(ToolStripMenuItem) || item.Tag == null)
                    continue;

                switch (item.Tag.ToString())
                {
                    case "SORT_ACCOUNT":
                        // Sort entries for hidden columns are hidden, so the list cannot be sorted
                        // by a column the user cannot see.
                        item.Visible = olvColumnAccount.IsVisible;
                        ((ToolStripMenuItem)item).Checked = listViewDataSet.SortColumnIndex == olvColumnAccount.Index;
                        break;
                    case "SORT_NAME":
                        item.Visible = olvColumnName.IsVisible;
                        ((ToolStripMenuItem)item).Checked = listViewDataSet.SortColumnIndex == olvColumnName.Index;
                        break;
                    case "SORT_OWNER":
                        item.Visible = olvColumnOwner.IsVisible;
                        ((ToolStripMenuItem)item).Checked = listViewDataSet.SortColumnIndex == olvColumnOwner.Index;
                        break;
                    case "SORT_CURRENCY":
                        item.Visible = olvColumnCurrency.IsVisible;
                        ((ToolStripMenuItem)item).Checked = listViewDataSet.SortColumnIndex == olvColumnCurrency.Index;
                        break;
                    case "SORT_BALANCE":
                        item.Visible = olvColumnSaldo.IsVisible;
                        ((ToolStripMenuItem)item).Checked = listViewDataSet.SortColumnIndex == olvColumnSaldo.Index;
                        break;
                    case "VIEW_GROUPS":
                        ((ToolStripMenuItem)item).Checked = listViewDataSet.ShowGroups;
                        break;
                }
            }
        }

        private void ContextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // Enables for the context items are computed first, and then two labels are set.
            HandleEnables(((ContextMenuStrip)sender).Items);
            var inactiveVisible = Settings.GetProfileBool("CCAccounts", "ShowInactive", true);
            // The label switches between String54 and String53 depending on the stored setting.
            CINACTIVE.Text = inactiveVisible ? Strings.String54 : Strings.String53;

            // Labels the toggle by the focused account, or by the first selected one if the
            // focused row has no object. Nothing changes without a selection.
            if (listViewDataSet.SelectedItems.Count > 0 && listViewDataSet.FocusedItem != null)
            {
                var account = (VWAccount)((OLVListItem)listViewDataSet.FocusedItem).RowObject;
                if (account == null)
                {
                    account = (VWAccount)((OLVListItem)listViewDataSet.SelectedItems[0]).RowObject;
                }

                // Text and image follow the account's Active value, and null counts as false.
                CTOGGLESTATE.Text = Utilities.GetSafeBool(account.Active) ? Strings.String138 : Strings.String139;
                CTOGGLESTATE.Image = Utilities.GetSafeBool(account.Active) ? Images.nok16 : Images.ok16;
            }
        }
        /// <summary>
        /// Runs an import under the given parent window handle. Only the automatic path
        /// (showMessage false) reloads the list here.
        /// </summary>
        private Guid EventCenter_ImportXmlAccountStatements(object commonResponseBag, string valnerelClearingNo, nint parentForm, bool showMessage)
        {
            // The native handle is wrapped so the import dialog gets the caller's window as owner.
            var dlg = new AccountTransactionImport(new WindowWrapper(parentForm));
            // The returned id goes back to whoever raised the event. On the automatic path it is
            // also selected in the reloaded list.
            var guid = dlg.StartImport((CommonResponseBag) commonResponseBag, valnerelClearingNo, showMessage);
            
            if (!showMessage) // no manual import
            {
                RefreshList(guid);
            }
            return guid;
        }
        public void SetFocusToAccountList()
        {
            // Lets other components put keyboard focus on the list.
            listViewDataSet.Focus();
        }
        /// <summary>
        /// MissingAskedBefore makes this prompt appear at most once for the lifetime of this panel,
        /// whatever the user answered. It requires a current mandator and Edit permission.
        /// </summary>
        public void MissingSomething ()
        {
            if (UserContext.Instance.CurrentMandatorAvailable)
            {
                if (MissingAskedBefore)  // Wird bei MissingAccount und missingCashAccount bei "Nein" gesetzt
                                         // wenn User NNICHT neue Konten hinzufuegen will.
                                         // Bei "ja" wird ebenfalls MissingAskBefore gesetzt, ist aber auch nicht
                                         // mehr noetig, da sowieso dialog beendet wird
                    return;
                // Without Edit permission nothing is checked, and MissingAskedBefore stays false,
                // so a later call can still prompt.
                if (!MandatorUserPermission.PermissionGranted(ComponentPermission.Edit))
                    return;

                missingAnyAccount = false;
                missingCashAccount = false;

                // Cash accounts are checked only when the mandator has at least one account. So at
                // most one of the two flags is set.
                if (Account.CountAccounts(UserContext.Instance.CurrentMandatorId, false) == 0)
                {
                    missingAnyAccount = true;
                }
                else
                {
                    if (UserContext.Instance.IsHouseHoldFeatureAndComponentEnabled())
                    {
                        // A null or empty cash collection both count as missing.
                        var accounts = Account.GetCashCollection();
                        if (accounts is null || accounts.Count == 0)
                        {
                            missingCashAccount = true;
                        }
                    }
                }

                // The no-account prompt also needs the electronic booking statements feature. A
                // Yes answer starts UpdateAccountInfo.
                if (missingAnyAccount && UserContext.Instance.IsEnabled(Feature.ElectronicBookingStatements))
                {
                    // The question text depends on whether exactly one mandator exists.
                    if (MessageBox.Show(Mandator.CountMandators() == 1 ? Strings.MissingAnyAccount : Strings.String19, Strings.MissiongAnyAccountTitle,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        UpdateAccountInfo();
                    }
                }
                else if (missingCashAccount && UserContext.Instance.IsHouseHoldFeatureAndComponentEnabled())
                {
                    var msgBox = new MsgBoxCheck();
                    var showAgainLabel = Strings.String133;
                    // This prompt uses MsgBoxCheck keyed by "AskForCashAccount", with
                    // DialogResult.No as its second argument.
                    if (msgBox.Show("AskForCashAccount", DialogResult.No, Strings.String135, showAgainLabel, Strings.String134,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // A Yes answer creates the default cash account and reloads with that
                        // account selected.
                        RefreshList(Account.AddDefaultCashAccount());
                    }
                }
                // Set after either prompt, or after none, so the check is never repeated.
                MissingAskedBefore = true;
            }
        }

        private void AccountListPanel_Load(object sender, EventArgs e)
        {
            // Making the list visible triggers VisibleChanged, which does the first load.
            listViewDataSet.Visible = true;
            // Without ISR support, the ESR toolbar button, the incoming payments menu and the ESR
            // context entry are all hidden.
            if (!UserContext.Instance.IsEnabled(Feature.IsrSupport))
            {
                TEsrUpdate.Visible = false;
                menuZahlungseingaenge.Visible = false;
                CESRCONFIG.Visible = false;
            }
            // Without the electronic booking statements feature, both download entries for account
            // information are hidden.
            if (!UserContext.Instance.IsEnabled(Feature.ElectronicBookingStatements))
            {
                TListeUpdate.Visible = false;
                MDOWNLOAD.Visible = false;
            }
        }
        #endregion
        #region VALNEREL Menu Events
        /// <summary>
        /// Statement menu clicks go to the details panel by Tag. The statement export submenu uses
        /// this handler too.
        /// </summary>
        private void OnBewegungenDropDownKlicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag != null)
            {
                DetailsPanel.HandleCommand(e.ClickedItem.Tag.ToString());
            }
        }
        private void OnZahlungseingaengeDropDownClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Serves the ESR print and export submenus, whose items carry Tags such as PRINTER,
            // PDF, ExportExcel and ExportCSV.
            if (e.ClickedItem.Tag != null)
            {
                DetailsPanel.HandleCommand(e.ClickedItem.Tag.ToString());
            }
        }

        private void OnOriginalFileSave(object sender, EventArgs e)
        {
            // Sends the item's Tag, which InitializeComponent sets to SAVEFILE, to the details
            // panel.
            DetailsPanel.HandleCommand(((ToolStripItem)sender).Tag.ToString());
        }
        private void OnDownloadStatements(object sender, EventArgs e)
        {
            // Sends ESRUPDATE, the same command the toolbar's ESR button sends to the details
            // panel through HandleCommand.
            DetailsPanel.HandleCommand(((ToolStripItem)sender).Tag.ToString());
        }

        internal void OnMt940Import(object sender, EventArgs e)
        {
            // Import, category assignment, reload and ISR export all run under one account list
            // lock, in that order. The reload must follow the import so new accounts appear.
            if (!AccountLockEntryProtocol())
                return;

            try
            {
                // The import receives this panel.
                Mt940Import.OnMt940Import(this);
                // If the configuration tells us to do so, we do categories assigning right after the import.
                AssignCategories();
                RefreshList();
                ImportIsrData();
            }
            finally
            {
                AccountLockExitProtocol();
            }
        }


        private void ShowHideInactiveAccounts()
        {
            var inactiveVisible = Settings.GetProfileBool("CCAccounts", "ShowInactive", true);
            // The setting is flipped and stored before the reload, because PopulateDataListView
            // reads it to decide on the Active column.
            Settings.WriteProfileBool("CCAccounts", "ShowInactive", !inactiveVisible);
            RefreshList(Guid.Empty);
            // Tells other components that the display mode has changed.
            EventCenter.FireAccountDisplayMode();
        }
        #endregion
        internal void TsbRoules_Click(object sender, EventArgs e)
        {
            var dlg = new ZalroRix.PaymentComponents.PCAccounts.Forms.DlgRouleAssistant();
            // Shown modally, without the account list lock and without an owner.
            dlg.ShowDialog();
        }

        private void PCMenu1_DropDownOpening(object sender, EventArgs e)
        {
            // Enables in the account menu are recomputed each time it opens.
            HandleEnables(((ToolStripMenuItem)sender).DropDownItems);
        }
        private void ListViewDataSet_SelectionChanged(object sender, EventArgs e)
        {
            // Selection changes update the tool strip at once, while the details panel waits for
            // the debounce timer.
            HandleEnables(toolStrip1.Items);
        }
        /// <summary>
        /// Separators are made visible again first, then the first visible item and the last item
        /// are hidden if they are separators. This keeps a menu from opening or closing with a
        /// divider.
        /// </summary>
        private void SeparatorOrganisator(ToolStripItemCollection items)
        {
            // bestehende menuitems in ein array
            var itemArray = new ToolStripItem[items.Count];
            // itemArray holds only visible items, packed from index 0. For example, visible
            // [separator, A, separator] ends with both separators hidden and A shown.
            var itemArrayCount = 0;
            foreach (ToolStripItem item in items)
            {
                // Exact type check. Every separator is made visible again before the ends are
                // checked.
                if (item.GetType() == typeof(ToolStripSeparator))
                    item.Visible = true;

                if (item.Visible)
                {
                    itemArray[itemArrayCount] = item;
                    itemArrayCount++;
                }
            }


            // Only the first visible item counts, because hidden items are left out of itemArray.
            if (itemArray.Length > 0 && itemArray[0] != null &&
                itemArray[0].GetType() == typeof(ToolStripSeparator))
                itemArray[0].Visible = false;


            // This checks the last item in the collection, even if it is hidden.
            if (items.Count > 0 && items[items.Count - 1] != null &&
                items[items.Count - 1].GetType() == typeof(ToolStripSeparator))
                items[items.Count - 1].Visible = false;
        }

        public void HandleEnables(ToolStripItemCollection items)
        {
            // In the designer there is no user context, so nothing is changed.
            if (Utilities.DesignMode())
                return;

            // Edit permission is read once per call and reused for every item.
            var hasEditAccountPermission = MandatorUserPermission.PermissionGranted(ComponentPermission.Edit);

            foreach (ToolStripItem item in items)
            {
                if (item.GetType() == typeof(ToolStripMenuItem) || item.GetType() == typeof(ToolStripButton) || item.GetType() == typeof(ToolStripSplitButton) || item.GetType() == typeof(ToolStripDropDownButton))
                    if (item.Tag != null)
                    {
                        // The account type is read only when exactly one row is selected.
                        // Otherwise it stays Undefined, which turns off ESRUPDATE and ESRCONFIG.
                        var accountType =
                            DebitAccountType.Undefined;
                        // The type is read again for every tagged item, always from the same
                        // selected row.
                        if (listViewDataSet.SelectedItems.Count == 1)
                        {
                            var varAccData = (VWAccount) ((OLVListItem) listViewDataSet.SelectedItem).RowObject;
                            if (varAccData != null)
                            {
                                // Enum.Parse on Type.ToString() throws if Type is null or not a
                                // defined value.
                                accountType =
                                    (DebitAccountType)
                                    Enum.Parse(typeof (DebitAccountType),
                                                       varAccData.Type.ToString());
                            }
                        }

                        string tag = item.Tag.ToString();
                        switch (tag)
                        {
                            case "NEW":
                                // NEW needs only Edit permission, not a selection.
                                item.Enabled = hasEditAccountPermission;
                                break;
                            case "EDIT":
                                // EDIT needs exactly one selected account, while DELETE and TOGGLE
                                // accept several.
                                item.Enabled = hasEditAccountPermission && listViewDataSet.SelectedItems.Count == 1;
                                break;
                            case "DELETE":
                                item.Enabled = hasEditAccountPermission && listViewDataSet.SelectedItems.Count > 0;
                                break;
                            case "PRINT":
                            case "PRINTER":
                            case "PREVIEW":
                            case "PDF":
                            case "HTML":
                            case "EXPORT":
                                // Print and export depend only on the list having rows, not on a
                                // selection.
                                item.Enabled = listViewDataSet.Items.Count > 0;
                                break;
                            case "BALANCE":
                                // Balances are shown for exactly one selected account.
                                item.Enabled = listViewDataSet.SelectedItems.Count == 1;
                                break;
                            case "UPDATE":
                                // UPDATE depends only on Export permission, not on the selection.
                                item.Enabled = MandatorUserPermission.PermissionGranted(ComponentPermission.Export);
                                break;
                            case "ESRUPDATE":
                                // Enabled only for exactly one selected account whose type is
                                // neither Undefined nor CashAndInvoicingWithQrIbanAndEsr, and only
                                // with Export permission.
                                item.Enabled = accountType != DebitAccountType.CashAndInvoicingWithQrIbanAndEsr
                                    && accountType != DebitAccountType.Undefined
                                    && MandatorUserPermission.PermissionGranted(ComponentPermission.Export);
                                break;
                            case "TOGGLE":
                                item.Enabled = hasEditAccountPermission && listViewDataSet.SelectedItems.Count > 0;
                                break;
                            case "ESRCONFIG":
                                // ESRCONFIG adds Edit permission and the ISR feature to the same
                                // type rule.
                                item.Enabled = accountType != DebitAccountType.CashAndInvoicingWithQrIbanAndEsr
                                    && accountType != DebitAccountType.Undefined
                                    && hasEditAccountPermission
                                    && listViewDataSet.SelectedItems.Count == 1
                                    && UserContext.Instance.IsEnabled(Feature.IsrSupport);
                                break;
                        }
                    }
            }
            // Runs after every call, even for collections without tagged items.
            SeparatorOrganisator(items);
        }

        /// <summary>
        /// When the parent menu is disabled, every child is disabled regardless of its Tag.
        /// Otherwise the counts come from the details panel, which must be assigned.
        /// </summary>
        public void HandleEnablesStatements(ToolStripItemCollection items, bool parentIsEnabled)
        {
            // Edit permission is read once, before the loop.
            var hasEditAccountPermission = MandatorUserPermission.PermissionGranted(ComponentPermission.Edit);

            foreach (ToolStripItem item in items)
            {
                // Only menu items and buttons are touched. Split and drop-down buttons are skipped
                // here, unlike in HandleEnables.
                if (item.GetType() == typeof(ToolStripMenuItem) || item.GetType() == typeof(ToolStripButton))
                {
                    if (!parentIsEnabled)
                    {
                        // A disabled parent disables every child, whatever its Tag.
                        item.Enabled = false;
                    }
                    else
                    {
                        if (item.Tag != null)
                        {
                            switch (item.Tag.ToString())
                            {
                                case "NEW":
                                    item.Enabled = hasEditAccountPermission;
                                    break;
                                case "EDIT":
                                    // Statement commands read their selection counts from the
                                    // details panel, not from this list.
                                    item.Enabled = hasEditAccountPermission && detailsPanel.SelectedStatementsCount == 1;
                                    break;
                                case "DELETE":
                                    item.Enabled = hasEditAccountPermission && detailsPanel.SelectedStatementsCount > 0;
                                    break;
                                case "ROULES":
                                    item.Enabled = hasEditAccountPermission;
                                    break;
                                case "DEFROULES":
                                    item.Enabled = hasEditAccountPermission;
                                    break;
                                case "ESRUPDATE":
                                case "UPDATE":
                                    item.Enabled = MandatorUserPermission.PermissionGranted(ComponentPermission.Export);
                                    break;
                                case "PRINTMENUESR":
                                    // The ESR print and export menus need at least one ESR entry
                                    // in the details panel.
                                    item.Enabled = DetailsPanel.EsrCount > 0;
                                    break;
                                case "EXPORTMENUESR":
                                    item.Enabled = DetailsPanel.EsrCount > 0;
                                    break;
                                case "SAVEFILE":
                                    // Saving the original needs at least one selected ESR entry.
                                    item.Enabled = DetailsPanel.SelectedEsrCount > 0;
                                    break;
                                case "PRINTMENU":
                                    // Statement print and export menus need at least one
                                    // statement.
                                    item.Enabled = DetailsPanel.StatementsCount > 0;
                                    break;
                                case "EXPORTMENU":
                                    item.Enabled = DetailsPanel.StatementsCount > 0;
                                    break;
                            }
                        }
                    }
                }
            }
        }

        private void DetailsMenu_DropDownOpening(object sender, EventArgs e)
        {
            // menuitems organisieren
            HandleEnablesStatements(((ToolStripMenuItem)sender).DropDownItems, ((ToolStripMenuItem)sender).Enabled);
            // The categories entry follows the household feature each time the menu opens.
            mnCategories.Visible = UserContext.Instance.IsHouseHoldFeatureAndComponentEnabled();
        }

        private void MStatementsPrint_DropDownOpening(object sender, EventArgs e)
        {
            // Icons are set each time the menu opens.
            MStatementsPDF.Image = (Image)Utilities.GetStandardIcon("pdf");
            MStatementsHTML.Image = (Image)Utilities.GetStandardIcon("html");
        }

        private void MnSlipsPrint_DropDownOpening(object sender, EventArgs e)
        {
            // Same icon setup as the statement print menu, for slips.
            MSlipsPDF.Image = (Image)Utilities.GetStandardIcon("pdf");
            MSlipsHTML.Image = (Image)Utilities.GetStandardIcon("html");
        }

        private void MnSlipsPrint_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag is not null)
            {
                // Slip commands such as SPRINTER, SPREVIEW, SPDF, SHTML and SLLDESIGNEROPTION go
                // to the details panel.
                detailsPanel.HandleCommand(e.ClickedItem.Tag.ToString());
            }
        }

        private string DisplayFormat(string bc, string ibanAccount, string propAccount)
        {
            // Calls the GetNumberAsDisplayText extension on the number, with PropNumber and Bc as
            // arguments.
            return ibanAccount.GetNumberAsDisplayText(propAccount, bc);
        }
        /// <summary>
        /// For each account noted by the import, Bc "99" is cleared, the currency is set to CHF,
        /// and the info dialog is shown. A failing account is logged and skipped. The list is then
        /// reset so these accounts are not processed again.
        /// </summary>
        internal static void EditNewAccounts()
        {
            // newAccounts is a static list on Import. A null list skips everything, including the
            // reset below.
            if (ImportExport.Import.newAccounts != null)
            {
                foreach (var accountId in ImportExport.Import.newAccounts)
                {
                    try
                    {
                        // Each account is loaded again from the user database by its id.
                        var accountToUpdate = Account.GetAccount(KindOfDB.UserData, accountId);
                        if (accountToUpdate.Bc == "99")
                        {
                            // The Account contains these Currency related BCs (Bank Clearing Numbers)
                            // The current data base design forbids such BC. We moved these BCs to the Currency String
                            accountToUpdate.Bc = string.Empty;

                        }
                        // CHF is set for every listed account, whether or not its Bc was "99".
                        accountToUpdate.Currency = "CHF";

                        // The account is saved before its info dialog is shown.
                        accountToUpdate.Save();
                        Mt940Import.ShowAccountInfoDlg(accountToUpdate);
                    }

                    catch (Exception ex)
                    {
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Error, ex);
                    }
                }
                // The list is replaced even when some accounts failed, so failed accounts are not
                // processed again.
                ImportExport.Import.newAccounts = new List<Guid>();
            }
        }

        internal void AssignCategories()
        {
            // The feedback dialog opens only with the household feature on, imported rows present,
            // and the UseCategories setting on (default true).
            if (UserContext.Instance.IsEnabled(Feature.HouseHold)
                && ImportExport.Import.accountTable != null
                && ImportExport.Import.accountTable.Rows != null
                && ImportExport.Import.accountTable.Rows.Count > 0
                && Settings.GetProfileBool("CCAccounts", "UseCategories", true))
            {
                // The imported account table goes to the feedback dialog, owned by this panel and
                // disposed afterwards.
                using (var dlg = new DlgAccountDownloadFeedback(ImportExport.Import.accountTable))
                {
                    dlg.ShowDialog(this);
                }
            }
        }

        internal void ImportIsrData()
        {
            // Exports and shows ISR data as camt053 only when the last import file had any.
            if (ImportExport.Import.IsrFileHasData())
            {
                // Init, Export and Show are called in this order on the static exporter, with
                // camt053 as the file type.
                EsrV11Export.Init(null);
                EsrV11Export.Export(EsrV11Export.FileType.camt053);
                EsrV11Export.Show();
            }
        }

        private void EventCenter_AccountsSynchronized()
        {
            // Same as F5: reloads with the selection kept and fires AccountListModified.
            RefreshList();
        }

    #region Windows Form Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // The event handlers are unsubscribed so the static EventCenter no longer references a
      // disposed panel.
      if (disposing)
      {
	      // Designer components are disposed first, then the static handlers are removed.
	      if (components != null) {
		      components.Dispose();
	      }
      }
      if (disposing)
      {
        EventCenter.ExternalAccountListModified -= EventCenter_ExternalAccountAdded;
        EventCenter.PermissionsModified -= EventCenter_PermissionsModified;
        EventCenter.AccountBalanceChanged -= EventCenter_AccountBalanceChanged;
        EventCenter.ImportXmlAccountStatements -= EventCenter_ImportXmlAccountStatements;
        EventCenter.FocusOnStatements -= EventCenter_FocusOnStatements;
        EventCenter.PCComponentSwitched -= EventCenter_PCComponentSwitched;
      }
      // The base class disposes the child controls.
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds every strip, menu, list column and component, sets each item's Tag to its command
    /// string, and wires the click and opening handlers above. The Tags set here have to match the
    /// cases in HandleCommand, HandleEnables, HandleEnablesStatements and the view and sort
    /// handlers, and the list items are found by their Name in the DropDownOpening handlers.
    /// </summary>
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountListPanel));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CADD = new System.Windows.Forms.ToolStripMenuItem();
            this.CEDIT = new System.Windows.Forms.ToolStripMenuItem();
            this.CESRCONFIG = new System.Windows.Forms.ToolStripMenuItem();
            this.CDELETE = new System.Windows.Forms.ToolStripMenuItem();
            this.CTOGGLESTATE = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.CINACTIVE = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.TAccountTransfer = new System.Windows.Forms.ToolStripButton();
            this.TListeUpdate = new System.Windows.Forms.ToolStripButton();
            this.TEsrUpdate = new System.Windows.Forms.ToolStripButton();
            this.tSearchStatement = new System.Windows.Forms.ToolStripButton();
            this.TADD = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.TEDIT = new System.Windows.Forms.ToolStripButton();
            this.TDELETE = new System.Windows.Forms.ToolStripButton();
            this.TPrint = new System.Windows.Forms.ToolStripSplitButton();
            this.TListePrinter = new System.Windows.Forms.ToolStripMenuItem();
            this.TListePreview = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.TListePDF = new System.Windows.Forms.ToolStripMenuItem();
            this.TListeHTML = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.tLLDesign1 = new System.Windows.Forms.ToolStripMenuItem();
            this.TExport = new System.Windows.Forms.ToolStripDropDownButton();
            this.TListeExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.TListeCSV = new System.Windows.Forms.ToolStripMenuItem();
            this.TVIEW = new System.Windows.Forms.ToolStripDropDownButton();
            this.TVIEW_SYMBOLS = new System.Windows.Forms.ToolStripMenuItem();
            this.TVIEW_SMALLSYMBOLS = new System.Windows.Forms.ToolStripMenuItem();
            this.TVIEW_DETAILS = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.TSORT = new System.Windows.Forms.ToolStripMenuItem();
            this.TVIEW_ACCOUNT = new System.Windows.Forms.ToolStripMenuItem();
            this.TVIEW_NAME = new System.Windows.Forms.ToolStripMenuItem();
            this.TVIEW_OWNER = new System.Windows.Forms.ToolStripMenuItem();
            this.TVIEW_CURRENCY = new System.Windows.Forms.ToolStripMenuItem();
            this.TVIEW_SALDO = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.TVIEW_GROUPS = new System.Windows.Forms.ToolStripMenuItem();
            this.tbBalance = new System.Windows.Forms.ToolStripButton();
            this.saveFileDialogExcel = new System.Windows.Forms.SaveFileDialog();
            this.saveFileDialogCSV = new System.Windows.Forms.SaveFileDialog();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.PCMenu1 = new System.Windows.Forms.ToolStripMenuItem();
            this.MADD = new System.Windows.Forms.ToolStripMenuItem();
            this.MEDIT = new System.Windows.Forms.ToolStripMenuItem();
            this.MDELETE = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.konsistenzÜberprüfenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MDOWNLOAD = new System.Windows.Forms.ToolStripMenuItem();
            this.MListePrint = new System.Windows.Forms.ToolStripMenuItem();
            this.MListePrinter = new System.Windows.Forms.ToolStripMenuItem();
            this.MListePreview = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.MListePrintPDF = new System.Windows.Forms.ToolStripMenuItem();
            this.MListePrintHTML = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.MListeExport = new System.Windows.Forms.ToolStripMenuItem();
            this.MListeExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.MListeCSV = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1Mt940Import = new System.Windows.Forms.ToolStripMenuItem();
            this.PCMenu2 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuBewegungen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mnEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.druckenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MStatementsPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.MStatementsPrinter = new System.Windows.Forms.ToolStripMenuItem();
            this.MStatementsPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.MStatementsPDF = new System.Windows.Forms.ToolStripMenuItem();
            this.MStatementsHTML = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.druckvorlageGestaltenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnSlipsPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.MSlipsPDF = new System.Windows.Forms.ToolStripMenuItem();
            this.MSlipsHTML = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            this.MStatementsExport = new System.Windows.Forms.ToolStripMenuItem();
            this.MStatementsExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.MStatementsCSV = new System.Windows.Forms.ToolStripMenuItem();
            this.mnSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnCategories = new System.Windows.Forms.ToolStripMenuItem();
            this.mnRoules = new System.Windows.Forms.ToolStripMenuItem();
            this.menuZahlungseingaenge = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.ZStatementsPrinter = new System.Windows.Forms.ToolStripMenuItem();
            this.ZStatementsPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ZStatementsPDF = new System.Windows.Forms.ToolStripMenuItem();
            this.ZStatementsHTML = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.originaldateiSpeichernUnterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.downloadZahlungseingängeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.PCMenu3 = new System.Windows.Forms.ToolStripMenuItem();
            this.MVIEW_SYMBOLS = new System.Windows.Forms.ToolStripMenuItem();
            this.MVIEW_SMALL = new System.Windows.Forms.ToolStripMenuItem();
            this.MVIEW_LIST = new System.Windows.Forms.ToolStripMenuItem();
            this.MVIEW_DETAILS = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.symboleAnordnenNachToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.MVIEW_ACCOUNT = new System.Windows.Forms.ToolStripMenuItem();
            this.MVIEW_NAME = new System.Windows.Forms.ToolStripMenuItem();
            this.MVIEW_OWNER = new System.Windows.Forms.ToolStripMenuItem();
            this.MVIEW_CURRENCY = new System.Windows.Forms.ToolStripMenuItem();
            this.MVIEW_SALDO = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.MVIEW_GROUPS = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            this.aktualisierenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.listLabel1 = new combit.Reporting.ListLabel(this.components);
            this.panelTitle1 = new ZalroRix.Shared.GUI.Controls.Panels.PanelTitle();
            this.listViewDataSet = new ZalroRix.PaymentComponents.PCAccounts.Classes.AccountDataListView();
            this.olvColumnAccount = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvActiv = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnBC = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnBankName = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnType = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnName = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnOwner = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnESRInfo = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnCurrency = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnSaldo = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnLastUpdate = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.contextMenuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CADD,
            this.CEDIT,
            this.CESRCONFIG,
            this.CDELETE,
            this.CTOGGLESTATE,
            this.toolStripSeparator15,
            this.CINACTIVE});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStrip1_Opening);
            this.contextMenuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ToolDropDownItemClicked);
            // 
            // CADD
            // 
            resources.ApplyResources(this.CADD, "CADD");
            this.CADD.Name = "CADD";
            this.CADD.Tag = "NEW";
            // 
            // CEDIT
            // 
            resources.ApplyResources(this.CEDIT, "CEDIT");
            this.CEDIT.Name = "CEDIT";
            this.CEDIT.Tag = "EDIT";
            // 
            // CESRCONFIG
            // 
            this.CESRCONFIG.Name = "CESRCONFIG";
            resources.ApplyResources(this.CESRCONFIG, "CESRCONFIG");
            this.CESRCONFIG.Tag = "ESRCONFIG";
            // 
            // CDELETE
            // 
            resources.ApplyResources(this.CDELETE, "CDELETE");
            this.CDELETE.Name = "CDELETE";
            this.CDELETE.Tag = "DELETE";
            // 
            // CTOGGLESTATE
            // 
            resources.ApplyResources(this.CTOGGLESTATE, "CTOGGLESTATE");
            this.CTOGGLESTATE.Name = "CTOGGLESTATE";
            this.CTOGGLESTATE.Tag = "TOGGLE";
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            resources.ApplyResources(this.toolStripSeparator15, "toolStripSeparator15");
            // 
            // CINACTIVE
            // 
            resources.ApplyResources(this.CINACTIVE, "CINACTIVE");
            this.CINACTIVE.Name = "CINACTIVE";
            this.CINACTIVE.Tag = "INACTIVE";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "waehrung_schweiz.png");
            this.imageList1.Images.SetKeyName(1, "waehrung_euro.png");
            this.imageList1.Images.SetKeyName(2, "waehrung_dolar.png");
            this.imageList1.Images.SetKeyName(3, "waehrung_fw.png");
            this.imageList1.Images.SetKeyName(4, "wir.png");
            this.imageList1.Images.SetKeyName(5, "banken.png");
            this.imageList1.Images.SetKeyName(6, "post16.png");
            this.imageList1.Images.SetKeyName(7, "coins.png");
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "waehrung_schweiz_32x32.png");
            this.imageList2.Images.SetKeyName(1, "waehrung_euro_32x32.png");
            this.imageList2.Images.SetKeyName(2, "waehrung_dolar_32x32.png");
            this.imageList2.Images.SetKeyName(3, "waehrung_fw_32x32.png");
            this.imageList2.Images.SetKeyName(4, "wir32.ico");
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TAccountTransfer,
            this.TListeUpdate,
            this.TEsrUpdate,
            this.tSearchStatement,
            this.TADD,
            this.toolStripSeparator4,
            this.TEDIT,
            this.TDELETE,
            this.TPrint,
            this.TExport,
            this.TVIEW,
            this.tbBalance});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Stretch = true;
            this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ToolDropDownItemClicked);
            // 
            // TAccountTransfer
            // 
            resources.ApplyResources(this.TAccountTransfer, "TAccountTransfer");
            this.TAccountTransfer.Name = "TAccountTransfer";
            this.TAccountTransfer.Tag = "ACCOUNTTRANSFER";
            // 
            // TListeUpdate
            // 
            resources.ApplyResources(this.TListeUpdate, "TListeUpdate");
            this.TListeUpdate.Name = "TListeUpdate";
            this.TListeUpdate.Tag = "UPDATE";
            // 
            // TEsrUpdate
            // 
            resources.ApplyResources(this.TEsrUpdate, "TEsrUpdate");
            this.TEsrUpdate.Name = "TEsrUpdate";
            this.TEsrUpdate.Tag = "ESRUPDATE";
            // 
            // tSearchStatement
            // 
            resources.ApplyResources(this.tSearchStatement, "tSearchStatement");
            this.tSearchStatement.Name = "tSearchStatement";
            this.tSearchStatement.Tag = "SEARCH";
            // 
            // TADD
            // 
            resources.ApplyResources(this.TADD, "TADD");
            this.TADD.Name = "TADD";
            this.TADD.Tag = "NEW";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // TEDIT
            // 
            resources.ApplyResources(this.TEDIT, "TEDIT");
            this.TEDIT.Name = "TEDIT";
            this.TEDIT.Tag = "EDIT";
            // 
            // TDELETE
            // 
            resources.ApplyResources(this.TDELETE, "TDELETE");
            this.TDELETE.Name = "TDELETE";
            this.TDELETE.Tag = "DELETE";
            // 
            // TPrint
            // 
            this.TPrint.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TListePrinter,
            this.TListePreview,
            this.toolStripSeparator9,
            this.TListePDF,
            this.TListeHTML,
            this.toolStripSeparator16,
            this.tLLDesign1});
            resources.ApplyResources(this.TPrint, "TPrint");
            this.TPrint.Name = "TPrint";
            this.TPrint.Tag = "PRINT";
            this.TPrint.ButtonClick += new System.EventHandler(this.TPrint_ButtonClick);
            this.TPrint.DropDownOpening += new System.EventHandler(this.TPrint_DropDownOpening);
            this.TPrint.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ToolDropDownItemClicked);
            // 
            // TListePrinter
            // 
            this.TListePrinter.Name = "TListePrinter";
            resources.ApplyResources(this.TListePrinter, "TListePrinter");
            this.TListePrinter.Tag = "PRINTER";
            // 
            // TListePreview
            // 
            this.TListePreview.Name = "TListePreview";
            resources.ApplyResources(this.TListePreview, "TListePreview");
            this.TListePreview.Tag = "PREVIEW";
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // TListePDF
            // 
            this.TListePDF.Name = "TListePDF";
            resources.ApplyResources(this.TListePDF, "TListePDF");
            this.TListePDF.Tag = "PDF";
            // 
            // TListeHTML
            // 
            this.TListeHTML.Name = "TListeHTML";
            resources.ApplyResources(this.TListeHTML, "TListeHTML");
            this.TListeHTML.Tag = "HTML";
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            resources.ApplyResources(this.toolStripSeparator16, "toolStripSeparator16");
            this.toolStripSeparator16.Tag = "LLDESIGNEROPTION";
            // 
            // tLLDesign1
            // 
            this.tLLDesign1.Name = "tLLDesign1";
            resources.ApplyResources(this.tLLDesign1, "tLLDesign1");
            this.tLLDesign1.Tag = "LLDESIGNEROPTION";
            // 
            // TExport
            // 
            this.TExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TListeExcel,
            this.TListeCSV});
            resources.ApplyResources(this.TExport, "TExport");
            this.TExport.Name = "TExport";
            this.TExport.Tag = "EXPORT";
            this.TExport.DropDownOpening += new System.EventHandler(this.TExport_DropDownOpening);
            this.TExport.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ToolDropDownItemClicked);
            // 
            // TListeExcel
            // 
            this.TListeExcel.Name = "TListeExcel";
            resources.ApplyResources(this.TListeExcel, "TListeExcel");
            this.TListeExcel.Tag = "EXCEL";
            // 
            // TListeCSV
            // 
            this.TListeCSV.Name = "TListeCSV";
            resources.ApplyResources(this.TListeCSV, "TListeCSV");
            this.TListeCSV.Tag = "CSV";
            // 
            // TVIEW
            // 
            this.TVIEW.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TVIEW_SYMBOLS,
            this.TVIEW_SMALLSYMBOLS,
            this.TVIEW_DETAILS,
            this.toolStripSeparator7,
            this.TSORT});
            resources.ApplyResources(this.TVIEW, "TVIEW");
            this.TVIEW.Name = "TVIEW";
            this.TVIEW.DropDownOpening += new System.EventHandler(this.View_DropDownOpening);
            this.TVIEW.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ToolDropDownItemClicked);
            // 
            // TVIEW_SYMBOLS
            // 
            this.TVIEW_SYMBOLS.DoubleClickEnabled = true;
            this.TVIEW_SYMBOLS.Name = "TVIEW_SYMBOLS";
            resources.ApplyResources(this.TVIEW_SYMBOLS, "TVIEW_SYMBOLS");
            this.TVIEW_SYMBOLS.Tag = "VIEW_LARGE";
            // 
            // TVIEW_SMALLSYMBOLS
            // 
            this.TVIEW_SMALLSYMBOLS.CheckOnClick = true;
            this.TVIEW_SMALLSYMBOLS.Name = "TVIEW_SMALLSYMBOLS";
            resources.ApplyResources(this.TVIEW_SMALLSYMBOLS, "TVIEW_SMALLSYMBOLS");
            this.TVIEW_SMALLSYMBOLS.Tag = "VIEW_SMALL";
            // 
            // TVIEW_DETAILS
            // 
            this.TVIEW_DETAILS.CheckOnClick = true;
            this.TVIEW_DETAILS.Name = "TVIEW_DETAILS";
            resources.ApplyResources(this.TVIEW_DETAILS, "TVIEW_DETAILS");
            this.TVIEW_DETAILS.Tag = "VIEW_DETAILS";
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // TSORT
            // 
            this.TSORT.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TVIEW_ACCOUNT,
            this.TVIEW_NAME,
            this.TVIEW_OWNER,
            this.TVIEW_CURRENCY,
            this.TVIEW_SALDO,
            this.toolStripSeparator8,
            this.TVIEW_GROUPS});
            this.TSORT.Name = "TSORT";
            resources.ApplyResources(this.TSORT, "TSORT");
            this.TSORT.DropDownOpening += new System.EventHandler(this.Sort_DropDownOpening);
            this.TSORT.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ToolDropDownItemClicked);
            // 
            // TVIEW_ACCOUNT
            // 
            this.TVIEW_ACCOUNT.Name = "TVIEW_ACCOUNT";
            resources.ApplyResources(this.TVIEW_ACCOUNT, "TVIEW_ACCOUNT");
            this.TVIEW_ACCOUNT.Tag = "SORT_ACCOUNT";
            // 
            // TVIEW_NAME
            // 
            this.TVIEW_NAME.Name = "TVIEW_NAME";
            resources.ApplyResources(this.TVIEW_NAME, "TVIEW_NAME");
            this.TVIEW_NAME.Tag = "SORT_NAME";
            // 
            // TVIEW_OWNER
            // 
            this.TVIEW_OWNER.Name = "TVIEW_OWNER";
            resources.ApplyResources(this.TVIEW_OWNER, "TVIEW_OWNER");
            this.TVIEW_OWNER.Tag = "SORT_OWNER";
            // 
            // TVIEW_CURRENCY
            // 
            this.TVIEW_CURRENCY.Name = "TVIEW_CURRENCY";
            resources.ApplyResources(this.TVIEW_CURRENCY, "TVIEW_CURRENCY");
            this.TVIEW_CURRENCY.Tag = "SORT_CURRENCY";
            // 
            // TVIEW_SALDO
            // 
            this.TVIEW_SALDO.Name = "TVIEW_SALDO";
            resources.ApplyResources(this.TVIEW_SALDO, "TVIEW_SALDO");
            this.TVIEW_SALDO.Tag = "SORT_BALANCE";
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // TVIEW_GROUPS
            // 
            this.TVIEW_GROUPS.Name = "TVIEW_GROUPS";
            resources.ApplyResources(this.TVIEW_GROUPS, "TVIEW_GROUPS");
            this.TVIEW_GROUPS.Tag = "VIEW_GROUPS";
            // 
            // tbBalance
            // 
            resources.ApplyResources(this.tbBalance, "tbBalance");
            this.tbBalance.Name = "tbBalance";
            this.tbBalance.Tag = "BALANCE";
            // 
            // saveFileDialogExcel
            // 
            this.saveFileDialogExcel.DefaultExt = "xml";
            resources.ApplyResources(this.saveFileDialogExcel, "saveFileDialogExcel");
            this.saveFileDialogExcel.RestoreDirectory = true;
            // 
            // saveFileDialogCSV
            // 
            this.saveFileDialogCSV.DefaultExt = "csv";
            resources.ApplyResources(this.saveFileDialogCSV, "saveFileDialogCSV");
            this.saveFileDialogCSV.RestoreDirectory = true;
            // 
            // menuStrip1
            // 
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PCMenu1,
            this.PCMenu2,
            this.PCMenu3});
            this.menuStrip1.Name = "menuStrip1";
            // 
            // PCMenu1
            // 
            this.PCMenu1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MADD,
            this.MEDIT,
            this.MDELETE,
            this.toolStripSeparator13,
            this.konsistenzÜberprüfenToolStripMenuItem,
            this.MDOWNLOAD,
            this.MListePrint,
            this.MListeExport,
            this.menuStrip1Mt940Import});
            this.PCMenu1.Name = "PCMenu1";
            resources.ApplyResources(this.PCMenu1, "PCMenu1");
            this.PCMenu1.Tag = "AccountList";
            this.PCMenu1.DropDownOpening += new System.EventHandler(this.PCMenu1_DropDownOpening);
            this.PCMenu1.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ToolDropDownItemClicked);
            // 
            // MADD
            // 
            resources.ApplyResources(this.MADD, "MADD");
            this.MADD.Name = "MADD";
            this.MADD.Tag = "NEW";
            // 
            // MEDIT
            // 
            resources.ApplyResources(this.MEDIT, "MEDIT");
            this.MEDIT.Name = "MEDIT";
            this.MEDIT.Tag = "EDIT";
            // 
            // MDELETE
            // 
            resources.ApplyResources(this.MDELETE, "MDELETE");
            this.MDELETE.Name = "MDELETE";
            this.MDELETE.Tag = "DELETE";
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
            // 
            // konsistenzÜberprüfenToolStripMenuItem
            // 
            this.konsistenzÜberprüfenToolStripMenuItem.Name = "konsistenzÜberprüfenToolStripMenuItem";
            resources.ApplyResources(this.konsistenzÜberprüfenToolStripMenuItem, "konsistenzÜberprüfenToolStripMenuItem");
            this.konsistenzÜberprüfenToolStripMenuItem.Tag = "CHECK";
            // 
            // MDOWNLOAD
            // 
            resources.ApplyResources(this.MDOWNLOAD, "MDOWNLOAD");
            this.MDOWNLOAD.Name = "MDOWNLOAD";
            this.MDOWNLOAD.Tag = "UPDATE";
            // 
            // MListePrint
            // 
            this.MListePrint.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MListePrinter,
            this.MListePreview,
            this.toolStripSeparator12,
            this.MListePrintPDF,
            this.MListePrintHTML,
            this.toolStripSeparator17,
            this.toolStripMenuItem1});
            resources.ApplyResources(this.MListePrint, "MListePrint");
            this.MListePrint.Name = "MListePrint";
            this.MListePrint.DropDownOpening += new System.EventHandler(this.MListePrint_DropDownOpening);
            this.MListePrint.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ToolDropDownItemClicked);
            // 
            // MListePrinter
            // 
            this.MListePrinter.Name = "MListePrinter";
            resources.ApplyResources(this.MListePrinter, "MListePrinter");
            this.MListePrinter.Tag = "PRINTER";
            // 
            // MListePreview
            // 
            this.MListePreview.Name = "MListePreview";
            resources.ApplyResources(this.MListePreview, "MListePreview");
            this.MListePreview.Tag = "PREVIEW";
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            // 
            // MListePrintPDF
            // 
            this.MListePrintPDF.Name = "MListePrintPDF";
            resources.ApplyResources(this.MListePrintPDF, "MListePrintPDF");
            this.MListePrintPDF.Tag = "PDF";
            // 
            // MListePrintHTML
            // 
            this.MListePrintHTML.Name = "MListePrintHTML";
            resources.ApplyResources(this.MListePrintHTML, "MListePrintHTML");
            this.MListePrintHTML.Tag = "HTML";
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            resources.ApplyResources(this.toolStripSeparator17, "toolStripSeparator17");
            this.toolStripSeparator17.Tag = "LLDESIGNEROPTION";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Tag = "LLDESIGNEROPTION";
            // 
            // MListeExport
            // 
            this.MListeExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MListeExcel,
            this.MListeCSV});
            resources.ApplyResources(this.MListeExport, "MListeExport");
            this.MListeExport.Name = "MListeExport";
            this.MListeExport.DropDownOpening += new System.EventHandler(this.MListeExport_DropDownOpening);
            this.MListeExport.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ToolDropDownItemClicked);
            // 
            // MListeExcel
            // 
            this.MListeExcel.Name = "MListeExcel";
            resources.ApplyResources(this.MListeExcel, "MListeExcel");
            this.MListeExcel.Tag = "EXCEL";
            // 
            // MListeCSV
            // 
            this.MListeCSV.Name = "MListeCSV";
            resources.ApplyResources(this.MListeCSV, "MListeCSV");
            this.MListeCSV.Tag = "CSV";
            // 
            // menuStrip1Mt940Import
            // 
            this.menuStrip1Mt940Import.Name = "menuStrip1Mt940Import";
            resources.ApplyResources(this.menuStrip1Mt940Import, "menuStrip1Mt940Import");
            this.menuStrip1Mt940Import.Click += new System.EventHandler(this.OnMt940Import);
            // 
            // PCMenu2
            // 
            this.PCMenu2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuBewegungen,
            this.menuZahlungseingaenge});
            this.PCMenu2.Name = "PCMenu2";
            resources.ApplyResources(this.PCMenu2, "PCMenu2");
            // 
            // menuBewegungen
            // 
            this.menuBewegungen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnNew,
            this.mnEdit,
            this.mnDelete,
            this.druckenToolStripMenuItem,
            this.MStatementsExport,
            this.mnSeparator1,
            this.mnCategories,
            this.mnRoules});
            this.menuBewegungen.Name = "menuBewegungen";
            resources.ApplyResources(this.menuBewegungen, "menuBewegungen");
            this.menuBewegungen.DropDownOpening += new System.EventHandler(this.DetailsMenu_DropDownOpening);
            this.menuBewegungen.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnBewegungenDropDownKlicked);
            // 
            // mnNew
            // 
            resources.ApplyResources(this.mnNew, "mnNew");
            this.mnNew.Name = "mnNew";
            this.mnNew.Tag = "NEW";
            // 
            // mnEdit
            // 
            resources.ApplyResources(this.mnEdit, "mnEdit");
            this.mnEdit.Name = "mnEdit";
            this.mnEdit.Tag = "EDIT";
            // 
            // mnDelete
            // 
            resources.ApplyResources(this.mnDelete, "mnDelete");
            this.mnDelete.Name = "mnDelete";
            this.mnDelete.Tag = "DELETE";
            // 
            // druckenToolStripMenuItem
            // 
            this.druckenToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MStatementsPrint,
            this.mnSlipsPrint});
            resources.ApplyResources(this.druckenToolStripMenuItem, "druckenToolStripMenuItem");
            this.druckenToolStripMenuItem.Name = "druckenToolStripMenuItem";
            this.druckenToolStripMenuItem.Tag = "PRINTMENU";
            // 
            // MStatementsPrint
            // 
            this.MStatementsPrint.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MStatementsPrinter,
            this.MStatementsPreview,
            this.toolStripSeparator14,
            this.MStatementsPDF,
            this.MStatementsHTML,
            this.toolStripSeparator18,
            this.druckvorlageGestaltenToolStripMenuItem});
            resources.ApplyResources(this.MStatementsPrint, "MStatementsPrint");
            this.MStatementsPrint.Name = "MStatementsPrint";
            this.MStatementsPrint.Tag = "PRINTMENU";
            this.MStatementsPrint.DropDownOpening += new System.EventHandler(this.MStatementsPrint_DropDownOpening);
            this.MStatementsPrint.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.MStatementsPrint_DropDownItemClicked);
            // 
            // MStatementsPrinter
            // 
            this.MStatementsPrinter.Name = "MStatementsPrinter";
            resources.ApplyResources(this.MStatementsPrinter, "MStatementsPrinter");
            this.MStatementsPrinter.Tag = "PRINTER";
            // 
            // MStatementsPreview
            // 
            this.MStatementsPreview.Name = "MStatementsPreview";
            resources.ApplyResources(this.MStatementsPreview, "MStatementsPreview");
            this.MStatementsPreview.Tag = "PREVIEW";
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            resources.ApplyResources(this.toolStripSeparator14, "toolStripSeparator14");
            // 
            // MStatementsPDF
            // 
            this.MStatementsPDF.Name = "MStatementsPDF";
            resources.ApplyResources(this.MStatementsPDF, "MStatementsPDF");
            this.MStatementsPDF.Tag = "PDF";
            // 
            // MStatementsHTML
            // 
            this.MStatementsHTML.Name = "MStatementsHTML";
            resources.ApplyResources(this.MStatementsHTML, "MStatementsHTML");
            this.MStatementsHTML.Tag = "HTML";
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            resources.ApplyResources(this.toolStripSeparator18, "toolStripSeparator18");
            this.toolStripSeparator18.Tag = "LLDESIGNEROPTION";
            // 
            // druckvorlageGestaltenToolStripMenuItem
            // 
            this.druckvorlageGestaltenToolStripMenuItem.Name = "druckvorlageGestaltenToolStripMenuItem";
            resources.ApplyResources(this.druckvorlageGestaltenToolStripMenuItem, "druckvorlageGestaltenToolStripMenuItem");
            this.druckvorlageGestaltenToolStripMenuItem.Tag = "LLDESIGNEROPTION";
            // 
            // mnSlipsPrint
            // 
            this.mnSlipsPrint.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem4,
            this.toolStripMenuItem5,
            this.toolStripSeparator3,
            this.MSlipsPDF,
            this.MSlipsHTML,
            this.toolStripSeparator6,
            this.toolStripMenuItem11});
            resources.ApplyResources(this.mnSlipsPrint, "mnSlipsPrint");
            this.mnSlipsPrint.Name = "mnSlipsPrint";
            this.mnSlipsPrint.Tag = "SLIPPRINTMENU";
            this.mnSlipsPrint.DropDownOpening += new System.EventHandler(this.MnSlipsPrint_DropDownOpening);
            this.mnSlipsPrint.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.MnSlipsPrint_DropDownItemClicked);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            this.toolStripMenuItem4.Tag = "SPRINTER";
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
            this.toolStripMenuItem5.Tag = "SPREVIEW";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // MSlipsPDF
            // 
            this.MSlipsPDF.Name = "MSlipsPDF";
            resources.ApplyResources(this.MSlipsPDF, "MSlipsPDF");
            this.MSlipsPDF.Tag = "SPDF";
            // 
            // MSlipsHTML
            // 
            this.MSlipsHTML.Name = "MSlipsHTML";
            resources.ApplyResources(this.MSlipsHTML, "MSlipsHTML");
            this.MSlipsHTML.Tag = "SHTML";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            this.toolStripSeparator6.Tag = "LLDESIGNEROPTION";
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            resources.ApplyResources(this.toolStripMenuItem11, "toolStripMenuItem11");
            this.toolStripMenuItem11.Tag = "SLLDESIGNEROPTION";
            // 
            // MStatementsExport
            // 
            this.MStatementsExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MStatementsExcel,
            this.MStatementsCSV});
            resources.ApplyResources(this.MStatementsExport, "MStatementsExport");
            this.MStatementsExport.Name = "MStatementsExport";
            this.MStatementsExport.Tag = "EXPORTMENU";
            this.MStatementsExport.DropDownOpening += new System.EventHandler(this.Statements_DropDownOpening);
            this.MStatementsExport.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnBewegungenDropDownKlicked);
            // 
            // MStatementsExcel
            // 
            this.MStatementsExcel.Name = "MStatementsExcel";
            resources.ApplyResources(this.MStatementsExcel, "MStatementsExcel");
            this.MStatementsExcel.Tag = "EXCEL";
            // 
            // MStatementsCSV
            // 
            this.MStatementsCSV.Name = "MStatementsCSV";
            resources.ApplyResources(this.MStatementsCSV, "MStatementsCSV");
            this.MStatementsCSV.Tag = "CSV";
            // 
            // mnSeparator1
            // 
            this.mnSeparator1.Name = "mnSeparator1";
            resources.ApplyResources(this.mnSeparator1, "mnSeparator1");
            // 
            // mnCategories
            // 
            resources.ApplyResources(this.mnCategories, "mnCategories");
            this.mnCategories.Name = "mnCategories";
            this.mnCategories.Tag = "CATEGORIES";
            // 
            // mnRoules
            // 
            resources.ApplyResources(this.mnRoules, "mnRoules");
            this.mnRoules.Name = "mnRoules";
            this.mnRoules.Tag = "DEFROULES";
            this.mnRoules.Click += new System.EventHandler(this.TsbRoules_Click);
            // 
            // menuZahlungseingaenge
            // 
            this.menuZahlungseingaenge.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem3,
            this.toolStripMenuItem8,
            this.originaldateiSpeichernUnterToolStripMenuItem,
            this.toolStripSeparator2,
            this.downloadZahlungseingängeToolStripMenuItem,
            this.toolStripSeparator5});
            this.menuZahlungseingaenge.Name = "menuZahlungseingaenge";
            resources.ApplyResources(this.menuZahlungseingaenge, "menuZahlungseingaenge");
            this.menuZahlungseingaenge.DropDownOpening += new System.EventHandler(this.DetailsMenu_DropDownOpening);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ZStatementsPrinter,
            this.ZStatementsPreview,
            this.toolStripSeparator1,
            this.ZStatementsPDF,
            this.ZStatementsHTML});
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Tag = "PRINTMENUESR";
            this.toolStripMenuItem3.DropDownOpening += new System.EventHandler(this.Statements_DropDownOpening);
            this.toolStripMenuItem3.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnZahlungseingaengeDropDownClicked);
            // 
            // ZStatementsPrinter
            // 
            this.ZStatementsPrinter.Name = "ZStatementsPrinter";
            resources.ApplyResources(this.ZStatementsPrinter, "ZStatementsPrinter");
            this.ZStatementsPrinter.Tag = "PRINTER";
            // 
            // ZStatementsPreview
            // 
            this.ZStatementsPreview.Name = "ZStatementsPreview";
            resources.ApplyResources(this.ZStatementsPreview, "ZStatementsPreview");
            this.ZStatementsPreview.Tag = "PREVIEW";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // ZStatementsPDF
            // 
            this.ZStatementsPDF.Name = "ZStatementsPDF";
            resources.ApplyResources(this.ZStatementsPDF, "ZStatementsPDF");
            this.ZStatementsPDF.Tag = "PDF";
            // 
            // ZStatementsHTML
            // 
            this.ZStatementsHTML.Name = "ZStatementsHTML";
            resources.ApplyResources(this.ZStatementsHTML, "ZStatementsHTML");
            this.ZStatementsHTML.Tag = "HTML";
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem9,
            this.toolStripMenuItem10});
            resources.ApplyResources(this.toolStripMenuItem8, "toolStripMenuItem8");
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Tag = "EXPORTMENUESR";
            this.toolStripMenuItem8.DropDownOpening += new System.EventHandler(this.Statements_DropDownOpening);
            this.toolStripMenuItem8.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnZahlungseingaengeDropDownClicked);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            resources.ApplyResources(this.toolStripMenuItem9, "toolStripMenuItem9");
            this.toolStripMenuItem9.Tag = "ExportExcel";
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            resources.ApplyResources(this.toolStripMenuItem10, "toolStripMenuItem10");
            this.toolStripMenuItem10.Tag = "ExportCSV";
            // 
            // originaldateiSpeichernUnterToolStripMenuItem
            // 
            resources.ApplyResources(this.originaldateiSpeichernUnterToolStripMenuItem, "originaldateiSpeichernUnterToolStripMenuItem");
            this.originaldateiSpeichernUnterToolStripMenuItem.Name = "originaldateiSpeichernUnterToolStripMenuItem";
            this.originaldateiSpeichernUnterToolStripMenuItem.Tag = "SAVEFILE";
            this.originaldateiSpeichernUnterToolStripMenuItem.Click += new System.EventHandler(this.OnOriginalFileSave);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // downloadZahlungseingängeToolStripMenuItem
            // 
            resources.ApplyResources(this.downloadZahlungseingängeToolStripMenuItem, "downloadZahlungseingängeToolStripMenuItem");
            this.downloadZahlungseingängeToolStripMenuItem.Name = "downloadZahlungseingängeToolStripMenuItem";
            this.downloadZahlungseingängeToolStripMenuItem.Tag = "ESRUPDATE";
            this.downloadZahlungseingängeToolStripMenuItem.Click += new System.EventHandler(this.OnDownloadStatements);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // PCMenu3
            // 
            this.PCMenu3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MVIEW_SYMBOLS,
            this.MVIEW_SMALL,
            this.MVIEW_LIST,
            this.MVIEW_DETAILS,
            this.toolStripSeparator10,
            this.symboleAnordnenNachToolStripMenuItem1,
            this.toolStripSeparator19,
            this.aktualisierenToolStripMenuItem});
            this.PCMenu3.Name = "PCMenu3";
            resources.ApplyResources(this.PCMenu3, "PCMenu3");
            this.PCMenu3.Tag = "AccountList";
            this.PCMenu3.DropDownOpening += new System.EventHandler(this.View_DropDownOpening);
            this.PCMenu3.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ToolDropDownItemClicked);
            // 
            // MVIEW_SYMBOLS
            // 
            this.MVIEW_SYMBOLS.Name = "MVIEW_SYMBOLS";
            resources.ApplyResources(this.MVIEW_SYMBOLS, "MVIEW_SYMBOLS");
            this.MVIEW_SYMBOLS.Tag = "VIEW_LARGE";
            // 
            // MVIEW_SMALL
            // 
            this.MVIEW_SMALL.Name = "MVIEW_SMALL";
            resources.ApplyResources(this.MVIEW_SMALL, "MVIEW_SMALL");
            this.MVIEW_SMALL.Tag = "VIEW_SMALL";
            // 
            // MVIEW_LIST
            // 
            this.MVIEW_LIST.CheckOnClick = true;
            this.MVIEW_LIST.Name = "MVIEW_LIST";
            resources.ApplyResources(this.MVIEW_LIST, "MVIEW_LIST");
            this.MVIEW_LIST.Tag = "VIEW_LIST";
            // 
            // MVIEW_DETAILS
            // 
            this.MVIEW_DETAILS.Name = "MVIEW_DETAILS";
            resources.ApplyResources(this.MVIEW_DETAILS, "MVIEW_DETAILS");
            this.MVIEW_DETAILS.Tag = "VIEW_DETAILS";
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            // 
            // symboleAnordnenNachToolStripMenuItem1
            // 
            this.symboleAnordnenNachToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MVIEW_ACCOUNT,
            this.MVIEW_NAME,
            this.MVIEW_OWNER,
            this.MVIEW_CURRENCY,
            this.MVIEW_SALDO,
            this.toolStripSeparator11,
            this.MVIEW_GROUPS});
            this.symboleAnordnenNachToolStripMenuItem1.Name = "symboleAnordnenNachToolStripMenuItem1";
            resources.ApplyResources(this.symboleAnordnenNachToolStripMenuItem1, "symboleAnordnenNachToolStripMenuItem1");
            this.symboleAnordnenNachToolStripMenuItem1.DropDownOpening += new System.EventHandler(this.Sort_DropDownOpening);
            this.symboleAnordnenNachToolStripMenuItem1.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ToolDropDownItemClicked);
            // 
            // MVIEW_ACCOUNT
            // 
            this.MVIEW_ACCOUNT.Name = "MVIEW_ACCOUNT";
            resources.ApplyResources(this.MVIEW_ACCOUNT, "MVIEW_ACCOUNT");
            this.MVIEW_ACCOUNT.Tag = "SORT_ACCOUNT";
            // 
            // MVIEW_NAME
            // 
            this.MVIEW_NAME.Name = "MVIEW_NAME";
            resources.ApplyResources(this.MVIEW_NAME, "MVIEW_NAME");
            this.MVIEW_NAME.Tag = "SORT_NAME";
            // 
            // MVIEW_OWNER
            // 
            this.MVIEW_OWNER.Name = "MVIEW_OWNER";
            resources.ApplyResources(this.MVIEW_OWNER, "MVIEW_OWNER");
            this.MVIEW_OWNER.Tag = "SORT_OWNER";
            // 
            // MVIEW_CURRENCY
            // 
            this.MVIEW_CURRENCY.Name = "MVIEW_CURRENCY";
            resources.ApplyResources(this.MVIEW_CURRENCY, "MVIEW_CURRENCY");
            this.MVIEW_CURRENCY.Tag = "SORT_CURRENCY";
            // 
            // MVIEW_SALDO
            // 
            this.MVIEW_SALDO.Name = "MVIEW_SALDO";
            resources.ApplyResources(this.MVIEW_SALDO, "MVIEW_SALDO");
            this.MVIEW_SALDO.Tag = "SORT_BALANCE";
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
            // 
            // MVIEW_GROUPS
            // 
            this.MVIEW_GROUPS.Name = "MVIEW_GROUPS";
            resources.ApplyResources(this.MVIEW_GROUPS, "MVIEW_GROUPS");
            this.MVIEW_GROUPS.Tag = "VIEW_GROUPS";
            // 
            // toolStripSeparator19
            // 
            this.toolStripSeparator19.Name = "toolStripSeparator19";
            resources.ApplyResources(this.toolStripSeparator19, "toolStripSeparator19");
            // 
            // aktualisierenToolStripMenuItem
            // 
            resources.ApplyResources(this.aktualisierenToolStripMenuItem, "aktualisierenToolStripMenuItem");
            this.aktualisierenToolStripMenuItem.Name = "aktualisierenToolStripMenuItem";
            this.aktualisierenToolStripMenuItem.Tag = "VIEW_REFRESH";
            // 
            // timer2
            // 
            this.timer2.Interval = 200;
            this.timer2.Tick += new System.EventHandler(this.Timer2_Tick);
            // 
            // listLabel1
            // 
            this.listLabel1.AutoPrinterSettingsStream = null;
            this.listLabel1.AutoProjectStream = null;
            this.listLabel1.DataBindingMode = combit.Reporting.DataBindingMode.AutoDetect;
            this.listLabel1.DrilldownAvailable = true;
            this.listLabel1.EMFResolution = 100;
            this.listLabel1.FileRepository = null;
            this.listLabel1.GenericMaximumRecordCount = -1;
            this.listLabel1.LicensingInfo = "<LISTLABEL_LICENSING_INFO>";
            this.listLabel1.LockNextChar = 8288;
            this.listLabel1.MaxRTFVersion = 65280;
            this.listLabel1.PhantomSpace = 8203;
            this.listLabel1.PreviewControl = null;
            this.listLabel1.Unit = combit.Reporting.LlUnits.Centimeters;
            this.listLabel1.UseHardwareCopiesForLabels = false;
            this.listLabel1.UseTableSchemaForDesignMode = false;
            // 
            // panelTitle1
            // 
            this.panelTitle1.Caption = "";
            resources.ApplyResources(this.panelTitle1, "panelTitle1");
            this.panelTitle1.DrawBorder = true;
            this.panelTitle1.LeftMargin = 8;
            this.panelTitle1.MainTitle = true;
            this.panelTitle1.Name = "panelTitle1";
            this.panelTitle1.TabStop = false;
            // 
            // listViewDataSet
            // 
            this.listViewDataSet.AllowColumnReorder = true;
            this.listViewDataSet.AlternateRowBackColor = System.Drawing.Color.Empty;
            this.listViewDataSet.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumnAccount,
            this.olvActiv,
            this.olvColumnBC,
            this.olvColumnBankName,
            this.olvColumnType,
            this.olvColumnName,
            this.olvColumnOwner,
            this.olvColumnESRInfo,
            this.olvColumnCurrency,
            this.olvColumnSaldo,
            this.olvColumnLastUpdate});
            this.listViewDataSet.ContextMenuStrip = this.contextMenuStrip1;
            this.listViewDataSet.DataSource = null;
            resources.ApplyResources(this.listViewDataSet, "listViewDataSet");
            this.listViewDataSet.EmptyListMsgFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold);
            this.listViewDataSet.FullRowSelect = true;
            this.listViewDataSet.HideSelection = false;
            this.listViewDataSet.LargeImageList = this.imageList2;
            this.listViewDataSet.Name = "listViewDataSet";
            this.listViewDataSet.OwnerDraw = true;
            this.listViewDataSet.ShowGroups = false;
            this.listViewDataSet.ShowImagesOnSubItems = true;
            this.listViewDataSet.ShowItemCountOnGroups = true;
            this.listViewDataSet.ShowItemToolTips = true;
            this.listViewDataSet.SmallImageList = this.imageList1;
            this.listViewDataSet.SortGroupItemsByPrimaryColumn = false;
            this.listViewDataSet.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewDataSet.Tag = "AccountListView";
            this.listViewDataSet.UseCompatibleStateImageBehavior = false;
            this.listViewDataSet.View = System.Windows.Forms.View.Details;
            this.listViewDataSet.SelectionChanged += new System.EventHandler(this.ListViewDataSet_SelectionChanged);
            this.listViewDataSet.DeletePressed += new ZalroRix.Shared.GUI.Controls.ObjectListView.DeletePressedHandler(this.ListViewDataSet_DeletePressed);
            this.listViewDataSet.SelectedIndexChanged += new System.EventHandler(this.ListViewDataSet_SelectedIndexChanged);
            this.listViewDataSet.VisibleChanged += new System.EventHandler(this.ListViewDataSet_VisibleChanged);
            this.listViewDataSet.DoubleClick += new System.EventHandler(this.ListViewDataSet_DoubleClick);
            // 
            // olvColumnAccount
            // 
            this.olvColumnAccount.AspectName = "Number";
            this.olvColumnAccount.IsEditable = false;
            this.olvColumnAccount.IsTileViewColumn = true;
            this.olvColumnAccount.Tag = "Account";
            resources.ApplyResources(this.olvColumnAccount, "olvColumnAccount");
            // 
            // olvActiv
            // 
            this.olvActiv.AspectName = "Activ";
            resources.ApplyResources(this.olvActiv, "olvActiv");
            this.olvActiv.Tag = "Activ";
            this.olvActiv.UserCanChangeVisibility = false;
            // 
            // olvColumnBC
            // 
            this.olvColumnBC.AspectName = "Bc";
            resources.ApplyResources(this.olvColumnBC, "olvColumnBC");
            this.olvColumnBC.IsEditable = false;
            this.olvColumnBC.Tag = "Bc";
            // 
            // olvColumnBankName
            // 
            this.olvColumnBankName.AspectName = "Bank";
            resources.ApplyResources(this.olvColumnBankName, "olvColumnBankName");
            this.olvColumnBankName.IsEditable = false;
            this.olvColumnBankName.Tag = "Bank";
            // 
            // olvColumnType
            // 
            this.olvColumnType.AspectName = "Type";
            resources.ApplyResources(this.olvColumnType, "olvColumnType");
            this.olvColumnType.IsEditable = false;
            this.olvColumnType.Tag = "Type";
            // 
            // olvColumnName
            // 
            this.olvColumnName.AspectName = "Description";
            resources.ApplyResources(this.olvColumnName, "olvColumnName");
            this.olvColumnName.IsEditable = false;
            this.olvColumnName.Tag = "Denomination";
            // 
            // olvColumnOwner
            // 
            this.olvColumnOwner.AspectName = "HolderAddr1";
            resources.ApplyResources(this.olvColumnOwner, "olvColumnOwner");
            this.olvColumnOwner.IsEditable = false;
            this.olvColumnOwner.IsTileViewColumn = true;
            this.olvColumnOwner.Tag = "Holder";
            // 
            // olvColumnESRInfo
            // 
            this.olvColumnESRInfo.AspectName = "ESR";
            resources.ApplyResources(this.olvColumnESRInfo, "olvColumnESRInfo");
            this.olvColumnESRInfo.Tag = "ESR";
            // 
            // olvColumnCurrency
            // 
            this.olvColumnCurrency.AspectName = "Currency";
            resources.ApplyResources(this.olvColumnCurrency, "olvColumnCurrency");
            this.olvColumnCurrency.IsEditable = false;
            this.olvColumnCurrency.IsTileViewColumn = true;
            this.olvColumnCurrency.Tag = "Currency";
            // 
            // olvColumnSaldo
            // 
            this.olvColumnSaldo.AspectName = "Balance";
            this.olvColumnSaldo.AspectToStringFormat = "{0:#,##0.00}";
            resources.ApplyResources(this.olvColumnSaldo, "olvColumnSaldo");
            this.olvColumnSaldo.IsEditable = false;
            this.olvColumnSaldo.IsTileViewColumn = true;
            this.olvColumnSaldo.Tag = "Balance";
            // 
            // olvColumnLastUpdate
            // 
            this.olvColumnLastUpdate.AspectName = "LastUpdate";
            this.olvColumnLastUpdate.AspectToStringFormat = "{0:g}";
            resources.ApplyResources(this.olvColumnLastUpdate, "olvColumnLastUpdate");
            this.olvColumnLastUpdate.IsEditable = false;
            this.olvColumnLastUpdate.Tag = "LastUpdate";
            // 
            // AccountListPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.listViewDataSet);
            this.Controls.Add(this.panelTitle1);
            this.Name = "AccountListPanel";
            this.Load += new System.EventHandler(this.AccountListPanel_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

    }
    #endregion

        #endregion Methods 
    }
}
