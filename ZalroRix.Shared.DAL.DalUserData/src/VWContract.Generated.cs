/*
 * Maps the VWContract view onto an EntitySpaces data layer. A dynamic query class exposes the
 * view's ten columns as typed query items. A proxy stub and a collection proxy stub wrap entities
 * for XML and binary serialization. A metadata singleton describes the columns and their
 * per-provider type maps, and its static initializers create the singleton and register the
 * esDefault and SQLITE maps before any lookup. The proxy stub forwards each property to a wrapped
 * VWContract and, when built with dirtyColumnsOnly, hides columns missing from the entity's
 * modified list. The file ends with an abstract VWContractMandator entity whose typed properties,
 * string view and lazily created query all work through the EntitySpaces base.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

#region EntitySpaces Base Generated Includes
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
#endregion
namespace ZalroRix.Shared.DAL.DalUserData
{
	#region esVWContractQuery
	/// <summary>
	/// Typed query over VWContract whose column properties produce query items bound to this query
	/// instance.
	/// </summary>
	[Serializable]
	public abstract class esVWContractQuery : esDynamicQuery
	{
		/// <summary>
		/// Every query instance uses the one VWContractMetadata singleton, so column names and
		/// provider maps come from a single place.
		/// </summary>
		protected override IMetadata Meta
		{
			get
			{
				return VWContractMetadata.Meta();
			}
		}

		#region Columns

		/// <summary>
		/// Each column getter builds a new esQueryItem on every access, pairing the name from
		/// ColumnNames with an esSystemType. These types must stay in step with the ones declared
		/// in the metadata constructor.
		/// </summary>
		public esQueryItem ContractId
		{
			get { return new esQueryItem(this, VWContractMetadata.ColumnNames.ContractId, esSystemType.Int32); }
		}

		public esQueryItem ContractNo
		{
			get { return new esQueryItem(this, VWContractMetadata.ColumnNames.ContractNo, esSystemType.String); }
		}
		
		public esQueryItem BankConnectionTypeName
		{
			get { return new esQueryItem(this, VWContractMetadata.ColumnNames.BankConnectionTypeName, esSystemType.String); }
		}
		
		public esQueryItem AnzMand
		{
			get { return new esQueryItem(this, VWContractMetadata.ColumnNames.AnzMand, esSystemType.Int32); }
		}
		
		public esQueryItem AnzUser
		{
			get { return new esQueryItem(this, VWContractMetadata.ColumnNames.AnzUser, esSystemType.Int32); }
		}
		
		public esQueryItem Description
		{
			get { return new esQueryItem(this, VWContractMetadata.ColumnNames.Description, esSystemType.String); }
		}
		
		public esQueryItem ConfigInfo
		{
			get { return new esQueryItem(this, VWContractMetadata.ColumnNames.ConfigInfo, esSystemType.String); }
		}
		
		public esQueryItem ValnerelContractId
		{
			get { return new esQueryItem(this, VWContractMetadata.ColumnNames.ValnerelContractId, esSystemType.String); }
		}
		
		public esQueryItem ValnerelClearingNo
		{
			get { return new esQueryItem(this, VWContractMetadata.ColumnNames.ValnerelClearingNo, esSystemType.String); }
		}
		
		public esQueryItem ContractName
		{
			get { return new esQueryItem(this, VWContractMetadata.ColumnNames.ContractName, esSystemType.String); }
		}
		
		#endregion
		
	}
	#endregion

	#region VWContractProxyStub
	/// <summary>
	/// Serializable wrapper around one VWContract. The entity fields are excluded from
	/// serialization, so the public properties below carry the data: each reads through
	/// IncludeColumn and writes straight to the wrapped entity.
	/// </summary>
	[Serializable, System.Xml.Serialization.XmlType("VWContractProxyStub")]
	public class VWContractProxyStub
	{
		#region Protected Fields
		/// <summary>
		/// Public reference to the wrapped entity; every assignment in this class sets it together
		/// with theEntity, so the two refer to the same object.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		[NonSerialized]
		[CLSCompliant(false)]
		public VWContract entity;
		/// <summary>
		/// theEntity is set in the constructors, in the lazy Entity getter and in the Entity setter,
		/// so IncludeColumn and TheRowState read the current entity.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		[NonSerialized]
		[CLSCompliant(false)]
		protected esEntity theEntity = null;
		/// <summary>
		/// When true, getters return values only for columns listed in the entity's
		/// ModifiedColumns, so the stub exposes just the changed fields.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		[NonSerialized]
		protected bool dirtyColumnsOnly = false;
		#endregion

		#region Constructors
		/// <summary>
		/// Creates a fresh VWContract so the stub can be filled through its properties straight
		/// away.
		/// </summary>
		public VWContractProxyStub()
		{
			this.theEntity = this.entity = new VWContract();
		}

		/// <summary>
		/// Wraps an existing entity and exposes every column unless the entity is deleted. A null
		/// obj leaves both fields null until the Entity getter creates an entity.
		/// </summary>
		public VWContractProxyStub(VWContract obj)
		{
			this.theEntity = this.entity = obj;
		}

		public VWContractProxyStub(VWContract obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		#endregion

		#region Implicit Conversion Operators
		/// <summary>
		/// Lets a stub be used where a VWContract is expected. Going through Entity means a stub
		/// whose entity field is null yields a new empty entity rather than null.
		/// </summary>
		public static implicit operator VWContract(VWContractProxyStub entity)
		{
			return entity.Entity;
		}

		public Type GetEntityType()
		{
			return typeof(VWContract);
		}

		#endregion

		#region Stub Members

		#region ContractId
		/// <summary>
		/// An excluded column reads as null. Setting always writes to the entity, whatever
		/// IncludeColumn would say.
		/// </summary>
		public Nullable<System.Int32> ContractId
		{
			get
			{
				if(IncludeColumn(VWContractMetadata.ColumnNames.ContractId))
					return this.Entity.ContractId;
				else
					return default(Nullable<System.Int32>);
			}
			set
			{
				this.Entity.ContractId = value;
			}
		}
		#endregion
		
		#region ContractNo
		/// <summary>
		/// The string columns follow the same pattern and return null when IncludeColumn excludes
		/// them.
		/// </summary>
		public System.String ContractNo
		{
			get
			{
				if(IncludeColumn(VWContractMetadata.ColumnNames.ContractNo))
					return this.Entity.ContractNo;
				else
					return null;
			}
			set
			{
				this.Entity.ContractNo = value;
			}
		}
		#endregion
		
		#region BankConnectionTypeName
		public System.String BankConnectionTypeName
		{
			get
			{
				if(IncludeColumn(VWContractMetadata.ColumnNames.BankConnectionTypeName))
					return this.Entity.BankConnectionTypeName;
				else
					return null;
			}
			set
			{
				this.Entity.BankConnectionTypeName = value;
			}
		}
		#endregion
		
		#region AnzMand
		public Nullable<System.Int32> AnzMand
		{
			get
			{
				if(IncludeColumn(VWContractMetadata.ColumnNames.AnzMand))
					return this.Entity.AnzMand;
				else
					return default(Nullable<System.Int32>);
			}
			set
			{
				this.Entity.AnzMand = value;
			}
		}
		#endregion
		
		#region AnzUser
		public Nullable<System.Int32> AnzUser
		{
			get
			{
				if(IncludeColumn(VWContractMetadata.ColumnNames.AnzUser))
					return this.Entity.AnzUser;
				else
					return default(Nullable<System.Int32>);
			}
			set
			{
				this.Entity.AnzUser = value;
			}
		}
		#endregion
		
		#region Description
		public System.String Description
		{
			get
			{
				if(IncludeColumn(VWContractMetadata.ColumnNames.Description))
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
		
		#region ConfigInfo
		public System.String ConfigInfo
		{
			get
			{
				if(IncludeColumn(VWContractMetadata.ColumnNames.ConfigInfo))
					return this.Entity.ConfigInfo;
				else
					return null;
			}
			set
			{
				this.Entity.ConfigInfo = value;
			}
		}
		#endregion
		
		#region ValnerelContractId
		public System.String ValnerelContractId
		{
			get
			{
				if(IncludeColumn(VWContractMetadata.ColumnNames.ValnerelContractId))
					return this.Entity.ValnerelContractId;
				else
					return null;
			}
			set
			{
				this.Entity.ValnerelContractId = value;
			}
		}
		#endregion
		
		#region ValnerelClearingNo
		public System.String ValnerelClearingNo
		{
			get
			{
				if(IncludeColumn(VWContractMetadata.ColumnNames.ValnerelClearingNo))
					return this.Entity.ValnerelClearingNo;
				else
					return null;
			}
			set
			{
				this.Entity.ValnerelClearingNo = value;
			}
		}
		#endregion
		
		#region ContractName
		public System.String ContractName
		{
			get
			{
				if(IncludeColumn(VWContractMetadata.ColumnNames.ContractName))
					return this.Entity.ContractName;
				else
					return null;
			}
			set
			{
				this.Entity.ContractName = value;
			}
		}
		#endregion

		#region esRowState
		/// <summary>
		/// Carries the entity's row state as text, so a receiver can restore whether the row was
		/// added, modified or deleted; the mapping lives in TheRowState.
		/// </summary>
		public string esRowState
		{
			get { return TheRowState; }
			set { TheRowState = value; }
		}
		#endregion
		
		#endregion

		#region Private PscStubs

		/// <summary>
		/// The setter appends to the entity's existing list instead of replacing it, so assigning
		/// twice accumulates names.
		/// </summary>
		private List<string> ModifiedColumns
		{
			get { return Entity.es.ModifiedColumns; }
			set { Entity.es.ModifiedColumns.AddRange(value); }
		}
		#endregion

		#region Protected
		/// <summary>
		/// Live view of the entity's extra columns. It is hidden from XML because XmlSerializer
		/// cannot handle dictionaries; _x_ExtraColumns carries the same data instead.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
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

		[System.Xml.Serialization.XmlArray("_x_ExtraColumns")]
		[System.Xml.Serialization.XmlArrayItem("_x_ExtraColumns", Type = typeof(DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns
		{
			// Copies each key/value pair into a DictionaryEntry array sized to the dictionary's
			// count; an empty dictionary gives an empty array, not null.
			get
			{
				Dictionary<string, object> extraCols = Entity.GetExtraColumns();
				DictionaryEntry[] array = new DictionaryEntry[extraCols.Count];
				int index = 0;
				foreach (KeyValuePair<string, object> de in extraCols)
				{
					DictionaryEntry e = new DictionaryEntry();
					e.Key = de.Key;
					e.Value = de.Value;
					array[index] = e;

					++index;
				}
				return array;
			}
			set
			{
				// Rebuilds a dictionary from the array and replaces the entity's extra columns
				// with it. A repeated key makes Dictionary.Add throw, and a key that is not a
				// string fails the cast.
				Dictionary<string, object> newCols = new Dictionary<string, object>();

				for (int i = 0; i < value.Length; i++)
				{
					newCols.Add((string)value[i].Key, value[i].Value);
				}

				Entity.SetExtraColumns(newCols);
			}
		}

		/// <summary>
		/// Creates an empty VWContract on first access when none is set, so callers never get null
		/// here. It updates theEntity at the same time, for IncludeColumn and TheRowState.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public VWContract Entity
		{
			get
			{
				if (this.entity == null)
					this.theEntity = this.entity = new VWContract();
				return this.entity;
			}
			set
			{
				this.theEntity = this.entity = value;
			}
		}

		/// <summary>
		/// Reads the current state as its enum name, for example Modified.
		/// </summary>
		protected string TheRowState
		{
			get
			{
				esDataRowState state = this.theEntity.es.RowState;
				return state.ToString();
			}
			set
			{

				// Each case first calls AcceptChanges to clear pending state and then applies the
				// target. Unchanged stops there, while Added and Modified set RowState directly.
				// Any other string matches no case and leaves the state as it was.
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
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = esDataRowState.Modified;
						break;
					case "Deleted":
						// Deleted is reached through MarkAsDeleted rather than by assigning
						// RowState, after the entity has first been accepted as unchanged.
						this.theEntity.AcceptChanges();
						this.theEntity.MarkAsDeleted();
						break;
				}
			}
		}

		/// <summary>
		/// Decides whether a getter exposes a column. With dirtyColumnsOnly, only names in
		/// ModifiedColumns pass, a null list passes nothing, and a deleted entity still shows its
		/// modified columns. Otherwise every column passes unless the entity is deleted. Example:
		/// with dirtyColumnsOnly and ModifiedColumns holding ContractNo, ContractNo returns its
		/// value and ContractId returns null.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;

			if (dirtyColumnsOnly)
			{
				if (theEntity.es.ModifiedColumns != null)
				{
					if (theEntity.es.ModifiedColumns.Contains(columnName))
					{
						include = true;
					}
				}
			}
			else if (!theEntity.es.IsDeleted)
			{
				include = true;
			}

			return include;
		}
		#endregion
	}
	#endregion

	#region VWContractCollectionProxyStub
	/// <summary>
	/// Serializable list of VWContractProxyStub built from an entity collection; it can be turned
	/// back into a VWContractCollection.
	/// </summary>
	[Serializable, System.Xml.Serialization.XmlType("VWContractCollectionProxyStub")]
	public class VWContractCollectionProxyStub
	{
		#region Private Fields

		/// <summary>
		/// Cached result of GetCollection. It is not serialized, so a deserialized stub rebuilds it
		/// from Collection on first request.
		/// </summary>
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private VWContractCollection _coll;

		#endregion

		#region Public Properties

		/// <summary>
		/// Public field that carries the serialized stubs: entities from the enumeration come
		/// first, then deleted ones.
		/// </summary>
		public List<VWContractProxyStub> Collection = new List<VWContractProxyStub>();

		#endregion

		#region Constructors
		protected VWContractCollectionProxyStub()
		{ }

		/// <summary>
		/// Includes every Unchanged, Added or Modified row plus deleted entities, all with full
		/// columns, by delegating to the three-argument constructor.
		/// </summary>
		public VWContractCollectionProxyStub(esEntityCollection<VWContract> coll):this(coll, false, false)
		{ }

		public VWContractCollectionProxyStub(esEntityCollection<VWContract> coll, bool dirtyRowsOnly):this(coll, dirtyRowsOnly, false)
		{ }

		#endregion

		#region Conversion Operators
		/// <summary>
		/// Conversion goes through GetCollection, so repeated conversions return the same cached
		/// collection.
		/// </summary>
		public static implicit operator VWContractCollection(VWContractCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}

		public Type GetEntityType()
		{
			return typeof(VWContract);
		}
		#endregion
		
		#region Public Methods

		/// <summary>
		/// Filters by row state: Unchanged rows are kept only when dirtyRowsOnly is false, Added
		/// and Modified rows always, and any other state met while enumerating is skipped. Deleted
		/// entities are appended afterwards whatever dirtyRowsOnly is. Example: rows A Unchanged
		/// and B Modified plus deleted C, with dirtyRowsOnly true, give B then C.
		/// </summary>
		public VWContractCollectionProxyStub(esEntityCollection<VWContract> coll, bool dirtyRowsOnly, 
			bool dirtyColumnsOnly)
		{
			foreach (VWContract entity in coll)
			{
				switch (entity.RowState)
				{
					case esDataRowState.Unchanged:
						if (!dirtyRowsOnly)
						{
							this.Collection.Add(new VWContractProxyStub(entity, dirtyColumnsOnly));
						}
						break;
					case esDataRowState.Added:
					case esDataRowState.Modified:
						this.Collection.Add(new VWContractProxyStub(entity, dirtyColumnsOnly));
						break;
				}
			}

			if (coll.es.DeletedEntities != null)
			{
				foreach (VWContract entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new VWContractProxyStub(entity, dirtyColumnsOnly));
				}
			}	
		}

		/// <summary>
		/// Builds the collection once by attaching each stub's entity. Stubs added to Collection
		/// after the first call do not show up in the cached result.
		/// </summary>
		public VWContractCollection GetCollection()
		{

			if (this._coll == null)
			{
				VWContractCollection coll = new VWContractCollection();

				foreach (VWContractProxyStub proxyStub in this.Collection)
				{
					coll.AttachEntity(proxyStub.Entity);
				}
				this._coll = coll;

			}

			return this._coll;
		}
		#endregion
	}
	#endregion

	#region VWContractMetadata

	/// <summary>
	/// Metadata for the VWContract view: column definitions in ordinal order plus provider-specific
	/// maps looked up by name.
	/// </summary>
	[Serializable]
	public class VWContractMetadata : esMetadata, IMetadata
	{
		#region Protected Fields


		/// <summary>
		/// Protected, so only the static registration creates the instance. Ordinals run from 0 to
		/// 9 in declaration order, and each esSystemType matches the one used by the query items
		/// above.
		/// </summary>
		protected VWContractMetadata()
		{
			this.m_columns = new esColumnMetadataCollection();

			esColumnMetadata c;

			// ContractId and BankConnectionTypeName are the two columns that do not set
			// IsNullable.
			c = new esColumnMetadata(VWContractMetadata.ColumnNames.ContractId, 0, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = VWContractMetadata.PropertyNames.ContractId;
			c.NumericPrecision = 10;
			this.m_columns.Add(c);

			c = new esColumnMetadata(VWContractMetadata.ColumnNames.ContractNo, 1, typeof(System.String), esSystemType.String);
			c.PropertyName = VWContractMetadata.PropertyNames.ContractNo;
			c.CharacterMaxLength = 100;
			c.IsNullable = true;
			this.m_columns.Add(c);
			c = new esColumnMetadata(VWContractMetadata.ColumnNames.BankConnectionTypeName, 2, typeof(System.String), esSystemType.String);
			c.PropertyName = VWContractMetadata.PropertyNames.BankConnectionTypeName;
			c.CharacterMaxLength = 50;
			this.m_columns.Add(c);
			c = new esColumnMetadata(VWContractMetadata.ColumnNames.AnzMand, 3, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = VWContractMetadata.PropertyNames.AnzMand;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			this.m_columns.Add(c);
			c = new esColumnMetadata(VWContractMetadata.ColumnNames.AnzUser, 4, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = VWContractMetadata.PropertyNames.AnzUser;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			this.m_columns.Add(c);
			c = new esColumnMetadata(VWContractMetadata.ColumnNames.Description, 5, typeof(System.String), esSystemType.String);
			c.PropertyName = VWContractMetadata.PropertyNames.Description;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			this.m_columns.Add(c);
			c = new esColumnMetadata(VWContractMetadata.ColumnNames.ConfigInfo, 6, typeof(System.String), esSystemType.String);
			c.PropertyName = VWContractMetadata.PropertyNames.ConfigInfo;
			c.CharacterMaxLength = 1073741823;
			c.IsNullable = true;
			this.m_columns.Add(c);
			c = new esColumnMetadata(VWContractMetadata.ColumnNames.ValnerelContractId, 7, typeof(System.String), esSystemType.String);
			c.PropertyName = VWContractMetadata.PropertyNames.ValnerelContractId;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			this.m_columns.Add(c);
			c = new esColumnMetadata(VWContractMetadata.ColumnNames.ValnerelClearingNo, 8, typeof(System.String), esSystemType.String);
			c.PropertyName = VWContractMetadata.PropertyNames.ValnerelClearingNo;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			this.m_columns.Add(c);
			c = new esColumnMetadata(VWContractMetadata.ColumnNames.ContractName, 9, typeof(System.String), esSystemType.String);
			c.PropertyName = VWContractMetadata.PropertyNames.ContractName;
			c.CharacterMaxLength = 100;
			c.IsNullable = true;
			this.m_columns.Add(c);
		}
		#endregion

		/// <summary>
		/// Returns the instance created during static initialization, where
		/// RegisterDelegateesDefault builds it if it is still null.
		/// </summary>
		static public VWContractMetadata Meta()
		{
			return meta;
		}

		public Guid DataID
		{
			get { return base.m_dataID; }
		}

		public bool MultiProviderMode
		{
			get { return true; }
		}

		public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}

		#region ColumnNames
		/// <summary>
		/// Used for data access, while PropertyNames is used for change notification. The two sets
		/// hold identical strings here, so a renamed column must be changed in both.
		/// </summary>
		public class ColumnNames
		{ 
            public const string ContractId = "ContractId";
            public const string ContractNo = "ContractNo";
            public const string BankConnectionTypeName = "BankConnectionTypeName";
            public const string AnzMand = "AnzMand";
            public const string AnzUser = "AnzUser";
            public const string Description = "Description";
            public const string ConfigInfo = "ConfigInfo";
            public const string ValnerelContractId = "ValnerelContractId";
            public const string ValnerelClearingNo = "ValnerelClearingNo";
            public const string ContractName = "ContractName";
		}
		#endregion	
	
		#region PropertyNames
		public class PropertyNames
		{ 
            public const string ContractId = "ContractId";
            public const string ContractNo = "ContractNo";
            public const string BankConnectionTypeName = "BankConnectionTypeName";
            public const string AnzMand = "AnzMand";
            public const string AnzUser = "AnzUser";
            public const string Description = "Description";
            public const string ConfigInfo = "ConfigInfo";
            public const string ValnerelContractId = "ValnerelContractId";
            public const string ValnerelClearingNo = "ValnerelClearingNo";
            public const string ContractName = "ContractName";
		}
		#endregion	

		/// <summary>
		/// Looks up the builder delegate for a map name such as esDefault or SQLITE and runs it.
		/// The dictionary indexer throws KeyNotFoundException for a name that was never registered,
		/// so the null branch only covers a registered null delegate.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}

        #region MAPPING

				#region esDefault
		/// <summary>
		/// Builds the default map once and caches it in m_providerMetadataMaps; later calls return
		/// the cached object. It maps each column to a database type, names VWContract as source
		/// and destination, and records the stored procedure names for insert, update, delete and
		/// the two loads.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!base.m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

				meta.AddTypeMap(VWContractMetadata.ColumnNames.ContractId, new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap(VWContractMetadata.ColumnNames.ContractNo, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(VWContractMetadata.ColumnNames.BankConnectionTypeName, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(VWContractMetadata.ColumnNames.AnzMand, new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap(VWContractMetadata.ColumnNames.AnzUser, new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap(VWContractMetadata.ColumnNames.Description, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(VWContractMetadata.ColumnNames.ConfigInfo, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(VWContractMetadata.ColumnNames.ValnerelContractId, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(VWContractMetadata.ColumnNames.ValnerelClearingNo, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(VWContractMetadata.ColumnNames.ContractName, new esTypeMap("nvarchar", "System.String"));			
				meta.Source = "VWContract";
				meta.Destination = "VWContract";
				
				meta.spInsert = "proc_VWContractInsert";				
				meta.spUpdate = "proc_VWContractUpdate";		
				meta.spDelete = "proc_VWContractDelete";
				meta.spLoadAll = "proc_VWContractLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWContractLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}
		#endregion		
		
				#region SQLITE
		/// <summary>
		/// Same structure as esDefault, but with integer as the database type for the Int32
		/// columns, cached under SQLITE.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!base.m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

				meta.AddTypeMap(VWContractMetadata.ColumnNames.ContractId, new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap(VWContractMetadata.ColumnNames.ContractNo, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(VWContractMetadata.ColumnNames.BankConnectionTypeName, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(VWContractMetadata.ColumnNames.AnzMand, new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap(VWContractMetadata.ColumnNames.AnzUser, new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap(VWContractMetadata.ColumnNames.Description, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(VWContractMetadata.ColumnNames.ConfigInfo, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(VWContractMetadata.ColumnNames.ValnerelContractId, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(VWContractMetadata.ColumnNames.ValnerelClearingNo, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(VWContractMetadata.ColumnNames.ContractName, new esTypeMap("nvarchar", "System.String"));			
				meta.Source = "VWContract";
				meta.Destination = "VWContract";
				
				meta.spInsert = "proc_VWContractInsert";				
				meta.spUpdate = "proc_VWContractUpdate";		
				meta.spDelete = "proc_VWContractDelete";
				meta.spLoadAll = "proc_VWContractLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWContractLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}
		#endregion
		
		/// <summary>
		/// Runs during static initialization under a lock on the type. It creates the dictionary
		/// and the singleton if they are missing, registers the esDefault builder, and calls it
		/// once so the map exists before first use. Dictionary.Add would throw if the same key were
		/// registered twice.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			lock (typeof(VWContractMetadata))
			{
				if(VWContractMetadata.mapDelegates == null)
				{
					VWContractMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (VWContractMetadata.meta == null)
				{
					VWContractMetadata.meta = new VWContractMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}		

		/// <summary>
		/// Same steps for SQLITE; the shared null checks let either registration run first without
		/// losing the other's work.
		/// </summary>
		static private int RegisterDelegateSQLITE()
		{
			lock (typeof(VWContractMetadata))
			{
				if(VWContractMetadata.mapDelegates == null)
				{
					VWContractMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (VWContractMetadata.meta == null)
				{
					VWContractMetadata.meta = new VWContractMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}
			return 0;
		}
		#endregion

		/// <summary>
		/// Static fields initialize in textual order: meta and mapDelegates start null, then the
		/// two int fields force both registrations. Their return value of 0 exists only to run the
		/// methods.
		/// </summary>
		static private VWContractMetadata meta;
		protected static Dictionary<string, MapToMeta> mapDelegates;
		static private int _esDefault = RegisterDelegateesDefault();
		static private int _SQLITE = RegisterDelegateSQLITE();
	}
	#endregion

	#region esVWContractMandator Entity

	/// <summary>
	/// Abstract entity for the VWContractMandator view. Its typed properties read and write the
	/// base row by column name and raise change notifications by property name.
	/// </summary>
	[Serializable]
	[System.Runtime.Serialization.DataContractAttribute]
	public abstract class esVWContractMandator : esEntity
	{
		public esVWContractMandator()
		{
		}
		
		/// <summary>
		/// Setters raise OnPropertyChanged only when the base SetSystemInt32 or SetSystemString
		/// call returns true.
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Int32> ContractId
		{
			get
			{
				return base.GetSystemInt32(VWContractMandatorMetadata.ColumnNames.ContractId);
			}
			
			set
			{
				if(base.SetSystemInt32(VWContractMandatorMetadata.ColumnNames.ContractId, value))
				{
					this.OnPropertyChanged(VWContractMandatorMetadata.PropertyNames.ContractId);
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
		public virtual System.String ContractNo
		{
			get
			{
				return base.GetSystemString(VWContractMandatorMetadata.ColumnNames.ContractNo);
			}
			
			set
			{
				if(base.SetSystemString(VWContractMandatorMetadata.ColumnNames.ContractNo, value))
				{
					this.OnPropertyChanged(VWContractMandatorMetadata.PropertyNames.ContractNo);
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
		public virtual System.String ValnerelContractId
		{
			get
			{
				return base.GetSystemString(VWContractMandatorMetadata.ColumnNames.ValnerelContractId);
			}
			
			set
			{
				if(base.SetSystemString(VWContractMandatorMetadata.ColumnNames.ValnerelContractId, value))
				{
					this.OnPropertyChanged(VWContractMandatorMetadata.PropertyNames.ValnerelContractId);
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Int32> MandatorId
		{
			get
			{
				return base.GetSystemInt32(VWContractMandatorMetadata.ColumnNames.MandatorId);
			}
			
			set
			{
				if(base.SetSystemInt32(VWContractMandatorMetadata.ColumnNames.MandatorId, value))
				{
					this.OnPropertyChanged(VWContractMandatorMetadata.PropertyNames.MandatorId);
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]		
		public virtual System.String Name
		{
			get
			{
				return base.GetSystemString(VWContractMandatorMetadata.ColumnNames.Name);
			}
			
			set
			{
				if(base.SetSystemString(VWContractMandatorMetadata.ColumnNames.Name, value))
				{
					this.OnPropertyChanged(VWContractMandatorMetadata.PropertyNames.Name);
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]		
		public virtual System.String ContractName
		{
			get
			{
				return base.GetSystemString(VWContractMandatorMetadata.ColumnNames.ContractName);
			}
			
			set
			{
				if(base.SetSystemString(VWContractMandatorMetadata.ColumnNames.ContractName, value))
				{
					this.OnPropertyChanged(VWContractMandatorMetadata.PropertyNames.ContractName);
				}
			}
		}
		
		/// <summary>
		/// Applies each key through SetProperty in turn, so an unknown name throws partway through
		/// and leaves the earlier keys already set.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		
		/// <summary>
		/// Dispatches by value type. Null and string values go through the str() view, which parses
		/// text into the typed column. A non-string value is only handled for the two Int32
		/// columns, is assigned only when it is an Int32, and raises OnPropertyChanged either way.
		/// A name that is not a property but is a column falls back to SetColumn; anything else
		/// throws.
		/// </summary>
		public override void SetProperty( string name, object value )
		{
			if (this.Meta.Columns.FindByPropertyName(name) != null) 
			{ 
				// Null lands in this branch too, and the string setters turn null or empty text
				// into a null column value.
				if (value == null || value is System.String )
				{
					// Use the strongly typed property
					switch (name)
					{
						case "ContractId": this.str().ContractId = (System.String)value; break;							
						case "ContractNo": this.str().ContractNo = (System.String)value; break;							
						case "ValnerelContractId": this.str().ValnerelContractId = (System.String)value; break;							
						case "MandatorId": this.str().MandatorId = (System.String)value; break;							
						case "Name": this.str().Name = (System.String)value; break;							
						case "ContractName": this.str().ContractName = (System.String)value; break;							
						default: break;
					}
				}
				else
				{
					// A non-string value for a string property matches no case here and is dropped
					// without an error.
					switch (name)
					{									
						case "ContractId":
							if (value == null || value is System.Int32)
								this.ContractId = (System.Nullable<System.Int32>)value;
							OnPropertyChanged("ContractId");
							break;
						case "MandatorId":
							if (value == null || value is System.Int32)
								this.MandatorId = (System.Nullable<System.Int32>)value;
							OnPropertyChanged("MandatorId");
							break;
						default: break;
					}
				}
			}
			else if(this.ContainsColumn(name))
			{
				this.SetColumn(name, value);
			}
			else
				throw new Exception("SetProperty Error: '" + name + "' not found");
		}

		
		/// <summary>
		/// Creates the string view on first call and reuses it afterwards. The field is
		/// NonSerialized, so after deserialization the view is rebuilt on the next call.
		/// </summary>
		public esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}
			
			return esstrings;
		}
		
		/// <summary>
		/// String view over the entity: getters return an empty string for null, and setters store
		/// null for null or empty input and otherwise convert the text.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esVWContractMandator entity)
			{
				this.entity = entity;
			}
				
			public System.String ContractId
			{
				get
				{
					System.Nullable<System.Int32> data = entity.ContractId;
					return data == null ? System.String.Empty : data.Value.ToString();
				}
				
				// Convert.ToInt32 throws FormatException for non-numeric text and
				// OverflowException outside the Int32 range. For example, 42 as text stores 42,
				// while empty text clears the column.
				set
				{
					if (string.IsNullOrEmpty(value))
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
					return data == null ? System.String.Empty : data.ToString();
				}
				
				set
				{
					if (string.IsNullOrEmpty(value))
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
					return data == null ? System.String.Empty : data.ToString();
				}
				
				set
				{
					if (string.IsNullOrEmpty(value))
						entity.ValnerelContractId = null;
					else
						entity.ValnerelContractId = Convert.ToString(value);
				}
			}
				
			public System.String MandatorId
			{
				get
				{
					System.Nullable<System.Int32> data = entity.MandatorId;
					return data == null ? System.String.Empty : data.Value.ToString();
				}
				
				set
				{
					if (string.IsNullOrEmpty(value))
						entity.MandatorId = null;
					else
						entity.MandatorId = Convert.ToInt32(value);
				}
			}
				
			public System.String Name
			{
				get
				{
					System.String data = entity.Name;
					return data == null ? System.String.Empty : data.ToString();
				}
				
				set
				{
					if (string.IsNullOrEmpty(value))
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
					return data == null ? System.String.Empty : data.ToString();
				}
				
				set
				{
					if (string.IsNullOrEmpty(value))
						entity.ContractName = null;
					else
						entity.ContractName = Convert.ToString(value);
				}
			}

			private esVWContractMandator entity;
		}
		[NonSerialized]
		private esStrings esstrings = null;
		
		/// <summary>
		/// Points the base class at the VWContractMandatorMetadata singleton, which SetProperty
		/// searches through FindByPropertyName.
		/// </summary>
		protected override IMetadata Meta
		{
			get
			{
				return VWContractMandatorMetadata.Meta();
			}
		}	
		
		/// <summary>
		/// Creates and wires a query on first access and reuses the same instance afterwards.
		/// </summary>
		public VWContractMandatorQuery Query	
		{
			get
			{
				if(this.query == null)
				{
					this.query = new VWContractMandatorQuery();
					this.InitQuery(query);
				}
				
				return this.query;
			}
		}
		
		/// <summary>
		/// Replaces any existing query with the caller's, wires it, then loads. The Query getter
		/// returns that same query because the field is now set.
		/// </summary>
		public bool Load(VWContractMandatorQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}		
		
		/// <summary>
		/// Sends load results to OnQueryLoaded and hands over the entity's connection only when the
		/// query has none, so a connection already set on the query is kept.
		/// </summary>
		protected void InitQuery(VWContractMandatorQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}
		

		/// <summary>
		/// Excluded from data-contract serialization; the Query getter creates a new one when
		/// needed.
		/// </summary>
		[System.Runtime.Serialization.IgnoreDataMember]
		private VWContractMandatorQuery query;
	}
	#endregion
}
