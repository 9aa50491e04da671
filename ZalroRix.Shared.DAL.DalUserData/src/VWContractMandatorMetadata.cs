/*
 * Describes the VWContractMandator columns and their provider mappings for EntitySpaces. The
 * constructor fills the column list with ordinals 0 through 5. Static field initializers then
 * create the one shared instance and register two map builders, esDefault and SQLITE, in a
 * dictionary keyed by map name. Each registration calls its builder once, so the provider metadata
 * is built and cached before any lookup. GetProviderMetadata finds a builder by name and returns
 * its cached result, and Meta() hands the shared instance to queries and collections.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class VWContractMandatorMetadata : esMetadata, IMetadata
	{
		#region Base Members
		public static VWContractMandatorMetadata Meta()
		{
			return meta;
		}
		
		/// <summary>
		/// m_columns, m_dataID and m_providerMetadataMaps are not declared here and come from
		/// esMetadata. Only ContractNo, ValnerelContractId and ContractName set IsNullable. The two
		/// Int32 columns carry precision 10, and the strings carry a maximum length of 50 or 100.
		/// </summary>
		protected VWContractMandatorMetadata() : base()
		{	
			this.m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

			c = new esColumnMetadata("ContractId", 0, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "ContractId";
			c.NumericPrecision = 10;
			this.m_columns.Add(c);

			c = new esColumnMetadata("ContractNo", 1, typeof(System.String), esSystemType.String);
			c.PropertyName = "ContractNo";
			c.CharacterMaxLength = 100;
			c.IsNullable = true;
			this.m_columns.Add(c);

			c = new esColumnMetadata("ValnerelContractId", 2, typeof(System.String), esSystemType.String);
			c.PropertyName = "ValnerelContractId";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			this.m_columns.Add(c);

			c = new esColumnMetadata("MandatorId", 3, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "MandatorId";
			c.NumericPrecision = 10;
			this.m_columns.Add(c);

			c = new esColumnMetadata("Name", 4, typeof(System.String), esSystemType.String);
			c.PropertyName = "Name";
			c.CharacterMaxLength = 100;
			this.m_columns.Add(c);

			c = new esColumnMetadata("ContractName", 5, typeof(System.String), esSystemType.String);
			c.PropertyName = "ContractName";
			c.CharacterMaxLength = 100;
			c.IsNullable = true;
			this.m_columns.Add(c);
		}
		#endregion

		#region ColumnNames
		/// <summary>
		/// ColumnNames and PropertyNames hold identical strings. The proxy stub passes ColumnNames
		/// values to its column filter, so they must match the names given to esColumnMetadata
		/// above.
		/// </summary>
		public class ColumnNames
		{
            public const string ContractId = "ContractId";
            public const string ContractNo = "ContractNo";
            public const string ValnerelContractId = "ValnerelContractId";
            public const string MandatorId = "MandatorId";
            public const string Name = "Name";
            public const string ContractName = "ContractName";
		}
		#endregion
		

		#region PropertyNames
		public class PropertyNames
		{
            public const string ContractId = "ContractId";
            public const string ContractNo = "ContractNo";
            public const string ValnerelContractId = "ValnerelContractId";
            public const string MandatorId = "MandatorId";
            public const string Name = "Name";
            public const string ContractName = "ContractName";
		}
		#endregion

		#region IMetadata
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

		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// A name that is absent from mapDelegates makes the Dictionary indexer throw
			// KeyNotFoundException. The null branch is reached only for a key registered with a
			// null delegate.
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}
		#endregion
	
		#region Static Meta Properties
		/// <summary>
		/// Runs once, as the initializer of _esDefault, and runs first because _esDefault is
		/// declared before _SQLITE. It creates the delegate dictionary and the shared instance,
		/// registers the builder, and calls it at once to build the map. The returned 0 only gives
		/// the static field a value, and adding the same key a second time would make Add throw
		/// ArgumentException.
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
			lock (typeof(VWContractMandatorMetadata))
			{
				if(VWContractMandatorMetadata.mapDelegates == null)
			{
				VWContractMandatorMetadata.mapDelegates = new System.Collections.Generic.Dictionary<string, esMetadata.MapToMeta>();
			}

			if (VWContractMandatorMetadata.meta == null)
			{
				VWContractMandatorMetadata.meta = new VWContractMandatorMetadata();
			}

			esMetadata.MapToMeta mapMethod = new esMetadata.MapToMeta(VWContractMandatorMetadata.meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
				return 0;
			}
		}
	
		/// <summary>
		/// Builds the map on the first call and stores it under the fixed key "esDefault".
		/// Registration calls it with that same name, so the ContainsKey check and the stored key
		/// agree, and later calls return the cached object. It maps the Int32 columns to int and
		/// the strings to nvarchar, and names the view as source and destination along with the
		/// stored procedures.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
					
				meta.AddTypeMap("ContractId", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("ContractNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ValnerelContractId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MandatorId", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ContractName", new esTypeMap("nvarchar", "System.String"));			
				
				meta.Source = "VWContractMandator";
				meta.Destination = "VWContractMandator";
				
				meta.spInsert = "proc_VWContractMandatorInsert";				
				meta.spUpdate = "proc_VWContractMandatorUpdate";		
				meta.spDelete = "proc_VWContractMandatorDelete";
				meta.spLoadAll = "proc_VWContractMandatorLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWContractMandatorLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}

		/// <summary>
		/// Runs second. Its null checks find the dictionary and the instance already created and
		/// reuse them, so both builders live on the same metadata object.
		/// </summary>
		private static int RegisterDelegateSQLITE()
		{
			lock (typeof(VWContractMandatorMetadata))
			{
				if(VWContractMandatorMetadata.mapDelegates == null)
			{
				VWContractMandatorMetadata.mapDelegates = new System.Collections.Generic.Dictionary<string, esMetadata.MapToMeta>();
			}

			if (VWContractMandatorMetadata.meta == null)
			{
				VWContractMandatorMetadata.meta = new VWContractMandatorMetadata();
			}

			esMetadata.MapToMeta mapMethod = new esMetadata.MapToMeta(VWContractMandatorMetadata.meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
				return 0;
			}
		}
	
		/// <summary>
		/// Matches esDefault except that the two Int32 columns map to integer instead of int. The
		/// result is cached under "SQLITE".
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
					
				meta.AddTypeMap("ContractId", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("ContractNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ValnerelContractId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MandatorId", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ContractName", new esTypeMap("nvarchar", "System.String"));			
				
				meta.Source = "VWContractMandator";
				meta.Destination = "VWContractMandator";
				
				meta.spInsert = "proc_VWContractMandatorInsert";				
				meta.spUpdate = "proc_VWContractMandatorUpdate";		
				meta.spDelete = "proc_VWContractMandatorDelete";
				meta.spLoadAll = "proc_VWContractMandatorLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWContractMandatorLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}

		#endregion
		
		/// <summary>
		/// meta and mapDelegates have no initializer and stay null until the first registration
		/// method fills them. The two int fields below exist only to run those methods, in
		/// declaration order, during type initialization.
		/// </summary>
		private static VWContractMandatorMetadata meta;
		protected static Dictionary<string, MapToMeta> mapDelegates;
		static int _esDefault = RegisterDelegateesDefault();
		static int _SQLITE = RegisterDelegateSQLITE();
	}
}
