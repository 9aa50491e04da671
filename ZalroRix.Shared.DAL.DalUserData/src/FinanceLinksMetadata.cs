/*
 * Describes the FinanceLinks table to EntitySpaces in the same pattern as EsrStatementMetadata.
 * Static initializers register a SQLITE map and then an esDefault map on a shared singleton and
 * build each one eagerly. The protected constructor lists the four columns, and
 * GetProviderMetadata returns a cached map by name.
 */
using System;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace  ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class FinanceLinksMetadata : esMetadata, IMetadata
	{
		#region SQLITE

		/// <summary>
		/// mapDelegates and meta are created only when null, because both registration methods
		/// share them; the second registration reuses what the first created.
		/// </summary>
		static private int RegisterDelegateSQLITE()
		{
			lock(typeof(FinanceLinksMetadata))
			{
				if(FinanceLinksMetadata.mapDelegates == null)
				{
					FinanceLinksMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}
				
				if(meta == null)
				{
					meta = new FinanceLinksMetadata();
				}

			    MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}

			return 0;
		}

		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
		
				// Under SQLite, LinkId is an nvarchar string and MandatorId an integer; the
				// default map uses uniqueidentifier / Guid and int instead.
				meta.AddTypeMap("LinkId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Bezeichnung", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Url", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MandatorId", new esTypeMap("integer", "System.Int32"));			

				meta.Source = "FinanceLinks";
				meta.Destination = "FinanceLinks";
				
				meta.spInsert = "proc_FinanceLinksInsert";				
				meta.spUpdate = "proc_FinanceLinksUpdate";		
				meta.spDelete = "proc_FinanceLinksDelete";
				meta.spLoadAll = "proc_FinanceLinksLoadAll";
				meta.spLoadByPrimaryKey = "proc_FinanceLinksLoadByPrimaryKey";
				
				// Stored under the fixed key SQLITE, which is the name both callers pass.
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}

		#endregion

		/// <summary>
		/// Declared before _esDefault and before meta and mapDelegates, so SQLite registers first.
		/// Those later fields must stay without initializers, or they would be reset after
		/// registration.
		/// </summary>
		static private int _SQLITE = RegisterDelegateSQLITE();
	
		static private int RegisterDelegateesDefault()
		{
			lock(typeof(FinanceLinksMetadata))
			{
				if(FinanceLinksMetadata.mapDelegates == null)
				{
					FinanceLinksMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}
				
				if(meta == null)
				{
					meta = new FinanceLinksMetadata();
				}

			    MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}

			return 0;
		}

		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
		
				// LinkId is a Guid here, matching the Guid type declared for it in the
				// constructor.
				meta.AddTypeMap("LinkId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("Bezeichnung", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Url", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MandatorId", new esTypeMap("int", "System.Int32"));			

				meta.Source = "FinanceLinks";
				meta.Destination = "FinanceLinks";
				
				meta.spInsert = "proc_FinanceLinksInsert";				
				meta.spUpdate = "proc_FinanceLinksUpdate";		
				meta.spDelete = "proc_FinanceLinksDelete";
				meta.spLoadAll = "proc_FinanceLinksLoadAll";
				meta.spLoadByPrimaryKey = "proc_FinanceLinksLoadByPrimaryKey";

				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}

		static private int _esDefault = RegisterDelegateesDefault();
		
		
		/// <summary>
		/// The column behind the Url property is named URL in the table, so ColumnNames.Url and
		/// PropertyNames.Url differ in case; the other three names match.
		/// </summary>
		public class ColumnNames
		{
			public const string LinkId = "LinkId";
			public const string Bezeichnung = "Bezeichnung";
			public const string Url = "URL";
			public const string MandatorId = "MandatorId";
		}

		public class PropertyNames
		{
			public const string LinkId = "LinkId";
			public const string Bezeichnung = "Bezeichnung";
			public const string Url = "Url";
			public const string MandatorId = "MandatorId";
		}
		
	    
	    
		/// <summary>
		/// LinkId at ordinal 0 is the sole primary key. MandatorId is the only column not marked
		/// nullable.
		/// </summary>
		protected FinanceLinksMetadata()
		{

			this.m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;
		
			c = new esColumnMetadata("LinkId", 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "LinkId";
			c.IsInPrimaryKey = true;
			this.m_columns.Add(c);

			c = new esColumnMetadata("Bezeichnung", 1, typeof(System.String), esSystemType.String);
			c.PropertyName = "Bezeichnung";
			c.CharacterMaxLength = 250;		
			c.IsNullable = true;
			this.m_columns.Add(c);
			
			// The column name URL maps to the property name Url; both text columns allow 250
			// characters.
			c = new esColumnMetadata("URL", 2, typeof(System.String), esSystemType.String);
			c.PropertyName = "Url";
			c.CharacterMaxLength = 250;		
			c.IsNullable = true;
			this.m_columns.Add(c);
			
			c = new esColumnMetadata("MandatorId", 3, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "MandatorId";
			c.NumericPrecision = 10;		
			this.m_columns.Add(c);
			
		}
		
		static public FinanceLinksMetadata Meta()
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
			get	{ return base.m_columns; }
		}
 
		private static FinanceLinksMetadata meta;		
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;

		/// <summary>
		/// An unregistered map name makes the dictionary indexer throw KeyNotFoundException, so a
		/// null return cannot come from an unknown name.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
        {
			MapToMeta mapMethod = mapDelegates[mapName];
			
			if (mapMethod != null)
			{ 
				return mapMethod(mapName);
			}
			else
			{
				return null;
			}
		}		
	}	
}
