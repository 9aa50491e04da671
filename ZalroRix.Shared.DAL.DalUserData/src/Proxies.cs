using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZalroRix.Shared.DAL.DalShared;
namespace ZalroRix.Shared.DAL.DalUserData
{
	#region Entity Proxy Stubs
	#region BeneficiaryProxyStubCollection
	
	/// <summary>
	/// This class is a class that serializes a collection of ZalroRix.Shared.DAL.DalUserData.Beneficiary
	/// entities, however, those entities are owned by the type proxyStubCollection and will be automatically
	/// created all at once upon any element access.  This class is very useful for
	/// WebService scenarios where you wish to ship over a collection of lightweight enitties
	/// that will be wrapped world-side in a BeneficiaryCollection. 
	/// </summary>
	[Serializable, XmlType("BeneficiaryCollectionProxyStub")]
	public class BeneficiaryCollectionProxyStub
	{
		/// <summary>
		/// Default Constructor
		/// </summary>
		protected BeneficiaryCollectionProxyStub()
		{
			// default constructor.
		}
		
		public BeneficiaryCollectionProxyStub(EntitySpaces.Core.esEntityCollection<ZalroRix.Shared.DAL.DalUserData.Beneficiary> coll)
		: this(coll, false, false)
		{
		}

		public BeneficiaryCollectionProxyStub(EntitySpaces.Core.esEntityCollection<ZalroRix.Shared.DAL.DalUserData.Beneficiary> coll, bool dirtyRowsOnly)
		: this(coll, dirtyRowsOnly, false)
		{
		}

		/// <summary>
		/// The serializing constructor.
		/// </summary>
		public BeneficiaryCollectionProxyStub(EntitySpaces.Core.esEntityCollection<ZalroRix.Shared.DAL.DalUserData.Beneficiary> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			// Unchanged rows go in only when dirtyRowsOnly is false; Added and Modified rows
			// always do. Entities removed from the collection are appended from DeletedEntities
			// after the loop.
			foreach (ZalroRix.Shared.DAL.DalUserData.Beneficiary entity in coll)
			{
				switch (entity.RowState)
				{
					case esDataRowState.Unchanged:
						if (!dirtyRowsOnly)
							this.Collection.Add(new BeneficiaryProxyStub(entity, dirtyColumnsOnly));
						break;
						
					case esDataRowState.Added:
					case esDataRowState.Modified:
						this.Collection.Add(new BeneficiaryProxyStub(entity, dirtyColumnsOnly));
						break;
				}
			}
			
			if (coll.es.DeletedEntities != null)
			{
				foreach (ZalroRix.Shared.DAL.DalUserData.Beneficiary entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new BeneficiaryProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}

		/// <summary>
		/// This implicit convertion operator allows a ProxyStubCollection to be
		/// turned implicitly into its associated Collection. This implicit conversion allows
		/// this class to play nice in our WebService implementations.
		/// </summary>
		public static implicit operator BeneficiaryCollection(BeneficiaryCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		
		/// <summary>
		/// Helper method for the XML Serialization
		/// </summary>
		public System.Type GetEntityType()
		{
			return typeof(ZalroRix.Shared.DAL.DalUserData.Beneficiary);
		}
		
		public List<BeneficiaryProxyStub> Collection = new List<BeneficiaryProxyStub>();
		
		/// <summary>
		/// Built lazily and cached on first call; later changes to Collection are not picked up by
		/// an already built collection.
		/// </summary>
		public BeneficiaryCollection GetCollection()
		{
			if(this._coll == null)
			{
				this._coll = new BeneficiaryCollection();

				foreach (BeneficiaryProxyStub stub in this.Collection)
				{
					this._coll.AttachEntity(stub.Entity);
				}
			}
			return this._coll;


		}
		
		/// <summary>
		/// Excluded from serialization, so a deserialized stub collection always rebuilds its
		/// entity collection from the stubs.
		/// </summary>
		[NonSerialized, XmlIgnore]
		private BeneficiaryCollection _coll;
	}
	#endregion
	#endregion
	#region EntityCategory
	
	/// <summary>
	/// An object representing a category for beneficiaries.
	/// </summary>
	[Serializable, DataContract]
	abstract public class esCategory : esEntity
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="esCategory"/> class.
		/// </summary>
		public esCategory()
		{

		}

		/// <summary>
		/// Loads an entity by primary key
		/// </summary>
		/// <returns>true if successful, false if entity does not exist in the database</returns>
        public virtual bool LoadByPrimaryKey(System.Guid categoryId)
		{
			// The connection's access type picks between a dynamic query and the stored-procedure
			// path; the overload below lets the caller force either one.
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(categoryId);
			else
				return LoadByPrimaryKeyStoredProcedure(categoryId);
		}

		/// <summary>
		/// Loads an entity by primary key
		/// </summary>
		/// <returns>true if successful, false if entity does not exist in the database</returns>
		public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.Guid categoryId)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(categoryId);
			else
				return LoadByPrimaryKeyStoredProcedure(categoryId);
		}
		private bool LoadByPrimaryKeyDynamic(System.Guid categoryId)
		{
			CategoryQuery query = new CategoryQuery();
			query.Where(query.CategoryId == categoryId);
			return Load(query);
		}

