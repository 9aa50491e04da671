/*
 * Wraps a VWPaymentListItem entity, and collections of them, in serializable classes that XML
 * serialization reads and writes through public properties. Each column property reads through to
 * the wrapped entity, but returns null when IncludeColumn rejects the column. In dirty-columns
 * mode a column passes only if it is in the entity's ModifiedColumns list; otherwise every column
 * passes unless the entity is marked deleted. Setters write straight to the entity, and esRowState
 * sets the row state from a string. The collection stub picks entities by row state, appends
 * deleted ones, and builds a VWPaymentListItemCollection on demand by attaching each stub's
 * entity.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
[Serializable]
[System.Xml.Serialization.XmlType(TypeName = @"VWPaymentListItemProxyStub")]
public class VWPaymentListItemProxyStub
{
	/// <summary>
	/// Typed reference to the wrapped entity. Every constructor and the Entity setter assign it
	/// together with theEntity, so both always point at the same object.
	/// </summary>
	[System.NonSerialized]
	[System.Xml.Serialization.XmlIgnore]
	[System.CLSCompliant(false)]
	public VWPaymentListItem entity;

	/// <summary>
	/// The same object typed as esEntity. TheRowState and IncludeColumn read this field directly,
	/// so they skip the lazy creation that the Entity getter performs.
	/// </summary>
	[System.NonSerialized]
	[System.Xml.Serialization.XmlIgnore]
	[System.CLSCompliant(false)]
	protected esEntity theEntity = null;

	/// <summary>
	/// Defaults to false. When true, property getters return only the columns the entity reports as
	/// modified, and null for the rest.
	/// </summary>
	[System.NonSerialized]
	[System.Xml.Serialization.XmlIgnore]
	protected bool dirtyColumnsOnly = false;


	/// <summary>
	/// Starts with a fresh, empty entity that the property setters fill in one column at a time.
	/// </summary>
	public VWPaymentListItemProxyStub()
	{
		this.theEntity = this.entity = new VWPaymentListItem();
	}

	/// <summary>
	/// Wraps an existing entity with dirtyColumnsOnly left false, so every column is returned
	/// unless the entity is marked deleted.
	/// </summary>
	public VWPaymentListItemProxyStub(VWPaymentListItem obj)
	{
		this.theEntity = this.entity = obj;		
	}

	/// <summary>
	/// Wraps an existing entity. With dirtyColumnsOnly set, unmodified columns read back as null.
	/// </summary>
	public VWPaymentListItemProxyStub(VWPaymentListItem obj, bool dirtyColumnsOnly)
	{
		this.theEntity = this.entity = obj;
		this.dirtyColumnsOnly = dirtyColumnsOnly;
	}

	/// <summary>
	/// Returns Entity rather than the field, so a stub whose entity is null converts to a newly
	/// created empty entity. Converting a null stub throws NullReferenceException when Entity is
	/// accessed.
	/// </summary>
	static public implicit operator VWPaymentListItem(VWPaymentListItemProxyStub entity)
	{
		return entity.Entity;
	}

	public System.Type GetEntityType()
	{
		return typeof(VWPaymentListItem);
	}

	/// <summary>
	/// Every column property follows this pattern. The getter returns the entity's value only when
	/// IncludeColumn accepts the column, so a filtered-out column and a real null look the same to
	/// the reader. The setter ignores dirtyColumnsOnly and always writes to the entity.
	/// </summary>
	public System.Nullable<System.Guid> PaymentListItemId
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.PaymentListItemId))
				return this.Entity.PaymentListItemId;
			return null;
		}
		set
		{
			this.Entity.PaymentListItemId = value;
		}
	}
	public System.Nullable<System.Guid> CategoryId
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.CategoryId))
				return this.Entity.CategoryId;
			return null;
		}
		set
		{
			this.Entity.CategoryId = value;
		}
	}
	public System.Nullable<System.Guid> AccountId
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.AccountId))
				return this.Entity.AccountId;
			return null;
		}
		set
		{
			this.Entity.AccountId = value;
		}
	}
	public System.String Number
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.Number))
				return this.Entity.Number;
			return null;
		}
		set
		{
			this.Entity.Number = value;
		}
	}
	public System.String Bc
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.Bc))
				return this.Entity.Bc;
			return null;
		}
		set
		{
			this.Entity.Bc = value;
		}
	}
	/// <summary>
	/// Same read-through pattern. An excluded column yields a null int even though the entity may
	/// hold a number.
	/// </summary>
	public System.Nullable<System.Int32> Type
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.Type))
				return this.Entity.Type;
			return null;
		}
		set
		{
			this.Entity.Type = value;
		}
	}
	public System.String Description
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.Description))
				return this.Entity.Description;
			return null;
		}
		set
		{
			this.Entity.Description = value;
		}
	}
	public System.String HolderAddr1
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.HolderAddr1))
				return this.Entity.HolderAddr1;
			return null;
		}
		set
		{
			this.Entity.HolderAddr1 = value;
		}
	}
	public System.String HolderAddr2
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.HolderAddr2))
				return this.Entity.HolderAddr2;
			return null;
		}
		set
		{
			this.Entity.HolderAddr2 = value;
		}
	}
	public System.String HolderAddr3
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.HolderAddr3))
				return this.Entity.HolderAddr3;
			return null;
		}
		set
		{
			this.Entity.HolderAddr3 = value;
		}
	}
	public System.String HolderAddr4
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.HolderAddr4))
				return this.Entity.HolderAddr4;
			return null;
		}
		set
		{
			this.Entity.HolderAddr4 = value;
		}
	}
	public System.Nullable<System.Int16> PaymentType
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.PaymentType))
				return this.Entity.PaymentType;
			return null;
		}
		set
		{
			this.Entity.PaymentType = value;
		}
	}
	/// <summary>
	/// Same pattern for the decimal amount. With dirtyColumnsOnly set and Amount unmodified, this
	/// returns null, not the stored value.
	/// </summary>
	public System.Nullable<System.Decimal> Amount
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.Amount))
				return this.Entity.Amount;
			return null;
		}
		set
		{
			this.Entity.Amount = value;
		}
	}
	public System.String BenAccount
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BenAccount))
				return this.Entity.BenAccount;
			return null;
		}
		set
		{
			this.Entity.BenAccount = value;
		}
	}
	public System.String BenAddr1
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BenAddr1))
				return this.Entity.BenAddr1;
			return null;
		}
		set
		{
			this.Entity.BenAddr1 = value;
		}
	}
	public System.String BenAddr2
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BenAddr2))
				return this.Entity.BenAddr2;
			return null;
		}
		set
		{
			this.Entity.BenAddr2 = value;
		}
	}
	public System.String BenAddr3
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BenAddr3))
				return this.Entity.BenAddr3;
			return null;
		}
		set
		{
			this.Entity.BenAddr3 = value;
		}
	}
	public System.String BenAddr4
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BenAddr4))
				return this.Entity.BenAddr4;
			return null;
		}
		set
		{
			this.Entity.BenAddr4 = value;
		}
	}
	public System.String BankAccount
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BankAccount))
				return this.Entity.BankAccount;
			return null;
		}
		set
		{
			this.Entity.BankAccount = value;
		}
	}
	public System.String BankBIC
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BankBIC))
				return this.Entity.BankBIC;
			return null;
		}
		set
		{
			this.Entity.BankBIC = value;
		}
	}
	public System.Nullable<System.Int32> BankBC
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BankBC))
				return this.Entity.BankBC;
			return null;
		}
		set
		{
			this.Entity.BankBC = value;
		}
	}
	public System.String BankAddr1
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BankAddr1))
				return this.Entity.BankAddr1;
			return null;
		}
		set
		{
			this.Entity.BankAddr1 = value;
		}
	}
	public System.String BankAddr2
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BankAddr2))
				return this.Entity.BankAddr2;
			return null;
		}
		set
		{
			this.Entity.BankAddr2 = value;
		}
	}
	public System.String BankAddr3
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BankAddr3))
				return this.Entity.BankAddr3;
			return null;
		}
		set
		{
			this.Entity.BankAddr3 = value;
		}
	}
	public System.String BankAddr4
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BankAddr4))
				return this.Entity.BankAddr4;
			return null;
		}
		set
		{
			this.Entity.BankAddr4 = value;
		}
	}
	public System.String BankInstruction
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BankInstruction))
				return this.Entity.BankInstruction;
			return null;
		}
		set
		{
			this.Entity.BankInstruction = value;
		}
	}
	public System.String Bookingtext
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.Bookingtext))
				return this.Entity.Bookingtext;
			return null;
		}
		set
		{
			this.Entity.Bookingtext = value;
		}
	}
	public System.String ComReference
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.ComReference))
				return this.Entity.ComReference;
			return null;
		}
		set
		{
			this.Entity.ComReference = value;
		}
	}
	public System.String Message
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.Message))
				return this.Entity.Message;
			return null;
		}
		set
		{
			this.Entity.Message = value;
		}
	}
	public System.Nullable<System.Boolean> Abroad
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.Abroad))
				return this.Entity.Abroad;
			return null;
		}
		set
		{
			this.Entity.Abroad = value;
		}
	}
	public System.String Currency
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.Currency))
				return this.Entity.Currency;
			return null;
		}
		set
		{
			this.Entity.Currency = value;
		}
	}
	public System.String Country
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.Country))
				return this.Entity.Country;
			return null;
		}
		set
		{
			this.Entity.Country = value;
		}
	}
	public System.Nullable<System.Int32> Flag
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.Flag))
				return this.Entity.Flag;
			return null;
		}
		set
		{
			this.Entity.Flag = value;
		}
	}
	public System.Nullable<System.Int32> QRManuallyCreated
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.QRManuallyCreated))
				return this.Entity.QRManuallyCreated;
			return null;
		}
		set
		{
			this.Entity.QRManuallyCreated = value;
		}
	}
	public System.String CategoryName
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.CategoryName))
				return this.Entity.CategoryName;
			return null;
		}
		set
		{
			this.Entity.CategoryName = value;
		}
	}
	public System.String CMFibuSoll
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.CMFibuSoll))
				return this.Entity.CMFibuSoll;
			return null;
		}
		set
		{
			this.Entity.CMFibuSoll = value;
		}
	}
	public System.String CMFibuHaben
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.CMFibuHaben))
				return this.Entity.CMFibuHaben;
			return null;
		}
		set
		{
			this.Entity.CMFibuHaben = value;
		}
	}
	public System.Nullable<System.Guid> PaymentListId
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.PaymentListId))
				return this.Entity.PaymentListId;
			return null;
		}
		set
		{
			this.Entity.PaymentListId = value;
		}
	}
	public System.String HolderName
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.HolderName))
				return this.Entity.HolderName;
			return null;
		}
		set
		{
			this.Entity.HolderName = value;
		}
	}
	public System.String QRCode
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.QRCode))
				return this.Entity.QRCode;
			return null;
		}
		set
		{
			this.Entity.QRCode = value;
		}
	}
	public System.String HolderStrtNm
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.HolderStrtNm))
				return this.Entity.HolderStrtNm;
			return null;
		}
		set
		{
			this.Entity.HolderStrtNm = value;
		}
	}
	public System.String HolderBldgNb
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.HolderBldgNb))
				return this.Entity.HolderBldgNb;
			return null;
		}
		set
		{
			this.Entity.HolderBldgNb = value;
		}
	}
	public System.String HolderPstCd
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.HolderPstCd))
				return this.Entity.HolderPstCd;
			return null;
		}
		set
		{
			this.Entity.HolderPstCd = value;
		}
	}
	public System.String HolderTwnNm
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.HolderTwnNm))
				return this.Entity.HolderTwnNm;
			return null;
		}
		set
		{
			this.Entity.HolderTwnNm = value;
		}
	}
	public System.String HolderAdrLine1
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.HolderAdrLine1))
				return this.Entity.HolderAdrLine1;
			return null;
		}
		set
		{
			this.Entity.HolderAdrLine1 = value;
		}
	}
	public System.String HolderAdrLine2
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.HolderAdrLine2))
				return this.Entity.HolderAdrLine2;
			return null;
		}
		set
		{
			this.Entity.HolderAdrLine2 = value;
		}
	}
	public System.String HolderCtry
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.HolderCtry))
				return this.Entity.HolderCtry;
			return null;
		}
		set
		{
			this.Entity.HolderCtry = value;
		}
	}
	public System.Nullable<System.Int32> HolderAddressType
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.HolderAddressType))
				return (System.Int32)this.Entity.HolderAddressType;
			return null;
		}
		// A null value, sent when the column is left out, keeps the entity's address type. The enum
		// cast does not check that the number is a defined AddressType member.
		set
		{
			if (value.HasValue)
				this.Entity.HolderAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)value.Value;
		}
	}
	/// <summary>
	/// This follows the same int-to-AddressType round trip as HolderAddressType, null included.
	/// </summary>
	public System.Nullable<System.Int32> BenAddressType
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BenAddressType))
				return (System.Int32)this.Entity.BenAddressType;
			return null;
		}
		set
		{
			if (value.HasValue)
				this.Entity.BenAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)value.Value;
		}
	}
	/// <summary>
	/// This also follows the same int-to-AddressType round trip as HolderAddressType, null included.
	/// </summary>
	public System.Nullable<System.Int32> BankAddressType
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BankAddressType))
				return (System.Int32)this.Entity.BankAddressType;
			return null;
		}
		set
		{
			if (value.HasValue)
				this.Entity.BankAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)value.Value;
		}
	}
	public System.String BenName
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BenName))
				return this.Entity.BenName;
			return null;
		}
		set
		{
			this.Entity.BenName = value;
		}
	}
	public System.String BenStrtNm
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BenStrtNm))
				return this.Entity.BenStrtNm;
			return null;
		}
		set
		{
			this.Entity.BenStrtNm = value;
		}
	}
	public System.String BenBldgNb
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BenBldgNb))
				return this.Entity.BenBldgNb;
			return null;
		}
		set
		{
			this.Entity.BenBldgNb = value;
		}
	}
	public System.String BenPstCd
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BenPstCd))
				return this.Entity.BenPstCd;
			return null;
		}
		set
		{
			this.Entity.BenPstCd = value;
		}
	}
	public System.String BenTwnNm
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BenTwnNm))
				return this.Entity.BenTwnNm;
			return null;
		}
		set
		{
			this.Entity.BenTwnNm = value;
		}
	}
	public System.String BenAdrLine1
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BenAdrLine1))
				return this.Entity.BenAdrLine1;
			return null;
		}
		set
		{
			this.Entity.BenAdrLine1 = value;
		}
	}
	public System.String BenAdrLine2
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BenAdrLine2))
				return this.Entity.BenAdrLine2;
			return null;
		}
		set
		{
			this.Entity.BenAdrLine2 = value;
		}
	}
	public System.String BenCtry
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BenCtry))
				return this.Entity.BenCtry;
			return null;
		}
		set
		{
			this.Entity.BenCtry = value;
		}
	}
	public System.String BankName
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BankName))
				return this.Entity.BankName;
			return null;
		}
		set
		{
			this.Entity.BankName = value;
		}
	}
	public System.String BankStrtNm
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BankStrtNm))
				return this.Entity.BankStrtNm;
			return null;
		}
		set
		{
			this.Entity.BankStrtNm = value;
		}
	}
	public System.String BankBldgNb
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BankBldgNb))
				return this.Entity.BankBldgNb;
			return null;
		}
		set
		{
			this.Entity.BankBldgNb = value;
		}
	}
	public System.String BankPstCd
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BankPstCd))
				return this.Entity.BankPstCd;
			return null;
		}
		set
		{
			this.Entity.BankPstCd = value;
		}
	}
	public System.String BankTwnNm
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BankTwnNm))
				return this.Entity.BankTwnNm;
			return null;
		}
		set
		{
			this.Entity.BankTwnNm = value;
		}
	}
	public System.String BankAdrLine1
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BankAdrLine1))
				return this.Entity.BankAdrLine1;
			return null;
		}
		set
		{
			this.Entity.BankAdrLine1 = value;
		}
	}
	public System.String BankAdrLine2
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BankAdrLine2))
				return this.Entity.BankAdrLine2;
			return null;
		}
		set
		{
			this.Entity.BankAdrLine2 = value;
		}
	}
	public System.String BankCtry
	{
		get
		{
			if (this.IncludeColumn(VWPaymentListItemMetadata.ColumnNames.BankCtry))
				return this.Entity.BankCtry;
			return null;
		}
		set
		{
			this.Entity.BankCtry = value;
		}
	}

	/// <summary>
	/// Exposes the row state as text so it travels as a plain string. Setting it goes through
	/// TheRowState, which resets change tracking before applying the new state.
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

    /// <summary>
    /// The getter hands back the entity's own list. The setter appends with AddRange instead of
    /// replacing, so entries already in the list stay.
    /// </summary>
    private List<string> ModifiedColumns
	{
		get
		{
			return Entity.es.ModifiedColumns;
		}
		set
		{
			Entity.es.ModifiedColumns.AddRange(value);
		}
	}

	/// <summary>
	/// Gets ot Sets the ExtraColumns.
	/// </summary>
	[System.Xml.Serialization.XmlIgnore]
	public Dictionary<System.String, object> esExtraColumns
	{
		// Excluded from XML, so extra columns travel only through _x_ExtraColumns below.
		get
		{
			return this.Entity.GetExtraColumns();
		}
		set
		{
			this.Entity.SetExtraColumns(value);
		}
	}

	/// <summary>
	/// Used internally for serializing and deserialzing the collection of extra columns.
	/// </summary>
	[System.Xml.Serialization.XmlArray("_x_ExtraColumns")]
	[System.Xml.Serialization.XmlArrayItem("_x_ExtraColumns", typeof(System.Collections.DictionaryEntry))]
	public System.Collections.DictionaryEntry[] _x_ExtraColumns
	{
		// Copies the extra-column dictionary into an array of DictionaryEntry, a form
		// XmlSerializer can write where a generic Dictionary cannot. For example, two extra
		// columns give an array of length 2, filled at indexes 0 and 1 in the dictionary's
		// enumeration order.
		get
		{
			Dictionary<System.String, object> extraColumns = this.Entity.GetExtraColumns();

			// Sized to the current count, so each slot is filled exactly once by the loop.
			System.Collections.DictionaryEntry[] array = new System.Collections.DictionaryEntry[extraColumns.Count];

			int count = 0;
			foreach(KeyValuePair<System.String, object> kvp in extraColumns)
			{
				System.Collections.DictionaryEntry entry = new System.Collections.DictionaryEntry();
				entry.Key = kvp.Key;
				entry.Value = kvp.Value;
				array[count++] = entry;
			}
			return array;
		}
		set
		{
			// Builds a new dictionary rather than adding to the existing one, so the array fully
			// replaces the entity's extra columns. An empty array leaves the entity with none. A
			// null array throws when value.Length is read.
			Dictionary<System.String, object> extraColumns = new Dictionary<System.String, object>();

			for(int i = 0; i < value.Length; i++)
			{
				// Every extra column value is stored as it was read. A repeated key throws
				// ArgumentException from Add.
				extraColumns.Add((System.String) value[i].Key, value[i].Value);
			}

			// Hands the rebuilt set to the entity in a single call, after every entry has been
			// added.
			Entity.SetExtraColumns(extraColumns);
		}
	}

	[System.Xml.Serialization.XmlIgnore]
	public VWPaymentListItem Entity
	{
		// Creates an entity on first access when none is held and stores it in both fields. Later
		// property calls, and IncludeColumn through theEntity, then all see the same object.
		get
		{
			if(this.entity == null)
			{
				this.theEntity = this.entity = new VWPaymentListItem();
			}
			return this.entity; 
		}
		// Both fields are replaced, so row state and column filtering use the new entity.
		set
		{
			this.theEntity = this.entity = value;
		}
	}
	
	/// <summary>
	/// Used internally for retrieving and assigning the rowstate.
	/// </summary>
	protected string TheRowState
	{
		get
		{
			// Gives the esDataRowState member name, such as "Modified", which is the same text the
			// setter below matches.
			return this.theEntity.es.RowState.ToString();
		}
		set
		{
			// Matches the exact member names, and the match is case sensitive. Any other text,
			// such as "modified" or "Detached", falls to default and leaves the entity as it was.
			switch (value)
			{
				case "Unchanged":
					// Accepting changes is enough to leave the row in the Unchanged state.
					this.theEntity.AcceptChanges();
					break;
				case "Added":
					// Changes are accepted first, so the entity starts from an accepted row before
					// being forced to Added.
					this.theEntity.AcceptChanges();
					this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
					break;
				case "Modified":
					// Accepting first, then forcing Modified, gives a modified row whose pending
					// changes were already accepted.
					this.theEntity.AcceptChanges();
					this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
					break;
				case "Deleted":
					// Changes are accepted before MarkAsDeleted, so the deletion is the only
					// pending change on the row.
					this.theEntity.AcceptChanges();
					this.theEntity.MarkAsDeleted();
					break;
				default:
					break;
			}
		}
	}

	/// <summary>
	/// Used internally to determine if a column in the collection should be excluded from serialization.
	/// </summary>
	protected bool IncludeColumn(string columnName)
	{
		// Example: with dirtyColumnsOnly true and ModifiedColumns holding only "Amount", Amount is
		// included and Number is not. With dirtyColumnsOnly false, a deleted entity has every
		// column excluded, so all getters return null. In dirty mode the deleted flag is not
		// checked at all.
		bool includeColumn = false;
		if (this.dirtyColumnsOnly)
		{
			// A null ModifiedColumns list counts as no modified columns, so every column is
			// excluded.
			if ((this.theEntity.es.ModifiedColumns != null) && this.theEntity.es.ModifiedColumns.Contains(columnName))
			{
				includeColumn = true;
			}
		}
		else
		{
			if (!this.theEntity.es.IsDeleted)
			{
				includeColumn = true;
			}
		}

		return includeColumn;
	}
}

[Serializable]
[System.Xml.Serialization.XmlType(TypeName = @"VWPaymentListItemCollectionProxyStub")]
public class VWPaymentListItemCollectionProxyStub
{
	/// <summary>
	/// Cached result of GetCollection. It is excluded from serialization, so after deserialization
	/// it is rebuilt from Collection.
	/// </summary>
	[System.NonSerialized]
	[System.Xml.Serialization.XmlIgnore]
	private VWPaymentListItemCollection _coll;
	/// <summary>
	/// The serialized list of item stubs, holding live rows first and deleted rows after them.
	/// </summary>
	public List<VWPaymentListItemProxyStub> Collection = new List<VWPaymentListItemProxyStub>();

	/// <summary>
	/// Creates an empty stub with no items.
	/// </summary>
	protected VWPaymentListItemCollectionProxyStub() { }

	/// <summary>
	/// Includes every unchanged, added and modified row, plus deleted ones, with all columns.
	/// </summary>
	public VWPaymentListItemCollectionProxyStub(esEntityCollection<VWPaymentListItem> coll)
			: this(coll, false, false)
	{ }

	/// <summary>
	/// Passes dirtyColumnsOnly as false, so the selected rows carry all their columns.
	/// </summary>
	public VWPaymentListItemCollectionProxyStub(esEntityCollection<VWPaymentListItem> coll, bool dirtyRowsOnly)
		: this(coll, dirtyRowsOnly, false)
	{ }

	/// <summary>
	/// Delegates to GetCollection, so repeated conversions of the same stub return the same cached
	/// collection.
	/// </summary>
	static public implicit operator VWPaymentListItemCollection(VWPaymentListItemCollectionProxyStub proxyStubCollection)
	{
		return proxyStubCollection.GetCollection();
	}

	public System.Type GetEntityType()
	{
		return typeof(VWPaymentListItem);
	}

	/// <summary>
	/// Example: rows that are Unchanged, Modified and Added, with dirtyRowsOnly true, give two
	/// stubs, one for the Modified row and one for the Added row. With dirtyRowsOnly false the same
	/// rows give three stubs.
	/// </summary>
	public VWPaymentListItemCollectionProxyStub(esEntityCollection<VWPaymentListItem> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
	{
        foreach (VWPaymentListItem entity in coll)
		{
			// Only Unchanged depends on dirtyRowsOnly. Added and Modified rows are always kept,
			// and any other state is skipped in this loop.
			switch (entity.RowState)
			{
				case EntitySpaces.Interfaces.esDataRowState.Unchanged:
					if (!dirtyRowsOnly)
					{
						this.Collection.Add(new VWPaymentListItemProxyStub(entity, dirtyColumnsOnly));
					}
					break;

				case EntitySpaces.Interfaces.esDataRowState.Added:
				case EntitySpaces.Interfaces.esDataRowState.Modified:
					this.Collection.Add(new VWPaymentListItemProxyStub(entity, dirtyColumnsOnly));
					break;

				default:
					break;
			}
		}

		// Gets all of the items in this collection that have been marked for deletion
		if (coll.es.DeletedEntities != null)
		{
			// Deleted entities are added whatever dirtyRowsOnly says. When dirtyColumnsOnly is
			// false, IncludeColumn excludes all of their columns, so their properties read as
			// null.
			foreach (VWPaymentListItem entity in coll.es.DeletedEntities)
			{
				this.Collection.Add(new VWPaymentListItemProxyStub(entity, dirtyColumnsOnly));
			}
		}
	}

	/// <summary>
	/// Builds the collection only once and then returns the cached instance. Stubs added to
	/// Collection after the first call are not attached to it.
	/// </summary>
	public VWPaymentListItemCollection GetCollection()
	{
		if(this._coll == null)
		{
			this._coll = new VWPaymentListItemCollection();
			foreach(VWPaymentListItemProxyStub proxyStub in this.Collection)
			{
				// Reading Entity creates an empty entity for any stub that holds none, so every
				// stub attaches an object.
				this._coll.AttachEntity(proxyStub.Entity);
			}
		}

		return this._coll;
	}

}

}
