/*
 * Wraps one entity for serialization and exposes each column as a property that reads and writes
 * through to the wrapped entity. Getters go through IncludeColumn. With dirtyColumnsOnly, only
 * modified columns are emitted and the rest read as null, while a deleted entity emits only its
 * key, taken from the original column value. The row state travels as text through esRowState. On
 * the receiving side, the TheRowState setter rebuilds that state with AcceptChanges, MarkAsDeleted
 * and a restored modified-column list. Extra columns travel as a DictionaryEntry array, because
 * the dictionary property is excluded from XML.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Xml.Serialization;
	using System.Runtime.Remoting;

	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;
	
	/// <summary>
	/// Encapsulates the 'PlannedTransactionDescription' table
	/// </summary>
	[Serializable]
    [XmlType(TypeName = "PlannedTransactionDescriptionProxyStub")]
	public class PlannedTransactionDescriptionProxyStub
	{
		public PlannedTransactionDescriptionProxyStub()
		{
			// Both fields point at the same object: entity gives typed column access, and
			// theEntity is the base esEntity used by the row-state and column-filter logic.
			this.theEntity = this.entity = new ZalroRix.Shared.DAL.DalUserData.PlannedTransactionDescription();
		}

		public PlannedTransactionDescriptionProxyStub(PlannedTransactionDescription obj)
		{
			this.theEntity = this.entity = obj;
		}
		
		public PlannedTransactionDescriptionProxyStub(PlannedTransactionDescription obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		
		public static implicit operator PlannedTransactionDescription(PlannedTransactionDescriptionProxyStub entity)
	    {
		    return entity.Entity;
	    }
		
		public Type GetEntityType()
		{
			return typeof(PlannedTransactionDescription);
		}

		public System.Nullable<System.Guid> PlannedTransactionDescriptionId
		{
            get
            {
				// The key skips IncludeColumn, so it is always emitted, even with
				// dirtyColumnsOnly. For a deleted row it is read from the original value rather
				// than the current one, so the row can still be identified.
				if (this.Entity.es.IsDeleted)
					return (System.Nullable<System.Guid>)Entity.GetOriginalColumnValue(ZalroRix.Shared.DAL.DalUserData.PlannedTransactionDescriptionMetadata.ColumnNames.PlannedTransactionDescriptionId);
				else
					return Entity.PlannedTransactionDescriptionId;
            }
        
            set
            {
                this.Entity.PlannedTransactionDescriptionId = value;
            }
        }
		
		public System.Nullable<System.Guid> PlannedTransactionId
		{
            get
            {
                // With dirtyColumnsOnly, an unmodified column reads as null, and so does every
                // column of a deleted row; such a null cannot be told apart from a stored null.
                if(this.IncludeColumn(ZalroRix.Shared.DAL.DalUserData.PlannedTransactionDescriptionMetadata.ColumnNames.PlannedTransactionId))
					return Entity.PlannedTransactionId;
				else 
					return null;
            }
        
            set
            {
                this.Entity.PlannedTransactionId = value;
            }
        }
		
		public System.Nullable<System.Guid> CategoryId
		{
            get
            {
                if(this.IncludeColumn(ZalroRix.Shared.DAL.DalUserData.PlannedTransactionDescriptionMetadata.ColumnNames.CategoryId))
					return Entity.CategoryId;
				else 
					return null;
            }
        
            set
            {
                this.Entity.CategoryId = value;
            }
        }
		
		public System.Nullable<System.Guid> CostCenterId
		{
            get
            {
                if(this.IncludeColumn(ZalroRix.Shared.DAL.DalUserData.PlannedTransactionDescriptionMetadata.ColumnNames.CostCenterId))
					return Entity.CostCenterId;
				else 
					return null;
            }
        
            set
            {
                this.Entity.CostCenterId = value;
            }
        }
		
		public System.Nullable<System.Int32> Index
		{
            get
            {
                if(this.IncludeColumn(ZalroRix.Shared.DAL.DalUserData.PlannedTransactionDescriptionMetadata.ColumnNames.Index))
					return Entity.Index;
				else 
					return null;
            }
        
            set
            {
                this.Entity.Index = value;
            }
        }
		
		public System.Nullable<System.Int32> Flag
		{
            get
            {
                if(this.IncludeColumn(ZalroRix.Shared.DAL.DalUserData.PlannedTransactionDescriptionMetadata.ColumnNames.Flag))
					return Entity.Flag;
				else 
					return null;
            }
        
            set
            {
                this.Entity.Flag = value;
            }
        }
		
		public System.String Comment
		{
            get
            {
                if(this.IncludeColumn(ZalroRix.Shared.DAL.DalUserData.PlannedTransactionDescriptionMetadata.ColumnNames.Comment))
					return Entity.Comment;
				else 
					return null;
            }
        
            set
            {
                this.Entity.Comment = value;
            }
        }
        
		public System.Nullable<System.Decimal> Amount
		{
            get
            {
                if(this.IncludeColumn(ZalroRix.Shared.DAL.DalUserData.PlannedTransactionDescriptionMetadata.ColumnNames.Amount))
					return Entity.Amount;
				else 
					return null;
            }
        
            set
            {
                this.Entity.Amount = value;
            }
        }
		
		/// <summary>
		/// Text form of the row state, such as "Modified"; setting it replays that state onto the
		/// entity.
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

		/// <summary>
		/// The setter appends to the entity's existing list rather than replacing it.
		/// </summary>
		public List<string> ModifiedColumns
		{
			get
			{
				return Entity.es.ModifiedColumns;
			}
			set
			{
				Entity.es.ModifiedColumns.AddRange(value);
			}
		}
		
        [XmlIgnore]
		public Dictionary<string, object> esExtraColumns
		{
			get
			{
				return Entity.GetExtraColumns();
			}
			set
			{
				Entity.SetExtraColumns(value);
			}
		}

        /// <summary>
        /// XmlSerializer cannot handle a Dictionary, so the extra columns are flattened into
        /// DictionaryEntry items under this element name.
        /// </summary>
        [XmlArray("_x_ExtraColumns")]
        [XmlArrayItem("_x_ExtraColumns", Type = typeof(DictionaryEntry))]
        public DictionaryEntry[] _x_ExtraColumns
        {
            get
            {
                Dictionary<string, object> d = Entity.GetExtraColumns();
                // A fresh array is built on every read; for example, two extra columns give a
                // two-element array in the dictionary's enumeration order.
                DictionaryEntry[] val = new DictionaryEntry[d.Count];

                int i = 0;
                foreach (KeyValuePair<string, object> kvp in d)
                {
                    DictionaryEntry de = new DictionaryEntry();
                    de.Key = kvp.Key;
                    de.Value = kvp.Value;
                    val[i] = de;
                    i += 1;
                }

                return val;
            }
            set
            {
                // Each key must be a string for the cast, and a duplicate key makes Dictionary.Add
                // throw.
                Dictionary<string, object> d = new Dictionary<string, object>();
                for (int i = 0; i < value.Length; i++)
                    d.Add((string)value[i].Key, value[i].Value);
                Entity.SetExtraColumns(d);
            }
        }

        [XmlIgnore]
        public ZalroRix.Shared.DAL.DalUserData.PlannedTransactionDescription Entity
        {
            get
            {
                // The entity field is NonSerialized, so after binary deserialization it starts
                // null. The first access then creates a blank entity for the column setters to
                // fill.
                if (this.entity == null)
                    this.theEntity = this.entity = new ZalroRix.Shared.DAL.DalUserData.PlannedTransactionDescription();
				
                return this.entity;
            }
            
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
				// Each branch first calls AcceptChanges to reset the entity to a clean baseline
				// and then applies the target state; unrecognised text leaves the entity
				// untouched.
				switch (value)
				{
					case "Unchanged":
						this.theEntity.AcceptChanges();
						break;
					case "Added":	
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
						break;

					case "Modified":	
						// The modified-column names are copied before AcceptChanges and added back
						// afterwards, so a save of this Modified row still knows which columns
						// changed.
						List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
						this.theEntity.es.ModifiedColumns.AddRange(modified);
						break;
					case "Deleted":	
						this.theEntity.AcceptChanges();
						// Accepting first gives a clean row, which MarkAsDeleted then flags for
						// deletion.
						this.theEntity.MarkAsDeleted();
						break;
				}
			}
		}
		
		protected bool IncludeColumn(string columnName)
		{
			// With dirtyColumnsOnly, a column is included only if it is listed in ModifiedColumns,
			// and a null list includes none. Otherwise every column is included unless the entity
			// is deleted. Example: a modified row whose only changed column is Amount emits
			// Amount, the key, and nulls for the rest.
			bool include = false;
			
			if (dirtyColumnsOnly)
			{
				if (this.theEntity.es.ModifiedColumns != null)
				{
					if (this.theEntity.es.ModifiedColumns.Contains(columnName))
						include = true;
				}
			}
			else if (!this.theEntity.es.IsDeleted)
			{
				include = true;
			}
			
			return include;
		}
		

		[NonSerialized]
        [XmlIgnore]
		[CLSCompliant(false)]
		public PlannedTransactionDescription entity = null;
		
		[NonSerialized]
        [XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity = null;
		
		/// <summary>
		/// Set only by the two-argument constructor; being NonSerialized, it reverts to false in a
		/// deserialized stub, which then includes all columns of a non-deleted row.
		/// </summary>
		[NonSerialized]
        [XmlIgnore]
		protected bool dirtyColumnsOnly = false;
	}
}
