/*
 * Describes the Payment table to the EntitySpaces runtime. It holds column metadata (ordinals, CLR
 * types, lengths, precision, nullability and key) and, for an "SQLITE" map and an "esDefault" map,
 * provider type maps plus table and stored procedure names. During type initialization the two
 * static field initializers run in textual order. The first creates the shared delegate dictionary
 * and the single PaymentMetadata instance; each then registers a builder bound to that instance
 * and calls it once, so its provider map is built and cached up front. Callers reach the singleton
 * through Meta() and ask GetProviderMetadata for a map by name, which hands back the cached
 * object. The nested ColumnNames and PropertyNames classes hold the same 55 names as constants.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Column metadata and both provider maps live on one instance created during type
	/// initialization. The constructor is protected, so code outside this class and its subclasses
	/// reaches that instance through Meta().
	/// </summary>
	[Serializable]
	public class PaymentMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// The singleton returned by Meta(). Whichever registration method runs first creates it.
		/// The delegates in mapDelegates are bound to this instance, so its m_providerMetadataMaps
		/// is where the provider maps are cached.
		/// </summary>
		private static PaymentMetadata meta;
		/// <summary>
		/// Maps a provider map name, "SQLITE" or "esDefault", to the method that builds or returns
		/// that map. Dictionary.Add throws ArgumentException on a duplicate key, so each name can
		/// be registered only once.
		/// </summary>
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;

		/// <summary>
		/// Runs from the _SQLITE field initializer. It creates the shared dictionary and the
		/// singleton if they are still null, then registers the SQLITE builder under its name. It
		/// calls the builder once so the map is cached before anyone asks for it. The int result
		/// exists only so the call can serve as a field initializer.
		/// </summary>
		private static int RegisterDelegateSQLITE()
		{
			lock (typeof(PaymentMetadata))
			{			
				// Both registration methods repeat these null checks, so the one that runs first
				// creates the dictionary and the instance and the other reuses them.
				if( PaymentMetadata.mapDelegates == null)
				{
					PaymentMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();				
				}
				
				if (PaymentMetadata.meta == null)
				{
					PaymentMetadata.meta = new PaymentMetadata();
                }

                // The delegate is bound to the singleton, not to whichever instance later calls
                // GetProviderMetadata, so every lookup reads and fills the singleton's cache.
                MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				// Add throws if "SQLITE" is already a key; type initialization runs this method
				// once, so the name is added once.
				mapDelegates.Add("SQLITE", mapMethod);
				// Calling the builder here builds the SQLITE map during type initialization. The
				// returned map is discarded because it is now stored in m_providerMetadataMaps.
				mapMethod("SQLITE");		
			}
			return 0;
		}

		/// <summary>
		/// Builds the SQLITE provider map on the first call and returns the cached object
		/// afterwards. Registration and GetProviderMetadata both pass "SQLITE", the only key this
		/// delegate is stored under, so the ContainsKey check agrees with the fixed key used to
		/// store and return the map.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				// This local meta hides the static singleton field of the same name; inside this
				// block meta is the new provider map, not the PaymentMetadata instance.
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

				// Each type map pairs a column name with a provider type name and a CLR type name;
				// the lookup is by name, so the order of these calls does not matter. In this map
				// the four Guid columns are given as nvarchar strings and PaymentType as an
				// integer mapped to Int32. The esDefault map uses uniqueidentifier and smallint
				// for the same columns.
				meta.AddTypeMap("PaymentId", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("AccountId", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("CategoryId", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("PaymentListId", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("PaymentType", new esTypeMap("integer", "System.Int32"));			
				meta.AddTypeMap("DueDate", new esTypeMap("datetime", "System.DateTime"));			
				meta.AddTypeMap("Archived", new esTypeMap("datetime", "System.DateTime"));			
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
				// Abroad maps to the boolean type name here and to bit in esDefault; both carry
				// System.Boolean.
				meta.AddTypeMap("Abroad", new esTypeMap("boolean", "System.Boolean"));			
				meta.AddTypeMap("Currency", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("Country", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("Flag", new esTypeMap("integer", "System.Int32"));			
				meta.AddTypeMap("VisumUser1", new esTypeMap("integer", "System.Int32"));			
				meta.AddTypeMap("VisumUser2", new esTypeMap("integer", "System.Int32"));			
				meta.AddTypeMap("CMFibuName", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("CMPeriodeId", new esTypeMap("integer", "System.Int32"));			
				meta.AddTypeMap("CMBookingId", new esTypeMap("integer", "System.Int32"));			
				meta.AddTypeMap("SELLAZAStatusFlag", new esTypeMap("integer", "System.Int32"));			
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
				meta.AddTypeMap("QRCode", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("QRManuallyCreated", new esTypeMap("integer", "System.Int32"));			
				
				
				
				// Source and Destination both name the Payment table, so reads and writes go to
				// the same table.
				meta.Source = "Payment";
				meta.Destination = "Payment";
				
				// These five stored procedure names are identical in both provider maps, so
				// renaming a procedure means editing SQLITE and esDefault alike.
				meta.spInsert = "proc_PaymentInsert";
				meta.spUpdate = "proc_PaymentUpdate";
				meta.spDelete = "proc_PaymentDelete";
				meta.spLoadAll = "proc_PaymentLoadAll";
				meta.spLoadByPrimaryKey = "proc_PaymentLoadByPrimaryKey";
				
				// Storing under the fixed "SQLITE" key is what makes every later call skip the
				// build and return this same object.
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}
			
			return this.m_providerMetadataMaps["SQLITE"];
		}

		/// <summary>
		/// Builds the 55 column descriptors in ordinal order, from 0 for PaymentId through 54 for
		/// QRManuallyCreated. Each descriptor gets its column name, ordinal, CLR type and
		/// EntitySpaces system type, and a property name equal to the column name. Where set, it
		/// also gets a length, precision, scale, key flag or nullability flag.
		/// </summary>
		protected PaymentMetadata()
		{	
			// m_columns is the base-class field that the Columns property hands out.
			m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

			// PaymentId is the only column marked as part of the primary key, so the key is a
			// single Guid.
			c = new esColumnMetadata("PaymentId", 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "PaymentId";
			c.IsInPrimaryKey = true;			
			m_columns.Add(c);
			
			// The columns that never set IsNullable are AccountId, PaymentId, PaymentType,
			// DueDate, Amount, Abroad, Currency, MandatorId, BenAddressType, BankAddressType and
			// QRManuallyCreated. Every other column sets IsNullable to true.
			c = new esColumnMetadata("AccountId", 1, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "AccountId";
			m_columns.Add(c);
			
			c = new esColumnMetadata("CategoryId", 2, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "CategoryId";
			c.IsNullable = true;			
			m_columns.Add(c);
			
			c = new esColumnMetadata("PaymentListId", 3, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "PaymentListId";
			c.IsNullable = true;			
			m_columns.Add(c);
			
			// PaymentType is an Int16 with precision 5, matching the five digits of Int16's
			// largest value, 32767.
			c = new esColumnMetadata("PaymentType", 4, typeof(System.Int16), esSystemType.Int16);
			c.PropertyName = "PaymentType";
			c.NumericPrecision = 5;
			m_columns.Add(c);
			
			c = new esColumnMetadata("DueDate", 5, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = "DueDate";
			m_columns.Add(c);
			
			c = new esColumnMetadata("Archived", 6, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = "Archived";
			c.IsNullable = true;			
			m_columns.Add(c);
			
			// Precision 16 with scale 2 leaves 14 digits before the decimal point, so the largest
			// value this column describes is 99999999999999.99.
			c = new esColumnMetadata("Amount", 7, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = "Amount";
			c.NumericPrecision = 16;
			c.NumericScale = 2;
			m_columns.Add(c);
			
			// String columns carry CharacterMaxLength; BenAccount, for example, holds at most 50
			// characters.
			c = new esColumnMetadata("BenAccount", 8, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenAccount";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;			
			m_columns.Add(c);
			
			c = new esColumnMetadata("BenAddr1", 9, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenAddr1";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;			
			m_columns.Add(c);
			
			c = new esColumnMetadata("BenAddr2", 10, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenAddr2";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;			
			m_columns.Add(c);
			
			c = new esColumnMetadata("BenAddr3", 11, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenAddr3";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;			
			m_columns.Add(c);
			
			c = new esColumnMetadata("BenAddr4", 12, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenAddr4";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;			
			m_columns.Add(c);
			
			c = new esColumnMetadata("BankAccount", 13, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankAccount";
			c.CharacterMaxLength = 30;
			c.IsNullable = true;			
			m_columns.Add(c);
			
			c = new esColumnMetadata("BankBIC", 14, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankBIC";
			c.CharacterMaxLength = 12;
			c.IsNullable = true;			
			m_columns.Add(c);
			
			c = new esColumnMetadata("BankBC", 15, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "BankBC";
			c.NumericPrecision = 10;
			c.IsNullable = true;			
			m_columns.Add(c);
			
			c = new esColumnMetadata("BankAddr1", 16, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankAddr1";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;			
			m_columns.Add(c);
			
			c = new esColumnMetadata("BankAddr2", 17, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankAddr2";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;			
			m_columns.Add(c);
			
			c = new esColumnMetadata("BankAddr3", 18, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankAddr3";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;			
			m_columns.Add(c);
			
			c = new esColumnMetadata("BankAddr4", 19, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankAddr4";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;			
			m_columns.Add(c);
			
			c = new esColumnMetadata("BankInstruction", 20, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankInstruction";
			c.CharacterMaxLength = 120;
			c.IsNullable = true;			
			m_columns.Add(c);
			
			c = new esColumnMetadata("Bookingtext", 21, typeof(System.String), esSystemType.String);
			c.PropertyName = "Bookingtext";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;			
			m_columns.Add(c);
			
			c = new esColumnMetadata("ComReference", 22, typeof(System.String), esSystemType.String);
			c.PropertyName = "ComReference";
			c.CharacterMaxLength = 27;
			c.IsNullable = true;			
			m_columns.Add(c);
			
			c = new esColumnMetadata("Message", 23, typeof(System.String), esSystemType.String);
			c.PropertyName = "Message";
			c.CharacterMaxLength = 120;
			c.IsNullable = true;			
			m_columns.Add(c);
			
			c = new esColumnMetadata("Abroad", 24, typeof(System.Boolean), esSystemType.Boolean);
			c.PropertyName = "Abroad";
			m_columns.Add(c);
			
			// Currency is required and limited to 3 characters. Country, BenCtry and BankCtry
			// allow 4, 2 and 2 characters and may be null.
			c = new esColumnMetadata("Currency", 25, typeof(System.String), esSystemType.String);
			c.PropertyName = "Currency";
			c.CharacterMaxLength = 3;
			m_columns.Add(c);
			
			c = new esColumnMetadata("Country", 26, typeof(System.String), esSystemType.String);
			c.PropertyName = "Country";
			c.CharacterMaxLength = 4;
			c.IsNullable = true;			
			m_columns.Add(c);
			
			c = new esColumnMetadata("Flag", 27, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "Flag";
			c.NumericPrecision = 10;
			c.IsNullable = true;			
			m_columns.Add(c);
			
			c = new esColumnMetadata("VisumUser1", 28, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "VisumUser1";
			c.NumericPrecision = 10;
			c.IsNullable = true;			
			m_columns.Add(c);
			
			c = new esColumnMetadata("VisumUser2", 29, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "VisumUser2";
			c.NumericPrecision = 10;
			c.IsNullable = true;			
			m_columns.Add(c);
			
			c = new esColumnMetadata("CMFibuName", 30, typeof(System.String), esSystemType.String);
			c.PropertyName = "CMFibuName";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;			
			m_columns.Add(c);
			
			c = new esColumnMetadata("CMPeriodeId", 31, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "CMPeriodeId";
			c.NumericPrecision = 10;
			c.IsNullable = true;			
			m_columns.Add(c);
			
			c = new esColumnMetadata("CMBookingId", 32, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "CMBookingId";
			c.NumericPrecision = 10;
			c.IsNullable = true;			
			m_columns.Add(c);
			
			c = new esColumnMetadata("SELLAZAStatusFlag", 33, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "SELLAZAStatusFlag";
			c.NumericPrecision = 10;
			// The Description records that this status stays null for payments other than Pain001
			// ones, which the IsNullable flag below allows.
			c.Description = "Zahlungsstatus (Null bei nicht Pain001-Zahlungen)";
			c.IsNullable = true;			
			m_columns.Add(c);
			
			c = new esColumnMetadata("MandatorId", 34, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "MandatorId";
			c.NumericPrecision = 10;
			m_columns.Add(c);
			
			// Ordinals 35 to 42 split the beneficiary's name and address into separate parts, next
			// to the four free-text BenAddr lines at ordinals 9 to 12.
			c = new esColumnMetadata("BenName", 35, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenName";
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("BenStrtNm", 36, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenStrtNm";
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("BenBldgNb", 37, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenBldgNb";
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("BenPstCd", 38, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenPstCd";
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("BenTwnNm", 39, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenTwnNm";
			c.CharacterMaxLength = 35;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("BenAdrLine1", 40, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenAdrLine1";
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("BenAdrLine2", 41, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenAdrLine2";
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("BenCtry", 42, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenCtry";
			c.CharacterMaxLength = 2;
			c.IsNullable = true;
			m_columns.Add(c);

			// BenAddressType comes at ordinal 43, after the beneficiary address parts, and is
			// required. BankAddressType at ordinal 52 follows the same pattern for the bank
			// columns.
			c = new esColumnMetadata("BenAddressType", 43, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "BenAddressType";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("BankName", 44, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankName";
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("BankStrtNm", 45, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankStrtNm";
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("BankBldgNb", 46, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankBldgNb";
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("BankPstCd", 47, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankPstCd";
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("BankTwnNm", 48, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankTwnNm";
			c.CharacterMaxLength = 35;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("BankAdrLine1", 49, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankAdrLine1";
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("BankAdrLine2", 50, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankAdrLine2";
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("BankCtry", 51, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankCtry";
			c.CharacterMaxLength = 2;
			c.IsNullable = true;
			m_columns.Add(c);

            c = new esColumnMetadata("BankAddressType", 52, typeof(System.Int32), esSystemType.Int32);
            c.PropertyName = "BankAddressType";
            c.NumericPrecision = 10;
            m_columns.Add(c);

            // QRCode allows up to 2048 characters, far longer than any other string column here,
            // whose limit is at most 120.
            c = new esColumnMetadata("QRCode", 53, typeof(System.String), esSystemType.String);
            c.PropertyName = "QRCode";
            c.CharacterMaxLength = 2048;
            c.IsNullable = true;
            m_columns.Add(c);

            // QRManuallyCreated is the last column, ordinal 54, and is a required Int32.
            c = new esColumnMetadata("QRManuallyCreated", 54, typeof(System.Int32), esSystemType.Int32);
            c.PropertyName = "QRManuallyCreated";
            c.NumericPrecision = 10;
            m_columns.Add(c);
        }

        /// <summary>
        ///		Static method that returns an instance of the PaymentMetadata class.
        /// </summary>
        /// <returns>
        ///		A PaymentMetadata object.
        ///	</returns>
        static public new PaymentMetadata Meta()
		{
			// Returns the singleton. Reading the static meta field triggers the static field
			// initializers first, so the object is already constructed and both provider maps are
			// cached.
			return meta;
		}	
		
		
		/// <summary>
		/// Read from the base class; this class does not set m_dataID itself.
		/// </summary>
		public Guid DataID
		{
			get { return base.m_dataID; }
		}

		/// <summary>
		/// Fixed at true. The class supplies two provider maps, chosen by name through
		/// GetProviderMetadata.
		/// </summary>
		public bool MultiProviderMode	
		{
			get { return true; }
		}	

		/// <summary>
		/// Returns the same collection object the constructor filled, so changes made through it
		/// are seen by every user of the singleton.
		/// </summary>
		public esColumnMetadataCollection Columns	 
		{
			get { return base.m_columns; }
		}
				
		/// <summary>
		/// Looks up the builder registered for mapName and runs it; for "SQLITE" or "esDefault"
		/// this returns the map cached during type initialization. Names are matched with the
		/// dictionary's default case-sensitive comparison. A name that was never registered makes
		/// the indexer throw KeyNotFoundException.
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
		
		#region MAP delegates

		/// <summary>
		/// Static field initializers run once, in textual order, during type initialization, so
		/// this line registers the SQLITE map before the next line registers esDefault. Each field
		/// only keeps the 0 its method returns.
		/// </summary>
		static private int _SQLITE = PaymentMetadata.RegisterDelegateSQLITE();
		static private int _esDefault = PaymentMetadata.RegisterDelegateesDefault();
		/// <summary>
		/// Same steps as RegisterDelegateSQLITE, for the esDefault map. It reuses or creates the
		/// dictionary and the singleton, registers the bound builder under "esDefault" and calls it
		/// once to cache the map.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			lock (typeof(PaymentMetadata))
			{
				if (PaymentMetadata.mapDelegates == null)
				{
					PaymentMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}
				
				if (PaymentMetadata.meta == null)
				{
					PaymentMetadata.meta = new PaymentMetadata();
				}
				
				// Bound to the singleton like the SQLITE delegate, so both maps are cached on the
				// same instance.
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;	
		}		

		/// <summary>
		/// Builds the esDefault map on first use and returns the cached object afterwards, caching
		/// it the same way SQLITE does under its own fixed key. Here the provider type names line
		/// up with the CLR types declared in the constructor. The Guid columns use
		/// uniqueidentifier, PaymentType smallint, Abroad bit, Amount decimal and the Int32 columns
		/// int.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				// As in SQLITE, this local meta hides the static singleton field for the rest of
				// the block.
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

				meta.AddTypeMap("PaymentId", new esTypeMap("uniqueidentifier", "System.Guid"));			
				meta.AddTypeMap("AccountId", new esTypeMap("uniqueidentifier", "System.Guid"));			
				meta.AddTypeMap("CategoryId", new esTypeMap("uniqueidentifier", "System.Guid"));			
				meta.AddTypeMap("PaymentListId", new esTypeMap("uniqueidentifier", "System.Guid"));			
				meta.AddTypeMap("PaymentType", new esTypeMap("smallint", "System.Int16"));			
				meta.AddTypeMap("DueDate", new esTypeMap("datetime", "System.DateTime"));			
				meta.AddTypeMap("Archived", new esTypeMap("datetime", "System.DateTime"));			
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
				meta.AddTypeMap("VisumUser1", new esTypeMap("int", "System.Int32"));			
				meta.AddTypeMap("VisumUser2", new esTypeMap("int", "System.Int32"));			
				meta.AddTypeMap("CMFibuName", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("CMPeriodeId", new esTypeMap("int", "System.Int32"));			
				meta.AddTypeMap("CMBookingId", new esTypeMap("int", "System.Int32"));			
				meta.AddTypeMap("SELLAZAStatusFlag", new esTypeMap("int", "System.Int32"));			
				meta.AddTypeMap("MandatorId", new esTypeMap("int", "System.Int32"));			
				meta.AddTypeMap("Id", new esTypeMap("uniqueidentifier", "System.Guid"));			
				meta.AddTypeMap("BenAddressType", new esTypeMap("int", "System.Int32"));			
				meta.AddTypeMap("BankAddressType", new esTypeMap("int", "System.Int32"));			
				meta.AddTypeMap("QRManuallyCreated", new esTypeMap("int", "System.Int32"));			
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
				
				
				
				// The table and stored procedure names below match the SQLITE map exactly; only
				// the type maps differ between the two.
				meta.Source = "Payment";
				meta.Destination = "Payment";
				
				meta.spInsert = "proc_PaymentInsert";
				meta.spUpdate = "proc_PaymentUpdate";
				meta.spDelete = "proc_PaymentDelete";
				meta.spLoadAll = "proc_PaymentLoadAll";
				meta.spLoadByPrimaryKey = "proc_PaymentLoadByPrimaryKey";
				
				// Stored under the fixed key, so GetProviderMetadata("esDefault") returns this
				// same object on every later call.
				this.m_providerMetadataMaps["esDefault"] = meta;
			}
			
			return this.m_providerMetadataMaps["esDefault"];
		}	
		#endregion
				
		/// <summary>
		/// One constant for each of the 55 columns, each equal to the name passed to
		/// esColumnMetadata in the constructor, so other code can name a column without repeating a
		/// literal.
		/// </summary>
		public  class ColumnNames
		{
            public const string PaymentId = "PaymentId";
            public const string AccountId = "AccountId";
            public const string CategoryId = "CategoryId";
            public const string PaymentListId = "PaymentListId";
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
            public const string VisumUser1 = "VisumUser1";
            public const string VisumUser2 = "VisumUser2";
            public const string CMFibuName = "CMFibuName";
            public const string CMPeriodeId = "CMPeriodeId";
            public const string CMBookingId = "CMBookingId";
            public const string SELLAZAStatusFlag = "SELLAZAStatusFlag";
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
            public const string QRManuallyCreated = "QRManuallyCreated";
            public const string QRCode = "QRCode";
		}
		 
		/// <summary>
		/// Each constant equals its ColumnNames counterpart because the constructor sets every
		/// PropertyName to the column name. Changing a property name means changing that assignment
		/// and this constant together.
		/// </summary>
		public  class PropertyNames
		{
            public const string PaymentId = "PaymentId";
            public const string AccountId = "AccountId";
            public const string CategoryId = "CategoryId";
            public const string PaymentListId = "PaymentListId";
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
            public const string VisumUser1 = "VisumUser1";
            public const string VisumUser2 = "VisumUser2";
            public const string CMFibuName = "CMFibuName";
            public const string CMPeriodeId = "CMPeriodeId";
            public const string CMBookingId = "CMBookingId";
            public const string SELLAZAStatusFlag = "SELLAZAStatusFlag";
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
            public const string QRManuallyCreated = "QRManuallyCreated";
            public const string QRCode = "QRCode";
		}
		
	}
}
