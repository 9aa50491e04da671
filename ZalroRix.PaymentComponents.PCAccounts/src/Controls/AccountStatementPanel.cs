/*
 * Shows the transactions of one account in an owner-drawn list, with a toolbar and a context menu
 * for creating, editing, duplicating and deleting rows, choosing a date range, printing statements
 * and slips through the ListLabel component, and exporting. RefreshStatements, a visibility change
 * or an EventCenter notification leads to StartRefreshProcess, which copies the date range and
 * filter from ParentPanel, loads a VWAccountTransactionCollection and hands it to
 * PopulateDataListView, where per-column aspect getters and renderers are installed and the list
 * is bound. Toolbar and menu clicks carry a Tag string that BeginInvoke posts to HandleCommand,
 * which dispatches to the action methods. The listInitialized flag is the shared state: several
 * EventCenter notifications clear it so the next visibility change reloads, and date changes only
 * reload while it is set. ParentPanel has to be assigned before any refresh, because the refresh
 * path dereferences it without a null check.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using ZalroRix.PaymentComponents.PCAccounts.Forms;
using System.Drawing;
using System.Threading;
using ZalroRix.Shared.Core;
using static ZalroRix.Shared.Core.Defaults;
using ZalroRix.Shared.Core.Extensions;
using ZalroRix.Shared.Core.LockAreas;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalUserData.Extensions;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.NavigationPane;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.Printing;
using PayMaker32Interface = ZalroRix.Shared.PayMaker32Interface;

namespace ZalroRix.PaymentComponents.PCAccounts.Controls
{
    public partial class AccountStatementPanel : UserControl
    {
        /// <summary>
        /// Built in code by InitializeFinanceMenuItem rather than by the designer; its enabled
        /// state is recomputed on every context menu opening, and its ItemClickFinished event leads
        /// back to a reload of the list.
        /// </summary>
        private Managers.UpdateFinancialAccountingMenuItem _updateFinancialAccountingMenuItem;
        
        #region private members

        /// <summary>
        /// Delegate for handle command tasks in invoke mode.
        /// </summary>
        /// <param name="strCommand"></param>
        public delegate void HandleCommandDelegate(string strCommand);

	    /// <summary>
	    /// The one statement details window; it is closed and replaced when another Details cell is
	    /// clicked, closed when the selection moves to a different transaction, and closed when
	    /// RefreshStatements switches accounts.
	    /// </summary>
	    private DlgStatementDetails dlgDetails = null;
        /// <summary>
        /// Type of the shown account, looked up in RefreshStatements. MiriLix accounts get new,
        /// edit and delete in toolbar and context menu, External accounts get slip printing, and
        /// other types delete through a date range unless every selected row has BookingFlag 5.
        /// </summary>
        private DebitAccountType accountType;
        /// <summary>
        /// Set true once the list has been filled or shown. Several EventCenter notifications reset
        /// it so the next VisibleChanged reloads, date picker changes only trigger a reload while
        /// it is true, and SelectedCount and ItemCount report 0 while it is false.
        /// </summary>
        private bool listInitialized = false;
		/// <summary>
		/// Edit permission cached on each PopulateDataListView; the context menu and HandleEnables
		/// read this value instead of asking MandatorUserPermission again.
		/// </summary>
		private bool permitEdit = false;
        /// <summary>
        /// Household feature flag cached on each populate; when false, the category, cost center
        /// and comment columns are forced hidden and the rules button with its separator stays
        /// hidden.
        /// </summary>
        private bool pcHouseholdAvailable = false;
        
        #endregion

        /// <summary>
        /// Gives callers direct access to the list control, its selection and its columns.
        /// </summary>
        public DataListView ListViewDataSet
        {
            get { return this.listViewDataSet; }
        }

        /// <summary>
        /// Owning panel; it holds the date range and DetailFilter that every refresh reads and that
        /// the date pickers write back to, and the list panel whose menu items PopulateDataListView
        /// shows or hides.
        /// </summary>
        public AccountDetailsPanel ParentPanel { get; set; }

        /// <summary>
        /// Returns the selected count.
        /// </summary>
        public int SelectedCount
        {
            // Returns 0 instead of the real count until the list is initialized, so after an
            // EventCenter notification callers see no selection even while old rows are still on
            // screen.
            get { return listInitialized ? listViewDataSet.SelectedItems.Count : 0; }
        }

        /// <summary>
        /// Returns the item count.
        /// </summary>
        public int ItemCount
        {
            // Same guard as SelectedCount: before initialization, or after a notification marked
            // the list stale, this reports 0 whatever rows are displayed.
            get { return listInitialized ? listViewDataSet.Items.Count : 0; }
        }

        /// <summary>
        /// Initialize the Fibu related menues and the functionalities that are behind.
        /// </summary>
        private void InitializeFinanceMenuItem()
        {
            // Globalization
            var resources = new System.ComponentModel.ComponentResourceManager(GetType());
            
            // The item receives this panel; its text comes from the panel's resources applied by
            // key, and it is appended after the designer's New, Edit, Delete and Duplicate items.
            _updateFinancialAccountingMenuItem = new Managers.UpdateFinancialAccountingMenuItem(this);
            resources.ApplyResources(_updateFinancialAccountingMenuItem, "_updateFinancialAccountingMenuItem"); 
            _updateFinancialAccountingMenuItem.Name = "UpdateFibu";
            _updateFinancialAccountingMenuItem.Tag = "UpdateFibu";
            // ItemClickFinished routes back here so the list is reloaded after the menu item has
            // done its work.
            _updateFinancialAccountingMenuItem.ItemClickFinished += _updateFinancialAccountingMenuItem_ItemClickFinished;
            // Because contextMenuStrip1.ItemClicked is wired to toolStrip1_ItemClicked, a click on
            // this item also posts its Tag UpdateFibu to HandleCommand, where no branch matches
            // and nothing further happens.
            contextMenuStrip1.Items.Add(_updateFinancialAccountingMenuItem);
        }

        /// <summary>
        /// Refreshes the statements after the financial accounting menu item has finished its work.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _updateFinancialAccountingMenuItem_ItemClickFinished(object sender, EventArgs e)
        {
            // A null EventArgs skips the reload; any non-null argument reloads the list through
            // StartRefreshProcess.
            if (e != null)
                StartRefreshProcess();
        }

        /// <summary>
        /// Id of the shown account; it is Guid.Empty until RefreshStatements sets it, and while
        /// empty the loader returns null and the list is cleared.
        /// </summary>
        public Guid AccountId { get; set; } = Guid.Empty;

        /// <summary>
        /// Set by RefreshStatements and used as the account name for printed statements and slips
        /// and in the ESR configuration prompt.
        /// </summary>
        private String accountName = string.Empty;
        private string accountDescription = string.Empty;
        private String accountHolder = string.Empty;

        /// <summary>
        /// Builds the designer controls first, since every later step touches them, then adds the
        /// financial accounting menu item, configures ListLabel, hosts the date pickers in the
        /// toolbar, sets the default range and sorting, and subscribes to list and EventCenter
        /// events.
        /// </summary>
        public AccountStatementPanel()
        {
            InitializeComponent();
            InitializeFinanceMenuItem();

            // Licensing info is assigned to listLabel1 again and NewDataBindingMode is switched on
            // before any print or design call uses the component.
            listLabel1.LicensingInfo = "<LISTLABEL_LICENSING_INFO>";
            listLabel1.NewDataBindingMode = true;

            // Each picker is wrapped in a ToolStripControlHost and inserted right after tsbFilter
            // and tsbBis respectively. IndexOf is evaluated for each insert, so the first
            // insertion shifting later items does not misplace the second picker.
            toolStrip1.Items.Insert(toolStrip1.Items.IndexOf(tsbFilter)+1, new ToolStripControlHost(dateTimePicker1));
            toolStrip1.Items.Insert(toolStrip1.Items.IndexOf(tsbBis)+1, new ToolStripControlHost(dateTimePicker2));

            // Month button shows the current month name and year with the format MMMM yyyy, the
            // year button String11, a space and the year. Both texts are set once here and are not
            // updated later.
            TMONTH.Text = DateTime.Today.ToString("MMMM yyyy");
            TYEAR.Text = string.Format("{0} ", Strings.String11) + DateTime.Today.ToString("yyyy");

            // Default range runs from January 1 of the current year to ten days after today. These
            // assignments raise the ValueChanged handlers, which skip ParentPanel because it is
            // still null and skip the reload because listInitialized is still false.
            dateTimePicker1.Value = new DateTime(DateTime.Today.Year, 1, 1) ;
            dateTimePicker2.Value = DateTime.Today.AddDays(10);

            // Only BookingDate is registered as sortable; both directions use
            // AccountStatementsByBookingDateComparer, and the default direction is descending.
            ListViewDataSet.SortableColumnAspectNames.Add("BookingDate");

            ListViewDataSet.CustomerListViewItemAscendingSorter = new Classes.AccountStatementsByBookingDateComparer(SortOrder.Ascending);
            ListViewDataSet.CustomerListViewItemDescendingSorter = new Classes.AccountStatementsByBookingDateComparer(SortOrder.Descending);
            ListViewDataSet.DefaultSortOrder = SortOrder.Descending;

            // Columns are set up once here; PopulateDataListView later changes visibility and
            // getters and then calls RefreshColumns.
            this.listViewDataSet.InitializeColumns();
            
            // PopulateListView from the list triggers a full reload, ListViewToDataTable is
            // answered by this panel's own conversion, and F5 in the list reloads as well. Dispose
            // detaches the first two again.
            this.listViewDataSet.PopulateListView += new ObjectListView.PopulateListViewHandler(listViewDataSet_PopulateListView);
            this.listViewDataSet.ListViewToDataTable += listViewDataSet_ListViewToDataTable1;
            this.listViewDataSet.KeyDown += new KeyEventHandler(listViewDataSet_KeyDown);
            
			// printing
	        LLFunctions.HandleListLabelDesignerAccess(TPRINT.DropDownItems, false);	
	        // Designer access is passed as false for both print drop-downs, and each split button
	        // is registered with its printer, preview, PDF and HTML items under the CCAccounts
	        // section, with separate tool keys for statements and slips.
	        LLFunctions.HandleListLabelDesignerAccess(TSPRINT.DropDownItems, false);
	        LLFunctions.HandlePrintTool(null, "CCAccounts", "AccountStatementsPrintTool",
		        TPRINT, TStatementsPrinter, TStatementsPreview, TStatementsPDF, TStatementsHTML, false);
	        LLFunctions.HandlePrintTool(null, "CCAccounts", "AccountSlipsPrintTool",
	            TSPRINT, TSlipsPrinter, TSlipsPreview, TSlipsPDF, TSlipsHTML, false);

            // These are static EventCenter events, so each subscription keeps this panel reachable
            // and called until Dispose removes it.
            EventCenter.CategoriesModified += new EventCenter.CategoriesModifiedHandler(EventCenter_CategoriesModified);
            EventCenter.CostCentersModified += new EventCenter.CostCentersModifiedHandler(EventCenter_CostCentersModified);
            EventCenter.AccountsShowColoredTransactionsChanged += new EventCenter.AccountsShowColoredTransactionsChangedHandler(EventCenter_AccountsShowColoredTransactionsChanged);
	        EventCenter.PaymentDataChanged += new EventCenter.PaymentDataChangedHandler(EventCenter_PaymentDataChanged);
			EventCenter.AccountTransactionsSynchronized += new EventCenter.AccountTransactionsSynchronizedHandler(EventCenter_AccountTransactionsSynchronized);
        }

        /// <summary>
        /// Adapter between the list's ListViewToDataTable event and the private conversion method,
        /// passing the column widths out unchanged.
        /// </summary>
        System.Data.DataTable listViewDataSet_ListViewToDataTable1(string tableName, out int[] colWidths)
        {
            return ListViewToDataTable(tableName, out colWidths);
        }

        void listViewDataSet_KeyDown(object sender, KeyEventArgs e)
        {
            // F5 reloads the current account with the current range and filter, without
            // reselecting a row.
            if (e.KeyCode == Keys.F5)
                StartRefreshProcess();
        }

        private void EventCenter_AccountTransactionsSynchronized()
        {
            // Synchronized transactions reload immediately, unlike the notifications below, which
            // only mark the list stale.
            StartRefreshProcess();
        }

        /// <summary>
        /// Resolves problem of open statements. Categories may be deleted.
        /// </summary>
        private void EventCenter_PaymentDataChanged()
        {
            // Only marks the list stale; the reload waits until listViewDataSet becomes visible
            // again, and until then date changes do not reload.
            this.listInitialized = false;
        }

        private void EventCenter_AccountsShowColoredTransactionsChanged()
        {
            // Colours are read from the user settings while each row is drawn, so marking the list
            // stale is enough for the next VisibleChanged to repopulate it.
            this.listInitialized = false;
        }

        private void EventCenter_CostCentersModified()
        {
            // Cost center texts come from the loaded rows, so a stale mark makes the next
            // visibility change load them again.
            this.listInitialized = false;
        }

        private void EventCenter_CategoriesModified()
        {
            // Category texts come from the loaded rows as well; the next visibility change reloads
            // them.
            this.listInitialized = false;
        }

        void listViewDataSet_PopulateListView(object sender, EventArgs e)
        {
            // Reload requested by the list control itself, handled exactly like F5.
            StartRefreshProcess();
        }

        /// <summary>
        /// Refresh the statements of given accountId.
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="acct"></param>
        /// <param name="desc"></param>
        /// <param name="holder"></param>
        public void RefreshStatements(Guid accountId, string acct, string desc, string holder)
        {
            // An open details window belongs to the previous account's transaction, so it is
            // closed before switching accounts.
            if (this.dlgDetails != null)
                dlgDetails.Close();

            // set class variables
            this.AccountId = accountId;
            this.accountName = acct;
            this.accountDescription = desc;
            this.accountHolder = holder;
            // Account.GetTypeFromID decides the type once per account switch; it drives menu
            // visibility, edit rules and which print button is shown.
            accountType = Account.GetTypeFromID(accountId);

            StartRefreshProcess();
        }

	    private void listViewDataSet_MouseMove(object sender, MouseEventArgs e)
	    {
            // Column and row are hit-tested at the event's client coordinates. The Details subitem
            // text is 1 exactly when the olvDetails AspectGetter found booking texts 3 to 8,
            // details or a receipt image, so the hand cursor marks cells whose click opens
            // DlgStatementDetails.
            OLVColumn hitColumn = listViewDataSet.GetHitColumn(e.Location);
            ListViewHitTestInfo h = listViewDataSet.HitTest(e.Location);
            if (hitColumn != null && h != null && h.SubItem != null && hitColumn == olvDetails)
            {
                // execute details code when details col is clicked
                if (h.SubItem.Text == "1")
                {
                    // details availabe, so show showcursor
                    Cursor = Cursors.Hand;
                }
                else if (h.SubItem.Text != "1")
                {
                    // details not availabe, set to default cursor
                    Cursor = Cursors.Default;
                }
            }
            else
            {
                // Any other column, or no cell under the mouse, restores the default cursor.
                Cursor = Cursors.Default;
            }
	    }

        private void listViewDataSet_Click(object sender, EventArgs e)
        {
            // Details open only when the click hits the Details column, a row is selected and its
            // marker text is 1; the window is placed at the current mouse position.
            OLVColumn hitColumn = this.listViewDataSet.GetHitColumn(Control.MousePosition);
            ListViewHitTestInfo h = this.listViewDataSet.HitTest(this.listViewDataSet.PointToClient(Control.MousePosition));
            if (hitColumn != null && h != null && h.SubItem != null && hitColumn == olvDetails)
            {
                // execute details code when details col is clicked
                if (this.listViewDataSet.SelectedItem != null && h.SubItem.Text == "1")
                {
                    VWAccountTransaction drv = (VWAccountTransaction)((OLVListItem)this.listViewDataSet.SelectedItem).RowObject;
                    Guid transactionId = Utilities.GetSafeGuid(drv.AccountTransactionId);

                    // details availabe, so show it
                    if (dlgDetails != null)
                        dlgDetails.Close();

                    // Header text is built from the booking date and the non-empty booking texts,
                    // body text from the detail records in the database, and the receipt image id
                    // is passed along; the previous window was closed first, so only one exists at
                    // a time.
                    dlgDetails = new DlgStatementDetails(transactionId,
                        GetDetailsHeaderText(drv),
                        GetDetailsText(transactionId),
                        drv.AccountTransactionImageId,
                        Control.MousePosition);

                    // Show is modeless, so the list stays usable and SelectedIndexChanged can
                    // close this window when another transaction gets selected.
                    dlgDetails.Show();
                }
            }
        }

        /// <summary>
        /// Refreshing is started when becoming visible and when we don't have yet any initialized list.
        /// So it is possible, that visible changes on gui level is saved by initialized list, but will be 
        /// initialized when visible changed. (Why? Maybe because of using tabs only on panels.)  
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listViewDataSet_VisibleChanged(object sender, EventArgs e)
        {
            // Skipped in the designer. Each time the list becomes visible while stale it reloads;
            // the flag is then set true right after starting the reload, so further visibility
            // changes do not start more reloads.
            if (!Utilities.DesignMode() && listViewDataSet.Visible)
            {
                if (!this.listInitialized)
                    StartRefreshProcess();
                
                this.listInitialized = true;
            }
        }

        private void listViewDataSet_DoubleClick(object sender, EventArgs e)
        {
            // Double-click behaves like the EDIT command, with all of its permission and flag
            // checks.
            EditClicked();
        }

	    /// <summary>
	    /// Starts editing an account transaction.
	    /// </summary>
	    private void EditClicked()
	    {
	        // Permission is checked first, so a user without AccountsProtocolEdit gets no message
	        // and no dialog.
	        if (!MandatorUserPermission.PermissionGranted(ComponentPermission.AccountsProtocolEdit, null))
	            return;

	        // For accounts other than MiriLix, editing requires the household feature and
	        // component.
	        if (accountType != DebitAccountType.MiriLix && !UserContext.Instance.IsHouseHoldFeatureAndComponentEnabled())
		        return;            

		    // With no selection nothing happens; with several selected rows only the first in
		    // SelectedItems is edited.
		    if (this.listViewDataSet.SelectedItems.Count <= 0)
			    return;

		    VWAccountTransaction drv = (VWAccountTransaction)((OLVListItem)this.listViewDataSet.SelectedItems[0]).RowObject;

		    //Interday transactions and transactions with value date are allowed to edit
		    if (drv.BookingFlag >= 2 && drv.BookingFlag < 5)
            {
                // Rows with BookingFlag 2, 3 or 4 satisfy 2 <= flag < 5 and are refused with an
                // information message; flags below 2 and flags of 5 or more continue to the
                // dialog.
                MessageBox.Show(Strings.String162, Strings.String96,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            Guid transactionId = Utilities.GetSafeGuid(drv.AccountTransactionId);

		    // An empty transaction id leaves nothing to load, so no dialog opens.
		    if (transactionId != Guid.Empty)
		    {
			    // Opened with the existing transaction id; the final false is what separates
			    // editing from DuplicateClicked, which passes true with otherwise the same
			    // arguments.
			    DlgEditAccountTransaction dlg = new DlgEditAccountTransaction(transactionId, AccountId, accountType, 
                    AccountTransactionDescription.AssignmentType.AccountTransaction, null, false);
			    DialogResult dlgResult = dlg.ShowDialog();
                // DoEvents processes pending window messages, such as repainting the area the
                // modal dialog covered, before the reload starts.
                Application.DoEvents();
			    if (dlgResult == DialogResult.OK)
			    {
				    // The refresh reselects the edited transaction. Only MiriLix accounts
				    // broadcast a new balance and a change of transactions.
				    this.StartRefreshProcess(transactionId);
                    if (accountType == DebitAccountType.MiriLix)
                    {
                        // The dialog reports the resulting balance and its time stamp, which are
                        // sent on through AccountBalanceChanged to other listeners.
                        EventCenter.FireAccountBalanceChanged(AccountId, dlg.AccountBalance, dlg.AccountBalanceDateTime);
                        EventCenter.FireAccountTransactionsChanged(AccountId);
                    }
			    }
		    }
	    }

        /// <summary>
        /// Date changed for from.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DateFrom_ValueChanged(object sender, System.EventArgs e)
        {
            // The value is mirrored into ParentPanel because StartRefreshProcess copies
            // ParentPanel.StatementFrom back into this picker; without the mirror the next reload
            // would reset the user's choice.
            if (this.ParentPanel != null)
                this.ParentPanel.StatementFrom = dateTimePicker1.Value;

            /*
             * If filter dialog changes from and to then dateForm and dateTo are switched 
             * off one after the other which cause a refresh - since to date has the old 
             * value assigned refresh works with old filter value.
             * */
            if (!IgnoreDateTimePickerValueChanged && this.listInitialized)
                StartRefreshProcess();
        }

        /// <summary>
        /// Date changed for to.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DateTo_ValueChanged(object sender, System.EventArgs e)
        {
            // Mirrored for the same reason as the from-date: StartRefreshProcess copies
            // ParentPanel.StatementTo back into dateTimePicker2 on every reload.
            if (this.ParentPanel != null)
                this.ParentPanel.StatementTo = dateTimePicker2.Value;

            /*
             * If filter dialog changes from and to then dateForm and dateTo are switched 
             * off one after the other which cause a refresh - since to date has the old 
             * value assigned refresh works with old filter value.
             * */
            if (!IgnoreDateTimePickerValueChanged && this.listInitialized)
                StartRefreshProcess();
        }

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // New, edit, delete and duplicate appear only for MiriLix accounts. Duplicate, edit
            // and delete additionally need exactly one selected row.
            this.cmItemNew.Visible      = (accountType == DebitAccountType.MiriLix);
            this.cmItemEdit.Visible     = (accountType == DebitAccountType.MiriLix);
            this.cmItemDelete.Visible   = (accountType == DebitAccountType.MiriLix);
            this.cmItemDuplicate.Visible = accountType == DebitAccountType.MiriLix && listViewDataSet.SelectedItems.Count == 1;
        
            // Needs an item named ColumnResetSeparator in contextMenuStrip1; the indexer returns
            // null for a missing name and setting Visible on it would then throw.
            this.contextMenuStrip1.Items["ColumnResetSeparator"].Visible = (accountType == DebitAccountType.MiriLix);
            if (accountType == DebitAccountType.MiriLix)
            {
                // Enabled states are set only for MiriLix, where the items are visible; New needs
                // only the permission, Edit and Delete also exactly one selected row. Duplicate is
                // not gated by permitEdit here, but DuplicateClicked checks the permission itself.
                this.cmItemNew.Enabled      = permitEdit;
                this.cmItemEdit.Enabled     = permitEdit && (this.listViewDataSet.SelectedItems.Count == 1);
                this.cmItemDelete.Enabled   = permitEdit && (this.listViewDataSet.SelectedItems.Count == 1);
            }
            else
            {
                // For other account types Delete was hidden just above and is shown and enabled
                // again only when editing is permitted and every selected row has BookingFlag 5.
                if (permitEdit && SelectedItemsAreOfTypeInformation())
                {
                    this.cmItemDelete.Visible = true;
                    this.cmItemDelete.Enabled = true;
                    
                }
            }

            //Fibu update now sticks to NOV and avaibility
            if (this.listViewDataSet != null && this.listViewDataSet.SelectedItems != null &&
                this.listViewDataSet.SelectedItems.Count == 1 &&
                Settings.GetFibuBookingMode() == FibuBookingMode.Normal)
            {
                // With exactly one selected row and FibuBookingMode.Normal, the item decides its
                // own enabled state from that transaction; any other selection count or booking
                // mode disables it.
                VWAccountTransaction drv = (VWAccountTransaction)((OLVListItem)listViewDataSet.SelectedItems[0]).RowObject;
                _updateFinancialAccountingMenuItem.UpdateIsEnabled(drv);
            }
            else
            {
                _updateFinancialAccountingMenuItem.Enabled = false;
            }

        }

        /// <summary>
        /// Checks if onyl tyupe Information are selected.
        /// </summary>
        /// <returns></returns>
        private bool SelectedItemsAreOfTypeInformation()
        {
            // Loads each selected transaction read-only from the database by the Guid in its Tag,
            // which RowFormatter sets to AccountTransactionId. It returns false for an empty
            // selection, a non-ListViewItem, a loaded row whose BookingFlag is not 5, or any
            // exception, such as a Tag that is not a Guid; a row that loads as null is passed
            // over. Example: flags 5 and 5 give true, flags 5 and 4 give false.
            try
            {
                if (this.listViewDataSet.SelectedItems.Count == 0)
                    return false;

                foreach (var item in this.listViewDataSet.SelectedItems)
                {
                    var lvi = item as ListViewItem;
                    if (lvi == null)
                        return false;

                    AccountTransaction mt = AccountTransaction.Load((Guid)lvi.Tag, DbOpenMode.ReadOnly);
                    if (mt != null)
                    {
                        if (mt.BookingFlag != 5)
                            return false;
                    }
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Overload for cells drawn without a text offset; it passes leftOffset 0.
        /// </summary>
        private void OwnerDrawDrawItem(DrawListViewSubItemEventArgs e, Graphics g, Rectangle r, Brush textBrush, StringAlignment align, bool bold, Object rowObject, String itemText) 
        {        
            OwnerDrawDrawItem(e, g, r, textBrush, align, bold, rowObject, itemText, 0);
        }

		/// <summary>
		/// Draws background and text of one cell for every owner-drawn column. Colours are chosen
		/// in this order: disabled control, selected row with highlight only while the list has
		/// focus, BookingFlag 2 or 3, BookingFlag 4, then alternating rows. A non-null textBrush is
		/// replaced only in the disabled case, and negative numbers turn red in every case; all
		/// callers here pass null.
		/// </summary>
		private void OwnerDrawDrawItem(DrawListViewSubItemEventArgs e, Graphics g, Rectangle r, Brush textBrush, StringAlignment align, bool bold, Object rowObject, String itemText, int leftOffset)
        {
            var itemState = e.ItemState;
        
            // item are NOT selected when FullRowSelect = true
            if ((itemState & ListViewItemStates.Selected) != ListViewItemStates.Selected)
            {
				// The cell counts as selected when one of the selected items carries the same Tag
				// object as the item being drawn, so every cell of that row is drawn highlighted.
				foreach (ListViewItem lvi in this.listViewDataSet.SelectedItems)
                {
                    if (lvi.Tag != null && lvi.Tag == e.Item.Tag)
                    {
                        itemState |= ListViewItemStates.Selected;
                        break;
                    }
                }
            }

            //
            // Draw the background and focus rectangle for a selected item.
            //
            VWAccountTransaction drv = (VWAccountTransaction)rowObject;
            // A disabled panel draws every row in control colours with window text, ignoring
            // selection and booking flags.
            if (!this.Enabled)
            {
                g.FillRectangle(new SolidBrush(SystemColors.Control), r);
                textBrush = new SolidBrush(SystemColors.WindowText);
            }
            else if ((itemState & ListViewItemStates.Selected) != 0)
            {
                // Draw the background for a selected item.
                if (!this.listViewDataSet.Focused)
                {
                    g.FillRectangle(new SolidBrush(SystemColors.Control), r);
                    if (textBrush == null)
                        textBrush = new SolidBrush(SystemColors.WindowText);
                }
                else
                {
                    g.FillRectangle(new SolidBrush(SystemColors.Highlight), r);
                    if (textBrush == null)
                        textBrush = new SolidBrush(SystemColors.HighlightText);
                }
            }
            else
            {
                Color foreground = SystemColors.WindowText;
                if (drv.BookingFlag == 2 || drv.BookingFlag == 3)
                {
                    // For BookingFlag 2 and 3 the helper returns the background and sets
                    // foreground by reference; that foreground becomes the text colour further
                    // down.
                    g.FillRectangle(new SolidBrush(GetColorForIntraDayTransactions(e, ref foreground)), r);
                }
                else if (drv.BookingFlag == 4)
                {
                    g.FillRectangle(new SolidBrush(GetColorForPlannedTransactions(e, ref foreground)), r);
                }
                else
                {
                    // Ordinary rows alternate: odd item indexes use AlternateRowBackColor, even
                    // ones white, so index 3 gets the alternate colour and index 4 white.
                    if ((e.ItemIndex % 2) == 1)
                        g.FillRectangle(new SolidBrush(this.listViewDataSet.AlternateRowBackColor), r);
                    else
                        g.FillRectangle(Brushes.White, r);
                }

                if (textBrush == null)
                    if (drv.BookingFlag == 2 || drv.BookingFlag == 3 || drv.BookingFlag == 4)
                        textBrush = new SolidBrush(foreground);
                    else
                        textBrush = new SolidBrush(SystemColors.WindowText);                
            }

            // highlight negative amounts
            double d;
            // double.TryParse with the current culture accepts a sign and thousands separators, so
            // a debit drawn as -1,234.50 parses to -1234.5 and is drawn red; texts and dates that
            // do not parse keep their colour.
            if (double.TryParse(itemText, out d) && d < 0)
            {
                textBrush = new SolidBrush(Color.Red);
            }

            // Text is centred vertically, cut with an ellipsis when too long and not wrapped at
            // the cell edge.
            StringFormat format = new StringFormat();
            format.LineAlignment = StringAlignment.Center;
            format.Alignment = align;
            format.Trimming = StringTrimming.EllipsisCharacter;
            format.FormatFlags = StringFormatFlags.NoWrap;
         
            Font f = this.Font;
            // Bold builds a new Font from the panel font; among the callers only the balance
            // renderer can ask for bold.
            if (bold)
                f = new Font(this.Font, FontStyle.Bold);

			Rectangle recBooking;
			// leftOffset pads the aligned side. Example: r.Left 10, width 100, offset 4: Far
			// alignment gives x 10 and width 96, so right-aligned text ends 4 px before the edge;
			// Near gives x 14 and width 96.
			if (align == StringAlignment.Far)
				recBooking = new Rectangle(r.Left, r.Top, r.Width-leftOffset, r.Height);
			else
				recBooking = new Rectangle(r.Left+leftOffset, r.Top, r.Width-leftOffset, r.Height);

            g.DrawString(itemText, f, textBrush, recBooking, format);
        }

        /// <summary>
        /// Provides background and foreground colors for intraday transations. Colors differ from
        /// normal table.
        /// </summary>
        private Color GetColorForIntraDayTransactions(DrawListViewSubItemEventArgs e, ref Color foreground)
        {
            // Intraday rows use the user setting plus one as colour index: setting 0 selects case
            // 1 with dark blue text and setting 3 selects case 4 with black text. Planned rows
            // below use their setting unchanged, so 0 there falls to the default colours.
            return GetColorForColoredTransactions(UserContext.Instance.AccountsShowIntraDayTransactions + 1, e, ref foreground);
        }

        private Color GetColorForPlannedTransactions(DrawListViewSubItemEventArgs e, ref Color foreground)
        {
            return GetColorForColoredTransactions(UserContext.Instance.AccountsShowPlannedTransactions, e, ref foreground);
        }

        private Color GetColorForColoredTransactions(int colorIndex, DrawListViewSubItemEventArgs e, ref Color foreground)
        {
            // Each case sets the text colour through foreground and returns one of two background
            // shades by row parity, odd indexes getting the first shade; indexes outside 1 to 4
            // fall back to the normal alternating colours and window text.
            switch (colorIndex)
            {
                case 1:
                    {
                        foreground = Color.DarkBlue;
                        if ((e.ItemIndex % 2) == 1)
                            return Color.FromArgb(171, 205, 248);
                        else
                            return Color.FromArgb(146, 190, 245);
                    }
                case 2:
                    {
                        foreground = Color.DarkGreen;
                        if ((e.ItemIndex % 2) == 1)
                            return Color.FromArgb(171, 248, 205);
                        else
                            return Color.FromArgb(146, 245, 190);
                    }
                case 3:
                    {
                        foreground = Color.DarkRed;
                        if ((e.ItemIndex % 2) == 1)
                            return Color.FromArgb(255, 205, 205);
                        else
                            return Color.FromArgb(255, 170, 170);
                    }
                case 4:
                    {
                        foreground = Color.Black;
                        if ((e.ItemIndex % 2) == 1)
                            return Color.FromArgb(255, 255, 205);
                        else
                            return Color.FromArgb(255, 255, 170);
                    }
                default:
                    {
                        foreground = SystemColors.WindowText;
                        if ((e.ItemIndex % 2) == 1)
                            return listViewDataSet.AlternateRowBackColor;
                        else
                            return Color.White;
                    }
            }
        }

        /// <summary>
        /// Loads the transactions.
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        private VWAccountTransactionCollection LoadListDataFromDatabase(Guid accountId)
        {
            // The query uses the parent's DetailFilter, both picker dates and the HideDuplicates
            // setting, so the pickers must already hold the wanted range; StartRefreshProcess
            // copies it there before loading.
            VWAccountTransactionCollection collection = VWAccountTransaction.LoadAllWithFilter(ParentPanel.DetailFilter,
                accountId, dateTimePicker1.Value, dateTimePicker2.Value, Settings.HideDuplicates);

            if (collection != null)
            {
                collection.FormatBookingTextsIfRequiredAndTrySaveChanges();

                if (ParentPanel.DetailFilter.CategoryFilterSet)
                {
                    // When a category filter with an id is set, the collection replaces amounts
                    // using that category id; a category filter without an id leaves the amounts
                    // unchanged.
                    if (ParentPanel.DetailFilter.CategoryId.HasValue)
                    {
                        collection.ReplaceAmountByTheSelectedCategorySubAmount(ParentPanel.DetailFilter.CategoryId.Value);
                    }
                }
            }

            return collection;
        }

        private void StartRefreshProcess()
        {
            // Reload that reselects no row afterwards.
            this.StartRefreshProcess(Guid.Empty);
        }

        /// <summary>
        /// Starts reading server data and refreshing the panel.
        /// </summary>
        /// <param name="accountTransactionId"></param>
        private void StartRefreshProcess(Guid accountTransactionId)
        {
            // Before loading, the filter button reflects the filter state and the pickers take the
            // parent's dates, except that DateTime.MinValue leaves a picker unchanged. A picker
            // whose value changes raises its ValueChanged handler, which writes the same value
            // back into the parent.
            tbFilter.Checked = ParentPanel.DetailFilter.FilterSet;

            if (ParentPanel.StatementFrom != DateTime.MinValue)
                dateTimePicker1.Value = ParentPanel.StatementFrom;

            if (ParentPanel.StatementTo != DateTime.MinValue)
                dateTimePicker2.Value = ParentPanel.StatementTo;

            // No data is loaded while no mandator is selected or no account is set; populate then
            // receives null and clears the list. AccountId is read when the lambdas run, while
            // accountTransactionId is captured as the row to reselect.
            Func<VWAccountTransactionCollection> loadData =
                () => (UserContext.Instance.CurrentMandatorId == 0 || AccountId == Guid.Empty) ? null :
                    LoadListDataFromDatabase(AccountId);
            
            Action<VWAccountTransactionCollection> populateData = collection => PopulateDataListView(collection, AccountId, accountTransactionId);
            
            loadData.ExecuteFollowedByUIAction(populateData);
        }

        /// <summary>
        /// Fills the list with the given transactions.
        /// </summary>
        /// <param name="transactions"></param>
        private void PopulateDataListView(VWAccountTransactionCollection transactions, Guid accountId, Guid accountTransactionId)
        {
			// In the designer or without a mandator the list keeps its previous rows and
			// listInitialized stays as it was.
			if (Utilities.DesignMode()) 
				return;

			if ( UserContext.Instance.CurrentMandatorId == 0 )
				return;

			// permitEdit and pcHouseholdAvailable are refreshed on every populate; HandleEnables
			// and the context menu use these values until the next populate.
			permitEdit = MandatorUserPermission.PermissionGranted(ComponentPermission.AccountsProtocolEdit, null);
			pcHouseholdAvailable = UserContext.Instance.IsHouseHoldFeatureAndComponentEnabled();
            // Layout stays suspended for the whole rebuild and is resumed in finally, so an
            // exception while binding does not leave the panel suspended.
            SuspendLayout();
			try
			{
				// clear listview
				this.listViewDataSet.Items.Clear();
				// Old rows, selection and data source are dropped first; with a null collection
				// the list then stays empty.
				this.listViewDataSet.SelectedIndices.Clear();
				this.listViewDataSet.DataSource = null;

				// Without the household feature these three columns are hidden and removed from
				// the user's column choice; with it their visibility is left as the user set it.
				if (! pcHouseholdAvailable)
				{
					this.olvCategory.UserCanChangeVisibility = false;
					this.olvCategory.IsVisible = false;
					this.olvCostCenter.UserCanChangeVisibility = false;
					this.olvCostCenter.IsVisible = false;
					this.olvComment.UserCanChangeVisibility = false;
					this.olvComment.IsVisible = false;
				}

				// We only let the relevant account FIBU columns appear if there is a valid FIBU connection
                // FIBU Column use same visibility setting as ColorMark
                if (PayMaker32Interface.WinFibu.WFVerifyFIBU())
                {
                    // A successful check only makes the column choosable and leaves IsVisible as
                    // it was; a failed check hides it and removes it from the choice.
                    olvColumnFibu.UserCanChangeVisibility = true;

                }
                else
                {
                    // Global editablity is also set to invisible , therefore the column will 
                    //not appear within the columns choice
                    olvColumnFibu.IsVisible = false;
                    olvColumnFibu.UserCanChangeVisibility = false;

                }
			
                // AlternateRowBackColor comes from the navigation bar's colour table and is read
                // by OwnerDrawDrawItem and the default colour case. Row height fits two text
                // lines: a 13 px font gives 13 * 2 + 2 = 28 px.
                this.listViewDataSet.AlternateRowBackColor = ((NavigateBar)UserContext.Instance.NavigateBar).NavigateBarColorTable.AlternateData;
                this.listViewDataSet.RowHeight = listViewDataSet.Font.Height * 2 + 2;	// two times font height + space

				if (transactions != null)
				{
					// define a delegate to get image key in createion image list
					this.olvBookingDate.ImageGetter = delegate(object row) { return 0; };

					// BookingDate ( one line   ) -------------------------------------------------------------------------------------
					this.olvBookingDate.AspectGetter = row =>
					{
						// AspectGetters supply each cell's text while the RendererDelegates below
						// draw what appears on screen. BookingFlag 3 rows get an empty booking
						// date; other rows call BookingDate.Value, which throws when the date is
						// null.
						String dat = "";
						if (((VWAccountTransaction)row).BookingFlag != 3)
							dat = ((VWAccountTransaction)row).BookingDate.Value.ToShortDateString();

						return dat;
					};

					// BookingText ( multi lines ) -------------------------------------------------------------------------------------
					this.olvBookingText.AspectGetter = row =>
					{
						// BookingText1 is trimmed at the end and must not be null; a non-empty
						// BookingText2 follows on a second line after a CR LF break.
						String bookingText = ((VWAccountTransaction)row).BookingText1.TrimEnd();
						if (((VWAccountTransaction)row).BookingText2 != null &&
							((VWAccountTransaction)row).BookingText2.Length > 0)
						{
							bookingText += String.Format("\r\n{0}", ((VWAccountTransaction)row).BookingText2.TrimEnd());
						}
						return bookingText;
					};

					// details icon info ( one liner ) --------------------------------------------------------------------------------
                    olvDetails.AspectGetter = row =>
                    {
                        if (BookingText3_8Available(((VWAccountTransaction)row))      // Booking Text 3-8 available
                            || ((VWAccountTransaction)row).Details.HasValue       // Detail
                            || ((VWAccountTransaction)row).AccountTransactionImageId.HasValue)    // Receipt image ( a image exits )
                        {
                            // The marker 1 is what MouseMove and Click compare the Details subitem
                            // text with before showing the hand cursor or opening the details
                            // window.
                            return "1";
                        }
                        else
				        {
                        return string.Empty;
                        }
                    };

					// Withdrawal ( one liner ) ----------------------------------------------------------------------------------------
					this.olvDebitAmount.AspectGetter = row =>
					{
						// Negative amounts go to the debit column and zero or positive ones to the
						// credit column, so each row fills exactly one of the two. Example: -12.5
						// gives -12.50 here and an empty credit text; Amount.Value throws for a
						// null amount.
						if (((VWAccountTransaction)row).Amount.Value < 0)
							return String.Format("{0:###0.00}", ((VWAccountTransaction)row).Amount);

						return String.Empty;
					};

					// Deposit ( one liner ) -------------------------------------------------------------------------------------------
					this.olvCreditAmount.AspectGetter = row =>
					{
						if (((VWAccountTransaction)row).Amount.Value >= 0)
							return String.Format("{0:###0.00}", ((VWAccountTransaction)row).Amount);

						return String.Empty;
					};

					// Valutadate ( one liner ) ----------------------------------------------------------------------------------------
					this.olvValutaDate.AspectGetter = row =>
					{
						return Utilities.GetSafeDateTime(((VWAccountTransaction)row).ValutaDate).ToShortDateString();
					};

					// Balance ( one liner ) -------------------------------------------------------------------------------------------
					this.olvBalance.AspectGetter = row =>
					{
						// Balance text is empty for BookingFlag 2 or 3, for ClosingBalanceSource
						// 2, and for rows whose LastTxPerDay is false unless BookingFlag is 4.
						// Example: LastTxPerDay false with flag 1 gives empty text; LastTxPerDay
						// null gives the closing balance without grouping.
						if (((VWAccountTransaction)row).BookingFlag == 2 ||
							((VWAccountTransaction)row).BookingFlag == 3 ||
							((VWAccountTransaction)row).ClosingBalanceSource == 2 ||
							(((VWAccountTransaction)row).LastTxPerDay.HasValue &&
								!((VWAccountTransaction)row).LastTxPerDay.Value &&
								((VWAccountTransaction)row).BookingFlag != 4))
						{
							return String.Empty;
						}

						return String.Format("{0:###0.00}", ((VWAccountTransaction)row).ClosingBalance);
					};

					// Category ( one liner ) -------------------------------------------------------------------------------------------
					this.olvCategory.AspectGetter = row =>
					{
						// Rows with more than one split show the fixed text String50 as category,
						// and their cost center and comment cells stay empty.
						if (((VWAccountTransaction)row).SplitCount > 1)
							return Strings.String50;

						return ((VWAccountTransaction)row).Category;
					};

					// CostCenter ( one liner )  -------------------------------------------------------------------------------------------
					this.olvCostCenter.AspectGetter = row =>
					{
						if (((VWAccountTransaction)row).SplitCount > 1)
							return String.Empty;

						return ((VWAccountTransaction)row).CostCenter;
					};


					// Comment ( one liner ) --------------------------------------------------------------------------------------------
					this.olvComment.AspectGetter = row =>
					{
						if (((VWAccountTransaction)row).SplitCount > 1)
							return String.Empty;

						return ((VWAccountTransaction)row).Comment;
					};

                    //Fibu Column ( one liner ) -----------------------------------------------------------------------------------------
                    this.olvColumnFibu.AspectGetter = row =>
                    {

                        // Shows CMBookingId unchanged.
                        return ((VWAccountTransaction)row).CMBookingId;
                    };
                   
                    /* ************************************** */
					// define a delegate to paint items
					// BookingDate ( one line   ) -------------------------------------------------------------------------------------
					this.olvBookingDate.RendererDelegate = delegate(DrawListViewSubItemEventArgs e,
															  Graphics g,
															  Rectangle r,
															  Object rowObject)
					{
						// Each renderer repeats its getter's text rule and hands the text to
						// OwnerDrawDrawItem, which picks the colours and draws it.
						String dat = "";
						if (((VWAccountTransaction)rowObject).BookingFlag != 3 )
							dat = ((VWAccountTransaction)rowObject).BookingDate.Value.ToShortDateString();

						this.OwnerDrawDrawItem(e, g, r, null, StringAlignment.Near, false, rowObject, dat);
					};

					// BookingText ( multi lines ) -------------------------------------------------------------------------------------
					this.olvBookingText.RendererDelegate = delegate(DrawListViewSubItemEventArgs e,
															  Graphics g,
															  Rectangle r,
															  Object rowObject)
					{
						String bookingText = ((VWAccountTransaction)rowObject).BookingText1.TrimEnd();
						if (((VWAccountTransaction)rowObject).BookingText2 != null &&
							((VWAccountTransaction)rowObject).BookingText2.Length > 0)
						{
							bookingText += String.Format("\r\n{0}", ((VWAccountTransaction)rowObject).BookingText2.TrimEnd());
						}

						this.OwnerDrawDrawItem(e, g, r, null, StringAlignment.Near, false, rowObject, bookingText);
					};

					// details icon info ( one liner ) --------------------------------------------------------------------------------
					this.olvDetails.RendererDelegate = delegate(DrawListViewSubItemEventArgs e,
															  Graphics g,
															  Rectangle r,
															  Object rowObject)
					{
						// The background is drawn first with empty text; the info image is then
						// centred when details exist. Example: a 40 x 28 cell and a 16 x 16 image
						// draw at offset 12, 6; a dimension not smaller than the cell keeps offset
						// 0.
						this.OwnerDrawDrawItem(e, g, r, null, StringAlignment.Far, false, rowObject, String.Empty);

                        if (BookingText3_8Available(((VWAccountTransaction)rowObject)) ||   // Booking Text 3-8 available
							((VWAccountTransaction)rowObject).Details.HasValue ||            // Detail
							((VWAccountTransaction)rowObject).AccountTransactionImageId.HasValue)            // Receipt image ( a image exits )
						{
							// get images
							int imageX = r.X;
							int imageY = r.Y;
							if (Shared.Core.Images.info.Size.Height < r.Height)
								imageY += (r.Height - Shared.Core.Images.info.Size.Height) / 2;
							if (Shared.Core.Images.info.Size.Width < r.Width)
								imageX += (r.Width - Shared.Core.Images.info.Size.Width) / 2;

							g.DrawImageUnscaled(Shared.Core.Images.info, imageX, imageY);
						}
					};

					// Withdrawal Amount ( one liner ) ----------------------------------------------------------------------------------------
					this.olvDebitAmount.RendererDelegate = delegate(DrawListViewSubItemEventArgs e,
															  Graphics g,
															  Rectangle r,
															  Object rowObject)
					{
						String itemText;
						if (((VWAccountTransaction)rowObject).Amount.Value < 0)
						{
							// Unlike the getter, the drawn amount uses thousands grouping, so
							// -1234.5 draws as -1,234.50 in a culture with comma grouping, and
							// OwnerDrawDrawItem paints it red.
							itemText = String.Format("{0:#,##0.00}", ((VWAccountTransaction)rowObject).Amount);
						}
						else
						{
							itemText = String.Empty;
						}

						this.OwnerDrawDrawItem(e, g, r, null, StringAlignment.Far, false, rowObject, itemText);
					};

					// Deposit Amount ( one liner ) -------------------------------------------------------------------------------------------
					this.olvCreditAmount.RendererDelegate = delegate(DrawListViewSubItemEventArgs e,
															  Graphics g,
															  Rectangle r,
															  Object rowObject)
					{
						String itemText;
						if (((VWAccountTransaction)rowObject).Amount.Value >= 0)
						{
							itemText = String.Format("{0:#,##0.00}", ((VWAccountTransaction)rowObject).Amount);
						}
						else
						{
							itemText = String.Empty;
						}

						this.OwnerDrawDrawItem(e, g, r, null, StringAlignment.Far, false, rowObject, itemText);
					};

					// Valuta ( one liner ) ----------------------------------------------------------------------------------------
					this.olvValutaDate.RendererDelegate = delegate(DrawListViewSubItemEventArgs e,
															  Graphics g,
															  Rectangle r,
															  Object rowObject)
					{
						String dat = Utilities.GetSafeDateTime(((VWAccountTransaction)rowObject).ValutaDate).ToShortDateString();
						this.OwnerDrawDrawItem(e, g, r, null, StringAlignment.Near, false, rowObject, dat);
					};

					// Balance ( one liner ) -------------------------------------------------------------------------------------------
					this.olvBalance.RendererDelegate = delegate(DrawListViewSubItemEventArgs e,
															  Graphics g,
															  Rectangle r,
															  Object rowObject)
					{
						String balance = String.Empty;
						// The drawn balance follows its own rule: it appears when LastTxPerDay is
						// null or true. For BookingFlag 2 or 3 or ClosingBalanceSource 2 it is
						// dropped only when the balance is 0, so a non-zero balance on such a row
						// is drawn although its aspect text is empty.
						if (!((VWAccountTransaction)rowObject).LastTxPerDay.HasValue || ((VWAccountTransaction)rowObject).LastTxPerDay.Value)
							balance = String.Format("{0:#,##0.00}", ((VWAccountTransaction)rowObject).ClosingBalance);

						Boolean bold = false;
						// Bold marks rows whose closing or opening balance source is 1.
						if ((((VWAccountTransaction)rowObject).ClosingBalanceSource == 1 ||
							((VWAccountTransaction)rowObject).OpeningBalanceSource == 1))
							bold = true;

						if (((VWAccountTransaction)rowObject).BookingFlag == 2 || ((VWAccountTransaction)rowObject).BookingFlag == 3 || ((VWAccountTransaction)rowObject).ClosingBalanceSource == 2)
						{
							if (((VWAccountTransaction)rowObject).ClosingBalance == 0)
								balance = String.Empty;
						}

						// Offset 4 keeps the right-aligned balance 4 px away from the cell's right
						// edge.
						this.OwnerDrawDrawItem(e, g, r, null, StringAlignment.Far, bold, rowObject, balance, 4);
					};




					// Category ( one liner ) -------------------------------------------------------------------------------------------
					this.olvCategory.RendererDelegate = 
						delegate(DrawListViewSubItemEventArgs e, Graphics g, Rectangle r, Object rowObject)
							{
								String category = ((VWAccountTransaction)rowObject).Category;
								if (((VWAccountTransaction)rowObject).SplitCount > 1)
									category = Strings.String50;

								this.OwnerDrawDrawItem(e, g, r, null, StringAlignment.Near, false, rowObject, category, 4);
								// After the text, a 3 px line in the global panel background
								// colour is drawn along the cell's left edge.
								using (Pen lp = new Pen(ColorSettings.GlobalPanelBackColor, 3))
									g.DrawLine(lp, new Point(r.Left, r.Top), new Point(r.Left, r.Bottom));
							};

					// CostCenter ( one liner )  -------------------------------------------------------------------------------------------
					this.olvCostCenter.RendererDelegate = delegate(DrawListViewSubItemEventArgs e,
															  Graphics g,
															  Rectangle r,
															  Object rowObject)
					{
						String costCenter = ((VWAccountTransaction)rowObject).CostCenter;
						if (((VWAccountTransaction)rowObject).SplitCount > 1)
							costCenter = String.Empty;

						this.OwnerDrawDrawItem(e, g, r, null, StringAlignment.Near, false, rowObject, costCenter);
					};

					// Comment ( one liner ) --------------------------------------------------------------------------------------------
					this.olvComment.RendererDelegate = delegate(DrawListViewSubItemEventArgs e,
															  Graphics g,
															  Rectangle r,
															  Object rowObject)
					{
						String comment = ((VWAccountTransaction)rowObject).Comment;
						if (((VWAccountTransaction)rowObject).SplitCount > 1)
							comment = String.Empty;

						this.OwnerDrawDrawItem(e, g, r, null, StringAlignment.Near, false, rowObject, comment);
					};

					// ----------------------------------------------------------------------------------------------

					this.listViewDataSet.RowFormatter = delegate(OLVListItem olvi)
															{
																// Each item's Tag holds its AccountTransactionId;
																// OwnerDrawDrawItem compares these Tags for
																// selection, and SelectedItemsAreOfTypeInformation
																// unboxes them as Guid.
																olvi.Tag = ((VWAccountTransaction)olvi.RowObject).AccountTransactionId;
															};

                    // Columns are refreshed after visibility and getters changed and before
                    // binding, so the new rows use them.
                    this.listViewDataSet.RefreshColumns();

                    this.listViewDataSet.DataSource = transactions;


					// Reposition cursor ------------------------------------------------------------------------------
					if (accountTransactionId != Guid.Empty)
					{
						// After a reload started with a transaction id, the first item with that
						// id is selected, focused and scrolled into view; when no item matches,
						// nothing is selected.
						foreach (ListViewItem i in listViewDataSet.Items)
						{
							if (((VWAccountTransaction)((OLVListItem)i).RowObject).AccountTransactionId == accountTransactionId)
							{
								i.Selected = i.Focused = true;
								i.EnsureVisible();
								break;
							}
						}
					}

                    // Toolbar enables are recomputed in both the bound and the empty case.
                    HandleEnables();
				}
				else
				{
                    HandleEnables();
                }

				// menu toolbar right click
				this.TNEW.Visible = (accountType == DebitAccountType.MiriLix);
				// MiriLix shows New and Edit on the toolbar; other types show the rules button and
				// its separator only when the household feature is available.
				this.TEDIT.Visible = (accountType == DebitAccountType.MiriLix);
				this.tsSep1.Visible = (accountType != DebitAccountType.MiriLix && pcHouseholdAvailable);
                this.TROULES.Visible = (accountType != DebitAccountType.MiriLix && pcHouseholdAvailable);

				// Print, slip print and export are enabled only when the list has rows, so after a
				// null collection they are disabled.
				this.TPRINT.Enabled = (this.listViewDataSet.Items.Count > 0);
                this.TSPRINT.Enabled = (this.listViewDataSet.Items.Count > 0);
				this.TEXPORT.Enabled = (this.listViewDataSet.Items.Count > 0);

				// account statements right click
				this.TSPRINT.Visible = (accountType == DebitAccountType.External);
				this.ParentPanel.ListPanel.mnNew.Visible = (accountType == DebitAccountType.MiriLix);
				this.ParentPanel.ListPanel.mnEdit.Visible = (accountType == DebitAccountType.MiriLix);
				this.ParentPanel.ListPanel.mnDelete.Visible = (accountType == DebitAccountType.MiriLix);
				this.ParentPanel.ListPanel.mnSeparator1.Visible = (accountType != DebitAccountType.MiriLix && pcHouseholdAvailable);
				this.ParentPanel.ListPanel.mnRoules.Visible = (accountType != DebitAccountType.MiriLix && pcHouseholdAvailable);

                // Re-sorts after binding; BookingDate is the only registered sortable column.
                this.ListViewDataSet.Sort();

                // Marked initialized only at the end of a complete populate, so date picker
                // changes reload from here on.
                this.listInitialized = true;
            }
			finally
			{
				this.ResumeLayout();
			}
        }



        /// <summary>
        /// Starts with String10, the booking date and a colon, then appends each non-empty booking
        /// text 1 to 8 on its own line after a LF break. Example: only texts 1 and 3 set gives
        /// three lines; BookingDate must have a value.
        /// </summary>
        private string GetDetailsHeaderText(VWAccountTransaction drv)
        {
            // create default string
            string strTransactionDate = string.Format("{0} {1}:", Strings.String10, drv.BookingDate.Value.ToShortDateString());
            
            // add transaction details
            if (drv.BookingText1 != null && drv.BookingText1.Length > 0)
                strTransactionDate += string.Format("\n{0}", drv.BookingText1);
            if (drv.BookingText2 != null && drv.BookingText2.Length > 0)
                strTransactionDate += string.Format("\n{0}", drv.BookingText2);
            if (drv.BookingText3 != null && drv.BookingText3.Length > 0)
                strTransactionDate += string.Format("\n{0}", drv.BookingText3);
            if (drv.BookingText4 != null && drv.BookingText4.Length > 0)
                strTransactionDate += string.Format("\n{0}", drv.BookingText4);
            if (drv.BookingText5 != null && drv.BookingText5.Length > 0)
                strTransactionDate += string.Format("\n{0}", drv.BookingText5);
            if (drv.BookingText6 != null && drv.BookingText6.Length > 0)
                strTransactionDate += string.Format("\n{0}", drv.BookingText6);
            if (drv.BookingText7 != null && drv.BookingText7.Length > 0)
                strTransactionDate += string.Format("\n{0}", drv.BookingText7);
            if (drv.BookingText8 != null && drv.BookingText8.Length > 0)
                strTransactionDate += string.Format("\n{0}", drv.BookingText8);

            return strTransactionDate;
        }

        /// <summary>
        /// True when any of booking texts 3 to 8 is non-empty; texts 1 and 2 are already shown in
        /// the booking text column and do not count.
        /// </summary>
        private Boolean BookingText3_8Available(VWAccountTransaction drv)
        {
            if (drv.BookingText3 != null && drv.BookingText3.Length > 0)
                 return true;
            if (drv.BookingText4 != null && drv.BookingText4.Length > 0)
                return true;
            if (drv.BookingText5 != null && drv.BookingText5.Length > 0)
                return true;
            if (drv.BookingText6 != null && drv.BookingText6.Length > 0)
                return true;
            if (drv.BookingText7 != null && drv.BookingText7.Length > 0)
                 return true;
            if (drv.BookingText8 != null && drv.BookingText8.Length > 0)
                 return true;

            return false;
        }

        /// <summary>
        /// Gets the detail text.
        /// </summary>
        /// <param name="accountTransactionId"></param>
        /// <returns></returns>
        private string GetDetailsText(Guid accountTransactionId)
        {
            string strDetails = string.Empty;


            // Reads the transaction's detail records from the TrackingKernel database, skipping
            // DetailType 2 and ordered by Seq. Each record adds its description, for DetailType 1
            // also currency and grouped amount, then a line break; description Fee, currency CHF
            // and amount 1234.5 give Fee: CHF 1,234.50 plus a space and a newline. A failed or
            // empty load returns an empty string.
            var accountTransactionDetailCollection = new AccountTransactionDetailCollection(KindOfDB.TrackingKernel);
            accountTransactionDetailCollection.Query.Where(accountTransactionDetailCollection.Query.AccountTransactionId.Equal(accountTransactionId));
            accountTransactionDetailCollection.Query.Where(accountTransactionDetailCollection.Query.DetailType.NotEqual(2));
            accountTransactionDetailCollection.Query.OrderBy(accountTransactionDetailCollection.Query.Seq.Ascending);

            if (accountTransactionDetailCollection.LoadAll())
            {
                foreach (AccountTransactionDetail detail in accountTransactionDetailCollection)
                {
                    strDetails += detail.Description;
                    if (detail.DetailType == 1) // payment overseas
                        strDetails += string.Format(": {0} {1:#,##0.00} ",
                        detail.Currency, detail.Amount);

                    strDetails += Environment.NewLine;
                }
            }

            return strDetails;
        }

        #region Toolbar-Clicks

        /// <summary>
        /// Dispatches a command name, normally the Tag of the clicked item, to its action. Names
        /// formed by S plus a print tag act on slips instead of statements, and names without a
        /// branch, such as UpdateFibu, do nothing. The method is public, so other code can send the
        /// same commands.
        /// </summary>
        public void HandleCommand(String cmdName)
        {
	        if (cmdName == "PRINTER")
		        PrintStatements(PrinterOutput.Printer);
	        else if (cmdName == "PREVIEW")
		        PrintStatements(PrinterOutput.Preview);
	        else if (cmdName == "PDF")
		        PrintStatements(PrinterOutput.PDF);
	        else if (cmdName == "HTML")
		        PrintStatements(PrinterOutput.HTML);
	        else if (cmdName == "LLDESIGNEROPTION")
		        DesignReport();
	        else if (cmdName == "EXCEL")
		        ExcelStatements();

	        else if (cmdName == "CSV")
		        CsvStatements();
            else if (cmdName == "NEW")
                NewClicked();

            else if (cmdName == "EDIT")
                EditClicked();

            else if (cmdName == "DELETE")
                DeleteClicked();

            else if (cmdName == "DUPLICATE")
                DuplicateClicked();

            else if (cmdName == "ROULES")
                ExecuteRoulesClicked();

            else if (cmdName == "CATEGORIES")
                CategoriesClicked();

            else if (cmdName == "MONTH")
                MonthClicked();

            else if (cmdName == "YEAR")
                YearClicked();

            else if (cmdName == "ALL")
                AllClicked();

            else if (cmdName == "ESRUPDATE")
                ESRUpdateClicked();

            else if (cmdName == "FILTER")
                FilterClicked();

	        else if (cmdName == "S" + "LLDESIGNEROPTION")
		        DesignSlipCards();
	        else if (cmdName == "S" + "PRINTER")
		        PrintSlips(PrinterOutput.Printer);
	        else if (cmdName == "S" + "PREVIEW")
		        PrintSlips(PrinterOutput.Preview);
	        else if (cmdName == "S" + "PDF")
		        PrintSlips(PrinterOutput.PDF);
	        else if (cmdName == "S" + "HTML")
		        PrintSlips(PrinterOutput.HTML);
        }

        private void DuplicateClicked()
        {
            // Same flow as EditClicked but with true as the dialog's last argument; it does not
            // check the household feature or the booking flag.
            if (!MandatorUserPermission.PermissionGranted(ComponentPermission.AccountsProtocolEdit, null))
                return;

            if (this.listViewDataSet.SelectedItems.Count <= 0)
                return;

            VWAccountTransaction drv = (VWAccountTransaction)((OLVListItem)listViewDataSet.SelectedItems[0]).RowObject;

            Guid transactionId = Utilities.GetSafeGuid(drv.AccountTransactionId);
            {
                if (transactionId != Guid.Empty)
                {
                    DlgEditAccountTransaction dlg = new DlgEditAccountTransaction(transactionId, AccountId,
                        accountType, AccountTransactionDescription.AssignmentType.AccountTransaction, null, true);
                    DialogResult dlgResult = dlg.ShowDialog();
                    Application.DoEvents();
                    if (dlgResult == DialogResult.OK)
                    {
                        this.StartRefreshProcess(transactionId);
                        if (accountType == DebitAccountType.MiriLix)
                        {
                            EventCenter.FireAccountBalanceChanged(AccountId, dlg.AccountBalance, dlg.AccountBalanceDateTime);
                            EventCenter.FireAccountTransactionsChanged(AccountId);
                        }
                    }
                }
            }
        }

        private void FilterClicked()
        {
            // The dialog works on ParentPanel.DetailFilter; only OK updates the filter button and
            // reloads.
            DlgFilter dlg = new DlgFilter(ParentPanel.DetailFilter);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                tbFilter.Checked = ParentPanel.DetailFilter.FilterSet; // reflect whether a filter is there or not
                this.StartRefreshProcess();
            }
        }

        private void ESRUpdateClicked()
        {
            // With the ESR panel enabled the parent updates ESR statements; otherwise the user is
            // asked whether to configure ESR.
            if (ParentPanel.EsrPanelEnabled)
                ParentPanel.UpdateEsrStatements();
            else
                AskToConfigureEsr();
        }

        /// <summary>
        ///  Asks the user to configure esr
        /// </summary>
        public void AskToConfigureEsr()
        {
            // String163 is formatted with the account name; Yes hands over to
            // ParentPanel.ConfigureEsr, No does nothing.
            if (MessageBox.Show(string.Format(Strings.String163, accountName), Strings.String43,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                ParentPanel.ConfigureEsr();
            }
        }

        /// <summary>
        ///  Delete by time range
        /// </summary>
        private void DeleteClickedDateRange()
        {
            // After a confirmed range delete the list reloads, Account.UpdateAccountBalance
            // recomputes the stored balance, and balance and transaction change notifications fire
            // with the current time.
            DlgDeleteDateRange dlg = new DlgDeleteDateRange(AccountId);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.StartRefreshProcess();

                decimal balance = Account.UpdateAccountBalance(KindOfDB.TrackingKernel, AccountId);
                EventCenter.FireAccountBalanceChanged(AccountId, (double)balance, System.DateTime.Now);

                EventCenter.FireAccountTransactionsChanged(AccountId);
		    }
        }

        /// <summary>
        ///  Delete by mouse selection
        /// </summary>
        private void DeleteClicked()
        {
            if (!MandatorUserPermission.PermissionGranted(ComponentPermission.AccountsProtocolEdit, null))
                return;

            // For accounts other than MiriLix, row-wise deletion is allowed only when every
            // selected row has BookingFlag 5. In every other case, including an empty selection,
            // the date range delete dialog opens instead.
            if (accountType != DebitAccountType.MiriLix && !SelectedItemsAreOfTypeInformation())
            {
                DeleteClickedDateRange();
                return;
            }

            // Only MiriLix accounts reach this with an empty selection, because for other types an
            // empty selection already went to the date range dialog.
            if (this.listViewDataSet.SelectedItems.Count <= 0)
            {
                MessageBox.Show(Strings.String129, Strings.String86,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The transaction change notification is fired with Guid.Empty here, while the edit,
            // new and range delete paths pass AccountId.
            if (CommonDeleteRows())
            {
                this.StartRefreshProcess();

				// fire changed account transactions
				EventCenter.FireAccountTransactionsChanged(Guid.Empty);
            }
        }

        private bool CommonDeleteRows()
        {
            // Asks for confirmation and deletes all selected rows by the ids from SelectedDSNs. It
            // returns true whenever the user confirmed, even if DeleteTransactions reports
            // failure; only success fires the balance change with the new balance and its time.
            if (this.listViewDataSet.SelectedItems.Count > 0 &&
                MessageBox.Show(Strings.String106, Strings.String86, MessageBoxButtons.YesNo,
                                MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                Guid[] selectedTransactions = listViewDataSet.SelectedDSNs;
                
                double newBalance;
                DateTime newBalanceDateTime;

                if (AccountTransaction.DeleteTransactions(KindOfDB.TrackingKernel, AccountId, selectedTransactions,
                                                          out newBalance, out newBalanceDateTime))
                {
                    EventCenter.FireAccountBalanceChanged(AccountId, newBalance, newBalanceDateTime);
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        private void PrintStatements(PrinterOutput output)
        {
            // Scope: one selected row among several asks DlgAllOrOne and cancelling aborts; no
            // selection with rows prints all; several selected rows, or a one-row list, prints the
            // selection. Example: 10 rows with 3 selected print the selection, 10 rows with none
            // selected print all.
            bool bPrintAll = false;
            if (this.listViewDataSet.SelectedItems.Count == 1 && this.listViewDataSet.Items.Count > 1)
            {
                DlgAllOrOne.DlgAllOrOneType type;
                type = DlgAllOrOne.DlgAllOrOneType.AllSelectedRows;

                DlgAllOrOne dlg = new DlgAllOrOne(type);
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;

                if (dlg.AllSelected)
                    bPrintAll = true;
            }
            else if (this.listViewDataSet.SelectedItems.Count == 0 && this.listViewDataSet.Items.Count >= 1)
            {
                bPrintAll = true;
            }

            // The statements object gets the list, the scope, an empty VWAccountTransaction, the
            // ListLabel component, the account name and the picker range, and prints to the chosen
            // output.
            Classes.LLAccountStatements escape = new Classes.LLAccountStatements(
                listViewDataSet,
                bPrintAll,new VWAccountTransaction(), listLabel1, accountName, dateTimePicker1.Value, dateTimePicker2.Value);
            escape.Print(output);
        }

        private void PrintSlips(PrinterOutput output)
        {
            bool bPrintAll = false;

            // check value
            ICollection items;

            // Scope is decided as in PrintStatements, and then selects which item collection is
            // checked for receipt images.
            if (this.listViewDataSet.SelectedItems.Count == 1 && this.listViewDataSet.Items.Count > 1)
            {
                DlgAllOrOne.DlgAllOrOneType type;
                type = DlgAllOrOne.DlgAllOrOneType.AllSelectedRows;

                DlgAllOrOne dlg = new DlgAllOrOne(type);
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;

                if (dlg.AllSelected)
                    bPrintAll = true;
            }
            else if (this.listViewDataSet.SelectedItems.Count == 0 && this.listViewDataSet.Items.Count >= 1)
            {
                bPrintAll = true;
            }

            if (bPrintAll)
                items = listViewDataSet.Items;
            else
                items = listViewDataSet.SelectedItems;

            // check if there are any images
            int iCount = 0;
            // Counts rows with a receipt image. For printer, PDF and HTML the loop stops at the
            // first image, so iCount is at most 1 and the 100 limit only applies to preview.
            // Example: preview over 150 rows with images gives 150 and is refused; printer output
            // over the same rows gives 1 and prints.
            foreach (var item in items)
            {
                VWAccountTransaction drv = (VWAccountTransaction)((OLVListItem)item).RowObject;

                if (drv.AccountTransactionImageId != null &&
                    drv.AccountTransactionImageId != Guid.Empty)
                {
                    iCount++;
                    if (output != PrinterOutput.Preview)
                        break;
                }
            }
            // Without any receipt image in scope a message is shown and nothing is printed.
            if (iCount == 0)
            {
                var msg = Strings.String183;
                var title = Strings.String180;
                MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            int maxPage = 100;
            if (iCount > maxPage)
            {
                var msg = string.Format(Strings.String192, maxPage);
                var title = Strings.String180;
                MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

	        // The slips object is disposed by the using block once printing returns.
	        using (
		        Classes.LLAccountStatementSlips escape = new Classes.LLAccountStatementSlips(
		        listViewDataSet,
		        bPrintAll, new VWAccountTransaction(), listLabel1, accountName, dateTimePicker1.Value,
		        dateTimePicker2.Value))
	        {
		        escape.Print(output);
	        }
        }

        private Bitmap ResizeBitmap(Bitmap b, int nWidth, int nHeight)
        {
            Bitmap newsize = new Bitmap(nWidth, nHeight);
            using (Graphics g = Graphics.FromImage(newsize))
            {
                g.DrawImage(b, 0, 0, nWidth, nHeight);
            }
            return newsize;
        }

		private void ExcelStatements()
		{
            // Excel export is delegated to the list control, called with null sender and
            // arguments.
            this.listViewDataSet.OnClickExcel(null, null);
        }

        private DataTable ListViewToDataTable(string tableName, out int[] colWidths)
        {
            // Builds a string table in on-screen column order: for each display position i, the
            // column with DisplayIndex i is found, its header text becomes the table column name
            // and its width goes to colWidths[i]. Example: booking text dragged to the front
            // becomes table column 0 and colWidths[0] holds its width.
            colWidths = new int[this.listViewDataSet.Columns.Count];

            DataTable dataTable = new DataTable(tableName);
            int colBookingText = 0;

            for (int i = 0; i < listViewDataSet.Columns.Count; i++)
            {
                foreach (OLVColumn col in listViewDataSet.Columns)
                {
                    if (col.DisplayIndex == i)
                    {
                        dataTable.Columns.Add(col.Text, typeof(string));
                        if (col == olvBookingText)
                            colBookingText = i;
                        colWidths[i] = col.Width;
                    }
                }
            }

            // Rows are filled the same way; the booking text cell uses GetBookingtextAsString of
            // the row object, every other cell the subitem at the column's own Index.
            for (int i = 0; i < listViewDataSet.Items.Count; i++)
            {
                DataRow row = dataTable.NewRow();
                for (int j = 0; j < listViewDataSet.Columns.Count; j++)
                {
                    foreach (OLVColumn col in listViewDataSet.Columns)
                    {
                        if (col.DisplayIndex == j)
                        {
                            var subItem = listViewDataSet.Items[i].SubItems[col.Index];
                            if (j == colBookingText)
                            {
                                VWAccountTransaction drv = (VWAccountTransaction)((OLVListItem)listViewDataSet.Items[i]).RowObject;
                                row[j] = drv.GetBookingtextAsString();
                            }
                            else
                            {
                                row[j] = subItem.Text;
                            }
                        }
                    }
                }
                dataTable.Rows.Add(row);
            }
            return dataTable;
        }

        private void CsvStatements()
        {
            this.listViewDataSet.OnClickCsv(null, null);
        }

		/// <summary>
		/// Icons for the two export items are set each time the drop-down opens, found by item
		/// name.
		/// </summary>
		private void TEXPORT_DropDownOpening(object sender, EventArgs e)
		{
			ToolStripDropDownButton tsddb = (ToolStripDropDownButton)sender;

			tsddb.DropDownItems["TStatementsExcel"].Image = Utilities.GetStandardIcon("xls");
			tsddb.DropDownItems["TStatementsCSV"].Image = Utilities.GetStandardIcon("csv");

		}

		private void TEXPORT_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem.Tag != null)
			{
				// BeginInvoke posts the command, so HandleCommand runs after this click handler
				// has returned instead of inside it.
				this.BeginInvoke(new HandleCommandDelegate(HandleCommand), new object[] {e.ClickedItem.Tag.ToString()});
			}
		}

		private void TPRINT_ButtonClick(object sender, EventArgs e)
		{
			// TPRINT.Tag must hold a command name when the button part is clicked, since ToString
			// is called on it directly.
			this.BeginInvoke(new HandleCommandDelegate(HandleCommand), new object[] { TPRINT.Tag.ToString() });
		}

		private void TPRINT_DropDownOpening(object sender, EventArgs e)
		{
			// TPRINT and TSPRINT both use this handler, so it works on the sender rather than on a
			// fixed button.
			Utilities.SetMenuIcon((ToolStripSplitButton)sender);
		}

		private void TPRINT_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem.Tag != null)
			{
				// The clicked item's Tag goes to LLFunctions.HandlePrintTool with the statements
				// tool key before the command is posted.
				LLFunctions.HandlePrintTool(e.ClickedItem.Tag, "CCAccounts",
					"AccountStatementsPrintTool",
					TPRINT, TStatementsPrinter, TStatementsPreview, TStatementsPDF, TStatementsHTML, false);
				this.BeginInvoke(new HandleCommandDelegate(HandleCommand), new object[] { e.ClickedItem.Tag.ToString() });
			}
		}

        /// <summary>
        /// Set while Month, Year or All assign both pickers, so the ValueChanged handlers skip
        /// their reload and only one reload runs with the final range.
        /// </summary>
        private Boolean IgnoreDateTimePickerValueChanged { get; set; } = false;

        private void MonthClicked()
        {
            this.IgnoreDateTimePickerValueChanged = true;

            try
            {
                // The range is the first to the last day of the current month, the last day taken
                // as the first of the next month minus one day. Example: in December month becomes
                // 13, wraps to January of the next year, and minus one day gives December 31; in
                // April it gives April 30.
                dateTimePicker1.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

                int year = DateTime.Today.Year;
                int month = DateTime.Today.Month + 1;
                if (month > 12)
                {
                    month = 1;
                    year++;
                }

                dateTimePicker2.Value = new DateTime(year, month, 1);
                dateTimePicker2.Value = dateTimePicker2.Value.AddDays(-1);

                if (this.listInitialized)
                    this.StartRefreshProcess();
            }
            finally
            {
                // Reset in finally so an exception cannot leave the date handlers ignoring later
                // changes.
                this.IgnoreDateTimePickerValueChanged = false;
            }
        }

        private void YearClicked()
        {
            this.IgnoreDateTimePickerValueChanged = true;

            try
            {
                // January 1 to December 31 of the current year, followed by one reload if the list
                // is initialized.
                dateTimePicker1.Value = new DateTime(DateTime.Today.Year, 1, 1);
                dateTimePicker2.Value = new DateTime(DateTime.Today.Year, 12, 31);

                if (this.listInitialized)
                    this.StartRefreshProcess();
            }
            finally
            {
                this.IgnoreDateTimePickerValueChanged = false;
            }
        }

        private void AllClicked()
        {
            this.IgnoreDateTimePickerValueChanged = true;

            try
            {
                // Spans from January 1 of the earliest transaction's year to December 31 of the
                // year after the latest; earliest in year Y1 and latest in Y2 give January 1 of Y1
                // to December 31 of Y2 + 1. The two date calls take no account id.
                dateTimePicker1.Value = new DateTime(AccountTransaction.GetBottomTransactionDate(KindOfDB.TrackingKernel).Year, 1, 1);
                dateTimePicker2.Value = new DateTime(AccountTransaction.GetTopTransactionDate(KindOfDB.TrackingKernel).Year + 1, 12, 31);

                if (this.listInitialized)
                    this.StartRefreshProcess();
            }
            finally
            {
                this.IgnoreDateTimePickerValueChanged = false;
            }
        }

        private void ExecuteRoulesClicked()
        {
	        EntireDBLockArea locking = new EntireDBLockArea();
			// The rules dialog runs under a lock over the entire database, retried for one second;
			// without a lock the method returns silently. The lock is held until the dialog has
			// closed and the reload has started, then released by the using block.
			using (Shared.Core.Locking.Lock l = UserContext.Instance.LockManager.LockWithRetry(this, new TimeSpan(0,0,1), new Shared.Core.Locking.LockArea[] { locking }))
			{
				if (l == null)
					return;

		        // The dialog gets the account, its type and the picker range, and is owned by the
		        // parent control.
		        DlgAssignCategorySummary dlg = new DlgAssignCategorySummary(AccountId, accountType, dateTimePicker1.Value, dateTimePicker2.Value);
		        dlg.ShowDialog(this.Parent);

		        this.StartRefreshProcess();
		        this.listInitialized = true;
	        }
        }

        public void CategoriesClicked()
        {
            // Modal categories dialog; no reload follows here.
            DlgCategories dlgCategories = new DlgCategories();
            dlgCategories.ShowDialog();
        }

        private void NewClicked()
        {
            // A new transaction starts with Guid.Empty as id; after OK the reload selects the id
            // the dialog reports.
            DlgEditAccountTransaction dlg = new DlgEditAccountTransaction(Guid.Empty, AccountId, accountType,
                AccountTransactionDescription.AssignmentType.AccountTransaction, null, false);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.StartRefreshProcess(dlg.AccountTransactionId);

                if (accountType == DebitAccountType.MiriLix)
                {
                    EventCenter.FireAccountBalanceChanged(AccountId, dlg.AccountBalance, dlg.AccountBalanceDateTime);
                    EventCenter.FireAccountTransactionsChanged(AccountId);
                }
            }
        }

        #endregion

        #region Printing

		private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// Shared by toolbar and context menu. Items without a Tag do nothing, and the two
			// print split buttons are skipped because their ButtonClick and DropDownItemClicked
			// handlers post the commands themselves.
			if (e.ClickedItem.Tag != null && e.ClickedItem != TPRINT && e.ClickedItem != TSPRINT)
				this.BeginInvoke(new HandleCommandDelegate(HandleCommand), new object[] {e.ClickedItem.Tag.ToString()});
		}

		private void listViewDataSet_DeletePressed(object sender, KeyEventArgs e)
		{
			// The Delete key runs the same checks and paths as the DELETE command.
			this.DeleteClicked();
		}

		private void listViewDataSet_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The details window is closed only when the selection moves to another transaction;
			// selecting the same one leaves it open.
			if (this.listViewDataSet.SelectedItem != null)
			{
				VWAccountTransaction drv = ((VWAccountTransaction)((OLVListItem)this.listViewDataSet.SelectedItem).RowObject);
				if (this.dlgDetails != null)
				{
					// close details if different data selected
					if (this.dlgDetails.AccountTransactionId != drv.AccountTransactionId)
					{
						this.dlgDetails.Close();
						this.dlgDetails = null;
					}
				}
			}
		}

		private void DesignReport()
        {
	        // Opens the template designer with a statements object built over all rows, print-all
	        // true, and a fixed account name text instead of accountName; both objects are
	        // disposed when the designer closes.
	        using (var dlg = new Shared.Printing.Forms.DlgDesignTemplate())
	        {
		        using (var escape = new Classes.LLAccountStatements(listViewDataSet,
		        true, new VWAccountTransaction(), listLabel1, "1234567890.123", dateTimePicker1.Value, dateTimePicker2.Value))
		        {
					dlg.SetTemplateClass(escape);
			        dlg.ShowDialog();
		        }
	        }
        }

        private void DesignSlipCards()
        {
	        using (var dlg = new Shared.Printing.Forms.DlgDesignTemplate())
	        {
				// Same as DesignReport but for the slips template, with the slips print object.
				using (var escape = new Classes.LLAccountStatementSlips(listViewDataSet,
					true, new VWAccountTransaction(), listLabel1, "1234567890.123", dateTimePicker1.Value, dateTimePicker2.Value))
		        {
			        dlg.SetTemplateClass(escape);
			        dlg.ShowDialog();
		        }
	        }
        }
#endregion

        private void listViewDataSet_SelectionChanged(object sender, EventArgs e)
        {
            // Enables follow every selection change, because Edit depends on exactly one selected
            // row.
            HandleEnables();
        }

        private void HandleEnables()
        {
            // Uses permitEdit cached at the last populate, so a permission change shows only after
            // the next reload.
            this.TNEW.Enabled = permitEdit;
            // Edit on the toolbar needs a MiriLix account and exactly one selected row. New,
            // delete and rules need only the edit permission.
            this.TEDIT.Enabled = permitEdit && (accountType == DebitAccountType.MiriLix) && (this.listViewDataSet.SelectedItems.Count == 1);
            this.TDELETE.Enabled = permitEdit;
            this.TROULES.Enabled = permitEdit;

        }

		private void TSPRINT_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem.Tag != null)
			{
				// The clicked item's Tag goes to LLFunctions.HandlePrintTool with the slips tool
				// key before the command is posted.
				LLFunctions.HandlePrintTool(e.ClickedItem.Tag, "CCAccounts", 
					"AccountSlipsPrintTool", TSPRINT,
					TSlipsPrinter, TSlipsPreview, TSlipsPDF, TSlipsHTML, false);
				this.BeginInvoke(new HandleCommandDelegate(HandleCommand), new object[] { e.ClickedItem.Tag.ToString() });
			}
		}

		private void TSPRINT_ButtonClick(object sender, EventArgs e)
		{
			// TSPRINT.Tag must hold a command name when the button part is clicked, since ToString
			// is called on it directly.
			this.BeginInvoke(new HandleCommandDelegate(HandleCommand), new object[] { TSPRINT.Tag.ToString() });
		}

        /// <summary>Dispose of event handlers related to settings etc. to make sure we don't get shot 
        /// in the head by dead event handlers.</summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components, then detaches the list events and the static
            // EventCenter handlers. Removing with a new delegate works because delegate equality
            // compares target and method.
            if (disposing && (components != null))
                components.Dispose();
            if (disposing)
            {
                listViewDataSet.PopulateListView -= new ObjectListView.PopulateListViewHandler(listViewDataSet_PopulateListView);
                listViewDataSet.ListViewToDataTable -= listViewDataSet_ListViewToDataTable1;

                EventCenter.CategoriesModified -= new EventCenter.CategoriesModifiedHandler(EventCenter_CategoriesModified);
                EventCenter.CostCentersModified -= new EventCenter.CostCentersModifiedHandler(EventCenter_CostCentersModified);
                EventCenter.AccountsShowColoredTransactionsChanged -= new EventCenter.AccountsShowColoredTransactionsChangedHandler(EventCenter_AccountsShowColoredTransactionsChanged);
                EventCenter.PaymentDataChanged -= new EventCenter.PaymentDataChangedHandler(EventCenter_PaymentDataChanged);
                EventCenter.AccountTransactionsSynchronized -= new EventCenter.AccountTransactionsSynchronizedHandler(EventCenter_AccountTransactionsSynchronized);
            }
            base.Dispose(disposing);
        }
	}
}
