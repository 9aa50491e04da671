/*
 * Abstract base entity for the PayPayment table on EntitySpaces: typed nullable column properties
 * over the base Get/Set helpers, loading by primary key through dynamic SQL or a stored procedure,
 * text-based setters through esStrings, and a query bound to this entity's connection. Load(query)
 * stores the query, wires its load callback and connection through InitQuery, and then runs it.
 * SetProperty dispatches by name: text and null go through esStrings parsing, typed values go to
 * the typed properties, and other names fall back to extra columns or throw.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Runtime.Serialization;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;
namespace ZalroRix.Shared.DAL.DalUserData
{	
	/// <summary>
	/// Encapsulates the 'PayPayment' table
	/// </summary>

	[Serializable, DataContract]
	abstract public class esPayPayment : esEntity
	{
		/// <summary>
		/// Cached related Payment; the PaymentId setter clears it and raises a change notice for
		/// UpToPaymentByPaymentId whenever the foreign key value is set successfully.
		/// </summary>
		[CLSCompliant(false)]		
		protected internal Payment _UpToPaymentByPaymentId;
		
		public esPayPayment()
		{
		}

		/// <summary>
		/// The access type comes from the connection; any value other than DynamicSQL uses the
		/// stored procedure.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Guid payPaymentId)
		{
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(payPaymentId); 
			else
				return LoadByPrimaryKeyStoredProcedure(payPaymentId);
		}

		/// <summary>
		/// Same as the overload above, but the caller picks the access type instead of the
		/// connection.
		/// </summary>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid payPaymentId)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(payPaymentId); 
			else
				return LoadByPrimaryKeyStoredProcedure(payPaymentId);
		}

		private bool LoadByPrimaryKeyDynamic(System.Guid payPaymentId)
		{
            // Builds a WHERE on the key column and returns the result of Load(query), which also
            // replaces this entity's query.
            PayPaymentQuery query = new PayPaymentQuery();
			query.Where(query.PayPaymentId == payPaymentId);

            return this.Load(query);
		}

		private bool LoadByPrimaryKeyStoredProcedure(System.Guid payPaymentId)
		{
			esParameters parms = new esParameters();
			// The parameter name is passed to the stored procedure named by es.spLoadByPrimaryKey,
			// so it must match that procedure's parameter.
			parms.Add("PayPaymentId", payPaymentId);			
			return Load(esQueryType.StoredProcedure, es.spLoadByPrimaryKey, parms);
		}
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Guid? PayPaymentId
		{
			get
			{
				return base.GetSystemGuid(PayPaymentMetadata.ColumnNames.PayPaymentId);
			}			
			
			set
			{
				// A change notice is raised only when the base setter returns true.
				if(base.SetSystemGuid(PayPaymentMetadata.ColumnNames.PayPaymentId, value))
					OnPropertyChanged("PayPaymentId");
			}
		}		
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Guid? PaymentId
		{
			get
			{
				return base.GetSystemGuid(PayPaymentMetadata.ColumnNames.PaymentId);
			}			
			
			set
			{
				if(base.SetSystemGuid(PayPaymentMetadata.ColumnNames.PaymentId, value))
				{
					this._UpToPaymentByPaymentId = null;
					this.OnPropertyChanged("UpToPaymentByPaymentId");
					OnPropertyChanged("PaymentId");
				}
			}
		}		
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.DateTime? PayDueDate
		{
			get
			{
				return base.GetSystemDateTime(PayPaymentMetadata.ColumnNames.PayDueDate);
			}			
			
			set
			{
				if(base.SetSystemDateTime(PayPaymentMetadata.ColumnNames.PayDueDate, value))
					OnPropertyChanged("PayDueDate");
			}
		}		
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String PayTechBankName
		{
			get
			{
				return base.GetSystemString(PayPaymentMetadata.ColumnNames.PayTechBankName);
			}			
			
			set
			{
				if(base.SetSystemString(PayPaymentMetadata.ColumnNames.PayTechBankName, value))
					OnPropertyChanged("PayTechBankName");
			}
		}		
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String PayBankDescription
		{
			get
			{
				return base.GetSystemString(PayPaymentMetadata.ColumnNames.PayBankDescription);
			}			
			
			set
			{
				if(base.SetSystemString(PayPaymentMetadata.ColumnNames.PayBankDescription, value))
					OnPropertyChanged("PayBankDescription");
			}
		}		
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String PayValnerelClearingNo
		{
			get
			{
				return base.GetSystemString(PayPaymentMetadata.ColumnNames.PayValnerelClearingNo);
			}			
			
			set
			{
				if(base.SetSystemString(PayPaymentMetadata.ColumnNames.PayValnerelClearingNo, value))
					OnPropertyChanged("PayValnerelClearingNo");
			}
		}		
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Boolean? Salary
		{
			get
			{
				return base.GetSystemBoolean(PayPaymentMetadata.ColumnNames.Salary);
			}			
			
			set
			{
				if(base.SetSystemBoolean(PayPaymentMetadata.ColumnNames.Salary, value))
					OnPropertyChanged("Salary");
			}
		}		
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int16? Flag1
		{
			get
			{
				return base.GetSystemInt16(PayPaymentMetadata.ColumnNames.Flag1);
			}			
			
			set
			{
				if(base.SetSystemInt16(PayPaymentMetadata.ColumnNames.Flag1, value))
					OnPropertyChanged("Flag1");
			}
		}		
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int16? Flag2
		{
			get
			{
				return base.GetSystemInt16(PayPaymentMetadata.ColumnNames.Flag2);
			}			
			
			set
			{
				if(base.SetSystemInt16(PayPaymentMetadata.ColumnNames.Flag2, value))
					OnPropertyChanged("Flag2");
			}
		}		
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int16? Flag3
		{
			get
			{
				return base.GetSystemInt16(PayPaymentMetadata.ColumnNames.Flag3);
			}			
			
			set
			{
				if(base.SetSystemInt16(PayPaymentMetadata.ColumnNames.Flag3, value))
					OnPropertyChanged("Flag3");
			}
		}		
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String StringFlag
		{
			get
			{
				return base.GetSystemString(PayPaymentMetadata.ColumnNames.StringFlag);
			}			
			
			set
			{
				if(base.SetSystemString(PayPaymentMetadata.ColumnNames.StringFlag, value))
					OnPropertyChanged("StringFlag");
			}
		}		
		
		/// <summary>
		/// Each key is cast to string by the foreach, so a non-string key throws
		/// InvalidCastException.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}
		
		/// <summary>
		/// For example, SetProperty("Flag1", "7") goes through str().Flag1 and stores 7.
		/// SetProperty("Flag1", 7) passes a boxed Int32, so the Int16 test fails: the if guards
		/// only the assignment, and OnPropertyChanged still runs. A non-string value for a string
		/// column reaches no case and is ignored.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				if (value == null || value is System.String)
				{
					switch (name)
					{
						case "PayPaymentId": this.str().PayPaymentId = (string)value; break;
						case "PaymentId": this.str().PaymentId = (string)value; break;
						case "PayDueDate": this.str().PayDueDate = (string)value; break;
						case "PayTechBankName": this.str().PayTechBankName = (string)value; break;
						case "PayBankDescription": this.str().PayBankDescription = (string)value; break;
						case "PayValnerelClearingNo": this.str().PayValnerelClearingNo = (string)value; break;
						case "Salary": this.str().Salary = (string)value; break;
						case "Flag1": this.str().Flag1 = (string)value; break;
						case "Flag2": this.str().Flag2 = (string)value; break;
						case "Flag3": this.str().Flag3 = (string)value; break;
						case "StringFlag": this.str().StringFlag = (string)value; break;
					}
				}
				else
				{
					switch (name)
					{
						case "PayPaymentId":
							if (value == null || value is System.Guid)
								this.PayPaymentId = (System.Guid?)value;
								OnPropertyChanged("PayPaymentId");
							break;
						
						case "PaymentId":
							if (value == null || value is System.Guid)
								this.PaymentId = (System.Guid?)value;
								OnPropertyChanged("PaymentId");
							break;
						
						case "PayDueDate":
							if (value == null || value is System.DateTime)
								this.PayDueDate = (System.DateTime?)value;
								OnPropertyChanged("PayDueDate");
							break;
						
						case "Salary":
							if (value == null || value is System.Boolean)
								this.Salary = (System.Boolean?)value;
								OnPropertyChanged("Salary");
							break;
						
						case "Flag1":
							if (value == null || value is System.Int16)
								this.Flag1 = (System.Int16?)value;
								OnPropertyChanged("Flag1");
							break;
						
						case "Flag2":
							if (value == null || value is System.Int16)
								this.Flag2 = (System.Int16?)value;
								OnPropertyChanged("Flag2");
							break;
						
						case "Flag3":
							if (value == null || value is System.Int16)
								this.Flag3 = (System.Int16?)value;
								OnPropertyChanged("Flag3");
							break;
						
						
						default:
							break;
					}
				}
			}
			else if(this.ContainsColumn(name))
			{
				base.SetColumn(name, value);				
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");				
			}
		}	

		#region String Properties
		
		/// <summary>
		/// Creates one esStrings per entity when first needed; the field is not serialized, so it
		/// is created again after deserialization.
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
        private esStrings esstrings;
		
		/// <summary>
		/// Text view of the entity's columns. Most getters return an empty string for null, and
		/// setters parse text into the typed properties using the current culture.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esPayPayment entity)
			{
				this.entity = entity;
			}

			public System.String PayPaymentId
			{
				get
				{
					// Convert.ToString of a null boxed Guid returns an empty string.
					return System.Convert.ToString(entity.PayPaymentId);
				}
				set
				{
					// Null or empty text clears the key; other text must be a valid Guid format, or
					// it throws here.
					entity.PayPaymentId = string.IsNullOrEmpty(value) ? (System.Guid?)null : new System.Guid(value);
				}
			}
			
			public System.String PaymentId
			{
				get
				{
					return System.Convert.ToString(entity.PaymentId);
				}
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.PaymentId = null;
					else
						entity.PaymentId = new System.Guid(value);
				}
			}
			
			public System.String PayDueDate
			{
				get
				{
					return System.Convert.ToString(entity.PayDueDate);
				}
				set
				{
					// Only null clears the date; an empty string goes to Convert.ToDateTime and
					// throws FormatException.
					if(value == null)
						entity.PayDueDate = null;
					else
						entity.PayDueDate = System.Convert.ToDateTime(value);
				}
			}
			
			public System.String PayTechBankName
			{
				get
				{
					// Unlike the other text getters, this one returns null for null, because
					// Convert.ToString(string) returns its argument unchanged.
					return System.Convert.ToString(entity.PayTechBankName);
				}
				set
				{
					entity.PayTechBankName = System.Convert.ToString(value);
				}
			}
			
			public System.String PayBankDescription
			{
				get
				{
					System.String data = entity.PayBankDescription;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(value == null)
						entity.PayBankDescription = null;
					else
						entity.PayBankDescription = System.Convert.ToString(value);
				}
			}
			
			public System.String PayValnerelClearingNo
			{
				get
				{
					System.String data = entity.PayValnerelClearingNo;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(value == null)
						entity.PayValnerelClearingNo = null;
					else
						entity.PayValnerelClearingNo = System.Convert.ToString(value);
				}
			}
			
			public System.String Salary
			{
				get
				{
					System.Boolean? data = entity.Salary;
					return data == null ? string.Empty :System.Convert.ToString(data);
				}
				set
				{
					// Convert.ToBoolean accepts "True" or "false" in any case; "1" or an empty
					// string throws FormatException.
					if(value == null)
						entity.Salary = null;
					else
						entity.Salary = System.Convert.ToBoolean(value);
				}
			}
			
			public System.String Flag1
			{
				get
				{
					System.Int16? data = entity.Flag1;
					return data == null ? string.Empty :System.Convert.ToString(data);
				}
				set
				{
					// Empty text clears the value; "40000" throws OverflowException because it is
					// outside the Int16 range.
					if(string.IsNullOrEmpty(value))
						entity.Flag1 = null;
					else
						entity.Flag1 = System.Convert.ToInt16(value);
				}
			}
			
			public System.String Flag2
			{
				get
				{
					System.Int16? data = entity.Flag2;
					return data == null ? string.Empty :System.Convert.ToString(data);
				}
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.Flag2 = null;
					else
						entity.Flag2 = System.Convert.ToInt16(value);
				}
			}
			
			public System.String Flag3
			{
				get
				{
					System.Int16? data = entity.Flag3;
					return data == null ? string.Empty :System.Convert.ToString(data);
				}
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.Flag3 = null;
					else
						entity.Flag3 = System.Convert.ToInt16(value);
				}
			}
			
			public System.String StringFlag
			{
				get
				{
					System.String data = entity.StringFlag;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(value == null)
						entity.StringFlag = null;
					else
						entity.StringFlag = System.Convert.ToString(value);
				}
			}
			

			private esPayPayment entity;
		}
		#endregion
		
		/// <summary>
		/// SetProperty also uses this metadata to look up property names.
		/// </summary>
		override protected EntitySpaces.Interfaces.IMetadata Meta
		{
			get
			{
				return PayPaymentMetadata.Meta();
			}
		}

		/// <summary>
		/// Created and wired when first read; after Load(query) it returns the query that was
		/// passed in.
		/// </summary>
		public PayPaymentQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new PayPaymentQuery();
					this.InitQuery(query);
				}

				return this.query;
			}
		}
		
		public bool Load(PayPaymentQuery query)
		{
			// The query must be stored before the Query getter runs, so that the getter returns it
			// instead of creating a new one.
			this.query = query;
            this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		protected void InitQuery(PayPaymentQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			
			// A query that already has a connection keeps it; only a query without one gets this
			// entity's connection.
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = this.Connection;
			}
		}
		
		[IgnoreDataMember]
		private PayPaymentQuery query;
	}
}
