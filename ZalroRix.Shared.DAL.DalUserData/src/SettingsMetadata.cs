/*
 * Describes the Settings table to EntitySpaces: a Guid key SettingsId, three text columns capped
 * at 150 characters and an integer MandatorId. It also keeps an SQLITE and an esDefault provider
 * map with database types, table name and stored procedure names. Type initialization registers
 * SQLITE first, then esDefault; each Register call creates the shared dictionary and single
 * instance if still missing, adds its delegate and calls it once to build and cache its map.
 * GetProviderMetadata then resolves a map name through the dictionary. The two maps differ in the
 * types for SettingsId and in the type name for MandatorId.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;


namespace ZalroRix.Shared.DAL.DalUserData
{
    [Serializable]
    public class SettingsMetadata : esMetadata, IMetadata
    {
        #region Protected static readonly Dictionary Delegates

        protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;
        /// <summary>
        /// Declared before esDefault, so the SQLITE registration runs first and creates the shared
        /// instance and dictionary.
        /// </summary>
        private static int _SQLITE = RegisterDelegateSQLITE();
        private static int _esDefault = RegisterDelegateesDefault();

        #endregion	

        /// <summary>
        /// Carries no initializer; one added here would run after both Register calls and replace
        /// the instance they created.
        /// </summary>
        static SettingsMetadata meta;

        public static SettingsMetadata Meta()
        {
            return meta;
        }

        /// <summary>
        /// Five columns in positions 0 to 4; only SettingsId is marked as primary key, and no
        /// column here is marked nullable or given a default.
        /// </summary>
        protected SettingsMetadata()
        {
            m_columns = new esColumnMetadataCollection();
            esColumnMetadata c;

            c = new esColumnMetadata("SettingsId", 0, typeof(System.Guid), esSystemType.Guid);
            c.PropertyName = "SettingsId";
            c.IsInPrimaryKey = true;
            m_columns.Add(c);

            c = new esColumnMetadata("Section", 1, typeof(System.String), esSystemType.String);
            c.PropertyName = "Section";
            // Section, Key and Value each set CharacterMaxLength to 150.
            c.CharacterMaxLength = 150;
            m_columns.Add(c);

            c = new esColumnMetadata("Key", 2, typeof(System.String), esSystemType.String);
            c.PropertyName = "Key";
            c.CharacterMaxLength = 150;
            m_columns.Add(c);

            c = new esColumnMetadata("Value", 3, typeof(System.String), esSystemType.String);
            c.PropertyName = "Value";
            c.CharacterMaxLength = 150;
            m_columns.Add(c);

            // MandatorId is an Int32 with NumericPrecision 10.
            c = new esColumnMetadata("MandatorId", 4, typeof(System.Int32), esSystemType.Int32);
            c.PropertyName = "MandatorId";
            c.NumericPrecision = 10;
            m_columns.Add(c);
        }

        public  Guid DataID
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

        #region ColumnNames

        /// <summary>
        /// Same strings as passed to esColumnMetadata in the constructor; keep both in step when a
        /// column is renamed.
        /// </summary>
        public class ColumnNames
        { 
			 public const string SettingsId = "SettingsId"; 
			 public const string Section = "Section"; 
			 public const string Key = "Key"; 
			 public const string Value = "Value"; 
			 public const string MandatorId = "MandatorId"; 
        }
        #endregion	
	
        #region PropertyNames

        public class PropertyNames
        { 
			 public const string SettingsId = "SettingsId"; 
			 public const string Section = "Section"; 
			 public const string Key = "Key"; 
			 public const string Value = "Value"; 
			 public const string MandatorId = "MandatorId"; 
        }
        #endregion	
		
        /// <summary>
        /// A map name other than SQLITE or esDefault makes the dictionary indexer throw
        /// KeyNotFoundException before the null check.
        /// </summary>
        public esProviderSpecificMetadata GetProviderMetadata(string mapName)
        {
            MapToMeta mapDelegate = mapDelegates[mapName];

            if (mapDelegate != null)
                return mapDelegate(mapName);
            else
                return null;
        }

        #region MAP SQLITE

        /// <summary>
        /// Runs from a static field initializer; calling the delegate once builds and caches the
        /// SQLITE map, and a second Add of the same key would throw.
        /// </summary>
        static private int RegisterDelegateSQLITE()
        {
            // This is only executed once per the life of the application
            lock (typeof(SettingsMetadata))
            {
                if (SettingsMetadata.mapDelegates == null)
                {
                    SettingsMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }

                if (SettingsMetadata.meta == null)
                {
                    SettingsMetadata.meta = new SettingsMetadata();
                }

                MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
                mapDelegates.Add("SQLITE", mapMethod);
                mapMethod("SQLITE");
            }
            return 0;
        }	

        /// <summary>
        /// mapName equals the registered key, so the check and the fixed SQLITE key below refer to
        /// one entry; later calls return the cached map.
        /// </summary>
        private esProviderSpecificMetadata SQLITE(string mapName)
        {
            if (!m_providerMetadataMaps.ContainsKey(mapName))
            {
                esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


                // This map gives SettingsId the database type nvarchar with System.String, while
                // the column metadata and the esDefault map treat it as a Guid.
                meta.AddTypeMap("SettingsId", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("Section", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("Key", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("Value", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("MandatorId", new esTypeMap("integer", "System.Int32"));			



                // The table read from and written to.
                meta.Source = "Settings";
                meta.Destination = "Settings";
                
                meta.spInsert = "proc_SettingsInsert";				
                meta.spUpdate = "proc_SettingsUpdate";		
                meta.spDelete = "proc_SettingsDelete";
                meta.spLoadAll = "proc_SettingsLoadAll";
                meta.spLoadByPrimaryKey = "proc_SettingsLoadByPrimaryKey";
                	
                this.m_providerMetadataMaps["SQLITE"] = meta;
            }

            return this.m_providerMetadataMaps["SQLITE"];
        }

        #endregion
		
        #region MAP esDefault

        /// <summary>
        /// Runs second, finds the dictionary and singleton already created, and only adds the
        /// esDefault entry.
        /// </summary>
        static private int RegisterDelegateesDefault()
        {
            // This is only executed once per the life of the application
            lock (typeof(SettingsMetadata))
            {
                if (SettingsMetadata.mapDelegates == null)
                {
                    SettingsMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }

                if (SettingsMetadata.meta == null)
                {
                    SettingsMetadata.meta = new SettingsMetadata();
                }

                MapToMeta mapMethod = new MapToMeta(meta.esDefault);
                mapDelegates.Add("esDefault", mapMethod);
                mapMethod("esDefault");
            }
            return 0;
        }	

        private esProviderSpecificMetadata esDefault(string mapName)
        {
            if (!m_providerMetadataMaps.ContainsKey(mapName))
            {
                esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


                // uniqueidentifier with System.Guid here, matching the column's Guid type.
                meta.AddTypeMap("SettingsId", new esTypeMap("uniqueidentifier", "System.Guid"));
                meta.AddTypeMap("Section", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("Key", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("Value", new esTypeMap("nvarchar", "System.String"));
                // MandatorId is named int here and integer in the SQLITE map.
                meta.AddTypeMap("MandatorId", new esTypeMap("int", "System.Int32"));			



                meta.Source = "Settings";
                meta.Destination = "Settings";
                
                meta.spInsert = "proc_SettingsInsert";				
                meta.spUpdate = "proc_SettingsUpdate";		
                meta.spDelete = "proc_SettingsDelete";
                meta.spLoadAll = "proc_SettingsLoadAll";
                meta.spLoadByPrimaryKey = "proc_SettingsLoadByPrimaryKey";
                	
                this.m_providerMetadataMaps["esDefault"] = meta;
            }

            return this.m_providerMetadataMaps["esDefault"];
        }

        #endregion
		
    }
}
