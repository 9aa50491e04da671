/*
 * Metadata for VWSummeWaehrung, with two columns: Currency, a string of up to three characters,
 * and SumSaldo, a nullable double with precision 15. When the type is initialized, two static
 * field initializers create the singleton and register the "SQLITE" and "esDefault" map delegates.
 * Each delegate builds its provider-specific metadata on the first call, caches it in
 * m_providerMetadataMaps, and returns the cached entry after that. GetProviderMetadata finds a
 * delegate by its map name, and Meta() returns the singleton.
 */
using System;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalShared;


namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class VWSummeWaehrungMetadata : esMetadata, IMetadata
	{
		#region Protected Static Fields

		private static VWSummeWaehrungMetadata meta;
		/// <summary>
		/// Map name to delegate that builds or returns that provider's cached metadata.
		/// </summary>
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;

		#endregion

		#region intializeMetadata Static Methods

		private static int RegisterDelegateSQLITE()
		{
			// The lock makes sure only one thread creates the dictionary and the singleton,
			// whichever registration runs first.
			lock (typeof(VWSummeWaehrungMetadata))
			{
				if(mapDelegates == null)
				{
					mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}

				if (meta == null)
				{
					meta = new VWSummeWaehrungMetadata();
				}

				esMetadata.MapToMeta mapMethod = meta.SQLITE;
				// Dictionary.Add throws if "SQLITE" is already registered, so this registration is
				// meant to run once.
				mapDelegates.Add("SQLITE", mapMethod);
				// Called once right away so the SQLITE entry is cached during type initialization.
				mapMethod("SQLITE");
			}

			return 0;
		}

		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			// Builds the entry only on first use; later calls return the same cached object.
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

				meta.AddTypeMap("Currency", new esTypeMap("nvarchar", "System.String"));		
				meta.AddTypeMap("SumSaldo", new esTypeMap("float", "System.Double"));		

				meta.Source = "VWSummeWaehrung";
				meta.Destination = "VWSummeWaehrung";
				
				meta.spInsert = "proc_VWSummeWaehrungInsert";				
				meta.spUpdate = "proc_VWSummeWaehrungUpdate";		
				meta.spDelete = "proc_VWSummeWaehrungDelete";
				meta.spLoadAll = "proc_VWSummeWaehrungLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWSummeWaehrungLoadByPrimaryKey";

				m_providerMetadataMaps["SQLITE"] = meta;
			}

			return m_providerMetadataMaps["SQLITE"];
		}

		private static int RegisterDelegateesDefault()
		{
			lock (typeof(VWSummeWaehrungMetadata))
			{
				if(mapDelegates == null)
				{
					mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}

				if (meta == null)
				{
					meta = new VWSummeWaehrungMetadata();
				}

				esMetadata.MapToMeta defaultMethod = meta.esDefault;
				// Same pattern as the SQLITE registration, under the "esDefault" key.
				mapDelegates.Add("esDefault", defaultMethod);
				defaultMethod("esDefault");
			}

			return 0;
		}

		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata defaultMeta = new esProviderSpecificMetadata();

				defaultMeta.AddTypeMap("Currency", new esTypeMap("nvarchar", "System.String"));
				defaultMeta.AddTypeMap("SumSaldo", new esTypeMap("float", "System.Double"));

				defaultMeta.Source = "VWSummeWaehrung";
				defaultMeta.Destination = "VWSummeWaehrung";

				defaultMeta.spInsert = "proc_VWSummeWaehrungInsert";
				defaultMeta.spUpdate = "proc_VWSummeWaehrungUpdate";
				defaultMeta.spDelete = "proc_VWSummeWaehrungDelete";
				defaultMeta.spLoadAll = "proc_VWSummeWaehrungLoadAll";
				defaultMeta.spLoadByPrimaryKey = "proc_VWSummeWaehrungLoadByPrimaryKey";

				m_providerMetadataMaps["esDefault"] = defaultMeta;
			}

			return m_providerMetadataMaps["esDefault"];
		}
		#endregion		
		
		/// <summary>
		/// Static initializers run in textual order. Because meta and mapDelegates have no
		/// initializers of their own, they are still null here, and the SQLITE registration creates
		/// them.
		/// </summary>
		private static int _SQLITE = RegisterDelegateSQLITE();
		private static int _esDefault = RegisterDelegateesDefault();
		#region Properties			

		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// The Dictionary indexer throws KeyNotFoundException for an unregistered map name. The
			// null branch applies only to a key that was stored with a null delegate.
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}

		#endregion
		
		#region MultiProviderMode
		
		public bool MultiProviderMode
		{
			get
			{
				return true;
			}
		}
		#endregion

		#region Constructor
		
		protected VWSummeWaehrungMetadata()
		{
			// Columns are added with ordinals 0 and 1; Currency is capped at three characters, and
			// SumSaldo is marked nullable.
			m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

			c = new esColumnMetadata("Currency", 0, typeof(System.String), esSystemType.String);
			c.PropertyName = VWSummeWaehrungMetadata.PropertyNames.Currency;
			
			c.CharacterMaxLength = 3;
			
			m_columns.Add(c);
				
			c = new esColumnMetadata("SumSaldo", 1, typeof(System.Double), esSystemType.Double);
			c.PropertyName = VWSummeWaehrungMetadata.PropertyNames.SumSaldo;
			
			c.NumericPrecision = 15;
			c.IsNullable = true;
			
			m_columns.Add(c);
		}

		#endregion
	
		#region Static Meta Properties
		
		public static VWSummeWaehrungMetadata Meta()
		{
   		return meta;
		}	
		
		   
		public Guid DataID
		{
			get { return m_dataID; }
		}

        public esColumnMetadataCollection Columns
		{
            get	{ return m_columns; }
		}
		
		#endregion		
		
        #region ColumnNames

		/// <summary>
		/// Column names and property names hold the same strings for both columns.
		/// </summary>
		public class ColumnNames
        { 
            public const string Currency = "Currency";
            public const string SumSaldo = "SumSaldo";
		}
		#endregion	
	
		#region PropertyNames
		
		public class PropertyNames
        { 
            public const string Currency = "Currency";
            public const string SumSaldo = "SumSaldo";
		}
		#endregion		
	}
}
