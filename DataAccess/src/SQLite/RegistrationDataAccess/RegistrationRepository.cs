/*
 * Reads registration data for mandators and their linked clubs from database tables and writes new
 * registration details back. The read methods build SQL text with the id concatenated in, then
 * pass it to the database helper along with one of the private mappers, which turn each
 * IDataRecord into a model through the mapping helper. Both detail queries alias their columns to
 * one shared set of names, so MapRegistrationDetails serves either. The write path serializes
 * parts of the input to JSON, reshapes that JSON text into column/value dictionaries, inserts
 * address and contact rows, and finds each new row's id by taking the highest id of its table
 * right after the insert.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using DataAccess.External.LanrelorIntermediateServer.Model;
using DataAccess.Model.Registration;
using DataAccess.SQLite.Common.Contract;
using Infrastructure.Cache.Contract;
using Newtonsoft.Json;

namespace DataAccess.SQLite.RegistrationDataAccess
{
    public class RegistrationRepository : IRegistrationRepository
    {
        /// <summary>
        /// Runs the SQL text and applies the mapper delegate passed with it.
        /// </summary>
        private readonly IDatabaseHelper _databaseHelper;
        private readonly IDataRecordMappingHelper _dataRecordMappingHelper;
        private IApplicationState _applicationState;

        public RegistrationRepository(IDatabaseHelper databaseHelper,
            IDataRecordMappingHelper dataRecordMappingHelper, IApplicationState applicationState)
        {
            _databaseHelper = databaseHelper;
            _dataRecordMappingHelper = dataRecordMappingHelper;
            _applicationState = applicationState;
        }

        public RegistrationDetailDataModel GetClubContactDetails(int cmClubId)
        {
            // Reads a mandator row, matched on its own id rather than cm_club_id, with its contact
            // and address, and only when its client app is not flagged deleted. Club-only columns
            // are filled with 0 or empty literals so the row has the shape MapRegistrationDetails
            // expects. CM_MANDATE_ID falls back to cm_club_id when null.
            var query = "select A.id mandateid, 0 clubid, A.contact_id, A.address_id, " +
                " A.title, A.website, C.firstname, C.lastname, C.email, C.gender, C.salutation, C.details, C.mobile_number,  " +
                " A.founding_year, A.cm_club_id, A.correspondance_language, A.occupation, " +
                " A.number_contacts, D.corr_co, D.corr_country, D.corr_region, D.corr_city, " +
                " D.corr_postbox, D.corr_street, D.corr_postalcode, D.inv_co, " +
                " D.inv_country, D.inv_region, D.inv_city, D.inv_postbox, D.inv_street, D.inv_postalcode, " +
                " A.workflow_status_id, ifnull(A.CM_MANDATE_ID,A.cm_club_id) as CM_MANDATE_ID, 0 clubid, '' club_identifier, " +
                " '' booked_package, '' booked_modules FROM fg_seltedor_mandator A " +
                " INNER JOIN fg_seltedor_clientapp B on A.clientapp_id = B.id  " +
                " INNER JOIN fg_seltedor_club_contact C on C.id = A.contact_id " +
                " INNER JOIN fg_seltedor_club_address D on D.id = A.address_id" +
                " WHERE B.is_deleted = 0" +
                " and A.id = " + cmClubId.ToString() + "; ";
            return _databaseHelper.GetFirstorDefault(query, MapRegistrationDetails);
        }

        public RegistrationDetailDataModel GetLinkedClubContactDetails(int cmClubId)
        {
            // Starts from the club row and reaches its mandator through the link table, so a club
            // with no link row yields no result. The title comes from club_title, while
            // cm_club_id, workflow status and CM_MANDATE_ID come from the mandator. Unlike
            // GetClubContactDetails, club_identifier and the booked package and modules are real
            // values here.
            var query = "select A.id clubid, F.id mandateid, A.contact_id, A.address_id, " +
                " A.club_title title, A.website, C.firstname, C.lastname, C.email, C.gender, C.salutation, C.details, C.mobile_number,  " +
                " A.founding_year, F.cm_club_id, A.correspondance_language, A.occupation, " +
                " A.number_contacts, D.corr_co, D.corr_country, D.corr_region, D.corr_city, " +
                " D.corr_postbox, D.corr_street, D.corr_postalcode, D.inv_co, D.inv_country, D.inv_region, D.inv_city, D.inv_postbox, D.inv_street, D.inv_postalcode, " +
                " F.workflow_status_id, ifnull(f.CM_MANDATE_ID,f.CM_club_id) as CM_MANDATE_ID, " +
                " F.id clubid, A.club_identifier, A.booked_package, A. booked_modules " +
                " FROM fg_seltedor_club A " +
                " INNER JOIN fg_seltedor_clientapp B on A.clientapp_id = B.id  " +
                " INNER JOIN fg_seltedor_club_contact C on C.id = A.contact_id" +
                " INNER JOIN fg_seltedor_club_address D on D.id = A.address_id" +
                " inner JOIN fg_seltedor_club_mandator_link E on E.club_id = A.id" +
                " INNER JOIN fg_seltedor_mandator F on F.id = E.mandator_id" +
                " WHERE B.is_deleted = 0" +
                " and A.id = " + cmClubId.ToString() + ";";
            return _databaseHelper.GetFirstorDefault(query, MapRegistrationDetails);
        }

        public List<ClubIDDataModel> GetClubIDsfromDB()
        {
            // Status is an empty literal here; only GetMandateLinkedClubIDsfromDB reads a real
            // status.
            var query = "select A.id, A.title , '' status from fg_seltedor_mandator A inner join fg_seltedor_clientapp B on B.id = A.clientapp_id where B.is_deleted = 0";
            var clubs = new List<ClubIDDataModel>();
            clubs = _databaseHelper.GetAll(query, MapClubID);
            // When no mandator belongs to a live client app, the same list is read from mandators
            // whose client app is flagged deleted, so a non-empty result does not prove the client
            // app is live.
            if (clubs.Count != 0)
                return clubs;
            else
            {
                query = "select A.id, A.title , '' status from fg_seltedor_mandator A inner join fg_seltedor_clientapp B on B.id = A.clientapp_id where B.is_deleted = 1";
                return _databaseHelper.GetAll(query, MapClubID);
            }
        }

        public List<ClubIDDataModel> GetMandateLinkedClubIDsfromDB(int mandatorId)
        {
            // Lists every club linked to the given mandator, taking id from the link's club_id and
            // title from the club so the row fits MapClubID.
            var query = "select A.club_id id, C.club_title title, A.status "+
                 " from fg_seltedor_club_mandator_link A inner join fg_seltedor_mandator B on B.id = A.mandator_id "+
                " INNER JOIN fg_seltedor_club C on C.id = A.club_id "+
                " where B.id = "+ mandatorId.ToString() + ";";
            return _databaseHelper.GetAll(query, MapClubID);
        }

        /// <summary>
        /// Reads the id, title and status columns, which both list queries alias to these names.
        /// </summary>
        private ClubIDDataModel MapClubID(IDataRecord dataRecord)
        {
            if (dataRecord == null)
            {
                throw new ArgumentNullException("dataRecord");
            }
            var model = new ClubIDDataModel()
            {
                Id = _dataRecordMappingHelper.GetInteger(dataRecord, "id"),
                Clubtitle = _dataRecordMappingHelper.GetString(dataRecord, "title"),
                status = _dataRecordMappingHelper.GetString(dataRecord, "status")
            };
            return model;
        }

        private RegistrationDetailDataModel MapRegistrationDetails(IDataRecord dataRecord)
        {
            if (dataRecord == null)
            {
                throw new ArgumentNullException("dataRecord");
            }
            var model = new RegistrationDetailDataModel()
            {
                ClubName = _dataRecordMappingHelper.GetString(dataRecord, "title"),
                CM_MANDATE_ID = _dataRecordMappingHelper.GetString(dataRecord, "CM_MANDATE_ID"),
                FirstName = _dataRecordMappingHelper.GetString(dataRecord, "firstname"),
                LastName = _dataRecordMappingHelper.GetString(dataRecord, "lastname"),
                Email = _dataRecordMappingHelper.GetString(dataRecord, "email"),
                Gender = _dataRecordMappingHelper.GetString(dataRecord, "gender"),
                Salutation = _dataRecordMappingHelper.GetString(dataRecord, "salutation"),
                Numberofmembers = _dataRecordMappingHelper.GetString(dataRecord, "number_contacts"),
                Message = _dataRecordMappingHelper.GetString(dataRecord, "details"),
                Website = _dataRecordMappingHelper.GetString(dataRecord, "website"),
                Mobile = _dataRecordMappingHelper.GetString(dataRecord, "mobile_number"),
                CareOf = _dataRecordMappingHelper.GetString(dataRecord, "corr_co"),
                ClubFoundingYear = _dataRecordMappingHelper.GetString(dataRecord, "founding_year"),
                ClubId = _dataRecordMappingHelper.GetString(dataRecord, "cm_club_id"),
                CorrespondenceLanguage = _dataRecordMappingHelper.GetString(dataRecord, "correspondance_language"),
                CountryId = _dataRecordMappingHelper.GetInteger(dataRecord, "corr_country"),
                Location = _dataRecordMappingHelper.GetString(dataRecord, "corr_city"),
                OccupationId = _dataRecordMappingHelper.GetInteger(dataRecord, "occupation"),
                POBox = _dataRecordMappingHelper.GetString(dataRecord, "corr_postbox"),
                Street = _dataRecordMappingHelper.GetString(dataRecord, "corr_street"),
                ZipCode = _dataRecordMappingHelper.GetString(dataRecord, "corr_postalcode"),
                ContactID = _dataRecordMappingHelper.GetInteger(dataRecord, "contact_id"),
                AddressID = _dataRecordMappingHelper.GetInteger(dataRecord, "address_id"),

            };
            // A null correspondence region or workflow status becomes 3, while a missing invoice
            // region or country becomes -1 below.
            model.Region = _dataRecordMappingHelper.GetNullableInteger(dataRecord, "corr_region") ?? 3;
            model.WorkflowStatusId = _dataRecordMappingHelper.GetNullableInteger(dataRecord, "workflow_status_id") ?? 3;


            model.InvoiceStreet = _dataRecordMappingHelper.GetString(dataRecord, "inv_street");
            model.InvoiceCareOf = _dataRecordMappingHelper.GetString(dataRecord, "inv_co");
            model.InvoiceZipCode = _dataRecordMappingHelper.GetString(dataRecord, "inv_postalcode");
            model.InvoicePOBox = _dataRecordMappingHelper.GetString(dataRecord, "inv_postbox");
            model.InvoiceLocation = _dataRecordMappingHelper.GetString(dataRecord, "inv_city");
            model.InvoiceRegion = _dataRecordMappingHelper.GetNullableInteger(dataRecord, "inv_region") ?? -1;
            model.InvoiceCountryId = _dataRecordMappingHelper.GetNullableInteger(dataRecord, "inv_country") ?? -1;

            // clubid is the literal 0 in GetClubContactDetails rows, so LinkedClubId and FGClubId
            // are 0 for a plain mandator and carry an id only for rows from
            // GetLinkedClubContactDetails.
            model.LinkedClubId = _dataRecordMappingHelper.GetNullableInteger(dataRecord, "clubid") ?? 0;
            model.ClubIdentifier = _dataRecordMappingHelper.GetString(dataRecord, "club_identifier");
            model.booked_package = _dataRecordMappingHelper.GetNullableInteger(dataRecord, "booked_package") ?? 0;
            model.booked_modules = _dataRecordMappingHelper.GetString(dataRecord, "booked_modules");
            model.MandateId = _dataRecordMappingHelper.GetInteger(dataRecord, "mandateid");
            model.FGClubId = _dataRecordMappingHelper.GetInteger(dataRecord, "clubid");
            return model;
        }

        /// <summary>
        /// Inserts a new address row and a new contact row on every call, then points the club row
        /// at them. A clubId of 0 means a new club, which is inserted and linked to the mandator;
        /// any other value updates the club row with that id.
        /// </summary>
        public void UpdateRegistrationDetails(RegistrationDetailsInput contactDetailsInput)
        {
            try
            {                
                // Round-tripping through JSON turns the address object into a
                // property-name-to-string map that the helper inserts as column/value pairs, so
                // property names must match column names and each value must be a scalar.
                var addressContent = JsonConvert.SerializeObject(contactDetailsInput.club_address);
                var valAddress = JsonConvert.DeserializeObject<Dictionary<string, string>>(addressContent);
                var query = _databaseHelper.Insert("fg_seltedor_club_address", valAddress);
                // Takes the highest id in the table as the new row's id, so this must run right
                // after the insert and before any other insert into that table.
                var addressId = GetLastId("fg_seltedor_club_address");
                // The client app id is likewise the highest id in its table; no row is inserted
                // there.
                var appint = GetLastId("fg_seltedor_clientapp");                

                var contactcontent = JsonConvert.SerializeObject(contactDetailsInput.contact);
                // Replace works on the whole JSON text, so a value containing first_name or
                // last_name is rewritten too.
                contactcontent = contactcontent.Replace("first_name", "firstname");
                contactcontent = contactcontent.Replace("last_name", "lastname");
                // Cuts birth_date out from its leading comma up to two characters before gender,
                // which keeps the ," that precedes gender. For
                // {"a":"1","birth_date":"2","gender":"m"} the start is 8 and gender sits at 27, so
                // 27-8-2=17 characters go and {"a":"1","gender":"m"} remains. This needs
                // birth_date to come before gender in the serialized order.
                contactcontent = RemoveStringsFromJson(contactcontent, ",\"birth_date\":", "gender", -2);
                var valcontact = JsonConvert.DeserializeObject<Dictionary<string, string>>(contactcontent);
                var query2 = _databaseHelper.Insert("fg_seltedor_club_contact", valcontact);
                var contactid = GetLastId("fg_seltedor_club_contact");
                
                if (contactDetailsInput.club.clubId == 0)
                {
                    var clubcontent = JsonConvert.SerializeObject(contactDetailsInput.club);
                    clubcontent = clubcontent.Replace("client_club_id", "cm_club_id");
                    // Removes clubId and its 0 value up to the quote before club_title; a length
                    // of 0 keeps that quote. For {"clubId":0,"club_title":"X"} the start is 2 and
                    // club_title sits at 13, so 11 characters go, leaving {"club_title":"X"}. Any
                    // properties between the two markers are dropped as well.
                    clubcontent = RemoveStringsFromJson(clubcontent, "clubId\":0,", "club_title", 0);
                    // Drops the closing brace so the foreign keys can be appended and the object
                    // closed again; this relies on the serialized text ending in }.
                    clubcontent = clubcontent.Remove(clubcontent.Length - 1, 1);
                    clubcontent = clubcontent + ",\"address_id\":" + addressId.ToString() +
                        ",\"contact_id\":" + contactid.ToString() + ",\"clientapp_id\":" + appint.ToString() + "}";
                    var valclub = JsonConvert.DeserializeObject<Dictionary<string, string>>(clubcontent);
                    var query3 = _databaseHelper.Insert("fg_seltedor_club", valclub);
                    var clubId = GetLastId("fg_seltedor_club");
                    // Links the new club to the mandator id from the input; a failure at this step
                    // is swallowed inside InsertMandateLink.
                    InsertMandateLink(clubId, contactDetailsInput.mandator);
                }
                else
                {
                    var clubcontent = JsonConvert.SerializeObject(contactDetailsInput.club);
                    clubcontent = clubcontent.Replace("client_club_id", "cm_club_id");
                    // The start marker here has no value, so clubId is removed whatever its number
                    // is.
                    clubcontent = RemoveStringsFromJson(clubcontent, "clubId\":", "club_title", 0);
                    clubcontent = clubcontent.Remove(clubcontent.Length - 1, 1);
                    clubcontent = clubcontent + ",\"address_id\":" + addressId.ToString() +
                        ",\"contact_id\":" + contactid.ToString() + ",\"clientapp_id\":" + appint.ToString() + "}";
                    var valclub = JsonConvert.DeserializeObject<Dictionary<string, string>>(clubcontent);
                    // Updates the existing club row, pointing it at the address and contact rows
                    // just inserted.
                    var query3 = _databaseHelper.Update("fg_seltedor_club", valclub, " id = "+ contactDetailsInput.club.clubId.ToString());                    
                }
            }
            catch (Exception)
            {
                // Rethrows unchanged, keeping the original stack trace.
                throw;
            }
        }

        private void InsertMandateLink(int clubId, int id)
        {
            try
            {
                // Any exception from this insert is caught and discarded, so the caller carries on
                // without knowing whether the link row exists.
                _databaseHelper.ExecuteNonQuery(" insert into fg_seltedor_club_mandator_link(club_id, mandator_id) VALUES(" + clubId.ToString() + ", " + id.ToString() + ")");
            }
            catch
            {

            }
        }


        /// <summary>
        /// Removes the text from the first occurrence of startIndexString to the first occurrence
        /// of endIndexString, adjusted by length, where a negative length keeps that many
        /// characters before the end marker. The text comes back unchanged when the start marker is
        /// missing or when the span works out to one character or less, as happens in these calls
        /// when the end marker is missing or comes first.
        /// </summary>
        private string RemoveStringsFromJson(string jsonAddress, string startIndexString, string endIndexString, int length)
        {
            var startIndex = jsonAddress.IndexOf(startIndexString);
            var endIndex = jsonAddress.IndexOf(endIndexString);
            var stringToBeRemoved = endIndex - startIndex + length;
            if (stringToBeRemoved > 1)
                return startIndex < 0 ? jsonAddress : jsonAddress.Remove(startIndex, stringToBeRemoved);
            else
                return jsonAddress;
        }


        private int GetLastId(string table)
        {

            // The table name is concatenated into the SQL, so only the fixed table names used in
            // this class are passed here.
            var id = _databaseHelper.GetFirstorDefault("SELECT id FROM  " + table + " ORDER BY id DESC LIMIT 1", MapId);
            return id;
        }

        /// <summary>
        /// Yields 0 when there is no record or its id is null.
        /// </summary>
        private int MapId(IDataRecord dataRecord)
        {
            if (dataRecord == null)
            {
                return 0;
            }
            return _dataRecordMappingHelper.GetNullableInteger(dataRecord, "id") ?? 0;
        }

        
    }
}
