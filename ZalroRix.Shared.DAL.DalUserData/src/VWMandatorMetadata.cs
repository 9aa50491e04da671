/*
 * Describes the VWMandator view to EntitySpaces: eight columns with their ordinals, .NET types,
 * lengths and nullability, plus, per provider map, the database type names, the source and
 * destination names and the stored procedure names. Static field initialization builds one shared
 * instance and registers a map builder for "esDefault" and then "SQLITE" in a shared dictionary.
 * It calls each builder once, so that map's provider metadata is cached before any caller reads
 * it. Callers reach the shared instance through Meta and ask GetProviderMetadata for a map name;
 * every map shares the column collection built in the constructor.
 */
using System;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class VWMandatorMetadata : esMetadata, IMetadata
	{
		#region Protected Constructor
		/// <summary>
		/// Only the registration methods below create an instance, and only while the shared field
		/// is still null, so one instance serves the whole application.
		/// </summary>
		protected VWMandatorMetadata()
		{
			m_columns = new esColumnMetadataCollection();			
			esColumnMetadata c;
			
																							
			// The second argument is the column ordinal; the eight columns use 0 to 7 in the order
			// they are added, and that order must stay in step with the ordinals.
			c = new esColumnMetadata(VWMandatorMetadata.ColumnNames.MandatorId, 0, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = VWMandatorMetadata.PropertyNames.MandatorId;
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata(VWMandatorMetadata.ColumnNames.Name, 1, typeof(System.String), esSystemType.String);
			c.PropertyName = VWMandatorMetadata.PropertyNames.Name;
			c.CharacterMaxLength = 100;
			m_columns.Add(c);
				
			c = new esColumnMetadata(VWMandatorMetadata.ColumnNames.Number, 2, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = VWMandatorMetadata.PropertyNames.Number;
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata(VWMandatorMetadata.ColumnNames.Description, 3, typeof(System.String), esSystemType.String);
			c.PropertyName = VWMandatorMetadata.PropertyNames.Description;
			c.CharacterMaxLength = 100;
			// Description, DBConnectionString, AnzUser and AnzContract are the only columns marked
			// nullable; the other four keep the default.
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWMandatorMetadata.ColumnNames.DBType, 4, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = VWMandatorMetadata.PropertyNames.DBType;
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata(VWMandatorMetadata.ColumnNames.DBConnectionString, 5, typeof(System.String), esSystemType.String);
			c.PropertyName = VWMandatorMetadata.PropertyNames.DBConnectionString;
			c.CharacterMaxLength = 250;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWMandatorMetadata.ColumnNames.AnzUser, 6, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = VWMandatorMetadata.PropertyNames.AnzUser;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWMandatorMetadata.ColumnNames.AnzContract, 7, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = VWMandatorMetadata.PropertyNames.AnzContract;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);

		}
		#endregion
	
		/// <summary>
		/// Returns the instance made during static initialization, which has already run by the
		/// time this static method executes.
		/// </summary>
		static public VWMandatorMetadata Meta()
		{
			return meta;
		}	
		
		public Guid DataID
		{
			get { return base.m_dataID; }
		}	

		/// <summary>
		/// Being true, the metadata is chosen per provider map name through GetProviderMetadata
		/// instead of being a single fixed mapping.
		/// </summary>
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
		/// Holds the column names as they appear in the view; PropertyNames below holds the
		/// matching entity property names, which here are identical strings.
		/// </summary>
		public class ColumnNames
		{ 
			 public const string MandatorId = "MandatorId";
			 public const string Name = "Name";
			 public const string Number = "Number";
			 public const string Description = "Description";
			 public const string DBType = "DBType";
			 public const string DBConnectionString = "DBConnectionString";
			 public const string AnzUser = "AnzUser";
			 public const string AnzContract = "AnzContract";
		}
		#endregion	
	
		#region PropertyNames
		public class PropertyNames
		{ 
			 public const string MandatorId = "MandatorId";
			 public const string Name = "Name";
			 public const string Number = "Number";
			 public const string Description = "Description";
			 public const string DBType = "DBType";
			 public const string DBConnectionString = "DBConnectionString";
			 public const string AnzUser = "AnzUser";
			 public const string AnzContract = "AnzContract";
		}
		#endregion

		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// The dictionary indexer throws KeyNotFoundException for a name that was never
			// registered, so the null check only covers a null delegate stored under a known key.
			MapToMeta mapDelegate = mapDelegates[mapName];

			if (mapDelegate != null)
				return mapDelegate(mapName);
			else
				return null;
		}

		#region MAP esDefault

		/// <summary>
		/// Runs from the initializer of _esDefault; the lock serializes it with the SQLITE
		/// registration, and the null checks let whichever runs first create the dictionary and the
		/// shared instance.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(VWMandatorMetadata))
			{
                if(VWMandatorMetadata.mapDelegates == null)
                {
                    VWMandatorMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }
				
				if (VWMandatorMetadata.meta == null)
				{
					VWMandatorMetadata.meta = new VWMandatorMetadata();
				}
				
				MapToMeta mapDelegate = new MapToMeta(meta.esDefault);
				// Dictionary.Add throws on a duplicate key, so this key can be registered only
				// once per type.
				mapDelegates.Add("esDefault", mapDelegate);
				// Calling the delegate right away builds and caches the "esDefault" metadata
				// during static initialization instead of on first use.
				mapDelegate("esDefault");
			}
			return 0;
		}		
				
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// Builds the map once; the result is stored under "esDefault", which is the only name
			// this delegate is registered and called with, so later calls hit the cached entry.
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

								
				meta.AddTypeMap("MandatorId", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Number", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DBType", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("DBConnectionString", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("AnzUser", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("AnzContract", new esTypeMap("int", "System.Int32"));			
				
				
				
				// Source and Destination both name the view, so reads and writes target the same
				// object.
				meta.Source = "VWMandator";
				meta.Destination = "VWMandator";
				
				// These names feed the stored procedure path for inserts, updates, deletes and
				// loads.
				meta.spInsert = "proc_VWMandatorInsert";				
				meta.spUpdate = "proc_VWMandatorUpdate";		
				meta.spDelete = "proc_VWMandatorDelete";
				meta.spLoadAll = "proc_VWMandatorLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWMandatorLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}
		#endregion
		
		#region MAP SQLITE
		
		/// <summary>
		/// Runs from the initializer of _SQLITE, after _esDefault because static initializers run
		/// in textual order.
		/// </summary>
		static private int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(VWMandatorMetadata))
			{
                if (VWMandatorMetadata.mapDelegates == null)
                {
                    VWMandatorMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }
				
				if (VWMandatorMetadata.meta == null)
				{
					VWMandatorMetadata.meta = new VWMandatorMetadata();
				}
				
				MapToMeta mapDelegate = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapDelegate);
				mapDelegate("SQLITE");
			}
			return 0;
		}	

		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

								
				// The same columns as the default map, but the integer columns use the type name
				// "integer" instead of "int"; the text columns stay "nvarchar".
				meta.AddTypeMap("MandatorId", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Number", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DBType", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("DBConnectionString", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("AnzUser", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("AnzContract", new esTypeMap("integer", "System.Int32"));			
				
				
				
				meta.Source = "VWMandator";
				meta.Destination = "VWMandator";
				
				meta.spInsert = "proc_VWMandatorInsert";				
				meta.spUpdate = "proc_VWMandatorUpdate";		
				meta.spDelete = "proc_VWMandatorDelete";
				meta.spLoadAll = "proc_VWMandatorLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWMandatorLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}
		
		#endregion

		/// <summary>
		/// Declared before the two registration fields, so it and mapDelegates still hold null when
		/// the registration initializers below run and fill them.
		/// </summary>
		static private VWMandatorMetadata meta;
		static protected Dictionary<string, MapToMeta> mapDelegates;
		/// <summary>
		/// The stored value is always 0; these fields exist so their initializers trigger
		/// registration in this order: default map first, SQLITE second.
		/// </summary>
		static int _esDefault = RegisterDelegateesDefault();
		static int _SQLITE = RegisterDelegateSQLITE();
	}
}
