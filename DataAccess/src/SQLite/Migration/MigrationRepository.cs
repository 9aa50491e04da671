/*
 * Reads and writes contact and finance migration bookkeeping in the local SQLite database. This
 * covers per-mandator migration status, the fg_seltedor_migration rows built from
 * intermediate-server results, and client-app-level status and timestamps. Every statement is
 * built as a string and run through the injected database helper, and rows become models through
 * the mapping helper via the private Map methods passed as delegates. Server text is quoted with
 * EscapeSqlValue while integer ids are concatenated directly. Each migration insert first deletes
 * the row with the same mandator and type, and the cddf updates only touch rows that exist, so
 * insert loops run before cddf loops. Finance upload preparation validates files under the
 * application's Migrations\finance folder and zips them per mandate.
 */
using DataAccess.External.LanrelorIntermediateServer.Model;
using DataAccess.Model.Registration;
using DataAccess.SQLite.Common.Contract;
using DataAccess.SQLite.Migration.Contract;
using Infrastructure.Cache.Contract;
using Newtonsoft.Json;
using Settings;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.IO.Compression;
using System.Resources;
using System.Text;
using System.Windows.Forms;

namespace DataAccess.SQLite.Migration
{
    /// <summary>
    /// Provider to access database from Migration module.
    /// </summary>
    public class MigrationRepository : IMigrationRepository
    {
        #region Fields  

        /// <summary>
        /// Database helper.
        /// </summary>
        private readonly IDatabaseHelper _databaseHelper;

        /// <summary>
        /// Mapping helper.
        /// </summary>
        private readonly IDataRecordMappingHelper _dataRecordMappingHelper;

        /// <summary>
        /// Stores the state of the application.
        /// </summary>
        private IApplicationState _applicationState;
        #endregion

        #region Constructor  

        /// <summary>
        /// Initializes a new instance of the <see cref="MigrationRepository" /> class.
        /// </summary>
        /// <param name="databaseHelper">Database helper.</param>
        /// <param name="dataRecordMappingHelper">Mapping helper.</param>
        /// <param name="applicationState">Cache.</param>
        public MigrationRepository(IDatabaseHelper databaseHelper, IDataRecordMappingHelper dataRecordMappingHelper, IApplicationState applicationState)
        {
            // The constructor makes no null checks, so a missing helper only shows up when a
            // method first uses it.
            _databaseHelper = databaseHelper;
            _dataRecordMappingHelper = dataRecordMappingHelper;
            _applicationState = applicationState;
        }
        #endregion   

        /// <summary>
        /// This method gets all the clubids from local Database (insorted while registration)
        /// </summary>
        /// <returns>List of CCIDs</returns>
        public List<ClubIDDataModel> GetClubIDsfromDB()
        {
            // The inner join keeps only mandators whose client app has is_deleted = 0. The left
            // join keeps mandators that have no migration row, and their migration columns come
            // back null. Grouping by A.id and C.migration_type yields one row per mandator per
            // type, so a mandator with both a contact row and a finance row appears twice.
            string query = "select A.id, A.title , C.migration_status status ,A.workflow_status_id ,A.cm_club_id ,A.contactmigration_status_id contactmigration_status_id, A.financemigration_status_id financemigration_status_id, C.migration_uploadedat, C.cddf_link ,C.cddf_admin_filledon, C.cddf_customer_filledon, C.cddf_status, C.migration_type from fg_seltedor_mandator A inner join fg_seltedor_clientapp B on B.id = A.clientapp_id left join fg_seltedor_migration C on C.mandator_id = A.id where B.is_deleted = 0  group by A.id, C.migration_type";
            // GetAll calls MapClubID once per result row; the column aliases in the query are the
            // names MapClubID reads.
            return _databaseHelper.GetAll(query, MapClubID);

        }

