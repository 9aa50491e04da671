/*
 * Shows every registered client machine in an owner-drawn ObjectListView with its name, last
 * access time and last user, and lets the user sort, group and delete entries. The constructor
 * hooks the list's PopulateListView event to PopulateDataListView. Each call of that method
 * reloads all registrations, recomputes the free-license caption and restores a selection by id.
 * The sort menu helpers map menu item tags to the three columns. DeleteItems removes the selected
 * registrations before asking the base panel to refresh and announce the deletion.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalWelletro;

namespace ZalroRix.Shared.GUI.Controls
{
    public partial class ClientListPanel : ListPanelParent
    {
        #region Konstruktor

        public ClientListPanel()
        {
            InitializeComponent();

            // imageList2 feeds the large-icon view and imageList1 the small-icon view; each holds
            // one image, which is index 0, the value the name column's ImageGetter returns.
            listViewDataSet.LargeImageList = imageList2;
            listViewDataSet.SmallImageList = imageList1;
            //these menu entries are not needed in this list.
            listViewDataSet.ContextMenuStrip.Items["CNEW"].Visible = false;
            listViewDataSet.ContextMenuStrip.Items["CEDIT"].Visible = false;
            listViewDataSet.ContextMenuStrip.Items["toolStripSeparator1"].Visible = false;

            listViewDataSet.InitializeColumns();
            listViewDataSet.PopulateListView += listViewDataSet_PopulateListView;
        }

        #endregion

        private void listViewDataSet_PopulateListView(object sender, EventArgs e)
        {
            // A repopulate request from the list passes no ids to restore and asks for no default
            // selection, so the reloaded list comes up with nothing selected.
            PopulateDataListView(null, false);
        }

        #region ListPanelParent Overrides

        protected override void PopulateDataListView(List<object> idsToSelect, bool selectFirst = false)
        {
            // Items, selection and data source are all reset so the new collection replaces the
            // old rows instead of adding to them and no old index stays selected.
            listViewDataSet.Items.Clear();
            listViewDataSet.SelectedIndices.Clear();
            listViewDataSet.DataSource = null;

            ClientRegistrationCollection collection = ClientRegistration.GetAll();

            // Get total available locks count
            int totalLocks = UserContext.Instance.LockManager.MaxLicenses;
            // More registrations than licenses would make the difference negative; Math.Max clamps
            // it, e.g. 10 licenses and 12 clients give 0 free of 10 rather than -2.
            int freeLocksCount = Math.Max(0, totalLocks - collection.Count);
            panelTitle1.Caption = string.Format(Strings.ClientListCaption, string.Format(Strings.DlgClientListEditorFreeLicense, freeLocksCount, totalLocks));

            // The getters are reassigned on every reload and cast each row to ClientRegistration,
            // so the data source must hold only that type.
            this.olvClientName.ImageGetter = row => { return 0; };
            this.olvClientName.AspectGetter = row => { return ((ClientRegistration)row).MachineName; };
            this.olvLastAccessTime.AspectGetter = row => { return ((ClientRegistration)row).LastAccess; };
            this.olvUserName.AspectGetter = row => { return ((ClientRegistration)row).LastUser; };

            // The row formatter copies each registration's id into the item's Tag as the item is
            // formatted.
            listViewDataSet.RowFormatter = olvi => { olvi.Tag = ((ClientRegistration)olvi.RowObject).Id; };

            listViewDataSet.DataSource = collection;

            // Rows are matched through List<object>.Contains, which compares with Equals on the
            // boxed id, so callers must pass ids boxed as the same type as the value of Id. Every
            // match is selected, focused and scrolled into view, and the last match ends up with
            // the focus.
            if (idsToSelect != null)
            {
                foreach (ListViewItem item in listViewDataSet.Items)
                {
                    ClientRegistration u = (ClientRegistration)((OLVListItem)item).RowObject;
                    if (idsToSelect.Contains(u.Id))
                    {
                        item.Selected = item.Focused = true;
                        item.EnsureVisible();
                    }
                }
            }
            else if (selectFirst && listViewDataSet.Items.Count > 0)
            {
                listViewDataSet.Items[0].Selected = listViewDataSet.Items[0].Focused = true;
            }
        }

        #endregion

        #region ListPanelParent Overrides

        /// <summary>
        /// Items tagged client, lastAccess or username are shown only while their column is
        /// visible, and checked when that column is the current sort column. Only items whose exact
        /// type is ToolStripMenuItem are touched, so subclasses and separators are skipped; items
        /// with other tags are left as they are.
        /// </summary>
        public void HandleSortDropDown(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                if (item.GetType() == typeof(ToolStripMenuItem))
                {
                    string tag = item.Tag?.ToString();
                    switch (tag)
                    {
                        case "client":
                            item.Visible = olvClientName.IsVisible;
                            ((ToolStripMenuItem)item).Checked = listViewDataSet.SortColumnIndex == olvClientName.Index;
                            break;
                        case "lastAccess":
                            item.Visible = olvLastAccessTime.IsVisible;
                            ((ToolStripMenuItem)item).Checked = listViewDataSet.SortColumnIndex == olvLastAccessTime.Index;
                            break;
                        case "username":
                            item.Visible = olvUserName.IsVisible;
                            ((ToolStripMenuItem)item).Checked = listViewDataSet.SortColumnIndex == olvUserName.Index;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// A column tag sorts by that column. The groups tag toggles grouping and then re-sorts on
        /// the current sort column so the rows are regrouped under the new setting. Unknown or
        /// missing tags do nothing.
        /// </summary>
        public void HandleSortDropDownEvent(ToolStripItemClickedEventArgs e)
        {
            ToolStripItem clickedItem = e.ClickedItem;
            string tag = clickedItem.Tag?.ToString();

            switch (tag)
            {
                case "client":
                    listViewDataSet.Sort(olvClientName);
                    break;
                case "lastAccess":
                    listViewDataSet.Sort(olvLastAccessTime);
                    break;
                case "username":
                    listViewDataSet.Sort(olvUserName);
                    break;
                case "groups":
                    listViewDataSet.ShowGroups = !listViewDataSet.ShowGroups;
                    listViewDataSet.Sort(listViewDataSet.SortColumnIndex);
                    break;
            }
        }

        #endregion

        #region Implemented from ListParentPanel

        /// <summary>
        /// With nothing selected there is no delete, no refresh and no deleted-item notification.
        /// Otherwise RaiseDeletedItem is raised only after RefreshList has reloaded the list.
        /// </summary>
        public override void DeleteItems()
        {
            if (listViewDataSet.SelectedItems.Count <= 0)
            {
                return;
            }

            if (CommonDeleteRows())
            {
                RefreshList();
                RaiseDeletedItem();
            }
        }

        #endregion
        
        /// <summary>
        /// Counts the rows currently loaded; after a reload this equals the number of registrations
        /// returned by GetAll.
        /// </summary>
        public int ItemCount => listViewDataSet.Items.Count;

        /// <summary>
        /// Deletes each selected registration by id and skips rows whose Id has no value. It
        /// returns true whenever anything was selected, even if every selected row was skipped, so
        /// DeleteItems still refreshes.
        /// </summary>
        private bool CommonDeleteRows()
        {
            if (listViewDataSet.SelectedItems.Count > 0)
            {
                foreach (ListViewItem eachItem in listViewDataSet.SelectedItems)
                {
                    ClientRegistration row = (ClientRegistration)((OLVListItem)eachItem).RowObject;
                    if (row.Id.HasValue)
                    {
                        ClientRegistration.Delete(row.Id.Value);
                    }
                }
                return true;
            }
            return false;
        }
    }
}
