/*
 * Describes, for the EntitySpaces runtime, the twelve columns of the VWContractMandatorUser view
 * and how each maps to database and .NET types for two providers. The two static field
 * initializers at the end run first. Each one locks the type, creates the shared singleton and the
 * delegate dictionary if they are missing, registers a map-building delegate under its provider
 * name, and calls it once so the map is cached up front. After that, Meta() hands out the
 * singleton, and GetProviderMetadata picks the cached per-provider map by name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class VWContractMandatorUserMetadata : EntitySpaces.Core.esMetadata, IMetadata
	{
		/// <summary>
		/// The single shared instance returned by Meta(). Static initializers run in textual order,
		/// so this field and mapDelegates are still null when _esDefault's initializer runs, and
		/// that registration creates both.
		/// </summary>
		private static VWContractMandatorUserMetadata meta;
		
		/// <summary>
		/// Maps a provider map name ("esDefault" or "SQLITE") to the delegate that builds its
		/// metadata. It is static, so every instance shares it.
		/// </summary>
		protected static Dictionary<string, MapToMeta> mapDelegates;
		
		/// <summary>
		/// Protected, so instances come only from the registration methods. Columns are added at
		/// ordinals 0 through 11, and the ordinals must stay in step with the ColumnNames and
		/// PropertyNames constants.
		/// </summary>
		protected VWContractMandatorUserMetadata()
		{
			m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

			// ContractId, BankTechnicalName and BankConnectionTypeName are the only columns here
			// whose IsNullable is left unset.
			c = new esColumnMetadata("ContractId", 0, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "ContractId";
			// A precision of 10 matches the digit count of Int32.MaxValue, 2147483647.
			c.NumericPrecision = 10;
			
			m_columns.Add(c);
				
			c = new esColumnMetadata("ContractNo", 1, typeof(System.String), esSystemType.String);
			c.PropertyName = "ContractNo";
			c.CharacterMaxLength = 100;
			c.IsNullable = true;
			
			m_columns.Add(c);
				
			c = new esColumnMetadata("BankTechnicalName", 2, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankTechnicalName";
			c.CharacterMaxLength = 50;
			
			
			
			m_columns.Add(c);
				
			c = new esColumnMetadata("BankConnectionTypeName", 3, typeof(System.String), esSystemType.String);
			c.PropertyName = "BankConnectionTypeName";
			c.CharacterMaxLength = 50;
			
			
			
			m_columns.Add(c);
				
			c = new esColumnMetadata("Password", 4, typeof(System.String), esSystemType.String);
			c.PropertyName = "Password";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			
			m_columns.Add(c);
				
			c = new esColumnMetadata("LoginInfo", 5, typeof(System.String), esSystemType.String);
			c.PropertyName = "LoginInfo";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			
			m_columns.Add(c);
				
			c = new esColumnMetadata("MandatorId", 6, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "MandatorId";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			
			m_columns.Add(c);
				
			c = new esColumnMetadata("UserId", 7, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "UserId";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			
			m_columns.Add(c);
				
			c = new esColumnMetadata("Description", 8, typeof(System.String), esSystemType.String);
			c.PropertyName = "Description";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			
			m_columns.Add(c);
				
			c = new esColumnMetadata("ValnerelContractId", 9, typeof(System.String), esSystemType.String);
			c.PropertyName = "ValnerelContractId";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			
			m_columns.Add(c);
				
			c = new esColumnMetadata("ValnerelClearingNo", 10, typeof(System.String), esSystemType.String);
			c.PropertyName = "ValnerelClearingNo";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			
			m_columns.Add(c);
				
			c = new esColumnMetadata("ContractName", 11, typeof(System.String), esSystemType.String);
			c.PropertyName = "ContractName";
			c.CharacterMaxLength = 100;
			c.IsNullable = true;
			
			m_columns.Add(c);
				
		}
		
		/// <summary>
		/// Reading the static field triggers the static initializers first, so callers get the
		/// instance those registrations created.
		/// </summary>
		public static VWContractMandatorUserMetadata Meta()
		{
			return meta;
		}
		
		public Guid DataID { get { return base.m_dataID; } }
		/// <summary>
		/// Returning true makes provider-specific metadata come from GetProviderMetadata by map
		/// name rather than from a single fixed map.
		/// </summary>
		public bool MultiProviderMode { get { return true; } }
		
		public esColumnMetadataCollection Columns 
		{
			get	{ return base.m_columns; }
		}
		
		#region ColumnNames
		/// <summary>
		/// Column and property names are identical here, so each constant matches its counterpart
		/// in PropertyNames; renaming one means changing the constructor too.
		/// </summary>
		public class ColumnNames
		{ 
			public const string ContractId = "ContractId";
			public const string ContractNo = "ContractNo";
			public const string BankTechnicalName = "BankTechnicalName";
			public const string BankConnectionTypeName = "BankConnectionTypeName";
			public const string Password = "Password";
			public const string LoginInfo = "LoginInfo";
			public const string MandatorId = "MandatorId";
			public const string UserId = "UserId";
			public const string Description = "Description";
			public const string ValnerelContractId = "ValnerelContractId";
			public const string ValnerelClearingNo = "ValnerelClearingNo";
			public const string ContractName = "ContractName";
		}
		#endregion
		
		#region PropertyNames
		public class PropertyNames
		{ 
			public const string ContractId = "ContractId";
			public const string ContractNo = "ContractNo";
			public const string BankTechnicalName = "BankTechnicalName";
			public const string BankConnectionTypeName = "BankConnectionTypeName";
			public const string Password = "Password";
			public const string LoginInfo = "LoginInfo";
			public const string MandatorId = "MandatorId";
			public const string UserId = "UserId";
			public const string Description = "Description";
			public const string ValnerelContractId = "ValnerelContractId";
			public const string ValnerelClearingNo = "ValnerelClearingNo";
			public const string ContractName = "ContractName";
		}
		#endregion
		
		/// <summary>
		/// An unregistered map name makes the dictionary indexer throw KeyNotFoundException; null
		/// is returned only for a key whose delegate is null.
		/// </summary>
		public EntitySpaces.Interfaces.esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}
		
		#region MAP esDefault

		/// <summary>
		/// The lock on the type object keeps the two registrations from racing while they create
		/// the shared dictionary and singleton. Dictionary.Add throws on a second "esDefault" key,
		/// so this may run only once, which the static initializer ensures.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			lock (typeof(VWContractMandatorUserMetadata))
			{
				if (VWContractMandatorUserMetadata.mapDelegates == null)
				{
					VWContractMandatorUserMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (VWContractMandatorUserMetadata.meta == null)
				{
					VWContractMandatorUserMetadata.meta = new VWContractMandatorUserMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				// Calling the delegate now builds and caches the map, so later lookups only read
				// m_providerMetadataMaps.
				mapMethod("esDefault");
			}
			return 0;
		}	
	
		/// <summary>
		/// The map is built on the first call and stored in m_providerMetadataMaps; later calls
		/// return that same object.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
		
				// Each entry pairs the database type name with the .NET type, for example "int"
				// with System.Int32 for the three integer columns.
				meta.AddTypeMap("ContractId", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("ContractNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankTechnicalName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankConnectionTypeName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Password", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("LoginInfo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MandatorId", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("UserId", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ValnerelContractId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ValnerelClearingNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ContractName", new esTypeMap("nvarchar", "System.String"));			
				
				// Source and Destination are the same view name, and the five stored procedure
				// names follow the proc_VWContractMandatorUser prefix.
				meta.Source = "VWContractMandatorUser";
				meta.Destination = "VWContractMandatorUser";
				
				meta.spInsert = "proc_VWContractMandatorUserInsert";				
				meta.spUpdate = "proc_VWContractMandatorUserUpdate";		
				meta.spDelete = "proc_VWContractMandatorUserDelete";
				meta.spLoadAll = "proc_VWContractMandatorUserLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWContractMandatorUserLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}
			
			return this.m_providerMetadataMaps["esDefault"];
		}
		
		#endregion		
		
		#region MAP SQLITE

		static private int RegisterDelegateSQLITE()
		{
			lock (typeof(VWContractMandatorUserMetadata))
			{
				if (VWContractMandatorUserMetadata.mapDelegates == null)
				{
					VWContractMandatorUserMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (VWContractMandatorUserMetadata.meta == null)
				{
					VWContractMandatorUserMetadata.meta = new VWContractMandatorUserMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}
			return 0;
		}	
	
		/// <summary>
		/// Differs from esDefault only in using "integer" instead of "int" for ContractId,
		/// MandatorId and UserId.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
		
				meta.AddTypeMap("ContractId", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("ContractNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankTechnicalName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankConnectionTypeName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Password", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("LoginInfo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MandatorId", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("UserId", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ValnerelContractId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ValnerelClearingNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ContractName", new esTypeMap("nvarchar", "System.String"));			
				
				meta.Source = "VWContractMandatorUser";
				meta.Destination = "VWContractMandatorUser";
				
				meta.spInsert = "proc_VWContractMandatorUserInsert";				
				meta.spUpdate = "proc_VWContractMandatorUserUpdate";		
				meta.spDelete = "proc_VWContractMandatorUserDelete";
				meta.spLoadAll = "proc_VWContractMandatorUserLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWContractMandatorUserLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}
			
			return this.m_providerMetadataMaps["SQLITE"];
		}
		
		#endregion
		/// <summary>
		/// These initializers exist only for their side effect of registering the maps; the
		/// returned 0 is never read. Declared order means esDefault creates meta and mapDelegates,
		/// and SQLITE reuses them.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
		static private int _SQLITE = RegisterDelegateSQLITE();
	}
}
