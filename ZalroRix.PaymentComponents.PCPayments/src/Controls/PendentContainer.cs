using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls.NavigationPane;
using ZalroRix.Shared.Printing;

namespace ZalroRix.PaymentComponents.PCPayments.Controls
{
    /// <summary>
    /// The pending payments: the list, the history of the selected beneficiary below it, the
    /// toolbar and the menus the main window takes over. Item tags are the commands of
    /// PendentListPanel.HandleCommand; the direct debit (LSV) items start the collection program,
    /// send an LSV file and fetch the bank's LSV feedback.
    /// </summary>
    public class PendentContainer : UserControl
    {
        private PendentListPanel pendentListPanel1;
        private MTSplitter mtSplitter1;
        private PendentHistoryPanel pendentHistoryPanel1;
        private ToolStrip toolStrip1;
        private MenuStrip menuStrip1;
        private ToolStripSplitButton TPRINT;
        private ToolStripMenuItem TPRINTER, TPREVIEW, TPDF, THTML;
        private readonly BackgroundWorker bwLsvUpload = new BackgroundWorker();
        private readonly BackgroundWorker bwLsvFeedbackDownload = new BackgroundWorker();
        private Process inkassoProcess;

        public event PaymentViewPendingChanged PendingChanged;
        public event PaymentViewBonjourState BonjourState;

        public PendentContainer()
        {
            InitializeComponent();
            LLFunctions.HandleListLabelDesignerAccess(TPRINT.DropDownItems, false);
            LLFunctions.HandlePrintTool(null, "IxsaTro", "PendingPaymentsPrintTool", TPRINT, TPRINTER, TPREVIEW, TPDF, THTML);
            bwLsvUpload.DoWork += Lsv.OnLsvUploadDoWork;
            bwLsvUpload.RunWorkerCompleted += Lsv.OnLsvUploadCompleted;
            bwLsvFeedbackDownload.DoWork += Lsv.OnLsvFeedbackDownloadDoWork;
            bwLsvFeedbackDownload.RunWorkerCompleted += Lsv.OnLsvFeedbackDownloadCompleted;
        }

        public PendentListPanel PendentListPanel => pendentListPanel1;

        public void RefreshList(Guid paymentId)
        {
            pendentListPanel1.RefreshList(paymentId);
        }

        public void ReloadComponent()
        {
            pendentListPanel1.RefreshList();
        }

        public void F8Pressed()
        {
            pendentListPanel1.F8Pressed();
        }

        public void AddNewPayment(Guid beneficiaryID)
        {
            pendentListPanel1.AddNewPayment(beneficiaryID);
        }

