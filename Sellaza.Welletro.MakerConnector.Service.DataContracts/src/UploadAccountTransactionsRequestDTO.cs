/*
 * Upload request carrying AccountTransactionDTO items. The constructor fixes ObjectType to
 * AccountTransaction through the base class, and AccountTransactions stays null until assigned.
 */
namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class UploadAccountTransactionsRequestDTO : UploadRequestBaseDTO
    {
        public UploadAccountTransactionsRequestDTO(Guid mandatorId) : base(ObjectType.AccountTransaction, mandatorId)
        {
        }

        [DataMember]
        public List<AccountTransactionDTO> AccountTransactions { get; set; }
    }
}
