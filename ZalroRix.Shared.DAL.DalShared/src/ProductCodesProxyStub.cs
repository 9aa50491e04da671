/*
 * Exposes one ProductCodes entity through serializable public properties, so it can travel as XML
 * and become an entity again with its row state, modified columns and extra columns. The key
 * columns CodeName and OnlineShopName read original values when the entity is deleted. The other
 * columns pass through IncludeColumn, which turns filtered-out columns into null. Setting
 * esRowState on a deserialized stub resets the entity's changes and then reapplies the named
 * state. Every assignment in this class sets entity and theEntity together, and Entity creates a
 * blank ProductCodes when none is set.
 */
using System;
using System.Data.SqlTypes;
using System.Collections;
using System.Collections.Generic;

using EntitySpaces.Interfaces;

using System.Xml.Serialization;

namespace ZalroRix.Shared.DAL.DalShared
{
[Serializable]
[XmlType("ProductCodesProxyStub")]
public class ProductCodesProxyStub
{
	/// <summary>
	/// entity is the typed reference; theEntity is the esEntity-typed one read by TheRowState and
	/// IncludeColumn. Neither field is serialized, so a deserialized stub gets a new entity that
	/// the property setters fill.
	/// </summary>
	[NonSerialized]
	[XmlIgnore]
	[CLSCompliant(false)]
	public ProductCodes entity;

	[NonSerialized]
	[XmlIgnore]
	[CLSCompliant(false)]
	protected EntitySpaces.Core.esEntity theEntity;

	/// <summary>
	/// Not serialized, so it is false on a deserialized stub and all columns are read again.
	/// </summary>
	[NonSerialized]
	[XmlIgnore]
	protected bool dirtyColumnsOnly;
	public ProductCodesProxyStub()
	{
		this.theEntity = this.entity = new ProductCodes();
	}

	public ProductCodesProxyStub(ProductCodes obj)
	{
		this.theEntity = this.entity = obj;
	}

	public ProductCodesProxyStub(ProductCodes obj, bool dirtyColumnsOnly)
	{
		this.theEntity = this.entity = obj;
		this.dirtyColumnsOnly = dirtyColumnsOnly;
	}

	// For the XmlSerializer
	public static implicit operator ProductCodes(ProductCodesProxyStub entity)
	{
		return entity.Entity;
	}
	
	public System.Type GetEntityType()
	{
		return typeof(ProductCodes);
	}
	
	

    // Column
	public System.String CodeName
	{
		get
		{
		    // For a deleted entity, the key is read from the original column value rather than the
		    // current property, so the stub still carries the key of the row to delete.
		    if (this.Entity.es.IsDeleted)
				return (System.String)this.Entity.GetOriginalColumnValue(ProductCodesMetadata.ColumnNames.CodeName);
			else
				return this.Entity.CodeName;
		}
		
		set
		{
			this.Entity.CodeName = value;
		}
	}

    // Column
	public System.String OnlineShopName
	{
		get
		{
		    if (this.Entity.es.IsDeleted)
				return (System.String)this.Entity.GetOriginalColumnValue(ProductCodesMetadata.ColumnNames.OnlineShopName);
			else
				return this.Entity.OnlineShopName;
		}
		
		set
		{
			this.Entity.OnlineShopName = value;
		}
	}

    // Column
	public System.Int64? CodeId
	{
		get
		{
			// CodeId reads null whenever IncludeColumn excludes it. With dirtyColumnsOnly true and
			// only Description in ModifiedColumns, this returns null even if the entity holds a
			// value.
			if (IncludeColumn(ProductCodesMetadata.ColumnNames.CodeId)) 
				return this.Entity.CodeId;
			else
				return null;
		}
		
		set
		{
			this.Entity.CodeId = value;
		}
	}

    // Column
	public System.String Description
	{
		get
		{
			if (IncludeColumn(ProductCodesMetadata.ColumnNames.Description)) 
				return this.Entity.Description;
			else
				return null;
		}
		
		set
		{
			this.Entity.Description = value;
		}
	}

    // Column
	public System.Boolean? IsOpenLicence
	{
		get
		{
			if (IncludeColumn(ProductCodesMetadata.ColumnNames.IsOpenLicence)) 
				return this.Entity.IsOpenLicence;
			else
				return null;
		}
		
		set
		{
			this.Entity.IsOpenLicence = value;
		}
	}

