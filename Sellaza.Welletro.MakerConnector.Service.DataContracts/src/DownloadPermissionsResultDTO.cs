/*
 * Returns one batch of permission records, with ObjectType fixed to Permission and ReturnCode
 * starting as Success.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class DownloadPermissionsResultDTO : DownloadResultBaseDTO
    {
        public DownloadPermissionsResultDTO()
            : base(ObjectType.Permission)
        {
        }

        /// <summary>
        /// Null until the service assigns a list.
        /// </summary>
        [DataMember]
        public List<PermissionDTO> Permissions { get; set; }
    }
}
