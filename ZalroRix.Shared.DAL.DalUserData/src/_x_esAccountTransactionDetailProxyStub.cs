/*
 * Wraps an AccountTransactionDetail entity so it can be written to and read back from XML together
 * with its row state, its modified-column list and its extra columns; a second class does the same
 * for a whole collection. Each column property reads through the wrapped entity, filtered by
 * IncludeColumn, and writes straight into it. On the way back in, the esRowState setter resets
 * change tracking with AcceptChanges before it restores the state, so it decides which values
 * count as original. The collection stub picks rows by row state when it is built. GetCollection
 * later rebuilds a real collection once from the stubs and caches it.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using EntitySpaces.Core;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.DAL.DalUserData
{
	// This is a proxy stub class required for properly serializing
	// an entity collection for export and import.
	[Serializable]	
	[XmlType(TypeName="AccountTransactionDetailProxyStub")]
	public class AccountTransactionDetailProxyStub
	{
		#region Constructors
		public AccountTransactionDetailProxyStub()
		{
			// A fresh entity is created so a deserializer has something to fill. Both fields hold
			// the same object: entity is typed, while theEntity is the esEntity view used by
			// TheRowState and IncludeColumn.
			this.theEntity = this.entity = new AccountTransactionDetail();
		}
		public AccountTransactionDetailProxyStub(AccountTransactionDetail obj)
		{
			this.theEntity = this.entity = obj;
		}
		
		/// <summary>
		/// With dirtyColumnsOnly true, a column getter returns a value only for columns named in
		/// the entity's ModifiedColumns. Every other column reads as null, so only changed columns
		/// are exported.
		/// </summary>
		public AccountTransactionDetailProxyStub(AccountTransactionDetail obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		
		/// <summary>
		/// Goes through the Entity property, so a stub whose entity field is null yields a newly
		/// created empty entity rather than null.
		/// </summary>
		public static implicit operator AccountTransactionDetail(AccountTransactionDetailProxyStub entity)
		{
			return entity.Entity;			
		}
		#endregion Constructors

		public Type GetEntityType()
		{
			return typeof(AccountTransactionDetail);
		}

		#region Public Properties
		/// <summary>
		/// This key column is the only one not filtered by IncludeColumn, so the key is exported
		/// even for deleted rows and under dirtyColumnsOnly.
		/// </summary>
		public System.Nullable<System.Guid> AccountTransactionDetailId
		{
			get
			{
				// If the entity has been deleted, retrieve the original value.
				// This has to be done since on deletion we need the original value
				// not the default value.
				if (this.Entity.es.IsDeleted)
				{
					return (System.Nullable<System.Guid>)this.Entity.GetOriginalColumnValue("AccountTransactionDetailId");
				}
				else
				{	// Not deleted, just return the property.
					return this.Entity.AccountTransactionDetailId;
				}
			}
			set { this.Entity.AccountTransactionDetailId = value; }
		}
		
		public System.Nullable<System.Guid> AccountTransactionId
		{
			get
			{
				// Example: with dirtyColumnsOnly true and ModifiedColumns holding only the Amount
				// column name, this getter returns null while Amount returns the entity's value.
				// With dirtyColumnsOnly false, a deleted row also reads null here.
				if(this.IncludeColumn(AccountTransactionDetailMetadata.ColumnNames.AccountTransactionId))
					return this.Entity.AccountTransactionId;
				else
					return default(System.Nullable<System.Guid>);
			}
			set { this.Entity.AccountTransactionId = value; }
		}
		
		public System.String Currency
		{
			get
			{
				if(this.IncludeColumn(AccountTransactionDetailMetadata.ColumnNames.Currency))
					return this.Entity.Currency;
				else
					return null;
			}
			set { this.Entity.Currency = value; }
		}
		
		public System.Nullable<System.Decimal> Amount
		{
			get
			{
				if(this.IncludeColumn(AccountTransactionDetailMetadata.ColumnNames.Amount))
					return this.Entity.Amount;
				else
					return default(System.Nullable<System.Decimal>);
			}
			set { this.Entity.Amount = value; }
		}
		
		public System.String Description
		{
			get
			{
				if(this.IncludeColumn(AccountTransactionDetailMetadata.ColumnNames.Description))
					return this.Entity.Description;
				else
					return null;
			}
			set { this.Entity.Description = value; }
		}
		
		public System.Nullable<System.Int32> DetailType
		{
			get
			{
				if(this.IncludeColumn(AccountTransactionDetailMetadata.ColumnNames.DetailType))
					return this.Entity.DetailType;
				else
					return default(System.Nullable<System.Int32>);
			}
			set { this.Entity.DetailType = value; }
		}
		
		public System.Nullable<System.Int32> Seq
		{
			get
			{
				if(this.IncludeColumn(AccountTransactionDetailMetadata.ColumnNames.Seq))
					return this.Entity.Seq;
				else
					return default(System.Nullable<System.Int32>);
			}
			set { this.Entity.Seq = value; }
		}
		
		public System.Byte[] TransactionDetailData
		{
			get
			{
				// The entity's array is returned as the same reference, not a copy.
				if(this.IncludeColumn(AccountTransactionDetailMetadata.ColumnNames.TransactionDetailData))
					return this.Entity.TransactionDetailData;
				else
					return null;
			}
			set { this.Entity.TransactionDetailData = value; }
		}
		#endregion Public Properties

		#region Stubs
		/// <summary>
		/// Carries the row state as its enum name text, so the state goes through XML as a plain
		/// string.
		/// </summary>
		public string esRowState
		{
			get{return this.TheRowState;}
			set{this.TheRowState = value;}
		}
			
        public List<string> ModifiedColumns
        {
            get {return this.Entity.es.ModifiedColumns; }
            // The incoming names are appended to the entity's existing list rather than replacing
            // it, so setting this twice repeats names.
            set {this.Entity.es.ModifiedColumns.AddRange(value);}  
        }

		/// <summary>
		/// Hidden from XML because XmlSerializer cannot write a Dictionary. The same data travels
		/// through _x_ExtraColumns as an array of DictionaryEntry.
		/// </summary>
		[XmlIgnore]
        public Dictionary<string, object> esExtraColumns
		{
			get { return this.Entity.GetExtraColumns();		}
			set { this.Entity.SetExtraColumns(value);		}
		}

        [XmlArray("_x_ExtraColumns")]
        [XmlArrayItem("_x_ExtraColumns", Type = typeof(System.Collections.DictionaryEntry))]
        public System.Collections.DictionaryEntry[] _x_ExtraColumns
        {
            get
            {
                // The array is sized from the dictionary's Count and filled in enumeration order,
                // one entry per key.
                System.Collections.DictionaryEntry[] array = new System.Collections.DictionaryEntry[this.Entity.GetExtraColumns().Count];
                int cnt = 0;                
                foreach (KeyValuePair<string, object> pair in this.Entity.GetExtraColumns())
                {
                    System.Collections.DictionaryEntry de = new System.Collections.DictionaryEntry();
                    de.Key = pair.Key;
                    de.Value = pair.Value;
                    array[cnt] = de;
                    cnt++;
                }
                return array;
            }
            set
            {
                Dictionary<string, object> newValue = new Dictionary<string,object>();
                for (int i = 0; i < value.Length; i++)
                {
                    // Each key is cast to string, so a non-string key throws InvalidCastException.
                    // A key that appears twice makes Dictionary.Add throw ArgumentException.
                    newValue.Add((string)value[i].Key, value[i].Value);
                }
                this.Entity.SetExtraColumns(newValue);
            }
        }       
        
        [XmlIgnore]
        public AccountTransactionDetail Entity
		{
			// Lazily creates an entity if none is set and keeps theEntity pointing at the same
			// object.
			get
			{
				if (this.entity == null)
					this.theEntity = this.entity = new AccountTransactionDetail();
				return this.entity;
			}
			set{ this.theEntity = this.entity = value;}
		}

		protected string TheRowState
		{
			get
			{
				// Returns the enum name, for example "Modified", which is exactly the text the
				// setter's switch matches, so a state survives a round trip.
				return ((esEntity)theEntity).es.RowState.ToString();
			}
			set
			{
				switch (value)
				{
					// Any text not matched by a case leaves the entity untouched. Each matched
					// case first calls AcceptChanges so that the values already set count as
					// original.
					case "Unchanged":
						((esEntity)theEntity).AcceptChanges();
						break;
					// AcceptChanges leaves the row unchanged, so the state is forced back to Added
					// afterwards and the row is treated as new again.
					case "Added":
						((esEntity)theEntity).AcceptChanges();
						((esEntity)theEntity).es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
						break;
					case "Modified":
						// The list is copied before AcceptChanges because that call resets it.
						// Example: ["Amount"] is copied, the tracking is reset, the state is set
						// to Modified, and "Amount" is added back as the only changed column.
						List<string> modified = new List<string>(((esEntity)theEntity).es.ModifiedColumns);
						((esEntity)theEntity).AcceptChanges();
						((esEntity)theEntity).es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
						((esEntity)theEntity).es.ModifiedColumns.AddRange(modified);
						break;
					// MarkAsDeleted comes after AcceptChanges so the row becomes a pending delete
					// of the values just loaded.
					case "Deleted":
						((esEntity)theEntity).AcceptChanges();
						((esEntity)theEntity).MarkAsDeleted();
						break;
				}
			}
		}
		
		/// <summary>
		/// With dirtyColumnsOnly true, a column is included only if ModifiedColumns is non-null and
		/// contains it, whether or not the row is deleted. Otherwise every column is included
		/// unless the row is deleted.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;
			
			if (this.dirtyColumnsOnly)
			{
				if (theEntity.es.ModifiedColumns != null)
				{
					if (theEntity.es.ModifiedColumns.Contains(columnName))
					{
						include = true;
					}
				}
			}
			else if (!theEntity.es.IsDeleted)
			{
				include = true;
			}
			
			return include;
		}
		#endregion

		#region	Fields
        
		/// <summary>
		/// These fields are excluded from both binary and XML serialization. Entity data reaches
		/// the serialized form only through the properties above.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]				
		public AccountTransactionDetail entity;
		
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]				
		protected esEntity theEntity;
		
		/// <summary>
		/// Not serialized, so a deserialized stub has dirtyColumnsOnly false and its getters
		/// include every column of a non-deleted row.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly;
		#endregion
	}

	
	[Serializable]	
	[XmlType(TypeName="AccountTransactionDetailCollectionProxyStub")]
	public class AccountTransactionDetailCollectionProxyStub
	{
		#region Constructors
		protected AccountTransactionDetailCollectionProxyStub()
		{
			
		}
		
		public AccountTransactionDetailCollectionProxyStub(esEntityCollection<AccountTransactionDetail> coll)
			: this(coll, false, false)
		{
		}
		
		public AccountTransactionDetailCollectionProxyStub(esEntityCollection<AccountTransactionDetail> coll, bool dirtyRowsOnly)
			: this(coll, dirtyRowsOnly, false)
		{
		}
		
		/// <summary>
		/// Uses GetCollection, so repeated conversions of one stub return the same cached
		/// collection.
		/// </summary>
		public static implicit operator AccountTransactionDetailCollection (AccountTransactionDetailCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		
		public Type GetEntityType()
		{
			return typeof(AccountTransactionDetail);
		}
		
		/// <summary>
		/// dirtyRowsOnly drops unchanged rows. dirtyColumnsOnly is passed on to each entity stub.
		/// </summary>
		public AccountTransactionDetailCollectionProxyStub(esEntityCollection<AccountTransactionDetail> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{	
			foreach (AccountTransactionDetail entity in coll)
			{
				// Rows in any row state other than the three cases below are not added in this
				// loop.
				switch (entity.RowState)
				{
					case EntitySpaces.Interfaces.esDataRowState.Unchanged:
						if(!dirtyRowsOnly)
						{
							this.Collection.Add(new AccountTransactionDetailProxyStub(entity,dirtyColumnsOnly));
						}
						break;
					case EntitySpaces.Interfaces.esDataRowState.Added:
					case EntitySpaces.Interfaces.esDataRowState.Modified:
						this.Collection.Add(new AccountTransactionDetailProxyStub(entity,dirtyColumnsOnly));
						break;
				}
			}
			
			// Deleted entities are always added, whatever dirtyRowsOnly says. Their stubs report
			// the state "Deleted", so an import can restore the pending delete.
			if(coll.es.DeletedEntities != null)
			{
				foreach (AccountTransactionDetail entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new AccountTransactionDetailProxyStub(entity,dirtyColumnsOnly));	
				}
			}
		}
		#endregion Constructors
            
        /// <summary>
        /// The collection is built on the first call and cached. Stubs added to Collection after
        /// that are not reflected in later calls.
        /// </summary>
        public AccountTransactionDetailCollection GetCollection()
		{
			if(this._coll == null)
			{
				this._coll = new AccountTransactionDetailCollection();
				
				foreach (AccountTransactionDetailProxyStub entity in this.Collection)
				{
					this._coll.AttachEntity(entity.Entity);
				}
			}
		
			return this._coll;
		}
		
		/// <summary>
		/// The public list that XML serialization writes and fills, one stub per row.
		/// </summary>
		public List<AccountTransactionDetailProxyStub> Collection = new  List<AccountTransactionDetailProxyStub>();
		
		[NonSerialized]
		[XmlIgnore]
		private AccountTransactionDetailCollection _coll;
	}
}
