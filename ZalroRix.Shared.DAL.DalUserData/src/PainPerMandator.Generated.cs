using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using System;

namespace ZalroRix.Shared.DAL.DalUserData
{
	#region PainPerMandatorProxyStub
	
	///	<summary>
	///  This is a Proxy class which exposes the PainPerMandator class through a proxy.
    ///	This is used for a more straighforward serialization.
    ///	</summary>
    ///	<seealso cref="PainPerMandator"/>
	[System.Serializable]	
	[System.Xml.Serialization.XmlType("PainPerMandatorProxyStub")]
	public class PainPerMandatorProxyStub 
	{
		/// <summary>
		/// Gets or sets the associated PainPerMandator object.
		/// </summary>
		/// <value>The associated PainPerMandator .</value>
		[System.NonSerialized]	
		[System.Xml.Serialization.XmlIgnore]
        [System.CLSCompliant(false)]
		public PainPerMandator entity;

		/// <summary>
		/// Used internally.
		/// </summary>
		/// <value>The associated esEntity object.</value>
		[System.NonSerialized]	
		[System.Xml.Serialization.XmlIgnore]
        [System.CLSCompliant(false)]
		protected esEntity theEntity = null;
		
		/// <summary>
		/// Used internally.
		/// </summary>
		[System.NonSerialized]	
		[System.Xml.Serialization.XmlIgnore]
		protected bool dirtyColumnsOnly = false;
		
		///	<summary>
		///  Default constructor
		///	</summary>
        public PainPerMandatorProxyStub()
		{				
            // Both fields point to the same new entity so that row-state and column checks through
            // theEntity agree with values read through Entity.
            this.theEntity = this.entity = new PainPerMandator();
		}
		
		
		/// <summary>
		/// Used internally.
		/// </summary>
		/// <param name="obj">The esEntity object to use.</param>
        public PainPerMandatorProxyStub(PainPerMandator obj)
		{			
			this.theEntity = this.entity = obj;
		}
		
		/// <summary>
		/// Used internally.
		/// </summary>
		/// <param name="obj">The esEntity object to use.</param>		
		/// <param name="dirtyColumnsOnly">Propogate only the dirty columns.</param>
        public PainPerMandatorProxyStub(PainPerMandator obj, bool dirtyColumnsOnly)
		{				
			this.theEntity = this.entity = obj;	
			this.dirtyColumnsOnly	   = dirtyColumnsOnly;	
		}
					
		/// <summary>
		/// Implicit type conversion from PainPerMandatorProxyStub to PainPerMandator.
		/// </summary>
        public static implicit operator PainPerMandator(PainPerMandatorProxyStub entity)
		{
			return entity.Entity;
		}
		
		/// <summary>
		/// Gets the type of the associated esEntity.
		/// </summary>
		/// <returns>An esEntity <see langword="Type"/> object.</returns>
		public Type GetEntityType()	
		{
			return typeof(PainPerMandator);
		}
							
		///	<summary>
		///  Maps to PainPerMandator.PainPerMandatorId.
		///	</summary>
        public Guid? PainPerMandatorId
        {
            get
            {
				// A deleted entity's current values are no longer readable, so the key is taken
				// from the original column value, which lets a deleted row still carry its key
				// when serialized.
				if(this.Entity.es.IsDeleted)
					return (Guid?) this.Entity.GetOriginalColumnValue("PainPerMandatorId");
				else
					return this.Entity.PainPerMandatorId;
			}		
			
			set
			{		
				this.Entity.PainPerMandatorId = value;					
			}		
		}		
			
		///	<summary>
		///  Maps to PainPerMandator.MsgId.
		///	</summary>
        public System.String MsgId
        {
			get
			{				
				// With dirtyColumnsOnly set, a column not in ModifiedColumns serializes as null;
				// without it, every column of a deleted entity reads as null, and the key above is
				// the only value a deleted row keeps.
				if(this.IncludeColumn("MsgId"))
					return this.Entity.MsgId;
				else
					return null;
			}		
			
			set
			{		
				this.Entity.MsgId = value;					
			}		
		}		
			
		///	<summary>
		///  Maps to PainPerMandator.MandatorId.
		///	</summary>
        public System.Int32? MandatorId
        {
			get
			{				
				if(this.IncludeColumn("MandatorId"))
					return this.Entity.MandatorId;
				else
					return null;
			}		
			
			set
			{		
				this.Entity.MandatorId = value;					
			}		
		}		
			
