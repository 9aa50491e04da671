/*
 * Returns one batch of account transactions. The base constructor sets ObjectType and a Success
 * ReturnCode, and IsLastResult marks the final batch for the request.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class DownloadAccountTransactionsResultDTO : DownloadResultBaseDTO
    {
        public DownloadAccountTransactionsResultDTO()
            : base(ObjectType.AccountTransaction)
        {
        }

        [DataMember]
        public List<AccountTransactionDTO> AccountTransactions { get; set; }
    }
}