    // Column
	public System.Boolean? IsRetail
	{
		get
		{
			if (IncludeColumn(ProductCodesMetadata.ColumnNames.IsRetail)) 
				return this.Entity.IsRetail;
			else
				return null;
		}
		
		set
		{
			this.Entity.IsRetail = value;
		}
	}
	
	/// <summary>
	/// Carries the row state as its enum name, such as "Modified"; reads and writes go through
	/// TheRowState.
	/// </summary>
	public string esRowState
    {
        get
        { 
			return TheRowState; 
		}
        
		set
        { 
			TheRowState = value;
		}
    }


	// For the XmlSerializer
	private List<string> ModifiedColumns
	{
		// The setter appends to the entity's existing ModifiedColumns instead of replacing the
		// list.
		set { this.Entity.es.ModifiedColumns.AddRange(value); }
		get { return this.Entity.es.ModifiedColumns; }
	}

	[XmlIgnore]
	public Dictionary<string, object> esExtraColumns
	{
		set { this.Entity.SetExtraColumns(value); }
		get { return this.Entity.GetExtraColumns(); }
	}

	// For the XmlSerializer
	[XmlArray("_x_ExtraColumns")]
	[XmlArrayItem("_x_ExtraColumns", typeof(DictionaryEntry))]
	public DictionaryEntry[] _x_ExtraColumns
	{
		set
		{
			// Keys are cast to string, and Dictionary.Add throws ArgumentException if the array
			// holds the same key twice.
			Dictionary<string, object> items = new Dictionary<string, object>();
			for (int i = 0; i < value.Length; i++)
			{
				// Extra-column values are kept as they were deserialized, whatever their type.
				items.Add((string)value[i].Key, value[i].Value);
			}
			this.Entity.SetExtraColumns(items);
		}
		
		get
		{
			// The extra columns are copied into a DictionaryEntry array sized to their count,
			// because XmlSerializer cannot write a Dictionary directly.
			Dictionary<string, object> items = this.Entity.GetExtraColumns();
			DictionaryEntry[] list = new DictionaryEntry[items.Count];
			int counter = 0;
		
			foreach (KeyValuePair<string, object> kp in items)
			{
				DictionaryEntry d = new DictionaryEntry();
				d.Key = kp.Key;
				d.Value = kp.Value;
				list[counter] = d;
				counter++;
			}
			return list;
		}
	}

	
	[XmlIgnore]
	public ProductCodes Entity
	{
		get
		{
			if (this.entity == null)
			{
				this.theEntity = this.entity = new ProductCodes();
			}
		
			return this.entity; 
		}
		
		// Both fields are replaced so that row state and column filtering use the new entity.
		set { this.theEntity = this.entity = value; }
	}
	
	protected string TheRowState
    {
        get
        {
            return theEntity.es.RowState.ToString();
        }

        set
        {
            // Each known state first calls AcceptChanges, so the state set afterwards is the one
            // that remains; reversing the order would reset it. Any other string leaves the entity
            // unchanged.
            switch(value)
            {
                case "Unchanged":
                    theEntity.AcceptChanges();
                    break;

                case "Added":
                    theEntity.AcceptChanges();
                    theEntity.es.RowState = esDataRowState.Added;
                    break;

                case "Modified":
                    theEntity.AcceptChanges();
                    theEntity.es.RowState = esDataRowState.Modified;
                    break;

                case "Deleted":
                    theEntity.AcceptChanges();
                    theEntity.MarkAsDeleted();
                    break;
            }
        }
    }

    /// <summary>
    /// With dirtyColumnsOnly, a column is included only if it is in ModifiedColumns, even on a
    /// deleted entity. Otherwise every column is included unless the entity is deleted. Example:
    /// dirtyColumnsOnly false on a deleted row excludes all columns.
    /// </summary>
    protected bool IncludeColumn(string columnName)
    {
		bool include = false;
	
		if (dirtyColumnsOnly)
		{
			if (theEntity.es.ModifiedColumns != null && theEntity.es.ModifiedColumns.Contains(columnName))
				include = true;
		}
		else if (!theEntity.es.IsDeleted)
		{
			include = true;
		}
		
		return include;
    }
}

}
