/*
 * Upload request carrying PermissionDTO items, with ObjectType fixed to Permission by the
 * constructor. ServiceType stays None and Permissions stays null until assigned.
 */
namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class UploadPermissionsRequestDTO : UploadRequestBaseDTO
    {
        public UploadPermissionsRequestDTO(Guid mandatorId) : base(ObjectType.Permission, mandatorId)
        {
        }

        [DataMember]
        public List<PermissionDTO> Permissions { get; set; }

        [DataMember]
        public ServiceType ServiceType { get; set; }
    }
}
