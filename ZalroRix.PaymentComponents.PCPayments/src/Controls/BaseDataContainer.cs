/*
 * Hosts a DataListView with a title panel, toolbar, menu bar and context menu, and routes their
 * add, edit, delete, update, prepare, view and print commands to virtual methods that derived
 * controls override. Several menus share the same handlers: view items are matched by their Name
 * without its first letter, print items by their Tag. Loading is lazy: RefreshList populates at
 * once only while the list is visible; otherwise it stores the ids to reselect, and the
 * VisibleChanged handler populates on the next show. Print commands are queued with BeginInvoke,
 * so HandlePrintCommand runs after the click handler has returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using ZalroRix.Shared.Core;
using SizeF = System.Drawing.SizeF;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.Printing;

namespace ZalroRix.PaymentComponents.PCPayments.Controls
{
    public partial class BaseDataContainer : UserControl
    {
        public BaseDataContainer()
        {
        }

        /// <summary>
        /// Builds the designer controls, then hides the update and prepare buttons, so a derived
        /// control that needs them must make them visible again. The key is kept for every later
        /// HandlePrintTool call.
        /// </summary>
        public BaseDataContainer(string tprintToolKey)
        {
            InitializeComponent();

            ((ToolStripButton)toolStrip1.Items["TUPDATE"]).Visible = false;
            ((ToolStripButton)toolStrip1.Items["TPREPARE"]).Visible = false;

            // Overrides the designer value of false.
            this.panelTitle1.MainTitle = true;

            // Remove useless menus
            this.Controls.Remove(this.menuStrip1);
            // The toolbar leaves Controls but stays in its field and is still returned by
            // ToolStrip and GetToolStrip, so a host can place it elsewhere.
            this.Controls.Remove(this.toolStrip1);

            LLFunctions.HandleListLabelDesignerAccess(this.TPRINT.DropDownItems, false);
            // Stored before the first HandlePrintTool call because TPRINT_DropDownItemClicked
            // passes the same key again.
            this.tprintToolKey = tprintToolKey;
            LLFunctions.HandlePrintTool(null, "IxsaTro", tprintToolKey, this.TPRINT, this.TPRINTER, this.TPREVIEW, this.TPDF, this.THTML);
        }
        /// <summary>
        /// False while a deferred population is pending; VisibleChanged populates only while this
        /// is false and then sets it to true.
        /// </summary>
        bool listInitialized = false;
        /// <summary>
        /// Ids to reselect on the deferred population; set to null once they have been used.
        /// </summary>
        List<object> itemsToFocus;
        protected void listViewDataSet_PopulateListView(object sender, System.EventArgs e)
        {
            this.PopulateDataListView(null);
        }
        #region Properties

        private string tprintToolKey = string.Empty;

        /// <summary>
        /// Gibt die DataList zurück die im Container enthalten ist.
        /// </summary>
        public ZalroRix.Shared.GUI.Controls.DataListView ListViewDataSet
        {
            get { return this.listViewDataSet; }
        }

        /// <summary>
        /// Gibt den Titlepanel zurück der im Container enthalten ist.
        /// </summary>
        public ZalroRix.Shared.GUI.Controls.Panels.PanelTitle PanelTitle
        {
            get { return this.panelTitle1; }
        }

        /// <summary>
        /// Gibt die Menüleiste zurück die im Container enthalten ist
        /// </summary>
        public MenuStrip MenuStrip
        {
            get { return this.menuStrip1; }
        }

        /// <summary>
        /// Gibt die Toolstrip zurück die im Container enthalten ist.
        /// </summary>
        public ToolStrip ToolStrip
        {
            get { return this.toolStrip1; }
        }
        #endregion

        /// <summary>
        /// Reads SelectedTags before the list is rebuilt, so the current selection is carried into
        /// the reload.
        /// </summary>
        public void RefreshList()
        {
            RefreshList(this.listViewDataSet.SelectedTags);
        }

        public void RefreshList(List<object> selectedIds)
        {
            // For example, a hidden list gets no query here: listInitialized becomes false and the
            // ids wait in itemsToFocus until listViewDataSet_VisibleChanged sees the list shown.
            if (this.listViewDataSet.Visible)
            {
                PopulateDataListView(selectedIds);
                return;
            }
            listInitialized = false;
            itemsToFocus = selectedIds;
        }

        /// <summary>
        /// A null id gives a one-element list holding null, not a null list.
        /// </summary>
        public void RefreshList(object selectedId)
        {
            RefreshList(new List<object>() { selectedId });
        }

        /// <summary>
        /// Gibt die Anzahl der Menüleisten zurück.
        /// </summary>
        /// <returns></returns>
        public int GetMenuStripItemCount()
        {
            return this.menuStrip1.Items.Count;
        }

        /// <summary>
        /// Gibt ein item zurück das in dert angegebenen Position enthalten ist.        
        /// </summary>
        /// <param name="nIndex">Position</param>
        /// <returns>ToolStripMenuItem</returns>
        public ToolStripMenuItem GetMenuStripItem(int nIndex)
        {
            // Only the upper bound is checked: an index equal to or beyond Count gives null. The
            // cast requires the item to be a ToolStripMenuItem.
            if (nIndex < this.menuStrip1.Items.Count)
            {
                return (ToolStripMenuItem)this.menuStrip1.Items[nIndex];
            }
            return null;
        }

        /// <summary>
        /// Stellt das entsprechenden menu wieder her.        
        /// </summary>
        /// <param name="item">zu restorendes Menu</param>
        public void RestoreMenuItem(ToolStripItem item)
        {
            // Always appends at the end, whatever position the item had before.
            this.menuStrip1.Items.Add(item);
        }

        /// <summary>
        /// Gibt den ToolStrip zurück.
        /// </summary>
        /// <returns></returns>
        public ToolStrip GetToolStrip()
        {
            return this.toolStrip1;
        }

        public void RemoveAllToolStrips(ToolStripPanel panel)
        {
            // Removes only toolStrip1 from the given panel; menuStrip1 is left in place.
            panel.Controls.Remove(this.toolStrip1);
        }

        #region Virtual

        /// <summary>
        /// Lädt die DataListe.
        /// </summary>
        protected virtual void PopulateDataListView(List<object> idsToSelect, bool selectFirst=false)
        {
        }

        /// <summary>
        /// Führt das Update eines Datensatzes durch.
        /// </summary>
        protected virtual void EditClicked()
        {
        }

        /// <summary>
        /// Neuer Datensatz einfügen
        /// </summary>
        protected virtual void InsertClicked()
        {
        }

        /// <summary>
        /// Löschen von Datensätzen.
        /// </summary>
        /// <returns>True wenn Datensätze gelöscht worden sind, Ansonsten False</returns>
        protected virtual bool DeleteRows()
        {
            // The base returns false, so TDELETE_Click skips its refresh.
            return false;
        }

        protected virtual void UpdateClicked()
        {
        }

        protected virtual void PrepareClicked()
        {
        }
        #endregion

        #region Events

        #region ListView Events

        private void listViewDataSet_DoubleClick(object sender, EventArgs e)
        {
            EditClicked();
        }

        #endregion

        #region MenüStrip Events

        private void TEDIT_Click(object sender, EventArgs e)
        {
            EditClicked();
        }

        private void TADD_Click(object sender, EventArgs e)
        {
            InsertClicked();
        }

        private void TDELETE_Click(object sender, EventArgs e)
        {
            // With no rows selected the warning is shown and DeleteRows is not called. After a
            // successful delete the list reloads with null, so no rows are reselected.
            if (this.listViewDataSet.SelectedItems.Count > 0)
            {
                if (this.DeleteRows())
                {
                    RefreshList(null);
                }
            }
            else
            {
                MessageBox.Show(ZalroRix.PaymentComponents.PCPayments.Strings.String9, ZalroRix.PaymentComponents.PCPayments.Strings.String10, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Shared by TVIEW, Ansicht and the context submenu, so the prefix letter is cut off:
        /// "MVIEW_LIST" and "TVIEW_LIST" both become "VIEW_LIST". Only items of exactly type
        /// ToolStripMenuItem are checked, and VIEW_REFRESH matches no case, so its state is left
        /// alone.
        /// </summary>
        private void TVIEW_DropDownOpening(object sender, EventArgs e)
        {
            foreach (ToolStripItem item in ((ToolStripDropDownItem)sender).DropDownItems)
            {
                if (item.GetType() == typeof(ToolStripMenuItem))
                {
                    switch (item.Name.Substring(1))
                    {
                        case "VIEW_SMALL":
                            ((ToolStripMenuItem)item).Checked = (this.listViewDataSet.View == View.SmallIcon);
                            break;
                        case "VIEW_LARGE":
                            ((ToolStripMenuItem)item).Checked = (this.listViewDataSet.View == View.LargeIcon);
                            break;
                        case "VIEW_LIST":
                            ((ToolStripMenuItem)item).Checked = (this.listViewDataSet.View == View.List);
                            break;
                        case "VIEW_DETAILS":
                            ((ToolStripMenuItem)item).Checked = (this.listViewDataSet.View == View.Details);
                            break;
                    }
                }
            }
        }

        private void TVIEW_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Uses the same prefix stripping as TVIEW_DropDownOpening; a name such as
            // "toolStripSeparator5" becomes "oolStripSeparator5" and matches nothing.
            switch (e.ClickedItem.Name.Substring(1))
            {
                case "VIEW_SMALL":
                    this.listViewDataSet.View = View.SmallIcon;
                    break;
                case "VIEW_LIST":
                    this.listViewDataSet.View = View.List;
                    break;
                case "VIEW_DETAILS":
                    this.listViewDataSet.View = View.Details;
                    break;
                case "VIEW_LARGE":
                    this.listViewDataSet.View = View.LargeIcon;
                    break;
                case "VIEW_REFRESH":
                    this.RefreshList();
                    break;
            }
        }

        #endregion

        #region Kontextmenü Events

        private void listViewDataSet_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {

            // Marking the key as handled keeps F5 from being processed further once the refresh
            // has run.
            if (e.KeyCode == Keys.F5)
            {
                this.RefreshList();
                e.Handled = true;
            }
        }

        protected virtual void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // Edit needs exactly one selected row, delete needs at least one: with three rows
            // selected, edit is disabled and delete is enabled.
            contextMenuStrip1.Items["CEDIT"].Enabled = (this.listViewDataSet.SelectedItems.Count == 1);
            contextMenuStrip1.Items["CDELETE"].Enabled = (this.listViewDataSet.SelectedItems.Count > 0);
        }

        private void Element_DropDownOpening(object sender, EventArgs e)
        {
            ToolStripItemCollection items = ((ToolStripDropDownItem)sender).DropDownItems;

            // The items are looked up by Name in the sender's drop-down, so renaming MEDIT or
            // MDELETE makes the lookup return null.
            items["MEDIT"].Enabled = (this.listViewDataSet.SelectedItems.Count == 1);
            items["MDELETE"].Enabled = (this.listViewDataSet.SelectedItems.Count > 0);
        }


        #endregion

        #region Toolstrip Events

        private void listViewDataSet_SelectionChanged(object sender, EventArgs e)
        {
            // The toolbar changes only when the selection changes, whereas the menus recompute the
            // same rules each time they open.
            toolStrip1.Items["TEDIT"].Enabled = (this.listViewDataSet.SelectedItems.Count == 1);
            toolStrip1.Items["TDELETE"].Enabled = (this.listViewDataSet.SelectedItems.Count > 0);
        }

        #endregion

        #endregion

        private void listViewDataSet_VisibleChanged(object sender, EventArgs e)
        {
            // Nothing is loaded in design mode; at run time the list loads on its first show and
            // again after each deferred RefreshList.
            if ( Utilities.DesignMode() == false)
            {
                if (this.listViewDataSet.Visible == true)
                {
                    if (!listInitialized)
                    {
                        // On the very first show itemsToFocus is still null, so nothing is
                        // reselected.
                        PopulateDataListView(itemsToFocus);
                        itemsToFocus = null;
                        listInitialized = true;
                    }
                }
            }
        }

        private void listViewDataSet_DeletePressed(object sender, KeyEventArgs e)
        {
            // Takes the same path as the delete button, including the warning when nothing is
            // selected.
            TDELETE_Click(sender, e);
        }


        /// <summary>
        /// Checked is flipped before UpdateClicked runs, so an override reads the new state.
        /// </summary>
        private void OnUpdateClick(object sender, EventArgs e)
        {
            ((ToolStripButton)toolStrip1.Items["TUPDATE"]).Checked = !((ToolStripButton)toolStrip1.Items["TUPDATE"]).Checked;
            UpdateClicked();
        }

        private void TPRINT_DropDownOpening(object sender, System.EventArgs e)
        {
            // Ändere die Druckvorschau nach aktuellen Design...
            ToolStripDropDownItem TPRINT = (ToolStripDropDownItem)sender;
            // The icons are assigned again on every opening of the drop-down.
            TPDF.Image = Utilities.GetStandardIcon("pdf");
            THTML.Image = Utilities.GetStandardIcon("html");
        }

        private void OnPrepareClick(object sender, EventArgs e)
        {
            PrepareClicked();
        }

        private void TPRINT_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Items without a Tag, such as toolStripSeparator3, start no command.
            if (e.ClickedItem.Tag == null)
                return;

            string strCommand = e.ClickedItem.Tag.ToString();
            // HandlePrintTool receives the chosen command now, before the queued print runs.
            LLFunctions.HandlePrintTool(strCommand, "IxsaTro", tprintToolKey, this.TPRINT, this.TPRINTER, this.TPREVIEW
                , this.TPDF, this.THTML);
            // BeginInvoke posts the call to the control's message loop, so Print or DesignTemplate
            // runs only after this click handler has returned.
            this.BeginInvoke(new HandlePrintCommandDelegate(HandlePrintCommand), strCommand);
        }

        private delegate void HandlePrintCommandDelegate(string strCommand);
        private void HandlePrintCommand(string strCommand)
        {
            // Unknown commands fall through and do nothing.
            switch (strCommand)
            {
                case "PRINTER":
                    Print(PrinterOutput.Printer);
                    break;
                case "PREVIEW":
                    Print(PrinterOutput.Preview);
                    break;
                case "PDF":
                    Print(PrinterOutput.PDF);
                    break;
                case "HTML":
                    Print(PrinterOutput.HTML);
                    break;
                case "LLDESIGNEROPTION":
                    this.DesignTemplate();
                    break;
            }
        }

        /// <summary>
        /// The base does nothing; each print target reaches a derived control only through this
        /// method.
        /// </summary>
        protected virtual void Print(PrinterOutput output)
        {

        }

        protected virtual void DesignTemplate()
        {

        }

        private void TPRINT_ButtonClick(object sender, EventArgs e)
        {
            // An empty Tag is replaced by "PRINTER" and stored, so later button clicks reuse it;
            // any other Tag value is replayed as it stands.
            if (this.TPRINT.Tag == null || this.TPRINT.Tag.ToString() == string.Empty)
                this.TPRINT.Tag = "PRINTER";

            // Follows the same queued path as the drop-down items.
            this.BeginInvoke(new HandlePrintCommandDelegate(HandlePrintCommand), this.TPRINT.Tag.ToString());
        }

    }
}
