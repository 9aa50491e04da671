/*
 * Prepares the data files and the product and license settings at startup. EnsureDatabaseFiles
 * copies any missing SQLite databases and BaseData.mdb from the program's Template folder, and
 * never overwrites an existing file. When a legacy VistaDB configuration exists and the user
 * agrees, it runs the migration first. SetupSqlServerInitialUserData sends SQL Server setups down
 * the same migration path when the user data version is zero. LoadSettingsFromDb then copies
 * ProductInformation into UserContext and applies a multi-user or default license through an
 * offline key check.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.GUI.Globals;

namespace ZalroRix.Shared.GUI.Classes
{
	public static class DatabaseEnvironment
	{
		/// <summary>
		/// Returns false when a copy throws, or when the migration is declined or fails. Exceptions
		/// are logged and shown through GuiUtilities. pmUserDataCopied is true only when
		/// PmUserData.sqlite was copied from the template during this call.
		/// </summary>
		public static bool EnsureDatabaseFiles(out bool pmUserDataCopied, bool backupBeforeMigration = true, IWin32Window dialogOwner = null)
		{
			pmUserDataCopied = false;
			try
			{
				string templatePath = Path.Combine(UserContext.Instance.ProgramPath, "Template");

				// The three SQLite files are needed only when the database is not SQL Server;
				// BaseData.mdb is ensured in both cases.
				if (UserContext.Instance.UsedDatabase != UsedDatabase.SqlServer)
				{
					string pmSharedSqliteFile = Path.Combine(UserContext.Instance.BaseDataPath, "PmShared.sqlite");
					if (!File.Exists(pmSharedSqliteFile))
					{
						Directory.CreateDirectory(UserContext.Instance.BaseDataPath);
						File.Copy(Path.Combine(templatePath, "PmShared.sqlite"), pmSharedSqliteFile);
					}

					string pmUserDataSqliteFile = Path.Combine(UserContext.Instance.UserDataPath, "PmUserData.sqlite");

					// Migration runs only when the new user data file is missing and a legacy
					// PmConfiguration.vdb4 is present. The next existence check copies the
					// template only if the file is still missing afterwards.
					if (!File.Exists(pmUserDataSqliteFile) && File.Exists(Path.Combine(UserContext.Instance.UserDataPath, "PmConfiguration.vdb4")))
					{
						if (!PerformUserDataMigration(dialogOwner, backupBeforeMigration))
						{
							return false;
						}
					}
					if (!File.Exists(pmUserDataSqliteFile))
					{
						Directory.CreateDirectory(UserContext.Instance.UserDataPath);
						File.Copy(Path.Combine(templatePath, "PmUserData.sqlite"), pmUserDataSqliteFile);
						pmUserDataCopied = true;
					}

					string pmWelletroSqliteFile = Path.Combine(UserContext.Instance.BaseDataPath, "PmWelletro.sqlite");
					if (!File.Exists(pmWelletroSqliteFile))
					{
						Directory.CreateDirectory(UserContext.Instance.BaseDataPath);
						File.Copy(Path.Combine(templatePath, "PmWelletro.sqlite"), pmWelletroSqliteFile);
					}
				}

				string baseDataPath = Path.Combine(UserContext.Instance.UserDataPath, "BaseData.mdb");
				if (!File.Exists(baseDataPath))
				{
					// No directory is created before this copy. In SQL Server mode UserDataPath
					// must already exist, or the copy throws and the method returns false.
					File.Copy(Path.Combine(templatePath, "BaseData.mdb"), baseDataPath);
				}

			}
			catch (Exception ex)
			{
				GuiUtilities.LogAndShowException(null, ex, null);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Asks the user to confirm a long-running task, and cancelling returns false without
		/// migrating. The confirmation dialog gets whether no owner window was found, while the
		/// migration gets the caller's owner unchanged, which may be null.
		/// </summary>
		private static bool PerformUserDataMigration(IWin32Window dialogOwner, bool backupBeforeMigration)
		{
			IWin32Window owner = dialogOwner ?? GuiUtilities.GetDialogOwner();
			using (DlgAskLongRunningTask dlg = new DlgAskLongRunningTask(owner == null))
			{
				if (dlg.ShowDialog() != DialogResult.OK)
				{
					return false;
				}
			}
			VistaDbMigrationGui migrationTask = new VistaDbMigrationGui(dialogOwner, backupBeforeMigration);
			if (!migrationTask.PerformVistaDbMigration())
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// For SQL Server: setup database user data and perform migration if old Vista db data available
		/// </summary>
		public static bool SetupSqlServerInitialUserData()
		{
			bool success = true;
			if (UserContext.Instance.UsedDatabase == UsedDatabase.SqlServer)
			{
				// A major version of 0 triggers migration without a backup. Any other version, or
				// any other database type, returns true.
				if (ZalroRix.Shared.DAL.DalUserData.Version.GetMajorVersion() == 0)
				{
					// PmUserData not at version
					success = PerformUserDataMigration(null, false);
				}
			}
			return success;
		}

		/// <summary>
		/// Reads the product record and applies it in order: titles, then the multi-user license
		/// check, then features, demo mode and product id. The default license is applied only when
		/// no key is stored. info is dereferenced without a null check, so a product record must
		/// exist.
		/// </summary>
		public static void LoadSettingsFromDb()
		{
			// Set Titlebar Content
			UserContext.Instance.ProductTitle = ProductInformation.GetFullProductTitle();
			UserContext.Instance.MainWindowTitle = ProductInformation.GetMainWindowTitle();

			ProductInformation info = ProductInformation.Get(DbOpenMode.Default);

			// temporarily apply the default(multi user)license if there is any
			CheckMultiUserLicense(info.LicenseKey);

			// just to make sure that always something is set in the features...
			if (!string.IsNullOrEmpty(info.ProductXml))
			{
				UserContext.Instance.SetFeatures(info.ProductXml);
			}

			UserContext.Instance.DemoMode = string.IsNullOrEmpty(info.LicenseKey);

			// A null product, or a code with no id in the SoftwareProduct table, keeps the current
			// ProductId. Only a real change reloads the product config and the default colors.
			long? newId = info.Product == null ? null : ProductCodes.GetCodeId("SoftwareProduct", info.Product);
			long oldId = UserContext.Instance.ProductId;
			if (newId.HasValue && newId.Value != oldId)
			{
				UserContext.Instance.ProductId = newId.Value;
				Core.Init.InitEnvironment.ReloadProductConfig();
				InitGui.ConfigureDefaultColorSettings();
			}

			LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Global,
				string.Format(Strings.ProductInfo, oldId, UserContext.Instance.ProductId, info.Product));

			// Only a null key applies the default license. An empty stored key still sets demo
			// mode above but is not replaced here.
			if (info.LicenseKey == null)
			{
				string licenseKey = UserContext.Instance.DefaultLicenseKey;
				if (!string.IsNullOrEmpty(licenseKey))
				{
					OfflineCheckAndApplyLicense(licenseKey, null);
				}
			}

			// restore online update setting from user data
			UserContext.Instance.OnlineUpdate = CommonAppPropertiesLoader.OnlineUpdateType;
		}

		/// <summary>
		/// Checks the multi-user license against the program version range and the current product,
		/// then applies it under the OL license code when it differs from the stored key. Both
		/// version checks run, so the user can see two messages. Example: ProgramVersion 5.2.0 with
		/// MaxVersion 5.1 compares 2 &gt; 1 on the minor part and fails. Any failure turns on the
		/// license check and the license info, and clears the multi-user license from the context.
		/// </summary>
		private static void CheckMultiUserLicense(string currentLicenseKey)
		{
			var multiUserLicense = UserContext.Instance.MultiUserLicense;
			if (multiUserLicense != null && !string.IsNullOrEmpty(multiUserLicense.LicenseKey))
			{
				string licenseKey = multiUserLicense.LicenseKey;
				bool success = true;
				// System.Version throws on a malformed ProgramVersion, and nothing here catches
				// it.
				var version = new System.Version(UserContext.Instance.ProgramVersion);
				if (multiUserLicense.MaxVersion != null && version > multiUserLicense.MaxVersion)
				{
					MessageBox.Show(string.Format(Strings.MultiUserLicenseMaxVersion, multiUserLicense.MaxVersion));
					success = false;
				}
				if (multiUserLicense.MinVersion != null && version < multiUserLicense.MinVersion)
				{
					MessageBox.Show(string.Format(Strings.MultiUserLicenseMinVersion, multiUserLicense.MinVersion));
					success = false;
				}
				// When the stored key already equals the multi-user key, nothing is reapplied and
				// the product code is not compared.
				if (success && currentLicenseKey != licenseKey)
				{
					if (multiUserLicense.ProductCode == UserContext.Instance.ProductId)
					{
						long? licenseId = ProductCodes.GetCodeId("License", "OL");
						success = OfflineCheckAndApplyLicense(licenseKey, licenseId);
					}
					else
					{
						MessageBox.Show(Strings.MultiUserLicenseWrongProduct);
						success = false;
					}
				}

				if (!success)
				{
					// invalid default(multi user)license, turn on the license check so that it is not possible
					// to continue to run the program without a valid license
					UserContext.Instance.LicenseCheckEnabled = true;
					UserContext.Instance.ShowLicenseInfo = true;
					UserContext.Instance.MultiUserLicense = null;
				}
			}
		}

		/// <summary>
		/// Any status other than Valid returns false and logs a warning. On success, only the key
		/// and the license id are supplied to UpdateInfo, with null for the three middle arguments.
		/// </summary>
		private static bool OfflineCheckAndApplyLicense(string licenseKey, long? licenseId)
		{
			bool success = true;
			if (LicenseKeyChecker.OfflineCheck(licenseKey) == LicenseKeyChecker.LicenseStatus.Valid)
			{
				ProductInformation.UpdateInfo(licenseKey, null, null, null, licenseId);
			}
			else
			{
				success = false;
				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Global,
					"Invalid default license key.");
			}
			return success;
		}
	}
}
