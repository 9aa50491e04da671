/*
 * Represents one row of the VWPayment view as an EntitySpaces entity. Each typed property reads
 * its column through the base class's typed Get method and writes through the matching Set method,
 * raising a property-change event only when that Set call returns true. SetProperties and
 * SetProperty route name/value pairs into those properties: null or string input for a mapped name
 * goes through the nested esStrings wrapper, which parses text into the column type, and other
 * values go through type-checked direct assignment. The Query property builds a VWPaymentQuery on
 * first use, and InitQuery points its load callback at this entity's OnQueryLoaded and lends it
 * this entity's connection. The esStrings wrapper and the query are cached in fields that
 * serialization skips, and both are rebuilt on demand.
 */
using System;
using System.Runtime.Serialization;
using System.Collections;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

using ZalroRix.Shared.Core.StructuredAddress;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Encapsulates the 'VWPayment' view.
	/// </summary>
	[Serializable]
	[DataContract]
	abstract public class esVWPayment : esEntity, IPaymentAndHolderAddresses, IPaymentAddresses, IBeneficiaryAddress, IBankAddress, IAccountHolderAddress
	{
		
		/// <summary>
		/// The three address types are written once at construction, so the columns start with
		/// (int)default(AddressType) instead of null. Because of this, the getters' Unknown
		/// fallback only applies to rows whose column is null after loading.
		/// </summary>
		public esVWPayment()
		{
			// These writes go through the public virtual setters. A derived class that overrides
			// any of these three properties therefore has its override run before that class's own
			// constructor body.
			BenAddressType = default(AddressType);
			BankAddressType = default(AddressType);
			HolderAddressType = default(AddressType);
		}

		#region Properties

			
		/// <summary>
		/// Maps to VWPayment.PaymentId
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Nullable<System.Guid> PaymentId
		{
			// Passes the nullable Guid from GetSystemGuid through unchanged, so null here means
			// the column holds no value.
			get
			{
				return base.GetSystemGuid(VWPaymentMetadata.ColumnNames.PaymentId);
			}
			
			// SetSystemGuid's return value gates the event. When it returns false, no
			// PropertyChanged is raised. Every typed property setter of the entity follows this
			// gate and differs only in which typed Set method it calls and, for the three address
			// types, an Int32 cast.
			set
			{
				if(base.SetSystemGuid(VWPaymentMetadata.ColumnNames.PaymentId, value))
					this.OnPropertyChanged("PaymentId");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.CategoryId
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Nullable<System.Guid> CategoryId
		{
			get
			{
				// CategoryId and CategoryName are separate columns. Changing CategoryId through
				// this property leaves CategoryName as it was loaded.
				return base.GetSystemGuid(VWPaymentMetadata.ColumnNames.CategoryId);
			}
			
			set
			{
				if(base.SetSystemGuid(VWPaymentMetadata.ColumnNames.CategoryId, value))
					this.OnPropertyChanged("CategoryId");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.AccountId
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Nullable<System.Guid> AccountId
		{
			get
			{
				// Uses the same Guid handling as PaymentId. A null result means the row has no
				// value, or that null was assigned since loading.
				return base.GetSystemGuid(VWPaymentMetadata.ColumnNames.AccountId);
			}
			
			set
			{
				if(base.SetSystemGuid(VWPaymentMetadata.ColumnNames.AccountId, value))
					this.OnPropertyChanged("AccountId");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.Number
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String Number
		{
			get
			{
				// Returns the column exactly as stored, null included. Only the esStrings wrapper
				// turns null into an empty string.
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.Number);
			}
			
			set
			{
				// The value goes to SetSystemString as given. No trimming, padding or length check
				// is applied on this side.
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.Number, value))
					this.OnPropertyChanged("Number");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BC
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String Bc
		{
			get
			{
				// Bc is a string column, while BankBC further down is a nullable Int32. No
				// conversion links the two.
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.Bc);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.Bc, value))
					this.OnPropertyChanged("Bc");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.Description
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String Description
		{
			get
			{
				// Free text, stored and returned without any change on this side.
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.Description);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.Description, value))
					this.OnPropertyChanged("Description");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.HolderAddr1
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String HolderAddr1
		{
			get
			{
				// HolderAddr1 to HolderAddr4 are four independent text columns. Nothing here
				// joins, splits or reorders them.
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.HolderAddr1);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.HolderAddr1, value))
					this.OnPropertyChanged("HolderAddr1");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.HolderAddr2
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String HolderAddr2
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.HolderAddr2);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.HolderAddr2, value))
					this.OnPropertyChanged("HolderAddr2");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.HolderAddr3
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String HolderAddr3
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.HolderAddr3);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.HolderAddr3, value))
					this.OnPropertyChanged("HolderAddr3");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.HolderAddr4
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String HolderAddr4
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.HolderAddr4);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.HolderAddr4, value))
					this.OnPropertyChanged("HolderAddr4");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.PaymentType
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Nullable<System.Int16> PaymentType
		{
			get
			{
				// Read as a nullable Int16, so a stored value lies between -32768 and 32767.
				// SetProperty accepts only a boxed Int16 for this name, not an Int32.
				return base.GetSystemInt16(VWPaymentMetadata.ColumnNames.PaymentType);
			}
			
			set
			{
				// Callers holding an int must narrow it first. For example, a variable holding
				// 40000 cast with (short) in an unchecked context becomes -25536, while in a
				// checked context it throws OverflowException before this setter runs.
				if(base.SetSystemInt16(VWPaymentMetadata.ColumnNames.PaymentType, value))
					this.OnPropertyChanged("PaymentType");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.DueDate
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Nullable<System.DateTime> DueDate
		{
			get
			{
				// The DateTime is returned as the base class supplies it. Nothing here converts
				// between local time and UTC.
				return base.GetSystemDateTime(VWPaymentMetadata.ColumnNames.DueDate);
			}
			
			set
			{
				if(base.SetSystemDateTime(VWPaymentMetadata.ColumnNames.DueDate, value))
					this.OnPropertyChanged("DueDate");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.Archived
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Nullable<System.DateTime> Archived
		{
			get
			{
				// A nullable timestamp: a row reports either null or a date, and no separate flag
				// is derived from it here.
				return base.GetSystemDateTime(VWPaymentMetadata.ColumnNames.Archived);
			}
			
			set
			{
				if(base.SetSystemDateTime(VWPaymentMetadata.ColumnNames.Archived, value))
					this.OnPropertyChanged("Archived");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.Amount
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Nullable<System.Decimal> Amount
		{
			get
			{
				// System.Decimal carries its scale, so 12.50m and 12.5m compare equal yet format
				// differently. Code that depends on the text form should not assume a fixed number
				// of decimals.
				return base.GetSystemDecimal(VWPaymentMetadata.ColumnNames.Amount);
			}
			
			set
			{
				// No sign or range check is applied, so zero and negative amounts are stored as
				// given. Assigning null clears the value.
				if(base.SetSystemDecimal(VWPaymentMetadata.ColumnNames.Amount, value))
					this.OnPropertyChanged("Amount");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BenAccount
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BenAccount
		{
			get
			{
				// Stored as plain text. No format test is applied to this column here.
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.BenAccount);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.BenAccount, value))
					this.OnPropertyChanged("BenAccount");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BenAddr1
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BenAddr1
		{
			get
			{
				// BenAddr1 to BenAddr4 are independent text columns, handled the same way as the
				// HolderAddr lines.
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.BenAddr1);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.BenAddr1, value))
					this.OnPropertyChanged("BenAddr1");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BenAddr2
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BenAddr2
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.BenAddr2);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.BenAddr2, value))
					this.OnPropertyChanged("BenAddr2");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BenAddr3
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BenAddr3
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.BenAddr3);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.BenAddr3, value))
					this.OnPropertyChanged("BenAddr3");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BenAddr4
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BenAddr4
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.BenAddr4);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.BenAddr4, value))
					this.OnPropertyChanged("BenAddr4");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BankAccount
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BankAccount
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.BankAccount);
			}
			
			// The change event is raised with the metadata column-name constant, not a literal.
			// Listeners get the property name only while that constant equals "BankAccount".
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.BankAccount, value))
					this.OnPropertyChanged(VWPaymentMetadata.ColumnNames.BankAccount);
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BankBIC
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BankBIC
		{
			get
			{
				// Stored as given. Neither length nor character set is checked on this side.
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.BankBIC);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.BankBIC, value))
					this.OnPropertyChanged("BankBIC");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BankBC
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Nullable<System.Int32> BankBC
		{
			get
			{
				// A nullable Int32, unlike the text column Bc. A null means no value for this row.
				return base.GetSystemInt32(VWPaymentMetadata.ColumnNames.BankBC);
			}
			
			set
			{
				if(base.SetSystemInt32(VWPaymentMetadata.ColumnNames.BankBC, value))
					this.OnPropertyChanged("BankBC");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BankAddr1
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BankAddr1
		{
			get
			{
				// BankAddr1 to BankAddr4 are independent text columns, handled the same way as the
				// HolderAddr and BenAddr lines.
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.BankAddr1);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.BankAddr1, value))
					this.OnPropertyChanged("BankAddr1");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BankAddr2
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BankAddr2
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.BankAddr2);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.BankAddr2, value))
					this.OnPropertyChanged("BankAddr2");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BankAddr3
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BankAddr3
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.BankAddr3);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.BankAddr3, value))
					this.OnPropertyChanged("BankAddr3");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BankAddr4
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BankAddr4
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.BankAddr4);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.BankAddr4, value))
					this.OnPropertyChanged("BankAddr4");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BankInstruction
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BankInstruction
		{
			get
			{
				// Free text with no parsing. Null and an empty string stay distinct values in the
				// column.
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.BankInstruction);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.BankInstruction, value))
					this.OnPropertyChanged("BankInstruction");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.Bookingtext
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String Bookingtext
		{
			get
			{
				// Bookingtext, ComReference and Message are each plain text columns. Setting one
				// has no effect on the others.
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.Bookingtext);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.Bookingtext, value))
					this.OnPropertyChanged("Bookingtext");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.ComReference
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String ComReference
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.ComReference);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.ComReference, value))
					this.OnPropertyChanged("ComReference");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.Message
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String Message
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.Message);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.Message, value))
					this.OnPropertyChanged("Message");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.Abroad
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Nullable<System.Boolean> Abroad
		{
			get
			{
				// Three states are possible: true, false, and null for a column with no value.
				return base.GetSystemBoolean(VWPaymentMetadata.ColumnNames.Abroad);
			}
			
			set
			{
				if(base.SetSystemBoolean(VWPaymentMetadata.ColumnNames.Abroad, value))
					this.OnPropertyChanged("Abroad");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.Currency
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String Currency
		{
			get
			{
				// Currency is free text. No code here checks it against a list of codes.
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.Currency);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.Currency, value))
					this.OnPropertyChanged("Currency");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.Country
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String Country
		{
			get
			{
				// Country is its own column, separate from HolderCtry, BenCtry and BankCtry.
				// Setting it changes none of those.
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.Country);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.Country, value))
					this.OnPropertyChanged("Country");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.Flag
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Nullable<System.Int32> Flag
		{
			get
			{
				// This class treats Flag as an opaque Int32 and neither masks nor validates it.
				return base.GetSystemInt32(VWPaymentMetadata.ColumnNames.Flag);
			}
			
			set
			{
				if(base.SetSystemInt32(VWPaymentMetadata.ColumnNames.Flag, value))
					this.OnPropertyChanged("Flag");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.CategoryName
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String CategoryName
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.CategoryName);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.CategoryName, value))
					this.OnPropertyChanged("CategoryName");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.CMFibuName
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String CMFibuName
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.CMFibuName);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.CMFibuName, value))
					this.OnPropertyChanged("CMFibuName");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.CMPeriodeId
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Nullable<System.Int32> CMPeriodeId
		{
			get
			{
				// CMPeriodeId and CMBookingId are independent nullable Int32 columns. A null means
				// the row carries no value for that column.
				return base.GetSystemInt32(VWPaymentMetadata.ColumnNames.CMPeriodeId);
			}
			
			set
			{
				if(base.SetSystemInt32(VWPaymentMetadata.ColumnNames.CMPeriodeId, value))
					this.OnPropertyChanged("CMPeriodeId");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.CMBookingId
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Nullable<System.Int32> CMBookingId
		{
			get
			{
				return base.GetSystemInt32(VWPaymentMetadata.ColumnNames.CMBookingId);
			}
			
			set
			{
				if(base.SetSystemInt32(VWPaymentMetadata.ColumnNames.CMBookingId, value))
					this.OnPropertyChanged("CMBookingId");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.VisumUser1
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Nullable<System.Int32> VisumUser1
		{
			get
			{
				// VisumUser1 and VisumUser2 are separate nullable Int32 columns. Setting one never
				// touches the other.
				return base.GetSystemInt32(VWPaymentMetadata.ColumnNames.VisumUser1);
			}
			
			set
			{
				if(base.SetSystemInt32(VWPaymentMetadata.ColumnNames.VisumUser1, value))
					this.OnPropertyChanged("VisumUser1");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.VisumUser2
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Nullable<System.Int32> VisumUser2
		{
			get
			{
				return base.GetSystemInt32(VWPaymentMetadata.ColumnNames.VisumUser2);
			}
			
			set
			{
				if(base.SetSystemInt32(VWPaymentMetadata.ColumnNames.VisumUser2, value))
					this.OnPropertyChanged("VisumUser2");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.EbppPaymentId
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Nullable<System.Guid> EbppPaymentId
		{
			get
			{
				// A second Guid column beside PaymentId. The two are stored separately, and
				// nothing here keeps them related.
				return base.GetSystemGuid(VWPaymentMetadata.ColumnNames.EbppPaymentId);
			}
			
			set
			{
				if(base.SetSystemGuid(VWPaymentMetadata.ColumnNames.EbppPaymentId, value))
					this.OnPropertyChanged("EbppPaymentId");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.DocType
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Nullable<System.Int16> DocType
		{
			get
			{
				// Read as a nullable Int16, like PaymentType. SetProperty accepts only a boxed
				// Int16 for this name.
				return base.GetSystemInt16(VWPaymentMetadata.ColumnNames.DocType);
			}
			
			set
			{
				if(base.SetSystemInt16(VWPaymentMetadata.ColumnNames.DocType, value))
					this.OnPropertyChanged("DocType");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.InDate
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Nullable<System.DateTime> InDate
		{
			get
			{
				// Another nullable DateTime, returned as supplied, with no time-zone conversion.
				return base.GetSystemDateTime(VWPaymentMetadata.ColumnNames.InDate);
			}
			
			set
			{
				if(base.SetSystemDateTime(VWPaymentMetadata.ColumnNames.InDate, value))
					this.OnPropertyChanged("InDate");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.DetailLink1
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String DetailLink1
		{
			get
			{
				// A text column. Nothing here checks that its content is well formed.
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.DetailLink1);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.DetailLink1, value))
					this.OnPropertyChanged("DetailLink1");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.PdfAvailable
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Nullable<System.Boolean> PdfAvailable
		{
			get
			{
				// PdfAvailable and XmlAvailable are independent nullable Booleans, and null is a
				// third state distinct from false.
				return base.GetSystemBoolean(VWPaymentMetadata.ColumnNames.PdfAvailable);
			}
			
			set
			{
				if(base.SetSystemBoolean(VWPaymentMetadata.ColumnNames.PdfAvailable, value))
					this.OnPropertyChanged("PdfAvailable");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.XmlAvailable
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Nullable<System.Boolean> XmlAvailable
		{
			get
			{
				return base.GetSystemBoolean(VWPaymentMetadata.ColumnNames.XmlAvailable);
			}
			
			set
			{
				if(base.SetSystemBoolean(VWPaymentMetadata.ColumnNames.XmlAvailable, value))
					this.OnPropertyChanged("XmlAvailable");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.ListName
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String ListName
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.ListName);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.ListName, value))
					this.OnPropertyChanged("ListName");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.DtaAbsId
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String DtaAbsId
		{
			get
			{
				// DtaAbsId and DtaAufId are string columns, unlike the Guid-typed PaymentId, so
				// any text is accepted unchecked.
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.DtaAbsId);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.DtaAbsId, value))
					this.OnPropertyChanged("DtaAbsId");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.DtaAufId
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String DtaAufId
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.DtaAufId);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.DtaAufId, value))
					this.OnPropertyChanged("DtaAufId");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.MandatorId
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Nullable<System.Int32> MandatorId
		{
			get
			{
				// A nullable Int32 with no range check on this side.
				return base.GetSystemInt32(VWPaymentMetadata.ColumnNames.MandatorId);
			}
			
			set
			{
				if(base.SetSystemInt32(VWPaymentMetadata.ColumnNames.MandatorId, value))
					this.OnPropertyChanged("MandatorId");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.HolderName
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String HolderName
		{
			get
			{
				// HolderName is a separate column from the single text column Holder further down.
				// Nothing here copies one into the other.
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.HolderName);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.HolderName, value))
					this.OnPropertyChanged("HolderName");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.HolderStrtNm
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String HolderStrtNm
		{
			get
			{
				// HolderName, HolderStrtNm, HolderBldgNb, HolderPstCd, HolderTwnNm,
				// HolderAdrLine1, HolderAdrLine2, HolderCtry and HolderAddressType sit beside
				// HolderAddr1 to HolderAddr4. This class stores each column independently and
				// never derives one group from the other.
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.HolderStrtNm);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.HolderStrtNm, value))
					this.OnPropertyChanged("HolderStrtNm");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.HolderBldgNb
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String HolderBldgNb
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.HolderBldgNb);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.HolderBldgNb, value))
					this.OnPropertyChanged("HolderBldgNb");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.HolderPstCd
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String HolderPstCd
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.HolderPstCd);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.HolderPstCd, value))
					this.OnPropertyChanged("HolderPstCd");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.HolderTwnNm
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String HolderTwnNm
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.HolderTwnNm);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.HolderTwnNm, value))
					this.OnPropertyChanged("HolderTwnNm");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.HolderAdrLine1
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String HolderAdrLine1
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.HolderAdrLine1);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.HolderAdrLine1, value))
					this.OnPropertyChanged("HolderAdrLine1");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.HolderAdrLine2
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String HolderAdrLine2
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.HolderAdrLine2);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.HolderAdrLine2, value))
					this.OnPropertyChanged("HolderAdrLine2");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.HolderCtry
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String HolderCtry
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.HolderCtry);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.HolderCtry, value))
					this.OnPropertyChanged("HolderCtry");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.HolderAddressType
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public ZalroRix.Shared.Core.StructuredAddress.AddressType HolderAddressType
		{
			// A null column reads as AddressType.Unknown rather than throwing. Any stored integer
			// is cast without a range check, so a number outside the enum comes back as an unnamed
			// enum value.
			get
			{
				// The column is read twice, once for the test and once for the cast. The test is
				// needed because an explicit cast from a null int? to the enum would throw
				// InvalidOperationException.
				if (base.GetSystemInt32(VWPaymentMetadata.ColumnNames.HolderAddressType).HasValue)
				{
					return (ZalroRix.Shared.Core.StructuredAddress.AddressType)base.GetSystemInt32(VWPaymentMetadata.ColumnNames.HolderAddressType);
				}
				else
				{
					return ZalroRix.Shared.Core.StructuredAddress.AddressType.Unknown;
				}
			}
			
			// The enum is stored as its Int32 value. The change event fires only when the base
			// setter reports that the stored value differs.
			set
			{
				if(base.SetSystemInt32(VWPaymentMetadata.ColumnNames.HolderAddressType, (int)value))
					this.OnPropertyChanged("HolderAddressType");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BenAddressType
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public ZalroRix.Shared.Core.StructuredAddress.AddressType BenAddressType
		{
			// Same rule as HolderAddressType: a null column reads as Unknown, and a non-null
			// integer is cast without a range check.
			get
			{
				if (base.GetSystemInt32(VWPaymentMetadata.ColumnNames.BenAddressType).HasValue)
				{
					return (ZalroRix.Shared.Core.StructuredAddress.AddressType)base.GetSystemInt32(VWPaymentMetadata.ColumnNames.BenAddressType);
				}
				else
				{
					return ZalroRix.Shared.Core.StructuredAddress.AddressType.Unknown;
				}
			}
			
			set
			{
				if(base.SetSystemInt32(VWPaymentMetadata.ColumnNames.BenAddressType, (int)value))
					this.OnPropertyChanged("BenAddressType");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BankAddressType
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public ZalroRix.Shared.Core.StructuredAddress.AddressType BankAddressType
		{
			// Same rule as HolderAddressType: a null column reads as Unknown, and a non-null
			// integer is cast without a range check.
			get
			{
				if (base.GetSystemInt32(VWPaymentMetadata.ColumnNames.BankAddressType).HasValue)
				{
					return (ZalroRix.Shared.Core.StructuredAddress.AddressType)base.GetSystemInt32(VWPaymentMetadata.ColumnNames.BankAddressType);
				}
				else
				{
					return ZalroRix.Shared.Core.StructuredAddress.AddressType.Unknown;
				}
			}
			
			set
			{
				if(base.SetSystemInt32(VWPaymentMetadata.ColumnNames.BankAddressType, (int)value))
					this.OnPropertyChanged("BankAddressType");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BenName
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BenName
		{
			get
			{
				// BenName begins the Ben group of columns, which matches the Holder group column
				// for column and is stored just as independently.
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.BenName);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.BenName, value))
					this.OnPropertyChanged("BenName");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BenStrtNm
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BenStrtNm
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.BenStrtNm);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.BenStrtNm, value))
					this.OnPropertyChanged("BenStrtNm");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BenBldgNb
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BenBldgNb
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.BenBldgNb);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.BenBldgNb, value))
					this.OnPropertyChanged("BenBldgNb");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BenPstCd
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BenPstCd
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.BenPstCd);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.BenPstCd, value))
					this.OnPropertyChanged("BenPstCd");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BenTwnNm
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BenTwnNm
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.BenTwnNm);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.BenTwnNm, value))
					this.OnPropertyChanged("BenTwnNm");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BenAdrLine1
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BenAdrLine1
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.BenAdrLine1);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.BenAdrLine1, value))
					this.OnPropertyChanged("BenAdrLine1");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BenAdrLine2
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BenAdrLine2
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.BenAdrLine2);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.BenAdrLine2, value))
					this.OnPropertyChanged("BenAdrLine2");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BenCtry
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BenCtry
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.BenCtry);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.BenCtry, value))
					this.OnPropertyChanged("BenCtry");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BankName
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BankName
		{
			get
			{
				// BankName begins the Bank group of columns, which matches the Holder and Ben
				// groups and is handled the same way.
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.BankName);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.BankName, value))
					this.OnPropertyChanged("BankName");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BankStrtNm
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BankStrtNm
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.BankStrtNm);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.BankStrtNm, value))
					this.OnPropertyChanged("BankStrtNm");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BankBldgNb
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BankBldgNb
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.BankBldgNb);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.BankBldgNb, value))
					this.OnPropertyChanged("BankBldgNb");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BankPstCd
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BankPstCd
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.BankPstCd);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.BankPstCd, value))
					this.OnPropertyChanged("BankPstCd");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BankTwnNm
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BankTwnNm
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.BankTwnNm);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.BankTwnNm, value))
					this.OnPropertyChanged("BankTwnNm");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BankAdrLine1
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BankAdrLine1
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.BankAdrLine1);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.BankAdrLine1, value))
					this.OnPropertyChanged("BankAdrLine1");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BankAdrLine2
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BankAdrLine2
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.BankAdrLine2);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.BankAdrLine2, value))
					this.OnPropertyChanged("BankAdrLine2");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.BankCtry
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String BankCtry
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.BankCtry);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.BankCtry, value))
					this.OnPropertyChanged("BankCtry");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.Beneficiary
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String Beneficiary
		{
			get
			{
				// Beneficiary, Bank and Holder are single text columns separate from BenName,
				// BankName and HolderName. Nothing here keeps them in step.
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.Beneficiary);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.Beneficiary, value))
					this.OnPropertyChanged("Beneficiary");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.Bank
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String Bank
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.Bank);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.Bank, value))
					this.OnPropertyChanged("Bank");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.Holder
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String Holder
		{
			get
			{
				return base.GetSystemString(VWPaymentMetadata.ColumnNames.Holder);
			}
			
			set
			{
				if(base.SetSystemString(VWPaymentMetadata.ColumnNames.Holder, value))
					this.OnPropertyChanged("Holder");
			}
		}
		
		/// <summary>
		/// Maps to VWPayment.QRCode
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String QRCode
		{
			// This column is addressed by the literal "QRCode" rather than a metadata constant. A
			// rename in VWPaymentMetadata will not reach this property.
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

		/// <summary>
		/// Maps to VWPayment.QRManuallyCreated
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Nullable<System.Int32> QRManuallyCreated
		{
			// Reads the column as a nullable Int32 and returns it unchanged, with null for a
			// missing value.
			get
			{
				System.Nullable<System.Int32> i = base.GetSystemInt32(VWPaymentMetadata.ColumnNames.QRManuallyCreated);
				if (i.HasValue)
					return i.Value;
				else
					return null;
			}
			
			set
			{
				// The column is an Int32, not a Boolean, so any non-null integer is stored as
				// given.
				if(base.SetSystemInt32(VWPaymentMetadata.ColumnNames.QRManuallyCreated, value))
					this.OnPropertyChanged("QRManuallyCreated");
			}
		}

		#endregion


		#region Housekeeping methods

		/// <summary>
		/// Applies each key of the dictionary through SetProperty in the dictionary's enumeration
		/// order. An unknown key throws part way through, leaving the keys already applied in
		/// place.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			// The foreach casts each key to string, so a non-string key throws
			// InvalidCastException before SetProperty is reached. A null dictionary throws
			// NullReferenceException at the Keys access.
			foreach (string propertyName in values.Keys)
			{
				// Each value is looked up again by key. For a mapped name, a key whose value is
				// null passes null into SetProperty, which sends it down the text branch.
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		/// <summary>
		/// Dispatches one named value to the matching typed setter. Names are first looked up as
		/// mapped properties of the view metadata. Names that are only extra columns of the row go
		/// to SetColumn unchanged. Any other name throws, so a misspelt key fails loudly and is not
		/// dropped.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			// The switch labels below compare with exact, case-sensitive string equality. A name
			// must match a label to reach a setter, and a mapped name with no label falls through
			// its switch without effect.
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// A null or a string always goes through the esStrings wrappers, which parse the
				// text into the column type. Every mapped property has a case here, so text from a
				// form or a serializer can set any column.
				if (value == null || value is System.String)
				{
					// Example: SetProperty("Amount", "12") reaches esStrings.Amount, where
					// Convert.ToDecimal yields 12m, and the Amount property stores it, raising its
					// event only if SetSystemDecimal returns true. SetProperty("Amount", null)
					// clears the column by the same path.
					switch (name)
					{
						// Example: SetProperty("PaymentId", "abc") throws FormatException from the
						// Guid constructor before any assignment, so PaymentId keeps its value.
						// Inside SetProperties, this also stops the loop with the earlier keys
						// already set.
						case "PaymentId": this.str().PaymentId = (string)value; break;
						case "CategoryId": this.str().CategoryId = (string)value; break;
						case "AccountId": this.str().AccountId = (string)value; break;
						case "Number": this.str().Number = (string)value; break;
						case "Bc": this.str().Bc = (string)value; break;
						case "Description": this.str().Description = (string)value; break;
						case "HolderAddr1": this.str().HolderAddr1 = (string)value; break;
						case "HolderAddr2": this.str().HolderAddr2 = (string)value; break;
						case "HolderAddr3": this.str().HolderAddr3 = (string)value; break;
						case "HolderAddr4": this.str().HolderAddr4 = (string)value; break;
						case "PaymentType": this.str().PaymentType = (string)value; break;
						case "DueDate": this.str().DueDate = (string)value; break;
						case "Archived": this.str().Archived = (string)value; break;
						case "Amount": this.str().Amount = (string)value; break;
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
						case "Message": this.str().Message = (string)value; break;
						case "Abroad": this.str().Abroad = (string)value; break;
						case "Currency": this.str().Currency = (string)value; break;
						case "Country": this.str().Country = (string)value; break;
						case "Flag": this.str().Flag = (string)value; break;
						case "CategoryName": this.str().CategoryName = (string)value; break;
						case "CMFibuName": this.str().CMFibuName = (string)value; break;
						case "CMPeriodeId": this.str().CMPeriodeId = (string)value; break;
						case "CMBookingId": this.str().CMBookingId = (string)value; break;
						case "VisumUser1": this.str().VisumUser1 = (string)value; break;
						case "VisumUser2": this.str().VisumUser2 = (string)value; break;
						case "EbppPaymentId": this.str().EbppPaymentId = (string)value; break;
						case "DocType": this.str().DocType = (string)value; break;
						case "InDate": this.str().InDate = (string)value; break;
						case "DetailLink1": this.str().DetailLink1 = (string)value; break;
						case "PdfAvailable": this.str().PdfAvailable = (string)value; break;
						case "XmlAvailable": this.str().XmlAvailable = (string)value; break;
						case "ListName": this.str().ListName = (string)value; break;
						case "DtaAbsId": this.str().DtaAbsId = (string)value; break;
						case "DtaAufId": this.str().DtaAufId = (string)value; break;
						case "MandatorId": this.str().MandatorId = (string)value; break;
						case "HolderName": this.str().HolderName = (string)value; break;
						case "HolderStrtNm": this.str().HolderStrtNm = (string)value; break;
						case "HolderBldgNb": this.str().HolderBldgNb = (string)value; break;
						case "HolderPstCd": this.str().HolderPstCd = (string)value; break;
						case "HolderTwnNm": this.str().HolderTwnNm = (string)value; break;
						case "HolderAdrLine1": this.str().HolderAdrLine1 = (string)value; break;
						case "HolderAdrLine2": this.str().HolderAdrLine2 = (string)value; break;
						case "HolderCtry": this.str().HolderCtry = (string)value; break;
						// Example: "2" is parsed by Convert.ToInt32 and stored as (AddressType)2,
						// whether or not the enum defines a name for that number.
						case "HolderAddressType": this.str().HolderAddressType = (string)value; break;
						case "BenName": this.str().BenName = (string)value; break;
						case "BenStrtNm": this.str().BenStrtNm = (string)value; break;
						case "BenBldgNb": this.str().BenBldgNb = (string)value; break;
						case "BenPstCd": this.str().BenPstCd = (string)value; break;
						case "BenTwnNm": this.str().BenTwnNm = (string)value; break;
						case "BenAdrLine1": this.str().BenAdrLine1 = (string)value; break;
						case "BenAdrLine2": this.str().BenAdrLine2 = (string)value; break;
						case "BenCtry": this.str().BenCtry = (string)value; break;
						case "BenAddressType": this.str().BenAddressType = (string)value; break;
						case "BankName": this.str().BankName = (string)value; break;
						case "BankStrtNm": this.str().BankStrtNm = (string)value; break;
						case "BankBldgNb": this.str().BankBldgNb = (string)value; break;
						case "BankPstCd": this.str().BankPstCd = (string)value; break;
						case "BankTwnNm": this.str().BankTwnNm = (string)value; break;
						case "BankAdrLine1": this.str().BankAdrLine1 = (string)value; break;
						case "BankAdrLine2": this.str().BankAdrLine2 = (string)value; break;
						case "BankCtry": this.str().BankCtry = (string)value; break;
						case "BankAddressType": this.str().BankAddressType = (string)value; break;
						case "Beneficiary": this.str().Beneficiary = (string)value; break;
						case "Bank": this.str().Bank = (string)value; break;
						case "Holder": this.str().Holder = (string)value; break;
						case "QRCode": this.str().QRCode = (string)value; break;
					}
				}
				else
				{
					// Other values are applied only when their runtime type is exactly the column
					// type. For example, an Int32 passed for PaymentType (Int16) or a double
					// passed for Amount is left unassigned. String-typed columns have no case
					// here, so a non-string value for them is ignored without a change event.
					switch (name)
					{
						// The nullable cast works because a boxed Guid can be unboxed straight to
						// Guid?. Each case below relies on the same rule for its own value type.
						case "PaymentId":
							if (value is System.Guid)
								this.PaymentId = (System.Guid?)value;
							// The change event fires even when the type test above failed and
							// nothing was assigned. Listeners must not assume the value actually
							// changed.
							OnPropertyChanged("PaymentId");
							break;
						case "CategoryId":
							if (value is System.Guid)
								this.CategoryId = (System.Guid?)value;
							OnPropertyChanged("CategoryId");
							break;
						case "AccountId":
							if (value is System.Guid)
								this.AccountId = (System.Guid?)value;
							OnPropertyChanged("AccountId");
							break;
						// Example: SetProperty("PaymentType", (short)5) passes the test and stores
						// 5. Listeners can then see PaymentType twice, once from the property
						// setter if the base reports a change and once from the call below.
						case "PaymentType":
							if (value is System.Int16)
								this.PaymentType = (System.Int16?)value;
							OnPropertyChanged("PaymentType");
							break;
						// A DateTimeOffset fails this test and leaves DueDate as it was. Strings
						// never get here, because the text branch above handles them.
						case "DueDate":
							if (value is System.DateTime)
								this.DueDate = (System.DateTime?)value;
							OnPropertyChanged("DueDate");
							break;
						case "Archived":
							if (value is System.DateTime)
								this.Archived = (System.DateTime?)value;
							OnPropertyChanged("Archived");
							break;
						case "Amount":
							if (value is System.Decimal)
								this.Amount = (System.Decimal?)value;
							OnPropertyChanged("Amount");
							break;
						case "BankBC":
							if (value is System.Int32)
								this.BankBC = (System.Int32?)value;
							OnPropertyChanged("BankBC");
							break;
						// Only a boxed bool sets this flag. An Int32 of 0 or 1 fails the test and
						// leaves Abroad unchanged.
						case "Abroad":
							if (value is System.Boolean)
								this.Abroad = (System.Boolean?)value;
							OnPropertyChanged("Abroad");
							break;
						case "Flag":
							if (value is System.Int32)
								this.Flag = (System.Int32?)value;
							OnPropertyChanged("Flag");
							break;
						case "CMPeriodeId":
							if (value is System.Int32)
								this.CMPeriodeId = (System.Int32?)value;
							OnPropertyChanged("CMPeriodeId");
							break;
						case "CMBookingId":
							if (value is System.Int32)
								this.CMBookingId = (System.Int32?)value;
							OnPropertyChanged("CMBookingId");
							break;
						case "VisumUser1":
							if (value is System.Int32)
								this.VisumUser1 = (System.Int32?)value;
							OnPropertyChanged("VisumUser1");
							break;
						case "VisumUser2":
							if (value is System.Int32)
								this.VisumUser2 = (System.Int32?)value;
							OnPropertyChanged("VisumUser2");
							break;
						case "EbppPaymentId":
							if (value is System.Guid)
								this.EbppPaymentId = (System.Guid?)value;
							OnPropertyChanged("EbppPaymentId");
							break;
						case "DocType":
							if (value is System.Int16)
								this.DocType = (System.Int16?)value;
							OnPropertyChanged("DocType");
							break;
						case "InDate":
							if (value is System.DateTime)
								this.InDate = (System.DateTime?)value;
							OnPropertyChanged("InDate");
							break;
						case "PdfAvailable":
							if (value is System.Boolean)
								this.PdfAvailable = (System.Boolean?)value;
							OnPropertyChanged("PdfAvailable");
							break;
						case "XmlAvailable":
							if (value is System.Boolean)
								this.XmlAvailable = (System.Boolean?)value;
							OnPropertyChanged("XmlAvailable");
							break;
						case "MandatorId":
							if (value is System.Int32)
								this.MandatorId = (System.Int32?)value;
							OnPropertyChanged("MandatorId");
							break;
						// The three address-type cases accept either the raw Int32 stored in the
						// column or the enum itself. Any other non-null type resets the property
						// to default(AddressType) instead of being ignored, unlike the other
						// cases.
						case "HolderAddressType":
							// The Int32 test comes first. A boxed enum is not an Int32 at runtime,
							// so it falls to the second test, while a boxed Int16 or Int64 reaches
							// the else branch and resets the property to default.
							if (value is System.Int32)
								this.HolderAddressType = (AddressType)(int)value;
							else if (value is AddressType)
								this.HolderAddressType = (AddressType)value;
							else
								this.HolderAddressType = default(AddressType);
							// This raises a second change event after the setter's own, so
							// listeners may see HolderAddressType twice for one call.
							OnPropertyChanged("HolderAddressType");
							break;
						case "BenAddressType":
							if (value is System.Int32)
								this.BenAddressType = (AddressType)(int)value;
							else if (value is AddressType)
								this.BenAddressType = (AddressType)value;
							else
								this.BenAddressType = default(AddressType);
							OnPropertyChanged("BenAddressType");
							break;
						case "BankAddressType":
							if (value is System.Int32)
								this.BankAddressType = (AddressType)(int)value;
							else if (value is AddressType)
								this.BankAddressType = (AddressType)value;
							else
								this.BankAddressType = default(AddressType);
							OnPropertyChanged("BankAddressType");
							break;
					}
				}
			}
			else if (this.ContainsColumn(name))
			{
				// Names that exist only as extra columns of the row bypass every typed setter, and
				// this method raises no property event for them.
				this.SetColumn(name, value);
			}
			else
			{
				// The exception is the base Exception type, so callers cannot catch it by a
				// narrower type. Its message carries the unknown name.
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}

		#endregion


		#region String Properties

		/// <summary>
		/// Do not use this properties in your C# code, they are used primarly for Serialization.
		/// </summary>
		public esStrings str()
		{
			// The wrapper is created lazily and cached for the life of the entity. The field is
			// NonSerialized, so after deserialization it is null and is rebuilt on the first call.
			if (esstrings == null)
			{
				// The wrapper keeps a reference back to this entity. Caching it means the repeated
				// str() calls in SetProperty allocate only once.
				esstrings = new esStrings(this);
			}

			// Every later call returns this same instance until the entity is serialized and
			// restored.
			return esstrings;
		}
				
		#endregion
	
		
		#region Advanced Methods
		
		/// <summary>
		/// Column lookups in SetProperty depend on this metadata. Its property names must match the
		/// case labels there.
		/// </summary>
		override protected IMetadata Meta
		{
			// SetProperty reads this property once per name, so each dictionary key costs one
			// metadata lookup through VWPaymentMetadata.
			get { return VWPaymentMetadata.Meta(); }
		}
		
		#endregion

		#region EntityQuery

		/// <summary>
		/// The cached query is excluded from data-contract serialization. A deserialized entity
		/// builds a fresh one on first access.
		/// </summary>
		[IgnoreDataMember]
		VWPaymentQuery query;

		/// <summary>
		/// Created on first use and wired through InitQuery, so loads raise OnQueryLoaded and share
		/// this entity's connection.
		/// </summary>
		public VWPaymentQuery Query
		{
			get
			{
				// After Load(query) has replaced the field, this getter returns that
				// caller-supplied query rather than building a new one.
				if (this.query == null)
				{
					this.query = new VWPaymentQuery();
					// Without this step, the new query would carry no OnLoadDelegate from this
					// entity and no connection copied from it.
					this.InitQuery(query);
				}
				return this.query;
			}
		}

		/// <summary>
		/// Replaces any cached query with the caller's one, so Query afterwards returns this query,
		/// not a previously built one. The return value is whatever the query's Load reports.
		/// </summary>
		public bool Load(VWPaymentQuery query)
		{
			// The field is set before InitQuery so that the Query getter below returns this object
			// rather than building a fresh one. A null argument makes InitQuery throw
			// NullReferenceException before any load starts.
			this.query = query;
			this.InitQuery(this.query);
			// Query returns the field just assigned, so the load runs on the caller's own query
			// object.
			return Query.Load();
		}
		
		/// <summary>
		/// Routes loaded rows back into this entity through OnQueryLoaded. The entity's connection
		/// is copied only when the query has none, so a connection set by the caller is kept.
		/// </summary>
		protected void InitQuery(VWPaymentQuery query)
		{
			// The delegate is assigned with =, not combined with +=, so the query's earlier
			// OnLoadDelegate value is replaced by this entity's handler.
			query.OnLoadDelegate = this.OnQueryLoaded;
			if(!query.es2.HasConnection)
			{           
				// The cast reaches Connection through the IEntity interface, which is required
				// when the base class implements that member explicitly.
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}
			
		#endregion
		
		#region esStrings
		
		/// <summary>
		/// Text view of every column, used by SetProperty for string input. Getters turn null into
		/// an empty string, and setters parse text with System.Convert or the Guid constructor.
		/// Parsing follows the current culture for dates and numbers, so text written on one
		/// culture may not read back on another.
		/// </summary>
		public sealed class esStrings
		{
			/// <summary>
			/// There is no null check. A wrapper built with null throws NullReferenceException on
			/// first property access.
			/// </summary>
			public esStrings(esVWPayment entity)
			{
				this.entity = entity;
			}
	
			public System.String PaymentId
			{
				get
				{
					System.Guid? data = this.entity.PaymentId;
					// A null Guid yields an empty string. Otherwise the standard hyphenated "D"
					// format is produced, which the Guid constructor in the setter parses back.
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					// The text must be a Guid format that the Guid constructor accepts; otherwise
					// it throws FormatException.
					this.entity.PaymentId = string.IsNullOrEmpty(value) ? (System.Nullable<System.Guid>)null : new System.Guid(value);
				}
			}
			
			public System.String CategoryId
			{
				get
				{
					System.Guid? data = this.entity.CategoryId;
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					// Null or empty text clears the column. Other text must parse as a Guid or it
					// throws FormatException.
					this.entity.CategoryId = string.IsNullOrEmpty(value) ? (System.Nullable<System.Guid>)null :  new System.Guid(value);
				}
			}
			
			public System.String AccountId
			{
				get
				{
					System.Guid? data = this.entity.AccountId;
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					// Example: an empty string clears AccountId, while "not-a-guid" throws
					// FormatException and leaves the old value in place.
					this.entity.AccountId = string.IsNullOrEmpty(value) ? (System.Nullable<System.Guid>)null :  new System.Guid(value);
				}
			}
			
			public System.String Number
			{
				get
				{
					// For a string column, Convert.ToString returns the same string, so this
					// getter differs from the typed property only in mapping null to an empty
					// string.
					System.String data = this.entity.Number;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					// Null stays null and an empty string stays empty. Text read from the getter
					// and written back therefore turns a null column into an empty one.
					this.entity.Number = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String Bc
			{
				get
				{
					System.String data = this.entity.Bc;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.Bc = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String Description
			{
				get
				{
					System.String data = this.entity.Description;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.Description = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String HolderAddr1
			{
				get
				{
					System.String data = this.entity.HolderAddr1;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.HolderAddr1 = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String HolderAddr2
			{
				get
				{
					System.String data = this.entity.HolderAddr2;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.HolderAddr2 = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String HolderAddr3
			{
				get
				{
					System.String data = this.entity.HolderAddr3;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.HolderAddr3 = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String HolderAddr4
			{
				get
				{
					System.String data = this.entity.HolderAddr4;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.HolderAddr4 = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String PaymentType
			{
				get
				{
					System.Int16? data = this.entity.PaymentType;
					// Example: a stored 7 reads as "7" and writes back as 7. A null reads as an
					// empty string, and empty text given to the setter throws FormatException,
					// because only a null reference is turned into 0.
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					// Convert.ToInt16 turns a null string into 0, so null stores 0 rather than
					// clearing the column. Text outside the range -32768 to 32767 throws
					// OverflowException.
					this.entity.PaymentType = System.Convert.ToInt16(value);
				}
			}
			
			/// <summary>
			/// A null DueDate reads as an empty string here. That empty string is not accepted back
			/// by the setter, which maps only a null reference to a cleared column.
			/// </summary>
			public System.String DueDate
			{
				get
				{
					System.DateTime? data = this.entity.DueDate;
					// Formatting uses the current culture. The setter parses it back only on a
					// culture with the same date format.
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					// Null clears the column. Other text is parsed with the current culture.
					this.entity.DueDate = value == null ? (System.Nullable<System.DateTime>)null :  System.Convert.ToDateTime(value);
				}
			}
			
			public System.String Archived
			{
				get
				{
					System.DateTime? data = this.entity.Archived;
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					// Null clears the column. Other text is parsed with the current culture.
					this.entity.Archived = value == null ? (System.Nullable<System.DateTime>)null :  System.Convert.ToDateTime(value);
				}
			}
			
			/// <summary>
			/// The setter tests IsNullOrEmpty, so the empty string read from a null Amount maps
			/// back to null, and the column round-trips through text even when unset. Non-empty
			/// text that is not a number throws FormatException.
			/// </summary>
			public System.String Amount
			{
				get
				{
					System.Decimal? data = this.entity.Amount;
					// Formatting uses the current culture, so 12.50 may read "12,50" on a culture
					// with a decimal comma.
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					// Null clears the column.
					this.entity.Amount = string.IsNullOrEmpty(value) ? (System.Nullable<System.Decimal>)null :  System.Convert.ToDecimal(value);
				}
			}
			
			public System.String BenAccount
			{
				get
				{
					System.String data = this.entity.BenAccount;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.BenAccount = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String BenAddr1
			{
				get
				{
					System.String data = this.entity.BenAddr1;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.BenAddr1 = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String BenAddr2
			{
				get
				{
					System.String data = this.entity.BenAddr2;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.BenAddr2 = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String BenAddr3
			{
				get
				{
					System.String data = this.entity.BenAddr3;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.BenAddr3 = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String BenAddr4
			{
				get
				{
					System.String data = this.entity.BenAddr4;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.BenAddr4 = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String BankAccount
			{
				get
				{
					System.String data = this.entity.BankAccount;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.BankAccount = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String BankBIC
			{
				get
				{
					System.String data = this.entity.BankBIC;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.BankBIC = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String BankBC
			{
				get
				{
					System.Int32? data = this.entity.BankBC;
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					// Null clears the column. Text outside the Int32 range throws
					// OverflowException.
					this.entity.BankBC = string.IsNullOrEmpty(value) ? (System.Nullable<System.Int32>)null :  System.Convert.ToInt32(value);
				}
			}
			
			public System.String BankAddr1
			{
				get
				{
					System.String data = this.entity.BankAddr1;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.BankAddr1 = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String BankAddr2
			{
				get
				{
					System.String data = this.entity.BankAddr2;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.BankAddr2 = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String BankAddr3
			{
				get
				{
					System.String data = this.entity.BankAddr3;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.BankAddr3 = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String BankAddr4
			{
				get
				{
					System.String data = this.entity.BankAddr4;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.BankAddr4 = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String BankInstruction
			{
				get
				{
					System.String data = this.entity.BankInstruction;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.BankInstruction = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String Bookingtext
			{
				get
				{
					System.String data = this.entity.Bookingtext;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.Bookingtext = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String ComReference
			{
				get
				{
					System.String data = this.entity.ComReference;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.ComReference = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String Message
			{
				get
				{
					System.String data = this.entity.Message;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.Message = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String Abroad
			{
				get
				{
					System.Boolean? data = this.entity.Abroad;
					// A true value reads as "True", which Convert.ToBoolean accepts back, so
					// non-null values round-trip through text.
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					// Convert.ToBoolean turns a null string into false. Only "True" or "False",
					// ignoring case and surrounding white space, parse; other text throws
					// FormatException.
					this.entity.Abroad = System.Convert.ToBoolean(value);
				}
			}
			
			public System.String Currency
			{
				get
				{
					System.String data = this.entity.Currency;
					return data == null ? (System.String)null : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.Currency = System.Convert.ToString(value);
				}
			}
			
			public System.String Country
			{
				get
				{
					System.String data = this.entity.Country;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.Country = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String Flag
			{
				get
				{
					System.Int32? data = this.entity.Flag;
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					// Empty text and null both clear Flag. For example, "12" stores 12, while
					// "1.5" throws FormatException.
					this.entity.Flag = string.IsNullOrEmpty(value) ? (System.Nullable<System.Int32>)null :  System.Convert.ToInt32(value);
				}
			}
			
			public System.String CategoryName
			{
				get
				{
					System.String data = this.entity.CategoryName;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.CategoryName = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String CMFibuName
			{
				get
				{
					System.String data = this.entity.CMFibuName;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.CMFibuName = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String CMPeriodeId
			{
				get
				{
					System.Int32? data = this.entity.CMPeriodeId;
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.CMPeriodeId = string.IsNullOrEmpty(value) ? (System.Nullable<System.Int32>)null :  System.Convert.ToInt32(value);
				}
			}
			
			public System.String CMBookingId
			{
				get
				{
					System.Int32? data = this.entity.CMBookingId;
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.CMBookingId = string.IsNullOrEmpty(value) ? (System.Nullable<System.Int32>)null :  System.Convert.ToInt32(value);
				}
			}
			
			public System.String VisumUser1
			{
				get
				{
					System.Int32? data = this.entity.VisumUser1;
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.VisumUser1 = string.IsNullOrEmpty(value) ? (System.Nullable<System.Int32>)null :  System.Convert.ToInt32(value);
				}
			}
			
			public System.String VisumUser2
			{
				get
				{
					System.Int32? data = this.entity.VisumUser2;
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.VisumUser2 = string.IsNullOrEmpty(value) ? (System.Nullable<System.Int32>)null :  System.Convert.ToInt32(value);
				}
			}
			
			public System.String EbppPaymentId
			{
				get
				{
					System.Guid? data = this.entity.EbppPaymentId;
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					// Null or empty text clears the column. Other text must parse as a Guid.
					this.entity.EbppPaymentId = string.IsNullOrEmpty(value) ? (System.Nullable<System.Guid>)null :  new System.Guid(value);
				}
			}
			
			public System.String DocType
			{
				get
				{
					System.Int16? data = this.entity.DocType;
					// A null DocType reads as an empty string, which the setter maps back to null,
					// so this column round-trips through text, including the null case.
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					// Null clears the column. Text outside the range -32768 to 32767 throws
					// OverflowException.
					this.entity.DocType = string.IsNullOrEmpty(value) ? (System.Nullable<System.Int16>)null :  System.Convert.ToInt16(value);
				}
			}
			
			public System.String InDate
			{
				get
				{
					System.DateTime? data = this.entity.InDate;
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					// Null clears the column. Other text is parsed with the current culture.
					this.entity.InDate = value == null ? (System.Nullable<System.DateTime>)null :  System.Convert.ToDateTime(value);
				}
			}
			
			public System.String DetailLink1
			{
				get
				{
					System.String data = this.entity.DetailLink1;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.DetailLink1 = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String PdfAvailable
			{
				get
				{
					System.Boolean? data = this.entity.PdfAvailable;
					// Reads "True", "False" or an empty string. The setter accepts the first two
					// and a null reference, but empty text throws FormatException.
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					// Null clears the column. Other text must be "True" or "False" in any case.
					this.entity.PdfAvailable = value == null ? (System.Nullable<System.Boolean>)null :  System.Convert.ToBoolean(value);
				}
			}
			
			public System.String XmlAvailable
			{
				get
				{
					System.Boolean? data = this.entity.XmlAvailable;
					// Uses the same mapping as PdfAvailable: null clears the column, text such as
					// "true" or "FALSE" parses, and empty text throws.
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.XmlAvailable = value == null ? (System.Nullable<System.Boolean>)null :  System.Convert.ToBoolean(value);
				}
			}
			
			public System.String ListName
			{
				get
				{
					System.String data = this.entity.ListName;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.ListName = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String DtaAbsId
			{
				get
				{
					System.String data = this.entity.DtaAbsId;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.DtaAbsId = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String DtaAufId
			{
				get
				{
					System.String data = this.entity.DtaAufId;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.DtaAufId = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String MandatorId
			{
				get
				{
					System.Int32? data = this.entity.MandatorId;
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					// Null clears the column.
					this.entity.MandatorId = string.IsNullOrEmpty(value) ? (System.Nullable<System.Int32>)null :  System.Convert.ToInt32(value);
				}
			}
			
			public System.String HolderName
			{
				get
				{
					System.String data = this.entity.HolderName;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.HolderName = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String HolderStrtNm
			{
				get
				{
					System.String data = this.entity.HolderStrtNm;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.HolderStrtNm = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String HolderBldgNb
			{
				get
				{
					System.String data = this.entity.HolderBldgNb;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.HolderBldgNb = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String HolderPstCd
			{
				get
				{
					System.String data = this.entity.HolderPstCd;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.HolderPstCd = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String HolderTwnNm
			{
				get
				{
					System.String data = this.entity.HolderTwnNm;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.HolderTwnNm = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String HolderAdrLine1
			{
				get
				{
					System.String data = this.entity.HolderAdrLine1;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.HolderAdrLine1 = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String HolderAdrLine2
			{
				get
				{
					System.String data = this.entity.HolderAdrLine2;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.HolderAdrLine2 = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String HolderCtry
			{
				get
				{
					System.String data = this.entity.HolderCtry;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.HolderCtry = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String HolderAddressType
			{
				get
				{
					// Always yields the numeric value, never the enum name. For example, a stored
					// 2 reads as "2", and a null column reads as the number of
					// AddressType.Unknown.
					return System.Convert.ToString((int)this.entity.HolderAddressType);
				}
				
				set
				{
					// Expects the numeric form written by the getter. A null string becomes 0, and
					// a name such as "Unknown" throws FormatException.
					this.entity.HolderAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)System.Convert.ToInt32(value);
				}
			}
			
			public System.String BenAddressType
			{
				get
				{
					// Yields a number even for a null column, because the entity getter has
					// already replaced null with Unknown before the int cast.
					return System.Convert.ToString((int)this.entity.BenAddressType);
				}
				
				set
				{
					// Expects the numeric form, as for HolderAddressType. A null string becomes 0.
					this.entity.BenAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)System.Convert.ToInt32(value);
				}
			}
			
			public System.String BankAddressType
			{
				get
				{
					return System.Convert.ToString((int)this.entity.BankAddressType);
				}
				
				set
				{
					// Expects the numeric form, as for HolderAddressType. A null string becomes 0.
					this.entity.BankAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)System.Convert.ToInt32(value);
				}
			}
			
			public System.String BenName
			{
				get
				{
					System.String data = this.entity.BenName;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.BenName = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String BenStrtNm
			{
				get
				{
					System.String data = this.entity.BenStrtNm;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.BenStrtNm = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String BenBldgNb
			{
				get
				{
					System.String data = this.entity.BenBldgNb;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.BenBldgNb = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String BenPstCd
			{
				get
				{
					System.String data = this.entity.BenPstCd;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.BenPstCd = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String BenTwnNm
			{
				get
				{
					System.String data = this.entity.BenTwnNm;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.BenTwnNm = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String BenAdrLine1
			{
				get
				{
					System.String data = this.entity.BenAdrLine1;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.BenAdrLine1 = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String BenAdrLine2
			{
				get
				{
					System.String data = this.entity.BenAdrLine2;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.BenAdrLine2 = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String BenCtry
			{
				get
				{
					System.String data = this.entity.BenCtry;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.BenCtry = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String BankName
			{
				get
				{
					System.String data = this.entity.BankName;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.BankName = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String BankStrtNm
			{
				get
				{
					System.String data = this.entity.BankStrtNm;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.BankStrtNm = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String BankBldgNb
			{
				get
				{
					System.String data = this.entity.BankBldgNb;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.BankBldgNb = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String BankPstCd
			{
				get
				{
					System.String data = this.entity.BankPstCd;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.BankPstCd = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String BankTwnNm
			{
				get
				{
					System.String data = this.entity.BankTwnNm;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.BankTwnNm = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String BankAdrLine1
			{
				get
				{
					System.String data = this.entity.BankAdrLine1;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.BankAdrLine1 = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String BankAdrLine2
			{
				get
				{
					System.String data = this.entity.BankAdrLine2;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.BankAdrLine2 = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String BankCtry
			{
				get
				{
					System.String data = this.entity.BankCtry;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.BankCtry = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String Beneficiary
			{
				get
				{
					System.String data = this.entity.Beneficiary;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.Beneficiary = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String Bank
			{
				get
				{
					System.String data = this.entity.Bank;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.Bank = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String Holder
			{
				get
				{
					System.String data = this.entity.Holder;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.Holder = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String QRCode
			{
				get
				{
					// The text passes through unchanged in both directions. The only mapping is
					// null to an empty string on read.
					System.String data = this.entity.QRCode;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
	
				set
				{
					this.entity.QRCode = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}

			/// <summary>
			/// The wrapper holds no values of its own. Every read and write goes straight to this
			/// entity's typed properties, so change events and column state stay in one place.
			/// </summary>
			private esVWPayment entity;
		}
		#endregion
		
		/// <summary>
		/// Excluded from binary serialization because the wrapper can be rebuilt from the entity at
		/// any time by str().
		/// </summary>
		[NonSerialized]
		private esStrings esstrings = null;
	}
}
