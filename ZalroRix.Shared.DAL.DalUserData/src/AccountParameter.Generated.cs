/*
 * Maps the AccountParameter table for the EntitySpaces data layer. esAccountParameterQuery exposes
 * its columns as typed items for building queries. AccountParameterProxyStub wraps one
 * AccountParameter entity so it can be XML-serialized and rebuilt, including its row state and
 * modified-column list. AccountParameterCollectionProxyStub does the same for a whole collection,
 * and converts back to one through GetCollection. AccountParameterMetadata describes each column
 * and a per-provider type map; its static initializers register and build the "esDefault" and
 * "SQLITE" maps once, when the type is first initialized.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using EntitySpaces.Interfaces;
	using EntitySpaces.Core;
	using EntitySpaces.DynamicQuery;
	using System.Collections.Generic;

	[Serializable]
	abstract public class esAccountParameterQuery : esDynamicQuery
	{
		/// <summary>
		/// Every query of this type resolves column and provider details through the single shared
		/// metadata instance, not a per-query copy.
		/// </summary>
		override protected IMetadata Meta
		{
			get { return AccountParameterMetadata.Meta(); }
		}
		
		
		
		/// <summary>
		/// Each access builds a new esQueryItem that pairs this query with the column name and its
		/// system type, so two reads of the same property give two distinct items.
		/// </summary>
		public esQueryItem Id
		{
			get { return new esQueryItem(this, "Id", esSystemType.Guid); }
		}
		
		public esQueryItem AccountId
		{
			get { return new esQueryItem(this, "AccountId", esSystemType.Guid); }
		}
		
		public esQueryItem Checked
		{
			get { return new esQueryItem(this, "Checked", esSystemType.Boolean); }
		}
		
		public esQueryItem IsTargetAccount
		{
			get { return new esQueryItem(this, "IsTargetAccount", esSystemType.Boolean); }
		}
		
		public esQueryItem CreditLimit
		{
			get { return new esQueryItem(this, "CreditLimit", esSystemType.Decimal); }
		}
		
		public esQueryItem InterestCredit
		{
			get { return new esQueryItem(this, "InterestCredit", esSystemType.Decimal); }
		}
		
		public esQueryItem InterestOverdraft
		{
			get { return new esQueryItem(this, "InterestOverdraft", esSystemType.Decimal); }
		}
		
		public esQueryItem UpperBasicAmount
		{
			get { return new esQueryItem(this, "UpperBasicAmount", esSystemType.Decimal); }
		}
		
		public esQueryItem SuggestedMovementAmount
		{
			get { return new esQueryItem(this, "SuggestedMovementAmount", esSystemType.Decimal); }
		}
	}
	
	[System.Xml.Serialization.XmlType("AccountParameterProxyStub")]
	[Serializable]
	public class AccountParameterProxyStub
	{
		public AccountParameterProxyStub()
		{
			// entity and theEntity always point at the same object; the typed field serves the
			// column properties, while the base-typed field serves row-state and IncludeColumn
			// logic.
			this.theEntity = this.entity = new AccountParameter();		
		}
		
		public AccountParameterProxyStub(AccountParameter obj)
		{
			this.theEntity = this.entity = obj;
		}
		
		public AccountParameterProxyStub(AccountParameter obj, bool dirtyColumnsOnly)
		{
			// With dirtyColumnsOnly true, only the columns listed in the entity's ModifiedColumns
			// are emitted by the nullable column getters below.
			this.theEntity = this.entity = obj; this.dirtyColumnsOnly = dirtyColumnsOnly;
		}

		/// <summary>
		/// Goes through Entity, so a stub whose entity is null converts to a freshly created
		/// AccountParameter; a null stub reference throws NullReferenceException.
		/// </summary>
		public static implicit operator AccountParameter(AccountParameterProxyStub entity)
		{
			return entity.Entity;
		}

		public Type GetEntityType()
		{
			return typeof(AccountParameter);
		}

		[System.Xml.Serialization.XmlIgnore, NonSerialized]
		[System.CLSCompliant(false)]
		public AccountParameter entity;
		
		[System.Xml.Serialization.XmlIgnore, NonSerialized]
		[System.CLSCompliant(false)]
		protected esEntity theEntity;

		/// <summary>
		/// Use this field to indicate only Columns that have been added
		/// or removed to the collection will be serialized/deserialized.
		/// </summary>	
		[System.Xml.Serialization.XmlIgnore, NonSerialized]
		protected bool dirtyColumnsOnly;
		
		public System.Nullable<System.Guid> AccountParameterId
		{
			get
			{
				// A deleted entity reads the key from its original column value, so the Id is
				// still emitted for deleted rows, which IncludeColumn would otherwise blank out.
				if(this.Entity.es.IsDeleted)
				{
					return (System.Nullable<System.Guid>)this.Entity.GetOriginalColumnValue(AccountParameterMetadata.ColumnNames.Id);
				}
				else
				{			
					return this.Entity.Id;
				}
			}
			
			set
			{		
				this.Entity.Id = value;
			}
		}
		
		public System.Nullable<System.Guid> AccountId
		{
			get
			{
				if(this.Entity.es.IsDeleted)
				{
					return (System.Nullable<System.Guid>)this.Entity.GetOriginalColumnValue(AccountParameterMetadata.ColumnNames.AccountId);
				}
				else
				{			
					return this.Entity.AccountId;
				}
			}
			
			set
			{		
				this.Entity.AccountId = value;
			}
		}
		
		public System.Nullable<System.Boolean> Checked
		{
			get
			{
				// Returns null whenever IncludeColumn rejects the column. For example, with
				// dirtyColumnsOnly true and ModifiedColumns holding only "CreditLimit", this
				// getter yields null while CreditLimit yields its value.
				if(this.IncludeColumn(AccountParameterMetadata.ColumnNames.Checked))
				{			
					return this.Entity.Checked;
				}
				return null;
			}
			
			set
			{		
				this.Entity.Checked = value;
			}
		}
		
		public System.Nullable<System.Boolean> IsTargetAccount
		{
			get
			{
				if(this.IncludeColumn(AccountParameterMetadata.ColumnNames.IsTargetAccount))
				{			
					return this.Entity.IsTargetAccount;
				}
				return null;
			}
			
			set
			{		
				this.Entity.IsTargetAccount = value;
			}
		}
		
		public System.Nullable<System.Decimal> CreditLimit
		{
			get
			{
				if(this.IncludeColumn(AccountParameterMetadata.ColumnNames.CreditLimit))
				{			
					return this.Entity.CreditLimit;
				}
				return null;
			}
			
			set
			{		
				this.Entity.CreditLimit = value;
			}
		}
		
		public System.Nullable<System.Decimal> InterestCredit
		{
			get
			{
				if(this.IncludeColumn(AccountParameterMetadata.ColumnNames.InterestCredit))
				{			
					return this.Entity.InterestCredit;
				}
				return null;
			}
			
			set
			{		
				this.Entity.InterestCredit = value;
			}
		}
		
		public System.Nullable<System.Decimal> InterestOverdraft
		{
			get
			{
				if(this.IncludeColumn(AccountParameterMetadata.ColumnNames.InterestOverdraft))
				{			
					return this.Entity.InterestOverdraft;
				}
				return null;
			}
			
			set
			{		
				this.Entity.InterestOverdraft = value;
			}
		}
		
		public System.Nullable<System.Decimal> UpperBasicAmount
		{
			get
			{
				if(this.IncludeColumn(AccountParameterMetadata.ColumnNames.UpperBasicAmount))
				{			
					return this.Entity.UpperBasicAmount;
				}
				return null;
			}
			
			set
			{		
				this.Entity.UpperBasicAmount = value;
			}
		}
		
		public System.Nullable<System.Decimal> SuggestedMovementAmount
		{
			get
			{
				if(this.IncludeColumn(AccountParameterMetadata.ColumnNames.SuggestedMovementAmount))
				{			
					return this.Entity.SuggestedMovementAmount;
				}
				return null;
			}
			
			set
			{		
				this.Entity.SuggestedMovementAmount = value;
			}
		}
		
		/// <summary>
		///  	Used internally by DataBinding and Xml Serialization
		/// </summary>
		public string esRowState
		{
			// Round-trips the row state as its enum name, such as "Modified", so the receiving
			// side can restore it through TheRowState.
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
		///  Used internally by DataBinding and Xml Serialization
		/// </summary>
		public List<string> ModifiedColumns
		{
			get { return this.Entity.es.ModifiedColumns; }
			// The setter appends to the existing list rather than replacing it, so names already
			// present stay and repeated names are not removed.
			set { this.Entity.es.ModifiedColumns.AddRange(value); }
		}

		/// <summary>
		///  Used internally by DataBinding and Xml Serialization
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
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
		///  Used internally by DataBinding and Xml Serialization
		/// </summary>
		[System.Xml.Serialization.XmlArray("_x_ExtraColumns"), System.Xml.Serialization.XmlArrayItem("_x_ExtraColumns", typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns
		{
			// Converts the extra-column dictionary into a DictionaryEntry array, because
			// XmlSerializer cannot serialize a Dictionary directly; esExtraColumns is excluded
			// from XML for the same reason.
			get
			{
				Dictionary<string, object> extraColumns = this.Entity.GetExtraColumns();
				System.Collections.DictionaryEntry[] arr = new System.Collections.DictionaryEntry[extraColumns.Count];
				int i = 0;
				foreach(var c in extraColumns)
				{
					System.Collections.DictionaryEntry d = new System.Collections.DictionaryEntry();
					d.Key = c.Key;
					d.Value = c.Value;
					arr[i] = d;
					i++;
				}
				return arr;
			}
			set
			{
				// An empty array produces an empty dictionary. A repeated key makes Dictionary.Add
				// throw ArgumentException, so the set fails before SetExtraColumns is reached.
				Dictionary<string, object> extraColumns = new Dictionary<string, object>();
				for(int i = 0; i < value.Length; i++)
				{
					extraColumns.Add((string)value[i].Key, value[i].Value);
				}
				this.Entity.SetExtraColumns(extraColumns);
			}
		}
		
		[System.Xml.Serialization.XmlIgnore]
		public AccountParameter Entity
		{
			get
			{
				// Creates the entity lazily and keeps theEntity in step with it, so a stub never
				// hands out a null entity.
				if(this.entity == null)
				{
					this.theEntity = this.entity = new AccountParameter();
				}
				return this.entity;
			}
			set
			{
				this.theEntity = this.entity = value;
			}
		}
		
		
		protected string TheRowState
		{
			get
			{
				// Uses theEntity directly, which every constructor and the Entity accessors keep
				// set to the same object as entity.
				return this.theEntity.es.RowState.ToString();
			}
			
			set
			{
				// Every branch first calls AcceptChanges to reset the entity, then reapplies the
				// wanted state. Strings other than the four names leave the entity untouched.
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
						// The modified-column names are copied before AcceptChanges so the same
						// names can be added back once the state is set to Modified.
						List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = esDataRowState.Modified;						
						this.theEntity.es.ModifiedColumns.AddRange(modified);
						break;
					case "Deleted":
						this.theEntity.AcceptChanges();
						// The entity is marked deleted only after AcceptChanges, so it starts from
						// an accepted state.
						this.theEntity.MarkAsDeleted();
						break;
					default: break;
				}
			}
		}

		/// <summary>
		/// In dirtyColumnsOnly mode, inclusion depends only on ModifiedColumns, even for deleted
		/// entities. Otherwise every column is included unless the entity is deleted, in which case
		/// none are.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool includeColumn = false;

			if(this.dirtyColumnsOnly)
			{
				if(this.theEntity.es.ModifiedColumns != null && this.theEntity.es.ModifiedColumns.Contains(columnName))
				{
					includeColumn = true;
				}
			}
			else if(!this.theEntity.es.IsDeleted)
			{
				includeColumn = true;
			}

			return includeColumn;
		}
		#pragma warning disable 0109
	}
	
	[System.Xml.Serialization.XmlType("AccountParameterCollectionProxyStub")]
	[Serializable]
	public class AccountParameterCollectionProxyStub
	{
		#pragma warning restore 0109

		/// <summary>
		/// The rebuilt collection is cached here by GetCollection and excluded from both
		/// serializers.
		/// </summary>
		[System.NonSerialized, System.Xml.Serialization.XmlIgnore]
		private AccountParameterCollection _coll;
	
		/// <summary>
		///  Used internally by DataBinding and Xml Serialization
		/// </summary>
		public List<AccountParameterProxyStub> Collection = new List<AccountParameterProxyStub>();

		/// <summary>
		/// 	Parameterless constructor for Serialization
		/// </summary>
		protected AccountParameterCollectionProxyStub()
		{
			
		}

		public AccountParameterCollectionProxyStub(esEntityCollection<AccountParameter> coll) : this(coll, false, false)
		{			
		}

		public AccountParameterCollectionProxyStub(esEntityCollection<AccountParameter> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false)
		{
		}

		public static implicit operator AccountParameterCollection(AccountParameterCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		
		/// <summary>
		/// 	This method allows the Xml Serialization/Web Service framework to determine what object.
		/// </summary>
		public Type GetEntityType()
		{
			return typeof(AccountParameter);
		}
		
		/// <summary>
		/// Unchanged rows are added only when dirtyRowsOnly is false; Added and Modified rows are
		/// always added; any other state is skipped. Deleted entities are appended afterwards from
		/// DeletedEntities. For example, two unchanged rows, one modified row and one deleted
		/// entity with dirtyRowsOnly true give two stubs: the modified row, then the deleted one.
		/// </summary>
		public AccountParameterCollectionProxyStub(esEntityCollection<AccountParameter> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach(AccountParameter obj in coll)
			{
				switch(obj.RowState)
				{
					case esDataRowState.Unchanged:
					if(!dirtyRowsOnly) this.Collection.Add(new AccountParameterProxyStub(obj, dirtyColumnsOnly)); 
					break;
					case esDataRowState.Added:
					case esDataRowState.Modified:
					this.Collection.Add(new AccountParameterProxyStub(obj, dirtyColumnsOnly)); 					
					break;
					default:
					break;
				}
			}
			
			if(coll.es.DeletedEntities != null)
			{
				foreach(AccountParameter obj in coll.es.DeletedEntities)
				{
					this.Collection.Add(new AccountParameterProxyStub(obj, dirtyColumnsOnly));
				}
			}
		}

		public AccountParameterCollection GetCollection()
		{
			// The collection is built only on the first call. Stubs added to Collection after that
			// are not attached unless _coll is reset.
			if (this._coll == null)
			{
				this._coll = new AccountParameterCollection();
				foreach(AccountParameterProxyStub proxyObj in this.Collection)	
				{
					// Each entity is attached with the state its stub restored, so added, modified
					// and deleted rows keep their state in the rebuilt collection.
					this._coll.AttachEntity(proxyObj.Entity);
				}
			}
	
			return this._coll;
		}
	}

	public class AccountParameterMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// Builds the column list with ordinals 0 to 9. Id is the only primary-key column and is
		/// exposed under the property name AccountParameterId rather than Id.
		/// </summary>
		protected AccountParameterMetadata()
		{
			
			// m_columns is the base-class field that the Columns property returns.
			m_columns = new esColumnMetadataCollection();

			esColumnMetadata c;

			c = new esColumnMetadata(AccountParameterMetadata.ColumnNames.Id, 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = AccountParameterMetadata.PropertyNames.AccountParameterId;
			c.IsInPrimaryKey = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata(AccountParameterMetadata.ColumnNames.AccountId, 1, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = AccountParameterMetadata.PropertyNames.AccountId;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata(AccountParameterMetadata.ColumnNames.Checked, 2, typeof(System.Boolean), esSystemType.Boolean);
			c.PropertyName = AccountParameterMetadata.PropertyNames.Checked;
			m_columns.Add(c);
				
			c = new esColumnMetadata(AccountParameterMetadata.ColumnNames.IsTargetAccount, 3, typeof(System.Boolean), esSystemType.Boolean);
			c.PropertyName = AccountParameterMetadata.PropertyNames.IsTargetAccount;
			m_columns.Add(c);
				
			c = new esColumnMetadata(AccountParameterMetadata.ColumnNames.CreditLimit, 4, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = AccountParameterMetadata.PropertyNames.CreditLimit;
			// Precision 18 and scale 2 leave at most 16 digits before the decimal point; a value
			// such as 1234.5 is held as 1234.50.
			c.NumericPrecision = 18;
			c.NumericScale = 2;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata(AccountParameterMetadata.ColumnNames.InterestCredit, 5, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = AccountParameterMetadata.PropertyNames.InterestCredit;
			c.NumericPrecision = 18;
			c.NumericScale = 2;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata(AccountParameterMetadata.ColumnNames.InterestOverdraft, 6, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = AccountParameterMetadata.PropertyNames.InterestOverdraft;
			c.NumericPrecision = 18;
			c.NumericScale = 2;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata(AccountParameterMetadata.ColumnNames.UpperBasicAmount, 7, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = AccountParameterMetadata.PropertyNames.UpperBasicAmount;
			c.NumericPrecision = 18;
			c.NumericScale = 2;
			c.IsNullable = true;
			m_columns.Add(c);
				
			// LowerBasicAmount is described here and in the provider maps, but the query and
			// proxy-stub classes in this file expose no member for it.
			c = new esColumnMetadata(AccountParameterMetadata.ColumnNames.LowerBasicAmount, 8, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = AccountParameterMetadata.PropertyNames.LowerBasicAmount;
			c.NumericPrecision = 18;
			c.NumericScale = 2;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata(AccountParameterMetadata.ColumnNames.SuggestedMovementAmount, 9, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = AccountParameterMetadata.PropertyNames.SuggestedMovementAmount;
			c.NumericPrecision = 18;
			c.NumericScale = 2;
			c.IsNullable = true;
			m_columns.Add(c);
				
		}

		#region Static Meta Properties
		
		static public AccountParameterMetadata Meta()
		{
			// Returns the instance created by whichever provider registration ran first during
			// static initialization.
			return meta;
		}	
		
	
		#endregion		

		
		
		public Guid DataID
		{
			get { return base.m_dataID; }
		}
		
		public bool MultiProviderMode
		{
			// Always true, which tells the framework to pick provider metadata by map name through
			// GetProviderMetadata.
			get { return true; }
		}
		
		public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}
		
		#region ColumnNames
		
		public class ColumnNames
		{ 
			 
			public const string Id = "Id";
			 
			public const string AccountId = "AccountId";
			 
			public const string Checked = "Checked";
			 
			public const string IsTargetAccount = "IsTargetAccount";
			 
			public const string CreditLimit = "CreditLimit";
			 
			public const string InterestCredit = "InterestCredit";
			 
			public const string InterestOverdraft = "InterestOverdraft";
			 
			public const string UpperBasicAmount = "UpperBasicAmount";
			 
			public const string LowerBasicAmount = "LowerBasicAmount";
			 
			public const string SuggestedMovementAmount = "SuggestedMovementAmount";
		}
		#endregion	

		#region PropertyNames
		
		public class PropertyNames
		{ 
			 
			public const string AccountParameterId = "AccountParameterId";
			 
			public const string AccountId = "AccountId";
			 
			public const string Checked = "Checked";
			 
			public const string IsTargetAccount = "IsTargetAccount";
			 
			public const string CreditLimit = "CreditLimit";
			 
			public const string InterestCredit = "InterestCredit";
			 
			public const string InterestOverdraft = "InterestOverdraft";
			 
			public const string UpperBasicAmount = "UpperBasicAmount";
			 
			public const string LowerBasicAmount = "LowerBasicAmount";
			 
			public const string SuggestedMovementAmount = "SuggestedMovementAmount";
		}
		#endregion	
		
		/// <summary>
		/// Looks the map name up in the delegates registered at type initialization and invokes the
		/// matching builder, which returns its cached metadata. The Dictionary indexer throws
		/// KeyNotFoundException for a name that was never registered.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];

			if(mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}

		#region Provider Specific Metadata
		
		/// <summary>
		/// Static initializers run in textual order, so this one registers "esDefault" before
		/// _SQLITE registers "SQLITE". meta and mapDelegates have no initializers of their own, so
		/// the instances created here are not overwritten later.
		/// </summary>
		static int _esDefault = RegisterDelegateesDefault();
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(AccountParameterMetadata))
			{                
				// Either registration can run first, so each one creates the shared dictionary and
				// metadata only if they are still null.
				if(AccountParameterMetadata.mapDelegates == null)
				{
					AccountParameterMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if(AccountParameterMetadata.meta == null)
				{
					AccountParameterMetadata.meta = new AccountParameterMetadata();
				}
					
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				// Dictionary.Add throws on a duplicate key; this depends on the registration
				// running once per type initialization.
				mapDelegates.Add("esDefault", mapMethod);
				// Calls the builder immediately so the provider metadata is built and cached
				// before any query asks for it.
				mapMethod("esDefault");
			}
			return 0;
		}				
		
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// Builds the map only once; later calls return the instance cached in
			// m_providerMetadataMaps.
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				 
				// Type maps are keyed by property name, so the key column appears as
				// AccountParameterId, and each map pairs the database type with the .NET type.
				meta.AddTypeMap("AccountParameterId", new esTypeMap("uniqueidentifier", "System.Guid"));
				 
				meta.AddTypeMap("AccountId", new esTypeMap("uniqueidentifier", "System.Guid"));
				 
				meta.AddTypeMap("Checked", new esTypeMap("bit", "System.Boolean"));
				 
				meta.AddTypeMap("IsTargetAccount", new esTypeMap("bit", "System.Boolean"));
				 
				meta.AddTypeMap("CreditLimit", new esTypeMap("decimal", "System.Decimal"));
				 
				meta.AddTypeMap("InterestCredit", new esTypeMap("decimal", "System.Decimal"));
				 
				meta.AddTypeMap("InterestOverdraft", new esTypeMap("decimal", "System.Decimal"));
				 
				meta.AddTypeMap("UpperBasicAmount", new esTypeMap("decimal", "System.Decimal"));
				 
				meta.AddTypeMap("LowerBasicAmount", new esTypeMap("decimal", "System.Decimal"));
				 
				meta.AddTypeMap("SuggestedMovementAmount", new esTypeMap("decimal", "System.Decimal"));
				
				
				
				// Both the table read from and the table written to are AccountParameter. Inserts,
				// updates, deletes and the two loads are named after stored procedures.
				meta.Source = "AccountParameter";
				meta.Destination = "AccountParameter";
				
				meta.spInsert = "proc_AccountParameterInsert";				
				meta.spUpdate = "proc_AccountParameterUpdate";		
				meta.spDelete = "proc_AccountParameterDelete";
				meta.spLoadAll = "proc_AccountParameterLoadAll";
				meta.spLoadByPrimaryKey = "proc_AccountParameterLoadByPrimaryKey";
				
								
				// The map is cached under the literal "esDefault", which is also the key read back
				// on the next line.
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}
		
		static int _SQLITE = RegisterDelegateSQLITE();
		static private int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(AccountParameterMetadata))
			{                
				if(AccountParameterMetadata.mapDelegates == null)
				{
					AccountParameterMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if(AccountParameterMetadata.meta == null)
				{
					AccountParameterMetadata.meta = new AccountParameterMetadata();
				}
					
				// Registers the SQLITE builder the same way; by now meta already exists from the
				// esDefault registration.
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}
			return 0;
		}	
		
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				 
				// In this map both Guid columns are typed nvarchar, read back as System.String,
				// and the decimal columns use numeric.
				meta.AddTypeMap("AccountParameterId", new esTypeMap("nvarchar", "System.String"));
				 
				meta.AddTypeMap("AccountId", new esTypeMap("nvarchar", "System.String"));
				 
				meta.AddTypeMap("Checked", new esTypeMap("boolean", "System.Boolean"));
				 
				meta.AddTypeMap("IsTargetAccount", new esTypeMap("boolean", "System.Boolean"));
				 
				meta.AddTypeMap("CreditLimit", new esTypeMap("numeric", "System.Decimal"));
				 
				meta.AddTypeMap("InterestCredit", new esTypeMap("numeric", "System.Decimal"));
				 
				meta.AddTypeMap("InterestOverdraft", new esTypeMap("numeric", "System.Decimal"));
				 
				meta.AddTypeMap("UpperBasicAmount", new esTypeMap("numeric", "System.Decimal"));
				 
				meta.AddTypeMap("LowerBasicAmount", new esTypeMap("numeric", "System.Decimal"));
				 
				meta.AddTypeMap("SuggestedMovementAmount", new esTypeMap("numeric", "System.Decimal"));
				
				
				
				meta.Source = "AccountParameter";
				meta.Destination = "AccountParameter";
				
				meta.spInsert = "proc_AccountParameterInsert";				
				meta.spUpdate = "proc_AccountParameterUpdate";		
				meta.spDelete = "proc_AccountParameterDelete";
				meta.spLoadAll = "proc_AccountParameterLoadAll";
				meta.spLoadByPrimaryKey = "proc_AccountParameterLoadByPrimaryKey";
				
								
				// Cached under the literal "SQLITE" so later calls skip the build.
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}
										
		#endregion

		/// <summary>
		/// Shared by both providers and filled during static initialization; Meta() returns it.
		/// </summary>
		static private AccountParameterMetadata meta;
		/// <summary>
		/// Maps each provider map name to its builder delegate; filled only by the two static
		/// registrations.
		/// </summary>
		static protected Dictionary<string, MapToMeta> mapDelegates;
	}
}
