/*
 * Wraps a VWPayPayment entity so XmlSerializer can write and read it as flat public properties.
 * Each column getter first asks IncludeColumn, which looks at dirtyColumnsOnly and either the
 * entity's modified columns or its deleted flag. A getter returns null to drop its column from the
 * XML, and each setter writes straight into the entity. On read, XmlSerializer calls the
 * parameterless constructor and fills the entity through the setters. It also assigns esRowState,
 * whose setter calls AcceptChanges and then imposes the named state. Extra columns travel
 * separately as a DictionaryEntry array built from, and restored into, the entity's extra-column
 * dictionary.
 */
using System;

using EntitySpaces.Core;

using ZalroRix.Shared.DAL;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Serves as a proxy stub for when writing/reading an entity as XML.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(TypeName = "VWPayPaymentProxyStub")]
	public class VWPayPaymentProxyStub
	{
		/// <summary>
		/// Wrapped payment record; every serialized property reads from and writes to this entity,
		/// never to fields of the stub itself.
		/// </summary>
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[CLSCompliant(false)]
		public VWPayPayment entity;

		/// <summary>
		/// Same object as entity, held as esEntity so row-state and modified-column checks use the
		/// base API; the constructors and the Entity getter keep both fields pointing at one
		/// instance.
		/// </summary>
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity = null;

		/// <summary>
		/// When true, a property's getter yields null unless its column is in the entity's modified
		/// list, so the XML carries only changed values.
		/// </summary>
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		protected bool dirtyColumnsOnly = false;

		/// <summary>
		/// Parameterless constructor is what XmlSerializer uses on read; it starts with an empty
		/// entity so the setters have a target.
		/// </summary>
		public VWPayPaymentProxyStub()
		{
			// XmlSerializer fills this fresh entity through the property setters; a column whose
			// element is absent from the XML is never assigned and keeps the new entity's default.
			this.theEntity = this.entity = new VWPayPayment();
		}

		/// <summary>
		/// Wraps obj by reference rather than copying it, so setters on the stub change obj itself;
		/// dirtyColumnsOnly stays false, so every column of a row that is not deleted is written.
		/// </summary>
		public VWPayPaymentProxyStub(VWPayPayment obj)
		{
			this.theEntity = this.entity = obj;
		}

		/// <summary>
		/// Used by the collection stub so each row follows that collection's dirtyColumnsOnly
		/// choice.
		/// </summary>
		public VWPayPaymentProxyStub(VWPayPayment obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			// The flag is fixed for the stub's lifetime, because nothing in this class assigns it
			// after construction.
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}

		/// <summary>
		/// Lets a deserialized stub be passed wherever a VWPayPayment is expected; a null stub
		/// would throw here because Entity is read from it.
		/// </summary>
		public static implicit operator VWPayPayment(VWPayPaymentProxyStub entity)
		{
			// Reading through Entity rather than the field means a stub whose entity field is null
			// hands back a new empty VWPayPayment instead of null.
			return entity.Entity;
		}
		
		public Type GetEntityType()
		{
			// Returns the declared type rather than the wrapped object's runtime type, so the
			// answer is the same for a subclass instance or before any entity exists.
			return typeof(VWPayPayment);
		}
		


		/// <summary>
		/// Each property follows one pattern: the getter returns null when IncludeColumn excludes
		/// the column, and null leaves the element out of the XML; the setter always writes through
		/// to the entity.
		/// </summary>
		public System.Nullable<System.Guid> PayPaymentId
		{
			get
			{
				// With dirtyColumnsOnly false this is true for any row that is not deleted, so the
				// stored Guid is returned, and that may itself be null. A null, whether filtered
				// or stored, leaves the element out, so the reader cannot tell the two cases
				// apart.
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.PayPaymentId))
					return (System.Nullable<System.Guid>)Entity.PayPaymentId;
				else
					return null;
			}
			set
			{
				Entity.PayPaymentId = value;
			}
		}
		
		public System.Nullable<System.Guid> PaymentId
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.PaymentId))
					return (System.Nullable<System.Guid>)Entity.PaymentId;
				else
					return null;
			}
			set
			{
				Entity.PaymentId = value;
			}
		}
		
		/// <summary>
		/// Dates pass through as nullable DateTime with no time-zone conversion in this stub; what
		/// appears in the XML is whatever XmlSerializer writes for the value it is given.
		/// </summary>
		public System.Nullable<System.DateTime> PayDueDate
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.PayDueDate))
					return (System.Nullable<System.DateTime>)Entity.PayDueDate;
				else
					return null;
			}
			set
			{
				Entity.PayDueDate = value;
			}
		}
		
		public System.String PayTechBankName
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.PayTechBankName))
					return (System.String)Entity.PayTechBankName;
				else
					return null;
			}
			set
			{
				Entity.PayTechBankName = value;
			}
		}
		
		public System.String PayBankDescription
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.PayBankDescription))
					return (System.String)Entity.PayBankDescription;
				else
					return null;
			}
			set
			{
				Entity.PayBankDescription = value;
			}
		}
		
		public System.Nullable<System.Guid> CategoryId
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.CategoryId))
					return (System.Nullable<System.Guid>)Entity.CategoryId;
				else
					return null;
			}
			set
			{
				Entity.CategoryId = value;
			}
		}
		
		public System.Nullable<System.Int16> PaymentType
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.PaymentType))
					return (System.Nullable<System.Int16>)Entity.PaymentType;
				else
					return null;
			}
			set
			{
				Entity.PaymentType = value;
			}
		}
		
		public System.String Number
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.Number))
					return (System.String)Entity.Number;
				else
					return null;
			}
			set
			{
				Entity.Number = value;
			}
		}
		
		public System.String Bc
		{
			get
			{
				// This getter checks the literal "BC" rather than a metadata constant, so a
				// renamed column in the metadata would not be picked up here.
				if(this.IncludeColumn("BC"))
					return (System.String)Entity.Bc;
				else
					return null;
			}
			set
			{
				Entity.Bc = value;
			}
		}
		
		public System.Nullable<System.Int32> Type
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.Type))
					return (System.Nullable<System.Int32>)Entity.Type;
				else
					return null;
			}
			set
			{
				Entity.Type = value;
			}
		}
		
		public System.String Description
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.Description))
					return (System.String)Entity.Description;
				else
					return null;
			}
			set
			{
				Entity.Description = value;
			}
		}
		
		public System.String HolderAddr1
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.HolderAddr1))
					return (System.String)Entity.HolderAddr1;
				else
					return null;
			}
			set
			{
				Entity.HolderAddr1 = value;
			}
		}
		
		public System.String HolderAddr2
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.HolderAddr2))
					return (System.String)Entity.HolderAddr2;
				else
					return null;
			}
			set
			{
				Entity.HolderAddr2 = value;
			}
		}
		
		public System.String HolderAddr3
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.HolderAddr3))
					return (System.String)Entity.HolderAddr3;
				else
					return null;
			}
			set
			{
				Entity.HolderAddr3 = value;
			}
		}
		
		public System.String HolderAddr4
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.HolderAddr4))
					return (System.String)Entity.HolderAddr4;
				else
					return null;
			}
			set
			{
				Entity.HolderAddr4 = value;
			}
		}
		
		public System.String AccountCurrency
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.AccountCurrency))
					return (System.String)Entity.AccountCurrency;
				else
					return null;
			}
			set
			{
				Entity.AccountCurrency = value;
			}
		}
		
		public System.Nullable<System.DateTime> DueDate
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.DueDate))
					return (System.Nullable<System.DateTime>)Entity.DueDate;
				else
					return null;
			}
			set
			{
				Entity.DueDate = value;
			}
		}
		
		public System.Nullable<System.Decimal> Amount
		{
			get
			{
				// Example with dirtyColumnsOnly true and ModifiedColumns holding only
				// VWPayPaymentMetadata.ColumnNames.Amount: this getter returns the stored amount,
				// say 150.00, while Description and every other column getter return null, so the
				// XML holds Amount, esRowState and the extra-column array only.
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.Amount))
					return (System.Nullable<System.Decimal>)Entity.Amount;
				else
					return null;
			}
			set
			{
				// The value goes to the entity as given; the stub itself does no rounding or range
				// check on the decimal.
				Entity.Amount = value;
			}
		}
		
		public System.String BenAccount
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BenAccount))
					return (System.String)Entity.BenAccount;
				else
					return null;
			}
			set
			{
				Entity.BenAccount = value;
			}
		}
		
		public System.String BenAddr1
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BenAddr1))
					return (System.String)Entity.BenAddr1;
				else
					return null;
			}
			set
			{
				Entity.BenAddr1 = value;
			}
		}
		
		public System.String BenAddr2
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BenAddr2))
					return (System.String)Entity.BenAddr2;
				else
					return null;
			}
			set
			{
				Entity.BenAddr2 = value;
			}
		}
		
		public System.String BenAddr3
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BenAddr3))
					return (System.String)Entity.BenAddr3;
				else
					return null;
			}
			set
			{
				Entity.BenAddr3 = value;
			}
		}
		
		public System.String BenAddr4
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BenAddr4))
					return (System.String)Entity.BenAddr4;
				else
					return null;
			}
			set
			{
				Entity.BenAddr4 = value;
			}
		}
		
		public System.String BankAccount
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BankAccount))
					return (System.String)Entity.BankAccount;
				else
					return null;
			}
			set
			{
				Entity.BankAccount = value;
			}
		}
		
		public System.String BankBIC
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BankBIC))
					return (System.String)Entity.BankBIC;
				else
					return null;
			}
			set
			{
				Entity.BankBIC = value;
			}
		}
		
		public System.Nullable<System.Int32> BankBC
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BankBC))
					return (System.Nullable<System.Int32>)Entity.BankBC;
				else
					return null;
			}
			set
			{
				Entity.BankBC = value;
			}
		}
		
		public System.String BankAddr1
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BankAddr1))
					return (System.String)Entity.BankAddr1;
				else
					return null;
			}
			set
			{
				Entity.BankAddr1 = value;
			}
		}
		
		public System.String BankAddr2
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BankAddr2))
					return (System.String)Entity.BankAddr2;
				else
					return null;
			}
			set
			{
				Entity.BankAddr2 = value;
			}
		}
		
		public System.String BankAddr3
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BankAddr3))
					return (System.String)Entity.BankAddr3;
				else
					return null;
			}
			set
			{
				Entity.BankAddr3 = value;
			}
		}
		
		public System.String BankAddr4
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BankAddr4))
					return (System.String)Entity.BankAddr4;
				else
					return null;
			}
			set
			{
				Entity.BankAddr4 = value;
			}
		}
		
		public System.String BankInstruction
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BankInstruction))
					return (System.String)Entity.BankInstruction;
				else
					return null;
			}
			set
			{
				Entity.BankInstruction = value;
			}
		}
		
		public System.String Bookingtext
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.Bookingtext))
					return (System.String)Entity.Bookingtext;
				else
					return null;
			}
			set
			{
				Entity.Bookingtext = value;
			}
		}
		
		public System.String ComReference
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.ComReference))
					return (System.String)Entity.ComReference;
				else
					return null;
			}
			set
			{
				Entity.ComReference = value;
			}
		}
		
		public System.String Message
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.Message))
					return (System.String)Entity.Message;
				else
					return null;
			}
			set
			{
				Entity.Message = value;
			}
		}
		
		public System.Nullable<System.Boolean> Abroad
		{
			get
			{
				// A stored false is a real value and is written; only null, from filtering or from
				// the entity, drops the element.
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.Abroad))
					return (System.Nullable<System.Boolean>)Entity.Abroad;
				else
					return null;
			}
			set
			{
				Entity.Abroad = value;
			}
		}
		
		public System.String Currency
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.Currency))
					return (System.String)Entity.Currency;
				else
					return null;
			}
			set
			{
				Entity.Currency = value;
			}
		}
		
		public System.String Country
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.Country))
					return (System.String)Entity.Country;
				else
					return null;
			}
			set
			{
				Entity.Country = value;
			}
		}
		
		public System.Nullable<System.Int32> Flag
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.Flag))
					return (System.Nullable<System.Int32>)Entity.Flag;
				else
					return null;
			}
			set
			{
				Entity.Flag = value;
			}
		}
		
		public System.String PayValnerelClearingNo
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.PayValnerelClearingNo))
					return (System.String)Entity.PayValnerelClearingNo;
				else
					return null;
			}
			set
			{
				Entity.PayValnerelClearingNo = value;
			}
		}
		
		public System.Nullable<System.Int32> VisumUser1
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.VisumUser1))
					return (System.Nullable<System.Int32>)Entity.VisumUser1;
				else
					return null;
			}
			set
			{
				Entity.VisumUser1 = value;
			}
		}
		
		public System.Nullable<System.Int32> VisumUser2
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.VisumUser2))
					return (System.Nullable<System.Int32>)Entity.VisumUser2;
				else
					return null;
			}
			set
			{
				Entity.VisumUser2 = value;
			}
		}
		
		public System.String CMFibuName
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.CMFibuName))
					return (System.String)Entity.CMFibuName;
				else
					return null;
			}
			set
			{
				Entity.CMFibuName = value;
			}
		}
		
		public System.Nullable<System.Int32> CMPeriodeId
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.CMPeriodeId))
					return (System.Nullable<System.Int32>)Entity.CMPeriodeId;
				else
					return null;
			}
			set
			{
				Entity.CMPeriodeId = value;
			}
		}
		
		public System.Nullable<System.Int32> CMBookingId
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.CMBookingId))
					return (System.Nullable<System.Int32>)Entity.CMBookingId;
				else
					return null;
			}
			set
			{
				Entity.CMBookingId = value;
			}
		}
		
		public System.String ListName
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.ListName))
					return (System.String)Entity.ListName;
				else
					return null;
			}
			set
			{
				Entity.ListName = value;
			}
		}
		
		public System.String DtaAbsId
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.DtaAbsId))
					return (System.String)Entity.DtaAbsId;
				else
					return null;
			}
			set
			{
				Entity.DtaAbsId = value;
			}
		}
		
		public System.String DtaAufId
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.DtaAufId))
					return (System.String)Entity.DtaAufId;
				else
					return null;
			}
			set
			{
				Entity.DtaAufId = value;
			}
		}
		
		public System.Nullable<System.Boolean> Salary
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.Salary))
					return (System.Nullable<System.Boolean>)Entity.Salary;
				else
					return null;
			}
			set
			{
				Entity.Salary = value;
			}
		}
		
		public System.Nullable<System.Int16> Flag1
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.Flag1))
					return (System.Nullable<System.Int16>)Entity.Flag1;
				else
					return null;
			}
			set
			{
				Entity.Flag1 = value;
			}
		}
		
		public System.Nullable<System.Int16> Flag2
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.Flag2))
					return (System.Nullable<System.Int16>)Entity.Flag2;
				else
					return null;
			}
			set
			{
				Entity.Flag2 = value;
			}
		}
		
		public System.Nullable<System.Int16> Flag3
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.Flag3))
					return (System.Nullable<System.Int16>)Entity.Flag3;
				else
					return null;
			}
			set
			{
				Entity.Flag3 = value;
			}
		}
		
		public System.String StringFlag
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.StringFlag))
					return (System.String)Entity.StringFlag;
				else
					return null;
			}
			set
			{
				Entity.StringFlag = value;
			}
		}
		
		/// <summary>
		/// The Holder structured fields are separate columns from HolderAddr1 to HolderAddr4; each
		/// is filtered and written on its own, and the stub does nothing to keep the two address
		/// forms in step.
		/// </summary>
		public System.String HolderName
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.HolderName))
					return (System.String)Entity.HolderName;
				else
					return null;
			}
			set
			{
				Entity.HolderName = value;
			}
		}
		
		public System.String HolderStrtNm
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.HolderStrtNm))
					return (System.String)Entity.HolderStrtNm;
				else
					return null;
			}
			set
			{
				Entity.HolderStrtNm = value;
			}
		}
		
		public System.String HolderBldgNb
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.HolderBldgNb))
					return (System.String)Entity.HolderBldgNb;
				else
					return null;
			}
			set
			{
				Entity.HolderBldgNb = value;
			}
		}
		
		public System.String HolderPstCd
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.HolderPstCd))
					return (System.String)Entity.HolderPstCd;
				else
					return null;
			}
			set
			{
				Entity.HolderPstCd = value;
			}
		}
		
		public System.String HolderTwnNm
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.HolderTwnNm))
					return (System.String)Entity.HolderTwnNm;
				else
					return null;
			}
			set
			{
				Entity.HolderTwnNm = value;
			}
		}
		
		public System.String HolderAdrLine1
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.HolderAdrLine1))
					return (System.String)Entity.HolderAdrLine1;
				else
					return null;
			}
			set
			{
				Entity.HolderAdrLine1 = value;
			}
		}
		
		public System.String HolderAdrLine2
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.HolderAdrLine2))
					return (System.String)Entity.HolderAdrLine2;
				else
					return null;
			}
			set
			{
				Entity.HolderAdrLine2 = value;
			}
		}
		
		public System.String HolderCtry
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.HolderCtry))
					return (System.String)Entity.HolderCtry;
				else
					return null;
			}
			set
			{
				Entity.HolderCtry = value;
			}
		}
		
		public System.Nullable<System.Int32> HolderAddressType
		{
			get
			{
				// The entity holds a StructuredAddress.AddressType enum; it is exposed as a
				// nullable int so XML carries a plain number.
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.HolderAddressType))
					return (System.Nullable<System.Int32>)((System.Int32)Entity.HolderAddressType);
				else
					return null;
			}
			set
			{
				// A null value, sent when the column is left out, keeps the entity's address type.
				if (value.HasValue)
					Entity.HolderAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)value.Value;
			}
		}
		
		public System.Nullable<System.Int32> BenAddressType
		{
			get
			{
				// The enum is cast to int before the nullable wrap, so the XML holds the member's
				// numeric value rather than its name.
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BenAddressType))
					return (System.Nullable<System.Int32>)((System.Int32)Entity.BenAddressType);
				else
					return null;
			}
			set
			{
				// An int that matches no AddressType member is stored anyway, since a C# enum cast
				// performs no range check.
				if (value.HasValue)
					Entity.BenAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)value.Value;
			}
		}
		
		public System.Nullable<System.Int32> BankAddressType
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BankAddressType))
					return (System.Nullable<System.Int32>)((System.Int32)Entity.BankAddressType);
				else
					return null;
			}
			set
			{
				// Because of the HasValue check, a null passed in cannot clear any of the three
				// address types, whereas the plain column setters store null as given.
				if (value.HasValue)
					Entity.BankAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)value.Value;
			}
		}
		
		public System.String BenName
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BenName))
					return (System.String)Entity.BenName;
				else
					return null;
			}
			set
			{
				Entity.BenName = value;
			}
		}
		
		public System.String BenStrtNm
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BenStrtNm))
					return (System.String)Entity.BenStrtNm;
				else
					return null;
			}
			set
			{
				Entity.BenStrtNm = value;
			}
		}
		
		public System.String BenBldgNb
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BenBldgNb))
					return (System.String)Entity.BenBldgNb;
				else
					return null;
			}
			set
			{
				Entity.BenBldgNb = value;
			}
		}
		
		public System.String BenPstCd
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BenPstCd))
					return (System.String)Entity.BenPstCd;
				else
					return null;
			}
			set
			{
				Entity.BenPstCd = value;
			}
		}
		
		public System.String BenTwnNm
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BenTwnNm))
					return (System.String)Entity.BenTwnNm;
				else
					return null;
			}
			set
			{
				Entity.BenTwnNm = value;
			}
		}
		
		public System.String BenAdrLine1
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BenAdrLine1))
					return (System.String)Entity.BenAdrLine1;
				else
					return null;
			}
			set
			{
				Entity.BenAdrLine1 = value;
			}
		}
		
		public System.String BenAdrLine2
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BenAdrLine2))
					return (System.String)Entity.BenAdrLine2;
				else
					return null;
			}
			set
			{
				Entity.BenAdrLine2 = value;
			}
		}
		
		public System.String BenCtry
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BenCtry))
					return (System.String)Entity.BenCtry;
				else
					return null;
			}
			set
			{
				Entity.BenCtry = value;
			}
		}
		
		public System.String BankName
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BankName))
					return (System.String)Entity.BankName;
				else
					return null;
			}
			set
			{
				Entity.BankName = value;
			}
		}
		
		public System.String BankStrtNm
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BankStrtNm))
					return (System.String)Entity.BankStrtNm;
				else
					return null;
			}
			set
			{
				Entity.BankStrtNm = value;
			}
		}
		
		public System.String BankBldgNb
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BankBldgNb))
					return (System.String)Entity.BankBldgNb;
				else
					return null;
			}
			set
			{
				Entity.BankBldgNb = value;
			}
		}
		
		public System.String BankPstCd
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BankPstCd))
					return (System.String)Entity.BankPstCd;
				else
					return null;
			}
			set
			{
				Entity.BankPstCd = value;
			}
		}
		
		public System.String BankTwnNm
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BankTwnNm))
					return (System.String)Entity.BankTwnNm;
				else
					return null;
			}
			set
			{
				Entity.BankTwnNm = value;
			}
		}
		
		public System.String BankAdrLine1
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BankAdrLine1))
					return (System.String)Entity.BankAdrLine1;
				else
					return null;
			}
			set
			{
				Entity.BankAdrLine1 = value;
			}
		}
		
		public System.String BankAdrLine2
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BankAdrLine2))
					return (System.String)Entity.BankAdrLine2;
				else
					return null;
			}
			set
			{
				Entity.BankAdrLine2 = value;
			}
		}
		
		public System.String BankCtry
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.BankCtry))
					return (System.String)Entity.BankCtry;
				else
					return null;
			}
			set
			{
				Entity.BankCtry = value;
			}
		}
		
		/// <summary>
		/// A column of VWPayPayment that has no matching property in this stub is not written by
		/// it, so each new view column needs its own property of this shape.
		/// </summary>
		public System.String QRCode
		{
			get
			{
				if(this.IncludeColumn(VWPayPaymentMetadata.ColumnNames.QRCode))
					return (System.String)Entity.QRCode;
				else
					return null;
			}
			set
			{
				Entity.QRCode = value;
			}
		}

		/// <summary>
		/// Serialized so the receiver can rebuild the row state; it is written as the enum name,
		/// such as "Modified", and read back by TheRowState.
		/// </summary>
		public string esRowState
		{
			get
			{
				return this.TheRowState;
			}
			set
			{
				this.TheRowState = value;
			}
		}

	
		#region Private Properties

		/// <summary>
		/// Both accessors go through theEntity rather than the Entity getter, so they rely on
		/// theEntity already being set by a constructor or an earlier Entity read.
		/// </summary>
		protected string TheRowState
		{
			get
			{
				// ToString on the esDataRowState enum gives member names such as Added or Deleted,
				// which are exactly the strings the setter's cases match, so a value written here
				// reads back to the same state.
				return (string)this.theEntity.es.RowState.ToString();
			}
			// Matching is exact and case-sensitive, so a lower-case modified falls through every
			// case.
			set
			{
				// Each case first calls AcceptChanges to clear the original values, then sets the
				// wanted state, so the entity arrives as if freshly loaded with that state. An
				// unknown string leaves the state untouched.
				switch (value)
				{
					// An incoming Unchanged row thus keeps the values it was given as its accepted
					// data, with no pending changes.
					case "Unchanged":
						this.theEntity.AcceptChanges();
						break;

					case "Added":
						// Because every case calls AcceptChanges first, which values become the
						// baseline depends on whether the column setters ran before esRowState;
						// XmlSerializer assigns members in the order their elements appear in the
						// XML.
						this.theEntity.AcceptChanges();
						// Set after AcceptChanges, because AcceptChanges itself would reset the
						// state to Unchanged.
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
						break;

					case "Modified":
						this.theEntity.AcceptChanges();
						// The state is set outright, not worked out from which columns differ, so
						// a row sent as Modified arrives Modified even if no column value changed.
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
						break;
						
					case "Deleted":
						this.theEntity.AcceptChanges();
						// MarkAsDeleted runs on an accepted row so the delete is applied to the
						// current values as the baseline.
						this.theEntity.MarkAsDeleted();
						break;
						
				}
			}
		}

		/// <summary>
		/// Every column getter calls this before touching the entity, so it decides column by
		/// column what reaches the XML; esRowState and _x_ExtraColumns do not call it and are
		/// always written.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;

			// With dirtyColumnsOnly, only modified columns are sent. Without it, every column is
			// sent except when the row is deleted, so a deleted row carries no values at all.
			if (dirtyColumnsOnly == true)
			{
				// ModifiedColumns can be null on an entity with no recorded changes; in that case
				// nothing is included.
				if (theEntity.es.ModifiedColumns != null &&
					theEntity.es.ModifiedColumns.Contains(columnName))
				{
					// Contains is an exact string match, so the name passed in must be the
					// metadata column name, not the property name, wherever the two differ.
					include = true;
				}
			}
			else
			{
				// Example: a row marked deleted gives IsDeleted true, so every column getter
				// returns null and the XML holds only esRowState, reading Deleted, plus the
				// extra-column array.
				if (theEntity.es.IsDeleted == false) include = true;
			}

			return include;
		}
		
		#endregion
			
		#region Private Methods
		
		/// <summary>
		/// Being private, this is neither written nor read by XmlSerializer, so the list of
		/// modified columns itself does not travel in the XML.
		/// </summary>
		private System.Collections.Generic.List<string> ModifiedColumns
		{
			get
			{
			    return Entity.es.ModifiedColumns;
			}
			// AddRange is called on the entity's list, so this needs ModifiedColumns to be
			// non-null, while IncludeColumn allows for it being null.
			set
			{
				// The setter adds to the existing list and does not replace it, so columns already
				// marked modified stay marked.
				Entity.es.ModifiedColumns.AddRange(value);
			}
		}

		/// <summary>
		/// XmlIgnore keeps the dictionary out of the XML; the same data travels through
		/// _x_ExtraColumns, and both properties read and write the entity's extra-column
		/// dictionary.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public System.Collections.Generic.Dictionary<string, object> esExtraColumns
		{
			get
			{
				return Entity.GetExtraColumns();
			}
			set
			{
				Entity.SetExtraColumns(value);
			}
		}
		
		/// <summary>
		/// Extra columns are those outside the view's metadata. A Dictionary cannot be
		/// XML-serialized, so it is written as an array of DictionaryEntry items instead.
		/// </summary>
		[System.Xml.Serialization.XmlArray("_x_ExtraColumns")]
		[System.Xml.Serialization.XmlArrayItem("_x_ExtraColumns", typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				// The dictionary is fetched once and used for both the size and the loop, so the
				// array length matches the number of entries copied into it.
				System.Collections.Generic.Dictionary<string, object> extraCols = Entity.GetExtraColumns();

				// The array is sized from Count and filled in enumeration order; an entity with no
				// extra columns yields an empty array, not null.
				System.Collections.DictionaryEntry[] array = new System.Collections.DictionaryEntry[extraCols.Count];
				int count = 0;
				System.Collections.DictionaryEntry item;

				// Example: extra columns Note = "x" and Rank = 2 give a two-item array whose Key
				// and Value fields are copied from each pair, in the dictionary's enumeration
				// order.
				foreach(var col in extraCols)
				{
					// DictionaryEntry is used because its Key and Value are settable, so
					// XmlSerializer can write and read them, which it cannot do with the read-only
					// properties of KeyValuePair.
					item = new System.Collections.DictionaryEntry();
					item.Key = col.Key;
					item.Value = col.Value;
					array[count] = item;
					count++;
				}

				return array;
			}
			// XmlSerializer calls this only when the _x_ExtraColumns element is present; when it
			// is absent, the entity's extra columns stay as they were.
			set
			{
				// The dictionary is built from the incoming array alone, and the entity's current
				// extra columns are not read here.
				System.Collections.Generic.Dictionary<string, object> extraCols = new System.Collections.Generic.Dictionary<string, object>();

				// An empty array yields an empty dictionary, which is still passed to
				// SetExtraColumns.
				for (int i = 0; i < value.Length; i++)
				{
					// Keys are cast to string, so a non-string key throws InvalidCastException,
					// and a null key passes the cast but makes Add throw ArgumentNullException.
					string key = (string)value[i].Key;
					// Every value is stored as it was read. A repeated key makes Add throw.
					var val = value[i].Value;
					
					extraCols.Add(key, val);
				}

				Entity.SetExtraColumns(extraCols);
			}
		}
		
		#endregion
		
		/// <summary>
		/// Gets or sets the actual business entity.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public VWPayPayment Entity
		{
			get
			{
				// Creates the entity lazily after deserialization or after Entity was set to null.
				// theEntity is reset here too, so IncludeColumn and TheRowState see the same
				// object.
				if (this.entity == null)
				{
					this.theEntity = this.entity = new VWPayPayment();
				}

				return this.entity;
			}
			set
			{
				// Both fields are replaced, so row state and column filtering use the new entity.
				this.theEntity = this.entity = value;
			}
		}
		
	}
}
