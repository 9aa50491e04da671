/*
 * Maps two database tables, EDocFile and the EDocDocumentFile link table, onto EntitySpaces
 * entity, collection, query, metadata and proxy-stub types. Each metadata class builds its column
 * list and registers one provider map for "esDefault" and one for "SQLITE" in static field
 * initializers, so the singleton returned by Meta() is ready before any caller uses it. The
 * EDocFile entity, collection and query types all read column names and stored-procedure names
 * from EDocFileMetadata.Meta(). The proxy stubs wrap entities and collections so they can be
 * XML-serialized together with their row state, modified columns and extra columns, then rebuilt
 * on the other side.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.Common;
using System.Reflection.Emit;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Collections.Generic;


namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Metadata for the EDocDocumentFile table, whose two Guid columns together form a composite
	/// primary key.
	/// </summary>
	[Serializable]
	public class EDocDocumentFileMetadata : esMetadata, IMetadata
	{
		#region Shared
		/// <summary>
		/// Singleton created by whichever registration method runs first and returned unchanged by
		/// Meta().
		/// </summary>
		private static EDocDocumentFileMetadata meta;
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;
		
		/// <summary>
		/// Static initializers run in textual order, so the esDefault map is registered before the
		/// SQLITE map, and both run before Meta() can be called. The int results are placeholders
		/// that only force the calls.
		/// </summary>
		static int _esDefault = RegisterDelegateesDefault();
		static int _SQLITE = RegisterDelegateSQLITE();

        /// <summary>
        /// Ordinals 0 and 1 give the column order. Marking both columns as primary key makes the
        /// row identity the pair of DocumentId and FileId.
        /// </summary>
        protected EDocDocumentFileMetadata()
		{
			m_columns = new esColumnMetadataCollection();
				
			esColumnMetadata c;
			c = new esColumnMetadata("DocumentId", 0, typeof(System.Guid),esSystemType.Guid);
			c.PropertyName = "DocumentId";
			c.IsInPrimaryKey = true;
			m_columns.Add(c);

			c = new esColumnMetadata("FileId", 1, typeof(System.Guid),esSystemType.Guid);
			c.PropertyName = "FileId";
			c.IsInPrimaryKey = true;
			m_columns.Add(c);

		}
		#endregion

        #region Default Constructor
        /// <summary>
        /// Returns the instance built during type initialization. It is never null once the class
        /// is loaded.
        /// </summary>
        public static EDocDocumentFileMetadata Meta()
		{
			return meta;
		}	
		#endregion
	
		#region Properties	
		public Guid DataID
		{
			get 
			{
				return base.m_dataID; 
			}
		}

		public bool MultiProviderMode
		{
			get { return true; }
		}

		public esColumnMetadataCollection Columns
		{
			get 
			{
				return base.m_columns; 
			}
		}
		#endregion	

		#region ProviderMetadataMaps

		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// Indexing the dictionary throws KeyNotFoundException for a map name that was never
			// registered. The null check only covers a null delegate stored under a known name.
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}

		#region esDefault

		/// <summary>
		/// Runs inside the lock so the shared dictionary and singleton are created once. It then
		/// calls the new delegate right away so the map is built and cached at startup rather than
		/// on first lookup.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(EDocDocumentFileMetadata))
			{
				if (EDocDocumentFileMetadata.mapDelegates == null)
				{
					EDocDocumentFileMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}

                if (EDocDocumentFileMetadata.meta == null)
                {
                    EDocDocumentFileMetadata.meta = new EDocDocumentFileMetadata();
                }

				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}

		/// <summary>
		/// Builds the provider map on the first call and caches it in m_providerMetadataMaps. Later
		/// calls return the cached object.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();			
				
				meta.AddTypeMap("DocumentId", new esTypeMap("uniqueidentifier", "System.Guid"));					
				meta.AddTypeMap("FileId", new esTypeMap("uniqueidentifier", "System.Guid"));			
				
				meta.Source = "EDocDocumentFile";
				meta.Destination = "EDocDocumentFile";
				
				meta.spInsert = "proc_EDocDocumentFileInsert";				
				meta.spUpdate = "proc_EDocDocumentFileUpdate";		
				meta.spDelete = "proc_EDocDocumentFileDelete";
				meta.spLoadAll = "proc_EDocDocumentFileLoadAll";
				meta.spLoadByPrimaryKey = "proc_EDocDocumentFileLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return m_providerMetadataMaps["esDefault"];
		}
		#endregion
		
		#region SQLITE

		static private int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(EDocDocumentFileMetadata))
			{
				if (EDocDocumentFileMetadata.mapDelegates == null)
				{
					EDocDocumentFileMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}

                if (EDocDocumentFileMetadata.meta == null)
                {
                    EDocDocumentFileMetadata.meta = new EDocDocumentFileMetadata();
                }

				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}
			return 0;
		}
		
		/// <summary>
		/// Same caching pattern as esDefault. The only differences are the type mappings used for
		/// SQLite.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();			
				
				// In the SQLite map the Guid key columns are declared as nvarchar text mapped to
				// System.String, instead of uniqueidentifier.
				meta.AddTypeMap("DocumentId", new esTypeMap("nvarchar", "System.String"));					
				meta.AddTypeMap("FileId", new esTypeMap("nvarchar", "System.String"));			
				
				meta.Source = "EDocDocumentFile";
				meta.Destination = "EDocDocumentFile";
				
				meta.spInsert = "proc_EDocDocumentFileInsert";				
				meta.spUpdate = "proc_EDocDocumentFileUpdate";		
				meta.spDelete = "proc_EDocDocumentFileDelete";
				meta.spLoadAll = "proc_EDocDocumentFileLoadAll";
				meta.spLoadByPrimaryKey = "proc_EDocDocumentFileLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return m_providerMetadataMaps["SQLITE"];
		}
		#endregion

		#endregion

		#region ColumnNames
		/// <summary>
		/// Constant column names. They match the strings passed to esColumnMetadata in the
		/// constructor.
		/// </summary>
		public class ColumnNames
		{ 
			public const string DocumentId = "DocumentId";
			public const string FileId = "FileId";
		}
		#endregion
	
		#region PropertyNames
		public class PropertyNames
		{
			public const string DocumentId = "DocumentId";
			public const string FileId = "FileId";
		}
		#endregion
		
	}

	/// <summary>
	/// Base entity for one EDocFile row. Typed properties read and write columns through the
	/// esEntity helpers, and the load methods pull their SQL details from EDocFileMetadata.
	/// </summary>
	[Serializable]
	[DataContract]
	public abstract class esEDocFile : esEntity
	{
		public esEDocFile()
		{
		}
		
		#region LoadByPrimaryKey

		/// <summary>
		/// Picks dynamic SQL or the stored procedure according to the SqlAccessType of the entity's
		/// connection. Like the Load it calls, it returns the load result.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Guid fileId)
		{
				
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(fileId);
			else
				return LoadByPrimaryKeyStoredProcedure(fileId);
		}

		/// <summary>
		/// Same as the other overload, but the caller picks the access type instead of the
		/// connection deciding.
		/// </summary>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid fileId)
		{
				
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(fileId);
			else
				return LoadByPrimaryKeyStoredProcedure(fileId);
		}

		/// <summary>
		/// Builds a query filtered on FileId == fileId and routes it through Load. That call hooks
		/// the query to this entity and its connection.
		/// </summary>
		private bool LoadByPrimaryKeyDynamic(System.Guid fileId)
		{
			
			EDocFileQuery query = new EDocFileQuery();
			query.Where(query.FileId == fileId);
			return Load(query);
		}
		
		/// <summary>
		/// Passes a single "FileId" parameter to the procedure name taken from the provider
		/// metadata, spLoadByPrimaryKey.
		/// </summary>
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid fileId)
		{

			esParameters parms = new esParameters();
			parms.Add("FileId",fileId);

			return base.Load(esQueryType.StoredProcedure, 
						     this.es.spLoadByPrimaryKey, parms);
		}

		#endregion
		
		#region Properties
	
		[DataMember(EmitDefaultValue=false)]
		public virtual System.Guid? FileId
		{
			get
			{
				return base.GetSystemGuid(EDocFileMetadata.ColumnNames.FileId);
			}
			
			set
			{
				// OnPropertyChanged fires only when SetSystemGuid returns true. The same pattern
				// applies to every typed setter in this class.
				if(base.SetSystemGuid(EDocFileMetadata.ColumnNames.FileId, value)) this.OnPropertyChanged(EDocFileMetadata.PropertyNames.FileId);
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.String FileName
		{
			get
			{
				return base.GetSystemString(EDocFileMetadata.ColumnNames.FileName);
			}
			
			set
			{
				if(base.SetSystemString(EDocFileMetadata.ColumnNames.FileName, value)) this.OnPropertyChanged(EDocFileMetadata.PropertyNames.FileName);
			}
		}

        [DataMember(EmitDefaultValue=false)]
        public virtual System.Byte[] FileContent
        {
               get
            {
                return base.GetSystemByteArray(EDocFileMetadata.ColumnNames.FileContent);
            }
            
            set
            {
                if(base.SetSystemByteArray(EDocFileMetadata.ColumnNames.FileContent, value)) this.OnPropertyChanged(EDocFileMetadata.PropertyNames.FileContent);
            }
        }
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? FileUsageType
		{
			get
			{
				return base.GetSystemInt32(EDocFileMetadata.ColumnNames.FileUsageType);
			}
			
			set
			{
				if(base.SetSystemInt32(EDocFileMetadata.ColumnNames.FileUsageType, value)) this.OnPropertyChanged(EDocFileMetadata.PropertyNames.FileUsageType);
			}
		}

		#endregion
		
		#region String Properties

		#region esStrings
		/// <summary>
		/// Lazily creates the string view and reuses it on later calls. The backing field is not
		/// serialized, so a deserialized entity builds a new one on first use.
		/// </summary>
		public esStrings str()
		{
			if (esstrings == null) 
			{
				esstrings = new esStrings(this);
			}
			
			return esstrings;
		}
		
        public sealed class esStrings
		{
			public esStrings(esEDocFile entity)
			{
				this.entity = entity;
			}
			
			public System.String FileId
			{
				get
				{
					// A null FileId gives an empty string, and the setter turns an empty string
					// back into null, so the round trip keeps null.
					return System.Convert.ToString(entity.FileId);
				}
				set
				{
					// Null or empty text clears the value; a malformed string throws from the Guid
					// constructor.
					entity.FileId = System.String.IsNullOrEmpty(value) ? (System.Guid?)null : new System.Guid(value);
				}
			}
			
			public System.String FileName
			{
				get
				{
				    return System.Convert.ToString(entity.FileName);
				}
				set
				{
				    entity.FileName = System.Convert.ToString(value);
				}
			}
			
			public System.String FileUsageType
			{
				get
				{
				    return System.Convert.ToString(entity.FileUsageType);
				}
				set
				{
				    // Null or empty text clears the usage type; a non-numeric string throws
				    // FormatException.
				    entity.FileUsageType = System.String.IsNullOrEmpty(value) ? (System.Int32?)null : System.Convert.ToInt32(value);
				}
			}

            private esEDocFile entity;
		}
		#endregion
		
		#endregion
		
		#region Data Properties

		/// <summary>
		/// Applies each entry in turn through SetProperty. The first unknown name throws, and the
		/// entries already applied stay set.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		/// <summary>
		/// Resolves a name in three steps: a mapped property, then an extra column present on the
		/// entity, otherwise an exception.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			if(this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null and string values are converted through str(). For example, "FileUsageType"
				// with "42" becomes the Int32 value 42, and an empty string clears it to null.
				if(value == null || value is System.String)
				{
					switch(name)
					{
						case "FileId": this.str().FileId = (string)value; break;							
						case "FileName": this.str().FileName = (string)value; break;							
						case "FileUsageType": this.str().FileUsageType = (string)value; break;							
						default: break;
					}
				}
				else
				{
					// Non-string values are assigned only when their runtime type matches the
					// property. OnPropertyChanged is raised after the type check whether or not
					// the assignment happened.
					switch(name)
					{
						case "FileId": 
							if(value == null || value is System.Guid)
								this.FileId = (System.Guid?)value;
							OnPropertyChanged(EDocFileMetadata.PropertyNames.FileId);
							break;

						case "FileContent": 
							if(value == null || value is System.Byte[])
								this.FileContent = (System.Byte[])value;
							OnPropertyChanged(EDocFileMetadata.PropertyNames.FileContent);
							break;
						case "FileUsageType": 
							if(value == null || value is System.Int32)
								this.FileUsageType = (System.Int32?)value;
							OnPropertyChanged(EDocFileMetadata.PropertyNames.FileUsageType);
							break;


						default: break;
					}
				}
			}
			else if (this.ContainsColumn(name))
			{
				// Handles columns that are not mapped properties but exist on this entity, such as
				// extra columns brought back by a query.
				this.SetColumn(name, value);
			}
			else
			{
                // Reached when the name is neither a mapped property nor an existing column.
                throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}

		#endregion

		#region Query Logic

		/// <summary>
		/// Every lookup of columns and provider maps for this entity goes through the shared
		/// EDocFileMetadata singleton.
		/// </summary>
		protected override IMetadata Meta
		{
			get { return EDocFileMetadata.Meta(); }
		}	
		
		#region EDocFileQuery
		/// <summary>
		/// Creates and hooks a query on first access and reuses it afterwards, so conditions added
		/// through this property add up until Load replaces the query.
		/// </summary>
		public EDocFileQuery Query
        {
            get
            {
				if (this.query == null) 
				{
					this.query = new EDocFileQuery();
					this.InitQuery(query);
				}
				
				return this.query;
			}
		}

		/// <summary>
		/// Replaces the cached query with the caller's query and hooks it first. The Query getter
		/// then returns that same object, and its Load fills this entity through OnQueryLoaded.
		/// </summary>
		public bool Load(EDocFileQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			
			return this.Query.Load();
		}
		#endregion

		/// <summary>
		/// Routes loaded rows back into this entity through OnLoadDelegate. A connection is copied
		/// only when the query has none, so a query given its own connection keeps it.
		/// </summary>
		protected void InitQuery(EDocFileQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;

			if (!query.es2.HasConnection)
				query.es2.Connection = ((IEntity)this).Connection;
		}
		#endregion

		/// <summary>
		/// Kept out of serialization. str() recreates it on demand.
		/// </summary>
		[NonSerialized]
        private esStrings esstrings;

	    [IgnoreDataMember]
        private EDocFileQuery query;
    }
	
	/// <summary>
	/// Base collection of EDocFile entities. Query handling follows the entity's pattern, and Save
	/// goes through a shared retry helper.
	/// </summary>
	[Serializable]
	public abstract class esEDocFileCollection : esEntityCollection<EDocFile>
	{
		protected override string GetCollectionName() {
            return "EDocFileCollection";
        }
		
		#region Query Logic
		
		protected override IMetadata Meta
		{
			get { return EDocFileMetadata.Meta(); }
		}

		[BrowsableAttribute( false )]
		public EDocFileQuery Query
		{
		    get
            {
				if (this.query == null) 
				{
					this.query = new EDocFileQuery();
					this.InitQuery(query);
				}
				
				return this.query;
			}
		}

		public bool Load(EDocFileQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			
			return this.Query.Load();
		}
		
		#endregion

		#region Derived Interfaces Methods / Properties

		/// <summary>
		/// Public flag that also acts as a re-entry guard. Setting it to false makes Save skip the
		/// retry helper and call base.Save directly.
		/// </summary>
		public bool RetryOperations = true;

		/// <summary>
		/// The first call clears the flag and hands the collection to SaveCollectionWithRetry. Any
		/// Save call made on this collection while the flag is false, including one from inside
		/// that helper, goes straight to base.Save. The finally block restores the flag even when
		/// the save throws.
		/// </summary>
		public override void Save()
		{
			if (RetryOperations)
			{
				RetryOperations = false;
				try
				{
					ZalroRix.Shared.DAL.DalShared.DalDBManager.SaveCollectionWithRetry(this);
				}
				finally
				{
					RetryOperations = true;
				}
			}
			else
			{
				base.Save();
			}
		}

		#endregion

		/// <summary>
		/// The framework obtains the collection's query here. It uses the same lazy create-and-hook
		/// pattern as the Query property and shares the same cached field.
		/// </summary>
		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new EDocFileQuery();
				this.InitQuery(query);
			}
			return this.query;
		}
		
		protected void InitQuery(EDocFileQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			if (!query.es2.HasConnection)
				query.es2.Connection = ((IEntityCollection)this).Connection;
		}

		/// <summary>
		/// The cast throws InvalidCastException if the framework passes a query of another type.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query) 
		{
			this.InitQuery((EDocFileQuery)query);
		}

		private EDocFileQuery query;
	}

	/// <summary>
	/// Base query type for EDocFile. Each column property returns a new esQueryItem bound to this
	/// query, ready for use in Where expressions.
	/// </summary>
	[Serializable]
	public abstract class esEDocFileQuery : esDynamicQuery
	{
		#region Overrides
		protected override IMetadata Meta
		{
			get { return EDocFileMetadata.Meta(); }
		}
		#endregion
		
		#region Table Members
		
		/// <summary>
		/// A new item is created on each access. It carries the column name and its esSystemType so
		/// comparisons such as FileId == fileId are typed correctly.
		/// </summary>
		public esQueryItem FileId
		{
			get { return new esQueryItem(this, EDocFileMetadata.ColumnNames.FileId, esSystemType.Guid); }
		}
		
		public esQueryItem FileName
		{
			get { return new esQueryItem(this, EDocFileMetadata.ColumnNames.FileName, esSystemType.String); }
		}
		
		public esQueryItem FileContent
		{
			get { return new esQueryItem(this, EDocFileMetadata.ColumnNames.FileContent, esSystemType.ByteArray); }
		}		
		
		public esQueryItem FileUsageType
		{
			get { return new esQueryItem(this, EDocFileMetadata.ColumnNames.FileUsageType, esSystemType.Int32); }
		}
		
		#endregion
	
	}

	/// <summary>
	/// XML-serializable wrapper around one EDocFile. It exposes the column values, the row state
	/// and the modified and extra columns as plain properties.
	/// </summary>
	[Serializable]
	[XmlType("EDocFileProxyStub")]
	public class EDocFileProxyStub
	{
		/// <summary>
		/// The entity and theEntity fields always point to the same object. Every constructor and
		/// the Entity setter assign both together.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]	
		public EDocFile entity = null;
		
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]			
		protected esEntity theEntity = null;

		/// <summary>
		/// When true, the value getters return data only for columns listed as modified on the
		/// entity.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly = false;
		
		public EDocFileProxyStub()
		{ 
			 this.theEntity = this.entity = new EDocFile();
		}

		public EDocFileProxyStub(EDocFile obj)
		{ 
			 this.theEntity = this.entity = obj;
		}				
		
		public EDocFileProxyStub(EDocFile obj, bool dirtyColumnsOnly)
		{ 
			 this.theEntity = this.entity = obj;
			 this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		
        /// <summary>
        /// Converts a stub back to its entity through the Entity getter, which creates an empty
        /// EDocFile if none is set.
        /// </summary>
        public static implicit operator EDocFile(EDocFileProxyStub entity) 
        {
            return entity.Entity;
        }

		public Type GetEntityType()
		{
			 return typeof(EDocFile);
		}

		#region Properties

		/// <summary>
		/// Always emitted, unlike the other columns. For a deleted row it returns the original
		/// column value, so the key still travels with the deletion.
		/// </summary>
		public Guid? FileId
		{
			get 
			{ 
				if(this.Entity.es.IsDeleted)
					return (Guid?) Entity.GetOriginalColumnValue("FileId");
				
				return this.Entity.FileId; 
			}
			
			set { this.Entity.FileId = value; }
		}
		
		/// <summary>
		/// Returns null when IncludeColumn rejects the column. For example, a deleted row with
		/// dirtyColumnsOnly false yields null here.
		/// </summary>
		public System.String FileName
		{
			get 
			{ 
				if(this.IncludeColumn("FileName"))
					return this.Entity.FileName; 
				else
					return null;
			}
			
			set { this.Entity.FileName = value; }
		}
		
		public System.Byte[] FileContent
		{
			get 
			{ 
				if(this.IncludeColumn("FileContent"))
					return this.Entity.FileContent; 
				else
					return null;
			}
			
			set { this.Entity.FileContent = value; }
		}
		
		public System.Int32? FileUsageType
		{
			get 
			{ 
				if(this.IncludeColumn("FileUsageType"))
					return this.Entity.FileUsageType; 
				else
					return null;
			}
			
			set { this.Entity.FileUsageType = value; }
		}

		/// <summary>
		/// The row state travels as its enum name in text. Assigning it on a deserialized stub
		/// replays that state on the entity through TheRowState.
		/// </summary>
		public string esRowState
		{
			get { return this.TheRowState; }
			set 
			{ 
				this.TheRowState = value;
			}
		}
		
		#region Private Helpers
		
		/// <summary>
		/// The setter appends to the entity's existing list instead of replacing it.
		/// </summary>
		public List<string> ModifiedColumns
		{
			get { return this.Entity.es.ModifiedColumns; }
			set { this.Entity.es.ModifiedColumns.AddRange(value); }
		}
		
		#endregion

		[XmlIgnore]
		public Dictionary<string, object> esExtraColumns
		{
			get { return this.Entity.GetExtraColumns(); }
			set { this.Entity.SetExtraColumns(value); }
		}

		/// <summary>
		/// Flattens the extra-column dictionary into a DictionaryEntry array, because XmlSerializer
		/// cannot write a Dictionary directly.
		/// </summary>
		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns", Type = typeof(DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				Dictionary<string, object> dict = this.Entity.GetExtraColumns();
				DictionaryEntry[] entries = new DictionaryEntry[dict.Count];

				int i = 0;
				DictionaryEntry tmpEntry;
				foreach(KeyValuePair<string, object> kvp in dict)
				{
					tmpEntry = new DictionaryEntry();
					tmpEntry.Key = kvp.Key;
					tmpEntry.Value = kvp.Value;
					entries[i] = tmpEntry;
					i++;
				}
				
				return entries;
			}
			
			// Rebuilds the dictionary from the array. A repeated key makes Dictionary.Add throw,
			// and a key that is not a string fails the cast.
			set
			{
				Dictionary<string, object> dict = new Dictionary<string, object>();
				for(int i = 0; i < value.Length; i++)
				{
					dict.Add((string)value[i].Key, value[i].Value);
				}
				this.Entity.SetExtraColumns(dict);
			}
		}		
		
		/// <summary>
		/// Creates an empty EDocFile on first access if the stub has none, keeping both entity
		/// fields in step.
		/// </summary>
		[XmlIgnore]
		public EDocFile Entity
		{
			get 
			{ 
				if(this.entity == null)
					this.theEntity = this.entity = new EDocFile();
				return this.entity; 
			}
			
			set { this.theEntity = this.entity = value; }
		}
		
		/// <summary>
		/// Each case first resets the entity with AcceptChanges and then forces the target state.
		/// For "Deleted", the row is marked as deleted after the reset.
		/// </summary>
		protected string TheRowState
		{
			get	{ return this.theEntity.es.RowState.ToString(); }
			set 
			{ 
				switch (value)
				{
					
					case "Unchanged":
						this.theEntity.AcceptChanges();
						break;
					
					case "Added":
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
						break;
					
					// The modified-column list is copied before AcceptChanges and added back
					// afterwards, so the row keeps the list the stub carried.
					case "Modified":
						List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
						this.theEntity.es.ModifiedColumns.AddRange(modified);
						break;
					
					case "Deleted":
						this.theEntity.AcceptChanges();
						this.theEntity.MarkAsDeleted();
						break;

					// An unrecognized state name leaves the entity as it is.
					default: 
                        break;
				}
			}
		}

		/// <summary>
		/// In dirty-columns mode, a column is included only if it appears in ModifiedColumns.
		/// Otherwise every column is included unless the row is deleted.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;
			
			if(dirtyColumnsOnly)
			{
				if(this.theEntity.es.ModifiedColumns != null)
				{
					if (this.theEntity.es.ModifiedColumns.Contains(columnName))
						include = true;
				}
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
	/// XML-serializable wrapper for an EDocFile collection. It holds one stub per row and rebuilds
	/// a live collection on request.
	/// </summary>
	[Serializable]
	[XmlType("EDocFileCollectionProxyStub")]
	public class EDocFileCollectionProxyStub
	{
		[NonSerialized]
		[XmlIgnore]
		private EDocFileCollection _coll;

		/// <summary>
		/// The list that is serialized. The live collection field is ignored by both serializers.
		/// </summary>
		public List<EDocFileProxyStub> Collection = new List<EDocFileProxyStub>();
		
		protected EDocFileCollectionProxyStub()
		{
			
		}
		
        public static implicit operator EDocFileCollection(EDocFileCollectionProxyStub proxyStubCollection) 
        {
            return proxyStubCollection.GetCollection();
        }

		public Type GetEntityType()
		{
			 return typeof(EDocFile);
		}

		public EDocFileCollectionProxyStub(esEntityCollection<EDocFile> coll) : this(coll, false, false)
		{
			
		}

		public EDocFileCollectionProxyStub(esEntityCollection<EDocFile> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false)
		{
			
		}

		/// <summary>
		/// Unchanged rows are kept only when dirtyRowsOnly is false, while Added and Modified rows
		/// are always kept. For example, two unchanged rows, one modified row and one deleted
		/// entity with dirtyRowsOnly true give two stubs.
		/// </summary>
		public EDocFileCollectionProxyStub(esEntityCollection<EDocFile> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly) 
		{
			foreach(EDocFile entity in coll)
			{
				switch (entity.RowState)
				{
					case EntitySpaces.Interfaces.esDataRowState.Unchanged:
						if(!dirtyRowsOnly)
							this.Collection.Add(new EDocFileProxyStub(entity, dirtyColumnsOnly));
						break;
					
					case EntitySpaces.Interfaces.esDataRowState.Added:						
					case EntitySpaces.Interfaces.esDataRowState.Modified:
						this.Collection.Add(new EDocFileProxyStub(entity, dirtyColumnsOnly));
						break;
				}
			}
			
			// Deleted entities come from a separate list and are always added, regardless of
			// dirtyRowsOnly.
			if(coll.es.DeletedEntities != null)
			{
				foreach(EDocFile entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new EDocFileProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}
		
		/// <summary>
		/// Builds the collection once by attaching each stub's entity, then caches it. Stubs added
		/// to Collection after the first call do not appear in the cached result.
		/// </summary>
		public EDocFileCollection GetCollection()
		{ 
			if(this._coll == null)
			{
				this._coll = new EDocFileCollection();
				
				foreach (EDocFileProxyStub stub in this.Collection)
				{
					this._coll.AttachEntity(stub.Entity);
				}
			}
				
			return this._coll; 
		}
	}
	
	
	
	/// <summary>
	/// Metadata for the EDocFile table, used by the entity, collection and query types through
	/// Meta().
	/// </summary>
	[Serializable]
	public class EDocFileMetadata : esMetadata, IMetadata
	{
		#region Shared
		private static EDocFileMetadata meta;
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;
		
		static int _esDefault = RegisterDelegateesDefault();
		static int _SQLITE = RegisterDelegateSQLITE();

        /// <summary>
        /// Declares four columns at ordinals 0 to 3, with FileId as the only primary-key column.
        /// </summary>
        protected EDocFileMetadata()
		{
			m_columns = new esColumnMetadataCollection();
				
			esColumnMetadata c;
			c = new esColumnMetadata("FileId", 0, typeof(System.Guid),esSystemType.Guid);
			c.PropertyName = "FileId";
			c.IsInPrimaryKey = true;
			m_columns.Add(c);

			c = new esColumnMetadata("FileName", 1, typeof(System.String),esSystemType.String);
			c.PropertyName = "FileName";
			// FileName is limited to 512 characters.
			c.CharacterMaxLength = 512;
			m_columns.Add(c);

			c = new esColumnMetadata("FileContent", 2, typeof(System.Byte[]),esSystemType.ByteArray);
			c.PropertyName = "FileContent";
			// This limit equals Int32.MaxValue, so the file content has no practical length cap
			// here.
			c.CharacterMaxLength = 2147483647;
			m_columns.Add(c);

			c = new esColumnMetadata("FileUsageType", 3, typeof(System.Int32),esSystemType.Int32);
			c.PropertyName = "FileUsageType";
			c.NumericPrecision = 10;
			m_columns.Add(c);

		}
        #endregion

        #region Default Constructor
        public static EDocFileMetadata Meta()
        {
			return meta;
        }	
        #endregion
	
		#region Properties	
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
			get { return base.m_columns; }
		}
		#endregion	

		#region ProviderMetadataMaps

		/// <summary>
		/// Same lookup as in the link-table metadata: an unregistered name throws
		/// KeyNotFoundException before the null check is reached.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];
			return mapMethod != null ? mapMethod(mapName) : null;
		}

		#region esDefault

		/// <summary>
		/// Creates the shared dictionary and singleton under the type lock, registers the
		/// "esDefault" map and builds it immediately.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(EDocFileMetadata))
			{
				if (EDocFileMetadata.mapDelegates == null)
				{
					EDocFileMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}

                if (EDocFileMetadata.meta == null)
                {
                    EDocFileMetadata.meta = new EDocFileMetadata();
                }

				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}

		/// <summary>
		/// Builds the map on the first call and caches it under "esDefault", mapping each column to
		/// its default provider type.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();			
				
				meta.AddTypeMap("FileId", new esTypeMap("uniqueidentifier", "System.Guid"));					
				meta.AddTypeMap("FileName", new esTypeMap("nvarchar", "System.String"));			
				// The default map stores file content as an image column holding a byte array.
				meta.AddTypeMap("FileContent", new esTypeMap("image", "System.Byte[]"));			
				meta.AddTypeMap("FileUsageType", new esTypeMap("int", "System.Int32"));			
				
				meta.Source = "EDocFile";
				meta.Destination = "EDocFile";
				
				meta.spInsert = "proc_EDocFileInsert";				
				meta.spUpdate = "proc_EDocFileUpdate";		
				meta.spDelete = "proc_EDocFileDelete";
				meta.spLoadAll = "proc_EDocFileLoadAll";
				meta.spLoadByPrimaryKey = "proc_EDocFileLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return m_providerMetadataMaps["esDefault"];
		}
		#endregion
		
		#region SQLITE

		static private int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(EDocFileMetadata))
			{
				if (EDocFileMetadata.mapDelegates == null)
				{
					EDocFileMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}

                if (EDocFileMetadata.meta == null)
                {
                    EDocFileMetadata.meta = new EDocFileMetadata();
                }

				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}
			return 0;
		}
		
		/// <summary>
		/// In the SQLite map, FileId is stored as nvarchar text, the content as a blob and the
		/// usage type as an integer.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();			
				
				meta.AddTypeMap("FileId", new esTypeMap("nvarchar", "System.String"));					
				meta.AddTypeMap("FileName", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("FileContent", new esTypeMap("blob", "System.Byte[]"));			
				meta.AddTypeMap("FileUsageType", new esTypeMap("integer", "System.Int32"));			
				
				meta.Source = "EDocFile";
				meta.Destination = "EDocFile";
				
				meta.spInsert = "proc_EDocFileInsert";				
				meta.spUpdate = "proc_EDocFileUpdate";		
				meta.spDelete = "proc_EDocFileDelete";
				meta.spLoadAll = "proc_EDocFileLoadAll";
				meta.spLoadByPrimaryKey = "proc_EDocFileLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return m_providerMetadataMaps["SQLITE"];
		}
		#endregion

		#endregion

		#region ColumnNames
		/// <summary>
		/// These constants match the column names registered in the constructor, and the entity
		/// properties use them to read and write values.
		/// </summary>
		public class ColumnNames
		{ 
			public const string FileId = "FileId";
			public const string FileName = "FileName";
			public const string FileContent = "FileContent";
			public const string FileUsageType = "FileUsageType";
		}
		#endregion
	
		#region PropertyNames
		public class PropertyNames
		{
			public const string FileId = "FileId";
			public const string FileName = "FileName";
			public const string FileContent = "FileContent";
			public const string FileUsageType = "FileUsageType";
		}
		#endregion
		
	}
}
