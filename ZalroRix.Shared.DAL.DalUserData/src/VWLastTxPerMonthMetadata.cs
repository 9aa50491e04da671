/*
 * Describes the VWLastTxPerMonth columns and maps them to database types for each data provider.
 * The constructor fills a column list with name, ordinal, CLR type and precision. A single shared
 * instance is created during static initialization, where two register methods each add a named
 * delegate and call it once, so each provider map is built up front. GetProviderMetadata then
 * looks a map name up in the delegate table. Both maps name the same source, destination and
 * stored procedures, and differ only in how they type some columns.
 */
using System;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class VWLastTxPerMonthMetadata : esMetadata, IMetadata
	{
		#region Protected Constructor
	
		/// <summary>
		/// Protected, so only the static register methods create the shared instance. Ordinals 0 to
		/// 4 follow the order in which the columns are added.
		/// </summary>
		protected VWLastTxPerMonthMetadata()
		{
			m_columns = new esColumnMetadataCollection();
			
			esColumnMetadata c;
			
			// AccountId is the only column left without IsNullable set to true.
			c = new esColumnMetadata(VWLastTxPerMonthMetadata.ColumnNames.AccountId, 0, typeof(System.Guid), esSystemType.Guid);			
		
			c.PropertyName = VWLastTxPerMonthMetadata.PropertyNames.AccountId;
			m_columns.Add(c);
			
			c = new esColumnMetadata(VWLastTxPerMonthMetadata.ColumnNames.Year, 1, typeof(System.Int32), esSystemType.Int32);			
			c.PropertyName = VWLastTxPerMonthMetadata.PropertyNames.Year;
			c.NumericPrecision = 10;
		
			c.IsNullable = true;
			m_columns.Add(c);
			
			c = new esColumnMetadata(VWLastTxPerMonthMetadata.ColumnNames.Month, 2, typeof(System.Int32), esSystemType.Int32);			
			c.PropertyName = VWLastTxPerMonthMetadata.PropertyNames.Month;
			c.NumericPrecision = 10;
		
			c.IsNullable = true;
			m_columns.Add(c);
			
			c = new esColumnMetadata(VWLastTxPerMonthMetadata.ColumnNames.BookingDate, 3, typeof(System.DateTime), esSystemType.DateTime);			
			c.PropertyName = VWLastTxPerMonthMetadata.PropertyNames.BookingDate;
		
			c.IsNullable = true;
			m_columns.Add(c);
			
			// Precision 18 with scale 2 allows up to 16 digits before the decimal point and 2
			// after it, e.g. 1234567.89.
			c = new esColumnMetadata(VWLastTxPerMonthMetadata.ColumnNames.ClosingBalance, 4, typeof(System.Decimal), esSystemType.Decimal);			
			c.PropertyName = VWLastTxPerMonthMetadata.PropertyNames.ClosingBalance;
			c.NumericPrecision = 18;
			c.NumericScale = 2;
		
			c.IsNullable = true;
			m_columns.Add(c);
				
		}
		#endregion
	
		static public VWLastTxPerMonthMetadata Meta()
		{
			return meta;
		}
		
		public Guid DataID
		{
			get { return base.m_dataID; }
		}

		/// <summary>
		/// Reports that this metadata carries more than one provider map, here esDefault and
		/// SQLITE.
		/// </summary>
		public bool MultiProviderMode
		{
			get { return true; }
		}
		
		public esColumnMetadataCollection  Columns
		{
			get	{ return base.m_columns; }
		}
		
		#region ColumnNames
		/// <summary>
		/// Database column names; these match PropertyNames one for one, which the proxy stub
		/// relies on when it checks property names against the modified column list.
		/// </summary>
		public class ColumnNames
		{ 
			 public const string AccountId = "AccountId";
			 public const string Year = "Year";
			 public const string Month = "Month";
			 public const string BookingDate = "BookingDate";
			 public const string ClosingBalance = "ClosingBalance";
		}
		#endregion	
		
		#region PropertyNames
		public class PropertyNames
		{ 
			 public const string AccountId = "AccountId";
			 public const string Year = "Year";
			 public const string Month = "Month";
			 public const string BookingDate = "BookingDate";
			 public const string ClosingBalance = "ClosingBalance";
		}
		#endregion	
		
		/// <summary>
		/// An unknown map name throws KeyNotFoundException from the dictionary indexer; the
		/// registered names are esDefault and SQLITE.
		/// </summary>
		public esProviderSpecificMetadata  GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}


		#region MAP esDefault
		
		/// <summary>
		/// Maps to VWLastTxPerMonth
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(VWLastTxPerMonthMetadata))
			{
				// Each register method creates the shared dictionary and instance only if they are
				// missing, so either one can run first. The lock keeps both checks and the Add
				// together.
				if(VWLastTxPerMonthMetadata.mapDelegates == null)
				{
					VWLastTxPerMonthMetadata.mapDelegates = new System.Collections.Generic.Dictionary<string, MapToMeta>();
				}
				
				if (VWLastTxPerMonthMetadata.meta == null)
				{
					VWLastTxPerMonthMetadata.meta = new VWLastTxPerMonthMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(VWLastTxPerMonthMetadata.meta.esDefault);
				// Add throws on a duplicate key, so this must run only once; the static field
				// initializer runs a single time per application domain.
				mapDelegates.Add("esDefault", mapMethod);
				// Calling the delegate right away builds and stores the esDefault map before any
				// query needs it.
				mapMethod("esDefault");
			}
			return 0;
		}

		/// <summary>
		/// Builds the map on the first call and returns the stored one after that. The map is
		/// stored and read under the fixed key esDefault, whatever mapName was passed.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
			
				
				
				meta.AddTypeMap(VWLastTxPerMonthMetadata.ColumnNames.AccountId, new esTypeMap("uniqueidentifier", "System.Guid"));			
				
				
				meta.AddTypeMap(VWLastTxPerMonthMetadata.ColumnNames.Year, new esTypeMap("int", "System.Int32"));			
				
				
				meta.AddTypeMap(VWLastTxPerMonthMetadata.ColumnNames.Month, new esTypeMap("int", "System.Int32"));			
				
				
				meta.AddTypeMap(VWLastTxPerMonthMetadata.ColumnNames.BookingDate, new esTypeMap("datetime", "System.DateTime"));			
				
				
				meta.AddTypeMap(VWLastTxPerMonthMetadata.ColumnNames.ClosingBalance, new esTypeMap("decimal", "System.Decimal"));			
				
				meta.Source = "VWLastTxPerMonth";
				meta.Destination = "VWLastTxPerMonth";
				
				meta.spInsert = "proc_VWLastTxPerMonthInsert";				
				meta.spUpdate = "proc_VWLastTxPerMonthUpdate";		
				meta.spDelete = "proc_VWLastTxPerMonthDelete";
				meta.spLoadAll = "proc_VWLastTxPerMonthLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWLastTxPerMonthLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}
		#endregion
		
		#region MAP SQLITE
		
		/// <summary>
		/// Maps to VWLastTxPerMonth
		/// </summary>
		private static int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(VWLastTxPerMonthMetadata))
			{
				if(VWLastTxPerMonthMetadata.mapDelegates == null)
				{
					VWLastTxPerMonthMetadata.mapDelegates = new System.Collections.Generic.Dictionary<string, MapToMeta>();
				}
				
				if (VWLastTxPerMonthMetadata.meta == null)
				{
					VWLastTxPerMonthMetadata.meta = new VWLastTxPerMonthMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(VWLastTxPerMonthMetadata.meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}
			return 0;
		}

		/// <summary>
		/// Same build-once pattern as esDefault, stored and read under the key SQLITE.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
			
				
				
				// Unlike the default map, SQLite stores AccountId as nvarchar text mapped to
				// System.String, and ClosingBalance as numeric.
				meta.AddTypeMap(VWLastTxPerMonthMetadata.ColumnNames.AccountId, new esTypeMap("nvarchar", "System.String"));			
				
				
				meta.AddTypeMap(VWLastTxPerMonthMetadata.ColumnNames.Year, new esTypeMap("integer", "System.Int32"));			
				
				
				meta.AddTypeMap(VWLastTxPerMonthMetadata.ColumnNames.Month, new esTypeMap("integer", "System.Int32"));			
				
				
				meta.AddTypeMap(VWLastTxPerMonthMetadata.ColumnNames.BookingDate, new esTypeMap("datetime", "System.DateTime"));			
				
				
				meta.AddTypeMap(VWLastTxPerMonthMetadata.ColumnNames.ClosingBalance, new esTypeMap("numeric", "System.Decimal"));			
				
				meta.Source = "VWLastTxPerMonth";
				meta.Destination = "VWLastTxPerMonth";
				
				meta.spInsert = "proc_VWLastTxPerMonthInsert";				
				meta.spUpdate = "proc_VWLastTxPerMonthUpdate";		
				meta.spDelete = "proc_VWLastTxPerMonthDelete";
				meta.spLoadAll = "proc_VWLastTxPerMonthLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWLastTxPerMonthLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}
		#endregion
		
		/// <summary>
		/// Static fields initialize in textual order. meta and mapDelegates start null, then
		/// _esDefault and _SQLITE run the register methods, so esDefault is registered before
		/// SQLITE. The returned zero only gives the initializers a value.
		/// </summary>
		static private VWLastTxPerMonthMetadata meta;
		static protected System.Collections.Generic.Dictionary<string, MapToMeta> mapDelegates;
		static int _esDefault = RegisterDelegateesDefault();
		static int _SQLITE = RegisterDelegateSQLITE();
	}
}
