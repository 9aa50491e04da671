/*
 * Wraps one QrInvoice entity for XML serialization. Its column values, row state, modified-column
 * list and extra columns are exposed as public properties, which the serializer reads and, on the
 * receiving side, writes back into a fresh entity. Two fields point to the same entity: the typed
 * entity field for column access and theEntity for row-state and filtering logic, and the
 * constructors and the Entity setter keep them in step. When dirtyColumnsOnly is set, the column
 * getters return null for any column not listed as modified, so only changed values are emitted.
 * Setting esRowState resets the entity's change tracking and reimposes the named state.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalShared;
using System.Xml.Serialization;
using System.CodeDom.Compiler;

#endregion



namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// QrInvoiceProxyStub provides a surrogate for the QrInvoice
	/// </summary>
	[Serializable]
	[XmlType("QrInvoiceProxyStub")]
	public class QrInvoiceProxyStub 
	{
		#region Constructors
		/// <summary>
		/// Parameterless constructor that XmlSerializer uses when deserializing; it starts from a
		/// new, empty QrInvoice.
		/// </summary>
		public QrInvoiceProxyStub()
		{
			this.theEntity = this.entity = new QrInvoice();
		}
		
		
		/// <summary>
		/// Called by the stub to wrap the frozen entity
		/// </summary>
		public QrInvoiceProxyStub(QrInvoice obj)
		{
			this.theEntity = this.entity = obj;
		}
		
		/// <summary>
		/// Called by the stub to wrap the frozen entity
		/// </summary>
		public QrInvoiceProxyStub(QrInvoice obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		#endregion
		
		#region Implicit Conversion Operator
		public static implicit operator QrInvoice(QrInvoiceProxyStub entity)
		{
			return entity.Entity;
		}
		#endregion	
		
		public System.Type GetEntityType()
		{
			return typeof(QrInvoice);
		}
		
		#region Entity Column Exposures

        public System.String Id
		{
			// Id is not filtered by IncludeColumn, so the key is emitted even under
			// dirtyColumnsOnly. For a deleted entity the original column value is read instead of
			// the current one.
			get
			{ 
					if(this.Entity.es.IsDeleted)
					{
						return (System.String)this.Entity.GetOriginalColumnValue("Id");
					}
					else
					{
						return this.Entity.Id;
					} 
			}
			set 
			{ 
					this.Entity.Id = (System.String)value;
			}  	  
		}
		

        public System.String MandatorId
		{
			// Example: with dirtyColumnsOnly set and ModifiedColumns holding only "QrCode", this
			// returns null while QrCode returns its value. Every filtered getter below follows the
			// same pattern.
			get
			{ 
						if(this.IncludeColumn("MandatorId"))
						{ 
				      		return this.Entity.MandatorId;
						}
						else
						{
					  		return null;
						}				
			}
			set 
			{ 
				this.Entity.MandatorId = (System.String)value;	
			}  	  
		}
		

        public System.String InvoiceNumber
		{
			get
			{ 
						if(this.IncludeColumn("InvoiceNumber"))
						{ 
				      		return this.Entity.InvoiceNumber;
						}
						else
						{
					  		return null;
						}				
			}
			set 
			{ 
				this.Entity.InvoiceNumber = (System.String)value;	
			}  	  
		}
		

        public System.String TemplateName
		{
			get
			{ 
						if(this.IncludeColumn("TemplateName"))
						{ 
				      		return this.Entity.TemplateName;
						}
						else
						{
					  		return null;
						}				
			}
			set 
			{ 
				this.Entity.TemplateName = (System.String)value;	
			}  	  
		}
		

        public System.String InvoiceDescription
		{
			get
			{ 
						if(this.IncludeColumn("InvoiceDescription"))
						{ 
				      		return this.Entity.InvoiceDescription;
						}
						else
						{
					  		return null;
						}				
			}
			set 
			{ 
				this.Entity.InvoiceDescription = (System.String)value;	
			}  	  
		}
		

        public System.Nullable<System.DateTime> DueDate
		{
			get
			{ 
						if(this.IncludeColumn("DueDate"))
						{ 
				      		return this.Entity.DueDate;
						}
						else
						{
					  		return null;
						}				
			}
			set 
			{ 
				this.Entity.DueDate = value;	
			}  	  
		}
		

        public System.Nullable<System.Int32> DueDatePeriod
		{
			get
			{ 
						if(this.IncludeColumn("DueDatePeriod"))
						{ 
				      		return this.Entity.DueDatePeriod;
						}
						else
						{
					  		return null;
						}				
			}
			set 
			{ 
				this.Entity.DueDatePeriod = value;	
			}  	  
		}
		

        public System.String InvoiceItems
		{
			get
			{ 
						if(this.IncludeColumn("InvoiceItems"))
						{ 
				      		return this.Entity.InvoiceItems;
						}
						else
						{
					  		return null;
						}				
			}
			set 
			{ 
				this.Entity.InvoiceItems = (System.String)value;	
			}  	  
		}
		

        public System.String InvoiceSeries
		{
			get
			{ 
						if(this.IncludeColumn("InvoiceSeries"))
						{ 
				      		return this.Entity.InvoiceSeries;
						}
						else
						{
					  		return null;
						}				
			}
			set 
			{ 
				this.Entity.InvoiceSeries = (System.String)value;	
			}  	  
		}
		

        public System.String QrCode
		{
			get
			{ 
						if(this.IncludeColumn("QrCode"))
						{ 
				      		return this.Entity.QrCode;
						}
						else
						{
					  		return null;
						}				
			}
			set 
			{ 
				this.Entity.QrCode = (System.String)value;	
			}  	  
		}
		

        public System.Nullable<System.DateTime> Created
		{
			get
			{ 
						if(this.IncludeColumn("Created"))
						{ 
				      		return this.Entity.Created;
						}
						else
						{
					  		return null;
						}				
			}
			set 
			{ 
				this.Entity.Created = value;	
			}  	  
		}
		

        public System.Nullable<System.DateTime> Updated
		{
			get
			{ 
						if(this.IncludeColumn("Updated"))
						{ 
				      		return this.Entity.Updated;
						}
						else
						{
					  		return null;
						}				
			}
			set 
			{ 
				this.Entity.Updated = value;	
			}  	  
		}
		
			
		#endregion

		#region Query Logic
        /// <summary>
        /// Serialized as the row-state name, such as "Modified". The setter hands the name to
        /// TheRowState, which rebuilds that state on the receiving entity.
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
			get
			{
				return this.Entity.es.ModifiedColumns;
			}
			set
			{
				// Appends to the entity's existing list rather than replacing it.
				this.Entity.es.ModifiedColumns.AddRange(value);
			}
		}
		#endregion

		#region Dictionary ExtraColumns
		/// <summary>
		/// Not serialized directly; _x_ExtraColumns carries the same data in a form that XML
		/// serialization can handle.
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

		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns", typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns
		{
			// Copies each key/value pair into a DictionaryEntry array, because XmlSerializer
			// cannot write a Dictionary.
			get
			{
				System.Collections.Generic.Dictionary<string, object> dict = this.Entity.GetExtraColumns();
				
				System.Collections.DictionaryEntry[] array = new System.Collections.DictionaryEntry[dict.Count];
				
				int index = 0;
				foreach(System.Collections.Generic.KeyValuePair<string, object> pair in dict)
				{
					System.Collections.DictionaryEntry entry = new System.Collections.DictionaryEntry();
					
					entry.Key = pair.Key;
					entry.Value = pair.Value;
					array[index++] = entry;
				}
				return array;
			}
			set
			{
				// Keys are cast to string. A duplicate key makes Dictionary.Add throw before any
				// extra columns are set on the entity.
				System.Collections.Generic.Dictionary<string, object> dict = new System.Collections.Generic.Dictionary<string,object>();
				
				for(int i = 0; i < value.Length; i++)
				{
					dict.Add((string)value[i].Key, value[i].Value);
				}
				
				this.Entity.SetExtraColumns(dict);
			}			
		}
		#endregion

		#region Properties

		[XmlIgnore]
		public QrInvoice Entity
		{
			get
			{
				// Lazily creates an empty entity and assigns it to both fields, so theEntity
				// refers to the same object.
				if(this.entity == null)
					this.theEntity = this.entity = new QrInvoice();
			
				return this.entity; 
			}
			
			// Both fields are replaced, so row state and column filtering use the new entity.
			set{ this.theEntity = this.entity = value; }
		}
		#endregion
		
	    #region Internal Properties
	    /// <summary>
	    /// Public typed reference to the wrapped entity; it is the same object as theEntity.
	    /// </summary>
	    [NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		public QrInvoice entity;

        [NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]	
		protected esEntity theEntity;
				
        /// <summary>
        /// Set only by the two-argument constructor and false otherwise, in which case the getters
        /// return values for any non-deleted entity.
        /// </summary>
        [NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly;

		#endregion
		
		
		#region _innerState
		protected string TheRowState
		{
			get
			{
				return this.theEntity.es.RowState.ToString();
			}
			set
			{
				// Each branch first calls AcceptChanges to clear tracked changes and then
				// reimposes the requested state. Any other string leaves the entity untouched.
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
						// The modified-column names are copied before AcceptChanges and re-added
						// afterwards, so the Modified state keeps its list of changed columns.
						List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = esDataRowState.Modified;
						this.theEntity.es.ModifiedColumns.AddRange(modified);
						break;

				    case "Deleted":
						this.theEntity.AcceptChanges();
						this.theEntity.MarkAsDeleted();
						break;
			    }
			}
	
		}
		#endregion
		
		#region Private Methods
		/// <summary>
		/// Decides whether a filtered getter returns its value. With dirtyColumnsOnly set, only
		/// columns named in ModifiedColumns are included, and none if that list is null. Otherwise
		/// every column is included unless the entity is deleted, in which case every filtered
		/// getter yields null.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool includeColumn = false;
			
			if (this.dirtyColumnsOnly)
			{
				if (this.theEntity.es.ModifiedColumns != null)
				{
					if (this.theEntity.es.ModifiedColumns.Contains(columnName))
					{
						includeColumn = true;
					}
				}
			}
			else
			{
				if (!this.theEntity.es.IsDeleted)
				{
					includeColumn = true;
				}
			}
		
			return includeColumn;
		}
		#endregion
	}
}
