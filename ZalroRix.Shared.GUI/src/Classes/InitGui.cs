using System;
using System.IO;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.NavigationPane;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.DAL.DalShared;
using SELLAZA.CoreLib;

namespace ZalroRix.Shared.GUI.Classes
{
	public static class InitGui
	{
		/// <summary>
		/// Resolves the default theme first, then the stored design name, and falls back step by
		/// step when a name is unknown.
		/// </summary>
		public static void ConfigureDefaultColorSettings()
		{
			// if a default theme was specified in the user context and that theme is unknown
			// log an error and use the default theme
			string defaultThemeName = UserContext.Instance.DefaultThemeName;
			if (!string.IsNullOrEmpty(defaultThemeName))
			{
				if (Theme.GetThemeFromName(defaultThemeName, DbOpenMode.ReadOnly) == null)
				{
					LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Exception, "Invalid Theme name: " + defaultThemeName);
					// An unknown default theme is logged and replaced with the built-in default.
					defaultThemeName = Theme.GetDefaultThemeName();
				}
			}
			else
			{
				defaultThemeName = Theme.GetDefaultThemeName();
			}

			// update the default theme name
			UserContext.Instance.DefaultThemeName = defaultThemeName;

			// then get the current theme
			string currentTheme = GlobalSettings.GetProfileString("CommonApplicationProperties", "DesignName", defaultThemeName);
			NavigateBarColorTable colorTable;
			bool colorSchemeChanged = false;

			// if the current theme is not known, fall back on the default
			colorTable = NavigateBarRemoteControl.CreateColorTable(currentTheme);
			if (colorTable == null)
			{
				colorTable = NavigateBarRemoteControl.CreateColorTable(defaultThemeName);

				// if the default is not known, just use a NEW color table
				if (colorTable == null)
				{
					colorTable = new NavigateBarColorTable();
				}
				else
				{
					// Only a fallback to a known default is saved and announced. With the empty
					// table nothing is written and no dialog is shown.
					GlobalSettings.WriteProfileString("CommonApplicationProperties", "DesignName", defaultThemeName);
					colorSchemeChanged = true;
				}
			}
			// apply the colors to the Gui
			ApplyColorSettings(colorTable);
			if (colorSchemeChanged == true)
			{
				using (DlgColorSchemeChanged dlg = new DlgColorSchemeChanged())
				{
					dlg.ShowDialog();
				}
			}
		}

		private static void ApplyColorSettings(NavigateBarColorTable colorTable)
		{
			ColorSettings.GlobalBackColor = colorTable.DialogBackgroundColor;
			ColorSettings.GlobalPanelBackColor = colorTable.PanelBackgroundColor;
			ColorSettings.GlobalBorderColor = colorTable.BorderColor;
			ColorSettings.GlobalButtonBackground = colorTable.ButtonDialogBack;
			ColorSettings.GlobalTextColor = colorTable.TextColor;

			ColorSettings.GlobalButtonInnerBorder = colorTable.ButtonDialogInnerBorder;
			ColorSettings.GlobalButtonOuterBorder = colorTable.ButtonDialogOuterBorder;
			ColorSettings.GlobalGrouperBorder = colorTable.GrouperBorder;
			ColorSettings.GlobalGrouperTitleBack = colorTable.GrouperTitleBack;
		}

		/// <summary>
		/// Überprüft ob die benötigten Verzeichnisinformationen im System vorhanden sind, und
		/// wenn sie fehlen, versucht diese herzustellen.
		/// </summary>
		public static bool ValidateCommonFolder()
		{
			// Each id goes to GetSpecialFolder and is paired with the display name at the same
			// index, so both arrays must keep the same length and order.
			int[] winPathsToValidate = new int[] { 46, 35, 25 };
			string[] names = new string[] { "Common Documents", "Common AppData", "Desktop" };

			for (int i = 0; i < winPathsToValidate.Length; i++)
			{
				if (!ValidatePath(Win32Functions.GetSpecialFolder(winPathsToValidate[i], false), names[i], winPathsToValidate[i]))
				{
					// Stops at the first failing folder, so later folders and the temp folder are
					// not checked.
					return false;
				}
			}

			bool success = true;
			string pathTemp = Path.GetTempPath();
			if (string.IsNullOrEmpty(pathTemp))
			{
				MessageBox.Show(Strings.InvalidTempDir, Strings.InvalidDirTitle);
				success = false;
			}
			else if (!Directory.Exists(pathTemp))
			{
				MessageBox.Show(string.Format(Strings.InvalidTempDirNotExist, pathTemp), Strings.InvalidDirTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
				success = false;
			}
			return success;                                                                     
		}

		/// <summary>
		/// Prüft ob der Pfad vorhanden ist und fragt falls er fehlt, ob das Verzeichnis erstellt werden soll.
		/// </summary>
		private static bool ValidatePath(string path, string pathName, int csidl)
		{
			bool success = true;
			if (string.IsNullOrEmpty(path))
			{
				// An empty path means the folder could not be resolved. Choosing OK only opens a
				// help page, and the result is still a failure.
				if (MessageBox.Show(string.Format(Strings.InvalidCommonDir, pathName), Strings.InvalidDirTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
				{
					System.Diagnostics.Process.Start("http://support.microsoft.com/kb/886549");
				}
				success = false;
			}
			else if (!Directory.Exists(path))
			{
				DialogResult result = MessageBox.Show(string.Format(Strings.InvalidCommonDirNotExist, path), Strings.InvalidDirTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				success = false;
				if (result == DialogResult.Yes)
				{
					// GetSpecialFolder is called again with its second argument set to true, and a
					// non-empty result counts as success.
					if (String.IsNullOrEmpty(Win32Functions.GetSpecialFolder(csidl, true)))
					{
						MessageBox.Show(string.Format(Strings.InvalidDirFailedToCreate, path));
					}
					else
					{
						success = true;
					}
				}
			}
			// Every failure is logged, including when the user declined to create the folder.
			if (!success)
			{
				LogManager.Instance.WriteLogMsg(ZalroRix.Shared.Core.Log.LogManager.LogLevel.Error, ZalroRix.Shared.Core.Log.LogManager.LogType.Exception,
					string.Format("Invalid Windows Path. Name:{0}, Value:{1}", pathName, path));
			}
			return success;
		}
	}
}
