/*
 * Moves club data between the local store and a remote intermediate server for migration. Each
 * send method builds a token, derives a local file path from the app connection string and uploads
 * that file for one club and mandate pair. It then either reverts the local status to exported
 * when no response comes back, or records a successful upload, before mapping the server status
 * into an ErrorHandlerDTO. GetMigrationData pulls the server's migration list and stores or clears
 * local rows depending on which sections it contains. Most other members pass straight through to
 * the two repositories, and MapToClubDTO turns their club rows into DTOs.
 */
using Applications.DTO.ErrorHandlers;
using Applications.DTO.Registration;
using Applications.Services.AuthTokenGeneration;
using Applications.Services.Migration.Contract;
using DataAccess.External.Contract;
using DataAccess.External.LanrelorIntermediateServer.Model;
using DataAccess.Model.Registration;
using DataAccess.SQLite.Migration.Contract;
using Infrastructure.Cache.Contract;
using NLog;
using Settings;
using System;
using System.Collections.Generic;
using DataAccess.SQLExternalReference.Migration.Contract;
using System.Threading.Tasks;

namespace Applications.Services.Migration
{
    public class MigrationService : IMigrationService
    {
        private readonly ITokenGeneratorService _tokenGeneratorService;
        private readonly ILanrelorIntermediateServerClient _lanrelorIntermediateServerClient;
        private readonly ILogger _logger;
        private readonly IApplicationState _applicationState;
        private readonly IExternalMigrationRepository _externalMigrationRepository;
        private readonly IMigrationRepository _migrationRepository;
        public MigrationService(
           ILanrelorIntermediateServerClient lanrelorIntermediateServerClient,
           ITokenGeneratorService tokenGeneratorService,
           IMigrationRepository migrationRepository,
           ILogger logger,
           IApplicationState applicationState,
           IExternalMigrationRepository externalMigrationRepository)
        {
            _tokenGeneratorService = tokenGeneratorService;
            _lanrelorIntermediateServerClient = lanrelorIntermediateServerClient;
            _migrationRepository = migrationRepository;
            _logger = logger;
            _applicationState = applicationState;
            _externalMigrationRepository = externalMigrationRepository;
        }
        public async Task<ErrorHandlerDTO> SendContactsDataFile(string cmClubId, string cm_mandateId, string appVersion)
        {
            try
            {
                string ClubId = string.Empty;
                // Exceptions from token generation, path building, the upload or the repository
                // writes are rethrown to the caller rather than handled here.
                string token = _tokenGeneratorService.GenerateAuthenticationToken(appVersion);

                // The path is built from the mandate id, so the uploaded file is named after
                // cm_mandateId even though the helper's parameter is called cmClubId.
                string fileName = GetFileNameForSendingContacts(cm_mandateId);

                if (!string.IsNullOrEmpty(fileName))
                {
                    AuthTokenInput LicenseKeyAndClubID = _tokenGeneratorService.GetLicenseKeyFromDB();
                    MigrateDataServerInput migrateDataServerInput = new MigrateDataServerInput()
                    {
                        cm_club_id = cmClubId,
                        cm_mandate_id = cm_mandateId
                    };

                    // The license id comes from the stored license record, not from cmClubId.
                    // ConfigureAwait(false) means the repository writes below may run on a
                    // thread-pool thread instead of the caller's context.
                    var response = await _lanrelorIntermediateServerClient.SendContactsDataFilesToServer(migrateDataServerInput, LicenseKeyAndClubID.license_id, token, fileName, appVersion).ConfigureAwait(false);

                    // A null response counts as a failed upload: the contact migration for this
                    // mandate is set back to exported and null is returned, so callers must check
                    // for null as well as read Status.
                    if (response == null)
                    {
                        _migrationRepository.RevertMigrationStatusToExported("contact", cm_mandateId);
                        return null;
                    }
                    // Only the exact lowercase status "success" records the upload locally. Any
                    // other status is still mapped and returned without a database write.
                    if (response.Status == "success")
                        _migrationRepository.InsertClubMigrationData(response, "contact");
                    return MapFileStatus(response);
                }
                else
                {
                    // Reached only when the built path is empty, and returns a new ErrorHandlerDTO
                    // with no fields assigned.
                    return new ErrorHandlerDTO();
                }

            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {

            }


        }
        public void SetFinanceMigrationStatusInDb(string cmClubId, int Status)
        {
            _migrationRepository.SetFinanceMigrationStatusInDb(cmClubId, Status);
        }
        public bool CheckandFinalizeFinanceMigration(int status, int clientAppStatus)
        {
            return _migrationRepository.CheckandFinalizeFinanceMigration(status, clientAppStatus);
        }
        public bool UpdateClientAppFinanceMigrationStatus(int Status, int clientAppStatus)
        {
            return _migrationRepository.UpdateClientAppFinanceMigrationStatus(Status, clientAppStatus);
        }
        /// <summary>
        /// Follows the same steps as SendContactsDataFile, but uploads a .zip from
        /// Migrations\finance and tags both the revert and the insert with "finance".
        /// </summary>
        public async Task<ErrorHandlerDTO> SendFinancesDataFile(string cmClubId, string cm_mandateId, string appVersion)
        {
            try
            {
                string ClubId = string.Empty;
                string token = _tokenGeneratorService.GenerateAuthenticationToken(appVersion);

                string fileName = GetFileNameForSendingFinances(cm_mandateId);
                if (!string.IsNullOrEmpty(fileName))
                {
                    AuthTokenInput LicenseKeyAndClubID = _tokenGeneratorService.GetLicenseKeyFromDB();
                    MigrateDataServerInput migrateDataServerInput = new MigrateDataServerInput()
                    {
                        cm_club_id = cmClubId,
                        cm_mandate_id = cm_mandateId
                    };

                    var response = await _lanrelorIntermediateServerClient.SendFinancesDataFilesToServer(migrateDataServerInput, LicenseKeyAndClubID.license_id, token, fileName, appVersion).ConfigureAwait(false);

                    if (response == null)
                    {
                        _migrationRepository.RevertMigrationStatusToExported("finance", cm_mandateId);
                        return null;
                    }
                    if (response.Status == "success")
                        _migrationRepository.InsertClubMigrationData(response, "finance");
                    return MapFileStatus(response);
                }
                else
                {
                    return new ErrorHandlerDTO();
                }

            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {

            }


        }
        /// <summary>
        /// These finance getters, like the status getter below, read the repository directly with
        /// no error handling, so repository exceptions reach the caller.
        /// </summary>
        public DateTime GetFinamceMigrationAbortedAt()
        {
            return _migrationRepository.GetFinamceMigrationAbortedAt();
        }
        public DateTime GetFinamceMigrationCompletedAt()
        {
            return _migrationRepository.GetFinamceMigrationCompletedAt();
        }

        public DateTime GetFinamceMigrationStartedAt()
        {
            return _migrationRepository.GetFinamceMigrationStartedAt();
        }

        public int GetFinanceMigrationStatus()
        {
            return _migrationRepository.GetFinanceMigrationStatus();
        }

        /// <summary>
        /// Counts customers in the given external database file through the external repository
        /// rather than the local migration repository.
        /// </summary>
        public int GetCountOfCcustomers(string dbFile)
        {
            return _externalMigrationRepository.GetCcustomerCount(dbFile);
        }

        public int IsTableAvailable(string query, string tableName)
        {
            return _migrationRepository.IsTableAvailable(query, tableName);
        }

        /// <summary>
        /// This method and the contact and finance variants below differ only in which repository
        /// query they run. All of them return DTOs through MapToClubDTO, so a null result or a
        /// mapping failure becomes an empty list.
        /// </summary>
        public List<ClubIDDTO> GetMandateClubData()
        {
            var clubIDDetailsList = _migrationRepository.GetClubIDsfromDB();
            return MapToClubDTO(clubIDDetailsList);
        }

        public List<ClubIDDTO> GetContactMigrationData()
        {
            var clubIDDetailsList = _migrationRepository.GetContactMigrationData();
            return MapToClubDTO(clubIDDetailsList);
        }

        public bool IsFinanceCDDFPublished()
        {
            return _migrationRepository.IsFinanceCDDFPublished();
        }

        public bool IsContactCDDFPublishedEX()
        {
            return _migrationRepository.IsContactCDDFPublishedEX();
        }
        public bool IsContactCDDFPublished()
        {
            return _migrationRepository.IsContactCDDFPublished();
        }

        public List<ClubIDDTO> GetFinanceMigrationData()
        {
            var ClubIDDetailsList = _migrationRepository.GetFinanceMigrationData();
            return MapToClubDTO(ClubIDDetailsList);
        }
        /// <summary>
        /// Everything from the "fgcrlx_migration." marker onward is cut from the connection
        /// setting, and the contact suffix is appended. If the setting were
        /// C:\App\Data\fgcrlx_migration.sqlite with id 42, the result would be
        /// C:\App\Data\Migrations\contact\42.sqlite.
        /// </summary>
        public string GetFileNameForSendingContacts(string cmClubId)
        {
            string file_name = String.Empty;
            try
            {
                // A null setting makes Contains throw, and the catch rethrows it. If the marker is
                // absent, the whole setting is kept and the suffix is appended directly, with no
                // separator added.
                string dbFileFromSetting = EnvironMentVariables.APPConnectionString;
                if (dbFileFromSetting.Contains("fgcrlx_migration."))
                {
                    var index = dbFileFromSetting.IndexOf("fgcrlx_migration.");
                    if (index >= 0)
                    {
                        dbFileFromSetting = dbFileFromSetting.Remove(index, dbFileFromSetting.Length - index);
                    }
                }
                // Relies on the truncated setting ending in a path separator, because "Migrations"
                // is appended with no leading backslash.
                dbFileFromSetting = dbFileFromSetting + @"Migrations\contact";
                dbFileFromSetting = dbFileFromSetting + @"\" + cmClubId + ".sqlite";
                return dbFileFromSetting;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds the same base directory as the contact helper but ends in
        /// Migrations\finance\&lt;id&gt;.zip. For example, C:\App\Data\fgcrlx_migration.sqlite with
        /// id 42 gives C:\App\Data\Migrations\finance\42.zip.
        /// </summary>
        public string GetFileNameForSendingFinances(string cmClubId)
        {
            string file_name = String.Empty;
            try
            {
                string dbFileFromSetting = EnvironMentVariables.APPConnectionString;
                if (dbFileFromSetting.Contains("fgcrlx_migration."))
                {
                    var index = dbFileFromSetting.IndexOf("fgcrlx_migration.");
                    if (index >= 0)
                    {
                        dbFileFromSetting = dbFileFromSetting.Remove(index, dbFileFromSetting.Length - index);
                    }
                }
                dbFileFromSetting = dbFileFromSetting + @"Migrations\finance";
                dbFileFromSetting = dbFileFromSetting + @"\" + cmClubId + ".zip";
                return dbFileFromSetting;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns true when the fetch and local writes finish, including when the server returns
        /// null and nothing is written. Any exception, from token generation through the repository
        /// writes, is swallowed without logging and yields false.
        /// </summary>
        public async Task<bool> GetMigrationData(string appVersion)
        {
            try
            {
                string token = _tokenGeneratorService.GenerateAuthenticationToken(appVersion);
                
                var migrationDataDetails = await _lanrelorIntermediateServerClient.GetMigrationData(token,appVersion).ConfigureAwait(false);
                if (migrationDataDetails != null)
                {
                    // A "clear" status only skips the insert. The null checks below still run, so
                    // a clear response that lacks a contact or finance section still wipes the
                    // matching local data.
                    if (migrationDataDetails.status != "clear")
                    {
                        _migrationRepository.InsertMigrateData(migrationDataDetails);
                    }
                    // The two sections are checked independently: a single response can trigger an
                    // insert followed by one or both clears, in that order.
                    if (migrationDataDetails.contact == null)
                    {
                        _migrationRepository.ClearMigrationData();
                    }
                    if (migrationDataDetails.finance == null)
                    {
                        _migrationRepository.ClearMigrationData_finance();
                    }
                }
                return true;

            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// The server status is always copied, and ErrorCode is copied only when the status is null
        /// or empty. Any exception, such as a null response, falls through to a new ErrorHandlerDTO
        /// with nothing assigned.
        /// </summary>
        private ErrorHandlerDTO MapFileStatus(MigrateDataServerOutput response)
        {
            try
            {
                if (!string.IsNullOrEmpty(response.Status))
                    return new ErrorHandlerDTO()
                    {
                        Status = response.Status
                    };
                else
                    return new ErrorHandlerDTO()
                    {
                        Status = response.Status,
                        ErrorCode = response.ErrorCode
                    };
            }
            catch (Exception e) 
            {
            }
            return new ErrorHandlerDTO();
        }
        public void SetMigrationStatusInDb(string cmClubId, int Status)
        {
            _migrationRepository.SetMigrationStatusInDb(cmClubId, Status);
        }

        /// <summary>
        /// The contact status and timestamp getters mirror the finance ones and let repository
        /// exceptions reach the caller.
        /// </summary>
        public int GetContactMigrationStatus()
        {
            return _migrationRepository.GetContactMigrationStatus();
        }
        public DateTime GetContactMigrationAbortedAt()
        {
            return _migrationRepository.GetContactMigrationAbortedAt();
        }
        /// <summary>
        /// Passes the mandate id through and returns whatever string the repository produces.
        /// </summary>
        public string CreateFinanceDBbyMandantID(string Mandantid)
        {
            return _migrationRepository.CreateFinanceDBbyMandantID(Mandantid);
        }
        public DateTime GetContactMigrationStartedAt()
        {
            return _migrationRepository.GetContactMigrationStartedAt();
        }
        public DateTime GetContactMigrationCompletedAt()
        {
            return _migrationRepository.GetContactMigrationCompletedAt();
        }
        public void CheckandFinalizeContactMigration(int status, int ClientAppStatus)
        {
            _migrationRepository.CheckandFinalizeContactMigration(status, ClientAppStatus);
        }
        public void UpdateClientAppContactMigrationStatus(int status, int ClientAppStatus)
        {
            _migrationRepository.UpdateClientAppContactMigrationStatus(status, ClientAppStatus);
        }
        /// <summary>
        /// Copies each club row field by field, renaming CMClubId to CMClubID. A null list yields
        /// an empty list. A null element or any other exception discards the rows already copied
        /// and also returns an empty list, so callers cannot tell a failure from having no rows.
        /// </summary>
        private List<ClubIDDTO> MapToClubDTO(List<ClubIDDataModel> clubIDDetailsList)
        {
            try
            {
                if (clubIDDetailsList != null)
                {
                    List<ClubIDDTO> clubIdDtoList = new List<ClubIDDTO>();
                    foreach (ClubIDDataModel Data in clubIDDetailsList)
                    {
                        clubIdDtoList.Add(new ClubIDDTO()
                        {
                            Id = Data.Id,
                            Clubtitle = Data.Clubtitle,
                            status = Data.status,
                            CMClubID = Data.CMClubId,
                            workflow_status = Data.workflow_status,
                            migration_uploadedat = Data.migration_uploadedat,
                            cddf_status = Data.cddf_status,
                            cddf_link = Data.cddf_link,
                            financemigration_status_id = Data.financemigration_status_id,
                            contactmigration_status_id = Data.contactmigration_status_id,
                            cddf_admin_filledon = Data.cddf_admin_filledon,
                            cddf_customer_filledon = Data.cddf_customer_filledon,
                            migration_type = Data.migration_type,
                            cm_mandate_id = Data.cm_mandate_id
                        });
                    }

                    return clubIdDtoList;
                }

                return new List<ClubIDDTO>();
            }
            catch (Exception)
            {
                return new List<ClubIDDTO>();
            }
        }

    }
}
