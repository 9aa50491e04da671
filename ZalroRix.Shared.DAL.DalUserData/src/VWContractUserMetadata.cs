/*
 * Describes the six columns of the VWContractUser source to EntitySpaces and supplies two
 * per-provider type maps, one under "esDefault" and one under "SQLITE". Static field initializers
 * build a single shared instance and register one delegate per provider name in a static
 * dictionary. Each registration calls its delegate once, so that provider's map is built and
 * cached before first use. GetProviderMetadata later finds the delegate by name and returns the
 * cached map. Both maps name the same source, destination and stored procedures and differ only in
 * database type names.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SQLite;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Only the static registration methods construct this class; callers reach the single instance
	/// through Meta().
	/// </summary>
	[System.Serializable]
	public class VWContractUserMetadata : esMetadata, IMetadata
	{
		#region Protected Constructor
		/// <summary>
		/// Adds the columns in ordinal order 0 to 5 and sets each property name equal to its column
		/// name. ContractId, UserId and Name are the columns not flagged nullable here.
		/// </summary>
		protected VWContractUserMetadata()
		{	
			m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;	
			
			
			c = new esColumnMetadata("ContractId", 0, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "ContractId";
			// Precision 10 matches the ten decimal digits an Int32 can hold (up to 2147483647).
			c.NumericPrecision = 10;
			m_columns.Add(c);
				
			c = new esColumnMetadata("ContractNo", 1, typeof(System.String), esSystemType.String);
			c.PropertyName = "ContractNo";
			c.CharacterMaxLength = 100;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("ValnerelContractId", 2, typeof(System.String), esSystemType.String);
			c.PropertyName = "ValnerelContractId";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("UserId", 3, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "UserId";
			c.NumericPrecision = 10;
			m_columns.Add(c);
				
			c = new esColumnMetadata("Name", 4, typeof(System.String), esSystemType.String);
			c.PropertyName = "Name";
			c.CharacterMaxLength = 100;
			m_columns.Add(c);
				
			c = new esColumnMetadata("ContractName", 5, typeof(System.String), esSystemType.String);
			c.PropertyName = "ContractName";
			c.CharacterMaxLength = 100;
			c.IsNullable = true;
			m_columns.Add(c);
		}
		#endregion
	
		/// <summary>
		/// Any static member access first runs the static field initializers, so the registration
		/// has already set meta when this returns.
		/// </summary>
		static public VWContractUserMetadata Meta()
		{
			return meta;
		}	
		
		public Guid DataID
		{
			get { return base.m_dataID; }
		}	
		
		/// <summary>
		/// Always true, matching the two named provider maps registered below.
		/// </summary>
		public bool MultiProviderMode
		{
			get { return true; }
		}
		
		public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}
		
		/// <summary>
		/// Runs the delegate registered under the given name; for "SQLITE" this returns the cached
		/// SQLite map. A name that was never registered makes the dictionary indexer throw
		/// KeyNotFoundException, so the null branch is reached only if a null delegate was stored.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}
		
		/// <summary>
		/// Shared instance, created by whichever registration method runs first.
		/// </summary>
		static VWContractUserMetadata meta;
		/// <summary>
		/// Maps a provider name to the method that builds its metadata. The registration methods
		/// fill it during static initialization.
		/// </summary>
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;
		/// <summary>
		/// Static initializers run in textual order, so this default registration runs first and
		/// creates meta and mapDelegates. The SQLite registration further down reuses them.
		/// </summary>
		static int _esDefault = RegisterDelegateesDefault();

		#region MapToMeta Delegates

		/// <summary>
		/// The lock and the null checks let either registration run first. Dictionary.Add throws on
		/// a repeated key, so each provider name can be registered only once.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(VWContractUserMetadata))
			{				
				if(VWContractUserMetadata.mapDelegates == null)
				{
					VWContractUserMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}
				
				if (VWContractUserMetadata.meta == null)
				{
					VWContractUserMetadata.meta = new VWContractUserMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
                // Invoking the delegate right away builds the default map and caches it during
                // static initialization.
                mapMethod("esDefault");
			}
			return 0;
		}
	
		/// <summary>
		/// Builds the map on the first call and caches it in m_providerMetadataMaps; later calls
		/// return the cached object. The key it checks is the incoming name and the key it stores
		/// is the literal. These agree because this delegate is registered only under "esDefault".
		/// </summary>
		private	esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				// Each entry pairs a column with a SQL Server type name and its CLR type.
				meta.AddTypeMap("ContractId", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("ContractNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ValnerelContractId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("UserId", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ContractName", new esTypeMap("nvarchar", "System.String"));			
				
				meta.Source = "VWContractUser";
				meta.Destination = "VWContractUser";
				meta.spInsert = "proc_VWContractUserInsert";				
				meta.spUpdate = "proc_VWContractUserUpdate";		
				meta.spDelete = "proc_VWContractUserDelete";
				meta.spLoadAll = "proc_VWContractUserLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWContractUserLoadByPrimaryKey";	
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}
			return this.m_providerMetadataMaps["esDefault"];
		}

		#endregion
		
		/// <summary>
		/// Follows the same steps as the default registration, but for the "SQLITE" name.
		/// </summary>
		static private int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(VWContractUserMetadata))
			{				
				if(VWContractUserMetadata.mapDelegates == null)
				{
					VWContractUserMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}
				
				if (VWContractUserMetadata.meta == null)
				{
					VWContractUserMetadata.meta = new VWContractUserMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
                mapMethod("SQLITE");
			}
			return 0;
		}	
	
		/// <summary>
		/// Uses the same build-once cache as esDefault, keyed "SQLITE".
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				// The only difference from the default map is "integer" for the two Int32 columns.
				meta.AddTypeMap("ContractId", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("ContractNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ValnerelContractId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("UserId", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ContractName", new esTypeMap("nvarchar", "System.String"));			
				
				meta.Source = "VWContractUser";
				meta.Destination = "VWContractUser";
				meta.spInsert = "proc_VWContractUserInsert";				
				meta.spUpdate = "proc_VWContractUserUpdate";		
				meta.spDelete = "proc_VWContractUserDelete";
				meta.spLoadAll = "proc_VWContractUserLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWContractUserLoadByPrimaryKey";	
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}
			return this.m_providerMetadataMaps["SQLITE"];
		}			
        /// <summary>
        /// Declared after _esDefault, so this runs second and finds meta and mapDelegates already
        /// created.
        /// </summary>
        static private int _SQLITE = RegisterDelegateSQLITE();
		
		/// <summary>
		/// Constant column names, so queries can refer to columns without repeating literal
		/// strings.
		/// </summary>
		public class ColumnNames
		{ 
			public const string ContractId = "ContractId";
			public const string ContractNo = "ContractNo";
			public const string ValnerelContractId = "ValnerelContractId";
			public const string UserId = "UserId";
			public const string Name = "Name";
			public const string ContractName = "ContractName";
		}
		
		/// <summary>
		/// Identical to ColumnNames, because each column's PropertyName was set to its column name.
		/// </summary>
		public class PropertyNames
		{ 
			public const string ContractId = "ContractId";
			public const string ContractNo = "ContractNo";
			public const string ValnerelContractId = "ValnerelContractId";
			public const string UserId = "UserId";
			public const string Name = "Name";
			public const string ContractName = "ContractName";
		}
	}
}
