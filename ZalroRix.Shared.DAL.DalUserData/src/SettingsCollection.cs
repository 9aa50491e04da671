/*
 * Loads and saves groups of settings rows in the USER database through an EntitySpaces collection.
 * GetProfileStringsBySectionName turns one section of the current mandator into the key-to-value
 * dictionary that Settings.GetProfileString accepts as a cache.
 * DeleteByMandatorIdAndSectionNameAndKeyPrefix and TryAddAndSave handle numbered key lists
 * (prefix1, prefix2, ...); replacing a list needs the delete before the add, because adding never
 * removes old rows. The constructors set the connection through DalDBManager, LoadAll is routed
 * through DalDBManager.LoadAllWithRetry, and AddNew gives each new row a Guid key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;						
using System.Xml.Serialization;							

using System.Diagnostics;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
									
namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
    [ToolboxItem(false)]
	[XmlType("SettingsCollection")]
	[CollectionDataContract]
	[DebuggerDisplay("Count = {Count}")]
	public class SettingsCollection : esSettingsCollection, IEnumerable<Settings>
	{
        /// <summary>Read profile strings of a section from database.</summary>
        /// <param name="strSection">section.</param>
        public static Dictionary<string, string> GetProfileStringsBySectionName(string strSection)
        {
            // An empty dictionary is returned when no mandator is selected, so callers always get
            // a non-null cache.
            Dictionary<string, string> cachedProfileStrings = new Dictionary<string, string>();

            if (UserContext.Instance.CurrentMandatorId <= 0)
                return cachedProfileStrings;

            try
            {
                SettingsCollection coll = new SettingsCollection(KindOfDB.USER);
                coll.Query
                    .Where(coll.Query.Section.Equal(strSection))
                    .Where(coll.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));

                if (coll.Query.Load())
                {
                    foreach (Settings settings in coll)
                    {
                        // Rows with a blank key or value are left out. A lookup for such a key
                        // then misses the cache and, unless told to return the default, queries
                        // the database.
                        if (!string.IsNullOrWhiteSpace(settings.Key) && !string.IsNullOrWhiteSpace(settings.Value))
                        {
                            // The indexer is used, so a duplicate key keeps the value of the last
                            // row enumerated instead of throwing.
                            cachedProfileStrings[settings.Key] = settings.Value;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                // Database errors are logged and rethrown, unlike TryAddAndSave, which swallows
                // them.
                throw;
            }

            return cachedProfileStrings;
        }

        /// <summary>Delete all settings by mandator and section and key prefix.</summary>
        /// <param name="mandatorId">mandator id.</param>
        /// <param name="strSection">section.</param>
        /// <param name="keyPrefix">key prefix.</param>
        public static void DeleteByMandatorIdAndSectionNameAndKeyPrefix(int mandatorId, string strSection, string keyPrefix)
        {
            // Blank arguments or a non-positive mandator id make the call a silent no-op.
            if (!string.IsNullOrWhiteSpace(strSection) && !string.IsNullOrWhiteSpace(keyPrefix) && mandatorId > 0)
            {
                try
                {
                    using (SettingsCollection coll = new SettingsCollection(KindOfDB.USER, DbOpenMode.ReadWrite))
                    {
                        coll.Query
                            .Where(coll.Query.Section.Equal(strSection))
                            .Where(coll.Query.MandatorId.Equal(mandatorId))
                            .Where(coll.Query.Key.Like(keyPrefix + "%"));

                        if (coll.Query.Load())
                        {
                            coll.MarkAllAsDeleted();
                            coll.Save();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Utilities.LogException(ex);
                    throw;
                }
            }
        }

        /// <summary>Save values into Settings by keyPrefix as string index (keyPrefix1, keyPrefix2, keyPrefix3,...)</summary>
        /// <param name="mandatorId">mandator id.</param>
        /// <param name="strSection">section.</param>
        /// <param name="keyPrefix">key prefix.</param>
        /// <param name="values">values</param>
        public static void TryAddAndSave(int mandatorId, string strSection, string keyPrefix, List<string> values)
        {
            // Does nothing when arguments are blank, the mandator id is not positive, or the list
            // is null or empty.
            if (!string.IsNullOrWhiteSpace(strSection) && !string.IsNullOrWhiteSpace(keyPrefix) && mandatorId > 0 && values != null && values.Count > 0)
            {
                try
                {
                    using (SettingsCollection coll = new SettingsCollection(KindOfDB.USER, DbOpenMode.ReadWrite))
                    {
                        int counter = 0;
                        foreach (var value in values)
                        {
                            counter++;

                            // Keys are numbered from 1 in list order. With prefix "Acct" and
                            // values ["a","b"], the keys are "Acct1" and "Acct2". Existing rows
                            // with these keys are not removed, so calling this without the prefix
                            // delete first leaves duplicates.
                            string key = string.Format("{0}{1}", keyPrefix, counter);
                            Settings set = coll.AddNew();
                            set.Section = strSection;
                            set.Key = key;
                            set.Value = value;
                            set.MandatorId = mandatorId;
                        }

                        // All new rows are saved in a single call after the loop.
                        coll.Save();
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and swallowed, so a failed save is invisible to the
                    // caller.
                    Utilities.LogException(ex);
                }
            }
        }

        public SettingsCollection()
		{
		}

		public SettingsCollection(KindOfDB kindOfDB)
		{
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

		public SettingsCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, dbOpenMode);
        }

        override public bool LoadAll()
        {
            // Routes LoadAll through DalDBManager.LoadAllWithRetry, passing base.LoadAll as the
            // operation to run.
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }

        override public Settings AddNew()
        {
			Settings entity = base.AddNew();
			
			// Every row added through the collection gets a fresh Guid key.
			// Settings.WriteProfileString and TryAddAndSave rely on this.
			entity.SettingsId = System.Guid.NewGuid();
			
			return entity;
		}

		public Settings FindByPrimaryKey(System.Guid settingsId)
		{
			// Searches only the rows already loaded into this collection. SingleOrDefault throws
			// if two loaded rows share the key.
			return this.SingleOrDefault(e => e.SettingsId == settingsId);
		}

		public static implicit operator SettingsCollectionProxyStub(SettingsCollection coll)
		{
			return new SettingsCollectionProxyStub(coll);
		}


        /// <summary>
        /// Wrapper for passing the collection over WCF. The two implicit conversions let callers
        /// use a packet and a collection interchangeably.
        /// </summary>
        [DataContract]
        [KnownType(typeof(Settings))]
		public class SettingsCollectionWCFPacket : esCollectionWCFPacket<SettingsCollection>
		{
			public static implicit operator SettingsCollection(SettingsCollectionWCFPacket packet)
			{
				return packet.Collection;  
			}
			
			public static implicit operator SettingsCollectionWCFPacket(SettingsCollection collection)
			{
				return new SettingsCollectionWCFPacket() {Collection = collection};
			}
		}		
	}
}
