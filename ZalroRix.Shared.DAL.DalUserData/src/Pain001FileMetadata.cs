/*
 * Describes the Pain001File table to EntitySpaces: its seven columns with types and sizes, the
 * constants used for column and property names, and per-provider maps of database types, table
 * name and stored procedures. Static initialization creates one shared instance, registers one map
 * builder per provider name (esDefault and SQLITE) and runs each builder once so its map is
 * cached. Queries and entities reach this data through Meta(), and GetProviderMetadata looks up
 * the builder for a provider name and returns that builder's map.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
[Serializable]
public class Pain001FileMetadata : esMetadata, IMetadata
{
    
	#region Protected Constructor
	
	/// <summary>
	/// Protected, so instances come only from the static registration path; the ordinal given to
	/// each column follows table order from 0 to 6.
	/// </summary>
	protected Pain001FileMetadata()
	{
		
		m_columns			= new esColumnMetadataCollection();
		esColumnMetadata c;
		c = new esColumnMetadata(Pain001FileMetadata.ColumnNames.Pain001FileId, 0, typeof(System.Guid), esSystemType.Guid);			
		c.PropertyName		= Pain001FileMetadata.PropertyNames.Pain001FileId;
		// Pain001FileId is the only column marked IsInPrimaryKey.
		c.IsInPrimaryKey	= true;
		
		
		m_columns.Add(c);
				
		c = new esColumnMetadata(Pain001FileMetadata.ColumnNames.MsgId, 1, typeof(string), esSystemType.String);			
		c.PropertyName		= Pain001FileMetadata.PropertyNames.MsgId;
		c.CharacterMaxLength= 50;
		
		
		m_columns.Add(c);
				
		c = new esColumnMetadata(Pain001FileMetadata.ColumnNames.Created, 2, typeof(System.DateTime), esSystemType.DateTime);			
		c.PropertyName		= Pain001FileMetadata.PropertyNames.Created;
		
		
		m_columns.Add(c);
				
		c = new esColumnMetadata(Pain001FileMetadata.ColumnNames.NbOfTxs, 3, typeof(System.Int32), esSystemType.Int32);			
		c.PropertyName		= Pain001FileMetadata.PropertyNames.NbOfTxs;
		// A precision of 10 matches the number of digits an Int32 can hold.
		c.NumericPrecision	= 10;
		
		
		m_columns.Add(c);
				
		c = new esColumnMetadata(Pain001FileMetadata.ColumnNames.CtrlSum, 4, typeof(System.Decimal), esSystemType.Decimal);			
		c.PropertyName		= Pain001FileMetadata.PropertyNames.CtrlSum;
		// Precision 18 with scale 2 allows up to 16 integer digits and two decimals, for example
		// 1234.56.
		c.NumericPrecision	= 18;
		c.NumericScale		= 2;
		
		
		m_columns.Add(c);
				
		c = new esColumnMetadata(Pain001FileMetadata.ColumnNames.ValnerelClearingNo, 5, typeof(string), esSystemType.String);			
		c.PropertyName		= Pain001FileMetadata.PropertyNames.ValnerelClearingNo;
		c.CharacterMaxLength= 50;
		
		
		m_columns.Add(c);
		c = new esColumnMetadata(Pain001FileMetadata.ColumnNames.XmlData, 6, typeof(System.Byte[]), esSystemType.ByteArray);
		c.PropertyName = Pain001FileMetadata.PropertyNames.XmlData;
		// A length of Int32.MaxValue marks XmlData as an unbounded binary column; it is the only
		// column here that sets IsNullable.
		c.CharacterMaxLength = 2147483647;
		c.IsNullable = true;
		m_columns.Add(c);
		
	}
	#endregion

	static public Pain001FileMetadata Meta()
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

	#region ColumnNames
	/// <summary>
	/// Database column names; they match PropertyNames one for one, so either set of constants
	/// names the same column.
	/// </summary>
	public class ColumnNames
	{ 
		 public const string Pain001FileId = "Pain001FileId";
		 public const string MsgId = "MsgId";
		 public const string Created = "Created";
		 public const string NbOfTxs = "NbOfTxs";
		 public const string CtrlSum = "CtrlSum";
		 public const string ValnerelClearingNo = "ValnerelClearingNo";
		 public const string XmlData = "XmlData";
	}
	#endregion	
	
	#region PropertyNames
	public class PropertyNames
	{ 
		 public const string Pain001FileId = "Pain001FileId";
		 public const string MsgId = "MsgId";
		 public const string Created = "Created";
		 public const string NbOfTxs = "NbOfTxs";
		 public const string CtrlSum = "CtrlSum";
		 public const string ValnerelClearingNo = "ValnerelClearingNo";
		 public const string XmlData = "XmlData";
	}
	#endregion	
	
	/// <summary>
	/// The dictionary indexer throws KeyNotFoundException for a name that was never registered, so
	/// the null branch applies only to a registered null delegate.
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
	
	static private int RegisterDelegateesDefault()
	{
		// Locking on the type object serializes both registration methods, and the null checks let
		// whichever runs first create the dictionary and the shared instance.
		lock (typeof(Pain001FileMetadata))
		{
			if(Pain001FileMetadata.mapDelegates == null)
			{
				Pain001FileMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
			}
			
			if (Pain001FileMetadata.meta == null)
			{
				Pain001FileMetadata.meta = new Pain001FileMetadata();
			}
            
            // Binds the builder to the shared instance and calls it at once, so the provider map
            // is built and cached before Meta() is used.
            esMetadata.MapToMeta mapMethod = new esMetadata.MapToMeta(meta.esDefault);
            // Add throws ArgumentException if the name is already present; the static initializer
            // runs this method only once.
            mapDelegates.Add("esDefault", mapMethod);
            mapMethod("esDefault");

		}
		return 0;
	}	

	private esProviderSpecificMetadata esDefault(string mapName)
	{
		// Builds the map only on the first call and stores it in m_providerMetadataMaps; later
		// calls return the stored map.
		if(!m_providerMetadataMaps.ContainsKey(mapName))
		{
			esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
			
				
			// Maps each column to a SQL Server type name; XmlData uses image for its binary data.
			meta.AddTypeMap("Pain001FileId", new esTypeMap("uniqueidentifier", "System.Guid"));			
			meta.AddTypeMap("MsgId", new esTypeMap("nvarchar", "System.String"));			
			meta.AddTypeMap("Created", new esTypeMap("datetime", "System.DateTime"));			
			meta.AddTypeMap("NbOfTxs", new esTypeMap("int", "System.Int32"));			
			meta.AddTypeMap("CtrlSum", new esTypeMap("decimal", "System.Decimal"));			
			meta.AddTypeMap("ValnerelClearingNo", new esTypeMap("nvarchar", "System.String"));			
			meta.AddTypeMap("XmlData", new esTypeMap("image", "System.Byte[]"));			
			
			
			// Source and Destination name the table that rows are read from and written to.
			meta.Source = "Pain001File";
			meta.Destination = "Pain001File";
			
			// Stored procedure names for insert, update, delete, load-all and load-by-key.
			meta.spInsert = "proc_Pain001FileInsert";				
			meta.spUpdate = "proc_Pain001FileUpdate";		
			meta.spDelete = "proc_Pain001FileDelete";
			meta.spLoadAll = "proc_Pain001FileLoadAll";
			meta.spLoadByPrimaryKey = "proc_Pain001FileLoadByPrimaryKey";
				
			m_providerMetadataMaps["esDefault"] = meta;
		}
			
		return m_providerMetadataMaps["esDefault"];
	}
	
	#endregion

	
	#region MAP SQLITE
	
	/// <summary>
	/// Same registration as the esDefault path under the name SQLITE; both share the lock, the
	/// dictionary and the instance.
	/// </summary>
	static private int RegisterDelegateSQLITE()
	{
		lock (typeof(Pain001FileMetadata))
		{
			if(Pain001FileMetadata.mapDelegates == null)
			{
				Pain001FileMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
			}
			
			if (Pain001FileMetadata.meta == null)
			{
				Pain001FileMetadata.meta = new Pain001FileMetadata();
			}
            
            esMetadata.MapToMeta mapMethod = new esMetadata.MapToMeta(meta.SQLITE);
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
			
				
			// Under SQLITE the Guid key is stored as nvarchar text while the entity property stays
			// System.Guid; the other columns use SQLite type names such as integer, numeric and
			// blob.
			meta.AddTypeMap("Pain001FileId", new esTypeMap("nvarchar", "System.String"));			
			meta.AddTypeMap("MsgId", new esTypeMap("nvarchar", "System.String"));			
			meta.AddTypeMap("Created", new esTypeMap("datetime", "System.DateTime"));			
			meta.AddTypeMap("NbOfTxs", new esTypeMap("integer", "System.Int32"));			
			meta.AddTypeMap("CtrlSum", new esTypeMap("numeric", "System.Decimal"));			
			meta.AddTypeMap("ValnerelClearingNo", new esTypeMap("nvarchar", "System.String"));			
			meta.AddTypeMap("XmlData", new esTypeMap("blob", "System.Byte[]"));			
			
			
			meta.Source = "Pain001File";
			meta.Destination = "Pain001File";
			
			meta.spInsert = "proc_Pain001FileInsert";				
			meta.spUpdate = "proc_Pain001FileUpdate";		
			meta.spDelete = "proc_Pain001FileDelete";
			meta.spLoadAll = "proc_Pain001FileLoadAll";
			meta.spLoadByPrimaryKey = "proc_Pain001FileLoadByPrimaryKey";
				
			m_providerMetadataMaps["SQLITE"] = meta;
		}
			
		return m_providerMetadataMaps["SQLITE"];
	}
	
	#endregion

	/// <summary>
	/// The shared instance returned by Meta(); it is set during static registration.
	/// </summary>
	static private Pain001FileMetadata meta;
	static protected Dictionary<string, esMetadata.MapToMeta> mapDelegates;
	/// <summary>
	/// Static initializers run in textual order, and meta and mapDelegates have no initializers, so
	/// they are not reset after registration; esDefault is registered first, then SQLITE. These int
	/// fields exist to run each registration method during type initialization.
	/// </summary>
	static private int _esDefault = Pain001FileMetadata.RegisterDelegateesDefault();
	static private int _SQLITE = Pain001FileMetadata.RegisterDelegateSQLITE();
}
}
