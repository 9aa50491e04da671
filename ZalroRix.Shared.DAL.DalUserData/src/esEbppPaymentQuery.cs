/*
 * Lists the columns of EbppPayment that EntitySpaces dynamic queries can select, filter and sort
 * on. Each property returns an esQueryItem that pairs a column name string with its esSystemType,
 * and Meta ties the query to EbppPaymentMetadata. Every getter builds a new item on each read, so
 * the items hold no state between uses. The names and types given here must agree with that
 * metadata for the generated SQL to line up with the table.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Data.SqlClient;
	using System.Data.Common;
	using EntitySpaces.Interfaces;
	using EntitySpaces.Core;
	using EntitySpaces.DynamicQuery;
	
		
	[Serializable]
	abstract public class esEbppPaymentQuery : esDynamicQuery
	{
		/// <summary>
		/// Supplies the column metadata that the names in the items below are matched against when
		/// the query is built.
		/// </summary>
		protected override IMetadata Meta
		{
			get { return EbppPaymentMetadata.Meta(); }
		}


		
		public esQueryItem EbppPaymentId
		{
			// Each read creates a separate esQueryItem bound to this same query, so two reads of
			// EbppPaymentId give two distinct objects.
			get { return new esQueryItem(this, "EbppPaymentId", esSystemType.Int64); } 
		}
		
		public esQueryItem PaymentId
		{
			// PaymentId is declared Int64, the same system type as EbppPaymentId.
			get { return new esQueryItem(this, "PaymentId", esSystemType.Int64); } 
		}
		
		public esQueryItem UniqueKey
		{
			get { return new esQueryItem(this, "UniqueKey", esSystemType.String); } 
		}
		
		public esQueryItem DocType
		{
			// DocType and PaymentType are declared Int16, the narrowest integer type used in this
			// query.
			get { return new esQueryItem(this, "DocType", esSystemType.Int16); } 
		}
		
		public esQueryItem PaymentType
		{
			get { return new esQueryItem(this, "PaymentType", esSystemType.Int16); } 
		}
		
		public esQueryItem EbppId
		{
			// EbppId is declared String, unlike the numeric EbppPaymentId and PaymentId.
			get { return new esQueryItem(this, "EbppId", esSystemType.String); } 
		}
		
		public esQueryItem BenAddr1
		{
			// BenAddr1 to BenAddr4 are four separate String columns, each with its own item.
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
		
		public esQueryItem BenAccount
		{
			get { return new esQueryItem(this, "BenAccount", esSystemType.String); } 
		}
		
		public esQueryItem BenReference
		{
			get { return new esQueryItem(this, "BenReference", esSystemType.String); } 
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
		
		public esQueryItem BankAccount
		{
			get { return new esQueryItem(this, "BankAccount", esSystemType.String); } 
		}
		
		public esQueryItem BankBic
		{
			get { return new esQueryItem(this, "BankBic", esSystemType.String); } 
		}
		
		public esQueryItem BankBc
		{
			// Apart from BankAddressType, BankBc is the only Bank column declared Int32; BankBic
			// beside it is a String.
			get { return new esQueryItem(this, "BankBc", esSystemType.Int32); } 
		}
		
		public esQueryItem ComReference
		{
			get { return new esQueryItem(this, "ComReference", esSystemType.String); } 
		}
		
		public esQueryItem CodeLine
		{
			get { return new esQueryItem(this, "CodeLine", esSystemType.String); } 
		}
		
		public esQueryItem Amount
		{
			// Amount is the only Decimal column; Currency is a separate String item, so filtering
			// on Amount does not restrict Currency.
			get { return new esQueryItem(this, "Amount", esSystemType.Decimal); } 
		}
		
		public esQueryItem Currency
		{
			get { return new esQueryItem(this, "Currency", esSystemType.String); } 
		}
		
		public esQueryItem DueDate
		{
			// DueDate and InDate are the only two DateTime columns.
			get { return new esQueryItem(this, "DueDate", esSystemType.DateTime); } 
		}
		
		public esQueryItem InDate
		{
			get { return new esQueryItem(this, "InDate", esSystemType.DateTime); } 
		}
		
		public esQueryItem InvoiceType
		{
			get { return new esQueryItem(this, "InvoiceType", esSystemType.String); } 
		}
		
		public esQueryItem PdfAvailable
		{
			// The Boolean flags PdfAvailable and XmlAvailable are separate items from PdfData and
			// XmlData, so each can be filtered on its own.
			get { return new esQueryItem(this, "PdfAvailable", esSystemType.Boolean); } 
		}
		
		public esQueryItem PdfData
		{
			// PdfData and XmlData are the only columns declared ByteArray.
			get { return new esQueryItem(this, "PdfData", esSystemType.ByteArray); } 
		}
		
		public esQueryItem XmlAvailable
		{
			get { return new esQueryItem(this, "XmlAvailable", esSystemType.Boolean); } 
		}
		
		public esQueryItem XmlData
		{
			get { return new esQueryItem(this, "XmlData", esSystemType.ByteArray); } 
		}
		
		public esQueryItem DetailLink1
		{
			get { return new esQueryItem(this, "DetailLink1", esSystemType.String); } 
		}
		
		public esQueryItem DetailLink2
		{
			get { return new esQueryItem(this, "DetailLink2", esSystemType.String); } 
		}
		
		public esQueryItem MandatorId
		{
			// MandatorId, BenAddressType and BankAddressType are all declared Int32.
			get { return new esQueryItem(this, "MandatorId", esSystemType.Int32); } 
		}
		
		public esQueryItem BenAddressType
		{
			get { return new esQueryItem(this, "BenAddressType", esSystemType.Int32); } 
		}
		
		public esQueryItem BankAddressType
		{
			get { return new esQueryItem(this, "BankAddressType", esSystemType.Int32); } 
		}
		
		public esQueryItem BenName
		{
			// BenName through BenCtry, and BankName through BankCtry below, are all declared
			// String.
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
			// The column name is a plain string, so the compiler cannot catch a misspelling; it
			// must match the metadata's name exactly.
			get { return new esQueryItem(this, "BankCtry", esSystemType.String); }
		}


		#region Extended
		#endregion
	}
}
