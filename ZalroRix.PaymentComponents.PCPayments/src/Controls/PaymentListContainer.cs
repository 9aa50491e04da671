/*
 * A user control that hosts a payment list panel and a details panel split by a splitter, plus a
 * menu strip and a toolbar that drive both. Each menu and toolbar item carries a command string in
 * its Tag. The click handlers forward that string to the list panel's HandleCommand, posted with
 * BeginInvoke. Opening a menu lets the list panel set check marks and enables edit and delete from
 * its selection count. The host can take the menu items and toolbar out or put them back. The
 * splitter is set up only once the static EventCenter reports that the main form has opened.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls.NavigationPane;
using ZalroRix.Shared.Printing;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace ZalroRix.PaymentComponents.PCPayments.Controls
{
    public class PaymentListContainer : UserControl
    {
        private System.ComponentModel.IContainer components;
        private PaymentListPanel paymentListPanel1;
        private MTSplitter mtSplitter1;
        private PaymentListItemPanel paymentListItemPanel1;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem menu;
        private ToolStripMenuItem menuNEW;
        private ToolStripMenuItem menuEDIT;
        private ToolStripMenuItem menuDELETE;
        private ToolStripMenuItem ansichtToolStripMenuItem;
        private ToolStripMenuItem MVIEW_REFRESH;
        private ToolStripMenuItem MVIEW_LARGE;
        private ToolStripMenuItem MVIEW_LIST;
        private ToolStripMenuItem MVIEW_DETAILS;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem toolStripMenuItem9;
        private ToolStripMenuItem toolStripMenuItem10;
        private ToolStripMenuItem toolStripMenuItem11;
        private ToolStripMenuItem toolStripMenuItem12;
        private ToolStripMenuItem toolStripMenuItem13;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton2;
        private ToolStripButton toolStripButton3;
        private ToolStripSplitButton TPRINT;
        private ToolStripMenuItem TPRINTER;
        private ToolStripMenuItem TPREVIEW;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem TPDF;
        private ToolStripMenuItem THTML;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem druckvolagenGestaltenToolStripMenuItem;
        private ToolStripButton TPREPARE;
        private ToolStrip toolStrip1;
        private ToolStripMenuItem MVIEW_SMALL;

        /// <summary>
        /// Returns the same strip as GetToolStrip.
        /// </summary>
        public ToolStrip Toolbar => toolStrip1;

        /// <summary>
        /// ctor
        /// </summary>
        public PaymentListContainer()
        {
            InitializeComponent();

            // Must run after InitializeComponent, which sets both of these links to null.
            this.paymentListPanel1.PaymentContainer = this;
            this.paymentListPanel1.DetailsPanel = this.paymentListItemPanel1;

            // After the details panel fills in an item, the list panel updates its selected entry
            // to match.
            this.paymentListItemPanel1.PaymentListItemPopulated += this.paymentListItemPanel1_PaymentListItemPopulated;

            // This is a static event, so the subscription outlives the control unless Dispose
            // removes it.
            ZalroRix.Shared.Core.EventCenter.MainFormOpened += new Shared.Core.EventCenter.MainFormOpenedHandler(this.EventCenter_MainFormOpened);

            LLFunctions.HandleListLabelDesignerAccess(this.TPRINT.DropDownItems, false);

            // The first call passes a null tag. Later clicks pass the clicked item's tag with the
            // same arguments.
            LLFunctions.HandlePrintTool(null, "IxsaTro", "PaymentListPrintTool", this.TPRINT, this.TPRINTER, this.TPREVIEW, this.TPDF, this.THTML);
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
            // Returns null for an index at or past the end. The cast holds for the two designer
            // items at indexes 0 and 1, which are both menu items.
            if(nIndex < menuStrip1.Items.Count)
            {
                return (ToolStripMenuItem)menuStrip1.Items[nIndex];
            }
            return null;
        }

        public ToolStrip GetToolStrip()
        {
            return toolStrip1;
        }

        /// <summary>
        /// Removes only toolStrip1, whatever else the panel holds.
        /// </summary>
        public void RemoveAllToolStrips(ToolStripPanel panel)
        {
            panel.Controls.Remove(toolStrip1);
        }

        public void RefreshList(Guid guid)
        {
            this.paymentListPanel1.RefreshList(guid);
        }

        private void paymentListItemPanel1_PaymentListItemPopulated()
        {
            this.paymentListPanel1.UpdateSelectedItem();
        }

        private void EventCenter_MainFormOpened(Size sz)
        {
            // The splitter is set up with the main form's height, so it waits until that form has
            // opened.
            this.mtSplitter1.InitSplitter(this, "PCPayments", "PaymentListSplitter", sz.Height);
        }

        private void TPRINT_DropDownOpening(object sender, EventArgs e)
        {
            ToolStripDropDownItem itemPrinter = (ToolStripDropDownItem)sender;

            // The icons are reassigned each time the drop-down opens.
            TPDF.Image = Utilities.GetStandardIcon("pdf");
            THTML.Image = Utilities.GetStandardIcon("html");
        }

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if(e.ClickedItem.Tag != null)
            {
                HandleCommand(e.ClickedItem.Tag.ToString());
            }
        }

        private void OnDropDownOpening(object sender, EventArgs e)
        {
            ToolStripDropDownItem pItem = (ToolStripDropDownItem)sender;
            HandleChecks(pItem.DropDownItems);
            HandleEnables(pItem.DropDownItems);
        }

        private void OnDropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag != null)
            {
                // toolStrip1.ItemClicked also routes here. Its designer Tag is an empty string,
                // not null, so it gets past the check above. This test skips it because
                // TPRINT_ButtonClick already handles that click.
                if (e.ClickedItem != this.TPRINT)
                {
                    LLFunctions.HandlePrintTool(e.ClickedItem.Tag, "IxsaTro", "PaymentListPrintTool", this.TPRINT, this.TPRINTER, this.TPREVIEW, this.TPDF, this.THTML);
                    HandleCommand(e.ClickedItem.Tag.ToString());
                }
            }
        }

        private void HandleCommand(String command)
        {
            // Posting the command runs it on the UI thread after the current click or menu-close
            // event has finished, not inside it.
            this.BeginInvoke(new PaymentListPanel.HandleCommandDelegate(this.paymentListPanel1.HandleCommand), new object[] { command });
        }

        private void HandleChecks(ToolStripItemCollection items)
        {
            this.paymentListPanel1.HandleChecks(items);
        }

        private void HandleEnables(ToolStripItemCollection items)
        {
            this.paymentListPanel1.HandleEnables(items);
        }

        private void TPRINT_ButtonClick(object sender, EventArgs e)
        {
            // The designer sets Tag to an empty string. The first button click therefore stores
            // PRINTER and reuses it on later clicks unless something changes the Tag.
            if (this.TPRINT.Tag == null || this.TPRINT.Tag.ToString() == String.Empty)
            {
                this.TPRINT.Tag = "PRINTER";
            }
            HandleCommand(this.TPRINT.Tag.ToString());
        }

        private void menu_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag != null)
            {
                HandleCommand(e.ClickedItem.Tag.ToString());
            }
        }

        private void menu_DropDownOpening(object sender, EventArgs e)
        {
            ToolStripDropDownItem pItem = (ToolStripDropDownItem)sender;
            ToolStripItemCollection lstItems = pItem.DropDownItems;

            HandleChecks(lstItems);

            // Only edit and delete depend on the selection. With a SelectedCount of 0 both are
            // disabled. This handler also runs when the view and sort menus open.
            this.menuEDIT.Enabled = this.paymentListPanel1.SelectedCount > 0 ? true : false;
            this.menuDELETE.Enabled = this.paymentListPanel1.SelectedCount > 0 ? true : false;
        }

        /// <SUMMARY>
        /// Ressourcen bereinigen.
        /// </SUMMARY>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }

                if (disposing)
                {
                    // Unsubscribing from the static event stops EventCenter from holding a
                    // reference to this disposed control and calling into it.
                    Shared.Core.EventCenter.MainFormOpened -= new Shared.Core.EventCenter.MainFormOpenedHandler(this.EventCenter_MainFormOpened);
                }
            }
            base.Dispose(disposing);

        }

        #region Vom Komponenten-Designer generierter Code

        /// <SUMMARY>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </SUMMARY>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PaymentListContainer));
            this.menuStrip1 = new MenuStrip();
            this.menu = new ToolStripMenuItem();
            this.menuNEW = new ToolStripMenuItem();
            this.menuEDIT = new ToolStripMenuItem();
            this.menuDELETE = new ToolStripMenuItem();
            this.ansichtToolStripMenuItem = new ToolStripMenuItem();
            this.MVIEW_LARGE = new ToolStripMenuItem();
            this.MVIEW_SMALL = new ToolStripMenuItem();
            this.MVIEW_LIST = new ToolStripMenuItem();
            this.MVIEW_DETAILS = new ToolStripMenuItem();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.toolStripMenuItem9 = new ToolStripMenuItem();
            this.toolStripMenuItem10 = new ToolStripMenuItem();
            this.toolStripMenuItem11 = new ToolStripMenuItem();
            this.toolStripMenuItem12 = new ToolStripMenuItem();
            this.toolStripMenuItem13 = new ToolStripMenuItem();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.MVIEW_REFRESH = new ToolStripMenuItem();
            this.mtSplitter1 = new MTSplitter();
            this.toolStripButton1 = new ToolStripButton();
            this.toolStripButton2 = new ToolStripButton();
            this.toolStripButton3 = new ToolStripButton();
            this.TPRINT = new ToolStripSplitButton();
            this.TPRINTER = new ToolStripMenuItem();
            this.TPREVIEW = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.TPDF = new ToolStripMenuItem();
            this.THTML = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.druckvolagenGestaltenToolStripMenuItem = new ToolStripMenuItem();
            this.TPREPARE = new ToolStripButton();
            this.toolStrip1 = new ToolStrip();
            this.paymentListPanel1 = new PaymentListPanel();
            this.paymentListItemPanel1 = new PaymentListItemPanel();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.menu,
            this.ansichtToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Tag = "PaymentList";
            // 
            // menu
            // 
            this.menu.DropDownItems.AddRange(new ToolStripItem[] {
            this.menuNEW,
            this.menuEDIT,
            this.menuDELETE});
            this.menu.Name = "menu";
            resources.ApplyResources(this.menu, "menu");
            this.menu.Tag = "PaymentList";
            this.menu.DropDownOpening += new EventHandler(this.menu_DropDownOpening);
            this.menu.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.menu_DropDownItemClicked);
            // 
            // menuNEW
            // 
            this.menuNEW.Image = Images.page_add;
            this.menuNEW.Name = "menuNEW";
            resources.ApplyResources(this.menuNEW, "menuNEW");
            this.menuNEW.Tag = "NEW";
            // 
            // menuEDIT
            // 
            this.menuEDIT.Image = Images.page_edit;
            this.menuEDIT.Name = "menuEDIT";
            resources.ApplyResources(this.menuEDIT, "menuEDIT");
            this.menuEDIT.Tag = "EDIT";
            // 
            // menuDELETE
            // 
            this.menuDELETE.Image = Images.page_del;
            this.menuDELETE.Name = "menuDELETE";
            resources.ApplyResources(this.menuDELETE, "menuDELETE");
            this.menuDELETE.Tag = "DELETE";
            // 
            // ansichtToolStripMenuItem
            // 
            this.ansichtToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.MVIEW_LARGE,
            this.MVIEW_SMALL,
            this.MVIEW_LIST,
            this.MVIEW_DETAILS,
            this.toolStripSeparator5,
            this.toolStripMenuItem9,
            this.toolStripSeparator6,
            this.MVIEW_REFRESH});
            this.ansichtToolStripMenuItem.Name = "ansichtToolStripMenuItem";
            resources.ApplyResources(this.ansichtToolStripMenuItem, "ansichtToolStripMenuItem");
            this.ansichtToolStripMenuItem.Tag = "PaymentList";
            this.ansichtToolStripMenuItem.DropDownOpening += new EventHandler(this.menu_DropDownOpening);
            this.ansichtToolStripMenuItem.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.menu_DropDownItemClicked);
            // 
            // MVIEW_LARGE
            // 
            this.MVIEW_LARGE.Name = "MVIEW_LARGE";
            resources.ApplyResources(this.MVIEW_LARGE, "MVIEW_LARGE");
            this.MVIEW_LARGE.Tag = "VIEW_LARGE";
            // 
            // MVIEW_SMALL
            // 
            this.MVIEW_SMALL.Name = "MVIEW_SMALL";
            resources.ApplyResources(this.MVIEW_SMALL, "MVIEW_SMALL");
            this.MVIEW_SMALL.Tag = "VIEW_SMALL";
            // 
            // MVIEW_LIST
            // 
            this.MVIEW_LIST.CheckOnClick = true;
            this.MVIEW_LIST.Name = "MVIEW_LIST";
            resources.ApplyResources(this.MVIEW_LIST, "MVIEW_LIST");
            this.MVIEW_LIST.Tag = "VIEW_LIST";
            // 
            // MVIEW_DETAILS
            // 
            this.MVIEW_DETAILS.CheckOnClick = true;
            this.MVIEW_DETAILS.Name = "MVIEW_DETAILS";
            resources.ApplyResources(this.MVIEW_DETAILS, "MVIEW_DETAILS");
            this.MVIEW_DETAILS.Tag = "VIEW_DETAILS";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolStripMenuItem10,
            this.toolStripMenuItem11,
            this.toolStripMenuItem12,
            this.toolStripMenuItem13});
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            resources.ApplyResources(this.toolStripMenuItem9, "toolStripMenuItem9");
            this.toolStripMenuItem9.DropDownOpening += new EventHandler(this.menu_DropDownOpening);
            this.toolStripMenuItem9.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.menu_DropDownItemClicked);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            resources.ApplyResources(this.toolStripMenuItem10, "toolStripMenuItem10");
            this.toolStripMenuItem10.Tag = "SORT_NAME";
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            resources.ApplyResources(this.toolStripMenuItem11, "toolStripMenuItem11");
            this.toolStripMenuItem11.Tag = "SORT_COUNT";
            // 
            // toolStripMenuItem12
            // 
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            resources.ApplyResources(this.toolStripMenuItem12, "toolStripMenuItem12");
            this.toolStripMenuItem12.Tag = "SORT_AMOUNT";
            // 
            // toolStripMenuItem13
            // 
            this.toolStripMenuItem13.Name = "toolStripMenuItem13";
            resources.ApplyResources(this.toolStripMenuItem13, "toolStripMenuItem13");
            this.toolStripMenuItem13.Tag = "SORT_DESCRIPTION";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // MVIEW_REFRESH
            // 
            this.MVIEW_REFRESH.Image = Images.refresh16;
            this.MVIEW_REFRESH.Name = "MVIEW_REFRESH";
            resources.ApplyResources(this.MVIEW_REFRESH, "MVIEW_REFRESH");
            this.MVIEW_REFRESH.Tag = "VIEW_REFRESH";
            // 
            // mtSplitter1
            // 
            this.mtSplitter1.Cursor = System.Windows.Forms.Cursors.SizeNS;
            resources.ApplyResources(this.mtSplitter1, "mtSplitter1");
            this.mtSplitter1.DrawBorder = false;
            this.mtSplitter1.Name = "mtSplitter1";
            this.mtSplitter1.SplitterBorderColor = System.Drawing.Color.Transparent;
            this.mtSplitter1.SplitterDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.mtSplitter1.SplitterLightColor = System.Drawing.SystemColors.ButtonHighlight;
            this.mtSplitter1.SplitterPaintAngle = 90F;
            this.mtSplitter1.TabStop = false;
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Image = Images.page_add;
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Tag = "NEW";
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Image = Images.page_edit;
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Tag = "EDIT";
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.Image = Images.page_del;
            resources.ApplyResources(this.toolStripButton3, "toolStripButton3");
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Tag = "DELETE";
            // 
            // TPRINT
            // 
            this.TPRINT.DropDownItems.AddRange(new ToolStripItem[] {
            this.TPRINTER,
            this.TPREVIEW,
            this.toolStripSeparator3,
            this.TPDF,
            this.THTML,
            this.toolStripSeparator4,
            this.druckvolagenGestaltenToolStripMenuItem});
            this.TPRINT.Image = Images.printer;
            resources.ApplyResources(this.TPRINT, "TPRINT");
            this.TPRINT.Name = "TPRINT";
            this.TPRINT.Tag = "";
            this.TPRINT.ButtonClick += new EventHandler(this.TPRINT_ButtonClick);
            this.TPRINT.DropDownOpening += new EventHandler(this.TPRINT_DropDownOpening);
            this.TPRINT.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.OnDropDownItemClicked);
            // 
            // TPRINTER
            // 
            this.TPRINTER.Image = Images.printer;
            this.TPRINTER.Name = "TPRINTER";
            resources.ApplyResources(this.TPRINTER, "TPRINTER");
            this.TPRINTER.Tag = "PRINTER";
            // 
            // TPREVIEW
            // 
            this.TPREVIEW.Image = Images.druckvorschau;
            this.TPREVIEW.Name = "TPREVIEW";
            resources.ApplyResources(this.TPREVIEW, "TPREVIEW");
            this.TPREVIEW.Tag = "PREVIEW";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // TPDF
            // 
            this.TPDF.Name = "TPDF";
            resources.ApplyResources(this.TPDF, "TPDF");
            this.TPDF.Tag = "PDF";
            // 
            // THTML
            // 
            this.THTML.Name = "THTML";
            resources.ApplyResources(this.THTML, "THTML");
            this.THTML.Tag = "HTML";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            this.toolStripSeparator4.Tag = "LLDESIGNEROPTION";
            // 
            // druckvolagenGestaltenToolStripMenuItem
            // 
            this.druckvolagenGestaltenToolStripMenuItem.Name = "druckvolagenGestaltenToolStripMenuItem";
            resources.ApplyResources(this.druckvolagenGestaltenToolStripMenuItem, "druckvolagenGestaltenToolStripMenuItem");
            this.druckvolagenGestaltenToolStripMenuItem.Tag = "LLDESIGNEROPTION";
            // 
            // TPREPARE
            // 
            this.TPREPARE.Image = Images.zahlungen_bereitstellen;
            resources.ApplyResources(this.TPREPARE, "TPREPARE");
            this.TPREPARE.Name = "TPREPARE";
            this.TPREPARE.Tag = "PREPARE";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton3,
            this.TPRINT,
            this.TPREPARE});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Stretch = true;
            this.toolStrip1.ItemClicked += new ToolStripItemClickedEventHandler(this.OnDropDownItemClicked);
            // 
            // paymentListPanel1
            // 
            this.paymentListPanel1.DetailsPanel = null;
            resources.ApplyResources(this.paymentListPanel1, "paymentListPanel1");
            this.paymentListPanel1.Name = "paymentListPanel1";
            this.paymentListPanel1.PaymentContainer = null;
            // 
            // paymentListItemPanel1
            // 
            resources.ApplyResources(this.paymentListItemPanel1, "paymentListItemPanel1");
            this.paymentListItemPanel1.Name = "paymentListItemPanel1";
            this.paymentListItemPanel1.Tag = "PaymentListItemView";
            // 
            // PaymentListContainer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.paymentListPanel1);
            this.Controls.Add(this.mtSplitter1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.paymentListItemPanel1);
            this.Name = "PaymentListContainer";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