        /// <summary>
        /// ifnull turns a null client-app status into 0. The query is not narrowed beyond
        /// is_deleted = 0, and the helper reduces the result to one int.
        /// </summary>
        public int GetFinanceMigrationStatus()
        {
            string query = "select ifnull(financemigration_status_id,0) from fg_seltedor_clientapp where is_deleted =0 ";
            return _databaseHelper.GetScalar(query);
        }
        /// <summary>
        /// Contact counterpart of GetFinanceMigrationStatus; a null contactmigration_status_id
        /// likewise reads as 0.
        /// </summary>
        public int GetContactMigrationStatus()
        {
            string query = "select ifnull(contactmigration_status_id,0) from fg_seltedor_clientapp where is_deleted =0 ";
            return _databaseHelper.GetScalar(query);
        }
        /// <summary>
        /// Each timestamp getter selects one column and passes a mapper that reads that same column
        /// by name. If the query text or the mapper's name is changed alone, the two no longer
        /// match.
        /// </summary>
        public DateTime GetContactMigrationAbortedAt()
        {
            string query = "select contactmigra_cancelledat from fg_seltedor_clientapp where is_deleted =0 ";
            return _databaseHelper.GetFirstorDefault<DateTime>(query, MapMigraStatus);
        }
        public DateTime GetContactMigrationStartedAt()
        {
            string query = "select contactmigra_startedat from fg_seltedor_clientapp where is_deleted =0 ";
            return _databaseHelper.GetFirstorDefault<DateTime>(query, MapMigraStarted);
        }
        public DateTime GetContactMigrationCompletedAt()
        {
            string query = "select contactmigra_completedat from fg_seltedor_clientapp where is_deleted =0 ";
            return _databaseHelper.GetFirstorDefault<DateTime>(query, MapMigraCompleted);
        }
        /// <summary>
        /// Passes straight through to the helper. IsMandatorEligibielforFinUpload passes a database
        /// file path as the first argument, so that argument is not necessarily SQL text.
        /// </summary>
        public int IsTableAvailable(string query, string TableName)
        {
            return _databaseHelper.IsTableAvailable(query, TableName);
        }
        /// <summary>
        /// Finance counterpart of GetContactMigrationAbortedAt, reading financemigra_cancelledat
        /// through MapFinMigraStatus.
        /// </summary>
        public DateTime GetFinamceMigrationAbortedAt()
        {
            string query = "select financemigra_cancelledat from fg_seltedor_clientapp where is_deleted =0 ";
            return _databaseHelper.GetFirstorDefault<DateTime>(query, MapFinMigraStatus);
        }
        public DateTime GetFinamceMigrationStartedAt()
        {
            string query = "select financemigra_startedat from fg_seltedor_clientapp where is_deleted =0 ";
            return _databaseHelper.GetFirstorDefault<DateTime>(query, MapFinMigraStarted);
        }
        public DateTime GetFinamceMigrationCompletedAt()
        {
            string query = "select financemigra_completedat from fg_seltedor_clientapp where is_deleted =0 ";
            return _databaseHelper.GetFirstorDefault<DateTime>(query, MapFinMigraCompleted);
        }

        /// <summary>
        /// The finance mappers each read one fixed column. MapFinMigraStatus is the one that reads
        /// the cancelled timestamp.
        /// </summary>
        private DateTime MapFinMigraStarted(IDataRecord dataRecord)
        {
            return _dataRecordMappingHelper.GetDateTime(dataRecord, "financemigra_startedat");
        }
        private DateTime MapFinMigraStatus(IDataRecord dataRecord)
        {
            return _dataRecordMappingHelper.GetDateTime(dataRecord, "financemigra_cancelledat");
        }
        private DateTime MapFinMigraCompleted(IDataRecord dataRecord)
        {
            return _dataRecordMappingHelper.GetDateTime(dataRecord, "financemigra_completedat");
        }

        /// <summary>
        /// The contact mappers mirror the finance ones, and MapMigraStatus reads
        /// contactmigra_cancelledat.
        /// </summary>
        private DateTime MapMigraStatus(IDataRecord dataRecord)
        {
            return _dataRecordMappingHelper.GetDateTime(dataRecord, "contactmigra_cancelledat");
        }
        private DateTime MapMigraStarted(IDataRecord dataRecord)
        {
            return _dataRecordMappingHelper.GetDateTime(dataRecord, "contactmigra_startedat");
        }
        private DateTime MapMigraCompleted(IDataRecord dataRecord)
        {
            return _dataRecordMappingHelper.GetDateTime(dataRecord, "contactmigra_completedat");
        }

