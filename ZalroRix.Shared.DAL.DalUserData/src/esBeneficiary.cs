using System;
using System.Data;
using System.Data.SqlTypes;
using System.CodeDom.Compiler;
using System.Collections;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using ZalroRix.Shared.Core.StructuredAddress;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Encapsulates the 'Beneficiary' table
	/// </summary>

	[Serializable]
	[System.Runtime.Serialization.DataContract]
	public abstract class esBeneficiary : esEntity, IPaymentAddresses, IBeneficiaryAddress, IBankAddress
	{
		/// <summary>
		/// Sets both address types to Undetermined at construction, so a new entity does not read
		/// as Unknown, which is what the getters return for a null column. Both assignments go
		/// through the property setters, so they raise BenAddressType and BankAddressType
		/// notifications whenever SetSystemInt32 returns true.
		/// </summary>
		public esBeneficiary()
		{
            BenAddressType = AddressType.Undetermined;
			this.BankAddressType = AddressType.Undetermined;

		}	
	
		/// <summary>
		/// Chooses the load path from the access type configured on the entity's connection.
		/// DynamicSQL builds a query, and every other access type calls the stored procedure. The
		/// bool from the chosen loader is returned unchanged.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Guid beneficiaryID)
		{
			if (es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(beneficiaryID);
			else
				return LoadByPrimaryKeyStoredProcedure(beneficiaryID);
		}

		/// <summary>
		/// Works like the overload above, but the caller chooses the access type instead of the
		/// connection. For example, passing DynamicSQL builds a query even when the connection is
		/// set up for stored procedures.
		/// </summary>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid beneficiaryID)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(beneficiaryID);
			else
				return LoadByPrimaryKeyStoredProcedure(beneficiaryID);
		}

		/// <summary>
		/// Builds a new BeneficiaryQuery filtered on the key and passes it to Load, which stores it
		/// in the query field. After this call the Query property returns this filtered query
		/// instead of a fresh one. Code that reuses Query after a key load therefore starts with
		/// the key condition already in place.
		/// </summary>
		private bool LoadByPrimaryKeyDynamic(System.Guid beneficiaryID)
		{
			BeneficiaryQuery query = new BeneficiaryQuery();
			query.Where(query.BeneficiaryID == beneficiaryID);
			return Load(query);
		}

		/// <summary>
		/// Passes the key under the parameter name BeneficiaryID to the procedure that
		/// es.spLoadByPrimaryKey names, so the procedure must declare a parameter with that name.
		/// This path leaves the query field alone, so Query keeps whatever it held before.
		/// </summary>
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid beneficiaryID)
		{
			esParameters parms = new esParameters();
			parms.Add("BeneficiaryID",beneficiaryID);
			return base.Load(esQueryType.StoredProcedure, es.spLoadByPrimaryKey, parms);
		}
        #region Back Reference Types
        #endregion

        #region Parent Types
        /// <summary>
        /// Holds the cached parent Mandator for MandatorId. The MandatorId property setter sets
        /// this to null whenever it stores a changed id, so a parent cached for an earlier id is
        /// dropped.
        /// </summary>
        [CLSCompliant(false)]
        protected internal Mandator _UpToMandatorByMandatorId;

        #endregion

        #region Data Properties

	
		/// <summary>
		/// Maps to Beneficiary.BeneficiaryID
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.Nullable<System.Guid> BeneficiaryID
		{
			// All data properties follow this shape: the getter reads one column through the base
			// helper for the column's type and returns it as a nullable value or a string.
			get
			{
				return base.GetSystemGuid(BeneficiaryMetadata.ColumnNames.BeneficiaryID);
			}
			set
			{
				// The notification fires only when SetSystemGuid returns true. Every typed setter
				// below uses the same rule, and MandatorId also clears the cached parent.
				if(base.SetSystemGuid(BeneficiaryMetadata.ColumnNames.BeneficiaryID, value))
					OnPropertyChanged("BeneficiaryID");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.CategoryId
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.Nullable<System.Guid> CategoryId
		{
			get
			{
				// CategoryId is a nullable Guid. Through str(), empty text clears it, and the
				// getter shows a missing category as an empty string.
				return base.GetSystemGuid(BeneficiaryMetadata.ColumnNames.CategoryId);
			}
			set
			{
				if(base.SetSystemGuid(BeneficiaryMetadata.ColumnNames.CategoryId, value))
					OnPropertyChanged("CategoryId");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.PaymentType
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.Nullable<System.Int16> PaymentType
		{
			// PaymentType is a 16-bit column. A boxed int passed to SetProperty does not match it,
			// and text input maps empty to 0, not null.
			get
			{
				return base.GetSystemInt16(BeneficiaryMetadata.ColumnNames.PaymentType);
			}
			set
			{
				if(base.SetSystemInt16(BeneficiaryMetadata.ColumnNames.PaymentType, value))
					OnPropertyChanged("PaymentType");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BenAccount
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String BenAccount
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.BenAccount);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.BenAccount, value))
					OnPropertyChanged("BenAccount");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BenAddr1
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String BenAddr1
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.BenAddr1);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.BenAddr1, value))
					OnPropertyChanged("BenAddr1");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BenAddr2
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String BenAddr2
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.BenAddr2);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.BenAddr2, value))
					OnPropertyChanged("BenAddr2");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BenAddr3
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String BenAddr3
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.BenAddr3);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.BenAddr3, value))
					OnPropertyChanged("BenAddr3");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BenAddr4
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String BenAddr4
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.BenAddr4);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.BenAddr4, value))
					OnPropertyChanged("BenAddr4");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BankAccount
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String BankAccount
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.BankAccount);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.BankAccount, value))
					OnPropertyChanged("BankAccount");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BankBIC
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String BankBIC
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.BankBIC);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.BankBIC, value))
					OnPropertyChanged("BankBIC");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BankBC
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.Nullable<System.Int32> BankBC
		{
			get
			{
				// BankBC is stored as a nullable Int32. Through str(), empty text clears it
				// instead of writing 0.
				return base.GetSystemInt32(BeneficiaryMetadata.ColumnNames.BankBC);
			}
			set
			{
				if(base.SetSystemInt32(BeneficiaryMetadata.ColumnNames.BankBC, value))
					OnPropertyChanged("BankBC");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BankAddr1
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String BankAddr1
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.BankAddr1);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.BankAddr1, value))
					OnPropertyChanged("BankAddr1");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BankAddr2
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String BankAddr2
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.BankAddr2);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.BankAddr2, value))
					OnPropertyChanged("BankAddr2");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BankAddr3
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String BankAddr3
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.BankAddr3);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.BankAddr3, value))
					OnPropertyChanged("BankAddr3");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BankAddr4
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String BankAddr4
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.BankAddr4);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.BankAddr4, value))
					OnPropertyChanged("BankAddr4");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BankInstruction
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String BankInstruction
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.BankInstruction);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.BankInstruction, value))
					OnPropertyChanged("BankInstruction");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.Bookingtext
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String Bookingtext
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.Bookingtext);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.Bookingtext, value))
					OnPropertyChanged("Bookingtext");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.ComReference
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String ComReference
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.ComReference);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.ComReference, value))
					OnPropertyChanged("ComReference");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.Abroad
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.Nullable<System.Boolean> Abroad
		{
			get
			{
				// Abroad is a nullable bool. Through str(), null text becomes false, and other
				// text must parse as a boolean.
				return base.GetSystemBoolean(BeneficiaryMetadata.ColumnNames.Abroad);
			}
			set
			{
				if(base.SetSystemBoolean(BeneficiaryMetadata.ColumnNames.Abroad, value))
					OnPropertyChanged("Abroad");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.Currency
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String Currency
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.Currency);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.Currency, value))
					OnPropertyChanged("Currency");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.Country
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String Country
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.Country);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.Country, value))
					OnPropertyChanged("Country");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.Flag
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.Nullable<System.Int32> Flag
		{
			get
			{
				// Flag is a nullable Int32. The text view treats an empty string and null the same
				// way.
				return base.GetSystemInt32(BeneficiaryMetadata.ColumnNames.Flag);
			}
			set
			{
				if(base.SetSystemInt32(BeneficiaryMetadata.ColumnNames.Flag, value))
					OnPropertyChanged("Flag");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.LastDate
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.Nullable<System.DateTime> LastDate
		{
			get
			{
				// LastDate is a nullable DateTime. Its text form uses the current culture both
				// when it is read and when it is parsed.
				return base.GetSystemDateTime(BeneficiaryMetadata.ColumnNames.LastDate);
			}
			set
			{
				if(base.SetSystemDateTime(BeneficiaryMetadata.ColumnNames.LastDate, value))
					OnPropertyChanged("LastDate");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.FibuAccountNo
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String FibuAccountNo
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.FibuAccountNo);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.FibuAccountNo, value))
					OnPropertyChanged("FibuAccountNo");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.MandatorId
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.Nullable<System.Int32> MandatorId
		{
			get
			{
				return base.GetSystemInt32(BeneficiaryMetadata.ColumnNames.MandatorId);
			}
			set
			{
				// When the base stores a changed id, the cached Mandator is dropped and two
				// notifications fire: first UpToMandatorByMandatorId, then MandatorId. Listeners
				// bound to the parent therefore see it reset before they see the new id.
				if(base.SetSystemInt32(BeneficiaryMetadata.ColumnNames.MandatorId, value))
				{
					this._UpToMandatorByMandatorId = null;
					this.OnPropertyChanged("UpToMandatorByMandatorId");
					OnPropertyChanged("MandatorId");
				}
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BenAddressType
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual AddressType BenAddressType
		{
			get
			{
				// A null column reads as AddressType.Unknown. Otherwise the stored int is cast to
				// the enum with no range check, so a stored 99 comes back as (AddressType)99
				// rather than a named member. The column is read twice, once for the null test and
				// once for the cast.
				if(base.GetSystemInt32(BeneficiaryMetadata.ColumnNames.BenAddressType) != null)
					return (AddressType)base.GetSystemInt32(BeneficiaryMetadata.ColumnNames.BenAddressType);
                else
                    return AddressType.Unknown;
			}
			set
			{
				// Stores the enum's underlying int. Any AddressType value can be written,
				// including numbers with no named member.
				if(base.SetSystemInt32(BeneficiaryMetadata.ColumnNames.BenAddressType, (int)value))
					OnPropertyChanged("BenAddressType");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BankAddressType
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual AddressType BankAddressType
		{
			get
			{
				// Behaves like BenAddressType: a null column gives Unknown, and any stored int is
				// cast straight to the enum.
				if(base.GetSystemInt32(BeneficiaryMetadata.ColumnNames.BankAddressType) != null)
					return (AddressType)base.GetSystemInt32(BeneficiaryMetadata.ColumnNames.BankAddressType);
                else
                    return AddressType.Unknown;
			}
			set
			{
				// Writes the enum's underlying int into the BankAddressType column and notifies
				// only when SetSystemInt32 returns true.
				if(base.SetSystemInt32(BeneficiaryMetadata.ColumnNames.BankAddressType, (int)value))
					OnPropertyChanged("BankAddressType");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BenName
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String BenName
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.BenName);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.BenName, value))
					OnPropertyChanged("BenName");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BenStrtNm
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String BenStrtNm
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.BenStrtNm);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.BenStrtNm, value))
					OnPropertyChanged("BenStrtNm");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BenBldgNb
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String BenBldgNb
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.BenBldgNb);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.BenBldgNb, value))
					OnPropertyChanged("BenBldgNb");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BenPstCd
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String BenPstCd
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.BenPstCd);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.BenPstCd, value))
					OnPropertyChanged("BenPstCd");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BenTwnNm
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String BenTwnNm
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.BenTwnNm);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.BenTwnNm, value))
					OnPropertyChanged("BenTwnNm");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BenAdrLine1
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String BenAdrLine1
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.BenAdrLine1);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.BenAdrLine1, value))
					OnPropertyChanged("BenAdrLine1");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BenAdrLine2
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String BenAdrLine2
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.BenAdrLine2);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.BenAdrLine2, value))
					OnPropertyChanged("BenAdrLine2");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BenCtry
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String BenCtry
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.BenCtry);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.BenCtry, value))
					OnPropertyChanged("BenCtry");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BankName
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String BankName
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.BankName);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.BankName, value))
					OnPropertyChanged("BankName");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BankStrtNm
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String BankStrtNm
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.BankStrtNm);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.BankStrtNm, value))
					OnPropertyChanged("BankStrtNm");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BankBldgNb
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String BankBldgNb
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.BankBldgNb);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.BankBldgNb, value))
					OnPropertyChanged("BankBldgNb");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BankPstCd
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String BankPstCd
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.BankPstCd);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.BankPstCd, value))
					OnPropertyChanged("BankPstCd");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BankTwnNm
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String BankTwnNm
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.BankTwnNm);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.BankTwnNm, value))
					OnPropertyChanged("BankTwnNm");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BankAdrLine1
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String BankAdrLine1
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.BankAdrLine1);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.BankAdrLine1, value))
					OnPropertyChanged("BankAdrLine1");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BankAdrLine2
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String BankAdrLine2
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.BankAdrLine2);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.BankAdrLine2, value))
					OnPropertyChanged("BankAdrLine2");
			}
		}		
		
		/// <summary>
		/// Maps to Beneficiary.BankCtry
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]	
		public virtual System.String BankCtry
		{
			get
			{
				return base.GetSystemString(BeneficiaryMetadata.ColumnNames.BankCtry);
			}
			set
			{
				if(base.SetSystemString(BeneficiaryMetadata.ColumnNames.BankCtry, value))
					OnPropertyChanged("BankCtry");
			}
		}		
		
		#endregion

        #region .str() Properties

		/// <summary>
		/// Applies each dictionary entry through SetProperty in the dictionary's enumeration order.
		/// A key that is not a string throws InvalidCastException in the foreach. An unknown name
		/// stops the loop with SetProperty's exception, and the entries applied before it stay set.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		/// <summary>
		/// Looks the name up in the metadata by property name first. Known properties are set
		/// through the typed or str() setters, so their conversions and notifications apply. A name
		/// that only exists as a column is written raw, and any other name throws.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				// Null always takes the text path, so null is converted by the str() setters: for
				// PaymentType it becomes 0, for Abroad false, and for MandatorId 0, while for
				// BeneficiaryID it clears the column.
				if(value == null || value is System.String)
				{
					// Use the strongly typed property
					switch (name)
					{
						// Text goes through the matching esStrings setter. For example, "5" for
						// BankBC becomes 5 and "" clears it, while "" for PaymentType becomes 0.
						// Text that does not parse makes the Convert or Guid call throw, and
						// nothing is assigned.
						case "BeneficiaryID": this.str().BeneficiaryID = (string)value; break;
						case "CategoryId": this.str().CategoryId = (string)value; break;
						case "PaymentType": this.str().PaymentType = (string)value; break;
						case "BenAccount": this.str().BenAccount = (string)value; break;
						case "BenAddr1": this.str().BenAddr1 = (string)value; break;
						case "BenAddr2": this.str().BenAddr2 = (string)value; break;
						case "BenAddr3": this.str().BenAddr3 = (string)value; break;
						case "BenAddr4": this.str().BenAddr4 = (string)value; break;
						case "BankAccount": this.str().BankAccount = (string)value; break;
						case "BankBIC": this.str().BankBIC = (string)value; break;
						case "BankBC": this.str().BankBC = (string)value; break;
						case "BankAddr1": this.str().BankAddr1 = (string)value; break;
						case "BankAddr2": this.str().BankAddr2 = (string)value; break;
						case "BankAddr3": this.str().BankAddr3 = (string)value; break;
						case "BankAddr4": this.str().BankAddr4 = (string)value; break;
						case "BankInstruction": this.str().BankInstruction = (string)value; break;
						case "Bookingtext": this.str().Bookingtext = (string)value; break;
						case "ComReference": this.str().ComReference = (string)value; break;
						case "Abroad": this.str().Abroad = (string)value; break;
						case "Currency": this.str().Currency = (string)value; break;
						case "Country": this.str().Country = (string)value; break;
						case "Flag": this.str().Flag = (string)value; break;
						case "LastDate": this.str().LastDate = (string)value; break;
						case "FibuAccountNo": this.str().FibuAccountNo = (string)value; break;
						case "MandatorId": this.str().MandatorId = (string)value; break;
						case "BenAddressType": this.str().BenAddressType = (string)value; break;
						case "BankAddressType": this.str().BankAddressType = (string)value; break;
						case "BenName": this.str().BenName = (string)value; break;
						case "BenStrtNm": this.str().BenStrtNm = (string)value; break;
						case "BenBldgNb": this.str().BenBldgNb = (string)value; break;
						case "BenPstCd": this.str().BenPstCd = (string)value; break;
						case "BenTwnNm": this.str().BenTwnNm = (string)value; break;
						case "BenAdrLine1": this.str().BenAdrLine1 = (string)value; break;
						case "BenAdrLine2": this.str().BenAdrLine2 = (string)value; break;
						case "BenCtry": this.str().BenCtry = (string)value; break;
						case "BankName": this.str().BankName = (string)value; break;
						case "BankStrtNm": this.str().BankStrtNm = (string)value; break;
						case "BankBldgNb": this.str().BankBldgNb = (string)value; break;
						case "BankPstCd": this.str().BankPstCd = (string)value; break;
						case "BankTwnNm": this.str().BankTwnNm = (string)value; break;
						case "BankAdrLine1": this.str().BankAdrLine1 = (string)value; break;
						case "BankAdrLine2": this.str().BankAdrLine2 = (string)value; break;
						case "BankCtry": this.str().BankCtry = (string)value; break;
					}
				}
				else
				{
					// A non-string value is matched by its runtime type. Only the columns listed
					// here have a case. A value of the wrong type, such as a boxed long for Flag,
					// is not assigned, but the notification for that name is still raised.
					switch (name)
					{
						case "BeneficiaryID":
							// OnPropertyChanged is raised after the assignment, in addition to any
							// notification that the property setter itself raised.
							if (value == null || value is System.Guid)
								this.BeneficiaryID = (System.Nullable<System.Guid>)value;
							OnPropertyChanged("BeneficiaryID");
							break;

						case "CategoryId":
							if (value == null || value is System.Guid)
								this.CategoryId = (System.Nullable<System.Guid>)value;
							OnPropertyChanged("CategoryId");
							break;

						// Only a boxed Int16 is accepted. A boxed int such as 3 is not an Int16,
						// so PaymentType keeps its old value.
						case "PaymentType":
							if (value == null || value is System.Int16)
								this.PaymentType = (System.Nullable<System.Int16>)value;
							OnPropertyChanged("PaymentType");
							break;

						// BankBC accepts only a boxed Int32. Other numeric types leave it
						// unchanged but still raise the notification.
						case "BankBC":
							if (value == null || value is System.Int32)
								this.BankBC = (System.Nullable<System.Int32>)value;
							OnPropertyChanged("BankBC");
							break;

						// Only a boxed bool is assigned. A number such as 1 is not converted to
						// true.
						case "Abroad":
							if (value == null || value is System.Boolean)
								this.Abroad = (System.Nullable<System.Boolean>)value;
							OnPropertyChanged("Abroad");
							break;

						case "Flag":
							if (value == null || value is System.Int32)
								this.Flag = (System.Nullable<System.Int32>)value;
							OnPropertyChanged("Flag");
							break;

						// Only a boxed DateTime is assigned. Other date-like types leave LastDate
						// unchanged.
						case "LastDate":
							if (value == null || value is System.DateTime)
								this.LastDate = (System.Nullable<System.DateTime>)value;
							OnPropertyChanged("LastDate");
							break;

						// A boxed Int32 goes through the MandatorId setter, so a changed id also
						// drops the cached Mandator.
						case "MandatorId":
							if (value == null || value is System.Int32)
								this.MandatorId = (System.Nullable<System.Int32>)value;
							OnPropertyChanged("MandatorId");
							break;

						// Accepts a boxed int or the enum itself. Unlike the other cases, any
						// other type, such as a short or a long, writes Undetermined instead of
						// leaving the value unchanged.
						case "BenAddressType":
							if (value is System.Int32)
								this.BenAddressType = (AddressType)(int)value;
							else if (value is AddressType)
								this.BenAddressType = (AddressType)value;
							else
								this.BenAddressType = AddressType.Undetermined;
							OnPropertyChanged("BenAddressType");
							break;

						// Follows the same rules as BenAddressType: int or AddressType is used as
						// given, and any other type becomes Undetermined.
						case "BankAddressType":
							if (value is System.Int32)
								this.BankAddressType = (AddressType)(int)value;
							else if (value is AddressType)
								this.BankAddressType = (AddressType)value;
							else
								this.BankAddressType = AddressType.Undetermined;
							OnPropertyChanged("BankAddressType");
							break;

						// Text columns such as BenName or Currency have no case here, so a
						// non-string value for them changes nothing and raises no notification.
						default:
							break;
					}
				}
			}
			else if (this.ContainsColumn(name))
			{
				// The name has no metadata entry but is present in the entity's column set. The
				// value is written as given, with no type check, conversion or notification from
				// this class.
				this.SetColumn(name, value);
			}
			else
			{
				// The name is neither a mapped property nor a column. The message carries the
				// name, for example "SetProperty Error: 'Foo' not found".
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}

        #endregion

        #region String Properties



        /// <summary>
        /// Creates the text view on first use and keeps it in esstrings. The view holds a reference
        /// to this entity and reads and writes through its properties on each access, so it always
        /// reflects the current values.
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
        /// Gives a text view of the entity: most getters turn null into an empty string, and the
        /// setters parse text back into typed values. Parsing uses Convert and the Guid constructor
        /// with the current culture, so malformed text throws FormatException and out-of-range
        /// numbers throw OverflowException. Currency's getter is the only getter that returns null
        /// for a null column.
        /// </summary>
        public sealed class esStrings
        {
            public esStrings(esBeneficiary entity)
            {
                // Binds the view to a single entity. str() creates exactly one view per entity and
                // reuses it.
                this.entity = entity;
            }
            public System.String BeneficiaryID
            {
                get
                {
                    System.Nullable<System.Guid> data = entity.BeneficiaryID;
                    // Convert.ToString gives an empty string for a null Nullable<Guid>, and for a
                    // Guid it gives the default hyphenated text form.
                    return Convert.ToString(data);
                }
                set
                {
                    // Null or empty text clears the key. Other text must be a Guid in a format the
                    // Guid constructor accepts, or it throws FormatException.
                    entity.BeneficiaryID = string.IsNullOrEmpty(value) ? (System.Nullable<System.Guid>)null : new System.Nullable<System.Guid>(new System.Guid(value));
                }
            }

            public System.String CategoryId
            {
                get
                {
                    System.Nullable<System.Guid> data = entity.CategoryId;
                    // An empty string stands for no category, and the setter clears the value for
                    // it.
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    // Null or empty text clears the category; other text must be a Guid, or the
                    // Guid constructor throws FormatException.
                    entity.CategoryId = string.IsNullOrEmpty(value) ? null : new System.Nullable<System.Guid>(new System.Guid(value));
                }
            }

            public System.String PaymentType
            {
                get
                {
                    System.Nullable<System.Int16> data = entity.PaymentType;
                    // A null value reads as an empty string, and a value such as 2 reads as "2".
                    return Convert.ToString(data);
                }
                set
                {
                    // Null or empty text becomes 0, not null, so a PaymentType cleared through
                    // text reads back as "0". Other text goes through Convert.ToInt16, so "40000"
                    // throws OverflowException because it exceeds the Int16 range.
                    entity.PaymentType = string.IsNullOrEmpty(value) ? new System.Nullable<System.Int16>((short)0) : new System.Nullable<System.Int16>(Convert.ToInt16(value));
                }
            }

            public System.String BenAccount
            {
                get
                {
                    System.String data = entity.BenAccount;
                    // The text getters return "" for null, and the setters store the text as
                    // given. Reading a null BenAccount and writing it back therefore stores an
                    // empty string instead of null. The same holds for every plain text property
                    // below except Currency.
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    // The value is passed on with no trimming, length check or conversion.
                    entity.BenAccount = value;
                }
            }

            public System.String BenAddr1
            {
                get
                {
                    System.String data = entity.BenAddr1;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.BenAddr1 = value;
                }
            }

            public System.String BenAddr2
            {
                get
                {
                    System.String data = entity.BenAddr2;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.BenAddr2 = value;
                }
            }

            public System.String BenAddr3
            {
                get
                {
                    System.String data = entity.BenAddr3;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.BenAddr3 = value;
                }
            }

            public System.String BenAddr4
            {
                get
                {
                    System.String data = entity.BenAddr4;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.BenAddr4 = value;
                }
            }

            public System.String BankAccount
            {
                get
                {
                    System.String data = entity.BankAccount;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.BankAccount = value;
                }
            }

            public System.String BankBIC
            {
                get
                {
                    System.String data = entity.BankBIC;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.BankBIC = value;
                }
            }

            public System.String BankBC
            {
                get
                {
                    System.Nullable<System.Int32> data = entity.BankBC;
                    // A null BankBC reads as "", and a value such as 12 reads as "12".
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    // Unlike PaymentType, empty text clears BankBC to null. "12" becomes 12
                    // through Convert.ToInt32, and text that is not a number throws
                    // FormatException.
                    entity.BankBC = string.IsNullOrEmpty(value) ? null : new System.Nullable<System.Int32>(Convert.ToInt32(value));
                }
            }

            public System.String BankAddr1
            {
                get
                {
                    System.String data = entity.BankAddr1;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.BankAddr1 = value;
                }
            }

            public System.String BankAddr2
            {
                get
                {
                    System.String data = entity.BankAddr2;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.BankAddr2 = value;
                }
            }

            public System.String BankAddr3
            {
                get
                {
                    System.String data = entity.BankAddr3;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.BankAddr3 = value;
                }
            }

            public System.String BankAddr4
            {
                get
                {
                    System.String data = entity.BankAddr4;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.BankAddr4 = value;
                }
            }

            public System.String BankInstruction
            {
                get
                {
                    System.String data = entity.BankInstruction;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.BankInstruction = value;
                }
            }

            public System.String Bookingtext
            {
                get
                {
                    System.String data = entity.Bookingtext;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.Bookingtext = value;
                }
            }

            public System.String ComReference
            {
                get
                {
                    System.String data = entity.ComReference;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.ComReference = value;
                }
            }

            public System.String Abroad
            {
                get
                {
                    System.Nullable<System.Boolean> data = entity.Abroad;
                    // Bool values read as "True" or "False", and null reads as an empty string.
                    return Convert.ToString(data);
                }
                set
                {
                    // Only null maps to false. Other text reaches Convert.ToBoolean, which accepts
                    // "true" and "false" in any case. Empty text and "1" both throw
                    // FormatException.
                    entity.Abroad = value == null ? new System.Nullable<System.Boolean>(false) : new System.Nullable<System.Boolean>(Convert.ToBoolean(value));
                }
            }

            public System.String Currency
            {
                get
                {
                    System.String data = entity.Currency;
                    // Returns null for a null column, unlike the other text getters, which return
                    // "".
                    return data == null ? null : Convert.ToString(data);
                }
                set
                {
                    entity.Currency = value;
                }
            }

            public System.String Country
            {
                get
                {
                    System.String data = entity.Country;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.Country = value;
                }
            }

            public System.String Flag
            {
                get
                {
                    System.Nullable<System.Int32> data = entity.Flag;
                    // A null flag is shown as an empty string, and the setter clears the flag for
                    // an empty string.
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    // Null or empty text clears the flag. Other text must parse as an int.
                    entity.Flag = string.IsNullOrEmpty(value) ? null : new System.Nullable<System.Int32>(Convert.ToInt32(value));
                }
            }

            public System.String LastDate
            {
                get
                {
                    System.Nullable<System.DateTime> data = entity.LastDate;
                    // Formats the date with the current culture, which is the same culture the
                    // setter parses with.
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    // Null clears the date. Any other text is parsed by Convert.ToDateTime, so
                    // empty text throws FormatException instead of clearing the date.
                    entity.LastDate = value == null ? null : new System.Nullable<System.DateTime>(Convert.ToDateTime(value));
                }
            }

            public System.String FibuAccountNo
            {
                get
                {
                    System.String data = entity.FibuAccountNo;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.FibuAccountNo = value;
                }
            }

            public System.String MandatorId
            {
                get
                {
                    System.Nullable<System.Int32> data = entity.MandatorId;
                    // A null id reads as an empty string, and 7 reads as "7".
                    return Convert.ToString(data);
                }
                set
                {
                    // Text is parsed by Convert.ToInt32, and empty text throws FormatException.
                    // "7" becomes 7, and if that changes the id, the entity setter also drops the
                    // cached Mandator.
                    entity.MandatorId = new System.Nullable<System.Int32>(Convert.ToInt32(value));
                }
            }

            public System.String BenAddressType
            {
                get
                {
                    // Writes the enum's underlying number, never the member name; for example, a
                    // stored 3 reads as "3". A null column reads as the number of
                    // AddressType.Unknown, because the entity getter returns Unknown for it.
                    return Convert.ToString((int)entity.BenAddressType);
                }
                set
                {
                    // Parses only a number. A member name such as "Unknown" throws
                    // FormatException, and null text gives the AddressType whose underlying value
                    // is 0.
                    entity.BenAddressType = (AddressType)Convert.ToInt32(value);
                }
            }

            public System.String BankAddressType
            {
                get
                {
                    // Reads as a number in the same way as BenAddressType, with a null column
                    // shown as Unknown's number.
                    return Convert.ToString((int)entity.BankAddressType);
                }
                set
                {
                    // Numeric text only; a member name throws FormatException, and null gives the
                    // value 0 cast to AddressType.
                    entity.BankAddressType = (AddressType)Convert.ToInt32(value);
                }
            }

            public System.String BenName
            {
                get
                {
                    System.String data = entity.BenName;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.BenName = value;
                }
            }

            public System.String BenStrtNm
            {
                get
                {
                    System.String data = entity.BenStrtNm;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.BenStrtNm = value;
                }
            }

            public System.String BenBldgNb
            {
                get
                {
                    System.String data = entity.BenBldgNb;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.BenBldgNb = value;
                }
            }

            public System.String BenPstCd
            {
                get
                {
                    System.String data = entity.BenPstCd;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.BenPstCd = value;
                }
            }

            public System.String BenTwnNm
            {
                get
                {
                    System.String data = entity.BenTwnNm;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.BenTwnNm = value;
                }
            }

            public System.String BenAdrLine1
            {
                get
                {
                    System.String data = entity.BenAdrLine1;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.BenAdrLine1 = value;
                }
            }

            public System.String BenAdrLine2
            {
                get
                {
                    System.String data = entity.BenAdrLine2;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.BenAdrLine2 = value;
                }
            }

            public System.String BenCtry
            {
                get
                {
                    System.String data = entity.BenCtry;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.BenCtry = value;
                }
            }

            public System.String BankName
            {
                get
                {
                    System.String data = entity.BankName;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.BankName = value;
                }
            }

            public System.String BankStrtNm
            {
                get
                {
                    System.String data = entity.BankStrtNm;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.BankStrtNm = value;
                }
            }

            public System.String BankBldgNb
            {
                get
                {
                    System.String data = entity.BankBldgNb;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.BankBldgNb = value;
                }
            }

            public System.String BankPstCd
            {
                get
                {
                    System.String data = entity.BankPstCd;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.BankPstCd = value;
                }
            }

            public System.String BankTwnNm
            {
                get
                {
                    System.String data = entity.BankTwnNm;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.BankTwnNm = value;
                }
            }

            public System.String BankAdrLine1
            {
                get
                {
                    System.String data = entity.BankAdrLine1;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.BankAdrLine1 = value;
                }
            }

            public System.String BankAdrLine2
            {
                get
                {
                    System.String data = entity.BankAdrLine2;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.BankAdrLine2 = value;
                }
            }

            public System.String BankCtry
            {
                get
                {
                    System.String data = entity.BankCtry;
                    return data == null ? String.Empty : Convert.ToString(data);
                }
                set
                {
                    entity.BankCtry = value;
                }
            }
            /// <summary>
            /// The entity that this view reads and writes. It is set once, by the constructor.
            /// </summary>
            private esBeneficiary entity;
        }
        #endregion

        #region Query Logic

        /// <summary>
        /// Filled lazily by str(). NonSerialized keeps it out of binary serialization, and str()
        /// rebuilds it when it is null after deserialization.
        /// </summary>
        [NonSerialized]
        private esStrings esstrings;
        /// <summary>
        /// Holds the query behind the Query property, which Load can replace. IgnoreDataMember
        /// keeps it out of data contract serialization, so a deserialized entity builds a new query
        /// the next time Query is used.
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        private BeneficiaryQuery query;

        protected override IMetadata Meta
        {
            // Supplies the Beneficiary column metadata that SetProperty searches by property name.
            get { return BeneficiaryMetadata.Meta(); }
        }


		/// <summary>
		/// Creates and initializes a query on first access and afterwards returns the same
		/// instance, including one stored by Load. Conditions added to it stay on that instance for
		/// later uses.
		/// </summary>
		public BeneficiaryQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new BeneficiaryQuery();
					this.InitQuery(this.query);
				}

				return this.query;
			}
		}
 

		/// <summary>
		/// Used internally by the entity's hierarchical properties.
		/// </summary>
		public bool Load(BeneficiaryQuery query)
		{
            // Replaces any cached query, so Query returns this one from now on.
            this.query = query;

			// Sets up the load delegate and the connection before loading. A null query fails here
			// with NullReferenceException.
			this.InitQuery(this.query);
            // Query now returns the stored query as it is, because the field is no longer null and
            // the lazy setup in Query is skipped.
            return this.Query.Load();
		}

		protected void InitQuery(BeneficiaryQuery query)
		{
			// Points the query's load delegate at this entity's OnQueryLoaded. InitQuery runs on
			// every Load, so the delegate always names the entity that is doing the load.
			query.OnLoadDelegate = this.OnQueryLoaded;

			// The entity's connection is assigned only to a query that has no connection of its
			// own, so a query that already has one keeps it.
			if (!query.es2.HasConnection)
				query.es2.Connection = this.Connection;
		}

        #endregion
    }
}
