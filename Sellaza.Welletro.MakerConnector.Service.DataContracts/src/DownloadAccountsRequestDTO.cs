/*
 * Requests a page of accounts, with ObjectType fixed to Account and the base defaults of Skip 0,
 * Take 100 and the standard modified window.
 */
using System.Runtime.Serialization;

namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class DownloadAccountsRequestDTO : DownloadRequestBaseDTO
    {
        public DownloadAccountsRequestDTO()
            : base(ObjectType.Account)
        {
        }
    }
}
