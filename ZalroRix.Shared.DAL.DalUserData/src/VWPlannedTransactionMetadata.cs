/*
 * Describes the sixteen-column planned-transaction view to the EntitySpaces layer. The constructor
 * builds a provider-independent column list with ordinals, .NET types, lengths, precision and
 * nullability. Two provider maps, "SQLITE" and "esDefault", give each column a database type name
 * and a .NET type, together with the source and target name and the stored-procedure names. Static
 * field initializers run the SQLITE registration and then the esDefault one; the first creates the
 * shared instance and delegate dictionary, and each invokes its delegate once so both maps are
 * cached at load. GetProviderMetadata later looks up the delegate by provider name and returns the
 * cached map.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
#pragma warning disable 1591

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class VWPlannedTransactionMetadata : esMetadata, IMetadata
	{
		#region Constructor
	
		/// <summary>
		/// Shared instance handed out by Meta; it is constructed inside the first registration
		/// method that runs during type initialization.
		/// </summary>
		private static VWPlannedTransactionMetadata meta;
		
		/// <summary>
		/// Maps a provider name to the delegate that builds or returns its cached map. It is left
		/// without an initializer, so registrations made by the earlier field initializers stay in
		/// place.
		/// </summary>
		protected static Dictionary<string, MapToMeta> mapDelegates;

		/// <summary>
		/// The registration call is what matters here; the returned 0 is only a placeholder value.
		/// Field order puts this before _esDefault, so SQLITE is registered first.
		/// </summary>
		private static int _SQLITE = RegisterDelegateSQLITE();
		
		#region SQLITE
		private static int RegisterDelegateSQLITE()
		{
			lock (typeof(VWPlannedTransactionMetadata))
			{
				// Whichever registration method runs first creates both the dictionary and the
				// instance; the other sees them non-null and reuses them.
				if(mapDelegates == null)
				{
					mapDelegates = new Dictionary<string, MapToMeta>();
				}
				if(meta == null)
				{
					meta = new VWPlannedTransactionMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				// Dictionary.Add rejects a duplicate key with ArgumentException, so "SQLITE" can
				// be added once; type initialization does that once.
				mapDelegates.Add("SQLITE", mapMethod);
				// Calling the delegate here fills the cache, so every GetProviderMetadata call for
				// "SQLITE" returns this same map object.
				mapMethod("SQLITE");
			}
			return 0;
		}
		
		/// <summary>
		/// Builds the SQLITE map on the first call and returns the cached one after that.
		/// ContainsKey tests mapName while the store and return use "SQLITE"; this holds together
		/// because the delegate is only registered and invoked under "SQLITE".
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName) 
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata mapMeta = new esProviderSpecificMetadata();
				// In this map, PlannedTransactionId and AccountId are nvarchar mapped to
				// System.String. The esDefault map gives both as uniqueidentifier mapped to
				// System.Guid, and the column list types them as Guid.
				mapMeta.AddTypeMap("PlannedTransactionId", new esTypeMap("nvarchar", "System.String"));
				mapMeta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				mapMeta.AddTypeMap("AccountId", new esTypeMap("nvarchar", "System.String"));
				mapMeta.AddTypeMap("Number", new esTypeMap("nvarchar", "System.String"));
				mapMeta.AddTypeMap("Currency", new esTypeMap("nvarchar", "System.String"));
				mapMeta.AddTypeMap("PropNumber", new esTypeMap("nvarchar", "System.String"));
				// The type-map key is "Bc", which matches PropertyNames.Bc, while ColumnNames.Bc
				// is "BC".
				mapMeta.AddTypeMap("Bc", new esTypeMap("nvarchar", "System.String"));
				// Integer columns use "integer" and Amount uses "numeric" here, against "int" and
				// "decimal" in the esDefault map.
				mapMeta.AddTypeMap("Type", new esTypeMap("integer", "System.Int32"));
				mapMeta.AddTypeMap("Amount", new esTypeMap("numeric", "System.Decimal"));
				mapMeta.AddTypeMap("Periode", new esTypeMap("integer", "System.Int32"));
				mapMeta.AddTypeMap("FirstEvent", new esTypeMap("nvarchar", "System.String"));
				mapMeta.AddTypeMap("Flag", new esTypeMap("integer", "System.Int32"));
				mapMeta.AddTypeMap("SplitCount", new esTypeMap("integer", "System.Int32"));
				mapMeta.AddTypeMap("Category", new esTypeMap("nvarchar", "System.String"));
				mapMeta.AddTypeMap("CostCenter", new esTypeMap("nvarchar", "System.String"));
				mapMeta.AddTypeMap("Comment", new esTypeMap("nvarchar", "System.String"));			
				mapMeta.Source = "VWPlannedTransaction";
				mapMeta.Destination = "VWPlannedTransaction";
				
				mapMeta.spInsert = "proc_VWPlannedTransactionInsert";				
				mapMeta.spUpdate = "proc_VWPlannedTransactionUpdate";		
				mapMeta.spDelete = "proc_VWPlannedTransactionDelete";
				mapMeta.spLoadAll = "proc_VWPlannedTransactionLoadAll";
				mapMeta.spLoadByPrimaryKey = "proc_VWPlannedTransactionLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = mapMeta;
			}
			
			return this.m_providerMetadataMaps["SQLITE"];
		}
		#endregion

		
		#region esDefault
        private static int _esDefault = RegisterDelegateesDefault();
		static private int RegisterDelegateesDefault()
		{
			lock (typeof(VWPlannedTransactionMetadata))
			{
				if(VWPlannedTransactionMetadata.mapDelegates == null)
				{
					VWPlannedTransactionMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				if(VWPlannedTransactionMetadata.meta == null)
				{
					VWPlannedTransactionMetadata.meta = new VWPlannedTransactionMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}
		
		/// <summary>
		/// Same fields, table, view and procedure names as SQLITE, cached under "esDefault" with
		/// the default provider's type names.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName) 
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata mapMeta = new esProviderSpecificMetadata();
				mapMeta.AddTypeMap("PlannedTransactionId", new esTypeMap("uniqueidentifier", "System.Guid"));
				mapMeta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				mapMeta.AddTypeMap("AccountId", new esTypeMap("uniqueidentifier", "System.Guid"));
				mapMeta.AddTypeMap("Number", new esTypeMap("nvarchar", "System.String"));
				mapMeta.AddTypeMap("Currency", new esTypeMap("nvarchar", "System.String"));
				mapMeta.AddTypeMap("PropNumber", new esTypeMap("nvarchar", "System.String"));
				mapMeta.AddTypeMap("Bc", new esTypeMap("nvarchar", "System.String"));
				mapMeta.AddTypeMap("Type", new esTypeMap("int", "System.Int32"));
				mapMeta.AddTypeMap("Amount", new esTypeMap("decimal", "System.Decimal"));
				mapMeta.AddTypeMap("Periode", new esTypeMap("int", "System.Int32"));
				mapMeta.AddTypeMap("FirstEvent", new esTypeMap("nvarchar", "System.String"));
				mapMeta.AddTypeMap("Flag", new esTypeMap("int", "System.Int32"));
				mapMeta.AddTypeMap("SplitCount", new esTypeMap("int", "System.Int32"));
				mapMeta.AddTypeMap("Category", new esTypeMap("nvarchar", "System.String"));
				mapMeta.AddTypeMap("CostCenter", new esTypeMap("nvarchar", "System.String"));
				mapMeta.AddTypeMap("Comment", new esTypeMap("nvarchar", "System.String"));	
				mapMeta.Source = "VWPlannedTransaction";
				mapMeta.Destination = "VWPlannedTransaction";
				
				mapMeta.spInsert = "proc_VWPlannedTransactionInsert";				
				mapMeta.spUpdate = "proc_VWPlannedTransactionUpdate";		
				mapMeta.spDelete = "proc_VWPlannedTransactionDelete";
				mapMeta.spLoadAll = "proc_VWPlannedTransactionLoadAll";
				mapMeta.spLoadByPrimaryKey = "proc_VWPlannedTransactionLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = mapMeta;
			}
			
			return this.m_providerMetadataMaps["esDefault"];
		}
		#endregion
		
		#endregion

		
		/// <summary>
		/// Builds the column list shared by both providers, with ordinals 0 to 15 in view order.
		/// Columns that never get IsNullable set are PlannedTransactionId, AccountId, Amount,
		/// Periode and FirstEvent.
		/// </summary>
		protected VWPlannedTransactionMetadata()
		{
		
			m_columns = new esColumnMetadataCollection();
	
			esColumnMetadata c;
			
			
			// The two Guid columns, PlannedTransactionId and AccountId, carry no length or
			// precision.
			c = new esColumnMetadata(VWPlannedTransactionMetadata.ColumnNames.PlannedTransactionId, 0, typeof(Guid), esSystemType.Guid);
			c.PropertyName = VWPlannedTransactionMetadata.PropertyNames.PlannedTransactionId;
			m_columns.Add(c);	
			c = new esColumnMetadata(VWPlannedTransactionMetadata.ColumnNames.Description, 1, typeof(string), esSystemType.String);
			c.PropertyName = VWPlannedTransactionMetadata.PropertyNames.Description;
			c.CharacterMaxLength = 250;
			c.IsNullable = true;
			m_columns.Add(c);	
			c = new esColumnMetadata(VWPlannedTransactionMetadata.ColumnNames.AccountId, 2, typeof(Guid), esSystemType.Guid);
			c.PropertyName = VWPlannedTransactionMetadata.PropertyNames.AccountId;
			m_columns.Add(c);	
			c = new esColumnMetadata(VWPlannedTransactionMetadata.ColumnNames.Number, 3, typeof(string), esSystemType.String);
			c.PropertyName = VWPlannedTransactionMetadata.PropertyNames.Number;
			c.CharacterMaxLength = 35;
			c.IsNullable = true;
			m_columns.Add(c);	
			// Currency holds at most 3 characters; Number and PropNumber allow 35 and Bc allows 5.
			c = new esColumnMetadata(VWPlannedTransactionMetadata.ColumnNames.Currency, 4, typeof(string), esSystemType.String);
			c.PropertyName = VWPlannedTransactionMetadata.PropertyNames.Currency;
			c.CharacterMaxLength = 3;
			c.IsNullable = true;
			m_columns.Add(c);	
			c = new esColumnMetadata(VWPlannedTransactionMetadata.ColumnNames.PropNumber, 5, typeof(string), esSystemType.String);
			c.PropertyName = VWPlannedTransactionMetadata.PropertyNames.PropNumber;
			c.CharacterMaxLength = 35;
			c.IsNullable = true;
			m_columns.Add(c);	
			// Created with ColumnNames.Bc, which is "BC", but its property name is "Bc"; code that
			// looks up this column must use the matching name set.
			c = new esColumnMetadata(VWPlannedTransactionMetadata.ColumnNames.Bc, 6, typeof(string), esSystemType.String);
			c.PropertyName = VWPlannedTransactionMetadata.PropertyNames.Bc;
			c.CharacterMaxLength = 5;
			c.IsNullable = true;
			m_columns.Add(c);	
			c = new esColumnMetadata(VWPlannedTransactionMetadata.ColumnNames.Type, 7, typeof(int), esSystemType.Int32);
			c.PropertyName = VWPlannedTransactionMetadata.PropertyNames.Type;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);	
			// Amount sets precision 18 and no scale, unlike Total in the payment summary view,
			// which sets scale 2.
			c = new esColumnMetadata(VWPlannedTransactionMetadata.ColumnNames.Amount, 8, typeof(decimal), esSystemType.Decimal);
			c.PropertyName = VWPlannedTransactionMetadata.PropertyNames.Amount;
			c.NumericPrecision = 18;
			m_columns.Add(c);	
			c = new esColumnMetadata(VWPlannedTransactionMetadata.ColumnNames.Periode, 9, typeof(int), esSystemType.Int32);
			c.PropertyName = VWPlannedTransactionMetadata.PropertyNames.Periode;
			c.NumericPrecision = 10;
			m_columns.Add(c);	
			// FirstEvent is a string of at most 8 characters and is not marked nullable.
			c = new esColumnMetadata(VWPlannedTransactionMetadata.ColumnNames.FirstEvent, 10, typeof(string), esSystemType.String);
			c.PropertyName = VWPlannedTransactionMetadata.PropertyNames.FirstEvent;
			c.CharacterMaxLength = 8;
			m_columns.Add(c);	
			// Integer columns Type, Periode, Flag and SplitCount all use precision 10, which is
			// enough for any Int32 value.
			c = new esColumnMetadata(VWPlannedTransactionMetadata.ColumnNames.Flag, 11, typeof(int), esSystemType.Int32);
			c.PropertyName = VWPlannedTransactionMetadata.PropertyNames.Flag;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);	
			c = new esColumnMetadata(VWPlannedTransactionMetadata.ColumnNames.SplitCount, 12, typeof(int), esSystemType.Int32);
			c.PropertyName = VWPlannedTransactionMetadata.PropertyNames.SplitCount;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);	
			c = new esColumnMetadata(VWPlannedTransactionMetadata.ColumnNames.Category, 13, typeof(string), esSystemType.String);
			c.PropertyName = VWPlannedTransactionMetadata.PropertyNames.Category;
			c.CharacterMaxLength = 100;
			c.IsNullable = true;
			m_columns.Add(c);	
			c = new esColumnMetadata(VWPlannedTransactionMetadata.ColumnNames.CostCenter, 14, typeof(string), esSystemType.String);
			c.PropertyName = VWPlannedTransactionMetadata.PropertyNames.CostCenter;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);	
			c = new esColumnMetadata(VWPlannedTransactionMetadata.ColumnNames.Comment, 15, typeof(string), esSystemType.String);
			c.PropertyName = VWPlannedTransactionMetadata.PropertyNames.Comment;
			c.CharacterMaxLength = 150;
			c.IsNullable = true;
			m_columns.Add(c);	
		}
        
		/// <summary>
		/// Type initialization creates the instance, and the runtime completes it before this
		/// method can execute.
		/// </summary>
		static public VWPlannedTransactionMetadata Meta()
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
			
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// An unregistered name makes the dictionary indexer throw KeyNotFoundException; only
			// "SQLITE" and "esDefault" are registered.
			MapToMeta mapMethod = mapDelegates[mapName];
            if (mapMethod != null)
				return mapMethod(mapName);
            else
				return null;
		}
	
		#region ColumnNames
        /// <summary>
        /// Database column names. Bc is the only one whose value ("BC") differs from its
        /// PropertyNames counterpart ("Bc").
        /// </summary>
        public class ColumnNames
        {
            public const string PlannedTransactionId = "PlannedTransactionId";
            public const string Description = "Description";
            public const string AccountId = "AccountId";
            public const string Number = "Number";
            public const string Currency = "Currency";
            public const string PropNumber = "PropNumber";
            public const string Bc = "BC";
            public const string Type = "Type";
            public const string Amount = "Amount";
            public const string Periode = "Periode";
            public const string FirstEvent = "FirstEvent";
            public const string Flag = "Flag";
            public const string SplitCount = "SplitCount";
            public const string Category = "Category";
            public const string CostCenter = "CostCenter";
            public const string Comment = "Comment";        }
		#endregion
	
		#region PropertyNames
        /// <summary>
        /// Entity property names, one per column, in the same order as ColumnNames.
        /// </summary>
        public class PropertyNames
        {
            public const string PlannedTransactionId = "PlannedTransactionId";
            public const string Description = "Description";
            public const string AccountId = "AccountId";
            public const string Number = "Number";
            public const string Currency = "Currency";
            public const string PropNumber = "PropNumber";
            public const string Bc = "Bc";
            public const string Type = "Type";
            public const string Amount = "Amount";
            public const string Periode = "Periode";
            public const string FirstEvent = "FirstEvent";
            public const string Flag = "Flag";
            public const string SplitCount = "SplitCount";
            public const string Category = "Category";
            public const string CostCenter = "CostCenter";
            public const string Comment = "Comment";        }
		#endregion

	}

}
