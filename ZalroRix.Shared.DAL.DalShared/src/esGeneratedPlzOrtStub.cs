/*
 * Carries PlzOrt rows across a serialization boundary: each PlzOrtProxyStub wraps one entity, and
 * its getters hand out column values filtered by IncludeColumn according to dirtyColumnsOnly and
 * the row state. On the receiving side the setters write values back into a fresh entity, and
 * esRowState replays the sent state through TheRowState. PlzOrtCollectionProxyStub picks stubs
 * from a collection by row state, appends the deleted entities, and GetCollection later attaches
 * each stub's entity to a new PlzOrtCollection. The entity and theEntity fields always point at
 * the same object and must be changed together.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZalroRix.Shared.DAL.DalShared
{
	/// <summary>
	/// Serializable proxy for moving a PlzOrt between tiers; it uses plain column name strings,
	/// which must match the column names.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(TypeName = @"PlzOrtProxyStub")]
	public class PlzOrtProxyStub {
		[NonSerialized] [System.Xml.Serialization.XmlIgnore] [CLSCompliant(false)]
		public ZalroRix.Shared.DAL.DalShared.PlzOrt entity;
		[NonSerialized] [System.Xml.Serialization.XmlIgnore] [CLSCompliant(false)]
		protected esEntity theEntity;
		/// <summary>
		/// Defaults to false, so a stub built without this flag sends every column unless the row
		/// is deleted.
		/// </summary>
		[NonSerialized] [System.Xml.Serialization.XmlIgnore] protected bool dirtyColumnsOnly;


		/// <summary>
		/// A parameterless constructor is what the XmlSerializer uses, so deserialized stubs start
		/// from a new empty PlzOrt that the setters then fill.
		/// </summary>
		public PlzOrtProxyStub () {
			this.theEntity = this.entity = new ZalroRix.Shared.DAL.DalShared.PlzOrt();
		}

		public PlzOrtProxyStub (ZalroRix.Shared.DAL.DalShared.PlzOrt obj)
		{
			this.theEntity = this.entity = obj;
		}

		public PlzOrtProxyStub (ZalroRix.Shared.DAL.DalShared.PlzOrt obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}

		/// <summary>
		/// Goes through Entity, so a stub whose entity field is null converts to a new empty
		/// PlzOrt.
		/// </summary>
		public static implicit operator ZalroRix.Shared.DAL.DalShared.PlzOrt(PlzOrtProxyStub entity)
		{
			return entity.Entity;
		}
		
		public Type GetEntityType()
		{
			return typeof(ZalroRix.Shared.DAL.DalShared.PlzOrt);
		}

	#region Properties	

		/// <summary>
		/// The key bypasses IncludeColumn, so it is sent even with dirtyColumnsOnly set or for a
		/// deleted row, where the other columns come out as null.
		/// </summary>
		public int?		PlzOrtID			
		{
			// A deleted row keeps its key only as the original value, so the key is read from
			// there.
			get { if(Entity.es.IsDeleted) return (int?)Entity.GetOriginalColumnValue("PlzOrtID"); else return Entity.PlzOrtID;}
			set { Entity.PlzOrtID = value; }	
		}

		public System.String		Plz			
		{
			get 
			{ 
				// With dirtyColumnsOnly an unmodified Plz goes out as null; a deleted row never
				// sends it.
				if(IncludeColumn("Plz"))
					return Entity.Plz;
				else
					return null;
			}
	  
			set { Entity.Plz = value; }
		}

		/// <summary>
		/// Follows the same rule as Plz, matching against the plain string "Ort".
		/// </summary>
		public System.String		Ort			
		{
			get 
			{ 
				if(IncludeColumn("Ort"))
					return Entity.Ort;
				else
					return null;
			}
	  
			set { Entity.Ort = value; }
		}

		/// <summary>
		/// Follows the same rule as Plz, matching against the plain string "Kanton".
		/// </summary>
		public System.String		Kanton			
		{
			get 
			{ 
				if(IncludeColumn("Kanton"))
					return Entity.Kanton;
				else
					return null;
			}
	  
			set { Entity.Kanton = value; }
		}	

		public string esRowState
		{
			get {return TheRowState;} 
			
			// The entity is reset with AcceptChanges before the sent state is applied.
			set 
			{
				TheRowState=value;
			}
		}

		/// <summary>
		/// Returns the entity's live list, so changes made through the getter alter the entity's
		/// own modified-column tracking.
		/// </summary>
		public List<string> ModifiedColumns
		{
			get
			{
				return Entity.es.ModifiedColumns;
			} 
			
			set 
			{
				Entity.es.ModifiedColumns.AddRange(value);
			}
		}

		/// <summary>
		/// Kept out of XML because XmlSerializer cannot write a Dictionary; the extra columns
		/// travel through the _x_ExtraColumns array instead.
		/// </summary>
		[XmlIgnore]
        public Dictionary<string, Object> esExtraColumns
        {
          get { return Entity.GetExtraColumns(); }
          set { Entity.SetExtraColumns(value); }
        }
		[XmlArray(@"_x_ExtraColumns")]
		[XmlArrayItem(@"_x_ExtraColumns", typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns {
	      get  {
			var cols = Entity.GetExtraColumns();
	      
	      // The array is sized to the dictionary's count and filled in enumeration order, for
	      // example two extra columns give entries at indexes 0 and 1.
	      System.Collections.DictionaryEntry[] dict = new System.Collections.DictionaryEntry[cols.Count];
	      int i = 0;
	      foreach (KeyValuePair<string, Object> column in cols)
	      {
				System.Collections.DictionaryEntry dictItem;
				dictItem = new System.Collections.DictionaryEntry();
				dictItem.Key=column.Key;
				dictItem.Value=column.Value;
				dict[i++] = dictItem;
	      }
	      return dict;
	    }
	    // Each value is stored as deserialized, whatever its type.
	    set {
	      global::System.Collections.Generic.Dictionary<string, object> dict = new global::System.Collections.Generic.Dictionary<string, object>();
		  for(int i = 0; i < value.Length; ++i) {
	        // Dictionary.Add throws ArgumentException if two entries carry the same key, and each
	        // key is cast to string.
	        dict.Add((string)value[i].Key,value[i].Value);
		  }
	      Entity.SetExtraColumns(dict);
	    }
	  }

	#endregion
		
		#region Helpers
		[XmlIgnore]
		public ZalroRix.Shared.DAL.DalShared.PlzOrt Entity
		{
			get
			{
				// Creates the entity on first use, so Entity never returns null.
				if(this.entity == null)
					this.theEntity = this.entity = new ZalroRix.Shared.DAL.DalShared.PlzOrt();
	
				return this.entity;
			}
			
			// Updates theEntity too, so row state and column checks use the new object.
			set
			{
				this.theEntity = this.entity = value;
			}
		}	

		protected string TheRowState
		{
			// Yields the enum name, such as "Modified", which is one of the strings the setter
			// understands.
			get { return this.theEntity.es.RowState.ToString(); }
			
			set 
			{
				// A string other than the four handled here leaves the entity as it is.
				if (value == "Unchanged")
				{
					this.theEntity.AcceptChanges();
				}	
				else 
				if (value == "Added")
				{
					// AcceptChanges first gives a clean baseline, and the state is then forced to
					// Added so the row is treated as new.
					this.theEntity.AcceptChanges();
					this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
				}	
				else
				if (value == "Modified")
				{
					// The modified-column names are copied before AcceptChanges and added back
					// afterwards, so the reset does not leave the row with an empty modified list.
					List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
					this.theEntity.AcceptChanges();
					this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
					this.theEntity.es.ModifiedColumns.AddRange(modified);
				}	
				else
				if (value == "Deleted")
				{
					this.theEntity.AcceptChanges();
					this.theEntity.MarkAsDeleted();
				}				
			}		
		}
		
		/// <summary>
		/// Modified columns only when dirtyColumnsOnly is set; otherwise all columns unless the row
		/// is deleted.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;
		
			// With dirtyColumnsOnly set the deleted flag is not checked, so a deleted row still
			// sends the columns listed as modified.
			if(this.dirtyColumnsOnly)
			{
				// A null modified list counts as nothing modified, so every filtered column goes
				// out as null.
				if(this.theEntity.es.ModifiedColumns != null)
				{
					if(this.theEntity.es.ModifiedColumns.Contains(columnName))
					{
						include = true;
					}
				}
			}
			else
			{
				if(!this.theEntity.es.IsDeleted)
				{
					include = true;
				}
			}
			
			return include;
		}
		#endregion
		
	}

	
	/// <summary>
	/// Serializable list of PlzOrt stubs taken from a collection by row state, which GetCollection
	/// turns back into a PlzOrtCollection.
	/// </summary>
	[Serializable]
	[XmlType(TypeName = @"PlzOrtCollectionProxyStub")]
	public class PlzOrtCollectionProxyStub
	{
	
		[NonSerialized] [System.Xml.Serialization.XmlIgnore] 
		private ZalroRix.Shared.DAL.DalShared.PlzOrtCollection _coll;

		/// <summary>
		/// A public field, so the XmlSerializer writes and reads the stubs through it.
		/// </summary>
		public global::System.Collections.Generic.List<ZalroRix.Shared.DAL.DalShared.PlzOrtProxyStub> Collection = new global::System.Collections.Generic.List<ZalroRix.Shared.DAL.DalShared.PlzOrtProxyStub>();
		
		#region Constructors
		protected  PlzOrtCollectionProxyStub()
		{
		}

		/// <summary>
		/// Takes every Added, Modified and Unchanged row, with every column included.
		/// </summary>
		public PlzOrtCollectionProxyStub(esEntityCollection<PlzOrt> coll)
			: this(coll, false, false)
		{
		 
		}

        public PlzOrtCollectionProxyStub(esEntityCollection<PlzOrt> coll, bool dirtyRowsOnly)
			: this(coll, dirtyRowsOnly, false)
		{
		}
	
		public static implicit operator ZalroRix.Shared.DAL.DalShared.PlzOrtCollection(PlzOrtCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		#endregion

		#region Methods
		public global::System.Type GetEntityType()
		{
			return typeof(ZalroRix.Shared.DAL.DalShared.PlzOrt);
		}

		/// <summary>
		/// Unchanged rows are dropped when dirtyRowsOnly is set; deleted rows are appended after
		/// the live ones.
		/// </summary>
		public PlzOrtCollectionProxyStub(esEntityCollection<PlzOrt> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach(ZalroRix.Shared.DAL.DalShared.PlzOrt entity in coll)
			{
				// Only the three cases below add a stub; a row in any other state falls through
				// the switch and is not carried.
				switch(entity.RowState)
				{
				   
				   case esDataRowState.Added: 
					   this.Collection.Add(new ZalroRix.Shared.DAL.DalShared.PlzOrtProxyStub(entity, dirtyColumnsOnly));
					   break;
					   
				   case esDataRowState.Modified:
			   
						this.Collection.Add(new ZalroRix.Shared.DAL.DalShared.PlzOrtProxyStub(entity, dirtyColumnsOnly));
						break;
				   
				   case esDataRowState.Unchanged:
					   
					   if(!dirtyRowsOnly)
					   {
					       this.Collection.Add(new ZalroRix.Shared.DAL.DalShared.PlzOrtProxyStub(entity, dirtyColumnsOnly));
					   }
					   break;
				}
			}
		   
			// Deleted entities are not enumerated with the collection, so they are read from
			// DeletedEntities and carried with the same dirtyColumnsOnly setting.
			if(coll.es.DeletedEntities != null)
			{
			   foreach(ZalroRix.Shared.DAL.DalShared.PlzOrt entity in coll.es.DeletedEntities)
			   {
				   this.Collection.Add(new ZalroRix.Shared.DAL.DalShared.PlzOrtProxyStub(entity, dirtyColumnsOnly));
			   }
			}
		}
		
		/// <summary>
		/// Cached after the first call; later changes to Collection are not reflected in it.
		/// </summary>
		public PlzOrtCollection GetCollection()
		{
			if(this._coll == null)
			{
				this._coll = new ZalroRix.Shared.DAL.DalShared.PlzOrtCollection();
			   
				foreach(ZalroRix.Shared.DAL.DalShared.PlzOrtProxyStub entityStub in this.Collection)
				{
					// Each stub's entity is attached in list order, so the rebuilt collection
					// keeps the row states restored by esRowState.
					this._coll.AttachEntity(entityStub.Entity);
				}
			}
			
			return this._coll;
		}
		#endregion
	}
}
