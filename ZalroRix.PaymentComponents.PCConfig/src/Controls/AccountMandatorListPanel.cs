/*
 * Shows accounts in an object list view, limited to accounts whose mandator id exists in the
 * mandator table, with columns for mandator, number, bank code, description and an active-state
 * icon. PopulateDataListView rebuilds the whole list from the database. It runs on the list view's
 * populate event, on the account-list and mandator-list modified events, and after the mandator
 * dialog closes; the contract-changed event calls RefreshList. The sort menu helpers map menu item
 * names to columns, and the delete helpers remove selected contracts locally and, for
 * Valnerel-created ones, through ValnerelFinancialBusinessFunctions under locks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.WaitCursor;
using ZalroRix.Shared.Core.LockAreas;
using ZalroRix.Shared.Core.Locking;

namespace ZalroRix.PaymentComponents.PCConfig.Controls
{
    /// <summary>
    /// Lists the accounts together with their mandators
    /// </summary>
    public class AccountMandatorListPanel : ListPanelParent
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The small and large image lists share their index order, so one status index picks
        /// matching images in both views.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.ToolStripMenuItem CNEW;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem CEDIT;
        private System.Windows.Forms.ToolStripMenuItem CDELETE;
        /// <summary>
        /// Columns are added in the order mandator, account, bank, description, status; the sort
        /// menu helpers refer to them by field, not by position.
        /// </summary>
        private OLVColumn olvAccount;
        private OLVColumn olvBank;
        private OLVColumn olvDesc;
        private OLVColumn olvMandator;
        private OLVColumn olvStatus;


        /// <summary>
        /// Initializes a new instance of the <see cref="AccountMandatorListPanel"/> class.
        /// </summary>
        public AccountMandatorListPanel()
        {
            // Must run first, because the lines below use panelTitle1 and listViewDataSet, which
            // it configures.
            InitializeComponent();
            panelTitle1.Caption = Strings.TitleAccountMandator;

            listViewDataSet.LargeImageList = imageList2;
            listViewDataSet.SmallImageList = imageList1;

            listViewDataSet.GroupWithItemCountSingularFormat = Strings.String40;
            listViewDataSet.GroupWithItemCountFormat = Strings.String41;
            listViewDataSet.InitializeColumns();
            listViewDataSet.PopulateListView += new ObjectListView.PopulateListViewHandler(listViewDataSet_PopulateListView);

            // AccountMandatorContainer fires ContractChanged after a contract dialog is confirmed,
            // so every subscribed instance reloads then.
            EventCenter.ContractChanged += OnContractChanged;

            // subscribe events
            EventCenter.AccountListModified += EventCenter_AccountListModified;
            // Both list-modified events trigger a full reload with nothing to reselect.
            EventCenter.MandatorListModified += EventCenter_MandatorListModified;
        }

        private void EventCenter_MandatorListModified()
        {
            PopulateDataListView(null);
        }

        private void EventCenter_AccountListModified()
        {
            PopulateDataListView(null);
        }

        #region Event handling


        /// <summary>
        /// Handles the PopulateListView event of the listViewDataSet control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void listViewDataSet_PopulateListView(object sender, EventArgs e)
        {
            PopulateDataListView(null);
        }
        #endregion

        /// <summary>
        /// Populates the list view.
        /// </summary>
        protected override void PopulateDataListView(List<object> idsToSelect, bool selectFirst = false)
        {
            // Clear current data
            listViewDataSet.Items.Clear();
            // Items, selection and data source are cleared before the new query, so a failing load
            // leaves an empty list instead of stale rows.
            listViewDataSet.SelectedIndices.Clear();
            listViewDataSet.DataSource = null;
            MandatorCollection mc = new MandatorCollection(KindOfDB.UserData, DbOpenMode.Normal);
            VWAccountCollection retVal = new VWAccountCollection(KindOfDB.UserData, DbOpenMode.Normal);
            // Adds a subquery condition: only accounts whose MandatorId appears in the mandator
            // table's MandatorId column are loaded.
            retVal.Query.Where(retVal.Query.MandatorId.In(mc.Query.Select(mc.Query.MandatorId)));

            // versteckte Kontis nur mit Shift-Strg anzeigen
            if (!KeyIsPressed(Keys.Shift) || !KeyIsPressed(Keys.Control))
            {
                // Applied unless both keys are down; for example, Shift alone or Ctrl alone still
                // hides bank code "99999". The key state is read when this method runs, not when
                // the reload was requested.
                retVal.Query.Where(retVal.Query.Bc != "99999");
            }

            retVal.Query.Load();
            // The full mandator collection is loaded for the per-row lookup in the mandator
            // column.
            mc.LoadAll();

            // The getters are reassigned on each reload so they capture the freshly loaded
            // mandator collection; each one casts the row to VWAccount.
            olvAccount.AspectGetter = (r => (r as VWAccount).Number);
            olvBank.AspectGetter = (r => (r as VWAccount).Bc);
            olvDesc.AspectGetter = (r => (r as VWAccount).Description);
            // The account's mandator is looked up in the loaded collection. An account with no
            // matching mandator shows an empty cell.
            olvMandator.AspectGetter = (r =>
                                            {
                                                // der Einfachheit halber wird immer der erste gefundene genommen

                                                // dirty zum Speicher sparen
                                                Mandator found = mc.FindByPrimaryKey((r as VWAccount).MandatorId.Value);
                                                if (found != null)
                                                {
                                                    // Returns the mandator's id, so the column shows the
                                                    // key found in mc, not a name.
                                                    return found.MandatorId;
                                                }
                                                else
                                                {
                                                    return null;
                                                }
                                            });
            olvStatus.AspectGetter = (r => (r as VWAccount).Active);
            // The status image is the account's active flag, indexed into imageList1/imageList2 (0
            // contract, 1 nok, 2 ok).
            olvStatus.ImageGetter = (r => Utilities.GetSafeBool((r as VWAccount).Active) ? 2 : 1);
            // Columns are refreshed after the getters change and before the data source is bound.
            listViewDataSet.RefreshColumns();

            // set the datasource
            listViewDataSet.DataSource = retVal;
        }
        private static bool KeyIsPressed(Keys key)
        {
            // ModifierKeys is the current keyboard state; for Keys.Shift the masked value equals
            // Keys.Shift only while a Shift key is held.
            return (ModifierKeys & key) == key;
        }

        /// <summary>
        /// Handles the sort dropdown.
        /// </summary>
        /// <param name="items">The items.</param>
        public void HandleSortDropDown(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                // Exact type test: separators and subclasses of ToolStripMenuItem are skipped.
                if (item.GetType() == typeof(ToolStripMenuItem))
                {
                    // The first character of the item name is dropped, so an item named
                    // "CVIEW_BANK" matches "VIEW_BANK"; an empty name makes Substring throw.
                    switch (item.Name.Substring(1))
                    {
                        case "VIEW_CONTRACT":
                            // Each sort entry is shown only while its column is visible, and it is
                            // checked when that column is the current sort column.
                            item.Visible = olvAccount.IsVisible;
                            ((ToolStripMenuItem)item).Checked = (listViewDataSet.SortColumnIndex == olvAccount.Index);
                            break;
                        case "VIEW_BANK":
                            item.Visible = olvBank.IsVisible;
                            ((ToolStripMenuItem)item).Checked = (listViewDataSet.SortColumnIndex == olvBank.Index);
                            break;
                        case "VIEW_USER":
                            item.Visible = olvDesc.IsVisible;
                            ((ToolStripMenuItem)item).Checked = (listViewDataSet.SortColumnIndex == olvDesc.Index);
                            break;
                        // The groups entry stays visible and mirrors ShowGroups.
                        case "VIEW_GROUPS":
                            ((ToolStripMenuItem)item).Checked = listViewDataSet.ShowGroups;
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Handles the sort dropdown event.
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.Forms.ToolStripItemClickedEventArgs"/> instance containing the event data.</param>
        public void HandleSortDropDownEvent(ToolStripItemClickedEventArgs e)
        {
            // Uses the same name rule as HandleSortDropDown; items that match no case do nothing.
            switch (e.ClickedItem.Name.Substring(1))
            {
                case "VIEW_CONTRACT":
                    listViewDataSet.Sort(olvAccount);
                    break;
                case "VIEW_BANK":
                    listViewDataSet.Sort(olvBank);
                    break;
                case "VIEW_USER":
                    listViewDataSet.Sort(olvDesc);
                    break;
                case "VIEW_GROUPS":
                    listViewDataSet.ShowGroups = !listViewDataSet.ShowGroups;
                    // Re-sorting on the current column rebuilds the view with or without groups.
                    listViewDataSet.Sort(listViewDataSet.SortColumnIndex);
                    break;
            }
        }


        #region Common functions

        public override void DeleteItems()
        {

        }

        /// <summary>
        /// Respond contract change event
        /// </summary>
        void OnContractChanged()
        {
            RefreshList();
        }

        /// <summary>
        /// Asks for confirmation with No as the default button, takes the Valnerel lock area, then
        /// one ContractLockArea per selected row, each with a one-second retry span. It then
        /// deletes rows in selection order and stops at the first failed DeleteItem. It returns
        /// true once both locks were obtained, whatever the deletions gave; No, an empty selection
        /// or a missing lock give false.
        /// </summary>
        bool CommonDeleteRows()
        {

            if (listViewDataSet.SelectedItems.Count > 0)
            {

                string message = string.Format(Strings.String46, Strings.String33);

                DialogResult delresultsingle = MessageBox.Show(message, Strings.String14, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

                if (delresultsingle == DialogResult.Yes)
                {
                    VALNERELLockArea valnerelLockArea = new VALNERELLockArea();
                    // A null result from LockWithRetry skips the deletion; C# allows using on a
                    // null reference.
                    using (Lock valnerelLock = UserContext.Instance.LockManager.LockWithRetry(this, new TimeSpan(0, 0, 1), valnerelLockArea))
                    {
                        if (valnerelLock != null)
                        {
                            ContractLockArea[] lockAreas = new ContractLockArea[listViewDataSet.SelectedItems.Count];
                            for (int i = 0; i < listViewDataSet.SelectedItems.Count; i++)
                            {
                                VWContract contract = (VWContract)((OLVListItem)listViewDataSet.SelectedItems[i]).RowObject;
                                // Rows are read as VWContract; each lock area is keyed by the
                                // Valnerel contract id and the contract number.
                                lockAreas[i] = new ContractLockArea(contract.ValnerelContractId, contract.ContractNo);
                            }

                            using (Lock valnerelSelectedContractLock = UserContext.Instance.LockManager.LockWithRetry(this, new TimeSpan(0, 0, 1), lockAreas))
                            {
                                if (valnerelSelectedContractLock != null)
                                {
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
                else
                {
                    return false;
                }
            }
            return false;

        }

        /// <summary>
        /// Common delete row function
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        bool DeleteItem(ListViewItem item)
        {
            // Deletes the contract locally first. Only on success, and only for contracts
            // IsContractCreatedByValnerel accepts, does the bank-side delete run, and its result
            // becomes the return value. A local failure shows String16 with the contract number,
            // UserContext's last error and String17.
            VWContract contract = (VWContract)((OLVListItem)item).RowObject;
            string valnerelContractId = contract.ValnerelContractId;
            string clearingNumber = contract.ValnerelClearingNo;
            bool deleted = Contract.DeleteContract(contract.ContractId.Value);

            if (deleted)
            {
                bool isCreatedByValnerel = ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL.ValnerelFinancialBusinessFunctions.IsContractCreatedByValnerel(valnerelContractId, contract.ValnerelClearingNo, contract.BankConnectionTypeName);
                if (isCreatedByValnerel)
                {
                    Shared.FinancialBusinessFunctions.VALNEREL.ValnerelFinancialBusinessFunctions ValnerelFinancialBusinessFunctions = new Shared.FinancialBusinessFunctions.VALNEREL.ValnerelFinancialBusinessFunctions();
                    // The panel is disabled only around the bank-side call.
                    this.Enabled = false;
                    deleted = ValnerelFinancialBusinessFunctions.DeleteContract(this.Handle, valnerelContractId, clearingNumber);
                    this.Enabled = true;
                    if (!deleted)
                    {
                        MessageBox.Show(this, Strings.DeleteContractError, Strings.DeleteContract, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            else
            {
                string message = string.Format(PCConfig.Strings.String16, contract.ContractNo);
                message += "\n\n";
                message += UserContext.Instance.LastErrorMessage;
                message += "\n\n" + Strings.String17;

                MessageBox.Show(this, message, null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return deleted;
        }

        #endregion

        private void listViewDataSet_DoubleClick_1(object sender, EventArgs e)
        {
            var item = listViewDataSet.SelectedItem;

            // The dialog opens for the current mandator from UserContext, and the selected row is
            // not passed; once it closes, whatever its result, the list is reloaded.
            int mandantorId = UserContext.Instance.CurrentMandatorId;

            PCConfig.Forms.DlgAccountMandator f = new Forms.DlgAccountMandator(mandantorId);
            f.ShowDialog();
            PopulateDataListView(null);
        }

        private void listViewDataSet_MouseClick(object sender, MouseEventArgs e)
        {
            // Wired to MouseUp, so releasing the right button opens the same dialog as a
            // double-click.
            if (e.Button == MouseButtons.Right)
            {
                listViewDataSet_DoubleClick_1(sender, e);
            }
        }


        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components owns both image lists, so disposing it releases them.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows.Forms Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountMandatorListPanel));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.CNEW = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.CEDIT = new System.Windows.Forms.ToolStripMenuItem();
            this.CDELETE = new System.Windows.Forms.ToolStripMenuItem();
            this.olvAccount = new OLVColumn();
            this.olvBank = new OLVColumn();
            this.olvDesc = new OLVColumn();
            this.olvMandator = new OLVColumn();
            this.olvStatus = new OLVColumn();
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTitle1
            // 
            resources.ApplyResources(this.panelTitle1, "panelTitle1");
            // 
            // listViewDataSet
            // 
            this.listViewDataSet.CausesValidation = false;
            this.listViewDataSet.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.olvMandator, this.olvAccount, this.olvBank, this.olvDesc, this.olvStatus });
            this.listViewDataSet.ContextMenuStrip = null;
            this.listViewDataSet.MultiSelect = false;
            resources.ApplyResources(this.listViewDataSet, "listViewDataSet");
            this.listViewDataSet.Tag = "AccountMandatorListView";
            this.listViewDataSet.DoubleClick += new System.EventHandler(this.listViewDataSet_DoubleClick_1);
            this.listViewDataSet.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listViewDataSet_MouseClick);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "ebanking_vertraege.png");
            this.imageList1.Images.SetKeyName(1, "nok12.png");
            this.imageList1.Images.SetKeyName(2, "ok12.png");
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "contract32.png");
            this.imageList2.Images.SetKeyName(1, "nok16.png");
            this.imageList2.Images.SetKeyName(2, "ok16.png");
            // 
            // CNEW
            // 
            this.CNEW.Image = Images.page_add;
            this.CNEW.Name = "CNEW";
            resources.ApplyResources(this.CNEW, "CNEW");
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // CEDIT
            // 
            this.CEDIT.Image = Images.page_white_edit;
            this.CEDIT.Name = "CEDIT";
            resources.ApplyResources(this.CEDIT, "CEDIT");
            // 
            // CDELETE
            // 
            this.CDELETE.Image = Images.page_del;
            this.CDELETE.Name = "CDELETE";
            resources.ApplyResources(this.CDELETE, "CDELETE");
            // 
            // olvAccount
            // 
            this.olvAccount.AspectName = "Account";
            this.olvAccount.Tag = "Account";
            resources.ApplyResources(this.olvAccount, "olvAccount");
            // 
            // olvBank
            // 
            this.olvBank.AspectName = "Bank";
            this.olvBank.Tag = "Bank";
            resources.ApplyResources(this.olvBank, "olvBank");
            // 
            // olvDesc
            // 
            this.olvDesc.AspectName = "Desc";
            this.olvDesc.Tag = "Desc";
            resources.ApplyResources(this.olvDesc, "olvDesc");
            // 
            // olvMandator
            // 
            this.olvMandator.AspectName = "Mandator";
            this.olvMandator.Tag = "Mandator";
            resources.ApplyResources(this.olvMandator, "olvMandator");
            // 
            // olvStatus
            // 
            this.olvStatus.AspectName = "Status";
            this.olvStatus.Tag = "Status";
            resources.ApplyResources(this.olvStatus, "olvStatus");
            // 
            // AccountMandatorListPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "AccountMandatorListPanel";
            this.Tag = "AccountMandatorListView";
            this.Controls.SetChildIndex(this.listViewDataSet, 0);
            this.Controls.SetChildIndex(this.panelTitle1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
