using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

using ZalroRix.Shared.Core.StructuredAddress;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable()]
    [DataContract]
    public abstract class esAccount : esEntity , IAccountHolderAddress
	{
        /// <summary>
        /// The esStrings wrapper is excluded from binary serialization. After deserialization it is
        /// null, and str() recreates it on demand.
        /// </summary>
        [NonSerialized]
		private esAccount.esStrings esstrings;
        /// <summary>
        /// The query is left out of data-contract serialization, so a serialized entity carries
        /// only its column values and not the query that loaded it.
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        private AccountQuery query;

        public esAccount()
        {
            // This writes NOT_SET into the column at construction, so the getter returns NOT_SET
            // instead of UNKNOWN for entities that have not yet been loaded or assigned an address
            // type. A later Load replaces this value with whatever the row holds.
            this.HolderAddressType = AddressType.NOT_SET;
        }

        /// <summary>
        /// Loads an entity by primary key
        /// </summary>
        /// <remarks>
        /// Uses a DynamicQuery when the connection is set to DynamicSQL access,
        /// otherwise the load-by-primary-key stored procedure.
        /// </remarks>
        /// <param name="accountId"></param>
        /// <returns>true if successful false if not</returns>		
        public virtual bool LoadByPrimaryKey(System.Guid accountId)
        {
            // The access type comes from the entity's current connection. A DynamicSQL connection
            // builds a WHERE on AccountId, and any other access type calls the stored procedure
            // named by es.spLoadByPrimaryKey.
            if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
                return LoadByPrimaryKeyDynamic(accountId);
            else
                return LoadByPrimaryKeyStoredProcedure(accountId);
        }

        /// <summary>
        /// Loads an entity by primary key
        /// </summary>
        /// <remarks>
        /// Uses a DynamicQuery when the given access type is DynamicSQL,
        /// otherwise the load-by-primary-key stored procedure.
        /// </remarks>
        /// <param name="sqlAccessType">An enum that indicates, Stored Procedure or DynamicSQL Access</param>
        /// <param name="accountId"></param>
        /// <returns>true if successful false if not</returns>		
        public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid accountId)
        {
            // This is the same choice as the overload above, but the caller decides the access
            // path, regardless of the connection's setting.
            if (sqlAccessType == esSqlAccessType.DynamicSQL)
                return LoadByPrimaryKeyDynamic(accountId);
            else
                return LoadByPrimaryKeyStoredProcedure(accountId);
        }

        /// <summary>
        /// Loads an entity by primary key using a DynamicQuery.
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns>true if successful false if not</returns>		
        private bool LoadByPrimaryKeyDynamic(System.Guid accountId)
        {
            AccountQuery query = new AccountQuery();
            // This matches on AccountId only. At most one row is expected because it is the
            // primary key.
            query.Where(query.AccountId == accountId);
            return this.Load(query);
        }

        /// <summary>
        /// Loads an entity by primary key using the load-by-primary-key stored procedure.
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns>true if successful false if not</returns>		
        private bool LoadByPrimaryKeyStoredProcedure(System.Guid accountId)
        {
            esParameters parms = new esParameters();
            // The parameter name must match the stored procedure's parameter name exactly, or the
            // procedure call fails.
            parms.Add("AccountId", accountId);
            // This bypasses the Query property, so after a stored-procedure load, Query returns an
            // empty query instead of one describing this load.
            return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
        }

        #region Parameters

        #region AccountId

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Guid> AccountId
		{
			get
			{																																																
				return base.GetSystemGuid("AccountId");
				
			}
			
			set
			{
				if(base.SetSystemGuid("AccountId", value))
				{
					this.OnPropertyChanged("AccountId");
				}
			}
		}
		
		#endregion
		
		#region Number

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String Number
		{
			get
			{																																																
				return base.GetSystemString("Number");
				
			}
			
			set
			{
				if(base.SetSystemString("Number", value))
				{
					this.OnPropertyChanged("Number");
				}
			}
		}
		
		#endregion
		
		#region QRIban

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String QRIban
		{
			get
			{																																																
				return base.GetSystemString("QRIban");
				
			}
			
			set
			{
				if(base.SetSystemString("QRIban", value))
				{
					this.OnPropertyChanged("QRIban");
				}
			}
		}
		
		#endregion
		
		#region PropNumber

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String PropNumber
		{
			get
			{																																																
				return base.GetSystemString("PropNumber");
				
			}
			
			set
			{
				if(base.SetSystemString("PropNumber", value))
				{
					this.OnPropertyChanged("PropNumber");
				}
			}
		}
		
		#endregion
		
		#region Bc

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String Bc
		{
			get
			{																																																
				// The column is named "BC" while the property is named "Bc". The change
				// notification uses the property name.
				return base.GetSystemString("BC");
				
			}
			
			set
			{
				if(base.SetSystemString("BC", value))
				{
					this.OnPropertyChanged("Bc");
				}
			}
		}
		
		#endregion
		
		#region Type

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Int32> Type
		{
			get
			{																																																
				return base.GetSystemInt32("Type");
				
			}
			
			set
			{
				if(base.SetSystemInt32("Type", value))
				{
					this.OnPropertyChanged("Type");
				}
			}
		}
		
		#endregion
		
		#region Description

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
				{
					this.OnPropertyChanged("Description");
				}
			}
		}
		
		#endregion
		
		#region HolderAddr1

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String HolderAddr1
		{
			get
			{																																																
				return base.GetSystemString("HolderAddr1");
				
			}
			
			set
			{
				if(base.SetSystemString("HolderAddr1", value))
				{
					this.OnPropertyChanged("HolderAddr1");
				}
			}
		}
		
		#endregion
		
		#region HolderAddr2

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String HolderAddr2
		{
			get
			{																																																
				return base.GetSystemString("HolderAddr2");
				
			}
			
			set
			{
				if(base.SetSystemString("HolderAddr2", value))
				{
					this.OnPropertyChanged("HolderAddr2");
				}
			}
		}
		
		#endregion
		
		#region HolderAddr3

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String HolderAddr3
		{
			get
			{																																																
				return base.GetSystemString("HolderAddr3");
				
			}
			
			set
			{
				if(base.SetSystemString("HolderAddr3", value))
				{
					this.OnPropertyChanged("HolderAddr3");
				}
			}
		}
		
		#endregion
		
		#region HolderAddr4

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String HolderAddr4
		{
			get
			{																																																
				return base.GetSystemString("HolderAddr4");
				
			}
			
			set
			{
				if(base.SetSystemString("HolderAddr4", value))
				{
					this.OnPropertyChanged("HolderAddr4");
				}
			}
		}
		
		#endregion
		
		#region Currency

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String Currency
		{
			get
			{																																																
				return base.GetSystemString("Currency");
				
			}
			
			set
			{
				if(base.SetSystemString("Currency", value))
				{
					this.OnPropertyChanged("Currency");
				}
			}
		}
		
		#endregion
		
		#region Balance

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Double> Balance
		{
			get
			{																																																
				// The balance is stored as a double, so decimal amounts are held only
				// approximately. For example, 0.1 + 0.2 does not compare equal to 0.3.
				return base.GetSystemDouble("Balance");
				
			}
			
			set
			{
				if(base.SetSystemDouble("Balance", value))
				{
					this.OnPropertyChanged("Balance");
				}
			}
		}
		
		#endregion
		
		#region LastUpdate

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.Nullable<System.DateTime> LastUpdate
		{
			get
			{																																																
				return base.GetSystemDateTime("LastUpdate");
				
			}
			
			set
			{
				if(base.SetSystemDateTime("LastUpdate", value))
				{
					this.OnPropertyChanged("LastUpdate");
				}
			}
		}
		
		#endregion
		
		#region ESRInfo

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String ESRInfo
		{
			get
			{																																																
				return base.GetSystemString("ESRInfo");
				
			}
			
			set
			{
				if(base.SetSystemString("ESRInfo", value))
				{
					this.OnPropertyChanged("ESRInfo");
				}
			}
		}
		
		#endregion
		
		#region FibuAccountNo

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String FibuAccountNo
		{
			get
			{																																																
				return base.GetSystemString("FibuAccountNo");
				
			}
			
			set
			{
				if(base.SetSystemString("FibuAccountNo", value))
				{
					this.OnPropertyChanged("FibuAccountNo");
				}
			}
		}
		
		#endregion
		
		#region HashValue

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String HashValue
		{
			get
			{																																																
				return base.GetSystemString("HashValue");
				
			}
			
			set
			{
				if(base.SetSystemString("HashValue", value))
				{
					this.OnPropertyChanged("HashValue");
				}
			}
		}
		
		#endregion
		
		#region HolderName

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String HolderName
		{
			get
			{																																																
				return base.GetSystemString("HolderName");
				
			}
			
			set
			{
				if(base.SetSystemString("HolderName", value))
				{
					this.OnPropertyChanged("HolderName");
				}
			}
		}
		
		#endregion
		
		#region HolderStrtNm

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String HolderStrtNm
		{
			get
			{																																																
				return base.GetSystemString("HolderStrtNm");
				
			}
			
			set
			{
				if(base.SetSystemString("HolderStrtNm", value))
				{
					this.OnPropertyChanged("HolderStrtNm");
				}
			}
		}
		
		#endregion
		
		#region HolderBldgNb

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String HolderBldgNb
		{
			get
			{																																																
				return base.GetSystemString("HolderBldgNb");
				
			}
			
			set
			{
				if(base.SetSystemString("HolderBldgNb", value))
				{
					this.OnPropertyChanged("HolderBldgNb");
				}
			}
		}
		
		#endregion
		
		#region HolderPstCd

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String HolderPstCd
		{
			get
			{																																																
				return base.GetSystemString("HolderPstCd");
				
			}
			
			set
			{
				if(base.SetSystemString("HolderPstCd", value))
				{
					this.OnPropertyChanged("HolderPstCd");
				}
			}
		}
		
		#endregion
		
		#region HolderTwnNm

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String HolderTwnNm
		{
			get
			{																																																
				return base.GetSystemString("HolderTwnNm");
				
			}
			
			set
			{
				if(base.SetSystemString("HolderTwnNm", value))
				{
					this.OnPropertyChanged("HolderTwnNm");
				}
			}
		}
		
		#endregion
		
		#region HolderAdrLine1

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String HolderAdrLine1
		{
			get
			{																																																
				return base.GetSystemString("HolderAdrLine1");
				
			}
			
			set
			{
				if(base.SetSystemString("HolderAdrLine1", value))
				{
					this.OnPropertyChanged("HolderAdrLine1");
				}
			}
		}
		
		#endregion
		
		#region HolderAdrLine2

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String HolderAdrLine2
		{
			get
			{																																																
				return base.GetSystemString("HolderAdrLine2");
				
			}
			
			set
			{
				if(base.SetSystemString("HolderAdrLine2", value))
				{
					this.OnPropertyChanged("HolderAdrLine2");
				}
			}
		}
		
		#endregion
		
		#region HolderCtry

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String HolderCtry
		{
			get
			{																																																
				return base.GetSystemString("HolderCtry");
				
			}
			
			set
			{
				if(base.SetSystemString("HolderCtry", value))
				{
					this.OnPropertyChanged("HolderCtry");
				}
			}
		}
		
		#endregion
		
		#region HolderAddressType
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public virtual AddressType HolderAddressType
        {
            get
            {
                // A null column reads as UNKNOWN, not NOT_SET. A new entity never shows UNKNOWN
                // because the constructor stores NOT_SET, so UNKNOWN only appears when a loaded
                // row holds null in this column.
                return base.GetSystemInt32("HolderAddressType") == null ? AddressType.UNKNOWN : (AddressType)base.GetSystemInt32("HolderAddressType");

            }
            set
            {
                // The enum is stored as its Int32 value, so any enum member round-trips through
                // the column. A change notification is raised only when the stored integer
                // actually changes.
                if (base.SetSystemInt32("HolderAddressType", (int)value))
                {
                    this.OnPropertyChanged("HolderAddressType");
                }
            }
        }
		#endregion

		/// <summary>
		/// Sets the individual property values either from a DataRow or a
        /// Dictionary&lt;string, object&gt;
		/// </summary>
		/// <param name="values">An IDictionary or DataRow.</param>
		public override void SetProperties(IDictionary values)
		{
			// Keys are applied one at a time in the dictionary's own order. Each key must name a
			// property or a column, or SetProperty throws partway through, leaving the earlier
			// keys already applied.
			foreach (string propertyName in values.Keys)
			{
                this.SetProperty(propertyName, values[propertyName]);
			}
		}
		
		/// <summary>
		/// Sets an individual property value
		/// </summary>
		/// <param name="name">Name of the column to set the value for</param>
		/// <param name="value">the value to set</param>
		public override void SetProperty(string name, object value)
		{
            if (this.Meta.Columns.FindByPropertyName(name) != null)
            {
                // Null and string values go through the esStrings converters, which parse text
                // into the column's real type. For example, "12.5" for Balance becomes a double.
                // That parsing follows the current culture for Balance and LastUpdate, and a value
                // that does not parse throws a FormatException from System.Convert.
                if (value == null || value is System.String)
                {
                    switch (name)
                    {
                        case "AccountId":
                            str().AccountId = (string)value; break;
                        case "Number":
                            str().Number = (string)value; break;
                        case "QRIban":
                            str().QRIban = (string)value; break;
                        case "PropNumber":
                            str().PropNumber = (string)value; break;
                        case "Bc":
                            str().Bc = (string)value; break;
                        case "Type":
                            str().Type = (string)value; break;
                        case "Description":
                            str().Description = (string)value; break;
                        case "HolderAddr1":
                            str().HolderAddr1 = (string)value; break;
                        case "HolderAddr2":
                            str().HolderAddr2 = (string)value; break;
                        case "HolderAddr3":
                            str().HolderAddr3 = (string)value; break;
                        case "HolderAddr4":
                            str().HolderAddr4 = (string)value; break;
                        case "Currency":
                            str().Currency = (string)value; break;
                        case "Balance":
                            str().Balance = (string)value; break;
                        case "LastUpdate":
                            str().LastUpdate = (string)value; break;
                        case "ESRInfo":
                            str().ESRInfo = (string)value; break;
                        case "FibuAccountNo":
                            str().FibuAccountNo = (string)value; break;
                        case "HashValue":
                            str().HashValue = (string)value; break;
                        case "HolderName":
                            str().HolderName = (string)value; break;
                        case "HolderStrtNm":
                            str().HolderStrtNm = (string)value; break;
                        case "HolderBldgNb":
                            str().HolderBldgNb = (string)value; break;
                        case "HolderPstCd":
                            str().HolderPstCd = (string)value; break;
                        case "HolderTwnNm":
                            str().HolderTwnNm = (string)value; break;
                        case "HolderAdrLine1":
                            str().HolderAdrLine1 = (string)value; break;
                        case "HolderAdrLine2":
                            str().HolderAdrLine2 = (string)value; break;
                        case "HolderCtry":
                            str().HolderCtry = (string)value; break;
                        case "HolderAddressType":
                            str().HolderAddressType = (string)value; break;
                    }
                }
                else
                {
                    // Use the strongly typed property
                    switch (name)
                    {
                        // This branch is reached only for non-null, non-string values. Strings
                        // were handled above. Only columns whose type is not string appear here,
                        // so a non-string value for a string column falls through with no effect.
                        case "AccountId":
                            if (value == null || value is System.Guid)
                                this.AccountId = (System.Guid?)value;
                            OnPropertyChanged("AccountId");
                            break;
                        case "Type":
                            if (value == null || value is System.Int32)
                                this.Type = (System.Int32?)value;
                            OnPropertyChanged("Type");
                            break;
                        case "Balance":
                            if (value == null || value is System.Double)
                                this.Balance = (System.Double?)value;
                            OnPropertyChanged("Balance");
                            break;
                        case "LastUpdate":
                            if (value == null || value is System.DateTime)
                                this.LastUpdate = (System.DateTime?)value;
                            OnPropertyChanged("LastUpdate");
                            break;
                        case "HolderAddressType":
                            // Only a boxed Int32 or an AddressType is accepted. Any other type,
                            // including a wider or narrower integer such as Int64 or Int16, resets
                            // the value to NOT_SET instead of being converted.
                            if (value is System.Int32)
                            {
                                // The unbox must be to int before the enum cast. Casting a boxed
                                // Int32 straight to AddressType would throw an
                                // InvalidCastException.
                                this.HolderAddressType = (AddressType)(int)value;
                            }
                            else if (value is AddressType)
                            {
                                this.HolderAddressType = (AddressType)value;
                            }
                            else
                            {
                                this.HolderAddressType = AddressType.NOT_SET;
                            }
                            OnPropertyChanged("HolderAddressType");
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
                // A name that is neither a mapped property nor an extra column is rejected, so a
                // misspelt key in a dictionary passed to SetProperties fails loudly instead of
                // being dropped.
                throw new Exception("SetProperty Error: '" + name + "' not found");
            }
		}

		/// <summary>
		/// Specialized class that contains all the properties that
        /// represent a column as a string.
		/// </summary>
		/// <remarks>
		/// It is possible to set and get the value ofa column using a string after
		/// instantiating this class using code similar to the following:
		/// <code>
		/// esStrings myString = myEntity.str();
		/// myString.SomeColumn = "This is a string";
		/// string someColumn = myString.SomeColumn;
		/// </code>
		/// </remarks>
		public esStrings str()
		{
			// One wrapper is created per entity and cached. It holds no values of its own and
			// reads and writes straight through to the entity.
			if(esstrings == null)
			{
				esstrings = new esStrings(this);
			}
													
			return esstrings;
		}

		/// <summary>
		/// Gets the IMetadata for this entity.
		/// </summary>
		override protected IMetadata Meta
		{
			get
			{
				// All instances share the metadata returned by AccountMetadata.Meta. SetProperty
				// checks incoming names against its columns.
				return AccountMetadata.Meta();
			}
		}
				
		#endregion
		
        #region Query Logic
        protected void InitQuery(AccountQuery query)
        {
            // The load delegate routes the rows a query returns back into this entity. Without it,
            // Query.Load would run the SQL but leave this entity's values untouched.
            query.OnLoadDelegate = this.OnQueryLoaded;

            // A connection already set on the query is kept, so a query built against a specific
            // connection is not overridden by the entity's default.
            if (!query.es2.HasConnection)
            {
                query.es2.Connection = ((IEntity)this).Connection;
            }
        }
		
		public bool Load(AccountQuery query)
		{
			// The query is stored before InitQuery so that the Query property afterwards returns
			// this same query instead of creating a fresh empty one.
			this.query = query;
            this.InitQuery(this.query);
			// This loads through the stored query, which InitQuery has just wired to this entity.
			// It returns false when no row matches.
			return this.Query.Load();
		}
		
		/// <summary>
		/// Gets the AccountQuery object for this entity.  If this entity was queried
		/// then the query that was used to return this entity is returned.  If the
		/// entity isn't the result of a query, then an empty query is returned.
		/// </summary>
		public AccountQuery Query
		{
			get
			{
                // The query is created lazily and wired once. After deserialization the field is
                // empty because it is excluded from the data contract, so a new query is built on
                // first access.
                if (this.query == null)
				{
					this.query = new AccountQuery();
                    this.InitQuery(query);
				}
			
				return this.query;
			}
		}
		
		#endregion

        #region esStrings
		/// <summary>
		/// Specialized class that contains all the properties that
        /// represent a column as a string.
		/// </summary>
		/// <remarks>
		/// It is possible to set and get the value ofa column using a string after
		/// instantiating this class using code similar to the following:
		/// <code>
		/// esStrings myString = myEntity.str();
		/// myString.SomeColumn = "This is a string";
		/// string someColumn = myString.SomeColumn;
		/// </code>
		/// </remarks>
		public sealed class esStrings
		{		
			/// <summary>
			/// Initializes a new instance of the <see cref="esStrings"/> object.
			/// </summary>
			public esStrings(esAccount entity)
			{
				this.entity = entity;
			}	
		
		
			/// <summary>
			/// Gets or sets the value from the AccountId column as a <c>System.String</c>.
			/// When the getter is called, calls ToString on the underlying data
			/// when the setter is called, converts the string to set the value.
			/// </summary>
			/// <value>The string value of the AccountId column.</value>
			public System.String AccountId
			{
				get
				{															
					// A null Guid? boxes to null, and Convert.ToString(object) turns that into an
					// empty string, not null.
					return Convert.ToString(this.entity.AccountId);
				}
				
				set
				{
					// This parses the text as a Guid. A malformed string throws a FormatException.
					if(string.IsNullOrEmpty(value))
						this.entity.AccountId = null;
					else
						this.entity.AccountId = new System.Guid(value);
				}
			}
			
			/// <summary>
			/// Gets or sets the value from the Number column as a <c>System.String</c>.
			/// When the getter is called, calls ToString on the underlying data
			/// when the setter is called, converts the string to set the value.
			/// </summary>
			/// <value>The string value of the Number column.</value>
			public System.String Number
			{
				get
				{															
					// Convert.ToString on a null string returns null. Unlike the guarded
					// properties such as PropNumber, this getter can therefore return null.
					return System.Convert.ToString(this.entity.Number);
				}
				
				set
				{
					this.entity.Number = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets the value from the QRIban column as a <c>System.String</c>.
			/// When the getter is called, calls ToString on the underlying data
			/// when the setter is called, converts the string to set the value.
			/// </summary>
			/// <value>The string value of the QRIban column.</value>
			public System.String QRIban
			{
				get
				{															
					return System.Convert.ToString(this.entity.QRIban);
				}
				
				set
				{
					this.entity.QRIban = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets the value from the PropNumber column as a <c>System.String</c>.
			/// When the getter is called, calls ToString on the underlying data
			/// when the setter is called, converts the string to set the value.
			/// </summary>
			/// <value>The string value of the PropNumber column.</value>
			public System.String PropNumber
			{
				get
				{													
					// A null column is reported as an empty string, so callers of this getter
					// never receive null.
					System.String data = this.entity.PropNumber;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Null is passed through as null, so the column can be cleared. An empty
					// string is stored as an empty string, not as null.
					if(value == null)
						this.entity.PropNumber = null;
					else
						this.entity.PropNumber = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets the value from the Bc column as a <c>System.String</c>.
			/// When the getter is called, calls ToString on the underlying data
			/// when the setter is called, converts the string to set the value.
			/// </summary>
			/// <value>The string value of the Bc column.</value>
			public System.String Bc
			{
				get
				{															
					return System.Convert.ToString(this.entity.Bc);
				}
				
				set
				{
					this.entity.Bc = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets the value from the Type column as a <c>System.String</c>.
			/// When the getter is called, calls ToString on the underlying data
			/// when the setter is called, converts the string to set the value.
			/// </summary>
			/// <value>The string value of the Type column.</value>
			public System.String Type
			{
				get
				{															
					return System.Convert.ToString(this.entity.Type);
				}
				
				set
				{
					// Convert.ToInt32 parses with the current culture, and text that is not an
					// integer throws a FormatException.
					if(string.IsNullOrEmpty(value))
						this.entity.Type = null;
					else
						this.entity.Type = Convert.ToInt32(value);
				}
			}
			
			/// <summary>
			/// Gets or sets the value from the Description column as a <c>System.String</c>.
			/// When the getter is called, calls ToString on the underlying data
			/// when the setter is called, converts the string to set the value.
			/// </summary>
			/// <value>The string value of the Description column.</value>
			public System.String Description
			{
				get
				{													
					System.String data = this.entity.Description;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						this.entity.Description = null;
					else
						this.entity.Description = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets the value from the HolderAddr1 column as a <c>System.String</c>.
			/// When the getter is called, calls ToString on the underlying data
			/// when the setter is called, converts the string to set the value.
			/// </summary>
			/// <value>The string value of the HolderAddr1 column.</value>
			public System.String HolderAddr1
			{
				get
				{															
					return System.Convert.ToString(this.entity.HolderAddr1);
				}
				
				set
				{
					this.entity.HolderAddr1 = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets the value from the HolderAddr2 column as a <c>System.String</c>.
			/// When the getter is called, calls ToString on the underlying data
			/// when the setter is called, converts the string to set the value.
			/// </summary>
			/// <value>The string value of the HolderAddr2 column.</value>
			public System.String HolderAddr2
			{
				get
				{													
					System.String data = this.entity.HolderAddr2;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						this.entity.HolderAddr2 = null;
					else
						this.entity.HolderAddr2 = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets the value from the HolderAddr3 column as a <c>System.String</c>.
			/// When the getter is called, calls ToString on the underlying data
			/// when the setter is called, converts the string to set the value.
			/// </summary>
			/// <value>The string value of the HolderAddr3 column.</value>
			public System.String HolderAddr3
			{
				get
				{													
					System.String data = this.entity.HolderAddr3;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						this.entity.HolderAddr3 = null;
					else
						this.entity.HolderAddr3 = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets the value from the HolderAddr4 column as a <c>System.String</c>.
			/// When the getter is called, calls ToString on the underlying data
			/// when the setter is called, converts the string to set the value.
			/// </summary>
			/// <value>The string value of the HolderAddr4 column.</value>
			public System.String HolderAddr4
			{
				get
				{													
					System.String data = this.entity.HolderAddr4;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						this.entity.HolderAddr4 = null;
					else
						this.entity.HolderAddr4 = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets the value from the Currency column as a <c>System.String</c>.
			/// When the getter is called, calls ToString on the underlying data
			/// when the setter is called, converts the string to set the value.
			/// </summary>
			/// <value>The string value of the Currency column.</value>
			public System.String Currency
			{
				get
				{															
					// Convert.ToString on a null string returns null here. Unlike the guarded
					// getters, there is no substitution with an empty string.
					return System.Convert.ToString(this.entity.Currency);
				}
				
				set
				{
					this.entity.Currency = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets the value from the Balance column as a <c>System.String</c>.
			/// When the getter is called, calls ToString on the underlying data
			/// when the setter is called, converts the string to set the value.
			/// </summary>
			/// <value>The string value of the Balance column.</value>
			public System.String Balance
			{
				get
				{													
					System.Double? data = this.entity.Balance;
					// The number is formatted with the current culture, so the decimal separator
					// depends on the thread's culture. For example, 12.5 becomes "12.5" or "12,5".
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						this.entity.Balance = null;
					else
						this.entity.Balance = System.Convert.ToDouble(value);
				}
			}
			
			/// <summary>
			/// Gets or sets the value from the LastUpdate column as a <c>System.String</c>.
			/// When the getter is called, calls ToString on the underlying data
			/// when the setter is called, converts the string to set the value.
			/// </summary>
			/// <value>The string value of the LastUpdate column.</value>
			public System.String LastUpdate
			{
				get
				{													
					System.DateTime? data = this.entity.LastUpdate;
					// Date formatting follows the current culture, so the same value produces
					// different text on machines with different regional settings.
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						this.entity.LastUpdate = null;
					else
						this.entity.LastUpdate = Convert.ToDateTime(value);
				}
			}
			
			/// <summary>
			/// Gets or sets the value from the ESRInfo column as a <c>System.String</c>.
			/// When the getter is called, calls ToString on the underlying data
			/// when the setter is called, converts the string to set the value.
			/// </summary>
			/// <value>The string value of the ESRInfo column.</value>
			public System.String ESRInfo
			{
				get
				{													
					System.String data = this.entity.ESRInfo;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						this.entity.ESRInfo = null;
					else
						this.entity.ESRInfo = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets the value from the FibuAccountNo column as a <c>System.String</c>.
			/// When the getter is called, calls ToString on the underlying data
			/// when the setter is called, converts the string to set the value.
			/// </summary>
			/// <value>The string value of the FibuAccountNo column.</value>
			public System.String FibuAccountNo
			{
				get
				{													
					System.String data = this.entity.FibuAccountNo;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						this.entity.FibuAccountNo = null;
					else
						this.entity.FibuAccountNo = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets the value from the HashValue column as a <c>System.String</c>.
			/// When the getter is called, calls ToString on the underlying data
			/// when the setter is called, converts the string to set the value.
			/// </summary>
			/// <value>The string value of the HashValue column.</value>
			public System.String HashValue
			{
				get
				{													
					System.String data = this.entity.HashValue;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						this.entity.HashValue = null;
					else
						this.entity.HashValue = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets the value from the HolderName column as a <c>System.String</c>.
			/// When the getter is called, calls ToString on the underlying data
			/// when the setter is called, converts the string to set the value.
			/// </summary>
			/// <value>The string value of the HolderName column.</value>
			public System.String HolderName
			{
				get
				{													
					System.String data = this.entity.HolderName;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						this.entity.HolderName = null;
					else
						this.entity.HolderName = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets the value from the HolderStrtNm column as a <c>System.String</c>.
			/// When the getter is called, calls ToString on the underlying data
			/// when the setter is called, converts the string to set the value.
			/// </summary>
			/// <value>The string value of the HolderStrtNm column.</value>
			public System.String HolderStrtNm
			{
				get
				{													
					System.String data = this.entity.HolderStrtNm;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						this.entity.HolderStrtNm = null;
					else
						this.entity.HolderStrtNm = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets the value from the HolderBldgNb column as a <c>System.String</c>.
			/// When the getter is called, calls ToString on the underlying data
			/// when the setter is called, converts the string to set the value.
			/// </summary>
			/// <value>The string value of the HolderBldgNb column.</value>
			public System.String HolderBldgNb
			{
				get
				{													
					System.String data = this.entity.HolderBldgNb;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						this.entity.HolderBldgNb = null;
					else
						this.entity.HolderBldgNb = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets the value from the HolderPstCd column as a <c>System.String</c>.
			/// When the getter is called, calls ToString on the underlying data
			/// when the setter is called, converts the string to set the value.
			/// </summary>
			/// <value>The string value of the HolderPstCd column.</value>
			public System.String HolderPstCd
			{
				get
				{													
					System.String data = this.entity.HolderPstCd;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						this.entity.HolderPstCd = null;
					else
						this.entity.HolderPstCd = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets the value from the HolderTwnNm column as a <c>System.String</c>.
			/// When the getter is called, calls ToString on the underlying data
			/// when the setter is called, converts the string to set the value.
			/// </summary>
			/// <value>The string value of the HolderTwnNm column.</value>
			public System.String HolderTwnNm
			{
				get
				{													
					System.String data = this.entity.HolderTwnNm;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						this.entity.HolderTwnNm = null;
					else
						this.entity.HolderTwnNm = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets the value from the HolderAdrLine1 column as a <c>System.String</c>.
			/// When the getter is called, calls ToString on the underlying data
			/// when the setter is called, converts the string to set the value.
			/// </summary>
			/// <value>The string value of the HolderAdrLine1 column.</value>
			public System.String HolderAdrLine1
			{
				get
				{													
					System.String data = this.entity.HolderAdrLine1;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						this.entity.HolderAdrLine1 = null;
					else
						this.entity.HolderAdrLine1 = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets the value from the HolderAdrLine2 column as a <c>System.String</c>.
			/// When the getter is called, calls ToString on the underlying data
			/// when the setter is called, converts the string to set the value.
			/// </summary>
			/// <value>The string value of the HolderAdrLine2 column.</value>
			public System.String HolderAdrLine2
			{
				get
				{													
					System.String data = this.entity.HolderAdrLine2;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						this.entity.HolderAdrLine2 = null;
					else
						this.entity.HolderAdrLine2 = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets the value from the HolderCtry column as a <c>System.String</c>.
			/// When the getter is called, calls ToString on the underlying data
			/// when the setter is called, converts the string to set the value.
			/// </summary>
			/// <value>The string value of the HolderCtry column.</value>
			public System.String HolderCtry
			{
				get
				{													
					System.String data = this.entity.HolderCtry;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						this.entity.HolderCtry = null;
					else
						this.entity.HolderCtry = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets the value from the HolderAddressType column as a <c>System.String</c>.
			/// When the getter is called, calls ToString on the underlying data
			/// when the setter is called, calls Convert.ToInt32 to set the value.
			/// </summary>
			/// <value>The string value of the HolderAddressType column.</value>
			public System.String HolderAddressType
			{
				get
				{															
					// This returns the enum's underlying integer as text, not the member name. For
					// example, it returns the number stored for NOT_SET, not the string "NOT_SET".
					return System.Convert.ToString((int)this.entity.HolderAddressType);
				}
				
				set
				{
					// The text must be an integer. An integer that matches no AddressType member
					// is stored as is, and a member name such as "NOT_SET" throws a
					// FormatException.
					this.entity.HolderAddressType = (AddressType)Convert.ToInt32(value);
				}
			}

			private esAccount entity;
		}
		#endregion
    }
}
