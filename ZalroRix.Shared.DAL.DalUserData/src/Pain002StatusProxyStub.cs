/*
 * Wraps one Pain002Status entity so that its column values, row state, modified-column list and
 * extra columns can pass through XML serialization. Column getters other than the key go through
 * IncludeColumn. With dirtyColumnsOnly set, a getter returns a value only for a modified column;
 * otherwise it returns a value only while the entity is not deleted. On deserialization the
 * setters write straight into the wrapped entity, and setting esRowState resets change tracking
 * and then reapplies the named state. The entity and theEntity fields always point to the same
 * object.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[XmlType(TypeName="Pain002StatusProxyStub")]
	public class Pain002StatusProxyStub
	{
		/// <summary>
		/// Kept in step with theEntity by every constructor and by the Entity setter.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		public Pain002Status entity;

		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity;

		/// <summary>
		/// Not serialized, so a deserialized stub always has false here and its getters fall back
		/// to the deleted-or-not rule.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly;


		/// <summary>
		/// Gives a deserializer an empty entity for the property setters to fill.
		/// </summary>
		public Pain002StatusProxyStub()
		{
			this.theEntity = this.entity = new Pain002Status();
		}

		public Pain002StatusProxyStub(Pain002Status obj)
		{
			this.theEntity = this.entity = obj;
		}
		public Pain002StatusProxyStub(Pain002Status obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		/// <summary>
		/// Goes through Entity, so a stub with a null entity yields a newly created one, not null.
		/// </summary>
		public static implicit operator Pain002Status(Pain002StatusProxyStub entity)
	    {
			return entity.Entity;
		}
		public Type GetEntityType()
        {
            return typeof(Pain002Status);
        }
 		
		/// <summary>
		/// The key skips IncludeColumn, so a deleted or dirty-columns-only stub still carries the
		/// row's identity.
		/// </summary>
		public System.Guid? Pain002StatusId
		{
			get
			{
				if(this.Entity.es.IsDeleted)//If the entity was deleted, get the original value
				{
					return (System.Guid?) this.Entity.GetOriginalColumnValue(Pain002StatusMetadata.ColumnNames.Pain002StatusId);
				}

				return this.Entity.Pain002StatusId;
			}
			set
			{
				this.Entity.Pain002StatusId = value;
			}
		}
		
		/// <summary>
		/// Example: with dirtyColumnsOnly true and ModifiedColumns holding only "StatusCreated",
		/// this getter returns null while StatusCreated returns its value.
		/// </summary>
		public System.Guid? Pain001CLevelId
		{
			get
			{
				if(this.IncludeColumn(Pain002StatusMetadata.ColumnNames.Pain001CLevelId))
					return this.Entity.Pain001CLevelId;
				else
					return null;
			}
			set { this.Entity.Pain001CLevelId = value; }
		}
		
		public System.DateTime? StatusCreated
		{
			get
			{
				if(this.IncludeColumn(Pain002StatusMetadata.ColumnNames.StatusCreated))
					return this.Entity.StatusCreated;
				else
					return null;
			}
			set { this.Entity.StatusCreated = value; }
		}
		
		public System.DateTime? StatusReceived
		{
			get
			{
				if(this.IncludeColumn(Pain002StatusMetadata.ColumnNames.StatusReceived))
					return this.Entity.StatusReceived;
				else
					return null;
			}
			set { this.Entity.StatusReceived = value; }
		}
		
		public System.Int32? SELLAZAStatusFlag
		{
			get
			{
				if(this.IncludeColumn(Pain002StatusMetadata.ColumnNames.SELLAZAStatusFlag))
					return this.Entity.SELLAZAStatusFlag;
				else
					return null;
			}
			set { this.Entity.SELLAZAStatusFlag = value; }
		}
		
		public System.Guid? Pain002FileId
		{
			get
			{
				if(this.IncludeColumn(Pain002StatusMetadata.ColumnNames.Pain002FileId))
					return this.Entity.Pain002FileId;
				else
					return null;
			}
			set { this.Entity.Pain002FileId = value; }
		}
		
		public System.Byte[] OriginalTransactionReference
		{
			get
			{
				if(this.IncludeColumn(Pain002StatusMetadata.ColumnNames.OriginalTransactionReference))
					return this.Entity.OriginalTransactionReference;
				else
					return null;
			}
			set { this.Entity.OriginalTransactionReference = value; }
		}
		
		public System.Byte[] SELLAZAStatusText
		{
			get
			{
				if(this.IncludeColumn(Pain002StatusMetadata.ColumnNames.SELLAZAStatusText))
					return this.Entity.SELLAZAStatusText;
				else
					return null;
			}
			set { this.Entity.SELLAZAStatusText = value; }
		}		

		/// <summary>
		/// Serialized as the esDataRowState name, for example "Modified"; see TheRowState for how
		/// each name is reapplied.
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
		public System.Collections.Generic.List<string> ModifiedColumns
		{
			get { return this.Entity.es.ModifiedColumns; }
			// The setter appends to the entity's existing list; it does not replace it.
			set { this.Entity.es.ModifiedColumns.AddRange(value); }
		}

		/// <summary>
		/// XmlSerializer cannot handle a Dictionary, so it is ignored here and _x_ExtraColumns
		/// carries the same data as an array.
		/// </summary>
		[XmlIgnore]
		public Dictionary<string, object> esExtraColumns
		{
			get { return this.Entity.GetExtraColumns(); }
			set { this.Entity.SetExtraColumns(value); }
		}

		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns", Type = typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns
		{
			get 
			{ 
				Dictionary<string, object> extraColumns = this.Entity.GetExtraColumns();
				// Sized to the dictionary count and filled in enumeration order, one
				// DictionaryEntry per extra column.
				DictionaryEntry[] collection = new DictionaryEntry[extraColumns.Count];
				int i = 0;
				System.Collections.DictionaryEntry de;
				foreach (KeyValuePair<string, Object> kvp in extraColumns)
				{
					de = new DictionaryEntry();
					de.Key = kvp.Key;
					de.Value = kvp.Value;
					collection[i] = de;
					i++;
				}

				return collection;
			}

			// Every extra column value is stored as it was read.
			set
			{ 
				Dictionary<string, object> extraColumns = new Dictionary<string, object>();
				for (int i = 0; i < value.Length; i++)
				{
					// Keys are converted with ToString, and a repeated key makes Dictionary.Add
					// throw ArgumentException.
					extraColumns.Add(value[i].Key.ToString(), value[i].Value);
				}

				this.Entity.SetExtraColumns(extraColumns); 
			}
		}	

		/// <summary>
		/// Creates an empty entity on first access if none was supplied, so callers never get null.
		/// </summary>
		[XmlIgnore]
		public Pain002Status Entity
		{
			get
			{
				if(this.entity == null)
				{
					this.theEntity = this.entity = new Pain002Status();
				}
				return this.entity;
			}
			set { this.theEntity = this.entity = value; }
		}
		
		protected string TheRowState
		{
			get
			{
				return this.theEntity.es.RowState.ToString();
			}
			
			set
			{
				// A name not listed below leaves the entity's state untouched.
				switch(value)
				{
					case "Unchanged":
						this.theEntity.AcceptChanges();
						break;
					
					case "Added":
						// AcceptChanges clears the tracked state first, then the row is marked
						// Added so it is saved as an insert.
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = esDataRowState.Added;
					break;
					
					case "Modified":
						// The modified-column names are copied before AcceptChanges and re-added
						// after it, so a list filled in earlier is kept for the update.
						List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = esDataRowState.Modified;
						this.theEntity.es.ModifiedColumns.AddRange(modified);
						break;
					
					case "Deleted":
						this.theEntity.AcceptChanges();
						// The row is accepted first so MarkAsDeleted acts on a clean row and it is
						// saved as a delete.
						this.theEntity.MarkAsDeleted();
					break;
				}
			}
		}


		/// <summary>
		/// Decides whether a non-key getter returns the entity's value or null.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;
			
			if(this.dirtyColumnsOnly)
			{
				// The null check covers an entity whose ModifiedColumns list is null.
				if(this.theEntity.es.ModifiedColumns != null && this.theEntity.es.ModifiedColumns.Contains(columnName))
				{
					include = true;
				}
			}
			else
			{
				if(!this.theEntity.es.IsDeleted) include = true;
			}
			
			return include;
		}
	}
}
