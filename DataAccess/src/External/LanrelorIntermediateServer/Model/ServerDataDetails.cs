using System;
using System.Collections.Generic;

namespace DataAccess.External.LanrelorIntermediateServer.Model
{
    /// <summary>
    /// The server's copy of the client's data. StatusDetailRepository.InsertData stores it in the
    /// local tables by serializing each part and reshaping the JSON text, so the property order
    /// below is the order that reshaping expects.
    /// </summary>
    public class ServerDataDetails
    {
        public ClientServer client { get; set; }
        public List<ClubServer> club { get; set; }
        public List<MandatorServer> mandator { get; set; }
        public List<LinkedServer> linked { get; set; }
    }

    /// <summary>
    /// Row of fg_seltedor_clientapp. The reset stamps are compared, as text, with the stamps the
    /// last sync stored.
    /// </summary>
    public class ClientServer
    {
        public int id { get; set; }
        public string license_id { get; set; }
        public string installation_id { get; set; }
        public string cm_client_id { get; set; }
        public string contact_id { get; set; }
        public string address_id { get; set; }
        public int workflow_status_id { get; set; }
        public int? lanrelor_status_id { get; set; }
        public int contactmigration_status_id { get; set; }
        public int financemigration_status_id { get; set; }
        public DateTime? clientapp_reset_at { get; set; }
        public DateTime? contactmigration_reset_at { get; set; }
        public DateTime? financemigration_reset_at { get; set; }
        public string lastupdated { get; set; }
        public int is_deleted { get; set; }
        public string user_language { get; set; }
    }

    /// <summary>
    /// Row of fg_seltedor_club with its address and contact nested; workflow_status carries the
    /// status id and is renamed to workflow_status_id when stored.
    /// </summary>
    public class ClubServer
    {
        public int id { get; set; }
        public string club_title { get; set; }
        public string club_identifier { get; set; }
        public string number_contacts { get; set; }
        public string vouchercode { get; set; }
        public string systemlanguage { get; set; }
        public string correspondance_language { get; set; }
        public string founding_year { get; set; }
        public string website { get; set; }
        public int? occupation_id { get; set; }
        public AddressServer address { get; set; }
        public ContactServer contact { get; set; }
        public int? lanrelor_status_id { get; set; }
        public int? workflow_status { get; set; }
        public int? booked_package_id { get; set; }
        public string booked_modules { get; set; }
    }

    /// <summary>
    /// Row of fg_seltedor_mandator; contact must precede address, and address must be followed
    /// by workflow_status_id, for the reshaping in InsertData.
    /// </summary>
    public class MandatorServer
    {
        public int id { get; set; }
        public string title { get; set; }
        public string cm_club_id { get; set; }
        public string CM_MANDATE_ID { get; set; }

        public string number_contacts { get; set; }
        public string founding_year { get; set; }
        public string website { get; set; }
        public string correspondance_language { get; set; }
        public string systemlanguage { get; set; }
        public int? occupation_id { get; set; }
        public ContactServer contact { get; set; }
        public AddressServer address { get; set; }
        public int workflow_status_id { get; set; }
        public int lanrelor_status_id { get; set; }
        public int? contactmigration_status_id { get; set; }
        public int? financemigration_status_id { get; set; }
    }

    /// <summary>
    /// Row of fg_seltedor_club_contact; firstname must follow id.
    /// </summary>
    public class ContactServer
    {
        public int id { get; set; }
        public string firstname { get; set; }
        public string lastname { get; set; }
        public string email { get; set; }
        public string gender { get; set; }
        public string salutation { get; set; }
        public string mobile_number { get; set; }
        public string fax_number { get; set; }
        public string details { get; set; }
    }

    /// <summary>
    /// Row of fg_seltedor_club_address; corr_co must follow id, the *_id names are renamed to the
    /// columns when stored.
    /// </summary>
    public class AddressServer
    {
        public int id { get; set; }
        public string corr_co { get; set; }
        public string corr_street { get; set; }
        public string corr_postbox { get; set; }
        public string corr_postalcode { get; set; }
        public string corr_city { get; set; }
        public int? corr_country_id { get; set; }
        public int? corr_region_id { get; set; }
        public string inv_co { get; set; }
        public string inv_street { get; set; }
        public string inv_postbox { get; set; }
        public string inv_postalcode { get; set; }
        public string inv_city { get; set; }
        public int? inv_region_id { get; set; }
        public int? inv_country_id { get; set; }
    }

    /// <summary>
    /// Clubs linked to a mandator.
    /// </summary>
    public class LinkedServer
    {
        public LinkedMandator mandator { get; set; }
        public List<LinkedClub> linked { get; set; }
    }

    public class LinkedMandator
    {
        public int id { get; set; }
        public string title { get; set; }
    }

    /// <summary>
    /// Stored as club_id/status in fg_seltedor_club_mandator_link; title is cut off.
    /// </summary>
    public class LinkedClub
    {
        public int id { get; set; }
        public string title { get; set; }
        public string type { get; set; }
    }
}
