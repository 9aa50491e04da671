/*
 * Carries a full registration: club, contact person, correspondence address, invoice address,
 * booking choices, password, and links to other club and mandate ids. It shares most field names
 * with ClubContactDetailsDto but adds FaxNumber, the Invoice fields and the booking and link
 * fields. It has no HashedCmClubID and no desired date or time.
 */
namespace Applications.DTO.Registration
{
    public class RegistrationDTO
    {
        public int Id { get; set; }
        public string HashedID { get; set; }
        public int ContactID { get; set; }
        public int AddressID { get; set; }
        public string ClubName { get; set; }
        public string Numberofmembers { get; set; }
        public string Website { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Salutation { get; set; }
        public string Gender { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string FaxNumber { get; set; }
        public string Message { get; set; }
        public string ClubId { get; set; }
        public string ClubFoundingYear { get; set; }
        public string Street { get; set; }
        public string POBox { get; set; }
        public string CareOf { get; set; }
        public string ZipCode { get; set; }
        public string Location { get; set; }
        public string Occupation { get; set; }
        public int OccupationId { get; set; }
        public string CorrespondenceLanguage { get; set; }
        public string Country { get; set; }
        public int CountryId { get; set; }
        public int Region { get; set; }
        public int WorkflowStatusId { get; set; }
        /// <summary>
        /// The Invoice fields mirror Street through Region one by one. Nothing here copies one set
        /// into the other, so each set must be filled on its own.
        /// </summary>
        public string InvoiceStreet { get; set; }
        public string InvoicePOBox { get; set; }
        public string InvoiceCareOf { get; set; }
        public string InvoiceZipCode { get; set; }
        public string InvoiceLocation { get; set; }
        public string InvoiceCountry { get; set; }
        public int InvoiceCountryId { get; set; }
        public int InvoiceRegion { get; set; }
        public string VoucherCode { get; set; }
        /// <summary>
        /// BookedModules is a single string while BookedPackage is an int id. The type holds one
        /// package and leaves the module format to its users.
        /// </summary>
        public string BookedModules { get; set; }
        public string Password { get; set; }
        public int BookedPackage { get; set; }
        public string Iidentifier { get; set; }
        public int LinkedClubId { get; set; }
        public int FGClubId { get; set; }
        public int MandateId { get; set; }
        public string CM_MANDATE_ID { get; set; }

    }
}
