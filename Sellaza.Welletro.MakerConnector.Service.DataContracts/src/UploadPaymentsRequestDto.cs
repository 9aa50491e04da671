/*
 * Upload request carrying PaymentDTO items. The constructor fixes ObjectType to Payment through
 * the base class, and Payments stays null until assigned.
 */
namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class UploadPaymentsRequestDTO : UploadRequestBaseDTO
    {
        public UploadPaymentsRequestDTO(Guid mandatorId) : base(ObjectType.Payment, mandatorId)
        {
        }

        [DataMember]
        public List<PaymentDTO> Payments { get; set; }
    }
}
