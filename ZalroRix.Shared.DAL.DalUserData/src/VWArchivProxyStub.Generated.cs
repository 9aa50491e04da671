/*
 * Wraps a VWArchiv entity in a plain object that XmlSerializer and binary serialization can carry,
 * with one nullable public property per view column. Every getter asks IncludeColumn whether its
 * column should be emitted, and the answer depends on the dirtyColumnsOnly flag, the entity's
 * ModifiedColumns list and whether the row is deleted. Setters write straight through the Entity
 * property, which creates a VWArchiv on first use if none is held. The row state and the extra
 * columns travel as further string and array properties, so a receiver can restore them. The
 * entity and theEntity fields must refer to the same object, because the column getters read one
 * while the row-state and inclusion helpers read the other.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.ComponentModel;

using System.Xml.Serialization;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// The XmlType name fixes the serialized type name to VWArchivProxyStub, so the XML stays the
	/// same if the class is renamed. Serializable allows binary formatting, and the NonSerialized
	/// fields below are left out of it.
	/// </summary>
	[XmlType(TypeName = "VWArchivProxyStub")]
    [Serializable]

	public class VWArchivProxyStub
	{
				
		/// <summary>
		/// The parameterless constructor is what the XML and binary serializers use; it starts with
		/// a fresh VWArchiv so that deserialized property setters have somewhere to write.
		/// </summary>
		public VWArchivProxyStub()
		{
			// Both fields must point at the same object: the getters read through entity, while
			// IncludeColumn and TheRowState read theEntity.
			this.theEntity = this.entity = new VWArchiv();
		}
		
		/// <summary>
		/// Wraps the given entity by reference, without copying it, so any setter called on the
		/// stub changes obj itself. dirtyColumnsOnly keeps its default of false, so every column of
		/// a row that is not deleted is emitted.
		/// </summary>
		public VWArchivProxyStub(VWArchiv obj)
		{
			this.theEntity = this.entity = obj;
		}
		
		/// <summary>
		/// With dirtyColumnsOnly set, each getter returns null for any column not in the entity's
		/// ModifiedColumns, so only changed values carry data in the output.
		/// </summary>
		public VWArchivProxyStub(VWArchiv obj, bool dirtyColumnsOnly)
		{
			// Assigning obj directly means a null obj leaves theEntity null; the Entity getter
			// later replaces entity but TheRowState and IncludeColumn still use theEntity.
			this.theEntity = this.entity = obj;
			// No member of the class changes this flag after construction. Because the field is
			// NonSerialized and XmlIgnore, a deserialized stub always starts with it false.
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		
		/// <summary>
		/// The entity fields are marked NonSerialized and XmlIgnore, so they are never written out;
		/// the row data travels only through the public column properties.
		/// </summary>
		[System.CLSCompliant(false)]
		[NonSerialized]
		[XmlIgnore]
		public VWArchiv entity;
		
		/// <summary>
		/// Typed as the base esEntity because TheRowState and IncludeColumn only need its es block,
		/// AcceptChanges and MarkAsDeleted. It is kept pointing at the same object as entity by the
		/// constructors and by the Entity property.
		/// </summary>
		[System.CLSCompliant(false)]
		[NonSerialized]
		[XmlIgnore]
		protected esEntity theEntity;
	
		/// <summary>
		/// When this is false, IncludeColumn looks only at the deleted state. When it is true, it
		/// looks only at ModifiedColumns.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly;
	
		/// <summary>
		/// Throws NullReferenceException on a null stub, because Entity is read on it.
		/// </summary>
		public static implicit operator VWArchiv(VWArchivProxyStub entity)
		{
			// Goes through the Entity getter rather than the field, so a stub holding no entity
			// converts to a newly created empty VWArchiv, not to null.
			return entity.Entity;
		}
		
		/// <summary>
		/// Returns the wrapped type without looking at the instance, so it works even when entity
		/// is null.
		/// </summary>
		public Type GetEntityType()
		{
			return typeof(VWArchiv);
		}

		#region Nested Fields
		
		#region PaymentId
		
		/// <summary>
		/// Every column property has this shape. The type is nullable, so an excluded column can be
		/// written as null. The getter is gated by IncludeColumn, and the setter passes the value
		/// to Entity with no check.
		/// </summary>
		public System.Guid? PaymentId
		{
		    // For example, with dirtyColumnsOnly true and ModifiedColumns holding only "Amount",
		    // this getter returns null and the Amount getter returns the stored value.
		    // List.Contains compares strings by ordinal equality, so "paymentid" would not match.
		    get
		    {
				// IncludeColumn is checked before reading, so a deleted row or an unmodified
				// column in dirty-only mode serializes as null instead of the stored value.
				if(this.IncludeColumn("PaymentId"))
					return Entity.PaymentId;
					
				// Null here means either that the stored value is null or that the column was
				// excluded. A receiver cannot tell these two cases apart from this property alone.
				return null;
		    }
		    // Setters ignore IncludeColumn and dirtyColumnsOnly. Any value a deserializer hands
		    // over, including null, is written into the entity.
		    set { Entity.PaymentId = value; }
		}
		
		#endregion
	
		#region CategoryId
		
		public System.Guid? CategoryId
		{
		    get
		    {
				if(this.IncludeColumn("CategoryId"))
					return Entity.CategoryId;
					
				return null;
		    }
		    set { Entity.CategoryId = value; }
		}
		
		#endregion
	
		#region AccountId
		
		public System.Guid? AccountId
		{
		    get
		    {
				if(this.IncludeColumn("AccountId"))
					return Entity.AccountId;
					
				return null;
		    }
		    set { Entity.AccountId = value; }
		}
		
		#endregion
	
		#region Number
		
		public System.String Number
		{
		    get
		    {
				if(this.IncludeColumn("Number"))
					return Entity.Number;
					
				return null;
		    }
		    set { Entity.Number = value; }
		}
		
		#endregion
	
		#region Bc
		
		public System.String Bc
		{
		    get
		    {
				// The column name checked here is "BC", not "Bc" like the property, so in
				// dirty-only mode the lookup in ModifiedColumns depends on that exact spelling.
				if(this.IncludeColumn("BC"))
					return Entity.Bc;
					
				return null;
		    }
		    set { Entity.Bc = value; }
		}
		
		#endregion
	
		#region Description
		
		public System.String Description
		{
		    get
		    {
				if(this.IncludeColumn("Description"))
					return Entity.Description;
					
				return null;
		    }
		    set { Entity.Description = value; }
		}
		
		#endregion
	
		#region HolderAddr1
		
		public System.String HolderAddr1
		{
		    get
		    {
				if(this.IncludeColumn("HolderAddr1"))
					return Entity.HolderAddr1;
					
				return null;
		    }
		    set { Entity.HolderAddr1 = value; }
		}
		
		#endregion
	
		#region HolderAddr2
		
		public System.String HolderAddr2
		{
		    get
		    {
				if(this.IncludeColumn("HolderAddr2"))
					return Entity.HolderAddr2;
					
				return null;
		    }
		    set { Entity.HolderAddr2 = value; }
		}
		
		#endregion
	
		#region HolderAddr3
		
		public System.String HolderAddr3
		{
		    get
		    {
				if(this.IncludeColumn("HolderAddr3"))
					return Entity.HolderAddr3;
					
				return null;
		    }
		    set { Entity.HolderAddr3 = value; }
		}
		
		#endregion
	
		#region HolderAddr4
		
		public System.String HolderAddr4
		{
		    get
		    {
				if(this.IncludeColumn("HolderAddr4"))
					return Entity.HolderAddr4;
					
				return null;
		    }
		    set { Entity.HolderAddr4 = value; }
		}
		
		#endregion
	
		#region PaymentType
		
		/// <summary>
		/// Short values pass through unchanged in both directions. The stub applies no range or
		/// validity check to them.
		/// </summary>
		public System.Int16? PaymentType
		{
		    get
		    {
				if(this.IncludeColumn("PaymentType"))
					return Entity.PaymentType;
					
				return null;
		    }
		    set { Entity.PaymentType = value; }
		}
		
		#endregion
	
		#region DueDate
		
		/// <summary>
		/// DateTime values are handed to the entity as they are. Whatever Kind or offset handling
		/// the serializer applies happens outside this class.
		/// </summary>
		public System.DateTime? DueDate
		{
		    get
		    {
				if(this.IncludeColumn("DueDate"))
					return Entity.DueDate;
					
				return null;
		    }
		    set { Entity.DueDate = value; }
		}
		
		#endregion
	
		#region Archived
		
		public System.DateTime? Archived
		{
		    get
		    {
				if(this.IncludeColumn("Archived"))
					return Entity.Archived;
					
				return null;
		    }
		    set { Entity.Archived = value; }
		}
		
		#endregion
	
		#region Amount
		
		/// <summary>
		/// Decimal values are copied as they are. The stub does no rounding or scaling.
		/// </summary>
		public System.Decimal? Amount
		{
		    get
		    {
				if(this.IncludeColumn("Amount"))
					return Entity.Amount;
					
				return null;
		    }
		    set { Entity.Amount = value; }
		}
		
		#endregion
	
		#region BenAccount
		
		public System.String BenAccount
		{
		    get
		    {
				if(this.IncludeColumn("BenAccount"))
					return Entity.BenAccount;
					
				return null;
		    }
		    set { Entity.BenAccount = value; }
		}
		
		#endregion
	
		#region BenAddr1
		
		public System.String BenAddr1
		{
		    get
		    {
				if(this.IncludeColumn("BenAddr1"))
					return Entity.BenAddr1;
					
				return null;
		    }
		    set { Entity.BenAddr1 = value; }
		}
		
		#endregion
	
		#region BenAddr2
		
		public System.String BenAddr2
		{
		    get
		    {
				if(this.IncludeColumn("BenAddr2"))
					return Entity.BenAddr2;
					
				return null;
		    }
		    set { Entity.BenAddr2 = value; }
		}
		
		#endregion
	
		#region BenAddr3
		
		public System.String BenAddr3
		{
		    get
		    {
				if(this.IncludeColumn("BenAddr3"))
					return Entity.BenAddr3;
					
				return null;
		    }
		    set { Entity.BenAddr3 = value; }
		}
		
		#endregion
	
		#region BenAddr4
		
		public System.String BenAddr4
		{
		    get
		    {
				if(this.IncludeColumn("BenAddr4"))
					return Entity.BenAddr4;
					
				return null;
		    }
		    set { Entity.BenAddr4 = value; }
		}
		
		#endregion
	
		#region BankAccount
		
		public System.String BankAccount
		{
		    get
		    {
				if(this.IncludeColumn("BankAccount"))
					return Entity.BankAccount;
					
				return null;
		    }
		    set { Entity.BankAccount = value; }
		}
		
		#endregion
	
		#region BankBIC
		
		public System.String BankBIC
		{
		    get
		    {
				if(this.IncludeColumn("BankBIC"))
					return Entity.BankBIC;
					
				return null;
		    }
		    set { Entity.BankBIC = value; }
		}
		
		#endregion
	
		#region BankBC
		
		public System.Int32? BankBC
		{
		    get
		    {
				if(this.IncludeColumn("BankBC"))
					return Entity.BankBC;
					
				return null;
		    }
		    set { Entity.BankBC = value; }
		}
		
		#endregion
	
		#region BankAddr1
		
		public System.String BankAddr1
		{
		    get
		    {
				if(this.IncludeColumn("BankAddr1"))
					return Entity.BankAddr1;
					
				return null;
		    }
		    set { Entity.BankAddr1 = value; }
		}
		
		#endregion
	
		#region BankAddr2
		
		public System.String BankAddr2
		{
		    get
		    {
				if(this.IncludeColumn("BankAddr2"))
					return Entity.BankAddr2;
					
				return null;
		    }
		    set { Entity.BankAddr2 = value; }
		}
		
		#endregion
	
		#region BankAddr3
		
		public System.String BankAddr3
		{
		    get
		    {
				if(this.IncludeColumn("BankAddr3"))
					return Entity.BankAddr3;
					
				return null;
		    }
		    set { Entity.BankAddr3 = value; }
		}
		
		#endregion
	
		#region BankAddr4
		
		public System.String BankAddr4
		{
		    get
		    {
				if(this.IncludeColumn("BankAddr4"))
					return Entity.BankAddr4;
					
				return null;
		    }
		    set { Entity.BankAddr4 = value; }
		}
		
		#endregion
	
		#region BankInstruction
		
		public System.String BankInstruction
		{
		    get
		    {
				if(this.IncludeColumn("BankInstruction"))
					return Entity.BankInstruction;
					
				return null;
		    }
		    set { Entity.BankInstruction = value; }
		}
		
		#endregion
	
		#region Bookingtext
		
		public System.String Bookingtext
		{
		    get
		    {
				if(this.IncludeColumn("Bookingtext"))
					return Entity.Bookingtext;
					
				return null;
		    }
		    set { Entity.Bookingtext = value; }
		}
		
		#endregion
	
		#region ComReference
		
		public System.String ComReference
		{
		    get
		    {
				if(this.IncludeColumn("ComReference"))
					return Entity.ComReference;
					
				return null;
		    }
		    set { Entity.ComReference = value; }
		}
		
		#endregion
	
		#region Message
		
		public System.String Message
		{
		    get
		    {
				if(this.IncludeColumn("Message"))
					return Entity.Message;
					
				return null;
		    }
		    set { Entity.Message = value; }
		}
		
		#endregion
	
		#region Abroad
		
		/// <summary>
		/// A nullable bool allows three states on the wire: true, false, and null. Null also stands
		/// for an excluded column.
		/// </summary>
		public System.Boolean? Abroad
		{
		    get
		    {
				if(this.IncludeColumn("Abroad"))
					return Entity.Abroad;
					
				return null;
		    }
		    set { Entity.Abroad = value; }
		}
		
		#endregion
	
		#region Currency
		
		public System.String Currency
		{
		    get
		    {
				if(this.IncludeColumn("Currency"))
					return Entity.Currency;
					
				return null;
		    }
		    set { Entity.Currency = value; }
		}
		
		#endregion
	
		#region Country
		
		public System.String Country
		{
		    get
		    {
				if(this.IncludeColumn("Country"))
					return Entity.Country;
					
				return null;
		    }
		    set { Entity.Country = value; }
		}
		
		#endregion
	
		#region Flag
		
		/// <summary>
		/// Like the other Int32 columns, the integer is passed as it is. The stub does not read or
		/// check individual bits or values.
		/// </summary>
		public System.Int32? Flag
		{
		    get
		    {
				if(this.IncludeColumn("Flag"))
					return Entity.Flag;
					
				return null;
		    }
		    set { Entity.Flag = value; }
		}
		
		#endregion
	
		#region CategoryName
		
		public System.String CategoryName
		{
		    get
		    {
				if(this.IncludeColumn("CategoryName"))
					return Entity.CategoryName;
					
				return null;
		    }
		    set { Entity.CategoryName = value; }
		}
		
		#endregion
	
		#region CMFibuName
		
		public System.String CMFibuName
		{
		    get
		    {
				if(this.IncludeColumn("CMFibuName"))
					return Entity.CMFibuName;
					
				return null;
		    }
		    set { Entity.CMFibuName = value; }
		}
		
		#endregion
	
		#region CMPeriodeId
		
		public System.Int32? CMPeriodeId
		{
		    get
		    {
				if(this.IncludeColumn("CMPeriodeId"))
					return Entity.CMPeriodeId;
					
				return null;
		    }
		    set { Entity.CMPeriodeId = value; }
		}
		
		#endregion
	
		#region CMBookingId
		
		public System.Int32? CMBookingId
		{
		    get
		    {
				if(this.IncludeColumn("CMBookingId"))
					return Entity.CMBookingId;
					
				return null;
		    }
		    set { Entity.CMBookingId = value; }
		}
		
		#endregion
	
		#region VisumUser1
		
		public System.Int32? VisumUser1
		{
		    get
		    {
				if(this.IncludeColumn("VisumUser1"))
					return Entity.VisumUser1;
					
				return null;
		    }
		    set { Entity.VisumUser1 = value; }
		}
		
		#endregion
	
		#region VisumUser2
		
		public System.Int32? VisumUser2
		{
		    get
		    {
				if(this.IncludeColumn("VisumUser2"))
					return Entity.VisumUser2;
					
				return null;
		    }
		    set { Entity.VisumUser2 = value; }
		}
		
		#endregion
	
		#region EbppPaymentId
		
		public System.Guid? EbppPaymentId
		{
		    get
		    {
				if(this.IncludeColumn("EbppPaymentId"))
					return Entity.EbppPaymentId;
					
				return null;
		    }
		    set { Entity.EbppPaymentId = value; }
		}
		
		#endregion
	
		#region DocType
		
		public System.Int16? DocType
		{
		    get
		    {
				if(this.IncludeColumn("DocType"))
					return Entity.DocType;
					
				return null;
		    }
		    set { Entity.DocType = value; }
		}
		
		#endregion
	
		#region InDate
		
		public System.DateTime? InDate
		{
		    get
		    {
				if(this.IncludeColumn("InDate"))
					return Entity.InDate;
					
				return null;
		    }
		    set { Entity.InDate = value; }
		}
		
		#endregion
	
		#region DetailLink1
		
		public System.String DetailLink1
		{
		    get
		    {
				if(this.IncludeColumn("DetailLink1"))
					return Entity.DetailLink1;
					
				return null;
		    }
		    set { Entity.DetailLink1 = value; }
		}
		
		#endregion
	
		#region PdfAvailable
		
		public System.Boolean? PdfAvailable
		{
		    get
		    {
				if(this.IncludeColumn("PdfAvailable"))
					return Entity.PdfAvailable;
					
				return null;
		    }
		    set { Entity.PdfAvailable = value; }
		}
		
		#endregion
	
		#region XmlAvailable
		
		public System.Boolean? XmlAvailable
		{
		    get
		    {
				if(this.IncludeColumn("XmlAvailable"))
					return Entity.XmlAvailable;
					
				return null;
		    }
		    set { Entity.XmlAvailable = value; }
		}
		
		#endregion
	
		#region ListName
		
		public System.String ListName
		{
		    get
		    {
				if(this.IncludeColumn("ListName"))
					return Entity.ListName;
					
				return null;
		    }
		    set { Entity.ListName = value; }
		}
		
		#endregion
	
		#region DtaAbsId
		
		public System.String DtaAbsId
		{
		    get
		    {
				if(this.IncludeColumn("DtaAbsId"))
					return Entity.DtaAbsId;
					
				return null;
		    }
		    set { Entity.DtaAbsId = value; }
		}
		
		#endregion
	
		#region DtaAufId
		
		public System.String DtaAufId
		{
		    get
		    {
				if(this.IncludeColumn("DtaAufId"))
					return Entity.DtaAufId;
					
				return null;
		    }
		    set { Entity.DtaAufId = value; }
		}
		
		#endregion
	
		#region SELLAZAStatusFlag
		
		public System.Int32? SELLAZAStatusFlag
		{
		    get
		    {
				if(this.IncludeColumn("SELLAZAStatusFlag"))
					return Entity.SELLAZAStatusFlag;
					
				return null;
		    }
		    set { Entity.SELLAZAStatusFlag = value; }
		}
		
		#endregion
	
		#region MandatorId
		
		public System.Int32? MandatorId
		{
		    get
		    {
				if(this.IncludeColumn("MandatorId"))
					return Entity.MandatorId;
					
				return null;
		    }
		    set { Entity.MandatorId = value; }
		}
		
		#endregion
	
		#region HolderName
		
		public System.String HolderName
		{
		    get
		    {
				if(this.IncludeColumn("HolderName"))
					return Entity.HolderName;
					
				return null;
		    }
		    set { Entity.HolderName = value; }
		}
		
		#endregion
	
		#region HolderStrtNm
		
		public System.String HolderStrtNm
		{
		    get
		    {
				if(this.IncludeColumn("HolderStrtNm"))
					return Entity.HolderStrtNm;
					
				return null;
		    }
		    set { Entity.HolderStrtNm = value; }
		}
		
		#endregion
	
		#region HolderBldgNb
		
		public System.String HolderBldgNb
		{
		    get
		    {
				if(this.IncludeColumn("HolderBldgNb"))
					return Entity.HolderBldgNb;
					
				return null;
		    }
		    set { Entity.HolderBldgNb = value; }
		}
		
		#endregion
	
		#region HolderPstCd
		
		public System.String HolderPstCd
		{
		    get
		    {
				if(this.IncludeColumn("HolderPstCd"))
					return Entity.HolderPstCd;
					
				return null;
		    }
		    set { Entity.HolderPstCd = value; }
		}
		
		#endregion
	
		#region HolderTwnNm
		
		public System.String HolderTwnNm
		{
		    get
		    {
				if(this.IncludeColumn("HolderTwnNm"))
					return Entity.HolderTwnNm;
					
				return null;
		    }
		    set { Entity.HolderTwnNm = value; }
		}
		
		#endregion
	
		#region HolderAdrLine1
		
		public System.String HolderAdrLine1
		{
		    get
		    {
				if(this.IncludeColumn("HolderAdrLine1"))
					return Entity.HolderAdrLine1;
					
				return null;
		    }
		    set { Entity.HolderAdrLine1 = value; }
		}
		
		#endregion
	
		#region HolderAdrLine2
		
		public System.String HolderAdrLine2
		{
		    get
		    {
				if(this.IncludeColumn("HolderAdrLine2"))
					return Entity.HolderAdrLine2;
					
				return null;
		    }
		    set { Entity.HolderAdrLine2 = value; }
		}
		
		#endregion
	
		#region HolderCtry
		
		public System.String HolderCtry
		{
		    get
		    {
				if(this.IncludeColumn("HolderCtry"))
					return Entity.HolderCtry;
					
				return null;
		    }
		    set { Entity.HolderCtry = value; }
		}
		
		#endregion
	
		#region HolderAddressType
		
		public System.Int32? HolderAddressType
		{
		    get
		    {
				// The enum is cast to int for serialization; the setter casts back. A null value,
				// sent when the column is left out, keeps the entity's address type, and an int
				// with no matching member is stored without complaint.
				if(this.IncludeColumn("HolderAddressType"))
					return (int)Entity.HolderAddressType;
				else
					return null;
		    }
		    set { if (value.HasValue) Entity.HolderAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)value; }
		}
		
		#endregion
	
		#region BenAddressType
		
		public System.Int32? BenAddressType
		{
		    get
		    {
				if(this.IncludeColumn("BenAddressType"))
					return (int)Entity.BenAddressType;
				else
					return null;
		    }
		    // Uses the same int conversion as HolderAddressType. Whenever the column is included,
		    // the getter returns the enum's integer value. A null from the wire leaves the
		    // entity's BenAddressType untouched, unlike the plain columns, where null is written
		    // through.
		    set { if (value.HasValue) Entity.BenAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)value; }
		}
		
		#endregion
	
		#region BankAddressType
		
		public System.Int32? BankAddressType
		{
		    get
		    {
				if(this.IncludeColumn("BankAddressType"))
					return (int)Entity.BankAddressType;
				else
					return null;
		    }
		    // The same conversion as the other two address-type properties, applied to the bank
		    // address type. Any int is cast into the enum and stored without a range check.
		    set { if (value.HasValue) Entity.BankAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)value; }
		}
		
		#endregion
	
		#region BenName
		
		public System.String BenName
		{
		    get
		    {
				if(this.IncludeColumn("BenName"))
					return Entity.BenName;
					
				return null;
		    }
		    set { Entity.BenName = value; }
		}
		
		#endregion
	
		#region BenStrtNm
		
		public System.String BenStrtNm
		{
		    get
		    {
				if(this.IncludeColumn("BenStrtNm"))
					return Entity.BenStrtNm;
					
				return null;
		    }
		    set { Entity.BenStrtNm = value; }
		}
		
		#endregion
	
		#region BenBldgNb
		
		public System.String BenBldgNb
		{
		    get
		    {
				if(this.IncludeColumn("BenBldgNb"))
					return Entity.BenBldgNb;
					
				return null;
		    }
		    set { Entity.BenBldgNb = value; }
		}
		
		#endregion
	
		#region BenPstCd
		
		public System.String BenPstCd
		{
		    get
		    {
				if(this.IncludeColumn("BenPstCd"))
					return Entity.BenPstCd;
					
				return null;
		    }
		    set { Entity.BenPstCd = value; }
		}
		
		#endregion
	
		#region BenTwnNm
		
		public System.String BenTwnNm
		{
		    get
		    {
				if(this.IncludeColumn("BenTwnNm"))
					return Entity.BenTwnNm;
					
				return null;
		    }
		    set { Entity.BenTwnNm = value; }
		}
		
		#endregion
	
		#region BenAdrLine1
		
		public System.String BenAdrLine1
		{
		    get
		    {
				if(this.IncludeColumn("BenAdrLine1"))
					return Entity.BenAdrLine1;
					
				return null;
		    }
		    set { Entity.BenAdrLine1 = value; }
		}
		
		#endregion
	
		#region BenAdrLine2
		
		public System.String BenAdrLine2
		{
		    get
		    {
				if(this.IncludeColumn("BenAdrLine2"))
					return Entity.BenAdrLine2;
					
				return null;
		    }
		    set { Entity.BenAdrLine2 = value; }
		}
		
		#endregion
	
		#region BenCtry
		
		public System.String BenCtry
		{
		    get
		    {
				if(this.IncludeColumn("BenCtry"))
					return Entity.BenCtry;
					
				return null;
		    }
		    set { Entity.BenCtry = value; }
		}
		
		#endregion
	
		#region BankName
		
		public System.String BankName
		{
		    get
		    {
				if(this.IncludeColumn("BankName"))
					return Entity.BankName;
					
				return null;
		    }
		    set { Entity.BankName = value; }
		}
		
		#endregion
	
		#region BankStrtNm
		
		public System.String BankStrtNm
		{
		    get
		    {
				if(this.IncludeColumn("BankStrtNm"))
					return Entity.BankStrtNm;
					
				return null;
		    }
		    set { Entity.BankStrtNm = value; }
		}
		
		#endregion
	
		#region BankBldgNb
		
		public System.String BankBldgNb
		{
		    get
		    {
				if(this.IncludeColumn("BankBldgNb"))
					return Entity.BankBldgNb;
					
				return null;
		    }
		    set { Entity.BankBldgNb = value; }
		}
		
		#endregion
	
		#region BankPstCd
		
		public System.String BankPstCd
		{
		    get
		    {
				if(this.IncludeColumn("BankPstCd"))
					return Entity.BankPstCd;
					
				return null;
		    }
		    set { Entity.BankPstCd = value; }
		}
		
		#endregion
	
		#region BankTwnNm
		
		public System.String BankTwnNm
		{
		    get
		    {
				if(this.IncludeColumn("BankTwnNm"))
					return Entity.BankTwnNm;
					
				return null;
		    }
		    set { Entity.BankTwnNm = value; }
		}
		
		#endregion
	
		#region BankAdrLine1
		
		public System.String BankAdrLine1
		{
		    get
		    {
				if(this.IncludeColumn("BankAdrLine1"))
					return Entity.BankAdrLine1;
					
				return null;
		    }
		    set { Entity.BankAdrLine1 = value; }
		}
		
		#endregion
	
		#region BankAdrLine2
		
		public System.String BankAdrLine2
		{
		    get
		    {
				if(this.IncludeColumn("BankAdrLine2"))
					return Entity.BankAdrLine2;
					
				return null;
		    }
		    set { Entity.BankAdrLine2 = value; }
		}
		
		#endregion
	
		#region BankCtry
		
		public System.String BankCtry
		{
		    get
		    {
				if(this.IncludeColumn("BankCtry"))
					return Entity.BankCtry;
					
				return null;
		    }
		    set { Entity.BankCtry = value; }
		}
		
		#endregion
	
		#region Beneficiary
		
		public System.String Beneficiary
		{
		    get
		    {
				if(this.IncludeColumn("Beneficiary"))
					return Entity.Beneficiary;
					
				return null;
		    }
		    set { Entity.Beneficiary = value; }
		}
		
		#endregion
	
		#region Bank
		
		/// <summary>
		/// Bank, BankName and the BankAddr and BankStrtNm groups are separate columns. The stub
		/// copies each one independently and does not derive any of them from the others.
		/// </summary>
		public System.String Bank
		{
		    get
		    {
				if(this.IncludeColumn("Bank"))
					return Entity.Bank;
					
				return null;
		    }
		    set { Entity.Bank = value; }
		}
		
		#endregion
	
		#region Holder
		
		public System.String Holder
		{
		    get
		    {
				if(this.IncludeColumn("Holder"))
					return Entity.Holder;
					
				return null;
		    }
		    set { Entity.Holder = value; }
		}
		
		#endregion
	
		#region QRCode
		
		/// <summary>
		/// Handled like any other string column. A long value is copied in full, with no trimming
		/// or length limit here.
		/// </summary>
		public System.String QRCode
		{
		    get
		    {
				if(this.IncludeColumn("QRCode"))
					return Entity.QRCode;
					
				return null;
		    }
		    set { Entity.QRCode = value; }
		}
		
		#endregion
		
		#endregion
		#region esRowState
		
	    /// <summary>
	    /// Round-trips the row state as its enum name, such as "Modified". Deserializers set
	    /// properties in document order, so this setter resets the entity's change tracking after
	    /// any column setters that came before it.
	    /// </summary>
	    public string esRowState
	    {
			get 
			{
				// Reads the state from theEntity, not from Entity, so a stub holding no entity
				// throws here instead of creating one.
				return TheRowState;
			}
			set 
			{
				// Passing a string that is not one of the four state names is accepted and has no
				// effect. So a misspelled or lowercase value, such as "modified", leaves the row
				// state as it was.
				TheRowState = value;
			}
		}
		
		#endregion
		#region esModifiedColumns
		
		/// <summary>
		/// The setter appends rather than replaces, so assigning the same list twice duplicates
		/// entries.
		/// </summary>
		private List<string> ModifiedColumns
		{
			get 
			{
				// Reads through Entity, so, unlike IncludeColumn, it creates an entity if none is
				// held. It returns the live list, not a copy.
				return this.Entity.es.ModifiedColumns;
			}
			set 
			{
				// List.AddRange throws ArgumentNullException when given null. Entries already in
				// the list are kept.
				this.Entity.es.ModifiedColumns.AddRange(value);
			}
		}
		
		#endregion		
		
		#region esExtraColumns
		
		/// <summary>
		/// Not serialized itself; _x_ExtraColumns below carries the same data as an array, because
		/// XmlSerializer cannot handle a Dictionary.
		/// </summary>
		[XmlIgnore]
		public Dictionary<string, object> esExtraColumns
		{
			get 
			{
				// Returns whatever GetExtraColumns yields for the current entity. The getter for
				// _x_ExtraColumns enumerates that same result.
				return this.Entity.GetExtraColumns();
			}
			set 
			{
				// Hands the dictionary straight to the entity. The stub keeps no reference of its
				// own.
				this.Entity.SetExtraColumns(value);
			}
		}
		
		#endregion		
		
		#region _x_ExtraColumns
		/// <summary>
		/// The array wrapper and each item share the element name _x_ExtraColumns. Key and Value in
		/// DictionaryEntry are typed object, so each value is written with its runtime type.
		/// </summary>
		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns", typeof(DictionaryEntry))]	
		public DictionaryEntry[] _x_ExtraColumns
		{
			get 
			{
				// Builds the array in the dictionary's enumeration order; an empty dictionary
				// gives a zero-length array, not null.
				Dictionary<string, object> extraColumns = this.Entity.GetExtraColumns();
				// The array is sized from Count before the loop, and the counter advances once per
				// pair. It ends exactly at Count, so every slot is filled.
				DictionaryEntry[] entries = new DictionaryEntry[extraColumns.Count];
				int counter = 0;
				
				// For example, a dictionary holding "A"→1 and "B"→"x" produces two entries, filled
				// at indexes 0 and 1, and the counter ends at 2.
				foreach (KeyValuePair<string, object> kvp in extraColumns)
				{
					DictionaryEntry entry = new DictionaryEntry();
					entry.Key = kvp.Key;
					entry.Value = kvp.Value;
					entries[counter] = entry;
					counter++;
				}
				return entries;
			}
			set 
			{
				// The setter builds a new dictionary from the array and passes it to
				// SetExtraColumns. It does not add to the dictionary the getter returns.
				Dictionary<string, object> extraColumns = new Dictionary<string, object>();
				// A null array throws NullReferenceException when value.Length is read. A key that
				// is not a string throws InvalidCastException from the cast below.
				for(int i = 0; i < value.Length; i++)
				{
					// Every value is stored as it was read; a repeated key throws ArgumentException
					// from Dictionary.Add.
					extraColumns.Add((string)value[i].Key, value[i].Value);
				}
				this.Entity.SetExtraColumns(extraColumns);
			}
		}	
		#endregion		
				
		#region Entity
		
		/// <summary>
		/// Lazily creates the entity when it is null so property setters never hit a null
		/// reference. The setter replaces both entity and theEntity.
		/// </summary>
		[XmlIgnore]
		public VWArchiv Entity
		{
		    get
			{
				// Creating the entity here lets a stub made without an entity, or set to null,
				// still accept column setters. This is the only place outside the constructors
				// that fills both fields.
				if (this.entity == null)
				{
					this.theEntity = this.entity = new VWArchiv();
				}
				
				return this.entity; 
			}
			// Accepts null. In that case both fields become null, and the next read of Entity
			// creates a fresh VWArchiv.
			set { this.theEntity = this.entity = value; }
		}
		
		#endregion

		#region Helper Properties
		
		protected string TheRowState
		{
			// Uses theEntity directly, so it depends on the constructors or the Entity property
			// having set that field first.
			get 
			{
				// Yields the esDataRowState name, for example "Added", which the setter matches
				// against literally.
				return this.theEntity.es.RowState.ToString();
			}
			set 
			{
				// Each branch calls AcceptChanges first to clear tracked modifications, then
				// forces the wanted state. Any string other than the four names is ignored and
				// leaves the state as it was.
				if (value == "Unchanged")
				{
					// Only accepts the changes, so the row ends up in whatever state AcceptChanges
					// leaves it in, with no state forced afterwards.
					this.theEntity.AcceptChanges();
				}
				else if( value == "Added")
				{
					this.theEntity.AcceptChanges();
					this.theEntity.es.RowState = esDataRowState.Added;
				}
				else if (value == "Modified")
				{
					this.theEntity.AcceptChanges();
					this.theEntity.es.RowState = esDataRowState.Modified;
				}
				else if (value == "Deleted")
				{
					this.theEntity.AcceptChanges();
					// MarkAsDeleted is called after AcceptChanges so the row is seen as an
					// unchanged row that was then deleted.
					this.theEntity.MarkAsDeleted();
				}
			}
		}

		/// <summary>
		/// Decides whether a column's value is emitted. In dirty-only mode a column must be in
		/// ModifiedColumns; otherwise every column is included unless the row is deleted, in which
		/// case all values read as null.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			// Starts false, so every path that does not explicitly set it excludes the column.
			bool include = false;

			// Dirty-only mode does not check IsDeleted. A deleted row still emits the values of
			// the columns in ModifiedColumns.
			if (this.dirtyColumnsOnly)
			{
				// ModifiedColumns may be null, so a null list simply means no column is included.
				if (this.theEntity.es.ModifiedColumns != null && 
					this.theEntity.es.ModifiedColumns.Contains(columnName))
				{
				    include = true;
				}
			}
			else
			{
			    // Outside dirty-only mode, the result is the same for every column: all included
			    // while the row is not deleted, all excluded once it is.
			    if (!this.theEntity.es.IsDeleted)
				{
				    include = true;
				}
			}

			// The result depends only on theEntity's current state, so a getter can return
			// different values before and after a change to the row state.
			return include;
		}
		
		#endregion
	}
}