        /// <summary>
        /// The program may close only once the collection program started from here has ended.
        /// </summary>
        public bool ApplicationCloseSignal()
        {
            if (inkassoProcess != null && !inkassoProcess.HasExited)
            {
                MessageBox.Show(this, "Bitte beenden Sie zuerst das Inkasso-Programm.", UserContext.Instance.MainWindowTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Starts the collection (LSV) program for the current mandator.
        /// </summary>
        public void OnStartInkasso(object sender, EventArgs e)
        {
            if (inkassoProcess != null && !inkassoProcess.HasExited)
                return;
            inkassoProcess = Lsv.OnStartInkassoApp();
        }

        private void OnUploadLsv(object sender, EventArgs e)
        {
            if (!bwLsvUpload.IsBusy)
                Lsv.OnUploadLsvData(ParentForm?.Handle ?? Handle, bwLsvUpload);
        }

        private void OnDownloadLsvFeedback(object sender, EventArgs e)
        {
            if (!bwLsvFeedbackDownload.IsBusy)
                Lsv.OnDownloadLsvFeedback(ParentForm?.Handle ?? Handle, bwLsvFeedbackDownload);
        }

        public ToolStrip GetToolStrip()
        {
            return toolStrip1;
        }

        public void RemoveAllToolStrips(ToolStripPanel panel)
        {
            panel.Controls.Remove(toolStrip1);
        }

        public void RestoreMenuItem(ToolStripItem item)
        {
            menuStrip1.Items.Add(item);
        }

        public int GetMenuStripItemCount()
        {
            return menuStrip1.Items.Count;
        }

        public ToolStripMenuItem GetMenuStripItem(int nIndex)
        {
            if (nIndex < menuStrip1.Items.Count)
                return (ToolStripMenuItem)menuStrip1.Items[nIndex];
            return null;
        }

        /// <summary>
        /// Every item with a command tag runs that command on the list, after the click has ended.
        /// </summary>
        private void OnItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag == null || e.ClickedItem == TPRINT || e.ClickedItem is ToolStripDropDownItem dropDown && dropDown.HasDropDownItems)
                return;
            string command = e.ClickedItem.Tag.ToString();
            if (command.Length == 0)
                return;
            LLFunctions.HandlePrintTool(command, "IxsaTro", "PendingPaymentsPrintTool", TPRINT, TPRINTER, TPREVIEW, TPDF, THTML);
            BeginInvoke(new PendentListPanel.HandleCommandDelegate(pendentListPanel1.HandleCommand), command);
        }

        private void OnDropDownOpening(object sender, EventArgs e)
        {
            pendentListPanel1.HandleDropDownOpening(((ToolStripDropDownItem)sender).DropDownItems);
        }

        private void TPRINT_ButtonClick(object sender, EventArgs e)
        {
            if (TPRINT.Tag == null || TPRINT.Tag.ToString() == string.Empty)
                TPRINT.Tag = "PRINTER";
            BeginInvoke(new PendentListPanel.HandleCommandDelegate(pendentListPanel1.HandleCommand), TPRINT.Tag.ToString());
        }

        private void pendentListPanel1_PendingChanged(int count, decimal amount, int selCount, decimal selAmount)
        {
            PendingChanged?.Invoke(count, amount, selCount, selAmount);
        }

        private void pendentListPanel1_SelectionChanged(string benAccount, string beneficiaryAddress1)
        {
            pendentHistoryPanel1.RefreshHistory(benAccount, beneficiaryAddress1);
        }

        private void pendentListPanel1_BonjourState(Sellaza.BonjourConnector.DeviceListener.enumConnectionState state)
        {
            BonjourState?.Invoke(state);
        }

        private void PendentContainer_Paint(object sender, PaintEventArgs e)
        {
            if (UserContext.Instance.NavigateBar != null)
            {
                mtSplitter1.SplitterLightColor = ((NavigateBar)UserContext.Instance.NavigateBar).NavigateBarColorTable.SeparatorLight;
                mtSplitter1.SplitterDarkColor = ((NavigateBar)UserContext.Instance.NavigateBar).NavigateBarColorTable.SeparatorDark;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                bwLsvUpload.Dispose();
                bwLsvFeedbackDownload.Dispose();
            }
            base.Dispose(disposing);
        }

        private ToolStripMenuItem PrintMenu(out ToolStripMenuItem printer, out ToolStripMenuItem preview, out ToolStripMenuItem pdf, out ToolStripMenuItem html)
        {
            ToolStripMenuItem menu = ToolItems.Menu("Drucken", Images.printer, null,
                printer = ToolItems.Menu("Drucker", Images.printer, "PRINTER"),
                preview = ToolItems.Menu("Druckvorschau", Images.druckvorschau, "PREVIEW"),
                new ToolStripSeparator(),
                pdf = ToolItems.Menu("PDF erstellen", null, "PDF"),
                html = ToolItems.Menu("HTML erstellen", null, "HTML"),
                new ToolStripSeparator { Tag = "LLDESIGNEROPTION" },
                ToolItems.Menu("Druckvorlage gestalten", null, "LLDESIGNEROPTION"));
            return menu;
        }

        private ToolStripItem[] NewPaymentItems()
        {
            return new ToolStripItem[]
            {
                ToolItems.Menu("Zahlungsassistent...", Images.wizard, "NEW"),
                ToolItems.Menu("Einzahlungsschein lesen (F8)...", Images.paypen_16x16, "OCR"),
                new ToolStripSeparator(),
                ToolItems.Menu("QR-Rechnung", Images.Icon_QR_Code_16x16, "QRR"),
                ToolItems.Menu("Oranger Einzahlungsschein (ESR)", Images.PaymentTypeESR16, "ESR"),
                ToolItems.Menu("Roter Einzahlungsschein (ES)", Images.PaymentTypeES16, "ES"),
                ToolItems.Menu("Bankzahlung Inland", Images.PaymentTypeBC16, "BC"),
                ToolItems.Menu("Kontoübertrag", Images.PaymentTypeIU16, "IU"),
                ToolItems.Menu("Auslandzahlung", Images.PaymentTypeFW16, "FW"),
                ToolItems.Menu("WIR-Zahlung mit Referenz", Images.PaymentTypeWIRESR16, "WIRESR"),
                ToolItems.Menu("WIR-Zahlung ohne Referenz", Images.PaymentTypeWIRDIR16, "WIRDIR")
            };
        }

        private ToolStripItem[] SortItems()
        {
            return new ToolStripItem[]
            {
                ToolItems.Menu("Begünstigter", null, "VIEW_BEG"),
                ToolItems.Menu("Ausführungsdatum", null, "VIEW_TERMIN"),
                ToolItems.Menu("Betrag", null, "VIEW_BETRAG"),
                ToolItems.Menu("Konto des Begünstigten", null, "VIEW_BEGKONTO"),
                ToolItems.Menu("Belastungskonto", null, "VIEW_LASTKONTO"),
                new ToolStripSeparator(),
                ToolItems.Menu("In Gruppen anzeigen", null, "VIEW_GROUPS")
            };
        }

        private void InitializeComponent()
        {
            pendentListPanel1 = new PendentListPanel { Dock = DockStyle.Fill, Name = "pendentListPanel1" };
            mtSplitter1 = new MTSplitter { Dock = DockStyle.Bottom, Name = "mtSplitter1", Height = 5 };
            pendentHistoryPanel1 = new PendentHistoryPanel { Dock = DockStyle.Bottom, Name = "pendentHistoryPanel1", Height = 200 };

            TPRINT = new ToolStripSplitButton("Drucken", Images.printer) { Name = "TPRINT", Tag = string.Empty };
            TPRINT.DropDownItems.AddRange(new ToolStripItem[]
            {
                TPRINTER = ToolItems.Menu("Drucker", Images.printer, "PRINTER"),
                TPREVIEW = ToolItems.Menu("Druckvorschau", Images.druckvorschau, "PREVIEW"),
                new ToolStripSeparator(),
                TPDF = ToolItems.Menu("PDF erstellen", null, "PDF"),
                THTML = ToolItems.Menu("HTML erstellen", null, "HTML"),
                new ToolStripSeparator { Tag = "LLDESIGNEROPTION" },
                ToolItems.Menu("Druckvorlage gestalten", null, "LLDESIGNEROPTION")
            });
            TPRINT.ButtonClick += TPRINT_ButtonClick;
            TPRINT.DropDownOpening += OnDropDownOpening;
            TPRINT.DropDownItemClicked += OnItemClicked;

            ToolStripDropDownButton newButton = ToolItems.DropDown("Neu", Images.page_add, NewPaymentItems());
            ToolStripDropDownButton exportButton = ToolItems.DropDown("Exportieren", Images.export,
                ToolItems.Menu("nach Excel", null, "EXCEL"), ToolItems.Menu("nach CSV", null, "CSV"));
            ToolStripDropDownButton viewButton = ToolItems.DropDown("Ansicht", Images.appl_view,
                ToolItems.Menu("Grosse Symbole", null, "VIEW_LARGE"),
                ToolItems.Menu("Kleine Symbole", null, "VIEW_SMALL"),
                ToolItems.Menu("Details", null, "VIEW_DETAILS"),
                new ToolStripSeparator(),
                ToolItems.Menu("Sortieren nach", null, null, SortItems()));
            toolStrip1 = new ToolStrip { Name = "toolStrip1", Stretch = true, Dock = DockStyle.None };
            toolStrip1.Items.AddRange(new ToolStripItem[]
            {
                newButton,
                ToolItems.Button("Bearbeiten", Images.page_edit, "EDIT"),
                ToolItems.Button("Löschen", Images.page_del, "DELETE"),
                ToolItems.Button("Visieren", Images.visumLarge, "SIGN"),
                ToolItems.Button("Übermitteln", Images.xfer.ToBitmap(), "TRANSFER"),
                ToolItems.Button("Archivieren", Images.page_white_database, "ARCHIVE"),
                ToolItems.Button("Filter", Images.filter, "FILTER"),
                TPRINT,
                exportButton,
                new ToolStripSeparator(),
                viewButton,
                ToolItems.Button("Protokoll herunterladen", Images.page_white_get, "DTAPROTOCOL")
            });
            ToolItems.WireMenus(new ToolStripItem[] { newButton, exportButton, viewButton }, OnDropDownOpening, OnItemClicked);
            toolStrip1.ItemClicked += OnItemClicked;

            ToolStripMenuItem lsvMenu = ToolItems.Menu("Lastschriften (LSV)", null, null,
                ToolItems.Menu("Inkasso-Programm starten", null, null),
                ToolItems.Menu("LSV-Datei senden...", Images.page_white_put, null),
                ToolItems.Menu("LSV-Rückmeldungen herunterladen", Images.page_white_get, null));
            lsvMenu.DropDownItems[0].Click += OnStartInkasso;
            lsvMenu.DropDownItems[1].Click += OnUploadLsv;
            lsvMenu.DropDownItems[2].Click += OnDownloadLsvFeedback;
            lsvMenu.Visible = UserContext.Instance.IsEnabled(Feature.DirectDebit);

            ToolStripMenuItem paymentsMenu = ToolItems.Menu("Zahlungen", null, "Pendent",
                ToolItems.Menu("Neu", Images.page_add, null, NewPaymentItems()),
                ToolItems.Menu("Bearbeiten", Images.page_edit, "EDIT"),
                ToolItems.Menu("Kopieren", Images.page_copy, "COPY"),
                ToolItems.Menu("Löschen", Images.page_del, "DELETE"),
                new ToolStripSeparator(),
                ToolItems.Menu("Visieren", Images.visumLarge, "SIGN"),
                ToolItems.Menu("Übermitteln", Images.xfer.ToBitmap(), "TRANSFER"),
                ToolItems.Menu("Zahlungsdatei übermitteln...", Images.page_white_put, "EXTERNTRANSFER"),
                ToolItems.Menu("Protokoll herunterladen", Images.page_white_get, "DTAPROTOCOL"),
                ToolItems.Menu("Übermittlungsprotokolle", null, "PROTOCOL"),
                ToolItems.Menu("Archivieren", Images.page_white_database, "ARCHIVE"),
                new ToolStripSeparator(),
                ToolItems.Menu("Dauerauftrag erstellen", Images.AktiveDA, "GENERATESO"),
                ToolItems.Menu("E-Rechnungen", Images.ebill_icon_g, "EBPP"),
                ToolItems.Menu("Adressen strukturieren", null, "NormalizeAddress"),
                ToolItems.Menu("Filter", Images.filter, "FILTER"),
                ToolItems.Menu("Statistik", null, "STATISTICS"),
                new ToolStripSeparator(),
                PrintMenu(out _, out _, out _, out _),
                ToolItems.Menu("Exportieren", Images.export, null,
                    ToolItems.Menu("nach Excel", null, "EXCEL"), ToolItems.Menu("nach CSV", null, "CSV")),
                lsvMenu);
            ToolStripMenuItem viewMenu = ToolItems.Menu("Ansicht", null, "Pendent",
                ToolItems.Menu("Grosse Symbole", null, "VIEW_LARGE"),
                ToolItems.Menu("Kleine Symbole", null, "VIEW_SMALL"),
                ToolItems.Menu("Liste", null, "VIEW_LIST"),
                ToolItems.Menu("Details", null, "VIEW_DETAILS"),
                new ToolStripSeparator(),
                ToolItems.Menu("Sortieren nach", null, null, SortItems()),
                new ToolStripSeparator(),
                ToolItems.Menu("Aktualisieren", Images.refresh16, "VIEW_REFRESH"));
            ToolItems.WireMenus(new[] { paymentsMenu, viewMenu }, OnDropDownOpening, OnItemClicked);
            menuStrip1 = new MenuStrip { Name = "menuStrip1", Tag = "Pendent", Visible = false };
            menuStrip1.Items.AddRange(new ToolStripItem[] { paymentsMenu, viewMenu });

            pendentListPanel1.PendingChanged += pendentListPanel1_PendingChanged;
            pendentListPanel1.SelectionChanged += pendentListPanel1_SelectionChanged;
            pendentListPanel1.BonjourState += pendentListPanel1_BonjourState;
            pendentHistoryPanel1.F8Pressed += F8Pressed;

            SuspendLayout();
            Controls.Add(pendentListPanel1);
            Controls.Add(mtSplitter1);
            Controls.Add(pendentHistoryPanel1);
            Controls.Add(menuStrip1);
            Name = "PendentContainer";
            Size = new Size(800, 600);
            Paint += PendentContainer_Paint;
            ResumeLayout(false);
        }
    }

