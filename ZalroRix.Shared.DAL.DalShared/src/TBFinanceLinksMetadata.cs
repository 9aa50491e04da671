/*
 * Describes the TBFinanceLinks table to the EntitySpaces runtime. One shared instance holds the
 * column list built in the constructor and two named provider maps of database types, table names
 * and stored procedure names. Static field initializers register one delegate per map name in a
 * shared dictionary and call it at once, so both maps are built and cached while the type is
 * initialized. GetProviderMetadata later looks up a delegate by name, and that delegate returns
 * the cached map.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalShared
{
	/// <summary>
	/// Implements IMetadata on top of esMetadata, whose m_columns, m_dataID and
	/// m_providerMetadataMaps fields this class fills and exposes.
	/// </summary>
	[Serializable]
	public class TBFinanceLinksMetadata : esMetadata, IMetadata
	{

	#region Protected Constructor
	
		/// <summary>
		/// Protected, so other code reaches the instance through Meta; the registration methods
		/// below are what construct it.
		/// </summary>
		protected TBFinanceLinksMetadata()
		{

			// The ordinals 0 to 9 give the column order. The lengths, 250 for text and 50 for
			// VALNERELClearingNo, match the per-property metadata in the proxy stub.
			m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;			
	
			// Dsn is the key column whose value the database assigns, and it is the only column
			// here without IsNullable set.
			c = new esColumnMetadata(TBFinanceLinksMetadata.ColumnNames.Dsn, 0, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = TBFinanceLinksMetadata.PropertyNames.Dsn;
			c.IsInPrimaryKey = true;
			c.IsAutoIncrement = true;
			c.NumericPrecision = 10;
			m_columns.Add(c);
				
			// Typ is declared Int16 with precision 5, matching the smallint type in the esDefault
			// provider map.
			c = new esColumnMetadata(TBFinanceLinksMetadata.ColumnNames.Typ, 1, typeof(System.Int16), esSystemType.Int16);
			c.PropertyName = TBFinanceLinksMetadata.PropertyNames.Typ;
			c.NumericPrecision = 5;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata(TBFinanceLinksMetadata.ColumnNames.BankId, 2, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = TBFinanceLinksMetadata.PropertyNames.BankId;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata(TBFinanceLinksMetadata.ColumnNames.Icon, 3, typeof(System.String), esSystemType.String);
			c.PropertyName = TBFinanceLinksMetadata.PropertyNames.Icon;
			c.CharacterMaxLength = 250;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata(TBFinanceLinksMetadata.ColumnNames.Bezeichnung, 4, typeof(System.String), esSystemType.String);
			c.PropertyName = TBFinanceLinksMetadata.PropertyNames.Bezeichnung;
			c.CharacterMaxLength = 250;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata(TBFinanceLinksMetadata.ColumnNames.URLDe, 5, typeof(System.String), esSystemType.String);
			c.PropertyName = TBFinanceLinksMetadata.PropertyNames.URLDe;
			c.CharacterMaxLength = 250;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata(TBFinanceLinksMetadata.ColumnNames.URLFr, 6, typeof(System.String), esSystemType.String);
			c.PropertyName = TBFinanceLinksMetadata.PropertyNames.URLFr;
			c.CharacterMaxLength = 250;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata(TBFinanceLinksMetadata.ColumnNames.URLIt, 7, typeof(System.String), esSystemType.String);
			c.PropertyName = TBFinanceLinksMetadata.PropertyNames.URLIt;
			c.CharacterMaxLength = 250;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata(TBFinanceLinksMetadata.ColumnNames.URLEn, 8, typeof(System.String), esSystemType.String);
			c.PropertyName = TBFinanceLinksMetadata.PropertyNames.URLEn;
			c.CharacterMaxLength = 250;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata(TBFinanceLinksMetadata.ColumnNames.VALNERELClearingNo, 9, typeof(System.String), esSystemType.String);
			c.PropertyName = TBFinanceLinksMetadata.PropertyNames.VALNERELClearingNo;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				
		}
		#endregion
		/// <summary>
		/// Static field initializers run before this static member is used, so the registration
		/// methods have already created the instance returned here.
		/// </summary>
		static public TBFinanceLinksMetadata Meta()
		{
			return meta;
		}	
		

		public Guid DataID
		{
			get { return base.m_dataID; }
		}

		/// <summary>
		/// Reported as true for every instance; the class keeps two named provider maps, esDefault
		/// and SQLITE.
		/// </summary>
		public Boolean MultiProviderMode
		{
			get { return true; }
		}

		public esColumnMetadataCollection Columns
		{
			get { return base.m_columns; }
		}
		
	#region ColumnNames
		/// <summary>
		/// Database column names; only Dsn differs from its property name, as "DSN" against "Dsn".
		/// </summary>
		public class ColumnNames
		{ 
			 public const string Dsn = "DSN";
			 public const string Typ = "Typ";
			 public const string BankId = "BankId";
			 public const string Icon = "Icon";
			 public const string Bezeichnung = "Bezeichnung";
			 public const string URLDe = "URLDe";
			 public const string URLFr = "URLFr";
			 public const string URLIt = "URLIt";
			 public const string URLEn = "URLEn";
			 public const string VALNERELClearingNo = "VALNERELClearingNo";
		}
		#endregion	

	#region PropertyNames
		/// <summary>
		/// Entity property names, used as PropertyName in the column metadata built by the
		/// constructor.
		/// </summary>
		public class PropertyNames
		{ 
			 public const string Dsn = "Dsn";
			 public const string Typ = "Typ";
			 public const string BankId = "BankId";
			 public const string Icon = "Icon";
			 public const string Bezeichnung = "Bezeichnung";
			 public const string URLDe = "URLDe";
			 public const string URLFr = "URLFr";
			 public const string URLIt = "URLIt";
			 public const string URLEn = "URLEn";
			 public const string VALNERELClearingNo = "VALNERELClearingNo";
		}
		#endregion		
	
		/// <summary>
		/// Finds the delegate registered under mapName and calls it, which returns the cached map.
		/// The Dictionary indexer throws KeyNotFoundException for any name other than "esDefault"
		/// or "SQLITE", so the null branch applies only to a stored null delegate.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapDelegate = mapDelegates[mapName];

			if (mapDelegate != null)
				return mapDelegate(mapName);
			else
				return null;
		}

		#region MAP esDefault
		
		/// <summary>
		/// If you call TBFinanceLinksMetadata.Meta().DataTable or TBFinanceLinksMetadata.Meta().Destination 
		/// without first setting the Meta.Destination or Meta.Source you will cause this
		/// code to execute which will set the Source and Destination as shown below. To 
		/// override the Source then set it BEFORE you access any Collection Properties.
		/// 
		/// TBFinanceLinksMetadata meta = new TBFinanceLinksMetadata();
		///_meta.Source = "SomeSource";
		///
		/// -or-
		///
		/// TBFinanceLinksMetadata meta = new TBFinanceLinksMetadata();
		///meta.Source = "SomeView"; // or "SomeSql"
		///meta.Destination = "TBFinanceLinks";
		/// </summary>	

		private static int _esDefault = RegisterDelegateesDefault();
		/// <summary>
		/// Runs as the initializer of _esDefault. Each registration method creates mapDelegates and
		/// meta on demand because whichever runs first finds them null; those fields have no
		/// initializers of their own, so nothing resets them afterwards. Calling the delegate once
		/// here builds and caches the esDefault map.
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(TBFinanceLinksMetadata))
			{
				if(TBFinanceLinksMetadata.mapDelegates == null)
				{
					TBFinanceLinksMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (TBFinanceLinksMetadata.meta == null)
				{
					TBFinanceLinksMetadata.meta = new TBFinanceLinksMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				// Dictionary.Add throws on a repeated key, so each map name can be registered only
				// once.
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}
	
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// The map is built only on the first call; later calls return the stored object. It is
			// stored and read under the literal "esDefault", the only name this delegate is
			// registered for.
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
				
				// Each entry pairs a property name with a database type name and a CLR type name;
				// keys are property names, so the key column uses "Dsn", not "DSN".
				meta.AddTypeMap("Dsn", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Typ", new esTypeMap("smallint", "System.Int16"));
				meta.AddTypeMap("BankId", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Icon", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Bezeichnung", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("URLDe", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("URLFr", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("URLIt", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("URLEn", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("VALNERELClearingNo", new esTypeMap("nvarchar", "System.String"));			
				
				
				
				// Source and Destination both name the same table in this map.
				meta.Source = "TBFinanceLinks";
				meta.Destination = "TBFinanceLinks";
				
				// These stored procedure names for insert, update, delete, load-all and
				// load-by-key are identical in the SQLITE map.
				meta.spInsert = "proc_TBFinanceLinksInsert";				
				meta.spUpdate = "proc_TBFinanceLinksUpdate";		
				meta.spDelete = "proc_TBFinanceLinksDelete";
				meta.spLoadAll = "proc_TBFinanceLinksLoadAll";
				meta.spLoadByPrimaryKey = "proc_TBFinanceLinksLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}
			
			return this.m_providerMetadataMaps["esDefault"];
		}

		#endregion

		#region MAP SQLITE
		
		/// <summary>
		/// Declared after _esDefault, so this registration runs second and finds meta and
		/// mapDelegates already created.
		/// </summary>
		private static int _SQLITE = RegisterDelegateSQLITE();
		private static int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(TBFinanceLinksMetadata))
			{
				if(TBFinanceLinksMetadata.mapDelegates == null)
				{
					TBFinanceLinksMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (TBFinanceLinksMetadata.meta == null)
				{
					TBFinanceLinksMetadata.meta = new TBFinanceLinksMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}
			return 0;
		}	
	
		/// <summary>
		/// Same build-once pattern as esDefault, with the map stored and read under "SQLITE".
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
				meta.AddTypeMap("Dsn", new esTypeMap("integer", "System.Int32"));
				// Typ maps to integer and System.Int32 here, while the column metadata and the
				// esDefault map use Int16.
				meta.AddTypeMap("Typ", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("BankId", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Icon", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Bezeichnung", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("URLDe", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("URLFr", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("URLIt", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("URLEn", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("VALNERELClearingNo", new esTypeMap("nvarchar", "System.String"));			
				
				
				
				meta.Source = "TBFinanceLinks";
				meta.Destination = "TBFinanceLinks";
				
				meta.spInsert = "proc_TBFinanceLinksInsert";				
				meta.spUpdate = "proc_TBFinanceLinksUpdate";		
				meta.spDelete = "proc_TBFinanceLinksDelete";
				meta.spLoadAll = "proc_TBFinanceLinksLoadAll";
				meta.spLoadByPrimaryKey = "proc_TBFinanceLinksLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}
			
			return this.m_providerMetadataMaps["SQLITE"];
		}

		#endregion
		
		/// <summary>
		/// Shared instance and delegate table; both are assigned only inside the locked
		/// registration methods.
		/// </summary>
		static private TBFinanceLinksMetadata meta;
		static protected Dictionary<string, MapToMeta> mapDelegates;
	}
}
