/*
 * Describes the VWUser view to EntitySpaces: its six columns with CLR types, sizes and
 * nullability, plus per-provider type maps, source and destination names and stored procedure
 * names. The static field initializers at the end of the class run both registration methods once,
 * when the type is initialized. Each method creates the shared dictionary and singleton if they
 * are still null, stores a builder delegate under its map name and calls it at once, so the
 * provider metadata is built eagerly. GetProviderMetadata later finds those delegates by name and
 * runs them.
 */
using System;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Collections.Generic;


namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Singleton metadata object; the constructor is protected, so the shared instance is created
	/// only by the registration methods below.
	/// </summary>
	[Serializable]
	public class VWUserMetadata : esMetadata, IMetadata
	{

		/// <summary>
		/// Shared instance returned by Meta(); it stays null until the first registration method
		/// runs during type initialization.
		/// </summary>
		private static VWUserMetadata meta;
		/// <summary>
		/// Maps a provider map name to its builder delegate; after type initialization it holds
		/// "esDefault" and "SQLITE", and adding either key again would throw ArgumentException.
		/// </summary>
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;

		protected VWUserMetadata()
		{
            // Ordinals 0 to 5 follow the order of the Add calls below; Description, AnzMand and
            // AnzContract are set nullable, and the other three leave IsNullable unset.
            m_columns = new esColumnMetadataCollection();

            esColumnMetadata c;
            
            c = new esColumnMetadata("UserId", 0, typeof(System.Int32),  (esSystemType)esSystemType.Int32 );	
			 c.PropertyName = "UserId";
			c.NumericPrecision = 10;
			m_columns.Add( c );
				
			// String columns are capped at 100 characters; integer columns carry precision 10, the
			// digit count of Int32.
			c = new esColumnMetadata("Name", 1, typeof(System.String),  (esSystemType)esSystemType.String );	
			 c.PropertyName = "Name";	
			c.CharacterMaxLength = 100;
			m_columns.Add( c );
				
			c = new esColumnMetadata("Description", 2, typeof(System.String),  (esSystemType)esSystemType.String );	
			 c.PropertyName = "Description";	
			c.CharacterMaxLength = 100;
			c.IsNullable = true;
			m_columns.Add( c );
				
			c = new esColumnMetadata("Type", 3, typeof(System.Int32),  (esSystemType)esSystemType.Int32 );	
			 c.PropertyName = "Type";
			c.NumericPrecision = 10;
			m_columns.Add( c );
				
			c = new esColumnMetadata("AnzMand", 4, typeof(System.Int32),  (esSystemType)esSystemType.Int32 );	
			 c.PropertyName = "AnzMand";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add( c );
				
			c = new esColumnMetadata("AnzContract", 5, typeof(System.Int32),  (esSystemType)esSystemType.Int32 );	
			 c.PropertyName = "AnzContract";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add( c );
				
		}
		
		static public VWUserMetadata Meta()
		{
			return meta;
		}	
		
		
		public Guid DataID
		{
			get { return base.m_dataID; }
		}

		/// <summary>
		/// Returns true; two provider maps are registered below.
		/// </summary>
		public bool MultiProviderMode
		{
			get { return true; }
		}

        public esColumnMetadataCollection Columns
        {
            get { return base.m_columns; }
        }

		#region ColumnNames
		public class ColumnNames
		{ 
			public const string UserId = "UserId";
			public const string Name = "Name";
			public const string Description = "Description";
			public const string Type = "Type";
			public const string AnzMand = "AnzMand";
			public const string AnzContract = "AnzContract";
		}
		#endregion	
	
		#region PropertyNames
		/// <summary>
		/// Holds the same strings as ColumnNames for every column, so property names and column
		/// names coincide for this view.
		/// </summary>
		public class PropertyNames
		{ 
			public const string UserId = "UserId";
			public const string Name = "Name";
			public const string Description = "Description";
			public const string Type = "Type";
			public const string AnzMand = "AnzMand";
			public const string AnzContract = "AnzContract";
		}
		#endregion	
		
		/// <summary>
		/// Finds the builder for mapName and runs it; a name that was never registered makes the
		/// dictionary indexer throw KeyNotFoundException.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapDelegate = mapDelegates[mapName];

			if (mapDelegate != null)
				return mapDelegate(mapName);
			else
				return null;
		}

		#region MAP esDefault
		
		/// <summary>
		/// Called only from the static initializer of _esDefault; the lock on the type object
		/// guards the lazy creation of the shared dictionary and singleton.
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(VWUserMetadata))
			{
                if (VWUserMetadata.mapDelegates == null)
                {
                    VWUserMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
                }
                
				if (VWUserMetadata.meta == null)
				{
					VWUserMetadata.meta = new VWUserMetadata();
				}
				
				MapToMeta mapDelegate = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapDelegate);
				// Calling the delegate at once builds and caches the esDefault map during type
				// initialization instead of on the first lookup.
				mapDelegate("esDefault");
			}			
						
			return 0;
		}	
		
		/// <summary>
		/// Builds the esDefault provider metadata on the first call and caches it in
		/// m_providerMetadataMaps under "esDefault"; later calls return the cached object. Types
		/// map to int and nvarchar, and all CRUD operations name the proc_VWUser stored procedures.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
            if (!m_providerMetadataMaps.ContainsKey(mapName))
            {
		        esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
						
				meta.AddTypeMap("UserId", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Type", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("AnzMand", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("AnzContract", new esTypeMap("int", "System.Int32"));			
				
				
				
				// Reads and writes both target the VWUser object.
				meta.Source = "VWUser";
				meta.Destination = "VWUser";
				
				meta.spInsert = "proc_VWUserInsert";				
				meta.spUpdate = "proc_VWUserUpdate";		
				meta.spDelete = "proc_VWUserDelete";
				meta.spLoadAll = "proc_VWUserLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWUserLoadByPrimaryKey";
				
				m_providerMetadataMaps["esDefault"] = meta;
            }

            return m_providerMetadataMaps["esDefault"];
		}
		
		#endregion

		#region MAP SQLITE

		/// <summary>
		/// Same steps as RegisterDelegateesDefault for the SQLITE map; it runs second because
		/// static field initializers run in textual order, so the dictionary and singleton already
		/// exist.
		/// </summary>
		private static int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(VWUserMetadata))
			{
                if (VWUserMetadata.mapDelegates == null)
                {
                    VWUserMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
                }

				if (VWUserMetadata.meta == null)
				{
					VWUserMetadata.meta = new VWUserMetadata();
				}
				
				MapToMeta mapDelegate = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapDelegate);
				mapDelegate("SQLITE");
			}
			
			return 0;
		}	
		
		/// <summary>
		/// Differs from esDefault only in type names, integer instead of int; string types, source
		/// and stored procedure names are the same.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
            if (!m_providerMetadataMaps.ContainsKey(mapName))
            {
		        esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
						
				meta.AddTypeMap("UserId", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Type", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("AnzMand", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("AnzContract", new esTypeMap("integer", "System.Int32"));			
				
				
				
				meta.Source = "VWUser";
				meta.Destination = "VWUser";
				
				meta.spInsert = "proc_VWUserInsert";				
				meta.spUpdate = "proc_VWUserUpdate";		
				meta.spDelete = "proc_VWUserDelete";
				meta.spLoadAll = "proc_VWUserLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWUserLoadByPrimaryKey";
				
				m_providerMetadataMaps["SQLITE"] = meta;
            }

            return m_providerMetadataMaps["SQLITE"];
        }

        #endregion
		
		/// <summary>
		/// Assigning the return value lets each registration run as a static field initializer,
		/// once per type initialization, esDefault first.
		/// </summary>
		static int _esDefault = RegisterDelegateesDefault();
		static int _SQLITE = RegisterDelegateSQLITE();
	}
}
