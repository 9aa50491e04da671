/*
 * Describes how the StandingOrder table maps to entity properties and to two database providers,
 * for the EntitySpaces runtime. One shared StandingOrderMetadata instance is built the first time
 * the class is touched: the two static registration fields run in turn, each makes sure the
 * delegate dictionary and the singleton exist, adds one named delegate and calls it at once to
 * build and cache that provider's type map. Afterwards Meta() returns the singleton, Columns lists
 * the 54 column descriptions, and GetProviderMetadata(name) looks up the registered delegate and
 * returns the cached map for "esDefault" or "SQLITE".
 */
using System;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Holds only metadata and no row data; the constructor fills the column list, and the static
	/// registration methods fill the per-provider maps on the same instance.
	/// </summary>
	[Serializable]
	public class StandingOrderMetadata : esMetadata, IMetadata
	{
		#region Delegates and Events

        // Delegate functions
		static private int _esDefault = RegisterDelegateesDefault();
		/// <summary>
		/// Runs second and finds the dictionary and singleton already set, so it only adds and
		/// builds the "SQLITE" map.
		/// </summary>
		static private int _SQLITE = RegisterDelegateSQLITE();
		#endregion

		#region Constructor

		/// <summary>
		/// Protected, so the usual way to get an instance is Meta(), which returns the one built
		/// during static registration.
		/// </summary>
		protected StandingOrderMetadata()
		{
			// Each column gets a zero-based ordinal in the order it is added, 0 for Id up to 53
			// for QRCode; the ordinals and the add order match, so inserting a column means
			// renumbering every later one.
			m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

			// The database column is named "Id" but the entity property is StandingOrderId, the
			// only column whose two names differ; the provider type maps below are keyed by this
			// property name.
			c = new esColumnMetadata(ColumnNames.Id, 0, typeof(Guid), esSystemType.Guid);
			c.PropertyName = PropertyNames.StandingOrderId;
			c.IsInPrimaryKey = true;
			m_columns.Add(c);

			// Columns with no IsNullable setting, such as this one and the date and Guid columns,
			// are left as not nullable.
			c = new esColumnMetadata(ColumnNames.Active, 1, typeof(bool), esSystemType.Boolean);
			c.PropertyName = PropertyNames.Active;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.Description, 2, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.Description;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.LastPer, 3, typeof(DateTime), esSystemType.DateTime);
			c.PropertyName = PropertyNames.LastPer;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.NextPer, 4, typeof(DateTime), esSystemType.DateTime);
			c.PropertyName = PropertyNames.NextPer;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.Period, 5, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.Period;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.Ultimo, 6, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.Ultimo;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.FirstTime, 7, typeof(DateTime), esSystemType.DateTime);
			c.PropertyName = PropertyNames.FirstTime;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.LastTime, 8, typeof(DateTime), esSystemType.DateTime);
			c.PropertyName = PropertyNames.LastTime;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.AccountId, 9, typeof(Guid), esSystemType.Guid);
			c.PropertyName = PropertyNames.AccountId;
			m_columns.Add(c);

			// Declared as Int16 with precision 5, while the SQLITE map reads it as a 32-bit
			// integer.
			c = new esColumnMetadata(ColumnNames.StandingOrderType, 10, typeof(short), esSystemType.Int16);
			c.PropertyName = PropertyNames.StandingOrderType;
			c.NumericPrecision = 5;
			m_columns.Add(c);

			// Precision 16 with scale 2 allows 14 digits before the decimal point, so the largest
			// value is 99999999999999.99.
			c = new esColumnMetadata(ColumnNames.Amount, 11, typeof(decimal), esSystemType.Decimal);
			c.PropertyName = PropertyNames.Amount;
			c.NumericPrecision = 16;
			c.NumericScale = 2;
			m_columns.Add(c);

			// The beneficiary and bank text columns that follow are nullable strings with a
			// maximum length each, which the runtime can use when it sizes parameters.
			c = new esColumnMetadata(ColumnNames.BenAccount, 12, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.BenAccount;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BenAddr1, 13, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.BenAddr1;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BenAddr2, 14, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.BenAddr2;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BenAddr3, 15, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.BenAddr3;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BenAddr4, 16, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.BenAddr4;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankAccount, 17, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.BankAccount;
			c.CharacterMaxLength = 30;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankBIC, 18, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.BankBIC;
			c.CharacterMaxLength = 12;
			c.IsNullable = true;
			m_columns.Add(c);

			// An integer column rather than text; precision 10 is the digit count of a 32-bit int.
			c = new esColumnMetadata(ColumnNames.BankBC, 19, typeof(int), esSystemType.Int32);
			c.PropertyName = PropertyNames.BankBC;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankAddr1, 20, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.BankAddr1;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankAddr2, 21, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.BankAddr2;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankAddr3, 22, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.BankAddr3;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankAddr4, 23, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.BankAddr4;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankInstruction, 24, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.BankInstruction;
			c.CharacterMaxLength = 120;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.Bookingtext, 25, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.Bookingtext;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.ComReference, 26, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.ComReference;
			c.CharacterMaxLength = 27;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.Message, 27, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.Message;
			c.CharacterMaxLength = 200;
			c.IsNullable = true;
			m_columns.Add(c);

			// Booleans here and at UpdateFibu are not nullable, so rows always carry a true or
			// false value.
			c = new esColumnMetadata(ColumnNames.Abroad, 28, typeof(bool), esSystemType.Boolean);
			c.PropertyName = PropertyNames.Abroad;
			m_columns.Add(c);

			// Currency is not nullable and limited to 3 characters, unlike Country just below,
			// which may be null.
			c = new esColumnMetadata(ColumnNames.Currency, 29, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.Currency;
			c.CharacterMaxLength = 3;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.Country, 30, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.Country;
			c.CharacterMaxLength = 4;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.Flag, 31, typeof(int), esSystemType.Int32);
			c.PropertyName = PropertyNames.Flag;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);

			// MandatorId, BenAddressType and BankAddressType are the not-nullable integer columns;
			// Flag and BankBC may be null.
			c = new esColumnMetadata(ColumnNames.MandatorId, 32, typeof(int), esSystemType.Int32);
			c.PropertyName = PropertyNames.MandatorId;
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BenName, 33, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.BenName;
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BenStrtNm, 34, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.BenStrtNm;
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BenBldgNb, 35, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.BenBldgNb;
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BenPstCd, 36, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.BenPstCd;
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BenTwnNm, 37, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.BenTwnNm;
			c.CharacterMaxLength = 35;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BenAdrLine1, 38, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.BenAdrLine1;
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BenAdrLine2, 39, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.BenAdrLine2;
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BenCtry, 40, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.BenCtry;
			c.CharacterMaxLength = 2;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BenAddressType, 41, typeof(int), esSystemType.Int32);
			c.PropertyName = PropertyNames.BenAddressType;
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankName, 42, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.BankName;
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankStrtNm, 43, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.BankStrtNm;
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankBldgNb, 44, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.BankBldgNb;
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankPstCd, 45, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.BankPstCd;
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankTwnNm, 46, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.BankTwnNm;
			c.CharacterMaxLength = 35;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankAdrLine1, 47, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.BankAdrLine1;
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankAdrLine2, 48, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.BankAdrLine2;
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankCtry, 49, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.BankCtry;
			c.CharacterMaxLength = 2;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankAddressType, 50, typeof(int), esSystemType.Int32);
			c.PropertyName = PropertyNames.BankAddressType;
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.UpdateFibu, 51, typeof(bool), esSystemType.Boolean);
			c.PropertyName = PropertyNames.UpdateFibu;
			m_columns.Add(c);

			// The longest bounded text column, up to 2000 characters.
			c = new esColumnMetadata(ColumnNames.FibuData, 52, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.FibuData;
			c.CharacterMaxLength = 2000;
			c.IsNullable = true;
			m_columns.Add(c);

			// Has no length limit set; its default is given as the text "null" and the column is
			// nullable.
			c = new esColumnMetadata(ColumnNames.QRCode, 53, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.QRCode;
			c.HasDefault = true;
			c.Default = "null";
			c.IsNullable = true;
			m_columns.Add(c);
		}
		#endregion

		/// <summary>
		/// Returns the singleton set up by the static registration methods, so it is already
		/// populated by the time any caller can reach this method.
		/// </summary>
		static public StandingOrderMetadata Meta()
		{
			return meta;
		}	
		
		/// <summary>
		/// Exposes the identifier kept in the base class; this class never sets it.
		/// </summary>
		public Guid DataID
		{
			get { return base.m_dataID; }
		}

        /// <summary>
        /// Always true, which tells the runtime that more than one provider map exists and must be
        /// picked by name through GetProviderMetadata.
        /// </summary>
        public bool MultiProviderMode
		{
			get { return true; }
		}
		
		/// <summary>
		/// The same collection filled in the constructor; callers share it rather than receiving a
		/// copy.
		/// </summary>
		public esColumnMetadataCollection Columns
        {
		    get	{ return base.m_columns; }
        }
		
		#region ColumnNames

		/// <summary>
		/// Database column names used when building esColumnMetadata; equal to the property names
		/// except Id.
		/// </summary>
		public class ColumnNames
		{ 
			public const string Id = "Id";
			public const string Active = "Active";
			public const string Description = "Description";
			public const string LastPer = "LastPer";
			public const string NextPer = "NextPer";
			public const string Period = "Period";
			public const string Ultimo = "Ultimo";
			public const string FirstTime = "FirstTime";
			public const string LastTime = "LastTime";
			public const string AccountId = "AccountId";
			public const string StandingOrderType = "StandingOrderType";
			public const string Amount = "Amount";
			public const string BenAccount = "BenAccount";
			public const string BenAddr1 = "BenAddr1";
			public const string BenAddr2 = "BenAddr2";
			public const string BenAddr3 = "BenAddr3";
			public const string BenAddr4 = "BenAddr4";
			public const string BankAccount = "BankAccount";
			public const string BankBIC = "BankBIC";
			public const string BankBC = "BankBC";
			public const string BankAddr1 = "BankAddr1";
			public const string BankAddr2 = "BankAddr2";
			public const string BankAddr3 = "BankAddr3";
			public const string BankAddr4 = "BankAddr4";
			public const string BankInstruction = "BankInstruction";
			public const string Bookingtext = "Bookingtext";
			public const string ComReference = "ComReference";
			public const string Message = "Message";
			public const string Abroad = "Abroad";
			public const string Currency = "Currency";
			public const string Country = "Country";
			public const string Flag = "Flag";
			public const string MandatorId = "MandatorId";
			public const string BenName = "BenName";
			public const string BenStrtNm = "BenStrtNm";
			public const string BenBldgNb = "BenBldgNb";
			public const string BenPstCd = "BenPstCd";
			public const string BenTwnNm = "BenTwnNm";
			public const string BenAdrLine1 = "BenAdrLine1";
			public const string BenAdrLine2 = "BenAdrLine2";
			public const string BenCtry = "BenCtry";
			public const string BenAddressType = "BenAddressType";
			public const string BankName = "BankName";
			public const string BankStrtNm = "BankStrtNm";
			public const string BankBldgNb = "BankBldgNb";
			public const string BankPstCd = "BankPstCd";
			public const string BankTwnNm = "BankTwnNm";
			public const string BankAdrLine1 = "BankAdrLine1";
			public const string BankAdrLine2 = "BankAdrLine2";
			public const string BankCtry = "BankCtry";
			public const string BankAddressType = "BankAddressType";
			public const string UpdateFibu = "UpdateFibu";
			public const string FibuData = "FibuData";
			public const string QRCode = "QRCode";
		}
		#endregion	

        #region PropertyNames
		
		/// <summary>
		/// Entity property names; the type maps and column PropertyName values use these, so a
		/// rename must be made in both the column setup and each provider map.
		/// </summary>
		public class PropertyNames
		{ 
			public const string StandingOrderId = "StandingOrderId";
			public const string Active = "Active";
			public const string Description = "Description";
			public const string LastPer = "LastPer";
			public const string NextPer = "NextPer";
			public const string Period = "Period";
			public const string Ultimo = "Ultimo";
			public const string FirstTime = "FirstTime";
			public const string LastTime = "LastTime";
			public const string AccountId = "AccountId";
			public const string StandingOrderType = "StandingOrderType";
			public const string Amount = "Amount";
			public const string BenAccount = "BenAccount";
			public const string BenAddr1 = "BenAddr1";
			public const string BenAddr2 = "BenAddr2";
			public const string BenAddr3 = "BenAddr3";
			public const string BenAddr4 = "BenAddr4";
			public const string BankAccount = "BankAccount";
			public const string BankBIC = "BankBIC";
			public const string BankBC = "BankBC";
			public const string BankAddr1 = "BankAddr1";
			public const string BankAddr2 = "BankAddr2";
			public const string BankAddr3 = "BankAddr3";
			public const string BankAddr4 = "BankAddr4";
			public const string BankInstruction = "BankInstruction";
			public const string Bookingtext = "Bookingtext";
			public const string ComReference = "ComReference";
			public const string Message = "Message";
			public const string Abroad = "Abroad";
			public const string Currency = "Currency";
			public const string Country = "Country";
			public const string Flag = "Flag";
			public const string MandatorId = "MandatorId";
			public const string BenName = "BenName";
			public const string BenStrtNm = "BenStrtNm";
			public const string BenBldgNb = "BenBldgNb";
			public const string BenPstCd = "BenPstCd";
			public const string BenTwnNm = "BenTwnNm";
			public const string BenAdrLine1 = "BenAdrLine1";
			public const string BenAdrLine2 = "BenAdrLine2";
			public const string BenCtry = "BenCtry";
			public const string BenAddressType = "BenAddressType";
			public const string BankName = "BankName";
			public const string BankStrtNm = "BankStrtNm";
			public const string BankBldgNb = "BankBldgNb";
			public const string BankPstCd = "BankPstCd";
			public const string BankTwnNm = "BankTwnNm";
			public const string BankAdrLine1 = "BankAdrLine1";
			public const string BankAdrLine2 = "BankAdrLine2";
			public const string BankCtry = "BankCtry";
			public const string BankAddressType = "BankAddressType";
			public const string UpdateFibu = "UpdateFibu";
			public const string FibuData = "FibuData";
			public const string QRCode = "QRCode";
		}
		#endregion	
		
		#region Properties
		
		/// <summary>
		/// Maps a provider name such as "esDefault" or "SQLITE" to its cached type map by calling
		/// the delegate registered for that name.
		/// </summary>
		public  esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// The dictionary indexer throws KeyNotFoundException for a name that was never
			// registered, so only the two registered names reach the null test.
			MapToMeta mapDelegate = mapDelegates[mapName];

			// Calling the delegate returns the map already cached in m_providerMetadataMaps; it is
			// rebuilt only if that entry is missing.
			if (mapDelegate != null)
				return mapDelegate(mapName);
			else
				return null;
		}
		#endregion
		
		#region MAP esDefault
        
		/// <summary>
		/// Maps to StandingOrder
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(StandingOrderMetadata))
			{
                // Both registration methods make this check, so whichever runs first creates the
                // dictionary and the other reuses it.
                if(StandingOrderMetadata.mapDelegates == null)
                {
                    StandingOrderMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }
				
				// Ensures the two registrations attach their delegates to the same instance, so
				// both maps end up in one m_providerMetadataMaps.
				if (meta == null)
				{
					meta = new StandingOrderMetadata();
				}
				
				// The delegate is bound to this singleton, so later calls through the dictionary
				// always build into and read from it.
				MapToMeta mapDelegate = new MapToMeta(meta.esDefault);
				// Dictionary.Add throws on a duplicate key, so this registration may run only once
				// per process, which the static initializer guarantees.
				mapDelegates.Add("esDefault", mapDelegate);
				// Invoked right away so the map is built during type initialization instead of on
				// the first query.
				mapDelegate("esDefault");
			}
			// The return value is stored only in _esDefault and has no other use.
			return 0;
		}		
		
		/// <summary>
		/// Builds the map for the default provider on first call and caches it; later calls skip
		/// building and return the cached object.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// The test uses the name passed in, while the store and return use the literal
			// "esDefault"; the registration passes "esDefault", so both agree.
			if (!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


				// Each entry pairs a property name with the database type name and the CLR type
				// the runtime converts to; here the Guid key is a uniqueidentifier.
				meta.AddTypeMap("StandingOrderId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("Active", new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("LastPer", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("NextPer", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("Period", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Ultimo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("FirstTime", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("LastTime", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("AccountId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("StandingOrderType", new esTypeMap("smallint", "System.Int16"));
				// The database type is decimal; precision and scale come from the column metadata,
				// not from this entry.
				meta.AddTypeMap("Amount", new esTypeMap("decimal", "System.Decimal"));
				meta.AddTypeMap("BenAccount", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAddr1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAddr2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAddr3", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAddr4", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAccount", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankBIC", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankBC", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("BankAddr1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAddr2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAddr3", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAddr4", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankInstruction", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Bookingtext", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ComReference", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Message", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Abroad", new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("Currency", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Country", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Flag", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("MandatorId", new esTypeMap("int", "System.Int32"));
				// Entries are looked up by property name, so BenAddressType and BankAddressType
				// can be added here before the beneficiary name fields.
				meta.AddTypeMap("BenAddressType", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("BankAddressType", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("BenName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenStrtNm", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenBldgNb", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenPstCd", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenTwnNm", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAdrLine1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAdrLine2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenCtry", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankStrtNm", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankBldgNb", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankPstCd", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankTwnNm", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAdrLine1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAdrLine2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankCtry", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("UpdateFibu", new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("FibuData", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("QRCode", new esTypeMap("nvarchar", "System.String"));			


				// Source is the table read from and Destination the table written to; both name
				// the same table.
				meta.Source = "StandingOrder";
				meta.Destination = "StandingOrder";
				
				// The stored procedures named here are the same for both provider maps.
				meta.spInsert = "proc_StandingOrderInsert";				
				meta.spUpdate = "proc_StandingOrderUpdate";		
				meta.spDelete = "proc_StandingOrderDelete";
				meta.spLoadAll = "proc_StandingOrderLoadAll";
				meta.spLoadByPrimaryKey = "proc_StandingOrderLoadByPrimaryKey";
				
				

				// Cached under the provider name so GetProviderMetadata and later calls return
				// this same instance.
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			// Reads back the cached entry whether it was just built or already there.
			return this.m_providerMetadataMaps["esDefault"];
		}
		#endregion
		
		#region MAP SQLITE
        
		/// <summary>
		/// Maps to StandingOrder
		/// </summary>
		private static int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(StandingOrderMetadata))
			{
                // Normally finds the dictionary already created by RegisterDelegateesDefault,
                // because that field's initializer runs first.
                if(StandingOrderMetadata.mapDelegates == null)
                {
                    StandingOrderMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }
				
				// Normally finds meta already set, so the SQLITE delegate binds to the same
				// instance as the default one.
				if (meta == null)
				{
					meta = new StandingOrderMetadata();
				}
				
				// Same pattern as the default registration: bind to the singleton, add under
				// "SQLITE", then build the map at once.
				MapToMeta mapDelegate = new MapToMeta(meta.SQLITE);
				// Throws on a second "SQLITE" entry, so this must not be called again after type
				// initialization.
				mapDelegates.Add("SQLITE", mapDelegate);
				mapDelegate("SQLITE");
			}
			// The value only fills _SQLITE.
			return 0;
		}		
		
		/// <summary>
		/// Builds the SQLITE map on first call and caches it; the column list is shared with the
		/// default map, and only the type entries differ.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if (!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


				// Here the Guid keys StandingOrderId and AccountId map to nvarchar and
				// System.String, not to a Guid type.
				meta.AddTypeMap("StandingOrderId", new esTypeMap("nvarchar", "System.String"));
				// Booleans use the database type name "boolean" here instead of "bit".
				meta.AddTypeMap("Active", new esTypeMap("boolean", "System.Boolean"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("LastPer", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("NextPer", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("Period", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Ultimo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("FirstTime", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("LastTime", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("AccountId", new esTypeMap("nvarchar", "System.String"));
				// StandingOrderType is read as a 32-bit integer here, though the column metadata
				// declares Int16.
				meta.AddTypeMap("StandingOrderType", new esTypeMap("integer", "System.Int32"));
				// Amount uses "numeric" as the database type, still converted to System.Decimal.
				meta.AddTypeMap("Amount", new esTypeMap("numeric", "System.Decimal"));
				meta.AddTypeMap("BenAccount", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAddr1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAddr2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAddr3", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAddr4", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAccount", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankBIC", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankBC", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("BankAddr1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAddr2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAddr3", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAddr4", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankInstruction", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Bookingtext", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ComReference", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Message", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Abroad", new esTypeMap("boolean", "System.Boolean"));
				meta.AddTypeMap("Currency", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Country", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Flag", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("MandatorId", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("BenName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenStrtNm", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenBldgNb", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenPstCd", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenTwnNm", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAdrLine1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAdrLine2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenCtry", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAddressType", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("BankName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankStrtNm", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankBldgNb", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankPstCd", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankTwnNm", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAdrLine1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAdrLine2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankCtry", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAddressType", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("UpdateFibu", new esTypeMap("boolean", "System.Boolean"));
				meta.AddTypeMap("FibuData", new esTypeMap("nvarchar", "System.String"));
				// QRCode is the last of the 54 entries, which matches the column count set up in
				// the constructor.
				meta.AddTypeMap("QRCode", new esTypeMap("nvarchar", "System.String"));			


				meta.Source = "StandingOrder";
				meta.Destination = "StandingOrder";
				
				meta.spInsert = "proc_StandingOrderInsert";				
				meta.spUpdate = "proc_StandingOrderUpdate";		
				meta.spDelete = "proc_StandingOrderDelete";
				meta.spLoadAll = "proc_StandingOrderLoadAll";
				meta.spLoadByPrimaryKey = "proc_StandingOrderLoadByPrimaryKey";
				
				

				// Stored under "SQLITE", the same name used to register the delegate and to test
				// the cache.
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}
		#endregion
		
		/// <summary>
		/// Has no initializer, so it keeps the value set by the earlier static registration calls;
		/// an initializer here would run after them and overwrite it.
		/// </summary>
		static private StandingOrderMetadata meta;
		/// <summary>
		/// Shared by both registration methods and read by GetProviderMetadata; like meta, it has
		/// no initializer, so the entries added during registration are kept.
		/// </summary>
		static protected Dictionary<string, MapToMeta> mapDelegates;
	}
}
