/*
 * Maps one row of the archive view onto a typed entity. Each property reads and writes a named
 * column through the esEntity base getters and setters, keyed by VWArchivMetadata.ColumnNames, and
 * raises a change notification under the matching PropertyNames entry only when the base setter
 * returns true. SetProperty and SetProperties route values in by property name: strings and null
 * go through the nested esStrings view, which parses text into each column's type, and typed
 * values go straight to the properties. The three address-type properties keep an enum in an Int32
 * column and start as Unstructured. Query and Load bind a VWArchivQuery to this entity, so that a
 * load fills it through the base OnQueryLoaded callback.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// The class is abstract, so only a subclass can be created. The fixed data-contract name keeps
	/// the serialized type name independent of the CLR class name. Every public column property
	/// carries DataMember with EmitDefaultValue = false, so a null column is left out of the
	/// serialized payload instead of being written as an explicit null.
	/// </summary>
	[Serializable]
	[DataContract(Name = "esVWArchiv")]
	public abstract class esVWArchiv : esEntity, ZalroRix.Shared.Core.StructuredAddress.IPaymentAndHolderAddresses, ZalroRix.Shared.Core.StructuredAddress.IPaymentAddresses, ZalroRix.Shared.Core.StructuredAddress.IBeneficiaryAddress, ZalroRix.Shared.Core.StructuredAddress.IBankAddress, ZalroRix.Shared.Core.StructuredAddress.IAccountHolderAddress
	{
		/// <summary>
		/// Writes Unstructured into all three address-type columns through their public setters. A
		/// new entity therefore reports Unstructured rather than the None that the getters return
		/// for an empty column. Because the writes use the setters, a change notification can fire
		/// during construction whenever the base setter returns true.
		/// </summary>
		public esVWArchiv()
		{
			this.BenAddressType = ZalroRix.Shared.Core.StructuredAddress.AddressType.Unstructured;
			this.BankAddressType = ZalroRix.Shared.Core.StructuredAddress.AddressType.Unstructured;
			this.HolderAddressType = ZalroRix.Shared.Core.StructuredAddress.AddressType.Unstructured;
		}

		/// <summary>
		/// Returns the column as a nullable Guid, which is null when the column holds no value. The
		/// setter raises OnPropertyChanged only when SetSystemGuid returns true, so a write that
		/// the base class treats as no change raises no notification.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Guid? PaymentId
		{
			get
			{
				return base.GetSystemGuid(VWArchivMetadata.ColumnNames.PaymentId);
			}
			set
			{
				if(base.SetSystemGuid(VWArchivMetadata.ColumnNames.PaymentId, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.PaymentId);
			}
		}
		
		/// <summary>
		/// Same nullable-Guid pattern as PaymentId. The esStrings view accepts any text the Guid
		/// constructor can parse, and null or empty text clears the column.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Guid? CategoryId
		{
			get
			{
				return base.GetSystemGuid(VWArchivMetadata.ColumnNames.CategoryId);
			}
			set
			{
				if(base.SetSystemGuid(VWArchivMetadata.ColumnNames.CategoryId, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.CategoryId);
			}
		}
		
		/// <summary>
		/// Another nullable-Guid column. Reads and writes go only through the base accessor under
		/// its ColumnNames key, so renaming the column means changing the metadata entry, not this
		/// property.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Guid? AccountId
		{
			get
			{
				return base.GetSystemGuid(VWArchivMetadata.ColumnNames.AccountId);
			}
			set
			{
				if(base.SetSystemGuid(VWArchivMetadata.ColumnNames.AccountId, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.AccountId);
			}
		}
		
		/// <summary>
		/// A plain string column. The base getter can return null, and the esStrings view turns
		/// that null into String.Empty for text callers.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Number
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.Number);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.Number, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.Number);
			}
		}
		
		/// <summary>
		/// A string column handled like Number. Its text view passes strings through unchanged, so
		/// an empty string is stored as empty rather than cleared.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Bc
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.Bc);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.Bc, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.Bc);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Description
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.Description);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.Description, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.Description);
			}
		}
		
		/// <summary>
		/// The first of four numbered holder text lines. Each is stored as its own independent
		/// string column and none of them is validated here.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String HolderAddr1
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.HolderAddr1);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.HolderAddr1, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.HolderAddr1);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String HolderAddr2
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.HolderAddr2);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.HolderAddr2, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.HolderAddr2);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String HolderAddr3
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.HolderAddr3);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.HolderAddr3, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.HolderAddr3);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String HolderAddr4
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.HolderAddr4);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.HolderAddr4, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.HolderAddr4);
			}
		}
		
		/// <summary>
		/// Held as a nullable Int16. SetProperty accepts only a boxed Int16 for it, and the
		/// esStrings setter parses text with Convert.ToInt16.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Int16? PaymentType
		{
			get
			{
				return base.GetSystemInt16(VWArchivMetadata.ColumnNames.PaymentType);
			}
			set
			{
				if(base.SetSystemInt16(VWArchivMetadata.ColumnNames.PaymentType, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.PaymentType);
			}
		}
		
		/// <summary>
		/// A nullable DateTime column. Its esStrings setter differs from those of Archived and
		/// InDate in how it treats a null string.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.DateTime? DueDate
		{
			get
			{
				return base.GetSystemDateTime(VWArchivMetadata.ColumnNames.DueDate);
			}
			set
			{
				if(base.SetSystemDateTime(VWArchivMetadata.ColumnNames.DueDate, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.DueDate);
			}
		}
		
		/// <summary>
		/// A nullable DateTime. Through esStrings, only a null string clears it; every other string
		/// is parsed as a date.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.DateTime? Archived
		{
			get
			{
				return base.GetSystemDateTime(VWArchivMetadata.ColumnNames.Archived);
			}
			set
			{
				if(base.SetSystemDateTime(VWArchivMetadata.ColumnNames.Archived, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.Archived);
			}
		}
		
		/// <summary>
		/// A nullable Decimal column. SetProperty assigns it only from a boxed Decimal, so a boxed
		/// Double or Int32 carrying the same number is ignored.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Decimal? Amount
		{
			get
			{
				return base.GetSystemDecimal(VWArchivMetadata.ColumnNames.Amount);
			}
			set
			{
				if(base.SetSystemDecimal(VWArchivMetadata.ColumnNames.Amount, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.Amount);
			}
		}
		
		/// <summary>
		/// The first of the beneficiary fields. It is a plain string column with no format check on
		/// the account text.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenAccount
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.BenAccount);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.BenAccount, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BenAccount);
			}
		}
		
		/// <summary>
		/// The first of four numbered beneficiary text lines, each an independent string column.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenAddr1
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.BenAddr1);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.BenAddr1, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BenAddr1);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenAddr2
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.BenAddr2);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.BenAddr2, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BenAddr2);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenAddr3
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.BenAddr3);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.BenAddr3, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BenAddr3);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenAddr4
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.BenAddr4);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.BenAddr4, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BenAddr4);
			}
		}
		
		/// <summary>
		/// A string column. It sits beside BankBIC (string) and BankBC (Int32), so the three bank
		/// identifiers are stored with different types.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankAccount
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.BankAccount);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.BankAccount, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BankAccount);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankBIC
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.BankBIC);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.BankBIC, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BankBIC);
			}
		}
		
		/// <summary>
		/// Unlike the string-typed bank fields around it, this column is a nullable Int32. Its text
		/// view treats both null and empty text as clearing the column.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? BankBC
		{
			get
			{
				return base.GetSystemInt32(VWArchivMetadata.ColumnNames.BankBC);
			}
			set
			{
				if(base.SetSystemInt32(VWArchivMetadata.ColumnNames.BankBC, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BankBC);
			}
		}
		
		/// <summary>
		/// The first of four numbered bank text lines, each an independent string column.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankAddr1
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.BankAddr1);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.BankAddr1, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BankAddr1);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankAddr2
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.BankAddr2);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.BankAddr2, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BankAddr2);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankAddr3
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.BankAddr3);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.BankAddr3, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BankAddr3);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankAddr4
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.BankAddr4);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.BankAddr4, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BankAddr4);
			}
		}
		
		/// <summary>
		/// A free-text string column, passed through unchanged in both directions by the text view.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankInstruction
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.BankInstruction);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.BankInstruction, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BankInstruction);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Bookingtext
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.Bookingtext);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.Bookingtext, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.Bookingtext);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String ComReference
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.ComReference);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.ComReference, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.ComReference);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Message
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.Message);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.Message, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.Message);
			}
		}
		
		/// <summary>
		/// A nullable Boolean. SetProperty only takes a boxed Boolean for it, and the text view
		/// parses "true" or "false" in any letter case.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Boolean? Abroad
		{
			get
			{
				return base.GetSystemBoolean(VWArchivMetadata.ColumnNames.Abroad);
			}
			set
			{
				if(base.SetSystemBoolean(VWArchivMetadata.ColumnNames.Abroad, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.Abroad);
			}
		}
		
		/// <summary>
		/// A string column. Its esStrings getter, unlike most others, returns the raw value, so
		/// null passes through as null.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Currency
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.Currency);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.Currency, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.Currency);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Country
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.Country);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.Country, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.Country);
			}
		}
		
		/// <summary>
		/// A nullable Int32. Its text view clears the column on null or empty text and otherwise
		/// parses the text as an integer.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? Flag
		{
			get
			{
				return base.GetSystemInt32(VWArchivMetadata.ColumnNames.Flag);
			}
			set
			{
				if(base.SetSystemInt32(VWArchivMetadata.ColumnNames.Flag, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.Flag);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String CategoryName
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.CategoryName);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.CategoryName, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.CategoryName);
			}
		}
		
		/// <summary>
		/// A string column. The companion CMPeriodeId and CMBookingId columns are nullable Int32
		/// values.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String CMFibuName
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.CMFibuName);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.CMFibuName, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.CMFibuName);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? CMPeriodeId
		{
			get
			{
				return base.GetSystemInt32(VWArchivMetadata.ColumnNames.CMPeriodeId);
			}
			set
			{
				if(base.SetSystemInt32(VWArchivMetadata.ColumnNames.CMPeriodeId, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.CMPeriodeId);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? CMBookingId
		{
			get
			{
				return base.GetSystemInt32(VWArchivMetadata.ColumnNames.CMBookingId);
			}
			set
			{
				if(base.SetSystemInt32(VWArchivMetadata.ColumnNames.CMBookingId, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.CMBookingId);
			}
		}
		
		/// <summary>
		/// Two nullable Int32 columns, VisumUser1 and VisumUser2, with identical handling. Null or
		/// empty text clears each one independently.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? VisumUser1
		{
			get
			{
				return base.GetSystemInt32(VWArchivMetadata.ColumnNames.VisumUser1);
			}
			set
			{
				if(base.SetSystemInt32(VWArchivMetadata.ColumnNames.VisumUser1, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.VisumUser1);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? VisumUser2
		{
			get
			{
				return base.GetSystemInt32(VWArchivMetadata.ColumnNames.VisumUser2);
			}
			set
			{
				if(base.SetSystemInt32(VWArchivMetadata.ColumnNames.VisumUser2, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.VisumUser2);
			}
		}
		
		/// <summary>
		/// A second nullable Guid besides PaymentId, with the same clearing rule for empty text in
		/// the esStrings setter.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Guid? EbppPaymentId
		{
			get
			{
				return base.GetSystemGuid(VWArchivMetadata.ColumnNames.EbppPaymentId);
			}
			set
			{
				if(base.SetSystemGuid(VWArchivMetadata.ColumnNames.EbppPaymentId, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.EbppPaymentId);
			}
		}
		
		/// <summary>
		/// A nullable Int16 like PaymentType. Here, though, the text view clears the column on null
		/// or empty text instead of converting it.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Int16? DocType
		{
			get
			{
				return base.GetSystemInt16(VWArchivMetadata.ColumnNames.DocType);
			}
			set
			{
				if(base.SetSystemInt16(VWArchivMetadata.ColumnNames.DocType, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.DocType);
			}
		}
		
		/// <summary>
		/// A nullable DateTime. Only a null string clears it through esStrings.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.DateTime? InDate
		{
			get
			{
				return base.GetSystemDateTime(VWArchivMetadata.ColumnNames.InDate);
			}
			set
			{
				if(base.SetSystemDateTime(VWArchivMetadata.ColumnNames.InDate, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.InDate);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String DetailLink1
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.DetailLink1);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.DetailLink1, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.DetailLink1);
			}
		}
		
		/// <summary>
		/// A nullable Boolean, paired with XmlAvailable. Through esStrings, only a null string
		/// clears either column.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Boolean? PdfAvailable
		{
			get
			{
				return base.GetSystemBoolean(VWArchivMetadata.ColumnNames.PdfAvailable);
			}
			set
			{
				if(base.SetSystemBoolean(VWArchivMetadata.ColumnNames.PdfAvailable, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.PdfAvailable);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Boolean? XmlAvailable
		{
			get
			{
				return base.GetSystemBoolean(VWArchivMetadata.ColumnNames.XmlAvailable);
			}
			set
			{
				if(base.SetSystemBoolean(VWArchivMetadata.ColumnNames.XmlAvailable, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.XmlAvailable);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String ListName
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.ListName);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.ListName, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.ListName);
			}
		}
		
		/// <summary>
		/// DtaAbsId and DtaAufId are string columns, not numbers, so any text, including leading
		/// zeros, is kept exactly as given.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String DtaAbsId
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.DtaAbsId);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.DtaAbsId, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.DtaAbsId);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String DtaAufId
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.DtaAufId);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.DtaAufId, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.DtaAufId);
			}
		}
		
		/// <summary>
		/// A nullable Int32 handled like Flag in both SetProperty and esStrings.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? SELLAZAStatusFlag
		{
			get
			{
				return base.GetSystemInt32(VWArchivMetadata.ColumnNames.SELLAZAStatusFlag);
			}
			set
			{
				if(base.SetSystemInt32(VWArchivMetadata.ColumnNames.SELLAZAStatusFlag, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.SELLAZAStatusFlag);
			}
		}
		
		/// <summary>
		/// A nullable Int32. Its text setter has no null or empty check, unlike the other Int32
		/// columns here.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? MandatorId
		{
			get
			{
				return base.GetSystemInt32(VWArchivMetadata.ColumnNames.MandatorId);
			}
			set
			{
				if(base.SetSystemInt32(VWArchivMetadata.ColumnNames.MandatorId, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.MandatorId);
			}
		}
		
		/// <summary>
		/// Starts the structured holder address: name, street, building number, postcode, town, two
		/// address lines and country. All of them are string columns that sit alongside the
		/// numbered HolderAddr lines, and HolderAddressType follows them.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String HolderName
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.HolderName);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.HolderName, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.HolderName);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String HolderStrtNm
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.HolderStrtNm);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.HolderStrtNm, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.HolderStrtNm);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String HolderBldgNb
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.HolderBldgNb);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.HolderBldgNb, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.HolderBldgNb);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String HolderPstCd
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.HolderPstCd);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.HolderPstCd, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.HolderPstCd);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String HolderTwnNm
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.HolderTwnNm);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.HolderTwnNm, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.HolderTwnNm);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String HolderAdrLine1
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.HolderAdrLine1);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.HolderAdrLine1, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.HolderAdrLine1);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String HolderAdrLine2
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.HolderAdrLine2);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.HolderAdrLine2, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.HolderAdrLine2);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String HolderCtry
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.HolderCtry);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.HolderCtry, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.HolderCtry);
			}
		}
		
		/// <summary>
		/// Exposed as the AddressType enum but stored as a nullable Int32 column. This lets the
		/// getter tell an empty column apart from a stored value.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual ZalroRix.Shared.Core.StructuredAddress.AddressType HolderAddressType
		{
			get
			{
				// Reads the column once to test for a value and again to take it. Both reads use
				// the same key, so they see the same stored value.
				if((this.GetSystemInt32(VWArchivMetadata.ColumnNames.HolderAddressType)).HasValue)
				{
					return((ZalroRix.Shared.Core.StructuredAddress.AddressType)this.GetSystemInt32(VWArchivMetadata.ColumnNames.HolderAddressType).Value);
				}
				else
				{
					// An empty column reads as None. That differs from the Unstructured the
					// constructor writes, so None appears only when the column was emptied or
					// filled by some path other than this setter.
					return ZalroRix.Shared.Core.StructuredAddress.AddressType.None;
				}
			}
			set
			{
				// Writes the enum's integer value, so this setter always leaves a value in the
				// column and can never clear it. Any integer cast to the enum is stored, whether
				// or not it names a defined member.
				if(base.SetSystemInt32(VWArchivMetadata.ColumnNames.HolderAddressType, (Int32)(value)))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.HolderAddressType);
			}
		}
		
		/// <summary>
		/// Same enum-over-Int32 handling as HolderAddressType, applied to the beneficiary address:
		/// empty reads as None, and a set always stores a number.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual ZalroRix.Shared.Core.StructuredAddress.AddressType BenAddressType
		{
			get
			{
				if((this.GetSystemInt32(VWArchivMetadata.ColumnNames.BenAddressType)).HasValue)
				{
					return((ZalroRix.Shared.Core.StructuredAddress.AddressType)this.GetSystemInt32(VWArchivMetadata.ColumnNames.BenAddressType).Value);
				}
				else
				{
					return ZalroRix.Shared.Core.StructuredAddress.AddressType.None;
				}
			}
			set
			{
				if(base.SetSystemInt32(VWArchivMetadata.ColumnNames.BenAddressType, (Int32)(value)))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BenAddressType);
			}
		}
		
		/// <summary>
		/// Same enum-over-Int32 handling for the bank address. The constructor seeds it with
		/// Unstructured.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual ZalroRix.Shared.Core.StructuredAddress.AddressType BankAddressType
		{
			get
			{
				if((this.GetSystemInt32(VWArchivMetadata.ColumnNames.BankAddressType)).HasValue)
				{
					return((ZalroRix.Shared.Core.StructuredAddress.AddressType)this.GetSystemInt32(VWArchivMetadata.ColumnNames.BankAddressType).Value);
				}
				else
				{
					return ZalroRix.Shared.Core.StructuredAddress.AddressType.None;
				}
			}
			set
			{
				if(base.SetSystemInt32(VWArchivMetadata.ColumnNames.BankAddressType, (Int32)(value)))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BankAddressType);
			}
		}
		
		/// <summary>
		/// Starts the structured beneficiary address. These are string columns parallel to the
		/// holder and bank groups, and none of them is checked against BenAddressType.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenName
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.BenName);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.BenName, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BenName);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenStrtNm
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.BenStrtNm);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.BenStrtNm, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BenStrtNm);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenBldgNb
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.BenBldgNb);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.BenBldgNb, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BenBldgNb);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenPstCd
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.BenPstCd);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.BenPstCd, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BenPstCd);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenTwnNm
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.BenTwnNm);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.BenTwnNm, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BenTwnNm);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenAdrLine1
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.BenAdrLine1);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.BenAdrLine1, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BenAdrLine1);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenAdrLine2
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.BenAdrLine2);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.BenAdrLine2, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BenAdrLine2);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenCtry
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.BenCtry);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.BenCtry, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BenCtry);
			}
		}
		
		/// <summary>
		/// Starts the structured bank address, which uses the same field set as the holder and
		/// beneficiary groups.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankName
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.BankName);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.BankName, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BankName);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankStrtNm
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.BankStrtNm);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.BankStrtNm, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BankStrtNm);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankBldgNb
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.BankBldgNb);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.BankBldgNb, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BankBldgNb);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankPstCd
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.BankPstCd);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.BankPstCd, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BankPstCd);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankTwnNm
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.BankTwnNm);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.BankTwnNm, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BankTwnNm);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankAdrLine1
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.BankAdrLine1);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.BankAdrLine1, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BankAdrLine1);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankAdrLine2
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.BankAdrLine2);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.BankAdrLine2, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BankAdrLine2);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankCtry
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.BankCtry);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.BankCtry, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.BankCtry);
			}
		}
		
		/// <summary>
		/// Beneficiary, Bank and Holder are single string columns alongside the detailed address
		/// fields. Nothing here keeps them consistent with those fields.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Beneficiary
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.Beneficiary);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.Beneficiary, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.Beneficiary);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Bank
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.Bank);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.Bank, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.Bank);
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Holder
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.Holder);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.Holder, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.Holder);
			}
		}
		
		/// <summary>
		/// A string column, stored and returned as opaque text.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String QRCode
		{
			get
			{
				return base.GetSystemString(VWArchivMetadata.ColumnNames.QRCode);
			}
			set
			{
				if(base.SetSystemString(VWArchivMetadata.ColumnNames.QRCode, value))
					this.OnPropertyChanged(VWArchivMetadata.PropertyNames.QRCode);
			}
		}
		
		/// <summary>
		/// Applies each dictionary entry through SetProperty in the dictionary's enumeration order.
		/// An unknown name throws partway through and leaves the earlier entries already applied.
		/// The foreach casts each key to string, so a key of another type throws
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
		/// Sets a column by property name and picks one of three routes: a mapped property name, a
		/// raw column name, or an exception. Within the mapped route, the runtime type of the value
		/// decides whether text parsing or a typed assignment is used.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			// This route applies when the metadata lists a column under this property name; the
			// name must match exactly as written in the cases below.
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null and strings are parsed by the esStrings setters. Because null always takes
				// this branch, clearing a column by name follows the text view's null rules for
				// that column, not the typed setter.
				if (value == null || value is System.String)
				{
					switch(name)
					{
						#region PropertyNames
						// Text is parsed as a Guid. Null or empty clears the column, and malformed
						// text throws FormatException.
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
						// Goes through Convert.ToInt16. With a null value the column becomes 0
						// rather than empty, because the text setter does not test for null.
						case "PaymentType": this.str().PaymentType = (string)value; break;
						// A null value becomes DateTime.MinValue through Convert.ToDateTime
						// instead of clearing the column, unlike the Archived case just below.
						case "DueDate": this.str().DueDate = (string)value; break;
						case "Archived": this.str().Archived = (string)value; break;
						// A null value becomes 0 through Convert.ToDecimal. Text is read with the
						// current culture's decimal separator.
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
						// A null value becomes false through Convert.ToBoolean. Text other than
						// "true" or "false" (any case) throws FormatException.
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
						case "SELLAZAStatusFlag": this.str().SELLAZAStatusFlag = (string)value; break;
						// Routed to a text setter that does not check for null, so a null value
						// stores 0.
						case "MandatorId": this.str().MandatorId = (string)value; break;
						case "HolderName": this.str().HolderName = (string)value; break;
						case "HolderStrtNm": this.str().HolderStrtNm = (string)value; break;
						case "HolderBldgNb": this.str().HolderBldgNb = (string)value; break;
						case "HolderPstCd": this.str().HolderPstCd = (string)value; break;
						case "HolderTwnNm": this.str().HolderTwnNm = (string)value; break;
						case "HolderAdrLine1": this.str().HolderAdrLine1 = (string)value; break;
						case "HolderAdrLine2": this.str().HolderAdrLine2 = (string)value; break;
						case "HolderCtry": this.str().HolderCtry = (string)value; break;
						// Text is parsed as Int32 and cast to the enum. For example, "2" stores 2
						// whether or not the enum defines 2, and null stores 0.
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
						#endregion
					}
				}
				else
				{
					// Reached only with a non-null, non-string value. Each case assigns the value
					// only when its boxed type matches the column type exactly, with no numeric
					// widening or conversion.
					switch(name)
					{
						case "PaymentId":
							// A value of another type, such as a boxed Int32 for this Guid column,
							// is skipped. The notification below is still raised.
							if (value == null || value is System.Guid)
								this.PaymentId = (System.Guid?)value;
							// Raised on every pass through this case, even when the assignment
							// above was skipped or the setter already raised its own notification
							// for a real change.
							OnPropertyChanged(VWArchivMetadata.PropertyNames.PaymentId);
							break;
						
						case "CategoryId":
							if (value == null || value is System.Guid)
								this.CategoryId = (System.Guid?)value;
							OnPropertyChanged(VWArchivMetadata.PropertyNames.CategoryId);
							break;
						
						case "AccountId":
							if (value == null || value is System.Guid)
								this.AccountId = (System.Guid?)value;
							OnPropertyChanged(VWArchivMetadata.PropertyNames.AccountId);
							break;
						
						// Only a boxed Int16 passes. For example, (object)5 is a boxed Int32,
						// fails the test, and leaves PaymentType unchanged.
						case "PaymentType":
							if (value == null || value is System.Int16)
								this.PaymentType = (System.Int16?)value;
							OnPropertyChanged(VWArchivMetadata.PropertyNames.PaymentType);
							break;
						
						case "DueDate":
							if (value == null || value is System.DateTime)
								this.DueDate = (System.DateTime?)value;
							OnPropertyChanged(VWArchivMetadata.PropertyNames.DueDate);
							break;
						
						case "Archived":
							if (value == null || value is System.DateTime)
								this.Archived = (System.DateTime?)value;
							OnPropertyChanged(VWArchivMetadata.PropertyNames.Archived);
							break;
						
						// Only a boxed Decimal passes. A boxed Double such as 12.5 is ignored, and
						// the column keeps its previous value.
						case "Amount":
							if (value == null || value is System.Decimal)
								this.Amount = (System.Decimal?)value;
							OnPropertyChanged(VWArchivMetadata.PropertyNames.Amount);
							break;
						
						// Only a boxed Int32 passes, so a boxed Int16 or Int64 holding the same
						// number is ignored.
						case "BankBC":
							if (value == null || value is System.Int32)
								this.BankBC = (System.Int32?)value;
							OnPropertyChanged(VWArchivMetadata.PropertyNames.BankBC);
							break;
						
						// Only a boxed Boolean passes. A number such as 1 does not count as true
						// here.
						case "Abroad":
							if (value == null || value is System.Boolean)
								this.Abroad = (System.Boolean?)value;
							OnPropertyChanged(VWArchivMetadata.PropertyNames.Abroad);
							break;
						
						case "Flag":
							if (value == null || value is System.Int32)
								this.Flag = (System.Int32?)value;
							OnPropertyChanged(VWArchivMetadata.PropertyNames.Flag);
							break;
						
						case "CMPeriodeId":
							if (value == null || value is System.Int32)
								this.CMPeriodeId = (System.Int32?)value;
							OnPropertyChanged(VWArchivMetadata.PropertyNames.CMPeriodeId);
							break;
						
						case "CMBookingId":
							if (value == null || value is System.Int32)
								this.CMBookingId = (System.Int32?)value;
							OnPropertyChanged(VWArchivMetadata.PropertyNames.CMBookingId);
							break;
						
						case "VisumUser1":
							if (value == null || value is System.Int32)
								this.VisumUser1 = (System.Int32?)value;
							OnPropertyChanged(VWArchivMetadata.PropertyNames.VisumUser1);
							break;
						
						case "VisumUser2":
							if (value == null || value is System.Int32)
								this.VisumUser2 = (System.Int32?)value;
							OnPropertyChanged(VWArchivMetadata.PropertyNames.VisumUser2);
							break;
						
						// The same exact-type test as the other Guid cases; the value null never
						// reaches this branch.
						case "EbppPaymentId":
							if (value == null || value is System.Guid)
								this.EbppPaymentId = (System.Guid?)value;
							OnPropertyChanged(VWArchivMetadata.PropertyNames.EbppPaymentId);
							break;
						
						// A boxed Int16 only. The same number boxed as Int32 leaves DocType
						// unchanged.
						case "DocType":
							if (value == null || value is System.Int16)
								this.DocType = (System.Int16?)value;
							OnPropertyChanged(VWArchivMetadata.PropertyNames.DocType);
							break;
						
						case "InDate":
							if (value == null || value is System.DateTime)
								this.InDate = (System.DateTime?)value;
							OnPropertyChanged(VWArchivMetadata.PropertyNames.InDate);
							break;
						
						case "PdfAvailable":
							if (value == null || value is System.Boolean)
								this.PdfAvailable = (System.Boolean?)value;
							OnPropertyChanged(VWArchivMetadata.PropertyNames.PdfAvailable);
							break;
						
						case "XmlAvailable":
							if (value == null || value is System.Boolean)
								this.XmlAvailable = (System.Boolean?)value;
							OnPropertyChanged(VWArchivMetadata.PropertyNames.XmlAvailable);
							break;
						
						case "SELLAZAStatusFlag":
							if (value == null || value is System.Int32)
								this.SELLAZAStatusFlag = (System.Int32?)value;
							OnPropertyChanged(VWArchivMetadata.PropertyNames.SELLAZAStatusFlag);
							break;
						
						case "MandatorId":
							if (value == null || value is System.Int32)
								this.MandatorId = (System.Int32?)value;
							OnPropertyChanged(VWArchivMetadata.PropertyNames.MandatorId);
							break;
						
						// Accepts either a boxed Int32 or the enum itself. Any other type, for
						// example a boxed Int64, resets the column to Unstructured instead of
						// leaving it unchanged.
						case "HolderAddressType":
							if (value is System.Int32)
								this.HolderAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)(System.Int32)value;
							else if (value is ZalroRix.Shared.Core.StructuredAddress.AddressType)
								this.HolderAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)value;
							else
								this.HolderAddressType = ZalroRix.Shared.Core.StructuredAddress.AddressType.Unstructured;
							OnPropertyChanged(VWArchivMetadata.PropertyNames.HolderAddressType);
							break;
						
						// Same three-way rule as HolderAddressType: Int32 or the enum is stored,
						// and anything else becomes Unstructured.
						case "BenAddressType":
							if (value is System.Int32)
								this.BenAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)(System.Int32)value;
							else if (value is ZalroRix.Shared.Core.StructuredAddress.AddressType)
								this.BenAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)value;
							else
								this.BenAddressType = ZalroRix.Shared.Core.StructuredAddress.AddressType.Unstructured;
							OnPropertyChanged(VWArchivMetadata.PropertyNames.BenAddressType);
							break;
						
						// Same three-way rule for the bank address type.
						case "BankAddressType":
							if (value is System.Int32)
								this.BankAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)(System.Int32)value;
							else if (value is ZalroRix.Shared.Core.StructuredAddress.AddressType)
								this.BankAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)value;
							else
								this.BankAddressType = ZalroRix.Shared.Core.StructuredAddress.AddressType.Unstructured;
							OnPropertyChanged(VWArchivMetadata.PropertyNames.BankAddressType);
							break;
						
						// String-typed columns have no case in this switch. A non-string value for
						// one of them, such as an Int32 for Number, lands here and changes
						// nothing.
						default:
							break;
					}
				}
			}
			else if (this.ContainsColumn(name))
			{
				// Covers a name that the metadata does not map to a property but the entity still
				// holds as a column. The value is stored as given, with no parsing and no typed
				// change notification.
				this.SetColumn(name, value);
			}
			else
			{
				// Any other name is rejected with a general Exception whose message includes the
				// name.
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		
		/// <summary>
		/// Creates the text view on first use and reuses it afterwards. The backing field is not
		/// serialized, so after deserialization the view is rebuilt here on first call.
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
		/// Supplies the column map that SetProperty searches with FindByPropertyName.
		/// </summary>
		protected override IMetadata Meta
		{
			get { return VWArchivMetadata.Meta(); }
		}
		
		
		
		/// <summary>
		/// Creates the query on first access and wires it once through InitQuery. Later reads
		/// return the same instance until Load replaces it.
		/// </summary>
		public VWArchivQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new VWArchivQuery();
					this.InitQuery(query);
				}
			
				return this.query;
			}
		}
		
		/// <summary>
		/// Kept out of the data contract, so a serialized entity carries only its column values,
		/// and a deserialized one builds a fresh query on demand.
		/// </summary>
		[System.Runtime.Serialization.IgnoreDataMember]
		private VWArchivQuery query;
		
		/// <summary>
		/// Replaces any earlier query with the given one, wires it to this entity, and runs it; the
		/// return value is what the query's Load returns. Passing null throws inside InitQuery
		/// before anything runs.
		/// </summary>
		public bool Load(VWArchivQuery query)
		{
			this.query = query;
			// Must run before the load so that the query has its load callback and, when needed, a
			// connection at the moment it executes.
			this.InitQuery(query);
			// Reads through the Query property, which now returns the query just stored, so it is
			// not rebuilt.
			return this.Query.Load();
		}

		/// <summary>
		/// Routes loaded data back into this entity by setting the query's load delegate to the
		/// base OnQueryLoaded.
		/// </summary>
		protected void InitQuery(VWArchivQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;

			// Fills in a connection only when the query lacks one, so a connection set on the
			// query beforehand takes precedence over the entity's.
			if(!query.es2.HasConnection)
				query.es2.Connection = ((IEntity)this).Connection;
		}
		
		/// <summary>
		/// Lazily filled by str(). It is marked NonSerialized because the view holds a reference
		/// back to this entity.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings;
	
		/// <summary>
		/// Text view over every column. Getters turn null into String.Empty and format other values
		/// with ToString, which for dates and decimals follows the current culture. Setters parse
		/// with Convert or the Guid constructor, also culture-sensitive for numbers and dates. How
		/// null and empty text are handled varies per property and is noted on each setter.
		/// </summary>
		public sealed class esStrings
		{
			/// <summary>
			/// Keeps the owning entity, and all reads and writes go through its typed properties.
			/// Change notifications therefore still come from the entity's setters.
			/// </summary>
			public esStrings(esVWArchiv entity)
			{
				this.entity = entity;
			}
			
			public System.String PaymentId
			{
				// Formats a stored Guid with ToString's default hyphenated form. For example, an
				// empty column gives String.Empty.
				get
				{
					System.Guid? data = entity.PaymentId;
					return data == null ? System.String.Empty : data.ToString();
				}
				// Null or empty text clears the column. Any other text must be a format the Guid
				// constructor accepts, or it throws FormatException.
				set
				{
					entity.PaymentId = string.IsNullOrEmpty(value) ? (System.Guid?)null : new System.Guid(value);
				}
			}
			
			/// <summary>
			/// Same conversions as PaymentId in both directions.
			/// </summary>
			public System.String CategoryId
			{
				get
				{
					System.Guid? data = entity.CategoryId;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					// A null or empty value clears the column, and any other text must be a valid
					// Guid or the constructor throws.
					if(string.IsNullOrEmpty(value))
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
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					// A null or empty value clears the column. Any other text is parsed as a Guid.
					if(string.IsNullOrEmpty(value))
						entity.AccountId = null;
					else
						entity.AccountId = new System.Guid(value);
				}
			}
			
			public System.String Number
			{
				// ToString on a string returns the string itself, so null is the only value this
				// getter changes.
				get
				{
					System.String data = entity.Number;
					return data == null ? System.String.Empty : data.ToString();
				}
				// Passes text through unchanged, null included. An empty string is stored as empty
				// rather than clearing the column.
				set
				{
					entity.Number = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String Bc
			{
				get
				{
					System.String data = entity.Bc;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.Bc = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String Description
			{
				get
				{
					System.String data = entity.Description;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.Description = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String HolderAddr1
			{
				get
				{
					System.String data = entity.HolderAddr1;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.HolderAddr1 = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String HolderAddr2
			{
				get
				{
					System.String data = entity.HolderAddr2;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.HolderAddr2 = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String HolderAddr3
			{
				get
				{
					System.String data = entity.HolderAddr3;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.HolderAddr3 = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String HolderAddr4
			{
				get
				{
					System.String data = entity.HolderAddr4;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.HolderAddr4 = value == null ? null : (System.String)(value);
				}
			}
			
			/// <summary>
			/// The getter gives the number in invariant digits, for example "3", or String.Empty
			/// when the column is empty.
			/// </summary>
			public System.String PaymentType
			{
				get
				{
					System.Int16? data = entity.PaymentType;
					return data == null ? System.String.Empty : data.ToString();
				}
				// Convert.ToInt16 reads the text with the current culture. A null string gives 0,
				// text outside -32768 to 32767 throws OverflowException, and empty or non-numeric
				// text throws FormatException.
				set
				{
					entity.PaymentType = System.Convert.ToInt16(value);
				}
			}
			
			public System.String DueDate
			{
				// A DateTime is formatted with the current culture's general pattern, so the same
				// date reads differently on machines with different cultures.
				get
				{
					System.DateTime? data = entity.DueDate;
					return data == null ? System.String.Empty : data.ToString();
				}
				// Convert.ToDateTime returns DateTime.MinValue for a null string, so null stores
				// that date instead of clearing the column. Empty text throws FormatException.
				set
				{
					entity.DueDate = System.Convert.ToDateTime(value);
				}
			}
			
			public System.String Archived
			{
				get
				{
					System.DateTime? data = entity.Archived;
					return data == null ? System.String.Empty : data.ToString();
				}
				// Only null clears the column. Every other string, empty included, goes to
				// Convert.ToDateTime with the current culture.
				set
				{
					if(value == null)
						entity.Archived = null;
					else
						entity.Archived = System.Convert.ToDateTime(value);
				}
			}
			
			public System.String Amount
			{
				// Decimal.ToString keeps the stored scale, so 12.50 reads back as "12.50", not
				// "12.5".
				get
				{
					System.Decimal? data = entity.Amount;
					return data == null ? System.String.Empty : data.ToString();
				}
				// Convert.ToDecimal uses the current culture: "12.50" means 12.5 where the
				// separator is a point. A null string gives 0.
				set
				{
					entity.Amount = System.Convert.ToDecimal(value);
				}
			}
			
			public System.String BenAccount
			{
				get
				{
					System.String data = entity.BenAccount;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.BenAccount = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String BenAddr1
			{
				get
				{
					System.String data = entity.BenAddr1;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.BenAddr1 = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String BenAddr2
			{
				get
				{
					System.String data = entity.BenAddr2;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.BenAddr2 = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String BenAddr3
			{
				get
				{
					System.String data = entity.BenAddr3;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.BenAddr3 = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String BenAddr4
			{
				get
				{
					System.String data = entity.BenAddr4;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.BenAddr4 = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String BankAccount
			{
				get
				{
					System.String data = entity.BankAccount;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.BankAccount = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String BankBIC
			{
				get
				{
					System.String data = entity.BankBIC;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.BankBIC = value == null ? null : (System.String)(value);
				}
			}
			
			/// <summary>
			/// Formats the Int32 with ToString, giving String.Empty for an empty column.
			/// </summary>
			public System.String BankBC
			{
				get
				{
					System.Int32? data = entity.BankBC;
					return data == null ? System.String.Empty : data.ToString();
				}
				// Null and empty text both clear the column. For example, "0042" stores 42, "abc"
				// throws FormatException, and "3000000000" throws OverflowException.
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.BankBC = null;
					else
						entity.BankBC = System.Convert.ToInt32(value);
				}
			}
			
			public System.String BankAddr1
			{
				get
				{
					System.String data = entity.BankAddr1;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.BankAddr1 = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String BankAddr2
			{
				get
				{
					System.String data = entity.BankAddr2;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.BankAddr2 = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String BankAddr3
			{
				get
				{
					System.String data = entity.BankAddr3;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.BankAddr3 = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String BankAddr4
			{
				get
				{
					System.String data = entity.BankAddr4;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.BankAddr4 = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String BankInstruction
			{
				get
				{
					System.String data = entity.BankInstruction;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.BankInstruction = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String Bookingtext
			{
				get
				{
					System.String data = entity.Bookingtext;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.Bookingtext = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String ComReference
			{
				get
				{
					System.String data = entity.ComReference;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.ComReference = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String Message
			{
				get
				{
					System.String data = entity.Message;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.Message = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String Abroad
			{
				get
				{
					System.Boolean? data = entity.Abroad;
					return data == null ? System.String.Empty : data.ToString();
				}
				// Convert.ToBoolean takes "true" or "false" in any case. A null string gives
				// false, and "1" or empty text throws FormatException.
				set
				{
					entity.Abroad = System.Convert.ToBoolean(value);
				}
			}
			
			public System.String Currency
			{
				// Returns the raw column value, so an empty column yields null here instead of
				// String.Empty.
				get
				{
					return entity.Currency;
				}
				set
				{
					entity.Currency = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String Country
			{
				get
				{
					System.String data = entity.Country;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.Country = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String Flag
			{
				get
				{
					System.Int32? data = entity.Flag;
					return data == null ? System.String.Empty : data.ToString();
				}
				// Null and empty text both clear the column; other text is parsed as Int32 with
				// the current culture.
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.Flag = null;
					else
						entity.Flag = System.Convert.ToInt32(value);
				}
			}
			
			public System.String CategoryName
			{
				get
				{
					System.String data = entity.CategoryName;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.CategoryName = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String CMFibuName
			{
				get
				{
					System.String data = entity.CMFibuName;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.CMFibuName = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String CMPeriodeId
			{
				get
				{
					System.Int32? data = entity.CMPeriodeId;
					return data == null ? System.String.Empty : data.ToString();
				}
				// Same clearing and parsing rules as Flag.
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.CMPeriodeId = null;
					else
						entity.CMPeriodeId = System.Convert.ToInt32(value);
				}
			}
			
			public System.String CMBookingId
			{
				get
				{
					System.Int32? data = entity.CMBookingId;
					return data == null ? System.String.Empty : data.ToString();
				}
				// Same clearing and parsing rules as Flag.
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.CMBookingId = null;
					else
						entity.CMBookingId = System.Convert.ToInt32(value);
				}
			}
			
			public System.String VisumUser1
			{
				get
				{
					System.Int32? data = entity.VisumUser1;
					return data == null ? System.String.Empty : data.ToString();
				}
				// Null or empty clears the column; other text is parsed as Int32.
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.VisumUser1 = null;
					else
						entity.VisumUser1 = System.Convert.ToInt32(value);
				}
			}
			
			public System.String VisumUser2
			{
				get
				{
					System.Int32? data = entity.VisumUser2;
					return data == null ? System.String.Empty : data.ToString();
				}
				// Same rules as VisumUser1, applied to its own column.
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.VisumUser2 = null;
					else
						entity.VisumUser2 = System.Convert.ToInt32(value);
				}
			}
			
			public System.String EbppPaymentId
			{
				get
				{
					System.Guid? data = entity.EbppPaymentId;
					return data == null ? System.String.Empty : data.ToString();
				}
				// Null or empty clears the column. Other text must parse as a Guid, as in
				// PaymentId.
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.EbppPaymentId = null;
					else
						entity.EbppPaymentId = new System.Guid(value);
				}
			}
			
			public System.String DocType
			{
				get
				{
					System.Int16? data = entity.DocType;
					return data == null ? System.String.Empty : data.ToString();
				}
				// Null or empty clears the column. Other text goes through Convert.ToInt16, so for
				// example "40000" throws OverflowException.
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.DocType = null;
					else
						entity.DocType = System.Convert.ToInt16(value);
				}
			}
			
			public System.String InDate
			{
				get
				{
					System.DateTime? data = entity.InDate;
					return data == null ? System.String.Empty : data.ToString();
				}
				// Only null clears the column; empty text reaches Convert.ToDateTime.
				set
				{
					if(value == null)
						entity.InDate = null;
					else
						entity.InDate = System.Convert.ToDateTime(value);
				}
			}
			
			public System.String DetailLink1
			{
				get
				{
					System.String data = entity.DetailLink1;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.DetailLink1 = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String PdfAvailable
			{
				get
				{
					System.Boolean? data = entity.PdfAvailable;
					return data == null ? System.String.Empty : data.ToString();
				}
				// Only null clears the column. Other text must be "true" or "false" in any case.
				set
				{
					if(value == null)
						entity.PdfAvailable = null;
					else
						entity.PdfAvailable = System.Convert.ToBoolean(value);
				}
			}
			
			public System.String XmlAvailable
			{
				get
				{
					System.Boolean? data = entity.XmlAvailable;
					return data == null ? System.String.Empty : data.ToString();
				}
				// Same rule as PdfAvailable: null clears, and other text must be a Boolean
				// literal.
				set
				{
					if(value == null)
						entity.XmlAvailable = null;
					else
						entity.XmlAvailable = System.Convert.ToBoolean(value);
				}
			}
			
			public System.String ListName
			{
				get
				{
					System.String data = entity.ListName;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.ListName = value == null ? null : (System.String)(value);
				}
			}
			
			/// <summary>
			/// Stored as text, so an identifier such as "007" keeps its leading zeros.
			/// </summary>
			public System.String DtaAbsId
			{
				get
				{
					System.String data = entity.DtaAbsId;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.DtaAbsId = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String DtaAufId
			{
				get
				{
					System.String data = entity.DtaAufId;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.DtaAufId = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String SELLAZAStatusFlag
			{
				get
				{
					System.Int32? data = entity.SELLAZAStatusFlag;
					return data == null ? System.String.Empty : data.ToString();
				}
				// Null or empty clears the column; other text is parsed as Int32.
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.SELLAZAStatusFlag = null;
					else
						entity.SELLAZAStatusFlag = System.Convert.ToInt32(value);
				}
			}
			
			public System.String MandatorId
			{
				get
				{
					System.Int32? data = entity.MandatorId;
					return data == null ? System.String.Empty : data.ToString();
				}
				// Has no null or empty check. A null string stores 0 through Convert.ToInt32, and
				// empty text throws FormatException.
				set
				{
					entity.MandatorId = System.Convert.ToInt32(value);
				}
			}
			
			public System.String HolderName
			{
				get
				{
					System.String data = entity.HolderName;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.HolderName = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String HolderStrtNm
			{
				get
				{
					System.String data = entity.HolderStrtNm;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.HolderStrtNm = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String HolderBldgNb
			{
				get
				{
					System.String data = entity.HolderBldgNb;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.HolderBldgNb = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String HolderPstCd
			{
				get
				{
					System.String data = entity.HolderPstCd;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.HolderPstCd = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String HolderTwnNm
			{
				get
				{
					System.String data = entity.HolderTwnNm;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.HolderTwnNm = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String HolderAdrLine1
			{
				get
				{
					System.String data = entity.HolderAdrLine1;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.HolderAdrLine1 = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String HolderAdrLine2
			{
				get
				{
					System.String data = entity.HolderAdrLine2;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.HolderAdrLine2 = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String HolderCtry
			{
				get
				{
					System.String data = entity.HolderCtry;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.HolderCtry = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String HolderAddressType
			{
				// Formats the enum's integer value, so the result is never empty: an empty column
				// reads as None through the entity getter and is rendered as None's number.
				get
				{
					System.String data = System.Convert.ToString((Int32)entity.HolderAddressType);
					return data == null ? System.String.Empty : data.ToString();
				}
				// Parses the text as Int32 and casts it to the enum. The cast accepts any integer,
				// defined member or not, and a null string stores 0.
				set
				{
					entity.HolderAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)System.Convert.ToInt32(value);
				}
			}
			
			/// <summary>
			/// Same integer round trip as HolderAddressType, for the beneficiary address type.
			/// </summary>
			public System.String BenAddressType
			{
				get
				{
					System.String data = System.Convert.ToString((Int32)entity.BenAddressType);
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.BenAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)System.Convert.ToInt32(value);
				}
			}
			
			/// <summary>
			/// Same integer round trip as HolderAddressType, for the bank address type.
			/// </summary>
			public System.String BankAddressType
			{
				get
				{
					System.String data = System.Convert.ToString((Int32)entity.BankAddressType);
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.BankAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)System.Convert.ToInt32(value);
				}
			}
			
			/// <summary>
			/// From here to the end, the structured address fields and the remaining text columns
			/// all follow the plain string pattern: null in the column reads as String.Empty, and
			/// text is written back unchanged.
			/// </summary>
			public System.String BenName
			{
				get
				{
					System.String data = entity.BenName;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.BenName = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String BenStrtNm
			{
				get
				{
					System.String data = entity.BenStrtNm;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.BenStrtNm = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String BenBldgNb
			{
				get
				{
					System.String data = entity.BenBldgNb;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.BenBldgNb = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String BenPstCd
			{
				get
				{
					System.String data = entity.BenPstCd;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.BenPstCd = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String BenTwnNm
			{
				get
				{
					System.String data = entity.BenTwnNm;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.BenTwnNm = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String BenAdrLine1
			{
				get
				{
					System.String data = entity.BenAdrLine1;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.BenAdrLine1 = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String BenAdrLine2
			{
				get
				{
					System.String data = entity.BenAdrLine2;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.BenAdrLine2 = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String BenCtry
			{
				get
				{
					System.String data = entity.BenCtry;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.BenCtry = value == null ? null : (System.String)(value);
				}
			}
			
			/// <summary>
			/// Bank address fields follow the same string pass-through as the beneficiary group.
			/// </summary>
			public System.String BankName
			{
				get
				{
					System.String data = entity.BankName;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.BankName = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String BankStrtNm
			{
				get
				{
					System.String data = entity.BankStrtNm;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.BankStrtNm = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String BankBldgNb
			{
				get
				{
					System.String data = entity.BankBldgNb;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.BankBldgNb = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String BankPstCd
			{
				get
				{
					System.String data = entity.BankPstCd;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.BankPstCd = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String BankTwnNm
			{
				get
				{
					System.String data = entity.BankTwnNm;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.BankTwnNm = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String BankAdrLine1
			{
				get
				{
					System.String data = entity.BankAdrLine1;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.BankAdrLine1 = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String BankAdrLine2
			{
				get
				{
					System.String data = entity.BankAdrLine2;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.BankAdrLine2 = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String BankCtry
			{
				get
				{
					System.String data = entity.BankCtry;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.BankCtry = value == null ? null : (System.String)(value);
				}
			}
			
			/// <summary>
			/// Beneficiary, Bank and Holder round-trip as plain text, with null read as
			/// String.Empty.
			/// </summary>
			public System.String Beneficiary
			{
				get
				{
					System.String data = entity.Beneficiary;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.Beneficiary = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String Bank
			{
				get
				{
					System.String data = entity.Bank;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.Bank = value == null ? null : (System.String)(value);
				}
			}
			
			public System.String Holder
			{
				get
				{
					System.String data = entity.Holder;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.Holder = value == null ? null : (System.String)(value);
				}
			}
			
			/// <summary>
			/// Read and written as opaque text; no parsing happens in either direction.
			/// </summary>
			public System.String QRCode
			{
				get
				{
					System.String data = entity.QRCode;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.QRCode = value == null ? null : (System.String)(value);
				}
			}
			

			/// <summary>
			/// Set once in the constructor, and every property of the view reads and writes through
			/// it.
			/// </summary>
			private esVWArchiv entity;
		}
		
	}
}
