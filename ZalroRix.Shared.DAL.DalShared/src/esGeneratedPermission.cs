/*
 * Wraps Permission entities in proxy objects that XmlSerializer can carry, and rebuilds entities
 * from them on the receiving side. PermissionProxyStub exposes each column as a property, the row
 * state as a string and the extra columns as a DictionaryEntry array. It reads and writes all of
 * these through one wrapped entity held in two fields. PermissionCollectionProxyStub picks a
 * collection's rows by row state and wraps each one. GetCollection then attaches the wrapped
 * entities to a PermissionCollection that it builds once and reuses. The dirtyColumnsOnly flag
 * passes from the collection stub into every entity stub, where it limits which column values the
 * getters return.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	[System.Xml.Serialization.XmlType(TypeName = @"PermissionProxyStub")]
	public class PermissionProxyStub {
		/// <summary>
		/// entity and theEntity are always assigned together to the same object; theEntity serves
		/// the row-state and change-tracking calls made through the base type.
		/// </summary>
		[NonSerialized] [System.Xml.Serialization.XmlIgnore] [CLSCompliant(false)]
		public ZalroRix.Shared.DAL.DalShared.Permission entity;
		[NonSerialized] [System.Xml.Serialization.XmlIgnore] [CLSCompliant(false)]
		protected esEntity theEntity;
		/// <summary>
		/// When true, column getters return values only for columns listed in ModifiedColumns; the
		/// first two constructors leave it false.
		/// </summary>
		[NonSerialized] [System.Xml.Serialization.XmlIgnore] protected bool dirtyColumnsOnly;


		/// <summary>
		/// XmlSerializer needs this parameterless constructor; it starts from a new empty
		/// Permission.
		/// </summary>
		public PermissionProxyStub () {
			this.theEntity = this.entity = new ZalroRix.Shared.DAL.DalShared.Permission();
		}

		public PermissionProxyStub (ZalroRix.Shared.DAL.DalShared.Permission obj)
		{
			this.theEntity = this.entity = obj;
		}

		public PermissionProxyStub (ZalroRix.Shared.DAL.DalShared.Permission obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}

		/// <summary>
		/// Lets a stub be used where a Permission is expected; it goes through Entity, so a stub
		/// whose entity field is null yields a newly created Permission.
		/// </summary>
		public static implicit operator ZalroRix.Shared.DAL.DalShared.Permission(PermissionProxyStub entity)
		{
			return entity.Entity;
		}
		
		public Type GetEntityType()
		{
			return typeof(ZalroRix.Shared.DAL.DalShared.Permission);
		}

	#region Properties	

		public int?		PermissionID			
		{
			// Not routed through IncludeColumn, so the key is returned in dirty-columns mode and
			// for deleted rows; for a deleted row it is read from the original column values.
			get { if(Entity.es.IsDeleted) return (int?)Entity.GetOriginalColumnValue(PermissionMetadata.ColumnNames.PermissionID); else return Entity.PermissionID;}
			set { Entity.PermissionID = value; }	
		}

		public System.String		Description			
		{
			get 
			{ 
				// The getter returns null for an excluded column, so a null here can mean either
				// excluded or actually null.
				if(IncludeColumn(PermissionMetadata.ColumnNames.Description))
					return Entity.Description;
				else
					return null;
			}
	  
			set { Entity.Description = value; }
		}

		public int?		ComponentPermission			
		{
			get 
			{ 
				if(IncludeColumn(PermissionMetadata.ColumnNames.ComponentPermission))
					return Entity.ComponentPermission;
				else
					return null;
			}
	  
			set { Entity.ComponentPermission = value; }
		}

		public int?		Type			
		{
			get 
			{ 
				if(IncludeColumn(PermissionMetadata.ColumnNames.Type))
					return Entity.Type;
				else
					return null;
			}
	  
			set { Entity.Type = value; }
		}	

		/// <summary>
		/// Row state travels as its enum name; setting it replays that state on the entity through
		/// TheRowState.
		/// </summary>
		public string esRowState
		{
			get {return TheRowState;} 
			
			set 
			{
				TheRowState=value;
			}
		}

		public List<string> ModifiedColumns
		{
			get
			{
				return Entity.es.ModifiedColumns;
			} 
			
			// Appends rather than replaces, so names already in the entity's list stay there.
			set 
			{
				Entity.es.ModifiedColumns.AddRange(value);
			}
		}

		/// <summary>
		/// XmlSerializer cannot serialize a Dictionary, so this property is skipped and
		/// _x_ExtraColumns carries the same data.
		/// </summary>
		[XmlIgnore]
        public Dictionary<string, Object> esExtraColumns
        {
          get { return Entity.GetExtraColumns(); }
          set { Entity.SetExtraColumns(value); }
        }
		[XmlArray(@"_x_ExtraColumns")]
		[XmlArrayItem(@"_x_ExtraColumns", typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns {
	      // Copies each extra column into a DictionaryEntry; the array is sized to the count, so
	      // two extra columns fill indexes 0 and 1.
	      get  {
			var cols = Entity.GetExtraColumns();
	      
	      System.Collections.DictionaryEntry[] dict = new System.Collections.DictionaryEntry[cols.Count];
	      int i = 0;
	      foreach (KeyValuePair<string, Object> column in cols)
	      {
				System.Collections.DictionaryEntry dictItem;
				dictItem = new System.Collections.DictionaryEntry();
				dictItem.Key=column.Key;
				dictItem.Value=column.Value;
				dict[i++] = dictItem;
	      }
	      return dict;
	    }
	    // Each value is stored as received, so an extra column keeps its own type
	    // on deserialization.
	    set {
	      // Dictionary.Add throws ArgumentException when two entries share a key, and the cast
	      // requires every key to be a string.
	      global::System.Collections.Generic.Dictionary<string, object> dict = new global::System.Collections.Generic.Dictionary<string, object>();
		  for(int i = 0; i < value.Length; ++i) {
	        dict.Add((string)value[i].Key,value[i].Value);
		  }
	      Entity.SetExtraColumns(dict);
	    }
	  }

	#endregion
		
		#region Helpers
		[XmlIgnore]
		public ZalroRix.Shared.DAL.DalShared.Permission Entity
		{
			get
			{
				// The entity field is NonSerialized, so after binary deserialization, or after
				// Entity is set to null, a new empty Permission is created here and stored in both
				// fields.
				if(this.entity == null)
					this.theEntity = this.entity = new ZalroRix.Shared.DAL.DalShared.Permission();
	
				return this.entity;
			}
			
			// Sets both fields, so row state and column checks read the new entity.
			set
			{
				this.theEntity = this.entity = value;
			}
		}	

		protected string TheRowState
		{
			// Returns the esDataRowState name, such as "Modified".
			get { return this.theEntity.es.RowState.ToString(); }
			
			set 
			{
				// Each branch first calls AcceptChanges and then applies the requested state; a
				// string other than the four names leaves the entity unchanged.
				if (value == "Unchanged")
				{
					this.theEntity.AcceptChanges();
				}	
				else 
				if (value == "Added")
				{
					this.theEntity.AcceptChanges();
					this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
				}	
				else
				if (value == "Modified")
				{
					// The modified column names are copied before AcceptChanges and added back
					// after the state is set, so the list of changed columns survives the reset.
					List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
					this.theEntity.AcceptChanges();
					this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
					this.theEntity.es.ModifiedColumns.AddRange(modified);
				}	
				else
				if (value == "Deleted")
				{
					this.theEntity.AcceptChanges();
					this.theEntity.MarkAsDeleted();
				}				
			}		
		}
		
		/// <summary>
		/// Example: with dirtyColumnsOnly true and only Description in ModifiedColumns, Description
		/// is returned while ComponentPermission and Type read as null. With the flag false, every
		/// column is included unless the entity is deleted. The deleted check does not apply in
		/// dirty-columns mode.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;
		
			if(this.dirtyColumnsOnly)
			{
				if(this.theEntity.es.ModifiedColumns != null)
				{
					if(this.theEntity.es.ModifiedColumns.Contains(columnName))
					{
						include = true;
					}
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
		#endregion
		
	}

	
	/// <summary>
	/// Collection is the public list that serializers fill and read; each element wraps one entity.
	/// </summary>
	[Serializable]
	[XmlType(TypeName = @"PermissionCollectionProxyStub")]
	public class PermissionCollectionProxyStub
	{
	
		/// <summary>
		/// Cached result of GetCollection; it is not serialized, so a deserialized stub rebuilds it
		/// on its first call.
		/// </summary>
		[NonSerialized] [System.Xml.Serialization.XmlIgnore] 
		private ZalroRix.Shared.DAL.DalShared.PermissionCollection _coll;

		public global::System.Collections.Generic.List<ZalroRix.Shared.DAL.DalShared.PermissionProxyStub> Collection = new global::System.Collections.Generic.List<ZalroRix.Shared.DAL.DalShared.PermissionProxyStub>();
		
		#region Constructors
		protected  PermissionCollectionProxyStub()
		{
		}

		/// <summary>
		/// Defaults to including every live row and every column value.
		/// </summary>
		public PermissionCollectionProxyStub(esEntityCollection<Permission> coll)
			: this(coll, false, false)
		{
		 
		}

        public PermissionCollectionProxyStub(esEntityCollection<Permission> coll, bool dirtyRowsOnly)
			: this(coll, dirtyRowsOnly, false)
		{
		}
	
		public static implicit operator ZalroRix.Shared.DAL.DalShared.PermissionCollection(PermissionCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		#endregion

		#region Methods
		public global::System.Type GetEntityType()
		{
			return typeof(ZalroRix.Shared.DAL.DalShared.Permission);
		}

		/// <summary>
		/// Added and Modified rows are always wrapped, and Unchanged rows only when dirtyRowsOnly
		/// is false; rows in any other state match no case and are left out. Entities from
		/// es.DeletedEntities are appended afterwards, so they follow the live rows. Example: two
		/// unchanged rows, one added and one deleted with dirtyRowsOnly true give two stubs, the
		/// added row and then the deleted one.
		/// </summary>
		public PermissionCollectionProxyStub(esEntityCollection<Permission> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach(ZalroRix.Shared.DAL.DalShared.Permission entity in coll)
			{
				switch(entity.RowState)
				{
				   
				   case esDataRowState.Added: 
					   this.Collection.Add(new ZalroRix.Shared.DAL.DalShared.PermissionProxyStub(entity, dirtyColumnsOnly));
					   break;
					   
				   case esDataRowState.Modified:
			   
						this.Collection.Add(new ZalroRix.Shared.DAL.DalShared.PermissionProxyStub(entity, dirtyColumnsOnly));
						break;
				   
				   case esDataRowState.Unchanged:
					   
					   if(!dirtyRowsOnly)
					   {
					       this.Collection.Add(new ZalroRix.Shared.DAL.DalShared.PermissionProxyStub(entity, dirtyColumnsOnly));
					   }
					   break;
				}
			}
		   
			if(coll.es.DeletedEntities != null)
			{
			   foreach(ZalroRix.Shared.DAL.DalShared.Permission entity in coll.es.DeletedEntities)
			   {
				   this.Collection.Add(new ZalroRix.Shared.DAL.DalShared.PermissionProxyStub(entity, dirtyColumnsOnly));
			   }
			}
		}
		
		/// <summary>
		/// Built on the first call only, so later changes to Collection do not reach the returned
		/// collection; each stub is attached through its Entity property.
		/// </summary>
		public PermissionCollection GetCollection()
		{
			if(this._coll == null)
			{
				this._coll = new ZalroRix.Shared.DAL.DalShared.PermissionCollection();
			   
				foreach(ZalroRix.Shared.DAL.DalShared.PermissionProxyStub entityStub in this.Collection)
				{
					this._coll.AttachEntity(entityStub.Entity);
				}
			}
			
			return this._coll;
		}
		#endregion
	}
}
