/*
 * Resolves program and data folders from string values under the LocalMachine registry hive, then
 * builds mandator and settings paths on top of them. Every registry lookup goes through
 * GetZalroRixRegistryString, which turns a missing key, a missing value or any exception into an
 * empty string, so callers test Length == 0 instead of null. Each install check needs a program
 * folder and a data folder to resolve, and needs one file to exist in each. The class also builds
 * an empty migration result table, reads one value from a settings file, and deletes three zip
 * files from the user context's data folder.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Data;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.Shared.PayMaker32Interface
{
	public class PayMaker32Tools
	{
        /// <summary>
        /// Names of the three zip files that DeletePayMaker32ZIPFiles removes from
        /// UserContext.Instance.UserDataPath.
        /// </summary>
        public const string PayMaker32ShellUserDataZip = "PM32ShellUserData.Zip";

        public const string PayMaker32CommonBaseUserDataZip = "PM32CommonBaseUserData.Zip";

        public const string PayMaker32SwissMoneyUserDataZip = "PM32SwissMoneyUserData.Zip";

        //------------------------------------------

		public static string GetWinPayProgramPath()
		{
			// All three program paths are values in the e-banking\Paths subkey, read through
			// GetProgramPath; only the value name differs.
			return GetProgramPath("WinPayStaticData");
		}

		public static string GetWinDtaProgramPath()
		{
			return GetProgramPath("WinDtaStaticData");
		}

		public static string GetWinBesrProgramPath()
		{
			return GetProgramPath("WinBesrStaticData");
		}

		//------------------------------------------

		private static string GetZalroRixRegistryString(string subKey, string valueName)
		{
			// Starts empty so that a missing key, a missing value and any exception all give the
			// empty string.
			string result = "";
			try
			{
				Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\ZALRORIX\" + subKey);
				if (key != null)
				{
					// Convert.ToString turns a null (missing) value into an empty string, so the
					// result is never null.
					result = Convert.ToString(key.GetValue(valueName));
					key.Close();
				}
			}
			catch {}
			return result;
		}

		private static string GetProgramPath(string key)
		{
			return GetZalroRixRegistryString(@"e-banking\Paths", key);
		}

        public static string GetCommonProgramPath()
        {
            return GetZalroRixRegistryString(@"Common\Paths", "CommonBaseStaticData");
        }

        public static string GetSwissMoneyProgramPath()
        {
            return GetZalroRixRegistryString(@"SwissMoney\Paths", "SwissMoneyStaticData");
        }

		//------------------------------------------

		public static string GetCommonDataPath()
		{
			return GetZalroRixRegistryString(@"Common\Paths", "CommonBaseUserData");
		}

		public static string GetUserDataPath()
		{
			return GetZalroRixRegistryString(@"e-banking\Paths", "ShellUserData");
		}

        public static string GetSwissMoneyUserDataPath()
        {
            return GetZalroRixRegistryString(@"SwissMoney\Paths", "SwissMoneyUserData");
        }

		public static string GetShellDynamicDataPath()
		{
			return GetZalroRixRegistryString(@"e-banking\Paths", "ShellDynamicData");
		}

		public static string GetCMMandatorPath(int mandatorNumber)
		{
			string cmMandator = string.Empty;
			// If ShellUserData is unset, the empty string is returned as is, rather than a
			// relative Mandant path.
			cmMandator = GetUserDataPath();
			if (cmMandator.Length > 0)
				cmMandator = GetCMMandatorPath(cmMandator, mandatorNumber);
			return cmMandator;
		}

		public static string GetCMMandatorPath(string dataRootPath, int mandatorNumber)
		{
			// The number is zero-padded to three digits: root C:\Data with mandator 7 gives
			// C:\Data\Mandant\Mand007, and numbers above 999 keep all their digits.
			return Path.Combine(dataRootPath, string.Format("Mandant\\Mand{0:000}", mandatorNumber));
		}

		public static string GetCMSettingsPath()
		{
			string cmMandator = string.Empty;
			cmMandator = GetUserDataPath();
			if (cmMandator.Length > 0)
				cmMandator = GetCMSettingsPath(cmMandator);
			return cmMandator;
		}

		public static string GetCMSettingsPath(string dataRootPath)
		{
			return Path.Combine(dataRootPath, "Settings");
		}

		/// <summary>
		/// Returns the parent Mandant folder that holds the Mand### folders, or empty when the user
		/// data path is unset.
		/// </summary>
		public static string GetCMMandatorPath()
		{
			string cmMandator = string.Empty;
			cmMandator = GetUserDataPath();
			if (cmMandator.Length > 0)
				cmMandator = Path.Combine(cmMandator, "Mandant");
			return cmMandator;
		}

		public static bool PayMaker32Installed()
		{
			// ccwinpay.exe must be present
			string path = GetWinPayProgramPath();
			// Both the program folder and the common data folder must resolve and contain their
			// file; the first check that fails returns false.
			if (path.Length == 0)
				return false;
			path = Path.Combine(path, "ccwinpay.exe");
			if (!File.Exists(path))
				return false;
			// Mandant.mdb must be present
			path = GetCommonDataPath();
			if (path.Length == 0)
				return false;
			path = Path.Combine(path, @"Mandant\Mandant.mdb");
			if (!File.Exists(path))
				return false;
			// OK
			return true;
		}

        public static bool SellazaWinFibuInstalled()
        {
            // Unlike the other checks, this one uses the running application's program path
            // instead of the registry and does not need Mandant.mdb.
            var extensionsPath = Path.Combine(UserContext.Instance.ProgramPath, "extensions32");
            if (!File.Exists(Path.Combine(extensionsPath, "SELLAZA.WinFibu.exe")))
                return false;

            return true;
        }

        public static bool WinFibu32Installed()
		{
			// WinFibu.exe must be present
			string path = GetWinPayProgramPath();
			if (path.Length == 0)
				return false;
			// winfibu.exe is looked up in the same e-banking program folder as ccwinpay.exe, not
			// in a folder of its own.
			path = Path.Combine(path, "winfibu.exe");
			if (!File.Exists(path))
				return false;
			// Mandant.mdb must be present
			path = GetCommonDataPath();
			if (path.Length == 0)
				return false;
			path = Path.Combine(path, @"Mandant\Mandant.mdb");
			if (!File.Exists(path))
				return false;
			// OK
			return true;
		}

        public static bool SwissMoneyInstalled()
        {
            // SwissMoney.exe must be present
            string path = GetSwissMoneyProgramPath();
            if (path.Length == 0)
                return false;
            // The executable comes from the folder given by GetSwissMoneyProgramPath, but
            // Mandant.mdb is checked in the same common data folder as in the other two checks.
            path = Path.Combine(path, "SwissMoney.exe");
            if (!File.Exists(path))
                return false;
            // Mandant.mdb must be present
            path = GetCommonDataPath();
            if (path.Length == 0)
                return false;
            path = Path.Combine(path, @"Mandant\Mandant.mdb");
            if (!File.Exists(path))
                return false;
            // OK
            return true;
        }

		//-------------------------------------------

		public static System.Data.DataTable CreateMigrationFeedbackTable()
		{
			// Builds an empty table with ten typed columns: Status, three string columns MandOld,
			// MandNew and Remarks, and six Int32 counters in OK/Bad pairs for pending, archive and
			// list items. Callers add the rows.
			System.Data.DataTable result = new System.Data.DataTable("Result");
			DataColumn column;

			column = new DataColumn();
			column.DataType = Type.GetType("System.Int32");
			column.ColumnName = "Status";
			result.Columns.Add(column);

			column = new DataColumn();
			column.DataType = Type.GetType("System.String");
			column.ColumnName = "MandOld";
			result.Columns.Add(column);

			column = new DataColumn();
			column.DataType = Type.GetType("System.String");
			column.ColumnName = "MandNew";
			result.Columns.Add(column);

			column = new DataColumn();
			column.DataType = Type.GetType("System.String");
			column.ColumnName = "Remarks";
			result.Columns.Add(column);

			column = new DataColumn();
			column.DataType = Type.GetType("System.Int32");
			column.ColumnName = "PendingOK";
			result.Columns.Add(column);

			column = new DataColumn();
			column.DataType = Type.GetType("System.Int32");
			column.ColumnName = "PendingBad";
			result.Columns.Add(column);

			column = new DataColumn();
			column.DataType = Type.GetType("System.Int32");
			column.ColumnName = "ArchiveOK";
			result.Columns.Add(column);

			column = new DataColumn();
			column.DataType = Type.GetType("System.Int32");
			column.ColumnName = "ArchiveBad";
			result.Columns.Add(column);

			column = new DataColumn();
			column.DataType = Type.GetType("System.Int32");
			column.ColumnName = "ListOK";
			result.Columns.Add(column);

			column = new DataColumn();
			column.DataType = Type.GetType("System.Int32");
			column.ColumnName = "ListBad";
			result.Columns.Add(column);
			return result;
		}

		#region PayMaker32 Settings

		public static string GetWinPayProfileString(string section, string key, string defaultValue, string rootPath)
		{
            string path = rootPath;
			// rootPath must not be null; an empty root, or a root with no
			// Settings\PeWpSettings.cci below it, returns defaultValue.
			if (path.Length == 0)
				return defaultValue;
			path = Path.Combine(path, "Settings\\PeWpSettings.cci");
			if (!File.Exists(path))
				return defaultValue;
			// The CoreLib GetKeyValue helper does the actual lookup, including the handling of an
			// absent section or key.
			return SELLAZA.CoreLib.Win32Functions.GetKeyValue(section, key, defaultValue, path);
		}

		#endregion


        //############################################ DELETE ZIP

        public static void DeletePayMaker32ZIPFiles()
        {
            // Declared outside the try so the catch can log which file failed; it is still empty
            // if reading UserDataPath throws.
            string fileName = string.Empty;
            // One try covers all three deletions, so a failure on one file skips the ones after
            // it; the error is only logged as a warning and never rethrown.
            try
            {
                // Zip-File  ShellUserData  deletion
                fileName = Path.Combine(UserContext.Instance.UserDataPath, PayMaker32ShellUserDataZip);
                if (File.Exists(fileName))
                    File.Delete(fileName);
                // Zip-File  CommonBaseUserData  deletion
                fileName = Path.Combine(UserContext.Instance.UserDataPath, PayMaker32CommonBaseUserDataZip);
                if (File.Exists(fileName))
                    File.Delete(fileName);
                // Zip-File  SwissMoneyUserData  deletion
                fileName = Path.Combine(UserContext.Instance.UserDataPath, PayMaker32SwissMoneyUserDataZip);
                if (File.Exists(fileName))
                    File.Delete(fileName);
            }
            catch
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Background, string.Format("Deletion of file {0} failed", fileName));
            }
        }
    }
}
