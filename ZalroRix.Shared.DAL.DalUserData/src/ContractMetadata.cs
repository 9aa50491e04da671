/*
 * Describes the Contract table to EntitySpaces: thirteen columns with their ordinals, types,
 * lengths and key flags, plus one provider map for each of two database dialects. Static
 * initialization creates one shared instance. It then registers a map-building delegate for
 * "esDefault" and for "SQLITE" in a shared dictionary, and calls each delegate once so its map is
 * built up front. GetProviderMetadata later looks up a delegate by map name and returns the cached
 * map. esContractQuery reaches this same instance through Meta().
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class ContractMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// The single shared instance, created by whichever registration method runs first; Meta()
		/// returns it.
		/// </summary>
		private static	ContractMetadata			meta;
		/// <summary>
		/// Maps a map name to the delegate that builds and caches that provider's metadata; it is
		/// filled only during static initialization.
		/// </summary>
		protected static Dictionary<string, MapToMeta> mapDelegates;

		/// <summary>
		/// Static initializers run in textual order, so the esDefault map is registered before the
		/// SQLITE map. The int values exist only to make these calls run.
		/// </summary>
		private static int _esDefault = RegisterDelegateesDefault();
		private static int _SQLITE = RegisterDelegateSQLITE();

		/// <summary>
		/// Protected, so instances come only from the static registration code. Columns are added
		/// in ordinal order 0 to 12. ContractId is the auto-increment primary key, and
		/// BankTechnicalName, BankConnectionTypeName and Iso20022 are the non-key columns not
		/// marked nullable.
		/// </summary>
		protected ContractMetadata()
		{
			this.m_columns = new esColumnMetadataCollection();
				esColumnMetadata c;				
			
				c = new esColumnMetadata(ColumnNames.ContractId, 0, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = PropertyNames.ContractId;
			c.IsInPrimaryKey = true;
			c.IsAutoIncrement = true;
			c.NumericPrecision = 10;
			m_columns.Add(c);
				c = new esColumnMetadata(ColumnNames.ContractNo, 1, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.ContractNo;
			c.CharacterMaxLength = 100;
			c.IsNullable = true;
			m_columns.Add(c);
				c = new esColumnMetadata(ColumnNames.BankTechnicalName, 2, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.BankTechnicalName;
			c.CharacterMaxLength = 50;
			m_columns.Add(c);
				c = new esColumnMetadata(ColumnNames.BankConnectionTypeName, 3, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.BankConnectionTypeName;
			c.CharacterMaxLength = 50;
		c.Description = "müsste eigentlich eine ID sein";			m_columns.Add(c);
				c = new esColumnMetadata(ColumnNames.Password, 4, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.Password;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				c = new esColumnMetadata(ColumnNames.Description, 5, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.Description;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				c = new esColumnMetadata(ColumnNames.LoginInfo, 6, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.LoginInfo;
			c.CharacterMaxLength = 50;
		c.Description = "z. B. Streichliste";			c.IsNullable = true;
			m_columns.Add(c);
				c = new esColumnMetadata(ColumnNames.ConfigInfo, 7, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.ConfigInfo;
			// ConfigInfo and ConnectionInfo get a far larger length limit than the 50 or 100
			// characters of the other text columns.
			c.CharacterMaxLength = 1073741823;
			c.IsNullable = true;
			m_columns.Add(c);
				c = new esColumnMetadata(ColumnNames.ConnectionInfo, 8, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.ConnectionInfo;
			c.CharacterMaxLength = 1073741823;
			c.IsNullable = true;
			m_columns.Add(c);
				c = new esColumnMetadata(ColumnNames.ValnerelContractId, 9, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.ValnerelContractId;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				c = new esColumnMetadata(ColumnNames.ValnerelClearingNo, 10, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.ValnerelClearingNo;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				c = new esColumnMetadata(ColumnNames.ContractName, 11, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.ContractName;
			c.CharacterMaxLength = 100;
			c.IsNullable = true;
			m_columns.Add(c);
				c = new esColumnMetadata(ColumnNames.Iso20022, 12, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = PropertyNames.Iso20022;
			c.NumericPrecision = 10;
			m_columns.Add(c);
				
		}

		/// <summary>
		/// Every caller gets the same instance, so the provider maps cached in it are shared.
		/// </summary>
		public static ContractMetadata Meta()
		{
			return meta;
		}	
		
		public Guid DataID
		{
			get { return base.m_dataID; }
		}

		/// <summary>
		/// Always true; the class carries maps for two providers.
		/// </summary>
		public Boolean MultiProviderMode
		{
			get { return true; }
		}

		public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}
		
	#region ColumnNames
		/// <summary>
		/// Database column names. In the constructor each entry is paired with the PropertyNames
		/// entry of the same name, and here every pair has equal text.
		/// </summary>
		public class ColumnNames
		{ 
			 public const string ContractId = "ContractId";
			 public const string ContractNo = "ContractNo";
			 public const string BankTechnicalName = "BankTechnicalName";
			 public const string BankConnectionTypeName = "BankConnectionTypeName";
			 public const string Password = "Password";
			 public const string Description = "Description";
			 public const string LoginInfo = "LoginInfo";
			 public const string ConfigInfo = "ConfigInfo";
			 public const string ConnectionInfo = "ConnectionInfo";
			 public const string ValnerelContractId = "ValnerelContractId";
			 public const string ValnerelClearingNo = "ValnerelClearingNo";
			 public const string ContractName = "ContractName";
			 public const string Iso20022 = "Iso20022";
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
			 public const string Description = "Description";
			 public const string LoginInfo = "LoginInfo";
			 public const string ConfigInfo = "ConfigInfo";
			 public const string ConnectionInfo = "ConnectionInfo";
			 public const string ValnerelContractId = "ValnerelContractId";
			 public const string ValnerelClearingNo = "ValnerelClearingNo";
			 public const string ContractName = "ContractName";
			 public const string Iso20022 = "Iso20022";
		}
		#endregion		
		
		/// <summary>
		/// Looks up the delegate by map name and runs it, which returns the map cached at
		/// registration. A name other than "esDefault" or "SQLITE" makes the dictionary indexer
		/// throw KeyNotFoundException.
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
		/// Under a lock on the type, creates the shared dictionary and instance if no earlier
		/// registration did, then registers the esDefault builder and calls it at once.
		/// Dictionary.Add throws if the key is already present, so this must run only once.
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(ContractMetadata))
			{
				if(ContractMetadata.mapDelegates == null)
				{
					ContractMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (ContractMetadata.meta == null)
				{
					ContractMetadata.meta = new ContractMetadata();
				}
				
				// The delegate is bound to the shared instance, so the map it builds is stored in
				// that instance's m_providerMetadataMaps.
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}	

		/// <summary>
		/// Builds the map on the first call and stores it under the fixed key "esDefault"; later
		/// calls return the stored map. The map gives each column a database type name and its .NET
		/// type, names the Contract table as both read source and write destination, and names the
		/// stored procedures for insert, update, delete, load-all and load-by-key.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				

				meta.AddTypeMap("ContractId", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("ContractNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankTechnicalName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankConnectionTypeName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Password", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("LoginInfo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ConfigInfo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ConnectionInfo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ValnerelContractId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ValnerelClearingNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ContractName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Iso20022", new esTypeMap("int", "System.Int32"));			


				meta.Source = "Contract";
				meta.Destination = "Contract";
				
				meta.spInsert = "proc_ContractInsert";				
				meta.spUpdate = "proc_ContractUpdate";		
				meta.spDelete = "proc_ContractDelete";
				meta.spLoadAll = "proc_ContractLoadAll";
				meta.spLoadByPrimaryKey = "proc_ContractLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}
			
			return this.m_providerMetadataMaps["esDefault"];
		}

		#endregion	
		
		#region MAP SQLITE
		
		/// <summary>
		/// Takes the same steps as the esDefault registration, for the "SQLITE" key; it runs second
		/// because its initializer comes after the esDefault one.
		/// </summary>
		private static int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(ContractMetadata))
			{
				if(ContractMetadata.mapDelegates == null)
				{
					ContractMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (ContractMetadata.meta == null)
				{
					ContractMetadata.meta = new ContractMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}
			return 0;
		}	

		/// <summary>
		/// Matches the esDefault map, except that integer columns use the type name "integer"
		/// instead of "int". The table and stored procedure names are the same.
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
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("LoginInfo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ConfigInfo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ConnectionInfo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ValnerelContractId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ValnerelClearingNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ContractName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Iso20022", new esTypeMap("integer", "System.Int32"));			


				meta.Source = "Contract";
				meta.Destination = "Contract";
				
				meta.spInsert = "proc_ContractInsert";				
				meta.spUpdate = "proc_ContractUpdate";		
				meta.spDelete = "proc_ContractDelete";
				meta.spLoadAll = "proc_ContractLoadAll";
				meta.spLoadByPrimaryKey = "proc_ContractLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}
			
			return this.m_providerMetadataMaps["SQLITE"];
		}

		#endregion
	}
}
