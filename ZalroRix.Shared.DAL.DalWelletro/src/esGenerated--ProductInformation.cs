/*
 * Maps one product-information table onto the EntitySpaces framework through an abstract entity,
 * an abstract collection, an abstract query and two serializable proxy stubs. Typed column
 * properties read and write the base class's storage by column name, and a change notification
 * fires only when the base setter reports that the value changed. Loading by key builds an Id
 * filter or calls the configured stored procedure, depending on the SQL access type. The entity
 * and the collection each create one query lazily, wire their load callback to it and lend it
 * their own connection when it has none. The proxy stubs turn entities into plain serializable
 * shapes, carrying row state, extra columns and, when asked, only modified rows or columns, and
 * can rebuild a collection from them.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalWelletro
{
	/// <summary>
	/// Abstract entity base whose properties store values under column names; the column name is
	/// usually the property name, except Guid, which is stored under "GUID".
	/// </summary>
	[Serializable]
	[DataContract]
	abstract public class esProductInformation : esEntity
	{		
		public esProductInformation()
		{

		}
	
		/// <summary>
		/// Takes the load path from the connection's SqlAccessType: DynamicSQL builds a query, and
		/// every other value goes to the stored procedure. The result is whatever the chosen load
		/// returns.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Int32 id)
		{
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(id);
			else
				return LoadByPrimaryKeyStoredProcedure(id);
		}

		/// <summary>
		/// Same choice as the overload above, but the caller's access type overrides the
		/// connection's setting.
		/// </summary>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Int32 id)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(id);
			else
				return LoadByPrimaryKeyStoredProcedure(id);
		}

		/// <summary>
		/// Filters a fresh query on Id and loads it through Load(query), which replaces the
		/// entity's cached query with this one and wires its callback and connection first.
		/// </summary>
		private bool LoadByPrimaryKeyDynamic(System.Int32 id)
		{
            ProductInformationQuery query = new ProductInformationQuery();
            query.Where(query.Id == id);
			return this.Load(query);
		}
		
		/// <summary>
		/// Sends the key as parameter "Id" to the procedure named by es.spLoadByPrimaryKey;
		/// base.Load is called directly, so the cached query is left untouched.
		/// </summary>
		private bool LoadByPrimaryKeyStoredProcedure(System.Int32 id)
		{
            esParameters parms = new esParameters();
			parms.Add("Id",id);

			return base.Load(esQueryType.StoredProcedure, base.es.spLoadByPrimaryKey, parms);
		}
        		
		/// <summary>
		/// Each column property follows this pattern: the getter reads by column name, null is
		/// accepted and stored, and OnPropertyChanged fires only when SetSystemInt32 returns true,
		/// so writing the same value again raises no notification.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? Id
		{
			get
			{
				return base.GetSystemInt32("Id");
			}
			
			set
			{
				if(base.SetSystemInt32("Id", value))
					OnPropertyChanged("Id");
			}
		}
		
		/// <summary>
		/// Storage uses the column name "GUID", while the notification and SetProperty use the
		/// property name "Guid"; a rename must keep both spellings in step.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		public virtual System.String Guid
		{
			get
			{
				return base.GetSystemString("GUID");
			}
			
			set
			{
				if(base.SetSystemString("GUID", value))
					OnPropertyChanged("Guid");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? SoftwareProduct
		{
			get
			{
				return base.GetSystemInt32("SoftwareProduct");
			}
			
			set
			{
				if(base.SetSystemInt32("SoftwareProduct", value))
					OnPropertyChanged("SoftwareProduct");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.String Product
		{
			get
			{
				return base.GetSystemString("Product");
			}
			
			set
			{
				if(base.SetSystemString("Product", value))
					OnPropertyChanged("Product");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.String ProductXml
		{
			get
			{
				return base.GetSystemString("ProductXml");
			}
			
			set
			{
				if(base.SetSystemString("ProductXml", value))
					OnPropertyChanged("ProductXml");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.String LicenseXml
		{
			get
			{
				return base.GetSystemString("LicenseXml");
			}
			
			set
			{
				if(base.SetSystemString("LicenseXml", value))
					OnPropertyChanged("LicenseXml");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? License
		{
			get
			{
				return base.GetSystemInt32("License");
			}
			
			set
			{
				if(base.SetSystemInt32("License", value))
					OnPropertyChanged("License");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? BankId
		{
			get
			{
				return base.GetSystemInt32("BankId");
			}
			
			set
			{
				if(base.SetSystemInt32("BankId", value))
					OnPropertyChanged("BankId");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.String LicenseKey
		{
			get
			{
				return base.GetSystemString("LicenseKey");
			}
			
			set
			{
				if(base.SetSystemString("LicenseKey", value))
					OnPropertyChanged("LicenseKey");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.DateTime? InstallDate
		{
			get
			{
				return base.GetSystemDateTime("InstallDate");
			}
			
			set
			{
				if(base.SetSystemDateTime("InstallDate", value))
					OnPropertyChanged("InstallDate");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? NbDemoDays
		{
			get
			{
				return base.GetSystemInt32("NbDemoDays");
			}
			
			set
			{
				if(base.SetSystemInt32("NbDemoDays", value))
					OnPropertyChanged("NbDemoDays");
			}
		}		
		
		/// <summary>
		/// Applies each key in the dictionary's enumeration order; an unknown key throws from
		/// SetProperty, and keys already applied stay applied.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		/// <summary>
		/// Looks the name up among the metadata's property names, routes strings and null through
		/// the esStrings converters and assigns other values only on an exact type match. Names
		/// found only as columns are written raw, and anything else throws. Example:
		/// SetProperty("NbDemoDays", "30") calls str().NbDemoDays = "30", which becomes
		/// Convert.ToInt32 to 30 and then the typed setter.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			if (Meta.Columns.FindByPropertyName(name) != null)
			{
				// Text must parse, or Convert throws FormatException from the esStrings setter.
				// Null also comes this way, so a null value is converted by esStrings and not by
				// the typed branch below.
				if (value == null || value is string)
				{
					switch (name)
					{			
						case "Id": this.str().Id = (string)value; break;							
						case "Guid": this.str().Guid = (string)value; break;							
						case "SoftwareProduct": this.str().SoftwareProduct = (string)value; break;							
						case "Product": this.str().Product = (string)value; break;							
						case "ProductXml": this.str().ProductXml = (string)value; break;							
						case "LicenseXml": this.str().LicenseXml = (string)value; break;							
						case "License": this.str().License = (string)value; break;							
						case "BankId": this.str().BankId = (string)value; break;							
						case "LicenseKey": this.str().LicenseKey = (string)value; break;							
						case "InstallDate": this.str().InstallDate = (string)value; break;							
						case "NbDemoDays": this.str().NbDemoDays = (string)value; break;
					}
				}
				else
				{
					// Only numeric and date columns have cases here, so a non-string value for a
					// string column such as Product assigns nothing. The type test is exact: a
					// boxed long does not pass as Int32.
					switch (name)
					{
						case "Id":
						
							if (value == null || value is System.Int32)
								this.Id = (System.Int32?)value;
							OnPropertyChanged("Id");
							break;
						case "SoftwareProduct":
						
							if (value == null || value is System.Int32)
								this.SoftwareProduct = (System.Int32?)value;
							OnPropertyChanged("SoftwareProduct");
							break;
						case "License":
						
							if (value == null || value is System.Int32)
								this.License = (System.Int32?)value;
							OnPropertyChanged("License");
							break;
						case "BankId":
						
							if (value == null || value is System.Int32)
								this.BankId = (System.Int32?)value;
							OnPropertyChanged("BankId");
							break;
						case "InstallDate":
						
							if (value == null || value is System.DateTime)
								this.InstallDate = (System.DateTime?)value;
							OnPropertyChanged("InstallDate");
							break;
						case "NbDemoDays":
						
							if (value == null || value is System.Int32)
								this.NbDemoDays = (System.Int32?)value;
							OnPropertyChanged("NbDemoDays");
							break;
					}
				}
			}
			else if (this.ContainsColumn(name))
			{
				// A name that the metadata does not list but the entity holds as a column is
				// written as is, with no conversion and no notification from this class.
				this.SetColumn(name, value);
			}
			else
			{
				// Plain Exception carrying the unknown name.
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
				
		/// <summary>
		/// One esStrings per entity, created on first use; the field is NonSerialized, so after
		/// binary deserialization it is null and is rebuilt here.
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
		/// String view over the entity: getters turn null into an empty string, and setters parse
		/// with Convert and keep null as null. Only null, not "", clears a numeric or date column,
		/// because Convert.ToInt32("") throws FormatException.
		/// </summary>
		public sealed class esStrings
		{	
			public esStrings(esProductInformation entity)
			{
				this.entity = entity;
			}
			
		
			public System.String Id
			{
				get
				{
					// Convert.ToString on a null boxed value already returns an empty string, so
					// no explicit null check is needed here.
					return Convert.ToString(entity.Id);
				}
				
				set
				{
			
					entity.Id = Convert.ToInt32(value);
				}
			}
			
			public System.String Guid
			{
				get
				{
					System.String data = entity.Guid;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
			
					entity.Guid = (value == null) ? null : Convert.ToString(value);
				}
			}
			
			public System.String SoftwareProduct
			{
				get
				{
					System.Int32? data = entity.SoftwareProduct;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
			
					entity.SoftwareProduct = (value == null) ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			
			public System.String Product
			{
				get
				{
					System.String data = entity.Product;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
			
					entity.Product = (value == null) ? null : Convert.ToString(value);
				}
			}
			
			public System.String ProductXml
			{
				get
				{
					System.String data = entity.ProductXml;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
			
					entity.ProductXml = (value == null) ? null : Convert.ToString(value);
				}
			}
			
			public System.String LicenseXml
			{
				get
				{
					System.String data = entity.LicenseXml;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
			
					entity.LicenseXml = (value == null) ? null : Convert.ToString(value);
				}
			}
			
			public System.String License
			{
				get
				{
					System.Int32? data = entity.License;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
			
					entity.License = (value == null) ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			
			public System.String BankId
			{
				get
				{
					System.Int32? data = entity.BankId;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
			
					entity.BankId = (value == null) ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			
			public System.String LicenseKey
			{
				get
				{
					System.String data = entity.LicenseKey;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
			
					entity.LicenseKey = (value == null) ? null : Convert.ToString(value);
				}
			}
			
			public System.String InstallDate
			{
				get
				{
					System.DateTime? data = entity.InstallDate;
					// Convert.ToString and Convert.ToDateTime use the current thread's culture, so
					// date text written under one culture may fail to parse, or parse differently,
					// under another.
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
			
					entity.InstallDate = (value == null) ? null : (System.DateTime?)Convert.ToDateTime(value);
				}
			}
			
			public System.String NbDemoDays
			{
				get
				{
					System.Int32? data = entity.NbDemoDays;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
			
					entity.NbDemoDays = (value == null) ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}			
			
			/// <summary>
			/// Back reference set once by the constructor; every property reads and writes through
			/// it.
			/// </summary>
			private esProductInformation entity;
		}

		#region IEntityProperty Members

		/// <summary>
		/// SetProperty resolves property names through this metadata.
		/// </summary>
		protected override IMetadata Meta
		{
			get { return ProductInformationMetadata.Meta(); }
		}
		
		#endregion
		
		#region Query Logic
		
		/// <summary>
		/// Created and initialized on first access and reused after that; Load(query) can replace
		/// it.
		/// </summary>
		public ProductInformationQuery Query
		{
			get
			{
				if(this.query == null)
				{
					this.query = new ProductInformationQuery();
					this.InitQuery(query);
				}
					
				return query; 
			}
		}

		/// <summary>
		/// Replaces the cached query, so Query returns the caller's query and its filters
		/// afterwards; InitQuery runs before Load so the result reaches OnQueryLoaded.
		/// </summary>
		public bool Load(ProductInformationQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

		/// <summary>
		/// The load delegate sends query results back into this entity. The connection is copied
		/// only when the query has none, so a query given its own connection keeps it.
		/// </summary>
		protected void InitQuery(ProductInformationQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
		
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}
		
		/// <summary>
		/// IgnoreDataMember keeps the cached query out of data-contract serialization.
		/// </summary>
		[IgnoreDataMember]
		ProductInformationQuery query;
		#endregion
		
		[NonSerialized]
		private esStrings esstrings = null;
	}

	/// <summary>
	/// Abstract collection base holding ProductInformation entities, with the same lazy query
	/// wiring as the entity.
	/// </summary>
	[Serializable]
	abstract public class esProductInformationCollection : esEntityCollection<ProductInformation>
	{		
		#region IEntityProperty Members

		protected override IMetadata Meta
		{
			get { return ProductInformationMetadata.Meta(); }
		}
		
		#endregion
		
		protected override string GetCollectionName()
		{
            return "ProductInformationCollection";
		}	
	
		#region Query Logic
        /// <summary>
        /// Shared by Query, Load and GetDynamicQuery, so all three hand out the same query once it
        /// exists.
        /// </summary>
        private ProductInformationQuery query;

        [Browsable(false)]
		public ProductInformationQuery Query
		{
			get
			{
				if(this.query == null)
				{
					this.query = new ProductInformationQuery();
					this.InitQuery(query);
				}

				return this.query;
			}
		}
		
		public bool Load(ProductInformationQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);

			return this.Query.Load();
		}

        #region RetryOperations

        /// <summary>
        /// Public switch for the retry path in Save; true by default.
        /// </summary>
        public bool RetryOperations = true;

        /// <summary>
        /// With the flag set, it clears the flag, hands the collection to
        /// DalDBManager.SaveCollectionWithRetry and restores the flag in finally, even when that
        /// call throws. Any Save made while the flag is false, including one from inside
        /// SaveCollectionWithRetry, takes base.Save, so the retry wrapper is never entered twice.
        /// </summary>
        public override void Save()
        {
            if (RetryOperations)
            {
                RetryOperations = false;

                try
                {
                    DalDBManager.SaveCollectionWithRetry(this);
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
        #endregion                

		/// <summary>
		/// Same lazy create-and-initialize step as Query, for framework callers.
		/// </summary>
		override protected esDynamicQuery GetDynamicQuery()
		{
			if(this.query == null)
			{
				this.query = new ProductInformationQuery();
				this.InitQuery(query);
			}
			
			return query;
		}
		
		protected void InitQuery(ProductInformationQuery query)
		{
			// Results load into this collection; an existing connection on the query is kept.
			query.OnLoadDelegate = this.OnQueryLoaded;

			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}
		/// <summary>
		/// Casts to ProductInformationQuery; a query of any other type throws InvalidCastException.
		/// </summary>
		override protected void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((ProductInformationQuery)query);
		}

		#endregion
		
	}

	/// <summary>
	/// Each property returns a new esQueryItem bound to this query, with the column name and type,
	/// so expressions such as query.Id == id are built from these items; Guid maps to "GUID".
	/// </summary>
	[Serializable]
	abstract public class esProductInformationQuery : esDynamicQuery
	{		
		#region IEntityProperty Members

		protected override IMetadata Meta
		{
			get { return ProductInformationMetadata.Meta(); }
		}
		
		#endregion
		
		public esQueryItem Id
		{
			get { return new esQueryItem(this, "Id", esSystemType.Int32); }
		} 		
		
		public esQueryItem Guid
		{
			get { return new esQueryItem(this, "GUID", esSystemType.String); }
		} 		
		
		public esQueryItem SoftwareProduct
		{
			get { return new esQueryItem(this, "SoftwareProduct", esSystemType.Int32); }
		} 		
		
		public esQueryItem Product
		{
			get { return new esQueryItem(this, "Product", esSystemType.String); }
		} 		
		
		public esQueryItem ProductXml
		{
			get { return new esQueryItem(this, "ProductXml", esSystemType.String); }
		} 		
		
		public esQueryItem LicenseXml
		{
			get { return new esQueryItem(this, "LicenseXml", esSystemType.String); }
		} 		
		
		public esQueryItem License
		{
			get { return new esQueryItem(this, "License", esSystemType.Int32); }
		} 		
		
		public esQueryItem BankId
		{
			get { return new esQueryItem(this, "BankId", esSystemType.Int32); }
		} 		
		
		public esQueryItem LicenseKey
		{
			get { return new esQueryItem(this, "LicenseKey", esSystemType.String); }
		} 		
		
		public esQueryItem InstallDate
		{
			get { return new esQueryItem(this, "InstallDate", esSystemType.DateTime); }
		} 		
		
		public esQueryItem NbDemoDays
		{
			get { return new esQueryItem(this, "NbDemoDays", esSystemType.Int32); }
		} 	
		
	}
	
	

	/// <summary>
	/// Wraps one entity for serialization. Constructors point entity and theEntity at the same
	/// object, and the fields are excluded from serialization, so only public properties travel.
	/// </summary>
	[Serializable]
	[XmlType("ProductInformationProxyStub")]
	public class ProductInformationProxyStub
	{
        #region Protected

        [NonSerialized]
        [XmlIgnore]
        [CLSCompliant(false)]
        public ProductInformation entity;

        [NonSerialized]
        [XmlIgnore]
        [CLSCompliant(false)]
        protected esEntity theEntity;

        /// <summary>
        /// When true, IncludeColumn lets through only columns listed as modified.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        protected bool dirtyColumnsOnly;

        #endregion
		
		#region Constructors
	
		/// <summary>
		/// Starts with a new empty entity for callers that build the stub without one.
		/// </summary>
		public ProductInformationProxyStub()
		{
			this.theEntity = this.entity = new ProductInformation();
		}

		public ProductInformationProxyStub(ProductInformation obj)
		{
			this.theEntity = this.entity = obj;
		}

		public ProductInformationProxyStub(ProductInformation obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}				
		#endregion
		
		#region Operators
		
		/// <summary>
		/// Goes through Entity, so a stub without an entity yields a new empty one; a null stub
		/// throws NullReferenceException.
		/// </summary>
		public static implicit operator ProductInformation(ProductInformationProxyStub entity)
		{
			return entity.Entity;
		}

		#endregion
		
        public System.Type GetEntityType()
        {
            return typeof(ProductInformation);
        }
        	
        #region Helper Properties		

        /// <summary>
        /// Returned whatever IncludeColumn says, so the key always travels. A deleted entity gives
        /// its original value from GetOriginalColumnValue.
        /// </summary>
        public System.Int32? Id
        {
			get
			{
				if(this.Entity.es.IsDeleted)
					return (System.Int32?)this.Entity.GetOriginalColumnValue("Id");
				else
					return this.Entity.Id;
			}
			
			set
			{
				this.Entity.Id = value;
			}
        }			
       
        /// <summary>
        /// Columns that IncludeColumn rejects read as null; this is checked by column name, "GUID",
        /// not by property name.
        /// </summary>
        public System.String Guid
        {
			get
			{
				if(this.IncludeColumn("GUID"))
					return this.Entity.Guid;
				else
					return null;
			}
			
			set
			{
				this.Entity.Guid = value;
			}
        }			
       
        public System.Int32? SoftwareProduct
        {
			get
			{
				if(this.IncludeColumn("SoftwareProduct"))
					return this.Entity.SoftwareProduct;
				else
					return null;
			}
			
			set
			{
				this.Entity.SoftwareProduct = value;
			}
        }			
       
        public System.String Product
        {
			get
			{
				if(this.IncludeColumn("Product"))
					return this.Entity.Product;
				else
					return null;
			}
			
			set
			{
				this.Entity.Product = value;
			}
        }			
       
        public System.String ProductXml
        {
			get
			{
				if(this.IncludeColumn("ProductXml"))
					return this.Entity.ProductXml;
				else
					return null;
			}
			
			set
			{
				this.Entity.ProductXml = value;
			}
        }			
       
        public System.String LicenseXml
        {
			get
			{
				if(this.IncludeColumn("LicenseXml"))
					return this.Entity.LicenseXml;
				else
					return null;
			}
			
			set
			{
				this.Entity.LicenseXml = value;
			}
        }			
       
        public System.Int32? License
        {
			get
			{
				if(this.IncludeColumn("License"))
					return this.Entity.License;
				else
					return null;
			}
			
			set
			{
				this.Entity.License = value;
			}
        }			
       
        public System.Int32? BankId
        {
			get
			{
				if(this.IncludeColumn("BankId"))
					return this.Entity.BankId;
				else
					return null;
			}
			
			set
			{
				this.Entity.BankId = value;
			}
        }			
       
        public System.String LicenseKey
        {
			get
			{
				if(this.IncludeColumn("LicenseKey"))
					return this.Entity.LicenseKey;
				else
					return null;
			}
			
			set
			{
				this.Entity.LicenseKey = value;
			}
        }			
       
        public System.DateTime? InstallDate
        {
			get
			{
				if(this.IncludeColumn("InstallDate"))
					return this.Entity.InstallDate;
				else
					return null;
			}
			
			set
			{
				this.Entity.InstallDate = value;
			}
        }			
       
        public System.Int32? NbDemoDays
        {
			get
			{
				if(this.IncludeColumn("NbDemoDays"))
					return this.Entity.NbDemoDays;
				else
					return null;
			}
			
			set
			{
				this.Entity.NbDemoDays = value;
			}
        }			
		#endregion
		
		#region Helpers

        /// <summary>
        /// Row state as text, so it serializes with the stub; the setter replays it on the entity.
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

        /// <summary>
        /// The setter appends to the entity's list and does not replace it.
        /// </summary>
        private List<string> ModifiedColumns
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
        /// XmlIgnore keeps the dictionary out of XML; the XML form goes through _x_ExtraColumns.
        /// </summary>
        [XmlIgnore]
		public Dictionary<string, object> esExtraColumns 
		{
			get 
			{ 
				return this.Entity.GetExtraColumns() ; 
			}
			set
			{
				this.Entity.SetExtraColumns( value );
			}
		}
			
		/// <summary>
		/// The getter copies the dictionary into an array in enumeration order; no extra columns
		/// give a zero-length array.
		/// </summary>
		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns", Type=typeof(DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns 
		{
			get 
			{                
				Dictionary<string, object> extraColumns = this.Entity.GetExtraColumns() ;

				DictionaryEntry[] extras = new DictionaryEntry[extraColumns.Count];				
				
				int i = 0;

				foreach (KeyValuePair<string, object> extra in extraColumns)
				{
					DictionaryEntry de = new DictionaryEntry();
					de.Key = extra.Key;
					de.Value = extra.Value;
					extras[i] = de;
					i++;
				}
				
				return extras;
			}
			// Every extra column value is stored as read, so a string, a date or null is kept as
			// is; a duplicate key throws from
			// Dictionary.Add.
			set
			{
				Dictionary<string, object> extraColumns = new Dictionary<string,object>();
				
				for (int i = 0; i < value.Length; i++)
				{
					extraColumns.Add((string)value[i].Key, value[i].Value);
				}
				
				this.Entity.SetExtraColumns(extraColumns);
			}
		}

		/// <summary>
		/// Creates a new entity, and points theEntity at it, when none is held.
		/// </summary>
		[XmlIgnore]
		public ProductInformation Entity
		{
			get
			{
				if (entity == null)
				{
					theEntity = entity = new ProductInformation(); 
				}

				return entity;
			}
			set
			{ 
				if(value != null)
				{
					entity = value; 
				}
				else
				{
					entity = null; 
				}
			}
		} 

		/// <summary>
		/// Reads and writes through theEntity. The setter calls AcceptChanges first to clear
		/// pending state, then forces the target state; any other text changes nothing. Example:
		/// "Modified" accepts changes and then sets RowState to Modified.
		/// </summary>
		protected String TheRowState
		{
			get
			{
				return this.theEntity.es.RowState.ToString();
			}
			set
			{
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
							this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
							break;
						}
					case "Modified":
						{
							this.theEntity.AcceptChanges();
							this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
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
		/// With dirtyColumnsOnly, a column goes out only when ModifiedColumns lists it, and a null
		/// list lets none through. Otherwise every column goes out unless the entity is deleted.
		/// Example: a deleted entity without dirtyColumnsOnly returns false for every column, so
		/// only the original Id goes out.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool including = false;

			if (this.dirtyColumnsOnly)
			{
				if (this.theEntity.es.ModifiedColumns != null)
				{
					if (this.theEntity.es.ModifiedColumns.Contains(columnName))
					{
						including = true;
					}
				}
			}
			else if(!theEntity.es.IsDeleted)
			{
				including = true;				
			}

			return including;
		}
				
		#endregion
	}

	/// <summary>
	/// Serializable list of entity stubs that can be turned back into a
	/// ProductInformationCollection.
	/// </summary>
	[Serializable]
	[XmlType("ProductInformationCollectionProxyStub")]
	public class ProductInformationCollectionProxyStub
	{
        #region Protected

        [NonSerialized]
        [XmlIgnore]
        ProductInformationCollection _coll;

        #endregion

		#region Constructors

		/// <summary>
		/// Leaves Collection empty and _coll unset.
		/// </summary>
		protected ProductInformationCollectionProxyStub()
		{ 
		}

		public ProductInformationCollectionProxyStub(esEntityCollection<ProductInformation> coll) : this(coll, false, false)
		{
        }

        public ProductInformationCollectionProxyStub(esEntityCollection<ProductInformation> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false)
		{
        }
		#endregion
		
		#region Operators
		
		public static implicit operator ProductInformationCollection(ProductInformationCollectionProxyStub proxyStubCollection)
		{			
			return proxyStubCollection.GetCollection();
		}
		#endregion
		
        #region Helpers

        public System.Type GetEntityType()
        {
            return typeof(ProductInformation);
        }
        
        /// <summary>
        /// Filled by the three-argument constructor and read by GetCollection.
        /// </summary>
        public List<ProductInformationProxyStub> Collection = new List<ProductInformationProxyStub>();

        /// <summary>
        /// Unchanged rows are added only when dirtyRowsOnly is false, Added and Modified rows
        /// always, and other states in the main list are skipped; entities in DeletedEntities are
        /// appended last. Example: two unchanged, one modified and one deleted entity with
        /// dirtyRowsOnly true give two stubs, the modified one and then the deleted one.
        /// </summary>
        public ProductInformationCollectionProxyStub(esEntityCollection<ProductInformation> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
        {
        	foreach(ProductInformation entity in coll)
			{
				switch((esDataRowState)entity.RowState)
				{
					case esDataRowState.Unchanged:
						if(!dirtyRowsOnly)
						{
							this.Collection.Add(new ProductInformationProxyStub(entity, dirtyColumnsOnly));
						}
						break;

					case esDataRowState.Added:
					case esDataRowState.Modified:
						this.Collection.Add(new ProductInformationProxyStub(entity, dirtyColumnsOnly));
						break;
				}
			}
			if (coll.es.DeletedEntities != null)
			{
				foreach(ProductInformation entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new ProductInformationProxyStub(entity, dirtyColumnsOnly));				
				}
			}
        }

		/// <summary>
		/// Built once, by attaching each stub's entity in list order; stubs added to Collection
		/// after the first call are not reflected.
		/// </summary>
		public ProductInformationCollection GetCollection()
		{
			if(_coll == null)			
			{
				_coll = new ProductInformationCollection();
				foreach(ProductInformationProxyStub entity in this.Collection)
				{
					_coll.AttachEntity(entity.Entity);
				}
			}
			
			return _coll;
		}
        #endregion
	}
}
