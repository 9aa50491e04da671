/*
 * Defines the data-access layer for a Version table with a Guid key, an integer version and a
 * migration date, built on EntitySpaces. The esVersion entity and esVersionCollection each keep
 * one VersionQuery, and InitQuery gives that query its owner's load callback and connection before
 * Load runs. Property reads and writes go through column names from VersionMetadata, and esStrings
 * offers a text form of the same values. The proxy stub classes wrap an entity or a collection for
 * serialization, carrying row state, modified columns and extra columns so the receiving side can
 * rebuild the same change state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Xml.Serialization;
using System.Data;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Common;
using System.ComponentModel;
using System.Runtime.Serialization;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;



// Entities

namespace ZalroRix.Shared.DAL.DalShared
{
	/// <summary>
	/// Base entity for one Version row; the two fields below are kept out of serialization and are
	/// rebuilt on demand by str() and Query.
	/// </summary>
	[Serializable]
	[DataContract]
	public abstract class esVersion : esEntity
	{
		#region Serialisable Members		

		[NonSerialized]
		private esVersion.esStrings esstrings;

		/// <summary>
		/// Holds the query last passed to Load, or the one Query created lazily; Load and
		/// LoadByPrimaryKey replace it.
		/// </summary>
		[IgnoreDataMember]
		private VersionQuery query;
		#endregion
		
		#region Constructors

		public esVersion()
		{
		}

		#endregion

		#region LoadByPrimaryKey
		
		/// <summary>
		/// Chooses the load path from the entity's connection: DynamicSQL builds a where clause,
		/// and every other access type calls the stored procedure.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Guid versionId)
		{
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(versionId);
			else
				return LoadByPrimaryKeyStoredProcedure(versionId);
		}

		/// <summary>
		/// Works like the overload above, but the caller picks the access type instead of the
		/// connection's setting.
		/// </summary>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid versionId)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(versionId);
			else
				return LoadByPrimaryKeyStoredProcedure(versionId);
		}

		/// <summary>
		/// Load stores this new query in the query field, so after a key lookup the Query property
		/// returns this filtered query rather than a fresh one.
		/// </summary>
		private bool LoadByPrimaryKeyDynamic(System.Guid versionId)
		{
			VersionQuery query = new VersionQuery();
			query.Where(query.VersionId == versionId);
			return Load(query);
		}

		private bool LoadByPrimaryKeyStoredProcedure(System.Guid versionId)
		{
			esParameters parms = new esParameters();
			// The parameter name must match the procedure's parameter; both maps in
			// VersionMetadata set spLoadByPrimaryKey to proc_VersionLoadByPrimaryKey.
			parms.Add("VersionId", versionId);
			return Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		#endregion
		
	
		#region Properties	
	
	    /// <summary>
	    /// Maps to Version.VersionId
	    /// </summary>
	    [DataMember(EmitDefaultValue=false)]
		public virtual System.Guid? VersionId 
		{
			get
			{
				return base.GetSystemGuid(VersionMetadata.ColumnNames.VersionId);
			}
			
			set
			{
				// The change event is raised only when SetSystemGuid returns true; the Version and
				// MigrationDate setters work the same way.
				if(base.SetSystemGuid(VersionMetadata.ColumnNames.VersionId, value))
				    OnPropertyChanged(VersionMetadata.PropertyNames.VersionId);
			}
		}
		
	    /// <summary>
	    /// Maps to Version.Version
	    /// </summary>
	    [DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? Version 
		{
			get
			{
				return base.GetSystemInt32(VersionMetadata.ColumnNames.Version);
			}
			
			set
			{
				if(base.SetSystemInt32(VersionMetadata.ColumnNames.Version, value))
				    OnPropertyChanged(VersionMetadata.PropertyNames.Version);
			}
		}            
		
	    /// <summary>
	    /// Maps to Version.MigrationDate
	    /// </summary>
	    [DataMember(EmitDefaultValue=false)]
		public virtual System.DateTime? MigrationDate 
		{
			get
			{
				return base.GetSystemDateTime(VersionMetadata.ColumnNames.MigrationDate);
			}
			
			set
			{
				if(base.SetSystemDateTime(VersionMetadata.ColumnNames.MigrationDate, value))
				    OnPropertyChanged(VersionMetadata.PropertyNames.MigrationDate);
			}
		}            
		
		#endregion

		#region Public Properties
		
		/// <summary>
		/// Keys must be strings, or the foreach cast throws; properties are set one at a time, so
		/// an unknown name throws after the earlier keys have already been applied.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}
		
		/// <summary>
		/// Resolves a name in three steps: a mapped property, set from text or from a typed value;
		/// otherwise an extra column already on the entity; otherwise an exception.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			if (VersionMetadata.Meta().Columns.FindByPropertyName(name) != null)
			{
				// Null takes this branch too, and the string converters store a null or empty
				// Version or MigrationDate as null.
				if (value == null || value is System.String)
				{
					// Text goes through esStrings, whose VersionId setter uses Guid.Parse and so
					// throws FormatException when non-null text is not a GUID.
					switch (name)
					{							
						case "VersionId": this.str().VersionId = (System.String)value; break;							
						case "Version": this.str().Version = (System.String)value; break;							
						case "MigrationDate": this.str().MigrationDate = (System.String)value; break;							
						default: break;
					}
				}
				else
				{
					// A typed value is stored only when its runtime type matches exactly; for
					// example, a long 5L passed for Version is not assigned, and no exception is
					// thrown.
					switch (name)
					{							
						case "VersionId": if (value == null || value is System.Guid) this.VersionId = (System.Guid?)value; OnPropertyChanged("VersionId"); break;							
						case "Version": if (value == null || value is System.Int32) this.Version = (System.Int32?)value; OnPropertyChanged("Version"); break;							
						case "MigrationDate": if (value == null || value is System.DateTime) this.MigrationDate = (System.DateTime?)value; OnPropertyChanged("MigrationDate"); break;							
						default: break;
					}
				}
			}
			else if (this.ContainsColumn(name))
			{
                this.SetColumn(name, value);
			}
            else
            {
                // A name that is neither a mapped property nor an existing column ends here, so
                // SetProperty cannot add new columns.
                throw new Exception("SetProperty Error: '" + name + "' not found");
            }
		}
		#endregion
		
		#region String Properties
		/// <summary>
		/// Created on the first call and cached, so every call returns the same esStrings bound to
		/// this entity.
		/// </summary>
		public esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esVersion.esStrings(this);
			}
			return esstrings;
		}
		#endregion
		
		#region Public Methods
		
		/// <summary>
		/// Text view of the entity: each property reads and writes the typed property on the
		/// entity, so change events and column updates happen there.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esVersion entity)
			{
				this.entity = entity;
			}
			
			public System.String VersionId
			{
				get
				{
					System.Guid? data = entity.VersionId;
					return System.Convert.ToString(data);
				}
				set
				{
					// Only null maps to null; any other text must parse as a GUID.
					entity.VersionId = value == null ? (System.Guid?)null : System.Guid.Parse(value);
				}
			}
			
			public System.String Version
			{
				get
				{
					System.Int32? data = entity.Version;
					return System.Convert.ToString(data);
				}
				set
				{
					// Null or empty text is stored as null; Convert.ToInt32 throws on text that is not a number.
					entity.Version = string.IsNullOrEmpty(value) ? (System.Int32?)null : System.Convert.ToInt32(value);
				}
			}
			
			public System.String MigrationDate
			{
				get
				{
					System.DateTime? data = entity.MigrationDate;
					// This getter and the setter below both convert using the current culture's
					// date format.
					return System.Convert.ToString(data);
				}
				set
				{
					entity.MigrationDate = string.IsNullOrEmpty(value) ? (System.DateTime?)null : System.Convert.ToDateTime(value);
				}
			}
			

			private esVersion entity;
		}
		#endregion
		
		#region Query Logic
		protected override IMetadata Meta
		{
			// Points the EntitySpaces base class at the shared VersionMetadata instance for its
			// column and provider maps.
			get { return VersionMetadata.Meta(); }
		}

		public VersionQuery Query
		{
			get
			{
				// Created and wired by InitQuery on first use; later reads return the same query
				// until Load replaces it.
				if (this.query == null)
				{
					this.query = new VersionQuery();
					this.InitQuery(query);
				}

				return this.query;
			}
		}

		
		/// <summary>
		/// Load entity based on VersionQuery.
		/// </summary>
		/// <returns>Returns true on success, false if no record loaded or an exception is thrown.</returns>
		public bool Load(VersionQuery query)
		{
			// The query is stored before InitQuery and Load so that Query returns it, and its
			// results reach this entity through OnQueryLoaded.
			this.query = query;
			this.InitQuery(this.query);
            return Query.Load();
		}
		#endregion
		
		#region Protected Query methods
		
		protected void InitQuery(VersionQuery query)
		{
			// The load callback puts the loaded row into this entity; a connection already set on
			// the query is kept, and only a query without one takes the entity's connection.
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if (!query.es2.HasConnection)
				query.es2.Connection = ((IEntity)this).Connection;			
		}
		#endregion
	}
	
	/// <summary>
	/// Base collection of Version entities; it keeps one VersionQuery shared by Query, Load and
	/// GetDynamicQuery.
	/// </summary>
	[Serializable]
	public abstract class esVersionCollection : esEntityCollection<Version>
	{
		private VersionQuery query;

		protected esVersionCollection()
		{
		}

		#region Private Query methods
		protected override IMetadata Meta
		{
			get { return VersionMetadata.Meta(); }
		}
		#endregion
		
		protected override string GetCollectionName()
        {
            return "VersionCollection";
        }

		#region Query Logic
        
        [Browsable(false)]
		public VersionQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new VersionQuery();
					this.InitQuery(query);
				}
				return this.query;
			}
		}
		/// <summary>
		/// Load entity based on VersionQuery.
		/// </summary>
		/// <returns>Returns true on success, false if no record loaded or an exception is thrown.</returns>
		public bool Load(VersionQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

        /// <summary>
        /// Public switch: while it is true, Save goes through DalDBManager.SaveCollectionWithRetry
        /// instead of saving directly.
        /// </summary>
        public bool RetryOperations = true;

        public override void Save()
        {
            if (this.RetryOperations)
            {
                // The flag stays cleared while the helper runs, so any Save on this collection
                // during that time goes to base.Save instead of re-entering the helper; finally
                // restores it even when the helper throws.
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
                base.Save();
        }

        #endregion

        /// <summary>
        /// Returns the same query field used by Query and Load, creating and wiring one when none
        /// exists yet.
        /// </summary>
        protected override esDynamicQuery GetDynamicQuery()
        {
            if (null == query)
            {
                query = new ZalroRix.Shared.DAL.DalShared.VersionQuery();
                InitQuery(query);
            }
            return query;
        }
		
		#region Protected Query methods
		
		protected void InitQuery(VersionQuery query)
		{
			// Same wiring as in the entity, but the connection comes from the collection.
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if (!query.es2.HasConnection)
				query.es2.Connection = ((IEntityCollection)this).Connection;			
        }
        protected override void HookupQuery(esDynamicQuery query)
        {
            // The cast throws InvalidCastException for any query that is not a VersionQuery.
            this.InitQuery((VersionQuery)query);
        }
        #endregion		
	}
	
	/// <summary>
	/// Query base that exposes the three Version columns as typed query items.
	/// </summary>
	[Serializable]
	abstract public class esVersionQuery : esDynamicQuery
	{
		protected esVersionQuery()
		{
		}

		#region Private Methods
		
		protected override IMetadata Meta
		{
			get { return VersionMetadata.Meta(); }
		}
		
		#endregion

		#region esQueryItem Properties	
		
		public esQueryItem VersionId
		{
			// Each access returns a new item bound to this query with the column name and type,
			// used to build conditions such as query.VersionId == versionId.
			get { return new esQueryItem(this, VersionMetadata.ColumnNames.VersionId, esSystemType.Guid); }
		}			
		
		public esQueryItem Version
		{
			get { return new esQueryItem(this, VersionMetadata.ColumnNames.Version, esSystemType.Int32); }
		}			
		
		public esQueryItem MigrationDate
		{
			get { return new esQueryItem(this, VersionMetadata.ColumnNames.MigrationDate, esSystemType.DateTime); }
		}			
		
		#endregion
	}
	
	
	
	// Proxy Stubs
	
	[Serializable]
	[XmlType("VersionProxyStub")]
	public class VersionProxyStub
	{
		/// <summary>
		/// Both fields point at the same entity: every constructor and the Entity setter assign
		/// them together.
		/// </summary>
		[NonSerialized]
	    [XmlIgnore]
		[CLSCompliant(false)]
		public Version entity = null;
	
		[NonSerialized]
	    [XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity = null;

	    /// <summary>
	    /// When true, getters return only columns listed in ModifiedColumns; see IncludeColumn.
	    /// </summary>
	    [NonSerialized]
	    [XmlIgnore]
	    protected bool dirtyColumnsOnly = false;

		/// <summary>
		/// Parameterless constructor for serializers; it starts with a new, empty Version.
		/// </summary>
		public VersionProxyStub() 
		{
			theEntity = entity = new Version();
		}
		
		public VersionProxyStub(Version obj) 
		{
			theEntity = entity = obj;
		}

		public VersionProxyStub(Version obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}

		public static implicit operator Version(VersionProxyStub entity)
		{
			// Reads through Entity, so a stub without an entity yields a new empty Version, and a
			// null stub throws NullReferenceException.
			return entity.Entity;
		}

        public Type GetEntityType()
        {
            return (typeof(Version));
        }

		#region Public Properties

		public System.Guid? VersionId
		{
			get
			{
				// The key bypasses IncludeColumn, so it is present even in dirty-columns-only
				// stubs; for a deleted entity it comes from the original column value.
				if (this.Entity.es.IsDeleted)
				    return (System.Guid?)this.Entity.GetOriginalColumnValue(VersionMetadata.ColumnNames.VersionId);
				else
					return this.Entity.VersionId;
				
			}
			set { Entity.VersionId = value; }
		}

		public System.Int32? Version
		{
			get
			{
				// Returns null when the column is excluded, for example when only dirty columns
				// are sent and Version was not modified, or when the entity is deleted.
				if (this.IncludeColumn(VersionMetadata.ColumnNames.Version)) return this.Entity.Version;
				return null;
			}
			
			set
			{
				this.Entity.Version = value;
			}
		}

		public System.DateTime? MigrationDate
		{
			get
			{
				if (this.IncludeColumn(VersionMetadata.ColumnNames.MigrationDate)) return this.Entity.MigrationDate;
				return null;
			}
			
			set
			{
				this.Entity.MigrationDate = value;
			}
		}
			
		#endregion	
			
		#region Serialization Properties		

		/// <summary>
		/// Serialized row state as text; setting it rebuilds the entity's state through
		/// TheRowState.
		/// </summary>
		public string esRowState
		{
			get { return TheRowState; }
			set { TheRowState = value; }
		}

		public List<string> ModifiedColumns
		{
			get { return this.Entity.es.ModifiedColumns; }
			// The setter adds to the existing list rather than replacing it.
			set { Entity.es.ModifiedColumns.AddRange(value);}
		}
		
		[XmlIgnore]
		public Dictionary<string, object> esExtraColumns
		{
			get { return Entity.GetExtraColumns(); }
			set { Entity.SetExtraColumns(value); }
		}

        /// <summary>
        /// XML form of the extra columns: XmlSerializer ignores the dictionary property above, so
        /// the columns travel as DictionaryEntry items.
        /// </summary>
        [XmlArray("_x_ExtraColumns")]
        [XmlArrayItem("_x_ExtraColumns", typeof(DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
            	    IDictionaryEnumerator enumerator = Entity.GetExtraColumns().GetEnumerator();
                    // The array is sized from the current count and filled in enumeration order,
                    // so two extra columns give an array of length 2.
                    DictionaryEntry[] array = new DictionaryEntry[Entity.GetExtraColumns().Count];
                    uint count = 0;
                    while (enumerator.MoveNext())
                    {
                        array[count] = new DictionaryEntry(enumerator.Key, enumerator.Value);
                        ++count;
                    }
				    return (array);
			}
			set
			{
            		Dictionary<string, object> extraCols = new Dictionary<string, object>();
					// Keys are cast to string, and a duplicate key makes Dictionary.Add throw
					// ArgumentException; the result replaces the entity's extra columns.
					foreach (DictionaryEntry entry in value)
					{
						extraCols.Add((string)entry.Key, entry.Value);
					}		
					Entity.SetExtraColumns(extraCols);
			}
		}

		[XmlIgnore]
		public Version Entity
		{
			get
			{
				// An empty Version is created on demand, so reading Entity never returns null.
				if (this.entity == null)
				{
					this.theEntity = this.entity = new Version();
				}
				return this.entity;
			}
			set
			{
				// Both fields change here, so the row state and IncludeColumn read the new object.
				this.theEntity = this.entity = value;
			}
		}

		#endregion		
		
		#region Version Proxy Helper Methods
		
		protected string TheRowState
		{
			get
			{
				return theEntity.es.RowState.ToString();
			}
			set
			{
				// Each case first calls AcceptChanges to reset the entity and then applies the
				// requested state; text that matches no case leaves the entity unchanged.
				switch (value)
				{
					
          				case "Unchanged":
						theEntity.AcceptChanges();
						break;
          				case "Added":
						theEntity.AcceptChanges();
						theEntity.es.RowState = esDataRowState.Added;
						break;
          				case "Modified":
						// The modified column names are copied before AcceptChanges and added back
						// afterwards, so they survive the reset.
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
        /// Example: with dirtyColumnsOnly true and ModifiedColumns holding Version, Version is
        /// included and MigrationDate is not; with it false, every column is included unless the
        /// entity is deleted.
        /// </summary>
        protected bool IncludeColumn(string columnName)
        {
			bool include = false;
			
            if(dirtyColumnsOnly)
            {
                if (theEntity.es.ModifiedColumns != null &&
					theEntity.es.ModifiedColumns.Contains(columnName))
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
	
	/// <summary>
	/// Serializable list of VersionProxyStub items that can be turned back into a
	/// VersionCollection.
	/// </summary>
	[Serializable]
	[XmlType("VersionCollectionProxyStub")]
	public class VersionCollectionProxyStub
	{
		protected VersionCollectionProxyStub()
		{
		}

		public VersionCollectionProxyStub(EntitySpaces.Core.esEntityCollection<Version> coll)
			: this(coll, false, false)
		{
		}

		public VersionCollectionProxyStub(EntitySpaces.Core.esEntityCollection<Version> coll, bool dirtyRowsOnly)
			: this(coll, dirtyRowsOnly, false)
		{
		}

		public static implicit operator VersionCollection(VersionCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}

	    [NonSerialized]
		[XmlIgnore]
		private VersionCollection _coll;

		/// <summary>
		/// Public list so that serializers write and read each stub.
		/// </summary>
		public System.Collections.Generic.List<VersionProxyStub> Collection = new System.Collections.Generic.List<VersionProxyStub>();

        public Type GetEntityType()
        {
            return (typeof(Version));
        }

		/// <summary>
		/// Example: one unchanged, one modified and one deleted entity with dirtyRowsOnly true give
		/// two stubs, the modified one from the loop and then the deleted one from DeletedEntities;
		/// rows in other states in the main loop are skipped.
		/// </summary>
		public VersionCollectionProxyStub(EntitySpaces.Core.esEntityCollection<Version> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach (Version entity in coll)
			{
				switch (entity.RowState)
				{
					case esDataRowState.Unchanged:
						if (!dirtyRowsOnly)
							Collection.Add(new VersionProxyStub(entity, dirtyColumnsOnly));
						break;
					case esDataRowState.Added:
					case esDataRowState.Modified:
						Collection.Add(new VersionProxyStub(entity, dirtyColumnsOnly));
						break;
				}
			}

			if (coll.es.DeletedEntities != null)
			{
				foreach (Version entity in coll.es.DeletedEntities)
				{
					Collection.Add(new VersionProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}

		public VersionCollection GetCollection()
		{
			// Built once from Collection and cached, so stubs added to Collection afterwards do
			// not appear in the returned collection.
			if (_coll == null)
			{
				_coll = new VersionCollection();
				foreach (VersionProxyStub proxyStub in Collection)
				{
					_coll.AttachEntity(proxyStub.Entity);
				}
			}

			return _coll;
		}
	}
	
	
}
