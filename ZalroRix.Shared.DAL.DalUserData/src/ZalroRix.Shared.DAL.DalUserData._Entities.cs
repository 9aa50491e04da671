/*
 * Entity, collection, query and proxy-stub types for the VWUser columns, built on EntitySpaces.
 * The typed properties on esVWUser read and write through the base getters and setters, keyed by
 * VWUserMetadata column names, and esStrings gives a string-based view of the same values. The
 * entity and the collection each create a VWUserQuery lazily and pass it through InitQuery, which
 * sets the load callback and lends the owner's connection to a query that has none. The
 * collection's Save goes through DalDBManager.SaveCollectionWithRetry, with a flag that switches
 * nested saves to base.Save. The proxy stubs carry entities, row states and extra columns through
 * XML serialization and rebuild a collection by attaching each stub's entity.
 */
using System;
using System.Collections;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Core;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	#region VWUser
	
	/// <summary>
	/// Encapsulates the 'VWUser' table
	/// </summary>
	
	[Serializable]
	[DataContract]
	public abstract class esVWUser : esEntity
	{
		public esVWUser()
		{
		}
	
	#region UserId
		
		/// <summary>
		/// Maps to VWUser.UserId
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public int? UserId
		{
			get { return base.GetSystemInt32(VWUserMetadata.ColumnNames.UserId); }
			// The change notification is raised only when the base setter returns true; the other
			// five properties follow the same pattern with their own column.
			set	{ if(base.SetSystemInt32(VWUserMetadata.ColumnNames.UserId, value)) OnPropertyChanged("UserId"); }
		}
		
	#endregion
	#region Name
		
		/// <summary>
					/// Maps to VWUser.Name
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String Name
		{
			get { return base.GetSystemString(VWUserMetadata.ColumnNames.Name); }
			set	{ if(base.SetSystemString(VWUserMetadata.ColumnNames.Name, value)) OnPropertyChanged("Name"); }
		}
		
	#endregion
	#region Description
		
		/// <summary>
					/// Maps to VWUser.Description
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String Description
		{
			get { return base.GetSystemString(VWUserMetadata.ColumnNames.Description); }
			set	{ if(base.SetSystemString(VWUserMetadata.ColumnNames.Description, value)) OnPropertyChanged("Description"); }
		}
		
	#endregion
	#region Type
		
		/// <summary>
		/// Maps to VWUser.Type
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public int? Type
		{
			get { return base.GetSystemInt32(VWUserMetadata.ColumnNames.Type); }
			set	{ if(base.SetSystemInt32(VWUserMetadata.ColumnNames.Type, value)) OnPropertyChanged("Type"); }
		}
		
	#endregion
	#region AnzMand
		
		/// <summary>
		/// Maps to VWUser.AnzMand
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public int? AnzMand
		{
			get { return base.GetSystemInt32(VWUserMetadata.ColumnNames.AnzMand); }
			set	{ if(base.SetSystemInt32(VWUserMetadata.ColumnNames.AnzMand, value)) OnPropertyChanged("AnzMand"); }
		}
		
	#endregion
	#region AnzContract
		
		/// <summary>
		/// Maps to VWUser.AnzContract
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public int? AnzContract
		{
			get { return base.GetSystemInt32(VWUserMetadata.ColumnNames.AnzContract); }
			set	{ if(base.SetSystemInt32(VWUserMetadata.ColumnNames.AnzContract, value)) OnPropertyChanged("AnzContract"); }
		}
		
	#endregion

		/// <summary>
		/// Keys are applied one at a time through SetProperty. If one name is unknown, that call
		/// throws, and keys already applied before it stay set.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		public override void SetProperty(string name, object value)
		{
			// A name that has no column metadata is tried as an extra column. It throws only if
			// the entity has no such column either.
			if (this.Meta.Columns.FindByPropertyName(name) == null)
			{
				if (this.ContainsColumn(name))
			    {
			        this.SetColumn(name, value);
			    }
			    else
			    {
                    throw new Exception("SetProperty Error: '" + name + "' not found");
			    }
			}
			else if (value == null || value is System.String)
			{
				// Null and string values go through esStrings, so "" or null clears the column and
				// numeric text is parsed; for example "42" sets UserId to 42. A name missing from
				// this switch is ignored.
				switch (name)
				{
					case "UserId": this.str().UserId = (string)value; break;							
					case "Name": this.str().Name = (string)value; break;							
					case "Description": this.str().Description = (string)value; break;							
					case "Type": this.str().Type = (string)value; break;							
					case "AnzMand": this.str().AnzMand = (string)value; break;							
					case "AnzContract": this.str().AnzContract = (string)value; break;							
				}
			}
			else
			{
				// Non-string values are assigned only to the four Int32 columns and only when they
				// are boxed Int32; a long such as 5L leaves the column unchanged, yet
				// OnPropertyChanged is still raised. Name and Description fall to default here.
				switch (name)
				{
					case "UserId":
						if (value == null || value is System.Int32)
							this.UserId = (System.Int32?)value;
						OnPropertyChanged("UserId");
						break;
					case "Type":
						if (value == null || value is System.Int32)
							this.Type = (System.Int32?)value;
						OnPropertyChanged("Type");
						break;
					case "AnzMand":
						if (value == null || value is System.Int32)
							this.AnzMand = (System.Int32?)value;
						OnPropertyChanged("AnzMand");
						break;
					case "AnzContract":
						if (value == null || value is System.Int32)
							this.AnzContract = (System.Int32?)value;
						OnPropertyChanged("AnzContract");
						break;
					default:
						break;
				}
			}
		}
		
		#region esStrings Base String Properties
		///<summary>
		/// Strongly typed helper class used for more succinct code generation. A column without a value
		/// returns string.Empty instead of null.
		///</summary>
		public esStrings str()
		{
			// The helper is created on the first call and reused afterwards. Because the field is
			// NonSerialized, it is recreated after deserialization.
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}		
			return esstrings;
		}
		
		[NonSerialized]
		private esStrings esstrings;
		/// <summary>
		/// Used internally by the entity's hierarchical properties.
		/// </summary>
		protected override IMetadata Meta
		{
			get { return VWUserMetadata.Meta(); }
		}
		
		
		public VWUserQuery Query
		{
			get
			{
				// The first access creates the query and wires it through InitQuery; later
				// accesses return the same instance.
				if (this.query == null)
			    {
					this.query = new VWUserQuery();
					this.InitQuery(query);
				}
				
				return this.query;
			}
		}
		
		/// <summary>
		/// Loads entity using VWUserQuery as a filter.
		/// </summary>
		/// <param name="query"></param>
		/// <returns>True, if entity is found</returns>
		public bool Load(VWUserQuery query)
		{
			// The caller's query replaces any cached one. It is wired before Load so the loaded
			// rows reach OnQueryLoaded over a connection.
			this.query = query;
			
			this.InitQuery(this.query);
		    return this.Query.Load();
		}
		
		protected void InitQuery(VWUserQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			// A connection already set on the query is kept; only a query without one gets the
			// entity's connection.
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}
		#endregion
		
		[IgnoreDataMember]
		private VWUserQuery query;
		
	#region String Properties
	
		/// <summary>
		/// String view of the entity's columns. A getter returns string.Empty for a null column, so
		/// null and "" read back the same.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esVWUser entity)
			{
				this.entity = entity;
			}
			
			
		    public System.String UserId
			{
				get
				{
				    System.Int32? data = entity.UserId;
					return data == null ? System.String.Empty : data.ToString();
				}
				
				set
				{
				    // null or "" stores null. Other text goes through Convert.ToInt32, e.g. "17"
				    // gives 17, while "abc" throws FormatException and "3000000000" throws
				    // OverflowException.
				    entity.UserId = (value == null || value == System.String.Empty || value == "") ? (System.Int32?)null : System.Convert.ToInt32(value);
				}
			}
				
		    public System.String Name
			{
				get
				{
				    System.String data = entity.Name;
					return data == null ? System.String.Empty : data;
				}
				
				set
				{
				    // null or "" is stored as null, and any other text is stored unchanged.
				    entity.Name = (value == null || value == System.String.Empty || value == "") ? value = null : System.Convert.ToString(value);
				}
			}
				
		    public System.String Description
			{
				get
				{
				    System.String data = entity.Description;
					return data == null ? System.String.Empty : data;
				}
				
				set
				{
				    entity.Description = (value == null || value == System.String.Empty || value == "") ? value = null : System.Convert.ToString(value);
				}
			}
				
		    public System.String Type
			{
				get
				{
				    System.Int32? data = entity.Type;
					return data == null ? System.String.Empty : data.ToString();
				}
				
				set
				{
				    entity.Type = (value == null || value == System.String.Empty || value == "") ? (System.Int32?)null : System.Convert.ToInt32(value);
				}
			}
				
		    public System.String AnzMand
			{
				get
				{
				    System.Int32? data = entity.AnzMand;
					return data == null ? System.String.Empty : data.ToString();
				}
				
				set
				{
				    entity.AnzMand = (value == null || value == System.String.Empty || value == "") ? (System.Int32?)null : System.Convert.ToInt32(value);
				}
			}
				
		    public System.String AnzContract
			{
				get
				{
				    System.Int32? data = entity.AnzContract;
					return data == null ? System.String.Empty : data.ToString();
				}
				
				set
				{
				    entity.AnzContract = (value == null || value == System.String.Empty || value == "") ? (System.Int32?)null : System.Convert.ToInt32(value);
				}
			}
			

			private esVWUser entity;
		}
		#endregion
	}
	#endregion
	

	#region VWUserCollection
	
	/// <summary>
	/// Typed collection of VWUser entities. Its query and save behaviour mirror the entity, with
	/// retry handling added to Save.
	/// </summary>
	[Serializable]
	public abstract class esVWUserCollection : esEntityCollection<VWUser>
	{
		#region Protected Property
		
        /// <summary>
		/// Meta Data property for use by shared data driver implementations.
		/// </summary>
		protected override IMetadata Meta
		{
			get { return VWUserMetadata.Meta(); }
		}		
		
		#endregion
		
		/// <summary>
		/// Save reads this flag. Save clears it while the retry helper runs.
		/// </summary>
		public bool RetryOperations = true;
		
		protected override string GetCollectionName()
		{
			return "VWUserCollection";
		}		
		
		#region Query Logic
		
		[Browsable(false)]
		public VWUserQuery Query
		{
			get
			{
				if (this.query == null)
			    {
					this.query = new VWUserQuery();
					this.InitQuery(query);
				}
				
				return this.query;
			}
		}
		
		/// <summary>
		/// Loads entity collection using the VWUserQuery as a filter.
		/// </summary>
		/// <param name="query">VWUserQuery</param>>
		/// <returns>True, if entity collection is found.</returns>
		public bool Load(VWUserQuery query)
		{
			this.query = query;
			
			this.InitQuery(this.query);
		    return this.Query.Load();
		}
		
		// Dependency Inject for the query, to get a strong-typed instance
		protected override esDynamicQuery GetDynamicQuery()
		{
			// Gives the base class the same lazily created, already wired VWUserQuery that the
			// Query property returns.
			if (this.query == null)
			{
				this.query = new VWUserQuery();
				this.InitQuery(query);
			}

			return this.query;
		}			
		
		protected void InitQuery(VWUserQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}
				
		protected override void HookupQuery(esDynamicQuery query)
		{
			// The cast assumes a VWUserQuery; any other esDynamicQuery throws InvalidCastException
			// here.
			this.InitQuery((VWUserQuery)query);
		}	
		
		#endregion

		public override void Save()
		{
			// While the helper runs, the flag is false, so any Save on this collection made during
			// that time takes the base.Save path instead of entering the helper again. The finally
			// block restores the flag even when the helper throws.
			if(this.RetryOperations)
			{
				this.RetryOperations = false;
				try
				{
					DalDBManager.SaveCollectionWithRetry(this);
				}
				finally
				{
					this.RetryOperations = true;
				}
			}
			else
			{
				base.Save();
			}
		}
		
		private VWUserQuery query;
	}
	#endregion
	
	/// <summary>
	/// Each property returns a new esQueryItem bound to this query, with the column name and system
	/// type taken from VWUserMetadata, for building filters and selections.
	/// </summary>
	[Serializable]
	public abstract class esVWUserQuery : esDynamicQuery
	{
		protected override IMetadata Meta
		{
			get { return VWUserMetadata.Meta(); }
		}

		
		
	#region UserId
		
		public esQueryItem UserId
		{
		    get { return new esQueryItem(this, VWUserMetadata.ColumnNames.UserId, esSystemType.Int32); }
		}	
	#endregion
		
		
	#region Name
		
		public esQueryItem Name
		{
		    get { return new esQueryItem(this, VWUserMetadata.ColumnNames.Name, esSystemType.String); }
		}	
	#endregion
		
		
	#region Description
		
		public esQueryItem Description
		{
		    get { return new esQueryItem(this, VWUserMetadata.ColumnNames.Description, esSystemType.String); }
		}	
	#endregion
		
		
	#region Type
		
		public esQueryItem Type
		{
		    get { return new esQueryItem(this, VWUserMetadata.ColumnNames.Type, esSystemType.Int32); }
		}	
	#endregion
		
		
	#region AnzMand
		
		public esQueryItem AnzMand
		{
		    get { return new esQueryItem(this, VWUserMetadata.ColumnNames.AnzMand, esSystemType.Int32); }
		}	
	#endregion
		
		
	#region AnzContract
		
		public esQueryItem AnzContract
		{
		    get { return new esQueryItem(this, VWUserMetadata.ColumnNames.AnzContract, esSystemType.Int32); }
		}	
	#endregion
	}

	#region VWUserProxyStub
	
	/// <summary>
	/// XML-serializable wrapper around one VWUser. The entity and theEntity fields always point to
	/// the same object: one is the typed reference, the other the base reference used for row state
	/// and column checks.
	/// </summary>
	[Serializable]
	[XmlType(TypeName="VWUserProxyStub")]
	public class VWUserProxyStub
	{
		#region Entity class reference
		
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		public VWUser entity = null;
		
		#endregion
		
		#region Constructors
		
		public VWUserProxyStub()
		{
		    // The parameterless constructor starts with a new, empty VWUser so the setters have a
		    // target during deserialization.
		    this.theEntity  = entity = new VWUser();
		}
		
		public VWUserProxyStub(VWUser obj)
		{
		    this.theEntity  = entity = obj;
		}
		
		public VWUserProxyStub(VWUser obj, bool dirtyColumnsOnly)
		{
		    this.theEntity  = entity = obj;
		    // When true, getters return values only for columns listed as modified.
		    this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity;
		
		#endregion
		
		#region XML Custom Serialization
		
		[NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly = false;
		
		/// <summary>
		/// Goes through Entity, so a stub with no entity yields a new VWUser rather than null.
		/// </summary>
		public static implicit operator VWUser(VWUserProxyStub entity)
		{
			return entity.Entity;
		}

		public Type GetEntityType()
		{
			return typeof(VWUser);
		}
		#region UserId
		
		public System.Int32? UserId
		{
			get
			{
				// Getters consult IncludeColumn and return null for a column that is excluded.
				// Setters always write to the entity.
				if (this.IncludeColumn("UserId"))
					return this.Entity.UserId;
				else
					return null;
			}
			
			set
			{
			    this.Entity.UserId = value;
			}
		}
		#endregion
		
		#region Name
		
		public System.String Name
		{
			get
			{
				if (this.IncludeColumn("Name"))
					return this.Entity.Name;
				else
					return null;
			}
			
			set
			{
			    this.Entity.Name = value;
			}
		}
		#endregion
		
		#region Description
		
		public System.String Description
		{
			get
			{
				if (this.IncludeColumn("Description"))
					return this.Entity.Description;
				else
					return null;
			}
			
			set
			{
			    this.Entity.Description = value;
			}
		}
		#endregion
		
		#region Type
		
		public System.Int32? Type
		{
			get
			{
				if (this.IncludeColumn("Type"))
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
		
		#region AnzMand
		
		public System.Int32? AnzMand
		{
			get
			{
				if (this.IncludeColumn("AnzMand"))
					return this.Entity.AnzMand;
				else
					return null;
			}
			
			set
			{
			    this.Entity.AnzMand = value;
			}
		}
		#endregion
		
		#region AnzContract
		
		public System.Int32? AnzContract
		{
			get
			{
				if (this.IncludeColumn("AnzContract"))
					return this.Entity.AnzContract;
				else
					return null;
			}
			
			set
			{
			    this.Entity.AnzContract = value;
			}
		}
		#endregion
		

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
				// Gives the enum name, such as "Modified", which the setter accepts back.
				return this.theEntity.es.RowState.ToString();
			}
			
			set
			{
				// AcceptChanges runs first so the entity starts clean, and then the target state
				// is applied. For example, "Modified" clears the pending changes and then marks
				// the row Modified. An unrecognized string matches no case and leaves the state
				// untouched.
				switch (value)
				{
					case "Unchanged" :
					   this.theEntity.AcceptChanges();
                    break;
					
					case "Added" :
					   this.theEntity.AcceptChanges();
					   this.theEntity.es.RowState = esDataRowState.Added;
					break;
					
					case "Modified" :
					   this.theEntity.AcceptChanges();
					   this.theEntity.es.RowState = esDataRowState.Modified;
					break;
					
					case "Deleted" :
					   this.theEntity.AcceptChanges();
					   this.theEntity.MarkAsDeleted();
					break;
				}
			}			
		}
		
		private List<string> ModifiedColumns
		{
			get
			{
				return this.Entity.es.ModifiedColumns;
			}
			
			set
			{
				// The incoming names are appended to the entity's existing list rather than
				// replacing it.
				this.Entity.es.ModifiedColumns.AddRange(value);
			}
		}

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
        
        /// <summary>
        /// The dictionary of extra columns is also exposed as an array of key/value entries, since
        /// XmlSerializer cannot write a Dictionary. With two extra columns the array has two
        /// entries, in the dictionary's enumeration order.
        /// </summary>
        [XmlArray("_x_ExtraColumns")]
        [XmlArrayItem("_x_ExtraColumns", Type = typeof(DictionaryEntry))]
        public DictionaryEntry[] _x_ExtraColumns
        {
            get
            {
                Dictionary<string, object> _extra = this.Entity.GetExtraColumns();
                DictionaryEntry[] _value = new DictionaryEntry[_extra.Count];
            
                int _idx = 0;
                foreach (KeyValuePair<String, object> kvp in _extra)
                {
                    DictionaryEntry _de = new DictionaryEntry();
                    _de.Key = kvp.Key;
                    _de.Value = kvp.Value;
                    _value[_idx] = _de;
                    _idx++;
                }
             
                return _value;
            }
            
            // Keys must be unique or Add throws; each value is stored as it was read.
            set
            {
                Dictionary<string, object> _extra = new Dictionary<string, object>();
			    // Keys must be unique, or Add throws. Each value is stored as it was read.
			    for (int i = 0; i < value.Length; i++)
			    {
				    _extra.Add((string)value[i].Key, value[i].Value);
			    }
			    this.Entity.SetExtraColumns(_extra);
            }
        }

		[XmlIgnore]
		public VWUser Entity
		{
			get
			{
				// The first access on a stub without an entity creates one and sets both
				// references.
				if (this.entity == null)
				{
					this.theEntity = this.entity = new VWUser();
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
		/// In dirty-columns mode, a column is included only if the entity lists it as modified,
		/// whatever its row state. Otherwise every column is included unless the entity is deleted.
		/// A deleted row in full mode therefore reports null for all columns.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;
			
			if (this.dirtyColumnsOnly)
			{
				if (this.theEntity.es.ModifiedColumns != null && this.theEntity.es.ModifiedColumns.Contains(columnName))
				{
					include = true;
				}
			}
			else
			{
				if(!this.theEntity.es.IsDeleted)
				    include = true;
			}
			
			return include;
		}
		
		#endregion
	}
	
	/// <summary>
	/// XML-serializable list of VWUserProxyStub built from a collection; it can turn back into a
	/// VWUserCollection.
	/// </summary>
	[Serializable]
	[XmlType(TypeName="VWUserCollectionProxyStub")]
	public class VWUserCollectionProxyStub
	{
		#region Collection Class Reference
		
		[NonSerialized]
		[XmlIgnore]
		private VWUserCollection _coll;
		
		#endregion
		
		#region Internal Collection

		public List<VWUserProxyStub> Collection = new List<VWUserProxyStub>();
		
		#endregion

		#region Constructors

		/// <summary>
		/// Kept for serializers that need a parameterless constructor; the list starts empty.
		/// </summary>
		protected VWUserCollectionProxyStub()
		{
		}

		public VWUserCollectionProxyStub(esEntityCollection<VWUser> coll) : this(coll, false, false)
		{
		}

		public VWUserCollectionProxyStub(esEntityCollection<VWUser> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false)
		{
		}
		
		public static implicit operator VWUserCollection(VWUserCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}

		public Type GetEntityType()
		{
			return typeof(VWUser);
		}

		public VWUserCollectionProxyStub(esEntityCollection<VWUser> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			// Added and Modified rows are always copied. Unchanged rows are copied only when
			// dirtyRowsOnly is false. A row in any other state is skipped in this loop.
			foreach (VWUser entity in coll)
			{
				switch (entity.RowState)
				{
					case esDataRowState.Unchanged:
						if(!dirtyRowsOnly)
						{
							this.Collection.Add(new VWUserProxyStub(entity, dirtyColumnsOnly));
						}
					break;
					
					case esDataRowState.Added:
						this.Collection.Add(new VWUserProxyStub(entity, dirtyColumnsOnly));
					break;
					
					case esDataRowState.Modified:
						this.Collection.Add(new VWUserProxyStub(entity, dirtyColumnsOnly));
					break;
				}
			}
				
			// Entities held in the collection's deleted list are appended after the live rows, so
			// the list order is live rows first and then deleted ones.
			if (((esEntityCollectionBase)coll).es.DeletedEntities != null)
			{
				foreach (VWUser entity in ((esEntityCollectionBase)coll).es.DeletedEntities)
				{
					this.Collection.Add(new VWUserProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}
		
		public VWUserCollection GetCollection()
		{
			// The collection is built on the first call and cached, so stubs added to Collection
			// later do not appear in it. Each stub's entity is attached as-is, keeping the row
			// state that the stub set.
			if (this._coll == null)
			{
				this._coll = new VWUserCollection();
				
				foreach (VWUserProxyStub proxyStub in this.Collection)
				{
					this._coll.AttachEntity(proxyStub.Entity);					
				}
			}
			
			return this._coll;
		}
		
		#endregion
	}
	#endregion
}
