/*
 * Requests a page of users, with ObjectType fixed to User and the base paging and time-window
 * defaults.
 */
using System.Runtime.Serialization;

namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
	[DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class DownloadUsersRequestDTO : DownloadRequestBaseDTO
    {
        public DownloadUsersRequestDTO()
            : base(ObjectType.User)
        {
        }
    }
}
