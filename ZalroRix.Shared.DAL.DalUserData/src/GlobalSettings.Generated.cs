/*
 * Describes the GlobalSettings table to the EntitySpaces framework and lets its rows be queried
 * and serialized. esGlobalSettingsQuery hands out typed query items for the four columns, each
 * naming its column through GlobalSettingsMetadata.ColumnNames. GlobalSettingsProxyStub wraps one
 * GlobalSettings entity so XmlSerializer can write and read its columns, row state and extra
 * columns. GlobalSettingsCollectionProxyStub does the same for a whole collection, picking rows by
 * their state. GlobalSettingsMetadata is built during static initialization, which registers an
 * esDefault and a SQLITE provider map in a shared delegate dictionary that GetProviderMetadata
 * later looks up by name.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Xml.Serialization;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Encapsulates the 'GlobalSettings' table
	/// </summary>

	[Serializable]
	abstract public class esGlobalSettingsQuery : esDynamicQuery
	{
		/// <summary>
		/// Returns the one metadata instance created by whichever provider registration runs first
		/// in GlobalSettingsMetadata's static initialization.
		/// </summary>
		override protected IMetadata Meta
		{
			get { return GlobalSettingsMetadata.Meta(); }
		}
		
		public esQueryItem Dsn
		{
			// Each access builds a new query item bound to this query; the name passed is the
			// database column name DSN, not the property name Dsn.
			get { return new esQueryItem(this, GlobalSettingsMetadata.ColumnNames.Dsn, esSystemType.Int32); }
		} 
		
		public esQueryItem Section
		{
			get { return new esQueryItem(this, GlobalSettingsMetadata.ColumnNames.Section, esSystemType.String); }
		} 
		
		public esQueryItem Key
		{
			get { return new esQueryItem(this, GlobalSettingsMetadata.ColumnNames.Key, esSystemType.String); }
		} 
		
		public esQueryItem Value
		{
			get { return new esQueryItem(this, GlobalSettingsMetadata.ColumnNames.Value, esSystemType.String); }
		} 
		
	}
	
	/// <summary>
	/// Serialization wrapper for one GlobalSettings entity; every assignment sets entity and
	/// theEntity together so they point at the same object, and dirtyColumnsOnly decides whether
	/// getters return only modified columns.
	/// </summary>
	[Serializable]
	[XmlType("GlobalSettingsProxyStub")]
	public class GlobalSettingsProxyStub
	{
		[NonSerialized][XmlIgnore][CLSCompliant(false)] public GlobalSettings entity;
		[NonSerialized][XmlIgnore][CLSCompliant(false)] protected esEntity theEntity = null;
		[NonSerialized][XmlIgnore] protected bool dirtyColumnsOnly = false;

		// The XML Serialization Engine needs this constructor
		public GlobalSettingsProxyStub()
		{
			// Parameterless path used when deserializing: it starts from a fresh entity that the
			// property setters then fill.
			this.theEntity = this.entity = new GlobalSettings();
		}

		// This version is used by the GlobalSettings class, it is the easiest way
		// to create the proxy stub
		public GlobalSettingsProxyStub(GlobalSettings obj)
		{
			this.theEntity = this.entity = obj;
		}

		// You can use this proxy stub to create your own dirty columns only sets
		public GlobalSettingsProxyStub(GlobalSettings obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}

		// This function will implicitly convert proxy stub objects to real entity type
		public static implicit operator GlobalSettings(GlobalSettingsProxyStub entity)
		{
			// Unwraps through the Entity property, so a stub whose entity field is null yields a
			// new empty GlobalSettings rather than null.
			return entity.Entity;
		}

		// Return the type inside the proxy stub
		public Type GetEntityType()
		{
			return typeof(GlobalSettings);
		}
		#region Private Properties
		
		public System.Int32? Dsn
		{
			get
			{
				// For a deleted entity the original DSN value is returned, so the key of a deleted
				// row is still written; this getter skips IncludeColumn, so the key is output even
				// in dirty-columns mode.
				if(this.Entity.es.IsDeleted)
					return (System.Int32?)this.Entity.GetOriginalColumnValue("DSN");
				else
					return this.Entity.Dsn; 
			}
			set
			{
				this.Entity.Dsn = value; 
			}
		}
		
		public System.String Section
		{
			get
			{
				// Returns null when IncludeColumn rejects the column, and XmlSerializer then omits
				// the element; for example a deleted entity, or a dirty-columns stub whose
				// ModifiedColumns lack Section, writes no Section.
				if(this.IncludeColumn("Section"))
					return this.Entity.Section; 
				else
					return null;
			}
			set
			{
				this.Entity.Section = value; 
			}
		}
		
		public System.String Key
		{
			get
			{
				if(this.IncludeColumn("Key"))
					return this.Entity.Key; 
				else
					return null;
			}
			set
			{
				this.Entity.Key = value; 
			}
		}
		
		public System.String Value
		{
			get
			{
				if(this.IncludeColumn("Value"))
					return this.Entity.Value; 
				else
					return null;
			}
			set
			{
				this.Entity.Value = value; 
			}
		}
		
		/// <summary>
		/// Row state travels as the enum name string; assigning it replays that state onto the
		/// entity through TheRowState.
		/// </summary>
		public string esRowState
		{
			get { return this.TheRowState; }
			set { this.TheRowState = value; }
		}
		#endregion	
			
		#region ModifiedColumns
		/// <summary>
		/// Returns an Entity's Modified Columns
		/// </summary>
		/// <value>The Modified Columns.</value>
		public List<string> ModifiedColumns
		{
			get
			{ 
				return this.Entity.es.ModifiedColumns;
			}
			
			set
			{ 
				// Assigning appends the given names to the entity's existing list rather than
				// replacing it.
				this.Entity.es.ModifiedColumns.AddRange(value);
			}
			
		}
		#endregion			
		
		#region esExtraColumns
		/// <summary>
		/// Any extra columns not defined specifically in the schema will appear here
		/// </summary>
		[XmlIgnore]
		public Dictionary<string, object> esExtraColumns
		{
			get
			{
				return this.Entity.GetExtraColumns();
			}
			
			set
			{
				this.Entity.SetExtraColumns(value);
			}
			
		}
		#endregion		

		#region esExtraColumnsXml
		/// <summary>
		/// XmlSerializer cannot write a Dictionary, so the extra columns are exposed here as a
		/// DictionaryEntry array, while esExtraColumns above is ignored by XML.
		/// </summary>
		[XmlArray("_x_ExtraColumns"), XmlArrayItem("_x_ExtraColumns", typeof(DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				Dictionary<string, object> extraCols = this.Entity.GetExtraColumns();
				// The array is sized to the dictionary count and filled in enumeration order; an
				// empty dictionary gives an empty array.
				DictionaryEntry[] dictEntries = new DictionaryEntry[extraCols.Count];
				int i = 0;
				foreach(KeyValuePair<string, object> kvp in extraCols)
				{
					DictionaryEntry entry = new DictionaryEntry();
					entry.Key = kvp.Key;
					entry.Value = kvp.Value;
					dictEntries[i] = entry;
					++i;
				}
				return dictEntries;
			}
			
			set
			{
				// Rebuilds a dictionary from the deserialized entries; each Key must be a string
				// or the cast throws, and a repeated key makes Dictionary.Add throw.
				Dictionary<string, object> dict = new Dictionary<string, object>();
				for (int i = 0; i < value.Length; i++)
				{
					dict.Add((string)value[i].Key, value[i].Value);
				}		
				Entity.SetExtraColumns(dict);
			}
		}
		#endregion				
		
		#region Entity
		[XmlIgnore]
		public GlobalSettings Entity
		{
			get
			{
				// Created lazily so a stub whose entity was cleared still yields an entity; both
				// fields are reset together.
				if(this.entity == null)
					this.theEntity = this.entity = new GlobalSettings();
					
				return this.entity;
			}
			
			set{ this.theEntity = this.entity = value; }
		}
		#endregion
		
		#region TheRowState
		protected string TheRowState
		{
			get
			{ 
				return this.theEntity.es.RowState.ToString();
			}
			
			set
			{ 
		     	// Each case calls AcceptChanges before applying the named state, e.g. "Deleted"
		     	// accepts pending edits and then marks the row deleted; any other string leaves
		     	// the entity untouched.
		     	switch(value)
				{
					case "Unchanged":
						this.theEntity.AcceptChanges();
						break;
						
					case "Added":
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState =  esDataRowState.Added;
						break;
						
					case "Modified":	
						// The modified column names are copied before AcceptChanges and added back
						// after the state is set to Modified, so the names collected before the
						// call are on the entity afterwards.
						List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState =  esDataRowState.Modified;
						this.theEntity.es.ModifiedColumns.AddRange(modified);
						break;	
						
					case "Deleted":	
						this.theEntity.AcceptChanges();
						this.theEntity.MarkAsDeleted();
						break;						
				}			
			}
			
		}
		#endregion
		
		#region IncludeColumn
		/// <summary>
		/// Returns if the column should be output during serialization
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			// In dirty-columns mode a column is included only if ModifiedColumns contains it, even
			// for a deleted entity; otherwise every column is included unless the entity is
			// deleted. Example: dirtyColumnsOnly false and a deleted entity give false for all
			// three string columns, so only Dsn is written.
			bool include = false;
			
			if (this.dirtyColumnsOnly)
			{
				include = this.theEntity.es.ModifiedColumns != null &&
				          this.theEntity.es.ModifiedColumns.Contains(columnName);
			}
			else
			{
				if (!this.theEntity.es.IsDeleted)
					include = true;	
			}
			
			return include;
		}
		
		#endregion		
	}

	/// <summary>
	/// Serialization wrapper for a GlobalSettings collection: Collection holds one stub per chosen
	/// row, and _coll caches the collection rebuilt from them.
	/// </summary>
	[Serializable]
	[XmlType("GlobalSettingsCollectionProxyStub")]
	public class GlobalSettingsCollectionProxyStub
	{
		[NonSerialized][XmlIgnore] private GlobalSettingsCollection _coll = null;
		public List<GlobalSettingsProxyStub> Collection = new List<GlobalSettingsProxyStub>();

		// The XML Serialization Engine needs this constructor
		protected GlobalSettingsCollectionProxyStub()
		{}

		// Use this constructor for all other situations
		public GlobalSettingsCollectionProxyStub(esEntityCollection<GlobalSettings> coll) : this(coll, false, false) {}
		/// <summary>
		/// Both shorter constructors forward to the three-argument one below, defaulting the
		/// missing flags to false.
		/// </summary>
		public GlobalSettingsCollectionProxyStub(esEntityCollection<GlobalSettings> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false) {}
		
		// This function will implicitly convert proxy stub objects to real entity collection type
		public static implicit operator GlobalSettingsCollection(GlobalSettingsCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		
		// Return the type inside the proxy stub
		public Type GetEntityType()
		{
			return typeof(GlobalSettings);
		}

		public GlobalSettingsCollectionProxyStub(esEntityCollection<GlobalSettings> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach(GlobalSettings entity in coll)
			{ 
				// Added and Modified rows are always kept, Unchanged rows only when dirtyRowsOnly
				// is false, and any other state is skipped here. Example: one Added row, one
				// Unchanged row and one entry in DeletedEntities give three stubs with
				// dirtyRowsOnly false and two with it true.
				switch (entity.RowState)
				{ 
					case esDataRowState.Added:
						this.Collection.Add(new GlobalSettingsProxyStub(entity, dirtyColumnsOnly));
						break;
						
					case esDataRowState.Modified:
						this.Collection.Add(new GlobalSettingsProxyStub(entity, dirtyColumnsOnly));
						break;
						
					case esDataRowState.Unchanged:
						if(!dirtyRowsOnly)
							this.Collection.Add(new GlobalSettingsProxyStub(entity, dirtyColumnsOnly));
						break;

					default:
						break;
				}
			}

			// Entities in DeletedEntities are appended after the enumerated rows whatever
			// dirtyRowsOnly says; when that list is null none are added.
			if(coll.es.DeletedEntities != null)
			{
				foreach(GlobalSettings entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new GlobalSettingsProxyStub(entity, dirtyColumnsOnly));
				}			
			}
		}
		
		public GlobalSettingsCollection GetCollection()
		{
			// Built on the first call by attaching each stub's entity in list order, then cached,
			// so stubs added to Collection later do not appear in the returned collection.
			if(this._coll == null)
			{
				this._coll = new GlobalSettingsCollection();			
				foreach(GlobalSettingsProxyStub p in this.Collection)
				{
					this._coll.AttachEntity(p.Entity);
				}						
			}
						
			return this._coll;
		}
	}
	
	[Serializable]
	public class GlobalSettingsMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// Shared by every caller: meta is the single instance and mapDelegates maps a provider
		/// name to the method that builds its map.
		/// </summary>
		private static GlobalSettingsMetadata meta;
		protected static Dictionary<string, MapToMeta> mapDelegates;
		/// <summary>
		/// Static field initializers run in textual order, so esDefault is registered before
		/// SQLITE; the returned 0 only serves to run the registration during type initialization.
		/// </summary>
		static int _esDefault = RegisterDelegateesDefault();
		static int _SQLITE = RegisterDelegateSQLITE();
	
		#region Public Properties
		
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
			get	{ return	m_columns; }
		}
		
		#endregion
		
		static public GlobalSettingsMetadata Meta()
		{
			return meta;
		}
		
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// Indexing throws KeyNotFoundException for a name never registered, so the null branch
			// is reached only if a null delegate was stored; the registered names are esDefault
			// and SQLITE.
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}
		
		#region Properties			
		public class PropertyNames
		{ 
			public const string Dsn = "Dsn";
			public const string Section = "Section";
			public const string Key = "Key";
			public const string Value = "Value";
		}
		#endregion	

		#region ColumnNames
		/// <summary>
		/// Database column names; only Dsn differs from its property name, as DSN.
		/// </summary>
		public class ColumnNames
		{ 
			public const string Dsn = "DSN";
			public const string Section = "Section";
			public const string Key = "Key";
			public const string Value = "Value";
		}
		#endregion
		
		#region Ctor
		protected GlobalSettingsMetadata()
		{
			// Columns are added in ordinal order 0 to 3; DSN is the auto-increment primary key,
			// and the string columns allow 50, 50 and 150 characters.
			m_columns = new esColumnMetadataCollection();
			
		
			// Column: DSN 
			esColumnMetadata c;
			c = new esColumnMetadata("DSN", 0, typeof(System.Int32),  esSystemType.Int32);
			c.PropertyName = PropertyNames.Dsn;
			c.IsInPrimaryKey = true;				
			c.IsAutoIncrement = true;
			c.NumericPrecision = 10;
			m_columns.Add(c);	
		
			
			// Column: Section 
			c = new esColumnMetadata("Section", 1, typeof(System.String),  esSystemType.String);
			c.PropertyName = PropertyNames.Section;
			c.CharacterMaxLength = 50;
			m_columns.Add(c);
				
		
			// Column: Key 
			c = new esColumnMetadata("Key", 2, typeof(System.String),  esSystemType.String);
			c.PropertyName = PropertyNames.Key;
			c.CharacterMaxLength = 50;
			m_columns.Add(c);
				
		
			// Column: Value 
			c = new esColumnMetadata("Value", 3, typeof(System.String),  esSystemType.String);
			c.PropertyName = PropertyNames.Value;
			c.CharacterMaxLength = 150;
			m_columns.Add(c);
				
		}
		#endregion	
		
		private static int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(GlobalSettingsMetadata))
			{
				// Whichever registration runs first creates the dictionary and the single metadata
				// instance, and the later one reuses them.
				if(GlobalSettingsMetadata.mapDelegates == null)
				{
					GlobalSettingsMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if(GlobalSettingsMetadata.meta == null)
				{
					GlobalSettingsMetadata.meta = new GlobalSettingsMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(GlobalSettingsMetadata.meta.esDefault);
				// Add would throw on a second registration under the same name; static
				// initialization runs this once per type.
				GlobalSettingsMetadata.mapDelegates.Add("esDefault", mapMethod);
				// Invoked once here so the provider map is built during registration rather than
				// on first lookup.
				mapMethod("esDefault");
			}
			return 0;
		}		
		
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// Builds the map only on the first call and caches it under esDefault; later calls
			// return the same instance.
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
			
				// Type maps are keyed by property name and pair a database type with a .NET type;
				// only Dsn's database type differs from the SQLITE map below, int versus integer.
				meta.AddTypeMap("Dsn", new esTypeMap("int", "System.Int32"));
						
				meta.AddTypeMap("Section", new esTypeMap("nvarchar", "System.String"));
						
				meta.AddTypeMap("Key", new esTypeMap("nvarchar", "System.String"));
						
				meta.AddTypeMap("Value", new esTypeMap("nvarchar", "System.String"));
									
				
				meta.Source = "GlobalSettings";
				meta.Destination = "GlobalSettings";
				
				meta.spInsert = "proc_GlobalSettingsInsert";				
				meta.spUpdate = "proc_GlobalSettingsUpdate";		
				meta.spDelete = "proc_GlobalSettingsDelete";
				meta.spLoadAll = "proc_GlobalSettingsLoadAll";
				meta.spLoadByPrimaryKey = "proc_GlobalSettingsLoadByPrimaryKey";
				
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}
			
			return this.m_providerMetadataMaps["esDefault"];
		}		
		
		private static int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(GlobalSettingsMetadata))
			{
				if(GlobalSettingsMetadata.mapDelegates == null)
				{
					GlobalSettingsMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if(GlobalSettingsMetadata.meta == null)
				{
					GlobalSettingsMetadata.meta = new GlobalSettingsMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(GlobalSettingsMetadata.meta.SQLITE);
				GlobalSettingsMetadata.mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}
			return 0;
		}		
		
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			// Same layout as esDefault, built once and cached under SQLITE, with Dsn typed as
			// integer.
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
			
				meta.AddTypeMap("Dsn", new esTypeMap("integer", "System.Int32"));
						
				meta.AddTypeMap("Section", new esTypeMap("nvarchar", "System.String"));
						
				meta.AddTypeMap("Key", new esTypeMap("nvarchar", "System.String"));
						
				meta.AddTypeMap("Value", new esTypeMap("nvarchar", "System.String"));
									
				
				meta.Source = "GlobalSettings";
				meta.Destination = "GlobalSettings";
				
				meta.spInsert = "proc_GlobalSettingsInsert";				
				meta.spUpdate = "proc_GlobalSettingsUpdate";		
				meta.spDelete = "proc_GlobalSettingsDelete";
				meta.spLoadAll = "proc_GlobalSettingsLoadAll";
				meta.spLoadByPrimaryKey = "proc_GlobalSettingsLoadByPrimaryKey";
				
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}
			
			return this.m_providerMetadataMaps["SQLITE"];
		}		
		
	}
}
