/*
 * Stores application settings as rows of Section, Key and Value text in the UserData database, in
 * the style of INI profile calls. WriteProfileString inserts, updates or deletes rows, and the
 * typed writers format their values as text for it. The typed readers all go through
 * GetProfileString and fall back to the caller's default when a value is missing or does not
 * parse. GetProfileStringsBySection reads a whole section into a dictionary that the readers
 * accept as a cache; SetUserContextFromGlobalSettings uses it this way to fill logging and UI
 * options.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Data;
	using System.Runtime.Serialization;
	using System.Diagnostics;
	using System.Collections.Generic;
	using System.Xml.Serialization;
	using System.Data.SqlClient;
	using System.Linq;

	using EntitySpaces.Interfaces;
	using EntitySpaces.Core;
	using EntitySpaces.DynamicQuery;

	using ZalroRix.Shared.Core;
	using ZalroRix.Shared.DAL.DalShared;
	using System.Globalization;

	[Serializable]
	[DebuggerDisplay("Data = {Debug}")]
	[DataContract]
	[XmlType("GlobalSettings")]
	public class GlobalSettings : esGlobalSettings
	{
		public const string SectionCCEDocCenter = "CCEDocCenter";
		/// <summary>
		/// Used both to write and to parse dates with the invariant culture: two-digit day and
		/// month, four-digit year, two spaces, then 24-hour time. A stored value in any other
		/// layout reads back as the default.
		/// </summary>
		private const string FormatDateTime = "dd.MM.yyyy  HH:mm:ss"; // see also http://stackoverflow.com/questions/185553/date-format-month-dd-etc

		#region Schreiben und Lesen aus der Datenbank

		public static bool WriteProfileString(string strSection, string strKey, string strValue)
		{
			// The null check sits outside the try, so a null section throws instead of returning
			// false.
			if (strSection == null)
				throw new ArgumentNullException("strSection");

			try
			{
				var settings = new GlobalSettingsCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);
				// A null key deletes the whole section and a null value deletes one item. Both
				// cases return true even when nothing matched.
				if (strKey == null)
				{
					// delete section
					settings.Query.Where(settings.Query.Section.Equal(strSection));
					if (settings.Query.Load())
					{
						settings.MarkAllAsDeleted();
						settings.Save();
					}
					return true;
				}
				else if (strValue == null)
				{
					// delete item
					settings.Query.Where(settings.Query.Section.Equal(strSection));
					settings.Query.Where(settings.Query.Key.Equal(strKey));
					if (settings.Query.Load())
					{
						settings.MarkAllAsDeleted();
						settings.Save();
					}
					return true;
				}
				else
				{
					// modify item
					settings.Query.Where(settings.Query.Section.Equal(strSection));
					settings.Query.Where(settings.Query.Key.Equal(strKey));
					// If the item exists, only its first matching row is updated; otherwise a new
					// row is added. Any exception in these branches makes the method return false.
					if (settings.Query.Load())
					{
						settings[0].Value = strValue;
						settings.Save();
						return true;
					}
					// new item
					var item = settings.AddNew();
					item.Section = strSection;
					item.Key = strKey;
					item.Value = strValue;
					settings.Save();
					return true;
				}
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Writes bool.ToString, which bool.TryParse in the readers accepts. The success result of
		/// the write is discarded.
		/// </summary>
		public static void WriteProfileBool(string strSection, string strKey, bool bValue)
		{
			WriteProfileString(strSection, strKey, bValue.ToString());
		}

		public static void WriteProfileInt(string strSection, string strKey, int nValue)
		{
			WriteProfileString(strSection, strKey, nValue.ToString());
		}

		public static void WriteProfileDateTime(string strSection, string strKey, DateTime dateTime)
		{
			var strValue = dateTime.ToString(FormatDateTime, CultureInfo.InvariantCulture);
			WriteProfileString(strSection, strKey, strValue);
		}
		#endregion

		#region GetProfileString / GetProfileInt / GetProfileDateTime

		/// <summary>
		/// Runs one query per section. If a key occurs more than once, the last row read wins; a
		/// failed or empty load gives an empty dictionary.
		/// </summary>
		public static Dictionary<string, string> GetProfileStringsBySection(string section)
		{
			var resultDict = new Dictionary<string, string>();
			var collection = new GlobalSettingsCollection(KindOfDB.UserData);
			collection.Query.Where(collection.Query.Section.Equal(section));
			if (collection.LoadAll())
			{
				foreach (var entity in collection)
				{
					resultDict[entity.Key] = entity.Value;
				}
			}
			return resultDict;
		}

		/// <summary>
		/// The cache is looked up by key alone, without checking the section, so it must hold that
		/// section's values. A cache hit wins. On a miss, the flag chooses between returning the
		/// default and querying the database; a blank key always queries. From the database, the
		/// first matching row's value is used.
		/// </summary>
		public static string GetProfileString(string section, string key, string defaultValue, Dictionary<string, string> cachedProfileStrings = null, bool returnDefaultIfNotFoundInCachedProfileStrings = false)
		{
			if (cachedProfileStrings != null)
			{
				if (!string.IsNullOrWhiteSpace(key))
				{
					string currentValue;
					if (cachedProfileStrings.TryGetValue(key, out currentValue))
					{
						return currentValue;
					}
					if (returnDefaultIfNotFoundInCachedProfileStrings)
						return defaultValue;
				}
			}

			var collection = new GlobalSettingsCollection(KindOfDB.UserData);
			collection.Query.Where(collection.Query.Section.Equal(section));
			collection.Query.Where(collection.Query.Key.Equal(key));
			if (collection.LoadAll())
			{
				return collection[0].Value;
			}
			return defaultValue;
		}

		public static int GetProfileInt(string strSection, string strKey, int nDefault, Dictionary<string, string> cachedProfileStrings = null, bool returnDefaultIfNotFoundInCachedProfileStrings = false)
		{
			try
			{
				// Passing an empty default turns a missing item into a blank string. Missing,
				// blank and non-numeric values therefore all give nDefault; a stored "abc", for
				// example, returns nDefault.
				string strValue = GetProfileString(strSection, strKey, string.Empty, cachedProfileStrings, returnDefaultIfNotFoundInCachedProfileStrings);
				int retVal;
				if (!String.IsNullOrWhiteSpace(strValue) && Int32.TryParse(strValue, out retVal))
				{
					return retVal;
				}
				else
				{
					return nDefault;
				}
			}
			catch
			{
				return nDefault;
			}
		}

		/// <summary>
		/// Unlike GetProfileBoolean, the result is nullable, so a null default comes back
		/// unchanged. Exceptions, including failed database reads, are caught and give bDefault.
		/// </summary>
		public static bool? GetProfileBool(string strSection, string strKey, bool? bDefault, Dictionary<string, string> cachedProfileStrings = null, bool returnDefaultIfNotFoundInCachedProfileStrings = false)
		{
			try
			{
				var strTemp = GetProfileString(strSection, strKey, string.Empty, cachedProfileStrings, returnDefaultIfNotFoundInCachedProfileStrings);
				bool resultAsBool;
				if (!string.IsNullOrWhiteSpace(strTemp) && bool.TryParse(strTemp, out resultAsBool))
				{
					return resultAsBool;
				}
				return bDefault;
			}
			catch (Exception)
			{
				return bDefault;
			}
		}

		/// <summary>
		/// This method has no try block, so database errors reach the caller.
		/// </summary>
		public static bool GetProfileBoolean(string strSection, string strKey, bool bDefault, Dictionary<string, string> cachedProfileStrings = null, bool returnDefaultIfNotFoundInCachedProfileStrings = false)
		{
			var strTemp = GetProfileString(strSection, strKey, string.Empty, cachedProfileStrings, returnDefaultIfNotFoundInCachedProfileStrings);
			bool resultAsBool;
			if (!string.IsNullOrWhiteSpace(strTemp) && bool.TryParse(strTemp, out resultAsBool))
			{
				return resultAsBool;
			}
			return bDefault;
		}

		public static DateTime GetProfileDateTime(string strSection, string strKey, DateTime defaultDateTime, Dictionary<string, string> cachedProfileStrings = null, bool returnDefaultIfNotFoundInCachedProfileStrings = false)
		{
			try
			{
				var strTemp = GetProfileString(strSection, strKey, string.Empty, cachedProfileStrings, returnDefaultIfNotFoundInCachedProfileStrings);
				// An empty string means the item is missing or stored empty. Text that does not
				// match FormatDateTime makes ParseExact throw, and the catch turns that into the
				// default.
				if (strTemp.Length == 0)
					return defaultDateTime; // string has no value

				return DateTime.ParseExact(strTemp, FormatDateTime, CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				return defaultDateTime;
			}
		}
		#endregion

		/// <summary>
		/// The result of LoadAll is not checked; the collection is returned even if nothing loaded.
		/// </summary>
		public static GlobalSettingsCollection GetCollection(string section)
		{
			var collection = new GlobalSettingsCollection(KindOfDB.UserData);
			collection.Query.Where(collection.Query.Section.Equal(section));
			collection.LoadAll();
			return collection;
		}

		#region Settings Koordinaten Skalierung Position usw.
		public static void SetUserContextFromGlobalSettings()
		{
			// Reads the CommonApplicationProperties section once and passes it as the cache with
			// the default-on-miss flag, so absent keys cause no further queries. The LogSize
			// setting holds an index, default 4, which LogSizeIndexToLogSize maps to the size used
			// by the log writer.
			var cachedSettings = GetProfileStringsBySection("CommonApplicationProperties");
			UserContext.Instance.XmlLogWriter.NbDaysToKeep = GetProfileInt("CommonApplicationProperties", "KeepLastNbDays", 30, cachedSettings, true);
			UserContext.Instance.XmlLogWriter.NbMaxLogFiles = GetProfileInt("CommonApplicationProperties", "MaxNbLogFiles", 7, cachedSettings, true);
			UserContext.Instance.XmlLogWriter.LogDetails = GetProfileBool("CommonApplicationProperties", "LogDetails", Defaults.DefaultOptLogDetails, cachedSettings, true).Value;
			UserContext.Instance.XmlLogWriter.LogSize = UserContext.Instance.LogSizeIndexToLogSize(GetProfileInt("CommonApplicationProperties", "LogSize", 4, cachedSettings, true));

			UserContext.Instance.DrawFocusRectangle = GetProfileBool("CommonApplicationProperties", "DrawFocusArountButtons", Defaults.DefaultDrawFocus, cachedSettings, true).Value;
			UserContext.Instance.HandleEnterKey = GetProfileBool("CommonApplicationProperties", "HandleEnterKey", Defaults.DefaultHandleEnter, cachedSettings, true).Value;
		}

		public static void SetCreateBackupOnExit(CreateBackupOnExit newValue)
		{
			// Stores the enum as its integer text so that GetCreateBackupOnExit can read it back
			// with GetProfileInt.
			GlobalSettings.WriteProfileString("CommonApplicationProperties", "SaveOnExit", ((int)newValue).ToString());
		}

		public static CreateBackupOnExit GetCreateBackupOnExit(Dictionary<string, string> cachedSettings = null)
		{
			// Any stored integer is cast without a check that it names a CreateBackupOnExit
			// member. A missing or non-numeric value gives ZipIntern.
			return (CreateBackupOnExit)GlobalSettings.GetProfileInt("CommonApplicationProperties", "SaveOnExit", (int)CreateBackupOnExit.ZipIntern, cachedSettings, true);
		}

		public static bool IsAutoCreateBackupOnExitEnabled
		{
			// Queries the database on every read, since no cache is passed. Returns true only for
			// ZipCopy.
			get { return CreateBackupOnExit.ZipCopy == GlobalSettings.GetCreateBackupOnExit(); }
		}
		#endregion

		public bool RetryOperations = true;

		public GlobalSettings()
		{
		}

		public GlobalSettings(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(es.Connection, kindOfDB);
		}

		public GlobalSettings(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
		}

		public virtual void AddNew()
		{
		}

		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		protected override esEntityDebuggerView[] Debug
		{
			get
			{
				return base.Debug;
			}
		}

		public override EntitySpaces.Core.esEntity CreateInstance()
		{
			return new GlobalSettings();
		}

		/// <summary>
		/// Cleared while the retry helper runs, so a Save that reaches this entity then calls
		/// base.Save directly. The finally restores the flag even if saving fails.
		/// </summary>
		public override void Save()
		{
			if (RetryOperations)
			{
				this.RetryOperations = false;

				try
				{
					DalDBManager.SaveEntityWithRetry(this);
				}
				finally
				{
					this.RetryOperations = true;
				}
			}
			else
			{
				base.Save();
			}
		}

		/// <summary>
		/// Returns null both when no row has this Dsn and on an exception; only an exception sets
		/// LastErrorMessage and logs.
		/// </summary>
		public static GlobalSettings Load(int dsn, DbOpenMode dbOpenMode = default(DbOpenMode))
		{
			UserContext.Instance.LastErrorMessage = "";
			var le = new GlobalSettings(KindOfDB.UserData, dbOpenMode);
			try
			{
				if (le.LoadByPrimaryKey(dsn))
					return le;
				return null;
			}
			catch (Exception e)
			{
				UserContext.Instance.LastErrorMessage = e.Message;
				Utilities.LogException(e);
				return null;
			}
		}

		public static bool Delete(int dsn)
		{
			UserContext.Instance.LastErrorMessage = "";
			var le = new GlobalSettings(KindOfDB.UserData, DbOpenMode.ReadWrite);
			try
			{
				if (le.LoadByPrimaryKey(dsn))
				{
					le.MarkAsDeleted();
					le.Save();
					return true;
				}
				UserContext.Instance.LastErrorMessage = Strings.String1;
				return false;
			}
			catch (Exception e)
			{
				UserContext.Instance.LastErrorMessage = e.Message;
				Utilities.LogException(e);
				return false;
			}
		}

		/// <summary>
		/// Deletes by Dsn without reading the row first: the key-only entity is accepted as stored
		/// and then marked deleted. The parameterless constructor picks no KindOfDB connection.
		/// </summary>
		public static void DeleteOptimistic(int dsn)
		{
			var tmpEntity = new GlobalSettings();
			tmpEntity.Dsn = dsn;
			tmpEntity.AcceptChanges();
			tmpEntity.MarkAsDeleted();
			tmpEntity.Save();
		}

		public static void DeleteOptimistic(int dsn, esSqlAccessType sqlAccessType)
		{
			var tmpEntity = new GlobalSettings();
			tmpEntity.Dsn = dsn;
			tmpEntity.AcceptChanges();
			tmpEntity.MarkAsDeleted();
			tmpEntity.Save(sqlAccessType);
		}

		public static implicit operator GlobalSettingsProxyStub(GlobalSettings entity)
		{
			return new GlobalSettingsProxyStub(entity);
		}
	}
}
