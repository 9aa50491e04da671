/*
 * Describes the PaymentListItem table to the EntitySpaces framework. It lists 48 columns with
 * their .NET types, lengths, precision and nullability, plus two provider maps, named SQLITE and
 * esDefault, which pair each column with a database type and name the table and the stored
 * procedures. Two static field initializers run during type initialization. The first creates the
 * shared singleton and the delegate dictionary; each then registers a map delegate under its name
 * and calls it once, so its map is built before any lookup. Callers get the singleton through
 * Meta() and ask it for a provider map by name through GetProviderMetadata, which invokes the
 * registered delegate; the delegate returns the map cached in the inherited
 * m_providerMetadataMaps.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Inherits the column collection and the provider map cache from esMetadata. The constructor
	/// is protected, so the only instance is the one the registration methods create.
	/// </summary>
	[Serializable]
	public class PaymentListItemMetadata : esMetadata, IMetadata
	{
		#region Delegates
		/// <summary>
		/// Static initializers run in textual order, so this SQLITE registration runs first and
		/// creates meta and mapDelegates. The stored int is always 0 and serves only to get the
		/// method run during type initialization.
		/// </summary>
		static int _SQLITE = RegisterDelegateSQLITE();
		/// <summary>
		/// Runs second: it finds meta and mapDelegates already set and only adds the esDefault
		/// entry and its map to them.
		/// </summary>
		static int _esDefault = RegisterDelegateesDefault();
		#endregion
		
		/// <summary>
		/// Reads a static field, so type initialization, and with it both registrations, has
		/// completed before this returns; the singleton is therefore already built.
		/// </summary>
		static public PaymentListItemMetadata Meta()
		{
			return meta;
		}	
		
		/// <summary>
		/// Passes through the identifier held by the esMetadata base; nothing in this class assigns
		/// it.
		/// </summary>
		public Guid DataID { get { return base.m_dataID; } }
		/// <summary>
		/// Fixed at true; the class carries two provider maps, selected by name through
		/// GetProviderMetadata.
		/// </summary>
		public bool MultiProviderMode { get { return true; } }
        /// <summary>
        /// Returns the collection the constructor fills, in ordinal order 0 to 47.
        /// </summary>
        public esColumnMetadataCollection Columns	{ get { return base.m_columns; } }
		
		#region ColumnNames
		/// <summary>
		/// Database column names, one constant per column the constructor defines, for use instead
		/// of string literals. Every value here equals its PropertyNames counterpart.
		/// </summary>
		public class ColumnNames
		{ 
			public const string PaymentListItemId = "PaymentListItemId";
			public const string PaymentListId = "PaymentListId";
			public const string AccountId = "AccountId";
			public const string CategoryId = "CategoryId";
			public const string PaymentType = "PaymentType";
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
			public const string CMFibuSoll = "CMFibuSoll";
			public const string CMFibuHaben = "CMFibuHaben";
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
			public const string QRCode = "QRCode";
			public const string QRManuallyCreated = "QRManuallyCreated";
		}
		#endregion
	
		#region PropertyNames
		/// <summary>
		/// Entity property names. The constructor sets each column's PropertyName to the same
		/// string as its column name, so renaming one means changing this class, ColumnNames and
		/// the constructor together.
		/// </summary>
		public class PropertyNames
		{ 
			public const string PaymentListItemId = "PaymentListItemId";
			public const string PaymentListId = "PaymentListId";
			public const string AccountId = "AccountId";
			public const string CategoryId = "CategoryId";
			public const string PaymentType = "PaymentType";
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
			public const string CMFibuSoll = "CMFibuSoll";
			public const string CMFibuHaben = "CMFibuHaben";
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
			public const string QRCode = "QRCode";
			public const string QRManuallyCreated = "QRManuallyCreated";
		}
		#endregion
		
        /// <summary>
        /// Looks up the delegate registered for mapName and invokes it with that same name, so the
        /// result comes from the cache built at registration. The registered names are "SQLITE" and
        /// "esDefault". Matching is case-sensitive, because the dictionary uses the default string
        /// comparer.
        /// </summary>
        public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
		   // The dictionary is filled only during type initialization, so by the time an instance
		   // exists, both entries are present.
		   MapToMeta mapMethod = mapDelegates[mapName];
	        
		   if (mapMethod != null)
			  return mapMethod(mapName);
		   else
			  return null;
	    }
		
		#region MAP SQLITE
        
		/// <summary>
		/// Registers and warms the SQLITE map. It holds a lock on the type object while it creates
		/// the shared dictionary and singleton if they are absent, so that each is created once.
		/// </summary>
		static private int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(PaymentListItemMetadata))
			{
                // Null on the first registration. The second registration finds it set and reuses
                // it, so both delegates land in one dictionary.
                if(PaymentListItemMetadata.mapDelegates == null)
                {
                    PaymentListItemMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }
                
                if(PaymentListItemMetadata.meta == null)
                {
                    // The protected constructor builds the full column list here; on the normal
                    // initialization order, this is where the singleton comes into being.
                    PaymentListItemMetadata.meta = new PaymentListItemMetadata();
                }

				// The delegate binds to the singleton instance, so the map it builds goes into
				// that instance's inherited m_providerMetadataMaps.
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				// Dictionary.Add throws on a duplicate key, so this may run only once for the name
				// "SQLITE".
				mapDelegates.Add("SQLITE", mapMethod);
				// Calling the delegate once builds and caches the map now, so later
				// GetProviderMetadata calls only read the cache.
				mapMethod("SQLITE");
			}
			
			return 0;				
		}
		
		/// <summary>
		/// Builds the SQLITE map on its first call and caches it; later calls return the same
		/// object. The check uses mapName, while the store and the return use the literal "SQLITE".
		/// These agree because this method is reached only through the delegate registered and
		/// called with that name.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(String mapName)
		{
	        if (!m_providerMetadataMaps.ContainsKey(mapName))
			{
				// This local shadows the static singleton field of the same name; inside this
				// block, meta is the new provider map, not the singleton.
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
                
						// In this map the four identifier columns are text (nvarchar to
						// System.String), while the column metadata and the esDefault map treat
						// them as System.Guid.
						meta.AddTypeMap("PaymentListItemId", new esTypeMap("nvarchar", "System.String"));
						meta.AddTypeMap("PaymentListId", new esTypeMap("nvarchar", "System.String"));
						meta.AddTypeMap("AccountId", new esTypeMap("nvarchar", "System.String"));
						meta.AddTypeMap("CategoryId", new esTypeMap("nvarchar", "System.String"));
						// PaymentType maps to integer and System.Int32 here, against smallint and
						// System.Int16 in the esDefault map and the column metadata.
						meta.AddTypeMap("PaymentType", new esTypeMap("integer", "System.Int32"));
						// The numeric database type delivers System.Decimal, the same .NET type
						// the esDefault map gives Amount.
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
						// The boolean database type carries the Abroad flag as System.Boolean.
						meta.AddTypeMap("Abroad", new esTypeMap("boolean", "System.Boolean"));
						meta.AddTypeMap("Currency", new esTypeMap("nvarchar", "System.String"));
						meta.AddTypeMap("Country", new esTypeMap("nvarchar", "System.String"));
						meta.AddTypeMap("Flag", new esTypeMap("integer", "System.Int32"));
						meta.AddTypeMap("CMFibuSoll", new esTypeMap("nvarchar", "System.String"));
						meta.AddTypeMap("CMFibuHaben", new esTypeMap("nvarchar", "System.String"));
						// Type maps are keyed by column name, so listing the two address-type
						// columns before BenName, out of ordinal order, has no effect on lookups.
						meta.AddTypeMap("BenAddressType", new esTypeMap("integer", "System.Int32"));
						meta.AddTypeMap("BankAddressType", new esTypeMap("integer", "System.Int32"));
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
						meta.AddTypeMap("QRCode", new esTypeMap("nvarchar", "System.String"));
						meta.AddTypeMap("QRManuallyCreated", new esTypeMap("integer", "System.Int32"));
				
                // Source and Destination name the same table, so reads and writes for this entity
                // go to one table.
                meta.Source = "PaymentListItem";
                meta.Destination = "PaymentListItem";
                
						// Stored procedure names for insert, update, delete, load-all and
						// load-by-key; the esDefault map uses the same five names.
						meta.spInsert = "proc_PaymentListItemInsert";				
						meta.spUpdate = "proc_PaymentListItemUpdate";		
						meta.spDelete = "proc_PaymentListItemDelete";
						meta.spLoadAll = "proc_PaymentListItemLoadAll";
						meta.spLoadByPrimaryKey = "proc_PaymentListItemLoadByPrimaryKey";
						
                
				// Cached under the provider name, so the containment check above finds it on the
				// next call and the map is built only once.
				m_providerMetadataMaps["SQLITE"] = meta;
			}
			
			return m_providerMetadataMaps["SQLITE"];
		}
		
		#endregion
		
		#region MAP esDefault
        
		/// <summary>
		/// Follows the same sequence as RegisterDelegateSQLITE, for the name "esDefault". Running
		/// second, it normally finds mapDelegates and meta already created and only adds its own
		/// entry.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(PaymentListItemMetadata))
			{
                if(PaymentListItemMetadata.mapDelegates == null)
                {
                    PaymentListItemMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }
                
                if(PaymentListItemMetadata.meta == null)
                {
                    PaymentListItemMetadata.meta = new PaymentListItemMetadata();
                }

				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				// A second registration of "esDefault" would throw from Add, just as for "SQLITE".
				mapDelegates.Add("esDefault", mapMethod);
				// Builds the esDefault map immediately, so both maps exist once type
				// initialization ends.
				mapMethod("esDefault");
			}
			
			return 0;				
		}
		
		/// <summary>
		/// Builds and caches the esDefault map with the same check-then-store pattern as the SQLITE
		/// method. Its .NET types line up with the constructor's column metadata.
		/// </summary>
		private esProviderSpecificMetadata esDefault(String mapName)
		{
	        if (!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
                
						// The identifier columns map to uniqueidentifier and System.Guid, matching
						// the Guid column metadata.
						meta.AddTypeMap("PaymentListItemId", new esTypeMap("uniqueidentifier", "System.Guid"));
						meta.AddTypeMap("PaymentListId", new esTypeMap("uniqueidentifier", "System.Guid"));
						meta.AddTypeMap("AccountId", new esTypeMap("uniqueidentifier", "System.Guid"));
						meta.AddTypeMap("CategoryId", new esTypeMap("uniqueidentifier", "System.Guid"));
						// smallint to System.Int16, matching PaymentType's Int16 metadata and its
						// precision of 5.
						meta.AddTypeMap("PaymentType", new esTypeMap("smallint", "System.Int16"));
						// decimal here against numeric in the SQLITE map; both deliver
						// System.Decimal.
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
						// bit carries the Abroad flag as System.Boolean.
						meta.AddTypeMap("Abroad", new esTypeMap("bit", "System.Boolean"));
						meta.AddTypeMap("Currency", new esTypeMap("nvarchar", "System.String"));
						meta.AddTypeMap("Country", new esTypeMap("nvarchar", "System.String"));
						meta.AddTypeMap("Flag", new esTypeMap("int", "System.Int32"));
						meta.AddTypeMap("CMFibuSoll", new esTypeMap("nvarchar", "System.String"));
						meta.AddTypeMap("CMFibuHaben", new esTypeMap("nvarchar", "System.String"));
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
						meta.AddTypeMap("QRCode", new esTypeMap("nvarchar", "System.String"));
						meta.AddTypeMap("QRManuallyCreated", new esTypeMap("int", "System.Int32"));
				
				
				
                // Same table name as the SQLITE map; only the column types differ between the two
                // maps.
                meta.Source = "PaymentListItem";
                meta.Destination = "PaymentListItem";
                
						meta.spInsert = "proc_PaymentListItemInsert";				
						meta.spUpdate = "proc_PaymentListItemUpdate";		
						meta.spDelete = "proc_PaymentListItemDelete";
						meta.spLoadAll = "proc_PaymentListItemLoadAll";
						meta.spLoadByPrimaryKey = "proc_PaymentListItemLoadByPrimaryKey";
						
                
				// Stored under the literal "esDefault", which matches mapName because the delegate
				// is registered and called with that name.
				m_providerMetadataMaps["esDefault"] = meta;
			}
			
			return m_providerMetadataMaps["esDefault"];
		}
		
		#endregion
		
		/// <summary>
		/// Assigned only by the registration methods. Neither this field nor mapDelegates has an
		/// initializer. An initializer here would run after the two registrations above, in textual
		/// order, and overwrite what they created.
		/// </summary>
		static private PaymentListItemMetadata meta;
		/// <summary>
		/// Maps each provider name to the method that builds its map; it is filled only during type
		/// initialization and read by GetProviderMetadata.
		/// </summary>
		protected static Dictionary<string, MapToMeta> mapDelegates;
		
		/// <summary>
		/// Builds the provider-independent column list for the singleton. Each entry gets its
		/// column name, a zero-based ordinal from 0 to 47, its .NET type and the matching
		/// esSystemType. The variable d is reused for each column, so each entry must be added
		/// before d is reassigned.
		/// </summary>
		protected PaymentListItemMetadata()
		{
		    m_columns = new esColumnMetadataCollection();
			esColumnMetadata d;
	
		    // The only column marked as part of the primary key.
		    d = new esColumnMetadata("PaymentListItemId", 0, typeof(System.Guid), esSystemType.Guid);
			d.PropertyName = "PaymentListItemId";
			d.IsInPrimaryKey = true;

			m_columns.Add(d);
		
			// Besides the key, the columns not marked nullable are PaymentListId, AccountId,
			// PaymentType, Amount, Abroad, Currency, BenAddressType, BankAddressType and
			// QRManuallyCreated.
			d = new esColumnMetadata("PaymentListId", 1, typeof(System.Guid), esSystemType.Guid);
			d.PropertyName = "PaymentListId";
			
			

			m_columns.Add(d);
		
			d = new esColumnMetadata("AccountId", 2, typeof(System.Guid), esSystemType.Guid);
			d.PropertyName = "AccountId";
			
			

			m_columns.Add(d);
		
			d = new esColumnMetadata("CategoryId", 3, typeof(System.Guid), esSystemType.Guid);
			d.PropertyName = "CategoryId";
			
			// CategoryId is the only Guid column marked nullable.
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("PaymentType", 4, typeof(System.Int16), esSystemType.Int16);
			d.PropertyName = "PaymentType";
			
			// Precision 5 covers every Int16 value, whose range is -32768 to 32767.
			d.NumericPrecision = 5;

			m_columns.Add(d);
		
			d = new esColumnMetadata("Amount", 5, typeof(System.Decimal), esSystemType.Decimal);
			d.PropertyName = "Amount";
			
			// Precision 16 and scale 2 allow 14 digits before the point and 2 after, so the
			// largest value is 99999999999999.99. A value such as 12.345 carries more scale than
			// declared.
			d.NumericPrecision = 16;
			d.NumericScale = 2;

			m_columns.Add(d);
		
			d = new esColumnMetadata("BenAccount", 6, typeof(System.String), esSystemType.String);
			d.PropertyName = "BenAccount";
			// Character limits are recorded per column; the account and the four beneficiary
			// address lines allow 50 characters each.
			d.CharacterMaxLength = 50;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("BenAddr1", 7, typeof(System.String), esSystemType.String);
			d.PropertyName = "BenAddr1";
			d.CharacterMaxLength = 50;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("BenAddr2", 8, typeof(System.String), esSystemType.String);
			d.PropertyName = "BenAddr2";
			d.CharacterMaxLength = 50;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("BenAddr3", 9, typeof(System.String), esSystemType.String);
			d.PropertyName = "BenAddr3";
			d.CharacterMaxLength = 50;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("BenAddr4", 10, typeof(System.String), esSystemType.String);
			d.PropertyName = "BenAddr4";
			d.CharacterMaxLength = 50;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("BankAccount", 11, typeof(System.String), esSystemType.String);
			d.PropertyName = "BankAccount";
			d.CharacterMaxLength = 30;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("BankBIC", 12, typeof(System.String), esSystemType.String);
			d.PropertyName = "BankBIC";
			d.CharacterMaxLength = 12;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("BankBC", 13, typeof(System.Int32), esSystemType.Int32);
			d.PropertyName = "BankBC";
			// Precision 10 matches the ten digits of Int32.MaxValue, 2147483647, as it does for
			// Flag and the address-type columns.
			d.NumericPrecision = 10;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("BankAddr1", 14, typeof(System.String), esSystemType.String);
			d.PropertyName = "BankAddr1";
			d.CharacterMaxLength = 50;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("BankAddr2", 15, typeof(System.String), esSystemType.String);
			d.PropertyName = "BankAddr2";
			d.CharacterMaxLength = 50;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("BankAddr3", 16, typeof(System.String), esSystemType.String);
			d.PropertyName = "BankAddr3";
			d.CharacterMaxLength = 50;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("BankAddr4", 17, typeof(System.String), esSystemType.String);
			d.PropertyName = "BankAddr4";
			d.CharacterMaxLength = 50;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("BankInstruction", 18, typeof(System.String), esSystemType.String);
			d.PropertyName = "BankInstruction";
			d.CharacterMaxLength = 120;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("Bookingtext", 19, typeof(System.String), esSystemType.String);
			d.PropertyName = "Bookingtext";
			d.CharacterMaxLength = 50;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("ComReference", 20, typeof(System.String), esSystemType.String);
			d.PropertyName = "ComReference";
			d.CharacterMaxLength = 27;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("Message", 21, typeof(System.String), esSystemType.String);
			d.PropertyName = "Message";
			d.CharacterMaxLength = 120;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			// Abroad is not marked nullable, so every row needs a value.
			d = new esColumnMetadata("Abroad", 22, typeof(System.Boolean), esSystemType.Boolean);
			d.PropertyName = "Abroad";
			
			

			m_columns.Add(d);
		
			d = new esColumnMetadata("Currency", 23, typeof(System.String), esSystemType.String);
			d.PropertyName = "Currency";
			// Currency is not marked nullable and allows up to 3 characters, while the nullable
			// Country column allows 4.
			d.CharacterMaxLength = 3;
			
			

			m_columns.Add(d);
		
			d = new esColumnMetadata("Country", 24, typeof(System.String), esSystemType.String);
			d.PropertyName = "Country";
			d.CharacterMaxLength = 4;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("Flag", 25, typeof(System.Int32), esSystemType.Int32);
			d.PropertyName = "Flag";
			d.NumericPrecision = 10;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			// CMFibuSoll and CMFibuHaben both allow 16 characters and are both nullable.
			d = new esColumnMetadata("CMFibuSoll", 26, typeof(System.String), esSystemType.String);
			d.PropertyName = "CMFibuSoll";
			d.CharacterMaxLength = 16;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("CMFibuHaben", 27, typeof(System.String), esSystemType.String);
			d.PropertyName = "CMFibuHaben";
			d.CharacterMaxLength = 16;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			// From here the beneficiary and bank fields follow the same pattern: name, street,
			// building number, postcode, town, two address lines and country, with limits of 70,
			// 70, 16, 16, 35, 70, 70 and 2 characters.
			d = new esColumnMetadata("BenName", 28, typeof(System.String), esSystemType.String);
			d.PropertyName = "BenName";
			d.CharacterMaxLength = 70;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("BenStrtNm", 29, typeof(System.String), esSystemType.String);
			d.PropertyName = "BenStrtNm";
			d.CharacterMaxLength = 70;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("BenBldgNb", 30, typeof(System.String), esSystemType.String);
			d.PropertyName = "BenBldgNb";
			d.CharacterMaxLength = 16;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("BenPstCd", 31, typeof(System.String), esSystemType.String);
			d.PropertyName = "BenPstCd";
			d.CharacterMaxLength = 16;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("BenTwnNm", 32, typeof(System.String), esSystemType.String);
			d.PropertyName = "BenTwnNm";
			d.CharacterMaxLength = 35;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("BenAdrLine1", 33, typeof(System.String), esSystemType.String);
			d.PropertyName = "BenAdrLine1";
			d.CharacterMaxLength = 70;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("BenAdrLine2", 34, typeof(System.String), esSystemType.String);
			d.PropertyName = "BenAdrLine2";
			d.CharacterMaxLength = 70;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("BenCtry", 35, typeof(System.String), esSystemType.String);
			d.PropertyName = "BenCtry";
			d.CharacterMaxLength = 2;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			// BenAddressType is not marked nullable, so every row needs one; BankAddressType at
			// ordinal 45 follows the same rule.
			d = new esColumnMetadata("BenAddressType", 36, typeof(System.Int32), esSystemType.Int32);
			d.PropertyName = "BenAddressType";
			d.NumericPrecision = 10;
			

			m_columns.Add(d);
		
			d = new esColumnMetadata("BankName", 37, typeof(System.String), esSystemType.String);
			d.PropertyName = "BankName";
			d.CharacterMaxLength = 70;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("BankStrtNm", 38, typeof(System.String), esSystemType.String);
			d.PropertyName = "BankStrtNm";
			d.CharacterMaxLength = 70;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("BankBldgNb", 39, typeof(System.String), esSystemType.String);
			d.PropertyName = "BankBldgNb";
			d.CharacterMaxLength = 16;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("BankPstCd", 40, typeof(System.String), esSystemType.String);
			d.PropertyName = "BankPstCd";
			d.CharacterMaxLength = 16;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("BankTwnNm", 41, typeof(System.String), esSystemType.String);
			d.PropertyName = "BankTwnNm";
			d.CharacterMaxLength = 35;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("BankAdrLine1", 42, typeof(System.String), esSystemType.String);
			d.PropertyName = "BankAdrLine1";
			d.CharacterMaxLength = 70;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("BankAdrLine2", 43, typeof(System.String), esSystemType.String);
			d.PropertyName = "BankAdrLine2";
			d.CharacterMaxLength = 70;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("BankCtry", 44, typeof(System.String), esSystemType.String);
			d.PropertyName = "BankCtry";
			d.CharacterMaxLength = 2;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			d = new esColumnMetadata("BankAddressType", 45, typeof(System.Int32), esSystemType.Int32);
			d.PropertyName = "BankAddressType";
			d.NumericPrecision = 10;
			

			m_columns.Add(d);
		
			// QRCode allows up to 2048 characters, the longest text limit in this table.
			d = new esColumnMetadata("QRCode", 46, typeof(System.String), esSystemType.String);
			d.PropertyName = "QRCode";
			d.CharacterMaxLength = 2048;
			
			d.IsNullable = true;

			m_columns.Add(d);
		
			// Last column, at ordinal 47. A further column needs ordinal 48, a constant in both
			// name classes and an entry in each provider map.
			d = new esColumnMetadata("QRManuallyCreated", 47, typeof(System.Int32), esSystemType.Int32);
			d.PropertyName = "QRManuallyCreated";
			d.NumericPrecision = 10;
			

			m_columns.Add(d);
		}
	}
}
