/*
 * Describes the columns of a ProductCodes table and how they map to database types under two
 * providers, a default one and SQLite. The two static fields at the end of the class run the two
 * registration methods while the type is initialized, in textual order. The first run creates the
 * delegate dictionary and the single metadata instance. Each run then adds a named delegate and
 * calls it once, so its provider map is built and cached in m_providerMetadataMaps. Meta() hands
 * out the single instance, and GetProviderMetadata resolves a provider name through the delegates.
 */
namespace ZalroRix.Shared.DAL.DalShared
{
	using System;
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;

	[Serializable]
	public class ProductCodesMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// The single shared instance, created inside the first registration method and returned by
		/// Meta().
		/// </summary>
		private static ProductCodesMetadata theMetadata;

		/// <summary>
		/// Maps a provider name ("esDefault" or "SQLITE") to the method that builds and caches that
		/// provider's metadata.
		/// </summary>
		protected static System.Collections.Generic.Dictionary<string, esMetadata.MapToMeta> mapDelegates;

		/// <summary>
		/// Protected, so instances are created only inside this class; the registration methods
		/// create exactly one.
		/// </summary>
		protected ProductCodesMetadata()
		{
			m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

			// CodeName and OnlineShopName are both flagged IsInPrimaryKey, so together they form a
			// two-column key. The ordinals run 0 to 5 in declaration order.
			c = new esColumnMetadata(ColumnNames.CodeName, 0, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.CodeName;
			c.IsInPrimaryKey = true;
			c.CharacterMaxLength = 50;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.OnlineShopName, 1, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.OnlineShopName;
			c.IsInPrimaryKey = true;
			c.CharacterMaxLength = 50;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.CodeId, 2, typeof(System.Int64), esSystemType.Int64);
			c.PropertyName = PropertyNames.CodeId;
			c.NumericPrecision = 19;
			m_columns.Add(c);

			// Description is the only column marked nullable.
			c = new esColumnMetadata(ColumnNames.Description, 3, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.Description;
			c.CharacterMaxLength = 1073741823;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.IsOpenLicence, 4, typeof(System.Boolean), esSystemType.Boolean);
			c.PropertyName = PropertyNames.IsOpenLicence;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.IsRetail, 5, typeof(System.Boolean), esSystemType.Boolean);
			c.PropertyName = PropertyNames.IsRetail;
			m_columns.Add(c);
		}

		/// <summary>
		/// Returns null until the static registration has run; in practice that has happened before
		/// any static member of this type is reached.
		/// </summary>
		static public ProductCodesMetadata Meta()
		{
			return theMetadata;
		}

		public Guid DataID
		{
			get { return base.m_dataID; }
		}

		public bool MultiProviderMode
		{
			// Always true, so the provider metadata is looked up by map name through
			// GetProviderMetadata.
			get { return true; }
		}

		public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}

		/// <summary>
		/// Only "esDefault" and "SQLITE" are registered. The dictionary indexer throws
		/// KeyNotFoundException for any other name, so null is returned only when a stored delegate
		/// is itself null.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}

		#region Column Properties

		public class ColumnNames
		{ 
			public const string CodeName = "CodeName";
			public const string OnlineShopName = "OnlineShopName";
			public const string CodeId = "CodeId";
			public const string Description = "Description";
			public const string IsOpenLicence = "IsOpenLicence";
			public const string IsRetail = "IsRetail";
		}
		#endregion	
	
		#region PropertyNames
		public class PropertyNames
		{ 
			public const string CodeName = "CodeName";
			public const string OnlineShopName = "OnlineShopName";
			public const string CodeId = "CodeId";
			public const string Description = "Description";
			public const string IsOpenLicence = "IsOpenLicence";
			public const string IsRetail = "IsRetail";
		}
		#endregion
		
		/// <summary>
		/// Returns 0 only so it can initialize the static field _esDefault. The lock serializes the
		/// two registrations.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(ProductCodesMetadata))
			{
				if(ProductCodesMetadata.mapDelegates == null)
				{
					ProductCodesMetadata.mapDelegates = new System.Collections.Generic.Dictionary<string, esMetadata.MapToMeta>();
				}
				
				if (ProductCodesMetadata.theMetadata == null)
				{
					ProductCodesMetadata.theMetadata = new ProductCodesMetadata();
				}
				
				MapToMeta mapDelegate = new MapToMeta(theMetadata.esDefault);
				// Add throws ArgumentException on a duplicate key, so each name must be registered
				// only once; the static field initializer makes that happen once per type.
				mapDelegates.Add("esDefault", mapDelegate);
				// Calling the delegate right away builds and caches the map at registration time
				// rather than on first lookup.
				mapDelegate("esDefault");
			}
			return 0;
		}	

		/// <summary>
		/// Builds the map only on its first call and stores it under "esDefault"; every later call
		/// returns that same cached object.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!base.m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
				meta.AddTypeMap("CodeName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("OnlineShopName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CodeId", new esTypeMap("bigint", "System.Int64"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("IsOpenLicence", new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("IsRetail", new esTypeMap("bit", "System.Boolean"));	
				
				
				meta.Source = "ProductCodes";
				meta.Destination = "ProductCodes";
				
				// Names of the stored procedures the framework uses when the stored-procedure
				// access type is chosen.
				meta.spInsert = "proc_ProductCodesInsert";				
				meta.spUpdate = "proc_ProductCodesUpdate";		
				meta.spDelete = "proc_ProductCodesDelete";
				meta.spLoadAll = "proc_ProductCodesLoadAll";
				meta.spLoadByPrimaryKey = "proc_ProductCodesLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}
		
		static private int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(ProductCodesMetadata))
			{
				if(ProductCodesMetadata.mapDelegates == null)
				{
					ProductCodesMetadata.mapDelegates = new System.Collections.Generic.Dictionary<string, esMetadata.MapToMeta>();
				}
				
				if (ProductCodesMetadata.theMetadata == null)
				{
					ProductCodesMetadata.theMetadata = new ProductCodesMetadata();
				}
				
				MapToMeta mapDelegate = new MapToMeta(theMetadata.SQLITE);
				mapDelegates.Add("SQLITE", mapDelegate);
				mapDelegate("SQLITE");
			}
			return 0;
		}	

		/// <summary>
		/// Same pattern as esDefault, but cached under "SQLITE". Here CodeId maps to
		/// varchar/System.String rather than bigint/Int64, and the two flags map to "boolean"
		/// rather than "bit".
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!base.m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
				meta.AddTypeMap("CodeName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("OnlineShopName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CodeId", new esTypeMap("varchar", "System.String"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("IsOpenLicence", new esTypeMap("boolean", "System.Boolean"));
				meta.AddTypeMap("IsRetail", new esTypeMap("boolean", "System.Boolean"));	
				
				
				meta.Source = "ProductCodes";
				meta.Destination = "ProductCodes";
				
				meta.spInsert = "proc_ProductCodesInsert";				
				meta.spUpdate = "proc_ProductCodesUpdate";		
				meta.spDelete = "proc_ProductCodesDelete";
				meta.spLoadAll = "proc_ProductCodesLoadAll";
				meta.spLoadByPrimaryKey = "proc_ProductCodesLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}
		
		/// <summary>
		/// Both registrations run as part of static initialization. _esDefault comes first, so it
		/// creates mapDelegates and theMetadata.
		/// </summary>
		static int _esDefault = RegisterDelegateesDefault();
		static int _SQLITE = RegisterDelegateSQLITE();
	}
}