		///	<summary>
		///  Maps to PainPerMandator.LastDueDate.
		///	</summary>
        public System.DateTime? LastDueDate
        {
			get
			{				
				if(this.IncludeColumn("LastDueDate"))
					return this.Entity.LastDueDate;
				else
					return null;
			}		
			
			set
			{		
				this.Entity.LastDueDate = value;					
			}		
		}		
					
		/// <summary>
		/// Gets or sets the associated esEntity.RowState property. This is used for Serialization.
		/// </summary>
		/// <value>An esEntity <see langword="RowState"/> string representation.</value>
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
		/// Gets or sets the associated esEntity.ModifiedColumns property. This is used for Serialization.
		/// </summary>
		/// <value>An esEntity ModifiedColumns object.</value>
		public System.Collections.Generic.List<string> ModifiedColumns
		{
			get
			{
				return this.Entity.es.ModifiedColumns;
			}
			
			set
			{		
				// The list is appended to, never replaced, so the names already on the entity are
				// kept and a name sent twice appears twice.
				this.Entity.es.ModifiedColumns.AddRange(value);			
			}
		}

        /// <summary>
        /// Gets or sets the entities ExtraColumn Collection. This is used for Serialization.
        /// </summary>
        /// <value>An esEntity ExtraColumn object.</value>
        [System.Xml.Serialization.XmlIgnore]
        public System.Collections.Generic.Dictionary<string, object> esExtraColumns
        {
            get { return this.Entity.GetExtraColumns(); }
            set { this.Entity.SetExtraColumns(value); }

        }

        /// <summary>
        /// Gets or sets the entities ExtraColumn Collection. This is used for Serialization.
        /// </summary>
        /// <value>An esEntity ExtraColumn object.</value>
        [System.Xml.Serialization.XmlArray("_x_ExtraColumns")]
        [System.Xml.Serialization.XmlArrayItem("_x_ExtraColumns", typeof(System.Collections.DictionaryEntry))]        
        public System.Collections.DictionaryEntry[] _x_ExtraColumns
        {            
            get
            {
                System.Collections.Generic.Dictionary<string, object> extraColumns = this.Entity.GetExtraColumns();
                // The array is sized from Count, so each extra column fills exactly one slot; with
                // no extra columns an empty array is returned rather than null.
                System.Collections.DictionaryEntry[] extras = new System.Collections.DictionaryEntry[extraColumns.Count];

                int nTab = 0;
                System.Collections.DictionaryEntry de = new System.Collections.DictionaryEntry();
                
                foreach (System.Collections.Generic.KeyValuePair<string, Object> kp in extraColumns)
                {
                    de = new System.Collections.DictionaryEntry();
                    de.Key = kp.Key;
                    de.Value = kp.Value;

                    extras[nTab] = de;
                    nTab++;
                }
                return extras;

            }
            set
            {
                System.Collections.Generic.Dictionary<string, Object> extraColumns = new System.Collections.Generic.Dictionary<string, Object>();

                for (int i = 0; i < value.Length; i++)
                {
	                // Each value is stored as it was read; a null array throws at value.Length.
	                extraColumns.Add((string)value[i].Key, value[i].Value);
                }

                this.Entity.SetExtraColumns(extraColumns);
            }
        }

		/// <summary>
		/// Gets or sets the associated PainPerMandator object.
		/// </summary>
		/// <value>The associated PainPerMandator .</value>
		[System.Xml.Serialization.XmlIgnore]
        public PainPerMandator Entity
		{
			get
			{
				// A proxy built without an entity, as after deserialization, gets an empty
				// PainPerMandator on first access, and theEntity is pointed at it as well.
				if (this.entity == null)
				{
                    this.theEntity = this.entity = new PainPerMandator();
				}
								
				return this.entity;
			}
			
			set
			{
				this.theEntity = this.entity = value;
			}
		}

		/// <summary>
		/// Gets and sets the underlying RowSate property of the contained esEntity.
		/// </summary>
		protected string TheRowState
		{
			get
			{
				// This reads theEntity, not Entity; it assumes theEntity is set, which the
				// constructors, the Entity getter and the Entity setter do.
				return this.theEntity.es.RowState.ToString();
			}
			
			set
			{
				// AcceptChanges runs first in every case so the entity starts from a clean state
				// before the incoming state is applied; an unknown string leaves the row state as
				// it was.
				switch (value)
				{
					case "Unchanged":
						this.theEntity.AcceptChanges();
						break;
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
						// MarkAsDeleted runs after AcceptChanges, so the deletion is recorded
						// against the accepted values, which the PainPerMandatorId getter then
						// reads back as original values.
						this.theEntity.AcceptChanges();
						this.theEntity.MarkAsDeleted();
						break;
				}
			}
		}

