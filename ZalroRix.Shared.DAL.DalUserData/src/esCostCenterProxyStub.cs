namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Wraps one CostCenter for XML or binary transfer; the entity itself is never serialized, only
	/// the mapped properties, row state and extra columns.
	/// </summary>
	[System.Serializable]
	[System.Xml.Serialization.XmlType(TypeName = "CostCenterProxyStub")]
	public class CostCenterProxyStub {
		/// <summary>
		/// Entity CostCenter to that this proxy stub will wrap
		/// </summary> 
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[System.CLSCompliant(false)]
		public CostCenter entity; 

		/// <summary>
		/// Same object as entity, typed as the base esEntity for row-state and column tracking; the
		/// constructors and the Entity getter's lazy creation set both.
		/// </summary>
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[System.CLSCompliant(false)]
		protected EntitySpaces.Core.esEntity theEntity;
		
		/// <summary>
		/// When true, getters return a value only for columns in ModifiedColumns, so unchanged
		/// columns travel as null.
		/// </summary>
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		protected bool dirtyColumnsOnly;
		
		/// <summary>
		/// A proxy stub of entity CostCenter
		/// </summary>
		public CostCenterProxyStub()
		{	
			// Parameterless constructor is what XmlSerializer calls; the entity starts empty and
			// is filled by the setters.
			this.theEntity = this.entity = new CostCenter();
		}
		/// <summary>
		/// A proxy stub of entity CostCenter
		/// </summary>
		/// <param name="obj">A CostCenter entity object</param>
		public CostCenterProxyStub(CostCenter obj)
		{		
			this.theEntity = this.entity = obj;
		}	
		/// <summary>
		/// A proxy stub of entity CostCenter
		/// </summary>
		/// <param name="obj">A CostCenter entity object</param>
		public CostCenterProxyStub(CostCenter obj, bool dirtyColumnsOnly)
		{	
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		/// <summary>
		/// Converts a CostCenterProxyStub to CostCenter type
		/// </summary>
		/// <param name="entity">A CostCenterProxyStub object</param>
		public static implicit operator CostCenter(CostCenterProxyStub entity) {
			return entity.Entity; 
		}
		
		/// <summary>
		/// Returns the type of entity the proxy stub is wrapping
		/// </summary>
		/// <returns>System.Type</returns>
		public System.Type GetEntityType() 
		{
			return typeof(CostCenter);
		}
		
		/// <summary> 
		/// Maps to CostCenter.CostCenterId
		/// </summary>
		public System.Nullable<System.Guid> CostCenterId
		{
			// The key is returned even for deleted rows, read from the original column value, so
			// the delete can still target the right record.
			get
			{
				// Deleted column for this entity is always included
				if(this.Entity.es.IsDeleted)
				{
					return (System.Nullable<System.Guid>)this.Entity.GetOriginalColumnValue("CostCenterId");
				}
				else
				{
					return this.Entity.CostCenterId;
				}
			}
			set
			{
				this.Entity.CostCenterId = value;
			}
		}
	
		/// <summary> 
		/// Maps to CostCenter.Name
		/// </summary>
		public System.String Name
		{
			get
			{
				// Null when excluded: dirtyColumnsOnly is set and Name is unmodified, or the row
				// is deleted.
				if(this.IncludeColumn("Name"))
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
		/// Maps to CostCenter.MandatorId
		/// </summary>
		public System.Nullable<System.Int32> MandatorId
		{
			get
			{
				if(this.IncludeColumn("MandatorId"))
					return this.Entity.MandatorId;
				else
					return default(System.Nullable<System.Int32>);
			}

			set
			{
				this.Entity.MandatorId = value;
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

		public System.Collections.Generic.List<string> ModifiedColumns
		{
			get
			{ 
				return this.Entity.es.ModifiedColumns; 
			}
			// Setter appends rather than replaces, so applying it twice duplicates column names.
			set
			{ 
				this.Entity.es.ModifiedColumns.AddRange(value);
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public System.Collections.Generic.Dictionary<string, object> esExtraColumns
		{
			get { return this.Entity.GetExtraColumns(); }
			set { this.Entity.SetExtraColumns(value); }
		}		

		/// <summary>
		/// Extra columns travel as a DictionaryEntry array because dictionaries cannot be
		/// XML-serialized.
		/// </summary>
		[System.Xml.Serialization.XmlArray("_x_ExtraColumns")]
		[System.Xml.Serialization.XmlArrayItem("_x_ExtraColumns", Type = typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns
		{
			get 
			{
				System.Collections.Generic.Dictionary<string, object> dict = this.Entity.GetExtraColumns();

				System.Collections.DictionaryEntry[] e = new System.Collections.DictionaryEntry[dict.Count];
				int i = 0;
				foreach (System.Collections.Generic.KeyValuePair<string, object> pair in dict)
				{
					System.Collections.DictionaryEntry d = new System.Collections.DictionaryEntry();
					d.Key = pair.Key;
					d.Value = pair.Value;
					e[i] = d;
					i++;
				}
				return e;
			} 
			set 
			{
				System.Collections.Generic.Dictionary<string, object> d = new System.Collections.Generic.Dictionary<string, object>();
				for(int i=0; i < value.Length; i++)
				{
					// Every value is stored as it was read; a repeated key throws
					// ArgumentException.
					d.Add((string)value[i].Key,value[i].Value);
				}
				this.Entity.SetExtraColumns(d);
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public CostCenter Entity
		{
			get
			{
				if (this.entity == null)
				{
					this.theEntity = this.entity = new CostCenter();
				}
				return this.entity;
			}
			
			// Both fields are replaced, so row state and column filtering use the new entity.
			set
			{
				this.theEntity = this.entity = value;
			}
		}		
		
		protected string TheRowState
		{
			get
			{
				return theEntity.es.RowState.ToString(); 
			}
			set 
			{
				// AcceptChanges runs first in every case so the received state replaces local
				// tracking ("Modified" keeps the changed columns); an unknown string changes nothing.
				switch (value)
				{
					case "Added":
                        this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
						break;
						
					case "Modified":
                        System.Collections.Generic.List<string> modified = new System.Collections.Generic.List<string>(this.theEntity.es.ModifiedColumns);
                        this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
						this.theEntity.es.ModifiedColumns.AddRange(modified);
						break;
						
					case "Deleted":
                        this.theEntity.AcceptChanges();
						// MarkAsDeleted after AcceptChanges makes the row a pending DELETE instead
						// of a dropped unsaved row.
						this.theEntity.MarkAsDeleted();
						break;
						
					case "Unchanged":
                        this.theEntity.AcceptChanges();
						break;					
				}
			} 
		}
		
		/// <summary>
		/// With dirtyColumnsOnly off, all columns are included unless the row is deleted, in which
		/// case only the key is exposed.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;
			
			if (this.dirtyColumnsOnly)
			{				
				if (theEntity.es.ModifiedColumns != null && theEntity.es.ModifiedColumns.Contains(columnName))
				{
					include = true;
				}
			}
			else
			{
				if (!theEntity.es.IsDeleted)
				{					
					include = true;
				}
			}
			
			return include;
		}
	}

	/// <summary>
	/// Serializable carrier for a whole CostCenter collection, including rows pending deletion.
	/// </summary>
	[System.Serializable]
	[System.Xml.Serialization.XmlType(TypeName = "CostCenterCollectionProxyStub")]
	public class CostCenterCollectionProxyStub
	{
		/// <summary> 
		/// Database backing CostCenterCollection.
		/// </summary>
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]		
		private CostCenterCollection _coll;
		
		/// <summary>
		/// List of CostCenter to wrap
		/// </summary>
		public System.Collections.Generic.List<CostCenterProxyStub> Collection = new System.Collections.Generic.List<CostCenterProxyStub>();
		
		/// <summary>
		/// A proxy stub of collection CostCenterCollection
		/// </summary>		
		protected CostCenterCollectionProxyStub()
		{ 
		}
		/// <summary>
		/// A proxy stub of collection CostCenterCollection
		/// </summary> 
		public CostCenterCollectionProxyStub(EntitySpaces.Core.esEntityCollection<CostCenter> coll) : this(coll, false, false)
		{
		}
		/// <summary>
		/// A proxy stub of collection CostCenterCollection
		/// </summary> 
		public CostCenterCollectionProxyStub(EntitySpaces.Core.esEntityCollection<CostCenter> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false)
		{
		}
		
		public static implicit operator CostCenterCollection(CostCenterCollectionProxyStub proxyStubCollection) 
		{
			return proxyStubCollection.GetCollection();
		}
		
		public System.Type GetEntityType() 
		{
			return typeof(CostCenter);
		}
		
		/// <summary> 
		/// Creates a new instance of the CostCenterCollectionProxyStub class.
		/// </summary>
		/// <param name="coll">A CostCenterCollection object to wrap</param>
		/// <param name="dirtyRowsOnly">Only include entities marked as dirty (i.e. not ReadOnly)</param>
		/// <param name="dirtyColumnsOnly">Only include columns marked as dirty</param>
		public CostCenterCollectionProxyStub(EntitySpaces.Core.esEntityCollection<CostCenter> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach (CostCenter entity in coll)
			{
				switch (entity.RowState)
				{						
					case EntitySpaces.Interfaces.esDataRowState.Added:
					case EntitySpaces.Interfaces.esDataRowState.Modified:
						this.Collection.Add(new CostCenterProxyStub(entity, dirtyColumnsOnly));
						break;
					
					case EntitySpaces.Interfaces.esDataRowState.Unchanged:
						// With dirtyRowsOnly set, unchanged rows are omitted so only pending
						// inserts, updates and deletes are sent.
						if (!dirtyRowsOnly)
						{
							this.Collection.Add(new CostCenterProxyStub(entity, dirtyColumnsOnly));
						}
						break;
				}
			}
		
			// Deleted entities follow all live rows in Collection.
			if (coll.es.DeletedEntities != null)
			{
				foreach (CostCenter entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new CostCenterProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}
		
		/// <summary>
		/// Built once and cached; stubs added to Collection after the first call are not attached.
		/// </summary>
		public CostCenterCollection GetCollection()
		{
			if (this._coll == null)
			{
				this._coll = new CostCenterCollection();
				
				foreach (CostCenterProxyStub proxyStub in this.Collection)
				{
					this._coll.AttachEntity(proxyStub.Entity);
				}
			}
			return this._coll;
		}		
	}
}
