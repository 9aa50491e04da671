/*
 * Reads and updates client-app rows in a SQLite table. It maps one joined client, address and
 * contact row into an AuthTokenInput, and it writes the cm_client_id, installation_id and
 * last_accessed_at columns. Queries run through the database helper with a mapping callback.
 * String values are spliced into the SQL text after EscapeSqlString doubles their single quotes.
 * MapTokenDetails also keeps the "installation_id" entry in the shared application state in step
 * with the row, and it creates a new GUID when neither the row nor the state holds one.
 */
using DataAccess.External.LanrelorIntermediateServer.Model;
using DataAccess.SQLite.Common.Contract;
using Infrastructure.Cache.Contract;
using System;
using System.Data;

namespace DataAccess.SQLite
{
    public class TokenDetailsRepository : ITokenDetailsRepository
    {

        private readonly IDatabaseHelper _databaseHelper;
        private readonly IDataRecordMappingHelper _dataRecordMappingHelper;
        private readonly IApplicationState _applicationState;
        /// <summary>
        /// The three dependencies are stored as given, with no null checks.
        /// </summary>
        public TokenDetailsRepository(IDatabaseHelper databaseHelper, IDataRecordMappingHelper dataRecordMappingHelper, IApplicationState applicationState)
        {
            _databaseHelper = databaseHelper;
            _dataRecordMappingHelper = dataRecordMappingHelper;
            _applicationState = applicationState;
        }

        public AuthTokenInput GetLicenseKeyFromDB()
        {
            // The inner joins drop client-app rows that lack a matching address or contact.
            // Ordering by A.id descending with Limit 1 picks the row with the highest id. A.id is
            // aliased as clientapp, which MapTokenDetails reads into clientId.
            string query = "select A.id clientapp, license_id, installation_id , B.corr_co, B.corr_street,    B.corr_postbox,B.corr_postalcode, B.corr_city,    B.corr_country,    B.corr_region,	C.firstname,    C.lastname,    C.email,    C.gender,    C.mobile_number,    C.salutation,    C.details , C.fax_number from fg_seltedor_clientapp A INNER JOIN fg_seltedor_club_address B on B.id = A.address_id	INNER JOIN fg_seltedor_club_contact C on C.id= A.contact_id  order by A.id desc Limit 1";
            return _databaseHelper.GetFirstorDefault<AuthTokenInput>(query, MapTokenDetails);
        }


        public string GetCMClientIDFromDB()
        {
            string query = "select cm_client_id from fg_seltedor_clientapp where is_deleted = 0";

            var response = _databaseHelper.GetFirstorDefault<string>(query, MapCmClientId);
            // Null and empty results both come back as String.Empty, so callers always receive a
            // non-null string.
            if (String.IsNullOrEmpty(response))
                return String.Empty;
            else
                return response;
        }

        public void UpdateCMClientIDFromDB(string CMClientId)
        {
            // The statement has no where clause, so it sets cm_client_id on every row of the
            // table, whatever its is_deleted value.
            string query = "update fg_seltedor_clientapp set cm_client_id = '" + EscapeSqlString(CMClientId) + "'";
            _databaseHelper.ExecuteNonQuery(query);
        }

        private string MapCmClientId(IDataRecord dataRecord)
        {
            return _dataRecordMappingHelper.GetString(dataRecord, "cm_client_id");
        }


        public AuthTokenInput MapTokenDetails(IDataRecord dataRecord)
        {
            string licenseKey;

            // The installation id comes from the row when the row has one. Otherwise the value in
            // application state is reused, and only when that is missing too is a new GUID made
            // and stored there, so later calls against the same state return the same id. The new
            // GUID is not written to the table here.
            if (String.IsNullOrEmpty(_dataRecordMappingHelper.GetString(dataRecord, "installation_id")))
            {
                if (_applicationState.IsKeyAvailable("installation_id"))
                    licenseKey = _applicationState.GetValue<string>("installation_id");
                else
                {
                    licenseKey = Guid.NewGuid().ToString();
                    _applicationState.SetValue("installation_id", licenseKey);
                }
            }
            else
            {
                licenseKey = _dataRecordMappingHelper.GetString(dataRecord, "installation_id");
                // An id already in application state is kept rather than replaced by the row's
                // value.
                if (!_applicationState.IsKeyAvailable("installation_id"))
                    _applicationState.SetValue("installation_id", licenseKey);
            }
            if (dataRecord == null)
            {
                throw new ArgumentNullException("dataRecord");
            }


            // client_app_id receives the installation id chosen above, while A.id goes to
            // clientId. A null corr_country or corr_region becomes 0.
            return new AuthTokenInput
            {
                license_id = _dataRecordMappingHelper.GetString(dataRecord, "license_id"),
                client_app_id = licenseKey,
                clientId = _dataRecordMappingHelper.GetInteger(dataRecord, "clientapp"),
                ContactData = new ContactData
                {
                    FirstName = _dataRecordMappingHelper.GetString(dataRecord, "firstname"),
                    LastName = _dataRecordMappingHelper.GetString(dataRecord, "lastname"),
                    Email = _dataRecordMappingHelper.GetString(dataRecord, "email"),
                    Gender = _dataRecordMappingHelper.GetString(dataRecord, "gender"),
                    MobileNumber = _dataRecordMappingHelper.GetString(dataRecord, "mobile_number"),
                    Salutation = _dataRecordMappingHelper.GetString(dataRecord, "salutation"),
                    Comments = _dataRecordMappingHelper.GetString(dataRecord, "details"),
                    fax_number = _dataRecordMappingHelper.GetString(dataRecord, "fax_number")
                },
                ClubContactData = new ClubContactData
                {
                    CareOf = _dataRecordMappingHelper.GetString(dataRecord, "corr_co"),
                    Street = _dataRecordMappingHelper.GetString(dataRecord, "corr_street"),
                    POBox = _dataRecordMappingHelper.GetString(dataRecord, "corr_postbox"),
                    ZipCode = _dataRecordMappingHelper.GetString(dataRecord, "corr_postalcode"),
                    Location = _dataRecordMappingHelper.GetString(dataRecord, "corr_city"),
                    CountryId = _dataRecordMappingHelper.GetNullableInteger(dataRecord, "corr_country") ?? 0,
                    Region = _dataRecordMappingHelper.GetNullableInteger(dataRecord, "corr_region") ?? 0
                }
            };
        }

        public void UpdateInstallationId(int clientId, string licenseKey)
        {
            // clientId is an int, so it is appended as plain digits, while licenseKey is quoted
            // after escaping.
            string query = "update fg_seltedor_clientapp set installation_id = '" + EscapeSqlString(licenseKey) + "' where id = " + clientId.ToString() + "; ";

            _databaseHelper.ExecuteNonQuery(query);
        }

        public void UpdateLastAccessedTime()
        {
            // Like the cm_client_id update, this stamps every row in the table, using SQLite's
            // local-time clock.
            string query = "update fg_seltedor_clientapp set last_accessed_at = datetime('now','localtime'); ";

            _databaseHelper.ExecuteNonQuery(query);
        }

        private static string EscapeSqlString(string value)
        {
            // Null becomes an empty string, and each single quote is doubled so it stays inside
            // the quoted literal; for example, O'Brien becomes O''Brien.
            return (value ?? String.Empty).Replace("'", "''");
        }

    }
}
