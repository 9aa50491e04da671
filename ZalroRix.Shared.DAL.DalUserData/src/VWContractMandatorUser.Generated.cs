/*
 * Maps one row type with twelve columns (three nullable Int32 and nine strings) onto EntitySpaces
 * base classes for an entity, a collection and a dynamic query, and adds serializable proxy stubs
 * around them. Typed entity properties read and write the base column store by column name. A
 * nested string view converts every column to and from text, and SetProperty routes named values
 * through that view. The entity and the collection each create a query object lazily and wire it
 * to their load callback and connection through InitQuery. The stubs carry row state as text,
 * filter columns by dirtiness or deletion, and rebuild a collection from a list of entity stubs.
 */
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	#region VWContractMandatorUser
    #region esVWContractMandatorUser Data Entity Base Class
    /// <summary>
    /// Abstract entity base that holds no fields of its own beyond two lazy caches; every column
    /// value lives in the base esEntity store under its column name.
    /// </summary>
    [System.Serializable]
    [System.Runtime.Serialization.DataContractAttribute]
    public abstract class esVWContractMandatorUser : EntitySpaces.Core.esEntity
    {
	 
		public esVWContractMandatorUser()
		{

		}
		
		#region Query Logic
		/// <summary>
		/// The string passed to the base getter and setter must match the metadata property name,
		/// because SetProperty looks names up in metadata and then reaches this same property
		/// through str().
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		 public virtual System.Nullable<System.Int32> ContractId
		{
			get
			{
				return base.GetSystemInt32("ContractId");
			}
			
			set
			{
				// The change notification is raised only when the base setter returns true.
				if(base.SetSystemInt32("ContractId", value))
					OnPropertyChanged("ContractId");
			}
		}
		
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		 public virtual System.String ContractNo
		{
			get
			{
				return base.GetSystemString("ContractNo");
			}
			
			set
			{
				if(base.SetSystemString("ContractNo", value))
					OnPropertyChanged("ContractNo");
			}
		}
		
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		 public virtual System.String BankTechnicalName
		{
			get
			{
				return base.GetSystemString("BankTechnicalName");
			}
			
			set
			{
				if(base.SetSystemString("BankTechnicalName", value))
					OnPropertyChanged("BankTechnicalName");
			}
		}
		
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		 public virtual System.String BankConnectionTypeName
		{
			get
			{
				return base.GetSystemString("BankConnectionTypeName");
			}
			
			set
			{
				if(base.SetSystemString("BankConnectionTypeName", value))
					OnPropertyChanged("BankConnectionTypeName");
			}
		}
		
        /// <summary>
        /// Read and written like every other string column, through the base store under its own
        /// name.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		 public virtual System.String Password
		{
			get
			{
				return base.GetSystemString("Password");
			}
			
			set
			{
				if(base.SetSystemString("Password", value))
					OnPropertyChanged("Password");
			}
		}
		
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		 public virtual System.String LoginInfo
		{
			get
			{
				return base.GetSystemString("LoginInfo");
			}
			
			set
			{
				if(base.SetSystemString("LoginInfo", value))
					OnPropertyChanged("LoginInfo");
			}
		}
		
        /// <summary>
        /// Nullable Int32 column, so the string view parses text into it with Convert.ToInt32.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		 public virtual System.Nullable<System.Int32> MandatorId
		{
			get
			{
				return base.GetSystemInt32("MandatorId");
			}
			
			set
			{
				if(base.SetSystemInt32("MandatorId", value))
					OnPropertyChanged("MandatorId");
			}
		}
		
        /// <summary>
        /// Nullable Int32 like ContractId and MandatorId; these three are the only columns the
        /// non-string branch of SetProperty handles.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		 public virtual System.Nullable<System.Int32> UserId
		{
			get
			{
				return base.GetSystemInt32("UserId");
			}
			
			set
			{
				if(base.SetSystemInt32("UserId", value))
					OnPropertyChanged("UserId");
			}
		}
		
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		 public virtual System.String Description
		{
			get
			{
				return base.GetSystemString("Description");
			}
			
			set
			{
				if(base.SetSystemString("Description", value))
					OnPropertyChanged("Description");
			}
		}
		
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		 public virtual System.String ValnerelContractId
		{
			get
			{
				return base.GetSystemString("ValnerelContractId");
			}
			
			set
			{
				if(base.SetSystemString("ValnerelContractId", value))
					OnPropertyChanged("ValnerelContractId");
			}
		}
		
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		 public virtual System.String ValnerelClearingNo
		{
			get
			{
				return base.GetSystemString("ValnerelClearingNo");
			}
			
			set
			{
				if(base.SetSystemString("ValnerelClearingNo", value))
					OnPropertyChanged("ValnerelClearingNo");
			}
		}
		
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		 public virtual System.String ContractName
		{
			get
			{
				return base.GetSystemString("ContractName");
			}
			
			set
			{
				if(base.SetSystemString("ContractName", value))
					OnPropertyChanged("ContractName");
			}
		}
		
		
		#endregion
		
		#region Property Setters
		
		/// <summary>
		/// Applies each key through SetProperty in the dictionary's enumeration order, so an
		/// unknown key throws after the earlier keys have already been applied.
		/// </summary>
		public override void SetProperties(System.Collections.IDictionary values)
		{
			foreach(string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}
		
		/// <summary>
		/// Picks one of three routes: a metadata column set through the typed or string properties,
		/// a column the base entity holds without metadata set raw, or an exception.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			if(this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null and string values go through the string view, which converts text per
				// column. For example, "42" for ContractId stores 42, "" or null stores null, and
				// "abc" throws a FormatException from Convert.ToInt32.
				if(value == null || value is System.String)
				{
					switch(name)
					{
						case "ContractId": this.str().ContractId = (string)value; break;
						case "ContractNo": this.str().ContractNo = (string)value; break;
						case "BankTechnicalName": this.str().BankTechnicalName = (string)value; break;
						case "BankConnectionTypeName": this.str().BankConnectionTypeName = (string)value; break;
						case "Password": this.str().Password = (string)value; break;
						case "LoginInfo": this.str().LoginInfo = (string)value; break;
						case "MandatorId": this.str().MandatorId = (string)value; break;
						case "UserId": this.str().UserId = (string)value; break;
						case "Description": this.str().Description = (string)value; break;
						case "ValnerelContractId": this.str().ValnerelContractId = (string)value; break;
						case "ValnerelClearingNo": this.str().ValnerelClearingNo = (string)value; break;
						case "ContractName": this.str().ContractName = (string)value; break;
					}
				}
				else
				{
					// Only the three Int32 columns have cases here, so a non-string value for a
					// string column such as ContractNo matches nothing and is dropped without
					// error.
					switch(name)
					{
						case "ContractId":
							// A value that is not an Int32, such as a long, is not assigned, yet
							// the change notification below is still raised.
							if(value == null || value is System.Int32)
								this.ContractId = (System.Nullable<System.Int32>)value;
							OnPropertyChanged("ContractId");
							break;
						
						case "MandatorId":
							if(value == null || value is System.Int32)
								this.MandatorId = (System.Nullable<System.Int32>)value;
							OnPropertyChanged("MandatorId");
							break;
						
						case "UserId":
							if(value == null || value is System.Int32)
								this.UserId = (System.Nullable<System.Int32>)value;
							OnPropertyChanged("UserId");
							break;
					}
				}
			}
			else if(base.ContainsColumn(name))
			{
				// The value is stored as given, with no type conversion and no change notification
				// from this class.
				base.SetColumn(name, value);
			}
			else
			{
				// The message carries the property name that matched neither metadata nor a base
				// column.
				throw new System.Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		
		#endregion
		
		#region String Properties
		
		/// <summary>
		/// Text view over an entity: each getter turns null into an empty string, and each setter
		/// turns null or an empty string into null before converting.
		/// </summary>
		public sealed class esStrings
		{
			/// <summary>
			/// Keeps a reference to the live entity, so every read and write goes straight through
			/// to its typed properties.
			/// </summary>
			public esStrings(esVWContractMandatorUser entity)
			{
				this.entity = entity;
			}
			
			public System.String ContractId
			{
				get
				{
					System.Nullable<System.Int32> data = entity.ContractId;
					// ContractId 7 reads as "7", and null reads as "", so text alone cannot tell
					// an empty value from a null one.
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					// An integer string outside Int32 range, such as "3000000000", throws an
					// OverflowException from Convert.ToInt32.
					if(value == null || value.Length == 0)
						entity.ContractId = null;
					else
						entity.ContractId = System.Convert.ToInt32(value);
				}
			}
				
			public System.String ContractNo
			{
				get
				{
					System.String data = entity.ContractNo;
					// Convert.ToString returns a non-null string unchanged, so null is the only
					// case this getter alters.
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					// Because empty text is stored as null, writing "" and reading it back gives
					// "" again, while the entity itself holds null.
					if(value == null || value.Length == 0)
						entity.ContractNo = null;
					else
						entity.ContractNo = System.Convert.ToString(value);
				}
			}
				
			public System.String BankTechnicalName
			{
				get
				{
					System.String data = entity.BankTechnicalName;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0)
						entity.BankTechnicalName = null;
					else
						entity.BankTechnicalName = System.Convert.ToString(value);
				}
			}
				
			public System.String BankConnectionTypeName
			{
				get
				{
					System.String data = entity.BankConnectionTypeName;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0)
						entity.BankConnectionTypeName = null;
					else
						entity.BankConnectionTypeName = System.Convert.ToString(value);
				}
			}
				
			public System.String Password
			{
				get
				{
					System.String data = entity.Password;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0)
						entity.Password = null;
					else
						entity.Password = System.Convert.ToString(value);
				}
			}
				
			public System.String LoginInfo
			{
				get
				{
					System.String data = entity.LoginInfo;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0)
						entity.LoginInfo = null;
					else
						entity.LoginInfo = System.Convert.ToString(value);
				}
			}
				
			public System.String MandatorId
			{
				get
				{
					System.Nullable<System.Int32> data = entity.MandatorId;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0)
						entity.MandatorId = null;
					else
						entity.MandatorId = System.Convert.ToInt32(value);
				}
			}
				
			public System.String UserId
			{
				get
				{
					System.Nullable<System.Int32> data = entity.UserId;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0)
						entity.UserId = null;
					else
						entity.UserId = System.Convert.ToInt32(value);
				}
			}
				
			public System.String Description
			{
				get
				{
					System.String data = entity.Description;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0)
						entity.Description = null;
					else
						entity.Description = System.Convert.ToString(value);
				}
			}
				
			public System.String ValnerelContractId
			{
				get
				{
					System.String data = entity.ValnerelContractId;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0)
						entity.ValnerelContractId = null;
					else
						entity.ValnerelContractId = System.Convert.ToString(value);
				}
			}
				
			public System.String ValnerelClearingNo
			{
				get
				{
					System.String data = entity.ValnerelClearingNo;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0)
						entity.ValnerelClearingNo = null;
					else
						entity.ValnerelClearingNo = System.Convert.ToString(value);
				}
			}
				
			public System.String ContractName
			{
				get
				{
					System.String data = entity.ContractName;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0)
						entity.ContractName = null;
					else
						entity.ContractName = System.Convert.ToString(value);
				}
			}
			

			/// <summary>
			/// The owning entity; the view holds no column data itself.
			/// </summary>
			private esVWContractMandatorUser entity;
		}

		/// <summary>
		/// Excluded from binary serialization; str() rebuilds it on first use after
		/// deserialization.
		/// </summary>
		[System.NonSerialized]
		private esStrings esstrings;
		
		/// <summary>
		/// Provides easy access to the string data type properties of this instance. This property is used
		/// to provide an easy way to set/get column properties with string data type.
		/// </summary>
		public esStrings str() 
		{ 
			// Created once per entity and reused on every later call.
			if(esstrings == null)
			{
				esstrings = new esStrings(this);
			}
				
			return esstrings; 
		}
		#endregion
	
		#region Dynamic Query
		/// <summary>
		/// Excluded from data-contract serialization, so the Query getter recreates it when needed.
		/// </summary>
		[System.Runtime.Serialization.IgnoreDataMember]
		private VWContractMandatorUserQuery query;

        // Used to return a query filtered by fields relevant to this object alone
		public VWContractMandatorUserQuery Query
		{
			// Creates and wires the query on first access; later calls return the same instance
			// until Load replaces it.
			get
			{
				if(this.query == null)
				{
					this.query = new VWContractMandatorUserQuery();
					this.InitQuery(this.query);
				}

				return this.query;
			}
		}
		
		/// <summary>
		/// Replaces the cached query with the caller's, wires it, and loads through Query, which
		/// now returns that same instance because the field is set.
		/// </summary>
		public bool Load(VWContractMandatorUserQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		/// <summary>
		/// Both the entity and the collection return the same VWContractMandatorUserMetadata.Meta()
		/// result.
		/// </summary>
		protected override IMetadata Meta
		{
		    get { return VWContractMandatorUserMetadata.Meta(); }
		}

		/// <summary>
		/// Points the query's load callback at this entity so results flow back into it; a
		/// connection is copied in only when the query has none, so a caller-supplied connection is
		/// kept.
		/// </summary>
		protected void InitQuery(VWContractMandatorUserQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if(!query.es2.HasConnection)
				query.es2.Connection = ((EntitySpaces.Core.IEntity)this).Connection;
		}
		
		
		#endregion
    }
    #endregion
    #region esVWContractMandatorUserCollection Base Class
    /// <summary>
    /// Collection base for VWContractMandatorUser entities, with its own lazy query and a Save that
    /// can run through a retry helper.
    /// </summary>
    [System.Serializable] 
    public abstract class esVWContractMandatorUserCollection : esEntityCollection<VWContractMandatorUser>
    {
		protected override IMetadata Meta
		{
			get { return VWContractMandatorUserMetadata.Meta(); }
		}

        /// <summary>
        /// Returns a fixed name for the collection.
        /// </summary>
        protected override string GetCollectionName()
        {
            return "VWContractMandatorUserCollection";
        } 

		#region DynamicQuery 
		/// <summary>
		/// Shared by Query and GetDynamicQuery, so both hand out the same instance.
		/// </summary>
		private VWContractMandatorUserQuery query;

		[System.ComponentModel.Browsable(false)] 
        public VWContractMandatorUserQuery Query
		{
			get
			{
				if(this.query == null)
				{
					this.query = new VWContractMandatorUserQuery();
					this.InitQuery(this.query);
				}

				return this.query;
			}
		}

        /// <summary>
        /// Same replace-wire-load order as the entity's Load, but wired to the collection's
        /// connection.
        /// </summary>
        public bool Load(VWContractMandatorUserQuery query)
        {
			this.query = query;
			InitQuery(this.query);
			return this.Query.Load();
        }

        /// <summary>
        /// While the helper runs, RetryOperations is false, so any call back into Save during that
        /// time takes the base.Save path.
        /// </summary>
        public override void Save()
        {
            if (this.RetryOperations)
            {
                this.RetryOperations = false;
                try
                {
                    ZalroRix.Shared.DAL.DalShared.DalDBManager.SaveCollectionWithRetry(this);
                }
                finally
                {
                   // Restored in finally, so the flag is true again even when the retry save
                   // throws.
                   this.RetryOperations = true;
                }
            }
            else
            {
                // Taken whenever RetryOperations has been set to false, including during the
                // helper call above.
                base.Save();
            }
        }

		// Used to return a query filtered by fields relevant to the objects it contains		
		protected override EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery()
		{
			// Lazily creates the query exactly as the Query getter does.
			if(this.query == null)
			{
				this.query = new VWContractMandatorUserQuery();
				this.InitQuery(this.query);
			}

			return this.query;
		}
		
		/// <summary>
		/// Same wiring as the entity's InitQuery, but taking the connection from the collection.
		/// </summary>
		protected void InitQuery(VWContractMandatorUserQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			if(!query.es2.HasConnection)
				query.es2.Connection = ((EntitySpaces.Core.IEntityCollection)this).Connection;
		}
		
        /// <summary>
        /// The cast throws InvalidCastException if the framework passes a query of another type.
        /// </summary>
        protected override void HookupQuery(EntitySpaces.Interfaces.esDynamicQuery query)
        {
			this.InitQuery((VWContractMandatorUserQuery)query);
        } 

        /// <summary>
        /// Public and true by default; setting it to false sends Save straight to base.Save.
        /// </summary>
        public bool RetryOperations = true;
		#endregion
    };
    #endregion

    #region esVWContractMandatorUserQuery Base Class
    /// <summary>
    /// Query base exposing one filterable item per column, each typed to match the entity property.
    /// </summary>
    [System.Serializable]
	public abstract class esVWContractMandatorUserQuery : EntitySpaces.Interfaces.esDynamicQuery
	{
		protected override IMetadata Meta { get { return VWContractMandatorUserMetadata.Meta(); } }

		public	esQueryItem ContractId
		{
			get
			{		
				// Each access builds a new esQueryItem bound to this query; the name and
				// esSystemType must match the metadata for the column.
				return new esQueryItem(this, "ContractId", esSystemType.Int32);
			}
		}
		
		public	esQueryItem ContractNo
		{
			get
			{		
				return new esQueryItem(this, "ContractNo", esSystemType.String);
			}
		}
		
		public	esQueryItem BankTechnicalName
		{
			get
			{		
				return new esQueryItem(this, "BankTechnicalName", esSystemType.String);
			}
		}
		
		public	esQueryItem BankConnectionTypeName
		{
			get
			{		
				return new esQueryItem(this, "BankConnectionTypeName", esSystemType.String);
			}
		}
		
		public	esQueryItem Password
		{
			get
			{		
				return new esQueryItem(this, "Password", esSystemType.String);
			}
		}
		
		public	esQueryItem LoginInfo
		{
			get
			{		
				return new esQueryItem(this, "LoginInfo", esSystemType.String);
			}
		}
		
		public	esQueryItem MandatorId
		{
			get
			{		
				// Int32 like the other two id columns; the other nine items are String.
				return new esQueryItem(this, "MandatorId", esSystemType.Int32);
			}
		}
		
		public	esQueryItem UserId
		{
			get
			{		
				return new esQueryItem(this, "UserId", esSystemType.Int32);
			}
		}
		
		public	esQueryItem Description
		{
			get
			{		
				return new esQueryItem(this, "Description", esSystemType.String);
			}
		}
		
		public	esQueryItem ValnerelContractId
		{
			get
			{		
				return new esQueryItem(this, "ValnerelContractId", esSystemType.String);
			}
		}
		
		public	esQueryItem ValnerelClearingNo
		{
			get
			{		
				return new esQueryItem(this, "ValnerelClearingNo", esSystemType.String);
			}
		}
		
		public	esQueryItem ContractName
		{
			get
			{		
				return new esQueryItem(this, "ContractName", esSystemType.String);
			}
		}
		
	}
	#endregion
	
	#region Database Proxy Stub
	/// <summary>
	/// Serializable wrapper around one entity that exposes its columns as plain properties, gated
	/// by IncludeColumn, and carries row state and extra columns.
	/// </summary>
	[System.Serializable]
	[System.Xml.Serialization.XmlType(TypeName = "VWContractMandatorUserProxyStub")]
	public class VWContractMandatorUserProxyStub
	{
		/// <summary>
		/// XmlSerializer needs a public parameterless constructor; this one starts with a fresh
		/// entity so that property setters have a target.
		/// </summary>
		public VWContractMandatorUserProxyStub()
		{
			// Both fields always point at the same object; theEntity is the base-typed view used
			// for row state and column checks.
			this.theEntity = this.entity = new VWContractMandatorUser();
		}
		
		public VWContractMandatorUserProxyStub(VWContractMandatorUser obj)
		{
			this.theEntity = this.entity = obj;
		}
		
		/// <summary>
		/// With dirtyColumnsOnly true, getters return values only for columns listed in
		/// ModifiedColumns.
		/// </summary>
		public VWContractMandatorUserProxyStub(VWContractMandatorUser obj, System.Boolean dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		
		/// <summary>
		/// Not serialized itself; the column properties carry its data instead.
		/// </summary>
		[System.NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
		[System.CLSCompliant(false)]
		public VWContractMandatorUser entity;
		
		[System.NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
		[System.CLSCompliant(false)]
		protected EntitySpaces.Core.esEntity theEntity;
		
		/// <summary>
		/// Not serialized, so a deserialized stub has this flag false and IncludeColumn falls back
		/// to the deletion check.
		/// </summary>
		[System.NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
		protected System.Boolean dirtyColumnsOnly;


		/// <summary>
		/// Returns Entity, so a stub whose entity is null yields a new empty entity.
		/// </summary>
		public static implicit operator VWContractMandatorUser(VWContractMandatorUserProxyStub entity)
		{	
			return entity.Entity;
		}
		
        public System.Type GetEntityType() { return typeof(VWContractMandatorUser); }
		/// <summary>
		/// A null result means either a null value or an excluded column; the setter writes
		/// regardless of IncludeColumn.
		/// </summary>
		public System.Nullable<System.Int32> ContractId
		{
			get
			{
				// For example, with dirtyColumnsOnly true and only ContractNo modified, this
				// returns null even when ContractId holds a value.
				if(IncludeColumn("ContractId"))
					return Entity.ContractId;
				else
					return null;
			}
			
			set	{ Entity.ContractId = value; }
		}
		
		public System.String ContractNo
		{
			get
			{
				if(IncludeColumn("ContractNo"))
					return Entity.ContractNo;
				else
					return null;
			}
			
			set	{ Entity.ContractNo = value; }
		}
		
		public System.String BankTechnicalName
		{
			get
			{
				if(IncludeColumn("BankTechnicalName"))
					return Entity.BankTechnicalName;
				else
					return null;
			}
			
			set	{ Entity.BankTechnicalName = value; }
		}
		
		public System.String BankConnectionTypeName
		{
			get
			{
				if(IncludeColumn("BankConnectionTypeName"))
					return Entity.BankConnectionTypeName;
				else
					return null;
			}
			
			set	{ Entity.BankConnectionTypeName = value; }
		}
		
		public System.String Password
		{
			get
			{
				if(IncludeColumn("Password"))
					return Entity.Password;
				else
					return null;
			}
			
			set	{ Entity.Password = value; }
		}
		
		public System.String LoginInfo
		{
			get
			{
				if(IncludeColumn("LoginInfo"))
					return Entity.LoginInfo;
				else
					return null;
			}
			
			set	{ Entity.LoginInfo = value; }
		}
		
		public System.Nullable<System.Int32> MandatorId
		{
			get
			{
				if(IncludeColumn("MandatorId"))
					return Entity.MandatorId;
				else
					return null;
			}
			
			set	{ Entity.MandatorId = value; }
		}
		
		public System.Nullable<System.Int32> UserId
		{
			get
			{
				if(IncludeColumn("UserId"))
					return Entity.UserId;
				else
					return null;
			}
			
			set	{ Entity.UserId = value; }
		}
		
		public System.String Description
		{
			get
			{
				if(IncludeColumn("Description"))
					return Entity.Description;
				else
					return null;
			}
			
			set	{ Entity.Description = value; }
		}
		
		public System.String ValnerelContractId
		{
			get
			{
				if(IncludeColumn("ValnerelContractId"))
					return Entity.ValnerelContractId;
				else
					return null;
			}
			
			set	{ Entity.ValnerelContractId = value; }
		}
		
		public System.String ValnerelClearingNo
		{
			get
			{
				if(IncludeColumn("ValnerelClearingNo"))
					return Entity.ValnerelClearingNo;
				else
					return null;
			}
			
			set	{ Entity.ValnerelClearingNo = value; }
		}
		
		public System.String ContractName
		{
			get
			{
				if(IncludeColumn("ContractName"))
					return Entity.ContractName;
				else
					return null;
			}
			
			set	{ Entity.ContractName = value; }
		}

		/// <summary>
		/// Serialized text form of the row state; see TheRowState for the accepted values.
		/// </summary>
		public string esRowState
		{
			get { return this.TheRowState; }
			set { this.TheRowState = value; }
		}

		/// <summary>
		/// The setter appends to the entity's existing list with AddRange rather than replacing it.
		/// </summary>
		private System.Collections.Generic.List<string> ModifiedColumns
		{
			get { return this.Entity.es.ModifiedColumns; }
			set { this.Entity.es.ModifiedColumns.AddRange(value); }
		}

		/// <summary>
		/// Hidden from XML; _x_ExtraColumns carries the same data there.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public System.Collections.Generic.Dictionary<string, object> esExtraColumns
		{
			get { return this.Entity.GetExtraColumns(); }
			set { this.Entity.SetExtraColumns(value); }
		}

		/// <summary>
		/// XmlSerializer cannot handle a Dictionary, so the extra columns travel as a
		/// DictionaryEntry array.
		/// </summary>
		[System.Xml.Serialization.XmlArray("_x_ExtraColumns")]
		[System.Xml.Serialization.XmlArrayItem("_x_ExtraColumns", Type = typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns
		{ 
			get 
			{
				System.Collections.Generic.Dictionary<string, object> ec = this.Entity.GetExtraColumns();
                // Sized to the dictionary's count and filled in enumeration order; an empty
                // dictionary gives an empty array.
                System.Collections.DictionaryEntry[] list = new System.Collections.DictionaryEntry[ec.Count];
                int idx = 0;

				foreach(System.Collections.Generic.KeyValuePair<string, object> kvp in ec)
				{
					System.Collections.DictionaryEntry de = new System.Collections.DictionaryEntry();
					de.Key = kvp.Key; 
					de.Value = kvp.Value;

					list[idx++] = de;
                }

				return list;
			}

			set
			{
				// Builds a fresh dictionary, so the entity's extra columns are replaced rather
				// than merged.
				System.Collections.Generic.Dictionary<string, object>  ec = new System.Collections.Generic.Dictionary<string, object>();
				for(int i = 0; i < value.Length; i++)
				{
					// Every extra-column value is stored as it was read. A duplicate key makes Add
					// throw.
					ec.Add((string)value[i].Key, value[i].Value);
				}

				// Hands the rebuilt dictionary to the entity in one call after every entry has
				// been added.
				this.Entity.SetExtraColumns(ec);
			}
		}

        /// <summary>
        /// Creates an entity on first access if none was set, keeping both fields in step.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
		public VWContractMandatorUser Entity {
			get 
			{
				if(this.entity == null)
				{
					this.theEntity = this.entity = new VWContractMandatorUser();
				}
				
				return entity; 
			}
			// Both fields are replaced, so row state and column filtering use the new entity.
			set
			{
				this.theEntity = this.entity = value; 
			}
		}

		/// <summary>
		/// The getter yields the enum name of the current state, such as "Modified".
		/// </summary>
		protected string TheRowState
		{
			get
			{
				return this.theEntity.es.RowState.ToString();
			}
			set
			{
				// Each case calls AcceptChanges before setting the target state, so the incoming
				// text decides the final state whatever the entity held before. Any other text,
				// including a different letter case such as "added", matches no case and changes
				// nothing.
				switch(value)
				{
					case "Unchanged":
						this.theEntity.AcceptChanges();
						break;

					case "Added":
						this.theEntity.AcceptChanges();
						// Added is set after AcceptChanges so that the accept step does not reset
						// it.
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
						break;
						
					case "Modified":
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
						break;

                    case "Deleted":
                        this.theEntity.AcceptChanges();
                        // MarkAsDeleted runs after AcceptChanges, so the entity ends in the
                        // deleted state.
                        this.theEntity.MarkAsDeleted();
                        break;
				}
			}
		}
		
		/// <summary>
		/// Used internally by EntitySpaces when persisting/updating data.
		/// </summary>
		/// <param name="columnName"></param>
		/// <returns>Boolean.</returns>
		protected System.Boolean IncludeColumn(string columnName)
		{
			// Starts false, so any path that sets nothing excludes the column.
			System.Boolean includeColumn = false;

			// In dirty mode only membership in ModifiedColumns counts and deletion is ignored; a
			// null list excludes every column.
			if(this.dirtyColumnsOnly)
			{
				if(theEntity.es.ModifiedColumns != null)
				{
					if(theEntity.es.ModifiedColumns.Contains(columnName))
						includeColumn = true;
				}
			}
			else
			{
				// Outside dirty mode every column is included unless the entity is deleted, in
				// which case every getter returns null.
				if(!theEntity.es.IsDeleted)
					includeColumn = true;
			}

			return includeColumn;
		}
	}
	#endregion

	#region Database Collection Proxy Stub
	/// <summary>
	/// Serializable list of entity stubs built from a collection, which can be turned back into a
	/// collection.
	/// </summary>
	[System.Serializable]
	[System.Xml.Serialization.XmlType(TypeName = "VWContractMandatorUserCollectionProxyStub")]
	public class VWContractMandatorUserCollectionProxyStub
	{
		/// <summary>
		/// Protected, so only serializers and subclasses can create an empty instance.
		/// </summary>
		protected VWContractMandatorUserCollectionProxyStub()
		{
		}

		/// <summary>
		/// Includes unchanged rows and every column, since both flags are false.
		/// </summary>
		public VWContractMandatorUserCollectionProxyStub(esEntityCollection<VWContractMandatorUser> coll)
			: this(coll, false, false)
		{
		}
		
		public VWContractMandatorUserCollectionProxyStub(esEntityCollection<VWContractMandatorUser> coll, bool dirtyRowsOnly)
			: this(coll, dirtyRowsOnly, false)
		{
		}

		/// <summary>
		/// Filled by the constructor in collection order, with deleted entities appended last.
		/// </summary>
		public System.Collections.Generic.List<VWContractMandatorUserProxyStub> Collection = new System.Collections.Generic.List<VWContractMandatorUserProxyStub>();

		/// <summary>
		/// Returns the cached collection from GetCollection.
		/// </summary>
		public static implicit operator VWContractMandatorUserCollection(VWContractMandatorUserCollectionProxyStub proxyStubCollection)
		{	
			return proxyStubCollection.GetCollection();
		}

        public System.Type GetEntityType() { return typeof(VWContractMandatorUser); }
		/// <summary>
		/// Added and Modified rows are always included, Unchanged rows only when dirtyRowsOnly is
		/// false, and rows in any other state are skipped. For example, 2 added, 3 unchanged and 1
		/// deleted entity with dirtyRowsOnly true give 3 stubs: the 2 added, then the deleted one.
		/// </summary>
		public VWContractMandatorUserCollectionProxyStub(esEntityCollection<VWContractMandatorUser> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach(VWContractMandatorUser entity in coll)
			{
				switch(entity.RowState)
				{
					case EntitySpaces.Interfaces.esDataRowState.Added:
					case EntitySpaces.Interfaces.esDataRowState.Modified:
						this.Collection.Add(new VWContractMandatorUserProxyStub(entity, dirtyColumnsOnly));
                        break;

					case EntitySpaces.Interfaces.esDataRowState.Unchanged:
                        if (!dirtyRowsOnly)
                        {
                            this.Collection.Add(new VWContractMandatorUserProxyStub(entity, dirtyColumnsOnly));
                        }
						break;
				}			
			}
						
			// Deleted entities are gathered from this separate list, and each one gets a stub
			// whatever the dirty flags say.
			if(coll.es.DeletedEntities != null)
			{
				foreach(VWContractMandatorUser entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new VWContractMandatorUserProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}

		/// <summary>
		/// Not serialized, so a deserialized stub rebuilds the collection on the first
		/// GetCollection call.
		/// </summary>
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private VWContractMandatorUserCollection _coll;

		/// <summary>
		/// Builds the collection only once, so stubs added to Collection after the first call do
		/// not appear in it.
		/// </summary>
		public VWContractMandatorUserCollection GetCollection()
		{
			if(this._coll == null)
			{
				this._coll = new VWContractMandatorUserCollection();
				foreach(VWContractMandatorUserProxyStub entity in this.Collection)
				{
					// Each stub's Entity is attached as it stands, so its row state travels with
					// it into the collection.
					this._coll.AttachEntity(entity.Entity);
				}
			}
			
			return this._coll;
		}
    }
    #endregion
	#endregion
}
