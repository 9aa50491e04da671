/*
 * Hosts the user list panel and turns its events and the toolbar's string commands into create,
 * edit and delete actions. Create and edit each open a user dialog only after a lock is obtained
 * with retry. After a successful save or delete, it raises the inherited contract and mandator
 * refresh events, and a save also reloads the user list. Selection changes are passed on as a
 * common selection count.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Locking;
using ZalroRix.Shared.Core.LockAreas;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.PaymentComponents.PCConfig.Forms;

namespace ZalroRix.PaymentComponents.PCConfig.Controls
{
	public partial class UserContainer : ContainerParent
	{
		public UserContainer()
		{
			InitializeComponent();
		}

		public int SelectedItemsCount
		{
			get { return this.userListPanel1.SelectedItemCount; }
		}

		public void HandleCommand(string strCommand)
		{
			// All commands are ignored while the panel is disabled.
			if (!this.userListPanel1.Enabled)
				return;

			switch (strCommand)
			{
				case "NEW":
					userListPanel1_NewItem();
					break;
				case "DELETE":
					this.userListPanel1.DeleteItems();
					break;
				case "EDIT":
					object row = this.userListPanel1.SelectedItem();
					if (row != null)
						this.userListPanel1_EditItem(row);
					break;
				default:
					// Commands whose name contains "Separator" are silently ignored; any other
					// unknown command shows a message.
					if (strCommand.IndexOf("Separator") == -1)
						MessageBox.Show("Not yet implemented");
					break;
			}
		}

		public void RefreshList()
		{
			this.userListPanel1.RefreshList();
		}

		private void userListPanel1_EditItem(object rowObject)
		{
			if (rowObject == null)
				return;

			VWUser user = (VWUser)rowObject;
			UserLockArea lockArea = new UserLockArea(user.Name, Utilities.GetSafeInt(user.UserId));
			// If LockWithRetry returns null, no dialog opens. The using block disposes the lock
			// only after the dialog closes, so the lock is held for the whole edit.
			using (Lock lck = UserContext.Instance.LockManager.LockWithRetry(this, TimeSpan.FromSeconds(1), lockArea))
			{
				if (lck != null)
				{
					DlgUser dlg = new DlgUser(Utilities.GetSafeInt(user.UserId));
					DialogResult dlgResult = dlg.ShowDialog();
					if (dlgResult == DialogResult.OK)
						this.DataChanged(dlg.UserId);
				}
			}
		}

		private void userListPanel1_NewItem()
		{
			AddUserLockArea lockArea = new AddUserLockArea();
			using (Lock lck = UserContext.Instance.LockManager.LockWithRetry(this, TimeSpan.FromSeconds(1), lockArea))
			{
				if (lck != null)
				{
					// Id 0 opens the dialog for a new user; after OK, dlg.UserId gives the saved
					// id that DataChanged reselects.
					DlgUser dlg = new DlgUser(0);

					if (dlg.ShowDialog() == DialogResult.OK)
						DataChanged(dlg.UserId);
				}
			}
		}

		private void userListPanel1_DeletedItem()
		{
			RaiseRefreshContractList();
			RaiseRefreshMandatorList();
		}

		private void DataChanged(int nUserId)
		{
			RaiseRefreshContractList();
			RaiseRefreshMandatorList();
			// Reloads the list and selects the row whose id was just saved.
			this.userListPanel1.RefreshList(new List<object>() { nUserId });
			this.userListPanel1.Focus();
		}

		private void userListPanel1_SelectionChanged(int count)
		{
			RaiseCommonListSelChange(count);
		}
	}
}
