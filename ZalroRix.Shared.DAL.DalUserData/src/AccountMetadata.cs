/*
 * Describes the Account table to the EntitySpaces runtime. The single AccountMetadata instance
 * holds the column list built in its constructor. It also keeps per-provider type maps and stored
 * procedure names, keyed by map name. During type initialization the two static int fields call
 * their registration methods in declaration order. Each method creates the shared delegate
 * dictionary and the singleton if needed, registers a builder under "SQLITE" or "esDefault", and
 * runs it once so that map is cached. Afterwards Meta() hands out the singleton, and
 * GetProviderMetadata finds a builder by map name and returns the map it produces.
 */
using System;
using System.Collections.Generic;

using System.Data.SqlClient;
using System.Data.Common;


using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// The constructor is protected; the shown code creates the one instance inside the
	/// registration methods, and Meta() returns it.
	/// </summary>
	[Serializable]

	public class AccountMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// Singleton returned by Meta(). It has no initializer because whichever registration
		/// method runs first creates it.
		/// </summary>
		private static AccountMetadata meta;
		/// <summary>
		/// Maps a map name to its builder delegate and receives the "SQLITE" and "esDefault"
		/// entries during type initialization. Dictionary.Add throws on a repeated name, so each
		/// name can be registered only once.
		/// </summary>
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;

		#region RegisterMapDelegates
		/// <summary>
		/// These int fields exist to run the registration methods while the type is initialized;
		/// the stored value carries no information. Static initializers run in textual order, so
		/// SQLITE registers before esDefault.
		/// </summary>
		static int _SQLITE = RegisterDelegateSQLITE();
		static int _esDefault = RegisterDelegateesDefault();

		/// <summary>
		/// Runs from the initializer of _SQLITE under a lock on the type object. As the first
		/// registration, it finds the dictionary and singleton null and creates both before adding
		/// its entry.
		/// </summary>
		private static int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(AccountMetadata))
			{
				// Both registration methods check for null so that either one can be the first to
				// run and still find the shared objects ready.
				if (AccountMetadata.mapDelegates == null)
				{
					AccountMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}

				if (AccountMetadata.meta == null)
				{
					AccountMetadata.meta = new AccountMetadata();
				}

				// The delegate is bound to the singleton instance, so later calls through
				// GetProviderMetadata read and fill that instance's m_providerMetadataMaps cache.
				esMetadata.MapToMeta mapMethod = new esMetadata.MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				// Calling the delegate right away builds and caches the SQLite map, so later
				// lookups only read the stored object.
				mapMethod("SQLITE");
			}
			return 0;
		}

		/// <summary>
		/// Builds the SQLite map on the first call and stores it under "SQLITE"; later calls skip
		/// the block and return the stored object. The local named meta shadows the static
		/// singleton field, so the assignments below go to the new provider map, not to the
		/// singleton.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


				// Type map keys use the PropertyNames spellings, for example "Bc" rather than the
				// column name "BC". Here AccountId is declared as nvarchar read as System.String
				// and Type uses the name integer, while the esDefault map uses
				// uniqueidentifier/System.Guid and int for these.
				meta.AddTypeMap("AccountId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Number", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("QRIban", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("PropNumber", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Bc", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Type", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddr1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddr2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddr3", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddr4", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Currency", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Balance", new esTypeMap("float", "System.Double"));
				meta.AddTypeMap("LastUpdate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("ESRInfo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("FibuAccountNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HashValue", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderStrtNm", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderBldgNb", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderPstCd", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderTwnNm", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAdrLine1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAdrLine2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderCtry", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddressType", new esTypeMap("integer", "System.Int32"));			
				
				
				
				// Source and Destination both name the Account table, so reads and writes target
				// the same table.
				meta.Source = "Account";
				meta.Destination = "Account";
				
				// The stored procedure names are identical in the SQLITE and esDefault maps.
				meta.spInsert = "proc_AccountInsert";				
				meta.spUpdate = "proc_AccountUpdate";		
				meta.spDelete = "proc_AccountDelete";
				meta.spLoadAll = "proc_AccountLoadAll";
				meta.spLoadByPrimaryKey = "proc_AccountLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			// Reads back by the literal key, so the result is the map stored just above or on an
			// earlier call.
			return m_providerMetadataMaps["SQLITE"];
		}		

		#endregion
		
		/// <summary>
		/// Returns the singleton. Reading the static field makes the type's static initializers run
		/// first, so the registrations have created the instance before it is returned.
		/// </summary>
		static public AccountMetadata Meta()
		{
			return meta;
		}	
		
		
		public Guid DataID
		{
			get { return base.m_dataID; }
		}

		/// <summary>
		/// Hard-coded true; provider-specific maps are served through GetProviderMetadata rather
		/// than one fixed map.
		/// </summary>
		public bool MultiProviderMode
		{
			get { return true; }
		}

		/// <summary>
		/// The collection filled by the constructor: 26 columns with ordinals 0 to 25.
		/// </summary>
		public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}
				
		#region ColumnNames
		/// <summary>
		/// Database column names. They match PropertyNames except Bc, whose column is spelled "BC".
		/// </summary>
		public class ColumnNames
		{ 
            public const string AccountId = "AccountId";
            public const string Number = "Number";
            public const string QRIban = "QRIban";
            public const string PropNumber = "PropNumber";
            public const string Bc = "BC";
            public const string Type = "Type";
            public const string Description = "Description";
            public const string HolderAddr1 = "HolderAddr1";
            public const string HolderAddr2 = "HolderAddr2";
            public const string HolderAddr3 = "HolderAddr3";
            public const string HolderAddr4 = "HolderAddr4";
            public const string Currency = "Currency";
            public const string Balance = "Balance";
            public const string LastUpdate = "LastUpdate";
            public const string ESRInfo = "ESRInfo";
            public const string FibuAccountNo = "FibuAccountNo";
            public const string HashValue = "HashValue";
            public const string HolderName = "HolderName";
            public const string HolderStrtNm = "HolderStrtNm";
            public const string HolderBldgNb = "HolderBldgNb";
            public const string HolderPstCd = "HolderPstCd";
            public const string HolderTwnNm = "HolderTwnNm";
            public const string HolderAdrLine1 = "HolderAdrLine1";
            public const string HolderAdrLine2 = "HolderAdrLine2";
            public const string HolderCtry = "HolderCtry";
            public const string HolderAddressType = "HolderAddressType";
		};
		#endregion	
	
		#region PropertyNames
		/// <summary>
		/// Entity property names, the same strings the constructor assigns to each column's
		/// PropertyName.
		/// </summary>
		public class PropertyNames
		{ 
            public const string AccountId = "AccountId";
            public const string Number = "Number";
            public const string QRIban = "QRIban";
            public const string PropNumber = "PropNumber";
            public const string Bc = "Bc";
            public const string Type = "Type";
            public const string Description = "Description";
            public const string HolderAddr1 = "HolderAddr1";
            public const string HolderAddr2 = "HolderAddr2";
            public const string HolderAddr3 = "HolderAddr3";
            public const string HolderAddr4 = "HolderAddr4";
            public const string Currency = "Currency";
            public const string Balance = "Balance";
            public const string LastUpdate = "LastUpdate";
            public const string ESRInfo = "ESRInfo";
            public const string FibuAccountNo = "FibuAccountNo";
            public const string HashValue = "HashValue";
            public const string HolderName = "HolderName";
            public const string HolderStrtNm = "HolderStrtNm";
            public const string HolderBldgNb = "HolderBldgNb";
            public const string HolderPstCd = "HolderPstCd";
            public const string HolderTwnNm = "HolderTwnNm";
            public const string HolderAdrLine1 = "HolderAdrLine1";
            public const string HolderAdrLine2 = "HolderAdrLine2";
            public const string HolderCtry = "HolderCtry";
            public const string HolderAddressType = "HolderAddressType";
		};
		#endregion		
		
		/// <summary>
		/// Finds the builder by map name and runs it. Because each builder caches its result, every
		/// call with the same name returns the same map object. An unregistered name makes the
		/// dictionary indexer throw KeyNotFoundException before the null check is reached.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			esMetadata.MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}

		#region MAP esDefault
		
		/// <summary>
		/// Runs second, from the initializer of _esDefault. The null checks find the dictionary and
		/// singleton already created, so in practice it only adds the "esDefault" entry and builds
		/// that map.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(AccountMetadata))
			{
				if(AccountMetadata.mapDelegates == null)
				{
					AccountMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}
				
				if(AccountMetadata.meta == null)
				{
					AccountMetadata.meta = new AccountMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}		
		
		/// <summary>
		/// Same caching scheme as SQLITE, stored under "esDefault"; the local meta again shadows
		/// the static singleton field.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
				
				// This map types AccountId as uniqueidentifier/System.Guid, matching the Guid
				// column declared in the constructor.
				meta.AddTypeMap("AccountId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("Number", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("QRIban", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("PropNumber", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Bc", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Type", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddr1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddr2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddr3", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddr4", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Currency", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Balance", new esTypeMap("float", "System.Double"));
				meta.AddTypeMap("LastUpdate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("ESRInfo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("FibuAccountNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HashValue", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Id", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("HolderName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderStrtNm", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderBldgNb", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderPstCd", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderTwnNm", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAdrLine1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAdrLine2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderCtry", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddressType", new esTypeMap("int", "System.Int32"));			
				
				
				
				meta.Source = "Account";
				meta.Destination = "Account";
				
				meta.spInsert = "proc_AccountInsert";				
				meta.spUpdate = "proc_AccountUpdate";		
				meta.spDelete = "proc_AccountDelete";
				meta.spLoadAll = "proc_AccountLoadAll";
				meta.spLoadByPrimaryKey = "proc_AccountLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return m_providerMetadataMaps["esDefault"];
		}
		
		#endregion	
		
		/// <summary>
		/// Builds the column list once for the singleton. Each esColumnMetadata gets a column name,
		/// an ordinal, a CLR type and an esSystemType. Ordinals follow the order of Add calls, so
		/// QRIban, added last, gets 25 even though the name classes list it third.
		/// </summary>
		protected AccountMetadata()
		{
			m_columns = new esColumnMetadataCollection();
			esColumnMetadata col;

            // AccountId is the only column flagged as part of the primary key.
            col = new esColumnMetadata("AccountId", 0, typeof(System.Guid), esSystemType.Guid);
            col.PropertyName = "AccountId";
            col.IsInPrimaryKey = true;
            m_columns.Add(col);

            col = new esColumnMetadata("Number", 1, typeof(System.String), esSystemType.String);
            col.PropertyName = "Number";
            // CharacterMaxLength gives the longest allowed text, for example 35 for Number, 3 for
            // Currency and 2 for HolderCtry.
            col.CharacterMaxLength = 35;
            m_columns.Add(col);
		
            col = new esColumnMetadata("PropNumber", 2, typeof(System.String), esSystemType.String);
            col.PropertyName = "PropNumber";
            col.CharacterMaxLength = 35;
            // IsNullable is set only on optional columns. AccountId, Number, BC, Type,
            // HolderAddr1, Currency and HolderAddressType never set it.
            col.IsNullable = true;
            m_columns.Add(col);
		
            // The column is named "BC" while its property is "Bc"; lookups by property name must
            // use "Bc".
            col = new esColumnMetadata("BC", 3, typeof(System.String), esSystemType.String);
            col.PropertyName = "Bc";
            col.CharacterMaxLength = 5;
            m_columns.Add(col);
		
            col = new esColumnMetadata("Type", 4, typeof(System.Int32), esSystemType.Int32);
            col.PropertyName = "Type";
            // Int32 columns use NumericPrecision 10, while the Double Balance column uses 15.
            col.NumericPrecision = 10;
            m_columns.Add(col);

            col = new esColumnMetadata("Description", 5, typeof(System.String), esSystemType.String);
            col.PropertyName = "Description";
            col.CharacterMaxLength = 50;
            col.IsNullable = true;
            m_columns.Add(col);
		
            col = new esColumnMetadata("HolderAddr1", 6, typeof(System.String), esSystemType.String);
            col.PropertyName = "HolderAddr1";
            col.CharacterMaxLength = 50;
            m_columns.Add(col);
		
            col = new esColumnMetadata("HolderAddr2", 7, typeof(System.String), esSystemType.String);
            col.PropertyName = "HolderAddr2";
            col.CharacterMaxLength = 50;
            col.IsNullable = true;
            m_columns.Add(col);
		
            col = new esColumnMetadata("HolderAddr3", 8, typeof(System.String), esSystemType.String);
            col.PropertyName = "HolderAddr3";
            col.CharacterMaxLength = 50;
            col.IsNullable = true;
            m_columns.Add(col);
		
            col = new esColumnMetadata("HolderAddr4", 9, typeof(System.String), esSystemType.String);
            col.PropertyName = "HolderAddr4";
            col.CharacterMaxLength = 50;
            col.IsNullable = true;
            m_columns.Add(col);
		
            col = new esColumnMetadata("Currency", 10, typeof(System.String), esSystemType.String);
            col.PropertyName = "Currency";
            col.CharacterMaxLength = 3;
            m_columns.Add(col);
		
            // Balance is a nullable Double, typed float in both provider maps.
            col = new esColumnMetadata("Balance", 11, typeof(System.Double), esSystemType.Double);
            col.PropertyName = "Balance";
            col.NumericPrecision = 15;
            col.IsNullable = true;
            m_columns.Add(col);
		
            col = new esColumnMetadata("LastUpdate", 12, typeof(System.DateTime), esSystemType.DateTime);
            col.PropertyName = "LastUpdate";
            col.IsNullable = true;
            m_columns.Add(col);
		
            col = new esColumnMetadata("ESRInfo", 13, typeof(System.String), esSystemType.String);
            col.PropertyName = "ESRInfo";
            col.CharacterMaxLength = 14;
            col.IsNullable = true;
            m_columns.Add(col);
		
            col = new esColumnMetadata("FibuAccountNo", 14, typeof(System.String), esSystemType.String);
            col.PropertyName = "FibuAccountNo";
            col.CharacterMaxLength = 10;
            col.IsNullable = true;
            m_columns.Add(col);
		
            col = new esColumnMetadata("HashValue", 15, typeof(System.String), esSystemType.String);
            col.PropertyName = "HashValue";
            col.CharacterMaxLength = 64;
            col.IsNullable = true;
            m_columns.Add(col);
		
            col = new esColumnMetadata("HolderName", 16, typeof(System.String), esSystemType.String);
            col.PropertyName = "HolderName";
            col.CharacterMaxLength = 70;
            col.IsNullable = true;
            m_columns.Add(col);
		
            col = new esColumnMetadata("HolderStrtNm", 17, typeof(System.String), esSystemType.String);
            col.PropertyName = "HolderStrtNm";
            col.CharacterMaxLength = 70;
            col.IsNullable = true;
            m_columns.Add(col);
		
            col = new esColumnMetadata("HolderBldgNb", 18, typeof(System.String), esSystemType.String);
            col.PropertyName = "HolderBldgNb";
            col.CharacterMaxLength = 16;
            col.IsNullable = true;
            m_columns.Add(col);
		
            col = new esColumnMetadata("HolderPstCd", 19, typeof(System.String), esSystemType.String);
            col.PropertyName = "HolderPstCd";
            col.CharacterMaxLength = 16;
            col.IsNullable = true;
            m_columns.Add(col);
		
            col = new esColumnMetadata("HolderTwnNm", 20, typeof(System.String), esSystemType.String);
            col.PropertyName = "HolderTwnNm";
            col.CharacterMaxLength = 35;
            col.IsNullable = true;
            m_columns.Add(col);
		
            col = new esColumnMetadata("HolderAdrLine1", 21, typeof(System.String), esSystemType.String);
            col.PropertyName = "HolderAdrLine1";
            col.CharacterMaxLength = 70;
            col.IsNullable = true;
            m_columns.Add(col);
		
            col = new esColumnMetadata("HolderAdrLine2", 22, typeof(System.String), esSystemType.String);
            col.PropertyName = "HolderAdrLine2";
            col.CharacterMaxLength = 70;
            col.IsNullable = true;
            m_columns.Add(col);
		
            col = new esColumnMetadata("HolderCtry", 23, typeof(System.String), esSystemType.String);
            col.PropertyName = "HolderCtry";
            col.CharacterMaxLength = 2;
            col.IsNullable = true;
            m_columns.Add(col);
		
            col = new esColumnMetadata("HolderAddressType", 24, typeof(System.Int32), esSystemType.Int32);
            col.PropertyName = "HolderAddressType";
            col.NumericPrecision = 10;
            m_columns.Add(col);
            
            // QRIban is appended last, so its ordinal is 25 and it follows HolderAddressType in
            // collection order.
            col = new esColumnMetadata("QRIban", 25, typeof(System.String), esSystemType.String);
            col.PropertyName = "QRIban";
            col.CharacterMaxLength = 35;
            col.IsNullable = true;
            m_columns.Add(col);
        }
	}
}
