/*
 * Holds the EntitySpaces entity, collection and query layer for the VWContractUser view, plus
 * serializable proxy stubs that carry entities and collections across serialization boundaries. A
 * proxy stub wraps a single VWContractUser and exposes its six columns. It can hide columns that
 * are unmodified or belong to deleted rows, and it converts row state and extra columns to forms
 * that serialize. The collection stub filters rows by state when built and rebuilds a
 * VWContractUserCollection on demand. The abstract base entity and collection lazily create a
 * VWContractUserQuery bound to their own connection and load it. Collection saves are routed
 * through DalDBManager's retry path unless RetryOperations is false.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

using ZalroRix.Shared.DAL.DalShared;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// The parameterless constructor and the XmlType name let serializers create and name the stub.
	/// The wrapped entity itself is excluded from serialization, so only the public properties
	/// travel.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(TypeName="VWContractUserProxyStub")] 
	public class VWContractUserProxyStub
	{
		#region Constuctors... ToEntity, DirtyColumnsOnly and DataTable
		
		/// <summary>
		/// The stub's entity reference, typed as VWContractUser. Constructors and the Entity setter
		/// keep it identical to theEntity.
		/// </summary>
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[CLSCompliant(false)]
		public VWContractUser entity;

		/// <summary>
		/// The same object as entity, typed as esEntity for the row-state and column checks.
		/// </summary>
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity = null; 
		
		/// <summary>
		/// When true, property getters return only columns listed in the entity's ModifiedColumns.
		/// </summary>
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		protected bool dirtyColumnsOnly = false; 
		
		//=================================================================
		//  Public Constructor: VWContractUserProxyStub()
		//=================================================================
		//	Useful for Serialization/Deserialization
		//=================================================================
		public VWContractUserProxyStub()
		{
			// A fresh entity gives deserialization a target for the property setters that follow.
			theEntity = this.entity = new VWContractUser();
		}
		
		//=================================================================
		//  Public Constructor: VWContractUserProxyStub(VWContractUser entity)
		//=================================================================
		public VWContractUserProxyStub(VWContractUser obj)
		{
			theEntity = this.entity = obj;
		}
		
		//=================================================================
		//  Public Constructor: VWContractUserProxyStub(VWContractUser entity, bool dirtyColumnsOnly)
		//=================================================================
		public VWContractUserProxyStub(VWContractUser obj, bool dirtyColumnsOnly)
		{
			theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		
		//=================================================================
		//  	public static implicit operator VWContractUser(VWContractUserProxyStub entity)
		//=================================================================
		public static implicit operator VWContractUser(VWContractUserProxyStub entity)
		{
			return entity.Entity;
		}
		
		//=================================================================
		//  	public System.Type GetEntityType()
		//=================================================================
		public System.Type GetEntityType()
		{
			return typeof(VWContractUser);
		}
		#endregion
			
		#region Public Properties
		
		/// <summary>
		/// Every column getter follows this pattern: the value is returned only if IncludeColumn
		/// allows it, otherwise null. Setters always write through to the entity.
		/// </summary>
		public System.Nullable<System.Int32>			ContractId
		{
			get
			{
				System.Nullable<System.Int32> data = default(System.Nullable<System.Int32>);

				if (IncludeColumn(VWContractUserMetadata.ColumnNames.ContractId))
					data = Entity.ContractId;

				return data;
			}
			set { Entity.ContractId = value; }
		}
		
		public System.String			ContractNo
		{
			get
			{
				System.String data = null;

				if (IncludeColumn(VWContractUserMetadata.ColumnNames.ContractNo))
					data = Entity.ContractNo;

				return data;
			}
			set { Entity.ContractNo = value; }
		}
		
		public System.String			ValnerelContractId
		{
			get
			{
				System.String data = null;

				if (IncludeColumn(VWContractUserMetadata.ColumnNames.ValnerelContractId))
					data = Entity.ValnerelContractId;

				return data;
			}
			set { Entity.ValnerelContractId = value; }
		}
		
		public System.Nullable<System.Int32>			UserId
		{
			get
			{
				System.Nullable<System.Int32> data = default(System.Nullable<System.Int32>);

				if (IncludeColumn(VWContractUserMetadata.ColumnNames.UserId))
					data = Entity.UserId;

				return data;
			}
			set { Entity.UserId = value; }
		}
		
		public System.String			Name
		{
			get
			{
				System.String data = null;

				if (IncludeColumn(VWContractUserMetadata.ColumnNames.Name))
					data = Entity.Name;

				return data;
			}
			set { Entity.Name = value; }
		}
		
		public System.String			ContractName
		{
			get
			{
				System.String data = null;

				if (IncludeColumn(VWContractUserMetadata.ColumnNames.ContractName))
					data = Entity.ContractName;

				return data;
			}
			set { Entity.ContractName = value; }
		}
		
		/// <summary>
		/// Serialized as the state's name string. Setting it after the columns replays the state
		/// onto the entity through TheRowState.
		/// </summary>
		public string esRowState 
		{ 
			get { return this.TheRowState; }
			set { this.TheRowState = value; }
		}
		
		/// <summary>
		/// The setter appends to the entity's existing list and does not replace it.
		/// </summary>
		private List<string> ModifiedColumns
		{
			get { return Entity.es.ModifiedColumns; }
			set { Entity.es.ModifiedColumns.AddRange(value); }
		}
		
		[System.Xml.Serialization.XmlIgnore]
		public Dictionary<string, object> esExtraColumns
		{
			get { return this.Entity.GetExtraColumns(); }
			set { this.Entity.SetExtraColumns(value); }
		}
		
		[System.Xml.Serialization.XmlArray("_x_ExtraColumns")]
		[System.Xml.Serialization.XmlArrayItem("_x_ExtraColumns", typeof(DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				Dictionary<string, object> extraColumns = this.Entity.GetExtraColumns();
				DictionaryEntry[] entries = new DictionaryEntry[extraColumns.Count];
				
				int count = 0;
				DictionaryEntry entry;
				
				foreach(KeyValuePair<string, object> obj in extraColumns)
				{
					entry = new DictionaryEntry();
					entry.Key = obj.Key;
					entry.Value = obj.Value;
					entries[count] = entry;						
					count++;
				}
				
				return entries;
			}
			
			set
			{
				Dictionary<string, object> extraColumns = new Dictionary<string, object>();
				
				for(int i = 0; i < value.Length; i++)
				{
					// Each value is stored as it was read. Dictionary.Add throws on a duplicate
					// key.
					extraColumns.Add((string)value[i].Key, value[i].Value);
				}
				
				this.Entity.SetExtraColumns(extraColumns);
			}
		}
		
		/// <summary>
		/// Creates an empty entity if none is attached, so the property getters and setters never
		/// see a null entity.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public VWContractUser Entity
		{
			get 
			{
				if(this.entity == null)
					theEntity = this.entity = new VWContractUser();
				return this.entity;
			}
			set { theEntity = this.entity = value; }
		}
		
		/// <summary>
		/// Each recognised state first calls AcceptChanges to clear the pending state, then sets
		/// the target state, so Added or Modified arrive without leftover modified columns. A
		/// string matching none of the four names leaves the entity unchanged.
		/// </summary>
		protected string TheRowState
		{
			get 
			{
				return theEntity.es.RowState.ToString();
			}
			set
			{
				if (value == EntitySpaces.Interfaces.esDataRowState.Unchanged.ToString())
				{
					theEntity.AcceptChanges();								
				}
				else if (value == EntitySpaces.Interfaces.esDataRowState.Added.ToString())
				{
					theEntity.AcceptChanges();
					theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;				
				}
				else if (value == EntitySpaces.Interfaces.esDataRowState.Modified.ToString())
				{
					theEntity.AcceptChanges();
					theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
				}
				else if (value == EntitySpaces.Interfaces.esDataRowState.Deleted.ToString())
				{
					theEntity.AcceptChanges();
					theEntity.MarkAsDeleted();
				}
			}
		}
		
		/// <summary>
		/// Example: with dirtyColumnsOnly true and only "ContractNo" modified, ContractNo is
		/// returned and ContractId comes back null. With dirtyColumnsOnly false, every column is
		/// returned unless the entity is deleted, in which case all return null.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool includeColumn = false;

			if (this.dirtyColumnsOnly)
			{
				if (theEntity.es.ModifiedColumns != null && theEntity.es.ModifiedColumns.Contains(columnName))
					includeColumn = true;
			}
			else
			{
				if (!theEntity.es.IsDeleted)
					includeColumn = true;
			}
			return includeColumn;
		}
		#endregion
	}
	
	/// <summary>
	/// Serializes a whole collection as a list of entity stubs. The live collection is excluded and
	/// rebuilt from the list on demand.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(TypeName="VWContractUserCollectionProxyStub")]
	public class VWContractUserCollectionProxyStub
	{
		#region CollectionClassAttribute

		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private VWContractUserCollection _coll = null;

		#endregion
		
		//=================================================================
		//  Array of VWContractUserProxyStubs
		//=================================================================
		public List<VWContractUserProxyStub> Collection = new List<VWContractUserProxyStub>();
		
		//=================================================================
		//  protected Constructor: VWContractUserCollectionProxyStub()
		//=================================================================
		//  Used for Serialization/Deserialization
		//=================================================================
		protected VWContractUserCollectionProxyStub()
		{
		}
		
		//=================================================================
		//  public Constructor:    VWContractUserCollectionProxyStub(esEntityCollection<VWContractUser> coll)
		//=================================================================
		public VWContractUserCollectionProxyStub(esEntityCollection<VWContractUser> coll) : this(coll, false, false)
		{
		}
		public VWContractUserCollectionProxyStub(esEntityCollection<VWContractUser> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false)
		{
		}
		
		//=================================================================
		//  	public static implicit operator VWContractUserCollection(VWContractUserCollectionProxyStub proxyStubCollection)
		//=================================================================
		public static implicit operator VWContractUserCollection(VWContractUserCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection(); 
		}

		//=================================================================
		//  	public System.Type GetEntityType()
		//=================================================================
		public System.Type GetEntityType()
		{
			return typeof(VWContractUser);
		}
		
		//=================================================================
		//  public Constructor + bool Types
		//=================================================================
		public VWContractUserCollectionProxyStub(esEntityCollection<VWContractUser> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
            //=================================================================
            //  Special work only done here (trimming...)
            //=================================================================
			foreach(VWContractUser entity in coll)
			{
				switch (entity.RowState)
				{		
					case esDataRowState.Added:
					case esDataRowState.Modified:
						Collection.Add(new VWContractUserProxyStub(entity, dirtyColumnsOnly));
						break;
					case esDataRowState.Unchanged:
						if (!dirtyRowsOnly)
							Collection.Add(new VWContractUserProxyStub(entity, dirtyColumnsOnly));
						break;
					default:
						break;
				}
			}
			
			//===============================================================
			//  Special work only done here (Deleted Entities)
			//===============================================================
			if (coll.es.DeletedEntities != null)
			{
				foreach(VWContractUser entity in coll.es.DeletedEntities)
				{
					Collection.Add(new VWContractUserProxyStub(entity, dirtyColumnsOnly));
				}			
			}
		}
		
		//=================================================================
		//  public VWContractUserCollection GetCollection()
		//=================================================================
		public VWContractUserCollection GetCollection()
		{
			if (this._coll == null)
			{
				this._coll = new VWContractUserCollection();

				foreach(VWContractUserProxyStub proxystub in Collection)
				{			
					this._coll.AttachEntity(proxystub.Entity);
				}
			}
			return this._coll;
		}
	}

	/// <summary>
	/// Base entity for VWContractUser. Column values are stored through the esEntity typed getters
	/// and setters, keyed by the VWContractUserMetadata column names.
	/// </summary>
	[Serializable]
	[DataContract]
	abstract public class esVWContractUser : esEntity
	{		
		#region Query Logic
		/// <summary>
		/// Wires the query's load callback to this entity and gives it the entity's connection
		/// unless the query already has one.
		/// </summary>
		protected void InitQuery(VWContractUserQuery query)
		{
			query.OnLoadDelegate = base.OnQueryLoaded;
	
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}
		#endregion
			
		[IgnoreDataMember]
		private VWContractUserQuery query;
		
		[NonSerialized]
		private esVWContractUser.esStrings esstrings;
		
		public esVWContractUser()
		{
		}

		/// <summary>
		/// Maps to VWContractUser.ContractId
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Int32> ContractId
		{
			get
			{
				return base.GetSystemInt32(VWContractUserMetadata.ColumnNames.ContractId);
			}
		
			// OnPropertyChanged is raised only when SetSystemInt32 returns true; the other column
			// setters follow the same rule with their typed setter.
			set
			{
				if(base.SetSystemInt32(VWContractUserMetadata.ColumnNames.ContractId, value))
					this.OnPropertyChanged(VWContractUserMetadata.PropertyNames.ContractId);
			}
		}

		/// <summary>
		/// Maps to VWContractUser.ContractNo
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String ContractNo
		{
			get
			{
				return base.GetSystemString(VWContractUserMetadata.ColumnNames.ContractNo);
			}
		
			set
			{
				if(base.SetSystemString(VWContractUserMetadata.ColumnNames.ContractNo, value))
					this.OnPropertyChanged(VWContractUserMetadata.PropertyNames.ContractNo);
			}
		}

		/// <summary>
		/// Maps to VWContractUser.ValnerelContractId
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String ValnerelContractId
		{
			get
			{
				return base.GetSystemString(VWContractUserMetadata.ColumnNames.ValnerelContractId);
			}
		
			set
			{
				if(base.SetSystemString(VWContractUserMetadata.ColumnNames.ValnerelContractId, value))
					this.OnPropertyChanged(VWContractUserMetadata.PropertyNames.ValnerelContractId);
			}
		}

		/// <summary>
		/// Maps to VWContractUser.UserId
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Int32> UserId
		{
			get
			{
				return base.GetSystemInt32(VWContractUserMetadata.ColumnNames.UserId);
			}
		
			set
			{
				if(base.SetSystemInt32(VWContractUserMetadata.ColumnNames.UserId, value))
					this.OnPropertyChanged(VWContractUserMetadata.PropertyNames.UserId);
			}
		}

		/// <summary>
		/// Maps to VWContractUser.Name
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String Name
		{
			get
			{
				return base.GetSystemString(VWContractUserMetadata.ColumnNames.Name);
			}
		
			set
			{
				if(base.SetSystemString(VWContractUserMetadata.ColumnNames.Name, value))
					this.OnPropertyChanged(VWContractUserMetadata.PropertyNames.Name);
			}
		}

		/// <summary>
		/// Maps to VWContractUser.ContractName
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String ContractName
		{
			get
			{
				return base.GetSystemString(VWContractUserMetadata.ColumnNames.ContractName);
			}
		
			set
			{
				if(base.SetSystemString(VWContractUserMetadata.ColumnNames.ContractName, value))
					this.OnPropertyChanged(VWContractUserMetadata.PropertyNames.ContractName);
			}
		}

		#region Housekeeping methods

		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		/// <summary>
		/// A string or null value goes through str(), which parses it: "42" becomes ContractId 42
		/// and "" or null becomes null. Any other value is assigned only to ContractId or UserId
		/// and only if it is an Int32. A value of another type leaves the property unchanged, but
		/// OnPropertyChanged is still raised. Names without column metadata fall back to an
		/// existing extra column, and anything else throws.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				if(value == null || value is System.String)
				{
					switch (name)
					{
						case "ContractId": this.str().ContractId = (string)value; break;
						case "ContractNo": this.str().ContractNo = (string)value; break;
						case "ValnerelContractId": this.str().ValnerelContractId = (string)value; break;
						case "UserId": this.str().UserId = (string)value; break;
						case "Name": this.str().Name = (string)value; break;
						case "ContractName": this.str().ContractName = (string)value; break;
					}
				}
				else
				{
					switch (name)
					{
						case "ContractId":
						
							if (value == null || value is System.Int32)
								this.ContractId = (System.Int32?)value;
							OnPropertyChanged(VWContractUserMetadata.PropertyNames.ContractId);
							break;
						
						case "UserId":
						
							if (value == null || value is System.Int32)
								this.UserId = (System.Int32?)value;
							OnPropertyChanged(VWContractUserMetadata.PropertyNames.UserId);
							break;
					
						default:
							break;
					}
				}
			}
			else if (this.ContainsColumn(name))
			{
				this.SetColumn(name, value);
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}

		#endregion
	
		#region String Properties
		/// <summary>
		/// Created once per entity and reused; it holds no values of its own and reads and writes
		/// the entity directly.
		/// </summary>
		public esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}
			return esstrings;
		}
		#endregion

		#region esStrings
		/// <summary>
		/// A string view of the columns. Getters turn null into string.Empty. Setters turn null or
		/// "" into null and otherwise convert, so a non-numeric string for ContractId or UserId
		/// makes Convert.ToInt32 throw FormatException.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esVWContractUser entity)
			{
				this.entity = entity;
			}
			
			private esVWContractUser entity;	
			public System.String ContractId
			{
				get
				{
					System.Nullable<System.Int32> data = entity.ContractId;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.ContractId = null;
					else
						entity.ContractId = Convert.ToInt32(value);
				}
			}

			public System.String ContractNo
			{
				get
				{
					System.String data = entity.ContractNo;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.ContractNo = null;
					else
						entity.ContractNo = Convert.ToString(value);
				}
			}

			public System.String ValnerelContractId
			{
				get
				{
					System.String data = entity.ValnerelContractId;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.ValnerelContractId = null;
					else
						entity.ValnerelContractId = Convert.ToString(value);
				}
			}

			public System.String UserId
			{
				get
				{
					System.Nullable<System.Int32> data = entity.UserId;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.UserId = null;
					else
						entity.UserId = Convert.ToInt32(value);
				}
			}

			public System.String Name
			{
				get
				{
					System.String data = entity.Name;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.Name = null;
					else
						entity.Name = Convert.ToString(value);
				}
			}

			public System.String ContractName
			{
				get
				{
					System.String data = entity.ContractName;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.ContractName = null;
					else
						entity.ContractName = Convert.ToString(value);
				}
			}
		}
		#endregion
	
		#region Query Logic

		/// <summary>
		/// Created and initialised on first access; a query passed to Load replaces it.
		/// </summary>
		public VWContractUserQuery Query
		{
			get
			{
				if (query == null)
				{
					query = new VWContractUserQuery();
					this.InitQuery(query);
				}

				return query;
			}
		}

		/// <summary>
		/// Stores and initialises the given query before loading, so the Query property and the
		/// load callback both refer to it.
		/// </summary>
		public bool Load(VWContractUserQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		#endregion		
		
		#region IEntity Members

		protected override IMetadata Meta
		{
			get { return VWContractUserMetadata.Meta(); }
		}
		
		#endregion
	}

	/// <summary>
	/// Base collection for VWContractUser entities; it shares VWContractUserMetadata with the
	/// entity and query classes.
	/// </summary>
	[Serializable]
	abstract public class esVWContractUserCollection : esEntityCollection<VWContractUser>
	{
        /// <summary>
        /// Setting this property to false any transient
        /// failure database operations will not be retried.
        /// The default is true.
        /// </summary>
        public bool RetryOperations = true;

		private VWContractUserQuery query;

		#region Query Logic

		/// <summary>
		/// The same wiring as the entity version, but the collection's own connection is used when
		/// the query has none.
		/// </summary>
		protected void InitQuery(VWContractUserQuery query)
		{
			query.OnLoadDelegate = base.OnQueryLoaded;

			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}
		
		/// <summary>
		/// The cast throws InvalidCastException if the query is not a VWContractUserQuery.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((VWContractUserQuery)query);
		}

		#endregion
		
		#region IEntityCollection Members

		protected override IMetadata Meta
		{
			get { return VWContractUserMetadata.Meta(); }
		}
		
		#endregion
			
		protected override string GetCollectionName()
		{
			return "VWContractUserCollection";
		}
		
        //=================================================================
        //  virtual public void Save()
        //=================================================================
        //  Persists the entire collection to the database
        //=================================================================
        public override void Save()
        {
            if (this.RetryOperations)
            {
                try
                {
                    this.RetryOperations = false;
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
        
		#region Query Logic
		[BrowsableAttribute(false)]
		public VWContractUserQuery Query
		{
			get
			{
				if (query == null)
				{
					query = new VWContractUserQuery();
					this.InitQuery(query);
				}
					
				return query;
			}
		}
		
		public bool Load(VWContractUserQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		/// <summary>
		/// Shares the lazily created query with the Query property, so both always return the same
		/// instance.
		/// </summary>
		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new VWContractUserQuery();
				this.InitQuery(this.query);
			}
			return this.query;
		}
		#endregion
	}

	/// <summary>
	/// Base query for the view. Each column property returns a new esQueryItem bound to this query,
	/// with the column name and system type used in generated filters.
	/// </summary>
	[Serializable]
	abstract public class esVWContractUserQuery : esDynamicQuery
	{
		#region IDynamicQuery Members

		override protected IMetadata Meta
		{
			get
			{
				return VWContractUserMetadata.Meta();
			}
		}
		
		#endregion
		
		#region Explicit Query Columns
		public esQueryItem ContractId
		{
			get { return new esQueryItem(this, VWContractUserMetadata.ColumnNames.ContractId, esSystemType.Int32); }
		}

		public esQueryItem ContractNo
		{
			get { return new esQueryItem(this, VWContractUserMetadata.ColumnNames.ContractNo, esSystemType.String); }
		}

		public esQueryItem ValnerelContractId
		{
			get { return new esQueryItem(this, VWContractUserMetadata.ColumnNames.ValnerelContractId, esSystemType.String); }
		}

		public esQueryItem UserId
		{
			get { return new esQueryItem(this, VWContractUserMetadata.ColumnNames.UserId, esSystemType.Int32); }
		}

		public esQueryItem Name
		{
			get { return new esQueryItem(this, VWContractUserMetadata.ColumnNames.Name, esSystemType.String); }
		}

		public esQueryItem ContractName
		{
			get { return new esQueryItem(this, VWContractUserMetadata.ColumnNames.ContractName, esSystemType.String); }
		}

		#endregion
	}
}
