/*
 * Shows the archived payments of the current mandator in a list and handles the commands a user
 * can run on them. The list is filled only once the control is visible: VisibleChanged does the
 * first load, and RefreshList repopulates at once when visible or marks the list stale otherwise.
 * PopulateDataListView loads the filtered archive on a worker while a parallel task fetches the
 * stored Pain002 states, then, in a completion action, installs column getters that read the rows
 * and the state dictionary. Menu clicks, the Delete key and outside callers all end in
 * HandleCommand, which dispatches on a command string. A one-shot timer triggers the
 * missing-Pain002 check after a mandator change, and a BackgroundWorker hands protocol downloads
 * to a DtaProtocol instance that lives for a single download.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.Printing.Forms;
using ZalroRix.Shared.Core.Extensions;
using SELLAZA.CoreLib;

namespace ZalroRix.PaymentComponents.PCPayments.Controls
{
    public partial class ArchivListPanel : PendentAndArchivListParent
    {
        /// <summary>
        /// Signature of HandleCommand; the panel passes it to BeginInvoke so that a command string
        /// can be queued onto the UI message loop.
        /// </summary>
        public delegate void HandleCommandDelegate(string strCommand);

        /// <summary>
        /// False until VisibleChanged has done the first load, and reset to false whenever
        /// RefreshList runs while the list is hidden, so that the next time the list is shown it is
        /// populated again instead of showing old rows.
        /// </summary>
        private bool listInitialized;

        public int SelectedCount
        {
            get
            {
                // Before the first load the selection is reported as 0, whatever the list control
                // holds.
                return listInitialized ? listViewDataSet.SelectedItems.Count : 0;
            }
        }
        /// <summary>
        /// Archive filter created in the constructor and read by every load; FilterClicked hands
        /// this same instance to the filter dialog, so edits made there take effect on the next
        /// RefreshList.
        /// </summary>
        public ZalroRix.Shared.DAL.DalUserData.PaymentFilter PaymentFilter { get; }
        /// <summary>
        /// Count and sum over the whole filtered archive, filled by reference in VWArchiv.GetTotals
        /// during each load and reported by ArchiveChanged next to the selection totals.
        /// </summary>
        private int paymentCount;
        private decimal paymentTotal;

        /// <summary>
        /// Mandator id for which the Pain002 timer was last started; CheckForPain002 compares the
        /// current mandator against it so that each mandator triggers the check only once. It
        /// starts at 0, so the first check fires unless the current mandator id is itself 0.
        /// </summary>
        internal int LastMandatorId { get; set; }

        /// <summary>
        /// Set by DownloadDtaProtocol before the worker runs and cleared after RunWorkerCompleted,
        /// so both worker handlers work on the same download object.
        /// </summary>
        ZalroRix.PaymentComponents.PCPayments.Classes.DtaProtocol dtaProcotolDownload;

        /// <summary>
        /// ArchiveChanged reports archive and selection totals, PendentUpdated follows a successful
        /// reactivation, and F8Pressed follows a details dialog that closes with Abort.
        /// </summary>
        public event PaymentViewArchiveChanged ArchiveChanged;
        public event ArchivContainerPendentUpdated PendentUpdated;
        public event F8PressedHandler F8Pressed;

        #region Constructor and Destructor

        public ArchivListPanel()
        {
            // Designer setup must run first because every later line uses controls it creates.
            InitializeComponent();
            panelTitle1.Caption = Strings.String51;
            panelTitle1.MainTitle = true;
            // The filter is typed for the archive, which is the set of payments this panel lists.
            this.PaymentFilter = new ZalroRix.Shared.DAL.DalUserData.PaymentFilter(ZalroRix.Shared.DAL.DalUserData.PaymentFilter.PaymentFilterType.Archiv);

            // Columns are initialized before PopulateListView is wired, so a populate request from
            // the list control always finds the columns prepared.
            listViewDataSet.InitializeColumns();
            listViewDataSet.PopulateListView += listViewDataSet_PopulateListView;

            // Archive changes, account list changes and payment synchronization all lead to
            // RefreshList, which keeps the current selection; a component switch and the
            // CheckForPain002 event lead to the Pain002 check.
            EventCenter.ArchivedPaymentsChanged += EventCenter_ArchivedPaymentsChanged;
            EventCenter.AccountListModified += EventCenter_AccountListModified;
            EventCenter.PCComponentSwitched += EventCenter_PCComponentSwitched;
            EventCenter.CheckForPain002 += EventCenter_CheckForPain002;
            Classes.AssemblyEventCenter.ReactivatwelleTros +=
                AssemblyEventCenter_ReactivatwelleTros;
            EventCenter.PaymentsSynchronized += EventCenter_PaymentsSynchronized;
        }

        /// <summary>
        /// Reloads after payments are synchronized, keeping the ids that are currently selected.
        /// </summary>
        void EventCenter_PaymentsSynchronized()
        {
            RefreshList();
        }

        /// <summary>
        /// Runs the same reactivation as the REACTIV command on the current selection, including
        /// the warning when nothing is selected.
        /// </summary>
        void AssemblyEventCenter_ReactivatwelleTros()
        {
            ReactivateClicked();
        }

        /// <summary>
        /// The status column is shown only when a mandator is available and at least one payment
        /// carries a Pain002 status; a null or empty collection hides it. This query runs again on
        /// every load.
        /// </summary>
        private void SetColumnStatus()
        {
            bool isVisible = false;
            if (ZalroRix.Shared.Core.UserContext.Instance.CurrentMandatorAvailable)
            {
                var col = ZalroRix.Shared.DAL.DalUserData.Payment.GetPaymentCollectionWithPain002Status();
                isVisible = (col != null && col.Count > 0);
            }
            olvColumnStatus.IsVisible = isVisible;
        }

        /// <summary>
        /// F5 reloads the list while keeping the selection, and marks the key as handled so the
        /// list control does not act on it as well.
        /// </summary>
        private void listViewDataSet_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                this.RefreshList();
                e.Handled = true;
            }
        }

        void EventCenter_AccountListModified()
        {
            RefreshList();
        }

        /// <summary>
        /// The payment id in the event is not used; the whole list is reloaded and the current
        /// selection is restored.
        /// </summary>
        void EventCenter_ArchivedPaymentsChanged(Guid paymentId)
        {
            RefreshList();
        }

        /// <summary>
        /// Only a switch to the component keyed "PAYMENTS" counts, and only while the list is
        /// visible and already loaded, so a hidden panel does not start the check.
        /// </summary>
        void EventCenter_PCComponentSwitched(string key)
        {
            if (key == "PAYMENTS" && listViewDataSet.Visible && listInitialized)
                this.CheckForPain002();
        }

        void EventCenter_CheckForPain002()
        {
            this.CheckForPain002();
        }

        /// <summary>
        /// Does nothing without a current mandator. With one, it starts the timer only when the
        /// mandator differs from the last one recorded, then records it; calling again for the same
        /// mandator has no effect until the mandator changes.
        /// </summary>
        public void CheckForPain002()
        {
            if (ZalroRix.Shared.Core.UserContext.Instance.CurrentMandatorAvailable)
            {
                if (this.LastMandatorId != Shared.Core.UserContext.Instance.CurrentMandatorId)
                {
                    // The timer, set to 5000 ms in the designer, stops itself on its first tick,
                    // so the check runs once, about five seconds after this call.
                    this.timerPain002.Start();
                    this.LastMandatorId = Shared.Core.UserContext.Instance.CurrentMandatorId;
                }
            }
        }

        #endregion

        #region [Publics]

        /// <summary>
        /// Reloads while keeping whatever payments are selected now; the ids are read before
        /// PopulateDataListView clears the list.
        /// </summary>
        public void RefreshList()
        {
            var selectedGuids = listViewDataSet.SelectedDSNs;
            RefreshList(selectedGuids);
        }

        /// <summary>
        /// Passing Guid.Empty here makes the reload select the first row instead of any payment.
        /// </summary>
        public void RefreshList(Guid affectedDSN)
        {
            RefreshList(new Guid[] { affectedDSN });
        }

        public void RefreshList(Guid[] affectedDSNs)
        {
            // When the list is hidden no load happens; clearing listInitialized makes
            // VisibleChanged do the load once the list is shown again.
            if (listViewDataSet.Visible)
                PopulateDataListView(affectedDSNs);
            else
                this.listInitialized = false;
        }

        /// <summary>
        /// Command strings come from the Tag values of the designer's menu items and from outside
        /// callers; a string that matches no case is silently ignored.
        /// </summary>
        public void HandleCommand(string strCommand)
        {
            switch (strCommand)
            {
                case "NormalizeAddress":
                    NormalizeAddress();
                    break;
                case "ConvertPaymentToStandingOrder":
                    ConvertPaymentToStandingOrder();
                    break;
                case "DELETE":
                    DeleteClicked();
                    break;
                case "REACTIV":
                    ReactivateClicked();
                    break;
                case "DETAILS":
                    DetailsClicked();
                    break;
                case "StatusRejected":
                    // The three status commands map to the Tags of the status submenu items and
                    // write the chosen status to every selected payment.
                    SetStatus(Classes.Pain002Feedback.StatusCode.Rejected);
                    break;
                case "StatusAccepted":
                    SetStatus(Classes.Pain002Feedback.StatusCode.Accepted);
                    break;
                case "StatusClosed":
                    SetStatus(Classes.Pain002Feedback.StatusCode.Closed);
                    break;
                case "FILTER":
                    FilterClicked();
                    break;
                case "DTAPROTOCOL":
                    DownloadDtaProtocol();
                    break;
                case "PRINTER":
                    // PRINTER, PREVIEW, PDF and HTML share PrintClicked and differ only in the
                    // output target.
                    PrintClicked(PrinterOutput.Printer);
                    break;
                case "PrintPaymentJournal":
                    PrintPaymentJournalClicked(PrinterOutput.Printer);
                    break;
                case "PREVIEW":
                    PrintClicked(PrinterOutput.Preview);
                    break;
                case "PDF":
                    PrintClicked(PrinterOutput.File);
                    break;
                case "HTML":
                    PrintClicked(PrinterOutput.Html);
                    break;
                case "LLDESIGNEROPTION":
                    DesignTemplates();
                    break;
                case "EXCEL":
                    ExcelClicked();
                    break;
                case "CSV":
                    CsvClicked();
                    break;
                case "VIEW_SMALL":
                    this.listViewDataSet.View = System.Windows.Forms.View.SmallIcon;
                    break;
                case "VIEW_LIST":
                    this.listViewDataSet.View = System.Windows.Forms.View.List;
                    break;
                case "VIEW_DETAILS":
                    this.listViewDataSet.View = System.Windows.Forms.View.Details;
                    break;
                case "VIEW_LARGE":
                    this.listViewDataSet.View = System.Windows.Forms.View.LargeIcon;
                    break;
                case "VIEW_REFRESH":
                    this.RefreshList();
                    break;
                case "VIEW_BEG":
                    this.listViewDataSet.Sort(olvColumnBeg);
                    break;
                case "VIEW_TERMIN":
                    this.listViewDataSet.Sort(olvColumnTermin);
                    break;
                case "VIEW_ARCHIV":
                    this.listViewDataSet.Sort(olvColumnArchiv);
                    break;
                case "VIEW_BETRAG":
                    this.listViewDataSet.Sort(olvColumnBetrag);
                    break;
                case "VIEW_BEGKONTO":
                    this.listViewDataSet.Sort(olvColumnBegKonto);
                    break;
                case "VIEW_LASTKONTO":
                    this.listViewDataSet.Sort(olvColumnLastkonto);
                    break;
                case "VIEW_GROUPS":
                    // Groups are toggled, then the list is sorted again by the current sort column
                    // so that the grouping is rebuilt for the new setting.
                    this.listViewDataSet.ShowGroups = !this.listViewDataSet.ShowGroups;
                    this.listViewDataSet.Sort(this.listViewDataSet.SortColumnIndex);
                    break;
                case "STATISTICS":
                    StatisticsClicked();
                    break;
            }
        }

        /// <summary>
        /// Refreshes a drop-down menu just before it opens: sort entries for hidden columns are
        /// hidden, the entry for the current sort column is checked, view entries are checked to
        /// match the current view, and the PDF and HTML entries get their standard icons.
        /// </summary>
        public void HandleDropDownOpening(System.Windows.Forms.ToolStripItemCollection items)
        {
            foreach (System.Windows.Forms.ToolStripItem ti in items)
            {
                // The check compares exact types, so separators and any type derived from
                // ToolStripMenuItem are skipped, which keeps the casts to ToolStripMenuItem below
                // valid.
                if (ti.GetType() != typeof(System.Windows.Forms.ToolStripMenuItem))
                {
                    continue;
                }

                // Items without a Tag have no command, so there is nothing to update.
                if (ti.Tag == null)
                {
                    continue;
                }

                switch (ti.Tag.ToString())
                {
                    case "VIEW_BEG":
                        // A sort entry is offered only while its column is visible, and it is
                        // checked when that column's index equals SortColumnIndex.
                        ti.Visible = olvColumnBeg.IsVisible;
                        ((ToolStripMenuItem)ti).Checked = this.listViewDataSet.SortColumnIndex == olvColumnBeg.Index;
                        break;
                    case "VIEW_TERMIN":
                        ti.Visible = olvColumnTermin.IsVisible;
                        ((ToolStripMenuItem)ti).Checked = this.listViewDataSet.SortColumnIndex == olvColumnTermin.Index;
                        break;
                    case "VIEW_ARCHIV":
                        ti.Visible = olvColumnArchiv.IsVisible;
                        ((ToolStripMenuItem)ti).Checked = this.listViewDataSet.SortColumnIndex == olvColumnArchiv.Index;
                        break;
                    case "VIEW_BETRAG":
                        ti.Visible = olvColumnBetrag.IsVisible;
                        ((ToolStripMenuItem)ti).Checked = this.listViewDataSet.SortColumnIndex == olvColumnBetrag.Index;
                        break;
                    case "VIEW_BEGKONTO":
                        ti.Visible = olvColumnBegKonto.IsVisible;
                        ((ToolStripMenuItem)ti).Checked = this.listViewDataSet.SortColumnIndex == olvColumnBegKonto.Index;
                        break;
                    case "VIEW_LASTKONTO":
                        ti.Visible = olvColumnLastkonto.IsVisible;
                        ((ToolStripMenuItem)ti).Checked = this.listViewDataSet.SortColumnIndex == olvColumnLastkonto.Index;
                        break;
                    case "VIEW_GROUPS":
                        ((ToolStripMenuItem)ti).Checked = this.listViewDataSet.ShowGroups;
                        break;
                    case "VIEW_SMALL":
                        ((ToolStripMenuItem)ti).Checked = this.listViewDataSet.View == System.Windows.Forms.View.SmallIcon;
                        break;
                    case "VIEW_LARGE":
                        ((ToolStripMenuItem)ti).Checked = this.listViewDataSet.View == System.Windows.Forms.View.LargeIcon;
                        break;
                    case "VIEW_LIST":
                        ((ToolStripMenuItem)ti).Checked = this.listViewDataSet.View == System.Windows.Forms.View.List;
                        break;
                    case "VIEW_DETAILS":
                        ((ToolStripMenuItem)ti).Checked = this.listViewDataSet.View == System.Windows.Forms.View.Details;
                        break;
                    case "PDF":
                        ti.Image = ZalroRix.Shared.Core.Utilities.GetStandardIcon("pdf");
                        break;
                    case "HTML":
                        ti.Image = ZalroRix.Shared.Core.Utilities.GetStandardIcon("html");
                        break;
                }
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Works only when exactly one payment is selected and its id is not Guid.Empty; any other
        /// selection does nothing, although the context menu enables this item without checking the
        /// selection count.
        /// </summary>
        private void NormalizeAddress()
        {
            if (listViewDataSet.SelectedItems.Count == 1)
            {
                Guid paymentId = this.listViewDataSet.SelectedDSNs[0];
                if (paymentId != Guid.Empty)
                {
                    Managers.PaymentAddressConversionManager.Convert(paymentId);
                }
            }
        }
        /// <summary>
        /// Forwards to the list control's Excel export with null sender and arguments, the same way
        /// CsvClicked does for CSV.
        /// </summary>
        private void ExcelClicked()
        {
            listViewDataSet.OnClickExcel(null, null);
        }

        private void CsvClicked()
        {
            listViewDataSet.OnClickCsv(null, null);
        }

        /// <summary>
        /// Wraps a single id in an array; with Guid.Empty the reload selects the first row.
        /// </summary>
        private void PopulateDataListView(Guid affectedDSN)
        {
            this.PopulateDataListView(new Guid[] { affectedDSN });
        }

        /// <summary>
        /// Reloads the list and restores a selection: an array holding only Guid.Empty selects the
        /// first row, any other non-empty array selects each row whose PaymentId it contains, and
        /// null or empty selects nothing.
        /// </summary>
        private void PopulateDataListView(Guid[] selectedItems)
        {
            // The list is emptied before the permission check, so a user without archive-view
            // permission sees an empty list and not the rows of an earlier load.
            listViewDataSet.Items.Clear();
            listViewDataSet.SelectedIndices.Clear();
            listViewDataSet.DataSource = null;

            if (!Shared.DAL.DalUserData.MandatorUserPermission.PermissionGranted(Shared.Core.ComponentPermission.ArchiveView)) return;

            // Stored before the Visum getter is installed, because that getter reads it for every
            // row to choose between the values 1 and 2 or 3 and 4.
            this.userHasTransmissionPermission = Shared.DAL.DalUserData.MandatorUserPermission.PermissionGranted(Shared.Core.ComponentPermission.TransmitPayment);

            // Totals cover the whole filtered archive, not only the rows that are shown.
            ZalroRix.Shared.DAL.DalUserData.VWArchiv.GetTotals(this.PaymentFilter, ref this.paymentCount, ref this.paymentTotal);
            // Raises ArchiveChanged with the new totals; the list was just cleared, so the
            // reported selection is 0 rows with a sum of 0.
            listViewDataSet_SelectionChanged(null, null);

            // The Visum column appears only when the mandator uses the four-eyes setting and the
            // VisumVersion feature is on; otherwise it is hidden on each load.
            olvColumnVisum.IsVisible = Shared.Core.UserContext.Instance.CurrentMandator4Eyes &&
                Shared.Core.UserContext.Instance.IsEnabled(Feature.VisumVersion);

            // In the next three blocks a column the user may toggle stays as it is when its
            // feature is available; without the feature it is hidden and locked so that the user
            // cannot show it.
            if (Shared.Core.UserContext.Instance.IsEnabled(Feature.PaymentList))
            {
                olvColumnPayList.UserCanChangeVisibility = true;
            }
            else
            {
                olvColumnPayList.IsVisible = false;
                olvColumnPayList.UserCanChangeVisibility = false;
            }

            if (ZalroRix.Shared.DAL.DalUserData.VWArchiv.GetEbppUsage())
            {
                olvColumnSource.UserCanChangeVisibility = true;
            }
            else
            {
                olvColumnSource.IsVisible = false;
                olvColumnSource.UserCanChangeVisibility = false;
            }

            if (Shared.PayMaker32Interface.WinFibu.WFVerifyFIBU())
            {
                olvColumnFibu.UserCanChangeVisibility = true;
            }
            else
            {
                olvColumnFibu.IsVisible = false;
                olvColumnFibu.UserCanChangeVisibility = false;
            }

            // The caption gets a second string appended while a filter is set, so the title shows
            // whether the list is filtered.
            if (this.PaymentFilter.FilterSet)
            {
                panelTitle1.Caption = string.Format("{0} {1}", Strings.String51, Strings.String183);
            }
            else
            {
                panelTitle1.Caption = Strings.String51;
            }

            SetColumnStatus();

            // Scratch string written by the tooltip getter and by both account getters; each
            // getter sets it before it returns, so the value is only meaningful within the call
            // that set it.
            string strKonto = null;
            // Starts empty and is replaced by the fetched dictionary only when the fetch returns
            // non-null, so the status getters always have a dictionary to query.
            var pain002StateByPaymentId = new Dictionary<System.Guid, int>();
            // The Pain002 states are fetched in parallel with the archive rows so that the two
            // database reads overlap.
            Task loadPain002StateTask = System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                // threads are reused -> set the UI culture for the parallel task
                UserContext.Instance.SetCurrentThreadUICulture();

                Dictionary<Guid, int> pain002StateByPaymentIdDict = Pain002Status
                    .GetPain002StateByPaymentId(KindOfDB.Archive);
                if (pain002StateByPaymentIdDict != null)
                {
                    pain002StateByPaymentId = pain002StateByPaymentIdDict;
                }
            });

            // Loads the filtered archive and then waits for the state task, so that by the time
            // the completion action installs the status getters the dictionary variable holds its
            // final value; without the wait the getters could read the empty placeholder.
            Func<VWArchivCollection> loadCollectionTask =
                () =>
                {
                    VWArchivCollection collection = VWArchiv.LoadAllWithFilter(
                        PaymentFilter);
                    loadPain002StateTask.Wait();
                    return collection;
                };

            // Runs with the loaded collection and does nothing for null. It sets up every column's
            // getters, groups and renderers, binds the collection and restores the selection;
            // since it changes controls, it has to run on the UI thread.
            Action<VWArchivCollection> loadingCompletedAction =
                (collection) =>
                {
                    if (collection != null)
                    {
                        // Status text: a row without a status flag shows an empty string.
                        // Otherwise the flag is decoded, and unless it decodes to Closed, a stored
                        // state for the payment in the dictionary overrides it. A row decoded as
                        // Pending with a stored Executed entry therefore shows the short Executed
                        // text.
                        this.olvColumnStatus.AspectGetter = delegate (object row)
                        {
                            int? status = ((VWArchiv)row).SELLAZAStatusFlag;
                            string statusText = string.Empty;
                            if (status != null)
                            {
                                Classes.Pain002Feedback.StatusCode statusCode = Classes.Pain002Feedback.GetStatus(status);
                                // Closed is never overridden by a stored state, so a manually
                                // closed payment stays closed in the list.
                                if (statusCode != Classes.Pain002Feedback.StatusCode.Closed)
                                {
                                    int statusCodeFromDB;
                                    // The lookup uses PaymentId.Value, so every row with a status
                                    // flag is expected to have a payment id.
                                    if (pain002StateByPaymentId.TryGetValue(((VWArchiv)row).PaymentId.Value, out statusCodeFromDB))
                                        statusCode = (Classes.Pain002Feedback.StatusCode)statusCodeFromDB;
                                }
                                statusText = Classes.Pain002Feedback.GetStatusTextShort(statusCode);
                            }
                            return statusText;
                        };

                        // Status image: applies the same override rules as the text getter and
                        // then maps the code through GetStatusImageIndex, so icon and text always
                        // agree for a row.
                        this.olvColumnStatus.ImageGetter = delegate (object row)
                        {
                            int? status = ((VWArchiv)row).SELLAZAStatusFlag;
                            // Rows without any status flag get the image at index 21, keyed
                            // NoPainPayment in the designer.
                            int imgAspect = ImageIndexNoPainPayment;
                            if (status != null)
                            {
                                Classes.Pain002Feedback.StatusCode statusCode = Classes.Pain002Feedback.GetStatus(status);
                                if (statusCode != Classes.Pain002Feedback.StatusCode.Closed)
                                {
                                    int statusCodeFromDB;
                                    if (pain002StateByPaymentId.TryGetValue(((VWArchiv)row).PaymentId.Value, out statusCodeFromDB))
                                        statusCode = (Classes.Pain002Feedback.StatusCode)statusCodeFromDB;
                                }
                                imgAspect = GetStatusImageIndex(statusCode);
                            }
                            return imgAspect;
                        };

                        // Maps the icon index derived from PaymentType to an image in imageList1.
                        // Indexes 0 to 5 are used as they are, and the named constants here are
                        // only their numbers: 13 gives 12, 16 gives 3, 17 gives 4, and 18, 19 and
                        // 20 all give 23. For example, 8 gives 6, 10 gives 7, and anything
                        // unmatched gives 0.
                        this.olvColumnBeg.ImageGetter = delegate (object row)
                        {
                            System.Nullable<short> status = ((VWArchiv)row).PaymentType;
                            int? iconIndex = ((int?)status).ToIconIndex();
                            switch (iconIndex)
                            {
                                case 0:
                                case 1:
                                case 2:
                                case 3:
                                case 4:
                                case 5:
                                    return iconIndex;
                                case ImageIndexPain002StatusUnknown:
                                case ImageIndexPain002StatusClosed:
                                case ImageIndexPain002StatusTransmitted:
                                    return 23;
                                case 8:
                                    return 6;
                                case 10:
                                    return 7;
                                case 9:
                                    return 8;
                                case 7:
                                    return 9;
                                case 11:
                                    return 10;
                                case 12:
                                    return 11;
                                case ImageIndexPain002StatusAccepted:
                                    return 12;
                                case ImageIndexPain002StatusRejected:
                                    return 3;
                                case ImageIndexPain002StatusUndefined:
                                    return 4;
                                default:
                                    return 0;
                            }
                        };
                        // The tooltip fills String315 with the beneficiary name or first address
                        // line, due date, archive date, currency and amount; a missing date
                        // becomes an empty string.
                        this.olvColumnBeg.ToolTipGetter = delegate (object row)
                        {
                            strKonto = string.Format(Strings.String315,
                                                     ((VWArchiv)row).GetBeneficiaryAddress().GetNameOrAddressLine1(),
                                                     ((VWArchiv)row).DueDate.HasValue ? ((VWArchiv)row).DueDate.Value.ToShortDateString() : string.Empty,
                                                     ((VWArchiv)row).Archived.HasValue ? ((VWArchiv)row).Archived.Value.ToShortDateString() : string.Empty,
                                                     ((VWArchiv)row).Currency,
                                                     ((VWArchiv)row).Amount);
                            return strKonto;
                        };
                        this.olvColumnVisum.AspectGetter = delegate (object row)
                        {
                            var count = CountVisum(((VWArchiv)row).VisumUser1, ((VWArchiv)row).VisumUser2);
                            // The numbers 0 to 4 returned here select the Visum images in the
                            // renderer below and the groups in MakeGroupies. The same number must
                            // mean the same thing in all three places.
                            if (count == 2) // two persons signed
                            {
                                if (userHasTransmissionPermission)
                                {
                                    return 3; // YES
                                }
                                else
                                {
                                    return 4; // NOT YET
                                }
                            }
                            else if (count == 1) // one person has signed
                            {
                                // GetVisum tells whether the current user is one of the two Visum
                                // users; both branches give 2 with transmission permission and 1
                                // without.
                                if (GetVisum(((VWArchiv)row).VisumUser1, ((VWArchiv)row).VisumUser2, UserContext.Instance.UserId))
                                {
                                    if (userHasTransmissionPermission)
                                    {
                                        return 2; // needs second visum
                                    }
                                    return 1; // already commited
                                }
                                else
                                {
                                    return userHasTransmissionPermission ? 2 : 1; // still needs the user's first visum
                                }
                            }
                            return 0; // no visum at all
                        };
                        // Three group boundaries with four captions, one caption per band of the
                        // Visum values 0 to 4 produced by the getter above.
                        this.olvColumnVisum.MakeGroupies(
                            new int?[] { 1, 2, 3 },
                            new string[] { Strings.String311, Strings.String312, Strings.String313, Strings.String314 });
                        // Values 4 and 3 share one image; the -1 entry has no matching return
                        // value in the getter above.
                        this.olvColumnVisum.Renderer = new MappedImageRenderer(
                            4, ZalroRix.Shared.Core.Images.visum_gg,
                            3, ZalroRix.Shared.Core.Images.visum_gg,
                            2, ZalroRix.Shared.Core.Images.visum_oo,
                            1, ZalroRix.Shared.Core.Images.visum_oc,
                            0, ZalroRix.Shared.Core.Images.visum_gc,
                            -1, ZalroRix.Shared.Core.Images.visum_cc);
                        // The source column shows the document type as a number whose image comes
                        // from the renderer; 1 to 4 select an image and 0 selects none.
                        this.olvColumnSource.AspectGetter = delegate (object row)
                        {
                            short? docType = ((VWArchiv)row).DocType;
                            return ((int?)docType).GetSafeInt();
                        };
                        this.olvColumnSource.Renderer = new MappedImageRenderer(
                            1, ZalroRix.Shared.Core.Images.paynet,
                            2, ZalroRix.Shared.Core.Images.paynet_gs,
                            3, ZalroRix.Shared.Core.Images.ebill_icon_g,
                            4, ZalroRix.Shared.Core.Images.ebill_icon_g,
                            0, null);

                        // Four amount boundaries with five captions, one caption for each amount
                        // band when the list is grouped by amount.
                        this.olvColumnBetrag.MakeGroupies(
                            new decimal[] { 1000, 10000, 50000, 100000 },
                            new string[] { Strings.String304, Strings.String305, Strings.String306, Strings.String307, Strings.String308 });
                        // The beneficiary column shows the full address joined with ", ", while
                        // the tooltip uses only the name or first line.
                        this.olvColumnBeg.AspectGetter = delegate (object row)
                        {
                            return ((VWArchiv)row).GetBeneficiaryAddress().ToDisplayText(", ");
                        };
                        this.olvColumnTermin.AspectGetter = delegate (object row)
                        {
                            return ((VWArchiv)row).DueDate;
                        };
                        this.olvColumnArchiv.AspectGetter = delegate (object row)
                        {
                            return ((VWArchiv)row).Archived;
                        };
                        this.olvColumnWaehrung.AspectGetter = delegate (object row)
                        {
                            return ((VWArchiv)row).Currency;
                        };
                        this.olvColumnBetrag.AspectGetter = delegate (object row)
                        {
                            return ((VWArchiv)row).Amount;
                        };
                        // Account formatting depends on the payment type: type 0 uses
                        // DisplayFormatTN, type 1 uses DisplayFormatPK without a valid bank
                        // address and the IBAN format with one, and any other type shows the raw
                        // account. A null account gives an empty string.
                        this.olvColumnBegKonto.AspectGetter = delegate (object row)
                        {
                            strKonto = string.Empty;
                            if (((VWArchiv)row).BenAccount != null)
                            {
                                strKonto = ((VWArchiv)row).BenAccount;
                                var iType = ((VWArchiv)row).PaymentType;
                                if (iType == 0)
                                {
                                    // Formatting works on a copy passed by ref, and the result is
                                    // taken only when the formatter returns true, so an account it
                                    // cannot format is shown unchanged.
                                    string tstrKonto = strKonto;
                                    if (ESRFunc.DisplayFormatTN(ref tstrKonto))
                                        strKonto = tstrKonto;
                                }
                                else
                                {
                                    if (iType == 1)
                                    {
                                        if (!((VWArchiv)row).GetBankAddress().IsValid(false))
                                        {
                                            string tstrKonto = strKonto;
                                            if (ESRFunc.DisplayFormatPK(ref tstrKonto))
                                                strKonto = tstrKonto;
                                        }
                                        else
                                            strKonto = IBANFunc.DisplayFormat(strKonto);
                                    }
                                }
                            }
                            return strKonto;
                        };
                        // The debit account is formatted together with its Bc value; a row without
                        // a number shows an empty string.
                        this.olvColumnLastkonto.AspectGetter = delegate (object row)
                        {
                            strKonto = string.Empty;
                            if (((VWArchiv)row).Number != null)
                            {
                                strKonto = Utility.DisplayFormat(((VWArchiv)row).Number, ((VWArchiv)row).Bc);
                            }
                            return strKonto;
                        };
                        this.olvColumnBookingtext.AspectGetter = delegate (object row)
                        {
                            return ((VWArchiv)row).Bookingtext;
                        };
                        this.olvColumnFibu.AspectGetter = delegate (object row)
                        {
                            return ((VWArchiv)row).CMBookingId;
                        };
                        this.olvColumnPayList.AspectGetter = delegate (object row)
                        {
                            return ((VWArchiv)row).ListName;
                        };
                        // Every list item's Tag carries its PaymentId; ItemDrag reads these Tags
                        // to build the drag data.
                        this.listViewDataSet.RowFormatter = delegate (OLVListItem olvi)
                        {
                            olvi.Tag = ((VWArchiv)(olvi.RowObject)).PaymentId;
                        };
                        this.olvColumnMessage.AspectGetter = delegate (object row)
                        {
                            string strMessage = ((VWArchiv)row).Message;
                            // Line feeds become spaces so that a multi-line message fits in one
                            // cell; null becomes an empty string.
                            return strMessage == null ? string.Empty : strMessage.Replace('\n', ' ');
                        };
                        this.olvColumnIsSalary.AspectGetter = delegate (object row)
                        {
                            VWArchiv archiv = (VWArchiv)row;
                            // Salary means bit 0 of Flag is set: Flag 5 (binary 101) gives true, 4
                            // gives false, and a null Flag gives false.
                            return archiv.Flag.HasValue ? ((archiv.Flag.Value & 1) != 0) : false;

                        };
                        this.olvColumnIsSalary.Renderer = MappedImageRenderer.Boolean();

                        // Layout is suspended while the columns are refreshed, the data is bound
                        // and the selection is restored; the finally block makes sure layout
                        // resumes even if binding throws.
                        try
                        {
                            SuspendLayout();
                            // The columns are refreshed before binding so that the visibility
                            // changes made above are in place when the rows are drawn.
                            listViewDataSet.RefreshColumns();
                            this.listViewDataSet.DataSource = collection;

                            listViewDataSet.SelectedItems.Clear();
                            // Moving focus to the list lets the restored selection show as active.
                            this.listViewDataSet.Select();
                            // The single-Guid.Empty case comes from a first load, a delete or a
                            // populate request and selects the first row when there is one.
                            if (selectedItems != null && selectedItems.Length == 1 && selectedItems[0] == Guid.Empty)
                            {
                                if (listViewDataSet.Items.Count > 0)
                                {
                                    listViewDataSet.Items[0].Selected = true;
                                    listViewDataSet.Items[0].Focused = true;
                                }
                            }
                            else
                                if (selectedItems != null && selectedItems.Length > 0)
                                {
                                    // Every row is checked against every requested id, which costs
                                    // rows times ids comparisons. All matches are selected, but
                                    // only the first match is scrolled into view and focused.
                                    bool bFocused = false;
                                    foreach (ListViewItem item in listViewDataSet.Items)
                                    {
                                        VWArchiv row = (VWArchiv)((OLVListItem)item).RowObject;
                                        foreach (Guid paymentId in selectedItems)
                                        {
                                            if (row.PaymentId == paymentId)
                                            {
                                                item.Selected = true;
                                                if (!bFocused)
                                                {
                                                    item.EnsureVisible();
                                                    item.Focused = bFocused = true;
                                                }
                                            }
                                        }
                                    }
                                }
                        }
                        finally
                        {
                            this.ResumeLayout();
                        }
                    }
                };

            // Hands over the loader and the completion action defined above; the loader touches no
            // controls, while the completion action does.
            ZalroRix.Shared.Core.Extensions.TaskExtensions.ExecuteFollowedByUIAction(
                loadCollectionTask,
                loadingCompletedAction, true, null);
        }

        /// <summary>
        /// Needs exactly one selected payment. The address conversion must report success before
        /// the standing order is created from that payment.
        /// </summary>
        private void ConvertPaymentToStandingOrder()
        {
            if (listViewDataSet.SelectedItems.Count == 1)
            {
                Guid paymentId = this.listViewDataSet.SelectedDSNs[0];
                if (Managers.PaymentAddressConversionManager.Convert(paymentId))
                {
                    Classes.StandingOrderManager.CreateFromPayment(this, paymentId);
                }
            }
        }

        /// <summary>
        /// Warns and stops when nothing is selected. On a successful reactivation it reloads while
        /// keeping the reactivated ids selected and then raises PendentUpdated for its listeners.
        /// </summary>
        private void ReactivateClicked()
        {
            var items = listViewDataSet.SelectedItems;
            if (items.Count <= 0)
            {
                MessageBox.Show(Strings.String86, Strings.String89, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            var paymentIds = this.listViewDataSet.SelectedDSNs;

            // Any() guards against an empty id array even though items were counted above.
            if (paymentIds.Any() && Managers.ReactivatwelleTroManager.ReactivatwelleTros(paymentIds))
            {
                RefreshList(paymentIds);

                if (PendentUpdated != null)
                    PendentUpdated();
            }
        }

        /// <summary>
        /// Warns when nothing is selected; after a confirmed delete the reload selects the first
        /// row because the deleted rows are gone.
        /// </summary>
        private void DeleteClicked()
        {
            var items = listViewDataSet.SelectedItems;
            if (items.Count <= 0)
            {
                MessageBox.Show(Strings.String9, Strings.String10, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // CommonDeleteRows decides whether rows were deleted; the list is reloaded only when
            // it returns true.
            if (CommonDeleteRows(listViewDataSet))
            {
                RefreshList(Guid.Empty);
            }
        }

        /// <summary>
        /// The dialog edits the shared PaymentFilter; the list is reloaded only when the dialog
        /// closes with OK.
        /// </summary>
        private void FilterClicked()
        {
            ZalroRix.PaymentComponents.PCPayments.Forms.DlgFilter dlg = new ZalroRix.PaymentComponents.PCPayments.Forms.DlgFilter(PaymentFilter);

            if (dlg.ShowDialog() == DialogResult.OK)
                RefreshList();
        }

        /// <summary>
        /// Opens the first selected payment, whatever the number of selected rows. It reads
        /// PaymentType.Value and PaymentId.Value, so both must be set on the row.
        /// </summary>
        private void DetailsClicked()
        {
            if (listViewDataSet.SelectedItems.Count <= 0)
            {
                MessageBox.Show(Strings.String125, Strings.String168, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            VWArchiv q = (VWArchiv)((OLVListItem)listViewDataSet.SelectedItems[0]).RowObject;
            Shared.Core.Constants.PaymentType iType = (Shared.Core.Constants.PaymentType)(int)q.PaymentType.Value;
            Guid paymentId = q.PaymentId.Value;
            if (paymentId != Guid.Empty)
            {
                // OK reloads with the opened payment selected; Abort raises F8Pressed; any other
                // result does nothing.
                switch (Managers.PaymentManager.Show(this, iType, paymentId, true, true, false))
                {
                    case DialogResult.OK:
                        RefreshList(paymentId);
                        break;
                    case DialogResult.Abort:
                        if (F8Pressed != null)
                            F8Pressed();
                        break;
                }
            }
        }

        /// <summary>
        /// Writes one Pain002 status to all selected payments after a confirmation whose wording
        /// depends on whether one or several rows are selected.
        /// </summary>
        private void SetStatus(Classes.Pain002Feedback.StatusCode statusCode)
        {
            int count = listViewDataSet.SelectedItems.Count;

            if (count <= 0)
            {
                MessageBox.Show(Strings.String125, Strings.String168, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string message;
            string statusDescription = Classes.Pain002Feedback.GetStatusTextShort(statusCode);

            if (count > 1)
            {
                message = string.Format(Strings.Pain002StatusSetCollection, statusDescription);
            }
            else if (count == 1)
            {
                message = string.Format(Strings.Pain002StatusSetRow, statusDescription);
            }
            else
            {
                return;
            }

            Guid[] collection = listViewDataSet.SelectedDSNs;
            // The ids are taken before the dialog opens. The second button, No, is the default, so
            // pressing Enter leaves the status unchanged.
            if (MessageBox.Show(message, 
                Strings.String340, 
                MessageBoxButtons.YesNo, 
                MessageBoxIcon.Question, 
                MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // After storing the status, the reload keeps the same payments selected so that
                // the user sees their new state.
                Payment.SetPainStatus(collection, (int)statusCode);
                this.RefreshList(collection);
            }
        }

        private void StatisticsClicked()
        {
            // The statistics dialog gets imageList1 so it can show the same icons as the list.
            ZalroRix.PaymentComponents.PCPayments.Forms.DlgStatistik dlg = new ZalroRix.PaymentComponents.PCPayments.Forms.DlgStatistik(true, imageList1);
            dlg.ShowDialog();
        }

        /// <summary>
        /// Decides between printing all rows and printing the selection, then passes that choice to
        /// the report. With 1 of 10 rows selected the user is asked; with none selected and rows
        /// present, all are printed; with several selected, or one selected in a one-row list, only
        /// the selection is printed.
        /// </summary>
        private void PrintClicked(PrinterOutput output)
        {
            bool all = false;
            if (listViewDataSet.SelectedItems.Count == 1 && listViewDataSet.Items.Count > 1)
            {
                DlgAllOrOne dlgAllOrOne = new DlgAllOrOne(DlgAllOrOne.DlgAllOrOneType.PrintingInsteadOfSelecting);
                // Cancelling the all-or-one dialog cancels printing.
                if (dlgAllOrOne.ShowDialog() != DialogResult.OK)
                    return;
                all = dlgAllOrOne.AllSelected;
            }
            else if (listViewDataSet.SelectedItems.Count == 0 && listViewDataSet.Items.Count >= 1)
            {
                all = true;
            }
            // A new empty VWArchiv is passed next to the list, the all flag, the ListLabel
            // component and the images.
            Classes.LLArchivedPayments rep = new Classes.LLArchivedPayments(this.listViewDataSet, all, new ZalroRix.Shared.DAL.DalUserData.VWArchiv(),
                        this.listLabel1, this.imageList1);
            rep.Print(output);
        }

        /// <summary>
        /// Prints a journal of the selected payments only and does nothing without a selection.
        /// </summary>
        private void PrintPaymentJournalClicked(PrinterOutput output)
        {
            if (listViewDataSet.SelectedItems.Count >= 1 && listViewDataSet.Items.Count >= 1)
            {
                // The payments are reloaded by id, so the count and the sum come from stored data
                // rather than from the list rows.
                var paymentList = VWArchivCollection.GetPaymentsByIds(listViewDataSet.SelectedDSNs);
                int numberOfPayments = paymentList.Count;
                // Amount.Value is read for every payment, so each one needs an amount; for
                // example, amounts 100.00 and 250.50 give a total of 350.50.
                decimal totalSum = paymentList.Sum((p) => p.Amount.Value);
                using (Classes.LLPaymentJournal rep = new ZalroRix.PaymentComponents.PCPayments.Classes.LLPaymentJournal(paymentList,
                            new ZalroRix.Shared.DAL.DalUserData.VWArchiv(), this.listLabel1, imageList1,
                            numberOfPayments, totalSum, string.Empty, string.Empty))
                {
                    rep.Print(output);
                }
            }
        }

        /// <summary>
        /// Opens the template designer with four report classes registered: archive list, payment
        /// journal, statistics and statistic details. The statistics are loaded for 1 January to 31
        /// December of the current year so the designer has real data to show.
        /// </summary>
        private void DesignTemplates()
        {
            System.Data.DataTable table = null;
            try
            {
                var arch = ZalroRix.Shared.DAL.DalUserData.VWArchiv.GetStatistics(
                    ZalroRix.Shared.Core.UserContext.Instance.CurrentMandatorId, 0,
                    new DateTime(DateTime.Today.Year, 1, 1),
                    new DateTime(DateTime.Today.Year, 12, 31), out table);
                var archDetails = ZalroRix.Shared.DAL.DalUserData.VWArchiv.GetStatisticDetails(
                    ZalroRix.Shared.Core.UserContext.Instance.CurrentMandatorId, 0,
                    new DateTime(DateTime.Today.Year, 1, 1),
                    new DateTime(DateTime.Today.Year, 12, 31));
                using (DlgDesignTemplate dlg = new DlgDesignTemplate())
                {
                    using (var rep = new ZalroRix.PaymentComponents.PCPayments.Classes.LLArchivedPayments(this.listViewDataSet, true, new ZalroRix.Shared.DAL.DalUserData.VWArchiv(),
                            this.listLabel1, this.imageList1))
                    {
                        // The journal gets a fixed sample count, total and strings so that its
                        // template has values to display without real payments.
                        using (var rep2 = new ZalroRix.PaymentComponents.PCPayments.Classes.LLPaymentJournal(null, new ZalroRix.Shared.DAL.DalUserData.VWArchiv(),
                                this.listLabel1, this.imageList1, 12, 123.45m, Strings.String288, "abcdefg.hij"))
                        {
                            // This report is not in a using block; the finally block below
                            // disposes it through IDisposable after the dialog closes.
                            var rep4 = new ZalroRix.PaymentComponents.PCPayments.Classes.LLPaymentStatistic(arch, new ZalroRix.Shared.DAL.DalUserData.VWArchiv(), this.listLabel1, true,
                                new DateTime(DateTime.Today.Year, 1, 1), new DateTime(DateTime.Today.Year, 12, 31), 0, Strings.String254);
                            try
                            {
                                using (var rep5 = new ZalroRix.PaymentComponents.PCPayments.Classes.LLPaymentStatisticDetails(archDetails, new ZalroRix.Shared.DAL.DalUserData.VWArchiv(), this.listLabel1, true,
                                    new DateTime(DateTime.Today.Year, 1, 1), new DateTime(DateTime.Today.Year, 12, 31), 0, Strings.String254, this.imageList1))
                                {
                                    dlg.SetTemplateClass(rep);
                                    dlg.SetTemplateClass(rep2);
                                    dlg.SetTemplateClass(rep4);
                                    dlg.SetTemplateClass(rep5);

                                    dlg.ShowDialog();
                                }
                            }
                            finally
                            {
                                if (rep4 != null)
                                    ((IDisposable)rep4).Dispose();
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any exception in this method is swallowed here after the statistics table is
                // disposed.
                if (table != null)
                    table.Dispose();
            }
        }

        /// <summary>
        /// A left-button drag carries the selected payment ids as a Guid array with the Copy
        /// effect.
        /// </summary>
        private void listViewDataSet_ItemDrag(object sender, ItemDragEventArgs e)
        {
            Guid[] selectedItems;
            int iCount;
            Guid paymentId;

            // Start drag operation if left button has been pressed down.
            if (e.Button == System.Windows.Forms.MouseButtons.Left && e.Item != null)
            {
                selectedItems = new Guid[listViewDataSet.SelectedItems.Count];
                iCount = 0;
                foreach (ListViewItem item in listViewDataSet.SelectedItems)
                {
                    // Each id is parsed from the item Tag that RowFormatter set to the row's
                    // PaymentId.
                    ZalroRix.Shared.Core.Utilities.GuidTryParse(item.Tag.ToString(), out paymentId);
                    selectedItems[iCount] = paymentId;
                    iCount++;
                }
                listViewDataSet.DoDragDrop(selectedItems, DragDropEffects.Copy);
            }
        }

        private void listViewDataSet_VisibleChanged(object sender, EventArgs e)
        {
            // Skipped in design mode so that the designer does not run database queries.
            if (Shared.Core.Utilities.DesignMode()) return;

            // Loads only on the first show, or on the first show after a refresh while hidden, and
            // only when archive viewing is allowed.
            if (listViewDataSet.Visible && !listInitialized && Shared.DAL.DalUserData.MandatorUserPermission.PermissionGranted(Shared.Core.ComponentPermission.ArchiveView))
            {
                this.PopulateDataListView(Guid.Empty);
                this.listInitialized = true;

                // The Pain002 check comes after the list is marked loaded.
                this.CheckForPain002();
            }
        }

        /// <summary>
        /// A populate request from the list control reloads and selects the first row.
        /// </summary>
        private void listViewDataSet_PopulateListView(object sender, EventArgs e)
        {
            this.PopulateDataListView(Guid.Empty);
        }

        private void listViewDataSet_DeletePressed(object sender, KeyEventArgs e)
        {
            // The command is queued with BeginInvoke so that it runs after this key handler
            // returns.
            this.BeginInvoke(new HandleCommandDelegate(this.HandleCommand), "DELETE");
        }

        /// <summary>
        /// The context menu and the status submenu both use this handler; the item's Tag is the
        /// command, and items without one are ignored.
        /// </summary>
        private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag == null)
                return;
            this.BeginInvoke(new HandleCommandDelegate(this.HandleCommand), e.ClickedItem.Tag.ToString());
        }

        /// <summary>
        /// Enables menu items from the edit permission and the selection count just before the menu
        /// shows.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            bool allow = Shared.DAL.DalUserData.MandatorUserPermission.PermissionGranted(Shared.Core.ComponentPermission.EditPayment);
            int selectedCount = this.listViewDataSet.SelectedItems.Count;

            // Details needs exactly one row and no edit permission; delete, reactivate and the
            // journal need the permission and at least one row; conversion needs exactly one row.
            this.DETAILS.Enabled = selectedCount == 1;
            this.DELETE.Enabled = allow && selectedCount > 0;
            this.REACTIV.Enabled = allow && selectedCount > 0;
            this.menuConvertPaymentToStandingOrder.Enabled = allow && selectedCount == 1;
            this.menuItemNormalizeAdddress.Enabled = allow;
            this.menuItemPrintPaymentJournal.Enabled = allow && selectedCount > 0;

            // The status submenu is shown only when at least one selected payment has a status
            // flag; the loop stops at the first one it finds.
            bool sellazaStatusFlagFound = false;
            foreach (ListViewItem item in this.listViewDataSet.SelectedItems)
            {
                VWArchiv p = (VWArchiv)((OLVListItem)item).RowObject;
                if (p.SELLAZAStatusFlag.HasValue)
                {
                    sellazaStatusFlagFound = true;
                    break;
                }
            }
            this.menuStatus.Visible = sellazaStatusFlagFound;
        }

        private void listViewDataSet_DoubleClick(object sender, EventArgs e)
        {
            this.DetailsClicked();
        }

        /// <summary>
        /// Also called directly with null arguments after the totals are loaded. It sums the
        /// amounts of the selected rows and reports them with the archive totals through
        /// ArchiveChanged.
        /// </summary>
        private void listViewDataSet_SelectionChanged(object sender, EventArgs e)
        {
            int selectedCount = 0;
            decimal selectedTotal = decimal.Zero;

            foreach (ListViewItem item in listViewDataSet.SelectedItems)
            {
                VWArchiv p = (VWArchiv)((OLVListItem)item).RowObject;
                ++selectedCount;
                selectedTotal += p.Amount.GetSafeDecimal();
            }
            if (ArchiveChanged != null)
                ArchiveChanged(this.paymentCount, this.paymentTotal, selectedCount, selectedTotal);
        }

        /// <summary>
        /// Visum mouse handling is delegated to the parent class together with the list and the
        /// Visum column.
        /// </summary>
        private void listViewDataSet_MouseMove(object sender, MouseEventArgs e)
        {
            this.OnMouseMoveVisum(sender, e, listViewDataSet, olvColumnVisum);
        }

        private void listViewDataSet_Click(object sender, EventArgs e)
        {
            // Clicks with no selected item are ignored; otherwise the row's two Visum users are
            // passed to the parent's click handling.
            if (listViewDataSet.SelectedItem == null)
                return;

            VWArchiv q = (VWArchiv)listViewDataSet.SelectedItem.RowObject;
            OnMouseClickVisum(sender, e, listViewDataSet, olvColumnVisum, q.VisumUser1, q.VisumUser2);
        }
        #endregion

        /// <summary>
        /// Turns a status code into an index into imageList1. Accepted, AcceptedWithChanges and
        /// AcceptedOnlyPartially share the accepted image, technical-only acceptance has its own,
        /// and any code not listed gets the Unknown image.
        /// </summary>
        internal int GetStatusImageIndex(Classes.Pain002Feedback.StatusCode statusCode)
        {
            switch (statusCode)
            {
                case Classes.Pain002Feedback.StatusCode.Undefined:
                    return ImageIndexPain002StatusUndefined;
                case Classes.Pain002Feedback.StatusCode.Unknown:
                    return ImageIndexPain002StatusUnknown;
                case Classes.Pain002Feedback.StatusCode.Accepted:
                    return ImageIndexPain002StatusAccepted;
                case Classes.Pain002Feedback.StatusCode.AcceptedWithChanges:
                    return ImageIndexPain002StatusAccepted;
                case Classes.Pain002Feedback.StatusCode.AcceptedOnlyTechnicalValidation:
                    return ImageIndexPain002StatusAcceptedTechnical;
                case Classes.Pain002Feedback.StatusCode.AcceptedOnlyPartially:
                    return ImageIndexPain002StatusAccepted;
                case Classes.Pain002Feedback.StatusCode.Pending:
                    return ImageIndexPain002StatusPending;
                case Classes.Pain002Feedback.StatusCode.Rejected:
                    return ImageIndexPain002StatusRejected;
                case Classes.Pain002Feedback.StatusCode.Executed:
                    return ImageIndexPain002StatusExecuted;
                case Classes.Pain002Feedback.StatusCode.Closed:
                    return ImageIndexPain002StatusClosed;
                case Classes.Pain002Feedback.StatusCode.Transmitted:
                    return ImageIndexPain002StatusTransmitted;
                default:
                    return ImageIndexPain002StatusUnknown;
            }
        }

        /// <summary>
        /// Each download uses a new DtaProtocol that both worker handlers below read, so this has
        /// to run before the worker starts.
        /// </summary>
        public void DownloadDtaProtocol()
        {
            this.dtaProcotolDownload = new Classes.DtaProtocol();

            this.dtaProcotolDownload.DownloadDtaProtocol(this.bgWorkerProtocol, this);
        }

        private void bgWorkerProtocol_DoWork(object sender, DoWorkEventArgs e)
        {
            this.dtaProcotolDownload.BackgroundWorkerProtocol_DoWork(e);
        }

        /// <summary>
        /// Lets the protocol object finish with the panel and the list, then raises the e-document
        /// import when the response holds at least one e-document. Each link in the chain is
        /// checked for null before it is read.
        /// </summary>
        private void bgWorkerProtocol_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.dtaProcotolDownload.BackgroundWorkerProtocol_RunWorkerCompleted(e, this, this.listViewDataSet);

            // Raise Event for EDocument if there is some
            try
            {
                if (this.dtaProcotolDownload.savedProtocolThreadBag != null &&
                    this.dtaProcotolDownload.savedProtocolThreadBag.ResponseBag != null &&
                    this.dtaProcotolDownload.savedProtocolThreadBag.TransferBag != null &&
                    this.dtaProcotolDownload.savedProtocolThreadBag.ResponseBag.ListEDocumentInfos != null &&
                    this.dtaProcotolDownload.savedProtocolThreadBag.ResponseBag.ListEDocumentInfos.Count > 0)
                {
                    // The parent control's window handle is passed with the response and the
                    // clearing number from the transfer bag.
                    Shared.Core.EventCenter.FireImportEDocuments(
                        this.dtaProcotolDownload.savedProtocolThreadBag.ResponseBag,
                        this.dtaProcotolDownload.savedProtocolThreadBag.TransferBag.ValnerelClearingNo,
                        this.Parent.Handle, false);
                }
            }
            catch (Exception ex)
            {
                // Failures while raising the import are logged and not rethrown, so the download
                // object is still cleared below.
                Shared.Core.Log.LogManager.Instance.WriteLogMsg(Shared.Core.Log.LogManager.LogLevel.Error, Shared.Core.Log.LogManager.LogType.FinancialBusinessFunctions, ex);
            }

            // Clearing the field ends this download; the next DownloadDtaProtocol creates a new
            // object.
            this.dtaProcotolDownload = null;
        }

        private void timerPain002_Tick(object sender, EventArgs e)
        {
            // The timer is stopped before the check, which makes each Start run exactly one check.
            this.timerPain002.Stop();

            Classes.DtaProtocol.CheckMissingPain002(
                this, Shared.Core.UserContext.Instance.CurrentMandatorId);
        }

        /// <summary>
        /// Images and texts come from the same mapping the status column uses, so the submenu
        /// matches the column for Accepted, Closed and Rejected.
        /// </summary>
        private void menuStatus_DropDownOpening(object sender, EventArgs e)
        {
            this.menuItemStatusAccept.Image = this.imageList1.Images[GetStatusImageIndex(Classes.Pain002Feedback.StatusCode.Accepted)];
            this.menuItemStatusAccept.Text = Classes.Pain002Feedback.GetStatusTextShort(Classes.Pain002Feedback.StatusCode.Accepted);

            this.menuItemStatusDone.Image = this.imageList1.Images[GetStatusImageIndex(Classes.Pain002Feedback.StatusCode.Closed)];
            this.menuItemStatusDone.Text = Classes.Pain002Feedback.GetStatusTextShort(Classes.Pain002Feedback.StatusCode.Closed);

            this.menuItemStatusError.Image = this.imageList1.Images[GetStatusImageIndex(Classes.Pain002Feedback.StatusCode.Rejected)];
            this.menuItemStatusError.Text = Classes.Pain002Feedback.GetStatusTextShort(Classes.Pain002Feedback.StatusCode.Rejected);
        }

    }
}
