/*
 * Provides the typed EntitySpaces layer over the BookingText table: an abstract entity with typed
 * and string-valued properties, an abstract collection, and an abstract query whose properties
 * produce column expressions. Proxy stubs carry entities and collections through XML or binary
 * serialization. Entities, collections and queries all take their column list from
 * BookingTextMetadata.Meta(). Each keeps one lazily created BookingTextQuery, which is wired to
 * its OnQueryLoaded callback and, when the query has none, to the owner's connection before
 * loading. The stubs copy selected rows and columns out of a collection and record each row's
 * state as text; on the receiving side they rebuild the entity state and a BookingTextCollection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Column values live in the base esEntity and are reached by column name; this class adds
	/// typed accessors, loading by key and a lazily built query.
	/// </summary>
	[Serializable]
	[System.Runtime.Serialization.DataContractAttribute()]
	abstract public class esBookingText : esEntity
	{
		/// <summary>
		/// Cached Mandator object related through MandatorId; the MandatorId setter clears it
		/// whenever the id is accepted.
		/// </summary>
		[CLSCompliant(false)]
        protected internal Mandator _UpToMandatorByMandatorId = null;
        /// <summary>
        /// String view of this entity, created on the first str() call; it is not serialized, so it
        /// is rebuilt after deserialization.
        /// </summary>
        [NonSerialized]
        private esStrings esstrings;

        [IgnoreDataMember]
        private BookingTextQuery query;

		public esBookingText()
		{
		}

		/// <summary>
		/// Chooses the path from the entity's connection setting: DynamicSQL builds a query, and
		/// any other access type calls the stored procedure. Both paths return the bool from Load.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Guid bookingTextId)
		{
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return this.LoadByPrimaryKeyDynamic(bookingTextId);
			else
				return this.LoadByPrimaryKeyStoredProcedure(bookingTextId);
		}

		/// <summary>
		/// Makes the same choice, but the caller names the access type instead of relying on the
		/// connection.
		/// </summary>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid bookingTextId)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return this.LoadByPrimaryKeyDynamic(bookingTextId);
			else
				return this.LoadByPrimaryKeyStoredProcedure(bookingTextId);
		}

        /// <summary>
        /// Builds a query filtering on BookingTextId and loads it through Load(query), which also
        /// makes it this entity's stored query.
        /// </summary>
        private bool LoadByPrimaryKeyDynamic(System.Guid bookingTextId)
        {
            BookingTextQuery query = new BookingTextQuery();
            query.Where(query.BookingTextId == bookingTextId);
            return Load(query);
        }

        /// <summary>
        /// Passes the key as a parameter named "BookingTextId" to the procedure named in
        /// es.spLoadByPrimaryKey.
        /// </summary>
        private bool LoadByPrimaryKeyStoredProcedure(System.Guid bookingTextId)
        {
            esParameters parms = new esParameters();
			parms.Add("BookingTextId",bookingTextId);
			return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
        }

		[DataMember(EmitDefaultValue = false)]
		virtual public System.Guid? BookingTextId
		{
			get
			{
				return base.GetSystemGuid(BookingTextMetadata.ColumnNames.BookingTextId);
			}
			
			set
			{
				// Raises PropertyChanged only when SetSystemGuid returns true.
				if(base.SetSystemGuid(BookingTextMetadata.ColumnNames.BookingTextId, value))
					OnPropertyChanged("BookingTextId");
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String Text
		{
			get
			{
				return base.GetSystemString(BookingTextMetadata.ColumnNames.Text);
			}
			
			set
			{
				if(base.SetSystemString(BookingTextMetadata.ColumnNames.Text, value))
					OnPropertyChanged("Text");
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Int32? MandatorId
		{
			get
			{
				return base.GetSystemInt32(BookingTextMetadata.ColumnNames.MandatorId);
			}
			
			set
			{
				// When the new id is accepted, the cached Mandator is dropped so it cannot refer
				// to the old id, and listeners are notified for both the related object and
				// MandatorId.
				if(base.SetSystemInt32(BookingTextMetadata.ColumnNames.MandatorId, value))
				{
					this._UpToMandatorByMandatorId = null;
					this.OnPropertyChanged("UpToMandatorByMandatorId");
					OnPropertyChanged("MandatorId");
				}
			}
		}

        /// <summary>
        /// Applies each key of values through SetProperty in the dictionary's enumeration order; an
        /// unknown key throws and leaves the keys already applied in place.
        /// </summary>
        public override void SetProperties(System.Collections.IDictionary values)
        {
            foreach (string propertyName in values.Keys)
            {
                this.SetProperty(propertyName, values[propertyName]);
            }
        }

        /// <summary>
        /// Resolution order: a mapped property name first, then any other column held by the entity
        /// through SetColumn, and otherwise an Exception naming the property.
        /// </summary>
        public override void SetProperty(string name, object value)
        {
            if (this.Meta.Columns.FindByPropertyName(name) != null)
            {
                // A null value lands here, so "BookingTextId": null and "MandatorId": null clear
                // the value.
                if (value == null || value is string)
                {
                	// Strings go through the esStrings converters, so "MandatorId": "42" stores 42
                	// and BookingTextId text is parsed as a Guid.
                	switch(name)
                	{
						case "BookingTextId": this.str().BookingTextId = (string)value; break;							
						case "Text": this.str().Text = (string)value; break;							
						case "MandatorId": this.str().MandatorId = (string)value; break;
					}
                }
                else
                {
					// Typed values are assigned only when they are already a Guid for
					// BookingTextId or an Int32 for MandatorId, so an Int64 for MandatorId is not
					// converted.
					switch(name)
					{
						case "BookingTextId": if (value == null || value is System.Guid)
												this.BookingTextId = (System.Guid?)value;
											  OnPropertyChanged("BookingTextId");
											  break;
										
						case "MandatorId": if (value == null || value is System.Int32)
												this.MandatorId = (System.Int32?)value;
											  OnPropertyChanged("MandatorId");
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
        /// Returns the same esStrings object for the life of this entity object, creating it on
        /// first use.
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
		/// Reads and writes the entity's columns as text for callers such as SetProperty.
		/// </summary>
		sealed public class esStrings
		{
			public esStrings(esBookingText entity)
			{
				this.entity = entity;
			}
			
			public System.String BookingTextId
			{
				get
				{
					// Convert.ToString of a null Guid? gives an empty string, which the setter
					// below turns back into null, so a missing id survives a read and write.
					return System.Convert.ToString(entity.BookingTextId);
				}
				
				set
				{
					// Null or empty text clears the value; throws FormatException for other text that
					// is not a Guid, for example "abc".
					entity.BookingTextId = System.String.IsNullOrEmpty(value) ? (System.Guid?)null : new System.Guid(value);
				}
			}
			
			public System.String Text
			{
				get
				{
					System.String data = entity.Text;
					// Unlike the id properties, a null Text reads back as null rather than an
					// empty string.
					return data == null ? null : data.ToString();
				}
				
				set
				{
					entity.Text = System.Convert.ToString(value);
				}
			}

			public System.String MandatorId
			{
				get
				{
					// Null reads as an empty string, and a value such as 42 reads as "42".
					return System.Convert.ToString(entity.MandatorId);
				}
				
				set
				{
					// Null or empty text clears the value; Convert.ToInt32 throws on non-numeric text
					// such as "x".
					entity.MandatorId = System.String.IsNullOrEmpty(value) ? (System.Int32?)null : System.Convert.ToInt32(value);
				}				
			}			

			private esBookingText entity;
		}
		#region IEsEntity Members

		/// <summary>
		/// Every entity uses the shared metadata instance.
		/// </summary>
		protected override IMetadata Meta
		{
			get
			{
				return BookingTextMetadata.Meta();
			} 
		}

		#endregion
#region Query Logic

        /// <summary>
        /// Created on first access and wired through InitQuery; replaced by any query passed to
        /// Load.
        /// </summary>
        public BookingTextQuery Query
        {
            get
            {
                if (this.query == null)
                {
                    this.query = new BookingTextQuery();
                    this.InitQuery(this.query);
                }

                return this.query;
            }
        }

        /// <summary>
        /// Stores the given query in place of any earlier one, so later Query reads return it, then
        /// returns that query's Load result.
        /// </summary>
        public bool Load(BookingTextQuery query)
        {
            this.query = query;
            this.InitQuery(this.query);
            return this.Query.Load();
        }

        /// <summary>
        /// Sets the load callback on every call, but assigns this entity's connection only when the
        /// query has none, so a query built with its own connection keeps it.
        /// </summary>
        protected void InitQuery(BookingTextQuery query)
        {
            query.OnLoadDelegate = this.OnQueryLoaded;
            if (!query.es2.HasConnection)
                query.es2.Connection = ((IEntity)this).Connection;
        }

		#endregion  
	}
	
	/// <summary>
	/// Collection of BookingText entities with the same lazy query wiring as the entity, plus a
	/// save path that goes through DalShared.DalDBManager.
	/// </summary>
	[Serializable]
	abstract public class esBookingTextCollection : esEntityCollection<BookingText>
	{
		private BookingTextQuery query;

		/// <summary>
		/// Public flag that also serves as a re-entry guard for Save.
		/// </summary>
		public bool RetryOperations = true;
		protected esBookingTextCollection()
		{
		}
		
		protected override IMetadata Meta
		{
			get
			{
				return BookingTextMetadata.Meta();
			}
		}

		
		protected override string GetCollectionName()
		{
			return "BookingTextCollection";
		}

		
		[Browsable(false)]
		public BookingTextQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new BookingTextQuery();
					this.InitQuery(query);
				}

				return this.query;
			}
		}
		
		public bool Load(BookingTextQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return Query.Load();
		}

		
		/// <summary>
		/// With the flag set, Save clears it before calling SaveCollectionWithRetry, so any Save on
		/// this collection during that call goes straight to base.Save. The finally block restores
		/// the flag even if the save throws; with the flag already cleared, Save is a plain
		/// base.Save.
		/// </summary>
		public override void Save()
		{
			if (RetryOperations)
			{
				RetryOperations = false;
				try
				{
					DalShared.DalDBManager.SaveCollectionWithRetry(this);
				}
				finally
				{
					RetryOperations = true;
				}
			}
			else
			{
				base.Save();
			}
		}

		
		/// <summary>
		/// Shares the query field with Query, so the runtime and callers work on one query object.
		/// </summary>
		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new BookingTextQuery();
				this.InitQuery(query);
			}

			return query;
		}
		
		protected void InitQuery(BookingTextQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			if (!query.es2.HasConnection)
                query.es2.Connection = ((IEntityCollection)this).Connection;
		}

		/// <summary>
		/// The cast throws InvalidCastException for a query that is not a BookingTextQuery.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((BookingTextQuery)query);
		}
	}
	
	
	/// <summary>
	/// Each property returns a new esQueryItem bound to this query, its column name and its type,
	/// used to build expressions such as query.BookingTextId == id.
	/// </summary>
	[Serializable]
	abstract public class esBookingTextQuery : esDynamicQuery
	{
		protected override IMetadata Meta
		{
			get
			{
				return BookingTextMetadata.Meta();
			}
		}
		
		
		
		
		public esQueryItem BookingTextId 
		{
			get { return new esQueryItem(this, BookingTextMetadata.ColumnNames.BookingTextId, esSystemType.Guid); }
		}

		  
		public esQueryItem Text 
		{
			get { return new esQueryItem(this, BookingTextMetadata.ColumnNames.Text, esSystemType.String); }
		}

		  
		public esQueryItem MandatorId 
		{
			get { return new esQueryItem(this, BookingTextMetadata.ColumnNames.MandatorId, esSystemType.Int32); }
		}

	}

	/// <summary>
	/// Serializable carrier for one entity: the entity fields are excluded from serialization, and
	/// the public properties below are what gets written and read.
	/// </summary>
	[Serializable]
	[XmlType("BookingTextProxyStub")]
	public class BookingTextProxyStub 
	{
		[NonSerialized()]
		[XmlIgnore()]
		[CLSCompliant(false)]
		public ZalroRix.Shared.DAL.DalUserData.BookingText entity;
		
		[NonSerialized()]
		[XmlIgnore()]
		[CLSCompliant(false)]
		protected esEntity theEntity = null;

        [NonSerialized()]
        [XmlIgnore()]
        protected bool dirtyColumnsOnly = false;

		public BookingTextProxyStub()
		{
			// The parameterless constructor creates a fresh entity that incoming property values
			// are written into.
			this.theEntity = this.entity = new ZalroRix.Shared.DAL.DalUserData.BookingText();
		}
		
		public BookingTextProxyStub(ZalroRix.Shared.DAL.DalUserData.BookingText obj)
		{
			this.theEntity = this.entity = obj;
		}
		
		/// <summary>
		/// dirtyColumnsOnly limits the Text and MandatorId getters to columns listed in
		/// ModifiedColumns.
		/// </summary>
		public BookingTextProxyStub(ZalroRix.Shared.DAL.DalUserData.BookingText obj, bool dirtyColumnsOnly)
        {
			this.theEntity = this.entity = obj;
            this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		
		/// <summary>
		/// Returns Entity, which creates an empty entity if none is attached.
		/// </summary>
		static public implicit operator ZalroRix.Shared.DAL.DalUserData.BookingText (BookingTextProxyStub entity)
		{
			return entity.Entity;
		}

		public Type GetEntityType()
		{
			return typeof(ZalroRix.Shared.DAL.DalUserData.BookingText);
		}

		#region Entity Properties

		public System.Guid? BookingTextId
		{
			get
			{
				// A deleted entity gives its key from the original column value, so the key is
				// still sent with the delete.
				if (this.Entity.es.IsDeleted)
					return (System.Guid?) this.Entity.GetOriginalColumnValue(BookingTextMetadata.ColumnNames.BookingTextId);

				return this.Entity.BookingTextId;
			}
			set {this.Entity.BookingTextId = value; }
		}
		
		public System.String Text
		{
			get
			{
                // A column excluded by IncludeColumn reads as null.
                if (this.IncludeColumn(BookingTextMetadata.ColumnNames.Text))
                    return this.Entity.Text;
                return null;
			}
			set {this.Entity.Text = value; }
		}
		
		public System.Int32? MandatorId
		{
			get
			{
                if (this.IncludeColumn(BookingTextMetadata.ColumnNames.MandatorId))
                    return this.Entity.MandatorId;
                return null;
			}
			set {this.Entity.MandatorId = value; }
		}			


		#endregion

		#region esRowState
		
		/// <summary>
		/// Row state as text, such as "Modified"; the setter replays it on the entity through
		/// TheRowState.
		/// </summary>
		public string esRowState
		{
			get { return this.TheRowState; }
			set { this.TheRowState = value; }
		}

		#endregion
		
		#region Collections and ExtraColumns

        /// <summary>
        /// The setter appends to the entity's existing list rather than replacing it.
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
        /// XmlSerializer cannot handle a Dictionary, so XML skips this form and uses
        /// _x_ExtraColumns instead.
        /// </summary>
        [XmlIgnore()]
		public Dictionary<string, object> esExtraColumns
		{
			get {return this.Entity.GetExtraColumns(); }
			set	{this.Entity.SetExtraColumns(value); }
		}

		/// <summary>
		/// Array form of the extra columns for XML: the getter copies each key and value into a
		/// DictionaryEntry, and the setter builds a new dictionary and passes it to
		/// SetExtraColumns.
		/// </summary>
		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns", typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				Dictionary<string, object> collection = this.Entity.GetExtraColumns();
				System.Collections.DictionaryEntry[] ret = new System.Collections.DictionaryEntry[collection.Count];

				int i = 0;
                foreach (KeyValuePair<string, object> pair in collection)
				{
					System.Collections.DictionaryEntry d = new System.Collections.DictionaryEntry();
                    d.Key = pair.Key;
                    d.Value = pair.Value;

                    ret[i] = d;
                    i++;
				}
				
				return ret;
			}
			set
			{
                Dictionary<string, object> collection = new Dictionary<string, object>();
                for (int i = 0; i < value.Length; i++)
                {
                    // Every extra column value is stored as it was read, and a duplicate key throws
                    // in Add.
                    collection.Add((string)value[i].Key, value[i].Value);
                }

				this.Entity.SetExtraColumns(collection);
			}
		}
		
		/// <summary>
		/// Creates an empty entity if none is set, and keeps entity and theEntity pointing at the
		/// same object.
		/// </summary>
		[XmlIgnore()]
		public ZalroRix.Shared.DAL.DalUserData.BookingText Entity
		{
			get
			{
				if(this.entity == null)
					this.theEntity = this.entity = new ZalroRix.Shared.DAL.DalUserData.BookingText();
					
				return this.entity;
			}
			
			set{ this.theEntity = this.entity = value; }
		}
		
		#endregion

		#region Private Methods
		/// <summary>
		/// The setter first calls AcceptChanges to reset the entity, then applies the named state;
		/// a string other than the four listed leaves the entity as it was.
		/// </summary>
		protected string TheRowState
		{
			get
			{
				return theEntity.es.RowState.ToString();
			}
			
			set
			{
				switch(value)
				{
					case "Unchanged":
						this.theEntity.AcceptChanges();
						break;
						
					case "Added":
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
						break;
					
					case "Modified":
						// The modified-column list is copied before AcceptChanges so it can be
						// added back after the state is set to Modified.
						List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
						this.theEntity.es.ModifiedColumns.AddRange(modified);
						break;

					case "Deleted":
						this.theEntity.AcceptChanges();
						this.theEntity.MarkAsDeleted();
						break;

					default:
						break;
				}
			}
		}

        /// <summary>
        /// With dirtyColumnsOnly, a column is included only if it appears in ModifiedColumns;
        /// otherwise every column is included unless the entity is deleted. Example:
        /// dirtyColumnsOnly true and ModifiedColumns ["Text"] include Text but not MandatorId.
        /// </summary>
        protected bool IncludeColumn(string columnName)
        {
            bool includeColumn = false;

            if (this.dirtyColumnsOnly == true)
            {
                if (theEntity.es.ModifiedColumns != null && theEntity.es.ModifiedColumns.Contains(columnName))
                {
                    includeColumn = true;
                }
            }
            else if (theEntity.es.IsDeleted == false)
            {
                includeColumn = true;
            }

            return includeColumn;
        }
		#endregion
	}

	/// <summary>
	/// Serializable carrier for a collection: the stubs in Collection are written, and
	/// GetCollection rebuilds a BookingTextCollection from them on the receiving side.
	/// </summary>
	[Serializable]
	[XmlType("BookingTextCollectionProxyStub")]
	public class BookingTextCollectionProxyStub
	{
		[NonSerialized()]
		[XmlIgnore()]
		private BookingTextCollection _coll;
		
		/// <summary>
		/// Public field, so serializers write and read the list of stubs.
		/// </summary>
		public List<BookingTextProxyStub> Collection = new List<BookingTextProxyStub>();
		
		protected BookingTextCollectionProxyStub()
		{
		}

		public BookingTextCollectionProxyStub(esEntityCollection<ZalroRix.Shared.DAL.DalUserData.BookingText> coll)
        : this(coll, false, false)
		{
		}
		
		public BookingTextCollectionProxyStub(esEntityCollection<ZalroRix.Shared.DAL.DalUserData.BookingText> coll, bool dirtyRowsOnly)
            : this(coll, dirtyRowsOnly, false)
		{
		}
		
		/// <summary>
		/// Converts by calling GetCollection, so repeated conversions of one stub return the same
		/// collection.
		/// </summary>
		static public implicit operator BookingTextCollection (BookingTextCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		
		public Type GetEntityType()
		{
			return typeof(BookingText);
		}

        /// <summary>
        /// Unchanged rows are copied only when dirtyRowsOnly is false, while Added and Modified
        /// rows are always copied; rows in other states are skipped in the loop, and deleted
        /// entities are appended from es.DeletedEntities. Example: one Unchanged, one Modified and
        /// one deleted entity with dirtyRowsOnly true give two stubs, the Modified one followed by
        /// the deleted one.
        /// </summary>
        public BookingTextCollectionProxyStub(esEntityCollection<ZalroRix.Shared.DAL.DalUserData.BookingText> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach(ZalroRix.Shared.DAL.DalUserData.BookingText entity in coll)
			{
				switch (entity.RowState)
				{
					case EntitySpaces.Interfaces.esDataRowState.Unchanged:
						if(!dirtyRowsOnly)
                            this.Collection.Add(new BookingTextProxyStub(entity, dirtyColumnsOnly));
						break;
					
					case EntitySpaces.Interfaces.esDataRowState.Added:
                        this.Collection.Add(new BookingTextProxyStub(entity, dirtyColumnsOnly));
						break;

					case EntitySpaces.Interfaces.esDataRowState.Modified:
                        this.Collection.Add(new BookingTextProxyStub(entity, dirtyColumnsOnly));
						break;
				}
            }

            if (((esEntityCollectionBase)coll).es.DeletedEntities != null)
            {
                foreach (ZalroRix.Shared.DAL.DalUserData.BookingText entity in ((esEntityCollectionBase)coll).es.DeletedEntities)
                {
                    this.Collection.Add(new BookingTextProxyStub(entity, dirtyColumnsOnly));
                }
            }
        }
		
		/// <summary>
		/// Built once: the first call attaches each stub's entity to a new collection, and later
		/// calls return that collection without picking up changes to Collection.
		/// </summary>
		public BookingTextCollection GetCollection()
		{
			if (this._coll == null)
			{
				this._coll = new BookingTextCollection();
				foreach(BookingTextProxyStub entity in this.Collection)
				{
					this._coll.AttachEntity(entity.Entity);
				}
			}
			
			return _coll;
		}
	}
	
	
}
