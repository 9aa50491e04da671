/*
 * Wraps EDocPackage entities and collections in serializable proxy objects so they can be sent and
 * rebuilt elsewhere. EDocPackageProxyStub forwards each property to its wrapped entity, and its
 * getters return null for any column that IncludeColumn excludes. Row state travels as a string
 * through esRowState, and the extra-column dictionary is flattened into a DictionaryEntry array
 * because XmlSerializer cannot serialize a Dictionary. EDocPackageCollectionProxyStub picks
 * entities by row state when it is constructed. On the receiving side, GetCollection rebuilds an
 * EDocPackageCollection from the stubs once and caches it.
 */
using System;
using System.Collections.Generic;

namespace ZalroRix.Shared.DAL.DalUserData
{

	// Proxy Class
	[Serializable]
	[System.Xml.Serialization.XmlType("EDocPackageProxyStub")]
	public class EDocPackageProxyStub
	{
		#region Constructors
		
		/// <summary>
		/// Always the same object as theEntity. Both are excluded from serialization, so the
		/// entity's data travels only through the public properties.
		/// </summary>
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[System.CLSCompliant(false)]
		public EDocPackage entity;
		
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[System.CLSCompliant(false)]
		protected EntitySpaces.Core.esEntity theEntity;

		/// <summary>
		/// When true, getters return values only for modified columns. Because it is NonSerialized,
		/// a deserialized stub has it set to false.
		/// </summary>
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		protected bool dirtyColumnsOnly;

		public EDocPackageProxyStub()
		{
			this.theEntity = this.entity = new EDocPackage();
		}

		public EDocPackageProxyStub(EDocPackage obj)
		{
			this.theEntity = this.entity = obj;
		}

		public EDocPackageProxyStub(EDocPackage obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}

		/// <summary>
		/// Goes through Entity, so a stub whose entity is null yields a new empty EDocPackage. A
		/// null stub throws NullReferenceException.
		/// </summary>
		public static implicit operator EDocPackage(EDocPackageProxyStub entity)
		{
			return entity.Entity;
		}
		
		public System.Type GetEntityType()
		{
			return typeof(EDocPackage);
		}

		#endregion
	
		#region Properties

		/// <summary>
		/// Not filtered by IncludeColumn, so the key is always sent. For a deleted entity it reads
		/// the original column value instead of the current one.
		/// </summary>
		public System.Nullable<System.Guid> PackageId
		{
			get
			{
				if(this.Entity.es.IsDeleted)
					return (System.Nullable<System.Guid>)this.Entity.GetOriginalColumnValue("PackageId");
				else
					return this.Entity.PackageId;
			}
			set { this.Entity.PackageId = value; }
		}

		public System.String ValnerelClearingNo
		{
			get 
			{
				// IncludeColumn decides whether the value is sent. The same pattern is used by
				// every property below except PackageId.
				if(this.IncludeColumn("ValnerelClearingNo"))
					return this.Entity.ValnerelClearingNo;
				else
					return null;
			}
			set { this.Entity.ValnerelClearingNo = value; }
		}
		
		public System.String FileName
		{
			get 
			{
				if(this.IncludeColumn("FileName"))
					return this.Entity.FileName;
				else
					return null;
			}
			set { this.Entity.FileName = value; }
		}
		
		public System.Byte[] FileContent
		{
			get 
			{
				if(this.IncludeColumn("FileContent"))
					return this.Entity.FileContent;
				else
					return null;
			}
			set { this.Entity.FileContent = value; }
		}
		
		public System.Nullable<System.DateTime> DateTimeCreation
		{
			get 
			{
				if(this.IncludeColumn("DateTimeCreation"))
					return this.Entity.DateTimeCreation;
				else
					return null;
			}
			set { this.Entity.DateTimeCreation = value; }
		}
		
		public System.Nullable<System.DateTime> DateTimeDownload
		{
			get 
			{
				if(this.IncludeColumn("DateTimeDownload"))
					return this.Entity.DateTimeDownload;
				else
					return null;
			}
			set { this.Entity.DateTimeDownload = value; }
		}
		
		public System.Nullable<System.DateTime> DateTimeImport
		{
			get 
			{
				if(this.IncludeColumn("DateTimeImport"))
					return this.Entity.DateTimeImport;
				else
					return null;
			}
			set { this.Entity.DateTimeImport = value; }
		}
		
		public System.Nullable<System.Int32> DeliveryType
		{
			get 
			{
				if(this.IncludeColumn("DeliveryType"))
					return this.Entity.DeliveryType;
				else
					return null;
			}
			set { this.Entity.DeliveryType = value; }
		}
		
		public System.String Description
		{
			get 
			{
				if(this.IncludeColumn("Description"))
					return this.Entity.Description;
				else
					return null;
			}
			set { this.Entity.Description = value; }
		}
		
		public System.Nullable<System.Int32> MandatorId
		{
			get 
			{
				if(this.IncludeColumn("MandatorId"))
					return this.Entity.MandatorId;
				else
					return null;
			}
			set { this.Entity.MandatorId = value; }
		}

		public string esRowState
		{
			get { return this.TheRowState; }
			set { this.TheRowState = value; }
		}
		
		/// <summary>
		/// The setter appends to the existing list rather than replacing it, so names already
		/// present can appear twice.
		/// </summary>
		public System.Collections.Generic.List<string> ModifiedColumns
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

