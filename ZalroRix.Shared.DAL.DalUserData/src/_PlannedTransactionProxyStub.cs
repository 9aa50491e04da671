/*
 * Wraps a PlannedTransaction so that XmlSerializer can carry it and the receiver can rebuild it.
 * Each column property reads and writes through the wrapped entity, and IncludeColumn decides
 * whether a getter returns the real value or null. Row state, modified column names and extra
 * columns are exposed as a string, a list and an array so the receiver can restore the entity's
 * change tracking. The collection stub builds one item stub per live or deleted row, and
 * GetCollection attaches their entities to a new PlannedTransactionCollection the first time it is
 * called.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization; 
using System.Collections;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;


namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Only the public properties reach the XML; the three fields are excluded from both
	/// serializers, so a rebuilt stub starts from whatever entity its constructor or the Entity
	/// getter supplies.
	/// </summary>
	[Serializable]
	[XmlType("PlannedTransactionProxyStub")]
	public class PlannedTransactionProxyStub
	{
		#region Protected Internal - For internal use only.
		
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		public PlannedTransaction entity; // Public for Serialize to work you can cast to esEntity if needed
		
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity;
		
		/// <summary>
		/// When true, column getters return only the columns named in the entity's ModifiedColumns,
		/// so the serialized form carries only changed values.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly;
		#endregion
		
		#region Constructors
		/// <summary>
		/// XmlSerializer needs this parameterless constructor; deserialized property values then
		/// fill the new empty entity.
		/// </summary>
		public PlannedTransactionProxyStub()
		{
			// entity and theEntity always point to the same object; the setter of Entity changes
			// both, and the row-state and column checks read theEntity.
			this.theEntity = this.entity = new PlannedTransaction();
		}
		
		public PlannedTransactionProxyStub(PlannedTransaction obj)
		{
			this.theEntity = this.entity = obj;
		}
		
		
		/// <summary>
		/// The collection stub uses this constructor to pass its dirtyColumnsOnly choice to every
		/// item.
		/// </summary>
		public PlannedTransactionProxyStub(PlannedTransaction obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		#endregion
		
		#region Static Conversion Operators
		/// <summary>
		/// Goes through Entity, so a stub whose field is null converts to a new empty entity; a
		/// null stub throws NullReferenceException.
		/// </summary>
		static public implicit operator PlannedTransaction(PlannedTransactionProxyStub entity)
		{
			return entity.Entity;
		}
		#endregion

		#region Utility Methods
		public Type GetEntityType()
		{
			return typeof(PlannedTransaction);
		}
		#endregion
		

		#region Entity Properties
		public System.Nullable<System.Guid> PlannedTransactionId
		{
			get
			{
				// A deleted row's key comes from its original value so the receiver can still tell
				// which row to delete; the key is never filtered by IncludeColumn.
				if(Entity.es.IsDeleted == true)
					return (System.Nullable<System.Guid>)Entity.GetOriginalColumnValue("PlannedTransactionId");
				else
					return Entity.PlannedTransactionId;
			}
			
			set
			{
				Entity.PlannedTransactionId = value;
			}
		}

		public System.Nullable<System.Guid> AccountId
		{
			get
			{
				// An excluded column reads as null, the same value a genuinely null column gives.
				if(IncludeColumn("AccountId"))
					return Entity.AccountId; 
				else
					return null;
			}
			
			set
			{
				Entity.AccountId = value;
			}
		}
		
		public System.Nullable<System.Decimal> Amount
		{
			get
			{
				if(IncludeColumn("Amount"))
					return Entity.Amount; 
				else
					return null;
			}
			
			set
			{
				Entity.Amount = value;
			}
		}
		
		public System.Nullable<System.Int32> Periode
		{
			get
			{
				if(IncludeColumn("Periode"))
					return Entity.Periode; 
				else
					return null;
			}
			
			set
			{
				Entity.Periode = value;
			}
		}

        public System.String FirstEvent
        {
            get
            {
                if (IncludeColumn("FirstEvent"))
                    return Entity.FirstEvent;
                else
                    return null;
            }

            set
            {
                Entity.FirstEvent = value;
            }
        }

		public System.Nullable<System.Int32> Flag
		{
			get
			{
				if(IncludeColumn("Flag"))
					return Entity.Flag; 
				else
					return null;
			}
			
			set
			{
				Entity.Flag = value;
			}
		}
		
		public System.String Description
		{
			get
			{
				if(IncludeColumn("Description"))
					return Entity.Description; 
				else
					return null;
			}
			
			set
			{
				Entity.Description = value;
			}
		}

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

		/// <summary>
		/// Public, so XmlSerializer carries it; the setter appends to the
		/// list rather than replacing it.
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

		/// <summary>
		/// XmlSerializer cannot handle a Dictionary, so this view is skipped and _x_ExtraColumns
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
		[XmlArrayItem("_x_ExtraColumns", typeof(DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns 
		{
			get
			{
				// Copies each pair into a DictionaryEntry in enumeration order; two extra columns
				// give an array of length 2.
				Dictionary<string, object> eec = this.Entity.GetExtraColumns();
				DictionaryEntry[] de = new DictionaryEntry[eec.Count]; 
				 
				int i = 0;

				foreach(KeyValuePair<string, object> kvp in eec)
				{
					DictionaryEntry o = new DictionaryEntry();
					o.Key = kvp.Key;
					o.Value = kvp.Value;
					de[i] = o; i++;
				} 
				return de; 
			}
			
			set
			{
                // Keys are cast back to string; a duplicate key makes Add throw ArgumentException,
                // and a null array throws on value.Length.
                Dictionary<string, object> eec = new Dictionary<string, object>();

				for(int i = 0; i < value.Length; i++)
				{
					eec.Add((string)value[i].Key, value[i].Value);
				}
				this.Entity.SetExtraColumns(eec);
			}
		}

		[XmlIgnore]
		public PlannedTransaction Entity
		{
			// Recreates the entity when the field is null and keeps theEntity in step, so later
			// row-state and column checks see the same object.
			get
			{
				if(this.entity == null)
					this.theEntity = this.entity = new PlannedTransaction();
					
				return this.entity;
			}
			
			set
			{
				this.theEntity = this.entity = value;
			}
		}

		#endregion

		#region Private Internal - For internal use only.
		
		protected string TheRowState
		{
			get
			{
				// The enum name, such as "Modified", matches a case label in the setter, so the
				// value round-trips.
				return this.theEntity.es.RowState.ToString();
			}
			
			set
			{
				// AcceptChanges runs first so earlier tracked changes are reset before the target
				// state is applied (Modified keeps the marked columns); unknown strings leave the
				// state unchanged.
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
						// The columns the deserialized values marked stay marked for the update.
						List<string> dirtyColumns = new List<string>(this.theEntity.es.ModifiedColumns);
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
						this.theEntity.es.ModifiedColumns.AddRange(dirtyColumns);
						break;
						
					case "Deleted":
						this.theEntity.AcceptChanges();
						this.theEntity.MarkAsDeleted();
						break;
				}
				
			}
		}

		/// <summary>
		/// With dirtyColumnsOnly set, a column is included only if ModifiedColumns lists it, even
		/// on a deleted row; otherwise every column of a non-deleted row is included. Example:
		/// dirtyColumnsOnly true and ModifiedColumns ["Amount"] make Amount return its value and
		/// Description return null.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;
			
			if (this.dirtyColumnsOnly)
			{
				if (this.theEntity.es.ModifiedColumns != null && 
				    this.theEntity.es.ModifiedColumns.Contains(columnName))
				{
					include = true;
				}
			}
			else
			{
				if (!this.theEntity.es.IsDeleted)
				{
					include = true;
				}
			}			
			
			return include;
		}
		#endregion
	}
	
	[Serializable]
	[XmlType("PlannedTransactionCollectionProxyStub")]
	public class PlannedTransactionCollectionProxyStub
	{
		#region Protected Internal - For internal use only.
		
		/// <summary>
		/// Cache filled by GetCollection.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		private PlannedTransactionCollection _coll;
		public List<PlannedTransactionProxyStub> Collection = new List<PlannedTransactionProxyStub>();
		protected PlannedTransactionCollectionProxyStub() 
		{ 
		} 

		#endregion
		
		#region Constructors
		public PlannedTransactionCollectionProxyStub(esEntityCollection<PlannedTransaction> coll)
			: this(coll, false, false)
		{
		}

		public PlannedTransactionCollectionProxyStub(esEntityCollection<PlannedTransaction> coll, bool dirtyRowsOnly)
			: this(coll, dirtyRowsOnly, false)
		{
		}
		
		/// <summary>
		/// Added and Modified rows are always kept, Unchanged rows only when dirtyRowsOnly is
		/// false, and rows in any other state are skipped; deleted entities come from
		/// DeletedEntities instead. Example: one Added, one Unchanged and one deleted row with
		/// dirtyRowsOnly true give two stubs.
		/// </summary>
		public PlannedTransactionCollectionProxyStub(esEntityCollection<PlannedTransaction> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach(PlannedTransaction entity in coll)
			{
				switch(entity.RowState)
				{
					case esDataRowState.Modified:
					case esDataRowState.Added:
						this.Collection.Add(new PlannedTransactionProxyStub(entity, dirtyColumnsOnly));
						break;
						
					case esDataRowState.Unchanged:
						if(!dirtyRowsOnly)
						{
							this.Collection.Add(new PlannedTransactionProxyStub(entity, dirtyColumnsOnly));
						}
						break;
				}
			}
			
			
			if(coll.es.DeletedEntities != null)
			{
				foreach(PlannedTransaction entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new PlannedTransactionProxyStub(entity, dirtyColumnsOnly));
				}
			}						
		}
		#endregion

		#region Static Conversion Operator
		static public implicit operator PlannedTransactionCollection(PlannedTransactionCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		#endregion

		#region Utility Methods
		public Type GetEntityType()
		{
			return typeof(PlannedTransaction);
		}
		#endregion

		#region Private - For internal use only.
		/// <summary>
		/// Built once and cached; stubs added to Collection after the first call do not appear in
		/// the returned collection.
		/// </summary>
		public PlannedTransactionCollection GetCollection()
		{
			if(this._coll == null)
			{
    			this._coll = new PlannedTransactionCollection();
				foreach(PlannedTransactionProxyStub entityStub in this.Collection)
				{
					this._coll.AttachEntity(entityStub.Entity);
				}						
			}
			
    		return this._coll;
		}

		#endregion

	}
}
