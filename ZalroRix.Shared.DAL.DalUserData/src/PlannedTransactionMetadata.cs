/*
 * Describes the PlannedTransaction table to EntitySpaces. It has seven columns keyed by a Guid id,
 * and two provider maps, "SQLITE" and "esDefault", that give each column's database type and the
 * table and stored procedure names. On first use of the type, two static initializers run in
 * textual order. Each creates the shared instance if needed, adds its builder to a shared delegate
 * dictionary and builds its map once so it is cached. GetProviderMetadata then looks up the
 * builder by name and returns the cached map.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// All callers share one instance, held in the static meta field.
	/// </summary>
	[Serializable]
	public class PlannedTransactionMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// Because an explicit static constructor is present, C# runs the field initializers at
		/// first use of the type, which registers both maps.
		/// </summary>
		static PlannedTransactionMetadata()
		{
		}
		
		/// <summary>
		/// Runs once, from the initializer of _SQLITE, and locks on the type just as
		/// RegisterDelegateesDefault does.
		/// </summary>
		private static int RegisterDelegateSQLITE() 
		{
			// This is only executed once per the life of the application
			lock (typeof(PlannedTransactionMetadata))
			{
                if (PlannedTransactionMetadata.mapDelegates == null)
                {
                    PlannedTransactionMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }
				
				if (PlannedTransactionMetadata.meta == null)
				{
					// Creating the instance runs the constructor, which builds the column list.
					PlannedTransactionMetadata.meta = new PlannedTransactionMetadata();
				}
				
                MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
                // Add throws if "SQLITE" were already present, so registration can happen only
                // once.
                mapDelegates.Add("SQLITE", mapMethod);
                // Builds and caches the map; its return value is not used.
                mapMethod("SQLITE");
			}
			
			return 0;
		}		
	
		/// <summary>
		/// On the first call this builds the SQLite map and caches it in m_providerMetadataMaps;
		/// later calls return the cached map.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				// This local meta hides the static instance field inside this block.
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
				
				// SQLite stores the ids as nvarchar read as System.String; the column metadata and
				// esDefault use Guid.
				meta.AddTypeMap("PlannedTransactionId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("AccountId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Amount", new esTypeMap("numeric", "System.Decimal"));
				// Periode and Flag are integer here and int in esDefault, both read as
				// System.Int32.
				meta.AddTypeMap("Periode", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("FirstEvent", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Flag", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));			
				
				
				
				// Reads and writes use one table.
				meta.Source = "PlannedTransaction";
				meta.Destination = "PlannedTransaction";
				
				meta.spInsert = "proc_PlannedTransactionInsert";				
				meta.spUpdate = "proc_PlannedTransactionUpdate";		
				meta.spDelete = "proc_PlannedTransactionDelete";
				meta.spLoadAll = "proc_PlannedTransactionLoadAll";
				meta.spLoadByPrimaryKey = "proc_PlannedTransactionLoadByPrimaryKey";

				// Cached under the fixed key "SQLITE".
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}
			
			return this.m_providerMetadataMaps["SQLITE"];
		}
		
		/// <summary>
		/// Runs before _esDefault because it is declared first.
		/// </summary>
		static private int _SQLITE = RegisterDelegateSQLITE();
		

		

#region meta properties		
		
		static public PlannedTransactionMetadata Meta()
		{
			return meta;
		}
		
		
		public Guid DataID
		{
			get { return base.m_dataID; }
		}

		/// <summary>
		/// Always true, because two provider maps are registered.
		/// </summary>
		public bool MultiProviderMode
		{
			get { return true; }
		}
		

		public esColumnMetadataCollection Columns
		{
			 get	{ return base.m_columns; }
		}
		#endregion
		

		#region ProviderMetadataMaps
		
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
            // For a name that was never registered, the indexer throws KeyNotFoundException.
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
        /// Registers "esDefault" in the same way as the SQLite registration, and runs second.
        /// </summary>
        private static int RegisterDelegateesDefault()
        {
            // This is only executed once per the life of the application
            lock (typeof(PlannedTransactionMetadata))
            {
                if (PlannedTransactionMetadata.mapDelegates == null)
                {
                    PlannedTransactionMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }

                if (PlannedTransactionMetadata.meta == null)
                {
                    PlannedTransactionMetadata.meta = new PlannedTransactionMetadata();
                }

                MapToMeta mapMethod = new MapToMeta(meta.esDefault);
                mapDelegates.Add("esDefault", mapMethod);
                mapMethod("esDefault");
            }

            return 0;
        }
		
		/// <summary>
		/// Builds the esDefault map once and caches it under "esDefault".
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
				
				// These are Guid ids, matching the Guid columns in the constructor.
				meta.AddTypeMap("PlannedTransactionId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("AccountId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("Amount", new esTypeMap("decimal", "System.Decimal"));
				meta.AddTypeMap("Periode", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("FirstEvent", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Flag", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));			
				
				
				
				meta.Source = "PlannedTransaction";
				meta.Destination = "PlannedTransaction";
				
				meta.spInsert = "proc_PlannedTransactionInsert";				
				meta.spUpdate = "proc_PlannedTransactionUpdate";		
				meta.spDelete = "proc_PlannedTransactionDelete";
				meta.spLoadAll = "proc_PlannedTransactionLoadAll";
				meta.spLoadByPrimaryKey = "proc_PlannedTransactionLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}
			
			return this.m_providerMetadataMaps["esDefault"];
		}

		/// <summary>
		/// The stored 0 exists only so that this initializer runs the registration.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
        #endregion

        /// <summary>
        /// No initializer may be added here, because it would run after both registrations and
        /// replace the instance and delegates they set.
        /// </summary>
        static private PlannedTransactionMetadata meta;
		static protected Dictionary<string, MapToMeta> mapDelegates;
		
		
		/// <summary>
		/// Adds seven columns with ordinals 0 to 6; each property name comes from the PropertyNames
		/// entry with the same text.
		/// </summary>
		protected PlannedTransactionMetadata()
		{
			m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;
	
			c = new esColumnMetadata(PlannedTransactionMetadata.ColumnNames.PlannedTransactionId, 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = PlannedTransactionMetadata.PropertyNames.PlannedTransactionId;
			c.IsInPrimaryKey = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata(PlannedTransactionMetadata.ColumnNames.AccountId, 1, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = PlannedTransactionMetadata.PropertyNames.AccountId;
			m_columns.Add(c);
				
			c = new esColumnMetadata(PlannedTransactionMetadata.ColumnNames.Amount, 2, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = PlannedTransactionMetadata.PropertyNames.Amount;
			// Amount sets a precision of 18 but no scale.
			c.NumericPrecision = 18;
			m_columns.Add(c);
				
			c = new esColumnMetadata(PlannedTransactionMetadata.ColumnNames.Periode, 3, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = PlannedTransactionMetadata.PropertyNames.Periode;
			c.NumericPrecision = 10;
			m_columns.Add(c);
				
			c = new esColumnMetadata(PlannedTransactionMetadata.ColumnNames.FirstEvent, 4, typeof(System.String), esSystemType.String);
			c.PropertyName = PlannedTransactionMetadata.PropertyNames.FirstEvent;
			// FirstEvent is a required string of at most 8 characters.
			c.CharacterMaxLength = 8;
			m_columns.Add(c);
				
			c = new esColumnMetadata(PlannedTransactionMetadata.ColumnNames.Flag, 5, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = PlannedTransactionMetadata.PropertyNames.Flag;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata(PlannedTransactionMetadata.ColumnNames.Description, 6, typeof(System.String), esSystemType.String);
			c.PropertyName = PlannedTransactionMetadata.PropertyNames.Description;
			// Descriptions are limited to 250 characters and may be null.
			c.CharacterMaxLength = 250;
			c.IsNullable = true;
			m_columns.Add(c);
		}

		
		
		
		
		
	
		/// <summary>
		/// Database column names used to build the columns.
		/// </summary>
		public class ColumnNames
		{
			 public const string PlannedTransactionId = "PlannedTransactionId";
			 public const string AccountId = "AccountId";
			 public const string Amount = "Amount";
			 public const string Periode = "Periode";
			 public const string FirstEvent = "FirstEvent";
			 public const string Flag = "Flag";
			 public const string Description = "Description";
		}

		/// <summary>
		/// Property names; each has the same text as its column name.
		/// </summary>
		public class PropertyNames
		{
			 public const string PlannedTransactionId = "PlannedTransactionId";
			 public const string AccountId = "AccountId";
			 public const string Amount = "Amount";
			 public const string Periode = "Periode";
			 public const string FirstEvent = "FirstEvent";
			 public const string Flag = "Flag";
			 public const string Description = "Description";
		}
	}
}
