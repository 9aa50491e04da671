/*
 * Keeps a local SQLite copy of client app data in step with data received from a server: the
 * client app row, its clubs and mandators, their addresses and contacts, and club–mandator links.
 * InsertData is the main sync path. It reads the current local state and may wipe tables and end
 * the process when the server's workflow status goes backwards or a reset stamp changes. Otherwise
 * it rewrites each record by serialising the server model to JSON, reshaping that text with string
 * edits, deserialising it into a flat column dictionary and inserting it. Other methods read
 * single client app columns, check that required tables exist and hold rows, and roll local data
 * back to the soft-deleted state.
 */
using DataAccess.External.LanrelorIntermediateServer.Model;
using DataAccess.SQLite.Common.Contract;
using DataAccess.SQLite.Status.Contract;
using Newtonsoft.Json;
using Settings;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace DataAccess.SQLite.Status
{
    /// <summary>
    /// Repository over the fg_seltedor_* tables; it holds no state of its own beyond the two
    /// injected helpers, so every call reads or writes the database directly.
    /// </summary>
    public class StatusDetailRepository : IStatusDetailRepository
    {
        /// <summary>
        /// Runs all SQL; its GetFirstorDefault, GetAll, GetScalar, ExecuteNonQuery and Insert calls
        /// are the only way this class touches the database.
        /// </summary>
        private readonly IDatabaseHelper _databaseHelper;
        /// <summary>
        /// Reads typed column values out of a data record for the private Map* callbacks passed to
        /// the database helper.
        /// </summary>
        private readonly IDataRecordMappingHelper _dataRecordMappingHelper;

        /// <summary>
        /// Both helpers are stored as given; nothing here checks them for null, so a null helper
        /// only fails when a method first uses it.
        /// </summary>
        public StatusDetailRepository(IDatabaseHelper databaseHelper, IDataRecordMappingHelper dataRecordMappingHelper)
        {
            _databaseHelper = databaseHelper;
            _dataRecordMappingHelper = dataRecordMappingHelper;
        }

        /// <summary>
        /// Returns the workflow status of the first non-deleted client app row; MapStatus turns a
        /// mapping failure into 0, and the result when no row exists depends on the helper's
        /// default for int.
        /// </summary>
        public int GetStatus()
        {
            var Sql = "select workflow_status_id from fg_seltedor_clientapp where is_deleted = 0 Limit 1";
            return _databaseHelper.GetFirstorDefault(Sql, MapStatus);
        }

        /// <summary>
        /// Deletes the file whose path is held in EnvironMentVariables.APPConnectionString, so that
        /// setting is used here as a file path, not a connection string. Returns true when the file
        /// is gone or was never there, and false on any exception such as a locked file.
        /// </summary>
        public Boolean RemoveLocalDB()
        {
            try
            {
                if (File.Exists(EnvironMentVariables.APPConnectionString))
                    File.Delete(EnvironMentVariables.APPConnectionString);
                return true;
            } catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Blanks lastupdated on every client app row; any failure is swallowed so callers never
        /// see an exception.
        /// </summary>
        private void ClearLastUpdated()
        {
            try
            {
                var sql = "update fg_seltedor_clientapp set lastupdated =''";
                _databaseHelper.ExecuteNonQuery(sql);
            } catch { }
        }

        /// <summary>
        /// Reads lastupdated from the row with the highest id, i.e. the most recently inserted
        /// client app row, regardless of is_deleted.
        /// </summary>
        public String GetLastUpdated()
        {
            var Sql = "select lastupdated from fg_seltedor_clientapp  ORDER BY id DESC LIMIT 1";
            return _databaseHelper.GetFirstorDefault(Sql, MapToString);
        }

        /// <summary>
        /// The three Get*ResetAt readers below all take the newest row by id; InsertData calls them
        /// before it deletes and re-inserts that row, so it compares the server's stamps with the
        /// pre-sync values.
        /// </summary>
        public String GetLastAppResetAt()
        {
            var Sql = "select clientapp_reset_at from fg_seltedor_clientapp  ORDER BY id DESC LIMIT 1";
            return _databaseHelper.GetFirstorDefault(Sql, MaptoAppReset);
        }

        public String GetLastFinResetAt()
        {
            var Sql = "select financemigration_reset_at from fg_seltedor_clientapp  ORDER BY id DESC LIMIT 1";
            return _databaseHelper.GetFirstorDefault(Sql, MaptoFinReset);
        }

        public String GetLastCntResetAt()
        {
            var Sql = "select contactmigration_reset_at from fg_seltedor_clientapp  ORDER BY id DESC LIMIT 1";
            return _databaseHelper.GetFirstorDefault(Sql, MaptoCntReset);
        }

        /// <summary>
        /// The MaptoAppReset, MaptoCntReset and MaptoFinReset callbacks each read one reset stamp
        /// column as a string for the matching reader above.
        /// </summary>
        private String MaptoAppReset(IDataRecord dataRecord)
        {
            return _dataRecordMappingHelper.GetString(dataRecord, "clientapp_reset_at");
        }

        private String MaptoCntReset(IDataRecord dataRecord)
        {
            return _dataRecordMappingHelper.GetString(dataRecord, "contactmigration_reset_at");
        }

        private String MaptoFinReset(IDataRecord dataRecord)
        {
            return _dataRecordMappingHelper.GetString(dataRecord, "financemigration_reset_at");
        }

        public void ResetContactMigrationInClientApp(int status)
        {
            var sql = "update fg_seltedor_clientapp set contactmigration_status_id = " + status.ToString() + " where is_deleted = 0";
        }

        /// <summary>
        /// Normalises a null result from the mapper to string.Empty, so callers get either the
        /// stored id or an empty string, never null.
        /// </summary>
        public String GetCMClientIDFromDB()
        {
            var Sql = "select cm_client_id from fg_seltedor_clientapp where is_deleted = 0";
            var CMID = _databaseHelper.GetFirstorDefault(Sql, MapCmClientId);
            if (String.IsNullOrEmpty(CMID))
                return string.Empty;
            return CMID;
        }

        /// <summary>
        /// Updates cm_client_id on every client app row, deleted or not. A null id is stored as
        /// empty text, and single quotes are doubled so a value such as O'Neil becomes 'O''Neil'
        /// inside the SQL literal.
        /// </summary>
        public void UpdateCMClientIDFromDB(string CMClientId)
        {
            var Sql = "update fg_seltedor_clientapp set cm_client_id = '" + (CMClientId ?? string.Empty).Replace("'", "''") + "'";
            _databaseHelper.ExecuteNonQuery(Sql);
        }

        /// <summary>
        /// Sets lastupdated to the text form of DateTime.MinValue rather than blank. It always
        /// returns true; a database error propagates as an exception instead of producing false.
        /// </summary>
        public Boolean ResetUpdatedTime()
        {
            var Sql = "update fg_seltedor_clientapp set lastupdated = '0001-01-01T00:00:00'";
            _databaseHelper.ExecuteNonQuery(Sql);
            return true;
        }

        private String MapCmClientId(IDataRecord dataRecord)
        {
            return _dataRecordMappingHelper.GetString(dataRecord, "cm_client_id");
        }
        /// <summary>
        /// Applies a server snapshot to the local tables and always returns string.Empty: early
        /// exits, completion and any caught exception look the same to the caller. The one visible
        /// side channel is process termination via Environment.Exit when a reset is detected.
        /// </summary>
        public String InsertData(ServerDataDetails serverData)
        {
            if (serverData == null)
                return string.Empty;
            try
            {
                // read the user language stored in the clientapp
                var Sql = "select user_language from fg_seltedor_clientapp where is_deleted = 0";
                // Captured before the client app row is deleted so it can be written back into the
                // new row.
                var language = _databaseHelper.GetFirstorDefault(Sql, MapLanguage);

                // we check if the lastupdate wherever getting is to decide to resetData to default
                var lastAppReset = GetLastAppResetAt();
                // The stored reset stamps are read now, before any table is rewritten, and
                // compared with the server's values only after all inserts at the end of the
                // method.
                var lastFinReset = GetLastFinResetAt();
                var lastCntReset = GetLastCntResetAt();

                int prevStatus = 0;
                Sql = "select workflow_status_id from fg_seltedor_clientapp";
                // This read has no is_deleted filter, unlike the status reads around it, so it
                // takes whichever client app row the helper returns first.
                prevStatus = _databaseHelper.GetFirstorDefault(Sql, MapWorkflow);

                int workStatus = 0;
                int contactStatus = 0;
                int financeStatus = 0;

                Sql = "select contactmigration_status_id from fg_seltedor_clientapp where is_deleted = 0";
                // Convert.ToInt32 on a null nullable int yields 0. These local values are
                // overwritten from the server data further down before they are used.
                contactStatus = Convert.ToInt32(_databaseHelper.GetFirstorDefault(Sql, MapContactWorkflow));

                Sql = "select financemigration_status_id from fg_seltedor_clientapp where is_deleted = 0";
                financeStatus = Convert.ToInt32(_databaseHelper.GetFirstorDefault(Sql, MapFinanceWorkflow));
                // A local status of 0 means there is no usable client app row yet, so nothing is
                // synced.
                if (prevStatus == 0)
                    return string.Empty;
                Sql = "Select cm_club_id from fg_seltedor_mandator";
                // Keeps the existing cm_club_id values in table order; the mandator loop uses them
                // by position to fill blank CM_MANDATE_ID values.
                var prevMandators = _databaseHelper.GetAll(Sql, MapMandatordetails);

                var clientId = serverData.client.id;
                // The initial 1 is replaced at once by the server's workflow status, which is
                // later written into the client app and mandator rows.
                var status = 1; //clientdone
                status = serverData.client.workflow_status_id;
                // The server's reset stamps as text, compared with the stored text after the
                // inserts; any difference in formatting counts as a change.
                String clientReset = serverData.client.clientapp_reset_at.ToString();
                String finReset = serverData.client.financemigration_reset_at.ToString();
                String cntReset = serverData.client.contactmigration_reset_at.ToString();
                contactStatus = serverData.client.contactmigration_status_id;
                financeStatus = serverData.client.financemigration_status_id;

                // reset
                if (prevStatus == 2 && status == 2)
                    return string.Empty;
                // Treats a backward move in workflow status as a server-side reset. For example,
                // local 4 and server 1 give 4 > 1, 1 < 3 and 4 != 2, so all four tables are
                // emptied and the process exits. Local 2 and server 1 skip the wipe because of the
                // last test.
                if (prevStatus > status)
                    if (serverData.client.workflow_status_id < 3)
                        if (prevStatus != 2)
                        {
                            Sql = "delete from fg_seltedor_mandator";
                            _databaseHelper.ExecuteNonQuery(Sql);
                            Sql = "delete from fg_seltedor_clientapp ";
                            _databaseHelper.ExecuteNonQuery(Sql);
                            Sql = "delete from fg_seltedor_club";
                            _databaseHelper.ExecuteNonQuery(Sql);
                            Sql = "delete from fg_seltedor_club_mandator_link";
                            _databaseHelper.ExecuteNonQuery(Sql);
                            MessageBox.Show("Client App is being reset. Please restart the ClubMaker.  Press ok to stop",
                                "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            // Ends the whole process after the user dismisses the dialog, so no
                            // later code, including the catch block, runs.
                            Environment.Exit(0);
                        }

                #region clientApp
                var queryAddress = "select license_id from fg_seltedor_clientapp limit 1";
                // Reads license, contact and address ids from the current row before it is
                // deleted, so the new row can keep them; the server client object is overwritten
                // with these values.
                var licenseId = _databaseHelper.GetFirstorDefault(queryAddress, Maplicense);

                queryAddress = "select contact_id from fg_seltedor_clientapp limit 1";
                var contactId = _databaseHelper.GetFirstorDefault(queryAddress, MapContact);

                queryAddress = "select address_id from fg_seltedor_clientapp limit 1";
                var addressId = _databaseHelper.GetFirstorDefault(queryAddress, MapAddress);


                var deleteClientAppSql = "delete from fg_seltedor_clientapp;";
                var result = _databaseHelper.ExecuteNonQuery(deleteClientAppSql);

                // With no clubs from the server, local clubs and their links are cleared;
                // otherwise clubs are replaced one by one in the club loop.
                if (serverData.club.Count == 0) {
                    var delClub = "delete from fg_seltedor_club";
                    _databaseHelper.ExecuteNonQuery(delClub);
                    delClub = "delete from fg_seltedor_club_mandator_link";
                    _databaseHelper.ExecuteNonQuery(delClub);
                }
                // When mandators arrive, all local mandators are replaced, and the client app row
                // takes its contact and address ids from the first mandator instead of the values
                // read above.
                if (serverData.mandator.Count > 0)
                {
                    var deleteMandator = "delete from fg_seltedor_mandator";
                    _databaseHelper.ExecuteNonQuery(deleteMandator);
                    contactId = serverData.mandator[0].contact.id.ToString();
                    addressId = serverData.mandator[0].address.id.ToString();
                }

                // Clears any row with the server's client id before the insert, in addition to the
                // table-wide delete above.
                DeleteIfIDExists(clientId, "fg_seltedor_clientapp");
                serverData.client.license_id = licenseId;
                serverData.client.contact_id = contactId;
                serverData.client.address_id = addressId;
                serverData.client.user_language = language;
                var json = JsonConvert.SerializeObject(serverData.client);
                // Cuts the nested workflow_status object from its key up to and including the
                // first "}," so the JSON holds only scalar values. Dictionary<string,string>
                // deserialisation cannot take a nested object.
                json = RemoveStringsFromJson(json, "\"workflow_status", "},", 2);

                // Appends is_deleted = 0 and the saved user language when the serialised client
                // has no is_deleted field, by dropping the closing brace and adding the pairs
                // before a new one.
                if (!json.Contains(",\"is_deleted\":"))
                {
                    json = json.Remove(json.Length - 1, 1);
                    json = json + ",\"is_deleted\":0,\"user_language\":\"" + language + "\"}";
                }
                // These edits drop null or empty status fields and fill a null workflow_status_id
                // with the server status, so the inserted row has no null status values.
                json = json.Replace("\"workflow_status\":null,", "");
                json = json.Replace("\"lanrelor_status\":\"\",", "");
                json = json.Replace("\"workflow_status_id\":null,", "\"workflow_status_id\":" + status.ToString() + ", ");
                json = json.Replace("\"lanrelor_status_id\":null,", "");
                json = json.Replace("\"contactmigration_status_id\":null,", "");
                json = json.Replace("\"financemigration_status_id\":null,", "");
                // Each value becomes a string, giving the column-name to value map that the
                // helper's Insert uses for fg_seltedor_club.
                var dic = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
                var resClient = _databaseHelper.Insert("fg_seltedor_clientapp", dic);
                #endregion

                #region club
                foreach (var club in serverData.club)
                {
                    // Single quotes in the title are doubled before serialising, so the escaping
                    // travels inside the JSON into the inserted value.
                    club.club_title = club.club_title.Replace("'", "''");
                    DeleteIfIDExists(club.id, "fg_seltedor_club");
                    var jsonClub = JsonConvert.SerializeObject(club);
                    // The edits below flatten the club JSON to table columns. They drop a null
                    // occupation, rename occupation_id, cut the activity object and turn
                    // "address":{"id":… and "contact":{"id":… into address_id and contact_id. The
                    // rest of each nested object, from corr_co and from firstname onward, is then
                    // cut out.
                    jsonClub = jsonClub.Replace(",\"occupation\":null", "");
                    jsonClub = jsonClub.Replace("occupation_id", "occupation");
                    jsonClub = RemoveStringsFromJson(jsonClub, "\"activity\":", "},", 2);
                    jsonClub = jsonClub.Replace("address\":{\"id\":", "address_id\":");
                    jsonClub = RemoveStringsFromJson(jsonClub, "\"corr_co\":", "\"contact\"", 0);
                    jsonClub = jsonClub.Replace("contact\":{\"id\":", "contact_id\":");
                    jsonClub = RemoveStringsFromJson(jsonClub, "\"firstname\":", "},", 2);

                    // Renames workflow_status to workflow_status_id. This also turns an existing
                    // workflow_status_id key into workflow_status_id_id, and doubled commas left
                    // by the removals are collapsed afterwards.
                    jsonClub = jsonClub.Replace("workflow_status", "workflow_status_id");
                    jsonClub = jsonClub.Replace("booked_package_id", "booked_package");
                    jsonClub = jsonClub.Replace("\"workflow_status_id\":null,", "");
                    jsonClub = jsonClub.Replace("\"lanrelor_status_id\":null", "");
                    jsonClub = jsonClub.Replace(",,", ",");
                    // Replaces the final brace to add clientapp_id, tying each club row to the
                    // client app inserted above; RollBackMandator uses the same kind of link for
                    // mandators.
                    jsonClub = jsonClub.Remove(jsonClub.Length - 1, 1);
                    jsonClub = jsonClub + ",\"clientapp_id\":" + clientId.ToString() + "}";
                    var dicClub = JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonClub);
                    var resClub = _databaseHelper.Insert("fg_seltedor_club", dicClub);
                    // The nested address and contact are stored as their own rows after the club,
                    // keyed by their own ids.
                    SaveAddress(club.address);
                    SaveContact(club.contact);
                }
                #endregion

                #region Mandator 
                var index = 0;
                foreach (var mandator in serverData.mandator)
                {
                    SaveAddress(mandator.address);
                    SaveContact(mandator.contact);
                  
                    // A blank mandate id is filled from the mandator that held the same position
                    // before the sync. This relies on the earlier rows being present in at least
                    // the same number and order as the server list.
                    if (mandator.CM_MANDATE_ID.Trim().Length == 0)
                        mandator.CM_MANDATE_ID = prevMandators[index].cm_club_id;
                    index++;
                    mandator.title = mandator.title.Replace("'", "''");
                    DeleteIfIDExists(mandator.id, "fg_seltedor_mandator");
                    var jsonMandator = JsonConvert.SerializeObject(mandator);

                    jsonMandator = jsonMandator.Replace("occupation\":{\"id", "occupation");
                    jsonMandator = jsonMandator.Replace("\"contact\":{\"id", "\"contact_id");
                    jsonMandator = RemoveStringsFromJson(jsonMandator, "\"firstname\":", "},", 2);
                    jsonMandator = jsonMandator.Replace("\"address\":{\"id", "\"address_id");
                    // With length -1, the cut runs from ,"corr_co": up to one character before the
                    // first workflow_status, leaving its opening quote so the following key stays
                    // valid JSON.
                    jsonMandator = RemoveStringsFromJson(jsonMandator, "\"corr_co\":", "workflow_status", -1);
                    jsonMandator = jsonMandator.Replace("\"workflow_status\":null,", "");
                    // A zero workflow_status_id from the server is replaced with the client
                    // status, so mandators carry the same status as the client app row.
                    jsonMandator = jsonMandator.Replace("\"workflow_status_id\":0,", "\"workflow_status_id\":" + status.ToString() + ", ");
                    jsonMandator = jsonMandator.Replace("\"lanrelor_status\":\"\",", "");
                    jsonMandator = jsonMandator.Replace("\"lanrelor_status_id\":0,", "");
                    jsonMandator = jsonMandator.Replace("\"occupation\":null,", "");
                    jsonMandator = jsonMandator.Replace("\"occupation_id\"", "\"occupation\"");
                    jsonMandator = jsonMandator.Replace("\"lanrelor_status\"", "\"lanrelor_status_id\"");
                    jsonMandator = jsonMandator.Replace("\"contactmigration_status_id\"", "\"contactmigration_status_id\"");
                    jsonMandator = jsonMandator.Replace("\"financemigration_status_id\"", "\"financemigration_status_id\"");
                    // With length 1, removes the ,"activity": field up to and including the first
                    // closing brace in the text.
                    jsonMandator = RemoveStringsFromJson(jsonMandator, ",\"activity\":", "}", 1);
                    jsonMandator = jsonMandator.Remove(jsonMandator.Length - 1, 1);
                    jsonMandator = jsonMandator + ",\"clientapp_id\":" + clientId.ToString() + "}";
                    var dicMandator = JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonMandator);
                    var resMandator = _databaseHelper.Insert("fg_seltedor_mandator", dicMandator);
                }
                #endregion
                // Each non-blank stored reset stamp that differs from the server's triggers a
                // message and exit. The new data has already been inserted at this point, so the
                // next start reads the new stamps. Content reset and finance reset messages carry
                // distinct tags.
                if (!string.IsNullOrWhiteSpace(lastAppReset))
                {
                    if (lastAppReset != clientReset)
                    {
                        MessageBox.Show("Client App is being reset. Please restart the ClubMaker.  Press ok to stop",
                            "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);    
                        Environment.Exit(0);
                    }
                }
                if (!string.IsNullOrWhiteSpace(lastCntReset))
                {
                    if (lastCntReset != cntReset)
                    {
                        MessageBox.Show("Client App is being reset. Please restart the ClubMaker [CR001].  Press ok to stop",
                            "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Environment.Exit(0);
                    }
                }
                if (!string.IsNullOrWhiteSpace(lastFinReset))
                {
                    if (lastFinReset != finReset)
                    {
                        MessageBox.Show("Client App is being reset. Please restart the ClubMaker [CR002].  Press ok to stop",
                            "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Environment.Exit(0);                        
                    }
                }
                // Links are saved last and only when no reset stamp forced an exit.
                SaveLinked(serverData.linked, status);
            }
            catch (Exception e)
            {
            }
            return string.Empty;
        }

        /// <summary>
        /// Writes club–mandator links from the server. At workflow status 3 or above, all existing
        /// links are deleted first; below 3, new links are added to whatever is stored. Any
        /// exception stops the loop silently, leaving links written so far in place.
        /// </summary>
        private void SaveLinked(List<LinkedServer> linked, int workflowstatus)
        {
            try
            {
                if (workflowstatus >= 3)
                    DeleteLinkedData();
                if (linked != null)
                {
                    foreach (var LinkingInfo in linked)
                    {
                        var Id = LinkingInfo.mandator.id;
                        var title = LinkingInfo.mandator.title;
                        if (LinkingInfo.linked != null)
                        {
                            foreach (var link in LinkingInfo.linked)
                            {
                                var json = JsonConvert.SerializeObject(link);
                                // These replacements act on every occurrence in the text, not only
                                // on keys, so any key or value containing id or type is changed
                                // too.
                                json = json.Replace("id", "club_id");
                                json = json.Replace("type", "status");
                                // Worked example for a link serialised as
                                // {"club_id":5,"title":"X","status":1}. The start is at index 12
                                // and the first "status" is at 26, so 26 - 12 - 2 = 12 characters
                                // are cut. That leaves {"club_id":5,"status":1}.
                                json = RemoveStringsFromJson(json, ",\"title\":", "status", -2);
                                json = json.Remove(json.Length - 1, 1);
                                // The owning mandator id comes from the outer entry, since each
                                // link object only describes the club side.
                                json = json + ",\"mandator_id\":" + Id.ToString() + "}";
                                var dic = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
                                var test = _databaseHelper.Insert("fg_seltedor_club_mandator_link", dic);
                            }
                        }
                    }
                }
            } catch (Exception e)
            {
            }
        }

        private void DeleteLinkedData()
        {
            var sql = "delete from fg_seltedor_club_mandator_link;";
            _databaseHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// Reads the status columns of the first non-deleted client app row. The two migration
        /// columns are aliased to the names MapStatusDetails reads.
        /// </summary>
        public ClientAppStatusInput GetClientAppMigrationStatus()
        {
            var queryAddress = "select workflow_status_id, contactmigration_status_id as contactmigration_status, financemigration_status_id as financemigration_status from fg_seltedor_clientapp where is_deleted = 0";
            return _databaseHelper.GetFirstorDefault(queryAddress, MapStatusDetails);
        }

        /// <summary>
        /// Fills only the two migration status strings; workflow_status_id is selected by the query
        /// but not read here. Throws on a null record.
        /// </summary>
        public ClientAppStatusInput MapStatusDetails(IDataRecord dataRecord)
        {
            if (dataRecord == null)
            {
                throw new ArgumentNullException("dataRecord");
            }
            return new ClientAppStatusInput
            {
                contactmigration_status = _dataRecordMappingHelper.GetString(dataRecord, "contactmigration_status"),
                financemigration_status = _dataRecordMappingHelper.GetString(dataRecord, "financemigration_status")

            };
        }

        /// <summary>
        /// Removes any existing row with the given id so the following Insert acts as a replace; if
        /// no such row exists, this does nothing.
        /// </summary>
        private void DeleteIfIDExists(int id, string table)
        {
            var sql = "delete from '" + table  + "' WHERE id = " + id.ToString() + ";";
            _databaseHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// Stores a JSON array of the mandator titles in the mandators property of the given object
        /// and returns that same object; a null input throws when the property is set.
        /// </summary>
        public AuthTokenInput GetClientAppMandatorTitles(AuthTokenInput inputDetails)
        {
            var queryAddress = "select title from fg_seltedor_mandator";
            inputDetails.mandators = JsonConvert.SerializeObject(_databaseHelper.GetAll(queryAddress, MapMandatorTitles));
            return inputDetails;
        }

        private MandatorTitle MapMandatorTitles(IDataRecord dataRecord)
        {
            if (dataRecord == null)
            {
                throw new ArgumentNullException("dataRecord");
            }
            return new MandatorTitle
            {
                title = _dataRecordMappingHelper.GetString(dataRecord, "title")
            };
        }

        /// <summary>
        /// SQLite's datetime('now','localtime') stamps every client app row with the database's
        /// local time as text.
        /// </summary>
        public void UpdateLastAccessed()
        {
            var sql = "update fg_seltedor_clientapp set last_accessed_at = datetime('now','localtime'); ";
            _databaseHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// Replaces the contact row by id and inserts its serialised fields as they are, so the
        /// contact JSON must already be flat.
        /// </summary>
        private void SaveContact(ContactServer contact)
        {
            DeleteIfIDExists(contact.id, "fg_seltedor_club_contact");
            var json = JsonConvert.SerializeObject(contact);
            var dic = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
            var res = _databaseHelper.Insert("fg_seltedor_club_contact", dic);
        }

        /// <summary>
        /// Cuts the nested corr_country and corr_region objects and renames their *_id keys to the
        /// plain column names, then renames inv_* ids the same way. The inv pair is dropped only
        /// when both are 0 and appear next to each other in that order.
        /// </summary>
        private void SaveAddress(AddressServer address)
        {
                DeleteIfIDExists(address.id, "fg_seltedor_club_address");
                var json = JsonConvert.SerializeObject(address);
                json = RemoveStringsFromJson(json, "\"corr_country\"", "},", 2);
                json = json.Replace("corr_country_id\"", "corr_country\"");
                json = RemoveStringsFromJson(json, "\"corr_region\"", "},", 2);
                json = json.Replace("corr_region_id\"", "corr_region\"");
                json = json.Replace("\"inv_region_id\":", "\"inv_region\":");
                json = json.Replace("\"inv_country_id\":", "\"inv_country\":");
                json = json.Replace(",\"inv_region\":0,\"inv_country\":0","");
                var dic = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
                var res = _databaseHelper.Insert("fg_seltedor_club_address", dic);
        }

        /// <summary>
        /// Removes text from the first occurrence of the start string through the first occurrence
        /// of the end string plus an adjustment. For {"a":1,"x":{"k":2},"b":3}, with start "x" and
        /// end "}," and length 2, this gives start 7 and end 17. That is 12 characters, leaving
        /// {"a":1,"b":3}.
        /// </summary>
        private String RemoveStringsFromJson(String jsonAddress, String startIndexString, String endIndexString, int length)
        {
            int startInd = jsonAddress.IndexOf(startIndexString);
            // The end string is searched from the beginning of the text, not after the start. If
            // it appears earlier, or is missing (-1), the computed length is usually 1 or less and
            // the text is returned unchanged.
            int endInd = jsonAddress.IndexOf(endIndexString);
            var totLength = endInd - startInd + length;
            // Also returns the input unchanged when the start string is absent.
            if (totLength > 1)
                return startInd < 0 ? jsonAddress : jsonAddress.Remove(startInd, totLength);
            return jsonAddress;
        }

        /// <summary>
        /// Any exception from reading workflow_status_id, such as a missing column or a DBNull,
        /// yields 0, which callers treat as having no status.
        /// </summary>
        private Int32 MapStatus(IDataRecord dataRecord)
        {
            int ret = 0;
            try
            {
                ret = _dataRecordMappingHelper.GetInteger(dataRecord, "workflow_status_id");
            } catch (Exception e)
            {
                ret = 0;
            }
            return ret;
        }

        private String MapToString(IDataRecord dataRecord)
        {
            return _dataRecordMappingHelper.GetString(dataRecord, "lastupdated");
        }

        /// <summary>
        /// Runs the three table checks in order and stops at the first failure. On failure,
        /// failedTable holds that check's code: a separate code for a missing table and for an
        /// empty one. On success it is left as passed in, and any exception gives false.
        /// </summary>
        public Boolean IsPrerequisitesAvailable(ref string failedTable)
        {
            try
            {
                if (!ValidateClientAppTable(ref failedTable))
                {
                    return false;
                }

                if (!ValidateMandatorTable(ref failedTable))
                {
                    return false;
                }

                if (!validateMigrationTable(ref failedTable))
                {
                    return false;
                }

                return true;
            } catch
            {
                return false;
            }
        }

        private bool ValidateClientAppTable(ref string failedTable)
        {
            // sqlite_master lists schema objects, so a count of 0 means the table has not been
            // created.
            var sql = "SELECT count(name) FROM sqlite_master WHERE type='table' AND name='fg_seltedor_clientapp'";
            var isTableExist = _databaseHelper.GetScalar(sql);
            if (!(isTableExist > 0))
            {
                failedTable = "11000";
                return false;
            } else
            {
                sql = "select count(*) from fg_seltedor_clientapp";
                isTableExist = _databaseHelper.GetScalar(sql);
                if (!(isTableExist > 0))
                {
                    failedTable = "11100";
                    return false;
                }
                return true;
            }
        }

        private bool ValidateMandatorTable(ref string failedTable)
        {
            var sql = "SELECT count(name) FROM sqlite_master WHERE type='table' AND name='fg_seltedor_mandator'";
            var isTableExist = _databaseHelper.GetScalar(sql);
            if (!(isTableExist > 0))
            {
                failedTable = "12000";
                return false;
            } else
            {
                sql = "select count(*) from fg_seltedor_mandator";
                isTableExist = _databaseHelper.GetScalar(sql);
                if (!(isTableExist > 0))
                {
                    failedTable = "12100";
                    return false;
                }
                return true;
            }
        }

        private bool validateMigrationTable(ref string failedTable)
        {
            // For the migration table only its existence is checked; an empty table passes.
            var sql = "SELECT count(name) FROM sqlite_master WHERE type='table' AND name='fg_seltedor_migration'";
            var isTableExist = _databaseHelper.GetScalar(sql);
            if (!(isTableExist > 0))
            {
                failedTable = "13000";
                return false;
            }
            return true;
        }

        /// <summary>
        /// The order matters: the client app step runs first because the address, contact and
        /// mandator deletions keep only rows still referenced by client app rows. Each step catches
        /// its own errors, so true is returned even if a step returned false.
        /// </summary>
        public Boolean PerformMigrationReset()
        {
            try
            {
                RollBackClientAPP();
                RollBackAddress();
                RollBackContact();
                RollBackMandator();
                RollBackMandatorLinks();
                return true;
            }catch
            {
                return false;
            }
        }

        private Boolean RollBackClientAPP()
        {
            try
            {
                // Rows not marked deleted are dropped and the remaining ones are reactivated, so
                // the previously soft-deleted client app data becomes current again.
                var sql = "delete from fg_seltedor_clientapp where is_deleted <> 1";
                _databaseHelper.ExecuteNonQuery(sql);
                sql = "update fg_seltedor_clientapp set is_deleted = 0";
                _databaseHelper.ExecuteNonQuery(sql);
                return true;
            }catch
            {
                return false;
            }
        }

        private Boolean RollBackAddress()
        {
            try
            {
                // Keeps only addresses referenced by a remaining client app row. NOT IN yields no
                // match for any id if the subquery returns a NULL, so in that case nothing is
                // deleted.
                var sql = @"delete 
                            from fg_seltedor_club_address 
                            where id not in (select address_id from fg_seltedor_clientapp)";
                _databaseHelper.ExecuteNonQuery(sql);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private Boolean RollBackContact()
        {
            try
            {
                // Same rule as the address step, applied to contacts through contact_id.
                var sql = @"delete 
                from fg_seltedor_club_contact 
                where id not in (select contact_id from fg_seltedor_clientapp)";
                _databaseHelper.ExecuteNonQuery(sql);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private Boolean RollBackMandator()
        {
            try
            {
                // Removes mandators whose clientapp_id no longer matches any remaining client app
                // row.
                var sql = @"delete 
                from fg_seltedor_mandator 
                where clientapp_id not in (select id from fg_seltedor_clientapp)";
                _databaseHelper.ExecuteNonQuery(sql);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private Boolean RollBackMandatorLinks()
        {
            try
            {
                // Links are removed unconditionally; they are rebuilt by the next InsertData run.
                var sql = @"delete 
                from fg_seltedor_club_mandator_link";
                _databaseHelper.ExecuteNonQuery(sql);
                return true;
            } catch
            {
                return false;
            }
        }

        private Int32 MapWorkflow(IDataRecord dataRecord)
        {
            return _dataRecordMappingHelper.GetInteger(dataRecord, "workflow_status_id");
        }

        /// <summary>
        /// Nullable mappers let a NULL migration status reach Convert.ToInt32 in InsertData, where
        /// it becomes 0.
        /// </summary>
        private Int32? MapContactWorkflow(IDataRecord dataRecord)
        {
            return _dataRecordMappingHelper.GetNullableInteger(dataRecord, "contactmigration_status_id");
        }

        private Int32? MapFinanceWorkflow(IDataRecord dataRecord)
        {
            return _dataRecordMappingHelper.GetNullableInteger(dataRecord, "financemigration_status_id");
        }

        private String Maplicense(IDataRecord dataRecord)
        {
            return _dataRecordMappingHelper.GetString(dataRecord, "license_id");
        }
        private String MapLanguage(IDataRecord dataRecord)
        {
            return _dataRecordMappingHelper.GetString(dataRecord, "user_language");
        }
        private String MapAddress(IDataRecord dataRecord)
        {
            return _dataRecordMappingHelper.GetString(dataRecord, "address_id");
        }
        private String MapContact(IDataRecord dataRecord)
        {
            return _dataRecordMappingHelper.GetString(dataRecord, "contact_id");
        }

        /// <summary>
        /// Reads only cm_club_id, which InsertData uses to fill blank mandate ids; all other
        /// MandatorServer members stay at their defaults.
        /// </summary>
        public MandatorServer MapMandatordetails(IDataRecord dataRecord)
        {
            if (dataRecord == null)
            {
                throw new ArgumentNullException("dataRecord");
            }
            return new MandatorServer
            {
                cm_club_id = _dataRecordMappingHelper.GetString(dataRecord, "cm_club_id")
            };
        }
    }
}
