using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls.NavigationPane;
using ZalroRix.Shared.Printing;

namespace ZalroRix.PaymentComponents.PCPayments.Controls
{
    /// <summary>
    /// The standing orders (the active or the inactive ones): the list, the payments generated from
    /// the selected order below it, the toolbar and the menus the main window takes over. Item tags
    /// are the commands of StandingOrderList.HandleCommand.
    /// </summary>
    public class StandingOrdersContainer : UserControl
    {
        private StandingOrderList standingOrderList1;
        private MTSplitter mtSplitter1;
        private GeneratedPaymentPanel generatedPaymentPanel1;
        private ToolStrip toolStrip1;
        private MenuStrip menuStrip1;
        private ToolStripSplitButton TPRINT;
        private ToolStripMenuItem TPRINTER, TPREVIEW, TPDF, THTML;

        public StandingOrdersContainer()
        {
            InitializeComponent();
            LLFunctions.HandleListLabelDesignerAccess(TPRINT.DropDownItems, false);
            LLFunctions.HandlePrintTool(null, "IxsaTro", "StandingOrdersPrintTool", TPRINT, TPRINTER, TPREVIEW, TPDF, THTML);
        }

        /// <summary>True while the active orders are shown, false for the inactive ones.</summary>
        public bool IsActiveList
        {
            get { return standingOrderList1.IsActiveList; }
            set { standingOrderList1.IsActiveList = value; }
        }

        public StandingOrderList StandingOrderListPanel => standingOrderList1;

        public GeneratedPaymentPanel GeneratedPaymentPanel => generatedPaymentPanel1;

        public void RefreshList(Guid standingOrderId)
        {
            standingOrderList1.RefreshList(standingOrderId);
        }

        public void F8Pressed()
        {
            standingOrderList1.F8Pressed();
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

        private void OnItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag == null || e.ClickedItem == TPRINT || e.ClickedItem is ToolStripDropDownItem dropDown && dropDown.HasDropDownItems)
                return;
            string command = e.ClickedItem.Tag.ToString();
            if (command.Length == 0)
                return;
            LLFunctions.HandlePrintTool(command, "IxsaTro", "StandingOrdersPrintTool", TPRINT, TPRINTER, TPREVIEW, TPDF, THTML);
            BeginInvoke(new StandingOrderList.HandleCommandDelegate(standingOrderList1.HandleCommand), command);
        }

        private void OnDropDownOpening(object sender, EventArgs e)
        {
            standingOrderList1.HandleDropDownOpening(((ToolStripDropDownItem)sender).DropDownItems);
        }

        private void TPRINT_ButtonClick(object sender, EventArgs e)
        {
            if (TPRINT.Tag == null || TPRINT.Tag.ToString() == string.Empty)
                TPRINT.Tag = "PRINTER";
            BeginInvoke(new StandingOrderList.HandleCommandDelegate(standingOrderList1.HandleCommand), TPRINT.Tag.ToString());
        }

        /// <summary>
        /// The generated payments follow the selected standing order.
        /// </summary>
        private void standingOrderList1_PendingChanged(int count, decimal amount, int selCount, decimal selAmount)
        {
            Guid standingOrderId = selCount > 0 ? standingOrderList1.SelectedStandingOrder?.Id ?? Guid.Empty : Guid.Empty;
            generatedPaymentPanel1.RefreshHistory(standingOrderId);
        }

        private void StandingOrdersContainer_Paint(object sender, PaintEventArgs e)
        {
            if (UserContext.Instance.NavigateBar != null)
            {
                mtSplitter1.SplitterLightColor = ((NavigateBar)UserContext.Instance.NavigateBar).NavigateBarColorTable.SeparatorLight;
                mtSplitter1.SplitterDarkColor = ((NavigateBar)UserContext.Instance.NavigateBar).NavigateBarColorTable.SeparatorDark;
            }
        }

