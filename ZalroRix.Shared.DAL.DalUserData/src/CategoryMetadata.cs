/*
 * Describes the Category table for the EntitySpaces runtime: seven columns with ordinals, types,
 * nullability and limits, and two provider maps giving each column's database type, the table name
 * and the stored procedures. The static constructor registers the "SQLITE" builder first and the
 * "esDefault" builder second. Each registration creates the shared dictionary and the single
 * instance if they do not exist yet, then calls its builder once to cache the map. Entity,
 * collection and query classes read the result through Meta(), and GetProviderMetadata returns a
 * cached map by name.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// The shared instance lives in the static field meta; the constructor fills the inherited
	/// m_columns and the builders fill the inherited m_providerMetadataMaps.
	/// </summary>
	[Serializable]
	public class CategoryMetadata : esMetadata, IMetadata
	{
		#region Protected Constructor
		/// <summary>
		/// Ordinals run 0 to 6 in the order columns are added; CategoryId is the only key column,
		/// and only Budget, BudgetPeriode and BudgetStart are marked nullable.
		/// </summary>
		protected CategoryMetadata()
		{
			//  Property mappings from the underlying datasource TargetName
			//  to the public properties of the Entity
			m_columns = new esColumnMetadataCollection();

			esColumnMetadata c;

			c = new esColumnMetadata(CategoryMetadata.ColumnNames.CategoryId, 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = CategoryMetadata.PropertyNames.CategoryId;
			c.IsInPrimaryKey = true;
			m_columns.Add(c);

			// MainCategoryId is a Guid like the key, but it is not part of the primary key and has
			// no IsNullable flag set.
			c = new esColumnMetadata(CategoryMetadata.ColumnNames.MainCategoryId, 1, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = CategoryMetadata.PropertyNames.MainCategoryId;
			m_columns.Add(c);

			c = new esColumnMetadata(CategoryMetadata.ColumnNames.State, 2, typeof(System.Int16), esSystemType.Int16);
			c.PropertyName = CategoryMetadata.PropertyNames.State;
			// Precision 5 covers the Int16 range, whose largest value, 32767, has five digits.
			c.NumericPrecision = 5;
			m_columns.Add(c);

			c = new esColumnMetadata(CategoryMetadata.ColumnNames.Name, 3, typeof(System.String), esSystemType.String);
			c.PropertyName = CategoryMetadata.PropertyNames.Name;
			c.CharacterMaxLength = 100;
			m_columns.Add(c);

			// Decimal with precision 18 and scale 2 leaves 16 digits before the point, so the
			// largest value is 9999999999999999.99; IsNullable lets the column hold no value.
			c = new esColumnMetadata(CategoryMetadata.ColumnNames.Budget, 4, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = CategoryMetadata.PropertyNames.Budget;
			c.NumericPrecision = 18;
			c.NumericScale = 2;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(CategoryMetadata.ColumnNames.BudgetPeriode, 5, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = CategoryMetadata.PropertyNames.BudgetPeriode;
			c.IsNullable = true;
			c.NumericPrecision = 10;
			m_columns.Add(c);

			// BudgetStart is stored as text of at most 8 characters, not as a date type, and both
			// provider maps keep it as nvarchar.
			c = new esColumnMetadata(CategoryMetadata.ColumnNames.BudgetStart, 6, typeof(System.String), esSystemType.String);
			c.PropertyName = CategoryMetadata.PropertyNames.BudgetStart;
			c.IsNullable = true;
			c.CharacterMaxLength = 8;
			m_columns.Add(c);
		}
		#endregion

		/// <summary>
		/// Returns the instance the static constructor created; the runtime finishes that
		/// constructor before this call returns.
		/// </summary>
		static public CategoryMetadata Meta()
		{
			return meta;
		}

		public Guid DataID
		{
			get { return base.m_dataID; }
		}

		public bool MultiProviderMode
		{
			// True because both an "SQLITE" and an "esDefault" map are registered.
			get { return true; }
		}

		public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}

        #region ProviderMetadataMaps

        /// <summary>
        /// Holds the builder for each map name; filled by the two registration methods.
        /// </summary>
        protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;

        /// <summary>
        /// An unregistered name makes the dictionary indexer throw KeyNotFoundException before the
        /// null check is reached; a registered builder returns its cached map.
        /// </summary>
        public esProviderSpecificMetadata GetProviderMetadata(string mapName)
        {
            MapToMeta mapMethod = CategoryMetadata.mapDelegates[mapName];

            if (mapMethod != null)
                return mapMethod(mapName);
            else
                return null;
        }
        #endregion

        #region MAPPING METHODS
        /// <summary>
        /// Runs first from the static constructor, so this is the method that creates the
        /// dictionary and the shared instance. Add throws ArgumentException if "SQLITE" is added a
        /// second time.
        /// </summary>
        static private int RegisterDelegateSQLITE()
		{
			lock (typeof(CategoryMetadata))
			{
                if (CategoryMetadata.mapDelegates == null)
                {
                    CategoryMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
                }
				if (CategoryMetadata.meta == null)
				{
					CategoryMetadata.meta = new CategoryMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}
			return 0;
		}
		
		/// <summary>
		/// On the first call, builds the SQLite map and caches it under "SQLITE". Both Guid columns
		/// become nvarchar text, State widens from Int16 to integer with System.Int32, and Budget
		/// uses numeric.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
				
				
				meta.AddTypeMap(CategoryMetadata.ColumnNames.CategoryId, new esTypeMap("nvarchar", "System.String"));							
				
				meta.AddTypeMap(CategoryMetadata.ColumnNames.MainCategoryId, new esTypeMap("nvarchar", "System.String"));							
				
				meta.AddTypeMap(CategoryMetadata.ColumnNames.State, new esTypeMap("integer", "System.Int32"));							
				
				meta.AddTypeMap(CategoryMetadata.ColumnNames.Name, new esTypeMap("nvarchar", "System.String"));							
				
				meta.AddTypeMap(CategoryMetadata.ColumnNames.Budget, new esTypeMap("numeric", "System.Decimal"));							
				
				meta.AddTypeMap(CategoryMetadata.ColumnNames.BudgetPeriode, new esTypeMap("integer", "System.Int32"));							
				
				meta.AddTypeMap(CategoryMetadata.ColumnNames.BudgetStart, new esTypeMap("nvarchar", "System.String"));							
				
				
				
				// Source and Destination name the same table, so loads and saves both use
				// Category.
				meta.Source = "Category";
				meta.Destination = "Category";
				
				meta.spInsert = "proc_CategoryInsert";				
				meta.spUpdate = "proc_CategoryUpdate";		
				meta.spDelete = "proc_CategoryDelete";
				meta.spLoadAll = "proc_CategoryLoadAll";
				meta.spLoadByPrimaryKey = "proc_CategoryLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}
			
			return this.m_providerMetadataMaps["SQLITE"];
		}
        #endregion

        #region ESDEFAULT MAPPING METHODS
        /// <summary>
        /// Runs second, finds the dictionary and instance already present, and only adds and primes
        /// the "esDefault" builder.
        /// </summary>
        static private int RegisterDelegateesDefault()
        {
            lock (typeof(CategoryMetadata))
            {
                if (CategoryMetadata.mapDelegates == null)
                {
                    CategoryMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
                }
                if (CategoryMetadata.meta == null)
                {
                    CategoryMetadata.meta = new CategoryMetadata();
                }

                MapToMeta mapMethod = new MapToMeta(meta.esDefault);
                mapDelegates.Add("esDefault", mapMethod);
                mapMethod("esDefault");
            }
            return 0;
        }

        /// <summary>
        /// The default map keeps the column metadata's own CLR types: uniqueidentifier for both
        /// Guid columns and smallint for the Int16 State.
        /// </summary>
        private esProviderSpecificMetadata esDefault(string mapName)
        {
            if (!m_providerMetadataMaps.ContainsKey(mapName))
            {
                esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

                meta.AddTypeMap(CategoryMetadata.ColumnNames.CategoryId, new esTypeMap("uniqueidentifier", "System.Guid"));			
                meta.AddTypeMap(CategoryMetadata.ColumnNames.MainCategoryId, new esTypeMap("uniqueidentifier", "System.Guid"));			
                meta.AddTypeMap(CategoryMetadata.ColumnNames.State, new esTypeMap("smallint", "System.Int16"));			
                meta.AddTypeMap(CategoryMetadata.ColumnNames.Name, new esTypeMap("nvarchar", "System.String"));			
                meta.AddTypeMap(CategoryMetadata.ColumnNames.Budget, new esTypeMap("decimal", "System.Decimal"));			
                meta.AddTypeMap(CategoryMetadata.ColumnNames.BudgetPeriode, new esTypeMap("int", "System.Int32"));			
                meta.AddTypeMap(CategoryMetadata.ColumnNames.BudgetStart, new esTypeMap("nvarchar", "System.String"));			


				meta.Source = "Category";
				meta.Destination = "Category";
				
				meta.spInsert = "proc_CategoryInsert";
				meta.spUpdate = "proc_CategoryUpdate";
				meta.spDelete = "proc_CategoryDelete";
				meta.spLoadAll = "proc_CategoryLoadAll";
				meta.spLoadByPrimaryKey = "proc_CategoryLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
            }

            return this.m_providerMetadataMaps["esDefault"];
        }

        #endregion

        /// <summary>
        /// Has no initializer, so it stays null until the first registration method in the static
        /// constructor assigns it.
        /// </summary>
        static private CategoryMetadata meta;
		
		/// <summary>
		/// Runs once before the first static access. The order, SQLITE then esDefault, decides
		/// which registration creates the instance; either order leaves both maps cached.
		/// </summary>
		static CategoryMetadata()
		{
			int SQLITE = CategoryMetadata.RegisterDelegateSQLITE();
            int esDefault = CategoryMetadata.RegisterDelegateesDefault();
		}
		
		/// <summary>
		/// Database column names; PropertyNames repeats them as entity property names.
		/// </summary>
		public class ColumnNames
		{ 
            public const string CategoryId = "CategoryId";
			public const string MainCategoryId = "MainCategoryId";
			public const string State = "State";
			public const string Name = "Name";
			public const string Budget = "Budget";
			public const string BudgetPeriode = "BudgetPeriode";
			public const string BudgetStart = "BudgetStart";
		}
		
		public class PropertyNames
		{ 
            public const string CategoryId = "CategoryId";
			public const string MainCategoryId = "MainCategoryId";
			public const string State = "State";
			public const string Name = "Name";
			public const string Budget = "Budget";
			public const string BudgetPeriode = "BudgetPeriode";
			public const string BudgetStart = "BudgetStart";
		}
	}
}
