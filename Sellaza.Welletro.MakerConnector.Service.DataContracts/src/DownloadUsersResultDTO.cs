/*
 * Returns one batch of users in Users, with ObjectType User and a default Success ReturnCode.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class DownloadUsersResultDTO : DownloadResultBaseDTO
    {
        public DownloadUsersResultDTO()
            : base(ObjectType.User)
        {
        }

        [DataMember]
        public List<UserDTO> Users { get; set; }
    }
}
