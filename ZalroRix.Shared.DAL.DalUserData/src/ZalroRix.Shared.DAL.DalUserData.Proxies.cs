/*
 * Wraps EntitySpaces entities for the FinanceLinks and MainCategory tables so they can be
 * serialized and rebuilt. A proxy stub holds one entity and exposes its columns as plain
 * properties. It also carries the row state as text and the modified-column list and extra columns
 * as lists and arrays. Setting esRowState replays that state onto the entity. A collection stub
 * picks rows from an entity collection by state, appends deleted entities, and later attaches the
 * stubs' entities to a new collection on demand. The esMainCategory, esMainCategoryCollection and
 * esMainCategoryQuery bases give MainCategory loading by key, property setting by name and typed
 * query columns.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;










namespace ZalroRix.Shared.DAL.DalUserData
{
	#region FinanceLinksProxyStub

	[Serializable]
	[XmlType(TypeName = "FinanceLinksProxyStub")]
	public class FinanceLinksProxyStub
	{

		[NonSerialized, XmlIgnore, CLSCompliant(false)]
		public FinanceLinks entity;

		/// <summary>
		/// Each constructor and the Entity property assign this together with entity, so both refer
		/// to the same object; TheRowState and IncludeColumn read through this esEntity-typed copy.
		/// </summary>
		[NonSerialized, XmlIgnore, CLSCompliant(false)]
		protected esEntity theEntity;

		/// <summary>
		/// When true, IncludeColumn passes only columns named in ModifiedColumns. Being
		/// NonSerialized and XmlIgnore, it is false again on a stub that a serializer has rebuilt.
		/// </summary>
		[NonSerialized, XmlIgnore]
		protected bool dirtyColumnsOnly;
		
		/// <summary>
		/// A public parameterless constructor lets XmlSerializer create the stub; it starts from an
		/// empty FinanceLinks that the deserialized property setters then fill.
		/// </summary>
		public FinanceLinksProxyStub()
		{
			theEntity = entity = new FinanceLinks();
		}

		public FinanceLinksProxyStub(FinanceLinks obj)
		{
			theEntity = entity = obj;
		}

		public FinanceLinksProxyStub(FinanceLinks obj, bool dirtyColumnsOnly)
		{
			theEntity = entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}

		/// <summary>
		/// Goes through Entity, so a stub whose entity field is null converts to a new empty
		/// FinanceLinks; a null stub throws NullReferenceException.
		/// </summary>
		public static implicit operator FinanceLinks(FinanceLinksProxyStub entity)
		{
			return entity.Entity;
		}

		public System.Type GetEntityType()
		{
			return typeof(FinanceLinks);
		}
		
		
		#region LinkId
		public System.Guid? LinkId
		{
			get
			{
				// The key skips IncludeColumn, so it is returned even when only dirty columns are
				// wanted or the row is deleted; for a deleted entity it comes from the original
				// column value.
				if (this.Entity.es.IsDeleted)
					return (System.Guid?)this.Entity.GetOriginalColumnValue("LinkId");
				
				return Entity.LinkId;
			}
			set { this.Entity.LinkId = value; }
		}
		#endregion
		
		#region Bezeichnung
		public System.String Bezeichnung
		{
			get
			{
				if(this.IncludeColumn("Bezeichnung"))
					return Entity.Bezeichnung;
				else
					return null;
			}
			set { this.Entity.Bezeichnung = value; }
		}
		#endregion
		
		#region Url
		public System.String Url
		{
			get
			{
				// IncludeColumn is asked about "URL", and in dirty-columns mode that exact text
				// must appear in ModifiedColumns for the value to be returned.
				if(this.IncludeColumn("URL"))
					return Entity.Url;
				else
					return null;
			}
			set { this.Entity.Url = value; }
		}
		#endregion
		
		#region MandatorId
		public System.Int32? MandatorId
		{
			get
			{
				if(this.IncludeColumn("MandatorId"))
					return Entity.MandatorId;
				else
					return null;
			}
			set { this.Entity.MandatorId = value; }
		}
		#endregion
		
		/// <summary>
		/// Carries the row state as its enum name, for example "Modified"; assigning it replays
		/// that state onto the entity through TheRowState.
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
		
		public List<string> ModifiedColumns
		{
			get
			{
				return this.Entity.es.ModifiedColumns;
			}
			// Appends to the entity's list rather than replacing it. If esRowState is assigned
			// afterwards, only the "Modified" state keeps these names; the other states clear
			// them.
			set
			{
				this.Entity.es.ModifiedColumns.AddRange(value);
			}
		}
		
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
		/// XML form of the extra columns, since esExtraColumns is XmlIgnore and XmlSerializer
		/// cannot write a Dictionary. The getter copies each pair into a DictionaryEntry array in
		/// the dictionary's order; two extra columns give an array of length 2.
		/// </summary>
		[XmlArray("_x_ExtraColumns"), XmlArrayItem("_x_ExtraColumns", Type=typeof(DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				Dictionary<string, object> dict = Entity.GetExtraColumns();
				DictionaryEntry[] list = new DictionaryEntry[dict.Count];
				int i = 0;
				DictionaryEntry de;
				foreach (KeyValuePair<string, object> item in dict)
				{
					de = new DictionaryEntry();
					de.Key = item.Key;
					de.Value = item.Value;
					list[i] = de;
					i++;
				}
				return list;
			}
			// Rebuilds a dictionary from the array. A repeated key makes Dictionary.Add throw
			// ArgumentException, a null key throws ArgumentNullException, and a null array throws
			// NullReferenceException.
			set
			{
				Dictionary<string, object> dict = new Dictionary<string, object>();
				for(int i = 0; i < value.Length; i++)
				{
					dict.Add((string) value[i].Key, value[i].Value);
				}
				Entity.SetExtraColumns(dict);
			}
		}
	
		[XmlIgnore]
		public FinanceLinks Entity
		{
			// Creates an empty FinanceLinks on first use when no entity was given, and keeps
			// theEntity pointing at the same object.
			get
			{
				if (entity == null)
				{
					theEntity = entity = new FinanceLinks();
				}
				return entity;
			}

			set { theEntity = entity = value; }
		}

		protected string TheRowState
		{
			get
			{
				return this.theEntity.es.RowState.ToString();
			}

			set
			{
				// Every branch calls AcceptChanges first to clear the current state and modified
				// list, then applies the incoming state; "Modified" puts the list back. Calling
				// MarkAsDeleted or setting the RowState before it would be wiped out. Any string not
				// listed here leaves the entity as it is.
				switch (value)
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
						this.theEntity.MarkAsDeleted();
						break;
				}
			}
		}

		/// <summary>
		/// Decides whether a non-key getter returns its value or null. In dirty-columns mode the
		/// deleted flag is not checked: only names present in a non-null ModifiedColumns pass. For
		/// example, with ModifiedColumns ["Bezeichnung"], Bezeichnung is returned and MandatorId is
		/// null. In normal mode every column passes unless the entity is deleted.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool includeColumn = false;
			if(dirtyColumnsOnly)
			{
				if(theEntity.es.ModifiedColumns != null)
				{
					if(this.theEntity.es.ModifiedColumns.Contains(columnName))
						includeColumn = true;
				}
			}
			else
			{
				if(!this.theEntity.es.IsDeleted)
					includeColumn = true;
			}
			return includeColumn;
		}

	}

	#endregion


	#region FinanceLinksCollectionProxyStub

	
	[Serializable]
	[XmlType(TypeName = "FinanceLinksCollectionProxyStub")]
	public class FinanceLinksCollectionProxyStub
	{
		/// <summary>
		/// Built once by GetCollection and then reused; not serialized, so a deserialized stub
		/// builds it again from Collection.
		/// </summary>
		[NonSerialized, XmlIgnore]
		private FinanceLinksCollection _coll;
		
		/// <summary>
		/// The only serialized state of the collection stub: one stub per chosen row, with live
		/// rows first and deleted rows after them.
		/// </summary>
		public List<FinanceLinksProxyStub> Collection = new List<FinanceLinksProxyStub>();

		/// <summary>
		/// Leaves Collection empty. Only this class or a derived one can create a collection stub
		/// without a source collection.
		/// </summary>
		protected FinanceLinksCollectionProxyStub()
		{
		}

		public FinanceLinksCollectionProxyStub(esEntityCollection<FinanceLinks> coll)
			: this(coll, false, false)
		{
		}

		public FinanceLinksCollectionProxyStub(esEntityCollection<FinanceLinks> coll, bool dirtyRowsOnly)
			: this(coll, dirtyRowsOnly, false)
		{
		}

		/// <summary>
		/// Returns GetCollection's cached collection, so repeated conversions of one stub yield the
		/// same instance.
		/// </summary>
		public static implicit operator FinanceLinksCollection(FinanceLinksCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}

		public System.Type GetEntityType()
		{
			return typeof(FinanceLinks);
		}

		/// <summary>
		/// Unchanged rows are kept only when dirtyRowsOnly is false, Added and Modified rows are
		/// always kept, and rows in any other state are skipped in the loop. Deleted entities are
		/// appended from DeletedEntities. Example: one unchanged, one added and one deleted row
		/// with dirtyRowsOnly true gives two stubs, the added one and then the deleted one.
		/// </summary>
		public FinanceLinksCollectionProxyStub(esEntityCollection<FinanceLinks> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{            	
			foreach (FinanceLinks entity in coll)
			{
				switch (entity.RowState)
				{
					case esDataRowState.Unchanged:
						if (!dirtyRowsOnly)
							Collection.Add(new FinanceLinksProxyStub(entity, dirtyColumnsOnly));
						break;
						
					case esDataRowState.Modified:
					case esDataRowState.Added:
						Collection.Add(new FinanceLinksProxyStub(entity, dirtyColumnsOnly));
						break;
				}
			}

			if (coll.es.DeletedEntities != null)
            {
                foreach (FinanceLinks obj in coll.es.DeletedEntities)
                {
					Collection.Add(new FinanceLinksProxyStub(obj, dirtyColumnsOnly));
				}
			}        
		}

		/// <summary>
		/// The first call attaches each stub's Entity to a new collection and caches it; stubs
		/// added to Collection after that call are not in the returned collection.
		/// </summary>
		public FinanceLinksCollection GetCollection()
		{
			if (_coll == null)
			{
				_coll = new FinanceLinksCollection();			
				
				foreach (FinanceLinksProxyStub proxyStub in Collection)
				{
					_coll.AttachEntity(proxyStub.Entity);
				}
			}

			return _coll;
		}
	}

	#endregion



	#region esMainCategory
	
	/// <summary>
	/// Encapsulates the 'MainCategory' table
	/// </summary>

	[Serializable]
	[DataContract]
	public abstract class esMainCategory : esEntity
	{		
		/// <summary>
		/// Cached related Mandator; the MandatorId setter drops it whenever the id changes.
		/// </summary>
		[CLSCompliant(false)]
		protected internal Mandator _UpToMandatorByMandatorId;
	
		#region Constructors

		public esMainCategory()
		{

		}

		/// <summary>
		/// The connection's SqlAccessType picks the path: DynamicSQL builds a query, and any other
		/// value uses the stored procedure.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Guid mainCategoryId)
		{
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(mainCategoryId);
			else
				return LoadByPrimaryKeyStoredProcedure(mainCategoryId);
		}

		/// <summary>
		/// Same choice as the overload above, but the caller names the access type instead of the
		/// connection.
		/// </summary>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid mainCategoryId)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(mainCategoryId);
			else
				return LoadByPrimaryKeyStoredProcedure(mainCategoryId);
		}

		/// <summary>
		/// Loads an entity by primary key
		/// using a dynamic query.
		/// </summary>
		/// <returns>Returns true if the entity is successfully loaded from the database.</returns>
		private bool LoadByPrimaryKeyDynamic(System.Guid mainCategoryId)
		{
			MainCategoryQuery query = new MainCategoryQuery();
			// Goes through Load, so this query becomes the entity's stored Query afterwards.
			query.Where(query.MainCategoryId == mainCategoryId);
			return Load(query);
		}

		/// <summary>
		/// Loads an entity by primary key
		/// using the entity's load-by-primary-key stored procedure.
		/// </summary>
		/// <returns>Returns true if the entity is successfully loaded from the database.</returns>
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid mainCategoryId)
		{
			esParameters parms = new esParameters();
			parms.Add("MainCategoryId",mainCategoryId);
			return this.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		#endregion
		
		#region Properties
		
				[DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Guid> MainCategoryId
		{
			get
			{				
				return base.GetSystemGuid("MainCategoryId");
			}
			
			set
			{
				// Change notification is raised only when SetSystemGuid reports that the stored
				// value changed; the other typed setters below follow the same rule.
				if(base.SetSystemGuid("MainCategoryId", value))
					OnPropertyChanged("MainCategoryId");
			}
		}

				[DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Int16> Type
		{
			get
			{				
				return base.GetSystemInt16("Type");
			}
			
			set
			{
				if(base.SetSystemInt16("Type", value))
					OnPropertyChanged("Type");
			}
		}

				[DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Int16> SubType
		{
			get
			{				
				return base.GetSystemInt16("SubType");
			}
			
			set
			{
				if(base.SetSystemInt16("SubType", value))
					OnPropertyChanged("SubType");
			}
		}

				[DataMember(EmitDefaultValue=false)]
		public virtual System.String Name
		{
			get
			{				
				return base.GetSystemString("Name");
			}
			
			set
			{
				if(base.SetSystemString("Name", value))
					OnPropertyChanged("Name");
			}
		}

				[DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Int32> MandatorId
		{
			get
			{				
				return base.GetSystemInt32("MandatorId");
			}
			
			set
			{
				// On a real change, the cached Mandator is dropped and notices go out for both the
				// relation and the id, so bound code sees that the related row is stale.
				if(base.SetSystemInt32("MandatorId", value))
				{
					this._UpToMandatorByMandatorId = null;
					this.OnPropertyChanged("UpToMandatorByMandatorId");
					OnPropertyChanged("MandatorId");
				}
			}
		}

	

		#endregion

		
		/// <summary>
		/// Applies each key in the dictionary's order through SetProperty. A non-string key throws
		/// InvalidCastException, and an unknown name throws partway, leaving the earlier keys
		/// applied.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		/// <summary>
		/// Known property names follow one of two routes by value type. Other names fall back to
		/// SetColumn when the entity has such a column, for example an extra column from a query;
		/// otherwise an exception is thrown.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			if(this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null counts as text here, so null clears a column through the esStrings setters;
				// other text is parsed, for example "7" for Type becomes 7.
				if (value == null || value is string)
				{
					switch (name)
					{
						case "MainCategoryId" : this.str().MainCategoryId = (string)value; break;
						case "Type" : this.str().Type = (string)value; break;
						case "SubType" : this.str().SubType = (string)value; break;
						case "Name" : this.str().Name = (string)value; break;
						case "MandatorId" : this.str().MandatorId = (string)value; break;

						default:
							break;
					}
				}
				else
				{
					// A typed value is assigned only when its runtime type matches exactly, but
					// the change notice is raised either way. For example, an int passed for Type
					// leaves Type unchanged, and Name has no case, so a non-string Name is
					// ignored.
					switch (name)
					{						
						case "MainCategoryId" :
							if (value == null || value is System.Guid)
								this.MainCategoryId = (System.Guid?)value;
							OnPropertyChanged("MainCategoryId");
							break;
						case "Type" :
							if (value == null || value is System.Int16)
								this.Type = (System.Int16?)value;
							OnPropertyChanged("Type");
							break;
						case "SubType" :
							if (value == null || value is System.Int16)
								this.SubType = (System.Int16?)value;
							OnPropertyChanged("SubType");
							break;
						case "MandatorId" :
							if (value == null || value is System.Int32)
								this.MandatorId = (System.Int32?)value;
							OnPropertyChanged("MandatorId");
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
		
		/// <summary>
		/// Column metadata that SetProperty uses to recognise property names.
		/// </summary>
		protected override IMetadata Meta
		{
			get { return MainCategoryMetadata.Meta(); }
		}

		#region Query Logic
		/// <summary>
		/// Points the query's load callback at this entity's OnQueryLoaded. When the query has no
		/// connection of its own, it lends it this entity's connection; a connection already set on
		/// the query is kept.
		/// </summary>
		protected void InitQuery(MainCategoryQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}
		#endregion

		/// <summary>
		/// Not serialized; str() creates it again on the first call after deserialization.
		/// </summary>
		[NonSerialized]
		private esMainCategory.esStrings esstrings;

		/// <summary>
		/// Creates a pseudo-strongly typed view of the entity.
		/// the property returned with the EntitySpaces esStrings class.
		/// </summary>
		public esMainCategory.esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esMainCategory.esStrings(this);
			}
			return esstrings;
		}	
		
		/// <summary>
		/// Lazily creates and initializes one query per entity and returns the same object on later
		/// calls.
		/// </summary>
		public MainCategoryQuery Query
		{
			get
			{
				if (query == null)
				{
					query = new MainCategoryQuery();
					InitQuery(query);
				}

				return query;
			}
		}
		
		/// <summary>
		/// Replaces the stored query with the caller's, initializes it, and loads through Query,
		/// which now returns that same object.
		/// </summary>
		public bool Load(MainCategoryQuery query)
		{
			this.query = query;
			this.InitQuery(query);
			return this.Query.Load();
		}

		[IgnoreDataMember]
		private MainCategoryQuery query;
		#region String Property Names

		/// <summary>
		/// Pseudo-Property Names that gives you available 
		/// intellisense. Note that all returned values are 
		/// strings based so proper type conversions must 
		/// be made in setting values.  
		/// </summary>
		public sealed class esStrings
		{
			/// <summary>
			/// Initializes a new instance of the esStrings class
			/// </summary>
			/// <param name="entity"></param>
			public esStrings(esMainCategory entity)
			{
				this.entity = entity;
			}
				
			public System.String MainCategoryId
			{
				get
				{
					System.Nullable<System.Guid> data = entity.MainCategoryId;
					// A null Guid reads as an empty string, and setting the empty string back
					// clears it again.
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Null or empty text clears the value; new Guid throws a FormatException when
					// other text is not a valid Guid.
					entity.MainCategoryId = System.String.IsNullOrEmpty(value) ? (System.Nullable<System.Guid>) null : new System.Nullable<System.Guid>(new System.Guid(value));
				}
			}
				
			public System.String Type
			{
				get
				{
					System.Nullable<System.Int16> data = entity.Type;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Null or empty text clears the value. Convert.ToInt16 throws an OverflowException
					// outside -32768..32767, for example on "40000".
					entity.Type = System.String.IsNullOrEmpty(value) ? (System.Nullable<System.Int16>) null : System.Convert.ToInt16(value);
				}
			}
				
			public System.String SubType
			{
				get
				{
					System.Nullable<System.Int16> data = entity.SubType;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Null or empty text clears the value. Convert.ToInt16 throws an OverflowException
					// outside -32768..32767.
					entity.SubType = System.String.IsNullOrEmpty(value) ? (System.Nullable<System.Int16>) null : System.Convert.ToInt16(value);
				}
			}
				
			public System.String Name
			{
				get
				{
					// Null and the empty string both read back as "", so a caller cannot tell them
					// apart through this view.
					System.String data = entity.Name;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Unlike the numeric setters, the empty string is stored as an empty string;
					// only null clears Name.
					entity.Name = (value == null) ? (System.String) null : System.Convert.ToString(value);
				}
			}
				
			public System.String MandatorId
			{
				get
				{
					System.Nullable<System.Int32> data = entity.MandatorId;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Null or empty text clears the value. Non-numeric text throws a
					// FormatException.
					entity.MandatorId = System.String.IsNullOrEmpty(value) ? (System.Nullable<System.Int32>) null : System.Convert.ToInt32(value);
				}
			}
			
			private esMainCategory entity;
		}
		#endregion
		
	}
	
	#endregion
	
	
	#region esMainCategoryCollection
	
	[Serializable]
	public abstract class esMainCategoryCollection : esEntityCollection<MainCategory>
	{
		/// <summary>
		/// Shares the entity's metadata, so the collection and its rows describe the same columns.
		/// </summary>
		protected override IMetadata Meta
		{
			get
			{
				return MainCategoryMetadata.Meta();
			}
		}

		#region Query Logic
		/// <summary>
		/// Same wiring as the entity's InitQuery, but it lends the collection's connection.
		/// </summary>
		protected void InitQuery(MainCategoryQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}
		#endregion
		
		[System.ComponentModel.Browsable(false)]
		public MainCategoryQuery Query
		{
			get
			{
				if (query == null)
				{
					query = new MainCategoryQuery();
					InitQuery(query);
				}

				return query;
			}
		}
		
		public bool Load(MainCategoryQuery query)
		{
			this.query = query;
			this.InitQuery(query);
			return this.Query.Load();
		}
		
		/// <summary>
		/// While the retry helper runs, RetryOperations is false, so a call back into Save on this
		/// collection reaches base.Save instead of the helper again. The finally block turns the
		/// flag back on even when the helper throws.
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

		/// <summary>
		/// Public and true by default; setting it false makes Save go straight to base.Save.
		/// </summary>
		public bool RetryOperations = true;
		/// <summary>
		/// Shares the query field with Query, so the framework and callers see one query object for
		/// the collection.
		/// </summary>
		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new MainCategoryQuery();
				InitQuery(query);
			}

			return this.query;
		}

		private MainCategoryQuery query;
		/// <summary>
		/// Casts to MainCategoryQuery; any other esDynamicQuery type throws InvalidCastException.
		/// </summary>
		override protected void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((MainCategoryQuery)query);
		}		
		
		override protected string GetCollectionName()
		{
			return "MainCategoryCollection";
		}	
	} 
	
	#endregion
	
	#region esMainCategoryQuery
	
	[Serializable]
	public abstract class esMainCategoryQuery : esDynamicQuery
	{
		override protected IMetadata Meta
		{
			get
			{
				return MainCategoryMetadata.Meta();
			}
		}	
		
		#region MainCategoryId

		/// <summary>
		/// Each read builds a new query item bound to this query, the column name and its type.
		/// LoadByPrimaryKeyDynamic compares this item with a Guid to form its where clause.
		/// </summary>
		public esQueryItem MainCategoryId
		{
			get { return new esQueryItem(this, "MainCategoryId", esSystemType.Guid); }
		}
		#endregion
		
		#region Type

		public esQueryItem Type
		{
			get { return new esQueryItem(this, "Type", esSystemType.Int16); }
		}
		#endregion
		
		#region SubType

		public esQueryItem SubType
		{
			get { return new esQueryItem(this, "SubType", esSystemType.Int16); }
		}
		#endregion
		
		#region Name

		public esQueryItem Name
		{
			get { return new esQueryItem(this, "Name", esSystemType.String); }
		}
		#endregion
		
		#region MandatorId

		public esQueryItem MandatorId
		{
			get { return new esQueryItem(this, "MandatorId", esSystemType.Int32); }
		}
		#endregion
		
	}
	
	#endregion
	
	
	
	#region MainCategoryProxyStub

	[Serializable]
	[XmlType(TypeName = "MainCategoryProxyStub")]
	public class MainCategoryProxyStub
	{

		/// <summary>
		/// Same layout as FinanceLinksProxyStub; each constructor and the Entity property keep
		/// entity and theEntity on one MainCategory.
		/// </summary>
		[NonSerialized, XmlIgnore, CLSCompliant(false)]
		public MainCategory entity;

		[NonSerialized, XmlIgnore, CLSCompliant(false)]
		protected esEntity theEntity;

		[NonSerialized, XmlIgnore]
		protected bool dirtyColumnsOnly;
		
		public MainCategoryProxyStub()
		{
			theEntity = entity = new MainCategory();
		}

		public MainCategoryProxyStub(MainCategory obj)
		{
			theEntity = entity = obj;
		}

		public MainCategoryProxyStub(MainCategory obj, bool dirtyColumnsOnly)
		{
			theEntity = entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}

		public static implicit operator MainCategory(MainCategoryProxyStub entity)
		{
			return entity.Entity;
		}

		public System.Type GetEntityType()
		{
			return typeof(MainCategory);
		}
		
		
		#region MainCategoryId
		public System.Guid? MainCategoryId
		{
			get
			{
				// The key bypasses IncludeColumn, so it is returned in every mode; for a deleted
				// entity it is read from the original column value.
				if (this.Entity.es.IsDeleted)
					return (System.Guid?)this.Entity.GetOriginalColumnValue("MainCategoryId");
				
				return Entity.MainCategoryId;
			}
			set { this.Entity.MainCategoryId = value; }
		}
		#endregion
		
		#region Type
		public System.Int16? Type
		{
			get
			{
				if(this.IncludeColumn("Type"))
					return Entity.Type;
				else
					return null;
			}
			set { this.Entity.Type = value; }
		}
		#endregion
		
		#region SubType
		public System.Int16? SubType
		{
			get
			{
				if(this.IncludeColumn("SubType"))
					return Entity.SubType;
				else
					return null;
			}
			set { this.Entity.SubType = value; }
		}
		#endregion
		
		#region Name
		public System.String Name
		{
			get
			{
				if(this.IncludeColumn("Name"))
					return Entity.Name;
				else
					return null;
			}
			set { this.Entity.Name = value; }
		}
		#endregion
		
		#region MandatorId
		public System.Int32? MandatorId
		{
			get
			{
				if(this.IncludeColumn("MandatorId"))
					return Entity.MandatorId;
				else
					return null;
			}
			set { this.Entity.MandatorId = value; }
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
		
		public List<string> ModifiedColumns
		{
			get
			{
				return this.Entity.es.ModifiedColumns;
			}
			set
			{
				// Adds to the entity's existing list; an esRowState other than "Modified" assigned
				// afterwards clears these names.
				this.Entity.es.ModifiedColumns.AddRange(value);
			}
		}
		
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
		/// Serializes extra columns as a DictionaryEntry array. On the way back, repeated keys, a
		/// null key or a null array throw from the dictionary rebuild.
		/// </summary>
		[XmlArray("_x_ExtraColumns"), XmlArrayItem("_x_ExtraColumns", Type=typeof(DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				Dictionary<string, object> dict = Entity.GetExtraColumns();
				DictionaryEntry[] list = new DictionaryEntry[dict.Count];
				int i = 0;
				DictionaryEntry de;
				foreach (KeyValuePair<string, object> item in dict)
				{
					de = new DictionaryEntry();
					de.Key = item.Key;
					de.Value = item.Value;
					list[i] = de;
					i++;
				}
				return list;
			}
			set
			{
				Dictionary<string, object> dict = new Dictionary<string, object>();
				for(int i = 0; i < value.Length; i++)
				{
					dict.Add((string) value[i].Key, value[i].Value);
				}
				Entity.SetExtraColumns(dict);
			}
		}
	
		[XmlIgnore]
		public MainCategory Entity
		{
			// Supplies an empty MainCategory when no entity is held, and keeps theEntity in step.
			get
			{
				if (entity == null)
				{
					theEntity = entity = new MainCategory();
				}
				return entity;
			}

			set { theEntity = entity = value; }
		}

		protected string TheRowState
		{
			get
			{
				return this.theEntity.es.RowState.ToString();
			}

			set
			{
				// AcceptChanges runs first in every branch, so the incoming state is applied on a
				// clean entity. "Modified" copies the modified-column names before that call and
				// restores them after setting the state. An unrecognised string changes nothing.
				switch (value)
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
						this.theEntity.MarkAsDeleted();
						break;
				}
			}
		}

		/// <summary>
		/// Dirty-columns mode passes a column only when its name is in ModifiedColumns; normal mode
		/// passes every column unless the entity is deleted, so deleted rows return null for Type,
		/// SubType, Name and MandatorId.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool includeColumn = false;
			if(dirtyColumnsOnly)
			{
				if(theEntity.es.ModifiedColumns != null)
				{
					if(this.theEntity.es.ModifiedColumns.Contains(columnName))
						includeColumn = true;
				}
			}
			else
			{
				if(!this.theEntity.es.IsDeleted)
					includeColumn = true;
			}
			return includeColumn;
		}

	}

	#endregion


	#region MainCategoryCollectionProxyStub

	
	[Serializable]
	[XmlType(TypeName = "MainCategoryCollectionProxyStub")]
	public class MainCategoryCollectionProxyStub
	{
		[NonSerialized, XmlIgnore]
		private MainCategoryCollection _coll;
		
		/// <summary>
		/// Holds one stub per chosen row: live rows first, then deleted ones.
		/// </summary>
		public List<MainCategoryProxyStub> Collection = new List<MainCategoryProxyStub>();

		protected MainCategoryCollectionProxyStub()
		{
		}

		public MainCategoryCollectionProxyStub(esEntityCollection<MainCategory> coll)
			: this(coll, false, false)
		{
		}

		public MainCategoryCollectionProxyStub(esEntityCollection<MainCategory> coll, bool dirtyRowsOnly)
			: this(coll, dirtyRowsOnly, false)
		{
		}

		public static implicit operator MainCategoryCollection(MainCategoryCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}

		public System.Type GetEntityType()
		{
			return typeof(MainCategory);
		}

		/// <summary>
		/// Unchanged rows are kept only when dirtyRowsOnly is false, while Added and Modified rows
		/// are always kept. Every entity in DeletedEntities is appended whatever the flags.
		/// </summary>
		public MainCategoryCollectionProxyStub(esEntityCollection<MainCategory> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{            	
			foreach (MainCategory entity in coll)
			{
				switch (entity.RowState)
				{
					case esDataRowState.Unchanged:
						if (!dirtyRowsOnly)
							Collection.Add(new MainCategoryProxyStub(entity, dirtyColumnsOnly));
						break;
						
					case esDataRowState.Modified:
					case esDataRowState.Added:
						Collection.Add(new MainCategoryProxyStub(entity, dirtyColumnsOnly));
						break;
				}
			}

			if (coll.es.DeletedEntities != null)
            {
                foreach (MainCategory obj in coll.es.DeletedEntities)
                {
					Collection.Add(new MainCategoryProxyStub(obj, dirtyColumnsOnly));
				}
			}        
		}

		/// <summary>
		/// Builds and caches the collection on the first call by attaching each stub's Entity.
		/// Later calls, including the implicit conversion, return that same instance without
		/// rereading Collection.
		/// </summary>
		public MainCategoryCollection GetCollection()
		{
			if (_coll == null)
			{
				_coll = new MainCategoryCollection();			
				
				foreach (MainCategoryProxyStub proxyStub in Collection)
				{
					_coll.AttachEntity(proxyStub.Entity);
				}
			}

			return _coll;
		}
	}

	#endregion

}
