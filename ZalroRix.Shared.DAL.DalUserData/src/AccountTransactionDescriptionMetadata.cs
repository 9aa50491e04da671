/*
 * Describes the AccountTransactionDescription table to EntitySpaces. This covers eight columns
 * with their ordinals, types, key, nullability, precision and length, plus per-provider type maps,
 * the table name and the stored procedure names for insert, update, delete, load-all and
 * load-by-key. A single instance is created during static initialization by whichever of the two
 * registration methods runs first. Each method stores a delegate under its map name and calls it
 * at once, so that provider map is built and cached. GetProviderMetadata later resolves a map name
 * to its delegate and returns the cached object, and Meta hands out the singleton.
 */
using System;

using System.Collections.Generic;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class AccountTransactionDescriptionMetadata : esMetadata, IMetadata
	{
		#region Protected Constructor
		/// <summary>
		/// Ordinals run from 0 to 7 in declaration order. AccountTransactionDescriptionId is the
		/// only key column, and CostCenterId, Comment and Amount are the only columns marked
		/// nullable.
		/// </summary>
		protected AccountTransactionDescriptionMetadata()
		{
			m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

            
			c = new esColumnMetadata(PropertyNames.AccountTransactionDescriptionId, 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = ColumnNames.AccountTransactionDescriptionId;
			c.IsInPrimaryKey = true;
			m_columns.Add(c);
				
            
			// AccountTransactionId and CategoryId, like the key, are not marked nullable.
			c = new esColumnMetadata(PropertyNames.AccountTransactionId, 1, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = ColumnNames.AccountTransactionId;		
			m_columns.Add(c);
				
            
			c = new esColumnMetadata(PropertyNames.CategoryId, 2, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = ColumnNames.CategoryId;		
			m_columns.Add(c);
				
            
			c = new esColumnMetadata(PropertyNames.CostCenterId, 3, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = ColumnNames.CostCenterId;
			c.IsNullable = true;
			m_columns.Add(c);
				
            
			// Index and Flag are 32-bit integers with precision 10, the digit count of
			// Int32.MaxValue (2147483647).
			c = new esColumnMetadata(PropertyNames.Index, 4, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = ColumnNames.Index;
			c.NumericPrecision = 10;
			m_columns.Add(c);
				
            
			c = new esColumnMetadata(PropertyNames.Flag, 5, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = ColumnNames.Flag;
			c.NumericPrecision = 10;
			m_columns.Add(c);
				
            
			// Comment allows at most 150 characters.
			c = new esColumnMetadata(PropertyNames.Comment, 6, typeof(System.String), esSystemType.String);
			c.PropertyName = ColumnNames.Comment;
			c.CharacterMaxLength = 150;
			c.IsNullable = true;
			m_columns.Add(c);
				
            
			// Precision 18 with scale 2 allows up to 16 digits before the decimal point and 2
			// after, for example 1234567890123456.78.
			c = new esColumnMetadata(PropertyNames.Amount, 7, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = ColumnNames.Amount;
			c.NumericPrecision = 18;
			c.NumericScale = 2;
			c.IsNullable = true;
			m_columns.Add(c);
				
		}
		#endregion
		
		/// <summary>
		/// Returns the singleton created by the first registration method; no other code here calls
		/// the protected constructor.
		/// </summary>
		static public AccountTransactionDescriptionMetadata Meta()
		{
			return meta;
		}
		

        public Guid DataID
		{
			get { return base.m_dataID; } 
		}

		/// <summary>
		/// Always true, so EntitySpaces picks the provider map by name through GetProviderMetadata.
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
		public class ColumnNames
		{ 
			 public const string AccountTransactionDescriptionId = "AccountTransactionDescriptionId";
			 public const string AccountTransactionId = "AccountTransactionId";
			 public const string CategoryId = "CategoryId";
			 public const string CostCenterId = "CostCenterId";
			 public const string Index = "Index";
			 public const string Flag = "Flag";
			 public const string Comment = "Comment";
			 public const string Amount = "Amount";
		}
		#endregion

		#region PropertyNames
		public class PropertyNames
		{ 
			 public const string AccountTransactionDescriptionId = "AccountTransactionDescriptionId";
			 public const string AccountTransactionId = "AccountTransactionId";
			 public const string CategoryId = "CategoryId";
			 public const string CostCenterId = "CostCenterId";
			 public const string Index = "Index";
			 public const string Flag = "Flag";
			 public const string Comment = "Comment";
			 public const string Amount = "Amount";
		}
		#endregion

		#region Provider Specific Metadata
		/// <summary>
		/// Names other than SQLITE and esDefault throw KeyNotFoundException from the dictionary
		/// indexer; a registered name returns the map its delegate built and cached.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];
	        return (mapMethod != null) ? mapMethod(mapName) : null;
		}

		/// <summary>
		/// Runs first because _SQLITE precedes _esDefault below, so it creates the delegate table
		/// and the singleton; the null checks let either method go first. Registering SQLITE a
		/// second time would throw from Dictionary.Add.
		/// </summary>
		static private int RegisterDelegateSQLITE()
		{
			lock (typeof(AccountTransactionDescriptionMetadata))
			{
				if (AccountTransactionDescriptionMetadata.mapDelegates == null)
				{
					AccountTransactionDescriptionMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}

                if (AccountTransactionDescriptionMetadata.meta == null)
                {
                    AccountTransactionDescriptionMetadata.meta = new AccountTransactionDescriptionMetadata();
                }
                
                
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}
			return 0;
		}

		/// <summary>
		/// Builds the SQLite map once and caches it under SQLITE. The four Guid columns become
		/// nvarchar with System.String, Index and Flag become integer, and Amount becomes numeric
		/// with System.Decimal. Inside this block, the local meta hides the static singleton.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if (!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

                meta.AddTypeMap("AccountTransactionDescriptionId", new esTypeMap("nvarchar", "System.String"));
												meta.AddTypeMap("AccountTransactionId", new esTypeMap("nvarchar", "System.String"));
												meta.AddTypeMap("CategoryId", new esTypeMap("nvarchar", "System.String"));
												meta.AddTypeMap("CostCenterId", new esTypeMap("nvarchar", "System.String"));
												meta.AddTypeMap("Index", new esTypeMap("integer", "System.Int32"));
												meta.AddTypeMap("Flag", new esTypeMap("integer", "System.Int32"));
												meta.AddTypeMap("Comment", new esTypeMap("nvarchar", "System.String"));
												meta.AddTypeMap("Amount", new esTypeMap("numeric", "System.Decimal"));
																
				meta.Source = "AccountTransactionDescription";
				meta.Destination = "AccountTransactionDescription";
				
				meta.spInsert = "proc_AccountTransactionDescriptionInsert";				
				meta.spUpdate = "proc_AccountTransactionDescriptionUpdate";		
				meta.spDelete = "proc_AccountTransactionDescriptionDelete";
				meta.spLoadAll = "proc_AccountTransactionDescriptionLoadAll";
				meta.spLoadByPrimaryKey = "proc_AccountTransactionDescriptionLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}

		/// <summary>
		/// Follows the same pattern as the SQLITE registration. When it runs, the table and the
		/// singleton already exist, so only the esDefault delegate is added and invoked.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			lock (typeof(AccountTransactionDescriptionMetadata))
			{
				if (AccountTransactionDescriptionMetadata.mapDelegates == null)
				{
					AccountTransactionDescriptionMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}

                if (AccountTransactionDescriptionMetadata.meta == null)
                {
                    AccountTransactionDescriptionMetadata.meta = new AccountTransactionDescriptionMetadata();
                }
                
                
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}

		/// <summary>
		/// Builds the default map once and caches it under esDefault: Guid columns as
		/// uniqueidentifier, Index and Flag as int, Comment as nvarchar and Amount as decimal.
		/// Source and Destination name the same table, and the procedure names match the SQLITE
		/// map.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if (!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

                meta.AddTypeMap("AccountTransactionDescriptionId", new esTypeMap("uniqueidentifier", "System.Guid"));
												meta.AddTypeMap("AccountTransactionId", new esTypeMap("uniqueidentifier", "System.Guid"));
												meta.AddTypeMap("CategoryId", new esTypeMap("uniqueidentifier", "System.Guid"));
												meta.AddTypeMap("CostCenterId", new esTypeMap("uniqueidentifier", "System.Guid"));
												meta.AddTypeMap("Index", new esTypeMap("int", "System.Int32"));
												meta.AddTypeMap("Flag", new esTypeMap("int", "System.Int32"));
												meta.AddTypeMap("Comment", new esTypeMap("nvarchar", "System.String"));
												meta.AddTypeMap("Amount", new esTypeMap("decimal", "System.Decimal"));
																
				meta.Source = "AccountTransactionDescription";
				meta.Destination = "AccountTransactionDescription";
				
				meta.spInsert = "proc_AccountTransactionDescriptionInsert";				
				meta.spUpdate = "proc_AccountTransactionDescriptionUpdate";		
				meta.spDelete = "proc_AccountTransactionDescriptionDelete";
				meta.spLoadAll = "proc_AccountTransactionDescriptionLoadAll";
				meta.spLoadByPrimaryKey = "proc_AccountTransactionDescriptionLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}
		#endregion

		/// <summary>
		/// These fields have no initializers, so they keep whatever the registration methods store
		/// during static initialization.
		/// </summary>
		static private AccountTransactionDescriptionMetadata meta;
		static protected Dictionary<string, MapToMeta> mapDelegates;

		/// <summary>
		/// Static fields are initialized in textual order, so SQLITE registers before esDefault;
		/// each field exists to run its registration method.
		/// </summary>
		static private int _SQLITE = RegisterDelegateSQLITE();
		static private int _esDefault = RegisterDelegateesDefault();
	}
}
