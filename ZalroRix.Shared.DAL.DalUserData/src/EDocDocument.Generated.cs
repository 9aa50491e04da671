/*
 * Converts an EDocDocument entity collection into a list of per-row proxy stubs for serialization,
 * and rebuilds an entity collection from such a list. It also supplies the EntitySpaces column and
 * provider metadata for the EDocDocument table. The stub's main constructor picks rows by row
 * state and then appends the collection's deleted entities. GetCollection builds its result once
 * and caches it. The metadata class keeps one shared instance, created by static initializers that
 * register a delegate for each provider map name ("esDefault", "SQLITE") and call it once, so the
 * map exists before GetProviderMetadata looks it up by name.
 */
#region Using Directives
using System;

using ZalroRix.Shared.DAL.DalShared; 

using System.Data.SqlClient;
using System.Data.Common;
#endregion	

#region Generated Class DalUserData.DocumentHandler.EDocDocument
namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Proxy Stub class for the Entity <see cref="EDocDocument"/>.
	/// Used for serialization.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType("EDocDocumentCollectionProxyStub")]
	public class EDocDocumentCollectionProxyStub
	{
		/// <summary>
		/// Internal collection set by the GetCollection() method.
		/// </summary>
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private EDocDocumentCollection _coll;

		/// <summary>
		/// acts like a native esEntityCollection, defaults to this class if not loaded.
		/// </summary>
		public System.Collections.Generic.List<EDocDocumentProxyStub> Collection = new System.Collections.Generic.List<EDocDocumentProxyStub>();
		
		/// <summary>
		/// Default ctor for serialization.
		/// </summary>
		protected EDocDocumentCollectionProxyStub()
		{
		}
		
		/// <summary>
		/// Ctor.
		/// </summary>
		/// <param name="coll">Required - the collection on which the GetCollection() method is called.</param>
		public EDocDocumentCollectionProxyStub(EntitySpaces.Core.esEntityCollection<EDocDocument> coll) : this(coll, false, false)
		{
		}
		
		/// <summary>
		/// Ctor.
		/// </summary>
		/// <param name="coll">Required - the collection on which the GetCollection() method is called.</param>
		/// <param name="dirtyRowsOnly">Optional - include dirty rows only.</param>
		public EDocDocumentCollectionProxyStub(EntitySpaces.Core.esEntityCollection<EDocDocument> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false)
		{
		}
		
		/// <summary>
		/// Ctor.
		/// </summary>
		/// <param name="proxyStubCollection">Required - the collection which will get back a real collection with GetCollection()</param>
		/// <returns></returns>
		public static implicit operator DalUserData.EDocDocumentCollection(EDocDocumentCollectionProxyStub proxyStubCollection)
		{
			// Goes through GetCollection, so converting the same stub twice returns the same
			// cached collection instance; converting a null stub throws NullReferenceException.
			return proxyStubCollection.GetCollection();
		}
		
		/// <summary>
		/// Gets the type of the EDocDocumentCollection.
		/// </summary>
		/// <returns></returns>
		public Type GetEntityType()
		{
			// Returns the entity type EDocDocument, not the collection type.
			return typeof(EDocDocument);
		}

		/// <summary>
		/// Ctor.
		/// </summary>
		/// <param name="coll">Required - the collection on which the GetCollection() method is called</param>
		/// <param name="dirtyRowsOnly">Optional - include dirty rows only.</param>
		/// <param name="dirtyColumnsOnly">Optional - include dirty columns only.</param>
		public EDocDocumentCollectionProxyStub(EntitySpaces.Core.esEntityCollection<EDocDocument> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			// This loop only sees rows still in the collection; deleted rows are picked up
			// afterwards from es.DeletedEntities.
			foreach(var entity in coll)
			{
				// Any row state not listed below is skipped by this switch. Example: one
				// Unchanged, one Added and one Modified row with dirtyRowsOnly true gives two
				// stubs; with false, three.
				switch (entity.RowState)
				{
					case EntitySpaces.Interfaces.esDataRowState.Unchanged:
						// Unchanged rows are the only rows that dirtyRowsOnly filters out.
						if (!dirtyRowsOnly)
							Collection.Add(new EDocDocumentProxyStub(entity, dirtyColumnsOnly));
						break;
					case EntitySpaces.Interfaces.esDataRowState.Added:
					case EntitySpaces.Interfaces.esDataRowState.Modified:
						// Added and Modified rows are always kept, whatever dirtyRowsOnly is.
						Collection.Add(new EDocDocumentProxyStub(entity, dirtyColumnsOnly));
						break;
				}
			}
			// Deleted entities are included whatever dirtyRowsOnly is. Without them, a receiver
			// could not replay the deletes.
			if (coll.es.DeletedEntities != null)
			{
				foreach (var entity in coll.es.DeletedEntities)
				{
					Collection.Add(new EDocDocumentProxyStub(entity, dirtyColumnsOnly));
				}
			}

		}
		
		/// <summary>
		/// Call this method to reconstitute the esEntityCollection.
		/// </summary>
		/// <returns></returns>
		public EDocDocumentCollection GetCollection()
		{
			// Built on the first call only. Stubs added to Collection after that are not reflected
			// in the returned collection.
			if (_coll == null)
			{
				_coll = new EDocDocumentCollection();

				foreach (var proxyStubEntity in Collection)
				{
					// Entities are attached in list order, so the rebuilt collection keeps the
					// stub order: live rows first, then deleted ones.
					_coll.AttachEntity(proxyStubEntity.Entity);
				
				}
			}

			return _coll;
		}
		

	}
	

}

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Encapsulates the '__esMetadata' object which maps to the EDocDocument table.
	/// </summary>
	[Serializable]
	public class EDocDocumentMetadata : EntitySpaces.Core.esMetadata, EntitySpaces.Interfaces.IMetadata
	{
		/// <summary>
		/// The single shared metadata instance. It is created by whichever Register method runs
		/// first and is returned by Meta().
		/// </summary>
		static private EDocDocumentMetadata meta;
		/// <summary>
		/// Maps a provider map name to the delegate that builds that map. It is filled only by the
		/// two Register methods during static initialization.
		/// </summary>
		static protected System.Collections.Generic.Dictionary<string, MapToMeta> mapDelegates;

		#region Protected Constructor
		
		/// <summary>
		/// Each column's ordinal, 0 to 11, follows the order of addition here. PropertyName comes
		/// from ColumnNames, which holds the same strings as the database names.
		/// </summary>
		protected EDocDocumentMetadata()
		{	
	 		m_columns = new EntitySpaces.Interfaces.esColumnMetadataCollection();

			EntitySpaces.Interfaces.esColumnMetadata c;


			// DocumentId is the only primary-key column of this table.
			c = new EntitySpaces.Interfaces.esColumnMetadata("DocumentId", 0, typeof(System.Guid), EntitySpaces.DynamicQuery.esSystemType.Guid);
			c.PropertyName = ColumnNames.DocumentId;			
			c.IsInPrimaryKey = true;
			m_columns.Add(c);
				
			c = new EntitySpaces.Interfaces.esColumnMetadata("PackageId", 1, typeof(System.Guid), EntitySpaces.DynamicQuery.esSystemType.Guid);
			c.PropertyName = ColumnNames.PackageId;			
			m_columns.Add(c);
				
			// Only AccountId, DateTimeCreation, StartDate, EndDate and DueDate are marked
			// nullable; every other column is left at the default.
			c = new EntitySpaces.Interfaces.esColumnMetadata("AccountId", 2, typeof(System.Guid), EntitySpaces.DynamicQuery.esSystemType.Guid);
			c.PropertyName = ColumnNames.AccountId;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new EntitySpaces.Interfaces.esColumnMetadata("NodeId", 3, typeof(System.Guid), EntitySpaces.DynamicQuery.esSystemType.Guid);
			c.PropertyName = ColumnNames.NodeId;			
			m_columns.Add(c);
				
			// NumericPrecision 10 is set on each Int32 column (DocumentType, Language, FileType),
			// matching the digit count of a 32-bit int.
			c = new EntitySpaces.Interfaces.esColumnMetadata("DocumentType", 4, typeof(System.Int32), EntitySpaces.DynamicQuery.esSystemType.Int32);
			c.PropertyName = ColumnNames.DocumentType;			
			c.NumericPrecision = 10;
			m_columns.Add(c);
				
			c = new EntitySpaces.Interfaces.esColumnMetadata("ReadState", 5, typeof(System.Boolean), EntitySpaces.DynamicQuery.esSystemType.Boolean);
			c.PropertyName = ColumnNames.ReadState;			
			m_columns.Add(c);
				
			c = new EntitySpaces.Interfaces.esColumnMetadata("DateTimeCreation", 6, typeof(System.DateTime), EntitySpaces.DynamicQuery.esSystemType.DateTime);
			c.PropertyName = ColumnNames.DateTimeCreation;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new EntitySpaces.Interfaces.esColumnMetadata("Language", 7, typeof(System.Int32), EntitySpaces.DynamicQuery.esSystemType.Int32);
			c.PropertyName = ColumnNames.Language;			
			c.NumericPrecision = 10;
			m_columns.Add(c);
				
			c = new EntitySpaces.Interfaces.esColumnMetadata("FileType", 8, typeof(System.Int32), EntitySpaces.DynamicQuery.esSystemType.Int32);
			c.PropertyName = ColumnNames.FileType;			
			c.NumericPrecision = 10;
			m_columns.Add(c);
				
			c = new EntitySpaces.Interfaces.esColumnMetadata("StartDate", 9, typeof(System.DateTime), EntitySpaces.DynamicQuery.esSystemType.DateTime);
			c.PropertyName = ColumnNames.StartDate;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new EntitySpaces.Interfaces.esColumnMetadata("EndDate", 10, typeof(System.DateTime), EntitySpaces.DynamicQuery.esSystemType.DateTime);
			c.PropertyName = ColumnNames.EndDate;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new EntitySpaces.Interfaces.esColumnMetadata("DueDate", 11, typeof(System.DateTime), EntitySpaces.DynamicQuery.esSystemType.DateTime);
			c.PropertyName = ColumnNames.DueDate;
			c.IsNullable = true;
			m_columns.Add(c);
				
		}
		#endregion
	
		/// <summary>
		/// Reading the static field meta triggers the static initializers at the end of the class,
		/// so both registrations have run before this returns.
		/// </summary>
		static public EDocDocumentMetadata Meta()
		{
			return meta;
		}	
		
		public Guid DataID { get { return base.m_dataID; } }
		/// <summary>
		/// Always reports multi-provider mode, which is what lets more than one provider map be
		/// registered.
		/// </summary>
		public bool MultiProviderMode { get { return true; } }

		public EntitySpaces.Interfaces.esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}

		#region ColumnNames
		/// <summary>
		/// Database column names. PropertyNames below holds identical strings, so either class
		/// yields the same key.
		/// </summary>
		public class ColumnNames
		{ 
			public const string DocumentId = "DocumentId";
			public const string PackageId = "PackageId";
			public const string AccountId = "AccountId";
			public const string NodeId = "NodeId";
			public const string DocumentType = "DocumentType";
			public const string ReadState = "ReadState";
			public const string DateTimeCreation = "DateTimeCreation";
			public const string Language = "Language";
			public const string FileType = "FileType";
			public const string StartDate = "StartDate";
			public const string EndDate = "EndDate";
			public const string DueDate = "DueDate";
		}
		#endregion	
	
		#region PropertyNames
		public class PropertyNames
		{ 
			public const string DocumentId = "DocumentId";
			public const string PackageId = "PackageId";
			public const string AccountId = "AccountId";
			public const string NodeId = "NodeId";
			public const string DocumentType = "DocumentType";
			public const string ReadState = "ReadState";
			public const string DateTimeCreation = "DateTimeCreation";
			public const string Language = "Language";
			public const string FileType = "FileType";
			public const string StartDate = "StartDate";
			public const string EndDate = "EndDate";
			public const string DueDate = "DueDate";
		}
		#endregion	
		
		public EntitySpaces.Interfaces.esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// The Dictionary indexer throws KeyNotFoundException for any name other than
			// "esDefault" or "SQLITE". The null check below only covers a null delegate stored
			// under a known key.
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);

			return null;
		}
		
		#region MAP esDefault

		/// <summary>
		/// Maps to EDocDocument
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(EDocDocumentMetadata))
			{
				// Both Register methods guard creation of the dictionary and the instance, so
				// whichever runs first creates them and the other reuses them. The lock on the
				// type serializes the two methods.
				if(EDocDocumentMetadata.mapDelegates == null)
				{
					EDocDocumentMetadata.mapDelegates = new System.Collections.Generic.Dictionary<string, MapToMeta>();
				}
				
				if (meta == null)
				{
					meta = new EDocDocumentMetadata();
				}
					
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);

				// Dictionary.Add throws ArgumentException on a duplicate key, so each Register
				// method must run only once.
				mapDelegates.Add("esDefault", mapMethod);
				// Calls the delegate immediately so the provider map is built during static
				// initialization; the returned map is discarded here.
				mapMethod("esDefault");
			}
			// The return value only exists so the method can initialize a static field, which
			// forces the call.
			return 0;
		}

		private EntitySpaces.Interfaces.esProviderSpecificMetadata esDefault(string mapName)
		{		
			// Builds the map on the first call only; later calls return the cached map.
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				EntitySpaces.Interfaces.esProviderSpecificMetadata meta = new EntitySpaces.Interfaces.esProviderSpecificMetadata();


				// Default map types are SQL Server types: uniqueidentifier, int, bit and datetime,
				// each paired with its .NET type.
				meta.AddTypeMap("DocumentId", new EntitySpaces.Interfaces.esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("PackageId", new EntitySpaces.Interfaces.esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("AccountId", new EntitySpaces.Interfaces.esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("NodeId", new EntitySpaces.Interfaces.esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("DocumentType", new EntitySpaces.Interfaces.esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("ReadState", new EntitySpaces.Interfaces.esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("DateTimeCreation", new EntitySpaces.Interfaces.esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("Language", new EntitySpaces.Interfaces.esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("FileType", new EntitySpaces.Interfaces.esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("StartDate", new EntitySpaces.Interfaces.esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("EndDate", new EntitySpaces.Interfaces.esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("DueDate", new EntitySpaces.Interfaces.esTypeMap("datetime", "System.DateTime"));			


				// The same table name is used for both reading (Source) and writing (Destination).
				meta.Source = "EDocDocument";
				meta.Destination = "EDocDocument";
				
				// These stored procedure names are used when the connection's access type is
				// stored procedures instead of dynamic SQL.
				meta.spInsert = "proc_EDocDocumentInsert";				
				meta.spUpdate = "proc_EDocDocumentUpdate";		
				meta.spDelete = "proc_EDocDocumentDelete";
				meta.spLoadAll = "proc_EDocDocumentLoadAll";
				meta.spLoadByPrimaryKey = "proc_EDocDocumentLoadByPrimaryKey";
				
			        this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];			
		}
		
		#endregion
		
		#region MAP SQLITE

		/// <summary>
		/// Maps to EDocDocument
		/// </summary>
		private static int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(EDocDocumentMetadata))
			{
				if(EDocDocumentMetadata.mapDelegates == null)
				{
					EDocDocumentMetadata.mapDelegates = new System.Collections.Generic.Dictionary<string, MapToMeta>();
				}
				
				if (meta == null)
				{
					meta = new EDocDocumentMetadata();
				}
					
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);

				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}
			return 0;
		}

		private EntitySpaces.Interfaces.esProviderSpecificMetadata SQLITE(string mapName)
		{		
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				EntitySpaces.Interfaces.esProviderSpecificMetadata meta = new EntitySpaces.Interfaces.esProviderSpecificMetadata();


				// In this map the four Guid columns are stored as nvarchar text mapped to
				// System.String, while the column metadata above still declares them as
				// System.Guid.
				meta.AddTypeMap("DocumentId", new EntitySpaces.Interfaces.esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("PackageId", new EntitySpaces.Interfaces.esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("AccountId", new EntitySpaces.Interfaces.esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("NodeId", new EntitySpaces.Interfaces.esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DocumentType", new EntitySpaces.Interfaces.esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("ReadState", new EntitySpaces.Interfaces.esTypeMap("boolean", "System.Boolean"));
				meta.AddTypeMap("DateTimeCreation", new EntitySpaces.Interfaces.esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("Language", new EntitySpaces.Interfaces.esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("FileType", new EntitySpaces.Interfaces.esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("StartDate", new EntitySpaces.Interfaces.esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("EndDate", new EntitySpaces.Interfaces.esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("DueDate", new EntitySpaces.Interfaces.esTypeMap("datetime", "System.DateTime"));			


				meta.Source = "EDocDocument";
				meta.Destination = "EDocDocument";
				
				// The procedure names are identical to those in the default map.
				meta.spInsert = "proc_EDocDocumentInsert";				
				meta.spUpdate = "proc_EDocDocumentUpdate";		
				meta.spDelete = "proc_EDocDocumentDelete";
				meta.spLoadAll = "proc_EDocDocumentLoadAll";
				meta.spLoadByPrimaryKey = "proc_EDocDocumentLoadByPrimaryKey";
				
			        // Stored under "SQLITE" so GetProviderMetadata("SQLITE") gets this map, not
			        // the default one.
			        this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];			
		}
		
		#endregion
		
		/// <summary>
		/// Static field initializers run in textual order: esDefault registers first and creates
		/// meta, then SQLITE finds meta already set and adds its own map to the same instance.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
		static private int _SQLITE = RegisterDelegateSQLITE();
	}
}
#endregion
