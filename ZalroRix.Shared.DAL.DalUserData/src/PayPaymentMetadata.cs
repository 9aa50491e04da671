/*
 * Describes the PayPayment table to EntitySpaces. It lists eleven columns with their CLR types,
 * primary key and size limits, plus two provider maps, "SQLITE" and "esDefault", that give each
 * column's database type, the table name and the stored procedure names. When the type is first
 * used, two static field initializers run in order. Each creates the shared instance if it is
 * still null, registers a delegate under its map name and calls it at once so the map is built and
 * cached. GetProviderMetadata later finds the delegate by name and returns that cached map, while
 * Columns exposes the collection the constructor filled.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// A single instance, kept in the static meta field and returned by Meta(), serves every
	/// caller; the constructor is protected, so only this class creates it.
	/// </summary>
	[Serializable]
	public class PayPaymentMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// Though empty, an explicit static constructor makes C# run the static field initializers
		/// below exactly at first use of the type, so both maps are registered before any member is
		/// reached.
		/// </summary>
		static PayPaymentMetadata()
		{
		}
		
		/// <summary>
		/// Runs once, through the initializer of _SQLITE, and shares the lock, the dictionary and
		/// the instance with RegisterDelegateesDefault.
		/// </summary>
		private static int RegisterDelegateSQLITE() 
		{
			// This is only executed once per the life of the application
			lock (typeof(PayPaymentMetadata))
			{
                // Whichever registration runs first creates the dictionary; the later one finds it
                // set and adds to the same one.
                if (PayPaymentMetadata.mapDelegates == null)
                {
                    PayPaymentMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }
				
				if (PayPaymentMetadata.meta == null)
				{
					// Building the instance runs the constructor, so the column list exists before
					// any provider map is requested.
					PayPaymentMetadata.meta = new PayPaymentMetadata();
				}
				
                MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
                // Dictionary.Add throws on a duplicate key, so each map name can be registered
                // only once per type.
                mapDelegates.Add("SQLITE", mapMethod);
                // Called here only to build and cache the map ahead of time; the returned value is
                // not used.
                mapMethod("SQLITE");
			}
			
			// The value only gives the static field initializer something to store.
			return 0;
		}		
	
		/// <summary>
		/// Builds the SQLite map on the first call and caches it in m_providerMetadataMaps; later
		/// calls skip the block and return the cached object.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				// Inside this block, meta is this local map and hides the static instance field of
				// the same name.
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
				
				// Here both ids map to nvarchar and System.String, while the constructor declares
				// them as Guid columns; the esDefault map uses uniqueidentifier and System.Guid
				// instead.
				meta.AddTypeMap("PayPaymentId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("PaymentId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("PayDueDate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("PayTechBankName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("PayBankDescription", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("PayValnerelClearingNo", new esTypeMap("nvarchar", "System.String"));
				// SQLite uses boolean for Salary where esDefault uses bit; both map to
				// System.Boolean.
				meta.AddTypeMap("Salary", new esTypeMap("boolean", "System.Boolean"));
				// In this map the three flags are integer and System.Int32, although the column
				// metadata and the esDefault map use Int16.
				meta.AddTypeMap("Flag1", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Flag2", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Flag3", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("StringFlag", new esTypeMap("nvarchar", "System.String"));			
				
				
				
				// Reads and writes go to the same table.
				meta.Source = "PayPayment";
				meta.Destination = "PayPayment";
				
				// The stored procedure names are the same as in the esDefault map; only the type
				// maps differ between the two providers.
				meta.spInsert = "proc_PayPaymentInsert";				
				meta.spUpdate = "proc_PayPaymentUpdate";		
				meta.spDelete = "proc_PayPaymentDelete";
				meta.spLoadAll = "proc_PayPaymentLoadAll";
				meta.spLoadByPrimaryKey = "proc_PayPaymentLoadByPrimaryKey";

				// The cache key is the fixed text "SQLITE", which is the same name the delegate is
				// registered under.
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}
			
			return this.m_providerMetadataMaps["SQLITE"];
		}
		
		/// <summary>
		/// Static initializers run in textual order, so "SQLITE" is registered before "esDefault".
		/// </summary>
		static private int _SQLITE = RegisterDelegateSQLITE();
		

		

#region meta properties		
		
		/// <summary>
		/// Returns the shared instance, which the first registration sets while the type is
		/// initialized.
		/// </summary>
		static public PayPaymentMetadata Meta()
		{
			return meta;
		}
		
		
		public Guid DataID
		{
			get { return base.m_dataID; }
		}

		/// <summary>
		/// Always true, because this class registers more than one provider map.
		/// </summary>
		public bool MultiProviderMode
		{
			get { return true; }
		}
		

		/// <summary>
		/// Holds the eleven columns added by the constructor, with ordinals 0 to 10.
		/// </summary>
		public esColumnMetadataCollection Columns
		{
			 get	{ return base.m_columns; }
		}
		#endregion
		

		#region ProviderMetadataMaps
		
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
            // The Dictionary indexer throws KeyNotFoundException for a name that was never
            // registered, so the null branch applies only if a null delegate had been stored.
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

		#endregion
		
        #region MAPPING DELEGATION

        /// <summary>
        /// The same steps as RegisterDelegateSQLITE, but for the "esDefault" map; it runs second
        /// because _esDefault is declared later.
        /// </summary>
        private static int RegisterDelegateesDefault()
        {
            // This is only executed once per the life of the application
            lock (typeof(PayPaymentMetadata))
            {
                if (PayPaymentMetadata.mapDelegates == null)
                {
                    PayPaymentMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }

                if (PayPaymentMetadata.meta == null)
                {
                    PayPaymentMetadata.meta = new PayPaymentMetadata();
                }

                MapToMeta mapMethod = new MapToMeta(meta.esDefault);
                mapDelegates.Add("esDefault", mapMethod);
                mapMethod("esDefault");
            }

            return 0;
        }
		
		/// <summary>
		/// Builds the esDefault map on the first call and caches it under "esDefault" in
		/// m_providerMetadataMaps.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
				
				// These types match the Guid columns that the constructor declares.
				meta.AddTypeMap("PayPaymentId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("PaymentId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("PayDueDate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("PayTechBankName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("PayBankDescription", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("PayValnerelClearingNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Salary", new esTypeMap("bit", "System.Boolean"));
				// A smallint holds values up to 32767, which fits System.Int16 and the precision
				// of 5 that the constructor sets.
				meta.AddTypeMap("Flag1", new esTypeMap("smallint", "System.Int16"));
				meta.AddTypeMap("Flag2", new esTypeMap("smallint", "System.Int16"));
				meta.AddTypeMap("Flag3", new esTypeMap("smallint", "System.Int16"));
				meta.AddTypeMap("StringFlag", new esTypeMap("nvarchar", "System.String"));			
				
				
				
				meta.Source = "PayPayment";
				meta.Destination = "PayPayment";
				
				meta.spInsert = "proc_PayPaymentInsert";				
				meta.spUpdate = "proc_PayPaymentUpdate";		
				meta.spDelete = "proc_PayPaymentDelete";
				meta.spLoadAll = "proc_PayPaymentLoadAll";
				meta.spLoadByPrimaryKey = "proc_PayPaymentLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}
			
			return this.m_providerMetadataMaps["esDefault"];
		}

		static private int _esDefault = RegisterDelegateesDefault();
        #endregion

        /// <summary>
        /// Neither field may be given an initializer: it would run after the two registrations
        /// above and replace the instance and the delegates they stored.
        /// </summary>
        static private PayPaymentMetadata meta;
		static protected Dictionary<string, MapToMeta> mapDelegates;
		
		
		/// <summary>
		/// Adds the columns in ordinal order and pairs each ColumnNames entry with the
		/// PropertyNames entry of the same name.
		/// </summary>
		protected PayPaymentMetadata()
		{
			m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;
	
			// Ordinal 0 is the only column marked as primary key.
			c = new esColumnMetadata(PayPaymentMetadata.ColumnNames.PayPaymentId, 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = PayPaymentMetadata.PropertyNames.PayPaymentId;
			c.IsInPrimaryKey = true;
			m_columns.Add(c);
				
			// Unlike most later columns, PaymentId and PayDueDate do not set IsNullable.
			c = new esColumnMetadata(PayPaymentMetadata.ColumnNames.PaymentId, 1, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = PayPaymentMetadata.PropertyNames.PaymentId;
			m_columns.Add(c);
				
			c = new esColumnMetadata(PayPaymentMetadata.ColumnNames.PayDueDate, 2, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = PayPaymentMetadata.PropertyNames.PayDueDate;
			m_columns.Add(c);
				
			c = new esColumnMetadata(PayPaymentMetadata.ColumnNames.PayTechBankName, 3, typeof(System.String), esSystemType.String);
			c.PropertyName = PayPaymentMetadata.PropertyNames.PayTechBankName;
			// Maximum lengths: PayTechBankName 50, PayBankDescription 100, PayValnerelClearingNo 10,
			// StringFlag 50 characters.
			c.CharacterMaxLength = 50;
			m_columns.Add(c);
				
			c = new esColumnMetadata(PayPaymentMetadata.ColumnNames.PayBankDescription, 4, typeof(System.String), esSystemType.String);
			c.PropertyName = PayPaymentMetadata.PropertyNames.PayBankDescription;
			c.CharacterMaxLength = 100;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata(PayPaymentMetadata.ColumnNames.PayValnerelClearingNo, 5, typeof(System.String), esSystemType.String);
			c.PropertyName = PayPaymentMetadata.PropertyNames.PayValnerelClearingNo;
			c.CharacterMaxLength = 10;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata(PayPaymentMetadata.ColumnNames.Salary, 6, typeof(System.Boolean), esSystemType.Boolean);
			c.PropertyName = PayPaymentMetadata.PropertyNames.Salary;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata(PayPaymentMetadata.ColumnNames.Flag1, 7, typeof(System.Int16), esSystemType.Int16);
			c.PropertyName = PayPaymentMetadata.PropertyNames.Flag1;
			// A precision of 5 covers the five digits of the largest Int16 value, 32767.
			c.NumericPrecision = 5;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata(PayPaymentMetadata.ColumnNames.Flag2, 8, typeof(System.Int16), esSystemType.Int16);
			c.PropertyName = PayPaymentMetadata.PropertyNames.Flag2;
			c.NumericPrecision = 5;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata(PayPaymentMetadata.ColumnNames.Flag3, 9, typeof(System.Int16), esSystemType.Int16);
			c.PropertyName = PayPaymentMetadata.PropertyNames.Flag3;
			c.NumericPrecision = 5;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata(PayPaymentMetadata.ColumnNames.StringFlag, 10, typeof(System.String), esSystemType.String);
			c.PropertyName = PayPaymentMetadata.PropertyNames.StringFlag;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
		}

		
		
		
		
		
	
		/// <summary>
		/// Column names as the database uses them; the constructor uses them to build each column.
		/// </summary>
		public class ColumnNames
		{
			 public const string PayPaymentId = "PayPaymentId";
			 public const string PaymentId = "PaymentId";
			 public const string PayDueDate = "PayDueDate";
			 public const string PayTechBankName = "PayTechBankName";
			 public const string PayBankDescription = "PayBankDescription";
			 public const string PayValnerelClearingNo = "PayValnerelClearingNo";
			 public const string Salary = "Salary";
			 public const string Flag1 = "Flag1";
			 public const string Flag2 = "Flag2";
			 public const string Flag3 = "Flag3";
			 public const string StringFlag = "StringFlag";
		}

		/// <summary>
		/// Entity property names; each one here has the same text as its column name.
		/// </summary>
		public class PropertyNames
		{
			 public const string PayPaymentId = "PayPaymentId";
			 public const string PaymentId = "PaymentId";
			 public const string PayDueDate = "PayDueDate";
			 public const string PayTechBankName = "PayTechBankName";
			 public const string PayBankDescription = "PayBankDescription";
			 public const string PayValnerelClearingNo = "PayValnerelClearingNo";
			 public const string Salary = "Salary";
			 public const string Flag1 = "Flag1";
			 public const string Flag2 = "Flag2";
			 public const string Flag3 = "Flag3";
			 public const string StringFlag = "StringFlag";
		}
	}
}
