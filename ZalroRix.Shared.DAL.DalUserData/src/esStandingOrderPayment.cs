/*
 * Abstract base for the StandingOrderPayment entity, holding the two Guid key columns, the cached
 * related Payment and StandingOrder objects, primary-key loading and string conversion. Loads go
 * either through a dynamic query built on StandingOrderPaymentQuery or through the stored
 * procedure named in the metadata. Each query the entity uses is wired to the entity's
 * OnQueryLoaded callback and, if the query has no connection of its own, to the entity's
 * connection. Setting a key column clears the matching cached related object, so the next
 * navigation reloads it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Runtime.Serialization.DataContract]
	abstract public class esStandingOrderPayment : EntitySpaces.Core.esEntity
	{
		#region UpToPaymentByStandingOrderId - esManyToOne
		/// <summary>
		/// Cache behind UpToPaymentByStandingOrderId; reset to null whenever StandingOrderId
		/// actually changes.
		/// </summary>
		[CLSCompliant(false)]
		internal protected Payment _UpToPaymentByStandingOrderId;
		#endregion
				
				
		#region UpToStandingOrderByPaymentId - esManyToOne
		[CLSCompliant(false)]
		internal protected StandingOrder _UpToStandingOrderByPaymentId;
		#endregion
        

		#region Constructors
        public esStandingOrderPayment()
        {
        }
        #endregion
        

        #region LoadByPrimaryKey
        
        /// <summary>
        /// The connection's SqlAccessType picks the path. DynamicSQL builds a query on both keys;
        /// anything else calls the metadata's spLoadByPrimaryKey procedure with parameters named
        /// StandingOrderId and PaymentId.
        /// </summary>
        public virtual bool LoadByPrimaryKey(System.Guid StandingOrderId, System.Guid PaymentId)
		{
			if(this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(StandingOrderId, PaymentId);
			else
				return LoadByPrimaryKeyStoredProcedure(StandingOrderId, PaymentId);
		}

        public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid StandingOrderId, System.Guid PaymentId)
        {
            if (sqlAccessType == esSqlAccessType.DynamicSQL)
                return LoadByPrimaryKeyDynamic(StandingOrderId, PaymentId);
            else
                return LoadByPrimaryKeyStoredProcedure(StandingOrderId, PaymentId);
        }

		private bool LoadByPrimaryKeyDynamic(System.Guid StandingOrderId, System.Guid PaymentId)
		{
			StandingOrderPaymentQuery query = new StandingOrderPaymentQuery();

			// The two conditions are combined with AND, so only the row matching both Guids is
			// loaded; Load also makes this query the entity's Query.
			query.Where(query.StandingOrderId == StandingOrderId, query.PaymentId == PaymentId);

			return Load(query);
		}
		
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid StandingOrderId, System.Guid PaymentId)
		{
			esParameters parms = new esParameters();
			parms.Add("StandingOrderId", StandingOrderId);
			parms.Add("PaymentId", PaymentId);

			return Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		#endregion
		

		#region Properties


		/// <summary> 
        ///  StandingOrderPayment.StandingOrderId -  A foreign key field matching the primary key field of StandingOrder
        /// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.Guid? StandingOrderId
		{
			get
			{
				return base.GetSystemGuid(StandingOrderPaymentMetadata.ColumnNames.StandingOrderId);
			}
			
			set
			{
				// The cached Payment is dropped and the events are raised only when SetSystemGuid
				// reports a change, so assigning the same Guid again keeps the cache.
				if(base.SetSystemGuid(StandingOrderPaymentMetadata.ColumnNames.StandingOrderId, value))
				{
					this._UpToPaymentByStandingOrderId = null;
					OnPropertyChanged("UpToPaymentByStandingOrderId");
					OnPropertyChanged(StandingOrderPaymentMetadata.ColumnNames.StandingOrderId);
				}
			}
		}
		/// <summary> 
        ///  StandingOrderPayment.PaymentId -  A foreign key field matching the primary key field of StandingOrder
        /// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.Guid? PaymentId
		{
			get
			{
				return base.GetSystemGuid(StandingOrderPaymentMetadata.ColumnNames.PaymentId);
			}
			
			set
			{
				if(base.SetSystemGuid(StandingOrderPaymentMetadata.ColumnNames.PaymentId, value))
				{
					this._UpToStandingOrderByPaymentId = null;
					// The notification name used for the related object here is
					// "UpToStandingOrderPaymentByPaymentId", the same key the derived class uses
					// for its pre-save registration.
					OnPropertyChanged("UpToStandingOrderPaymentByPaymentId");
					OnPropertyChanged(StandingOrderPaymentMetadata.ColumnNames.PaymentId);
				}
			}
		}		
		#endregion


		#region ToString Overrides

		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		public override void SetProperty(string name, object value)
		{
			// Known properties take one of two routes. Null or string values are parsed through
			// str(), where empty text clears the key and any other text must be a valid Guid.
			// Other values are assigned only if they are Guids, yet the change event is raised
			// either way. Names that are not properties fall back to an existing extra column, and
			// anything else throws.
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				if (value == null || value is string)
				{
					switch (name)
					{
						case StandingOrderPaymentMetadata.PropertyNames.StandingOrderId: this.str().StandingOrderId = (string)value; break;							
						case StandingOrderPaymentMetadata.PropertyNames.PaymentId: this.str().PaymentId = (string)value; break;							
						default: break;
					}
				}
				else
				{
					switch (name)
					{
						case StandingOrderPaymentMetadata.PropertyNames.StandingOrderId: 
							if (value == null || value is System.Guid)
								this.StandingOrderId = (System.Guid?)value;
							OnPropertyChanged(StandingOrderPaymentMetadata.PropertyNames.StandingOrderId);
							break;
						case StandingOrderPaymentMetadata.PropertyNames.PaymentId: 
							if (value == null || value is System.Guid)
								this.PaymentId = (System.Guid?)value;
							OnPropertyChanged(StandingOrderPaymentMetadata.PropertyNames.PaymentId);
							break;
						default: break;
					}
				}
			}
			else if (this.ContainsColumn(name))
				this.SetColumn(name, value);
			else
				throw new Exception("SetProperty Error: '" + name + "' not found");
		}

		/// <summary>
		/// Created on first use and not serialized, so a deserialized entity builds a new one on
		/// demand.
		/// </summary>
		public esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}
			
			return esstrings;
		}
	
		[NonSerialized]
		private esStrings esstrings = null;
		#endregion


		#region IMetadata Members

		protected override IMetadata Meta
		{
			get 
			{
				// Every instance shares the singleton metadata.
				return StandingOrderPaymentMetadata.Meta();
			}
		}
		#endregion	

        
		#region Query Logic
		[System.Runtime.Serialization.IgnoreDataMember]
        private StandingOrderPaymentQuery query;		
		
		public StandingOrderPaymentQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new StandingOrderPaymentQuery();
					this.InitQuery(query);
				}
				
				return this.query;
			}
		}
		
		public bool Load(StandingOrderPaymentQuery query)
		{
			// The given query replaces any earlier one, so later reads of Query return it.
			// InitQuery keeps a connection the query already has, such as one set by a KindOfDB
			// constructor.
			this.query = query;
			this.InitQuery(this.query);
			// Query.Load runs StandingOrderPaymentQuery's override, which goes through
			// DalDBManager.LoadWithRetry.
			return this.Query.Load();
		}

		protected void InitQuery(StandingOrderPaymentQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
		
			if(!query.es2.HasConnection)
				query.es2.Connection = this.es.Connection;
		}
		
		#endregion

        #region esStrings
        /// <summary>
        /// Class that convert StandingOrderPayment data to its string value
        /// </summary>
		public sealed class esStrings
		{
			#region Constructors
			public esStrings(esStandingOrderPayment entity)
			{
				this.entity = entity;
			}
			#endregion

			
			#region Properties
					
			public System.String StandingOrderId
			{
				get
				{
					// A null key converts to an empty string.
					System.Guid? data = entity.StandingOrderId;
					return Convert.ToString(data);
				}
				
				set
				{
					// Null or empty text clears the key. Any other value has to be valid Guid text
					// or the Guid constructor throws.
					entity.StandingOrderId = string.IsNullOrEmpty(value) ? null : (System.Guid?)new System.Guid(value);
				}
			}
						
			public System.String PaymentId
			{
				get
				{
					System.Guid? data = entity.PaymentId;
					return Convert.ToString(data);
				}
				
				set
				{
					entity.PaymentId = string.IsNullOrEmpty(value) ? null : (System.Guid?)new System.Guid(value);
				}
			}
			

			#endregion
			
			
			private esStandingOrderPayment entity;
		}
		#endregion
	}
}
