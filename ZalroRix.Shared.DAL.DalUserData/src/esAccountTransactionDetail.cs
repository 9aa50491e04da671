/*
 * Forms the base entity for an account transaction detail row: typed column properties over
 * EntitySpaces column storage, primary-key loading, name-based property setting and a query owned
 * by the entity. LoadByPrimaryKey chooses dynamic SQL or a stored procedure. The dynamic path
 * builds a key filter and goes through Load, which hands the query to InitQuery to attach this
 * entity's load callback and connection. Column setters raise change notifications only when the
 * base setter reports a change. SetProperty sends string values through the esStrings parsers and
 * typed values to the typed properties, and hands names that are not properties to SetColumn.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Runtime.Serialization.DataContract]
	abstract public class esAccountTransactionDetail : esEntity
	{
		/// <summary>
		/// Holds a cached parent AccountTransaction. The AccountTransactionId setter clears it
		/// whenever that key changes, so a stale parent is not kept.
		/// </summary>
		[CLSCompliant(false)]
		protected internal AccountTransaction _UpToAccountTransactionByAccountTransactionId;

		public esAccountTransactionDetail()
		{
		}

		public virtual bool LoadByPrimaryKey(System.Guid accountTransactionDetailId)
		{
			// The connection's configured access type decides the path. The overload below lets a
			// caller choose it instead.
			if (base.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return this.LoadByPrimaryKeyDynamic(accountTransactionDetailId);
			return this.LoadByPrimaryKeyStoredProcedure(accountTransactionDetailId);
		}

        public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid accountTransactionDetailId)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return this.LoadByPrimaryKeyDynamic(accountTransactionDetailId);
			return this.LoadByPrimaryKeyStoredProcedure(accountTransactionDetailId);
		}

		private bool LoadByPrimaryKeyDynamic(System.Guid accountTransactionDetailId)
		{
			// Builds a query filtered on the key column and loads it through Load, which also
			// makes this query the entity's cached Query.
			AccountTransactionDetailQuery query = new AccountTransactionDetailQuery();
			query.Where(query.AccountTransactionDetailId == accountTransactionDetailId);
			return this.Load(query);
		}
		
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid accountTransactionDetailId)
		{
			esParameters parms = new esParameters();
			// The parameter name is passed as given to the stored procedure named by
			// es.spLoadByPrimaryKey, so it has to match that procedure's parameter.
			parms.Add("AccountTransactionDetailId", accountTransactionDetailId);
			return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}

		#region Data Properties
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]		
		virtual public System.Nullable<System.Guid> AccountTransactionDetailId
		{
			get
			{
				return base.GetSystemGuid(AccountTransactionDetailMetadata.ColumnNames.AccountTransactionDetailId);
			}
			
			set
			{
				// OnPropertyChanged is raised only when SetSystemGuid returns true; the other
				// column setters follow the same pattern.
				if(base.SetSystemGuid(AccountTransactionDetailMetadata.ColumnNames.AccountTransactionDetailId, value))
					this.OnPropertyChanged("AccountTransactionDetailId");
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]		
		virtual public System.Nullable<System.Guid> AccountTransactionId
		{
			get
			{
				return base.GetSystemGuid(AccountTransactionDetailMetadata.ColumnNames.AccountTransactionId);
			}
			
			set
			{
				if(base.SetSystemGuid(AccountTransactionDetailMetadata.ColumnNames.AccountTransactionId, value))
				{
					// A new foreign key invalidates the cached parent. Listeners are told that
					// both the parent navigation and the key changed.
					this._UpToAccountTransactionByAccountTransactionId = null;
					this.OnPropertyChanged("UpToAccountTransactionByAccountTransactionId");
					this.OnPropertyChanged("AccountTransactionId");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]		
		virtual public System.String Currency
		{
			get
			{
				return base.GetSystemString(AccountTransactionDetailMetadata.ColumnNames.Currency);
			}
			
			set
			{
				if(base.SetSystemString(AccountTransactionDetailMetadata.ColumnNames.Currency, value))
					this.OnPropertyChanged("Currency");
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]		
		virtual public System.Nullable<System.Decimal> Amount
		{
			get
			{
				return base.GetSystemDecimal(AccountTransactionDetailMetadata.ColumnNames.Amount);
			}
			
			set
			{
				if(base.SetSystemDecimal(AccountTransactionDetailMetadata.ColumnNames.Amount, value))
					this.OnPropertyChanged("Amount");
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]		
		virtual public System.String Description
		{
			get
			{
				return base.GetSystemString(AccountTransactionDetailMetadata.ColumnNames.Description);
			}
			
			set
			{
				if(base.SetSystemString(AccountTransactionDetailMetadata.ColumnNames.Description, value))
					this.OnPropertyChanged("Description");
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]		
		virtual public System.Nullable<System.Int32> DetailType
		{
			get
			{
				return base.GetSystemInt32(AccountTransactionDetailMetadata.ColumnNames.DetailType);
			}
			
			set
			{
				if(base.SetSystemInt32(AccountTransactionDetailMetadata.ColumnNames.DetailType, value))
					this.OnPropertyChanged("DetailType");
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]		
		virtual public System.Nullable<System.Int32> Seq
		{
			get
			{
				return base.GetSystemInt32(AccountTransactionDetailMetadata.ColumnNames.Seq);
			}
			
			set
			{
				if(base.SetSystemInt32(AccountTransactionDetailMetadata.ColumnNames.Seq, value))
					this.OnPropertyChanged("Seq");
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]		
		virtual public System.Byte[] TransactionDetailData
		{
			get
			{
				return base.GetSystemByteArray(AccountTransactionDetailMetadata.ColumnNames.TransactionDetailData);
			}
			
			set
			{
				if(base.SetSystemByteArray(AccountTransactionDetailMetadata.ColumnNames.TransactionDetailData, value))
					this.OnPropertyChanged("TransactionDetailData");
			}
		}
		
		#endregion
		
		#region String Properties

        public override void SetProperties(System.Collections.IDictionary values)
        {
            // Each key is cast to string, so a non-string key throws InvalidCastException.
            // Properties are set in the dictionary's enumeration order.
            foreach (string propertyName in values.Keys)
            {
                this.SetProperty(propertyName, values[propertyName]);
            }
        }

		public override void SetProperty(string name, object value)
		{
			// First case: the name is a mapped column property. Second case: the name is a column
			// the entity holds without a property, set through SetColumn. Any other name throws.
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null and string values go through esStrings. For example, "12" for Seq is parsed
				// to 12, and null for a Guid column clears it. TransactionDetailData has no case
				// here, so null or a string for it changes nothing.
				if (value == null || value is System.String)
				{
					switch (name)
					{
						case "AccountTransactionDetailId": this.str().AccountTransactionDetailId = (string)value; break;
						case "AccountTransactionId": this.str().AccountTransactionId = (string)value; break;
						case "Currency": this.str().Currency = (string)value; break;
						case "Amount": this.str().Amount = (string)value; break;
						case "Description": this.str().Description = (string)value; break;
						case "DetailType": this.str().DetailType = (string)value; break;
						case "Seq": this.str().Seq = (string)value; break;
					}
				}
				else
				{
					// The value is assigned only if its runtime type matches exactly. For example,
					// a long 5 for Seq is skipped, yet OnPropertyChanged is still raised. Currency
					// and Description have no case here, so non-string values for them are
					// ignored.
					switch (name)
					{
						case "AccountTransactionDetailId":
							if (value == null || value is System.Guid)
								this.AccountTransactionDetailId = (System.Nullable<System.Guid>)value;
							this.OnPropertyChanged("AccountTransactionDetailId");
							break;
						case "AccountTransactionId":
							if (value == null || value is System.Guid)
								this.AccountTransactionId = (System.Nullable<System.Guid>)value;
							this.OnPropertyChanged("AccountTransactionId");
							break;
						case "Amount":
							if (value == null || value is System.Decimal)
								this.Amount = (System.Nullable<System.Decimal>)value;
							this.OnPropertyChanged("Amount");
							break;
						case "DetailType":
							if (value == null || value is System.Int32)
								this.DetailType = (System.Nullable<System.Int32>)value;
							this.OnPropertyChanged("DetailType");
							break;
						case "Seq":
							if (value == null || value is System.Int32)
								this.Seq = (System.Nullable<System.Int32>)value;
							this.OnPropertyChanged("Seq");
							break;
						case "TransactionDetailData":
							if (value == null || value is System.Byte[])
								this.TransactionDetailData = (System.Byte[])value;
							this.OnPropertyChanged("TransactionDetailData");
							break;
					}
				}
			}
			else if (this.ContainsColumn(name))
			{
				// Covers columns the entity holds beyond its mapped properties, such as extra
				// columns.
				this.SetColumn(name, value);
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}

		public esStrings str()
		{
			// Created once per entity on first use. The field is marked NonSerialized, so a
			// binary-deserialized entity has a null field until str() is next called.
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}
			return esstrings;
		}
		
		/// <summary>
		/// String view of the entity. Getters return an empty string for null; setters map null, and
		/// for the Guid and number columns an empty string, to null and otherwise parse with the
		/// current culture, so "1,5" as Amount is 1.5 under a comma-decimal culture and malformed
		/// text throws FormatException.
		/// </summary>
		sealed public class esStrings
		{
			public esStrings(esAccountTransactionDetail entity)
			{
				this.entity = entity;
			}

            public System.String AccountTransactionDetailId
			{
				get
				{
					System.Nullable<System.Guid> data = entity.AccountTransactionDetailId;
					// Convert.ToString on a Guid gives the hyphenated 36-character form, which
					// Guid.Parse in the setter accepts back.
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Null or empty text clears the key; other text must parse as a Guid.
					entity.AccountTransactionDetailId = string.IsNullOrEmpty(value) ? null : (System.Nullable<System.Guid>)System.Guid.Parse(value);
				}
			}

            public System.String AccountTransactionId
			{
				get
				{
					System.Nullable<System.Guid> data = entity.AccountTransactionId;
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.AccountTransactionId = string.IsNullOrEmpty(value) ? null : (System.Nullable<System.Guid>)System.Guid.Parse(value);
				}
			}
			
			public System.String Currency
			{
				get
				{
					System.String data = entity.Currency;
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Text columns are passed through unchanged, so an empty string stays empty
					// rather than becoming null as it does for the Guid and number columns.
					entity.Currency = value == null ? null : (System.String)value;
				}
			}
			
			public System.String Amount
			{
				get
				{
					System.Nullable<System.Decimal> data = entity.Amount;
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Decimal.Parse allows a sign, thousands separators and surrounding spaces.
					// For example, "1,234.5" under a culture that uses a point for decimals gives
					// 1234.5.
					entity.Amount = string.IsNullOrEmpty(value) ? null : (System.Nullable<System.Decimal>)System.Decimal.Parse(value);
				}
			}
			
			public System.String Description
			{
				get
				{
					System.String data = entity.Description;
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.Description = value == null ? null : (System.String)value;
				}
			}
			
			public System.String DetailType
			{
				get
				{
					System.Nullable<System.Int32> data = entity.DetailType;
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Int32.Parse accepts only an optional sign and digits. "12.0" throws
					// FormatException, and "3000000000" throws OverflowException.
					entity.DetailType = string.IsNullOrEmpty(value) ? null : (System.Nullable<System.Int32>)System.Int32.Parse(value);
				}
			}
			
			public System.String Seq
			{
				get
				{
					System.Nullable<System.Int32> data = entity.Seq;
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.Seq = string.IsNullOrEmpty(value) ? null : (System.Nullable<System.Int32>)System.Int32.Parse(value);
				}
			}
			

			/// <summary>
			/// There is no string view of TransactionDetailData. Byte data has to be set through
			/// the typed property.
			/// </summary>
			private esAccountTransactionDetail entity;
		}
		#endregion
		
		#region IEsEntity Members

		override protected IMetadata Meta
		{
			get
			{
				// Column names, types and mapping all come from the shared
				// AccountTransactionDetailMetadata.
				return ZalroRix.Shared.DAL.DalUserData.AccountTransactionDetailMetadata.Meta();
			}
		}

		#endregion

		public AccountTransactionDetailQuery Query
		{
			get
			{
				// Built on first access and kept, so conditions added through Query accumulate on
				// one object until Load replaces it.
				if (null == query)
				{
					query = new AccountTransactionDetailQuery();
					this.InitQuery(query);
				}
				return query;
			}
		}
		
		public bool Load(AccountTransactionDetailQuery query)
		{
			// The caller's query replaces the cached one, so Query afterwards returns this same
			// object.
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}		
		
		protected void InitQuery(AccountTransactionDetailQuery query)
		{
			// Routes the loaded rows into this entity.
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			// A connection the caller already set on the query is kept. Otherwise the query uses
			// the entity's connection.
			if (!query.es2.HasConnection)
				query.es2.Connection = this.es.Connection;		
		}
		
		[NonSerialized]
		private esStrings esstrings;
		
		[System.Runtime.Serialization.IgnoreDataMember]
		private AccountTransactionDetailQuery query;
	}
}
