/*
 * Wraps one PaymentList entity so that its columns, row state and change tracking can travel
 * through XML or binary serialization as plain properties. Getters read from the wrapped entity
 * through IncludeColumn, which under dirtyColumnsOnly hides every column not listed as modified by
 * returning null. Setters write straight to the entity. Setting esRowState resets the entity with
 * AcceptChanges and then reapplies the named state, while ModifiedColumns and _x_ExtraColumns
 * carry the remaining tracking data. The constructors and the Entity property always assign entity
 * and theEntity together.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using EntitySpaces.Core;
using System.Xml.Serialization;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[XmlType("PaymentListProxyStub")]
	public class PaymentListProxyStub
	{
		#region Constructors
		public PaymentListProxyStub()
		{
			// Gives a deserializer an entity to write into before any property setter runs.
			this.theEntity = this.entity = new PaymentList();
		}

		public PaymentListProxyStub(PaymentList obj)
		{
			this.theEntity = this.entity = obj;
		}

		public PaymentListProxyStub(PaymentList obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			// Only this constructor sets the flag; the others leave it false, so every column is
			// included unless the row is deleted.
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		#endregion

		#region Static Public Methods
		public static implicit operator PaymentList(PaymentListProxyStub entity)
		{
			return entity.Entity;
		}
		#endregion

		#region Public Methods

		public Type GetEntityType()
		{
			return typeof(PaymentList);
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// Maps to PaymentList.PaymentListId
		/// </summary>
		public System.Guid? PaymentListId
		{
 			get
			{
				// For a deleted row the key comes from the original column value, and unlike other
				// columns it bypasses IncludeColumn, so a deleted stub still carries its key.
				if (this.Entity.es.IsDeleted)
					return (System.Guid?)this.Entity.GetOriginalColumnValue(PaymentListMetadata.ColumnNames.PaymentListId);
				return this.Entity.PaymentListId;
			}
			
			set
			{
				this.Entity.PaymentListId = value;
			}
		}

		/// <summary>
		/// Maps to PaymentList.Name
		/// </summary>
		public System.String Name
		{
 			get
			{
				// Returns null when the column is excluded, for example when dirtyColumnsOnly is
				// set and only Description was modified.
				if (this.IncludeColumn(PaymentListMetadata.PropertyNames.Name))
					return this.Entity.Name;
				else
					return null;
			}
			
			set
			{
				this.Entity.Name = value;
			}
		}

		/// <summary>
		/// Maps to PaymentList.Description
		/// </summary>
		public System.String Description
		{
 			get
			{
				if (this.IncludeColumn(PaymentListMetadata.PropertyNames.Description))
					return this.Entity.Description;
				else
					return null;
			}
			
			set
			{
				this.Entity.Description = value;
			}
		}

		/// <summary>
		/// Maps to PaymentList.DtaAbsId
		/// </summary>
		public System.String DtaAbsId
		{
 			get
			{
				if (this.IncludeColumn(PaymentListMetadata.PropertyNames.DtaAbsId))
					return this.Entity.DtaAbsId;
				else
					return null;
			}
			
			set
			{
				this.Entity.DtaAbsId = value;
			}
		}

		/// <summary>
		/// Maps to PaymentList.DtaAufId
		/// </summary>
		public System.String DtaAufId
		{
 			get
			{
				if (this.IncludeColumn(PaymentListMetadata.PropertyNames.DtaAufId))
					return this.Entity.DtaAufId;
				else
					return null;
			}
			
			set
			{
				this.Entity.DtaAufId = value;
			}
		}

		/// <summary>
		/// Maps to PaymentList.Flag
		/// </summary>
		public System.Int32? Flag
		{
 			get
			{
				// A null here can mean an excluded column as well as a stored null.
				if (this.IncludeColumn(PaymentListMetadata.PropertyNames.Flag))
					return this.Entity.Flag;
				else
					return null;
			}
			
			set
			{
				this.Entity.Flag = value;
			}
		}

		/// <summary>
		/// Maps to PaymentList.MandatorId
		/// </summary>
		public System.Int32? MandatorId
		{
 			get
			{
				if (this.IncludeColumn(PaymentListMetadata.PropertyNames.MandatorId))
					return this.Entity.MandatorId;
				else
					return null;
			}
			
			set
			{
				this.Entity.MandatorId = value;
			}
		}


		/// <summary>
		/// Gets/Sets the rowstate.
		/// </summary>
		public string esRowState
		{
			get
			{
				return this.TheRowState;
			}
			
			set
			{
				// Runs the TheRowState setter, which resets the entity before applying the state.
				this.TheRowState = value;
			}
		}

	    /// <summary>
	    /// Gets/Sets the ModifiedColumns collection.
	    /// </summary>
        public List<string> ModifiedColumns
		{
			get
			{
				return this.Entity.es.ModifiedColumns;
			}

		    set
		    {
		        // Appends rather than replaces, so names already in the list stay and can appear
		        // twice.
		        this.Entity.es.ModifiedColumns.AddRange(value);
		    }
		}

        /// <summary>
        /// Gets/Sets the esExtraColumns collection.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, object> esExtraColumns
        {
            // Dictionary is not XML-serializable, so _x_ExtraColumns carries the same data as an
            // array.
            get { return this.Entity.GetExtraColumns(); }
            set { this.Entity.SetExtraColumns(value);  }
        }

        /// <summary>
        /// Gets/Sets the esExtraColumns collection.
        /// </summary>
        [XmlArray("_x_ExtraColumns")]
        [XmlArrayItem("_x_ExtraColumns", typeof(DictionaryEntry))]
        public DictionaryEntry[] _x_ExtraColumns
        {
            get
            {
                Dictionary<string, object> extraColumns = this.Entity.GetExtraColumns();
                // Sized to the entry count and filled in enumeration order; two extra columns give
                // a two-element array.
                DictionaryEntry[] collection = new DictionaryEntry[extraColumns.Count];

                int i = 0;
                foreach (KeyValuePair<string, object> extraColumn in extraColumns)
                {
                    DictionaryEntry entry = new DictionaryEntry();
                    entry.Key = extraColumn.Key;
                    entry.Value = extraColumn.Value;

                    collection[i] = entry;
                    i = i + 1;
                }

                return collection;
            }

            set
            {
                Dictionary<string, object> collection = new Dictionary<string, object>();
                for (int i = 0; i < value.Length; i++)
                {
                    // Keys are cast to string, and a repeated key makes Add throw.
                    collection.Add((string)value[i].Key, value[i].Value);
                }

                // Replaces the entity's whole set of extra columns.
                this.Entity.SetExtraColumns(collection);
            }
        }

		[XmlIgnore]
		public PaymentList Entity
		{
			get
			{	
				if(this.entity == null)
					this.theEntity = this.entity = new PaymentList();
				return this.entity;
			}
			set
			{
				// Both fields are replaced, so row state and column filtering use the new entity.
				this.theEntity = this.entity =  value;
			}
		}

		#endregion

		#region Protected Properties
		protected string TheRowState
		{
 		    get
			{
                // Yields the enum name, such as "Modified", which is the form the setter matches.
                return this.theEntity.es.RowState.ToString();
			}
			
			set
			{
				// Each case calls AcceptChanges before setting the state; a string matching no
				// case leaves the entity as it is.
				switch(value)
				{
					case "Added" : this.theEntity.AcceptChanges(); this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added; break;
					case "Modified" :
						// Copied before AcceptChanges and added back afterwards, so the
						// modified-column names survive the reset.
						List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
						this.theEntity.AcceptChanges(); this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
						this.theEntity.es.ModifiedColumns.AddRange(modified);
						break;
					case "Deleted" : this.theEntity.AcceptChanges(); this.theEntity.MarkAsDeleted(); break;
					case "Unchanged" : this.theEntity.AcceptChanges(); break;
				}
			}
		}
		#endregion
		
		#region Protected Methods
		/// <summary>
		/// Under dirtyColumnsOnly a column is included only if ModifiedColumns names it, and a null
		/// list excludes all. Otherwise every column is included unless the row is deleted, so a
		/// deleted stub without the flag returns null for all but PaymentListId.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool add = false;
			
			if(this.dirtyColumnsOnly)
			{
				if (this.theEntity.es.ModifiedColumns != null)
				{
					if (this.theEntity.es.ModifiedColumns.Contains(columnName))
					{
						add = true; 
					}
				}
			}
			else if (!this.theEntity.es.IsDeleted)
			{
				add = true;
			}

			return add;
		}
		#endregion

		#region Private Variables

		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		public PaymentList entity;
		
		/// <summary>
		/// Typed as the base esEntity for row-state and change-tracking access on the same object
		/// as entity.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity;
		
		[NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly;
		
		#endregion
	
	}
}
