using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Collections;


namespace ZalroRix.Shared.DAL.DalUserData
{
/// <summary>
/// XML-serializable wrapper around one EsrFile. Getters return null for columns excluded by
/// IncludeColumn, so a receiver sees only the chosen fields.
/// </summary>
[Serializable]
[XmlType(TypeName = @"EsrFileProxyStub")]
public class EsrFileProxyStub
{
	/// <summary>Data contract namespace of the EsrFile types.</summary>
	public const string Library = "http://schemas.datacontract.org/2004/07/ZalroRix.Shared.DAL.DalUserData";
	
	[NonSerialized]
	[XmlIgnore]
	[CLSCompliant(false)]
	public EsrFile entity;
	
	[NonSerialized]
	[XmlIgnore]
	[CLSCompliant(false)]
	protected esEntity theEntity;
	
	[NonSerialized]
	[XmlIgnore]
	protected bool dirtyColumnsOnly;
	
	public EsrFileProxyStub()
	{
		// Both fields point at the same entity; TheRowState and IncludeColumn read theEntity while
		// the properties read Entity.
		this.theEntity = this.entity = new EsrFile();
	}
	
	public EsrFileProxyStub(EsrFile obj)
	{
		this.theEntity = this.entity = obj;
	}	
	
	public EsrFileProxyStub(EsrFile obj, bool dirtyColumnsOnly)
	{
		// When dirtyColumnsOnly is true, only columns listed in ModifiedColumns are emitted;
		// others serialize as null.
		this.theEntity = this.entity = obj;
		this.dirtyColumnsOnly = dirtyColumnsOnly;
	}

	/// <summary>
	/// Throws NullReferenceException when the stub itself is null.
	/// </summary>
	public static implicit operator EsrFile(EsrFileProxyStub entity)
	{
		return entity.Entity;
	}
	
