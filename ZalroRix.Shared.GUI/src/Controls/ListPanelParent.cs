/*
 * A base list panel that wraps a data list view with a title and a context menu, and fills the
 * list only when it is visible. Subclasses provide the data and the deletion by overriding
 * PopulateDataListView and DeleteItems. Double-click, the menu, Delete and F5 are routed to those
 * overrides or to the public events. A refresh asked for while the list is hidden is stored in
 * listInitialized and itemsToFocus, and the VisibleChanged handler carries it out later. A view
 * drop-down hosted elsewhere is synced and handled through the two HandleViewDropDown methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZalroRix.Shared.Core;

using ZalroRix.Shared.GUI.Controls.Panels;

namespace ZalroRix.Shared.GUI.Controls
{
    public partial class ListPanelParent : UserControl
    {
        /// <summary>
        /// False until the list has been filled while visible. It is cleared again by a refresh
        /// requested while the list is hidden, so the next visibility change fills the list again.
        /// </summary>
        protected bool listInitialized;
        /// <summary>
        /// Ids to select when the deferred fill runs. The value is null once that fill has used it.
        /// </summary>
        private List<object> itemsToFocus;

        /// <summary>
        /// Returns 0 before the first fill, without querying the list view.
        /// </summary>
        public int SelectedItemCount
        {
            get
            {
                if (listInitialized)
                    return listViewDataSet.SelectedItems.Count;
                else
                    return 0;
            }
        }

        public event ListSelChangeHandler SelectionChanged;

        public event ListEditItemHandler EditItem;

        public event ListNewItemHandler NewItem;

        public event ListDeletedHandler DeletedItem;

        /// <summary>
        /// These helpers check for null because no handler may be attached.
        /// </summary>
        protected void RaiseNewItem()
        {
            if (NewItem != null)
                NewItem();
        }

        protected void RaiseDeletedItem()
        {
            if (DeletedItem != null)
                DeletedItem();
        }

        public ListPanelParent()
        {
            InitializeComponent();
            panelTitle1.MainTitle = true;
        }

        private void ListPanel_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Empty hook that RefreshList and the visibility handler call with the ids to select
        /// again. Without an override the list stays empty.
        /// </summary>
        protected virtual void PopulateDataListView(List<object> idsToSelect, bool selectFirst = false)
        {
        }

        /// <summary>
        /// Empty hook reached from the Delete key and from the context menu's delete item.
        /// </summary>
        public virtual void DeleteItems()
        {
        }

        /// <summary>
        /// Returns an empty list instead of null when the list view field is null.
        /// </summary>
        public List<object> SelectedTags
        {
            get
            {
                if (listViewDataSet != null)
                    return listViewDataSet.SelectedTags;
                else
                    return new List<object>();
            }
        }

        // set all views for this type so that they will all have to reload will refresh the current view
        public void ClearListInitializedFlag()
        {
            listInitialized = false;
        }

        public void RefreshList()
        {
            // The current selection is passed on so it can be restored after the refresh.
            RefreshList(listViewDataSet.SelectedTags);
        }

        /// <summary>
        /// When the list view is hidden, the fill is deferred: the flag is cleared and the ids are
        /// stored for the VisibleChanged handler. A second refresh while hidden replaces the stored
        /// ids.
        /// </summary>
        public void RefreshList(List<object> selectedIds)
        {
            if (listViewDataSet.Visible)
                PopulateDataListView(selectedIds);
            else
            {
                listInitialized = false;
                itemsToFocus = selectedIds;
            }
        }

        public object SelectedItem()
        {
            // Returns null both when nothing is selected and when several rows are selected.
            if (listViewDataSet.SelectedItems.Count == 1)
                return ((OLVListItem)listViewDataSet.SelectedItem).RowObject;
            else
                return null;
        }

        protected void listViewDataSet_DoubleClick(object sender, EventArgs e)
        {
            EditClicked();
        }

        private void EditClicked()
        {
            // Edit is raised only for exactly one selected row, which matches when the menu
            // enables its edit item.
            if (listViewDataSet.SelectedItems.Count == 1 && EditItem != null)
                EditItem(((OLVListItem)listViewDataSet.SelectedItem).RowObject);
        }


        private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Items are matched by their Name, so these strings must match the names set on the
            // menu items. The menu is hidden before each action runs.
            switch (e.ClickedItem.Name)
            {
                case "CEDIT":
                    contextMenuStrip1.Hide();
                    EditClicked();
                    break;
                case "CDELETE":
                    contextMenuStrip1.Hide();
                    DeleteItems();
                    break;
                case "CNEW":
                    contextMenuStrip1.Hide();
                    RaiseNewItem();
                    break;
            }
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // Edit needs exactly one selected row and delete needs at least one, while New stays
            // enabled in every case.
            switch (listViewDataSet.SelectedItems.Count)
            {
                case 0:
                    contextMenuStrip1.Items["CEDIT"].Enabled = false;
                    contextMenuStrip1.Items["CDELETE"].Enabled = false;
                    break;
                case 1:
                    contextMenuStrip1.Items["CEDIT"].Enabled = true;
                    contextMenuStrip1.Items["CDELETE"].Enabled = true;
                    break;
                default:
                    contextMenuStrip1.Items["CEDIT"].Enabled = false;
                    contextMenuStrip1.Items["CDELETE"].Enabled = true;
                    break;
            }

        }

        // from ownerdrawn list view popup
        public void HandleViewDropDown(ToolStripItemCollection items)
        {
            // The type check is an exact match, so separators and subclasses of ToolStripMenuItem
            // are skipped.
            foreach (ToolStripItem it in items)
            {
                if (it.GetType() == typeof(ToolStripMenuItem))
                {
                    // The first character of each item name is dropped before matching, so only
                    // the rest has to read VIEW_SMALL and so on. An empty name would throw here.
                    switch (it.Name.Substring(1))
                    {
                        case "VIEW_SMALL":
                            ((ToolStripMenuItem)it).Checked = listViewDataSet.View == View.SmallIcon;
                            break;
                        case "VIEW_LARGE":
                            ((ToolStripMenuItem)it).Checked = listViewDataSet.View == View.LargeIcon;
                            break;
                        case "VIEW_LIST":
                            ((ToolStripMenuItem)it).Checked = listViewDataSet.View == View.List;
                            break;
                        case "VIEW_DETAILS":
                            ((ToolStripMenuItem)it).Checked = listViewDataSet.View == View.Details;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        public void HandleViewDropDownEvent(ToolStripItemClickedEventArgs e)
        {
            // The same first-character rule applies here. VIEW_REFRESH reloads the list and keeps
            // the current selection.
            switch (e.ClickedItem.Name.Substring(1))
            {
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
                default:
                    break;
            }
        }
        private void listViewDataSet_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                RefreshList();
                // Marking the key as handled stops further processing of F5.
                e.Handled = true;
            }
        }

        private void ListPanelParent_VisibleChanged(object sender, EventArgs e)
        {
            // This is skipped in design mode. Otherwise it runs only while a fill is pending,
            // fills the list with the stored ids, clears them and marks the list as filled.
            if (!Utilities.DesignMode() && listViewDataSet.Visible && !listInitialized)
            {
                PopulateDataListView(itemsToFocus);
                itemsToFocus = null;
                listInitialized = true;
            }
        }

        private void listViewDataSet_DeletePressed(object sender, KeyEventArgs e)
        {
            DeleteItems();
        }

        private void listViewDataSet_SelectionChanged(object sender, EventArgs e)
        {
            // Subscribers receive only the number of selected rows, not the rows themselves.
            if (SelectionChanged != null)
                SelectionChanged(listViewDataSet.SelectedItems.Count);
        }
    }
}
