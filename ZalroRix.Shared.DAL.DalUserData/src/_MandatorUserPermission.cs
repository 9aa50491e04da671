/*
 * Wraps MandatorUserPermission entities so they can travel through XML or binary serialization and
 * be rebuilt, and describes the table's columns and per-provider mapping. A single stub exposes
 * the entity's three Int32 columns, its row state as a string, its modified-column list and its
 * extra columns as public properties; setting esRowState on the receiving side replays that state
 * onto a fresh entity. The collection stub turns an entity collection into a list of single stubs
 * and later attaches their entities to one new, cached collection. The metadata class is a
 * singleton built during static initialization, which also registers the "esDefault" and "SQLITE"
 * provider maps naming the table, type maps and stored procedures.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Xml.Serialization.XmlType(TypeName = "MandatorUserPermissionProxyStub")]
	public class MandatorUserPermissionProxyStub
	{
		/// <summary>
		/// Typed view of the wrapped row; theEntity refers to the same object through its esEntity
		/// base.
		/// </summary>
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[System.CLSCompliant(false)]
		public MandatorUserPermission entity;

		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[System.CLSCompliant(false)]
		protected esEntity theEntity;

		/// <summary>
		/// Stays false unless a constructor sets it, so a stub created by a serializer through the
		/// parameterless constructor includes every column of a non-deleted row.
		/// </summary>
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		protected bool dirtyColumnsOnly;

		public MandatorUserPermissionProxyStub()
		{
			// Both fields point at the same entity; theEntity is the esEntity view used for
			// row-state handling.
			this.theEntity = this.entity = new MandatorUserPermission();
		}

		public MandatorUserPermissionProxyStub(MandatorUserPermission obj)
		{
			// A null obj is allowed here; the Entity getter later creates an empty entity on first
			// access.
			this.theEntity = this.entity = obj;
		}

		public MandatorUserPermissionProxyStub(MandatorUserPermission obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}

		/// <summary>
		/// Throws NullReferenceException when the stub itself is null.
		/// </summary>
		public static implicit operator MandatorUserPermission(MandatorUserPermissionProxyStub entity)
		{
			// Goes through Entity, so a stub with no entity converts to a new empty
			// MandatorUserPermission rather than null.
			return entity.Entity;
		}

		public System.Type GetEntityType()
		{
			return typeof(MandatorUserPermission);
		}

        public System.Nullable<System.Int32> MandatorId
        {
			get	
			{ 
				// A deleted row no longer exposes current values, so the getter reports the value
				// the row was loaded with.
				if(this.Entity.es.IsDeleted)
					return (System.Nullable<System.Int32>)this.Entity.GetOriginalColumnValue("MandatorId");
				else
					return this.Entity.MandatorId; 
			}
			
			set	
			{ 
				// The entity's setter raises change notifications only when the stored value
				// actually differs.
				this.Entity.MandatorId = value;
			}
		}
		
        public System.Nullable<System.Int32> UserId
        {
			get	
			{ 
				if(this.Entity.es.IsDeleted)
					return (System.Nullable<System.Int32>)this.Entity.GetOriginalColumnValue("UserId");
				else
					return this.Entity.UserId; 
			}
			
			set	
			{ 
				this.Entity.UserId = value;
			}
		}
		
        public System.Nullable<System.Int32> PermissionEnum
        {
			get	
			{ 
				if(this.Entity.es.IsDeleted)
					return (System.Nullable<System.Int32>)this.Entity.GetOriginalColumnValue("PermissionEnum");
				else
					return this.Entity.PermissionEnum; 
			}
			
			set	
			{ 
				this.Entity.PermissionEnum = value;
			}
		}
		

		/// <summary>
		/// Row state travels as its enum name; setting it replays that state on the wrapped entity.
		/// </summary>
		public string esRowState
		{
			get
			{
				// Yields names such as "Added" or "Modified"; the setter accepts the same names.
				return this.TheRowState;
			}
			set
			{
				this.TheRowState = value;
			}
		}

		public System.Collections.Generic.List<string> ModifiedColumns
		{
			get
			{
				// Returns the entity's own list, so callers that change it change the entity's
				// tracked columns.
				return this.Entity.es.ModifiedColumns;
			}
			set
			{
				// Appends to the entity's list rather than replacing it, so columns already marked
				// as modified stay marked.
				this.Entity.es.ModifiedColumns.AddRange(value);
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public System.Collections.Generic.Dictionary<string, object> esExtraColumns
		{
			get
			{ 
				// Marked XmlIgnore because XML carries these values through _x_ExtraColumns
				// instead.
				return this.Entity.GetExtraColumns();
			}
			set
			{
				this.Entity.SetExtraColumns(value);
			}
		}
   		
   		/// <summary>
   		/// Extra columns are flattened to DictionaryEntry items because XmlSerializer cannot handle
   		/// a Dictionary.
   		/// </summary>
   		[System.Xml.Serialization.XmlArray("_x_ExtraColumns")]
		[System.Xml.Serialization.XmlArrayItem("_x_ExtraColumns", Type = typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns 
		{ 
			get
			{
				System.Collections.Generic.Dictionary<string, object> extraColumns = this.Entity.GetExtraColumns();
				// The array is sized to the dictionary's count and filled in enumeration order,
				// with i as the write position.
				System.Collections.DictionaryEntry[] array = new System.Collections.DictionaryEntry[extraColumns.Count];
				int i = 0;
				foreach (System.Collections.Generic.KeyValuePair<string, object> item in extraColumns)
				{
					System.Collections.DictionaryEntry d = new System.Collections.DictionaryEntry();
			        d.Key = item.Key;
			        d.Value = item.Value;
			        array[i] = d;
			        i++;	
				}
				return array;
			}
			set
			{
				System.Collections.Generic.Dictionary<string, object> extraColumns = new System.Collections.Generic.Dictionary<string, object>();
				// A null array throws NullReferenceException, a non-string key throws
				// InvalidCastException, and a repeated key makes Dictionary.Add throw
				// ArgumentException.
				for (int i = 0; i < value.Length; i++)
			    {
					// Each value is stored as it was read.
					extraColumns.Add((string)value[i].Key, value[i].Value);
			    }
				// The whole set of extra columns is replaced by the rebuilt dictionary.
				this.Entity.SetExtraColumns(extraColumns);
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public MandatorUserPermission Entity
		{
			get
			{
				// Lazily creates an empty entity, so a stub built without one still has something
				// to deserialize into.
				if (this.entity == null)
				{
					this.theEntity = this.entity = new MandatorUserPermission();
				}
				return this.entity;
			}
			
			set
			{ 
				// Both fields are replaced, so row state and column filtering use the new entity.
				this.theEntity = this.entity = value;
			}
		}
		
		/// <summary>
		/// Reads theEntity directly, without the lazy creation that Entity performs.
		/// </summary>
		protected string TheRowState
		{
			get
			{
				return this.theEntity.es.RowState.ToString();			
			}
			set
			{
				if (value == "Unchanged")
				{
					// Every branch first calls AcceptChanges so the row starts from a clean
					// baseline before its target state is applied; an unrecognized string changes
					// nothing.
					this.theEntity.AcceptChanges();
				}
				else if (value == "Added")
				{
					this.theEntity.AcceptChanges();
					this.theEntity.es.RowState = esDataRowState.Added;
				}
				else if (value == "Modified")
				{
					// The names are copied before AcceptChanges and re-added afterwards; if
					// ModifiedColumns was set before esRowState during deserialization, those
					// columns stay marked.
					List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
					this.theEntity.AcceptChanges();
					this.theEntity.es.RowState = esDataRowState.Modified;
					this.theEntity.es.ModifiedColumns.AddRange(modified);
				}
				else if (value == "Deleted")
				{
					this.theEntity.AcceptChanges();
                    // MarkAsDeleted comes after AcceptChanges so the values already set become the
                    // original values reported for a deleted row.
                    this.theEntity.MarkAsDeleted();
				}
			}
		}

		/// <summary>
		/// When dirtyColumnsOnly is set, only columns modified on this row qualify; otherwise every
		/// column qualifies unless the row is deleted.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			// Example: with dirtyColumnsOnly set and ModifiedColumns holding only "UserId",
			// "UserId" yields true and "MandatorId" yields false; with the flag clear, a deleted
			// row yields false for every column.
			bool include = false;

			if(this.dirtyColumnsOnly)
			{
				if(this.theEntity.es.ModifiedColumns != null &&
					this.theEntity.es.ModifiedColumns.Contains(columnName))
				{
					include = true;
				}
			}
			else
			{
				if(!this.theEntity.es.IsDeleted)
				{
					include = true;
				}
			}
			return include;
		}
	}
	
	/// <summary>
	/// Serializable form of a MandatorUserPermission collection, including its deleted rows.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(TypeName = "MandatorUserPermissionCollectionProxyStub")]
	public class MandatorUserPermissionCollectionProxyStub
	{
		
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private MandatorUserPermissionCollection _coll;

		/// <summary>
		/// Holds the active rows first, in the source collection's order, followed by the deleted
		/// rows.
		/// </summary>
		public System.Collections.Generic.List<MandatorUserPermissionProxyStub> Collection = new System.Collections.Generic.List<MandatorUserPermissionProxyStub>();
		
		/// <summary>
		/// Parameterless constructor for the serializers.
		/// </summary>
		protected MandatorUserPermissionCollectionProxyStub()
		{
		}
		
		/// <summary>
		/// Both flags default to false: every Added, Modified and Unchanged row is kept with all
		/// its columns.
		/// </summary>
		public MandatorUserPermissionCollectionProxyStub(esEntityCollection<MandatorUserPermission> coll)
			: this(coll, false, false)
		{
		}
		
		public MandatorUserPermissionCollectionProxyStub(esEntityCollection<MandatorUserPermission> coll, bool dirtyRowsOnly)
			: this(coll, dirtyRowsOnly, false)
		{
		}

		public static implicit operator MandatorUserPermissionCollection(MandatorUserPermissionCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}

		public System.Type GetEntityType()
		{
			return typeof(MandatorUserPermission);
		}

		public MandatorUserPermissionCollectionProxyStub(esEntityCollection<MandatorUserPermission> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			// Example: a collection with one Added row, one Unchanged row and one deleted row
			// gives three stubs, or two when dirtyRowsOnly is true.
			foreach (MandatorUserPermission entity in coll)
			{
				// Rows in any state other than Added, Modified or Unchanged are skipped here;
				// deleted rows are taken from DeletedEntities below.
				switch (entity.RowState)
				{
					case esDataRowState.Added:
					case esDataRowState.Modified:
						this.Collection.Add(new MandatorUserPermissionProxyStub(entity, dirtyColumnsOnly));
						break;
						
					case esDataRowState.Unchanged:
				        // With dirtyRowsOnly set, unchanged rows are left out, so only rows
				        // needing a save are sent.
				        if (!dirtyRowsOnly)
				        {
						    this.Collection.Add(new MandatorUserPermissionProxyStub(entity, dirtyColumnsOnly));
				        }
						break;
				}
			}

			// DeletedEntities can be null, so it is checked before being enumerated.
			if(coll.es.DeletedEntities != null)
			{
				foreach (MandatorUserPermission entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new MandatorUserPermissionProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}
		
		/// <summary>
		/// Builds the collection once and caches it; stubs added to Collection afterward are not
		/// attached.
		/// </summary>
		public MandatorUserPermissionCollection GetCollection()
		{
			// Built only on the first call per instance; later calls, and the implicit conversion,
			// return the same object.
			if (this._coll == null)
			{
				this._coll = new MandatorUserPermissionCollection();
				
				foreach (MandatorUserPermissionProxyStub entity in this.Collection)
				{
					// Entity supplies an empty entity for any stub that has none, so every stub in
					// the list contributes a row.
					this._coll.AttachEntity(entity.Entity);
				}	
			}	
			return this._coll;
		}
	}
	#region Serializable Proxy Stubs
	#endregion //Serializable Proxy Stubs
}
namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class MandatorUserPermissionMetadata : esMetadata, IMetadata
	{
		#region Class ColumnNames
		/// <summary>
		/// Column and property names are identical strings; the entity base uses ColumnNames as the
		/// keys for reading and writing values.
		/// </summary>
		public class ColumnNames
		{ 
		    public const string MandatorId = "MandatorId";
		    public const string UserId = "UserId";
		    public const string PermissionEnum = "PermissionEnum";
		}
		#endregion //ColumnNames
		#region Class PropertyNames
		public class PropertyNames
		{ 
		    public const string MandatorId = "MandatorId";
		    public const string UserId = "UserId";
		    public const string PermissionEnum = "PermissionEnum";
		}
		#endregion //PropertyNames

		#region Singleton
		/// <summary>
		/// Neither static field has an initializer; the registration methods create both when they
		/// find null, so declaration order cannot overwrite them.
		/// </summary>
		private static MandatorUserPermissionMetadata meta;
		protected static Dictionary<string, MapToMeta> mapDelegates;
		#endregion //Singleton

		#region Constructor
		protected MandatorUserPermissionMetadata()
		{
			// Each column's ordinal (0, 1, 2) matches the order in which it is added.
			m_columns = new esColumnMetadataCollection();

			esColumnMetadata c;

            c = new esColumnMetadata(ColumnNames.MandatorId, 0, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = PropertyNames.MandatorId;
			// All three columns form the key, so a single mandator and user pair can hold several
			// rows that differ only in PermissionEnum.
			c.IsInPrimaryKey = true;
            // 10 is the number of digits in Int32.MaxValue, 2147483647.
            c.NumericPrecision = 10;
			m_columns.Add(c);

            c = new esColumnMetadata(ColumnNames.UserId, 1, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = PropertyNames.UserId;
			c.IsInPrimaryKey = true;
            c.NumericPrecision = 10;
			m_columns.Add(c);

            c = new esColumnMetadata(ColumnNames.PermissionEnum, 2, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = PropertyNames.PermissionEnum;
			c.IsInPrimaryKey = true;
            c.NumericPrecision = 10;
			m_columns.Add(c);
		}
		#endregion //Constructor

		#region Meta
		public static MandatorUserPermissionMetadata Meta()
		{
            return meta;
		}
		#endregion //Meta

		#region Data
		public Guid DataID
		{
			get { return base.m_dataID; }
		}

		public bool MultiProviderMode
		{
			// Returning true means provider-specific metadata is looked up by map name through
			// GetProviderMetadata.
			get { return true; }
		}

		public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}
		#endregion //Data

		#region MetadataProvider
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// The indexer throws KeyNotFoundException for a name that was never registered; the
			// null check only matters if a null delegate was stored.
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}
		#endregion //MetadataProvider

		#region DataStructureName
		static private int RegisterDelegateesDefault()
		{
			// Locking on the type serializes the two registration methods, so only one of them can
			// create meta or mapDelegates.
			lock (typeof(MandatorUserPermissionMetadata))
			{
				if(MandatorUserPermissionMetadata.mapDelegates == null)
				{
					MandatorUserPermissionMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}

				if (MandatorUserPermissionMetadata.meta == null)
				{
					MandatorUserPermissionMetadata.meta = new MandatorUserPermissionMetadata();
				}

				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				// Dictionary.Add throws if "esDefault" is already present, so this must run only
				// once; the static initializer below ensures that.
				mapDelegates.Add("esDefault", mapMethod);
				// Invoking the delegate immediately builds and caches the map during class
				// initialization rather than on first lookup.
				mapMethod("esDefault");
			}
			return 0;
		}
		
		private esProviderSpecificMetadata esDefault(string mapName)
		{			
			// The check uses mapName but the map is stored under "esDefault"; these agree because
			// this delegate is registered and called only under that name.
			if(!this.m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
			
				// Each entry pairs the database type name with the CLR type for that column.
				meta.AddTypeMap("MandatorId", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("UserId", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("PermissionEnum", new esTypeMap("int", "System.Int32"));			
				// Names the table used both for reading rows and for writing them back.
				meta.Source = "MandatorUserPermission";
				meta.Destination = "MandatorUserPermission";
				
				// These procedures are used when the connection uses stored-procedure access; the
				// entity's LoadByPrimaryKeyStoredProcedure reads spLoadByPrimaryKey.
				meta.spInsert = "proc_MandatorUserPermissionInsert";				
				meta.spUpdate = "proc_MandatorUserPermissionUpdate";		
				meta.spDelete = "proc_MandatorUserPermissionDelete";
				meta.spLoadAll = "proc_MandatorUserPermissionLoadAll";
				meta.spLoadByPrimaryKey = "proc_MandatorUserPermissionLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}
			
			return this.m_providerMetadataMaps["esDefault"];
		}
	
		static private int RegisterDelegateSQLITE()
		{
			lock (typeof(MandatorUserPermissionMetadata))
			{
				if(MandatorUserPermissionMetadata.mapDelegates == null)
				{
					MandatorUserPermissionMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}

				if (MandatorUserPermissionMetadata.meta == null)
				{
					MandatorUserPermissionMetadata.meta = new MandatorUserPermissionMetadata();
				}

				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}
			return 0;
		}	

		private esProviderSpecificMetadata SQLITE(string mapName)
		{			
			if(!this.m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
			
				// Same structure as esDefault, with the database type name "integer" for every
				// column.
				meta.AddTypeMap("MandatorId", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("UserId", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("PermissionEnum", new esTypeMap("integer", "System.Int32"));			
				meta.Source = "MandatorUserPermission";
				meta.Destination = "MandatorUserPermission";
				
				meta.spInsert = "proc_MandatorUserPermissionInsert";				
				meta.spUpdate = "proc_MandatorUserPermissionUpdate";		
				meta.spDelete = "proc_MandatorUserPermissionDelete";
				meta.spLoadAll = "proc_MandatorUserPermissionLoadAll";
				meta.spLoadByPrimaryKey = "proc_MandatorUserPermissionLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}
			
			return this.m_providerMetadataMaps["SQLITE"];
		}
        /// <summary>
        /// Static initializers run in textual order, so the esDefault registration creates meta and
        /// mapDelegates before SQLITE is registered; the returned 0 is stored only so that each
        /// call runs.
        /// </summary>
        static private int _esDefault = RegisterDelegateesDefault();
		static private int _SQLITE = RegisterDelegateSQLITE();
		#endregion
	}
}
