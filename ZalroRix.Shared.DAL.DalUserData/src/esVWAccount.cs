/*
 * Maps rows of the VW_Account view onto an EntitySpaces entity. Each typed property reads and
 * writes its column through the base class accessors, keyed by VWAccountMetadata column names, and
 * raises a change notification when the base setter returns true. A nested esStrings view, cached
 * per entity by str(), converts every property to and from text. SetProperty sends a name/value
 * pair through that view, a typed setter, or a column fallback. The query members attach a
 * VWAccountQuery, wire its load callback and connection, then run it.
 */
using ZalroRix.Shared.Core.StructuredAddress;
using EntitySpaces.Interfaces;
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using System.Data.Common;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Encapsulates the 'VW_Account' table
	/// </summary>

	[Serializable]
	[DataContract]
	public abstract class esVWAccount : EntitySpaces.Core.esEntity, ZalroRix.Shared.Core.StructuredAddress.IAccountHolderAddress
	{
		
		/// <summary>
		/// Adds no setup of its own; column storage and change tracking come from esEntity, and the
		/// class is abstract, so instances come from a derived type.
		/// </summary>
		public esVWAccount()
		{

		}

		#region Data Properties

		/// <summary>
		/// Maps to VW_Account.AccountId
		/// </summary>
		[DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.Guid? AccountId
		{
			get
			{
				// Reads the column by its metadata column name and returns a nullable Guid, so
				// callers must handle null for a row without a value.
				return base.GetSystemGuid(VWAccountMetadata.ColumnNames.AccountId);
			}
			
			set
			{
				// The notification uses the property name, not the column name, and fires only
				// when SetSystemGuid returns true; every data property setter below follows this
				// same pattern with its own typed base setter.
				if(base.SetSystemGuid(VWAccountMetadata.ColumnNames.AccountId, value)) OnPropertyChanged(VWAccountMetadata.PropertyNames.AccountId);
			}
		}
		
		/// <summary>
		/// Maps to VW_Account.HashValue
		/// </summary>
		[DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String HashValue
		{
			get
			{
				return base.GetSystemString(VWAccountMetadata.ColumnNames.HashValue);
			}
			
			set
			{
				if(base.SetSystemString(VWAccountMetadata.ColumnNames.HashValue, value)) OnPropertyChanged(VWAccountMetadata.PropertyNames.HashValue);
			}
		}
		
		/// <summary>
		/// Maps to VW_Account.Number
		/// </summary>
		[DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String Number
		{
			get
			{
				return base.GetSystemString(VWAccountMetadata.ColumnNames.Number);
			}
			
			set
			{
				if(base.SetSystemString(VWAccountMetadata.ColumnNames.Number, value)) OnPropertyChanged(VWAccountMetadata.PropertyNames.Number);
			}
		}
		
		/// <summary>
		/// Maps to VW_Account.QRIban
		/// </summary>
		[DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String QRIban
		{
			get
			{
				return base.GetSystemString(VWAccountMetadata.ColumnNames.QRIban);
			}
			
			set
			{
				if(base.SetSystemString(VWAccountMetadata.ColumnNames.QRIban, value)) OnPropertyChanged(VWAccountMetadata.PropertyNames.QRIban);
			}
		}
		
		/// <summary>
		/// Maps to VW_Account.PropNumber
		/// </summary>
		[DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String PropNumber
		{
			get
			{
				return base.GetSystemString(VWAccountMetadata.ColumnNames.PropNumber);
			}
			
			set
			{
				if(base.SetSystemString(VWAccountMetadata.ColumnNames.PropNumber, value)) OnPropertyChanged(VWAccountMetadata.PropertyNames.PropNumber);
			}
		}
		
		/// <summary>
		/// Maps to VW_Account.BC
		/// </summary>
		[DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String Bc
		{
			get
			{
				return base.GetSystemString(VWAccountMetadata.ColumnNames.Bc);
			}
			
			set
			{
				if(base.SetSystemString(VWAccountMetadata.ColumnNames.Bc, value)) OnPropertyChanged(VWAccountMetadata.PropertyNames.Bc);
			}
		}
		
		/// <summary>
		/// Maps to VW_Account.Type
		/// </summary>
		[DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.Int32? Type
		{
			get
			{
				// Nullable, so a missing value reads as null rather than 0.
				return base.GetSystemInt32(VWAccountMetadata.ColumnNames.Type);
			}
			
			set
			{
				if(base.SetSystemInt32(VWAccountMetadata.ColumnNames.Type, value)) OnPropertyChanged(VWAccountMetadata.PropertyNames.Type);
			}
		}
		
		/// <summary>
		/// Maps to VW_Account.HolderAddr1
		/// </summary>
		[DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String HolderAddr1
		{
			get
			{
				return base.GetSystemString(VWAccountMetadata.ColumnNames.HolderAddr1);
			}
			
			set
			{
				if(base.SetSystemString(VWAccountMetadata.ColumnNames.HolderAddr1, value)) OnPropertyChanged(VWAccountMetadata.PropertyNames.HolderAddr1);
			}
		}
		
		/// <summary>
		/// Maps to VW_Account.Description
		/// </summary>
		[DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String Description
		{
			get
			{
				return base.GetSystemString(VWAccountMetadata.ColumnNames.Description);
			}
			
			set
			{
				if(base.SetSystemString(VWAccountMetadata.ColumnNames.Description, value)) OnPropertyChanged(VWAccountMetadata.PropertyNames.Description);
			}
		}
		
		/// <summary>
		/// Maps to VW_Account.HolderAddr2
		/// </summary>
		[DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String HolderAddr2
		{
			get
			{
				return base.GetSystemString(VWAccountMetadata.ColumnNames.HolderAddr2);
			}
			
			set
			{
				if(base.SetSystemString(VWAccountMetadata.ColumnNames.HolderAddr2, value)) OnPropertyChanged(VWAccountMetadata.PropertyNames.HolderAddr2);
			}
		}
		
		/// <summary>
		/// Maps to VW_Account.HolderAddr3
		/// </summary>
		[DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String HolderAddr3
		{
			get
			{
				return base.GetSystemString(VWAccountMetadata.ColumnNames.HolderAddr3);
			}
			
			set
			{
				if(base.SetSystemString(VWAccountMetadata.ColumnNames.HolderAddr3, value)) OnPropertyChanged(VWAccountMetadata.PropertyNames.HolderAddr3);
			}
		}
		
		/// <summary>
		/// Maps to VW_Account.HolderAddr4
		/// </summary>
		[DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String HolderAddr4
		{
			get
			{
				return base.GetSystemString(VWAccountMetadata.ColumnNames.HolderAddr4);
			}
			
			set
			{
				if(base.SetSystemString(VWAccountMetadata.ColumnNames.HolderAddr4, value)) OnPropertyChanged(VWAccountMetadata.PropertyNames.HolderAddr4);
			}
		}
		
		/// <summary>
		/// Maps to VW_Account.Currency
		/// </summary>
		[DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String Currency
		{
			get
			{
				return base.GetSystemString(VWAccountMetadata.ColumnNames.Currency);
			}
			
			set
			{
				if(base.SetSystemString(VWAccountMetadata.ColumnNames.Currency, value)) OnPropertyChanged(VWAccountMetadata.PropertyNames.Currency);
			}
		}
		
		/// <summary>
		/// Maps to VW_Account.Balance
		/// </summary>
		[DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.Double? Balance
		{
			get
			{
				return base.GetSystemDouble(VWAccountMetadata.ColumnNames.Balance);
			}
			
			set
			{
				if(base.SetSystemDouble(VWAccountMetadata.ColumnNames.Balance, value)) OnPropertyChanged(VWAccountMetadata.PropertyNames.Balance);
			}
		}
		
		/// <summary>
		/// Maps to VW_Account.LastUpdate
		/// </summary>
		[DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.DateTime? LastUpdate
		{
			get
			{
				return base.GetSystemDateTime(VWAccountMetadata.ColumnNames.LastUpdate);
			}
			
			set
			{
				if(base.SetSystemDateTime(VWAccountMetadata.ColumnNames.LastUpdate, value)) OnPropertyChanged(VWAccountMetadata.PropertyNames.LastUpdate);
			}
		}
		
		/// <summary>
		/// With EmitDefaultValue=false, a member holding its type's default (null for the nullable
		/// and reference properties) is left out of data contract output; for the non-nullable
		/// HolderAddressType enum, the value with numeric 0 is left out.
		/// </summary>
		[DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String ESRInfo
		{
			get
			{
				return base.GetSystemString(VWAccountMetadata.ColumnNames.ESRInfo);
			}
			
			set
			{
				if (base.SetSystemString(VWAccountMetadata.ColumnNames.ESRInfo, value)) OnPropertyChanged(VWAccountMetadata.PropertyNames.ESRInfo);
			}
		}
		
		[DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String FibuAccountNo
		{
			get
			{
				return base.GetSystemString(VWAccountMetadata.ColumnNames.FibuAccountNo);
			}
			
			set
			{
				if(base.SetSystemString(VWAccountMetadata.ColumnNames.FibuAccountNo, value)) OnPropertyChanged(VWAccountMetadata.PropertyNames.FibuAccountNo);
			}
		}
		
		[DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.Boolean? Active
		{
			get
			{
				// Three states: true, false, or null when the column has no value.
				return base.GetSystemBoolean(VWAccountMetadata.ColumnNames.Active);
			}
			
			set
			{
				if(base.SetSystemBoolean(VWAccountMetadata.ColumnNames.Active, value)) OnPropertyChanged(VWAccountMetadata.PropertyNames.Active);
			}
		}
		
		[DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.Int32? MandatorId
		{
			get
			{
				return base.GetSystemInt32(VWAccountMetadata.ColumnNames.MandatorId);
			}
			
			set
			{
				if(base.SetSystemInt32(VWAccountMetadata.ColumnNames.MandatorId, value)) OnPropertyChanged(VWAccountMetadata.PropertyNames.MandatorId);
			}
		}
		
		/// <summary>
		/// Maps to VW_Account.HolderAddressType
		/// </summary>
		[DataMemberAttribute(EmitDefaultValue=false)]
		public virtual ZalroRix.Shared.Core.StructuredAddress.AddressType HolderAddressType
		{
			get
			{			        
			    // The column is a nullable Int32 read twice, once for the null test and once for
			    // the cast; null reads as AddressType.Unknown, and any other integer is cast to
			    // the enum without checking that it names a defined member.
			    return base.GetSystemInt32(VWAccountMetadata.ColumnNames.HolderAddressType) == null ? AddressType.Unknown : (ZalroRix.Shared.Core.StructuredAddress.AddressType) base.GetSystemInt32(VWAccountMetadata.ColumnNames.HolderAddressType); }
			
			set
			{
				// Writes the enum's underlying integer; because the property type is a
				// non-nullable enum, this setter always stores an integer and never null.
				if(base.SetSystemInt32(VWAccountMetadata.ColumnNames.HolderAddressType, (int?) value)) OnPropertyChanged(VWAccountMetadata.PropertyNames.HolderAddressType);
			}

		}

		/// <summary>
		/// Maps to VW_Account.HolderName
		/// </summary>
        [DataMemberAttribute(EmitDefaultValue = false)]
		public virtual System.String HolderName
		{
			get
			{
				return base.GetSystemString(VWAccountMetadata.ColumnNames.HolderName);
			}
			
			set
			{
				if(base.SetSystemString(VWAccountMetadata.ColumnNames.HolderName, value)) OnPropertyChanged(VWAccountMetadata.PropertyNames.HolderName);
			}
		}
		
		/// <summary>
		/// Maps to VW_Account.HolderStrtNm
		/// </summary>
        [DataMemberAttribute(EmitDefaultValue = false)]
		public virtual System.String HolderStrtNm
		{
			get
			{
				return base.GetSystemString(VWAccountMetadata.ColumnNames.HolderStrtNm);
			}
			
			set
			{
				if(base.SetSystemString(VWAccountMetadata.ColumnNames.HolderStrtNm, value)) OnPropertyChanged(VWAccountMetadata.PropertyNames.HolderStrtNm);
			}
		}
		
		/// <summary>
		/// Maps to VW_Account.HolderBldgNb
		/// </summary>
        [DataMemberAttribute(EmitDefaultValue = false)]
		public virtual System.String HolderBldgNb
		{
			get
			{
				return base.GetSystemString(VWAccountMetadata.ColumnNames.HolderBldgNb);
			}
			
			set
			{
				if(base.SetSystemString(VWAccountMetadata.ColumnNames.HolderBldgNb, value)) OnPropertyChanged(VWAccountMetadata.PropertyNames.HolderBldgNb);
			}
		}
		
		/// <summary>
		/// Maps to VW_Account.HolderPstCd
		/// </summary>
        [DataMemberAttribute(EmitDefaultValue = false)]
		public virtual System.String HolderPstCd
		{
			get
			{
				return base.GetSystemString(VWAccountMetadata.ColumnNames.HolderPstCd);
			}
			
			set
			{
				if(base.SetSystemString(VWAccountMetadata.ColumnNames.HolderPstCd, value)) OnPropertyChanged(VWAccountMetadata.PropertyNames.HolderPstCd);
			}
		}
		
		/// <summary>
		/// Maps to VW_Account.HolderTwnNm
		/// </summary>
        [DataMemberAttribute(EmitDefaultValue = false)]
		public virtual System.String HolderTwnNm
		{
			get
			{
				return base.GetSystemString(VWAccountMetadata.ColumnNames.HolderTwnNm);
			}
			
			set
			{
				if(base.SetSystemString(VWAccountMetadata.ColumnNames.HolderTwnNm, value)) OnPropertyChanged(VWAccountMetadata.PropertyNames.HolderTwnNm);
			}
		}
		
		/// <summary>
		/// Maps to VW_Account.HolderAdrLine1
		/// </summary>
        [DataMemberAttribute(EmitDefaultValue = false)]
		public virtual System.String HolderAdrLine1
		{
			get
			{
				return base.GetSystemString(VWAccountMetadata.ColumnNames.HolderAdrLine1);
			}
			
			set
			{
				if(base.SetSystemString(VWAccountMetadata.ColumnNames.HolderAdrLine1, value)) OnPropertyChanged(VWAccountMetadata.PropertyNames.HolderAdrLine1);
			}
		}
		
		/// <summary>
		/// Maps to VW_Account.HolderAdrLine2
		/// </summary>
        [DataMemberAttribute(EmitDefaultValue = false)]
		public virtual System.String HolderAdrLine2
		{
			get
			{
				return base.GetSystemString(VWAccountMetadata.ColumnNames.HolderAdrLine2);
			}
			
			set
			{
				if(base.SetSystemString(VWAccountMetadata.ColumnNames.HolderAdrLine2, value)) OnPropertyChanged(VWAccountMetadata.PropertyNames.HolderAdrLine2);
			}
		}
		
		/// <summary>
		/// Maps to VW_Account.HolderCtry
		/// </summary>
        [DataMemberAttribute(EmitDefaultValue = false)]
		public virtual System.String HolderCtry
		{
			get
			{
				return base.GetSystemString(VWAccountMetadata.ColumnNames.HolderCtry);
			}
			
			set
			{
				if(base.SetSystemString(VWAccountMetadata.ColumnNames.HolderCtry, value)) OnPropertyChanged(VWAccountMetadata.PropertyNames.HolderCtry);
			}
		}
		#endregion
		
		#region String Properties

		/// <summary>
		/// Exposes every data property of one entity as text: getters turn null into string.Empty
		/// and format with System.Convert, setters turn null or empty into null and parse anything
		/// else, so bad text surfaces as an exception from the Convert call or the Guid
		/// constructor.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esVWAccount entity)
			{
				this.entity = entity;
			}
			
		
			public System.String AccountId
			{
				get
				{
					System.Guid? data = entity.AccountId;
					// Convert.ToString on a Guid gives the hyphenated form of 32 hex digits.
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Null and empty both clear the column; other text goes to the Guid
					// constructor, which throws FormatException when the text is not a Guid.
					if(string.IsNullOrEmpty(value))
						entity.AccountId = null;
					else
						entity.AccountId = new System.Guid(value);
				}
			}
			
			public System.String HashValue
			{
				get
				{
					System.String data = entity.HashValue;
					// Reference-type columns read as string.Empty when null, so callers of the
					// string view never receive null.
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Text passes through unchanged except that an empty string is stored as null,
					// so after a round trip an empty value cannot be told apart from a missing
					// one.
					if(string.IsNullOrEmpty(value))
						entity.HashValue = null;
					else
						entity.HashValue = System.Convert.ToString(value);
				}
			}
			
			public System.String Number
			{
				get
				{
					System.String data = entity.Number;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.Number = null;
					else
						entity.Number = System.Convert.ToString(value);
				}
			}
			
			public System.String QRIban
			{
				get
				{
					System.String data = entity.QRIban;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.QRIban = null;
					else
						entity.QRIban = System.Convert.ToString(value);
				}
			}
			
			public System.String PropNumber
			{
				get
				{
					System.String data = entity.PropNumber;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.PropNumber = null;
					else
						entity.PropNumber = System.Convert.ToString(value);
				}
			}
			
			public System.String Bc
			{
				get
				{
					System.String data = entity.Bc;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.Bc = null;
					else
						entity.Bc = System.Convert.ToString(value);
				}
			}
			
			public System.String Type
			{
				get
				{
					System.Int32? data = entity.Type;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				// Convert.ToInt32 throws FormatException for text such as "abc" and
				// OverflowException outside the Int32 range, e.g. "3000000000".
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.Type = null;
					else
						entity.Type = System.Convert.ToInt32(value);
				}
			}
			
			public System.String HolderAddr1
			{
				get
				{
					System.String data = entity.HolderAddr1;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.HolderAddr1 = null;
					else
						entity.HolderAddr1 = System.Convert.ToString(value);
				}
			}
			
			public System.String Description
			{
				get
				{
					System.String data = entity.Description;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.Description = null;
					else
						entity.Description = System.Convert.ToString(value);
				}
			}
			
			public System.String HolderAddr2
			{
				get
				{
					System.String data = entity.HolderAddr2;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.HolderAddr2 = null;
					else
						entity.HolderAddr2 = System.Convert.ToString(value);
				}
			}
			
			public System.String HolderAddr3
			{
				get
				{
					System.String data = entity.HolderAddr3;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.HolderAddr3 = null;
					else
						entity.HolderAddr3 = System.Convert.ToString(value);
				}
			}
			
			public System.String HolderAddr4
			{
				get
				{
					System.String data = entity.HolderAddr4;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.HolderAddr4 = null;
					else
						entity.HolderAddr4 = System.Convert.ToString(value);
				}
			}
			
			public System.String Currency
			{
				get
				{
					System.String data = entity.Currency;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.Currency = null;
					else
						entity.Currency = System.Convert.ToString(value);
				}
			}
			
			public System.String Balance
			{
				get
				{
					System.Double? data = entity.Balance;
					// Formatting uses the current culture, so 1234.5 may come back as "1234,5"
					// where the decimal separator is a comma; the setter parses with the same
					// culture, so the text round trip holds only within one culture.
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.Balance = null;
					else
						entity.Balance = System.Convert.ToDouble(value);
				}
			}
			
			public System.String LastUpdate
			{
				get
				{
					System.DateTime? data = entity.LastUpdate;
					// The date text follows the current culture's format, and the setter parses it
					// back with Convert.ToDateTime under that same culture.
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.LastUpdate = null;
					else
						entity.LastUpdate = System.Convert.ToDateTime(value);
				}
			}
			
			public System.String ESRInfo
			{
				get
				{
					System.String data = entity.ESRInfo;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.ESRInfo = null;
					else
						entity.ESRInfo = System.Convert.ToString(value);
				}
			}
			
			public System.String FibuAccountNo
			{
				get
				{
					System.String data = entity.FibuAccountNo;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.FibuAccountNo = null;
					else
						entity.FibuAccountNo = System.Convert.ToString(value);
				}
			}
			
			public System.String Active
			{
				get
				{
					System.Boolean? data = entity.Active;
					// Returns "True" or "False", which the setter parses back.
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Convert.ToBoolean accepts "True" or "False" in any letter case; text such as
					// "1" or "yes" throws FormatException.
					if(string.IsNullOrEmpty(value))
						entity.Active = null;
					else
						entity.Active = System.Convert.ToBoolean(value);
				}
			}
			
			public System.String MandatorId
			{
				get
				{
					System.Int32? data = entity.MandatorId;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.MandatorId = null;
					else
						entity.MandatorId = System.Convert.ToInt32(value);
				}
			}
			

           
			public System.String HolderAddressType
			{
				get
				{
				    // The enum is cast to its underlying int, so this getter never returns
				    // string.Empty; AddressType.Unknown from a null column comes back as its
				    // numeric value.
				    var data = (int) entity.HolderAddressType;
                    
				    return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Empty or null text sets AddressType.Unstructured instead of clearing the
					// column; other text is parsed as an integer and cast without a range check,
					// e.g. "2" becomes (AddressType)2.
					if(string.IsNullOrEmpty(value))
						entity.HolderAddressType = AddressType.Unstructured;
					else
						entity.HolderAddressType = (AddressType) System.Convert.ToInt32(value);
				}
			}
			
			public System.String HolderName
			{
				get
				{
					System.String data = entity.HolderName;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.HolderName = null;
					else
						entity.HolderName = System.Convert.ToString(value);
				}
			}
			
			public System.String HolderStrtNm
			{
				get
				{
					System.String data = entity.HolderStrtNm;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.HolderStrtNm = null;
					else
						entity.HolderStrtNm = System.Convert.ToString(value);
				}
			}
			
			public System.String HolderBldgNb
			{
				get
				{
					System.String data = entity.HolderBldgNb;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.HolderBldgNb = null;
					else
						entity.HolderBldgNb = System.Convert.ToString(value);
				}
			}
			
			public System.String HolderPstCd
			{
				get
				{
					System.String data = entity.HolderPstCd;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.HolderPstCd = null;
					else
						entity.HolderPstCd = System.Convert.ToString(value);
				}
			}
			
			public System.String HolderTwnNm
			{
				get
				{
					System.String data = entity.HolderTwnNm;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.HolderTwnNm = null;
					else
						entity.HolderTwnNm = System.Convert.ToString(value);
				}
			}
			
			public System.String HolderAdrLine1
			{
				get
				{
					System.String data = entity.HolderAdrLine1;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.HolderAdrLine1 = null;
					else
						entity.HolderAdrLine1 = System.Convert.ToString(value);
				}
			}
			
			public System.String HolderAdrLine2
			{
				get
				{
					System.String data = entity.HolderAdrLine2;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.HolderAdrLine2 = null;
					else
						entity.HolderAdrLine2 = System.Convert.ToString(value);
				}
			}
			
			public System.String HolderCtry
			{
				get
				{
					System.String data = entity.HolderCtry;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.HolderCtry = null;
					else
						entity.HolderCtry = System.Convert.ToString(value);
				}
			}
		

			/// <summary>
			/// Set once by the constructor; each view belongs to the entity that str() created it
			/// for.
			/// </summary>
			private esVWAccount entity;
		}

		/// <summary>
		/// Builds the string view on first call and returns the same instance afterwards;
		/// SetProperty goes through it for every null or string value.
		/// </summary>
		public esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}
			return esstrings;
		}

		/// <summary>
		/// Excluded from binary serialization, so a deserialized entity starts with a null view and
		/// str() builds a fresh one on first use.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings;
		#endregion
		
		/// <summary>
		/// Applies each entry through SetProperty in the dictionary's enumeration order; a key that
		/// is not a string makes the foreach cast throw InvalidCastException, and an unknown name
		/// throws from SetProperty after earlier entries are already applied.
		/// </summary>
		public override void SetProperties(System.Collections.IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		public override void SetProperty(string name, object value)
		{
			// Names the metadata knows as properties are handled here; any other name goes to the
			// column fallback at the end.
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null and string values go through esStrings so text is parsed into the column's
				// type, e.g. SetProperty("Balance", "12.5") stores the Double 12.5 under a culture
				// with a dot separator; null takes the same path and clears the column, except
				// HolderAddressType, which becomes Unstructured.
				if (value == null || value is System.String)
				{
					switch (name)
					{
						case "AccountId":
							// The cast cannot fail because the outer check admits only null or a
							// string.
							this.str().AccountId = (System.String)value;
							break;
						case "HashValue":
							this.str().HashValue = (System.String)value;
							break;
						case "Number":
							this.str().Number = (System.String)value;
							break;
						case "QRIban":
							this.str().QRIban = (System.String)value;
							break;
						case "PropNumber":
							this.str().PropNumber = (System.String)value;
							break;
						case "Bc":
							this.str().Bc = (System.String)value;
							break;
						case "Type":
							this.str().Type = (System.String)value;
							break;
						case "HolderAddr1":
							this.str().HolderAddr1 = (System.String)value;
							break;
						case "Description":
							this.str().Description = (System.String)value;
							break;
						case "HolderAddr2":
							this.str().HolderAddr2 = (System.String)value;
							break;
						case "HolderAddr3":
							this.str().HolderAddr3 = (System.String)value;
							break;
						case "HolderAddr4":
							this.str().HolderAddr4 = (System.String)value;
							break;
						case "Currency":
							this.str().Currency = (System.String)value;
							break;
						case "Balance":
							this.str().Balance = (System.String)value;
							break;
						case "LastUpdate":
							this.str().LastUpdate = (System.String)value;
							break;
						case "ESRInfo":
							this.str().ESRInfo = (System.String)value;
							break;
						case "FibuAccountNo":
							this.str().FibuAccountNo = (System.String)value;
							break;
						case "Active":
							this.str().Active = (System.String)value;
							break;
						case "MandatorId":
							this.str().MandatorId = (System.String)value;
							break;
						case "HolderName":
							this.str().HolderName = (System.String)value;
							break;
						case "HolderStrtNm":
							this.str().HolderStrtNm = (System.String)value;
							break;
						case "HolderBldgNb":
							this.str().HolderBldgNb = (System.String)value;
							break;
						case "HolderPstCd":
							this.str().HolderPstCd = (System.String)value;
							break;
						case "HolderTwnNm":
							this.str().HolderTwnNm = (System.String)value;
							break;
						case "HolderAdrLine1":
							this.str().HolderAdrLine1 = (System.String)value;
							break;
						case "HolderAdrLine2":
							this.str().HolderAdrLine2 = (System.String)value;
							break;
						case "HolderCtry":
							this.str().HolderCtry = (System.String)value;
							break;
						case "HolderAddressType":
							this.str().HolderAddressType = (System.String)value;
							break;
					}
				}
				else
				{
					// Only the seven non-string properties have cases here; a non-string value for
					// a string-typed property such as Number matches no case, so nothing is
					// assigned and no notification is raised.
					switch (name)
					{
						case "AccountId":
							// When the runtime type differs, e.g. an Int64 passed for Type,
							// nothing is assigned, but the explicit notification after the check
							// is still raised.
							if (value == null || value is System.Guid)
								this.AccountId = (System.Guid?)value;
							// Raised in addition to any notification from the property setter, so
							// a listener can see the same name twice for one call.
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
						case "Active":
							if (value == null || value is System.Boolean)
								this.Active = (System.Boolean?)value;
							OnPropertyChanged("Active");
							break;
						case "MandatorId":
							if (value == null || value is System.Int32)
								this.MandatorId = (System.Int32?)value;
							OnPropertyChanged("MandatorId");
							break;
						case "HolderAddressType":
						    // Accepts a boxed Int32 or an AddressType; both unbox to the enum
						    // because a boxed int can be unboxed as an enum with int as its
						    // underlying type. Any other type, e.g. an Int64, sets Unstructured.
						    if (value != null && value is System.Int32)
						        this.HolderAddressType = (AddressType)value;
						    else
						        if (value != null && value is AddressType)
						            this.HolderAddressType = (AddressType)value;
						        else
						        this.HolderAddressType = AddressType.Unstructured;
						    OnPropertyChanged("HolderAddressType");
							break;
					}
				}
			}
			else
			{
				// A name that is not a mapped property may still be a column held by the entity,
				// and is then written through the base column store.
				if (base.ContainsColumn(name))
				{
					base.SetColumn(name, value);
				}
				else
				{
					// Throws a plain Exception naming the property when the name is neither a
					// mapped property nor a column.
					throw new Exception("SetProperty Error: '" + name + "' not found");
				}
			}
		}
		
		protected override IMetadata Meta
        {
            // SetProperty relies on this metadata to decide which names are known properties.
            get { return VWAccountMetadata.Meta(); }
        }
		
        #region Query Logic
		/// <summary>
		/// Points the query's load callback at this entity's OnQueryLoaded and lends it this
		/// entity's connection only when the query has none, so a connection already set on the
		/// query is kept.
		/// </summary>
		protected void InitQuery(VWAccountQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			
			if (!query.es2.HasConnection)
                query.es2.Connection = ((IEntity)this).Connection;
		}
        
        public VWAccountQuery Query
        {
            get
            {
                // Created and initialized on first access; later reads return the same instance
                // until Load replaces it.
                if (this.query == null)
                {
                    this.query = new VWAccountQuery();
					this.InitQuery(query);
                }

                return this.query;
            }
        }
		
		/// <summary>
		/// Replaces any cached query with the one given and initializes it before running it, so
		/// loaded rows reach this entity through OnQueryLoaded; the argument must not be null,
		/// since InitQuery reads its members at once. The bool returned is the result of the
		/// query's own Load.
		/// </summary>
		public bool Load(VWAccountQuery query)
        {
			this.query = query;
			this.InitQuery(this.query);
			// The field is already set here, so the Query getter returns the given query and
			// creates no new one.
			return this.Query.Load();
        }
		
   		/// <summary>
   		/// Skipped by data contract serialization, so a deserialized entity builds a new query on
   		/// its next access to Query.
   		/// </summary>
   		[IgnoreDataMember]
   		private VWAccountQuery query; 
        #endregion
	}
}
