/*
 * Describes the MandatorUser table to EntitySpaces: two Int32 columns, MandatorId and UserId,
 * which together form the primary key, plus one provider-specific map per map name. The static
 * initializers at the end run RegisterDelegateesDefault and then RegisterDelegateSQLITE. Under a
 * lock on the type, each creates the shared singleton and the delegate dictionary if they are
 * missing, registers its map method by name and calls it once, so the map is built before any
 * lookup. Meta() hands out that singleton, and GetProviderMetadata finds a map method by name. The
 * two maps differ only in the database type name, "int" versus "integer".
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class MandatorUserMetadata : esMetadata, IMetadata
	{
		#region Class ColumnNames
		public class ColumnNames
		{ 
		    public const string MandatorId = "MandatorId";
		    public const string UserId = "UserId";
		}
		#endregion //ColumnNames
		
		#region Class PropertyNames
		public class PropertyNames
		{ 
		    public const string MandatorId = "MandatorId";
		    public const string UserId = "UserId";
		}
		#endregion //PropertyNames
		#region Singleton
		private static MandatorUserMetadata meta;
		protected static Dictionary<string, MapToMeta> mapDelegates;
		#endregion //Singleton
		#region Constructor
		/// <summary>
		/// Protected so that instances come only from the register methods; the ordinals 0 and 1
		/// give column order, and marking both columns IsInPrimaryKey makes the key composite.
		/// </summary>
		protected MandatorUserMetadata()
		{
			m_columns = new esColumnMetadataCollection();

			esColumnMetadata c;

            c = new esColumnMetadata(ColumnNames.MandatorId, 0, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = PropertyNames.MandatorId;
			c.IsInPrimaryKey = true;
            // 10 is the digit count of Int32.MaxValue, 2147483647.
            c.NumericPrecision = 10;
			m_columns.Add(c);

            c = new esColumnMetadata(ColumnNames.UserId, 1, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = PropertyNames.UserId;
			c.IsInPrimaryKey = true;
            c.NumericPrecision = 10;
			m_columns.Add(c);

		}
		#endregion //Constructor

		#region Meta
		/// <summary>
		/// Returns null until the static initializers below have run; they run before any static
		/// member of the type is used, so callers see the built singleton.
		/// </summary>
		public static MandatorUserMetadata Meta()
		{
            return meta;
		}
		#endregion //Meta

		#region Data
		public Guid DataID
		{
			get { return base.m_dataID; }
		}

		/// <summary>
		/// True tells EntitySpaces to pick the provider metadata by map name through
		/// GetProviderMetadata.
		/// </summary>
		public bool MultiProviderMode
		{
			get { return true; }
		}

		public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}

		#endregion //Data

		#region MetadataProvider
		/// <summary>
		/// An unregistered map name throws KeyNotFoundException from the dictionary indexer; the
		/// null branch is reached only if a registered entry holds a null delegate.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}
		#endregion //MetadataProvider

		#region DataStructureName
		/// <summary>
		/// Returns 0 only so it can serve as a static field initializer. Dictionary.Add throws on a
		/// duplicate "esDefault" key, and the static initializer makes this run once.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			lock (typeof(MandatorUserMetadata))
			{
				if(MandatorUserMetadata.mapDelegates == null)
				{
					MandatorUserMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}

				if (MandatorUserMetadata.meta == null)
				{
					MandatorUserMetadata.meta = new MandatorUserMetadata();
				}

				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				// The result is discarded; the call builds the esDefault map and caches it now
				// rather than on first lookup.
				mapMethod("esDefault");
			}
			return 0;
		}
		
		/// <summary>
		/// Builds the map on the first call and stores it in m_providerMetadataMaps; later calls
		/// return the same cached instance. The local named meta hides the static singleton field
		/// inside this block.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{			
			if(!this.m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
			
				meta.AddTypeMap("MandatorId", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("UserId", new esTypeMap("int", "System.Int32"));			
				meta.Source = "MandatorUser";
				meta.Destination = "MandatorUser";
				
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
		/// Same steps as RegisterDelegateesDefault for the "SQLITE" key; it runs second and finds
		/// the singleton and dictionary already created.
		/// </summary>
		static private int RegisterDelegateSQLITE()
		{
			lock (typeof(MandatorUserMetadata))
			{
				if(MandatorUserMetadata.mapDelegates == null)
				{
					MandatorUserMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}

				if (MandatorUserMetadata.meta == null)
				{
					MandatorUserMetadata.meta = new MandatorUserMetadata();
				}

				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}
			return 0;
		}	

		/// <summary>
		/// Same table and procedure names as esDefault; only the column type name differs,
		/// "integer" here.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{			
			if(!this.m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
			
				meta.AddTypeMap("MandatorId", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("UserId", new esTypeMap("integer", "System.Int32"));			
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
        /// <summary>
        /// Static fields initialize in text order, so the esDefault map registers before the SQLITE
        /// map.
        /// </summary>
        static private int _esDefault = RegisterDelegateesDefault();
		static private int _SQLITE = RegisterDelegateSQLITE();
		#endregion
	}
}
