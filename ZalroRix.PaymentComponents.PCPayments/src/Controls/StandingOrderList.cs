/*
 * Lists the standing orders of the current mandator whose Active flag equals IsActiveList, and
 * turns menu, toolbar and key commands into dialogs and manager calls. Command strings reach
 * HandleCommand either directly or through BeginInvoke from the context menu and the Delete key.
 * Each add path wraps its dialog in PaymentEntryProtocol and PaymentExitProtocol and passes the
 * dialog result to HandlwelleTroDialogResult, which may generate pending payments before it
 * reloads. Every reload goes through PopulateDataListView, which clears and rebinds the list,
 * registers the column getters and reselects rows by order id. RefreshList reloads only while the
 * list is visible; otherwise it clears listInitialized, so the next VisibleChanged does the load.
 * Selection changes are reported through PendingChanged as counts and amounts.
 */
using combit.Reporting;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.PaymentComponents.PCPayments.Forms;
using ZalroRix.PaymentComponents.PCPayments.Managers;
using ZalroRix.Shared.Core;
using static ZalroRix.Shared.Core.Constants;
using ZalroRix.Shared.Core.Extensions;
using ZalroRix.Shared.Core.Locking;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalUserData.Extensions;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.Printing;
using ZalroRix.Shared.Printing.Forms;
using SELLAZA.CoreLib;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ZalroRix.PaymentComponents.PCPayments.Controls
{
    /// <summary>
    /// List control for standing orders of the current mandator, showing either the active or the
    /// inactive orders depending on IsActiveList. Edits, copies, deletes and activation changes go
    /// through dialogs and managers, and the list is then reloaded with the affected ids selected.
    /// </summary>
    public class StandingOrderList : StandingOrdersParent
    {
        public StandingOrder SelectedStandingOrder;
        private ArchivListPanel archivList = null;
        /// <summary>
        /// True once listViewDataSet_VisibleChanged has loaded the list, and cleared by a
        /// RefreshList overload that is called while the list is hidden. SelectedCount and
        /// ItemCount report 0 while it is false, even when rows are present. For example,
        /// RefreshListAndSelectItems loads rows without setting this flag, so before the first
        /// visible load both counts still read 0.
        /// </summary>
        bool listInitialized = false;
        /// <summary>
        /// Created in the constructor with the pending filter type and handed to DlgFilter by
        /// FilterClicked. The query in PopulateDataListView is built from IsActiveList and the
        /// current mandator id.
        /// </summary>
        PaymentFilter paymentFilter;
        /// <summary>
        /// Both values are passed as the first two PendingChanged arguments on each selection
        /// change, so they describe the whole loaded list rather than the selection.
        /// </summary>
        int paymentCount;
        decimal paymentTotal;
        /// <summary>
        /// Holds the pending-list lock between PaymentEntryProtocol and PaymentExitProtocol. Null
        /// means no lock is held, and the field is set only when UserContext.Instance.Is3PCProduct
        /// is true.
        /// </summary>
        private Lock lockPaymentPreparation;
        /// <summary>
        /// Set by DownloadDtaProtocol and cleared at the end of
        /// bgWorkerProtocol_RunWorkerCompleted. Both worker handlers dereference it, so
        /// bgWorkerProtocol must run only after DownloadDtaProtocol has assigned it.
        /// </summary>
        private DtaProtocol dtaProtocolDownload;

        /// <summary>
        /// Lets BeginInvoke queue HandleCommand with a command string. The context menu and Delete
        /// key handlers use it so that the command runs after their own event has returned.
        /// </summary>
        public delegate void HandleCommandDelegate(string strCommand);

        private delegate void CodeLineEvent(string text);

        private delegate void ConnectionStateEvent(Sellaza.BonjourConnector.DeviceListener.enumConnectionState connectionState);

        private delegate void LogEvent(string name, string msg);

        /// <summary>
        /// Raised by listViewDataSet_SelectionChanged with the loaded order count, paymentTotal,
        /// the selected count and the sum of the selected amounts. Nothing is raised when no
        /// handler is attached.
        /// </summary>
        public event PaymentViewPendingChanged PendingChanged;

        public ArchivListPanel ArchivListPanel
        {
            get { return archivList; }
            set { archivList = value; }
        }

        public int SelectedCount
        {
            get { return listInitialized ? listViewDataSet.SelectedItems.Count : 0; }
        }

        public int ItemCount
        {
            get { return listInitialized ? listViewDataSet.Items.Count : 0; }
        }

        /// <summary>
        /// Transfer is allowed with the direct transfer permission, or, when collective signing is
        /// enabled and the current mandator uses four eyes, with the four-eyes transfer permission.
        /// </summary>
        public bool TransferPaymentsAllowed
        {
            get
            {
                bool result;
                result = MandatorUserPermission.PermissionGranted(ComponentPermission.TransferCanTransfer);
                if (!result)
                {
                    if (UserContext.Instance.IsEnabled(Feature.CollectivlySigning))
                    {
                        if ((UserContext.Instance.CurrentMandator4Eyes)
                            && MandatorUserPermission.PermissionGranted(ComponentPermission.TransferFourEyes))
                        {
                            result = true;
                        }
                    }
                }

                return result;
            }
        }

        public PaymentFilter PaymentFilter
        {
            get { return this.paymentFilter; }
        }

        /// <summary>
        /// InitializeComponent has to run first, because it creates panelTitle1 and
        /// listViewDataSet, which the following lines use. The constructor loads no rows itself;
        /// the first load comes from listViewDataSet_VisibleChanged once the list is shown.
        /// </summary>
        public StandingOrderList()
        {
            InitializeComponent();
            if (!Utilities.DesignMode())
            {
                // Account lookups are cached by id for the column getters. In design mode the
                // cache is never created, and GetAccountByRow reads it without a null check.
                this._accountById = (Account.GetAccountsByMandatorId(UserContext.Instance.CurrentMandatorId)).GetAccountById();
            }
            // This caption assumes the active list. PopulateDataListView sets the caption again
            // from IsActiveList on every reload, before its permission check, so an inactive list
            // is relabelled at its first load.
            panelTitle1.Caption = Strings.StandingOrders;
            panelTitle1.MainTitle = true;
            this.paymentFilter = new PaymentFilter(PaymentFilter.PaymentFilterType.Pendent);
            // Dispose removes only the first two of these handlers. PCComponentSwitched stays
            // subscribed, so this control stays reachable from EventCenter after it is disposed.
            EventCenter.PendingPaymentsChanged += OnPendingPaymentsChanged;
            EventCenter.AccountListModified += new EventCenter.AccountListModifiedHandler(EventCenter_AccountListModified);
            EventCenter.PCComponentSwitched += EventCenter_PCComponentSwitched;
            listViewDataSet.InitializeColumns();
            // Repopulate requests raised by the list view itself come back to
            // listViewDataSet_PopulateListView, which reloads with the first row selected.
            listViewDataSet.PopulateListView += new ObjectListView.PopulateListViewHandler(listViewDataSet_PopulateListView);
        }

        /// <summary>
        /// Reloads the list and then selects the rows whose ids are in DSNs. The scan stops once as
        /// many rows as there are ids have been selected, only the first match gets focus, and the
        /// first row of the list is always scrolled into view, not the first match.
        /// </summary>
        public void RefreshListAndSelectItems(Guid[] DSNs)
        {
            // This reload ignores both visibility and listInitialized. With Guid.Empty it first
            // selects and focuses row 0, and the loop below then changes the selection row by row.
            // DSNs must not be null, because GetLength(0) on a null array throws.
            PopulateDataListView(Guid.Empty);

            // Worked example with ids A and B and rows X, A, B in that order. X is cleared against
            // both ids. A matches the first id, so it is selected and focused and bFirst turns
            // false. B is cleared against A and then matches B, so it is selected without focus.
            // numItemsSet is now 2, so the next row ends the scan.
            Boolean bFirst = true;
            ListViewItem firstItem = null;
            int numItemsSet = 0;

            // Iterate over all list items
            foreach (ListViewItem item in listViewDataSet.Items)
            {
                if (firstItem == null)
                {
                    firstItem = item;
                }

                // Stopping early leaves any rows after that point with whatever selection the
                // reload gave them.
                if (numItemsSet >= DSNs.GetLength(0))
                {
                    break;
                }

                StandingOrder st = (StandingOrder)((OLVListItem)item).RowObject;

                // Iterate over DSNs of items that should be set as selected...
                for (int i = 0; i < DSNs.GetLength(0); i++)
                {
                    if (st.Id == DSNs[i])
                    {
                        numItemsSet++;
                        item.Selected = true;
                        if (!bFirst)
                            break;

                        item.Focused = true;
                        bFirst = false;
                        break;
                    }
                    else
                    {
                        // A row is cleared on every non-matching id until a match is found, so a
                        // row that matches a later id is still selected in the end.
                        item.Selected = item.Focused = false;
                    }
                }
            }
            if (firstItem != null)
            {
                firstItem.EnsureVisible();
            }
        }

        /// <summary>
        /// Subscribed to EventCenter.PendingPaymentsChanged in the constructor. The id of the
        /// changed payment becomes the row to select after the reload, and Guid.Empty selects the
        /// first row.
        /// </summary>
        public void OnPendingPaymentsChanged(Guid paymentId)
        {
            RefreshList(paymentId);
        }

        /// <summary>
        /// Keeps the current selection across the reload by passing the selected ids. If
        /// SelectedDSNs returns an empty array, the reload selects no row, because neither
        /// selection branch in PopulateDataListView accepts an empty array.
        /// </summary>
        public void RefreshList()
        {
            Guid[] dsns = listViewDataSet.SelectedDSNs;
            RefreshList(dsns);
        }

        /// <summary>
        /// While the list is hidden no reload happens. Clearing listInitialized makes the next
        /// VisibleChanged rebuild the list, but it rebuilds with the first row selected, so the
        /// selection requested here is lost.
        /// </summary>
        public void RefreshList(Guid affectedDSN)
        {
            if (listViewDataSet.Visible)
            {
                PopulateDataListView(affectedDSN);
            }
            else
            {
                listInitialized = false;
            }
        }

        /// <summary>
        /// Follows the same visibility rule as the single-id overload. After the reload, every row
        /// whose id is in selectedIds is selected, and a null array leaves all rows unselected.
        /// </summary>
        public void RefreshList(Guid[] selectedIds)
        {
            if (listViewDataSet.Visible)
            {
                this.PopulateDataListView(selectedIds);
            }
            else
            {
                listInitialized = false;
            }
        }

        /// <summary>
        /// Public entry that opens the new-order dialog for a PaymentType once the modify
        /// permission check passes. Types without a case here, such as the QR and AccountTransfer
        /// types, do nothing; those dialogs are reached through HandleCommand instead. WIR and WIRD
        /// both go to AddWIRDIR and so open the bank dialog with CHW.
        /// </summary>
        public void OnNewStandingOrder(PaymentType paymentType)
        {
            if (!MandatorUserPermission.PermissionGranted(ComponentPermission.PAccModify, Strings.String50))
            {
                return;
            }

            // DoEvents lets the menu that raised the command close and repaint before a modal
            // dialog opens.
            Application.DoEvents();
            switch (paymentType)
            {
                case PaymentType.ESR:
                    {
                        this.AddESR();
                        break;
                    }
                case PaymentType.ES:
                    {
                        this.AddES();
                        break;
                    }
                case PaymentType.BC:
                case PaymentType.EVVIZA:
                    {
                        this.AddBank();
                        break;
                    }

                case PaymentType.BCN:
                case PaymentType.BCR:
                    {
                        this.AddBankAusland();
                        break;
                    }
                case PaymentType.WIR:
                case PaymentType.WIRD:
                    {
                        this.AddWIRDIR();
                        break;
                    }
            }
        }

        /// <summary>
        /// Handles menu and toolbar command events
        /// </summary>
        /// <param name="strCommand"></param>
        public void HandleCommand(String strCommand)
        {
            Application.DoEvents();
            // Commands are compared case-sensitively with the exact strings below. The context
            // menu Tags set in InitializeComponent use these same strings, and a string with no
            // matching case does nothing.
            switch (strCommand)
            {
                case "ESR":
                    AddESR();
                    break;
                case "ES":
                    AddES();
                    break;
                // QRR opens the blank QR standing order dialog through the parameterless AddQR,
                // with CHF and adNewDebitAccount set to true.
                case "QRR":
                    AddQR();
                    break;
                case "BC":
                    AddBank();
                    break;
                case "IU":
                    AddAccountTransfer();
                    break;
                case "FW":
                    AddBankAusland();
                    break;
                case "WIRESR":
                    AddWIRESR();
                    break;
                case "WIRDIR":
                    AddWIRDIR();
                    break;
                case "EDIT":
                    EditClicked();
                    break;
                case "DELETE":
                    DeleteClicked();
                    break;
                case "SIGN":
                    SignClicked();
                    break;
                case "PROTOCOL":
                    ProtocolClicked();
                    break;
                // The ARCHIVE context menu item carries this tag. Clicking it switches the active
                // state of the selected orders and runs no separate archive step.
                case "SWITCHINACTIVATE":
                    this.SwitchInactivateOrActivate();
                    break;
                case "FILTER":
                    this.FilterClicked();
                    break;
                case "COPY":
                    CopyClicked();
                    break;
                case "EBPP":
                    EBPPClicked();
                    break;
                // Starts the protocol download on bgWorkerProtocol. The result is handled later in
                // bgWorkerProtocol_RunWorkerCompleted.
                case "DTAPROTOCOL":
                    this.DownloadDtaProtocol();
                    break;

                #region PRINTER EVENTS

                case "PRINTER":
                    PrintClicked(PrinterOutput.T01_PRINTER);
                    break;
                case "PREVIEW":
                    PrintClicked(PrinterOutput.T02_PREVIEW);
                    break;
                case "PDF":
                    PrintClicked(PrinterOutput.T03_PDF);
                    break;
                case "HTML":
                    PrintClicked(PrinterOutput.T04_HTML);
                    break;

                #endregion PRINTER EVENTS

                case "LLDESIGNEROPTION":
                    // Opens the template designer with the same listLabel1 and imageList1 that
                    // PrintClicked hands to LLStandingOrders.
                    DesignTemplates(listLabel1, imageList1);
                    break;

                #region EXCEL EVENTS

                case "EXCEL":
                    ExcelClicked();
                    break;

                #endregion EXCEL EVENTS

                #region CSV EVENTS

                case "CSV":
                    CsvClicked();
                    break;

                #endregion CSV EVENTS

                #region VIEW EVENTS

                case "VIEW_SMALL":
                    listViewDataSet.View = View.SmallIcon;
                    break;

                case "VIEW_LIST":
                    listViewDataSet.View = View.List;
                    break;

                case "VIEW_DETAILS":
                    listViewDataSet.View = View.Details;
                    break;

                case "VIEW_LARGE":
                    listViewDataSet.View = View.LargeIcon;
                    break;

                case "VIEW_REFRESH":
                    RefreshList();
                    break;

                case "VIEW_BEG":
                    listViewDataSet.Sort(olvColumnBeg);
                    break;

                case "VIEW_BETRAG":
                    listViewDataSet.Sort(olvColumnBetrag);
                    break;

                case "VIEW_BEGKONTO":
                    listViewDataSet.Sort(olvColumnBegKonto);
                    break;

                case "VIEW_LASTKONTO":
                    listViewDataSet.Sort(olvColumnLastkonto);
                    break;

                // Sorting again on the current sort column applies the toggled grouping to the
                // rows already shown.
                case "VIEW_GROUPS":
                    listViewDataSet.ShowGroups = !listViewDataSet.ShowGroups;
                    listViewDataSet.Sort(listViewDataSet.SortColumnIndex);
                    break;

                #endregion VIEW EVENTS

                case "STATISTICS":
                    StatisticsClicked();
                    break;

                // Both pending-payment commands come from the two pending-payment context menu
                // items. contextMenuStrip1_Opening enables those items only when exactly one
                // active order is selected.
                case "CreatePendingPayments":
                    CreatePendingPayments();
                    break;

                case "DeletePendingPayments":
                    DeletePendingPayments();
                    break;
            }
        }

        /// <summary>
        /// Opens a blank QR standing order with no debit account, no code, amount 0, CHF, no
        /// beneficiary or payment id, and adNewDebitAccount set to true.
        /// </summary>
        private void AddQR()
        {
            this.AddQR(string.Empty, string.Empty, 0, "CHF", Guid.Empty, Guid.Empty, true);
        }

        /// <summary>
        /// Adds a new standing order payment.
        /// </summary>
        /// <param name="qrCode">SwissQRCode to be used.</param>
        public void AddQR(ZalroRix.Shared.SwissQRCode.SwissQRCode qrCode)
        {
            // A null code returns at once, before any lock is taken and without any message.
            if (qrCode != null)
            {
                if (!PaymentEntryProtocol())
                {
                    return;
                }

                try
                {
                    // Unlike the private overload, this dialog is built from the given code in
                    // QRPayment mode and is disposed by the using block when it closes.
                    using (DlgStandingOrderQR dlg = new DlgStandingOrderQR(qrCode, QRDialogTypes.QRPayment))
                    {
                        DialogResult result = dlg.ShowDialog(this);
                        this.HandlwelleTroDialogResult(result, dlg.AffectedDSN);
                    }
                }
                finally
                {
                    PaymentExitProtocol();
                }
            }
        }

        /// <summary>
        /// The add methods share one shape. Each takes the lock, shows its dialog modally with this
        /// control as owner, hands the result and the dialog's AffectedDSN to
        /// HandlwelleTroDialogResult, and releases the lock in finally. The lock is therefore
        /// released even when the dialog or the result handling throws.
        /// </summary>
        private void AddQR(string debitAccount, string strQrCode, double dAmount, string strCurrency, Guid beneficiaryID, Guid paymentId, bool adNewDebitAccount)
        {
            if (!PaymentEntryProtocol()) return;
            try
            {
                DlgStandingOrderQR p = new DlgStandingOrderQR(debitAccount, strQrCode, paymentId, false, string.Empty, dAmount, strCurrency, adNewDebitAccount, QRDialogTypes.QRStandingOrder);
                DialogResult result = p.ShowDialog(this);
                HandlwelleTroDialogResult(result, p.AffectedDSN);
            }
            finally
            {
                PaymentExitProtocol();
            }
        }

        /// <summary>
        /// Adjusts the items of a menu passed in by the caller to the list's current state. Each
        /// sort item is hidden when its column is hidden and checked when its column is the sort
        /// column. The view-mode items are checked by the current View, and the PDF and HTML items
        /// get standard icons. Only items whose exact type is ToolStripMenuItem are touched, so
        /// separators and subclasses are skipped.
        /// </summary>
        public void HandleDropDownOpening(ToolStripItemCollection items)
        {
            foreach (ToolStripItem tsi in items)
            {
                if (tsi.GetType() == typeof(ToolStripMenuItem))
                {
                    // A missing Tag becomes an empty string, which matches no case and leaves the
                    // item unchanged.
                    String strCommand = tsi.Tag == null ? "" : tsi.Tag.ToString();

                    switch (strCommand)
                    {
                        case "VIEW_BEG":
                            tsi.Visible = olvColumnBeg.IsVisible;
                            ((ToolStripMenuItem)tsi).Checked =
                                listViewDataSet.SortColumnIndex == olvColumnBeg.Index;
                            break;

                        case "VIEW_BETRAG":
                            tsi.Visible = olvColumnBetrag.IsVisible;
                            ((ToolStripMenuItem)tsi).Checked =
                                listViewDataSet.SortColumnIndex == olvColumnBetrag.Index;
                            break;

                        case "VIEW_BEGKONTO":
                            tsi.Visible = olvColumnBegKonto.IsVisible;
                            ((ToolStripMenuItem)tsi).Checked =
                                listViewDataSet.SortColumnIndex == olvColumnBegKonto.Index;
                            break;

                        case "VIEW_LASTKONTO":
                            tsi.Visible = olvColumnLastkonto.IsVisible;
                            ((ToolStripMenuItem)tsi).Checked =
                                listViewDataSet.SortColumnIndex == olvColumnLastkonto.Index;
                            break;

                        case "VIEW_GROUPS":
                            ((ToolStripMenuItem)tsi).Checked = listViewDataSet.ShowGroups;
                            break;

                        case "VIEW_SMALL":
                            ((ToolStripMenuItem)tsi).Checked = listViewDataSet.View == View.SmallIcon;
                            break;

                        case "VIEW_LARGE":
                            ((ToolStripMenuItem)tsi).Checked = listViewDataSet.View == View.LargeIcon;
                            break;

                        case "VIEW_LIST":
                            ((ToolStripMenuItem)tsi).Checked = listViewDataSet.View == View.List;
                            break;

                        case "VIEW_DETAILS":
                            ((ToolStripMenuItem)tsi).Checked = listViewDataSet.View == View.Details;
                            break;

                        case "PDF":
                            tsi.Image = Utilities.GetStandardIcon("pdf");
                            break;

                        case "HTML":
                            tsi.Image = Utilities.GetStandardIcon("html");
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the pending payments of the selected order, reloads the list and announces the
        /// change to other views with an empty id.
        /// </summary>
        private void DeletePendingPayments()
        {
            StandingOrder selectedStandingOrder = GetCurrentlySelectedStandingOrder();
            if (selectedStandingOrder == null)
            {
                return;
            }
            // An order without an Id is skipped without a message. CreatePendingPayments uses the
            // same two guards.
            if (!selectedStandingOrder.Id.HasValue)
            {
                return;
            }
            DeletwelleTroManager.DeletePendentPaymentsOfStandingOrder(selectedStandingOrder.Id.Value);
            this.RefreshList(selectedStandingOrder.Id.Value);
            // This control is itself subscribed to PendingPaymentsChanged. If the event reaches
            // OnPendingPaymentsChanged, the list reloads once more with Guid.Empty, and the first
            // row ends up selected instead of this order.
            EventCenter.FirePendingPaymentsChanged(Guid.Empty);
        }

        private void CreatePendingPayments()
        {
            StandingOrder selectedStandingOrder = GetCurrentlySelectedStandingOrder();
            if (selectedStandingOrder == null)
            {
                return;
            }
            if (!selectedStandingOrder.Id.HasValue)
            {
                return;
            }
            // The true argument differs from the false used after saving, and
            // CreatePendingPayments passes it without asking the user.
            GenerateStandingOrderManager.GeneratwelleTro(selectedStandingOrder.Id.Value, true);
            this.RefreshList(selectedStandingOrder.Id.Value);
        }

        private StandingOrder GetCurrentlySelectedStandingOrder()
        {
            // The null-conditional guards a null listViewDataSet, and the result is null when
            // nothing is selected.
            ListViewItem selectedItem = listViewDataSet?.SelectedItem;

            if (selectedItem != null)
            {
                return (StandingOrder)((OLVListItem)selectedItem).RowObject;
            }
            return null;
        }

        private void ExcelClicked()
        {
            // Export runs in the list view's own handlers, which are called directly with a null
            // sender and null arguments.
            listViewDataSet.OnClickExcel(null, null);
        }

        private void CsvClicked()
        {
            listViewDataSet.OnClickCsv(null, null);
        }

        private void PopulateDataListView(Guid affectedDSN)
        {
            // A single Guid.Empty in the array is the signal to select the first row. Calling this
            // overload with Guid.Empty therefore behaves the same as calling the array overload
            // with one empty id.
            this.PopulateDataListView(new Guid[] { affectedDSN });
        }

        /// <summary>
        /// Rebuilds the list from scratch on each call. It sets the caption, clears rows and
        /// binding, checks the view permission, reports an empty selection, loads the orders, and
        /// registers the column getters again, replacing the previous ones. It then binds, applies
        /// the requested selection and calls EventCenter.FirwelleTroDataChanged.
        /// </summary>
        private void PopulateDataListView(Guid[] selectedItems)
        {
            // head title
            if (IsActiveList)
            {
                panelTitle1.Caption = Strings.StandingOrders;
                panelTitle1.MainTitle = true;
            }
            else
            {
                panelTitle1.Caption = Strings.InactiveStandingOrders;
                panelTitle1.MainTitle = true;
            }
            //Clear
            listViewDataSet.Items.Clear();
            // Rows, selection and binding are cleared before the permission check. A user without
            // view permission is left with an empty list, and the early return skips the
            // FirwelleTroDataChanged call at the end.
            listViewDataSet.SelectedIndices.Clear();
            listViewDataSet.DataSource = null;

            if (!MandatorUserPermission.PermissionGranted(ComponentPermission.PAccView))
            {
                return;
            }

            // Recomputed on each reload from the transfer permission. This field is not declared
            // in this class.
            userHasTransmissionPermission = MandatorUserPermission.PermissionGranted(ComponentPermission.TransferCanTransfer);
            // Called with the list just emptied so that PendingChanged reports zero selected items
            // before the reload.
            listViewDataSet_SelectionChanged(null, null);
            StandingOrderCollection orderCollection = StandingOrder.GetStandingOrderCollection();
            // Only orders of the current mandator whose Active flag equals IsActiveList are
            // loaded. Both Where clauses are added before Load runs the query.
            orderCollection.Query.Where(orderCollection.Query.Active.Equal(IsActiveList));
            orderCollection.Query.Where(orderCollection.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));
            orderCollection.Query.Load();

            // Query.Load has already been called on orderCollection at this point, so it cannot be
            // null here.
            if (orderCollection != null)
            {
                // paymentCount is the number of orders loaded for the list, and it is reported
                // through PendingChanged. paymentTotal is never assigned in this class, so it
                // stays at its default of 0.
                paymentCount = orderCollection.Count;

                #region REGISTER ALL COLUMNS : OLVCOLUMN

                // Maps the stored order type to an index in imageList1 and imageList2, so the
                // order of the image keys set in InitializeComponent must stay in step with this
                // table. Types 0 to 5 map to themselves, and 8, 10, 9, 7, 11, 12 and 13 map to 6
                // through 12. QR types map to 13, type 16 reuses index 3, and anything else falls
                // back to 0.
                olvColumnBeg.ImageGetter = (row) =>
                {
                    StandingOrder s = (StandingOrder)row;
                    int? paymentType = s.StandingOrderType;

                    // A null type fails every comparison here, because lifted comparisons on int?
                    // return false, so a row with no type reaches the final return 0.
                    if (paymentType >= 0 && paymentType <= 5)
                    {
                        return paymentType;
                    }
                    if (paymentType == 8)
                    {
                        return 6;
                    }
                    if (paymentType == 10)
                    {
                        return 7;
                    }
                    if (paymentType == 9)
                    {
                        return 8;
                    }
                    if (paymentType == 7)
                    {
                        return 9;
                    }
                    if (paymentType == 11)
                    {
                        return 10;
                    }
                    if (paymentType == 12)
                    {
                        return 11;
                    }
                    if (paymentType == 13)
                    {
                        return 12;
                    }
                    // This check runs after the fixed numbers above, so a QR type whose value is
                    // also one of those numbers takes the earlier mapping. imageList2 has no index
                    // 13, so QR rows have no image in LargeIcon view.
                    if (IsQRPaymentType(paymentType))
                    {
                        return 13;
                    }
                    if (paymentType == 16)
                    {
                        return 3;
                    }
                    return 0;
                };

                olvColumnBeg.ToolTipGetter = (row) =>
                {
                    return String.Empty;
                };

                // The four thresholds create five amount groups, so the label array must have
                // exactly one more entry than the threshold array. For example, 1000, 10000, 50000
                // and 100000 split amounts into below 1000, then up to 10000, and so on, with a
                // last group above 100000.
                olvColumnBetrag.MakeGroupies<decimal>(new decimal[] { 1000, 10000, 50000, 100000 },
                                                      new string[] { Strings.String304, Strings.String305, Strings.String306, Strings.String307, Strings.String308 });

                // The beneficiary column shows the structured address as one line, with a comma
                // and a space between its parts.
                olvColumnBeg.AspectGetter = row => { return ((StandingOrder)row).GetBeneficiaryAddress().ToDisplayText(", "); };
                olvColumnDesc.AspectGetter = row => { return ((StandingOrder)row).Description; };
                // Dates become short date strings in the current culture, and a missing date
                // becomes null. Because the aspect is text, sorting on these date columns compares
                // the text rather than the dates.
                olvColumnLastPer.AspectGetter = row => { return ((StandingOrder)row).LastPer.HasValue ? ((StandingOrder)row).LastPer.Value.ToShortDateString() : null; };
                olvColumnNextPer.AspectGetter = row => { return ((StandingOrder)row).NextPer.HasValue ? ((StandingOrder)row).NextPer.Value.ToShortDateString() : null; };
                olvColumnPeriod.AspectGetter = row => { return Period.GetDispayText(((StandingOrder)row).Period); };
                olvColumnFirstTime.AspectGetter = row => { return ((StandingOrder)row).FirstTime.HasValue ? ((StandingOrder)row).FirstTime.Value.ToShortDateString() : null; };
                olvColumnLastTime.AspectGetter = row => { return ((StandingOrder)row).LastTime.HasValue ? ((StandingOrder)row).LastTime.Value.ToShortDateString() : null; };
                olvColumnWaehrung.AspectGetter = row => { return ((StandingOrder)row).Currency; };
                // The amount is returned as a number, so sorting and the amount groups work on
                // values. The column's format string from InitializeComponent, {0:#,##0.00},
                // displays 1234.5 as 1,234.50 with English separators.
                olvColumnBetrag.AspectGetter = row => { return ((StandingOrder)row).Amount; };

                // ESR accounts and ES accounts without a valid bank address are shown in their
                // postal formats, and every other account is shown as a formatted IBAN. If the
                // format call fails, the raw stored value is shown instead, and a null account is
                // shown as an empty string.
                olvColumnBegKonto.AspectGetter = row =>
                {
                    string strKonto = String.Empty;
                    if (((StandingOrder)row).BenAccount != null)
                    {
                        strKonto = ((StandingOrder)row).BenAccount;

                        string tempStrKonto = strKonto;

                        // The formatter works on a copy, so a failed attempt cannot leave strKonto
                        // partly rewritten.
                        if (((StandingOrder)row).StandingOrderType == ((int)PaymentType.ESR))
                        {
                            if (ESRFunc.DisplayFormatTN(ref tempStrKonto))
                                strKonto = tempStrKonto;
                        }
                        else if ((((StandingOrder)row).StandingOrderType == ((int)PaymentType.ES))
                            && !((StandingOrder)row).GetBankAddress().IsValid(false))
                        {
                            if (ESRFunc.DisplayFormatPK(ref tempStrKonto))
                                strKonto = tempStrKonto;
                        }
                        else
                        {
                            strKonto = IBANFunc.DisplayFormat(strKonto);
                        }
                    }
                    return strKonto;
                };

                // GetAccountByRow returns null when the order has no AccountId, and
                // GetNumberAsDisplayText is then called on that null result.
                olvColumnLastkonto.AspectGetter = row =>
                {
                    var account = this.GetAccountByRow(row);
                    return account.GetNumberAsDisplayText(); ;
                };

                // A missing account gives an empty description. Lookups share the _accountById
                // cache with the debit account column.
                olvColumnDescription.AspectGetter = row =>
                {
                    var account = this.GetAccountByRow(row);
                    return account?.Description ?? string.Empty;
                };

                olvColumnBookingtext.AspectGetter = row => { return ((StandingOrder)row).Bookingtext; };

                // The order id is stored in each row's Tag as it is formatted, for code that reads
                // rows by Tag.
                listViewDataSet.RowFormatter = olvi =>
                {
                    var standingOrder = (StandingOrder)olvi.RowObject;
                    olvi.Tag = standingOrder.Id;
                };

                olvColumnMessage.AspectGetter = row =>
                {
                    var message = ((StandingOrder)row).Message;
                    if (message == null)
                    {
                        return String.Empty;
                    }
                    // Each line feed becomes a space so that a multi-line message fits on one row;
                    // for example, "a\nb" is shown as "a b".
                    return message.Replace('\n', ' ');
                };

                olvColumnIsSalary.AspectGetter = row =>
                {
                    var standingOrder = (StandingOrder)row;
                    // Bit 1 of Flag marks the salary column, and a null Flag counts as not set.
                    return standingOrder.Flag.HasValue && (standingOrder.Flag.Value & 1) != 0;
                };
                // This renderer draws the boolean aspect from the getter above as an image rather
                // than as text.
                olvColumnIsSalary.Renderer = MappedImageRenderer.Boolean();
                #endregion REGISTER ALL COLUMNS : OLVCOLUMN

                // All getters are registered before DataSource is set, because binding builds the
                // rows and reads the getters at that point.
                listViewDataSet.RefreshColumns();
                listViewDataSet.DataSource = orderCollection;

                //row selection
                listViewDataSet.SelectedItems.Clear();
                // The selection is cleared after binding and the list then takes focus, so the
                // selection rules below start with no row selected.
                listViewDataSet.Select();

                #region Set selection for the list items...

                // A single Guid.Empty means no specific item, so the first row is selected and
                // focused. Any other array selects every row whose id it contains, and only the
                // first match is scrolled into view and focused.
                if ((selectedItems != null) && (selectedItems.Length == 1) && (selectedItems[0] == Guid.Empty))
                {
                    if (listViewDataSet.Items.Count > 0)
                    {
                        listViewDataSet.Items[0].Selected = true;
                        listViewDataSet.Items[0].Focused = true;
                    }
                }
                else if ((selectedItems != null) && (selectedItems.Length > 0))
                {
                    Boolean first = false;

                    // Set the entries in the list to be selected.
                    foreach (ListViewItem item in listViewDataSet.Items)
                    {
                        StandingOrder s = (StandingOrder)((OLVListItem)item).RowObject;

                        // Every id is compared with every row, so n rows and m ids cost n times m
                        // comparisons. A duplicate id only selects the same row again, and an id
                        // with no matching row is ignored.
                        foreach (Guid Id in selectedItems)
                        {
                            if (s.Id == Id)
                            {
                                item.Selected = true;
                                if (!first)
                                {
                                    item.EnsureVisible();
                                    first = item.Focused = true;
                                }
                            }
                        }
                    }
                }

                #endregion Set selection for the list items...
            }

            // config menu
            EventCenter.FirwelleTroDataChanged();
        }

        /// <summary>
        /// Matches the three QR payment types, and a null type matches none of them.
        /// </summary>
        private bool IsQRPaymentType(int? paymentType)
        {
            return paymentType == (int)PaymentType.QrPaymentQrr || paymentType == (int)PaymentType.QrPaymentNonQrr || paymentType == (int)PaymentType.QrPaymentScor; 
        }

        /// <summary>
        /// Looks up the account in the cache first. On a miss it loads the account from the user
        /// data store and caches the result even when that result is null, so an account that
        /// cannot be loaded is not queried again. Rows that are not StandingOrder, and orders
        /// without an AccountId, give null.
        /// </summary>
        private Account GetAccountByRow(object row)
        {
            if (row is StandingOrder standingOrder)
            {
                if (standingOrder.AccountId.HasValue)
                {
                    var accountId = standingOrder.AccountId.Value;
                    if (_accountById.TryGetValue(accountId, out Account account))
                    {
                        return account;
                    }
                    account = Account.GetAccount(KindOfDB.Userdata, accountId);
                    _accountById[accountId] = account;
                    return account;
                }
            }
            return null;
        }

        /// <summary>
        /// Only a left-button drag of an existing item starts a drag. The drag data is the Guid
        /// array of the selected order ids, offered for copy or move.
        /// </summary>
        private void listViewDataSet_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if ((e.Button == MouseButtons.Left) && (e.Item != null))
            {
                Guid[] selectedPayments = listViewDataSet.SelectedDSNs;
                listViewDataSet.DoDragDrop(selectedPayments, DragDropEffects.Copy | DragDropEffects.Move);
            }
        }

        /// <summary>
        /// A double click edits the selection. With several rows selected, this opens the bulk edit
        /// dialog.
        /// </summary>
        private void listViewDataSet_DoubleClick(object sender, EventArgs e)
        {
            EditClicked();
        }

        /// <summary>
        /// The first time the list becomes visible it is loaded and the pain.002 check is fired.
        /// Later visibility changes reload nothing until listInitialized is cleared by a refresh
        /// requested while the list is hidden.
        /// </summary>
        private void listViewDataSet_VisibleChanged(object sender, EventArgs e)
        {
            // Design mode is excluded, so no data access runs inside the designer.
            if (!Utilities.DesignMode())
            {
                if (listViewDataSet.Visible)
                {
                    if (!listInitialized)
                    {
                        PopulateDataListView(Guid.Empty);
                        listInitialized = true;

                        EventCenter.FireCheckForPain002();
                    }
                }
            }
        }

        private void listViewDataSet_KeyDown(object sender, KeyEventArgs e)
        {
            // F5 reloads with the current selection kept, the same as the VIEW_REFRESH command,
            // and marks the key as handled.
            if (e.KeyCode == Keys.F5)
            {
                RefreshList();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Switching back to payments repeats the pain.002 check, but only once the list has been
        /// loaded and is visible.
        /// </summary>
        private void EventCenter_PCComponentSwitched(string key)
        {
            if (
                (key == "PAYMENTS")
                &&
                (listViewDataSet.Visible)
                &&
                (listInitialized))
            {
                EventCenter.FireCheckForPain002();
            }
        }

        /// <summary>
        /// Reloads the list with the current selection kept when the account list changes.
        /// </summary>
        private void EventCenter_AccountListModified()
        {
            RefreshList();
        }

        /// <summary>
        /// Filled in the constructor with the mandator's accounts keyed by id, and extended by
        /// GetAccountByRow on misses.
        /// </summary>
        private Dictionary<Guid, Account> _accountById;

        /// <summary>
        /// The pending-list lock is taken only for the 3PC product. Any earlier lock is released
        /// first, so a second entry cannot leak it. The call returns false when no lock is
        /// obtained, and callers then abandon the action.
        /// </summary>
        private bool PaymentEntryProtocol()
        {
            if (UserContext.Instance.Is3PCProduct)
            {
                PaymentExitProtocol();

                var lockAreaPendentList = new ZalroRix.Shared.Core.LockAreas.PendentListLockArea();
                // The lock manager retries for up to one second before giving up.
                lockPaymentPreparation = UserContext.Instance.LockManager.LockWithRetry(this, TimeSpan.FromSeconds(1), lockAreaPendentList);
                return lockPaymentPreparation != null;
            }
            return true;
        }

        /// <summary>
        /// Releases the pending-list lock. This is safe to call when no lock is held, which is why
        /// EditClicked calls it in its finally block even though it never takes the lock.
        /// </summary>
        private void PaymentExitProtocol()
        {
            if (lockPaymentPreparation != null)
            {
                // Disposing the lock object releases it, and clearing the field makes a second
                // call do nothing.
                lockPaymentPreparation.Dispose();
                lockPaymentPreparation = null;
            }
        }

        //...............................................................
        //.................... INFO *** TN/PK **** ......................
        //...............................................................

        private void AddESR()
        {
            // The ESR default is CHF with adNewDebitAccount false, unlike the QR default, which
            // passes true.
            this.AddESR(string.Empty, string.Empty, 0, "CHF", Guid.Empty, string.Empty, string.Empty, false);
        }

        private void AddESR(string debitAccount, string strKonto, double dAmount, string strCurrency,
           Guid beneficiaryID, string comReference, string codeLine, bool adNewDebitAccount)
        {
            if (!PaymentEntryProtocol()) return;

            try
            {
                DlgStandingOrderESR dlgESR = new DlgStandingOrderESR(debitAccount, strKonto, dAmount, strCurrency, beneficiaryID, comReference, codeLine, adNewDebitAccount);

                DialogResult result = dlgESR.ShowDialog(this);
                HandlwelleTroDialogResult(result, dlgESR.AffectedDSN);
            }
            finally
            {
                PaymentExitProtocol();
            }
        }

        private void AddES()
        {
            // Blank ES order in CHF with PaymentFlag.None, and with no beneficiary, reference,
            // bcNumber or code line.
            this.AddES(string.Empty, string.Empty, 0, "CHF", PaymentFlag.None, Guid.Empty, string.Empty, string.Empty, string.Empty, false);
        }

        private void AddES(string debitAccount, string strKonto, double dAmount, string strCurrency, PaymentFlag flag,
            Guid beneficiaryID, string comReference, string bcNumber, string codeLine, bool addNewDebitAccount)
        {
            if (!PaymentEntryProtocol()) return;

            try
            {
                DlgStandingOrderES dlgES = new DlgStandingOrderES(debitAccount, strKonto, dAmount, strCurrency, flag, beneficiaryID, comReference, bcNumber, codeLine, addNewDebitAccount);

                DialogResult result = dlgES.ShowDialog(this);
                HandlwelleTroDialogResult(result, dlgES.AffectedDSN);
            }
            finally
            {
                PaymentExitProtocol();
            }
        }

        private void AddAccountTransfer()
        {
            // Blank account transfer with an empty currency rather than CHF.
            this.AddAccountTransfer(string.Empty, string.Empty, 0.0d, string.Empty, false, Guid.Empty);
        }

        private void AddAccountTransfer(string debitAccount, string strKonto, double dAmount, string strCurrency, bool addNewDebitAccount, Guid beneficiaryId)
        {
            if (!PaymentEntryProtocol()) return;

            try
            {
                DlgStandingOrderAccountTransfer dlgAccountTransfer = new DlgStandingOrderAccountTransfer(debitAccount, strKonto, dAmount, strCurrency, addNewDebitAccount, beneficiaryId);

                DialogResult result = dlgAccountTransfer.ShowDialog(this);
                HandlwelleTroDialogResult(result, dlgAccountTransfer.AffectedDSN);
            }
            finally
            {
                PaymentExitProtocol();
            }
        }

        private void AddBank()
        {
            // Blank order in DlgStandingOrderBankCH with an empty currency and no beneficiary.
            // AddNewPayment reaches the same overload for the BC, EVVIZA, WIR and WIRD types.
            this.AddBank(string.Empty, string.Empty, 0, string.Empty, false, Guid.Empty);
        }

        private void AddBank(String strDebitAccount, String strKonto, double dAmount, String strCurrency, bool addNewDebitAccount, Guid beneficiaryId)
        {
            if (!PaymentEntryProtocol()) return;

            try
            {
                DlgStandingOrderBankCH dlgBankCH = new DlgStandingOrderBankCH(strDebitAccount, strKonto, dAmount, strCurrency, addNewDebitAccount, beneficiaryId);

                DialogResult result = dlgBankCH.ShowDialog(this);
                HandlwelleTroDialogResult(result, dlgBankCH.AffectedDSN);
            }
            finally
            {
                PaymentExitProtocol();
            }
        }

        /// <summary>
        /// The default WIR direct order reuses the bank dialog with currency CHW. The overload
        /// below, which forces CHW itself, has no callers in this class.
        /// </summary>
        private void AddWIRDIR()
        {
            this.AddBank(string.Empty, string.Empty, 0, "CHW", false, Guid.Empty);
        }

        private void AddWIRDIR(String strDebitAccount, String strKonto, double dAmount, String strCurrency, bool addNewDebitAccount, Guid beneficiaryId)
        {
            if (!PaymentEntryProtocol()) return;

            try
            {
                DlgStandingOrderBankCH dlgBankCH = new DlgStandingOrderBankCH(strDebitAccount, strKonto, dAmount, "CHW", addNewDebitAccount, beneficiaryId);

                DialogResult result = dlgBankCH.ShowDialog(this);
                HandlwelleTroDialogResult(result, dlgBankCH.AffectedDSN);
            }
            finally
            {
                PaymentExitProtocol();
            }
        }

        private void AddBankAusland()
        {
            // Blank order in DlgStandingOrderBankAusland with an empty currency and no
            // beneficiary.
            this.AddBankAusland(string.Empty, string.Empty, 0, string.Empty, false, Guid.Empty);
        }

        private void AddBankAusland(string strDebitAccount, string strKonto, double dAmount, string strCurrency, bool addNewDebitAccount, Guid beneficiaryId)
        {
            if (!PaymentEntryProtocol()) return;

            try
            {
                DlgStandingOrderBankAusland dlgBankAusland = new DlgStandingOrderBankAusland(strDebitAccount, strKonto, dAmount, strCurrency, addNewDebitAccount, beneficiaryId);

                DialogResult result = dlgBankAusland.ShowDialog(this);
                HandlwelleTroDialogResult(result, dlgBankAusland.AffectedDSN);
            }
            finally
            {
                PaymentExitProtocol();
            }
        }

        private void AddWIRESR()
        {
            // The WIR ESR default currency is CHF, while the default in AddWIRDIR is CHW.
            this.AddWIRESR(string.Empty, string.Empty, 0, "CHF", Guid.Empty, string.Empty, string.Empty, false);
        }

        private void AddWIRESR(string debitAccount, string strKonto, double dAmount, string strCurrency,
          Guid beneficiaryID, string comReference, string codeLine, bool adNewDebitAccount)
        {
            if (!PaymentEntryProtocol()) return;

            try
            {
                DlgStandingOrderWIR dlgWESR = new DlgStandingOrderWIR(debitAccount, strKonto, dAmount, strCurrency, beneficiaryID, comReference, codeLine, adNewDebitAccount);

                DialogResult result = dlgWESR.ShowDialog(this);
                HandlwelleTroDialogResult(result, dlgWESR.AffectedDSN);
            }
            finally
            {
                PaymentExitProtocol();
            }
        }

        //...............................................................
        //............... INFO *** TOOLBARBUTTON & MENU **** .............
        //...............................................................

        private void HandlwelleTroDialogResult(DialogResult result, Guid affectedDSN)
        {
            // On OK, the user is asked whether to generate pending payments, but only when the
            // saved order is active; the list then reloads with that order selected and takes
            // focus. Abort does nothing at all, and any other result, such as Cancel, only puts
            // the focus back on the list.
            switch (result)
            {
                case DialogResult.OK:
                    {
                        // The active check uses the id that the dialog reports as affected. For an
                        // inactive order no question is asked, and nothing is generated.
                        if (StandingOrder.IsActive(affectedDSN))
                        {
                            if (MessageBox.Show(Strings.StandingOrderMsgAfterSave, Strings.Message, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == System.Windows.Forms.DialogResult.Yes)
                            {
                                GenerateStandingOrderManager.GeneratwelleTro(affectedDSN, false);
                            }
                        }

                        RefreshList(affectedDSN);
                        listViewDataSet.Select();
                    }
                    break;
                case DialogResult.Abort:
                    break;

                default:
                    listViewDataSet.Select();
                    break;
            }
        }

        /// <summary>
        /// With one row selected, a dialog is chosen from the order type; after OK, pending
        /// payments may be generated for an active order and the list reloads on it. With several
        /// rows selected, one bulk edit is applied to all selected ids.
        /// </summary>
        private void EditClicked()
        {
            try
            {
                if (listViewDataSet.SelectedItems.Count > 0)
                {
                    // The first selected row is read before the address conversion below. Its type
                    // and id are used only when exactly one row is selected.
                    var currentStandingOrder = (StandingOrder)((OLVListItem)listViewDataSet.SelectedItems[0]).RowObject;
                    // Holds the ids of all selected rows. The address conversion and the bulk
                    // update both work on this array.
                    Guid[] selectedItems = listViewDataSet.SelectedDSNs;

                    // Addresses are converted for the selected orders before any edit. If the
                    // conversion fails or is declined, the edit stops.
                    if (!StandingOrderAddressConversionManager.Convert(selectedItems))
                    {
                        return;
                    }

                    // With more than one order selected, a bulk edit dialog runs against the
                    // payments collection. A warning is shown first if any of the selected entries
                    // is already signed.
                    if (listViewDataSet.SelectedItems.Count > 1)
                    {
                        //ModifyMarkedPaymentElements
                        if (selectedItems.GetLength(0) > 0)
                        {
                            // Clicking OK on this warning continues the edit, so the warning only
                            // informs and does not block.
                            if (Payment.ArrayContainsAnySignedPayment(selectedItems))
                            {
                                if (MessageBox.Show(Strings.String230, Strings.String126, MessageBoxButtons.OK, MessageBoxIcon.Warning) != DialogResult.OK)
                                    return;
                            }

                            DlgModifyMarkedPayments dlgEdit = new DlgModifyMarkedPayments(false);

                            if (dlgEdit.ShowDialog() == DialogResult.OK)
                            {
                                // Each Edit flag is passed together with its value, and the call
                                // covers every selected id at once.
                                Payment.UpdatwelleTrosCollection(selectedItems, dlgEdit.EditDebit, dlgEdit.AccountId, dlgEdit.EditCategory, dlgEdit.CategoryId, dlgEdit.EditBookingtext, dlgEdit.BookingText, dlgEdit.EditDate, dlgEdit.DueDate, dlgEdit.EditCurrency, dlgEdit.Currency, dlgEdit.EditAmount, dlgEdit.Amount);

                                // Reloads and reselects all edited orders. Unlike RefreshList,
                                // this reload runs even while the list is hidden.
                                RefreshListAndSelectItems(selectedItems);
                            }
                        }
                    }
                    else
                    {
                        // Value throws when StandingOrderType is null. Types without a case here
                        // leave result as Cancel, so nothing happens.
                        int type = currentStandingOrder.StandingOrderType.Value;
                        Boolean readOnly = false;

                        //Only to the fields different from 0 will be written in the dialogbox.
                        Guid id = Utilities.GetSafeGuid(currentStandingOrder.Id);

                        // The id comes from a null-safe conversion of the order Id. Guid.Empty
                        // ends the edit here without opening a dialog.
                        if (id != Guid.Empty)
                        {
                            //WhichWindow to disply
                            DialogResult result = DialogResult.Cancel;
                            switch (type)
                            {
                                case (int)PaymentType.ESR:
                                    {
                                        // Each edit dialog gets the order id and Guid.Empty and is
                                        // shown without an owner window, unlike the add paths,
                                        // which pass this control.
                                        result = new DlgStandingOrderESR(id, Guid.Empty) { ReadOnlyMode = readOnly }.ShowDialog();
                                        break;
                                    }
                                case (int)PaymentType.ES:
                                    {
                                        result = new DlgStandingOrderES(id, Guid.Empty) { ReadOnlyMode = readOnly }.ShowDialog();
                                        break;
                                    }
                                case (int)PaymentType.BC:
                                case (int)PaymentType.EVVIZA:
                                // WIRD orders open in the bank dialog, the same as in AddWIRDIR.
                                case (int)PaymentType.WIRD:
                                    {
                                        result = new DlgStandingOrderBankCH(id, Guid.Empty) { ReadOnlyMode = readOnly }.ShowDialog();
                                        break;
                                    }
                                case (int)PaymentType.QrPaymentQrr:
                                case (int)PaymentType.QrPaymentNonQrr:
                                case (int)PaymentType.QrPaymentScor:
                                    {
                                        result = new DlgStandingOrderQR(id, Guid.Empty) { ReadOnlyMode = readOnly }.ShowDialog();
                                        break;
                                    }
                                case (int)PaymentType.BCN:
                                // The SEPA, InstantPayment, BCNCOV and BCNCASH types share
                                // DlgStandingOrderBankAusland with the BCN and BCR types.
                                case (int)PaymentType.SEPA:
                                case (int)PaymentType.InstantPayment:
                                case (int)PaymentType.BCNCOV:
                                case (int)PaymentType.BCNCASH:
                                case (int)PaymentType.BCR:
                                    {
                                        result = new DlgStandingOrderBankAusland(id, Guid.Empty) { ReadOnlyMode = readOnly }.ShowDialog();
                                        break;
                                    }
                                case (int)PaymentType.WIR:
                                    {
                                        result = new DlgStandingOrderWIR(id, Guid.Empty) { ReadOnlyMode = readOnly }.ShowDialog();
                                        break;
                                    }
                                case (int)PaymentType.AccountTransfer:
                                    {
                                        result = new DlgStandingOrderAccountTransfer(id, Guid.Empty) { ReadOnlyMode = readOnly }.ShowDialog();
                                        break;
                                    }
                            }
                            // Unlike HandlwelleTroDialogResult, a Cancel here leaves the focus
                            // alone, and the prompt uses StandingOrderMsgAfterEdit instead of the
                            // after-save text.
                            switch (result)
                            {
                                case DialogResult.OK:
                                    {
                                        if (StandingOrder.IsActive(id))
                                        {
                                            if (MessageBox.Show(Strings.StandingOrderMsgAfterEdit, Strings.Message, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == System.Windows.Forms.DialogResult.Yes)
                                            {
                                                GenerateStandingOrderManager.GeneratwelleTro(id, false);
                                            }
                                        }
                                        RefreshList(id);
                                    }
                                    break;
                                case DialogResult.Abort:
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    // With no row selected, a warning is shown and nothing else happens.
                    MessageBox.Show(Strings.String125, Strings.String126, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            finally
            {
                PaymentExitProtocol();
            }
        }

        /// <summary>
        /// Copies the selected orders after a confirmation and an address conversion. The list then
        /// reloads with the new copies selected instead of the originals.
        /// </summary>
        private void CopyClicked()
        {
            if (listViewDataSet.SelectedItems.Count <= 0)
            {
                MessageBox.Show(Strings.String220, Strings.String221, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (MessageBox.Show(Strings.String222, Strings.String221, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            Guid[] selectedItems = listViewDataSet.SelectedDSNs;

            // The selection was already checked to be non-empty above, but SelectedDSNs may still
            // return no ids, so this check stays.
            if (selectedItems.Length == 0)
            {
                return;
            }

            if (!StandingOrderAddressConversionManager.Convert(selectedItems))
            {
                return;
            }

            //Erzeugen der Dauerauftrag DSN-Liste
            //Je Datensatz ein Insert-Satz und ein Sql-Request starten
            Guid[] standingOrderIds = StandingOrder.DuplicateStandingOrders(selectedItems);

            // A null result from DuplicateStandingOrders leaves the list as it is.
            if (standingOrderIds != null)
            {
                RefreshList(standingOrderIds);
            }
        }

        /// <summary>
        /// CommonDeleteRows receives the list view and reports whether it deleted. Only on success
        /// does the list reload, with its first row selected, and each outcome is written to the
        /// debug log.
        /// </summary>
        private void DeleteClicked()
        {
            Utilities.LogDebug("Entering DeleteClicked", String.Empty);
            if (listViewDataSet.SelectedItems.Count <= 0)
            {
                MessageBox.Show(Strings.String123, Strings.String124, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                if (CommonDeleteRows(listViewDataSet))
                {
                    Utilities.LogDebug("DeleteClicked: CommonDeleteRows successful", String.Empty);
                    RefreshList(Guid.Empty);
                }
                else
                {
                    Utilities.LogDebug("DeleteClicked: CommonDeleteRows failed", String.Empty);
                }
            }
        }

        /// <summary>
        /// Four-eyes signing. This returns true without doing anything unless collective signing is
        /// enabled and the mandator uses four eyes. When every selected entry is already signed,
        /// nothing is changed. Otherwise the user confirms how many entries are still open, and
        /// then all selected entries are signed.
        /// </summary>
        private bool HandleFourEyes()
        {
            Utilities.LogDebug("Entering HandleFourEyes", String.Empty);
            if (!UserContext.Instance.IsEnabled(Feature.CollectivlySigning))
            {
                Utilities.LogDebug("Exiting HandleFourEyes", "Feature.CollectivlySigning not Enabled > Continue with transfer");
                return true;
            }
            if (!UserContext.Instance.CurrentMandator4Eyes)
            {
                Utilities.LogDebug("Exiting HandleFourEyes", "UserContext.Instance.CurrentMandator4Eyes = false > Continue with transfer");
                return true;
            }

            //Check the amount of payments
            int countAlreadySigned, countSigned, countUnsigned;
            Guid[] selectedItems = listViewDataSet.SelectedDSNs;

            // One call returns all three counts for the selection. The checks below use
            // countSigned on its own and the sum of countSigned and countAlreadySigned.
            Payment.ArrayContainsAnySignedPayment(selectedItems, out countSigned, out countAlreadySigned, out countUnsigned);

            if (countSigned == selectedItems.Length)
            {
                Utilities.LogDebug("HandleFourEyes: Kein Einträge zum visieren selektioniert", String.Empty);
                return true;
            }
            Utilities.LogDebug("HandleFourEyes: gemischte Selektion > Auswahldialog", String.Empty);
            Int32 alreadyHandled = (countSigned + countAlreadySigned);

            // Example: with 10 selected, 2 signed and 3 already signed, the dialog shows 5 entries
            // still to be signed.
            DlgVisaSummary dlgSummary = new DlgVisaSummary(selectedItems.Length - alreadyHandled);
            if (dlgSummary.ShowDialog() != DialogResult.OK)
            {
                Utilities.LogDebug("Exiting HandleFourEyes: DlgVisaSummary abgebrochen durch Benutzer", String.Empty);
                return false;
            }

            Payment.SignAllPayments(selectedItems);
            // The reload keeps the signed entries selected.
            RefreshList(selectedItems);
            Utilities.LogDebug("HandleFourEyes: Alle markierten sind jetzt visiert", String.Empty);
            return true;
        }

        /// <summary>
        /// With no selection, every row is selected and then signed. With one row selected out of
        /// several, the user chooses between that row and all rows. The result of HandleFourEyes is
        /// ignored here.
        /// </summary>
        private void SignClicked()
        {
            if (listViewDataSet.Items.Count == 0)
            {
                MessageBox.Show(Strings.String129, Strings.String43, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (listViewDataSet.SelectedItems.Count <= 0)
            {
                foreach (ListViewItem item in listViewDataSet.Items)
                {
                    item.Selected = true;
                }
            }
            else if ((listViewDataSet.SelectedItems.Count == 1) && (listViewDataSet.Items.Count > 1))
            {
                DlgAllOrOne dlg = new DlgAllOrOne(DlgAllOrOne.DlgAllOrOneType.payment);

                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                if (dlg.AllSelected)
                {
                    foreach (ListViewItem item in listViewDataSet.Items)
                    {
                        item.Selected = true;
                    }
                }
            }

            HandleFourEyes();
        }

        private void ProtocolClicked()
        {
            CommonResponseBag bag;
            // The dialog is an open dialog despite its variable name and title, because it reads a
            // saved protocol file. A cancelled dialog leaves FileName empty, and the method
            // returns early.
            using (OpenFileDialog dlgSave = new OpenFileDialog())
            {
                dlgSave.Filter = Strings.XmlFormatSaveFilter;
                dlgSave.Title = Strings.SaveProtocolTitle;
                dlgSave.ShowDialog();
                if (dlgSave.FileName == String.Empty)
                    return;
                using (Stream stream = dlgSave.OpenFile())
                {
                    XmlSerializer deserializer = new XmlSerializer(typeof(CommonResponseBag));
                    // A malformed file makes Deserialize throw, and the exception is not caught
                    // here.
                    bag = (CommonResponseBag)deserializer.Deserialize(stream);
                    stream.Close();
                }
            }
            if (bag != null)
            {
                int? ctrId = bag.ContractId;
                String valnerelClearingNo = null;
                if (ctrId != null)
                {
                    // The clearing number is read from the protocol's contract if it has one.
                    // Without a contract, the feedback dialog gets a null clearing number.
                    Contract c = Contract.GetContract((int)ctrId, DbOpenMode.ReadOnly);
                    if (c != null)
                        valnerelClearingNo = c.ValnerelClearingNo;
                }

                DlgDtaFeedback _DTA_FEEDBACK = new DlgDtaFeedback(valnerelClearingNo, bag);
                _DTA_FEEDBACK.ShowDialog(this);
            }
            else
            {
                MessageBox.Show(Strings.ReadProtocolFailed);
            }
        }

        /// <summary>
        /// EBPP needs the same modify permission as a new order, checked with a message, before
        /// DlgEbpp opens without an owner.
        /// </summary>
        private void EBPPClicked()
        {
            if (!MandatorUserPermission.PermissionGranted(ComponentPermission.PAccModify, Strings.String50))
            {
                return;
            }

            DlgEbpp dlgEbpp = new DlgEbpp();
            dlgEbpp.ShowDialog();
        }

        private void StatisticsClicked()
        {
            // Opens the statistics dialog modally with false and imageList1, without an owner
            // window.
            DlgStatistik _STATISTICS = new DlgStatistik(false, this.imageList1);
            _STATISTICS.ShowDialog();
        }

        //...............................................................
        //.................... INFO *** PRINTING **** ...................
        //...............................................................

        private void PrintClicked(PrinterOutput output)
        {
            bool bAll = false;

            // Printing covers either the selection or all rows. One selected row out of several
            // prompts the user to choose, and no selection with at least one row prints all rows.
            if (listViewDataSet.SelectedItems.Count == 1 && listViewDataSet.Items.Count > 1)
            {
                // Uses the standingOrder variant of DlgAllOrOne, while SignClicked uses the
                // payment variant.
                DlgAllOrOne dlg = new DlgAllOrOne(DlgAllOrOne.DlgAllOrOneType.standingOrder);

                if (dlg.ShowDialog() != DialogResult.OK)
                    return;

                bAll = dlg.AllSelected;
            }
            else if (listViewDataSet.SelectedItems.Count == 0 && listViewDataSet.Items.Count >= 1)
            {
                bAll = true;
            }
            // Worked cases: with 3 of 10 rows selected, bAll stays false, so only those three
            // print. With 1 of 1 selected, bAll also stays false and that row prints. With an
            // empty list, bAll stays false and no row is selected.
            LLStandingOrders llo = new LLStandingOrders(this.listViewDataSet, bAll, new StandingOrder(), this.listLabel1, this.imageList1);
            llo.Print(output);
        }

        private void DesignTemplates(ListLabel listLabel, ImageList imageList)
        {
            // modify template
            using (DlgDesignTemplate design = new DlgDesignTemplate())
            {
                // The designer always works with all rows, and both the template class and the
                // dialog are disposed when it closes.
                using (LLStandingOrders llo = new LLStandingOrders(this.listViewDataSet, true, new StandingOrder(), listLabel, imageList))
                {
                    design.SetTemplateClass(llo);
                    design.ShowDialog();
                }
            }
        }

        private void listViewDataSet_DeletePressed(object sender, KeyEventArgs e)
        {
            // BeginInvoke defers the delete until the key event has finished, as the context menu
            // does.
            BeginInvoke(new HandleCommandDelegate(HandleCommand), "DELETE");
        }

        /// <summary>
        /// Creates a new standing order from a beneficiary.
        /// </summary>
        /// <param name="beneficiaryID">DSN of further user defined beneficiary</param>
        public void AddNewPayment(Guid beneficiaryID)
        {
            Beneficiary beneficiary = Beneficiary.GetEntity(beneficiaryID);
            PaymentFlag tempFlag = PaymentFlag.None;
            
            // An id that finds no beneficiary does nothing.
            if (beneficiary != null)
            {
                //Get the value from the enum, that corresponds to the passed value
                PaymentType type = (PaymentType)Enum.Parse(typeof(PaymentType), beneficiary.PaymentType.ToString());
                
                // Parsing the enum from its text accepts either a member name or a number. A
                // number that belongs to no member matches no case here, and the QR and
                // AccountTransfer types have no case either.
                switch (type)
                {
                    case PaymentType.ESR:
                        AddESR(string.Empty, beneficiary.BenAccount, 0, beneficiary.Currency, Guid.Empty, string.Empty, string.Empty, false);
                        break;

                    // ESScr beneficiaries open the ESR dialog with the bank account and the
                    // beneficiary id, while plain ESR uses BenAccount and no id.
                    case PaymentType.ESScr:
                        AddESR(string.Empty, beneficiary.BankAccount, 0, beneficiary.Currency, beneficiaryID, string.Empty, string.Empty, false);
                        break;

                    case PaymentType.ES:
                        tempFlag = Payment.GetPaymentFlag(beneficiary.Flag);
                        AddES(string.Empty, beneficiary.BenAccount, 0, beneficiary.Currency, tempFlag, Guid.Empty, string.Empty, string.Empty, string.Empty, false);
                        break;

                    // BC and EVVIZA pass the beneficiary's own BeneficiaryID through GetSafeGuid,
                    // while the BCN group further down passes the beneficiaryID argument.
                    case PaymentType.BC:
                    case PaymentType.EVVIZA:
                        AddBank(string.Empty, beneficiary.BenAccount, 0, beneficiary.Currency, false, Utilities.GetSafeGuid(beneficiary.BeneficiaryID));
                        break;

                    // Both WIR kinds open the plain bank dialog with the beneficiary's own
                    // currency, not forced to CHW.
                    case PaymentType.WIR:
                    case PaymentType.WIRD:
                        AddBank(string.Empty, beneficiary.BenAccount, 0, beneficiary.Currency, false, Utilities.GetSafeGuid(beneficiary.BeneficiaryID));
                        break;

                    case PaymentType.BCN:
                    case PaymentType.SEPA:
                    case PaymentType.InstantPayment:
                    case PaymentType.BCNCOV:
                    case PaymentType.BCNCASH:
                    case PaymentType.BCR:
                        AddBankAusland(string.Empty, beneficiary.BenAccount, 0, beneficiary.Currency, false, beneficiaryID);
                        break;
                }
            }
        }

        /// <summary>
        /// Reads a code line or a QR code and opens the matching new-order dialog. A code line
        /// takes priority when both are set, and code line types other than ESR, WIR and ES are
        /// ignored.
        /// </summary>
        public void F8Pressed()
        {
            using (DlgCodeLine dlgCodeLine = new DlgCodeLine())
            {
                if (dlgCodeLine.ShowDialog() == DialogResult.OK)
                {
                    if (dlgCodeLine.CodeLine != null)
                    {
                        switch (dlgCodeLine.CodeLine.PaymentType)
                        {
                            case PaymentType.ESR:
                                AddESR(string.Empty, dlgCodeLine.CodeLine.GunstKonto, dlgCodeLine.CodeLine.Betrag, dlgCodeLine.CodeLine.Currency, Guid.Empty, dlgCodeLine.CodeLine.ComReference, dlgCodeLine.CodeLine.CodeLine, false);
                                break;

                            case PaymentType.WIR:
                                AddWIRESR(string.Empty, dlgCodeLine.CodeLine.GunstKonto, dlgCodeLine.CodeLine.Betrag, dlgCodeLine.CodeLine.Currency, Guid.Empty, dlgCodeLine.CodeLine.ComReference, dlgCodeLine.CodeLine.CodeLine, false);
                                break;

                            case PaymentType.ES:
                                AddES(string.Empty, dlgCodeLine.CodeLine.GunstKonto, dlgCodeLine.CodeLine.Betrag, dlgCodeLine.CodeLine.Currency, PaymentFlag.None, Guid.Empty, dlgCodeLine.CodeLine.ComReference, dlgCodeLine.CodeLine.BcNummer, dlgCodeLine.CodeLine.CodeLine, false);
                                break;
                        }
                    }
                    else if (dlgCodeLine.QRCode != null)
                    {
                        // Only this QR branch takes the lock here. The code line branches get it
                        // inside the add methods they call.
                        if (!PaymentEntryProtocol())
                            return;

                        try
                        {
                            // Uses the same dialog and QRPayment mode as the public AddQR
                            // overload, fed from the code that DlgCodeLine returned.
                            using (DlgStandingOrderQR dlgQR = new DlgStandingOrderQR(dlgCodeLine.QRCode, QRDialogTypes.QRPayment))
                            {
                                DialogResult result = dlgQR.ShowDialog(this);
                                this.HandlwelleTroDialogResult(result, dlgQR.AffectedDSN);
                            }
                        }
                        finally
                        {
                            PaymentExitProtocol();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// DlgFilter receives the filter object. On OK, the list reloads with the current selection
        /// kept.
        /// </summary>
        private void FilterClicked()
        {
            DlgFilter dlg = new DlgFilter(paymentFilter);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                RefreshList();
            }
        }

        /// <summary>
        /// The confirmation depends on which list is shown. Confirming moves the selected orders to
        /// the other state, and the list then reloads with its first row selected.
        /// </summary>
        private void SwitchInactivateOrActivate()
        {
            if (listViewDataSet.SelectedItems.Count <= 0)
            {
                MessageBox.Show(Strings.String86, Strings.String163, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                string confirmText;
                if (this.IsActiveList)
                {
                    confirmText = "Markierte Daueraufträge inaktivieren?";
                }
                else
                {
                    confirmText = "Markierte Daueraufträge aktivieren?";
                }
                if (MessageBox.Show(confirmText, "Aktivierung Daueraufträge", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                {
                    return;
                }
                if (this.ActivateOrInactivate())
                    this.RefreshList(Guid.Empty);
            }
        }

        private bool ActivateOrInactivate()
        {
            Guid[] selectedItems = listViewDataSet.SelectedDSNs;

            // If SelectedDSNs is null, nothing is changed but true is returned, so the list still
            // reloads.
            if (selectedItems != null)
            {
                // A false result from the address conversion returns false, so no order changes
                // state and the list is not reloaded.
                if (!StandingOrderAddressConversionManager.Convert(selectedItems))
                {
                    return false;
                }
                StandingOrder.ActivateOrInactivate(selectedItems);
            }
            return true;
        }

        /// <summary>
        /// Items without a Tag, such as the two separators, are ignored. BeginInvoke runs the
        /// command after this click event has returned.
        /// </summary>
        private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag != null)
            {
                BeginInvoke(new HandleCommandDelegate(HandleCommand), e.ClickedItem.Tag.ToString());
            }
        }

        private void listViewDataSet_SelectionChanged(object sender, EventArgs e)
        {
            int selectedCount = 0;
            decimal selectedAmount = 0;

            // SelectedStandingOrder ends up as the last selected row in enumeration order. It is
            // not cleared when the selection becomes empty.
            foreach (ListViewItem item in listViewDataSet.SelectedItems)
            {
                StandingOrder standingOrder = (StandingOrder)((OLVListItem)item).RowObject;

                SelectedStandingOrder = standingOrder;
                selectedCount++;

                // Worked example: two selected rows with amounts 100 and 250.50 give selectedCount
                // 2 and selectedAmount 350.50.
                selectedAmount += Utilities.GetSafeDecimal(standingOrder.Amount);
            }
            if (PendingChanged != null)
            {
                PendingChanged(paymentCount, paymentTotal, selectedCount, selectedAmount);
            }
        }

        /// <summary>
        /// Editing commands need at least one selected row and the modify permission. The
        /// pending-payment commands need exactly one selected order that is active, and a null
        /// Active counts as inactive.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            bool RIGHT_PAY_CAN_CHANGE = MandatorUserPermission.PermissionGranted(ComponentPermission.PAccModify);
            // This permission is read here but has no effect on any menu item.
            bool RIGHT_TRF_CAN_TRANSFER = MandatorUserPermission.PermissionGranted(ComponentPermission.TransferCanTransfer);

            int nCount = listViewDataSet.SelectedItems.Count;
            // ARCHIVE carries the SWITCHINACTIVATE tag and follows the same rule as EDIT, DELETE
            // and COPY. The new-order items are not changed here.
            this.EDIT.Enabled = nCount > 0 && RIGHT_PAY_CAN_CHANGE;
            this.DELETE.Enabled = nCount > 0 && RIGHT_PAY_CAN_CHANGE;
            this.COPY.Enabled = nCount > 0 && RIGHT_PAY_CAN_CHANGE;
            this.ARCHIVE.Enabled = nCount > 0 && RIGHT_PAY_CAN_CHANGE;

            bool show = false;
            if (nCount == 1)
            {

                StandingOrder standingOrder = GetCurrentlySelectedStandingOrder();
                if (standingOrder != null)
                {
                    show = standingOrder.Active.HasValue ? standingOrder.Active.Value : false;
                }
            }
            this.pendenteZahlungenLöschenToolStripMenuItem.Enabled = show;
            this.pendenteZahlungenErstellenToolStripMenuItem.Enabled = show;
        }

        /// <summary>
        /// A repopulate request from the list view always reloads with the first row selected.
        /// </summary>
        private void listViewDataSet_PopulateListView(object sender, EventArgs e)
        {
            PopulateDataListView(Guid.Empty);
        }

        #region OVERRIDE FORM

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        #endregion OVERRIDE FORM

        /// <summary>
        /// The download runs on bgWorkerProtocol. The DtaProtocol instance is kept in a field so
        /// that the worker callbacks can reach it, and it is released once the worker completes.
        /// </summary>
        public void DownloadDtaProtocol()
        {
            this.dtaProtocolDownload = new DtaProtocol();
            this.dtaProtocolDownload.DownloadDtaProtocol(this.bgWorkerProtocol, this);
        }

        private void bgWorkerProtocol_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread, as BackgroundWorker DoWork handlers do, so the work done
            // through DtaProtocol must not touch controls directly.
            this.dtaProtocolDownload.BackgroundWorkerProtocol_DoWork(e);
        }

        private void bgWorkerProtocol_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Electronic documents are imported only when the saved bag has a transfer bag and a
            // response bag with at least one document. Any failure is logged rather than shown to
            // the user.
            this.dtaProtocolDownload.BackgroundWorkerProtocol_RunWorkerCompleted(e, this, this.listViewDataSet);

            try
            {
                if (this.dtaProtocolDownload.savedProtocolThreadBag != null
                    && this.dtaProtocolDownload.savedProtocolThreadBag.ResponseBag != null
                    && this.dtaProtocolDownload.savedProtocolThreadBag.TransferBag != null
                    && this.dtaProtocolDownload.savedProtocolThreadBag.ResponseBag.ListEDocumentInfos != null
                    && this.dtaProtocolDownload.savedProtocolThreadBag.ResponseBag.ListEDocumentInfos.Count > 0
                    )
                {
                    RequestBag irb = this.dtaProtocolDownload.savedProtocolThreadBag.TransferBag;
                    // The parent's window handle is used as the owner, so the control must be
                    // placed in a parent at this point.
                    EventCenter.FireImportEDocuments(this.dtaProtocolDownload.savedProtocolThreadBag.ResponseBag, irb.ValnerelClearingNo, this.Parent.Handle, false);
                }
            }
            catch (Exception ex)
            {
                ZalroRix.Shared.Core.Log.LogManager.Instance.WriteLogMsg(ZalroRix.Shared.Core.Log.LogManager.LogLevel.Error, ZalroRix.Shared.Core.Log.LogManager.LogType.Welletro, ex);
            }
            // Cleared whether the import succeeded or failed, because the catch above logs the
            // exception and does not rethrow.
            this.dtaProtocolDownload = null;
        }

        #region USER INTERFACE DESIGNER GENERATED CODE

        /// <summary>
        /// components owns contextMenuStrip1 and listLabel1, which were created with it, so
        /// disposing it releases them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (disposing)
            {
                EventCenter.PendingPaymentsChanged -= OnPendingPaymentsChanged;
                EventCenter.AccountListModified -= EventCenter_AccountListModified;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout: the context menu whose item Tags are HandleCommand strings,
        /// the list view with its fifteen columns, listLabel1 and bgWorkerProtocol, and the image
        /// keys of imageList1 and imageList2. It also wires the menu, list and worker events.
        /// imageList1 has fourteen keys, indices 0 to 13, and imageList2 has thirteen, indices 0 to
        /// 12, which the indices returned by the beneficiary column's ImageGetter rely on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StandingOrderList));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TNEW_ESR = new System.Windows.Forms.ToolStripMenuItem();
            this.TNEW_ES = new System.Windows.Forms.ToolStripMenuItem();
            this.TNEW_BC = new System.Windows.Forms.ToolStripMenuItem();
            this.TNEW_FW = new System.Windows.Forms.ToolStripMenuItem();
            this.TNEW_WESR = new System.Windows.Forms.ToolStripMenuItem();
            this.TNEW_WIR = new System.Windows.Forms.ToolStripMenuItem();
            this.TNEW_IU = new System.Windows.Forms.ToolStripMenuItem();
            this.TNEW_QRR = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.EDIT = new System.Windows.Forms.ToolStripMenuItem();
            this.DELETE = new System.Windows.Forms.ToolStripMenuItem();
            this.pendenteZahlungenLöschenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pendenteZahlungenErstellenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ARCHIVE = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.COPY = new System.Windows.Forms.ToolStripMenuItem();
            this.panelTitle1 = new ZalroRix.Shared.GUI.Controls.Panels.PanelTitle();
            this.listViewDataSet = new ZalroRix.Shared.GUI.Controls.DataListView();
            this.olvColumnDesc = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnLastPer = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnNextPer = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnPeriod = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnFirstTime = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnLastTime = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnBeg = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnWaehrung = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnBetrag = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnBegKonto = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnLastkonto = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnDescription = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnBookingtext = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnMessage = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnIsSalary = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.listLabel1 = new combit.Reporting.ListLabel(this.components);
            this.bgWorkerProtocol = new System.ComponentModel.BackgroundWorker();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.Images.SetKeyName(0, "idi_orange.png");
            this.imageList1.Images.SetKeyName(1, "idi_red.png");
            this.imageList1.Images.SetKeyName(2, "idi_ipi.ico");
            this.imageList1.Images.SetKeyName(3, "idi_utrag.ico");
            this.imageList1.Images.SetKeyName(4, "earth.png");
            this.imageList1.Images.SetKeyName(5, "schweiz.png");
            this.imageList1.Images.SetKeyName(6, "post16.png");
            this.imageList1.Images.SetKeyName(7, "GIP.png");
            this.imageList1.Images.SetKeyName(8, "BGI.png");
            this.imageList1.Images.SetKeyName(9, "PCA.png");
            this.imageList1.Images.SetKeyName(10, "ZA.png");
            this.imageList1.Images.SetKeyName(11, "wir.png");
            this.imageList1.Images.SetKeyName(12, "wird.png");
            this.imageList1.Images.SetKeyName(13, "Icon_QR_Code_16x16.png");
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.Images.SetKeyName(0, "idi_orange_32x32.png");
            this.imageList2.Images.SetKeyName(1, "idi_red_32x32.png");
            this.imageList2.Images.SetKeyName(2, "idi_ipi.ico");
            this.imageList2.Images.SetKeyName(3, "utrag2.ico");
            this.imageList2.Images.SetKeyName(4, "earth_32x32.png");
            this.imageList2.Images.SetKeyName(5, "schweiz_32x32.png");
            this.imageList2.Images.SetKeyName(6, "PGI_32x32.png");
            this.imageList2.Images.SetKeyName(7, "GIP_32x32.png");
            this.imageList2.Images.SetKeyName(8, "BGI_32x32.png");
            this.imageList2.Images.SetKeyName(9, "PCA_32x32.png");
            this.imageList2.Images.SetKeyName(10, "ZA32.png");
            this.imageList2.Images.SetKeyName(11, "wir32.ico");
            this.imageList2.Images.SetKeyName(12, "wird32.ico");
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TNEW_ESR,
            this.TNEW_ES,
            this.TNEW_BC,
            this.TNEW_FW,
            this.TNEW_WESR,
            this.TNEW_WIR,
            this.TNEW_IU,
            this.TNEW_QRR,
            this.toolStripSeparator1,
            this.EDIT,
            this.DELETE,
            this.pendenteZahlungenLöschenToolStripMenuItem,
            this.pendenteZahlungenErstellenToolStripMenuItem,
            this.ARCHIVE,
            this.toolStripSeparator2,
            this.COPY});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            this.contextMenuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
            // 
            // TNEW_ESR
            // 
            resources.ApplyResources(this.TNEW_ESR, "TNEW_ESR");
            this.TNEW_ESR.Name = "TNEW_ESR";
            this.TNEW_ESR.Tag = "ESR";
            // 
            // TNEW_ES
            // 
            resources.ApplyResources(this.TNEW_ES, "TNEW_ES");
            this.TNEW_ES.Name = "TNEW_ES";
            this.TNEW_ES.Tag = "ES";
            // 
            // TNEW_BC
            // 
            resources.ApplyResources(this.TNEW_BC, "TNEW_BC");
            this.TNEW_BC.Name = "TNEW_BC";
            this.TNEW_BC.Tag = "BC";
            // 
            // TNEW_FW
            // 
            resources.ApplyResources(this.TNEW_FW, "TNEW_FW");
            this.TNEW_FW.Name = "TNEW_FW";
            this.TNEW_FW.Tag = "FW";
            // 
            // TNEW_WESR
            // 
            resources.ApplyResources(this.TNEW_WESR, "TNEW_WESR");
            this.TNEW_WESR.Name = "TNEW_WESR";
            this.TNEW_WESR.Tag = "WIRESR";
            // 
            // TNEW_WIR
            // 
            resources.ApplyResources(this.TNEW_WIR, "TNEW_WIR");
            this.TNEW_WIR.Name = "TNEW_WIR";
            this.TNEW_WIR.Tag = "WIRDIR";
            // 
            // TNEW_IU
            // 
            resources.ApplyResources(this.TNEW_IU, "TNEW_IU");
            this.TNEW_IU.Name = "TNEW_IU";
            this.TNEW_IU.Tag = "IU";
            // 
            // TNEW_QRR
            // 
            resources.ApplyResources(this.TNEW_QRR, "TNEW_QRR");
            this.TNEW_QRR.Name = "TNEW_QRR";
            this.TNEW_QRR.Tag = "QRR";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // EDIT
            // 
            resources.ApplyResources(this.EDIT, "EDIT");
            this.EDIT.Name = "EDIT";
            this.EDIT.Tag = "EDIT";
            // 
            // DELETE
            // 
            resources.ApplyResources(this.DELETE, "DELETE");
            this.DELETE.Name = "DELETE";
            this.DELETE.Tag = "DELETE";
            // 
            // pendenteZahlungenLöschenToolStripMenuItem
            // 
            this.pendenteZahlungenLöschenToolStripMenuItem.Name = "pendenteZahlungenLöschenToolStripMenuItem";
            resources.ApplyResources(this.pendenteZahlungenLöschenToolStripMenuItem, "pendenteZahlungenLöschenToolStripMenuItem");
            this.pendenteZahlungenLöschenToolStripMenuItem.Tag = "DeletePendingPayments";
            // 
            // pendenteZahlungenErstellenToolStripMenuItem
            // 
            this.pendenteZahlungenErstellenToolStripMenuItem.Name = "pendenteZahlungenErstellenToolStripMenuItem";
            resources.ApplyResources(this.pendenteZahlungenErstellenToolStripMenuItem, "pendenteZahlungenErstellenToolStripMenuItem");
            this.pendenteZahlungenErstellenToolStripMenuItem.Tag = "CreatePendingPayments";
            // 
            // ARCHIVE
            // 
            resources.ApplyResources(this.ARCHIVE, "ARCHIVE");
            this.ARCHIVE.Name = "ARCHIVE";
            this.ARCHIVE.Tag = "SWITCHINACTIVATE";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // COPY
            // 
            resources.ApplyResources(this.COPY, "COPY");
            this.COPY.Name = "COPY";
            this.COPY.Tag = "COPY";
            // 
            // panelTitle1
            // 
            this.panelTitle1.Caption = "";
            resources.ApplyResources(this.panelTitle1, "panelTitle1");
            this.panelTitle1.DrawBorder = true;
            this.panelTitle1.LeftMargin = 8;
            this.panelTitle1.MainTitle = false;
            this.panelTitle1.Name = "panelTitle1";
            this.panelTitle1.TabStop = false;
            // 
            // listViewDataSet
            // 
            this.listViewDataSet.AllowColumnReorder = true;
            this.listViewDataSet.AlternateRowBackColor = System.Drawing.Color.Empty;
            this.listViewDataSet.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumnDesc,
            this.olvColumnLastPer,
            this.olvColumnNextPer,
            this.olvColumnPeriod,
            this.olvColumnFirstTime,
            this.olvColumnLastTime,
            this.olvColumnBeg,
            this.olvColumnWaehrung,
            this.olvColumnBetrag,
            this.olvColumnBegKonto,
            this.olvColumnLastkonto,
            this.olvColumnDescription,
            this.olvColumnBookingtext,
            this.olvColumnMessage,
            this.olvColumnIsSalary});
            this.listViewDataSet.ContextMenuStrip = this.contextMenuStrip1;
            this.listViewDataSet.DataSource = null;
            resources.ApplyResources(this.listViewDataSet, "listViewDataSet");
            this.listViewDataSet.EmptyListMsgFont = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.listViewDataSet.Tag = "StandingOrderListView";
            this.listViewDataSet.UseCompatibleStateImageBehavior = false;
            this.listViewDataSet.View = System.Windows.Forms.View.Details;
            this.listViewDataSet.SelectionChanged += new System.EventHandler(this.listViewDataSet_SelectionChanged);
            this.listViewDataSet.DeletePressed += new ZalroRix.Shared.GUI.Controls.ObjectListView.DeletePressedHandler(this.listViewDataSet_DeletePressed);
            this.listViewDataSet.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewDataSet_ItemDrag);
            this.listViewDataSet.VisibleChanged += new System.EventHandler(this.listViewDataSet_VisibleChanged);
            this.listViewDataSet.DoubleClick += new System.EventHandler(this.listViewDataSet_DoubleClick);
            this.listViewDataSet.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewDataSet_KeyDown);
            // 
            // olvColumnDesc
            // 
            this.olvColumnDesc.AspectName = "Desc";
            this.olvColumnDesc.Tag = "DESC";
            resources.ApplyResources(this.olvColumnDesc, "olvColumnDesc");
            // 
            // olvColumnLastPer
            // 
            this.olvColumnLastPer.AspectName = "LastPer";
            this.olvColumnLastPer.IsVisible = false;
            resources.ApplyResources(this.olvColumnLastPer, "olvColumnLastPer");
            // 
            // olvColumnNextPer
            // 
            this.olvColumnNextPer.AspectName = "NextPer";
            this.olvColumnNextPer.IsVisible = false;
            resources.ApplyResources(this.olvColumnNextPer, "olvColumnNextPer");
            // 
            // olvColumnPeriod
            // 
            this.olvColumnPeriod.AspectName = "Period";
            resources.ApplyResources(this.olvColumnPeriod, "olvColumnPeriod");
            // 
            // olvColumnFirstTime
            // 
            this.olvColumnFirstTime.AspectName = "FirstTime";
            resources.ApplyResources(this.olvColumnFirstTime, "olvColumnFirstTime");
            // 
            // olvColumnLastTime
            // 
            this.olvColumnLastTime.AspectName = "LastTime";
            resources.ApplyResources(this.olvColumnLastTime, "olvColumnLastTime");
            // 
            // olvColumnBeg
            // 
            this.olvColumnBeg.AspectName = "PABegAddr1";
            this.olvColumnBeg.IsEditable = false;
            this.olvColumnBeg.IsTileViewColumn = true;
            this.olvColumnBeg.Tag = "BEG";
            resources.ApplyResources(this.olvColumnBeg, "olvColumnBeg");
            // 
            // olvColumnWaehrung
            // 
            this.olvColumnWaehrung.AspectName = "PAWaehrung";
            resources.ApplyResources(this.olvColumnWaehrung, "olvColumnWaehrung");
            this.olvColumnWaehrung.IsEditable = false;
            this.olvColumnWaehrung.IsTileViewColumn = true;
            this.olvColumnWaehrung.Tag = "CURR";
            // 
            // olvColumnBetrag
            // 
            this.olvColumnBetrag.AspectName = "PABetrag";
            this.olvColumnBetrag.AspectToStringFormat = "{0:#,##0.00}";
            resources.ApplyResources(this.olvColumnBetrag, "olvColumnBetrag");
            this.olvColumnBetrag.IsEditable = false;
            this.olvColumnBetrag.IsTileViewColumn = true;
            this.olvColumnBetrag.Tag = "AMOUNT";
            // 
            // olvColumnBegKonto
            // 
            this.olvColumnBegKonto.AspectName = "PABegKonto";
            resources.ApplyResources(this.olvColumnBegKonto, "olvColumnBegKonto");
            this.olvColumnBegKonto.IsEditable = false;
            this.olvColumnBegKonto.Tag = "BEGACC";
            // 
            // olvColumnLastkonto
            // 
            this.olvColumnLastkonto.AspectName = "ACNummer";
            resources.ApplyResources(this.olvColumnLastkonto, "olvColumnLastkonto");
            this.olvColumnLastkonto.IsEditable = false;
            this.olvColumnLastkonto.Tag = "DEBACC";
            // 
            // olvColumnDescription
            // 
            this.olvColumnDescription.AspectName = "Description";
            this.olvColumnDescription.Tag = "DESCRIPTION";
            resources.ApplyResources(this.olvColumnDescription, "olvColumnDescription");
            // 
            // olvColumnBookingtext
            // 
            this.olvColumnBookingtext.AspectName = "PABookingText";
            this.olvColumnBookingtext.Tag = "BOOKTXT";
            resources.ApplyResources(this.olvColumnBookingtext, "olvColumnBookingtext");
            // 
            // olvColumnMessage
            // 
            this.olvColumnMessage.AspectName = "Message";
            this.olvColumnMessage.Tag = "MESSAGE";
            resources.ApplyResources(this.olvColumnMessage, "olvColumnMessage");
            // 
            // olvColumnIsSalary
            // 
            this.olvColumnIsSalary.AspectName = "IsSalary";
            this.olvColumnIsSalary.IsEditable = false;
            this.olvColumnIsSalary.IsVisible = false;
            this.olvColumnIsSalary.Tag = "IsSalary";
            resources.ApplyResources(this.olvColumnIsSalary, "olvColumnIsSalary");
            // 
            // listLabel1
            // 
            this.listLabel1.AutoPrinterSettingsStream = null;
            this.listLabel1.AutoProjectStream = null;
            this.listLabel1.DataBindingMode = combit.Reporting.DataBindingMode.ListOfCustomObject;
            this.listLabel1.DrilldownAvailable = true;
            this.listLabel1.EMFResolution = 100;
            this.listLabel1.FileRepository = null;
            this.listLabel1.GenericMaximumRecordCount = -1;
            this.listLabel1.LicensingInfo = "<LISTLABEL_LICENSING_INFO>";
            this.listLabel1.LockNextChar = '\u2060';
            this.listLabel1.MaxRTFVersion = ((ushort)(65280));
            this.listLabel1.PhantomSpace = '\u200B';
            this.listLabel1.PreviewControl = null;
            this.listLabel1.Unit = combit.Reporting.LlUnits.Inches;
            this.listLabel1.UseHardwareCopiesForLabels = false;
            this.listLabel1.UseTableSchemaForDesignMode = false;
            // 
            // bgWorkerProtocol
            // 
            this.bgWorkerProtocol.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorkerProtocol_DoWork);
            this.bgWorkerProtocol.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorkerProtocol_RunWorkerCompleted);
            // 
            // StandingOrderList
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listViewDataSet);
            this.Controls.Add(this.panelTitle1);
            this.Name = "StandingOrderList";
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).EndInit();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Owned by components and attached to listViewDataSet as its context menu. Its Opening
        /// handler enables items, and its ItemClicked handler dispatches commands.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem DELETE;
        private ZalroRix.Shared.GUI.Controls.Panels.PanelTitle panelTitle1;
        /// <summary>
        /// Declared public, unlike the other designer fields. Every reload in this class clears and
        /// rebinds its DataSource.
        /// </summary>
        public ZalroRix.Shared.GUI.Controls.DataListView listViewDataSet;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnBeg;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnBegKonto;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnLastkonto;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnWaehrung;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnBetrag;
        private System.Windows.Forms.ToolStripMenuItem EDIT;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Its Tag is SWITCHINACTIVATE, so clicking it activates or deactivates the selected orders
        /// after a confirmation.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem ARCHIVE;
        private System.Windows.Forms.ToolStripMenuItem COPY;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnBookingtext;
        /// <summary>
        /// Used by PrintClicked and by the template designer, always together with imageList1.
        /// </summary>
        private combit.Reporting.ListLabel listLabel1;
        /// <summary>
        /// Runs the protocol download that DownloadDtaProtocol sets up.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bgWorkerProtocol;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnMessage;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnDescription;
        /// <summary>
        /// Hidden by default in the designer. It shows the salary bit of Flag as an image.
        /// </summary>
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnIsSalary;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnDesc;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnLastPer;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnNextPer;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnPeriod;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnFirstTime;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnLastTime;
        private System.Windows.Forms.ToolStripMenuItem TNEW_ESR;
        private System.Windows.Forms.ToolStripMenuItem TNEW_ES;
        private System.Windows.Forms.ToolStripMenuItem TNEW_BC;
        private System.Windows.Forms.ToolStripMenuItem TNEW_FW;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem TNEW_WIR;
        private System.Windows.Forms.ToolStripMenuItem TNEW_WESR;
        private System.Windows.Forms.ToolStripMenuItem TNEW_IU;
        /// <summary>
        /// This item and the next one are enabled only when exactly one active order is selected.
        /// They carry the DeletePendingPayments and CreatePendingPayments tags.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem pendenteZahlungenLöschenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pendenteZahlungenErstellenToolStripMenuItem;
        /// <summary>
        /// Its Tag is QRR, which opens the blank QR standing order.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem TNEW_QRR;

        #endregion USER INTERFACE DESIGNER GENERATED CODE
    }
}
