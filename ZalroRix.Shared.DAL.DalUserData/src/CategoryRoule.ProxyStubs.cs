namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Wraps one CategoryRoule for XML or binary transfer; the entity itself is never serialized,
	/// only the public mapped properties, row state and extra columns.
	/// </summary>
	[System.Serializable]
	[System.Xml.Serialization.XmlType(TypeName = "CategoryRouleProxyStub")]
	public class CategoryRouleProxyStub {
		/// <summary>
		/// Entity CategoryRoule to that this proxy stub will wrap
		/// </summary> 
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[System.CLSCompliant(false)]
		public CategoryRoule entity; 

		/// <summary>
		/// Same object as entity, typed as the base esEntity so row-state and column tracking work
		/// without casts; the constructors and the Entity getter's lazy creation set both together.
		/// </summary>
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[System.CLSCompliant(false)]
		protected EntitySpaces.Core.esEntity theEntity;
		
		/// <summary>
		/// When true, getters return a value only for columns listed in the entity's
		/// ModifiedColumns, so unchanged columns travel as null.
		/// </summary>
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		protected bool dirtyColumnsOnly;
		
		/// <summary>
		/// A proxy stub of entity CategoryRoule
		/// </summary>
		public CategoryRouleProxyStub()
		{	
			// Parameterless constructor is what XmlSerializer calls; the wrapped entity starts
			// empty and is filled by the property setters.
			this.theEntity = this.entity = new CategoryRoule();
		}
		/// <summary>
		/// A proxy stub of entity CategoryRoule
		/// </summary>
		/// <param name="obj">A CategoryRoule entity object</param>
		public CategoryRouleProxyStub(CategoryRoule obj)
		{		
			this.theEntity = this.entity = obj;
		}	
		/// <summary>
		/// A proxy stub of entity CategoryRoule
		/// </summary>
		/// <param name="obj">A CategoryRoule entity object</param>
		public CategoryRouleProxyStub(CategoryRoule obj, bool dirtyColumnsOnly)
		{	
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		/// <summary>
		/// Converts a CategoryRouleProxyStub to CategoryRoule type
		/// </summary>
		/// <param name="entity">A CategoryRouleProxyStub object</param>
		public static implicit operator CategoryRoule(CategoryRouleProxyStub entity) {
			return entity.Entity; 
		}
		
		/// <summary>
		/// Returns the type of entity the proxy stub is wrapping
		/// </summary>
		/// <returns>System.Type</returns>
		public System.Type GetEntityType() 
		{
			return typeof(CategoryRoule);
		}
		
		/// <summary> 
		/// Maps to CategoryRoule.CategoryRouleId
		/// </summary>
		public System.Nullable<System.Guid> CategoryRouleId
		{
			// The key is returned even for deleted rows, read from the original column value, so a
			// deleted record can still be identified on the other side.
			get
			{
				// Deleted column for this entity is always included
				if(this.Entity.es.IsDeleted)
				{
					return (System.Nullable<System.Guid>)this.Entity.GetOriginalColumnValue("CategoryRouleId");
				}
				else
				{
					return this.Entity.CategoryRouleId;
				}
			}
			set
			{
				this.Entity.CategoryRouleId = value;
			}
		}
	
		/// <summary> 
		/// Maps to CategoryRoule.AccountId
		/// </summary>
		public System.Nullable<System.Guid> AccountId
		{
			get
			{
				// Returns null if the column is excluded: either dirtyColumnsOnly is set and
				// AccountId is unmodified, or the row is deleted.
				if(this.IncludeColumn("AccountId"))
					return this.Entity.AccountId;
				else
					return default(System.Nullable<System.Guid>);
			}

			set
			{
				this.Entity.AccountId = value;
			}
		}
		
		/// <summary> 
		/// Maps to CategoryRoule.CategoryId
		/// </summary>
		public System.Nullable<System.Guid> CategoryId
		{
			get
			{
				if(this.IncludeColumn("CategoryId"))
					return this.Entity.CategoryId;
				else
					return default(System.Nullable<System.Guid>);
			}

			set
			{
				this.Entity.CategoryId = value;
			}
		}
		
		/// <summary> 
		/// Maps to CategoryRoule.CostCenterId
		/// </summary>
		public System.Nullable<System.Guid> CostCenterId
		{
			get
			{
				if(this.IncludeColumn("CostCenterId"))
					return this.Entity.CostCenterId;
				else
					return default(System.Nullable<System.Guid>);
			}

			set
			{
				this.Entity.CostCenterId = value;
			}
		}
		
		/// <summary> 
		/// Maps to CategoryRoule.RouleStatus
		/// </summary>
		public System.Nullable<System.Boolean> RouleStatus
		{
			get
			{
				if(this.IncludeColumn("RouleStatus"))
					return this.Entity.RouleStatus;
				else
					return default(System.Nullable<System.Boolean>);
			}

			set
			{
				this.Entity.RouleStatus = value;
			}
		}
		
		/// <summary> 
		/// Maps to CategoryRoule.RouleIndex
		/// </summary>
		public System.Nullable<System.Int32> RouleIndex
		{
			get
			{
				if(this.IncludeColumn("RouleIndex"))
					return this.Entity.RouleIndex;
				else
					return default(System.Nullable<System.Int32>);
			}

			set
			{
				this.Entity.RouleIndex = value;
			}
		}
		
		/// <summary> 
		/// Maps to CategoryRoule.RouleName
		/// </summary>
		public System.String RouleName
		{
			get
			{
				if(this.IncludeColumn("RouleName"))
					return this.Entity.RouleName;
				else
					return null;
			}

			set
			{
				this.Entity.RouleName = value;
			}
		}
		
		/// <summary> 
		/// Maps to CategoryRoule.Amount1
		/// </summary>
		public System.Nullable<System.Decimal> Amount1
		{
			get
			{
				if(this.IncludeColumn("Amount1"))
					return this.Entity.Amount1;
				else
					return default(System.Nullable<System.Decimal>);
			}

			set
			{
				this.Entity.Amount1 = value;
			}
		}
		
		/// <summary> 
		/// Maps to CategoryRoule.Amount2
		/// </summary>
		public System.Nullable<System.Decimal> Amount2
		{
			get
			{
				if(this.IncludeColumn("Amount2"))
					return this.Entity.Amount2;
				else
					return default(System.Nullable<System.Decimal>);
			}

			set
			{
				this.Entity.Amount2 = value;
			}
		}
		
		/// <summary> 
		/// Maps to CategoryRoule.PositiveAmount
		/// </summary>
		public System.Nullable<System.Boolean> PositiveAmount
		{
			get
			{
				if(this.IncludeColumn("PositiveAmount"))
					return this.Entity.PositiveAmount;
				else
					return default(System.Nullable<System.Boolean>);
			}

			set
			{
				this.Entity.PositiveAmount = value;
			}
		}
		
		/// <summary> 
		/// Maps to CategoryRoule.BookingText
		/// </summary>
		public System.String BookingText
		{
			get
			{
				if(this.IncludeColumn("BookingText"))
					return this.Entity.BookingText;
				else
					return null;
			}

			set
			{
				this.Entity.BookingText = value;
			}
		}
		
		/// <summary> 
		/// Maps to CategoryRoule.UseAnd
		/// </summary>
		public System.Nullable<System.Boolean> UseAnd
		{
			get
			{
				if(this.IncludeColumn("UseAnd"))
					return this.Entity.UseAnd;
				else
					return default(System.Nullable<System.Boolean>);
			}

			set
			{
				this.Entity.UseAnd = value;
			}
		}
		
		/// <summary> 
		/// Maps to CategoryRoule.Comment
		/// </summary>
		public System.String Comment
		{
			get
			{
				if(this.IncludeColumn("Comment"))
					return this.Entity.Comment;
				else
					return null;
			}

			set
			{
				this.Entity.Comment = value;
			}
		}
		
		/// <summary> 
		/// Maps to CategoryRoule.MandatorId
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

		/// <summary>
		/// Setter appends rather than replaces, so applying it twice duplicates column names in the
		/// list.
		/// </summary>
		public System.Collections.Generic.List<string> ModifiedColumns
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

		[System.Xml.Serialization.XmlIgnore]
		public System.Collections.Generic.Dictionary<string, object> esExtraColumns
		{
			get { return this.Entity.GetExtraColumns(); }
			set { this.Entity.SetExtraColumns(value); }
		}		

		/// <summary>
		/// Dictionaries cannot be XML-serialized, so extra columns travel as a DictionaryEntry
		/// array under this name.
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
					// Every value is stored as it was read; a repeated key throws ArgumentException
					// from Add.
					d.Add((string)value[i].Key,value[i].Value);
				}
				this.Entity.SetExtraColumns(d);
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public CategoryRoule Entity
		{
			get
			{
				if (this.entity == null)
				{
					this.theEntity = this.entity = new CategoryRoule();
				}
				return this.entity;
			}
			
			// Both fields are replaced, so row state and column filtering use the new entity.
			set
			{
				this.theEntity = this.entity = value;
			}
		}		
		
		/// <summary>
		/// Row state crosses the wire as the enum name string, e.g. "Modified".
		/// </summary>
		protected string TheRowState
		{
			get
			{
				return theEntity.es.RowState.ToString(); 
			}
			set 
			{
				// AcceptChanges runs first in every case to clear tracked changes before the
				// received state is applied ("Modified" keeps the changed columns); an unrecognised
				// string leaves the entity untouched.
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
						// MarkAsDeleted after AcceptChanges flags the row for a DELETE rather than
						// discarding it as an unsaved new row.
						this.theEntity.MarkAsDeleted();
						break;
						
					case "Unchanged":
                        this.theEntity.AcceptChanges();
						break;					
				}
			} 
		}
		
		/// <summary>
		/// With dirtyColumnsOnly off, every column is included unless the row is deleted; a deleted
		/// row exposes only its key.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;
			
			if (this.dirtyColumnsOnly)
			{				
				// A null ModifiedColumns list counts as no modified columns.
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
	/// Serializable carrier for a whole CategoryRoule collection, including rows pending deletion.
	/// </summary>
	[System.Serializable]
	[System.Xml.Serialization.XmlType(TypeName = "CategoryRouleCollectionProxyStub")]
	public class CategoryRouleCollectionProxyStub
	{
		/// <summary> 
		/// Database backing CategoryRouleCollection.
		/// </summary>
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]		
		private CategoryRouleCollection _coll;
		
		/// <summary>
		/// List of CategoryRoule to wrap
		/// </summary>
		public System.Collections.Generic.List<CategoryRouleProxyStub> Collection = new System.Collections.Generic.List<CategoryRouleProxyStub>();
		
		/// <summary>
		/// A proxy stub of collection CategoryRouleCollection
		/// </summary>		
		protected CategoryRouleCollectionProxyStub()
		{ 
		}
		/// <summary>
		/// A proxy stub of collection CategoryRouleCollection
		/// </summary> 
		public CategoryRouleCollectionProxyStub(EntitySpaces.Core.esEntityCollection<CategoryRoule> coll) : this(coll, false, false)
		{
		}
		/// <summary>
		/// A proxy stub of collection CategoryRouleCollection
		/// </summary> 
		public CategoryRouleCollectionProxyStub(EntitySpaces.Core.esEntityCollection<CategoryRoule> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false)
		{
		}
		
		public static implicit operator CategoryRouleCollection(CategoryRouleCollectionProxyStub proxyStubCollection) 
		{
			return proxyStubCollection.GetCollection();
		}
		
		public System.Type GetEntityType() 
		{
			return typeof(CategoryRoule);
		}
		
		/// <summary> 
		/// Creates a new instance of the CategoryRouleCollectionProxyStub class.
		/// </summary>
		/// <param name="coll">A CategoryRouleCollection object to wrap</param>
		/// <param name="dirtyRowsOnly">Only include entities marked as dirty (i.e. not ReadOnly)</param>
		/// <param name="dirtyColumnsOnly">Only include columns marked as dirty</param>
		public CategoryRouleCollectionProxyStub(EntitySpaces.Core.esEntityCollection<CategoryRoule> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			// Rows in any state other than Added, Modified or Unchanged are skipped here; deleted
			// rows are taken from DeletedEntities below.
			foreach (CategoryRoule entity in coll)
			{
				switch (entity.RowState)
				{						
					case EntitySpaces.Interfaces.esDataRowState.Added:
					case EntitySpaces.Interfaces.esDataRowState.Modified:
						this.Collection.Add(new CategoryRouleProxyStub(entity, dirtyColumnsOnly));
						break;
					
					case EntitySpaces.Interfaces.esDataRowState.Unchanged:
						// With dirtyRowsOnly set, unchanged rows are left out so only pending
						// inserts, updates and deletes are sent.
						if (!dirtyRowsOnly)
						{
							this.Collection.Add(new CategoryRouleProxyStub(entity, dirtyColumnsOnly));
						}
						break;
				}
			}
		
			// Deleted entities are appended after live rows, so their order in Collection follows
			// all others.
			if (coll.es.DeletedEntities != null)
			{
				foreach (CategoryRoule entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new CategoryRouleProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}
		
		/// <summary>
		/// Builds the collection once and caches it; stubs added to Collection after the first call
		/// are not attached.
		/// </summary>
		public CategoryRouleCollection GetCollection()
		{
			if (this._coll == null)
			{
				this._coll = new CategoryRouleCollection();
				
				foreach (CategoryRouleProxyStub proxyStub in this.Collection)
				{
					this._coll.AttachEntity(proxyStub.Entity);
				}
			}
			return this._coll;
		}		
	}
}
