/*
 * Describes the ten columns of VWCategory and supplies EntitySpaces with per-provider type maps,
 * the source and destination name, and stored procedure names. Static field initialization drives
 * the setup. The two RegisterDelegate methods run in textual order: the first creates the shared
 * dictionary and the single metadata instance, and each registers a delegate bound to that
 * instance. Each delegate is then invoked once, so its provider map is built and cached up front.
 * GetProviderMetadata later finds a delegate by provider name and calls it, which returns the
 * cached map.
 */
using System;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
#pragma warning disable 1591

	/// <summary>
	/// The column collection and provider maps live in fields inherited from esMetadata. One shared
	/// instance is created during static initialization and returned by Meta.
	/// </summary>
	[Serializable]
	public class VWCategoryMetadata : esMetadata, IMetadata
	{
		#region Protected Constructor

		/// <summary>
		/// Adds the columns with ordinals 0 to 9 in insertion order. Only CategoryId and Category
		/// are not marked IsNullable; every other column is.
		/// </summary>
		protected VWCategoryMetadata()
		{
			m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;
			
			c = new esColumnMetadata("CategoryId", 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "CategoryId";
			m_columns.Add(c);
				
			c = new esColumnMetadata("Type", 1, typeof(System.Int16), esSystemType.Int16);
			c.PropertyName = "Type";
			c.NumericPrecision = 5;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("SubType", 2, typeof(System.Int16), esSystemType.Int16);
			c.PropertyName = "SubType";
			c.NumericPrecision = 5;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("MainCategoryId", 3, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "MainCategoryId";
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("MainCategory", 4, typeof(System.String), esSystemType.String);
			c.PropertyName = "MainCategory";
			c.CharacterMaxLength = 80;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("Category", 5, typeof(System.String), esSystemType.String);
			c.PropertyName = "Category";
			c.CharacterMaxLength = 100;
			m_columns.Add(c);
				
			// Precision 18 with scale 2 leaves 16 digits before the decimal point, so the largest
			// value is 9999999999999999.99.
			c = new esColumnMetadata("Budget", 6, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = "Budget";
			c.NumericPrecision = 18;
			c.NumericScale = 2;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BudgetPeriode", 7, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "BudgetPeriode";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BudgetStart", 8, typeof(System.String), esSystemType.String);
			c.PropertyName = "BudgetStart";
			c.CharacterMaxLength = 8;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("MandatorId", 9, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "MandatorId";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);
				
		}
		#endregion
	
		/// <summary>
		/// Calling this static method runs the type initializer first, so meta has already been
		/// assigned by RegisterDelegateSQLITE.
		/// </summary>
		static public VWCategoryMetadata Meta()
		{
			return meta;
		}	
		
		public Guid DataID
		{
			get { return m_dataID; }
		}
		
		/// <summary>
		/// Always true; provider-specific details come from GetProviderMetadata, keyed by map name.
		/// </summary>
		public bool MultiProviderMode
		{
			get { return true; }
		}
		
		public esColumnMetadataCollection Columns
		{
			get { return m_columns; }
		}
		
	
		#region ColumnNames
		/// <summary>
		/// Holds the same ten strings as PropertyNames, because each PropertyName set in the
		/// constructor equals its column name.
		/// </summary>
		public class ColumnNames
		{ 
			public const string CategoryId = "CategoryId";
			public const string Type = "Type";
			public const string SubType = "SubType";
			public const string MainCategoryId = "MainCategoryId";
			public const string MainCategory = "MainCategory";
			public const string Category = "Category";
			public const string Budget = "Budget";
			public const string BudgetPeriode = "BudgetPeriode";
			public const string BudgetStart = "BudgetStart";
			public const string MandatorId = "MandatorId";
		}
		#endregion
	
		#region PropertyNames
		public class PropertyNames
		{ 
			public const string CategoryId = "CategoryId";
			public const string Type = "Type";
			public const string SubType = "SubType";
			public const string MainCategoryId = "MainCategoryId";
			public const string MainCategory = "MainCategory";
			public const string Category = "Category";
			public const string Budget = "Budget";
			public const string BudgetPeriode = "BudgetPeriode";
			public const string BudgetStart = "BudgetStart";
			public const string MandatorId = "MandatorId";
		}
		#endregion
	
		#region StringPropertyNames

		/// <summary>
		/// Only "SQLITE" and "esDefault" are registered. For any other name the Dictionary indexer
		/// throws KeyNotFoundException, so the null branch is reached only when a registered key
		/// holds a null delegate.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
			{
				return mapMethod(mapName);
			}
			else
			{
				return null;
			}
		}

		#region SQLITE
		/// <summary>
		/// Runs once, from the _SQLITE initializer. It creates the dictionary and the instance when
		/// they are still null, then registers the SQLITE delegate and invokes it at once, so the
		/// map exists before any lookup. Dictionary.Add throws if the same key is added twice.
		/// </summary>
		private static int RegisterDelegateSQLITE()
		{
			lock (typeof(VWCategoryMetadata))
			{
				if(VWCategoryMetadata.mapDelegates == null)
				{
					VWCategoryMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if(VWCategoryMetadata.meta == null)
				{
					VWCategoryMetadata.meta = new VWCategoryMetadata();
				}

				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}

			return 0;
		}	
	   
		/// <summary>
		/// Builds the map on the first call and stores it in m_providerMetadataMaps; later calls
		/// return that same object. In this map Guid columns are typed nvarchar/System.String and
		/// Int16 columns integer/System.Int32.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


				meta.AddTypeMap("CategoryId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Type", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("SubType", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("MainCategoryId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MainCategory", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Category", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Budget", new esTypeMap("numeric", "System.Decimal"));
				meta.AddTypeMap("BudgetPeriode", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("BudgetStart", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MandatorId", new esTypeMap("integer", "System.Int32"));			
				// Reads and writes both use VWCategory, and both providers share the same
				// procedure names.
				meta.Source = "VWCategory";
				meta.Destination = "VWCategory";
				
				meta.spInsert = "proc_VWCategoryInsert";				
				meta.spUpdate = "proc_VWCategoryUpdate";		
				meta.spDelete = "proc_VWCategoryDelete";
				meta.spLoadAll = "proc_VWCategoryLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWCategoryLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}
		#endregion
		

		/// <summary>
		/// Runs after RegisterDelegateSQLITE because static initializers execute in textual order.
		/// By then the dictionary and instance exist and are reused.
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
			lock (typeof(VWCategoryMetadata))
			{
				if(VWCategoryMetadata.mapDelegates == null)
				{
					VWCategoryMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if(VWCategoryMetadata.meta == null)
				{
					VWCategoryMetadata.meta = new VWCategoryMetadata();
				}

				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}

			return 0;
		}	
	   
		/// <summary>
		/// Its types match the column metadata (uniqueidentifier/Guid, smallint/Int16, decimal,
		/// int). It is cached the same way as the SQLite map.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


				meta.AddTypeMap("CategoryId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("Type", new esTypeMap("smallint", "System.Int16"));
				meta.AddTypeMap("SubType", new esTypeMap("smallint", "System.Int16"));
				meta.AddTypeMap("MainCategoryId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("MainCategory", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Category", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Budget", new esTypeMap("decimal", "System.Decimal"));
				meta.AddTypeMap("BudgetPeriode", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("BudgetStart", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MandatorId", new esTypeMap("int", "System.Int32"));			
				meta.Source = "VWCategory";
				meta.Destination = "VWCategory";
				
				meta.spInsert = "proc_VWCategoryInsert";				
				meta.spUpdate = "proc_VWCategoryUpdate";		
				meta.spDelete = "proc_VWCategoryDelete";
				meta.spLoadAll = "proc_VWCategoryLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWCategoryLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}
		#endregion
        /// <summary>
        /// Has no initializer, so it stays null until the first RegisterDelegate method assigns it.
        /// </summary>
        private static VWCategoryMetadata meta;

        protected static Dictionary<string, MapToMeta> mapDelegates;
        /// <summary>
        /// Assigning these fields runs both registrations during type initialization, SQLITE first;
        /// each stored value is 0.
        /// </summary>
        private static int _SQLITE = RegisterDelegateSQLITE();
        private static int _esDefault = RegisterDelegateesDefault();
	}

#pragma warning restore 1591
}
