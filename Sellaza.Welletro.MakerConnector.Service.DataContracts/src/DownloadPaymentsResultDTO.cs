/*
 * Returns one batch of payments; Payments is null until set, and ReturnCode defaults to Success
 * via the base constructor.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class DownloadPaymentsResultDTO : DownloadResultBaseDTO
    {
        public DownloadPaymentsResultDTO()
            : base(ObjectType.Payment)
        {
        }

        [DataMember]
        public List<PaymentDTO> Payments { get; set; }
    }
}
