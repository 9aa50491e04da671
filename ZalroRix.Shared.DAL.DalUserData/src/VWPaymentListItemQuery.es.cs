/*
 * Supplies typed column handles for building dynamic queries over VWPaymentListItem. Each property
 * returns a new esQueryItem tied to this query, a column name string and an esSystemType. Because
 * every getter builds a new item, reading a property twice gives two separate objects; conditions
 * made from them reach this query through the this reference, not through a stored field. The
 * string passed to esQueryItem, not the property name, is what names the column, so renaming a
 * property leaves the column it refers to unchanged. The class is abstract and serializable; the
 * collection class creates the derived VWPaymentListItemQuery type.
 */
using System;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalShared;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esVWPaymentListItemQuery : esDynamicQuery
	{
		#region Convenience Properties
		
	    /// <summary>
	    /// First of four Guid-typed handles; the others are CategoryId, AccountId and
	    /// PaymentListId.
	    /// </summary>
	    public esQueryItem PaymentListItemId
	    {
            get { return new esQueryItem(this, "PaymentListItemId", esSystemType.Guid); }
	    }
	    
	    public esQueryItem CategoryId
	    {
            get { return new esQueryItem(this, "CategoryId", esSystemType.Guid); }
	    }
	    
	    public esQueryItem AccountId
	    {
            get { return new esQueryItem(this, "AccountId", esSystemType.Guid); }
	    }
	    
	    /// <summary>
	    /// Number is typed as String, so comparisons and ordering on it follow text rules, where
	    /// "10" sorts before "9".
	    /// </summary>
	    public esQueryItem Number
	    {
            get { return new esQueryItem(this, "Number", esSystemType.String); }
	    }
	    
	    /// <summary>
	    /// The property is named Bc but the column string is "BC"; the query uses the string, so
	    /// code searching for the column should look for "BC".
	    /// </summary>
	    public esQueryItem Bc
	    {
            get { return new esQueryItem(this, "BC", esSystemType.String); }
	    }
	    
	    /// <summary>
	    /// Type is Int32, while PaymentType further down is Int16; they are separate columns with
	    /// separate handles.
	    /// </summary>
	    public esQueryItem Type
	    {
            get { return new esQueryItem(this, "Type", esSystemType.Int32); }
	    }
	    
	    public esQueryItem Description
	    {
            get { return new esQueryItem(this, "Description", esSystemType.String); }
	    }
	    
	    /// <summary>
	    /// HolderAddr1 to HolderAddr4 form a numbered group of String columns; the same four-part
	    /// pattern repeats for the Ben and Bank prefixes.
	    /// </summary>
	    public esQueryItem HolderAddr1
	    {
            get { return new esQueryItem(this, "HolderAddr1", esSystemType.String); }
	    }
	    
	    public esQueryItem HolderAddr2
	    {
            get { return new esQueryItem(this, "HolderAddr2", esSystemType.String); }
	    }
	    
	    public esQueryItem HolderAddr3
	    {
            get { return new esQueryItem(this, "HolderAddr3", esSystemType.String); }
	    }
	    
	    public esQueryItem HolderAddr4
	    {
            get { return new esQueryItem(this, "HolderAddr4", esSystemType.String); }
	    }
	    
	    /// <summary>
	    /// This is the only Int16-typed handle in the class, so values compared against it must fit
	    /// that range.
	    /// </summary>
	    public esQueryItem PaymentType
	    {
            get { return new esQueryItem(this, "PaymentType", esSystemType.Int16); }
	    }
	    
	    /// <summary>
	    /// This is the only Double-typed handle in the class.
	    /// </summary>
	    public esQueryItem Amount
	    {
            get { return new esQueryItem(this, "Amount", esSystemType.Double); }
	    }
	    
	    public esQueryItem BenAccount
	    {
            get { return new esQueryItem(this, "BenAccount", esSystemType.String); }
	    }
	    
	    public esQueryItem BenAddr1
	    {
            get { return new esQueryItem(this, "BenAddr1", esSystemType.String); }
	    }
	    
	    public esQueryItem BenAddr2
	    {
            get { return new esQueryItem(this, "BenAddr2", esSystemType.String); }
	    }
	    
	    public esQueryItem BenAddr3
	    {
            get { return new esQueryItem(this, "BenAddr3", esSystemType.String); }
	    }
	    
	    public esQueryItem BenAddr4
	    {
            get { return new esQueryItem(this, "BenAddr4", esSystemType.String); }
	    }
	    
	    public esQueryItem BankAccount
	    {
            get { return new esQueryItem(this, "BankAccount", esSystemType.String); }
	    }
	    
	    public esQueryItem BankBIC
	    {
            get { return new esQueryItem(this, "BankBIC", esSystemType.String); }
	    }
	    
	    /// <summary>
	    /// BankBC is Int32, unlike Bc, which is String; the two handles are not interchangeable in
	    /// conditions.
	    /// </summary>
	    public esQueryItem BankBC
	    {
            get { return new esQueryItem(this, "BankBC", esSystemType.Int32); }
	    }
	    
	    public esQueryItem BankAddr1
	    {
            get { return new esQueryItem(this, "BankAddr1", esSystemType.String); }
	    }
	    
	    public esQueryItem BankAddr2
	    {
            get { return new esQueryItem(this, "BankAddr2", esSystemType.String); }
	    }
	    
	    public esQueryItem BankAddr3
	    {
            get { return new esQueryItem(this, "BankAddr3", esSystemType.String); }
	    }
	    
	    public esQueryItem BankAddr4
	    {
            get { return new esQueryItem(this, "BankAddr4", esSystemType.String); }
	    }
	    
		public esQueryItem BankInstruction
		{
			get { return new esQueryItem(this, "BankInstruction", esSystemType.String); }
		}
	    
	    public esQueryItem Bookingtext
	    {
            get { return new esQueryItem(this, "Bookingtext", esSystemType.String); }
	    }
	    
	    public esQueryItem ComReference
	    {
            get { return new esQueryItem(this, "ComReference", esSystemType.String); }
	    }
	    
	    public esQueryItem Message
	    {
            get { return new esQueryItem(this, "Message", esSystemType.String); }
	    }
	    
	    /// <summary>
	    /// Abroad is the only Boolean-typed handle here.
	    /// </summary>
	    public esQueryItem Abroad
	    {
            get { return new esQueryItem(this, "Abroad", esSystemType.Boolean); }
	    }
	    
	    public esQueryItem Currency
	    {
            get { return new esQueryItem(this, "Currency", esSystemType.String); }
	    }
	    
	    public esQueryItem Country
	    {
            get { return new esQueryItem(this, "Country", esSystemType.String); }
	    }
	    
	    public esQueryItem Flag
	    {
            get { return new esQueryItem(this, "Flag", esSystemType.Int32); }
	    }
	    
	    /// <summary>
	    /// QRManuallyCreated is typed Int32, not Boolean like Abroad, so conditions on it compare
	    /// numbers.
	    /// </summary>
	    public esQueryItem QRManuallyCreated
	    {
            get { return new esQueryItem(this, "QRManuallyCreated", esSystemType.Int32); }
	    }
	    
	    /// <summary>
	    /// CategoryName is a String column kept beside the Guid CategoryId; each gets its own
	    /// handle.
	    /// </summary>
	    public esQueryItem CategoryName
	    {
            get { return new esQueryItem(this, "CategoryName", esSystemType.String); }
	    }
	    
	    /// <summary>
	    /// CMFibuSoll and CMFibuHaben are a pair of String columns used through separate handles.
	    /// </summary>
	    public esQueryItem CMFibuSoll
	    {
            get { return new esQueryItem(this, "CMFibuSoll", esSystemType.String); }
	    }
	    
	    public esQueryItem CMFibuHaben
	    {
            get { return new esQueryItem(this, "CMFibuHaben", esSystemType.String); }
	    }
	    
		/// <summary>
		/// PaymentListId is the fourth and last Guid-typed handle.
		/// </summary>
		public esQueryItem PaymentListId
		{
			get { return new esQueryItem(this, "PaymentListId", esSystemType.Guid); }
		}
	    
	    /// <summary>
	    /// From HolderName on, Holder columns also come as named parts (StrtNm, BldgNb, PstCd,
	    /// TwnNm, AdrLine1, AdrLine2, Ctry), separate from HolderAddr1 to HolderAddr4.
	    /// </summary>
	    public esQueryItem HolderName
	    {
            get { return new esQueryItem(this, "HolderName", esSystemType.String); }
	    }
	    
	    public esQueryItem QRCode
	    {
            get { return new esQueryItem(this, "QRCode", esSystemType.String); }
	    }
	    
	    public esQueryItem HolderStrtNm
	    {
            get { return new esQueryItem(this, "HolderStrtNm", esSystemType.String); }
	    }
	    
	    public esQueryItem HolderBldgNb
	    {
            get { return new esQueryItem(this, "HolderBldgNb", esSystemType.String); }
	    }
	    
	    public esQueryItem HolderPstCd
	    {
            get { return new esQueryItem(this, "HolderPstCd", esSystemType.String); }
	    }
	    
	    public esQueryItem HolderTwnNm
	    {
            get { return new esQueryItem(this, "HolderTwnNm", esSystemType.String); }
	    }
	    
	    public esQueryItem HolderAdrLine1
	    {
            get { return new esQueryItem(this, "HolderAdrLine1", esSystemType.String); }
	    }
	    
	    public esQueryItem HolderAdrLine2
	    {
            get { return new esQueryItem(this, "HolderAdrLine2", esSystemType.String); }
	    }
	    
	    public esQueryItem HolderCtry
	    {
            get { return new esQueryItem(this, "HolderCtry", esSystemType.String); }
	    }
	    
	    /// <summary>
	    /// HolderAddressType, BenAddressType and BankAddressType are Int32 handles, one for each
	    /// prefix group.
	    /// </summary>
	    public esQueryItem HolderAddressType
	    {
            get { return new esQueryItem(this, "HolderAddressType", esSystemType.Int32); }
	    }
	    
	    public esQueryItem BenAddressType
	    {
            get { return new esQueryItem(this, "BenAddressType", esSystemType.Int32); }
	    }
	    
	    public esQueryItem BankAddressType
	    {
            get { return new esQueryItem(this, "BankAddressType", esSystemType.Int32); }
	    }
	    
	    /// <summary>
	    /// The Ben group repeats the Holder set of named parts, all typed as String.
	    /// </summary>
	    public esQueryItem BenName
	    {
            get { return new esQueryItem(this, "BenName", esSystemType.String); }
	    }
	    
	    public esQueryItem BenStrtNm
	    {
            get { return new esQueryItem(this, "BenStrtNm", esSystemType.String); }
	    }
	    
	    public esQueryItem BenBldgNb
	    {
            get { return new esQueryItem(this, "BenBldgNb", esSystemType.String); }
	    }
	    
	    public esQueryItem BenPstCd
	    {
            get { return new esQueryItem(this, "BenPstCd", esSystemType.String); }
	    }
	    
	    public esQueryItem BenTwnNm
	    {
            get { return new esQueryItem(this, "BenTwnNm", esSystemType.String); }
	    }
	    
	    public esQueryItem BenAdrLine1
	    {
            get { return new esQueryItem(this, "BenAdrLine1", esSystemType.String); }
	    }
	    
	    public esQueryItem BenAdrLine2
	    {
            get { return new esQueryItem(this, "BenAdrLine2", esSystemType.String); }
	    }
	    
	    public esQueryItem BenCtry
	    {
            get { return new esQueryItem(this, "BenCtry", esSystemType.String); }
	    }
	    
	    /// <summary>
	    /// The Bank group repeats the same named-part pattern; BankCtry closes the list.
	    /// </summary>
	    public esQueryItem BankName
	    {
            get { return new esQueryItem(this, "BankName", esSystemType.String); }
	    }
	    
	    public esQueryItem BankStrtNm
	    {
            get { return new esQueryItem(this, "BankStrtNm", esSystemType.String); }
	    }
	    
	    public esQueryItem BankBldgNb
	    {
            get { return new esQueryItem(this, "BankBldgNb", esSystemType.String); }
	    }
	    
	    public esQueryItem BankPstCd
	    {
            get { return new esQueryItem(this, "BankPstCd", esSystemType.String); }
	    }
	    
	    public esQueryItem BankTwnNm
	    {
            get { return new esQueryItem(this, "BankTwnNm", esSystemType.String); }
	    }
	    
	    public esQueryItem BankAdrLine1
	    {
            get { return new esQueryItem(this, "BankAdrLine1", esSystemType.String); }
	    }
	    
	    public esQueryItem BankAdrLine2
	    {
            get { return new esQueryItem(this, "BankAdrLine2", esSystemType.String); }
	    }
	    
	    public esQueryItem BankCtry
	    {
            get { return new esQueryItem(this, "BankCtry", esSystemType.String); }
	    }
	    #endregion
		
	    /// <summary>
	    /// Returns the same metadata as the collection class's Meta, so the query and the
	    /// collection resolve columns against one source.
	    /// </summary>
	    protected override IMetadata Meta
	    {
            get { return VWPaymentListItemMetadata.Meta(); }
        }
	}
}
