/*
 * Shows the transactions of a set of accounts within a date range in an owner-drawn list, and
 * offers tool strip commands to pick the range, set a filter, edit a row, open a row's details and
 * print statements or slips. Background loads start in StartRefreshProcess, which runs
 * bgWorkerAuszug; the worker's completion handler passes the loaded rows to PopulateDataListView,
 * which sets up the columns and binds the data source. Date changes, the filter dialog and a
 * finished edit call PopulateDataListView directly on the UI thread, and it then queries the
 * database itself. The state these paths share is accountIdArray, the two date pickers,
 * listInitialized and the parent panel's DetailFilter and stored date range. Tool strip and
 * context menu clicks are posted through BeginInvoke to HandleCommand, which dispatches on the
 * clicked item's Tag string.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using combit.Reporting;
using EntitySpaces.DynamicQuery;
using ZalroRix.PaymentComponents.PCAccounts.Classes;
using ZalroRix.PaymentComponents.PCAccounts.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.Printing;
using ZalroRix.Shared.Printing.Forms;

namespace ZalroRix.PaymentComponents.PCAccounts.Controls
{
    /// <summary>
    /// ParentPanel must be set before any load or filter command runs, because StartRefreshProcess,
    /// the worker, PopulateDataListView and FilterClicked read its DetailFilter and stored range
    /// without checking it for null.
    /// </summary>
    public class AccountSearchPanel : UserControl
    {
        /// <summary>
        /// The details dialog opened by the last click on a details cell, or null. It is closed by
        /// RefreshStatements, by a click that opens a new one, and by a selection change to a
        /// different transaction.
        /// </summary>
        private DlgStatementDetails dlgDetails = null;
        /// <summary>
        /// The account ids from the last RefreshStatements call. Every reload reads this field. A
        /// null value makes the worker return null and makes PopulateDataListView bind nothing.
        /// </summary>
        private Guid[] accountIdArray;
        /// <summary>
        /// Becomes true after the first populate or the first time the list becomes visible.
        /// Category or cost center changes reset it to false. While it is false, date picker
        /// changes and the Month, Year and All commands do not reload, and SelectedCount and
        /// ItemCount report 0.
        /// </summary>
        private bool listInitialized = false;
        /// <summary>
        /// The last row collection the worker returned, kept after it has been passed to
        /// PopulateDataListView.
        /// </summary>
        private VWAccountTransactionCollection transactions;
        private AccountDetailsPanel parentPanel;
        /// <summary>
        /// The command string signature used with BeginInvoke, so a command runs after the current
        /// tool strip event has finished.
        /// </summary>
        public delegate void HandleCommandDelegate(string strCommand);
        /// <summary>
        /// Read again from the BookingsEdit permission on every populate.
        /// </summary>
        private bool permitEdit;
        /// <summary>
        /// Set when a refresh is requested while the worker is still busy. The completion handler
        /// checks it on a cancelled run, clears it and starts the worker again.
        /// </summary>
        private bool restartWorker = false;
        /// <summary>
        /// Decides on each populate whether the category, cost center and comment columns are
        /// present.
        /// </summary>
        private bool pcHouseholdAvailable;
        /// <summary>
        /// A one-shot switch. When it is set, the next RefreshStatements call clears the list and
        /// opens the filter dialog instead of loading, then resets the switch, so later calls load
        /// normally again.
        /// </summary>
        private bool vetoRefreshAndShowFilter;

        /// <summary>
        /// The list control itself. The print layouts also read their rows from it.
        /// </summary>
        public DataListView ListViewDataSet {
            get { 
                return listViewDataSet;
            }
        }

        public AccountDetailsPanel ParentPanel {
            get { return parentPanel; }
            set { parentPanel = value; }
        }

        /// <summary>
        /// Reports 0 until the list has been initialized, so callers never count rows from an
        /// earlier binding that is no longer current.
        /// </summary>
        public int SelectedCount
        {
            get
            {
                if (this.listInitialized)
                {
                    return this.listViewDataSet.SelectedItems.Count;
                }

                return 0;
            }
        }

        /// <summary>
        /// Follows the same rule as SelectedCount: 0 before the first initialization, and otherwise
        /// the number of rows currently bound.
        /// </summary>
        public int ItemCount
        {
            get
            {
                if (this.listInitialized)
                {
                    return this.listViewDataSet.Items.Count;
                }

                return 0;
            }
        }

        /// <summary>
        /// Set by callers before RefreshStatements to make that call show the filter dialog instead
        /// of loading.
        /// </summary>
        public bool VetoRefreshAndShowFilter
        {
            get
            {
                return vetoRefreshAndShowFilter;
            }
            set
            {
                vetoRefreshAndShowFilter = value;
            }
        }

        /// <summary>
        /// Date pickers are hosted inside the tool strip after the filter and "to" labels. The
        /// default range is January 1 of this year to ten days ahead, so near-future value dates
        /// are included.
        /// </summary>
        public AccountSearchPanel() {
            // Runs first, because every later step uses the designer-created tool strip, pickers
            // and list.
            InitializeComponent();

            #region Spezielle Buttons einfügen
            // Each index is looked up after the previous insert, so the final order is filter
            // button, from-label, from-picker, to-label, to-picker, then the Month, Year and All
            // buttons.
            toolStrip1.Items.Insert(toolStrip1.Items.IndexOf(this.tsbFilter) + 1, new ToolStripControlHost(this.dateTimePicker1));
            toolStrip1.Items.Insert(toolStrip1.Items.IndexOf(this.tsbBis) + 1, new ToolStripControlHost(this.dateTimePicker2));

            // The Month button's caption is the full month name and four-digit year in the current
            // culture. The Year button's caption is a resource label followed by the year.
            toolStrip1.Items[toolStrip1.Items.IndexOf(this.TMONTH )].Text = DateTime.Today.ToString("MMMM yyyy");
            toolStrip1.Items[toolStrip1.Items.IndexOf(this.TYEAR)].Text = Strings.String11 + " " + DateTime.Today.ToString("yyyy");

            // Setting the pickers raises their ValueChanged handlers. At this point ParentPanel is
            // still null and listInitialized is false, so nothing is mirrored and nothing reloads.
            dateTimePicker1.Value = new DateTime(DateTime.Today.Year, 1, 1);
            dateTimePicker2.Value = DateTime.Today.AddDays(10);
            #endregion

            // Replaces the designer's spinner colour with the application-wide button background.
            loadingCircle1.Color = ColorSettings.GlobalButtonBackground;

            this.listViewDataSet.InitializeColumns();
            // Whenever the list raises its populate request, a background load starts. It passes
            // null ids, so no balance text is added to the caption.
            this.listViewDataSet.PopulateListView += new ObjectListView.PopulateListViewHandler(listViewDataSet_PopulateListView);
            
            LLFunctions.HandleListLabelDesignerAccess(TPRINT.DropDownItems, false);
            LLFunctions.HandleListLabelDesignerAccess(TSPRINT.DropDownItems, false);
            // At construction the tag argument is null. The drop-down click handlers repeat the
            // same call with the clicked item's tag to change the split button's default command.
            LLFunctions.HandlePrintTool(null, "CCAccounts", "AccountStatementsPrintTool",
                            TPRINT, TStatementsPrinter, TStatementsPreview, TStatementsPDF, TStatementsHTML, false);
            LLFunctions.HandlePrintTool(null, "CCAccounts", "AccountSlipsPrintTool",
                            TSPRINT, TSlipsPrinter, TSlipsPreview, TSlipsPDF, TSlipsHTML, false);

            // These are static events. Dispose removes both handlers again.
            EventCenter.CategoriesModified += new EventCenter.CategoriesModifiedHandler(EventCenter_CategoriesModified);
            EventCenter.CostCentersModified += new EventCenter.CostCentersModifiedHandler(EventCenter_CostCentersModified);
        }

        /// <summary>
        /// Marks the list stale so the next time it becomes visible it reloads with current names.
        /// </summary>
        void EventCenter_CostCentersModified()
        {
            this.listInitialized = false;
        }

        /// <summary>
        /// Works like the cost center handler. If the list is already visible, it reloads only
        /// after it is hidden and shown again, or when another path repopulates it.
        /// </summary>
        void EventCenter_CategoriesModified()
        {
            this.listInitialized = false;
        }

        /// <summary>
        /// Passing null ids starts a load that adds no balance figure to the caption.
        /// </summary>
        void listViewDataSet_PopulateListView(object sender, EventArgs e)
        {
            StartRefreshProcess(null);
        }

        /// <summary>
        /// Freshen the display according to the current filter settings.
        /// Display the specified account IDs.
        /// </summary>
        public void RefreshStatements(Guid[] accountId)
        {
            // The open details dialog is closed first, because its row may not exist in the new
            // set.
            if (this.dlgDetails != null)
            {
                this.dlgDetails.Close();
            }

            // The ids are stored before branching, so the filter dialog opened on the veto path
            // reloads with the new accounts once it is confirmed.
            this.accountIdArray = accountId;

            if (this.vetoRefreshAndShowFilter)
            {
                // we need to clear the list (as the filter either got set via the panels PropertyBag selected objects dialog, or via the
                // global button toolbar selected objects dialog
                this.listViewDataSet.Items.Clear();
                this.listViewDataSet.SelectedIndices.Clear();
                listViewDataSet.DataSource = null;

                // The filter button's Tag is FILTER, so the click reaches FilterClicked, and the
                // list reloads only if that dialog returns OK.
                tbFilter.PerformClick();

                vetoRefreshAndShowFilter = false;
            }
            else
            {
                // The ids are also passed to StartRefreshProcess here, so the caption shows the
                // summed balance of these accounts.
                this.StartRefreshProcess(accountId);
            }
        }

        /// <summary>
        /// Lets the owner open the filter dialog through the same button path as a user click.
        /// </summary>
        public void CallFilter()
        {
            tbFilter.PerformClick();
        }

        private void listViewDataSet_MouseMove(object sender, MouseEventArgs e)
        {
            // Column and subitem are both hit-tested at the pointer. Only a details cell whose
            // text is "1" changes the cursor.
            OLVColumn hitColumn = this.listViewDataSet.GetHitColumn(e.Location);
            ListViewHitTestInfo hit = listViewDataSet.HitTest(e.Location);

            if (hitColumn != null && hit != null && hit.SubItem != null )
            {
                string itemText = hit.SubItem.Text;

                if (hitColumn == olvDetails)
                {
                    // The cursor is set on the panel. Cursor is an ambient property, so the list
                    // shows it as long as the list has no cursor of its own.
                    if (itemText == "1")
                    {
                        this.Cursor = Cursors.Hand;
                    }
                    else
                    {
                        this.Cursor = Cursors.Default;
                    }
                }
                else
                {
                    this.Cursor = Cursors.Default;
                    return;
                }
            }
            else
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Uses the screen mouse position converted to client coordinates. The row opened is the
        /// selected one, which the click has already selected under FullRowSelect.
        /// </summary>
        private void listViewDataSet_Click(object sender, EventArgs e) {

            OLVColumn hitColumn = this.listViewDataSet.GetHitColumn(MousePosition);
            ListViewHitTestInfo hit = this.listViewDataSet.HitTest(this.listViewDataSet.PointToClient(MousePosition));
         
            if (hitColumn != null && hit != null && hit.SubItem != null) {

                string itemText = hit.SubItem.Text;

                // The row that is opened comes from SelectedItem, not from the hit test. The
                // current screen pointer position is passed to the dialog for its placement.
                if (hitColumn == this.olvDetails && itemText == "1") {

                    VWAccountTransaction drv = (VWAccountTransaction)((OLVListItem)listViewDataSet.SelectedItem).RowObject;

                    // Only one details dialog is open at a time; a new one replaces the old.
                    if (dlgDetails != null) {
                        dlgDetails.Close();
                    }

                    // The dialog gets the transaction id, a header built from the booking date and
                    // texts, the detail lines queried from the database on every click, the image
                    // id and the screen position.
                    dlgDetails = new DlgStatementDetails(Utilities.GetSafeGuid(drv.AccountTransactionId), this.GetDetailsHeaderText(drv), this.GetDetailsText(Utilities.GetSafeGuid(drv.AccountTransactionId)), drv.AccountTransactionImageId, MousePosition);
                    dlgDetails.Show();
                }
            }
        }

        /// <summary>
        /// The first time the list becomes visible (or becomes visible after categories or cost
        /// centers changed), a background load is started. The flag is set right away, so repeated
        /// visibility changes do not queue more loads.
        /// </summary>
        private void listViewDataSet_VisibleChanged(object sender, EventArgs e) 
        {
            // The design-mode check keeps the designer from starting database loads.
            if (!Utilities.DesignMode() && listViewDataSet.Visible) 
            {
                if (!this.listInitialized) 
                {
                    this.StartRefreshProcess(null);
                }
                // The flag is set even when it was already true, so hiding and showing the list
                // again does not start another load.
                listInitialized = true;
            }
        }

        private void listViewDataSet_DoubleClick(object sender, EventArgs e) {

            // A double click goes through the same permission, household and BookingFlag checks as
            // the EDIT command.
            EditClicked();
        }

        /// <summary>
        /// Opens the edit dialog for the first selected row. Requires the BookingsEdit permission.
        /// Non-insurance accounts also need the household feature. Rows with BookingFlag 2-4 are
        /// refused with a message instead of opening the dialog.
        /// </summary>
        private void EditClicked()
        {
            // Users without the permission get no message; the command does nothing.
            if (!MandatorUserPermission.PermissionGranted(ComponentPermission.BookingsEdit))
            {
                return;
            }

            // With several rows selected, only the first one in SelectedItems is edited.
            if (this.listViewDataSet.SelectedItems.Count <= 0) return;

            VWAccountTransaction drv = (VWAccountTransaction)((OLVListItem)this.listViewDataSet.SelectedItems[0]).RowObject;
            // The account type is read from the untyped "Type" column and parsed by enum name or
            // number. An unknown value throws.
            DebitAccountType accountType = (DebitAccountType)Enum.Parse(typeof(DebitAccountType), ((EntitySpaces.Core.esEntity)drv).GetColumn("Type").ToString());
            Guid accountid = Utilities.GetSafeGuid(drv.AccountId);

            // Insurance accounts skip the household check, and every other account type needs the
            // household feature and component.
            if (accountType != DebitAccountType.EnumInsurance)
            {
                if (!UserContext.Instance.IsHouseHoldFeatureAndComponentEnabled())
                {
                    return;
                }
            }
 
            // The range is half-open: flags 2, 3 and 4 are refused. For example, flag 4 shows the
            // message, while flags 1 and 5 open the editor.
            if (drv.BookingFlag >= 2 && drv.BookingFlag < 5)
            {
                MessageBox.Show(Strings.String162, Strings.String96, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            Guid accountTransactionId = Utilities.GetSafeGuid(drv.AccountTransactionId);

            // A transaction id that comes back as Guid.Empty opens no editor and causes no reload.
            if (accountTransactionId != Guid.Empty)
            {
                DlgEditAccountTransaction dlg = new DlgEditAccountTransaction(accountTransactionId, Utilities.GetSafeGuid(drv.AccountId),
                    accountType, AccountTransactionDescription.AssignmentType.Manual, null, false);
                DialogResult dlgResult = dlg.ShowDialog();

                // Pending UI messages are processed after the modal dialog closes and before the
                // list is rebuilt.
                Application.DoEvents();
                
                // On Cancel the list is left as it was, with no reload and no events.
                if (dlgResult == DialogResult.OK)
                {
                    // Reloads synchronously and reselects the edited row. Only insurance accounts
                    // broadcast balance and transaction changes to other listeners.
                    this.PopulateDataListView(null, this.accountIdArray, accountTransactionId);
                    if (accountType == DebitAccountType.EnumInsurance)
                    {
                        EventCenter.FireAccountBalanceChanged(accountid, dlg.AccountBalance, dlg.AccountBalanceDateTime);
                        EventCenter.FireAccountTransactionsChanged(accountid);
                    }
                }
            }
        }

        /// <summary>
        /// The range is mirrored to the parent panel so it survives a refresh; StartRefreshProcess
        /// copies it back. Reloads happen only after the first load, to avoid querying during
        /// setup.
        /// </summary>
        private void DateFrom_ValueChanged(object sender, EventArgs e) {
            // The check covers construction, when the default dates are set before a parent panel
            // is assigned.
            if (this.ParentPanel != null)
            {
                this.ParentPanel.StatementFrom = this.dateTimePicker1.Value; 
            }
            // This reload runs synchronously on the UI thread and does not use the background
            // worker or the spinner.
            if ( this.listInitialized ) 
                this.PopulateDataListView(null, this.accountIdArray, Guid.Empty);
        }

        /// <summary>
        /// The to-date is mirrored to the parent panel's StatementTo in the same way, and reloads
        /// under the same condition.
        /// </summary>
        private void DateTo_ValueChanged(object sender, EventArgs e) {
            if (this.ParentPanel != null)
            {
                this.ParentPanel.StatementTo = dateTimePicker2.Value; 
            }

            if ( this.listInitialized ) 
                this.PopulateDataListView(null, this.accountIdArray, Guid.Empty);
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e) {
        }

        /// <summary>
        /// Overload for cells that need no indent, passing a leftOffset of 0.
        /// </summary>
        private void OwnerDrawDrawItem(DrawListViewSubItemEventArgs e, Graphics g, Rectangle r, Brush textBrush, StringAlignment align, bool bold, object rowObject, string itemText) 
        {
            this.OwnerDrawDrawItem(e, g, r, textBrush, align, bold, rowObject, itemText, 0);
        }

        /// <summary>
        /// Shared cell painter. Background depends on enabled state, selection, focus, BookingFlag
        /// (2 or 3 gets blue shading) and row parity. Any text that parses as a negative number is
        /// then forced to red, overriding the selection colours. leftOffset shrinks the text
        /// rectangle on the left, or on the right for far-aligned text.
        /// </summary>
        private void OwnerDrawDrawItem(DrawListViewSubItemEventArgs e, Graphics g, Rectangle r, Brush textBrush, StringAlignment align, bool bold, object rowObject, string itemText, int leftOffset) {

            // A local copy is used, so adding the Selected flag leaves the event arguments
            // unchanged.
            ListViewItemStates itemState = e.ItemState;

            // The item state from the event can miss selection, so it is also checked against
            // SelectedItems by Tag.
            if ((itemState & ListViewItemStates.Selected) != ListViewItemStates.Selected)
            {
                // Tag holds the row's AccountTransactionId, set by RowFormatter. Equals compares
                // the boxed values, not references.
                foreach (ListViewItem item in this.listViewDataSet.SelectedItems)
                {
                    if (item.Tag != null && item.Tag.Equals(e.Item.Tag))
                    {
                        itemState |= ListViewItemStates.Selected;
                        break;
                    }
                }
            }

            // Every renderer in this class passes a VWAccountTransaction row, and the cast depends
            // on that.
            VWAccountTransaction drv = (VWAccountTransaction)rowObject;

            // The panel is disabled while a background load runs, so every cell then paints plain,
            // ignoring selection and shading.
            if (!this.Enabled) {
                g.FillRectangle(new SolidBrush(SystemColors.Control), r);
                textBrush = new SolidBrush(SystemColors.WindowText);
            }
            else if ((itemState & ListViewItemStates.Selected) != 0) {

                // A selected row in an unfocused list gets the neutral control colour instead of
                // the highlight. The text brush is only chosen here when the caller passed none,
                // and every caller in this class passes null.
                if (!this.listViewDataSet.Focused) {
                    g.FillRectangle(new SolidBrush(SystemColors.Control), r);
                    if ( textBrush == null )
                        textBrush = new SolidBrush(SystemColors.WindowText);
                }
                else {
                    g.FillRectangle(new SolidBrush(SystemColors.Highlight), r);
                    if (textBrush == null)
                        textBrush = new SolidBrush(SystemColors.HighlightText);
                }
            }
            else {

                // BookingFlag 2 and 3 rows get their own blue pair of alternating shades and blue
                // text, so they stay distinct from normal rows.
                if (drv.BookingFlag == 2 || drv.BookingFlag == 3) {
                    // Odd row indices get the lighter blue and even ones the darker blue. For
                    // example, a flag 2 row at index 5 uses 171,205,248.
                    if ((e.ItemIndex % 2) == 1) {
                        g.FillRectangle(new SolidBrush(Color.FromArgb(171, 205, 248)), r);
                    }
                    else {
                        g.FillRectangle(new SolidBrush(Color.FromArgb(146, 190, 245)), r);
                    }
                }
                else {
                    // The alternate colour comes from the navigation bar colour table, which
                    // PopulateDataListView assigns before binding.
                    if ((e.ItemIndex % 2) == 1) {
                        g.FillRectangle(new SolidBrush(this.listViewDataSet.AlternateRowBackColor), r);
                    }
                    else {
                        g.FillRectangle(Brushes.White, r);
                    }
                }

                if (textBrush == null) {
                    if (2 == drv.BookingFlag || 3 == drv.BookingFlag)
                        textBrush = new SolidBrush(Color.Blue);
                    else
                        textBrush = new SolidBrush(SystemColors.WindowText);
                }

            }

            double d;
            // The test uses the current culture and accepts thousands separators, so debit text
            // such as "-1,234.50" in an English culture parses as negative and paints red. Any
            // other column whose text parses as negative turns red as well.
            if (double.TryParse(itemText, out d)) {
                if (d < 0)
                    textBrush = new SolidBrush(Color.Red);
            }

            // Text is centred vertically, never wraps, and ends in an ellipsis when it is too long
            // for the cell.
            StringFormat stringFormat = new StringFormat();
            stringFormat.LineAlignment = StringAlignment.Center;
            stringFormat.Alignment = align;
            stringFormat.Trimming = StringTrimming.EllipsisCharacter;
            stringFormat.FormatFlags = StringFormatFlags.NoWrap;

            Font itemFont = this.Font;
            // A bold font is derived from the panel font only when it is requested.
            if (bold) {
                itemFont = new Font(this.Font, FontStyle.Bold);
            }

            Rectangle itemRect;
            // For example, with a 100-pixel cell and an offset of 4, near-aligned text starts 4
            // pixels in and is 96 wide. Far-aligned text keeps its left edge and loses the 4
            // pixels on the right.
            if (align == StringAlignment.Far) {
                itemRect = new Rectangle(r.Left, r.Top, r.Width - leftOffset, r.Height);
            }
            else {
                itemRect = new Rectangle(r.Left + leftOffset, r.Top, r.Width - leftOffset, r.Height);
            }

            g.DrawString(itemText, itemFont, textBrush, itemRect, stringFormat);
        }

        /// <summary>
        /// Populate the list of transactions, and optionally select a row based on account tr id
        /// </summary>
        private void PopulateDataListView(VWAccountTransactionCollection transactions, Guid[] accountId, Guid accountTransactionId) 
        {
            // In the designer nothing is loaded or bound.
            if (Utilities.DesignMode())
            {
                return;
            }

            // Mandator 0 means no mandator is selected; the list is left untouched.
            if (UserContext.Instance.CurrentMandatorId == 0)
            {
                return;
            }

            // Permission and household availability are re-read on every populate, so the
            // household-only columns follow the current user state.
            permitEdit = MandatorUserPermission.PermissionGranted(ComponentPermission.BookingsEdit);
            pcHouseholdAvailable = UserContext.Instance.IsHouseHoldFeatureAndComponentEnabled();


            // Items, selection and data source are cleared before the columns change, so a load
            // that returns nothing leaves an empty list rather than old rows.
            listViewDataSet.Items.Clear();
            listViewDataSet.SelectedIndices.Clear();
            listViewDataSet.DataSource = null;

            // Category, cost center and comment columns are added or removed by reference. Add
            // appends them at the end, whatever order the user has arranged.
            if (this.pcHouseholdAvailable)
            {
                // Columns.Contains is checked first, so repeated populates never add the same
                // column twice or remove one that is absent.
                if (!this.listViewDataSet.Columns.Contains(this.olvCategory))
                    this.listViewDataSet.Columns.Add(this.olvCategory);

                if (!this.listViewDataSet.Columns.Contains(this.olvCostCenter))
                    this.listViewDataSet.Columns.Add(this.olvCostCenter);

                if (!this.listViewDataSet.Columns.Contains(this.olvComment))
                    this.listViewDataSet.Columns.Add(this.olvComment);
            }
            else
            {
                if (this.listViewDataSet.Columns.Contains(this.olvCategory))
                    this.listViewDataSet.Columns.Remove(this.olvCategory);

                if (this.listViewDataSet.Columns.Contains(this.olvCostCenter))
                    this.listViewDataSet.Columns.Remove(this.olvCostCenter);

                if (this.listViewDataSet.Columns.Contains(this.olvComment))
                    this.listViewDataSet.Columns.Remove(this.olvComment);
            }

            // The cast requires the application's NavigateBar to be this navigation bar type.
            listViewDataSet.AlternateRowBackColor = ((ZalroRix.Shared.GUI.Controls.NavigationPane.NavigateBar)UserContext.Instance.NavigateBar).NavigateBarColorTable.AlternateData;
            // Two text lines per row, because the booking text column can hold BookingText1 and
            // BookingText2 separated by a line break.
            listViewDataSet.RowHeight = listViewDataSet.Font.Height * 2 + 2 ;

            // The method's own accountId argument is ignored; the field accountIdArray decides
            // what is loaded.
            if (transactions == null && this.accountIdArray != null) {
                // Loads synchronously when no result was passed in, which is the case for date
                // changes, the filter dialog and edits. A result passed in from the worker is used
                // as it is.
                transactions = VWAccountTransaction.LoadAllWithFilter(ParentPanel.DetailFilter, accountIdArray, dateTimePicker1.Value, dateTimePicker2.Value);
            }
            else if (this.accountIdArray == null)
            {
                transactions = null;
            }

            if (transactions != null) {

                // Every row shows image index 0 in the account column.
                olvAccount.ImageGetter = delegate(object row)
                {
                    return 0;
                };

                // The sort value is built from Number, PropNumber (which may be null), BC and
                // Type. Type is unboxed as int here, while EditClicked parses the same column as
                // an enum name or number.
                olvAccount.AspectGetter = delegate(object row)
                {
                    object propNumber = ((EntitySpaces.Core.esEntity)(VWAccountTransaction)row).GetColumn("PropNumber");
                    return AccountDetailsPanel.AccountDisplayFormat(((EntitySpaces.Core.esEntity)(VWAccountTransaction)row).GetColumn("Number").ToString(), propNumber == null ? null : propNumber.ToString(), ((EntitySpaces.Core.esEntity)(VWAccountTransaction)row).GetColumn("BC").ToString(), (int) ((EntitySpaces.Core.esEntity)(VWAccountTransaction)row).GetColumn("Type"));
                };
                // The raw Description column value is used for sorting.
                olvDescription.AspectGetter = delegate(object row)
                {
                    return ((EntitySpaces.Core.esEntity)(VWAccountTransaction)row).GetColumn("Description");
                };
                // Rows with BookingFlag 3 sort as DateTime.MinValue and render an empty date. All
                // other rows require BookingDate to have a value.
                olvBookingDate.AspectGetter = delegate(object row)
                {
                    string bookingDate = string.Empty;

                    if (((VWAccountTransaction)row).BookingFlag != 3)
                    {
                        return ((VWAccountTransaction)row).BookingDate.Value;
                    }

                    return DateTime.MinValue;
                };
                // BookingText1 is trimmed without a null check, so every row needs a BookingText1.
                // BookingText2 is appended on a new line only when it is non-empty.
                olvBookingText.AspectGetter = delegate(object row)
                {
                    string ret = ((VWAccountTransaction)row).BookingText1.TrimEnd();
                    if (((VWAccountTransaction)row).BookingText2 != null && ((VWAccountTransaction)row).BookingText2.Length > 0) ret += string.Format("\r\n{0}", ((VWAccountTransaction)row).BookingText2.TrimEnd());
                    return ret;
                };
                // "1" marks rows that have extra content: booking texts 3-8, details, or an
                // attached image. Mouse move and click test for this exact text to show the hand
                // cursor and open the details dialog.
                olvDetails.AspectGetter = delegate(object row)
                {
                    if (BookingText3_8Available((VWAccountTransaction)row) || (((VWAccountTransaction)row).Details != null || ((VWAccountTransaction)row).AccountTransactionImageId != null)) {
                        return "1";
                    }

                    return string.Empty;
                };
                // Negative amounts go to the debit column, and zero or positive ones to credit. A
                // zero amount shows as 0.00 in credit, never in debit.
                olvDebitAmount.AspectGetter = delegate(object row)
                {
                    // Amount is read through .Value, so every row needs an amount. For example,
                    // -50 goes to debit and +50 to credit.
                    if (((VWAccountTransaction)row).Amount.Value < 0) {
                        return ((VWAccountTransaction)row).Amount;
                    }
                    else {
                        return decimal.Zero;
                    }
                };
                olvCreditAmount.AspectGetter = delegate(object row)
                {
                    if (((VWAccountTransaction)row).Amount.Value >= 0)
                    {
                        return ((VWAccountTransaction)row).Amount;
                    }
                    else
                    {
                        return decimal.Zero;
                    }
                };
                // The value date passes through GetSafeDateTime, and the renderer uses the same
                // call, so sort value and display match.
                olvValutaDate.AspectGetter = delegate(object row)
                {
                    return Utilities.GetSafeDateTime(((VWAccountTransaction)row).ValutaDate);
                };
                // For split bookings (SplitCount > 1), one summary text replaces the category, and
                // cost center and comment are blank, since no single value applies.
                olvCategory.AspectGetter = delegate(object row)
                {
                    if (((VWAccountTransaction)row).SplitCount > 1)
                    {
                        return Strings.String50;
                    }
                    else
                    {
                        return ((VWAccountTransaction)row).Category;
                    }
                };
                olvCostCenter.AspectGetter = delegate(object row)
                {
                    if (((VWAccountTransaction)row).SplitCount > 1)
                    {
                        return string.Empty;
                    }
                    else
                    {
                        return ((VWAccountTransaction)row).CostCenter;
                    }
                };
                olvComment.AspectGetter = delegate(object row)
                {
                    if (((VWAccountTransaction)row).SplitCount > 1)
                    {
                        return string.Empty;
                    }
                    else
                    {
                        return ((VWAccountTransaction)row).Comment;
                    }
                };

                // Renderers repeat the aspect logic to build display text. Changing an aspect
                // getter without the matching renderer makes sorting and display disagree.
                olvAccount.RendererDelegate = delegate(DrawListViewSubItemEventArgs e, Graphics g, Rectangle r, object rowObject)
                {
                    object propNumber = ((EntitySpaces.Core.esEntity)(VWAccountTransaction)rowObject).GetColumn("PropNumber");
                    string text = AccountDetailsPanel.AccountDisplayFormat(((EntitySpaces.Core.esEntity)(VWAccountTransaction)rowObject).GetColumn("Number").ToString(), propNumber == null ? null : propNumber.ToString(), ((EntitySpaces.Core.esEntity)(VWAccountTransaction)rowObject).GetColumn("BC").ToString(), (int) ((EntitySpaces.Core.esEntity)(VWAccountTransaction)rowObject).GetColumn("Type"));
                    this.OwnerDrawDrawItem(e, g, r, null, StringAlignment.Near, false, rowObject, text);
                };
                // Description is converted with ToString, so the renderer expects a non-null
                // column value.
                olvDescription.RendererDelegate = delegate(DrawListViewSubItemEventArgs e, Graphics g, Rectangle r, object rowObject)
                {
                    this.OwnerDrawDrawItem(e, g, r, null, StringAlignment.Near, false, rowObject, ((EntitySpaces.Core.esEntity)(VWAccountTransaction)rowObject).GetColumn("Description").ToString());
                };
                olvBookingDate.RendererDelegate = delegate(DrawListViewSubItemEventArgs e, Graphics g, Rectangle r, object rowObject)
                {
                    string bookingDate = string.Empty;

                    // Flag 3 rows render an empty date, and all other rows format BookingDate in
                    // the short date pattern.
                    if (((VWAccountTransaction)rowObject).BookingFlag != 3)
                    {
                        bookingDate = ((VWAccountTransaction)rowObject).BookingDate.Value.ToShortDateString();
                    }

                    this.OwnerDrawDrawItem(e, g, r, null, StringAlignment.Near, false, rowObject, bookingDate);
                };
                // Builds the same two-line text as the aspect getter.
                olvBookingText.RendererDelegate = delegate(DrawListViewSubItemEventArgs e, Graphics g, Rectangle r, object rowObject)
                {
                    string text = ((VWAccountTransaction)rowObject).BookingText1.TrimEnd();
                    if (((VWAccountTransaction)rowObject).BookingText2 != null && ((VWAccountTransaction)rowObject).BookingText2.Length > 0)
                    {
                        text += string.Format("\r\n{0}", ((VWAccountTransaction)rowObject).BookingText2.TrimEnd());
                    }

                    this.OwnerDrawDrawItem(e, g, r, null, StringAlignment.Near, false, rowObject, text);
                };
                olvDetails.RendererDelegate = delegate(DrawListViewSubItemEventArgs e, Graphics g, Rectangle r, object rowObject)
                {
                    // The cell background is drawn first with empty text, and the icon is drawn
                    // over it when the row has extra content.
                    this.OwnerDrawDrawItem(e, g, r, null, StringAlignment.Far, false, rowObject, string.Empty);
                    if (this.BookingText3_8Available((VWAccountTransaction)rowObject) || ((VWAccountTransaction)rowObject).Details != null || ((VWAccountTransaction)rowObject).AccountTransactionImageId != null)
                    {
                        int x = r.X;
                        int y = r.Y;
                        // Centres the info icon only on axes where it fits. A cell smaller than
                        // the icon draws it from the top-left corner and clips it.
                        if (Images.info.Size.Height < r.Height)
                        {
                            // For example, a 28-pixel-high cell and a 16-pixel icon give a top
                            // offset of (28 - 16) / 2 = 6.
                            y += (r.Height - Images.info.Size.Height) / 2;
                        }
                        if (Images.info.Size.Width < r.Width)
                        {
                            x += (r.Width - Images.info.Size.Width) / 2;
                        }
                        g.DrawImageUnscaled(Images.info, x, y);
                    }
                };
                olvDebitAmount.RendererDelegate = delegate(DrawListViewSubItemEventArgs e, Graphics g, Rectangle r, object rowObject)
                {
                    string text;

                    // Non-negative amounts leave the debit cell blank, even though their sort
                    // value is zero. For example, -1234.5 renders as "-1,234.50" and is painted
                    // red.
                    if (((VWAccountTransaction)rowObject).Amount.Value < 0)
                    {
                        text = string.Format("{0:#,##0.00}", ((VWAccountTransaction)rowObject).Amount);
                    }
                    else
                    {
                        text = string.Empty;
                    }
                    this.OwnerDrawDrawItem(e, g, r, null, StringAlignment.Far, false, rowObject, text);
                };
                olvCreditAmount.RendererDelegate = delegate(DrawListViewSubItemEventArgs e, Graphics g, Rectangle r, object rowObject)
                {
                    string text;

                    // Zero and positive amounts use the same "#,##0.00" format, so 0 shows as
                    // "0.00" and 1234.5 as "1,234.50".
                    if (((VWAccountTransaction)rowObject).Amount.Value >= 0)
                    {
                        text = string.Format("{0:#,##0.00}", ((VWAccountTransaction)rowObject).Amount);
                    }
                    else
                    {
                        text = string.Empty;
                    }
                    this.OwnerDrawDrawItem(e, g, r, null, StringAlignment.Far, false, rowObject, text);
                };
                olvValutaDate.RendererDelegate = delegate(DrawListViewSubItemEventArgs e, Graphics g, Rectangle r, object rowObject)
                {
                    // The value date is shown in the short date pattern of the current culture.
                    string text = Utilities.GetSafeDateTime(((VWAccountTransaction)rowObject).ValutaDate).ToShortDateString();
                    this.OwnerDrawDrawItem(e, g, r, null, StringAlignment.Near, false, rowObject, text);
                };
                olvCategory.RendererDelegate = delegate(DrawListViewSubItemEventArgs e, Graphics g, Rectangle r, object rowObject)
                {
                    string text = ((VWAccountTransaction)rowObject).Category;

                    if (((VWAccountTransaction)rowObject).SplitCount > 1)
                    {
                        text = Strings.String50;
                    }

                    // Category is indented 4 pixels and gets a 3-pixel divider line on its left
                    // edge, separating the household columns from the bank data.
                    this.OwnerDrawDrawItem(e, g, r, null, StringAlignment.Near, false, rowObject, text, 4);
                    // The divider is drawn after the text, so it lies over the cell's left edge.
                    g.DrawLine(new Pen(ColorSettings.GlobalPanelBackColor, 3), new Point(r.Left, r.Top), new Point(r.Left, r.Bottom));
                };
                // For split bookings, the cost center cell renders empty, matching its aspect.
                olvCostCenter.RendererDelegate = delegate(DrawListViewSubItemEventArgs e, Graphics g, Rectangle r, object rowObject)
                {
                    string text = ((VWAccountTransaction)rowObject).CostCenter;

                    if (((VWAccountTransaction)rowObject).SplitCount > 1)
                    {
                        text = string.Empty;
                    }

                    this.OwnerDrawDrawItem(e, g, r, null, StringAlignment.Near, false, rowObject, text);
                };
                // For split bookings, the comment cell renders empty, matching its aspect.
                olvComment.RendererDelegate = delegate(DrawListViewSubItemEventArgs e, Graphics g, Rectangle r, object rowObject)
                {
                    string text = ((VWAccountTransaction)rowObject).Comment;

                    if (((VWAccountTransaction)rowObject).SplitCount > 1)
                    {
                        text = string.Empty;
                    }

                    this.OwnerDrawDrawItem(e, g, r, null, StringAlignment.Near, false, rowObject, text);
                };

                // The transaction id is stored in Tag so OwnerDrawDrawItem can recognise selected
                // rows by identity, even when the drawn item state misses the selection.
                listViewDataSet.RowFormatter = delegate(OLVListItem olvi) 
                {
                    olvi.Tag = ((VWAccountTransaction) olvi.RowObject).AccountTransactionId;
                };

                // The aspect getters, renderers and row formatter must all be assigned before
                // binding, because binding builds the items from them.
                this.listViewDataSet.DataSource = transactions;
        
                if (accountTransactionId != Guid.Empty) {
                    // Linear search over all rows. Only the first match is selected.
                    foreach( ListViewItem item in this.listViewDataSet.Items) {
                        if (((VWAccountTransaction)((OLVListItem)item).RowObject).AccountTransactionId == accountTransactionId) {
                            // Setting Focused as well as Selected lets the keyboard continue from
                            // the edited row. EnsureVisible scrolls it into view.
                            item.Selected = item.Focused = true;
                            item.EnsureVisible();
                            break;
                        }
                    }
                }

                this.HandleEnables();

            }
            else
            {
               this.HandleEnables();
            }

            // Both print buttons are disabled when the list is empty.
            this.TPRINT.Enabled = this.listViewDataSet.Items.Count > 0;
            this.TSPRINT.Enabled = this.listViewDataSet.Items.Count > 0;

            // The flag is set even when nothing was bound, so later range changes reload
            // synchronously.
            this.listInitialized = true;
        }

        /// <summary>
        /// Starts with a resource label and the short booking date, then adds each non-empty
        /// booking text 1 to 8 on its own line. For example, texts 1 and 3 give the date line, then
        /// text 1, then text 3. BookingDate must have a value.
        /// </summary>
        private string GetDetailsHeaderText(VWAccountTransaction drv)
        {
            string text = string.Format("{0} {1}:", Strings.String10, ((VWAccountTransaction)drv).BookingDate.Value.ToShortDateString());
            if (((VWAccountTransaction)drv).BookingText1 != null && ((VWAccountTransaction)drv).BookingText1.Length > 0)
            {
                text += string.Format("\n{0}", ((VWAccountTransaction)drv).BookingText1);
            }
            if (((VWAccountTransaction)drv).BookingText2 != null && ((VWAccountTransaction)drv).BookingText2.Length > 0)
            {
                text += string.Format("\n{0}", ((VWAccountTransaction)drv).BookingText2);
            }
            if (((VWAccountTransaction)drv).BookingText3 != null && ((VWAccountTransaction)drv).BookingText3.Length > 0)
            {
                text += string.Format("\n{0}", ((VWAccountTransaction)drv).BookingText3);
            }
            if (((VWAccountTransaction)drv).BookingText4 != null && ((VWAccountTransaction)drv).BookingText4.Length > 0)
            {
                text += string.Format("\n{0}", ((VWAccountTransaction)drv).BookingText4);
            }
            if (((VWAccountTransaction)drv).BookingText5 != null && ((VWAccountTransaction)drv).BookingText5.Length > 0)
            {
                text += string.Format("\n{0}", ((VWAccountTransaction)drv).BookingText5);
            }
            if (((VWAccountTransaction)drv).BookingText6 != null && ((VWAccountTransaction)drv).BookingText6.Length > 0)
            {
                text += string.Format("\n{0}", ((VWAccountTransaction)drv).BookingText6);
            }
            if (((VWAccountTransaction)drv).BookingText7 != null && ((VWAccountTransaction)drv).BookingText7.Length > 0)
            {
                text += string.Format("\n{0}", ((VWAccountTransaction)drv).BookingText7);
            }
            if (((VWAccountTransaction)drv).BookingText8 != null && ((VWAccountTransaction)drv).BookingText8.Length > 0)
            {
                text += string.Format("\n{0}", ((VWAccountTransaction)drv).BookingText8);
            }

            return text;
        }

        /// <summary>
        /// True as soon as any booking text from 3 to 8 is non-empty. Checking stops at the first
        /// match.
        /// </summary>
        private bool BookingText3_8Available(VWAccountTransaction drv)
        {
            if ( drv.BookingText3 != null && drv.BookingText3.Length > 0 )
                return true;
            else if (drv.BookingText4 != null && drv.BookingText4.Length > 0)
                return true;
            else if (drv.BookingText5 != null && drv.BookingText5.Length > 0)
                return true;
            else if (drv.BookingText6 != null && drv.BookingText6.Length > 0)
                return true;
            else if (drv.BookingText7 != null && drv.BookingText7.Length > 0)
                return true;
            else if (drv.BookingText8 != null && drv.BookingText8.Length > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Detail lines of type 2 are excluded and the rest are ordered by Seq. Each line is its
        /// description, and Party lines add the currency and amount, for example 1234.5 as
        /// "1,234.50". With no rows, the result is empty.
        /// </summary>
        private string GetDetailsText(Guid accountTransactionId)
        {
            string text = string.Empty;

            AccountTransactionDetailCollection details = new AccountTransactionDetailCollection();
            details.Query.Where(details.Query.AccountTransactionId == accountTransactionId);
            details.Query.Where(details.Query.DetailType != 2);
            details.Query.OrderBy(details.Query.Seq.Ascending);

            if (details.LoadAll())
            {
                foreach (AccountTransactionDetail detail in details)
                {
                    text += detail.Description;
                    if (detail.DetailType == (int)ZalroRix.Shared.Types.AccountTransactionDetailTypes.Party)
                    {
                        text += string.Format(": {0} {1:#,##0.00} ", detail.Currency, detail.Amount);
                    }
                    text += Environment.NewLine;
                }
            }

            return text;
        }

        /// <summary>
        /// Dispatches tool strip tags. Tags prefixed with "S" target transaction slips, and
        /// unprefixed ones target statements. Unknown tags are ignored.
        /// </summary>
        public void HandleCommand(string cmdName)
        {
            // Commands arrive here through BeginInvoke, so they run after the click that posted
            // them has finished. The slip tags are the statement tags with an "S" prefix, so the
            // two sets never collide.
            if (cmdName == "PRINTER")
            {
                PrintStatements(PrinterOutput.Printer);
            }
            else if (cmdName == "PREVIEW")
            {
                PrintStatements(PrinterOutput.Preview);
            }
            else if (cmdName == "PDF")
            {
                PrintStatements(PrinterOutput.PDF);
            }
            else if (cmdName == "HTML")
            {
                PrintStatements(PrinterOutput.HTML);
            }
            else if (cmdName == "LLDESIGNEROPTION")
            {
                this.DesignReport();
            }
            else if (cmdName == "EDIT")
            {
                EditClicked();
            }
            else if (cmdName == "MONTH")
            {
                MonthClicked();
            }
            else if (cmdName == "YEAR")
            {
                YearClicked();
            }
            else if (cmdName == "ALL")
            {
                AllClicked();
            }
            else if (cmdName == "FILTER")
            {
                FilterClicked();
            }
            else if (cmdName == "S" + "LLDESIGNEROPTION")
            {
                this.DesignSlipCards();
            }
            else if (cmdName == "S" + "PRINTER")
            {
                PrintSlips(PrinterOutput.Printer);
            }
            else if (cmdName == "S" + "PREVIEW")
            {
                PrintSlips(PrinterOutput.Preview);
            }
            else if (cmdName == "S" + "PDF")
            {
                PrintSlips(PrinterOutput.PDF);
            }
            else if (cmdName == "S" + "HTML")
            {
                PrintSlips(PrinterOutput.HTML);
            }
        }

        /// <summary>
        /// On OK, the filter button state and caption follow whether the filter is set, and the
        /// list reloads synchronously.
        /// </summary>
        private void FilterClicked()
        {
            // The dialog receives the parent panel's DetailFilter, and FilterSet is read from that
            // same object after OK.
            DlgFilter dlg = new DlgFilter(this.ParentPanel.DetailFilter);
            if (dlg.ShowDialog(this.Parent) == DialogResult.OK)
            {
                this.tbFilter.Checked = this.ParentPanel.DetailFilter.FilterSet;
                // This assignment replaces the caption and so drops any balance text that
                // StartRefreshProcess appended.
                parentPanel.PanelTitle.Caption = this.tbFilter.Checked ? Strings.String170 : Strings.String171;
                PopulateDataListView(null, this.accountIdArray, Guid.Empty);
            }
        }

        /// <summary>
        /// With exactly one selected row among several, the user chooses one or all. With no
        /// selection, all rows print. Otherwise only the selection prints. Cancelling the choice
        /// aborts.
        /// </summary>
        private void PrintStatements(PrinterOutput output)
        {
            // Cases: one row selected among several asks the user; nothing selected with at least
            // one row prints all. In every other case only the selection prints. For example, 3
            // rows selected out of 10 prints those 3, and 1 selected out of 1 prints that row.
            bool all = false;

            if (this.listViewDataSet.SelectedItems.Count == 1 && this.listViewDataSet.Items.Count > 1)
            {
                DlgAllOrOne allOrOne = new DlgAllOrOne(DlgAllOrOne.DlgAllOrOneType.Statements);
                if (allOrOne.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                else
                {
                    if (allOrOne.AllSelected)
                    {
                        all = true;
                    }
                }
            }
            else if (this.listViewDataSet.SelectedItems.Count == 0 && this.listViewDataSet.Items.Count >= 1)
            {
                all = true;
            }

            // The layout gets the list, the all flag, an empty transaction object, the shared
            // report component, an empty string and the current date range.
            LLAccountStatements auszugLayout = new LLAccountStatements(this.listViewDataSet, all, new VWAccountTransaction(), this.listLabel1, string.Empty, this.dateTimePicker1.Value, this.dateTimePicker2.Value);

            auszugLayout.Print(output);
        }

        /// <summary>
        /// Commands are posted with BeginInvoke so they run after the tool strip finishes handling
        /// the click.
        /// </summary>
        private void TPRINT_ButtonClick(object sender, EventArgs e)
		{
			// The split button's Tag holds its current default command. The designer starts it as
			// an empty string, which HandleCommand matches against nothing.
			if (TPRINT.Tag != null)
			{
				this.BeginInvoke(new HandleCommandDelegate(HandleCommand), new object[] {TPRINT.Tag.ToString()});
			}
		}

		private void TPRINT_DropDownOpening(object sender, EventArgs e)
		{
			// The slip button uses the same handler for its drop-down.
			Utilities.SetMenuIcon((ToolStripSplitButton)sender);
		}

		/// <summary>
		/// The chosen item becomes the split button's default action (via its Tag) before that
		/// command is posted.
		/// </summary>
		private void TPRINT_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem.Tag != null)
			{
				// The clicked item's tag is passed to HandlePrintTool before the command is
				// posted.
				LLFunctions.HandlePrintTool(e.ClickedItem.Tag, "CCAccounts", "AccountStatementsPrintTool",
					                        TPRINT, TStatementsPrinter, TStatementsPreview, TStatementsPDF, TStatementsHTML, false);
				this.BeginInvoke(new HandleCommandDelegate(HandleCommand), new object[] { e.ClickedItem.Tag.ToString() });
			}
		}

        /// <summary>
        /// Range is the first to the last day of the current month. The month is rolled over in
        /// December. Example: December 2024 gives Dec 1 to Dec 31, from Jan 1 2025 minus one day.
        /// </summary>
        private void MonthClicked()
        {
            // Each picker assignment raises ValueChanged, which already repopulates once the list
            // is initialized. The explicit populate below runs in addition.
            this.dateTimePicker1.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            int year = DateTime.Today.Year;
            int month = DateTime.Today.Month + 1;
            if (month > 12)
            {
                month = 1;
                year++;
            }
            this.dateTimePicker2.Value = new DateTime(year, month, 1);
            this.dateTimePicker2.Value = this.dateTimePicker2.Value.AddDays(-1);
            if (listInitialized)
            {
                PopulateDataListView(null, this.accountIdArray, Guid.Empty);
            }
        }

        private void YearClicked()
        {
            // The range is January 1 to December 31 of the current year, and it reloads under the
            // same condition as the month range.
            this.dateTimePicker1.Value = new DateTime(DateTime.Today.Year, 1, 1);
            this.dateTimePicker2.Value = new DateTime(DateTime.Today.Year, 12, 31);
            if (listInitialized)
            {
                PopulateDataListView(null, this.accountIdArray, Guid.Empty);
            }
        }

        /// <summary>
        /// Whole years from the earliest to the latest transaction on record, across all accounts.
        /// </summary>
        private void AllClicked()
        {
            // Two database queries supply the earliest and latest transaction dates. For example,
            // transactions from year A to year B give January 1 of A to December 31 of B.
            this.dateTimePicker1.Value = new DateTime(AccountTransaction.GetBottomTransactionDate(KindOfDB.UserData).Year, 1, 1);
            this.dateTimePicker2.Value = new DateTime(AccountTransaction.GetTopTransactionDate(KindOfDB.UserData).Year, 12, 31);
            if (listInitialized)
            {
                PopulateDataListView(null, this.accountIdArray, Guid.Empty);
            }
        }
        /// <summary>
        /// The print split buttons are excluded because their own ButtonClick and
        /// DropDownItemClicked handlers already post the command.
        /// </summary>
        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Items with a null Tag are ignored. The context menu shares this handler, so its
            // items dispatch by Tag in the same way.
            if (e.ClickedItem.Tag != null && !Object.ReferenceEquals(e.ClickedItem, TPRINT) && !Object.ReferenceEquals(e.ClickedItem, TSPRINT))
            {
                this.BeginInvoke(new HandleCommandDelegate(HandleCommand), new object[] { e.ClickedItem.Tag.ToString() });
            }
        }

        /// <summary>
        /// Closes the details dialog once the selection moves to a different transaction, so it
        /// never shows another row's data.
        /// </summary>
        private void listViewDataSet_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a change to another transaction id closes the dialog. Reselecting the same row
            // keeps it open.
            if (this.listViewDataSet.SelectedItem != null)
            {
                VWAccountTransaction drv = (VWAccountTransaction)((OLVListItem)listViewDataSet.SelectedItem).RowObject;
                if (dlgDetails != null)
                {
                    if (this.dlgDetails.AccountTransactionId != drv.AccountTransactionId)
                    {
                        this.dlgDetails.Close();
                        // The field is cleared, so the next click creates a new dialog instead of
                        // closing this one again.
                        dlgDetails = null;
                    }
                }
            }
        }

        private void DesignReport()
        {
            // Both the design dialog and the layout are disposed when the dialog closes.
            using (DlgDesignTemplate dlg = new DlgDesignTemplate())
            {
                // The design template gets a fixed sample value for its preview data.
                using (LLAccountStatements auszugLayout = new LLAccountStatements(this.listViewDataSet, true, new VWAccountTransaction(), this.listLabel1, "1234567890.123", this.dateTimePicker1.Value, this.dateTimePicker2.Value))
                {
                    dlg.SetTemplateClass(auszugLayout);
                    dlg.ShowDialog();
                }
            }
        }

        private void listViewDataSet_SelectionChanged(object sender, EventArgs e)
        {
            // Called on every selection change in the list.
            this.HandleEnables();
        }

        private void HandleEnables()
        {
        }

        /// <summary>
        /// Builds the caption with the summed balance of the given accounts, copies the stored date
        /// range into the pickers, then starts or restarts the background load. A null accountIDs
        /// skips the balance text.
        /// </summary>
        private void StartRefreshProcess(Guid[] accountIDs)
        {
            // The balance text stays empty unless account ids are passed in.
            string currency = string.Empty;
            bool bAllCurrenciesEqual = true;
            string accountBalanceText = string.Empty;

            if (accountIDs != null)
            {
                double totalBalance = 0.0;
                
                foreach (Guid accountGuid in accountIDs)
                {
                    // Each account is read again from the database on every refresh.
                    Account account = Account.GetAccount(KindOfDB.UserData, accountGuid);
                    // The currency check is skipped for the first account, because currency is
                    // still empty. Once any account's currency differs from the previous one
                    // (case-insensitive), the total is shown as "N/A" with no currency. Example:
                    // EUR, EUR, USD gives "N/A".
                    if (!string.IsNullOrEmpty(currency) && !String.Equals(currency.ToLower(), account.Currency.ToLower()) && bAllCurrenciesEqual == true)
                    {
                        bAllCurrenciesEqual = false;
                    }
                    // The null check on account comes after account.Currency has already been used
                    // above, so it does not guard that access.
                    if (null != account)
                    {
                        if (account.Balance != null)
                        {
                            totalBalance += (double)account.Balance;
                        }
                    }
                    // Each account is compared only with the one before it, but a single mismatch
                    // keeps bAllCurrenciesEqual false for the rest of the loop.
                    currency = account.Currency;
                }

                // Balances are summed as double and printed with default formatting. Example:
                // 100.10 + 200.20 may show trailing binary digits.
                string accountBalance = totalBalance.ToString();
                if (!bAllCurrenciesEqual)
                {
                    currency = string.Empty;
                    accountBalance = "N/A";
                }
                System.Resources.ResourceManager res_man;
                // The label comes from this class's own resources under the key
                // AccountBalanceTotal. For example, a label "Total", currency EUR and total 300.3
                // produce "Total: EUR 300.3" followed by three spaces.
                res_man = new System.Resources.ResourceManager(typeof(AccountSearchPanel));
                accountBalanceText = string.Format("{0}{1} {2} {3}   ", res_man.GetString("AccountBalanceTotal"), ":", currency, accountBalance);
            }

             // The filter button's checked state follows the parent panel's current filter before
             // the caption text is chosen.
             tbFilter.Checked = this.parentPanel.DetailFilter.FilterSet;
             // The filter text and balance are appended to the existing caption, not assigned.
             // Each refresh adds to whatever the caption already holds.
             this.parentPanel.PanelTitle.Caption += tbFilter.Checked ? Strings.String170 : Strings.String171;
             
             this.parentPanel.PanelTitle.Caption += string.Format("  {0}", accountBalanceText);
 


            // DateTime.MinValue means the parent has no stored range, so the picker keeps its
            // current value.
            if ( ParentPanel.StatementFrom != DateTime.MinValue) { 
				// Setting the picker fires DateFrom_ValueChanged, which repopulates synchronously
				// when the list is already initialized, before the background load starts.
				this.dateTimePicker1.Value = this.ParentPanel.StatementFrom; 
			}
			// The to-date is copied back under the same rule as the from-date, and its handler
			// reloads under the same condition.
			if ( ParentPanel.StatementTo != DateTime.MinValue) { 
				this.dateTimePicker2.Value = this.ParentPanel.StatementTo; 
			}

            // Only one load runs at a time. If a load is still in progress, it is cancelled and
            // flagged for restart, so the completion handler starts a fresh load instead of
            // showing stale rows.
            if (bgWorkerAuszug.IsBusy)
            {
                this.restartWorker = true;
                bgWorkerAuszug.CancelAsync();
            }
            else
            {
                // The whole panel is disabled and the spinner shown until RunWorkerCompleted
                // re-enables it, so nothing can start a second edit or populate while loading.
                loadingCircle1.Visible = true;
                // The spinner is started before the panel is disabled and the worker runs.
                loadingCircle1.Active = true;
                this.Enabled = false;
                this.bgWorkerAuszug.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Runs on a worker thread. It reads the date pickers and ParentPanel directly, so those
        /// must not be replaced while a load is running. A zero mandator or no accounts yields a
        /// null result, which leaves the list empty.
        /// </summary>
        private void bgWorkerAuszug_DoWork(object sender, DoWorkEventArgs e) 
        {
            // accountIdArray is read when the worker runs, so a restarted worker picks up the ids
            // from the latest RefreshStatements call.
            if (UserContext.Instance.CurrentMandatorId == 0 || accountIdArray == null)
            {
                e.Result = null;
            }
            else
            {
                // The query reads the picker values and the parent's filter from the worker
                // thread.
                VWAccountTransactionCollection loaded = VWAccountTransaction.LoadAllWithFilter(ParentPanel.DetailFilter, accountIdArray, dateTimePicker1.Value, dateTimePicker2.Value);
                e.Result = loaded;
                // Cancellation is checked only after the load returns. The query itself is never
                // interrupted; only its result is discarded.
                if (bgWorkerAuszug.CancellationPending == true)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread. A cancel that a new refresh asked for restarts the worker and
        /// discards the stale result. A cancel without a restart request falls through and
        /// populates the list from e.Result.
        /// </summary>
        private void bgWorkerAuszug_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) 
        {
            if (e.Cancelled && this.restartWorker)
            {
                // A restart keeps the panel disabled and the spinner running until a run completes
                // without a restart request.
                this.restartWorker = false;
                this.bgWorkerAuszug.RunWorkerAsync();
                return;
            }
            // The result is kept in the field and passed directly to PopulateDataListView. A null
            // result leaves the list empty.
            transactions = (VWAccountTransactionCollection)e.Result;
            PopulateDataListView(transactions, this.accountIdArray, Guid.Empty);
            loadingCircle1.Visible = false;
            loadingCircle1.Active = false;
            // Re-enabling the panel ends the loading state that StartRefreshProcess began.
            this.Enabled = true;
        }

        /// <summary>
        /// Centres the loading spinner over the list's current size.
        /// </summary>
        private void AccountSearchPanel_SizeChanged(object sender, EventArgs e)
        {
            // For example, a 600x400 list and a 40x40 spinner place the spinner at (280, 180) in
            // panel coordinates.
            Size parentSize = this.listViewDataSet.Size;
            Size thisSize = this.loadingCircle1.Size;
            this.loadingCircle1.Location = new Point((parentSize.Width - thisSize.Width) / 2, (parentSize.Height - thisSize.Height) / 2);
        }

        /// <summary>
        /// Posts the slip button's current default command, as the statement button does.
        /// </summary>
        private void TSPRINT_ButtonClick(object sender, EventArgs e)
        {
            if (TSPRINT.Tag != null)
            {
                this.BeginInvoke(new HandleCommandDelegate(HandleCommand), new object[] { TSPRINT.Tag.ToString() });
            }
        }

        private void TSPRINT_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag != null)
            {
                // The clicked item's tag becomes the slip button's default command before the
                // command is posted.
                LLFunctions.HandlePrintTool(e.ClickedItem.Tag, "CCAccounts", "AccountSlipsPrintTool",
					                        TSPRINT, TSlipsPrinter, TSlipsPreview, TSlipsPDF, TSlipsHTML, false);

                this.BeginInvoke(new HandleCommandDelegate(HandleCommand), new object[] { e.ClickedItem.Tag.ToString() });
            }
        }

        /// <summary>
        /// Opens the template designer for slips with a layout built over all rows, using the same
        /// fixed sample value as the statement designer.
        /// </summary>
        private void DesignSlipCards()
        {
            using (DlgDesignTemplate dlg = new DlgDesignTemplate())
            {
                using (LLAccountStatementSlips rechnungLayout = new LLAccountStatementSlips(this.listViewDataSet, true, new VWAccountTransaction(), this.listLabel1, "1234567890.123", this.dateTimePicker1.Value, this.dateTimePicker2.Value))
                {
                    dlg.SetTemplateClass(rechnungLayout);
                    dlg.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Counts slips, meaning rows with an attached image. Outside preview, counting stops at
        /// the first slip, so the 100-slip limit applies only to preview.
        /// </summary>
        private void PrintSlips(PrinterOutput output)
        {
            // The same selection rules as PrintStatements decide whether all rows or only the
            // selection is used.
            bool all = false;
            ICollection selectedItems;

            if (this.listViewDataSet.SelectedItems.Count == 1 && this.listViewDataSet.Items.Count > 1)
            {
                DlgAllOrOne allOrOne = new DlgAllOrOne(DlgAllOrOne.DlgAllOrOneType.Statements);
                if (allOrOne.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                else
                {
                    if (allOrOne.AllSelected)
                    {
                        all = true;
                    }
                }
            }
            else if (this.listViewDataSet.SelectedItems.Count == 0 && this.listViewDataSet.Items.Count >= 1)
            {
                all = true;
            }

            if (all)
            {
                selectedItems = this.listViewDataSet.Items;
            }
            else
            {
                selectedItems = this.listViewDataSet.SelectedItems;
            }

            int numberOfSlips = 0;
            foreach (ListViewItem item1 in selectedItems)
            {
                var tr = (VWAccountTransaction)((OLVListItem)item1).RowObject;
                // A row counts as a slip only when its image id is neither null nor Guid.Empty.
                if (tr.AccountTransactionImageId != null && tr.AccountTransactionImageId != Guid.Empty)
                {
                    numberOfSlips++;
                    if (output != PrinterOutput.Preview)
                    {
                        break;
                    }
                }
            }

            if (numberOfSlips == 0)
            {
                // When no row in scope has an image, a message is shown and nothing prints.
                System.Windows.Forms.MessageBox.Show(Strings.String183, Strings.String180, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                return;
            }
            // Preview with more than 100 slips is refused with a message rather than rendered.
            const int limit = 100;
            if (numberOfSlips > limit)
            {
                System.Windows.Forms.MessageBox.Show(String.Format(Strings.String192, limit), Strings.String180, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                return;
            }

            // The slip layout gets the same arguments as the statement layout, including the all
            // flag chosen above.
            LLAccountStatementSlips auszugLayout = new LLAccountStatementSlips(this.listViewDataSet, all, new VWAccountTransaction(), this.listLabel1, string.Empty, this.dateTimePicker1.Value, this.dateTimePicker2.Value);

            auszugLayout.Print(output);
        }

        /// <summary>
        /// Unsubscribes from the static EventCenter events, since the static events would otherwise
        /// keep the disposed panel reachable and call into it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                EventCenter.CategoriesModified -= new EventCenter.CategoriesModifiedHandler(EventCenter_CategoriesModified);
                EventCenter.CostCentersModified -= new EventCenter.CostCentersModifiedHandler(EventCenter_CostCentersModified);
            }
            base.Dispose(disposing);
        }

		/// <summary>
		/// Designer setup. Each command item's Tag holds the command string that HandleCommand
		/// dispatches, the tool strip and the context menu share one ItemClicked handler, the
		/// pickers raise the range handlers, the worker is created with cancellation support, and
		/// the list is owner-drawn with reorderable columns, so the RendererDelegates set in
		/// PopulateDataListView paint every cell.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountSearchPanel));
			this.saveFileDialogExcel = new System.Windows.Forms.SaveFileDialog();
			this.saveFileDialogCSV = new System.Windows.Forms.SaveFileDialog();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.TPRINT = new System.Windows.Forms.ToolStripSplitButton();
			this.TStatementsPrinter = new System.Windows.Forms.ToolStripMenuItem();
			this.TStatementsPreview = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.TStatementsPDF = new System.Windows.Forms.ToolStripMenuItem();
			this.TStatementsHTML = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.TSPRINT = new System.Windows.Forms.ToolStripSplitButton();
			this.TSlipsPrinter = new System.Windows.Forms.ToolStripMenuItem();
			this.TSlipsPreview = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.TSlipsPDF = new System.Windows.Forms.ToolStripMenuItem();
			this.TSlipsHTML = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.druckvorlageGestaltenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tsSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.tbFilter = new System.Windows.Forms.ToolStripButton();
			this.tsbFilter = new System.Windows.Forms.ToolStripLabel();
			this.tsbBis = new System.Windows.Forms.ToolStripLabel();
			this.TMONTH = new System.Windows.Forms.ToolStripButton();
			this.TYEAR = new System.Windows.Forms.ToolStripButton();
			this.TALL = new System.Windows.Forms.ToolStripButton();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.listLabel1 = new combit.Reporting.ListLabel(this.components);
			this.bgWorkerAuszug = new System.ComponentModel.BackgroundWorker();
			this.loadingCircle1 = new ZalroRix.Shared.GUI.Controls.LoadingCircle();
			this.listViewDataSet = new ZalroRix.Shared.GUI.Controls.DataListView();
			this.olvAccount = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvDescription = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvBookingDate = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvBookingText = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvDetails = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvValutaDate = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvDebitAmount = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvCreditAmount = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvCategory = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvCostCenter = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvComment = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.toolStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).BeginInit();
			this.SuspendLayout();
			// 
			// saveFileDialogExcel
			// 
			this.saveFileDialogExcel.DefaultExt = "xls";
			resources.ApplyResources(this.saveFileDialogExcel, "saveFileDialogExcel");
			this.saveFileDialogExcel.RestoreDirectory = true;
			// 
			// saveFileDialogCSV
			// 
			this.saveFileDialogCSV.DefaultExt = "csv";
			resources.ApplyResources(this.saveFileDialogCSV, "saveFileDialogCSV");
			this.saveFileDialogCSV.RestoreDirectory = true;
			// 
			// toolStrip1
			// 
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TPRINT,
            this.TSPRINT,
            this.tsSep1,
            this.tbFilter,
            this.tsbFilter,
            this.tsbBis,
            this.TMONTH,
            this.TYEAR,
            this.TALL});
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Stretch = true;
			this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
			// 
			// TPRINT
			// 
			this.TPRINT.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TStatementsPrinter,
            this.TStatementsPreview,
            this.toolStripSeparator3,
            this.TStatementsPDF,
            this.TStatementsHTML,
            this.toolStripSeparator1,
            this.toolStripMenuItem1});
			this.TPRINT.Image = global::ZalroRix.Shared.Core.Images.printer;
			resources.ApplyResources(this.TPRINT, "TPRINT");
			this.TPRINT.Name = "TPRINT";
			this.TPRINT.Tag = "";
			this.TPRINT.ButtonClick += new System.EventHandler(this.TPRINT_ButtonClick);
			this.TPRINT.DropDownOpening += new System.EventHandler(this.TPRINT_DropDownOpening);
			this.TPRINT.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.TPRINT_DropDownItemClicked);
			// 
			// TStatementsPrinter
			// 
			this.TStatementsPrinter.Image = global::ZalroRix.Shared.Core.Images.printer;
			this.TStatementsPrinter.Name = "TStatementsPrinter";
			resources.ApplyResources(this.TStatementsPrinter, "TStatementsPrinter");
			this.TStatementsPrinter.Tag = "PRINTER";
			// 
			// TStatementsPreview
			// 
			this.TStatementsPreview.Image = global::ZalroRix.Shared.Core.Images.druckvorschau;
			this.TStatementsPreview.Name = "TStatementsPreview";
			resources.ApplyResources(this.TStatementsPreview, "TStatementsPreview");
			this.TStatementsPreview.Tag = "PREVIEW";
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			// 
			// TStatementsPDF
			// 
			this.TStatementsPDF.Name = "TStatementsPDF";
			resources.ApplyResources(this.TStatementsPDF, "TStatementsPDF");
			this.TStatementsPDF.Tag = "PDF";
			// 
			// TStatementsHTML
			// 
			this.TStatementsHTML.Name = "TStatementsHTML";
			resources.ApplyResources(this.TStatementsHTML, "TStatementsHTML");
			this.TStatementsHTML.Tag = "HTML";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			this.toolStripSeparator1.Tag = "LLDESIGNEROPTION";
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			this.toolStripMenuItem1.Tag = "LLDESIGNEROPTION";
			// 
			// TSPRINT
			// 
			this.TSPRINT.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSlipsPrinter,
            this.TSlipsPreview,
            this.toolStripSeparator5,
            this.TSlipsPDF,
            this.TSlipsHTML,
            this.toolStripSeparator6,
            this.druckvorlageGestaltenToolStripMenuItem});
			this.TSPRINT.Image = global::ZalroRix.Shared.Core.Images.printer;
			resources.ApplyResources(this.TSPRINT, "TSPRINT");
			this.TSPRINT.Name = "TSPRINT";
			this.TSPRINT.ButtonClick += new System.EventHandler(this.TSPRINT_ButtonClick);
			this.TSPRINT.DropDownOpening += new System.EventHandler(this.TPRINT_DropDownOpening);
			this.TSPRINT.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.TSPRINT_DropDownItemClicked);
			// 
			// TSlipsPrinter
			// 
			this.TSlipsPrinter.Image = global::ZalroRix.Shared.Core.Images.printer;
			this.TSlipsPrinter.Name = "TSlipsPrinter";
			resources.ApplyResources(this.TSlipsPrinter, "TSlipsPrinter");
			this.TSlipsPrinter.Tag = "SPRINTER";
			// 
			// TSlipsPreview
			// 
			this.TSlipsPreview.Image = global::ZalroRix.Shared.Core.Images.druckvorschau;
			this.TSlipsPreview.Name = "TSlipsPreview";
			resources.ApplyResources(this.TSlipsPreview, "TSlipsPreview");
			this.TSlipsPreview.Tag = "SPREVIEW";
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
			// 
			// TSlipsPDF
			// 
			this.TSlipsPDF.Name = "TSlipsPDF";
			resources.ApplyResources(this.TSlipsPDF, "TSlipsPDF");
			this.TSlipsPDF.Tag = "SPDF";
			// 
			// TSlipsHTML
			// 
			this.TSlipsHTML.Name = "TSlipsHTML";
			resources.ApplyResources(this.TSlipsHTML, "TSlipsHTML");
			this.TSlipsHTML.Tag = "SHTML";
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
			this.toolStripSeparator6.Tag = "LLDESIGNEROPTION";
			// 
			// druckvorlageGestaltenToolStripMenuItem
			// 
			this.druckvorlageGestaltenToolStripMenuItem.Name = "druckvorlageGestaltenToolStripMenuItem";
			resources.ApplyResources(this.druckvorlageGestaltenToolStripMenuItem, "druckvorlageGestaltenToolStripMenuItem");
			this.druckvorlageGestaltenToolStripMenuItem.Tag = "SLLDESIGNEROPTION";
			// 
			// tsSep1
			// 
			this.tsSep1.Name = "tsSep1";
			resources.ApplyResources(this.tsSep1, "tsSep1");
			// 
			// tbFilter
			// 
			this.tbFilter.Image = global::ZalroRix.Shared.Core.Images.filter;
			resources.ApplyResources(this.tbFilter, "tbFilter");
			this.tbFilter.Margin = new System.Windows.Forms.Padding(0, 1, 20, 2);
			this.tbFilter.Name = "tbFilter";
			this.tbFilter.Tag = "FILTER";
			// 
			// tsbFilter
			// 
			resources.ApplyResources(this.tsbFilter, "tsbFilter");
			this.tsbFilter.Name = "tsbFilter";
			// 
			// tsbBis
			// 
			this.tsbBis.Name = "tsbBis";
			resources.ApplyResources(this.tsbBis, "tsbBis");
			// 
			// TMONTH
			// 
			this.TMONTH.Image = global::ZalroRix.Shared.Core.Images.lupe;
			resources.ApplyResources(this.TMONTH, "TMONTH");
			this.TMONTH.Margin = new System.Windows.Forms.Padding(12, 1, 0, 2);
			this.TMONTH.Name = "TMONTH";
			this.TMONTH.Tag = "MONTH";
			// 
			// TYEAR
			// 
			this.TYEAR.Image = global::ZalroRix.Shared.Core.Images.lupe;
			resources.ApplyResources(this.TYEAR, "TYEAR");
			this.TYEAR.Name = "TYEAR";
			this.TYEAR.Tag = "YEAR";
			// 
			// TALL
			// 
			this.TALL.Image = global::ZalroRix.Shared.Core.Images.lupe;
			resources.ApplyResources(this.TALL, "TALL");
			this.TALL.Name = "TALL";
			this.TALL.Tag = "ALL";
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			resources.ApplyResources(this.dateTimePicker1, "dateTimePicker1");
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.ValueChanged += new System.EventHandler(this.DateFrom_ValueChanged);
			// 
			// dateTimePicker2
			// 
			this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			resources.ApplyResources(this.dateTimePicker2, "dateTimePicker2");
			this.dateTimePicker2.Name = "dateTimePicker2";
			this.dateTimePicker2.ValueChanged += new System.EventHandler(this.DateTo_ValueChanged);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
			this.contextMenuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
			this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
			// 
			// listLabel1
			// 
			this.listLabel1.ConvertCRLF = true;
			this.listLabel1.LicensingInfo = "YOUR_LICENSING_INFO";
			this.listLabel1.MaxRTFVersion = 65280;
			this.listLabel1.PreviewControl = null;
			this.listLabel1.Unit = combit.Reporting.LlUnits.SystemDefault;
			// 
			// bgWorkerAuszug
			// 
			this.bgWorkerAuszug.WorkerSupportsCancellation = true;
			this.bgWorkerAuszug.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorkerAuszug_DoWork);
			this.bgWorkerAuszug.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorkerAuszug_RunWorkerCompleted);
			// 
			// loadingCircle1
			// 
			this.loadingCircle1.Active = false;
			this.loadingCircle1.BackColor = System.Drawing.Color.White;
			this.loadingCircle1.Color = System.Drawing.Color.Coral;
			this.loadingCircle1.InnerCircleRadius = 8;
			resources.ApplyResources(this.loadingCircle1, "loadingCircle1");
			this.loadingCircle1.Name = "loadingCircle1";
			this.loadingCircle1.NumberSpoke = 24;
			this.loadingCircle1.OuterCircleRadius = 9;
			this.loadingCircle1.RotationSpeed = 100;
			this.loadingCircle1.SpokeThickness = 4;
			this.loadingCircle1.StylePreset = ZalroRix.Shared.GUI.Controls.LoadingCircle.StylePresets.MacOSX;
			// 
			// listViewDataSet
			// 
			this.listViewDataSet.AllowColumnReorder = true;
			this.listViewDataSet.AlternateRowBackColor = System.Drawing.Color.Empty;
			this.listViewDataSet.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvAccount,
            this.olvDescription,
            this.olvBookingDate,
            this.olvBookingText,
            this.olvDetails,
            this.olvValutaDate,
            this.olvDebitAmount,
            this.olvCreditAmount,
            this.olvCategory,
            this.olvCostCenter,
            this.olvComment});
			this.listViewDataSet.ContextMenuStrip = this.contextMenuStrip1;
			this.listViewDataSet.DataSource = null;
			resources.ApplyResources(this.listViewDataSet, "listViewDataSet");
			this.listViewDataSet.EmptyListMsgFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listViewDataSet.EnableQuickSearch = false;
			this.listViewDataSet.FullRowSelect = true;
			this.listViewDataSet.Name = "listViewDataSet";
			this.listViewDataSet.OwnerDraw = true;
			this.listViewDataSet.ShowGroups = false;
			this.listViewDataSet.Tag = "AccountSearchView";
			this.listViewDataSet.UseAlternatingBackColors = true;
			this.listViewDataSet.UseCompatibleStateImageBehavior = false;
			this.listViewDataSet.View = System.Windows.Forms.View.Details;
			this.listViewDataSet.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listViewDataSet_MouseMove);
			this.listViewDataSet.DoubleClick += new System.EventHandler(this.listViewDataSet_DoubleClick);
			this.listViewDataSet.Click += new System.EventHandler(this.listViewDataSet_Click);
			this.listViewDataSet.VisibleChanged += new System.EventHandler(this.listViewDataSet_VisibleChanged);
			this.listViewDataSet.SelectedIndexChanged += new System.EventHandler(this.listViewDataSet_SelectedIndexChanged);
			this.listViewDataSet.SelectionChanged += new System.EventHandler(this.listViewDataSet_SelectionChanged);
			// 
			// olvAccount
			// 
			this.olvAccount.AspectName = "Account";
			this.olvAccount.AspectToStringFormat = "";
			this.olvAccount.Tag = "Account";
			resources.ApplyResources(this.olvAccount, "olvAccount");
			// 
			// olvDescription
			// 
			this.olvDescription.AspectName = "Description";
			this.olvDescription.Tag = "Description";
			resources.ApplyResources(this.olvDescription, "olvDescription");
			// 
			// olvBookingDate
			// 
			this.olvBookingDate.AspectName = "BookingDate";
			this.olvBookingDate.AspectToStringFormat = "{0:d}";
			this.olvBookingDate.Tag = "BookingDate";
			resources.ApplyResources(this.olvBookingDate, "olvBookingDate");
			// 
			// olvBookingText
			// 
			this.olvBookingText.AspectName = "BookingText";
			this.olvBookingText.Tag = "BookingText";
			resources.ApplyResources(this.olvBookingText, "olvBookingText");
			// 
			// olvDetails
			// 
			this.olvDetails.AspectName = "Details";
			this.olvDetails.IsTileViewColumn = true;
			this.olvDetails.Tag = "DETAILS";
			resources.ApplyResources(this.olvDetails, "olvDetails");
			// 
			// olvValutaDate
			// 
			this.olvValutaDate.AspectName = "ValutaDate";
			this.olvValutaDate.AspectToStringFormat = "{0:d}";
			this.olvValutaDate.Tag = "ValutaDate";
			resources.ApplyResources(this.olvValutaDate, "olvValutaDate");
			// 
			// olvDebitAmount
			// 
			this.olvDebitAmount.AspectName = "DebitAmount";
			this.olvDebitAmount.AspectToStringFormat = "{0:#,##0.00}";
			this.olvDebitAmount.Tag = "DebitAmount";
			resources.ApplyResources(this.olvDebitAmount, "olvDebitAmount");
			// 
			// olvCreditAmount
			// 
			this.olvCreditAmount.AspectName = "CreditAmount";
			this.olvCreditAmount.AspectToStringFormat = "{0:#,##0.00}";
			this.olvCreditAmount.Tag = "CreditAmount";
			resources.ApplyResources(this.olvCreditAmount, "olvCreditAmount");
			// 
			// olvCategory
			// 
			this.olvCategory.AspectName = "Category";
			this.olvCategory.Tag = "Category";
			resources.ApplyResources(this.olvCategory, "olvCategory");
			// 
			// olvCostCenter
			// 
			this.olvCostCenter.AspectName = "CostCenter";
			this.olvCostCenter.Tag = "Cost";
			resources.ApplyResources(this.olvCostCenter, "olvCostCenter");
			// 
			// olvComment
			// 
			this.olvComment.AspectName = "Comment";
			this.olvComment.Tag = "Comm";
			resources.ApplyResources(this.olvComment, "olvComment");
			// 
			// AccountSearchPanel
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.loadingCircle1);
			this.Controls.Add(this.dateTimePicker2);
			this.Controls.Add(this.listViewDataSet);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.dateTimePicker1);
			this.Name = "AccountSearchPanel";
			this.SizeChanged += new System.EventHandler(this.AccountSearchPanel_SizeChanged);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).EndInit();
			this.ResumeLayout(false);

		}

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The owner-drawn list, bound in PopulateDataListView and read by both print layouts.
        /// </summary>
        private DataListView listViewDataSet;
        private OLVColumn olvValutaDate;
        private OLVColumn olvBookingText;
        private System.Windows.Forms.SaveFileDialog saveFileDialogExcel;
        private System.Windows.Forms.SaveFileDialog saveFileDialogCSV;
        /// <summary>
        /// Statement print split button. Its Tag holds the command run by a click on the button
        /// face.
        /// </summary>
        private ToolStripSplitButton TPRINT;
        private ToolStripMenuItem TStatementsPrinter;
        private ToolStripMenuItem TStatementsPreview;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem TStatementsPDF;
        private ToolStripMenuItem TStatementsHTML;
        private ToolStrip toolStrip1;
        /// <summary>
        /// The from-date picker, mirrored to ParentPanel.StatementFrom and read by the worker
        /// thread during a load.
        /// </summary>
        private DateTimePicker dateTimePicker1;
        private ToolStripLabel tsbFilter;
        /// <summary>
        /// The to-date picker, mirrored to ParentPanel.StatementTo and read by the worker thread
        /// during a load.
        /// </summary>
        private DateTimePicker dateTimePicker2;
        private ToolStripLabel tsbBis;
        private ToolStripButton TMONTH;
        private ToolStripButton TYEAR;
        private ToolStripButton TALL;
        /// <summary>
        /// Category column, added or removed on each populate with the cost center and comment
        /// columns.
        /// </summary>
        private OLVColumn olvCategory;
        private OLVColumn olvCostCenter;
        private OLVColumn olvComment;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripSeparator tsSep1;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripMenuItem1;
        /// <summary>
        /// Filter button. Its checked state reflects whether the parent panel's filter is set.
        /// </summary>
        private ToolStripButton tbFilter;
        /// <summary>
        /// Report component shared by the statement and slip layouts and both designers.
        /// </summary>
        private ListLabel listLabel1;
        /// <summary>
        /// Spinner shown during background loads and centred on every size change.
        /// </summary>
        private ZalroRix.Shared.GUI.Controls.LoadingCircle loadingCircle1;
        /// <summary>
        /// Background loader. Only one run at a time; a refresh while it is busy cancels the run
        /// and queues a restart.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bgWorkerAuszug;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvAccount;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvDescription;
        private OLVColumn olvDebitAmount;
        private OLVColumn olvBookingDate;
        private OLVColumn olvCreditAmount;
        /// <summary>
        /// Details column, whose "1" text drives the hand cursor and the details dialog.
        /// </summary>
        private OLVColumn olvDetails;
        /// <summary>
        /// Slip print split button. Its Tag holds the slip command run by a click on the button
        /// face.
        /// </summary>
        private ToolStripSplitButton TSPRINT;
        private ToolStripMenuItem TSlipsPrinter;
        private ToolStripMenuItem TSlipsPreview;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem TSlipsPDF;
        private ToolStripMenuItem TSlipsHTML;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem druckvorlageGestaltenToolStripMenuItem;

    }
}
