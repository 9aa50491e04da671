/*
 * Carries one payment record for download through DownloadPaymentsResultDTO. It is tied to an
 * account by AccountId and to a mandator by MandatorId, and Operation holds its
 * DatabaseOperationType. Each of the two parties, Ben and Bank, is described twice: once by four
 * free-text lines and once by structured name, street, building, postal code, town, address-line
 * and country fields, read according to BenAddressType or BankAddressType.
 */
using System;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class PaymentDTO
    {
        [DataMember]
        public DatabaseOperationType Operation { get; set; }

        [DataMember]
        public Guid PaymentId { get; set; }

		[DataMember]
		public Guid AccountId { get; set; }

		/// <summary>
		/// Nullable Guid, so null travels as a separate state from Guid.Empty; PaymentListId below
		/// works the same way.
		/// </summary>
		[DataMember]
		public Nullable<Guid> CategoryId { get; set; }

		[DataMember]
		public Nullable<Guid> PaymentListId { get; set; }

		/// <summary>
		/// A plain int rather than an enum, so serialization accepts any integer value here.
		/// </summary>
		[DataMember]
		public int PaymentType { get; set; }

		[DataMember]
		public DateTime DueDate { get; set; }

		/// <summary>
		/// Nullable, unlike DueDate above, which serializes as DateTime.MinValue when left unset.
		/// </summary>
		[DataMember]
		public Nullable<System.DateTime> Archived { get; set; }

		/// <summary>
		/// Decimal, so the amount round-trips without binary rounding.
		/// </summary>
		[DataMember]
		public decimal Amount { get; set; }

		[DataMember]
		public string BenAccount { get; set; }

		[DataMember]
		public string BenAddr1 { get; set; }

		[DataMember]
		public string BenAddr2 { get; set; }

		[DataMember]
		public string BenAddr3 { get; set; }

		[DataMember]
		public string BenAddr4 { get; set; }

		[DataMember]
		public string BankAccount { get; set; }

		[DataMember]
		public string BankBIC { get; set; }

		public Nullable<int> BankBC { get; set; }

		[DataMember]
		public string BankAddr1 { get; set; }

		[DataMember]
		public string BankAddr2 { get; set; }

		[DataMember]
		public string BankAddr3 { get; set; }

		[DataMember]
		public string BankAddr4 { get; set; }

		[DataMember]
		public string BankInstruction { get; set; }

		[DataMember]
		public string Bookingtext { get; set; }

		[DataMember]
		public string ComReference { get; set; }

		[DataMember]
		public string Message { get; set; }

		[DataMember]
		public bool Abroad { get; set; }

		[DataMember]
		public string Currency { get; set; }

		[DataMember]
		public string Country { get; set; }

		[DataMember]
		public string CMFibuName { get; set; }

		/// <summary>
		/// Flag, the two Visum users and the CM ids are nullable ints, so each can be omitted
		/// independently.
		/// </summary>
		[DataMember]
		public Nullable<int> Flag { get; set; }

		[DataMember]
		public Nullable<int> VisumUser1 { get; set; }

		[DataMember]
		public Nullable<int> VisumUser2 { get; set; }

		[DataMember]
		public Nullable<int> CMPeriodeId { get; set; }

		[DataMember]
		public Nullable<int> CMBookingId { get; set; }

		[DataMember]
		public Nullable<int> SELLAZAStatusFlag { get; set; }

		[DataMember]
		public Guid MandatorId { get; set; }

		[DataMember]
		public string BenName { get; set; }

		[DataMember]
		public string BenStrtNm { get; set; }

		[DataMember]
		public string BenBldgNb { get; set; }

		[DataMember]
		public string BenPstCd { get; set; }

		[DataMember]
		public string BenTwnNm { get; set; }

		[DataMember]
		public string BenAdrLine1 { get; set; }

		[DataMember]
		public string BenAdrLine2 { get; set; }

		[DataMember]
		public string BenCtry { get; set; }

		/// <summary>
		/// Says how the structured Ben address fields above are to be read; the Bank block ends
		/// with its own BankAddressType.
		/// </summary>
		[DataMember]
		public AddressType BenAddressType { get; set; }

		[DataMember]
		public string BankName { get; set; }

		[DataMember]
		public string BankStrtNm { get; set; }

		[DataMember]
		public string BankBldgNb { get; set; }

		[DataMember]
		public string BankPstCd { get; set; }

		[DataMember]
		public string BankTwnNm { get; set; }

		[DataMember]
		public string BankAdrLine1 { get; set; }

		[DataMember]
		public string BankAdrLine2 { get; set; }

		[DataMember]
		public string BankCtry { get; set; }

		[DataMember]
		public AddressType BankAddressType { get; set; }
	}
}
