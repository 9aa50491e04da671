/*
 * Maps the VWLastBookingPerMonth source and its five columns (AccountId, Year, Month, BookingDate
 * and TxIdIntraDay) onto EntitySpaces entity, collection, query and metadata types. Entities and
 * collections create a VWLastBookingPerMonthQuery lazily, point its load callback at themselves,
 * and hand it their own connection when it has none. Loads and collection saves go through
 * DalDBManager's retry helpers. Column and provider type information comes from one static
 * VWLastBookingPerMonthMetadata instance, which the static field initializers build with maps for
 * the esDefault and SQLITE providers. Proxy stub classes copy entities and collections into an
 * XML-serializable form, optionally limited to dirty rows or modified columns, and turn back into
 * entity objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Encapsulates the 'VWLastBookingPerMonth' table
	/// </summary>

	[Serializable]
	[System.Diagnostics.DebuggerDisplay("Query = {Parse()}")]
	public class VWLastBookingPerMonthQuery : esVWLastBookingPerMonthQuery
	{
		/// <summary>
		/// Sets no connection here; when an entity or collection adopts the query through
		/// InitQuery, that owner's connection is copied in if the query still has none.
		/// </summary>
		public VWLastBookingPerMonthQuery()
		{
		}

		/// <summary>
		/// DalDBManager sets the connection string on the query's connection for the database
		/// chosen by kindOfDB before the query is used.
		/// </summary>
		public VWLastBookingPerMonthQuery(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(es2.Connection, kindOfDB);
		}

		/// <summary>
		/// Same as the kindOfDB overload, with dbOpenMode also passed on to DalDBManager.
		/// </summary>
		public VWLastBookingPerMonthQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(es2.Connection, kindOfDB, dbOpenMode);
		}

		/// <summary>
		/// The alias names this query when it is joined into another query.
		/// </summary>
		public VWLastBookingPerMonthQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

		/// <summary>
		/// The load runs inside DalDBManager.LoadWithRetry, which receives base.Load as the
		/// operation to perform; the returned flag is whatever that helper reports.
		/// </summary>
		public override bool Load()
		{

			return DalDBManager.LoadWithRetry(this, base.Load);
		}

		protected override string GetQueryName()
		{
			return "VWLastBookingPerMonthQuery";
		}

		/// <summary>
		/// Serializes the full query definition to an XML string with the EntitySpaces serializer;
		/// the reverse cast below reads it back, so the pair lets a query travel as text.
		/// </summary>
		public static explicit operator string(VWLastBookingPerMonthQuery query)
		{
			return EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.ToXml(query);
		}

		/// <summary>
		/// Rebuilds a query object from XML produced by the string cast above.
		/// </summary>
		public static explicit operator VWLastBookingPerMonthQuery(string query)
		{
			return (VWLastBookingPerMonthQuery)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(VWLastBookingPerMonthQuery));
		}
	}
}
namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Typed base for one row. Each property reads and writes its column through esEntity's typed
	/// get and set helpers, and raises OnPropertyChanged only when the set helper returns true.
	/// </summary>
	[Serializable]
	[System.Runtime.Serialization.DataContractAttribute]
	public abstract class esVWLastBookingPerMonth : esEntity
	{
		/// <summary>
		/// Created on first use by str() and marked NonSerialized, so it is null after
		/// deserialization and str() simply builds a new one.
		/// </summary>
		[NonSerialized]
		private esVWLastBookingPerMonth.esStrings esstrings;

		public esVWLastBookingPerMonth()
		{
		}

		/// <summary>
		/// EmitDefaultValue=false leaves a null value out of data-contract output; the other four
		/// column properties are marked the same way.
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]

		public virtual Guid? AccountId
		{
			get
			{
				return base.GetSystemGuid("AccountId");
			}
			set
			{
				if (base.SetSystemGuid("AccountId", value))
				{
					this.OnPropertyChanged("AccountId");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]

		public virtual Int32? Year
		{
			get
			{
				return base.GetSystemInt32("Year");
			}
			set
			{
				if (base.SetSystemInt32("Year", value))
				{
					this.OnPropertyChanged("Year");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]

		public virtual Int32? Month
		{
			get
			{
				return base.GetSystemInt32("Month");
			}
			set
			{
				if (base.SetSystemInt32("Month", value))
				{
					this.OnPropertyChanged("Month");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]

		public virtual DateTime? BookingDate
		{
			get
			{
				return base.GetSystemDateTime("BookingDate");
			}
			set
			{
				if (base.SetSystemDateTime("BookingDate", value))
				{
					this.OnPropertyChanged("BookingDate");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]

		public virtual Int32? TxIdIntraDay
		{
			get
			{
				return base.GetSystemInt32("TxIdIntraDay");
			}
			set
			{
				if (base.SetSystemInt32("TxIdIntraDay", value))
				{
					this.OnPropertyChanged("TxIdIntraDay");
				}
			}
		}

		/// <summary>
		/// Applies each key through SetProperty in the dictionary's enumeration order, so an
		/// unknown key throws after the earlier keys have already been applied.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		/// <summary>
		/// Names are resolved in order: a mapped property name is handled by value type, then a
		/// name the entity holds as an extra column goes to SetColumn, and anything else throws.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null and string values go through the esStrings wrapper, which parses text; for
				// example SetProperty("Year", "2024") stores 2024, while "" or null stores null.
				if (value == null || value is string)
				{
					switch (name)
					{
						case "AccountId": this.str().AccountId = (string)value; break;
						case "Year": this.str().Year = (string)value; break;
						case "Month": this.str().Month = (string)value; break;
						case "BookingDate": this.str().BookingDate = (string)value; break;
						case "TxIdIntraDay": this.str().TxIdIntraDay = (string)value; break;
					}
				}
				else
				{
					// Non-string values are assigned through the typed properties when their
					// runtime type matches the column, such as a boxed Int32 for Month or a Guid
					// for AccountId.
					switch (name)
					{
						case "AccountId": if (value == null || value is Guid) this.AccountId = (Guid?)value; OnPropertyChanged("AccountId"); break;
						case "Year": if (value == null || value is Int32) this.Year = (Int32?)value; OnPropertyChanged("Year"); break;
						case "Month": if (value == null || value is Int32) this.Month = (Int32?)value; OnPropertyChanged("Month"); break;
						case "BookingDate": if (value == null || value is DateTime) this.BookingDate = (DateTime?)value; OnPropertyChanged("BookingDate"); break;
						case "TxIdIntraDay": if (value == null || value is Int32) this.TxIdIntraDay = (Int32?)value; OnPropertyChanged("TxIdIntraDay"); break;
					}
				}
			}
			else if (this.ContainsColumn(name))
				this.SetColumn(name, value);
			else
				throw new Exception("SetProperty Error: '" + name + "' not found");
		}


		/// <summary>
		/// Useful for very advanced custom development, and for strongly typed objects to outside applications
		/// other than .NET, for instance Web Services - allows loosely-typed access.
		/// 
		/// The <c>esStrings</c> collection is similar to the <c>es</c> property but where the <c>es</c> property
		/// will return properly typed objects the <c>esStrings</c> collection will return all values as strings.
		/// 
		/// <code>
		/// Employees myEmployee = new Employees();
		/// if(myEmployee.LoadByPrimaryKey())
		/// {
		///   DateTime dt = myEmployee.es.HireDate;
		///   string dt2 = myEmployee.str.HireDate;
		/// }
		/// </code>
		/// </summary>
		public esStrings str()
		{
			// The wrapper is built once per entity and reused; it holds no values of its own and
			// reads and writes straight through to this entity.
			if (esstrings == null)
			{
				esstrings = new esVWLastBookingPerMonth.esStrings(this);
			}

			return esstrings;
		}
		/// <summary>
		/// The entity and collection classes both read this same static metadata instance.
		/// </summary>
		protected override IMetadata Meta
		{
			get
			{
				return VWLastBookingPerMonthMetadata.Meta();
			}
		}
		
		#region Query Logic
		/// <summary>
		/// Provides direct access to the query object that was used to load this entity.
		/// NOTE: This is generally not needed.
		/// </summary>
		public VWLastBookingPerMonthQuery Query
		{
			get
			{
	            // The query is made on first access and initialized once; Load(query) below
	            // replaces it.
	            if(query == null)
	            {
	                query = new VWLastBookingPerMonthQuery();
				    this.InitQuery(query);
	    		}
				
				return query;
			}
		}
		
		/// <summary>
		/// Loads an entity from a previously defined query.
		/// </summary>
		/// <param name="query">The query to load this entity from.</param>
		/// <returns>True if entity was successfully loaded from the database.</returns>
		public bool Load(VWLastBookingPerMonthQuery query)
		{
			// The passed query replaces any earlier one, so Query returns it afterwards. InitQuery
			// must run before Load so that the load callback and connection are in place.
			this.query = query;
			this.InitQuery(this.query);
			
			return this.Query.Load();
		}
		
		[System.Runtime.Serialization.IgnoreDataMember]
		private VWLastBookingPerMonthQuery query;

		/// <summary>
		/// Points the query's load callback at this entity's OnQueryLoaded. It copies the entity's
		/// connection only when the query has none, so a connection already set on the query is
		/// kept.
		/// </summary>
		protected void InitQuery(VWLastBookingPerMonthQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
            if (!query.es2.HasConnection)
                query.es2.Connection = ((IEntity)this).Connection;
		}
		#endregion
		
		#region esStrings
		/// <summary>
		/// Used internally by the entity's hierarchical properties.
		/// </summary>
		public sealed class esStrings
		{
			/// <summary>
			/// Wraps one entity; every property converts on each access, so nothing is cached here.
			/// </summary>
			public esStrings(esVWLastBookingPerMonth entity)
			{
				this.entity = entity;
			}
			public System.String AccountId
			{
				get
				{
					// A null Guid reads as an empty string rather than null; the other string
					// getters follow the same rule.
					Guid? data = entity.AccountId;
					return data == null ? String.Empty : Convert.ToString(data);
				}

				set
				{
					// Null or empty text clears the column; any other text goes to Guid.Parse,
					// which throws FormatException for text that is not a GUID.
					if(value == null || value.Length == 0)
						entity.AccountId = null;
					else
						entity.AccountId = Guid.Parse(value);
				}
			}
			public System.String Year
			{
				get
				{
					Int32? data = entity.Year;
					return data == null ? String.Empty : Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0)
						entity.Year = null;
					else
					{
						// Convert.ToInt32 throws FormatException for non-numeric text such as
						// "12a", and OverflowException for values beyond the Int32 range.
						entity.Year = Convert.ToInt32(value);
					}
				}
			}
			public System.String Month
			{
				get
				{
					Int32? data = entity.Month;
					return data == null ? String.Empty : Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0)
						entity.Month = null;
					else
					{
						entity.Month = Convert.ToInt32(value);
					}
				}
			}
			public System.String BookingDate
			{
				get
				{
					DateTime? data = entity.BookingDate;
					// Convert.ToString here and Convert.ToDateTime in the setter use the current
					// culture, so the text form of BookingDate depends on the thread's culture,
					// and text written under one culture may not parse under another.
					return data == null ? String.Empty : Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0)
						entity.BookingDate = null;
					else
					{
						entity.BookingDate = Convert.ToDateTime(value);
					}
				}
			}
			public System.String TxIdIntraDay
			{
				get
				{
					Int32? data = entity.TxIdIntraDay;
					return data == null ? String.Empty : Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0)
						entity.TxIdIntraDay = null;
					else
					{
						entity.TxIdIntraDay = Convert.ToInt32(value);
					}
				}
			}

			private esVWLastBookingPerMonth entity;
		}
		#endregion
		

	}
}
namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Typed collection base that shares the entity's metadata and query setup and routes Save
	/// through DalDBManager's retry logic.
	/// </summary>
	[Serializable]
	public abstract class esVWLastBookingPerMonthCollection : esEntityCollection<VWLastBookingPerMonth>
	{	
		protected override IMetadata Meta
		{
			get
			{
				return ZalroRix.Shared.DAL.DalUserData.VWLastBookingPerMonthMetadata.Meta();
			}
		}
			
		protected override string GetCollectionName()
		{
			return "VWLastBookingPerMonthCollection";
		}

		#region Querying
		
        /// <summary>
        /// One query per collection, created on demand by Query or GetDynamicQuery, or replaced by
        /// Load(query).
        /// </summary>
        private VWLastBookingPerMonthQuery query;
		
		[System.ComponentModel.Browsable(false)]
        public VWLastBookingPerMonthQuery Query
        {
			get
			{
	            if(query == null)
	            {
	                query = new VWLastBookingPerMonthQuery();
				    this.InitQuery(query);
	    		}
				return query;
			}
		}
	
		/// <summary>
		/// Loads an entity collection from a previously defined query.
		/// </summary>
		/// <param name="query">The query to load this entity collection from.</param>
		/// <returns>True if collection was successfully loaded from the database.</returns>
		public bool Load(VWLastBookingPerMonthQuery query)
		{
			// Same order as the entity's Load: store the query, initialize it, then load.
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

		#endregion
		
        /// <summary>
        /// Public switch that also acts as a guard: it is false while a retried save runs, so any
        /// Save call made during that time goes straight to base.Save instead of starting another
        /// retry loop.
        /// </summary>
        public bool RetryOperations = true;
        public override void Save()
        {
        	// Example: Save with the flag true clears it, calls SaveCollectionWithRetry, and any
        	// Save reached from inside that call takes the else branch. The finally restores true
        	// even if the save throws. If a caller sets the flag to false, every Save is a plain
        	// base.Save.
        	if (this.RetryOperations)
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

        
		/// <summary>
		/// EntitySpaces asks for the query through this hook; it returns the same lazily created
		/// instance as Query.
		/// </summary>
		protected override EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
		    	this.query = new VWLastBookingPerMonthQuery();
				this.InitQuery(this.query);
			}
			return this.query;
		}
		
		protected void InitQuery(VWLastBookingPerMonthQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			if (!query.es2.HasConnection)
                query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		
        /// <summary>
        /// Receives a query built elsewhere by EntitySpaces; the cast throws InvalidCastException
        /// if it is not a VWLastBookingPerMonthQuery.
        /// </summary>
        protected override void HookupQuery(esDynamicQuery query)
        {
            this.InitQuery((VWLastBookingPerMonthQuery)query);
        }
        
	}


	/// <summary>
	/// Each column property returns a new esQueryItem bound to this query, with its column name
	/// from ColumnNames and its system type, so query-building code refers to columns through these
	/// properties.
	/// </summary>
	[Serializable]
	public abstract class esVWLastBookingPerMonthQuery : esDynamicQuery
	{
		override protected IMetadata Meta
		{
			get
			{
				return VWLastBookingPerMonthMetadata.Meta();
			}
		}	
		
		public EntitySpaces.DynamicQuery.esQueryItem AccountId
		{
			get
			{
				return new EntitySpaces.DynamicQuery.esQueryItem(this, VWLastBookingPerMonthMetadata.ColumnNames.AccountId, EntitySpaces.DynamicQuery.esSystemType.Guid);
			}
		}	
		
		public EntitySpaces.DynamicQuery.esQueryItem Year
		{
			get
			{
				return new EntitySpaces.DynamicQuery.esQueryItem(this, VWLastBookingPerMonthMetadata.ColumnNames.Year, EntitySpaces.DynamicQuery.esSystemType.Int32);
			}
		}	
		
		public EntitySpaces.DynamicQuery.esQueryItem Month
		{
			get
			{
				return new EntitySpaces.DynamicQuery.esQueryItem(this, VWLastBookingPerMonthMetadata.ColumnNames.Month, EntitySpaces.DynamicQuery.esSystemType.Int32);
			}
		}	
		
		public EntitySpaces.DynamicQuery.esQueryItem BookingDate
		{
			get
			{
				return new EntitySpaces.DynamicQuery.esQueryItem(this, VWLastBookingPerMonthMetadata.ColumnNames.BookingDate, EntitySpaces.DynamicQuery.esSystemType.DateTime);
			}
		}	
		
		public EntitySpaces.DynamicQuery.esQueryItem TxIdIntraDay
		{
			get
			{
				return new EntitySpaces.DynamicQuery.esQueryItem(this, VWLastBookingPerMonthMetadata.ColumnNames.TxIdIntraDay, EntitySpaces.DynamicQuery.esSystemType.Int32);
			}
		}	
		
	}
}
namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Carries one entity through XML serialization. The serializer ignores the entity itself and
	/// writes and reads back the public column properties, the row state and the extra columns.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(TypeName = "VWLastBookingPerMonthProxyStub")]
	public class VWLastBookingPerMonthProxyStub
	{
		#region Constructors

		/// <summary>
		/// entity and theEntity are assigned together everywhere in this class, so both refer to
		/// the same object.
		/// </summary>
		[System.CLSCompliant(false)]
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public VWLastBookingPerMonth entity;

		[System.CLSCompliant(false)]
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		protected esEntity theEntity;

		/// <summary>
		/// When true, the column getters return values only for columns named in the entity's
		/// ModifiedColumns.
		/// </summary>
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		protected bool dirtyColumnsOnly = false;

		public VWLastBookingPerMonthProxyStub()
		{
			this.theEntity = this.entity = new VWLastBookingPerMonth();
		}
		
		public VWLastBookingPerMonthProxyStub(VWLastBookingPerMonth obj)
		{
			this.theEntity = this.entity = obj;
		}
		
		public VWLastBookingPerMonthProxyStub(VWLastBookingPerMonth obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		#endregion
		
		#region Static Members

		/// <summary>
		/// Returns the wrapped entity, creating an empty one if none is set.
		/// </summary>
		public static implicit operator VWLastBookingPerMonth(VWLastBookingPerMonthProxyStub entity)
		{
			return entity.Entity;
		}
		
		public System.Type GetEntityType()
		{
			return typeof(ZalroRix.Shared.DAL.DalUserData.VWLastBookingPerMonth);
		}
		#endregion

		#region Properties
		
		/// <summary>
		/// With dirtyColumnsOnly false, a deleted entity yields null for every column; with it
		/// true, only modified columns carry values. Setters always write through, regardless of
		/// this filter.
		/// </summary>
		public Guid? AccountId
		{
			get
			{
				if (this.IncludeColumn("AccountId"))
				{
					return Entity.AccountId;
				}
				else
				{
					return default(Nullable<Guid>);
				}
			} 
			set
			{
				Entity.AccountId = value;
			}
		}
		public Int32? Year
		{
			get
			{
				if (this.IncludeColumn("Year"))
				{
					return Entity.Year;
				}
				else
				{
					return default(Nullable<Int32>);
				}
			} 
			set
			{
				Entity.Year = value;
			}
		}
		public Int32? Month
		{
			get
			{
				if (this.IncludeColumn("Month"))
				{
					return Entity.Month;
				}
				else
				{
					return default(Nullable<Int32>);
				}
			} 
			set
			{
				Entity.Month = value;
			}
		}
		public DateTime? BookingDate
		{
			get
			{
				if (this.IncludeColumn("BookingDate"))
				{
					return Entity.BookingDate;
				}
				else
				{
					return default(Nullable<DateTime>);
				}
			} 
			set
			{
				Entity.BookingDate = value;
			}
		}
		public Int32? TxIdIntraDay
		{
			get
			{
				if (this.IncludeColumn("TxIdIntraDay"))
				{
					return Entity.TxIdIntraDay;
				}
				else
				{
					return default(Nullable<Int32>);
				}
			} 
			set
			{
				Entity.TxIdIntraDay = value;
			}
		}

		/// <summary>
		/// Text form of the row state for serialization; assigning it during deserialization
		/// applies that state to the wrapped entity through TheRowState.
		/// </summary>
		public string esRowState
		{
		    get { return this.TheRowState; }
		    set { this.TheRowState = value; }
		}

		/// <summary>
		/// The setter appends to the entity's list rather than replacing it, so column names
		/// already listed stay.
		/// </summary>
		private System.Collections.Generic.List<string> ModifiedColumns
		{
		    get { return Entity.es.ModifiedColumns; }
		    set { Entity.es.ModifiedColumns.AddRange(value); }
		}

		/// <summary>
		/// Hidden from XML because XmlSerializer cannot write a Dictionary; _x_ExtraColumns carries
		/// the same data as an array instead.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.Collections.Generic.Dictionary<string, object> esExtraColumns {
            get { return Entity.GetExtraColumns(); }
            set { Entity.SetExtraColumns(value); }
        }
        
        [System.Xml.Serialization.XmlArray("_x_ExtraColumns")]
        [System.Xml.Serialization.XmlArrayItem("_x_ExtraColumns", typeof(System.Collections.DictionaryEntry))]
        public System.Collections.DictionaryEntry[] _x_ExtraColumns {
            // Copies each extra column into a DictionaryEntry array in dictionary enumeration
            // order; an entity with no extra columns gives an empty array.
            get {                
                System.Collections.Generic.Dictionary<string, object> Dict = Entity.GetExtraColumns();
                System.Collections.DictionaryEntry[] Values = new System.Collections.DictionaryEntry[Dict.Count];
                int Index = 0;
                foreach(System.Collections.Generic.KeyValuePair<string, object> pair in Dict)
                {
                    System.Collections.DictionaryEntry Entry = new System.Collections.DictionaryEntry();
                    Entry.Key = pair.Key;
                    Entry.Value = pair.Value;
                    Values[Index] = Entry;
                    Index += 1;
                }                
                return Values;
            }
            set {
                // Rebuilds a dictionary from the array and replaces the entity's extra columns; a
                // repeated key makes Dictionary.Add throw ArgumentException.
                System.Collections.Generic.Dictionary<string, object> Values =
                    new System.Collections.Generic.Dictionary<string, object>();
                for (int Index = 0; Index < value.Length; Index++)
                {
                    Values.Add((string)value[Index].Key, value[Index].Value);
                }
                Entity.SetExtraColumns(Values);
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
		public VWLastBookingPerMonth Entity
		{
			// Never returns null: if the entity field has been cleared, a new empty entity is
			// created and assigned to both fields.
			get
			{
				if(this.entity == null)
				{
					this.theEntity = this.entity = new VWLastBookingPerMonth();
				}
				return this.entity;
			}
			
			set
			{
				// Both fields are replaced, so row state and column filtering use the new entity.
				this.theEntity = this.entity = value;
			}
		}
		
		/// <summary>
		/// AcceptChanges runs first in each case, putting the entity in an accepted state, and then
		/// the named state is applied. For example, "Modified" ends with the row marked Modified,
		/// and "Deleted" goes through MarkAsDeleted. Strings other than the four listed are
		/// ignored.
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
					case "Unchanged":
						this.theEntity.AcceptChanges();
						break;
					case "Added":
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
						break;
					case "Modified":
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
						break;
					case "Deleted":
						this.theEntity.AcceptChanges();
						this.theEntity.MarkAsDeleted();
						break;
				}
			}
		}
		#endregion

		#region Private Members

		/// <summary>
		/// Controls whether or not an extra column defined in <c>entity.Meta.Columns</c>
		/// is serialized. This may included columns that are derived from, but do not
		/// physically exists on the table.  
		/// </summary>
		/// <param name="columnName">Column name.</param>
		/// <returns>True if we should include the column in serialization</returns>
		protected bool IncludeColumn(string columnName)
		{
			// Example: with dirtyColumnsOnly true and ModifiedColumns holding "Year", only Year is
			// included, and a null ModifiedColumns list includes nothing. With it false, every
			// column is included unless the entity is deleted, in which case none are.
			bool include = false;

			if (this.dirtyColumnsOnly)
			{
				if(this.theEntity.es.ModifiedColumns != null)
				{
					if (this.theEntity.es.ModifiedColumns.Contains(columnName))
					{
						include = true;
					}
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
		#endregion		
	}
}
namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Carries a whole collection as a list of entity stubs for XML serialization, and rebuilds a
	/// collection from that list on demand.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(TypeName = "VWLastBookingPerMonthCollectionProxyStub")]
	public class VWLastBookingPerMonthCollectionProxyStub 
	{
		#region Collection Internal Members
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		private VWLastBookingPerMonthCollection _coll;

		/// <summary>
		/// Public so that XmlSerializer writes and reads it; it holds stubs in the order
		/// BuildFromEntityCollection adds them.
		/// </summary>
		public System.Collections.Generic.List<VWLastBookingPerMonthProxyStub> Collection = new System.Collections.Generic.List<VWLastBookingPerMonthProxyStub>();
		
		#endregion

		#region Constructors
		protected VWLastBookingPerMonthCollectionProxyStub()
		{
		}

		/// <summary>
		/// Includes every row and every column, with no dirty filtering.
		/// </summary>
		public VWLastBookingPerMonthCollectionProxyStub(esEntityCollection<ZalroRix.Shared.DAL.DalUserData.VWLastBookingPerMonth> coll)
		{
			this.BuildFromEntityCollection(coll, false, false);
		}

		public VWLastBookingPerMonthCollectionProxyStub(esEntityCollection<ZalroRix.Shared.DAL.DalUserData.VWLastBookingPerMonth> coll, bool dirtyRowsOnly)
		{
			this.BuildFromEntityCollection(coll, dirtyRowsOnly, false);
		}

		public VWLastBookingPerMonthCollectionProxyStub(esEntityCollection<ZalroRix.Shared.DAL.DalUserData.VWLastBookingPerMonth> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			BuildFromEntityCollection(coll, dirtyRowsOnly, dirtyColumnsOnly);
		}
		#endregion
		
		#region Static Members

		public static implicit operator ZalroRix.Shared.DAL.DalUserData.VWLastBookingPerMonthCollection(VWLastBookingPerMonthCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		
		public System.Type GetEntityType()
		{
			return typeof(ZalroRix.Shared.DAL.DalUserData.VWLastBookingPerMonth);
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Added and Modified rows always become stubs, and Unchanged rows only when dirtyRowsOnly
		/// is false. Rows in other states are skipped here, and the collection's DeletedEntities
		/// are appended after the live rows. Example: rows Added, Unchanged and Modified plus one
		/// deleted row, with dirtyRowsOnly true, give three stubs: Added, Modified, then the
		/// deleted one.
		/// </summary>
		private void BuildFromEntityCollection(esEntityCollection<ZalroRix.Shared.DAL.DalUserData.VWLastBookingPerMonth> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{ 
			foreach (ZalroRix.Shared.DAL.DalUserData.VWLastBookingPerMonth entity in coll)
			{
				switch (entity.RowState)
				{
					case EntitySpaces.Interfaces.esDataRowState.Added:
					case EntitySpaces.Interfaces.esDataRowState.Modified:
						this.Collection.Add(new VWLastBookingPerMonthProxyStub(entity, dirtyColumnsOnly));
						break;
					case EntitySpaces.Interfaces.esDataRowState.Unchanged:
						if (!dirtyRowsOnly)
						{
							this.Collection.Add(new VWLastBookingPerMonthProxyStub(entity, dirtyColumnsOnly));
						}
						break;
				}
			}

			if(coll.es.DeletedEntities != null)
			{
				foreach (ZalroRix.Shared.DAL.DalUserData.VWLastBookingPerMonth entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new VWLastBookingPerMonthProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Built once from the stubs and cached, so stubs added to Collection after the first call
		/// are not reflected in the returned collection.
		/// </summary>
		public VWLastBookingPerMonthCollection GetCollection()
		{
			if(this._coll == null)
			{
				this._coll = new VWLastBookingPerMonthCollection();

				foreach(VWLastBookingPerMonthProxyStub proxyStub in this.Collection)
				{
					this._coll.AttachEntity(proxyStub.Entity);
				}
			}

			return this._coll;
		}
		#endregion
	}
}
namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Static column and provider metadata shared by the entity, collection and query classes.
	/// </summary>
	[Serializable]
	public class VWLastBookingPerMonthMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// Created by whichever RegisterDelegate initializer runs first; both check for null, so it
		/// is never replaced afterwards and Meta() returns it.
		/// </summary>
		static private VWLastBookingPerMonthMetadata meta;
		static protected Dictionary<string, MapToMeta> mapDelegates;

		#region Protected Constructor
		/// <summary>
		/// Column ordinals 0 to 4 follow the entity's property order. Year, Month, BookingDate and
		/// TxIdIntraDay are marked nullable, and the three Int32 columns carry precision 10.
		/// </summary>
		protected VWLastBookingPerMonthMetadata()
		{
			
			m_columns = new esColumnMetadataCollection();
			m_columns.Add( new esColumnMetadata("AccountId", 0, typeof(System.Guid), esSystemType.Guid) );
			m_columns[0].PropertyName = "AccountId";
			
			m_columns.Add( new esColumnMetadata("Year", 1, typeof(System.Int32), esSystemType.Int32) );
			m_columns[1].PropertyName = "Year";
			m_columns[1].NumericPrecision = 10;
			m_columns[1].IsNullable = true;
			
			
			m_columns.Add( new esColumnMetadata("Month", 2, typeof(System.Int32), esSystemType.Int32) );
			m_columns[2].PropertyName = "Month";
			m_columns[2].NumericPrecision = 10;
			m_columns[2].IsNullable = true;
			
			
			m_columns.Add( new esColumnMetadata("BookingDate", 3, typeof(System.DateTime), esSystemType.DateTime) );
			m_columns[3].PropertyName = "BookingDate";
			m_columns[3].IsNullable = true;
			
			
			m_columns.Add( new esColumnMetadata("TxIdIntraDay", 4, typeof(System.Int32), esSystemType.Int32) );
			m_columns[4].PropertyName = "TxIdIntraDay";
			m_columns[4].NumericPrecision = 10;
			m_columns[4].IsNullable = true;
			
			
		}
		#endregion
	
		static public VWLastBookingPerMonthMetadata Meta()
		{
			return meta;
		}	
		
		public Guid DataID 
		{ 
			get { return base.m_dataID; } 
		} 
		
		/// <summary>
		/// Reports multi-provider mode, which matches the two provider maps registered below.
		/// </summary>
		public bool MultiProviderMode
		{
			get { return true; }
		}
		
		public esColumnMetadataCollection Columns 
		{ 
			get { return base.m_columns; } 
		}

		/// <summary>
		/// Looks up the delegate registered under mapName, such as "esDefault" or "SQLITE", and
		/// lets it build or return the cached provider metadata.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMeta = (MapToMeta)mapDelegates[mapName];
		
			if (mapMeta != null)
				return mapMeta(mapName);
			else
				return null;
		}

		#region MAP esDefault
			
		/// <summary>
		/// Runs once, through the static initializer _esDefault. Under the type lock it creates the
		/// shared dictionary and instance if needed, registers the esDefault builder, and calls it
		/// once so the map exists before first use. A second call would throw from Dictionary.Add
		/// on the repeated key.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(VWLastBookingPerMonthMetadata))
			{
                if(VWLastBookingPerMonthMetadata.mapDelegates == null)
                {
                    VWLastBookingPerMonthMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }
                
                if (VWLastBookingPerMonthMetadata.meta == null)
                {
                    VWLastBookingPerMonthMetadata.meta = new VWLastBookingPerMonthMetadata();
                }
                
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
				
			}
			return 0;
		}

		/// <summary>
		/// Builds the esDefault type map, source and destination names and stored procedure names
		/// on the first call and caches them in m_providerMetadataMaps; here AccountId maps to
		/// uniqueidentifier as System.Guid.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
				
				meta.AddTypeMap("AccountId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("Year", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Month", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("BookingDate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("TxIdIntraDay", new esTypeMap("int", "System.Int32"));				
				
				
				
				meta.Source = "VWLastBookingPerMonth";
				meta.Destination = "VWLastBookingPerMonth";
				
				meta.spInsert = "proc_VWLastBookingPerMonthInsert";				
				meta.spUpdate = "proc_VWLastBookingPerMonthUpdate";		
				meta.spDelete = "proc_VWLastBookingPerMonthDelete";
				meta.spLoadAll = "proc_VWLastBookingPerMonthLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWLastBookingPerMonthLoadByPrimaryKey";
				
				
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}
			
			return this.m_providerMetadataMaps["esDefault"];
		}

		#endregion
		
		#region MAP SQLITE
			
		/// <summary>
		/// Same registration as RegisterDelegateesDefault, under the SQLITE key.
		/// </summary>
		static private int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(VWLastBookingPerMonthMetadata))
			{
                if(VWLastBookingPerMonthMetadata.mapDelegates == null)
                {
                    VWLastBookingPerMonthMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }
                
                if (VWLastBookingPerMonthMetadata.meta == null)
                {
                    VWLastBookingPerMonthMetadata.meta = new VWLastBookingPerMonthMetadata();
                }
                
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
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
				
				// Under SQLITE, AccountId is declared as nvarchar with System.String, so in that
				// provider the column is text while the entity still exposes a Guid.
				meta.AddTypeMap("AccountId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Year", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Month", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("BookingDate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("TxIdIntraDay", new esTypeMap("integer", "System.Int32"));				
				
				
				
				meta.Source = "VWLastBookingPerMonth";
				meta.Destination = "VWLastBookingPerMonth";
				
				meta.spInsert = "proc_VWLastBookingPerMonthInsert";				
				meta.spUpdate = "proc_VWLastBookingPerMonthUpdate";		
				meta.spDelete = "proc_VWLastBookingPerMonthDelete";
				meta.spLoadAll = "proc_VWLastBookingPerMonthLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWLastBookingPerMonthLoadByPrimaryKey";
				
				
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}
			
			return this.m_providerMetadataMaps["SQLITE"];
		}

		#endregion
		
		
		
		/// <summary>
		/// Static initializers run in textual order, so esDefault is registered before SQLITE. The
		/// meta and mapDelegates fields have no initializers of their own, so nothing resets them
		/// after these calls fill them.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
		static private int _SQLITE = RegisterDelegateSQLITE();
		
        /// <summary>
        /// Column-name constants used by the query items; here they match PropertyNames one for
        /// one.
        /// </summary>
        public class ColumnNames
        {
			public const string AccountId = "AccountId";
			public const string Year = "Year";
			public const string Month = "Month";
			public const string BookingDate = "BookingDate";
			public const string TxIdIntraDay = "TxIdIntraDay";
        }


        public class PropertyNames
        {
			public const string AccountId = "AccountId";
			public const string Year = "Year";
			public const string Month = "Month";
			public const string BookingDate = "BookingDate";
			public const string TxIdIntraDay = "TxIdIntraDay";
		}
		
	}
}
