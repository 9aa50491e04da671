/*
 * Runs the e-document center panel. It shows a grid of stored e-documents for the tree node picked
 * in the navigation control, filtered by a date range and a filter group, and a browser pane that
 * previews the selected document from files written to a temporary folder. Selecting a row shows
 * its preview and marks the document read in the database. The bound rows and the tree are then
 * patched instead of reloaded. Copy, cut, paste, delete, print, export and properties act on the
 * document ids found in column 1 of the bound DataView. Imports chain two background workers
 * (account statements first, then the document import), and downloads and exports use their own
 * workers; starting one shows the status-bar progress bar, and its completion handler hides it
 * again. EventCenter events are subscribed in the constructor and removed in Dispose, and the
 * splitter position is restored when the component is switched in and saved on shutdown or reload.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZalroRix.PaymentComponents.PCAccounts.Classes;
using ZalroRix.PaymentComponents.PCEDocCenter.Classes;
using ZalroRix.PaymentComponents.PCEDocCenter.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Extensions;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls.Panels;

namespace ZalroRix.PaymentComponents.PCEDocCenter {
    /// <summary> 
    /// E-document center view class
    /// </summary>
    /// 

    [ToolboxItem(false)]
    
    public class EDocCenterView : UserControl {
        #region members

        #region CONSTANTS

        private const Int32 CustomContentHeight = 20;
        /// <summary>
        /// Subtracted from the text area width in RowPostPaint, matching the row header width that
        /// InitDocumentListView sets.
        /// </summary>
        private const Int32 CustomRowHeadersWidth = 4;
        /// <summary>
        /// Applied on both sides of the row icon; with a 16-pixel icon the row text would start 5 +
        /// 16 + 5 = 26 pixels from the row's left edge.
        /// </summary>
        private const Int32 CustomIconMargin = 5;
        /// <summary>
        /// Ordinals into the loaded document table: RowPostPaint reads these positions, and
        /// SetSortColumn turns them into a sort expression through dv.Table.Columns[colIndex].
        /// </summary>
        private const Int32 DateTimeCreationColumn = 2;
        private const Int32 ReadStateColumn = 3;
        private const Int32 DateTimeDownloadColumn = 5;

        #endregion

        #region user settings saving and loading

        /// <summary>
        /// Stored under the "CCEDocCenter" profile section, read when the component is switched in
        /// and written on shutdown and reload.
        /// </summary>
        private const String KeyDocumentListSplitterDistance = "DocumentListSplitterDistance";
        /// <summary>
        /// Used when the profile holds no stored splitter distance.
        /// </summary>
        private const Int32 DefaultDocumentListSplitterDistance = 300;
        /// <summary>
        /// Bounds for the restored splitter, as a percentage of the split container's width: with a
        /// width of 1000 a stored 150 becomes 200 and a stored 900 becomes 800.
        /// </summary>
        private const Int32 min_percent = 20;
        private const Int32 max_percent = 80;

        /// <summary>
        /// Number of selectes row.
        /// </summary>
        private int oldRowIndex;

        /// <summary>
        /// Write-only link to the tree control. It must be assigned before any refresh, context
        /// menu or read-state change runs, because those reach through eDocCenterNavigation without
        /// a null check.
        /// </summary>
        public EDocCenterNavigation EDocCenterNavigation {
            set { eDocCenterNavigation = value; }
        }

        private EDocCenterNavigation eDocCenterNavigation;

        /// <summary>
        /// Checks if the mouse has moved (so a drag can be started)
        /// </summary>
        private Boolean mouseMoveStatus;
        /// <summary>
        /// True after a right-button press or release on a row; while set, SelectionChanged neither
        /// previews nor marks the selection as read, so opening a context menu leaves the document
        /// unread.
        /// </summary>
        private Boolean rightmouse;
        /// <summary>
        /// Null until a tree node has been loaded. While null, paste and SetViewReadState do
        /// nothing, and a refresh passes Guid.Empty, for which LoadDocuments returns an empty
        /// table.
        /// </summary>
        private Guid? curDocListNodeId;
        /// <summary>
        /// The node last passed to LoadDocumentFromNode; its UpdateReadItem is called after
        /// read-state changes, pastes and deletes.
        /// </summary>
        private TreeNodeInfo currentTreeNodeInfo;
        /// <summary>
        /// Wrap the two date pickers so they can sit in toolStripEDocs; the constructor inserts
        /// them next to the tagged labels.
        /// </summary>
        private readonly ToolStripControlHost hostFrom;
        private readonly ToolStripControlHost hostTo;
        private readonly DateTimePicker dtFrom = new DateTimePicker();
        private readonly DateTimePicker dtTo = new DateTimePicker();
        /// <summary>
        /// Shared by ChangeSortOrder, which flips it, and CurrSortOrder, which turns it into the
        /// ASC or DESC suffix.
        /// </summary>
        private ListSortDirection eDocSortDirection = ListSortDirection.Descending;
        /// <summary>
        /// Holds document ids between copy or cut and a later paste into the current node; its
        /// IsPasteAvailable drives the enabled state of both paste menu items.
        /// </summary>
        private readonly Clipboard clipboard = new Clipboard();
        private readonly BrowserErrorDetector browserErrorDetector = new BrowserErrorDetector();
        /// <summary>
        /// Backing field for DocumentFilterGroup, and replaced directly when the filter dialog is
        /// confirmed.
        /// </summary>
        private FilterDocumentGroup _filterDocumentGroup = new FilterDocumentGroup();
        /// <summary>
        /// Mandator the cached filter belongs to; compared on every read of DocumentFilterGroup.
        /// </summary>
        private Int32 _currentMandatorId = UserContext.Instance.CurrentMandatorId;
        /// <summary>
        /// A second browser used only for printing several documents; PrintEDocument fills its urls
        /// list and starts it on the first entry.
        /// </summary>
        private readonly ExtendedWebBrowser EDocPrintBrowser;
        /// <summary>
        /// Set by any Ctrl key combination on the grid and cleared on key-up or when the mouse
        /// enters a cell; while set, a left mouse-up does not mark the clicked document as read.
        /// </summary>
        private bool ctrlPressed;

        /// <summary>
        /// Discards the cached filter when the current mandator has changed or the cache is null,
        /// so a filter built for one mandator is not applied to another mandator's documents.
        /// </summary>
        private FilterDocumentGroup DocumentFilterGroup {

            get {
                if (_currentMandatorId != UserContext.Instance.CurrentMandatorId || _filterDocumentGroup == null) {
                    _filterDocumentGroup = new FilterDocumentGroup();
                    _currentMandatorId = UserContext.Instance.CurrentMandatorId;
                }
                return _filterDocumentGroup;
            }
        }

        #endregion

        #region controls

        private IContainer components;
        private ToolStripMenuItem eDocCenterMenuToolStripMenuItem;
        private ToolStripStatusLabel StatusStrip;
        public MenuStrip menuEDC;
        public ToolStrip toolStripEDC;
        public StatusStrip statusStripEDC;
        private PanelTitle panelTitle1;
        private ToolStrip toolStripEDocs;
        private ToolStripLabel toolStripLabel3;
        private ToolStripButton pbDownload;
        private Panel panelTop;
        private ToolStripLabel tsBis;
        private ToolStripButton tsiThisMonth;
        private ToolStripButton tsiThisYear;
        private ToolStripButton tsiAll;
        private ToolStripMenuItem DownloadToolStripMenuItem;
        private SplitContainer splitContainer1;
        private WebBrowser webBrowser1;
        private ContextMenuStrip contextMenuStripListViewer;
        private ToolStripMenuItem löschenToolStripMenuItem;
        private ToolStripMenuItem dokumentDruckenToolStripMenuItem;
        private ToolStripMenuItem ExportierenToolStripMenuItem;
        private ToolStripMenuItem ungelesenMarkierenToolStripMenuItem;
        private ToolStripMenuItem dokumentKopierenToolStripMenuItem;
        private ToolStripMenuItem dokumentAusschneidenToolStripMenuItem;
        private ToolStripMenuItem eigenschaftenToolStripMenuItem;
        private ToolStripMenuItem neuenOrdnerErstellenToolStripMenuItem;
        private ToolStripMenuItem ordnerUmbenenenToolStripMenuItem;
        private ToolStripMenuItem ordnerLöschenToolStripMenuItem;
        private ToolStripMenuItem dokumentDruckenToolStripMenuItem1;
        private ToolStripMenuItem eigenschaftenToolStripMenuItem1;
        private ToolStripMenuItem exportierenToolStripMenuItem1;
        private ToolStripMenuItem dokumentLöschenToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem dokumentAlsUngelesenMarkierenToolStripMenuItem;
        private ToolStripMenuItem dokumentKopierenToolStripMenuItem1;
        private ToolStripMenuItem dokumentAusschneidenToolStripMenuItem1;
        private ToolStripMenuItem importierenVonDateienToolStripMenuItem;
        private ContextMenuStrip contextMenuHeaderSorting;
        private ToolStripMenuItem erstellungsdatumToolStripMenuItem;
        private ToolStripMenuItem abholdatumToolStripMenuItem;
        private ToolStripMenuItem messagetypToolStripMenuItem;
        private ToolStripMenuItem statusToolStripMenuItem;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem gelesenMarkierenToolStripMenuItem;
        private ToolStripMenuItem ordnerToolStripMenuItem;
        private ToolStripMenuItem dateiToolStripMenuItem;
        private ToolStripMenuItem dokumentEinfuegenToolStripMenuItem;
        private ToolStripMenuItem dokumentEinfuegenToolStripMenuItem1;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private Timer timerDlgRegistration;
        private BackgroundWorker bwImport;
        private BackgroundWorker bwExport;
        private ToolStripProgressBar toolStripProgressBar;
        private BackgroundWorker bwImportAfterDownload;
        private ToolStripMenuItem dokumentAlsGelesenMarkierenToolStripMenuItem;
        private BackgroundWorker bwAccountStatements;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsiFilter;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripButton toolStripButtonPrint;
        public DataGridView DocumentListView;

        #endregion

        #endregion

        #region user events

        /// <summary>
        /// InitDocumentListView has to follow InitializeComponent because it configures grid
        /// columns 0 and 1, which the designer code creates.
        /// </summary>
        public EDocCenterView() {
            InitializeComponent();
            InitDocumentListView();
            menuEDC.Visible = false;
            panelTitle1.Caption = Strings.EDokumentCenter;
            // The date range starts as the first day of the current month through today.
            DateTime dt = DateTime.Today;
            dt = new DateTime(dt.Year, dt.Month, 1);
            dtFrom.Value = dt;
            dtTo.Value = DateTime.Today;
            dtFrom.Format = DateTimePickerFormat.Short;
            dtTo.Format = DateTimePickerFormat.Short;
            dtFrom.Width = 100;
            dtTo.Width = 100;
            hostFrom = new ToolStripControlHost(dtFrom);
            hostTo = new ToolStripControlHost(dtTo);

            // The pickers are placed after the labels tagged "FILTER" and "BIS" in the designer. A
            // missing tag leaves the item null, IndexOf returns -1, and the picker is inserted at
            // position 0.
            ToolStripItem filterItem = null;
            ToolStripItem boundaryItem = null;
            foreach (ToolStripItem item in toolStripEDocs.Items) {
                if ((string)item.Tag == "FILTER") filterItem = item;
                if ((string)item.Tag == "BIS") boundaryItem = item;
            }
            toolStripEDocs.Items.Insert(toolStripEDocs.Items.IndexOf(filterItem) + 1, hostFrom);
            // The "BIS" index is looked up after hostFrom was inserted, so the shift caused by
            // that insert is already counted.
            toolStripEDocs.Items.Insert(toolStripEDocs.Items.IndexOf(boundaryItem) + 1, hostTo);

            tsiThisMonth.Text = DateTime.Today.ToString("MMMM yyyy"); // Here parameter format is coming
            tsiThisYear.Text = String.Format(Strings.FilterYear, DateTime.Today.Year);
            // Handlers are attached only after the initial values are set, so building the control
            // triggers no document reload.
            dtFrom.ValueChanged += OnFromValueChanged;
            dtTo.ValueChanged += OnToValueChanged;
            // Events of the static EventCenter; Dispose removes each of these six subscriptions so
            // the disposed view is not called again.
            EventCenter.ImportEDocuments += ImportEDocumentsHandler;
            EventCenter.DeleteEDocuments += DeleteEDocuments;
            EventCenter.RefreshEDocuments += RefreshEDocuments;

            EventCenter.PCComponentSwitched += PCComponentSwitched;
            EventCenter.ApplicationShutDown += ApplicationShutDown;
            EventCenter.ReloadPCComponents += ReloadPCComponents;
            HideProgressBar();
            // Printing stays disabled until SelectionChanged sees at least one selected row.
            EnablePrintButton(false);
            string tempPath = System.IO.Path.GetTempPath();
            // The preview folder lives under the system temp path and the print folder is nested
            // inside it, so the recursive delete in Dispose removes both.
            this.ShowDocumentDir = Path.Combine(tempPath, "EDocShowDocument");
            this.PrintDocumentDir = Path.Combine(ShowDocumentDir, "EDocPrintDocument");
            if (!Directory.Exists(ShowDocumentDir)) Directory.CreateDirectory(ShowDocumentDir);
            if (!Directory.Exists(PrintDocumentDir)) Directory.CreateDirectory(PrintDocumentDir);
            // The print browser is pointed at a blank page at once so it is ready before
            // PrintEDocument first navigates it to a document.
            EDocPrintBrowser = new ExtendedWebBrowser(this);
            if (EDocPrintBrowser.ReadyState == WebBrowserReadyState.Uninitialized) EDocPrintBrowser.InitializeLifetimeService();
            EDocPrintBrowser.Navigate("about:blank");
            // So is the preview. Under Mono (no browser engine) a browser binds on its first use, and no longer once
            // another browser was disposed; its Refresh on every Enabled change (a dialog disables the window) then throws.
            this.webBrowser1.Navigate("about:blank");
            // Right-clicks in the preview pane get no browser page menu.
            this.webBrowser1.IsWebBrowserContextMenuEnabled = false;

        }

        /// <summary>
        /// Reacts only when the key is "EDOCCENTER": it first runs the automatic import from the
        /// export path, then restores the splitter once per list initialisation.
        /// </summary>
        private void PCComponentSwitched(string key) {
            if (key == "EDOCCENTER") {
                // Löschen der temporären Verzeichnisse bei denen die Übernahme abgebrochen wurde
                try {
                    // Leftover "EDocs_" folders come from earlier switches; they are removed
                    // before the rename below, so the folder created in this call survives until
                    // the next switch.
                    if (Directory.Exists(UserContext.Instance.ExportPath)) {
                        DirectoryInfo directory = new DirectoryInfo(UserContext.Instance.ExportPath);
                        foreach (DirectoryInfo subDirectory in directory.GetDirectories()) {
                            if (subDirectory.Name.StartsWith("EDocs_")) {
                                subDirectory.Delete(true);
                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.Filesystem,
                                    $"Auto Import E-Documents: Delete temporary folder '{subDirectory.Name}'");
                            }
                        }
                    }


                    // Der Import-Ordner E-Dokumente wird umbenannt in 'EDocs_yyyyMMddHHmmss"
                    // eine 'Ziel-Datei' für den Import wird erstellt
                    string importPathName = $"{UserContext.Instance.ExportPath}\\EDocs";
                    // Only files directly inside the EDocs folder count; an empty folder, or one
                    // holding only subfolders, is left alone.
                    if (Directory.Exists(importPathName) && Directory.GetFiles(importPathName).Length > 0) {
                        // Appends a 14-digit local timestamp, which gives the "EDocs_" prefix the
                        // cleanup above looks for.
                        string renamePathName = $"{importPathName}_{DateTime.Now.ToString("yyyyMMddHHmmss")}";
                        Directory.Move(importPathName, renamePathName);
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.Filesystem,
                            $"Auto Import E-Documents: '{renamePathName}'");
                        // Passing the path skips the folder dialog and turns off the EsrV11Export
                        // message for this run.
                        ImportEDocumentDirectory(renamePathName);
                    }
                } catch (Exception ex) {
                    // Any filesystem or import start failure is only logged at debug level; the
                    // splitter restore below still runs.
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.Filesystem,
                        "Auto Import E-Documents failed!", ex);
                }

            }

            // The splitter is restored here instead of in the constructor so the split container
            // already has its real width when the percentage bounds are computed.
            if (splitterInitialized == false && key == "EDOCCENTER")
                try {
                    // The profile read passes the default of 300 for a missing value; the stored
                    // value is then clamped between 20 and 80 percent of the width.
                    Int32 splitterDistance =
                        GlobalSettings.GetProfileInt("CCEDocCenter",
                            KeyDocumentListSplitterDistance, DefaultDocumentListSplitterDistance, null, false);
                    Int32 minDistance = splitContainer1.Width * min_percent / 100;
                    Int32 maxDistance = splitContainer1.Width * max_percent / 100;
                    if (splitterDistance >= maxDistance) {
                        splitContainer1.SplitterDistance = maxDistance;
                    } else if (splitterDistance < minDistance) {
                        splitContainer1.SplitterDistance = minDistance;
                    } else {
                        splitContainer1.SplitterDistance = splitterDistance;
                    }

                    // Set only after a successful restore; an exception leaves the flag false, so
                    // the next switch to this component tries again.
                    this.splitterInitialized = true;
                } catch (Exception) {
                }
        }

        /// <summary>
        /// Saves the current splitter distance under the same profile key read in
        /// PCComponentSwitched.
        /// </summary>
        private void ApplicationShutDown() {
            GlobalSettings.WriteProfileInt(
                "CCEDocCenter",
                KeyDocumentListSplitterDistance,
                splitContainer1.SplitterDistance);
        }

        /// <summary>
        /// Saves the splitter distance just as on shutdown, so a reload of the components keeps the
        /// user's split.
        /// </summary>
        private void ReloadPCComponents() {
            GlobalSettings.WriteProfileInt(
                "CCEDocCenter",
                KeyDocumentListSplitterDistance,
                splitContainer1.SplitterDistance);

        }

        /// <summary>
        /// The tree is rebuilt before the list reload so both show the same state after deletes and
        /// imports.
        /// </summary>
        private void RefreshNavigationTreeAndDocumentList() {
            eDocCenterNavigation.BuildTree();
            RefreshDocumentListView();
        }

        /// <summary>
        /// Deletes the documents for the given clearing number and account, then rebuilds the tree
        /// and reloads the list.
        /// </summary>
        internal void DeleteEDocuments(string valnerelClearingNo, Guid accountId) {
            EDocAction.DeleteEDocuments(valnerelClearingNo, accountId);
            RefreshNavigationTreeAndDocumentList();
        }

        /// <summary>
        /// Handler for EventCenter.RefreshEDocuments; rebuilds the tree and reloads the list.
        /// </summary>
        internal void RefreshEDocuments() {
            RefreshNavigationTreeAndDocumentList();
        }

        /// <summary>
        /// Handler for EventCenter.ImportEDocuments; it only forwards to the method below.
        /// </summary>
        internal void ImportEDocumentsHandler(object responseBag, string valnerelClearingNo, IntPtr parentForm, Boolean showMessage) {
            EventCenter_ImportEDocumentsHandler(responseBag, valnerelClearingNo, parentForm, showMessage);
        }

        /// <summary>
        /// Starts the post-download import on bwImportAfterDownload. The response bag must be a
        /// CommonResponseBag or the cast throws, and RunWorkerAsync throws if that worker is still
        /// busy with an earlier import.
        /// </summary>
        internal void EventCenter_ImportEDocumentsHandler(object responseBag, string valnerelClearingNo, IntPtr parentForm, Boolean showMessage) {
            SaveSpaceInfoDownload saveSpaceInfoDownload = new SaveSpaceInfoDownload(true);
            ShowProgressBar(Strings.FilesImport, 0, 100);
            EDocDownloadRequestBag eDocDownloadRequestBag = new EDocDownloadRequestBag((CommonResponseBag) responseBag,
                valnerelClearingNo, showMessage, saveSpaceInfoDownload, new WindowWrapper(parentForm));
            bwImportAfterDownload.RunWorkerAsync(eDocDownloadRequestBag);
        }

        /// <summary>
        /// RowPostPaint lays text across the whole row width, so any column resize needs a full
        /// repaint.
        /// </summary>
        private void dataGridView1_ColumnWidthChanged(Object sender, DataGridViewColumnEventArgs e) {
            DocumentListView.Invalidate();
        }

        /// <summary>
        /// The previous row is repainted so the focus rectangle that RowPostPaint drew on it
        /// disappears; CurrentCellAddress.Y is -1 when there is no current cell, and then nothing
        /// is invalidated on the next change.
        /// </summary>
        private void dataGridView1_CurrentCellChanged(Object sender, EventArgs e) {
            if (oldRowIndex != -1) {
                DocumentListView.InvalidateRow(oldRowIndex);
            }
            oldRowIndex = DocumentListView.CurrentCellAddress.Y;
        }

        private void dataGridView1_RowPrePaint(Object sender, DataGridViewRowPrePaintEventArgs e) {
            // Suppress the paint of the standard focus rectangle
            e.PaintParts &= ~DataGridViewPaintParts.Focus;

            if ((e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected) {
                Rectangle selectionRect = new Rectangle(
                    DocumentListView.RowHeadersWidth,
                    e.RowBounds.Top,
                    ((DocumentListView.Columns.GetColumnsWidth(DataGridViewElementStates.Visible) -
                      DocumentListView.HorizontalScrollingOffset) + 1),
                    e.RowBounds.Height);
            }
        }

        /// <summary>
        /// Owner-draws each row in two lines: the type text, bold while unread, with the creation
        /// date on its right, and below it the document period in a regular font. Row data comes
        /// from the bound DataView at e.RowIndex, which matches because the grid is bound straight
        /// to that view.
        /// </summary>
        private void dataGridView1_RowPostPaint(Object sender, DataGridViewRowPostPaintEventArgs e) {
            Rectangle rowHeaderBounds = e.RowBounds;
            SolidBrush selectionbrush = null;
            try {
                Boolean rowSelected = false;
                if ((e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected) {
                    // Either brush is disposed in the finally block, including when drawing
                    // throws.
                    selectionbrush = new SolidBrush(e.InheritedRowStyle.SelectionForeColor);
                    rowSelected = true;
                } else {
                    selectionbrush = new SolidBrush(e.InheritedRowStyle.ForeColor);
                }

                object imgOrString = null;
                String headerString = String.Empty;

                // Whole data of the list
                DataView dv = GetDataView();

                // DocumentType
                String docType = "";
                // DateTimeCreation
                String dateTimeCreation = "";
                // Period of the document StartDate and EndDate
                String storedPeriod = "";
                // operand for calculating the position. The period should always be on the right side
                String calcPeriod = "";

                // DataRow from the associated document type
                DataRowView datarowview = dv[e.RowIndex];

                // DocumentTypeText is the column LoadDocuments adds with the localized type text.
                if (datarowview["DocumentTypeText"] != null) {
                    headerString = (String) datarowview["DocumentTypeText"];
                    docType = headerString;
                }
                // DateTimeCreation
                if (Objects.IsVisible(datarowview[DateTimeCreationColumn])) {
                    // Column 2 holds the creation timestamp, shown as a short date.
                    dateTimeCreation = ((DateTime) datarowview[DateTimeCreationColumn]).ToShortDateString();
                }

                // The period is the start date alone, or "start - end" when the end is later;
                // equal dates show one date, and an end without a start compares against
                // DateTime.MinValue and shows " - end".
                DateTime startDate = DateTime.MinValue;
                // Start and End - display of the period
                if (datarowview["StartDate"] != DBNull.Value) {
                    startDate = (DateTime) datarowview["StartDate"];
                    storedPeriod = startDate.ToShortDateString();
                }
                if (datarowview["EndDate"] != DBNull.Value) {
                    DateTime endDate = (DateTime) datarowview["EndDate"];
                    if (endDate > startDate)
                        storedPeriod = storedPeriod + " - " + endDate.ToShortDateString();
                }

                imgOrString = headerString;

                if (imgOrString != null) {
                    imgOrString.ToString();

                    //----------------------------------------------------
                    Icon readingGlassImageWithoutMargin = Images.docu;
                    // Width the icon takes including a margin on both sides; the text rectangle is
                    // shifted right by this amount.
                    int readingGlassImageWithMargin = CustomIconMargin + readingGlassImageWithoutMargin.Width + CustomIconMargin;

                    #region group and rcv folder text area

                    // The text area follows the horizontal scroll offset, starts right of the
                    // icon, gives up the custom header width and is inset 3 pixels at the top.
                    Rectangle entryRectangle = rowHeaderBounds;
                    // Important: add horizonal offset
                    entryRectangle.X -= DocumentListView.HorizontalScrollingOffset;
                    entryRectangle.X += readingGlassImageWithMargin;
                    entryRectangle.Width -= readingGlassImageWithMargin;
                    entryRectangle.Width -= CustomRowHeadersWidth; // Added custom row header width
                    entryRectangle.Y += 3;
                    entryRectangle.Height -= 3;

                    // clip text: the same rectangle is used in the edit mode (see OnEditingControlShowing)
                    RectangleF clipRect = (RectangleF) rowHeaderBounds;
                    RectangleF oldClip = e.Graphics.ClipBounds;
                    e.Graphics.SetClip(clipRect);


                    Font font = null;
                    Font datefont = new Font(e.InheritedRowStyle.Font, FontStyle.Regular);
                    Brush blackbrush = Brushes.Black;
                    Brush datebrush = null;
                    // Unread rows get a bold font and a darker date color; read rows are regular
                    // with a lighter gray.
                    if (!Convert.ToBoolean(datarowview["ReadState"])) {
                        font = new Font(e.InheritedRowStyle.Font, FontStyle.Bold);
                        datebrush = Brushes.DimGray;
                    } else {
                        font = new Font(e.InheritedRowStyle.Font, FontStyle.Regular);
                        datebrush = Brushes.Gray;
                    }
                    // Selected rows are drawn in a light color over the highlight background,
                    // replacing both brushes.
                    if (rowSelected) {
                        blackbrush = Brushes.Snow;
                        datebrush = Brushes.Snow;
                    }

                    // ensure that we indent the text to match the position in edit mode
                    Rectangle textBounds = new Rectangle(entryRectangle.X, entryRectangle.Y, entryRectangle.Width, entryRectangle.Height - 2);

                    Brush grayBrush = Brushes.White;
                    Size sizeOfDocType = TextRenderer.MeasureText(docType, font);
                    Size sizeOfDateTimeCreation = TextRenderer.MeasureText(dateTimeCreation, font);
                    Size sizeOfStoredPeriod = TextRenderer.MeasureText(storedPeriod, datefont);
                    Size sizeOfCalcPeriod = TextRenderer.MeasureText(calcPeriod, datefont);

                    Point pDocType = new Point(textBounds.X, textBounds.Y);

                    Point pDateTimeCreation;
                    // The date is right-aligned when it fits after the type text, else it follows
                    // the text directly. With X 26, width 300, date width 70: type width 120 gives
                    // 146 < 256, so X is 256; type width 250 gives 276 ≥ 256, so X is 276. Only
                    // the X value is used, since the date is drawn on the type's line.
                    if (pDocType.X + sizeOfDocType.Width < textBounds.X + textBounds.Width - sizeOfDateTimeCreation.Width) {
                        pDateTimeCreation = new Point(textBounds.X + textBounds.Width - sizeOfDateTimeCreation.Width, textBounds.Y + textBounds.Height);
                    } else
                        pDateTimeCreation = new Point(textBounds.X + sizeOfDocType.Width, textBounds.Y + textBounds.Height);

                    // The period's line sits above the bottom of the text area by the icon height
                    // minus the font height; a 32-pixel icon and a 14-pixel font would lift it 18
                    // pixels.
                    Point pStoredPeriod = new Point(textBounds.X, textBounds.Y + textBounds.Height - (readingGlassImageWithoutMargin.Height - e.InheritedRowStyle.Font.Height));

                    Point pCalcPeriod = new Point(textBounds.X + textBounds.Width - sizeOfCalcPeriod.Width, textBounds.Y + textBounds.Height - sizeOfCalcPeriod.Height);

                    // The icon is drawn at a fixed X of 2, so unlike the text it does not move
                    // with horizontal scrolling.
                    e.Graphics.DrawIcon(readingGlassImageWithoutMargin, 2, textBounds.Y + 1);

                    Brush dimgrayBrush = Brushes.DimGray;

                    Pen whitePen = new Pen(SystemColors.Control);
                    // A one-pixel line in the control color along the bottom of each entry
                    // separates the rows, because cell borders are turned off.
                    e.Graphics.DrawLine(whitePen, 0, entryRectangle.Y + entryRectangle.Height - 1, rowHeaderBounds.Width, entryRectangle.Y + entryRectangle.Height - 1); // SystemColors.Control Weiß

                    e.Graphics.DrawString(docType, font, blackbrush, pDocType.X, pDocType.Y);
                    e.Graphics.DrawString(dateTimeCreation, font, blackbrush, pDateTimeCreation.X, pDocType.Y);

                    e.Graphics.DrawString(storedPeriod, datefont, datebrush, pStoredPeriod.X, pStoredPeriod.Y);
                    e.Graphics.DrawString(calcPeriod, datefont, datebrush, pCalcPeriod.X, pCalcPeriod.Y);

                    // Restore old clip area
                    e.Graphics.SetClip(oldClip);
                    #endregion
                }
            } finally {
                selectionbrush.Dispose();
            }

            // Needed because RowPrePaint removes the standard focus part; only the current row
            // gets the rectangle.
            if (DocumentListView.CurrentCellAddress.Y == e.RowIndex) {
                e.DrawFocus(rowHeaderBounds, true);
            }
        }

        /// <summary>
        /// Right-click on a row that is not yet selected makes it the only selected and current
        /// row, so the context menu acts on it; right-click on an already selected row keeps a
        /// multi-selection. A left press on a selected row starts a drag of all selected ids at
        /// once; on an unselected row the drag waits for MouseMove.
        /// </summary>
        private void OnCellMouseDown(Object sender, DataGridViewCellMouseEventArgs e) {
            // Check if it is a row the click is on
            if (e.RowIndex != -1) {
                try {
                    if (e.Button == MouseButtons.Right) {
                        rightmouse = true;
                        if (!DocumentListView.Rows[e.RowIndex].Selected) {
                            DocumentListView.Rows[e.RowIndex].Selected = true;
                            for (Int32 i = 0; i < DocumentListView.Rows.Count; i++) {
                                if (i == e.RowIndex) {
                                    DocumentListView.Rows[i].Selected = true; //Select the current row
                                } else {
                                    DocumentListView.Rows[i].Selected = false; //Deselect the rest of the rows
                                }
                            }
                            //set the current cell to the clicked on cell
                            DocumentListView.CurrentCell = DocumentListView[e.ColumnIndex, e.RowIndex];
                        }
                    } else {
                        rightmouse = false;
                        if (DocumentListView.Rows[e.RowIndex].Selected) {
                            // draggable, because of indirect selection
                            SelectedEDocumentGuids(out DocIdsToDrag);
                            // DoDragDrop blocks until the drop or cancel, and the mouse-up is
                            // consumed by the drag loop, so the flag is cleared right after it
                            // returns.
                            DocumentListView.DoDragDrop(DocIdsToDrag, DragDropEffects.Copy | DragDropEffects.Move);
                            // mouse-up not recognized
                            this.mouseMoveStatus = false;
                        } else {
                            // The grid selects the row after this press; the first MouseMove then
                            // drags that selection.
                            this.mouseMoveStatus = true;
                        }
                    }
                } catch {
                    // Cancel drag and drop start operation because of error
                }
            }
        }

        /// <summary>
        /// Column 0 is resized to fill the list pane whenever the grid's size changes.
        /// </summary>
        private void dataGridView1_SizeChanged(Object sender, EventArgs e) {
            PositionMetaAndListView();
        }

        /// <summary>
        /// Every change of either picker reloads the list with the new range.
        /// </summary>
        private void OnToValueChanged(Object sender, EventArgs e) {
            RefreshDocumentListView();
        }

        private void OnFromValueChanged(Object sender, EventArgs e) {
            RefreshDocumentListView();
        }

        /// <summary>
        /// The main-menu paste item starts disabled; UpdateMenuItemPaste and the menu-opening
        /// handler enable it once the clipboard holds ids.
        /// </summary>
        private void OnLoad(Object sender, EventArgs e) {
            dokumentEinfuegenToolStripMenuItem1.Enabled = false;
        }

        /// <summary>
        /// Starts a document download through DownloadEDocumentsManager, which is given this view.
        /// </summary>
        private void OnDownloadClick(Object sender, EventArgs e) {
            DownloadEDocumentsManager downloadManager = new DownloadEDocumentsManager(this);
            downloadManager.Download();
        }

        /// <summary>
        /// Detaching the picker handlers makes the several Value assignments cause one reload
        /// instead of one per assignment. The end is the first of the month plus one month minus
        /// one day, which is the month's last day.
        /// </summary>
        private void OnThisMonthClick(Object sender, EventArgs e) {
            // dtFrom[OnFromValueChanged] and dtTo[OnToValueChanged] have handlers therefore no refresh is needed
            dtFrom.ValueChanged -= OnFromValueChanged;
            dtTo.ValueChanged -= OnToValueChanged;
            dtFrom.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            dtTo.Value = dtFrom.Value;
            dtTo.Value = dtTo.Value.AddMonths(1);
            dtTo.Value = dtTo.Value.AddDays(-1);
            dtFrom.ValueChanged += OnFromValueChanged;
            dtTo.ValueChanged += OnToValueChanged;
            RefreshDocumentListView();
        }

        /// <summary>
        /// Same pattern for the year: the first of January plus one year minus one day gives the
        /// last day of December.
        /// </summary>
        private void OnThisYearClick(Object sender, EventArgs e) {
            // dtFrom[OnFromValueChanged] and dtTo[OnToValueChanged] have handlers therefore no refresh is needed
            dtFrom.ValueChanged -= OnFromValueChanged;
            dtTo.ValueChanged -= OnToValueChanged;
            dtFrom.Value = new DateTime(DateTime.Today.Year, 1, 1);
            dtTo.Value = dtFrom.Value;
            dtTo.Value = dtTo.Value.AddYears(1);
            dtTo.Value = dtTo.Value.AddDays(-1);
            dtFrom.ValueChanged += OnFromValueChanged;
            dtTo.ValueChanged += OnToValueChanged;
            RefreshDocumentListView();
        }

        /// <summary>
        /// Covers a fixed start at the beginning of 2000 through today, again with one explicit
        /// reload.
        /// </summary>
        private void OnAllClick(Object sender, EventArgs e) {
            // dtFrom[OnFromValueChanged] and dtTo[OnToValueChanged] have handlers therefore no refresh is needed
            dtFrom.ValueChanged -= OnFromValueChanged;
            dtTo.ValueChanged -= OnToValueChanged;
            dtFrom.Value = new DateTime(2000, 1, 1);
            dtTo.Value = DateTime.Today;
            dtFrom.ValueChanged += OnFromValueChanged;
            dtTo.ValueChanged += OnToValueChanged;
            RefreshDocumentListView();
        }

        /// <summary>
        /// Reloads the list for the current node, date range and filter while keeping the scroll
        /// position and sort. The upper bound is the day after the "to" date, so documents from any
        /// time on that last day are included. The loader and the UI step are handed to
        /// ExecuteFollowedByUIAction together with the parent form.
        /// </summary>
        public void RefreshDocumentListView() {
            int rowindex = DocumentListView.FirstDisplayedScrollingRowIndex;
            string oldSort = GetDataView().Sort;
            DateTime from = dtFrom.Value.Date;
            DateTime to = dtTo.Value.Date.AddDays(1);
            Guid nodeId = curDocListNodeId ?? Guid.Empty;

            Func<DataView> loadDocs = () => {
                return LoadDocuments(nodeId, from, to);
            };

            Action<DataView> whenFinished = (DataView view) => {
                if (view != null) {
                    // The sort is restored only when the table has columns; the empty table used
                    // for no node or a load error has none, and a sort naming a missing column
                    // would throw.
                    if (view.Table.Columns.Count > 0)
                    view.Sort = oldSort;
                    this.SuspendLayout();
                    DocumentListView.DataSource = view;

                    // Columns from index 2 on are hidden, leaving the two columns the view uses:
                    // column 0, which RowPostPaint draws over, and column 1, whose header shows
                    // the sort direction.
                    for (Int32 i = 2; i < DocumentListView.Columns.Count; i++) {
                        DocumentListView.Columns[i].Visible = false;
                    }

                    this.ResumeLayout();

                    PositionMetaAndListView();
                    // The old scroll row is restored only if it still exists in the reloaded list;
                    // row 0 needs no restore.
                    if (rowindex > 0 && rowindex < DocumentListView.RowCount)
                        DocumentListView.FirstDisplayedScrollingRowIndex = rowindex;
                }
            };

            TaskExtensions.ExecuteFollowedByUIAction(loadDocs, whenFinished, true, this.ParentForm);
        }

        /// <summary>
        /// Determines the id of the selected pdf from the result row of the select all
        /// statement and calls the document retrieval function
        /// </summary>
        /// <param name="changedIds">
        /// Array with the ids of the mails whose read statement
        /// changed in the db
        /// </param>
        /// <param name="checkRows">rows of the documents to look over</param>
        ///  <param name="newReadState">
        /// The new value of the column state
        /// </param>
        public void SetViewReadState(IList<Guid> changedIds, DataGridViewSelectedRowCollection checkRows, Boolean newReadState) {
            if (curDocListNodeId == null ||
                changedIds == null ||
                changedIds.Count == 0 ||
                checkRows == null) {
                return;
            }

            foreach (DataGridViewRow row in checkRows) {
                DataRowView dataRowView = (DataRowView) row.DataBoundItem;
                if (changedIds.Contains(ConvertEx.ToGuid(dataRowView[1]))) // DocumentId at position 1
                {
                    dataRowView[3] = newReadState; // ReadState at position 3
                }
            }

            // The grid repaints to switch bold and regular text, and the tree is told to update
            // its read display and repaint.
            DocumentListView.Invalidate();
            currentTreeNodeInfo.UpdateReadItem();
            eDocCenterNavigation.tvDocs.Invalidate();
        }

        /// <summary>
        /// The user selected (clicked) a node in the tree view. Load corresponding documents
        /// </summary>
        public void LoadDocumentFromNode(TreeNodeInfo treeNodeInfo) {
            // A null node clears currentTreeNodeInfo but keeps the previous curDocListNodeId, so
            // the list reloads for the earlier node.
            currentTreeNodeInfo = treeNodeInfo;
            if (treeNodeInfo != null) {
                curDocListNodeId = treeNodeInfo.EDocNode.NodeId;
            }

            RefreshDocumentListView();
        }

        /// <summary>
        /// Returns an empty view when no node is given or no mandator is available. Otherwise it
        /// loads the node's documents for the range and filter and adds a localized type text per
        /// row, which the document's package can replace. Failures in one row are logged and leave
        /// that row's type text; a failure of the whole load is logged, shown in a message box and
        /// yields an empty table.
        /// </summary>
        private DataView LoadDocuments(Guid currentDocListNodeId, DateTime from, DateTime to) {            
            DataTable dataTable;
            if (currentDocListNodeId != Guid.Empty && UserContext.Instance.CurrentMandatorAvailable) {
                try {
                    EDocDocument.Load((Guid) curDocListNodeId, out dataTable, from, to, DocumentFilterGroup);

                    // Add a column with the localized texts of the document type (in 2 steps)
                    Int32 colNum = dataTable.Columns.Add("DocumentTypeText", typeof (String)).Ordinal;

                    // Each row costs one document load and one package load, so a long list means
                    // two extra database reads per row.
                    foreach (DataRow row in dataTable.Rows) {
                        var type = (EDocDocument.TypeOfDocument) row["DocumentType"];
                        String text = EDocDocument.GetDocumentTypeText(type);
                        row[colNum] = text;
                        try {
                            EDocDocument document = new EDocDocument(KindOfDB.UserData);
                            document = EDocDocument.Load(ConvertEx.ToGuid(row["DocumentID"]), DbOpenMode.ReadOnly);
                            EDocPackage ePackage = new EDocPackage(KindOfDB.UserData);
                            ePackage = EDocPackage.Load((Guid) document.PackageId, DbOpenMode.ReadOnly);
                            // The package decides the text for VALNEREL documents and for packages
                            // whose clearing number is missing or not "1". Other documents keep
                            // the type text.
                            if (type == EDocDocument.TypeOfDocument.VALNEREL || ePackage.ValnerelClearingNo == null || (!ePackage.ValnerelClearingNo.Equals(Constants.constPostFinanceValnerelClearingNo))) {
                                if (ePackage.Description != null) {
                                    try {
                                        // A Description naming an enum member shows that type's
                                        // localized text; any other Description fails the parse
                                        // and is shown as it stands.
                                        text = EDocDocument.GetDocumentTypeText((EDocDocument.TypeOfDocument) Enum.Parse(typeof (EDocDocument.TypeOfDocument), ePackage.Description));
                                        row[colNum] = text;
                                    } catch (Exception) {
                                        text = ePackage.Description;
                                        row[colNum] = text;
                                    }
                                    // Leaves the package file name fallback below for packages
                                    // without a description.
                                    continue;
                                }
                                // Without a package description the package file name is shown.
                                text = ePackage.FileName;
                                row[colNum] = text;
                            }

                        } catch (Exception e) {
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Database, "pdf Filename not in db", e);
                        }
                    }
                } catch (Exception ex) {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Database, "Loading Documents was failed.", ex);
                    dataTable = new DataTable();

                    MessageBox.Show(String.Format(Strings.ErrorLoadingDocFailed, ex.Message));
                }
            } else {
                // No node or no mandator: an empty table without columns, which
                // RefreshDocumentListView then binds without a sort.
                dataTable = new DataTable();
            }

            return new DataView(dataTable);
        }

        #endregion

        #region helpers

        #region GUI

        /// <summary>
        /// Loads one fixed node's documents only to give the grid the bound column layout before it
        /// is configured; with no mandator the table stays empty, fewer than six columns exist and
        /// the block for columns 2 to 5 is skipped.
        /// </summary>
        private void InitDocumentListView() {
            Guid nodeId = new Guid("{002B3F98-B48A-4C75-88A1-4F1BADB5C010}"); // ID desireNoPartialData
            DataTable dataTable = new DataTable();

            if (UserContext.Instance.CurrentMandatorAvailable) {
                EDocDocument.LoadFromNode(nodeId, out dataTable);
            }

            DataView dataView = new DataView(dataTable);
            DocumentListView.DataSource = dataView;

            // Custom Heigth
            Padding newRowPadding = new Padding(0, 1, 0, 20);
            // The 20 extra pixels of bottom padding and row height leave room for the second text
            // line drawn in RowPostPaint.
            DocumentListView.RowTemplate.DefaultCellStyle.Padding = newRowPadding;
            // Mono's rows inherit no font from the grid (their InheritedStyle is the row's own style), and RowPostPaint draws with it.
            DocumentListView.RowTemplate.DefaultCellStyle.Font = DocumentListView.RowsDefaultCellStyle.Font;
            // RowTemplate changes apply to rows created afterwards, so this has to run before
            // later data binding creates rows.
            DocumentListView.RowTemplate.Height += 20;
            // Custom width
            DocumentListView.RowHeadersWidth = 4;

            DocumentListView.ColumnHeadersVisible = true;
            DocumentListView.RowHeadersVisible = false;
            DocumentListView.TabIndex = 1;
            DocumentListView.AllowUserToAddRows = false;
            DocumentListView.EditMode = DataGridViewEditMode.EditProgrammatically;
            DocumentListView.CellBorderStyle = DataGridViewCellBorderStyle.None;
            DocumentListView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            DocumentListView.Columns[0].Name = "DocumentType";
            DocumentListView.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
            DocumentListView.Columns[0].ContextMenuStrip = contextMenuStripListViewer;
            DocumentListView.Columns[1].ContextMenuStrip = contextMenuStripListViewer;
            DocumentListView.Columns[0].HeaderCell.ContextMenuStrip = contextMenuHeaderSorting;
            DocumentListView.Columns[1].HeaderCell.ContextMenuStrip = contextMenuHeaderSorting;
            DocumentListView.Columns[1].Name = "DocumentId";
            DocumentListView.Columns[1].HeaderText = Strings.EDocCenterViewDescending;
            eDocSortDirection = ListSortDirection.Descending;
            //DateTimeCreationColumn
            if (DocumentListView.ColumnCount >= 6) {
                // Sets the default sort to creation date; no sort exists yet, so CurrSortOrder
                // returns DESC, matching the descending header just set.
                SetSortColumn(this.erstellungsdatumToolStripMenuItem.Text, DateTimeCreationColumn);
                DocumentListView.Columns[DateTimeCreationColumn].Name = "DateTimeCreation";
                DocumentListView.Columns[DateTimeCreationColumn].Visible = false;
                DocumentListView.Columns[ReadStateColumn].Name = "ReadState";
                DocumentListView.Columns[ReadStateColumn].Visible = false;
                DocumentListView.Columns[4].Name = "FileType";
                DocumentListView.Columns[4].Visible = false;

                // Fields of column StorageDate
                DocumentListView.Columns[DateTimeDownloadColumn].Name = "DateTimeDownload";
                DocumentListView.Columns[DateTimeDownloadColumn].Visible = false;
            }
            DocumentListView.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders);
            // Every re-initialisation lets the next switch to the component restore the splitter
            // again.
            splitterInitialized = false;
        }

        /// <summary>
        /// Column 0 takes all the width left over in the list pane. With a 300-pixel pane, column 1
        /// at 80, a header width of 4 and the scroll bar shown: 300 - 80 - 4 - 18 = 198.
        /// </summary>
        private void PositionMetaAndListView() {
            Int32 scrollBarWidth = 0;
            // Controls[1] is taken as the grid's vertical scroll bar; 18 pixels are reserved only
            // while it is visible.
            if (this.DocumentListView.Controls[1].Visible) scrollBarWidth = 18;
            DocumentListView.Columns[0].Width = splitContainer1.Panel1.Bounds.Width - DocumentListView.Columns[1].Width - DocumentListView.RowHeadersWidth - scrollBarWidth;
        }

        #endregion

        #region selected EDocument and Clipboard

        /// <summary>
        /// Fills an array sized to the selection with the ids from column 1 of the bound view,
        /// taken in SelectedRows order. A value that does not parse leaves Guid.Empty in its slot.
        /// </summary>
        private void SelectedEDocumentGuids(out Guid[] guids) {
            guids = new Guid[DocumentListView.SelectedRows.Count];
            Int32 i = 0;
            DataView dv = GetDataView();
            Guid docGuid;

            foreach (DataGridViewRow row in DocumentListView.SelectedRows) {
                ZalroRix.Shared.Core.Utilities.GuidTryParse(dv[DocumentListView.SelectedRows[i].Index][1].ToString(), out docGuid); // index 1 is the documentId
                if (docGuid != Guid.Empty)
                    guids[i] = docGuid;
                i++;
            }
        }

        /// <summary>
        /// Copies the selected ids to the clipboard and enables paste; with nothing selected the
        /// clipboard is left unchanged.
        /// </summary>
        private void CopyEDocument() {
            if (DocumentListView.SelectedRows.Count > 0) {
                Guid[] guids;
                SelectedEDocumentGuids(out guids);

                clipboard.Copy(guids);

                UpdateMenuItemPaste();
            }
        }

        /// <summary>
        /// Same as copy but records a cut, so the paste that follows can move instead of copy.
        /// </summary>
        private void CutEDocument() {
            if (DocumentListView.SelectedRows.Count > 0) {
                Guid[] guids;
                SelectedEDocumentGuids(out guids);

                clipboard.Cut(guids);

                UpdateMenuItemPaste();
            }
        }

        /// <summary>
        /// Pastes into the current node. On success the list reloads, the selection returns to the
        /// earlier first selected position and the tree count is refreshed. The paste menu state is
        /// updated in every case, since a paste can change what the clipboard offers.
        /// </summary>
        private void PasteEDocument() {
            if (curDocListNodeId != null)
                if (clipboard.Paste((Guid) curDocListNodeId)) {
                    Int32 previousIndex = GetFirstIndexSelectedRows();
                    RefreshDocumentListView();
                    SetNewSelection(previousIndex);

                    currentTreeNodeInfo.UpdateReadItem();
                    eDocCenterNavigation.tvDocs.Invalidate();
                }
            UpdateMenuItemPaste();
        }

        /// <summary>
        /// After confirmation the selected documents are deleted by id. The first selected index is
        /// read before the reload, so SetNewSelection can select the row now at that position, or
        /// the last row if the list became shorter.
        /// </summary>
        private void DeleteEDocument() {
            if (DocumentListView.SelectedRows.Count > 0) {
                if (MessageBox.Show(Strings.DeleteEDocuments, Strings.Delete, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes) {
                    Guid[] guids;
                    SelectedEDocumentGuids(out guids);
                    EDocDocument.DeleteEDocDocument(guids);
                    Int32 previousIndex = GetFirstIndexSelectedRows();
                    RefreshDocumentListView();
                    SetNewSelection(previousIndex);
                    currentTreeNodeInfo.UpdateReadItem();
                    eDocCenterNavigation.tvDocs.Invalidate();
                }
            }
        }

        /// <summary>
        /// One selected row prints what the preview pane shows through its print dialog. For
        /// several rows each document's files are written to the print folder. PDFs are sent to the
        /// shell "print" verb of their default application, and the other documents are queued in
        /// the print browser, which is started on the first queued url.
        /// </summary>
        private void PrintEDocument() {
            if (DocumentListView.SelectedRows.Count == 1) {
                webBrowser1.ShowPrintDialog();
            } else if (DocumentListView.SelectedRows.Count > 1)
            {
                if (MessageBox.Show(Strings.EDocPrintDialog, Strings.EDocPrintDialogWindow, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Old print folders are cleared first so files from earlier print runs do not
                    // pile up.
                    TryRemoveAllSubDirectories(this.PrintDocumentDir);
                    // The flag stays false while the queue is filled and is set true just before
                    // navigation starts.
                    EDocPrintBrowser.isPrintActivated = false;
                    EDocPrintBrowser.urls.Clear();
                    foreach (DataGridViewRow row in DocumentListView.SelectedRows)
                    {
                        String url = this.DocumentListView_LoadPrintDocument(row.Index);
                        // The check is case-sensitive, so a name ending in ".PDF" goes to the
                        // browser queue instead of the shell.
                        if (url.EndsWith(".pdf")) // von aussen .pdf Dateien drucken (Acrobat)
                        {
                            ProcessStartInfo info = new ProcessStartInfo(url);
                            info.Verb = "print";
                            Process.Start(info);
                        }
                        else if (url != "")
                            EDocPrintBrowser.urls.Add(url);
                    }

                    EDocPrintBrowser.isPrintActivated = true;
                    if (EDocPrintBrowser.urls.Count > 0) {
                        // Only the first url is navigated here; it is removed, and the rest stay
                        // in the list for the print browser.
                        EDocPrintBrowser.Navigate(EDocPrintBrowser.urls[0]);
                        EDocPrintBrowser.urls.RemoveAt(0);
                    }
                }
            }
        }

        #endregion

        #endregion

        private void splitContainer1_SplitterMoved(Object sender, SplitterEventArgs e) {
            PositionMetaAndListView();
        }

        private void dokumentDruckenToolStripMenuItem_Click(Object sender, EventArgs e) {
            PrintEDocument();
        }

        /// <summary>
        /// The database returns only the ids whose state really changed, and just those rows in the
        /// view are set to unread.
        /// </summary>
        private void ungelesenMarkierenToolStripMenuItem_Click(Object sender, EventArgs e) {
            DataGridViewSelectedRowCollection rows = this.DocumentListView.SelectedRows;
            if (rows.Count > 0) {
                Guid[] guids;
                SelectedEDocumentGuids(out guids);
                IList<Guid> changedIds = EDocDocument.SetReadState(guids, false);
                SetViewReadState(changedIds, rows, false);
            }
        }

        /// <summary>
        /// Same as the unread handler, with read as the new state.
        /// </summary>
        private void gelesenMarkierenToolStripMenuItem_Click(Object sender, EventArgs e) {
            DataGridViewSelectedRowCollection selectedRows = this.DocumentListView.SelectedRows;
            if (selectedRows.Count > 0) {
                Guid[] guids;
                SelectedEDocumentGuids(out guids);
                IList<Guid> changedIds = EDocDocument.SetReadState(guids, true);
                SetViewReadState(changedIds, selectedRows, true);
            }
        }

        private void dokumentKopierenToolStripMenuItem_Click(Object sender, EventArgs e) {
            CopyEDocument();
        }

        private void dokumentAusschneidenToolStripMenuItem_Click(Object sender, EventArgs e) {
            CutEDocument();
        }

        private void dokumentEinfuegenToolStripMenuItem_Click(Object sender, EventArgs e) {
            PasteEDocument();
        }

        private void loeschenToolStripMenuItem_Click(Object sender, EventArgs e) {
            DeleteEDocument();
        }

        /// <summary>
        /// Gets the first index of the selected rows.
        /// </summary>
        /// <returns>
        /// The index of the first selected row, or 0 (zero) if no row is selected.
        /// </returns>
        public Int32 GetFirstIndexSelectedRows() {
            Int32 firstIndex = 0;
            if (DocumentListView.SelectedRows.Count > 0) {
                firstIndex = DocumentListView.SelectedRows[0].Index;
            }

            return firstIndex;
        }

        /// <summary>
        /// Sets the new selected row. It is the row with the given index if the row exists.
        /// The next lower one if the index is greater than the row count, or the first row
        /// (if no row exists).
        /// </summary>
        public void SetNewSelection(Int32 index) {
            if (index < 0) index = 0;
            if (index >= DocumentListView.Rows.Count) index = DocumentListView.Rows.Count - 1;
            if (index >= 0) {
                // ReSharper disable once PossiblyMistakenUseOfParamsMethod
                DocumentListView.CurrentCell = DocumentListView.Rows[index].Cells[0];
                // ReSharper disable once PossiblyMistakenUseOfParamsMethod
                DocumentListView.Rows[index].Selected = true;
                DocumentListView_ShowDocument(index);
            }
        }

        /// <summary>
        /// Opens the properties dialog modally, only for exactly one selected row.
        /// </summary>
        private void eigenschaftenToolStripMenuItem_Click(Object sender, EventArgs e) {
            if (DocumentListView.SelectedRows.Count == 1) {
                Guid[] guids;
                SelectedEDocumentGuids(out guids);
                if (guids != null && guids.Length > 0) {
                    DlgEDocProperties dlg = new DlgEDocProperties(guids[0]);
                    dlg.ShowDialog();
                }
            }
        }

        /// <summary>
        /// When the tree has focus, the whole current node is exported instead of the selected
        /// rows.
        /// </summary>
        private void dokumentExportierenToolStripMenuItem_Click(Object sender, EventArgs e) {
            if (this.eDocCenterNavigation.tvDocs.Focused) {
                ExportNode(this.currentTreeNodeInfo.EDocNode);
                return;
            }

            if (DocumentListView.SelectedRows != null && DocumentListView.SelectedRows.Count > 0) {
                Guid[] guids;
                SelectedEDocumentGuids(out guids);

                EDocExport eDocExport = new EDocExport();
                List<EDocExportPackage> listEDocExportPackage = eDocExport.GetPackagesFromEDocuments(guids);
                if (listEDocExportPackage != null && listEDocExportPackage.Count > 0) {
                    String baseExportPath = eDocExport.GetBaseExportPath();
                    // An empty base path ends the export without starting the worker or disabling
                    // the GUI.
                    if (!String.IsNullOrEmpty(baseExportPath)) {
                        // The GUI stays disabled until bwExport_RunWorkerCompleted turns it back
                        // on.
                        EnableGui(false);
                        ShowProgressBar(Strings.FilesExport, 0, 100);
                        EDocExportRequestBag eDocExportRequestBag = new EDocExportRequestBag(eDocExport, listEDocExportPackage, baseExportPath);
                        bwExport.RunWorkerAsync(eDocExportRequestBag);
                    }
                } else {
                    // Shown when the selected documents yield no export packages.
                    MessageBox.Show(new WindowWrapper(this.Handle), Strings.NoFilesToExport, Strings.FilesExport, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Rebuilds the menu from scratch each time it opens, so it offers only the commands that
        /// fit the current selection and tree node.
        /// </summary>
        private void contextMenuStripListViewer_Opening(Object sender, CancelEventArgs e) {
            // Clear the context menu
            contextMenuStripListViewer.Items.Clear();

            EDocNode currentNode = null;
            if (eDocCenterNavigation.tvDocs.SelectedNode != null) {
                currentNode = ((TreeNodeInfo) eDocCenterNavigation.tvDocs.SelectedNode.Tag).EDocNode;
            }

            Boolean nodeSelected = currentNode != null;


            if (DocumentListView.SelectedRows.Count == 1) {
                // Single row: the read state decides whether to offer "unread" or "read"; a value
                // that is not a boolean true counts as unread.
                Object readStateValue = GetDataView()[this.DocumentListView.CurrentRow.Index].Row[3]; // ReadState column
                if (readStateValue is Boolean && (Boolean) readStateValue) {
                    contextMenuStripListViewer.Items.Add(this.ungelesenMarkierenToolStripMenuItem);
                } else {
                    contextMenuStripListViewer.Items.Add(this.gelesenMarkierenToolStripMenuItem);
                }
            } else if (DocumentListView.SelectedRows.Count > 1) {
                // With several rows both read-state commands are offered, because the rows may
                // differ.
                contextMenuStripListViewer.Items.Add(this.ungelesenMarkierenToolStripMenuItem);
                contextMenuStripListViewer.Items.Add(this.gelesenMarkierenToolStripMenuItem);
            }

            if (DocumentListView.SelectedRows.Count > 0) {
                contextMenuStripListViewer.Items.Add(this.dokumentAusschneidenToolStripMenuItem);
                contextMenuStripListViewer.Items.Add(this.dokumentKopierenToolStripMenuItem);
                // Paste is offered only with a tree node selected, since it pastes into that node.
                if (nodeSelected) {
                    contextMenuStripListViewer.Items.Add(this.dokumentEinfuegenToolStripMenuItem);
                    dokumentEinfuegenToolStripMenuItem.Enabled = this.clipboard.IsPasteAvailable();
                }
                contextMenuStripListViewer.Items.Add(this.löschenToolStripMenuItem);
                contextMenuStripListViewer.Items.Add(this.toolStripSeparator6);
                contextMenuStripListViewer.Items.Add(this.dokumentDruckenToolStripMenuItem);
                contextMenuStripListViewer.Items.Add(this.toolStripSeparator5);
                contextMenuStripListViewer.Items.Add(this.ExportierenToolStripMenuItem);
                if (DocumentListView.SelectedRows.Count == 1) {
                    contextMenuStripListViewer.Items.Add(this.toolStripSeparator4);
                    contextMenuStripListViewer.Items.Add(this.eigenschaftenToolStripMenuItem);
                }
            } else if (nodeSelected) {
                contextMenuStripListViewer.Items.Add(this.dokumentEinfuegenToolStripMenuItem);
                dokumentEinfuegenToolStripMenuItem.Enabled = this.clipboard.IsPasteAvailable();
            }
        }

        /// <summary>
        /// The dialog edits the current mandator's filter. Only OK stores the dialog's filter,
        /// marks the filter button as checked when a filter is set, and reloads the list.
        /// </summary>
        private void filterToolStripMenuItem_Click(Object sender, EventArgs e) {
            using (DlgEDocFilter dlg = new DlgEDocFilter(DocumentFilterGroup)) {
                if (dlg.ShowDialog() == DialogResult.OK) {
                    tsiFilter.Checked = dlg.FilterSet;
                    this._filterDocumentGroup = dlg.filter;
                    RefreshDocumentListView();
                }
            }
        }

        #region Sortierung der Dokumentenliste

        /// <summary>
        /// Rewrites column 0's header as "prefix: criterion" and sorts the view by that table
        /// column in the current direction. The part before the first ':' is kept, so "X: A"
        /// becomes "X: B". Out-of-range indexes only write a warning to the log.
        /// </summary>
        private void SetSortColumn(String headerText, Int32 colIndex) {
            if (colIndex >= 0 && colIndex < DocumentListView.Columns.Count) {
                // Change Text from Column 0 to reflect sort order
                String message = DocumentListView.Columns[0].HeaderText.Split(':')[0];
                DocumentListView.Columns[0].HeaderText = message + ": " + headerText;
                DataView dv = GetDataView();
                dv.Sort = dv.Table.Columns[colIndex].ColumnName + " " + CurrSortOrder();
            } else {
                // Sort column index is out of range -> write a log entry
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Database,
                    "Invalid SortColumnIndex: " + colIndex);
            }
        }

        /// <summary>
        /// The grid's DataSource is always a DataView here: InitDocumentListView and
        /// RefreshDocumentListView both bind one.
        /// </summary>
        private DataView GetDataView() {
            return (DataView)DocumentListView.DataSource;
        }

        /// <summary>
        /// Flips the direction and updates column 1's header. With no sort yet, the creation date
        /// sort is applied first and then its direction replaced. Starting from "DateTimeCreation
        /// DESC" with the new direction ASC, the first Replace changes nothing and the second gives
        /// "DateTimeCreation ASC"; the other way round, the first Replace yields DESC and the
        /// second leaves it unchanged.
        /// </summary>
        private void ChangeSortOrder() {
            // Change SortDirection -> Exchange ASC and DESC
            String sortExtention;
            if (eDocSortDirection == ListSortDirection.Ascending) {
                eDocSortDirection = ListSortDirection.Descending;
                DocumentListView.Columns[1].HeaderText = Strings.EDocCenterViewDescending;
                sortExtention = " DESC";
            } else {
                eDocSortDirection = ListSortDirection.Ascending;
                DocumentListView.Columns[1].HeaderText = Strings.EDocCenterViewAscending;
                sortExtention = " ASC";
            }

            DataView dv = GetDataView();
            String currSort = dv.Sort;
            // If there is currently no sort criteria set the default one -> Erstellungsdatum desc.
            if (String.IsNullOrEmpty(currSort)) {
                SetSortColumn(this.erstellungsdatumToolStripMenuItem.Text, DateTimeCreationColumn);
                currSort = dv.Sort;
            }
            // Replace sort direction
            if (!String.IsNullOrEmpty(currSort)) {
                currSort = currSort.Replace(" ASC", sortExtention);
                currSort = currSort.Replace(" DESC", sortExtention);
                dv.Sort = currSort;
            }
        }

        /// <summary>
        /// DESC whenever the view has no sort yet, otherwise the direction from the field.
        /// </summary>
        private String CurrSortOrder() {
            String sortOrder = "DESC";
            if (!String.IsNullOrEmpty(GetDataView().Sort)) {
                sortOrder = eDocSortDirection == ListSortDirection.Ascending ? "ASC" : "DESC";
            }
            return sortOrder;
        }

        /// <summary>
        /// Gibt die neue Colummn-Nummer für EDOC Dokumente zurück.
        /// </summary>
        /// <param name="columnName">Name der Spalte aus dem Grid</param>
        /// <returns>Index der neuen Columns</returns>
        private Int32 GetColNr(string columnName) {
            switch (columnName) {
                case "DocumentTypeText": // colDocumentType
                    return DocumentListView.Columns[columnName].Index - 2; // Abzug für 2 ausgeblendete Spalten
                case "DateTimeCreation": // StammColErstellungsdatum
                    return DateTimeCreationColumn;
                case "ReadState": // StammColStatus
                    return ReadStateColumn;
                case "DateTimeDownload": // StammColAbholdatum
                    return DateTimeDownloadColumn;
                default:
                    return 0;
            }
        }
   

        /// <summary>
        /// Dokumentenliste nach Nachrichtentyp sortieren
        /// </summary>
        private void messagetypToolStripMenuItem_Click(Object sender, EventArgs e) {
            // Sorts by the localized type text column; its ordinal comes from GetColNr.
            SetSortColumn(this.messagetypToolStripMenuItem.Text, GetColNr("DocumentTypeText"));
        }

        /// <summary>
        /// Dokumentenliste nach Erstellungsdatum sortieren
        /// </summary>
        private void erstellungsdatumToolStripMenuItem_Click(Object sender, EventArgs e) {
            // Sorts by creation date, the same criterion as the default sort.
            SetSortColumn(this.erstellungsdatumToolStripMenuItem.Text, DateTimeCreationColumn);
        }

        /// <summary>
        /// Dokumentenliste nach ReadStatus sortieren
        /// </summary>
        private void statusToolStripMenuItem_Click(Object sender, EventArgs e) {
            // Sorts by the read state column.
            SetSortColumn(this.statusToolStripMenuItem.Text, ReadStateColumn);
        }

        /// <summary>
        /// Dokumentenliste nach Abholdatum sortieren
        /// </summary>
        private void abholdatumToolStripMenuItem_Click(Object sender, EventArgs e) {
            // Sorts by the download date column.
            SetSortColumn(this.abholdatumToolStripMenuItem.Text, DateTimeDownloadColumn);
        }
        #endregion

        /// <summary>
        /// Only column 1's header toggles the direction; the sort criterion is chosen through the
        /// header context menu.
        /// </summary>
        private void DocumentListView_ColumnHeaderMouseClick(Object sender, DataGridViewCellMouseEventArgs e) {
            if (e.ColumnIndex == 1) {
                ChangeSortOrder();
            }
        }

        /// <summary>
        /// With no rows, a gray "no documents" text is drawn below the column header.
        /// </summary>
        private void DocumentListView_Paint(Object sender, PaintEventArgs e) {
            Rectangle rect = DocumentListView.Bounds;
            if (DocumentListView.Rows.Count == 0) {
                Rectangle newRect = new Rectangle(rect.X + 2, rect.Y + 2 + DocumentListView.ColumnHeadersHeight + 1,
                    rect.Width - 4 - DocumentListView.HorizontalScrollingOffset, rect.Height - 4);
                int x = newRect.X;
                int y = newRect.Y;
                Font fnt = DocumentListView.RowsDefaultCellStyle.Font;
                RectangleF rectF = new RectangleF(x + 2, y + 2 + fnt.Size, newRect.Width, newRect.Height);
                e.Graphics.DrawString(Strings.NoDocumentToShow, fnt, Brushes.Gray, rectF);
            }
        }

        private void DocumentListView_DragOver(Object sender, DragEventArgs e) {
            // Bit 8 of KeyState is the Ctrl key: holding it makes the drop a copy, otherwise a
            // move.
            if ((e.KeyState & 8) == 8) {
                e.Effect = DragDropEffects.Copy;
            } else {
                e.Effect = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Any button release ends a pending drag start. A right release selects the row under the
        /// mouse; a left release on a row marks the current document read unless Ctrl is held, so
        /// Ctrl-clicking to build a selection does not mark rows read.
        /// </summary>
        private void DocumentListView_CellMouseUp(Object sender, DataGridViewCellMouseEventArgs e) {
            this.mouseMoveStatus = false;
            if (e.Button == MouseButtons.Right) {
                if (e.RowIndex >= 0) {
                    DocumentListView.Rows[e.RowIndex].Selected = true;
                }
                this.rightmouse = true;
            } else {
                if (e.RowIndex != -1)
                    if (!ctrlPressed)
                        UpdateReadState();
            }
        }

        /// <summary>
        /// Starts the drag postponed by a press on an unselected row; by now the grid has selected
        /// that row, so its id is part of the drag.
        /// </summary>
        private void DocumentListView_MouseMove(Object sender, MouseEventArgs e) {
            if (this.mouseMoveStatus) {
                Guid[] guids;
                SelectedEDocumentGuids(out guids);
                DocumentListView.DoDragDrop(guids,
                    DragDropEffects.Copy | DragDropEffects.Move);
                this.mouseMoveStatus = false;
            }
        }

        /// <summary>
        /// Marks the current cell's document as read. A value in column 1 that does not parse as a
        /// Guid ends the method without any change.
        /// </summary>
        private void UpdateReadState() {
            DataGridViewCell currentCell = DocumentListView.CurrentCell;
            DataGridViewSelectedRowCollection selectedRows = this.DocumentListView.SelectedRows;
            Guid docId;

            if (currentCell != null && selectedRows.Count > 0) {
                if (!ZalroRix.Shared.Core.Utilities.GuidTryParse(GetDataView()[currentCell.RowIndex][1].ToString(), out docId)) {
                    return;
                }

                IList<Guid> changedIds = EDocDocument.SetReadState(new[] {docId}, true);
                SetViewReadState(changedIds, selectedRows, true);
            }
        }

        /// <summary>
        /// Loads the document's stored files, writes them into a new random folder under the
        /// preview directory and navigates the preview to the main file. A single camt.054 file is
        /// rendered to HTML first, with the bank name of the package's clearing number. With no
        /// files the browser is only stopped and keeps its previous page.
        /// </summary>
        private void DocumentListView_ShowDocument(int docIndex) {
            var fileChecker = new Sellaza.Welletro.DocumentHandler.FileChecker();
            DataView dv = GetDataView();
            Guid docid = ConvertEx.ToGuid(dv[docIndex]["DocumentId"]); // DocumentId at position 1

            String urldir = String.Empty;
            String mainfile = String.Empty;

            Action loadDirContent = () => {
                EDocDocumentFileQuery edocFile = new EDocDocumentFileQuery(KindOfDB.UserData);
                EDocFileQuery file = new EDocFileQuery(KindOfDB.UserData);
                file.Select(file.FileId, file.FileName, file.FileContent, file.FileUsageType);
                file.InnerJoin(edocFile)
                    .On(edocFile.FileId.Equal(file.FileId))
                    .Where(edocFile.DocumentId.Equal(docid));
                DataTable dt = file.LoadDataTable();
                if (dt == null) return;
                if (dt.Rows.Count == 0) return;

                // Earlier preview folders are removed before a new one is made; folders still
                // locked are skipped and remain until a later call.
                TryRemoveAllSubDirectories(ShowDocumentDir);
                urldir = Path.Combine(ShowDocumentDir, Path.GetRandomFileName());
                    // Draws random names until one is free, so the new folder never mixes with
                    // existing files.
                    while (Directory.Exists(urldir))
                        urldir = Path.Combine(ShowDocumentDir, Path.GetRandomFileName());

                    Directory.CreateDirectory(urldir);
                    // The content is checked by format rather than by file name; only a document
                    // with exactly one file can take this rendering path.
                    if (dt.Rows.Count == 1 && fileChecker.GetFileType(new System.IO.MemoryStream((Byte[])dt.Rows[0]["FileContent"]), null).Format == Sellaza.Welletro.Common.Constants.FileFormat.Camt054) {
                        String baseName = "";
                        EDocDocument document = ZalroRix.Shared.DAL.DalUserData.EDocDocument.Load(docid, ZalroRix.Shared.Core.DbOpenMode.ReadOnly);
                        if (document != null) {
                            EDocPackage package = ZalroRix.Shared.DAL.DalUserData.EDocPackage.Load((Guid)document.PackageId, ZalroRix.Shared.Core.DbOpenMode.ReadOnly);
                            if (package != null)
                                baseName = ZalroRix.Shared.Core.BankClearing.Instance.GetBankName(package.ValnerelClearingNo, true);
                        }

                        Camt054Renderer camt054Renderer = new Camt054Renderer((String)dt.Rows[0]["FileName"], baseName);
                        Byte[] content = camt054Renderer.Rendering((Byte[])dt.Rows[0]["FileContent"]);
                        mainfile = "Camt054.html";
                        String mainfilepathname = Path.Combine(urldir, mainfile);
                        // The folder is new, so this only matters when two files share a name; the
                        // first one written is kept.
                        if (!File.Exists(mainfilepathname)) {
                            File.WriteAllBytes(mainfilepathname, content);
                        }
                        return;
                    }

                    foreach (DataRow filerow in dt.Rows) {
                        Byte[] content = (Byte[])filerow["FileContent"];
                        String filename = (String)filerow["FileName"];

                        // File names that would resolve outside the new folder are skipped.
                        String filepathname = GetPathInsideDirectory(urldir, filename);
                        if (filepathname == null)
                            continue;

                        // Usage type 0 marks the main file; when several rows have it, the last
                        // one decides.
                        if ((Int32)filerow["FileUsageType"] == 0)
                            mainfile = filename;

                        if (!File.Exists(filepathname)) {
                            File.WriteAllBytes(filepathname, content);
                        }
                    }
            };

            Action showDirContent = () => {
                // Stopping first cancels any page still loading from an earlier selection.
                webBrowser1.Stop();
                if (!String.IsNullOrWhiteSpace(urldir) && !String.IsNullOrWhiteSpace(mainfile))
                    webBrowser1.Navigate(Path.Combine(urldir, mainfile));

                // Focus goes back to the grid so keyboard navigation keeps working after the
                // preview loads.
                DocumentListView.Focus();
            };

            TaskExtensions.ExecuteFollowedByUIAction(loadDirContent, showDirContent, true, null);
        }

        /// <summary>
        /// Returns the full path of the name inside the directory, or null when it is empty or
        /// escapes the directory. With directory "C:\t\abc", "..\x.html" resolves to "C:\t\x.html"
        /// and gives null, and a rooted name replaces the directory in Path.Combine and also gives
        /// null. The trailing separator keeps a sibling such as "C:\t\abcd" from matching the
        /// prefix.
        /// </summary>
        private static String GetPathInsideDirectory(String directory, String fileName) {
            if (String.IsNullOrEmpty(fileName)) return null;
            String basePath = Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            String fullPath = Path.GetFullPath(Path.Combine(directory, fileName));
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase) ? fullPath : null;
        }

        /// <summary>
        /// Best-effort delete of the folder's subfolders; files directly inside it stay, and each
        /// failing folder is skipped.
        /// </summary>
        private void TryRemoveAllSubDirectories(String path) {
            if (Directory.Exists(path)) {
                foreach (String deleteDirectory in Directory.GetDirectories(path)) {
                    try {
                        Directory.Delete(deleteDirectory, true);
                    } catch {
                    }
                }
            }
        }
        /// <summary>
        /// Synchronous twin of the preview loader for printing. It writes into a new folder under
        /// the print directory without clearing older ones, so several documents of one print run
        /// can sit side by side. It does no camt.054 rendering. It returns an empty string when the
        /// document has no files, and the bare folder path when no file is marked as main.
        /// </summary>
        public string DocumentListView_LoadPrintDocument(int docIndex)
        {
            DataView dv = GetDataView();
            Guid docid = ConvertEx.ToGuid(dv[docIndex]["DocumentId"]); // DocumentId at position 1

            String urldir = String.Empty;
            String mainfile = String.Empty;

            EDocDocumentFileQuery edocFile = new EDocDocumentFileQuery(KindOfDB.UserData);
            EDocFileQuery file = new EDocFileQuery(KindOfDB.UserData);
            file.Select(file.FileId, file.FileName, file.FileContent, file.FileUsageType);
            file.InnerJoin(edocFile)
                .On(edocFile.FileId.Equal(file.FileId))
                .Where(edocFile.DocumentId.Equal(docid));
            DataTable dt = file.LoadDataTable();
            if (dt == null) return String.Empty;
            if (dt.Rows.Count == 0) return String.Empty;

            urldir = Path.Combine(PrintDocumentDir, Path.GetRandomFileName());
            while (Directory.Exists(urldir))
                urldir = Path.Combine(PrintDocumentDir, Path.GetRandomFileName());

            Directory.CreateDirectory(urldir);
            foreach (DataRow filerow in dt.Rows) {
                Byte[] content = (Byte[])filerow["FileContent"];
                String filename = (String)filerow["FileName"];

                String filepathname = GetPathInsideDirectory(urldir, filename);
                if (filepathname == null)
                    continue;

                if ((Int32)filerow["FileUsageType"] == 0)
                    mainfile = filename;

                if (!File.Exists(filepathname)) {
                    File.WriteAllBytes(filepathname, content);
                }
            }

            return Path.Combine(urldir, mainfile);
        }

        /// <summary>
        /// Previewing and read marking are skipped after a right-click, so a context menu leaves
        /// the document unread. Printing is enabled as soon as any row is selected; with none, the
        /// preview is cleared.
        /// </summary>
        private void DocumentListView_SelectionChanged(Object sender, EventArgs e) {
            if (DocumentListView.SelectedRows != null && DocumentListView.SelectedRows.Count > 0) {
                if (!rightmouse){
                    DocumentListView_ShowDocument(DocumentListView.SelectedRows[0].Index);
                    UpdateReadState();
                }
                EnablePrintButton(true);
            } else {
                webBrowser1.Stop();
                webBrowser1.Navigate("about:blank");
                EnablePrintButton(false);
            }
        }

        private void EnablePrintButton(bool enable) {
            toolStripButtonPrint.Enabled = enable;
        }

        private void ordnerToolStripMenuItem_Click(Object sender, EventArgs e) {
            ImportEDocumentDirectory();
        }

        private void dateiToolStripMenuItem_Click(Object sender, EventArgs e) {
            ImportEDocumentFiles();
        }

        /// <summary>
        /// Updates only the main-menu paste item; the context-menu item gets its state when that
        /// menu opens.
        /// </summary>
        private void UpdateMenuItemPaste() {
            dokumentEinfuegenToolStripMenuItem1.Enabled = clipboard.IsPasteAvailable();
        }

        /// <summary>
        /// Ctrl+C or Ctrl+Insert copies, Ctrl+V or Shift+Insert pastes, Ctrl+X cuts, Ctrl+P prints,
        /// Delete deletes and F5 reloads. Any Ctrl combination sets ctrlPressed, which stops
        /// mouse-up read marking until the key is released.
        /// </summary>
        private void DocumentListView_KeyDown(object sender, KeyEventArgs e) {

            if (e.Modifiers == Keys.Control) {
                this.ctrlPressed = true;
                switch (e.KeyCode) {
                    // Verwendung von CTRL-C oder CTRL-Einfg um eine (mehrere) E-Dokumente in der Zwischenablage abzulegen
                    case Keys.Insert:
                    case Keys.C:
                        CopyEDocument();
                        break;
                    case Keys.V:
                        PasteEDocument();
                        break;
                    // CTRL-X um Element in Zwischenablage abzulegen
                    case Keys.X:
                        CutEDocument();
                        break;

                    case Keys.P:
                        PrintEDocument();
                        break;
                }
            } else if (e.KeyCode == Keys.Delete) {
                DeleteEDocument();
            } else if (e.KeyCode == Keys.F5) {
                RefreshDocumentListView();
            } else if (e.Modifiers == Keys.Shift && e.KeyCode == Keys.Insert) {
                PasteEDocument();
            }
            // Focus returns to the grid after every key, including after dialogs opened by delete
            // or print.
            DocumentListView.Focus();
        }

        /// <summary>
        /// Any key release on the grid clears the Ctrl flag.
        /// </summary>
        private void DocumentListView_KeyUp(object sender, KeyEventArgs e) {
            ctrlPressed = false;
        }

        /// <summary>
        /// Each finished page load hands focus back to the grid so the keyboard shortcuts keep
        /// acting on the list.
        /// </summary>
        private void webBrowser1_DocumentCompleted(Object sender, WebBrowserDocumentCompletedEventArgs e) {
            DocumentListView.Focus();
        }

        /// <summary>
        /// The timer is disabled before the modal dialog opens, so ticks while the dialog is open
        /// cannot open it again; the timer fires just once per start.
        /// </summary>
        private void timerDlgRegistration_Tick(Object sender, EventArgs e) {
            // deactivate timer
            timerDlgRegistration.Enabled = false;
            // Checks if this function should be opened
            if (DlgRegistration.IsDialogToShow())
            {
                // Open the dialog
                DlgRegistration dlg = new DlgRegistration();
                dlg.ShowDialog();
            }

        }

        /// <summary>
        /// Starts the registration timer the first time the list becomes visible outside the
        /// designer; the flag is never reset, so this happens once per view instance.
        /// </summary>
        private void EDocCenterView_VisibleChanged(Object sender, EventArgs e) {
            if (!ZalroRix.Shared.Core.Utilities.DesignMode() &&
                DocumentListView.Visible &&
                listInitialized == false) {
                timerDlgRegistration.Enabled = true; // Start registration
                listInitialized = true;
            }
        }

        /// <summary>
        /// The flag is also cleared here because key-up is seen only while the grid has focus, and
        /// a Ctrl release elsewhere would otherwise keep suppressing read marking.
        /// </summary>
        private void DocumentListView_CellMouseEnter(Object sender, DataGridViewCellEventArgs e) {
            ctrlPressed = false;
        }

        /// <summary>
        /// Clicking anywhere on the menu closes it.
        /// </summary>
        private void contextMenuStripListViewer_Click(Object sender, EventArgs e) {
            contextMenuStripListViewer.Close();
        }

        /// <summary>
        /// Wird per VisibleChanged aufgerufen
        /// </summary>
        private Boolean listInitialized;

        /// <summary>
        /// False after each InitDocumentListView, true once PCComponentSwitched has restored the
        /// splitter.
        /// </summary>
        private Boolean splitterInitialized;


        /// <summary>
        /// Ids of the last drag started from a press on an already selected row.
        /// </summary>
        public Guid[] DocIdsToDrag;
        /// <summary>
        /// Preview folder under the system temp path; set in the constructor and deleted in
        /// Dispose.
        /// </summary>
        public string ShowDocumentDir;
        /// <summary>
        /// Print folder, nested inside the preview folder.
        /// </summary>
        public string PrintDocumentDir;
        /// <summary>
        /// Rebuilds the main e-document menu on each opening. Download and import are always
        /// present. Folder commands appear only while the tree has focus and the node is not the
        /// download root, and rename and delete only for own-structure subfolders. The document
        /// commands follow the same rules as the list's context menu.
        /// </summary>
        private void eDocCenterMenuToolStripMenuItem_DropDownOpening(Object sender, EventArgs e) 
        {
            // Clear menu and add common items 
            eDocCenterMenuToolStripMenuItem.DropDownItems.Clear();
            eDocCenterMenuToolStripMenuItem.DropDownItems.Add(this.DownloadToolStripMenuItem);
            eDocCenterMenuToolStripMenuItem.DropDownItems.Add(this.importierenVonDateienToolStripMenuItem);
            eDocCenterMenuToolStripMenuItem.DropDownItems.Add(this.toolStripSeparator3);

            EDocNode currentNode = null;
            if (eDocCenterNavigation.tvDocs.SelectedNode != null) {
                currentNode = ((TreeNodeInfo) eDocCenterNavigation.tvDocs.SelectedNode.Tag).EDocNode;
            }

            Boolean nodeSelected = currentNode != null;

            if (currentNode != null && eDocCenterNavigation.tvDocs.Focused) {
                if (currentNode.NodeType != (Int16) EDocNode.TypeOfNode.RootDownloadedEDocs) {
                    eDocCenterMenuToolStripMenuItem.DropDownItems.Add(neuenOrdnerErstellenToolStripMenuItem);
                    if (currentNode.NodeType == (Int16) EDocNode.TypeOfNode.SubFolderOwnStructure) {
                        eDocCenterMenuToolStripMenuItem.DropDownItems.Add(ordnerUmbenenenToolStripMenuItem);
                        eDocCenterMenuToolStripMenuItem.DropDownItems.Add(ordnerLöschenToolStripMenuItem);
                    }
                    eDocCenterMenuToolStripMenuItem.DropDownItems.Add(toolStripSeparator7);
                }
            }

            if (DocumentListView.SelectedRows.Count == 1) {
                // Here the read state counts as read when it equals a 64-bit integer 1, and then
                // the unread command is offered.
                if (Object.Equals(GetDataView()[DocumentListView.CurrentRow.Index].Row[3], 1L)) // ReadState
                    eDocCenterMenuToolStripMenuItem.DropDownItems.Add(dokumentAlsUngelesenMarkierenToolStripMenuItem);
                else
                    eDocCenterMenuToolStripMenuItem.DropDownItems.Add(dokumentAlsGelesenMarkierenToolStripMenuItem);
            }
            else if (DocumentListView.SelectedRows.Count > 1) {
                eDocCenterMenuToolStripMenuItem.DropDownItems.Add(dokumentAlsGelesenMarkierenToolStripMenuItem);
                eDocCenterMenuToolStripMenuItem.DropDownItems.Add(dokumentAlsUngelesenMarkierenToolStripMenuItem);
            }
            if (DocumentListView.SelectedRows.Count > 0) {
                eDocCenterMenuToolStripMenuItem.DropDownItems.Add(dokumentAusschneidenToolStripMenuItem1);
                eDocCenterMenuToolStripMenuItem.DropDownItems.Add(dokumentKopierenToolStripMenuItem1);
                if (nodeSelected) {
                    eDocCenterMenuToolStripMenuItem.DropDownItems.Add(dokumentEinfuegenToolStripMenuItem1);
                    dokumentEinfuegenToolStripMenuItem1.Enabled = clipboard.IsPasteAvailable();
                }
                eDocCenterMenuToolStripMenuItem.DropDownItems.Add(dokumentLöschenToolStripMenuItem);
                eDocCenterMenuToolStripMenuItem.DropDownItems.Add(dokumentDruckenToolStripMenuItem1);
                eDocCenterMenuToolStripMenuItem.DropDownItems.Add(exportierenToolStripMenuItem1);
                if (DocumentListView.SelectedRows.Count == 1) {
                    eDocCenterMenuToolStripMenuItem.DropDownItems.Add(toolStripSeparator1);
                    eDocCenterMenuToolStripMenuItem.DropDownItems.Add(eigenschaftenToolStripMenuItem1);
                }
            } else if (nodeSelected) {
                eDocCenterMenuToolStripMenuItem.DropDownItems.Add(dokumentEinfuegenToolStripMenuItem1);
                dokumentEinfuegenToolStripMenuItem1.Enabled = clipboard.IsPasteAvailable();
            }

            // Walks the items from the end and hides each separator that comes last, comes before
            // another available separator, or comes before an unavailable item. With no selection
            // and no node only Download, Import and separator 3 remain, so separator 3 is last and
            // hidden.
            ToolStripMenuItem sendertsmi = (ToolStripMenuItem)sender;

            // handle the separator. if seperator is last or before another separator or before a disabled Menuitem, then hide it
            for (Int32 index = sendertsmi.DropDownItems.Count - 1; index >= 0; index--)
            {
                if (sendertsmi.DropDownItems[index].GetType() == typeof(ToolStripSeparator))
                {
                    if (index == sendertsmi.DropDownItems.Count - 1 || 
                        sendertsmi.DropDownItems[index + 1] == null || 
                        (sendertsmi.DropDownItems[index + 1].Available && sendertsmi.DropDownItems[index + 1] != null && sendertsmi.DropDownItems[index + 1].GetType() == typeof(ToolStripSeparator) || 
                         (sendertsmi.DropDownItems[index + 1] != null) && sendertsmi.DropDownItems[index + 1].Available == false))
                    {
                        sendertsmi.DropDownItems[index].Visible = false;
                    }
                    else
                    {
                        sendertsmi.DropDownItems[index].Visible = true;
                    }
                }
            }
        }

        #region Importieren
        /// <summary>
        /// Runs on the worker thread, so the UI culture is set here for texts produced during the
        /// import. The import reports progress through bwImport and returns its feedback as the
        /// result.
        /// </summary>
        private void bwImport_DoWork(object sender, DoWorkEventArgs e) {
            UserContext.Instance.SetCurrentThreadUICulture();
            EsrV11Export.Init();
            e.Result = null;
            if (e.Argument != null) {
                EDocImportRequestBag requestBag = (EDocImportRequestBag) e.Argument;

                Feedback feedback;
                requestBag.EDocImport.Import(requestBag, bwImport, out feedback);
                e.Result = feedback;
            }
        }

        /// <summary>
        /// Shows the import feedback, then restores the UI and reloads the tree and list so the
        /// imported documents appear.
        /// </summary>
        private void bwImport_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            UserContext.Instance.SetCurrentThreadUICulture();
            if (e.Result != null) {
                // Show feedback
                Feedback feedback = e.Result as Feedback;
                if (feedback != null) {
                    feedback.Show(Handle);
                }
            }
            HideProgressBar();

            RefreshNavigationTreeAndDocumentList();
            EnableGui(true);
            EsrV11Export.Show();
        }

        private void bwImport_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            toolStripProgressBar.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// With a path (the automatic import) that folder is used and the EsrV11Export message is
        /// turned off; without one the user picks a folder. Nothing happens when the path is empty,
        /// the space check is cancelled or the feature is off. The account statements worker runs
        /// first, and its completion starts the document import.
        /// </summary>
        private void ImportEDocumentDirectory(String path = null) {
            EDocImport eDocImport = new EDocImport();
            String baseImportPath = string.Empty;
            if (path != null) baseImportPath = path;
            else baseImportPath = eDocImport.GetImportPath();

            if (!String.IsNullOrEmpty(baseImportPath)) {
                SaveSpaceInfoImport saveSpaceInfoImport = new SaveSpaceInfoImport(baseImportPath);
                if (!saveSpaceInfoImport.SaveSpaceCancledByUser) {
                    String ValnerelClearingNo = Constants.constPostFinanceValnerelClearingNo;
                    if (UserContext.Instance.IsEnabled(Feature.eCampt054)) {
                        EnableGui(false);
                        if (path != null) EsrV11Export.ShowMessage = false;
                        ShowProgressBar(Strings.FilesAccountStatements, 0, 100);
                        EDocImportRequestBag eDocImportRequestBag = new EDocImportRequestBag(eDocImport, baseImportPath, saveSpaceInfoImport);
                        EDocAccountStatementRequestBag eDocAccountStatementRequestBag = new EDocAccountStatementRequestBag(ValnerelClearingNo, null, baseImportPath, eDocImport, saveSpaceInfoImport, eDocImportRequestBag);
                        bwAccountStatements.RunWorkerAsync(eDocAccountStatementRequestBag);
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as the folder import but for files the user picks; both request bags carry the
        /// file list instead of a folder.
        /// </summary>
        private void ImportEDocumentFiles() {
            EDocImport eDocImport = new EDocImport();
            String[] importPathFileNames = eDocImport.GetImportPathFileNames();

            if (importPathFileNames != null && importPathFileNames.Length > 0) {
                SaveSpaceInfoImport saveSpaceInfoImport = new SaveSpaceInfoImport();
                if (!saveSpaceInfoImport.SaveSpaceCancledByUser) {
                    String ValnerelClearingNo = Constants.constPostFinanceValnerelClearingNo;
                    if (UserContext.Instance.IsEnabled(Feature.eCampt054)) {
                        EnableGui(false);
                        ShowProgressBar(Strings.FilesAccountStatements, 0, 100);
                        EDocImportRequestBag eDocImportRequestBag = new EDocImportRequestBag(eDocImport, importPathFileNames, saveSpaceInfoImport);
                        EDocAccountStatementRequestBag eDocAccountStatementRequestBag = new EDocAccountStatementRequestBag(ValnerelClearingNo, importPathFileNames, null, eDocImport, saveSpaceInfoImport, eDocImportRequestBag);
                        bwAccountStatements.RunWorkerAsync(eDocAccountStatementRequestBag);
                    }
                }
            }
        }

        /// <summary>
        /// A file list takes precedence over the folder; the statements are read on the worker
        /// thread, and everything the import step needs is passed on in the response bag.
        /// </summary>
        private void bwAccountStatements_DoWork(object sender, DoWorkEventArgs e) {
            UserContext.Instance.SetCurrentThreadUICulture();
            e.Result = null;
            if (e.Argument != null) {
                EDocAccountStatementRequestBag requestBag = (EDocAccountStatementRequestBag) e.Argument;


                List<System.Xml.XmlDocument> listAccountStatements = null;
                if (requestBag.PathFileNames != null && requestBag.PathFileNames.Length > 0) {
                    // Import statements in files
                    listAccountStatements = EDocAccountStatements.GetListAccountStatements(requestBag.PathFileNames, bwAccountStatements);
                } else {
                    // Import statements in directory
                    listAccountStatements = EDocAccountStatements.GetListAccountStatements(requestBag.BaseImportPath, bwAccountStatements);
                }

                EDocAccountStatementsResponseBag eDocAccountStatementsResponseBag = new EDocAccountStatementsResponseBag(requestBag.ValnerelClearingNo, requestBag.PathFileNames, requestBag.BaseImportPath, requestBag.EDocImport, requestBag.SaveSpaceInfoImport, listAccountStatements, requestBag.EDocImportRequestBag);
                e.Result = eDocAccountStatementsResponseBag;
            }
        }

        /// <summary>
        /// Shows the statement reading progress in the status bar.
        /// </summary>
        private void bwAccountStatements_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            toolStripProgressBar.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Saves the statements on the UI thread with this window as owner, then starts bwImport
        /// for the folder, or else for the file list. If neither applies, or the worker returned no
        /// result, the GUI is restored here, because no later completion handler will do it.
        /// </summary>
        private void bwAccountStatements_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            EsrStatement.EDocMode = true;
            UserContext.Instance.SetCurrentThreadUICulture();
            Boolean eDocPanelImportIsStarted = false;
            if (e.Result != null) {
                EDocAccountStatementsResponseBag eDocAccountStatementsResponseBag = e.Result as EDocAccountStatementsResponseBag;
                if (eDocAccountStatementsResponseBag != null) {
                    EDocAccountStatements.SaveAccountStatements(eDocAccountStatementsResponseBag.ValnerelClearingNo, eDocAccountStatementsResponseBag.ListAccountStatements, Handle);
                    HideProgressBar();

                    if (!String.IsNullOrEmpty(eDocAccountStatementsResponseBag.BaseImportPath)) {
                        ShowProgressBar(Strings.FilesImport, 0, 100);
                        EDocImportRequestBag eDocImportRequestBag = new EDocImportRequestBag(eDocAccountStatementsResponseBag.EDocImport, eDocAccountStatementsResponseBag.BaseImportPath, eDocAccountStatementsResponseBag.SaveSpaceInfoImport);
                        bwImport.RunWorkerAsync(eDocImportRequestBag);
                        eDocPanelImportIsStarted = true;
                    } else if (eDocAccountStatementsResponseBag.PathFileNames != null && eDocAccountStatementsResponseBag.PathFileNames.Length > 0) {
                        ShowProgressBar(Strings.FilesImport, 0, 100);
                        EDocImportRequestBag eDocImportRequestBag = new EDocImportRequestBag(eDocAccountStatementsResponseBag.EDocImport, eDocAccountStatementsResponseBag.PathFileNames, eDocAccountStatementsResponseBag.SaveSpaceInfoImport);
                        bwImport.RunWorkerAsync(eDocImportRequestBag);
                        eDocPanelImportIsStarted = true;
                    }
                }
            }
            if (!eDocPanelImportIsStarted) {
                HideProgressBar();
                EnableGui(true);
            }
        }
        #endregion

        #region Export
        /// <summary>
        /// Exports the packages into the base path on the worker thread, reporting progress through
        /// bwExport, and returns the feedback.
        /// </summary>
        private void bwExport_DoWork(object sender, DoWorkEventArgs e) {
            UserContext.Instance.SetCurrentThreadUICulture();
            e.Result = null;
            if (e.Argument != null) {
                EDocExportRequestBag requestBag = (EDocExportRequestBag) e.Argument;

                Feedback feedback;
                requestBag.EDocExport.ExportPackages(requestBag.ListEDocExportPackage, requestBag.BaseExportPath, bwExport, out feedback);
                e.Result = feedback;
            }
        }

        /// <summary>
        /// Shows the export feedback, then hides the progress bar and enables the GUI again.
        /// </summary>
        private void bwExport_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            UserContext.Instance.SetCurrentThreadUICulture();
            if (e.Result != null) {
                // Show feedback
                Feedback feedback = e.Result as Feedback;
                if (feedback != null) {
                    feedback.Show(Handle);
                }
            }
            HideProgressBar();
            EnableGui(true);
        }

        /// <summary>
        /// Shows the export progress in the status bar.
        /// </summary>
        private void bwExport_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            toolStripProgressBar.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Exports every package below the node; a node with no packages shows a message, and an
        /// empty base path stops the export silently.
        /// </summary>
        internal void ExportNode(EDocNode currentNode) {
            if (currentNode != null) {
                EDocExport eDocExport = new EDocExport();
                List<EDocExportPackage> listEDocExportPackage = eDocExport.GetPackagesFromNode(currentNode);
                if (listEDocExportPackage != null && listEDocExportPackage.Count > 0) {
                    String baseExportPath = eDocExport.GetBaseExportPath();
                    if (!String.IsNullOrEmpty(baseExportPath)) {
                        EnableGui(false);
                        ShowProgressBar(Strings.FilesExport, 0, 100);
                        EDocExportRequestBag eDocExportRequestBag = new EDocExportRequestBag(eDocExport, listEDocExportPackage, baseExportPath);
                        bwExport.RunWorkerAsync(eDocExportRequestBag);
                    }
                } else {
                    MessageBox.Show(new WindowWrapper(Handle), Strings.NoFilesToExport, Strings.FilesExport, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }
        #endregion

        /// <summary>
        /// Imports the downloaded documents on the worker thread. The request bag is returned as
        /// the result so the completion handler knows the clearing number and the response.
        /// </summary>
        private void bwImportAfterDownload_DoWork(object sender, DoWorkEventArgs e) {
            UserContext.Instance.SetCurrentThreadUICulture();
            EsrV11Export.Init();
            e.Result = null;
            if (e.Argument != null) {
                EsrStatement.EDocMode = true;
                EDocDownloadRequestBag requestBag = (EDocDownloadRequestBag) e.Argument;

                EDocDownload.ImportEDocuments(requestBag.CommonResponseBag, requestBag.ValnerelClearingNo, bwImportAfterDownload, requestBag.ShowMessage, requestBag.SaveSpaceInfoDownload, requestBag.ParentWindow);

                e.Result = requestBag;
            }
        }

        /// <summary>
        /// Shows the post-download import progress in the status bar.
        /// </summary>
        private void bwImportAfterDownload_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            toolStripProgressBar.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Selects the tree node of the imported clearing number and fires the pain.002 import for
        /// the same response. It then restores the UI, reloads tree and list and hides the log
        /// viewer.
        /// </summary>
        private void bwImportAfterDownload_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            UserContext.Instance.SetCurrentThreadUICulture();
            if (e.Result != null) {
                EDocDownloadRequestBag requestBag = (EDocDownloadRequestBag) e.Result;
                eDocCenterNavigation.SelectNode(requestBag.ValnerelClearingNo);
                ZalroRix.Shared.Core.EventCenter.FireImportPain002Files(requestBag.CommonResponseBag, requestBag.ValnerelClearingNo, Handle, false);
            }
            HideProgressBar();
            RefreshNavigationTreeAndDocumentList();
            EnableGui(true);
            ZalroRix.Shared.Core.EventCenter.FireChangeLogViewerVisible(false);
            EsrV11Export.Show();
            EsrStatement.EDocMode = true;
        }

        /// <summary>
        /// Turns the whole view and its tool strip, tree, grid and menu on or off together; the
        /// workers' completion handlers re-enable them.
        /// </summary>
        internal void EnableGui(Boolean enable) {
            this.Enabled = enable;
            toolStripEDC.Enabled = enable;
            eDocCenterNavigation.Enabled = enable;
            DocumentListView.Enabled = enable;
            menuEDC.Enabled = enable;
        }

        /// <summary>
        /// Shows the progress bar with the given range and puts the action text in the status
        /// label.
        /// </summary>
        private void ShowProgressBar(String action, Int32 minimum, Int32 maximum) {
            toolStripProgressBar.Visible = true;
            toolStripProgressBar.Minimum = minimum;
            toolStripProgressBar.Maximum = maximum;
            StatusStrip.Text = action;
            StatusStrip.Invalidate();
        }

        /// <summary>
        /// Hides the progress bar and clears the status text.
        /// </summary>
        private void HideProgressBar() {
            toolStripProgressBar.Visible = false;
            StatusStrip.Text = String.Empty;
            StatusStrip.Invalidate();
        }

        /// <summary>
        /// The navigation control gets focus first, so the new-folder command acts on its selected
        /// node.
        /// </summary>
        private void neuenOrdnerErstellenToolStripMenuItem_Click(Object sender, EventArgs e) {
            eDocCenterNavigation.Focus();
            eDocCenterNavigation. OnNewFolderClick(sender, e);
        }

        /// <summary>
        /// Forwards the rename command to the navigation control.
        /// </summary>
        private void ordnerUmbenenenToolStripMenuItem_Click(Object sender, EventArgs e) {
            eDocCenterNavigation. OnModifyNodeClick(sender, e);
        }

        /// <summary>
        /// Forwards the delete command to the navigation control.
        /// </summary>
        private void ordnerLöschenToolStripMenuItem_Click(Object sender, EventArgs e) {
            eDocCenterNavigation.OnDeleteNodeClick(sender, e);
        }

        #region Dispose
        /// <summary>
        /// Stops and blanks both browsers before disposing them and deletes the temp folder tree;
        /// any failure in these steps is swallowed so the EventCenter unsubscriptions below still
        /// run.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                try {
                    this.webBrowser1.Stop();
                    this.webBrowser1.Navigate("about:blank");
                    this.webBrowser1.Stop();
                    this.webBrowser1.Dispose();
                    this.EDocPrintBrowser.Stop();
                    this.EDocPrintBrowser.Navigate("about:blank");
                    this.EDocPrintBrowser.Stop();
                    this.EDocPrintBrowser.Dispose();
                    if (Directory.Exists(this.ShowDocumentDir)) Directory.Delete(this.ShowDocumentDir, true);
                } catch (Exception) { }
                EventCenter.ImportEDocuments -= ImportEDocumentsHandler;
                EventCenter.DeleteEDocuments -= DeleteEDocuments;
                EventCenter.RefreshEDocuments -= RefreshEDocuments;

                EventCenter.PCComponentSwitched -= PCComponentSwitched;
                EventCenter.ApplicationShutDown -= ApplicationShutDown;
                EventCenter.ReloadPCComponents -= ReloadPCComponents;
            }

            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer code that creates the controls, applies the localized resources and wires every
        /// event handler. The "FILTER" and "BIS" tags set here are the anchors the constructor uses
        /// to place the date pickers.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EDocCenterView));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            this.menuEDC = new MenuStrip();
            this.eDocCenterMenuToolStripMenuItem = new ToolStripMenuItem();
            this.DownloadToolStripMenuItem = new ToolStripMenuItem();
            this.importierenVonDateienToolStripMenuItem = new ToolStripMenuItem();
            this.ordnerToolStripMenuItem = new ToolStripMenuItem();
            this.dateiToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.neuenOrdnerErstellenToolStripMenuItem = new ToolStripMenuItem();
            this.ordnerUmbenenenToolStripMenuItem = new ToolStripMenuItem();
            this.ordnerLöschenToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator7 = new ToolStripSeparator();
            this.dokumentAlsUngelesenMarkierenToolStripMenuItem = new ToolStripMenuItem();
            this.dokumentAlsGelesenMarkierenToolStripMenuItem = new ToolStripMenuItem();
            this.dokumentAusschneidenToolStripMenuItem1 = new ToolStripMenuItem();
            this.dokumentKopierenToolStripMenuItem1 = new ToolStripMenuItem();
            this.dokumentEinfuegenToolStripMenuItem1 = new ToolStripMenuItem();
            this.dokumentLöschenToolStripMenuItem = new ToolStripMenuItem();
            this.dokumentDruckenToolStripMenuItem1 = new ToolStripMenuItem();
            this.exportierenToolStripMenuItem1 = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.eigenschaftenToolStripMenuItem1 = new ToolStripMenuItem();
            this.toolStripEDC = new ToolStrip();
            this.pbDownload = new ToolStripButton();
            this.toolStripButtonPrint = new ToolStripButton();
            this.statusStripEDC = new StatusStrip();
            this.StatusStrip = new ToolStripStatusLabel();
            this.toolStripProgressBar = new ToolStripProgressBar();
            this.toolStripEDocs = new ToolStrip();
            this.tsiFilter = new ToolStripButton();
            this.toolStripSeparator8 = new ToolStripSeparator();
            this.toolStripLabel3 = new ToolStripLabel();
            this.tsBis = new ToolStripLabel();
            this.tsiThisMonth = new ToolStripButton();
            this.tsiThisYear = new ToolStripButton();
            this.tsiAll = new ToolStripButton();
            this.panelTop = new Panel();
            this.splitContainer1 = new SplitContainer();
            this.DocumentListView = new DataGridView();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.contextMenuHeaderSorting = new ContextMenuStrip(this.components);
            this.erstellungsdatumToolStripMenuItem = new ToolStripMenuItem();
            this.abholdatumToolStripMenuItem = new ToolStripMenuItem();
            this.messagetypToolStripMenuItem = new ToolStripMenuItem();
            this.statusToolStripMenuItem = new ToolStripMenuItem();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.contextMenuStripListViewer = new ContextMenuStrip(this.components);
            this.gelesenMarkierenToolStripMenuItem = new ToolStripMenuItem();
            this.ungelesenMarkierenToolStripMenuItem = new ToolStripMenuItem();
            this.dokumentAusschneidenToolStripMenuItem = new ToolStripMenuItem();
            this.dokumentKopierenToolStripMenuItem = new ToolStripMenuItem();
            this.dokumentEinfuegenToolStripMenuItem = new ToolStripMenuItem();
            this.löschenToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.dokumentDruckenToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.ExportierenToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.eigenschaftenToolStripMenuItem = new ToolStripMenuItem();
            this.webBrowser1 = new WebBrowser();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.panelTitle1 = new PanelTitle();
            this.timerDlgRegistration = new Timer(this.components);
            this.bwImport = new BackgroundWorker();
            this.bwExport = new BackgroundWorker();
            this.bwImportAfterDownload = new BackgroundWorker();
            this.bwAccountStatements = new BackgroundWorker();
            this.menuEDC.SuspendLayout();
            this.toolStripEDC.SuspendLayout();
            this.statusStripEDC.SuspendLayout();
            this.toolStripEDocs.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((ISupportInitialize)(this.DocumentListView)).BeginInit();
            this.contextMenuHeaderSorting.SuspendLayout();
            this.contextMenuStripListViewer.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuEDC
            // 
            this.menuEDC.Items.AddRange(new ToolStripItem[] {
                this.eDocCenterMenuToolStripMenuItem});
            resources.ApplyResources(this.menuEDC, "menuEDC");
            this.menuEDC.Name = "menuEDC";
            // 
            // eDocCenterMenuToolStripMenuItem
            // 
            this.eDocCenterMenuToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.DownloadToolStripMenuItem,
                this.importierenVonDateienToolStripMenuItem,
                this.toolStripSeparator3,
                this.neuenOrdnerErstellenToolStripMenuItem,
                this.ordnerUmbenenenToolStripMenuItem,
                this.ordnerLöschenToolStripMenuItem,
                this.toolStripSeparator7,
                this.dokumentAlsUngelesenMarkierenToolStripMenuItem,
                this.dokumentAlsGelesenMarkierenToolStripMenuItem,
                this.dokumentAusschneidenToolStripMenuItem1,
                this.dokumentKopierenToolStripMenuItem1,
                this.dokumentEinfuegenToolStripMenuItem1,
                this.dokumentLöschenToolStripMenuItem,
                this.dokumentDruckenToolStripMenuItem1,
                this.exportierenToolStripMenuItem1,
                this.toolStripSeparator1,
                this.eigenschaftenToolStripMenuItem1});
            this.eDocCenterMenuToolStripMenuItem.Name = "eDocCenterMenuToolStripMenuItem";
            resources.ApplyResources(this.eDocCenterMenuToolStripMenuItem, "eDocCenterMenuToolStripMenuItem");
            this.eDocCenterMenuToolStripMenuItem.DropDownOpening += new EventHandler(this.eDocCenterMenuToolStripMenuItem_DropDownOpening);
            // 
            // DownloadToolStripMenuItem
            // 
            this.DownloadToolStripMenuItem.Image = Images.page_white_get;
            this.DownloadToolStripMenuItem.Name = "DownloadToolStripMenuItem";
            resources.ApplyResources(this.DownloadToolStripMenuItem, "DownloadToolStripMenuItem");
            this.DownloadToolStripMenuItem.Click += new EventHandler(this.OnDownloadClick);
            // 
            // importierenVonDateienToolStripMenuItem
            // 
            this.importierenVonDateienToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.ordnerToolStripMenuItem,
                this.dateiToolStripMenuItem});
            this.importierenVonDateienToolStripMenuItem.Name = "importierenVonDateienToolStripMenuItem";
            resources.ApplyResources(this.importierenVonDateienToolStripMenuItem, "importierenVonDateienToolStripMenuItem");
            // 
            // ordnerToolStripMenuItem
            // 
            this.ordnerToolStripMenuItem.Name = "ordnerToolStripMenuItem";
            resources.ApplyResources(this.ordnerToolStripMenuItem, "ordnerToolStripMenuItem");
            this.ordnerToolStripMenuItem.Click += new EventHandler(this.ordnerToolStripMenuItem_Click);
            // 
            // dateiToolStripMenuItem
            // 
            this.dateiToolStripMenuItem.Name = "dateiToolStripMenuItem";
            resources.ApplyResources(this.dateiToolStripMenuItem, "dateiToolStripMenuItem");
            this.dateiToolStripMenuItem.Click += new EventHandler(this.dateiToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // neuenOrdnerErstellenToolStripMenuItem
            // 
            this.neuenOrdnerErstellenToolStripMenuItem.Image = Images.page_add;
            this.neuenOrdnerErstellenToolStripMenuItem.Name = "neuenOrdnerErstellenToolStripMenuItem";
            resources.ApplyResources(this.neuenOrdnerErstellenToolStripMenuItem, "neuenOrdnerErstellenToolStripMenuItem");
            this.neuenOrdnerErstellenToolStripMenuItem.Click += new EventHandler(this.neuenOrdnerErstellenToolStripMenuItem_Click);
            // 
            // ordnerUmbenenenToolStripMenuItem
            // 
            this.ordnerUmbenenenToolStripMenuItem.Image = Images.page_edit;
            this.ordnerUmbenenenToolStripMenuItem.Name = "ordnerUmbenenenToolStripMenuItem";
            resources.ApplyResources(this.ordnerUmbenenenToolStripMenuItem, "ordnerUmbenenenToolStripMenuItem");
            this.ordnerUmbenenenToolStripMenuItem.Click += new EventHandler(this.ordnerUmbenenenToolStripMenuItem_Click);
            // 
            // ordnerLöschenToolStripMenuItem
            // 
            this.ordnerLöschenToolStripMenuItem.Image = Images.page_del;
            this.ordnerLöschenToolStripMenuItem.Name = "ordnerLöschenToolStripMenuItem";
            resources.ApplyResources(this.ordnerLöschenToolStripMenuItem, "ordnerLöschenToolStripMenuItem");
            this.ordnerLöschenToolStripMenuItem.Click += new EventHandler(this.ordnerLöschenToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // dokumentAlsUngelesenMarkierenToolStripMenuItem
            // 
            this.dokumentAlsUngelesenMarkierenToolStripMenuItem.Name = "dokumentAlsUngelesenMarkierenToolStripMenuItem";
            resources.ApplyResources(this.dokumentAlsUngelesenMarkierenToolStripMenuItem, "dokumentAlsUngelesenMarkierenToolStripMenuItem");
            this.dokumentAlsUngelesenMarkierenToolStripMenuItem.Click += new EventHandler(this.ungelesenMarkierenToolStripMenuItem_Click);
            // 
            // dokumentAlsGelesenMarkierenToolStripMenuItem
            // 
            this.dokumentAlsGelesenMarkierenToolStripMenuItem.Name = "dokumentAlsGelesenMarkierenToolStripMenuItem";
            resources.ApplyResources(this.dokumentAlsGelesenMarkierenToolStripMenuItem, "dokumentAlsGelesenMarkierenToolStripMenuItem");
            this.dokumentAlsGelesenMarkierenToolStripMenuItem.Click += new EventHandler(this.gelesenMarkierenToolStripMenuItem_Click);
            // 
            // dokumentAusschneidenToolStripMenuItem1
            // 
            this.dokumentAusschneidenToolStripMenuItem1.Image = Images.Cut;
            this.dokumentAusschneidenToolStripMenuItem1.Name = "dokumentAusschneidenToolStripMenuItem1";
            resources.ApplyResources(this.dokumentAusschneidenToolStripMenuItem1, "dokumentAusschneidenToolStripMenuItem1");
            this.dokumentAusschneidenToolStripMenuItem1.Click += new EventHandler(this.dokumentAusschneidenToolStripMenuItem_Click);
            // 
            // dokumentKopierenToolStripMenuItem1
            // 
            this.dokumentKopierenToolStripMenuItem1.Image = Images.page_copy;
            this.dokumentKopierenToolStripMenuItem1.Name = "dokumentKopierenToolStripMenuItem1";
            resources.ApplyResources(this.dokumentKopierenToolStripMenuItem1, "dokumentKopierenToolStripMenuItem1");
            this.dokumentKopierenToolStripMenuItem1.Click += new EventHandler(this.dokumentKopierenToolStripMenuItem_Click);
            // 
            // dokumentEinfuegenToolStripMenuItem1
            // 
            this.dokumentEinfuegenToolStripMenuItem1.Image = Images.PasteHS;
            this.dokumentEinfuegenToolStripMenuItem1.Name = "dokumentEinfuegenToolStripMenuItem1";
            resources.ApplyResources(this.dokumentEinfuegenToolStripMenuItem1, "dokumentEinfuegenToolStripMenuItem1");
            this.dokumentEinfuegenToolStripMenuItem1.Click += new EventHandler(this.dokumentEinfuegenToolStripMenuItem_Click);
            // 
            // dokumentLöschenToolStripMenuItem
            // 
            this.dokumentLöschenToolStripMenuItem.Image = Images.page_del;
            this.dokumentLöschenToolStripMenuItem.Name = "dokumentLöschenToolStripMenuItem";
            resources.ApplyResources(this.dokumentLöschenToolStripMenuItem, "dokumentLöschenToolStripMenuItem");
            this.dokumentLöschenToolStripMenuItem.Click += new EventHandler(this.loeschenToolStripMenuItem_Click);
            // 
            // dokumentDruckenToolStripMenuItem1
            // 
            this.dokumentDruckenToolStripMenuItem1.Image = Images.printer;
            this.dokumentDruckenToolStripMenuItem1.Name = "dokumentDruckenToolStripMenuItem1";
            resources.ApplyResources(this.dokumentDruckenToolStripMenuItem1, "dokumentDruckenToolStripMenuItem1");
            this.dokumentDruckenToolStripMenuItem1.Click += new EventHandler(this.dokumentDruckenToolStripMenuItem_Click);
            // 
            // exportierenToolStripMenuItem1
            // 
            this.exportierenToolStripMenuItem1.Image = Images.export;
            this.exportierenToolStripMenuItem1.Name = "exportierenToolStripMenuItem1";
            resources.ApplyResources(this.exportierenToolStripMenuItem1, "exportierenToolStripMenuItem1");
            this.exportierenToolStripMenuItem1.Click += new EventHandler(this.dokumentExportierenToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // eigenschaftenToolStripMenuItem1
            // 
            this.eigenschaftenToolStripMenuItem1.Name = "eigenschaftenToolStripMenuItem1";
            resources.ApplyResources(this.eigenschaftenToolStripMenuItem1, "eigenschaftenToolStripMenuItem1");
            this.eigenschaftenToolStripMenuItem1.Click += new EventHandler(this.eigenschaftenToolStripMenuItem_Click);
            // 
            // toolStripEDC
            // 
            this.toolStripEDC.Items.AddRange(new ToolStripItem[] {
                this.pbDownload,
                this.toolStripButtonPrint});
            resources.ApplyResources(this.toolStripEDC, "toolStripEDC");
            this.toolStripEDC.Name = "toolStripEDC";
            this.toolStripEDC.Stretch = true;
            // 
            // pbDownload
            // 
            this.pbDownload.Image = Images.page_white_get;
            resources.ApplyResources(this.pbDownload, "pbDownload");
            this.pbDownload.Name = "pbDownload";
            this.pbDownload.Click += new EventHandler(this.OnDownloadClick);
            // 
            // toolStripButtonPrint
            // 
            this.toolStripButtonPrint.Image = Images.printer;
            resources.ApplyResources(this.toolStripButtonPrint, "toolStripButtonPrint");
            this.toolStripButtonPrint.Margin = new Padding(10, 1, 0, 2);
            this.toolStripButtonPrint.Name = "toolStripButtonPrint";
            this.toolStripButtonPrint.Click += new EventHandler(this.dokumentDruckenToolStripMenuItem_Click);
            // 
            // statusStripEDC
            // 
            this.statusStripEDC.Items.AddRange(new ToolStripItem[] {
                this.StatusStrip,
                this.toolStripProgressBar});
            resources.ApplyResources(this.statusStripEDC, "statusStripEDC");
            this.statusStripEDC.Name = "statusStripEDC";
            // 
            // StatusStrip
            // 
            this.StatusStrip.Name = "StatusStrip";
            resources.ApplyResources(this.StatusStrip, "StatusStrip");
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            resources.ApplyResources(this.toolStripProgressBar, "toolStripProgressBar");
            // 
            // toolStripEDocs
            // 
            this.toolStripEDocs.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStripEDocs.Items.AddRange(new ToolStripItem[] {
                this.tsiFilter,
                this.toolStripSeparator8,
                this.toolStripLabel3,
                this.tsBis,
                this.tsiThisMonth,
                this.tsiThisYear,
                this.tsiAll});
            resources.ApplyResources(this.toolStripEDocs, "toolStripEDocs");
            this.toolStripEDocs.Name = "toolStripEDocs";
            // 
            // tsiFilter
            // 
            this.tsiFilter.Image = Images.filter;
            resources.ApplyResources(this.tsiFilter, "tsiFilter");
            this.tsiFilter.Margin = new Padding(4, 1, 0, 2);
            this.tsiFilter.Name = "tsiFilter";
            this.tsiFilter.Click += new EventHandler(this.filterToolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // toolStripLabel3
            // 
            resources.ApplyResources(this.toolStripLabel3, "toolStripLabel3");
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Tag = "FILTER";
            // 
            // tsBis
            // 
            this.tsBis.Name = "tsBis";
            resources.ApplyResources(this.tsBis, "tsBis");
            this.tsBis.Tag = "BIS";
            // 
            // tsiThisMonth
            // 
            this.tsiThisMonth.Image = Images.lupe;
            resources.ApplyResources(this.tsiThisMonth, "tsiThisMonth");
            this.tsiThisMonth.Margin = new Padding(10, 1, 0, 2);
            this.tsiThisMonth.Name = "tsiThisMonth";
            this.tsiThisMonth.Click += new EventHandler(this.OnThisMonthClick);
            // 
            // tsiThisYear
            // 
            this.tsiThisYear.Image = Images.lupe;
            resources.ApplyResources(this.tsiThisYear, "tsiThisYear");
            this.tsiThisYear.Name = "tsiThisYear";
            this.tsiThisYear.Click += new EventHandler(this.OnThisYearClick);
            // 
            // tsiAll
            // 
            this.tsiAll.Image = Images.lupe;
            resources.ApplyResources(this.tsiAll, "tsiAll");
            this.tsiAll.Name = "tsiAll";
            this.tsiAll.Click += new EventHandler(this.OnAllClick);
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.splitContainer1);
            this.panelTop.Controls.Add(this.toolStripEDocs);
            resources.ApplyResources(this.panelTop, "panelTop");
            this.panelTop.Name = "panelTop";
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.DocumentListView);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.webBrowser1);
            this.splitContainer1.SplitterMoved += new SplitterEventHandler(this.splitContainer1_SplitterMoved);
            // 
            // DocumentListView
            // 
            this.DocumentListView.AllowDrop = true;
            this.DocumentListView.AllowUserToAddRows = false;
            this.DocumentListView.AllowUserToDeleteRows = false;
            this.DocumentListView.AllowUserToResizeColumns = false;
            this.DocumentListView.AllowUserToResizeRows = false;
            this.DocumentListView.BackgroundColor = SystemColors.Window;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.DocumentListView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.DocumentListView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DocumentListView.Columns.AddRange(new DataGridViewColumn[] {
                this.Column1,
                this.Column2});
            this.DocumentListView.ContextMenuStrip = this.contextMenuStripListViewer;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.DocumentListView.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.DocumentListView, "DocumentListView");
            this.DocumentListView.Name = "DocumentListView";
            this.DocumentListView.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.DocumentListView.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.DocumentListView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle4.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.DocumentListView.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.DocumentListView.CellMouseDown += new DataGridViewCellMouseEventHandler(this.OnCellMouseDown);
            this.DocumentListView.CellMouseEnter += new DataGridViewCellEventHandler(this.DocumentListView_CellMouseEnter);
            this.DocumentListView.CellMouseUp += new DataGridViewCellMouseEventHandler(this.DocumentListView_CellMouseUp);
            this.DocumentListView.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.DocumentListView_ColumnHeaderMouseClick);
            this.DocumentListView.ColumnWidthChanged += new DataGridViewColumnEventHandler(this.dataGridView1_ColumnWidthChanged);
            this.DocumentListView.CurrentCellChanged += new EventHandler(this.dataGridView1_CurrentCellChanged);
            this.DocumentListView.RowPostPaint += new DataGridViewRowPostPaintEventHandler(this.dataGridView1_RowPostPaint);
            this.DocumentListView.RowPrePaint += new DataGridViewRowPrePaintEventHandler(this.dataGridView1_RowPrePaint);
            this.DocumentListView.SelectionChanged += new EventHandler(this.DocumentListView_SelectionChanged);
            this.DocumentListView.SizeChanged += new EventHandler(this.dataGridView1_SizeChanged);
            this.DocumentListView.DragOver += new DragEventHandler(this.DocumentListView_DragOver);
            this.DocumentListView.Paint += new PaintEventHandler(this.DocumentListView_Paint);
            this.DocumentListView.KeyDown += new KeyEventHandler(this.DocumentListView_KeyDown);
            this.DocumentListView.KeyUp += new KeyEventHandler(this.DocumentListView_KeyUp);
            this.DocumentListView.MouseMove += new MouseEventHandler(this.DocumentListView_MouseMove);
            // 
            // Column1
            // 
            this.Column1.ContextMenuStrip = this.contextMenuHeaderSorting;
            this.Column1.FillWeight = 200F;
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // contextMenuHeaderSorting
            // 
            this.contextMenuHeaderSorting.Items.AddRange(new ToolStripItem[] {
                this.erstellungsdatumToolStripMenuItem,
                this.abholdatumToolStripMenuItem,
                this.messagetypToolStripMenuItem,
                this.statusToolStripMenuItem});
            this.contextMenuHeaderSorting.Name = "contextMenuHeaderSorting";
            resources.ApplyResources(this.contextMenuHeaderSorting, "contextMenuHeaderSorting");
            // 
            // erstellungsdatumToolStripMenuItem
            // 
            this.erstellungsdatumToolStripMenuItem.Name = "erstellungsdatumToolStripMenuItem";
            resources.ApplyResources(this.erstellungsdatumToolStripMenuItem, "erstellungsdatumToolStripMenuItem");
            this.erstellungsdatumToolStripMenuItem.Click += new EventHandler(this.erstellungsdatumToolStripMenuItem_Click);
            // 
            // abholdatumToolStripMenuItem
            // 
            this.abholdatumToolStripMenuItem.Name = "abholdatumToolStripMenuItem";
            resources.ApplyResources(this.abholdatumToolStripMenuItem, "abholdatumToolStripMenuItem");
            this.abholdatumToolStripMenuItem.Click += new EventHandler(this.abholdatumToolStripMenuItem_Click);
            // 
            // messagetypToolStripMenuItem
            // 
            this.messagetypToolStripMenuItem.Name = "messagetypToolStripMenuItem";
            resources.ApplyResources(this.messagetypToolStripMenuItem, "messagetypToolStripMenuItem");
            this.messagetypToolStripMenuItem.Click += new EventHandler(this.messagetypToolStripMenuItem_Click);
            // 
            // statusToolStripMenuItem
            // 
            this.statusToolStripMenuItem.Name = "statusToolStripMenuItem";
            resources.ApplyResources(this.statusToolStripMenuItem, "statusToolStripMenuItem");
            this.statusToolStripMenuItem.Click += new EventHandler(this.statusToolStripMenuItem_Click);
            // 
            // Column2
            // 
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // contextMenuStripListViewer
            // 
            this.contextMenuStripListViewer.Items.AddRange(new ToolStripItem[] {
                this.gelesenMarkierenToolStripMenuItem,
                this.ungelesenMarkierenToolStripMenuItem,
                this.dokumentAusschneidenToolStripMenuItem,
                this.dokumentKopierenToolStripMenuItem,
                this.dokumentEinfuegenToolStripMenuItem,
                this.löschenToolStripMenuItem,
                this.toolStripSeparator5,
                this.dokumentDruckenToolStripMenuItem,
                this.toolStripSeparator6,
                this.ExportierenToolStripMenuItem,
                this.toolStripSeparator4,
                this.eigenschaftenToolStripMenuItem});
            this.contextMenuStripListViewer.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStripListViewer, "contextMenuStripListViewer");
            this.contextMenuStripListViewer.Opening += new CancelEventHandler(this.contextMenuStripListViewer_Opening);
            this.contextMenuStripListViewer.Click += new EventHandler(this.contextMenuStripListViewer_Click);
            // 
            // gelesenMarkierenToolStripMenuItem
            // 
            this.gelesenMarkierenToolStripMenuItem.Name = "gelesenMarkierenToolStripMenuItem";
            resources.ApplyResources(this.gelesenMarkierenToolStripMenuItem, "gelesenMarkierenToolStripMenuItem");
            this.gelesenMarkierenToolStripMenuItem.Click += new EventHandler(this.gelesenMarkierenToolStripMenuItem_Click);
            // 
            // ungelesenMarkierenToolStripMenuItem
            // 
            this.ungelesenMarkierenToolStripMenuItem.Name = "ungelesenMarkierenToolStripMenuItem";
            resources.ApplyResources(this.ungelesenMarkierenToolStripMenuItem, "ungelesenMarkierenToolStripMenuItem");
            this.ungelesenMarkierenToolStripMenuItem.Click += new EventHandler(this.ungelesenMarkierenToolStripMenuItem_Click);
            // 
            // dokumentAusschneidenToolStripMenuItem
            // 
            this.dokumentAusschneidenToolStripMenuItem.Image = Images.Cut;
            this.dokumentAusschneidenToolStripMenuItem.Name = "dokumentAusschneidenToolStripMenuItem";
            resources.ApplyResources(this.dokumentAusschneidenToolStripMenuItem, "dokumentAusschneidenToolStripMenuItem");
            this.dokumentAusschneidenToolStripMenuItem.Click += new EventHandler(this.dokumentAusschneidenToolStripMenuItem_Click);
            // 
            // dokumentKopierenToolStripMenuItem
            // 
            this.dokumentKopierenToolStripMenuItem.Image = Images.page_copy;
            this.dokumentKopierenToolStripMenuItem.Name = "dokumentKopierenToolStripMenuItem";
            resources.ApplyResources(this.dokumentKopierenToolStripMenuItem, "dokumentKopierenToolStripMenuItem");
            this.dokumentKopierenToolStripMenuItem.Click += new EventHandler(this.dokumentKopierenToolStripMenuItem_Click);
            // 
            // dokumentEinfuegenToolStripMenuItem
            // 
            this.dokumentEinfuegenToolStripMenuItem.Image = Images.PasteHS;
            this.dokumentEinfuegenToolStripMenuItem.Name = "dokumentEinfuegenToolStripMenuItem";
            resources.ApplyResources(this.dokumentEinfuegenToolStripMenuItem, "dokumentEinfuegenToolStripMenuItem");
            this.dokumentEinfuegenToolStripMenuItem.Click += new EventHandler(this.dokumentEinfuegenToolStripMenuItem_Click);
            // 
            // löschenToolStripMenuItem
            // 
            this.löschenToolStripMenuItem.Image = Images.page_del;
            this.löschenToolStripMenuItem.Name = "löschenToolStripMenuItem";
            resources.ApplyResources(this.löschenToolStripMenuItem, "löschenToolStripMenuItem");
            this.löschenToolStripMenuItem.Click += new EventHandler(this.loeschenToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // dokumentDruckenToolStripMenuItem
            // 
            this.dokumentDruckenToolStripMenuItem.Image = Images.printer;
            this.dokumentDruckenToolStripMenuItem.Name = "dokumentDruckenToolStripMenuItem";
            resources.ApplyResources(this.dokumentDruckenToolStripMenuItem, "dokumentDruckenToolStripMenuItem");
            this.dokumentDruckenToolStripMenuItem.Click += new EventHandler(this.dokumentDruckenToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // ExportierenToolStripMenuItem
            // 
            this.ExportierenToolStripMenuItem.Image = Images.export;
            this.ExportierenToolStripMenuItem.Name = "ExportierenToolStripMenuItem";
            resources.ApplyResources(this.ExportierenToolStripMenuItem, "ExportierenToolStripMenuItem");
            this.ExportierenToolStripMenuItem.Click += new EventHandler(this.dokumentExportierenToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // eigenschaftenToolStripMenuItem
            // 
            this.eigenschaftenToolStripMenuItem.Name = "eigenschaftenToolStripMenuItem";
            resources.ApplyResources(this.eigenschaftenToolStripMenuItem, "eigenschaftenToolStripMenuItem");
            this.eigenschaftenToolStripMenuItem.Click += new EventHandler(this.eigenschaftenToolStripMenuItem_Click);
            // 
            // webBrowser1
            // 
            resources.ApplyResources(this.webBrowser1, "webBrowser1");
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.ContextMenuStrip = this.contextMenuHeaderSorting;
            this.dataGridViewTextBoxColumn1.FillWeight = 200F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // panelTitle1
            // 
            this.panelTitle1.BackColor = Color.LightGray;
            this.panelTitle1.Caption = "EDocument Center";
            resources.ApplyResources(this.panelTitle1, "panelTitle1");
            this.panelTitle1.DrawBorder = true;
            this.panelTitle1.LeftMargin = 8;
            this.panelTitle1.MainTitle = true;
            this.panelTitle1.Name = "panelTitle1";
            this.panelTitle1.TabStop = false;
            // 
            // timerDlgRegistration
            // 
            this.timerDlgRegistration.Interval = 300;
            this.timerDlgRegistration.Tick += new EventHandler(this.timerDlgRegistration_Tick);
            // 
            // bwImport
            // 
            this.bwImport.WorkerReportsProgress = true;
            this.bwImport.DoWork += new DoWorkEventHandler(this.bwImport_DoWork);
            this.bwImport.ProgressChanged += new ProgressChangedEventHandler(this.bwImport_ProgressChanged);
            this.bwImport.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bwImport_RunWorkerCompleted);
            // 
            // bwExport
            // 
            this.bwExport.WorkerReportsProgress = true;
            this.bwExport.DoWork += new DoWorkEventHandler(this.bwExport_DoWork);
            this.bwExport.ProgressChanged += new ProgressChangedEventHandler(this.bwExport_ProgressChanged);
            this.bwExport.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bwExport_RunWorkerCompleted);
            // 
            // bwImportAfterDownload
            // 
            this.bwImportAfterDownload.WorkerReportsProgress = true;
            this.bwImportAfterDownload.DoWork += new DoWorkEventHandler(this.bwImportAfterDownload_DoWork);
            this.bwImportAfterDownload.ProgressChanged += new ProgressChangedEventHandler(this.bwImportAfterDownload_ProgressChanged);
            this.bwImportAfterDownload.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bwImportAfterDownload_RunWorkerCompleted);
            // 
            // bwAccountStatements
            // 
            this.bwAccountStatements.WorkerReportsProgress = true;
            this.bwAccountStatements.DoWork += new DoWorkEventHandler(this.bwAccountStatements_DoWork);
            this.bwAccountStatements.ProgressChanged += new ProgressChangedEventHandler(this.bwAccountStatements_ProgressChanged);
            this.bwAccountStatements.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bwAccountStatements_RunWorkerCompleted);
            // 
            // EDocCenterView
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.panelTitle1);
            this.Controls.Add(this.statusStripEDC);
            this.Controls.Add(this.toolStripEDC);
            this.Controls.Add(this.menuEDC);
            this.Name = "EDocCenterView";
            this.Load += new EventHandler(this.OnLoad);
            this.VisibleChanged += new EventHandler(this.EDocCenterView_VisibleChanged);
            this.menuEDC.ResumeLayout(false);
            this.menuEDC.PerformLayout();
            this.toolStripEDC.ResumeLayout(false);
            this.toolStripEDC.PerformLayout();
            this.statusStripEDC.ResumeLayout(false);
            this.statusStripEDC.PerformLayout();
            this.toolStripEDocs.ResumeLayout(false);
            this.toolStripEDocs.PerformLayout();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((ISupportInitialize)(this.DocumentListView)).EndInit();
            this.contextMenuHeaderSorting.ResumeLayout(false);
            this.contextMenuStripListViewer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
