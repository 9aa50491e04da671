/*
 * Describes the Beneficiary table to the EntitySpaces runtime: its 43 columns with ordinals, CLR
 * types, lengths, precision, nullability and primary key, plus one type map per provider along
 * with table and stored-procedure names. During type initialization two static field initializers
 * run in order, and each calls a registration method. Each method creates the shared dictionary
 * and the single instance if they are still null, stores a MapToMeta delegate under its provider
 * key, and calls that delegate once so the provider map is built and cached at once. After that,
 * Meta() hands out the shared instance, and GetProviderMetadata finds a provider key in the
 * dictionary and runs its delegate, which returns the cached map. The constructor and both type
 * maps take their string keys from ColumnNames and PropertyNames.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Marked Serializable, so the runtime serializer accepts instances; the column collection,
	/// data id and provider map dictionary used below are fields inherited from esMetadata.
	/// </summary>
	[Serializable]
	public class BeneficiaryMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// The shared instance, created by whichever registration method runs first under the type
		/// lock and returned by Meta(); it stays null until the static initializers near the end of
		/// the class have run.
		/// </summary>
		static private BeneficiaryMetadata meta;
		/// <summary>
		/// Maps a provider key to its delegate, and the two registration methods add exactly the
		/// keys "SQLITE" and "esDefault"; GetProviderMetadata reads it. Being static, it is shared
		/// by every instance.
		/// </summary>
		static protected Dictionary<string, MapToMeta> mapDelegates;

		/// <summary>
		/// Protected, so callers get the instance through Meta(); it builds the column list once,
		/// and the ordinals passed as the second constructor argument run 0 to 42 in the same order
		/// as the Add calls.
		/// </summary>
		protected BeneficiaryMetadata()
		{
			// Each instance gets its own collection, and the Columns property later hands out this
			// same object.
			m_columns = new esColumnMetadataCollection();
			// Reused for every column: each block must finish setting properties on c before the
			// next new esColumnMetadata replaces the reference.
			esColumnMetadata c;

                            
			// BeneficiaryID
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BeneficiaryID, 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BeneficiaryID;
			// BeneficiaryID is the only column flagged as primary key, and IsNullable is left
			// unset for it.
			c.IsInPrimaryKey = true;			
			m_columns.Add(c);
				
			// CategoryId
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.CategoryId, 1, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.CategoryId;
			// CategoryId shares the key's Guid type but, unlike the key, is flagged nullable.
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// PaymentType
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.PaymentType, 2, typeof(System.Int16), esSystemType.Int16);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.PaymentType;
			// Precision 5 matches Int16, whose maximum 32767 has five digits; PaymentType leaves
			// IsNullable unset, like the key.
			c.NumericPrecision = 5;
			m_columns.Add(c);
			
				
			// BenAccount
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BenAccount, 3, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BenAccount;
			// String columns carry CharacterMaxLength instead of precision; the 50 here recurs for
			// the four BenAddr columns and the four BankAddr columns.
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// BenAddr1
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BenAddr1, 4, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BenAddr1;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// BenAddr2
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BenAddr2, 5, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BenAddr2;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// BenAddr3
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BenAddr3, 6, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BenAddr3;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// BenAddr4
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BenAddr4, 7, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BenAddr4;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// BankAccount
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BankAccount, 8, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BankAccount;
			// BankAccount is narrower at 30 characters and BankBIC, next, at 12.
			c.CharacterMaxLength = 30;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// BankBIC
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BankBIC, 9, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BankBIC;
			c.CharacterMaxLength = 12;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// BankBC
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BankBC, 10, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BankBC;
			// Int32 columns use precision 10 because 2147483647, the Int32 maximum, has ten
			// digits; BankBC, Flag, MandatorId and both address-type columns follow this.
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// BankAddr1
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BankAddr1, 11, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BankAddr1;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// BankAddr2
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BankAddr2, 12, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BankAddr2;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// BankAddr3
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BankAddr3, 13, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BankAddr3;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// BankAddr4
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BankAddr4, 14, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BankAddr4;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// BankInstruction
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BankInstruction, 15, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BankInstruction;
			// BankInstruction has the widest limit in the table, 120 characters; every other
			// string column is at most 70.
			c.CharacterMaxLength = 120;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// Bookingtext
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.Bookingtext, 16, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.Bookingtext;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// ComReference
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.ComReference, 17, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.ComReference;
			c.CharacterMaxLength = 27;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// Abroad
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.Abroad, 18, typeof(System.Boolean), esSystemType.Boolean);
			// Abroad is Boolean with no length, precision or IsNullable; seven columns leave the
			// nullable flag unset: BeneficiaryID, PaymentType, Abroad, Currency, MandatorId,
			// BenAddressType and BankAddressType.
			c.PropertyName = BeneficiaryMetadata.PropertyNames.Abroad;
			m_columns.Add(c);
			
				
			// Currency
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.Currency, 19, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.Currency;
			// Currency is held to 3 characters and, unlike Country just below with its limit of 4,
			// is not flagged nullable.
			c.CharacterMaxLength = 3;		
			m_columns.Add(c);
			
				
			// Country
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.Country, 20, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.Country;
			c.CharacterMaxLength = 4;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// Flag
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.Flag, 21, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.Flag;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// LastDate
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.LastDate, 22, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.LastDate;
			// LastDate sets only nullability; DateTime columns get neither length nor precision
			// here.
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// FibuAccountNo
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.FibuAccountNo, 23, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.FibuAccountNo;
			c.CharacterMaxLength = 10;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// MandatorId
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.MandatorId, 24, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.MandatorId;
			// MandatorId, like the two address-type integers, is an Int32 column without
			// IsNullable, whereas BankBC and Flag are nullable.
			c.NumericPrecision = 10;			
			m_columns.Add(c);
			
				
			// BenName
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BenName, 25, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BenName;
			// From BenName at ordinal 25 through BenAddressType at 33, the types and limits run
			// 70, 70, 16, 16, 35, 70, 70, 2 and then an Int32; the Bank block at ordinals 34 to 42
			// repeats that same sequence.
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// BenStrtNm
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BenStrtNm, 26, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BenStrtNm;
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// BenBldgNb
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BenBldgNb, 27, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BenBldgNb;
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// BenPstCd
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BenPstCd, 28, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BenPstCd;
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// BenTwnNm
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BenTwnNm, 29, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BenTwnNm;
			c.CharacterMaxLength = 35;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// BenAdrLine1
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BenAdrLine1, 30, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BenAdrLine1;
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// BenAdrLine2
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BenAdrLine2, 31, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BenAdrLine2;
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// BenCtry
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BenCtry, 32, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BenCtry;
			// BenCtry allows only 2 characters, half the 4 allowed for Country at ordinal 20.
			c.CharacterMaxLength = 2;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// BenAddressType
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BenAddressType, 33, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BenAddressType;
			// BenAddressType, like BankAddressType at ordinal 42, is not flagged nullable.
			c.NumericPrecision = 10;			
			m_columns.Add(c);
			
				
			// BankName
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BankName, 34, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BankName;
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// BankStrtNm
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BankStrtNm, 35, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BankStrtNm;
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// BankBldgNb
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BankBldgNb, 36, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BankBldgNb;
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// BankPstCd
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BankPstCd, 37, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BankPstCd;
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// BankTwnNm
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BankTwnNm, 38, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BankTwnNm;
			c.CharacterMaxLength = 35;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// BankAdrLine1
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BankAdrLine1, 39, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BankAdrLine1;
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// BankAdrLine2
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BankAdrLine2, 40, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BankAdrLine2;
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// BankCtry
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BankCtry, 41, typeof(System.String), esSystemType.String);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BankCtry;
			c.CharacterMaxLength = 2;
			c.IsNullable = true;
			m_columns.Add(c);
			
				
			// BankAddressType
			c = new esColumnMetadata(BeneficiaryMetadata.ColumnNames.BankAddressType, 42, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = BeneficiaryMetadata.PropertyNames.BankAddressType;
			// The last column, at ordinal 42, brings the total to 43 entries; ColumnNames and
			// PropertyNames each declare a constant for every one of them.
			c.NumericPrecision = 10;			
			m_columns.Add(c);
			
		}
		
		/// <summary>
		/// Reading the static field triggers the static initializers first, so once type
		/// initialization has completed this returns the fully registered shared instance.
		/// </summary>
		static public BeneficiaryMetadata Meta()
		{
			return meta;
		}	
		
		
		#region MultiProviderMetadata
		
		/// <summary>
		/// Returns the data id held in the inherited m_dataID field; nothing in this class assigns
		/// it.
		/// </summary>
		public Guid DataID
		{
			get { return base.m_dataID; }
		}

        /// <summary>
        /// Constant true; this class supplies its maps per provider through GetProviderMetadata.
        /// </summary>
        public bool MultiProviderMode
		{
			get { return true; }
		}

        /// <summary>
        /// Exposes the collection filled by the constructor, so callers see the 43 columns in
        /// ordinal order, and changes made through it affect this instance.
        /// </summary>
        public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}
		
		/// <summary>
		/// Declared new, so it hides the base method; a call made through an esMetadata-typed
		/// reference binds to the base version instead of this one.
		/// </summary>
		new public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// Only "SQLITE" and "esDefault" are registered; for any other key the Dictionary
			// indexer throws KeyNotFoundException before the null check below is reached.
			MapToMeta mapMethod = mapDelegates[mapName];
			
			// The delegate receives the key it was stored under; for example
			// GetProviderMetadata("esDefault") runs esDefault("esDefault"), which finds the map
			// built at registration and returns it without rebuilding.
			if(mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}	
		
		#endregion
	
		#region SQLITE
		
		/// <summary>
		/// Runs once, from the _SQLITE initializer, as the first registration step; both static
		/// fields are still null at that point, so it creates them. It returns 0 only so it can
		/// initialize an int field.
		/// </summary>
		static private int RegisterDelegateSQLITE()
		{
			// Locks on the Type object so that the null checks and insertions of the two
			// registration methods run one at a time.
			lock (typeof(BeneficiaryMetadata))
			{
				// Lazy creation lets whichever registration runs first create the dictionary and
				// the other reuse it; without the check the second call would replace it and drop
				// the first key.
				if(BeneficiaryMetadata.mapDelegates == null)
				{
					BeneficiaryMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
			
				// The instance must exist before the delegate is bound below, because meta.SQLITE
				// needs a non-null target.
				if(BeneficiaryMetadata.meta == null)
				{
					BeneficiaryMetadata.meta = new BeneficiaryMetadata();
				}
				
				// The delegate is bound to the shared instance, so every later lookup builds or
				// reads that instance's provider map.
				MapToMeta mm = new MapToMeta(meta.SQLITE);
				// Dictionary.Add throws ArgumentException on a repeated key, so this must run only
				// once per name; type initialization runs it once.
				mapDelegates.Add("SQLITE", mm);
				// Invoked at once so the SQLite map is built and cached during initialization; the
				// returned map is discarded here.
				mm("SQLITE");
			}
			
			return 0;
		}			

		/// <summary>
		/// Builds the SQLite map on its first call and caches it in the inherited
		/// m_providerMetadataMaps; later calls go straight to the return.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			// The check uses mapName, but the store and the return below use the literal "SQLITE";
			// the two agree because this class invokes the delegate only with "SQLITE".
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				// This local meta shadows the static field of the same name, so the statements
				// below fill the new provider map, not the shared BeneficiaryMetadata instance.
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				// For SQLite both Guid columns map to nvarchar read as System.String, although the
				// column metadata declares System.Guid; the esDefault map keeps uniqueidentifier
				// with System.Guid.
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BeneficiaryID, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.CategoryId, new esTypeMap("nvarchar", "System.String"));
				// PaymentType, an Int16 column, maps here to SQLite integer read as System.Int32,
				// whereas esDefault uses smallint with System.Int16.
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.PaymentType, new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BenAccount, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BenAddr1, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BenAddr2, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BenAddr3, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BenAddr4, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankAccount, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankBIC, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankBC, new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankAddr1, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankAddr2, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankAddr3, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankAddr4, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankInstruction, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.Bookingtext, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.ComReference, new esTypeMap("nvarchar", "System.String"));
				// Abroad maps to boolean here and to bit in the esDefault map.
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.Abroad, new esTypeMap("boolean", "System.Boolean"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.Currency, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.Country, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.Flag, new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.LastDate, new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.FibuAccountNo, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.MandatorId, new esTypeMap("integer", "System.Int32"));
				// Maps are keyed by column name; the two address-type columns are added here after
				// MandatorId rather than at their ordinal positions, and all 43 columns still get
				// one entry each.
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BenAddressType, new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankAddressType, new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BenName, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BenStrtNm, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BenBldgNb, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BenPstCd, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BenTwnNm, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BenAdrLine1, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BenAdrLine2, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BenCtry, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankName, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankStrtNm, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankBldgNb, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankPstCd, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankTwnNm, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankAdrLine1, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankAdrLine2, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankCtry, new esTypeMap("nvarchar", "System.String"));

				
				
				// Source and Destination both name the Beneficiary table.
				meta.Source = "Beneficiary";
				meta.Destination = "Beneficiary";
				
				// The five stored-procedure names are the same in both provider maps.
				meta.spInsert = "proc_BeneficiaryInsert";				
				meta.spUpdate = "proc_BeneficiaryUpdate";		
				meta.spDelete = "proc_BeneficiaryDelete";
				meta.spLoadAll = "proc_BeneficiaryLoadAll";
				meta.spLoadByPrimaryKey = "proc_BeneficiaryLoadByPrimaryKey";
				
				// Cached under the literal key, which the ContainsKey check above finds on the
				// next call.
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			// Returns the cached entry, whether it was just built or built earlier.
			return this.m_providerMetadataMaps["SQLITE"];
		}

		#endregion
		
		#region esDefault
	
		/// <summary>
		/// Second registration step, run by the _esDefault initializer after _SQLITE, so here the
		/// dictionary and instance already exist and both null checks fall through before the
		/// "esDefault" delegate is added.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			lock (typeof(BeneficiaryMetadata))
			{
				if(BeneficiaryMetadata.mapDelegates == null)
				{
					BeneficiaryMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
			
				if(BeneficiaryMetadata.meta == null)
				{
					BeneficiaryMetadata.meta = new BeneficiaryMetadata();
				}
				
				MapToMeta mm = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mm);
				// Builds and caches the default map immediately, as the SQLite registration does
				// for its own map.
				mm("esDefault");
			}
			
			return 0;
		}			

		/// <summary>
		/// Same build-once cache as the SQLite method, keyed "esDefault", but with types that match
		/// the column metadata declared in the constructor.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				// Here the key and CategoryId keep the Guid type of their column metadata, stored
				// as uniqueidentifier.
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BeneficiaryID, new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.CategoryId, new esTypeMap("uniqueidentifier", "System.Guid"));
				// smallint with System.Int16 matches PaymentType's declared Int16 and its
				// precision of 5.
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.PaymentType, new esTypeMap("smallint", "System.Int16"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BenAccount, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BenAddr1, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BenAddr2, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BenAddr3, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BenAddr4, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankAccount, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankBIC, new esTypeMap("nvarchar", "System.String"));
				// Int32 columns map to int for this provider and to integer in the SQLite map.
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankBC, new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankAddr1, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankAddr2, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankAddr3, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankAddr4, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankInstruction, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.Bookingtext, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.ComReference, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.Abroad, new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.Currency, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.Country, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.Flag, new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.LastDate, new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.FibuAccountNo, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.MandatorId, new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BenAddressType, new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankAddressType, new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BenName, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BenStrtNm, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BenBldgNb, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BenPstCd, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BenTwnNm, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BenAdrLine1, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BenAdrLine2, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BenCtry, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankName, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankStrtNm, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankBldgNb, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankPstCd, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankTwnNm, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankAdrLine1, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankAdrLine2, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(BeneficiaryMetadata.ColumnNames.BankCtry, new esTypeMap("nvarchar", "System.String"));

				
				
				meta.Source = "Beneficiary";
				meta.Destination = "Beneficiary";
				
				meta.spInsert = "proc_BeneficiaryInsert";				
				meta.spUpdate = "proc_BeneficiaryUpdate";		
				meta.spDelete = "proc_BeneficiaryDelete";
				meta.spLoadAll = "proc_BeneficiaryLoadAll";
				meta.spLoadByPrimaryKey = "proc_BeneficiaryLoadByPrimaryKey";
				
				// Stored under the literal "esDefault", the same key the registration and
				// GetProviderMetadata use.
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			// Returns the cached default map on every call after the first.
			return this.m_providerMetadataMaps["esDefault"];
		}

		#endregion
		
		/// <summary>
		/// Static field initializers run in textual order, so this SQLite registration runs before
		/// the esDefault one on the next line; meta and mapDelegates have no initializer and are
		/// still null when it starts. The stored 0 is not read here.
		/// </summary>
		static private int _SQLITE = RegisterDelegateSQLITE();
		/// <summary>
		/// Swapping this line with the previous one would change only which registration creates
		/// the shared dictionary and instance, since each creates them when null.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();

		#region ColumnNames
		
		/// <summary>
		/// Database column names; each equals its PropertyNames counterpart, and they key both the
		/// column metadata and the provider type maps.
		/// </summary>
		public class ColumnNames
		{ 
			public const string BeneficiaryID = "BeneficiaryID";
			public const string CategoryId = "CategoryId";
			public const string PaymentType = "PaymentType";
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
			public const string Abroad = "Abroad";
			public const string Currency = "Currency";
			public const string Country = "Country";
			public const string Flag = "Flag";
			public const string LastDate = "LastDate";
			public const string FibuAccountNo = "FibuAccountNo";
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
		}
		
		#endregion
		
		#region PropertyNames
		
		/// <summary>
		/// Property names assigned to each column's PropertyName in the constructor; the strings
		/// match ColumnNames one for one, so renaming a constant on one side alone makes the two
		/// lists differ.
		/// </summary>
		public class PropertyNames
		{ 
			public const string BeneficiaryID = "BeneficiaryID";
			public const string CategoryId = "CategoryId";
			public const string PaymentType = "PaymentType";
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
			public const string Abroad = "Abroad";
			public const string Currency = "Currency";
			public const string Country = "Country";
			public const string Flag = "Flag";
			public const string LastDate = "LastDate";
			public const string FibuAccountNo = "FibuAccountNo";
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
		}
		
		#endregion
	}
}