		[System.Xml.Serialization.XmlIgnore]
		public System.Collections.Generic.Dictionary<string, object> esExtraColumns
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
		/// Example: extra columns {"A":1,"B":2} become two DictionaryEntry items with the same keys
		/// and values. On the way back, a key that is not a string throws InvalidCastException, and
		/// a duplicate key makes Dictionary.Add throw.
		/// </summary>
		[System.Xml.Serialization.XmlArray("_x_ExtraColumns")]
		[System.Xml.Serialization.XmlArrayItem("_x_ExtraColumns", Type = typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				Dictionary<string, object> dict = this.Entity.GetExtraColumns();
				System.Collections.DictionaryEntry[] de = new System.Collections.DictionaryEntry[dict.Count];
				int index = 0;

		        foreach (KeyValuePair<string, object> kvp in dict)
		        {
					System.Collections.DictionaryEntry d = new System.Collections.DictionaryEntry();
					d.Key = kvp.Key;
					d.Value = kvp.Value;
					de[index] = d;
					
					index++;
		        }
				return de;
			}
			set
			{
				Dictionary<string, object> coll = new Dictionary<string, object>();
				for (int i = 0; i < value.Length; i++)
				{
					coll.Add(((string)value[i].Key), (value[i].Value));
				}
				this.Entity.SetExtraColumns(coll);
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public EDocPackage Entity
		{
			get
			{
				// Both this lazy path and the setter keep entity and theEntity pointing at the same
				// object.
				if(this.entity == null)
					this.theEntity = this.entity = new EDocPackage();
			
				return this.entity;
			}
			set
			{ 
				this.theEntity = this.entity = value; 
			}
		}

		/// <summary>
		/// Uses theEntity directly, without Entity's lazy creation. Strings that match no case are
		/// ignored and leave the state unchanged.
		/// </summary>
		protected string TheRowState
		{
			get
			{
				return this.theEntity.es.RowState.ToString();
			}
			set
			{		
				switch(value)
				{
					case "Unchanged":	this.theEntity.AcceptChanges();						
										break;
					case "Added":		this.theEntity.AcceptChanges();
										this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;									
										break;
					// The modified-column list is copied before AcceptChanges and added back after
					// the state is set to Modified, so the list present before this call stays on
					// the entity.
					case "Modified":	List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
										this.theEntity.AcceptChanges();
										this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
										this.theEntity.es.ModifiedColumns.AddRange(modified);
										break;
					case "Deleted":		this.theEntity.AcceptChanges();
										this.theEntity.MarkAsDeleted();									
										break;
				}
			}
		}

		/// <summary>
		/// Example: with dirtyColumnsOnly set to false on a deleted entity, every filtered getter
		/// returns null. With it set to true, only columns listed in ModifiedColumns are returned,
		/// even for a deleted entity.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;

			if(this.dirtyColumnsOnly)
			{
				if(this.theEntity.es.ModifiedColumns != null)
				{
					if(this.theEntity.es.ModifiedColumns.Contains(columnName))
						include = true;
				}
			}
			else if(!this.theEntity.es.IsDeleted)
			{
				include = true;
			}
			
			return include;
		}

		#endregion
	}

	[Serializable]
	[System.Xml.Serialization.XmlType("EDocPackageCollectionProxyStub")]
	public class EDocPackageCollectionProxyStub
	{
		#region Constructors
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private EDocPackageCollection _coll;
	    /// <summary>
	    /// The only serialized state of the collection stub; XmlSerializer writes each stub in it.
	    /// </summary>
	    public List<EDocPackageProxyStub> Collection = new List<EDocPackageProxyStub>();

		/// <summary>
		/// Parameterless constructor for serializers; it leaves Collection empty until
		/// deserialization fills it.
		/// </summary>
		protected EDocPackageCollectionProxyStub() { }

		public EDocPackageCollectionProxyStub(EntitySpaces.Core.esEntityCollection<EDocPackage> coll)
			: this(coll, false, false)
		{
		}

		public EDocPackageCollectionProxyStub(EntitySpaces.Core.esEntityCollection<EDocPackage> coll, bool dirtyRowsOnly)
			: this(coll, dirtyRowsOnly, false)
		{
		}

		public static implicit operator EDocPackageCollection(EDocPackageCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		
		public System.Type GetEntityType()
		{
			return typeof(EDocPackage);
		}

		/// <summary>
		/// Unchanged rows are added only when dirtyRowsOnly is false, Added and Modified rows are
		/// always added, and other states are skipped in the loop. Example: one unchanged, one
		/// modified and one deleted entity with dirtyRowsOnly true gives two stubs.
		/// </summary>
		public EDocPackageCollectionProxyStub(EntitySpaces.Core.esEntityCollection<EDocPackage> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach(EDocPackage entity in coll)
			{
				switch(entity.RowState)
				{
					case EntitySpaces.Interfaces.esDataRowState.Unchanged:
						if(!dirtyRowsOnly)
							this.Collection.Add(new EDocPackageProxyStub(entity, dirtyColumnsOnly));
						break;
					case EntitySpaces.Interfaces.esDataRowState.Added:
					case EntitySpaces.Interfaces.esDataRowState.Modified:
						this.Collection.Add(new EDocPackageProxyStub(entity, dirtyColumnsOnly));
						break;
				}
			}

			// Deleted entities are taken from DeletedEntities rather than from the main loop, so
			// removed rows are still sent.
			if(coll.es.DeletedEntities != null)
			{
				foreach(EDocPackage entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new EDocPackageProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}
		#endregion			

		/// <summary>
		/// Builds the collection on the first call and caches it. Stubs added to Collection after
		/// that first call are not reflected in the returned collection.
		/// </summary>
		public EDocPackageCollection GetCollection()
		{
			if(this._coll == null)
			{
				this._coll = new EDocPackageCollection(); 
				foreach(EDocPackageProxyStub entity in this.Collection)
				{
					this._coll.AttachEntity(entity.Entity);
				}
			}

			return this._coll;		
		}
	}
}