		private bool LoadByPrimaryKeyStoredProcedure(System.Guid categoryId)
		{
			EntitySpaces.Interfaces.esParameters parms = new EntitySpaces.Interfaces.esParameters();
			parms.Add("CategoryId",categoryId);
			// The parameter name must match the one used by the statement named in
			// spLoadByPrimaryKey, or the load finds nothing.
			return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}

		#region Columns

		/// <summary>
		/// Gets and sets the <see cref="CategoryMetadata.ColumnNames.CategoryId"/> field. This member is primary key.
		/// </summary>
		[DataMember(EmitDefaultValue=false)] 
		virtual public System.Nullable<System.Guid> CategoryId 
		{
			get
			{
				return base.GetSystemGuid(CategoryMetadata.ColumnNames.CategoryId);
			}
			set
			{
				if(base.SetSystemGuid(CategoryMetadata.ColumnNames.CategoryId, value))
				{
					this.OnPropertyChanged("CategoryId");
				}
			}
		}

		/// <summary>
		/// Gets and sets the <see cref="CategoryMetadata.ColumnNames.MainCategoryId"/> field. 
		/// </summary>
		[DataMember(EmitDefaultValue=false)] 
		virtual public System.Nullable<System.Guid> MainCategoryId 
		{
			get
			{
				return base.GetSystemGuid(CategoryMetadata.ColumnNames.MainCategoryId);
			}
			set
			{
				// Changing the parent key invalidates the cached parent object, so it is cleared
				// and both the navigation property and the key raise change notifications. This
				// happens only when the stored value actually changed.
				if(base.SetSystemGuid(CategoryMetadata.ColumnNames.MainCategoryId, value))
				{
					this._UpToMainCategoryByMainCategoryId = null;
					this.OnPropertyChanged("UpToMainCategoryByMainCategoryId");
					this.OnPropertyChanged("MainCategoryId");
				}
			}
		}

		/// <summary>
		/// Gets and sets the <see cref="CategoryMetadata.ColumnNames.State"/> field. 
		/// </summary>
		[DataMember(EmitDefaultValue=false)] 
		virtual public System.Nullable<short> State 
		{
			get
			{
				return base.GetSystemInt16(CategoryMetadata.ColumnNames.State);
			}
			set
			{
				if(base.SetSystemInt16(CategoryMetadata.ColumnNames.State, value))
				{
					this.OnPropertyChanged("State");
				}
			}
		}

		/// <summary>
		/// Gets and sets the <see cref="CategoryMetadata.ColumnNames.Name"/> field. 
		/// </summary>
		[DataMember(EmitDefaultValue=false)] 
		virtual public System.String Name 
		{
			get
			{
				return base.GetSystemString(CategoryMetadata.ColumnNames.Name);
			}
			set
			{
				if(base.SetSystemString(CategoryMetadata.ColumnNames.Name, value))
				{
					this.OnPropertyChanged("Name");
				}
			}
		}

		/// <summary>
		/// Gets and sets the <see cref="CategoryMetadata.ColumnNames.Budget"/> field. 
		/// </summary>
		[DataMember(EmitDefaultValue=false)] 
		virtual public System.Nullable<decimal> Budget 
		{
			get
			{
				return base.GetSystemDecimal(CategoryMetadata.ColumnNames.Budget);
			}
			set
			{
				if(base.SetSystemDecimal(CategoryMetadata.ColumnNames.Budget, value))
				{
					this.OnPropertyChanged("Budget");
				}
			}
		}

