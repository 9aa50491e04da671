/*
 * Describes the EsrStatement table to the EntitySpaces framework. A protected constructor builds
 * the 19 column descriptions with their ordinals, types, lengths and key flag. Two provider maps
 * give each column's database type plus the table and stored-procedure names. Static field
 * initializers run RegisterDelegateSQLITE and then RegisterDelegateesDefault: each creates the
 * shared singleton and the delegate dictionary if they are missing, registers its map builder
 * under a name and runs it at once. Later, GetProviderMetadata looks up that name and calls the
 * delegate, which returns the cached map, and Meta() hands out the singleton.
 */
using System;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// One instance, created during static initialization and held in meta, serves all callers, and
	/// its provider maps are cached per map name in m_providerMetadataMaps.
	/// </summary>
	[Serializable]
	public class EsrStatementMetadata : esMetadata, IMetadata
	{
		#region SQLITE

		/// <summary>
		/// Creates mapDelegates and meta only when they are still null, because both registration
		/// methods share them; this one runs first and the esDefault registration reuses what it
		/// created. Dictionary.Add throws on a duplicate name, so each map name can be registered
		/// only once.
		/// </summary>
		static private int RegisterDelegateSQLITE()
		{
			lock(typeof(EsrStatementMetadata))
			{
				if(EsrStatementMetadata.mapDelegates == null)
				{
					EsrStatementMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}
				
				if(meta == null)
				{
					meta = new EsrStatementMetadata();
				}

			    // Calling the delegate right after adding it builds the SQLite map eagerly, so the
			    // map is already cached before any GetProviderMetadata call.
			    MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}

			// The return value exists only so the method can initialize a static field; 0 carries
			// no meaning.
			return 0;
		}

		/// <summary>
		/// Builds the SQLite map on the first call and returns the cached one afterwards. The cache
		/// check uses mapName, but the map is stored and read under the fixed key SQLITE; both
		/// callers pass SQLITE, so the two agree.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
		
				// Under SQLite the three identifier columns are typed nvarchar / System.String,
				// while the column metadata in the constructor declares them System.Guid.
				meta.AddTypeMap("EsrStatementId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("AccountId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("EsrFileId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Type", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CustomerNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ReferenceNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BesrId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Currency", new esTypeMap("nvarchar", "System.String"));
				// Where this map uses numeric, datetime, integer and blob, the esDefault map uses
				// decimal, smalldatetime, int and image.
				meta.AddTypeMap("Amount", new esTypeMap("numeric", "System.Decimal"));
				meta.AddTypeMap("TransactionId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DatwelleTro", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("DateProcessing", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("DateCrediting", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("MicrofilmNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("RejectCode", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("CurrencyFees", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("FeesAmount", new esTypeMap("numeric", "System.Decimal"));
				meta.AddTypeMap("OrigianlData", new esTypeMap("blob", "System.Byte[]"));			

				// Both the source and the destination name the EsrStatement table.
				meta.Source = "EsrStatement";
				meta.Destination = "EsrStatement";
				
				// These stored-procedure names are identical in both provider maps.
				meta.spInsert = "proc_EsrStatementInsert";				
				meta.spUpdate = "proc_EsrStatementUpdate";		
				meta.spDelete = "proc_EsrStatementDelete";
				meta.spLoadAll = "proc_EsrStatementLoadAll";
				meta.spLoadByPrimaryKey = "proc_EsrStatementLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}

		#endregion

		/// <summary>
		/// Static initializers run in declaration order, so the SQLite registration happens before
		/// _esDefault. meta and mapDelegates are declared later and have no initializers; giving
		/// them one would reset them after both registrations had already filled them.
		/// </summary>
		static private int _SQLITE = RegisterDelegateSQLITE();
	
		/// <summary>
		/// Repeats the steps of RegisterDelegateSQLITE for the esDefault map. Because it runs
		/// second, it finds meta and mapDelegates already created.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			lock(typeof(EsrStatementMetadata))
			{
				if(EsrStatementMetadata.mapDelegates == null)
				{
					EsrStatementMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}
				
				if(meta == null)
				{
					meta = new EsrStatementMetadata();
				}

			    MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}

			return 0;
		}

		/// <summary>
		/// Builds the default map once and caches it under esDefault.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
		
				// Here the identifier columns use uniqueidentifier / System.Guid, which matches
				// the Guid type in the column metadata.
				meta.AddTypeMap("EsrStatementId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("AccountId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("EsrFileId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("Type", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CustomerNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ReferenceNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BesrId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Currency", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Amount", new esTypeMap("decimal", "System.Decimal"));
				meta.AddTypeMap("TransactionId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DatwelleTro", new esTypeMap("smalldatetime", "System.DateTime"));
				meta.AddTypeMap("DateProcessing", new esTypeMap("smalldatetime", "System.DateTime"));
				meta.AddTypeMap("DateCrediting", new esTypeMap("smalldatetime", "System.DateTime"));
				meta.AddTypeMap("MicrofilmNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("RejectCode", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("CurrencyFees", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("FeesAmount", new esTypeMap("decimal", "System.Decimal"));
				meta.AddTypeMap("OrigianlData", new esTypeMap("image", "System.Byte[]"));			

				meta.Source = "EsrStatement";
				meta.Destination = "EsrStatement";
				
				meta.spInsert = "proc_EsrStatementInsert";				
				meta.spUpdate = "proc_EsrStatementUpdate";		
				meta.spDelete = "proc_EsrStatementDelete";
				meta.spLoadAll = "proc_EsrStatementLoadAll";
				meta.spLoadByPrimaryKey = "proc_EsrStatementLoadByPrimaryKey";

				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}

		/// <summary>
		/// Runs after _SQLITE; once both have run, mapDelegates holds the SQLITE and esDefault
		/// entries.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
		
		
		/// <summary>
		/// Database column names. In this table every column name equals its property name, so
		/// ColumnNames and PropertyNames hold the same strings.
		/// </summary>
		public class ColumnNames
		{
			public const string EsrStatementId = "EsrStatementId";
			public const string AccountId = "AccountId";
			public const string EsrFileId = "EsrFileId";
			public const string Type = "Type";
			public const string Description = "Description";
			public const string CustomerNo = "CustomerNo";
			public const string ReferenceNo = "ReferenceNo";
			public const string BesrId = "BesrId";
			public const string Currency = "Currency";
			public const string Amount = "Amount";
			public const string TransactionId = "TransactionId";
			public const string DatwelleTro = "DatwelleTro";
			public const string DateProcessing = "DateProcessing";
			public const string DateCrediting = "DateCrediting";
			public const string MicrofilmNo = "MicrofilmNo";
			public const string RejectCode = "RejectCode";
			public const string CurrencyFees = "CurrencyFees";
			public const string FeesAmount = "FeesAmount";
			public const string OrigianlData = "OrigianlData";
		}

		public class PropertyNames
		{
			public const string EsrStatementId = "EsrStatementId";
			public const string AccountId = "AccountId";
			public const string EsrFileId = "EsrFileId";
			public const string Type = "Type";
			public const string Description = "Description";
			public const string CustomerNo = "CustomerNo";
			public const string ReferenceNo = "ReferenceNo";
			public const string BesrId = "BesrId";
			public const string Currency = "Currency";
			public const string Amount = "Amount";
			public const string TransactionId = "TransactionId";
			public const string DatwelleTro = "DatwelleTro";
			public const string DateProcessing = "DateProcessing";
			public const string DateCrediting = "DateCrediting";
			public const string MicrofilmNo = "MicrofilmNo";
			public const string RejectCode = "RejectCode";
			public const string CurrencyFees = "CurrencyFees";
			public const string FeesAmount = "FeesAmount";
			public const string OrigianlData = "OrigianlData";
		}
		
	    
	    
		/// <summary>
		/// Protected, so outside code reaches the instance through Meta(). Columns are added with
		/// ordinals 0 to 18 in table order. EsrStatementId is the only primary-key column, and
		/// IsNullable is set on every column except the three Guid ones.
		/// </summary>
		protected EsrStatementMetadata()
		{

			this.m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;
		
			c = new esColumnMetadata("EsrStatementId", 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "EsrStatementId";
			c.IsInPrimaryKey = true;
			this.m_columns.Add(c);

			c = new esColumnMetadata("AccountId", 1, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "AccountId";		
			this.m_columns.Add(c);
			
			c = new esColumnMetadata("EsrFileId", 2, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "EsrFileId";		
			this.m_columns.Add(c);
			
			c = new esColumnMetadata("Type", 3, typeof(System.String), esSystemType.String);
			c.PropertyName = "Type";
			c.CharacterMaxLength = 16;		
			c.IsNullable = true;
			this.m_columns.Add(c);
			
			c = new esColumnMetadata("Description", 4, typeof(System.String), esSystemType.String);
			c.PropertyName = "Description";
			c.CharacterMaxLength = 50;		
			c.IsNullable = true;
			this.m_columns.Add(c);
			
			c = new esColumnMetadata("CustomerNo", 5, typeof(System.String), esSystemType.String);
			c.PropertyName = "CustomerNo";
			c.CharacterMaxLength = 16;		
			c.IsNullable = true;
			this.m_columns.Add(c);
			
			c = new esColumnMetadata("ReferenceNo", 6, typeof(System.String), esSystemType.String);
			c.PropertyName = "ReferenceNo";
			c.CharacterMaxLength = 50;		
			c.IsNullable = true;
			this.m_columns.Add(c);
			
			c = new esColumnMetadata("BesrId", 7, typeof(System.String), esSystemType.String);
			c.PropertyName = "BesrId";
			c.CharacterMaxLength = 16;		
			c.IsNullable = true;
			this.m_columns.Add(c);
			
			c = new esColumnMetadata("Currency", 8, typeof(System.String), esSystemType.String);
			c.PropertyName = "Currency";
			// Three characters, the same limit that CurrencyFees uses.
			c.CharacterMaxLength = 3;		
			c.IsNullable = true;
			this.m_columns.Add(c);
			
			c = new esColumnMetadata("Amount", 9, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = "Amount";
			// Precision 18 with scale 2 allows 16 digits before the decimal point and 2 after it,
			// for example up to 9999999999999999.99.
			c.NumericPrecision = 18;
			c.NumericScale = 2;		
			c.IsNullable = true;
			this.m_columns.Add(c);
			
			c = new esColumnMetadata("TransactionId", 10, typeof(System.String), esSystemType.String);
			c.PropertyName = "TransactionId";
			c.CharacterMaxLength = 16;		
			c.IsNullable = true;
			this.m_columns.Add(c);
			
			c = new esColumnMetadata("DatwelleTro", 11, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = "DatwelleTro";		
			c.IsNullable = true;
			this.m_columns.Add(c);
			
			c = new esColumnMetadata("DateProcessing", 12, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = "DateProcessing";		
			c.IsNullable = true;
			this.m_columns.Add(c);
			
			c = new esColumnMetadata("DateCrediting", 13, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = "DateCrediting";		
			c.IsNullable = true;
			this.m_columns.Add(c);
			
			c = new esColumnMetadata("MicrofilmNo", 14, typeof(System.String), esSystemType.String);
			c.PropertyName = "MicrofilmNo";
			c.CharacterMaxLength = 16;		
			c.IsNullable = true;
			this.m_columns.Add(c);
			
			c = new esColumnMetadata("RejectCode", 15, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "RejectCode";
			// Precision 10 is the digit count of Int32.MaxValue, 2147483647.
			c.NumericPrecision = 10;		
			c.IsNullable = true;
			this.m_columns.Add(c);
			
			c = new esColumnMetadata("CurrencyFees", 16, typeof(System.String), esSystemType.String);
			c.PropertyName = "CurrencyFees";
			c.CharacterMaxLength = 3;		
			c.IsNullable = true;
			this.m_columns.Add(c);
			
			c = new esColumnMetadata("FeesAmount", 17, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = "FeesAmount";
			c.NumericPrecision = 18;
			c.NumericScale = 2;		
			c.IsNullable = true;
			this.m_columns.Add(c);
			
			c = new esColumnMetadata("OrigianlData", 18, typeof(System.Byte[]), esSystemType.ByteArray);
			c.PropertyName = "OrigianlData";
			// 2147483647 is Int32.MaxValue, used as the length of the byte-array column.
			c.CharacterMaxLength = 2147483647;		
			c.IsNullable = true;
			this.m_columns.Add(c);
			
		}
		
		/// <summary>
		/// Returns the singleton built by the static initializers. Reading meta here makes those
		/// initializers run first, so the result is not null.
		/// </summary>
		static public EsrStatementMetadata Meta()
		{
			return meta;
		}	
		
		public Guid DataID
		{
			get { return base.m_dataID; }
		}

		public bool MultiProviderMode
		{
			// Always true for this class.
			get { return true; }
		}

        public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}
 
		private static EsrStatementMetadata meta;		
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;

		/// <summary>
		/// Looks up the builder registered under mapName and calls it, which returns the cached
		/// map. Only SQLITE and esDefault are registered; any other name makes the dictionary
		/// indexer throw KeyNotFoundException instead of returning null.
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
	}	
}