    /// <summary>
    /// Builds the tool strip and menu items of the payment containers; the tag of an item is the
    /// command it sends to its list.
    /// </summary>
    internal static class ToolItems
    {
        public static ToolStripMenuItem Menu(string text, Image image, string tag, params ToolStripItem[] children)
        {
            var item = new ToolStripMenuItem(text, image) { Tag = tag };
            item.DropDownItems.AddRange(children);
            return item;
        }

        public static ToolStripButton Button(string text, Image image, string tag)
        {
            return new ToolStripButton(text, image) { Tag = tag, ToolTipText = text };
        }

        public static ToolStripDropDownButton DropDown(string text, Image image, params ToolStripItem[] children)
        {
            var button = new ToolStripDropDownButton(text, image);
            button.DropDownItems.AddRange(children);
            return button;
        }

        /// <summary>
        /// Every drop-down below the menus asks the list for its check marks when it opens and sends
        /// the command of a clicked item.
        /// </summary>
        public static void WireMenus(ToolStripItem[] items, EventHandler opening, ToolStripItemClickedEventHandler clicked)
        {
            foreach (ToolStripItem item in items)
            {
                if (item is ToolStripDropDownItem dropDown && dropDown.HasDropDownItems)
                {
                    dropDown.DropDownOpening += opening;
                    dropDown.DropDownItemClicked += clicked;
                    ToolStripItem[] children = new ToolStripItem[dropDown.DropDownItems.Count];
                    dropDown.DropDownItems.CopyTo(children, 0);
                    WireMenus(children, opening, clicked);
                }
            }
        }
    }
}
