/*
 * Abstract EntitySpaces base classes for the ContractDtaProtocol table: a single-row entity, a
 * collection and a dynamic query, all taking their column definitions from
 * ContractDtaProtocolMetadata.Meta(). The entity loads by primary key either through a generated
 * query or through the stored procedure named in the metadata, chosen by access type. Typed
 * properties read and write columns through base helpers and raise change notifications when those
 * helpers report a change. SetProperty routes untyped values by property name, sending strings
 * through the esStrings wrapper for parsing. Entity and collection each create their query on
 * demand, and InitQuery wires its load callback and connection; the collection's Save goes through
 * a retry helper guarded by a flag.
 */
using System;

namespace ZalroRix.Shared.DAL.DalUserData
{

	/// <summary>
	/// Encapsulates the 'ContractDtaProtocol' table
	/// </summary>

	[Serializable]
	[System.Runtime.Serialization.DataContractAttribute]
	public abstract class esContractDtaProtocol : EntitySpaces.Core.esEntity
	{
		public esContractDtaProtocol()
		{

		}
	
		/// <summary>
		/// The access type is read from the connection. Any value other than DynamicSQL uses the
		/// stored procedure.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Guid contractDtaProtocolId)
		{
			if(this.es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
                return LoadByPrimaryKeyDynamic(contractDtaProtocolId);
            else
                return LoadByPrimaryKeyStoredProcedure(contractDtaProtocolId);
		}

        public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.Guid contractDtaProtocolId)
        {
            if (sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
                return LoadByPrimaryKeyDynamic(contractDtaProtocolId);
            else
                return LoadByPrimaryKeyStoredProcedure(contractDtaProtocolId);
        }

        private bool LoadByPrimaryKeyDynamic(System.Guid contractDtaProtocolId)
		{
            // A new query is built on each call, and Load makes it the entity's cached query.
            ZalroRix.Shared.DAL.DalUserData.ContractDtaProtocolQuery query = new ZalroRix.Shared.DAL.DalUserData.ContractDtaProtocolQuery();
            query.Where(query.ContractDtaProtocolId == contractDtaProtocolId);
            return this.Load(query);
		}

		private bool LoadByPrimaryKeyStoredProcedure(System.Guid contractDtaProtocolId)
        {
            EntitySpaces.Interfaces.esParameters parms = new EntitySpaces.Interfaces.esParameters();
            // The parameter name matches the key column name.
            parms.Add("ContractDtaProtocolId", contractDtaProtocolId);

            return base.Load(EntitySpaces.DynamicQuery.esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
        }

		/// <summary>
		/// Maps to ContractDtaProtocol.ContractDtaProtocolId
		/// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Guid> ContractDtaProtocolId
		{
			get
			{
				return base.GetSystemGuid(ContractDtaProtocolMetadata.ColumnNames.ContractDtaProtocolId);
			}
			
			set
			{
				// A change notification is raised only when the base setter returns true.
				if(base.SetSystemGuid(ContractDtaProtocolMetadata.ColumnNames.ContractDtaProtocolId, value))
					this.OnPropertyChanged(ContractDtaProtocolMetadata.PropertyNames.ContractDtaProtocolId);
			}
		}		
		/// <summary>
		/// Maps to ContractDtaProtocol.ContractId
		/// </summary>
		/// <summary>
		/// Of Contract.ContractId
		/// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		virtual public System.Nullable<int> ContractId
		{
			get
			{
				return base.GetSystemInt32(ContractDtaProtocolMetadata.ColumnNames.ContractId);
			}
			
			set
			{
				if(base.SetSystemInt32(ContractDtaProtocolMetadata.ColumnNames.ContractId, value))
				{
					// The cached related Contract belonged to the old ContractId, so it is dropped
					// and a notification is raised for both properties.
					this._UpToContractByContractId = null;
					this.OnPropertyChanged("UpToContractByContractId");
					this.OnPropertyChanged(ContractDtaProtocolMetadata.PropertyNames.ContractId);
				}
			}
		}		
		/// <summary>
		/// Cache for the related Contract, cleared whenever ContractId changes.
		/// </summary>
		[CLSCompliant(false)]
		internal protected Contract _UpToContractByContractId;
		/// <summary>
		/// Maps to ContractDtaProtocol.Received
		/// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		virtual public System.Nullable<System.DateTime> Received
		{
			get
			{
				return base.GetSystemDateTime(ContractDtaProtocolMetadata.ColumnNames.Received);
			}
			
			set
			{
				if(base.SetSystemDateTime(ContractDtaProtocolMetadata.ColumnNames.Received, value))
					this.OnPropertyChanged(ContractDtaProtocolMetadata.PropertyNames.Received);
			}
		}		
		/// <summary>
		/// Maps to ContractDtaProtocol.DtaProtocolName
		/// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		virtual public System.String DtaProtocolName
		{
			get
			{
				return base.GetSystemString(ContractDtaProtocolMetadata.ColumnNames.DtaProtocolName);
			}
			
			set
			{
				if(base.SetSystemString(ContractDtaProtocolMetadata.ColumnNames.DtaProtocolName, value))
					this.OnPropertyChanged(ContractDtaProtocolMetadata.PropertyNames.DtaProtocolName);
			}
		}		
		/// <summary>
		/// Maps to ContractDtaProtocol.DtaProtocolData
		/// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		virtual public System.String DtaProtocolData
		{
			get
			{
				return base.GetSystemString(ContractDtaProtocolMetadata.ColumnNames.DtaProtocolData);
			}
			
			set
			{
				if(base.SetSystemString(ContractDtaProtocolMetadata.ColumnNames.DtaProtocolData, value))
					this.OnPropertyChanged(ContractDtaProtocolMetadata.PropertyNames.DtaProtocolData);
			}
		}
		
		
		/// <summary>
		/// Sets the values of several columns from a dictionary of property names and values.
		/// </summary>
		/// <param name="values">The property names and the values to set.</param>			
		public override void SetProperties(System.Collections.IDictionary values)
		{
			// Each key goes through SetProperty, so an unknown name throws partway through and
			// leaves the earlier values already set.
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}
		
		/// <summary>
		/// Sets the value for one of the columns given a property name and a value of type Object
		/// </summary>
		/// <param name="name"></param>
		/// <param name="value"></param>		
		public override void SetProperty(string name, object value)
		{
			// There are three paths: a column in the metadata, an extra column found by
			// ContainsColumn, or an exception.
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{		
				if (value == null || value is System.String)
				{
					// Use the strongly typed property
					switch (name)
					{
					
					// Here a null or empty value goes through the string wrapper, which clears
					// the key.
					case "ContractDtaProtocolId" : this.str().ContractDtaProtocolId = (string)value; break;							
					// Text is parsed by the esStrings setter; for example "42" becomes 42, and
					// text that cannot be parsed throws from Convert.ToInt32.
					case "ContractId" : this.str().ContractId = (string)value; break;							
					case "Received" : this.str().Received = (string)value; break;							
					case "DtaProtocolName" : this.str().DtaProtocolName = (string)value; break;							
					case "DtaProtocolData" : this.str().DtaProtocolData = (string)value; break;						
                        
						default:
							break;
					}				
				}
				else
				{
					// Only the three non-string columns are handled here, and a non-string value
					// for a string column falls through to default and is ignored. The type check
					// guards only the assignment, so a mismatched value such as a long for
					// ContractId is dropped, yet OnPropertyChanged still runs.
					switch (name)
					{                                                                            
						case "ContractDtaProtocolId": if (value == null || value is System.Guid) this.ContractDtaProtocolId = (System.Guid?)value; 
							OnPropertyChanged(ContractDtaProtocolMetadata.PropertyNames.ContractDtaProtocolId);
							break;
						case "ContractId": if (value == null || value is System.Int32) this.ContractId = (System.Int32?)value; 
							OnPropertyChanged(ContractDtaProtocolMetadata.PropertyNames.ContractId);
							break;
						case "Received": if (value == null || value is System.DateTime) this.Received = (System.DateTime?)value; 
							OnPropertyChanged(ContractDtaProtocolMetadata.PropertyNames.Received);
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
				// An unknown name throws a plain Exception whose message contains the name.
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}


		/// <summary>
		/// This esStrings object wraps this object instance. A 
		/// convenience object to present all values using string.
		/// </summary>
		/// <returns></returns>
		public esStrings str()
		{
			// Created once and reused for this entity.
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}
			
			return esstrings;
		}		
		
		protected override EntitySpaces.Interfaces.IMetadata Meta
		{
			get {return ZalroRix.Shared.DAL.DalUserData.ContractDtaProtocolMetadata.Meta();}
		}	

		/// <summary>
		/// Created on first access and wired through InitQuery.
		/// </summary>
		public ContractDtaProtocolQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new ContractDtaProtocolQuery();
					this.InitQuery(query);
				}
				
				return this.query;
			}
		}		

		/// <summary>
		/// Used internally by the entity's hierarchical properties.
		/// </summary>
		public bool Load(ContractDtaProtocolQuery query)
		{
			// The passed query replaces any cached one, so later Query reads return it.
			this.query = query;
			
			this.InitQuery(this.query);
			return (this.Query.Load());
		}				

		/// <summary>
		/// A connection already on the query is kept; only a query without one gets the entity's
		/// connection.
		/// </summary>
		protected void InitQuery(ContractDtaProtocolQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if(!query.es2.HasConnection)
				query.es2.Connection = ((EntitySpaces.Core.IEntity)this).Connection;
		}
	
		#region esStrings
		/// <summary>
		/// String view of the entity: getters format values and setters parse text into the typed
		/// properties.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esContractDtaProtocol entity)
			{
				this.entity = entity;
			}
			
	
			public System.String ContractDtaProtocolId
			{
				get
				{
					System.Nullable<System.Guid> data = entity.ContractDtaProtocolId;
					// A null value gives an empty string, because Convert.ToString returns
					// String.Empty for null.
					return Convert.ToString(data);
				}
				
				set
				{
					// Null or empty clears the column; other text that is not a valid Guid throws FormatException.
					System.Guid? data = String.IsNullOrEmpty(value) ? (System.Guid?)null : new System.Guid(value);					
					this.entity.ContractDtaProtocolId = data;
				}
			}
	
			public System.String ContractId
			{
				get
				{
					System.Nullable<System.Int32> data = entity.ContractId;
					return Convert.ToString(data);
				}
				
				set
				{
					// Null or empty clears the column; other text goes through Convert.ToInt32.
					System.Int32? data = String.IsNullOrEmpty(value) ? (System.Int32?)null : Convert.ToInt32(value);					
					this.entity.ContractId = data;
				}
			}
	
			public System.String Received
			{
				get
				{
					System.Nullable<System.DateTime> data = entity.Received;
					return Convert.ToString(data);
				}
				
				set
				{
					// Null or empty clears the column; other text goes through Convert.ToDateTime,
					// which parses with the current culture.
					System.DateTime? data = String.IsNullOrEmpty(value) ? (System.DateTime?)null : Convert.ToDateTime(value);					
					this.entity.Received = data;
				}
			}
	
			public System.String DtaProtocolName
			{
				get
				{
					System.String data = entity.DtaProtocolName;
					// Returns an empty string for null, so the string getters never return null.
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{
					// Null stays null and an empty string is stored as is, unlike the typed
					// columns, where an empty string clears the value.
					if (value == null)
						entity.DtaProtocolName = null;
					else
						entity.DtaProtocolName = Convert.ToString(value);				
				}
			}
	
			public System.String DtaProtocolData
			{
				get
				{
					System.String data = entity.DtaProtocolData;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{
					if (value == null)
						entity.DtaProtocolData = null;
					else
						entity.DtaProtocolData = Convert.ToString(value);				
				}
			}
			

			private esContractDtaProtocol entity;
		}
		#endregion
		
		/// <summary>
		/// Rebuilt on demand by str(), so it is not serialized.
		/// </summary>
		[System.NonSerialized]
		private esStrings esstrings = null;
		/// <summary>
		/// Left out of data-contract serialization; Query recreates it when needed.
		/// </summary>
		[System.Runtime.Serialization.IgnoreDataMember]		
		private ContractDtaProtocolQuery query = null;
	}
	

	/// <summary>
	/// Encapsulates the 'ContractDtaProtocol' table
	/// </summary>

	[Serializable]
	public abstract class esContractDtaProtocolCollection : EntitySpaces.Core.esEntityCollection<ContractDtaProtocol>
	{	
		#region Protected Methods
	
		/// <summary>
		/// Name the base collection uses for this collection.
		/// </summary>
		protected override string GetCollectionName()
		{
			return "ContractDtaProtocolCollection";
		}
		
		protected override EntitySpaces.Interfaces.IMetadata Meta
		{
			get {return ZalroRix.Shared.DAL.DalUserData.ContractDtaProtocolMetadata.Meta();}
		}		
		#endregion
		
		#region Query Logic
		/// <summary>
		/// Created on first access and wired through InitQuery; hidden from designers.
		/// </summary>
		[System.ComponentModel.Browsable(false)]		
		public ContractDtaProtocolQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new ContractDtaProtocolQuery();
					this.InitQuery(query);
				}
				
				return this.query;
			}
		}		

