/*
 * Abstract EntitySpaces base classes for a MandatorContract row keyed by the pair MandatorId and
 * ContractId, and for collections of such rows. Loading goes through a MandatorContractQuery that
 * InitQuery wires to the object's OnQueryLoaded callback and connection. Key loads pick dynamic
 * SQL or a stored procedure by access type. Typed and string setters both end in the same column
 * storage, and changing a key clears the cached related Contract or Mandator. The collection's
 * Save runs a retry helper, using the RetryOperations flag so that a Save made during that helper
 * goes to the base save.
 */
using System;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using System.Data.SQLite;
using ZalroRix.Shared.DAL.DalUserData;
using System.Runtime.Serialization;

namespace ZalroRix.Shared.DAL.DalUserData
{

	[Serializable]
	[DataContract]
	abstract public class esMandatorContract : esEntity
	{
		[CLSCompliant(false)]
		protected internal Contract _UpToContractByContractId;
		[CLSCompliant(false)]
		protected internal Mandator _UpToMandatorByMandatorId;
		[NonSerialized]
		private esMandatorContract.esStrings esstrings;

		public esMandatorContract()
		{
		}
		
		#region LoadBy... Methods

		public virtual bool LoadByPrimaryKey(int mandatorId, int contractId)
		{
			// The access type comes from the entity's current connection. The overload below lets
			// a caller choose it per call.
			if (es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(mandatorId, contractId);
			else
				return LoadByPrimaryKeyStoredProcedure(mandatorId, contractId);
		}

		public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, int mandatorId, int contractId)
		{
			if (sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(mandatorId, contractId);
			else
				return LoadByPrimaryKeyStoredProcedure(mandatorId, contractId);
		}
    
		private bool LoadByPrimaryKeyDynamic(int mandatorId, int contractId)
		{
			MandatorContractQuery query = new MandatorContractQuery();
			// Both conditions are combined in one Where, and Load then replaces this entity's
			// stored query with this one.
			query.Where(query.MandatorId == mandatorId, query.ContractId == contractId);
			return Load(query);
		}
		
		private bool LoadByPrimaryKeyStoredProcedure(int mandatorId, int contractId)
		{
			esParameters parms = new esParameters();
			// The parameter names must match those expected by the stored procedure named in the
			// provider metadata's spLoadByPrimaryKey.
			parms.Add("MandatorId", mandatorId);
			parms.Add("ContractId", contractId);
			return Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}

		#endregion
		
		#region Properties


		/// <summary>
		/// Maps to MandatorContract.MandatorId
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int32? MandatorId
		{
			get
			{
				return base.GetSystemInt32(MandatorContractMetadata.ColumnNames.MandatorId);
			}
			
			set
			{
				// The cached Mandator is cleared and the events are raised only when
				// SetSystemInt32 returns true. Assigning the current value again leaves the cache
				// and listeners untouched.
				if(base.SetSystemInt32(MandatorContractMetadata.ColumnNames.MandatorId, value))
				{
					this._UpToMandatorByMandatorId = null;
					this.OnPropertyChanged("UpToMandatorByMandatorId");
					this.OnPropertyChanged("MandatorId");
				}
			}
		}
		
		/// <summary>
		/// Maps to MandatorContract.ContractId
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int32? ContractId
		{
			get
			{
				return base.GetSystemInt32(MandatorContractMetadata.ColumnNames.ContractId);
			}
			
			set
			{
				// Same pattern as MandatorId, but for the cached related Contract.
				if(base.SetSystemInt32(MandatorContractMetadata.ColumnNames.ContractId, value))
				{
					this._UpToContractByContractId = null;
					this.OnPropertyChanged("UpToContractByContractId");
					this.OnPropertyChanged("ContractId");
				}
			}
		}
		
		#endregion
		
		#region String Properties

		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		public override void SetProperty(string name, object value)
		{
			// Names are matched against the metadata's property names first, then against raw
			// column names, and anything else throws.
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// String input is parsed through esStrings. A non-numeric string makes
				// Convert.ToInt32 throw, and null or an empty string clears the value.
				if (value == null || value is System.String)
				{
					switch (name)
					{
						case "MandatorId": this.str().MandatorId = (string)value; break;							
						case "ContractId": this.str().ContractId = (string)value; break;
						default: break;
					}
				}
				else
				{
					switch (name)
					{
						case "MandatorId": 
					
							// A value of another numeric type, such as a long 5L, is not assigned
							// here, yet the change event below is still raised.
							if (value == null || value is System.Int32)
								this.MandatorId = (System.Int32?)value;
							this.OnPropertyChanged(MandatorContractMetadata.PropertyNames.MandatorId);
							break;
						case "ContractId": 
					
							if (value == null || value is System.Int32)
								this.ContractId = (System.Int32?)value;
							this.OnPropertyChanged(MandatorContractMetadata.PropertyNames.ContractId);
							break;
						default:
							break;
					}
				}
			}
			else if (this.ContainsColumn(name))
			{
				// Reached for names that exist as columns but not as mapped properties, for
				// example extra columns brought in by a query.
				base.SetColumn(name, value);
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		
		public esMandatorContract.esStrings str()
		{
			// esstrings is marked NonSerialized, so after deserialization the wrapper is created
			// again on first use.
			if (esstrings == null)
			{
				esstrings = new esMandatorContract.esStrings(this);
			}
			
			return esstrings;
		}
		
		/// <summary>
		/// Provides a strongly typed string version of the <see cref="MandatorContract"/> object.
		/// </summary>
		sealed public class esStrings
		{
			public esStrings(esMandatorContract entity)
			{
				this.entity = entity;
			}
			
			public System.String MandatorId
			{
				get
				{
					return Convert.ToString(this.entity.MandatorId);
				}
				
				set
				{
					// For example, "42" stores 42, while "" or null clears the column to null.
					if (value == null || value.Length == 0) this.entity.MandatorId = null;
					else this.entity.MandatorId = Convert.ToInt32(value);
				}
			}
			
			public System.String ContractId
			{
				get
				{
					return Convert.ToString(this.entity.ContractId);
				}
				
				set
				{
					if (value == null || value.Length == 0) this.entity.ContractId = null;
					else this.entity.ContractId = Convert.ToInt32(value);
				}
			}
			

			private esMandatorContract entity;
		}
		
		#endregion

		#region IMetadata Members

		protected override IMetadata Meta
		{
			get
			{
				return MandatorContractMetadata.Meta();
			}
		}
		
		#endregion
		
		#region Query Logic
		
		[IgnoreDataMember]
		private MandatorContractQuery query;

		public MandatorContractQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new MandatorContractQuery();
					this.InitQuery(query);
				}
				
				return this.query;
			}
		}

