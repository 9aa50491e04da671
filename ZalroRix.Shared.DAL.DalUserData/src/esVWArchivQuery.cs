/*
 * Abstract EntitySpaces dynamic query that exposes the VWArchiv columns as typed query items. Each
 * property returns a new esQueryItem that binds this query to one column name and an esSystemType,
 * and the framework builds filter, order and select expressions from these items. Items are not
 * cached, so every access creates a fresh one. The quoted string, not the property name, chooses
 * the column. Metadata comes from VWArchivMetadata.Meta(), the same source the collection uses.
 */
using System;
using System.Data.Common;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public abstract class esVWArchivQuery : esDynamicQuery
	{
		/// <summary>
		/// This returns the same VWArchivMetadata.Meta() that esVWArchivCollection uses, so query
		/// columns and loaded entities are described by one metadata source.
		/// </summary>
		protected override IMetadata Meta
		{
			get { return VWArchivMetadata.Meta(); }
		}
		
		/// <summary>
		/// Each getter builds a new esQueryItem on every read, so two reads of PaymentId give two
		/// separate items that point at the same column.
		/// </summary>
		public esQueryItem PaymentId
		{
			get { return new esQueryItem(this, "PaymentId", esSystemType.Guid); }
		} 
		
		/// <summary>
		/// CategoryId and AccountId are declared esSystemType.Guid, the same as PaymentId.
		/// </summary>
		public esQueryItem CategoryId
		{
			get { return new esQueryItem(this, "CategoryId", esSystemType.Guid); }
		} 
		
		public esQueryItem AccountId
		{
			get { return new esQueryItem(this, "AccountId", esSystemType.Guid); }
		} 
		
		/// <summary>
		/// Number is declared String, not a numeric type.
		/// </summary>
		public esQueryItem Number
		{
			get { return new esQueryItem(this, "Number", esSystemType.String); }
		} 
		
		/// <summary>
		/// The property is named Bc but the column string is "BC". Renaming the property leaves the
		/// query unchanged, while editing the string changes which column is addressed.
		/// </summary>
		public esQueryItem Bc
		{
			get { return new esQueryItem(this, "BC", esSystemType.String); }
		} 
		
		public esQueryItem Description
		{
			get { return new esQueryItem(this, "Description", esSystemType.String); }
		} 
		
		/// <summary>
		/// HolderAddr1 to HolderAddr4 are four separate String columns, so each line is filtered on
		/// its own.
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
		/// PaymentType is Int16, which is narrower than the Int32 used by Flag, BankBC and the
		/// other integer columns. DocType is the only other Int16 column.
		/// </summary>
		public esQueryItem PaymentType
		{
			get { return new esQueryItem(this, "PaymentType", esSystemType.Int16); }
		} 
		
		public esQueryItem DueDate
		{
			get { return new esQueryItem(this, "DueDate", esSystemType.DateTime); }
		} 
		
		/// <summary>
		/// Archived is typed DateTime, not Boolean, so it is compared as a date like DueDate.
		/// </summary>
		public esQueryItem Archived
		{
			get { return new esQueryItem(this, "Archived", esSystemType.DateTime); }
		} 
		
		/// <summary>
		/// Amount is declared Double rather than Decimal, so values compared against it are typed
		/// as double.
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
		/// BankBC is Int32 while Bc above is String, so the two differ in type as well as in column
		/// name.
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
		
		/// <summary>
		/// Bookingtext is spelled with a lower-case t in both the property and the column string.
		/// </summary>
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
		/// Abroad is a Boolean column, while Currency and Country next to it are String columns.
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
		
		/// <summary>
		/// Flag is a plain Int32, and this class defines no bit values or meanings for it.
		/// </summary>
		public esQueryItem Flag
		{
			get { return new esQueryItem(this, "Flag", esSystemType.Int32); }
		} 
		
		public esQueryItem CategoryName
		{
			get { return new esQueryItem(this, "CategoryName", esSystemType.String); }
		} 
		
		/// <summary>
		/// CMFibuName is String, while CMPeriodeId and CMBookingId are Int32.
		/// </summary>
		public esQueryItem CMFibuName
		{
			get { return new esQueryItem(this, "CMFibuName", esSystemType.String); }
		} 
		
		public esQueryItem CMPeriodeId
		{
			get { return new esQueryItem(this, "CMPeriodeId", esSystemType.Int32); }
		} 
		
		public esQueryItem CMBookingId
		{
			get { return new esQueryItem(this, "CMBookingId", esSystemType.Int32); }
		} 
		
		public esQueryItem VisumUser1
		{
			get { return new esQueryItem(this, "VisumUser1", esSystemType.Int32); }
		} 
		
		public esQueryItem VisumUser2
		{
			get { return new esQueryItem(this, "VisumUser2", esSystemType.Int32); }
		} 
		
		/// <summary>
		/// EbppPaymentId is its own Guid column, separate from PaymentId, so a filter on one does
		/// not touch the other.
		/// </summary>
		public esQueryItem EbppPaymentId
		{
			get { return new esQueryItem(this, "EbppPaymentId", esSystemType.Guid); }
		} 
		
		public esQueryItem DocType
		{
			get { return new esQueryItem(this, "DocType", esSystemType.Int16); }
		} 
		
		public esQueryItem InDate
		{
			get { return new esQueryItem(this, "InDate", esSystemType.DateTime); }
		} 
		
		public esQueryItem DetailLink1
		{
			get { return new esQueryItem(this, "DetailLink1", esSystemType.String); }
		} 
		
		/// <summary>
		/// PdfAvailable and XmlAvailable are Boolean columns.
		/// </summary>
		public esQueryItem PdfAvailable
		{
			get { return new esQueryItem(this, "PdfAvailable", esSystemType.Boolean); }
		} 
		
		public esQueryItem XmlAvailable
		{
			get { return new esQueryItem(this, "XmlAvailable", esSystemType.Boolean); }
		} 
		
		public esQueryItem ListName
		{
			get { return new esQueryItem(this, "ListName", esSystemType.String); }
		} 
		
		/// <summary>
		/// DtaAbsId and DtaAufId are String, unlike the Guid and Int32 Id columns above.
		/// </summary>
		public esQueryItem DtaAbsId
		{
			get { return new esQueryItem(this, "DtaAbsId", esSystemType.String); }
		} 
		
		public esQueryItem DtaAufId
		{
			get { return new esQueryItem(this, "DtaAufId", esSystemType.String); }
		} 
		
		/// <summary>
		/// SELLAZAStatusFlag is Int32 and, like Flag, has no values defined in this class.
		/// </summary>
		public esQueryItem SELLAZAStatusFlag
		{
			get { return new esQueryItem(this, "SELLAZAStatusFlag", esSystemType.Int32); }
		} 
		
		/// <summary>
		/// MandatorId is Int32, not a Guid like PaymentId.
		/// </summary>
		public esQueryItem MandatorId
		{
			get { return new esQueryItem(this, "MandatorId", esSystemType.Int32); }
		} 
		
		/// <summary>
		/// The structured holder columns from HolderName to HolderCtry sit alongside HolderAddr1 to
		/// HolderAddr4. This query exposes both sets as independent columns and maps neither onto
		/// the other.
		/// </summary>
		public esQueryItem HolderName
		{
			get { return new esQueryItem(this, "HolderName", esSystemType.String); }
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
		/// The three AddressType columns for holder, beneficiary and bank are Int32, and this class
		/// does not interpret their values.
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
		/// The beneficiary columns from BenName to BenCtry follow the same structured layout as the
		/// holder ones, alongside BenAddr1 to BenAddr4.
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
		/// The bank columns from BankName to BankCtry repeat that structured layout, alongside
		/// BankAddr1 to BankAddr4.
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
		
		/// <summary>
		/// Beneficiary, Bank and Holder are single String columns, distinct from the structured
		/// name and address columns above.
		/// </summary>
		public esQueryItem Beneficiary
		{
			get { return new esQueryItem(this, "Beneficiary", esSystemType.String); }
		} 
		
		public esQueryItem Bank
		{
			get { return new esQueryItem(this, "Bank", esSystemType.String); }
		} 
		
		public esQueryItem Holder
		{
			get { return new esQueryItem(this, "Holder", esSystemType.String); }
		} 
		
		/// <summary>
		/// QRCode is declared String, so any stored code is compared as text.
		/// </summary>
		public esQueryItem QRCode
		{
			get { return new esQueryItem(this, "QRCode", esSystemType.String); }
		} 
		
	}
}
