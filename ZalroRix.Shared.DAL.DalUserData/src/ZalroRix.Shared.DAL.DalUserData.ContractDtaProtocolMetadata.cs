/*
 * Describes the ContractDtaProtocol table for EntitySpaces: its five columns and one provider
 * mapping for each map name, esDefault and SQLITE. The two static field initializers run the
 * Register methods while the type is initialized. Each one creates the shared singleton and the
 * delegate dictionary if they are missing, registers its delegate under its map name and calls it
 * at once, so both provider maps are built before the first lookup. GetProviderMetadata later
 * finds the delegate by name, and the delegate returns the map it cached on the first call. The
 * two maps differ only in their type maps: the Guid key is uniqueidentifier under esDefault and
 * nvarchar under SQLITE.
 */
using System;
using System.Collections.Generic;

using EntitySpaces.Core;

#pragma warning disable 1591

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class ContractDtaProtocolMetadata :  EntitySpaces.Core.esMetadata, EntitySpaces.Interfaces.IMetadata
	{
		#region esDefault_Static
		/// <summary>
		/// The int result is never used; the initializer exists only to run the registration. Both
		/// Register methods create the singleton and dictionary when missing, so whichever
		/// initializer runs first sets them up.
		/// </summary>
		private static int _esDefault = RegisterDelegateesDefault();
		private static int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock(typeof(ContractDtaProtocolMetadata))
			{
			
				if(ContractDtaProtocolMetadata.mapDelegates == null)
				{
					ContractDtaProtocolMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}

				if(ContractDtaProtocolMetadata.meta == null)
				{
					ContractDtaProtocolMetadata.meta = new ContractDtaProtocolMetadata();
				}
				
				MapToMeta mapDelegate = new MapToMeta(meta.esDefault);
				// Dictionary.Add throws on a duplicate key, so each map name can be registered
				// only once.
				ContractDtaProtocolMetadata.mapDelegates.Add("esDefault", mapDelegate);
				// Calling the delegate now builds and caches the provider map for this name.
				mapDelegate("esDefault");

			}
			
			return 0;		
		}
		#endregion		
		
		#region SQLITE_Static
		private static int _SQLITE = RegisterDelegateSQLITE();
		private static int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock(typeof(ContractDtaProtocolMetadata))
			{
			
				if(ContractDtaProtocolMetadata.mapDelegates == null)
				{
					ContractDtaProtocolMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}

				if(ContractDtaProtocolMetadata.meta == null)
				{
					ContractDtaProtocolMetadata.meta = new ContractDtaProtocolMetadata();
				}
				
				MapToMeta mapDelegate = new MapToMeta(meta.SQLITE);
				ContractDtaProtocolMetadata.mapDelegates.Add("SQLITE", mapDelegate);
				mapDelegate("SQLITE");

			}
			
			return 0;		
		}
		#endregion		
			
		#region Meta Construction
		
		/// <summary>
		/// The column metadata order and ordinals 0 to 4 match the declarations in ColumnNames, and
		/// PropertyName ties each column to the entity property of the same name.
		/// </summary>
		protected ContractDtaProtocolMetadata()
		{

			m_columns = new EntitySpaces.Interfaces.esColumnMetadataCollection();			
			EntitySpaces.Interfaces.esColumnMetadata c;

			// Only this column is marked as primary key, and LoadByPrimaryKey filters on it.
			c = new EntitySpaces.Interfaces.esColumnMetadata(ColumnNames.ContractDtaProtocolId, 0, typeof(System.Guid), EntitySpaces.DynamicQuery.esSystemType.Guid);	
			c.PropertyName = PropertyNames.ContractDtaProtocolId;
			c.IsInPrimaryKey = true;
			m_columns.Add(c);

			c = new EntitySpaces.Interfaces.esColumnMetadata(ColumnNames.ContractId, 1, typeof(System.Int32), EntitySpaces.DynamicQuery.esSystemType.Int32);	
			c.PropertyName = PropertyNames.ContractId;
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new EntitySpaces.Interfaces.esColumnMetadata(ColumnNames.Received, 2, typeof(System.DateTime), EntitySpaces.DynamicQuery.esSystemType.DateTime);	
			c.PropertyName = PropertyNames.Received;
			m_columns.Add(c);

			c = new EntitySpaces.Interfaces.esColumnMetadata(ColumnNames.DtaProtocolName, 3, typeof(System.String), EntitySpaces.DynamicQuery.esSystemType.String);	
			c.PropertyName = PropertyNames.DtaProtocolName;
			c.CharacterMaxLength = 250;
			// The two text columns are the only ones marked nullable in this metadata.
			c.IsNullable = true;
			m_columns.Add(c);

			c = new EntitySpaces.Interfaces.esColumnMetadata(ColumnNames.DtaProtocolData, 4, typeof(System.String), EntitySpaces.DynamicQuery.esSystemType.String);	
			c.PropertyName = PropertyNames.DtaProtocolData;
			c.CharacterMaxLength = 1073741823;
			c.IsNullable = true;
			m_columns.Add(c);
		}
		#endregion
		
		/// <summary>
		/// Returns the singleton that the static initializers created; the entity, collection and
		/// query classes all get their Meta from here.
		/// </summary>
		static public ContractDtaProtocolMetadata Meta()
		{
			return meta;
		}	
		
		public Guid DataID
		{
			get { return base.m_dataID; }
		}
		
		public bool MultiProviderMode
		{
			// Always true for this table.
			get { return true; }
		} 
		
		public EntitySpaces.Interfaces.esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}
		
		#region ColumnNames
		public class ColumnNames
		{ 
			public const string ContractDtaProtocolId = "ContractDtaProtocolId";
			public const string ContractId = "ContractId";
			public const string Received = "Received";
			public const string DtaProtocolName = "DtaProtocolName";
			public const string DtaProtocolData = "DtaProtocolData";
		}		
		#endregion	

		#region PropertyNames
		/// <summary>
		/// Property names are currently identical to column names; SetProperty looks columns up by
		/// property name and the accessors by column name, so the two lists must stay aligned.
		/// </summary>
		public class PropertyNames
		{ 
			public const string ContractDtaProtocolId = "ContractDtaProtocolId";
			public const string ContractId = "ContractId";
			public const string Received = "Received";
			public const string DtaProtocolName = "DtaProtocolName";
			public const string DtaProtocolData = "DtaProtocolData";
		}		
		#endregion
		
		#region Properties
		public EntitySpaces.Interfaces.esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// The Dictionary indexer throws KeyNotFoundException for a map name that was never
			// registered, so the null branch is reached only if a null delegate was stored.
			MapToMeta mapMethod = mapDelegates[mapName];
			
			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}
		#endregion
		
		#region esDefault
		

		private EntitySpaces.Interfaces.esProviderSpecificMetadata esDefault(string mapName)
		{
			// The key checked is mapName and the key written is the literal; they agree because
			// this method is registered and called only under "esDefault".
			if (!m_providerMetadataMaps.ContainsKey(mapName))
			{
				EntitySpaces.Interfaces.esProviderSpecificMetadata meta = new EntitySpaces.Interfaces.esProviderSpecificMetadata();
				
									// Each type map pairs the database type name with the .NET
									// type for one column.
									meta.AddTypeMap("ContractDtaProtocolId", new EntitySpaces.Interfaces.esTypeMap("uniqueidentifier", "System.Guid"));
					meta.AddTypeMap("ContractId", new EntitySpaces.Interfaces.esTypeMap("int", "System.Int32"));
					meta.AddTypeMap("Received", new EntitySpaces.Interfaces.esTypeMap("datetime", "System.DateTime"));					
					meta.AddTypeMap("DtaProtocolName", new EntitySpaces.Interfaces.esTypeMap("nvarchar", "System.String"));
					meta.AddTypeMap("DtaProtocolData", new EntitySpaces.Interfaces.esTypeMap("nvarchar", "System.String"));												
				
				
				
				// Source and Destination both name the same table.
				meta.Source = "ContractDtaProtocol";
				meta.Destination = "ContractDtaProtocol";
				
				// Stored procedure names used for stored-procedure access, such as
				// LoadByPrimaryKeyStoredProcedure's call through es.spLoadByPrimaryKey.
				meta.spInsert = "proc_ContractDtaProtocolInsert";				
				meta.spUpdate = "proc_ContractDtaProtocolUpdate";		
				meta.spDelete = "proc_ContractDtaProtocolDelete";
				meta.spLoadAll = "proc_ContractDtaProtocolLoadAll";
				meta.spLoadByPrimaryKey = "proc_ContractDtaProtocolLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}
		#endregion
		
		#region SQLITE
		

		private EntitySpaces.Interfaces.esProviderSpecificMetadata SQLITE(string mapName)
		{
			if (!m_providerMetadataMaps.ContainsKey(mapName))
			{
				EntitySpaces.Interfaces.esProviderSpecificMetadata meta = new EntitySpaces.Interfaces.esProviderSpecificMetadata();
				
									// Under SQLITE the Guid key column is mapped to nvarchar text,
									// and ContractId to integer.
									meta.AddTypeMap("ContractDtaProtocolId", new EntitySpaces.Interfaces.esTypeMap("nvarchar", "System.String"));
					meta.AddTypeMap("ContractId", new EntitySpaces.Interfaces.esTypeMap("integer", "System.Int32"));
					meta.AddTypeMap("Received", new EntitySpaces.Interfaces.esTypeMap("datetime", "System.DateTime"));					
					meta.AddTypeMap("DtaProtocolName", new EntitySpaces.Interfaces.esTypeMap("nvarchar", "System.String"));
					meta.AddTypeMap("DtaProtocolData", new EntitySpaces.Interfaces.esTypeMap("nvarchar", "System.String"));												
				
				
				
				meta.Source = "ContractDtaProtocol";
				meta.Destination = "ContractDtaProtocol";
				
				meta.spInsert = "proc_ContractDtaProtocolInsert";				
				meta.spUpdate = "proc_ContractDtaProtocolUpdate";		
				meta.spDelete = "proc_ContractDtaProtocolDelete";
				meta.spLoadAll = "proc_ContractDtaProtocolLoadAll";
				meta.spLoadByPrimaryKey = "proc_ContractDtaProtocolLoadByPrimaryKey";
				
				// Cached under "SQLITE" so later lookups for this map return the same object.
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}
		#endregion

		
		/// <summary>
		/// Shared singleton that Meta() returns.
		/// </summary>
		static private ContractDtaProtocolMetadata meta;
		/// <summary>
		/// Delegates keyed by map name; filled only by the two Register methods.
		/// </summary>
		protected static Dictionary<string, MapToMeta> mapDelegates;
	}
}
