/*
 * Describes the twenty columns of the VWEsrStatement source to EntitySpaces and supplies two
 * per-provider type maps, one keyed "esDefault" with SQL Server type names and one keyed "SQLITE".
 * Two static field initializers near the end of the class build a single shared instance and
 * register one delegate per provider name in a static dictionary. Each delegate is called once, so
 * its map is cached. GetProviderMetadata later finds the delegate by name and returns that cached
 * map. The SQLite map stores the three Guid columns as text. It also uses numeric, datetime,
 * integer and blob where the default map uses decimal, smalldatetime, int and image.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SQLite;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Only the static registration methods construct this class; callers reach the single instance
	/// through Meta().
	/// </summary>
	[System.Serializable]
	public class VWEsrStatementMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// Shared instance, null until the first registration method creates it.
		/// </summary>
		static VWEsrStatementMetadata meta;
		/// <summary>
		/// Maps a provider name to the method that builds its metadata. After static initialization
		/// it holds "SQLITE" and "esDefault".
		/// </summary>
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;
		
		#region Protected Constructor
		/// <summary>
		/// Adds the columns in ordinal order 0 to 19 and sets each property name equal to its
		/// column name. The three Guid columns are the only ones not flagged nullable here.
		/// </summary>
		protected VWEsrStatementMetadata()
		{
			m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

			// Guid columns carry no length or precision; their database type comes only from the
			// provider maps.
			c = new esColumnMetadata("EsrStatementId", 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "EsrStatementId";
			m_columns.Add(c);

			c = new esColumnMetadata("AccountId", 1, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "AccountId";
			m_columns.Add(c);

			c = new esColumnMetadata("EsrFileId", 2, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "EsrFileId";
			m_columns.Add(c);

			c = new esColumnMetadata("Type", 3, typeof(System.String), esSystemType.String);
			c.PropertyName = "Type";
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("Description", 4, typeof(System.String), esSystemType.String);
			c.PropertyName = "Description";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("CustomerNo", 5, typeof(System.String), esSystemType.String);
			c.PropertyName = "CustomerNo";
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("ReferenceNo", 6, typeof(System.String), esSystemType.String);
			c.PropertyName = "ReferenceNo";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("BesrId", 7, typeof(System.String), esSystemType.String);
			c.PropertyName = "BesrId";
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("Currency", 8, typeof(System.String), esSystemType.String);
			c.PropertyName = "Currency";
			c.CharacterMaxLength = 3;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("Amount", 9, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = "Amount";
			// Precision 18 with scale 2 allows up to 16 digits before the point and 2 after. A
			// value such as 1234.56 fits, but a third decimal place has no room. FeesAmount below
			// uses the same limits.
			c.NumericPrecision = 18;
			c.NumericScale = 2;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("TransactionId", 10, typeof(System.String), esSystemType.String);
			c.PropertyName = "TransactionId";
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("DatwelleTro", 11, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = "DatwelleTro";
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("DateProcessing", 12, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = "DateProcessing";
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("DateCrediting", 13, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = "DateCrediting";
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("MicrofilmNo", 14, typeof(System.String), esSystemType.String);
			c.PropertyName = "MicrofilmNo";
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("RejectCode", 15, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "RejectCode";
			// Precision 10 matches the ten decimal digits of an Int32.
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("CurrencyFees", 16, typeof(System.String), esSystemType.String);
			c.PropertyName = "CurrencyFees";
			c.CharacterMaxLength = 3;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("FeesAmount", 17, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = "FeesAmount";
			c.NumericPrecision = 18;
			c.NumericScale = 2;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("OrigianlData", 18, typeof(System.Byte[]), esSystemType.ByteArray);
			c.PropertyName = "OrigianlData";
			// 2147483647 is Int32.MaxValue, the largest length this property can express. It
			// serves as the limit for the byte-array column.
			c.CharacterMaxLength = 2147483647;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("FileNumber", 19, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "FileNumber";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);
		}
		#endregion
		
		/// <summary>
		/// The static initializers run before this static member is used, so meta is already set
		/// when it is returned.
		/// </summary>
		static public VWEsrStatementMetadata Meta()
		{
			return meta;
		}
		
		/// <summary>
		/// The lock and the null checks let either registration run first. Dictionary.Add throws on
		/// a repeated name, so each provider is registered once, during static initialization.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(VWEsrStatementMetadata))
			{				
				if(VWEsrStatementMetadata.mapDelegates == null)
				{
					VWEsrStatementMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}
				
				if (VWEsrStatementMetadata.meta == null)
				{
					VWEsrStatementMetadata.meta = new VWEsrStatementMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
                // Invoking the delegate immediately builds the default map and caches it.
                mapMethod("esDefault");
			}
			return 0;
		}	
	
		/// <summary>
		/// Builds the map on the first call and stores it in m_providerMetadataMaps; later calls
		/// return the cached object. The incoming name is checked but the literal "esDefault" is
		/// stored. These agree because this delegate is registered only under that name.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				// Guid columns map to uniqueidentifier, so the default provider keeps them as Guid
				// values.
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
				// smalldatetime keeps only minute precision, so seconds in these three date
				// columns are rounded on the SQL Server side.
				meta.AddTypeMap("DatwelleTro", new esTypeMap("smalldatetime", "System.DateTime"));
				meta.AddTypeMap("DateProcessing", new esTypeMap("smalldatetime", "System.DateTime"));
				meta.AddTypeMap("DateCrediting", new esTypeMap("smalldatetime", "System.DateTime"));
				meta.AddTypeMap("MicrofilmNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("RejectCode", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("CurrencyFees", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("FeesAmount", new esTypeMap("decimal", "System.Decimal"));
				// The byte-array column maps to image here and to blob in the SQLite map.
				meta.AddTypeMap("OrigianlData", new esTypeMap("image", "System.Byte[]"));
				meta.AddTypeMap("FileNumber", new esTypeMap("int", "System.Int32"));			
				
				
				// Source and Destination both name VWEsrStatement. The five procedure names are
				// the same in both maps.
				meta.Source = "VWEsrStatement";
				meta.Destination = "VWEsrStatement";
				
				meta.spInsert = "proc_VWEsrStatementInsert";				
				meta.spUpdate = "proc_VWEsrStatementUpdate";		
				meta.spDelete = "proc_VWEsrStatementDelete";
				meta.spLoadAll = "proc_VWEsrStatementLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWEsrStatementLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}
			return this.m_providerMetadataMaps["esDefault"];
		}			
		
		/// <summary>
		/// Runs before the default registration (see the initializer order below), so this is the
		/// call that creates meta and mapDelegates.
		/// </summary>
		static private int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(VWEsrStatementMetadata))
			{				
				if(VWEsrStatementMetadata.mapDelegates == null)
				{
					VWEsrStatementMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}
				
				if (VWEsrStatementMetadata.meta == null)
				{
					VWEsrStatementMetadata.meta = new VWEsrStatementMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
                mapMethod("SQLITE");
			}
			return 0;
		}	
	
		/// <summary>
		/// Uses the same build-once cache as esDefault, keyed "SQLITE".
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				// In SQLite the Guid columns are declared nvarchar with System.String, while the
				// column metadata still types them as Guid.
				meta.AddTypeMap("EsrStatementId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("AccountId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("EsrFileId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Type", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CustomerNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ReferenceNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BesrId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Currency", new esTypeMap("nvarchar", "System.String"));
				// numeric replaces decimal for both money columns, and datetime below replaces
				// smalldatetime.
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
				meta.AddTypeMap("FileNumber", new esTypeMap("integer", "System.Int32"));			
				
				
				meta.Source = "VWEsrStatement";
				meta.Destination = "VWEsrStatement";
				
				meta.spInsert = "proc_VWEsrStatementInsert";				
				meta.spUpdate = "proc_VWEsrStatementUpdate";		
				meta.spDelete = "proc_VWEsrStatementDelete";
				meta.spLoadAll = "proc_VWEsrStatementLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWEsrStatementLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}
			return this.m_providerMetadataMaps["SQLITE"];
		}		
		
		public Guid DataID
		{
			get { return base.m_dataID; }
		}	
		
		public bool MultiProviderMode
		{
			// Always true, matching the two named provider maps registered in this class.
			get { return true; }
		}
		
				
		public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}
		
		/// <summary>
		/// Runs the delegate registered under the given name and returns its cached map. An
		/// unregistered name makes the dictionary indexer throw KeyNotFoundException, so the null
		/// branch is reached only if a null delegate was stored.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}
		
		/// <summary>
		/// Static initializers run in textual order, so SQLite registration happens first and
		/// default registration second, both reusing the same meta and mapDelegates.
		/// </summary>
		static private int _SQLITE = RegisterDelegateSQLITE();
		static private int _esDefault = RegisterDelegateesDefault();
		
		#region ColumnNames
		/// <summary>
		/// Constant column names, so queries can refer to columns without repeating literal
		/// strings.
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
			public const string FileNumber = "FileNumber";
		}
		#endregion
		
		#region PropertyNames
		/// <summary>
		/// Identical to ColumnNames, because each column's PropertyName was set to its column name.
		/// </summary>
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
			public const string FileNumber = "FileNumber";
		}
		#endregion
	}
}
