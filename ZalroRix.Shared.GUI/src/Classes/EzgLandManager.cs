/*
 * Builds country lists from the shared EzagLand table in the user's language.
 * GetCountryNameByCodeLookupTable is the single source for the other methods. It loads all rows
 * sorted by the localized name and picks the localized name, with German as the fallback. It then
 * adds trimmed code-to-name entries in this order: seven priority countries, an empty-code
 * separator entry, then the rest. The other three methods reshape that map into drop-down entries,
 * a code set, or a reverse lookup by upper-case name. Each call queries the database again.
 */
using System.Collections.Generic;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.GUI.Classes
{
	public class EzgLandManager
	{
		/// <summary>
		/// Gets the ezg land as drop down list contents.
		/// </summary>
		public static Dictionary<string, string> GetEzgLandAsDropDownListContents()
		{
			Dictionary<string, string> retVal = new Dictionary<string, string>();
			foreach (KeyValuePair<string, string> kvp in GetCountryNameByCodeLookupTable())
			{
				if (kvp.Key.Trim().Length > 0)
				{
					// A code "CH" with name N becomes the display key "N (CH)". The separator has
					// an empty code, so its text alone is the key. Equal display keys overwrite
					// one another.
					retVal[string.Format("{0} ({1})", kvp.Value, kvp.Key)] = kvp.Key;						
				}
				else
				{
					retVal[kvp.Value]= kvp.Key;
				}
			}
			return retVal;
		}

		/// <summary>
		/// Gets the country codes - key:Kennzeichen 
		/// </summary>
		public static HashSet<string> GetCountryCodes()
		{
			Dictionary<string, string> lookup = GetCountryNameByCodeLookupTable();
			// The result includes the empty-string key of the separator entry.
			if (lookup.Count > 0)
				return new HashSet<string>(lookup.Keys);
			return new HashSet<string>();
		}

		/// <summary>
		/// Gets the country code by upper case name table.
		/// </summary>
		public static Dictionary<string, string> GetCountryCodeByUpperCaseNameLookupTable()
		{
			Dictionary<string, string> retVal = new Dictionary<string, string>();

			foreach (KeyValuePair<string, string> kvp in GetCountryNameByCodeLookupTable())
			{
				// Names that are equal after upper-casing overwrite one another, so the code added
				// last wins. The separator text is included too and maps to the empty code.
				retVal[kvp.Value.ToUpper()] = kvp.Key;
			}
			return retVal;
		}

		/// <summary>
		/// Gets the country name by country code lookup table.
		/// </summary>
		public static Dictionary<string, string> GetCountryNameByCodeLookupTable()
		{
			// Codes in this set are placed before the separator; all other codes go after it.
			HashSet<string> ccPriorityCountryList = new HashSet<string>(new string[] { "CH", "LI", "DE", "AT", "FR", "IT", "US" });
			Dictionary<string, string> remainingCountries = new Dictionary<string, string>();
			Dictionary<string, string> ccPriority = new Dictionary<string, string>();
			string countryName = string.Empty;

			EzagLandCollection coll = new EzagLandCollection(KindOfDB.Shared);

			switch (UserContext.Instance.Language)
			{
				case Constants.UserLanguage.French_CH:
					coll.Query.OrderBy(coll.Query.LandF.Ascending);
					break;
				case Constants.UserLanguage.Italian_CH:
					coll.Query.OrderBy(coll.Query.LandI.Ascending);
					break;
				case Constants.UserLanguage.English:
					coll.Query.OrderBy(coll.Query.LandE.Ascending);
					break;
				default:
					coll.Query.OrderBy(coll.Query.LandG.Ascending);
					break;
			}

			if (coll.LoadAll())
			{
				foreach (EzagLand land in coll)
				{
					// Fallback to German only if entry in UserContext.Language is empty
					switch (UserContext.Instance.Language)
					{
						case Constants.UserLanguage.French_CH:
							countryName = land.LandF;
							break;
						case Constants.UserLanguage.Italian_CH:
							countryName = land.LandI;
							break;
						case Constants.UserLanguage.English:
							countryName = land.LandE;
							break;
						default:
							countryName = land.LandG;
							break;
					}
					if (string.IsNullOrEmpty(countryName))
						countryName = land.LandG;

					// Codes are trimmed before both lookup and storage, so codes that match after
					// trimming keep only the name of the last row.
					if (ccPriorityCountryList.Contains(land.Kennzeichen.Trim()))
					{
						ccPriority[land.Kennzeichen.Trim()] = countryName.Trim();
					}
					else
					{
						remainingCountries[land.Kennzeichen.Trim()] = countryName.Trim();
					}
				}

			}

			// Priority countries missing from the table are skipped. If LoadAll returns false, the
			// result holds only the separator.
			Dictionary<string, string> retVal = new Dictionary<string, string>();
			foreach (string key in ccPriorityCountryList)
			{
				string val;
				if (ccPriority.TryGetValue(key, out val))
					retVal[key] = val;
			}

			// The separator's key is the empty string. A table row whose trimmed code is empty
			// would overwrite the separator's text in the loop below.
			retVal[string.Empty] = " ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶̶ ̶";
			foreach (var kvp in remainingCountries)
			{
				retVal[kvp.Key] = kvp.Value;
			}
			return retVal;
		}


	}
}
