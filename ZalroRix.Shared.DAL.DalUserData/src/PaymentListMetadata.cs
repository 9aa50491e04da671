/*
 * Describes the PaymentList table to EntitySpaces: its seven columns, their .NET types, sizes and
 * key, plus one provider-specific map per database mapping. Static initialization creates a single
 * shared instance and registers two map builders, "SQLITE" and "esDefault", in a static delegate
 * dictionary, each called once right away so its map is cached on that instance. Callers get the
 * instance through Meta() and ask GetProviderMetadata for a map by name. The two maps differ only
 * in database type names, most notably the key type.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;


namespace ZalroRix.Shared.DAL.DalUserData
{

	[Serializable]
	public partial class PaymentListMetadata : esMetadata, IMetadata
	{

	#region MapDelegates

		/// <summary>
		/// Shared instance created by whichever registration runs first; both builders are bound to
		/// it, so their cached maps live on this one object.
		/// </summary>
		private static PaymentListMetadata meta;
		
		/// <summary>
		/// Map name to builder; both registrations add to it, and Add would throw if a name were
		/// registered twice.
		/// </summary>
		protected static Dictionary<string, MapToMeta> mapDelegates;
		/// <summary>
		/// Static initializers run in source order, so this runs before _esDefault, while meta and
		/// mapDelegates are still null; the lock and null checks create them here.
		/// </summary>
		private static int _SQLITE = RegisterDelegateSQLITE();

		#region SQLITE
		static private int RegisterDelegateSQLITE()
		{
			lock (typeof(PaymentListMetadata))
			{
				if (mapDelegates == null)
				{
					mapDelegates = new Dictionary<string, MapToMeta>();
				}
		
				if (meta == null)
				{
					meta = new PaymentListMetadata();
				}

				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				// Calling the builder immediately fills the "SQLITE" cache during type
				// initialization rather than on first lookup.
				mapMethod("SQLITE");
			}
			return 0;
		}
	
		/// <summary>
		/// Builds the map on the first call and stores it under the literal key "SQLITE", so later
		/// calls with "SQLITE" return the cached object.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

				
				// Here the key is stored as nvarchar/String, while esDefault and the column
				// metadata use Guid.
				meta.AddTypeMap("PaymentListId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DtaAbsId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DtaAufId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Flag", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("MandatorId", new esTypeMap("integer", "System.Int32"));
								
				meta.Source = "PaymentList";
				meta.Destination = "PaymentList";
				
				// Names of the stored procedures used for insert, update, delete, load-all and
				// load-by-key.
				meta.spInsert = "proc_PaymentListInsert";				
				meta.spUpdate = "proc_PaymentListUpdate";		
				meta.spDelete = "proc_PaymentListDelete";
				meta.spLoadAll = "proc_PaymentListLoadAll";
				meta.spLoadByPrimaryKey = "proc_PaymentListLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}
		#endregion
		
		static private int RegisterDelegateesDefault()
		{
			lock (typeof(PaymentListMetadata))
			{
				if (PaymentListMetadata.mapDelegates == null)
				{
					PaymentListMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
		
				if (meta == null)
				{
					meta = new PaymentListMetadata();
				}

				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}

		/// <summary>
		/// Same pattern as SQLITE, cached under "esDefault", with uniqueidentifier for the key and
		/// int rather than integer for the numeric columns.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

				
				meta.AddTypeMap("PaymentListId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DtaAbsId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DtaAufId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Flag", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("MandatorId", new esTypeMap("int", "System.Int32"));
								
				meta.Source = "PaymentList";
				meta.Destination = "PaymentList";
				
				meta.spInsert = "proc_PaymentListInsert";				
				meta.spUpdate = "proc_PaymentListUpdate";		
				meta.spDelete = "proc_PaymentListDelete";
				meta.spLoadAll = "proc_PaymentListLoadAll";
				meta.spLoadByPrimaryKey = "proc_PaymentListLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}	

		/// <summary>
		/// Declared last, so it runs after _SQLITE and reuses the meta and dictionary that call
		/// created.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
	#endregion

		/// <summary>
		/// Ordinals 0 to 6 give the column positions; only PaymentListId is marked as primary key.
		/// </summary>
		protected PaymentListMetadata()
		{
			m_columns = new esColumnMetadataCollection();
			esColumnMetadata column;

			column = new esColumnMetadata(ColumnNames.PaymentListId, 0, typeof(Guid), esSystemType.Guid);
			column.PropertyName = PropertyNames.PaymentListId;
			column.IsInPrimaryKey = true;
			m_columns.Add(column);

			column = new esColumnMetadata(ColumnNames.Name, 1, typeof(string), esSystemType.String);
			column.PropertyName = PropertyNames.Name;
			// Length limits: Name 50, Description 250, and 5 each for DtaAbsId and DtaAufId.
			column.CharacterMaxLength = 50;
			m_columns.Add(column);

			column = new esColumnMetadata(ColumnNames.Description, 2, typeof(string), esSystemType.String);
			column.PropertyName = PropertyNames.Description;
			column.CharacterMaxLength = 250;
			// Description, DtaAbsId, DtaAufId and Flag are marked nullable; Name and MandatorId
			// are not marked.
			column.IsNullable = true;
			m_columns.Add(column);

			column = new esColumnMetadata(ColumnNames.DtaAbsId, 3, typeof(string), esSystemType.String);
			column.PropertyName = PropertyNames.DtaAbsId;
			column.CharacterMaxLength = 5;
			column.IsNullable = true;
			m_columns.Add(column);

			column = new esColumnMetadata(ColumnNames.DtaAufId, 4, typeof(string), esSystemType.String);
			column.PropertyName = PropertyNames.DtaAufId;
			column.CharacterMaxLength = 5;
			column.IsNullable = true;
			m_columns.Add(column);

			column = new esColumnMetadata(ColumnNames.Flag, 5, typeof(int), esSystemType.Int32);
			column.PropertyName = PropertyNames.Flag;
			column.NumericPrecision = 10;
			column.IsNullable = true;
			m_columns.Add(column);

			column = new esColumnMetadata(ColumnNames.MandatorId, 6, typeof(int), esSystemType.Int32);
			column.PropertyName = PropertyNames.MandatorId;
			column.NumericPrecision = 10;
			m_columns.Add(column);
		}

		/// <summary>
		/// Returns the instance built during static initialization; it is set before any caller can
		/// reach this method.
		/// </summary>
		static public PaymentListMetadata Meta()
		{
			return meta;
		}	

		public Guid DataID
		{
			get { return base.m_dataID; }
		}

		public bool MultiProviderMode
		{
			// Always true, so lookups go by map name through GetProviderMetadata.
			get { return true; }
		}

		public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}
	
		#region ColumnNames
		/// <summary>
		/// Database column names; they match PropertyNames entry for entry.
		/// </summary>
		public class ColumnNames
		{ 
            public const string PaymentListId = "PaymentListId";
            public const string Name = "Name";
            public const string Description = "Description";
            public const string DtaAbsId = "DtaAbsId";
            public const string DtaAufId = "DtaAufId";
            public const string Flag = "Flag";
            public const string MandatorId = "MandatorId";
		}
		#endregion	
	
		#region PropertyNames
		public class PropertyNames
		{ 
            public const string PaymentListId = "PaymentListId";
            public const string Name = "Name";
            public const string Description = "Description";
            public const string DtaAbsId = "DtaAbsId";
            public const string DtaAufId = "DtaAufId";
            public const string Flag = "Flag";
            public const string MandatorId = "MandatorId";
		}
		#endregion	
		
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// The dictionary indexer throws KeyNotFoundException for an unknown name such as
			// "SqlServer", so only "SQLITE" and "esDefault" return a map.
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
