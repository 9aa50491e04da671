/*
 * Describes the VWAccount data source to the EntitySpaces runtime: a 28-column schema with CLR
 * types, string lengths, precision and nullability, plus two provider maps that pair each property
 * with a database type name, a source and destination name, and stored procedure names. Static
 * field initializers build one shared instance and register a map builder per provider name in a
 * shared dictionary. Each builder is invoked once at registration, so both maps are cached before
 * the class is used. Callers get the instance from Meta(), read Columns for the schema, and ask
 * GetProviderMetadata for a map by name. That call dispatches through the dictionary to the
 * builder, which returns the cached map.
 */
using System;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Serializable covers instance state only; the static singleton and delegate dictionary are
	/// not serialized and come from the static initializers instead.
	/// </summary>
	[Serializable]
	public class VWAccountMetadata : esMetadata, IMetadata
	{

		#region Meta Constructor
		/// <summary>
		/// Protected, so instances come only from inside the class or a derived class; the shared
		/// instance is created by whichever registration method runs first, which is
		/// RegisterDelegateesDefault given the field order below.
		/// </summary>
		protected VWAccountMetadata()
		{	
			// Ordinals passed below run from 0 to 27 in insertion order. They follow this list,
			// not the order of constants in ColumnNames, where QRIban sits fourth.
			m_columns = new esColumnMetadataCollection();
			
			esColumnMetadata c;			
			// AccountId is the only Guid column and is not marked nullable; each column's
			// PropertyName ties it to the matching PropertyNames constant.
			c = new esColumnMetadata(VWAccountMetadata.ColumnNames.AccountId, 0, typeof(System.Guid), esSystemType.Guid);			
			c.PropertyName = VWAccountMetadata.PropertyNames.AccountId;
			m_columns.Add(c);
				
			c = new esColumnMetadata(VWAccountMetadata.ColumnNames.HashValue, 1, typeof(System.String), esSystemType.String);			
			c.PropertyName = VWAccountMetadata.PropertyNames.HashValue;
			// CharacterMaxLength records the string width, 64 characters here; every string column
			// carries one, while the Guid, numeric, date and boolean columns do not.
			c.CharacterMaxLength = 64;			
			c.IsNullable = true;	
			m_columns.Add(c);
				
			// Number, Bc, HolderAddr1 and Currency are the only string columns left without
			// IsNullable = true; every other string column is flagged nullable.
			c = new esColumnMetadata(VWAccountMetadata.ColumnNames.Number, 2, typeof(System.String), esSystemType.String);			
			c.PropertyName = VWAccountMetadata.PropertyNames.Number;
			c.CharacterMaxLength = 35;			
			m_columns.Add(c);
				
			c = new esColumnMetadata(VWAccountMetadata.ColumnNames.PropNumber, 3, typeof(System.String), esSystemType.String);			
			c.PropertyName = VWAccountMetadata.PropertyNames.PropNumber;
			c.CharacterMaxLength = 35;			
			c.IsNullable = true;	
			m_columns.Add(c);
				
			// The column is named "BC" in ColumnNames but exposed as property "Bc"; it is the one
			// column whose two names differ, and both provider maps key it as "Bc".
			c = new esColumnMetadata(VWAccountMetadata.ColumnNames.Bc, 4, typeof(System.String), esSystemType.String);			
			c.PropertyName = VWAccountMetadata.PropertyNames.Bc;
			c.CharacterMaxLength = 5;			
			m_columns.Add(c);
				
			// The Int32 columns Type, MandatorId and HolderAddressType carry NumericPrecision 10,
			// the digit count of a 32-bit integer, and none of them is marked nullable.
			c = new esColumnMetadata(VWAccountMetadata.ColumnNames.Type, 5, typeof(System.Int32), esSystemType.Int32);			
			c.PropertyName = VWAccountMetadata.PropertyNames.Type;
			c.NumericPrecision = 10;			
			m_columns.Add(c);
				
			c = new esColumnMetadata(VWAccountMetadata.ColumnNames.HolderAddr1, 6, typeof(System.String), esSystemType.String);			
			c.PropertyName = VWAccountMetadata.PropertyNames.HolderAddr1;
			c.CharacterMaxLength = 50;			
			m_columns.Add(c);
				
			c = new esColumnMetadata(VWAccountMetadata.ColumnNames.Description, 7, typeof(System.String), esSystemType.String);			
			c.PropertyName = VWAccountMetadata.PropertyNames.Description;
			c.CharacterMaxLength = 50;			
			c.IsNullable = true;	
			m_columns.Add(c);
				
			c = new esColumnMetadata(VWAccountMetadata.ColumnNames.HolderAddr2, 8, typeof(System.String), esSystemType.String);			
			c.PropertyName = VWAccountMetadata.PropertyNames.HolderAddr2;
			c.CharacterMaxLength = 50;			
			c.IsNullable = true;	
			m_columns.Add(c);
				
			c = new esColumnMetadata(VWAccountMetadata.ColumnNames.HolderAddr3, 9, typeof(System.String), esSystemType.String);			
			c.PropertyName = VWAccountMetadata.PropertyNames.HolderAddr3;
			c.CharacterMaxLength = 50;			
			c.IsNullable = true;	
			m_columns.Add(c);
				
			c = new esColumnMetadata(VWAccountMetadata.ColumnNames.HolderAddr4, 10, typeof(System.String), esSystemType.String);			
			c.PropertyName = VWAccountMetadata.PropertyNames.HolderAddr4;
			c.CharacterMaxLength = 50;			
			c.IsNullable = true;	
			m_columns.Add(c);
				
			c = new esColumnMetadata(VWAccountMetadata.ColumnNames.Currency, 11, typeof(System.String), esSystemType.String);			
			c.PropertyName = VWAccountMetadata.PropertyNames.Currency;
			c.CharacterMaxLength = 3;			
			m_columns.Add(c);
				
			// Balance is a nullable Double with precision 15; both provider maps give it the float
			// type name.
			c = new esColumnMetadata(VWAccountMetadata.ColumnNames.Balance, 12, typeof(System.Double), esSystemType.Double);			
			c.PropertyName = VWAccountMetadata.PropertyNames.Balance;
			c.NumericPrecision = 15;			
			c.IsNullable = true;	
			m_columns.Add(c);
				
			// LastUpdate sets no length or precision, only nullability.
			c = new esColumnMetadata(VWAccountMetadata.ColumnNames.LastUpdate, 13, typeof(System.DateTime), esSystemType.DateTime);			
			c.PropertyName = VWAccountMetadata.PropertyNames.LastUpdate;			
			c.IsNullable = true;	
			m_columns.Add(c);
				
			c = new esColumnMetadata(VWAccountMetadata.ColumnNames.ESRInfo, 14, typeof(System.String), esSystemType.String);			
			c.PropertyName = VWAccountMetadata.PropertyNames.ESRInfo;
			c.CharacterMaxLength = 14;			
			c.IsNullable = true;	
			m_columns.Add(c);
				
			c = new esColumnMetadata(VWAccountMetadata.ColumnNames.FibuAccountNo, 15, typeof(System.String), esSystemType.String);			
			c.PropertyName = VWAccountMetadata.PropertyNames.FibuAccountNo;
			c.CharacterMaxLength = 10;			
			c.IsNullable = true;	
			m_columns.Add(c);
				
			// Active is a non-nullable Boolean; the default map types it as bit and the SQLite map
			// as boolean.
			c = new esColumnMetadata(VWAccountMetadata.ColumnNames.Active, 16, typeof(System.Boolean), esSystemType.Boolean);			
			c.PropertyName = VWAccountMetadata.PropertyNames.Active;
			m_columns.Add(c);
				
			c = new esColumnMetadata(VWAccountMetadata.ColumnNames.MandatorId, 17, typeof(System.Int32), esSystemType.Int32);			
			c.PropertyName = VWAccountMetadata.PropertyNames.MandatorId;
			c.NumericPrecision = 10;			
			m_columns.Add(c);
				
			c = new esColumnMetadata(VWAccountMetadata.ColumnNames.HolderName, 18, typeof(System.String), esSystemType.String);			
			c.PropertyName = VWAccountMetadata.PropertyNames.HolderName;
			c.CharacterMaxLength = 70;			
			c.IsNullable = true;	
			m_columns.Add(c);
				
			c = new esColumnMetadata(VWAccountMetadata.ColumnNames.HolderStrtNm, 19, typeof(System.String), esSystemType.String);			
			c.PropertyName = VWAccountMetadata.PropertyNames.HolderStrtNm;
			c.CharacterMaxLength = 70;			
			c.IsNullable = true;	
			m_columns.Add(c);
				
			c = new esColumnMetadata(VWAccountMetadata.ColumnNames.HolderBldgNb, 20, typeof(System.String), esSystemType.String);			
			c.PropertyName = VWAccountMetadata.PropertyNames.HolderBldgNb;
			c.CharacterMaxLength = 16;			
			c.IsNullable = true;	
			m_columns.Add(c);
				
			c = new esColumnMetadata(VWAccountMetadata.ColumnNames.HolderPstCd, 21, typeof(System.String), esSystemType.String);			
			c.PropertyName = VWAccountMetadata.PropertyNames.HolderPstCd;
			c.CharacterMaxLength = 16;			
			c.IsNullable = true;	
			m_columns.Add(c);
				
			c = new esColumnMetadata(VWAccountMetadata.ColumnNames.HolderTwnNm, 22, typeof(System.String), esSystemType.String);			
			c.PropertyName = VWAccountMetadata.PropertyNames.HolderTwnNm;
			c.CharacterMaxLength = 35;			
			c.IsNullable = true;	
			m_columns.Add(c);
				
			c = new esColumnMetadata(VWAccountMetadata.ColumnNames.HolderAdrLine1, 23, typeof(System.String), esSystemType.String);			
			c.PropertyName = VWAccountMetadata.PropertyNames.HolderAdrLine1;
			c.CharacterMaxLength = 70;			
			c.IsNullable = true;	
			m_columns.Add(c);
				
			c = new esColumnMetadata(VWAccountMetadata.ColumnNames.HolderAdrLine2, 24, typeof(System.String), esSystemType.String);			
			c.PropertyName = VWAccountMetadata.PropertyNames.HolderAdrLine2;
			c.CharacterMaxLength = 70;			
			c.IsNullable = true;	
			m_columns.Add(c);
				
			c = new esColumnMetadata(VWAccountMetadata.ColumnNames.HolderCtry, 25, typeof(System.String), esSystemType.String);			
			c.PropertyName = VWAccountMetadata.PropertyNames.HolderCtry;
			c.CharacterMaxLength = 2;			
			c.IsNullable = true;	
			m_columns.Add(c);
				
			c = new esColumnMetadata(VWAccountMetadata.ColumnNames.HolderAddressType, 26, typeof(System.Int32), esSystemType.Int32);			
			c.PropertyName = VWAccountMetadata.PropertyNames.HolderAddressType;
			c.NumericPrecision = 10;			
			m_columns.Add(c);
				
			// QRIban is added last, so its ordinal is 27, although it appears fourth in
			// ColumnNames, PropertyNames and both type maps.
			c = new esColumnMetadata(VWAccountMetadata.ColumnNames.QRIban, 27, typeof(System.String), esSystemType.String);			
			c.PropertyName = VWAccountMetadata.PropertyNames.QRIban;
			c.CharacterMaxLength = 35;			
			c.IsNullable = true;	
			m_columns.Add(c);
				
		}
		#endregion
		
		/// <summary>
		/// Returns the shared instance. Reading the static field triggers the static initializers
		/// first, so the instance is set unless registration threw.
		/// </summary>
		static public VWAccountMetadata Meta()
		{
			return meta;
		}	
		
		/// <summary>
		/// Passes through the base class's data identifier unchanged.
		/// </summary>
		public Guid DataID
		{
			get { return base.m_dataID; }
		}

		/// <summary>
		/// Constant true; the class registers two provider maps, esDefault and SQLITE, which
		/// GetProviderMetadata selects by name.
		/// </summary>
		public bool MultiProviderMode
		{
			get { return true; }
		}
		
		/// <summary>
		/// Returns the collection filled by the constructor, holding the 28 column entries in
		/// ordinal order.
		/// </summary>
		public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}
		
		#region ColumnNames
		/// <summary>
		/// Column names passed as the first argument to each esColumnMetadata in the constructor;
		/// changing a value changes which database column the metadata describes.
		/// </summary>
		public class ColumnNames
		{ 
			public const string AccountId = "AccountId";
			public const string HashValue = "HashValue";
			public const string Number = "Number";
			public const string QRIban = "QRIban";
			public const string PropNumber = "PropNumber";
			public const string Bc = "BC";
			public const string Type = "Type";
			public const string HolderAddr1 = "HolderAddr1";
			public const string Description = "Description";
			public const string HolderAddr2 = "HolderAddr2";
			public const string HolderAddr3 = "HolderAddr3";
			public const string HolderAddr4 = "HolderAddr4";
			public const string Currency = "Currency";
			public const string Balance = "Balance";
			public const string LastUpdate = "LastUpdate";
			public const string ESRInfo = "ESRInfo";
			public const string FibuAccountNo = "FibuAccountNo";
			public const string Active = "Active";
			public const string MandatorId = "MandatorId";
			public const string HolderName = "HolderName";
			public const string HolderStrtNm = "HolderStrtNm";
			public const string HolderBldgNb = "HolderBldgNb";
			public const string HolderPstCd = "HolderPstCd";
			public const string HolderTwnNm = "HolderTwnNm";
			public const string HolderAdrLine1 = "HolderAdrLine1";
			public const string HolderAdrLine2 = "HolderAdrLine2";
			public const string HolderCtry = "HolderCtry";
			public const string HolderAddressType = "HolderAddressType";
		}
		#endregion	
		
		#region PropertyNames
		/// <summary>
		/// Property names assigned to each column's PropertyName. The provider type maps repeat
		/// these names as string literals rather than using the constants, so renaming a constant
		/// here leaves those literals unchanged.
		/// </summary>
		public class PropertyNames
		{ 
			public const string AccountId = "AccountId";
			public const string HashValue = "HashValue";
			public const string Number = "Number";
			public const string QRIban = "QRIban";
			public const string PropNumber = "PropNumber";
			public const string Bc = "Bc";
			public const string Type = "Type";
			public const string HolderAddr1 = "HolderAddr1";
			public const string Description = "Description";
			public const string HolderAddr2 = "HolderAddr2";
			public const string HolderAddr3 = "HolderAddr3";
			public const string HolderAddr4 = "HolderAddr4";
			public const string Currency = "Currency";
			public const string Balance = "Balance";
			public const string LastUpdate = "LastUpdate";
			public const string ESRInfo = "ESRInfo";
			public const string FibuAccountNo = "FibuAccountNo";
			public const string Active = "Active";
			public const string MandatorId = "MandatorId";
			public const string HolderName = "HolderName";
			public const string HolderStrtNm = "HolderStrtNm";
			public const string HolderBldgNb = "HolderBldgNb";
			public const string HolderPstCd = "HolderPstCd";
			public const string HolderTwnNm = "HolderTwnNm";
			public const string HolderAdrLine1 = "HolderAdrLine1";
			public const string HolderAdrLine2 = "HolderAdrLine2";
			public const string HolderCtry = "HolderCtry";
			public const string HolderAddressType = "HolderAddressType";
		}
		#endregion	
	
		/// <summary>
		/// Looks up the builder registered for mapName and returns the map it yields. For example,
		/// "SQLITE" reaches the SQLITE method, which returns the map cached during registration. An
		/// unregistered name makes the Dictionary indexer throw KeyNotFoundException, and a null
		/// name throws ArgumentNullException, before the null check is reached.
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
		/// Runs once, from the _esDefault field initializer. It creates the shared dictionary and
		/// instance if absent, because those static fields have no initializers of their own. It
		/// then registers the esDefault builder and calls it, so the map exists before any lookup.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			// Takes the same lock as RegisterDelegateSQLITE, so the two methods never interleave
			// their checks and creation of the shared dictionary and instance.
			lock (typeof(VWAccountMetadata))
			{
				if (VWAccountMetadata.mapDelegates == null)
				{
					VWAccountMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (VWAccountMetadata.meta == null)
				{
					VWAccountMetadata.meta = new VWAccountMetadata();
				}
				
				// The delegate is bound to the shared instance, so later calls through
				// mapDelegates read and fill that instance's map cache.
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				// Dictionary.Add throws ArgumentException on a duplicate key, so this registration
				// can succeed only once for "esDefault".
				mapDelegates.Add("esDefault", mapMethod);
				// The result is discarded; the call exists to populate
				// m_providerMetadataMaps["esDefault"] eagerly.
				mapMethod("esDefault");
			}
			// The return value only gives the static field initializer something to assign; 0
			// carries no meaning.
			return 0;
		}
		
		/// <summary>
		/// Builds the default-provider map on the first call and caches it in the inherited
		/// m_providerMetadataMaps; later calls return the same object. The check uses mapName but
		/// the store and return use the literal key. The two agree because the delegate is
		/// registered and invoked only under "esDefault".
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

				// Each type map pairs a property name with a database type name and a CLR type
				// name; here the Guid key uses uniqueidentifier.
				meta.AddTypeMap("AccountId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("HashValue", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Number", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("QRIban", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("PropNumber", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Bc", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Type", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("HolderAddr1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddr2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddr3", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddr4", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Currency", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Balance", new esTypeMap("float", "System.Double"));
				meta.AddTypeMap("LastUpdate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("ESRInfo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("FibuAccountNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Active", new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("MandatorId", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("HolderName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderStrtNm", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderBldgNb", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderPstCd", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderTwnNm", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAdrLine1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAdrLine2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderCtry", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddressType", new esTypeMap("int", "System.Int32"));
				// Source and Destination both name VWAccount, so reads and writes address the same
				// database object.
				meta.Source = "VWAccount";
				meta.Destination = "VWAccount";
				
				// Insert, update, delete, load-all and load-by-key operations are each named as
				// stored procedures; the SQLite map lists the same five names.
				meta.spInsert = "proc_VWAccountInsert";				
				meta.spUpdate = "proc_VWAccountUpdate";		
				meta.spDelete = "proc_VWAccountDelete";
				meta.spLoadAll = "proc_VWAccountLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWAccountLoadByPrimaryKey";
				
				// Stores the map under a fixed key, which the return below reads back.
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}

		#endregion
		
		#region MAP SQLITE

		/// <summary>
		/// Same steps as RegisterDelegateesDefault for the SQLITE key. It runs second, so it finds
		/// the dictionary and instance already created and only adds its own entry and cached map.
		/// </summary>
		static private int RegisterDelegateSQLITE()
		{
			lock (typeof(VWAccountMetadata))
			{
				if (VWAccountMetadata.mapDelegates == null)
				{
					VWAccountMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (VWAccountMetadata.meta == null)
				{
					VWAccountMetadata.meta = new VWAccountMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}
			return 0;
		}
		
		/// <summary>
		/// Builds and caches the SQLite map the same way esDefault does, differing only in some
		/// type names.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

				// Under this map the Guid key is typed nvarchar with CLR type System.String, while
				// the column metadata still declares System.Guid.
				meta.AddTypeMap("AccountId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HashValue", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Number", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("QRIban", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("PropNumber", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Bc", new esTypeMap("nvarchar", "System.String"));
				// SQLite uses integer where the default map uses int; nvarchar, float and datetime
				// are the same in both maps.
				meta.AddTypeMap("Type", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("HolderAddr1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddr2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddr3", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddr4", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Currency", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Balance", new esTypeMap("float", "System.Double"));
				meta.AddTypeMap("LastUpdate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("ESRInfo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("FibuAccountNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Active", new esTypeMap("boolean", "System.Boolean"));
				meta.AddTypeMap("MandatorId", new esTypeMap("integer", "System.Int32"));
				// The SQLite map covers the structured holder address fields and
				// HolderAddressType, as the default map does. Under esDefault
				// these columns have type maps too.
				meta.AddTypeMap("HolderName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderStrtNm", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderBldgNb", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderPstCd", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderTwnNm", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAdrLine1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAdrLine2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderCtry", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddressType", new esTypeMap("integer", "System.Int32"));
				meta.Source = "VWAccount";
				meta.Destination = "VWAccount";
				
				meta.spInsert = "proc_VWAccountInsert";				
				meta.spUpdate = "proc_VWAccountUpdate";		
				meta.spDelete = "proc_VWAccountDelete";
				meta.spLoadAll = "proc_VWAccountLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWAccountLoadByPrimaryKey";
				
				// Stored under the fixed key "SQLITE", which matches the dictionary key the
				// delegate is registered with.
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}

		#endregion
		
		/// <summary>
		/// The shared instance; it has no initializer, so it stays null until the first
		/// registration method creates it.
		/// </summary>
		static private VWAccountMetadata meta;
		/// <summary>
		/// Maps a provider name to the builder for its metadata; only the two registration methods
		/// add entries.
		/// </summary>
		static protected Dictionary<string, MapToMeta> mapDelegates;
		/// <summary>
		/// Static initializers run in declaration order, so the default map registers before the
		/// SQLite map. Both finish before meta or mapDelegates is first read by other code.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
		/// <summary>
		/// Assigned only to make RegisterDelegateSQLITE run during static initialization; the field
		/// value itself is never read.
		/// </summary>
		static private int _SQLITE = RegisterDelegateSQLITE();
	}
}