        /// <summary>
        /// This method to get the Migration Status till to know the Details of the migrated club.
        /// </summary>
        /// <returns>Migrated details..</returns>
        public List<ClubIDDataModel> GetContactMigrationData()
        {
            // Unlike GetClubIDsfromDB, the migration_type filter sits in the join condition rather
            // than in WHERE. Mandators without a contact row therefore still appear, with null
            // migration columns. workflow_status_id is wrapped in ifnull to 0, and cm_mandate_id
            // is also selected.
            string query = "select A.id, A.title , C.migration_status status ,ifnull(A.workflow_status_id,0) as workflow_status_id ,A.cm_club_id ,A.cm_mandate_id, A.contactmigration_status_id contactmigration_status_id, A.financemigration_status_id financemigration_status_id, C.migration_uploadedat,  C.cddf_link ,C.cddf_admin_filledon, C.cddf_customer_filledon, C.cddf_status, C.migration_type from fg_seltedor_mandator A inner join fg_seltedor_clientapp B on B.id = A.clientapp_id left join fg_seltedor_migration C on C.mandator_id = A.id and C.migration_type = 'contact' where B.is_deleted = 0 group by A.id, C.migration_type";
            return _databaseHelper.GetAll(query, MapClubID);
        }
        /// <summary>
        /// This method to get the Migration Status till to know the Details of the migrated club.
        /// </summary>
        /// <returns>Migrated details..</returns>
        public List<ClubIDDataModel> GetFinanceMigrationData()
        {
            // Same shape as GetContactMigrationData, joined on finance rows. Here
            // workflow_status_id is not wrapped in ifnull, but MapClubID still turns a null into 0
            // through Convert.ToInt32.
            string query = "select A.id, A.title , C.migration_status status ,A.workflow_status_id ,A.cm_club_id ,A.cm_mandate_id,A.contactmigration_status_id contactmigration_status_id, A.financemigration_status_id financemigration_status_id, C.migration_uploadedat,  C.cddf_link ,C.cddf_admin_filledon, C.cddf_customer_filledon, C.cddf_status, C.migration_type from fg_seltedor_mandator A inner join fg_seltedor_clientapp B on B.id = A.clientapp_id left join fg_seltedor_migration C on C.mandator_id = A.id and C.migration_type = 'finance' where B.is_deleted = 0 group by A.id, C.migration_type";
            return _databaseHelper.GetAll(query, MapClubID);
        }
        /// <summary>
        /// Removes the contact rows of every mandator in one statement. Any exception is swallowed
        /// and reported only as false.
        /// </summary>
        public bool ClearMigrationData()
        {
            try
            {
                string query = "delete from fg_seltedor_migration where migration_type = 'contact'";
                _databaseHelper.ExecuteNonQuery(query);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Finance counterpart of ClearMigrationData. It leaves contact rows untouched.
        /// </summary>
        public bool ClearMigrationData_finance()
        {
            try
            {
                string query = "delete from fg_seltedor_migration where migration_type = 'finance'";
                _databaseHelper.ExecuteNonQuery(query);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// type is compared case-sensitively with "finance" and "contact". Any other value runs no
        /// statement and still returns true.
        /// </summary>
        public bool RevertMigrationStatusToExported(string type, string mandateId)
        {
            try
            {
                if (type == "finance")
                {
                    // First the mandator's finance status is set back to 22, then its finance
                    // migration rows are removed. The subquery on cm_mandate_id finds that
                    // mandator's id for the delete.
                    string query = "update fg_seltedor_mandator set financemigration_status_id = 22 where cm_mandate_id = '" + EscapeSqlValue(mandateId) + "'";
                    _databaseHelper.ExecuteNonQuery(query);

                    query = "delete from fg_seltedor_migration where migration_type = 'finance' and mandator_id in (select id from fg_seltedor_mandator where cm_mandate_id = '" + EscapeSqlValue(mandateId) + "')";
                    _databaseHelper.ExecuteNonQuery(query);
                }

                if (type == "contact")
                {
                    // The contact branch does the same with status 10 and contact rows, both
                    // located by cm_mandate_id.
                    string query = "update fg_seltedor_mandator set contactmigration_status_id = 10 where cm_mandate_id = '" + EscapeSqlValue(mandateId) + "'";
                    _databaseHelper.ExecuteNonQuery(query);

                    query = "delete from fg_seltedor_migration where migration_type = 'contact' and mandator_id in (select id from fg_seltedor_mandator where cm_mandate_id = '" + EscapeSqlValue(mandateId) + "')";
                    _databaseHelper.ExecuteNonQuery(query);
                }
                return true;
            }
            catch
            {
                // A failure in either statement returns false. A status update that already ran
                // before the failing delete is not undone here.
                return false;
            }
        }

        /// <summary>
        /// This method inserts the migration data that is returned from the intermediate server
        /// and updates the contact and finance migration rows.
        /// </summary>
        public void InsertMigrateData(MigrationDetailsOutput migrationDetailsOutput)
        {
            // Each check guards its own loop, so a null output or a missing contact or finance
            // section simply skips that part.
            if (migrationDetailsOutput != null && migrationDetailsOutput.contact != null && migrationDetailsOutput.contact.mandator != null)
            {
                foreach (Mandator mandator in migrationDetailsOutput.contact.mandator)
                {
                    // Removing any earlier row for this mandator and type first leaves one contact
                    // row per mandator after the insert. Without it, repeated server results would
                    // add duplicates that the list queries' GROUP BY would collapse unpredictably.
                    DeleteIfIDExists(mandator.mandator, "contact");
                    // The mandator id is an integer and goes in unquoted, while uploaded_at and
                    // status are escaped. A null status goes through EscapeSqlValue as null, which
                    // concatenation turns into empty text, so '' is stored rather than SQL NULL.
                    string query = "insert into fg_seltedor_migration (mandator_id, migration_uploadedat, migration_status, migration_type) VALUES(" + mandator.mandator + ",'" + EscapeSqlValue(mandator.uploaded_at) + "','" + EscapeSqlValue(mandator.status) + "', 'contact');";
                    _databaseHelper.ExecuteNonQuery(query);
                }
            }
            if (migrationDetailsOutput != null && migrationDetailsOutput.contact != null && migrationDetailsOutput.contact.cddf != null)
            {
                foreach (Cddf cddf in migrationDetailsOutput.contact.cddf)
                {
                    // The SET clause is built in pieces. Each optional filledon column is added
                    // only when its value is non-empty and ends with a comma because cddf_status
                    // always follows. An empty value therefore leaves the stored column unchanged.
                    string query = "update fg_seltedor_migration set ";
                    if (!string.IsNullOrEmpty(cddf.customer_filledon))
                        query += "cddf_customer_filledon = '" + EscapeSqlValue(cddf.customer_filledon) + "', ";
                    if (!string.IsNullOrEmpty(cddf.admin_filledon))
                        query += "cddf_admin_filledon = '" + EscapeSqlValue(cddf.admin_filledon) + "', ";
                    // Example: mandator_id 7 with customer_filledon "x" and an empty
                    // admin_filledon gives "set cddf_customer_filledon = 'x', cddf_status = '…',
                    // cddf_link = '…' where mandator_id = 7 and migration_type = 'contact'".
                    query += "cddf_status = '" + EscapeSqlValue(cddf.status) + "', cddf_link = '" + EscapeSqlValue(cddf.link) + "' where mandator_id = " + cddf.mandator_id;
                    query += " and migration_type = 'contact'";
                    // If the mandator has no contact row, this update changes nothing, which is
                    // why the insert loop above has to run first.
                    _databaseHelper.ExecuteNonQuery(query);
                }
            }

            // The finance section repeats the contact steps with migration_type 'finance'.
            if (migrationDetailsOutput != null && migrationDetailsOutput.finance != null && migrationDetailsOutput.finance.mandator != null)
            {
                foreach (Mandator mandator in migrationDetailsOutput.finance.mandator)
                {
                    DeleteIfIDExists(mandator.mandator, "finance");
                    string query = "insert into fg_seltedor_migration (mandator_id, migration_uploadedat, migration_status, migration_type) VALUES(" + mandator.mandator + ",'" + EscapeSqlValue(mandator.uploaded_at) + "','" + EscapeSqlValue(mandator.status) + "', 'finance');";
                    _databaseHelper.ExecuteNonQuery(query);
                }
            }
            // The finance cddf updates are limited to finance rows, so a mandator's contact row
            // keeps its own cddf values.
            if (migrationDetailsOutput != null && migrationDetailsOutput.finance != null && migrationDetailsOutput.finance.cddf != null)
            {
                foreach (Cddf cddf in migrationDetailsOutput.finance.cddf)
                {
                    string query = "update fg_seltedor_migration set ";
                    if (!string.IsNullOrEmpty(cddf.customer_filledon))
                        query += "cddf_customer_filledon = '" + EscapeSqlValue(cddf.customer_filledon) + "', ";
                    if (!string.IsNullOrEmpty(cddf.admin_filledon))
                        query += "cddf_admin_filledon = '" + EscapeSqlValue(cddf.admin_filledon) + "', ";
                    query += "cddf_status = '" + EscapeSqlValue(cddf.status) + "', cddf_link = '" + EscapeSqlValue(cddf.link) + "' where mandator_id = " + cddf.mandator_id;
                    query += " and migration_type = 'finance'";
                    _databaseHelper.ExecuteNonQuery(query);
                }
            }
        }
        /// <summary>
        /// Every mandator row with this cm_club_id gets the new contact status. Status is an int
        /// and is concatenated directly.
        /// </summary>
        public void SetMigrationStatusInDb(string cmClubId, int Status)
        {
            string query = "update fg_seltedor_mandator set contactmigration_status_id = " + Status + " where cm_club_id = '" + EscapeSqlValue(cmClubId) + "'";
            _databaseHelper.ExecuteNonQuery(query);
        }
        /// <summary>
        /// Same as SetMigrationStatusInDb, but writes financemigration_status_id.
        /// </summary>
        public void SetFinanceMigrationStatusInDb(string cmClubId, int Status)
        {
            string query = "update fg_seltedor_mandator set financemigration_status_id = " + Status + " where cm_club_id = '" + EscapeSqlValue(cmClubId) + "'";
            _databaseHelper.ExecuteNonQuery(query);
        }
        /// <summary>
        /// The count covers all mandator rows, not only those of non-deleted client apps. In SQLite
        /// a NULL status compared with &lt;&gt; gives NULL, so mandators with a null status do not
        /// hold finalization back.
        /// </summary>
        public bool CheckandFinalizeContactMigration(int status, int clientAppStatus)
        {
            string query = "select count (*) from fg_seltedor_mandator where contactmigration_status_id <> " + status;
            int dbstatus = _databaseHelper.GetScalar(query);
            // Example: statuses 3, 3 and NULL with status 3 count as 0, so the client app is set
            // to clientAppStatus. Statuses 3 and 4 count as 1, so nothing changes. Both branches
            // return true, so the return value does not tell them apart.
            if (dbstatus > 0)
                return true;
            else
            {
                query = "update fg_seltedor_clientapp set contactmigration_status_id = " + clientAppStatus + " where is_deleted = 0";
                _databaseHelper.ExecuteNonQuery(query);
                return true;
            }
        }
        /// <summary>
        /// Finance counterpart of CheckandFinalizeContactMigration, with the same NULL behaviour
        /// and the same constant true result.
        /// </summary>
        public bool CheckandFinalizeFinanceMigration(int status, int clientAppStatus)
        {
            string query = "select count (*) from fg_seltedor_mandator where financemigration_status_id <> " + status;
            int dbstatus = _databaseHelper.GetScalar(query);
            if (dbstatus > 0)
                return true;
            else
            {
                query = "update fg_seltedor_clientapp set financemigration_status_id = " + clientAppStatus + " where is_deleted = 0";
                _databaseHelper.ExecuteNonQuery(query);
                return true;
            }
        }
        /// <summary>
        /// Sets every non-deleted client app's contact status to clientAppStatus without checking
        /// mandator statuses. It returns true unless the statement throws.
        /// </summary>
        public bool UpdateClientAppContactMigrationStatus(int Status, int clientAppStatus)
        {
            string query = "update fg_seltedor_clientapp set contactmigration_status_id = " + clientAppStatus + " where is_deleted = 0";
            _databaseHelper.ExecuteNonQuery(query);
            return true;
        }
        /// <summary>
        /// Finance counterpart of UpdateClientAppContactMigrationStatus.
        /// </summary>
        public bool UpdateClientAppFinanceMigrationStatus(int Status, int clientAppStatus)
        {
            string query = "update fg_seltedor_clientapp set financemigration_status_id = " + clientAppStatus + " where is_deleted = 0";
            _databaseHelper.ExecuteNonQuery(query);
            return true;
        }

        /// <summary>
        /// Does the same work as InsertMigrateData for only one section of the server output,
        /// chosen by migrationType. Values other than the exact strings "contact" and "finance" do
        /// nothing.
        /// </summary>
        public void InsertClubMigrationData(MigrateDataServerOutput migrateDataServerOutput, string migrationType)
        {
            if (migrationType == "contact")
            {
                if (migrateDataServerOutput != null && migrateDataServerOutput.data != null && migrateDataServerOutput.data.contact != null && migrateDataServerOutput.data.contact.mandator != null)
                {
                    foreach (Mandator mandator in migrateDataServerOutput.data.contact.mandator)
                    {

                        DeleteIfIDExists(mandator.mandator, migrationType);
                        // migrationType is concatenated without escaping, but at this point it can
                        // only be the literal "contact".
                        string query = "insert into fg_seltedor_migration (mandator_id, migration_uploadedat, migration_status, migration_type) VALUES(" + mandator.mandator + ",'" + EscapeSqlValue(mandator.uploaded_at) + "','" + EscapeSqlValue(mandator.status) + "','" + migrationType + "');";
                        _databaseHelper.ExecuteNonQuery(query);
                    }
                }

                if (migrateDataServerOutput != null && migrateDataServerOutput.data != null && migrateDataServerOutput.data.contact != null && migrateDataServerOutput.data.contact.cddf != null)
                {
                    foreach (Cddf cddf in migrateDataServerOutput.data.contact.cddf)
                    {
                        string query = "update fg_seltedor_migration set ";
                        if (!string.IsNullOrEmpty(cddf.customer_filledon))
                            query += "cddf_customer_filledon = '" + EscapeSqlValue(cddf.customer_filledon) + "', ";
                        if (!string.IsNullOrEmpty(cddf.admin_filledon))
                            query += "cddf_admin_filledon = '" + EscapeSqlValue(cddf.admin_filledon) + "', ";
                        query += "cddf_status = '" + EscapeSqlValue(cddf.status) + "', cddf_link = '" + EscapeSqlValue(cddf.link) + "' where mandator_id = " + cddf.mandator_id;
                        // As in InsertMigrateData, only the mandator's contact row is updated.
                        query += " and migration_type = 'contact'";
                        _databaseHelper.ExecuteNonQuery(query);
                    }
                }
            }
            if (migrationType == "finance")
            {
                // Finance branch: delete-then-insert per mandator, followed by the cddf updates on
                // finance rows.
                if (migrateDataServerOutput != null && migrateDataServerOutput.data != null && migrateDataServerOutput.data.finance != null && migrateDataServerOutput.data.finance.mandator != null)
                {
                    foreach (Mandator mandator in migrateDataServerOutput.data.finance.mandator)
                    {

                        DeleteIfIDExists(mandator.mandator, migrationType);
                        // Here migrationType can only be "finance", so the unescaped concatenation
                        // writes that literal.
                        string query = "insert into fg_seltedor_migration (mandator_id, migration_uploadedat, migration_status, migration_type) VALUES(" + mandator.mandator + ",'" + EscapeSqlValue(mandator.uploaded_at) + "','" + EscapeSqlValue(mandator.status) + "','" + migrationType + "');";
                        _databaseHelper.ExecuteNonQuery(query);
                    }
                }

                if (migrateDataServerOutput != null && migrateDataServerOutput.data != null && migrateDataServerOutput.data.finance != null && migrateDataServerOutput.data.finance.cddf != null)
                {
                    foreach (Cddf cddf in migrateDataServerOutput.data.finance.cddf)
                    {
                        string query = "update fg_seltedor_migration set ";
                        if (!string.IsNullOrEmpty(cddf.customer_filledon))
                            query += "cddf_customer_filledon = '" + EscapeSqlValue(cddf.customer_filledon) + "', ";
                        if (!string.IsNullOrEmpty(cddf.admin_filledon))
                            query += "cddf_admin_filledon = '" + EscapeSqlValue(cddf.admin_filledon) + "', ";
                        query += "cddf_status = '" + EscapeSqlValue(cddf.status) + "', cddf_link = '" + EscapeSqlValue(cddf.link) + "' where mandator_id = " + cddf.mandator_id;
                        // Limited to the mandator's finance row.
                        query += " and migration_type = 'finance'";
                        _databaseHelper.ExecuteNonQuery(query);
                    }
                }
            }
        }
        /// <summary>
        /// Returns "FNF" when no matching files exist, "INEXT" for any file that is not .sqlite,
        /// "INCDB" when a file lacks the fg_seltedor_invoice table, "yes" when all pass, or an
        /// exception message.
        /// </summary>
        public string IsMandatorEligibielforFinUpload(string MandatId)
        {
            // A missing folder makes GetFiles throw, and that case returns the exception message
            // rather than "FNF".
            try
            {
                string env_path = EnvironMentVariables.APPPath + @"\Migrations\finance";
                var directory = new DirectoryInfo(env_path);
                // The pattern keeps files whose names start with the mandate id followed by a dot,
                // such as "12.a.sqlite".
                FileInfo[] fileList = directory.GetFiles(MandatId + ".*.*");
                if (fileList.Length == 0)
                    return "FNF";
                else
                {
                    // The first failing file decides the result. The order of GetFiles is not
                    // fixed, so with a ".txt" file and a bad ".sqlite" file either "INEXT" or
                    // "INCDB" may be returned.
                    foreach (FileInfo dbfile in fileList)
                    {
                        // The extension comparison is ordinal and case-sensitive, so ".SQLITE"
                        // counts as wrong.
                        if (dbfile.Extension != ".sqlite")
                            return "INEXT";
                        // Here the helper receives the database file's full path and checks
                        // whether that file has the invoice table. Any result of zero or below is
                        // treated as missing.
                        int islocalDBVersionAvailable = _databaseHelper.IsTableAvailable(dbfile.FullName, "fg_seltedor_invoice");
                        if (islocalDBVersionAvailable <= 0)
                            return "INCDB";
                    }
                    return "yes";
                }
            }
            catch (Exception Ex)
            {
                return Ex.Message;
            }
        }

        /// <summary>
        /// Counts rows of both migration types. Rows with a null cddf_status are not counted,
        /// because NULL &lt;&gt; 'not_published' is not true. Errors return false, just like
        /// finding nothing.
        /// </summary>
        public bool IsContactCDDFPublished()
        {
            try
            {
                string query = "select count (*) from fg_seltedor_migration where cddf_status <> 'not_published' ";
                if (_databaseHelper.GetScalar(query) > 0)
                    return true;
                return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Same check limited to contact rows.
        /// </summary>
        public bool IsContactCDDFPublishedEX()
        {
            try
            {
                string query = "select count (*) from fg_seltedor_migration where cddf_status <> 'not_published' and  migration_type = 'contact' ";
                if (_databaseHelper.GetScalar(query) > 0)
                    return true;
                return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Same check limited to finance rows.
        /// </summary>
        public bool IsFinanceCDDFPublished()
        {
            try
            {
                string query = "select count (*) from fg_seltedor_migration where cddf_status <> 'not_published' and  migration_type = 'finance' ";
                if (_databaseHelper.GetScalar(query) > 0)
                    return true;
                return false;
            }
            catch
            {
                return false;
            }
        }
        public string CreateFinanceDBbyMandantID(string Mandantid)
        {
            try
            {
                string env_path = EnvironMentVariables.APPPath + @"\Migrations\finance";

                // An earlier zip for this mandate is removed first, because
                // ZipFile.CreateFromDirectory throws if the target file already exists.
                if (System.IO.File.Exists(env_path + "\\" + Mandantid + ".zip"))
                    System.IO.File.Delete(env_path + "\\" + Mandantid + ".zip");

                string FileStatus = string.Empty;
                // Validation runs before any copy, and any result other than "yes" is returned to
                // the caller as is (for example "FNF" or "INEXT").
                FileStatus = IsMandatorEligibielforFinUpload(Mandantid);
                if (FileStatus != "yes")
                {
                    if (System.IO.File.Exists(env_path + "\\" + Mandantid + ".zip"))
                        System.IO.File.Delete(env_path + "\\" + Mandantid + ".zip");
                    return FileStatus;
                }
                if (!Directory.Exists(env_path))
                {
                    return "Export Folder not found";
                }
                var mandatID = Mandantid;
                string mandatPath = env_path + @"\" + mandatID;
                var mandatidString = mandatID.ToString() + ".";
                var directory = new DirectoryInfo(env_path);
                // Uses the same "id." prefix pattern as the eligibility check, so the files copied
                // are the ones that were just validated.
                FileInfo[] fileList = directory.GetFiles(mandatidString + "*.*");

                foreach (FileInfo dbfile in fileList)
                {
                    string sourceFile = System.IO.Path.Combine(env_path, dbfile.Name);
                    // To Path
                    string destFile = System.IO.Path.Combine(mandatPath, dbfile.Name);
                    // The mandate subfolder is created when the first file is copied. File.Copy
                    // throws if a file of that name is already in the subfolder, and the catch
                    // then reports it.
                    if (!Directory.Exists(mandatPath))
                    {
                        Directory.CreateDirectory(mandatPath);
                    }
                    System.IO.File.Copy(sourceFile, destFile);
                }
                // Every subfolder of the finance folder is zipped and then deleted, not only this
                // mandate's subfolder. A folder left over from another mandate is zipped under its
                // own name at the same time.
                string[] directories = Directory.GetDirectories(env_path);
                foreach (string subDirectory in directories)
                {
                    string parentDirectory = System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(subDirectory));
                    DirectoryInfo diinfo = new DirectoryInfo(subDirectory);
                    string temp_directory = diinfo.Name;
                    // Each zip is named after its folder and placed in the finance folder. For
                    // mandate 12 this gives "12.zip", which is the file removed at the start of
                    // the next run.
                    string zippathname = env_path + @"/" + temp_directory + ".zip";
                    ZipFile.CreateFromDirectory(subDirectory, zippathname);
                    Directory.Delete(subDirectory, true);
                }
                return "success";
            }
            catch (Exception Ex)
            {
                // Besides returning the message, a message box is shown, so the method expects a
                // UI thread.
                MessageBox.Show("Exception while preparing zio file  - " + Ex.Message);
                return Ex.Message;
            }
        }
        /// <summary>
        /// Removes this mandator's rows of the given type. Callers pass only the literals "contact"
        /// or "finance", which go in unescaped.
        /// </summary>
        private void DeleteIfIDExists(int id, string migrationType)
        {
            string query = "delete from fg_seltedor_migration WHERE mandator_id = " + id + "  and migration_type = '" + migrationType + "';";
            _databaseHelper.ExecuteNonQuery(query);
        }
        /// <summary>
        /// Escapes a value for use inside a quoted SQL string literal.
        /// </summary>
        /// <param name="value">Value to escape.</param>
        /// <returns>The escaped text, or null if the value is null.</returns>
        private static string EscapeSqlValue(object value)
        {
            // Doubling single quotes is how a quote is written inside an SQLite string literal:
            // O'Neil becomes O''Neil. A null result concatenated into a query becomes empty text,
            // so '' is written.
            if (value == null)
                return null;
            return value.ToString().Replace("'", "''");
        }
        /// <summary>
        /// Mapping method.
        /// </summary>
        /// <param name="dataRecord">Data record.</param>
        /// <returns>ClubIDDataModel</returns>
        private ClubIDDataModel MapClubID(IDataRecord dataRecord)
        {
            // Fields are read by the column aliases used in the list queries. The two migration
            // status ids are read as strings even though they are stored as numbers.
            if (dataRecord == null)
            {
                throw new ArgumentNullException("dataRecord");
            }

            return new ClubIDDataModel
            {
                Id = _dataRecordMappingHelper.GetInteger(dataRecord, "id"),
                Clubtitle = _dataRecordMappingHelper.GetString(dataRecord, "title"),
                status = _dataRecordMappingHelper.GetString(dataRecord, "status"),
                CMClubId = _dataRecordMappingHelper.GetString(dataRecord, "cm_club_id"),
                workflow_status = Convert.ToInt32(_dataRecordMappingHelper.GetNullableInteger(dataRecord, "workflow_status_id")),
                migration_uploadedat = _dataRecordMappingHelper.GetString(dataRecord, "migration_uploadedat"),
                contactmigration_status_id = _dataRecordMappingHelper.GetString(dataRecord, "contactmigration_status_id"),
                financemigration_status_id = _dataRecordMappingHelper.GetString(dataRecord, "financemigration_status_id"),
                migration_type = _dataRecordMappingHelper.GetString(dataRecord, "migration_type"),
                cddf_status = _dataRecordMappingHelper.GetString(dataRecord, "cddf_status"),
                cddf_link = _dataRecordMappingHelper.GetString(dataRecord, "cddf_link"),
                cddf_admin_filledon = _dataRecordMappingHelper.GetString(dataRecord, "cddf_admin_filledon"),
                cddf_customer_filledon = _dataRecordMappingHelper.GetString(dataRecord, "cddf_customer_filledon"),
                cm_mandate_id = _dataRecordMappingHelper.GetString(dataRecord, "cm_mandate_id")
            };
        }
    }
}
