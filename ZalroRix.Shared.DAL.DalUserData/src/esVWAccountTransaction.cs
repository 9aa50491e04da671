#region Using directives

using System;
using System.Data.Common;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;


#endregion

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Abstract base entity over the VWAccountTransaction view. Property values live in the
	/// EntitySpaces column store and are read and written through the base-class Get/Set helpers
	/// rather than through backing fields.
	/// </summary>
	[Serializable]
	[DataContract]
	public abstract class esVWAccountTransaction : esEntity
	{
		#region Constructors

		/// <summary>
		/// Nothing is set up here. The string wrapper and the query object are both created on
		/// first use.
		/// </summary>
		public esVWAccountTransaction()
		{

		}

		#endregion

		#region Explicitly-typed Properties

		/// <summary>
		/// AccountTransactionId uniqueidentifier default newsequentialid()
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.Guid? AccountTransactionId
		{
			get
			{
				// This returns null while the column holds no value, even though the column
				// default generates an id for new rows.
				return this.GetSystemGuid(VWAccountTransactionMetadata.ColumnNames.AccountTransactionId);
			}
			
			set
			{
				// The setter helper returns true only when the stored value changes, so assigning
				// an equal value raises no change notification.
				if(this.SetSystemGuid(VWAccountTransactionMetadata.ColumnNames.AccountTransactionId, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.AccountTransactionId);
				}
			}
		}
		
		/// <summary>
		/// AccountId uniqueidentifier NOT NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.Guid? AccountId
		{
			get
			{
				// This is nullable in code although the column is NOT NULL, so it reads as null
				// until a value has been set or loaded.
				return this.GetSystemGuid(VWAccountTransactionMetadata.ColumnNames.AccountId);
			}
			
			set
			{
				if(this.SetSystemGuid(VWAccountTransactionMetadata.ColumnNames.AccountId, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.AccountId);
				}
			}
		}
		
		/// <summary>
		/// ValutaDate date NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.DateTime? ValutaDate
		{
			get
			{
				return this.GetSystemDateTime(VWAccountTransactionMetadata.ColumnNames.ValutaDate);
			}
			
			set
			{
				if(this.SetSystemDateTime(VWAccountTransactionMetadata.ColumnNames.ValutaDate, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.ValutaDate);
				}
			}
		}
		
		/// <summary>
		/// BookingDate date NOT NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.DateTime? BookingDate
		{
			get
			{
				// This is nullable in code although the column is NOT NULL, so it reads as null
				// until a value has been set or loaded.
				return this.GetSystemDateTime(VWAccountTransactionMetadata.ColumnNames.BookingDate);
			}
			
			set
			{
				if(this.SetSystemDateTime(VWAccountTransactionMetadata.ColumnNames.BookingDate, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.BookingDate);
				}
			}
		}
		
		/// <summary>
		/// BookingText1 nvarchar(200) NOT NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.String BookingText1
		{
			get
			{
				return this.GetSystemString(VWAccountTransactionMetadata.ColumnNames.BookingText1);
			}
			
			set
			{
				if(this.SetSystemString(VWAccountTransactionMetadata.ColumnNames.BookingText1, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.BookingText1);
				}
			}
		}
		
		/// <summary>
		/// BookingText2 nvarchar(200) NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.String BookingText2
		{
			get
			{
				return this.GetSystemString(VWAccountTransactionMetadata.ColumnNames.BookingText2);
			}
			
			set
			{
				if(this.SetSystemString(VWAccountTransactionMetadata.ColumnNames.BookingText2, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.BookingText2);
				}
			}
		}
		
		/// <summary>
		/// BookingText3 nvarchar(200) NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.String BookingText3
		{
			get
			{
				return this.GetSystemString(VWAccountTransactionMetadata.ColumnNames.BookingText3);
			}
			
			set
			{
				if(this.SetSystemString(VWAccountTransactionMetadata.ColumnNames.BookingText3, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.BookingText3);
				}
			}
		}
		
		/// <summary>
		/// BookingText4 nvarchar(200) NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.String BookingText4
		{
			get
			{
				return this.GetSystemString(VWAccountTransactionMetadata.ColumnNames.BookingText4);
			}
			
			set
			{
				if(this.SetSystemString(VWAccountTransactionMetadata.ColumnNames.BookingText4, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.BookingText4);
				}
			}
		}
		
		/// <summary>
		/// BookingText5 nvarchar(200) NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.String BookingText5
		{
			get
			{
				return this.GetSystemString(VWAccountTransactionMetadata.ColumnNames.BookingText5);
			}
			
			set
			{
				if(this.SetSystemString(VWAccountTransactionMetadata.ColumnNames.BookingText5, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.BookingText5);
				}
			}
		}
		
		/// <summary>
		/// BookingText6 nvarchar(200) NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.String BookingText6
		{
			get
			{
				return this.GetSystemString(VWAccountTransactionMetadata.ColumnNames.BookingText6);
			}
			
			set
			{
				if(this.SetSystemString(VWAccountTransactionMetadata.ColumnNames.BookingText6, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.BookingText6);
				}
			}
		}
		
		/// <summary>
		/// BookingText7 nvarchar(200) NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.String BookingText7
		{
			get
			{
				return this.GetSystemString(VWAccountTransactionMetadata.ColumnNames.BookingText7);
			}
			
			set
			{
				if(this.SetSystemString(VWAccountTransactionMetadata.ColumnNames.BookingText7, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.BookingText7);
				}
			}
		}
		
		/// <summary>
		/// BookingText8 nvarchar(200) NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.String BookingText8
		{
			get
			{
				return this.GetSystemString(VWAccountTransactionMetadata.ColumnNames.BookingText8);
			}
			
			set
			{
				if(this.SetSystemString(VWAccountTransactionMetadata.ColumnNames.BookingText8, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.BookingText8);
				}
			}
		}
		
		/// <summary>
		/// Amount money NOT NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.Decimal? Amount
		{
			get
			{
				// The column type is money, which holds four decimal places. The decimal value is
				// kept as stored here and is not rounded.
				return this.GetSystemDecimal(VWAccountTransactionMetadata.ColumnNames.Amount);
			}
			
			set
			{
				if(this.SetSystemDecimal(VWAccountTransactionMetadata.ColumnNames.Amount, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.Amount);
				}
			}
		}
		
		/// <summary>
		/// OpeningBalance money NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.Decimal? OpeningBalance
		{
			get
			{
				return this.GetSystemDecimal(VWAccountTransactionMetadata.ColumnNames.OpeningBalance);
			}
			
			set
			{
				if(this.SetSystemDecimal(VWAccountTransactionMetadata.ColumnNames.OpeningBalance, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.OpeningBalance);
				}
			}
		}
		
		/// <summary>
		/// OpeningBalanceType int NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.Int32? OpeningBalanceType
		{
			get
			{
				return this.GetSystemInt32(VWAccountTransactionMetadata.ColumnNames.OpeningBalanceType);
			}
			
			set
			{
				if(this.SetSystemInt32(VWAccountTransactionMetadata.ColumnNames.OpeningBalanceType, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.OpeningBalanceType);
				}
			}
		}
		
		/// <summary>
		/// OpeningBalanceSource int NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.Int32? OpeningBalanceSource
		{
			get
			{
				return this.GetSystemInt32(VWAccountTransactionMetadata.ColumnNames.OpeningBalanceSource);
			}
			
			set
			{
				if(this.SetSystemInt32(VWAccountTransactionMetadata.ColumnNames.OpeningBalanceSource, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.OpeningBalanceSource);
				}
			}
		}
		
		/// <summary>
		/// ClosingBalance money NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.Decimal? ClosingBalance
		{
			get
			{
				return this.GetSystemDecimal(VWAccountTransactionMetadata.ColumnNames.ClosingBalance);
			}
			
			set
			{
				if(this.SetSystemDecimal(VWAccountTransactionMetadata.ColumnNames.ClosingBalance, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.ClosingBalance);
				}
			}
		}
		
		/// <summary>
		/// ClosingBalanceType int NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.Int32? ClosingBalanceType
		{
			get
			{
				return this.GetSystemInt32(VWAccountTransactionMetadata.ColumnNames.ClosingBalanceType);
			}
			
			set
			{
				if(this.SetSystemInt32(VWAccountTransactionMetadata.ColumnNames.ClosingBalanceType, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.ClosingBalanceType);
				}
			}
		}
		
		/// <summary>
		/// ClosingBalanceSource int NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.Int32? ClosingBalanceSource
		{
			get
			{
				return this.GetSystemInt32(VWAccountTransactionMetadata.ColumnNames.ClosingBalanceSource);
			}
			
			set
			{
				if(this.SetSystemInt32(VWAccountTransactionMetadata.ColumnNames.ClosingBalanceSource, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.ClosingBalanceSource);
				}
			}
		}
		
		/// <summary>
		/// TxIdBank nvarchar(60) NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.String TxIdBank
		{
			get
			{
				return this.GetSystemString(VWAccountTransactionMetadata.ColumnNames.TxIdBank);
			}
			
			set
			{
				if(this.SetSystemString(VWAccountTransactionMetadata.ColumnNames.TxIdBank, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.TxIdBank);
				}
			}
		}
		
		/// <summary>
		/// TxIdIntraDay int NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.Int32? TxIdIntraDay
		{
			get
			{
				return this.GetSystemInt32(VWAccountTransactionMetadata.ColumnNames.TxIdIntraDay);
			}
			
			set
			{
				if(this.SetSystemInt32(VWAccountTransactionMetadata.ColumnNames.TxIdIntraDay, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.TxIdIntraDay);
				}
			}
		}
		
		/// <summary>
		/// BookingFlag int NOT NULL
		/// references GFlags(GFlagId)
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.Int32? BookingFlag
		{
			get
			{
				// This is nullable in code although the column is NOT NULL. The summary notes that
				// it references GFlags(GFlagId), but nothing here checks that the value exists
				// there.
				return this.GetSystemInt32(VWAccountTransactionMetadata.ColumnNames.BookingFlag);
			}
			
			set
			{
				if(this.SetSystemInt32(VWAccountTransactionMetadata.ColumnNames.BookingFlag, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.BookingFlag);
				}
			}
		}
		
		/// <summary>
		/// LastTxPerDay bit NOT NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.Boolean? LastTxPerDay
		{
			get
			{
				// This is nullable in code although the column is NOT NULL, so it reads as null
				// until a value has been set or loaded.
				return this.GetSystemBoolean(VWAccountTransactionMetadata.ColumnNames.LastTxPerDay);
			}
			
			set
			{
				if(this.SetSystemBoolean(VWAccountTransactionMetadata.ColumnNames.LastTxPerDay, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.LastTxPerDay);
				}
			}
		}
		
		/// <summary>
		/// Details uniqueidentifier NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.Guid? Details
		{
			get
			{
				return this.GetSystemGuid(VWAccountTransactionMetadata.ColumnNames.Details);
			}
			
			set
			{
				if(this.SetSystemGuid(VWAccountTransactionMetadata.ColumnNames.Details, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.Details);
				}
			}
		}
		
		/// <summary>
		/// AccountTransactionImageId uniqueidentifier NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.Guid? AccountTransactionImageId
		{
			get
			{
				return this.GetSystemGuid(VWAccountTransactionMetadata.ColumnNames.AccountTransactionImageId);
			}
			
			set
			{
				if(this.SetSystemGuid(VWAccountTransactionMetadata.ColumnNames.AccountTransactionImageId, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.AccountTransactionImageId);
				}
			}
		}
		
		/// <summary>
		/// SplitCount int NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.Int32? SplitCount
		{
			get
			{
				return this.GetSystemInt32(VWAccountTransactionMetadata.ColumnNames.SplitCount);
			}
			
			set
			{
				if(this.SetSystemInt32(VWAccountTransactionMetadata.ColumnNames.SplitCount, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.SplitCount);
				}
			}
		}
		
		/// <summary>
		/// Category nvarchar(70) NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.String Category
		{
			get
			{
				return this.GetSystemString(VWAccountTransactionMetadata.ColumnNames.Category);
			}
			
			set
			{
				if(this.SetSystemString(VWAccountTransactionMetadata.ColumnNames.Category, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.Category);
				}
			}
		}
		
		/// <summary>
		/// CostCenter nvarchar(50) NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.String CostCenter
		{
			get
			{
				return this.GetSystemString(VWAccountTransactionMetadata.ColumnNames.CostCenter);
			}
			
			set
			{
				if(this.SetSystemString(VWAccountTransactionMetadata.ColumnNames.CostCenter, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.CostCenter);
				}
			}
		}
		
		/// <summary>
		/// Comment nvarchar(150) NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.String Comment
		{
			get
			{
				return this.GetSystemString(VWAccountTransactionMetadata.ColumnNames.Comment);
			}
			
			set
			{
				if(this.SetSystemString(VWAccountTransactionMetadata.ColumnNames.Comment, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.Comment);
				}
			}
		}
		
		/// <summary>
		/// StatementNumber nvarchar(30) NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.String StatementNumber
		{
			get
			{
				return this.GetSystemString(VWAccountTransactionMetadata.ColumnNames.StatementNumber);
			}
			
			set
			{
				if(this.SetSystemString(VWAccountTransactionMetadata.ColumnNames.StatementNumber, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.StatementNumber);
				}
			}
		}
		
		/// <summary>
		/// CMFibuName nvarchar(50) NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.String CMFibuName
		{
			get
			{
				return this.GetSystemString(VWAccountTransactionMetadata.ColumnNames.CMFibuName);
			}
			
			set
			{
				if(this.SetSystemString(VWAccountTransactionMetadata.ColumnNames.CMFibuName, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.CMFibuName);
				}
			}
		}
		
		/// <summary>
		/// CMPeriodeId int NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.Int32? CMPeriodeId
		{
			get
			{
				return this.GetSystemInt32(VWAccountTransactionMetadata.ColumnNames.CMPeriodeId);
			}
			
			set
			{
				if(this.SetSystemInt32(VWAccountTransactionMetadata.ColumnNames.CMPeriodeId, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.CMPeriodeId);
				}
			}
		}
		
		/// <summary>
		/// CMBookingId int NULL
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
public virtual System.Int32? CMBookingId
		{
			get
			{
				return this.GetSystemInt32(VWAccountTransactionMetadata.ColumnNames.CMBookingId);
			}
			
			set
			{
				if(this.SetSystemInt32(VWAccountTransactionMetadata.ColumnNames.CMBookingId, value))
				{
					this.OnPropertyChanged(VWAccountTransactionMetadata.PropertyNames.CMBookingId);
				}
			}
		}
		#endregion
    	
		#region IDictionary Interface Override
		
		/// <summary>
		/// Each key is applied in turn through SetProperty. If a key is unknown, the exception
		/// stops the loop, and keys applied before it stay applied. Every key must be a string, or
		/// the foreach cast throws.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys) 
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}
		
		/// <summary>
		/// Dispatches by name. Null and string values go through the esStrings parsers. Other
		/// values are assigned to the typed property only when their runtime type matches. Names
		/// that are not mapped properties but are columns go to SetColumn. Any other name throws.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			// The name is looked up by property name, not by column name. A name that is only a
			// column name falls through to the ContainsColumn branch.
			if(this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// A null value also takes this branch. The esStrings setters then decide what null
				// means for each column.
				if (value == null || value is System.String)
				{
					switch (name)
					{
						// Null or empty text clears the key. A string that is not a valid Guid
						// throws a FormatException.
						case "AccountTransactionId": this.str().AccountTransactionId = (string)value; break;
						// Null or empty text clears AccountId and the dates; date text is parsed
						// with the current culture.
						case "AccountId": this.str().AccountId = (string)value; break;
						case "ValutaDate": this.str().ValutaDate = (string)value; break;
						case "BookingDate": this.str().BookingDate = (string)value; break;
						case "BookingText1": this.str().BookingText1 = (string)value; break;
						case "BookingText2": this.str().BookingText2 = (string)value; break;
						case "BookingText3": this.str().BookingText3 = (string)value; break;
						case "BookingText4": this.str().BookingText4 = (string)value; break;
						case "BookingText5": this.str().BookingText5 = (string)value; break;
						case "BookingText6": this.str().BookingText6 = (string)value; break;
						case "BookingText7": this.str().BookingText7 = (string)value; break;
						case "BookingText8": this.str().BookingText8 = (string)value; break;
						// Null or empty text clears the amount. Text is parsed with the current
						// culture, so "1,50" and "1.50" can give different amounts.
						case "Amount": this.str().Amount = (string)value; break;
						case "OpeningBalance": this.str().OpeningBalance = (string)value; break;
						case "OpeningBalanceType": this.str().OpeningBalanceType = (string)value; break;
						case "OpeningBalanceSource": this.str().OpeningBalanceSource = (string)value; break;
						case "ClosingBalance": this.str().ClosingBalance = (string)value; break;
						case "ClosingBalanceType": this.str().ClosingBalanceType = (string)value; break;
						case "ClosingBalanceSource": this.str().ClosingBalanceSource = (string)value; break;
						case "TxIdBank": this.str().TxIdBank = (string)value; break;
						case "TxIdIntraDay": this.str().TxIdIntraDay = (string)value; break;
						case "BookingFlag": this.str().BookingFlag = (string)value; break;
						case "LastTxPerDay": this.str().LastTxPerDay = (string)value; break;
						case "Details": this.str().Details = (string)value; break;
						case "AccountTransactionImageId": this.str().AccountTransactionImageId = (string)value; break;
						case "SplitCount": this.str().SplitCount = (string)value; break;
						case "Category": this.str().Category = (string)value; break;
						case "CostCenter": this.str().CostCenter = (string)value; break;
						case "Comment": this.str().Comment = (string)value; break;
						case "StatementNumber": this.str().StatementNumber = (string)value; break;
						case "CMFibuName": this.str().CMFibuName = (string)value; break;
						case "CMPeriodeId": this.str().CMPeriodeId = (string)value; break;
						case "CMBookingId": this.str().CMBookingId = (string)value; break;
					}
				}
				else
				{
					// Only non-null, non-string values reach this switch, so the null checks
					// inside the cases are always false. String-typed columns have no case here
					// and fall to default.
					switch (name)
					{
						case "AccountTransactionId":
							// If the runtime type does not match, for example a boxed int for a
							// Guid column, the assignment is skipped. The change notification
							// below is still raised.
							if (value == null || value is System.Guid)
								this.AccountTransactionId = (System.Guid?)value;
							// This notification is raised on top of the one the property setter
							// raises when the value changes, so a changed value notifies twice.
							this.OnPropertyChanged("AccountTransactionId");
							break; 
						case "AccountId":
							if (value == null || value is System.Guid)
								this.AccountId = (System.Guid?)value;
							this.OnPropertyChanged("AccountId");
							break; 
						case "ValutaDate":
							if (value == null || value is System.DateTime)
								this.ValutaDate = (System.DateTime?)value;
							this.OnPropertyChanged("ValutaDate");
							break; 
						case "BookingDate":
							if (value == null || value is System.DateTime)
								this.BookingDate = (System.DateTime?)value;
							this.OnPropertyChanged("BookingDate");
							break; 
						case "Amount":
							// This is an exact type test. A boxed double or int is not a Decimal,
							// so it is not assigned.
							if (value == null || value is System.Decimal)
								this.Amount = (System.Decimal?)value;
							this.OnPropertyChanged("Amount");
							break; 
						case "OpeningBalance":
							if (value == null || value is System.Decimal)
								this.OpeningBalance = (System.Decimal?)value;
							this.OnPropertyChanged("OpeningBalance");
							break; 
						case "OpeningBalanceType":
							// A boxed long or short does not match Int32 here and is not assigned.
							if (value == null || value is System.Int32)
								this.OpeningBalanceType = (System.Int32?)value;
							this.OnPropertyChanged("OpeningBalanceType");
							break; 
						case "OpeningBalanceSource":
							if (value == null || value is System.Int32)
								this.OpeningBalanceSource = (System.Int32?)value;
							this.OnPropertyChanged("OpeningBalanceSource");
							break; 
						case "ClosingBalance":
							if (value == null || value is System.Decimal)
								this.ClosingBalance = (System.Decimal?)value;
							this.OnPropertyChanged("ClosingBalance");
							break; 
						case "ClosingBalanceType":
							if (value == null || value is System.Int32)
								this.ClosingBalanceType = (System.Int32?)value;
							this.OnPropertyChanged("ClosingBalanceType");
							break; 
						case "ClosingBalanceSource":
							if (value == null || value is System.Int32)
								this.ClosingBalanceSource = (System.Int32?)value;
							this.OnPropertyChanged("ClosingBalanceSource");
							break; 
						case "TxIdIntraDay":
							if (value == null || value is System.Int32)
								this.TxIdIntraDay = (System.Int32?)value;
							this.OnPropertyChanged("TxIdIntraDay");
							break; 
						case "BookingFlag":
							if (value == null || value is System.Int32)
								this.BookingFlag = (System.Int32?)value;
							this.OnPropertyChanged("BookingFlag");
							break; 
						case "LastTxPerDay":
							if (value == null || value is System.Boolean)
								this.LastTxPerDay = (System.Boolean?)value;
							this.OnPropertyChanged("LastTxPerDay");
							break; 
						case "Details":
							if (value == null || value is System.Guid)
								this.Details = (System.Guid?)value;
							this.OnPropertyChanged("Details");
							break; 
						case "AccountTransactionImageId":
							if (value == null || value is System.Guid)
								this.AccountTransactionImageId = (System.Guid?)value;
							this.OnPropertyChanged("AccountTransactionImageId");
							break; 
						case "SplitCount":
							if (value == null || value is System.Int32)
								this.SplitCount = (System.Int32?)value;
							this.OnPropertyChanged("SplitCount");
							break; 
						case "CMPeriodeId":
							if (value == null || value is System.Int32)
								this.CMPeriodeId = (System.Int32?)value;
							this.OnPropertyChanged("CMPeriodeId");
							break; 
						case "CMBookingId":
							if (value == null || value is System.Int32)
								this.CMBookingId = (System.Int32?)value;
							this.OnPropertyChanged("CMBookingId");
							break; 
				
						// Ignores every value whose column is not in the typed list above, without
						// raising an error.
						default:
							break;
					}
				}
			}
			else if(this.ContainsColumn(name))
			{
				// This is reached for names that are columns of the entity but not mapped
				// properties. The value is stored untyped.
				this.SetColumn(name, value);
			}
			else
			{
				// This throws a plain Exception that carries the name, so callers cannot catch it
				// by a specific exception type.
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}

		/// <summary>
		/// Provides strongly typed access to all of the properties of esVWAccountTransaction.
		/// This object can be used to get a "stringified" version 
		/// of a return value or to set one using a "string".
		/// If the Get returns null then String.Empty will be returned.
		/// </summary>
		public esVWAccountTransaction.esStrings str()
		{
			// The wrapper is created lazily and cached, so every call returns the same instance,
			// which is tied to this entity.
			if (esstrings == null)
			{
				esstrings = new esVWAccountTransaction.esStrings(this);
			}
           
			return esstrings;
		}		
			
		#endregion
		
		#region IMetadata

		protected override IMetadata Meta
		{
			get
			{
				// Every entity of this type shares the same metadata returned by
				// VWAccountTransactionMetadata.Meta().
				return VWAccountTransactionMetadata.Meta();
			}
		}		
		
		#endregion
		
		#region Query Logic
				
		/// <summary>
		/// Gets an instance of the VWAccountTransactionQuery class that can be used as a query object.
		/// </summary>
		public VWAccountTransactionQuery Query
		{
			get
			{	
				// The query is created once and cached. Later calls return the same object,
				// including any filters already added to it.
				if (this.query == null)
				{	
					this.query = new VWAccountTransactionQuery();
					// The load callback and connection are wired up before the query is handed
					// out, so loading through it fills this entity.
					this.InitQuery(query);
				}

				return this.query;	
			}
		}
		
		///<summary>
		/// Loads an entity using a VWAccountTransactionQuery instance.
		///</summary>
		///<param name="query">VWAccountTransactionQuery instance to use as the query filter.</param>
		///<returns>Returns true upon success, false upon failure (an exception will also be raised upon failure).</returns>
		public bool Load(VWAccountTransactionQuery query)
		{
			// The passed query replaces any cached one, so filters built on the old Query object
			// are dropped.
			this.query = query;
			
			// The load callback is pointed at this entity. A query built elsewhere is given this
			// entity's connection only if it has none of its own.
			this.InitQuery(this.query);
			
			// This goes through the Query property, which now returns the query passed in, because
			// the field was set above.
			return this.Query.Load();
		}
		
		
		/// <summary>
		/// Query initialization logic.
		/// </summary>
		/// <param name="query">VWAccountTransactionQuery instance to use as the query filter.</param>
		protected void InitQuery(VWAccountTransactionQuery query)
		{
			// Once the query loads, it reports back to this entity through OnQueryLoaded.
			query.OnLoadDelegate = OnQueryLoaded;
			
			// A connection already set on the query is kept. This entity's connection is only the
			// fallback.
			if(!query.es2.HasConnection) query.es2.Connection = this.Connection;
		}
		#endregion
						
		#region String Properties
		
		#region esStrings
		/// <summary>
		/// Exposes every column as text. For nullable columns, null reads as String.Empty, and
		/// setting null clears the value. Parsing uses the current culture.
		/// </summary>
		public sealed class esStrings
		{
			#region Constructors
			
			///<summary>
			/// Used internally by the framework. Instantiates the esStrings object and sets a reference to the current entity.
			///</summary>
			public esStrings(esVWAccountTransaction entity)
			{
				// The wrapper keeps a reference to the entity and stores no values of its own, so
				// reads always reflect the entity's current state.
				this.entity = entity;
			}			
			#endregion
			
			#region Properties
		
					
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String AccountTransactionId
			{
				get
				{
					// Convert.ToString of a null Guid? gives String.Empty, so an unset id reads as
					// empty text.
					return System.Convert.ToString(this.entity.AccountTransactionId);
				}
				
				set
				{
					// Setting null or empty text clears the key, and setting text that is not a
					// valid Guid throws a FormatException.
					this.entity.AccountTransactionId = string.IsNullOrEmpty(value) ? (System.Guid?)null : new System.Guid(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String AccountId
			{
				get
				{
					return System.Convert.ToString(this.entity.AccountId);
				}
				
				set
				{
					if(String.IsNullOrEmpty(value))
						this.entity.AccountId = null;
					else
						this.entity.AccountId = new System.Guid(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String ValutaDate
			{
				get
				{
					// The date is formatted with the current culture and includes the time part,
					// for example "01.03.2024 00:00:00" under a German culture.
					return System.Convert.ToString(this.entity.ValutaDate);
				}
				
				set
				{
					// Null and empty text both clear the date. Other text is parsed with the
					// current culture.
					if(String.IsNullOrEmpty(value))
						this.entity.ValutaDate = null;
					else
						this.entity.ValutaDate = System.Convert.ToDateTime(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String BookingDate
			{
				get
				{
					return System.Convert.ToString(this.entity.BookingDate);
				}
				
				set
				{
					// Null and empty text clear the date, and text is parsed with the current culture.
					if(String.IsNullOrEmpty(value))
						this.entity.BookingDate = null;
					else
						this.entity.BookingDate = System.Convert.ToDateTime(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String BookingText1
			{
				get
				{
					return System.Convert.ToString(this.entity.BookingText1);
				}
				
				set
				{
					// Null passes through as null, because this column has no separate null
					// branch.
					this.entity.BookingText1 = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String BookingText2
			{
				get
				{
					System.String data = entity.BookingText2;
					// A null value reads as String.Empty. This means null and an empty booking
					// text cannot be told apart through this wrapper.
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// An explicit null clears the column. An empty string is stored as an empty
					// string, not as null.
					if(value == null)
						this.entity.BookingText2 = null;
					else
						this.entity.BookingText2 = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String BookingText3
			{
				get
				{
					System.String data = entity.BookingText3;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						this.entity.BookingText3 = null;
					else
						this.entity.BookingText3 = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String BookingText4
			{
				get
				{
					System.String data = entity.BookingText4;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						this.entity.BookingText4 = null;
					else
						this.entity.BookingText4 = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String BookingText5
			{
				get
				{
					System.String data = entity.BookingText5;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						this.entity.BookingText5 = null;
					else
						this.entity.BookingText5 = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String BookingText6
			{
				get
				{
					System.String data = entity.BookingText6;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						this.entity.BookingText6 = null;
					else
						this.entity.BookingText6 = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String BookingText7
			{
				get
				{
					System.String data = entity.BookingText7;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						this.entity.BookingText7 = null;
					else
						this.entity.BookingText7 = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String BookingText8
			{
				get
				{
					System.String data = entity.BookingText8;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						this.entity.BookingText8 = null;
					else
						this.entity.BookingText8 = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String Amount
			{
				get
				{
					// The amount is formatted with the current culture, for example 12.5 may read
					// as "12,5".
					return System.Convert.ToString(this.entity.Amount);
				}
				
				set
				{
					// Null and empty text clear the amount.
					if(String.IsNullOrEmpty(value))
						this.entity.Amount = null;
					else
						this.entity.Amount = System.Convert.ToDecimal(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String OpeningBalance
			{
				get
				{
					System.Decimal? data = entity.OpeningBalance;
					// A null balance reads as String.Empty rather than "0".
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Null or empty text clears the balance.
					if(string.IsNullOrEmpty(value))
						this.entity.OpeningBalance = null;
					else
						this.entity.OpeningBalance = System.Convert.ToDecimal(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String OpeningBalanceType
			{
				get
				{
					System.Int32? data = entity.OpeningBalanceType;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Text that is not a whole number, or that is out of the Int32 range, throws.
					if(string.IsNullOrEmpty(value))
						this.entity.OpeningBalanceType = null;
					else
						this.entity.OpeningBalanceType = System.Convert.ToInt32(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String OpeningBalanceSource
			{
				get
				{
					System.Int32? data = entity.OpeningBalanceSource;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						this.entity.OpeningBalanceSource = null;
					else
						this.entity.OpeningBalanceSource = System.Convert.ToInt32(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String ClosingBalance
			{
				get
				{
					System.Decimal? data = entity.ClosingBalance;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						this.entity.ClosingBalance = null;
					else
						this.entity.ClosingBalance = System.Convert.ToDecimal(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String ClosingBalanceType
			{
				get
				{
					System.Int32? data = entity.ClosingBalanceType;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						this.entity.ClosingBalanceType = null;
					else
						this.entity.ClosingBalanceType = System.Convert.ToInt32(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String ClosingBalanceSource
			{
				get
				{
					System.Int32? data = entity.ClosingBalanceSource;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						this.entity.ClosingBalanceSource = null;
					else
						this.entity.ClosingBalanceSource = System.Convert.ToInt32(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String TxIdBank
			{
				get
				{
					System.String data = entity.TxIdBank;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						this.entity.TxIdBank = null;
					else
						this.entity.TxIdBank = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String TxIdIntraDay
			{
				get
				{
					System.Int32? data = entity.TxIdIntraDay;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						this.entity.TxIdIntraDay = null;
					else
						this.entity.TxIdIntraDay = System.Convert.ToInt32(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String BookingFlag
			{
				get
				{
					System.Int32? data = entity.BookingFlag;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						this.entity.BookingFlag = null;
					else
						this.entity.BookingFlag = System.Convert.ToInt32(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String LastTxPerDay
			{
				get
				{
					System.Boolean? data = entity.LastTxPerDay;
					// The value reads as "True" or "False", following Boolean.ToString.
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Convert.ToBoolean accepts only "True" or "False", in any case. Text such as
					// "1" throws a FormatException.
					if(value == null)
						this.entity.LastTxPerDay = null;
					else
						this.entity.LastTxPerDay = System.Convert.ToBoolean(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String Details
			{
				get
				{
					System.Guid? data = entity.Details;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						this.entity.Details = null;
					else
						this.entity.Details = new System.Guid(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String AccountTransactionImageId
			{
				get
				{
					System.Guid? data = entity.AccountTransactionImageId;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						this.entity.AccountTransactionImageId = null;
					else
						this.entity.AccountTransactionImageId = new System.Guid(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String SplitCount
			{
				get
				{
					System.Int32? data = entity.SplitCount;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						this.entity.SplitCount = null;
					else
						this.entity.SplitCount = System.Convert.ToInt32(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String Category
			{
				get
				{
					System.String data = entity.Category;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						this.entity.Category = null;
					else
						this.entity.Category = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String CostCenter
			{
				get
				{
					System.String data = entity.CostCenter;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						this.entity.CostCenter = null;
					else
						this.entity.CostCenter = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String Comment
			{
				get
				{
					System.String data = entity.Comment;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						this.entity.Comment = null;
					else
						this.entity.Comment = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String StatementNumber
			{
				get
				{
					System.String data = entity.StatementNumber;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						this.entity.StatementNumber = null;
					else
						this.entity.StatementNumber = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String CMFibuName
			{
				get
				{
					System.String data = entity.CMFibuName;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						this.entity.CMFibuName = null;
					else
						this.entity.CMFibuName = System.Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String CMPeriodeId
			{
				get
				{
					System.Int32? data = entity.CMPeriodeId;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						this.entity.CMPeriodeId = null;
					else
						this.entity.CMPeriodeId = System.Convert.ToInt32(value);
				}
			}
			
			/// <summary>
			/// Gets or sets a defalut value for the property.
			/// </summary>
            public System.String CMBookingId
			{
				get
				{
					System.Int32? data = entity.CMBookingId;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						this.entity.CMBookingId = null;
					else
						this.entity.CMBookingId = System.Convert.ToInt32(value);
				}
			}
		
			#endregion

			#region Private Members

			/// <summary>
			/// This is the entity that owns the wrapper, and it is set once in the constructor.
			/// </summary>
			private esVWAccountTransaction entity;
			#endregion
		}
		#endregion
		
		#endregion
		
		#region Private Fields

		/// <summary>
		/// The wrapper is not serialized. After deserialization it is null and is created again on
		/// the next str() call.
		/// </summary>
		[NonSerializedAttribute]
		private esVWAccountTransaction.esStrings esstrings;
		
		/// <summary>
		/// The query is left out of data-contract serialization, so a deserialized entity builds a
		/// new query on first access.
		/// </summary>
		[IgnoreDataMember]
		private VWAccountTransactionQuery query;
		#endregion
    }
}
