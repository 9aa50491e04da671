/*
 * Carries a registration request: the RegistrationToken plus company address, contact person,
 * installation and license data, on top of the members inherited from IdDTO in the common
 * contracts.
 */
using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class RegistrationRequestDTO : IdDTO
    {
        [DataMember]
        public string RegistrationToken { get; set; }

        [DataMember]
        public string CompanyName { get; set; }

        [DataMember]
        public string PostalCode { get; set; }

        [DataMember]
        public string City { get; set; }

        [DataMember]
        public string Country { get; set; }

        [DataMember]
        public string Street { get; set; }

        [DataMember]
        public string HouseNumber { get; set; }

        [DataMember]
        public string ContactPersonLastName { get; set; }

        [DataMember]
        public string ContactPersonFirstName { get; set; }

        [DataMember]
        public string ContactPersonEmail { get; set; }

        [DataMember]
        public string ContactPersonPhone { get; set; }
        /// <summary>
        /// Nullable, so a request without an installation can be told apart from one that sends
        /// Guid.Empty.
        /// </summary>
        [DataMember]
        public Guid? InstallationId { get; set; }

        [DataMember]
        public string LicenseKey { get; set; }

        [DataMember]
        public string InstallationName { get; set; }

        /// <summary>
        /// Holds the password already encrypted by the sender; this contract performs no encryption
        /// itself.
        /// </summary>
        [DataMember]
        public string EncryptedPassword { get; set; }

    }
}
