/*
 * Describes the VWPayment columns for the EntitySpaces dynamic query builder. Meta hands the base
 * class the VWPaymentMetadata description, and each property builds an esQueryItem from three
 * parts: this query, a column name string and an esSystemType. The properties keep no state of
 * their own, and every read constructs a new item, so what a query accumulates lives in the base
 * esDynamicQuery. The collection in the first file creates VWPaymentQuery instances, hooks them to
 * its connection and loads through them.
 */
using System;
using System.Data.Common;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esVWPaymentQuery : EntitySpaces.Interfaces.esDynamicQuery
	{
		/// <summary>
		/// Fetches the metadata through VWPaymentMetadata.Meta() on every read instead of holding
		/// it in a field.
		/// </summary>
		protected override IMetadata Meta
		{
			get
			{
				return VWPaymentMetadata.Meta();
			}
		}
		
		#region Query - PaymentId
		/// <summary>
		/// Each read builds a new Guid-typed item, so two reads give two distinct objects for the
		/// same column and never compare equal by reference.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem PaymentId
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "PaymentId", EntitySpaces.DynamicQuery.esSystemType.Guid); }
		}
		#endregion
		
		#region Query - CategoryId
		/// <summary>
		/// The column is named by the string argument, not by the property; renaming this property
		/// leaves the query referring to "CategoryId".
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem CategoryId
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "CategoryId", EntitySpaces.DynamicQuery.esSystemType.Guid); }
		}
		#endregion
		
		#region Query - AccountId
		/// <summary>
		/// Guid-typed like PaymentId, CategoryId and EbppPaymentId; these four are the only Guid
		/// items in the class.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem AccountId
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "AccountId", EntitySpaces.DynamicQuery.esSystemType.Guid); }
		}
		#endregion
		
		#region Query - Number
		/// <summary>
		/// Typed String despite the name, so conditions on this item compare text rather than
		/// numbers.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem Number
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "Number", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - Bc
		/// <summary>
		/// The column string is "BC" in upper case, unlike the property name; the query uses the
		/// string. This item is String while BankBC is Int32.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem Bc
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BC", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - Description
		public EntitySpaces.DynamicQuery.esQueryItem Description
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "Description", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - HolderAddr1
		/// <summary>
		/// First of four free-text holder lines, HolderAddr1 to HolderAddr4, each a separate String
		/// column; a text match across all lines needs one condition per item.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem HolderAddr1
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "HolderAddr1", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - HolderAddr2
		public EntitySpaces.DynamicQuery.esQueryItem HolderAddr2
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "HolderAddr2", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - HolderAddr3
		public EntitySpaces.DynamicQuery.esQueryItem HolderAddr3
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "HolderAddr3", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - HolderAddr4
		public EntitySpaces.DynamicQuery.esQueryItem HolderAddr4
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "HolderAddr4", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - PaymentType
		/// <summary>
		/// Int16 rather than Int32, so only values from -32768 to 32767 fit this type; DocType is
		/// the only other Int16 item.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem PaymentType
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "PaymentType", EntitySpaces.DynamicQuery.esSystemType.Int16); }
		}
		#endregion
		
		#region Query - DueDate
		/// <summary>
		/// One of three DateTime items, with Archived and InDate.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem DueDate
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "DueDate", EntitySpaces.DynamicQuery.esSystemType.DateTime); }
		}
		#endregion
		
		#region Query - Archived
		/// <summary>
		/// Carries DateTime, not Boolean, so conditions on it compare dates instead of testing a
		/// flag.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem Archived
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "Archived", EntitySpaces.DynamicQuery.esSystemType.DateTime); }
		}
		#endregion
		
		#region Query - Amount
		/// <summary>
		/// Double, the only floating-point item; every other numeric item is Int16 or Int32.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem Amount
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "Amount", EntitySpaces.DynamicQuery.esSystemType.Double); }
		}
		#endregion
		
		#region Query - BenAccount
		/// <summary>
		/// String-typed, so account values are matched as text.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem BenAccount
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BenAccount", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - BenAddr1
		/// <summary>
		/// BenAddr1 to BenAddr4 mirror the HolderAddr lines as four separate String columns.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem BenAddr1
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BenAddr1", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - BenAddr2
		public EntitySpaces.DynamicQuery.esQueryItem BenAddr2
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BenAddr2", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - BenAddr3
		public EntitySpaces.DynamicQuery.esQueryItem BenAddr3
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BenAddr3", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - BenAddr4
		public EntitySpaces.DynamicQuery.esQueryItem BenAddr4
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BenAddr4", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - BankAccount
		/// <summary>
		/// String, unlike the numeric BankBC item that follows.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem BankAccount
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BankAccount", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - BankBIC
		public EntitySpaces.DynamicQuery.esQueryItem BankBIC
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BankBIC", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - BankBC
		/// <summary>
		/// Int32, while the similarly named Bc item is String, so conditions on the two take
		/// different value types.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem BankBC
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BankBC", EntitySpaces.DynamicQuery.esSystemType.Int32); }
		}
		#endregion
		
		#region Query - BankAddr1
		/// <summary>
		/// BankAddr1 to BankAddr4 complete the third set of four free-text address lines, after the
		/// holder and Ben sets.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem BankAddr1
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BankAddr1", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - BankAddr2
		public EntitySpaces.DynamicQuery.esQueryItem BankAddr2
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BankAddr2", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - BankAddr3
		public EntitySpaces.DynamicQuery.esQueryItem BankAddr3
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BankAddr3", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - BankAddr4
		public EntitySpaces.DynamicQuery.esQueryItem BankAddr4
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BankAddr4", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - BankInstruction
		/// <summary>
		/// String column; the item carries no length, so any limit comes from the metadata or the
		/// database.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem BankInstruction
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BankInstruction", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - Bookingtext
		/// <summary>
		/// The column string keeps the lower-case "t" of "Bookingtext"; any other casing would name
		/// a different column here.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem Bookingtext
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "Bookingtext", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - ComReference
		public EntitySpaces.DynamicQuery.esQueryItem ComReference
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "ComReference", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - Message
		public EntitySpaces.DynamicQuery.esQueryItem Message
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "Message", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - Abroad
		/// <summary>
		/// One of three Boolean items, with PdfAvailable and XmlAvailable.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem Abroad
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "Abroad", EntitySpaces.DynamicQuery.esSystemType.Boolean); }
		}
		#endregion
		
		#region Query - Currency
		/// <summary>
		/// Currency and Country are both plain String items.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem Currency
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "Currency", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - Country
		public EntitySpaces.DynamicQuery.esQueryItem Country
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "Country", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - Flag
		/// <summary>
		/// Int32, so conditions compare whole numbers.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem Flag
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "Flag", EntitySpaces.DynamicQuery.esSystemType.Int32); }
		}
		#endregion
		
		#region Query - CategoryName
		/// <summary>
		/// String column alongside the Guid CategoryId.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem CategoryName
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "CategoryName", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - CMFibuName
		public EntitySpaces.DynamicQuery.esQueryItem CMFibuName
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "CMFibuName", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - CMPeriodeId
		/// <summary>
		/// CMPeriodeId and CMBookingId are Int32, while CMFibuName before them is String.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem CMPeriodeId
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "CMPeriodeId", EntitySpaces.DynamicQuery.esSystemType.Int32); }
		}
		#endregion
		
		#region Query - CMBookingId
		public EntitySpaces.DynamicQuery.esQueryItem CMBookingId
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "CMBookingId", EntitySpaces.DynamicQuery.esSystemType.Int32); }
		}
		#endregion
		
		#region Query - VisumUser1
		/// <summary>
		/// VisumUser1 and VisumUser2 are two separate Int32 columns, so a condition covering both
		/// needs one clause per item.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem VisumUser1
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "VisumUser1", EntitySpaces.DynamicQuery.esSystemType.Int32); }
		}
		#endregion
		
		#region Query - VisumUser2
		public EntitySpaces.DynamicQuery.esQueryItem VisumUser2
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "VisumUser2", EntitySpaces.DynamicQuery.esSystemType.Int32); }
		}
		#endregion
		
		#region Query - EbppPaymentId
		/// <summary>
		/// A second Guid besides PaymentId; the two are separate columns and filtering on one does
		/// not touch the other.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem EbppPaymentId
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "EbppPaymentId", EntitySpaces.DynamicQuery.esSystemType.Guid); }
		}
		#endregion
		
		#region Query - DocType
		/// <summary>
		/// Int16, the same narrow integer type as PaymentType.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem DocType
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "DocType", EntitySpaces.DynamicQuery.esSystemType.Int16); }
		}
		#endregion
		
		#region Query - InDate
		/// <summary>
		/// DateTime, the third date item after DueDate and Archived.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem InDate
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "InDate", EntitySpaces.DynamicQuery.esSystemType.DateTime); }
		}
		#endregion
		
		#region Query - DetailLink1
		/// <summary>
		/// String column; only DetailLink1 exists, with no numbered siblings.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem DetailLink1
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "DetailLink1", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - PdfAvailable
		/// <summary>
		/// Boolean, so conditions compare against true or false.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem PdfAvailable
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "PdfAvailable", EntitySpaces.DynamicQuery.esSystemType.Boolean); }
		}
		#endregion
		
		#region Query - XmlAvailable
		public EntitySpaces.DynamicQuery.esQueryItem XmlAvailable
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "XmlAvailable", EntitySpaces.DynamicQuery.esSystemType.Boolean); }
		}
		#endregion
		
		#region Query - ListName
		public EntitySpaces.DynamicQuery.esQueryItem ListName
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "ListName", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - DtaAbsId
		/// <summary>
		/// Typed String although the name ends in Id, unlike the Guid and Int32 id items; DtaAufId
		/// below is the same.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem DtaAbsId
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "DtaAbsId", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - DtaAufId
		public EntitySpaces.DynamicQuery.esQueryItem DtaAufId
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "DtaAufId", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - MandatorId
		/// <summary>
		/// Int32 column.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem MandatorId
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "MandatorId", EntitySpaces.DynamicQuery.esSystemType.Int32); }
		}
		#endregion
		
		#region Query - HolderName
		/// <summary>
		/// Starts the structured holder fields, HolderName through HolderCtry, which sit beside the
		/// free-text HolderAddr1 to HolderAddr4 lines as separate String columns.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem HolderName
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "HolderName", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - HolderStrtNm
		public EntitySpaces.DynamicQuery.esQueryItem HolderStrtNm
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "HolderStrtNm", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - HolderBldgNb
		public EntitySpaces.DynamicQuery.esQueryItem HolderBldgNb
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "HolderBldgNb", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - HolderPstCd
		public EntitySpaces.DynamicQuery.esQueryItem HolderPstCd
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "HolderPstCd", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - HolderTwnNm
		public EntitySpaces.DynamicQuery.esQueryItem HolderTwnNm
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "HolderTwnNm", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - HolderAdrLine1
		public EntitySpaces.DynamicQuery.esQueryItem HolderAdrLine1
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "HolderAdrLine1", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - HolderAdrLine2
		public EntitySpaces.DynamicQuery.esQueryItem HolderAdrLine2
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "HolderAdrLine2", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - HolderCtry
		public EntitySpaces.DynamicQuery.esQueryItem HolderCtry
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "HolderCtry", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - HolderAddressType
		/// <summary>
		/// Int32 type marker for the holder address; BenAddressType and BankAddressType below
		/// follow the same pattern for the other two parties.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem HolderAddressType
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "HolderAddressType", EntitySpaces.DynamicQuery.esSystemType.Int32); }
		}
		#endregion
		
		#region Query - BenAddressType
		public EntitySpaces.DynamicQuery.esQueryItem BenAddressType
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BenAddressType", EntitySpaces.DynamicQuery.esSystemType.Int32); }
		}
		#endregion
		
		#region Query - BankAddressType
		public EntitySpaces.DynamicQuery.esQueryItem BankAddressType
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BankAddressType", EntitySpaces.DynamicQuery.esSystemType.Int32); }
		}
		#endregion
		
		#region Query - BenName
		/// <summary>
		/// Starts the structured Ben fields, BenName through BenCtry, laid out like the holder set.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem BenName
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BenName", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - BenStrtNm
		public EntitySpaces.DynamicQuery.esQueryItem BenStrtNm
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BenStrtNm", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - BenBldgNb
		public EntitySpaces.DynamicQuery.esQueryItem BenBldgNb
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BenBldgNb", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - BenPstCd
		public EntitySpaces.DynamicQuery.esQueryItem BenPstCd
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BenPstCd", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - BenTwnNm
		public EntitySpaces.DynamicQuery.esQueryItem BenTwnNm
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BenTwnNm", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - BenAdrLine1
		public EntitySpaces.DynamicQuery.esQueryItem BenAdrLine1
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BenAdrLine1", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - BenAdrLine2
		public EntitySpaces.DynamicQuery.esQueryItem BenAdrLine2
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BenAdrLine2", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - BenCtry
		public EntitySpaces.DynamicQuery.esQueryItem BenCtry
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BenCtry", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - BankName
		/// <summary>
		/// Starts the structured bank fields, BankName through BankCtry, the third set with the
		/// same layout.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem BankName
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BankName", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - BankStrtNm
		public EntitySpaces.DynamicQuery.esQueryItem BankStrtNm
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BankStrtNm", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - BankBldgNb
		public EntitySpaces.DynamicQuery.esQueryItem BankBldgNb
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BankBldgNb", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - BankPstCd
		public EntitySpaces.DynamicQuery.esQueryItem BankPstCd
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BankPstCd", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - BankTwnNm
		public EntitySpaces.DynamicQuery.esQueryItem BankTwnNm
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BankTwnNm", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - BankAdrLine1
		public EntitySpaces.DynamicQuery.esQueryItem BankAdrLine1
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BankAdrLine1", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - BankAdrLine2
		public EntitySpaces.DynamicQuery.esQueryItem BankAdrLine2
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BankAdrLine2", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - BankCtry
		public EntitySpaces.DynamicQuery.esQueryItem BankCtry
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BankCtry", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - Beneficiary
		/// <summary>
		/// Beneficiary, Bank and Holder are single String columns separate from both the structured
		/// fields and the numbered address lines.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem Beneficiary
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "Beneficiary", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - Bank
		public EntitySpaces.DynamicQuery.esQueryItem Bank
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "Bank", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - Holder
		public EntitySpaces.DynamicQuery.esQueryItem Holder
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "Holder", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
		
		#region Query - QRCode
		/// <summary>
		/// Last item: a String column, so the value is matched as text.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem QRCode
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "QRCode", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		#endregion
	}
}
