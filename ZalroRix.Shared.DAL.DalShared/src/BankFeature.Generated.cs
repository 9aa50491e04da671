/*
 * Describes the BankFeature table to the EntitySpaces framework and wraps a BankFeature entity for
 * XML transport. BankFeatureMetadata builds its column list in the constructor and, during type
 * initialization, registers two named provider maps, "esDefault" and "SQLITE". Each map builds its
 * type map and stored-procedure names on its first call and caches them. BankFeatureProxyStub
 * points two fields at the same entity and exposes its columns as nullable properties, which
 * return null for columns that IncludeColumn leaves out. It also carries the row state, the
 * modified column names and the extra columns as strings and arrays that XmlSerializer can write
 * and read back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	public class BankFeatureMetadata : esMetadata, IMetadata
	{
		#region class ColumnNames
		/// <summary>
		/// Database column names. They match PropertyNames except for Dta and Ezag, whose columns
		/// are "DTA" and "EZAG". The column metadata and GetOriginalColumnValue use these names.
		/// </summary>
		public class ColumnNames
		{
			public const string BankFeatureId = "BankFeatureId";
			public const string VALNERELClearingNo = "VALNERELClearingNo";
			public const string IBANConverterDebit = "IBANConverterDebit";
			public const string IBANConverterCredit = "IBANConverterCredit";
			public const string Dta = "DTA";
			public const string Ezag = "EZAG";
			public const string Pain001 = "Pain001";
			public const string Pain002 = "Pain002";
			public const string Pain007 = "Pain007";
			public const string Pain008 = "Pain008";
			public const string Camt052 = "Camt052";
			public const string Camt053 = "Camt053";
			public const string Camt054 = "Camt054";
			public const string SendOnlyIso = "SendOnlyIso";
			public const string ExportOnlyIso = "ExportOnlyIso";
			public const string SetIsoAsDefault = "SetIsoAsDefault";
		}
		#endregion
		
		#region class PropertyNames
		/// <summary>
		/// Entity property names. The constructor assigns them to each column's PropertyName, and
		/// most proxy getters pass them to IncludeColumn to match entries in ModifiedColumns.
		/// </summary>
		public class PropertyNames
		{
			public const string BankFeatureId = "BankFeatureId";
			public const string VALNERELClearingNo = "VALNERELClearingNo";
			public const string IBANConverterDebit = "IBANConverterDebit";
			public const string IBANConverterCredit = "IBANConverterCredit";
			public const string Dta = "Dta";
			public const string Ezag = "Ezag";
			public const string Pain001 = "Pain001";
			public const string Pain002 = "Pain002";
			public const string Pain007 = "Pain007";
			public const string Pain008 = "Pain008";
			public const string Camt052 = "Camt052";
			public const string Camt053 = "Camt053";
			public const string Camt054 = "Camt054";
			public const string SendOnlyIso = "SendOnlyIso";
			public const string ExportOnlyIso = "ExportOnlyIso";
			public const string SetIsoAsDefault = "SetIsoAsDefault";
		}
		#endregion

		public Guid DataID { get { return base.m_dataID; } }
		public bool MultiProviderMode { get { return true; } }
		
		public esColumnMetadataCollection Columns
		{
			get { return base.m_columns; }
		}
		
		#region Reflection Metadata
		/// <summary>
		/// Looks up the delegate stored under mapName and runs it, which returns the cached map for
		/// that provider. This class registers only "esDefault" and "SQLITE".
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];
			
			if (mapMethod != null)
			{
				return mapMethod(mapName);
			}
			else
			{
				return null;
			}
		}
		
		/// <summary>
		/// Called from the _esDefault initializer. Whichever registration runs first must create
		/// the shared dictionary and the metadata instance, so both are created here if absent. It
		/// then registers esDefault and calls it, so the map is built and cached during type
		/// initialization rather than on the first GetProviderMetadata call.
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(BankFeatureMetadata))
			{
				if(BankFeatureMetadata.mapDelegates == null)
				{
					BankFeatureMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (BankFeatureMetadata.meta == null)
				{
					BankFeatureMetadata.meta = new BankFeatureMetadata();
				}

                // The delegate is bound to the shared meta instance, so the cached map lives in
                // that instance's m_providerMetadataMaps whichever object calls
                // GetProviderMetadata.
                MapToMeta mapMethod = new MapToMeta(meta.esDefault);
                // Dictionary.Add throws ArgumentException if the key is already present, so this
                // registration can run only once per type.
                mapDelegates.Add("esDefault", mapMethod);
                mapMethod("esDefault");
            }
			return 0;
		}		

		/// <summary>
		/// Pairs each property name with a database type (uniqueidentifier, nvarchar, bit) and its
		/// .NET type, and records the table and procedure names. After the first build, the
		/// ContainsKey check returns the cached entry, which is always stored and read under
		/// "esDefault".
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
				meta.AddTypeMap("BankFeatureId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("VALNERELClearingNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("IBANConverterDebit", new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("IBANConverterCredit", new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("Dta", new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("Ezag", new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("Pain001", new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("Pain002", new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("Pain007", new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("Pain008", new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("Camt052", new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("Camt053", new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("Camt054", new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("SendOnlyIso", new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("ExportOnlyIso", new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("SetIsoAsDefault", new esTypeMap("bit", "System.Boolean"));			
				
				
				// Both reads and writes target the BankFeature table. The five procedure names are
				// the ones used when the entity is accessed through stored procedures.
				meta.Source = "BankFeature";
				meta.Destination = "BankFeature";
				
				meta.spInsert = "proc_BankFeatureInsert";				
				meta.spUpdate = "proc_BankFeatureUpdate";		
				meta.spDelete = "proc_BankFeatureDelete";
				meta.spLoadAll = "proc_BankFeatureLoadAll";
				meta.spLoadByPrimaryKey = "proc_BankFeatureLoadByPrimaryKey";
				
				m_providerMetadataMaps["esDefault"] = meta;
			}

			return m_providerMetadataMaps["esDefault"];
		}
		
		/// <summary>
		/// Follows the same pattern as RegisterDelegateesDefault and is called from the _SQLITE
		/// initializer. Because that initializer runs after _esDefault, the dictionary and meta
		/// instance already exist, so only the "SQLITE" entry is added.
		/// </summary>
		private static int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(BankFeatureMetadata))
			{
				if(BankFeatureMetadata.mapDelegates == null)
				{
					BankFeatureMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (BankFeatureMetadata.meta == null)
				{
					BankFeatureMetadata.meta = new BankFeatureMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
                mapDelegates.Add("SQLITE", mapMethod);
                mapMethod("SQLITE");
			}
			return 0;
		}
	
		/// <summary>
		/// SQLite type map for all sixteen columns.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
					// Unlike the default map, SQLite stores the key as nvarchar text mapped to
					// System.String, while the column metadata still types it as Guid. The flag
					// columns use boolean instead of bit.
					meta.AddTypeMap("BankFeatureId", new esTypeMap("nvarchar", "System.String"));
					meta.AddTypeMap("VALNERELClearingNo", new esTypeMap("nvarchar", "System.String"));
					meta.AddTypeMap("IBANConverterDebit", new esTypeMap("boolean", "System.Boolean"));
					meta.AddTypeMap("IBANConverterCredit", new esTypeMap("boolean", "System.Boolean"));
					meta.AddTypeMap("Dta", new esTypeMap("boolean", "System.Boolean"));
					meta.AddTypeMap("Ezag", new esTypeMap("boolean", "System.Boolean"));
					meta.AddTypeMap("Pain001", new esTypeMap("boolean", "System.Boolean"));
					meta.AddTypeMap("Pain002", new esTypeMap("boolean", "System.Boolean"));
					meta.AddTypeMap("Pain007", new esTypeMap("boolean", "System.Boolean"));
					meta.AddTypeMap("Pain008", new esTypeMap("boolean", "System.Boolean"));
					meta.AddTypeMap("Camt052", new esTypeMap("boolean", "System.Boolean"));
					meta.AddTypeMap("Camt053", new esTypeMap("boolean", "System.Boolean"));
					meta.AddTypeMap("Camt054", new esTypeMap("boolean", "System.Boolean"));			
					meta.AddTypeMap("SendOnlyIso", new esTypeMap("boolean", "System.Boolean"));
					meta.AddTypeMap("ExportOnlyIso", new esTypeMap("boolean", "System.Boolean"));
					meta.AddTypeMap("SetIsoAsDefault", new esTypeMap("boolean", "System.Boolean"));
				
				
				
				meta.Source = "BankFeature";
				meta.Destination = "BankFeature";
				
				meta.spInsert = "proc_BankFeatureInsert";				
				meta.spUpdate = "proc_BankFeatureUpdate";		
				meta.spDelete = "proc_BankFeatureDelete";
				meta.spLoadAll = "proc_BankFeatureLoadAll";
				meta.spLoadByPrimaryKey = "proc_BankFeatureLoadByPrimaryKey";
				
				m_providerMetadataMaps["SQLITE"] = meta;
			}

			return m_providerMetadataMaps["SQLITE"];
		}	

		
		/// <summary>
		/// Assigning these fields is what runs the two registrations. Static initializers run in
		/// textual order during type initialization, so esDefault is registered before SQLITE; each
		/// field just holds the returned 0.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
		static private int _SQLITE = RegisterDelegateSQLITE();

		#endregion		
		
		/// <summary>
		/// Reading the static field triggers type initialization first, so both provider maps are
		/// registered by the time the instance is returned.
		/// </summary>
		static public BankFeatureMetadata Meta()
		{
			return meta;
		}	
		
		

		#region Constructors

		/// <summary>
		/// Column order sets each column's ordinal, from 0 to 15. All sixteen columns, including
		/// the three ISO columns, are added here.
		/// </summary>
		protected BankFeatureMetadata()
		{
			// Each column's index in m_columns must equal its ordinal, because the lines after
			// each Add set properties through m_columns[i].
			this.m_columns = new esColumnMetadataCollection();
			this.m_columns.Add(new esColumnMetadata(BankFeatureMetadata.ColumnNames.BankFeatureId, 0, typeof(System.Guid), esSystemType.Guid));
			this.m_columns[0].PropertyName = BankFeatureMetadata.PropertyNames.BankFeatureId;			
			// BankFeatureId is the only column marked as part of the primary key.
			this.m_columns[0].IsInPrimaryKey = true;
			this.m_columns.Add(new esColumnMetadata(BankFeatureMetadata.ColumnNames.VALNERELClearingNo, 1, typeof(string), esSystemType.String));
			this.m_columns[1].PropertyName = BankFeatureMetadata.PropertyNames.VALNERELClearingNo;
			// The type maps only say nvarchar, so this is the one place the 50-character limit is
			// recorded.
			this.m_columns[1].CharacterMaxLength = 50;			
			this.m_columns.Add(new esColumnMetadata(BankFeatureMetadata.ColumnNames.IBANConverterDebit, 2, typeof(bool), esSystemType.Boolean));
			this.m_columns[2].PropertyName = BankFeatureMetadata.PropertyNames.IBANConverterDebit;			
			this.m_columns.Add(new esColumnMetadata(BankFeatureMetadata.ColumnNames.IBANConverterCredit, 3, typeof(bool), esSystemType.Boolean));
			this.m_columns[3].PropertyName = BankFeatureMetadata.PropertyNames.IBANConverterCredit;			
			this.m_columns.Add(new esColumnMetadata(BankFeatureMetadata.ColumnNames.Dta, 4, typeof(bool), esSystemType.Boolean));
			this.m_columns[4].PropertyName = BankFeatureMetadata.PropertyNames.Dta;
			// Dta and Ezag are the only columns marked nullable in this constructor.
			this.m_columns[4].IsNullable = true;			
			this.m_columns.Add(new esColumnMetadata(BankFeatureMetadata.ColumnNames.Ezag, 5, typeof(bool), esSystemType.Boolean));
			this.m_columns[5].PropertyName = BankFeatureMetadata.PropertyNames.Ezag;
			this.m_columns[5].IsNullable = true;			
			this.m_columns.Add(new esColumnMetadata(BankFeatureMetadata.ColumnNames.Pain001, 6, typeof(bool), esSystemType.Boolean));
			this.m_columns[6].PropertyName = BankFeatureMetadata.PropertyNames.Pain001;			
			this.m_columns.Add(new esColumnMetadata(BankFeatureMetadata.ColumnNames.Pain002, 7, typeof(bool), esSystemType.Boolean));
			this.m_columns[7].PropertyName = BankFeatureMetadata.PropertyNames.Pain002;			
			this.m_columns.Add(new esColumnMetadata(BankFeatureMetadata.ColumnNames.Pain007, 8, typeof(bool), esSystemType.Boolean));
			this.m_columns[8].PropertyName = BankFeatureMetadata.PropertyNames.Pain007;			
			this.m_columns.Add(new esColumnMetadata(BankFeatureMetadata.ColumnNames.Pain008, 9, typeof(bool), esSystemType.Boolean));
			this.m_columns[9].PropertyName = BankFeatureMetadata.PropertyNames.Pain008;			
			this.m_columns.Add(new esColumnMetadata(BankFeatureMetadata.ColumnNames.Camt052, 10, typeof(bool), esSystemType.Boolean));
			this.m_columns[10].PropertyName = BankFeatureMetadata.PropertyNames.Camt052;			
			this.m_columns.Add(new esColumnMetadata(BankFeatureMetadata.ColumnNames.Camt053, 11, typeof(bool), esSystemType.Boolean));
			this.m_columns[11].PropertyName = BankFeatureMetadata.PropertyNames.Camt053;			
			this.m_columns.Add(new esColumnMetadata(BankFeatureMetadata.ColumnNames.Camt054, 12, typeof(bool), esSystemType.Boolean));
			this.m_columns[12].PropertyName = BankFeatureMetadata.PropertyNames.Camt054;			
			this.m_columns.Add(new esColumnMetadata(BankFeatureMetadata.ColumnNames.SendOnlyIso, 13, typeof(bool), esSystemType.Boolean));
			this.m_columns[13].PropertyName = BankFeatureMetadata.PropertyNames.SendOnlyIso;
			this.m_columns.Add(new esColumnMetadata(BankFeatureMetadata.ColumnNames.ExportOnlyIso, 14, typeof(bool), esSystemType.Boolean));
			this.m_columns[14].PropertyName = BankFeatureMetadata.PropertyNames.ExportOnlyIso;
			this.m_columns.Add(new esColumnMetadata(BankFeatureMetadata.ColumnNames.SetIsoAsDefault, 15, typeof(bool), esSystemType.Boolean));
			this.m_columns[15].PropertyName = BankFeatureMetadata.PropertyNames.SetIsoAsDefault;
		}		
		
		#endregion
	
		#region Private Fields
		
		/// <summary>
		/// The single instance created during registration. Meta() returns it, and it is the target
		/// of both map delegates.
		/// </summary>
		private static BankFeatureMetadata meta;
        /// <summary>
        /// Maps each provider name to its builder delegate. It is shared by the type and filled
        /// during type initialization under the lock on the type object.
        /// </summary>
        protected static Dictionary<string, MapToMeta> mapDelegates;

		#endregion
	}

    /// <summary>
    /// Its entity fields are marked NonSerialized and XmlIgnore, so XmlSerializer carries the data
    /// through the public properties, whose setters write straight into the wrapped entity.
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "BankFeatureProxyStub")]
    public class BankFeatureProxyStub
    {
		#region Constructors

		public BankFeatureProxyStub()
		{
			// Creates an empty BankFeature so the property setters have a target when a
			// deserializer builds the stub through this constructor.
			this.theEntity = this.entity = new BankFeature();
		}
		
		public BankFeatureProxyStub(BankFeature obj)
		{
            this.theEntity = this.entity = obj;
		}
		
		/// <summary>
		/// With dirtyColumnsOnly true, getters return values only for columns named in the entity's
		/// ModifiedColumns.
		/// </summary>
		public BankFeatureProxyStub(BankFeature obj, bool dirtyColumnsOnly)
		{
            this.theEntity = this.entity = obj;
            this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		
        /// <summary>
        /// Unwraps through Entity, so a stub whose entity is null yields a new empty BankFeature. A
        /// null stub throws NullReferenceException.
        /// </summary>
        public static implicit operator BankFeature(BankFeatureProxyStub entity)
        {
            return entity.Entity;
        }

		#endregion

        public Type GetEntityType()
        {
            return typeof(BankFeature);
        }

        /// <summary>
        /// The key ignores IncludeColumn, so it is present whatever dirtyColumnsOnly says. For
        /// deleted rows it is read from the original column values.
        /// </summary>
        public Guid? BankFeatureId
        {
            get
            {
                if (Entity.es.IsDeleted)
                    return (Guid?)Entity.GetOriginalColumnValue(BankFeatureMetadata.ColumnNames.BankFeatureId);
                else
                    return Entity.BankFeatureId;
            }
            set
            {
                Entity.BankFeatureId = value;
            }
        }        
        public string VALNERELClearingNo
        {
            get
            {
                // Every gated getter follows this pattern: it returns the entity value when
                // IncludeColumn accepts the name and null otherwise. A null can therefore mean an
                // excluded column or a stored null.
                if (IncludeColumn(BankFeatureMetadata.PropertyNames.VALNERELClearingNo))
                    return this.Entity.VALNERELClearingNo;
                else
                   return null;
            }

            set
            {      
                // Setters are not gated and always write to the entity, whatever dirtyColumnsOnly
                // or the row state is.
                this.Entity.VALNERELClearingNo = value;
            }
        }
        public bool? IBANConverterDebit
        {
            get
            {
                if (IncludeColumn(BankFeatureMetadata.PropertyNames.IBANConverterDebit))
                    return this.Entity.IBANConverterDebit;
                else
                   return null;
            }

            set
            {      
                this.Entity.IBANConverterDebit = value;
            }
        }
        public bool? IBANConverterCredit
        {
            get
            {
                if (IncludeColumn(BankFeatureMetadata.PropertyNames.IBANConverterCredit))
                    return this.Entity.IBANConverterCredit;
                else
                   return null;
            }

            set
            {      
                this.Entity.IBANConverterCredit = value;
            }
        }
        public bool? Dta
        {
            get
            {
                if (IncludeColumn(BankFeatureMetadata.ColumnNames.Dta))
                    return this.Entity.Dta;
                else
                   return null;
            }

            set
            {      
                this.Entity.Dta = value;
            }
        }
        public bool? Ezag
        {
            get
            {
                if (IncludeColumn(BankFeatureMetadata.ColumnNames.Ezag))
                    return this.Entity.Ezag;
                else
                   return null;
            }

            set
            {      
                this.Entity.Ezag = value;
            }
        }
        public bool? Pain001
        {
            get
            {
                if (IncludeColumn(BankFeatureMetadata.PropertyNames.Pain001))
                    return this.Entity.Pain001;
                else
                   return null;
            }

            set
            {      
                this.Entity.Pain001 = value;
            }
        }
        public bool? Pain002
        {
            get
            {
                if (IncludeColumn(BankFeatureMetadata.PropertyNames.Pain002))
                    return this.Entity.Pain002;
                else
                   return null;
            }

            set
            {      
                this.Entity.Pain002 = value;
            }
        }
        public bool? Pain007
        {
            get
            {
                if (IncludeColumn(BankFeatureMetadata.PropertyNames.Pain007))
                    return this.Entity.Pain007;
                else
                   return null;
            }

            set
            {      
                this.Entity.Pain007 = value;
            }
        }
        public bool? Pain008
        {
            get
            {
                if (IncludeColumn(BankFeatureMetadata.PropertyNames.Pain008))
                    return this.Entity.Pain008;
                else
                   return null;
            }

            set
            {      
                this.Entity.Pain008 = value;
            }
        }
        public bool? Camt052
        {
            get
            {
                if (IncludeColumn(BankFeatureMetadata.PropertyNames.Camt052))
                    return this.Entity.Camt052;
                else
                   return null;
            }

            set
            {      
                this.Entity.Camt052 = value;
            }
        }
        public bool? Camt053
        {
            get
            {
                if (IncludeColumn(BankFeatureMetadata.PropertyNames.Camt053))
                    return this.Entity.Camt053;
                else
                   return null;
            }

            set
            {      
                this.Entity.Camt053 = value;
            }
        }
        public bool? Camt054
        {
            get
            {
                if (IncludeColumn(BankFeatureMetadata.PropertyNames.Camt054))
                    return this.Entity.Camt054;
                else
                   return null;
            }

            set
            {      
                this.Entity.Camt054 = value;
            }
        }
        public bool? SendOnlyIso
        {
            get
            {
                if (IncludeColumn(BankFeatureMetadata.PropertyNames.SendOnlyIso))
                    return this.Entity.SendOnlyIso;
                else
                   return null;
            }

            set
            {      
                this.Entity.SendOnlyIso = value;
            }
        }
        public bool? ExportOnlyIso
        {
            get
            {
                if (IncludeColumn(BankFeatureMetadata.PropertyNames.ExportOnlyIso))
                    return this.Entity.ExportOnlyIso;
                else
                   return null;
            }

            set
            {      
                this.Entity.ExportOnlyIso = value;
            }
        }
        public bool? SetIsoAsDefault
        {
            get
            {
                if (IncludeColumn(BankFeatureMetadata.PropertyNames.SetIsoAsDefault))
                    return this.Entity.SetIsoAsDefault;
                else
                   return null;
            }

            set
            {      
                this.Entity.SetIsoAsDefault = value;
            }
        }

		/// <summary>
		/// Row state as text, for example "Modified". It is serialized alongside the column values
		/// and, when read back, forces the entity's state through TheRowState.
		/// </summary>
		public string esRowState
        {
            get { return this.TheRowState; }
            set { this.TheRowState = value; }
        }

        #region Data Properties

        /// <summary>
        /// The getter returns the entity's live list. The setter appends rather than replaces, so
        /// names already present stay and repeated names are added again.
        /// </summary>
        public List<string> ModifiedColumns
        {
            get { return this.Entity.es.ModifiedColumns; }
            set { this.Entity.es.ModifiedColumns.AddRange(value); }
        }

        #endregion

        #region ExtraColumns Code
        /// <summary>
        /// Hidden from XmlSerializer, which cannot write a Dictionary; _x_ExtraColumns carries the
        /// same data.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, object> esExtraColumns
        {
            get { return this.Entity.GetExtraColumns(); }
            set { this.Entity.SetExtraColumns(value); }
        }

        /// <summary>
        /// The getter copies each pair into a DictionaryEntry in the dictionary's enumeration
        /// order. The setter builds a new dictionary and replaces the entity's extra columns with
        /// it; a key that is not a string throws InvalidCastException.
        /// </summary>
        [XmlArray("_x_ExtraColumns")]
        [XmlArrayItem("_x_ExtraColumns", typeof(DictionaryEntry))]
        public DictionaryEntry[] _x_ExtraColumns
        {
            get
            {
                Dictionary<string, object> eeCol = this.Entity.GetExtraColumns();
                DictionaryEntry[] collectionExtraColumns = new DictionaryEntry[eeCol.Count];
                int i = 0;
                foreach (KeyValuePair<string, object> o in eeCol)
                {
                    DictionaryEntry n = new DictionaryEntry();
                    n.Key = o.Key;
                    n.Value = o.Value;
                    collectionExtraColumns[i] = n;
                    i++;
                }
                return collectionExtraColumns;
            }

            set
            {
                Dictionary<string, object> collectionExtraColumns = new Dictionary<string, object>();
                for (int i = 0; i < value.Length; i++)
                {
                    // Every extra-column value is stored as is. A duplicate key throws in Add.
                    collectionExtraColumns.Add((string)value[i].Key, value[i].Value);
                }
                this.Entity.SetExtraColumns(collectionExtraColumns);
            }
        }
        #endregion

        /// <summary>
        /// Hidden from XML. The getter creates a new BankFeature when entity is null, as after
        /// binary deserialization, which runs no constructor and skips NonSerialized fields.
        /// </summary>
        [XmlIgnore]
        public BankFeature Entity
        {
            get
            {
                // Both fields are reset together so IncludeColumn and TheRowState, which read
                // theEntity, see the same object as the properties.
                if (entity == null)
                    this.theEntity = this.entity = new BankFeature();
                return entity;
            }
            set
            {
                // Assigns both fields, so row-state and column checks use the new object.
                this.theEntity = this.entity = value;
            }
        }

		#region Private Stuff

        /// <summary>
        /// The getter yields the esDataRowState name. A state written out as "Unchanged", "Added",
        /// "Modified" or "Deleted" is restored by the matching case in the setter.
        /// </summary>
        protected string TheRowState
        {
            get { return this.theEntity.es.RowState.ToString(); }

            set
            {
                // AcceptChanges first clears pending changes, and then the state is forced. For
                // example, "Modified" ends as Modified and keeps the dirty columns recorded. An
                // unrecognized string leaves the state unchanged.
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
                        // The names are copied into a new list before AcceptChanges, so they
                        // survive even if AcceptChanges clears the entity's list in place.
                        List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
                        this.theEntity.AcceptChanges();
                        this.theEntity.es.RowState = esDataRowState.Modified;
                        this.theEntity.es.ModifiedColumns.AddRange(modified);
                        break;

                    case "Deleted":
                        this.theEntity.AcceptChanges();
                        // Starting from a clean state, MarkAsDeleted makes the entity deleted, so
                        // the BankFeatureId getter then reads the key from the original values.
                        this.theEntity.MarkAsDeleted();
                        break;
                }
            }
        }

		/// <summary>
		/// Example: with dirtyColumnsOnly true and ModifiedColumns holding "Pain001", Pain001
		/// returns its value and Camt053 returns null. With dirtyColumnsOnly false, every gated
		/// column is returned unless the entity is deleted, in which case all of them return null.
		/// In dirty mode the deleted state is not checked, and a null list excludes every column.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
            bool includeColumn = false;

            if (this.dirtyColumnsOnly)
            {
                if (this.theEntity.es.ModifiedColumns != null)
                {
                    if (this.theEntity.es.ModifiedColumns.Contains(columnName))
                        includeColumn = true;
                }
            }
            else
            {                
                if (!this.theEntity.es.IsDeleted)
                    includeColumn = true;               
            }

            return includeColumn;
		}

		/// <summary>
		/// The same object as entity, typed as esEntity for row-state and change-tracking calls. It
		/// is excluded from both binary and XML serialization.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity = null;
		/// <summary>
		/// Set only by the two-argument constructor. It is not serialized, so a deserialized stub
		/// reports every column unless the row is deleted.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly;

		#endregion

		/// <summary>
		/// Excluded from serialization like theEntity. Code that may run after binary
		/// deserialization should read Entity, which creates an entity when this field is null.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
        public BankFeature entity = null;
    }
}
