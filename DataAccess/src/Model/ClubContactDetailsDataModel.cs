/*
 * A flat record that joins club, contact-person and postal-address fields with workflow, region
 * and country ids.
 */
namespace DataAccess.Model
{
    public class ClubContactDetailsDataModel
    {
        /// <summary>
        /// Id, ContactId and AddressId are integers, while ClubId is a string and HashedID is a
        /// further string identifier.
        /// </summary>
        public int Id { get; set; }
        public string HashedID { get; set; }
        public int ContactId { get; set; }
        public int AddressId { get; set; }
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
        /// <summary>
        /// Occupation and Country each appear twice, as a text value and as an integer id.
        /// </summary>
        public int OccupationID { get; set; }
        public string CorrespondenceLanguage { get; set; }
        public string Country { get; set; }
        public int CountryId { get; set; }
        public int RegionId { get; set; }
        public int WorkflowStatusId { get; set; }
        /// <summary>
        /// cm_mandate_id, desired_time and desired_date share their names with ContactDetailsInput
        /// fields, which spell the last two Desired_Date and Desired_Time.
        /// </summary>
        public string cm_mandate_id { get; set; }
        public string desired_time { get; set; }
        public string desired_date { get; set; }
    }


}
