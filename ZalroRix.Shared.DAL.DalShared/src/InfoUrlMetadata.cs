/*
 * Gives EntitySpaces the layout of the InfoUrl table: seven columns with a Guid key, length
 * limits, nullability, per-provider type maps, table name and stored-procedure names. Static
 * initializers create one shared instance and register a delegate for "esDefault" and one for
 * "SQLITE". Each delegate is run immediately to build and cache its provider metadata. The entity,
 * collection and query classes reach this data through Meta, and GetProviderMetadata picks a map
 * by name through the delegate dictionary.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Xml.Serialization;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	public class InfoUrlMetadata : esMetadata, IMetadata
	{
		#region Class Constants
		/// <summary>
		/// Column-name constants; PropertyNames holds the same strings, and the map methods repeat
		/// them as literals.
		/// </summary>
		public class ColumnNames
		{
			public const string InfoUrlId = "InfoUrlId";
			public const string Key = "Key";
			public const string Description = "Description";
			public const string UrlDe = "UrlDe";
			public const string UrlFr = "UrlFr";
			public const string UrlIt = "UrlIt";
			public const string UrlEn = "UrlEn";
		}
		public class PropertyNames
		{
			public const string InfoUrlId = "InfoUrlId";
			public const string Key = "Key";
			public const string Description = "Description";
			public const string UrlDe = "UrlDe";
			public const string UrlFr = "UrlFr";
			public const string UrlIt = "UrlIt";
			public const string UrlEn = "UrlEn";
		}
		#endregion

		static private InfoUrlMetadata meta;
		static protected Dictionary<string, MapToMeta> mapDelegates;
		
		/// <summary>
		/// This constructor is public, so other instances can be made, yet Meta only returns the
		/// one created during registration.
		/// </summary>
		public InfoUrlMetadata()
		{
			m_columns = new esColumnMetadataCollection();

			esColumnMetadata c;
			// The Guid key is neither auto-increment nor given a default, so its value comes from
			// the caller.
			c = new esColumnMetadata(InfoUrlMetadata.ColumnNames.InfoUrlId, 0, typeof(System.Guid), EntitySpaces.DynamicQuery.esSystemType.Guid);
			c.PropertyName = InfoUrlMetadata.PropertyNames.InfoUrlId;
			c.IsInPrimaryKey = true;
			m_columns.Add(c);

			// Key, up to 100 characters, is required; Description, also 100, is nullable.
			c = new esColumnMetadata(InfoUrlMetadata.ColumnNames.Key, 1, typeof(System.String), EntitySpaces.DynamicQuery.esSystemType.String);
			c.PropertyName = InfoUrlMetadata.PropertyNames.Key;
			c.CharacterMaxLength = 100;
			m_columns.Add(c);

			c = new esColumnMetadata(InfoUrlMetadata.ColumnNames.Description, 2, typeof(System.String), EntitySpaces.DynamicQuery.esSystemType.String);
			c.PropertyName = InfoUrlMetadata.PropertyNames.Description;
			c.CharacterMaxLength = 100;
			c.IsNullable = true;
			m_columns.Add(c);

			// UrlDe is required while UrlFr, UrlIt and UrlEn are nullable; all four allow 254
			// characters.
			c = new esColumnMetadata(InfoUrlMetadata.ColumnNames.UrlDe, 3, typeof(System.String), EntitySpaces.DynamicQuery.esSystemType.String);
			c.PropertyName = InfoUrlMetadata.PropertyNames.UrlDe;
			c.CharacterMaxLength = 254;
			m_columns.Add(c);

			c = new esColumnMetadata(InfoUrlMetadata.ColumnNames.UrlFr, 4, typeof(System.String), EntitySpaces.DynamicQuery.esSystemType.String);
			c.PropertyName = InfoUrlMetadata.PropertyNames.UrlFr;
			c.CharacterMaxLength = 254;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(InfoUrlMetadata.ColumnNames.UrlIt, 5, typeof(System.String), EntitySpaces.DynamicQuery.esSystemType.String);
			c.PropertyName = InfoUrlMetadata.PropertyNames.UrlIt;
			c.CharacterMaxLength = 254;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(InfoUrlMetadata.ColumnNames.UrlEn, 6, typeof(System.String), EntitySpaces.DynamicQuery.esSystemType.String);
			c.PropertyName = InfoUrlMetadata.PropertyNames.UrlEn;
			c.CharacterMaxLength = 254;
			c.IsNullable = true;
			m_columns.Add(c);
		}

		/// <summary>
		/// Reading the static field triggers the type initializer, so the instance has both maps
		/// when returned.
		/// </summary>
		static public InfoUrlMetadata Meta()
		{
			return meta;
		}
		
		public Guid DataID
		{
			get { return m_dataID; }
		}
		
		public Boolean MultiProviderMode
		{
			get { return true; }
		}
			
		public esColumnMetadataCollection Columns
		{
			get	{ return m_columns; }
		}

		#region ProviderMetadata
		/// <summary>
		/// This method will return the ProviderMetadata for the mapName passed in.
		/// </summary>
		/// <returns>
		/// Returns an esProviderSpecificMetadata or null.
		/// </returns>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{	
			// An unregistered name makes the indexer throw KeyNotFoundException; null comes back
			// only for a null delegate stored under a known name.
			MapToMeta mapDelegate = mapDelegates[mapName];

			if (mapDelegate != null)
				return mapDelegate(mapName);
			else
				return null;
		}
		#endregion
		
		#region MAP esDefault
		
		/// <summary>
		/// Invoked from the _esDefault initializer; the lock and null checks let the SQLITE
		/// registration reuse what this creates, and adding the same name a second time would
		/// throw.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(InfoUrlMetadata))
			{
				if(InfoUrlMetadata.mapDelegates == null)
				{
					InfoUrlMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (InfoUrlMetadata.meta == null)
				{
					InfoUrlMetadata.meta = new InfoUrlMetadata();
				}
				
				MapToMeta mapDelegate = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapDelegate);
				// Runs the delegate now so the default metadata is cached before the type is first
				// used.
				mapDelegate("esDefault");
			}
			return 0;
		}
		
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// The entry is cached under the literal "esDefault"; the check uses mapName, which
			// equals it because only this name is bound to the delegate.
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
			
				// The default map uses uniqueidentifier for the key and nchar for every text
				// column.
				meta.AddTypeMap("InfoUrlId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("Key", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("Description", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("UrlDe", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("UrlFr", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("UrlIt", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("UrlEn", new esTypeMap("nchar", "System.String"));			
				
				
				
				// Both the source and the destination point at the InfoUrl table.
				meta.Source = "InfoUrl";
				meta.Destination = "InfoUrl";
				
				meta.spInsert = "proc_InfoUrlInsert";				
				meta.spUpdate = "proc_InfoUrlUpdate";		
				meta.spDelete = "proc_InfoUrlDelete";
				meta.spLoadAll = "proc_InfoUrlLoadAll";
				meta.spLoadByPrimaryKey = "proc_InfoUrlLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}

		#endregion
		
		#region MAP SQLITE
		
		/// <summary>
		/// Same registration for "SQLITE", run second because static fields initialize in textual
		/// order.
		/// </summary>
		static private int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(InfoUrlMetadata))
			{
				if(InfoUrlMetadata.mapDelegates == null)
				{
					InfoUrlMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (InfoUrlMetadata.meta == null)
				{
					InfoUrlMetadata.meta = new InfoUrlMetadata();
				}
				
				MapToMeta mapDelegate = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapDelegate);
				mapDelegate("SQLITE");
			}
			return 0;
		}
		
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
			
				// In this map every column, the Guid key included, has nchar as its database type,
				// while the .NET types match the default map.
				meta.AddTypeMap("InfoUrlId", new esTypeMap("nchar", "System.Guid"));
				meta.AddTypeMap("Key", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("Description", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("UrlDe", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("UrlFr", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("UrlIt", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("UrlEn", new esTypeMap("nchar", "System.String"));			
				
				
				
				meta.Source = "InfoUrl";
				meta.Destination = "InfoUrl";
				
				meta.spInsert = "proc_InfoUrlInsert";				
				meta.spUpdate = "proc_InfoUrlUpdate";		
				meta.spDelete = "proc_InfoUrlDelete";
				meta.spLoadAll = "proc_InfoUrlLoadAll";
				meta.spLoadByPrimaryKey = "proc_InfoUrlLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}

		#endregion
		
		/// <summary>
		/// Held only so the registrations run during type initialization, default first.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
		static private int _SQLITE = RegisterDelegateSQLITE();
	}
}
