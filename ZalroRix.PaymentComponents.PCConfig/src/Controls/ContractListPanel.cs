/*
 * Shows contracts in a list view with contract, bank, users, mandators and ISO columns, and lets
 * the user sort, group and delete them. PopulateDataListView clears the list and loads the user
 * and mandator tables and the contract collection through a loader delegate. A UI delegate then
 * installs column getters over those tables and binds the contracts whose Valnerel id should be
 * shown. The constructor hooks the list's populate request and the global ContractChanged event,
 * which calls RefreshList, and Dispose unhooks the latter. Deleting takes a global Valnerel lock
 * and then one lock per selected contract. It removes each contract locally and, when needed,
 * through Valnerel.
 */
using ZalroRix.PaymentComponents.PCConfig;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Extensions;
using ZalroRix.Shared.Core.LockAreas;
using ZalroRix.Shared.Core.Locking;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace ZalroRix.PaymentComponents.PCConfig.Controls
{
    public partial class ContractListPanel : ListPanelParent
    {
        //--------------------------------------------------------------------------
        public ContractListPanel()
        {
            // Designer setup must run first, because the lines below use the image lists and OLV
            // columns it creates.
            InitializeComponent();
            panelTitle1.Caption = Strings.String4;

            listViewDataSet.LargeImageList = this.imageList2;
            listViewDataSet.SmallImageList = this.imageList1;
            listViewDataSet.ContextMenuStrip.Items["CNEW"].Text = Strings.String39;
            listViewDataSet.GroupWithItemCountSingularFormat = Strings.String40;
            listViewDataSet.GroupWithItemCountFormat = Strings.String41;
            listViewDataSet.InitializeColumns();
            listViewDataSet.PopulateListView += listViewDataSet_PopulateListView;

            // Any contract change reported through EventCenter leads to RefreshList; Dispose
            // removes this handler again.
            EventCenter.ContractChanged += OnContractChanged;
        }
        //--------------------------------------------------------------------------
        private void listViewDataSet_PopulateListView(object sender, System.EventArgs e)
        {
            // A populate request from the list itself reloads without preselecting any row.
            PopulateDataListView(null, false);
        }
        //--------------------------------------------------------------------------
        protected override void PopulateDataListView(List<object> idsToSelect, bool selectFirst = false)
        {
            // Items, selection and binding are cleared first, so no stale rows or selected indices
            // survive the reload, even when loading fails.
            listViewDataSet.Items.Clear();
            listViewDataSet.SelectedIndices.Clear();
            listViewDataSet.DataSource = null;

            DataTable userTable = null;
            DataTable mandatorTable = null;

            VWContractCollection tbp = null;

            // The loader resets the ISO filter state, then fills the captured userTable,
            // mandatorTable and tbp; its bool is LoadAllRelevant's result, and uiAction binds
            // nothing unless that is true.
            Func<bool> inBackroundFunc = delegate
            {
                IsoFilter.Reset();
                userTable = VWContractUser.GetUserContractTable();
                mandatorTable = VWContractMandator.GetMandatorContractTable();

                tbp = new VWContractCollection(KindOfDB.UserData);
                return tbp.LoadAllRelevant();
            };

            // When loaded is false, the list stays empty after the clearing above. The getters set
            // here close over userTable and mandatorTable, so every cell reads the tables from
            // this same load.
            Action<bool> uiAction = delegate(bool loaded)
            {
                if (loaded)
                {
                    // Every contract row uses image index 0 of both the small and the large image
                    // list.
                    this.olvContract.ImageGetter = delegate(object row)
                    {
                        return 0; 
                    };

                    string tmpToolTip = "";
                    // The tooltip has three lines: the contract number, the bank name looked up
                    // from the clearing number, and the user and mandator counts; for example, 2
                    // users and 1 mandator end the last line with "2, …: 1".
                    this.olvContract.ToolTipGetter = delegate(object row)
                    {
                        string bank = BankClearing.Instance.GetBankName(((VWContract)row).ValnerelClearingNo);
                        tmpToolTip = string.Format("{0}: {1}\n", Strings.String3, ((VWContract)row).ContractNo);
                        tmpToolTip += string.Format("{0}: {1}\n", Strings.String19, bank);
                        tmpToolTip += string.Format("{0}: {1}, {2}: {3}",
                                            Strings.String20, ((VWContract)row).AnzUser,
                                            Strings.String5, ((VWContract)row).AnzMand);

                        return tmpToolTip;
                    };

                    // Picks the display text by which fields are filled: with no contract number
                    // it shows ContractName, with a number but no description it shows the number,
                    // and with both, number 123 and description Main give "123 (Main)".
                    this.olvContract.AspectGetter = delegate(object row)
                    {
                        string result = string.Empty;
                        if (string.IsNullOrEmpty(((VWContract)row).ContractNo))
                        {
                            result = ((VWContract)row).ContractName;
                        }
                        else if (string.IsNullOrEmpty(((VWContract)row).Description))
                        {
                            result = ((VWContract)row).ContractNo;
                        }
                        else
                        {
                            result = string.Format("{0} ({1})", ((VWContract)row).ContractNo, ((VWContract)row).Description);
                        }
                        return result;
                    };

                    // The bank column shows the name for the contract's clearing number and passes
                    // false as the second argument to GetBankName, unlike the tooltip call.
                    this.olvBank.AspectGetter = delegate(object row)
                    {
                        string bankClearingNumber = ((VWContract)row).ValnerelClearingNo;
                        ValnerelFinancialBusinessFunctions valnerel = new ValnerelFinancialBusinessFunctions();

                        return BankClearing.Instance.GetBankName(bankClearingNumber, false);
                    };

                    // For each contract, this scans every row of userTable and compares ContractId
                    // as strings, joining the matching Name values with ", ". Two matching rows
                    // named A and B give "A, B"; a null table gives an empty cell.
                    this.olvUsers.AspectGetter = delegate(object row)
                    {
                        if (userTable == null)
                            return string.Empty;

                        string users = string.Empty;

                        foreach (DataRow item in userTable.Rows)
                        {
                            if (item["ContractId"].ToString() == ((VWContract)row).ContractId.Value.ToString())
                            {
                                if (users.Length > 0)
                                    users += ", ";

                                users += item["Name"]?.ToString();
                            }
                        }
                        return users;
                    };

                    // Uses the same string-compared scan and ", " join as the users column, over
                    // mandatorTable.
                    this.olvMandators.AspectGetter = delegate(object row)
                    {
                        if (mandatorTable == null)
                            return string.Empty;

                        string mandators = string.Empty;

                        foreach (DataRow item in mandatorTable.Rows)
                        {
                            if (item["ContractId"].ToString() == ((VWContract)row).ContractId.Value.ToString())
                            {
                                if (mandators.Length > 0)
                                    mandators += ", ";

                                mandators += item["Name"]?.ToString();
                            }
                        }
                        return mandators;
                    };

                    // Shows String74 when the bank sends only ISO 20022. Otherwise it asks
                    // IsoFilter whether pain is selected for this Valnerel contract id, passing
                    // the bank's ISO default, and shows String74 if so and String75 if not.
                    this.olvIsoFlag.AspectGetter = delegate(object row)
                    {
                        string bankClearingNumber = ((VWContract)row).ValnerelClearingNo;
                        
                        bool isIso = BankFeature.SendOnlyIso20022(bankClearingNumber) || IsoFilter.IsPainSelected(((VWContract)row).ValnerelContractId, BankFeature.SetIso20022AsDefault(bankClearingNumber));

                        return isIso ? Strings.String74 : Strings.String75;
                    };

                    // Stores the ContractId in each list item's Tag, so code that only has the
                    // ListViewItem can still read the id.
                    this.listViewDataSet.RowFormatter = delegate(OLVListItem olvi)
                    {
                        olvi.Tag = ((VWContract)olvi.RowObject).ContractId;
                    };

                    // Only contracts accepted by IsValnerelContractToShow are bound; tbp itself
                    // keeps every loaded contract.
                    List<VWContract> valnerelContracts = new List<VWContract>();
                    
                    foreach (VWContract item in tbp)
                    {
                        if (ValnerelFinancialBusinessFunctions.IsValnerelContractToShow(item.ValnerelContractId))
                        {
                            valnerelContracts.Add(item);
                        }
                    }

                    listViewDataSet.RefreshColumns();
                    listViewDataSet.DataSource = valnerelContracts;

                    // Requested ids take precedence over selectFirst. Contains compares boxed
                    // values with Equals, so an id matches only if it has the same boxed type as
                    // ContractId; each matching item is selected, focused and scrolled into view.
                    if (idsToSelect != null)
                    {
                        foreach (ListViewItem item in listViewDataSet.Items)
                        {
                            VWContract user = (VWContract)((OLVListItem)item).RowObject;
                            if (idsToSelect.Contains(user.ContractId))
                            {
                                item.Selected = item.Focused = true;
                                item.EnsureVisible();
                            }
                        }
                    }
                    else if (selectFirst && listViewDataSet.Items.Count > 0)
                    {
                        // Without ids, the first row is selected only when selectFirst is set and
                        // the list is not empty.
                        listViewDataSet.Items[0].Selected = listViewDataSet.Items[0].Focused = true;
                    }
                }
            };
            TaskExtensions.ExecuteFollowedByUIAction(inBackroundFunc, uiAction, true, null);
        }

        /// <summary>
        /// Syncs a sort drop-down with the list. The first character of each item name is dropped
        /// to get the command code, so any one-character prefix before VIEW_BANK yields VIEW_BANK.
        /// Column items are visible only while their column is, and checked when that column is the
        /// sort column; the groups item mirrors ShowGroups.
        /// </summary>
        public void HandleSortDropDown(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                // This is an exact type check, so separators and other item types, including
                // subclasses of ToolStripMenuItem, are skipped; unknown codes leave the item
                // unchanged.
                if (item.GetType() != typeof(ToolStripMenuItem))
                    continue;

                string commandCode = item.Name.Substring(1);

                switch (commandCode)
                {
                    case "VIEW_CONTRACT":
                        item.Visible = olvContract.IsVisible;
                        ((ToolStripMenuItem)item).Checked = listViewDataSet.SortColumnIndex == olvContract.Index;
                        break;

                    case "VIEW_BANK":
                        item.Visible = olvBank.IsVisible;
                        ((ToolStripMenuItem)item).Checked = listViewDataSet.SortColumnIndex == olvBank.Index;
                        break;

                    case "VIEW_USER":
                        item.Visible = olvUsers.IsVisible;
                        ((ToolStripMenuItem)item).Checked = listViewDataSet.SortColumnIndex == olvUsers.Index;
                        break;
                    case "VIEW_MANDANTEN":
                        item.Visible = olvMandators.IsVisible;
                        ((ToolStripMenuItem)item).Checked = listViewDataSet.SortColumnIndex == olvMandators.Index;
                        break;
                    case "VIEW_GROUPS":
                        ((ToolStripMenuItem)item).Checked = listViewDataSet.ShowGroups;
                        break;
                }
            }
        }

        /// <summary>
        /// Strips the same one-character prefix as HandleSortDropDown, so both methods rely on the
        /// same item names. A column code sorts by that column, and unknown codes do nothing.
        /// </summary>
        public void HandleSortDropDownEvent(ToolStripItemClickedEventArgs e)
        {
            string commandCode = e.ClickedItem.Name.Substring(1);
            switch (commandCode)
            {
                case "VIEW_CONTRACT":
                    listViewDataSet.Sort(olvContract);
                    break;
                case "VIEW_BANK":
                    listViewDataSet.Sort(olvBank);
                    break;
                case "VIEW_USER":
                    listViewDataSet.Sort(olvUsers);
                    break;
                case "VIEW_MANDANTEN":
                    listViewDataSet.Sort(olvMandators);
                    break;
                case "VIEW_GROUPS":
                    // Grouping is toggled, then the list is sorted again on the current
                    // SortColumnIndex, so the sort column stays the same.
                    listViewDataSet.ShowGroups = !listViewDataSet.ShowGroups;
                    listViewDataSet.Sort(listViewDataSet.SortColumnIndex);
                    break;
            }
        }

        /// <summary>
        /// The list is refreshed and the deleted-item event raised only when CommonDeleteRows
        /// returns true, that is, after confirmation and both locks.
        /// </summary>
        public override void DeleteItems()
        {
            if (CommonDeleteRows())
            {
                RefreshList();
                base.RaiseDeletedItem();
            }
        }

        private void OnContractChanged()
        {
            RefreshList();
        }

        /// <summary>
        /// Returns false with a message when nothing is selected. It returns false with no further
        /// message here when the user answers No, which is the default button, or when either lock
        /// is not obtained.
        /// </summary>
        private bool CommonDeleteRows()
        {
            if (listViewDataSet.SelectedItems.Count > 0)
            {
                string msg = String.Format(Strings.String46, Strings.String33);

                if (MessageBox.Show(msg,
                                    Strings.String14,
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Exclamation,
                                    MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // The global Valnerel area is locked first, with the one-second span passed to
                    // LockWithRetry, and only then the individual contracts; both locks are held
                    // for the whole deletion and disposed by the using blocks.
                    VALNERELLockArea valnerelLockArea = new VALNERELLockArea();
                    using(Lock lockTest = UserContext.Instance.LockManager.LockWithRetry(this,
                                                                                         new TimeSpan(0,0,1),
                                                                                         valnerelLockArea))
                    {
                        if(lockTest != null)
                        {
                            // Builds one ContractLockArea per selected row from its Valnerel
                            // contract id and contract number, and requests them all in a single
                            // lock call.
                            ContractLockArea[] contractLockAreas = new ContractLockArea[listViewDataSet.SelectedItems.Count];
                            for(int i=0; i < listViewDataSet.SelectedItems.Count; i++)
                            {
                                VWContract c = (VWContract) ((OLVListItem)listViewDataSet.SelectedItems[i]).RowObject;
                                contractLockAreas[i] = new ContractLockArea(c.ValnerelContractId, c.ContractNo);
                            }
                            using(Lock testLock = UserContext.Instance.LockManager.LockWithRetry(this,
                                                                                                 new TimeSpan(0,0,1),
                                                                                                 contractLockAreas))
                            {
                                if(testLock != null)
                                {
                                    // The loop stops at the first DeleteItem that returns false,
                                    // but the method still returns true, so the caller refreshes
                                    // and shows whatever was deleted before that point.
                                    foreach (ListViewItem item in listViewDataSet.SelectedItems)
                                    {
                                        if (!DeleteItem(item))
                                            break;
                                    }
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show(Strings.String13,
                                 Strings.String14,
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Exclamation);
            }
            return false;
        }

        /// <summary>
        /// Deletes the contract from the local data first. Only on success does it drop the
        /// contract's IsoFilter entry and, for contracts created by Valnerel, also delete it
        /// through Valnerel. A failure at either step returns false, which ends the caller's loop.
        /// </summary>
        private bool DeleteItem(ListViewItem item)
        {
            VWContract c = (VWContract)((OLVListItem)item).RowObject;

            string contractId = c.ValnerelContractId;
            string bankClearing = c.ValnerelClearingNo;

            bool result = Contract.DeleteContract((long)c.ContractId);
            if (result)
            {
                IsoFilter.Delete(contractId);

                bool isValnerelContract = ValnerelFinancialBusinessFunctions.IsContractCreatedByValnerel(contractId, c.ValnerelClearingNo, c.BankConnectionTypeName);

                if (isValnerelContract)
                {
                    ValnerelFinancialBusinessFunctions valnerel = new ValnerelFinancialBusinessFunctions();

                    // The control is disabled while the Valnerel deletion runs with this control's
                    // window handle, and is enabled again afterwards.
                    this.Enabled = false;
                    result = valnerel.DeleteContract(this.Handle, contractId, bankClearing);
                    this.Enabled = true;

                    if (!result)
                    {
                        MessageBox.Show(this, Strings.DeleteContractError, Strings.DeleteContract, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            else
            {
                // The error text is String16 with the contract number, a blank line, UserContext's
                // last error message, a blank line, and then String17.
                string errMsg = string.Format(Strings.String16, c.ContractNo);
                errMsg += "\n\n";
                errMsg += UserContext.Instance.LastErrorMessage;
                errMsg += "\n\n";
                errMsg += Strings.String17;

                MessageBox.Show(this, errMsg, null, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            return result;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Removes the ContractChanged handler added in the constructor, so a disposed panel no
            // longer reacts to contract changes.
            if (disposing)
            {
                EventCenter.ContractChanged -= OnContractChanged;
            }

            base.Dispose(disposing);
        }
    }
}
