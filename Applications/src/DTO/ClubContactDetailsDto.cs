/*
 * Defines three data holders for club registration: the club and contact record, a country entry
 * and an occupation entry. They only hold values and nothing validates or converts them, so
 * numbers such as member count and founding year are carried as text.
 */
namespace Applications.DTO
{
    /// <summary>
    /// Carries one club with its contact person and correspondence address. Some facts appear
    /// twice, as an int key and as display text (OccupationId and Occupation, CountryId and
    /// Country), and the class does not keep the two in step.
    /// </summary>
    public class ClubContactDetailsDto
    {
        public int Id { get; set; }
        public string HashedID { get; set; }
        public string HashedCmClubID { get; set; }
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
        public int MandateId { get; set; }
        public string cm_mandate_id { get; set; }
        /// <summary>
        /// desired_date and desired_time are plain strings, so any format is accepted and parsing
        /// is left to whoever reads them.
        /// </summary>
        public string desired_date { get; set; }
        public string desired_time { get; set; }
    }

    public class CountryDTO
    {
        public int Id { get; set; }
        public string CountryName { get; set; }
        /// <summary>
        /// Holds the country name three ways: with no suffix, with _en and with _fr. RegionId sits
        /// beside them.
        /// </summary>
        public string CountryName_en { get; set; }
        public string CountryName_fr { get; set; }
        public int RegionId { get; set; }
    }
    public class OccupationClassDTO
    {
        public int OccupationId { get; set; }
        public string OccupationNmae { get; set; }
        public string OccupationGroup { get; set; }
    }
}
