/*
 * Carries postal and contact details of a company or person as plain strings, and every field
 * starts as an empty string instead of null.
 */
namespace ZalroRix.NovaCloud.NAXBusinessLogic.Model
{
    public class ContactInfoDto
    {
        /// <summary>
        /// Presetting empty strings lets consumers concatenate or compare fields without null
        /// checks, as long as no caller assigns null later.
        /// </summary>
        public ContactInfoDto()
        {
            CompanyName = string.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            Street = string.Empty;
            HouseNumber = string.Empty;
            PostalCode = string.Empty;
            City = string.Empty;
            Country = string.Empty;
            Phone = string.Empty;
            Email = string.Empty;
        }

        public string CompanyName { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Street { get; set; }

        public string HouseNumber { get; set; }

        public string PostalCode { get; set; }

        public string City { get; set; }

        public string Country { get; set; }

        public string Phone { get; set; }

        public string Email { get; set; }
    }
}
