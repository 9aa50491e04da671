/*
 * Sets up file-based locking and enforces the two-tier concurrency licenses. InitLockManager
 * creates LockDir under the root data path, registers the lock area types with LockTable, and
 * stores a LockManager on UserContext, with lock licensing on only when TwoTier is enabled. It
 * must run before ValidateConcurrentUserLicense, which writes the licensed user count into that
 * manager. ValidateConcurrentInstallLicense registers this client and lets an admin free a slot.
 * Both validations return true without checking when TwoTier is off.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.LockAreas;
using ZalroRix.Shared.Core.Locking;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.Shared.GUI.Classes
{
	public static class DefaultLockEnv
	{
		public static void InitLockManager()
		{
			// Throws on a second call, so an existing LockManager is never replaced.
			if (UserContext.Instance.LockManager != null)
			{
				throw new InvalidOperationException("LockManager is already set.");
			}

			string lockDir = Path.Combine(UserContext.Instance.RootDataPath, "LockDir");
			Directory.CreateDirectory(lockDir);

			LockTable.RegisterDerivedLockAreaType(typeof(AccountListLockArea));
			LockTable.RegisterDerivedLockAreaType(typeof(AddUserLockArea));
			LockTable.RegisterDerivedLockAreaType(typeof(ConfigurationLockArea));
			LockTable.RegisterDerivedLockAreaType(typeof(ContractLockArea));
			LockTable.RegisterDerivedLockAreaType(typeof(EntireDBLockArea));
			LockTable.RegisterDerivedLockAreaType(typeof(ExclusiveDBLockArea));
			LockTable.RegisterDerivedLockAreaType(typeof(VALNERELLockArea));
			LockTable.RegisterDerivedLockAreaType(typeof(MandatorInUseLockArea));
			LockTable.RegisterDerivedLockAreaType(typeof(MandatorLockArea));
			LockTable.RegisterDerivedLockAreaType(typeof(PendentListLockArea));
			LockTable.RegisterDerivedLockAreaType(typeof(QrInvoiceLockArea));
			LockTable.RegisterDerivedLockAreaType(typeof(UserInUseLockArea));
			LockTable.RegisterDerivedLockAreaType(typeof(UserLockArea));
			LockTable.RegisterDerivedLockAreaType(typeof(XMLConfigLockArea));

			// use lock licensing for the desktop app only
			bool lockLicensingEnabled = UserContext.Instance.IsEnabled(Feature.TwoTier);

			UserContext.Instance.LockManager =
				new LockManager(lockDir, UserContext.Instance.UserName, Int32.MaxValue, lockLicensingEnabled);

			// Lock conflicts reach the user through DlgLock.ShowDialog, which is assigned as a
			// delegate.
			UserContext.Instance.LockManager.ShowRetryDialog = DlgLock.ShowDialog;
		}

		// check if currently any client could be registered
		public static bool ValidateConcurrentInstallLicense()
		{
			bool result = true;
			if (UserContext.Instance.IsEnabled(Feature.TwoTier))
			{
				// A null registration means no client slot was available. An admin can open the
				// client list editor, and registration is retried only if the editor closes with
				// OK. A non-admin gets a message and false.
				ClientRegistration clientId = ClientRegistration.RegistrateClient();
				if (clientId == null)
				{
					if (UserContext.Instance.UserIsAdmin)
					{
						DialogResult dialogResult;

						using (DlgClientListEditor dlg = new DlgClientListEditor())
						{
							dialogResult = dlg.ShowDialog(GuiUtilities.GetDialogOwner());
						}
						if (dialogResult == DialogResult.OK)
						{
							clientId = ClientRegistration.RegistrateClient();
						}
						if (clientId == null)
						{
							result = false;
						}
					}
					else
					{
						MessageBox.Show(GuiUtilities.GetDialogOwner(), Strings.DefaultLockNoFreeLicences,
							 string.Format(Strings.DefaultLockNoFreeLicencesTitle, ProductInformation.GetProductTitle()));
						result = false;
					}
				}
			}
			return result;
		}

		public static bool ValidateConcurrentUserLicense(bool showDialogInTaskbar)
		{
			bool result = true;
			if (UserContext.Instance.IsEnabled(Feature.TwoTier))
			{
				int maxLicenses = GetMaxLicenses();
				try
				{
					// A LicenseException from this setter is turned into a false result plus a
					// dialog showing the limit.
					UserContext.Instance.LockManager.MaxLicenses = maxLicenses;
				}
				catch (System.ComponentModel.LicenseException)
				{
					result = false;
					using (DlgLicenseLimit dlg = new DlgLicenseLimit(maxLicenses, showDialogInTaskbar))
					{
						dlg.ShowDialog();
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Uses the TwoTier binding as the limit only when there is exactly one binding and it is
		/// an integer; otherwise the limit is Int32.MaxValue. Example: ["5"] gives 5, while
		/// ["5","10"] or ["abc"] gives Int32.MaxValue.
		/// </summary>
		private static int GetMaxLicenses()
		{
			int ret = Int32.MaxValue;
			var bindings = UserContext.Instance.GetEnabledBinding(Feature.TwoTier, null);
			if (bindings != null && bindings.Count > 0)
			{
				if (bindings.Count == 1 && Utilities.IsInteger(bindings[0]))
				{
					ret = Int32.Parse(bindings[0]);
				}
			}
			return ret;
		}
	}
}
