using System;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    /// <summary>
    /// Result of registering a service. The identifiers are meaningful only on success. Otherwise
    /// they stay Guid.Empty.
    /// </summary>
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class ServiceRegistrationDTO
    {
        /// <summary>
        /// Gets or sets the return code.
        /// </summary>
        /// <value>
        /// The return code.
        /// </value>
        [DataMember]
        public ReturnCode ReturnCode { get; set; }

        /// <summary>
        /// Gets or sets the service registration identifier.
        /// </summary>
        /// <value>
        /// The service registration identifier.
        /// </value>
        [DataMember]
        public Guid ServiceRegistrationId { get; set; }

        /// <summary>
        /// Gets or sets the nova user identifier.
        /// </summary>
        /// <value>
        /// The nova user identifier.
        /// </value>
        [DataMember]
        public Guid NovaUserId { get; set; }

        /// <summary>
        /// Gets or sets the maker user identifier.
        /// </summary>
        /// <value>
        /// The maker user identifier.
        /// </value>
        [DataMember]
        public Guid MakerUserId { get; set; }

        /// <summary>
        /// Gets or sets the permission identifier.
        /// </summary>
        /// <value>
        /// The permission identifier.
        /// </value>
        [DataMember]
        public Guid PermissionId { get; set; }
    }
}
