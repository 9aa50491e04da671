/*
 * Wraps VWMandator entities and collections in serializable stubs. Each entity stub exposes the
 * entity's columns as plain properties filtered by IncludeColumn, carries its row state as text,
 * and turns its extra columns into a DictionaryEntry array that XmlSerializer can handle. The
 * collection stub chooses which entities to wrap by their row state and rebuilds a collection from
 * the stubs on demand. Both stubs convert implicitly back to their entity types.
 */
using System; 
using System.Data.Common; 
using System.Data.SqlTypes; 
using System.Collections; 
using System.Collections.Generic; 
using EntitySpaces.Core; 
using EntitySpaces.Interfaces;
using System.Xml.Serialization;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[XmlType("VWMandatorProxyStub")]
	public class VWMandatorProxyStub
	{
		/// <summary>
		/// Every constructor and the Entity accessor assign entity and theEntity together, to the
		/// same object.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		public VWMandator entity;

		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity;
		
		/// <summary>
		/// When true, the getters return only columns the entity has marked as modified; in this
		/// class only the three-argument constructor sets it.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly;

		public VWMandatorProxyStub()
		{
			this.theEntity = this.entity = new VWMandator();
		}
		
		public VWMandatorProxyStub(VWMandator obj)
		{
			this.theEntity = this.entity = obj;
		}
		
		public VWMandatorProxyStub(VWMandator obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		
		#region Implicit Conversion
		
		/// <summary>
		/// Allows us to implicitly convert this proxy stub back to an 
		/// <see cref="VWMandator"/> when it's been serialized
		/// </summary>
		/// <param name="entity">An instance of this proxy stub</param>
		public static implicit operator VWMandator(VWMandatorProxyStub entity)
		{
			return entity.Entity;
		}
		
		#endregion
		
		#region Accessor Method
		/// <summary>
		/// Retrieves the type of the entity.
		/// </summary>
		/// <returns>typeof(VWMandator)</returns>
		public Type GetEntityType()
		{
			return typeof(VWMandator);
		}
		#endregion
		
		#region Data Properties
		
		/// <summary>
		/// Returns null for a column that IncludeColumn excludes, so a filtered stub carries no
		/// value for it; the setter writes through without any filtering.
		/// </summary>
		public System.Int32? MandatorId
		{
			get	{ return IncludeColumn("MandatorId") ? Entity.MandatorId : null; }
			set { Entity.MandatorId = value; }
		}
		
		public System.String Name
		{
			get	{ return IncludeColumn("Name") ? Entity.Name : null; }
			set { Entity.Name = value; }
		}
		
		public System.Int32? Number
		{
			get	{ return IncludeColumn("Number") ? Entity.Number : null; }
			set { Entity.Number = value; }
		}
		
		public System.String Description
		{
			get	{ return IncludeColumn("Description") ? Entity.Description : null; }
			set { Entity.Description = value; }
		}
				
		public System.Int32? DBType
		{
			get	{ return IncludeColumn("DBType") ? Entity.DBType : null; }
			set { Entity.DBType = value; }
		}
				
		public System.String DBConnectionString
		{
			get	{ return IncludeColumn("DBConnectionString") ? Entity.DBConnectionString : null; }
			set { Entity.DBConnectionString = value; }
		}
				
		public System.Int32? AnzUser
		{
			get	{ return IncludeColumn("AnzUser") ? Entity.AnzUser : null; }
			set { Entity.AnzUser = value; }
		}
				
		public System.Int32? AnzContract
		{
			get	{ return IncludeColumn("AnzContract") ? Entity.AnzContract : null; }
			set { Entity.AnzContract = value; }
		}
				
		#endregion		

		#region Helper Properties
		
		/// <summary>
		/// Public read/write, so XmlSerializer carries the row state as text such as "Modified";
		/// assigning it applies the state through TheRowState.
		/// </summary>
		public string esRowState
		{
			get { return this.TheRowState; }
			set { this.TheRowState = value; }
		}
		
		private List<string> ModifiedColumns
		{
			get { return Entity.es.ModifiedColumns; }
			set { Entity.es.ModifiedColumns.AddRange(value); }
		}		

		[XmlIgnore]
		public Dictionary<string, object> esExtraColumns
		{
			get { return Entity.GetExtraColumns();  }
			set { Entity.SetExtraColumns(value); }
		}		
		
		/// <summary>
		/// Used internally by the XmlSerializer.
		/// </summary>
		[XmlArray("_x_ExtraColumns"), XmlArrayItem("_x_ExtraColumns", typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns
		{ 
			// Copies each extra column into a DictionaryEntry in the dictionary's enumeration
			// order; an entity with no extra columns yields an empty array.
			get 
			{ 
				Dictionary<string, object> colDict = Entity.GetExtraColumns();
				System.Collections.DictionaryEntry[] de = new System.Collections.DictionaryEntry[colDict.Count];
				int i = 0;
				foreach (KeyValuePair<string, object> kvp in colDict)
				{
					System.Collections.DictionaryEntry d = new System.Collections.DictionaryEntry();
					d.Key = kvp.Key;
					d.Value = kvp.Value;
					de[i++] = d;
				}				
				return de;
			}
			set 
			{ 
				// Rebuilds the dictionary from the array; a repeated key makes Dictionary.Add
				// throw ArgumentException.
				Dictionary<string, object> colDict = new Dictionary<string,object>();
				for (int i = 0; i < value.Length; i++)
				{
					// Each value is stored as it was read.
					colDict.Add((string)value[i].Key, value[i].Value);
				}		
				Entity.SetExtraColumns(colDict);
			}
		}
		
		/// <summary>
		/// Used internally by the XmlSerializer.
		/// </summary>
		[XmlIgnore]
		public VWMandator Entity
		{
			get
			{
				// Creates an empty entity when the field is null, for instance after Entity was
				// set to null, so reads on the stub still have an entity to use.
				if(this.entity == null)
					this.theEntity = this.entity = new VWMandator();
				
				return this.entity;
			}
			
			set
			{
				// Both fields are replaced, so row state and column filtering use the new entity.
				this.theEntity = this.entity = value;
			}
		}
		
		protected string TheRowState
		{
			get
			{
               	return theEntity.es.RowState.ToString();
            }
			
			set
			{
                // Each case first calls AcceptChanges to reset change tracking and then applies
                // the requested state; for example "Deleted" accepts the changes and then marks
                // the entity deleted. Any other text is ignored.
                switch(value)
				{
					case "Unchanged":
						theEntity.AcceptChanges();
						break;
						
					case "Added":	
						theEntity.AcceptChanges();
						theEntity.es.RowState = esDataRowState.Added;
						break;
						
					case "Modified":	
						theEntity.AcceptChanges();
						theEntity.es.RowState = esDataRowState.Modified;
						break;
						
					case "Deleted":	
						theEntity.AcceptChanges();
						theEntity.MarkAsDeleted();
						break;
				}
            }
		}

		#endregion
		
		#region Private Methods
		
		/// <summary>
		/// With dirtyColumnsOnly set, a column is included only if it is listed in ModifiedColumns,
		/// and a null list excludes every column. Otherwise every column is included unless the
		/// entity is deleted, so a deleted entity's stub returns null for all of its columns.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;
			if (this.dirtyColumnsOnly)
			{
				include = (theEntity.es.ModifiedColumns != null && 
						 theEntity.es.ModifiedColumns.Contains(columnName));
			}
			else
			{
				include = !theEntity.es.IsDeleted;
			}
			return include;
		}
		
		#endregion
	}
	
	[Serializable]
	[XmlType("VWMandatorCollectionProxyStub")]
	public class VWMandatorCollectionProxyStub
	{
		/// <summary>
		/// Holds the entity stubs chosen by the constructor; GetCollection attaches them in this
		/// order.
		/// </summary>
		public List<VWMandatorProxyStub> Collection = new List<VWMandatorProxyStub>();
		
		[NonSerialized]
		[XmlIgnore]
		private VWMandatorCollection _coll;

		protected VWMandatorCollectionProxyStub() { }
				
		public VWMandatorCollectionProxyStub(esEntityCollection<VWMandator> coll) : this(coll, false, false) { }
		
		public VWMandatorCollectionProxyStub(esEntityCollection<VWMandator> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false) { }
		
		#region Conversion Method
		
		/// <summary>
		/// Allows us to implicitly convert this proxy stub back to an 
		/// <see cref="VWMandatorCollection"/> when it has been serialized
		/// </summary>
		/// <param name="proxyStubCollection">An instance of this proxy collection</param>
		public static implicit operator VWMandatorCollection(VWMandatorCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
        #endregion
		
		#region Accessor Method
		/// <summary>
		/// Retrieves the type of the collection's entities.
		/// </summary>
		/// <returns>typeof(VWMandator)</returns>
		public Type GetEntityType()
		{
			return typeof(VWMandator);
		}
		#endregion
		
		#region Constructor
		
		/// <summary>
		/// Unchanged entities are kept only when dirtyRowsOnly is false, Added and Modified ones
		/// are always kept, and rows in other states are skipped; entities in DeletedEntities are
		/// appended last. For example, with dirtyRowsOnly true, a collection holding one Unchanged
		/// and one Modified entity plus one deleted entity gives two stubs.
		/// </summary>
		public VWMandatorCollectionProxyStub(esEntityCollection<VWMandator> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach (VWMandator entity in coll)
			{
				switch (entity.RowState)
				{
				case esDataRowState.Unchanged:
					if (!dirtyRowsOnly)
					{
						this.Collection.Add(new VWMandatorProxyStub(entity, dirtyColumnsOnly));
					}
					break;
				case esDataRowState.Added:
				case esDataRowState.Modified:
					this.Collection.Add(new VWMandatorProxyStub(entity, dirtyColumnsOnly));
					break;
				}
			}
			if (coll.es.DeletedEntities != null)
			{			
				foreach(VWMandator entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new VWMandatorProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}
		
		#endregion

		#region Convert Collection Proxy Stub to Collection
		
		public VWMandatorCollection GetCollection()
		{
			// Built once and cached, so stubs added to Collection after the first call do not
			// appear in the returned collection.
			if(this._coll == null)
			{
				this._coll = new VWMandatorCollection();
				
				foreach (VWMandatorProxyStub entityProxy in this.Collection)
				{	
					// Each stub's Entity is attached as it is; a stub without an entity
					// contributes a new empty one.
					this._coll.AttachEntity(entityProxy.Entity);
				}
			}
			return this._coll;
		}
		#endregion
	}

}
