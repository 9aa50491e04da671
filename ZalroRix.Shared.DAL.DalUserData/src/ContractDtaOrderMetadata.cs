/*
 * Describes the ContractDtaOrder table to EntitySpaces. It lists four columns with their ordinals,
 * .NET types and key flag, and it holds per-provider maps that give the database type names, the
 * table name and the stored procedure names. Static initialization builds one shared instance and
 * registers two map builders, "esDefault" and "SQLITE", in a dictionary keyed by map name. Each
 * builder runs once at registration, so its map is already cached before first use. The entity,
 * collection and query classes all reach the shared instance through Meta(), and
 * GetProviderMetadata returns a cached map by name.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class ContractDtaOrderMetadata : esMetadata, IMetadata
	{
		#region Protected Constructors

		/// <summary>
		/// Protected so that instances come only from the static registration methods. It fills
		/// m_columns in ordinal order 0 to 3, and that order must agree with the ordinal passed to
		/// each esColumnMetadata.
		/// </summary>
		protected ContractDtaOrderMetadata()
		{
			
			m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;			
				c = new esColumnMetadata(ContractDtaOrderMetadata.ColumnNames.ContractDtaOrderId, 0, typeof(System.Guid), esSystemType.Guid);
				c.PropertyName = ContractDtaOrderMetadata.PropertyNames.ContractDtaOrderId;
				// ContractDtaOrderId is the only primary key column, and the entity's by-key load
				// filters on it.
				c.IsInPrimaryKey = true;
				m_columns.Add(c);
				
				c = new esColumnMetadata(ContractDtaOrderMetadata.ColumnNames.ContractId, 1, typeof(System.Int32), esSystemType.Int32);
				c.PropertyName = ContractDtaOrderMetadata.PropertyNames.ContractId;
				c.NumericPrecision = 10;
				m_columns.Add(c);
				
				c = new esColumnMetadata(ContractDtaOrderMetadata.ColumnNames.Issued, 2, typeof(System.DateTime), esSystemType.DateTime);
				c.PropertyName = ContractDtaOrderMetadata.PropertyNames.Issued;
				m_columns.Add(c);
				
				c = new esColumnMetadata(ContractDtaOrderMetadata.ColumnNames.DtaOrderId, 3, typeof(System.String), esSystemType.String);
				c.PropertyName = ContractDtaOrderMetadata.PropertyNames.DtaOrderId;
				c.CharacterMaxLength = 50;
				m_columns.Add(c);
	
		}
		#endregion	

		/// <summary>
		/// Returns the instance created during static initialization. Both registration methods
		/// create it if it is missing, so it is non-null once the static fields have run.
		/// </summary>
		static public ContractDtaOrderMetadata Meta()
		{
			return meta;
		}	
		
		public Guid DataID
		{
			get { return m_dataID; }
		}

		public bool MultiProviderMode
		{
			get { return true; }
		}

		public esColumnMetadataCollection Columns
		{
			get	{ return	m_columns; }
		}
		
		#region ColumnNames
		/// <summary>
		/// Database column names, passed to the base getters and setters and to the query items.
		/// Each value equals its counterpart in PropertyNames.
		/// </summary>
		public class ColumnNames
		{ 
			 public const string ContractDtaOrderId = "ContractDtaOrderId";
			 public const string ContractId = "ContractId";
			 public const string Issued = "Issued";
			 public const string DtaOrderId = "DtaOrderId";
		}
		#endregion
	
		#region PropertyNames
		/// <summary>
		/// Each column's PropertyName is set from these, and SetProperty finds columns through
		/// FindByPropertyName with these names.
		/// </summary>
		public class PropertyNames
		{ 
			 public const string ContractDtaOrderId = "ContractDtaOrderId";
			 public const string ContractId = "ContractId";
			 public const string Issued = "Issued";
			 public const string DtaOrderId = "DtaOrderId";
		}
		#endregion

		/// <summary>
		/// Looks up the builder registered under mapName and calls it, which returns the map that
		/// builder cached during registration. A name that was never registered, i.e. anything but
		/// "esDefault" or "SQLITE", throws KeyNotFoundException from the dictionary indexer.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}

		#region MAP esDefault
		
		/// <summary>
		/// Maps to ContractDtaOrder
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
            // Under the type lock, the null checks let whichever registration runs first create
            // both the map dictionary and the shared instance.
            lock (typeof(ContractDtaOrderMetadata))
            {
                if (ContractDtaOrderMetadata.mapDelegates == null)
                {
                    ContractDtaOrderMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }

                if (ContractDtaOrderMetadata.meta == null)
                {
                    ContractDtaOrderMetadata.meta = new ContractDtaOrderMetadata();
                }
	
				// The delegate is bound to the shared instance, so the map it builds is cached in
				// that instance's m_providerMetadataMaps.
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				// Dictionary.Add throws on a duplicate key, so each map name can be registered
				// once only; the static field initializer calls this method once.
				mapDelegates.Add("esDefault", mapMethod);
				// Calling the builder right away fills the cache, so later GetProviderMetadata
				// calls only read it.
				mapMethod("esDefault");
			}
			// The return value exists only so the method can initialize a static field; 0 has no
			// meaning.
			return 0;
		}	
	
		/// <summary>
		/// Builds the map on the first call and caches it. Here mapName equals "esDefault", because
		/// GetProviderMetadata passes its dictionary key, so the check and the store hit the same
		/// entry.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
            if (!m_providerMetadataMaps.ContainsKey(mapName))
            {
			    esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
			
				meta.AddTypeMap("ContractDtaOrderId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("ContractId", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Issued", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("DtaOrderId", new esTypeMap("nvarchar", "System.String"));			
				
				
				// Source is the table read from and Destination the table written to; both are
				// ContractDtaOrder.
				meta.Source = "ContractDtaOrder";
				meta.Destination = "ContractDtaOrder";
				
				meta.spInsert = "proc_ContractDtaOrderInsert";				
				meta.spUpdate = "proc_ContractDtaOrderUpdate";		
				meta.spDelete = "proc_ContractDtaOrderDelete";
				meta.spLoadAll = "proc_ContractDtaOrderLoadAll";
				meta.spLoadByPrimaryKey = "proc_ContractDtaOrderLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
            }

			return this.m_providerMetadataMaps["esDefault"];
		}
		#endregion
		
		#region MAP SQLITE
		
		/// <summary>
		/// Maps to ContractDtaOrder
		/// </summary>
		private static int RegisterDelegateSQLITE()
		{
            lock (typeof(ContractDtaOrderMetadata))
            {
                if (ContractDtaOrderMetadata.mapDelegates == null)
                {
                    ContractDtaOrderMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }

                if (ContractDtaOrderMetadata.meta == null)
                {
                    ContractDtaOrderMetadata.meta = new ContractDtaOrderMetadata();
                }
	
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}
			return 0;
		}	
	
		/// <summary>
		/// Same layout as esDefault but for the "SQLITE" map; only the key type and the ContractId
		/// type differ.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
            if (!m_providerMetadataMaps.ContainsKey(mapName))
            {
			    esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
			
				// The Guid key is mapped to nvarchar on this provider, while the entity still
				// exposes it as a Guid.
				meta.AddTypeMap("ContractDtaOrderId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ContractId", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Issued", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("DtaOrderId", new esTypeMap("nvarchar", "System.String"));			
				
				
				meta.Source = "ContractDtaOrder";
				meta.Destination = "ContractDtaOrder";
				
				// The stored procedure names are the same as in the default map.
				meta.spInsert = "proc_ContractDtaOrderInsert";				
				meta.spUpdate = "proc_ContractDtaOrderUpdate";		
				meta.spDelete = "proc_ContractDtaOrderDelete";
				meta.spLoadAll = "proc_ContractDtaOrderLoadAll";
				meta.spLoadByPrimaryKey = "proc_ContractDtaOrderLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
            }

			return this.m_providerMetadataMaps["SQLITE"];
		}
		#endregion

		/// <summary>
		/// Neither field has an initializer; both stay null until the first registration method
		/// below creates them under the lock.
		/// </summary>
		private static ContractDtaOrderMetadata meta;
		protected static Dictionary<string, MapToMeta> mapDelegates;
		/// <summary>
		/// Static field initializers run in textual order, so "esDefault" is registered before
		/// "SQLITE" when the type is first used.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
		static private int _SQLITE = RegisterDelegateSQLITE();
	}
}
