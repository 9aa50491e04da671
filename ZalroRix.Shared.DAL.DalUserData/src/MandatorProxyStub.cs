using System;
using System.Data.SqlClient;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

using System.Windows.Forms;
using System.Xml.Serialization;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Data.SQLite;

using ZalroRix.Shared.DAL.DalShared;
	
namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Serializable wrapper around a Mandator entity so it can cross XML or binary serialization
	/// boundaries. The wrapped entity itself is never serialized; its values travel through the
	/// public properties below.
	/// </summary>
	[Serializable]
	[XmlType(TypeName = "MandatorProxyStub")]	
	public class MandatorProxyStub 
	{
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		public Mandator entity;

		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity = null;

		[NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly = false;

		public MandatorProxyStub()
		{
			theEntity = this.entity = new Mandator();
		}

		/// <summary>
		/// Wraps an existing entity without copying it, so changes made through the stub land on
		/// the caller's object.
		/// </summary>
		public MandatorProxyStub(Mandator obj)
		{	
			this.theEntity = this.entity = obj;
		}

		/// <summary>
		/// With dirtyColumnsOnly set, every getter except MandatorId returns null
		/// unless that column appears in ModifiedColumns, which keeps serialized payloads down to
		/// changed values.
		/// </summary>
		public MandatorProxyStub(Mandator obj, bool dirtyColumnsOnly) 
		{	
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		
		public static implicit operator Mandator(MandatorProxyStub entity) 
		{
			return entity.Entity;
		}
        
		public Type GetEntityType()
		{
			return typeof(Mandator);
		}		

		public int? MandatorId
		{
			get
			{
				// A deleted entity no longer exposes current values, so the key is read from the
				// original column value. This lets a delete still carry its key.
				if(this.Entity.es.IsDeleted)				
					return (int?)this.Entity.GetOriginalColumnValue("MandatorId");
				else
					return this.Entity.MandatorId;
			}
			
			set
			{
				this.Entity.MandatorId = value;
			}
		}
		
		public string Name
		{
			get
			{
				if(IncludeColumn("Name"))
					return this.Entity.Name;
				else
					return null;
			}
			
			set
			{
				this.Entity.Name = value;
			}
		}
		
		public int? Number
		{
			get
			{
				if(IncludeColumn("Number"))
					return this.Entity.Number;
				else
					return null;
			}
			
			set
			{
				this.Entity.Number = value;
			}
		}
		
		public string Password
		{
			get
			{
				if(IncludeColumn("Password"))
					return this.Entity.Password;
				else
					return null;
			}
			
			set
			{
				this.Entity.Password = value;
			}
		}
		
		public string Description
		{
			get
			{
				if(IncludeColumn("Description"))
					return this.Entity.Description;
				else
					return null;
			}
			
			set
			{
				this.Entity.Description = value;
			}
		}
		
		public string Address1
		{
			get
			{
				if(IncludeColumn("Address1"))
					return this.Entity.Address1;
				else
					return null;
			}
			
			set
			{
				this.Entity.Address1 = value;
			}
		}
		
		public string Address2
		{
			get
			{
				if(IncludeColumn("Address2"))
					return this.Entity.Address2;
				else
					return null;
			}
			
			set
			{
				this.Entity.Address2 = value;
			}
		}
		
		public string Address3
		{
			get
			{
				if(IncludeColumn("Address3"))
					return this.Entity.Address3;
				else
					return null;
			}
			
			set
			{
				this.Entity.Address3 = value;
			}
		}
		
		public string Address4
		{
			get
			{
				if(IncludeColumn("Address4"))
					return this.Entity.Address4;
				else
					return null;
			}
			
			set
			{
				this.Entity.Address4 = value;
			}
		}
		
		public int? DBType
		{
			get
			{
				if(IncludeColumn("DBType"))
					return this.Entity.DBType;
				else
					return null;
			}
			
			set
			{
				this.Entity.DBType = value;
			}
		}
		
		public string DBConnectionString
		{
			get
			{
				if(IncludeColumn("DBConnectionString"))
					return this.Entity.DBConnectionString;
				else
					return null;
			}
			
			set
			{
				this.Entity.DBConnectionString = value;
			}
		}
		
		public int? FIBUType
		{
			get
			{
				if(IncludeColumn("FIBUType"))
					return this.Entity.FIBUType;
				else
					return null;
			}
			
			set
			{
				this.Entity.FIBUType = value;
			}
		}
		
		public int? CMMandator
		{
			get
			{
				if(IncludeColumn("CMMandator"))
					return this.Entity.CMMandator;
				else
					return null;
			}
			
			set
			{
				this.Entity.CMMandator = value;
			}
		}
		
		public string CMPassword
		{
			get
			{
				if(IncludeColumn("CMPassword"))
					return this.Entity.CMPassword;
				else
					return null;
			}
			
			set
			{
				this.Entity.CMPassword = value;
			}
		}
		
		public int? Type
		{
			get
			{
				if(IncludeColumn("Type"))
					return this.Entity.Type;
				else
					return null;
			}
			
			set
			{
				this.Entity.Type = value;
			}
		}
		
		public Guid? Id
		{
			get
			{
				if(IncludeColumn("Id"))
					return this.Entity.Id;
				else
					return null;
			}
			
			set
			{
				this.Entity.Id = value;
			}
		}
		
		/// <summary>
		/// Property used to serialize and de-serialize the row state of the entity.
		/// For internal usage only.  This property is provided to comply with
		/// XML Serialization requirements and should not be used nor called directly.
		/// </summary>
		public string esRowState
		{
			get
			{
				return TheRowState;
			}

			set
			{
				this.TheRowState = value;
			}
		}
		
		public System.Collections.Generic.List<System.String> ModifiedColumns
		{			
			get 
			{
				return this.Entity.es.ModifiedColumns;
			}
			
			// Appends rather than replaces, so setting this twice on the same entity adds the
			// column names twice.
			set 
			{
				this.Entity.es.ModifiedColumns.AddRange(value);
			}
		}
		
		#region esExtraColumns
		
		/// <summary>
		/// Property used to serialize and de-serialize additional columns added
		/// to the Entity.  For internal usage only.  This property is provided
		/// to comply with XML Serialization requirements and should not
		/// be used nor called directly.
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
		
		/// <summary>
		/// Used internally by the .NET XmlSerializer, should not be
		/// called from regular code!  
		/// </summary>
		[XmlArray("_x_ExtraColumns"), XmlArrayItem("_x_ExtraColumns", typeof(DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				Dictionary<string, object> dictionary = this.Entity.GetExtraColumns();

				DictionaryEntry[] array = new DictionaryEntry[dictionary.Count];
				int index = 0;
				foreach (KeyValuePair<string, object> kvp in dictionary)
				{
					DictionaryEntry de = new DictionaryEntry();
					de.Key = kvp.Key;
					de.Value = kvp.Value;
					array[index] = de;
					index += 1;
				}

				return array;
				
			}
			
			set
			{
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				
				for (int i = 0; i < value.Length; i++)
				{
					// Each value is stored as it was read.
					dictionary.Add((string)value[i].Key, value[i].Value);
				}
				
				this.Entity.SetExtraColumns(dictionary);
			}
		}
		#endregion

		#region Entity (of type Mandator) - Should only be called
        // by the XmlSerializer or from within esConvert Class
        /// <summary>
		/// Used internally by the .NET XmlSerializer, should not be
		/// called from regular code!  
		/// </summary>
		[XmlIgnore]
        public Mandator Entity
		{
		    get 
		    { 
				// Lazily creates an empty entity so the serializer can assign properties before any
				// entity exists. theEntity is kept in step here and in the setter.
				if(this.entity == null)
				{
					theEntity = this.entity = new Mandator();
				}

				return this.entity;
			}
		    
			set
			{
				this.theEntity = this.entity = value;
			}
		}
		#endregion

		
		#region protected Helper Properties
		/// <summary>
		/// esEntity's RowState gets out of sync with the real state of the entity.  When an esEntity is 
		/// serialized we don't want to manage both states seperately, thus we're going to set the RowState
		/// of the esEntity based on the underlying row state of the entity, the RowState of the esEntity
		/// is of no other use.
		/// </summary>
		protected string TheRowState
		{
			get
			{
				return this.theEntity.es.RowState.ToString();
			}
			set
			{
				// AcceptChanges runs first in every case so the entity starts from Unchanged
				// before the target state is forced. An unknown state string leaves the entity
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
						List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
						this.theEntity.es.ModifiedColumns.AddRange(modified);
						break;
						
					case "Deleted":
						this.theEntity.AcceptChanges();
						// MarkAsDeleted is used instead of assigning RowState, so the entity goes
						// through the normal delete path.
						this.theEntity.MarkAsDeleted();
						break;
							
				}
			}
		}
		
		/// <summary>
		/// Used internally by the esEntityCollectionProxyStub and on the client-side from within SaveChanges to figure
		/// out whether conditional serialization is occuring to appropriately include or ommit columns.
		/// </summary>
		/// <param name="columnName"></param>
		/// <returns></returns>
		protected bool IncludeColumn(string columnName)
		{
            bool includeColumn = false;

            // When dirtyColumnsOnly is set, deleted entities are not excluded. Outside that mode,
            // deleted entities expose no columns and only MandatorId (read from the original
            // value) is available.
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
