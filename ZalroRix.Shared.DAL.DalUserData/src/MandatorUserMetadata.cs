/*
 * Describes the MandatorUser table to EntitySpaces: MandatorId and UserId, both Int32, together
 * form the primary key, and there is one metadata map per provider with the table name and the
 * stored-procedure names. Column names come from the nested ColumnNames constants, which the query
 * and stub classes also use. Static field initializers create the shared instance and register the
 * "esDefault" delegate and then the "SQLITE" delegate, calling each once so its map is built at
 * once. GetProviderMetadata then returns the cached map for the requested name.
 */
using System;  
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data.SqlTypes;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class MandatorUserMetadata : esMetadata, IMetadata
	{
		#region Private Constructor
		/// <summary>
		/// The single instance returned by Meta() to entities, collections and queries.
		/// </summary>
		private static MandatorUserMetadata meta;
		/// <summary>
		/// Provider map name to the method that builds that provider's metadata.
		/// </summary>
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;

		protected MandatorUserMetadata()
		{
			m_columns = new esColumnMetadataCollection();

			esColumnMetadata m;
			m = new esColumnMetadata(MandatorUserMetadata.ColumnNames.MandatorId, 0, typeof(System.Int32), esSystemType.Int32);	
			m.PropertyName  = MandatorUserMetadata.PropertyNames.MandatorId;
			// Both columns are part of the key, so one row is one mandator-user pair.
			m.IsInPrimaryKey = true;
			// Ten digits is enough for any Int32 value.
			m.NumericPrecision = 10;
			m_columns.Add(m);

			m = new esColumnMetadata(MandatorUserMetadata.ColumnNames.UserId, 1, typeof(System.Int32), esSystemType.Int32);	
			m.PropertyName  = MandatorUserMetadata.PropertyNames.UserId;
			m.IsInPrimaryKey = true;
			m.NumericPrecision = 10;
			m_columns.Add(m);
		}

		/// <summary>
		/// Reading meta first runs the static initializers, so the registered instance is returned.
		/// </summary>
		public static MandatorUserMetadata Meta()
		{
			return meta;
		}	
		#endregion

		public Guid DataID
		{
			get { return this.m_dataID; }
		}

		public bool MultiProviderMode
		{
			get { return true; }
		}

		public esColumnMetadataCollection Columns
		{
			get { return this.m_columns; }
		}

		#region ColumnNames
		/// <summary>
		/// Database column names; esDefault, SQLITE and the query items use these constants.
		/// </summary>
		public class ColumnNames
		{ 
			public const string MandatorId = "MandatorId";
			public const string UserId = "UserId";
		}
		#endregion

		#region PropertyNames
		/// <summary>
		/// Property names, which FindByPropertyName in SetProperty matches against.
		/// </summary>
		public class PropertyNames
		{ 
			public const string MandatorId = "MandatorId";
			public const string UserId = "UserId";
		}
		#endregion

		/// <summary>
		/// The indexer throws KeyNotFoundException for a name that was never registered.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];
			
			if(mapMethod != null)
				return mapMethod( mapName );
			else
				return null;
		}

		#region MAP_TO_META/DELEGATE	

		/// <summary>
		/// Either register method may be the first to run, so each creates the dictionary and
		/// instance only if they are missing, under the type lock. A second Add of the same key
		/// throws.
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
			lock (typeof(MandatorUserMetadata))
			{
				if(MandatorUserMetadata.mapDelegates == null)
				{
					MandatorUserMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}

                if(MandatorUserMetadata.meta == null)
				{
					MandatorUserMetadata.meta = new MandatorUserMetadata();
				}


				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				// Invoking at once builds and caches the default map during type initialization.
				mapMethod("esDefault");

			}

			return 0;
		}

		/// <summary>
		/// Built on the first call and reused afterward.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{	
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

				// The default provider maps the SQL type "int" to System.Int32.
				meta.AddTypeMap(MandatorUserMetadata.ColumnNames.MandatorId, new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap(MandatorUserMetadata.ColumnNames.UserId, new esTypeMap("int", "System.Int32"));

				meta.Source = "MandatorUser";
				meta.Destination = "MandatorUser";
				
				// The stored procedures used for saving and loading when the connection does not
				// use dynamic SQL.
				meta.spInsert = "proc_MandatorUserInsert";
				meta.spUpdate = "proc_MandatorUserUpdate";
				meta.spDelete = "proc_MandatorUserDelete";
				meta.spLoadAll = "proc_MandatorUserLoadAll";
				meta.spLoadByPrimaryKey = "proc_MandatorUserLoadByPrimaryKey";

				this.m_providerMetadataMaps["esDefault"] = meta;
			}
	
			return this.m_providerMetadataMaps["esDefault"];
		}
 
		/// <summary>
		/// Like RegisterDelegateesDefault, but for the "SQLITE" map.
		/// </summary>
		private static int RegisterDelegateSQLITE()
		{
			lock (typeof(MandatorUserMetadata))
			{
				if(MandatorUserMetadata.mapDelegates == null)
				{
					MandatorUserMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}

                if(MandatorUserMetadata.meta == null)
				{
					MandatorUserMetadata.meta = new MandatorUserMetadata();
				}


				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");

			}

			return 0;
		}

		private esProviderSpecificMetadata SQLITE(string mapName)
		{	
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

				// SQLite calls the same columns "integer".
				meta.AddTypeMap(MandatorUserMetadata.ColumnNames.MandatorId, new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap(MandatorUserMetadata.ColumnNames.UserId, new esTypeMap("integer", "System.Int32"));
				
				meta.Source = "MandatorUser";
				meta.Destination = "MandatorUser";
				
				meta.spInsert = "proc_MandatorUserInsert";
				meta.spUpdate = "proc_MandatorUserUpdate";
				meta.spDelete = "proc_MandatorUserDelete";
				meta.spLoadAll = "proc_MandatorUserLoadAll";
				meta.spLoadByPrimaryKey = "proc_MandatorUserLoadByPrimaryKey";

				this.m_providerMetadataMaps["SQLITE"] = meta;
			}
	
			return this.m_providerMetadataMaps["SQLITE"];
		}
		#endregion
		
		/// <summary>
		/// Runs in textual order during type initialization; the stored 0 serves only to trigger
		/// registration.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
		static private int _SQLITE = RegisterDelegateSQLITE();
	}
}
