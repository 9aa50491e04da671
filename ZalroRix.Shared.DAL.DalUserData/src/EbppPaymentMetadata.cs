/*
 * Describes the database row layout for EbppPayment records to the EntitySpaces framework, so that
 * entity classes can read and write that table without hard-coding schema details. The protected
 * constructor builds the column list once. Two provider maps, "esDefault" and "SQLITE", each give
 * per-column database type names, the table name and the stored procedure names. Static field
 * initializers register both maps when the type is first used, and each registration also builds
 * and caches its map right away. Callers reach the single shared instance through Meta() and pick
 * a provider's map by name with GetProviderMetadata.
 */
using System;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Singleton metadata holder: the only instance is created inside the static registration
	/// methods, and both provider maps are cached on that instance in the base class's
	/// m_providerMetadataMaps.
	/// </summary>
	[Serializable]
	public class EbppPaymentMetadata : esMetadata, IMetadata
	{
		#region Protected Constructor

               
		/// <summary>
		/// Runs once, inside whichever registration method finds meta still null; each column gets
		/// an ordinal from 0 to 50 that matches the order of the Add calls, and the name given as
		/// its first argument matches both its PropertyName and the keys of the provider type maps.
		/// </summary>
		protected EbppPaymentMetadata()
		{
			// The collection is stored on the base class, so the Columns property below returns
			// this same object rather than a copy.
			m_columns = new esColumnMetadataCollection();
			// A single local is reused for every column; each assignment makes a new
			// esColumnMetadata before it is added, so no two entries share an object.
			esColumnMetadata c;

		    // The only column marked as primary key; it does not set IsNullable, unlike the
		    // PaymentId column that follows.
		    c = new esColumnMetadata("EbppPaymentId",  0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "EbppPaymentId";
			c.IsInPrimaryKey = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("PaymentId",  1, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "PaymentId";
			c.IsNullable = true;
   			m_columns.Add(c);


			// UniqueKey is capped at 100 characters and, like DocType and PaymentType, does not
			// set IsNullable.
			c = new esColumnMetadata("UniqueKey",  2, typeof(System.String), esSystemType.String);
			c.PropertyName = "UniqueKey";
			c.CharacterMaxLength = 100;
			m_columns.Add(c);


			// NumericPrecision 5 fits the Int16 range, whose largest value, 32767, has five
			// digits.
			c = new esColumnMetadata("DocType",  3, typeof(System.Int16), esSystemType.Int16);
			c.PropertyName = "DocType";
			c.NumericPrecision = 5;
			m_columns.Add(c);


			c = new esColumnMetadata("PaymentType",  4, typeof(System.Int16), esSystemType.Int16);
			c.PropertyName = "PaymentType";
			c.NumericPrecision = 5;
			m_columns.Add(c);


			c = new esColumnMetadata("EbppId",  5, typeof(System.String), esSystemType.String);
			c.PropertyName = "EbppId";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("BenAddr1",  6, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenAddr1";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("BenAddr2",  7, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenAddr2";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("BenAddr3",  8, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenAddr3";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("BenAddr4",  9, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenAddr4";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("BenAccount",  10, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenAccount";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("BenReference",  11, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenReference";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("BankAddr1",  12, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankAddr1";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("BankAddr2",  13, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankAddr2";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("BankAddr3",  14, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankAddr3";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("BankAddr4",  15, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankAddr4";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("BankAccount",  16, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankAccount";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("BankBic",  17, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankBic";
			c.CharacterMaxLength = 11;
			c.IsNullable = true;
   			m_columns.Add(c);


			// BankBc is held as Int32, with precision 10 matching the ten digits of int.MaxValue
			// (2147483647).
			c = new esColumnMetadata("BankBc",  18, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "BankBc";
			c.NumericPrecision = 10;
			c.IsNullable = true;
   			m_columns.Add(c);


			// ComReference gets a maximum length of 27 characters here, shorter than the 50 used
			// by the nearby reference and account columns.
			c = new esColumnMetadata("ComReference",  19, typeof(System.String), esSystemType.String);
			c.PropertyName = "ComReference";
			c.CharacterMaxLength = 27;
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("CodeLine",  20, typeof(System.String), esSystemType.String);
			c.PropertyName = "CodeLine";
			c.CharacterMaxLength = 100;
			c.IsNullable = true;
   			m_columns.Add(c);


			// Precision 16 with scale 2 leaves 14 digits before the decimal point, so the largest
			// value the column can describe is 99999999999999.99.
			c = new esColumnMetadata("Amount",  21, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = "Amount";
			c.NumericPrecision = 16;
			c.NumericScale = 2;
   			m_columns.Add(c);


			// Currency is limited to three characters and does not set IsNullable, unlike the
			// invoice and address fields around it.
			c = new esColumnMetadata("Currency",  22, typeof(System.String), esSystemType.String);
			c.PropertyName = "Currency";
			c.CharacterMaxLength = 3;
			m_columns.Add(c);


			// DueDate and InDate set neither a length nor IsNullable; the framework's defaults
			// apply to them.
			c = new esColumnMetadata("DueDate",  23, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = "DueDate";
			m_columns.Add(c);


			c = new esColumnMetadata("InDate",  24, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = "InDate";
			m_columns.Add(c);


			c = new esColumnMetadata("InvoiceType",  25, typeof(System.String), esSystemType.String);
			c.PropertyName = "InvoiceType";
			c.CharacterMaxLength = 3;
			c.IsNullable = true;
   			m_columns.Add(c);


			// PdfAvailable is a nullable Boolean flag that sits next to the PdfData byte column;
			// XmlAvailable and XmlData are set up the same way.
			c = new esColumnMetadata("PdfAvailable",  26, typeof(System.Boolean), esSystemType.Boolean);
			c.PropertyName = "PdfAvailable";
			c.IsNullable = true;
   			m_columns.Add(c);


			// 2147483647 is int.MaxValue, the largest length this int property can hold, and it is
			// given to both binary columns, PdfData and XmlData.
			c = new esColumnMetadata("PdfData",  27, typeof(System.Byte[]), esSystemType.ByteArray);
			c.PropertyName = "PdfData";
			c.CharacterMaxLength = 2147483647;
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("XmlAvailable",  28, typeof(System.Boolean), esSystemType.Boolean);
			c.PropertyName = "XmlAvailable";
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("XmlData",  29, typeof(System.Byte[]), esSystemType.ByteArray);
			c.PropertyName = "XmlData";
			c.CharacterMaxLength = 2147483647;
			c.IsNullable = true;
   			m_columns.Add(c);


			// DetailLink1 and DetailLink2 use 1073741823 as their length, which is 2^30 - 1, half
			// of int.MaxValue rounded down.
			c = new esColumnMetadata("DetailLink1",  30, typeof(System.String), esSystemType.String);
			c.PropertyName = "DetailLink1";
			c.CharacterMaxLength = 1073741823;
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("DetailLink2",  31, typeof(System.String), esSystemType.String);
			c.PropertyName = "DetailLink2";
			c.CharacterMaxLength = 1073741823;
			c.IsNullable = true;
   			m_columns.Add(c);


			// MandatorId is an Int32 that does not set IsNullable, while most of the beneficiary
			// and bank columns after it do.
			c = new esColumnMetadata("MandatorId",  32, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "MandatorId";
			c.NumericPrecision = 10;
			m_columns.Add(c);


			// The structured beneficiary fields (name, street, building, postcode, town, address
			// lines, country) follow the older BenAddr1-4 lines and use lengths of 70, 16, 35 and
			// 2 in place of 50.
			c = new esColumnMetadata("BenName",  33, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenName";
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("BenStrtNm",  34, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenStrtNm";
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("BenBldgNb",  35, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenBldgNb";
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("BenPstCd",  36, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenPstCd";
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("BenTwnNm",  37, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenTwnNm";
			c.CharacterMaxLength = 35;
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("BenAdrLine1",  38, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenAdrLine1";
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("BenAdrLine2",  39, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenAdrLine2";
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("BenCtry",  40, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenCtry";
			c.CharacterMaxLength = 2;
			c.IsNullable = true;
   			m_columns.Add(c);


			// BenAddressType and BankAddressType are the only Int32 columns in the structured
			// address groups, and neither sets IsNullable.
			c = new esColumnMetadata("BenAddressType",  41, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "BenAddressType";
			c.NumericPrecision = 10;
			m_columns.Add(c);


			c = new esColumnMetadata("BankName",  42, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankName";
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("BankStrtNm",  43, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankStrtNm";
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("BankBldgNb",  44, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankBldgNb";
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("BankPstCd",  45, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankPstCd";
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("BankTwnNm",  46, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankTwnNm";
			c.CharacterMaxLength = 35;
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("BankAdrLine1",  47, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankAdrLine1";
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("BankAdrLine2",  48, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankAdrLine2";
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("BankCtry",  49, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankCtry";
			c.CharacterMaxLength = 2;
			c.IsNullable = true;
   			m_columns.Add(c);


			c = new esColumnMetadata("BankAddressType",  50, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "BankAddressType";
			c.NumericPrecision = 10;
			m_columns.Add(c);
		}
		#endregion
		
		/// <summary>
		/// Returns the instance that static initialization created; it is already set by the time
		/// any static member is used, because both registration calls run first.
		/// </summary>
		static public EbppPaymentMetadata Meta()
		{
			return meta;
		}	
		
		/// <summary>
		/// Passes through the base class's m_dataID; this class never assigns it.
		/// </summary>
		public Guid DataID
		{
			get { return base.m_dataID; }
		}
		
		/// <summary>
		/// Always true, which tells the framework to look up metadata per provider through
		/// GetProviderMetadata rather than using a single map.
		/// </summary>
		public  bool MultiProviderMode
		{
			get { return true; }
		}

		/// <summary>
		/// Hands back the list built in the constructor; columns are in ordinal order, 0 to 50.
		/// </summary>
		public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}

		#region ColumnNames
		/// <summary>
		/// String constants for the database column names; each value matches the name passed to
		/// esColumnMetadata and AddTypeMap, so queries can refer to columns without literal
		/// strings.
		/// </summary>
		public class ColumnNames
		{ 
			 public const string EbppPaymentId = "EbppPaymentId";
			 public const string PaymentId = "PaymentId";
			 public const string UniqueKey = "UniqueKey";
			 public const string DocType = "DocType";
			 public const string PaymentType = "PaymentType";
			 public const string EbppId = "EbppId";
			 public const string BenAddr1 = "BenAddr1";
			 public const string BenAddr2 = "BenAddr2";
			 public const string BenAddr3 = "BenAddr3";
			 public const string BenAddr4 = "BenAddr4";
			 public const string BenAccount = "BenAccount";
			 public const string BenReference = "BenReference";
			 public const string BankAddr1 = "BankAddr1";
			 public const string BankAddr2 = "BankAddr2";
			 public const string BankAddr3 = "BankAddr3";
			 public const string BankAddr4 = "BankAddr4";
			 public const string BankAccount = "BankAccount";
			 public const string BankBic = "BankBic";
			 public const string BankBc = "BankBc";
			 public const string ComReference = "ComReference";
			 public const string CodeLine = "CodeLine";
			 public const string Amount = "Amount";
			 public const string Currency = "Currency";
			 public const string DueDate = "DueDate";
			 public const string InDate = "InDate";
			 public const string InvoiceType = "InvoiceType";
			 public const string PdfAvailable = "PdfAvailable";
			 public const string PdfData = "PdfData";
			 public const string XmlAvailable = "XmlAvailable";
			 public const string XmlData = "XmlData";
			 public const string DetailLink1 = "DetailLink1";
			 public const string DetailLink2 = "DetailLink2";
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
		/// Constants for the entity property names; here every value is the same as the one in
		/// ColumnNames because each column's PropertyName was set to its column name.
		/// </summary>
		public class PropertyNames
		{ 
			 public const string EbppPaymentId = "EbppPaymentId";
			 public const string PaymentId = "PaymentId";
			 public const string UniqueKey = "UniqueKey";
			 public const string DocType = "DocType";
			 public const string PaymentType = "PaymentType";
			 public const string EbppId = "EbppId";
			 public const string BenAddr1 = "BenAddr1";
			 public const string BenAddr2 = "BenAddr2";
			 public const string BenAddr3 = "BenAddr3";
			 public const string BenAddr4 = "BenAddr4";
			 public const string BenAccount = "BenAccount";
			 public const string BenReference = "BenReference";
			 public const string BankAddr1 = "BankAddr1";
			 public const string BankAddr2 = "BankAddr2";
			 public const string BankAddr3 = "BankAddr3";
			 public const string BankAddr4 = "BankAddr4";
			 public const string BankAccount = "BankAccount";
			 public const string BankBic = "BankBic";
			 public const string BankBc = "BankBc";
			 public const string ComReference = "ComReference";
			 public const string CodeLine = "CodeLine";
			 public const string Amount = "Amount";
			 public const string Currency = "Currency";
			 public const string DueDate = "DueDate";
			 public const string InDate = "InDate";
			 public const string InvoiceType = "InvoiceType";
			 public const string PdfAvailable = "PdfAvailable";
			 public const string PdfData = "PdfData";
			 public const string XmlAvailable = "XmlAvailable";
			 public const string XmlData = "XmlData";
			 public const string DetailLink1 = "DetailLink1";
			 public const string DetailLink2 = "DetailLink2";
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
		
		/// <summary>
		/// Picks the provider map by name, for example "esDefault" or "SQLITE", and runs that
		/// delegate; because each delegate caches its result, repeated calls return the same
		/// esProviderSpecificMetadata object.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// Dictionary indexer: a name that was never registered throws KeyNotFoundException
			// here, before the null check below is reached.
			MapToMeta mapMethod = mapDelegates[mapName];

		
			// Returns null only when a registered key holds a null delegate.
			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}

		#region MAP esDefault
		
		/// <summary>
		/// Called once from a static field initializer; it returns a dummy 0 only so the call can
		/// sit in an initializer expression.
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
			// Locks on the Type object so that the lazy creation of the shared dictionary and
			// instance below cannot run twice at once.
			lock (typeof(EbppPaymentMetadata))
			{
				// Whichever registration runs first creates the dictionary; with the current field
				// order that is the SQLITE one, so this branch is skipped here.
				if(EbppPaymentMetadata.mapDelegates == null)
				{
					EbppPaymentMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
			
				// Also reuses the instance created by the SQLITE registration, so both maps end up
				// cached on the same object.
				if(EbppPaymentMetadata.meta == null)
				{
					EbppPaymentMetadata.meta = new EbppPaymentMetadata();
				}

				// Dictionary.Add throws if "esDefault" is already present, so this method must run
				// only once per AppDomain.
				EbppPaymentMetadata.mapDelegates.Add("esDefault", new MapToMeta(meta.esDefault));
				// Calls the delegate right away so the map is built and cached during type
				// initialization, not on the first query.
				EbppPaymentMetadata.mapDelegates["esDefault"]("esDefault");
			}

			return 0;
		}	
		
		/// <summary>
		/// Builds the default map, whose type names (uniqueidentifier, nvarchar, smallint, bit,
		/// image) follow SQL Server naming; it is called with "esDefault" at registration, so the
		/// check below caches it under the same key that is read at the end.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// Cache guard: only the first call builds the map; later calls skip straight to the
			// lookup at the end.
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				// This local hides the static field meta inside the block; the name here refers to
				// the provider map under construction, not the singleton.
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


				// Each AddTypeMap pairs a column name with a database type name and a .NET type
				// name; the Guid key columns map to uniqueidentifier here.
				meta.AddTypeMap("EbppPaymentId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("PaymentId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("UniqueKey", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DocType", new esTypeMap("smallint", "System.Int16"));
				meta.AddTypeMap("PaymentType", new esTypeMap("smallint", "System.Int16"));
				meta.AddTypeMap("EbppId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAddr1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAddr2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAddr3", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAddr4", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAccount", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenReference", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAddr1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAddr2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAddr3", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAddr4", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAccount", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankBic", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankBc", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("ComReference", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CodeLine", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Amount", new esTypeMap("decimal", "System.Decimal"));
				meta.AddTypeMap("Currency", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DueDate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("InDate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("InvoiceType", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("PdfAvailable", new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("PdfData", new esTypeMap("image", "System.Byte[]"));
				meta.AddTypeMap("XmlAvailable", new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("XmlData", new esTypeMap("image", "System.Byte[]"));
				meta.AddTypeMap("DetailLink1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DetailLink2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MandatorId", new esTypeMap("int", "System.Int32"));
				// The two AddressType entries come before the name and street entries, out of
				// column order; entries are keyed by column name, not by position.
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

				
				// Both reads and writes target the same EbppPayment table.
				meta.Source = "EbppPayment";
				meta.Destination = "EbppPayment";
				
				// Insert, update, delete, load-all and load-by-key go through these stored
				// procedures; the SQLITE map sets the same five names.
				meta.spInsert = "proc_EbppPaymentInsert";				
				meta.spUpdate = "proc_EbppPaymentUpdate";		
				meta.spDelete = "proc_EbppPaymentDelete";
				meta.spLoadAll = "proc_EbppPaymentLoadAll";
				meta.spLoadByPrimaryKey = "proc_EbppPaymentLoadByPrimaryKey";
				
				// Stored under the literal key "esDefault", which is also the key read back below.
				m_providerMetadataMaps["esDefault"] = meta;
			}

			// Returns the cached map whether or not this call built it.
			return m_providerMetadataMaps["esDefault"];
		}
		#endregion
		
		#region MAP SQLITE
		/// <summary>
		/// Same steps as RegisterDelegateesDefault, but for "SQLITE"; its initializer comes first,
		/// so this method creates the shared dictionary and the singleton instance.
		/// </summary>
		private static int RegisterDelegateSQLITE()
		{
			lock (typeof(EbppPaymentMetadata))
			{
				if(EbppPaymentMetadata.mapDelegates == null)
				{
					EbppPaymentMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
			
				if(EbppPaymentMetadata.meta == null)
				{
					EbppPaymentMetadata.meta = new EbppPaymentMetadata();
				}

				// Binds the delegate to the singleton, so the SQLITE map is cached in the same
				// m_providerMetadataMaps as the default one.
				EbppPaymentMetadata.mapDelegates.Add("SQLITE", new MapToMeta(meta.SQLITE));
				EbppPaymentMetadata.mapDelegates["SQLITE"]("SQLITE");
			}

			return 0;
		}	
		
		/// <summary>
		/// Builds the SQLite map; the column list is the same as in esDefault, but several database
		/// and .NET types differ.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


				// Guid columns are mapped to nvarchar with System.String here, while the column
				// metadata and the default map use System.Guid.
				meta.AddTypeMap("EbppPaymentId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("PaymentId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("UniqueKey", new esTypeMap("nvarchar", "System.String"));
				// The two Int16 columns become integer with System.Int32 in this map, while the
				// default map keeps smallint with System.Int16.
				meta.AddTypeMap("DocType", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("PaymentType", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("EbppId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAddr1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAddr2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAddr3", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAddr4", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAccount", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenReference", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAddr1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAddr2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAddr3", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAddr4", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAccount", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankBic", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankBc", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("ComReference", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CodeLine", new esTypeMap("nvarchar", "System.String"));
				// Amount is numeric here and decimal in the default map; both pair it with
				// System.Decimal.
				meta.AddTypeMap("Amount", new esTypeMap("numeric", "System.Decimal"));
				meta.AddTypeMap("Currency", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DueDate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("InDate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("InvoiceType", new esTypeMap("nvarchar", "System.String"));
				// Boolean flags use boolean here in place of bit, and the two byte columns use
				// blob in place of image.
				meta.AddTypeMap("PdfAvailable", new esTypeMap("boolean", "System.Boolean"));
				meta.AddTypeMap("PdfData", new esTypeMap("blob", "System.Byte[]"));
				meta.AddTypeMap("XmlAvailable", new esTypeMap("boolean", "System.Boolean"));
				meta.AddTypeMap("XmlData", new esTypeMap("blob", "System.Byte[]"));
				meta.AddTypeMap("DetailLink1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DetailLink2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MandatorId", new esTypeMap("integer", "System.Int32"));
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

				
				meta.Source = "EbppPayment";
				meta.Destination = "EbppPayment";
				
				meta.spInsert = "proc_EbppPaymentInsert";				
				meta.spUpdate = "proc_EbppPaymentUpdate";		
				meta.spDelete = "proc_EbppPaymentDelete";
				meta.spLoadAll = "proc_EbppPaymentLoadAll";
				meta.spLoadByPrimaryKey = "proc_EbppPaymentLoadByPrimaryKey";
				
				// Stored under the literal key "SQLITE", matching the name passed in at
				// registration.
				m_providerMetadataMaps["SQLITE"] = meta;
			}

			return m_providerMetadataMaps["SQLITE"];
		}
		#endregion
		
		/// <summary>
		/// Static initializers run in textual order, so this SQLITE registration runs before the
		/// esDefault one on the next line.
		/// </summary>
		static private int _SQLITE = RegisterDelegateSQLITE();
		/// <summary>
		/// After this line, mapDelegates holds both keys and both provider maps are already built.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();

		/// <summary>
		/// Has no initializer on purpose: it is declared after the registration fields, and an
		/// initializer here would run after them and overwrite the instance they created.
		/// </summary>
		private static EbppPaymentMetadata meta;
		/// <summary>
		/// Also has no initializer, for the same reason; it maps provider names to delegates bound
		/// to the singleton instance.
		/// </summary>
		protected static Dictionary<string, MapToMeta> mapDelegates;
		
	}
}
