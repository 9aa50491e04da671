/*
 * Describes the EDocNode table to EntitySpaces: its column layout and, for each database provider,
 * the type maps, the source and destination table names and the stored procedure names. During
 * type initialization, the static initializers of _SQLITE and then _esDefault each run a
 * registration method. Each one creates the shared delegate dictionary and the singleton instance
 * if they don't exist yet, adds a map method under its provider key, and calls that method once so
 * its provider map is built and cached. After that, GetProviderMetadata finds the delegate by key
 * and returns the cached map, and Meta() hands out the singleton.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class EDocNodeMetadata : esMetadata, IMetadata
	{
		#region Static Constructor
		
		/// <summary>
		/// Singleton returned by Meta(); whichever registration method runs first creates it.
		/// </summary>
		private static EDocNodeMetadata meta;
		/// <summary>
		/// Maps a provider key to its map method. The "SQLITE" and "esDefault" entries are added
		/// during type initialization, and GetProviderMetadata reads them.
		/// </summary>
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;
		/// <summary>
		/// Runs from the _SQLITE initializer. Dictionary.Add throws ArgumentException if "SQLITE"
		/// is already registered, so a second run would throw. Calling the delegate right away
		/// builds the SQLite map before any lookup can happen.
		/// </summary>
		static private int RegisterDelegateSQLITE()
		{
			// Uses the same lock as RegisterDelegateesDefault, so the null checks and the creation
			// of the dictionary and the singleton can't interleave.
			lock (typeof(EDocNodeMetadata))
			{
				if(EDocNodeMetadata.mapDelegates == null)
				{
					EDocNodeMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}
			
				if(EDocNodeMetadata.meta == null)
				{
					EDocNodeMetadata.meta = new EDocNodeMetadata();
				}
				
				// The delegate is bound to the singleton instance, so later lookups fill and read
				// that instance's m_providerMetadataMaps.
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}
			
			return 0;
		}

        /// <summary>
        /// Builds the SQLite map on the first call and caches it, so later calls return the same
        /// object. The local named meta here is the map being built, not the static singleton.
        /// </summary>
        private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!this.m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
	
				// Unlike the esDefault map, the three identifier columns are typed
				// nvarchar/System.String here, and integer columns use the type name integer.
				meta.AddTypeMap("NodeId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ParentId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ValnerelClearingNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("NodeType", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("RessourceId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("AccountId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MandatorId", new esTypeMap("integer", "System.Int32"));			
				
	
				meta.Source = "EDocNode";
				meta.Destination = "EDocNode";
				
				meta.spInsert = "proc_EDocNodeInsert";
				meta.spUpdate = "proc_EDocNodeUpdate";
				meta.spDelete = "proc_EDocNodeDelete";
				meta.spLoadAll = "proc_EDocNodeLoadAll";
				meta.spLoadByPrimaryKey = "proc_EDocNodeLoadByPrimaryKey";
				
				// Stored under the literal key "SQLITE", the same key the return below reads.
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}
			
			return this.m_providerMetadataMaps["SQLITE"];
		}
		
		#endregion
		
		/// <summary>
		/// Static initializers run in textual order, so this registration runs before the one for
		/// _esDefault. The stored result is always 0.
		/// </summary>
		static private int _SQLITE = RegisterDelegateSQLITE();	
				
		

		/// <summary>
		/// Database column names, passed as the first argument of each esColumnMetadata in the
		/// constructor.
		/// </summary>
		public class ColumnNames
		{ 
			public const string NodeId = "NodeId";
			public const string ParentId = "ParentId";
			public const string Name = "Name";
			public const string ValnerelClearingNo = "ValnerelClearingNo";
			public const string NodeType = "NodeType";
			public const string RessourceId = "RessourceId";
			public const string AccountId = "AccountId";
			public const string MandatorId = "MandatorId";
		}
		
		
	
		/// <summary>
		/// Entity property names. Each one equals its column name here, but the constructor assigns
		/// property names separately from column names.
		/// </summary>
		public class PropertyNames
		{ 
			public const string NodeId = "NodeId";
			public const string ParentId = "ParentId";
			public const string Name = "Name";
			public const string ValnerelClearingNo = "ValnerelClearingNo";
			public const string NodeType = "NodeType";
			public const string RessourceId = "RessourceId";
			public const string AccountId = "AccountId";
			public const string MandatorId = "MandatorId";
		}
	

		/// <summary>
		/// Adds the eight columns with ordinals 0 to 7, in the order they are added. NodeId is the
		/// only primary-key column. ParentId, ValnerelClearingNo, RessourceId and AccountId are
		/// nullable; Name (at most 512 characters), NodeType and MandatorId are not. The
		/// constructor is protected, so instances come from the registration methods or from
		/// subclasses.
		/// </summary>
		protected EDocNodeMetadata()
		{
			this.m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;
			
			
			c = new esColumnMetadata(EDocNodeMetadata.ColumnNames.NodeId, 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = EDocNodeMetadata.PropertyNames.NodeId;
			c.IsInPrimaryKey = true;
			this.m_columns.Add(c);
				
			c = new esColumnMetadata(EDocNodeMetadata.ColumnNames.ParentId, 1, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = EDocNodeMetadata.PropertyNames.ParentId;	
			c.IsNullable = true;
			this.m_columns.Add(c);
				
			c = new esColumnMetadata(EDocNodeMetadata.ColumnNames.Name, 2, typeof(System.String), esSystemType.String);
			c.PropertyName = EDocNodeMetadata.PropertyNames.Name;	
			c.CharacterMaxLength = 512;
			this.m_columns.Add(c);
				
			c = new esColumnMetadata(EDocNodeMetadata.ColumnNames.ValnerelClearingNo, 3, typeof(System.String), esSystemType.String);
			c.PropertyName = EDocNodeMetadata.PropertyNames.ValnerelClearingNo;	
			c.IsNullable = true;
			c.CharacterMaxLength = 50;
			this.m_columns.Add(c);
				
			c = new esColumnMetadata(EDocNodeMetadata.ColumnNames.NodeType, 4, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = EDocNodeMetadata.PropertyNames.NodeType;
			c.NumericPrecision = 10;
			this.m_columns.Add(c);
				
			c = new esColumnMetadata(EDocNodeMetadata.ColumnNames.RessourceId, 5, typeof(System.String), esSystemType.String);
			c.PropertyName = EDocNodeMetadata.PropertyNames.RessourceId;	
			c.IsNullable = true;
			c.CharacterMaxLength = 100;
			this.m_columns.Add(c);
				
			c = new esColumnMetadata(EDocNodeMetadata.ColumnNames.AccountId, 6, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = EDocNodeMetadata.PropertyNames.AccountId;
			c.IsNullable = true;
			this.m_columns.Add(c);			
				
			c = new esColumnMetadata(EDocNodeMetadata.ColumnNames.MandatorId, 7, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = EDocNodeMetadata.PropertyNames.MandatorId;
			c.NumericPrecision = 10;
			this.m_columns.Add(c);			
		}
		
		/// <summary>
		/// Returns the singleton. Reading the static field meta triggers type initialization first,
		/// so both registrations have run by the time this returns.
		/// </summary>
		static public EDocNodeMetadata Meta()
		{
			return meta;
		}	
		
		public  Guid DataID
		{
			get { return base.m_dataID; }
		}
			
		/// <summary>
		/// Always true; provider maps are served by key through GetProviderMetadata.
		/// </summary>
		public  bool MultiProviderMode
		{
			get { return true; }
		}
		
		public  esColumnMetadataCollection Columns
		{
			get { return base.m_columns; }
		}
		
		#region ProviderMetadataMaps
		/// <summary>
		/// The indexer throws KeyNotFoundException for a key that was never registered, so null
		/// comes back only when a registered entry holds a null delegate. For "esDefault" this
		/// calls esDefault("esDefault") and returns the cached map.
		/// </summary>
		public  esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];
			
			if(mapMethod != null)
			{
				return mapMethod(mapName);
			}
			
			return null;			
		}
		#endregion			
		/// <summary>
		/// Same steps as RegisterDelegateSQLITE, but for the "esDefault" key; it runs from the
		/// _esDefault initializer, after the SQLite registration.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			lock (typeof(EDocNodeMetadata))
			{
				if(EDocNodeMetadata.mapDelegates == null)
				{
					EDocNodeMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}
			
				if(EDocNodeMetadata.meta == null)
				{
					EDocNodeMetadata.meta = new EDocNodeMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			
			return 0;
		}
		
		/// <summary>
		/// Default map: identifier columns are uniqueidentifier/System.Guid and integer columns are
		/// int. The table and procedure names are the same as in the SQLite map.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!this.m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
	
				meta.AddTypeMap("NodeId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("ParentId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ValnerelClearingNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("NodeType", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("RessourceId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("AccountId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("MandatorId", new esTypeMap("int", "System.Int32"));			
				
	
				meta.Source = "EDocNode";
				meta.Destination = "EDocNode";
				
				meta.spInsert = "proc_EDocNodeInsert";
				meta.spUpdate = "proc_EDocNodeUpdate";
				meta.spDelete = "proc_EDocNodeDelete";
				meta.spLoadAll = "proc_EDocNodeLoadAll";
				meta.spLoadByPrimaryKey = "proc_EDocNodeLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}
			
			return this.m_providerMetadataMaps["esDefault"];
		}
		
		static private int _esDefault = RegisterDelegateesDefault();
	}
}