		public bool Load(MandatorContractQuery query)
		{
			// The passed query replaces any earlier one, so Query returns it afterwards. InitQuery
			// must run before Load so that results reach OnQueryLoaded.
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

		protected void InitQuery(MandatorContractQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;

			// A query that already has its own connection keeps it; only a query without one
			// borrows the entity's connection.
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = this.Connection;
			}
		}
		#endregion
	}

	[Serializable]
	abstract public class esMandatorContractCollection : esEntityCollection<MandatorContract>
	{
		#region IMetadata Members

		protected override IMetadata Meta
		{
			get
			{
				return MandatorContractMetadata.Meta();
			}
		}
		
		#endregion

		#region Query Logic
		
		protected override string GetCollectionName()
		{
			return "MandatorContractCollection";
		}

		private MandatorContractQuery query;

		[System.ComponentModel.Browsable(false)]
		public MandatorContractQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new MandatorContractQuery();
					this.InitQuery(query);
				}
				
				return this.query;
			}
		}

		public bool Load(MandatorContractQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		/// <summary>
		/// True outside a save. It is set false while the retry helper runs.
		/// </summary>
		public bool RetryOperations = true;
        public override void Save()
        {
        	// With the flag cleared, a Save reached during SaveCollectionWithRetry takes the else
        	// branch and calls base.Save. The finally block restores the flag even when the helper
        	// throws, so the next Save retries again.
        	if (this.RetryOperations) {
				this.RetryOperations = false;
				try {
					ZalroRix.Shared.DAL.DalShared.DalDBManager.SaveCollectionWithRetry( this);
				}
				finally {
					this.RetryOperations = true;
				}
			} else {
				base.Save();
			}
        }

		/// <summary>
		/// Shares the Query property's lazy field, so EntitySpaces and callers work on the same
		/// query instance.
		/// </summary>
		protected override EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new MandatorContractQuery();
				this.InitQuery(query);
			}
			
			return this.query;
		}
		
		protected void InitQuery(MandatorContractQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;

			if (!query.es2.HasConnection)
			{
				query.es2.Connection = this.Connection;
			}
		}
		
		protected override void HookupQuery(esDynamicQuery query)
		{
			// The cast throws InvalidCastException if a query of any other type is passed in.
			this.InitQuery((MandatorContractQuery)query);
		}

        #endregion
	}
}
