/*
 * Abstract base for the PlannedTransaction entity: typed column properties over the EntitySpaces
 * column store, loading by primary key, and a string view of the columns. A key load uses a
 * dynamic query or a stored procedure, depending on the connection's access type. SetProperty
 * routes by name and value type: strings go through the str() view, which parses them, while typed
 * values go to the typed properties. Unknown names go to extra columns or cause an exception.
 * Query, Load and InitQuery share one cached query, which is wired to OnQueryLoaded and the
 * entity's connection.
 */
using System;
using System.Collections.Generic;
using System.Data;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Runtime.Serialization.DataContractAttribute]
	abstract public class esPlannedTransaction : esEntity
	{
		#region JoinByUpToAccountByAccountId - Many To One

		/// <summary>
		/// Cached related Account; the AccountId setter clears it so that a later access can load
		/// the account for the new id.
		/// </summary>
		[System.CLSCompliant(false)]
		protected internal Account _UpToAccountByAccountId;

		#endregion


		#region LoadByPrimaryKey

		/// <summary>
		/// Load a single row from the 'PlannedTransaction' table by primary key.
		/// </summary>
		/// <returns>Returns true on success, false upon failure to load row. Also returns false if no record found in DB.</returns>
		public virtual bool LoadByPrimaryKey(System.Guid plannedTransactionId)
		{
			// The choice follows the connection's SqlAccessType; the overload below lets the
			// caller choose instead.
			if (es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(plannedTransactionId);
			else
				return LoadByPrimaryKeyStoredProcedure(plannedTransactionId);
		}

		/// <summary>
		/// Load a single row from the 'PlannedTransaction' table by primary key.
		/// </summary>
		/// <returns>Returns true on success, false upon failure to load row. Also returns false if no record found in DB.</returns>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid plannedTransactionId)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(plannedTransactionId);
			else
				return LoadByPrimaryKeyStoredProcedure(plannedTransactionId);
		}

		private bool LoadByPrimaryKeyDynamic(System.Guid plannedTransactionId)
		{
			PlannedTransactionQuery query = new PlannedTransactionQuery();
			// Going through Load makes this query the entity's cached Query.
			query.Where(query.PlannedTransactionId == plannedTransactionId);

			return Load(query);
		}

		private bool LoadByPrimaryKeyStoredProcedure(System.Guid plannedTransactionId)
		{
			esParameters parms = new esParameters();
			parms.Add("PlannedTransactionId", plannedTransactionId);

			// The procedure name comes from es.spLoadByPrimaryKey, and the parameter name must
			// match the procedure's parameter.
			return Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		#endregion

		#region Properties

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Guid> PlannedTransactionId
		{
			get
			{
				return GetSystemGuid("PlannedTransactionId");

			}
			// The change notification fires only when SetSystemGuid returns true.
			set { if(SetSystemGuid("PlannedTransactionId", value)) OnPropertyChanged("PlannedTransactionId"); }
		}		

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Guid> AccountId
		{
			get
			{
				return GetSystemGuid("AccountId");

			}
			set 
			{
				// Besides its own notification, a change also drops the cached Account and
				// announces UpToAccountByAccountId, because the old related row no longer matches.
				if(SetSystemGuid("AccountId", value))
				{
					this._UpToAccountByAccountId = null;
					OnPropertyChanged("UpToAccountByAccountId");
					OnPropertyChanged("AccountId");
				}
			}
		}		

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Decimal> Amount
		{
			get
			{
				return GetSystemDecimal("Amount");

			}
			set { if(SetSystemDecimal("Amount", value)) OnPropertyChanged("Amount"); }
		}		

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Int32> Periode
		{
			get
			{
				return GetSystemInt32("Periode");

			}
			set { if(SetSystemInt32("Periode", value)) OnPropertyChanged("Periode"); }
		}		

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
		public virtual System.String FirstEvent
		{
			get
			{
				return GetSystemString("FirstEvent");

			}
			set { if(SetSystemString("FirstEvent", value)) OnPropertyChanged("FirstEvent"); }
		}		

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Int32> Flag
		{
			get
			{
				return GetSystemInt32("Flag");

			}
			set { if(SetSystemInt32("Flag", value)) OnPropertyChanged("Flag"); }
		}		
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
		public virtual System.String Description
		{
			get
			{
				return GetSystemString("Description");

			}
			set { if(SetSystemString("Description", value)) OnPropertyChanged("Description"); }
		}	
		#endregion
		
		#region String Properties

        #region eSetProperty
        public override void SetProperties(System.Collections.IDictionary values)
        {
            // Every key must be a string; any other key type throws InvalidCastException.
            foreach (string propertyName in values.Keys)
            {
                this.SetProperty(propertyName, values[propertyName]);
            }
        }

        /// <summary>
        /// A name must first be a mapped property. A null or string value goes through str() and is
        /// parsed, so "12.5" for Amount becomes a decimal. Any other value goes to the typed
        /// switch. An unmapped name that ContainsColumn accepts is stored through SetColumn, and
        /// any other name throws.
        /// </summary>
        public override void SetProperty(string name, object value)
        {
            if (this.Meta.Columns.FindByPropertyName(name) != null)
            {
                if (value == null || value is string)
                {
                    switch (name)
                    {
					case "PlannedTransactionId": this.str().PlannedTransactionId = (string)value; break;
					case "AccountId": this.str().AccountId = (string)value; break;
                    case "Amount": this.str().Amount = (string)value; break;
					case "Periode": this.str().Periode = (string)value; break;
	                case "FirstEvent": this.str().FirstEvent = (string)value; break;
					case "Flag": this.str().Flag = (string)value; break;
	                case "Description": this.str().Description = (string)value; break;							
							
						default:
							break;
					}
				}
                else
                {
					
					switch (name)
					{
						case "PlannedTransactionId":
						
							// If the type does not match, for example a double for Amount, the
							// assignment is skipped but the change notification still fires.
							// FirstEvent and Description have no case here, so a non-string value
							// for them changes nothing.
							if (value == null || value is System.Guid)
								this.PlannedTransactionId = (System.Guid?)value;
							OnPropertyChanged("PlannedTransactionId");
							break;
						case "AccountId":
						
							if (value == null || value is System.Guid)
								this.AccountId = (System.Guid?)value;
							OnPropertyChanged("AccountId");
							break;
						case "Amount":
						
							if (value == null || value is System.Decimal)
								this.Amount = (System.Decimal?)value;
							OnPropertyChanged("Amount");
							break;
						case "Periode":
						
							if (value == null || value is System.Int32)
								this.Periode = (System.Int32?)value;
							OnPropertyChanged("Periode");
							break;
						case "Flag":
						
							if (value == null || value is System.Int32)
								this.Flag = (System.Int32?)value;
							OnPropertyChanged("Flag");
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
        #endregion

		public esPlannedTransaction()
		{
		}
			
		
		override protected IMetadata Meta
		{
			// The shared metadata is what FindByPropertyName checks in SetProperty.
			get { return PlannedTransactionMetadata.Meta(); }
		}
		

		#region Query Logic
		
		[System.Runtime.Serialization.IgnoreDataMember]
		private PlannedTransactionQuery query;		
		
		public PlannedTransactionQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new PlannedTransactionQuery();
					this.InitQuery(query);
				}
	
				return this.query;
			}
		}
		
			
		/// <summary>
		/// Replaces the cached query, so later reads of Query return this one.
		/// </summary>
		public bool Load(PlannedTransactionQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		protected void InitQuery(PlannedTransactionQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			// A connection already set on the query is kept; otherwise the entity's connection is
			// used.
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}
		
		#endregion
		
		[System.NonSerialized]
		private esStrings esstrings;

        /// <summary>
        /// Created on first use, one per entity; the field is NonSerialized, so it is recreated
        /// after binary deserialization.
        /// </summary>
        public esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}
			
			return esstrings;
		}

		public sealed class esStrings
		{
			public esStrings(esPlannedTransaction entity)
            {
            	this.entity = entity;
			}
			
			public System.String PlannedTransactionId
			{
				get
				{
					System.Nullable<System.Guid> data = entity.PlannedTransactionId;
					// A null Guid formats as an empty string, because Convert.ToString returns
					// String.Empty for null.
					return Convert.ToString(data);
				}
				// Null or empty text clears the key, as for AccountId; malformed text makes new Guid
				// throw.
				set
				{
					System.Guid? guid = String.IsNullOrEmpty(value) ? (System.Guid?)null : new System.Guid(value);
					entity.PlannedTransactionId = guid;
				}
			}
			
			public System.String AccountId
			{
				get
				{
					System.Nullable<System.Guid> data = entity.AccountId;
					return Convert.ToString(data);
				}
				set
				{
					System.Nullable<System.Guid> data = null;
					if (!String.IsNullOrEmpty(value))
					{
						System.Guid guid = new System.Guid(value);
						data = guid;
					}
					entity.AccountId = data;
				}
			}
			
			public System.String Amount
			{
				get
				{
					System.Nullable<System.Decimal> data = entity.Amount;
					return Convert.ToString(data);
				}
				// A null string clears the column to null; other text is parsed with the
				// current culture, so "1,5" and "1.5" can differ between machines.
				set
				{
					System.Nullable<System.Decimal> data;
					// Text that is not a number throws FormatException, and a value beyond the
					// decimal range throws OverflowException.
					data = string.IsNullOrEmpty(value) ? (System.Nullable<System.Decimal>)null : Convert.ToDecimal(value);
					entity.Amount = data;
				}
			}
			
			public System.String Periode
			{
				get
				{
					System.Nullable<System.Int32> data = entity.Periode;
					return Convert.ToString(data);
				}
				// A null string clears the column to null.
				set
				{
					System.Nullable<System.Int32> data;
					// Text such as "3.5" throws FormatException, and "3000000000" throws
					// OverflowException.
					data = string.IsNullOrEmpty(value) ? (System.Nullable<System.Int32>)null : Convert.ToInt32(value);
					entity.Periode = data;
				}
			}
			
			
        
        public System.String FirstEvent
        {
            get
            {
                System.String data = entity.FirstEvent;
                return Convert.ToString(data);
            }
            // Unlike the numeric columns, empty text is stored as an empty string; only null stays
            // null.
            set { entity.FirstEvent = Convert.ToString(value); }
        }
			
			public System.String Flag
			{
				get
				{
					System.Nullable<System.Int32> data = entity.Flag;
					// A null Flag reads as an empty string, which the setter maps back to null.
					return (data == null) ? String.Empty : data.ToString();
				}
				// As with Amount and Periode, a null string here clears the column to null.
				set
				{
					System.Nullable<System.Int32> data;
					if (string.IsNullOrEmpty(value))
					{
						data = null;
						entity.Flag = data;
					}
					else
					{
						data = Convert.ToInt32(value);
						entity.Flag = data;
					}
				}
			}
			
			public System.String Description
			{
				get
				{
					System.String data = entity.Description;
					// A null Description reads as an empty string, and writing that back stores
					// "", not null; only a null value clears the column.
					return (data == null) ? String.Empty : data.ToString();
				}
				set
				{
					System.String data;
					if (value == null)
					{
						data = null;
						entity.Description = data;
					}
					else
					{
						data = Convert.ToString(value);
						entity.Description = data;
					}
				}
			}
			

			private esPlannedTransaction entity;
		}
		#endregion
	
	}
}
