/*
 * Describes the CostCenter table to EntitySpaces: three columns plus, for each provider key, a map
 * of database types and stored procedure names. The static field initializers call two
 * registration methods in order. Each one creates the shared singleton and the delegate dictionary
 * if they are missing, adds a delegate under its key, and calls it once so the map is built up
 * front. GetProviderMetadata later finds the delegate by name and returns the map cached on the
 * singleton.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class CostCenterMetadata : esMetadata, IMetadata
	{
		private static CostCenterMetadata meta;
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;

		#region SQLITE

		/// <summary>
		/// Called only from a static field initializer, so it runs once per type load; a second
		/// call would throw, because Dictionary.Add rejects the existing "SQLITE" key.
		/// </summary>
		private static int RegisterDelegateSQLITE()
		{
			lock (typeof(CostCenterMetadata))
			{
				if (CostCenterMetadata.mapDelegates == null)
				{
					CostCenterMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}

				if (CostCenterMetadata.meta == null)
				{
					CostCenterMetadata.meta = new CostCenterMetadata();
				}

				// The delegate is bound to the shared singleton, so the map it builds is cached in
				// that instance's m_providerMetadataMaps.
				MapToMeta mapDelegate = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapDelegate);
				mapDelegate("SQLITE");
			}

			return 0;
		}

		
		/// <summary>
		/// Builds the map on the first call and stores it under "SQLITE"; later calls return that
		/// same cached object.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if (!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				// Unlike esDefault, CostCenterId is typed here as nvarchar/System.String, while
				// the column metadata declares it as a Guid.
				meta.AddTypeMap("CostCenterId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MandatorId", new esTypeMap("integer", "System.Int32"));				
				meta.Source = "CostCenter";
				meta.Destination = "CostCenter";
				
				meta.spInsert = "proc_CostCenterInsert";
				meta.spUpdate = "proc_CostCenterUpdate";
				meta.spDelete = "proc_CostCenterDelete";
				meta.spLoadAll = "proc_CostCenterLoadAll";
				meta.spLoadByPrimaryKey = "proc_CostCenterLoadByPrimaryKey";

				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}

		#endregion		
		
		/// <summary>
		/// Same steps as the SQLITE registration, under the "esDefault" key; whichever registration
		/// runs first creates meta.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			lock (typeof(CostCenterMetadata))
			{
				if (CostCenterMetadata.mapDelegates == null)
				{
					CostCenterMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}

				if (CostCenterMetadata.meta == null)
				{
					CostCenterMetadata.meta = new CostCenterMetadata();
				}

				MapToMeta mapDelegate = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapDelegate);
				mapDelegate("esDefault");
			}

			return 0;
		}	
		
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if (!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				meta.AddTypeMap("CostCenterId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MandatorId", new esTypeMap("int", "System.Int32"));				
				meta.Source = "CostCenter";
				meta.Destination = "CostCenter";
				
				meta.spInsert = "proc_CostCenterInsert";				
				meta.spUpdate = "proc_CostCenterUpdate";		
				meta.spDelete = "proc_CostCenterDelete";
				meta.spLoadAll = "proc_CostCenterLoadAll";
				meta.spLoadByPrimaryKey = "proc_CostCenterLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}

		/// <summary>
		/// These fields exist only to run the registrations during type initialization, in this
		/// textual order; their value is always 0.
		/// </summary>
		private static int _SQLITE = RegisterDelegateSQLITE();
		private static int _esDefault = RegisterDelegateesDefault();
		
		/// <summary>
		/// Protected, so instances come only from the registration methods; Meta() returns that
		/// single instance.
		/// </summary>
		protected CostCenterMetadata()
		{
			m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;	
		
			// The ordinals 0 to 2 follow the table's column order; CostCenterId is the only
			// primary-key column.
			c = new esColumnMetadata("CostCenterId", 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = CostCenterMetadata.PropertyNames.CostCenterId;
			c.IsInPrimaryKey = true;
			m_columns.Add( c );
				
			c = new esColumnMetadata("Name", 1, typeof(System.String), esSystemType.String);
			c.PropertyName = CostCenterMetadata.PropertyNames.Name;
			// Name is nullable and capped at 50 characters; MandatorId never sets IsNullable.
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add( c );
				
			c = new esColumnMetadata("MandatorId", 2, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = CostCenterMetadata.PropertyNames.MandatorId;
			c.NumericPrecision = 10;
			m_columns.Add( c );
		}
		
		static public CostCenterMetadata Meta()
		{
			return meta;
		}	
		

		public Guid DataID
		{
			get { return base.m_dataID; }
		}

		public bool MultiProviderMode
		{
			get { return true; }
		}

		public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns;  }
		}
		
	    /// <summary>
	    /// An unknown name such as "Oracle" makes the dictionary indexer throw KeyNotFoundException
	    /// rather than return null.
	    /// </summary>
	    public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapDelegate = mapDelegates[mapName];

			if (mapDelegate != null)
				return mapDelegate(mapName);
			else
				return null;
		}

		#region ColumnNames
		
		public class ColumnNames
		{ 
			public const string CostCenterId = "CostCenterId";
			public const string Name = "Name";
			public const string MandatorId = "MandatorId";
		}
		#endregion 


		#region PropertyNames
		
		/// <summary>
		/// These values fill PropertyName in the constructor; here they match ColumnNames one for
		/// one.
		/// </summary>
		public class PropertyNames
		{
			public const string CostCenterId = "CostCenterId";
			public const string Name = "Name";
			public const string MandatorId = "MandatorId";
		}
		#endregion 
		
	}
}
