/*
 * Wraps InfoUrl entities and collections in XML-serializable stubs for transfer. A single stub
 * exposes each column, hides deleted or unmodified columns as selected, and carries the row state,
 * modified columns and extra columns as serializable values. Setting the row state text rebuilds
 * the entity's state on the receiving side. The collection stub gathers rows by state, and
 * GetCollection turns the stubs back into one InfoUrlCollection.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable ]
	[XmlType("InfoUrlProxyStub")]
	public class InfoUrlProxyStub
	{
		/// <summary>
		/// entity and theEntity always point to the same object; theEntity is the esEntity view
		/// that the row-state and column helpers use.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		public InfoUrl entity;
		
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity;
		
		/// <summary>
		/// When true, only columns listed in ModifiedColumns are exposed through the getters below.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly;
		
						
		public InfoUrlProxyStub() 
		{ 
		    theEntity = entity = new InfoUrl();
		}

		public InfoUrlProxyStub(InfoUrl obj)
		{
			theEntity = entity = obj;
		}

		public InfoUrlProxyStub(InfoUrl obj, bool dirtyColumnsOnly)
		{
			theEntity = entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		
		/// <summary>
		/// Unwraps through Entity, so a stub with no entity yields a new empty InfoUrl.
		/// </summary>
		public static implicit operator InfoUrl(InfoUrlProxyStub entity) 
		{
			return entity.Entity;
		}

		public Type GetEntityType()
		{
		    return typeof(InfoUrl);
		}

		
		public Guid? InfoUrlId
		{
			get
			{
				// The key is not filtered by IncludeColumn; for a deleted row, the original value
				// is returned so the row can still be identified.
				if(Entity.es.IsDeleted)
                    return (Guid?)Entity.GetOriginalColumnValue("InfoUrlId");
    			
				return Entity.InfoUrlId;
			}
			
			set
			{
			    Entity.InfoUrlId = value;
			}
		}
		
		public String Key
		{
			get
			{
				// Returns null when IncludeColumn excludes the column, so it is left out of the
				// serialized output.
				if(!IncludeColumn("Key"))
    			    return null;
				
				return Entity.Key;
			}
			
			set	{ Entity.Key = value; }
		}
		
		public String Description
		{
			get
			{
				if(!IncludeColumn("Description"))
    			    return null;
				
				return Entity.Description;
			}
			
			set	{ Entity.Description = value; }
		}
		
		public String UrlDe
		{
			get
			{
				if(!IncludeColumn("UrlDe"))
    			    return null;
				
				return Entity.UrlDe;
			}
			
			set	{ Entity.UrlDe = value; }
		}
		
		public String UrlFr
		{
			get
			{
				if(!IncludeColumn("UrlFr"))
    			    return null;
				
				return Entity.UrlFr;
			}
			
			set	{ Entity.UrlFr = value; }
		}
		
		public String UrlIt
		{
			get
			{
				if(!IncludeColumn("UrlIt"))
    			    return null;
				
				return Entity.UrlIt;
			}
			
			set	{ Entity.UrlIt = value; }
		}
		
		public String UrlEn
		{
			get
			{
				if(!IncludeColumn("UrlEn"))
    			    return null;
				
				return Entity.UrlEn;
			}
			
			set	{ Entity.UrlEn = value; }
		}
		

		
		public string esRowState
		{
			get 
			{
				// Serialized as text such as "Modified"; assigning it rebuilds the entity's state
				// through TheRowState.
				return this.TheRowState;
			}
			
			set 
			{
				this.TheRowState = value;
			}
		}
						
		public List<string> ModifiedColumns
		{
			get { return this.Entity.es.ModifiedColumns; }
			set 
			{
				// The setter appends to the existing list and does not replace it.
				this.Entity.es.ModifiedColumns.AddRange(value);
			}
		}
		
		[XmlIgnore]
		public Dictionary<string, object> esExtraColumns
		{
			get { return this.Entity.GetExtraColumns(); }
			set { this.Entity.SetExtraColumns(value); }
		}

		/// <summary>
		/// Flattens the extra-column dictionary into DictionaryEntry items, because XmlSerializer
		/// cannot write a Dictionary.
		/// </summary>
		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns", Type = typeof(DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns
		{
			get 
			{
				Dictionary<string, object> extraColumns = this.Entity.GetExtraColumns();
				DictionaryEntry[] theValues = new DictionaryEntry[extraColumns.Count];
				
				int i = 0;
				foreach(KeyValuePair<string, object> pair in extraColumns)
				{
					DictionaryEntry de = new DictionaryEntry();
					de.Key = pair.Key;
					de.Value = pair.Value;
					theValues[i] = de;
					i++;
				}
				
				return theValues;
			}
			
			set 
			{
				Dictionary<string, object> dict = new Dictionary<string, object>();
				
				for(int i = 0; i < value.Length; i++)
				{
					// Each value is stored as it arrives; a repeated key throws in Add.
					dict.Add((string)value[i].Key, value[i].Value);
				}
				
				this.Entity.SetExtraColumns(dict);
			}			
		}
		
		[XmlIgnore]
		public InfoUrl Entity
		{
			get 
			{
				if(this.entity == null)
				{
				    theEntity = entity = new InfoUrl();
				}
				
				return this.entity;
			}
			
			set 
			{
			    // Both fields are replaced, so theEntity follows the new object.
			    theEntity = entity = value; 
			}
		}			
						
		protected string TheRowState
		{
			get 
			{
				return this.theEntity.es.RowState.ToString();
			}
			
			set 
			{
				// Each case first accepts changes to reset the entity, then applies the requested
				// state; an unrecognised string leaves the entity unchanged.
				switch(value)
				{
					case "Unchanged":
						this.theEntity.AcceptChanges();
						break;
					case "Added":
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = esDataRowState.Added;
						break;
					case "Modified":
						// The modified-column list is copied before AcceptChanges so it can be
						// added back once the row is marked Modified again.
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
		/// With dirtyColumnsOnly, a column is included only if it is in ModifiedColumns. Otherwise
		/// every column is included unless the entity is deleted.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;
			
			if(this.dirtyColumnsOnly)
			{
			    if (theEntity.es.ModifiedColumns != null)
			    {
                    if (theEntity.es.ModifiedColumns.Contains(columnName))
                        include = true;
			    }
			}
			else if (!theEntity.es.IsDeleted)
			{
				include = true;
			}
			
			return include;
		}
	}
}

namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable ]
	[XmlType("InfoUrlCollectionProxyStub")]
	public class InfoUrlCollectionProxyStub
	{
		/// <summary>
		/// Holds one stub per transferred row, and it is serialized in place of the collection.
		/// </summary>
		public List<InfoUrlProxyStub> Collection = new List<InfoUrlProxyStub>();
		
		[NonSerialized]
		[XmlIgnore]
		private InfoUrlCollection _coll;
		
		protected InfoUrlCollectionProxyStub() 
		{ 
		}
		
		public InfoUrlCollectionProxyStub(esEntityCollection<InfoUrl> coll)
			: this(coll, false, false) {}
		
		public InfoUrlCollectionProxyStub(esEntityCollection<InfoUrl> coll, bool dirtyRowsOnly)
			: this(coll, dirtyRowsOnly, false) {}

		/// <summary>
		/// Calls GetCollection, so repeated conversions return the same cached collection.
		/// </summary>
		public static implicit operator InfoUrlCollection(InfoUrlCollectionProxyStub proxyStubCollection) 
		{
			return proxyStubCollection.GetCollection();
		}
		
		public Type GetEntityType()
		{
		    return typeof(InfoUrl);
		}
		
		/// <summary>
		/// Modified and Added rows are always included and Unchanged rows only when dirtyRowsOnly
		/// is false. Other states are skipped here, and deleted rows come from DeletedEntities
		/// below.
		/// </summary>
		public InfoUrlCollectionProxyStub(esEntityCollection<InfoUrl> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach(InfoUrl entity in coll)
			{
				switch(entity.RowState) 
				{
					case EntitySpaces.Interfaces.esDataRowState.Modified:
						this.Collection.Add(new InfoUrlProxyStub(entity, dirtyColumnsOnly));
						break;
					case EntitySpaces.Interfaces.esDataRowState.Added:
						this.Collection.Add(new InfoUrlProxyStub(entity, dirtyColumnsOnly));
						break;
					case EntitySpaces.Interfaces.esDataRowState.Unchanged:
						if(!dirtyRowsOnly)
						{
							this.Collection.Add(new InfoUrlProxyStub(entity, dirtyColumnsOnly));
						}
						break;
				}
			}
			
			// Deleted entities are appended after the live rows and are always included, whatever
			// dirtyRowsOnly is set to.
			if(coll.es.DeletedEntities != null) 
			{
				foreach(InfoUrl entity in coll.es.DeletedEntities) 
				{
					this.Collection.Add(new InfoUrlProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}
		
		/// <summary>
		/// Builds the collection once from the stubs, attaching each stub's entity; stubs added to
		/// Collection after the first call do not appear in it.
		/// </summary>
		public InfoUrlCollection GetCollection()
		{
			if(this._coll == null)
			{
				this._coll = new InfoUrlCollection();
				
				foreach(InfoUrlProxyStub stub in this.Collection)
				{
					this._coll.AttachEntity(stub.Entity);
				}
			}
			
			return this._coll; 
		}
	}
}
