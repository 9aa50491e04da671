/*
 * Describes the four columns of the VWLastBookingDatePerMonth source for EntitySpaces and keeps
 * one shared instance of that description. Static initialization creates the singleton and
 * registers two provider maps, esDefault and SQLITE. Each map is a delegate that builds and caches
 * the provider-specific type maps, source name and stored procedure names on its first call.
 * Entities, collections and queries reach the singleton through Meta(), and a map is fetched by
 * name through GetProviderMetadata.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.Core;


namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public  class VWLastBookingDatePerMonthMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// Protected so the only instance is the one the static registration methods create; column
		/// ordinals 0 to 3 follow the order of the Add calls.
		/// </summary>
		protected VWLastBookingDatePerMonthMetadata()
		{
			m_columns = new esColumnMetadataCollection();
	  		
	  	    esColumnMetadata c;
	  	
	  		//--------------
			c = new esColumnMetadata("AccountId", 0, typeof(Guid), esSystemType.Guid);			
			c.PropertyName = ColumnNames.AccountId;
			m_columns.Add(c);
			//--------------            
            c = new esColumnMetadata("Year", 1, typeof(Int32), esSystemType.Int32);			
			c.PropertyName = ColumnNames.Year;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);
			//--------------            
            c = new esColumnMetadata("Month", 2, typeof(Int32), esSystemType.Int32);			
			c.PropertyName = ColumnNames.Month;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);
			//--------------            
            c = new esColumnMetadata("MaxBookingDate", 3, typeof(DateTime), esSystemType.DateTime);			
			c.PropertyName = ColumnNames.MaxBookingDate;
			c.IsNullable = true;
			m_columns.Add(c);
		}
		
		/// <summary>
		/// Returns the static instance created during the type's static initialization by whichever
		/// registration method runs first.
		/// </summary>
		static public VWLastBookingDatePerMonthMetadata Meta()
		{		
			return meta;
		}	
		
		public Guid DataID
		{ 
			get { return m_dataID; }
		}
		

		public bool MultiProviderMode
		{ 
			get { return true; }
		}
		
		public esColumnMetadataCollection Columns
		{ 
			get { return m_columns; }
		}
		
		#region ColumnNames
		public class ColumnNames
		{ 
			 public const string AccountId = "AccountId";
			 public const string Year = "Year";
			 public const string Month = "Month";
			 public const string MaxBookingDate = "MaxBookingDate";
		}
		#endregion
		
		#region PropertyNames
		/// <summary>
		/// Same strings as ColumnNames; entity setters pass these to OnPropertyChanged, while data
		/// is read and written by ColumnNames.
		/// </summary>
		public class PropertyNames
		{ 
			 public const string AccountId = "AccountId";
			 public const string Year = "Year";
			 public const string Month = "Month";
			 public const string MaxBookingDate = "MaxBookingDate";
		}
		#endregion
		
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// The dictionary indexer throws KeyNotFoundException for a name never registered, so
			// null is returned only when a registered delegate is itself null.
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}

		/// <summary>
		/// Runs once as a static field initializer; the lock and null checks let either
		/// registration method run first and create the dictionary and singleton. Calling the
		/// delegate right away fills the esDefault map before any query needs it. Dictionary.Add
		/// would throw if the same name were registered twice.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			lock (typeof(VWLastBookingDatePerMonthMetadata))
			{
                if (VWLastBookingDatePerMonthMetadata.mapDelegates == null)
				{
                    VWLastBookingDatePerMonthMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}

                if (VWLastBookingDatePerMonthMetadata.meta == null)
				{
                    VWLastBookingDatePerMonthMetadata.meta = new VWLastBookingDatePerMonthMetadata();
				}			
				
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			
			return 0;
		}	
		
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// Builds the map only the first time; later calls return the cached object from
			// m_providerMetadataMaps.
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
				// Maps each column to its SQL Server type and CLR type.
				meta.AddTypeMap("AccountId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("Year", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Month", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("MaxBookingDate", new esTypeMap("datetime", "System.DateTime"));
								
				
				
				
				meta.Source = "VWLastBookingDatePerMonth";
				meta.Destination = "VWLastBookingDatePerMonth";
				
				// Stored procedure names for insert, update, delete, load all and load by key;
				// Source and Destination name the same object for reads and writes.
				meta.spInsert = "proc_VWLastBookingDatePerMonthInsert";				
				meta.spUpdate = "proc_VWLastBookingDatePerMonthUpdate";		
				meta.spDelete = "proc_VWLastBookingDatePerMonthDelete";
				meta.spLoadAll = "proc_VWLastBookingDatePerMonthLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWLastBookingDatePerMonthLoadByPrimaryKey";
								
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return m_providerMetadataMaps["esDefault"];
		}
		
		static private int RegisterDelegateSQLITE()
		{
			lock (typeof(VWLastBookingDatePerMonthMetadata))
			{
                if (VWLastBookingDatePerMonthMetadata.mapDelegates == null)
				{
                    VWLastBookingDatePerMonthMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}

                if (VWLastBookingDatePerMonthMetadata.meta == null)
				{
                    VWLastBookingDatePerMonthMetadata.meta = new VWLastBookingDatePerMonthMetadata();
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
				
				// AccountId is mapped to nvarchar and System.String here, unlike the Guid mapping
				// in esDefault; the other columns use integer and datetime.
				meta.AddTypeMap("AccountId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Year", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Month", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("MaxBookingDate", new esTypeMap("datetime", "System.DateTime"));
								
				
				
				
				meta.Source = "VWLastBookingDatePerMonth";
				meta.Destination = "VWLastBookingDatePerMonth";
				
				meta.spInsert = "proc_VWLastBookingDatePerMonthInsert";				
				meta.spUpdate = "proc_VWLastBookingDatePerMonthUpdate";		
				meta.spDelete = "proc_VWLastBookingDatePerMonthDelete";
				meta.spLoadAll = "proc_VWLastBookingDatePerMonthLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWLastBookingDatePerMonthLoadByPrimaryKey";
								
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return m_providerMetadataMaps["SQLITE"];
		}		
		
		/// <summary>
		/// Declared before the two registration fields, so both start as null and the initializers
		/// below run in textual order: esDefault first, then SQLITE.
		/// </summary>
		static private VWLastBookingDatePerMonthMetadata meta;
		static protected Dictionary<string, MapToMeta> mapDelegates;
		
		static int _esDefault = RegisterDelegateesDefault();
		static int _SQLITE = RegisterDelegateSQLITE();
	}
}