        private static ToolStripItem[] NewItems()
        {
            return new ToolStripItem[]
            {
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

        private static ToolStripItem[] SortItems()
        {
            return new ToolStripItem[]
            {
                ToolItems.Menu("Begünstigter", null, "VIEW_BEG"),
                ToolItems.Menu("Betrag", null, "VIEW_BETRAG"),
                ToolItems.Menu("Konto des Begünstigten", null, "VIEW_BEGKONTO"),
                ToolItems.Menu("Belastungskonto", null, "VIEW_LASTKONTO"),
                new ToolStripSeparator(),
                ToolItems.Menu("In Gruppen anzeigen", null, "VIEW_GROUPS")
            };
        }

        private void InitializeComponent()
        {
            standingOrderList1 = new StandingOrderList { Dock = DockStyle.Fill, Name = "standingOrderList1" };
            mtSplitter1 = new MTSplitter { Dock = DockStyle.Bottom, Name = "mtSplitter1", Height = 5 };
            generatedPaymentPanel1 = new GeneratedPaymentPanel { Dock = DockStyle.Bottom, Name = "generatedPaymentPanel1", Height = 200 };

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

            ToolStripDropDownButton newButton = ToolItems.DropDown("Neu", Images.page_add, NewItems());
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
                ToolItems.Button("Aktivieren/Deaktivieren", Images.toggleState, "SWITCHINACTIVATE"),
                ToolItems.Button("Fällige Zahlungen erstellen", Images.zahlungen_bereitstellen, "CreatePendingPayments"),
                ToolItems.Button("Filter", Images.filter, "FILTER"),
                TPRINT,
                exportButton,
                new ToolStripSeparator(),
                viewButton
            });
            ToolItems.WireMenus(new ToolStripItem[] { newButton, exportButton, viewButton }, OnDropDownOpening, OnItemClicked);
            toolStrip1.ItemClicked += OnItemClicked;

            ToolStripMenuItem ordersMenu = ToolItems.Menu("Daueraufträge", null, "StandingOrder",
                ToolItems.Menu("Neu", Images.page_add, null, NewItems()),
                ToolItems.Menu("Bearbeiten", Images.page_edit, "EDIT"),
                ToolItems.Menu("Kopieren", Images.page_copy, "COPY"),
                ToolItems.Menu("Löschen", Images.page_del, "DELETE"),
                new ToolStripSeparator(),
                ToolItems.Menu("Visieren", Images.visumLarge, "SIGN"),
                ToolItems.Menu("Aktivieren/Deaktivieren", Images.toggleState, "SWITCHINACTIVATE"),
                ToolItems.Menu("Fällige Zahlungen erstellen", Images.zahlungen_bereitstellen, "CreatePendingPayments"),
                ToolItems.Menu("Erstellte pendente Zahlungen löschen", null, "DeletePendingPayments"),
                ToolItems.Menu("Protokoll herunterladen", Images.page_white_get, "DTAPROTOCOL"),
                ToolItems.Menu("E-Rechnungen", Images.ebill_icon_g, "EBPP"),
                ToolItems.Menu("Filter", Images.filter, "FILTER"),
                ToolItems.Menu("Statistik", null, "STATISTICS"),
                new ToolStripSeparator(),
                ToolItems.Menu("Drucken", Images.printer, null,
                    ToolItems.Menu("Drucker", Images.printer, "PRINTER"),
                    ToolItems.Menu("Druckvorschau", Images.druckvorschau, "PREVIEW"),
                    new ToolStripSeparator(),
                    ToolItems.Menu("PDF erstellen", null, "PDF"),
                    ToolItems.Menu("HTML erstellen", null, "HTML"),
                    new ToolStripSeparator { Tag = "LLDESIGNEROPTION" },
                    ToolItems.Menu("Druckvorlage gestalten", null, "LLDESIGNEROPTION")),
                ToolItems.Menu("Exportieren", Images.export, null,
                    ToolItems.Menu("nach Excel", null, "EXCEL"), ToolItems.Menu("nach CSV", null, "CSV")));
            ToolStripMenuItem viewMenu = ToolItems.Menu("Ansicht", null, "StandingOrder",
                ToolItems.Menu("Grosse Symbole", null, "VIEW_LARGE"),
                ToolItems.Menu("Kleine Symbole", null, "VIEW_SMALL"),
                ToolItems.Menu("Liste", null, "VIEW_LIST"),
                ToolItems.Menu("Details", null, "VIEW_DETAILS"),
                new ToolStripSeparator(),
                ToolItems.Menu("Sortieren nach", null, null, SortItems()),
                new ToolStripSeparator(),
                ToolItems.Menu("Aktualisieren", Images.refresh16, "VIEW_REFRESH"));
            ToolItems.WireMenus(new[] { ordersMenu, viewMenu }, OnDropDownOpening, OnItemClicked);
            menuStrip1 = new MenuStrip { Name = "menuStrip1", Tag = "StandingOrder", Visible = false };
            menuStrip1.Items.AddRange(new ToolStripItem[] { ordersMenu, viewMenu });

            standingOrderList1.PendingChanged += standingOrderList1_PendingChanged;
            generatedPaymentPanel1.F8Pressed += F8Pressed;

            SuspendLayout();
            Controls.Add(standingOrderList1);
            Controls.Add(mtSplitter1);
            Controls.Add(generatedPaymentPanel1);
            Controls.Add(menuStrip1);
            Name = "StandingOrdersContainer";
            Size = new Size(800, 600);
            Paint += StandingOrdersContainer_Paint;
            ResumeLayout(false);
        }
    }
}
