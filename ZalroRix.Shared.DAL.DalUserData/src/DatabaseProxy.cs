/*
 * Wraps EntitySpaces entities so they can cross a serialization boundary and be loaded or saved
 * through dynamic queries. Each proxy stub holds one entity and exposes its columns as
 * serializable properties, returning null for any column that IncludeColumn filters out, while row
 * state and extra columns travel as a string and a key/value array. The collection stubs choose
 * which rows of an entity collection to wrap by row state, and rebuild a collection from those
 * stubs on demand. The abstract es classes provide typed column accessors, a text-conversion
 * helper, lazily created queries that share the entity's connection, and a collection Save that
 * goes through a retry helper.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	#region VWPlannedTransactionDescriptionProxyStub
	/// <summary>
	/// For XML serialization the payload is the public proxy properties, esRowState and
	/// _x_ExtraColumns, because the entity fields themselves are marked XmlIgnore.
	/// </summary>
	[Serializable]
	[XmlType(TypeName = "VWPlannedTransactionDescriptionProxyStub")]
	public class VWPlannedTransactionDescriptionProxyStub
	{
		#region Static Methods
		/// <summary>
		/// Unwraps through Entity, so a stub whose entity field is null yields a new empty entity
		/// rather than null, while a null stub throws NullReferenceException.
		/// </summary>
		public static implicit operator VWPlannedTransactionDescription(VWPlannedTransactionDescriptionProxyStub entity)
		{
			return entity.Entity;
		}

		public Type GetEntityType()
		{
			return typeof(VWPlannedTransactionDescription);
		}
		#endregion

		#region Private / Internal variables
		/// <summary>
		/// Every assignment in this class sets entity and theEntity together. theEntity is typed as
		/// esEntity so the row-state and column bookkeeping can use base-class members.
		/// </summary>
		[NonSerialized] [XmlIgnore] [CLSCompliant(false)] public VWPlannedTransactionDescription entity;
		[NonSerialized] [XmlIgnore] [CLSCompliant(false)] protected esEntity theEntity;
		/// <summary>
		/// When true, the getters return only columns listed in the entity's ModifiedColumns. It is
		/// false by default and is not serialized, so a freshly deserialized stub returns all
		/// columns.
		/// </summary>
		[NonSerialized] [XmlIgnore] protected bool dirtyColumnsOnly;
		#endregion

		#region Constructor
		/// <summary>
		/// Serialization use only.
		/// </summary>
		public VWPlannedTransactionDescriptionProxyStub()
		{
			// Gives the serializer an entity to fill, so the property setters always have a
			// target.
			this.theEntity = this.entity = new VWPlannedTransactionDescription();
		}

		public VWPlannedTransactionDescriptionProxyStub(VWPlannedTransactionDescription obj)
		{
			this.theEntity = this.entity = obj;
		}

		public VWPlannedTransactionDescriptionProxyStub(VWPlannedTransactionDescription obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		#endregion

		#region Proxy Properties: VWPlannedTransactionDescription
		/// <summary>
		/// Each proxy property reads through IncludeColumn, so a filtered-out column appears as
		/// null to the serializer. Writes go straight to the entity whatever the filter says.
		/// </summary>
		public System.Nullable<System.Guid> PlannedTransactionId
		{
			get
			{
				if (this.IncludeColumn("PlannedTransactionId"))
					return this.Entity.PlannedTransactionId;
				else
					return null;
			}			
			set
			{
				this.Entity.PlannedTransactionId = value;
			}
		}
		public System.Nullable<System.Int32> SplitCount
		{
			get
			{
				if (this.IncludeColumn("SplitCount"))
					return this.Entity.SplitCount;
				else
					return null;
			}			
			set
			{
				this.Entity.SplitCount = value;
			}
		}
		public System.String Category
		{
			get
			{
				if (this.IncludeColumn("Category"))
					return this.Entity.Category;
				else
					return null;
			}			
			set
			{
				this.Entity.Category = value;
			}
		}
		public System.String CostCenter
		{
			get
			{
				if (this.IncludeColumn("CostCenter"))
					return this.Entity.CostCenter;
				else
					return null;
			}			
			set
			{
				this.Entity.CostCenter = value;
			}
		}
		public System.String Comment
		{
			get
			{
				if (this.IncludeColumn("Comment"))
					return this.Entity.Comment;
				else
					return null;
			}			
			set
			{
				this.Entity.Comment = value;
			}
		}
		#endregion

		#region Private Internal Methods
		/// <summary>
		/// This is just to keep everything consistent
		/// </summary>
		/// <returns>The DataTableState as a string</returns>
		protected string TheRowState
		{
			get
			{
				// The row state goes out as its enum name, which the setter below matches exactly.
				return this.theEntity.es.RowState.ToString();
			}
			
			set
			{
				// AcceptChanges runs first in every recognized case. Then Added or Modified is
				// assigned directly, and Deleted goes through MarkAsDeleted. Any other string,
				// including null, leaves the entity as it is.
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
                        this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = esDataRowState.Modified;
						break;

					case "Deleted":
                        this.theEntity.AcceptChanges();
						this.theEntity.MarkAsDeleted();
						break;

					default: break;
				}
			}
		}
		
			
		/// <summary>
		/// This is just a convenience method to determine if we're loading all columns
		/// or just the dirty ones.
		/// </summary>
		/// <param name="columnName">The column to check</param>
		/// <returns>true if the column should be included</returns>
		protected bool IncludeColumn(String columnName)
		{
			// With dirtyColumnsOnly set and ModifiedColumns holding only Comment, Comment is
			// included and Category is not, and a null ModifiedColumns includes nothing. Without
			// the flag every column is included unless the entity is deleted, in which case none
			// is.
			bool include = false;
            
			if(this.dirtyColumnsOnly)
			{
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

		#region Private Properties: esRowState
		/// <summary>
		/// Used internally!
		/// This property is used for serialization only.
		/// It is the string equivalent of the esRowState enumeration.
		/// </summary>
		public string esRowState
		{
			get
			{
				// Reading and writing pass through TheRowState, so deserializing this property
				// applies the state to the wrapped entity.
				return this.TheRowState;
			}
			
			set
			{
				this.TheRowState = value;
			}
		}

		/// <summary>
		/// The setter appends to the entity's list rather than replacing it, so names already
		/// present stay and duplicates are possible.
		/// </summary>
		private System.Collections.Generic.List<String> ModifiedColumns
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
		#endregion	

		#region esExtraColumns Support

		// This property just manages the serialization of the esExtraColumns
		[XmlIgnore]
		public System.Collections.Generic.Dictionary<String, object> esExtraColumns
		{
			// The dictionary is excluded from XML because XmlSerializer cannot handle dictionary
			// types. _x_ExtraColumns carries the same data as an array instead.
			get
			{
				return this.Entity.GetExtraColumns();
			}
			
			set
			{
				this.Entity.SetExtraColumns(value);
			}
		}

		// This property just manages the serialization of the esExtraColumns
		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns", typeof(DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns
		{
			// Copies each pair into a DictionaryEntry array sized to the count, so two extra
			// columns give a two-element array in the dictionary's enumeration order.
			get
			{
				System.Collections.Generic.Dictionary<String, object> extras = this.Entity.GetExtraColumns();				

				int i = 0;
				DictionaryEntry[] de = new DictionaryEntry[extras.Count];

				foreach(System.Collections.Generic.KeyValuePair<String, object> kvp in extras)
				{
					de[i] = new DictionaryEntry();			
					de[i].Key = kvp.Key;
					de[i].Value = kvp.Value;
					i++;
				}

				return de;
			}
			
			set
			{
                // Rebuilds a dictionary from the array. A repeated key makes Dictionary.Add throw
                // ArgumentException, and a key that is not a string throws InvalidCastException.
                System.Collections.Generic.Dictionary<String, object> map = new System.Collections.Generic.Dictionary<String, object>();

				for(int i = 0; i < value.Length; i++)
				{
					map.Add((String)value[i].Key, value[i].Value);
				}

				this.Entity.SetExtraColumns(map);
			}
		}			
		#endregion	

		#region IEntityProxyStub Members
		[XmlIgnore]
		public VWPlannedTransactionDescription Entity
		{
			get
			{
				// Creates an empty entity when the field is null, as it is after binary
				// deserialization since the field is NonSerialized, and keeps theEntity pointing
				// at the same object.
				if(this.entity == null)
					this.theEntity = this.entity = new VWPlannedTransactionDescription();
					
				return this.entity;
			}

			set
			{
				this.theEntity = this.entity = value;
			}
		}	
		#endregion
	}
	#endregion

	#region VWPlannedTransactionDescriptionCollectionProxyStub
	/// <summary>
	/// Serves as a DTO (Data Transfer Object) 
	/// </summary>
	[Serializable]
	[XmlType(TypeName = "VWPlannedTransactionDescriptionCollectionProxyStub")]
	public class VWPlannedTransactionDescriptionCollectionProxyStub
	{
		#region Constructors

		protected VWPlannedTransactionDescriptionCollectionProxyStub() 
		{
		}
		
		/// <summary>
		/// Wraps every Added, Modified and Unchanged row, plus the deleted entities, with all
		/// columns included.
		/// </summary>
		public VWPlannedTransactionDescriptionCollectionProxyStub(esEntityCollection<VWPlannedTransactionDescription> coll)
			: this(coll, false, false)
		{
		}

		public VWPlannedTransactionDescriptionCollectionProxyStub(esEntityCollection<VWPlannedTransactionDescription> coll, bool dirtyRowsOnly)
			: this(coll, dirtyRowsOnly, false)
		{
		}
		#endregion

		#region Static Methods
		/// <summary>
		/// Implicitly converts a VWPlannedTransactionDescriptionCollectionProxyStub into a 
		/// VWPlannedTransactionDescriptionCollection
		/// </summary>
		/// <param name="proxyStubCollection">The proxy stub to convert</param>
		/// <returns>the translated proxy stub collection</returns>
		public static implicit operator VWPlannedTransactionDescriptionCollection(VWPlannedTransactionDescriptionCollectionProxyStub proxyStubCollection)
		{
			// Delegates to GetCollection, so repeated conversions of the same stub return the same
			// cached collection.
			return proxyStubCollection.GetCollection();
		}
		#endregion

		public Type GetEntityType()
		{
			return typeof(VWPlannedTransactionDescription);
		}

		/// <summary>
		/// Added and Modified rows are wrapped regardless of dirtyRowsOnly, Unchanged rows only
		/// when it is false, and any other state in the main enumeration is skipped. Entities in
		/// DeletedEntities are appended afterward. With one Added row, one Unchanged row and one
		/// deleted entity, dirtyRowsOnly true gives two stubs and false gives three.
		/// </summary>
		public VWPlannedTransactionDescriptionCollectionProxyStub(esEntityCollection<VWPlannedTransactionDescription> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach(VWPlannedTransactionDescription entity in coll)
			{
				switch(entity.RowState)
				{
					case esDataRowState.Modified:
					case esDataRowState.Added:
						this.Collection.Add(new ZalroRix.Shared.DAL.DalUserData.VWPlannedTransactionDescriptionProxyStub(entity, dirtyColumnsOnly));
						break;

					case esDataRowState.Unchanged:
						if(!dirtyRowsOnly)
						{
							this.Collection.Add(new ZalroRix.Shared.DAL.DalUserData.VWPlannedTransactionDescriptionProxyStub(entity, dirtyColumnsOnly));
						}
						break;

					default:
						break;
				}
			}

			if(coll.es.DeletedEntities != null)
			{
				foreach (VWPlannedTransactionDescription entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new ZalroRix.Shared.DAL.DalUserData.VWPlannedTransactionDescriptionProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}
		
		/// <summary>
		/// Builds the collection on the first call by attaching each stub's entity, then caches it.
		/// Stubs added to Collection after that call do not appear in later results.
		/// </summary>
		public VWPlannedTransactionDescriptionCollection GetCollection()
		{
			if(this._coll == null)
			{
				this._coll = new VWPlannedTransactionDescriptionCollection();

				foreach(ZalroRix.Shared.DAL.DalUserData.VWPlannedTransactionDescriptionProxyStub entity in this.Collection)
				{
					this._coll.AttachEntity(entity.Entity);
				}
			}

			return this._coll;
		}

		#region Private member variables - DO NOT disturb!
		/// <summary>
		/// Cache for GetCollection. It is excluded from both serializers, so a deserialized stub
		/// rebuilds it from Collection.
		/// </summary>
		[NonSerialized] [XmlIgnore] private VWPlannedTransactionDescriptionCollection _coll;
		/// <summary>
		/// The serialized payload: one proxy stub per selected row, in the order the constructor
		/// chose.
		/// </summary>
		public System.Collections.Generic.List<ZalroRix.Shared.DAL.DalUserData.VWPlannedTransactionDescriptionProxyStub> Collection = new System.Collections.Generic.List<ZalroRix.Shared.DAL.DalUserData.VWPlannedTransactionDescriptionProxyStub>();
		#endregion
	}
	#endregion

	#region esVWSummeWaehrung
	/// <summary>
	/// Abstract entity with a text Currency column and a nullable double SumSaldo column. Both read
	/// and write through esEntity's typed column storage.
	/// </summary>
	[Serializable]
    [DataContract]
	public abstract class esVWSummeWaehrung : esEntity
	{
		[NonSerialized]
		private esStrings esstrings;
		
		[IgnoreDataMember]
		private VWSummeWaehrungQuery query;
		
		public esVWSummeWaehrung()
		{
		}
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.String Currency
		{
			get	{ return base.GetSystemString("Currency"); }
			
			// The change event fires only when SetSystemString returns true.
			set { if(base.SetSystemString("Currency", value)) OnPropertyChanged("Currency"); }
		}
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.Double? SumSaldo
		{
			get	{ return base.GetSystemDouble("SumSaldo"); }
			
			set { if(base.SetSystemDouble("SumSaldo", value)) OnPropertyChanged("SumSaldo"); }
		}
		
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys) 
				this.SetProperty(propertyName, values[propertyName]);
		}
		
		/// <summary>
		/// Routing: a name known to the metadata is a mapped column, a name that is not mapped but
		/// exists in the entity goes to SetColumn, and any other name throws.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
		
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				 #region String
				 // Null or string values go through str(), which parses text into the column's
				 // type. For SumSaldo, "12.5" becomes 12.5 under the current culture and ""
				 // becomes null.
				 if (value == null || value is System.String)
				 {	
						switch (name)
						{
							case "Currency":
								this.str().Currency = (string)value;
								break;
							case "SumSaldo":
								this.str().SumSaldo = (string)value;
								break;
							default:
								break;
						}
				 }					
				#endregion
				else
				{
						// Only the non-string column takes typed values. A Currency value of
						// another type matches no case and is ignored.
						switch (name)
						{
							case "SumSaldo":
					
										 // A SumSaldo of any type other than Double, such as Int32
										 // or Decimal, leaves the column unchanged, yet
										 // OnPropertyChanged below still fires.
										 if (value == null || value is System.Double)
											this.SumSaldo = (System.Double?)value;
										OnPropertyChanged("SumSaldo");
								break;
							default:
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
		/// Creates the text view on first use and reuses it afterward. The field is NonSerialized,
		/// so after binary deserialization it is rebuilt here.
		/// </summary>
		public esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}

			return esstrings;
		}

		protected override IMetadata Meta
		{
            get
            {
                return VWSummeWaehrungMetadata.Meta();
            }
		}		
		
		/// <summary>
		/// Created on first access and wired by InitQuery, so loads through this query fill this
		/// entity.
		/// </summary>
		public VWSummeWaehrungQuery Query
		{
			get
			{
				if(this.query == null)
				{
					this.query = new VWSummeWaehrungQuery();
					this.InitQuery(query);
				}
				return this.query;
			}
		}
		
		/// <summary>
		/// Replaces any earlier query with the one given before loading, so the Query property
		/// afterward returns that query. The result is whatever the query's Load returns.
		/// </summary>
		public bool Load(VWSummeWaehrungQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
			
		/// <summary>
		/// Routes loaded rows back through OnQueryLoaded. It lends the entity's connection only
		/// when the query has none, so a connection set on the query beforehand is kept.
		/// </summary>
		protected void InitQuery(VWSummeWaehrungQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}
		
		/// <summary>
		/// Text view of the entity's columns. Getters turn null into an empty string, and setters
		/// turn null or empty text into null and otherwise convert.
		/// </summary>
		public sealed class esStrings
		{		
			public esStrings(esVWSummeWaehrung entity)
			{
				this.entity = entity;
			}
		
		
			public System.String Currency
			{
				get 
				{
					System.String data = entity.Currency;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.Currency = null;
					else
						entity.Currency = Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Conversion uses the current culture in both directions, so "1,5" parses as 1.5 under
			/// a culture whose decimal separator is a comma. Unparsable text throws
			/// FormatException.
			/// </summary>
			public System.String SumSaldo
			{
				get 
				{
					System.Double? data = entity.SumSaldo;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.SumSaldo = null;
					else
						entity.SumSaldo = Convert.ToDouble(value);
				}
			}
			
		
			private esVWSummeWaehrung entity;
		}
	}
	#endregion

	#region esVWSummeWaehrungCollection
    /// <summary>
    /// Abstract collection of VWSummeWaehrung entities with its own lazily created query and a Save
    /// that goes through a retry helper.
    /// </summary>
    [Serializable]
	public abstract class esVWSummeWaehrungCollection : esEntityCollection<VWSummeWaehrung>
	{	
		private VWSummeWaehrungQuery query;

		protected override IMetadata Meta
		{
            get
            {
                return VWSummeWaehrungMetadata.Meta();
            }
		}
		
		#region Query Logic
		/// <summary>
		/// Fixed name handed to the EntitySpaces base for this collection.
		/// </summary>
		protected override string GetCollectionName()
		{
			return "VWSummeWaehrungCollection";
		}	
		
		[Browsable(false)]
		public VWSummeWaehrungQuery Query
		{
			get
			{
				if(this.query == null)
				{
					this.query = new VWSummeWaehrungQuery();
					this.InitQuery(query);
				}
				return this.query;
			}
		}
		
		/// <summary>
		/// Stores and wires the given query before loading it, so later access to Query returns the
		/// same object.
		/// </summary>
		public bool Load(VWSummeWaehrungQuery query)
		{			
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		/// <summary>
		/// Chooses the Save path: true goes through DalDBManager.SaveCollectionWithRetry, false
		/// goes straight to base.Save.
		/// </summary>
		public bool RetryOperations = true;

		public override void Save()
        {
            // The flag is cleared while the helper runs, so any Save on this collection during
            // that time takes the base.Save branch instead of re-entering the helper. The finally
            // block restores the flag even when the helper throws.
            if (RetryOperations)
            {
                this.RetryOperations = false;
                
                try
                {
                    ZalroRix.Shared.DAL.DalShared.DalDBManager.SaveCollectionWithRetry(this);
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
		
		/// <summary>
		/// Uses the same lazy creation as Query, so the base class and the Query property share one
		/// query object.
		/// </summary>
		protected override esDynamicQuery GetDynamicQuery()
		{
			if(this.query == null)
			{
				this.query = new VWSummeWaehrungQuery();
				this.InitQuery(query);
			}
			return this.query;
		}
		
		/// <summary>
		/// Sets the load callback to this collection and uses the collection's connection only if
		/// the query lacks one.
		/// </summary>
		protected void InitQuery(VWSummeWaehrungQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}
		
		#endregion
		
		/// <summary>
		/// Casts to VWSummeWaehrungQuery, so a query of another type throws InvalidCastException.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((VWSummeWaehrungQuery)query);
		}
	}
	#endregion
	
	#region esVWSummeWaehrungQuery
    /// <summary>
    /// Declares the queryable columns of VWSummeWaehrung against the same metadata the entity uses.
    /// </summary>
    [Serializable]
	public abstract class esVWSummeWaehrungQuery : esDynamicQuery 
	{
		protected override IMetadata Meta
		{
            get
            {
                return VWSummeWaehrungMetadata.Meta();
            }
		}
	
		/// <summary>
		/// Each access returns a new esQueryItem bound to this query by column name and type.
		/// </summary>
		public esQueryItem Currency
		{
			get { return new esQueryItem(this, "Currency", esSystemType.String); }
		}
		
		public esQueryItem SumSaldo
		{
			get { return new esQueryItem(this, "SumSaldo", esSystemType.Double); }
		}
		
	}
	#endregion

	#region VWSummeWaehrungProxyStub
	/// <summary>
	/// Serializable proxy for one VWSummeWaehrung, with the same column filtering, row-state and
	/// extra-column handling as the planned-transaction stub.
	/// </summary>
	[Serializable]
	[XmlType(TypeName = "VWSummeWaehrungProxyStub")]
	public class VWSummeWaehrungProxyStub
	{
		#region Static Methods
		public static implicit operator VWSummeWaehrung(VWSummeWaehrungProxyStub entity)
		{
			return entity.Entity;
		}

		public Type GetEntityType()
		{
			return typeof(VWSummeWaehrung);
		}
		#endregion

		#region Private / Internal variables
		[NonSerialized] [XmlIgnore] [CLSCompliant(false)] public VWSummeWaehrung entity;
		[NonSerialized] [XmlIgnore] [CLSCompliant(false)] protected esEntity theEntity;
		[NonSerialized] [XmlIgnore] protected bool dirtyColumnsOnly;
		#endregion

		#region Constructor
		/// <summary>
		/// Serialization use only.
		/// </summary>
		public VWSummeWaehrungProxyStub()
		{
			this.theEntity = this.entity = new VWSummeWaehrung();
		}

		public VWSummeWaehrungProxyStub(VWSummeWaehrung obj)
		{
			this.theEntity = this.entity = obj;
		}

		public VWSummeWaehrungProxyStub(VWSummeWaehrung obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		#endregion

		#region Proxy Properties: VWSummeWaehrung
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
		/// <summary>
		/// Returns null both for a filtered-out column and for an empty value, so a receiver cannot
		/// tell the two apart.
		/// </summary>
		public System.Double? SumSaldo
		{
			get
			{
				if (this.IncludeColumn("SumSaldo"))
					return this.Entity.SumSaldo;
				else
					return null;
			}			
			set
			{
				this.Entity.SumSaldo = value;
			}
		}
		#endregion

		#region Private Internal Methods
		/// <summary>
		/// This is just to keep everything consistent
		/// </summary>
		/// <returns>The DataTableState as a string</returns>
		protected string TheRowState
		{
			get
			{
				return this.theEntity.es.RowState.ToString();
			}
			
			set
			{
				// AcceptChanges runs before each recognized state is applied. An unrecognized or
				// null string changes nothing.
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
                        this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = esDataRowState.Modified;
						break;

					case "Deleted":
                        this.theEntity.AcceptChanges();
						this.theEntity.MarkAsDeleted();
						break;

					default: break;
				}
			}
		}
		
			
		/// <summary>
		/// This is just a convenience method to determine if we're loading all columns
		/// or just the dirty ones.
		/// </summary>
		/// <param name="columnName">The column to check</param>
		/// <returns>true if the column should be included</returns>
		protected bool IncludeColumn(String columnName)
		{
			// With the dirty-columns flag, only names in ModifiedColumns are included. Otherwise
			// every column is included unless the entity is deleted.
			bool include = false;
            
			if(this.dirtyColumnsOnly)
			{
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

		#region Private Properties: esRowState
		/// <summary>
		/// Used internally!
		/// This property is used for serialization only.
		/// It is the string equivalent of the esRowState enumeration.
		/// </summary>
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

		private System.Collections.Generic.List<String> ModifiedColumns
		{
			get
			{
                return this.Entity.es.ModifiedColumns;
			}
			
			set
			{
                // Appends to the entity's list rather than replacing it.
                this.Entity.es.ModifiedColumns.AddRange(value);
			}
		}
		#endregion	

		#region esExtraColumns Support

		// This property just manages the serialization of the esExtraColumns
		[XmlIgnore]
		public System.Collections.Generic.Dictionary<String, object> esExtraColumns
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

		// This property just manages the serialization of the esExtraColumns
		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns", typeof(DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				// One DictionaryEntry per extra column, in dictionary enumeration order.
				System.Collections.Generic.Dictionary<String, object> extras = this.Entity.GetExtraColumns();				

				int i = 0;
				DictionaryEntry[] de = new DictionaryEntry[extras.Count];

				foreach(System.Collections.Generic.KeyValuePair<String, object> kvp in extras)
				{
					de[i] = new DictionaryEntry();			
					de[i].Key = kvp.Key;
					de[i].Value = kvp.Value;
					i++;
				}

				return de;
			}
			
			set
			{
                // Duplicate keys throw ArgumentException from Dictionary.Add, and keys must be
                // strings.
                System.Collections.Generic.Dictionary<String, object> map = new System.Collections.Generic.Dictionary<String, object>();

				for(int i = 0; i < value.Length; i++)
				{
					map.Add((String)value[i].Key, value[i].Value);
				}

				this.Entity.SetExtraColumns(map);
			}
		}			
		#endregion	

		#region IEntityProxyStub Members
		[XmlIgnore]
		public VWSummeWaehrung Entity
		{
			get
			{
				// Recreates the entity when the field is null and keeps theEntity pointing at it.
				if(this.entity == null)
					this.theEntity = this.entity = new VWSummeWaehrung();
					
				return this.entity;
			}

			set
			{
				this.theEntity = this.entity = value;
			}
		}	
		#endregion
	}
	#endregion

	#region VWSummeWaehrungCollectionProxyStub
	/// <summary>
	/// Serves as a DTO (Data Transfer Object) 
	/// </summary>
	[Serializable]
	[XmlType(TypeName = "VWSummeWaehrungCollectionProxyStub")]
	public class VWSummeWaehrungCollectionProxyStub
	{
		#region Constructors

		protected VWSummeWaehrungCollectionProxyStub() 
		{
		}
		
		public VWSummeWaehrungCollectionProxyStub(esEntityCollection<VWSummeWaehrung> coll)
			: this(coll, false, false)
		{
		}

		public VWSummeWaehrungCollectionProxyStub(esEntityCollection<VWSummeWaehrung> coll, bool dirtyRowsOnly)
			: this(coll, dirtyRowsOnly, false)
		{
		}
		#endregion

		#region Static Methods
		/// <summary>
		/// Implicitly converts a VWSummeWaehrungCollectionProxyStub into a 
		/// VWSummeWaehrungCollection
		/// </summary>
		/// <param name="proxyStubCollection">The proxy stub to convert</param>
		/// <returns>the translated proxy stub collection</returns>
		public static implicit operator VWSummeWaehrungCollection(VWSummeWaehrungCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		#endregion

		public Type GetEntityType()
		{
			return typeof(VWSummeWaehrung);
		}

		/// <summary>
		/// Added and Modified rows are always wrapped, Unchanged rows only without dirtyRowsOnly,
		/// and deleted entities are appended last. dirtyColumnsOnly is passed through to each stub.
		/// </summary>
		public VWSummeWaehrungCollectionProxyStub(esEntityCollection<VWSummeWaehrung> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach(VWSummeWaehrung entity in coll)
			{
				switch(entity.RowState)
				{
					case esDataRowState.Modified:
					case esDataRowState.Added:
						this.Collection.Add(new ZalroRix.Shared.DAL.DalUserData.VWSummeWaehrungProxyStub(entity, dirtyColumnsOnly));
						break;

					case esDataRowState.Unchanged:
						if(!dirtyRowsOnly)
						{
							this.Collection.Add(new ZalroRix.Shared.DAL.DalUserData.VWSummeWaehrungProxyStub(entity, dirtyColumnsOnly));
						}
						break;

					default:
						break;
				}
			}

			if(coll.es.DeletedEntities != null)
			{
				foreach (VWSummeWaehrung entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new ZalroRix.Shared.DAL.DalUserData.VWSummeWaehrungProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}
		
		/// <summary>
		/// Built and cached on the first call, so the implicit conversion returns the same instance
		/// each time.
		/// </summary>
		public VWSummeWaehrungCollection GetCollection()
		{
			if(this._coll == null)
			{
				this._coll = new VWSummeWaehrungCollection();

				foreach(ZalroRix.Shared.DAL.DalUserData.VWSummeWaehrungProxyStub entity in this.Collection)
				{
					this._coll.AttachEntity(entity.Entity);
				}
			}

			return this._coll;
		}

		#region Private member variables - DO NOT disturb!
		[NonSerialized] [XmlIgnore] private VWSummeWaehrungCollection _coll;
		public System.Collections.Generic.List<ZalroRix.Shared.DAL.DalUserData.VWSummeWaehrungProxyStub> Collection = new System.Collections.Generic.List<ZalroRix.Shared.DAL.DalUserData.VWSummeWaehrungProxyStub>();
		#endregion
	}
	#endregion

	#region esVWAccountTransactionDescription
	/// <summary>
	/// Abstract entity with a Guid id, an integer split count and three text columns, using the
	/// same typed storage and change notification as the entity above.
	/// </summary>
	[Serializable]
    [DataContract]
	public abstract class esVWAccountTransactionDescription : esEntity
	{
		[NonSerialized]
		private esStrings esstrings;
		
		[IgnoreDataMember]
		private VWAccountTransactionDescriptionQuery query;
		
		public esVWAccountTransactionDescription()
		{
		}
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.Guid? AccountTransactionId
		{
			get	{ return base.GetSystemGuid("AccountTransactionId"); }
			
			set { if(base.SetSystemGuid("AccountTransactionId", value)) OnPropertyChanged("AccountTransactionId"); }
		}
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? SplitCount
		{
			get	{ return base.GetSystemInt32("SplitCount"); }
			
			set { if(base.SetSystemInt32("SplitCount", value)) OnPropertyChanged("SplitCount"); }
		}
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.String Category
		{
			get	{ return base.GetSystemString("Category"); }
			
			set { if(base.SetSystemString("Category", value)) OnPropertyChanged("Category"); }
		}
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.String CostCenter
		{
			get	{ return base.GetSystemString("CostCenter"); }
			
			set { if(base.SetSystemString("CostCenter", value)) OnPropertyChanged("CostCenter"); }
		}
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.String Comment
		{
			get	{ return base.GetSystemString("Comment"); }
			
			set { if(base.SetSystemString("Comment", value)) OnPropertyChanged("Comment"); }
		}
		
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys) 
				this.SetProperty(propertyName, values[propertyName]);
		}
		
		/// <summary>
		/// Same routing as the other entity: mapped names go to str() for null or string values and
		/// to typed setters otherwise, unmapped but existing columns go to SetColumn, and unknown
		/// names throw.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
		
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				 #region String
				 // SplitCount "3" becomes 3 and AccountTransactionId "" becomes null. Text that is
				 // not a valid Guid or integer throws from the converter.
				 if (value == null || value is System.String)
				 {	
						switch (name)
						{
							case "AccountTransactionId":
								this.str().AccountTransactionId = (string)value;
								break;
							case "SplitCount":
								this.str().SplitCount = (string)value;
								break;
							case "Category":
								this.str().Category = (string)value;
								break;
							case "CostCenter":
								this.str().CostCenter = (string)value;
								break;
							case "Comment":
								this.str().Comment = (string)value;
								break;
							default:
								break;
						}
				 }					
				#endregion
				else
				{
						// Only the Guid and Int32 columns take typed values. A non-string value
						// for Category, CostCenter or Comment is ignored.
						switch (name)
						{
							case "AccountTransactionId":
					
										 if (value == null || value is System.Guid)
											this.AccountTransactionId = (System.Guid?)value;
										OnPropertyChanged("AccountTransactionId");
								break;
							case "SplitCount":
					
										 // A long or short SplitCount is not an Int32 and leaves
										 // the column unchanged, though the change event below
										 // still fires.
										 if (value == null || value is System.Int32)
											this.SplitCount = (System.Int32?)value;
										OnPropertyChanged("SplitCount");
								break;
							default:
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
		/// One text view per entity, created on first use.
		/// </summary>
		public esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}

			return esstrings;
		}

		protected override IMetadata Meta
		{
            get
            {
                return VWAccountTransactionDescriptionMetadata.Meta();
            }
		}		
		
		public VWAccountTransactionDescriptionQuery Query
		{
			get
			{
				if(this.query == null)
				{
					this.query = new VWAccountTransactionDescriptionQuery();
					this.InitQuery(query);
				}
				return this.query;
			}
		}
		
		/// <summary>
		/// Stores and wires the given query, then loads through it.
		/// </summary>
		public bool Load(VWAccountTransactionDescriptionQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
			
		/// <summary>
		/// Sets the load callback and uses the entity's connection only when the query has none.
		/// </summary>
		protected void InitQuery(VWAccountTransactionDescriptionQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}
		
		public sealed class esStrings
		{		
			public esStrings(esVWAccountTransactionDescription entity)
			{
				this.entity = entity;
			}
		
		
			/// <summary>
			/// Text goes through the Guid constructor, which accepts the standard formats and
			/// throws FormatException otherwise. The getter returns the default hyphenated form.
			/// </summary>
			public System.String AccountTransactionId
			{
				get 
				{
					System.Guid? data = entity.AccountTransactionId;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.AccountTransactionId = null;
					else
						entity.AccountTransactionId = new System.Guid(value);
				}
			}
			
			/// <summary>
			/// Convert.ToInt32 throws OverflowException for text outside the Int32 range, such as
			/// "3000000000", and FormatException for non-numeric text.
			/// </summary>
			public System.String SplitCount
			{
				get 
				{
					System.Int32? data = entity.SplitCount;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.SplitCount = null;
					else
						entity.SplitCount = Convert.ToInt32(value);
				}
			}
			
			/// <summary>
			/// Setting an empty string stores null, so an empty Category reads back as an empty
			/// string but is null in the entity.
			/// </summary>
			public System.String Category
			{
				get 
				{
					System.String data = entity.Category;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.Category = null;
					else
						entity.Category = Convert.ToString(value);
				}
			}
			
			public System.String CostCenter
			{
				get 
				{
					System.String data = entity.CostCenter;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.CostCenter = null;
					else
						entity.CostCenter = Convert.ToString(value);
				}
			}
			
			public System.String Comment
			{
				get 
				{
					System.String data = entity.Comment;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.Comment = null;
					else
						entity.Comment = Convert.ToString(value);
				}
			}
			
		
			private esVWAccountTransactionDescription entity;
		}
	}
	#endregion
}