		/// <summary>
		/// Gets and sets the <see cref="CategoryMetadata.ColumnNames.BudgetPeriode"/> field. 
		/// </summary>
		[DataMember(EmitDefaultValue=false)] 
		virtual public System.Nullable<int> BudgetPeriode 
		{
			get
			{
				return base.GetSystemInt32(CategoryMetadata.ColumnNames.BudgetPeriode);
			}
			set
			{
				if(base.SetSystemInt32(CategoryMetadata.ColumnNames.BudgetPeriode, value))
				{
					this.OnPropertyChanged("BudgetPeriode");
				}
			}
		}

		/// <summary>
		/// Gets and sets the <see cref="CategoryMetadata.ColumnNames.BudgetStart"/> field. 
		/// </summary>
		[DataMember(EmitDefaultValue=false)] 
		virtual public System.String BudgetStart 
		{
			get
			{
				return base.GetSystemString(CategoryMetadata.ColumnNames.BudgetStart);
			}
			set
			{
				if(base.SetSystemString(CategoryMetadata.ColumnNames.BudgetStart, value))
				{
					this.OnPropertyChanged("BudgetStart");
				}
			}
		}
		#endregion				
		
		[CLSCompliant(false)]
		protected internal MainCategory _UpToMainCategoryByMainCategoryId;
		
		protected override IMetadata Meta
		{
			get
			{
				return CategoryMetadata.Meta();
			}
		}
		
		#region Query Logic
		protected void InitQuery(CategoryQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			// An explicit connection already set on the query is kept; only a query with no
			// connection inherits the entity's.
			if (!query.es2.HasConnection)
				query.es2.Connection = this.es.Connection;
		}
		
