/*
 * Describes the Version table to EntitySpaces: a Guid key VersionId, an Int32 Version and a
 * DateTime MigrationDate. Each provider map supplies its own type names, table name and stored
 * procedure names. Static initialization runs the SQLite registration first, because _SQLITE is
 * declared above _esDefault. That first registration creates the singleton and the delegate
 * dictionary, and the esDefault registration then reuses them. Each registration calls its
 * delegate once, so both provider maps are cached before GetProviderMetadata looks one up by name.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class VersionMetadata : esMetadata, IMetadata
	{
		#region Meta Column Property Names 

		public class PropertyNames 
		{
            public const string VersionId = "VersionId";
            public const string Version = "Version";
            public const string MigrationDate = "MigrationDate";
		}
		#endregion

		#region Meta Data Property Names 

		public class ColumnNames 
		{
            public const string VersionId = "VersionId";
            public const string Version = "Version";
            public const string MigrationDate = "MigrationDate";
		}
		#endregion		
	
		public Guid DataID
		{
			get { return base.m_dataID; }
		}

        public bool MultiProviderMode
        {
            get { return true; }
        }

		public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}

		#region Singleton
		static VersionMetadata meta;

		/// <summary>
		/// Maps a provider map name to the delegate that builds and caches that provider's
		/// metadata. It is filled only by the two registration methods.
		/// </summary>
		protected static Dictionary<string, MapToMeta> mapDelegates;

		public static VersionMetadata Meta()
		{
			return meta;
		}

		/// <summary>
		/// Protected, so the only instance is the singleton created during registration. Ordinals 0
		/// to 2 fix the column order.
		/// </summary>
		protected VersionMetadata()
		{
		    #region Column Collection
		
	        m_columns = new esColumnMetadataCollection();
            esColumnMetadata c;

		    c = new esColumnMetadata(ColumnNames.VersionId, 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = PropertyNames.VersionId;
			// VersionId alone is the primary key. No precision is set for the Guid and DateTime
			// columns.
			c.IsInPrimaryKey = true;
			m_columns.Add(c);

		    c = new esColumnMetadata(ColumnNames.Version, 1, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = PropertyNames.Version;
			// A precision of 10 covers the ten digits of Int32.MaxValue, 2147483647.
			c.NumericPrecision = 10;
			m_columns.Add(c);

		    c = new esColumnMetadata(ColumnNames.MigrationDate, 2, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = PropertyNames.MigrationDate;
			m_columns.Add(c);

		    #endregion	
		}
		#endregion

		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// An unregistered map name makes the indexer throw KeyNotFoundException rather than
			// return null.
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}
		
        /// <summary>
        /// Declared above _esDefault, so this registration runs first and is the one that creates
        /// meta and mapDelegates.
        /// </summary>
        static int _SQLITE = RegisterDelegateSQLITE();
        
        static int RegisterDelegateSQLITE()
		{
			lock (typeof(VersionMetadata))
			{
                if (mapDelegates == null)
                    mapDelegates = new Dictionary<string, MapToMeta>();

                if (meta == null)
                    meta = new VersionMetadata();

                MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
                // Dictionary.Add throws on a repeated key, so "SQLITE" can be registered only
                // once.
                mapDelegates.Add("SQLITE", mapMethod);
                mapMethod("SQLITE");
            }
            return 0;
		}

        private esProviderSpecificMetadata SQLITE(string mapName)
        {
            // The delegate is registered under "SQLITE" and invoked with that name, so the checked
            // key matches the fixed key used for storing and reading.
            if (!m_providerMetadataMaps.ContainsKey(mapName))
            {
                esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
            
			
			            // For SQLite the Guid key is typed as nvarchar text with System.String as
			            // its CLR type, while the column metadata declares System.Guid.
			            meta.AddTypeMap(ColumnNames.VersionId, new esTypeMap("nvarchar", typeof(System.String).ToString()));				
			            meta.AddTypeMap(ColumnNames.Version, new esTypeMap("integer", typeof(System.Int32).ToString()));				
			            meta.AddTypeMap(ColumnNames.MigrationDate, new esTypeMap("datetime", typeof(System.DateTime).ToString()));				

                meta.Source = "Version";
                meta.Destination = "Version";
                meta.spInsert = "proc_VersionInsert";
                meta.spUpdate = "proc_VersionUpdate";
                meta.spDelete = "proc_VersionDelete";
                meta.spLoadAll = "proc_VersionLoadAll";
                meta.spLoadByPrimaryKey = "proc_VersionLoadByPrimaryKey";
                m_providerMetadataMaps["SQLITE"] = meta;
            }

            return m_providerMetadataMaps["SQLITE"];
        }
        static int _esDefault = RegisterDelegateesDefault();

		static int RegisterDelegateesDefault()
		{
			lock (typeof(VersionMetadata))
			{
                if (mapDelegates == null)
                    mapDelegates = new Dictionary<string, MapToMeta>();

                if (meta == null)
                    meta = new VersionMetadata();

                MapToMeta mapMethod = new MapToMeta(meta.esDefault);
                mapDelegates.Add("esDefault", mapMethod);
                // Calling the delegate here caches the default provider metadata up front, just as
                // the SQLite registration does.
                mapMethod("esDefault");
			}

            return 0;
		}

        private esProviderSpecificMetadata esDefault(string mapName)
        {
            if (!m_providerMetadataMaps.ContainsKey(mapName))
            {
                esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

           
			
			            // The default map types the key as uniqueidentifier with System.Guid, and
			            // types MigrationDate as smalldatetime where the SQLite map uses datetime.
			            meta.AddTypeMap(ColumnNames.VersionId, new esTypeMap("uniqueidentifier", typeof(System.Guid).ToString()));				
			            meta.AddTypeMap(ColumnNames.Version, new esTypeMap("int", typeof(System.Int32).ToString()));				
			            meta.AddTypeMap(ColumnNames.MigrationDate, new esTypeMap("smalldatetime", typeof(System.DateTime).ToString()));				

                meta.Source = "Version";
                meta.Destination = "Version";
                meta.spInsert = "proc_VersionInsert";
                meta.spUpdate = "proc_VersionUpdate";
                meta.spDelete = "proc_VersionDelete";
                meta.spLoadAll = "proc_VersionLoadAll";
                meta.spLoadByPrimaryKey = "proc_VersionLoadByPrimaryKey";
                m_providerMetadataMaps["esDefault"] = meta;
            }

            return m_providerMetadataMaps["esDefault"];
        }

	}
}
