/*
 * Describes the VWPaymentListItem data source to the EntitySpaces framework. It lists 66 columns
 * with their CLR types and limits, and gives per-provider database type names and stored procedure
 * names. When the type is initialized, two static field initializers create one shared instance,
 * whose constructor fills the column collection. Each initializer also registers a delegate under
 * a provider map name ("SQLITE", then "esDefault") in a shared dictionary, and calls it at once so
 * the map is built and cached on that instance. GetProviderMetadata later finds the delegate by
 * name and returns the cached map. ColumnNames and PropertyNames hold the string keys, which
 * differ only for the BC column.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class VWPaymentListItemMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// Shared singleton, null until the first registration method runs; both registration
		/// methods test it, so whichever runs first creates it and the other reuses it.
		/// </summary>
		private static VWPaymentListItemMetadata meta;
		/// <summary>
		/// Maps a provider map name to the delegate that builds and caches that map; filled with
		/// exactly the two keys "SQLITE" and "esDefault" by the static initializers at the bottom
		/// of the class.
		/// </summary>
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;
		
		#region SQLITE
		/// <summary>
		/// Runs from the _SQLITE static field initializer, and returns 0 only so it can be used in
		/// that initializer. Because _SQLITE is declared before _esDefault, this is the method that
		/// first allocates the dictionary and the singleton.
		/// </summary>
		private static int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(VWPaymentListItemMetadata))
			{                
                // The dictionary has no field initializer, so it is created here lazily; without
                // this check a second registration would replace the dictionary and lose the key
                // added by the first.
                if(mapDelegates == null)
                {
					mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
                }
                
				// The singleton must exist before the delegate is bound below, since the delegate
				// targets an instance method on it.
				if (VWPaymentListItemMetadata.meta == null)
				{
					VWPaymentListItemMetadata.meta = new VWPaymentListItemMetadata();
				}

				// The delegate is bound to the singleton, so the map it builds is cached in that
				// instance's m_providerMetadataMaps regardless of which instance later calls
				// GetProviderMetadata.
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				// Dictionary.Add throws ArgumentException on a duplicate key, so this registration
				// must happen once; the static initializer guarantees that.
				mapDelegates.Add("SQLITE", mapMethod);
				// Builds the SQLite map eagerly during type initialization, so later lookups only
				// read the cached object.
				mapMethod("SQLITE");
			}
			return 0;
		}	
	
		/// <summary>
		/// Builds the SQLite provider map on first call and returns the cached one afterwards. It
		/// is reached through the delegate stored under "SQLITE", so mapName is that key and the
		/// cache test matches the store below.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				// This local named meta hides the static singleton field of the same name;
				// everything set below goes on the new provider map, not on the singleton.
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
                
			
                // Type maps are keyed by property name (note "Bc" below, where the column is named
                // "BC"). The identifier columns here map to nvarchar and System.String, while the
                // column metadata and the default map treat them as Guid.
                meta.AddTypeMap("PaymentListItemId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CategoryId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("AccountId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Number", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Bc", new esTypeMap("nvarchar", "System.String"));
				// SQLite maps all whole-number properties to integer and System.Int32, including
				// PaymentType, which is Int16 in the column metadata and smallint in the default
				// map.
				meta.AddTypeMap("Type", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddr1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddr2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddr3", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddr4", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("PaymentType", new esTypeMap("integer", "System.Int32"));
				// Amount maps to numeric with System.Decimal here and to decimal in the default
				// map; the column metadata gives it precision 16 and scale 2.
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
				// Abroad maps to the boolean type name here and to bit in the default map, both as
				// System.Boolean.
				meta.AddTypeMap("Abroad", new esTypeMap("boolean", "System.Boolean"));
				meta.AddTypeMap("Currency", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Country", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Flag", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("CategoryName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CMFibuSoll", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CMFibuHaben", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("PaymentListId", new esTypeMap("nvarchar", "System.String"));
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
				// The SQLite map stops at BankCtry, 64 entries in all; QRCode and
				// QRManuallyCreated have type entries only in the default map.
				meta.AddTypeMap("BankCtry", new esTypeMap("nvarchar", "System.String"));			
				
				
				
				// Reads and writes both use the same name, VWPaymentListItem.
				meta.Source = "VWPaymentListItem";
				meta.Destination = "VWPaymentListItem";
				
				// The stored procedure names are the same in both provider maps; only the type
				// maps differ.
				meta.spInsert = "proc_VWPaymentListItemInsert";				
				meta.spUpdate = "proc_VWPaymentListItemUpdate";		
				meta.spDelete = "proc_VWPaymentListItemDelete";
				meta.spLoadAll = "proc_VWPaymentListItemLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWPaymentListItemLoadByPrimaryKey";
				
				// Stored under the fixed "SQLITE" key, which is the key the cache test above and
				// the return below rely on.
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}
        
			// On the first call this returns the map just stored; on later calls it returns the
			// cached object without rebuilding it.
			return this.m_providerMetadataMaps["SQLITE"];
		}
		#endregion 
			
		/// <summary>
		/// Returns the singleton. It is non-null once type initialization has finished, because
		/// reading the meta field runs the static initializers first.
		/// </summary>
		static public VWPaymentListItemMetadata Meta()
		{
			return meta;	
		}	
		
		/// <summary>
		/// Exposes the base class's data identifier unchanged.
		/// </summary>
		public Guid DataID
		{
			get { return base.m_dataID; }
		}

		/// <summary>
		/// Always true, matching the design where type information is looked up per provider map
		/// name through GetProviderMetadata.
		/// </summary>
		public bool MultiProviderMode
		{
			get { return true; }
		}

		/// <summary>
		/// The collection built by the constructor: 66 entries with ordinals 0 to 65.
		/// </summary>
		public esColumnMetadataCollection  Columns
		{
			get	{ return base.m_columns; }
		}

	
		/// <summary>
		/// Returns the provider map for a name such as "SQLITE" or "esDefault". It gets the result
		/// by calling the registered delegate, which returns the map cached on the singleton.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// The dictionary indexer throws KeyNotFoundException for a name that was never
			// registered, so an unknown mapName fails here instead of reaching the null branch.
			MapToMeta mapMethod = mapDelegates[mapName];

            // The null branch is taken only if a null delegate was stored under the name; both
            // registration methods store non-null delegates.
            if (mapMethod != null)
            {
                return mapMethod(mapName);
            }
            else
            {
                return null;
            }
		}

        #region MAP esDefault

        /// <summary>
        /// Runs from the _esDefault initializer after the SQLite registration. It finds the
        /// dictionary and singleton already created, and only adds and builds the "esDefault" map.
        /// </summary>
        static private int RegisterDelegateesDefault()
        {
            // This is only executed once per the life of the application
            lock (typeof(VWPaymentListItemMetadata))
            {
                if (mapDelegates == null)
                {
                    mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
                }

                if (VWPaymentListItemMetadata.meta == null)
                {
                    VWPaymentListItemMetadata.meta = new VWPaymentListItemMetadata();
                }

                // Bound to the same singleton as the SQLite delegate, so both provider maps end up
                // cached in one m_providerMetadataMaps.
                MapToMeta mapMethod = new MapToMeta(meta.esDefault);
                // A second call would throw on the duplicate "esDefault" key, so this method must
                // run only from its static initializer.
                mapDelegates.Add("esDefault", mapMethod);
                mapMethod("esDefault");
            }
            return 0;
        }

        /// <summary>
        /// Builds the default provider map on first call and caches it under "esDefault". Its 66
        /// entries cover every column, including the two QR properties that the SQLite map does not
        /// list.
        /// </summary>
        private esProviderSpecificMetadata esDefault(string mapName)
        {
            // Like the SQLite builder, the test uses mapName but the store uses the literal key;
            // they agree because the delegate is only invoked with "esDefault".
            if(!m_providerMetadataMaps.ContainsKey(mapName))
            {
                // Again a local that hides the static singleton field named meta.
                esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


                // Here the identifier properties map to uniqueidentifier and System.Guid, matching
                // the Guid type given to these columns in the constructor.
                meta.AddTypeMap("PaymentListItemId", new esTypeMap("uniqueidentifier", "System.Guid"));
                meta.AddTypeMap("CategoryId", new esTypeMap("uniqueidentifier", "System.Guid"));
                meta.AddTypeMap("AccountId", new esTypeMap("uniqueidentifier", "System.Guid"));
                meta.AddTypeMap("Number", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("Bc", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("Type", new esTypeMap("int", "System.Int32"));
                meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("HolderAddr1", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("HolderAddr2", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("HolderAddr3", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("HolderAddr4", new esTypeMap("nvarchar", "System.String"));
                // PaymentType is smallint and System.Int16 in this map, matching the Int16 column
                // metadata with precision 5.
                meta.AddTypeMap("PaymentType", new esTypeMap("smallint", "System.Int16"));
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
                meta.AddTypeMap("CategoryName", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("CMFibuSoll", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("CMFibuHaben", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("PaymentListId", new esTypeMap("uniqueidentifier", "System.Guid"));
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
                // These two entries exist only in this map; a lookup of their type in the SQLite
                // map has nothing to find.
                meta.AddTypeMap("QRCode", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("QRManuallyCreated", new esTypeMap("int", "System.Int32"));



                // The same source and destination as the SQLite map, so switching provider maps
                // changes type names only.
                meta.Source = "VWPaymentListItem";
                meta.Destination = "VWPaymentListItem";

                meta.spInsert = "proc_VWPaymentListItemInsert";
                meta.spUpdate = "proc_VWPaymentListItemUpdate";
                meta.spDelete = "proc_VWPaymentListItemDelete";
                meta.spLoadAll = "proc_VWPaymentListItemLoadAll";
                meta.spLoadByPrimaryKey = "proc_VWPaymentListItemLoadByPrimaryKey";

                // Caches the map so later GetProviderMetadata("esDefault") calls return this same
                // object.
                this.m_providerMetadataMaps["esDefault"] = meta;
            }

            return this.m_providerMetadataMaps["esDefault"];
        }
        #endregion

		/// <summary>
		/// Static field initializers run in textual order, so SQLite registration happens first and
		/// creates the shared dictionary and singleton. The stored value is always 0 and only
		/// forces the call.
		/// </summary>
		private static int _SQLITE = VWPaymentListItemMetadata.RegisterDelegateSQLITE();
		/// <summary>
		/// Runs second and adds the "esDefault" delegate; after both lines, mapDelegates holds
		/// exactly two keys.
		/// </summary>
		private static int _esDefault = VWPaymentListItemMetadata.RegisterDelegateesDefault();
		
		/// <summary>
		/// Runs once, from whichever registration method first finds meta null. It fills m_columns
		/// in ordinal order, so each column's position in the collection equals its ordinal.
		/// </summary>
		protected VWPaymentListItemMetadata()
		{
			// The collection is created fresh here; Columns returns this instance.
			m_columns = new esColumnMetadataCollection();
			
			#region MappingTable
			// One variable is reused for every column: each entry is configured fully and added
			// before the next one is created.
			esColumnMetadata m;
			
			// The key column has no IsNullable assignment, unlike CategoryId and AccountId below,
			// which set it to true.
			m = new esColumnMetadata("PaymentListItemId", 0, typeof(System.Guid), esSystemType.Guid);
			m.PropertyName = "PaymentListItemId";
			m_columns.Add(m);
			m = new esColumnMetadata("CategoryId", 1, typeof(System.Guid), esSystemType.Guid);
			m.PropertyName = "CategoryId";
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("AccountId", 2, typeof(System.Guid), esSystemType.Guid);
			m.PropertyName = "AccountId";
			m.IsNullable = true;
			m_columns.Add(m);
			// CharacterMaxLength is the string limit in characters, here 35 for Number.
			m = new esColumnMetadata("Number", 3, typeof(System.String), esSystemType.String);
			m.PropertyName = "Number";
			m.CharacterMaxLength = 35;
			m.IsNullable = true;
			m_columns.Add(m);
			// The column name is "BC" while the property name is "Bc"; this is the only column
			// whose two names differ, which is why the type maps above use "Bc".
			m = new esColumnMetadata("BC", 4, typeof(System.String), esSystemType.String);
			m.PropertyName = "Bc";
			m.CharacterMaxLength = 5;
			m.IsNullable = true;
			m_columns.Add(m);
			// Int32 columns carry NumericPrecision 10, the number of decimal digits an Int32 can
			// hold.
			m = new esColumnMetadata("Type", 5, typeof(System.Int32), esSystemType.Int32);
			m.PropertyName = "Type";
            m.NumericPrecision = 10;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("Description", 6, typeof(System.String), esSystemType.String);
			m.PropertyName = "Description";
			m.CharacterMaxLength = 50;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("HolderAddr1", 7, typeof(System.String), esSystemType.String);
			m.PropertyName = "HolderAddr1";
			m.CharacterMaxLength = 50;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("HolderAddr2", 8, typeof(System.String), esSystemType.String);
			m.PropertyName = "HolderAddr2";
			m.CharacterMaxLength = 50;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("HolderAddr3", 9, typeof(System.String), esSystemType.String);
			m.PropertyName = "HolderAddr3";
			m.CharacterMaxLength = 50;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("HolderAddr4", 10, typeof(System.String), esSystemType.String);
			m.PropertyName = "HolderAddr4";
			m.CharacterMaxLength = 50;
			m.IsNullable = true;
			m_columns.Add(m);
			// PaymentType is the only Int16 column; precision 5 covers Int16's largest value,
			// 32767. Like Amount, it does not set IsNullable.
			m = new esColumnMetadata("PaymentType", 11, typeof(System.Int16), esSystemType.Int16);
			m.PropertyName = "PaymentType";
            m.NumericPrecision = 5;
			m_columns.Add(m);
			m = new esColumnMetadata("Amount", 12, typeof(System.Decimal), esSystemType.Decimal);
			m.PropertyName = "Amount";
            // Precision 16 with scale 2 leaves 14 digits before the decimal point; for example,
            // 12345678901234.56 fits, while a 15-digit whole part does not.
            m.NumericPrecision = 16;
            m.NumericScale = 2;
			m_columns.Add(m);
			m = new esColumnMetadata("BenAccount", 13, typeof(System.String), esSystemType.String);
			m.PropertyName = "BenAccount";
			m.CharacterMaxLength = 50;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("BenAddr1", 14, typeof(System.String), esSystemType.String);
			m.PropertyName = "BenAddr1";
			m.CharacterMaxLength = 50;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("BenAddr2", 15, typeof(System.String), esSystemType.String);
			m.PropertyName = "BenAddr2";
			m.CharacterMaxLength = 50;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("BenAddr3", 16, typeof(System.String), esSystemType.String);
			m.PropertyName = "BenAddr3";
			m.CharacterMaxLength = 50;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("BenAddr4", 17, typeof(System.String), esSystemType.String);
			m.PropertyName = "BenAddr4";
			m.CharacterMaxLength = 50;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("BankAccount", 18, typeof(System.String), esSystemType.String);
			m.PropertyName = "BankAccount";
			m.CharacterMaxLength = 30;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("BankBIC", 19, typeof(System.String), esSystemType.String);
			m.PropertyName = "BankBIC";
			m.CharacterMaxLength = 12;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("BankBC", 20, typeof(System.Int32), esSystemType.Int32);
			m.PropertyName = "BankBC";
            m.NumericPrecision = 10;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("BankAddr1", 21, typeof(System.String), esSystemType.String);
			m.PropertyName = "BankAddr1";
			m.CharacterMaxLength = 50;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("BankAddr2", 22, typeof(System.String), esSystemType.String);
			m.PropertyName = "BankAddr2";
			m.CharacterMaxLength = 50;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("BankAddr3", 23, typeof(System.String), esSystemType.String);
			m.PropertyName = "BankAddr3";
			m.CharacterMaxLength = 50;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("BankAddr4", 24, typeof(System.String), esSystemType.String);
			m.PropertyName = "BankAddr4";
			m.CharacterMaxLength = 50;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("BankInstruction", 25, typeof(System.String), esSystemType.String);
			m.PropertyName = "BankInstruction";
			m.CharacterMaxLength = 120;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("Bookingtext", 26, typeof(System.String), esSystemType.String);
			m.PropertyName = "Bookingtext";
			m.CharacterMaxLength = 50;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("ComReference", 27, typeof(System.String), esSystemType.String);
			m.PropertyName = "ComReference";
			m.CharacterMaxLength = 27;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("Message", 28, typeof(System.String), esSystemType.String);
			m.PropertyName = "Message";
			m.CharacterMaxLength = 120;
			m.IsNullable = true;
			m_columns.Add(m);
			// Abroad and Currency are the string and boolean columns that do not set IsNullable.
			m = new esColumnMetadata("Abroad", 29, typeof(System.Boolean), esSystemType.Boolean);
			m.PropertyName = "Abroad";
			m_columns.Add(m);
			m = new esColumnMetadata("Currency", 30, typeof(System.String), esSystemType.String);
			m.PropertyName = "Currency";
			// Currency is limited to 3 characters and Country, below, to 4.
			m.CharacterMaxLength = 3;
			m_columns.Add(m);
			m = new esColumnMetadata("Country", 31, typeof(System.String), esSystemType.String);
			m.PropertyName = "Country";
			m.CharacterMaxLength = 4;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("Flag", 32, typeof(System.Int32), esSystemType.Int32);
			m.PropertyName = "Flag";
            m.NumericPrecision = 10;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("CategoryName", 33, typeof(System.String), esSystemType.String);
			m.PropertyName = "CategoryName";
			m.CharacterMaxLength = 100;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("CMFibuSoll", 34, typeof(System.String), esSystemType.String);
			m.PropertyName = "CMFibuSoll";
			m.CharacterMaxLength = 16;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("CMFibuHaben", 35, typeof(System.String), esSystemType.String);
			m.PropertyName = "CMFibuHaben";
			m.CharacterMaxLength = 16;
			m.IsNullable = true;
			m_columns.Add(m);
			// PaymentListId is a Guid like the key column and also does not set IsNullable, while
			// CategoryId and AccountId do.
			m = new esColumnMetadata("PaymentListId", 36, typeof(System.Guid), esSystemType.Guid);
			m.PropertyName = "PaymentListId";
			m_columns.Add(m);
			m = new esColumnMetadata("HolderName", 37, typeof(System.String), esSystemType.String);
			m.PropertyName = "HolderName";
			m.CharacterMaxLength = 70;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("HolderStrtNm", 38, typeof(System.String), esSystemType.String);
			m.PropertyName = "HolderStrtNm";
			m.CharacterMaxLength = 70;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("HolderBldgNb", 39, typeof(System.String), esSystemType.String);
			m.PropertyName = "HolderBldgNb";
			m.CharacterMaxLength = 16;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("HolderPstCd", 40, typeof(System.String), esSystemType.String);
			m.PropertyName = "HolderPstCd";
			m.CharacterMaxLength = 16;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("HolderTwnNm", 41, typeof(System.String), esSystemType.String);
			m.PropertyName = "HolderTwnNm";
			m.CharacterMaxLength = 35;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("HolderAdrLine1", 42, typeof(System.String), esSystemType.String);
			m.PropertyName = "HolderAdrLine1";
			m.CharacterMaxLength = 70;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("HolderAdrLine2", 43, typeof(System.String), esSystemType.String);
			m.PropertyName = "HolderAdrLine2";
			m.CharacterMaxLength = 70;
			m.IsNullable = true;
			m_columns.Add(m);
			// The three Ctry columns (Holder, Ben, Bank) are limited to 2 characters, unlike
			// Country, which allows 4.
			m = new esColumnMetadata("HolderCtry", 44, typeof(System.String), esSystemType.String);
			m.PropertyName = "HolderCtry";
			m.CharacterMaxLength = 2;
			m.IsNullable = true;
			m_columns.Add(m);
			// The three AddressType columns are Int32 and, unlike most columns here, do not set
			// IsNullable.
			m = new esColumnMetadata("HolderAddressType", 45, typeof(System.Int32), esSystemType.Int32);
			m.PropertyName = "HolderAddressType";
            m.NumericPrecision = 10;
			m_columns.Add(m);
			m = new esColumnMetadata("BenName", 46, typeof(System.String), esSystemType.String);
			m.PropertyName = "BenName";
			m.CharacterMaxLength = 70;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("BenStrtNm", 47, typeof(System.String), esSystemType.String);
			m.PropertyName = "BenStrtNm";
			m.CharacterMaxLength = 70;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("BenBldgNb", 48, typeof(System.String), esSystemType.String);
			m.PropertyName = "BenBldgNb";
			m.CharacterMaxLength = 16;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("BenPstCd", 49, typeof(System.String), esSystemType.String);
			m.PropertyName = "BenPstCd";
			m.CharacterMaxLength = 16;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("BenTwnNm", 50, typeof(System.String), esSystemType.String);
			m.PropertyName = "BenTwnNm";
			m.CharacterMaxLength = 35;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("BenAdrLine1", 51, typeof(System.String), esSystemType.String);
			m.PropertyName = "BenAdrLine1";
			m.CharacterMaxLength = 70;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("BenAdrLine2", 52, typeof(System.String), esSystemType.String);
			m.PropertyName = "BenAdrLine2";
			m.CharacterMaxLength = 70;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("BenCtry", 53, typeof(System.String), esSystemType.String);
			m.PropertyName = "BenCtry";
			m.CharacterMaxLength = 2;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("BenAddressType", 54, typeof(System.Int32), esSystemType.Int32);
			m.PropertyName = "BenAddressType";
            m.NumericPrecision = 10;
			m_columns.Add(m);
			m = new esColumnMetadata("BankName", 55, typeof(System.String), esSystemType.String);
			m.PropertyName = "BankName";
			m.CharacterMaxLength = 70;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("BankStrtNm", 56, typeof(System.String), esSystemType.String);
			m.PropertyName = "BankStrtNm";
			m.CharacterMaxLength = 70;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("BankBldgNb", 57, typeof(System.String), esSystemType.String);
			m.PropertyName = "BankBldgNb";
			m.CharacterMaxLength = 16;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("BankPstCd", 58, typeof(System.String), esSystemType.String);
			m.PropertyName = "BankPstCd";
			m.CharacterMaxLength = 16;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("BankTwnNm", 59, typeof(System.String), esSystemType.String);
			m.PropertyName = "BankTwnNm";
			m.CharacterMaxLength = 35;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("BankAdrLine1", 60, typeof(System.String), esSystemType.String);
			m.PropertyName = "BankAdrLine1";
			m.CharacterMaxLength = 70;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("BankAdrLine2", 61, typeof(System.String), esSystemType.String);
			m.PropertyName = "BankAdrLine2";
			m.CharacterMaxLength = 70;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("BankCtry", 62, typeof(System.String), esSystemType.String);
			m.PropertyName = "BankCtry";
			m.CharacterMaxLength = 2;
			m.IsNullable = true;
			m_columns.Add(m);
			m = new esColumnMetadata("BankAddressType", 63, typeof(System.Int32), esSystemType.Int32);
			m.PropertyName = "BankAddressType";
			m.NumericPrecision = 10;
			m_columns.Add(m);
			// QRCode is ordinal 64 and QRManuallyCreated is 65, the last entry; both have type
			// maps only in the default provider map.
			m = new esColumnMetadata("QRCode", 64, typeof(System.String), esSystemType.String);
			m.PropertyName = "QRCode";
			m.CharacterMaxLength = 70;
			m.IsNullable = true;
			m_columns.Add(m);
			// The last column, so the collection ends with 66 entries, ordinals 0 to 65.
			m = new esColumnMetadata("QRManuallyCreated", 65, typeof(System.Int32), esSystemType.Int32);
			m.PropertyName = "QRManuallyCreated";
			m.NumericPrecision = 10;
			m_columns.Add(m);
			
			
			
			#endregion

		}
			
					
		/// <summary>
		/// Constant database column names, one per column entry built in the constructor, usable
		/// where a column name is expected.
		/// </summary>
		public  class ColumnNames
		{
            public const string PaymentListItemId = "PaymentListItemId";
			public const string CategoryId = "CategoryId";
			public const string AccountId = "AccountId";
			public const string Number = "Number";
			/// <summary>
			/// The only constant that differs from its PropertyNames counterpart: the column is
			/// "BC" but the property is "Bc".
			/// </summary>
			public const string Bc = "BC";
			public const string Type = "Type";
			public const string Description = "Description";
			public const string HolderAddr1 = "HolderAddr1";
			public const string HolderAddr2 = "HolderAddr2";
			public const string HolderAddr3 = "HolderAddr3";
			public const string HolderAddr4 = "HolderAddr4";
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
			public const string CategoryName = "CategoryName";
			public const string CMFibuSoll = "CMFibuSoll";
			public const string CMFibuHaben = "CMFibuHaben";
			public const string PaymentListId = "PaymentListId";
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
			public const string QRCode = "QRCode";
			public const string QRManuallyCreated = "QRManuallyCreated";
		}
		
		/// <summary>
		/// Constant property names for the same 66 columns; these strings are the keys the provider
		/// type maps use.
		/// </summary>
		public  class PropertyNames
		{
			public const string PaymentListItemId = "PaymentListItemId";
			public const string CategoryId = "CategoryId";
			public const string AccountId = "AccountId";
			public const string Number = "Number";
			/// <summary>
			/// Matches the "Bc" key in both type maps and the PropertyName set on the "BC" column
			/// entry.
			/// </summary>
			public const string Bc = "Bc";
			public const string Type = "Type";
			public const string Description = "Description";
			public const string HolderAddr1 = "HolderAddr1";
			public const string HolderAddr2 = "HolderAddr2";
			public const string HolderAddr3 = "HolderAddr3";
			public const string HolderAddr4 = "HolderAddr4";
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
			public const string CategoryName = "CategoryName";
			public const string CMFibuSoll = "CMFibuSoll";
			public const string CMFibuHaben = "CMFibuHaben";
			public const string PaymentListId = "PaymentListId";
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
			public const string QRCode = "QRCode";
			public const string QRManuallyCreated = "QRManuallyCreated";
		}
	}
}
