using System;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    /// <summary>
    /// One registered service as listed to the client, with its mandator and the nova user tied to
    /// it.
    /// </summary>
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class ServiceRegistrationInfoDTO
    {
        /// <summary>
        /// Gets or sets the service registration identifier.
        /// </summary>
        /// <value>
        /// The service registration identifier.
        /// </value>
        [DataMember]
        public Guid ServiceRegistrationId { get; set; }

        /// <summary>
        /// Gets or sets the type of the service.
        /// </summary>
        /// <value>
        /// The type of the service.
        /// </value>
        [DataMember]
        public ServiceType ServiceType { get; set; }

        /// <summary>
        /// Gets or sets the mandator identifier.
        /// </summary>
        /// <value>
        /// The mandator identifier.
        /// </value>
        [DataMember]
        public Guid MandatorId { get; set; }

        /// <summary>
        /// Gets or sets the mandator description.
        /// </summary>
        /// <value>
        /// The mandator description.
        /// </value>
        [DataMember]
        public string MandatorDescription { get; set; }

        /// <summary>
        /// Gets or sets the nova user email.
        /// </summary>
        /// <value>
        /// The nova user email.
        /// </value>
        [DataMember]
        public string NovaUserEmail { get; set; }

        /// <summary>
        /// Gets or sets the encrypted password.
        /// </summary>
        /// <value>
        /// The encrypted password.
        /// </value>
        [DataMember]
        public string EncryptedPassword { get; set; }

        /// <summary>
        /// Gets or sets the nova user identifier.
        /// </summary>
        /// <value>
        /// The nova user identifier.
        /// </value>
        [DataMember]
        public Guid NovaUserId { get; set; }

        /// <summary>
        /// Gets or sets the user friendlymandator id.
        /// </summary>
        /// <value>
        /// The user friendlymandator id.
        /// </value>
        [DataMember]
        public string UserFriendlymandatorId { get; set; }
    }
}
