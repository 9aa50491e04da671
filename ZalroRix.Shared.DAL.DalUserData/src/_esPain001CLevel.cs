/*
 * Describes the Pain001CLevel table to EntitySpaces and wraps its entities for serialization.
 * Pain001CLevelMetadata builds one shared instance during static initialization. That instance
 * holds nine column descriptions and a cached provider map for each registered map name,
 * "esDefault" and "SQLITE". Pain001CLevelCollectionProxyStub turns an entity collection into a
 * list of Pain001CLevelProxyStub objects, chosen by row state, and rebuilds a collection from that
 * list on demand. Each proxy stub exposes the entity's columns as plain properties, optionally
 * blanking columns that are unchanged or belong to a deleted row. It also carries row state,
 * modified columns and extra columns as serializable values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

using ZalroRix.Shared.DAL;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.DAL.DalUserData
{
	#region Pain001CLevelMetadata
	
	/// <summary>
	/// Column layout and provider mappings for the Pain001CLevel table; the instance handed out by
	/// Meta is created inside the static registration methods below.
	/// </summary>
	[Serializable]
	public class Pain001CLevelMetadata : esMetadata, IMetadata
	{
		#region Protected Constructor

		protected Pain001CLevelMetadata()
        {
			// Each column gets a zero-based ordinal in declaration order, from 0 for
			// Pain001CLevelId to 8 for CdtrRefInf. IsNullable is set only on LclInstrm and
			// CdtrRefInf, so the other seven keep whatever default esColumnMetadata has.
			m_columns = new esColumnMetadataCollection();
            esColumnMetadata c;

			// Pain001CLevelId
			c = new esColumnMetadata("Pain001CLevelId", 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "Pain001CLevelId";
            // Pain001CLevelId is the one primary key column set here, and the proxy stub reads it
            // even for deleted rows.
            c.IsInPrimaryKey = true;
			m_columns.Add(c);
				
			// Pain001BLevelId
			c = new esColumnMetadata("Pain001BLevelId", 1, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "Pain001BLevelId";
			m_columns.Add(c);
				
			// PaymentId
			c = new esColumnMetadata("PaymentId", 2, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "PaymentId";
			m_columns.Add(c);
				
			// InstrId
			c = new esColumnMetadata("InstrId", 3, typeof(System.String), esSystemType.String);
			c.PropertyName = "InstrId";
			c.CharacterMaxLength = 50;
			m_columns.Add(c);
				
			// EndToEndId
			c = new esColumnMetadata("EndToEndId", 4, typeof(System.String), esSystemType.String);
			c.PropertyName = "EndToEndId";
			c.CharacterMaxLength = 50;
			m_columns.Add(c);
				
			// LclInstrm
			c = new esColumnMetadata("LclInstrm", 5, typeof(System.String), esSystemType.String);
			c.PropertyName = "LclInstrm";
			c.IsNullable = true;
			c.CharacterMaxLength = 50;
			m_columns.Add(c);
				
			// Currency
			c = new esColumnMetadata("Currency", 6, typeof(System.String), esSystemType.String);
			c.PropertyName = "Currency";
			c.CharacterMaxLength = 3;
			m_columns.Add(c);
				
			// Amount
			c = new esColumnMetadata("Amount", 7, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = "Amount";
			// Precision 18 with scale 2 leaves 16 digits before the decimal point, so the largest
			// value is 9999999999999999.99.
			c.NumericPrecision = 18;
			c.NumericScale = 2;
			m_columns.Add(c);
				
			// CdtrRefInf
			c = new esColumnMetadata("CdtrRefInf", 8, typeof(System.String), esSystemType.String);
			c.PropertyName = "CdtrRefInf";
			c.IsNullable = true;
			c.CharacterMaxLength = 50;
			m_columns.Add(c);
		}
		#endregion
	
		/// <summary>
		/// Reading the static meta field runs the static field initializers first, so the instance
		/// and both provider maps exist before it is returned.
		/// </summary>
		static public Pain001CLevelMetadata Meta()
		{
			return meta;
		}
		
		public Guid DataID { get { return base.m_dataID; } }
		public bool MultiProviderMode { get { return true; } }

        public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}
		
        #region ColumnNames
        /// <summary>
        /// Database column names for building queries; for this table they match PropertyNames
        /// string for string.
        /// </summary>
        public class ColumnNames
        {
            public const string Pain001CLevelId = "Pain001CLevelId";
            public const string Pain001BLevelId = "Pain001BLevelId";
            public const string PaymentId = "PaymentId";
            public const string InstrId = "InstrId";
            public const string EndToEndId = "EndToEndId";
            public const string LclInstrm = "LclInstrm";
            public const string Currency = "Currency";
            public const string Amount = "Amount";
            public const string CdtrRefInf = "CdtrRefInf";
        }
        #endregion	
		
        #region PropertyNames

        public class PropertyNames
        {
            public const string Pain001CLevelId = "Pain001CLevelId";
            public const string Pain001BLevelId = "Pain001BLevelId";
            public const string PaymentId = "PaymentId";
            public const string InstrId = "InstrId";
            public const string EndToEndId = "EndToEndId";
            public const string LclInstrm = "LclInstrm";
            public const string Currency = "Currency";
            public const string Amount = "Amount";
            public const string CdtrRefInf = "CdtrRefInf";
        }
        #endregion
		
		/// <summary>
		/// Looks up the delegate registered under mapName and calls it, so the result is the
		/// provider map built and cached by esDefault or SQLITE.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];
            
            if (mapMethod != null)
                return mapMethod(mapName);
            else
                return null;
		}

		#region MAP esDefault
	
		/// <summary>
		/// Called from the _esDefault static field initializer. The lock and the null checks let
		/// this method and RegisterDelegateSQLITE share one dictionary and one metadata instance,
		/// whichever of them runs first. Invoking the delegate right away builds and caches the
		/// default provider map. A second registration under the same name would make
		/// Dictionary.Add throw.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(Pain001CLevelMetadata))
			{
                if (Pain001CLevelMetadata.mapDelegates == null)
                {
                    Pain001CLevelMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }
				
                if (Pain001CLevelMetadata.meta == null)
                {
                    Pain001CLevelMetadata.meta = new Pain001CLevelMetadata();
                }
                
                MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}
		
		/// <summary>
		/// Builds the provider map on the first call and caches it in m_providerMetadataMaps; later
		/// calls return the cached object. The type maps use SQL Server style type names, so Guid
		/// columns map to uniqueidentifier and Amount maps to decimal.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if (!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
			
				meta.AddTypeMap("Pain001CLevelId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("Pain001BLevelId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("PaymentId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("InstrId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("EndToEndId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("LclInstrm", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Currency", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Amount", new esTypeMap("decimal", "System.Decimal"));
				meta.AddTypeMap("CdtrRefInf", new esTypeMap("nvarchar", "System.String"));			
				
				
				
				// Reads and writes both target the Pain001CLevel table.
				meta.Source = "Pain001CLevel";
				meta.Destination = "Pain001CLevel";
				
				meta.spInsert = "proc_Pain001CLevelInsert";
				meta.spUpdate = "proc_Pain001CLevelUpdate";		
				meta.spDelete = "proc_Pain001CLevelDelete";
				meta.spLoadAll = "proc_Pain001CLevelLoadAll";
				meta.spLoadByPrimaryKey = "proc_Pain001CLevelLoadByPrimaryKey";
				
				m_providerMetadataMaps["esDefault"] = meta;
			}

			return m_providerMetadataMaps["esDefault"];
		}
		#endregion
		
		#region MAP SQLITE
	
		static private int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(Pain001CLevelMetadata))
			{
                if (Pain001CLevelMetadata.mapDelegates == null)
                {
                    Pain001CLevelMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }
				
                if (Pain001CLevelMetadata.meta == null)
                {
                    Pain001CLevelMetadata.meta = new Pain001CLevelMetadata();
                }
                
                MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}
			return 0;
		}
		
		/// <summary>
		/// Uses the same caching scheme as esDefault. For SQLite the three Guid columns map to
		/// nvarchar with System.String, so identifiers are stored as text, and Amount maps to
		/// numeric.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if (!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
			
				meta.AddTypeMap("Pain001CLevelId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Pain001BLevelId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("PaymentId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("InstrId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("EndToEndId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("LclInstrm", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Currency", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Amount", new esTypeMap("numeric", "System.Decimal"));
				meta.AddTypeMap("CdtrRefInf", new esTypeMap("nvarchar", "System.String"));			
				
				
				
				meta.Source = "Pain001CLevel";
				meta.Destination = "Pain001CLevel";
				
				meta.spInsert = "proc_Pain001CLevelInsert";
				meta.spUpdate = "proc_Pain001CLevelUpdate";		
				meta.spDelete = "proc_Pain001CLevelDelete";
				meta.spLoadAll = "proc_Pain001CLevelLoadAll";
				meta.spLoadByPrimaryKey = "proc_Pain001CLevelLoadByPrimaryKey";
				
				m_providerMetadataMaps["SQLITE"] = meta;
			}

			return m_providerMetadataMaps["SQLITE"];
		}
		#endregion
		
		/// <summary>
		/// Static fields initialize in textual order. meta and mapDelegates start null, then
		/// _esDefault and _SQLITE run their registration methods, which fill both. The int fields
		/// exist so that registration happens during type initialization, and each holds 0.
		/// </summary>
		static private Pain001CLevelMetadata meta;
		static protected Dictionary<string, MapToMeta> mapDelegates;
		static private int _esDefault = RegisterDelegateesDefault();
		static private int _SQLITE = RegisterDelegateSQLITE();
	}
	#endregion
	
	
	
	/// <summary>
	/// Serializable carrier for a Pain001CLevel collection; the Collection list holds one proxy
	/// stub per selected entity and is what XML serialization writes.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType("Pain001CLevelCollectionProxyStub")]
	public class Pain001CLevelCollectionProxyStub
	{
        #region Constructors
		
		protected Pain001CLevelCollectionProxyStub()
        {
		}	
		
		/// <summary>
		/// Defaults to every live row plus the deleted ones, with all columns.
		/// </summary>
		public Pain001CLevelCollectionProxyStub(esEntityCollection<Pain001CLevel> coll)
			: this(coll, false)
		{
		}
		
		public Pain001CLevelCollectionProxyStub(esEntityCollection<Pain001CLevel> coll, bool dirtyRowsOnly)
			: this(coll, dirtyRowsOnly, false)
		{
		}
		#endregion
		
        #region Implicit type conversions to Pain001CLevelCollection

        /// <summary>
        /// Converts through GetCollection, so repeated conversions of the same stub return the same
        /// cached collection object.
        /// </summary>
        public static implicit operator Pain001CLevelCollection(Pain001CLevelCollectionProxyStub proxyStubCollection)
        {
            return proxyStubCollection.GetCollection();
        }

        #endregion

		#region GetEntityType Methods
		
		public Type GetEntityType()
		{
			return typeof(Pain001CLevel);
		}
		#endregion
	
		public List<Pain001CLevelProxyStub> Collection = new List<Pain001CLevelProxyStub>();
	
		/// <summary>
		/// Added and Modified rows are always copied, Unchanged rows only when dirtyRowsOnly is
		/// false, and any other row state is skipped in this loop. Deleted entities are appended
		/// afterwards from es.DeletedEntities. Example: one Added, one Unchanged and one deleted
		/// entity with dirtyRowsOnly true give two stubs, the Added one followed by the deleted
		/// one.
		/// </summary>
		public Pain001CLevelCollectionProxyStub(esEntityCollection<Pain001CLevel> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
            foreach (Pain001CLevel entity in coll)
            {
                switch (entity.RowState)
                {
                    case esDataRowState.Added:
                    case esDataRowState.Modified:
                        Collection.Add(new Pain001CLevelProxyStub(entity, dirtyColumnsOnly));
                        break;

                    case esDataRowState.Unchanged:
                        if (!dirtyRowsOnly)
                        {
                            Collection.Add(new Pain001CLevelProxyStub(entity, dirtyColumnsOnly));
                        }
                        break;
                }
            }
			
			//-----------------------------------------
			// Add the deleted rows
			//-----------------------------------------
			if(coll.es.DeletedEntities != null)
			{
				foreach(Pain001CLevel entity in coll.es.DeletedEntities)
				{
					Collection.Add(new Pain001CLevelProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}
		
		/// <summary>
		/// Not serialized, so after deserialization the collection is rebuilt from Collection on
		/// the first GetCollection call.
		/// </summary>
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private Pain001CLevelCollection _coll;
		
		/// <summary>
		/// Builds the collection once by attaching each stub's entity in list order, then returns
		/// the cached object. Stubs added to Collection after the first call do not appear in it.
		/// </summary>
		public Pain001CLevelCollection GetCollection()
		{
			if (_coll == null)
			{
				_coll = new Pain001CLevelCollection();
				foreach (Pain001CLevelProxyStub entity in Collection)
				{
					_coll.AttachEntity(entity.Entity);
				}
			}
			return _coll;
		}
	}
	
	/// <summary>
	/// Wraps one Pain001CLevel so serializers see plain properties. entity and theEntity are kept
	/// pointing at the same object by every constructor and by the Entity accessors.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType("Pain001CLevelProxyStub")]
	public class Pain001CLevelProxyStub
	{
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[CLSCompliant(false)]
		public Pain001CLevel entity;
		
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity;

		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		protected bool dirtyColumnsOnly;
	
		/// <summary>
		/// Creates an empty entity so a deserializer can fill it through the property setters.
		/// </summary>
		public Pain001CLevelProxyStub()
		{
			this.theEntity = this.entity = new Pain001CLevel();
		}
		
		public Pain001CLevelProxyStub(Pain001CLevel obj)
		{
			this.theEntity = this.entity = obj;
		}
		
		public Pain001CLevelProxyStub(Pain001CLevel obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
	
		#region implicit type conversion operator
		static public implicit operator Pain001CLevel(Pain001CLevelProxyStub entity)
		{
			return entity.Entity;
		}
		#endregion

		#region GetEntityType Methods
		
		public Type GetEntityType()
		{
			return typeof(Pain001CLevel);
		}
		#endregion
	
		/// <summary>
		/// The key is not filtered by IncludeColumn, so every stub carries it. For a deleted row
		/// the key comes from the original column value.
		/// </summary>
		public System.Nullable<System.Guid> Pain001CLevelId
		{
            get
            {
                if (this.Entity.es.IsDeleted)
                    return (System.Guid?)this.Entity.GetOriginalColumnValue("Pain001CLevelId");
                else
                    return this.Entity.Pain001CLevelId;
            }
            set
            {
                this.Entity.Pain001CLevelId = value;
            }
        }
			
		/// <summary>
		/// Like the other non-key getters, returns null when IncludeColumn excludes the column. For
		/// example, with dirtyColumnsOnly true and ModifiedColumns holding only Amount, this getter
		/// yields null while Amount yields the entity's value. Setters always write through to the
		/// entity.
		/// </summary>
		public System.Nullable<System.Guid> Pain001BLevelId
		{
            get
            {
                if (this.IncludeColumn("Pain001BLevelId"))
                    return this.Entity.Pain001BLevelId;
                else
                    return null;
            }
            set
            {
                this.Entity.Pain001BLevelId = value;
            }
        }
			
		public System.Nullable<System.Guid> PaymentId
		{
            get
            {
                if (this.IncludeColumn("PaymentId"))
                    return this.Entity.PaymentId;
                else
                    return null;
            }
            set
            {
                this.Entity.PaymentId = value;
            }
        }
			
		public System.String InstrId
		{
            get
            {
                if (this.IncludeColumn("InstrId"))
                    return this.Entity.InstrId;
                else
                    return null;
            }
            set
            {
                this.Entity.InstrId = value;
            }
        }
			
		public System.String EndToEndId
		{
            get
            {
                if (this.IncludeColumn("EndToEndId"))
                    return this.Entity.EndToEndId;
                else
                    return null;
            }
            set
            {
                this.Entity.EndToEndId = value;
            }
        }
			
		public System.String LclInstrm
		{
            get
            {
                if (this.IncludeColumn("LclInstrm"))
                    return this.Entity.LclInstrm;
                else
                    return null;
            }
            set
            {
                this.Entity.LclInstrm = value;
            }
        }
			
		public System.String Currency
		{
            get
            {
                if (this.IncludeColumn("Currency"))
                    return this.Entity.Currency;
                else
                    return null;
            }
            set
            {
                this.Entity.Currency = value;
            }
        }
			
		public System.Nullable<System.Decimal> Amount
		{
            get
            {
                if (this.IncludeColumn("Amount"))
                    return this.Entity.Amount;
                else
                    return null;
            }
            set
            {
                this.Entity.Amount = value;
            }
        }
			
		public System.String CdtrRefInf
		{
            get
            {
                if (this.IncludeColumn("CdtrRefInf"))
                    return this.Entity.CdtrRefInf;
                else
                    return null;
            }
            set
            {
                this.Entity.CdtrRefInf = value;
            }
        }
	
        /// <summary>
        /// Serialized as text; the setter rewrites the entity's row state through TheRowState.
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

		#region Private Methods
		
		/// <summary>
		/// The setter appends to the entity's list rather than replacing it.
		/// </summary>
		public List<string> ModifiedColumns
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
		
		/// <summary>
		/// Excluded from XML. _x_ExtraColumns carries the same data as an array, since
		/// XmlSerializer cannot serialize a Dictionary.
		/// </summary>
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
        /// Used to support proxy stub
        /// </summary>
		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns",  Type=typeof(DictionaryEntry))]		
		public DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				// Copies each extra column into a DictionaryEntry, filling the array in the
				// dictionary's enumeration order.
				Dictionary<string, object> extraColumns = this.Entity.GetExtraColumns();
				DictionaryEntry[] de = new DictionaryEntry[extraColumns.Count];
				int i = 0;
				foreach(KeyValuePair<string, object> kvp in extraColumns)
				{
					DictionaryEntry entry = new DictionaryEntry();
					entry.Key = kvp.Key;
					entry.Value = kvp.Value;
					de[i] = entry;
					i += 1;
				}
				return de;
			}
			set
			{
				// Rebuilds a dictionary from the array and replaces the entity's extra columns.
				// Each Key must be a string, and a repeated key makes Dictionary.Add throw; an
				// empty array gives an empty dictionary.
				Dictionary<string, object> extraColumns = new Dictionary<string, object>();

				for (int i = 0; i < value.Length; i++)
				{
					extraColumns.Add((string)value[i].Key, value[i].Value);
				}

				this.Entity.SetExtraColumns(extraColumns);
			}
		}
		
        [XmlIgnore]
        public Pain001CLevel Entity
        {
            get
            {
                // Creates a fresh entity when none is set, so property access on a stub never
                // meets a null entity.
                if (this.entity == null)
                {
                    theEntity = this.entity = new Pain001CLevel();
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
		/// Reads and writes theEntity directly rather than going through Entity.
		/// </summary>
		protected string TheRowState
		{
            get
            {
				// Unchanged, Added, Modified, Deleted
                return theEntity.es.RowState.ToString();
            }
            set
            {
                // Each case first resets the entity with AcceptChanges and then applies the
                // requested state; any other text leaves the entity as it is. For Modified, the
                // modified column list is copied beforehand and appended back afterwards, so
                // columns marked before the call stay marked. For Deleted, MarkAsDeleted runs on
                // the accepted entity.
                switch (value)
                {
                    case "Unchanged":
						theEntity.AcceptChanges();
						break;
						
                    case "Added":
						theEntity.AcceptChanges();
						theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
						break;
						
                    case "Modified":
						List<string> modified = new List<string>(theEntity.es.ModifiedColumns);
						theEntity.AcceptChanges();
						theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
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
		/// With dirtyColumnsOnly set, a column is included only if ModifiedColumns lists it,
		/// whether or not the row is deleted, and a null list counts as nothing modified. Otherwise
		/// every column is included unless the row is deleted.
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
			else if (!theEntity.es.IsDeleted)
			{
				include = true;
			}
			
			return include;
		}
		#endregion
	}
}
