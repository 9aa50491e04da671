/*
 * Lists stored QR invoices and runs the new, edit, delete and duplicate commands on them, with
 * dialogs, storage and report output. Context-menu clicks, the Delete key and item activation all
 * end in HandleCommand; menu clicks are queued with BeginInvoke so each command runs after the
 * click handler returns. Each command first calls InvoiceEntryProtocol to take a lock and releases
 * it in a finally block through InvoiceExitProtocol, so lockPaymentPreparation is held only while
 * one command runs. After every command the list is reloaded, and rows are bound as QrInvoice
 * objects through AspectGetters set in PopulateDataListView. SaveQrInvoice turns the invoice
 * dialog's result into a stored row and can open series dialogs, export and print reports.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using combit.Reporting;
using ZalroRix.PaymentComponents.PCQrInvoice.Classes;
using ZalroRix.PaymentComponents.PCQrInvoice.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.LockAreas;
using ZalroRix.Shared.Core.Locking;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.Printing;
using ZalroRix.Shared.SwissQRCode;
using Newtonsoft.Json;
using static ZalroRix.PaymentComponents.PCQrInvoice.Forms.DlgQrInvoiceSeries;

namespace ZalroRix.PaymentComponents.PCQrInvoice.Controls
{
    public partial class QrInvoiceListPanel : ListPanelParent
    {
        /// <summary>
        /// Lets HandleCommand be queued with BeginInvoke, which needs a delegate with a fixed
        /// signature taking the command string.
        /// </summary>
        public delegate void HandleCommandDelegate(string strCommand);

        /// <summary>
        /// Lock held between InvoiceEntryProtocol and InvoiceExitProtocol; null means no lock is
        /// held.
        /// </summary>
        private Lock lockPaymentPreparation;

        public QrInvoiceListPanel()
        {
            InitializeComponent();

            // Tags new\edit\delete für toolstripmenuItems zuweisen, Zuweisung über den Namen war fehleranfällig.
            listViewDataSet.ContextMenuStrip.Items["CNEW"].Tag = "NEW";
            // The clicked item's Tag is the command string passed to HandleCommand, so these Tags
            // must match its case labels.
            listViewDataSet.ContextMenuStrip.Items["CEDIT"].Tag = "EDIT";
            listViewDataSet.ContextMenuStrip.Items["CDELETE"].Tag = "DELETE";

            // Reloads the list whenever EventCenter raises MandatorChanged.
            EventCenter.MandatorChanged += EventCenter_MandatorChanged;

            // Adds a Duplicate entry at runtime; its Tag "DUPLICATE" sends it through the same Tag
            // dispatch as the other menu items.
            ToolStripMenuItem duplicateMenuItem = new ToolStripMenuItem();
            duplicateMenuItem.Name = "CDUPLICATE";
            duplicateMenuItem.Tag = "DUPLICATE";
            duplicateMenuItem.Image = Images.page_copy;
            duplicateMenuItem.Text = Strings.MenuItemDuplicate;
            listViewDataSet.ContextMenuStrip.Items.Add(duplicateMenuItem);

            // With Standard activation, ItemActivate fires on double-click and opens the selected
            // invoice for editing.
            listViewDataSet.Activation = ItemActivation.Standard;
            listViewDataSet.ItemActivate += ListViewDataSet_ItemActivate;

            // von der Parentklasse abgeleiteten Objekte
            contextMenuStrip1.ItemClicked += ContextMenuStrip1_ItemClicked;
            contextMenuStrip1.Opening += ContextMenuStrip1_Opening;

            // Titel und Spalten setzen
            panelTitle1.Caption = Strings.QrPanelListTitle;

            // When the list view raises PopulateListView, it is refilled through
            // PopulateDataListView.
            listViewDataSet.InitializeColumns();
            listViewDataSet.PopulateListView += listViewDataSet_PopulateListView;

            // Tastendruck einbinden                   
            listViewDataSet.KeyDown += ListViewDataSet_KeyDown;
        }

        /// <summary>
        /// Takes the lock and releases it right away, then reloads the list, so the reload happens
        /// under the same protocol as the commands.
        /// </summary>
        private void EventCenter_MandatorChanged()
        {
            try
            {
                InvoiceEntryProtocol();
            }
            finally
            {
                InvoiceExitProtocol();

                RefreshList();
            }
        }

        /// <summary>
        /// Duplicate is offered only when at least one row is selected; the other entries are left
        /// as they are.
        /// </summary>
        private void ContextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (listViewDataSet.SelectedItems.Count > 0)
            {
                listViewDataSet.ContextMenuStrip.Items["CDUPLICATE"].Visible = true;
            }
            else
            {
                listViewDataSet.ContextMenuStrip.Items["CDUPLICATE"].Visible = false;
            }
        }

        /// <summary>
        /// The Delete key calls DeleteInvoice directly, which still asks for confirmation and takes
        /// the lock.
        /// </summary>
        private void ListViewDataSet_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                DeleteInvoice();
            }
        }

        private void ContextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Items without a Tag are ignored; any other Tag text goes to HandleCommand, whose
            // default case drops unknown commands.
            if (e.ClickedItem.Tag != null)
            {
                // Command asyncron abarbeiten
                BeginInvoke(new HandleCommandDelegate(HandleCommand), new object[] { e.ClickedItem.Tag.ToString() });
            }
        }

        private void listViewDataSet_PopulateListView(object sender, EventArgs e)
        {
            PopulateDataListView(null);
        }

        /// <summary>
        /// Both parameters are ignored, so no rows are reselected after a reload. If the data layer
        /// returns no invoices, DataSource stays null and the list stays empty.
        /// </summary>
        protected override void PopulateDataListView(List<object> idsToSelect, bool selectFirst = false)
        {
            // Listview löschen.
            listViewDataSet.Items.Clear();

            // Selektierten markierten Bereich löschen.
            listViewDataSet.SelectedIndices.Clear();

            // Reset the data DataSource, (this will trigger a refresh).
            listViewDataSet.DataSource = null;
            // Loads the invoice collection from the data layer on every refresh.
            QrInvoiceCollection invoices = ZalroRix.Shared.DAL.DalUserData.QrInvoice.Get();
            if (invoices.Count > 0)
            {
                // Each getter casts the row to QrInvoice, so the data source must hold only
                // QrInvoice objects. The date column shows Updated, not DueDate.
                olvName.AspectGetter = row => ((QrInvoice)row).TemplateName;
                olvDescription.AspectGetter = row => ((QrInvoice)row).InvoiceDescription;
                olvInvNumber.IsVisible = false;
                olvInvNumber.AspectGetter = row => ((QrInvoice)row).InvoiceNumber;
                olvDate.AspectGetter = row => ((QrInvoice)row).Updated;

                // The getters are set before DataSource is assigned, so the new rows are drawn
                // with them.
                listViewDataSet.RefreshColumns();
                listViewDataSet.DataSource = invoices;
            }
        }

        /// <summary>
        /// Menüeintrag Sortieren
        /// Alle Menüpunkte festlegen
        /// </summary>
        /// <param name="items"></param>
        public void HandleSortDropDown(ToolStripItemCollection items)
        {
            // Sets visibility and check marks on the sort menu from the current column state;
            // items that are not ToolStripMenuItem are skipped.
            foreach (ToolStripItem item in items)
            {
                if (item.GetType() == typeof(ToolStripMenuItem))
                {
                    // The first character of the item name is dropped before matching, so
                    // "xVIEW_NAME" matches the "VIEW_NAME" case for any first letter x.
                    switch (item.Name.Substring(1))
                    {
                        case "VIEW_NAME":
                            // VIEW_NAME is tied to olvInvNumber, which is set invisible in the
                            // designer and on every reload, so this item stays hidden.
                            item.Visible = olvInvNumber.IsVisible;
                            ((ToolStripMenuItem)item).Checked = listViewDataSet.SortColumnIndex == olvInvNumber.Index;
                            break;

                        case "VIEW_DESCRIPTION":
                            item.Visible = olvDescription.IsVisible;
                            ((ToolStripMenuItem)item).Checked = listViewDataSet.SortColumnIndex == olvDescription.Index;
                            break;

                        case "VIEW_CONTRACTS":
                            item.Visible = olvDate.IsVisible;
                            ((ToolStripMenuItem)item).Checked = listViewDataSet.SortColumnIndex == olvDate.Index;
                            break;

                        // VIEW_GROUPS is a toggle: it shows a check while grouping is on and is
                        // never hidden.
                        case "VIEW_GROUPS":
                            ((ToolStripMenuItem)item).Checked = listViewDataSet.ShowGroups;
                            break;

                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Sortierung nach Kriterien
        /// </summary>
        /// <param name="e"></param>
        public void HandleSortDropDownEvent(ToolStripItemClickedEventArgs e)
        {
            // Names are matched the same way as in HandleSortDropDown, with the first character
            // removed.
            switch (e.ClickedItem.Name.Substring(1))
            {
                case "VIEW_NAME":
                    listViewDataSet.Sort(olvInvNumber);
                    break;

                case "VIEW_DESCRIPTION":
                    listViewDataSet.Sort(olvDescription);
                    break;

                case "VIEW_CONTRACTS":
                    listViewDataSet.Sort(olvDate);
                    break;

                case "VIEW_GROUPS":
                    listViewDataSet.ShowGroups = !listViewDataSet.ShowGroups;
                    // Sorting again by the current column applies the grouping change to the rows
                    // already shown.
                    listViewDataSet.Sort(listViewDataSet.SortColumnIndex);
                    break;

                default:
                    break;
            }
        }

        private void ListViewDataSet_ItemActivate(object sender, EventArgs e)
        {
            HandleCommand("EDIT");
        }

        /// <summary>
        /// Refreshes the list and raises the deleted event only when CommonDeleteRows returns true.
        /// </summary>
        public override void DeleteItems()
        {
            if (CommonDeleteRows())
            {
                RefreshList();
                // Business Event auslösen damit die Observer ihr OnEvent() ausführen und das ListView aktuell halten.
                RaiseDeletedItem();
            }
        }

        #region CommonModule

        private bool CommonDeleteRows()
        {
            return false;
        }

        #endregion CommonModule

        #region QrInvoice

        /// <summary>
        /// Returns false only when the lock cannot be obtained; in that case callers end the
        /// command without opening any dialog.
        /// </summary>
        private bool InvoiceEntryProtocol()
        {
            // A lock is taken only when Is3PCProduct is set; otherwise the method returns true and
            // no lock is held.
            if (UserContext.Instance.Is3PCProduct)
            {
                QrInvoiceLockArea qrInvoiceLockArea = new QrInvoiceLockArea();

                // A lock still held from an earlier call is released first, so the field never
                // holds two locks.
                InvoiceExitProtocol();
                // Asks the LockManager for the QrInvoiceLockArea, with this panel as owner and a
                // one-second TimeSpan; a null result means the lock was not granted.
                lockPaymentPreparation = UserContext.Instance.LockManager.LockWithRetry(this, new TimeSpan(0, 0, 1), new LockArea[] { qrInvoiceLockArea });
                if (lockPaymentPreparation == null)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return true;
        }

        /// <summary>
        /// Can be called any number of times: it disposes the lock only once and clears the field,
        /// so later calls do nothing.
        /// </summary>
        private void InvoiceExitProtocol()
        {
            if (lockPaymentPreparation != null)
            {
                lockPaymentPreparation.Dispose();
                lockPaymentPreparation = null;
            }
        }

        /// <summary>
        /// Builds a stored row from the invoice dialog, can run a series or list-series dialog,
        /// saves the row and can print. When edit is true and the dialog's invoice has an Id, the
        /// row is updated; otherwise it is inserted.
        /// </summary>
        private void SaveQrInvoice(DlgSwissQRCodeInvoice dlg, bool edit = false)
        {
            //Generierung QR Code
            string qrCode = dlg.QrCode;
            // Without a series from the dialog, a new QrInvoiceSeries is used; its flags then
            // decide which branch below runs.
            var series = dlg.QrInvoiceSeries ?? new QrInvoiceSeries();

            // Items are always stored as an empty string here; only SaveQrInvoiceWithItems fills
            // them.
            string gen_items = string.Empty;
            string gen_series = string.Empty;

            string act_template = dlg.InvoiceTemplateName;
            string act_name = dlg.InvoiceDescription;
            string act_number = dlg.InvoiceNumber;
            int due_period = (int)dlg.InvoiceDueDatePeriod;
            DateTime due_date = dlg.InvoiceDate;

            QrInvoice row = new QrInvoice();
            row.InvoiceNumber = act_number;
            row.TemplateName = act_template;
            row.InvoiceDescription = act_name;
            row.DueDate = due_date;
            row.DueDatePeriod = due_period;
            row.InvoiceItems = gen_items;
            row.InvoiceSeries = gen_series;
            row.QrCode = qrCode;

            // Report data model for this invoice, with no items and no series yet; the series is
            // added below once a series dialog confirms.
            var dataModel = new LLQrInvoiceDataModel(dlg.QrManager, act_number, act_name, due_date, due_period, null, null);

            // isPrinted marks a confirmed series dialog and isCanceled marks a cancelled one;
            // together they decide saving and the background print at the end.
            bool isPrinted = false;
            bool isCanceled = false;

            //Serienrechnung
            if (series.InvoiceSeriesEnabled)
            {
                if (series == null)
                {
                    series = new QrInvoiceSeries();
                }

                // The reference type and starting reference always come from the invoice dialog,
                // overwriting whatever the stored series held.
                series.ReferenceType = dlg.ReferenceType;
                series.IncrementReference = dlg.ReferenceNumber;

                // A stored increment message is kept; only when it is empty does the dialog's
                // additional info take its place.
                if (string.IsNullOrEmpty(series.IncrementMessage))
                {
                    series.IncrementMessage = dlg.AdditionalInfo;
                }
                // The length of the additional info is passed so the series dialog can take the
                // space it already uses into account.
                int additionalInfoLength = dlg.AdditionalInfo.Length;

                using (DlgQrInvoiceSeries frm = new DlgQrInvoiceSeries(series, additionalInfoLength))
                {
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        isPrinted = true;

                        if (frm.QrInvoiceSerie != null)
                        {
                            // The confirmed series is stored as indented JSON on the row and given
                            // to the data model for the reports.
                            gen_series = JsonConvert.SerializeObject(frm.QrInvoiceSerie, Newtonsoft.Json.Formatting.Indented);
                            row.InvoiceSeries = gen_series;
                            series = frm.QrInvoiceSerie;
                            dataModel.InvoiceSeries = series;
                        }

                        // Save stores the series without output; any other option exports one
                        // report per reference from frm.References.
                        if (frm.Option != Options.Save)
                        {
                            try
                            {
                                LLQRInvoice lLQRInvoice = new LLQRInvoice(listViewDataSet, listLabel1, dataModel);

                                List<string> filePaths;
                                lLQRInvoice.ExportReports(frm.References, out filePaths, this, frm.Option == Options.Print);
                                // With Print, the exported files are merged into one print job;
                                // other non-Save options only export.
                                if (frm.Option == Options.Print)
                                {
                                    lLQRInvoice.PrintMergedReport(filePaths);
                                    lLQRInvoice.Dispose();
                                }
                            }
                            catch (Exception)
                            {
                                throw;
                            }
                        }
                    }
                    else
                    {
                        // On cancel, the series, with the reference fields set above, is still
                        // written to the row as JSON.
                        isCanceled = true;
                        row.InvoiceSeries = series.ToJson();
                    }
                }
            }
            else
            //Mehrfachrechnung über ExportList
            if (series.InvoiceListSeriesEnabled)
            {
                if (series == null)
                {
                    series = new QrInvoiceSeries();
                }

                series.ReferenceType = dlg.ReferenceType;

                // The list dialog starts from the data model's reference number, not from the
                // invoice dialog's reference.
                using (DlgQrInvoiceListSeries frm = new DlgQrInvoiceListSeries(series, dataModel.ReferenceNumber))
                {
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        isPrinted = true;

                        if (frm.QrInvoiceSerie != null)
                        {
                            gen_series = JsonConvert.SerializeObject(frm.QrInvoiceSerie, Newtonsoft.Json.Formatting.Indented);
                            row.InvoiceSeries = gen_series;
                            series = frm.QrInvoiceSerie;
                            dataModel.InvoiceSeries = series;
                        }

                        if (frm.Option != Options.Save)
                        {
                            try
                            {
                                LLQRInvoice lLQRInvoice = new LLQRInvoice(listViewDataSet, listLabel1, dataModel);

                                List<string> filePaths;
                                // Exports one report per object imported in the list dialog, in
                                // the same way as the series branch.
                                lLQRInvoice.ExportImportListReports(frm.ImportedObjects, out filePaths, this, frm.Option == Options.Print);
                                if (frm.Option == Options.Print)
                                {
                                    lLQRInvoice.PrintMergedReport(filePaths);
                                    lLQRInvoice.Dispose();
                                }
                            }
                            catch (Exception)
                            {
                                throw;
                            }
                        }
                    }
                    else
                    {
                        isCanceled = true;
                        // As in the series branch, the cancelled series is written to the row.
                        row.InvoiceSeries = series.ToJson();
                    }
                }
            }

            // Trace: series off, so the row is saved; series on and printed, so it is saved;
            // series on and cancelled, so it is saved only when list series is off.
            if (!series.InvoiceSeriesEnabled
                || (series.InvoiceSeriesEnabled & isPrinted)
                || (!series.InvoiceListSeriesEnabled || (series.InvoiceListSeriesEnabled & isPrinted)))
            {
                // An empty or missing Id gives Guid.Empty, which forces an insert; an Id that is
                // not a GUID makes Guid.Parse throw.
                Guid invoiceId = !string.IsNullOrEmpty(dlg.Invoice?.Id) ? Guid.Parse(dlg.Invoice.Id) : Guid.Empty;
                if (edit && invoiceId != Guid.Empty)
                {
                    Shared.DAL.DalUserData.QrInvoice.Update(invoiceId, row);
                }
                else
                {
                    Shared.DAL.DalUserData.QrInvoice.Insert(row);
                }
            }

            //im Hintergrund an Drucker senden, wenn weder Serienrechnung gedruckt noch abgebrochen wurde
            if ((!isPrinted && !isCanceled && !dlg.SaveOnly))
            {
                try
                {
                    PrinterOutput printOutput = PrinterOutput.Print;
                    LLQRInvoice lLQRInvoice = new LLQRInvoice(listViewDataSet, listLabel1, dataModel);
                    lLQRInvoice.Print(printOutput);
                    lLQRInvoice.Dispose();
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Item-based save path: shows an item dialog and stores items and series as JSON. In edit
        /// mode the dialog starts from the stored items and series; for a new invoice it starts
        /// empty.
        /// </summary>
        private void SaveQrInvoiceWithItems(DlgSwissQRCodeInvoice dlg, bool edit = false)
        {
            //Generierung QR Code
            string qrCode = dlg.QrCode;
            string items = null;
            string series = null;

            if (edit)
            {
                items = dlg.Invoice?.InvoiceItems;
                series = dlg.Invoice?.InvoiceSeries;
            }

            using (DlgQrInvoiceItems dlgItems = new DlgQrInvoiceItems(items, series))
            {
                if (dlgItems.ShowDialog() == DialogResult.OK)
                {
                    string gen_items = string.Empty;
                    // A null or empty item list is stored as an empty string, not as JSON "[]".
                    if (dlgItems.QrItems != null && dlgItems.QrItems.Count > 0)
                    {
                        gen_items = JsonConvert.SerializeObject(dlgItems.QrItems, Newtonsoft.Json.Formatting.Indented);
                    }

                    string gen_series = string.Empty;
                    QrInvoiceSeries serie = null;
                    // Without a series from the item dialog, serie stays null and the series field
                    // is stored as an empty string.
                    if (dlgItems.QrInvoiceSerie != null)
                    {
                        serie = dlgItems.QrInvoiceSerie;
                        gen_series = JsonConvert.SerializeObject(serie, Newtonsoft.Json.Formatting.Indented);
                        var deserialized = JsonConvert.DeserializeObject<List<QrInvoiceItem>>(gen_items);
                    }

                    string act_template = dlg.InvoiceTemplateName;
                    string act_name = dlg.InvoiceDescription;
                    string act_number = dlg.InvoiceNumber;
                    int due_period = (int)dlg.InvoiceDueDatePeriod;
                    DateTime due_date = dlg.InvoiceDate;

                    QrInvoice row = new QrInvoice();
                    row.InvoiceNumber = act_number;
                    row.TemplateName = act_template;
                    row.InvoiceDescription = act_name;
                    row.DueDate = due_date;
                    row.DueDatePeriod = due_period;
                    row.InvoiceItems = gen_items;
                    row.InvoiceSeries = gen_series;
                    row.QrCode = qrCode;

                    // Same insert-or-update rule as in SaveQrInvoice: update only with edit set
                    // and a non-empty Id.
                    Guid invoiceId = !string.IsNullOrEmpty(dlg.Invoice?.Id) ? Guid.Parse(dlg.Invoice.Id) : Guid.Empty;
                    if (edit && invoiceId != Guid.Empty)
                    {
                        Shared.DAL.DalUserData.QrInvoice.Update(invoiceId, row);
                    }
                    else
                    {
                        Shared.DAL.DalUserData.QrInvoice.Insert(row);
                    }

                    //im Hintergrund an Drucker senden, wenn OK gedrückt wurde
                    if (dlgItems.SendToPrintOnly)
                    {
                        try
                        {
                            PrinterOutput printOutput = PrinterOutput.Printer;
                            new LLQRInvoice(listViewDataSet, listLabel1, new LLQrInvoiceDataModel(dlg.QrManager, act_number, act_name, due_date, due_period, dlgItems.QrItems, serie)).Print(printOutput);
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The finally block also runs after the early return when no lock is granted, so the list
        /// is refreshed in every case.
        /// </summary>
        public void AddNewInvoice()
        {
            try
            {
                if (!InvoiceEntryProtocol())
                {
                    return;
                }

                // Saves only when the dialog closes with OK; cancelling stores nothing.
                using (DlgSwissQRCodeInvoice dlg = new DlgSwissQRCodeInvoice())
                {
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        SaveQrInvoice(dlg);
                    }
                }
            }
            finally
            {
                InvoiceExitProtocol();
                RefreshList();
            }
        }

        public void EditInvoice()
        {
            try
            {
                if (!InvoiceEntryProtocol())
                {
                    return;
                }
                // Only the first selected row is edited, even when several are selected.
                if (listViewDataSet.SelectedItems.Count <= 0)
                {
                    MessageBox.Show(Strings.MsgSelectInvoices, Strings.QuestionTitleEditInvoice, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // The selected row object is handed to the dialog, and SaveQrInvoice then
                    // updates it by the Id the dialog holds.
                    using (DlgSwissQRCodeInvoice dlg = new DlgSwissQRCodeInvoice((QrInvoice)((OLVListItem)listViewDataSet.SelectedItems[0]).RowObject))
                    {
                        if (dlg.ShowDialog() == DialogResult.OK)
                        {
                            SaveQrInvoice(dlg, true);
                        }
                    }
                }
            }
            finally
            {
                InvoiceExitProtocol();
                RefreshList();
            }
        }

        /// <summary>
        /// Deletes every selected row by Id after one Yes/No confirmation, under the lock.
        /// </summary>
        public void DeleteInvoice()
        {
            try
            {
                if (!InvoiceEntryProtocol())
                {
                    return;
                }
                if (listViewDataSet.SelectedItems.Count <= 0)
                {
                    MessageBox.Show(Strings.MsgSelectInvoices, Strings.QuestionTitleDeleteInvoice, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    if (MessageBox.Show(Strings.QuestionDeleteInvoice, Strings.QuestionTitleDeleteInvoice, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Nothing is removed from the view inside the loop, so SelectedItems stays
                        // stable until RefreshList in finally.
                        foreach (OLVListItem item in listViewDataSet.SelectedItems)
                        {
                            Shared.DAL.DalUserData.QrInvoice.Delete(((QrInvoice)item.RowObject).Id);
                        }
                    }
                }
            }
            finally
            {
                InvoiceExitProtocol();
                RefreshList();
            }
        }

        /// <summary>
        /// Asks once, then passes each selected row object as it stands to Insert, one insert per
        /// selected row.
        /// </summary>
        public void DuplicateInvoice()
        {
            try
            {
                if (!InvoiceEntryProtocol())
                {
                    return;
                }
                if (listViewDataSet.SelectedItems.Count <= 0)
                {
                    MessageBox.Show(Strings.MsgSelectInvoices, Strings.QuestionTitleDuplicateInvoice, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    if (MessageBox.Show(Strings.QuestionDuplicateInvoice, Strings.QuestionTitleDuplicateInvoice, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        foreach (OLVListItem item in listViewDataSet.SelectedItems)
                        {
                            Shared.DAL.DalUserData.QrInvoice.Insert((QrInvoice)item.RowObject);
                        }
                    }
                }
            }
            finally
            {
                InvoiceExitProtocol();
                RefreshList();
            }
        }

        /// <summary>
        /// Entry point for all commands from the menu, the Delete key and item activation; unknown
        /// commands do nothing.
        /// </summary>
        public void HandleCommand(string strCommand)
        {
            // evtl. Refreshscreen durchführen, da sonst der rote Kreis drüber bleibt
            Application.DoEvents();

            // Each case runs its own lock, dialog and refresh sequence, so commands queued through
            // BeginInvoke run one after another.
            switch (strCommand)
            {
                case "NEW":
                    AddNewInvoice();
                    break;

                case "EDIT":
                    EditInvoice();
                    break;

                case "DELETE":
                    DeleteInvoice();
                    break;

                case "DUPLICATE":
                    DuplicateInvoice();
                    break;

                default:
                    break;
            }
        }

        #endregion QrInvoice
    }
}
