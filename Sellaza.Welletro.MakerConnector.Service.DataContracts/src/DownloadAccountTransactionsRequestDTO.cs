/*
 * Requests a page of account transactions; the base constructor fixes ObjectType to
 * AccountTransaction and fills the default time window, Skip 0 and Take 100.
 */
using System.Runtime.Serialization;

namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class DownloadAccountTransactionsRequestDTO : DownloadRequestBaseDTO
    {
        public DownloadAccountTransactionsRequestDTO()
            : base(ObjectType.AccountTransaction)
        {
        }
    }
}
