/*
 * Groups server data for one client app into four parts: client, club, club address and contact.
 * Almost every value is a string, including dates, ids and the workflow status, so no format is
 * enforced. The only exceptions are the int club_id and the bool is_deleted.
 */
namespace Applications.DTO.ServerData
{
    public class ServerDataDTO
    {
        public ClientServerDTO client { get; set; }
        public ClubServerDTO club { get; set; }
        public ClubAddressServerDTO club_address { get; set; }
        public ContactServerDTO contact { get; set; }
    }

    public class ClientServerDTO
    {
        public string license_id { get; set; }
        public string client_app_id { get; set; }
        /// <summary>
        /// is_deleted is a bool, so a fresh instance reads as not deleted.
        /// </summary>
        public bool is_deleted { get; set; }
        public string workflow_status_id { get; set; }
        public string salutation { get; set; }
    }
    public class ClubServerDTO
    {
        public int club_id { get; set; }
        public string club_title { get; set; }
        public string club_identifier { get; set; }
        public string entry_date { get; set; }
        public string exit_date { get; set; }
        public string number_contacts { get; set; }
        public string vouchercode { get; set; }
        public string systemlanguage { get; set; }
        public string occupation { get; set; }
        public string correspondance_language { get; set; }
        public string founding_year { get; set; }
        public string website { get; set; }
    }

    /// <summary>
    /// Holds two parallel blocks of nine fields, one with the corr_ prefix and one with inv_. Each
    /// of orgname, co, street, postbox, postalcode, city, country, region and language therefore
    /// appears twice.
    /// </summary>
    public class ClubAddressServerDTO
    {
        public string corr_orgname { get; set; }
        public string corr_co { get; set; }
        public string corr_street { get; set; }
        public string corr_postbox { get; set; }
        public string corr_postalcode { get; set; }
        public string corr_city { get; set; }
        public string corr_country { get; set; }
        public string corr_region { get; set; }
        public string corr_language { get; set; }
        public string inv_orgname { get; set; }
        public string inv_co { get; set; }
        public string inv_street { get; set; }
        public string inv_postbox { get; set; }
        public string inv_postalcode { get; set; }
        public string inv_city { get; set; }
        public string inv_country { get; set; }
        public string inv_region { get; set; }
        public string inv_language { get; set; }
    }

    public class ContactServerDTO
    {
        public string first_name { get; set; }
        public string last_name { get; set; }
        public string email { get; set; }
        /// <summary>
        /// birth_date is a string, so no date check happens here.
        /// </summary>
        public string birth_date { get; set; }
        public string gender { get; set; }
        public string salutation { get; set; }
        public string details { get; set; }
    }
}
