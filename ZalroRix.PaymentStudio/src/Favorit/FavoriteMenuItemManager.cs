/*
 * Builds the favorites submenu and stores which shortcuts each user picked. Shortcuts are found by
 * reflection as every FavoriteMenuItemBase subclass in this assembly except
 * FavoriteMenuItemConfigure, and only instances whose IsAvailable is true are kept. Each choice is
 * stored by class name in up to 16 profile-setting slots keyed by user ID, and the submenu is
 * rebuilt from those slots every time it opens. An instance holds its own set of shortcuts for
 * translating between display text and class name, and disposing it disposes them.
 */
using ZalroRix.PaymentComponents.PCSearch.Managers;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;

namespace ZalroRix.PaymentStudio.Favorit
{
	public class FavoriteMenuItemManager : IDisposable
	{
		#region Constants

		/// <summary>
		/// Fixed number of stored slots. Save writes all of them and reading scans all of them, so
		/// any choices beyond this count are cut off.
		/// </summary>
		private const int MAX_FAVORITE_MENU_ITEMS = 16;
		private const string SECTION = "FAVORITE_MENU";
		/// <summary>
		/// Key per user and slot: for example, user ID 7 and slot 3 give "User7_FVM_3".
		/// </summary>
		private const string KEY_FORMATER = "User{0}_FVM_{1}";

		#endregion

		#region Properties

		/// <summary>
		/// Created once by the constructor and used only for lookups here; this class never places
		/// these instances in a menu.
		/// </summary>
		private List<FavoriteMenuItemBase> ExistingFavoriteMenuItems { get; set; }

		#endregion

		#region Constructor

		public FavoriteMenuItemManager()
		{
			ExistingFavoriteMenuItems = GetAllFavoriteMenuItems();
		}

		#endregion

		#region Static Methods

		public static void Configure(ToolStripMenuItem favoriteToolStripMenuItem)
		{
			if (favoriteToolStripMenuItem == null)
			{
				throw new ArgumentNullException("favoriteToolStripMenuItem");
			}

			// The submenu is rebuilt on every opening, with fresh item instances, so it reflects
			// the latest saved slots and feature state.
			favoriteToolStripMenuItem.DropDownOpening += (sender, e) =>
			{
				var parentItem = sender as ToolStripMenuItem;
				if (parentItem == null)
				{
					return;
				}
				parentItem.DropDownItems.Clear();
				foreach (var ddi in GetConfiguredMenuItems())
				{
					parentItem.DropDownItems.Add(ddi);
				}
				// The separator appears only when at least one configured shortcut was added; the
				// configure item is always last.
				if (parentItem.DropDownItems.Count > 0)
				{
					parentItem.DropDownItems.Add(new ToolStripSeparator());
				}
				var item = new FavoriteMenuItemConfigure();
				parentItem.DropDownItems.Add(item);
			};
		}

		#endregion
		
		#region Methods

		/// <summary>
		/// configuredClassNames must not be null whenever any shortcut exists, since the filter
		/// calls Contains on it.
		/// </summary>
		public List<string> GetAvailabeFavoriteMenuItemTexts(List<string> configuredClassNames)
		{
			var availableItemTexts = ExistingFavoriteMenuItems
				.Where(r => !configuredClassNames.Contains(r.GetType().Name))
				.Select(r => r.Text)
				.ToList();

			availableItemTexts.Sort();
			return availableItemTexts;
		}

		/// <summary>
		/// The first shortcut with matching text wins; null, empty or unknown text gives an empty
		/// string, as does the reverse lookup below.
		/// </summary>
		public string GetFavoriteMenuClassName(string menuText)
		{
			if (!string.IsNullOrEmpty(menuText))
			{
				var item = ExistingFavoriteMenuItems.FirstOrDefault(r => r.Text == menuText);
				if (item != null)
				{
					return item.GetType().Name;
				}
			}
			return string.Empty;
		}

		public string GetFavoriteMenuText(string menuClassName)
		{
			if (!string.IsNullOrEmpty(menuClassName))
			{
				var item = ExistingFavoriteMenuItems.FirstOrDefault(r => r.GetType().Name == menuClassName);
				if (item != null)
				{
					return item.Text;
				}
			}
			return string.Empty;
		}

		public List<string> ConfiguredFavoriteClassNames
		{
			get
			{
				return GetConfiguredFavoriteClassNames();
			}
		}

		/// <summary>
		/// A stored class name with no available shortcut maps to an empty string, so this list
		/// keeps the length and order of ConfiguredFavoriteClassNames.
		/// </summary>
		public List<string> ConfiguredFavoriteMenuTexts
		{
			get
			{
				var favoriteMenuClassNames = ConfiguredFavoriteClassNames;
				var favoriteMenuTexts = new List<string>();
				if (favoriteMenuClassNames.Any())
				{
					favoriteMenuTexts.AddRange(favoriteMenuClassNames.Select(GetFavoriteMenuText).ToList());
				}
				return favoriteMenuTexts;
			}
		}

