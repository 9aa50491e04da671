/*
 * Maps one payment row onto an entity: typed properties read and write named columns through the
 * EntitySpaces base class, string-based setters turn loose input into those types, and query
 * helpers load a row by its key. LoadByPrimaryKey picks dynamic SQL or a stored procedure. The
 * dynamic path builds a PaymentQuery, wires it through InitQuery so its results land in this
 * entity, and runs it. SetProperty sends text or null through the nested esStrings converters and
 * other boxed values through the typed setters. Changing any of the four foreign keys drops its
 * cached related entity, and both the str() wrapper and the query are created lazily, one per
 * instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using ZalroRix.Shared.Core.StructuredAddress;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{
	#region Base Class esPayment

	/// <summary>
	/// Abstract, so it is only instantiated through a derived type. It is marked for both binary
	/// and data-contract serialization; the members below opt out of one or the other individually.
	/// </summary>
	[Serializable]
	[DataContract]
	public abstract class esPayment : EntitySpaces.Core.esEntity, ZalroRix.Shared.Core.StructuredAddress.IPaymentAddresses, ZalroRix.Shared.Core.StructuredAddress.IBeneficiaryAddress, ZalroRix.Shared.Core.StructuredAddress.IBankAddress
	{
		/// <summary>
		/// Both address kinds start at default(AddressType), the enum's zero value, and are written
		/// through the setters. A new entity therefore holds 0 in these two columns rather than
		/// null, and the getters return the member for 0 instead of using their null fallback to
		/// AddressType.Undefined.
		/// </summary>
		public esPayment()
		{
			this.BenAddressType = default(AddressType);
			this.BankAddressType = default(AddressType);
		}

		#region LoadByPrimaryKey

		public virtual bool LoadByPrimaryKey(System.Guid paymentId)
		{
			// The es accessor is read through the IEntity interface. Only DynamicSQL takes the
			// query path; every other access type falls to the stored procedure.
			if (((IEntity)this).es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(paymentId);
			else
				return LoadByPrimaryKeyStoredProcedure(paymentId);
		}

		/// <summary>
		/// Same dispatch, but the caller's sqlAccessType decides the path for this call only. The
		/// connection's own setting is not touched.
		/// </summary>
		public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.Guid paymentId)
		{
			if (sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(paymentId);
			else
				return LoadByPrimaryKeyStoredProcedure(paymentId);
		}

		/// <summary>
		/// Builds a fresh PaymentQuery filtered on PaymentId and hands it to Load. Load keeps it as
		/// this entity's query, so a later Query access returns this filtered query rather than a
		/// new one.
		/// </summary>
		private bool LoadByPrimaryKeyDynamic(System.Guid paymentId)
		{
			PaymentQuery query = new PaymentQuery();
			query.Where(query.PaymentId == paymentId);
			return this.Load(query);
		}

		/// <summary>
		/// Passes the key as a parameter named PaymentId to the procedure name the entity reports
		/// as spLoadByPrimaryKey. The result is the bool that the base Load returns.
		/// </summary>
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid paymentId)
		{
			esParameters parms = new esParameters();
			parms.Add("PaymentId", paymentId);

			return base.Load(esQueryType.StoredProcedure, ((IEntity)this).es.spLoadByPrimaryKey, parms);;
		}
		#endregion


		#region Properties

        /// <summary>
        /// Primary key, stored under the column name "PaymentId". The setter raises PropertyChanged
        /// only when SetSystemGuid reports a change, so assigning the current value again is
        /// silent. EmitDefaultValue = false leaves a null key out of data-contract output.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public virtual System.Guid? PaymentId
		{
			get
			{
				return base.GetSystemGuid("PaymentId");
			}
			
			set
			{
				if(base.SetSystemGuid("PaymentId", value))
					this.OnPropertyChanged("PaymentId");
			}
		}
		
        /// <summary>
        /// Foreign key. When the stored value changes, the cached Account in
        /// _UpToAccountByAccountId is dropped, and change events fire for both the navigation name
        /// and the key. Bound views then re-read the related account instead of keeping the one for
        /// the old key.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public virtual System.Guid? AccountId
		{
			get
			{
				return base.GetSystemGuid("AccountId");
			}
			
			set
			{
				if(base.SetSystemGuid("AccountId", value))
				{
					this._UpToAccountByAccountId = null;
					this.OnPropertyChanged("UpToAccountByAccountId");
					this.OnPropertyChanged("AccountId");
				}
			}
		}
		
        /// <summary>
        /// Foreign key with the same rules as AccountId: a real change clears
        /// _UpToCategoryByCategoryId and raises two change events, while an unchanged assignment
        /// does neither.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public virtual System.Guid? CategoryId
		{
			get
			{
				return base.GetSystemGuid("CategoryId");
			}
			
			set
			{
				if(base.SetSystemGuid("CategoryId", value))
				{
					this._UpToCategoryByCategoryId = null;
					this.OnPropertyChanged("UpToCategoryByCategoryId");
					this.OnPropertyChanged("CategoryId");
				}
			}
		}
		
        /// <summary>
        /// Foreign key to a payment list. A change clears _UpToPaymentListByPaymentListId before
        /// notifying, so the next reader of the related list sees the new key.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public virtual System.Guid? PaymentListId
		{
			get
			{
				return base.GetSystemGuid("PaymentListId");
			}
			
			set
			{
				if(base.SetSystemGuid("PaymentListId", value))
				{
					this._UpToPaymentListByPaymentListId = null;
					this.OnPropertyChanged("UpToPaymentListByPaymentListId");
					this.OnPropertyChanged("PaymentListId");
				}
			}
		}
		
        /// <summary>
        /// Stored as a 16-bit integer. The text form in esStrings parses with Convert.ToInt16, so
        /// values outside -32768 to 32767 throw OverflowException there.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public virtual System.Int16? PaymentType
		{
			get
			{
				return base.GetSystemInt16("PaymentType");
			}
			
			set
			{
				if(base.SetSystemInt16("PaymentType", value))
					this.OnPropertyChanged("PaymentType");
			}
		}
		
        /// <summary>
        /// Nullable date. Its text form is parsed and rendered with the current culture by
        /// esStrings, so the same text can mean different dates under different cultures.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public virtual System.DateTime? DueDate
		{
			get
			{
				return base.GetSystemDateTime("DueDate");
			}
			
			set
			{
				if(base.SetSystemDateTime("DueDate", value))
					this.OnPropertyChanged("DueDate");
			}
		}
		
        /// <summary>
        /// Nullable timestamp read and written like DueDate. Its text getter in esStrings returns
        /// empty text for null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public virtual System.DateTime? Archived
		{
			get
			{
				return base.GetSystemDateTime("Archived");
			}
			
			set
			{
				if(base.SetSystemDateTime("Archived", value))
					this.OnPropertyChanged("Archived");
			}
		}
		
        /// <summary>
        /// Kept as decimal, so a value such as 0.10 is exact rather than a binary approximation.
        /// Null means the column holds no amount.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public virtual System.Decimal? Amount
		{
			get
			{
				return base.GetSystemDecimal("Amount");
			}
			
			set
			{
				if(base.SetSystemDecimal("Amount", value))
					this.OnPropertyChanged("Amount");
			}
		}
		
        /// <summary>
        /// String columns need no Nullable wrapper. Null means no value, and EmitDefaultValue =
        /// false drops it from data-contract output.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String BenAccount
		{
			get
			{
				return base.GetSystemString("BenAccount");
			}
			
			set
			{
				if(base.SetSystemString("BenAccount", value))
					this.OnPropertyChanged("BenAccount");
			}
		}
		
        /// <summary>
        /// One of four free-form beneficiary lines, BenAddr1 to BenAddr4. They are stored
        /// independently of the structured Ben* fields further down, and nothing here keeps the two
        /// sets in step.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String BenAddr1
		{
			get
			{
				return base.GetSystemString("BenAddr1");
			}
			
			set
			{
				if(base.SetSystemString("BenAddr1", value))
					this.OnPropertyChanged("BenAddr1");
			}
		}
		
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String BenAddr2
		{
			get
			{
				return base.GetSystemString("BenAddr2");
			}
			
			set
			{
				if(base.SetSystemString("BenAddr2", value))
					this.OnPropertyChanged("BenAddr2");
			}
		}
		
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String BenAddr3
		{
			get
			{
				return base.GetSystemString("BenAddr3");
			}
			
			set
			{
				if(base.SetSystemString("BenAddr3", value))
					this.OnPropertyChanged("BenAddr3");
			}
		}
		
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String BenAddr4
		{
			get
			{
				return base.GetSystemString("BenAddr4");
			}
			
			set
			{
				if(base.SetSystemString("BenAddr4", value))
					this.OnPropertyChanged("BenAddr4");
			}
		}
		
        /// <summary>
        /// Plain text column. The setter notifies only when SetSystemString reports that the stored
        /// text differs.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String BankAccount
		{
			get
			{
				return base.GetSystemString("BankAccount");
			}
			
			set
			{
				if(base.SetSystemString("BankAccount", value))
					this.OnPropertyChanged("BankAccount");
			}
		}
		
        /// <summary>
        /// Stored exactly as given; no format or length check happens in this class.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String BankBIC
		{
			get
			{
				return base.GetSystemString("BankBIC");
			}
			
			set
			{
				if(base.SetSystemString("BankBIC", value))
					this.OnPropertyChanged("BankBIC");
			}
		}
		
        /// <summary>
        /// Nullable integer. The text setter in esStrings treats both null and empty text as no
        /// value.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? BankBC
		{
			get
			{
				return base.GetSystemInt32("BankBC");
			}
			
			set
			{
				if(base.SetSystemInt32("BankBC", value))
					this.OnPropertyChanged("BankBC");
			}
		}
		
        /// <summary>
        /// First of four free-form bank lines, BankAddr1 to BankAddr4. Like the beneficiary lines,
        /// they are not synchronized with the structured Bank* fields.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String BankAddr1
		{
			get
			{
				return base.GetSystemString("BankAddr1");
			}
			
			set
			{
				if(base.SetSystemString("BankAddr1", value))
					this.OnPropertyChanged("BankAddr1");
			}
		}
		
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String BankAddr2
		{
			get
			{
				return base.GetSystemString("BankAddr2");
			}
			
			set
			{
				if(base.SetSystemString("BankAddr2", value))
					this.OnPropertyChanged("BankAddr2");
			}
		}
		
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String BankAddr3
		{
			get
			{
				return base.GetSystemString("BankAddr3");
			}
			
			set
			{
				if(base.SetSystemString("BankAddr3", value))
					this.OnPropertyChanged("BankAddr3");
			}
		}
		
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String BankAddr4
		{
			get
			{
				return base.GetSystemString("BankAddr4");
			}
			
			set
			{
				if(base.SetSystemString("BankAddr4", value))
					this.OnPropertyChanged("BankAddr4");
			}
		}
		
        /// <summary>
        /// Free text stored as given. A null value is omitted from data-contract output.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String BankInstruction
		{
			get
			{
				return base.GetSystemString("BankInstruction");
			}
			
			set
			{
				if(base.SetSystemString("BankInstruction", value))
					this.OnPropertyChanged("BankInstruction");
			}
		}
		
        /// <summary>
        /// The column name string in each accessor must match the metadata entry for that property,
        /// because SetProperty finds properties through the metadata by this name.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String Bookingtext
		{
			get
			{
				return base.GetSystemString("Bookingtext");
			}
			
			set
			{
				if(base.SetSystemString("Bookingtext", value))
					this.OnPropertyChanged("Bookingtext");
			}
		}
		
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String ComReference
		{
			get
			{
				return base.GetSystemString("ComReference");
			}
			
			set
			{
				if(base.SetSystemString("ComReference", value))
					this.OnPropertyChanged("ComReference");
			}
		}
		
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String Message
		{
			get
			{
				return base.GetSystemString("Message");
			}
			
			set
			{
				if(base.SetSystemString("Message", value))
					this.OnPropertyChanged("Message");
			}
		}
		
        /// <summary>
        /// Nullable bool with three states: true, false, and null for unknown. Only the typed
        /// setter can restore null; the text setter turns null into false.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public virtual System.Boolean? Abroad
		{
			get
			{
				return base.GetSystemBoolean("Abroad");
			}
			
			set
			{
				if(base.SetSystemBoolean("Abroad", value))
					this.OnPropertyChanged("Abroad");
			}
		}
		
        /// <summary>
        /// Its text getter in esStrings passes null through instead of turning it into empty text.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String Currency
		{
			get
			{
				return base.GetSystemString("Currency");
			}
			
			set
			{
				if(base.SetSystemString("Currency", value))
					this.OnPropertyChanged("Currency");
			}
		}
		
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String Country
		{
			get
			{
				return base.GetSystemString("Country");
			}
			
			set
			{
				if(base.SetSystemString("Country", value))
					this.OnPropertyChanged("Country");
			}
		}
		
        /// <summary>
        /// Nullable integer. Its text form treats empty text as null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? Flag
		{
			get
			{
				return base.GetSystemInt32("Flag");
			}
			
			set
			{
				if(base.SetSystemInt32("Flag", value))
					this.OnPropertyChanged("Flag");
			}
		}
		
        /// <summary>
        /// First of two parallel integer columns, VisumUser1 and VisumUser2. Each has its own
        /// column and notification.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? VisumUser1
		{
			get
			{
				return base.GetSystemInt32("VisumUser1");
			}
			
			set
			{
				if(base.SetSystemInt32("VisumUser1", value))
					this.OnPropertyChanged("VisumUser1");
			}
		}
		
        [DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? VisumUser2
		{
			get
			{
				return base.GetSystemInt32("VisumUser2");
			}
			
			set
			{
				if(base.SetSystemInt32("VisumUser2", value))
					this.OnPropertyChanged("VisumUser2");
			}
		}
		
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String CMFibuName
		{
			get
			{
				return base.GetSystemString("CMFibuName");
			}
			
			set
			{
				if(base.SetSystemString("CMFibuName", value))
					this.OnPropertyChanged("CMFibuName");
			}
		}
		
        [DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? CMPeriodeId
		{
			get
			{
				return base.GetSystemInt32("CMPeriodeId");
			}
			
			set
			{
				if(base.SetSystemInt32("CMPeriodeId", value))
					this.OnPropertyChanged("CMPeriodeId");
			}
		}
		
        [DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? CMBookingId
		{
			get
			{
				return base.GetSystemInt32("CMBookingId");
			}
			
			set
			{
				if(base.SetSystemInt32("CMBookingId", value))
					this.OnPropertyChanged("CMBookingId");
			}
		}
		
        /// <summary>
        /// Nullable integer stored under the name SELLAZAStatusFlag; no value range is enforced
        /// here.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? SELLAZAStatusFlag
		{
			get
			{
				return base.GetSystemInt32("SELLAZAStatusFlag");
			}
			
			set
			{
				if(base.SetSystemInt32("SELLAZAStatusFlag", value))
					this.OnPropertyChanged("SELLAZAStatusFlag");
			}
		}
		
        /// <summary>
        /// Integer foreign key. A change clears _UpToMandatorByMandatorId and raises events for
        /// both the navigation name and MandatorId.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? MandatorId
		{
			get
			{
				return base.GetSystemInt32("MandatorId");
			}
			
			set
			{
				if(base.SetSystemInt32("MandatorId", value))
				{
					this._UpToMandatorByMandatorId = null;
					this.OnPropertyChanged("UpToMandatorByMandatorId");
					this.OnPropertyChanged("MandatorId");
				}
			}
		}
		
        /// <summary>
        /// The getter reads the column twice and returns AddressType.Undefined when it is null.
        /// Otherwise it casts the stored integer, so a number with no named member still comes back
        /// as that enum value. The setter stores the enum as an int, and because an enum is never
        /// null this property cannot clear the column.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public virtual AddressType BenAddressType
		{
			get
			{
			    if (!base.GetSystemInt32("BenAddressType").HasValue)
			        return AddressType.Undefined;
			    return (AddressType) base.GetSystemInt32("BenAddressType");
			}
			
			set
			{
				if(base.SetSystemInt32("BenAddressType", (int)value))
					this.OnPropertyChanged("BenAddressType");
			}
		}
		
        /// <summary>
        /// Same rules as BenAddressType: null reads as AddressType.Undefined, any stored integer is
        /// cast as it is, and assignments always write a number.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public virtual AddressType BankAddressType
		{
			get
			{
                if (!base.GetSystemInt32("BankAddressType").HasValue)
                    return AddressType.Undefined;
                return (AddressType)base.GetSystemInt32("BankAddressType");
            }
			
			set
			{
				if(base.SetSystemInt32("BankAddressType", (int)value))
					this.OnPropertyChanged("BankAddressType");
			}
		}
		
        /// <summary>
        /// Nullable integer. The text setter in esStrings has no null check, so null text becomes 0
        /// rather than null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? QRManuallyCreated
		{
			get
			{
				return base.GetSystemInt32("QRManuallyCreated");
			}
			
			set
			{
				if (base.SetSystemInt32("QRManuallyCreated", value))
					this.OnPropertyChanged("QRManuallyCreated");
			}
		}

        /// <summary>
        /// First of the structured beneficiary fields: name, street, building number, postcode,
        /// town, two address lines and country. They are stored apart from the free-form BenAddr
        /// lines.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String BenName
		{
			get
			{
				return base.GetSystemString("BenName");
			}
			
			set
			{
				if(base.SetSystemString("BenName", value))
					this.OnPropertyChanged("BenName");
			}
		}
		
        /// <summary>
        /// Street name part of the structured beneficiary address. It is plain text with no
        /// validation here.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String BenStrtNm
		{
			get
			{
				return base.GetSystemString("BenStrtNm");
			}
			
			set
			{
				if(base.SetSystemString("BenStrtNm", value))
					this.OnPropertyChanged("BenStrtNm");
			}
		}
		
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String BenBldgNb
		{
			get
			{
				return base.GetSystemString("BenBldgNb");
			}
			
			set
			{
				if(base.SetSystemString("BenBldgNb", value))
					this.OnPropertyChanged("BenBldgNb");
			}
		}
		
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String BenPstCd
		{
			get
			{
				return base.GetSystemString("BenPstCd");
			}
			
			set
			{
				if(base.SetSystemString("BenPstCd", value))
					this.OnPropertyChanged("BenPstCd");
			}
		}
		
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String BenTwnNm
		{
			get
			{
				return base.GetSystemString("BenTwnNm");
			}
			
			set
			{
				if(base.SetSystemString("BenTwnNm", value))
					this.OnPropertyChanged("BenTwnNm");
			}
		}
		
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String BenAdrLine1
		{
			get
			{
				return base.GetSystemString("BenAdrLine1");
			}
			
			set
			{
				if(base.SetSystemString("BenAdrLine1", value))
					this.OnPropertyChanged("BenAdrLine1");
			}
		}
		
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String BenAdrLine2
		{
			get
			{
				return base.GetSystemString("BenAdrLine2");
			}
			
			set
			{
				if(base.SetSystemString("BenAdrLine2", value))
					this.OnPropertyChanged("BenAdrLine2");
			}
		}
		
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String BenCtry
		{
			get
			{
				return base.GetSystemString("BenCtry");
			}
			
			set
			{
				if(base.SetSystemString("BenCtry", value))
					this.OnPropertyChanged("BenCtry");
			}
		}
		
        /// <summary>
        /// First of the structured bank fields, which mirror the beneficiary set one for one.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String BankName
		{
			get
			{
				return base.GetSystemString("BankName");
			}
			
			set
			{
				if(base.SetSystemString("BankName", value))
					this.OnPropertyChanged("BankName");
			}
		}
		
        /// <summary>
        /// Street name part of the structured bank address, stored as given.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String BankStrtNm
		{
			get
			{
				return base.GetSystemString("BankStrtNm");
			}
			
			set
			{
				if(base.SetSystemString("BankStrtNm", value))
					this.OnPropertyChanged("BankStrtNm");
			}
		}
		
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String BankBldgNb
		{
			get
			{
				return base.GetSystemString("BankBldgNb");
			}
			
			set
			{
				if(base.SetSystemString("BankBldgNb", value))
					this.OnPropertyChanged("BankBldgNb");
			}
		}
		
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String BankPstCd
		{
			get
			{
				return base.GetSystemString("BankPstCd");
			}
			
			set
			{
				if(base.SetSystemString("BankPstCd", value))
					this.OnPropertyChanged("BankPstCd");
			}
		}
		
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String BankTwnNm
		{
			get
			{
				return base.GetSystemString("BankTwnNm");
			}
			
			set
			{
				if(base.SetSystemString("BankTwnNm", value))
					this.OnPropertyChanged("BankTwnNm");
			}
		}
		
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String BankAdrLine1
		{
			get
			{
				return base.GetSystemString("BankAdrLine1");
			}
			
			set
			{
				if(base.SetSystemString("BankAdrLine1", value))
					this.OnPropertyChanged("BankAdrLine1");
			}
		}
		
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String BankAdrLine2
		{
			get
			{
				return base.GetSystemString("BankAdrLine2");
			}
			
			set
			{
				if(base.SetSystemString("BankAdrLine2", value))
					this.OnPropertyChanged("BankAdrLine2");
			}
		}
		
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String BankCtry
		{
			get
			{
				return base.GetSystemString("BankCtry");
			}
			
			set
			{
				if(base.SetSystemString("BankCtry", value))
					this.OnPropertyChanged("BankCtry");
			}
		}
		
        /// <summary>
        /// Text column. Null clears it, and empty text is stored as empty rather than null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public virtual System.String QRCode
		{
			get
			{
				return base.GetSystemString("QRCode");
			}
			
			set
			{
				if(base.SetSystemString("QRCode", value))
					this.OnPropertyChanged("QRCode");
			}
		}

		#endregion
		#region Related Entities
		
		#region UpToAccountByAccountId
		/// <summary>
		/// Cached Account for AccountId, set to null by the AccountId setter whenever the key
		/// changes. Being protected internal, it can be filled by subclasses and the rest of the
		/// assembly. CLSCompliant(false) is there because a visible name starting with an
		/// underscore is not CLS-compliant.
		/// </summary>
		[CLSCompliant(false)]
		protected internal Account _UpToAccountByAccountId;
		
		#endregion

		#region UpToCategoryByCategoryId
		/// <summary>
		/// Cached Category for CategoryId, reset by the CategoryId setter on change.
		/// </summary>
		[CLSCompliant(false)]
		protected internal Category _UpToCategoryByCategoryId;
		
		#endregion

		#region UpToMandatorByMandatorId
		/// <summary>
		/// Cached Mandator for MandatorId, reset by the MandatorId setter on change.
		/// </summary>
		[CLSCompliant(false)]
		protected internal Mandator _UpToMandatorByMandatorId;
		
		#endregion

		#region UpToPaymentListByPaymentListId
		/// <summary>
		/// Cached PaymentList for PaymentListId, reset by the PaymentListId setter on change.
		/// </summary>
		[CLSCompliant(false)]
		protected internal PaymentList _UpToPaymentListByPaymentListId;
		
		#endregion


		#endregion

		#region SetProperties

		/// <summary>
		/// Applies each entry through SetProperty in the dictionary's enumeration order. Keys are
		/// cast to string, so a non-string key throws InvalidCastException. Any exception stops the
		/// loop, leaving earlier entries applied and later ones untouched, and an empty dictionary
		/// changes nothing.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		/// <summary>
		/// Chooses one of three routes by name. A property in the metadata is converted and
		/// assigned here. A name present only as a column goes to SetColumn unconverted. Anything
		/// else throws. For example, SetProperty("Amount", "12.5") takes the text route through
		/// Convert.ToDecimal, while SetProperty("Amount", 12.5m) takes the typed route.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null always takes the text route. Where the esStrings setter has no null test,
				// the result is that converter's value for null: PaymentType, QRManuallyCreated,
				// BenAddressType and BankAddressType become 0, and Abroad becomes false. Every
				// other column is cleared.
				if (value == null || value is System.String)
				{
					// A metadata property with no case here would be skipped silently on the text
					// route, so each new column needs a case. Conversion errors such as
					// FormatException or OverflowException propagate to the caller.
					switch (name)
					{
						// PaymentId uses the Guid constructor, so malformed text throws here, and
						// the exception aborts the rest of a SetProperties call. Null or empty text
						// clears the key.
						case "PaymentId": this.str().PaymentId = (string)value; break;
						// Goes through the AccountId property, so a changed key also drops the
						// cached Account.
						case "AccountId": this.str().AccountId = (string)value; break;
						case "CategoryId": this.str().CategoryId = (string)value; break;
						// Null or empty text clears the list key and the cached PaymentList;
						// malformed text throws FormatException.
						case "PaymentListId": this.str().PaymentListId = (string)value; break;
						// Empty text throws FormatException here because this converter has no
						// empty check, while null becomes 0.
						case "PaymentType": this.str().PaymentType = (string)value; break;
						// Parsed with the current culture. Empty text throws FormatException,
						// since only null counts as no date.
						case "DueDate": this.str().DueDate = (string)value; break;
						case "Archived": this.str().Archived = (string)value; break;
						// Parsed with the current culture. For example, "12.5" gives 12.5 where
						// "." is the decimal separator, but 125 where "." is the group separator.
						case "Amount": this.str().Amount = (string)value; break;
						case "BenAccount": this.str().BenAccount = (string)value; break;
						case "BenAddr1": this.str().BenAddr1 = (string)value; break;
						case "BenAddr2": this.str().BenAddr2 = (string)value; break;
						case "BenAddr3": this.str().BenAddr3 = (string)value; break;
						case "BenAddr4": this.str().BenAddr4 = (string)value; break;
						case "BankAccount": this.str().BankAccount = (string)value; break;
						case "BankBIC": this.str().BankBIC = (string)value; break;
						// Null or empty text clears the column. Surrounding spaces are allowed, so
						// " 42 " stores 42.
						case "BankBC": this.str().BankBC = (string)value; break;
						case "BankAddr1": this.str().BankAddr1 = (string)value; break;
						case "BankAddr2": this.str().BankAddr2 = (string)value; break;
						case "BankAddr3": this.str().BankAddr3 = (string)value; break;
						case "BankAddr4": this.str().BankAddr4 = (string)value; break;
						case "BankInstruction": this.str().BankInstruction = (string)value; break;
						case "Bookingtext": this.str().Bookingtext = (string)value; break;
						case "ComReference": this.str().ComReference = (string)value; break;
						case "Message": this.str().Message = (string)value; break;
						// Convert.ToBoolean accepts only "True" or "False", in any case and with
						// surrounding whitespace. Text such as "1", "yes" or empty text throws
						// FormatException.
						case "Abroad": this.str().Abroad = (string)value; break;
						// Passed through unchanged, so null clears the column and empty text is
						// stored as empty.
						case "Currency": this.str().Currency = (string)value; break;
						case "Country": this.str().Country = (string)value; break;
						case "Flag": this.str().Flag = (string)value; break;
						case "VisumUser1": this.str().VisumUser1 = (string)value; break;
						case "VisumUser2": this.str().VisumUser2 = (string)value; break;
						case "CMFibuName": this.str().CMFibuName = (string)value; break;
						case "CMPeriodeId": this.str().CMPeriodeId = (string)value; break;
						case "CMBookingId": this.str().CMBookingId = (string)value; break;
						case "SELLAZAStatusFlag": this.str().SELLAZAStatusFlag = (string)value; break;
						// Goes through the MandatorId property, so a change also resets the cached
						// Mandator.
						case "MandatorId": this.str().MandatorId = (string)value; break;
						case "BenName": this.str().BenName = (string)value; break;
						case "BenStrtNm": this.str().BenStrtNm = (string)value; break;
						case "BenBldgNb": this.str().BenBldgNb = (string)value; break;
						case "BenPstCd": this.str().BenPstCd = (string)value; break;
						case "BenTwnNm": this.str().BenTwnNm = (string)value; break;
						case "BenAdrLine1": this.str().BenAdrLine1 = (string)value; break;
						case "BenAdrLine2": this.str().BenAdrLine2 = (string)value; break;
						case "BenCtry": this.str().BenCtry = (string)value; break;
						// Text is read as an integer and cast, so any integer is stored, even one
						// with no named AddressType member. Empty text throws FormatException.
						case "BenAddressType": this.str().BenAddressType = (string)value; break;
						case "BankName": this.str().BankName = (string)value; break;
						case "BankStrtNm": this.str().BankStrtNm = (string)value; break;
						case "BankBldgNb": this.str().BankBldgNb = (string)value; break;
						case "BankPstCd": this.str().BankPstCd = (string)value; break;
						case "BankTwnNm": this.str().BankTwnNm = (string)value; break;
						case "BankAdrLine1": this.str().BankAdrLine1 = (string)value; break;
						case "BankAdrLine2": this.str().BankAdrLine2 = (string)value; break;
						case "BankCtry": this.str().BankCtry = (string)value; break;
						case "QRCode": this.str().QRCode = (string)value; break;
						// Same conversion as BenAddressType: null gives 0, and empty text throws.
						case "BankAddressType": this.str().BankAddressType = (string)value; break;
						// Null becomes 0 and empty text throws FormatException, because this
						// converter has no empty check.
						case "QRManuallyCreated": this.str().QRManuallyCreated = (string)value; break;
					}
				}
				else
				{
					// Typed route for values that are neither null nor string. Only non-string
					// columns have cases, so a non-string value for a string column, such as an
					// int for BenName, matches no case and is ignored without an error.
					switch (name)
					{
						// Each case assigns only when the boxed value has exactly the column's
						// type. A value of another type, such as a long for an Int32 column, is
						// not converted and leaves the column unchanged, but still reaches the
						// change event below.
						case "PaymentId":
							if (value == null || value is System.Guid)
								this.PaymentId = (System.Guid?)value;
							// Raised unconditionally after the assignment. When the setter already
							// reported a change, listeners receive this event twice.
							this.OnPropertyChanged("PaymentId");
							break;

						// Assigning through the property clears the cached Account whenever the
						// key really changes.
						case "AccountId":
							if (value == null || value is System.Guid)
								this.AccountId = (System.Guid?)value;
							this.OnPropertyChanged("AccountId");
							break;

						case "CategoryId":
							if (value == null || value is System.Guid)
								this.CategoryId = (System.Guid?)value;
							this.OnPropertyChanged("CategoryId");
							break;

						case "PaymentListId":
							if (value == null || value is System.Guid)
								this.PaymentListId = (System.Guid?)value;
							this.OnPropertyChanged("PaymentListId");
							break;

						// Only a boxed Int16 passes. A plain int literal boxes as Int32 and is
						// dropped, so callers must pass (short)3 rather than 3.
						case "PaymentType":
							if (value == null || value is System.Int16)
								this.PaymentType = (System.Int16?)value;
							this.OnPropertyChanged("PaymentType");
							break;

						case "DueDate":
							if (value == null || value is System.DateTime)
								this.DueDate = (System.DateTime?)value;
							this.OnPropertyChanged("DueDate");
							break;

						case "Archived":
							if (value == null || value is System.DateTime)
								this.Archived = (System.DateTime?)value;
							this.OnPropertyChanged("Archived");
							break;

						// A boxed double such as 12.5 is not a Decimal and is dropped; callers
						// must pass 12.5m.
						case "Amount":
							if (value == null || value is System.Decimal)
								this.Amount = (System.Decimal?)value;
							this.OnPropertyChanged("Amount");
							break;

						// Exact Int32 only. A boxed short or long leaves BankBC as it was, though
						// the event still fires.
						case "BankBC":
							if (value == null || value is System.Int32)
								this.BankBC = (System.Int32?)value;
							this.OnPropertyChanged("BankBC");
							break;

						// Only a boxed bool is taken. Text such as "true" never reaches here,
						// because strings use the text route above.
						case "Abroad":
							if (value == null || value is System.Boolean)
								this.Abroad = (System.Boolean?)value;
							this.OnPropertyChanged("Abroad");
							break;

						case "Flag":
							if (value == null || value is System.Int32)
								this.Flag = (System.Int32?)value;
							this.OnPropertyChanged("Flag");
							break;

						case "VisumUser1":
							if (value == null || value is System.Int32)
								this.VisumUser1 = (System.Int32?)value;
							this.OnPropertyChanged("VisumUser1");
							break;

						case "VisumUser2":
							if (value == null || value is System.Int32)
								this.VisumUser2 = (System.Int32?)value;
							this.OnPropertyChanged("VisumUser2");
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

						case "SELLAZAStatusFlag":
							if (value == null || value is System.Int32)
								this.SELLAZAStatusFlag = (System.Int32?)value;
							this.OnPropertyChanged("SELLAZAStatusFlag");
							break;

						// Assigning through MandatorId also clears the cached Mandator when the
						// value changes.
						case "MandatorId":
							if (value == null || value is System.Int32)
								this.MandatorId = (System.Int32?)value;
							this.OnPropertyChanged("MandatorId");
							break;

						// Accepts a boxed Int32 or an AddressType. Any other value, such as a
						// boxed short or long, resets the column to default(AddressType) instead
						// of leaving it unchanged as the other cases do.
						case "BenAddressType":
							if (value is System.Int32)
								this.BenAddressType = (AddressType)(int)value;
							else if (value is AddressType)
								this.BenAddressType = (AddressType)value;
							else
								this.BenAddressType = default(AddressType);
							this.OnPropertyChanged("BenAddressType");
							break;

						// Same three-way handling as BenAddressType: Int32, AddressType, or a
						// reset to the default member.
						case "BankAddressType":
							if (value is System.Int32)
								this.BankAddressType = (AddressType)(int)value;
							else if (value is AddressType)
								this.BankAddressType = (AddressType)value;
							else
								this.BankAddressType = default(AddressType);
							this.OnPropertyChanged("BankAddressType");
							break;

						case "QRManuallyCreated":
							if (value == null || value is System.Int32)
								this.QRManuallyCreated = (System.Int32?)value;
							this.OnPropertyChanged("QRManuallyCreated");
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
				// Unknown names fail with the offending name in the message. Inside SetProperties
				// this stops processing of the remaining entries.
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}

		#endregion

		#region esString

		#region esStrings Class

		/// <summary>
		/// Text view over one entity. Each property renders its typed column with Convert.ToString
		/// and writes by parsing text back through the entity's own setters, so change events and
		/// cache resets still happen. Numbers and dates use the current culture. The wrapper holds
		/// only a reference to its entity.
		/// </summary>
		public sealed class esStrings
		{
			/// <summary>
			/// The entity whose columns this wrapper reads and writes, fixed at construction.
			/// </summary>
			private esPayment entity;
			public esStrings(esPayment entity)
			{
				this.entity = entity;	
			}
			
			#region PaymentId
			public System.String PaymentId
			{
				get
				{
					// Convert.ToString of a null Guid? gives empty text. A set key renders in the
					// hyphenated 36-character form, which the setter parses back.
					return System.Convert.ToString(entity.PaymentId);
				}
				
				set
				{
				    // Null or empty text clears the key. Other text must be a Guid in one of the
				    // formats the Guid constructor accepts, such as "d" with hyphens or "n"
				    // without.
				    entity.PaymentId = string.IsNullOrEmpty(value) ? (System.Guid?)null : new System.Guid(value);
				}
			}
			#endregion

			#region AccountId
			public System.String AccountId
			{
				get
				{
					// Null renders as empty text, matching the setter, which turns empty text back
					// into null.
					return System.Convert.ToString(entity.AccountId);
				}
				
				set
				{
					// Malformed text throws FormatException from the Guid constructor. A changed
					// key also clears the cached Account.
					entity.AccountId = string.IsNullOrEmpty(value) ? (System.Guid?) null : new System.Guid(value);
				}
			}
			#endregion

			#region CategoryId
			public System.String CategoryId
			{
				get
				{
				    // The explicit null test gives the same empty text that Convert.ToString would
				    // give for null.
				    System.Guid? data = entity.CategoryId;
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    // A null or empty string clears the key. Malformed text is passed to the Guid
				    // constructor, which throws FormatException.
				    entity.CategoryId = string.IsNullOrEmpty(value) ? (System.Guid?) null : new System.Guid(value);
				}
			}
			#endregion

			#region PaymentListId
			public System.String PaymentListId
			{
				get
				{
				    // A null key renders as empty text, which the setter accepts as null, so the
				    // pair round-trips.
				    System.Guid? data = entity.PaymentListId;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    // A null or empty string clears the list key. Other text must be a valid Guid.
				    entity.PaymentListId = string.IsNullOrEmpty(value) ? (System.Guid?) null : new System.Guid(value);
				}
			}
			#endregion

			#region PaymentType
			public System.String PaymentType
			{
				get
				{
					// Convert.ToString of a null short? returns empty text, yet the setter rejects
					// empty text, so an unset value cannot be written back as it was read.
					return System.Convert.ToString(entity.PaymentType);
				}
				
				set
				{
					// There is no null or empty test. Null becomes 0, empty text throws
					// FormatException, and "40000" throws OverflowException because it exceeds
					// 32767.
					entity.PaymentType = System.Convert.ToInt16(value);
				}
			}
			#endregion

			#region DueDate
			public System.String DueDate
			{
				get
				{
					// Rendered in the current culture's general format, which shows whole seconds,
					// so writing the text back drops any fractional seconds.
					return System.Convert.ToString(entity.DueDate);
				}
				
				set
				{
					// A null string clears DueDate. Other text is parsed with Convert.ToDateTime.
					entity.DueDate = value == null ? (System.DateTime?) null : System.Convert.ToDateTime(value);
				}
			}
			#endregion

			#region Archived
			public System.String Archived
			{
				get
				{
				    System.DateTime? data = entity.Archived;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    // Only null clears the value. Empty text reaches Convert.ToDateTime and throws
				    // FormatException.
				    entity.Archived = value == null ? (System.DateTime?) null : System.Convert.ToDateTime(value);
				}
			}
			#endregion

			#region Amount
			public System.String Amount
			{
				get
				{
					// Rendered with the current culture. For example, 12.5 gives "12,5" where ","
					// is the decimal separator, and parsing back under the same culture restores
					// 12.5.
					return System.Convert.ToString(entity.Amount);
				}
				
				set
				{
					// A null string clears Amount. Other text is parsed with Convert.ToDecimal.
					entity.Amount = string.IsNullOrEmpty(value) ? (System.Decimal?) null : System.Convert.ToDecimal(value);
				}
			}
			#endregion

			#region BenAccount
			public System.String BenAccount
			{
				get
				{
				    // Null is shown as empty text, so a caller cannot tell an unset column from an
				    // empty one through this getter.
				    System.String data = entity.BenAccount;
				    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    // Null stays null and any other text is stored unchanged. Writing back the
				    // empty text read for a null column therefore stores "" rather than null.
				    entity.BenAccount = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region BenAddr1
			public System.String BenAddr1
			{
				get
				{
                    // Same null-to-empty rendering as the other text columns.
                    System.String data = entity.BenAddr1;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.BenAddr1 = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region BenAddr2
			public System.String BenAddr2
			{
				get
				{
                    System.String data = entity.BenAddr2;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.BenAddr2 = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region BenAddr3
			public System.String BenAddr3
			{
				get
				{
                    System.String data = entity.BenAddr3;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.BenAddr3 = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region BenAddr4
			public System.String BenAddr4
			{
				get
				{
                    System.String data = entity.BenAddr4;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.BenAddr4 = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region BankAccount
			public System.String BankAccount
			{
				get
				{
                    // Null renders as empty text.
                    System.String data = entity.BankAccount;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    // Text is stored exactly as given, and null clears the column.
				    entity.BankAccount = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region BankBIC
			public System.String BankBIC
			{
				get
				{
                    System.String data = entity.BankBIC;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.BankBIC = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region BankBC
			public System.String BankBC
			{
				get
				{
				    // Null renders as empty text, and the setter maps empty text back to null, so
				    // the pair round-trips.
				    System.Int32? data = entity.BankBC;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    // Null or empty text clears the column. Surrounding spaces are allowed, and
				    // values beyond Int32 range throw OverflowException.
				    entity.BankBC = string.IsNullOrEmpty(value) ? (System.Int32?) null : System.Convert.ToInt32(value);
				}
			}
			#endregion

			#region BankAddr1
			public System.String BankAddr1
			{
				get
				{
                    System.String data = entity.BankAddr1;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.BankAddr1 = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region BankAddr2
			public System.String BankAddr2
			{
				get
				{
                    System.String data = entity.BankAddr2;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.BankAddr2 = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region BankAddr3
			public System.String BankAddr3
			{
				get
				{
                    System.String data = entity.BankAddr3;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.BankAddr3 = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region BankAddr4
			public System.String BankAddr4
			{
				get
				{
                    System.String data = entity.BankAddr4;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.BankAddr4 = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region BankInstruction
			public System.String BankInstruction
			{
				get
				{
                    System.String data = entity.BankInstruction;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.BankInstruction = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region Bookingtext
			public System.String Bookingtext
			{
				get
				{
                    System.String data = entity.Bookingtext;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.Bookingtext = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region ComReference
			public System.String ComReference
			{
				get
				{
                    System.String data = entity.ComReference;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.ComReference = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region Message
			public System.String Message
			{
				get
				{
                    System.String data = entity.Message;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.Message = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region Abroad
			public System.String Abroad
			{
				get
				{
				    // Null renders as empty text; true and false render as "True" and "False".
				    System.Boolean? data = entity.Abroad;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    // There is no null check: null text becomes false, so the text route can never
				    // restore the unknown state.
				    entity.Abroad = System.Convert.ToBoolean(value);
				}
			}
			#endregion

			#region Currency
			public System.String Currency
			{
				get
				{
					// Convert.ToString on a string returns it unchanged, so null stays null here,
					// unlike the neighbouring getters that return empty text.
					return System.Convert.ToString(entity.Currency);
				}
				
				set
				{
					// Text passes through unchanged, including null.
					entity.Currency = System.Convert.ToString(value);
				}
			}
			#endregion

			#region Country
			public System.String Country
			{
				get
				{
                    System.String data = entity.Country;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.Country = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region Flag
			public System.String Flag
			{
				get
				{
				    System.Int32? data = entity.Flag;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    // Null or empty text clears Flag; other text must be a whole number in Int32
				    // range.
				    entity.Flag = string.IsNullOrEmpty(value) ? (System.Int32?) null : System.Convert.ToInt32(value);
				}
			}
			#endregion

			#region VisumUser1
			public System.String VisumUser1
			{
				get
				{
				    System.Int32? data = entity.VisumUser1;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    // Null or empty text clears the column; other text is parsed as a whole
				    // number.
				    entity.VisumUser1 = string.IsNullOrEmpty(value) ? (System.Int32?) null : System.Convert.ToInt32(value);
				}
			}
			#endregion

			#region VisumUser2
			public System.String VisumUser2
			{
				get
				{
				    System.Int32? data = entity.VisumUser2;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.VisumUser2 = string.IsNullOrEmpty(value) ? (System.Int32?) null : System.Convert.ToInt32(value);
				}
			}
			#endregion

			#region CMFibuName
			public System.String CMFibuName
			{
				get
				{
                    System.String data = entity.CMFibuName;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.CMFibuName = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region CMPeriodeId
			public System.String CMPeriodeId
			{
				get
				{
                    System.Int32? data = entity.CMPeriodeId;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    // Empty or null text clears the column; values outside Int32 range throw
				    // OverflowException.
				    entity.CMPeriodeId = string.IsNullOrEmpty(value) ? (System.Int32?) null : System.Convert.ToInt32(value);
				}
			}
			#endregion

			#region CMBookingId
			public System.String CMBookingId
			{
				get
				{
                    System.Int32? data = entity.CMBookingId;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.CMBookingId = string.IsNullOrEmpty(value) ? (System.Int32?) null : System.Convert.ToInt32(value);
				}
			}
			#endregion

			#region SELLAZAStatusFlag
			public System.String SELLAZAStatusFlag
			{
				get
				{
                    System.Int32? data = entity.SELLAZAStatusFlag;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    // Same parsing as the other nullable integer columns: empty means null, and
				    // non-numeric text throws FormatException.
				    entity.SELLAZAStatusFlag = string.IsNullOrEmpty(value) ? (System.Int32?) null : System.Convert.ToInt32(value);
				}
			}
			#endregion

			#region MandatorId
			public System.String MandatorId
			{
				get
				{
					// Convert.ToString renders a null MandatorId as an empty string, and the setter
					// turns empty text back into null.
					return System.Convert.ToString(entity.MandatorId);
				}
				
				set
				{
					// A null string clears MandatorId. Other text is parsed with Convert.ToInt32,
					// and a changed value also drops the cached Mandator.
					entity.MandatorId = string.IsNullOrEmpty(value) ? (System.Int32?) null : System.Convert.ToInt32(value);
				}
			}
			#endregion

			#region BenAddressType
			public System.String BenAddressType
			{
				get
				{
				    // Renders the stored number rather than a member name. A null column renders
				    // the number of AddressType.Undefined, because the entity getter substitutes
				    // that member first.
				    return System.Convert.ToString((Int32)entity.BenAddressType);
				}
				
				set
				{
					// Null text becomes 0 and empty text throws FormatException. Any integer is
					// cast without checking that a named member exists.
					entity.BenAddressType = (AddressType)System.Convert.ToInt32(value);
				}
			}
			#endregion

			#region BankAddressType
			public System.String BankAddressType
			{
				get
				{
				    // Numeric rendering, with the same Undefined substitution for a null column.
				    return System.Convert.ToString((Int32)entity.BankAddressType);
				}
				
				set
				{
					entity.BankAddressType = (AddressType)System.Convert.ToInt32(value);
				}
			}
			#endregion

			#region QRManuallyCreated
			public System.String QRManuallyCreated
			{
				get
				{
				    // A null value renders as empty text through Convert.ToString.
				    return System.Convert.ToString(entity.QRManuallyCreated);
				}
				
				set
				{
					// Null becomes 0 and empty text throws FormatException, so the empty text the
					// getter returns for null cannot be written back.
					entity.QRManuallyCreated = System.Convert.ToInt32(value);
				}
			}
			#endregion

			#region BenName
			public System.String BenName
			{
				get
				{
                    // Null renders as empty text, and the setter keeps empty text as empty.
                    System.String data = entity.BenName;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.BenName = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region BenStrtNm
			public System.String BenStrtNm
			{
				get
				{
                    System.String data = entity.BenStrtNm;
				    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.BenStrtNm = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region BenBldgNb
			public System.String BenBldgNb
			{
				get
				{
                    System.String data = entity.BenBldgNb;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.BenBldgNb = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region BenPstCd
			public System.String BenPstCd
			{
				get
				{
                    System.String data = entity.BenPstCd;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.BenPstCd = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region BenTwnNm
			public System.String BenTwnNm
			{
				get
				{
                    System.String data = entity.BenTwnNm;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.BenTwnNm = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region BenAdrLine1
			public System.String BenAdrLine1
			{
				get
				{
                    System.String data = entity.BenAdrLine1;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.BenAdrLine1 = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region BenAdrLine2
			public System.String BenAdrLine2
			{
				get
				{
                    System.String data = entity.BenAdrLine2;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.BenAdrLine2 = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region BenCtry
			public System.String BenCtry
			{
				get
				{
                    System.String data = entity.BenCtry;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.BenCtry = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region BankName
			public System.String BankName
			{
				get
				{
                    System.String data = entity.BankName;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    // Null clears the bank name; other text is stored unchanged.
				    entity.BankName = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region BankStrtNm
			public System.String BankStrtNm
			{
				get
				{
                    System.String data = entity.BankStrtNm;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.BankStrtNm = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region BankBldgNb
			public System.String BankBldgNb
			{
				get
				{
                    System.String data = entity.BankBldgNb;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.BankBldgNb = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region BankPstCd
			public System.String BankPstCd
			{
				get
				{
                    System.String data = entity.BankPstCd;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.BankPstCd = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region BankTwnNm
			public System.String BankTwnNm
			{
				get
				{
                    System.String data = entity.BankTwnNm;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.BankTwnNm = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region BankAdrLine1
			public System.String BankAdrLine1
			{
				get
				{
                    System.String data = entity.BankAdrLine1;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.BankAdrLine1 = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region BankAdrLine2
			public System.String BankAdrLine2
			{
				get
				{
                    System.String data = entity.BankAdrLine2;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.BankAdrLine2 = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region BankCtry
			public System.String BankCtry
			{
				get
				{
                    System.String data = entity.BankCtry;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.BankCtry = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region QRCode
			public System.String QRCode
			{
				get
				{
                    // Null renders as empty text, like the other text columns.
                    System.String data = entity.QRCode;
                    return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
				    entity.QRCode = value == null ? (System.String) null : System.Convert.ToString(value);
				}
			}
			#endregion
		}
		#endregion
		
		/// <summary>
		/// Creates the wrapper on first call and returns the same instance afterwards. Its field is
		/// NonSerialized, so after binary deserialization it starts null and is rebuilt here on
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
		#endregion

		#region esQueryItem
		
		/// <summary>
		/// On first access, creates a PaymentQuery and wires it to this entity. After Load(query)
		/// it returns the caller's query instead.
		/// </summary>
		public PaymentQuery Query
		{
			get
			{
				if(this.query == null)
				{
					this.query = new PaymentQuery();
					InitQuery(this.query);
				}
				return this.query;
			}
		}
		
		/// <summary>
		/// Replaces this entity's query with the caller's, wires it through InitQuery, then runs it
		/// through Query, which now returns that same object. The result is whatever the query's
		/// Load reports.
		/// </summary>
		public bool Load(PaymentQuery query)
		{
			this.query = query;
			InitQuery(this.query);
			return this.Query.Load();
		}
		
	    /// <summary>
	    /// Points the query's load callback at this entity's OnQueryLoaded. It gives the query this
	    /// entity's connection only when it has none, so a connection the caller set on the query
	    /// is kept. Both Query and Load call it before the query runs.
	    /// </summary>
	    protected void InitQuery(PaymentQuery query)
        {
            query.OnLoadDelegate = this.OnQueryLoaded;
            if(!query.es2.HasConnection)
                query.es2.Connection = ((IEntity)this).Connection;
	    }
	    
        #endregion

		#region IEsEntity Members

        /// <summary>
        /// Column map for this entity. SetProperty looks up property names in it, so a name missing
        /// from the metadata falls through to the ContainsColumn branch.
        /// </summary>
        protected override IMetadata Meta
        {
            get { return PaymentMetadata.Meta(); }
        }

		#endregion
		
		#region Serialization/Deserialization Code
		
		/// <summary>
		/// Excluded from binary serialization. str() recreates the wrapper the next time it is
		/// needed.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings;
		/// <summary>
		/// Left out of data-contract output, so a deserialized entity builds a new query on its
		/// first Query access.
		/// </summary>
		[System.Runtime.Serialization.IgnoreDataMemberAttribute()]
		private PaymentQuery query;
		#endregion 
	}

	#endregion
}
