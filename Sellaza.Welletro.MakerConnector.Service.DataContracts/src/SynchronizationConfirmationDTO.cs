/*
 * Pairs a record's MakerId with its NovaId. A new instance starts with both as Guid.Empty;
 * deserialization skips the constructor and takes both values from the message.
 */
namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class SynchronizationConfirmationDTO
    {
        public SynchronizationConfirmationDTO()
        {
            NovaId = Guid.Empty;
        }

        [DataMember]
        public Guid MakerId { get; set; }

        [DataMember]
        public Guid NovaId { get; set; }
    }
}
