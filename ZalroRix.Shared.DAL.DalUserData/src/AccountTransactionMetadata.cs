/*
 * Describes the AccountTransaction table to EntitySpaces. It lists 29 columns with their CLR
 * types, nullability, lengths and numeric precision, plus a default and a SQLite provider map that
 * name database types, the table and the stored procedures. Type initialization runs the SQLITE
 * registration first and the esDefault registration second. Whichever runs first creates the
 * shared delegate dictionary and the single metadata instance; each then adds its delegate and
 * calls it once, so its map is built and cached on that instance. GetProviderMetadata later
 * resolves a map name through the dictionary and returns the cached map.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Data.SQLite;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class AccountTransactionMetadata : esMetadata, IMetadata
	{
		#region Meta Construction

		/// <summary>
		/// The single shared instance; it is null until RegisterDelegateSQLITE, the first
		/// initializer to run, creates it.
		/// </summary>
		private static    AccountTransactionMetadata meta;
		/// <summary>
		/// Maps a provider map name to its builder delegate. Because Dictionary.Add throws on a
		/// duplicate key, each registration method must run exactly once, which type initialization
		/// gives.
		/// </summary>
		protected static  Dictionary<string, MapToMeta> mapDelegates;

		/// <summary>
		/// Unlike the image metadata, SQLITE is registered before esDefault here. The null checks
		/// in both methods make either order work, since the first to run creates mapDelegates and
		/// meta.
		/// </summary>
		static int _SQLITE = RegisterDelegateSQLITE();
		static int _esDefault = RegisterDelegateesDefault();
		/// <summary>
		/// Runs under a lock on the type object and fills in any missing shared state. It then
		/// registers the SQLITE builder and calls it immediately, so the map exists before any
		/// caller asks for it.
		/// </summary>
		static int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(AccountTransactionMetadata))
			{
				if (AccountTransactionMetadata.mapDelegates == null)
				{
					AccountTransactionMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
			
				if (AccountTransactionMetadata.meta == null)
				{
					AccountTransactionMetadata.meta = new AccountTransactionMetadata();
				}
			
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}

			return 0;
		}
		
		/// <summary>
		/// Builds the SQLite map on the first call and caches it under "SQLITE". Compared with
		/// esDefault, both Guid columns become nvarchar text, decimals become numeric, Int32
		/// columns become integer and LastTxPerDay becomes boolean. The column metadata in the
		/// constructor still declares the CLR types.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if (!this.m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				meta.AddTypeMap("AccountTransactionId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("AccountId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ValutaDate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("BookingDate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("BookingText1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BookingText2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BookingText3", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BookingText4", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BookingText5", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BookingText6", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BookingText7", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BookingText8", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Amount", new esTypeMap("numeric", "System.Decimal"));
				meta.AddTypeMap("OpeningBalance", new esTypeMap("numeric", "System.Decimal"));
				meta.AddTypeMap("OpeningBalanceType", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("OpeningBalanceSource", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("ClosingBalance", new esTypeMap("numeric", "System.Decimal"));
				meta.AddTypeMap("ClosingBalanceType", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("ClosingBalanceSource", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("TxIdBank", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("TxIdIntraDay", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("BookingFlag", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Hash", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("StatementDate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("StatementNumber", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("LastTxPerDay", new esTypeMap("boolean", "System.Boolean"));
				meta.AddTypeMap("CMFibuName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CMPeriodeId", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("CMBookingId", new esTypeMap("integer", "System.Int32"));

				
				
				meta.Source = "AccountTransaction";
				meta.Destination = "AccountTransaction";
				
				meta.spInsert = "proc_AccountTransactionInsert";				
				meta.spUpdate = "proc_AccountTransactionUpdate";		
				meta.spDelete = "proc_AccountTransactionDelete";
				meta.spLoadAll = "proc_AccountTransactionLoadAll";
				meta.spLoadByPrimaryKey = "proc_AccountTransactionLoadByPrimaryKey";
				

				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}		
		
		/// <summary>
		/// Protected, so only the registration methods create it here. The ordinal argument runs
		/// from 0 to 28 in the order columns are added, and each PropertyName equals its column
		/// name.
		/// </summary>
		protected AccountTransactionMetadata()
		{
			m_columns      = new esColumnMetadataCollection();
			esColumnMetadata c;


			// The only primary key column; the Guid key together with the destination table
			// identifies a row for the update, delete and load-by-key procedures named in the
			// maps.
			c             = new esColumnMetadata("AccountTransactionId", 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "AccountTransactionId";
			c.IsInPrimaryKey = true;
			m_columns.Add(c);

			c           = new esColumnMetadata("AccountId", 1, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "AccountId";
			m_columns.Add(c);

			// ValutaDate and BookingDate are not marked nullable, unlike StatementDate further
			// down.
			c             = new esColumnMetadata("ValutaDate", 2, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = "ValutaDate";
			m_columns.Add(c);

			c             = new esColumnMetadata("BookingDate", 3, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = "BookingDate";
			m_columns.Add(c);

			// BookingText1 is the one required text field; BookingText2 to BookingText8 share the
			// 150 limit but are nullable.
			c             = new esColumnMetadata("BookingText1", 4, typeof(System.String), esSystemType.String);
			c.PropertyName = "BookingText1";
			c.CharacterMaxLength = 150;
			m_columns.Add(c);

			c             = new esColumnMetadata("BookingText2", 5, typeof(System.String), esSystemType.String);
			c.PropertyName = "BookingText2";
			c.CharacterMaxLength = 150;
			c.IsNullable = true;
			m_columns.Add(c);

			c             = new esColumnMetadata("BookingText3", 6, typeof(System.String), esSystemType.String);
			c.PropertyName = "BookingText3";
			c.CharacterMaxLength = 150;
			c.IsNullable = true;
			m_columns.Add(c);

			c             = new esColumnMetadata("BookingText4", 7, typeof(System.String), esSystemType.String);
			c.PropertyName = "BookingText4";
			c.CharacterMaxLength = 150;
			c.IsNullable = true;
			m_columns.Add(c);

			c             = new esColumnMetadata("BookingText5", 8, typeof(System.String), esSystemType.String);
			c.PropertyName = "BookingText5";
			c.CharacterMaxLength = 150;
			c.IsNullable = true;
			m_columns.Add(c);

			c             = new esColumnMetadata("BookingText6", 9, typeof(System.String), esSystemType.String);
			c.PropertyName = "BookingText6";
			c.CharacterMaxLength = 150;
			c.IsNullable = true;
			m_columns.Add(c);

			c             = new esColumnMetadata("BookingText7", 10, typeof(System.String), esSystemType.String);
			c.PropertyName = "BookingText7";
			c.CharacterMaxLength = 150;
			c.IsNullable = true;
			m_columns.Add(c);

			c             = new esColumnMetadata("BookingText8", 11, typeof(System.String), esSystemType.String);
			c.PropertyName = "BookingText8";
			c.CharacterMaxLength = 150;
			c.IsNullable = true;
			m_columns.Add(c);

			// Precision 18 with scale 2 leaves 16 digits before the point and 2 after. For
			// example, 1234.56 uses 4 and 2, and the largest value is 9999999999999999.99. Amount
			// is required, while the balance columns using the same shape are nullable.
			c             = new esColumnMetadata("Amount", 12, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = "Amount";
			c.NumericPrecision = 18;
			c.NumericScale = 2;
			m_columns.Add(c);

			c             = new esColumnMetadata("OpeningBalance", 13, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = "OpeningBalance";
			c.NumericPrecision = 18;
			c.NumericScale = 2;
			c.IsNullable = true;
			m_columns.Add(c);

			// A precision of 10 matches the digit count of the largest Int32, 2147483647. Every
			// Int32 column here uses it.
			c             = new esColumnMetadata("OpeningBalanceType", 14, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "OpeningBalanceType";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);

			c             = new esColumnMetadata("OpeningBalanceSource", 15, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "OpeningBalanceSource";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);

			c             = new esColumnMetadata("ClosingBalance", 16, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = "ClosingBalance";
			c.NumericPrecision = 18;
			c.NumericScale = 2;
			c.IsNullable = true;
			m_columns.Add(c);

			c             = new esColumnMetadata("ClosingBalanceType", 17, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "ClosingBalanceType";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);

			c             = new esColumnMetadata("ClosingBalanceSource", 18, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "ClosingBalanceSource";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);

			// TxIdBank and CMFibuName allow 50 characters and StatementNumber allows 20; all three
			// are nullable.
			c             = new esColumnMetadata("TxIdBank", 19, typeof(System.String), esSystemType.String);
			c.PropertyName = "TxIdBank";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c             = new esColumnMetadata("TxIdIntraDay", 20, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "TxIdIntraDay";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);

			c             = new esColumnMetadata("BookingFlag", 21, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "BookingFlag";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);

			// Limited to 32 characters and nullable.
			c             = new esColumnMetadata("Hash", 22, typeof(System.String), esSystemType.String);
			c.PropertyName = "Hash";
			c.CharacterMaxLength = 32;
			c.IsNullable = true;
			m_columns.Add(c);

			c             = new esColumnMetadata("StatementDate", 23, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = "StatementDate";
			c.IsNullable = true;
			m_columns.Add(c);

			c             = new esColumnMetadata("StatementNumber", 24, typeof(System.String), esSystemType.String);
			c.PropertyName = "StatementNumber";
			c.CharacterMaxLength = 20;
			c.IsNullable = true;
			m_columns.Add(c);

			// Maps to bit in the default map and to boolean in the SQLite map; nullable here.
			c             = new esColumnMetadata("LastTxPerDay", 25, typeof(System.Boolean), esSystemType.Boolean);
			c.PropertyName = "LastTxPerDay";
			c.IsNullable = true;
			m_columns.Add(c);

			c             = new esColumnMetadata("CMFibuName", 26, typeof(System.String), esSystemType.String);
			c.PropertyName = "CMFibuName";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c             = new esColumnMetadata("CMPeriodeId", 27, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "CMPeriodeId";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);

			c             = new esColumnMetadata("CMBookingId", 28, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "CMBookingId";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);
		}
		
		/// <summary>
		/// The first read of the static field meta runs the initializers above, so the instance
		/// exists by the time it is returned.
		/// </summary>
		public static AccountTransactionMetadata Meta()
		{
			return meta;
		}

		/// <summary>
		/// Same pattern as RegisterDelegateSQLITE. It runs second, so it finds mapDelegates and
		/// meta already created and only adds and runs the esDefault builder.
		/// </summary>
		static int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(AccountTransactionMetadata))
			{
				if (AccountTransactionMetadata.mapDelegates == null)
				{
					AccountTransactionMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
			
				if (AccountTransactionMetadata.meta == null)
				{
					AccountTransactionMetadata.meta = new AccountTransactionMetadata();
				}
			
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}

			return 0;
		}
		
		/// <summary>
		/// Builds the default map on the first call, caching it under "esDefault", and returns the
		/// cached object after that. It is registered and invoked under the same name it stores to.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if (!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				// Both Guid columns use uniqueidentifier here, while the SQLite map stores them as
				// nvarchar.
				meta.AddTypeMap("AccountTransactionId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("AccountId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("ValutaDate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("BookingDate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("BookingText1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BookingText2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BookingText3", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BookingText4", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BookingText5", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BookingText6", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BookingText7", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BookingText8", new esTypeMap("nvarchar", "System.String"));
				// Amount and both balances use decimal here and numeric in the SQLite map. The
				// Int32 columns likewise use int here and integer there.
				meta.AddTypeMap("Amount", new esTypeMap("decimal", "System.Decimal"));
				meta.AddTypeMap("OpeningBalance", new esTypeMap("decimal", "System.Decimal"));
				meta.AddTypeMap("OpeningBalanceType", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("OpeningBalanceSource", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("ClosingBalance", new esTypeMap("decimal", "System.Decimal"));
				meta.AddTypeMap("ClosingBalanceType", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("ClosingBalanceSource", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("TxIdBank", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("TxIdIntraDay", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("BookingFlag", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Hash", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("StatementDate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("StatementNumber", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("LastTxPerDay", new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("CMFibuName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CMPeriodeId", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("CMBookingId", new esTypeMap("int", "System.Int32"));

				
				
				meta.Source = "AccountTransaction";
				meta.Destination = "AccountTransaction";
				
				meta.spInsert = "proc_AccountTransactionInsert";				
				meta.spUpdate = "proc_AccountTransactionUpdate";		
				meta.spDelete = "proc_AccountTransactionDelete";
				meta.spLoadAll = "proc_AccountTransactionLoadAll";
				meta.spLoadByPrimaryKey = "proc_AccountTransactionLoadByPrimaryKey";
				

				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}

		#endregion
		
		#region Properties	
			
		/// <summary>
		/// Returns the m_dataID field inherited from esMetadata unchanged.
		/// </summary>
		public Guid DataID
		{
			get { return base.m_dataID; }
		}

		/// <summary>
		/// Always true, for every instance.
		/// </summary>
		public bool MultiProviderMode
		{
			get { return true; }
		}
		
		public esColumnMetadataCollection  Columns
		{
			get	{ return base.m_columns; }
		}
		
		#endregion		

		#region MAP esDefault	
			
		/// <summary>
		/// The Dictionary indexer throws KeyNotFoundException for a name other than "SQLITE" or
		/// "esDefault". The null branch is reached only if a null delegate had been registered.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapDelegate = mapDelegates[mapName];

			if (mapDelegate != null)
			{
				return mapDelegate(mapName);
			}
			else
			{
				return null;
			}
		}
		


		#endregion

		#region ColumnNames
		/// <summary>
		/// Database column names for all 29 columns, identical to PropertyNames because the
		/// constructor sets each PropertyName to its column name.
		/// </summary>
		public class ColumnNames
		{ 
			 public const string AccountTransactionId = "AccountTransactionId";
			 public const string AccountId = "AccountId";
			 public const string ValutaDate = "ValutaDate";
			 public const string BookingDate = "BookingDate";
			 public const string BookingText1 = "BookingText1";
			 public const string BookingText2 = "BookingText2";
			 public const string BookingText3 = "BookingText3";
			 public const string BookingText4 = "BookingText4";
			 public const string BookingText5 = "BookingText5";
			 public const string BookingText6 = "BookingText6";
			 public const string BookingText7 = "BookingText7";
			 public const string BookingText8 = "BookingText8";
			 public const string Amount = "Amount";
			 public const string OpeningBalance = "OpeningBalance";
			 public const string OpeningBalanceType = "OpeningBalanceType";
			 public const string OpeningBalanceSource = "OpeningBalanceSource";
			 public const string ClosingBalance = "ClosingBalance";
			 public const string ClosingBalanceType = "ClosingBalanceType";
			 public const string ClosingBalanceSource = "ClosingBalanceSource";
			 public const string TxIdBank = "TxIdBank";
			 public const string TxIdIntraDay = "TxIdIntraDay";
			 public const string BookingFlag = "BookingFlag";
			 public const string Hash = "Hash";
			 public const string StatementDate = "StatementDate";
			 public const string StatementNumber = "StatementNumber";
			 public const string LastTxPerDay = "LastTxPerDay";
			 public const string CMFibuName = "CMFibuName";
			 public const string CMPeriodeId = "CMPeriodeId";
			 public const string CMBookingId = "CMBookingId";
		}
		#endregion	
		
		#region PropertyNames
		/// <summary>
		/// Property names; each string equals the matching ColumnNames constant.
		/// </summary>
		public class PropertyNames
		{ 
			 public const string AccountTransactionId = "AccountTransactionId";
			 public const string AccountId = "AccountId";
			 public const string ValutaDate = "ValutaDate";
			 public const string BookingDate = "BookingDate";
			 public const string BookingText1 = "BookingText1";
			 public const string BookingText2 = "BookingText2";
			 public const string BookingText3 = "BookingText3";
			 public const string BookingText4 = "BookingText4";
			 public const string BookingText5 = "BookingText5";
			 public const string BookingText6 = "BookingText6";
			 public const string BookingText7 = "BookingText7";
			 public const string BookingText8 = "BookingText8";
			 public const string Amount = "Amount";
			 public const string OpeningBalance = "OpeningBalance";
			 public const string OpeningBalanceType = "OpeningBalanceType";
			 public const string OpeningBalanceSource = "OpeningBalanceSource";
			 public const string ClosingBalance = "ClosingBalance";
			 public const string ClosingBalanceType = "ClosingBalanceType";
			 public const string ClosingBalanceSource = "ClosingBalanceSource";
			 public const string TxIdBank = "TxIdBank";
			 public const string TxIdIntraDay = "TxIdIntraDay";
			 public const string BookingFlag = "BookingFlag";
			 public const string Hash = "Hash";
			 public const string StatementDate = "StatementDate";
			 public const string StatementNumber = "StatementNumber";
			 public const string LastTxPerDay = "LastTxPerDay";
			 public const string CMFibuName = "CMFibuName";
			 public const string CMPeriodeId = "CMPeriodeId";
			 public const string CMBookingId = "CMBookingId";
		}
		#endregion		
	}
}