		/// <summary>
		/// A null set writes nothing. Slots past the set's size are written empty so that earlier
		/// choices are cleared, and an empty set clears all 16. The order follows the set's
		/// enumeration, and entries beyond 16 are dropped.
		/// </summary>
		public void Save(HashSet<string> favoriteMenuClassNames)
		{
			if (favoriteMenuClassNames == null)
			{
				return;
			}

			var favoriteMenuClassNameList = new List<string>(favoriteMenuClassNames);

			for (int idx = 0; idx < MAX_FAVORITE_MENU_ITEMS; ++idx)
			{
				var key = string.Format(KEY_FORMATER, UserContext.Instance.UserId, idx);
				var value = (favoriteMenuClassNames.Count > idx) ? favoriteMenuClassNameList[idx] : string.Empty;

				Settings.WriteProfileString(SECTION, key, value);
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The static helper empties the list as it disposes, so a second call finds nothing to
		/// dispose.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing && ExistingFavoriteMenuItems != null && ExistingFavoriteMenuItems.Any())
			{
				Dispose(ExistingFavoriteMenuItems);
			}
		}

		#endregion
		
		#region Static Helper Methods

		/// <summary>
		/// Empty slots are skipped, so gaps close up: slots holding A, empty, B read back as [A,
		/// B].
		/// </summary>
		private static List<string> GetConfiguredFavoriteClassNames()
		{
			List<String> retList = new List<string>();

			// Bereits konfigurierte Drop Items anzeigen
			for (int idx = 0; idx < MAX_FAVORITE_MENU_ITEMS; ++idx)
			{
				var className = Settings.GetProfileString(SECTION, String.Format(KEY_FORMATER, UserContext.Instance.UserId, idx), String.Empty);

				if (!String.IsNullOrEmpty(className))
				{
					retList.Add(className);
				}
			}
			return retList;
		}

		/// <summary>
		/// Creates a fresh full set, moves each configured shortcut out in slot order and disposes
		/// the rest; the returned items belong to the caller. Because found items are removed, a
		/// class name stored twice yields a single item, and names without an available shortcut
		/// are skipped.
		/// </summary>
		[SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters",
			MessageId = "System.Windows.Forms.ToolStripItem.set_ToolTipText(System.String)")]
		private static List<FavoriteMenuItemBase> GetConfiguredMenuItems()
		{
			string className;
			List<FavoriteMenuItemBase> allFavoriteMenuItems = GetAllFavoriteMenuItems();
			List<FavoriteMenuItemBase> menuItems = new List<FavoriteMenuItemBase>();
			List<string> configuredClassNames = GetConfiguredFavoriteClassNames();
			foreach (var className1 in configuredClassNames)
			{
				className = className1;
				FavoriteMenuItemBase item = FindAndRemove(allFavoriteMenuItems, className);
				if (item != null)
				{
					menuItems.Add(item);
				}
			}

			Dispose(allFavoriteMenuItems);
			return menuItems;
		}

		/// <summary>
		/// Each call creates new instances through Activator.CreateInstance; instances that are not
		/// available are disposed at once instead of being returned.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode",
			Justification = "That's ok.")]
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
			Justification = "Prevent the entire application from being terminated")]
		private static List<FavoriteMenuItemBase> GetAllFavoriteMenuItems()
		{
			List<FavoriteMenuItemBase> result = new List<FavoriteMenuItemBase>();
			List<Type> items = typeof(FavoriteMenuItemManager).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(FavoriteMenuItemBase)) &&
						t.Name != typeof(FavoriteMenuItemConfigure).Name).ToList();

			if (items != null && items.Any())
			{
				foreach (var item in items)
				{					
					FavoriteMenuItemBase newItem = Activator.CreateInstance(item) as FavoriteMenuItemBase;

					if (newItem != null)
					{
						if (newItem.IsAvailable)
						{
							result.Add(newItem);
						}
						else
						{
							newItem.Dispose();
						}
					}
				}
			}
			return result;
		}

		private static void Dispose(List<FavoriteMenuItemBase> favoriteMenuItems)
		{
			while (favoriteMenuItems != null && favoriteMenuItems.Any())
			{		
				FavoriteMenuItemBase item = favoriteMenuItems[0];
				favoriteMenuItems.Remove(item);
				item.Dispose();
			}
		}

		/// <summary>
		/// Removal lets a caller take each instance only once. A null list, an empty name or no
		/// match returns null.
		/// </summary>
		private static FavoriteMenuItemBase FindAndRemove(List<FavoriteMenuItemBase> favoriteMenuItems, string favoriteMenuItemClassName)
		{
			FavoriteMenuItemBase item = null;
			if (favoriteMenuItems != null && !String.IsNullOrEmpty(favoriteMenuItemClassName))
			{
				item = favoriteMenuItems.FirstOrDefault(r => r.GetType().Name == favoriteMenuItemClassName);
				if (item != null)
				{
					favoriteMenuItems.Remove(item);
				}
			}
			return item;
		}

		#endregion
	}
}
