/*
 * Carries one account across the MakerConnector service boundary as a WCF data contract and is
 * sent in bulk inside DownloadAccountsResultDTO. Operation holds a DatabaseOperationType for the
 * record. Mandators lists the mandators the account is linked to, each with its own Active flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class AccountDTO
    {
        [DataMember]
        public DatabaseOperationType Operation { get; set; }

        [DataMember]
        public Guid AccountId { get; set; }

		[DataMember]
		public string Number { get; set; }

		[DataMember]
		public string PropNumber { get; set; }

		[DataMember]
		public string BC { get; set; }

		[DataMember]
		public AccountType Type { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public string HolderAddr1 { get; set; }

		[DataMember]
		public string HolderAddr2 { get; set; }

		[DataMember]
		public string HolderAddr3 { get; set; }

		[DataMember]
		public string HolderAddr4 { get; set; }

		[DataMember]
		public string Currency { get; set; }

		/// <summary>
		/// Nullable, so a null balance is a separate state from a zero balance and reaches the
		/// receiver as null.
		/// </summary>
		[DataMember]
		public Nullable<float> Balance { get; set; }

		[DataMember]
		public Nullable<DateTime> LastUpdate { get; set; }

		[DataMember]
		public string ESRInfo { get; set; }

		[DataMember]
		public string FibuAccountNo { get; set; }

		[DataMember]
		public string HashValue { get; set; }

		[DataMember]
		public string HolderName { get; set; }

		[DataMember]
		public string HolderStrtNm { get; set; }

		[DataMember]
		public string HolderBldgNb { get; set; }

		[DataMember]
		public string HolderPstCd { get; set; }

		[DataMember]
		public string HolderTwnNm { get; set; }

		[DataMember]
		public string HolderAdrLine1 { get; set; }

		[DataMember]
		public string HolderAdrLine2 { get; set; }

		[DataMember]
		public string HolderCtry { get; set; }

		[DataMember]
		public AddressType HolderAddressType { get; set; }

		/// <summary>
		/// Unset lists stay null after serialization, so receivers should handle both a null and an
		/// empty list.
		/// </summary>
		[DataMember]
		public List<AccountMandatorDTO> Mandators { get; set; }

	}
}
