/*
 * Base class for a UserContract entity, whose primary key is the pair of user id and contract id.
 * It loads a row by that key through either dynamic SQL or a stored procedure. Both ids are
 * exposed as nullable integers that drop the cached related Contract or User when they change.
 * Values can also be set by property name, either as typed integers or as text through the nested
 * esStrings helper. The entity's query is created lazily and wired to its load callback and
 * connection.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Core;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DataContract]
	abstract public class esUserContract : esEntity
	{
		public esUserContract()
		{
		}

		#region Properties

        /// <summary>
        /// The connection's SqlAccessType picks the path; any value other than DynamicSQL uses the
        /// stored procedure.
        /// </summary>
        public virtual bool LoadByPrimaryKey(System.Int32 userId, System.Int32 contractId)
        {
            if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
                return this.LoadByPrimaryKeyDynamic(userId, contractId);
            else
                return this.LoadByPrimaryKeyStoredProcedure(userId, contractId);
        }
	
        public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Int32 userId, System.Int32 contractId)
        {
            if (sqlAccessType == esSqlAccessType.DynamicSQL)
                return this.LoadByPrimaryKeyDynamic(userId, contractId);
            else
                return this.LoadByPrimaryKeyStoredProcedure(userId, contractId);
        }

        /// <summary>
        /// Both key columns go into one Where call, so a row loads only when the user id and the
        /// contract id both match.
        /// </summary>
        private bool LoadByPrimaryKeyDynamic(System.Int32 userId, System.Int32 contractId)
        {
            UserContractQuery query = new UserContractQuery();
			query.Where(query.UserId == userId, query.ContractId == contractId);
			
            return this.Load(query);
        }

        /// <summary>
        /// Parameters named UserId and ContractId are passed to the procedure named in
        /// es.spLoadByPrimaryKey.
        /// </summary>
        private bool LoadByPrimaryKeyStoredProcedure(System.Int32 userId, System.Int32 contractId)
        {
            esParameters parms = new esParameters();
            parms.Add("UserId", userId);
			parms.Add("ContractId", contractId);
            return this.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
        }
        
        [DataMember(EmitDefaultValue = false)]
		virtual public System.Int32? UserId
		{
			get
			{
				return base.GetSystemInt32(UserContractMetadata.ColumnNames.UserId);
			}
			
			// Only when SetSystemInt32 returns true is the cached User dropped and notifications
			// raised for the relation and for the id.
			set
			{
                if(base.SetSystemInt32(UserContractMetadata.ColumnNames.UserId, value))
				{
					this._UpToUserByUserId = null;
					this.OnPropertyChanged("UpToUserByUserId");
					this.OnPropertyChanged(UserContractMetadata.PropertyNames.UserId);
				}	
			}
		}
        
        [DataMember(EmitDefaultValue = false)]
		virtual public System.Int32? ContractId
		{
			get
			{
				return base.GetSystemInt32(UserContractMetadata.ColumnNames.ContractId);
			}
			
			set
			{
                if(base.SetSystemInt32(UserContractMetadata.ColumnNames.ContractId, value))
				{
					this._UpToContractByContractId = null;
					this.OnPropertyChanged("UpToContractByContractId");
					this.OnPropertyChanged(UserContractMetadata.PropertyNames.ContractId);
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
        
		/// <summary>
		/// Example: SetProperty("UserId", "42") goes through str() and sets UserId to 42, while
		/// SetProperty("ContractId", 7) assigns the boxed Int32 directly. A name that is not a
		/// property but is a column of the entity is stored with SetColumn, and any other name
		/// throws.
		/// </summary>
		public override void SetProperty(string name, object value)
		{			
			if(this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Strings and null go through str(), which converts them with Convert.ToInt32.
				// Null and empty strings become null, and text that is not numeric throws FormatException.
				if(value == null || value is string)
				{
					switch (name)
					{
						case "UserId": this.str().UserId = (string)value; break;
						case "ContractId": this.str().ContractId = (string)value; break;
					}
				}
				else
				{
					// Non-string values are assigned only when they are Int32; a value of another
					// type leaves the property as it was, though the change notification is still
					// raised.
					switch (name)
					{
						case "UserId": 
							if (value == null || value is System.Int32)
								this.UserId = (System.Int32?)value;
							this.OnPropertyChanged(UserContractMetadata.PropertyNames.UserId);
							break;
						case "ContractId":
							if (value == null || value is System.Int32)
								this.ContractId = (System.Int32?)value;
							this.OnPropertyChanged(UserContractMetadata.PropertyNames.ContractId);
							break;
					}
				}
			}
			else if(base.ContainsColumn(name))
				base.SetColumn(name,value); 
			else
				throw new Exception("SetProperty Error: '" + name + "' not found");
		}
		
		/// <summary>
		/// Created on first call and reused. The field is not serialized, so a deserialized entity
		/// builds a new helper when one is asked for.
		/// </summary>
		public esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esStrings(this);                  
			}
			
			return esstrings;
		}
        
		#endregion
		
		#region esStrings Class (Public)
		
		/// <summary>
		/// Text view of both ids: a null id reads as an empty string. Writing null or an empty
		/// string sets the id to null, and any other text goes through Convert.ToInt32, so "15"
		/// sets 15.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esUserContract entity)
			{
				this.entity = entity;
			}

            public System.String UserId
			{
				get 
				{
					if(this.entity.UserId == null)
						return String.Empty;
				
					return this.entity.UserId.ToString();
				}
				
				set
				{				
					if (String.IsNullOrEmpty(value))
						this.entity.UserId = null;
					else
						this.entity.UserId = Convert.ToInt32(value);
				}
			}
			
			public System.String ContractId
			{
				get 
				{
					if(this.entity.ContractId == null)
						return String.Empty;
				
					return this.entity.ContractId.ToString();
				}
				
				set
				{				
					if (String.IsNullOrEmpty(value))
						this.entity.ContractId = null;
					else
						this.entity.ContractId = Convert.ToInt32(value);
				}
			}
			
			private esUserContract entity;
		}
		#endregion

        #region IMetadata and Query

        protected override IMetadata Meta
        {
            get
            {
                return UserContractMetadata.Meta();
            }
        }

        public UserContractQuery Query
        {
            get
            {
                if (this.query == null)
                {
                    this.query = new UserContractQuery();
                    this.InitQuery(this.query);
                }

                return this.query;
            }
        }

        public bool Load(UserContractQuery query)
        {
            this.query = query;

            this.InitQuery(this.query);

            return this.Query.Load();
        }

        /// <summary>
        /// A connection already on the query is kept; otherwise the query takes the entity's
        /// connection.
        /// </summary>
        protected void InitQuery(UserContractQuery query)
        {
            query.OnLoadDelegate = this.OnQueryLoaded;

            if (!query.es2.HasConnection)
            {
                query.es2.Connection = ((IEntity)this).Connection;
            }
        }

        #endregion

        [NonSerialized]
        private esUserContract.esStrings esstrings = null;

        /// <summary>
        /// Cached related entities; the id setters clear them when the matching id changes.
        /// </summary>
        [System.CLSCompliant(false)]
        protected internal Contract _UpToContractByContractId;

        [System.CLSCompliant(false)]
        protected internal User _UpToUserByUserId;

        /// <summary>
        /// Excluded from the data contract, so the query is not sent along with the entity.
        /// </summary>
        [IgnoreDataMember]
        private UserContractQuery query;
    }
}
