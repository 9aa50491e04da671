/*
 * Shared header of the upload requests. The protected constructor makes each subclass pass its
 * ObjectType and mandator Guid. Deserialization skips constructors, so received values come from
 * the message.
 */
namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class UploadRequestBaseDTO
    {
        protected UploadRequestBaseDTO(ObjectType type, Guid mandatorId)
        {
            ObjectType = type;
            MandatorId = mandatorId;
        }

        [DataMember]
        public Guid MandatorId { get; set; }

        [DataMember]
        public ObjectType ObjectType { get; set; }
    }
}
