/*
 * Shows the users of the config database in a data list view, with columns for name, description,
 * contracts, mandators, admin flag, two-factor state and cloud membership. PopulateDataListView
 * loads its lookup data once per call: contract and mandator tables, cloud user ids and two-factor
 * states. The per-row getters read from these captured snapshots until the next populate. The sort
 * menu handlers map menu item names to columns. DeleteItems checks and confirms the selection,
 * locks every selected user, deletes them, then refreshes the list and raises the deleted event.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Locking;
using ZalroRix.Shared.Core.LockAreas;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.PaymentComponents.PCConfig.Controls
{
	public partial class UserListPanel : ListPanelParent
	{
		public UserListPanel()
		{
			InitializeComponent();

			this.panelTitle1.Caption = Strings.String20; // "Benutzer";

			this.listViewDataSet.LargeImageList = imageList2;
			this.listViewDataSet.SmallImageList = this.imageList1;

			// The context menu is indexed by the key "CNEW". If no item has that name, the indexer
			// returns null and setting Text throws.
			this.listViewDataSet.ContextMenuStrip.Items["CNEW"].Text = Strings.String29; // "Benutzer";

			this.listViewDataSet.GroupWithItemCountSingularFormat = Strings.String44;
			this.listViewDataSet.GroupWithItemCountFormat = Strings.String45;


			// install columns
			this.listViewDataSet.InitializeColumns();
			// Repopulating from this event passes null ids and the default selectFirst of false,
			// so nothing is reselected.
			this.listViewDataSet.PopulateListView += listViewDataSet_PopulateListView;
		}

		void listViewDataSet_PopulateListView(object sender, System.EventArgs e)
		{
			this.PopulateDataListView(null);
		}

		/// <summary>
		/// This is a static hook that is set from outside. While it is unset, GetCloudUserIds
		/// returns an empty set, so no user shows as cloud and none is blocked from deletion as a
		/// cloud user.
		/// </summary>
		public static Func<HashSet<int>> GetCloudUserIdsDelegate;

		private HashSet<int> GetCloudUserIds()
		{
			var func = UserListPanel.GetCloudUserIdsDelegate;
			if (func != null)
				return func();

			return new HashSet<int>();
		}

		private Dictionary<int, TwoFactorAuthentificationState> GetTwoFactorAuthentificatorStates()
		{
			var result = new Dictionary<int, TwoFactorAuthentificationState>();
			// If LoadAll fails, the dictionary stays empty and every row shows the None state. If
			// a user id appears twice, the later entry overwrites the earlier one.
			var users = new UserCollection(KindOfDB.ConfigDB);
			if (users.LoadAll())
			{
				foreach (var user in users)
				{
					result[user.UserId.Value] = TwoFactorAuthentificationStateExtensions.DetermineState(user.OTPWSecret, user.OTPWInitialPassword);
				}
			}
			return result;
		}

		/// <summary>
		/// This function populates the ListView from the data source and selects and makes visible
		/// the elements whose ids are in "idsToSelect". If no ids are given and "selectFirst" is set,
		/// the first element of ListView is selected.
		/// </summary>
		/// <param name="idsToSelect">User-IDs</param>
		protected override void PopulateDataListView(List<object> idsToSelect, bool selectFirst = false)
		{
			// Items, selection and data source are all cleared before rebinding, so a failed load
			// below leaves an empty list.
			this.listViewDataSet.Items.Clear();
			this.listViewDataSet.SelectedIndices.Clear();
			this.listViewDataSet.DataSource = null;

			// These tables are fetched once per populate and captured by the column getters, which
			// return an empty string if a table is null.
			DataTable contractTable = VWContractUser.GetContractUserTable();
			DataTable mandatorTable = VWUserMandator.GetMandatorUserTable();

			VWUserCollection users = new VWUserCollection(KindOfDB.ConfigDB);
			var cloudUserIds = GetCloudUserIds();

			var twoFactorAuthentificationStates = GetTwoFactorAuthentificatorStates();
			String strWork;
			if (users.LoadAll())
			{
				this.olvUser.ImageGetter = (row) => { return 0; };
				this.olvUser.ToolTipGetter = (row) =>
				{
					strWork = string.Format("{0}: {1}\n", Strings.String20, ((VWUser)row).Name);
					strWork += string.Format("{0}: {1}\n", Strings.String32, ((VWUser)row).Description);
					strWork += string.Format("{0}: {1}, {2}: {3}", Strings.String33, ((VWUser)row).AnzContract, Strings.String5, ((VWUser)row).AnzMand);
					return strWork;
				};
				this.olvUser.AspectGetter = (row) => { return ((VWUser)row).Name; };
				this.olvDescription.AspectGetter = (row) => { return ((VWUser)row).Description; };
				this.olvContracts.AspectGetter = (row) =>
				{
					// Each row scans the whole table and compares UserID as text. For example,
					// user 7 matches only rows whose UserID reads "7". Only contracts that
					// IsValnerelContractToShow accepts are listed, joined by ", ". A DBNull
					// contract id is passed as null.
					if (contractTable == null)
						return string.Empty;

					var result = string.Empty;
					foreach (DataRow dr in contractTable.Rows)
					{
						if (dr["UserID"].ToString() == ((VWUser)row).UserId.Value.ToString())
						{
							string valnerelContractId = null;
							if (dr["ValnerelContractId"] != DBNull.Value)
								valnerelContractId = (string)dr["ValnerelContractId"];

							if (ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL.ValnerelFinancialBusinessFunctions.IsValnerelContractToShow(valnerelContractId))
							{
								if (result.Length > 0)
									result += ", ";
								result += dr["ContractNo"]?.ToString();
							}
						}
					}
					return result;
				};
				this.olvMandators.AspectGetter = (row) =>
				{
					if (mandatorTable == null)
						return string.Empty;

					var result = string.Empty;
					foreach (DataRow dr in mandatorTable.Rows)
					{
						// Uses the same text match as the contracts column. Every matching
						// mandator is listed, with no filter.
						if (dr["UserID"].ToString() == ((VWUser)row).UserId.Value.ToString())
						{
							if (result.Length > 0)
								result += ", ";
							result += dr["Mandator"]?.ToString();
						}
					}
					return result;
				};
				this.olvAdmin.AspectGetter = (row) =>
				{
					// Returns "1" only when Type equals 1. A null Type or any other value gives
					// "0".
					if (((VWUser)row).Type != null)
					{
						if (((VWUser)row).Type == 1)
						{
							return "1";
						}
					}
					return "0";
				};
				this.olvCloud.AspectGetter = (row) =>
				{
					if (cloudUserIds.Contains(((VWUser)row).UserId.Value))
					{
						return "1";
					}
					return "0";
				};
				this.olvGoogleAuthenticator.AspectGetter = (row) =>
				{
					TwoFactorAuthentificationState state;
					if (twoFactorAuthentificationStates.TryGetValue(((VWUser)row).UserId.Value, out state))
						return state;
					return TwoFactorAuthentificationState.None;
				};
				// "1" renders the ok image, and "0" renders no image.
				this.olvAdmin.Renderer = new MappedImageRenderer(
					"1", Images.ok, "0", null);
				this.olvCloud.Renderer = new MappedImageRenderer(
					"1", Images.ok, "0", null);
				// Confirmed shows the ok image, Initialized shows a second image, and None shows
				// none. Users missing from the dictionary fall back to None in the getter above.
				this.olvGoogleAuthenticator.Renderer = new MappedImageRenderer(
					TwoFactorAuthentificationState.Confirmed, Images.ok,
					TwoFactorAuthentificationState.Initialized, Images.Pain002StatusAcceptedTechnical,
					TwoFactorAuthentificationState.None, null);
				// Each item's Tag carries its user id.
				this.listViewDataSet.RowFormatter = (olvi) =>
				{
					olvi.Tag = ((VWUser)olvi.RowObject).UserId;
				};

				this.listViewDataSet.RefreshColumns();
				this.listViewDataSet.DataSource = users;

				// Contains uses object equality on the boxed ids. A boxed int? with a value equals
				// a boxed int, so the List<object> { nUserId } from the container matches. Every
				// matching item is selected and scrolled into view.
				if (idsToSelect != null)
				{
					foreach (ListViewItem lvi in this.listViewDataSet.Items)
					{
						VWUser user = (VWUser)((OLVListItem)lvi).RowObject;
						if (idsToSelect.Contains(user.UserId))
						{
							lvi.Selected = lvi.Focused = true;
							lvi.EnsureVisible();
						}
					}
				}
				else if (selectFirst && (this.listViewDataSet.Items.Count > 0))
				{
					// Select first element by default
					this.listViewDataSet.Items[0].Selected = this.listViewDataSet.Items[0].Focused = true;
				}
			}
		}

		/// <summary>
		/// Setzen der Haeckchen fuer Sortierung je nach Parameter
		/// </summary>
		public void HandleSortDropDown(ToolStripItemCollection items)
		{
			foreach (ToolStripItem item in items)
			{
				// Only menu items are handled. Separators and other item types are skipped.
				if (item.GetType() != typeof(ToolStripMenuItem))
					continue;

				// The first character of the item name is dropped before matching, so a name like
				// "XVIEW_NAME" matches "VIEW_NAME". An entry is visible only while its column is
				// visible, and checked when that column is the sort column. The admin, two-factor
				// and cloud columns have no entry.
				switch (item.Name.Substring(1))
				{
					case "VIEW_NAME":
						item.Visible = this.olvUser.IsVisible;
						((ToolStripMenuItem)item).Checked = this.listViewDataSet.SortColumnIndex == this.olvUser.Index;
						break;
					case "VIEW_DESCRIPTION":
						item.Visible = this.olvDescription.IsVisible;
						((ToolStripMenuItem)item).Checked = this.listViewDataSet.SortColumnIndex == this.olvDescription.Index;
						break;
					case "VIEW_CONTRACTS":
						item.Visible = this.olvContracts.IsVisible;
						((ToolStripMenuItem)item).Checked = this.listViewDataSet.SortColumnIndex == this.olvContracts.Index;
						break;
					case "VIEW_MANDANTEN":
						item.Visible = this.olvMandators.IsVisible;
						((ToolStripMenuItem)item).Checked = this.listViewDataSet.SortColumnIndex == this.olvMandators.Index;
						break;
						
					// The groups entry mirrors ShowGroups instead of a sort column.
					case "VIEW_GROUPS":
						((ToolStripMenuItem)item).Checked = this.listViewDataSet.ShowGroups;
						break;
				}
			}
		}

		/// <summary>
		/// Setzen des eingestellten Sort in der Liste
		/// </summary>
		public void HandleSortDropDownEvent(ToolStripItemClickedEventArgs e)
		{
			switch (e.ClickedItem.Name.Substring(1))
			{
				case "VIEW_NAME":
					this.listViewDataSet.Sort(this.olvUser);
					break;
				case "VIEW_DESCRIPTION":
					this.listViewDataSet.Sort(this.olvDescription);
					break;
				case "VIEW_CONTRACTS":
					this.listViewDataSet.Sort(this.olvContracts);
					break;
				case "VIEW_MANDANTEN":
					this.listViewDataSet.Sort(this.olvMandators);
					break;
				case "VIEW_GROUPS":
					this.listViewDataSet.ShowGroups = !this.listViewDataSet.ShowGroups;
					// Toggles grouping, then sorts again on the current sort column.
					this.listViewDataSet.Sort(this.listViewDataSet.SortColumnIndex);
					break;
			}
		}

		public override void DeleteItems()
		{
			// The list is refreshed and DeletedItem is raised only when CommonDeleteRows reports a
			// deletion pass.
			if (this.CommonDeleteRows())
			{
				base.RefreshList();
				base.RaiseDeletedItem();
			}
		}

		private Boolean CommonDeleteRows()
		{
			// An empty selection shows a warning and deletes nothing.
			if (this.listViewDataSet.SelectedItems.Count <= 0)
			{
				MessageBox.Show(Strings.String112, Strings.String14, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			var cloudUserIds = GetCloudUserIds();

			VWUser user;
			Boolean adminExists = false;
			var cloud = false;
			// The whole selection is checked first. Any cloud user, or a user named exactly
			// "Administrator", blocks the entire deletion. The cloud check runs first, so if both
			// occur, only the cloud message appears.
			for (int cnt = 0; cnt < this.listViewDataSet.SelectedItems.Count; cnt++)
			{
				user = (VWUser)((OLVListItem)this.listViewDataSet.SelectedItems[cnt]).RowObject;
				if (user.Name == "Administrator")
					adminExists = true;
				if (cloudUserIds.Contains(user.UserId.Value))
					cloud = true;
			}
			if (cloud)
			{
				MessageBox.Show(this, Strings.CloudUserCannotBeDeleted, Strings.String20/*Benutzer*/, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			if (adminExists)
			{
				MessageBox.Show(this, Strings.AdministratorCannotBeDeleted, Strings.String20/*Benutzer*/, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			String strWork = String.Format(Strings.String46, Strings.String47);
			// The default button is No (Button2), so pressing Enter cancels.
			if (MessageBox.Show(strWork, Strings.String14, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				var locks = new UserLockArea[this.listViewDataSet.SelectedItems.Count];
				for (int cnt = 0; cnt < this.listViewDataSet.SelectedItems.Count; cnt++)
				{
					user = (VWUser)((OLVListItem)this.listViewDataSet.SelectedItems[cnt]).RowObject;
					// If the logged-in user is among the selection, the method stops before any
					// lock is taken or any user is deleted.
					if (user.UserId == ZalroRix.Shared.Core.UserContext.Instance.UserId)
					{
						MessageBox.Show(this, String.Format(Strings.String54, user.Name), Strings.String14, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}

					locks[cnt] = new UserLockArea(user.Name, Utilities.GetSafeInt(user.UserId));
				}

				// A single lock covers all selected users. If it cannot be obtained, the method
				// falls through and returns false.
				using (Lock lck = UserContext.Instance.LockManager.LockWithRetry(this, TimeSpan.FromSeconds(1), locks))
				{
					if (lck != null)
					{
						foreach (ListViewItem lvi in this.listViewDataSet.SelectedItems)
						{
							user = (VWUser)((OLVListItem)lvi).RowObject;
							// A failed delete is reported with the user id and the last error, but
							// the loop goes on. The method still returns true, so the list is
							// refreshed even after partial failure.
							if (!User.DeleteUser(user.UserId.Value))
							{
								strWork = string.Format(Strings.String16, user.UserId);
								strWork += "\n\n";
								strWork += UserContext.Instance.LastErrorMessage;
								strWork += "\n\n";
								strWork += Strings.String17;
								MessageBox.Show(this, strWork, null, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							}
						}

						return true;
					}
				}
			}
			// Reached when the user answers No or the lock is not obtained.
			return false;
		}

	}
}
