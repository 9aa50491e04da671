/*
 * A user record in an upload, keyed by MakerId and NovaId. Operation defaults to 0, which is
 * Deleted, so it must be set explicitly for additions or changes.
 */
namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class UserDTO
    {
        [DataMember]
        public DatabaseOperationType Operation { get; set; }

        [DataMember]
        public Guid MakerId { get; set; }

        [DataMember]
        public Guid NovaId { get; set; }

        [DataMember]
        public DateTime CreationDate { get; set; }

        [DataMember]
        public string NovaUserName { get; set; }

        [DataMember]
        public Guid PayMakerUserId { get; set; }
    }
}
