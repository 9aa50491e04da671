/*
 * Exposes each column the payment query can filter, sort or select as an esQueryItem, so callers
 * build EntitySpaces dynamic queries from typed column handles. Every column property builds a
 * fresh item from three parts: this query as owner, a column name string, and an esSystemType that
 * sets how values compared against that column are typed. The metadata comes from the same
 * VWPayPaymentMetadata source the collection uses, so both work from one column schema.
 */
#region Using directives

using System;
using System.Data.Common;
using System.ComponentModel;

using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;



#endregion

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// The class is abstract and holds no load or save logic of its own, only the metadata link and
	/// the typed column accessors.
	/// </summary>
	[Serializable]
	abstract public class esVWPayPaymentQuery : esDynamicQuery
	{
        #region Protected Properties

        protected override IMetadata Meta
        {
            // Meta() is called on each read rather than cached here, and
            // esVWPayPaymentCollection.Meta returns the same source.
            get { return ZalroRix.Shared.DAL.DalUserData.VWPayPaymentMetadata.Meta(); }
        }

        #endregion        

		#region PayPaymentId
		
		/// <summary>
		/// esQueryItemInt
		/// </summary>
		public esQueryItem PayPaymentId
		{
			// Each access builds a new esQueryItem bound to this query instance, so an item
			// belongs to the query it came from. Int64 lets values exceed the Int32 limit of
			// 2147483647; for example, 3000000000 fits here.
			get { return new esQueryItem(this, "PayPaymentId", esSystemType.Int64); }
        }
        
		#endregion
		
		#region PaymentId
		
		/// <summary>
		/// esQueryItemInt
		/// </summary>
		public esQueryItem PaymentId
		{
			// PaymentId is Int64 like PayPaymentId, so comparisons between the two identifier
			// columns use the same integer width.
			get { return new esQueryItem(this, "PaymentId", esSystemType.Int64); }
        }
        
		#endregion
		
		#region PayDueDate
		
		/// <summary>
		/// esQueryItemDateTime
		/// </summary>
		public esQueryItem PayDueDate
		{
			// Typed DateTime, so conditions on PayDueDate take date and time values. DueDate
			// further down is a separate column with the same type.
			get { return new esQueryItem(this, "PayDueDate", esSystemType.DateTime); }
        }
        
		#endregion
		
		#region PayTechBankName
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem PayTechBankName
		{
			// The string passed to esQueryItem is the column name and must match the metadata
			// exactly. Renaming the C# property alone does not change which column is queried.
			get { return new esQueryItem(this, "PayTechBankName", esSystemType.String); }
        }
        
		#endregion
		
		#region PayBankDescription
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem PayBankDescription
		{
			get { return new esQueryItem(this, "PayBankDescription", esSystemType.String); }
        }
        
		#endregion
		
		#region CategoryId
		
		/// <summary>
		/// esQueryItemInt
		/// </summary>
		public esQueryItem CategoryId
		{
			// CategoryId is the third Int64 column, alongside PayPaymentId and PaymentId.
			get { return new esQueryItem(this, "CategoryId", esSystemType.Int64); }
        }
        
		#endregion
		
		#region PaymentType
		
		/// <summary>
		/// esQueryItemByte
		/// </summary>
		public esQueryItem PaymentType
		{
			// Byte covers 0 through 255, so a value such as 300 lies outside this column's
			// declared type.
			get { return new esQueryItem(this, "PaymentType", esSystemType.Byte); }
        }
        
		#endregion
		
		#region Number
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem Number
		{
			get { return new esQueryItem(this, "Number", esSystemType.String); }
        }
        
		#endregion
		
		#region Bc
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem Bc
		{
			// The property is named Bc, but the column string is "BC". The string, not the
			// property name, is what reaches the query, so the uppercase spelling has to stay.
			get { return new esQueryItem(this, "BC", esSystemType.String); }
        }
        
		#endregion
		
		#region Type
		
		/// <summary>
		/// esQueryItemInt
		/// </summary>
		public esQueryItem Type
		{
			// The summary tag reads esQueryItemInt for both Int32 and Int64 columns; the
			// esSystemType argument is what sets the width. Here it is 32-bit.
			get { return new esQueryItem(this, "Type", esSystemType.Int32); }
        }
        
		#endregion
		
		#region Description
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem Description
		{
			get { return new esQueryItem(this, "Description", esSystemType.String); }
        }
        
		#endregion
		
		#region HolderAddr1
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem HolderAddr1
		{
			// HolderAddr1 through HolderAddr4 are four independent string columns, so a query
			// touching all four lines must reference each property separately.
			get { return new esQueryItem(this, "HolderAddr1", esSystemType.String); }
        }
        
		#endregion
		
		#region HolderAddr2
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem HolderAddr2
		{
			get { return new esQueryItem(this, "HolderAddr2", esSystemType.String); }
        }
        
		#endregion
		
		#region HolderAddr3
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem HolderAddr3
		{
			get { return new esQueryItem(this, "HolderAddr3", esSystemType.String); }
        }
        
		#endregion
		
		#region HolderAddr4
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem HolderAddr4
		{
			get { return new esQueryItem(this, "HolderAddr4", esSystemType.String); }
        }
        
		#endregion
		
		#region AccountCurrency
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem AccountCurrency
		{
			// AccountCurrency is a separate String column from Currency further down; a condition
			// on one does not constrain the other.
			get { return new esQueryItem(this, "AccountCurrency", esSystemType.String); }
        }
        
		#endregion
		
		#region DueDate
		
		/// <summary>
		/// esQueryItemDateTime
		/// </summary>
		public esQueryItem DueDate
		{
			get { return new esQueryItem(this, "DueDate", esSystemType.DateTime); }
        }
        
		#endregion
		
		#region Amount
		
		/// <summary>
		/// esQueryItemDecimal
		/// </summary>
		public esQueryItem Amount
		{
			// Declared Decimal rather than a floating type, so an amount such as 10.10 is typed as
			// an exact decimal value in comparisons.
			get { return new esQueryItem(this, "Amount", esSystemType.Decimal); }
        }
        
		#endregion
		
		#region BenAccount
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem BenAccount
		{
			get { return new esQueryItem(this, "BenAccount", esSystemType.String); }
        }
        
		#endregion
		
		#region BenAddr1
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem BenAddr1
		{
			// BenAddr1 through BenAddr4 repeat the numbered pattern of the Holder address columns,
			// each as its own String accessor.
			get { return new esQueryItem(this, "BenAddr1", esSystemType.String); }
        }
        
		#endregion
		
		#region BenAddr2
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem BenAddr2
		{
			get { return new esQueryItem(this, "BenAddr2", esSystemType.String); }
        }
        
		#endregion
		
		#region BenAddr3
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem BenAddr3
		{
			get { return new esQueryItem(this, "BenAddr3", esSystemType.String); }
        }
        
		#endregion
		
		#region BenAddr4
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem BenAddr4
		{
			get { return new esQueryItem(this, "BenAddr4", esSystemType.String); }
        }
        
		#endregion
		
		#region BankAccount
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem BankAccount
		{
			get { return new esQueryItem(this, "BankAccount", esSystemType.String); }
        }
        
		#endregion
		
		#region BankBIC
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem BankBIC
		{
			get { return new esQueryItem(this, "BankBIC", esSystemType.String); }
        }
        
		#endregion
		
		#region BankBC
		
		/// <summary>
		/// esQueryItemInt
		/// </summary>
		public esQueryItem BankBC
		{
			// BankBC is Int32, while Bc above is String, so these two similarly named columns take
			// values of different types in conditions.
			get { return new esQueryItem(this, "BankBC", esSystemType.Int32); }
        }
        
		#endregion
		
		#region BankAddr1
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem BankAddr1
		{
			get { return new esQueryItem(this, "BankAddr1", esSystemType.String); }
        }
        
		#endregion
		
		#region BankAddr2
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem BankAddr2
		{
			get { return new esQueryItem(this, "BankAddr2", esSystemType.String); }
        }
        
		#endregion
		
		#region BankAddr3
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem BankAddr3
		{
			get { return new esQueryItem(this, "BankAddr3", esSystemType.String); }
        }
        
		#endregion
		
		#region BankAddr4
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem BankAddr4
		{
			get { return new esQueryItem(this, "BankAddr4", esSystemType.String); }
        }
        
		#endregion
		
		#region BankInstruction
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem BankInstruction
		{
			get { return new esQueryItem(this, "BankInstruction", esSystemType.String); }
        }
        
		#endregion
		
		#region Bookingtext
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem Bookingtext
		{
			// The column string keeps the exact spelling "Bookingtext", with a lowercase t, the
			// same as the property.
			get { return new esQueryItem(this, "Bookingtext", esSystemType.String); }
        }
        
		#endregion
		
		#region ComReference
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem ComReference
		{
			get { return new esQueryItem(this, "ComReference", esSystemType.String); }
        }
        
		#endregion
		
		#region Message
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem Message
		{
			get { return new esQueryItem(this, "Message", esSystemType.String); }
        }
        
		#endregion
		
		#region Abroad
		
		/// <summary>
		/// esQueryItemBool
		/// </summary>
		public esQueryItem Abroad
		{
			// Boolean columns take true or false in comparisons. Salary further down is declared
			// the same way.
			get { return new esQueryItem(this, "Abroad", esSystemType.Boolean); }
        }
        
		#endregion
		
		#region Currency
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem Currency
		{
			get { return new esQueryItem(this, "Currency", esSystemType.String); }
        }
        
		#endregion
		
		#region Country
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem Country
		{
			get { return new esQueryItem(this, "Country", esSystemType.String); }
        }
        
		#endregion
		
		#region Flag
		
		/// <summary>
		/// esQueryItemInt
		/// </summary>
		public esQueryItem Flag
		{
			// Flag is Int32, while Flag1, Flag2 and Flag3 below are Byte and StringFlag is String,
			// so each flag column needs a value of its own type.
			get { return new esQueryItem(this, "Flag", esSystemType.Int32); }
        }
        
		#endregion
		
		#region PayValnerelClearingNo
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem PayValnerelClearingNo
		{
			get { return new esQueryItem(this, "PayValnerelClearingNo", esSystemType.String); }
        }
        
		#endregion
		
		#region VisumUser1
		
		/// <summary>
		/// esQueryItemInt
		/// </summary>
		public esQueryItem VisumUser1
		{
			// VisumUser1 and VisumUser2 are both Int32 and are separate columns.
			get { return new esQueryItem(this, "VisumUser1", esSystemType.Int32); }
        }
        
		#endregion
		
		#region VisumUser2
		
		/// <summary>
		/// esQueryItemInt
		/// </summary>
		public esQueryItem VisumUser2
		{
			get { return new esQueryItem(this, "VisumUser2", esSystemType.Int32); }
        }
        
		#endregion
		
		#region CMFibuName
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem CMFibuName
		{
			get { return new esQueryItem(this, "CMFibuName", esSystemType.String); }
        }
        
		#endregion
		
		#region CMPeriodeId
		
		/// <summary>
		/// esQueryItemInt
		/// </summary>
		public esQueryItem CMPeriodeId
		{
			// CMPeriodeId and CMBookingId are Int32, unlike the Int64 identifiers at the top of
			// the class.
			get { return new esQueryItem(this, "CMPeriodeId", esSystemType.Int32); }
        }
        
		#endregion
		
		#region CMBookingId
		
		/// <summary>
		/// esQueryItemInt
		/// </summary>
		public esQueryItem CMBookingId
		{
			get { return new esQueryItem(this, "CMBookingId", esSystemType.Int32); }
        }
        
		#endregion
		
		#region ListName
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem ListName
		{
			get { return new esQueryItem(this, "ListName", esSystemType.String); }
        }
        
		#endregion
		
		#region DtaAbsId
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem DtaAbsId
		{
			// DtaAbsId and DtaAufId are String despite the Id suffix, so conditions compare text.
			// For example, "7" and "07" are different values.
			get { return new esQueryItem(this, "DtaAbsId", esSystemType.String); }
        }
        
		#endregion
		
		#region DtaAufId
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem DtaAufId
		{
			get { return new esQueryItem(this, "DtaAufId", esSystemType.String); }
        }
        
		#endregion
		
		#region Salary
		
		/// <summary>
		/// esQueryItemBool
		/// </summary>
		public esQueryItem Salary
		{
			get { return new esQueryItem(this, "Salary", esSystemType.Boolean); }
        }
        
		#endregion
		
		#region Flag1
		
		/// <summary>
		/// esQueryItemByte
		/// </summary>
		public esQueryItem Flag1
		{
			// Byte, like PaymentType, so values run from 0 to 255; Flag2 and Flag3 share this
			// type.
			get { return new esQueryItem(this, "Flag1", esSystemType.Byte); }
        }
        
		#endregion
		
		#region Flag2
		
		/// <summary>
		/// esQueryItemByte
		/// </summary>
		public esQueryItem Flag2
		{
			get { return new esQueryItem(this, "Flag2", esSystemType.Byte); }
        }
        
		#endregion
		
		#region Flag3
		
		/// <summary>
		/// esQueryItemByte
		/// </summary>
		public esQueryItem Flag3
		{
			get { return new esQueryItem(this, "Flag3", esSystemType.Byte); }
        }
        
		#endregion
		
		#region StringFlag
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem StringFlag
		{
			get { return new esQueryItem(this, "StringFlag", esSystemType.String); }
        }
        
		#endregion
		
		#region HolderName
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem HolderName
		{
			// From here the Holder, Ben and Bank groups each add Name, StrtNm, BldgNb, PstCd,
			// TwnNm, AdrLine1, AdrLine2 and Ctry string columns. These sit alongside, not in place
			// of, the numbered Addr1 to Addr4 columns above.
			get { return new esQueryItem(this, "HolderName", esSystemType.String); }
        }
        
		#endregion
		
		#region HolderStrtNm
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem HolderStrtNm
		{
			get { return new esQueryItem(this, "HolderStrtNm", esSystemType.String); }
        }
        
		#endregion
		
		#region HolderBldgNb
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem HolderBldgNb
		{
			get { return new esQueryItem(this, "HolderBldgNb", esSystemType.String); }
        }
        
		#endregion
		
		#region HolderPstCd
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem HolderPstCd
		{
			get { return new esQueryItem(this, "HolderPstCd", esSystemType.String); }
        }
        
		#endregion
		
		#region HolderTwnNm
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem HolderTwnNm
		{
			get { return new esQueryItem(this, "HolderTwnNm", esSystemType.String); }
        }
        
		#endregion
		
		#region HolderAdrLine1
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem HolderAdrLine1
		{
			get { return new esQueryItem(this, "HolderAdrLine1", esSystemType.String); }
        }
        
		#endregion
		
		#region HolderAdrLine2
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem HolderAdrLine2
		{
			get { return new esQueryItem(this, "HolderAdrLine2", esSystemType.String); }
        }
        
		#endregion
		
		#region HolderCtry
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem HolderCtry
		{
			get { return new esQueryItem(this, "HolderCtry", esSystemType.String); }
        }
        
		#endregion
		
		#region HolderAddressType
		
		/// <summary>
		/// esQueryItemInt
		/// </summary>
		public esQueryItem HolderAddressType
		{
			// The three AddressType columns, for Holder, Ben and Bank, are Int32, while the other
			// address columns in each group are String.
			get { return new esQueryItem(this, "HolderAddressType", esSystemType.Int32); }
        }
        
		#endregion
		
		#region BenAddressType
		
		/// <summary>
		/// esQueryItemInt
		/// </summary>
		public esQueryItem BenAddressType
		{
			get { return new esQueryItem(this, "BenAddressType", esSystemType.Int32); }
        }
        
		#endregion
		
		#region BankAddressType
		
		/// <summary>
		/// esQueryItemInt
		/// </summary>
		public esQueryItem BankAddressType
		{
			get { return new esQueryItem(this, "BankAddressType", esSystemType.Int32); }
        }
        
		#endregion
		
		#region BenName
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem BenName
		{
			// BenName opens the Ben group with the same column layout as the Holder group above.
			get { return new esQueryItem(this, "BenName", esSystemType.String); }
        }
        
		#endregion
		
		#region BenStrtNm
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem BenStrtNm
		{
			get { return new esQueryItem(this, "BenStrtNm", esSystemType.String); }
        }
        
		#endregion
		
		#region BenBldgNb
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem BenBldgNb
		{
			get { return new esQueryItem(this, "BenBldgNb", esSystemType.String); }
        }
        
		#endregion
		
		#region BenPstCd
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem BenPstCd
		{
			get { return new esQueryItem(this, "BenPstCd", esSystemType.String); }
        }
        
		#endregion
		
		#region BenTwnNm
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem BenTwnNm
		{
			get { return new esQueryItem(this, "BenTwnNm", esSystemType.String); }
        }
        
		#endregion
		
		#region BenAdrLine1
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem BenAdrLine1
		{
			get { return new esQueryItem(this, "BenAdrLine1", esSystemType.String); }
        }
        
		#endregion
		
		#region BenAdrLine2
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem BenAdrLine2
		{
			get { return new esQueryItem(this, "BenAdrLine2", esSystemType.String); }
        }
        
		#endregion
		
		#region BenCtry
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem BenCtry
		{
			get { return new esQueryItem(this, "BenCtry", esSystemType.String); }
        }
        
		#endregion
		
		#region BankName
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem BankName
		{
			// BankName opens the Bank group, which mirrors the Holder and Ben layouts;
			// BankAddressType appears above with the other two AddressType columns.
			get { return new esQueryItem(this, "BankName", esSystemType.String); }
        }
        
		#endregion
		
		#region BankStrtNm
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem BankStrtNm
		{
			get { return new esQueryItem(this, "BankStrtNm", esSystemType.String); }
        }
        
		#endregion
		
		#region BankBldgNb
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem BankBldgNb
		{
			get { return new esQueryItem(this, "BankBldgNb", esSystemType.String); }
        }
        
		#endregion
		
		#region BankPstCd
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem BankPstCd
		{
			get { return new esQueryItem(this, "BankPstCd", esSystemType.String); }
        }
        
		#endregion
		
		#region BankTwnNm
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem BankTwnNm
		{
			get { return new esQueryItem(this, "BankTwnNm", esSystemType.String); }
        }
        
		#endregion
		
		#region BankAdrLine1
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem BankAdrLine1
		{
			get { return new esQueryItem(this, "BankAdrLine1", esSystemType.String); }
        }
        
		#endregion
		
		#region BankAdrLine2
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem BankAdrLine2
		{
			get { return new esQueryItem(this, "BankAdrLine2", esSystemType.String); }
        }
        
		#endregion
		
		#region BankCtry
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem BankCtry
		{
			// BankCtry closes the Bank group; like HolderCtry and BenCtry, it is a String column.
			get { return new esQueryItem(this, "BankCtry", esSystemType.String); }
        }
        
		#endregion
		
		#region QRCode
		
		/// <summary>
		/// esQueryItemString
		/// </summary>
		public esQueryItem QRCode
		{
			// QRCode is a plain String accessor like the others. Nothing in this class parses or
			// checks its content; the value is passed to the query as text.
			get { return new esQueryItem(this, "QRCode", esSystemType.String); }
        }
        
		#endregion	
		
	}
}
