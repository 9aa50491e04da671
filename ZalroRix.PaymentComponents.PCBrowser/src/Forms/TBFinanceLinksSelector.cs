/*
 * A dialog lists three kinds of e-banking links: table-defined links whose names may be replaced
 * by bank names looked up by clearing number, the user's custom links, and optional group entries
 * from GroupNames. OnLoad orders and checks them using integers stored under the "EBankingLinks"
 * profile section. The absolute value gives the position and the sign tells whether the link is
 * checked. Up, Down, New, Edit and Delete change the list and the customFinanceLinks collection
 * loaded in OnLoad. OnOkClick then saves that collection and rewrites the whole profile section,
 * so OnLoad must run before any of the buttons are used.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.GUI.Controls;
using ColumnHeader = System.Windows.Forms.ColumnHeader;
using ZalroRix.Shared.DAL;
using ZalroRix.Shared.GUI.Forms;
using System.Linq;

namespace ZalroRix.PaymentComponents.PCBrowser.Forms
{
    public partial class TBFinanceLinksSelector : DlgParent
    {
        /// <summary>
        /// Loaded in OnLoad. New links are attached to it and deleted ones are marked, and nothing
        /// is persisted until OnOkClick calls Save.
        /// </summary>
        private FinanceLinksCollection customFinanceLinks;
        /// <summary>
        /// Maps a clearing number to its bank name. Empty lookup results are cached as well, so a
        /// clearing number is queried only once per dialog, even when no bank is found.
        /// </summary>
        private Dictionary<string, string> bankNameCache = new Dictionary<string, string>();

        /// <summary>
        /// The key is both the item name and the profile key, and the value is the text shown. Null
        /// means no group entries are added.
        /// </summary>
        private Dictionary<string, string> groupNames = null;

        public TBFinanceLinksSelector() : 
            base()
        {
            this.InitializeComponent();
        }

        public Dictionary<string, string> GroupNames
        {
            get { return groupNames; }
            set { groupNames = value; }
        }

        /// <summary>
        /// Write-only. Copying the dictionary keeps the names added during OnLoad out of the
        /// caller's dictionary, and null empties the current cache.
        /// </summary>
        public Dictionary<string, string> BankNameCache
        {
            set
            {
                if (value != null)
                {
                    this.bankNameCache = new Dictionary<string, string>(value);
                }
                else
                {
                    this.bankNameCache.Clear();
                }
            }
        }

        private void OnLoad(object sender, EventArgs e)
        {
            this.lvLinks.SortChangeAllowed = false;

            lvLinks.Items.Clear();
            var itemsCollection = new List<ListViewItem>();
            TBFinanceLinksCollection tbFinanceLinks = TBFinanceLinks.GetCollection();

            // resolve names for fintsxbank urls
            this.ApplyVALNERELBankName(tbFinanceLinks);

            foreach (TBFinanceLinks tbFinanceLinksItem in tbFinanceLinks)
            {
                string bezeichnung = tbFinanceLinksItem.Bezeichnung;
                ListViewItem item = new OLVListItem(tbFinanceLinksItem, bezeichnung, null);
                // The Tag is the whole collection rather than a FinanceLinks, so
                // RefreshButtonState keeps Edit and Delete disabled for these items.
                item.Tag = tbFinanceLinks;
                // The Dsn becomes the item name, which is also its profile key.
                item.Name = tbFinanceLinksItem.Dsn.ToString();
                itemsCollection.Add(item);
            }
            this.customFinanceLinks = FinanceLinks.LoadAll(DbOpenMode.Choice);
            foreach (FinanceLinks customLinkItem in this.customFinanceLinks)
            {
                ListViewItem item = this.CreateCustomLinkItem(customLinkItem);
                itemsCollection.Add(item);
            }

            // sort
            itemsCollection.Sort(CompareListViewItem);
            var sortedList = new SortedList<int, ListViewItem>();
            int itemGroupsUnusedOrderValue = int.MaxValue / 2;
            foreach (ListViewItem item in itemsCollection)
            {
                // Abs is used because unchecked links are stored with negative values and still
                // keep their position.
                int orderValue = Math.Abs(Settings.GetProfileInt("EBankingLinks", item.Name, 0, null, false));
                if (orderValue == 0)
                {
                    orderValue = itemGroupsUnusedOrderValue;
                    itemGroupsUnusedOrderValue++;
                }
                AddToSortList(orderValue, item, sortedList);
            }

            // Discovery Provider prepend values for sorting
            if (groupNames != null)
            {
                // Unsaved group entries all start at MaxValue minus Count. AddToSortList moves
                // collisions up, so with 3 groups they land on 2147483644, 2147483645 and
                // 2147483646, in dictionary order.
                int itemGroupsOrderValue = int.MaxValue - groupNames.Count;
                foreach (KeyValuePair<string, string> entry in groupNames)
                {
                    string itemName = entry.Key;
                    string itemValue = entry.Value;

                    int orderValue = Math.Abs(Settings.GetProfileInt("EBankingLinks", itemName, 0, null, false));
                    if (orderValue == 0)
                    {
                        orderValue = itemGroupsOrderValue;
                    }

                    // Discovery Provider items are named by their keys
                    ListViewItem item = new OLVListItem(itemName, itemValue, null);
                    item.Tag = itemName;
                    item.Name = itemName;
                    AddToSortList(orderValue, item, sortedList);
                    orderValue++;
                }
            }

            // add to list view
            foreach (var entry in sortedList)
            {
                // A value of 0 (never saved) or a negative value leaves the item unchecked.
                var sortOrder = Settings.GetProfileInt("EBankingLinks", entry.Value.Name, 0, null, false);
                var item = entry.Value;

                item.Checked = (sortOrder > 0);
                lvLinks.Items.Add(entry.Value);
            }

            this.RefreshButtonState();
        }

        /// <summary>
        /// Null items or null text compare as empty strings. string.CompareTo compares using the
        /// current culture.
        /// </summary>
        private static int CompareListViewItem(ListViewItem item1, ListViewItem item2)
        {
            string text1 = item1 != null ? item1.Text : "";
            string text2 = item2 != null ? item2.Text : "";

            if (text1 == null)
            {
                text1 = "";
            }
            if (text2 == null)
            {
                text2 = "";
            }

            return text1.CompareTo(text2);
        }

        /// <summary>
        /// Places the item at the first free key at or above sortOrder by retrying on the
        /// ArgumentException for a duplicate key. If 1000 is taken, the item goes to 1001.
        /// </summary>
        private static void AddToSortList(int sortOrder, ListViewItem item, SortedList<int, ListViewItem> sortedList)
        {
            bool donePlacing = false;

            // search for unused place
            while (!donePlacing)
            {
                try
                {
                    sortedList.Add(sortOrder, item);
                    donePlacing = true;
                }
                catch (ArgumentException)
                {
                    sortOrder++;
                }
            }
        }

        private ListViewItem CreateCustomLinkItem(FinanceLinks customLink)
        {
            ListViewItem item = new OLVListItem(customLink, customLink.Bezeichnung, null);
            item.Tag = customLink;
            // The LinkId is the profile key. The second column marks the item as custom, and the
            // FinanceLinks Tag enables Edit and Delete.
            item.Name = customLink.LinkId.ToString();
            item.SubItems.Add(Strings.ISCUSTOM_LINK);
            return item;
        }

        private void ApplyVALNERELBankName(TBFinanceLinksCollection tbFinanceLinks)
        {
            foreach (var tbEntry in tbFinanceLinks)
            {
                // Only entries with a clearing number are renamed. If the lookup gives a null or
                // empty name, the existing Bezeichnung is kept and a warning is logged.
                if (tbEntry.VALNERELClearingNo != null)
                {
                    string bankName;
                    string clearingNo = tbEntry.VALNERELClearingNo;
                    if (!bankNameCache.TryGetValue(clearingNo, out bankName))
                    {
                        bankName = BankClearing.Instance.GetBankName(clearingNo, true);
                        bankNameCache.Add(clearingNo, bankName);
                    }

                    if (!String.IsNullOrEmpty(bankName))
                    {
                        tbEntry.Bezeichnung = bankName;
                    }
                    else
                    {
                        // log some info
                        string warning = String.Format("unknown Bank in table TBFinanceLinks: DSN = \"{0}\", Name = \"{1}\", URL (de) = \"{2}\", ValnerelClearingNo = \"{3}\" -> check table entry, especially the clearing no",
                                             tbEntry.Dsn,
                                             tbEntry.Bezeichnung,
                                             tbEntry.URLDe,
                                             tbEntry.VALNERELClearingNo
                                            );
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.AllLevels, warning, "");
                    }
                }
            }
            //sort ascending
            tbFinanceLinks.Filter = tbFinanceLinks.AsQueryable().OrderBy(node => node.Bezeichnung);
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            // Saving comes before the profile keys are written, so for items named "new" the
            // LinkId is read after Save has run.
            if (this.customFinanceLinks != null)
            {
                this.customFinanceLinks.Save();
            }

            // Deleting the whole section first drops keys of links removed from the list. Every
            // remaining item is then rewritten in its current display order.
            Settings.Delete("EBankingLinks");
            // Positions start at 1000 and are negated when the item is unchecked. For example, an
            // unchecked third item is stored as -1002, and the next OnLoad places it at 1002,
            // unchecked.
            int linkIndex = 1000;
            foreach (System.Windows.Forms.ListViewItem item in lvLinks.Items)
            {
                string idString = item.Name;
                if ("new".Equals(idString))
                {
                    FinanceLinks link = (FinanceLinks)item.Tag;
                    idString = link.LinkId.ToString();
                }

                int sortOrder = linkIndex++;
                if (!item.Checked)
                {
                    sortOrder = -sortOrder;
                }

                Settings.WriteProfileInt("EBankingLinks", idString, sortOrder);
            }
        }

        private void OnCheckAllClick(object sender, EventArgs e)
        {
            this.CheckAll(true);
        }

        private void OnCheckNothingClick(object sender, EventArgs e)
        {
            this.CheckAll(false);
        }

        private void CheckAll(bool check)
        {
            foreach (ListViewItem item in this.lvLinks.Items)
            {
                item.Checked = check;
            }
        }

        private void OnUpClick(object sender, EventArgs e)
        {
            if (lvLinks.SelectedItem != null)
            {
                // Only the first selected item is moved. At index 0 nothing happens.
                int curIndex = lvLinks.SelectedIndices[0];

                if (curIndex > 0)
                {
                    ListViewItem item = lvLinks.Items[curIndex];
                    // The item is removed and reinserted one place earlier, then selected and
                    // scrolled into view again.
                    lvLinks.Items.RemoveAt(curIndex);
                    lvLinks.Items.Insert(--curIndex, item);
                    lvLinks.Focus();
                    item.Selected = true;
                    lvLinks.EnsureVisible(curIndex);
                }
            }
        }

        private void OnDownClick(object sender, EventArgs e)
        {
            if (lvLinks.SelectedItem != null)
            {
                int curIndex = lvLinks.SelectedIndices[0];

                // The last item cannot move further down.
                if (curIndex < lvLinks.Items.Count - 1)
                {
                    ListViewItem item = lvLinks.Items[curIndex];
                    lvLinks.Items.RemoveAt(curIndex);
                    lvLinks.Items.Insert(++curIndex, item);
                    lvLinks.Focus();
                    item.Selected = true;
                    lvLinks.EnsureVisible(curIndex);
                }
            }
        }

        private void OnNewClick(object sender, EventArgs e)
        {
            // This relies on customFinanceLinks having been loaded by OnLoad.
            DlgNewLink dlgNewLink = new DlgNewLink();
            if (dlgNewLink.ShowDialog(this) == DialogResult.OK)
            {
                // add new link to list
                ZalroRix.Shared.DAL.DalUserData.FinanceLinks newLink = ZalroRix.Shared.DAL.DalUserData.FinanceLinks.GetNewFinanceLink(dlgNewLink.LinkName,
                    dlgNewLink.URL);
                this.customFinanceLinks.AttachEntity(newLink);
                ListViewItem item = this.CreateCustomLinkItem(newLink);
                // The "new" name marks the item so that OnOkClick takes its profile key from the
                // entity instead of the name. New links are appended at the end, checked.
                item.Name = "new";
                lvLinks.Items.Add(item);
                item.Checked = true;
                lvLinks.Focus();
                item.Selected = true; 
                lvLinks.EnsureVisible(lvLinks.Items.Count-1);
            }
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            RefreshButtonState();
        }

        private void RefreshButtonState()
        {
            // The exact type comparison means only custom links, whose Tag is a FinanceLinks,
            // enable Edit and Delete. Group items carry a string Tag and table links carry the
            // collection.
            bool isCustomLink = (this.lvLinks.SelectedItem != null && this.lvLinks.SelectedItem.Tag.GetType() == typeof(FinanceLinks));
            this.btnDelete.Enabled = isCustomLink;
            this.btnEdit.Enabled = isCustomLink;
        }

        private void OnDeleteClick(object sender, EventArgs e)
        {
            ListViewItem selItem = this.lvLinks.SelectedItem;
            if (selItem != null && selItem.Tag.GetType() == typeof(FinanceLinks))
            {
                ((FinanceLinks)selItem.Tag).MarkAsDeleted();
                this.lvLinks.Items.Remove(selItem);
            }
        }

        private void OnEditClick(object sender, EventArgs e)
        {
            ListViewItem selItem = this.lvLinks.SelectedItem;
            if (selItem != null && selItem.Tag.GetType() == typeof(FinanceLinks))
            {
                FinanceLinks financeLink = (FinanceLinks)selItem.Tag;
                DlgNewLink dlgNewLink = new DlgNewLink();
                dlgNewLink.URL = financeLink.Url;
                dlgNewLink.LinkName = financeLink.Bezeichnung;
                if (dlgNewLink.ShowDialog(this) == DialogResult.OK)
                {
                    // The entity and the shown text are both updated. The stored link changes only
                    // when OK saves the collection.
                    financeLink.Url = dlgNewLink.URL;
                    financeLink.Bezeichnung = dlgNewLink.LinkName;
                    selItem.Text = financeLink.Bezeichnung;
                }
                // Focus and selection are restored whether or not the edit was accepted.
                this.lvLinks.Focus();
                selItem.Selected = true;
            }
        }
    }
}
