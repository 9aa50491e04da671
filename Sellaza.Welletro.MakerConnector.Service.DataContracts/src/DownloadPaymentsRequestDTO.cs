/*
 * Requests a page of payments; ObjectType is fixed to Payment, and paging starts at Skip 0 with
 * Take 100.
 */
using System.Runtime.Serialization;

namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class DownloadPaymentsRequestDTO : DownloadRequestBaseDTO
    {
        public DownloadPaymentsRequestDTO()
            : base(ObjectType.Payment)
        {
        }
    }
}
