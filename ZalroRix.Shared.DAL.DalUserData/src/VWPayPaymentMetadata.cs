/*
 * Describes the VWPayPayment source to EntitySpaces. The constructor builds an ordered list of 80
 * columns with their CLR types, lengths, precision and nullability. Two provider maps, "SQLITE"
 * and "esDefault", add per-column database type names, the source and destination name and the
 * stored procedure names. When the type is initialised, the two static fields at the end call the
 * registration methods in declaration order. The first call creates the shared delegate registry
 * and the single metadata instance, and each call registers its map builder and builds that map at
 * once. Callers then get the instance through Meta() and ask for a map by name through
 * GetProviderMetadata.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Marked serializable so an instance can go through .NET serialization together with its
	/// esMetadata base; the static registry and static instance fields are not part of an
	/// instance's serialized state.
	/// </summary>
	[Serializable]
	public class VWPayPaymentMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// The one shared instance. Whichever registration method runs first under the type lock
		/// creates it, and Meta() hands it out. Both map delegates are bound to it, so both maps
		/// land in the same m_providerMetadataMaps cache.
		/// </summary>
		private static VWPayPaymentMetadata meta;
		/// <summary>
		/// Registry from map name to the method that builds that map. The two registration methods
		/// fill it with exactly the keys "SQLITE" and "esDefault", and GetProviderMetadata reads
		/// it. Dictionary.Add throws on a repeated key, so each registration may run only once.
		/// </summary>
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;
	
		/// <summary>
		/// Runs once, from the _SQLITE field initializer. It creates the registry and the shared
		/// instance if they are still null, then registers the SQLITE builder and calls it straight
		/// away, so the SQLite map is cached before any caller asks for it. The int result exists
		/// only so the call can sit in a static field initializer.
		/// </summary>
		private static int RegisterDelegateSQLITE() 
		{
			// Locking on the Type object serialises this method with RegisterDelegateesDefault, so
			// the registry and the instance are each created once; whichever method runs first
			// creates them and the other reuses them.
			lock (typeof(VWPayPaymentMetadata))
			{
				if(VWPayPaymentMetadata.mapDelegates == null)
				{
					VWPayPaymentMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}
				
				// Created here only if RegisterDelegateesDefault has not already done so; running
				// the constructor builds the full column list before any map is attached.
				if (meta == null)
				{
					meta = new VWPayPaymentMetadata();
				}
				
				// The delegate is bound to the shared instance rather than a new one, so the map
				// it builds is stored in that instance's cache.
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				// Add rather than the indexer: a second call of this method would throw
				// ArgumentException for the duplicate "SQLITE" key instead of silently replacing
				// the entry.
				mapDelegates.Add("SQLITE", mapMethod);
				// Calling the builder here builds the SQLite map eagerly. The name passed is the
				// same key the builder stores the map under.
				mapMethod("SQLITE");
			}

			return 0;
		}		
	
		/// <summary>
		/// Builds the SQLite provider map on the first call and caches it in m_providerMetadataMaps
		/// under "SQLITE"; later calls skip the block and return the cached object. Inside the
		/// block, the local named meta is an esProviderSpecificMetadata and hides the static field
		/// of the same name, so nothing here touches the shared instance.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			// Through the registry this method is only invoked with "SQLITE", the same literal key
			// the map is stored and returned under below.
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				// The map under construction; it becomes visible to other callers only when it is
				// put into the cache at the end of the block.
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
				
				// In this map the three Guid columns (PayPaymentId, PaymentId, CategoryId) are
				// given as nvarchar with System.String, while the column list types them as Guid;
				// the esDefault map uses uniqueidentifier with System.Guid for the same three.
				meta.AddTypeMap("PayPaymentId", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("PaymentId", new esTypeMap("nvarchar", "System.String"));			
				// Both DateTime columns, PayDueDate and DueDate, are datetime with System.DateTime
				// in both provider maps.
				meta.AddTypeMap("PayDueDate", new esTypeMap("datetime", "System.DateTime"));			
				meta.AddTypeMap("PayTechBankName", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("PayBankDescription", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("CategoryId", new esTypeMap("nvarchar", "System.String"));			
				// Here the Int16 columns (PaymentType and Flag1 to Flag3) and the Int32 columns
				// alike are given as integer with System.Int32.
				meta.AddTypeMap("PaymentType", new esTypeMap("integer", "System.Int32"));			
				meta.AddTypeMap("Number", new esTypeMap("nvarchar", "System.String"));			
				// Type maps are keyed by property name, so this key is "Bc" (PropertyNames.Bc) and
				// not the column name "BC" (ColumnNames.Bc).
				meta.AddTypeMap("Bc", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("Type", new esTypeMap("integer", "System.Int32"));			
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderAddr1", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderAddr2", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderAddr3", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderAddr4", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("AccountCurrency", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("DueDate", new esTypeMap("datetime", "System.DateTime"));			
				// numeric with System.Decimal. The precision of 16 and scale of 2 come from the
				// column list, not from this map.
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
				// The two Boolean columns, Abroad and Salary, are boolean here and bit in the
				// esDefault map.
				meta.AddTypeMap("Abroad", new esTypeMap("boolean", "System.Boolean"));			
				meta.AddTypeMap("Currency", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("Country", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("Flag", new esTypeMap("integer", "System.Int32"));			
				meta.AddTypeMap("PayValnerelClearingNo", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("VisumUser1", new esTypeMap("integer", "System.Int32"));			
				meta.AddTypeMap("VisumUser2", new esTypeMap("integer", "System.Int32"));			
				meta.AddTypeMap("CMFibuName", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("CMPeriodeId", new esTypeMap("integer", "System.Int32"));			
				meta.AddTypeMap("CMBookingId", new esTypeMap("integer", "System.Int32"));			
				meta.AddTypeMap("ListName", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("DtaAbsId", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("DtaAufId", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("Salary", new esTypeMap("boolean", "System.Boolean"));			
				meta.AddTypeMap("Flag1", new esTypeMap("integer", "System.Int32"));			
				meta.AddTypeMap("Flag2", new esTypeMap("integer", "System.Int32"));			
				meta.AddTypeMap("Flag3", new esTypeMap("integer", "System.Int32"));			
				meta.AddTypeMap("StringFlag", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderName", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderStrtNm", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderBldgNb", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderPstCd", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderTwnNm", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderAdrLine1", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderAdrLine2", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderCtry", new esTypeMap("nvarchar", "System.String"));			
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
				// QRCode has the widest limit in the column list, CharacterMaxLength 2048; both
				// maps give it plain nvarchar without a length.
				meta.AddTypeMap("QRCode", new esTypeMap("nvarchar", "System.String"));			
				
				
				// Source and Destination are both VWPayPayment, the same as in the esDefault map.
				meta.Source = "VWPayPayment";
				meta.Destination = "VWPayPayment";
				
				// The five stored procedure names match the esDefault map exactly, so a rename has
				// to be made in both maps.
				meta.spInsert = "proc_VWPayPaymentInsert";				
				meta.spUpdate = "proc_VWPayPaymentUpdate";		
				meta.spDelete = "proc_VWPayPaymentDelete";
				meta.spLoadAll = "proc_VWPayPaymentLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWPayPaymentLoadByPrimaryKey";
				
				// Stored under the fixed key "SQLITE" in the cache inherited from esMetadata; the
				// return below reads the same key.
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}
			
			// Returns the cached map itself, so every caller shares one esProviderSpecificMetadata
			// object.
			return this.m_providerMetadataMaps["SQLITE"];
		}

		/// <summary>
		/// Protected, so outside code gets the instance only through Meta(); the registration
		/// methods are the only creators shown. Builds m_columns with 80 entries whose ordinals run
		/// from 0 to 79 in the order they are added. Each entry gets a column name, CLR type and
		/// esSystemType, plus length, precision, scale and nullability where set. Provider maps are
		/// not touched here; the registration methods attach them afterwards.
		/// </summary>
		protected VWPayPaymentMetadata()
		{	
		
			m_columns = new esColumnMetadataCollection();
			// Reused for each column. Every block assigns a new object before setting properties,
			// so no setting carries over from the previous column.
			esColumnMetadata c;
	
			// Twelve columns never set IsNullable: PayPaymentId, PaymentId, PayDueDate,
			// PayTechBankName, Number, BC, Type, HolderAddr1, AccountCurrency and the three
			// AddressType columns. Every other column sets it to true.
			c = new esColumnMetadata("PayPaymentId", 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "PayPaymentId";
			m_columns.Add(c);
				
			c = new esColumnMetadata("PaymentId", 1, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "PaymentId";
			m_columns.Add(c);
				
			c = new esColumnMetadata("PayDueDate", 2, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = "PayDueDate";
			m_columns.Add(c);
				
			c = new esColumnMetadata("PayTechBankName", 3, typeof(System.String), esSystemType.String);
			c.PropertyName = "PayTechBankName";
			c.CharacterMaxLength = 50;
			m_columns.Add(c);
				
			c = new esColumnMetadata("PayBankDescription", 4, typeof(System.String), esSystemType.String);
			c.PropertyName = "PayBankDescription";
			c.CharacterMaxLength = 100;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("CategoryId", 5, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "CategoryId";
			c.IsNullable = true;
			m_columns.Add(c);
				
			// PaymentType is Int16 with precision 5, like Flag1 to Flag3; the esDefault map pairs
			// these columns with smallint.
			c = new esColumnMetadata("PaymentType", 6, typeof(System.Int16), esSystemType.Int16);
			c.PropertyName = "PaymentType";
			c.NumericPrecision = 5;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("Number", 7, typeof(System.String), esSystemType.String);
			c.PropertyName = "Number";
			c.CharacterMaxLength = 35;
			m_columns.Add(c);
				
			// The column name "BC" differs from the property name "Bc" only in case;
			// ColumnNames.Bc and PropertyNames.Bc keep the two spellings apart.
			c = new esColumnMetadata("BC", 8, typeof(System.String), esSystemType.String);
			c.PropertyName = "Bc";
			c.CharacterMaxLength = 5;
			m_columns.Add(c);
				
			// Int32 columns carry NumericPrecision 10, the digit count of Int32.MaxValue
			// 2147483647; Int16 columns carry 5, the digit count of 32767.
			c = new esColumnMetadata("Type", 9, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "Type";
			c.NumericPrecision = 10;
			m_columns.Add(c);
				
			c = new esColumnMetadata("Description", 10, typeof(System.String), esSystemType.String);
			c.PropertyName = "Description";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("HolderAddr1", 11, typeof(System.String), esSystemType.String);
			c.PropertyName = "HolderAddr1";
			c.CharacterMaxLength = 50;
			m_columns.Add(c);
				
			c = new esColumnMetadata("HolderAddr2", 12, typeof(System.String), esSystemType.String);
			c.PropertyName = "HolderAddr2";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("HolderAddr3", 13, typeof(System.String), esSystemType.String);
			c.PropertyName = "HolderAddr3";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("HolderAddr4", 14, typeof(System.String), esSystemType.String);
			c.PropertyName = "HolderAddr4";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("AccountCurrency", 15, typeof(System.String), esSystemType.String);
			c.PropertyName = "AccountCurrency";
			// Three characters, the same limit as Currency at ordinal 35.
			c.CharacterMaxLength = 3;
			m_columns.Add(c);
				
			c = new esColumnMetadata("DueDate", 16, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = "DueDate";
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("Amount", 17, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = "Amount";
			// Precision 16 with scale 2 leaves 14 digits before the decimal point, so the largest
			// value that fits is 99999999999999.99.
			c.NumericPrecision = 16;
			c.NumericScale = 2;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BenAccount", 18, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenAccount";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BenAddr1", 19, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenAddr1";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BenAddr2", 20, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenAddr2";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BenAddr3", 21, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenAddr3";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BenAddr4", 22, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenAddr4";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BankAccount", 23, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankAccount";
			c.CharacterMaxLength = 30;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BankBIC", 24, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankBIC";
			c.CharacterMaxLength = 12;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BankBC", 25, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "BankBC";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BankAddr1", 26, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankAddr1";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BankAddr2", 27, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankAddr2";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BankAddr3", 28, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankAddr3";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BankAddr4", 29, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankAddr4";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BankInstruction", 30, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankInstruction";
			c.CharacterMaxLength = 120;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("Bookingtext", 31, typeof(System.String), esSystemType.String);
			c.PropertyName = "Bookingtext";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("ComReference", 32, typeof(System.String), esSystemType.String);
			c.PropertyName = "ComReference";
			c.CharacterMaxLength = 27;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("Message", 33, typeof(System.String), esSystemType.String);
			c.PropertyName = "Message";
			c.CharacterMaxLength = 120;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("Abroad", 34, typeof(System.Boolean), esSystemType.Boolean);
			c.PropertyName = "Abroad";
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("Currency", 35, typeof(System.String), esSystemType.String);
			c.PropertyName = "Currency";
			c.CharacterMaxLength = 3;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("Country", 36, typeof(System.String), esSystemType.String);
			c.PropertyName = "Country";
			// Country allows 4 characters, while HolderCtry, BenCtry and BankCtry further down
			// allow 2.
			c.CharacterMaxLength = 4;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("Flag", 37, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "Flag";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("PayValnerelClearingNo", 38, typeof(System.String), esSystemType.String);
			c.PropertyName = "PayValnerelClearingNo";
			c.CharacterMaxLength = 10;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("VisumUser1", 39, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "VisumUser1";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("VisumUser2", 40, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "VisumUser2";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("CMFibuName", 41, typeof(System.String), esSystemType.String);
			c.PropertyName = "CMFibuName";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("CMPeriodeId", 42, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "CMPeriodeId";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("CMBookingId", 43, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "CMBookingId";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("ListName", 44, typeof(System.String), esSystemType.String);
			c.PropertyName = "ListName";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("DtaAbsId", 45, typeof(System.String), esSystemType.String);
			c.PropertyName = "DtaAbsId";
			c.CharacterMaxLength = 5;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("DtaAufId", 46, typeof(System.String), esSystemType.String);
			c.PropertyName = "DtaAufId";
			c.CharacterMaxLength = 5;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("Salary", 47, typeof(System.Boolean), esSystemType.Boolean);
			c.PropertyName = "Salary";
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("Flag1", 48, typeof(System.Int16), esSystemType.Int16);
			c.PropertyName = "Flag1";
			c.NumericPrecision = 5;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("Flag2", 49, typeof(System.Int16), esSystemType.Int16);
			c.PropertyName = "Flag2";
			c.NumericPrecision = 5;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("Flag3", 50, typeof(System.Int16), esSystemType.Int16);
			c.PropertyName = "Flag3";
			c.NumericPrecision = 5;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("StringFlag", 51, typeof(System.String), esSystemType.String);
			c.PropertyName = "StringFlag";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				
			// From here on, the Holder, Ben and Bank prefixes each get the same structured address
			// set: Name and StrtNm of 70, BldgNb and PstCd of 16, TwnNm of 35, AdrLine1 and
			// AdrLine2 of 70, Ctry of 2, and an Int32 AddressType.
			c = new esColumnMetadata("HolderName", 52, typeof(System.String), esSystemType.String);
			c.PropertyName = "HolderName";
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("HolderStrtNm", 53, typeof(System.String), esSystemType.String);
			c.PropertyName = "HolderStrtNm";
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("HolderBldgNb", 54, typeof(System.String), esSystemType.String);
			c.PropertyName = "HolderBldgNb";
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("HolderPstCd", 55, typeof(System.String), esSystemType.String);
			c.PropertyName = "HolderPstCd";
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("HolderTwnNm", 56, typeof(System.String), esSystemType.String);
			c.PropertyName = "HolderTwnNm";
			c.CharacterMaxLength = 35;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("HolderAdrLine1", 57, typeof(System.String), esSystemType.String);
			c.PropertyName = "HolderAdrLine1";
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("HolderAdrLine2", 58, typeof(System.String), esSystemType.String);
			c.PropertyName = "HolderAdrLine2";
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("HolderCtry", 59, typeof(System.String), esSystemType.String);
			c.PropertyName = "HolderCtry";
			c.CharacterMaxLength = 2;
			c.IsNullable = true;
			m_columns.Add(c);
				
			// The three AddressType columns are the only ones in the structured address groups
			// that leave IsNullable unset.
			c = new esColumnMetadata("HolderAddressType", 60, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "HolderAddressType";
			c.NumericPrecision = 10;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BenName", 61, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenName";
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BenStrtNm", 62, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenStrtNm";
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BenBldgNb", 63, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenBldgNb";
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BenPstCd", 64, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenPstCd";
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BenTwnNm", 65, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenTwnNm";
			c.CharacterMaxLength = 35;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BenAdrLine1", 66, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenAdrLine1";
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BenAdrLine2", 67, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenAdrLine2";
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BenCtry", 68, typeof(System.String), esSystemType.String);
			c.PropertyName = "BenCtry";
			c.CharacterMaxLength = 2;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BenAddressType", 69, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "BenAddressType";
			c.NumericPrecision = 10;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BankName", 70, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankName";
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BankStrtNm", 71, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankStrtNm";
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BankBldgNb", 72, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankBldgNb";
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BankPstCd", 73, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankPstCd";
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BankTwnNm", 74, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankTwnNm";
			c.CharacterMaxLength = 35;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BankAdrLine1", 75, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankAdrLine1";
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BankAdrLine2", 76, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankAdrLine2";
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BankCtry", 77, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankCtry";
			c.CharacterMaxLength = 2;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BankAddressType", 78, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "BankAddressType";
			c.NumericPrecision = 10;
			m_columns.Add(c);
				
			// QRCode is added last, at ordinal 79, so the collection ends with 80 columns.
			c = new esColumnMetadata("QRCode", 79, typeof(System.String), esSystemType.String);
			c.PropertyName = "QRCode";
			c.CharacterMaxLength = 2048;
			c.IsNullable = true;
			m_columns.Add(c);
		}
		
		/// <summary>
		/// Returns the shared instance. The registration methods set it, and they are called from
		/// the static field initializers, which the runtime runs before this static field is read.
		/// Callers therefore get an instance with both maps already built.
		/// </summary>
		public static VWPayPaymentMetadata Meta()
		{
			return meta;
		}	
		
		/// <summary>
		/// Exposes the identifier held in the esMetadata base; nothing in this class assigns it.
		/// </summary>
		public Guid DataID
		{
			get { return base.m_dataID; }
		}	
	
		/// <summary>
		/// Returns true unconditionally; this class carries two provider maps, which callers select
		/// by name through GetProviderMetadata.
		/// </summary>
		public bool MultiProviderMode
		{
			get { return true; }
		}
		
		/// <summary>
		/// Returns the collection built in the constructor, with its 80 columns in ordinal order.
		/// </summary>
		public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}
		
		#region ColumnNames
		/// <summary>
		/// Database column names, for use in code instead of string literals. They match the names
		/// passed to esColumnMetadata in the constructor and differ from PropertyNames only for Bc.
		/// </summary>
		public class ColumnNames
		{ 
			public const string PayPaymentId = "PayPaymentId";		
			public const string PaymentId = "PaymentId";		
			public const string PayDueDate = "PayDueDate";		
			public const string PayTechBankName = "PayTechBankName";		
			public const string PayBankDescription = "PayBankDescription";		
			public const string CategoryId = "CategoryId";		
			public const string PaymentType = "PaymentType";		
			public const string Number = "Number";		
			/// <summary>
			/// The only entry whose value differs from its PropertyNames twin, because the database
			/// column is "BC".
			/// </summary>
			public const string Bc = "BC";		
			public const string Type = "Type";		
			public const string Description = "Description";		
			public const string HolderAddr1 = "HolderAddr1";		
			public const string HolderAddr2 = "HolderAddr2";		
			public const string HolderAddr3 = "HolderAddr3";		
			public const string HolderAddr4 = "HolderAddr4";		
			public const string AccountCurrency = "AccountCurrency";		
			public const string DueDate = "DueDate";		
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
			public const string PayValnerelClearingNo = "PayValnerelClearingNo";		
			public const string VisumUser1 = "VisumUser1";		
			public const string VisumUser2 = "VisumUser2";		
			public const string CMFibuName = "CMFibuName";		
			public const string CMPeriodeId = "CMPeriodeId";		
			public const string CMBookingId = "CMBookingId";		
			public const string ListName = "ListName";		
			public const string DtaAbsId = "DtaAbsId";		
			public const string DtaAufId = "DtaAufId";		
			public const string Salary = "Salary";		
			public const string Flag1 = "Flag1";		
			public const string Flag2 = "Flag2";		
			public const string Flag3 = "Flag3";		
			public const string StringFlag = "StringFlag";		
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
			public const string QRCode = "QRCode";		
			public const string BankAddressType = "BankAddressType";		
		}
		#endregion
		
		#region PropertyNames
		/// <summary>
		/// Property names matching each column's PropertyName in the constructor and the keys used
		/// in both type maps.
		/// </summary>
		public class PropertyNames
		{ 
			public const string PayPaymentId = "PayPaymentId";		
			public const string PaymentId = "PaymentId";		
			public const string PayDueDate = "PayDueDate";		
			public const string PayTechBankName = "PayTechBankName";		
			public const string PayBankDescription = "PayBankDescription";		
			public const string CategoryId = "CategoryId";		
			public const string PaymentType = "PaymentType";		
			public const string Number = "Number";		
			public const string Bc = "Bc";		
			public const string Type = "Type";		
			public const string Description = "Description";		
			public const string HolderAddr1 = "HolderAddr1";		
			public const string HolderAddr2 = "HolderAddr2";		
			public const string HolderAddr3 = "HolderAddr3";		
			public const string HolderAddr4 = "HolderAddr4";		
			public const string AccountCurrency = "AccountCurrency";		
			public const string DueDate = "DueDate";		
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
			public const string PayValnerelClearingNo = "PayValnerelClearingNo";		
			public const string VisumUser1 = "VisumUser1";		
			public const string VisumUser2 = "VisumUser2";		
			public const string CMFibuName = "CMFibuName";		
			public const string CMPeriodeId = "CMPeriodeId";		
			public const string CMBookingId = "CMBookingId";		
			public const string ListName = "ListName";		
			public const string DtaAbsId = "DtaAbsId";		
			public const string DtaAufId = "DtaAufId";		
			public const string Salary = "Salary";		
			public const string Flag1 = "Flag1";		
			public const string Flag2 = "Flag2";		
			public const string Flag3 = "Flag3";		
			public const string StringFlag = "StringFlag";		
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
			public const string QRCode = "QRCode";		
			public const string BankAddressType = "BankAddressType";		
		}
		#endregion
	
		/// <summary>
		/// Looks up the builder registered for mapName and runs it, which returns the cached map or
		/// builds it first. Only "SQLITE" and "esDefault" are registered. The dictionary uses the
		/// default case-sensitive string comparer, so its indexer throws KeyNotFoundException for
		/// any other name, including "sqlite".
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}
	
		#region MAP esDefault
		
		/// <summary>
		/// Second registration, run by the _esDefault initializer after _SQLITE. By then the
		/// registry and the instance already exist, so it only adds the esDefault entry and builds
		/// that map. The null checks keep it working if the initializer order changes.
		/// </summary>
		private static int RegisterDelegateesDefault() 
		{
			// Same lock as the SQLite registration, so the two methods never create the registry
			// or the instance concurrently.
			lock (typeof(VWPayPaymentMetadata))
			{
				if(VWPayPaymentMetadata.mapDelegates == null)
				{
					VWPayPaymentMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}
				
				if (meta == null)
				{
					meta = new VWPayPaymentMetadata();
				}
				

				// Bound to the same shared instance as the SQLite delegate, so both maps share one
				// m_providerMetadataMaps cache under different keys.
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				// A repeated call would throw ArgumentException here, because "esDefault" is
				// already a key.
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}
	
		/// <summary>
		/// Same build-once cache as SQLITE, for the map stored under "esDefault". Its type names,
		/// such as uniqueidentifier, smallint and bit, pair with CLR types that match the column
		/// list one to one.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if (!m_providerMetadataMaps.ContainsKey(mapName))
			{
				// The local meta again hides the static field; it is only the map being built.
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
				
				
				// Unlike the SQLite map, every CLR type here equals the column list's type; for
				// example, PayPaymentId is Guid and PaymentType is Int16.
				meta.AddTypeMap("PayPaymentId", new esTypeMap("uniqueidentifier", "System.Guid"));			
				meta.AddTypeMap("PaymentId", new esTypeMap("uniqueidentifier", "System.Guid"));			
				meta.AddTypeMap("PayDueDate", new esTypeMap("datetime", "System.DateTime"));			
				meta.AddTypeMap("PayTechBankName", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("PayBankDescription", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("CategoryId", new esTypeMap("uniqueidentifier", "System.Guid"));			
				meta.AddTypeMap("PaymentType", new esTypeMap("smallint", "System.Int16"));			
				meta.AddTypeMap("Number", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("Bc", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("Type", new esTypeMap("int", "System.Int32"));			
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderAddr1", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderAddr2", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderAddr3", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderAddr4", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("AccountCurrency", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("DueDate", new esTypeMap("datetime", "System.DateTime"));			
				// decimal here versus numeric in the SQLite map; the precision of 16 and scale of
				// 2 still come from the column list.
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
				meta.AddTypeMap("PayValnerelClearingNo", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("VisumUser1", new esTypeMap("int", "System.Int32"));			
				meta.AddTypeMap("VisumUser2", new esTypeMap("int", "System.Int32"));			
				meta.AddTypeMap("CMFibuName", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("CMPeriodeId", new esTypeMap("int", "System.Int32"));			
				meta.AddTypeMap("CMBookingId", new esTypeMap("int", "System.Int32"));			
				meta.AddTypeMap("ListName", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("DtaAbsId", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("DtaAufId", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("Salary", new esTypeMap("bit", "System.Boolean"));			
				meta.AddTypeMap("Flag1", new esTypeMap("smallint", "System.Int16"));			
				meta.AddTypeMap("Flag2", new esTypeMap("smallint", "System.Int16"));			
				meta.AddTypeMap("Flag3", new esTypeMap("smallint", "System.Int16"));			
				meta.AddTypeMap("StringFlag", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderName", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderStrtNm", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderBldgNb", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderPstCd", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderTwnNm", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderAdrLine1", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderAdrLine2", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("HolderCtry", new esTypeMap("nvarchar", "System.String"));			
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
				meta.AddTypeMap("QRCode", new esTypeMap("nvarchar", "System.String"));			
				
				
				
				// Same source, destination and procedure names as the SQLITE map.
				meta.Source = "VWPayPayment";
				meta.Destination = "VWPayPayment";
				
				meta.spInsert = "proc_VWPayPaymentInsert";				
				meta.spUpdate = "proc_VWPayPaymentUpdate";		
				meta.spDelete = "proc_VWPayPaymentDelete";
				meta.spLoadAll = "proc_VWPayPaymentLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWPayPaymentLoadByPrimaryKey";
				
				// Stored under the fixed key "esDefault"; the return below reads that key and
				// hands back the cached object on every later call.
				this.m_providerMetadataMaps["esDefault"] = meta;
			}
			
			return this.m_providerMetadataMaps["esDefault"];
		}
		
		#endregion
		
		/// <summary>
		/// Static field initializers run in textual order, so the SQLite registration runs first
		/// and creates the registry and the instance. The stored value is always 0 and is not read
		/// in this class.
		/// </summary>
		static private int _SQLITE = RegisterDelegateSQLITE();
		/// <summary>
		/// Runs second and finds the registry and the instance already created. Swapping the two
		/// fields would only change which method creates them; both maps would still be registered.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
	}
}
