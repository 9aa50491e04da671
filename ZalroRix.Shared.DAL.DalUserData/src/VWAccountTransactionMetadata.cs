/*
 * Describes the columns of the VWAccountTransaction view to EntitySpaces and supplies two
 * provider-specific type maps for them, one keyed "SQLITE" and one keyed "esDefault". Static field
 * initializers call the two registration methods in textual order. The first creates the singleton
 * through the protected constructor, which fills the shared column collection. Each registration
 * then stores a map delegate bound to that singleton and calls it once, so its provider map is
 * built and cached. GetProviderMetadata later looks a delegate up by map name and returns the
 * cached map, and the column list, both type maps and the two name classes must be kept in step
 * when a column is added or renamed.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// The class is used through the static instance returned by Meta(); the protected constructor
	/// limits creation to this class and its subclasses.
	/// </summary>
	[Serializable]
	public class VWAccountTransactionMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// Builds the singleton if needed and registers the "SQLITE" map delegate. It runs once,
		/// from the initializer of _SQLITE, and returns 0 only so it can serve as that initializer.
		/// Because it runs before RegisterDelegateesDefault, this is the call that actually creates
		/// mapDelegates and meta.
		/// </summary>
		private static int RegisterDelegateSQLITE()
		{
			// The lock keeps the null checks and the Add together, so two registrations cannot
			// both see null and create separate dictionaries or singletons.
			lock (typeof(VWAccountTransactionMetadata))
			{
				if(VWAccountTransactionMetadata.mapDelegates == null)
				{
					VWAccountTransactionMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}
				
				if(VWAccountTransactionMetadata.meta == null)
				{
					VWAccountTransactionMetadata.meta = new VWAccountTransactionMetadata();
				}
				
				// The delegate is bound to the singleton meta, so every provider map is cached in
				// that one instance's m_providerMetadataMaps.
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				// Dictionary.Add throws ArgumentException if "SQLITE" is already a key, so this
				// method may run only once; running it from a static field initializer ensures
				// that.
				mapDelegates.Add("SQLITE", mapMethod);
				// Calling the delegate right away builds the SQLite map now, so later lookups only
				// read the cache.
				mapMethod("SQLITE");
			}
			return 0;
		}		
				
		/// <summary>
		/// Builds the SQLite type map on first call and returns the cached one afterwards. The
		/// presence check uses mapName while the store and return use the fixed key "SQLITE"; they
		/// agree because this method is only reached through the delegate registered under
		/// "SQLITE".
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{	
			// Once the map is cached, later calls skip this block, so changes to these type maps
			// take effect only when the type is initialized again.
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();			
				// Each AddTypeMap pairs a column with a SQLite type name and the .NET type used
				// for it; here the four columns the constructor declares as Guid
				// (AccountTransactionId, AccountId, Details, AccountTransactionImageId) are mapped
				// to nvarchar and System.String instead.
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
				// This map uses numeric for the decimal columns, integer for the Int32 columns and
				// boolean for LastTxPerDay, where the esDefault map uses decimal, int and bit.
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
				meta.AddTypeMap("LastTxPerDay", new esTypeMap("boolean", "System.Boolean"));			
				meta.AddTypeMap("Details", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("AccountTransactionImageId", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("SplitCount", new esTypeMap("integer", "System.Int32"));			
				meta.AddTypeMap("Category", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("CostCenter", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("Comment", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("StatementNumber", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("CMFibuName", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("CMPeriodeId", new esTypeMap("integer", "System.Int32"));			
				meta.AddTypeMap("CMBookingId", new esTypeMap("integer", "System.Int32"));			
				
				
				
				// Source and Destination both name the VWAccountTransaction view, so queries and
				// saves address the same object.
				meta.Source = "VWAccountTransaction";
				meta.Destination = "VWAccountTransaction";
				
				// The stored procedure names are identical in both provider maps; only the type
				// maps differ between "SQLITE" and "esDefault".
				meta.spInsert = "proc_VWAccountTransactionInsert";				
				meta.spUpdate = "proc_VWAccountTransactionUpdate";		
				meta.spDelete = "proc_VWAccountTransactionDelete";
				meta.spLoadAll = "proc_VWAccountTransactionLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWAccountTransactionLoadByPrimaryKey";
				
				// Storing under the key makes the ContainsKey check above true on every later
				// call, so the map is built once per singleton.
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}
			
			return this.m_providerMetadataMaps["SQLITE"];
		}

		/// <summary>
		/// Static field initializers run in textual order, so this registration runs before the one
		/// for _esDefault. meta and mapDelegates have no initializers, so the values these calls
		/// assign are not overwritten afterwards.
		/// </summary>
		static private int _SQLITE = RegisterDelegateSQLITE();
		
		/// <summary>
		/// Same steps as RegisterDelegateSQLITE for the "esDefault" key; since it runs second, both
		/// null checks find the objects already created, and only the delegate is added and
		/// invoked.
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
			lock (typeof(VWAccountTransactionMetadata))
			{
				if(VWAccountTransactionMetadata.mapDelegates == null)
				{
					VWAccountTransactionMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}
				
				if(VWAccountTransactionMetadata.meta == null)
				{
					VWAccountTransactionMetadata.meta = new VWAccountTransactionMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}		
				
		/// <summary>
		/// Builds and caches the default type map with the same mapName-versus-fixed-key pattern as
		/// SQLITE. Its .NET types match the constructor's column types, including System.Guid for
		/// the four uniqueidentifier columns.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{	
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();			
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
				meta.AddTypeMap("LastTxPerDay", new esTypeMap("bit", "System.Boolean"));			
				// Details is a uniqueidentifier here, matching typeof(System.Guid) in the
				// constructor, while the SQLite map treats it as nvarchar text.
				meta.AddTypeMap("Details", new esTypeMap("uniqueidentifier", "System.Guid"));			
				meta.AddTypeMap("AccountTransactionImageId", new esTypeMap("uniqueidentifier", "System.Guid"));			
				meta.AddTypeMap("SplitCount", new esTypeMap("int", "System.Int32"));			
				meta.AddTypeMap("Category", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("CostCenter", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("Comment", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("StatementNumber", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("CMFibuName", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("CMPeriodeId", new esTypeMap("int", "System.Int32"));			
				meta.AddTypeMap("CMBookingId", new esTypeMap("int", "System.Int32"));			
				
				
				
				meta.Source = "VWAccountTransaction";
				meta.Destination = "VWAccountTransaction";
				
				meta.spInsert = "proc_VWAccountTransactionInsert";				
				meta.spUpdate = "proc_VWAccountTransactionUpdate";		
				meta.spDelete = "proc_VWAccountTransactionDelete";
				meta.spLoadAll = "proc_VWAccountTransactionLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWAccountTransactionLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}
			
			return this.m_providerMetadataMaps["esDefault"];
		}

		/// <summary>
		/// After this initializer, mapDelegates holds exactly two keys, "SQLITE" and "esDefault";
		/// any other name passed to GetProviderMetadata is not found.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
	
		/// <summary>
		/// Runs for meta during static initialization and builds the column collection in view
		/// order. Each esColumnMetadata takes the column name, its zero-based ordinal, and the .NET
		/// and EntitySpaces types. The 33 ordinals run from 0 to 32 in ColumnNames order, so a new
		/// column would take ordinal 33 and also need entries in ColumnNames, PropertyNames and
		/// both type maps.
		/// </summary>
		protected VWAccountTransactionMetadata()
		{
			// m_columns is the base-class field that the Columns property returns, so this
			// collection is what callers see.
			m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

			// Six columns (AccountTransactionId, AccountId, ValutaDate, BookingDate, BookingText1
			// and Amount) are not marked IsNullable here; every other column is.
			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.AccountTransactionId, 0, typeof(System.Guid), esSystemType.Guid);
			// PropertyName links the column to its entity property; the value comes from
			// PropertyNames, which spells every name the same as ColumnNames.
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.AccountTransactionId;
			m_columns.Add(c);

			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.AccountId, 1, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.AccountId;
			m_columns.Add(c);

			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.ValutaDate, 2, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.ValutaDate;
			m_columns.Add(c);

			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.BookingDate, 3, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.BookingDate;
			m_columns.Add(c);

			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.BookingText1, 4, typeof(System.String), esSystemType.String);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.BookingText1;
			// CharacterMaxLength is 150 for all eight booking texts and Comment; the shorter
			// limits below are 100 for Category, 50 for TxIdBank, CostCenter and CMFibuName, and
			// 20 for StatementNumber.
			c.CharacterMaxLength = 150;
			m_columns.Add(c);

			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.BookingText2, 5, typeof(System.String), esSystemType.String);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.BookingText2;
			c.CharacterMaxLength = 150;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.BookingText3, 6, typeof(System.String), esSystemType.String);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.BookingText3;
			c.CharacterMaxLength = 150;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.BookingText4, 7, typeof(System.String), esSystemType.String);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.BookingText4;
			c.CharacterMaxLength = 150;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.BookingText5, 8, typeof(System.String), esSystemType.String);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.BookingText5;
			c.CharacterMaxLength = 150;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.BookingText6, 9, typeof(System.String), esSystemType.String);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.BookingText6;
			c.CharacterMaxLength = 150;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.BookingText7, 10, typeof(System.String), esSystemType.String);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.BookingText7;
			c.CharacterMaxLength = 150;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.BookingText8, 11, typeof(System.String), esSystemType.String);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.BookingText8;
			c.CharacterMaxLength = 150;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.Amount, 12, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.Amount;
			// Precision 18 with scale 2 leaves 16 digits before the decimal point, so the largest
			// magnitude is 9999999999999999.99; OpeningBalance and ClosingBalance use the same
			// bounds.
			c.NumericPrecision = 18;
			c.NumericScale = 2;
			m_columns.Add(c);

			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.OpeningBalance, 13, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.OpeningBalance;
			c.NumericPrecision = 18;
			c.NumericScale = 2;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.OpeningBalanceType, 14, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.OpeningBalanceType;
			// Precision 10 matches the ten digits of Int32.MaxValue, 2147483647, and is set on
			// every Int32 column.
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.OpeningBalanceSource, 15, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.OpeningBalanceSource;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.ClosingBalance, 16, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.ClosingBalance;
			c.NumericPrecision = 18;
			c.NumericScale = 2;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.ClosingBalanceType, 17, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.ClosingBalanceType;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.ClosingBalanceSource, 18, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.ClosingBalanceSource;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.TxIdBank, 19, typeof(System.String), esSystemType.String);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.TxIdBank;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.TxIdIntraDay, 20, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.TxIdIntraDay;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.BookingFlag, 21, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.BookingFlag;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);

			// Boolean and Guid columns get no length or precision; only nullability is set for
			// them.
			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.LastTxPerDay, 22, typeof(System.Boolean), esSystemType.Boolean);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.LastTxPerDay;
			c.IsNullable = true;
			m_columns.Add(c);

			// Details is declared as a nullable Guid, so values typed through these column
			// metadata are Guids rather than text, matching the esDefault map.
			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.Details, 23, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.Details;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.AccountTransactionImageId, 24, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.AccountTransactionImageId;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.SplitCount, 25, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.SplitCount;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.Category, 26, typeof(System.String), esSystemType.String);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.Category;
			c.CharacterMaxLength = 100;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.CostCenter, 27, typeof(System.String), esSystemType.String);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.CostCenter;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.Comment, 28, typeof(System.String), esSystemType.String);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.Comment;
			c.CharacterMaxLength = 150;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.StatementNumber, 29, typeof(System.String), esSystemType.String);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.StatementNumber;
			c.CharacterMaxLength = 20;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.CMFibuName, 30, typeof(System.String), esSystemType.String);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.CMFibuName;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.CMPeriodeId, 31, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.CMPeriodeId;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);

			// Last column, ordinal 32, so the collection holds 33 entries when the constructor
			// returns.
			c = new esColumnMetadata(VWAccountTransactionMetadata.ColumnNames.CMBookingId, 32, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = VWAccountTransactionMetadata.PropertyNames.CMBookingId;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);
		}
		
		/// <summary>
		/// Returns the provider map for mapName by calling its registered delegate, which builds
		/// the map on first use and otherwise returns the cached one. The indexer throws
		/// KeyNotFoundException for names other than "SQLITE" and "esDefault" and
		/// ArgumentNullException for null, so the else branch is reached only if a null delegate
		/// was stored, which the two registrations in this class do not do.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapDelegate = mapDelegates[mapName];

			if (mapDelegate != null)
				return mapDelegate(mapName);
			else
				return null;
		}		
		
		#region Singleton
		/// <summary>
		/// Returns the singleton; reading the static field meta triggers static initialization
		/// first, so both registrations have run and the instance is not null when it is returned.
		/// </summary>
		static public VWAccountTransactionMetadata Meta()
		{
			return meta;
		}	
		#endregion
		
		/// <summary>
		/// Assigned only by the registration methods, the first of which creates it; it holds the
		/// cached provider maps that both delegates write to.
		/// </summary>
		static private VWAccountTransactionMetadata meta;
		/// <summary>
		/// Maps a provider map name to the method that builds it. The two registrations fill it and
		/// GetProviderMetadata reads it; being static, it is shared by this class and any subclass.
		/// </summary>
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;
		
				
		#region ColumnNames
		/// <summary>
		/// Database column names passed to esColumnMetadata in the constructor. Renaming one
		/// changes the name the column is registered under but not the keys in the AddTypeMap
		/// calls, which are literal strings and must be changed by hand.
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
            public const string LastTxPerDay = "LastTxPerDay";
            public const string Details = "Details";
            public const string AccountTransactionImageId = "AccountTransactionImageId";
            public const string SplitCount = "SplitCount";
            public const string Category = "Category";
            public const string CostCenter = "CostCenter";
            public const string Comment = "Comment";
            public const string StatementNumber = "StatementNumber";
            public const string CMFibuName = "CMFibuName";
            public const string CMPeriodeId = "CMPeriodeId";
            public const string CMBookingId = "CMBookingId";
		}
		#endregion	
		
		#region PropertyNames
		/// <summary>
		/// Entity property names assigned to each column's PropertyName; every value equals its
		/// ColumnNames counterpart.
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
            public const string LastTxPerDay = "LastTxPerDay";
            public const string Details = "Details";
            public const string AccountTransactionImageId = "AccountTransactionImageId";
            public const string SplitCount = "SplitCount";
            public const string Category = "Category";
            public const string CostCenter = "CostCenter";
            public const string Comment = "Comment";
            public const string StatementNumber = "StatementNumber";
            public const string CMFibuName = "CMFibuName";
            public const string CMPeriodeId = "CMPeriodeId";
            public const string CMBookingId = "CMBookingId";
		}
		#endregion	

        /// <summary>
        /// Exposes the base-class m_dataID; nothing in this class assigns it.
        /// </summary>
        public Guid DataID
        {
            get { return base.m_dataID; }
        }
        /// <summary>
        /// Always true, telling callers that this metadata serves more than one provider map, which
        /// fits the "SQLITE" and "esDefault" keys registered above.
        /// </summary>
        public bool MultiProviderMode
        {
            get { return true; }
        }	
		
		/// <summary>
		/// Returns the collection built by the constructor, so its order and count are those of the
		/// 33 esColumnMetadata entries added there.
		/// </summary>
		public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}	
		
	}
}
