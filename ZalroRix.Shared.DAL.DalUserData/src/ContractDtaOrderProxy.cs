/*
 * Wraps a ContractDtaOrder entity for XML serialization. The stub exposes the entity's columns,
 * row state, modified column list and extra columns as serializable properties, while the entity
 * reference itself is excluded. Column getters apply a per-stub filter: with dirtyColumnsOnly only
 * modified columns are emitted; otherwise all columns are emitted unless the row is deleted, in
 * which case only the key remains, read from its original value. On deserialization, setting
 * esRowState rebuilds the entity's state. The collection stub turns an entity collection into a
 * list of entity stubs, choosing rows by state and adding deleted ones, and GetCollection
 * reattaches those stubs into a new collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable, XmlType("ContractDtaOrderProxyStub")]
	public class ContractDtaOrderProxyStub 
	{
		#region Constructors

		public ContractDtaOrderProxyStub()
        {
            // entity and theEntity always refer to the same object; theEntity is the base-typed
            // view used for row state and column filtering.
            this.theEntity = this.entity = new ContractDtaOrder();
        }

        public ContractDtaOrderProxyStub(ContractDtaOrder obj)
        {
            this.theEntity = this.entity = obj;
        }

        /// <summary>
        /// dirtyColumnsOnly is set only here, and the field is NonSerialized, so it is false on any
        /// stub created by deserialization.
        /// </summary>
        public ContractDtaOrderProxyStub(ContractDtaOrder obj, bool dirtyColumnsOnly)
        {
            this.theEntity = this.entity = obj;
            this.dirtyColumnsOnly = dirtyColumnsOnly;
        }
		
		/// <summary>
		/// Returns the wrapped entity itself, not a copy; a null stub throws
		/// NullReferenceException.
		/// </summary>
		public static implicit operator ContractDtaOrder(ContractDtaOrderProxyStub entity)
        {
			return entity.Entity;
		}

		#endregion

        public Type GetEntityType()
        {
            return typeof(ContractDtaOrder);
        }

		#region Fields
		
		[NonSerialized, XmlIgnore]
		[CLSCompliant(false)]
		public ContractDtaOrder entity;

		#endregion

		#region Protected Fields
		[NonSerialized, XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity;
		#endregion

		#region Public Properties

		public System.Nullable<System.Guid> ContractDtaOrderId
		{
			get
			{
				// The key skips IncludeColumn, so it is emitted even when the other columns are
				// filtered out. For a deleted row, it reads the original column value instead of
				// the current one.
				if (this.Entity.es.IsDeleted)
					return (System.Nullable<System.Guid>)this.Entity.GetOriginalColumnValue(ContractDtaOrderMetadata.ColumnNames.ContractDtaOrderId);

				return this.Entity.ContractDtaOrderId;
			}
		
			set
			{
				this.Entity.ContractDtaOrderId = value;
			}
		}
		
		public System.Nullable<System.Int32> ContractId
		{
			get
			{
				// Example: with dirtyColumnsOnly true and ModifiedColumns holding only "Issued",
				// this getter returns null while the Issued getter returns the stored value.
				if(this.IncludeColumn(ContractDtaOrderMetadata.ColumnNames.ContractId))
					return this.Entity.ContractId;
				else
					return default(System.Nullable<System.Int32>);
			}
		
			set
			{
				this.Entity.ContractId = value;
			}
		}
		
		public System.Nullable<System.DateTime> Issued
		{
			get
			{
				if(this.IncludeColumn(ContractDtaOrderMetadata.ColumnNames.Issued))
					return this.Entity.Issued;
				else
					return default(System.Nullable<System.DateTime>);
			}
		
			set
			{
				this.Entity.Issued = value;
			}
		}
		
		public System.String DtaOrderId
		{
			get
			{
				// A string column has no nullable wrapper, so an excluded column returns plain
				// null.
				if(this.IncludeColumn(ContractDtaOrderMetadata.ColumnNames.DtaOrderId))
					return this.Entity.DtaOrderId;
				else
					return null;
			}
		
			set
			{
				this.Entity.DtaOrderId = value;
			}
		}

		/// <summary>
		/// Carries the name of an esDataRowState value, e.g. "Modified"; the setter hands it to
		/// TheRowState, which rebuilds the state.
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

		#region Private Properties

		/// <summary>
		/// The setter appends to the entity's existing list rather than replacing it, so names
		/// already in the list remain.
		/// </summary>
		public List<string> ModifiedColumns
        {
			get
			{
				return this.Entity.es.ModifiedColumns;
			}
            set
			{
				this.Entity.es.ModifiedColumns.AddRange(value);
			}
        }

		#endregion

		#region ExtraColumns

		/// <summary>
		/// Hidden from XML because XmlSerializer cannot serialize a Dictionary; _x_ExtraColumns
		/// carries the same data as an array.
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

		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns", Type = typeof(DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns
		{
			// Copies each extra column into a DictionaryEntry in the dictionary's enumeration
			// order; for example, two extras give an array of length 2.
			get
			{
				Dictionary<string, object> extraColumns = this.Entity.GetExtraColumns();
				DictionaryEntry[] collection = new DictionaryEntry[extraColumns.Count];

				int i = 0;
				foreach (KeyValuePair<string, object> pair in extraColumns)
				{
					DictionaryEntry d = new DictionaryEntry();
					d.Key = pair.Key;
					d.Value = pair.Value;
					collection[i] = d;
					i++;
				}

				return collection;
			}
			set
			{
				// Builds a fresh dictionary, so the entity's extra columns are replaced rather
				// than merged. A non-string key throws InvalidCastException, and a repeated key
				// throws ArgumentException from Add.
				Dictionary<string, object> extraColumns = new Dictionary<string, object>();

				for (int i = 0; i < value.Length; i++)
					extraColumns.Add((string)value[i].Key, value[i].Value);

				this.Entity.SetExtraColumns(extraColumns);
			}
		}
		#endregion		
		
		#region IProxyStub Members

		[XmlIgnore]
		public ContractDtaOrder Entity
		{
			get
			{
                // Creates an entity when none is attached, e.g. after null was passed to a
                // constructor or to the setter, so this getter never returns null.
                if (this.entity == null)
                {
                    this.theEntity = this.entity = new ContractDtaOrder();
                }

				return this.entity;
			}
		
			// Both fields are replaced, so row state and column filtering use the new entity.
			set
			{
				this.theEntity = this.entity = value;
			}
		}

		#endregion
	
	
		#region RowState

		protected string TheRowState
		{
			get
			{
				return this.theEntity.es.RowState.ToString();
			}
			set
			{
				// Each case first accepts changes, then reapplies the target state. Any string
				// other than the four listed is ignored and leaves the entity unchanged.
				switch (value)
				{
					case "Unchanged": this.theEntity.AcceptChanges(); break;
					case "Added":	  this.theEntity.AcceptChanges(); this.theEntity.es.RowState = (EntitySpaces.Interfaces.esDataRowState.Added); break;
					case "Modified":
						// The modified column list is copied before AcceptChanges and appended
						// back afterwards, so a "Modified" row keeps the names of its changed
						// columns.
						List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
						this.theEntity.AcceptChanges(); this.theEntity.es.RowState = (EntitySpaces.Interfaces.esDataRowState.Modified);
						this.theEntity.es.ModifiedColumns.AddRange(modified);
						break;
					// The row is accepted first, so MarkAsDeleted starts from an unchanged row.
					case "Deleted":   this.theEntity.AcceptChanges(); this.theEntity.MarkAsDeleted(); break;
				}
			}
		}

		#endregion	
		
		#region Entity Include Methods

		/// <summary>
		/// Decides whether a column getter returns its value. With dirtyColumnsOnly, the column
		/// must be listed in ModifiedColumns, and deleted status is not checked; otherwise every
		/// column is included unless the entity is deleted.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;

			if (this.dirtyColumnsOnly)
			{
				if (this.theEntity.es.ModifiedColumns != null) 
				{
					if (this.theEntity.es.ModifiedColumns.Contains(columnName)) 
					{
						include = true;
					}
				}
			}
			else if (!this.theEntity.es.IsDeleted)
			{
				include = true;
			}

			return include;
		}

		#endregion

		[NonSerialized, XmlIgnore]
		protected bool dirtyColumnsOnly;
    }

	/// <summary>
	/// Holds one stub per entity in a public list, which the serializer writes and reads as the
	/// collection's content.
	/// </summary>
	[Serializable, XmlType("ContractDtaOrderCollectionProxyStub")]
	public class ContractDtaOrderCollectionProxyStub 
	{		
		#region Protected Constructors

		protected ContractDtaOrderCollectionProxyStub()
        {
        }
		#endregion

		#region Public Constructors

        public ContractDtaOrderCollectionProxyStub(esEntityCollection<ContractDtaOrder> coll) : this(coll, false, false) { }

        public ContractDtaOrderCollectionProxyStub(esEntityCollection<ContractDtaOrder> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false) { }


		public static implicit operator ContractDtaOrderCollection(ContractDtaOrderCollectionProxyStub proxyStubCollection)
        {
			return proxyStubCollection.GetCollection();
		}

        public Type GetEntityType()
        {
            return typeof(ContractDtaOrder);
        }

		/// <summary>
		/// Example: one Added, one Modified and one Unchanged row, plus one entity in
		/// DeletedEntities, give four stubs, or three with dirtyRowsOnly true. Rows in states the
		/// switch does not list are skipped, and deleted entities come only from DeletedEntities.
		/// </summary>
		public ContractDtaOrderCollectionProxyStub(esEntityCollection<ContractDtaOrder> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
        {
			foreach (ContractDtaOrder entity in coll)
			{
				switch (entity.RowState)
				{
					case EntitySpaces.Interfaces.esDataRowState.Added:   this.Collection.Add(new ContractDtaOrderProxyStub(entity, dirtyColumnsOnly));	break;
					case EntitySpaces.Interfaces.esDataRowState.Modified: this.Collection.Add(new ContractDtaOrderProxyStub(entity, dirtyColumnsOnly)); break;
					case EntitySpaces.Interfaces.esDataRowState.Unchanged:	if(!dirtyRowsOnly) this.Collection.Add(new ContractDtaOrderProxyStub(entity, dirtyColumnsOnly));	break;
				}				
			}

			if (coll.es.DeletedEntities != null)
			{
				foreach (ContractDtaOrder entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new ContractDtaOrderProxyStub(entity, dirtyColumnsOnly));
				}
			}
        }

		#endregion

		#region Collection

		/// <summary>
		/// Builds the collection on the first call and caches it in _coll, so stubs added to
		/// Collection afterwards are not picked up. Attaching reads each stub's Entity, which
		/// creates an empty entity for a stub that has none.
		/// </summary>
		public ContractDtaOrderCollection GetCollection()
		{
			if(this._coll == null)
			{
				this._coll = new ContractDtaOrderCollection();

				foreach(ContractDtaOrderProxyStub entityStub in this.Collection)
				{
					this._coll.AttachEntity(entityStub.Entity);
				}
			}

			return this._coll;
		}

		#endregion

		/// <summary>
		/// Initialized inline, so the list is never null, even after the protected constructor.
		/// </summary>
		public List<ContractDtaOrderProxyStub> Collection = new List<ContractDtaOrderProxyStub>();

		#region Private
		[NonSerialized, XmlIgnore]
		private ContractDtaOrderCollection _coll;
		#endregion

	}
}
