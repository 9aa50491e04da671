/*
 * Holds one row of the VW_PaymentListItem view as an EntitySpaces entity. Each typed property
 * reads and writes its column through the base class's GetSystemX and SetSystemX helpers, keyed by
 * the column names in VWPaymentListItemMetadata. The nested esStrings class, reached through
 * str(), exposes the same columns as text and converts in both directions. SetProperty routes a
 * name and value to one of these paths: null or string values go through esStrings, other values
 * go to the typed properties, names the metadata lacks but the entity holds go to SetColumn, and
 * anything else throws. Query and Load bind a VWPaymentListItemQuery to this entity, sharing its
 * connection and its load callback.
 */
using System;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.Core.StructuredAddress;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Abstract, so a concrete subclass is needed to create instances. It carries both Serializable
	/// and DataContract. The esstrings field is skipped by binary serialization, and the query
	/// field by the data contract serializer. Both accessors recreate their object on demand when
	/// the field is null, so neither needs to survive serialization.
	/// </summary>
	[Serializable, DataContract]
	public abstract class esVWPaymentListItem : esEntity, ZalroRix.Shared.Core.StructuredAddress.IPaymentAndHolderAddresses
	{
		/// <summary>
		/// Cached text view returned by str(). It is created on the first call and bound to this
		/// instance.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings;

		/// <summary>
		/// Presets all three address-type columns to Format1. Without this, a new entity would read
		/// Nonexisting, the value the getters return when the column is null. Each assignment goes
		/// through the normal setter, so it can raise PropertyChanged like any other write.
		/// </summary>
		public esVWPaymentListItem()
		{
			BenAddressType = AddressType.Format1;
			BankAddressType = AddressType.Format1;
			HolderAddressType = AddressType.Format1;
		}

		#region PaymentListItemId

		/// <summary>
		/// Maps to VW_PaymentListItem.PaymentListItemId
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Guid? PaymentListItemId
		{
			get
			{
				// Reads the value stored under the column name from
				// VWPaymentListItemMetadata.ColumnNames. Every property in this class follows the
				// same pattern, using the Get helper that matches its CLR type.
				return GetSystemGuid(VWPaymentListItemMetadata.ColumnNames.PaymentListItemId);
			}
			
			set
			{
				// SetSystemGuid returns a flag, and PropertyChanged is raised with the property's
				// own name only when that flag is true. A false result leaves listeners without a
				// notification. Every setter below uses the same guard.
				if(SetSystemGuid(VWPaymentListItemMetadata.ColumnNames.PaymentListItemId, value))
					OnPropertyChanged("PaymentListItemId");
			}
		}
		#endregion
		
		#region CategoryId

		/// <summary>
		/// Maps to VW_PaymentListItem.CategoryId
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Guid? CategoryId
		{
			get
			{
				return GetSystemGuid(VWPaymentListItemMetadata.ColumnNames.CategoryId);
			}
			
			set
			{
				if(SetSystemGuid(VWPaymentListItemMetadata.ColumnNames.CategoryId, value))
					OnPropertyChanged("CategoryId");
			}
		}
		#endregion
		
		#region AccountId

		/// <summary>
		/// Maps to VW_PaymentListItem.AccountId
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Guid? AccountId
		{
			get
			{
				return GetSystemGuid(VWPaymentListItemMetadata.ColumnNames.AccountId);
			}
			
			set
			{
				if(SetSystemGuid(VWPaymentListItemMetadata.ColumnNames.AccountId, value))
					OnPropertyChanged("AccountId");
			}
		}
		#endregion
		
		#region Number

		/// <summary>
		/// Maps to VW_PaymentListItem.Number
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Number
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.Number);
			}
			
			set
			{
				if(SetSystemString(VWPaymentListItemMetadata.ColumnNames.Number, value))
					OnPropertyChanged("Number");
			}
		}
		#endregion
		
		#region Bc

		/// <summary>
		/// Maps to VW_PaymentListItem.BC
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Bc
		{
			get
			{
				// Bc is a text column, while BankBC further down is an Int32 column. esStrings
				// therefore converts them differently: Bc is passed through as text, and BankBC is
				// parsed as an integer.
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.Bc);
			}
			
			set
			{
				if(SetSystemString(VWPaymentListItemMetadata.ColumnNames.Bc, value))
					OnPropertyChanged("Bc");
			}
		}
		#endregion
		
		#region Type

		/// <summary>
		/// Maps to VW_PaymentListItem.Type
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? Type
		{
			get
			{
				// Int32? column. Its esStrings wrapper clears the column on null or empty text and
				// otherwise parses with Convert.ToInt32.
				return GetSystemInt32(VWPaymentListItemMetadata.ColumnNames.Type);
			}
			
			set
			{
				if(SetSystemInt32(VWPaymentListItemMetadata.ColumnNames.Type, value))
					OnPropertyChanged("Type");
			}
		}
		#endregion
		
		#region Description

		/// <summary>
		/// Maps to VW_PaymentListItem.Description
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Description
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.Description);
			}
			
			set
			{
				if(SetSystemString(VWPaymentListItemMetadata.ColumnNames.Description, value))
					OnPropertyChanged("Description");
			}
		}
		#endregion
		
		#region HolderAddr1

		/// <summary>
		/// Maps to VW_PaymentListItem.HolderAddr1
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String HolderAddr1
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.HolderAddr1);
			}
			
			set
			{
				if(SetSystemString(VWPaymentListItemMetadata.ColumnNames.HolderAddr1, value))
					OnPropertyChanged("HolderAddr1");
			}
		}
		#endregion
		
		#region HolderAddr2

		/// <summary>
		/// Maps to VW_PaymentListItem.HolderAddr2
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String HolderAddr2
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.HolderAddr2);
			}
			
			set
			{
				if(SetSystemString(VWPaymentListItemMetadata.ColumnNames.HolderAddr2, value))
					OnPropertyChanged("HolderAddr2");
			}
		}
		#endregion
		
		#region HolderAddr3

		/// <summary>
		/// Maps to VW_PaymentListItem.HolderAddr3
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String HolderAddr3
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.HolderAddr3);
			}
			
			set
			{
				if(SetSystemString(VWPaymentListItemMetadata.ColumnNames.HolderAddr3, value))
					OnPropertyChanged("HolderAddr3");
			}
		}
		#endregion
		
		#region HolderAddr4

		/// <summary>
		/// Maps to VW_PaymentListItem.HolderAddr4
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String HolderAddr4
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.HolderAddr4);
			}
			
			set
			{
				if(SetSystemString(VWPaymentListItemMetadata.ColumnNames.HolderAddr4, value))
					OnPropertyChanged("HolderAddr4");
			}
		}
		#endregion
		
		#region PaymentType

		/// <summary>
		/// Maps to VW_PaymentListItem.PaymentType
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Int16? PaymentType
		{
			get
			{
				// Int16? column. Text written to it through esStrings is parsed with
				// Convert.ToInt16, which has a narrower range than the Int32 columns.
				return GetSystemInt16(VWPaymentListItemMetadata.ColumnNames.PaymentType);
			}
			
			set
			{
				if(SetSystemInt16(VWPaymentListItemMetadata.ColumnNames.PaymentType, value))
					OnPropertyChanged("PaymentType");
			}
		}
		#endregion
		
		#region Amount

		/// <summary>
		/// Maps to VW_PaymentListItem.Amount
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Decimal? Amount
		{
			get
			{
				// Decimal? column. esStrings and SetProperty write to it from text or from a boxed
				// decimal.
				return GetSystemDecimal(VWPaymentListItemMetadata.ColumnNames.Amount);
			}
			
			set
			{
				if(SetSystemDecimal(VWPaymentListItemMetadata.ColumnNames.Amount, value))
					OnPropertyChanged("Amount");
			}
		}
		#endregion
		
		#region BenAccount

		/// <summary>
		/// Maps to VW_PaymentListItem.BenAccount
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenAccount
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.BenAccount);
			}
			
			set
			{
				if(SetSystemString(VWPaymentListItemMetadata.ColumnNames.BenAccount, value))
					OnPropertyChanged("BenAccount");
			}
		}
		#endregion
		
		#region BenAddr1

		/// <summary>
		/// Maps to VW_PaymentListItem.BenAddr1
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenAddr1
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.BenAddr1);
			}
			
			set
			{
				if(SetSystemString(VWPaymentListItemMetadata.ColumnNames.BenAddr1, value))
					OnPropertyChanged("BenAddr1");
			}
		}
		#endregion
		
		#region BenAddr2

		/// <summary>
		/// Maps to VW_PaymentListItem.BenAddr2
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenAddr2
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.BenAddr2);
			}
			
			set
			{
				if(SetSystemString(VWPaymentListItemMetadata.ColumnNames.BenAddr2, value))
					OnPropertyChanged("BenAddr2");
			}
		}
		#endregion
		
		#region BenAddr3

		/// <summary>
		/// Maps to VW_PaymentListItem.BenAddr3
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenAddr3
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.BenAddr3);
			}
			
			set
			{
				if(SetSystemString(VWPaymentListItemMetadata.ColumnNames.BenAddr3, value))
					OnPropertyChanged("BenAddr3");
			}
		}
		#endregion
		
		#region BenAddr4

		/// <summary>
		/// Maps to VW_PaymentListItem.BenAddr4
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenAddr4
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.BenAddr4);
			}
			
			set
			{
				if(SetSystemString(VWPaymentListItemMetadata.ColumnNames.BenAddr4, value))
					OnPropertyChanged("BenAddr4");
			}
		}
		#endregion
		
		#region BankAccount

		/// <summary>
		/// Maps to VW_PaymentListItem.BankAccount
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankAccount
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.BankAccount);
			}
			
			set
			{
				if(SetSystemString(VWPaymentListItemMetadata.ColumnNames.BankAccount, value))
					OnPropertyChanged("BankAccount");
			}
		}
		#endregion
		
		#region BankBIC

		/// <summary>
		/// Maps to VW_PaymentListItem.BankBIC
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankBIC
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.BankBIC);
			}
			
			set
			{
				if(SetSystemString(VWPaymentListItemMetadata.ColumnNames.BankBIC, value))
					OnPropertyChanged("BankBIC");
			}
		}
		#endregion
		
		#region BankBC

		/// <summary>
		/// Maps to VW_PaymentListItem.BankBC
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? BankBC
		{
			get
			{
				return GetSystemInt32(VWPaymentListItemMetadata.ColumnNames.BankBC);
			}
			
			set
			{
				if(SetSystemInt32(VWPaymentListItemMetadata.ColumnNames.BankBC, value))
					OnPropertyChanged("BankBC");
			}
		}
		#endregion
		
		#region BankAddr1

		/// <summary>
		/// Maps to VW_PaymentListItem.BankAddr1
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankAddr1
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.BankAddr1);
			}
			
			set
			{
				if(SetSystemString(VWPaymentListItemMetadata.ColumnNames.BankAddr1, value))
					OnPropertyChanged("BankAddr1");
			}
		}
		#endregion
		
		#region BankAddr2

		/// <summary>
		/// Maps to VW_PaymentListItem.BankAddr2
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankAddr2
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.BankAddr2);
			}
			
			set
			{
				if(SetSystemString(VWPaymentListItemMetadata.ColumnNames.BankAddr2, value))
					OnPropertyChanged("BankAddr2");
			}
		}
		#endregion
		
		#region BankAddr3

		/// <summary>
		/// Maps to VW_PaymentListItem.BankAddr3
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankAddr3
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.BankAddr3);
			}
			
			set
			{
				if(SetSystemString(VWPaymentListItemMetadata.ColumnNames.BankAddr3, value))
					OnPropertyChanged("BankAddr3");
			}
		}
		#endregion
		
		#region BankAddr4

		/// <summary>
		/// Maps to VW_PaymentListItem.BankAddr4
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankAddr4
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.BankAddr4);
			}
			
			set
			{
				if(SetSystemString(VWPaymentListItemMetadata.ColumnNames.BankAddr4, value))
					OnPropertyChanged("BankAddr4");
			}
		}
		#endregion
		
		#region BankInstruction

		/// <summary>
		/// Maps to VW_PaymentListItem.BankInstruction
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankInstruction
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.BankInstruction);
			}
			
			set
			{
				if(SetSystemString(VWPaymentListItemMetadata.ColumnNames.BankInstruction, value))
					OnPropertyChanged("BankInstruction");
			}
		}
		#endregion
		
		#region Bookingtext

		/// <summary>
		/// Maps to VW_PaymentListItem.Bookingtext
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Bookingtext
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.Bookingtext);
			}
			
			set
			{
				if(SetSystemString(VWPaymentListItemMetadata.ColumnNames.Bookingtext, value))
					OnPropertyChanged("Bookingtext");
			}
		}
		#endregion
		
		#region ComReference

		/// <summary>
		/// Maps to VW_PaymentListItem.ComReference
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String ComReference
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.ComReference);
			}
			
			set
			{
				if(SetSystemString(VWPaymentListItemMetadata.ColumnNames.ComReference, value))
					OnPropertyChanged("ComReference");
			}
		}
		#endregion
		
		#region Message

		/// <summary>
		/// Maps to VW_PaymentListItem.Message
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Message
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.Message);
			}
			
			set
			{
				if(SetSystemString(VWPaymentListItemMetadata.ColumnNames.Message, value))
					OnPropertyChanged("Message");
			}
		}
		#endregion
		
		#region Abroad

		/// <summary>
		/// Maps to VW_PaymentListItem.Abroad
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Boolean? Abroad
		{
			get
			{
				// Nullable boolean column. Its esStrings wrapper always writes true or false and
				// never null.
				return GetSystemBoolean(VWPaymentListItemMetadata.ColumnNames.Abroad);
			}
			
			set
			{
				if(SetSystemBoolean(VWPaymentListItemMetadata.ColumnNames.Abroad, value))
					OnPropertyChanged("Abroad");
			}
		}
		#endregion
		
		#region Currency

		/// <summary>
		/// Maps to VW_PaymentListItem.Currency
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Currency
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.Currency);
			}
			
			set
			{
				if(SetSystemString(VWPaymentListItemMetadata.ColumnNames.Currency, value))
					OnPropertyChanged("Currency");
			}
		}
		#endregion
		
		#region Country

		/// <summary>
		/// Maps to VW_PaymentListItem.Country
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Country
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.Country);
			}
			
			set
			{
				if(SetSystemString(VWPaymentListItemMetadata.ColumnNames.Country, value))
					OnPropertyChanged("Country");
			}
		}
		#endregion
		
		#region Flag

		/// <summary>
		/// Maps to VW_PaymentListItem.Flag
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? Flag
		{
			get
			{
				return GetSystemInt32(VWPaymentListItemMetadata.ColumnNames.Flag);
			}
			
			set
			{
				if(SetSystemInt32(VWPaymentListItemMetadata.ColumnNames.Flag, value))
					OnPropertyChanged("Flag");
			}
		}
		#endregion
		
		#region QRManuallyCreated

		/// <summary>
		/// Maps to VW_PaymentListItem.QRManuallyCreated
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? QRManuallyCreated
		{
			get
			{
				// Int32? column, set from integer text through esStrings or from a boxed int
				// through SetProperty.
				return GetSystemInt32(VWPaymentListItemMetadata.ColumnNames.QRManuallyCreated);
			}
			
			set
			{
				if(SetSystemInt32(VWPaymentListItemMetadata.ColumnNames.QRManuallyCreated, value))
					OnPropertyChanged("QRManuallyCreated");
			}
		}
		#endregion
		
		#region CategoryName

		/// <summary>
		/// Maps to VW_PaymentListItem.CategoryName
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String CategoryName
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.CategoryName);
			}
			
			set
			{
				if(SetSystemString(VWPaymentListItemMetadata.ColumnNames.CategoryName, value))
					OnPropertyChanged("CategoryName");
			}
		}
		#endregion
		
		#region CMFibuSoll

		/// <summary>
		/// Maps to VW_PaymentListItem.CMFibuSoll
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String CMFibuSoll
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.CMFibuSoll);
			}
			
			set
			{
				if(SetSystemString(VWPaymentListItemMetadata.ColumnNames.CMFibuSoll, value))
					OnPropertyChanged("CMFibuSoll");
			}
		}
		#endregion
		
		#region CMFibuHaben

		/// <summary>
		/// Maps to VW_PaymentListItem.CMFibuHaben
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String CMFibuHaben
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.CMFibuHaben);
			}
			
			set
			{
				if(SetSystemString(VWPaymentListItemMetadata.ColumnNames.CMFibuHaben, value))
					OnPropertyChanged("CMFibuHaben");
			}
		}
		#endregion
		
		#region PaymentListId

		/// <summary>
		/// Maps to VW_PaymentListItem.PaymentListId
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Guid? PaymentListId
		{
			get
			{
				return GetSystemGuid(VWPaymentListItemMetadata.ColumnNames.PaymentListId);
			}
			
			set
			{
				if(SetSystemGuid(VWPaymentListItemMetadata.ColumnNames.PaymentListId, value))
					OnPropertyChanged("PaymentListId");
			}
		}
		#endregion
		
		#region HolderName

		/// <summary>
		/// Maps to VW_PaymentListItem.HolderName
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String HolderName
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.HolderName);
			}
			
			set
			{
				if(SetSystemString(VWPaymentListItemMetadata.ColumnNames.HolderName, value))
					OnPropertyChanged("HolderName");
			}
		}
		#endregion
		
		#region QRCode

		/// <summary>
		/// From here on, setters raise PropertyChanged with names taken from
		/// VWPaymentListItemMetadata.PropertyNames instead of string literals. Listeners that
		/// filter by name receive whatever those constants contain.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String QRCode
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.QRCode);
			}

			set
			{
				if (SetSystemString(VWPaymentListItemMetadata.ColumnNames.QRCode, value))
					OnPropertyChanged(VWPaymentListItemMetadata.PropertyNames.QRCode);
			}
		}
		#endregion

		#region HolderStrtNm

		/// <summary>
		/// First of the holder's structured address columns. The beneficiary (Ben) and bank groups
		/// further down repeat the same set: street, building number, post code, town, two address
		/// lines and country. Each group is paired with its own AddressType property.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String HolderStrtNm
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.HolderStrtNm);
			}

			set
			{
				if (SetSystemString(VWPaymentListItemMetadata.ColumnNames.HolderStrtNm, value))
					OnPropertyChanged(VWPaymentListItemMetadata.PropertyNames.HolderStrtNm);
			}
		}
		#endregion

		#region HolderBldgNb

		[DataMember(EmitDefaultValue = false)]
		public virtual System.String HolderBldgNb
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.HolderBldgNb);
			}

			set
			{
				if (SetSystemString(VWPaymentListItemMetadata.ColumnNames.HolderBldgNb, value))
					OnPropertyChanged(VWPaymentListItemMetadata.PropertyNames.HolderBldgNb);
			}
		}
		#endregion

		#region HolderPstCd

		[DataMember(EmitDefaultValue = false)]
		public virtual System.String HolderPstCd
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.HolderPstCd);
			}

			set
			{
				if (SetSystemString(VWPaymentListItemMetadata.ColumnNames.HolderPstCd, value))
					OnPropertyChanged(VWPaymentListItemMetadata.PropertyNames.HolderPstCd);
			}
		}
		#endregion

		#region HolderTwnNm

		[DataMember(EmitDefaultValue = false)]
		public virtual System.String HolderTwnNm
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.HolderTwnNm);
			}

			set
			{
				if (SetSystemString(VWPaymentListItemMetadata.ColumnNames.HolderTwnNm, value))
					OnPropertyChanged(VWPaymentListItemMetadata.PropertyNames.HolderTwnNm);
			}
		}
		#endregion

		#region HolderAdrLine1

		[DataMember(EmitDefaultValue = false)]
		public virtual System.String HolderAdrLine1
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.HolderAdrLine1);
			}

			set
			{
				if (SetSystemString(VWPaymentListItemMetadata.ColumnNames.HolderAdrLine1, value))
					OnPropertyChanged(VWPaymentListItemMetadata.PropertyNames.HolderAdrLine1);
			}
		}
		#endregion

		#region HolderAdrLine2

		[DataMember(EmitDefaultValue = false)]
		public virtual System.String HolderAdrLine2
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.HolderAdrLine2);
			}

			set
			{
				if (SetSystemString(VWPaymentListItemMetadata.ColumnNames.HolderAdrLine2, value))
					OnPropertyChanged(VWPaymentListItemMetadata.PropertyNames.HolderAdrLine2);
			}
		}
		#endregion

		#region HolderCtry

		[DataMember(EmitDefaultValue = false)]
		public virtual System.String HolderCtry
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.HolderCtry);
			}

			set
			{
				if (SetSystemString(VWPaymentListItemMetadata.ColumnNames.HolderCtry, value))
					OnPropertyChanged(VWPaymentListItemMetadata.PropertyNames.HolderCtry);
			}
		}
		#endregion

		#region HolderAddressType

		/// <summary>
		/// Stored as an Int32 column but exposed as the AddressType enum. With
		/// EmitDefaultValue=false, the enum's default value is left out of data contract output.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual AddressType HolderAddressType
		{
			get
			{
				int? x = GetSystemInt32(VWPaymentListItemMetadata.ColumnNames.HolderAddressType);
				// A null column reads as AddressType.Nonexisting. Any stored integer is cast
				// without a range check, so a number with no matching enum member comes back as
				// that raw value.
				return x.HasValue ? (AddressType)x.Value : AddressType.Nonexisting;
			}

			set
			{
				// Writes the enum's underlying integer. The column cannot be set back to null
				// through this property, because every enum value converts to a number.
				if (SetSystemInt32(VWPaymentListItemMetadata.ColumnNames.HolderAddressType, (int)value))
					OnPropertyChanged(VWPaymentListItemMetadata.PropertyNames.HolderAddressType);
			}
		}
		#endregion

		#region BenAddressType

		/// <summary>
		/// Beneficiary counterpart of HolderAddressType, with the same integer storage and
		/// Nonexisting fallback. The constructor presets it to Format1.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual AddressType BenAddressType
		{
			get
			{
				int? x = GetSystemInt32(VWPaymentListItemMetadata.ColumnNames.BenAddressType);
				return x.HasValue ? (AddressType)x.Value : AddressType.Nonexisting;
			}

			set
			{
				if (SetSystemInt32(VWPaymentListItemMetadata.ColumnNames.BenAddressType, (int)value))
					OnPropertyChanged(VWPaymentListItemMetadata.PropertyNames.BenAddressType);
			}
		}
		#endregion

		#region BankAddressType

		/// <summary>
		/// Bank counterpart of HolderAddressType. A null column reads as Nonexisting, and the
		/// constructor presets it to Format1.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual AddressType BankAddressType
		{
			get
			{
				int? x = GetSystemInt32(VWPaymentListItemMetadata.ColumnNames.BankAddressType);
				return x.HasValue ? (AddressType)x.Value : AddressType.Nonexisting;
			}

			set
			{
				if (SetSystemInt32(VWPaymentListItemMetadata.ColumnNames.BankAddressType, (int)value))
					OnPropertyChanged(VWPaymentListItemMetadata.PropertyNames.BankAddressType);
			}
		}
		#endregion

		#region BenName

		/// <summary>
		/// First of the beneficiary's structured address columns. Like the holder group above, it
		/// keeps name, street, building, post code, town, two address lines and country as separate
		/// text columns.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenName
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.BenName);
			}

			set
			{
				if (SetSystemString(VWPaymentListItemMetadata.ColumnNames.BenName, value))
					OnPropertyChanged(VWPaymentListItemMetadata.PropertyNames.BenName);
			}
		}
		#endregion

		#region BenStrtNm

		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenStrtNm
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.BenStrtNm);
			}

			set
			{
				if (SetSystemString(VWPaymentListItemMetadata.ColumnNames.BenStrtNm, value))
					OnPropertyChanged(VWPaymentListItemMetadata.PropertyNames.BenStrtNm);
			}
		}
		#endregion

		#region BenBldgNb

		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenBldgNb
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.BenBldgNb);
			}

			set
			{
				if (SetSystemString(VWPaymentListItemMetadata.ColumnNames.BenBldgNb, value))
					OnPropertyChanged(VWPaymentListItemMetadata.PropertyNames.BenBldgNb);
			}
		}
		#endregion

		#region BenPstCd

		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenPstCd
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.BenPstCd);
			}

			set
			{
				if (SetSystemString(VWPaymentListItemMetadata.ColumnNames.BenPstCd, value))
					OnPropertyChanged(VWPaymentListItemMetadata.PropertyNames.BenPstCd);
			}
		}
		#endregion

		#region BenTwnNm

		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenTwnNm
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.BenTwnNm);
			}

			set
			{
				if (SetSystemString(VWPaymentListItemMetadata.ColumnNames.BenTwnNm, value))
					OnPropertyChanged(VWPaymentListItemMetadata.PropertyNames.BenTwnNm);
			}
		}
		#endregion

		#region BenAdrLine1

		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenAdrLine1
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.BenAdrLine1);
			}

			set
			{
				if (SetSystemString(VWPaymentListItemMetadata.ColumnNames.BenAdrLine1, value))
					OnPropertyChanged(VWPaymentListItemMetadata.PropertyNames.BenAdrLine1);
			}
		}
		#endregion

		#region BenAdrLine2

		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenAdrLine2
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.BenAdrLine2);
			}

			set
			{
				if (SetSystemString(VWPaymentListItemMetadata.ColumnNames.BenAdrLine2, value))
					OnPropertyChanged(VWPaymentListItemMetadata.PropertyNames.BenAdrLine2);
			}
		}
		#endregion

		#region BenCtry

		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenCtry
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.BenCtry);
			}

			set
			{
				if (SetSystemString(VWPaymentListItemMetadata.ColumnNames.BenCtry, value))
					OnPropertyChanged(VWPaymentListItemMetadata.PropertyNames.BenCtry);
			}
		}
		#endregion

		#region BankName

		/// <summary>
		/// First of the bank's structured address columns, in the same layout as the holder and
		/// beneficiary groups.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankName
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.BankName);
			}

			set
			{
				if (SetSystemString(VWPaymentListItemMetadata.ColumnNames.BankName, value))
					OnPropertyChanged(VWPaymentListItemMetadata.PropertyNames.BankName);
			}
		}
		#endregion

		#region BankStrtNm

		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankStrtNm
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.BankStrtNm);
			}

			set
			{
				if (SetSystemString(VWPaymentListItemMetadata.ColumnNames.BankStrtNm, value))
					OnPropertyChanged(VWPaymentListItemMetadata.PropertyNames.BankStrtNm);
			}
		}
		#endregion

		#region BankBldgNb

		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankBldgNb
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.BankBldgNb);
			}

			set
			{
				if (SetSystemString(VWPaymentListItemMetadata.ColumnNames.BankBldgNb, value))
					OnPropertyChanged(VWPaymentListItemMetadata.PropertyNames.BankBldgNb);
			}
		}
		#endregion

		#region BankPstCd

		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankPstCd
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.BankPstCd);
			}

			set
			{
				if (SetSystemString(VWPaymentListItemMetadata.ColumnNames.BankPstCd, value))
					OnPropertyChanged(VWPaymentListItemMetadata.PropertyNames.BankPstCd);
			}
		}
		#endregion

		#region BankTwnNm

		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankTwnNm
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.BankTwnNm);
			}

			set
			{
				if (SetSystemString(VWPaymentListItemMetadata.ColumnNames.BankTwnNm, value))
					OnPropertyChanged(VWPaymentListItemMetadata.PropertyNames.BankTwnNm);
			}
		}
		#endregion

		#region BankAdrLine1

		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankAdrLine1
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.BankAdrLine1);
			}

			set
			{
				if (SetSystemString(VWPaymentListItemMetadata.ColumnNames.BankAdrLine1, value))
					OnPropertyChanged(VWPaymentListItemMetadata.PropertyNames.BankAdrLine1);
			}
		}
		#endregion

		#region BankAdrLine2

		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankAdrLine2
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.BankAdrLine2);
			}

			set
			{
				if (SetSystemString(VWPaymentListItemMetadata.ColumnNames.BankAdrLine2, value))
					OnPropertyChanged(VWPaymentListItemMetadata.PropertyNames.BankAdrLine2);
			}
		}
		#endregion

		#region BankCtry

		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankCtry
		{
			get
			{
				return GetSystemString(VWPaymentListItemMetadata.ColumnNames.BankCtry);
			}

			set
			{
				if (SetSystemString(VWPaymentListItemMetadata.ColumnNames.BankCtry, value))
					OnPropertyChanged(VWPaymentListItemMetadata.PropertyNames.BankCtry);
			}
		}
		#endregion

			/// <summary>
			/// Applies each dictionary entry through SetProperty, in the dictionary's enumeration
			/// order. Every key must be a string, or the foreach cast throws InvalidCastException.
			/// If SetProperty rejects a key, the method throws partway through, and entries applied
			/// before it stay applied.
			/// </summary>
			public override void SetProperties(IDictionary values)
			{
				foreach (string propertyName in values.Keys)
				{
					this.SetProperty(propertyName, values[propertyName]);
				}
			}

			/// <summary>
			/// Chooses a write path from the name and the value's type. For names the metadata
			/// knows, null or string values go to the matching esStrings setter, which parses the
			/// text into the column's type. Other values go to the typed property when their
			/// runtime type fits. Names outside the metadata but present on the entity are written
			/// through SetColumn, and any other name throws. Example: SetProperty("Amount", "12.5")
			/// parses through str().Amount, while SetProperty("Amount", 12.5m) assigns Amount
			/// directly.
			/// </summary>
			public override void SetProperty(string name, object value)
			{
				if (this.Meta.Columns.FindByPropertyName(name) != null)
				{
					// Null also takes this branch, so a null always reaches an esStrings setter.
					// SetProperty("Amount", null) clears Amount, and SetProperty("PaymentType",
					// null) stores 0 because Convert.ToInt16 turns null into 0.
					// SetProperty("HolderAddressType", null) stores (AddressType)0, not the
					// Format1 fallback used in the branch below.
					if (value == null || value is System.String)
					{
						// Cases match the exact property name. A name the metadata knows but that
						// has no case here leaves the entity unchanged on this path.
						switch (name)
						{
							#region PaymentListItemId

							// Guid columns parse the text with new Guid. An empty string clears
							// the column, while text such as "abc" throws FormatException out of
							// SetProperty.
							case "PaymentListItemId"			:	this.str().PaymentListItemId = (string)value; break;

							#endregion

							#region CategoryId

							case "CategoryId"			:	this.str().CategoryId = (string)value; break;

							#endregion

							#region AccountId

							case "AccountId"			:	this.str().AccountId = (string)value; break;

							#endregion

							#region Number

							case "Number"			:	this.str().Number = (string)value; break;

							#endregion

							#region Bc

							case "Bc"			:	this.str().Bc = (string)value; break;

							#endregion

							#region Type

							case "Type"			:	this.str().Type = (string)value; break;

							#endregion

							#region Description

							case "Description"			:	this.str().Description = (string)value; break;

							#endregion

							#region HolderAddr1

							case "HolderAddr1"			:	this.str().HolderAddr1 = (string)value; break;

							#endregion

							#region HolderAddr2

							case "HolderAddr2"			:	this.str().HolderAddr2 = (string)value; break;

							#endregion

							#region HolderAddr3

							case "HolderAddr3"			:	this.str().HolderAddr3 = (string)value; break;

							#endregion

							#region HolderAddr4

							case "HolderAddr4"			:	this.str().HolderAddr4 = (string)value; break;

							#endregion

							#region PaymentType

							case "PaymentType"			:	this.str().PaymentType = (string)value; break;

							#endregion

							#region Amount

							// The text is parsed by Convert.ToDecimal under the current culture,
							// so the decimal separator it expects depends on the thread's culture
							// settings.
							case "Amount"			:	this.str().Amount = (string)value; break;

							#endregion

							#region BenAccount

							case "BenAccount"			:	this.str().BenAccount = (string)value; break;

							#endregion

							#region BenAddr1

							case "BenAddr1"			:	this.str().BenAddr1 = (string)value; break;

							#endregion

							#region BenAddr2

							case "BenAddr2"			:	this.str().BenAddr2 = (string)value; break;

							#endregion

							#region BenAddr3

							case "BenAddr3"			:	this.str().BenAddr3 = (string)value; break;

							#endregion

							#region BenAddr4

							case "BenAddr4"			:	this.str().BenAddr4 = (string)value; break;

							#endregion

							#region BankAccount

							case "BankAccount"			:	this.str().BankAccount = (string)value; break;

							#endregion

							#region BankBIC

							case "BankBIC"			:	this.str().BankBIC = (string)value; break;

							#endregion

							#region BankBC

							case "BankBC"			:	this.str().BankBC = (string)value; break;

							#endregion

							#region BankAddr1

							case "BankAddr1"			:	this.str().BankAddr1 = (string)value; break;

							#endregion

							#region BankAddr2

							case "BankAddr2"			:	this.str().BankAddr2 = (string)value; break;

							#endregion

							#region BankAddr3

							case "BankAddr3"			:	this.str().BankAddr3 = (string)value; break;

							#endregion

							#region BankAddr4

							case "BankAddr4"			:	this.str().BankAddr4 = (string)value; break;

							#endregion

							#region BankInstruction

							case "BankInstruction"			:	this.str().BankInstruction = (string)value; break;

							#endregion

							#region Bookingtext

							case "Bookingtext"			:	this.str().Bookingtext = (string)value; break;

							#endregion

							#region ComReference

							case "ComReference"			:	this.str().ComReference = (string)value; break;

							#endregion

							#region Message

							case "Message"			:	this.str().Message = (string)value; break;

							#endregion

							#region Abroad

							// The text goes to esStrings.Abroad, which accepts only boolean
							// literals. Null also arrives here and ends up stored as false.
							case "Abroad"			:	this.str().Abroad = (string)value; break;

							#endregion

							#region Currency

							case "Currency"			:	this.str().Currency = (string)value; break;

							#endregion

							#region Country

							case "Country"			:	this.str().Country = (string)value; break;

							#endregion

							#region Flag

							case "Flag"			:	this.str().Flag = (string)value; break;

							#endregion

							#region CategoryName

							case "CategoryName"			:	this.str().CategoryName = (string)value; break;

							#endregion

							#region CMFibuSoll

							case "CMFibuSoll"			:	this.str().CMFibuSoll = (string)value; break;

							#endregion

							#region CMFibuHaben

							case "CMFibuHaben"			:	this.str().CMFibuHaben = (string)value; break;

							#endregion

							#region PaymentListId

							case "PaymentListId"			:	this.str().PaymentListId = (string)value; break;

							#endregion

							#region HolderName

							case "HolderName"			:	this.str().HolderName = (string)value; break;

							#endregion

							#region QRCode

							case "QRCode"			:	this.str().QRCode = (string)value; break;

							#endregion

							#region HolderStrtNm

							case "HolderStrtNm": this.str().HolderStrtNm = (string)value; break;

							#endregion

							#region HolderBldgNb

							case "HolderBldgNb": this.str().HolderBldgNb = (string)value; break;

							#endregion

							#region HolderPstCd

							case "HolderPstCd": this.str().HolderPstCd = (string)value; break;

							#endregion

							#region HolderTwnNm

							case "HolderTwnNm": this.str().HolderTwnNm = (string)value; break;

							#endregion

							#region HolderAdrLine1

							case "HolderAdrLine1": this.str().HolderAdrLine1 = (string)value; break;

							#endregion

							#region HolderAdrLine2

							case "HolderAdrLine2": this.str().HolderAdrLine2 = (string)value; break;

							#endregion

							#region HolderCtry

							case "HolderCtry": this.str().HolderCtry = (string)value; break;

							#endregion

							#region HolderAddressType

							// The text is parsed with Convert.ToInt32 and cast to AddressType. "1"
							// stores (AddressType)1, and non-numeric text throws FormatException.
							case "HolderAddressType": this.str().HolderAddressType = (string)value; break;

							#endregion

							#region BenName

							case "BenName": this.str().BenName = (string)value; break;

							#endregion

							#region BenStrtNm

							case "BenStrtNm": this.str().BenStrtNm = (string)value; break;

							#endregion

							#region BenBldgNb

							case "BenBldgNb": this.str().BenBldgNb = (string)value; break;

							#endregion

							#region BenPstCd

							case "BenPstCd": this.str().BenPstCd = (string)value; break;

							#endregion

							#region BenTwnNm

							case "BenTwnNm": this.str().BenTwnNm = (string)value; break;

							#endregion

							#region BenAdrLine1

							case "BenAdrLine1": this.str().BenAdrLine1 = (string)value; break;

							#endregion

							#region BenAdrLine2

							case "BenAdrLine2": this.str().BenAdrLine2 = (string)value; break;

							#endregion

							#region BenCtry

							case "BenCtry": this.str().BenCtry = (string)value; break;

							#endregion

							#region BenAddressType

							case "BenAddressType": this.str().BenAddressType = (string)value; break;

							#endregion

							#region BankName

							case "BankName": this.str().BankName = (string)value; break;

							#endregion

							#region BankStrtNm

							case "BankStrtNm": this.str().BankStrtNm = (string)value; break;

							#endregion

							#region BankBldgNb

							case "BankBldgNb": this.str().BankBldgNb = (string)value; break;

							#endregion

							#region BankPstCd

							case "BankPstCd": this.str().BankPstCd = (string)value; break;

							#endregion

							#region BankTwnNm

							case "BankTwnNm": this.str().BankTwnNm = (string)value; break;

							#endregion

							#region BankAdrLine1

							case "BankAdrLine1": this.str().BankAdrLine1 = (string)value; break;

							#endregion

							#region BankAdrLine2

							case "BankAdrLine2": this.str().BankAdrLine2 = (string)value; break;

							#endregion

							#region BankCtry

							case "BankCtry": this.str().BankCtry = (string)value; break;

							#endregion

							#region BankAddressType

							case "BankAddressType": this.str().BankAddressType = (string)value; break;

							#endregion

							#region QRManuallyCreated

							// Integer text. Null or empty text clears the column, and other text
							// must parse as an Int32.
							case "QRManuallyCreated": this.str().QRManuallyCreated = (string)value; break;

							#endregion
						}
					}
					else
					{
						// Non-string values. Each case assigns only when the value's boxed runtime
						// type is exactly the column's type. The is test does no numeric
						// conversion, so an Int32 given for an Int16 column, or a double given for
						// Amount, does not match.
						switch (name)
						{
							case "PaymentListItemId":

								if (value == null || value is System.Guid)
									this.PaymentListItemId = (System.Guid?)value;
								OnPropertyChanged("PaymentListItemId");
								break;

							case "CategoryId":

								if (value == null || value is System.Guid)
									this.CategoryId = (System.Guid?)value;
								OnPropertyChanged("CategoryId");
								break;

							case "AccountId":

								if (value == null || value is System.Guid)
									this.AccountId = (System.Guid?)value;
								OnPropertyChanged("AccountId");
								break;

							case "Type":

								if (value == null || value is System.Int32)
									this.Type = (System.Int32?)value;
								OnPropertyChanged("Type");
								break;

							case "PaymentType":

								// Needs a boxed short. SetProperty("PaymentType", 3) passes a
								// boxed int, which fails this test and is not assigned.
								if (value == null || value is System.Int16)
									this.PaymentType = (System.Int16?)value;
								OnPropertyChanged("PaymentType");
								break;

							case "Amount":

								// Needs a boxed decimal. A double or an int does not pass this
								// test.
								if (value == null || value is System.Decimal)
									this.Amount = (System.Decimal?)value;
								OnPropertyChanged("Amount");
								break;

							case "BankBC":

								if (value == null || value is System.Int32)
									this.BankBC = (System.Int32?)value;
								OnPropertyChanged("BankBC");
								break;

							case "Abroad":

								// Needs a boxed bool. An integer such as 1 does not qualify.
								if (value == null || value is System.Boolean)
									this.Abroad = (System.Boolean?)value;
								OnPropertyChanged("Abroad");
								break;

							case "Flag":

								if (value == null || value is System.Int32)
									this.Flag = (System.Int32?)value;
								OnPropertyChanged("Flag");
								break;

							case "PaymentListId":

								if (value == null || value is System.Guid)
									this.PaymentListId = (System.Guid?)value;
								OnPropertyChanged("PaymentListId");
								break;

							case "HolderAddressType":

								// Accepts a boxed int or an AddressType. Any other non-string
								// value, such as a long or a short, resets the column to Format1.
								if (value is int)
									this.HolderAddressType = (AddressType)(int)value;
								else if (value is AddressType)
									this.HolderAddressType = (AddressType)value;
								else
									this.HolderAddressType = AddressType.Format1;
								OnPropertyChanged("HolderAddressType");
								break;

							case "BenAddressType":

								// Follows the holder case: an int or AddressType is assigned, and
								// any other non-string value resets the column to Format1.
								if (value is int)
									this.BenAddressType = (AddressType)(int)value;
								else if (value is AddressType)
									this.BenAddressType = (AddressType)value;
								else
									this.BenAddressType = AddressType.Format1;
								OnPropertyChanged("BenAddressType");
								break;

							case "BankAddressType":

								if (value is int)
									this.BankAddressType = (AddressType)(int)value;
								else if (value is AddressType)
									this.BankAddressType = (AddressType)value;
								else
									this.BankAddressType = AddressType.Format1;
								OnPropertyChanged("BankAddressType");
								break;

							case "QRManuallyCreated":

								// Takes a boxed int, matching the Int32? type of its property.
								if (value == null || value is int)
									this.QRManuallyCreated = (System.Int32?)value;
								OnPropertyChanged("QRManuallyCreated");
								break;

							// Names the metadata knows but that have no case here, including every
							// text column, leave the entity unchanged when given a non-string
							// value.
							default:
								break;
						}
					}
			}
			else if (this.ContainsColumn(name))
			{
				// Reached for names missing from the metadata column list but present among the
				// entity's columns. The value is stored as given, with no conversion by this
				// class.
				this.SetColumn(name, value);
			}
			else
			{
				// Any other name stops the call, with the name included in the exception message.
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}


		/// <summary>
		/// Provides access to the strongly typed property accessors
		/// </summary>
		/// <returns>Returns the strongly typed property accessors class</returns>
		public esStrings str()
		{
			// Creates the text view lazily, once per entity. Later calls return the same object,
			// which reads and writes this entity's current values rather than a snapshot. After
			// binary deserialization the field is null again and is rebuilt here.
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}

			return esstrings;
		}


		/// <summary>
		/// Query held by the Query property or passed in through Load. It is excluded from data
		/// contract serialization.
		/// </summary>
		[IgnoreDataMember]
		private VWPaymentListItemQuery query;

		/// <summary>
		/// Column metadata. SetProperty uses it to check names through Columns.FindByPropertyName.
		/// </summary>
		protected override IMetadata Meta
		{
			get
			{
				return VWPaymentListItemMetadata.Meta();
			}
		}
	

	/// <summary>
	/// Provides access to the query class for this entity
	/// </summary>
	public VWPaymentListItemQuery Query
	{
		get
		{
			// A query is built and initialized only on first access. After that, the same instance
			// is returned, including one supplied through Load.
			if (this.query == null)
			{
				this.query = new VWPaymentListItemQuery();
				this.InitQuery(query);
			}

			return this.query;
		}
	}
	

	public bool Load(VWPaymentListItemQuery query)
	{
		this.query = query;
		// InitQuery must run before the load, so the callback and connection are in place when the
		// query executes. The final line then loads through the Query property, which returns this
		// same instance because the field is already set.
		this.InitQuery(this.query);
		return this.Query.Load();
	}

	protected void InitQuery(VWPaymentListItemQuery query)
	{
		// Sets OnQueryLoaded as the query's load callback, so the query reports back to this
		// entity when it loads.
		query.OnLoadDelegate = this.OnQueryLoaded;
				// The entity's connection is copied only when the query has none. A query passed
				// to Load with its own connection keeps it.
				if (!query.es2.HasConnection)
				{
					query.es2.Connection = ((IEntity)this).Connection;
				}
	}
			

		#region String Property Nested Class

		/// <summary>
		/// Used to manipulate Strongly typed string property accessors
		/// </summary>
		public sealed class esStrings
		{
			/// <summary>
			/// The entity that every property reads and writes. esStrings holds no values of its
			/// own.
			/// </summary>
			private esVWPaymentListItem entity;

			/// <summary>
			/// Normally created through the entity's str(), so each entity has one shared instance.
			/// </summary>
			public esStrings(esVWPaymentListItem entity)
			{
				this.entity = entity;
			}

				/// <summary>
				/// Reading uses Convert.ToString on the boxed Guid?, which gives an empty string
				/// for null and the 36-character hyphenated form otherwise. Writing clears the id
				/// on null or empty text. Any other text must parse as a Guid, or FormatException
				/// is thrown.
				/// </summary>
				public System.String PaymentListItemId
				{
					get
					{
						System.Guid? data = entity.PaymentListItemId;
						return Convert.ToString(data);
					}

					set { entity.PaymentListItemId = string.IsNullOrEmpty(value) ? (System.Guid?)null : new System.Guid(value); }
				}
					
				public System.String CategoryId
				{
					get
					{
						System.Guid? data = entity.CategoryId;
						// Null is mapped to an empty string explicitly. This matches what
						// Convert.ToString alone returns in the PaymentListItemId getter.
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						// A null or empty text clears the column. Any other text must parse as a
						// Guid or the set throws.
						if (string.IsNullOrEmpty(value))
							entity.CategoryId = null;
						else
							entity.CategoryId = new System.Guid(value);
					}
				}
					
				public System.String AccountId
				{
					get
					{
						System.Guid? data = entity.AccountId;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (string.IsNullOrEmpty(value))
							entity.AccountId = null;
						else
							entity.AccountId = new System.Guid(value);
					}
				}
					
				/// <summary>
				/// Text columns keep null as null on write but read it back as an empty string. A
				/// round trip through esStrings therefore cannot tell null from empty: writing ""
				/// stores "", and reading a null column also returns "".
				/// </summary>
				public System.String Number
				{
					get
					{
						System.String data = entity.Number;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						// Convert.ToString on a string returns it unchanged, so this branch stores
						// the text as given.
						if (value == null)
							entity.Number = null;
						else
							entity.Number = Convert.ToString(value);
					}
				}
					
				public System.String Bc
				{
					get
					{
						System.String data = entity.Bc;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (value == null)
							entity.Bc = null;
						else
							entity.Bc = Convert.ToString(value);
					}
				}
					
				/// <summary>
				/// Examples: "42" stores 42, and "" or null clears the column. "4.2" throws
				/// FormatException, and "99999999999" throws OverflowException from
				/// Convert.ToInt32.
				/// </summary>
				public System.String Type
				{
					get
					{
						System.Int32? data = entity.Type;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (string.IsNullOrEmpty(value))
							entity.Type = null;
						else
							entity.Type = Convert.ToInt32(value);
					}
				}
					
				public System.String Description
				{
					get
					{
						System.String data = entity.Description;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (value == null)
							entity.Description = null;
						else
							entity.Description = Convert.ToString(value);
					}
				}
					
				public System.String HolderAddr1
				{
					get
					{
						System.String data = entity.HolderAddr1;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (value == null)
							entity.HolderAddr1 = null;
						else
							entity.HolderAddr1 = Convert.ToString(value);
					}
				}
					
				public System.String HolderAddr2
				{
					get
					{
						System.String data = entity.HolderAddr2;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (value == null)
							entity.HolderAddr2 = null;
						else
							entity.HolderAddr2 = Convert.ToString(value);
					}
				}
					
				public System.String HolderAddr3
				{
					get
					{
						System.String data = entity.HolderAddr3;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (value == null)
							entity.HolderAddr3 = null;
						else
							entity.HolderAddr3 = Convert.ToString(value);
					}
				}
					
				public System.String HolderAddr4
				{
					get
					{
						System.String data = entity.HolderAddr4;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (value == null)
							entity.HolderAddr4 = null;
						else
							entity.HolderAddr4 = Convert.ToString(value);
					}
				}
					
				/// <summary>
				/// Reads the short as text, empty when null. The setter has no empty check.
				/// Convert.ToInt16 turns null into 0, throws FormatException on empty text, and
				/// throws OverflowException outside -32768 to 32767, so "40000" throws.
				/// </summary>
				public System.String PaymentType
				{
					get
					{
						System.Int16? data = entity.PaymentType;
						return Convert.ToString(data);
					}

					set { entity.PaymentType = Convert.ToInt16(value); }
				}
					
				/// <summary>
				/// Reading formats the decimal with the current culture and returns an empty string
				/// for null. Writing also clears the column on empty text. Other text is parsed
				/// under the current culture, so the same text can yield different amounts under
				/// different cultures.
				/// </summary>
				public System.String Amount
				{
					get
					{
						System.Decimal? data = entity.Amount;
						return Convert.ToString(data);
					}

					// Null text clears the amount.
					set { entity.Amount = string.IsNullOrEmpty(value) ? (System.Decimal?)null : Convert.ToDecimal(value); }
				}
					
				public System.String BenAccount
				{
					get
					{
						System.String data = entity.BenAccount;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (value == null)
							entity.BenAccount = null;
						else
							entity.BenAccount = Convert.ToString(value);
					}
				}
					
				public System.String BenAddr1
				{
					get
					{
						System.String data = entity.BenAddr1;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (value == null)
							entity.BenAddr1 = null;
						else
							entity.BenAddr1 = Convert.ToString(value);
					}
				}
					
				public System.String BenAddr2
				{
					get
					{
						System.String data = entity.BenAddr2;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (value == null)
							entity.BenAddr2 = null;
						else
							entity.BenAddr2 = Convert.ToString(value);
					}
				}
					
				public System.String BenAddr3
				{
					get
					{
						System.String data = entity.BenAddr3;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (value == null)
							entity.BenAddr3 = null;
						else
							entity.BenAddr3 = Convert.ToString(value);
					}
				}
					
				public System.String BenAddr4
				{
					get
					{
						System.String data = entity.BenAddr4;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (value == null)
							entity.BenAddr4 = null;
						else
							entity.BenAddr4 = Convert.ToString(value);
					}
				}
					
				public System.String BankAccount
				{
					get
					{
						System.String data = entity.BankAccount;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (value == null)
							entity.BankAccount = null;
						else
							entity.BankAccount = Convert.ToString(value);
					}
				}
					
				public System.String BankBIC
				{
					get
					{
						System.String data = entity.BankBIC;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (value == null)
							entity.BankBIC = null;
						else
							entity.BankBIC = Convert.ToString(value);
					}
				}
					
				/// <summary>
				/// Integer text with the same rules as Type. Empty or null clears the column, and
				/// other text goes through Convert.ToInt32.
				/// </summary>
				public System.String BankBC
				{
					get
					{
						System.Int32? data = entity.BankBC;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (string.IsNullOrEmpty(value))
							entity.BankBC = null;
						else
							entity.BankBC = Convert.ToInt32(value);
					}
				}
					
				public System.String BankAddr1
				{
					get
					{
						System.String data = entity.BankAddr1;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (value == null)
							entity.BankAddr1 = null;
						else
							entity.BankAddr1 = Convert.ToString(value);
					}
				}
					
				public System.String BankAddr2
				{
					get
					{
						System.String data = entity.BankAddr2;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (value == null)
							entity.BankAddr2 = null;
						else
							entity.BankAddr2 = Convert.ToString(value);
					}
				}
					
				public System.String BankAddr3
				{
					get
					{
						System.String data = entity.BankAddr3;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (value == null)
							entity.BankAddr3 = null;
						else
							entity.BankAddr3 = Convert.ToString(value);
					}
				}
					
				public System.String BankAddr4
				{
					get
					{
						System.String data = entity.BankAddr4;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (value == null)
							entity.BankAddr4 = null;
						else
							entity.BankAddr4 = Convert.ToString(value);
					}
				}
					
				public System.String BankInstruction
				{
					get
					{
						System.String data = entity.BankInstruction;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (value == null)
							entity.BankInstruction = null;
						else
							entity.BankInstruction = Convert.ToString(value);
					}
				}
					
				public System.String Bookingtext
				{
					get
					{
						System.String data = entity.Bookingtext;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (value == null)
							entity.Bookingtext = null;
						else
							entity.Bookingtext = Convert.ToString(value);
					}
				}
					
				public System.String ComReference
				{
					get
					{
						System.String data = entity.ComReference;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (value == null)
							entity.ComReference = null;
						else
							entity.ComReference = Convert.ToString(value);
					}
				}
					
				public System.String Message
				{
					get
					{
						System.String data = entity.Message;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (value == null)
							entity.Message = null;
						else
							entity.Message = Convert.ToString(value);
					}
				}
					
				/// <summary>
				/// Reads "True", "False", or an empty string for null. The setter uses
				/// Convert.ToBoolean, so null text gives false rather than clearing the column. Any
				/// text other than true or false, in any letter case, throws FormatException.
				/// </summary>
				public System.String Abroad
				{
					get
					{
						System.Boolean? data = entity.Abroad;
						return Convert.ToString(data);
					}

					set { entity.Abroad = Convert.ToBoolean(value); }
				}
					
				/// <summary>
				/// Neither direction maps null here. Convert.ToString(string) returns its argument,
				/// so a null currency reads back as null rather than an empty string, and a null
				/// write stays null.
				/// </summary>
				public System.String Currency
				{
					get
					{
						System.String data = entity.Currency;
						return Convert.ToString(data);
					}

					set { entity.Currency = Convert.ToString(value); }
				}
					
				public System.String Country
				{
					get
					{
						System.String data = entity.Country;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (value == null)
							entity.Country = null;
						else
							entity.Country = Convert.ToString(value);
					}
				}
					
				public System.String Flag
				{
					get
					{
						System.Int32? data = entity.Flag;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (string.IsNullOrEmpty(value))
							entity.Flag = null;
						else
							entity.Flag = Convert.ToInt32(value);
					}
				}

				/// <summary>
				/// Integer text with the Type rules. Empty or null clears the column, and
				/// non-numeric text throws FormatException.
				/// </summary>
				public System.String QRManuallyCreated
				{
					get
					{
						System.Int32? data = entity.QRManuallyCreated;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (string.IsNullOrEmpty(value))
							entity.QRManuallyCreated = null;
						else
							entity.QRManuallyCreated = Convert.ToInt32(value);
					}
				}

				public System.String CategoryName
				{
					get
					{
						System.String data = entity.CategoryName;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (value == null)
							entity.CategoryName = null;
						else
							entity.CategoryName = Convert.ToString(value);
					}
				}
					
				public System.String CMFibuSoll
				{
					get
					{
						System.String data = entity.CMFibuSoll;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (value == null)
							entity.CMFibuSoll = null;
						else
							entity.CMFibuSoll = Convert.ToString(value);
					}
				}
					
				public System.String CMFibuHaben
				{
					get
					{
						System.String data = entity.CMFibuHaben;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (value == null)
							entity.CMFibuHaben = null;
						else
							entity.CMFibuHaben = Convert.ToString(value);
					}
				}
					
				/// <summary>
				/// Same conversions as PaymentListItemId. A null id reads as an empty string, and
				/// null or empty text clears it on write.
				/// </summary>
				public System.String PaymentListId
				{
					get
					{
						System.Guid? data = entity.PaymentListId;
						return Convert.ToString(data);
					}

					set { entity.PaymentListId = string.IsNullOrEmpty(value) ? (System.Guid?)null : new System.Guid(value); }
				}
					
				public System.String HolderName
				{
					get
					{
						System.String data = entity.HolderName;
						return data == null ? string.Empty : Convert.ToString(data);
					}

					set
					{
						if (value == null)
							entity.HolderName = null;
						else
							entity.HolderName = Convert.ToString(value);
					}
				}

			/// <summary>
			/// Plain text column. Null reads as an empty string, and written text is stored
			/// unchanged.
			/// </summary>
			public System.String QRCode
			{
				get
				{
					System.String data = entity.QRCode;
					return data == null ? string.Empty : Convert.ToString(data);
				}

				set
				{
					if (value == null)
						entity.QRCode = null;
					else
						entity.QRCode = Convert.ToString(value);
				}
			}

			public System.String HolderStrtNm
			{
				get
				{
					System.String data = entity.HolderStrtNm;
					return data == null ? string.Empty : Convert.ToString(data);
				}

				set
				{
					if (value == null)
						entity.HolderStrtNm = null;
					else
						entity.HolderStrtNm = Convert.ToString(value);
				}
			}

			public System.String HolderBldgNb
			{
				get
				{
					System.String data = entity.HolderBldgNb;
					return data == null ? string.Empty : Convert.ToString(data);
				}

				set
				{
					if (value == null)
						entity.HolderBldgNb = null;
					else
						entity.HolderBldgNb = Convert.ToString(value);
				}
			}

			public System.String HolderPstCd
			{
				get
				{
					System.String data = entity.HolderPstCd;
					return data == null ? string.Empty : Convert.ToString(data);
				}

				set
				{
					if (value == null)
						entity.HolderPstCd = null;
					else
						entity.HolderPstCd = Convert.ToString(value);
				}
			}

			public System.String HolderTwnNm
			{
				get
				{
					System.String data = entity.HolderTwnNm;
					return data == null ? string.Empty : Convert.ToString(data);
				}

				set
				{
					if (value == null)
						entity.HolderTwnNm = null;
					else
						entity.HolderTwnNm = Convert.ToString(value);
				}
			}

			public System.String HolderAdrLine1
			{
				get
				{
					System.String data = entity.HolderAdrLine1;
					return data == null ? string.Empty : Convert.ToString(data);
				}

				set
				{
					if (value == null)
						entity.HolderAdrLine1 = null;
					else
						entity.HolderAdrLine1 = Convert.ToString(value);
				}
			}

			public System.String HolderAdrLine2
			{
				get
				{
					System.String data = entity.HolderAdrLine2;
					return data == null ? string.Empty : Convert.ToString(data);
				}

				set
				{
					if (value == null)
						entity.HolderAdrLine2 = null;
					else
						entity.HolderAdrLine2 = Convert.ToString(value);
				}
			}

			public System.String HolderCtry
			{
				get
				{
					System.String data = entity.HolderCtry;
					return data == null ? string.Empty : Convert.ToString(data);
				}

				set
				{
					if (value == null)
						entity.HolderCtry = null;
					else
						entity.HolderCtry = Convert.ToString(value);
				}
			}

			/// <summary>
			/// Reads the enum as its integer text, so a null column shows the underlying number of
			/// Nonexisting rather than an empty string. The setter casts any integer to AddressType
			/// without a range check. Null text gives 0, and empty text throws FormatException.
			/// </summary>
			public System.String HolderAddressType
			{
				get
				{
					return Convert.ToString((int)entity.HolderAddressType);
				}

				set { entity.HolderAddressType = (AddressType)Convert.ToInt32(value); }
			}

			/// <summary>
			/// Same integer-text conversion as HolderAddressType, applied to the beneficiary's
			/// address-type column.
			/// </summary>
			public System.String BenAddressType
			{
				get
				{
					return Convert.ToString((int)entity.BenAddressType);
				}

				set { entity.BenAddressType = (AddressType)Convert.ToInt32(value); }
			}

			/// <summary>
			/// Same integer-text conversion as HolderAddressType, applied to the bank's
			/// address-type column.
			/// </summary>
			public System.String BankAddressType
			{
				get
				{
					return Convert.ToString((int)entity.BankAddressType);
				}

				set { entity.BankAddressType = (AddressType)Convert.ToInt32(value); }
			}

			public System.String BenName
			{
				get
				{
					System.String data = entity.BenName;
					return data == null ? string.Empty : Convert.ToString(data);
				}

				set
				{
					if (value == null)
						entity.BenName = null;
					else
						entity.BenName = Convert.ToString(value);
				}
			}

			public System.String BenStrtNm
			{
				get
				{
					System.String data = entity.BenStrtNm;
					return data == null ? string.Empty : Convert.ToString(data);
				}

				set
				{
					if (value == null)
						entity.BenStrtNm = null;
					else
						entity.BenStrtNm = Convert.ToString(value);
				}
			}

			public System.String BenBldgNb
			{
				get
				{
					System.String data = entity.BenBldgNb;
					return data == null ? string.Empty : Convert.ToString(data);
				}

				set
				{
					if (value == null)
						entity.BenBldgNb = null;
					else
						entity.BenBldgNb = Convert.ToString(value);
				}
			}

			public System.String BenPstCd
			{
				get
				{
					System.String data = entity.BenPstCd;
					return data == null ? string.Empty : Convert.ToString(data);
				}

				set
				{
					if (value == null)
						entity.BenPstCd = null;
					else
						entity.BenPstCd = Convert.ToString(value);
				}
			}

			public System.String BenTwnNm
			{
				get
				{
					System.String data = entity.BenTwnNm;
					return data == null ? string.Empty : Convert.ToString(data);
				}

				set
				{
					if (value == null)
						entity.BenTwnNm = null;
					else
						entity.BenTwnNm = Convert.ToString(value);
				}
			}

			public System.String BenAdrLine1
			{
				get
				{
					System.String data = entity.BenAdrLine1;
					return data == null ? string.Empty : Convert.ToString(data);
				}

				set
				{
					if (value == null)
						entity.BenAdrLine1 = null;
					else
						entity.BenAdrLine1 = Convert.ToString(value);
				}
			}

			public System.String BenAdrLine2
			{
				get
				{
					System.String data = entity.BenAdrLine2;
					return data == null ? string.Empty : Convert.ToString(data);
				}

				set
				{
					if (value == null)
						entity.BenAdrLine2 = null;
					else
						entity.BenAdrLine2 = Convert.ToString(value);
				}
			}

			public System.String BenCtry
			{
				get
				{
					System.String data = entity.BenCtry;
					return data == null ? string.Empty : Convert.ToString(data);
				}

				set
				{
					if (value == null)
						entity.BenCtry = null;
					else
						entity.BenCtry = Convert.ToString(value);
				}
			}

			public System.String BankName
			{
				get
				{
					System.String data = entity.BankName;
					return data == null ? string.Empty : Convert.ToString(data);
				}

				set
				{
					if (value == null)
						entity.BankName = null;
					else
						entity.BankName = Convert.ToString(value);
				}
			}

			public System.String BankStrtNm
			{
				get
				{
					System.String data = entity.BankStrtNm;
					return data == null ? string.Empty : Convert.ToString(data);
				}

				set
				{
					if (value == null)
						entity.BankStrtNm = null;
					else
						entity.BankStrtNm = Convert.ToString(value);
				}
			}

			public System.String BankBldgNb
			{
				get
				{
					System.String data = entity.BankBldgNb;
					return data == null ? string.Empty : Convert.ToString(data);
				}

				set
				{
					if (value == null)
						entity.BankBldgNb = null;
					else
						entity.BankBldgNb = Convert.ToString(value);
				}
			}

			public System.String BankPstCd
			{
				get
				{
					System.String data = entity.BankPstCd;
					return data == null ? string.Empty : Convert.ToString(data);
				}

				set
				{
					if (value == null)
						entity.BankPstCd = null;
					else
						entity.BankPstCd = Convert.ToString(value);
				}
			}

			public System.String BankTwnNm
			{
				get
				{
					System.String data = entity.BankTwnNm;
					return data == null ? string.Empty : Convert.ToString(data);
				}

				set
				{
					if (value == null)
						entity.BankTwnNm = null;
					else
						entity.BankTwnNm = Convert.ToString(value);
				}
			}

			public System.String BankAdrLine1
			{
				get
				{
					System.String data = entity.BankAdrLine1;
					return data == null ? string.Empty : Convert.ToString(data);
				}

				set
				{
					if (value == null)
						entity.BankAdrLine1 = null;
					else
						entity.BankAdrLine1 = Convert.ToString(value);
				}
			}

			public System.String BankAdrLine2
			{
				get
				{
					System.String data = entity.BankAdrLine2;
					return data == null ? string.Empty : Convert.ToString(data);
				}

				set
				{
					if (value == null)
						entity.BankAdrLine2 = null;
					else
						entity.BankAdrLine2 = Convert.ToString(value);
				}
			}

			/// <summary>
			/// Last of the bank's structured fields. Like the other text wrappers, it reads null as
			/// an empty string and writes text unchanged.
			/// </summary>
			public System.String BankCtry
			{
				get
				{
					System.String data = entity.BankCtry;
					return data == null ? string.Empty : Convert.ToString(data);
				}

				set
				{
					if (value == null)
						entity.BankCtry = null;
					else
						entity.BankCtry = Convert.ToString(value);
				}
			}


		}
		

		#endregion
		
	}
}
