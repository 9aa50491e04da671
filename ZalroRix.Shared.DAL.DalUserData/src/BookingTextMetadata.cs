/*
 * Describes the BookingText table for the EntitySpaces runtime: its three columns with ordinals,
 * types and limits, and one provider map per backend naming the table, each column's database type
 * and the stored procedures. A static constructor builds the shared instance and registers the
 * "esDefault" map and then the "SQLITE" map. Each registration calls its builder once, so both
 * maps are cached before Meta() is first read. Entities, collections and queries reach this data
 * through Meta(), and GetProviderMetadata returns a cached map by name.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Column metadata goes into the inherited m_columns and provider maps into the inherited
	/// m_providerMetadataMaps; the shared instance is the one held in the static field meta.
	/// </summary>
	[Serializable]
	public class BookingTextMetadata : esMetadata, IMetadata
	{
		#region Protected Constructor
		/// <summary>
		/// Protected, so instances come from the registration methods below; the ordinal passed to
		/// each esColumnMetadata (0, 1, 2) follows the order in which columns are added.
		/// </summary>
		protected BookingTextMetadata()
		{
			//  Property mappings from the underlying datasource TargetName
			//  to the public properties of the Entity
			m_columns = new esColumnMetadataCollection();

			esColumnMetadata c;

			c = new esColumnMetadata(BookingTextMetadata.ColumnNames.BookingTextId, 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = BookingTextMetadata.PropertyNames.BookingTextId;
			// BookingTextId is the only primary-key column, and LoadByPrimaryKey in esBookingText
			// filters on it alone.
			c.IsInPrimaryKey = true;
			m_columns.Add(c);

			c = new esColumnMetadata(BookingTextMetadata.ColumnNames.Text, 1, typeof(System.String), esSystemType.String);
			c.PropertyName = BookingTextMetadata.PropertyNames.Text;
			c.CharacterMaxLength = 50;
			m_columns.Add(c);

			c = new esColumnMetadata(BookingTextMetadata.ColumnNames.MandatorId, 2, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = BookingTextMetadata.PropertyNames.MandatorId;
			// Precision 10 matches the ten digits of the largest Int32, 2147483647.
			c.NumericPrecision = 10;
			m_columns.Add(c);
		}
		#endregion

		/// <summary>
		/// Returns the instance set by the static constructor, which the runtime completes before
		/// this call returns.
		/// </summary>
		static public BookingTextMetadata Meta()
		{
			return meta;
		}

		public Guid DataID
		{
			get { return base.m_dataID; }
		}

		public bool MultiProviderMode
		{
			// True because two provider maps, "esDefault" and "SQLITE", are registered for this
			// table.
			get { return true; }
		}

		public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}

        #region ProviderMetadataMaps

        /// <summary>
        /// Maps a provider map name to the builder for that map; filled by the static registration
        /// methods.
        /// </summary>
        protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for a name that was never registered;
        /// a found builder returns its cached map.
        /// </summary>
        public esProviderSpecificMetadata GetProviderMetadata(string mapName)
        {
            MapToMeta mapMethod = BookingTextMetadata.mapDelegates[mapName];

            if (mapMethod != null)
                return mapMethod(mapName);
            else
                return null;
        }
        #endregion

        #region MAPPING METHODS
        /// <summary>
        /// Creates the dictionary and the shared instance if they are still null, then adds the
        /// "esDefault" builder and calls it once so the map exists before any lookup. Add throws if
        /// "esDefault" is already present, so this can succeed only once.
        /// </summary>
        static private int RegisterDelegateesDefault()
        {
            lock (typeof(BookingTextMetadata))
            {
                if (BookingTextMetadata.mapDelegates == null)
                {
                    BookingTextMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
                }
                if (BookingTextMetadata.meta == null)
                {
                    BookingTextMetadata.meta = new BookingTextMetadata();
                }

                MapToMeta mapMethod = new MapToMeta(meta.esDefault);
                mapDelegates.Add("esDefault", mapMethod);
                mapMethod("esDefault");
            }
            return 0;
        }

        /// <summary>
        /// Builds the default map on the first call and stores it in m_providerMetadataMaps; later
        /// calls with "esDefault" return the stored object.
        /// </summary>
        private esProviderSpecificMetadata esDefault(string mapName)
        {
            if (!m_providerMetadataMaps.ContainsKey(mapName))
            {
                esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

                meta.AddTypeMap(BookingTextMetadata.ColumnNames.BookingTextId, new esTypeMap("uniqueidentifier", "System.Guid"));
                meta.AddTypeMap(BookingTextMetadata.ColumnNames.Text, new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap(BookingTextMetadata.ColumnNames.MandatorId, new esTypeMap("int", "System.Int32"));                
			

				// Reads and writes both target the BookingText table, and the five procedure names
				// serve the stored-procedure access path.
				meta.Source = "BookingText";
				meta.Destination = "BookingText";
				
				meta.spInsert = "proc_BookingTextInsert";
				meta.spUpdate = "proc_BookingTextUpdate";
				meta.spDelete = "proc_BookingTextDelete";
				meta.spLoadAll = "proc_BookingTextLoadAll";
				meta.spLoadByPrimaryKey = "proc_BookingTextLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
            }

            return this.m_providerMetadataMaps["esDefault"];
        }

        #endregion

        /// <summary>
        /// Same steps as RegisterDelegateesDefault for the "SQLITE" key; running second, it finds
        /// the dictionary and instance already created and reuses them.
        /// </summary>
        static private int RegisterDelegateSQLITE()
		{
			lock (typeof(BookingTextMetadata))
			{
                if (BookingTextMetadata.mapDelegates == null)
                {
                    BookingTextMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
                }
				if (BookingTextMetadata.meta == null)
				{
					BookingTextMetadata.meta = new BookingTextMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}
			return 0;
		}
		
		/// <summary>
		/// The SQLite map types the Guid key as nvarchar with System.String, so the key is held as
		/// text there while the column metadata still declares System.Guid.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
				
				
				meta.AddTypeMap(BookingTextMetadata.ColumnNames.BookingTextId, new esTypeMap("nvarchar", "System.String"));							
				
				meta.AddTypeMap(BookingTextMetadata.ColumnNames.Text, new esTypeMap("nvarchar", "System.String"));							
				
				meta.AddTypeMap(BookingTextMetadata.ColumnNames.MandatorId, new esTypeMap("integer", "System.Int32"));							
				
				
				
				meta.Source = "BookingText";
				meta.Destination = "BookingText";
				
				meta.spInsert = "proc_BookingTextInsert";				
				meta.spUpdate = "proc_BookingTextUpdate";		
				meta.spDelete = "proc_BookingTextDelete";
				meta.spLoadAll = "proc_BookingTextLoadAll";
				meta.spLoadByPrimaryKey = "proc_BookingTextLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}
			
			return this.m_providerMetadataMaps["SQLITE"];
		}

		static private BookingTextMetadata meta;
		
		/// <summary>
		/// Runs once before Meta() or any other static member is used; "esDefault" is registered
		/// before "SQLITE", and the returned zeros are not used.
		/// </summary>
		static BookingTextMetadata()
		{
            int esDefault = BookingTextMetadata.RegisterDelegateesDefault();
			int SQLITE = BookingTextMetadata.RegisterDelegateSQLITE();
		}
		
		/// <summary>
		/// Database column names; PropertyNames holds the entity property names, identical here,
		/// and the constructor pairs them column by column.
		/// </summary>
		public class ColumnNames
		{ 
            public const string BookingTextId = "BookingTextId";
            public const string Text = "Text";
            public const string MandatorId = "MandatorId";
		}
		
		public class PropertyNames
		{ 
            public const string BookingTextId = "BookingTextId";
            public const string Text = "Text";
            public const string MandatorId = "MandatorId";
		}
	}
}
