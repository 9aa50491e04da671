/*
 * Shows the pending payments of the current mandator in a data list view and turns menu commands,
 * key presses, drag and drop and scanner input into payment actions. PopulateDataListView is the
 * one place that loads the filtered payments, installs every column getter and restores the
 * selection. RefreshList and the EventCenter handlers lead into it, but while the list is hidden
 * they only clear _ListInitialized, so the next VisibleChanged reloads it. Context-menu clicks are
 * queued through BeginInvoke into HandleCommand, which checks permissions and dispatches to the
 * Add*, edit, sign, transfer, archive, print and view handlers. New or edited payments come back
 * from PaymentManager as IDs and are reselected after a reload. A Bonjour DeviceListener started
 * in OnLoad delivers scanned QR codes or code lines on another thread, and these are marshalled to
 * the UI thread before any payment dialog opens.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.PaymentComponents.PCPayments.Forms;
using ZalroRix.PaymentComponents.PCPayments.Managers;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Extensions;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.Core.Locking;
using ZalroRix.Shared.Core.LockAreas;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.Printing;
using ZalroRix.Shared.Printing.Forms;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.PayMaker32Interface;
using ZalroRix.Shared.SwissQRCode;
using Sellaza.BonjourConnector;
using combit.Reporting;
using SELLAZA.CoreLib;
using Version = System.Version;

namespace ZalroRix.PaymentComponents.PCPayments.Controls
{
    /// <summary>
    /// Relies on members of PendentAndArchivListParent that it uses without declaring, such as
    /// imageList1, userHasTransmissionPermission, CommonDeleteRows and the visa mouse helpers. All
    /// list contents are VWPayment rows, so every getter and handler casts RowObject to VWPayment.
    /// </summary>
    public class PendentListPanel : PendentAndArchivListParent
    {
        #region Fields

        /// <summary>
        /// True once the list has been filled while visible. RefreshList clears it when the list is
        /// hidden, so the next VisibleChanged reloads it instead of refreshing an invisible
        /// control. Hiding the list does not clear it, and SelectedCount and ItemCount report 0
        /// while it is false.
        /// </summary>
        private bool _ListInitialized;
        /// <summary>
        /// Together with paymentTotal, it is filled by VWPayment.GetTotals on each reload for the
        /// whole filter result, not just the selection. listViewDataSet_SelectionChanged passes
        /// both on in PendingChanged next to the selection totals.
        /// </summary>
        private int paymentCount;
        private decimal paymentTotal;
        /// <summary>
        /// Holds the payment-preparation lock only between PaymentEntryProtocol and
        /// PaymentExitProtocol, and only in the 3PC product. It is null whenever no lock is held,
        /// which is what PaymentExitProtocol checks.
        /// </summary>
        private Lock lockPaymentPreparation;
        /// <summary>
        /// Created in OnLoad only when scanning is enabled and the start succeeds. Dispose shuts it
        /// down and clears it.
        /// </summary>
        private DeviceListener bonjourConnector;
        /// <summary>
        /// Pending-type filter created once in the constructor and never replaced. FilterClicked
        /// hands the same object to DlgFilter, and every reload reads it through the PaymentFilter
        /// property for the totals, the caption and the query.
        /// </summary>
        private readonly PaymentFilter _paymentFilter;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Subscribes to application-wide EventCenter events so that other views can trigger
        /// reloads of this list. InitializeColumns runs before the PopulateListView handler is
        /// attached. The caption set here is rewritten on every reload depending on whether the
        /// filter is active.
        /// </summary>
        public PendentListPanel()
        {
            InitializeComponent();
            panelTitle1.Caption = Strings.String182;
            panelTitle1.MainTitle = true;
            this._paymentFilter = new PaymentFilter(PaymentFilter.PaymentFilterType.Pendent);

            EventCenter.PendingPaymentsChanged += OnPendingPaymentsChanged;
            EventCenter.AccountListModified += EventCenter_AccountListModified;
            EventCenter.PCComponentSwitched += EventCenter_PCComponentSwitched;
            listViewDataSet.SortColumnChanged += ListViewDataSet_SortColumnChanged;
            listViewDataSet.InitializeColumns();
            listViewDataSet.PopulateListView += listViewDataSet_PopulateListView;
            EventCenter.PaymentsSynchronized += EventCenter_PaymentsSynchronized;
        }

        /// <summary>
        /// Reloads after synchronization while keeping the current selection, because the
        /// parameterless RefreshList passes the selected IDs on.
        /// </summary>
        private void EventCenter_PaymentsSynchronized()
        {
            RefreshList();
        }

        #endregion Constructor

        #region Events

        /// <summary>
        /// Raised from listViewDataSet_SelectionChanged with, in this order, the total count, the
        /// total amount, the selected count and the selected amount.
        /// </summary>
        public event PaymentViewPendingChanged PendingChanged;

        /// <summary>
        /// Raised from tmrArchiv_Tick with the beneficiary account and the name or first address
        /// line of the single selected payment. With no selection or with several selected rows, it
        /// gets two empty strings.
        /// </summary>
        public event PendentListSelChangeHandler SelectionChanged;

        /// <summary>
        /// Raised on the UI thread with each connection state that the Bonjour listener reports.
        /// </summary>
        public event PaymentViewBonjourState BonjourState;
        #endregion Events

        #region Properties

        public ArchivListPanel ArchivListPanel { get; set; }

        /// <summary>
        /// Returns 0 before the first population, so callers see no selection in a list that was
        /// never loaded.
        /// </summary>
        public int SelectedCount
        {
            get
            {
                if (_ListInitialized)
                {
                    return listViewDataSet.SelectedItems.Count;
                }
                return 0;
            }
        }

        /// <summary>
        /// Also returns 0 until the list has been filled once, even if the list view already holds
        /// rows.
        /// </summary>
        public int ItemCount
        {
            get
            {
                if (_ListInitialized)
                {
                    return listViewDataSet.Items.Count;
                }
                return 0;
            }
        }

        /// <summary>
        /// Example: a user without PaymentModify but with VisaAllow on a four-eyes mandator with
        /// collective signing enabled gets true. The same user on a mandator without four eyes gets
        /// false, and so does a user with VisaAllow when the CollectivlySigning feature is off.
        /// </summary>
        public bool TransferPaymentsAllowed
        {
            get
            {
                bool ret = MandatorUserPermission.PermissionGranted(ComponentPermission.PaymentModify);

                //Wenn die Berechtigung nich über normale Mandatsberechtigung erteilt wird wird abgeklärt
                //ob die Berechtigung über die OptionFourEyes erteilt wird kann.
                if (!ret && UserContext.Instance.IsEnabled(Feature.CollectivlySigning) && UserContext.Instance.CurrentMandator4Eyes && MandatorUserPermission.PermissionGranted(ComponentPermission.VisaAllow))
                {
                    ret = true;
                }

                return ret;
            }
        }

        #endregion Properties

        #region Public Methodes

        #region IPCComponent members

        public PaymentFilter PaymentFilter => _paymentFilter;

        /// <summary>
        /// Reloads with the first row selected, then replaces that selection with the rows whose
        /// IDs appear in DSNs. For each row, the inner loop deselects it once for every
        /// non-matching ID until a match selects it, so a visited row ends up selected exactly when
        /// its ID is in DSNs. Only the first matched row gets focus. Example: with an empty DSNs
        /// array the loop breaks at the first row, which keeps the selection the reload gave it.
        /// </summary>
        public void RefreshListAndSelectItems(Guid[] DSNs)
        {
            PopulateDataListView(Guid.Empty);

            // Markierung setzen
            bool bFirst = true;
            // Holds the first row of the list, because it is assigned only while still null.
            // EnsureVisible below therefore scrolls to the top, not to a selected row.
            ListViewItem LastItem = null;
            int nCount = 0;
            foreach (ListViewItem lvi in listViewDataSet.Items)
            {
                if (LastItem == null)
                {
                    LastItem = lvi;
                }
                // Once every requested ID has been matched, the remaining rows are left unvisited
                // and keep their state from the reload, which had selected only the first row.
                if (nCount >= DSNs.GetLength(0))
                {
                    break;
                }

                VWPayment pay = (VWPayment)((OLVListItem)lvi).RowObject;

                for (int i = 0; i < DSNs.GetLength(0); i++)
                {
                    if (pay.PaymentId == DSNs[i])
                    {
                        nCount++;
                        lvi.Selected = true;
                        if (bFirst)
                        {
                            lvi.Focused = true;
                            bFirst = false;
                        }
                        break;
                    }

                    lvi.Selected = false;
                    lvi.Focused = false;
                }
            }

            if (LastItem != null)
            {
                LastItem.EnsureVisible();
            }
        }

        #endregion IPCComponent members

        #region Refresh, Add, Edit, Delete

        /// <summary>
        /// Handler for EventCenter.PendingPaymentsChanged. It reloads and reselects the changed
        /// payment, or the first row when the ID is Guid.Empty.
        /// </summary>
        public void OnPendingPaymentsChanged(Guid paymentId)
        {
            RefreshList(paymentId);
        }

        /// <summary>
        /// Takes the selected IDs before the reload clears the list, so the same payments are
        /// selected again afterwards. When nothing is selected, the reload takes the no-selection
        /// path and runs tmrArchiv_Tick at once.
        /// </summary>
        public void RefreshList()
        {
            Guid[] selectedPayments = listViewDataSet.SelectedDSNs;
            RefreshList(selectedPayments);
        }

        /// <summary>
        /// While the list is hidden, no reload happens. Clearing _ListInitialized defers the reload
        /// to listViewDataSet_VisibleChanged, which then selects the first row rather than
        /// affectedDSN.
        /// </summary>
        public void RefreshList(Guid affectedDSN)
        {
            if (listViewDataSet.Visible)
            {
                PopulateDataListView(affectedDSN);
            }
            else
            {
                _ListInitialized = false;
            }
        }

        /// <summary>
        /// Same deferral as the single-ID overload. Here the IDs are reselected only if the list is
        /// visible now.
        /// </summary>
        public void RefreshList(Guid[] selectedIds)
        {
            if (listViewDataSet.Visible)
            {
                PopulateDataListView(selectedIds);
            }
            else
            {
                _ListInitialized = false;
            }
        }

        /// <summary>
        /// Eine neue Zahlung zufügen
        /// </summary>
        public void OnNewPayment()
        {
            // Berechtigung überprüfen
            if (!MandatorUserPermission.PermissionGranted(ComponentPermission.PaymentEdit, Strings.String50))
            {
                return;
            }

            // The wizard returns the chosen payment type plus a prefilled debit account,
            // beneficiary account, amount, currency and beneficiary ID. These are forwarded to the
            // Add* method that matches the type.
            DlgNewPaymentWizard dlgNewPayment = new DlgNewPaymentWizard();
            DialogResult dlgResult = dlgNewPayment.ShowDialog(this);

            if (dlgResult == DialogResult.OK)
            {
                // Lets pending window messages run, so the wizard has closed and repainted before
                // the payment dialog opens.
                Application.DoEvents();
                switch (dlgNewPayment.PaymentType)
                {
                    case Constants.PaymentType.ES_Einzahlung:
                        {
                            // The last argument is true when the wizard returned an empty debit
                            // account. The WIR reference branch below uses IsNullOrWhiteSpace
                            // instead, so there a debit account of only spaces also counts as
                            // empty.
                            AddESR(dlgNewPayment.DebitAccount, dlgNewPayment.AccountNumber, dlgNewPayment.Amount, dlgNewPayment.Currency, dlgNewPayment.BeneficiaryID, string.Empty, string.Empty, dlgNewPayment.DebitAccount.Length == 0);
                            break;
                        }
                    case Constants.PaymentType.EPF_Edoc:
                    case Constants.PaymentType.INVOICE_BILL_Edoc:
                    case Constants.PaymentType.INVOICE_PROT_Edoc:
                        {
                            // All three e-document types open the same QR bill dialog in the
                            // code-line/QR-code layout, with isEmptyQR false. The exact wizard
                            // type is not passed on.
                            AddQRBill(dlgNewPayment.DebitAccount, dlgNewPayment.AccountNumber, dlgNewPayment.Amount, dlgNewPayment.Currency, dlgNewPayment.BeneficiaryID, string.Empty, string.Empty, dlgNewPayment.DebitAccount.Length == 0, QRDialogTypes.CODE_LINE_QRCODE, false);
                            break;
                        }
                    case Constants.PaymentType.BVR_ESP_Zahlung:
                        {
                            AddES(dlgNewPayment.DebitAccount, dlgNewPayment.AccountNumber, dlgNewPayment.Amount, dlgNewPayment.Currency, PaymentFlag.StandardPayment, dlgNewPayment.BeneficiaryID, string.Empty, string.Empty, string.Empty, dlgNewPayment.DebitAccount.Length == 0);
                            break;
                        }
                    case Constants.PaymentType.BankTransferZa:
                        {
                            AddBank(dlgNewPayment.DebitAccount, dlgNewPayment.AccountNumber, dlgNewPayment.Amount, dlgNewPayment.Currency, dlgNewPayment.DebitAccount.Length == 0, Guid.Empty);
                            break;
                        }
                    case Constants.PaymentType.InternationalBankTransfer:
                        {
                            AddBankAusland(dlgNewPayment.DebitAccount, dlgNewPayment.AccountNumber, dlgNewPayment.Amount, dlgNewPayment.Currency, dlgNewPayment.DebitAccount.Length == 0, Guid.Empty);
                            break;
                        }
                    case Constants.PaymentType.ReferenceEvidenceWireTransfer:
                        {
                            AddWIRESR(dlgNewPayment.DebitAccount, dlgNewPayment.AccountNumber, dlgNewPayment.Amount, dlgNewPayment.Currency, dlgNewPayment.BeneficiaryID, string.Empty, string.Empty, string.IsNullOrWhiteSpace(dlgNewPayment.DebitAccount));
                            break;
                        }
                    case Constants.PaymentType.NoReferenceWireTransfer:
                        {
                            AddWIRDIR(dlgNewPayment.DebitAccount, dlgNewPayment.AccountNumber, dlgNewPayment.Amount, dlgNewPayment.Currency, dlgNewPayment.DebitAccount.Length == 0, dlgNewPayment.BeneficiaryID);
                            break;
                        }
                }
            }
            else if (dlgResult == DialogResult.Abort)
            {
                // Abort from the wizard opens the code-line dialog of F8Pressed instead of a
                // payment dialog.
                F8Pressed();
            }

            // Disposed only at the end, because the wizard's properties are read by the Add* calls
            // above.
            dlgNewPayment.Dispose();
        }

        #endregion Refresh, Add, Edit, Delete

        #region HandleCommand

        /// <summary>
        /// Delegate für F8
        /// </summary>
        /// <param name="strCommand"></param>
        public delegate void HandleCommandDelegate(string strCommand);

        /// <summary>
        /// Handle des Commandostrings
        /// </summary>
        /// <param name="strCommand"></param>
        public void HandleCommand(string strCommand)
        {
            // Pending window messages are processed first, before any permission message or dialog
            // of the command appears.
            Application.DoEvents();

            // Berechtigung einzelne Items
            if (strCommand == "NEW" || strCommand == "OCR" || strCommand == "ESR" || strCommand == "QRR" ||
                              strCommand == "ES" || strCommand == "BC"
                              || strCommand == "FW" || strCommand == "WIRESR" || strCommand == "WIRDIR"
                              || strCommand == "EDIT"
                              || strCommand == "DELETE" || strCommand == "ARCHIVE" || strCommand == "COPY" || strCommand == "EBPP"
                              || strCommand == "COPY")
            {
                // HandleSelectedItemPermission decides per command and returns false when the user
                // may not proceed, so this method just stops. Commands not in this list go
                // straight to the switch; TRANSFER checks its permissions inside TransferClicked.
                if (!HandleSelectedItemPermission(strCommand))
                {
                    return;
                }
            }

            // The command strings are the Tags of the menu items set in InitializeComponent, plus
            // strings from other callers of this public method. An unknown string does nothing.
            switch (strCommand)
            {
                case "NEW":
                    OnNewPayment();
                    break;

                case "OCR":
                    F8Pressed();
                    break;

                case "ESR":
                    AddESR();
                    break;

                case "QRR":
                    AddQRBill();
                    break;

                case "ES":
                    AddES();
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

                case "TRANSFER":
                    TransferClicked();
                    break;

                case "GENERATESO":
                    GenerateStandingOrderClicked();
                    break;

                case "PROTOCOL":
                    ProtocolClicked();
                    break;

                case "EXTERNTRANSFER":
                    ExternTransferClicked();
                    break;

                case "ARCHIVE":
                    ArchiveClicked();
                    break;

                case "FILTER":
                    FilterClicked();
                    break;

                case "COPY":
                    CopyClicked();
                    break;

                case "EBPP":
                    EBPPClicked();
                    break;

                case "DTAPROTOCOL":
                    DownloadDtaProtocol();
                    break;

                // The four print commands share PrintClicked and differ only in the output target.
                case "PRINTER":
                    PrintClicked(PrinterOutput.Printer);
                    break;

                case "PREVIEW":
                    PrintClicked(PrinterOutput.Preview);
                    break;

                case "PDF":
                    PrintClicked(PrinterOutput.PDF);
                    break;

                case "HTML":
                    PrintClicked(PrinterOutput.HTML);
                    break;

                case "LLDESIGNEROPTION":
                    // Template design works on the panel's own ListLabel and image list, which are
                    // also used for printing.
                    DesignTemplates(listLabel1, imageList1);
                    break;

                case "EXCEL":
                    ExcelClicked();
                    break;

                case "CSV":
                    CsvClicked();
                    break;

                case "VIEW_SMALL":
                    listViewDataSet.View = System.Windows.Forms.View.SmallIcon;
                    break;

                case "VIEW_LIST":
                    listViewDataSet.View = System.Windows.Forms.View.List;
                    break;

                case "VIEW_DETAILS":
                    listViewDataSet.View = System.Windows.Forms.View.Details;
                    break;

                case "VIEW_LARGE":
                    listViewDataSet.View = System.Windows.Forms.View.LargeIcon;
                    break;

                case "VIEW_REFRESH": //F5
                    RefreshList();
                    break;

                // Each VIEW_ sort command sorts by its column. HandleDropDownOpening shows the
                // matching menu entry checked while that column is the sort column.
                case "VIEW_BEG":
                    listViewDataSet.Sort(this.olvColumnBeg);
                    break;

                case "VIEW_TERMIN":
                    listViewDataSet.Sort(this.olvColumnTermin);
                    break;

                case "VIEW_BETRAG":
                    listViewDataSet.Sort(this.olvColumnBetrag);
                    break;

                case "VIEW_BEGKONTO":
                    this.listViewDataSet.Sort(this.olvColumnBegKonto);
                    break;

                case "VIEW_LASTKONTO":
                    listViewDataSet.Sort(this.olvColumnLastkonto);
                    break;

                case "VIEW_GROUPS":
                    listViewDataSet.ShowGroups = !listViewDataSet.ShowGroups;
                    // Toggles grouping, then sorts again by the current sort column index so that
                    // the new grouping state takes effect in the list.
                    listViewDataSet.Sort(listViewDataSet.SortColumnIndex);
                    break;

                case "STATISTICS":
                    StatisticsClicked();
                    break;

                case "NormalizeAddress":
                    NormalizeAddress();
                    break;
            }
        }

        /// <summary>
        /// Aktiviert/Korrigiert bei einer der Kontextmenü-Optionen die Sortierung oder die
        /// Umschaltung von List/Liste/Gross/Klein
        /// </summary>
        /// <param name="items">Die Kontextmenü-Optionen unter der Collection 'Items'</param>
        public void HandleDropDownOpening(ToolStripItemCollection items)
        {
            // Touches only items whose exact type is ToolStripMenuItem and that carry a Tag, so
            // separators and derived item types are skipped. A sort entry is hidden while its
            // column is hidden and checked while that column is the sort column. View entries are
            // checked against the current View, and the PDF and HTML entries get their standard
            // icons.
            foreach (ToolStripItem item in items)
            {
                if (item.GetType() == typeof(ToolStripMenuItem))
                {
                    if (item.Tag != null)
                    {
                        switch (item.Tag.ToString())
                        {
                            case "VIEW_BEG":
                                item.Visible = this.olvColumnBeg.IsVisible;
                                ((ToolStripMenuItem)item).Checked = listViewDataSet.SortColumnIndex == this.olvColumnBeg.Index;
                                break;

                            case "VIEW_TERMIN":
                                item.Visible = this.olvColumnTermin.IsVisible;
                                ((ToolStripMenuItem)item).Checked = listViewDataSet.SortColumnIndex == this.olvColumnTermin.Index;
                                break;

                            case "VIEW_BETRAG":
                                item.Visible = this.olvColumnBetrag.IsVisible;
                                ((ToolStripMenuItem)item).Checked = listViewDataSet.SortColumnIndex == this.olvColumnBetrag.Index;
                                break;

                            case "VIEW_BEGKONTO":
                                item.Visible = this.olvColumnBegKonto.IsVisible;
                                ((ToolStripMenuItem)item).Checked = listViewDataSet.SortColumnIndex == this.olvColumnBegKonto.Index;
                                break;

                            case "VIEW_LASTKONTO":
                                item.Visible = this.olvColumnLastkonto.IsVisible;
                                ((ToolStripMenuItem)item).Checked = listViewDataSet.SortColumnIndex == this.olvColumnLastkonto.Index;
                                break;

                            case "VIEW_GROUPS":
                                ((ToolStripMenuItem)item).Checked = listViewDataSet.ShowGroups;
                                break;

                            case "VIEW_SMALL":
                                ((ToolStripMenuItem)item).Checked = listViewDataSet.View == View.SmallIcon;
                                break;

                            case "VIEW_LARGE":
                                ((ToolStripMenuItem)item).Checked = listViewDataSet.View == View.LargeIcon;
                                break;

                            case "VIEW_LIST":
                                ((ToolStripMenuItem)item).Checked = listViewDataSet.View == View.List;
                                break;

                            case "VIEW_DETAILS":
                                ((ToolStripMenuItem)item).Checked = listViewDataSet.View == View.Details;
                                break;

                            case "PDF":
                                item.Image = Utilities.GetStandardIcon("pdf");
                                break;

                            case "HTML":
                                item.Image = Utilities.GetStandardIcon("html");
                                break;
                        }
                    }
                }
            }
        }

        #endregion HandleCommand

        #region Export

        /// <summary>
        /// Both exports delegate to the list view's own click handlers and pass null sender and
        /// arguments, as there is no originating event.
        /// </summary>
        private void ExcelClicked()
        {
            listViewDataSet.OnClickExcel(null, null);
        }

        private void CsvClicked()
        {
            listViewDataSet.OnClickCsv(null, null);
        }

        #endregion Export

        #endregion Public Methodes

        #region Private Methodes

        #region PopulateListView

        /// <summary>
        /// Wraps one ID in an array. Guid.Empty selects the first row after the reload; any other
        /// ID reselects that payment.
        /// </summary>
        private void PopulateDataListView(Guid affectedDSN)
        {
            PopulateDataListView(new Guid[] { affectedDSN });
        }

        /// <summary>
        /// Rebuilds the list from the database in a fixed order. It clears the rows and the data
        /// source, stops with an empty list when the user lacks View permission, refreshes totals,
        /// column visibility and caption, installs all getters and the row formatter, binds the
        /// filtered collection and restores the selection. A single Guid.Empty selects the first
        /// row. Other IDs are reselected, with the first match focused and scrolled into view. A
        /// null or empty array runs tmrArchiv_Tick at once.
        /// </summary>
        private void PopulateDataListView(Guid[] selectedItems)
        {
            // Captured by several column getters below. Each getter resets it before use, so no
            // value carries over from one row or column to the next.
            string strKonto;
            // The list is cleared before the permission check, so a user without View permission
            // sees an empty list instead of stale rows.
            listViewDataSet.Items.Clear();
            listViewDataSet.SelectedIndices.Clear();
            listViewDataSet.DataSource = null;

            if (!MandatorUserPermission.PermissionGranted(ComponentPermission.View))
            {
                return;
            }

            // Cached for the visa getter, which picks a different icon value depending on whether
            // the user may transmit payments.
            userHasTransmissionPermission = MandatorUserPermission.PermissionGranted(ComponentPermission.PaymentModify);

            // The totals cover the whole filter result, not the selection, and stay fixed until
            // the next reload.
            VWPayment.GetTotals(PaymentFilter, ref paymentCount, ref paymentTotal);

            //Aktualisierungsevent des angewählten Eintrags auf null setzen,
            //da der Eintrag noch in der Datenbank steht.
            listViewDataSet_SelectionChanged(null, null);

            // The visa column is shown only for four-eyes mandators with collective signing
            // enabled. This is recalculated on every reload, so a change of mandator takes effect
            // with the next refresh.
            olvColumnVisum.IsVisible = UserContext.Instance.CurrentMandator4Eyes && UserContext.Instance.IsEnabled(Feature.CollectivlySigning);

            // Each optional column follows the same rule. When its feature is available, the user
            // may show or hide it; otherwise it is hidden and its visibility is locked. The
            // pay-list column depends on UserAccess, the source column on EBPP usage and the Fibu
            // column on WFVerifyFIBU.
            if (UserContext.Instance.IsEnabled(Feature.UserAccess))
            {
                olvColumnPayList.UserCanChangeVisibility = true;
            }
            else
            {
                olvColumnPayList.IsVisible = false;
                olvColumnPayList.UserCanChangeVisibility = false;
            }

            if (VWArchiv.GetEbppUsage())
            {
                olvColumnSource.UserCanChangeVisibility = true;
            }
            else
            {
                olvColumnSource.IsVisible = false;
                olvColumnSource.UserCanChangeVisibility = false;
            }

            if (WinFibu.WFVerifyFIBU())
            {
                olvColumnFibu.UserCanChangeVisibility = true;
            }
            else
            {
                olvColumnFibu.IsVisible = false;
                olvColumnFibu.UserCanChangeVisibility = false;
            }

            // Titel des Listview ändern, falls Filter verwendet wird
            if (PaymentFilter.FilterSet)
            {
                // While a filter is set, String183 is appended to the caption, so the title shows
                // that the list is not complete.
                panelTitle1.Caption = $"{Strings.String182} {Strings.String183}";
            }
            else
            {
                panelTitle1.Caption = Strings.String182;
            }

            // A null collection skips all column setup and binding. The list stays empty, and the
            // else branch at the end still runs tmrArchiv_Tick.
            VWPaymentCollection collection = VWPayment.LoadAllWithFilter(PaymentFilter);
            if (collection != null)
            {
                #region Spalten

                // Maps the icon index of the payment type to a position in imageList1 and
                // imageList2, which hold 14 images each, at positions 0 to 13. Indices 0 to 5 pass
                // through unchanged; the other known values are remapped, for example 18 to 13, 8
                // to 6 and 16 to 3. A null or unlisted index falls back to 0, because every
                // comparison with a null int? is false.
                olvColumnBeg.ImageGetter = row =>
                    {
                        int? iconIndex = ((int?)((VWPayment)row).PaymentType).ToIconIndex();
                        if (iconIndex >= 0 && iconIndex <= 5)
                        {
                            return iconIndex;
                        }
                        if (iconIndex == 18)
                        {
                            return 13;
                        }
                        if (iconIndex == 8)
                        {
                            return 6;
                        }
                        if (iconIndex == 10)
                        {
                            return 7;
                        }
                        if (iconIndex == 9)
                        {
                            return 8;
                        }
                        if (iconIndex == 7)
                        {
                            return 9;
                        }
                        if (iconIndex == 11)
                        {
                            return 10;
                        }
                        if (iconIndex == 12)
                        {
                            return 11;
                        }
                        if (iconIndex == 13)
                        {
                            return 12;
                        }
                        if (iconIndex == 16)
                        {
                            return 3;
                        }
                        if (iconIndex == 17)
                        {
                            return 4;
                        }
                        return 0;
                    };

                // Builds the tooltip from String303 with the name or first address line, the short
                // due date, the currency and the amount. DueDate.Value is read whenever PaymentId
                // is set.
                olvColumnBeg.ToolTipGetter = row =>
                {
                    strKonto = string.Empty;
                    if (((VWPayment)row).PaymentId != null)
                    {
                        strKonto = string.Format(Strings.String303, ((VWPayment)row).GetBeneficiaryAddress().GetNameOrAddressLine1(), ((VWPayment)row).DueDate.Value.ToShortDateString(), ((VWPayment)row).Currency, ((VWPayment)row).Amount);
                    }
                    return strKonto;
                };

                // Yields 0 to 4 from the number of visas and the cached transmission permission.
                // Two visas give 3 with the permission and 4 without it. One visa gives 2 with it
                // and 1 without it. No visa gives 0. The renderer below shows one visa icon per
                // value, from visum_cc for 0 to visum_gg for 4.
                olvColumnVisum.AspectGetter = row =>
                {
                    int visumCount = CountVisum(((VWPayment)row).VisumUser1, ((VWPayment)row).VisumUser2);
                    if (visumCount == 2)
                    {
                        return userHasTransmissionPermission ? 3 : 4;
                    }
                    if (visumCount == 1)
                    {
                        return GetVisum(((VWPayment)row).VisumUser1, ((VWPayment)row).VisumUser2, UserContext.Instance.UserId) ? (userHasTransmissionPermission ? 2 : 1) : (userHasTransmissionPermission ? 2 : 1);
                    }

                    return 0;
                };

                // Three limits and four labels, String311 to String314, group the visa values 0 to
                // 4 into ranges when the list shows groups.
                olvColumnVisum.MakeGroupies(new int?[] { 1, 2, 3 }, new[]
                {
                    Strings.String311,
                    Strings.String312,
                    Strings.String313,
                    Strings.String314
                });

                olvColumnVisum.Renderer = new MappedImageRenderer(new Object[] { 4, Images.visum_gg,
                                                                                 3, Images.visum_oo,
                                                                                 2, Images.visum_oc,
                                                                                 1, Images.visum_gc,
                                                                                 0, Images.visum_cc });

                // DocType becomes an int through GetSafeInt. Values 1 and 2 show Paynet icons, 3
                // and 4 the eBill icon, and 0 shows no image.
                olvColumnSource.AspectGetter = row => Utilities.GetSafeInt(((VWPayment)row).DocType);

                olvColumnSource.Renderer = new MappedImageRenderer(new Object[] { 1, Images.paynet,
                                                                                  2, Images.paynet_gs,
                                                                                  3, Images.ebill_icon_g,
                                                                                  4, Images.ebill_icon_g,
                                                                                  0, null });


                // Four amount limits form five ranges, one label each. For example, 25000 lies
                // between the 10000 and 50000 limits and takes the third label, String306.
                olvColumnBetrag.MakeGroupies(new decimal[] { 1000, 10000, 50000, 100000 },
                                             new[] { Strings.String304,
                                                     Strings.String305,
                                                     Strings.String306,
                                                     Strings.String307,
                                                     Strings.String308
                                             });


                // Replaces the designer's AspectName PABegAddr1 with the beneficiary address
                // joined by ", ". That joined text is what the column shows and sorts by in the
                // list view.
                olvColumnBeg.AspectGetter = row => ((VWPayment)row).GetBeneficiaryAddress().ToDisplayText(", ");

                olvColumnTermin.AspectGetter = row => ((VWPayment)row).DueDate;

                olvColumnWaehrung.AspectGetter = row => ((VWPayment)row).Currency;

                olvColumnBetrag.AspectGetter = row => ((VWPayment)row).Amount;

                // Formats the beneficiary account by payment type. Type 0 uses the TN display
                // format, and type 1 without a valid bank address uses the PK format. Every other
                // case is IBAN-formatted. When the TN or PK formatter returns false, the raw
                // account is shown; a null account gives an empty string.
                olvColumnBegKonto.AspectGetter = row =>
                {
                    strKonto = string.Empty;
                    if (((VWPayment)row).BenAccount != null)
                    {
                        strKonto = ((VWPayment)row).BenAccount;
                        string accountAsString = strKonto;
                        if (((VWPayment)row).PaymentType == 0)
                        {
                            if (ESRFunc.DisplayFormatTN(ref accountAsString))
                            {
                                strKonto = accountAsString;
                            }
                        }
                        else if (((VWPayment)row).PaymentType == 1 && !((VWPayment)row).GetBankAddress().IsValid(false))
                        {
                            if (ESRFunc.DisplayFormatPK(ref accountAsString))
                            {
                                strKonto = accountAsString;
                            }
                        }
                        else
                        {
                            strKonto = IBANFunc.DisplayFormat(strKonto);
                        }
                    }
                    return strKonto;
                };

                // The debit account number is formatted together with its Bc value. The result is
                // empty when Number is null.
                olvColumnLastkonto.AspectGetter = row =>
                {
                    strKonto = string.Empty;
                    if (((VWPayment)row).Number != null)
                    {
                        strKonto = SELLAZA.CoreLib.Utility.DisplayFormat(((VWPayment)row).Number, ((VWPayment)row).Bc);
                    }
                    return strKonto;
                };

                olvColumnBookingtext.AspectGetter = row => ((VWPayment)row).Bookingtext;

                olvColumnFibu.AspectGetter = row => ((VWPayment)row).CMBookingId;

                olvColumnPayList.AspectGetter = row => ((VWPayment)row).ListName;


                #region strikethrough

                // Runs for each row. It stores the payment ID in the item Tag and, when overdue
                // highlighting is on, paints the row and all its sub-items red if the due date is
                // before today. A null DueDate compares as false and stays uncoloured.
                listViewDataSet.RowFormatter = delegate (OLVListItem olvi)
                {
                    VWPayment pay = (VWPayment)olvi.RowObject;

                    olvi.Tag = pay.PaymentId;

                    if (UserContext.Instance.PaymentsShowOverdue)
                    {
                        if (pay.DueDate < DateTime.Today)
                        {
                            // For Red Rows
                            olvi.ForeColor = Color.Red;
                            foreach (ListViewItem.ListViewSubItem subItem in olvi.SubItems)
                            {
                                // For Red Rows
                                subItem.ForeColor = Color.Red;
                            }
                        }
                    }
                };

                #endregion strikethrough

                #endregion Spalten

                // Flattens multi-line messages for the one-line cell: "Line1\nLine2" becomes
                // "Line1 Line2". A carriage return is not replaced, and a null message shows as
                // empty.
                olvColumnMessage.AspectGetter = row =>
                {
                    string message = ((VWPayment)row).Message;

                    if (message == null)
                    {
                        return string.Empty;
                    }

                    return message.Replace('\n', ' ');
                };

                // Bit 0 of Flag marks a salary payment. Flag 3 gives true, Flag 2 gives false, and
                // a null Flag gives false.
                olvColumnIsSalary.AspectGetter = row =>
                {
                    VWPayment pay = (VWPayment)row;
                    if (pay.Flag != null)
                    {
                        return (pay.Flag & 1) != 0;
                    }
                    return false;
                };

                olvColumnIsSalary.Renderer = MappedImageRenderer.Boolean();

                listViewDataSet.RefreshColumns();

                // Binding the collection creates the rows that the selection code below walks
                // through.
                listViewDataSet.DataSource = collection;

                // Clears any selection made during binding and gives the list focus before the
                // requested selection is applied.
                listViewDataSet.SelectedItems.Clear();
                listViewDataSet.Select();

                if (selectedItems != null && selectedItems.Length == 1 && selectedItems[0] == Guid.Empty)
                {
                    // Ersten markieren wenn Parameter Guid.Empty ist
                    if (listViewDataSet.Items.Count > 0)
                    {
                        listViewDataSet.Items[0].Selected = true;
                        listViewDataSet.Items[0].Focused = true;
                    }
                }
                else if (selectedItems != null && selectedItems.Length > 0)
                {
                    // Selectierte wieder markieren
                    bool bFirst = false;
                    // A row is selected when its ID appears anywhere in selectedItems. Only the
                    // first such row is scrolled into view and focused, and bFirst records that
                    // this has happened.
                    foreach (ListViewItem item in listViewDataSet.Items)
                    {
                        VWPayment pay = (VWPayment)((OLVListItem)item).RowObject;

                        foreach (Guid id in selectedItems)
                        {
                            if (pay.PaymentId == id)
                            {
                                item.Selected = true;
                                if (!bFirst)
                                {
                                    item.EnsureVisible();
                                    bFirst = item.Focused = true;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // With no IDs to restore, the selection stays empty. The tick runs at once, so
                    // SelectionChanged listeners get empty strings without waiting 500 ms.
                    tmrArchiv_Tick(tmrArchiv, new EventArgs());
                }
            }
            else
            {
                tmrArchiv_Tick(tmrArchiv, new EventArgs());
            }

            // Fired after every load that passed the permission check, whether or not any payments
            // were found.
            EventCenter.FirwelleTroDataChanged();
        }

        #endregion PopulateListView

        #region Select

        /// <summary>
        /// Left-button drags carry all selected payment IDs as a Guid[] and offer both copy and
        /// move. The drop target chooses between them, and other mouse buttons do nothing.
        /// </summary>
        private void listViewDataSet_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Zugriff auf das gedraggte Item
                if (e.Item != null)
                {
                    Guid[] ids = listViewDataSet.SelectedDSNs;
                    listViewDataSet.DoDragDrop(ids, DragDropEffects.Copy | DragDropEffects.Move);
                }
            }
        }

        #endregion Select

        #region ListViewEvents

        /// <summary>
        /// A double click edits the selected payment. EditClicked still takes the lock and checks
        /// permissions.
        /// </summary>
        private void listViewDataSet_DoubleClick(object sender, EventArgs e)
        {
            EditClicked();
        }

        /// <summary>
        /// The first time the list becomes visible outside the designer, or after a hidden refresh
        /// cleared _ListInitialized, the list loads with the first row selected and the Pain002
        /// check is fired.
        /// </summary>
        private void listViewDataSet_VisibleChanged(object sender, EventArgs e)
        {
            if (!Utilities.DesignMode() && listViewDataSet.Visible && !_ListInitialized)
            {
                PopulateDataListView(Guid.Empty);
                _ListInitialized = true;
                EventCenter.FireCheckForPain002();
            }
        }

        /// <summary>
        /// F5 reloads the list, keeps the selection and marks the key as handled so that the list
        /// view does not process it further.
        /// </summary>
        private void listViewDataSet_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                RefreshList();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Fires only after the first load, because the first check already comes from
        /// listViewDataSet_VisibleChanged.
        /// </summary>
        private void EventCenter_PCComponentSwitched(string key)
        {
            if (key == "PAYMENTS" && listViewDataSet.Visible && _ListInitialized)
            {
                // Proposal werden ausschliesslich von hier aufgerufen, da das PaymentView beim Starten einen componentswitched events auslöst
                // und somit CheckForICTPain002-Messages unterdrückt werden würde
                EventCenter.FireCheckForPain002();
            }
        }

        /// <summary>
        /// A changed account list reloads the list and keeps the current selection.
        /// </summary>
        private void EventCenter_AccountListModified()
        {
            RefreshList();
        }

        #endregion ListViewEvents

        /// <summary>
        /// Versucht ein Schloss für den Bereich der Zahlungsverkehrsvorbereitung zu bekommen.
        /// </summary>
        /// <returns>
        /// true - wenn das Lock bekommen wurde aber noch nicht freigegeben wurde, dann muss im
        /// aufrufenden Code später PaymentExitProtocol aufgerufen werden.
        /// false - wenn das Lock nicht bekommen wurde. In diesem Fall ist nichts mehr zu tun.
        /// </returns>
        private bool PaymentEntryProtocol()
        {
            // Outside the 3PC product, no lock is taken and true is returned without holding
            // anything, so the later PaymentExitProtocol does nothing.
            if (UserContext.Instance.Is3PCProduct)
            {
                // Damit nichts zugewiesen wird, falls der Aufrufer vergisst PaymentExitProtocol zu
                // rufen.
                PaymentExitProtocol();
                PendentListLockArea lockArea = new PendentListLockArea();

                // Hier kann nur 1 Sekunde gewartet werden, sonst stockt die UI zu lange.
                this.lockPaymentPreparation = UserContext.Instance.LockManager.LockWithRetry(this, TimeSpan.FromSeconds(1), lockArea);

                // A null result after the one-second retry means the area could not be locked, and
                // the caller must stop.
                return this.lockPaymentPreparation != null;
            }

            return true;
        }

        /// <summary>
        /// Releases the lock and clears the field. With no lock held it does nothing, which lets
        /// PaymentEntryProtocol call it first and EditClicked call it in finally on every path.
        /// </summary>
        private void PaymentExitProtocol()
        {
            if (this.lockPaymentPreparation != null)
            {
                this.lockPaymentPreparation.Dispose();
                this.lockPaymentPreparation = null;
            }
        }

        #region Neuerfassung auslösen

        /// <summary>
        /// The parameterless entries open empty dialogs: no debit or beneficiary account, amount 0,
        /// currency CHF here, and no new debit account.
        /// </summary>
        private void AddESR()
        {
            AddESR(string.Empty, string.Empty, 0, "CHF", Guid.Empty, string.Empty, string.Empty, false);
        }

        /// <summary>
        /// All Add* overloads follow one pattern. A new PaymentManager runs the dialog and reports
        /// the saved payment's ID through affectedDSN. The list reloads only when the result is OK
        /// and an ID came back, so a cancelled or unsaved dialog leaves the list untouched.
        /// </summary>
        private void AddESR(string debitAccount, string strKonto, double dAmount, string strCurrency, Guid beneficiaryID, string comReference, string codeLine, bool adNewDebitAccount)
        {
            PaymentManager manager = new PaymentManager();
            Guid affectedDSN;
            DialogResult result = manager.AddESR(this, out affectedDSN, debitAccount, strKonto, dAmount, strCurrency, beneficiaryID, comReference, codeLine, adNewDebitAccount);
            if (result == DialogResult.OK && affectedDSN != Guid.Empty)
            {
                HandlwelleTroDialogResult(result, affectedDSN);
            }
        }

        /// <summary>
        /// Opens in the BETRAGSFELDER layout with isEmptyQR true. The wizard path for e-documents
        /// passes CODE_LINE_QRCODE and false instead.
        /// </summary>
        private void AddQRBill()
        {
            AddQRBill(string.Empty, string.Empty, 0, "CHF", Guid.Empty, string.Empty, string.Empty, false, QRDialogTypes.BETRAGSFELDER, true);
        }

        /// <summary>
        /// Opens the QR letter dialog for an already parsed code and ignores a null code. The list
        /// is not reloaded here.
        /// </summary>
        internal void AddQRBill(SwissQRCode qrCode)
        {
            if (qrCode != null)
            {
                using (DlgSwissQRCodeCreate qrDialog = new DlgSwissQRCodeCreate(qrCode, QRDialogTypes.LETTER))
                {
                    qrDialog.ShowDialog();
                }
            }
        }

        private void AddQRBill(string debitAccount, string strKonto, double dAmount, string strCurrency, Guid beneficiaryID, string comReference, string codeLine, bool adNewDebitAccount, QRDialogTypes typeOfCreatedQR, bool isEmptyQR = false)
        {
            PaymentManager manager = new PaymentManager();
            Guid affectedDSN;
            DialogResult result = manager.AddQRBill(this, out affectedDSN, debitAccount, strKonto, dAmount, strCurrency, beneficiaryID, comReference, codeLine, adNewDebitAccount, isEmptyQR, typeOfCreatedQR);
            if (result == DialogResult.OK && affectedDSN != Guid.Empty)
            {
                HandlwelleTroDialogResult(result, affectedDSN);
            }
        }

        /// <summary>
        /// Starts an empty ES payment with the standard payment flag and currency CHF. The
        /// code-line paths pass their BC number and code line instead.
        /// </summary>
        private void AddES()
        {
            AddES(string.Empty, string.Empty, 0, "CHF", PaymentFlag.StandardPayment, Guid.Empty, string.Empty, string.Empty, string.Empty, false);
        }

        private void AddES(string debitAccount, string strKonto, double dAmount, string strCurrency, PaymentFlag flag, Guid beneficiaryID, string comReference, string bcNumber, string codeLine, bool addNewDebitAccount)
        {
            PaymentManager manager = new PaymentManager();
            Guid affectedDSN;
            DialogResult result = manager.AddES(this, out affectedDSN, debitAccount, strKonto, dAmount, strCurrency, flag, beneficiaryID, comReference, bcNumber, codeLine, addNewDebitAccount);
            if (result == DialogResult.OK && affectedDSN != Guid.Empty)
            {
                HandlwelleTroDialogResult(result, affectedDSN);
            }
        }

        /// <summary>
        /// Public entry for an account transfer with empty accounts, amount 0 and an empty
        /// currency.
        /// </summary>
        public void AddAccountTransfer()
        {
            AccountTransfer(string.Empty, string.Empty, 0, string.Empty, false, Guid.Empty);
        }

        private void AccountTransfer(string debitAccount, string strKonto, double dAmount, string strCurrency, bool addNewDebitAccount, Guid beneficiaryId)
        {
            PaymentManager manager = new PaymentManager();
            Guid affectedDSN;
            DialogResult result = manager.AccountTransfer(this, out affectedDSN, debitAccount, strKonto, dAmount, strCurrency, addNewDebitAccount, beneficiaryId);
            if (result == DialogResult.OK && affectedDSN != Guid.Empty)
            {
                HandlwelleTroDialogResult(result, affectedDSN);
            }
        }

        /// <summary>
        /// Starts a domestic bank payment with an empty currency. The dialog behind
        /// PaymentManager.AddBank supplies the rest.
        /// </summary>
        private void AddBank()
        {
            AddBank(string.Empty, string.Empty, 0, string.Empty, false, Guid.Empty);
        }

        private void AddBank(string debitAccount, string strKonto, double dAmount, string strCurrency, bool addNewDebitAccount, Guid beneficiaryId)
        {
            PaymentManager manager = new PaymentManager();
            Guid affectedDSN;
            DialogResult result = manager.AddBank(this, out affectedDSN, debitAccount, strKonto, dAmount, strCurrency, addNewDebitAccount, beneficiaryId);
            if (result == DialogResult.OK && affectedDSN != Guid.Empty)
            {
                HandlwelleTroDialogResult(result, affectedDSN);
            }
        }

        private void AddWIRDIR()
        {
            // The parameterless WIR entry opens the WIR direct payment dialog with the currency CHW.
            AddWIRDIR(string.Empty, string.Empty, 0, "CHW", false, Guid.Empty);
        }

        private void AddWIRDIR(string debitAccount, string strKonto, double dAmount, string strCurrency, bool addNewDebitAccount, Guid beneficiaryId)
        {
            PaymentManager manager = new PaymentManager();
            Guid affectedDSN;
            DialogResult result = manager.AddWIRDIR(this, out affectedDSN, debitAccount, strKonto, dAmount, "CHW", addNewDebitAccount, beneficiaryId);
            if (result == DialogResult.OK && affectedDSN != Guid.Empty)
            {
                HandlwelleTroDialogResult(result, affectedDSN);
            }
        }

        private void AddBankAusland()
        {
            AddBankAusland(string.Empty, string.Empty, 0, string.Empty, false, Guid.Empty);
        }

        private void AddBankAusland(string debitAccount, string strKonto, double dAmount, string strCurrency, bool addNewDebitAccount, Guid beneficiaryId)
        {
            PaymentManager manager = new PaymentManager();
            Guid affectedDSN;
            DialogResult result = manager.AddBankAusland(this, out affectedDSN, debitAccount, strKonto, dAmount, strCurrency, addNewDebitAccount, beneficiaryId);
            if (result == DialogResult.OK && affectedDSN != Guid.Empty)
            {
                HandlwelleTroDialogResult(result, affectedDSN);
            }
        }

        /// <summary>
        /// WIR reference payments start with currency CHW, as the WIR direct entry does.
        /// </summary>
        private void AddWIRESR()
        {
            AddWIRESR(string.Empty, string.Empty, 0, "CHW", Guid.Empty, string.Empty, string.Empty, false);
        }

        private void AddWIRESR(string debitAccount, string strKonto, double dAmount, string strCurrency, Guid beneficiaryID, string comReference, string codeLine, bool adNewDebitAccount)
        {
            PaymentManager manager = new PaymentManager();
            Guid affectedDSN;
            DialogResult result = manager.AddWIRESR(this, out affectedDSN, debitAccount, strKonto, dAmount, strCurrency, beneficiaryID, comReference, codeLine, adNewDebitAccount);
            if (result == DialogResult.OK && affectedDSN != Guid.Empty)
            {
                HandlwelleTroDialogResult(result, affectedDSN);
            }
        }

        /// <summary>
        /// OK reloads the list with affectedDSN selected and puts the focus back on the list. Abort
        /// opens the code-line dialog, and any other result only refocuses the list.
        /// </summary>
        private void HandlwelleTroDialogResult(DialogResult result, Guid affectedDSN)
        {
            switch (result)
            {
                case DialogResult.OK:
                    RefreshList(affectedDSN);
                    listViewDataSet.Select();
                    break;
                case DialogResult.Abort:
                    F8Pressed();
                    break;
                default:
                    listViewDataSet.Select();
                    break;
            }
        }

        #endregion Neuerfassung auslösen

        #region Bearbeiten

        /// <summary>
        /// Edits under the payment-preparation lock, which finally releases on every exit,
        /// including the early returns for permissions, an empty selection and address conversion.
        /// Several selected rows go to the bulk dialog; a single row opens the payment dialog for
        /// its type.
        /// </summary>
        private void EditClicked()
        {
            if (!PaymentEntryProtocol())
            {
                // Abbruch bei Bearbeitung der Zahlungen muss zurückgemeldet werden. Das muss allerdings
                // (in den seltensten Fällen) an der GUI angezeigt werden.
                return;
            }

            try
            {
                // Restliche Rechte prüfen
                if (!HandleSelectedItemPermission("EDIT"))
                {
                    return;
                }

                VWPayment pay = (VWPayment)((OLVListItem)listViewDataSet.SelectedItems[0]).RowObject;

                if (listViewDataSet.SelectedItems.Count <= 0)
                {
                    MessageBox.Show(Strings.String125, Strings.String126, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // The selected IDs are taken once and used for address conversion, the signed
                // check, the bulk update and the reselection.
                Guid[] lDSN = listViewDataSet.SelectedDSNs;

                // Adressverweise auflösen
                if (!PaymentAddressConversionManager.Convert(lDSN))
                {
                    return;
                }

                // Bulk edit. If any selected payment is already signed, a warning is shown first.
                // DlgModifyMarkedPayments then returns a flag and a value for each editable field,
                // and both are passed to the update. The list reloads with the same IDs selected.
                if (listViewDataSet.SelectedItems.Count > 1)
                {
                    if (lDSN.GetLength(0) > 0)
                    {
                        if ((Payment.ArrayContainsAnySignedPayment(lDSN) && (MessageBox.Show(Strings.String230, Strings.String126, MessageBoxButtons.OK, MessageBoxIcon.Exclamation) != DialogResult.OK)))
                        {
                            return;
                        }
                        //Markierte Zahlungen bearbeiten
                        DlgModifyMarkedPayments dlg = new DlgModifyMarkedPayments(false);
                        if (dlg.ShowDialog() == DialogResult.OK)
                        {
                            Payment.UpdatwelleTrosCollection(lDSN, dlg.EditDebit, dlg.AccountId, dlg.EditCategory, dlg.CategoryId, dlg.EditBookingtext, dlg.BookingText, dlg.EditDate, dlg.DueDate, dlg.EditCurrency, dlg.Currency, dlg.EditAmount, dlg.Amount);
                            RefreshListAndSelectItems(lDSN);
                        }
                    }
                    return;
                }

                // The payment type is cast to int and back to Constants.PaymentType for
                // PaymentManager.Show, which chooses the dialog from it.
                int i = (int)pay.PaymentType;

                // FourEyes Abfragen
                bool bPmShow = false;
                // A payment that already has a visa produces a warning before the edit goes on;
                // only a result other than OK stops here.
                if (UserContext.Instance.CurrentMandator4Eyes
                    && UserContext.Instance.IsEnabled(Feature.CollectivlySigning)
                    && CountVisum(pay.VisumUser1, pay.VisumUser2) > 0)
                {
                    if (MessageBox.Show(Strings.String229, Strings.String126, MessageBoxButtons.OK, MessageBoxIcon.Exclamation) != DialogResult.OK)
                    {
                        return;
                    }
                }

                // GetSafeGuid turns a missing ID into Guid.Empty, and for that no dialog opens.
                Guid pmpaymentId = Utilities.GetSafeGuid(pay.PaymentId);

                if (pmpaymentId != Guid.Empty)
                {
                    DialogResult result = PaymentManager.Show(this, (Constants.PaymentType)i, pmpaymentId, bPmShow, false, false);

                    // OK reloads and reselects the edited payment. Abort switches to code-line
                    // entry, and other results leave the list as it is.
                    switch (result)
                    {
                        case DialogResult.OK:
                            RefreshList(pmpaymentId);
                            break;
                        case DialogResult.Abort:
                            F8Pressed();
                            break;
                    }
                }
            }
            finally
            {
                PaymentExitProtocol();
            }
        }

        #endregion Bearbeiten

        #region Kopieren

        /// <summary>
        /// Asks for confirmation, resolves the address references of the selected payments,
        /// duplicates them and reloads with the copied IDs selected. A failed conversion stops
        /// before anything is copied.
        /// </summary>
        private void CopyClicked()
        {
            if (listViewDataSet.SelectedItems.Count <= 0)
            {
                MessageBox.Show(Strings.String220, Strings.String221, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (MessageBox.Show(Strings.String222, Strings.String221, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Guid[] ids = listViewDataSet.SelectedDSNs;
                if (ids.Length != 0)
                {
                    // Adressverweise auflösen
                    if (!PaymentAddressConversionManager.Convert(ids))
                    {
                        return;
                    }

                    //Kopieren
                    Payment.DuplicatwelleTros(ids);

                    // Zeile füllen
                    RefreshList(ids);
                }
            }
        }

        #endregion Kopieren

        #region Löschen

        /// <summary>
        /// Deletion and its confirmation happen in CommonDeleteRows of the base class. On success
        /// the list reloads with the first row selected, since the deleted rows cannot be
        /// reselected.
        /// </summary>
        private void DeleteClicked()
        {
            Utilities.LogDebug("Entering DeleteClicked", string.Empty);

            if (listViewDataSet.SelectedItems.Count <= 0)
            {
                MessageBox.Show(Strings.String123, Strings.String124, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (CommonDeleteRows(listViewDataSet))
            {
                Utilities.LogDebug("DeleteClicked: CommonDeleteRows successful", string.Empty);
                RefreshList(Guid.Empty);
            }
            else
            {
                Utilities.LogDebug("DeleteClicked: CommonDeleteRows failed", string.Empty);
            }
        }

        #endregion Löschen

        #region Übertragung

        /// <summary>
        /// Handelt FourEyes als ADON ab (nur auf Aktion 'Übertragung' übertragbar)
        /// </summary>
        private bool HandleFourEyes()
        {
            // Returns true to let the caller continue whenever no visa step is needed. It returns
            // false only when the user cancels the summary or the authentication.
            Utilities.LogDebug("Entering HandleFourEyes", string.Empty);
            if (!UserContext.Instance.IsEnabled(Feature.CollectivlySigning))
            {
                Utilities.LogDebug("Exiting HandleFourEyes", "Feature.CollectivlySigning not Enabled > Continue with transfer");
                return true;
            }

            if (!UserContext.Instance.CurrentMandator4Eyes)
            {
                Utilities.LogDebug("Exiting HandleFourEyes", "UserContext.Instance.CurrentMandator4Eyes = false > Continue with transfer");
                return true; //Noch nichts weiter zu tun
            }

            // The counts split the selection into signed, not ready for signing and not signed.
            // Example: 5 selected, 2 signed and 1 not ready gives a dialog reporting 5 - (2 + 1) =
            // 2 payments still to sign.
            Guid[] xds = listViewDataSet.SelectedDSNs;

            int signed, notReadyForSigned, notSigned;
            Payment.ArrayContainsAnySignedPayment(xds, out signed, out notReadyForSigned, out notSigned);

            // When every selected payment is already signed, there is nothing to do.
            if (signed == xds.Length)
            {
                Utilities.LogDebug("HandleFourEyes: Kein Einträge zum visieren selektioniert", string.Empty);
                return true; //Es wurden keine zu visierenden Einträge selektioniert
            }

            Utilities.LogDebug("HandleFourEyes: gemischte Selektion > Auswahldialog", string.Empty);

            //Hier wird man einer "gemischten" Selektion gefragt was mit den noch nicht visierten Zahlungen geschehen soll.
            int allreadySigned = signed + notReadyForSigned;
            DlgVisaSummary dlgVisa = new DlgVisaSummary(xds.Length - allreadySigned);
            if (dlgVisa.ShowDialog() != DialogResult.OK)
            {
                Utilities.LogDebug("Exiting HandleFourEyes: DlgVisaSummary abgebrochen durch Benutzer", string.Empty);
                return false;
            }

            //Wer ist der Benutzer?
            if (!DlgLoginAuthenticator.ShowDialogIfRequired(this, UserContext.Instance.UserId, OnetimePasswordOptions.VisaPaymentMod))
            {
                // The user may have to authenticate again for visa changes. A failure or a cancel
                // stops before anything is signed.
                return false;
            }

            // Alle visierten sollen gesperrt werden (Norm 19-06)
            Payment.SignAllPayments(xds);

            // Liste ind Display updaten
            RefreshList(xds);

            // At this point all selected payments have been signed and the list has been reloaded
            // with them still selected.
            Utilities.LogDebug("HandleFourEyes: Alle markierten sind jetzt visiert", string.Empty);
            return true;
        }

        /// <summary>
        /// Delegates entirely to TransferPendingPaymentsManager. The list is not reloaded here.
        /// </summary>
        public void ExternTransferClicked()
        {
            TransferPendingPaymentsManager.TransferExternalFile(this);
        }

        /// <summary>
        /// Widens the selection before signing. An empty selection selects every row without
        /// asking. A single selection in a longer list asks DlgAllOrOne whether to take all rows,
        /// and any other selection is used as it is. The result of HandleFourEyes is not used.
        /// </summary>
        private void SignClicked()
        {
            if (listViewDataSet.Items.Count == 0)
            {
                MessageBox.Show(Strings.String129, Strings.String43, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            else
            {
                if (listViewDataSet.SelectedItems.Count <= 0)
                {
                    // Wenn nichts markiert ist, wird die Aktion ohne Nachfrage auf alle Items ausgeführt
                    foreach (ListViewItem item in listViewDataSet.Items)
                    {
                        item.Selected = true;
                    }
                }
                else if (listViewDataSet.SelectedItems.Count == 1 && listViewDataSet.Items.Count > 1)
                {
                    DlgAllOrOne dlg = new DlgAllOrOne(DlgAllOrOne.DlgAllOrOneType.Signer);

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
            }

            HandleFourEyes();
        }

        /// <summary>
        /// Reagiert auf den Menü-Befehl "Übertragungsprotokoll" in der Liste der noch nicht übertragenen Zahlungen
        /// </summary>
        private void ProtocolClicked()
        {
            CommonResponseBag protocol;

            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = Strings.XmlFormatSaveFilter;
                ofd.Title = Strings.SaveProtocolTitle;
                // The dialog result is not checked. A cancelled dialog leaves FileName empty, and
                // the method returns below.
                ofd.ShowDialog();

                if (ofd.FileName == string.Empty)
                {
                    return;
                }

                using (Stream stream = ofd.OpenFile())
                {
                    XmlSerializer s = new XmlSerializer(typeof(CommonResponseBag));
                    // XmlSerializer reports format errors as InvalidOperationException. That case
                    // becomes null and ends in the ReadProtocolFailed message.
                    try
                    {
                        protocol = (CommonResponseBag)s.Deserialize(stream);
                    }
                    catch (InvalidOperationException)
                    {
                        protocol = null;
                    }
                    stream.Close();
                }
            }

            // Der Ihnalt muss als CommonResponseBag vorliegen
            if (protocol != null)
            {
                // ValnerelClearingNo herausfinden
                int? contractId = protocol.ContractId;
                // The clearing number comes from the contract named in the protocol. Without a
                // contract ID, or when no contract is found, it stays null and the feedback dialog
                // receives null.
                string valnerelClearingNo = null;
                if (contractId != null)
                {
                    Contract contract = Contract.GetContract((int)contractId, DbOpenMode.ReadOnly);
                    if (contract != null)
                    {
                        valnerelClearingNo = contract.ValnerelClearingNo;
                    }
                }

                DlgDtaFeedback dlg = new DlgDtaFeedback(valnerelClearingNo, protocol);
                dlg.ShowDialog(this);
            }
            else
            {
                MessageBox.Show(Strings.ReadProtocolFailed);
            }
        }

        /// <summary>
        /// Requires PaymentModify or OnlineUpdate and permission for online transactions, then
        /// widens the selection the same way SignClicked does. GetSelectedItemsIds may return an
        /// empty list after warning about an over-long debit account number. The list reloads with
        /// the first row selected after the manager returns.
        /// </summary>
        private void TransferClicked()
        {
            if (!MandatorUserPermission.PermissionGranted(ComponentPermission.PaymentModify) && !MandatorUserPermission.PermissionGranted(ComponentPermission.OnlineUpdate))
            {
                MandatorUserPermission.ShowErrorMessage(ComponentPermission.PaymentModify, Strings.String50);
                return;
            }
            if (!CheckOnlineUpdate.OnlineTransactionsAllowed())
            {
                return;
            }

            if (listViewDataSet.Items.Count == 0)
            {
                MessageBox.Show(Strings.String129, Strings.String43, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            else
            {
                if (listViewDataSet.SelectedItems.Count <= 0)
                {
                    // Wenn nichts markiert ist, wird die Aktion ohne Nachfrage auf alle Items ausgeführt
                    foreach (ListViewItem item in listViewDataSet.Items)
                    {
                        item.Selected = true;
                    }
                }
                else if (listViewDataSet.SelectedItems.Count == 1 && listViewDataSet.Items.Count > 1)
                {
                    DlgAllOrOne dlg = new DlgAllOrOne(DlgAllOrOne.DlgAllOrOneType.Transfer);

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
            }
            TransferPendingPaymentsManager.TransferPayments(this, null, GetSelectedItemsIds().ToArray());

            RefreshList(Guid.Empty);
        }

        #endregion Übertragung

        #region GenerateStandingOrderClicked

        /// <summary>
        /// Uses only the first selected payment. Its address references are resolved first, and the
        /// delegate passed to the manager reloads the list with the first row selected.
        /// </summary>
        private void GenerateStandingOrderClicked()
        {
            if (listViewDataSet.SelectedItems.Count < 1)
            {
                return;
            }

            VWPayment pay = (VWPayment)((OLVListItem)listViewDataSet.SelectedItems[0]).RowObject;

            if (pay != null && pay.PaymentId != null)
            {
                if (PaymentAddressConversionManager.Convert((Guid)pay.PaymentId))
                {
                    GenerateStandingOrderManager.GenerateStandingOrderFromPayment((Guid)pay.PaymentId, (delegate
                        {
                            RefreshList(Guid.Empty);
                        }));
                }
            }
        }

        #endregion GenerateStandingOrderClicked

        #region EPP

        /// <summary>
        /// Needs PaymentEdit; the two-argument PermissionGranted call gets String50 for its
        /// message. The EBPP dialog is disposed when it closes.
        /// </summary>
        private void EBPPClicked()
        {
            // Berechtigung überprüfen
            if (!MandatorUserPermission.PermissionGranted(ComponentPermission.PaymentEdit, Strings.String50))
            {
                return;
            }

            using (DlgEbpp dlg = new DlgEbpp())
            {
                dlg.ShowDialog();
            }
        }

        #endregion EPP

        private void StatisticsClicked()
        {
            DlgStatistik dlg = new DlgStatistik(false, imageList1);
            dlg.ShowDialog();
        }

        /// <summary>
        /// Decides between printing all rows and only the selection. One selected row among several
        /// asks DlgAllOrOne, no selection on a non-empty list prints all rows, and several selected
        /// rows print the selection. Groups are printed when the list currently shows groups.
        /// </summary>
        private void PrintClicked(PrinterOutput output)
        {
            bool bAll = false;

            // Selectierte evtl. ausdrucken
            if (listViewDataSet.SelectedItems.Count == 1 && listViewDataSet.Items.Count > 1)
            {
                DlgAllOrOne dlg = new DlgAllOrOne(DlgAllOrOne.DlgAllOrOneType.Print);

                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                bAll = dlg.AllSelected;
            }
            else if (listViewDataSet.SelectedItems.Count == 0 && listViewDataSet.Items.Count >= 1)
            {
                bAll = true;
            }

            LLPendingPayments lBrief = new LLPendingPayments(listViewDataSet, bAll, new VWPayment(), listLabel1, imageList1, listViewDataSet.ShowGroups);
            lBrief.Print(output);
        }

        /// <summary>
        /// Behandelt die Template-Gestaltung.
        /// </summary>
        private void DesignTemplates(ListLabel listLabel, ImageList imageList)
        {
            //Dialogmappring zu den Klassen
            //jede ListLabel-basierte Printing-Klasse, für welche Templates gestaltet werden können
            //muss hier berücksichtigt werden.
            using (DlgDesignTemplate dlg = new DlgDesignTemplate())
            {
                // Each printing class is created with sample inputs only, so that
                // DlgDesignTemplate can edit its template. These are a pending-payments list over
                // all rows, a journal with fixed example totals, and statistics and statistic
                // details of the current mandator.
                using (LLPendingPayments pendingPayments = new LLPendingPayments(listViewDataSet, true, new VWPayment(), listLabel, imageList, false))
                {
                    using (LLPaymentJournal paymentJournal = new LLPaymentJournal(null, new VWArchiv(), listLabel, imageList, 12, 1234.55M, Strings.String288, "abcdefg.hij"))
                    {
                        // Datatable mit Fusszeile, Total der Statistiklisten und Totalzeilen auf neuster entwicklung
                        DataTable table;
                        // The statistics span 1 January to 31 December of the current year and use
                        // listLabel1 and imageList1 directly.
                        using (LLPaymentStatistic statistic = new LLPaymentStatistic(VWPayment.GetStatistics(UserContext.Instance.CurrentMandatorId, 0, new DateTime(DateTime.Today.Year, 1, 1), new DateTime(DateTime.Today.Year, 12, 31), out table), new VWPayment(), listLabel1, true, new DateTime(DateTime.Today.Year, 1, 1), new DateTime(DateTime.Today.Year, 12, 31), 0, Strings.String254))
                        {
                            using (LLPaymentStatisticDetails statisticDetails = new LLPaymentStatisticDetails(VWPayment.GetStatisticDetails(UserContext.Instance.CurrentMandatorId, 0, new DateTime(DateTime.Today.Year, 1, 1), new DateTime(DateTime.Today.Year, 12, 31)), new VWPayment(), listLabel1, true, new DateTime(DateTime.Today.Year, 1, 1), new DateTime(DateTime.Today.Year, 12, 31), 0, Strings.String254, imageList1))
                            {
                                dlg.SetTemplateClass(pendingPayments);
                                dlg.SetTemplateClass(paymentJournal);
                                dlg.SetTemplateClass(statistic);
                                dlg.SetTemplateClass(statisticDetails);
                                dlg.ShowDialog();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Queues DELETE through BeginInvoke, so it runs after the key event has finished.
        /// </summary>
        private void listViewDataSet_DeletePressed(object sender, KeyEventArgs e)
        {
            // Direkt HandleCommand aufrufen wuerde zu fehlern bei Multiselektion.
            BeginInvoke(new HandleCommandDelegate(HandleCommand), "DELETE");
        }

        /// <summary>
        /// Collects the non-empty payment IDs of the selected rows. A debit account Number longer
        /// than 24 characters stops the whole collection with a warning naming the number and its
        /// length, and an empty list is returned. For example, one 26-character number aborts the
        /// collection even if every other row is fine.
        /// </summary>
        private List<Guid> GetSelectedItemsIds()
        {
            List<Guid> dataSets = new List<Guid>();
            foreach (ListViewItem item in listViewDataSet.SelectedItems)
            {
                if (((OLVListItem)item).RowObject is VWPayment row && row.PaymentId != null)
                {
                    if (row.PaymentId != Guid.Empty)
                    {
                        if (row.Number != null && row.Number.Length > 24)
                        {
                            MessageBox.Show(string.Format(Strings.String326, row.Number, row.Number.Length, 24), Strings.String322, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return new List<Guid>();
                        }
                        dataSets.Add((Guid)row.PaymentId);
                    }
                }
            }
            return dataSets;
        }

        /// <summary>
        /// Code-line entry. A valid code line starts an ESR, WIR reference or ES payment dialog
        /// prefilled with account, amount, currency, reference and code line; other payment types
        /// do nothing. Without a code line but with a scanned QR code, the QR letter dialog opens
        /// instead.
        /// </summary>
        public void F8Pressed()
        {
            using (DlgCodeLine dlg = new DlgCodeLine())
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // Die Ergaenzende Zeile ist gueltig
                    if (dlg.CodeLine != null)
                    {
                        switch (dlg.CodeLine.PaymentType)
                        {
                            case Constants.PaymentType.ES_Einzahlung:
                                AddESR(string.Empty, dlg.CodeLine.GunstKonto, dlg.CodeLine.Betrag, dlg.CodeLine.Currency, Guid.Empty, dlg.CodeLine.ComReference, dlg.CodeLine.CodeLine, false);
                                break;
                            case Constants.PaymentType.ReferenceEvidenceWireTransfer:
                                AddWIRESR(string.Empty, dlg.CodeLine.GunstKonto, dlg.CodeLine.Betrag, dlg.CodeLine.Currency, Guid.Empty, dlg.CodeLine.ComReference, dlg.CodeLine.CodeLine, false);
                                break;
                            case Constants.PaymentType.BVR_ESP_Zahlung:
                                AddES(string.Empty, dlg.CodeLine.GunstKonto, dlg.CodeLine.Betrag, dlg.CodeLine.Currency, PaymentFlag.StandardPayment, Guid.Empty, dlg.CodeLine.ComReference, dlg.CodeLine.BcNummer, dlg.CodeLine.CodeLine, false);
                                break;
                        }
                    }
                    else if (dlg.QRCode != null)
                    {
                        using (DlgSwissQRCodeCreate dlgQr = new DlgSwissQRCodeCreate(dlg.QRCode, QRDialogTypes.LETTER))
                        {
                            dlgQr.ShowDialog();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts a new payment for a given beneficiary. PaymentManager.CreateNewPayment chooses
        /// the dialog, and the list reloads when the result is OK and a saved ID comes back.
        /// </summary>
        public void AddNewPayment(Guid beneficiaryID)
        {
            Guid affectedDSN;
            DialogResult result = PaymentManager.CreateNewPayment(this, beneficiaryID, out affectedDSN);
            if (result == DialogResult.OK && affectedDSN != Guid.Empty)
            {
                HandlwelleTroDialogResult(result, affectedDSN);
            }
        }

        /// <summary>
        /// Stops itself, so it fires once per restart. Exactly one selected row with a non-empty ID
        /// raises SelectionChanged with its account and name line. Zero or several selected rows
        /// raise it with empty strings, and a single row with an empty ID raises nothing.
        /// </summary>
        private void tmrArchiv_Tick(object sender, EventArgs e)
        {
            tmrArchiv.Stop();
            if (listViewDataSet.SelectedItems.Count == 1)
            {
                VWPayment dataRow = (VWPayment)((OLVListItem)listViewDataSet.SelectedItems[0]).RowObject;
                if (dataRow.PaymentId != Guid.Empty)
                {
                    string benAccount = dataRow.BenAccount;
                    string beneficiaryAddress1 = dataRow.GetBeneficiaryAddress().GetNameOrAddressLine1();
                    if (SelectionChanged != null)
                    {
                        SelectionChanged(benAccount, beneficiaryAddress1);
                    }
                }
            }
            else
            {
                if (SelectionChanged != null)
                {
                    SelectionChanged(string.Empty, string.Empty);
                }
            }
        }

        /// <summary>
        /// DlgFilter works on the panel's own filter object. On OK the list reloads and keeps the
        /// current selection, now against the new filter.
        /// </summary>
        private void FilterClicked()
        {
            DlgFilter dlg = new DlgFilter(this.PaymentFilter);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                RefreshList();
            }
        }

        /// <summary>
        /// Asks for confirmation, then archives the selected rows as of today with copy set to
        /// false. It reloads with the first row selected and notifies the archive view through
        /// FireArchivedPaymentsChanged.
        /// </summary>
        private void ArchiveClicked()
        {
            if (listViewDataSet.SelectedItems.Count <= 0)
            {
                MessageBox.Show(Strings.String86, Strings.String163, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            bool copy = false;
            if (MessageBox.Show(Strings.String167, Strings.String163, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            //Archivieren bzw. reaktivieren und auf dem Schirm machen
            if (ArchiveItems(copy))
            {
                RefreshList(Guid.Empty);

                EventCenter.FireArchivedPaymentsChanged(Guid.Empty);
            }
        }

        /// <summary>
        /// Address references are resolved before archiving. A failed conversion returns false, so
        /// nothing is archived or refreshed.
        /// </summary>
        private bool ArchiveItems(bool copy)
        {
            Guid[] xds = listViewDataSet.SelectedDSNs;

            if (xds.Any() && !PaymentAddressConversionManager.Convert(xds))
            {
                return false;
            }

            Payment.ArchiveOrReactivatwelleTros(DateTime.Today, xds, copy);
            return true;
        }

        /// <summary>
        /// Items without a Tag, such as the separator, are ignored.
        /// </summary>
        private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag != null)
            {
                // Damit der Aufruf auf die eigene Message Queue gestellt wird, damit evtl. Dialoge
                // die verweigerte Berechtigungen anzeigen das Menu geschlossen haben bevor sie
                // angezeigt werden.
                BeginInvoke(new HandleCommandDelegate(HandleCommand), e.ClickedItem.Tag.ToString());
            }
        }

        /// <summary>
        /// Restarting the 500 ms timer on each change delays the history update, so several quick
        /// changes lead to a single tmrArchiv_Tick. The selected total adds the Amount of each
        /// selected row through GetSafeDecimal; for example, 100.00 and 250.50 give a count of 2
        /// and a total of 350.50. PopulateDataListView calls this with null arguments to update
        /// listeners.
        /// </summary>
        private void listViewDataSet_SelectionChanged(object sender, EventArgs e)
        {
            // Falls die Auftragshistorie auf der Ansicht angezeigt wird, wird diese aktualisiert
            if (UserContext.Instance.PaymentsShowHistory)
            {
                tmrArchiv.Stop();
                tmrArchiv.Start();
            }

            // Aktualisieren der Totalisierung
            var _selectedCount = this.listViewDataSet?.SelectedItems?.Count ?? 0;
            var selectedTotal = 0.0m;
            this.listViewDataSet?.SelectedItems?.ForEach(i => selectedTotal += Utilities.GetSafeDecimal(((VWPayment)((OLVListItem)i).RowObject).Amount));
            PendingChanged?.Invoke(this.paymentCount, this.paymentTotal, _selectedCount, selectedTotal);
        }

        /// <summary>
        /// Passes mouse movement to the base class visa helper together with the visa column.
        /// </summary>
        private void listViewDataSet_MouseMove(object sender, MouseEventArgs e)
        {
            OnMouseMoveVisum(sender, e, this.listViewDataSet, this.olvColumnVisum);
        }

        /// <summary>
        /// Passes the visa users of the selected payment and the visa column to the base class
        /// handler. Nothing happens when no row is selected.
        /// </summary>
        private void listViewDataSet_Click(object sender, EventArgs e)
        {
            if (listViewDataSet.SelectedItem == null)
            {
                return;
            }

            //hole die Zahlung des angewählten Items
            VWPayment dataRow = (VWPayment)listViewDataSet.SelectedItem.RowObject;

            //Click Event für die Spalte mit dem Einzel/Doppel- Visum-Icon
            OnMouseClickVisum(sender, e, this.listViewDataSet, this.olvColumnVisum, dataRow.VisumUser1, dataRow.VisumUser2);
        }

        //Kommandos an das Payment, welches das Kontextmenu gerade hat.
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // Berechtigungen  prüfen
            bool _isPaymentEditAllowed = MandatorUserPermission.PermissionGranted(ComponentPermission.PaymentEdit);
            // TRANSFER depends on PaymentModify. The other row actions need a selection and
            // PaymentEdit, while NEW and address normalisation need only PaymentEdit.
            bool _isOnlineUpdateAllowed = MandatorUserPermission.PermissionGranted(ComponentPermission.PaymentModify);

            // Aktive Items prüfen
            int selectedItemCount = this.listViewDataSet.SelectedItems.Count;

            // PaymentEdit benötigt man bsp für den VEsrot (QR-Code oder ESR/OCR Code erfassen). Beim Anlegen einer neuen
            // Zahlung soll dieser deshalb nicht ausgeführt werden.
            this.NEW.Enabled = _isPaymentEditAllowed;

            // PaymentEdit benötigt man, damit gesperrte Zahlungen nicht editiert werden dürfen
            this.EDIT.Enabled = selectedItemCount > 0 && _isPaymentEditAllowed;

            // PaymentEdit benötigt man, damit gesperrte Zahlungen nicht editiert werden dürfen
            this.DELETE.Enabled = selectedItemCount > 0 && _isPaymentEditAllowed;

            // Benötigt PaymentEdit damit nicht andere Leute (Sichtberechtigung kann auf dem Mandanten gesetzt sein) Zahlungen anlegen können
            this.COPY.Enabled = selectedItemCount > 0 && _isPaymentEditAllowed;

            // PaymentEdit benötigt man, damit gesperrte Zhalungen nicht methodisch archiviert werden können.
            this.ARCHIVE.Enabled = selectedItemCount > 0 && _isPaymentEditAllowed;

            // Online Update ist nicht massgebend, wenn man Zahlungen auf den regulären Transfer Path legen kann
            this.TRANSFER.Enabled = selectedItemCount > 0 && _isOnlineUpdateAllowed;

            this.dauerauftragErstellenToolStripMenuItem.Enabled = selectedItemCount > 0 && _isPaymentEditAllowed;

            // PaymentEdit benötigt man wegen zugriff auf schreibende Alias-Konten-Funktionen
            this.menuItemNormalizeAdddress.Enabled = _isPaymentEditAllowed;
        }

        /// <summary>
        /// Raised by the list view itself. It reloads with the first row selected.
        /// </summary>
        private void listViewDataSet_PopulateListView(object sender, EventArgs e)
        {
            PopulateDataListView(Guid.Empty);
        }

        /// <summary>
        /// Starts the Bonjour scanner listener when the control loads, but only if the Scanner
        /// feature is on and the program is in demo mode or has a version string that
        /// System.Version can parse. A parse failure just leaves the version null. The listener
        /// reads its settings from IOSScanner.xml in the root data path.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            Version controlProgramVersion = null;
            try
            {
                controlProgramVersion = new Version(UserContext.Instance.ProgramVersion);
            }
            catch { }

            if (UserContext.Instance.IsEnabled(Feature.Scanner) && (UserContext.Instance.DemoMode || controlProgramVersion != null))
            {
                if (StartBonjourConnector)
                {
                    try
                    {
                        string iosScannerConfigfile = Path.Combine(UserContext.Instance.RootDataPath, "IOSScanner.xml");

                        bonjourConnector = new DeviceListener();
                        bonjourConnector.CodeLineEvent += BonjourConnector_CodeLineEvent;
                        bonjourConnector.LogEvent += BonjourConnector_LogEvent;
                        bonjourConnector.ConnectionStateEvent += BonjourConnector_ConnectionStateEvent;
                        bonjourConnector.Startup(iosScannerConfigfile);
                    }
                    catch (Exception ex)
                    {
                        // Nach einem Fehler wird kein weiterer Startversuch unternommen.
                        StartBonjourConnector = false;
                        // The log text depends on whether the exception message contains the code
                        // checked here.
                        if (ex?.Message?.Contains("80040154") == true)
                        {
                            // "Klasse nicht registriert"
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.UserAction, "Bonjour Service is not installed");
                        }
                        else
                        {
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.UserAction, "Error opening BonjourConnector", ex);
                        }
                    }
                }
            }
        }

        private delegate void ConnectionStateEvent(DeviceListener.enumConnectionState connectionState);

        private delegate void CodeLineEvent(string text);

        private delegate void LogEvent(string name, string msg);

        /// <summary>
        /// Static, so it applies to all panels in the process. The first failed start sets it to
        /// false, and no later panel tries again.
        /// </summary>
        private static bool StartBonjourConnector { get; set; } = true;

        /// <summary>
        /// Listener events arrive on another thread. Invoke runs the same handler again on the UI
        /// thread and blocks the listener thread until it returns.
        /// </summary>
        private void BonjourConnector_ConnectionStateEvent(DeviceListener.enumConnectionState connectionState)
        {
            if (this.InvokeRequired)
            {
                ConnectionStateEvent connectionStateEventDelegate = new ConnectionStateEvent(BonjourConnector_ConnectionStateEvent);
                this.Invoke(connectionStateEventDelegate, connectionState);
            }
            else
            {
                BonjourState?.Invoke(connectionState);
            }
        }

        private void BonjourConnector_LogEvent(string name, string msg)
        {
            // Damit die Messages vom Eventhandlerthread in den UI-Thread gehen
            if (this.InvokeRequired)
            {
                LogEvent logEventDelegate = new LogEvent(BonjourConnector_LogEvent);
                this.Invoke(logEventDelegate, name, msg);
            }
            else
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.UserAction, name + " - " + msg);
            }
        }

        /// <summary>
        /// Bonjour hat einen Code geliefert. Die Verarbeitung erfoglt UI-Thread
        /// </summary>
        /// <param name="code">Der Inhalt des gescannten QR-Codes</param>
        private void BonjourConnector_CodeLineEvent(string code)
        {
            // Codes that start with SPC after leading whitespace are parsed as Swiss QR codes,
            // validated and shown in the QR letter dialog. Anything else is checked as a code line
            // and dispatched to the ESR, WIR reference or ES dialog. Failures are logged and shown
            // in a balloon, and an unparsable QR code also in a message box.
            if (this.InvokeRequired)
            {
                CodeLineEvent codeLineEvent = new CodeLineEvent(BonjourConnector_CodeLineEvent);
                this.Invoke(codeLineEvent, code);
            }
            else
            {
                // Einlesen als QR-Code mit Start SPC
                if (!string.IsNullOrEmpty(code) && code.TrimStart().StartsWith("SPC"))
                {
                    SwissQRCode qrCode = SwissQRCode.Parse(code);
                    if (qrCode != null)
                    {
                        // Validierung des QR Codes auf Format-Korrektheit und Syntax
                        // z.B. Adresstypkombination, Adress oder Betraglänge, Companie Iban oder ESR-Referenzart IBAN etc.
                        // Sind mehere Fehler gemeldet, wird nur die erste Fehlermeldung im Balloon angezeigt und geloggt.
                        List<string> errorList = new List<string>();
                        if (!qrCode.Validate(errorList))
                        {
                            // Only the first validation error is shown. An empty error list gives
                            // a generic text.
                            string errorMessage = errorList.Any() ? errorList[0] : $"Unknown QR code error";
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.UserAction, errorMessage);
                            Balloon.Instance.ShowBalloonMessage(this, errorMessage, this, true);
                            return;
                        }

                        string logString = string.Format("Codierzeile - Typ: {0}, IBAN: {1}, Referenz: {2}, Betrag: {3:0.00}, Währung: {4}", qrCode.Header.QRType, qrCode.CreditorInformation.Iban, qrCode.PaymentReference.Reference, qrCode.PaymentInformation.Amount, qrCode.PaymentInformation.CurrencyCode);
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.UserAction, logString);

                        //Das Parsen ergibt die Werte
                        using (DlgSwissQRCodeCreate dlg = new DlgSwissQRCodeCreate(qrCode, QRDialogTypes.LETTER))
                        {
                            dlg.ShowDialog();
                        }
                    }
                    else
                    {
                        string logString = $"Invalid QRCode: {code}";
                        Balloon.Instance.ShowBalloonMessage(this, logString, this, true);
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.UserAction, logString);
                        MessageBox.Show(this, Strings.QRCode_Fehler, Strings.QRCode_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                // Ansonsten als Codierzeile einlesen
                else
                {
                    CodeLineFunction parms = new CodeLineFunction();

                    parms.CodeLine = code;

                    string strError = string.Empty;
                    // On failure the error text is shown in a balloon and logged, and no dialog
                    // opens.
                    if (!parms.VerifyCode(ref strError))
                    {
                        Balloon.Instance.ShowBalloonMessage(this, strError, this, true);
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.UserAction, strError);
                        return;
                    }

                    // Only these three payment types start a dialog. Code lines of any other type
                    // end here without a message.
                    switch (parms.PaymentType)
                    {
                        case Constants.PaymentType.ES_Einzahlung:
                            AddESR("", parms.GunstKonto, parms.Betrag, parms.Currency, Guid.Empty, parms.ComReference, parms.CodeLine, false);
                            break;

                        case Constants.PaymentType.ReferenceEvidenceWireTransfer:
                            AddWIRESR("", parms.GunstKonto, parms.Betrag, parms.Currency, Guid.Empty, parms.ComReference, parms.CodeLine, false);
                            break;

                        case Constants.PaymentType.BVR_ESP_Zahlung:
                            AddES("", parms.GunstKonto, parms.Betrag, parms.Currency, PaymentFlag.StandardPayment, Guid.Empty, parms.ComReference, parms.BcNummer, parms.CodeLine, false);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the DtaProtocol in a field, because the background worker handlers below need the
        /// same instance. The field is cleared when the worker completes.
        /// </summary>
        public void DownloadDtaProtocol()
        {
            dtaProtocolDownload = new DtaProtocol();
            dtaProtocolDownload.DownloadDtaProtocol(bgWorkerProtocol, this);
        }

        private DtaProtocol dtaProtocolDownload = null;

        /// <summary>
        /// Runs on the worker thread and only forwards the event arguments to the DtaProtocol
        /// instance.
        /// </summary>
        private void bgWorkerProtocol_DoWork(object sender, DoWorkEventArgs e)
        {
            dtaProtocolDownload.BackgroundWorkerProtocol_DoWork(e);
        }

        /// <summary>
        /// After the DtaProtocol's own completion handling, received e-documents are passed on for
        /// import. This happens only when the thread bag, response bag and transfer bag exist and
        /// the document list is non-empty. Any exception from this step is logged rather than
        /// thrown, and the field is cleared in every case.
        /// </summary>
        private void bgWorkerProtocol_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            dtaProtocolDownload.BackgroundWorkerProtocol_RunWorkerCompleted(e, this, listViewDataSet);

            try
            {
                if (dtaProtocolDownload.savedProtocolThreadBag != null &&
                    dtaProtocolDownload.savedProtocolThreadBag.ResponseBag != null &&
                    dtaProtocolDownload.savedProtocolThreadBag.TransferBag != null &&
                    dtaProtocolDownload.savedProtocolThreadBag.ResponseBag.ListEDocumentInfos != null &&
                    dtaProtocolDownload.savedProtocolThreadBag.ResponseBag.ListEDocumentInfos.Count > 0)
                {
                    EventCenter.FireImportEDocuments(dtaProtocolDownload.savedProtocolThreadBag.ResponseBag, dtaProtocolDownload.savedProtocolThreadBag.TransferBag.ValnerelClearingNo, this.Parent.Handle, false);
                }
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.UserAction, ex);
            }

            dtaProtocolDownload = null;
        }

        /// <summary>
        /// EDIT and DELETE need a selection and are judged by the first selected payment. Type 16
        /// accepts PaymentEdit or OnlineUpdate, and every other type needs PaymentEdit. All other
        /// commands accept PaymentEdit or OnlineUpdate. An empty selection returns false without a
        /// message.
        /// </summary>
        private bool HandleSelectedItemPermission(string command)
        {
            if (command == "EDIT" || command == "DELETE")
            {
                if (listViewDataSet.SelectedItems.Count == 0)
                {
                    return false;
                }

                if (((VWPayment)((OLVListItem)listViewDataSet.SelectedItems[0]).RowObject).PaymentType == 16)
                {
                    if (!MandatorUserPermission.PermissionGranted(ComponentPermission.PaymentEdit) && !MandatorUserPermission.PermissionGranted(ComponentPermission.OnlineUpdate))
                    {
                        MandatorUserPermission.ShowErrorMessage(ComponentPermission.PaymentEdit, Strings.String50);
                        return false;
                    }
                }
                else if (!MandatorUserPermission.PermissionGranted(ComponentPermission.PaymentEdit, Strings.String50))
                {
                    return false;
                }
            }
            else
            {
                if (!MandatorUserPermission.PermissionGranted(ComponentPermission.PaymentEdit) && !MandatorUserPermission.PermissionGranted(ComponentPermission.OnlineUpdate))
                {
                    MandatorUserPermission.ShowErrorMessage(ComponentPermission.PaymentEdit, Strings.String50);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Works only with exactly one selected row and a non-empty ID. The conversion result is
        /// not used, and the list is not reloaded.
        /// </summary>
        private void NormalizeAddress()
        {
            // Zugriff auf die markierte Zeile (gesperrte Zahlungen werden auch angezeigt aber es darf nix damit gemacht werden)
            if (listViewDataSet.SelectedItems.Count == 1)
            {
                // Adressverweise markierter Zahlung auflösen
                Guid dsn = listViewDataSet.SelectedDSNs[0];
                if (dsn != Guid.Empty)
                {
                    PaymentAddressConversionManager.Convert(dsn);
                }
            }
        }

        /// <summary>
        /// Copies the list's sort into TransferPendingPaymentsManager. SortBy starts as the
        /// column's AspectName and is replaced by a data field name for the known columns; for
        /// example, olvColumnBeg with AspectName PABegAddr1 sorts by BenAddr1. Columns not listed,
        /// such as the visa or source column, keep their AspectName. A null column, or one without
        /// AspectName, resets the sort to none.
        /// </summary>
        private void ListViewDataSet_SortColumnChanged(ZalroRix.Shared.GUI.Controls.OLVColumn sortColumn, System.Windows.Forms.SortOrder sortOrder)
        {
            // Sortierung der Spalten setzen
            if (sortColumn != null && !string.IsNullOrEmpty(sortColumn.AspectName))
            {
                TransferPendingPaymentsManager.SortBy = sortColumn.AspectName;
                TransferPendingPaymentsManager.SortOrder = sortOrder;

                if (sortColumn == olvColumnBeg) { TransferPendingPaymentsManager.SortBy = "BenAddr1"; return; }
                if (sortColumn == olvColumnTermin) { TransferPendingPaymentsManager.SortBy = "DueDate"; return; }
                if (sortColumn == olvColumnWaehrung) { TransferPendingPaymentsManager.SortBy = "Currency"; return; }
                if (sortColumn == olvColumnBetrag) { TransferPendingPaymentsManager.SortBy = "Amount"; return; }
                if (sortColumn == olvColumnBegKonto) { TransferPendingPaymentsManager.SortBy = "BenAccount"; return; }
                if (sortColumn == olvColumnLastkonto) { TransferPendingPaymentsManager.SortBy = "Number"; return; }
                if (sortColumn == olvColumnBookingtext) { TransferPendingPaymentsManager.SortBy = "Bookingtext"; return; }
                if (sortColumn == olvColumnFibu) { TransferPendingPaymentsManager.SortBy = "CMBookingId"; return; }
                if (sortColumn == olvColumnPayList) { TransferPendingPaymentsManager.SortBy = "ListName"; return; }
                if (sortColumn == olvColumnDescription) { TransferPendingPaymentsManager.SortBy = "Description"; return; }
            }
            else // Sortierung auf Default setzen
            {
                TransferPendingPaymentsManager.SortBy = string.Empty;
                TransferPendingPaymentsManager.SortOrder = System.Windows.Forms.SortOrder.None;
            }
        }

        /// <summary>
        /// Unsubscribes from PendingPaymentsChanged and AccountListModified and shuts the scanner
        /// listener down before the base class disposes. A failed shutdown is logged instead of
        /// thrown.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                EventCenter.PendingPaymentsChanged -= new EventCenter.PendingPaymentsChangedHandler(this.OnPendingPaymentsChanged);
                EventCenter.AccountListModified -= new EventCenter.AccountListModifiedHandler(this.EventCenter_AccountListModified);

                if (bonjourConnector != null)
                {
                    try
                    {
                        bonjourConnector.Shutdown();
                        bonjourConnector = null;
                    }
                    catch (Exception ex)
                    {
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.UserAction, "Error closing BonjourConnector", ex);
                    }
                }
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem DELETE;
        private ZalroRix.Shared.GUI.Controls.Panels.PanelTitle panelTitle1;
        public ZalroRix.Shared.GUI.Controls.DataListView listViewDataSet;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnBeg;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnTermin;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnBegKonto;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnLastkonto;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnWaehrung;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnBetrag;
        /// <summary>
        /// Delay between a selection change and SelectionChanged. listViewDataSet_SelectionChanged
        /// restarts it, and its own tick stops it.
        /// </summary>
        private System.Windows.Forms.Timer tmrArchiv;
        private System.Windows.Forms.ToolStripMenuItem NEW;
        private System.Windows.Forms.ToolStripMenuItem EDIT;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem ARCHIVE;
        private System.Windows.Forms.ToolStripMenuItem TRANSFER;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnFibu;
        private System.Windows.Forms.ToolStripMenuItem COPY;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnVisum;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnSource;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnBookingtext;
        private combit.Reporting.ListLabel listLabel1;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnPayList;
        /// <summary>
        /// Runs the protocol download. Both of its handlers forward to dtaProtocolDownload.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bgWorkerProtocol;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnMessage;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnDescription;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnIsSalary;
        private System.Windows.Forms.ToolStripMenuItem dauerauftragErstellenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuItemNormalizeAdddress;

        /// <summary>
        /// Designer setup. The Tag of each context-menu item is the command string passed to
        /// HandleCommand; for example, dauerauftragErstellenToolStripMenuItem carries GENERATESO.
        /// imageList1 and imageList2 hold 14 images each, at the indices 0 to 13 that the
        /// ImageGetter of the Beg column returns. The list starts sorted ascending, in Details
        /// view, without groups and with the salary column hidden; the timer interval is 500 ms.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PendentListPanel));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.NEW = new System.Windows.Forms.ToolStripMenuItem();
            this.EDIT = new System.Windows.Forms.ToolStripMenuItem();
            this.DELETE = new System.Windows.Forms.ToolStripMenuItem();
            this.COPY = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ARCHIVE = new System.Windows.Forms.ToolStripMenuItem();
            this.panelTitle1 = new ZalroRix.Shared.GUI.Controls.Panels.PanelTitle();
            this.TRANSFER = new System.Windows.Forms.ToolStripMenuItem();
            this.dauerauftragErstellenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemNormalizeAdddress = new System.Windows.Forms.ToolStripMenuItem();
            this.tmrArchiv = new System.Windows.Forms.Timer(this.components);
            this.listViewDataSet = new ZalroRix.Shared.GUI.Controls.DataListView();
            this.olvColumnBeg = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnVisum = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnTermin = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnWaehrung = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnBetrag = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnBegKonto = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnLastkonto = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnDescription = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnBookingtext = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnFibu = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnSource = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnPayList = new ZalroRix.Shared.GUI.Controls.OLVColumn();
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
            this.imageList2.Images.SetKeyName(13, "Icon_QR_Code_32x32.png");
            //
            // contextMenuStrip1
            //
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NEW,
            this.EDIT,
            this.DELETE,
            this.COPY,
            this.toolStripSeparator1,
            this.ARCHIVE,
            this.TRANSFER,
            this.dauerauftragErstellenToolStripMenuItem,
            this.menuItemNormalizeAdddress});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            this.contextMenuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
            //
            // menuItemNEW
            //
            resources.ApplyResources(this.NEW, "NEW");
            this.NEW.Name = "NEW";
            this.NEW.Tag = "NEW";
            //
            // menuItemEDIT
            //
            resources.ApplyResources(this.EDIT, "EDIT");
            this.EDIT.Name = "EDIT";
            this.EDIT.Tag = "EDIT";
            //
            // menuItemDELETE
            //
            resources.ApplyResources(this.DELETE, "DELETE");
            this.DELETE.Name = "DELETE";
            this.DELETE.Tag = "DELETE";
            //
            // menuItemCOPY
            //
            resources.ApplyResources(this.COPY, "COPY");
            this.COPY.Name = "COPY";
            this.COPY.Tag = "COPY";
            //
            // toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            //
            // menuItemARCHIVE
            //
            resources.ApplyResources(this.ARCHIVE, "ARCHIVE");
            this.ARCHIVE.Name = "ARCHIVE";
            this.ARCHIVE.Tag = "ARCHIVE";
            //
            // menuItemTRANSFER
            //
            resources.ApplyResources(this.TRANSFER, "TRANSFER");
            this.TRANSFER.Name = "TRANSFER";
            this.TRANSFER.Tag = "TRANSFER";
            //
            // dauerauftragErstellenToolStripMenuItem
            //
            resources.ApplyResources(this.dauerauftragErstellenToolStripMenuItem, "dauerauftragErstellenToolStripMenuItem");
            this.dauerauftragErstellenToolStripMenuItem.Name = "dauerauftragErstellenToolStripMenuItem";
            this.dauerauftragErstellenToolStripMenuItem.Tag = "GENERATESO";
            //
            // menuItemNormalizeAdddress
            //
            this.menuItemNormalizeAdddress.Name = "menuItemNormalizeAdddress";
            resources.ApplyResources(this.menuItemNormalizeAdddress, "menuItemNormalizeAdddress");
            this.menuItemNormalizeAdddress.Tag = "NormalizeAddress";
            this.menuItemNormalizeAdddress.Text = Strings.NormalizeAddress;
            //
            // timerArchiv
            //
            this.tmrArchiv.Interval = 500;
            this.tmrArchiv.Tick += new System.EventHandler(this.tmrArchiv_Tick);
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
            this.olvColumnBeg,
            this.olvColumnVisum,
            this.olvColumnTermin,
            this.olvColumnWaehrung,
            this.olvColumnBetrag,
            this.olvColumnBegKonto,
            this.olvColumnLastkonto,
            this.olvColumnDescription,
            this.olvColumnBookingtext,
            this.olvColumnFibu,
            this.olvColumnSource,
            this.olvColumnPayList,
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
            this.listViewDataSet.Tag = "PendentView";
            this.listViewDataSet.UseCompatibleStateImageBehavior = false;
            this.listViewDataSet.View = System.Windows.Forms.View.Details;
            this.listViewDataSet.SelectionChanged += new System.EventHandler(this.listViewDataSet_SelectionChanged);
            this.listViewDataSet.DeletePressed += new ZalroRix.Shared.GUI.Controls.ObjectListView.DeletePressedHandler(this.listViewDataSet_DeletePressed);
            this.listViewDataSet.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewDataSet_ItemDrag);
            this.listViewDataSet.VisibleChanged += new System.EventHandler(this.listViewDataSet_VisibleChanged);
            this.listViewDataSet.Click += new System.EventHandler(this.listViewDataSet_Click);
            this.listViewDataSet.DoubleClick += new System.EventHandler(this.listViewDataSet_DoubleClick);
            this.listViewDataSet.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewDataSet_KeyDown);
            this.listViewDataSet.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listViewDataSet_MouseMove);
            //
            // olvColumnBeg
            //
            this.olvColumnBeg.AspectName = "PABegAddr1";
            this.olvColumnBeg.IsEditable = false;
            this.olvColumnBeg.IsTileViewColumn = true;
            this.olvColumnBeg.Tag = "BEG";
            resources.ApplyResources(this.olvColumnBeg, "olvColumnBeg");
            //
            // olvColumnVisum
            //
            this.olvColumnVisum.AspectName = "PAVisum";
            this.olvColumnVisum.Tag = "VISUM";
            resources.ApplyResources(this.olvColumnVisum, "olvColumnVisum");
            this.olvColumnVisum.UserCanChangeVisibility = false;
            //
            // olvColumnTermin
            //
            this.olvColumnTermin.AspectName = "PATermin";
            this.olvColumnTermin.AspectToStringFormat = "{0:d}";
            resources.ApplyResources(this.olvColumnTermin, "olvColumnTermin");
            this.olvColumnTermin.IsEditable = false;
            this.olvColumnTermin.IsTileViewColumn = true;
            this.olvColumnTermin.Tag = "DUEDATE";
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
            // olvColumnFibu
            //
            this.olvColumnFibu.AspectName = "PAFibu";
            this.olvColumnFibu.Tag = "FIBU";
            resources.ApplyResources(this.olvColumnFibu, "olvColumnFibu");
            //
            // olvColumnSource
            //
            this.olvColumnSource.AspectName = "PASource";
            this.olvColumnSource.Tag = "SOURCE";
            resources.ApplyResources(this.olvColumnSource, "olvColumnSource");
            //
            // olvColumnPayList
            //
            this.olvColumnPayList.AspectName = "PAPayList";
            this.olvColumnPayList.Tag = "PAYLIST";
            resources.ApplyResources(this.olvColumnPayList, "olvColumnPayList");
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
            this.listLabel1.DataBindingMode = combit.Reporting.DataBindingMode.GenericDataSource;
            this.listLabel1.DrilldownAvailable = true;
            this.listLabel1.EMFResolution = 100;
            this.listLabel1.FileRepository = null;
            this.listLabel1.GenericMaximumRecordCount = -1;
            this.listLabel1.LicensingInfo = "<LICENSING_INFO>";
            this.listLabel1.LockNextChar = '\u2060';
            this.listLabel1.MaxRTFVersion = ((ushort)(65280));
            this.listLabel1.PhantomSpace = '\u200B';
            this.listLabel1.PreviewControl = null;
            this.listLabel1.Unit = combit.Reporting.LlUnits.Measureable;
            this.listLabel1.UseHardwareCopiesForLabels = false;
            this.listLabel1.UseTableSchemaForDesignMode = false;
            //
            // bgWorkerProtocol
            //
            this.bgWorkerProtocol.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorkerProtocol_DoWork);
            this.bgWorkerProtocol.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorkerProtocol_RunWorkerCompleted);
            //
            // $this
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listViewDataSet);
            this.Controls.Add(this.panelTitle1);
            this.Name = "PendentListPanel";
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Designer generated code

        #endregion Private Methodes
    }
}
