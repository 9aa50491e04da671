/*
 * Describes one permission record for download through DownloadPermissionsResultDTO. It links a
 * maker, a service registration, a user and a customer by Guid, with the granted Permissions
 * value, and Operation gives its DatabaseOperationType.
 */
using System;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class PermissionDTO
    {
        [DataMember]
        public DatabaseOperationType Operation { get; set; }

        [DataMember]
        public Guid MakerId { get; set; }

		[DataMember]
		public Guid ServiceRegistrationId { get; set; }

		[DataMember]
		public Guid NovaUserId { get; set; }

		[DataMember]
		public Guid PayMakerCustomerId { get; set; }

		[DataMember]
		public Permissions Permission { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public System.DateTime CreationDate { get; set; }
    }
}
