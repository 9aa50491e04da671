/*
 * Describes the PlannedTransactionDescription table to EntitySpaces. It has eight columns keyed by
 * a Guid id, plus two provider maps, "SQLITE" and "esDefault", that map columns to database types
 * and name the table and its stored procedures. During type initialization, two static
 * initializers run in order and share one lock, one delegate dictionary and one instance. Each
 * registers its builder under its map name and calls it once so the result is cached.
 * GetProviderMetadata returns a cached map by name, and Columns returns the collection the
 * protected constructor builds.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// One instance, stored in the static meta field and returned by Meta(), is shared by all
	/// callers.
	/// </summary>
	[Serializable]
	public class PlannedTransactionDescriptionMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// This empty static constructor makes C# run the field initializers only when the type is
		/// first used, so both maps are registered before any member is used.
		/// </summary>
		static PlannedTransactionDescriptionMetadata()
		{
		}
		
		/// <summary>
		/// Called once, from the initializer of _SQLITE, under the same type lock as
		/// RegisterDelegateesDefault.
		/// </summary>
		private static int RegisterDelegateSQLITE() 
		{
			// This is only executed once per the life of the application
			lock (typeof(PlannedTransactionDescriptionMetadata))
			{
                // Whichever registration runs first creates the dictionary, and both fill the same
                // one.
                if (PlannedTransactionDescriptionMetadata.mapDelegates == null)
                {
                    PlannedTransactionDescriptionMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }
				
				if (PlannedTransactionDescriptionMetadata.meta == null)
				{
					// Creating the instance runs the constructor, so the columns are in place
					// before any map is built.
					PlannedTransactionDescriptionMetadata.meta = new PlannedTransactionDescriptionMetadata();
				}
				
                MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
                // Add throws for a name that is already present, so "SQLITE" can be registered
                // only once.
                mapDelegates.Add("SQLITE", mapMethod);
                // Builds and caches the map now; the returned value is discarded.
                mapMethod("SQLITE");
			}
			
			return 0;
		}		
	
		/// <summary>
		/// Creates the SQLite map on the first call and stores it in m_providerMetadataMaps; any
		/// later call returns that stored map.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				// Inside this block, meta refers to this local map, not to the static instance
				// field.
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
				
				// In SQLite the id columns are nvarchar read as System.String, while the column
				// metadata declares them as Guid.
				meta.AddTypeMap("PlannedTransactionDescriptionId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("PlannedTransactionId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CategoryId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CostCenterId", new esTypeMap("nvarchar", "System.String"));
				// SQLite uses integer and numeric here; the esDefault map uses int and decimal for
				// the same two types.
				meta.AddTypeMap("Index", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Flag", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Comment", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Amount", new esTypeMap("numeric", "System.Decimal"));			
				
				
				
				// The same table is used for both reading and writing.
				meta.Source = "PlannedTransactionDescription";
				meta.Destination = "PlannedTransactionDescription";
				
				// These procedure names are the same in both maps.
				meta.spInsert = "proc_PlannedTransactionDescriptionInsert";				
				meta.spUpdate = "proc_PlannedTransactionDescriptionUpdate";		
				meta.spDelete = "proc_PlannedTransactionDescriptionDelete";
				meta.spLoadAll = "proc_PlannedTransactionDescriptionLoadAll";
				meta.spLoadByPrimaryKey = "proc_PlannedTransactionDescriptionLoadByPrimaryKey";

				// Stored under the fixed key "SQLITE", which is also the name the delegate is
				// registered under.
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}
			
			return this.m_providerMetadataMaps["SQLITE"];
		}
		
		/// <summary>
		/// Initializers run in textual order, so this registration runs before _esDefault's.
		/// </summary>
		static private int _SQLITE = RegisterDelegateSQLITE();
		

		

#region meta properties		
		
		/// <summary>
		/// Returns the instance set during type initialization by the first registration.
		/// </summary>
		static public PlannedTransactionDescriptionMetadata Meta()
		{
			return meta;
		}
		
		
		public Guid DataID
		{
			get { return base.m_dataID; }
		}

		/// <summary>
		/// Always true; two provider maps are registered.
		/// </summary>
		public bool MultiProviderMode
		{
			get { return true; }
		}
		

		/// <summary>
		/// Holds the eight columns added by the constructor, with ordinals 0 to 7.
		/// </summary>
		public esColumnMetadataCollection Columns
		{
			 get	{ return base.m_columns; }
		}
		#endregion
		

		#region ProviderMetadataMaps
		
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
            // For a name that was never registered, the indexer throws KeyNotFoundException
            // instead of reaching the null branch.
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
        /// The same steps as the SQLite registration, for "esDefault"; because _esDefault is
        /// declared later, this runs second.
        /// </summary>
        private static int RegisterDelegateesDefault()
        {
            // This is only executed once per the life of the application
            lock (typeof(PlannedTransactionDescriptionMetadata))
            {
                if (PlannedTransactionDescriptionMetadata.mapDelegates == null)
                {
                    PlannedTransactionDescriptionMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }

                if (PlannedTransactionDescriptionMetadata.meta == null)
                {
                    PlannedTransactionDescriptionMetadata.meta = new PlannedTransactionDescriptionMetadata();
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
				
				
				// The four id columns map to uniqueidentifier and System.Guid, matching the
				// constructor's Guid columns.
				meta.AddTypeMap("PlannedTransactionDescriptionId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("PlannedTransactionId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("CategoryId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("CostCenterId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("Index", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Flag", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Comment", new esTypeMap("nvarchar", "System.String"));
				// A decimal column here matches the precision of 18 and scale of 2 declared for
				// Amount in the constructor.
				meta.AddTypeMap("Amount", new esTypeMap("decimal", "System.Decimal"));			
				
				
				
				meta.Source = "PlannedTransactionDescription";
				meta.Destination = "PlannedTransactionDescription";
				
				meta.spInsert = "proc_PlannedTransactionDescriptionInsert";				
				meta.spUpdate = "proc_PlannedTransactionDescriptionUpdate";		
				meta.spDelete = "proc_PlannedTransactionDescriptionDelete";
				meta.spLoadAll = "proc_PlannedTransactionDescriptionLoadAll";
				meta.spLoadByPrimaryKey = "proc_PlannedTransactionDescriptionLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}
			
			return this.m_providerMetadataMaps["esDefault"];
		}

		/// <summary>
		/// The returned 0 is stored only so that this initializer can run the registration.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
        #endregion

        /// <summary>
        /// These fields must stay without initializers, because one would run after the
        /// registrations above and replace what they stored.
        /// </summary>
        static private PlannedTransactionDescriptionMetadata meta;
		static protected Dictionary<string, MapToMeta> mapDelegates;
		
		
		/// <summary>
		/// Adds the columns in ordinal order, each taking its property name from the PropertyNames
		/// entry of the same name.
		/// </summary>
		protected PlannedTransactionDescriptionMetadata()
		{
			m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;
	
			// The only primary key column.
			c = new esColumnMetadata(PlannedTransactionDescriptionMetadata.ColumnNames.PlannedTransactionDescriptionId, 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = PlannedTransactionDescriptionMetadata.PropertyNames.PlannedTransactionDescriptionId;
			c.IsInPrimaryKey = true;
			m_columns.Add(c);
				
			// PlannedTransactionId does not set IsNullable, while CategoryId and CostCenterId
			// below do.
			c = new esColumnMetadata(PlannedTransactionDescriptionMetadata.ColumnNames.PlannedTransactionId, 1, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = PlannedTransactionDescriptionMetadata.PropertyNames.PlannedTransactionId;
			m_columns.Add(c);
				
			c = new esColumnMetadata(PlannedTransactionDescriptionMetadata.ColumnNames.CategoryId, 2, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = PlannedTransactionDescriptionMetadata.PropertyNames.CategoryId;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata(PlannedTransactionDescriptionMetadata.ColumnNames.CostCenterId, 3, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = PlannedTransactionDescriptionMetadata.PropertyNames.CostCenterId;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(PlannedTransactionDescriptionMetadata.ColumnNames.Index, 4, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = PlannedTransactionDescriptionMetadata.PropertyNames.Index;
			// A precision of 10 covers the ten digits of the largest Int32 value, 2147483647.
			c.NumericPrecision = 10;
			m_columns.Add(c);
				
			c = new esColumnMetadata(PlannedTransactionDescriptionMetadata.ColumnNames.Flag, 5, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = PlannedTransactionDescriptionMetadata.PropertyNames.Flag;
			c.NumericPrecision = 10;
			m_columns.Add(c);
				
			c = new esColumnMetadata(PlannedTransactionDescriptionMetadata.ColumnNames.Comment, 6, typeof(System.String), esSystemType.String);
			c.PropertyName = PlannedTransactionDescriptionMetadata.PropertyNames.Comment;
			// Comments are limited to 150 characters.
			c.CharacterMaxLength = 150;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata(PlannedTransactionDescriptionMetadata.ColumnNames.Amount, 7, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = PlannedTransactionDescriptionMetadata.PropertyNames.Amount;
			// Precision 18 with scale 2 leaves 16 digits before the point, so the largest value is
			// 9999999999999999.99.
			c.NumericPrecision = 18;
			c.NumericScale = 2;
			c.IsNullable = true;
			m_columns.Add(c);
		}

		
		
		
		
		
	
		/// <summary>
		/// Column names used by the constructor to build each column.
		/// </summary>
		public class ColumnNames
		{
			 public const string PlannedTransactionDescriptionId = "PlannedTransactionDescriptionId";
			 public const string PlannedTransactionId = "PlannedTransactionId";
			 public const string CategoryId = "CategoryId";
			 public const string CostCenterId = "CostCenterId";
			 public const string Index = "Index";
			 public const string Flag = "Flag";
			 public const string Comment = "Comment";
			 public const string Amount = "Amount";
		}

		/// <summary>
		/// Property names paired with the ColumnNames entries; each has the same text.
		/// </summary>
		public class PropertyNames
		{
			 public const string PlannedTransactionDescriptionId = "PlannedTransactionDescriptionId";
			 public const string PlannedTransactionId = "PlannedTransactionId";
			 public const string CategoryId = "CategoryId";
			 public const string CostCenterId = "CostCenterId";
			 public const string Index = "Index";
			 public const string Flag = "Flag";
			 public const string Comment = "Comment";
			 public const string Amount = "Amount";
		}
	}
}