		public bool Load(CategoryQuery query)
		{
			// The given query replaces any cached one and becomes the entity's Query, so later
			// access to Query returns this same object.
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		public CategoryQuery Query
		{
			get
			{
				if(this.query == null)
				{
					this.query = new CategoryQuery();
					this.InitQuery(query);
				}

				return this.query;
			}
		}		
		
		[IgnoreDataMember]
		private CategoryQuery query;
		#endregion
		#region Strings Support Class

		/// <summary>
		/// To be used when you need to deal with String values.
		/// </summary>
		public sealed class esStrings
		{
			#region Constructor		
			/// <summary>
			/// Initializes a new instance of the <see cref="esStrings"/> class.
			/// </summary>
			/// <param name="entity">The entity.</param>
			public esStrings(esCategory entity)
			{
				this.entity = entity;
			}
			#endregion
	
		    #region Public Properties
	        
			public System.String CategoryId
			{
				get
				{
					System.Guid? data = entity.CategoryId;
					
					if (!data.HasValue) 
						return string.Empty;

					// Returns string.Empty when unset, so an empty string means "no value" rather
					// than a stored text.
					return System.Convert.ToString(data);
				}
				set
				{
					// new Guid throws on null or malformed text, so clearing the key through the
					// string accessor is not possible; an empty string also throws.
					entity.CategoryId = new Guid(value);
				}
			}
		        
			public System.String MainCategoryId
			{
				get
				{
					System.Guid? data = entity.MainCategoryId;
					
					if (!data.HasValue) 
						return string.Empty;

					return System.Convert.ToString(data);
				}
				set
				{
					// Null clears the parent key; badly formed text throws.
					if (value == null)
						entity.MainCategoryId = null;
					else
						entity.MainCategoryId = new Guid(value);
				}
			}
			
			public System.String State
			{
				get
				{
					System.Int16? data = entity.State;
					
					if (!data.HasValue) 
						return string.Empty;

					return System.Convert.ToString(data);
				}
				set
				{
					// Null clears the state; Convert.ToInt16 throws on text outside -32768 to
					// 32767 or not numeric.
					if (value == null)
						entity.State = null;
					else
						entity.State = Convert.ToInt16(value);
				}
			}
			
			public System.String Name
			{
				get
				{
					return System.Convert.ToString(entity.Name);
				}			
				set
				{
					if (value == null)
						entity.Name = null; 
					else
					{
						entity.Name = System.Convert.ToString(value);
					}
				}
			}
			
			public System.String Budget
			{
				get
				{
					System.Decimal? data = entity.Budget;
					
					if (!data.HasValue) 
						return string.Empty;

					return System.Convert.ToString(data);
				}
				set
				{
					if (value == null)
						entity.Budget = null; 
					else
					{
						// Parsing uses the current culture, so "1,5" is 1.5 under a comma-decimal
						// culture but 15 under an invariant-style one.
						entity.Budget = Convert.ToDecimal(value);
					}
				}
			}
			
			public System.String BudgetPeriode
			{
				get
				{
					System.Int32? data = entity.BudgetPeriode;
					
					if (!data.HasValue) 
						return string.Empty;

					return System.Convert.ToString(data);
				}
				set
				{
					if (value == null)
						entity.BudgetPeriode = null; 
					else
					{
						entity.BudgetPeriode = Convert.ToInt32(value);
					}
				}
			}
			
			public System.String BudgetStart
			{
				get
				{
					System.String data = entity.BudgetStart;
					return (data == null) ? String.Empty : data.ToString();				}			
				set
				{
					if (value == null)
						entity.BudgetStart = null; 
					else
					{
						entity.BudgetStart = System.Convert.ToString(value);
					}
				}
			}
		
			private esCategory entity;
			#endregion  
		}

		#endregion
		
		#region String Properties

		/// <summary>
		/// To be used when you need to deal with String values.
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
			
		#region String Property Holder
		
		[NonSerialized]
		private esStrings esstrings = null;

		#endregion
		
		/// <summary>
		/// Sets column properties.
		/// </summary>
		public override void SetProperties(System.Collections.IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}
		
		/// <summary>
		/// Sets property.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			// Names known to the metadata go through the typed properties; other names fall back
			// to extra columns if present, and anything else throws.
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Is the value trying to be set a [null]
				if (value == null || value is System.String)
				{
					// Use the strongly typed property
					switch (name)
					{
						case "CategoryId": this.str().CategoryId = (string)value; break;
						case "MainCategoryId": this.str().MainCategoryId = (string)value; break;
						case "State": this.str().State = (string)value; break;
						case "Name": this.str().Name = (string)value; break;
						case "Budget": this.str().Budget = (string)value; break;
						case "BudgetPeriode": this.str().BudgetPeriode = (string)value; break;
						case "BudgetStart": this.str().BudgetStart = (string)value; break;
					}
				}
				else
				{
					switch (name)
					{
						// Values of the wrong CLR type are silently ignored here, e.g. an int
						// passed for State, which needs Int16; the change notification is still
						// raised. Name and BudgetStart have no case, so a non-string value for
						// them does nothing.
						case "CategoryId": 
							if (value == null || value is System.Guid)
								this.CategoryId = (System.Guid?)value;
							OnPropertyChanged("CategoryId");
							break;
						case "MainCategoryId": 
							if (value == null || value is System.Guid)
								this.MainCategoryId = (System.Guid?)value;
							OnPropertyChanged("MainCategoryId");
							break;
						case "State": 
							if (value == null || value is System.Int16)
								this.State = (System.Int16?)value;
							OnPropertyChanged("State");
							break;
						case "Budget": 
							if (value == null || value is System.Decimal)
								this.Budget = (System.Decimal?)value;
							OnPropertyChanged("Budget");
							break;
						case "BudgetPeriode": 
							if (value == null || value is System.Int32)
								this.BudgetPeriode = (System.Int32?)value;
							OnPropertyChanged("BudgetPeriode");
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
	}
	#endregion
	#region EntityCategoryCollection
	
	/// <summary>
	/// An object representing a category for beneficiaries.
	/// </summary>
	[Serializable]
	abstract public class esCategoryCollection : esEntityCollection<Category>
	{
		/// <summary>
		/// Public and on by default; setting it to false makes Save go straight to the base save
		/// with no retries.
		/// </summary>
		public bool RetryOperations = true;
		
		protected override IMetadata Meta
		{
			get
			{
				return CategoryMetadata.Meta();
			}
		}
		
		protected override string GetCollectionName()
		{
			return "CategoryCollection";
		}
				
		protected esCategoryCollection()
		{

		}
		
		[Browsable(false)]
		public CategoryQuery Query
		{
			get
			{
				if(this.query == null)
				{
					this.query = new CategoryQuery();
					InitQuery(this.query);
				}

				return this.query;
			}
		}
		
		public bool Load(CategoryQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return Query.Load();

		}
		
		/// <summary>
		/// The flag is cleared before the retry helper runs so that, if the helper calls Save
		/// again, that nested call drops to base.Save instead of recursing into another retry. The
		/// finally restores the flag even when every retry fails and the exception propagates.
		/// </summary>
		public override void Save()
		{
		    if (this.RetryOperations)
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
		
		#region Protected Methods
		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new CategoryQuery();
				InitQuery(this.query);
			}
			
			return this.query;
		}

		protected void InitQuery(CategoryQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if (!query.es2.HasConnection)
				query.es2.Connection = this.es.Connection;			
		}

		/// <summary>
		/// Queries supplied by the framework are wired to this collection's load callback and
		/// connection, the same as its own query.
		/// </summary>
		protected override void HookupQuery(EntitySpaces.Interfaces.esDynamicQuery query)
		{
			this.InitQuery((CategoryQuery)query);
		}
		#endregion
		
		private CategoryQuery query;		
	}
	#endregion
	#region EntityCategoryQuery
	
	/// <summary>
	/// Encapsulates the 'Category' table
	/// </summary>
	[Serializable]
	abstract public class esCategoryQuery : esDynamicQuery
	{	
		override protected IMetadata Meta
		{
			get
			{
				return CategoryMetadata.Meta();
			}
		}
		
		#region QueryItem
        
		public EntitySpaces.DynamicQuery.esQueryItem CategoryId
		{
			get
			{
				return new EntitySpaces.DynamicQuery.esQueryItem(this, CategoryMetadata.ColumnNames.CategoryId, EntitySpaces.DynamicQuery.esSystemType.Guid);
			}
		}
        
		public EntitySpaces.DynamicQuery.esQueryItem MainCategoryId
		{
			get
			{
				return new EntitySpaces.DynamicQuery.esQueryItem(this, CategoryMetadata.ColumnNames.MainCategoryId, EntitySpaces.DynamicQuery.esSystemType.Guid);
			}
		}
        
		public EntitySpaces.DynamicQuery.esQueryItem State
		{
			get
			{
				return new EntitySpaces.DynamicQuery.esQueryItem(this, CategoryMetadata.ColumnNames.State, EntitySpaces.DynamicQuery.esSystemType.Int16);
			}
		}
        
		public EntitySpaces.DynamicQuery.esQueryItem Name
		{
			get
			{
				return new EntitySpaces.DynamicQuery.esQueryItem(this, CategoryMetadata.ColumnNames.Name, EntitySpaces.DynamicQuery.esSystemType.String);
			}
		}
        
		public EntitySpaces.DynamicQuery.esQueryItem Budget
		{
			get
			{
				return new EntitySpaces.DynamicQuery.esQueryItem(this, CategoryMetadata.ColumnNames.Budget, EntitySpaces.DynamicQuery.esSystemType.Decimal);
			}
		}
        
		public EntitySpaces.DynamicQuery.esQueryItem BudgetPeriode
		{
			get
			{
				return new EntitySpaces.DynamicQuery.esQueryItem(this, CategoryMetadata.ColumnNames.BudgetPeriode, EntitySpaces.DynamicQuery.esSystemType.Int32);
			}
		}
        
		public EntitySpaces.DynamicQuery.esQueryItem BudgetStart
		{
			get
			{
				return new EntitySpaces.DynamicQuery.esQueryItem(this, CategoryMetadata.ColumnNames.BudgetStart, EntitySpaces.DynamicQuery.esSystemType.String);
			}
		}
		
		#endregion
		
	}
	#endregion
	#region CategoryProxyStub
	
	/// <summary>
	/// This class is a serializable lightweight proxy stub for ZalroRix.Shared.DAL.DalUserData.Category.
	/// </summary>
	[Serializable, XmlType("CategoryProxyStub")]
	public class CategoryProxyStub
	{ 
		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public CategoryProxyStub()
		{
			// Both fields point to the same new entity, so column access and row-state handling
			// stay in sync from the start.
			theEntity = this.entity = new ZalroRix.Shared.DAL.DalUserData.Category();
		}

		/// <summary>
		/// This constructor will assign its anonymous parameter to the
		/// theEntity property, typically used by XmlSerializer during deserialization.
		/// </summary>
		public CategoryProxyStub(ZalroRix.Shared.DAL.DalUserData.Category obj)
		{
			theEntity = this.entity = obj;
		}
		
		/// <summary>
		/// The serializing constructor.
		/// </summary>
		public CategoryProxyStub(ZalroRix.Shared.DAL.DalUserData.Category obj, bool dirtyColumnsOnly)
		{
			theEntity = this.entity = obj;
			// Fixed at construction and not serialized, so a deserialized stub always falls back
			// to including all columns of a non-deleted row.
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		
		#endregion
		
		#region Entity Property
		
		/// <summary>
		/// Used internally for XmlSerialization.
		/// </summary>
		[NonSerialized, XmlIgnore, CLSCompliant(false)]
		public ZalroRix.Shared.DAL.DalUserData.Category entity;
		
		/// <summary>
		/// Used internally for XmlSerialization.
		/// </summary>
		[NonSerialized, XmlIgnore, CLSCompliant(false)]
		protected EntitySpaces.Core.esEntity theEntity;
		#endregion
		
		#region Entity To ProxyStub Conversion
		/// <summary>
		/// This implicit convertion operator allows a proxy stub to be
		/// turned implicitly into its associated entity like so:  Entity e = Proxy;
		/// </summary>
		public static implicit operator ZalroRix.Shared.DAL.DalUserData.Category(CategoryProxyStub entity)
		{
			return entity.Entity;
		}
		#endregion

		#region Helper GetEntityType Method
		/// <summary>
		/// Returns the type of 'Entity'
		/// </summary>
		public Type GetEntityType()
		{
			return typeof(ZalroRix.Shared.DAL.DalUserData.Category);
		}
		#endregion
		
		#region Column Properties
		[NonSerialized, XmlIgnore]
		protected bool dirtyColumnsOnly;
		/// <summary>
		/// Returns/Sets  the 'CategoryId' column value.
		/// </summary>
		public System.Nullable<System.Guid> CategoryId
		{
			get
			{ 
				// A deleted entity's current values are not readable, so the key is taken from the
				// original column value; this lets a deleted stub still carry the key needed to
				// identify the row on the receiving side.
				if ((bool)Entity.es.IsDeleted)
					return (System.Nullable<System.Guid>)Entity.GetOriginalColumnValue("CategoryId");
				else
					return Entity.CategoryId;
			}
			set
			{
				Entity.CategoryId = value;
			}
		}

		/// <summary>
		/// Returns/Sets  the 'MainCategoryId' column value.
		/// </summary>
		public System.Nullable<System.Guid> MainCategoryId
		{
			get
			{
				if(IncludeColumn(@"MainCategoryId"))
					return Entity.MainCategoryId;
				else
					return null;
			}
			set
			{
				Entity.MainCategoryId = value;
			}
		}

		/// <summary>
		/// Returns/Sets  the 'State' column value.
		/// </summary>
		public System.Nullable<System.Int16> State
		{
			get
			{
				if(IncludeColumn(@"State"))
					return Entity.State;
				else
					return null;
			}
			set
			{
				Entity.State = value;
			}
		}

		/// <summary>
		/// Returns/Sets  the 'Name' column value.
		/// </summary>
		public string Name
		{
			get
			{
				if(IncludeColumn(@"Name"))
					return Entity.Name;
				else
					return null;
			}
			set
			{
				Entity.Name = value;
			}
		}

		/// <summary>
		/// Returns/Sets  the 'Budget' column value.
		/// </summary>
		public System.Nullable<System.Decimal> Budget
		{
			get
			{
				if(IncludeColumn(@"Budget"))
					return Entity.Budget;
				else
					return null;
			}
			set
			{
				Entity.Budget = value;
			}
		}

		/// <summary>
		/// Returns/Sets  the 'BudgetPeriode' column value.
		/// </summary>
		public System.Nullable<System.Int32> BudgetPeriode
		{
			get
			{
				if(IncludeColumn(@"BudgetPeriode"))
					return Entity.BudgetPeriode;
				else
					return null;
			}
			set
			{
				Entity.BudgetPeriode = value;
			}
		}

		/// <summary>
		/// Returns/Sets  the 'BudgetStart' column value.
		/// </summary>
		public string BudgetStart
		{
			get
			{
				if(IncludeColumn(@"BudgetStart"))
					return Entity.BudgetStart;
				else
					return null;
			}
			set
			{
				Entity.BudgetStart = value;
			}
		}
		#endregion

		#region ProxyStub StateProperties

		/// <summary>
		/// The string value of the 'Entity.RowState' column- which is the
		/// EntitySpaces esDataRowState value.  This information is very
		/// useful for the ASPX developer to know the state of the row
		/// when databinding.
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
		#endregion
		
		#region ProxyStub ModifiedColumns Property
		/// <summary>
		/// The setter appends to the entity's existing list rather than replacing it, so assigning
		/// the same names twice leaves duplicates.
		/// </summary>
		public List<string> ModifiedColumns
		{
			get
			{
				return Entity.es.ModifiedColumns;
			}
			set
			{
				Entity.es.ModifiedColumns.AddRange(value);
			}
		}
		#endregion
		
		#region ProxyStub ExtraColumns Support
		[XmlIgnore]
		public Dictionary<string, object> esExtraColumns
		{
			get
			{
				return Entity.GetExtraColumns();
			}
			set
			{
				Entity.SetExtraColumns(value);
			}
		}
		
		/// <summary>
		/// This property is just here for proper XML Serialization
		/// of the esExtraColumns.
		/// </summary>
		[XmlArray("_x_ExtraColumns"), XmlArrayItem("_x_ExtraColumns", Type = typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns {
			// Dictionary is not XML-serializable, so the extra columns are flattened into an array
			// of key/value entries. An empty dictionary yields an empty array.
			get
			{ 
				Dictionary<string, object> cols = Entity.GetExtraColumns();
				System.Collections.DictionaryEntry[] ret = new System.Collections.DictionaryEntry[cols.Count];
		
				int i = 0;
				foreach(KeyValuePair<string, object> kvp in cols)
				{
					System.Collections.DictionaryEntry de = new System.Collections.DictionaryEntry();
					de.Key   = kvp.Key;
					de.Value = kvp.Value;
					ret[i++] = de;
				}
				return ret;
			}
		
			set
			{
				Dictionary<string, object> cols = new Dictionary<string, object>();
		
				// Keys are cast to string and added with Add, so a duplicated key in the incoming
				// array throws instead of overwriting.
				for(int i = 0; i < value.Length; i++)
					cols.Add((string)value[i].Key, value[i].Value);
				Entity.SetExtraColumns(cols);
			}
		}
		#endregion
		
		#region Helper Properties
		[XmlIgnore]
		public ZalroRix.Shared.DAL.DalUserData.Category Entity
		{
			get
			{
				// XmlSerializer can reach the properties before any entity is assigned, so an
				// empty Category is created on demand; both fields are set together so the
				// row-state and column checks see the same instance.
				if (this.entity == null)
					theEntity = this.entity = new ZalroRix.Shared.DAL.DalUserData.Category();
	
				return this.entity;
			}
			set
			{
				// Both fields are replaced, so row state and column filtering use the new entity.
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
				// A string that matches none of the four cases is ignored and the row state is
				// left as it is, so a misspelled or differently cased state name from the wire has
				// no effect.
				switch(value)
				{
					case "Unchanged":
						theEntity.AcceptChanges();
						break;
					case "Added":
						theEntity.AcceptChanges();
						theEntity.es.RowState = esDataRowState.Added;
						break;
					// Each branch first calls AcceptChanges so the incoming state replaces
					// whatever state the stub's entity already had; only then is Added or Modified
					// forced, or the row marked deleted. Without the reset a Modified entity set
					// to "Added" could keep stale modified columns from before.
					case "Modified":
						List<string> modified = new List<string>(theEntity.es.ModifiedColumns);
						theEntity.AcceptChanges();
						theEntity.es.RowState = esDataRowState.Modified;
						theEntity.es.ModifiedColumns.AddRange(modified);
						break;
					case "Deleted":
						theEntity.AcceptChanges();
						theEntity.MarkAsDeleted();
						break;
				}
			}
		}

		/// <summary>
		/// With dirtyColumnsOnly, a column is emitted only if it is listed in ModifiedColumns,
		/// whatever the row state. Otherwise every column is emitted except for a deleted entity,
		/// which emits none. CategoryId does not use this check, so the key still travels on
		/// deleted rows and partial updates.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool ret = false;
	
			if (dirtyColumnsOnly)
			{
				if (theEntity.es.ModifiedColumns != null && theEntity.es.ModifiedColumns.Contains(columnName))
					ret = true;
			}
			else if (!theEntity.es.IsDeleted)
			{
				ret = true;
			}
			return ret;
		}
		#endregion
	}
	#endregion
	
	#region CategoryProxyStubCollection
	
	/// <summary>
	/// This class is a class that serializes a collection of ZalroRix.Shared.DAL.DalUserData.Category
	/// entities, however, those entities are owned by the type proxyStubCollection and will be automatically
	/// created all at once upon any element access.  This class is very useful for
	/// WebService scenarios where you wish to ship over a collection of lightweight enitties
	/// that will be wrapped world-side in a CategoryCollection. 
	/// </summary>
	[Serializable, XmlType("CategoryCollectionProxyStub")]
	public class CategoryCollectionProxyStub
	{
		/// <summary>
		/// Default Constructor
		/// </summary>
		protected CategoryCollectionProxyStub()
		{
			// default constructor.
		}
		
		public CategoryCollectionProxyStub(EntitySpaces.Core.esEntityCollection<ZalroRix.Shared.DAL.DalUserData.Category> coll)
		: this(coll, false, false)
		{
		}

		public CategoryCollectionProxyStub(EntitySpaces.Core.esEntityCollection<ZalroRix.Shared.DAL.DalUserData.Category> coll, bool dirtyRowsOnly)
		: this(coll, dirtyRowsOnly, false)
		{
		}

		/// <summary>
		/// The serializing constructor.
		/// </summary>
		public CategoryCollectionProxyStub(EntitySpaces.Core.esEntityCollection<ZalroRix.Shared.DAL.DalUserData.Category> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			// Unchanged rows are shipped only when dirtyRowsOnly is false, while Added and
			// Modified rows are always shipped. Rows in any other state are skipped here; rows
			// removed from the collection are picked up from DeletedEntities below instead.
			foreach (ZalroRix.Shared.DAL.DalUserData.Category entity in coll)
			{
				switch (entity.RowState)
				{
					case esDataRowState.Unchanged:
						if (!dirtyRowsOnly)
							this.Collection.Add(new CategoryProxyStub(entity, dirtyColumnsOnly));
						break;
						
					case esDataRowState.Added:
					case esDataRowState.Modified:
						this.Collection.Add(new CategoryProxyStub(entity, dirtyColumnsOnly));
						break;
				}
			}
			
			// Deleted entities sit outside the normal enumeration, so they are appended after the
			// live rows. They are added regardless of dirtyRowsOnly, because a delete is always a
			// change.
			if (coll.es.DeletedEntities != null)
			{
				foreach (ZalroRix.Shared.DAL.DalUserData.Category entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new CategoryProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}

		/// <summary>
		/// This implicit convertion operator allows a ProxyStubCollection to be
		/// turned implicitly into its associated Collection. This implicit conversion allows
		/// this class to play nice in our WebService implementations.
		/// </summary>
		public static implicit operator CategoryCollection(CategoryCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		
		/// <summary>
		/// Helper method for the XML Serialization
		/// </summary>
		public System.Type GetEntityType()
		{
			return typeof(ZalroRix.Shared.DAL.DalUserData.Category);
		}
		
		/// <summary>
		/// Public so the serializer writes and reads the stubs directly.
		/// </summary>
		public List<CategoryProxyStub> Collection = new List<CategoryProxyStub>();
		
		/// <summary>
		/// The collection is built once, on first access, from the stubs present at that moment.
		/// Stubs added to Collection afterwards are not reflected in the cached result.
		/// </summary>
		public CategoryCollection GetCollection()
		{
			if(this._coll == null)
			{
				this._coll = new CategoryCollection();

				foreach (CategoryProxyStub stub in this.Collection)
				{
					this._coll.AttachEntity(stub.Entity);
				}
			}
			return this._coll;


		}
		
		[NonSerialized, XmlIgnore]
		private CategoryCollection _coll;
	}
	#endregion
}
