/*
 * Describes the Pain001BLevel table to EntitySpaces. The constructor lists nine columns with
 * ordinals, CLR types and string length limits, and two provider maps add database type names, the
 * table name and stored procedure names. The static field initializers at the bottom run
 * RegisterDelegateesDefault and then RegisterDelegateSQLITE. Each one creates the shared meta
 * singleton and the delegate dictionary if they are still null, registers a builder under its map
 * name and calls it at once so the map is cached. GetProviderMetadata later finds a builder by
 * name, and Meta() returns the singleton.
 */
using System;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class Pain001BLevelMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// Single shared instance, created inside the first registration; the second registration
		/// adds its map to the same instance.
		/// </summary>
		private static Pain001BLevelMetadata meta;
		/// <summary>
		/// Maps a map name to its builder delegate and is filled under the lock by the registration
		/// methods; the keys are "esDefault" and "SQLITE".
		/// </summary>
		protected static System.Collections.Generic.Dictionary<string, esMetadata.MapToMeta> mapDelegates;

		/// <summary>
		/// Protected, so instances come only from the registration methods. Ordinals run 0 to 8 in
		/// declaration order, and only Pain001BLevelId is marked as primary key.
		/// </summary>
		protected Pain001BLevelMetadata()
		{
			m_columns = new esColumnMetadataCollection();

			esColumnMetadata c;

			c = new esColumnMetadata("Pain001BLevelId", 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "Pain001BLevelId";
			c.IsInPrimaryKey = true; 
			m_columns.Add( c );
		
			c = new esColumnMetadata("Pain001FileId", 1, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "Pain001FileId";
			m_columns.Add( c );
		
			c = new esColumnMetadata("PmtInfId", 2, typeof(string), esSystemType.String);
			c.PropertyName = "PmtInfId";
			c.CharacterMaxLength = 50;
			m_columns.Add( c );
		
			c = new esColumnMetadata("PmtMtd", 3, typeof(string), esSystemType.String);
			c.PropertyName = "PmtMtd";
			c.CharacterMaxLength = 10;
			m_columns.Add( c );
		
			c = new esColumnMetadata("BtchBookg", 4, typeof(bool), esSystemType.Boolean);
			c.PropertyName = "BtchBookg";
			m_columns.Add( c );
		
			c = new esColumnMetadata("InstrPrty", 5, typeof(string), esSystemType.String);
			c.PropertyName = "InstrPrty";
			c.CharacterMaxLength = 50;
			m_columns.Add( c );
		
			c = new esColumnMetadata("ReqdExctnDt", 6, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = "ReqdExctnDt";
			m_columns.Add( c );
		
			c = new esColumnMetadata("DebitAccount", 7, typeof(string), esSystemType.String);
			c.PropertyName = "DebitAccount";
			c.CharacterMaxLength = 50;
			m_columns.Add( c );
		
			c = new esColumnMetadata("DebitBc", 8, typeof(string), esSystemType.String);
			c.PropertyName = "DebitBc";
			c.CharacterMaxLength = 5;
			m_columns.Add( c );
		
		}
		
		public static Pain001BLevelMetadata Meta()
		{
			return meta;
		}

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
		
        /// <summary>
        /// Looks up the builder registered under mapName and runs it; the builder returns the map
        /// cached on first build. A name that was never registered throws KeyNotFoundException from
        /// the dictionary indexer before the null check.
        /// </summary>
        public esProviderSpecificMetadata GetProviderMetadata(string mapName)
        {
            MapToMeta mapMethod = mapDelegates[mapName];

            if (mapMethod != null)
                return mapMethod(mapName);
            else
                return null;
        }

		#region MAP esDefault

		/// <summary>
		/// Locks on the type so concurrent registrations do not race while creating meta or
		/// mapDelegates. Dictionary.Add would throw ArgumentException if "esDefault" were added
		/// twice. The returned 0 is only stored in _esDefault; the call itself is what matters.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(Pain001BLevelMetadata))
			{
                if(Pain001BLevelMetadata.mapDelegates == null)
                {
                    Pain001BLevelMetadata.mapDelegates = new System.Collections.Generic.Dictionary<string, esMetadata.MapToMeta>();
                }
				
                if (Pain001BLevelMetadata.meta == null)
                {
                    Pain001BLevelMetadata.meta = new Pain001BLevelMetadata();
                }
				
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				// Invoking the delegate right away builds and caches the map, so later lookups do
				// no construction.
				mapMethod("esDefault");
			}
			return 0;
		}

		/// <summary>
		/// Builds the map only when the cache lacks it; later calls return the stored instance. The
		/// type names are SQL Server ones: uniqueidentifier for Guid, bit for Boolean,
		/// smalldatetime for DateTime and nvarchar for strings.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

				meta.AddTypeMap("Pain001BLevelId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("Pain001FileId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("PmtInfId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("PmtMtd", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BtchBookg", new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("InstrPrty", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ReqdExctnDt", new esTypeMap("smalldatetime", "System.DateTime"));
				meta.AddTypeMap("DebitAccount", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DebitBc", new esTypeMap("nvarchar", "System.String"));			
				
				
				
				// Source is the table read from and Destination the table written to. The sp names
				// are what stored procedure access calls for insert, update, delete, load all and
				// load by key.
				meta.Source = "Pain001BLevel";
				meta.Destination = "Pain001BLevel";
				
				meta.spInsert = "proc_Pain001BLevelInsert";				
				meta.spUpdate = "proc_Pain001BLevelUpdate";		
				meta.spDelete = "proc_Pain001BLevelDelete";
				meta.spLoadAll = "proc_Pain001BLevelLoadAll";
				meta.spLoadByPrimaryKey = "proc_Pain001BLevelLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}
		
		#endregion

		static private int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(Pain001BLevelMetadata))
			{
                if(Pain001BLevelMetadata.mapDelegates == null)
                {
                    Pain001BLevelMetadata.mapDelegates = new System.Collections.Generic.Dictionary<string, esMetadata.MapToMeta>();
                }
				
                if (Pain001BLevelMetadata.meta == null)
                {
                    Pain001BLevelMetadata.meta = new Pain001BLevelMetadata();
                }
				
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}
			return 0;
		}
		
		/// <summary>
		/// Differs from esDefault only in type names: both Guid keys are stored as nvarchar text
		/// and read back as System.String, BtchBookg is boolean and ReqdExctnDt is datetime.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

				meta.AddTypeMap("Pain001BLevelId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Pain001FileId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("PmtInfId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("PmtMtd", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BtchBookg", new esTypeMap("boolean", "System.Boolean"));
				meta.AddTypeMap("InstrPrty", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ReqdExctnDt", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("DebitAccount", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DebitBc", new esTypeMap("nvarchar", "System.String"));			
				
				
				
				meta.Source = "Pain001BLevel";
				meta.Destination = "Pain001BLevel";
				
				meta.spInsert = "proc_Pain001BLevelInsert";				
				meta.spUpdate = "proc_Pain001BLevelUpdate";		
				meta.spDelete = "proc_Pain001BLevelDelete";
				meta.spLoadAll = "proc_Pain001BLevelLoadAll";
				meta.spLoadByPrimaryKey = "proc_Pain001BLevelLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}
		
		/// <summary>
		/// Static initializers run in textual order, so esDefault is registered before SQLITE; the
		/// stored ints are never read here.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
		static private int _SQLITE = RegisterDelegateSQLITE();

		/// <summary>
		/// Column name constants; they match PropertyNames one for one because each property
		/// carries its column's name.
		/// </summary>
		public class ColumnNames
		{
			public const string Pain001BLevelId = "Pain001BLevelId";
			public const string Pain001FileId = "Pain001FileId";
			public const string PmtInfId = "PmtInfId";
			public const string PmtMtd = "PmtMtd";
			public const string BtchBookg = "BtchBookg";
			public const string InstrPrty = "InstrPrty";
			public const string ReqdExctnDt = "ReqdExctnDt";
			public const string DebitAccount = "DebitAccount";
			public const string DebitBc = "DebitBc";
		}

		public class PropertyNames
		{
			public const string Pain001BLevelId = "Pain001BLevelId";
			public const string Pain001FileId = "Pain001FileId";
			public const string PmtInfId = "PmtInfId";
			public const string PmtMtd = "PmtMtd";
			public const string BtchBookg = "BtchBookg";
			public const string InstrPrty = "InstrPrty";
			public const string ReqdExctnDt = "ReqdExctnDt";
			public const string DebitAccount = "DebitAccount";
			public const string DebitBc = "DebitBc";
		}
	}
}