		/// <summary>
		/// Used internally by the hierarchical properties
		/// </summary>
		public bool Load(ContractDtaProtocolQuery query)
		{
			// The passed query replaces any cached one before it is wired and run.
			this.query = query;
			
			this.InitQuery(this.query);
			return (this.Query.Load());
		}		
		#endregion		
		
		#region Save
		/// <summary>
		/// While the flag is false, Save calls base.Save directly, so a Save made during
		/// SaveCollectionWithRetry does not re-enter the helper. The finally block restores the
		/// flag even when the helper throws.
		/// </summary>
		public bool RetryOperations = true;	
	    public override void Save()
		{
			if(this.RetryOperations)
			{
				this.RetryOperations = false;
				
				try
				{
					ZalroRix.Shared.DAL.DalShared.DalDBManager.SaveCollectionWithRetry((EntitySpaces.Core.esEntityCollectionBase)this);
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
		
		/// <summary>
		/// Shares the same cached query field that Query and Load use.
		/// </summary>
		protected override EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery()
		{
			if(this.query == null)
			{
				this.query = new ContractDtaProtocolQuery();
				this.InitQuery(query);
			}
			
			return this.query;
		}


		#region QueryObjects		
		protected void InitQuery(ContractDtaProtocolQuery query)
		{
			// A connection already on the query is kept; otherwise the collection's connection is
			// used.
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if(!query.es2.HasConnection)
				query.es2.Connection = ((EntitySpaces.Core.IEntityCollection)this).Connection;
		}		
		#endregion
		
		/// <summary>
		/// The cast throws InvalidCastException if the query is not a ContractDtaProtocolQuery.
		/// </summary>
		protected override void HookupQuery(EntitySpaces.Interfaces.esDynamicQuery query)
		{
			this.InitQuery((ContractDtaProtocolQuery)query);
		}

		private ContractDtaProtocolQuery query;
	}



	/// <summary>
	/// Query base for the table: each getter returns a new query item bound to this query, carrying
	/// the column name and its system type.
	/// </summary>
	[Serializable]
	public abstract class esContractDtaProtocolQuery : EntitySpaces.Interfaces.esDynamicQuery
	{
		protected override EntitySpaces.Interfaces.IMetadata Meta
		{
			get {return ZalroRix.Shared.DAL.DalUserData.ContractDtaProtocolMetadata.Meta();}
		}	
		
		public EntitySpaces.DynamicQuery.esQueryItem ContractDtaProtocolId
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, ContractDtaProtocolMetadata.ColumnNames.ContractDtaProtocolId, EntitySpaces.DynamicQuery.esSystemType.Guid); }
		} 			
	
		public EntitySpaces.DynamicQuery.esQueryItem ContractId
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, ContractDtaProtocolMetadata.ColumnNames.ContractId, EntitySpaces.DynamicQuery.esSystemType.Int32); }
		} 			
	
		public EntitySpaces.DynamicQuery.esQueryItem Received
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, ContractDtaProtocolMetadata.ColumnNames.Received, EntitySpaces.DynamicQuery.esSystemType.DateTime); }
		} 			
	
		public EntitySpaces.DynamicQuery.esQueryItem DtaProtocolName
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, ContractDtaProtocolMetadata.ColumnNames.DtaProtocolName, EntitySpaces.DynamicQuery.esSystemType.String); }
		} 			
	
		public EntitySpaces.DynamicQuery.esQueryItem DtaProtocolData
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, ContractDtaProtocolMetadata.ColumnNames.DtaProtocolData, EntitySpaces.DynamicQuery.esSystemType.String); }
		} 			
		
	}
}
