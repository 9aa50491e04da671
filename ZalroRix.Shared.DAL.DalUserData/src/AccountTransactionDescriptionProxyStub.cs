/*
 * Wraps entities of this record type for XML serialization, with each stub forwarding its
 * properties to a wrapped entity. Column getters return null for columns that IncludeColumn leaves
 * out, and a deleted entity still reports its original key. esRowState and ModifiedColumns carry
 * the change state across serialization, and the row state setter rebuilds it on the receiving
 * side. The collection stub picks entities by row state, adds deleted entities, and rebuilds a
 * collection by attaching each stub's entity.
 */
using System;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{
	#region AccountTransactionDescriptionProxyStub
	/// <summary>
	/// Used to create a partial XML serialization of an entity.
	/// </summary>
	[Serializable]
	[XmlType(TypeName="AccountTransactionDescriptionProxyStub")]
	public class AccountTransactionDescriptionProxyStub
	{
		/// <summary>
		/// Holds the same object as theEntity; the constructors and the Entity setter always assign
		/// both together.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		[System.CLSCompliant(false)]
		public AccountTransactionDescription entity;

		[NonSerialized]
		[XmlIgnore]
		[System.CLSCompliant(false)]
		protected EntitySpaces.Core.esEntity theEntity;

		/// <summary>
		/// When true, getters return values only for columns listed in the entity's
		/// ModifiedColumns, and every other column serializes as null.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly;

		#region Constructors
		/// <summary>
		/// A new stub starts with an empty entity, so a deserializer can fill it through the
		/// property setters.
		/// </summary>
		public AccountTransactionDescriptionProxyStub()
		{
			this.theEntity = this.Entity = new AccountTransactionDescription();
		}				
		
		public AccountTransactionDescriptionProxyStub(AccountTransactionDescription obj)
		{
			this.theEntity = this.Entity = obj;
		}
		
		public AccountTransactionDescriptionProxyStub(AccountTransactionDescription obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.Entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}				
		
        /// <summary>
        /// Unwraps the stub to its entity. A null stub throws NullReferenceException, because the
        /// operator reads its Entity property.
        /// </summary>
        static public implicit operator AccountTransactionDescription(AccountTransactionDescriptionProxyStub entity)
		{
			return entity.Entity;
		}
		
		public Type GetEntityType()
		{
			return typeof(AccountTransactionDescription);
		}
		#endregion
		
		#region Entity Properties

		public System.Nullable<System.Guid> AccountTransactionDescriptionId
		{
			get
			{
				System.Guid? _accountTransactionDescriptionId_ = null;
				
				// A deleted entity's current values are not used for the key; the value from
				// before the deletion is read, so the receiver can still identify the row.
				if (this.Entity.es.IsDeleted)
				{
					_accountTransactionDescriptionId_ = (System.Guid?)this.Entity.GetOriginalColumnValue("AccountTransactionDescriptionId");
				}
				else
				{
					_accountTransactionDescriptionId_ = Entity.AccountTransactionDescriptionId;
				}
				
				return _accountTransactionDescriptionId_;
			}
            set
            {
				Entity.AccountTransactionDescriptionId = value;
            }
		}	
		
		public System.Nullable<System.Guid> AccountTransactionId
		{
			get
			{
				System.Guid? _accountTransactionId_ = null;
				
				// Returns null unless IncludeColumn allows the column, for example when dirty
				// columns only are wanted and this column was not modified.
				if (this.IncludeColumn("AccountTransactionId"))
				{
					_accountTransactionId_ = Entity.AccountTransactionId;
				}
				
				return _accountTransactionId_;
			}
            set
            {
				Entity.AccountTransactionId = value;
            }
		}	
		
		public System.Nullable<System.Guid> CategoryId
		{
			get
			{
				System.Guid? _categoryId_ = null;
				
				if (this.IncludeColumn("CategoryId"))
				{
					_categoryId_ = Entity.CategoryId;
				}
				
				return _categoryId_;
			}
            set
            {
				Entity.CategoryId = value;
            }
		}	
		
		public System.Nullable<System.Guid> CostCenterId
		{
			get
			{
				System.Guid? _costCenterId_ = null;
				
				if (this.IncludeColumn("CostCenterId"))
				{
					_costCenterId_ = Entity.CostCenterId;
				}
				
				return _costCenterId_;
			}
            set
            {
				Entity.CostCenterId = value;
            }
		}	
		
		public System.Nullable<System.Int32> Index
		{
			get
			{
				System.Int32? _index_ = null;
				
				if (this.IncludeColumn("Index"))
				{
					_index_ = Entity.Index;
				}
				
				return _index_;
			}
            set
            {
				Entity.Index = value;
            }
		}	
		
		public System.Nullable<System.Int32> Flag
		{
			get
			{
				System.Int32? _flag_ = null;
				
				if (this.IncludeColumn("Flag"))
				{
					_flag_ = Entity.Flag;
				}
				
				return _flag_;
			}
            set
            {
				Entity.Flag = value;
            }
		}	
		
		public System.String Comment
		{
			get
			{
				System.String _comment_ = null;
				
				if (this.IncludeColumn("Comment"))
				{
					_comment_ = Entity.Comment;
				}
				
				return _comment_;
			}
            set
            {
				Entity.Comment = value;
            }
		}	
		
		public System.Nullable<System.Decimal> Amount
		{
			get
			{
				System.Decimal? _amount_ = null;
				
				if (this.IncludeColumn("Amount"))
				{
					_amount_ = Entity.Amount;
				}
				
				return _amount_;
			}
            set
            {
				Entity.Amount = value;
            }
		}	
		
		
		#endregion

		#region Entity Property Helper Properties

		/// <summary>
		/// Carries the row state as text, such as "Modified". Setting it replays that state onto
		/// the entity through TheRowState.
		/// </summary>
		public String esRowState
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

		#region Private Properties
		/// <summary>
		/// The getter exposes the entity's own list, while the setter appends each name to that
		/// list rather than replacing it.
		/// </summary>
		public System.Collections.Generic.List<string> ModifiedColumns
		{
			get
			{
				return this.Entity.es.ModifiedColumns;
			}
			
			set
			{
				foreach(string column in value)
					Entity.es.ModifiedColumns.Add(column);
			}
		}
		#endregion
		
		#region Extra Column Helpers
		
		/// <summary>
		/// Gets / Sets Extra Columns dynamically added and not part of 
		/// the predefined fields in this EntityProxy / Entity pair.
		/// </summary>
		[XmlIgnore]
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
		/// XmlSerializer cannot write a Dictionary, so extra columns travel as an array of
		/// DictionaryEntry items and are turned back into a dictionary on read.
		/// </summary>
		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns", typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				System.Collections.Generic.Dictionary<string, object> dictionary = 
							this.Entity.GetExtraColumns();
							
				// Sized from the dictionary count, so the loop below fills every slot exactly
				// once.
				System.Collections.DictionaryEntry[] array = new System.Collections.DictionaryEntry[dictionary.Count];
				
				int i = 0;	
			
				foreach(System.Collections.Generic.KeyValuePair<string, object> pair in dictionary)
				{
					System.Collections.DictionaryEntry entry = new System.Collections.DictionaryEntry();
					entry.Key   = pair.Key;
					entry.Value = pair.Value;	
					array[i++] = entry;				
				}
				
				return array;
			}
			
			set
			{
				System.Collections.Generic.Dictionary<string, object> dictionary = 
								new System.Collections.Generic.Dictionary<string, object>();
								
				// Dictionary.Add throws on a repeated key, and each key must be a string or the
				// cast fails.
				for(int i = 0; i < value.Length; i++)
					dictionary.Add((string)value[i].Key, value[i].Value);
								
				Entity.SetExtraColumns(dictionary);
			}
		}

		#endregion	

		#region Entity (actual data object)
		/// <summary>
		/// Creates an empty entity on first read if none was assigned, so the getters below never
		/// see a null entity.
		/// </summary>
		[XmlIgnore]
		public AccountTransactionDescription Entity
		{
			get
			{
				if (this.entity == null)
					this.theEntity = this.entity = new AccountTransactionDescription();
				return this.entity;
			}
				
			// Both fields are replaced, so row state and column filtering use the new entity.
			set
			{
				this.theEntity = this.entity = value;
			}
		}
		#endregion
		
		#region Intelli Impl
		/// <summary>
		/// The getter reports the wrapped entity's row state as its enum name.
		/// </summary>
		protected string TheRowState
		{
			get
			{
				return this.theEntity.es.RowState.ToString();
			}

			set
			{
                // Each branch first calls AcceptChanges to reset the entity, then applies the
                // target state. A string that matches no state leaves the entity unchanged.
                if (value == EntitySpaces.Interfaces.esDataRowState.Unchanged.ToString())
				{
					this.theEntity.AcceptChanges();
				}
				else if (value == EntitySpaces.Interfaces.esDataRowState.Added.ToString())
				{                           
					this.theEntity.AcceptChanges();
					this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
				}
                else if (value == EntitySpaces.Interfaces.esDataRowState.Modified.ToString())
				{                           
					// The modified-column list is copied before AcceptChanges and appended back
					// afterwards, so the entity ends up Modified together with the columns that
					// were changed.
					System.Collections.Generic.List<string> modified = new System.Collections.Generic.List<string>(this.theEntity.es.ModifiedColumns);
					this.theEntity.AcceptChanges();
					this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
					this.theEntity.es.ModifiedColumns.AddRange(modified);
				}
                else if (value == EntitySpaces.Interfaces.esDataRowState.Deleted.ToString())
				{
					this.theEntity.AcceptChanges();
					// Marks the row deleted after accepting changes, so IsDeleted is true and the
					// key getter reads the original value.
					this.theEntity.MarkAsDeleted();
				}
            }
        }
        
		/// <summary>
		/// Decides whether a column's value is serialized. In dirty-columns mode, a column is
		/// included only if it appears in ModifiedColumns, even on a deleted entity. Otherwise
		/// every column is included unless the entity is deleted.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool includeColumn = false;

			// A null ModifiedColumns list counts as no modified columns.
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
			else
			{
				// For deleted entities, only the key getter returns a value, because it does not
				// consult this method.
				if(!this.theEntity.es.IsDeleted)
				{
					includeColumn = true;
				}
			}
			return includeColumn;
		}			
		#endregion
	}
	#endregion
	
	#region AccountTransactionDescriptionCollectionProxyStub
	/// <summary>
	/// Used for serializing an entire collection to Xml.
	/// </summary>
	[Serializable]
	[XmlType(TypeName="AccountTransactionDescriptionCollectionProxyStub")]
	public class AccountTransactionDescriptionCollectionProxyStub
	{
		/// <summary>
		/// Built by GetCollection and kept for later calls.
		/// </summary>
		[NonSerialized]
        [XmlIgnore]
        private AccountTransactionDescriptionCollection _coll;

        /// <summary>
        /// The serialized list of stubs, in the order the constructor added them.
        /// </summary>
        public System.Collections.Generic.List<AccountTransactionDescriptionProxyStub> Collection = new System.Collections.Generic.List<AccountTransactionDescriptionProxyStub>();

		protected AccountTransactionDescriptionCollectionProxyStub() {}
		
		public AccountTransactionDescriptionCollectionProxyStub(EntitySpaces.Core.esEntityCollection<AccountTransactionDescription> coll)
			: this(coll, false, false) {}
			
		public AccountTransactionDescriptionCollectionProxyStub(EntitySpaces.Core.esEntityCollection<AccountTransactionDescription> coll, bool dirtyRowsOnly)
			: this(coll, dirtyRowsOnly, false) {}
				
        static public implicit operator AccountTransactionDescriptionCollection(AccountTransactionDescriptionCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		
		public Type GetEntityType()
		{
			return typeof(AccountTransactionDescription);
		}
		
		/// <summary>
		/// Adds unchanged rows only when dirtyRowsOnly is false, and always adds added and modified
		/// rows. For example, one unchanged, one modified and one deleted entity with dirtyRowsOnly
		/// true give two stubs.
		/// </summary>
		public AccountTransactionDescriptionCollectionProxyStub(EntitySpaces.Core.esEntityCollection<AccountTransactionDescription> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{	
			foreach(AccountTransactionDescription entity in coll)
			{
				// Entities in any row state other than the three listed here are skipped in this
				// loop.
				switch (entity.RowState)
				{
					case EntitySpaces.Interfaces.esDataRowState.Unchanged:
						if (!dirtyRowsOnly)
						{
							this.Collection.Add(new AccountTransactionDescriptionProxyStub(entity, dirtyColumnsOnly));
						}
						break;
					case EntitySpaces.Interfaces.esDataRowState.Added:
					case EntitySpaces.Interfaces.esDataRowState.Modified:
						this.Collection.Add(new AccountTransactionDescriptionProxyStub(entity, dirtyColumnsOnly));
						break;
				}
			}
			
			// Deleted entities are added whatever dirtyRowsOnly is set to, so their deletion
			// reaches the receiver.
			if(coll.es.DeletedEntities != null)
			{
				foreach(AccountTransactionDescription entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new AccountTransactionDescriptionProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}
		
		/// <summary>
		/// Builds the collection on first call only. Stubs added to Collection after that are not
		/// reflected in the returned collection.
		/// </summary>
		public AccountTransactionDescriptionCollection GetCollection()
		{
			if (this._coll == null)
			{
				this._coll = new AccountTransactionDescriptionCollection();
				// Attaches the stubs' own entity objects, so changes to the collection's entities
				// also show through the stubs.
				foreach (AccountTransactionDescriptionProxyStub stub in this.Collection)
				{
					this._coll.AttachEntity(stub.Entity);
				}
			}
			
			return this._coll;
		}
    }
	#endregion
}
