using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using System.ComponentModel;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalWelletro
{
	#region esVersion
	
	/// <summary>
	/// Encapsulates the 'Version' table
	/// </summary>

	[Serializable]
	[DataContract]
	abstract public class esVersion : esEntity
	{
		/// <summary>
		/// Used internally by the entity's hierarchical properties.
		/// </summary>
		[NonSerialized]
		private esVersion.esStrings esstrings;
		[IgnoreDataMember]
		private VersionQuery query;

		#region LoadByPrimaryKey
		
		/// <summary>
		/// Loads an entity from the database using it's Primary Key.
		/// </summary>
		/// <param name="versionId"></param>
		/// <returns>Returns true upon succes, false otherwise.</returns>	
		public virtual bool LoadByPrimaryKey(System.Guid versionId)
		{			
			// The access mode comes from the connection. The overload below lets a caller override
			// it per call.
			if (base.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(versionId); 
			else
				return LoadByPrimaryKeyStoredProcedure(versionId);
		}

		/// <summary>
		/// Loads an entity from the database using an SqlAccessType
		/// </summary>
		/// <param name="sqlAccessType">An SqlAccessType enum.</param>
		/// <param name="versionId"></param>
		/// <returns></returns>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid versionId)
		{			
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(versionId); 
			else
				return LoadByPrimaryKeyStoredProcedure(versionId);
		}

		/// <summary>
		/// Loads an entity from the database with a WHERE clause on the Primary Key(s).
		/// This method uses dynamic SQL to load the entity.
		/// </summary>
		/// <param name="versionId"></param>
		/// <returns>Returns true upon succes, false otherwise.</returns>
		private bool LoadByPrimaryKeyDynamic(System.Guid versionId)
		{
			VersionQuery query = new VersionQuery();
		    query.Where(query.VersionId == versionId);
		    return Load(query);
		}
		
		/// <summary>
		/// Loads an entity from the database using the stored procedure provider 
		/// accessed via esProviderFactory. May only be used with databases that 
		/// implement stored procedures.
		/// </summary>
		/// <param name="versionId"></param>
		/// <returns>Returns true upon succes, false otherwise.</returns>
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid versionId)
		{
			esParameters parms = new esParameters();
			parms.Add("VersionId",versionId);

		    // Requires the provider map to name spLoadByPrimaryKey and the database to have that
		    // procedure.
		    return base.Load(esQueryType.StoredProcedure, base.es.spLoadByPrimaryKey, parms);
		}
		
		#endregion
		
		#region Properties


		/// <summary>
		/// Maps to Version.VersionId
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Nullable<System.Guid> VersionId
		{
			get
			{
				return base.GetSystemGuid(VersionMetadata.ColumnNames.VersionId);
			}
			
			set
			{
				if(base.SetSystemGuid(VersionMetadata.ColumnNames.VersionId, value))
					OnPropertyChanged(VersionMetadata.PropertyNames.VersionId);
			}
		}		
		
		/// <summary>
		/// Maps to Version.Version
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Nullable<System.Int32> Version
		{
			get
			{
				return base.GetSystemInt32(VersionMetadata.ColumnNames.Version);
			}
			
			set
			{
				if(base.SetSystemInt32(VersionMetadata.ColumnNames.Version, value))
					OnPropertyChanged(VersionMetadata.PropertyNames.Version);
			}
		}		
		
		/// <summary>
		/// Maps to Version.MigrationDate
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Nullable<System.DateTime> MigrationDate
		{
			get
			{
				return base.GetSystemDateTime(VersionMetadata.ColumnNames.MigrationDate);
			}
			
			set
			{
				if(base.SetSystemDateTime(VersionMetadata.ColumnNames.MigrationDate, value))
					OnPropertyChanged(VersionMetadata.PropertyNames.MigrationDate);
			}
		}
		
		#endregion
		
		#region String Properties

		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys) 
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}
		
		public override void SetProperty(string name, object value)
		{
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// A null value always takes this string branch, and the string converters store a
				// null VersionId, and a null or empty Version or MigrationDate, as null.
				if (value == null || value is System.String)
				{
					switch (name)
					{
						case "VersionId":				this.str().VersionId					= (string)value; break;						
						case "Version":					this.str().Version						= (string)value; break;						
						case "MigrationDate":			this.str().MigrationDate				= (string)value; break;						
						default: break;
					}
				}
				else
				{
					// Non-string values are assigned only when the runtime type matches exactly.
					// For example, a long for Version is not assigned, yet the change notification
					// below is still raised.
					switch (name)
					{
						case "VersionId":
						
							if (value == null || value is System.Guid)
								this.VersionId						= (System.Nullable<System.Guid>)value;
							OnPropertyChanged(VersionMetadata.PropertyNames.VersionId);
							break;
						case "Version":
						
							if (value == null || value is System.Int32)
								this.Version						= (System.Nullable<System.Int32>)value;
							OnPropertyChanged(VersionMetadata.PropertyNames.Version);
							break;
						case "MigrationDate":
						
							if (value == null || value is System.DateTime)
								this.MigrationDate					= (System.Nullable<System.DateTime>)value;
							OnPropertyChanged(VersionMetadata.PropertyNames.MigrationDate);
							break;
						default: break;
					}
				}
			}
			else if (this.ContainsColumn(name))
			{
				this.SetColumn(name, value);
			}
			else
			{
				// Names that are neither properties nor columns throw, so SetProperties stops at
				// the first unknown key. Keys already applied stay set.
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}


		public esVersion.esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esVersion.esStrings(this);
			}
			
			return esstrings;
		}
		#endregion

		protected override IMetadata Meta
		{
			get { return VersionMetadata.Meta(); }
		}
		
		public VersionQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new VersionQuery();
					this.InitQuery(query);
				}
				return this.query;
			}
		}
		
		public bool Load(VersionQuery query)
		{
			// The given query replaces any cached one. Later Query accesses return it with its
			// filters, not a fresh query.
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		protected void InitQuery(VersionQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			// An existing connection on the query is kept. Only a query without one inherits this
			// entity's connection.
			if (!query.es2.HasConnection)
				query.es2.Connection = this.Connection;
		}
		#region esStrings

		[Serializable]
		public sealed class esStrings
		{
			public esStrings(esVersion entity)
			{
				this.entity = entity;
			}
			
			public System.String VersionId
			{
				get
				{
					System.Nullable<System.Guid> data = entity.VersionId;
					return (data == null) ? String.Empty : data.ToString();
				}
				set
				{
					// Null is stored as null; Guid parsing throws on malformed text.
					entity.VersionId = value == null ? (System.Guid?)null : new System.Guid(value);
				}
			}
			
			public System.String Version
			{
				get
				{
					System.Nullable<System.Int32> data = entity.Version;
					return (data == null) ? String.Empty : data.ToString();
				}
				set
				{
					// Null or empty text is stored as null. Convert.ToInt32 throws FormatException
					// on non-numeric text and OverflowException outside the Int32 range.
					entity.Version = string.IsNullOrEmpty(value) ? (System.Int32?)null : System.Convert.ToInt32(value);
				}
			}
			
			public System.String MigrationDate
			{
				get
				{
					System.Nullable<System.DateTime> data = entity.MigrationDate;
					// ToString uses the current culture too, so a round trip through this property
					// is only stable on the same culture.
					return (data == null) ? String.Empty : data.ToString();
				}
				set
				{
					// Parsing uses the current culture. Text such as "03/04/2020" can map to
					// different dates on different machines.
					entity.MigrationDate = string.IsNullOrEmpty(value) ? (System.DateTime?)null : System.Convert.ToDateTime(value);
				}
			}
			
	
			private esVersion entity;
		}
		#endregion
	}
	
	#endregion
	
	#region esVersionCollection
	
	/// <summary>
	/// Encapsulates a collection of Version records.
	/// </summary>	
	[Serializable]
	abstract public class esVersionCollection : esEntityCollection<Version>
	{
		private VersionQuery query;

		/// <summary>
		/// A public field, so callers can set it false to skip the retry wrapper entirely.
		/// </summary>
		public bool RetryOperations = true;
        

		protected override IMetadata Meta
		{
			get	{ return VersionMetadata.Meta(); }
		}

		protected override string GetCollectionName()
		{
			return "VersionCollection";
		}
		
		[BrowsableAttribute(false)]
		public VersionQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new VersionQuery();
					InitQuery(this.query);
				}
				return this.query;
			}
        }
		
		public bool Load(VersionQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

		#region SaveCollectionWithRetry
		
		/// <summary>
		/// RetryOperations works as a reentrancy guard. While SaveCollectionWithRetry runs, the
		/// flag is false, so any nested Save on this collection goes straight to base.Save instead
		/// of starting another retry loop.
		/// </summary>
		override public void Save()
		{			
			if (RetryOperations == true)
			{		
				RetryOperations = false;
				try
				{
					ZalroRix.Shared.DAL.DalShared.DalDBManager.SaveCollectionWithRetry(this);
				}
				finally
				{
					// Reset in finally, so a failed save still leaves later Save calls using the
					// retry path.
					RetryOperations = true;
				}
			}
			else
			{
				base.Save();
			}
		}

		#endregion

		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new VersionQuery();
				InitQuery(this.query);
			}
			return this.query;
		}
		
		protected void InitQuery(VersionQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			if (!query.es2.HasConnection)
				query.es2.Connection = this.Connection;
		}
		
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((VersionQuery)query);
		}
	}	
	#endregion
	
	#region esVersionQuery
	
	/// <summary>
	/// Encapsulates a query object for working with Version 
	/// collection class.
	/// </summary>	
	[Serializable]
	abstract public class esVersionQuery : esDynamicQuery
	{
		protected override IMetadata Meta
		{
			get
			{
				return VersionMetadata.Meta();
			}
		}
		
		#region MyScalars

		public esQueryItem VersionId
		{
			 get { return new esQueryItem(this, VersionMetadata.ColumnNames.VersionId, esSystemType.Guid); }
		}

		public esQueryItem Version
		{
			 get { return new esQueryItem(this, VersionMetadata.ColumnNames.Version, esSystemType.Int32); }
		}

		public esQueryItem MigrationDate
		{
			 get { return new esQueryItem(this, VersionMetadata.ColumnNames.MigrationDate, esSystemType.DateTime); }
		}

		#endregion
		
	}	
	#endregion
	
	#region esVersionProxyStub
	/// <summary>
	/// This class provides a light proxy over the Version
	/// entity. It allows a caller to instantiate a disconnected stub proxy
	/// that has this classes interface (public properties). Necessary for WCF 
	/// services that don't allow ISerializable objects to be public class properties.  
	/// Only public properties are serialized. You can use the public constructors as
	/// strongly typed types in public properties and WCF also creates this
	/// proper stub at the client proxy.
	/// </summary>
	[Serializable]
	[XmlType(TypeName = "VersionProxyStub")]
	public class VersionProxyStub
	{
		/// <summary>
		/// Internal Version entity.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		public Version entity;
		
		/// <summary>
		/// Needed to track this entity's IsDirty state only when clients or the 
		/// server wants to.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity = null;
		
		/// <summary>
		/// When set, only the modified columns of the entity are serialized.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly = false;

		/// <summary>
		/// Public default constructor.
		/// </summary>	
		public VersionProxyStub() 
		{
			this.theEntity = this.entity = new Version();
		}
		
		/// <summary>
		/// Public constructor.
		/// </summary>	
		public VersionProxyStub(Version obj) 
		{
			this.theEntity = this.entity = obj;
		}
		
		/// <summary>
		/// Public constructor.
		/// </summary>	
		public VersionProxyStub(Version obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		
		/// <summary>
		/// Implicitly casts from a proxy stub to an Version.
		/// </summary>		
		/// <param name="entity">An VersionProxyStub object.</param>
		/// <returns>A valid Version object.</returns>	
		public static implicit operator Version(VersionProxyStub entity)
		{
			// Reads through Entity, so a stub without an entity yields a new empty Version rather
			// than null.
			return entity.Entity;
		}
		
		public System.Type GetEntityType()
		{
			return typeof(Version);
		}
		
		#region Object Model Property Maps
		
		public System.Nullable<System.Guid> VersionId
		{
			get
			{
				// A deleted entity's current values are not readable, so the key comes from the
				// original values. Unlike the other properties, this is not filtered by
				// IncludeColumn, so the key is always sent.
				if (this.Entity.es.IsDeleted)
					return	(System.Nullable<System.Guid>)this.Entity.GetOriginalColumnValue(VersionMetadata.ColumnNames.VersionId);
				else
					return Entity.VersionId;
			}
			
			set { this.Entity.VersionId = value; }
		}
		
		public System.Nullable<System.Int32> Version
		{
            get
            {
                if (this.IncludeColumn(VersionMetadata.ColumnNames.Version))
                    return Entity.Version;
                else
                    return null;
            }
			
			set { this.Entity.Version = value; }
		}
		
		public System.Nullable<System.DateTime> MigrationDate
		{
            get
            {
                if (this.IncludeColumn(VersionMetadata.ColumnNames.MigrationDate))
                    return Entity.MigrationDate;
                else
                    return null;
            }
			
			set { this.Entity.MigrationDate = value; }
		}
		

		#endregion

		#region IsDirty Property Events Map
		
		public string esRowState
		{
			get { return this.TheRowState; }
			set { this.TheRowState = value; }
		}

		
		#endregion

		#region Collections Property
		
		public List<String> ModifiedColumns
		{
			get	{ return this.Entity.es.ModifiedColumns; }
			// Setting appends to the existing list rather than replacing it, so duplicates are
			// possible if it is set twice.
			set { foreach(string column in value) this.Entity.es.ModifiedColumns.Add(column); }
		}	
		#endregion
	
		#region ExtraColumns Property
	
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
		
		#region _x_ExtraColumns
		
		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns", typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns
		{
			get 
			{
				Dictionary<string, object> data = this.Entity.GetExtraColumns();
				// Built fresh on every read. Changes to the returned array do not reach the
				// entity.
				System.Collections.DictionaryEntry[] array = new System.Collections.DictionaryEntry[data.Count];
			
				int i = 0;
				foreach(KeyValuePair<string, object> pair in data)
				{
					System.Collections.DictionaryEntry de = new System.Collections.DictionaryEntry();
					de.Key = pair.Key;
					de.Value = pair.Value;
					array[i] = de;
					i++;				
				}
			
				return array;
			}
			set 
			{
				Dictionary<string, object> dict = new Dictionary<string, object>();	    	    
				for (int n = 0; n < value.Length; n++)
				{
					dict.Add((string)value[n].Key, value[n].Value);
				}
				this.Entity.SetExtraColumns(dict);
			}
		}
		
		#endregion
		
		#endregion
		
		/// <summary>
		/// Used internally by the client and server to manage the proxy object.
		/// </summary>
		[XmlIgnore]
		public Version Entity
		{
			get 
			{
				// A stub built by a deserializer through the parameterless path still gets an
				// entity here. theEntity is kept in step so row-state handling works.
				if(this.entity == null)
					this.theEntity = this.entity = new Version();
				return this.entity;
			}
			// Both fields are replaced, so row state and column filtering use the new entity.
			set	{ this.theEntity = this.entity = value; }
		}

		/// <summary>
		/// Used internally for the proxy stub serialization. Do not call.
		/// </summary>
		protected string TheRowState
		{
			get
			{
				// Used by esRowState, which serializers read and write as a plain string.
				return theEntity.es.RowState.ToString();
			}
			set
			{
				// AcceptChanges first clears any existing state, so the row ends in exactly the
				// state named. Unrecognised strings leave the entity unchanged.
				switch (value)
				{
					case "Unchanged": 
						theEntity.AcceptChanges(); 
						break;
					case "Added": 
						theEntity.AcceptChanges();
						theEntity.es.RowState = esDataRowState.Added;
						break;
					case "Modified": 
						List<string> modified = new List<string>(theEntity.es.ModifiedColumns);
						theEntity.AcceptChanges();
						theEntity.es.RowState = esDataRowState.Modified;
						theEntity.es.ModifiedColumns.AddRange(modified);
						break;
					case "Deleted": 
						theEntity.AcceptChanges();
						// Marking as deleted after AcceptChanges leaves the entity deleted with
						// its current values as originals. The VersionId getter can therefore
						// still read the key.
						theEntity.MarkAsDeleted();
						break;	
					default: 
						break;
				}
			}
		}
		
		/// <summary>
		/// Used internally for the server to manage the proxy IsDirty logic.
		/// </summary>
		/// <param name="columnName">Used internally.</param>
		/// <returns>Returns true if this column should be send in server to client serialization.</returns>
		protected bool IncludeColumn(string columnName)
		{
			// With dirtyColumnsOnly set, only modified columns are sent, even for deleted rows.
			// Otherwise every column is sent unless the row is deleted.
			bool include = false;

			if (this.dirtyColumnsOnly)
			{
				if (theEntity.es.ModifiedColumns != null && 
					theEntity.es.ModifiedColumns.Contains(columnName))
				{
					include = true;
				}
			}
			else if(!theEntity.es.IsDeleted) // deleted objects are not processed further
			{
				include = true;
			}

			return include;
		}
	}
	#endregion


	#region esVersionCollectionProxyStub
	/// <summary>
	/// This class provides a light proxy over the VersionCollection
	/// entity. It allows a caller to instantiate a disconnected stub proxy
	/// that has this classes interface (public properties). Necessary for WCF 
	/// services that don't allow ISerializable objects to be public class properties.  
	/// Only public properties are serialized, using XmlSerializer.
	/// You can use the public constructors as strongly typed types in public properties and 
	/// WCF also creates this proper stub at the client proxy.
	/// </summary>
	[Serializable]
	[XmlType(TypeName = "VersionCollectionProxyStub")]
	public class VersionCollectionProxyStub
	{
		/// <summary>
		/// Manages the records of the entity collection.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		private VersionCollection _coll;
		
		/// <summary>
		/// Array list of VersionProxyStub.
		/// </summary>
		public List<VersionProxyStub> Collection = new List<VersionProxyStub>();
		
		/// <summary>
		/// Protected constructor so that developers can't instantiate.
		/// </summary>
		protected VersionCollectionProxyStub()
		{
		}
		
		/// <summary>
		/// Public constructor.
		/// </summary>	
		public VersionCollectionProxyStub(esEntityCollection<Version> coll) : this(coll, false, false)
		{
		}

		/// <summary>
		/// Public constructor for use only WCF Data Service. Do not call directly.
		/// </summary>	
		public VersionCollectionProxyStub(esEntityCollection<Version> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false)
		{
		}
		
		/// <summary>
		/// Implicitly casts from a proxy stub to an VersionCollection
		/// </summary>		
		/// <param name="proxyStubCollection">An VersionCollectionProxyStub object.</param>
		/// <returns>A valid VersionCollection object.</returns>	
		public static implicit operator VersionCollection(VersionCollectionProxyStub proxyStubCollection)
		{
			// Repeated casts return the same cached collection instance.
			return proxyStubCollection.GetCollection();
		}
		
		public System.Type GetEntityType()
		{
			return typeof(Version);
		}
		
		/// <summary>
		/// Public constructor.
		/// For internal use only and is called by the WCF service API.
		/// </summary>	
		/// <param name="coll">An VersionCollection object to use in the poco list.</param>
		/// <param name="dirtyRowsOnly">True means only changed and deleted entities will be sent
		/// to a WCF service client, default set to false. If server returns something to the client
		/// should always be set to false. </param>
		/// <param name="dirtyColumnsOnly">Only send changed columns, default set to false.</param>
		public VersionCollectionProxyStub(esEntityCollection<Version> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			#region Proxy Collection Management
			foreach (Version entity in coll)
			{
				// Deleted and detached rows are skipped here. Deleted rows are added from
				// DeletedEntities below, and detached rows are never sent.
				switch (entity.RowState)
				{
					// With dirtyRowsOnly, unchanged rows are dropped and only added, modified and
					// deleted rows are sent.
					case esDataRowState.Unchanged: if (dirtyRowsOnly) continue; break;
					case esDataRowState.Added: break;
					case esDataRowState.Modified: break;
					default: continue;
				}					
				this.Collection.Add(new VersionProxyStub(entity, dirtyColumnsOnly));
			}
			
			//we must include the deleted items as well
			if (coll.es.DeletedEntities != null)
			{
				// Deleted rows are no longer in the enumerated collection, so without this step
				// their deletions would not reach the other side.
				foreach (Version entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new VersionProxyStub(entity, dirtyColumnsOnly));
				}
			}			
			#endregion
		}
		
		/// <summary>
		/// Server side consumption. To allow the server to use the collection easily.
		/// </summary>
		/// <returns></returns>
		public VersionCollection GetCollection()
		{
			// Built once and cached. Stubs added to Collection after the first call are not
			// attached.
			if (this._coll == null)
			{
				this._coll = new VersionCollection();
				
				foreach (VersionProxyStub proxy in this.Collection)
				{
					// Attaching keeps each entity's row state, as restored through esRowState, so
					// a later save applies inserts, updates and deletes.
					this._coll.AttachEntity(proxy.Entity);
				}
			}
			return this._coll;
		}
		
	}
	#endregion
}
