/*
 * Describes the seventeen columns of the VWCategoryTransactions source to EntitySpaces and keeps
 * one provider-specific map for each of two map names, "SQLITE" and "esDefault". The two static
 * initializers near the end run during type initialization. Each one creates the shared `meta`
 * singleton and the `mapDelegates` dictionary if they are still null, registers a delegate under
 * its map name and calls it once, so both maps are built and cached before any lookup.
 * GetProviderMetadata later finds the delegate by name and returns the cached map. Both maps use
 * the same source, destination and stored-procedure names and differ only in database types.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class VWCategoryTransactionsMetadata : EntitySpaces.Core.esMetadata, IMetadata
	{

	#region Protected Constructor

		/// <summary>
		/// Protected, so instances come only from the register methods, which keep a single shared
		/// instance. Columns are added with ordinals 0 to 16 in this order. Index and Flag are the
		/// only columns not marked nullable.
		/// </summary>
		protected VWCategoryTransactionsMetadata()
		{
			m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

			// Each block follows the same steps: build the column from its name, ordinal, CLR type
			// and esSystemType, copy the property name, set the facets (length, precision,
			// nullability), then add it.
			c = new esColumnMetadata(VWCategoryTransactionsMetadata.ColumnNames.CategoryId, 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = VWCategoryTransactionsMetadata.PropertyNames.CategoryId;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWCategoryTransactionsMetadata.ColumnNames.Name, 1, typeof(System.String), esSystemType.String);
			c.PropertyName = VWCategoryTransactionsMetadata.PropertyNames.Name;
			c.CharacterMaxLength = 100;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWCategoryTransactionsMetadata.ColumnNames.MainCategoryId, 2, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = VWCategoryTransactionsMetadata.PropertyNames.MainCategoryId;
			c.IsNullable = true;
			m_columns.Add(c);

			// Type is declared Int16 with precision 5 here. The esDefault map agrees
			// (smallint/System.Int16), but the SQLITE map reports integer/System.Int32.
			c = new esColumnMetadata(VWCategoryTransactionsMetadata.ColumnNames.Type, 3, typeof(System.Int16), esSystemType.Int16);
			c.PropertyName = VWCategoryTransactionsMetadata.PropertyNames.Type;
			c.NumericPrecision = 5;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWCategoryTransactionsMetadata.ColumnNames.MainName, 4, typeof(System.String), esSystemType.String);
			c.PropertyName = VWCategoryTransactionsMetadata.PropertyNames.MainName;
			c.CharacterMaxLength = 80;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWCategoryTransactionsMetadata.ColumnNames.Index, 5, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = VWCategoryTransactionsMetadata.PropertyNames.Index;
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata(VWCategoryTransactionsMetadata.ColumnNames.Flag, 6, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = VWCategoryTransactionsMetadata.PropertyNames.Flag;
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata(VWCategoryTransactionsMetadata.ColumnNames.Comment, 7, typeof(System.String), esSystemType.String);
			c.PropertyName = VWCategoryTransactionsMetadata.PropertyNames.Comment;
			c.CharacterMaxLength = 150;
			c.IsNullable = true;
			m_columns.Add(c);

			// Precision 18 with scale 2 allows at most 16 digits before the decimal point and 2
			// after it, for example 1234567890123456.78.
			c = new esColumnMetadata(VWCategoryTransactionsMetadata.ColumnNames.Amount, 8, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = VWCategoryTransactionsMetadata.PropertyNames.Amount;
			c.NumericPrecision = 18;
			c.NumericScale = 2;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWCategoryTransactionsMetadata.ColumnNames.AccountTransactionId, 9, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = VWCategoryTransactionsMetadata.PropertyNames.AccountTransactionId;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWCategoryTransactionsMetadata.ColumnNames.BookingDate, 10, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = VWCategoryTransactionsMetadata.PropertyNames.BookingDate;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWCategoryTransactionsMetadata.ColumnNames.BookingText1, 11, typeof(System.String), esSystemType.String);
			c.PropertyName = VWCategoryTransactionsMetadata.PropertyNames.BookingText1;
			c.CharacterMaxLength = 150;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWCategoryTransactionsMetadata.ColumnNames.AccountId, 12, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = VWCategoryTransactionsMetadata.PropertyNames.AccountId;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWCategoryTransactionsMetadata.ColumnNames.Number, 13, typeof(System.String), esSystemType.String);
			c.PropertyName = VWCategoryTransactionsMetadata.PropertyNames.Number;
			c.CharacterMaxLength = 35;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWCategoryTransactionsMetadata.ColumnNames.CostCenterId, 14, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = VWCategoryTransactionsMetadata.PropertyNames.CostCenterId;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWCategoryTransactionsMetadata.ColumnNames.CostCenter, 15, typeof(System.String), esSystemType.String);
			c.PropertyName = VWCategoryTransactionsMetadata.PropertyNames.CostCenter;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWCategoryTransactionsMetadata.ColumnNames.MandatorId, 16, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = VWCategoryTransactionsMetadata.PropertyNames.MandatorId;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);
		}
		#endregion
		
	#region Private Version Methods
	
		/// <summary>
		/// Returns 0 only so it can initialize the static int field `_SQLITE`. The real work is the
		/// side effect. Locking on the type object serializes this method with
		/// RegisterDelegateesDefault, because both may create `mapDelegates` and `meta`.
		/// Dictionary.Add throws if "SQLITE" is already present, so this must run only once.
		/// </summary>
		private static int RegisterDelegateSQLITE()
		{
            lock (typeof(VWCategoryTransactionsMetadata))
            {
                if (VWCategoryTransactionsMetadata.mapDelegates == null)
                {
                    VWCategoryTransactionsMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }

                if (VWCategoryTransactionsMetadata.meta == null)
                {
                    VWCategoryTransactionsMetadata.meta = new VWCategoryTransactionsMetadata();
                }

                // The delegate is bound to the singleton `meta`, so every lookup fills and reads
                // that one instance's m_providerMetadataMaps.
                MapToMeta mapMethod = new MapToMeta(VWCategoryTransactionsMetadata.meta.SQLITE);
                mapDelegates.Add("SQLITE", mapMethod);
                // The first call builds and caches the SQLITE map right away, so later
                // GetProviderMetadata calls only read it.
                mapMethod("SQLITE");
            }
            return 0;
		}		

		/// <summary>
		/// Expects mapName to be "SQLITE", the name it is registered under. The existence check
		/// uses mapName, while the map is stored and read back under the fixed key "SQLITE". On the
		/// first call it builds the map; every later call returns the cached one.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if (!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();			
				// Guid columns are given nvarchar/System.String here, so identifiers travel as
				// text for this provider. Type, Index, Flag and MandatorId map to
				// integer/System.Int32, and Amount maps to numeric/System.Decimal.
				meta.AddTypeMap("CategoryId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MainCategoryId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Type", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("MainName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Index", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Flag", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Comment", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Amount", new esTypeMap("numeric", "System.Decimal"));
				meta.AddTypeMap("AccountTransactionId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BookingDate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("BookingText1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("AccountId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Number", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CostCenterId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CostCenter", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MandatorId", new esTypeMap("integer", "System.Int32"));			
				
				
				// Reads and writes both target VWCategoryTransactions, and the five procedure
				// names below are shared with the esDefault map.
				meta.Source = "VWCategoryTransactions";
				meta.Destination = "VWCategoryTransactions";
				
				meta.spInsert = "proc_VWCategoryTransactionsInsert";				
				meta.spUpdate = "proc_VWCategoryTransactionsUpdate";		
				meta.spDelete = "proc_VWCategoryTransactionsDelete";
				meta.spLoadAll = "proc_VWCategoryTransactionsLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWCategoryTransactionsLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}
			
#endregion	
		
		/// <summary>
		/// Returns the singleton that the register methods created during type initialization. The
		/// value is not null once the static initializers have finished.
		/// </summary>
		static public VWCategoryTransactionsMetadata Meta()
		{
			return meta;
		}	
		
		public Guid DataID
		{
			get { return base.m_dataID; }
		}
		
		/// <summary>
		/// Always true, so callers look metadata up by map name through GetProviderMetadata rather
		/// than using a single fixed map.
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
		/// ColumnNames and PropertyNames hold identical strings, and the constructor pairs each
		/// column name with the matching property name.
		/// </summary>
		public class ColumnNames
		{ 
			public const string CategoryId = "CategoryId";
			public const string Name = "Name";
			public const string MainCategoryId = "MainCategoryId";
			public const string Type = "Type";
			public const string MainName = "MainName";
			public const string Index = "Index";
			public const string Flag = "Flag";
			public const string Comment = "Comment";
			public const string Amount = "Amount";
			public const string AccountTransactionId = "AccountTransactionId";
			public const string BookingDate = "BookingDate";
			public const string BookingText1 = "BookingText1";
			public const string AccountId = "AccountId";
			public const string Number = "Number";
			public const string CostCenterId = "CostCenterId";
			public const string CostCenter = "CostCenter";
			public const string MandatorId = "MandatorId";		
		}
		#endregion	
	
	#region PropertyNames
		public class PropertyNames
		{ 
			public const string CategoryId = "CategoryId";
			public const string Name = "Name";
			public const string MainCategoryId = "MainCategoryId";
			public const string Type = "Type";
			public const string MainName = "MainName";
			public const string Index = "Index";
			public const string Flag = "Flag";
			public const string Comment = "Comment";
			public const string Amount = "Amount";
			public const string AccountTransactionId = "AccountTransactionId";
			public const string BookingDate = "BookingDate";
			public const string BookingText1 = "BookingText1";
			public const string AccountId = "AccountId";
			public const string Number = "Number";
			public const string CostCenterId = "CostCenterId";
			public const string CostCenter = "CostCenter";
			public const string MandatorId = "MandatorId";
		}
		#endregion		

		/// <summary>
		/// The Dictionary indexer throws KeyNotFoundException for a name that was never registered,
		/// so the null branch is not reached for an unknown name. Only "SQLITE" and "esDefault" are
		/// registered.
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
		/// Same pattern as RegisterDelegateSQLITE: the return value feeds `_esDefault`, the lock
		/// guards the shared statics, and the immediate call caches the "esDefault" map.
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
            lock (typeof(VWCategoryTransactionsMetadata))
            {
                if (VWCategoryTransactionsMetadata.mapDelegates == null)
                {
                    VWCategoryTransactionsMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }

                if (VWCategoryTransactionsMetadata.meta == null)
                {
                    VWCategoryTransactionsMetadata.meta = new VWCategoryTransactionsMetadata();
                }

                MapToMeta mapMethod = new MapToMeta(VWCategoryTransactionsMetadata.meta.esDefault);
                mapDelegates.Add("esDefault", mapMethod);
                mapMethod("esDefault");
            }
            return 0;
		}		

		/// <summary>
		/// Expects mapName to be "esDefault", for the same reason as in SQLITE: the check uses
		/// mapName but the map is stored under the fixed key. Database types here match the
		/// constructor's CLR types, for example uniqueidentifier/System.Guid for the ids,
		/// smallint/System.Int16 for Type and decimal for Amount.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if (!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();			
				meta.AddTypeMap("CategoryId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MainCategoryId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("Type", new esTypeMap("smallint", "System.Int16"));
				meta.AddTypeMap("MainName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Index", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Flag", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Comment", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Amount", new esTypeMap("decimal", "System.Decimal"));
				meta.AddTypeMap("AccountTransactionId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("BookingDate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("BookingText1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("AccountId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("Number", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CostCenterId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("CostCenter", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MandatorId", new esTypeMap("int", "System.Int32"));			
				
				
				
				meta.Source = "VWCategoryTransactions";
				meta.Destination = "VWCategoryTransactions";
				
				meta.spInsert = "proc_VWCategoryTransactionsInsert";				
				meta.spUpdate = "proc_VWCategoryTransactionsUpdate";		
				meta.spDelete = "proc_VWCategoryTransactionsDelete";
				meta.spLoadAll = "proc_VWCategoryTransactionsLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWCategoryTransactionsLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}
			
#endregion
		
		/// <summary>
		/// Static field initializers run in the order they are written. SQLITE registration
		/// therefore runs first and creates `mapDelegates` and `meta`, and esDefault registration
		/// then reuses them.
		/// </summary>
		static int _SQLITE = RegisterDelegateSQLITE();
		static int _esDefault = RegisterDelegateesDefault();	
		/// <summary>
		/// These two fields have no initializers, so type initialization does not overwrite the
		/// values the register calls above have already assigned. Giving either field an
		/// initializer would reset it after registration, because initializers run in textual
		/// order.
		/// </summary>
		static private VWCategoryTransactionsMetadata meta;
		static protected Dictionary<string, MapToMeta> mapDelegates;
	}
}
