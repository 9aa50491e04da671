/*
 * Gives the Currency table its data-access layer on top of EntitySpaces. A collection base loads
 * through a lazily built, connection-bound query and saves through DalDBManager's retry path, and
 * a query base exposes one typed column item per field. XML-friendly proxy stubs wrap a single row
 * and a whole collection, and a metadata class describes the columns and provider maps. The
 * metadata singleton and both provider maps are built once by the static field initializers, so
 * the collection and the query read the same instance through Meta(). A collection goes to XML by
 * wrapping each row in a CurrencyProxyStub, and GetCollection rebuilds a CurrencyCollection by
 * attaching the stubs' entities back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalShared
{
	///<summary>
	/// Encapsulates the 'Currency' table for the main database
	///</summary>
	/// <remarks>
	/// <seealso cref="esCurrencyCollection" />
	///</remarks>
	[Serializable]
	public abstract class esCurrencyCollection : esEntityCollection<Currency>
	{
		/// <summary>
		/// Cached query, created by Query or GetDynamicQuery on first use or replaced by Load, and
		/// always passed through InitQuery before it is returned.
		/// </summary>
		private CurrencyQuery query;

		#region Protected Functions
		protected override IMetadata Meta { get { return CurrencyMetadata.Meta(); } }
		protected override string GetCollectionName()
		{
			return "CurrencyCollection";
		}
		#endregion

		[BrowsableAttribute(false)]
		public CurrencyQuery Query
		{
			// Builds the query on first read, so it is already hooked to this collection's load
			// callback and connection.
			get
			{
				if (this.query == null)
				{
					this.query = new CurrencyQuery();
					InitQuery(this.query);
				}
				return this.query;
			}
		}

		/// <summary>
		/// Replaces any earlier query with the caller's one, hooks it to this collection and loads
		/// through the Query getter, which now returns that same object; a null argument throws
		/// NullReferenceException inside InitQuery.
		/// </summary>
		public bool Load(CurrencyQuery query)
		{
			this.query = query;
			InitQuery(this.query);
			return this.Query.Load();
		}

		/// <summary>
		/// When true, Save hands the work to DalDBManager.SaveCollectionWithRetry; when false it
		/// does a plain base save.
		/// </summary>
		public bool RetryOperations = true;
		public override void Save()
		{
			// The flag is cleared before the hand-off so any call back into Save made during it
			// goes to base.Save rather than round again, and the finally restores it even when the
			// save throws.
			if (RetryOperations)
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

		#region Protected Functions
		/// <summary>
		/// Called by the base class to get the query it should run; builds and hooks one the same
		/// way as the Query getter if none exists yet.
		/// </summary>
		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new CurrencyQuery();
				this.InitQuery(this.query);
			}
			return this.query;
		}

		/// <summary>
		/// Routes query results to this collection's OnQueryLoaded and gives the query the
		/// collection's connection only when it has none, so a query that already carries its own
		/// connection keeps it.
		/// </summary>
		protected void InitQuery(CurrencyQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}
		/// <summary>
		/// A query of any type other than CurrencyQuery throws InvalidCastException here.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			InitQuery((CurrencyQuery)query);
		}
		#endregion

		protected esCurrencyCollection()
		{
		}
	}

	///<summary>
	/// Encapsulates the 'Currency' table for the main database
	///</summary>
	[Serializable]
	public abstract class esCurrencyQuery : esDynamicQuery
	{
		protected override IMetadata Meta { get { return CurrencyMetadata.Meta(); } }

		#region QueryItem Members
		/// <summary>
		/// Each column property returns a fresh esQueryItem bound to this query and typed to match
		/// the column metadata, for use in expressions such as Where conditions.
		/// </summary>
		public esQueryItem CurrencyID
		{
			get { return new esQueryItem(this, CurrencyMetadata.ColumnNames.CurrencyID, esSystemType.Int32); }
		}

		public esQueryItem IsoCode
		{
			get { return new esQueryItem(this, CurrencyMetadata.ColumnNames.IsoCode, esSystemType.String); }
		}

		public esQueryItem Name
		{
			get { return new esQueryItem(this, CurrencyMetadata.ColumnNames.Name, esSystemType.String); }
		}

		public esQueryItem Rate
		{
			get { return new esQueryItem(this, CurrencyMetadata.ColumnNames.Rate, esSystemType.Decimal); }
		}

		public esQueryItem LastUpdate
		{
			get { return new esQueryItem(this, CurrencyMetadata.ColumnNames.LastUpdate, esSystemType.DateTime); }
		}
		#endregion

		protected esCurrencyQuery()
		{
		}
	}

	#region Currency Proxy Stub
	/// <summary>
	/// This is a proxy 'stub' object which aids with exposing this
	/// object to XmlSerialization and Web Services. 
	/// </summary>
	[Serializable, XmlType("CurrencyProxyStub")]
	public class CurrencyProxyStub
	{
		/// <summary>
		/// Contains an instance of Currency,
		/// </summary>
		[NonSerialized, XmlIgnore, CLSCompliant(false)]
		public ZalroRix.Shared.DAL.DalShared.Currency entity;

		/// <summary>
		/// Same object as entity, held as the base type for row-state and column checks; every
		/// constructor and the Entity accessor set both together.
		/// </summary>
		[NonSerialized, XmlIgnore, CLSCompliant(false)]
		protected esEntity theEntity = null;

		/// <summary>
		/// When true, the nullable column getters return only columns listed in ModifiedColumns;
		/// see IncludeColumn.
		/// </summary>
		[NonSerialized, XmlIgnore]
		protected bool dirtyColumnsOnly = false;

		/// <summary>
		/// Constructs an instance of CurrencyProxyStub with a new Currency.
		/// </summary>
		public CurrencyProxyStub()
		{
			this.theEntity = this.entity = new Currency();
		}

		/// <summary>
		/// Constructs an instance of CurrencyProxyStub.
		/// </summary>
		public CurrencyProxyStub(Currency obj)
		{
			// A null obj leaves both fields null until the Entity getter creates a new Currency.
			this.theEntity = this.entity = obj as Currency;
		}

		public CurrencyProxyStub(Currency obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj as Currency;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}

		/// <summary>
		/// Converts the internal Proxy Stub into an Type Specific 'Currency' object
		/// </summary>
		/// <param name="entity">A CurrencyProxyStub.</param>
		public static implicit operator Currency(CurrencyProxyStub entity)
		{
			// this returns the internal esEntity object used by EntitySpaces
			return entity.Entity;
		}

		public Type GetEntityType()
		{
			return typeof(Currency);
		}

		///<summary>
		/// PrimaryKey: Currency.CurrencyID   
		///</summary>
		public int? CurrencyID
		{
			// For a deleted entity the key comes from the original column value, so a deleted row
			// still carries its key; the key ignores IncludeColumn and is sent even in
			// dirty-columns-only mode.
			get 
			{
				if(this.Entity.es.IsDeleted)
					return (int?)this.Entity.GetOriginalColumnValue("CurrencyID");
				else
					return this.Entity.CurrencyID;
			}
			set { Entity.CurrencyID = value; }
		}

		///<summary>
		/// Currency.IsoCode  This column is Nullable 
		///</summary>
		public string IsoCode
		{
			get 
			{
				// Example: with dirtyColumnsOnly true and ModifiedColumns holding only "Rate",
				// this returns null while Rate returns its value.
				if (this.IncludeColumn("IsoCode"))
					return this.Entity.IsoCode;
				else
					return null; 
			}
			set { Entity.IsoCode = value; }
		}

		///<summary>
		/// Currency.Name  This column is Nullable 
		///</summary>
		public string Name
		{
			get 
			{
				if (this.IncludeColumn("Name"))
					return this.Entity.Name;
				else
					return null; 
			}
			set { Entity.Name = value; }
		}

		///<summary>
		/// Currency.Rate  This column is Nullable 
		///</summary>
		public decimal? Rate
		{
			get 
			{
				if (this.IncludeColumn("Rate"))
					return this.Entity.Rate;
				else
					return null; 
			}
			set { Entity.Rate = value; }
		}

		///<summary>
		/// Currency.LastUpdate  This column is Nullable 
		///</summary>
		public DateTime? LastUpdate
		{
			get 
			{
				if (this.IncludeColumn("LastUpdate"))
					return this.Entity.LastUpdate;
				else
					return null; 
			}
			set { Entity.LastUpdate = value; }
		}

		/// <summary>
		/// Row state travels as the esDataRowState name, such as "Modified"; the setter rebuilds
		/// the state through TheRowState.
		/// </summary>
		public string esRowState
		{
			get { return this.TheRowState; }
			set { this.TheRowState = value; }
		}

		/// <summary>
		/// The setter appends to the entity's existing list rather than replacing it; a null value
		/// throws ArgumentNullException from List.AddRange.
		/// </summary>
		public List<string> ModifiedColumns
		{
			get { return this.Entity.es.ModifiedColumns; }
			set { this.Entity.es.ModifiedColumns.AddRange(value); }
		}

		/// <summary>
		/// Hidden from XML because XmlSerializer cannot handle a Dictionary; _x_ExtraColumns
		/// carries the same data in XML form.
		/// </summary>
		[XmlIgnore]
		public Dictionary<string, object> esExtraColumns
		{
			get { return this.Entity.GetExtraColumns(); }
			set { this.Entity.SetExtraColumns(value); }
		}

		[XmlArray("_x_ExtraColumns"), XmlArrayItem("_x_ExtraColumns", Type=typeof(DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				// Copies each extra column into a DictionaryEntry array in the dictionary's
				// enumeration order; an empty dictionary gives an empty array.
				Dictionary<string, object> extraColumns = this.Entity.GetExtraColumns();
				DictionaryEntry[] extraColumnEntries = new DictionaryEntry[extraColumns.Count];

				int x = 0;
				foreach (KeyValuePair<string, object> kp in extraColumns)
				{
					DictionaryEntry e = new DictionaryEntry();
					e.Key = kp.Key;
					e.Value = kp.Value;

					extraColumnEntries[x++] = e;
				}

				return extraColumnEntries;
			}
			set
			{
				// Rebuilds the dictionary from the array and replaces the entity's extra columns
				// in one call; a non-string key throws InvalidCastException.
				Dictionary<string, object> extraColumns = new Dictionary<string, object>();

				for (int i = 0; i < value.Length; i++)
				{
					// A repeated key throws ArgumentException from Dictionary.Add.
					extraColumns.Add((string)value[i].Key, value[i].Value);
				}

				this.Entity.SetExtraColumns(extraColumns);
			}
		}

		[XmlIgnore]
		public Currency Entity
		{
			get 
			{
				// Creates an empty Currency on demand, so this getter never returns null even
				// after deserialization or a null constructor argument.
				if (this.entity == null)
				{
					this.theEntity = this.entity = new Currency();
				}

				return this.entity;
			}
			// This setter changes both fields, so row-state and column checks read the new object.
			set { this.theEntity = this.entity = value; }
		}


		/// <summary>
		/// Reads theEntity directly, so it needs an entity already set by a constructor or by the
		/// Entity accessor.
		/// </summary>
		protected string TheRowState
		{
			get
			{
				return this.theEntity.es.RowState.ToString();
			}
			set
			{
				// Each case first calls AcceptChanges and then reapplies the wanted state; a
				// string that matches no case leaves the entity unchanged.
				switch (value)
				{
					case "Unchanged":
						{
							this.theEntity.AcceptChanges();
							break;
						}
					case "Added":
						{
							this.theEntity.AcceptChanges();
							this.theEntity.es.RowState = esDataRowState.Added;
							break;
						}
					case "Modified":
						{
							// The modified-column names are copied before AcceptChanges and added
							// back afterwards, so they are kept across the reset.
							List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
							this.theEntity.AcceptChanges();
							this.theEntity.es.RowState = esDataRowState.Modified;
							this.theEntity.es.ModifiedColumns.AddRange(modified);
							break;
						}
					case "Deleted":
						{
							this.theEntity.AcceptChanges();
							this.theEntity.MarkAsDeleted();
							break;
						}
				}
			}
		}

		/// <summary>
		/// In dirty-columns mode a column is included only if it is in ModifiedColumns, whether or
		/// not the row is deleted; otherwise every column is included unless the row is deleted.
		/// Example: a deleted row with dirtyColumnsOnly false returns null for IsoCode, Name, Rate
		/// and LastUpdate.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;

			if (this.dirtyColumnsOnly)
			{
				if (this.theEntity.es.ModifiedColumns != null &&
					this.theEntity.es.ModifiedColumns.Contains(columnName))
				{
					include = true;
				}
			}
			else
			{
				if (!this.theEntity.es.IsDeleted)
				{
					include = true;
				}
			}

			return include;
		}
	} // END CLASS - CurrencyProxyStub
	#endregion

	#region Currency Proxy Collection Stub
	/// <summary>
	/// This is a proxy 'collection stub' object which aids with exposing this
	/// object to XmlSerialization and Web Services. 
	/// 
	/// IMPORTANT -- READ THIS -- CurrencyCollectionProxyStub IS NOT THE SAME
	/// AS CurrencyCollection. IF YOU 
	/// WANT TO GET A CurrencyCollection CALL CurrencyCollectionProxyStub.GetCollection() 
	/// </summary>
	[Serializable, XmlType("CurrencyCollectionProxyStub")]
	public class CurrencyCollectionProxyStub
	{
		/// <summary>
		/// Internal collection of Currency. USE GetCollection()
		/// </summary>
		[NonSerialized, XmlIgnore]
		private ZalroRix.Shared.DAL.DalShared.CurrencyCollection _coll = null;

		/// <summary>
		/// Contains a collection of CurrencyProxyStub.
		/// </summary>
		public List<ZalroRix.Shared.DAL.DalShared.CurrencyProxyStub> Collection = new List<ZalroRix.Shared.DAL.DalShared.CurrencyProxyStub>();

		/// <summary>
		/// Leaves Collection empty; stubs can then be added to the public list before GetCollection
		/// is called.
		/// </summary>
		protected CurrencyCollectionProxyStub()
		{
		}

		/// <summary>
		/// Constructs an instance of CurrencyCollectionProxyStub.
		/// </summary>
		public CurrencyCollectionProxyStub(esEntityCollection<Currency> coll)
			: this(coll, false, false)
		{
		}

		/// <summary>
		/// Constructs an instance of CurrencyCollectionProxyStub.
		/// </summary>
		public CurrencyCollectionProxyStub(esEntityCollection<Currency> coll, bool dirtyRowsOnly)
			: this(coll, dirtyRowsOnly, false)
		{
		}

		/// <summary>
		/// Converts the internal Proxy Stub into a List of type CurrencyCollection
		/// </summary>
		/// <param name="proxyStubCollection"></param>
		public static implicit operator CurrencyCollection(CurrencyCollectionProxyStub proxyStubCollection)
		{
			// Goes through GetCollection, so every conversion returns the same cached
			// CurrencyCollection.
			return proxyStubCollection.GetCollection();
		}

		public Type GetEntityType()
		{
			return typeof(Currency);
		}

		/// <summary>
		/// Constructs an instance of CurrencyCollectionProxyStub.
		/// </summary>
		/// <param name="coll"></param>
		public CurrencyCollectionProxyStub(esEntityCollection<Currency> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			// Only Unchanged, Added and Modified rows are copied from the enumeration; rows in any
			// other state are skipped here, and deleted rows come from DeletedEntities after the
			// loop.
			foreach (Currency obj in coll)
			{
				switch (obj.RowState)
				{
					case esDataRowState.Unchanged:
						// Example: two unchanged rows, one modified row and one row in
						// DeletedEntities give four stubs, or two when dirtyRowsOnly is true, with
						// the modified row first and the deleted one last.
						if (!dirtyRowsOnly)
						{
							this.Collection.Add(new CurrencyProxyStub(obj, dirtyColumnsOnly));
						}
						break;

					case esDataRowState.Added:
					case esDataRowState.Modified:
						this.Collection.Add(new CurrencyProxyStub(obj, dirtyColumnsOnly));
						break;
				}
			}

			if (coll.es.DeletedEntities != null)
			{
				foreach (Currency obj in coll.es.DeletedEntities)
				{
					this.Collection.Add(new CurrencyProxyStub(obj, dirtyColumnsOnly));
				}
			}
		}

		/// <summary>
		/// Converts this ProxyStubCollection into an Strongly Typed Object of CurrencyCollection
		/// </summary>
		/// <returns></returns>
		public CurrencyCollection GetCollection()
		{
			// Built from the stubs on the first call and then cached, so stubs added to Collection
			// afterwards do not appear in the returned collection.
			if (this._coll == null)
			{
				this._coll = new ZalroRix.Shared.DAL.DalShared.CurrencyCollection();
				foreach (ZalroRix.Shared.DAL.DalShared.CurrencyProxyStub obj in this.Collection)
				{
					this._coll.AttachEntity(obj.Entity);
				}
			}

			return this._coll;
		}
	} // END CLASS - CurrencyCollectionProxyStub
	#endregion

	#region CurrencyMetadata
	/// <summary>
	/// Contains meta data for the 'Currency' table.
	/// </summary>
	[Serializable]
	public class CurrencyMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// Single shared instance, created by whichever static registration method runs first and
		/// returned by Meta().
		/// </summary>
		private static CurrencyMetadata meta;
		/// <summary>
		/// Maps a provider map name, "esDefault" or "SQLITE", to the method that builds that
		/// provider's metadata.
		/// </summary>
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;

		/// <summary>
		/// Builds the column list with ordinals 0 to 4; CurrencyID is the auto-increment primary
		/// key with precision 10, and IsoCode and Name allow 50 characters.
		/// </summary>
		protected CurrencyMetadata()
		{
			m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

			#region CurrencyID
			c = new esColumnMetadata(ColumnNames.CurrencyID, 0, typeof(int), esSystemType.Int32);
			c.PropertyName = PropertyNames.CurrencyID;
			c.IsInPrimaryKey = true;
			c.IsAutoIncrement = true;
			c.NumericPrecision = 10;
			this.m_columns.Add(c);
			#endregion

			#region IsoCode
			c = new esColumnMetadata(ColumnNames.IsoCode, 1, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.IsoCode;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
			#endregion
			
			#region Name
			c = new esColumnMetadata(ColumnNames.Name, 2, typeof(string), esSystemType.String);
			c.PropertyName = PropertyNames.Name;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
			#endregion
			
			#region Rate
			c = new esColumnMetadata(ColumnNames.Rate, 3, typeof(decimal), esSystemType.Decimal);
			c.PropertyName = PropertyNames.Rate;
			// Precision 8 with scale 4 leaves four digits before the point, so the largest value
			// is 9999.9999.
			c.NumericPrecision = 8;
			c.NumericScale = 4;
			c.IsNullable = true;
			m_columns.Add(c);
			#endregion
			
			#region LastUpdate
			c = new esColumnMetadata(ColumnNames.LastUpdate, 4, typeof(DateTime), esSystemType.DateTime);
			c.PropertyName = PropertyNames.LastUpdate;
			c.IsNullable = true;
			m_columns.Add(c);
			#endregion
		}

		/// <summary>
		/// Type initialization runs the registration methods before any static member is used, so
		/// this returns the instance they built.
		/// </summary>
		public static CurrencyMetadata Meta()
		{
			return meta;
		}

		public Guid DataID { get { return base.m_dataID; } }
		public bool MultiProviderMode { get { return true; } }
		public esColumnMetadataCollection Columns { get { return this.m_columns; } }

		#region Find Conditional Functions

		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// A name that was never registered throws KeyNotFoundException from the indexer; the
			// null branch is taken only for a stored null delegate.
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}

		#endregion

		#region Private Version Initialization

		/// <summary>
		/// Runs once as the initializer of _esDefault: under a lock on the type it creates the
		/// dictionary and the singleton if needed, registers esDefault, and calls it once so the
		/// map is built up front.
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
			lock(typeof(CurrencyMetadata))
			{
				if(CurrencyMetadata.mapDelegates == null)
				{
					CurrencyMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}

				if (CurrencyMetadata.meta == null)
				{
					CurrencyMetadata.meta = new CurrencyMetadata();
				}

				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}

		/// <summary>
		/// Builds the default provider map on the first call and caches it in
		/// m_providerMetadataMaps; later calls return the cached map. The local meta here shadows
		/// the static singleton field.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if (!this.m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


				// Database type names paired with .NET types for each column; the SQLITE map
				// differs only in using integer and numeric.
				meta.AddTypeMap("CurrencyID", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("IsoCode", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Rate", new esTypeMap("decimal", "System.Decimal"));
				meta.AddTypeMap("LastUpdate", new esTypeMap("datetime", "System.DateTime"));


				meta.Source = "Currency";
				meta.Destination = "Currency";
				
				// Stored procedure names used when access goes through stored procedures; both
				// provider maps share them.
				meta.spInsert = "proc_CurrencyInsert";				
				meta.spUpdate = "proc_CurrencyUpdate";		
				meta.spDelete = "proc_CurrencyDelete";
				meta.spLoadAll = "proc_CurrencyLoadAll";
				meta.spLoadByPrimaryKey = "proc_CurrencyLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}

		#endregion

		#region Private SQLITE Version Initialization

		/// <summary>
		/// Same registration as RegisterDelegateesDefault but for the SQLITE map; it runs second
		/// because static field initializers run in textual order.
		/// </summary>
		private static int RegisterDelegateSQLITE()
		{
			lock(typeof(CurrencyMetadata))
			{
				if(CurrencyMetadata.mapDelegates == null)
				{
					CurrencyMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}

				if (CurrencyMetadata.meta == null)
				{
					CurrencyMetadata.meta = new CurrencyMetadata();
				}

				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}
			return 0;
		}

		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if (!this.m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


				meta.AddTypeMap("CurrencyID", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("IsoCode", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Rate", new esTypeMap("numeric", "System.Decimal"));
				meta.AddTypeMap("LastUpdate", new esTypeMap("datetime", "System.DateTime"));


				meta.Source = "Currency";
				meta.Destination = "Currency";
				
				meta.spInsert = "proc_CurrencyInsert";				
				meta.spUpdate = "proc_CurrencyUpdate";		
				meta.spDelete = "proc_CurrencyDelete";
				meta.spLoadAll = "proc_CurrencyLoadAll";
				meta.spLoadByPrimaryKey = "proc_CurrencyLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}

		#endregion

		/// <summary>
		/// These initializers exist to run the two registrations during type initialization, in
		/// this order; their values are always 0.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
		static private int _SQLITE = RegisterDelegateSQLITE();

		/// <summary>
		/// Database column names, used as keys for column values and metadata.
		/// </summary>
		public class ColumnNames
		{
			public const string CurrencyID = "CurrencyID";
			public const string IsoCode = "IsoCode";
			public const string Name = "Name";
			public const string Rate = "Rate";
			public const string LastUpdate = "LastUpdate";
		}

		/// <summary>
		/// Names of the matching .NET properties; each equals the column name of the same field.
		/// </summary>
		public class PropertyNames
		{
			public const string CurrencyID = "CurrencyID";
			public const string IsoCode = "IsoCode";
			public const string Name = "Name";
			public const string Rate = "Rate";
			public const string LastUpdate = "LastUpdate";
		}
	}
	#endregion
}
