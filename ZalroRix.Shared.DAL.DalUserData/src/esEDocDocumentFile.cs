#region Using Directives
using System;

using ZalroRix.Shared.DAL.DalShared; 

using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

using System.Collections;
using System.Collections.Generic;

using System.ComponentModel;
using System.Runtime.Serialization;
#endregion
#region Generated Entity EntityDalUserData.DocumentHandler.EDocDocumentFile
namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Encapsulates the 'EDocDocumentFile' table
	/// </summary>
	[Serializable]
	[DataContract]
	public abstract class esEDocDocumentFile : EntitySpaces.Core.esEntity
	{
		#region ParentEDocDocumentByDocumentId - Zero To One
		
		/// <summary>
		/// This is a cached parent reference; the DocumentId setter clears it whenever the key
		/// actually changes.
		/// </summary>
		[CLSCompliant(false)]
		protected internal EDocDocument _UpToEDocDocumentByDocumentId;		
		#endregion
		
		#region ParentEDocFileByFileId - Zero To One
		
		/// <summary>
		/// This is a cached parent reference; the FileId setter clears it whenever the key actually
		/// changes.
		/// </summary>
		[CLSCompliant(false)]
		protected internal EDocFile _UpToEDocFileByFileId;		
		#endregion
		
		#region Static Query Methods
		/// <summary>
		/// Loads a single row of entity.
		/// </summary>
		/// <param name="documentId">DB-Type: uniqueidentifier, Allow-Nulls: True </param>
		/// <param name="fileId">DB-Type: uniqueidentifier, Allow-Nulls: True </param>
		public virtual bool LoadByPrimaryKey(System.Guid documentId, System.Guid fileId)
		{
		
			// The connection's access type decides between a dynamic query and the stored
			// procedure set as spLoadByPrimaryKey.
			if (this.es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(documentId, fileId);
			else
				return LoadByPrimaryKeyStoredProcedure(documentId, fileId);
		}
		/// <summary>
		/// Loads a single row of entity.
		/// </summary>
		/// <param name="sqlAccessType">EntitySpaces.Interfaces.esSqlAccessType.StoredProcedure or EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL</param>
		/// <param name="documentId">DB-Type: uniqueidentifier, Allow-Nulls: True </param>
		/// <param name="fileId">DB-Type: uniqueidentifier, Allow-Nulls: True </param>
		public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.Guid documentId, System.Guid fileId)
		{
			if (sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(documentId, fileId);
			else
				return LoadByPrimaryKeyStoredProcedure(documentId, fileId);
		}

		private bool LoadByPrimaryKeyDynamic(System.Guid documentId, System.Guid fileId)
		{
			EDocDocumentFileQuery query = new EDocDocumentFileQuery();
	        // Both key parts are matched, so the load finds at most the one link between this
	        // document and this file.
	        query.Where(
							       query.DocumentId == documentId
							       ,query.FileId == fileId
				        );
			return this.Load(query);
		}

		private bool LoadByPrimaryKeyStoredProcedure(System.Guid documentId, System.Guid fileId)
		{
			EntitySpaces.Interfaces.esParameters parms = new EntitySpaces.Interfaces.esParameters();
			// Parameter names must match the stored procedure's parameter names exactly.
			parms.Add("DocumentId",documentId);
			parms.Add("FileId",fileId);
			return base.Load(EntitySpaces.DynamicQuery.esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		
		}
		#endregion
		#region Properties

		#region DocumentId
				
		/// <summary>
		/// Maps to EDocDocumentFile.DocumentId
		/// </summary>
		/// <remarks>
		///		DataTypes: (uniqueidentifier) System.Guid->System.Nullable`1[System.Guid]
		///	</remarks>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Guid> DocumentId
		{
			get
			{
				return base.GetSystemGuid(EDocDocumentFileMetadata.ColumnNames.DocumentId);
			}
			
			set
			{
				// SetSystemGuid returns true only on a real change, so events fire and the cached
				// parent is dropped only then.
				if(base.SetSystemGuid(EDocDocumentFileMetadata.ColumnNames.DocumentId, value))
				{
					// The old parent no longer matches the new key, so it is cleared and reloaded
					// lazily on next access.
					this._UpToEDocDocumentByDocumentId = null;
					this.OnPropertyChanged("UpToEDocDocumentByDocumentId");
					this.OnPropertyChanged("DocumentId");
				}
			}
		}	
		#endregion
		
		#region FileId
				
		/// <summary>
		/// Maps to EDocDocumentFile.FileId
		/// </summary>
		/// <remarks>
		///		DataTypes: (uniqueidentifier) System.Guid->System.Nullable`1[System.Guid]
		///	</remarks>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Guid> FileId
		{
			get
			{
				return base.GetSystemGuid(EDocDocumentFileMetadata.ColumnNames.FileId);
			}
			
			set
			{
				if(base.SetSystemGuid(EDocDocumentFileMetadata.ColumnNames.FileId, value))
				{
					this._UpToEDocFileByFileId = null;
					this.OnPropertyChanged("UpToEDocFileByFileId");
					this.OnPropertyChanged("FileId");
				}
			}
		}	
		#endregion
		

		#endregion
		
		#region Query Logic
		
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
				this.SetProperty(propertyName, values[propertyName]);
		}
		
		public override void SetProperty(string name, object value)
		{
			// Names not in the metadata fall back to extra columns on the row; a name found in
			// neither throws.
			if (EDocDocumentFileMetadata.Meta().Columns.FindByPropertyName(name) == null)
			{
				if (base.ContainsColumn(name))
					base.SetColumn(name, value);
				else
					throw new Exception("SetProperty Error: '" + name + "' not found");
			}
			else
			{			
				// Strings, and null, go through str(), where null or empty text clears the key and
				// malformed text makes the Guid constructor throw.
				if (value == null || value is System.String)
				{
					switch (name)
					{		
						case "DocumentId":		
							this.str().DocumentId = (string)value;
							break;
							
						case "FileId":		
							this.str().FileId = (string)value;
							break;
							
						default:
							break;
					}
				}
				else
				{
					switch (name)
					{		
						case "DocumentId":		
							// A value of any other non-string type is ignored, but the change
							// event is still raised.
							if (value == null || value is System.Guid)
								this.DocumentId = (System.Nullable<System.Guid>)value;
							this.OnPropertyChanged("DocumentId");
							break;
							
						case "FileId":		
							if (value == null || value is System.Guid)
								this.FileId = (System.Nullable<System.Guid>)value;
							this.OnPropertyChanged("FileId");
							break;
							
						default:
							break;
					}
				}
			}		
		}
		
		public esStrings str()
		{
			if (esstrings == null)
			{
	    		esstrings = new esStrings(this);
			}

			return esstrings;
		}
			
		#region esStrings
		public sealed class esStrings
		{		
			public esStrings(esEDocDocumentFile entity)
			{
				this.entity = entity;
			}
			
			public System.String DocumentId
			{
				get
				{					
					// A null Guid converts to an empty string rather than null.
					return Convert.ToString(entity.DocumentId);
				}
				
				set
				{
					// A null or empty string clears the key; new Guid throws FormatException on
					// malformed text.
					if (String.IsNullOrEmpty(value))
						entity.DocumentId = null;
					else
						entity.DocumentId = new System.Guid(value);
				}
			}
					
			public System.String FileId
			{
				get
				{					
					return Convert.ToString(entity.FileId);
				}
				
				set
				{
					if (String.IsNullOrEmpty(value))
						entity.FileId = null;
					else
						entity.FileId = new System.Guid(value);
				}
			}
			

			private esEDocDocumentFile entity;
		}
		#endregion
		
		/// <summary>
		/// The string helper is rebuilt lazily after deserialization, because this field is not
		/// serialized.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings;
		#endregion
		
		#region Query Logic
		[System.Runtime.Serialization.IgnoreDataMember]
		private EDocDocumentFileQuery query;
		
		/// <summary>
		/// Used internally.
		/// </summary>		
		protected override EntitySpaces.Interfaces.IMetadata Meta
		{
			get
			{
				return EDocDocumentFileMetadata.Meta();
			}
		}
		
		/// <summary>
		/// Provides access to the query that was used to load an object.
		/// </summary>
		public EDocDocumentFileQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new EDocDocumentFileQuery();
					this.InitQuery(query);
				}

				return this.query;
			}
		}

		/// <summary>
		/// Used internally.
		/// </summary>
		public bool Load(EDocDocumentFileQuery query)
		{
			// The given query replaces any cached one and is bound to this entity's connection
			// before it loads.
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		/// <summary>
		/// Used internally.
		/// </summary>
		/// <param name="query"></param>
		protected void InitQuery(EDocDocumentFileQuery query)
		{
			query.OnLoadDelegate = new EntitySpaces.Interfaces.esDynamicQuery.QueryLoadedDelegate(this.OnQueryLoaded);
			
			// A query that already has its own connection keeps it; otherwise it borrows the
			// entity's connection.
			if(!query.es2.HasConnection)			
			{
				query.es2.Connection = ((EntitySpaces.Core.IEntity)(this)).Connection;
			}
		}
		
		#endregion
	}



	[Serializable]
	public abstract class esEDocDocumentFileCollection : EntitySpaces.Core.esEntityCollection<EDocDocumentFile>
	{
		#region Zero To One

		#endregion
		

		protected override string GetCollectionName()
		{
			return "EDocDocumentFileCollection";
		}
		#region Query Logic
		protected void InitQuery(EDocDocumentFileQuery query)
		{
			query.OnLoadDelegate = new EntitySpaces.Interfaces.esDynamicQuery.QueryLoadedDelegate(this.OnQueryLoaded);
			
			if(!query.es2.HasConnection)			
			{
				query.es2.Connection = ((EntitySpaces.Core.IEntityCollection)(this)).Connection;
			}
		}

		protected override void HookupQuery(EntitySpaces.Interfaces.esDynamicQuery query)
		{
			this.InitQuery((EDocDocumentFileQuery)query);
		}
			
		[System.ComponentModel.Browsable(false)]
		public EDocDocumentFileQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new EDocDocumentFileQuery();
					this.InitQuery(query);
				}

				return this.query;
			}
		}
		
		public bool Load(EDocDocumentFileQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		/// <summary>
		/// The flag guards against re-entry: SaveCollectionWithRetry is expected to call Save
		/// again, which then reaches base.Save instead of looping.
		/// </summary>
		public bool RetryOperations = true;

		public override void Save()
		{
			if (this.RetryOperations)
			{
				// The flag is cleared before the retrying save and restored in finally, so an
				// exception cannot leave retries disabled for later saves.
				this.RetryOperations = false;

				try
				{
					DalShared.DalDBManager.SaveCollectionWithRetry(this);
				}
				finally
				{
					this.RetryOperations = true;
				}
			}
			else
			{
				base.Save();
			}
		}

		/// <summary>
		/// Used internally. 
		/// </summary>
		/// <returns></returns>
		protected override EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new EDocDocumentFileQuery();
				this.InitQuery(query);
			}

			return this.query;
		}
		
		#endregion

		private EDocDocumentFileQuery query;		

	
		override protected EntitySpaces.Interfaces.IMetadata Meta
		{
			get
			{
				return EDocDocumentFileMetadata.Meta();
			}
		}
	}


	[Serializable]
	public abstract class esEDocDocumentFileQuery : EntitySpaces.Interfaces.esDynamicQuery
	{		
		override protected EntitySpaces.Interfaces.IMetadata Meta
		{
			get
			{
				return EDocDocumentFileMetadata.Meta();
			}
		}
	
		#region Columns
		
		public EntitySpaces.DynamicQuery.esQueryItem DocumentId
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, EDocDocumentFileMetadata.ColumnNames.DocumentId, EntitySpaces.DynamicQuery.esSystemType.Guid); }
		} 
		
		public EntitySpaces.DynamicQuery.esQueryItem FileId
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, EDocDocumentFileMetadata.ColumnNames.FileId, EntitySpaces.DynamicQuery.esSystemType.Guid); }
		} 

		#endregion
	}

}

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Proxy Stub class for the Entity <see cref="EDocDocumentFile"/>.
	/// Used for serialization.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType("EDocDocumentFileProxyStub")]
	public class EDocDocumentFileProxyStub
	{
		/// <summary>
		/// Optional reference to true if loaded from esProviderObject.
		/// </summary>
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[CLSCompliant(false)]
		public EDocDocumentFile entity;

		/// <summary>
		/// Optional reference to the actual entity.
		/// </summary>
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[CLSCompliant(false)]
		protected EntitySpaces.Core.esEntity theEntity;
		
		/// <summary>
		/// Optional flag which causes GetProperties() to include just dirty columns.
		/// </summary>
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		protected bool dirtyColumnsOnly;
		
		/// <summary>
		/// Default ctor.
		/// </summary>
		public EDocDocumentFileProxyStub()
		{
			theEntity = entity = new EDocDocumentFile();
		}
		
		/// <summary>
		/// Ctor.
		/// </summary>
		/// <param name="obj">Required - the proxy stub wraps the entity in an object oriented way to extend and simplify functionality.</param>
		public EDocDocumentFileProxyStub(EDocDocumentFile obj)
		{
			theEntity = entity = obj;
		}
		
		/// <summary>
		/// Ctor.
		/// </summary>
		/// <param name="obj">Required - the proxy stub wraps the entity in an object oriented way to extend and simplify functionality.</param>
		/// <param name="dirtyColumnsOnly">Optional - if true only dirty columns are loaded.</param>
		public EDocDocumentFileProxyStub(EDocDocumentFile obj, bool dirtyColumnsOnly)
		{
			theEntity = entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}

		/// <summary>
		/// Implicit operator which allows the proxy stub to get back an esEntity.
		/// </summary>
		/// <param name="entity">The proxy stub.</param>
		public static implicit operator DalUserData.EDocDocumentFile(EDocDocumentFileProxyStub entity)
		{
			return entity.Entity;
		}
		
		/// <summary>
		/// Gets the type of the EDocDocumentFileProxyStub.
		/// </summary>
		/// <returns></returns>
		public Type GetEntityType()
		{
			return typeof(EDocDocumentFile);
		}



		#region Entity Properties
		
				
		/// <summary>
		/// Internal class generated from the column EDocDocumentFile.DocumentId.
		/// </summary>
		public System.Nullable<System.Guid> DocumentId
		{
			get
			{
				// A deleted row reports its original key values, because its current values are
				// not readable once it is marked deleted.
				return this.Entity.es.IsDeleted ? (System.Nullable<System.Guid>)this.Entity.GetOriginalColumnValue(EDocDocumentFileMetadata.ColumnNames.DocumentId) : this.Entity.DocumentId;
			}
			set
			{
				this.Entity.DocumentId = value;
			}
		}

		/// <summary>
		/// Internal class generated from the column EDocDocumentFile.FileId.
		/// </summary>
		public System.Nullable<System.Guid> FileId
		{
			get
			{
				return this.Entity.es.IsDeleted ? (System.Nullable<System.Guid>)this.Entity.GetOriginalColumnValue(EDocDocumentFileMetadata.ColumnNames.FileId) : this.Entity.FileId;
			}
			set
			{
				this.Entity.FileId = value;
			}
		}



		
		#region RowState
		
		/// <summary>
		/// Internal property
		/// </summary>
		public string esRowState
		{
			get
			{
				return TheRowState;
			}
			set
			{
				TheRowState = value;
			}
		}
		
		public System.Collections.Generic.List<string> ModifiedColumns
		{
			get 
			{        		
				return this.Entity.es.ModifiedColumns;
			}
			set
			{
				// The setter appends to the existing list instead of replacing it, so names
				// already present are kept and duplicates are possible.
				this.Entity.es.ModifiedColumns.AddRange(value);
			}
		}
		#endregion

		#region Extra Columns

		/// <summary>
		/// Dictionary used to stuff additional columns for advanced queries.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public System.Collections.Generic.Dictionary<string, object> esExtraColumns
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

		/// <summary>
		/// Internal class Used for reconstituting the esEntity item.
		/// </summary>
		[System.Xml.Serialization.XmlArray("_x_ExtraColumns")]
		[System.Xml.Serialization.XmlArrayItem("_x_ExtraColumns", typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				var c = this.Entity.GetExtraColumns();
				// Copies the dictionary into an array of DictionaryEntry, since XmlSerializer
				// cannot serialize a Dictionary.
				var list = new System.Collections.DictionaryEntry[c.Count];
				var i = 0;

				foreach (var de in c)
				{
					var d = new System.Collections.DictionaryEntry();
					d.Key = de.Key;
					d.Value = de.Value;

					list[i] = d;
					i++;
				}

				return list;
			}
			set
			{
				var c = new System.Collections.Generic.Dictionary<string, object>();

				for (int i = 0; i < value.Length; i++)
				{
					// Keys must be strings and unique; a duplicate key throws ArgumentException,
					// and a null array throws before anything is set.
					c.Add((string)value[i].Key, value[i].Value);
				}
				this.Entity.SetExtraColumns(c);
			}
		}
		#endregion
		

		/// <summary>
		/// When connected to a dynamic esProviderSpecific, entity will be set at the ProxyStub construction.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public EDocDocumentFile Entity
		{
			get
			{
				// A default entity is created lazily, so Entity never returns null; the stub's
				// other properties rely on this.
				if (this.entity == null)
				{
					theEntity = entity = new EDocDocumentFile();
				}

				return this.entity;
			}

			set
			{
				// Both fields are replaced, so row state and column filtering use the new entity.
				this.theEntity = this.entity = value;
			}
		}
		#endregion

		#region Data Properties
		protected string TheRowState
		{
			get
			{
				return theEntity.es.RowState.ToString();
			}
			set
			{
				// AcceptChanges first clears any pending state, then the serialized state is
				// applied; unknown strings leave the entity unchanged.
				switch (value)
				{
					case "Unchanged":
						theEntity.AcceptChanges();
						break;
					case "Added":
						theEntity.AcceptChanges();
						theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
						break;
					case "Modified":
						List<string> modified = new List<string>(theEntity.es.ModifiedColumns);
						theEntity.AcceptChanges();
						theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
						theEntity.es.ModifiedColumns.AddRange(modified);
						break;
					case "Deleted":
						theEntity.AcceptChanges();
						// A deletion is applied by marking the accepted row deleted, so saving it
						// issues a delete.
						theEntity.MarkAsDeleted();
						break;
					default:
						break;
				}
			}
		}		
		#endregion

		#region Protected functions
		/// <summary>
		/// Used internally.
		/// </summary>
		/// <param name="columnName">Name of database column.</param>
		/// <returns>Boolean indicating whether to include the column.</returns>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;
			
			// With dirtyColumnsOnly, only modified columns are included; otherwise every column is
			// included unless the row is deleted.
			if (this.dirtyColumnsOnly)
			{	
				if (theEntity.es.ModifiedColumns != null)
				{
					if (theEntity.es.ModifiedColumns.Contains(columnName))
						include = true;
				}
			}
			else
			{
				if (!theEntity.es.IsDeleted)
					include = true;
			}
			
			return include;
		}
		#endregion
		
	}
}

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Proxy Stub class for the Entity <see cref="EDocDocumentFile"/>.
	/// Used for serialization.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType("EDocDocumentFileCollectionProxyStub")]
	public class EDocDocumentFileCollectionProxyStub
	{
		/// <summary>
		/// Internal collection set by the GetCollection() method.
		/// </summary>
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private EDocDocumentFileCollection _coll;

		/// <summary>
		/// acts like a native esEntityCollection, defaults to this class if not loaded.
		/// </summary>
		public System.Collections.Generic.List<EDocDocumentFileProxyStub> Collection = new System.Collections.Generic.List<EDocDocumentFileProxyStub>();
		
		/// <summary>
		/// Default ctor for serialization.
		/// </summary>
		protected EDocDocumentFileCollectionProxyStub()
		{
		}
		
		/// <summary>
		/// Ctor.
		/// </summary>
		/// <param name="coll">Required - the collection on which the GetCollection() method is called.</param>
		public EDocDocumentFileCollectionProxyStub(EntitySpaces.Core.esEntityCollection<EDocDocumentFile> coll) : this(coll, false, false)
		{
		}
		
		/// <summary>
		/// Ctor.
		/// </summary>
		/// <param name="coll">Required - the collection on which the GetCollection() method is called.</param>
		/// <param name="dirtyRowsOnly">Optional - include dirty rows only.</param>
		public EDocDocumentFileCollectionProxyStub(EntitySpaces.Core.esEntityCollection<EDocDocumentFile> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false)
		{
		}
		
		/// <summary>
		/// Ctor.
		/// </summary>
		/// <param name="proxyStubCollection">Required - the collection which will get back a real collection with GetCollection()</param>
		/// <returns></returns>
		public static implicit operator DalUserData.EDocDocumentFileCollection(EDocDocumentFileCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		
		/// <summary>
		/// Gets the type of the EDocDocumentFileCollection.
		/// </summary>
		/// <returns></returns>
		public Type GetEntityType()
		{
			return typeof(EDocDocumentFile);
		}

		/// <summary>
		/// Ctor.
		/// </summary>
		/// <param name="coll">Required - the collection on which the GetCollection() method is called</param>
		/// <param name="dirtyRowsOnly">Optional - include dirty rows only.</param>
		/// <param name="dirtyColumnsOnly">Optional - include dirty columns only.</param>
		public EDocDocumentFileCollectionProxyStub(EntitySpaces.Core.esEntityCollection<EDocDocumentFile> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			// Unchanged rows are kept only when dirtyRowsOnly is false; Added and Modified rows
			// are always kept, and any other row state is skipped.
			foreach(var entity in coll)
			{
				switch (entity.RowState)
				{
					case EntitySpaces.Interfaces.esDataRowState.Unchanged:
						if (!dirtyRowsOnly)
							Collection.Add(new EDocDocumentFileProxyStub(entity, dirtyColumnsOnly));
						break;
					case EntitySpaces.Interfaces.esDataRowState.Added:
					case EntitySpaces.Interfaces.esDataRowState.Modified:
						Collection.Add(new EDocDocumentFileProxyStub(entity, dirtyColumnsOnly));
						break;
				}
			}
			// Deleted entities are appended from DeletedEntities, so the deletions survive the
			// round trip.
			if (coll.es.DeletedEntities != null)
			{
				foreach (var entity in coll.es.DeletedEntities)
				{
					Collection.Add(new EDocDocumentFileProxyStub(entity, dirtyColumnsOnly));
				}
			}

		}
		
		/// <summary>
		/// Call this method to reconstitute the esEntityCollection.
		/// </summary>
		/// <returns></returns>
		public EDocDocumentFileCollection GetCollection()
		{
			// The rebuilt collection is cached on the first call, and later edits to Collection
			// are ignored.
			if (_coll == null)
			{
				_coll = new EDocDocumentFileCollection();

				foreach (var proxyStubEntity in Collection)
				{
					_coll.AttachEntity(proxyStubEntity.Entity);
				
				}
			}

			return _coll;
		}
		

	}
	
	
}
#endregion
