/*
 * Carries one registration record with contact details, license key, installation link, encrypted
 * password, code and state.
 */
#region Usings

using ZalroRix.NovaCloud.NAXDatabase.Enums;
using System;

#endregion

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Model
{
    public class RegistrationDto
    {
        public RegistrationDto()
        {
            // Only PayMakerInstallationId and CreationDate are set here; Id stays Guid.Empty,
            // strings stay null and State holds the enum's zero value until assigned.
            this.PayMakerInstallationId = Guid.Empty;
            // The creation time is local, taken from DateTime.Now at construction.
            this.CreationDate = DateTime.Now;
        }

        #region Properties

        public Guid Id { get; set; }
        public DateTime CreationDate { get; set; }
        public string TechnicalUserId { get; set; }
        public string CompanyName { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string Street { get; set; }
        public string HouseNumber { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string LicenseKey { get; set; }
        public string PayMakerInstallationName { get; set; }
        public string EncryptedPassword { get; set; }
        public string Code { get; set; }
        public RegistrationStates State { get; set; }
        public Guid PayMakerInstallationId { get; set; }

        #endregion
    }
}
