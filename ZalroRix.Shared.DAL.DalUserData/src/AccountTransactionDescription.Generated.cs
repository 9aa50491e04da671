/*
 * Maps one stored record, with a Guid key, three Guid references, two integers, a comment string
 * and a decimal amount, onto EntitySpaces entity, collection and query types. The entity loads by
 * key through a dynamic query or a stored procedure, depending on the connection's access type. It
 * exposes typed columns through the base class's column storage, and offers string-typed access
 * through a lazily built esStrings wrapper. The entity and the collection each keep one query
 * object that is wired to their connection and load callback before it runs. The collection's Save
 * is routed through a retry helper once per call.
 */
using System;
using System.ComponentModel;
using System.Data;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Abstract base for the record entity; the three protected fields below cache parent objects,
	/// and each is cleared whenever its foreign key column changes.
	/// </summary>
	[Serializable]
	[System.Runtime.Serialization.DataContractAttribute]
	abstract public class esAccountTransactionDescription : esEntity
	{
		#region Parent/Children Members
		/// <summary>
		/// Cached parent for AccountTransactionId, set to null by that property's setter when the
		/// key value changes, so a stale parent is not reused for a new key.
		/// </summary>
		[System.CLSCompliant(false)]
		protected internal AccountTransaction _UpToAccountTransactionByAccountTransactionId;
		[System.CLSCompliant(false)]
		protected internal Category _UpToCategoryByCategoryId;
		[System.CLSCompliant(false)]
		protected internal CostCenter _UpToCostCenterByCostCenterId;
		#endregion
		
		/// <summary>
		/// Created on first use by str(); it is not serialized, so it is simply rebuilt after
		/// deserialization.
		/// </summary>
		[NonSerialized]
		private esAccountTransactionDescription.esStrings esstrings;
		
		#region DynamicDataHandling
        /// <summary>
        /// Shared by Query and Load(query); it holds the query last loaded through this entity.
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
		private AccountTransactionDescriptionQuery query;
		#endregion

		#region Constructor
		public esAccountTransactionDescription()
		{
		}
		#endregion

		#region LoadBy from PrimaryKey
		/// <summary>
		/// Chooses the load path from the entity's current connection: DynamicSQL builds a Where
		/// query, and any other access type calls the stored procedure named by
		/// es.spLoadByPrimaryKey.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Guid accountTransactionDescriptionId) 
		{
			if(es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(accountTransactionDescriptionId);
			else
				return LoadByPrimaryKeyStoredProcedure(accountTransactionDescriptionId);
		}

		/// <summary>
		/// Same dispatch as the overload above, but the caller picks the access type instead of
		/// reading it from the connection.
		/// </summary>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid accountTransactionDescriptionId) 
		{
			if(sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(accountTransactionDescriptionId);
			else
				return LoadByPrimaryKeyStoredProcedure(accountTransactionDescriptionId);
		}
		
		/// <summary>
		/// Builds a one-condition query on the key column and loads through Load(query), so the
		/// query also becomes this entity's stored Query.
		/// </summary>
		private bool LoadByPrimaryKeyDynamic(System.Guid accountTransactionDescriptionId) 
		{
            AccountTransactionDescriptionQuery query = new AccountTransactionDescriptionQuery();
			query.Where(query.AccountTransactionDescriptionId == accountTransactionDescriptionId);
			return Load(query);
		}
		
		/// <summary>
		/// Passes the key as a single parameter whose name matches the column name.
		/// </summary>
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid accountTransactionDescriptionId) 
		{
			esParameters parms = new esParameters();
			parms.Add("AccountTransactionDescriptionId", accountTransactionDescriptionId);
			return Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
        #endregion

		#region Properties
		#region AccountTransactionDescriptionId
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Guid> AccountTransactionDescriptionId
		{
			get
			{
				return base.GetSystemGuid("AccountTransactionDescriptionId");
			}
			
			set
			{
				// SetSystemGuid returns true only when the stored value changes, so assigning the
				// same value raises no PropertyChanged event.
				if(base.SetSystemGuid("AccountTransactionDescriptionId", value))
					this.OnPropertyChanged("AccountTransactionDescriptionId");
			}
		}
		#endregion
		
		#region AccountTransactionId
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Guid> AccountTransactionId
		{
			get
			{
				return base.GetSystemGuid("AccountTransactionId");
			}
			
			set
			{
				// On a real change, the cached parent is dropped first and then both the parent
				// and key properties are announced, so bound views re-read the parent for the new
				// key.
				if(base.SetSystemGuid("AccountTransactionId", value))
				{
					this._UpToAccountTransactionByAccountTransactionId = null;
					this.OnPropertyChanged("UpToAccountTransactionByAccountTransactionId");
					this.OnPropertyChanged("AccountTransactionId");
				}
			}
		}
		#endregion
		
		#region CategoryId
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Guid> CategoryId
		{
			get
			{
				return base.GetSystemGuid("CategoryId");
			}
			
			set
			{
				if(base.SetSystemGuid("CategoryId", value))
				{
					this._UpToCategoryByCategoryId = null;
					this.OnPropertyChanged("UpToCategoryByCategoryId");
					this.OnPropertyChanged("CategoryId");
				}
			}
		}
		#endregion
		
		#region CostCenterId
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Guid> CostCenterId
		{
			get
			{
				return base.GetSystemGuid("CostCenterId");
			}
			
			set
			{
				if(base.SetSystemGuid("CostCenterId", value))
				{
					this._UpToCostCenterByCostCenterId = null;
					this.OnPropertyChanged("UpToCostCenterByCostCenterId");
					this.OnPropertyChanged("CostCenterId");
				}
			}
		}
		#endregion
		
		#region Index
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Int32> Index
		{
			get
			{
				return base.GetSystemInt32("Index");
			}
			
			set
			{
				if(base.SetSystemInt32("Index", value))
					this.OnPropertyChanged("Index");
			}
		}
		#endregion
		
		#region Flag

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
		public virtual Nullable<int> Flag
        {
			get
			{
				return base.GetSystemInt32("Flag");
			}
			
			set
			{
				if(base.SetSystemInt32("Flag", value))
					this.OnPropertyChanged("Flag");
			}
		}
		#endregion
		
		#region Comment
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
		public virtual System.String Comment
		{
			get
			{
				return base.GetSystemString("Comment");
			}
			
			set
			{
				if(base.SetSystemString("Comment", value))
					this.OnPropertyChanged("Comment");
			}
		}
		#endregion
		
		#region Amount
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
		public virtual System.Decimal? Amount
		{
			get
			{
				return base.GetSystemDecimal("Amount");
			}
			
			set
			{
				if(base.SetSystemDecimal("Amount", value))
					this.OnPropertyChanged("Amount");
			}
		}
		#endregion
		#endregion
		#region String Properties
		
		/// <summary>
		/// Applies each dictionary entry in key order through SetProperty, so an unknown name
		/// throws and stops the remaining entries.
		/// </summary>
		public override void SetProperties(System.Collections.IDictionary values)
        {
			foreach (string propertyName in values.Keys)
				this.SetProperty(propertyName, values[propertyName]);
 		}
 
		/// <summary>
		/// Assigns a value by property name: names without metadata fall back to extra columns,
		/// string or null values go through the str() converters, and other values are assigned
		/// only when their runtime type matches the column type exactly.
		/// </summary>
		public override void SetProperty(string name, object value)
        {
			// Names missing from the metadata are accepted only if the entity already holds a
			// column with that name, as with extra columns loaded by a query; otherwise the call
			// throws.
			if (this.Meta.Columns.FindByPropertyName(name) == null)
			{
				if(this.ContainsColumn(name))
					this.SetColumn(name, value);
				else
					throw new Exception("SetProperty Error: '" + name + "' not found");
			}
			else
			{
				// Null also takes this string path, so null values reach the esStrings setters.
				// For example, SetProperty("Index", "42") stores 42 through Convert.ToInt32.
				if (value == null || value.GetType().ToString() == "System.String")
				{
					switch (name)
					{
						case "AccountTransactionDescriptionId":
							this.str().AccountTransactionDescriptionId = (string)value;
							break;

						case "AccountTransactionId":
							this.str().AccountTransactionId = (string)value;
							break;

						case "CategoryId":
							this.str().CategoryId = (string)value;
							break;

						case "CostCenterId":
							this.str().CostCenterId = (string)value;
							break;

						case "Index":
							this.str().Index = (string)value;
							break;

						case "Flag":
							this.str().Flag = (string)value;
							break;

						case "Comment":
							this.str().Comment = (string)value;
							break;

						case "Amount":
							this.str().Amount = (string)value;
							break;
					}
				}
				else
				{
					// Type checks compare full type names. For example, a long 42 passed for Index
					// is not an Int32, so nothing is stored, but PropertyChanged("Index") is still
					// raised.
					switch (name)
					{
						case "AccountTransactionDescriptionId":
							if(value == null || value.GetType().ToString() == "System.Guid")
								this.AccountTransactionDescriptionId = (System.Guid?)value;
							OnPropertyChanged("AccountTransactionDescriptionId");
							break;
							
						case "AccountTransactionId":
							if(value == null || value.GetType().ToString() == "System.Guid")
								this.AccountTransactionId = (System.Guid?)value;
							OnPropertyChanged("AccountTransactionId");
							break;
							
						case "CategoryId":
							if(value == null || value.GetType().ToString() == "System.Guid")
								this.CategoryId = (System.Guid?)value;
							OnPropertyChanged("CategoryId");
							break;
							
						case "CostCenterId":
							if(value == null || value.GetType().ToString() == "System.Guid")
								this.CostCenterId = (System.Guid?)value;
							OnPropertyChanged("CostCenterId");
							break;
							
						case "Index":
							if(value == null || value.GetType().ToString() == "System.Int32")
								this.Index = (System.Int32?)value;
							OnPropertyChanged("Index");
							break;
							
						case "Flag":
							if(value == null || value.GetType().ToString() == "System.Int32")
								this.Flag = (System.Int32?)value;
							OnPropertyChanged("Flag");
							break;
							
						case "Amount":
							if(value == null || value.GetType().ToString() == "System.Decimal")
								this.Amount = (System.Decimal?)value;
							OnPropertyChanged("Amount");
							break;
					}
				}
			}
		}
		#endregion

		#region Sequence (of Fields)
		/// <summary>
		/// Returns the same esStrings wrapper on every call after the first, bound to this entity.
		/// </summary>
		public esAccountTransactionDescription.esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esAccountTransactionDescription.esStrings(this);
			}

			return esstrings;
		}

		#endregion

        #region IMetadata Members

		override protected IMetadata Meta
		{
			get { return AccountTransactionDescriptionMetadata.Meta();  }
		}

		#endregion

		#region Query Logic
        #region DynamicQuery
		/// <summary>
		/// Points the query's load callback at this entity, and lends it this entity's connection
		/// only when the query has none of its own.
		/// </summary>
		protected void InitQuery(AccountTransactionDescriptionQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;

			if(!query.es2.HasConnection)
				query.es2.Connection = this.es.Connection;
		}
        #endregion
        
		#region es.Query and ad-hoc queries
		
		
		/// <summary>
		/// Created lazily and initialised once; later reads return the same instance until
		/// Load(query) replaces it.
		/// </summary>
		public AccountTransactionDescriptionQuery Query
		{
			get
			{
				if(this.query == null)
				{
					this.query = new AccountTransactionDescriptionQuery();
					InitQuery(this.query);
				}

				return this.query;
			}
		}
		
		public bool Load(AccountTransactionDescriptionQuery query)
		{
			// The given query replaces the stored one before it runs, so Query afterwards returns
			// the query that produced the current data.
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		#endregion
		#endregion
		#region esStrings

		/// <summary>
		/// Text view of the entity's columns. Getters return an empty string for null values. For
		/// example, an Index of 7 reads as "7". Setters parse the text and assign it through the
		/// typed properties, so the change tracking and parent clearing run as usual.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esAccountTransactionDescription entity)
			{
				this.entity = entity;
			}

			public System.String AccountTransactionDescriptionId
			{
				get
				{
					// A Guid key is formatted by Guid.ToString, which gives the default 32-digit
					// hyphenated form.
					System.Guid? data_AccountTransactionDescriptionId = entity.AccountTransactionDescriptionId;
					return data_AccountTransactionDescriptionId == null ? string.Empty : data_AccountTransactionDescriptionId.ToString();
				}

				set
				{
					entity.AccountTransactionDescriptionId = new System.Guid(value);
				}
			}

			public System.String AccountTransactionId
			{
				get
				{
					System.Guid? data_AccountTransactionId = entity.AccountTransactionId;
					return data_AccountTransactionId == null ? string.Empty : data_AccountTransactionId.ToString();
				}

				set
				{
					entity.AccountTransactionId = new System.Guid(value);
				}
			}

			public System.String CategoryId
			{
				get
				{
					System.Guid? data_CategoryId = entity.CategoryId;
					return data_CategoryId == null ? string.Empty : data_CategoryId.ToString();
				}

				set
				{
					entity.CategoryId = new System.Guid(value);
				}
			}

			public System.String CostCenterId
			{
				get
				{
					System.Guid? data_CostCenterId = entity.CostCenterId;
					return data_CostCenterId == null ? string.Empty : data_CostCenterId.ToString();
				}

				set
				{
					// Unlike the other Guid setters, this one maps a null string to a null column
					// value.
					entity.CostCenterId = value == null ? (System.Guid?)null : new System.Guid(value);
				}
			}

			public System.String Index
			{
				get
				{
					System.Int32? data_Index = entity.Index;
					return data_Index == null ? string.Empty : data_Index.ToString();
				}

				set
				{
					// Convert.ToInt32 on a string parses using the current culture and throws on
					// text that is not a number.
					entity.Index = Convert.ToInt32(value);
				}
			}

			public System.String Flag
			{
				get
				{
					System.Int32? data_Flag = entity.Flag;
					return data_Flag == null ? string.Empty : data_Flag.ToString();
				}

				set
				{
					entity.Flag = Convert.ToInt32(value);
				}
			}

			public System.String Comment
			{
				get
				{
					System.String data_Comment = entity.Comment;
					// A null comment reads as an empty string, so the text view cannot tell null
					// from an empty value.
					return data_Comment == null ? "" : data_Comment.ToString();
				}

				set
				{
					entity.Comment = value == null ? (System.String)null : Convert.ToString(value);
				}
			}

			public System.String Amount
			{
				get
				{
					System.Decimal? data_Amount = entity.Amount;
					return data_Amount == null ? string.Empty : data_Amount.ToString();
				}

				set
				{
					entity.Amount = value == null ? (System.Decimal?)null : Convert.ToDecimal(value);
				}
			}


			private esAccountTransactionDescription entity;
		}
		#endregion
	}

	/// <summary>
	/// Base collection of entities that shares the entity's metadata and keeps its own lazily built
	/// query, used by Query, Load and the base class's GetDynamicQuery.
	/// </summary>
	[Serializable]
	abstract public class esAccountTransactionDescriptionCollection : esEntityCollection<AccountTransactionDescription>
	{
		/// <summary>
		/// While true, Save routes through the retry helper; Save clears it during that call.
		/// </summary>
		public bool RetryOperations = true;

		#region IMetadata Members

		override protected IMetadata Meta
		{                                                                           
			get { return AccountTransactionDescriptionMetadata.Meta();  }
		}
		#endregion

		#region Query Logic
		/// <summary>
		/// Same wiring as the entity's InitQuery, but it uses the collection's connection.
		/// </summary>
		protected void InitQuery(AccountTransactionDescriptionQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			if(!query.es2.HasConnection)
				query.es2.Connection = this.Connection;
		}

		/// <summary>
		/// Fixed name that identifies this collection type to the base class.
		/// </summary>
		protected override string GetCollectionName()
		{
			return "AccountTransactionDescriptionCollection";
		}
		#region es.Query and es.QueryReset
		[BrowsableAttribute(false)]
		public AccountTransactionDescriptionQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new AccountTransactionDescriptionQuery();
					this.InitQuery(this.query);
				}

				return this.query;
			}
		}

		public bool Load(AccountTransactionDescriptionQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		#endregion
		/// <summary>
		/// Clears the flag for the duration of the helper call, so any Save on this collection made
		/// meanwhile goes directly to base.Save. The finally block restores the flag even if the
		/// helper throws.
		/// </summary>
		public override void Save()
		{
			if (RetryOperations)
			{
				this.RetryOperations = false;
				try
				{
					// The collection passes itself to the helper; how it retries is decided there.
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
		#endregion

		#region GetDynamicQuery

		/// <summary>
		/// Shares the query field with Query, so a query built here is the one that Query later
		/// returns.
		/// </summary>
		override protected esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new AccountTransactionDescriptionQuery();
				this.InitQuery(this.query);
			}

			return this.query;
		}
		#endregion

		#region DynamicQuery
        /// <summary>
        /// The cast throws InvalidCastException if the base class passes a query of any other type.
        /// </summary>
        protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((AccountTransactionDescriptionQuery) query);
		}
        #endregion

        private AccountTransactionDescriptionQuery query;
	}

	/// <summary>
	/// Query base whose column properties each return a new esQueryItem naming the column and its
	/// system type, for building conditions such as the key filter used by LoadByPrimaryKeyDynamic.
	/// </summary>
	[Serializable]
	abstract public class esAccountTransactionDescriptionQuery : esDynamicQuery
    {
		#region IMetadata Members

		override protected IMetadata Meta
		{
			get { return AccountTransactionDescriptionMetadata.Meta();  }
		}
		#endregion

		#region AccountTransactionDescriptionId
		/// <summary>
		/// A new item is returned on every read, so no state is shared between separate conditions.
		/// </summary>
		public esQueryItem AccountTransactionDescriptionId
		{
			get { return new esQueryItem(this, "AccountTransactionDescriptionId", esSystemType.Guid); }
		}
		#endregion

		#region AccountTransactionId
		public esQueryItem AccountTransactionId
		{
			get { return new esQueryItem(this, "AccountTransactionId", esSystemType.Guid); }
		}
		#endregion

		#region CategoryId
		public esQueryItem CategoryId
		{
			get { return new esQueryItem(this, "CategoryId", esSystemType.Guid); }
		}
		#endregion

		#region CostCenterId
		public esQueryItem CostCenterId
		{
			get { return new esQueryItem(this, "CostCenterId", esSystemType.Guid); }
		}
		#endregion

		#region Index
		public esQueryItem Index
		{
			get { return new esQueryItem(this, "Index", esSystemType.Int32); }
		}
		#endregion

		#region Flag
		public esQueryItem Flag
		{
			get { return new esQueryItem(this, "Flag", esSystemType.Int32); }
		}
		#endregion

		#region Comment
		public esQueryItem Comment
		{
			get { return new esQueryItem(this, "Comment", esSystemType.String); }
		}
		#endregion

		#region Amount
		public esQueryItem Amount
		{
			get { return new esQueryItem(this, "Amount", esSystemType.Decimal); }
		}
		#endregion

	}
}
