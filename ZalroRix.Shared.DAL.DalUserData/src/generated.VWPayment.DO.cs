/*
 * Describes the VWPayment record to EntitySpaces. The protected constructor builds 82 column
 * descriptions, with ordinals 0 to 81, into the inherited column collection. Two static field
 * initializers run in order and fill a shared delegate dictionary with two provider maps, "SQLITE"
 * and "esDefault". Each registration creates the singleton and the dictionary if they are absent,
 * adds its delegate and calls it once, so both type maps are cached on the singleton before type
 * initialization ends. GetProviderMetadata later looks up the delegate by map name and receives
 * the cached map. The nested ColumnNames and PropertyNames classes hold the column and property
 * name strings as constants.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using System.Xml.Serialization;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Implements IMetadata through Columns, DataID, MultiProviderMode and GetProviderMetadata.
	/// Outside code reaches the one shared instance through Meta(), because the constructor is
	/// protected. That instance is built once by the static registration methods and keeps its
	/// provider maps for the life of the type.
	/// </summary>
	[Serializable]
	public class VWPaymentMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// The single shared instance. It is written only inside the locked registration methods
		/// and read by Meta(). No initializer is given, so it starts as null until the first
		/// registration method creates it.
		/// </summary>
		private static VWPaymentMetadata meta;
		/// <summary>
		/// Maps a provider name to a delegate bound to the singleton's SQLITE or esDefault method.
		/// Every call through it therefore reads and writes that one instance's inherited map
		/// cache. The shown code adds exactly two keys, "SQLITE" and "esDefault".
		/// </summary>
		protected static Dictionary<string, MapToMeta> mapDelegates;

		#region SQLITE
		/// <summary>
		/// Creates the shared singleton and the dictionary if absent, registers the SQLITE map
		/// builder and builds the map once right away. Returns 0 only so it can be used as a static
		/// field initializer.
		/// </summary>
		private static int RegisterDelegateSQLITE()
		{
			// Locks on the type object so both registration methods serialize against each other
			// while creating the shared fields.
			lock (typeof(VWPaymentMetadata))
			{
				// _SQLITE is declared before _esDefault, so during normal type initialization this
				// branch creates the dictionary, and RegisterDelegateesDefault later finds it
				// already filled.
				if(mapDelegates == null)
				{
					mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (meta == null)
				{
					// Constructing here runs the constructor, which builds all 82 column
					// descriptions, so the column list is complete before either provider map is
					// built or used.
					meta = new VWPaymentMetadata();
				}
				
				// The delegate is bound to the singleton and not to a fresh object, so the map
				// built by SQLITE is cached on the instance that Meta() returns.
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				// Dictionary.Add throws on a duplicate key, so this must run only once per type; a
				// second registration of "SQLITE" would fail the type initializer.
				mapDelegates.Add("SQLITE", mapMethod);
				// Invoking the delegate immediately fills m_providerMetadataMaps["SQLITE"], so
				// later lookups take the cached branch.
				mapMethod("SQLITE");
			}

			return 0;
		}				
	
		/// <summary>
		/// Builds the SQLite-specific type map on first call for a given mapName and caches it;
		/// later calls return the cached object. The cache key written is always "SQLITE"
		/// regardless of mapName, so this is only consistent when called with "SQLITE".
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			// Trace: RegisterDelegateSQLITE calls this with "SQLITE" while the key is absent, so
			// the map is built and stored. A later GetProviderMetadata("SQLITE") finds the key,
			// skips the block and returns the same cached object.
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				// This local hides the static field of the same name, so inside this block meta is
				// the new provider map and not the VWPaymentMetadata singleton; the assignments
				// below never touch the singleton field.
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
								
				// Guid columns are mapped to nvarchar/System.String here, while the column
				// metadata declares them as System.Guid; the SQLite map stores identifiers as
				// text.
				meta.AddTypeMap("PaymentId", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("CategoryId", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("AccountId", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("Number", new esTypeMap("nvarchar", "System.String"));			
				// Type maps are keyed by property name: this entry is "Bc", matching the
				// PropertyName, and not the column name "BC".
				meta.AddTypeMap("Bc", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderAddr1", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderAddr2", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderAddr3", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderAddr4", new esTypeMap("nvarchar", "System.String"));			
				// PaymentType is Int16 in the column metadata but mapped to integer/System.Int32
				// for SQLite; the same holds for DocType.
				meta.AddTypeMap("PaymentType", new esTypeMap("integer", "System.Int32"));			
				// DueDate is not nullable in the column metadata while Archived is, but the type
				// map takes only a database type and a .NET type, so nullability is not expressed
				// here.
				meta.AddTypeMap("DueDate", new esTypeMap("datetime", "System.DateTime"));			
				meta.AddTypeMap("Archived", new esTypeMap("datetime", "System.DateTime"));			
				// SQLite keeps Amount as numeric; the declared precision 16 and scale 2 in the
				// column metadata are not enforced by this map.
				meta.AddTypeMap("Amount", new esTypeMap("numeric", "System.Decimal"));			
				meta.AddTypeMap("BenAccount", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("BenAddr1", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("BenAddr2", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("BenAddr3", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("BenAddr4", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("BankAccount", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("BankBIC", new esTypeMap("nvarchar", "System.String"));			
				// Every Int32 column in the column metadata is given the SQLite type "integer"
				// with System.Int32 in this map, BankBC included.
				meta.AddTypeMap("BankBC", new esTypeMap("integer", "System.Int32"));			
				meta.AddTypeMap("BankAddr1", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("BankAddr2", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("BankAddr3", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("BankAddr4", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("BankInstruction", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("Bookingtext", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("ComReference", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("Message", new esTypeMap("nvarchar", "System.String"));			
				// Boolean columns use the SQLite type "boolean" here; the default map uses "bit"
				// for the same three columns, Abroad, PdfAvailable and XmlAvailable.
				meta.AddTypeMap("Abroad", new esTypeMap("boolean", "System.Boolean"));			
				meta.AddTypeMap("Currency", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("Country", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("Flag", new esTypeMap("integer", "System.Int32"));			
				meta.AddTypeMap("CategoryName", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("CMFibuName", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("CMPeriodeId", new esTypeMap("integer", "System.Int32"));			
				meta.AddTypeMap("CMBookingId", new esTypeMap("integer", "System.Int32"));			
				meta.AddTypeMap("VisumUser1", new esTypeMap("integer", "System.Int32"));			
				meta.AddTypeMap("VisumUser2", new esTypeMap("integer", "System.Int32"));			
				// EbppPaymentId is declared as Guid in the column metadata but, like the three
				// identifier columns at the top, is mapped to nvarchar text in this map.
				meta.AddTypeMap("EbppPaymentId", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("DocType", new esTypeMap("integer", "System.Int32"));			
				meta.AddTypeMap("InDate", new esTypeMap("datetime", "System.DateTime"));			
				// No length appears in the type map; the length bound for DetailLink1 and every
				// other string comes from CharacterMaxLength in the column metadata.
				meta.AddTypeMap("DetailLink1", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("PdfAvailable", new esTypeMap("boolean", "System.Boolean"));			
				meta.AddTypeMap("XmlAvailable", new esTypeMap("boolean", "System.Boolean"));			
				meta.AddTypeMap("ListName", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("DtaAbsId", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("DtaAufId", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("MandatorId", new esTypeMap("integer", "System.Int32"));			
				meta.AddTypeMap("HolderName", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderStrtNm", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderBldgNb", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderPstCd", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderTwnNm", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderAdrLine1", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderAdrLine2", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderCtry", new esTypeMap("nvarchar", "System.String"));			
				// The three address-type entries sit together here, although their column ordinals
				// are 58, 67 and 76. Each entry is added under its own property name, and the
				// default map groups them the same way.
				meta.AddTypeMap("HolderAddressType", new esTypeMap("integer", "System.Int32"));			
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
				meta.AddTypeMap("Beneficiary", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("Bank", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("Holder", new esTypeMap("nvarchar", "System.String"));			
				// QRManuallyCreated is an Int32 column, mapped like the other Int32 columns here.
				meta.AddTypeMap("QRManuallyCreated", new esTypeMap("integer", "System.Int32"));
				// QRCode comes after QRManuallyCreated here, the reverse of their ordinals 80 and
				// 81, while the default map lists them in ordinal order.
				meta.AddTypeMap("QRCode", new esTypeMap("nvarchar", "System.String"));			
				
				
			
				// Reads and writes both target VWPayment; Source and Destination must stay equal
				// for updates to hit the same object that is loaded.
				meta.Source = "VWPayment";
				meta.Destination = "VWPayment";
				
				// These stored procedure names are identical in both provider maps; renaming one
				// requires renaming it in the other.
				meta.spInsert = "proc_VWPaymentInsert";				
				meta.spUpdate = "proc_VWPaymentUpdate";		
				meta.spDelete = "proc_VWPaymentDelete";
				meta.spLoadAll = "proc_VWPaymentLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWPaymentLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}

		#endregion

		/// <summary>
		/// Static field initializers run in textual order, so this runs before _esDefault; both
		/// register into the same dictionary and share the single meta instance created by
		/// whichever runs first.
		/// </summary>
		static private int _SQLITE = RegisterDelegateSQLITE();

		#region esDefault

		/// <summary>
		/// Defines the provider-independent columns. The ordinal passed to each esColumnMetadata
		/// must match its position in m_columns, 0 through 81, with no gaps; inserting a column
		/// means renumbering all that follow.
		/// </summary>
		protected VWPaymentMetadata()
		{
			
			// m_columns is inherited. A new collection is assigned on each construction, and since
			// the registration methods construct only one instance, one collection serves every
			// caller of Meta().Columns.
			m_columns = new esColumnMetadataCollection();
			// One variable is reused for every column. Each Add stores the current object before c
			// is pointed at a new one, so a later assignment never changes a column that was
			// already added.
			esColumnMetadata c;

			// PaymentId is the only Guid column without IsNullable, consistent with it being the
			// key used by the load-by-primary-key procedure.
			c = new esColumnMetadata("PaymentId", 0, typeof(System.Guid),esSystemType.Guid);	
			// PropertyName is set explicitly on every column. It equals the column name in every
			// case except BC, whose property is Bc.
			c.PropertyName = "PaymentId";			
			m_columns.Add(c);
	
			c = new esColumnMetadata("CategoryId", 1, typeof(System.Guid),esSystemType.Guid);	
			c.PropertyName = "CategoryId";		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("AccountId", 2, typeof(System.Guid),esSystemType.Guid);	
			c.PropertyName = "AccountId";		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("Number", 3, typeof(System.String),esSystemType.String);	
			c.PropertyName = "Number";		
			// Number allows at most 35 characters and may be null; the SQLite map stores it as
			// nvarchar.
			c.CharacterMaxLength = 35;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			// The database column is "BC" while the property is "Bc"; ColumnNames.Bc and
			// PropertyNames.Bc keep this split and both must change together.
			c = new esColumnMetadata("BC", 4, typeof(System.String),esSystemType.String);	
			c.PropertyName = "Bc";		
			c.CharacterMaxLength = 5;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("Description", 5, typeof(System.String),esSystemType.String);	
			c.PropertyName = "Description";		
			c.CharacterMaxLength = 50;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("HolderAddr1", 6, typeof(System.String),esSystemType.String);	
			c.PropertyName = "HolderAddr1";		
			c.CharacterMaxLength = 50;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("HolderAddr2", 7, typeof(System.String),esSystemType.String);	
			c.PropertyName = "HolderAddr2";		
			c.CharacterMaxLength = 50;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("HolderAddr3", 8, typeof(System.String),esSystemType.String);	
			c.PropertyName = "HolderAddr3";		
			c.CharacterMaxLength = 50;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("HolderAddr4", 9, typeof(System.String),esSystemType.String);	
			c.PropertyName = "HolderAddr4";		
			c.CharacterMaxLength = 50;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			// NumericPrecision 5 matches Int16's maximum of 32767, which has five digits.
			c = new esColumnMetadata("PaymentType", 10, typeof(System.Int16),esSystemType.Int16);	
			c.PropertyName = "PaymentType";		
			c.NumericPrecision = 5;					
			m_columns.Add(c);
	
			// DueDate sets no IsNullable, unlike the other two DateTime columns, Archived and
			// InDate, which are both marked nullable.
			c = new esColumnMetadata("DueDate", 11, typeof(System.DateTime),esSystemType.DateTime);	
			c.PropertyName = "DueDate";			
			m_columns.Add(c);
	
			c = new esColumnMetadata("Archived", 12, typeof(System.DateTime),esSystemType.DateTime);	
			c.PropertyName = "Archived";		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			// Precision 16 with scale 2 allows 14 digits before the decimal point, so the largest
			// value is 99999999999999.99.
			c = new esColumnMetadata("Amount", 13, typeof(System.Decimal),esSystemType.Decimal);	
			c.PropertyName = "Amount";		
			c.NumericPrecision = 16;		
			c.NumericScale = 2;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("BenAccount", 14, typeof(System.String),esSystemType.String);	
			c.PropertyName = "BenAccount";		
			c.CharacterMaxLength = 50;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("BenAddr1", 15, typeof(System.String),esSystemType.String);	
			c.PropertyName = "BenAddr1";		
			c.CharacterMaxLength = 50;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("BenAddr2", 16, typeof(System.String),esSystemType.String);	
			c.PropertyName = "BenAddr2";		
			c.CharacterMaxLength = 50;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("BenAddr3", 17, typeof(System.String),esSystemType.String);	
			c.PropertyName = "BenAddr3";		
			c.CharacterMaxLength = 50;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("BenAddr4", 18, typeof(System.String),esSystemType.String);	
			c.PropertyName = "BenAddr4";		
			c.CharacterMaxLength = 50;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			// BankAccount allows 30 characters and BankBIC allows 12; both are nullable strings
			// mapped to nvarchar in both provider maps.
			c = new esColumnMetadata("BankAccount", 19, typeof(System.String),esSystemType.String);	
			c.PropertyName = "BankAccount";		
			c.CharacterMaxLength = 30;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("BankBIC", 20, typeof(System.String),esSystemType.String);	
			c.PropertyName = "BankBIC";		
			c.CharacterMaxLength = 12;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			// NumericPrecision 10 matches Int32's maximum of 2147483647, which has ten digits;
			// every Int32 column here uses the same value.
			c = new esColumnMetadata("BankBC", 21, typeof(System.Int32),esSystemType.Int32);	
			c.PropertyName = "BankBC";		
			c.NumericPrecision = 10;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("BankAddr1", 22, typeof(System.String),esSystemType.String);	
			c.PropertyName = "BankAddr1";		
			c.CharacterMaxLength = 50;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("BankAddr2", 23, typeof(System.String),esSystemType.String);	
			c.PropertyName = "BankAddr2";		
			c.CharacterMaxLength = 50;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("BankAddr3", 24, typeof(System.String),esSystemType.String);	
			c.PropertyName = "BankAddr3";		
			c.CharacterMaxLength = 50;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("BankAddr4", 25, typeof(System.String),esSystemType.String);	
			c.PropertyName = "BankAddr4";		
			c.CharacterMaxLength = 50;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			// BankInstruction and Message below share a 120-character limit, the widest bounded
			// strings apart from CategoryName at 100, QRCode at 2048 and the unbounded
			// DetailLink1.
			c = new esColumnMetadata("BankInstruction", 26, typeof(System.String),esSystemType.String);	
			c.PropertyName = "BankInstruction";		
			c.CharacterMaxLength = 120;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("Bookingtext", 27, typeof(System.String),esSystemType.String);	
			c.PropertyName = "Bookingtext";		
			c.CharacterMaxLength = 50;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			// ComReference is capped at 27 characters, the only column with that length.
			c = new esColumnMetadata("ComReference", 28, typeof(System.String),esSystemType.String);	
			c.PropertyName = "ComReference";		
			c.CharacterMaxLength = 27;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("Message", 29, typeof(System.String),esSystemType.String);	
			c.PropertyName = "Message";		
			c.CharacterMaxLength = 120;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			// Abroad, Currency, PaymentType, DueDate, Amount, MandatorId, the three address-type
			// columns and QRManuallyCreated are the columns not marked nullable, so saves must
			// supply a value for them.
			c = new esColumnMetadata("Abroad", 30, typeof(System.Boolean),esSystemType.Boolean);	
			c.PropertyName = "Abroad";			
			m_columns.Add(c);
	
			c = new esColumnMetadata("Currency", 31, typeof(System.String),esSystemType.String);	
			c.PropertyName = "Currency";		
			// Three characters, matching the length of an ISO 4217 currency code.
			c.CharacterMaxLength = 3;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("Country", 32, typeof(System.String),esSystemType.String);	
			c.PropertyName = "Country";		
			c.CharacterMaxLength = 4;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			// Flag is a nullable Int32, so unlike MandatorId and the address-type columns it may
			// be left empty on save.
			c = new esColumnMetadata("Flag", 33, typeof(System.Int32),esSystemType.Int32);	
			c.PropertyName = "Flag";		
			c.NumericPrecision = 10;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			// CategoryName allows 100 characters, twice the 50 used by CMFibuName and most other
			// descriptive strings here.
			c = new esColumnMetadata("CategoryName", 34, typeof(System.String),esSystemType.String);	
			c.PropertyName = "CategoryName";		
			c.CharacterMaxLength = 100;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("CMFibuName", 35, typeof(System.String),esSystemType.String);	
			c.PropertyName = "CMFibuName";		
			c.CharacterMaxLength = 50;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("CMPeriodeId", 36, typeof(System.Int32),esSystemType.Int32);	
			c.PropertyName = "CMPeriodeId";		
			c.NumericPrecision = 10;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("CMBookingId", 37, typeof(System.Int32),esSystemType.Int32);	
			c.PropertyName = "CMBookingId";		
			c.NumericPrecision = 10;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("VisumUser1", 38, typeof(System.Int32),esSystemType.Int32);	
			c.PropertyName = "VisumUser1";		
			c.NumericPrecision = 10;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("VisumUser2", 39, typeof(System.Int32),esSystemType.Int32);	
			c.PropertyName = "VisumUser2";		
			c.NumericPrecision = 10;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			// EbppPaymentId is a nullable Guid in this metadata; the SQLite map stores it as text
			// and the default map as uniqueidentifier.
			c = new esColumnMetadata("EbppPaymentId", 40, typeof(System.Guid),esSystemType.Guid);	
			c.PropertyName = "EbppPaymentId";		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			// DocType mirrors PaymentType, Int16 with precision 5, but unlike PaymentType it is
			// nullable.
			c = new esColumnMetadata("DocType", 41, typeof(System.Int16),esSystemType.Int16);	
			c.PropertyName = "DocType";		
			c.NumericPrecision = 5;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("InDate", 42, typeof(System.DateTime),esSystemType.DateTime);	
			c.PropertyName = "InDate";		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("DetailLink1", 43, typeof(System.String),esSystemType.String);	
			c.PropertyName = "DetailLink1";		
			// 1073741823 is 2^30 - 1, the maximum character count of an nvarchar(max) column, so
			// DetailLink1 is effectively unbounded.
			c.CharacterMaxLength = 1073741823;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			// PdfAvailable and XmlAvailable are nullable booleans, so they can hold true, false or
			// no value, whereas Abroad must always be set.
			c = new esColumnMetadata("PdfAvailable", 44, typeof(System.Boolean),esSystemType.Boolean);	
			c.PropertyName = "PdfAvailable";		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("XmlAvailable", 45, typeof(System.Boolean),esSystemType.Boolean);	
			c.PropertyName = "XmlAvailable";		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("ListName", 46, typeof(System.String),esSystemType.String);	
			c.PropertyName = "ListName";		
			c.CharacterMaxLength = 50;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			// DtaAbsId and DtaAufId below both allow 5 characters, the same limit as the BC
			// column.
			c = new esColumnMetadata("DtaAbsId", 47, typeof(System.String),esSystemType.String);	
			c.PropertyName = "DtaAbsId";		
			c.CharacterMaxLength = 5;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("DtaAufId", 48, typeof(System.String),esSystemType.String);	
			c.PropertyName = "DtaAufId";		
			c.CharacterMaxLength = 5;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			// MandatorId is a required Int32; it sets no IsNullable, unlike the other Int32
			// columns before it.
			c = new esColumnMetadata("MandatorId", 49, typeof(System.Int32),esSystemType.Int32);	
			c.PropertyName = "MandatorId";		
			c.NumericPrecision = 10;					
			m_columns.Add(c);
	
			// The holder block fills ordinals 50 to 57 with lengths 70, 70, 16, 16, 35, 70, 70 and
			// 2. The beneficiary block at 59 to 66 and the bank block at 68 to 75 repeat the same
			// sequence, so a length change in one block usually needs the same change in the other
			// two.
			c = new esColumnMetadata("HolderName", 50, typeof(System.String),esSystemType.String);	
			c.PropertyName = "HolderName";		
			c.CharacterMaxLength = 70;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("HolderStrtNm", 51, typeof(System.String),esSystemType.String);	
			c.PropertyName = "HolderStrtNm";		
			c.CharacterMaxLength = 70;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("HolderBldgNb", 52, typeof(System.String),esSystemType.String);	
			c.PropertyName = "HolderBldgNb";		
			c.CharacterMaxLength = 16;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("HolderPstCd", 53, typeof(System.String),esSystemType.String);	
			c.PropertyName = "HolderPstCd";		
			c.CharacterMaxLength = 16;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("HolderTwnNm", 54, typeof(System.String),esSystemType.String);	
			c.PropertyName = "HolderTwnNm";		
			c.CharacterMaxLength = 35;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("HolderAdrLine1", 55, typeof(System.String),esSystemType.String);	
			c.PropertyName = "HolderAdrLine1";		
			c.CharacterMaxLength = 70;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("HolderAdrLine2", 56, typeof(System.String),esSystemType.String);	
			c.PropertyName = "HolderAdrLine2";		
			c.CharacterMaxLength = 70;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("HolderCtry", 57, typeof(System.String),esSystemType.String);	
			c.PropertyName = "HolderCtry";		
			// Two characters, matching the length of an ISO 3166-1 alpha-2 country code; BenCtry
			// and BankCtry use the same length, while Country above allows four.
			c.CharacterMaxLength = 2;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			// An address-type column follows each address block, at ordinals 58, 67 and 76; all
			// three are required Int32 values.
			c = new esColumnMetadata("HolderAddressType", 58, typeof(System.Int32),esSystemType.Int32);	
			c.PropertyName = "HolderAddressType";		
			c.NumericPrecision = 10;					
			m_columns.Add(c);
	
			// Beneficiary address block. Its lengths and nullability match the holder block field
			// for field.
			c = new esColumnMetadata("BenName", 59, typeof(System.String),esSystemType.String);	
			c.PropertyName = "BenName";		
			c.CharacterMaxLength = 70;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("BenStrtNm", 60, typeof(System.String),esSystemType.String);	
			c.PropertyName = "BenStrtNm";		
			c.CharacterMaxLength = 70;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("BenBldgNb", 61, typeof(System.String),esSystemType.String);	
			c.PropertyName = "BenBldgNb";		
			c.CharacterMaxLength = 16;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("BenPstCd", 62, typeof(System.String),esSystemType.String);	
			c.PropertyName = "BenPstCd";		
			c.CharacterMaxLength = 16;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("BenTwnNm", 63, typeof(System.String),esSystemType.String);	
			c.PropertyName = "BenTwnNm";		
			c.CharacterMaxLength = 35;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("BenAdrLine1", 64, typeof(System.String),esSystemType.String);	
			c.PropertyName = "BenAdrLine1";		
			c.CharacterMaxLength = 70;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("BenAdrLine2", 65, typeof(System.String),esSystemType.String);	
			c.PropertyName = "BenAdrLine2";		
			c.CharacterMaxLength = 70;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("BenCtry", 66, typeof(System.String),esSystemType.String);	
			c.PropertyName = "BenCtry";		
			c.CharacterMaxLength = 2;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("BenAddressType", 67, typeof(System.Int32),esSystemType.Int32);	
			c.PropertyName = "BenAddressType";		
			c.NumericPrecision = 10;					
			m_columns.Add(c);
	
			// Bank address block, again following the holder block's lengths and nullability.
			c = new esColumnMetadata("BankName", 68, typeof(System.String),esSystemType.String);	
			c.PropertyName = "BankName";		
			c.CharacterMaxLength = 70;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("BankStrtNm", 69, typeof(System.String),esSystemType.String);	
			c.PropertyName = "BankStrtNm";		
			c.CharacterMaxLength = 70;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("BankBldgNb", 70, typeof(System.String),esSystemType.String);	
			c.PropertyName = "BankBldgNb";		
			c.CharacterMaxLength = 16;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("BankPstCd", 71, typeof(System.String),esSystemType.String);	
			c.PropertyName = "BankPstCd";		
			c.CharacterMaxLength = 16;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("BankTwnNm", 72, typeof(System.String),esSystemType.String);	
			c.PropertyName = "BankTwnNm";		
			c.CharacterMaxLength = 35;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("BankAdrLine1", 73, typeof(System.String),esSystemType.String);	
			c.PropertyName = "BankAdrLine1";		
			c.CharacterMaxLength = 70;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("BankAdrLine2", 74, typeof(System.String),esSystemType.String);	
			c.PropertyName = "BankAdrLine2";		
			c.CharacterMaxLength = 70;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("BankCtry", 75, typeof(System.String),esSystemType.String);	
			c.PropertyName = "BankCtry";		
			c.CharacterMaxLength = 2;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("BankAddressType", 76, typeof(System.Int32),esSystemType.Int32);	
			c.PropertyName = "BankAddressType";		
			c.NumericPrecision = 10;					
			m_columns.Add(c);
	
			// Beneficiary, Bank and Holder, ordinals 77 to 79, are nullable 70-character strings,
			// separate from the structured name columns HolderName, BenName and BankName.
			c = new esColumnMetadata("Beneficiary", 77, typeof(System.String),esSystemType.String);	
			c.PropertyName = "Beneficiary";		
			c.CharacterMaxLength = 70;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("Bank", 78, typeof(System.String),esSystemType.String);	
			c.PropertyName = "Bank";		
			c.CharacterMaxLength = 70;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			c = new esColumnMetadata("Holder", 79, typeof(System.String),esSystemType.String);	
			c.PropertyName = "Holder";		
			c.CharacterMaxLength = 70;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			// QRCode allows 2048 characters, the largest explicit limit apart from the DetailLink1
			// value.
			c = new esColumnMetadata("QRCode", 80, typeof(System.String),esSystemType.String);	
			c.PropertyName = "QRCode";		
			c.CharacterMaxLength = 2048;		
			c.IsNullable = true;					
			m_columns.Add(c);
	
			// QRManuallyCreated is an Int32 used as a flag and is not nullable, so new rows must
			// give it a value.
			c = new esColumnMetadata("QRManuallyCreated", 81, typeof(System.Int32),esSystemType.Int32);	
			c.PropertyName = "QRManuallyCreated";		
			c.NumericPrecision = 10;					
			m_columns.Add(c);
		}
		#endregion
		
		/// <summary>
		/// Returns the singleton created by the static registration methods; it is non-null once
		/// the type initializer has completed.
		/// </summary>
		static public VWPaymentMetadata Meta()
		{
			// Reading the static field from a static method guarantees the static field
			// initializers have run first, so by the time meta is returned both provider maps are
			// registered and cached.
			return meta;
		}	
		
		
		
		/// <summary>
		/// Exposes the inherited m_dataID; nothing in this class assigns it.
		/// </summary>
		public Guid DataID
		{
			get { return base.m_dataID; }
		}

        /// <summary>
        /// Always true, telling EntitySpaces to pick the map by provider name through
        /// GetProviderMetadata instead of using one fixed map.
        /// </summary>
        public bool MultiProviderMode
        {
            get { return true; }
        }

		/// <summary>
		/// Returns the collection filled by the constructor; callers that use Meta() all share this
		/// one collection.
		/// </summary>
		public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}
		
		
		/// <summary>
		/// The dictionary indexer throws KeyNotFoundException for an unknown mapName before the
		/// null check is reached; only "SQLITE" and "esDefault" are registered.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// Trace: GetProviderMetadata("esDefault") finds the delegate bound to esDefault and
			// calls esDefault("esDefault"). That call finds the key already cached from
			// registration and returns the stored map without rebuilding it.
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}
		

		#region MAP esDefault
		
		/// <summary>
		/// Counterpart of RegisterDelegateSQLITE for the default provider; whichever of the two
		/// runs first creates the shared dictionary and metadata instance, and the other reuses
		/// them.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			// This takes the same lock as RegisterDelegateSQLITE, so creating the shared
			// dictionary and singleton cannot interleave between the two methods.
			lock (typeof(VWPaymentMetadata))
			{
				// The null checks let either registration method run first without overwriting
				// what the other created.
				if(VWPaymentMetadata.mapDelegates == null)
				{
					VWPaymentMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}

				if (VWPaymentMetadata.meta == null)
				{
					VWPaymentMetadata.meta = new VWPaymentMetadata();
				}

				// This is bound to the same singleton that the SQLite delegate uses, so both maps
				// end up in one instance's cache.
				MapToMeta mapMethod = new MapToMeta(VWPaymentMetadata.meta.esDefault);
				
				// Adding "esDefault" a second time would throw, which is why registration happens
				// only from the static initializer.
				mapDelegates.Add("esDefault", mapMethod);
				// Building the map now means both maps are cached once type initialization ends.
				// After that, every lookup through GetProviderMetadata takes the cached branch.
				mapMethod("esDefault");
			}
			return 0;
		}

		/// <summary>
		/// Builds the default-provider map. Unlike the SQLite map, identifiers use
		/// uniqueidentifier/System.Guid and PaymentType and DocType use smallint/System.Int16,
		/// matching the column metadata types.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
            // This follows the same build-once pattern as SQLITE: the first call with "esDefault"
            // builds the map and stores it, and later calls skip straight to the return.
            if (!m_providerMetadataMaps.ContainsKey(mapName))
            {			
				// As in SQLITE, this local hides the static singleton field; meta here is the new
				// provider map.
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
												
				meta.AddTypeMap("PaymentId", new esTypeMap("uniqueidentifier", "System.Guid"));									
				meta.AddTypeMap("CategoryId", new esTypeMap("uniqueidentifier", "System.Guid"));									
				meta.AddTypeMap("AccountId", new esTypeMap("uniqueidentifier", "System.Guid"));									
				meta.AddTypeMap("Number", new esTypeMap("nvarchar", "System.String"));									
				// The key is the property name "Bc", matching the SQLite map and the PropertyName
				// of column BC.
				meta.AddTypeMap("Bc", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("HolderAddr1", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("HolderAddr2", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("HolderAddr3", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("HolderAddr4", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("PaymentType", new esTypeMap("smallint", "System.Int16"));									
				meta.AddTypeMap("DueDate", new esTypeMap("datetime", "System.DateTime"));									
				meta.AddTypeMap("Archived", new esTypeMap("datetime", "System.DateTime"));									
				// The decimal map does not carry precision here; precision 16 and scale 2 come
				// from the column metadata.
				meta.AddTypeMap("Amount", new esTypeMap("decimal", "System.Decimal"));									
				meta.AddTypeMap("BenAccount", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("BenAddr1", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("BenAddr2", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("BenAddr3", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("BenAddr4", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("BankAccount", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("BankBIC", new esTypeMap("nvarchar", "System.String"));									
				// Int32 columns use the database type name "int" here where the SQLite map uses
				// "integer"; the .NET type System.Int32 is the same in both maps.
				meta.AddTypeMap("BankBC", new esTypeMap("int", "System.Int32"));									
				meta.AddTypeMap("BankAddr1", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("BankAddr2", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("BankAddr3", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("BankAddr4", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("BankInstruction", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("Bookingtext", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("ComReference", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("Message", new esTypeMap("nvarchar", "System.String"));									
				// "bit" is used for all three Boolean columns in this map, where the SQLite map
				// uses "boolean".
				meta.AddTypeMap("Abroad", new esTypeMap("bit", "System.Boolean"));									
				meta.AddTypeMap("Currency", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("Country", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("Flag", new esTypeMap("int", "System.Int32"));									
				meta.AddTypeMap("CategoryName", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("CMFibuName", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("CMPeriodeId", new esTypeMap("int", "System.Int32"));									
				meta.AddTypeMap("CMBookingId", new esTypeMap("int", "System.Int32"));									
				meta.AddTypeMap("VisumUser1", new esTypeMap("int", "System.Int32"));									
				meta.AddTypeMap("VisumUser2", new esTypeMap("int", "System.Int32"));									
				meta.AddTypeMap("EbppPaymentId", new esTypeMap("uniqueidentifier", "System.Guid"));									
				meta.AddTypeMap("DocType", new esTypeMap("smallint", "System.Int16"));									
				meta.AddTypeMap("InDate", new esTypeMap("datetime", "System.DateTime"));									
				// As in the SQLite map, no length is given; the column metadata supplies the
				// DetailLink1 limit.
				meta.AddTypeMap("DetailLink1", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("PdfAvailable", new esTypeMap("bit", "System.Boolean"));									
				meta.AddTypeMap("XmlAvailable", new esTypeMap("bit", "System.Boolean"));									
				meta.AddTypeMap("ListName", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("DtaAbsId", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("DtaAufId", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("MandatorId", new esTypeMap("int", "System.Int32"));									
				meta.AddTypeMap("HolderName", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("HolderStrtNm", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("HolderBldgNb", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("HolderPstCd", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("HolderTwnNm", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("HolderAdrLine1", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("HolderAdrLine2", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("HolderCtry", new esTypeMap("nvarchar", "System.String"));									
				// The three address types are grouped here in the same place as in the SQLite map,
				// not at their column ordinals.
				meta.AddTypeMap("HolderAddressType", new esTypeMap("int", "System.Int32"));									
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
				meta.AddTypeMap("Beneficiary", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("Bank", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("Holder", new esTypeMap("nvarchar", "System.String"));									
				meta.AddTypeMap("QRCode", new esTypeMap("nvarchar", "System.String"));									
				// This map includes QRManuallyCreated, as the SQLite map does.
				meta.AddTypeMap("QRManuallyCreated", new esTypeMap("int", "System.Int32"));									
				
				
			
				// Source and Destination are the same object name as in the SQLite map, so both
				// providers read and write VWPayment.
				meta.Source = "VWPayment";
				meta.Destination = "VWPayment";
				
				meta.spInsert = "proc_VWPaymentInsert";				
				meta.spUpdate = "proc_VWPaymentUpdate";		
				meta.spDelete = "proc_VWPaymentDelete";
				meta.spLoadAll = "proc_VWPaymentLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWPaymentLoadByPrimaryKey";
				
				// Cached under a fixed key, so later calls return this same instance instead of
				// building a new map.
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			// Returns the map stored under "esDefault", whether it was built just now or on an
			// earlier call.
			return this.m_providerMetadataMaps["esDefault"];
		}
		
		#endregion
		
		/// <summary>
		/// Declared after _SQLITE, so it runs second during type initialization.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();

		/// <summary>
		/// Database column names, used when building queries and reading rows. Each value must
		/// match the first argument of the matching esColumnMetadata.
		/// </summary>
		public class ColumnNames
		{
            /// <summary>
            /// These are const fields, so their values are compiled into any calling assembly;
            /// changing one requires rebuilding every project that uses it.
            /// </summary>
            public const string PaymentId = "PaymentId";
            public const string CategoryId = "CategoryId";
            public const string AccountId = "AccountId";
            /// <summary>
            /// Each constant below equals the first argument of the matching esColumnMetadata in
            /// the constructor, in the same order as the ordinals.
            /// </summary>
            public const string Number = "Number";
            /// <summary>
            /// The one entry whose value differs from the PropertyNames entry: the column is "BC"
            /// and the property is "Bc".
            /// </summary>
            public const string Bc = "BC";
            public const string Description = "Description";
            public const string HolderAddr1 = "HolderAddr1";
            public const string HolderAddr2 = "HolderAddr2";
            public const string HolderAddr3 = "HolderAddr3";
            public const string HolderAddr4 = "HolderAddr4";
            /// <summary>
            /// The names from PaymentType to Amount are the required columns at ordinals 10, 11 and
            /// 13, with Archived at 12 as the nullable one in between.
            /// </summary>
            public const string PaymentType = "PaymentType";
            public const string DueDate = "DueDate";
            public const string Archived = "Archived";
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
            public const string CategoryName = "CategoryName";
            public const string CMFibuName = "CMFibuName";
            public const string CMPeriodeId = "CMPeriodeId";
            public const string CMBookingId = "CMBookingId";
            public const string VisumUser1 = "VisumUser1";
            public const string VisumUser2 = "VisumUser2";
            /// <summary>
            /// EbppPaymentId through InDate correspond to ordinals 40 to 42 in the constructor.
            /// </summary>
            public const string EbppPaymentId = "EbppPaymentId";
            public const string DocType = "DocType";
            public const string InDate = "InDate";
            public const string DetailLink1 = "DetailLink1";
            public const string PdfAvailable = "PdfAvailable";
            public const string XmlAvailable = "XmlAvailable";
            public const string ListName = "ListName";
            public const string DtaAbsId = "DtaAbsId";
            public const string DtaAufId = "DtaAufId";
            public const string MandatorId = "MandatorId";
            /// <summary>
            /// This holder block, and the beneficiary and bank blocks after it, follow the ordinal
            /// order of the constructor, including the address-type entry after each block.
            /// </summary>
            public const string HolderName = "HolderName";
            public const string HolderStrtNm = "HolderStrtNm";
            public const string HolderBldgNb = "HolderBldgNb";
            public const string HolderPstCd = "HolderPstCd";
            public const string HolderTwnNm = "HolderTwnNm";
            public const string HolderAdrLine1 = "HolderAdrLine1";
            public const string HolderAdrLine2 = "HolderAdrLine2";
            public const string HolderCtry = "HolderCtry";
            public const string HolderAddressType = "HolderAddressType";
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
            public const string Beneficiary = "Beneficiary";
            public const string Bank = "Bank";
            public const string Holder = "Holder";
            public const string QRCode = "QRCode";
            /// <summary>
            /// QRManuallyCreated is the last column, ordinal 81.
            /// </summary>
            public const string QRManuallyCreated = "QRManuallyCreated";
		}
		
		/// <summary>
		/// Entity property names, matching each column's PropertyName. Only Bc differs from its
		/// ColumnNames value.
		/// </summary>
		public class PropertyNames
		{
            /// <summary>
            /// These are const fields like ColumnNames, inlined into callers at compile time. Each
            /// value is the PropertyName of the matching column and the key used in both type maps.
            /// </summary>
            public const string PaymentId = "PaymentId";
            public const string CategoryId = "CategoryId";
            public const string AccountId = "AccountId";
            public const string Number = "Number";
            /// <summary>
            /// This must stay equal to the PropertyName set for column BC and to the "Bc" key used
            /// in both provider maps.
            /// </summary>
            public const string Bc = "Bc";
            public const string Description = "Description";
            public const string HolderAddr1 = "HolderAddr1";
            public const string HolderAddr2 = "HolderAddr2";
            public const string HolderAddr3 = "HolderAddr3";
            public const string HolderAddr4 = "HolderAddr4";
            public const string PaymentType = "PaymentType";
            public const string DueDate = "DueDate";
            public const string Archived = "Archived";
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
            public const string CategoryName = "CategoryName";
            public const string CMFibuName = "CMFibuName";
            public const string CMPeriodeId = "CMPeriodeId";
            public const string CMBookingId = "CMBookingId";
            public const string VisumUser1 = "VisumUser1";
            public const string VisumUser2 = "VisumUser2";
            public const string EbppPaymentId = "EbppPaymentId";
            public const string DocType = "DocType";
            public const string InDate = "InDate";
            public const string DetailLink1 = "DetailLink1";
            public const string PdfAvailable = "PdfAvailable";
            public const string XmlAvailable = "XmlAvailable";
            public const string ListName = "ListName";
            public const string DtaAbsId = "DtaAbsId";
            public const string DtaAufId = "DtaAufId";
            public const string MandatorId = "MandatorId";
            /// <summary>
            /// The structured address names from here down match the property names one to one,
            /// because those columns keep their column names as property names.
            /// </summary>
            public const string HolderName = "HolderName";
            public const string HolderStrtNm = "HolderStrtNm";
            public const string HolderBldgNb = "HolderBldgNb";
            public const string HolderPstCd = "HolderPstCd";
            public const string HolderTwnNm = "HolderTwnNm";
            public const string HolderAdrLine1 = "HolderAdrLine1";
            public const string HolderAdrLine2 = "HolderAdrLine2";
            public const string HolderCtry = "HolderCtry";
            public const string HolderAddressType = "HolderAddressType";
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
            public const string Beneficiary = "Beneficiary";
            public const string Bank = "Bank";
            public const string Holder = "Holder";
            public const string QRCode = "QRCode";
            /// <summary>
            /// This is the last property, matching ordinal 81 and the final AddTypeMap entry of the
            /// default map.
            /// </summary>
            public const string QRManuallyCreated = "QRManuallyCreated";
		}
	}
}
