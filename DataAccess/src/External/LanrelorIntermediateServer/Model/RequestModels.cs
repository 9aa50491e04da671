using System.Collections.Generic;
using Newtonsoft.Json;

namespace DataAccess.External.LanrelorIntermediateServer.Model
{
    /// <summary>
    /// Club part of a contact request. Its JSON names are the mandator columns, so the repository
    /// can store it after renaming client_club_id and club_title.
    /// </summary>
    public class ClubData
    {
        [JsonProperty("client_club_id")]
        public string ClientId { get; set; }

        [JsonProperty("club_title")]
        public string ClientTitle { get; set; }

        [JsonProperty("number_contacts")]
        public string NumberofContact { get; set; }

        [JsonProperty("website")]
        public string Website { get; set; }

        [JsonProperty("correspondance_language")]
        public string CorrespondenceLanguage { get; set; }

        [JsonProperty("founding_year")]
        public string ClubFoundingYear { get; set; }

        [JsonProperty("occupation")]
        public int OccupationId { get; set; }

        [JsonProperty("workflow_status_id")]
        public int WorkflowStatusId { get; set; }

        public string cm_mandate_id { get; set; }

        public string desired_date { get; set; }

        public string desired_time { get; set; }
    }

    /// <summary>
    /// Contact person; JSON names are the club contact columns (first_name/last_name renamed locally).
    /// </summary>
    public class ContactData
    {
        [JsonProperty("first_name")]
        public string FirstName { get; set; }

        [JsonProperty("last_name")]
        public string LastName { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("gender")]
        public string Gender { get; set; }

        [JsonProperty("salutation")]
        public string Salutation { get; set; }

        [JsonProperty("details")]
        public string Comments { get; set; }

        [JsonProperty("mobile_number")]
        public string MobileNumber { get; set; }

        public string fax_number { get; set; }
    }

    /// <summary>
    /// Correspondence and invoice address; JSON names are the club address columns. Invoice
    /// values left null are skipped by the local update.
    /// </summary>
    public class ClubContactData
    {
        [JsonProperty("corr_co")]
        public string CareOf { get; set; }

        [JsonProperty("corr_street")]
        public string Street { get; set; }

        [JsonProperty("corr_postbox")]
        public string POBox { get; set; }

        [JsonProperty("corr_postalcode")]
        public string ZipCode { get; set; }

        [JsonProperty("corr_city")]
        public string Location { get; set; }

        [JsonProperty("corr_country")]
        public int CountryId { get; set; }

        [JsonProperty("corr_region")]
        public int Region { get; set; }

        [JsonProperty("inv_co")]
        public string InvCareOf { get; set; }

        [JsonProperty("inv_street")]
        public string InvStreet { get; set; }

        [JsonProperty("inv_postbox")]
        public string InvPOBox { get; set; }

        [JsonProperty("inv_postalcode")]
        public string InvZipCode { get; set; }

        [JsonProperty("inv_city")]
        public string InvLocation { get; set; }

        [JsonProperty("inv_country")]
        public int? InvCountryId { get; set; }

        [JsonProperty("inv_region")]
        public int? InvRegion { get; set; }
    }

    /// <summary>
    /// Envelope of the contact list request.
    /// </summary>
    public class ContactDetailsInputDataModel
    {
        public List<ContactDetailsInput> Data { get; set; }
    }

    /// <summary>
    /// Envelope of the registration list request.
    /// </summary>
    public class RegisterDetailsInputDataModel
    {
        public List<RegistrationDetailsInput> Data { get; set; }
    }

    /// <summary>
    /// One club registration for a mandator. The club, contact and address parts carry the column
    /// names of the local club, club contact and club address tables.
    /// </summary>
    public class RegistrationDetailsInput
    {
        public int mandator { get; set; }
        public ClubRegistration club { get; set; }
        public ContactRegistration contact { get; set; }
        public ClubAddressRegistration club_address { get; set; }
    }

    /// <summary>
    /// clubId comes first and is cut off before the club is stored; 0 marks a new club.
    /// </summary>
    public class ClubRegistration
    {
        public int clubId { get; set; }
        public string club_title { get; set; }
        public string club_identifier { get; set; }
        public string number_contacts { get; set; }
        public string vouchercode { get; set; }
        public string website { get; set; }
        public string correspondance_language { get; set; }
        public string systemlanguage { get; set; }
        public string founding_year { get; set; }
        public int occupation { get; set; }
        public int booked_package { get; set; }
        public string booked_modules { get; set; }
    }

    /// <summary>
    /// birth_date stands right before gender: it is sent to the server and cut off before the
    /// contact is stored locally.
    /// </summary>
    public class ContactRegistration
    {
        public string first_name { get; set; }
        public string last_name { get; set; }
        public string birth_date { get; set; }
        public string gender { get; set; }
        public string salutation { get; set; }
        public string email { get; set; }
        public string mobile_number { get; set; }
        public string details { get; set; }
        public string password { get; set; }
    }

    public class ClubAddressRegistration
    {
        public string corr_co { get; set; }
        public string corr_street { get; set; }
        public string corr_postbox { get; set; }
        public string corr_postalcode { get; set; }
        public string corr_city { get; set; }
        public int corr_country { get; set; }
        public int corr_region { get; set; }
        public string inv_co { get; set; }
        public string inv_street { get; set; }
        public string inv_postbox { get; set; }
        public string inv_postalcode { get; set; }
        public string inv_city { get; set; }
        public int inv_country { get; set; }
        public int inv_region { get; set; }
    }

    public class VersionDetailsInput
    {
        public string app_version { get; set; }
        public string api_version { get; set; }
        public string db_version { get; set; }
        public string lastupdated { get; set; }
    }

    /// <summary>
    /// Migration states as the server knows them (numbers as text).
    /// </summary>
    public class ClientAppStatusInput
    {
        public string contactmigration_status { get; set; }
        public string financemigration_status { get; set; }
    }

    /// <summary>
    /// Envelope of the status request.
    /// </summary>
    public class ClientAPPStatus2Server
    {
        public ClientAppStatusInput clientapp { get; set; }
    }

    /// <summary>
    /// Form fields sent with a migration file upload.
    /// </summary>
    public class MigrateDataServerInput
    {
        public string cm_club_id { get; set; }
        public string cm_mandate_id { get; set; }
    }
}
