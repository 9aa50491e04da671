/*
 * Carries EDocNode rows through XML serialization and builds typed query columns for them.
 * EDocNodeProxyStub wraps one entity and exposes its columns, row state, modified-column list and
 * extra columns as serializable properties; when read back, the TheRowState setter rebuilds the
 * row state. EDocNodeCollectionProxyStub turns an entity collection into a list of such stubs and
 * can keep only changed rows and changed columns. GetCollection attaches the stubs' entities to a
 * new collection. esEDocNodeQuery supplies one query item per column, each tied to the query it
 * was read from.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;


namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Base for EDocNode queries. Every property returns a fresh esQueryItem bound to this query
	/// that names the column and its system type, so an expression such as a Where on NodeId refers
	/// to this query's table.
	/// </summary>
	[Serializable]
	abstract public class esEDocNodeQuery : esDynamicQuery
	{
		override protected IMetadata Meta
		{
			get { return EDocNodeMetadata.Meta(); }
		}
		
		public esQueryItem NodeId
		{
			get { return new esQueryItem(this, "NodeId", esSystemType.Guid); }
		} 
		
		public esQueryItem ParentId
		{
			get { return new esQueryItem(this, "ParentId", esSystemType.Guid); }
		} 
		
		public esQueryItem Name
		{
			get { return new esQueryItem(this, "Name", esSystemType.String); }
		} 
		
		public esQueryItem ValnerelClearingNo
		{
			get { return new esQueryItem(this, "ValnerelClearingNo", esSystemType.String); }
		} 
		
		public esQueryItem NodeType
		{
			get { return new esQueryItem(this, "NodeType", esSystemType.Int32); }
		} 
		
		public esQueryItem RessourceId
		{
			get { return new esQueryItem(this, "RessourceId", esSystemType.String); }
		} 
		
		public esQueryItem AccountId
		{
			get { return new esQueryItem(this, "AccountId", esSystemType.Guid); }
		} 
		
		public esQueryItem MandatorId
		{
			get { return new esQueryItem(this, "MandatorId", esSystemType.Int32); }
		} 
		
	}
	
	/// <summary>
	/// Wraps one EDocNode so XmlSerializer can write and read it as plain properties. Getters read
	/// through the wrapped entity and setters write straight into it.
	/// </summary>
	[Serializable]
	[XmlType(TypeName = "EDocNodeProxyStub")]
	public class EDocNodeProxyStub
	{
		/// <summary>
		/// entity and theEntity are assigned together in every constructor and in the Entity
		/// accessors, so row-state and column-filter logic sees the same object as the column
		/// properties.
		/// </summary>
		[System.NonSerialized, XmlIgnore, System.CLSCompliant(false)]
		public EDocNode entity;

		[System.NonSerialized, XmlIgnore, System.CLSCompliant(false)]
		protected esEntity theEntity;
		
		/// <summary>
		/// When true, getters other than NodeId return null for any column not named in the
		/// entity's ModifiedColumns, so only changed values are written.
		/// </summary>
		[System.NonSerialized, XmlIgnore] 
		protected bool dirtyColumnsOnly;
		
		public EDocNodeProxyStub()
		{
			this.theEntity = this.entity = new EDocNode();
		}
		
		public EDocNodeProxyStub(EDocNode obj)
		{
			this.theEntity = this.entity = obj;
		}
		
		public EDocNodeProxyStub(EDocNode obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		
		/// <summary>
		/// Unwraps through Entity, so a stub whose entity is null yields a new empty EDocNode
		/// rather than null.
		/// </summary>
		public static implicit operator EDocNode(EDocNodeProxyStub entity)
		{
			return entity.Entity;
		}
		
		public Type GetEntityType()
		{
			return typeof(EDocNode);
		}
		
		/// <summary>
		/// The key bypasses IncludeColumn. For a deleted row it returns the original column value,
		/// so a deleted row still carries the key that identifies it while IncludeColumn can hide
		/// its other columns.
		/// </summary>
		public Nullable<System.Guid> NodeId
		{
			get 
			{
				if(this.Entity.es.IsDeleted)
					return (Nullable<System.Guid>)this.Entity.GetOriginalColumnValue("NodeId");
				else
					return this.Entity.NodeId;
			}
			set { this.Entity.NodeId = value; }
		}
		
		public Nullable<System.Guid> ParentId
		{
			get 
			{ 
				if(this.IncludeColumn("ParentId"))
					return this.Entity.ParentId;
				else
					return null;
			}
			set { this.Entity.ParentId = value; }
		}
		
		public System.String Name
		{
			get 
			{ 
				if(this.IncludeColumn("Name"))
					return this.Entity.Name;
				else
					return null;
			}
			set { this.Entity.Name = value; }
		}
		
		public System.String ValnerelClearingNo
		{
			get 
			{ 
				if(this.IncludeColumn("ValnerelClearingNo"))
					return this.Entity.ValnerelClearingNo;
				else
					return null;
			}
			set { this.Entity.ValnerelClearingNo = value; }
		}
		
		public Nullable<System.Int32> NodeType
		{
			get 
			{ 
				if(this.IncludeColumn("NodeType"))
					return this.Entity.NodeType;
				else
					return null;
			}
			set { this.Entity.NodeType = value; }
		}
		
		public System.String RessourceId
		{
			get 
			{ 
				if(this.IncludeColumn("RessourceId"))
					return this.Entity.RessourceId;
				else
					return null;
			}
			set { this.Entity.RessourceId = value; }
		}
		
		public Nullable<System.Guid> AccountId
		{
			get 
			{ 
				if(this.IncludeColumn("AccountId"))
					return this.Entity.AccountId;
				else
					return null;
			}
			set { this.Entity.AccountId = value; }
		}
		
		public Nullable<System.Int32> MandatorId
		{
			get 
			{ 
				if(this.IncludeColumn("MandatorId"))
					return this.Entity.MandatorId;
				else
					return null;
			}
			set { this.Entity.MandatorId = value; }
		}


		/// <summary>
		/// Carries the row state as the text of its enum name. Setting it replays that state on the
		/// entity through TheRowState.
		/// </summary>
		public string esRowState
		{
			get { return this.TheRowState; }
			set { this.TheRowState = value; }
		}
		
		public List<string> ModifiedColumns
		{
			get { return this.Entity.es.ModifiedColumns; }
			// The setter appends to the entity's existing list instead of replacing it, so
			// incoming names are added to whatever names are already there.
			set { this.Entity.es.ModifiedColumns.AddRange(value); }

		}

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

		/// <summary>
		/// XmlSerializer cannot write a Dictionary, so the extra columns are flattened into an
		/// array of key and value pairs. The getter builds a new array on each call, sized to the
		/// dictionary's count.
		/// </summary>
		[XmlArray("_x_ExtraColumns")]
        [XmlArrayItem("_x_ExtraColumns", typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns 
		{
			get
			{
				Dictionary<string, object> dict = this.Entity.GetExtraColumns();
				System.Collections.DictionaryEntry[] arr = new System.Collections.DictionaryEntry[dict.Count];

				int i = 0;
				foreach (KeyValuePair<string, object> kvp in dict)
				{
					System.Collections.DictionaryEntry de = new System.Collections.DictionaryEntry();
					de.Key = kvp.Key;
					de.Value = kvp.Value;
					arr[i] = de;
					i++;
				}

				return arr;
			}
			
			set
			{
				Dictionary<string, object> dict = new Dictionary<string, object>();
				for(int i = 0; i < value.Length; i++)
				{
					// Each value is stored as it was read, and a repeated key throws from
					// Dictionary.Add.
					dict.Add((string)value[i].Key, value[i].Value);
				}

				this.Entity.SetExtraColumns(dict);
			}
		}

		[XmlIgnore]
		public EDocNode Entity
		{
			get
			{
				// Lazily creates an empty entity so the property never returns null, and keeps
				// theEntity in step with it.
				if(this.entity == null)
				{
					this.theEntity = this.entity = new EDocNode();
				}
				return this.entity;
			}
			// Both fields are replaced, so row state and column filtering use the new entity.
			set
			{
				this.theEntity = this.entity = value;
			}
		}

		protected string TheRowState
		{
			get
			{
				return this.theEntity.es.RowState.ToString();
			}
			
			set
			{
				// Each case calls AcceptChanges before applying the named state. Text that matches
				// none of the four cases leaves the entity untouched.
				switch(value)
				{
					case "Unchanged":
						this.theEntity.AcceptChanges();
						break;
						
					case "Added":
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
						break;
						
					case "Modified":
						// The modified column names are copied before AcceptChanges and re-added
						// after it, so the restored Modified row keeps the list it arrived with.
						List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
						this.theEntity.es.ModifiedColumns.AddRange(modified);
						break;
						
					case "Deleted":
						this.theEntity.AcceptChanges();
						this.theEntity.MarkAsDeleted();
						break;
						
				}
			}
		}

		/// <summary>
		/// Decides whether a getter exposes its column. With dirtyColumnsOnly set, a column counts
		/// only if ModifiedColumns contains its name, and a null list counts as empty. Otherwise
		/// every column counts unless the entity is deleted. Example: with dirtyColumnsOnly true
		/// and ModifiedColumns holding only Name, Name is returned and ParentId reads null.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool includeColumn = false;

			if(this.dirtyColumnsOnly)
			{
				if(this.theEntity.es.ModifiedColumns != null)
				{
					if(this.theEntity.es.ModifiedColumns.Contains(columnName))
					{
						includeColumn = true;
					}
				}
			}
			else if(!this.theEntity.es.IsDeleted)
			{
				includeColumn = true;
			}

			return includeColumn;
		}
	}
	

	/// <summary>
	/// Wraps a whole EDocNode collection for XML transfer as a list of EDocNodeProxyStub items.
	/// </summary>
	[Serializable]
	[XmlType(TypeName = "EDocNodeCollectionProxyStub")]
	public class EDocNodeCollectionProxyStub
	{
		[System.NonSerialized, XmlIgnore]
		private EDocNodeCollection _coll;

		/// <summary>
		/// Filled either by the constructor from a source collection or by the deserializer;
		/// GetCollection reads it.
		/// </summary>
		public List<EDocNodeProxyStub> Collection = new List<EDocNodeProxyStub>();

		protected EDocNodeCollectionProxyStub()
		{
		}

		public EDocNodeCollectionProxyStub(esEntityCollection<EDocNode> coll):
				this(coll, false, false)
		{
		}
		
		public EDocNodeCollectionProxyStub(esEntityCollection<EDocNode> coll, bool dirtyRowsOnly):
				this(coll, dirtyRowsOnly, false)
		{
		}

		public static implicit operator EDocNodeCollection(EDocNodeCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		
		public Type GetEntityType()
		{
			return typeof(EDocNode);
		}

		/// <summary>
		/// Stubs are added in collection order, then the collection's deleted entities are appended
		/// after them. Example: two Unchanged rows, one Modified row and one deleted entity with
		/// dirtyRowsOnly true give two stubs, the Modified row first and then the deleted one.
		/// </summary>
		public EDocNodeCollectionProxyStub(esEntityCollection<EDocNode> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach(EDocNode e in coll)
			{
				// Rows in any state other than Unchanged, Added or Modified are skipped here.
				switch(e.RowState)
				{
					case EntitySpaces.Interfaces.esDataRowState.Unchanged:
						if(!dirtyRowsOnly)
						{
							this.Collection.Add(new EDocNodeProxyStub(e, dirtyColumnsOnly));
						}
						break;
					case EntitySpaces.Interfaces.esDataRowState.Added:
					case EntitySpaces.Interfaces.esDataRowState.Modified:
						this.Collection.Add(new EDocNodeProxyStub(e, dirtyColumnsOnly));
						break;
				}
			}

			if(coll.es.DeletedEntities != null)
			{
				foreach(EDocNode e in coll.es.DeletedEntities)
				{
					this.Collection.Add(new EDocNodeProxyStub(e, dirtyColumnsOnly));
				}
			}
		}
		
		/// <summary>
		/// Built on the first call and cached, so stubs added to Collection afterwards do not
		/// appear in the returned collection. Each stub's entity is attached as it is, keeping the
		/// row state its stub restored.
		/// </summary>
		public EDocNodeCollection GetCollection()
		{
			if(this._coll == null)
			{
				this._coll = new EDocNodeCollection();

				foreach(EDocNodeProxyStub p in this.Collection)
				{
					this._coll.AttachEntity(p.Entity);
				}
			}
			return this._coll;
		}
	}
}
