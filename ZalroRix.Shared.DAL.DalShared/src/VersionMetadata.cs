/*
 * Describes the Version table to EntitySpaces: its three columns and, for each provider map, the
 * database type names, the table name and the stored procedure names. Static field initializers
 * create one shared instance and register a builder delegate for each map name, esDefault and
 * SQLITE, running it once so the map exists before use. GetProviderMetadata looks up the delegate
 * by map name and returns the cached map it builds.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	public class VersionMetadata : esMetadata, IMetadata
	{
		#region Constructor
		
		/// <summary>
		/// Column ordinals follow the table order 0, 1, 2, and only VersionId is marked as the
		/// primary key.
		/// </summary>
		protected VersionMetadata()
		{
			#region Data Columns
			this.m_columns = new esColumnMetadataCollection();

			esColumnMetadata c;

			c = new esColumnMetadata(ColumnNames.VersionId, 0, typeof(System.Guid),esSystemType.Guid);
            c.PropertyName = PropertyNames.VersionId;

			c.IsInPrimaryKey = true;			
			this.m_columns.Add(c);
				
			c = new esColumnMetadata(ColumnNames.Version, 1, typeof(System.Int32),esSystemType.Int32);
            c.PropertyName = PropertyNames.Version;

			// A precision of 10 covers every Int32 value, since the largest has ten digits.
			c.NumericPrecision = 10;
			this.m_columns.Add(c);
				
			c = new esColumnMetadata(ColumnNames.MigrationDate, 2, typeof(System.DateTime),esSystemType.DateTime);
            c.PropertyName = PropertyNames.MigrationDate;

			this.m_columns.Add(c);
				
			#endregion	
		}
		#endregion

		private static VersionMetadata meta;

		protected static Dictionary<string, MapToMeta> mapDelegates;

		/// <summary>
		/// Returns the instance created by the static initializers below, which run before the
		/// class's static fields are first used.
		/// </summary>
		public static VersionMetadata Meta()
		{
			return meta;
		}
		
		public Guid DataID { get { return base.m_dataID; } }
		public bool MultiProviderMode { get { return true; } }
		
		public esColumnMetadataCollection  Columns	{ get { return base.m_columns; } }
		#region ColumnNames
		
        public class ColumnNames
        {
            public const string VersionId = "VersionId";
            public const string Version = "Version";
            public const string MigrationDate = "MigrationDate";
        }
		#endregion
		
		#region PropertyNames
		
        public class PropertyNames
        {
            public const string VersionId = "VersionId";
            public const string Version = "Version";
            public const string MigrationDate = "MigrationDate";
        }
		#endregion	
		
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// The indexer throws KeyNotFoundException for a map name not registered below; the
			// null check only covers a registered null delegate.
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}
		
		#region MAP esDefault
		
		private static int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(VersionMetadata))
			{
				// Both register methods create the table and the instance when missing, so
				// whichever runs first sets them up.
				if(VersionMetadata.mapDelegates == null)
				{
					VersionMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if(VersionMetadata.meta == null)
				{
					VersionMetadata.meta = new VersionMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				// Add throws ArgumentException if the same map name is registered twice; calling
				// the delegate right away builds and caches the map.
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}
		
		/// <summary>
		/// Builds the map once and caches it, and later calls return the cached object; the type
		/// names are SQL Server types, with the key as uniqueidentifier.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				meta.AddTypeMap(ColumnNames.VersionId, new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap(ColumnNames.Version, new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap(ColumnNames.MigrationDate, new esTypeMap("smalldatetime", "System.DateTime"));			
				
				
				
				meta.Source = "Version";
				meta.Destination = "Version";
				
				meta.spInsert = "proc_VersionInsert";				
				meta.spUpdate = "proc_VersionUpdate";		
				meta.spDelete = "proc_VersionDelete";
				meta.spLoadAll = "proc_VersionLoadAll";
				meta.spLoadByPrimaryKey = "proc_VersionLoadByPrimaryKey";
				
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}
			
			return this.m_providerMetadataMaps["esDefault"];
		}
		#endregion
		
		#region MAP SQLITE
		
		private static int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(VersionMetadata))
			{
				if(VersionMetadata.mapDelegates == null)
				{
					VersionMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if(VersionMetadata.meta == null)
				{
					VersionMetadata.meta = new VersionMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}
			return 0;
		}
		
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				// In the SQLite map the key is stored as nvarchar text mapped to System.String,
				// not as the uniqueidentifier of the default map.
				meta.AddTypeMap(ColumnNames.VersionId, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(ColumnNames.Version, new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap(ColumnNames.MigrationDate, new esTypeMap("datetime", "System.DateTime"));			
				
				
				
				meta.Source = "Version";
				meta.Destination = "Version";
				
				meta.spInsert = "proc_VersionInsert";				
				meta.spUpdate = "proc_VersionUpdate";		
				meta.spDelete = "proc_VersionDelete";
				meta.spLoadAll = "proc_VersionLoadAll";
				meta.spLoadByPrimaryKey = "proc_VersionLoadByPrimaryKey";
				
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}
			
			return this.m_providerMetadataMaps["SQLITE"];
		}
		#endregion
		
		/// <summary>
		/// Static field initializers run in textual order, so esDefault is registered before
		/// SQLITE.
		/// </summary>
		static private int _esDefault = VersionMetadata.RegisterDelegateesDefault();
		static private int _SQLITE = VersionMetadata.RegisterDelegateSQLITE();
	}
}
