/*
 * Describes one account movement for download through DownloadAccountTransactionsResultDTO. It is
 * tied to its account by AccountId and carries a DatabaseOperationType in Operation. Besides the
 * amount and dates, it holds eight booking text lines plus optional opening and closing balances,
 * each with type and source codes.
 */
using System;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class AccountTransactionDTO
    {
        [DataMember]
        public DatabaseOperationType Operation { get; set; }

        [DataMember]
        public Guid AccountTransactionId { get; set; }

        [DataMember]
        public Guid AccountId { get; set; }

		/// <summary>
		/// Non-nullable, so an unset value serializes as DateTime.MinValue rather than being left
		/// out; the same holds for BookingDate.
		/// </summary>
		[DataMember]
		public System.DateTime ValutaDate { get; set; }

		[DataMember]
		public System.DateTime BookingDate { get; set; }

		[DataMember]
		public string BookingText1 { get; set; }

		[DataMember]
		public string BookingText2 { get; set; }

		[DataMember]
		public string BookingText3 { get; set; }

		[DataMember]
		public string BookingText4 { get; set; }

		[DataMember]
		public string BookingText5 { get; set; }

		[DataMember]
		public string BookingText6 { get; set; }

		[DataMember]
		public string BookingText7 { get; set; }

		[DataMember]
		public string BookingText8 { get; set; }

		/// <summary>
		/// Amount is required and uses decimal, so the value round-trips exactly.
		/// </summary>
		[DataMember]
		public decimal Amount { get; set; }

		/// <summary>
		/// Balance, type and source are separate nullable members, so any of them can be absent
		/// independently of the others.
		/// </summary>
		[DataMember]
		public Nullable<decimal> OpeningBalance { get; set; }

		[DataMember]
		public Nullable<int> OpeningBalanceType { get; set; }

		[DataMember]
		public Nullable<int> OpeningBalanceSource { get; set; }

		[DataMember]
		public Nullable<decimal> ClosingBalance { get; set; }

		[DataMember]
		public Nullable<int> ClosingBalanceType { get; set; }

		[DataMember]
		public Nullable<int> ClosingBalanceSource { get; set; }

		[DataMember]
		public string TxIdBank { get; set; }

		[DataMember]
		public Nullable<int> TxIdIntraDay { get; set; }

		[DataMember]
		public Nullable<int> BookingFlag { get; set; }

		[DataMember]
		public string Hash { get; set; }

		[DataMember]
		public Nullable<System.DateTime> StatementDate { get; set; }

		[DataMember]
		public string StatementNumber { get; set; }

		/// <summary>
		/// Nullable bool gives three states: true, false, or null when not supplied.
		/// </summary>
		[DataMember]
		public Nullable<bool> LastTxPerDay { get; set; }

		[DataMember]
		public string CMFibuName { get; set; }

		[DataMember]
		public Nullable<int> CMPeriodeId { get; set; }

		[DataMember]
		public Nullable<int> CMBookingId { get; set; }

    }
}
