/*
 * Describes the view "VWAccountTransactionMaxDate" to EntitySpaces: its four columns with ordinal,
 * length and nullability, plus per-provider type maps, source/destination names and stored
 * procedure names. Static initialization creates one shared instance and registers one mapping
 * delegate per provider name, first "SQLITE" and then "esDefault". Each delegate is called once
 * right away, so its provider map is built and cached on the shared instance. Callers get that
 * instance through Meta() and pass a provider name to GetProviderMetadata, which returns the
 * cached map. Both provider maps hold the same contents.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using System.Data.SQLite;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class VWAccountTransactionMaxDateMetadata : esMetadata, IMetadata
	{	

		#region ColumnNames
		
		/// <summary>
		/// Database column names; "BC" here differs in case from the "Bc" property name below.
		/// </summary>
		public class ColumnNames
		{ 
		
        public const string Number = "Number";
        public const string PropNumber = "PropNumber";
        public const string Bc = "BC";
        public const string MaxBookingDate = "MaxBookingDate";
		
		}
		#endregion
	
		#region PropertyNames
		
		public class PropertyNames
		{	
				
				
        public const string Number = "Number";
        public const string PropNumber = "PropNumber";
        public const string Bc = "Bc";
        public const string MaxBookingDate = "MaxBookingDate";
		}
		#endregion
		
		/// <summary>
		/// Single shared instance, created by whichever registration method runs first.
		/// </summary>
		static private VWAccountTransactionMaxDateMetadata meta;
		
		/// <summary>
		/// Maps a provider name ("SQLITE" or "esDefault") to the method that builds or returns that
		/// provider's metadata.
		/// </summary>
		protected static Dictionary<string, MapToMeta> mapDelegates;
				
		/// <summary>
		/// Static initializers run in textual order, so SQLITE registers before esDefault; the int
		/// values only exist to trigger the calls.
		/// </summary>
		static int _SQLITE = RegisterDelegateSQLITE();
		static int _esDefault = RegisterDelegateesDefault();
		static int RegisterDelegateesDefault()
		{
			// Both registration methods lazily create the dictionary and instance under the same
			// type lock, so whichever runs first creates them and the other reuses them.
			lock (typeof(VWAccountTransactionMaxDateMetadata))
			{
                if (VWAccountTransactionMaxDateMetadata.mapDelegates == null)
                {
                    VWAccountTransactionMaxDateMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }
				if (VWAccountTransactionMaxDateMetadata.meta == null)
				{
					VWAccountTransactionMaxDateMetadata.meta = new VWAccountTransactionMaxDateMetadata();
				}

                MapToMeta mapDelegate = new MapToMeta(meta.esDefault);
	
				// Dictionary.Add throws on a duplicate key, so this registration may run only once
				// per type.
				mapDelegates.Add("esDefault", mapDelegate);
				// Invoked immediately so the map is built during type initialization rather than
				// on first lookup.
				mapDelegate("esDefault");
				
			}
			return 0;
		}		

		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// Builds the map only when the name is absent; later calls return the stored map
			// without rebuilding it.
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
				
					meta.AddTypeMap("Number", new esTypeMap("nvarchar", "System.String"));
					meta.AddTypeMap("PropNumber", new esTypeMap("nvarchar", "System.String"));
					meta.AddTypeMap("Bc", new esTypeMap("nvarchar", "System.String"));
					meta.AddTypeMap("MaxBookingDate", new esTypeMap("datetime", "System.DateTime"));			

			
				
				
				meta.Source = "VWAccountTransactionMaxDate";
				meta.Destination = "VWAccountTransactionMaxDate";
				
				meta.spInsert = "proc_VWAccountTransactionMaxDateInsert";				
				meta.spUpdate = "proc_VWAccountTransactionMaxDateUpdate";		
				meta.spDelete = "proc_VWAccountTransactionMaxDateDelete";
				meta.spLoadAll = "proc_VWAccountTransactionMaxDateLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWAccountTransactionMaxDateLoadByPrimaryKey";
				
				
				// Stored under the fixed key "esDefault", which the return below reads.
				this.m_providerMetadataMaps["esDefault"] = meta;
			}
			
			return this.m_providerMetadataMaps["esDefault"];
		}
		 
		static int RegisterDelegateSQLITE()
		{
			lock (typeof(VWAccountTransactionMaxDateMetadata))
			{
                if (VWAccountTransactionMaxDateMetadata.mapDelegates == null)
                {
                    VWAccountTransactionMaxDateMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }
				if (VWAccountTransactionMaxDateMetadata.meta == null)
				{
					VWAccountTransactionMaxDateMetadata.meta = new VWAccountTransactionMaxDateMetadata();
				}

                MapToMeta mapDelegate = new MapToMeta(meta.SQLITE);
	
				mapDelegates.Add("SQLITE", mapDelegate);
				mapDelegate("SQLITE");
				
			}
			return 0;
		}
		
		/// <summary>
		/// Same shape as esDefault, cached under "SQLITE"; it uses the same type names as
		/// esDefault.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();								
				meta.AddTypeMap("Number", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("PropNumber", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Bc", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MaxBookingDate", new esTypeMap("datetime", "System.DateTime"));
			
				
				meta.Source = "VWAccountTransactionMaxDate";
				meta.Destination = "VWAccountTransactionMaxDate";
				
				meta.spInsert = "proc_VWAccountTransactionMaxDateInsert";				
				meta.spUpdate = "proc_VWAccountTransactionMaxDateUpdate";		
				meta.spDelete = "proc_VWAccountTransactionMaxDateDelete";
				meta.spLoadAll = "proc_VWAccountTransactionMaxDateLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWAccountTransactionMaxDateLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}
	
		
		
		/// <summary>
		/// Protected, so instances come from the static registration path; Meta() exposes the
		/// shared one.
		/// </summary>
		protected VWAccountTransactionMaxDateMetadata()
		{
			m_columns = new esColumnMetadataCollection();

			esColumnMetadata c;
			
			// Ordinals 0 to 3 follow the view's column order. Number and BC leave IsNullable
			// unset, while PropNumber and MaxBookingDate are nullable.
			c = new esColumnMetadata("Number", 0, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.Number;
			c.CharacterMaxLength = 35;
			m_columns.Add(c);

			c = new esColumnMetadata("PropNumber", 1, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.PropNumber;
			c.CharacterMaxLength = 35;
			c.IsNullable = true;
			m_columns.Add(c);

			// Column "BC" is bound to property "Bc", joining the two differing name sets.
			c = new esColumnMetadata("BC", 2, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.Bc;
			c.CharacterMaxLength = 5;
			m_columns.Add(c);

			c = new esColumnMetadata("MaxBookingDate", 3, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = PropertyNames.MaxBookingDate;
			c.IsNullable = true;
			m_columns.Add(c);


		}	

		
	
		static public VWAccountTransactionMaxDateMetadata Meta()
		{
			return meta;
		}	
		
		
		public Guid DataID
		{
			get { return base.m_dataID; }
		}
		
		public bool MultiProviderMode
		{
			// Always true, so lookups go through GetProviderMetadata by provider name.
			get { return true; }
		}
		
		public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}

		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// The indexer throws KeyNotFoundException for a name other than "SQLITE" or
			// "esDefault"; the null branch is reached only if a null delegate was stored.
			MapToMeta mapDelegate = mapDelegates[mapName];

			if(mapDelegate != null)
				return mapDelegate(mapName);
			else
				return null;
		}
		
	}

}
