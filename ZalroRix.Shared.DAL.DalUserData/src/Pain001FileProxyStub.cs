/*
 * Wraps one Pain001File entity so it can travel through XML serialization with its row state,
 * modified-column list and extra columns, and be rebuilt on the other side. Each non-key column
 * property reads through IncludeColumn. When only dirty columns are wanted, IncludeColumn returns
 * values just for columns listed as modified; otherwise it hides everything but the key on deleted
 * rows. Setters write straight to the entity. On deserialization the column setters fill a new
 * entity, and the esRowState setter then commits those values and restores the recorded state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
/// <summary>
/// Serves as a Proxy Stub for 'Pain001File' table
/// Allows only dirty columns to be serialized to XML
/// </summary>
[Serializable]
[XmlType(TypeName = "Pain001FileProxyStub")]
public class Pain001FileProxyStub
{
	#region Internal
	/// <summary>
	/// Each constructor and the Entity property assign entity and theEntity together, so both refer
	/// to the same object.
	/// </summary>
	[NonSerialized, XmlIgnore, CLSCompliant(false)]
    public Pain001File entity;
	[NonSerialized, XmlIgnore, CLSCompliant(false)]
    protected esEntity theEntity;
	/// <summary>
	/// Set at construction and not serialized, so a deserialized stub has it false and includes
	/// every column of a live row.
	/// </summary>
	[NonSerialized, XmlIgnore]
	protected bool dirtyColumnsOnly;

    public Pain001FileProxyStub()
    {
        this.theEntity = this.entity = new Pain001File();
    }

    public Pain001FileProxyStub(Pain001File obj)
    {
		this.theEntity = this.entity = obj;
	}

    public Pain001FileProxyStub(Pain001File obj, bool dirtyColumnsOnly)
    {
		this.theEntity = this.entity = obj;
		this.dirtyColumnsOnly = dirtyColumnsOnly;
	}

	/// <summary>
	/// Returns the wrapped entity through Entity, which creates an empty Pain001File if none is
	/// set; converting a null stub throws NullReferenceException.
	/// </summary>
	public static implicit operator Pain001File(Pain001FileProxyStub entity)
	{
        return entity.Entity;
	}

	public Type GetEntityType()
	{
		return typeof(Pain001File);
	}
	#endregion
	

		///<summary>
		/// Maps to <see cref="Pain001File.Pain001FileId"/>.
		///</summary>
		public System.Guid? Pain001FileId
		{
			get
			{
				// The key is never filtered by IncludeColumn; for a deleted row the original value
				// is returned instead of the current one.
				if(this.Entity.es.IsDeleted)
				{
					return (System.Guid?)this.Entity.GetOriginalColumnValue(Pain001FileMetadata.ColumnNames.Pain001FileId);
				}
				else
				{
					return this.Entity.Pain001FileId;
				}
				
			}
			set
			{
				this.Entity.Pain001FileId = value;
			}

		}	
	
		///<summary>
		/// Maps to <see cref="Pain001File.MsgId"/>.
		///</summary>
		public string MsgId
		{
			get
			{
				// Like every non-key column, this returns null when IncludeColumn excludes it, so
				// an excluded column and a real null look the same to the serializer.
				if (this.IncludeColumn(Pain001FileMetadata.ColumnNames.MsgId))
				{
					return this.Entity.MsgId;
				}
				else
				{
					return null;
				}
			}
			set
			{
				this.Entity.MsgId = value;
			}	
		}	
	
		///<summary>
		/// Maps to <see cref="Pain001File.Created"/>.
		///</summary>
		public System.DateTime? Created
		{
			get
			{
				if (this.IncludeColumn(Pain001FileMetadata.ColumnNames.Created))
				{
					return this.Entity.Created;
				}
				else
				{
					return (System.DateTime?)null;
				}
			}
			set
			{
				this.Entity.Created = value;
			}
			
		}					

		///<summary>
		/// Maps to <see cref="Pain001File.NbOfTxs"/>.
		///</summary>
		public System.Int32? NbOfTxs
		{
			get
			{
				if (this.IncludeColumn(Pain001FileMetadata.ColumnNames.NbOfTxs))
				{
					return this.Entity.NbOfTxs;
				}
				else
				{
					return (System.Int32?)null;
				}
			}
			set
			{
				this.Entity.NbOfTxs = value;
			}
			
		}					

		///<summary>
		/// Maps to <see cref="Pain001File.CtrlSum"/>.
		///</summary>
		public System.Decimal? CtrlSum
		{
			get
			{
				if (this.IncludeColumn(Pain001FileMetadata.ColumnNames.CtrlSum))
				{
					return this.Entity.CtrlSum;
				}
				else
				{
					return (System.Decimal?)null;
				}
			}
			set
			{
				this.Entity.CtrlSum = value;
			}
			
		}					
	
		///<summary>
		/// Maps to <see cref="Pain001File.ValnerelClearingNo"/>.
		///</summary>
		public string ValnerelClearingNo
		{
			get
			{
				if (this.IncludeColumn(Pain001FileMetadata.ColumnNames.ValnerelClearingNo))
				{
					return this.Entity.ValnerelClearingNo;
				}
				else
				{
					return null;
				}
			}
			set
			{
				this.Entity.ValnerelClearingNo = value;
			}	
		}	
	
		///<summary>
		/// Maps to <see cref="Pain001File.XmlData"/>.
		///</summary>
		public byte[] XmlData
		{
			get
			{
				if (this.IncludeColumn(Pain001FileMetadata.ColumnNames.XmlData))
				{
					return this.Entity.XmlData;
				}
				else
				{
					return null;
				}
			}
			set
			{
				this.Entity.XmlData = value;
			}	
		}	
	
	
	#region Private Methods, Properties, Etc
	
	/// <summary>
	/// Serialized as the name of the row state, for example Modified; setting it replays that state
	/// onto the entity.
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
		
	protected string TheRowState
	{
		get
		{
            return this.theEntity.es.RowState.ToString();
		}
		set
		{
			// AcceptChanges commits the values already set through the column properties, then the
			// recorded state is put back. Names other than the four listed leave the entity
			// unchanged.
			switch(value)
			{				
				case "Unchanged":
				{
					this.theEntity.AcceptChanges();
					break;
				}
				case "Added":
				{
					this.theEntity.AcceptChanges();
					this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
					break;
				}
				case "Modified":
				{
					// The modified list is copied before AcceptChanges and re-added after it, so
					// the dirty columns survive the commit.
					List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
					this.theEntity.AcceptChanges();
					this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
					this.theEntity.es.ModifiedColumns.AddRange(modified);
					break;
				}
				case "Deleted":
				{
					// The row is committed first and then marked deleted, so IsDeleted drives the
					// key and column reads above.
					this.theEntity.AcceptChanges();
					this.theEntity.MarkAsDeleted();
					break;
				}                
			}
		}
	}	
	
    /// <summary>
    /// The setter appends to the entity's list rather than replacing it.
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

	[XmlIgnore]
	public Dictionary<string, object> esExtraColumns
	{
		get { return Entity.GetExtraColumns(); }
		set { Entity.SetExtraColumns(value); }
	}

	/// <summary>
	/// Carries esExtraColumns through XML as an array of key/value pairs, because XmlSerializer
	/// cannot serialize a Dictionary.
	/// </summary>
	[XmlArrayItem("_x_ExtraColumns", Type = typeof(DictionaryEntry)), XmlArray("_x_ExtraColumns")]
	public DictionaryEntry[] _x_ExtraColumns
	{
		set
		{
			Dictionary<string, object> items = new Dictionary<string, object>();
			// A null array throws NullReferenceException here.
			for (int i = 0; i < value.Length; i++)
			{
				// Each value is stored as it was read. A duplicate key throws ArgumentException.
				items.Add((string)value[i].Key, value[i].Value);
			}
			this.Entity.SetExtraColumns(items);
		}
		get
		{
			Dictionary<string, object> items = Entity.GetExtraColumns();
			// The array size equals the dictionary count, and entries are copied in enumeration
			// order; an empty dictionary gives an empty array.
			DictionaryEntry[] list = new DictionaryEntry[items.Count];
			int index = 0;
			foreach (KeyValuePair<string, object> pair in items)
			{
				DictionaryEntry de = new DictionaryEntry();
				de.Key = pair.Key;
				de.Value = pair.Value;
				list[index] = de;
				index++;
			}
			return list;
		}
	}
	#endregion
	
	#region Intenal Serialization Methods
	
	[XmlIgnore]
	public Pain001File Entity
	{
		get
		{
			// Creates an empty entity on first use, so the column setters work on a stub that has
			// none yet.
			if(this.entity == null)
			{
                this.theEntity = this.entity = new Pain001File();
			}			
			return this.entity;
		}
		set
		{
			// Both fields are replaced, so row state and column filtering use the new entity.
			this.theEntity = this.entity = value;
		}
	}	
    
  	/// <summary>
  	/// Example: with dirtyColumnsOnly true and ModifiedColumns holding only MsgId, MsgId is
  	/// included and CtrlSum is not. With dirtyColumnsOnly false, every column is included unless
  	/// the row is deleted.
  	/// </summary>
  	protected bool IncludeColumn(string columnName)
  	{
  		bool include = false;
  		
  		if(this.dirtyColumnsOnly)
        {
  			if(this.theEntity.es.ModifiedColumns != null && this.theEntity.es.ModifiedColumns.Contains(columnName))
  			{
  				include = true;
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
}