    public System.Type GetEntityType()
    {
        return typeof(EsrFile);
    }


#region Data Properties

#region 	EsrFileId

///<summary>
/// Provides access to the "EsrFileId" column not the C# Type for the column. Used for interfaces.
///</summary>	
        public System.Nullable<System.Guid> EsrFileId
        {
            get
            {
				// A deleted entity's current values are not used here, so the key is read from the
				// original values; this keeps the key present for deleted rows, whose other
				// columns IncludeColumn omits.
				if (this.Entity.es.IsDeleted)
					return (System.Nullable<System.Guid>)this.Entity.GetOriginalColumnValue("EsrFileId");	            
                return this.Entity.EsrFileId;
            }
            set
            {
                this.Entity.EsrFileId = value;
            }
			
        }

#endregion

#region 	FileNumber

///<summary>
/// Provides access to the "FileNumber" column not the C# Type for the column. Used for interfaces.
///</summary>	
        public System.Nullable<System.Int32> FileNumber
        {
            get
            {
			    // Returns null for excluded columns, so an included null and an omitted column
			    // look the same to the receiver.
			    if (IncludeColumn(EsrFileMetadata.ColumnNames.FileNumber))
			        return this.Entity.FileNumber;
			    else
			        return null;	            
            }
            set
            {
                this.Entity.FileNumber = value;
            }
			
        }

#endregion

#region 	Type

///<summary>
/// Provides access to the "Type" column not the C# Type for the column. Used for interfaces.
///</summary>	
        public System.Nullable<System.Int32> Type
        {
            get
            {
			    if (IncludeColumn(EsrFileMetadata.ColumnNames.Type))
			        return this.Entity.Type;
			    else
			        return null;	            
            }
            set
            {
                this.Entity.Type = value;
            }
			
        }

#endregion

#region 	Created

///<summary>
/// Provides access to the "Created" column not the C# Type for the column. Used for interfaces.
///</summary>	
        public System.Nullable<System.DateTime> Created
        {
            get
            {
			    if (IncludeColumn(EsrFileMetadata.ColumnNames.Created))
			        return this.Entity.Created;
			    else
			        return null;	            
            }
            set
            {
                this.Entity.Created = value;
            }
			
        }

#endregion

#region 	UserName

///<summary>
/// Provides access to the "UserName" column not the C# Type for the column. Used for interfaces.
///</summary>	
        public System.String UserName
        {
            get
            {
			    if (IncludeColumn(EsrFileMetadata.ColumnNames.UserName))
			        return this.Entity.UserName;
			    else
			        return null;	            
            }
            set
            {
                this.Entity.UserName = value;
            }
			
        }

#endregion

#region 	Count

///<summary>
/// Provides access to the "Count" column not the C# Type for the column. Used for interfaces.
///</summary>	
        public System.Nullable<System.Int32> Count
        {
            get
            {
			    if (IncludeColumn(EsrFileMetadata.ColumnNames.Count))
			        return this.Entity.Count;
			    else
			        return null;	            
            }
            set
            {
                this.Entity.Count = value;
            }
			
        }

#endregion

#region 	TechBankName

///<summary>
/// Provides access to the "TechBankName" column not the C# Type for the column. Used for interfaces.
///</summary>	
        public System.String TechBankName
        {
            get
            {
			    if (IncludeColumn(EsrFileMetadata.ColumnNames.TechBankName))
			        return this.Entity.TechBankName;
			    else
			        return null;	            
            }
            set
            {
                this.Entity.TechBankName = value;
            }
			
        }

#endregion

#region 	FileData

///<summary>
/// Provides access to the "FileData" column not the C# Type for the column. Used for interfaces.
///</summary>	
        public byte[] FileData
        {
            get
            {
			    // The byte array is returned as the entity holds it; nothing here copies it.
			    if (IncludeColumn(EsrFileMetadata.ColumnNames.FileData))
			        return this.Entity.FileData;
			    else
			        return null;	            
            }
            set
            {
                this.Entity.FileData = value;
            }
			
        }

#endregion


#endregion
	
#region esRowState

///<summary>
/// Provides access to the entity's RowState. Useful for serialization when you don't want to send unseless information
///</summary>	
public string esRowState
{
    // Round-trips the row state as its enum name so the receiving side can restore Added, Modified
    // or Deleted.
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

	public List<string> ModifiedColumns
	{
		get
		{
			// Returns the entity's own list, so changes to it alter which columns count as
			// modified.
			return this.Entity.es.ModifiedColumns;
		}	
		set
		{
			// Appends rather than replaces; assigning twice would add duplicate names.
			this.Entity.es.ModifiedColumns.AddRange(value);
		}
	}


#endregion

#region esExtraColumns
///<summary>
/// Provides access to the additional columns added by ExtraColumn
///</summary>	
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
#endregion
	
#region esExtraColumns - For Xml Serialization
		///<summary>
		/// Used internally for Xml Serialization
		///</summary>	
        [XmlArray("_x_ExtraColumns")]
        [XmlArrayItem("_x_ExtraColumns", Type = typeof(DictionaryEntry))]		
        public DictionaryEntry[] _x_ExtraColumns
        {
        	get
        	{
        	    // Copies the dictionary into an array, since XmlSerializer cannot serialize a
        	    // Dictionary directly.
        	    Dictionary<string, object> dict = this.Entity.GetExtraColumns();
        	    DictionaryEntry[] colExtra = new DictionaryEntry[dict.Count];
        	    
        	    int i = 0;
        	    foreach(KeyValuePair<string, object> colEntry in dict)
        	    {
        	        DictionaryEntry entry = new DictionaryEntry();
					entry.Key = colEntry.Key;
					entry.Value = colEntry.Value;
					colExtra[i] = entry;
					i++;
        	    }        	       
        	    
        	    return colExtra;
        	}
			set
			{
			    Dictionary<string, object>dict = new Dictionary<string,object>();        	    

        	    for(int i = 0; i < value.Length; i++)
        	    {
        	        // Every value is stored as it was read. A duplicate key throws
        	        // ArgumentException.
        	        dict.Add((string)value[i].Key, value[i].Value);
        	    } 
        	    
        		this.Entity.SetExtraColumns(dict);
			}        

        }
  #endregion

#region Entity
	
	[XmlIgnore]
	public EsrFile Entity
	{
		get
		{	
			// Recreates the entity lazily, for instance after a serializer builds the stub without
			// it.
			if(this.entity == null)
				this.theEntity = this.entity = new EsrFile();
	
			return this.entity;
		}

		set
		{
			// Both fields are replaced, so row state and column filtering use the new entity.
			this.theEntity = this.entity = value;
		}
	}

#endregion 

#region Private Methods

	///<summary>
	/// Used internally
	///</summary>	
	protected string TheRowState
	{
		get
		{
		    return this.theEntity.es.RowState.ToString();
		}
		
		set
		{
			// AcceptChanges runs first in every case to clear the state before the incoming one is
			// applied. An unrecognised value leaves the state unchanged.
			switch(value)
			{
				case "Unchanged":
			        this.theEntity.AcceptChanges();
					break;
				case "Added":
    				this.theEntity.AcceptChanges();
	                this.theEntity.es.RowState = esDataRowState.Added;
					break;
				case "Modified":
    				List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
    				this.theEntity.AcceptChanges();	    	
	                this.theEntity.es.RowState = esDataRowState.Modified;
	                this.theEntity.es.ModifiedColumns.AddRange(modified);
					break;
				case "Deleted":
    				this.theEntity.AcceptChanges();	                
	                // Marking as deleted after AcceptChanges keeps the current values as the
	                // originals, which the EsrFileId getter reads.
	                this.theEntity.MarkAsDeleted();
					break;
			}
		}
	}

	///<summary>
	/// Used internally.
	///</summary>	
	protected bool IncludeColumn(string columnName)
	{
		bool retVal = false;
		
		// In dirty-columns mode a column is included only if it was modified, even on a deleted
		// entity; otherwise every column is included unless the entity is deleted.
		if(this.dirtyColumnsOnly)
		{
		    if (theEntity.es.ModifiedColumns != null && theEntity.es.ModifiedColumns.Contains(columnName))
				retVal = true;
		}
		else
		{
			if (!theEntity.es.IsDeleted)
				retVal = true;
		}
		
		return retVal;
	}
	
#endregion 

}

}
