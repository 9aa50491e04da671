/*
 * Describes the twenty columns of VWCategoryRoule and supplies EntitySpaces with two provider
 * maps, "SQLITE" and "esDefault", both naming VWCategoryRoule and its five CRUD stored procedures.
 * During type initialization, _SQLITE and then _esDefault call their RegisterDelegate methods. The
 * first creates the shared delegate dictionary and the one metadata instance. Each method adds a
 * delegate bound to that instance and invokes it, so both maps are built and cached before any
 * caller asks. GetProviderMetadata then routes a provider name to its delegate. Meta and Columns
 * expose the instance and its column list.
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
	/// The protected constructor lets only this class and subclasses create instances. The shared
	/// one is made in RegisterDelegateSQLITE, and its maps are kept in m_providerMetadataMaps
	/// inherited from esMetadata.
	/// </summary>
	[Serializable]
	public class VWCategoryRouleMetadata : esMetadata, IMetadata
	{
		#region Protected Constructor

		/// <summary>
		/// Adds twenty columns with ordinals 0 to 19 in insertion order. Seven are not marked
		/// IsNullable: CategoryRouleId, AccountId, CategoryId, RouleStatus, RouleIndex, RouleName
		/// and MandatorId. The other thirteen are marked nullable.
		/// </summary>
		protected VWCategoryRouleMetadata()
		{
			m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;
			
			c = new esColumnMetadata("CategoryRouleId", 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "CategoryRouleId";
			m_columns.Add(c);
				
			c = new esColumnMetadata("AccountId", 1, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "AccountId";
			m_columns.Add(c);
				
			c = new esColumnMetadata("CategoryId", 2, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "CategoryId";
			m_columns.Add(c);
				
			c = new esColumnMetadata("CostCenterId", 3, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "CostCenterId";
			c.IsNullable = true;
			m_columns.Add(c);
				
			// RouleStatus is a required boolean. PositiveAmount and UseAnd are marked nullable, so
			// besides true and false they can also be null.
			c = new esColumnMetadata("RouleStatus", 4, typeof(System.Boolean), esSystemType.Boolean);
			c.PropertyName = "RouleStatus";
			m_columns.Add(c);
				
			// Precision 10 matches the ten digits of the Int32 range (largest value 2147483647).
			// Type further down uses precision 5 for Int16 (largest value 32767).
			c = new esColumnMetadata("RouleIndex", 5, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "RouleIndex";
			c.NumericPrecision = 10;
			m_columns.Add(c);
				
			c = new esColumnMetadata("RouleName", 6, typeof(System.String), esSystemType.String);
			c.PropertyName = "RouleName";
			c.CharacterMaxLength = 50;
			m_columns.Add(c);
				
			// Decimal(18,2) allows two fractional digits, so a value such as 1234.567 exceeds the
			// declared scale by one digit. Amount2 uses the same settings.
			c = new esColumnMetadata("Amount1", 7, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = "Amount1";
			c.NumericPrecision = 18;
			c.NumericScale = 2;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("Amount2", 8, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = "Amount2";
			c.NumericPrecision = 18;
			c.NumericScale = 2;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("PositiveAmount", 9, typeof(System.Boolean), esSystemType.Boolean);
			c.PropertyName = "PositiveAmount";
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BookingText", 10, typeof(System.String), esSystemType.String);
			c.PropertyName = "BookingText";
			c.CharacterMaxLength = 100;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("UseAnd", 11, typeof(System.Boolean), esSystemType.Boolean);
			c.PropertyName = "UseAnd";
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("Comment", 12, typeof(System.String), esSystemType.String);
			c.PropertyName = "Comment";
			c.CharacterMaxLength = 250;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("Number", 13, typeof(System.String), esSystemType.String);
			c.PropertyName = "Number";
			c.CharacterMaxLength = 35;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("AccountType", 14, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "AccountType";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("Name", 15, typeof(System.String), esSystemType.String);
			c.PropertyName = "Name";
			c.CharacterMaxLength = 100;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("MainName", 16, typeof(System.String), esSystemType.String);
			c.PropertyName = "MainName";
			c.CharacterMaxLength = 80;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("Type", 17, typeof(System.Int16), esSystemType.Int16);
			c.PropertyName = "Type";
			c.NumericPrecision = 5;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("CostCenterName", 18, typeof(System.String), esSystemType.String);
			c.PropertyName = "CostCenterName";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				
			// MandatorId is required here, whereas the VWCategory metadata marks its MandatorId
			// nullable.
			c = new esColumnMetadata("MandatorId", 19, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "MandatorId";
			c.NumericPrecision = 10;
			m_columns.Add(c);
				
		}
		#endregion
	
		/// <summary>
		/// Calling this static method first completes the type initializer, which has already
		/// assigned meta.
		/// </summary>
		static public VWCategoryRouleMetadata Meta()
		{
			return meta;
		}	
		
		/// <summary>
		/// Returns m_dataID from esMetadata; nothing in this class assigns it.
		/// </summary>
		public Guid DataID
		{
			get { return m_dataID; }
		}
		
		/// <summary>
		/// A constant true; providers are told apart by name through GetProviderMetadata.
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
		/// Lists the twenty names in the same order as the ordinals assigned in the constructor.
		/// </summary>
		public class ColumnNames
		{ 
			public const string CategoryRouleId = "CategoryRouleId";
			public const string AccountId = "AccountId";
			public const string CategoryId = "CategoryId";
			public const string CostCenterId = "CostCenterId";
			public const string RouleStatus = "RouleStatus";
			public const string RouleIndex = "RouleIndex";
			public const string RouleName = "RouleName";
			public const string Amount1 = "Amount1";
			public const string Amount2 = "Amount2";
			public const string PositiveAmount = "PositiveAmount";
			public const string BookingText = "BookingText";
			public const string UseAnd = "UseAnd";
			public const string Comment = "Comment";
			public const string Number = "Number";
			public const string AccountType = "AccountType";
			public const string Name = "Name";
			public const string MainName = "MainName";
			public const string Type = "Type";
			public const string CostCenterName = "CostCenterName";
			public const string MandatorId = "MandatorId";
		}
		#endregion
	
		#region PropertyNames
		/// <summary>
		/// Identical to ColumnNames, because every column's PropertyName is set to its column name.
		/// </summary>
		public class PropertyNames
		{ 
			public const string CategoryRouleId = "CategoryRouleId";
			public const string AccountId = "AccountId";
			public const string CategoryId = "CategoryId";
			public const string CostCenterId = "CostCenterId";
			public const string RouleStatus = "RouleStatus";
			public const string RouleIndex = "RouleIndex";
			public const string RouleName = "RouleName";
			public const string Amount1 = "Amount1";
			public const string Amount2 = "Amount2";
			public const string PositiveAmount = "PositiveAmount";
			public const string BookingText = "BookingText";
			public const string UseAnd = "UseAnd";
			public const string Comment = "Comment";
			public const string Number = "Number";
			public const string AccountType = "AccountType";
			public const string Name = "Name";
			public const string MainName = "MainName";
			public const string Type = "Type";
			public const string CostCenterName = "CostCenterName";
			public const string MandatorId = "MandatorId";
		}
		#endregion
	
		#region StringPropertyNames

		/// <summary>
		/// The Dictionary indexer throws KeyNotFoundException for a name other than "SQLITE" or
		/// "esDefault". Null is returned only if a registered key maps to a null delegate.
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
		/// The first registration to run. It creates mapDelegates and meta because both are still
		/// null, then adds the "SQLITE" delegate and calls it once to build the map. A second Add
		/// with the same key would throw ArgumentException.
		/// </summary>
		private static int RegisterDelegateSQLITE()
		{
			lock (typeof(VWCategoryRouleMetadata))
			{
				if(VWCategoryRouleMetadata.mapDelegates == null)
				{
					VWCategoryRouleMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if(VWCategoryRouleMetadata.meta == null)
				{
					VWCategoryRouleMetadata.meta = new VWCategoryRouleMetadata();
				}

				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}

			return 0;
		}	
	   
		/// <summary>
		/// Checks m_providerMetadataMaps and builds the map only when it is absent; otherwise it
		/// returns the stored object. Each call after the first therefore returns the same
		/// instance.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


				// In this map all four Guid columns are typed nvarchar/System.String, the booleans
				// boolean, and Type integer/System.Int32, while the column metadata declares Guid,
				// Boolean and Int16.
				meta.AddTypeMap("CategoryRouleId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("AccountId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CategoryId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CostCenterId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("RouleStatus", new esTypeMap("boolean", "System.Boolean"));
				meta.AddTypeMap("RouleIndex", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("RouleName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Amount1", new esTypeMap("numeric", "System.Decimal"));
				meta.AddTypeMap("Amount2", new esTypeMap("numeric", "System.Decimal"));
				meta.AddTypeMap("PositiveAmount", new esTypeMap("boolean", "System.Boolean"));
				meta.AddTypeMap("BookingText", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("UseAnd", new esTypeMap("boolean", "System.Boolean"));
				meta.AddTypeMap("Comment", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Number", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("AccountType", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MainName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Type", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("CostCenterName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MandatorId", new esTypeMap("integer", "System.Int32"));			
				// Source and Destination are the same, so loads and saves both use
				// VWCategoryRoule.
				meta.Source = "VWCategoryRoule";
				meta.Destination = "VWCategoryRoule";
				
				meta.spInsert = "proc_VWCategoryRouleInsert";				
				meta.spUpdate = "proc_VWCategoryRouleUpdate";		
				meta.spDelete = "proc_VWCategoryRouleDelete";
				meta.spLoadAll = "proc_VWCategoryRouleLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWCategoryRouleLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}
		#endregion
		

		/// <summary>
		/// Runs after RegisterDelegateSQLITE because static initializers run in textual order. Both
		/// null checks then find existing objects, so this method only adds and primes the
		/// "esDefault" delegate.
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
			lock (typeof(VWCategoryRouleMetadata))
			{
				if(VWCategoryRouleMetadata.mapDelegates == null)
				{
					VWCategoryRouleMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if(VWCategoryRouleMetadata.meta == null)
				{
					VWCategoryRouleMetadata.meta = new VWCategoryRouleMetadata();
				}

				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}

			return 0;
		}	
	   
		/// <summary>
		/// Built and cached like the SQLite map, but with types that match the column metadata:
		/// uniqueidentifier/Guid for the four IDs, bit for the three booleans, smallint/Int16 for
		/// Type, decimal for the amounts and int for the Int32 columns.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


				meta.AddTypeMap("CategoryRouleId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("AccountId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("CategoryId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("CostCenterId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("RouleStatus", new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("RouleIndex", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("RouleName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Amount1", new esTypeMap("decimal", "System.Decimal"));
				meta.AddTypeMap("Amount2", new esTypeMap("decimal", "System.Decimal"));
				meta.AddTypeMap("PositiveAmount", new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("BookingText", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("UseAnd", new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("Comment", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Number", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("AccountType", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MainName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Type", new esTypeMap("smallint", "System.Int16"));
				meta.AddTypeMap("CostCenterName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MandatorId", new esTypeMap("int", "System.Int32"));			
				meta.Source = "VWCategoryRoule";
				meta.Destination = "VWCategoryRoule";
				
				meta.spInsert = "proc_VWCategoryRouleInsert";				
				meta.spUpdate = "proc_VWCategoryRouleUpdate";		
				meta.spDelete = "proc_VWCategoryRouleDelete";
				meta.spLoadAll = "proc_VWCategoryRouleLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWCategoryRouleLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}
		#endregion
        /// <summary>
        /// Has no initializer, so it stays null until RegisterDelegateSQLITE assigns it. Both
        /// delegates in mapDelegates are bound to this one instance.
        /// </summary>
        private static VWCategoryRouleMetadata meta;

        /// <summary>
        /// Maps a provider name to the delegate that builds or returns that provider's metadata. It
        /// is filled only by the two RegisterDelegate methods, each inside a lock on the type.
        /// </summary>
        protected static Dictionary<string, MapToMeta> mapDelegates;
        /// <summary>
        /// These initializers exist to run the registrations during type initialization, in this
        /// order. Each stores 0.
        /// </summary>
        private static int _SQLITE = RegisterDelegateSQLITE();
        private static int _esDefault = RegisterDelegateesDefault();
	}

#pragma warning restore 1591
}
