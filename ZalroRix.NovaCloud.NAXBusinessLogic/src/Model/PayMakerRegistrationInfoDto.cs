/*
 * Carries PayMaker registration data: license key, company and contact details, a password with
 * its repetition, a registration code and an installation name.
 */
#region Usings

using System;

#endregion

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Model
{
    public class PayMakerRegistrationInfoDto
    {
        public PayMakerRegistrationInfoDto()
        {
            // Every string starts empty and Id starts as Guid.Empty, except Fax, which is not set
            // and stays null, so code reading Fax has to allow for null.
            this.Id = Guid.Empty;
            this.LicenseKey = string.Empty;
            this.CompanyName = string.Empty;
            this.FirstName = string.Empty;
            this.LastName = string.Empty;
            this.Street = string.Empty;
            this.HouseNumber = string.Empty;
            this.PostalCode = string.Empty;
            this.City = string.Empty;
            this.Phone = string.Empty;
            this.Email = string.Empty;
            this.Password = string.Empty;
            this.RepeatPassword = string.Empty;
            this.RegistrationCode = string.Empty;
            this.InstallationName = string.Empty;
        }

        #region Properties

        public Guid Id { get; set; }
        public string LicenseKey { get; set; }
        public string City { get; set; }
        public string Email { get; set; }
        public string CompanyName { get; set; }
        public string Fax { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Street { get; set; }
        public string HouseNumber { get; set; }
        public string Phone { get; set; }
        public string PostalCode { get; set; }
        /// <summary>
        /// Password and RepeatPassword are separate values; nothing in this class compares them.
        /// </summary>
        public string Password { get; set; }
        public string RepeatPassword { get; set; }
        public string RegistrationCode { get; set; }
        public string InstallationName { get; set; }

        #endregion

    }
}
