/*
 * Holds an installation registration. It stores company and contact data, the license key, an
 * encrypted password, a code, a state and the installation id. Only CreationDate, LicenseKey,
 * EncryptedPassword, Code and State are marked Required.
 */
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using System;
using System.ComponentModel.DataAnnotations;

namespace ZalroRix.NovaCloud.NAXDatabase.Entities
{
    public class Registration : EntityBase<Registration>
    {
        /// <summary>
        /// PayMakerInstallationId starts as Guid.Empty, and CreationDate starts as the local time
        /// of construction.
        /// </summary>
        public Registration()
        {
            PayMakerInstallationId = Guid.Empty;
            CreationDate = DateTime.Now;
        }

        [Required]
        public DateTime CreationDate { get; set; }

        [MaxLength(100)]
        public string TechnicalUserId { get; set; }

        [MaxLength(100)]
        public string CompanyName { get; set; }

        [MaxLength(50)]
        public string PostalCode { get; set; }

        [MaxLength(100)]
        public string City { get; set; }

        [MaxLength(100)]
        public string Country { get; set; }

        [MaxLength(100)]
        public string Street { get; set; }

        [MaxLength(50)]
        public string HouseNumber { get; set; }

        [MaxLength(100)]
        public string LastName { get; set; }

        [MaxLength(100)]
        public string FirstName { get; set; }

        [MaxLength(100)]
        public string Email { get; set; }

        [MaxLength(50)]
        public string Phone { get; set; }

        /// <summary>
        /// Required, so a null license key fails validation. The value must also fit in 50
        /// characters.
        /// </summary>
        [Required]
        [MaxLength(50)]
        public string LicenseKey { get; set; }

        [MaxLength(200)]
        public string PayMakerInstallationName { get; set; }

        [Required]
        [MaxLength(100)]
        public string EncryptedPassword { get; set; }

        [Required]
        [MaxLength(100)]
        public string Code { get; set; }

        /// <summary>
        /// The constructor does not set State, so a new registration reads as Initial, the enum
        /// value 0.
        /// </summary>
        [Required]
        public RegistrationStates State { get; set; }

        /// <summary>
        /// Not Required. It stays Guid.Empty until an installation id is assigned.
        /// </summary>
        public Guid PayMakerInstallationId { get; set; }
    }
}
