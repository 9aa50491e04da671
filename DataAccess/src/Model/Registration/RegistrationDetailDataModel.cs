/*
 * Full registration record: club, contact person, postal address, an invoice address mirroring it
 * under Invoice-prefixed names, and links to the booked package, modules and other ids.
 */
namespace DataAccess.Model.Registration
{
    public class RegistrationDetailDataModel
    {
        public int Id { get; set; }
        public string HashedID { get; set; }
        public int ContactID { get; set; }
        public int AddressID { get; set; }

        //Club details
        public string ClubName { get; set; }
        public string Numberofmembers { get; set; }
        public string Website { get; set; }

        //contact details
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Salutation { get; set; }
        public string Gender { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string Message { get; set; }

        /// <summary>
        /// Address and classification fields. Region is an int here, where
        /// ClubContactDetailsDataModel uses RegionId.
        /// </summary>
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
        /// Invoice address fields parallel Street through Region, with InvoiceCountryId and
        /// InvoiceRegion as integers.
        /// </summary>
        public string InvoiceStreet { get; set; }
        public string InvoicePOBox { get; set; }
        public string InvoiceCareOf { get; set; }
        public string InvoiceZipCode { get; set; }
        public string InvoiceLocation { get; set; }
        public string InvoiceCountry { get; set; }
        public int InvoiceCountryId { get; set; }
        public int InvoiceRegion { get; set; }

        /// <summary>
        /// booked_package is an integer, while booked_modules is a string.
        /// </summary>
        public int LinkedClubId { get; set; }
        public string ClubIdentifier { get; set; }
        public int booked_package { get; set; }
        public string booked_modules { get; set; }

        public int FGClubId { get; set; }
        /// <summary>
        /// MandateId is an int and CM_MANDATE_ID a string. They exist side by side, as MandateId
        /// and cm_mandate_id do in ContactDetailsInput.
        /// </summary>
        public int MandateId { get; set; }
        public string CM_MANDATE_ID { get; set; }
    }
}
