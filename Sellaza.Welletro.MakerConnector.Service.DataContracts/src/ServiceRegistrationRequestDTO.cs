/*
 * Request message for registering a service for a mandator. None of its six members is checked or
 * defaulted here, so an unset MandatorId is Guid.Empty and an unset ServiceType is None.
 */
namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class ServiceRegistrationRequestDTO
    {
        [DataMember]
        public ServiceType ServiceType { get; set; }

        [DataMember]
        public Guid MandatorId { get; set; }

        [DataMember]
        public string MandatorDescription { get; set; }

        [DataMember]
        public string NovaUserEmail { get; set; }

        [DataMember]
        public string EncryptedPassword { get; set; }

        [DataMember]
        public string LicenseKey { get; set; }
    }
}
