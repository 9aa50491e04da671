/*
 * Maps one row of a payment view onto an entity whose typed properties each read and write one
 * named column through the EntitySpaces base class, raising a change notification only when the
 * base setter reports a change. Three address-type columns hold an enum stored as an int, and the
 * getters turn a null column into Unknown. A nested text view, reached through str(), formats each
 * column as a string and parses strings back into the typed properties. SetProperty and
 * SetProperties send each name and value pair to that text view when the value is text or null, or
 * to the typed property otherwise. Loading goes through a cached query object that is wired to
 * this entity, so its results fill the row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using ZalroRix.Shared.Core.StructuredAddress;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// This entity maps one row of the VWPayPayment view. Each property reads and writes its column
	/// through the base class, and raises a change event only when the base setter reports a
	/// change.
	/// </summary>
	[Serializable]
	[DataContract]
	public abstract class esVWPayPayment : esEntity, IPaymentAndHolderAddresses, IPaymentAddresses, IBeneficiaryAddress, IBankAddress, IAccountHolderAddress
	{
		/// <summary>
		/// The constructor is public, but the class is abstract, so it runs only while a concrete
		/// subclass is being built. Each assignment below calls a virtual property. An override in
		/// that subclass therefore runs here, before the subclass's own constructor body has run,
		/// and must not depend on state that body sets up.
		/// </summary>
		public esVWPayPayment()
		{


			// The three address types are written as NotDefined on construction, so a new entity
			// stores a concrete value instead of the null that would read back as 255.
			this.BenAddressType = ZalroRix.Shared.Core.StructuredAddress.AddressType.NotDefined;

				
			// This write goes through the setter, so it can raise a BankAddressType change
			// notification on a new entity whenever the base setter reports the column as changed.
			// Handlers attached later never see these construction-time events.
			this.BankAddressType = ZalroRix.Shared.Core.StructuredAddress.AddressType.NotDefined;

				
			// The holder type is written last of the three, but the order carries no meaning: each
			// write touches only its own column and reads nothing the others set.
			this.HolderAddressType = ZalroRix.Shared.Core.StructuredAddress.AddressType.NotDefined;

		}
	
		
			
		/// <summary>
		/// With EmitDefaultValue false, a data contract serializer leaves this member out when it
		/// is null. On deserialization a missing member never calls the setter, so the column keeps
		/// whatever the construction path left in it. The property is virtual, and both the text
		/// view and SetProperty call through it, so an override affects every write path.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Guid? PayPaymentId
		{
			get
			{
				// The value comes from the base row storage and is keyed by the column name taken
				// from the metadata. The change notification below uses the property name instead,
				// so the two names are kept apart and must both stay valid when the view changes.
				return base.GetSystemGuid(VWPayPaymentMetadata.ColumnNames.PayPaymentId);
			}
			
			set
			{
				// The change event is raised only when SetSystemGuid returns true, meaning the
				// stored value actually changed, so assigning the same value raises no event.
				if(base.SetSystemGuid(VWPayPaymentMetadata.ColumnNames.PayPaymentId, value))
				{
					// The notification carries the property name, so bindings that listen for
					// PayPaymentId by name are updated. Nothing is raised when the base setter
					// returns false.
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.PayPaymentId);
				}
			}
		}	

				
			
		/// <summary>
		/// PaymentId is a second Guid column held next to PayPaymentId. The two are read and
		/// written separately, and nothing in this class keeps them consistent with each other.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Guid? PaymentId
		{
			get
			{
				return base.GetSystemGuid(VWPayPaymentMetadata.ColumnNames.PaymentId);
			}
			
			set
			{
				if(base.SetSystemGuid(VWPayPaymentMetadata.ColumnNames.PaymentId, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.PaymentId);
				}
			}
		}	

				
			
		/// <summary>
		/// This is a nullable date. Its text accessor parses with Convert.ToDateTime, which never
		/// yields null, so the only way to clear PayDueDate is to assign null to this typed
		/// property.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.DateTime? PayDueDate
		{
			get
			{
				return base.GetSystemDateTime(VWPayPaymentMetadata.ColumnNames.PayDueDate);
			}
			
			set
			{
				if(base.SetSystemDateTime(VWPayPaymentMetadata.ColumnNames.PayDueDate, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.PayDueDate);
				}
			}
		}	

				
			
		/// <summary>
		/// Unlike most text columns here, its text getter can return null rather than an empty
		/// string, because it calls Convert.ToString directly on the stored string.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String PayTechBankName
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.PayTechBankName);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.PayTechBankName, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.PayTechBankName);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String PayBankDescription
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.PayBankDescription);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.PayBankDescription, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.PayBankDescription);
				}
			}
		}	

				
			
		/// <summary>
		/// This is a nullable Guid. Through SetProperty it accepts a boxed Guid, or text in a form
		/// the Guid constructor parses, and empty text clears it.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Guid? CategoryId
		{
			get
			{
				return base.GetSystemGuid(VWPayPaymentMetadata.ColumnNames.CategoryId);
			}
			
			set
			{
				if(base.SetSystemGuid(VWPayPaymentMetadata.ColumnNames.CategoryId, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.CategoryId);
				}
			}
		}	

				
			
		/// <summary>
		/// This is stored as Int16, so SetProperty's typed path takes only a boxed short here. A
		/// boxed int of the same number is not narrowed, and the column keeps its old value.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int16? PaymentType
		{
			get
			{
				return base.GetSystemInt16(VWPayPaymentMetadata.ColumnNames.PaymentType);
			}
			
			set
			{
				if(base.SetSystemInt16(VWPayPaymentMetadata.ColumnNames.PaymentType, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.PaymentType);
				}
			}
		}	

				
			
		/// <summary>
		/// Number is a text column whose text getter returns the stored value as is, so a null
		/// column comes back as null rather than as an empty string.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String Number
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.Number);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.Number, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.Number);
				}
			}
		}	

				
			
		/// <summary>
		/// Bc is text, unlike the numeric BankBC further down. For example, writing "42" stores the
		/// string "42" here but the integer 42 in BankBC.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String Bc
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.Bc);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.Bc, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.Bc);
				}
			}
		}	

				
			
		/// <summary>
		/// Unlike the other number columns, its text setter does not clear on empty input: null
		/// becomes 0 and empty text throws a FormatException.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int32? Type
		{
			get
			{
				return base.GetSystemInt32(VWPayPaymentMetadata.ColumnNames.Type);
			}
			
			set
			{
				if(base.SetSystemInt32(VWPayPaymentMetadata.ColumnNames.Type, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.Type);
				}
			}
		}	

				
			
		/// <summary>
		/// This plain nullable text column follows the common pattern: a null column reads as empty
		/// text through str(), and only a null written through str() stores null again.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String Description
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.Description);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.Description, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.Description);
				}
			}
		}	

				
			
		/// <summary>
		/// The HolderAddr1 to HolderAddr4 columns are four free-text address lines. They are
		/// separate from the structured holder fields further down, and no code here copies between
		/// the two forms.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String HolderAddr1
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.HolderAddr1);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.HolderAddr1, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.HolderAddr1);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String HolderAddr2
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.HolderAddr2);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.HolderAddr2, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.HolderAddr2);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String HolderAddr3
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.HolderAddr3);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.HolderAddr3, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.HolderAddr3);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String HolderAddr4
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.HolderAddr4);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.HolderAddr4, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.HolderAddr4);
				}
			}
		}	

				
			
		/// <summary>
		/// Its text getter returns null for a null column, while Currency's getter returns empty
		/// text, so the two currency columns differ when they are read through str().
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String AccountCurrency
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.AccountCurrency);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.AccountCurrency, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.AccountCurrency);
				}
			}
		}	

				
			
		/// <summary>
		/// DueDate is separate from PayDueDate. Its text setter clears the column on null, whereas
		/// PayDueDate's text setter turns null into DateTime.MinValue.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.DateTime? DueDate
		{
			get
			{
				return base.GetSystemDateTime(VWPayPaymentMetadata.ColumnNames.DueDate);
			}
			
			set
			{
				if(base.SetSystemDateTime(VWPayPaymentMetadata.ColumnNames.DueDate, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.DueDate);
				}
			}
		}	

				
			
		/// <summary>
		/// This is a nullable decimal. SetProperty's typed path accepts only a boxed decimal, and
		/// the text path parses under the current culture, so a round trip through str() gives back
		/// the same amount only while the culture stays the same.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Decimal? Amount
		{
			get
			{
				return base.GetSystemDecimal(VWPayPaymentMetadata.ColumnNames.Amount);
			}
			
			set
			{
				if(base.SetSystemDecimal(VWPayPaymentMetadata.ColumnNames.Amount, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.Amount);
				}
			}
		}	

				
			
		/// <summary>
		/// BenAccount is text, so an account identifier keeps any leading zeros and separators
		/// exactly as they were given.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BenAccount
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.BenAccount);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.BenAccount, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BenAccount);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BenAddr1
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.BenAddr1);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.BenAddr1, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BenAddr1);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BenAddr2
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.BenAddr2);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.BenAddr2, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BenAddr2);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BenAddr3
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.BenAddr3);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.BenAddr3, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BenAddr3);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BenAddr4
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.BenAddr4);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.BenAddr4, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BenAddr4);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankAccount
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.BankAccount);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.BankAccount, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BankAccount);
				}
			}
		}	

				
			
		/// <summary>
		/// BankBIC is stored as text with no format check here. Whatever string is assigned is
		/// written to the column unchanged.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankBIC
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.BankBIC);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.BankBIC, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BankBIC);
				}
			}
		}	

				
			
		/// <summary>
		/// BankBC is a nullable Int32. Its text setter clears it on null or empty text and throws
		/// on text that is not an integer.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int32? BankBC
		{
			get
			{
				return base.GetSystemInt32(VWPayPaymentMetadata.ColumnNames.BankBC);
			}
			
			set
			{
				if(base.SetSystemInt32(VWPayPaymentMetadata.ColumnNames.BankBC, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BankBC);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankAddr1
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.BankAddr1);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.BankAddr1, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BankAddr1);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankAddr2
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.BankAddr2);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.BankAddr2, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BankAddr2);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankAddr3
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.BankAddr3);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.BankAddr3, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BankAddr3);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankAddr4
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.BankAddr4);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.BankAddr4, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BankAddr4);
				}
			}
		}	

				
			
		/// <summary>
		/// BankInstruction, Bookingtext, ComReference and Message are free-text columns. Each one
		/// clears to null only when it is assigned null, not when it is assigned empty text.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankInstruction
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.BankInstruction);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.BankInstruction, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BankInstruction);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String Bookingtext
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.Bookingtext);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.Bookingtext, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.Bookingtext);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String ComReference
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.ComReference);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.ComReference, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.ComReference);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String Message
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.Message);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.Message, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.Message);
				}
			}
		}	

				
			
		/// <summary>
		/// This is a nullable boolean. Its text setter maps only null to null, so empty text throws
		/// a FormatException instead of clearing the column.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Boolean? Abroad
		{
			get
			{
				return base.GetSystemBoolean(VWPayPaymentMetadata.ColumnNames.Abroad);
			}
			
			set
			{
				if(base.SetSystemBoolean(VWPayPaymentMetadata.ColumnNames.Abroad, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.Abroad);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String Currency
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.Currency);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.Currency, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.Currency);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String Country
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.Country);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.Country, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.Country);
				}
			}
		}	

				
			
		/// <summary>
		/// Flag is an Int32, while Flag1 to Flag3 below are Int16. SetProperty's typed path
		/// therefore needs a boxed int here and a boxed short for those three.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int32? Flag
		{
			get
			{
				return base.GetSystemInt32(VWPayPaymentMetadata.ColumnNames.Flag);
			}
			
			set
			{
				if(base.SetSystemInt32(VWPayPaymentMetadata.ColumnNames.Flag, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.Flag);
				}
			}
		}	

				
			
		/// <summary>
		/// This is a text column. Assigning an empty string stores an empty string, not null.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String PayValnerelClearingNo
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.PayValnerelClearingNo);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.PayValnerelClearingNo, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.PayValnerelClearingNo);
				}
			}
		}	

				
			
		/// <summary>
		/// VisumUser1 and VisumUser2 are nullable Int32 columns. Both are cleared by null or empty
		/// text and are set independently of each other.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int32? VisumUser1
		{
			get
			{
				return base.GetSystemInt32(VWPayPaymentMetadata.ColumnNames.VisumUser1);
			}
			
			set
			{
				if(base.SetSystemInt32(VWPayPaymentMetadata.ColumnNames.VisumUser1, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.VisumUser1);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int32? VisumUser2
		{
			get
			{
				return base.GetSystemInt32(VWPayPaymentMetadata.ColumnNames.VisumUser2);
			}
			
			set
			{
				if(base.SetSystemInt32(VWPayPaymentMetadata.ColumnNames.VisumUser2, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.VisumUser2);
				}
			}
		}	

				
			
		/// <summary>
		/// CMFibuName is text, while CMPeriodeId and CMBookingId below are nullable Int32 columns
		/// parsed from text with Convert.ToInt32.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String CMFibuName
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.CMFibuName);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.CMFibuName, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.CMFibuName);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int32? CMPeriodeId
		{
			get
			{
				return base.GetSystemInt32(VWPayPaymentMetadata.ColumnNames.CMPeriodeId);
			}
			
			set
			{
				if(base.SetSystemInt32(VWPayPaymentMetadata.ColumnNames.CMPeriodeId, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.CMPeriodeId);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int32? CMBookingId
		{
			get
			{
				return base.GetSystemInt32(VWPayPaymentMetadata.ColumnNames.CMBookingId);
			}
			
			set
			{
				if(base.SetSystemInt32(VWPayPaymentMetadata.ColumnNames.CMBookingId, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.CMBookingId);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String ListName
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.ListName);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.ListName, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.ListName);
				}
			}
		}	

				
			
		/// <summary>
		/// DtaAbsId and DtaAufId are stored as text even though their names end in Id, so they
		/// accept any string and are not parsed.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String DtaAbsId
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.DtaAbsId);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.DtaAbsId, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.DtaAbsId);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String DtaAufId
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.DtaAufId);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.DtaAufId, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.DtaAufId);
				}
			}
		}	

				
			
		/// <summary>
		/// Salary is a nullable boolean with the same text rules as Abroad: only "true" or "false"
		/// parse, and empty text throws.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Boolean? Salary
		{
			get
			{
				return base.GetSystemBoolean(VWPayPaymentMetadata.ColumnNames.Salary);
			}
			
			set
			{
				if(base.SetSystemBoolean(VWPayPaymentMetadata.ColumnNames.Salary, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.Salary);
				}
			}
		}	

				
			
		/// <summary>
		/// Flag1 holds a short, so text outside the Int16 range overflows, and a boxed int given to
		/// SetProperty leaves it unchanged.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int16? Flag1
		{
			get
			{
				return base.GetSystemInt16(VWPayPaymentMetadata.ColumnNames.Flag1);
			}
			
			set
			{
				if(base.SetSystemInt16(VWPayPaymentMetadata.ColumnNames.Flag1, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.Flag1);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int16? Flag2
		{
			get
			{
				return base.GetSystemInt16(VWPayPaymentMetadata.ColumnNames.Flag2);
			}
			
			set
			{
				if(base.SetSystemInt16(VWPayPaymentMetadata.ColumnNames.Flag2, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.Flag2);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int16? Flag3
		{
			get
			{
				return base.GetSystemInt16(VWPayPaymentMetadata.ColumnNames.Flag3);
			}
			
			set
			{
				if(base.SetSystemInt16(VWPayPaymentMetadata.ColumnNames.Flag3, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.Flag3);
				}
			}
		}	

				
			
		/// <summary>
		/// StringFlag is free text, unlike the numeric Flag columns. Any string is stored without
		/// parsing.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String StringFlag
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.StringFlag);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.StringFlag, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.StringFlag);
				}
			}
		}	

				
			
		/// <summary>
		/// The holder, beneficiary and bank blocks each repeat the same structured layout: name,
		/// street, building number, post code, town, two address lines and country, plus an address
		/// type.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String HolderName
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.HolderName);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.HolderName, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.HolderName);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String HolderStrtNm
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.HolderStrtNm);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.HolderStrtNm, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.HolderStrtNm);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String HolderBldgNb
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.HolderBldgNb);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.HolderBldgNb, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.HolderBldgNb);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String HolderPstCd
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.HolderPstCd);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.HolderPstCd, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.HolderPstCd);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String HolderTwnNm
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.HolderTwnNm);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.HolderTwnNm, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.HolderTwnNm);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String HolderAdrLine1
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.HolderAdrLine1);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.HolderAdrLine1, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.HolderAdrLine1);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String HolderAdrLine2
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.HolderAdrLine2);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.HolderAdrLine2, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.HolderAdrLine2);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String HolderCtry
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.HolderCtry);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.HolderCtry, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.HolderCtry);
				}
			}
		}	

				
			
		/// <summary>
		/// The property type is the non-nullable enum, so it cannot report a null column directly
		/// and the getter substitutes Unknown instead. With EmitDefaultValue false, the member is
		/// left out of serialization when its numeric value is zero.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public ZalroRix.Shared.Core.StructuredAddress.AddressType HolderAddressType
		{
			// The column is read twice. The first read decides between null and a value, and the
			// second supplies the integer, which is cast to the enum without checking that a
			// member with that value exists.
			get
			{
				// A null column reads back as AddressType 255, not NotDefined, so callers
				// comparing against NotDefined will not match a row whose column is empty.
				if(base.GetSystemInt32(VWPayPaymentMetadata.ColumnNames.HolderAddressType) == null)
					return ZalroRix.Shared.Core.StructuredAddress.AddressType.Unknown;
				else
					return (ZalroRix.Shared.Core.StructuredAddress.AddressType)base.GetSystemInt32(VWPayPaymentMetadata.ColumnNames.HolderAddressType).Value;
			}
			
			set
			{
				// The enum is stored as its int value, so every value written here, NotDefined
				// included, becomes a non-null column.
				if(base.SetSystemInt32(VWPayPaymentMetadata.ColumnNames.HolderAddressType, (int)value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.HolderAddressType);
				}
			}
		}	

				
			
		/// <summary>
		/// The beneficiary address type follows the same storage rules as the holder type: the
		/// enum's int goes into the column, and a null column reads as Unknown.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public ZalroRix.Shared.Core.StructuredAddress.AddressType BenAddressType
		{
			get
			{
				// A null beneficiary address type reads as AddressType 255, not NotDefined, just
				// as the holder type does.
				if(base.GetSystemInt32(VWPayPaymentMetadata.ColumnNames.BenAddressType) == null)
					return ZalroRix.Shared.Core.StructuredAddress.AddressType.Unknown;
				else
					return (ZalroRix.Shared.Core.StructuredAddress.AddressType)base.GetSystemInt32(VWPayPaymentMetadata.ColumnNames.BenAddressType).Value;
			}
			
			set
			{
				// The setter always passes a non-null int, so once written the column never
				// returns to null through this property.
				if(base.SetSystemInt32(VWPayPaymentMetadata.ColumnNames.BenAddressType, (int)value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BenAddressType);
				}
			}
		}	

				
			
		/// <summary>
		/// The bank address type is stored and read in the same way as the other two address types,
		/// and the constructor initialises it to NotDefined.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public ZalroRix.Shared.Core.StructuredAddress.AddressType BankAddressType
		{
			get
			{
				// A null bank address type also reads as AddressType 255; only a stored integer
				// passes through the cast unchanged.
				if(base.GetSystemInt32(VWPayPaymentMetadata.ColumnNames.BankAddressType) == null)
					return ZalroRix.Shared.Core.StructuredAddress.AddressType.Unknown;
				else
					return (ZalroRix.Shared.Core.StructuredAddress.AddressType)base.GetSystemInt32(VWPayPaymentMetadata.ColumnNames.BankAddressType).Value;
			}
			
			set
			{
				// The stored value is the enum's int value, and the change event fires only when
				// the base setter reports that the value changed.
				if(base.SetSystemInt32(VWPayPaymentMetadata.ColumnNames.BankAddressType, (int)value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BankAddressType);
				}
			}
		}	

				
				
		/// <summary>
		/// BenName begins the beneficiary's structured address fields. Each is a plain text column
		/// that clears only when null is assigned.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BenName
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.BenName);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.BenName, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BenName);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BenStrtNm
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.BenStrtNm);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.BenStrtNm, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BenStrtNm);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BenBldgNb
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.BenBldgNb);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.BenBldgNb, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BenBldgNb);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BenPstCd
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.BenPstCd);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.BenPstCd, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BenPstCd);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BenTwnNm
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.BenTwnNm);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.BenTwnNm, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BenTwnNm);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BenAdrLine1
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.BenAdrLine1);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.BenAdrLine1, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BenAdrLine1);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BenAdrLine2
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.BenAdrLine2);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.BenAdrLine2, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BenAdrLine2);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BenCtry
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.BenCtry);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.BenCtry, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BenCtry);
				}
			}
		}	

				
			
		/// <summary>
		/// BankName begins the bank's structured address fields, which mirror the beneficiary block
		/// above column for column.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankName
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.BankName);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.BankName, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BankName);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankStrtNm
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.BankStrtNm);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.BankStrtNm, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BankStrtNm);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankBldgNb
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.BankBldgNb);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.BankBldgNb, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BankBldgNb);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankPstCd
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.BankPstCd);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.BankPstCd, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BankPstCd);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankTwnNm
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.BankTwnNm);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.BankTwnNm, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BankTwnNm);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankAdrLine1
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.BankAdrLine1);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.BankAdrLine1, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BankAdrLine1);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankAdrLine2
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.BankAdrLine2);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.BankAdrLine2, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BankAdrLine2);
				}
			}
		}	

				
			
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankCtry
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.BankCtry);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.BankCtry, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.BankCtry);
				}
			}
		}	

				
			
		/// <summary>
		/// QRCode is the last mapped column. A new column needs a property like this, an accessor
		/// in esStrings, a case in SetProperty's text switch and, for a non-string type, a case in
		/// its typed switch.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String QRCode
		{
			get
			{
				return base.GetSystemString(VWPayPaymentMetadata.ColumnNames.QRCode);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentMetadata.ColumnNames.QRCode, value))
				{
					OnPropertyChanged(VWPayPaymentMetadata.PropertyNames.QRCode);
				}
			}
		}	
		
		
	
		#region Runtime Helper Functions
		/// <summary>
		/// The keys must be strings, or the foreach cast throws. Each key is applied in enumeration
		/// order through SetProperty, so one unknown name throws partway through and leaves the
		/// earlier keys already set.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			// The keys are enumerated in the dictionary's own order. For a Hashtable that is not
			// insertion order, so the order in which change notifications fire cannot be
			// predicted. A null dictionary throws a NullReferenceException here.
			foreach (string propertyName in values.Keys)
			{
				// Each value is fetched again by its key. Because dictionary keys are unique, each
				// property is set at most once per call.
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		/// <summary>
		/// Dispatches a value by property name. A string or null goes through the str() text
		/// accessors and is parsed there. Any other value goes to the typed property for its name.
		/// Names that are not mapped properties must be existing columns, such as aggregates, or
		/// the call throws.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			// The lookup uses the property name, not the column name, so the keys passed in must
			// match the entity's property names exactly.
			if (this.Meta.Columns.FindByPropertyName(name) == null)
			{
				// ContainsColumn covers columns added to the row at load time that have no typed
				// property, such as aggregates and computed query columns.
				if (this.ContainsColumn(name))
				{
					// This will set non-typed columns
					// ie: Aggregates
					this.SetColumn(name, value);
				}
				else
				{
					// A plain Exception is thrown, so callers must catch Exception itself to
					// handle an unknown name, and the same catch block also receives parse errors
					// from the text setters.
					throw new Exception("SetProperty Error: '" + name + "' not found");
				}
			}
			else
			{
				// A null value always takes this text path, never the typed path below. The text
				// setters of the Guid columns and most number columns turn null into a null column;
				// others, such as Type or PayDueDate, pass null to Convert instead.
				if (value == null || value is System.String)
				{
					// Each case casts value to string, which also works for null, and passes it to
					// the matching text accessor. That accessor decides, column by column, whether
					// null or empty text clears the column, becomes a default, or throws.
					switch (name)
					{
						// Null or empty text clears PayPaymentId; malformed text throws from the
						// Guid constructor.
						case "PayPaymentId": this.str().PayPaymentId = (System.String)value; break;
						// The text must be in one of the formats the Guid constructor accepts.
						// Empty text clears PaymentId, just as it clears PayPaymentId.
						case "PaymentId": this.str().PaymentId = (System.String)value; break;
						// Convert.ToDateTime(null) returns DateTime.MinValue, so a null PayDueDate
						// stores that value rather than null.
						case "PayDueDate": this.str().PayDueDate = (System.String)value; break;
						case "PayTechBankName": this.str().PayTechBankName = (System.String)value; break;
						case "PayBankDescription": this.str().PayBankDescription = (System.String)value; break;
						case "CategoryId": this.str().CategoryId = (System.String)value; break;
						// Empty text clears PaymentType here. Empty text for Type, a few cases
						// further down, throws instead, because the two text setters test for
						// empty input differently.
						case "PaymentType": this.str().PaymentType = (System.String)value; break;
						case "Number": this.str().Number = (System.String)value; break;
						case "Bc": this.str().Bc = (System.String)value; break;
						// Convert.ToInt32(null) returns 0, so a null Type stores 0 rather than
						// null.
						case "Type": this.str().Type = (System.String)value; break;
						case "Description": this.str().Description = (System.String)value; break;
						case "HolderAddr1": this.str().HolderAddr1 = (System.String)value; break;
						case "HolderAddr2": this.str().HolderAddr2 = (System.String)value; break;
						case "HolderAddr3": this.str().HolderAddr3 = (System.String)value; break;
						case "HolderAddr4": this.str().HolderAddr4 = (System.String)value; break;
						case "AccountCurrency": this.str().AccountCurrency = (System.String)value; break;
						// Null clears DueDate here, but empty text throws a FormatException,
						// because its text setter checks only for null.
						case "DueDate": this.str().DueDate = (System.String)value; break;
						// Amount is parsed from text under the current culture. Empty text clears
						// it.
						case "Amount": this.str().Amount = (System.String)value; break;
						case "BenAccount": this.str().BenAccount = (System.String)value; break;
						case "BenAddr1": this.str().BenAddr1 = (System.String)value; break;
						case "BenAddr2": this.str().BenAddr2 = (System.String)value; break;
						case "BenAddr3": this.str().BenAddr3 = (System.String)value; break;
						case "BenAddr4": this.str().BenAddr4 = (System.String)value; break;
						case "BankAccount": this.str().BankAccount = (System.String)value; break;
						case "BankBIC": this.str().BankBIC = (System.String)value; break;
						// This goes to the numeric BankBC, so "42" becomes the integer 42, and
						// text that is not an integer throws.
						case "BankBC": this.str().BankBC = (System.String)value; break;
						case "BankAddr1": this.str().BankAddr1 = (System.String)value; break;
						case "BankAddr2": this.str().BankAddr2 = (System.String)value; break;
						case "BankAddr3": this.str().BankAddr3 = (System.String)value; break;
						case "BankAddr4": this.str().BankAddr4 = (System.String)value; break;
						case "BankInstruction": this.str().BankInstruction = (System.String)value; break;
						case "Bookingtext": this.str().Bookingtext = (System.String)value; break;
						case "ComReference": this.str().ComReference = (System.String)value; break;
						case "Message": this.str().Message = (System.String)value; break;
						// Null clears Abroad. Empty text throws, because only null is turned into
						// null on this path.
						case "Abroad": this.str().Abroad = (System.String)value; break;
						case "Currency": this.str().Currency = (System.String)value; break;
						case "Country": this.str().Country = (System.String)value; break;
						case "Flag": this.str().Flag = (System.String)value; break;
						case "PayValnerelClearingNo": this.str().PayValnerelClearingNo = (System.String)value; break;
						case "VisumUser1": this.str().VisumUser1 = (System.String)value; break;
						case "VisumUser2": this.str().VisumUser2 = (System.String)value; break;
						case "CMFibuName": this.str().CMFibuName = (System.String)value; break;
						case "CMPeriodeId": this.str().CMPeriodeId = (System.String)value; break;
						case "CMBookingId": this.str().CMBookingId = (System.String)value; break;
						case "ListName": this.str().ListName = (System.String)value; break;
						case "DtaAbsId": this.str().DtaAbsId = (System.String)value; break;
						case "DtaAufId": this.str().DtaAufId = (System.String)value; break;
						// Salary follows the Abroad rules. "TRUE" and "false" both parse because
						// case is ignored, and "1" throws.
						case "Salary": this.str().Salary = (System.String)value; break;
						case "Flag1": this.str().Flag1 = (System.String)value; break;
						case "Flag2": this.str().Flag2 = (System.String)value; break;
						case "Flag3": this.str().Flag3 = (System.String)value; break;
						case "StringFlag": this.str().StringFlag = (System.String)value; break;
						case "HolderName": this.str().HolderName = (System.String)value; break;
						case "HolderStrtNm": this.str().HolderStrtNm = (System.String)value; break;
						case "HolderBldgNb": this.str().HolderBldgNb = (System.String)value; break;
						case "HolderPstCd": this.str().HolderPstCd = (System.String)value; break;
						case "HolderTwnNm": this.str().HolderTwnNm = (System.String)value; break;
						case "HolderAdrLine1": this.str().HolderAdrLine1 = (System.String)value; break;
						case "HolderAdrLine2": this.str().HolderAdrLine2 = (System.String)value; break;
						case "HolderCtry": this.str().HolderCtry = (System.String)value; break;
						// The address types parse text as an int, so "3" stores the enum member
						// whose value is 3. A null string stores 0 because Convert.ToInt32(null)
						// returns 0.
						case "HolderAddressType": this.str().HolderAddressType = (System.String)value; break;
						case "BenAddressType": this.str().BenAddressType = (System.String)value; break;
						case "BankAddressType": this.str().BankAddressType = (System.String)value; break;
						case "BenName": this.str().BenName = (System.String)value; break;
						case "BenStrtNm": this.str().BenStrtNm = (System.String)value; break;
						case "BenBldgNb": this.str().BenBldgNb = (System.String)value; break;
						case "BenPstCd": this.str().BenPstCd = (System.String)value; break;
						case "BenTwnNm": this.str().BenTwnNm = (System.String)value; break;
						case "BenAdrLine1": this.str().BenAdrLine1 = (System.String)value; break;
						case "BenAdrLine2": this.str().BenAdrLine2 = (System.String)value; break;
						case "BenCtry": this.str().BenCtry = (System.String)value; break;
						case "BankName": this.str().BankName = (System.String)value; break;
						case "BankStrtNm": this.str().BankStrtNm = (System.String)value; break;
						case "BankBldgNb": this.str().BankBldgNb = (System.String)value; break;
						case "BankPstCd": this.str().BankPstCd = (System.String)value; break;
						case "BankTwnNm": this.str().BankTwnNm = (System.String)value; break;
						case "BankAdrLine1": this.str().BankAdrLine1 = (System.String)value; break;
						case "BankAdrLine2": this.str().BankAdrLine2 = (System.String)value; break;
						case "BankCtry": this.str().BankCtry = (System.String)value; break;
						case "QRCode": this.str().QRCode = (System.String)value; break;
					
						// A mapped property missing from this switch is ignored without error. A
						// new column therefore needs a case here as well as a text accessor.
						default:
							break;
					}
				}
				else
				{
					// Only non-string, non-null values reach this switch. Text-only columns such
					// as Number have no case here, so a non-string value for them is dropped
					// without effect.
					switch (name)
					{	
						// The typed setter below runs only when the type test passes.
						// OnPropertyChanged is still raised on the next statement whatever the
						// value's type, because only the assignment is guarded by the if.
						case "PayPaymentId": if(value == null || value is System.Guid)
							this.PayPaymentId = (System.Guid?)value;
							// When the Guid passes the type test, the setter above may already
							// have raised PayPaymentId after a real change. This line raises it
							// again, so listeners can see the same name reported twice for one
							// call.
							OnPropertyChanged("PayPaymentId");						
							break;
						case "PaymentId": if(value == null || value is System.Guid)
							this.PaymentId = (System.Guid?)value;
							OnPropertyChanged("PaymentId");						
							break;
						case "PayDueDate": if(value == null || value is System.DateTime)
							this.PayDueDate = (System.DateTime?)value;
							// Only a boxed DateTime passes. A DateTimeOffset, for instance, is not
							// converted, so PayDueDate keeps its previous value while the
							// notification still fires.
							OnPropertyChanged("PayDueDate");						
							break;
						case "CategoryId": if(value == null || value is System.Guid)
							this.CategoryId = (System.Guid?)value;
							OnPropertyChanged("CategoryId");						
							break;
						// The value must already be a boxed Int16. A boxed Int32 such as 5 fails
						// the test and leaves PaymentType unchanged, although the change event
						// still fires.
						case "PaymentType": if(value == null || value is System.Int16)
							this.PaymentType = (System.Int16?)value;
							OnPropertyChanged("PaymentType");						
							break;
						// A boxed long or short fails the Int32 test, so Type keeps its old value.
						// Callers must box exactly an int.
						case "Type": if(value == null || value is System.Int32)
							this.Type = (System.Int32?)value;
							OnPropertyChanged("Type");						
							break;
						case "DueDate": if(value == null || value is System.DateTime)
							this.DueDate = (System.DateTime?)value;
							OnPropertyChanged("DueDate");						
							break;
						// Only a boxed decimal passes. A double such as 12.5 is not converted, so
						// Amount stays as it was.
						case "Amount": if(value == null || value is System.Decimal)
							this.Amount = (System.Decimal?)value;
							OnPropertyChanged("Amount");						
							break;
						case "BankBC": if(value == null || value is System.Int32)
							this.BankBC = (System.Int32?)value;
							OnPropertyChanged("BankBC");						
							break;
						// A boxed 0 or 1 is not a Boolean, so numeric input leaves Abroad
						// unchanged on this path.
						case "Abroad": if(value == null || value is System.Boolean)
							this.Abroad = (System.Boolean?)value;
							OnPropertyChanged("Abroad");						
							break;
						case "Flag": if(value == null || value is System.Int32)
							this.Flag = (System.Int32?)value;
							OnPropertyChanged("Flag");						
							break;
						case "VisumUser1": if(value == null || value is System.Int32)
							this.VisumUser1 = (System.Int32?)value;
							OnPropertyChanged("VisumUser1");						
							break;
						case "VisumUser2": if(value == null || value is System.Int32)
							this.VisumUser2 = (System.Int32?)value;
							OnPropertyChanged("VisumUser2");						
							break;
						case "CMPeriodeId": if(value == null || value is System.Int32)
							this.CMPeriodeId = (System.Int32?)value;
							OnPropertyChanged("CMPeriodeId");						
							break;
						case "CMBookingId": if(value == null || value is System.Int32)
							this.CMBookingId = (System.Int32?)value;
							OnPropertyChanged("CMBookingId");						
							break;
						case "Salary": if(value == null || value is System.Boolean)
							this.Salary = (System.Boolean?)value;
							OnPropertyChanged("Salary");						
							break;
						case "Flag1": if(value == null || value is System.Int16)
							this.Flag1 = (System.Int16?)value;
							OnPropertyChanged("Flag1");						
							break;
						case "Flag2": if(value == null || value is System.Int16)
							this.Flag2 = (System.Int16?)value;
							OnPropertyChanged("Flag2");						
							break;
						case "Flag3": if(value == null || value is System.Int16)
							this.Flag3 = (System.Int16?)value;
							OnPropertyChanged("Flag3");						
							break;
						// This case accepts either a raw Int32 or the enum itself. Any other type,
						// such as a boxed Int16 or a long, resets the address type to NotDefined
						// instead of being left alone.
						case "HolderAddressType": 
							// A boxed Int32 such as 2 is cast straight to the enum, so SetProperty
							// accepts both the numeric and the enum form of the same address type.
							if(value is System.Int32)
							{
								// The cast does not range-check, so an int with no matching enum
								// member is stored as is.
								this.HolderAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)(System.Int32)value;
							}
							else if(value is ZalroRix.Shared.Core.StructuredAddress.AddressType)
							{
								this.HolderAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)value;
							}
							else
							{
								// The reset goes through the setter, so the column becomes
								// non-null with the NotDefined value, and the setter may raise its
								// own notification before the one below.
								this.HolderAddressType = ZalroRix.Shared.Core.StructuredAddress.AddressType.NotDefined;
							}
							// This notification fires after all three branches, the reset
							// included, in addition to any raised inside the setter.
							OnPropertyChanged("HolderAddressType");							
							break;
						case "BenAddressType": 
							// A beneficiary address type given as a raw Int32 or as the enum is
							// kept. Any other type resets it to NotDefined.
							if(value is System.Int32)
							{
								this.BenAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)(System.Int32)value;
							}
							else if(value is ZalroRix.Shared.Core.StructuredAddress.AddressType)
							{
								this.BenAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)value;
							}
							else
							{
								this.BenAddressType = ZalroRix.Shared.Core.StructuredAddress.AddressType.NotDefined;
							}
							OnPropertyChanged("BenAddressType");							
							break;
						case "BankAddressType": 
							// A bank address type given as a raw Int32 or as the enum is kept. Any
							// other type resets it to NotDefined.
							if(value is System.Int32)
							{
								this.BankAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)(System.Int32)value;
							}
							else if(value is ZalroRix.Shared.Core.StructuredAddress.AddressType)
							{
								this.BankAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)value;
							}
							else
							{
								this.BankAddressType = ZalroRix.Shared.Core.StructuredAddress.AddressType.NotDefined;
							}
							OnPropertyChanged("BankAddressType");							
							break;
					
						default:
							break;
					}
				}
			}
		}
		
		/// <summary>
		/// The text accessor object is created on first use and then reused. It is marked
		/// NonSerialized, so after deserialization it is null and is rebuilt here.
		/// </summary>
		public esStrings str()
		{
			// The check is not synchronised. Two threads calling str() at once on a fresh entity
			// can each create an accessor, and the last one assigned is kept. Both accessors wrap
			// the same entity.
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}
			
			return esstrings;
		}
		#endregion
		
		#region String Properties

		/// <summary>
		/// Kept out of serialization because it only wraps this entity and can be recreated by
		/// str().
		/// </summary>
		[NonSerialized]
		private esStrings esstrings;
		
		/// <summary>
		/// This is a string view over the typed properties. Getters format each value with
		/// Convert.ToString under the current culture, and setters parse the text back. Most
		/// getters map null to an empty string, and most setters map null to a null column.
		/// </summary>
		public sealed class esStrings
		{
			/// <summary>
			/// The accessor holds only a reference to its entity. Every get and set goes straight
			/// to the entity's typed property, so it keeps no text of its own that could fall out
			/// of step.
			/// </summary>
			public esStrings(esVWPayPayment entity)
			{
				this.entity = entity;
			}
			
	
			public System.String PayPaymentId
			{
				get
				{
					System.Guid? data = entity.PayPaymentId;
					// A Guid formats in the default "D" form, with hyphens and without braces.
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Null or empty text clears the id; malformed text throws from the Guid
					// constructor.
					entity.PayPaymentId = string.IsNullOrEmpty(value) ? (System.Guid?)null : new System.Guid((System.String)value);
				}
			}
				
			public System.String PaymentId
			{
				get
				{
					System.Guid? data = entity.PaymentId;
					// An unset id reads as empty text, which the setter maps back to null, so
					// reading this value and writing it back leaves the column unchanged.
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Like PayPaymentId, null or empty text clears PaymentId and a badly formatted
					// value throws.
					entity.PaymentId = string.IsNullOrEmpty(value) ? (System.Guid?)null : new System.Guid((System.String)value);
				}
			}
				
			public System.String PayDueDate
			{
				get
				{
					System.DateTime? data = entity.PayDueDate;
					// Dates format under the current culture, so the text may fail to parse back
					// under a different culture.
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Convert.ToDateTime(null) gives DateTime.MinValue, so this setter never
					// stores null.
					entity.PayDueDate = Convert.ToDateTime(value);
				}
			}
				
			public System.String PayTechBankName
			{
				get
				{
					System.String data = entity.PayTechBankName;
					// Convert.ToString on a null string returns null, so this getter, unlike most
					// here, can return null rather than an empty string.
					return Convert.ToString(data);
				}
				
				set
				{
					// A null value passes through Convert.ToString as null, so the column is
					// cleared.
					entity.PayTechBankName = Convert.ToString(value);
				}
			}
				
			public System.String PayBankDescription
			{
				get
				{
					System.String data = entity.PayBankDescription;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// A null column reads as empty text, but writing that empty text back stores
					// an empty string, not null. A read followed by a write through str()
					// therefore turns a null PayBankDescription into an empty one.
					entity.PayBankDescription = value == null ? null : (System.String)Convert.ToString(value);
				}
			}
				
			public System.String CategoryId
			{
				get
				{
					System.Guid? data = entity.CategoryId;
					// A null CategoryId reads as empty text, which its setter turns back into
					// null.
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// A null or empty value clears CategoryId. Any other text must be a valid Guid
					// or the constructor throws.
					entity.CategoryId = string.IsNullOrEmpty(value) ? null : (System.Guid?)(new System.Guid((System.String)value));
				}
			}
				
			public System.String PaymentType
			{
				get
				{
					System.Int16? data = entity.PaymentType;
					// A short formats as plain digits with a leading minus sign when negative. For
					// example, -3 reads as "-3", which the setter parses back to -3.
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// For example, "7" stores 7. Text outside the Int16 range, such as "40000",
					// throws an OverflowException.
					entity.PaymentType = string.IsNullOrEmpty(value) ? null : (System.Int16?)Convert.ToInt16(value);
				}
			}
				
			public System.String Number
			{
				get
				{
					System.String data = entity.Number;
					// This getter returns null, not an empty string, when Number is null.
					return Convert.ToString(data);
				}
				
				set
				{
					// Convert.ToString on a string returns the same reference, so null stays null
					// and empty text stays empty.
					entity.Number = Convert.ToString(value);
				}
			}
				
			public System.String Bc
			{
				get
				{
					System.String data = entity.Bc;
					// This getter returns null, not an empty string, when Bc is null.
					return Convert.ToString(data);
				}
				
				set
				{
					// Text passes through unchanged, so whitespace and leading zeros in Bc are
					// kept exactly.
					entity.Bc = Convert.ToString(value);
				}
			}
				
			public System.String Type
			{
				get
				{
					System.Int32? data = entity.Type;
					// A null Type reads as empty text, but that text cannot be written back: the
					// setter throws a FormatException on empty input.
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// A null value becomes 0, not null, because Convert.ToInt32(null) returns 0.
					// Non-numeric text throws a FormatException.
					entity.Type = Convert.ToInt32(value);
				}
			}
				
			public System.String Description
			{
				get
				{
					System.String data = entity.Description;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Only null clears Description. An empty string is stored as an empty string.
					entity.Description = value == null ? null : (System.String)Convert.ToString(value);
				}
			}
				
			public System.String HolderAddr1
			{
				get
				{
					System.String data = entity.HolderAddr1;
					// This getter returns null, not an empty string, when HolderAddr1 is null.
					return Convert.ToString(data);
				}
				
				set
				{
					// Null is written as null and any other text is stored unchanged, so this
					// setter and its getter pass null both ways.
					entity.HolderAddr1 = Convert.ToString(value);
				}
			}
				
			public System.String HolderAddr2
			{
				get
				{
					System.String data = entity.HolderAddr2;
					// HolderAddr2 to HolderAddr4 read null as empty text, unlike HolderAddr1,
					// which returns null.
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.HolderAddr2 = value == null ? null : (System.String)Convert.ToString(value);
				}
			}
				
			public System.String HolderAddr3
			{
				get
				{
					System.String data = entity.HolderAddr3;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.HolderAddr3 = value == null ? null : (System.String)Convert.ToString(value);
				}
			}
				
			public System.String HolderAddr4
			{
				get
				{
					System.String data = entity.HolderAddr4;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.HolderAddr4 = value == null ? null : (System.String)Convert.ToString(value);
				}
			}
				
			public System.String AccountCurrency
			{
				get
				{
					System.String data = entity.AccountCurrency;
					// This getter returns null, not an empty string, when AccountCurrency is null.
					return Convert.ToString(data);
				}
				
				set
				{
					// A null written here is stored as null, which matches the getter returning
					// null for a null column.
					entity.AccountCurrency = Convert.ToString(value);
				}
			}
				
			public System.String DueDate
			{
				get
				{
					System.DateTime? data = entity.DueDate;
					// Dates are formatted under the current culture.
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// A null value clears DueDate. Other text is parsed under the current culture,
					// so "03/04/2024" can mean either March or April.
					entity.DueDate = value == null ? null : (System.DateTime?)(Convert.ToDateTime(value));
				}
			}
				
			public System.String Amount
			{
				get
				{
					System.Decimal? data = entity.Amount;
					// The amount is formatted with the current culture's decimal separator. For
					// example, 12.50m may appear as "12,50".
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Text is parsed under the current culture, so "12.50" can fail or be misread
					// where the comma is the decimal separator.
					entity.Amount = string.IsNullOrEmpty(value) ? null : (System.Decimal?)Convert.ToDecimal(value);
				}
			}
				
			public System.String BenAccount
			{
				get
				{
					System.String data = entity.BenAccount;
					// Empty text from a null BenAccount is stored as an empty string if it is
					// written back, not as null.
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.BenAccount = value == null ? null : (System.String)Convert.ToString(value);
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
					entity.BenAddr1 = value == null ? null : (System.String)Convert.ToString(value);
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
					entity.BenAddr2 = value == null ? null : (System.String)Convert.ToString(value);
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
					entity.BenAddr3 = value == null ? null : (System.String)Convert.ToString(value);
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
					entity.BenAddr4 = value == null ? null : (System.String)Convert.ToString(value);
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
					entity.BankAccount = value == null ? null : (System.String)Convert.ToString(value);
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
					entity.BankBIC = value == null ? null : (System.String)Convert.ToString(value);
				}
			}
				
			public System.String BankBC
			{
				get
				{
					System.Int32? data = entity.BankBC;
					// A null BankBC reads as empty text, which the setter turns back into null, so
					// the pair round-trips.
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// A null value clears BankBC. Text outside the Int32 range throws an
					// OverflowException.
					entity.BankBC = string.IsNullOrEmpty(value) ? null : (System.Int32?)Convert.ToInt32(value);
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
					entity.BankAddr1 = value == null ? null : (System.String)Convert.ToString(value);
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
					entity.BankAddr2 = value == null ? null : (System.String)Convert.ToString(value);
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
					entity.BankAddr3 = value == null ? null : (System.String)Convert.ToString(value);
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
					entity.BankAddr4 = value == null ? null : (System.String)Convert.ToString(value);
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
					entity.BankInstruction = value == null ? null : (System.String)Convert.ToString(value);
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
					entity.Bookingtext = value == null ? null : (System.String)Convert.ToString(value);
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
					entity.ComReference = value == null ? null : (System.String)Convert.ToString(value);
				}
			}
				
			public System.String Message
			{
				get
				{
					System.String data = entity.Message;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.Message = value == null ? null : (System.String)Convert.ToString(value);
				}
			}
				
			public System.String Abroad
			{
				get
				{
					System.Boolean? data = entity.Abroad;
					// Booleans format as "True" or "False".
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Only "true" or "false", in any case, parse. Text such as "1" or "yes" throws
					// a FormatException.
					entity.Abroad = value == null ? null : (System.Boolean?)Convert.ToBoolean(value);
				}
			}
				
			public System.String Currency
			{
				get
				{
					System.String data = entity.Currency;
					// Currency reads a null column as empty text, while AccountCurrency returns
					// null, so code comparing the two columns through str() sees different empty
					// values.
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.Currency = value == null ? null : (System.String)Convert.ToString(value);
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
					entity.Country = value == null ? null : (System.String)Convert.ToString(value);
				}
			}
				
			public System.String Flag
			{
				get
				{
					System.Int32? data = entity.Flag;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Empty text clears Flag. Text such as "1.5" throws a FormatException, because
					// Convert.ToInt32 on a string accepts only whole numbers.
					entity.Flag = string.IsNullOrEmpty(value) ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
				
			public System.String PayValnerelClearingNo
			{
				get
				{
					System.String data = entity.PayValnerelClearingNo;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.PayValnerelClearingNo = value == null ? null : (System.String)Convert.ToString(value);
				}
			}
				
			public System.String VisumUser1
			{
				get
				{
					System.Int32? data = entity.VisumUser1;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Null or empty text clears VisumUser1. Text such as "12" stores 12, and text
					// beyond the Int32 range overflows.
					entity.VisumUser1 = string.IsNullOrEmpty(value) ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
				
			public System.String VisumUser2
			{
				get
				{
					System.Int32? data = entity.VisumUser2;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.VisumUser2 = string.IsNullOrEmpty(value) ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
				
			public System.String CMFibuName
			{
				get
				{
					System.String data = entity.CMFibuName;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.CMFibuName = value == null ? null : (System.String)Convert.ToString(value);
				}
			}
				
			public System.String CMPeriodeId
			{
				get
				{
					System.Int32? data = entity.CMPeriodeId;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// CMPeriodeId and CMBookingId parse the same way. Empty text clears them, and
					// non-numeric text throws.
					entity.CMPeriodeId = string.IsNullOrEmpty(value) ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
				
			public System.String CMBookingId
			{
				get
				{
					System.Int32? data = entity.CMBookingId;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.CMBookingId = string.IsNullOrEmpty(value) ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
				
			public System.String ListName
			{
				get
				{
					System.String data = entity.ListName;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.ListName = value == null ? null : (System.String)Convert.ToString(value);
				}
			}
				
			public System.String DtaAbsId
			{
				get
				{
					System.String data = entity.DtaAbsId;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.DtaAbsId = value == null ? null : (System.String)Convert.ToString(value);
				}
			}
				
			public System.String DtaAufId
			{
				get
				{
					System.String data = entity.DtaAufId;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.DtaAufId = value == null ? null : (System.String)Convert.ToString(value);
				}
			}
				
			public System.String Salary
			{
				get
				{
					System.Boolean? data = entity.Salary;
					// A null Salary reads as empty text, which the setter cannot parse back,
					// because only null is mapped to null.
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Salary accepts only "true" or "false", ignoring case. Other text throws.
					entity.Salary = value == null ? null : (System.Boolean?)Convert.ToBoolean(value);
				}
			}
				
			public System.String Flag1
			{
				get
				{
					System.Int16? data = entity.Flag1;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Text outside -32768 to 32767 throws an OverflowException.
					entity.Flag1 = string.IsNullOrEmpty(value) ? null : (System.Int16?)Convert.ToInt16(value);
				}
			}
				
			public System.String Flag2
			{
				get
				{
					System.Int16? data = entity.Flag2;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Flag2 has the same Int16 range as Flag1. "-1" stores -1 and "40000"
					// overflows.
					entity.Flag2 = string.IsNullOrEmpty(value) ? null : (System.Int16?)Convert.ToInt16(value);
				}
			}
				
			public System.String Flag3
			{
				get
				{
					System.Int16? data = entity.Flag3;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.Flag3 = string.IsNullOrEmpty(value) ? null : (System.Int16?)Convert.ToInt16(value);
				}
			}
				
			public System.String StringFlag
			{
				get
				{
					System.String data = entity.StringFlag;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Assigning an empty string stores an empty string, so StringFlag can hold
					// either null or an empty value.
					entity.StringFlag = value == null ? null : (System.String)Convert.ToString(value);
				}
			}
				
			public System.String HolderName
			{
				get
				{
					System.String data = entity.HolderName;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.HolderName = value == null ? null : (System.String)Convert.ToString(value);
				}
			}
				
			public System.String HolderStrtNm
			{
				get
				{
					System.String data = entity.HolderStrtNm;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.HolderStrtNm = value == null ? null : (System.String)Convert.ToString(value);
				}
			}
				
			public System.String HolderBldgNb
			{
				get
				{
					System.String data = entity.HolderBldgNb;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.HolderBldgNb = value == null ? null : (System.String)Convert.ToString(value);
				}
			}
				
			public System.String HolderPstCd
			{
				get
				{
					System.String data = entity.HolderPstCd;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.HolderPstCd = value == null ? null : (System.String)Convert.ToString(value);
				}
			}
				
			public System.String HolderTwnNm
			{
				get
				{
					System.String data = entity.HolderTwnNm;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.HolderTwnNm = value == null ? null : (System.String)Convert.ToString(value);
				}
			}
				
			public System.String HolderAdrLine1
			{
				get
				{
					System.String data = entity.HolderAdrLine1;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.HolderAdrLine1 = value == null ? null : (System.String)Convert.ToString(value);
				}
			}
				
			public System.String HolderAdrLine2
			{
				get
				{
					System.String data = entity.HolderAdrLine2;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.HolderAdrLine2 = value == null ? null : (System.String)Convert.ToString(value);
				}
			}
				
			public System.String HolderCtry
			{
				get
				{
					System.String data = entity.HolderCtry;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.HolderCtry = value == null ? null : (System.String)Convert.ToString(value);
				}
			}
			
			public System.String HolderAddressType
			{
				get
				{
					// The enum is cast to an int, so the text is its number, not its member name.
					// A null column shows as "255" because of the getter's fallback.
					System.Int32? data = (System.Int32?)entity.HolderAddressType;
					// Casting the enum to int? never gives null, so this text is always digits and
					// never empty, even for a null column, which the getter has already replaced
					// with Unknown.
					return Convert.ToString(data);
				}
				
				set
				{
					// Text must be a number, not a member name. Null becomes 0, and numbers with
					// no matching member are still stored.
					entity.HolderAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)Convert.ToInt32(value);
				}
			}
			
			public System.String BenAddressType
			{
				get
				{
					// The beneficiary address type appears as its numeric value, with "255" shown
					// for a null column.
					System.Int32? data = (System.Int32?)entity.BenAddressType;
					return Convert.ToString(data);
				}
				
				set
				{
					// Text must be numeric. Null stores 0.
					entity.BenAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)Convert.ToInt32(value);
				}
			}
			
			public System.String BankAddressType
			{
				get
				{
					// The bank address type appears as its numeric value, with "255" shown for a
					// null column.
					System.Int32? data = (System.Int32?)entity.BankAddressType;
					return Convert.ToString(data);
				}
				
				set
				{
					// Text must be numeric. Null stores 0.
					entity.BankAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)Convert.ToInt32(value);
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
					// Like the other structured address fields, BenName clears only on null, and
					// empty text is kept as an empty string.
					entity.BenName = value == null ? null : (System.String)Convert.ToString(value);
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
					entity.BenStrtNm = value == null ? null : (System.String)Convert.ToString(value);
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
					entity.BenBldgNb = value == null ? null : (System.String)Convert.ToString(value);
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
					entity.BenPstCd = value == null ? null : (System.String)Convert.ToString(value);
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
					entity.BenTwnNm = value == null ? null : (System.String)Convert.ToString(value);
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
					entity.BenAdrLine1 = value == null ? null : (System.String)Convert.ToString(value);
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
					entity.BenAdrLine2 = value == null ? null : (System.String)Convert.ToString(value);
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
					entity.BenCtry = value == null ? null : (System.String)Convert.ToString(value);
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
					// BankName and the bank address fields after it use the same null and empty
					// handling as the beneficiary fields.
					entity.BankName = value == null ? null : (System.String)Convert.ToString(value);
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
					entity.BankStrtNm = value == null ? null : (System.String)Convert.ToString(value);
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
					entity.BankBldgNb = value == null ? null : (System.String)Convert.ToString(value);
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
					entity.BankPstCd = value == null ? null : (System.String)Convert.ToString(value);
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
					entity.BankTwnNm = value == null ? null : (System.String)Convert.ToString(value);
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
					entity.BankAdrLine1 = value == null ? null : (System.String)Convert.ToString(value);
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
					entity.BankAdrLine2 = value == null ? null : (System.String)Convert.ToString(value);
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
					entity.BankCtry = value == null ? null : (System.String)Convert.ToString(value);
				}
			}
				
			public System.String QRCode
			{
				get
				{
					System.String data = entity.QRCode;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.QRCode = value == null ? null : (System.String)Convert.ToString(value);
				}
			}
			

			/// <summary>
			/// This is set once in the constructor and never reassigned here, tying each accessor
			/// to one entity for its whole life.
			/// </summary>
			private esVWPayPayment entity;
		}
		#endregion
		
		#region Query Logic
		/// <summary>
		/// Routes load results through OnQueryLoaded so the rows fill this entity. A connection
		/// already set on the query is kept, and the entity's connection is used only when the
		/// query has none.
		/// </summary>
		protected void InitQuery(VWPayPaymentQuery query)
		{
			// Assigning the delegate replaces any delegate the query already held, so a query
			// object fills only the entity that most recently passed it through here.
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if (!query.es2.HasConnection)
			{
				// The entity's connection is read through the IEntity interface. It is copied onto
				// the query only at this moment, so later changes to the entity's connection do
				// not follow.
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}
		
		/// <summary>
		/// IgnoreDataMember keeps the query out of data contract serialization. After
		/// deserialization the field is null, and Query builds a new one on first use.
		/// </summary>
		[IgnoreDataMember]
		private VWPayPaymentQuery query;
		
		/// <summary>
		/// The query is created once and then reused, so criteria set on it remain in place for
		/// later loads until Load replaces it.
		/// </summary>
		public VWPayPaymentQuery Query
		{		
			get
			{
				if(query == null)
				{
					query = new VWPayPaymentQuery();
					// InitQuery runs only when the query is created, so a connection assigned to
					// the entity after the first access to Query does not reach this cached query.
					InitQuery(query);
				}
				
				return query;
			}
		}
		
		///	<summary>
		///	Used to load an entity from VWPayPayment which matches the query parameters 
		///	</summary>
		///	<param name="query"> VWPayPaymentQuery accessed via VWPayPaymentMetadata.Query</param>
		public bool Load(VWPayPaymentQuery query)
		{
			// The passed query replaces the cached one and is rewired to this entity before
			// loading, so later uses of Query refer to this same object.
			this.query = query;
			// A query that already carries a connection keeps it, so a query prepared against
			// another connection still reads from that connection while filling this entity.
			InitQuery(this.query);
		
			// Returns the result of the query's own Load call.
			return Query.Load();
		}
		
		/// <summary>
		/// Column and property lookups, including those in SetProperty, resolve through this
		/// metadata.
		/// </summary>
		protected override IMetadata Meta
		{
			get
			{
				// The metadata is requested from VWPayPaymentMetadata on every access instead of
				// being cached on the entity, so every entity of this type resolves its columns
				// through the same source.
				return VWPayPaymentMetadata.Meta();
			}
		}
		#endregion
	}
}
