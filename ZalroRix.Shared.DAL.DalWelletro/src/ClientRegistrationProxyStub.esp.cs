/*
 * Wraps ClientRegistration entities in serializable stubs so they can travel with their row state,
 * modified-column list and extra columns. ClientRegistrationProxyStub exposes the entity's columns
 * as properties, hiding values through IncludeColumn. When esRowState is set, it replays that
 * state onto the entity. ClientRegistrationCollectionProxyStub turns a collection into a list of
 * stubs, and GetCollection rebuilds a ClientRegistrationCollection from that list by attaching
 * each stub's entity.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;


namespace ZalroRix.Shared.DAL.DalWelletro
{
	[Serializable][XmlType(TypeName="ClientRegistrationProxyStub")]
	public class ClientRegistrationProxyStub
	{
		#region Constructor
		public ClientRegistrationProxyStub()
		{
			// entity and theEntity point at the same object; theEntity is typed esEntity for the
			// row-state calls.
			this.theEntity = this.entity = new ClientRegistration();
		}

		public ClientRegistrationProxyStub(ClientRegistration obj)
		{
			this.theEntity = this.entity = obj;
		}

		/// <summary>
		/// With dirtyColumnsOnly true, the getters return only the columns listed in
		/// ModifiedColumns.
		/// </summary>
		public ClientRegistrationProxyStub(ClientRegistration obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}

		public static implicit operator ClientRegistration(ClientRegistrationProxyStub entity)
		{
			return entity.Entity;
		}

		public Type GetEntityType()
		{
			return typeof(ClientRegistration);
		}
		#endregion

		
		#region esProperties
		
		public System.Int32? Id
		{
			// Id skips IncludeColumn, so the key is always returned. For a deleted entity the
			// original column value is read, so a deleted row still carries the key it was loaded
			// with.
			get
			{
				if(this.Entity.es.IsDeleted)
				{
					return (System.Int32?)this.Entity.GetOriginalColumnValue(ClientRegistrationMetadata.ColumnNames.Id);
				}
				else
				{
					return this.Entity.Id;
				}
			}

			set
			{
				this.Entity.Id = value;
			}
		}

		public System.String MachineName
		{
			// Returns null when IncludeColumn excludes the column; LastAccess and LastUser follow
			// the same rule. Example: with dirtyColumnsOnly true and ModifiedColumns holding only
			// LastUser, this getter returns null while LastUser returns its real value.
			get 	
			{ 
				if(IncludeColumn("MachineName"))
				{
					return this.Entity.MachineName;
				}
				else
				{
					return null;
				}
			}
			
			set	
			{ 
				this.Entity.MachineName = value;
			}
		}

		public System.DateTime? LastAccess
		{
			get 	
			{ 
				if(IncludeColumn("LastAccess"))
				{
					return this.Entity.LastAccess;
				}
				else
				{
					return null;
				}
			}
			
			set	
			{ 
				this.Entity.LastAccess = value;
			}
		}

		public System.String LastUser
		{
			get 	
			{ 
				if(IncludeColumn("LastUser"))
				{
					return this.Entity.LastUser;
				}
				else
				{
					return null;
				}
			}
			
			set	
			{ 
				this.Entity.LastUser = value;
			}
		}
		#endregion
		
		#region esRowState
		/// <summary>
		/// Reads as the RowState name; setting it replays that state onto the entity through
		/// TheRowState.
		/// </summary>
		public string esRowState
		{
			get
			{
				return this.TheRowState;
			}

			set
			{
				this.TheRowState = value;
			}
		}
		#endregion
		#region ModifiedColumns
		public List<string>	ModifiedColumns
		{
			get
			{
				return Entity.es.ModifiedColumns;
			}

			// Appends to the entity's existing list instead of replacing it.
			set
			{
				Entity.es.ModifiedColumns.AddRange(value);
			}
		}
		#endregion

		
		#region ExtraColumns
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
		/// Flattens the dictionary into a DictionaryEntry array because XmlSerializer cannot
		/// serialize an IDictionary, which is also why esExtraColumns is XmlIgnore. An empty
		/// dictionary gives an empty array.
		/// </summary>
		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns", typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns
        {
          get
          {
                Dictionary<string, object>	extraColumns = this.Entity.GetExtraColumns();
				System.Collections.DictionaryEntry[] collectionEntry = new System.Collections.DictionaryEntry[extraColumns.Count];
				int x = 0;
				System.Collections.DictionaryEntry entry;
				foreach (System.Collections.Generic.KeyValuePair<string, object> kvp in extraColumns)
				{
					entry = new System.Collections.DictionaryEntry();
					entry.Key = kvp.Key;
					entry.Value = kvp.Value;
					collectionEntry[x] = entry;
					x++;
				}
				return collectionEntry;
            }
          set
          {
                // Builds a new dictionary and replaces the entity's extra columns with it. Each
                // key is cast to string, and a duplicate key makes Dictionary.Add throw.
                Dictionary<string,object> extraColumns = new Dictionary<string, object>();
				for(int i = 0; i < value.Length; i++)
					extraColumns.Add((string)value[i].Key,value[i].Value);	
                this.Entity.SetExtraColumns(extraColumns);
            }
        }      
		#endregion

		[XmlIgnore]
		public ClientRegistration Entity
		{
			// Creates an empty entity when none is set, so the property getters and the implicit
			// conversion get an entity instead of null.
			get
			{
				if(this.entity == null)
					this.theEntity = this.entity = new ClientRegistration();
				return this.entity;
			}
			
			set
			{
				// Both fields are replaced, so row state and column filtering use the new entity.
				this.theEntity = this.entity = value;
			}
		}

		#region private stuff
		protected string TheRowState
		{
			get
			{
				return this.theEntity.es.RowState.ToString();
			}

			// Each case first calls AcceptChanges to reset the entity, then sets the wanted state.
			// A state name that matches no case leaves the entity unchanged.
			set
			{
				switch (value)
				{
					case "Unchanged":
						this.theEntity.AcceptChanges();
						break;
					case "Added":
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = esDataRowState.Added;
						break;
					case "Modified":
						// Copies the modified list before AcceptChanges and adds it back
						// afterwards, so the column names recorded before the reset stay with the
						// Modified state.
						List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = esDataRowState.Modified;
						this.theEntity.es.ModifiedColumns.AddRange(modified);
						break;
					case "Deleted":
						this.theEntity.AcceptChanges();
						this.theEntity.MarkAsDeleted();
						break;
				} 
			}
		}

		protected bool IncludeColumn(string columnName)
		{
			// Without dirtyColumnsOnly, every column is included unless the entity is deleted.
			// With it, a column is included only if the modified list is non-null, non-empty and
			// contains its name.
			bool includeColumn = this.dirtyColumnsOnly ? this.theEntity.es.ModifiedColumns != null 
														&& this.theEntity.es.ModifiedColumns.Count > 0 
														&& this.theEntity.es.ModifiedColumns.Contains(columnName) : !this.theEntity.es.IsDeleted;
			return includeColumn;
		}

		/// <summary>
		/// Public, but NonSerialized and XmlIgnore, so the data travels through the properties
		/// instead.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		public ClientRegistration entity;
		[NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly;
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity;
		#endregion
	}

	
	
	
	[Serializable]
	[XmlType(TypeName = "ClientRegistrationCollectionProxyStub")]
	public class ClientRegistrationCollectionProxyStub
	{
		#region Constructors
		protected ClientRegistrationCollectionProxyStub()
		{
		}
		
		public ClientRegistrationCollectionProxyStub(esEntityCollection<ClientRegistration> coll) : 
		this(coll, false, false)
		{
		}

		public ClientRegistrationCollectionProxyStub(esEntityCollection<ClientRegistration> coll, bool dirtyRowsOnly) :
		this(coll, dirtyRowsOnly, false)
		{
		}

		public static implicit operator ClientRegistrationCollection(ClientRegistrationCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}

		public Type GetEntityType()
		{
			return typeof(ClientRegistration);
		}

		/// <summary>
		/// Added and Modified rows are always wrapped, and Unchanged rows only when dirtyRowsOnly
		/// is false; rows in any other state are skipped here. Example: one Added row, one
		/// Unchanged row and one entry in DeletedEntities, with dirtyRowsOnly true, give two stubs,
		/// the Added one first.
		/// </summary>
		public ClientRegistrationCollectionProxyStub(esEntityCollection<ClientRegistration> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach (ClientRegistration entity in coll)
			{
				switch (entity.RowState)
				{
					case esDataRowState.Added:
					case esDataRowState.Modified:
						this.Collection.Add(new ClientRegistrationProxyStub(entity, dirtyColumnsOnly));
						break;
					case esDataRowState.Unchanged:
						if (!dirtyRowsOnly)
						{
							this.Collection.Add(new ClientRegistrationProxyStub(entity, dirtyColumnsOnly));
						}
						break;
				}
			}
			
			#region DeletedEntities hookup
			// Deleted entities come from the separate DeletedEntities list and are always appended
			// after the live rows.
			if(coll.es.DeletedEntities != null)
			{
				foreach(ClientRegistration entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new ClientRegistrationProxyStub(entity, dirtyColumnsOnly));
				}
			}
			#endregion
		}
		
		/// <summary>
		/// Builds the collection once and caches it in _coll; stubs added to Collection after that
		/// are not attached to it.
		/// </summary>
		public ClientRegistrationCollection GetCollection()
		{
			if(this._coll == null)
			{
				this._coll = new ClientRegistrationCollection();
				
				foreach (ClientRegistrationProxyStub proxy in this.Collection)
				{
					this._coll.AttachEntity(proxy.Entity);
				}
			}
			
			return this._coll;
		}
		#endregion

		[NonSerialized]
		[XmlIgnore]
		private ClientRegistrationCollection _coll;
		/// <summary>
		/// Public field, so this list is what the serializers write and read.
		/// </summary>
		public List<ClientRegistrationProxyStub> Collection = new List<ClientRegistrationProxyStub>();
	}
}