		/// <summary>
		/// Used internally primarily.
		/// </summary>
		/// <param name="columnName">columnName</param>
		protected bool IncludeColumn(string columnName)
		{
			// The result is false unless one of the two rules below includes the column.
			bool includeColumn = false;

			if (this.dirtyColumnsOnly)
			{
				// A null ModifiedColumns list counts as no modified columns, so every column is
				// left out.
				if (this.theEntity.es.ModifiedColumns != null)
				{
					if(this.theEntity.es.ModifiedColumns.Contains(columnName))
					{
						includeColumn = true;
					}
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
	
	#region PainPerMandatorCollectionProxyStub
	
	///	<summary>
	///  This is the Proxy Collection class which exposes a PainPerMandatorCollection through a proxy.
    ///	This is used for a more straighforward serialization.
    ///	</summary>
    ///	<seealso cref="PainPerMandatorCollection"/>
	[System.Serializable]
	[System.Xml.Serialization.XmlType("PainPerMandatorCollectionProxyStub")]
	public class PainPerMandatorCollectionProxyStub 
	{
		/// <summary>
		/// Used internally.
		/// </summary>
		[System.NonSerialized]	
		[System.Xml.Serialization.XmlIgnore]
		private PainPerMandatorCollection _coll;
		
		/// <summary>
		/// The Proxy Entities contained in this Proxy Collection.
		/// </summary>
		public System.Collections.Generic.List<PainPerMandatorProxyStub> Collection = new System.Collections.Generic.List<PainPerMandatorProxyStub>();	
			
		/// <summary>
		/// Default Constructor.
		/// </summary>
		protected PainPerMandatorCollectionProxyStub(){ }
		
		/// <summary>
		/// Non Default Constructor. Coverts a PainPerMandatorCollection to a Proxy Collection.
		/// </summary>
        public PainPerMandatorCollectionProxyStub(esEntityCollection<PainPerMandator> coll) : this(coll, false, false)
        {           
        }
        
        /// <summary>
		/// Non Default Constructor. Coverts a PainPerMandatorCollection to a Proxy Collection.
		/// </summary>
		/// <param name="dirtyRowsOnly">Convert only the dirty rows to proxies.</param>
		public PainPerMandatorCollectionProxyStub(esEntityCollection<PainPerMandator> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false)
		{			
		}
		
		/// <summary>
		/// Implicit type conversion from PainPerMandatorCollectionProxyStub to PainPerMandatorCollection.
		/// </summary>
        public static implicit operator PainPerMandatorCollection(PainPerMandatorCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		
		/// <summary>
		/// Gets the type of the associated esEntityCollection.
		/// </summary>
		/// <returns>An esEntityCollection <see langword="Type"/> object.</returns>
		public Type GetEntityType()	
		{
			return typeof(PainPerMandator);
		}					

		/// <summary>
		/// Used internally. 
		/// </summary>
		/// <param name="coll">The PainPerMandatorCollection entity to use.</param>
		/// <param name="dirtyRowsOnly">Convert only the dirty rows to proxies.</param>
        /// <param name="dirtyColumnsOnly">Convert only the dirty columns.</param>
        public PainPerMandatorCollectionProxyStub(esEntityCollection<PainPerMandator> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{			
			foreach (PainPerMandator entity in coll)
			{								
				// Added and Modified rows are always proxied; Unchanged rows only when
				// dirtyRowsOnly is false. Rows in any other state are skipped here, and deleted
				// rows are taken from DeletedEntities below.
				switch (entity.RowState)
				{
					case EntitySpaces.Interfaces.esDataRowState.Added:
					case EntitySpaces.Interfaces.esDataRowState.Modified:
						this.Collection.Add(new PainPerMandatorProxyStub(entity, dirtyColumnsOnly));
						break;
					case EntitySpaces.Interfaces.esDataRowState.Unchanged:
						if(!dirtyRowsOnly)
							this.Collection.Add(new PainPerMandatorProxyStub(entity, dirtyColumnsOnly));
					continue;
				}
			}

			// Deleted entities are held apart from the live list, so they have to be appended
			// separately or a round trip would lose the deletes.
			if(coll.es.DeletedEntities != null)
			{
				foreach (PainPerMandator entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new PainPerMandatorProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}
		
		/// <summary>
		/// Gets the PainPerMandatorCollection from the Proxy.
		/// </summary>
		/// <returns>The associated PainPerMandatorCollection.</returns>
		public PainPerMandatorCollection GetCollection()
		{
			// The collection is built once and cached, so entries added to Collection after the
			// first call do not appear in the result.
			if(this._coll == null)
			{
				this._coll = new PainPerMandatorCollection();
			
				foreach(PainPerMandatorProxyStub proxy in this.Collection)
				{
					// AttachEntity is used so each entity keeps the row state restored through
					// esRowState; the proxy's Entity getter creates an empty entity when none is
					// set.
					this._coll.AttachEntity(proxy.Entity);
				}
			}
			
			return this._coll;			
		}
	}    	
	
	#endregion


	#region PainPerMandatorMetadata
	
	/// <summary>
	/// Encapsulates the 'PainPerMandator' table
	/// </summary>
	/// <remarks>
	/// <seealso cref="PainPerMandator"/>
	/// </remarks>
	[Serializable]
	public class PainPerMandatorMetadata : esMetadata, IMetadata
	{
		private static PainPerMandatorMetadata meta;
		
		/// <summary>
		/// The registered provider map delegates.
		/// </summary>
		protected static System.Collections.Generic.Dictionary<string, esMetadata.MapToMeta> mapDelegates;
				
		///	<summary>
		/// Used internally.
		///	</summary>
		public System.Guid DataID
		{
			get { return base.m_dataID; }
		}
		
		/// <summary>
		/// Multi Provider Mode.
		/// </summary>
		public bool MultiProviderMode
		{
			get { return true; }
		}
		
		/// <summary>
		/// esColumnMetadataCollection
		/// </summary>
		public esColumnMetadataCollection Columns
		{
			get { return base.m_columns; }
		}
		
		/// <summary>
		/// esProviderSpecificMetadataCollection
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// The indexer throws KeyNotFoundException for an unregistered map name before the null
			// check is reached; only the names "esDefault" and "SQLITE" are registered.
			esMetadata.MapToMeta mapMethod = mapDelegates[mapName];	
			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}
	
		#region Helper Functions
		
		protected PainPerMandatorMetadata()
		{
            m_columns = new esColumnMetadataCollection();
            esColumnMetadata m;


            // PainPerMandatorId
            m = new esColumnMetadata(PainPerMandatorMetadata.ColumnNames.PainPerMandatorId, 0, typeof(System.Guid), esSystemType.Guid);
            m.PropertyName = PainPerMandatorMetadata.PropertyNames.PainPerMandatorId;
            // PainPerMandatorId is the only primary key column, so records are loaded and updated
            // by it.
            m.IsInPrimaryKey = true;
            m_columns.Add(m);

            // MsgId
            m = new esColumnMetadata(PainPerMandatorMetadata.ColumnNames.MsgId, 1, typeof(System.String), esSystemType.String);
            m.PropertyName = PainPerMandatorMetadata.PropertyNames.MsgId;
            // MsgId holds at most 50 characters.
            m.CharacterMaxLength = 50;
            m_columns.Add(m);

            // MandatorId
            m = new esColumnMetadata(PainPerMandatorMetadata.ColumnNames.MandatorId, 2, typeof(System.Int32), esSystemType.Int32);
            m.PropertyName = PainPerMandatorMetadata.PropertyNames.MandatorId;
            m.NumericPrecision = 10;
            m_columns.Add(m);

            // LastDueDate
            m = new esColumnMetadata(PainPerMandatorMetadata.ColumnNames.LastDueDate, 3, typeof(System.DateTime), esSystemType.DateTime);
            m.PropertyName = PainPerMandatorMetadata.PropertyNames.LastDueDate;
            m_columns.Add(m);

		}

		public static PainPerMandatorMetadata Meta()
		{
			return meta;
		}	
		
		#region MAP esDefault
			
		/// <summary>
		/// Registers the esDefault provider map.
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
			// Both registration methods share one lock and both create the dictionary and meta
			// only when missing, so whichever runs first sets them up and the second reuses them.
			lock (typeof(PainPerMandatorMetadata))
			{
				if (mapDelegates == null)
					mapDelegates = new System.Collections.Generic.Dictionary<string, esMetadata.MapToMeta>();

				if (meta == null)
					meta = new PainPerMandatorMetadata();

				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				// Add throws if the name is already present, so each map is registered exactly
				// once, from the static initializers below.
				mapDelegates.Add("esDefault", mapMethod);
				// Calling the delegate once builds and caches the provider map up front, so later
				// lookups only read from m_providerMetadataMaps.
				mapMethod("esDefault");
			}
			
			return 0;
		}
			
		private esProviderSpecificMetadata esDefault(string mapName)
		{

			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata providerMetadata = new esProviderSpecificMetadata();
			
				
				providerMetadata.AddTypeMap("PainPerMandatorId", new esTypeMap("uniqueidentifier", "System.Guid"));
				providerMetadata.AddTypeMap("MsgId", new esTypeMap("nvarchar", "System.String"));
				providerMetadata.AddTypeMap("MandatorId", new esTypeMap("int", "System.Int32"));
				providerMetadata.AddTypeMap("LastDueDate", new esTypeMap("datetime", "System.DateTime"));			
			
								
				providerMetadata.Source = "PainPerMandator";
				providerMetadata.Destination = "PainPerMandator";
				
				providerMetadata.spInsert = "proc_PainPerMandatorInsert";	
				providerMetadata.spUpdate = "proc_PainPerMandatorUpdate";		
				providerMetadata.spDelete = "proc_PainPerMandatorDelete";
				providerMetadata.spLoadAll = "proc_PainPerMandatorLoadAll";
				providerMetadata.spLoadByPrimaryKey = "proc_PainPerMandatorLoadByPrimaryKey";
				
			
				m_providerMetadataMaps["esDefault"] = providerMetadata;
			}
		
			return m_providerMetadataMaps["esDefault"];			
		}
		
		#endregion
		
		#region MAP SQLITE
			
		/// <summary>
		/// Registers the SQLITE provider map.
		/// </summary>
		private static int RegisterDelegateSQLITE()
		{
			lock (typeof(PainPerMandatorMetadata))
			{
				if (mapDelegates == null)
					mapDelegates = new System.Collections.Generic.Dictionary<string, esMetadata.MapToMeta>();

				if (meta == null)
					meta = new PainPerMandatorMetadata();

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
				esProviderSpecificMetadata providerMetadata = new esProviderSpecificMetadata();
			
				
				// SQLite has no uniqueidentifier type, so the Guid key is mapped to nvarchar here,
				// while the default map uses uniqueidentifier.
				providerMetadata.AddTypeMap("PainPerMandatorId", new esTypeMap("nvarchar", "System.String"));
				providerMetadata.AddTypeMap("MsgId", new esTypeMap("nvarchar", "System.String"));
				providerMetadata.AddTypeMap("MandatorId", new esTypeMap("integer", "System.Int32"));
				providerMetadata.AddTypeMap("LastDueDate", new esTypeMap("datetime", "System.DateTime"));			
			
								
				providerMetadata.Source = "PainPerMandator";
				providerMetadata.Destination = "PainPerMandator";
				
				providerMetadata.spInsert = "proc_PainPerMandatorInsert";	
				providerMetadata.spUpdate = "proc_PainPerMandatorUpdate";		
				providerMetadata.spDelete = "proc_PainPerMandatorDelete";
				providerMetadata.spLoadAll = "proc_PainPerMandatorLoadAll";
				providerMetadata.spLoadByPrimaryKey = "proc_PainPerMandatorLoadByPrimaryKey";
				
			
				m_providerMetadataMaps["SQLITE"] = providerMetadata;
			}
		
			return m_providerMetadataMaps["SQLITE"];			
		}
		
		#endregion
		
		/// <summary>
		/// Static field initializers run in text order, so the esDefault map is registered before
		/// the SQLITE map, and both are in place before Meta() can return the shared instance.
		/// </summary>
		static int _esDefault = RegisterDelegateesDefault();
		static int _SQLITE = RegisterDelegateSQLITE();
		#endregion	
		
		/// <summary>
		/// 	Used internally by EntitySpaces.
		/// </summary>
		public class ColumnNames
		{ 
			public const string PainPerMandatorId = "PainPerMandatorId";
			public const string MsgId = "MsgId";
			public const string MandatorId = "MandatorId";
			public const string LastDueDate = "LastDueDate";
		}
		
		/// <summary>
		/// 	Used internally by EntitySpaces.
		/// </summary>
		public class PropertyNames
		{
			public const string PainPerMandatorId = "PainPerMandatorId";
			public const string MsgId = "MsgId";
			public const string MandatorId = "MandatorId";
			public const string LastDueDate = "LastDueDate";
		}		
	}
	#endregion
}
