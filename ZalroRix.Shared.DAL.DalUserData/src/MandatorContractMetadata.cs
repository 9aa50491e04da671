/*
 * Describes the MandatorContract table to EntitySpaces: two Int32 columns that together form the
 * primary key, and for each provider a map with the table name and the stored-procedure names.
 * Static field initializers create one shared instance and run RegisterDelegateesDefault and then
 * RegisterDelegateSQLITE. Each of them stores a MapToMeta delegate under its map name and calls it
 * at once, so both provider maps exist before any lookup. GetProviderMetadata finds the delegate
 * by map name and returns the map it caches.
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
	public class MandatorContractMetadata : esMetadata, IMetadata
	{
		#region Private Constructor
		/// <summary>
		/// The one shared instance; Meta() hands it to entities, collections and queries.
		/// </summary>
		private static MandatorContractMetadata meta;
		/// <summary>
		/// Maps a provider map name ("esDefault" or "SQLITE") to the method that builds its
		/// metadata.
		/// </summary>
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;

		/// <summary>
		/// Ordinals 0 and 1 give each column's position within the row.
		/// </summary>
		protected MandatorContractMetadata()
		{
			m_columns = new esColumnMetadataCollection();

			esColumnMetadata m;
			m = new esColumnMetadata("MandatorId", 0, typeof(System.Int32), esSystemType.Int32);	
			m.PropertyName  = "MandatorId";
			// Both columns have IsInPrimaryKey set, so a row is identified only by the pair, not
			// by either id alone.
			m.IsInPrimaryKey = true;
			// Ten digits covers every Int32 value, since the largest is 2147483647.
			m.NumericPrecision = 10;
			m_columns.Add(m);

			m = new esColumnMetadata("ContractId", 1, typeof(System.Int32), esSystemType.Int32);	
			m.PropertyName  = "ContractId";
			m.IsInPrimaryKey = true;
			m.NumericPrecision = 10;
			m_columns.Add(m);
		}

		/// <summary>
		/// Reading meta first runs the static field initializers, so callers get the registered
		/// instance and not null.
		/// </summary>
		public static MandatorContractMetadata Meta()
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
		public class ColumnNames
		{ 
			public const string MandatorId = "MandatorId";
			public const string ContractId = "ContractId";
		}
		#endregion

		#region PropertyNames
		public class PropertyNames
		{ 
			public const string MandatorId = "MandatorId";
			public const string ContractId = "ContractId";
		}
		#endregion

		/// <summary>
		/// The dictionary indexer throws KeyNotFoundException for a name that was never registered,
		/// so an unknown name does not reach the null branch.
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
		/// Both register methods can create the dictionary and the instance, so each creates them
		/// only if they are missing, holding the type lock. Add throws if "esDefault" is registered
		/// twice.
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
			lock (typeof(MandatorContractMetadata))
			{
				if(MandatorContractMetadata.mapDelegates == null)
				{
					MandatorContractMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}

                if(MandatorContractMetadata.meta == null)
				{
					MandatorContractMetadata.meta = new MandatorContractMetadata();
				}


				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				// Calling the delegate here builds and caches the default map when the type is
				// first used.
				mapMethod("esDefault");

			}

			return 0;
		}

		/// <summary>
		/// Builds the map on the first call and returns the cached one after that.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{	
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

				// The default provider calls these columns "int", mapped to System.Int32.
				meta.AddTypeMap("MandatorId", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("ContractId", new esTypeMap("int", "System.Int32"));
				
				meta.Source = "MandatorContract";
				meta.Destination = "MandatorContract";
				
				// These procedure names are used when loads and saves go through stored
				// procedures, not dynamic SQL.
				meta.spInsert = "proc_MandatorContractInsert";
				meta.spUpdate = "proc_MandatorContractUpdate";
				meta.spDelete = "proc_MandatorContractDelete";
				meta.spLoadAll = "proc_MandatorContractLoadAll";
				meta.spLoadByPrimaryKey = "proc_MandatorContractLoadByPrimaryKey";

				this.m_providerMetadataMaps["esDefault"] = meta;
			}
	
			return this.m_providerMetadataMaps["esDefault"];
		}
 
		/// <summary>
		/// Works like RegisterDelegateesDefault, but registers and builds the "SQLITE" map.
		/// </summary>
		private static int RegisterDelegateSQLITE()
		{
			lock (typeof(MandatorContractMetadata))
			{
				if(MandatorContractMetadata.mapDelegates == null)
				{
					MandatorContractMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}

                if(MandatorContractMetadata.meta == null)
				{
					MandatorContractMetadata.meta = new MandatorContractMetadata();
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
				meta.AddTypeMap("MandatorId", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("ContractId", new esTypeMap("integer", "System.Int32"));
				
				meta.Source = "MandatorContract";
				meta.Destination = "MandatorContract";
				
				meta.spInsert = "proc_MandatorContractInsert";
				meta.spUpdate = "proc_MandatorContractUpdate";
				meta.spDelete = "proc_MandatorContractDelete";
				meta.spLoadAll = "proc_MandatorContractLoadAll";
				meta.spLoadByPrimaryKey = "proc_MandatorContractLoadByPrimaryKey";

				this.m_providerMetadataMaps["SQLITE"] = meta;
			}
	
			return this.m_providerMetadataMaps["SQLITE"];
		}
		#endregion
		
		/// <summary>
		/// These initializers run in textual order, so the default map is registered first. The
		/// returned 0 is stored only so that the register calls run.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
		static private int _SQLITE = RegisterDelegateSQLITE();
	}
}
