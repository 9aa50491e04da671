using System;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    /// <summary>
    /// DTO-Object for the registration process. Based on the return code the rest of the passed DTO-Object is filled with the information needed for the service registration or is empty.
    /// </summary>
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class RegistrationInfoDTO : RegistrationDTO
    {
        /// <summary>
        /// Gets or sets the name of the company.
        /// </summary>
        /// <value>
        /// The name of the company.
        /// </value>
        [DataMember]
        public string CompanyName { get; set; }

        /// <summary>
        /// Gets or sets the postal code.
        /// </summary>
        /// <value>
        /// The postal code.
        /// </value>
        [DataMember]
        public string PostalCode { get; set; }

        /// <summary>
        /// Gets or sets the city.
        /// </summary>
        /// <value>
        /// The city.
        /// </value>
        [DataMember]
        public string City { get; set; }

        /// <summary>
        /// Gets or sets the country.
        /// </summary>
        /// <value>
        /// The country.
        /// </value>
        [DataMember]
        public string Country { get; set; }

        /// <summary>
        /// Gets or sets the street.
        /// </summary>
        /// <value>
        /// The street.
        /// </value>
        [DataMember]
        public string Street { get; set; }

        /// <summary>
        /// Gets or sets the house number.
        /// </summary>
        /// <value>
        /// The house number.
        /// </value>
        [DataMember]
        public string HouseNumber { get; set; }

        /// <summary>
        /// Gets or sets the name of the contact person last.
        /// </summary>
        /// <value>
        /// The name of the contact person last.
        /// </value>
        [DataMember]
        public string ContactPersonLastName { get; set; }

        /// <summary>
        /// Gets or sets the name of the contact person first.
        /// </summary>
        /// <value>
        /// The name of the contact person first.
        /// </value>
        [DataMember]
        public string ContactPersonFirstName { get; set; }

        /// <summary>
        /// Gets or sets the contact person email.
        /// </summary>
        /// <value>
        /// The contact person email.
        /// </value>
        [DataMember]
        public string ContactPersonEmail { get; set; }

        /// <summary>
        /// Gets or sets the contact person phone.
        /// </summary>
        /// <value>
        /// The contact person phone.
        /// </value>
        [DataMember]
        public string ContactPersonPhone { get; set; }

        /// <summary>
        /// Gets or sets the pay maker installation identifier.
        /// </summary>
        /// <value>
        /// The pay maker installation identifier.
        /// </value>
        [DataMember]
        public Guid PayMakerInstallationId { get; set; }

        /// <summary>
        /// Gets or sets the license key.
        /// </summary>
        /// <value>
        /// The license key.
        /// </value>
        [DataMember]
        public string LicenseKey { get; set; }

        /// <summary>
        /// Gets or sets the name of the pay maker installation.
        /// </summary>
        /// <value>
        /// The name of the pay maker installation.
        /// </value>
        [DataMember]
        public string PayMakerInstallationName { get; set; }

        /// <summary>
        /// Gets or sets the encrypted password.
        /// </summary>
        /// <value>
        /// The encrypted password.
        /// </value>
        [DataMember]
        public string EncryptedPassword { get; set; }
    }
}
