/*
 * Lists the ESR statements of one account between two dates and imports ESR statement files into
 * the database, either from a file the user picks or from bytes raised through
 * EventCenter.ImportEsrFiles. Toolbar buttons and menu items carry command strings in their Tag,
 * and HandleCommand turns these into printing, export, saving of original files or a download
 * through DownloadEsrStatementsManager. An import takes the VALNEREL and account-list locks into
 * DownloadESRLock. It then runs the bytes through ValnerelFinancialBusinessFunctions and passes an
 * AccountThreadBag, either directly or through a BackgroundWorker, to
 * BgWorkerStatements_RunWorkerCompleted. That handler writes EsrFile and EsrStatement rows per
 * statement file inside a transaction scope, prints a protocol and reloads the list. Its finally
 * block then releases the lock and raises AccountTransferStopped, so the lock and the started and
 * stopped events must stay paired across Import and the completion handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ZalroRix.PaymentComponents.PCAccounts.Classes;
using ZalroRix.PaymentComponents.PCAccounts.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Extensions;
using ZalroRix.Shared.Core.Locking;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.Core.LockAreas;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.Printing;
using ZalroRix.Shared.Printing.Forms;
using SELLAZA.CoreLib;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;

namespace ZalroRix.PaymentComponents.PCAccounts.Controls
{
    /// <summary>
    /// The panel keeps the current account in AccountId and its label in accountName. The list
    /// query, the printing classes and the save path all read these two values. listInitialized
    /// stays false until the list first becomes visible. Until then SelectedCount and ItemCount
    /// report 0, and date changes do not reload the list.
    /// </summary>
    public class AccountESRPanel : UserControl
    {
        private const int DetailsColumn = 2;
        private const int BalanceColumn = 6;
        /// <summary>
        /// Passed as the last argument to every Account.GetAccountIdByEsrInfo lookup in this class,
        /// both when validating and when importing. Changing it changes which existing accounts an
        /// ESR number resolves to.
        /// </summary>
        private const int EsrAccountTypeId = 10;

        /// <summary>
        /// Used with BeginInvoke so that a command string from a toolbar click runs through
        /// HandleCommand only after the click event has returned to the message loop.
        /// </summary>
        public delegate void HandleCommandDelegate(string strCommand);

        public delegate void DeleteClickedDelegate();

        /// <summary>
        /// Set to true once, in ListViewDataSet_VisibleChanged, after the first load.
        /// RefreshStatements, ImportResponse and DeleteClicked reload the list whether or not it is
        /// set, but the date handlers and the count properties depend on it.
        /// </summary>
        private bool listInitialized;

        /// <summary>
        /// Account label handed to LLESRStatements and LLESRJournal as the printed account name. It
        /// stays empty until RefreshStatements is called.
        /// </summary>
        private string accountName = string.Empty;

        private System.ComponentModel.IContainer components = null;
        private ZalroRix.Shared.GUI.Controls.DataListView listViewDataSet;
        private System.Windows.Forms.SaveFileDialog saveFileDialogExcel;
        private System.Windows.Forms.SaveFileDialog saveFileDialogCSV;
        private System.Windows.Forms.ToolStripSplitButton TPRINT;
        private System.Windows.Forms.ToolStripMenuItem TStatementsPrinter;
        private System.Windows.Forms.ToolStripMenuItem TStatementsPreview;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem TStatementsPDF;
        private System.Windows.Forms.ToolStripMenuItem TStatementsHTML;
        private System.Windows.Forms.ToolStripDropDownButton TEXPORT;
        private System.Windows.Forms.ToolStripMenuItem TStatementsExcel;
        private System.Windows.Forms.ToolStripMenuItem TStatementsCSV;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.ToolStripLabel tlbFilter;
        private System.Windows.Forms.DateTimePicker dateTimePicker2;
        private System.Windows.Forms.ToolStripLabel tlbBis;
        private System.Windows.Forms.ToolStripButton TMONTH;
        private System.Windows.Forms.ToolStripButton TYEAR;
        private System.Windows.Forms.ToolStripButton TALL;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvType;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvESRTN;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvReference;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvCurrency;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvAmount;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvDate1;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvDate2;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvDate3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton TUPDATE;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem MnSaveOriginalFile;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvFileId;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvBESRID;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvFee;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem druckvorlageGestaltenToolStripMenuItem;
        private combit.Reporting.ListLabel listLabel1;
        private System.Windows.Forms.ToolStripButton TSAVE;
        private System.Windows.Forms.ToolStripButton TIMPORT;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.ComponentModel.BackgroundWorker bgWorkerV11Import;
        private System.Windows.Forms.ToolStripButton TDELETE;
        private System.Windows.Forms.ToolStripMenuItem TDELETEStripMenu;

        /// <summary>
        /// Initializes a new instance of the <see cref="AccountESRPanel"/> class.
        /// </summary>
        public AccountESRPanel()
        {
            // AccountId stays Guid.Empty until RefreshStatements or EventCenter_ImportEsrV11Data
            // sets it, so a load before then queries with an empty account id.
            this.AccountId = System.Guid.Empty;
            InitializeComponent();
            // A DateTimePicker is not a ToolStripItem, so each picker is wrapped in a
            // ToolStripControlHost. It is inserted directly after its label, giving the order
            // tlbFilter, start picker, tlbBis, end picker. The lookup by IndexOf requires
            // InitializeComponent to have added both labels first.
            this.toolStrip1.Items.Insert(this.toolStrip1.Items.IndexOf(this.tlbFilter) + 1, new ToolStripControlHost(dateTimePicker1));
            this.toolStrip1.Items.Insert(this.toolStrip1.Items.IndexOf(this.tlbBis) + 1, new ToolStripControlHost(dateTimePicker2));
            // The caption is built from the current culture. In month 3, for example, "MMMM yyyy"
            // gives the month name followed by the four-digit year.
            this.TMONTH.Text = System.DateTime.Today.ToString("MMMM yyyy");
            this.TYEAR.Text = Strings.String11 + " " + System.DateTime.Today.ToString("yyyy");
            // The default range runs from January 1 of the current year to the end picker's own
            // initial value. The ValueChanged event raised here does not reload anything, because
            // listInitialized is still false.
            dateTimePicker1.Value = new DateTime(System.DateTime.Today.Year, 1, 1);

            // Both handlers are attached to static events, and Dispose removes the same two
            // handlers. Without that, the static events would keep calling into a disposed panel.
            ZalroRix.Shared.Core.EventCenter.PermissionsModified += new ZalroRix.Shared.Core.EventCenter.PermissionsModifiedHandler(EventCenter_PermissionsModified);
            ZalroRix.Shared.Core.EventCenter.ImportEsrFiles += new ZalroRix.Shared.Core.EventCenter.ImportEsrV11DataHandler(EventCenter_ImportEsrV11Data);

            // Both calls pass the print split button and its four output items to LLFunctions
            // under the keys "CCAccounts" and "ESRStatementsPrintTool". TPRINT_DropDownItemClicked
            // repeats the second call with the clicked item's tag.
            LLFunctions.HandleListLabelDesignerAccess(this.TPRINT.DropDownItems, false);
            LLFunctions.HandlePrintTool(null, "CCAccounts", "ESRStatementsPrintTool", this.TPRINT,
                TStatementsPrinter, TStatementsPreview, TStatementsPDF, TStatementsHTML);

            // Columns are initialized before the PopulateListView handler is attached. From then
            // on, a populate request from the list view reloads the statements of the current
            // AccountId.
            this.listViewDataSet.InitializeColumns();
            this.listViewDataSet.PopulateListView += new ObjectListView.PopulateListViewHandler(ListViewDataSet_PopulateListView);
        }

        /// <summary>
        /// The download button is enabled only while the EsrDownload permission is granted.
        /// AccountESRPanel_Load makes the same check when the panel first loads.
        /// </summary>
        private void EventCenter_PermissionsModified()
        {
            bool DownloadOff = MandatorUserPermission.PermissionGranted(ComponentPermission.EsrDownload);
            TUPDATE.Enabled = DownloadOff;
        }

        private void ListViewDataSet_PopulateListView(object sender, System.EventArgs e)
        {
            PopulateDataListView(ZalroRix.Shared.Core.KindOfDB.UserData, this.AccountId);
        }

        /// <summary>
        /// Stores the account id and label and reloads at once, even when the list has not been
        /// shown yet. The later first visibility then loads a second time, because listInitialized
        /// is set only there.
        /// </summary>
        public void RefreshStatements(System.Guid accountId, string acct, string desc, string holder)
        {

            this.AccountId = accountId;
            this.accountName = acct;
            PopulateDataListView(ZalroRix.Shared.Core.KindOfDB.UserData, accountId);
        }

        /// <summary>
        /// Gets the selected count.
        /// </summary>
        /// <value>The selected count.</value>
        public int SelectedCount
        {
            get
            {
                // Before the first visible load the list may hold no bound data, so 0 is reported
                // instead of the list view's count.
                if (this.listInitialized) return this.listViewDataSet.SelectedItems.Count;
                return 0;
            }
        }

        /// <summary>
        /// Gets the item count.
        /// </summary>
        /// <value>The item count.</value>
        public int ItemCount
        {
            get
            {
                // Same guard as SelectedCount: 0 until the first visible load has set
                // listInitialized.
                if (this.listInitialized) return this.listViewDataSet.Items.Count;
                return 0;
            }
        }


        /// <summary>
        /// Gets the list view data set.
        /// </summary>
        /// <value>The list view data set.</value>
        public DataListView ListViewDataSet
        {
            get { return this.listViewDataSet; }
        }


        /// <summary>
        /// Gets or sets the account id.
        /// </summary>
        /// <value>The account id.</value>
        public System.Guid AccountId { get; set; }

        #region ESR download lock, licensing

        /// <summary>
        /// Gets or sets the Download ESR Lock.
        /// </summary>
        /// <value>The download ESR lock.</value>
        internal Lock DownloadESRLock { get; set; }

        #endregion

        #region Listview, Events, GUI

        /// <summary>
        /// Loads the statements lazily the first time the list becomes visible outside the
        /// designer. The flag is set after the load, so later visibility changes do not reload.
        /// </summary>
        private void ListViewDataSet_VisibleChanged(object sender, System.EventArgs e)
        {
            if (!Utilities.DesignMode() && this.listViewDataSet.Visible == true && !this.listInitialized)
            {
                PopulateDataListView(ZalroRix.Shared.Core.KindOfDB.UserData, this.AccountId);
                this.listInitialized = true;
            }
        }

        private void OwnerDrawDrawItem(System.Windows.Forms.DrawListViewSubItemEventArgs e, Graphics g, Rectangle r, Brush textBrush, System.Drawing.StringAlignment align, bool bold, object rowObject, string itemText)
        {
            if (!this.Enabled)
            {
                g.FillRectangle(new SolidBrush(SystemColors.Control), r);
                textBrush = new SolidBrush(SystemColors.WindowText);
            }
            else if ((e.ItemState & ListViewItemStates.Selected) != 0)
            {
                g.FillRectangle(new SolidBrush(SystemColors.Highlight), r);
                if (textBrush == null) textBrush = new SolidBrush(SystemColors.HighlightText);
            }
            else
            {
                if (e.ItemIndex % 2 == 1)
                {
                    g.FillRectangle(new SolidBrush(this.listViewDataSet.AlternateRowBackColor), r);
                }
                else
                {
                    g.FillRectangle(Brushes.White, r);
                }

                if (textBrush == null) textBrush = new SolidBrush(SystemColors.WindowText);
            }

            StringFormat strFmt = new StringFormat();
            strFmt.LineAlignment = StringAlignment.Center;
            strFmt.Alignment = align;

            Font fnt = this.Font;
            if (bold) fnt = new Font(this.Font, FontStyle.Bold);
            g.DrawString(itemText, fnt, textBrush, r, strFmt);
        }


        /// <summary>
        /// Rebuilds the list for one account and the current picker range. It returns without
        /// touching the list in design mode or when no mandator is selected (CurrentMandatorId 0).
        /// Otherwise it clears items, selection and binding, and then lets
        /// ExecuteFollowedByUIAction pass the result of getData to setData. getData builds and runs
        /// the query, and setData binds the rows, installs the column getters and enables or
        /// disables the toolbar.
        /// </summary>
        private void PopulateDataListView(ZalroRix.Shared.Core.KindOfDB kindOfDB, System.Guid accountId)
        {
            if (Utilities.DesignMode())
            {
                return;
            }

            // Error, if no actual Mandator !!
            if (UserContext.Instance.CurrentMandatorId == 0)
            {
                return;
            }

            // Clear Columns
            this.listViewDataSet.Items.Clear();
            this.listViewDataSet.SelectedIndices.Clear();
            this.listViewDataSet.DataSource = null;

            //Load Statement Columns
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountESRPanel));
            // Reapplying the designer resources restores the original header text of olvESRTN.
            // setData may have renamed it to Strings.ParticipantColumnName for an earlier account
            // with QR rows, and without this step the renamed header would remain for an account
            // without such rows.
            resources.ApplyResources(this.olvESRTN, "olvESRTN");
            this.olvESRTN.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);

            // The alternate row colour is taken from the navigate bar's colour table on every
            // reload, so a colour change in the bar shows here after the next load.
            this.listViewDataSet.AlternateRowBackColor = ((ZalroRix.Shared.GUI.Controls.NavigationPane.NavigateBar)ZalroRix.Shared.Core.UserContext.Instance.NavigateBar).NavigateBarColorTable.AlternateData;

            Func<VWEsrStatementCollection> getData = () =>
            {
                // getData checks InvokeRequired before resizing the header, so it can run off the
                // UI thread. The column resize is then marshalled to the list view's thread.
                if (ListViewDataSet.InvokeRequired)
                {
                    ListViewDataSet.Invoke((MethodInvoker)(() =>
                    {
                        this.olvESRTN.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
                    }));
                }
                VWEsrStatementCollection genEsrStatementCollection = new VWEsrStatementCollection(kindOfDB);

                // All three conditions are combined: the statement belongs to the account, and its
                // DatwelleTro value lies between the start and end picker values, inclusive on
                // both ends. Rows are ordered with the newest DatwelleTro first.
                genEsrStatementCollection.Query.Where(genEsrStatementCollection.Query.AccountId.Equal(accountId));
                genEsrStatementCollection.Query.Where(genEsrStatementCollection.Query.DatwelleTro.GreaterThanOrEqual(this.dateTimePicker1.Value));
                genEsrStatementCollection.Query.Where(genEsrStatementCollection.Query.DatwelleTro.LessThanOrEqual(this.dateTimePicker2.Value));
                genEsrStatementCollection.Query.OrderBy(genEsrStatementCollection.Query.DatwelleTro.Descending);

                // Load returns false when no row matches. getData then returns null, and setData
                // disables print, export and save instead of binding an empty collection.
                if (genEsrStatementCollection.Query.Load())
                {
                    return genEsrStatementCollection;
                }
                return null;
            };

            // Runs with the result of getData. isQRFound stays false for a null collection, so the
            // header rename below applies only when rows were bound.
            Action<VWEsrStatementCollection> setData = (collection) =>
            {
                VWEsrStatementCollection esrSearch = collection;
                bool isQRFound = false;
                if (collection != null)
                {
                    string qrIban = string.Empty;
                    // Each AspectGetter casts the row to VWEsrStatement. The participant column
                    // shows CustomerNo through DisplayFormatTN, the reference column shows
                    // ReferenceNo through DisplayFormatRN, and the file column shows FileNumber
                    // through GetSafeInt.
                    olvType.AspectGetter = delegate (object row)
                    {
                        return ((VWEsrStatement)row).Description;
                    };
                    olvESRTN.AspectGetter = delegate (object row)
                    {
                        return qrIban = ESRFunc.DisplayFormatTN(((VWEsrStatement)row).CustomerNo);
                    };
                    olvBESRID.AspectGetter = delegate (object row)
                    {
                        return ((VWEsrStatement)row).BesrId;
                    };
                    olvReference.AspectGetter = delegate (object row)
                    {
                        return ESRFunc.DisplayFormatRN(((VWEsrStatement)row).ReferenceNo);
                    };
                    olvCurrency.AspectGetter = delegate (object row)
                    {
                        return ESRFunc.DisplayFormatRN(((VWEsrStatement)row).Currency);
                    };
                    olvAmount.AspectGetter = delegate (object row)
                    {
                        return ((VWEsrStatement)row).Amount;
                    };
                    olvDate1.AspectGetter = delegate (object row)
                    {
                        return ((VWEsrStatement)row).DatwelleTro;
                    };
                    olvDate2.AspectGetter = delegate (object row)
                    {
                        return ((VWEsrStatement)row).DateProcessing;
                    };
                    olvDate3.AspectGetter = delegate (object row)
                    {
                        return ((VWEsrStatement)row).DateCrediting;
                    };
                    olvFileId.AspectGetter = delegate (object row)
                    {
                        return Utilities.GetSafeInt(((VWEsrStatement)row).FileNumber);
                    };
                    olvFee.AspectGetter = delegate (object row)
                    {
                        return ((VWEsrStatement)row).FeesAmount;
                    };

                    // Set row color for amounts that are negative
                    this.listViewDataSet.RowFormatter = delegate (OLVListItem olvi)
                    {
                        // The statement id is stored in each item's Tag. The amount cell's
                        // displayed text is parsed as a decimal, and a negative value such as
                        // "-12.50" parses to -12.50 and is drawn red and bold. Text that does not
                        // parse keeps its default style.
                        olvi.Tag = ((VWEsrStatement)olvi.RowObject).EsrStatementId;
                        if (this.olvAmount.IsVisible)
                        {
                            int idx = this.olvAmount.DisplayIndex;
                            string testTxt = olvi.SubItems[idx].Text;
                            decimal valueTest;

                            if (decimal.TryParse(testTxt, out valueTest) && valueTest < 0m)
                            {
                                olvi.SubItems[idx].ForeColor = Color.Red;
                                FontStyle fs = FontStyle.Bold;
                                olvi.SubItems[idx].Font = new Font(olvi.SubItems[idx].Font, fs);
                            }

                            olvi.SubItems[idx].Text = string.Format("{0:#,##0.00}", testTxt);
                        }
                    };

                    // Checks whether any loaded row has a CustomerNo for which IsSwissQRIBAN
                    // returns true. Only one such row is needed to rename the participant header
                    // below.
                    isQRFound = collection.FirstOrDefault(esr => esr.CustomerNo.IsSwissQRIBAN()) != null;
                    // Columns are refreshed before DataSource is assigned, so that the getters and
                    // row formatter installed above are already in place when the rows are bound.
                    this.listViewDataSet.RefreshColumns();
                    this.listViewDataSet.DataSource = collection;

                    TPRINT.Enabled = true;
                    TEXPORT.Enabled = true;
                    // The selection was cleared at the start of PopulateDataListView, so save
                    // normally starts disabled here and is turned on by
                    // ListViewDataSet_SelectionChanged.
                    TSAVE.Enabled = this.listViewDataSet.SelectedItems.Count > 0;
                }
                else
                {
                    TPRINT.Enabled = false;
                    TEXPORT.Enabled = false;
                    TSAVE.Enabled = false;
                }

                // When a QR row was found, the header shows Strings.ParticipantColumnName and the
                // column is sized to its content rather than to the header.
                if (isQRFound)
                {
                    olvESRTN.Text = Strings.ParticipantColumnName;
                    olvESRTN.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
                }
            };

            getData.ExecuteFollowedByUIAction(setData, true);
        }

        /// <summary>
        /// Invokes the account transfer started.
        /// </summary>
        internal void InvokeAccountTransferStarted()
        {
            // The null check lets the event be raised when nothing is subscribed. Import raises
            // AccountTransferStarted directly, while this method and its stopped counterpart
            // expose the events to other classes of the assembly.
            if (AccountTransferStarted != null)
            {
                AccountTransferStarted();
            }
        }

        /// <summary>
        /// Invokes the account transfer stopped.
        /// </summary>
        internal void InvokeAccountTransferStopped()
        {
            if (AccountTransferStopped != null)
            {
                AccountTransferStopped();
            }
        }

        /// <summary>
        /// Occurs when account transfer started.
        /// </summary>
        public event AccountViewTranferStartedHandler AccountTransferStarted;

        /// <summary>
        /// Occurs when account transfer stopped.
        /// </summary>
        public event AccountViewTranferStoppedHandler AccountTransferStopped;

        #endregion

        #region Download Esr

        /// <summary>
        /// A new DownloadEsrStatementsManager is created for each call and given this panel. Both
        /// the download button and the "ESRUPDATE" command end up here with the current AccountId.
        /// </summary>
        private void DownloadEsrStatements(System.Guid accountId)
        {
            DownloadEsrStatementsManager downloadManager = new DownloadEsrStatementsManager(this);
            downloadManager.DownloadEsrStatements(accountId);
        }

        /// <summary>
        /// Releases the download ESR lock.
        /// </summary>
        internal void ReleaseDownloadESRLock()
        {
            // Release Lock
            if (this.DownloadESRLock != null)
            {
                // Disposing the Lock releases it, and nulling the property makes a second call do
                // nothing. Both the completion handler and Import's finally block may call this.
                this.DownloadESRLock.Dispose();
                this.DownloadESRLock = null;
            }
        }

        /// <summary>
        /// Gets the esr info for bank.
        /// </summary>
        /// <param name="acct">The ACCT.</param>
        /// <returns>list with esr-info</returns>
        internal List<string> GetEsrInfoForBank(Account acct)
        {
            // Collects the ESRInfo of every account returned by GetAccountsWithEsrInfo whose
            // VALNEREL clearing number equals that of acct, including acct itself when it is among
            // them. For example, if two of five accounts share acct's clearing number, two entries
            // are returned. When the shared clearing number is "9000", each entry is first passed
            // through TransferFormatTN. Import stores the result in TransferEsrBag.ListBesrIds.
            List<string> esrInfo = new List<string>();
            string strClearing = BankClearing.Instance.GetValnerelClearingNo(acct.Bc, false);

            var accounts = ZalroRix.Shared.DAL.DalUserData.Account.GetAccountsWithEsrInfo();
            foreach (Account acctTemp in accounts)
            {
                if (BankClearing.Instance.GetValnerelClearingNo(acctTemp.Bc, false) == strClearing)
                {
                    if (strClearing == "9000")
                    {
                        // Apply ESR-Info in Post-Format
                        esrInfo.Add(ESRFunc.TransferFormatTN(acctTemp.ESRInfo));
                    }
                    else
                    {
                        esrInfo.Add(acctTemp.ESRInfo);
                    }
                }
            }

            return esrInfo;
        }

        /// <summary>
        /// Handles the command.
        /// </summary>
        /// <param name="cmdName">Name of the CMD.</param>
        public void HandleCommand(string cmdName)
        {
            // The case labels match the Tag strings set on the menu items in InitializeComponent.
            // Any other string falls through and does nothing.
            switch (cmdName)
            {
                case "PRINTER":
                    PrintStatements(PrinterOutput.PrintToPrinter);
                    break;
                case "PREVIEW":
                    PrintStatements(PrinterOutput.PrintToPreview);
                    break;
                case "PDF":
                    PrintStatements(PrinterOutput.PrintToPDF);
                    break;
                case "HTML":
                    PrintStatements(PrinterOutput.PrintToHTML);
                    break;
                case "LLDESIGNEROPTION":
                    this.DesignReport();
                    break;
                case "ExportExcel":
                    ExcelStatements();
                    break;
                case "ExportCSV":
                    CsvStatements();
                    break;
                case "SAVEFILE":
                    // "SAVEFILE" reuses the context-menu handler with a null sender, so the
                    // toolbar and the menu share the same rule that all selected rows must come
                    // from one file.
                    OnContextSaveAs(null, new EventArgs());
                    break;
                case "ESRUPDATE":
                    DownloadEsrStatements(this.AccountId);
                    break;
            }
        }
        #endregion

        #region Statement Context Menu
        /// <summary>
        /// Prints the statements.
        /// </summary>
        /// <param name="output">The output.</param>
        private void PrintStatements(PrinterOutput output)
        {
            // Prints whatever the list view currently holds, labelled with accountName and the
            // current picker range. Changing the filter before printing therefore changes the
            // printout.
            LLESRStatements p = new LLESRStatements(this.listViewDataSet, new VWEsrStatement(), this.listLabel1,
                this.accountName, this.dateTimePicker1.Value, this.dateTimePicker2.Value);
            p.Print(output);
        }

        private void PrintESRJournal(PrinterOutput output, DataTable protocolData)
        {
            // Prints the protocol table built by ImportResponse, rather than the list view, using
            // the same label and date range as the statements printout.
            LLESRJournal p = new LLESRJournal(protocolData, this.listLabel1,
                this.accountName, this.dateTimePicker1.Value, this.dateTimePicker2.Value);
            p.Print(output);
        }

        /// <summary>
        /// Excel the statements.
        /// </summary>
        private void ExcelStatements()
        {
            // Both exports are delegated to the list view's own handlers with null arguments, so
            // they export the list's current rows and columns.
            this.listViewDataSet.OnClickExcel(null, null);
        }

        /// <summary>
        /// Command Csv Statements
        /// </summary>
        private void CsvStatements()
        {
            this.listViewDataSet.OnClickCsv(null, null);
        }

        /// <summary>
        /// Handles the DropDownOpening event of the TEXPORT control.
        /// Sets icons for exports.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void TEXPORT_DropDownOpening(object sender, EventArgs e)
        {
            // The items are looked up by their Name keys, "TStatementsExcel" and "TStatementsCSV",
            // and their icons are set again every time the drop-down opens.
            ToolStripDropDownButton dlg = (ToolStripDropDownButton)sender;
            dlg.DropDownItems["TStatementsExcel"].Image = Utilities.GetStandardIcon("xls");
            dlg.DropDownItems["TStatementsCSV"].Image = Utilities.GetStandardIcon("csv");
        }

        /// <summary>
        /// Handles the DropDownItemClicked event of the TEXPORT control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.ToolStripItemClickedEventArgs"/> instance containing the event data.</param>
        private void TEXPORT_DropDownItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
            // The clicked item's Tag, either "ExportExcel" or "ExportCSV", becomes the command.
            // BeginInvoke runs it only after this click event has returned.
            BeginInvoke(new HandleCommandDelegate(HandleCommand), e.ClickedItem.Tag.ToString());
        }

        #endregion

        #region Print Controles
        /// <summary>
        /// Handles the ButtonClick event of the TPRINT control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void TPRINT_ButtonClick(object sender, EventArgs e)
        {
            // The split button's own Tag is sent as the command. InitializeComponent sets it to
            // "PrinterPrinter", and that string has no matching case in HandleCommand.
            if (TPRINT.Tag != null)
            {
                BeginInvoke(new HandleCommandDelegate(HandleCommand), TPRINT.Tag.ToString());
            }
        }

        /// <summary>
        /// Handles the DropDownOpening event of the TPRINT control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void TPRINT_DropDownOpening(object sender, EventArgs e)
        {
            Utilities.SetMenuIcon((ToolStripDropDownItem)sender);
        }

        /// <summary>
        /// Handles the DropDownItemClicked event of the TPRINT control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ToolStripItemClickedEventArgs"/> instance containing the event data.</param>
        private void TPRINT_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Items without a Tag are ignored. Otherwise HandlePrintTool receives the clicked tag
            // first, and the tag is then queued as a command, so printer, preview, PDF, HTML and
            // the designer option all go through HandleCommand.
            if (e.ClickedItem.Tag != null)
            {

                LLFunctions.HandlePrintTool(e.ClickedItem.Tag, "CCAccounts", "ESRStatementsPrintTool", this.TPRINT,
                    TStatementsPrinter, TStatementsPreview, TStatementsPDF, TStatementsHTML);

                BeginInvoke(new HandleCommandDelegate(HandleCommand), e.ClickedItem.Tag.ToString());
            }
        }
        #endregion

        #region Toolbar

        /// <summary>
        /// Handles the ValueChanged event of the DateTimePicker1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void DateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            // InitializeComponent attaches this handler to both pickers. It reloads only when no
            // preset button is currently setting the range and the list has been loaded once.
            if (!this.IgnoreDateTimePicker1ValueChanged)
            {
                if (this.listInitialized)
                {
                    PopulateDataListView(ZalroRix.Shared.Core.KindOfDB.UserData, this.AccountId);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether value changes of the date pickers are ignored.
        /// </summary>
        /// <value><c>true</c> if value changes are ignored; otherwise, <c>false</c>.</value>
        private bool IgnoreDateTimePicker1ValueChanged { get; set; }

        /// <summary>
        /// Handles the Click event of the TMONTH control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void TMONTH_Click(object sender, EventArgs e)
        {
            // The flag stops the two picker assignments below from each triggering a reload. One
            // explicit reload follows, and the finally block clears the flag even if setting a
            // value throws.
            this.IgnoreDateTimePicker1ValueChanged = true;
            try
            {
                this.dateTimePicker1.Value = new System.DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, 1);
                int thisYear = System.DateTime.Today.Year;
                // The end date is the first day of the following month minus one day. For example,
                // month 12 becomes 13, rolls to 1 and increments the year, so the end date is
                // December 31. In month 2 of a leap year, March 1 minus one day gives February 29.
                int thisMonth = System.DateTime.Today.Month + 1;
                if (thisMonth > 12)
                {
                    thisMonth = 1;
                    thisYear++;
                }
                this.dateTimePicker2.Value = new System.DateTime(thisYear, thisMonth, 1);
                this.dateTimePicker2.Value = dateTimePicker2.Value.AddDays(-1);

                if (this.listInitialized)
                {
                    PopulateDataListView(ZalroRix.Shared.Core.KindOfDB.UserData, this.AccountId);
                }
            }
            finally
            {
                this.IgnoreDateTimePicker1ValueChanged = false;
            }
        }

        /// <summary>
        /// Handles the Click event of the TYEAR control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void TYEAR_Click(object sender, EventArgs e)
        {
            // Sets the range to January 1 through December 31 of the current year. The same ignore
            // flag gives a single reload instead of two.
            this.IgnoreDateTimePicker1ValueChanged = true;
            try
            {
                this.dateTimePicker1.Value = new System.DateTime(System.DateTime.Today.Year, 1, 1);
                this.dateTimePicker2.Value = new System.DateTime(System.DateTime.Today.Year, 12, 31);

                if (this.listInitialized)
                {
                    PopulateDataListView(ZalroRix.Shared.Core.KindOfDB.UserData, this.AccountId);
                }
            }
            finally
            {
                this.IgnoreDateTimePicker1ValueChanged = false;
            }
        }

        /// <summary>
        /// Handles the Click event of the TALL control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void TALL_Click(object sender, EventArgs e)
        {
            this.IgnoreDateTimePicker1ValueChanged = true;
            try
            {
                // The range is widened to whole years around the oldest and newest valuta dates
                // returned by EsrStatement. For example, if the oldest lies in year Y1 and the
                // newest in year Y2, the range becomes January 1 of Y1 to December 31 of Y2.
                this.dateTimePicker1.Value = new DateTime(EsrStatement.GetBottomValutaDate(KindOfDB.UserData).Year, 1, 1);
                this.dateTimePicker2.Value = new DateTime(EsrStatement.GetTopValutaDate(KindOfDB.UserData).Year, 12, 31);

                if (this.listInitialized)
                {
                    PopulateDataListView(ZalroRix.Shared.Core.KindOfDB.UserData, this.AccountId);
                }
            }
            finally
            {
                this.IgnoreDateTimePicker1ValueChanged = false;
            }
        }

        #endregion

        #region Import
        /// <summary>
        /// Collects the ESR numbers in the transactions that belong to no known account. A post
        /// account compares the EsrCustomerNo element against its own ESR info passed through
        /// TransferFormatTN. Any other account compares BesrId, falling back to the prefix of a
        /// 27-character reference. A number is added only when it differs from the account's own
        /// info, no account resolves from it and it is not already in list. ImportResponse shows
        /// the collected numbers in DlgEsrInfoAccount.
        /// </summary>
        private static bool ValidateEntriesInXml(XmlNode nodeFile, string bankClearingNo, System.Guid accountId, ref List<string> list)
        {
            Account acct = Account.GetAccount(ZalroRix.Shared.Core.KindOfDB.UserData, accountId);
            ZalroRix.Shared.Core.DebitAccountType acctType = (ZalroRix.Shared.Core.DebitAccountType)(acct.Type ?? -1);
            string acctInfo = acct.ESRInfo != null ? acct.ESRInfo : string.Empty;
            string strTagName = "BesrId";
            if (acctType == ZalroRix.Shared.Core.DebitAccountType.PostAccount)
            {
                // The formatted number is left-padded with '0' to nine characters, so an
                // eight-character result gains one leading zero and matches the padded form that
                // ImportEntriesFromXml compares against.
                acctInfo = SELLAZA.CoreLib.ESRFunc.TransferFormatTN(acctInfo).PadLeft(9, '0');
                strTagName = "EsrCustomerNo";
            }

            // A missing node leaves list unchanged. The account is still read before this check.
            if (nodeFile == null)
            {
                return true;
            }

            // Add statements
            foreach (XmlNode node in nodeFile.SelectSingleNode("File"))
            {
                // Only "Account" children of the "File" element are examined, and within them only
                // "Transaction" entries under "Transactions". Other element names are skipped.
                switch (node.Name)
                {
                    case "Account":
                        foreach (XmlNode child in node)
                        {
                            if (child.Name == "Transactions")
                            {
                                foreach (XmlNode entry in child)
                                {
                                    if (entry.Name == "Transaction")
                                    {
                                        string esrNo = string.Empty;
                                        string refNo = string.Empty;
                                        if (entry.SelectSingleNode(strTagName) != null)
                                        {
                                            esrNo = entry.SelectSingleNode(strTagName).InnerText;
                                        }

                                        if (esrNo.Length == 0 && acctType != ZalroRix.Shared.Core.DebitAccountType.PostAccount)
                                        {
                                            if (entry.SelectSingleNode("ReferenceNo") != null)
                                            {
                                                refNo =
                                                    entry.SelectSingleNode("ReferenceNo").InnerText;
                                            }

                                            // Only a reference of exactly 27 characters gives a
                                            // fallback number, namely its first acctInfo.Length
                                            // characters. With a six-character acctInfo, for
                                            // example, the first six characters of the reference
                                            // are compared.
                                            if (refNo.Length == 27)
                                            {
                                                esrNo = refNo.Substring(0, acctInfo.Length);
                                            }
                                        }

                                        // All three conditions must hold before the number is
                                        // recorded. This keeps the account's own number, numbers
                                        // of existing accounts and repeats out of the dialog list.
                                        if (esrNo != acctInfo &&
                                            Account.GetAccountIdByEsrInfo(KindOfDB.UserData, bankClearingNo, esrNo, acctType, UserContext.Instance.CurrentMandatorId, EsrAccountTypeId) == System.Guid.Empty &&
                                            list.IndexOf(esrNo) < 0)
                                        {
                                            list.Add(esrNo);
                                        }
                                    }
                                }
                            }
                        }
                        break;
                }
            }

            return true;
        }

        /// <summary>
        /// Handles the completion of the statements download or import.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
        private void BgWorkerStatements_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Completes both downloads and imports, reading the AccountThreadBag from e.Result.
            // For OK the response is imported, then e-documents, then pain.002 files are passed
            // on. For NODATA an information box is shown and e-documents are handled. For
            // DOWNLOAD_ERROR nothing is done. Any other response imports XmlData when present,
            // warns when an error message exists and handles e-documents. The finally block runs
            // on every path, including the early returns.
            try
            {
                var download = (AccountThreadBag)e.Result;
                CommonResponseBag responseBag = download.ResponseBag;
                BankGatewayResponse response = responseBag.BankGatewayResponse;

                // Accounts recorded in Import.newAccounts are edited before any statements of this
                // response are imported.
                EditNewAccounts();

                int nCountImported = 0;
                //End of Download and Import
                if (response == BankGatewayResponse.OK)
                {
                    nCountImported = ImportResponse(download, responseBag);
                    ImportEDocuments(responseBag, download.TransferEsrBag);
                    EventCenter.FireImportPain002Files(download.ResponseBag, download.TransferEsrBag.ValnerelClearingNo, Handle, false);
                }
                else if (response == BankGatewayResponse.NODATA)
                {
                    MessageBox.Show(new WindowWrapper(download.TransferEsrBag.ParentForm),
                        Strings.NoData2,
                        Strings.NoData, MessageBoxButtons.OK, MessageBoxIcon.Information);

                    ImportEDocuments(responseBag, download.TransferEsrBag);
                    return;
                }
                else if (responseBag.BankGatewayResponse == BankGatewayResponse.DOWNLOAD_ERROR)
                {
                    return;
                }
                else
                {
                    if(responseBag.XmlData != null)
                    {
                        nCountImported = ImportResponse(download, responseBag);
                    }

                    // Strings.TransferFailedEsr is filled with the number of statements imported
                    // before the failure. A message from the bank is wrapped in Strings.String64,
                    // while any other message is appended as it is.
                    string strErrorMessage = string.Format(Strings.TransferFailedEsr, nCountImported);
                    if (!string.IsNullOrEmpty(responseBag.ErrorMessage))
                    {
                        strErrorMessage += Environment.NewLine + Environment.NewLine;
                        if (responseBag.ErrorMessageIsFromBank)
                        {
                            strErrorMessage += string.Format(Strings.String64, responseBag.ErrorMessage);
                        }
                        else
                        {
                            strErrorMessage += responseBag.ErrorMessage;
                        }
                    }
                    // The warning is shown only when an error message exists, so a failed response
                    // without a message ends silently apart from the e-document step.
                    if (!string.IsNullOrEmpty(responseBag.ErrorMessage))
                    {
                        MessageBox.Show(new WindowWrapper(download.TransferEsrBag.ParentForm), strErrorMessage, Strings.String30,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    ImportEDocuments(responseBag, download.TransferEsrBag);
                }
            }
            finally
            {
                // The lock is released and the stopped event raised on every path. For an
                // asynchronous import this is the only place the lock is released, because
                // Import's finally block skips it once the worker has started.
                this.ReleaseDownloadESRLock();
                if (AccountTransferStopped != null) AccountTransferStopped();
            }
        }

        internal void ImportEDocuments(CommonResponseBag responseBag, EsrRequestBag requestBag)
        {
            try
            {
                // Nothing happens unless the eDocuments feature is enabled and the response
                // carries an e-document list. The static EsrV11Export.ShowImportMessage is
                // switched off before the import event is fired.
                if (UserContext.Instance.IsEnabled(Feature.eDocuments) && responseBag.ListEDocumentInfos != null)
                {
                    EsrV11Export.ShowImportMessage = false;
                    EventCenter.FireImportEDocuments(responseBag, requestBag.ValnerelClearingNo, requestBag.ParentForm, false);

                    // The count message appears only when e-documents arrived without statement
                    // XML, meaning the response held e-documents alone. Exceptions from this block
                    // are caught and not passed on, so the caller carries on.
                    if (responseBag.ListEDocumentInfos.Count > 0 && responseBag.XmlData == null)
                    {
                        MessageBox.Show(new WindowWrapper(requestBag.ParentForm),
                            string.Format(Strings.ReceiveEDocuments, responseBag.ListEDocumentInfos.Count),
                            Strings.DownloadEDocuments, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        internal void EditNewAccounts()
        {
            // Import.newAccounts is a static list shared with the import code. A null list means
            // there is nothing to edit, and the list is then left as it is.
            if (ZalroRix.Shared.FinancialBusinessFunctions.ImportExport.Import.newAccounts != null)
            {
                foreach (var accountId in ZalroRix.Shared.FinancialBusinessFunctions.ImportExport.Import.newAccounts)
                {
                    try
                    {
                        var account = Account.GetAccount(KindOfDB.UserData, accountId);
                        // Each new account has a Bc of "99" cleared and its currency set to "CHF".
                        // It is then saved, shown in the account info dialog and announced through
                        // FireExternalAccountListModified.
                        if (account.Bc == "99")
                            account.Bc = string.Empty;
                        account.Currency = "CHF";
                        account.Save();
                        Mt940Import.ShowAccountInfoDlg(account);
                        EventCenter.FireExternalAccountListModified(account.AccountId.Value);
                    }
                    catch (Exception ex)
                    {
                        // A failure on one account is logged as a warning and the loop moves on to
                        // the next account.
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Function, ex);
                    }
                }

                // The list is replaced by an empty one after the loop, so the same accounts are
                // not edited again on the next completion.
                ZalroRix.Shared.FinancialBusinessFunctions.ImportExport.Import.newAccounts = new List<Guid>();
            }
        }

        /// <summary>
        /// Imports the response.
        /// </summary>
        /// <param name="threadBag">The thread bag.</param>
        /// <param name="responseBag">The response bag.</param>
        /// <returns>number of imported statements</returns>
        internal int ImportResponse(AccountThreadBag threadBag, CommonResponseBag responseBag)
        {
            // Imports each statement file in the response and returns the count from
            // ImportEntriesFromXml. QR files are not parsed here; their statements come from
            // EsrStatement.ImportedQrstatements. For other files, unknown ESR numbers are first
            // confirmed in a dialog, and cancelling saves the original data to the export path and
            // returns 0. Afterwards the protocol is filled and printed, the list is reloaded, and
            // a silent save of the V11 originals is queued when the import touched accounts of the
            // current mandator.
            int countImportedStatements = 0;
            DataTable protocolData = null;
            // The protocol table is built only when PrintProtocol is set. Import clears that flag
            // when the profile value is 0, and protocolData then stays null, so the journal and
            // print steps do nothing.
            if (threadBag.PrintProtocol)
            {
                LLFunctions.DataTableFromListView(this.listViewDataSet, "printTable", out protocolData);
            }

            Guid esrFileId = System.Guid.Empty;
            List<Guid> mandantFileIds = null;
            List<Guid> originalFileIds = new List<Guid>();

            Dictionary<string, int> columnIndexByName = new Dictionary<string, int>();
            // Maps each protocol column name to its index, so PopulateJournalData can fill cells
            // by name no matter how the columns are ordered.
            InitializeDataTableColumns(protocolData, columnIndexByName);

            List<ImportedStatements> importedStatements = new List<ImportedStatements>();

            foreach (StatementFiles statementFiles in responseBag.ListOfStatementFiles)
            {
                XmlNode nodeFile = statementFiles.XmlConverted;

                // For a QR file, the file number is looked up when FileId is set and otherwise
                // stays 0. Statements whose file number matches are added to the journal, and the
                // loop continues with the next file.
                if (statementFiles.IsQRFile)
                {
                    int qrFileNr = 0;
                    Guid? qrFileId = statementFiles.FileId;
                    if (qrFileId.HasValue)
                    {
                        qrFileNr = GetEsrFileNumber(qrFileId.Value);
                    }

                    importedStatements.AddRange(AddImportedStatements(EsrStatement.ImportedQrstatements, qrFileNr));
                    continue;
                }

                // The leading "/" makes the path start at the document root of XmlConverted. A
                // file without converted XML gives a null node, which ValidateEntriesInXml,
                // CountTranstactionsAndBesidsWithSingleFile and ImportEntriesFromXml all treat as
                // having no entries.
                XmlNode nodeTransactionType = nodeFile?.SelectSingleNode("/Data/TransactionType");

                List<string> esrInfoList = new List<string>();
                ValidateEntriesInXml(nodeTransactionType, threadBag.TransferEsrBag.Bc, threadBag.AccountId, ref esrInfoList);

                if (esrInfoList.Count > 0)
                {
                    using (DlgEsrInfoAccount dlg = new DlgEsrInfoAccount(esrInfoList, threadBag.AccountId))
                    {
                        // Cancelling the dialog writes the original data to files and ends the
                        // whole import with 0. Later statement files are skipped, and nothing is
                        // printed or reloaded.
                        if (dlg.ShowDialog(this) != DialogResult.OK)
                        {
                            SafeIgnoredOriginalFiles(nodeTransactionType);
                            return 0;
                        }
                    }
                }

                using (esTransactionScope scope = new esTransactionScope())
                {
                    var originalBase64Data = string.Empty;
                    var countStatementsAndBesids = 0;
                    var esrFileNr = 0;
                    var bList = new List<string>();

                    // The count is the sum of the CountTransactions values.
                    // AddStatementFileDatabaseEntry creates an EsrFile row only when this sum is
                    // above 0.
                    countStatementsAndBesids = CountTranstactionsAndBesidsWithSingleFile(nodeTransactionType, countStatementsAndBesids, bList);

                    AddStatementFileDatabaseEntry(threadBag, ref esrFileId, statementFiles.OriginalData.FileContent,
                        ref originalBase64Data, countStatementsAndBesids, ref esrFileNr);

                    // If no EsrFile id is available, a warning is shown and 0 is returned from
                    // within the scope, so the scope is disposed without Complete.
                    if (esrFileId == System.Guid.Empty)
                    {
                        MessageBox.Show(Strings.String41, Strings.String37, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return 0;
                    }
                    // Only files that IsV11File recognises are added to originalFileIds, and only
                    // those ids are later handed to the silent save.
                    if(IsV11File(statementFiles.OriginalData.FileContent))
                    {
                        originalFileIds.Add(esrFileId);
                    }


                    try
                    {
                        // The file number is read back from the stored EsrFile row and used for
                        // each journal entry of this file.
                        esrFileNr = GetEsrFileNumber(esrFileId);
                        List<EsrStatement> importedEsrStatements = new List<EsrStatement>();
                        countImportedStatements = ImportEntriesFromXml(nodeTransactionType, threadBag.TransferEsrBag.ValnerelClearingNo, threadBag.TransferEsrBag.Bc, threadBag.AccountId, esrFileId, esrFileNr,
                            protocolData, columnIndexByName, importedEsrStatements, out mandantFileIds);

                        foreach(var statement in importedEsrStatements)
                        {
                            importedStatements.Add(new ImportedStatements { EsrStatement = statement, FileNumber = esrFileNr });
                        }
                    }
                    catch (Exception ex)
                    {
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Database, ex);
                        MessageBox.Show(ex.Message, Strings.String37, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // On an exception the error is logged and shown, and scope.Complete is
                        // skipped, so this file's writes are not committed before the loop moves
                        // on.
                        continue;
                    }

                    scope.Complete();
                }
            }

            PopulateJournalData(protocolData, columnIndexByName, importedStatements);
            PrintProtocolData(protocolData);

            PopulateDataListView(ZalroRix.Shared.Core.KindOfDB.UserData, this.AccountId);

            if (mandantFileIds != null && mandantFileIds.Count > 0)
            {
                // The silent save is queued with BeginInvoke, so it runs after this method and the
                // completion handler have finished. SaveOriginalFile then acts only if
                // DlgSaveEsrFile.GetAutoSave allows it.
                BeginInvoke(new SaveOriginalFileDelegate(SaveOriginalFile), KindOfDB.UserData, originalFileIds, true);
            }


            return countImportedStatements;
        }

        /// <summary>
        /// The bytes are decoded as UTF-8 and trimmed. If the first character is numeric the file
        /// counts as plain text, so data beginning with a digit returns true and XML beginning with
        /// "&lt;" returns false. Null or empty data returns false.
        /// </summary>
        private bool IsV11File(byte [] data)
        {
            if(data != null && data.Length > 0)
            {
                var strData = Encoding.UTF8.GetString(data);
                if (!string.IsNullOrEmpty(strData))
                {
                    strData = strData.Trim();
                    //In Plain Text File
                    if(Char.IsNumber(strData[0]))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Keeps only the statements whose file's number equals fileNumber, and copies each into a
        /// new ImportedStatements with that number. Every statement costs one EsrFile lookup.
        /// </summary>
        private List<ImportedStatements> AddImportedStatements(List<ImportedStatements> statements, int fileNumber)
        {
            var statementsWithFilerNumber = new List<ImportedStatements>();
            foreach (var statement in statements)
            {
                if (GetEsrFileNumber(statement.FileId) == fileNumber)
                {
                    statementsWithFilerNumber.Add(new ImportedStatements { EsrStatement = statement.EsrStatement, FileNumber = fileNumber });
                }
            }
            return statementsWithFilerNumber;
        }

        private int GetEsrFileNumber(Guid esrFileId)
        {
            // Loads the EsrFile row for the id and returns its FileNumber value. The QR path, the
            // V11 path and AddImportedStatements all use this lookup.
            var esrFile = ZalroRix.Shared.DAL.DalUserData.EsrFile.GetEsrFile(KindOfDB.UserData, esrFileId);
            return esrFile.FileNumber.Value;
        }

        /// <summary>
        /// Creates an EsrFile row only when there are original bytes and the declared transaction
        /// count is above zero. Otherwise esrFileId keeps its incoming value. If no bank name is
        /// known, the VALNEREL clearing number is used as the name.
        /// </summary>
        private void AddStatementFileDatabaseEntry(AccountThreadBag threadBag, ref Guid esrFileId, byte[] orgData,
            ref string originalData, int nCount, ref int esrFileNumber)
        {
            if (orgData != null && orgData.Length > 0 && nCount > 0)
            {
                string bankName = BankClearing.Instance.GetBankName(threadBag.TransferEsrBag.ValnerelClearingNo);

                if (string.IsNullOrEmpty(bankName))
                {
                    bankName = threadBag.TransferEsrBag.ValnerelClearingNo;
                }
                esrFileId = ZalroRix.Shared.DAL.DalUserData.EsrFile.AddFileEntry(KindOfDB.UserData, bankName, orgData, nCount, 0, out esrFileNumber);
            }

        }

        private void AddEsrFileDatabaseEntry(AccountThreadBag threadBag, ref Guid esrFileId, List<Guid> esrFileIds, XmlNode nodeFile,
            ref string originalData, int nCount, ref int esrFileNumber)
        {
            if (nodeFile.SelectSingleNode("OriginalData") != null)
            {
                originalData =
                    nodeFile.SelectSingleNode("OriginalData").InnerText;
            }
            if (originalData.Length > 0 && nCount > 0)
            {
                string bankName = ZalroRix.Shared.Core.BankClearing.Instance.GetBankName(threadBag.TransferEsrBag.ValnerelClearingNo);

                if (string.IsNullOrEmpty(bankName))
                {
                    bankName = threadBag.TransferEsrBag.ValnerelClearingNo;
                }
                Guid? boundFileId = null;
                byte[] camtFile;
                //Download CAMT -> pain.002 -> Esr
                if (ZalroRix.Shared.FinancialBusinessFunctions.ImportExport.Import.isrFileList?.Count > 0)
                {
                    ZalroRix.Shared.FinancialBusinessFunctions.ImportExport.Import.IsrFileAndAccountId isrFileAndAccount = ZalroRix.Shared.FinancialBusinessFunctions.ImportExport.Import.isrFileList[0];
                    camtFile = isrFileAndAccount.CamtFile.ToArray();
                    boundFileId = isrFileAndAccount.FileId;
                }
                else
                {
                    camtFile = Convert.FromBase64String(originalData);
                }
                if (boundFileId != null)
                {
                    esrFileIds.Add(esrFileId = boundFileId.Value);
                }
                else
                {
                    esrFileId = ZalroRix.Shared.DAL.DalUserData.EsrFile.AddFileEntry(KindOfDB.UserData, bankName, camtFile, nCount, 0, out esrFileNumber);
                    esrFileIds.Add(esrFileId);
                }
            }
        }

        /// <summary>
        /// Starts from nCount and adds each parsable CountTransactions value under an
        /// "Account/Transactions" element of the "File" child, ignoring values that do not parse.
        /// For example, with nCount 0 and two accounts declaring 3 and 5, the result is 8. BESRID
        /// texts under "BESRIDs" are appended to besrIdList, duplicates included. A null node
        /// returns 0 whatever nCount was.
        /// </summary>
        private static int CountTranstactionsAndBesidsWithSingleFile(XmlNode nodeFile, int nCount, List<string> besrIdList)
        {
            // Clear Root Element
            if (nodeFile == null)
            {
                return 0;
            }

            // Add statements and count transact
            foreach (XmlNode node in nodeFile.SelectSingleNode("File"))
            {
                switch (node.Name)
                {
                    case "Account":
                        // Take statements and count transactions
                        foreach (XmlNode child in node)
                        {
                            if (child.Name == "Transactions")
                            {
                                int count;
                                if (child.SelectSingleNode("CountTransactions") != null &&
                                    int.TryParse(child.SelectSingleNode("CountTransactions").InnerText, out count))
                                {
                                    nCount += count;
                                }
                            }
                        }
                        break;

                    case "BESRIDs":
                        // Take besrids
                        foreach (XmlNode child in node)
                        {
                            if (child.Name == "BESRID")
                            {
                                besrIdList.Add(child.InnerText);
                            }
                        }
                        break;
                }
            }

            return nCount;
        }

        private static int CountTranstactionsAndBesids(XmlNode nodeFile, int nCount, List<string> besrIdList)
        {
            // Add statements and count transact
            foreach (XmlNode node in nodeFile)
            {
                switch (node.Name)
                {
                    case "Account":
                        // Take statements and count transactions
                        foreach (XmlNode child in node)
                        {
                            if (child.Name == "Transactions")
                            {
                                int count;
                                if (child.SelectSingleNode("CountTransactions") != null &&
                                    int.TryParse(child.SelectSingleNode("CountTransactions").InnerText, out count))
                                {
                                    nCount += count;
                                }
                            }
                        }
                        break;

                    case "BESRIDs":
                        // Take besrids
                        foreach (XmlNode child in node)
                        {
                            if (child.Name == "BESRID")
                            {
                                besrIdList.Add(child.InnerText);
                            }
                        }
                        break;
                }
            }

            return nCount;
        }

        /// <summary>
        /// Appends one protocol row per imported statement. The dictionary keys are the AspectName
        /// strings given to the list columns in InitializeComponent, such as "TypeName", "Referenz"
        /// and "DateValuta". Columns with none of these names are left empty.
        /// </summary>
        private void PopulateJournalData(DataTable protocolData, Dictionary<string, int> columnIndexByName, List<ImportedStatements> importedStatements)
        {
            if (protocolData == null)
            {
                return;
            }

            foreach (ImportedStatements eSrObject in importedStatements)
            {
                DataRow dataRow = protocolData.NewRow();
                // When the map is empty, for example because the table had no columns, the new row
                // is created but not added, so the journal stays empty.
                if (columnIndexByName.Count() > 0)
                {
                    int potentialColumnIndex = -1;

                    if (columnIndexByName.TryGetValue("TypeName", out potentialColumnIndex))
                    {
                        dataRow[potentialColumnIndex] = eSrObject.EsrStatement.Description;
                    }

                    if (columnIndexByName.TryGetValue("ESRTN", out potentialColumnIndex))
                    {
                        dataRow[potentialColumnIndex] = ESRFunc.DisplayFormatTN(eSrObject.EsrStatement.CustomerNo);
                    }

                    if (columnIndexByName.TryGetValue("BESRID", out potentialColumnIndex))
                    {
                        dataRow[potentialColumnIndex] = eSrObject.EsrStatement.BesrId;
                    }

                    if (columnIndexByName.TryGetValue("Referenz", out potentialColumnIndex))
                    {
                        dataRow[potentialColumnIndex] = ESRFunc.DisplayFormatRN(eSrObject.EsrStatement.ReferenceNo);
                    }

                    if (columnIndexByName.TryGetValue("Currency", out potentialColumnIndex))
                    {
                        dataRow[potentialColumnIndex] = eSrObject.EsrStatement.Currency;
                    }

                    if (columnIndexByName.TryGetValue("Amount", out potentialColumnIndex))
                    {
                        // Amounts and fees are stored as text in the "#,##0.00" pattern. With
                        // comma grouping and a period decimal, 1234.5 becomes "1,234.50"; the
                        // separators follow the current culture.
                        dataRow[potentialColumnIndex] = string.Format("{0:#,##0.00}", eSrObject.EsrStatement.Amount);
                    }
                    if (columnIndexByName.TryGetValue("DatwelleTro", out potentialColumnIndex))
                    {
                        // Dates go through GetSafeDateTime and are stored as culture-specific
                        // short date strings, so the journal shows text rather than DateTime
                        // values.
                        dataRow[potentialColumnIndex] = Utilities.GetSafeDateTime(eSrObject.EsrStatement.DatwelleTro).ToShortDateString();
                    }

                    if (columnIndexByName.TryGetValue("DateProcessed", out potentialColumnIndex))
                    {
                        dataRow[potentialColumnIndex] = Utilities.GetSafeDateTime(eSrObject.EsrStatement.DateProcessing).ToShortDateString();
                    }

                    if (columnIndexByName.TryGetValue("DateValuta", out potentialColumnIndex))
                    {
                        dataRow[potentialColumnIndex] = Utilities.GetSafeDateTime(eSrObject.EsrStatement.DateCrediting).ToShortDateString();
                    }
                    if (columnIndexByName.TryGetValue("Fee", out potentialColumnIndex))
                    {
                        dataRow[potentialColumnIndex] = string.Format("{0:#,##0.00}", eSrObject.EsrStatement.FeesAmount);
                    }

                    if (columnIndexByName.TryGetValue("FileID", out potentialColumnIndex))
                    {
                        dataRow[potentialColumnIndex] = eSrObject.FileNumber;
                    }

                    if (columnIndexByName.TryGetValue("rowObject", out potentialColumnIndex))
                    {
                        // The rowObject cell is set to null, because these rows come from the
                        // import and not from list view objects.
                        dataRow[potentialColumnIndex] = null;
                    }
                    protocolData.Rows.Add(dataRow);
                }
            }
        }
        private void InitializeDataTableColumns(DataTable protocolData, Dictionary<string, int> columnIndexByName)
        {
            // A null table or a table without columns leaves the map empty, which makes
            // PopulateJournalData skip every row.
            if (protocolData == null || protocolData.Columns == null || IEnumerables.Count(protocolData.Columns) <= 0)
            {
                return;
            }

            for (int columnIndex = 0; columnIndex < protocolData.Columns.Count; columnIndex++)
            {
                DataColumn column = protocolData.Columns[columnIndex];
                // The indexer overwrites earlier entries, so if two columns share a name the later
                // index wins.
                columnIndexByName[column.ColumnName] = columnIndex;
            }
        }

        private void PrintProtocolData(DataTable protocolData)
        {
            if (protocolData == null)
            {
                return;
            }

            PrinterOutput printerOutput = PrinterOutput.PrintToPrinter;

            // Reads the "PrintProtocol" profile value under "CCAccounts", defaulting to 1. The
            // value 2 selects preview, 3 PDF and 4 HTML; any other value prints to the printer.
            // The value 0 never reaches this switch, because Import then clears PrintProtocol and
            // no table is built.
            var _protocolProfileInt = Settings.GetProfileInt("CCAccounts", "PrintProtocol", 1);
            switch (_protocolProfileInt)
            {
                case 2:
                    printerOutput = PrinterOutput.PrintToPreview;
                    break;
                case 3:
                    printerOutput = PrinterOutput.PrintToPDF;
                    break;
                case 4:
                    printerOutput = PrinterOutput.PrintToHTML;
                    break;
            }

            PrintESRJournal(printerOutput, protocolData);
        }

        /// <summary>
        /// Creates one EsrStatement per Transaction element, fills its fields from the child
        /// elements that are present, resolves its account, and saves all statements with a single
        /// Save at the end. When no account resolves, a new account is inserted and bound to the
        /// current mandator. The ids of new accounts, and of resolved accounts bound to the
        /// mandator, are returned in mandantFileIds. The start and end of the import, including the
        /// mandator and the XML, are written to the log.
        /// </summary>
        private static int ImportEntriesFromXml(XmlNode nodeFile, string valnerelClearingNo, string bankClearingNo, Guid accountId, Guid esrFileId,
            int esrFileNumber, DataTable protocolData, Dictionary<string, int> columnIndexByName, List<EsrStatement> importedStatements, out List<Guid> mandantFileIds)
        {
            var xmlNodeAsString = $"MandatorId = {UserContext.Instance.CurrentMandatorId}\r\n\r\nXML-Part =\r\n{nodeFile?.InnerXml}";
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Function, "Start import ESR file", xmlNodeAsString);

            var countImportedStatements = 0;

            mandantFileIds = new List<Guid>();
            DebitAccountType acctType = default(DebitAccountType);
            string esrInfo = ZalroRix.Shared.DAL.DalUserData.Account.GetEsrInfoFromID(KindOfDB.UserData, accountId, out acctType);

            if (esrInfo == null)
            {
                esrInfo = string.Empty;
            }

            // A post account's ESR info is formatted and padded to nine characters, the same form
            // used in ValidateEntriesInXml, so the comparison against the formatted CustomerNo
            // below can match.
            if (acctType == DebitAccountType.PostAccount)
            {
                esrInfo = SELLAZA.CoreLib.ESRFunc.TransferFormatTN(esrInfo).PadLeft(9, '0');
            }

            List<string> nomatchingEsrInfo = new List<string>();

            EsrStatementCollection collection = new EsrStatementCollection(ZalroRix.Shared.Core.KindOfDB.UserData, DbOpenMode.ReadWriteCreate);

            // A null node returns 0 before any statement is added or saved, and mandantFileIds is
            // then empty.
            if (nodeFile == null)
            {
                return 0;
            }

            // Add statements
            foreach (XmlNode node in nodeFile.SelectSingleNode("File"))
            {
                switch (node.Name)
                {
                    case "Account":
                        foreach (XmlNode child in node)
                        {
                            if (child.Name == "Transactions")
                            {
                                foreach (XmlNode entry in child)
                                {
                                    if (entry.Name == "Transaction")
                                    {
                                        var stmnt = collection.AddNew();

                                        stmnt.EsrFileId = esrFileId;

                                        if (entry.SelectSingleNode("TransactionType") != null)
                                        {
                                            stmnt.Type =
                                                entry.SelectSingleNode("TransactionType").InnerText;
                                        }

                                        if (entry.SelectSingleNode("TransactionDescription") != null)
                                        {
                                            stmnt.Description =
                                                entry.SelectSingleNode("TransactionDescription").InnerText;
                                        }

                                        if (entry.SelectSingleNode("EsrCustomerNo") != null)
                                        {
                                            stmnt.CustomerNo =
                                                entry.SelectSingleNode("EsrCustomerNo").InnerText;
                                        }

                                        if (entry.SelectSingleNode("ReferenceNo") != null)
                                        {
                                            stmnt.ReferenceNo =
                                                entry.SelectSingleNode("ReferenceNo").InnerText;
                                        }

                                        if (entry.SelectSingleNode("BesrId") != null)
                                        {
                                            stmnt.BesrId =
                                                entry.SelectSingleNode("BesrId").InnerText;
                                        }

                                        // Same fallback as during validation: for a non-post
                                        // account without a BesrId, a 27-character reference
                                        // supplies its first esrInfo.Length characters as the
                                        // BesrId.
                                        if (stmnt.BesrId.Length == 0 && acctType != DebitAccountType.PostAccount)
                                        {
                                            if (stmnt.ReferenceNo.Length == 27)
                                            {
                                                stmnt.BesrId = stmnt.ReferenceNo.Substring(0, esrInfo.Length);
                                            }
                                        }

                                        if (entry.SelectSingleNode("CurrencyAmount") != null)
                                        {
                                            stmnt.Currency =
                                                entry.SelectSingleNode("CurrencyAmount").InnerText;
                                        }

                                        if (entry.SelectSingleNode("Amount") != null)
                                        {
                                            decimal amount;
                                            // The amount is parsed with the decimal-point number
                                            // format. A value that fails to parse leaves amount at
                                            // 0, and 0 is stored. The fee parse below follows the
                                            // same rule.
                                            decimal.TryParse(entry.SelectSingleNode("Amount").InnerText, NumberStyles.Number,
                                                ZalroRix.Shared.Core.Constants.GetNumberFormatDecimalPoint(), out amount);
                                            stmnt.Amount = amount;
                                        }

                                        if (entry.SelectSingleNode("TranscationId") != null)
                                        {
                                            stmnt.TransactionId =
                                                entry.SelectSingleNode("TranscationId").InnerText;
                                        }

                                        if (entry.SelectSingleNode("DatwelleTro") != null)
                                        {
                                            DateTime temp;
                                            // Dates are parsed with the point-separator format and
                                            // read as local time. A value that fails to parse
                                            // leaves that date unset on the statement instead of
                                            // storing a default.
                                            if (DateTime.TryParse(entry.SelectSingleNode("DatwelleTro").InnerText,
                                                Shared.Core.Constants.GetDateTimeFormatWithPointSeparator(),
                                                DateTimeStyles.AssumeLocal, out temp))
                                            {
                                                stmnt.DatwelleTro = temp;
                                            }
                                        }

                                        if (entry.SelectSingleNode("DateProcessing") != null)
                                        {
                                            DateTime temp;
                                            if (DateTime.TryParse(entry.SelectSingleNode("DateProcessing").InnerText,
                                                Shared.Core.Constants.GetDateTimeFormatWithPointSeparator(),
                                                DateTimeStyles.AssumeLocal, out temp))
                                            {
                                                stmnt.DateProcessing = temp;
                                            }
                                        }

                                        if (entry.SelectSingleNode("DateCrediting") != null)
                                        {
                                            DateTime temp;
                                            if (DateTime.TryParse(entry.SelectSingleNode("DateCrediting").InnerText,
                                                Shared.Core.Constants.GetDateTimeFormatWithPointSeparator(),
                                                DateTimeStyles.AssumeLocal, out temp))
                                            {
                                                stmnt.DateCrediting = temp;
                                            }
                                        }

                                        if (entry.SelectSingleNode("MicrofilmNo") != null)
                                        {
                                            stmnt.MicrofilmNo =
                                                entry.SelectSingleNode("MicrofilmNo").InnerText;
                                        }

                                        if (entry.SelectSingleNode("RejectCode") != null)
                                        {
                                            int temp;
                                            // A reject code that fails to parse is stored as 0.
                                            int.TryParse(entry.SelectSingleNode("RejectCode").InnerText, out temp);
                                            stmnt.RejectCode = temp;
                                        }

                                        if (entry.SelectSingleNode("CurrencyFees") != null)
                                        {
                                            stmnt.CurrencyFees =
                                                entry.SelectSingleNode("CurrencyFees").InnerText;
                                        }

                                        if (entry.SelectSingleNode("FeesInpayment") != null)
                                        {
                                            decimal fees;
                                            decimal.TryParse(entry.SelectSingleNode("FeesInpayment").InnerText,
                                                NumberStyles.Number, ZalroRix.Shared.Core.Constants.GetNumberFormatDecimalPoint(), out fees);
                                            stmnt.FeesAmount = fees;
                                        }

                                        if (entry.SelectSingleNode("OriginalData") != null)
                                        {
                                            stmnt.OrigianlData =
                                                entry.SelectSingleNode("OriginalData").InnerText.StringToByteArray();
                                        }

                                        // The account is resolved in one of four ways. For a post
                                        // account whose formatted CustomerNo equals its own info,
                                        // the formatted number is looked up. For a bank account
                                        // whose BesrId equals its own info, the BesrId is looked
                                        // up. For a bank account without a BesrId, the reference
                                        // prefix of esrInfo's length is looked up, or an empty
                                        // string when the reference is shorter. In every other
                                        // case the raw CustomerNo (post) or BesrId is looked up.
                                        if (acctType == DebitAccountType.PostAccount && esrInfo == ESRFunc.TransferFormatTN(stmnt.CustomerNo))
                                        {
                                            var customernr = SELLAZA.CoreLib.ESRFunc.TransferFormatTN(stmnt.CustomerNo);
                                            stmnt.AccountId = ZalroRix.Shared.DAL.DalUserData.Account.GetAccountIdByEsrInfo(KindOfDB.UserData, bankClearingNo, customernr, acctType, UserContext.Instance.CurrentMandatorId, EsrAccountTypeId);
                                        }
                                        else if (acctType == DebitAccountType.BankAccount && esrInfo == stmnt.BesrId)
                                        {
                                            var besrid = stmnt.BesrId;
                                            stmnt.AccountId = ZalroRix.Shared.DAL.DalUserData.Account.GetAccountIdByEsrInfo(KindOfDB.UserData, bankClearingNo, besrid, acctType, UserContext.Instance.CurrentMandatorId, EsrAccountTypeId);
                                        }
                                        else if (acctType == DebitAccountType.BankAccount && stmnt.BesrId.Length == 0)
                                        {
                                            var besrid = stmnt.ReferenceNo != null && stmnt.ReferenceNo.Length >= esrInfo.Length
                                                ? stmnt.ReferenceNo.Substring(0, esrInfo.Length)
                                                : string.Empty;
                                            stmnt.AccountId = ZalroRix.Shared.DAL.DalUserData.Account.GetAccountIdByEsrInfo(KindOfDB.UserData, bankClearingNo, besrid, acctType, UserContext.Instance.CurrentMandatorId, EsrAccountTypeId);
                                        }
                                        else
                                        {
                                            string id;
                                            if (acctType == DebitAccountType.PostAccount)
                                            {
                                                id = stmnt.CustomerNo;
                                            }
                                            else
                                            {
                                                id = stmnt.BesrId;
                                            }
                                            stmnt.AccountId = ZalroRix.Shared.DAL.DalUserData.Account.GetAccountIdByEsrInfo(KindOfDB.UserData, bankClearingNo, id, acctType, UserContext.Instance.CurrentMandatorId, EsrAccountTypeId);
                                        }

                                        // When no account was found, the raw CustomerNo or BesrId
                                        // is looked up once more. If that also fails, a new
                                        // account is created for this number. A statement that
                                        // resolves here to an existing account is not added to
                                        // mandantFileIds.
                                        if (stmnt.AccountId == null || stmnt.AccountId == Guid.Empty)
                                        {
                                            string id;
                                            if (acctType == DebitAccountType.PostAccount)
                                            {
                                                id = stmnt.CustomerNo;
                                            }
                                            else
                                            {
                                                id = stmnt.BesrId;
                                            }
                                            accountId = ZalroRix.Shared.DAL.DalUserData.Account.GetAccountIdByEsrInfo(KindOfDB.UserData, bankClearingNo, id, acctType, UserContext.Instance.CurrentMandatorId, EsrAccountTypeId);
                                            stmnt.AccountId = accountId;
                                            if (accountId == Guid.Empty)
                                            {
                                                string strClearingHaupt = string.Empty;
                                                // The head-office clearing number is used for the
                                                // new account when one can be resolved from the VALNEREL
                                                // clearing number. Without an VALNEREL clearing number
                                                // the new account gets an empty clearing number.
                                                if (!string.IsNullOrEmpty(valnerelClearingNo))
                                                {
                                                    strClearingHaupt = ZalroRix.Shared.Core.BankClearing.Instance.GetHauptsitzClearingNo(valnerelClearingNo);
                                                    // For the value "80000" the VALNEREL clearing number
                                                    // itself becomes the new account's clearing number.
                                                    if (strClearingHaupt == "80000")
                                                    {
                                                        // No data from bank to set account
                                                        strClearingHaupt = valnerelClearingNo;
                                                    }
                                                }

                                                // The new account gets an empty structured address
                                                // and empty name fields, its head-office clearing
                                                // number, and the unresolved number passed as the
                                                // last argument.
                                                var address = new ZalroRix.Shared.Core.StructuredAddress.StructuredAddress();
                                                var newAccountId =
                                                    ZalroRix.Shared.DAL.DalUserData.Account.InsertAccount(KindOfDB.UserData, string.Empty, acctType,
                                                        string.Empty, strClearingHaupt, string.Empty, address, string.Empty, id);
                                                stmnt.AccountId = newAccountId;

                                                // Bind Account To Mandator
                                                ZalroRix.Shared.DAL.DalUserData.AccountPerMandator.BindAccountPerMandator(newAccountId, UserContext.Instance.CurrentMandatorId, true);

                                                // The new account's id is recorded. A non-empty
                                                // mandantFileIds makes ImportResponse queue the
                                                // silent save of the original files.
                                                mandantFileIds.Add(newAccountId);
                                            }
                                        }
                                        else if (ZalroRix.Shared.DAL.DalUserData.AccountPerMandator.GetEntity(stmnt.AccountId.Value,
                                             UserContext.Instance.CurrentMandatorId) != null)
                                        {
                                            mandantFileIds.Add(stmnt.AccountId.Value);
                                        }

                                        // Each distinct BesrId (bank) or CustomerNo (post) is
                                        // logged once per call. nomatchingEsrInfo remembers which
                                        // numbers were already logged.
                                        if (acctType == DebitAccountType.BankAccount && !string.IsNullOrEmpty(stmnt.BesrId) &&
                                            !nomatchingEsrInfo.Contains(stmnt.BesrId))
                                        {
                                            LogUser_ImportEsrData(stmnt.BesrId, false);
                                            nomatchingEsrInfo.Add(stmnt.BesrId);
                                        }
                                        else if (acctType == DebitAccountType.PostAccount && !string.IsNullOrEmpty(stmnt.CustomerNo) &&
                                                 !nomatchingEsrInfo.Contains(stmnt.CustomerNo))
                                        {
                                            LogUser_ImportEsrData(stmnt.CustomerNo, true);
                                            nomatchingEsrInfo.Add(stmnt.CustomerNo);
                                        }

                                        importedStatements.Add(stmnt);
                                        countImportedStatements++;
                                    }
                                }
                            }
                        }
                        break;
                }
            }

            // All statements of the file are saved together here, inside the transaction scope
            // opened by ImportResponse, so they are committed only when that scope completes.
            collection.Save();

            var s = $"End import ESR file. {countImportedStatements} Imported.";
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Function, s);

            return countImportedStatements;
        }
        /// <summary>
        /// Post numbers are shown in the log through DisplayFormatTN and Strings.ImportEsrDataPost,
        /// while bank numbers are shown as they are through Strings.ImportEsrDataBank.
        /// </summary>
        private static void LogUser_ImportEsrData(string esrInfo, bool isPostEsr)
        {
            var message = string.Empty;

            if (isPostEsr)
            {
                var displayformatTn = SELLAZA.CoreLib.ESRFunc.DisplayFormatTN(esrInfo);
                message = string.Format(Strings.ImportEsrDataPost, displayformatTn);
            }
            else
            {
                message = string.Format(Strings.ImportEsrDataBank, esrInfo);
            }
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Database, message);
        }

        /// <summary>
        /// Writes the base64 OriginalData of each child node to the export path as
        /// "&lt;timestamp&gt;_&lt;i&gt;.esr" and then lists the written names in a message. i
        /// counts every child, including those without data, so numbering can skip. For example, if
        /// only children 1 and 3 carry data, the files end in "_1.esr" and "_3.esr".
        /// </summary>
        private bool SafeIgnoredOriginalFiles(XmlNode node)
        {
            string current = DateTime.Now.ToString("yyyyMMdd_HHmmss");
            int i = 0;
            var lFileNames = new List<string>();

            foreach (XmlNode n in node)
            {
                i++;
                byte[] bytes = null;
                var node2 = n.SelectSingleNode("OriginalData");
                if (node2 != null && !string.IsNullOrEmpty(node2.InnerText))
                {
                    bytes = Convert.FromBase64String(node2.InnerText);
                }

                // On a write error the error is logged and the user is asked. Yes retries the same
                // file, and any other answer gives up on that file only and goes on with the next
                // child.
                while (bytes != null && bytes.Length > 0)
                {
                    try
                    {
                        string fileName = string.Format("{0}_{1}.esr", current, i);
                        string file = Path.Combine(UserContext.Instance.ExportPath, fileName);
                        File.WriteAllBytes(file, bytes);

                        lFileNames.Add(fileName);
                        break;
                    }
                    catch (Exception ex)
                    {
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Database, ex);

                        string message = string.Format(Strings.String160, ex.Message);
                        DialogResult result = MessageBox.Show(message, Strings.String148, MessageBoxButtons.YesNo,
                                                                                            MessageBoxIcon.Warning);
                        if (result != DialogResult.Yes)
                        {
                            break;
                        }
                    }
                }


            }

            string strfilenames = string.Empty;

            foreach (var s in lFileNames)
            {
                strfilenames += s;
                strfilenames += "\n";
            }

            // The summary is shown even when no file was written, and then the file list in it is
            // empty.
            string strMessage = string.Format(Strings.String161,
                                                strfilenames, UserContext.Instance.ExportPath);
            MessageBox.Show(strMessage, Strings.String148, MessageBoxButtons.OK, MessageBoxIcon.Information);

            return true;
        }

        #endregion

        private void TUPDATE_Click(object sender, EventArgs e)
        {
            DownloadEsrStatements(this.AccountId);
        }

        /// <summary>
        /// Every selected row must come from the same EsrFile. With rows from files A, A and B, the
        /// warning appears at B and nothing is saved. With no selection, fileId stays empty and
        /// nothing happens. Otherwise one file is saved with dialogs.
        /// </summary>
        private void OnContextSaveAs(object sender, EventArgs e)
        {
            Guid fileId = Guid.Empty;

            foreach (ListViewItem item in this.listViewDataSet.SelectedItems)
            {
                VWEsrStatement statement = (VWEsrStatement)(item as OLVListItem).RowObject;
                if (fileId != Guid.Empty)
                {
                    if (fileId != statement.EsrFileId)
                    {
                        MessageBox.Show(Strings.String39, Strings.String40, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else
                {
                    fileId = statement.EsrFileId.Value;
                }
            }

            if (fileId != Guid.Empty)
            {
                List<Guid> fileIds = new List<Guid> { fileId };
                SaveOriginalFile(KindOfDB.UserData, fileIds, false);
            }
        }

        /// <summary>
        /// Lets ImportResponse queue SaveOriginalFile through BeginInvoke with the database kind,
        /// the file ids and the silent flag.
        /// </summary>
        private delegate void SaveOriginalFileDelegate(KindOfDB kindOfDB, List<Guid> fileId, bool silent);

        /// <summary>
        /// In the interactive case, DlgEsrCamtFileExport must return OK with OpenEsrV11DialogFlag
        /// set, and DlgSaveEsrFile must return OK. The silent case continues only when GetAutoSave
        /// is true. The split, overwrite, path and mask settings are then read from
        /// DlgSaveEsrFile's stored values, so a silent save uses the settings saved earlier.
        /// </summary>
        private void SaveOriginalFile(KindOfDB kindOfDB, List<Guid> fileIdList, bool silent)
        {
            List<SaveEsrFileItem> invalidFiles = new List<SaveEsrFileItem>();
            ZalroRix.Shared.Core.DebitAccountType acctType = default(ZalroRix.Shared.Core.DebitAccountType);
            string savePath = string.Empty;

            if (!silent)
            {
                using (DlgEsrCamtFileExport exportDlg = new DlgEsrCamtFileExport(fileIdList))
                {
                    if (exportDlg.ShowDialog() == DialogResult.OK)
                    {
                        savePath = exportDlg.FilePath;
                    }
                    else
                    {
                        return;
                    }

                    if (!exportDlg.OpenEsrV11DialogFlag)
                        return;
                }
            }

            if (silent)
            {
                if (!DlgSaveEsrFile.GetAutoSave())
                {
                    return;
                }
            }
            else
            {
                using (DlgSaveEsrFile dlg = new DlgSaveEsrFile(savePath))
                {
                    if (dlg.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                }
            }
            int nSplitFile = DlgSaveEsrFile.GetSplitFile();
            int nSplitStart = DlgSaveEsrFile.GetSplitStart();
            int nSplitEnd = DlgSaveEsrFile.GetSplitEnd();
            bool bOverwriteFile = DlgSaveEsrFile.GetOverwriteFile();

            // The path chosen in the export dialog is only the starting value for DlgSaveEsrFile.
            // The path actually used is the one that dialog stores.
            savePath = DlgSaveEsrFile.GetSavePath();
            string mask = DlgSaveEsrFile.GetMask(nSplitFile);

            try
            {
                foreach (Guid fileId in fileIdList)
                {
                    // The ESR info and account type of the panel's current AccountId are used for
                    // every file in the list.
                    string esrInfo = ZalroRix.Shared.DAL.DalUserData.Account.GetEsrInfoFromID(kindOfDB, AccountId, out acctType);

                    using (EsrFileFunction saveFile = new EsrFileFunction(fileId, esrInfo, acctType, nSplitFile, nSplitStart, nSplitEnd, bOverwriteFile, savePath, mask))
                    {
                        // The feedback dialog lists invalid files when there are any. Otherwise a
                        // message names the result file, when one was produced. Because
                        // invalidFiles is passed by ref, the same list is kept across all the ids
                        // in fileIdList.
                        if (saveFile.SaveFiles(kindOfDB, ref invalidFiles) || invalidFiles.Count > 0)
                        {
                            if (invalidFiles.Count > 0)
                            {
                                using (DlgSaveEsrFileFeedback feedback = new DlgSaveEsrFileFeedback(savePath, invalidFiles, acctType, nSplitFile))
                                {
                                    feedback.ShowDialog();
                                }
                            }
                            else if (!string.IsNullOrEmpty(saveFile.ResultFile))
                            {
                                MessageBox.Show(string.Format(Strings.String46, saveFile.ResultFile), Strings.String47,
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the remaining files. It is logged and its message is shown
                // in a warning box.
                Utilities.LogException(ex);
                MessageBox.Show(ex.Message, null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Designs the report.
        /// </summary>
        private void DesignReport()
        {
            // Registers both report templates, the statements list and the import journal, with
            // the designer dialog, so both layouts can be edited in one session. The fixed label
            // "1234567890.123" and the current picker range serve as sample values. The journal
            // sample table is built from the list view's current content.
            using (DlgDesignTemplate designDlg = new DlgDesignTemplate())
            {
                using (LLESRStatements statementsPrinter = new LLESRStatements(this.listViewDataSet, new VWEsrStatement(),
                    this.listLabel1, "1234567890.123", this.dateTimePicker1.Value, this.dateTimePicker2.Value))
                {
                    DataTable protocolData;
                    LLFunctions.DataTableFromListView(this.listViewDataSet, "printTable", out protocolData);
                    using (LLESRJournal protocolPrinter = new LLESRJournal(protocolData, this.listLabel1, "1234567890.123", this.dateTimePicker1.Value, this.dateTimePicker2.Value))
                    {
                        designDlg.SetTemplateClass(statementsPrinter);
                        designDlg.SetTemplateClass(protocolPrinter);
                        designDlg.ShowDialog();
                    }
                }
            }
        }

        private void AccountESRPanel_Load(object sender, EventArgs e)
        {
            if (Utilities.DesignMode())
            {
                return;
            }

            // Same permission check as EventCenter_PermissionsModified, so the download button is
            // correct on the first display and not only after a permission change.
            bool DownloadOff = MandatorUserPermission.PermissionGranted(ComponentPermission.EsrDownload);
            TUPDATE.Enabled = DownloadOff;
        }

        private void ContextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The save item is enabled only when at least one row is selected. OnContextSaveAs
            // still checks that all selected rows share one file.
            this.MnSaveOriginalFile.Enabled = this.listViewDataSet.SelectedItems.Count > 0;
        }

        private void ListViewDataSet_SelectionChanged(object sender, EventArgs e)
        {
            this.TSAVE.Enabled = this.listViewDataSet.SelectedItems.Count > 0;
        }

        private void TSAVE_Click(object sender, EventArgs e)
        {
            // TSAVE's Tag is "SAVEFILE", which is handled directly, without BeginInvoke.
            this.HandleCommand(TSAVE.Tag.ToString());
        }

        private void Import_Click(object sender, EventArgs e)
        {
            // The static EsrStatement.EDocMode and the imported-statements collection are reset
            // before the user picks a file, so QR statements from an earlier import are not taken
            // into this one.
            EsrStatement.EDocMode = false;
            EsrStatement.ResetImportedStatementsCollection();

            EsrV11Import esrImport = new EsrV11Import();
            string filePath = esrImport.ImportFile();

            // Only an existing file path starts an import. An empty path returned by ImportFile
            // ends here.
            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
                Import(filePath);
        }

        /// <summary>
        /// Takes the VALNEREL and account-list locks, retrying for one second. A null result means they
        /// could not be obtained, and the import is dropped without a message.
        /// </summary>
        private void Import(string filePath, byte[] data = null, bool syncImport = false)
        {
            // EDocMode is reset here too, because EventCenter_ImportEsrV11Data reaches Import
            // without going through Import_Click.
            EsrStatement.EDocMode = false;
            VALNERELLockArea valnerelLockArea = new VALNERELLockArea();
            AccountListLockArea accountLockArea = new AccountListLockArea();
            DownloadESRLock = ZalroRix.Shared.Core.UserContext.Instance.LockManager.LockWithRetry(this, new TimeSpan(0, 0, 1), valnerelLockArea, accountLockArea);
            if (DownloadESRLock == null)
            {
                return;
            }
            // end becomes true only after the worker has been started. From then on
            // BgWorkerStatements_RunWorkerCompleted owns the lock, and the finally block must not
            // release it.
            bool end = false;

            try
            {
                byte[] fileData;
                // A non-empty filePath wins over data, so the event path passes string.Empty to
                // make the bytes in data count.
                if (!string.IsNullOrEmpty(filePath))
                    fileData = File.ReadAllBytes(filePath);
                else
                    fileData = data;

                ValnerelFinancialBusinessFunctions call = new ValnerelFinancialBusinessFunctions();
                List<byte[]> existingFiles = new List<byte[]> { fileData };

                List<string> nomatchingEsrInfo = new List<string>();
                CommonResponseBag responseBag = new CommonResponseBag(0);
                XmlDocument xmlMerged = null;
                string privilegedValnerelClearing = null;
                var importFileName = string.Empty;

                if (!string.IsNullOrEmpty(filePath))
                {
                    var file = new FileInfo(filePath);
                    importFileName = file.Name;
                }

                // The single file is parsed into merged XML and a response bag. The merged XML is
                // attached to the bag below as XmlData.
                call.EsrImportWithDocumentHandler(existingFiles, importFileName, nomatchingEsrInfo, out xmlMerged,
                                                  out privilegedValnerelClearing, out responseBag);

                AccountThreadBag accountThreadBag = new AccountThreadBag();
                Account account = ZalroRix.Shared.DAL.DalUserData.Account.GetAccount(KindOfDB.UserData, this.AccountId);

                // PropNumber is used as the transfer account number when it is non-empty, and
                // Number otherwise. The IBAN is set only when IsIBAN classifies Number as
                // IBANType.LSV.
                if (Utilities.GetSafeString(account.PropNumber).Length > 0)
                {
                    accountThreadBag.TransferEsrBag.AccountNumber = account.PropNumber;
                }
                else
                {
                    accountThreadBag.TransferEsrBag.AccountNumber = account.Number;
                }
                accountThreadBag.TransferEsrBag.Bc = account.Bc;

                if (IBANFunc.IsIBAN(account.Number) == IBANType.LSV)
                {
                    accountThreadBag.TransferEsrBag.Iban = account.Number;
                }

                // A profile value of 0 turns off the protocol, and ImportResponse then builds no
                // protocol table.
                if (Settings.GetProfileInt("CCAccounts", "PrintProtocol", 1) == 0)
                {
                    accountThreadBag.PrintProtocol = false;
                }

                accountThreadBag.TransferEsrBag.ListBesrIds = GetEsrInfoForBank(account);
                accountThreadBag.AccountId = ZalroRix.Shared.Core.Utilities.GetSafeGuid(account.AccountId);

                accountThreadBag.ResponseBag = responseBag;
                accountThreadBag.ResponseBag.XmlData = xmlMerged;
                // The response is forced to OK, so the completion handler always takes the import
                // path for a local file.
                accountThreadBag.ResponseBag.BankGatewayResponse = BankGatewayResponse.OK;
                BankClearing bankClearing = new BankClearing();
                accountThreadBag.TransferEsrBag.ValnerelClearingNo = bankClearing.GetValnerelClearingNo(account.Bc, false);
                accountThreadBag.TransferEsrBag.Bc = account.Bc;
                if (AccountTransferStarted != null)
                {
                    AccountTransferStarted();
                }

                // A synchronous import calls the completion handler at once, with the bag as the
                // result of a RunWorkerCompletedEventArgs that has no error and is not cancelled.
                // The import, the lock release and the stopped event all finish before Import
                // returns.
                if (syncImport)
                {
                    var args = new DoWorkEventArgs(accountThreadBag);
                    var args2 = new RunWorkerCompletedEventArgs(args.Argument as AccountThreadBag, null, false);
                    BgWorkerV11Import_RunWorkerCompleted(null, args2);
                }
                else
                {
                    // An asynchronous import is handed to the BackgroundWorker. Its DoWork only
                    // passes the bag through, and the completion handler does the import work.
                    bgWorkerV11Import.RunWorkerAsync(accountThreadBag);
                    end = true;
                }
            }
            finally
            {
                if (!end)
                {
                    this.ReleaseDownloadESRLock();
                }
            }
        }

        private void EventCenter_ImportEsrV11Data(byte[] data, Guid accountId)
        {
            // An empty account id is ignored. Otherwise the panel switches to the given account,
            // and it stays on that account after the import.
            if (accountId == Guid.Empty)
                return;

            this.AccountId = accountId;
            Import(string.Empty, data, true);
        }

        private void BgWorkerV11Import_DoWork(object sender, DoWorkEventArgs e)
        {
            // No work is done on the background thread. The bag is returned as the result, so the
            // import runs in RunWorkerCompleted, which BackgroundWorker raises on the thread that
            // started the worker.
            AccountThreadBag threadBag = (AccountThreadBag)e.Argument;

            e.Result = threadBag;
        }

        private void BgWorkerV11Import_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BgWorkerStatements_RunWorkerCompleted(sender, e);
        }

        private void TDELETE_Click(object sender, EventArgs e)
        {
            this.DeleteClicked();
        }

        private void TDELETEStripMenu_Click(object sender, EventArgs e)
        {
            this.DeleteClicked();
        }

        /// <summary>
        /// Warns when nothing is selected. DeleteRows asks for confirmation and deletes, and the
        /// list is reloaded only when deletion succeeded.
        /// </summary>
        private void DeleteClicked()
        {
            if (listViewDataSet.SelectedItems.Count <= 0)
            {
                MessageBox.Show(Strings.NoDataSelected, Strings.String86, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (this.DeleteRows())
            {
                PopulateDataListView(ZalroRix.Shared.Core.KindOfDB.UserData, this.AccountId);
            }
        }

        private bool DeleteRows()
        {
            // Deletion proceeds only when rows are selected and the user answers Yes. A failed
            // delete shows UserContext's LastErrorMessage, which DeleteCollection fills, and
            // returns false so no reload happens.
            if (this.listViewDataSet.SelectedItems.Count > 0 &&
                MessageBox.Show(Strings.String106, Strings.String86, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) ==
                DialogResult.Yes)
            {
                if (!DeleteCollection(this.listViewDataSet.SelectedDSNs))
                {
                    MessageBox.Show(
                        string.Format(Strings.String209, ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage),
                        Strings.String86, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                return true;
            }
            return false;
        }

        private void ListViewDataSet_DeletePressed(object sender, KeyEventArgs e)
        {
            // The delete is queued with BeginInvoke, so its message boxes open after the key event
            // has been handled.
            this.BeginInvoke(new DeleteClickedDelegate(this.DeleteClicked));
        }

        /// <summary>
        /// Deletes the ESR statements with the given ids.
        /// </summary>
        /// <param name="guids"> The Guids of the rows to be deleted. </param>
        /// <returns><c>true</c> if the rows were deleted; otherwise, <c>false</c>.</returns>
        public static bool DeleteCollection(Guid[] guids)
        {
            // The ids are turned into strings for the In condition. LastErrorMessage is cleared
            // first, so a stale message is not shown after a later failure. If no row matches,
            // nothing is saved and true is still returned. An exception stores its message, is
            // logged and gives false.
            string[] tmpArray = new string[guids.GetLength(0)];
            for (int i = 0; i < guids.GetLength(0); i++)
            {
                tmpArray[i] = guids[i].ToString();
            }

            ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = "";

            try
            {
                EsrStatementCollection coll =
                    new EsrStatementCollection(ZalroRix.Shared.Core.KindOfDB.UserData,
                    DbOpenMode.ReadWriteCreate);

                coll.Query.Where(coll.Query.EsrStatementId.In(tmpArray));

                if (coll.Query.Load())
                {
                    coll.MarkAllAsDeleted();
                    coll.Save();
                }

                return true;
            }
            catch (Exception ex)
            {
                ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed, and the two static EventCenter handlers attached
            // in the constructor are removed, only when disposing is true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (disposing)
            {
                ZalroRix.Shared.Core.EventCenter.PermissionsModified -= new ZalroRix.Shared.Core.EventCenter.PermissionsModifiedHandler(EventCenter_PermissionsModified);
                ZalroRix.Shared.Core.EventCenter.ImportEsrFiles -= new ZalroRix.Shared.Core.EventCenter.ImportEsrV11DataHandler(EventCenter_ImportEsrV11Data);
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar, the context menu, the list columns, the ListLabel report component
        /// and the import worker. The Tag strings set here are the commands that HandleCommand
        /// matches, and the column AspectName strings are the keys PopulateJournalData looks up.
        /// Both date pickers are first added to Controls here and are then moved into the toolbar
        /// by the constructor. Both pickers raise DateTimePicker1_ValueChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountESRPanel));
            this.saveFileDialogExcel = new System.Windows.Forms.SaveFileDialog();
            this.saveFileDialogCSV = new System.Windows.Forms.SaveFileDialog();
            this.TPRINT = new System.Windows.Forms.ToolStripSplitButton();
            this.TStatementsPrinter = new System.Windows.Forms.ToolStripMenuItem();
            this.TStatementsPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.TStatementsPDF = new System.Windows.Forms.ToolStripMenuItem();
            this.TStatementsHTML = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.druckvorlageGestaltenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TEXPORT = new System.Windows.Forms.ToolStripDropDownButton();
            this.TStatementsExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.TStatementsCSV = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.TSAVE = new System.Windows.Forms.ToolStripButton();
            this.TDELETE = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.TUPDATE = new System.Windows.Forms.ToolStripButton();
            this.TIMPORT = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tlbFilter = new System.Windows.Forms.ToolStripLabel();
            this.tlbBis = new System.Windows.Forms.ToolStripLabel();
            this.TMONTH = new System.Windows.Forms.ToolStripButton();
            this.TYEAR = new System.Windows.Forms.ToolStripButton();
            this.TALL = new System.Windows.Forms.ToolStripButton();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MnSaveOriginalFile = new System.Windows.Forms.ToolStripMenuItem();
            this.TDELETEStripMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.listViewDataSet = new ZalroRix.Shared.GUI.Controls.DataListView();
            this.olvType = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvESRTN = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvBESRID = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvReference = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvCurrency = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvAmount = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvDate1 = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvDate2 = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvDate3 = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvFee = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvFileId = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.listLabel1 = new combit.Reporting.ListLabel(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.bgWorkerV11Import = new System.ComponentModel.BackgroundWorker();
            this.toolStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).BeginInit();
            this.SuspendLayout();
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
            // TPRINT
            // 
            this.TPRINT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TPRINT.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TStatementsPrinter,
            this.TStatementsPreview,
            this.toolStripSeparator3,
            this.TStatementsPDF,
            this.TStatementsHTML,
            this.toolStripSeparator4,
            this.druckvorlageGestaltenToolStripMenuItem});
            this.TPRINT.Image = ZalroRix.Shared.Core.Images.printer;
            resources.ApplyResources(this.TPRINT, "TPRINT");
            this.TPRINT.Name = "TPRINT";
            this.TPRINT.Tag = "PrinterPrinter";
            this.TPRINT.ButtonClick += new System.EventHandler(this.TPRINT_ButtonClick);
            this.TPRINT.DropDownOpening += new System.EventHandler(this.TPRINT_DropDownOpening);
            this.TPRINT.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.TPRINT_DropDownItemClicked);
            // 
            // TStatementsPrinter
            // 
            this.TStatementsPrinter.Image = ZalroRix.Shared.Core.Images.printer;
            this.TStatementsPrinter.Name = "TStatementsPrinter";
            resources.ApplyResources(this.TStatementsPrinter, "TStatementsPrinter");
            this.TStatementsPrinter.Tag = "PRINTER";
            // 
            // TStatementsPreview
            // 
            this.TStatementsPreview.Image = ZalroRix.Shared.Core.Images.druckvorschau;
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
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            this.toolStripSeparator4.Tag = "LLDESIGNEROPTION";
            // 
            // druckvorlageGestaltenToolStripMenuItem
            // 
            this.druckvorlageGestaltenToolStripMenuItem.Name = "druckvorlageGestaltenToolStripMenuItem";
            resources.ApplyResources(this.druckvorlageGestaltenToolStripMenuItem, "druckvorlageGestaltenToolStripMenuItem");
            this.druckvorlageGestaltenToolStripMenuItem.Tag = "LLDESIGNEROPTION";
            // 
            // TEXPORT
            // 
            this.TEXPORT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TEXPORT.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TStatementsExcel,
            this.TStatementsCSV});
            this.TEXPORT.Image = ZalroRix.Shared.Core.Images.export;
            resources.ApplyResources(this.TEXPORT, "TEXPORT");
            this.TEXPORT.Name = "TEXPORT";
            this.TEXPORT.Tag = "EXPORT";
            this.TEXPORT.DropDownOpening += new System.EventHandler(this.TEXPORT_DropDownOpening);
            this.TEXPORT.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.TEXPORT_DropDownItemClicked);
            // 
            // TStatementsExcel
            // 
            this.TStatementsExcel.Name = "TStatementsExcel";
            resources.ApplyResources(this.TStatementsExcel, "TStatementsExcel");
            this.TStatementsExcel.Tag = "ExportExcel";
            // 
            // TStatementsCSV
            // 
            this.TStatementsCSV.Name = "TStatementsCSV";
            resources.ApplyResources(this.TStatementsCSV, "TStatementsCSV");
            this.TStatementsCSV.Tag = "ExportCSV";
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TPRINT,
            this.TEXPORT,
            this.TSAVE,
            this.TDELETE,
            this.toolStripSeparator1,
            this.TUPDATE,
            this.TIMPORT,
            this.toolStripSeparator2,
            this.tlbFilter,
            this.tlbBis,
            this.TMONTH,
            this.TYEAR,
            this.TALL});
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Stretch = true;
            // 
            // TSAVE
            // 
            this.TSAVE.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSAVE.Image = ZalroRix.Shared.Core.Images.save16;
            resources.ApplyResources(this.TSAVE, "TSAVE");
            this.TSAVE.Name = "TSAVE";
            this.TSAVE.Tag = "SAVEFILE";
            this.TSAVE.Click += new System.EventHandler(this.TSAVE_Click);
            // 
            // TDELETE
            // 
            this.TDELETE.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TDELETE.Image = ZalroRix.Shared.Core.Images.page_del;
            resources.ApplyResources(this.TDELETE, "TDELETE");
            this.TDELETE.Name = "TDELETE";
            this.TDELETE.Click += new System.EventHandler(this.TDELETE_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // TUPDATE
            // 
            resources.ApplyResources(this.TUPDATE, "TUPDATE");
            this.TUPDATE.Image = ZalroRix.Shared.Core.Images.page_white_get;
            this.TUPDATE.Name = "TUPDATE";
            this.TUPDATE.Click += new System.EventHandler(this.TUPDATE_Click);
            // 
            // TIMPORT
            // 
            this.TIMPORT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.TIMPORT, "TIMPORT");
            this.TIMPORT.Name = "TIMPORT";
            this.TIMPORT.Click += new System.EventHandler(this.Import_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Margin = new System.Windows.Forms.Padding(0, 0, 30, 0);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // tlbFilter
            // 
            resources.ApplyResources(this.tlbFilter, "tlbFilter");
            this.tlbFilter.Name = "tlbFilter";
            // 
            // tlbBis
            // 
            this.tlbBis.Name = "tlbBis";
            resources.ApplyResources(this.tlbBis, "tlbBis");
            // 
            // TMONTH
            // 
            this.TMONTH.Image = ZalroRix.Shared.Core.Images.lupe;
            resources.ApplyResources(this.TMONTH, "TMONTH");
            this.TMONTH.Margin = new System.Windows.Forms.Padding(12, 1, 0, 2);
            this.TMONTH.Name = "TMONTH";
            this.TMONTH.Click += new System.EventHandler(this.TMONTH_Click);
            // 
            // TYEAR
            // 
            this.TYEAR.Image = ZalroRix.Shared.Core.Images.lupe;
            resources.ApplyResources(this.TYEAR, "TYEAR");
            this.TYEAR.Name = "TYEAR";
            this.TYEAR.Click += new System.EventHandler(this.TYEAR_Click);
            // 
            // TALL
            // 
            this.TALL.Image = ZalroRix.Shared.Core.Images.lupe;
            resources.ApplyResources(this.TALL, "TALL");
            this.TALL.Name = "TALL";
            this.TALL.Click += new System.EventHandler(this.TALL_Click);
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dateTimePicker1, "dateTimePicker1");
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.ValueChanged += new System.EventHandler(this.DateTimePicker1_ValueChanged);
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dateTimePicker2, "dateTimePicker2");
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.ValueChanged += new System.EventHandler(this.DateTimePicker1_ValueChanged);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MnSaveOriginalFile,
            this.TDELETEStripMenu});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStrip1_Opening);
            // 
            // MnSaveOriginalFile
            // 
            this.MnSaveOriginalFile.Image = ZalroRix.Shared.Core.Images.save16;
            this.MnSaveOriginalFile.Name = "MnSaveOriginalFile";
            resources.ApplyResources(this.MnSaveOriginalFile, "MnSaveOriginalFile");
            this.MnSaveOriginalFile.Click += new System.EventHandler(this.OnContextSaveAs);
            // 
            // TDELETEStripMenu
            // 
            this.TDELETEStripMenu.Image = ZalroRix.Shared.Core.Images.page_del;
            this.TDELETEStripMenu.Name = "TDELETEStripMenu";
            resources.ApplyResources(this.TDELETEStripMenu, "TDELETEStripMenu");
            this.TDELETEStripMenu.Click += new System.EventHandler(this.TDELETEStripMenu_Click);
            // 
            // listViewDataSet
            // 
            this.listViewDataSet.AllowColumnReorder = true;
            this.listViewDataSet.AlternateRowBackColor = System.Drawing.Color.Empty;
            this.listViewDataSet.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvType,
            this.olvESRTN,
            this.olvBESRID,
            this.olvReference,
            this.olvCurrency,
            this.olvAmount,
            this.olvDate1,
            this.olvDate2,
            this.olvDate3,
            this.olvFee,
            this.olvFileId});
            this.listViewDataSet.ContextMenuStrip = this.contextMenuStrip1;
            this.listViewDataSet.DataSource = null;
            resources.ApplyResources(this.listViewDataSet, "listViewDataSet");
            this.listViewDataSet.EmptyListMsgFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewDataSet.EnableQuickSearch = false;
            this.listViewDataSet.FullRowSelect = true;
            this.listViewDataSet.Name = "listViewDataSet";
            this.listViewDataSet.ShowGroups = false;
            this.listViewDataSet.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewDataSet.Tag = "ESRStatementsView";
            this.listViewDataSet.UseAlternatingBackColors = true;
            this.listViewDataSet.UseCompatibleStateImageBehavior = false;
            this.listViewDataSet.View = System.Windows.Forms.View.Details;
            this.listViewDataSet.SelectionChanged += new System.EventHandler(this.ListViewDataSet_SelectionChanged);
            this.listViewDataSet.DeletePressed += new ZalroRix.Shared.GUI.Controls.ObjectListView.DeletePressedHandler(this.ListViewDataSet_DeletePressed);
            this.listViewDataSet.VisibleChanged += new System.EventHandler(this.ListViewDataSet_VisibleChanged);
            // 
            // olvType
            // 
            this.olvType.AspectName = "TypeName";
            this.olvType.Tag = "Type";
            resources.ApplyResources(this.olvType, "olvType");
            // 
            // olvESRTN
            // 
            this.olvESRTN.AspectName = "ESRTN";
            this.olvESRTN.Tag = "ESRTN";
            resources.ApplyResources(this.olvESRTN, "olvESRTN");
            // 
            // olvBESRID
            // 
            this.olvBESRID.AspectName = "BESRID";
            this.olvBESRID.Tag = "BESRID";
            resources.ApplyResources(this.olvBESRID, "olvBESRID");
            // 
            // olvReference
            // 
            this.olvReference.AspectName = "Referenz";
            this.olvReference.Tag = "Ref";
            resources.ApplyResources(this.olvReference, "olvReference");
            // 
            // olvCurrency
            // 
            this.olvCurrency.AspectName = "Currency";
            this.olvCurrency.Tag = "Curr";
            resources.ApplyResources(this.olvCurrency, "olvCurrency");
            // 
            // olvAmount
            // 
            this.olvAmount.AspectName = "Amount";
            this.olvAmount.AspectToStringFormat = "{0:#,##0.00}";
            this.olvAmount.Tag = "Amount";
            resources.ApplyResources(this.olvAmount, "olvAmount");
            // 
            // olvDate1
            // 
            this.olvDate1.AspectName = "DatwelleTro";
            this.olvDate1.AspectToStringFormat = "{0:d}";
            this.olvDate1.Tag = "Date1";
            resources.ApplyResources(this.olvDate1, "olvDate1");
            // 
            // olvDate2
            // 
            this.olvDate2.AspectName = "DateProcessed";
            this.olvDate2.AspectToStringFormat = "{0:d}";
            this.olvDate2.Tag = "Date2";
            resources.ApplyResources(this.olvDate2, "olvDate2");
            // 
            // olvDate3
            // 
            this.olvDate3.AspectName = "DateValuta";
            this.olvDate3.AspectToStringFormat = "{0:d}";
            this.olvDate3.Tag = "Date3";
            resources.ApplyResources(this.olvDate3, "olvDate3");
            // 
            // olvFee
            // 
            this.olvFee.AspectName = "Fee";
            this.olvFee.AspectToStringFormat = "{0:#,##0.00}";
            this.olvFee.Tag = "Fee";
            resources.ApplyResources(this.olvFee, "olvFee");
            // 
            // olvFileId
            // 
            this.olvFileId.AspectName = "FileID";
            this.olvFileId.AspectToStringFormat = "";
            this.olvFileId.Tag = "FileId";
            resources.ApplyResources(this.olvFileId, "olvFileId");
            // 
            // listLabel1
            // 
            this.listLabel1.LicensingInfo = "LISTLABEL_LICENSING_INFO_PLACEHOLDER";
            this.listLabel1.MaxRTFVersion = 65280;
            this.listLabel1.PreviewControl = null;
            this.listLabel1.Unit = combit.Reporting.LlUnits.Millimeter_1_1000;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // bgWorkerV11Import
            // 
            this.bgWorkerV11Import.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BgWorkerV11Import_DoWork);
            this.bgWorkerV11Import.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BgWorkerV11Import_RunWorkerCompleted);
            // 
            // AccountESRPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dateTimePicker2);
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.listViewDataSet);
            this.Controls.Add(this.toolStrip1);
            this.Name = "AccountESRPanel";
            this.Load += new System.EventHandler(this.AccountESRPanel_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).EndInit();
            this.ResumeLayout(false);
        }

    }
}
