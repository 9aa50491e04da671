using System.Collections.Generic;
using System.Linq;
using ZalroRix.Shared.SDK;

namespace ZalroRix.Shared.PayMaker32Interface
{
	/// <summary>
	/// Reads the keys and values of an INI file and changes them; the changes are written to the
	/// file by SaveSettings. Reading and writing go through the profile functions of Kernel32.
	/// </summary>
	public class IniParser
	{
		private readonly string iniFilePath;
		/// <summary>
		/// Pending changes in the order they were made; a null value deletes the key.
		/// </summary>
		private readonly List<KeyValuePair<string[], string>> changes = new List<KeyValuePair<string[], string>>();

		public IniParser(string iniPath)
		{
			iniFilePath = iniPath;
		}

		/// <summary>
		/// The keys of a section in file order; none when the section is missing or empty.
		/// </summary>
		public string[] EnumSection(string sectionName)
		{
			Dictionary<string, string> section = Kernel32.GetPrivateProfileSection(iniFilePath, sectionName);
			return section == null ? new string[0] : section.Keys.ToArray();
		}

		public string GetSetting(string sectionName, string settingName)
		{
			return Kernel32.GetPrivateProfileString(sectionName, settingName, iniFilePath) ?? string.Empty;
		}

		public void AddSetting(string sectionName, string settingName, string settingValue)
		{
			changes.Add(new KeyValuePair<string[], string>(new[] { sectionName, settingName }, settingValue ?? string.Empty));
		}

		public void DeleteSetting(string sectionName, string settingName)
		{
			changes.Add(new KeyValuePair<string[], string>(new[] { sectionName, settingName }, null));
		}

		public void SaveSettings()
		{
			foreach (KeyValuePair<string[], string> change in changes)
				Kernel32.WritePrivateProfileString(change.Key[0], change.Key[1], change.Value, iniFilePath);
			changes.Clear();
		}
	}
}
