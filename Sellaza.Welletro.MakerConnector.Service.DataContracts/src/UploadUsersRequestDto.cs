/*
 * Upload request carrying UserDTO items. The constructor fixes ObjectType to User through the base
 * class, and Users stays null until assigned.
 */
namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class UploadUsersRequestDTO : UploadRequestBaseDTO
    {
        public UploadUsersRequestDTO(Guid mandatorId) : base(ObjectType.User, mandatorId)
        {
        }

        [DataMember]
        public List<UserDTO> Users { get; set; }
    }
}
