/*
 * Represents one row of the AccountTransaction table as an abstract EntitySpaces entity. Each
 * column is a nullable typed property stored in the base entity, and change notifications are
 * raised on writes. A row is loaded by its Guid key, through either a dynamic query or a stored
 * procedure chosen by the connection's access type; both routes fill this same entity. The nested
 * esStrings class gives a text view of the columns, and SetProperty sends string or null input
 * through that view and typed input straight to the properties. The entity also keeps a lazily
 * built query bound to its connection, and a cached related Account that is dropped whenever
 * AccountId changes.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// The class is marked for both binary and data contract serialization. Its DataMember
	/// properties use EmitDefaultValue = false, so a null column is left out of the serialized form
	/// instead of being written as null.
	/// </summary>
	[Serializable]
	[DataContract]
	abstract public class esAccountTransaction : esEntity
	{

		#region ContructorOverride

		/// <summary>
		/// Takes no arguments; column storage comes from the esEntity base and column names from
		/// the Meta override.
		/// </summary>
		public esAccountTransaction()
		{
		}

		#endregion
		
		#region LoadByPrimaryKey
		
		/// <summary>
		/// Loads an entity by primary key
		/// Returns true if the primary key is found
		/// Returns false if the primary key does not exist
		/// </summary>
		/// <param name="accountTransactionId">PK: </param>
		public virtual bool LoadByPrimaryKey(System.Guid accountTransactionId)
		{
			// Any access type other than DynamicSQL takes the stored procedure route, so the
			// connection's setting decides how the row is read.
			if (base.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
			{
				return LoadByPrimaryKeyDynamic(accountTransactionId);
			}
			else
			{
				return LoadByPrimaryKeyStoredProcedure(accountTransactionId);
			}
		}

		/// <summary>
		/// Loads an entity by primary key
		/// Returns true if the primary key is found
		/// Returns false if the primary key does not exist
		/// </summary>
		/// <param name="sqlAccessType">An enum designating the access method to use for loading a esAccountTransaction</param> 
		/// <param name="accountTransactionId">PK: </param>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid accountTransactionId)
		{
			// Makes the same choice as the overload above, but the caller's value replaces the
			// connection's configured access type for this one load.
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
			{
				return LoadByPrimaryKeyDynamic(accountTransactionId);
			}
			else
			{
				return LoadByPrimaryKeyStoredProcedure(accountTransactionId);
			}
		}
		
		/// <summary>
		/// The dynamic route filters on the key column and reuses this entity's Load, so the
		/// binding steps in InitQuery apply here too.
		/// </summary>
		private bool LoadByPrimaryKeyDynamic(System.Guid accountTransactionId)
		{
			// A new query is built on each call. Load stores it in the query field, so afterwards
			// Query returns this key-filtered query.
			AccountTransactionQuery query = new AccountTransactionQuery();
			query.Where(query.AccountTransactionId == accountTransactionId);
			return Load(query);
		}


		private bool LoadByPrimaryKeyStoredProcedure(System.Guid accountTransactionId)
		{
			// The key is passed as a named parameter, so the name has to match the stored
			// procedure's parameter; the procedure name itself comes from es.spLoadByPrimaryKey.
			esParameters parms = new esParameters();
			parms.Add("AccountTransactionId",accountTransactionId);

			// This route does not go through the query field, so whatever Query held before the
			// call is left as it was.
			return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		#endregion
		
		#region Properties

		
		/// <summary>
		/// Maps to AccountTransaction.AccountTransactionId
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Guid? AccountTransactionId
		{
			get
			{
				// Getters return whatever the base column storage holds under the metadata column
				// name; no conversion is done at this level.
				return base.GetSystemGuid(AccountTransactionMetadata.ColumnNames.AccountTransactionId);
			}
			
			set
			{
				// PropertyChanged is raised only when SetSystemGuid returns true, so an assignment
				// it does not report sends no notification.
				if(base.SetSystemGuid(AccountTransactionMetadata.ColumnNames.AccountTransactionId, value))
					OnPropertyChanged("AccountTransactionId");
			}
		}
		
		/// <summary>
		/// Maps to AccountTransaction.AccountId
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Guid? AccountId
		{
			get
			{
				return base.GetSystemGuid(AccountTransactionMetadata.ColumnNames.AccountId);
			}
			
			set
			{
				// When the key change is reported, the cached Account is dropped so it can never
				// sit beside a different AccountId. Listeners hear about the navigation property
				// before AccountId itself.
				if(base.SetSystemGuid(AccountTransactionMetadata.ColumnNames.AccountId, value))
				{
					this._UpToAccountByAccountId = null;
					this.OnPropertyChanged("UpToAccountByAccountId");
					OnPropertyChanged("AccountId");
				}
			}
		}
		
		/// <summary>
		/// Maps to AccountTransaction.ValutaDate
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.DateTime? ValutaDate
		{
			get
			{
				// The date is returned as stored; no time zone or date-only adjustment happens
				// here.
				return base.GetSystemDateTime(AccountTransactionMetadata.ColumnNames.ValutaDate);
			}
			
			set
			{
				if(base.SetSystemDateTime(AccountTransactionMetadata.ColumnNames.ValutaDate, value))
					OnPropertyChanged("ValutaDate");
			}
		}
		
		/// <summary>
		/// Maps to AccountTransaction.BookingDate
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.DateTime? BookingDate
		{
			get
			{
				return base.GetSystemDateTime(AccountTransactionMetadata.ColumnNames.BookingDate);
			}
			
			set
			{
				if(base.SetSystemDateTime(AccountTransactionMetadata.ColumnNames.BookingDate, value))
					OnPropertyChanged("BookingDate");
			}
		}
		
		/// <summary>
		/// Maps to AccountTransaction.BookingText1
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BookingText1
		{
			get
			{
				// Text columns come back exactly as GetSystemString yields them; turning null into
				// empty text happens only in esStrings.
				return base.GetSystemString(AccountTransactionMetadata.ColumnNames.BookingText1);
			}
			
			set
			{
				if(base.SetSystemString(AccountTransactionMetadata.ColumnNames.BookingText1, value))
					OnPropertyChanged("BookingText1");
			}
		}
		
		/// <summary>
		/// Maps to AccountTransaction.BookingText2
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BookingText2
		{
			get
			{
				return base.GetSystemString(AccountTransactionMetadata.ColumnNames.BookingText2);
			}
			
			set
			{
				if(base.SetSystemString(AccountTransactionMetadata.ColumnNames.BookingText2, value))
					OnPropertyChanged("BookingText2");
			}
		}
		
		/// <summary>
		/// Maps to AccountTransaction.BookingText3
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BookingText3
		{
			get
			{
				return base.GetSystemString(AccountTransactionMetadata.ColumnNames.BookingText3);
			}
			
			set
			{
				if(base.SetSystemString(AccountTransactionMetadata.ColumnNames.BookingText3, value))
					OnPropertyChanged("BookingText3");
			}
		}
		
		/// <summary>
		/// Maps to AccountTransaction.BookingText4
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BookingText4
		{
			get
			{
				return base.GetSystemString(AccountTransactionMetadata.ColumnNames.BookingText4);
			}
			
			set
			{
				if(base.SetSystemString(AccountTransactionMetadata.ColumnNames.BookingText4, value))
					OnPropertyChanged("BookingText4");
			}
		}
		
		/// <summary>
		/// Maps to AccountTransaction.BookingText5
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BookingText5
		{
			get
			{
				return base.GetSystemString(AccountTransactionMetadata.ColumnNames.BookingText5);
			}
			
			set
			{
				if(base.SetSystemString(AccountTransactionMetadata.ColumnNames.BookingText5, value))
					OnPropertyChanged("BookingText5");
			}
		}
		
		/// <summary>
		/// Maps to AccountTransaction.BookingText6
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BookingText6
		{
			get
			{
				return base.GetSystemString(AccountTransactionMetadata.ColumnNames.BookingText6);
			}
			
			set
			{
				if(base.SetSystemString(AccountTransactionMetadata.ColumnNames.BookingText6, value))
					OnPropertyChanged("BookingText6");
			}
		}
		
		/// <summary>
		/// Maps to AccountTransaction.BookingText7
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BookingText7
		{
			get
			{
				return base.GetSystemString(AccountTransactionMetadata.ColumnNames.BookingText7);
			}
			
			set
			{
				if(base.SetSystemString(AccountTransactionMetadata.ColumnNames.BookingText7, value))
					OnPropertyChanged("BookingText7");
			}
		}
		
		/// <summary>
		/// Maps to AccountTransaction.BookingText8
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BookingText8
		{
			get
			{
				return base.GetSystemString(AccountTransactionMetadata.ColumnNames.BookingText8);
			}
			
			set
			{
				if(base.SetSystemString(AccountTransactionMetadata.ColumnNames.BookingText8, value))
					OnPropertyChanged("BookingText8");
			}
		}
		
		/// <summary>
		/// Maps to AccountTransaction.Amount
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Decimal? Amount
		{
			get
			{
				return base.GetSystemDecimal(AccountTransactionMetadata.ColumnNames.Amount);
			}
			
			// Here Amount can be set to null. Only the text path in esStrings turns a null into
			// zero.
			set
			{
				if(base.SetSystemDecimal(AccountTransactionMetadata.ColumnNames.Amount, value))
					OnPropertyChanged("Amount");
			}
		}
		
		/// <summary>
		/// Maps to AccountTransaction.OpeningBalance
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Decimal? OpeningBalance
		{
			get
			{
				return base.GetSystemDecimal(AccountTransactionMetadata.ColumnNames.OpeningBalance);
			}
			
			set
			{
				if(base.SetSystemDecimal(AccountTransactionMetadata.ColumnNames.OpeningBalance, value))
					OnPropertyChanged("OpeningBalance");
			}
		}
		
		/// <summary>
		/// Maps to AccountTransaction.OpeningBalanceType
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Int32? OpeningBalanceType
		{
			get
			{
				// Int32 columns such as this one are stored as raw numbers, with no range or code
				// check on set.
				return base.GetSystemInt32(AccountTransactionMetadata.ColumnNames.OpeningBalanceType);
			}
			
			set
			{
				if(base.SetSystemInt32(AccountTransactionMetadata.ColumnNames.OpeningBalanceType, value))
					OnPropertyChanged("OpeningBalanceType");
			}
		}
		
		/// <summary>
		/// Maps to AccountTransaction.OpeningBalanceSource
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Int32? OpeningBalanceSource
		{
			get
			{
				return base.GetSystemInt32(AccountTransactionMetadata.ColumnNames.OpeningBalanceSource);
			}
			
			set
			{
				if(base.SetSystemInt32(AccountTransactionMetadata.ColumnNames.OpeningBalanceSource, value))
					OnPropertyChanged("OpeningBalanceSource");
			}
		}
		
		/// <summary>
		/// Maps to AccountTransaction.ClosingBalance
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Decimal? ClosingBalance
		{
			get
			{
				return base.GetSystemDecimal(AccountTransactionMetadata.ColumnNames.ClosingBalance);
			}
			
			set
			{
				if(base.SetSystemDecimal(AccountTransactionMetadata.ColumnNames.ClosingBalance, value))
					OnPropertyChanged("ClosingBalance");
			}
		}
		
		/// <summary>
		/// Maps to AccountTransaction.ClosingBalanceType
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Int32? ClosingBalanceType
		{
			get
			{
				// Read and written the same way as OpeningBalanceType; nothing here ties it to the
				// ClosingBalance amount.
				return base.GetSystemInt32(AccountTransactionMetadata.ColumnNames.ClosingBalanceType);
			}
			
			set
			{
				if(base.SetSystemInt32(AccountTransactionMetadata.ColumnNames.ClosingBalanceType, value))
					OnPropertyChanged("ClosingBalanceType");
			}
		}
		
		/// <summary>
		/// Maps to AccountTransaction.ClosingBalanceSource
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Int32? ClosingBalanceSource
		{
			get
			{
				return base.GetSystemInt32(AccountTransactionMetadata.ColumnNames.ClosingBalanceSource);
			}
			
			set
			{
				if(base.SetSystemInt32(AccountTransactionMetadata.ColumnNames.ClosingBalanceSource, value))
					OnPropertyChanged("ClosingBalanceSource");
			}
		}
		
		/// <summary>
		/// Maps to AccountTransaction.TxIdBank
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String TxIdBank
		{
			get
			{
				return base.GetSystemString(AccountTransactionMetadata.ColumnNames.TxIdBank);
			}
			
			set
			{
				if(base.SetSystemString(AccountTransactionMetadata.ColumnNames.TxIdBank, value))
					OnPropertyChanged("TxIdBank");
			}
		}
		
		/// <summary>
		/// Maps to AccountTransaction.TxIdIntraDay
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Int32? TxIdIntraDay
		{
			get
			{
				return base.GetSystemInt32(AccountTransactionMetadata.ColumnNames.TxIdIntraDay);
			}
			
			set
			{
				if(base.SetSystemInt32(AccountTransactionMetadata.ColumnNames.TxIdIntraDay, value))
					OnPropertyChanged("TxIdIntraDay");
			}
		}
		
		/// <summary>
		/// Maps to AccountTransaction.BookingFlag
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Int32? BookingFlag
		{
			get
			{
				return base.GetSystemInt32(AccountTransactionMetadata.ColumnNames.BookingFlag);
			}
			
			set
			{
				if(base.SetSystemInt32(AccountTransactionMetadata.ColumnNames.BookingFlag, value))
					OnPropertyChanged("BookingFlag");
			}
		}
		
		/// <summary>
		/// Maps to AccountTransaction.Hash
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String Hash
		{
			get
			{
				return base.GetSystemString(AccountTransactionMetadata.ColumnNames.Hash);
			}
			
			set
			{
				if(base.SetSystemString(AccountTransactionMetadata.ColumnNames.Hash, value))
					OnPropertyChanged("Hash");
			}
		}
		
		/// <summary>
		/// Maps to AccountTransaction.StatementDate
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.DateTime? StatementDate
		{
			get
			{
				return base.GetSystemDateTime(AccountTransactionMetadata.ColumnNames.StatementDate);
			}
			
			set
			{
				if(base.SetSystemDateTime(AccountTransactionMetadata.ColumnNames.StatementDate, value))
					OnPropertyChanged("StatementDate");
			}
		}
		
		/// <summary>
		/// Maps to AccountTransaction.StatementNumber
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String StatementNumber
		{
			get
			{
				return base.GetSystemString(AccountTransactionMetadata.ColumnNames.StatementNumber);
			}
			
			set
			{
				if(base.SetSystemString(AccountTransactionMetadata.ColumnNames.StatementNumber, value))
					OnPropertyChanged("StatementNumber");
			}
		}
		
		/// <summary>
		/// Maps to AccountTransaction.LastTxPerDay
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Boolean? LastTxPerDay
		{
			get
			{
				// Being a nullable Boolean, the column has three states: true, false and no value.
				return base.GetSystemBoolean(AccountTransactionMetadata.ColumnNames.LastTxPerDay);
			}
			
			set
			{
				if(base.SetSystemBoolean(AccountTransactionMetadata.ColumnNames.LastTxPerDay, value))
					OnPropertyChanged("LastTxPerDay");
			}
		}
		
		/// <summary>
		/// Maps to AccountTransaction.CMFibuName
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String CMFibuName
		{
			get
			{
				return base.GetSystemString(AccountTransactionMetadata.ColumnNames.CMFibuName);
			}
			
			set
			{
				if(base.SetSystemString(AccountTransactionMetadata.ColumnNames.CMFibuName, value))
					OnPropertyChanged("CMFibuName");
			}
		}
		
		/// <summary>
		/// Maps to AccountTransaction.CMPeriodeId
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Int32? CMPeriodeId
		{
			get
			{
				return base.GetSystemInt32(AccountTransactionMetadata.ColumnNames.CMPeriodeId);
			}
			
			set
			{
				if(base.SetSystemInt32(AccountTransactionMetadata.ColumnNames.CMPeriodeId, value))
					OnPropertyChanged("CMPeriodeId");
			}
		}
		
		/// <summary>
		/// Maps to AccountTransaction.CMBookingId
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Int32? CMBookingId
		{
			get
			{
				return base.GetSystemInt32(AccountTransactionMetadata.ColumnNames.CMBookingId);
			}
			
			set
			{
				if(base.SetSystemInt32(AccountTransactionMetadata.ColumnNames.CMBookingId, value))
					OnPropertyChanged("CMBookingId");
			}
		}
		
		#endregion

		#region String Properties
		
		#region esStrings
		
		/// <summary>
		/// Text view over one entity. Each property converts between a column and a string with
		/// System.Convert, which uses the current culture for numbers and dates. The rules for null
		/// and empty text differ from column to column, so check each setter before feeding it user
		/// input.
		/// </summary>
		public sealed class esStrings
		{
			#region Private Methods
		
			/// <summary>
			/// Each getter reads the entity's property at call time, so the view always reflects
			/// the entity's current values.
			/// </summary>
			private esAccountTransaction entity;
			public esStrings(esAccountTransaction entity)
			{
				this.entity = entity;
			}
			#endregion
				
			#region Properties
		
			public System.String AccountTransactionId
			{
				get
				{
					System.Guid? data = entity.AccountTransactionId;
					// The Guid? is boxed, so Convert.ToString(object) is used and a null key reads
					// as an empty string.
					return Convert.ToString(data);
				}
				
				set
				{
					// Null or empty text clears the key. Text not in a Guid format throws
					// FormatException.
					entity.AccountTransactionId = string.IsNullOrEmpty(value) ? (System.Guid?)null : new System.Guid(value);
				}
			}
			
			public System.String AccountId
			{
				get
				{
					System.Guid? data = entity.AccountId;
					return Convert.ToString(data);
				}
				
				set
				{
					// As with the key, null or empty text clears AccountId and malformed text
					// throws.
					entity.AccountId = string.IsNullOrEmpty(value) ? (System.Guid?)null : new System.Guid(value);
				}
			}
			
			public System.String ValutaDate
			{
				get
				{
					System.DateTime? data = entity.ValutaDate;
					// A null date reads as an empty string; any other date is formatted in the
					// current culture.
					return Convert.ToString(data);
				}
				
				set
				{
					// Only null clears the date. An empty string reaches Convert.ToDateTime and
					// throws FormatException.
					if (value == null) entity.ValutaDate = null;
					else entity.ValutaDate = Convert.ToDateTime(value);
				}
			}
			
			public System.String BookingDate
			{
				get
				{
					System.DateTime? data = entity.BookingDate;
					return Convert.ToString(data);
				}
				
				set
				{
					// Null becomes DateTime.MinValue and parsing is culture dependent.
					entity.BookingDate = Convert.ToDateTime(value);
				}
			}
			
			public System.String BookingText1
			{
				get
				{
					// This getter has no null check. Convert.ToString(string) returns its
					// argument, so a null column comes back as null, not as an empty string as for
					// BookingText2 to BookingText8.
					System.String data = entity.BookingText1;
					return Convert.ToString(data);
				}
				
				set
				{
					// Convert.ToString(string) returns the input unchanged, so null stays null and
					// the text is stored exactly as given.
					entity.BookingText1 = Convert.ToString(value);
				}
			}
			
			public System.String BookingText2
			{
				get
				{
					System.String data = entity.BookingText2;
					// A null column reads as String.Empty, so through this view a caller cannot
					// tell null from an empty string.
					if (data == null) return String.Empty;
					return Convert.ToString(data);
				}
				
				set
				{
					// Null is stored as null and empty text as empty text, even though the getter
					// shows both as String.Empty.
					if (value == null) entity.BookingText2 = null;
					else entity.BookingText2 = Convert.ToString(value);
				}
			}
			
			public System.String BookingText3
			{
				get
				{
					System.String data = entity.BookingText3;
					if (data == null) return String.Empty;
					return Convert.ToString(data);
				}
				
				set
				{
					if (value == null) entity.BookingText3 = null;
					else entity.BookingText3 = Convert.ToString(value);
				}
			}
			
			public System.String BookingText4
			{
				get
				{
					System.String data = entity.BookingText4;
					if (data == null) return String.Empty;
					return Convert.ToString(data);
				}
				
				set
				{
					if (value == null) entity.BookingText4 = null;
					else entity.BookingText4 = Convert.ToString(value);
				}
			}
			
			public System.String BookingText5
			{
				get
				{
					System.String data = entity.BookingText5;
					if (data == null) return String.Empty;
					return Convert.ToString(data);
				}
				
				set
				{
					if (value == null) entity.BookingText5 = null;
					else entity.BookingText5 = Convert.ToString(value);
				}
			}
			
			public System.String BookingText6
			{
				get
				{
					System.String data = entity.BookingText6;
					if (data == null) return String.Empty;
					return Convert.ToString(data);
				}
				
				set
				{
					if (value == null) entity.BookingText6 = null;
					else entity.BookingText6 = Convert.ToString(value);
				}
			}
			
			public System.String BookingText7
			{
				get
				{
					System.String data = entity.BookingText7;
					if (data == null) return String.Empty;
					return Convert.ToString(data);
				}
				
				set
				{
					if (value == null) entity.BookingText7 = null;
					else entity.BookingText7 = Convert.ToString(value);
				}
			}
			
			public System.String BookingText8
			{
				get
				{
					System.String data = entity.BookingText8;
					if (data == null) return String.Empty;
					return Convert.ToString(data);
				}
				
				set
				{
					if (value == null) entity.BookingText8 = null;
					else entity.BookingText8 = Convert.ToString(value);
				}
			}
			
			public System.String Amount
			{
				get
				{
					System.Decimal? data = entity.Amount;
					// A null amount reads as an empty string. A value is formatted in the current
					// culture, for example 12.5 becomes "12,5" under de-DE.
					return Convert.ToString(data);
				}
				
				set
				{
					// There is no null or empty check here. Convert.ToDecimal(string) turns null
					// into 0, so SetProperty("Amount", null) stores 0 instead of clearing, and
					// empty text throws FormatException.
					entity.Amount = Convert.ToDecimal(value);
				}
			}
			
			public System.String OpeningBalance
			{
				get
				{
					System.Decimal? data = entity.OpeningBalance;
					// Null reads as an empty string here. Because the setter maps null or empty
					// text back to null, this column can be cleared through the string path, unlike
					// Amount.
					if (!data.HasValue) return String.Empty;
					return Convert.ToString(data);
				}
				
				set
				{
					// Null or empty text clears the value.
					if (string.IsNullOrEmpty(value)) entity.OpeningBalance = null;
					else entity.OpeningBalance = Convert.ToDecimal(value);
				}
			}
			
			public System.String OpeningBalanceType
			{
				get
				{
					System.Int32? data = entity.OpeningBalanceType;
					if (!data.HasValue) return String.Empty;
					return Convert.ToString(data);
				}
				
				set
				{
					// Null or empty text clears the value. A non-numeric string throws
					// FormatException, and a value outside the Int32 range throws
					// OverflowException.
					if (string.IsNullOrEmpty(value)) entity.OpeningBalanceType = null;
					else entity.OpeningBalanceType = Convert.ToInt32(value);
				}
			}
			
			public System.String OpeningBalanceSource
			{
				get
				{
					System.Int32? data = entity.OpeningBalanceSource;
					if (!data.HasValue) return String.Empty;
					return Convert.ToString(data);
				}
				
				set
				{
					if (string.IsNullOrEmpty(value)) entity.OpeningBalanceSource = null;
					else entity.OpeningBalanceSource = Convert.ToInt32(value);
				}
			}
			
			public System.String ClosingBalance
			{
				get
				{
					System.Decimal? data = entity.ClosingBalance;
					if (!data.HasValue) return String.Empty;
					return Convert.ToString(data);
				}
				
				set
				{
					// Parsing uses the current culture: "1,50" is 1.50 under de-DE but 150 under
					// en-US, where the comma is read as a group separator.
					if (string.IsNullOrEmpty(value)) entity.ClosingBalance = null;
					else entity.ClosingBalance = Convert.ToDecimal(value);
				}
			}
			
			public System.String ClosingBalanceType
			{
				get
				{
					System.Int32? data = entity.ClosingBalanceType;
					if (!data.HasValue) return String.Empty;
					return Convert.ToString(data);
				}
				
				set
				{
					if (string.IsNullOrEmpty(value)) entity.ClosingBalanceType = null;
					else entity.ClosingBalanceType = Convert.ToInt32(value);
				}
			}
			
			public System.String ClosingBalanceSource
			{
				get
				{
					System.Int32? data = entity.ClosingBalanceSource;
					if (!data.HasValue) return String.Empty;
					return Convert.ToString(data);
				}
				
				set
				{
					if (string.IsNullOrEmpty(value)) entity.ClosingBalanceSource = null;
					else entity.ClosingBalanceSource = Convert.ToInt32(value);
				}
			}
			
			public System.String TxIdBank
			{
				get
				{
					System.String data = entity.TxIdBank;
					if (data == null) return String.Empty;
					return Convert.ToString(data);
				}
				
				set
				{
					if (value == null) entity.TxIdBank = null;
					else entity.TxIdBank = Convert.ToString(value);
				}
			}
			
			public System.String TxIdIntraDay
			{
				get
				{
					System.Int32? data = entity.TxIdIntraDay;
					if (!data.HasValue) return String.Empty;
					return Convert.ToString(data);
				}
				
				set
				{
					// Whitespace-only text is not treated as empty; it reaches Convert.ToInt32 and
					// throws FormatException.
					if (string.IsNullOrEmpty(value)) entity.TxIdIntraDay = null;
					else entity.TxIdIntraDay = Convert.ToInt32(value);
				}
			}
			
			public System.String BookingFlag
			{
				get
				{
					System.Int32? data = entity.BookingFlag;
					if (!data.HasValue) return String.Empty;
					return Convert.ToString(data);
				}
				
				set
				{
					if (string.IsNullOrEmpty(value)) entity.BookingFlag = null;
					else entity.BookingFlag = Convert.ToInt32(value);
				}
			}
			
			public System.String Hash
			{
				get
				{
					System.String data = entity.Hash;
					if (data == null) return String.Empty;
					return Convert.ToString(data);
				}
				
				set
				{
					// The text is stored as given; its format and length are not checked here.
					if (value == null) entity.Hash = null;
					else entity.Hash = Convert.ToString(value);
				}
			}
			
			public System.String StatementDate
			{
				get
				{
					System.DateTime? data = entity.StatementDate;
					// For null, this getter returns String.Empty through a HasValue check rather
					// than through Convert.ToString.
					if (!data.HasValue) return String.Empty;
					return Convert.ToString(data);
				}
				
				set
				{
					// As with ValutaDate, only null clears the date, while empty text throws
					// FormatException.
					if (value == null) entity.StatementDate = null;
					else entity.StatementDate = Convert.ToDateTime(value);
				}
			}
			
			public System.String StatementNumber
			{
				get
				{
					System.String data = entity.StatementNumber;
					if (data == null) return String.Empty;
					return Convert.ToString(data);
				}
				
				set
				{
					if (value == null) entity.StatementNumber = null;
					else entity.StatementNumber = Convert.ToString(value);
				}
			}
			
			public System.String LastTxPerDay
			{
				get
				{
					System.Boolean? data = entity.LastTxPerDay;
					if (!data.HasValue) return String.Empty;
					// A stored value reads as "True" or "False", and the setter can parse that
					// text back.
					return Convert.ToString(data);
				}
				
				set
				{
					// Convert.ToBoolean(string) accepts "True" or "False" in any letter case, with
					// surrounding spaces allowed. Text such as "1", "yes" or an empty string
					// throws FormatException.
					if (value == null) entity.LastTxPerDay = null;
					else entity.LastTxPerDay = Convert.ToBoolean(value);
				}
			}
			
			public System.String CMFibuName
			{
				get
				{
					System.String data = entity.CMFibuName;
					if (data == null) return String.Empty;
					return Convert.ToString(data);
				}
				
				set
				{
					if (value == null) entity.CMFibuName = null;
					else entity.CMFibuName = Convert.ToString(value);
				}
			}
			
			public System.String CMPeriodeId
			{
				get
				{
					System.Int32? data = entity.CMPeriodeId;
					if (!data.HasValue) return String.Empty;
					return Convert.ToString(data);
				}
				
				set
				{
					if (string.IsNullOrEmpty(value)) entity.CMPeriodeId = null;
					else entity.CMPeriodeId = Convert.ToInt32(value);
				}
			}
			
			public System.String CMBookingId
			{
				get
				{
					System.Int32? data = entity.CMBookingId;
					if (!data.HasValue) return String.Empty;
					return Convert.ToString(data);
				}
				
				set
				{
					// A failed parse throws before the assignment, so the column keeps its
					// previous value.
					if (string.IsNullOrEmpty(value)) entity.CMBookingId = null;
					else entity.CMBookingId = Convert.ToInt32(value);
				}
			}
			

			#endregion	
		}
		#endregion
		
		/// <summary>
		/// The text view is never serialized. After deserialization this field is null, and str()
		/// builds a new view.
		/// </summary>
		[NonSerialized]
		esStrings esstrings = null;		
		/// <summary>
		/// Used internally by the entity's hierarchical properties.
		/// </summary>
		public esStrings str()
		{
			// The view is created once per entity and reused, so every caller shares one view
			// bound to this instance.
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}
			
			return esstrings;
		}
		#endregion
				
		#region SetProperties Methods
		public override void SetProperties(IDictionary values)
		{
			// The foreach casts each key to string, so a non-string key throws
			// InvalidCastException. Entries are applied in the dictionary's enumeration order, and
			// an exception stops the loop, leaving the earlier entries already set.
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}
		
		public override void SetProperty(string name, object value)
		{
			// A name is first matched against the metadata's property names. If found, it is set
			// through the text or typed route; if not, it may still be an extra column held by the
			// entity.
			if(this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null takes this string path, so the esStrings setter decides what null means.
				// For BookingDate and Amount it reaches a Convert call, not a plain null
				// assignment.
				if (value == null || value is System.String)
				{
					// Every property of this class has a case here, so the esStrings setters are
					// the one place where text is parsed. For example, SetProperty("BookingFlag",
					// "7") stores 7 and SetProperty("BookingFlag", "") clears the column.
					switch (name)
					{		
						case "AccountTransactionId" :
							// Casting null to string is allowed, so a null value reaches the
							// esStrings setter as a null string.
							str().AccountTransactionId = (string)value;
							break;
							
						case "AccountId" :
							str().AccountId = (string)value;
							break;
							
						case "ValutaDate" :
							str().ValutaDate = (string)value;
							break;
							
						case "BookingDate" :
							str().BookingDate = (string)value;
							break;
							
						case "BookingText1" :
							str().BookingText1 = (string)value;
							break;
							
						case "BookingText2" :
							str().BookingText2 = (string)value;
							break;
							
						case "BookingText3" :
							str().BookingText3 = (string)value;
							break;
							
						case "BookingText4" :
							str().BookingText4 = (string)value;
							break;
							
						case "BookingText5" :
							str().BookingText5 = (string)value;
							break;
							
						case "BookingText6" :
							str().BookingText6 = (string)value;
							break;
							
						case "BookingText7" :
							str().BookingText7 = (string)value;
							break;
							
						case "BookingText8" :
							str().BookingText8 = (string)value;
							break;
							
						case "Amount" :
							str().Amount = (string)value;
							break;
							
						case "OpeningBalance" :
							str().OpeningBalance = (string)value;
							break;
							
						case "OpeningBalanceType" :
							str().OpeningBalanceType = (string)value;
							break;
							
						case "OpeningBalanceSource" :
							str().OpeningBalanceSource = (string)value;
							break;
							
						case "ClosingBalance" :
							str().ClosingBalance = (string)value;
							break;
							
						case "ClosingBalanceType" :
							str().ClosingBalanceType = (string)value;
							break;
							
						case "ClosingBalanceSource" :
							str().ClosingBalanceSource = (string)value;
							break;
							
						case "TxIdBank" :
							str().TxIdBank = (string)value;
							break;
							
						case "TxIdIntraDay" :
							str().TxIdIntraDay = (string)value;
							break;
							
						case "BookingFlag" :
							str().BookingFlag = (string)value;
							break;
							
						case "Hash" :
							str().Hash = (string)value;
							break;
							
						case "StatementDate" :
							str().StatementDate = (string)value;
							break;
							
						case "StatementNumber" :
							str().StatementNumber = (string)value;
							break;
							
						case "LastTxPerDay" :
							str().LastTxPerDay = (string)value;
							break;
							
						case "CMFibuName" :
							str().CMFibuName = (string)value;
							break;
							
						case "CMPeriodeId" :
							str().CMPeriodeId = (string)value;
							break;
							
						case "CMBookingId" :
							str().CMBookingId = (string)value;
							break;
					}
				}
				else
				{
					// A typed value is assigned only when its runtime type is exactly the column's
					// type. A boxed Int64 of 5 for an Int32 column, or a double for a decimal
					// column, is not stored. String columns have no case here, so a non-string
					// value for BookingText1 or Hash is ignored without an error.
					switch (name)
					{
						case "AccountTransactionId" :
							if (value == null || value is System.Guid)
								this.AccountTransactionId = (System.Guid?)value;
							// This is raised after the type check whether or not the value was
							// taken. When the value was taken and changed, it comes on top of the
							// setter's own notification.
							OnPropertyChanged("AccountTransactionId");
							break;
							
						case "AccountId" :
							if (value == null || value is System.Guid)
								this.AccountId = (System.Guid?)value;
							OnPropertyChanged("AccountId");
							break;
							
						case "ValutaDate" :
							if (value == null || value is System.DateTime)
								this.ValutaDate = (System.DateTime?)value;
							OnPropertyChanged("ValutaDate");
							break;
							
						case "BookingDate" :
							if (value == null || value is System.DateTime)
								this.BookingDate = (System.DateTime?)value;
							OnPropertyChanged("BookingDate");
							break;
							
						case "Amount" :
							if (value == null || value is System.Decimal)
								this.Amount = (System.Decimal?)value;
							OnPropertyChanged("Amount");
							break;
							
						case "OpeningBalance" :
							if (value == null || value is System.Decimal)
								this.OpeningBalance = (System.Decimal?)value;
							OnPropertyChanged("OpeningBalance");
							break;
							
						case "OpeningBalanceType" :
							if (value == null || value is System.Int32)
								this.OpeningBalanceType = (System.Int32?)value;
							OnPropertyChanged("OpeningBalanceType");
							break;
							
						case "OpeningBalanceSource" :
							if (value == null || value is System.Int32)
								this.OpeningBalanceSource = (System.Int32?)value;
							OnPropertyChanged("OpeningBalanceSource");
							break;
							
						case "ClosingBalance" :
							if (value == null || value is System.Decimal)
								this.ClosingBalance = (System.Decimal?)value;
							OnPropertyChanged("ClosingBalance");
							break;
							
						case "ClosingBalanceType" :
							if (value == null || value is System.Int32)
								this.ClosingBalanceType = (System.Int32?)value;
							OnPropertyChanged("ClosingBalanceType");
							break;
							
						case "ClosingBalanceSource" :
							if (value == null || value is System.Int32)
								this.ClosingBalanceSource = (System.Int32?)value;
							OnPropertyChanged("ClosingBalanceSource");
							break;
							
						case "TxIdIntraDay" :
							if (value == null || value is System.Int32)
								this.TxIdIntraDay = (System.Int32?)value;
							OnPropertyChanged("TxIdIntraDay");
							break;
							
						case "BookingFlag" :
							if (value == null || value is System.Int32)
								this.BookingFlag = (System.Int32?)value;
							OnPropertyChanged("BookingFlag");
							break;
							
						case "StatementDate" :
							if (value == null || value is System.DateTime)
								this.StatementDate = (System.DateTime?)value;
							OnPropertyChanged("StatementDate");
							break;
							
						case "LastTxPerDay" :
							if (value == null || value is System.Boolean)
								this.LastTxPerDay = (System.Boolean?)value;
							OnPropertyChanged("LastTxPerDay");
							break;
							
						case "CMPeriodeId" :
							if (value == null || value is System.Int32)
								this.CMPeriodeId = (System.Int32?)value;
							OnPropertyChanged("CMPeriodeId");
							break;
							
						case "CMBookingId" :
							if (value == null || value is System.Int32)
								this.CMBookingId = (System.Int32?)value;
							OnPropertyChanged("CMBookingId");
							break;
					}
				}
			}
			else if (this.ContainsColumn(name))
			{
				// A name the metadata does not know, but which the entity holds as a column, is
				// stored untyped through SetColumn, with no conversion or notification from this
				// class.
				this.SetColumn(name, value);
			}
			else
			{
				// Any other name throws a plain Exception that carries the name; nothing has been
				// changed by then.
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		#endregion

		/// <summary>
		/// This field is left out of data contract serialization, so an entity deserialized that
		/// way starts with no query and Query builds a new one.
		/// </summary>
		[IgnoreDataMember]
		private AccountTransactionQuery query;	
		/// <summary>
		/// esLoad
		/// </summary>
		/// <returns></returns>
		public bool Load(AccountTransactionQuery query)
		{
			// The query is stored before InitQuery so that later reads of Query return this same
			// object, filters included.
			this.query = query;
			this.InitQuery(query);
			// The call goes through the Query property, which now returns the stored query, and
			// the result is that query's own true or false.
			return this.Query.Load();
		}

		/// <summary>
		/// Provides direct access to the query object used to load this object
		/// </summary>
		public AccountTransactionQuery Query
		{
			get
			{
				// The query is built lazily and set up once, so a caller can add filters to Query
				// and load it with the connection already attached.
				if(this.query == null)
				{
					this.query = new AccountTransactionQuery();
					this.InitQuery(this.query);
				}
				
				return this.query;
			}
		}

		protected void InitQuery(AccountTransactionQuery query)
		{
			// Results flow back into this entity through OnQueryLoaded. The delegate is set on
			// every call, replacing any delegate already on the query.
			query.OnLoadDelegate = this.OnQueryLoaded;	

			// A connection already set on the query is kept, so a caller-supplied connection wins
			// over the entity's own.
			if(!query.es2.HasConnection)
				query.es2.Connection = ((IEntity)this).Connection;
		}
		
		#region Protected Properties
		override protected IMetadata Meta
		{
			// The metadata comes from AccountTransactionMetadata.Meta() on each access, and
			// SetProperty's property-name lookup depends on it.
			get { return AccountTransactionMetadata.Meta(); }
		}
		#endregion

		/// <summary>
		/// Holds the related Account for AccountId, and the AccountId setter resets it to null
		/// whenever a key change is reported. It is marked CLSCompliant(false) because a protected
		/// member name that starts with an underscore does not meet the CLS naming rules.
		/// </summary>
		[CLSCompliant(false)]
		protected internal Account _UpToAccountByAccountId;
	}
}
