/*
 * Describes the VWPaymentList view to EntitySpaces: its six columns, their .NET types, and
 * per-provider database type maps, source and destination names and stored procedure names. Static
 * field initializers run the two Register methods in textual order. The first creates the shared
 * delegate dictionary and the single instance, whose constructor fills the column collection. Each
 * Register method adds its provider delegate and calls it once, so that provider's map is built
 * and cached before use. Callers reach the instance through Meta() and fetch a map by name through
 * GetProviderMetadata, which calls the registered delegate and returns the cached map.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class VWPaymentListMetadata : esMetadata, IMetadata
	{
		#region MapDelegates

		/// <summary>
		/// The single instance that Meta() returns and that both delegates are bound to; whichever
		/// Register method runs first creates it.
		/// </summary>
		private static VWPaymentListMetadata meta;
		/// <summary>
		/// Maps a provider name to its builder delegate; static initialization fills it with the
		/// keys "SQLITE" and "esDefault".
		/// </summary>
		protected static Dictionary<string, MapToMeta> mapDelegates;
	
		/// <summary>
		/// Runs once, through the _SQLITE initializer. Dictionary.Add throws ArgumentException on a
		/// duplicate key, so a second call would fail. The immediate delegate call stores the
		/// SQLite map in m_providerMetadataMaps.
		/// </summary>
		private static int RegisterDelegateSQLITE()
		{
			lock (typeof(VWPaymentListMetadata))
			{
				if(VWPaymentListMetadata.mapDelegates == null)
				{
					VWPaymentListMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (VWPaymentListMetadata.meta == null)
				{
					VWPaymentListMetadata.meta = new VWPaymentListMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}

			return 0;
		}	

		/// <summary>
		/// Builds the SQLite map on the first call and stores it under "SQLITE"; later calls return
		/// that stored entry. Here PaymentListId maps to nvarchar/System.String and Count to
		/// integer, unlike the esDefault map.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
				
					meta.AddTypeMap("PaymentListId", new esTypeMap("nvarchar", "System.String"));
					meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));
					meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
					meta.AddTypeMap("Count", new esTypeMap("integer", "System.Int32"));
					meta.AddTypeMap("Amount", new esTypeMap("numeric", "System.Decimal"));
					meta.AddTypeMap("MandatorId", new esTypeMap("integer", "System.Int32"));			
				
				
				
				// Reads and writes both target the same view name.
				meta.Source = "VWPaymentList";
				meta.Destination = "VWPaymentList";
				
				meta.spInsert = "proc_VWPaymentListInsert";				
				meta.spUpdate = "proc_VWPaymentListUpdate";		
				meta.spDelete = "proc_VWPaymentListDelete";
				meta.spLoadAll = "proc_VWPaymentListLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWPaymentListLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}
		
		#endregion
		
		/// <summary>
		/// Static initializers run before this static field is first read, so the returned instance
		/// already exists and both maps are registered.
		/// </summary>
		static public VWPaymentListMetadata Meta()
		{
			return meta;
		}	
		

		public Guid DataID
		{
			get { return base.m_dataID; }
		}

		/// <summary>
		/// Always true; maps are chosen per provider name through GetProviderMetadata.
		/// </summary>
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
		/// These strings also key the type maps added in SQLITE and esDefault, so renaming a column
		/// means changing both places.
		/// </summary>
		public class ColumnNames
		{ 
			
			public const string PaymentListId = "PaymentListId";
			public const string Name = "Name";
			public const string Description = "Description";
			public const string Count = "Count";
			public const string Amount = "Amount";
			public const string MandatorId = "MandatorId";
		}
		#endregion
	
		#region PropertyNames
		
		/// <summary>
		/// Same strings as ColumnNames; the constructor assigns them to each column's PropertyName.
		/// </summary>
		public class PropertyNames
		{ 
		
			public const string PaymentListId = "PaymentListId";
			public const string Name = "Name";
			public const string Description = "Description";
			public const string Count = "Count";
			public const string Amount = "Amount";
			public const string MandatorId = "MandatorId";
		}
		#endregion
		
		/// <summary>
		/// Looks up the delegate by name and calls it, which returns the cached map. Any name other
		/// than "SQLITE" or "esDefault" throws KeyNotFoundException from the indexer before the
		/// null check is reached.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapDelegate = mapDelegates[mapName];

			if (mapDelegate != null)
			{
				return mapDelegate(mapName);
			}
			else
			{
				return null;
			}
		}
	
		#region MapDelegates
		
		
		/// <summary>
		/// Runs after RegisterDelegateSQLITE, so meta already exists and both delegates bind to the
		/// same instance.
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
			lock (typeof(VWPaymentListMetadata))
			{
				if(VWPaymentListMetadata.mapDelegates == null)
				{
					VWPaymentListMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (VWPaymentListMetadata.meta == null)
				{
					VWPaymentListMetadata.meta = new VWPaymentListMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}	

		/// <summary>
		/// Default map: PaymentListId is uniqueidentifier/System.Guid, Count and MandatorId are
		/// int, and Amount is decimal. Source, destination and procedure names match the SQLite
		/// map.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
				
					meta.AddTypeMap("PaymentListId", new esTypeMap("uniqueidentifier", "System.Guid"));
					meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));
					meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
					meta.AddTypeMap("Count", new esTypeMap("int", "System.Int32"));
					meta.AddTypeMap("Amount", new esTypeMap("decimal", "System.Decimal"));
					meta.AddTypeMap("MandatorId", new esTypeMap("int", "System.Int32"));			
				
				
				
				meta.Source = "VWPaymentList";
				meta.Destination = "VWPaymentList";
				
				meta.spInsert = "proc_VWPaymentListInsert";				
				meta.spUpdate = "proc_VWPaymentListUpdate";		
				meta.spDelete = "proc_VWPaymentListDelete";
				meta.spLoadAll = "proc_VWPaymentListLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWPaymentListLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}
		
		#endregion
		
		/// <summary>
		/// These fields exist to run the registration methods during type initialization, in
		/// textual order: SQLITE first, then esDefault.
		/// </summary>
		static private int _SQLITE = RegisterDelegateSQLITE();

		static private int _esDefault = RegisterDelegateesDefault();
		
		/// <summary>
		/// Protected, so only this class and subclasses can create an instance. Ordinals 0 to 5
		/// follow the view's column order. PaymentListId, Name and MandatorId are not marked
		/// nullable.
		/// </summary>
		protected VWPaymentListMetadata()
		{
			
			
			m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;
			
			c = new esColumnMetadata(VWPaymentListMetadata.ColumnNames.PaymentListId, 0, typeof(System.Guid), esSystemType.Guid);	
			c.PropertyName = VWPaymentListMetadata.PropertyNames.PaymentListId;
			m_columns.Add(c);
			
			c = new esColumnMetadata(VWPaymentListMetadata.ColumnNames.Name, 1, typeof(System.String), esSystemType.String);	
			c.PropertyName = VWPaymentListMetadata.PropertyNames.Name;
			c.CharacterMaxLength = 50;
			m_columns.Add(c);
			
			c = new esColumnMetadata(VWPaymentListMetadata.ColumnNames.Description, 2, typeof(System.String), esSystemType.String);	
			c.PropertyName = VWPaymentListMetadata.PropertyNames.Description;
			c.CharacterMaxLength = 250;
			c.IsNullable = true;
			m_columns.Add(c);
			
			c = new esColumnMetadata(VWPaymentListMetadata.ColumnNames.Count, 3, typeof(System.Int32), esSystemType.Int32);	
			c.PropertyName = VWPaymentListMetadata.PropertyNames.Count;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);
			
			c = new esColumnMetadata(VWPaymentListMetadata.ColumnNames.Amount, 4, typeof(System.Decimal), esSystemType.Decimal);	
			c.PropertyName = VWPaymentListMetadata.PropertyNames.Amount;
			// Precision 38 with scale 2 leaves 36 digits before the decimal point and two after,
			// as in 1234.56.
			c.NumericPrecision = 38;
			c.NumericScale = 2;
			c.IsNullable = true;
			m_columns.Add(c);
			
			c = new esColumnMetadata(VWPaymentListMetadata.ColumnNames.MandatorId, 5, typeof(System.Int32), esSystemType.Int32);	
			c.PropertyName = VWPaymentListMetadata.PropertyNames.MandatorId;
			c.NumericPrecision = 10;
			m_columns.Add(c);
		}
		
	}
}
