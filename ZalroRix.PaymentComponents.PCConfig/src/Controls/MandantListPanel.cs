/*
 * Shows all mandators in an object list view with name, description, zero-padded number, assigned
 * users, visible contracts and cloud service abbreviations, and deletes selected mandators after
 * confirmation. Each populate reloads the mandator collection plus the user and contract mapping
 * tables. It also installs per-column getter delegates that close over those tables and over the
 * service lookup supplied by the static ServiceTypesByMandatorIdDelegate. When EventCenter reports
 * a changed mandator list, the panel reloads if visible and otherwise only clears listInitialized;
 * it detaches from that event in Dispose. The sort menu methods map item names, minus their first
 * character, to columns and grouping.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.PaymentComponents.PCConfig.Controls
{
    using ZalroRix.Shared.Resources.Strings;

	 /// <summary>
	 /// Zusammenfassung für MandantListPanel.
	 /// </summary>
	 public class MandantListPanel : ListPanelParent
	 {
        /// <summary>
        /// Static, so one delegate serves every panel instance; it maps a mandator id to its
        /// service abbreviations. While it is null, the cloud services column is empty for all
        /// mandators.
        /// </summary>
        public static Func<Dictionary<int, List<string>>> ServiceTypesByMandatorIdDelegate;

		  private System.ComponentModel.IContainer components;
        /// <summary>
        /// imageList1 becomes SmallImageList and imageList2 LargeImageList in the constructor; the
        /// name column always asks for image index 0.
        /// </summary>
        private ImageList imageList1;
        private ImageList imageList2;
        private OLVColumn olvMand;
        private OLVColumn olvDescription;
        private OLVColumn olvContracts;
        private OLVColumn olvUsers;
        private OLVColumn olvNumber;
        private OLVColumn olvCloudServices;

        #region #### Constructor & Destructor and internal large methods ####

        public MandantListPanel()
		  {
			  InitializeComponent();

			  panelTitle1.Caption= Strings.ADD_MANDANT;
			  listViewDataSet.LargeImageList = imageList2;
			  listViewDataSet.SmallImageList = imageList1;
			  listViewDataSet.ContextMenuStrip.Items["CNEW"].Text = Strings.NEW_MANDANT;
			  listViewDataSet.GroupWithItemCountSingularFormat = Strings.MANDANT_SING;
			  listViewDataSet.GroupWithItemCountFormat = Strings.MANDANT;

			  listViewDataSet.InitializeColumns();

			  listViewDataSet.PopulateListView += new ObjectListView.PopulateListViewHandler(listViewDataSet_PopulateListView);

			  // The handler is removed again in Dispose; until then EventCenter holds a reference
			  // to this panel.
			  EventCenter.MandatorListModified += new EventCenter.MandatorListModifiedHandler(EventCenter_MandatorListModified);

		  }

        /// <summary>
        /// A visible list reloads at once; a hidden one is not reloaded here, only its
        /// listInitialized flag is cleared.
        /// </summary>
        private void EventCenter_MandatorListModified()
        {
            if (listViewDataSet.Visible)
            {
                base.RefreshList();
                return;
            }

            listInitialized = false;
        }

        private void listViewDataSet_PopulateListView(object sender, System.EventArgs e)
        {
            // Full reload with nothing to reselect and no first-row selection.
            this.PopulateDataListView(null, false);
        }

        private Dictionary<int, List<string>> GetMandatorServicesLookupTable()
        {
            return ServiceTypesByMandatorIdDelegate != null ? ServiceTypesByMandatorIdDelegate() : new Dictionary<int, List<string>>();
        }

        /// <summary>
        /// Items, selection and DataSource are cleared first, so if LoadAll fails the list stays
        /// empty. The user and contract tables are read once per call; every cell getter below
        /// scans them again for each row it renders.
        /// </summary>
        protected override void PopulateDataListView(List<object> idsToSelect, bool selectFirst = false)
        {
            listViewDataSet.Items.Clear();
            listViewDataSet.SelectedIndices.Clear();
            listViewDataSet.DataSource = null;

            DataTable userTable = VWUserMandator.GetUserMandatorTable();
            DataTable contractTable = VWContractMandator.GetContractMandatorTable();

            VWMandatorCollection perMandators = new VWMandatorCollection(KindOfDB.UserData);

            // lookup table containing the service types offered by a mandator, mapping from mandatorId to List of service abbreviations
            var mandatorServicesByMandatorId = GetMandatorServicesLookupTable();

            // When LoadAll returns false, neither the getters nor the DataSource are set.
            if (perMandators.LoadAll())
            {
                olvMand.ImageGetter = delegate (object row) { return 0; };
                olvMand.ToolTipGetter = delegate (object row)
                {
                    // The tooltip has three lines: name, description, then the user and contract
                    // counts from AnzUser and AnzContract.
                    string strWork = String.Format("{0}: {1}\n", Strings.NAME, ((VWMandator)row).Name);
                    strWork += String.Format("{0}: {1}\n", Strings.DESCRIPTION, ((VWMandator)row).Description);
                    strWork += String.Format("{0}: {1}, {2}: {3}", Strings.USER, ((VWMandator)row).AnzUser, Strings.CONTRACT, ((VWMandator)row).AnzContract);
                    return strWork;
                };
                olvMand.AspectGetter = delegate (object row) { return ((VWMandator)row).Name; };

                olvDescription.AspectGetter = delegate (object row) { return ((VWMandator)row).Description; };
                // Three-digit zero padding: Number 7 shows as "007", 42 as "042", while 1234 stays
                // "1234".
                olvNumber.AspectGetter = delegate (object row) { return String.Format("{0:000}", ((VWMandator)row).Number); };

                olvContracts.AspectGetter = delegate (object row)
                {
                    // A null table yields an empty cell instead of an exception.
                    if (contractTable == null)
                    {
                        return string.Empty;
                    }
                    var value = string.Empty;
                    foreach (DataRow dataRow in contractTable.Rows)
                    {
                        // Ids are compared as strings, so mandator 5 matches rows whose MandatorId
                        // cell prints as "5". MandatorId.Value throws if the mandator has no id.
                        if (dataRow["MandatorId"].ToString() != ((VWMandator)row).MandatorId.Value.ToString())
                        {
                            continue;
                        }

                        string valnerelCid = null;
                        // A DBNull contract id reaches IsValnerelContractToShow as null.
                        if (dataRow["ValnerelContractId"] != DBNull.Value)
                            valnerelCid = (string)dataRow["ValnerelContractId"];

                        // Contracts that IsValnerelContractToShow rejects are left out of the
                        // comma-separated list.
                        if (!ValnerelFinancialBusinessFunctions.IsValnerelContractToShow(valnerelCid))
                            continue;

                        // The separator goes only between entries, so contracts "K1" and "K2" give
                        // "K1, K2". A DBNull ContractNo adds an empty string, because
                        // DBNull.ToString returns one.
                        if (value.Length > 0)
                            value += ", ";
                        value += dataRow["ContractNo"]?.ToString();
                    }

                    return value;
                };

                olvUsers.AspectGetter = delegate (object row)
                {
                    if (userTable == null)
                    {
                        return string.Empty;
                    }
                    var value = string.Empty;
                    // Same matching as the contracts column, but unfiltered: every user row of the
                    // mandator adds its Name.
                    foreach (DataRow dataRow in userTable.Rows)
                    {
                        if (dataRow["MandatorId"].ToString() != ((VWMandator)row).MandatorId.Value.ToString())
                        {
                            continue;
                        }
                        if (value.Length > 0)
                            value += ", ";
                        value += dataRow["Name"]?.ToString();
                    }
                    return value;
                };

                olvCloudServices.AspectGetter = delegate (object row)
                {
                    var value = string.Empty;
                    var mandatorId = ((VWMandator)row).MandatorId.Value;
                    // A mandator missing from the lookup gets an empty cell; a present one gets
                    // its list joined with ", ", e.g. [A, B] becomes "A, B".
                    if (mandatorServicesByMandatorId.ContainsKey(mandatorId))
                    {
                        value = string.Join(", ", mandatorServicesByMandatorId[mandatorId]);
                    }

                    return value;
                };

                listViewDataSet.RowFormatter = delegate (OLVListItem olvi)
                {
                    // Each list item's Tag carries the MandatorId of its row.
                    olvi.Tag = ((VWMandator)olvi.RowObject).MandatorId;
                };

                // Columns are refreshed after all getters are assigned and before the DataSource
                // is set.
                listViewDataSet.RefreshColumns();

                listViewDataSet.DataSource = perMandators;

                // Explicit ids take precedence: selectFirst counts only when idsToSelect is null.
                // Matching uses List<object>.Contains, i.e. Equals between each listed id and the
                // row's MandatorId, and several ids can select several rows.
                if (idsToSelect != null)
                {
                    foreach (ListViewItem item in listViewDataSet.Items)
                    {
                        var perMandator = (VWMandator)((OLVListItem)item).RowObject;
                        if (idsToSelect.Contains(perMandator.MandatorId))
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
        }

        public void HandleSortDropDown(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                // Exact type check: separators and every other item type, subclasses of
                // ToolStripMenuItem included, are skipped.
                if (item.GetType() != typeof(ToolStripMenuItem))
                {
                    continue;
                }
                // The first character of each item name is dropped before matching, so every name
                // needs at least one character; names matching no case are left unchanged.
                var strCommand = item.Name.Substring(1);
                switch (strCommand)
                {
                    // A column entry is shown only while its column is visible, and checked when
                    // that column is the current sort column.
                    case "VIEW_MANDANT":
                        item.Visible = olvMand.IsVisible;
                        ((ToolStripMenuItem)item).Checked = listViewDataSet.SortColumnIndex == olvMand.Index;
                        break;
                    case "VIEW_DESCRIPTION":
                        item.Visible = olvDescription.IsVisible;
                        ((ToolStripMenuItem)item).Checked = listViewDataSet.SortColumnIndex == olvDescription.Index;
                        break;
                    case "VIEW_NUMBER":
                        item.Visible = olvNumber.IsVisible;
                        ((ToolStripMenuItem)item).Checked = listViewDataSet.SortColumnIndex == olvNumber.Index;
                        break;
                    case "VIEW_USER":
                        item.Visible = olvUsers.IsVisible;
                        ((ToolStripMenuItem)item).Checked = listViewDataSet.SortColumnIndex == olvUsers.Index;
                        break;
                    case "VIEW_CONTRACT":
                        item.Visible = olvContracts.IsVisible;
                        ((ToolStripMenuItem)item).Checked = listViewDataSet.SortColumnIndex == olvContracts.Index;
                        break;
                    // The grouping entry stays visible; its check mirrors ShowGroups.
                    case "VIEW_GROUPS":
                        ((ToolStripMenuItem)item).Checked = listViewDataSet.ShowGroups;
                        break;
                }
            }
        }

        public void HandleSortDropDownEvent(ToolStripItemClickedEventArgs e)
        {
            // Uses the same name scheme as HandleSortDropDown: the first character is dropped
            // before matching.
            var strCommand = e.ClickedItem.Name.Substring(1);
            switch (strCommand)
            {
                case "VIEW_MANDANT":
                    listViewDataSet.Sort(olvMand);
                    break;
                case "VIEW_DESCRIPTION":
                    listViewDataSet.Sort(olvDescription);
                    break;
                case "VIEW_NUMBER":
                    listViewDataSet.Sort(olvNumber);
                    break;
                case "VIEW_USER":
                    listViewDataSet.Sort(olvUsers);
                    break;
                case "VIEW_CONTRACT":
                    listViewDataSet.Sort(olvContracts);
                    break;
                case "VIEW_GROUPS":
                    // After grouping is toggled, the list is sorted again by the current sort
                    // column index.
                    listViewDataSet.ShowGroups = !listViewDataSet.ShowGroups;
                    listViewDataSet.Sort(listViewDataSet.SortColumnIndex);
                    break;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Warns and stops when nothing is selected. The refresh, DeletedItem and account-list
        /// notifications run only when CommonDeleteRows returns true.
        /// </summary>
        public override void DeleteItems()
        {
            if (listViewDataSet.SelectedItems.Count <= 0)
            {
                MessageBox.Show(Strings.MSG_SEL_DELETED, Strings.APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            DalDBManager.CloseAllConnections();

            if (CommonDeleteRows())
            {
                base.RefreshList();
                // MandantContainer handles DeletedItem by raising refreshes for the contract and
                // user lists.
                base.RaiseDeletedItem();
                EventCenter.FireAccountListModified();
            }
        }

        /// <summary>
        /// Returns false when nothing is selected or the user answers No, which is the default
        /// button. Once the user confirms, it returns true no matter how many mandators were
        /// actually deleted.
        /// </summary>
        private bool CommonDeleteRows()
        {
            if (listViewDataSet.SelectedItems.Count > 0)
            {
                string strMessage = string.Format(Strings.DEL_REFS, Strings.ADD_MANDANT);
                if (MessageBox.Show(strMessage, Strings.APP_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    foreach (ListViewItem item in listViewDataSet.SelectedItems)
                    {
                        var perMandator = (VWMandator)((OLVListItem)item).RowObject;
                        var lMandatorNumber = perMandator.Number.Value;
                        // The current mandator is recognised by Number, not MandatorId, and is
                        // never deleted; a warning is shown and the loop moves on to the next
                        // selected item.
                        if (UserContext.Instance.CurrentMandatorNumber == lMandatorNumber)
                        {
                            string sMessage = String.Format(Strings.MSG_DEL_MANID_CURRENTUSER, perMandator.Name);
                            sMessage += "\n";
                            sMessage += Strings.DEL_CURRENT_MAN;
                            sMessage += "\n\n";
                            sMessage += Strings.MANID_NOT_DELETED;
                            MessageBox.Show(this, sMessage, null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            try
                            {
                                Mandator.DeleteMandator(perMandator.MandatorId.Value);
                            }
                            catch (ObjectsNotDeletableException ex)
                            {
                                // The objects blocking the deletion are listed to the user, and
                                // the loop then continues with the remaining selected mandators.
                                Utilities.LogException(ex);
                                var sMessage = $"{Strings.MANDATOR_CONTAINS_DELETED_CONTRACTS}\n\n{IEnumerables.ToText(ex.Objects)}";
                                MessageBox.Show(this, sMessage, null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            catch (Exception ex)
                            {
                                // Any other failure is logged and reported, and break ends the
                                // loop, so mandators selected after this one are not attempted.
                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.SC, ex);
                                string sMessage = String.Format(Strings.MSG_DEL_MANID_CURRENTUSER, lMandatorNumber);
                                sMessage += "\n\n";
                                sMessage += Exceptions.ToUserText(ex);
                                sMessage += "\n\n";
                                sMessage += Strings.MANID_NOT_DELETED;
                                MessageBox.Show(this, sMessage, null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                break;
                            }
                        }
                    }
                    return true;
                }
            }
            return false;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            if (disposing)
            {
                // Removing a fresh delegate instance works because delegates compare equal by
                // target and method; this detaches the panel from EventCenter.
                EventCenter.MandatorListModified -= new EventCenter.MandatorListModifiedHandler(EventCenter_MandatorListModified);
            }
            base.Dispose(disposing);
        }

		  #region Vom Komponenten-Designer generierter Code
		  /// <summary>
		  /// Erforderliche Methode für die Designerunterstützung. 
		  /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		  /// </summary>
		  private void InitializeComponent()
		  {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MandantListPanel));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.olvMand = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvDescription = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvContracts = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvUsers = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvNumber = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvCloudServices = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTitle1
            // 
            resources.ApplyResources(this.panelTitle1, "panelTitle1");
            // 
            // listViewDataSet
            // 
            this.listViewDataSet.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvMand,
            this.olvDescription,
            this.olvNumber,
            this.olvUsers,
            this.olvContracts,
            this.olvCloudServices});
            resources.ApplyResources(this.listViewDataSet, "listViewDataSet");
            this.listViewDataSet.Tag = "MandantListView";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "mand16.png");
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "mand32.png");
            // 
            // olvMand
            // 
            this.olvMand.AspectName = "Mandant";
            this.olvMand.Tag = "Mandant";
            resources.ApplyResources(this.olvMand, "olvMand");
            // 
            // olvDescription
            // 
            this.olvDescription.AspectName = "Description";
            this.olvDescription.Tag = "Description";
            resources.ApplyResources(this.olvDescription, "olvDescription");
            // 
            // olvContracts
            // 
            this.olvContracts.AspectName = "Contracts";
            this.olvContracts.Tag = "Contracts";
            resources.ApplyResources(this.olvContracts, "olvContracts");
            // 
            // olvUsers
            // 
            this.olvUsers.AspectName = "Users";
            this.olvUsers.Tag = "Users";
            resources.ApplyResources(this.olvUsers, "olvUsers");
            // 
            // olvNumber
            // 
            this.olvNumber.AspectName = "Number";
            this.olvNumber.Tag = "Number";
            resources.ApplyResources(this.olvNumber, "olvNumber");
            // 
            // olvCloudServices
            // 
            this.olvCloudServices.AspectName = "CloudServices";
            this.olvCloudServices.Tag = "CloudServices";
            resources.ApplyResources(this.olvCloudServices, "olvCloudServices");
            // 
            // MandantListPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "MandantListPanel";
            this.Tag = "MandantListView";
            this.Controls.SetChildIndex(this.panelTitle1, 0);
            this.Controls.SetChildIndex(this.listViewDataSet, 0);
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).EndInit();
            this.ResumeLayout(false);

		  }
		  #endregion
	 }
}
