/*
 * Declares migration of contact and finance data for a club and mandate. It covers sending data
 * files, reading club lists, tracking status and timestamps, and checks on tables and CDDF
 * publication. Contact and finance members mostly come in matching pairs.
 */
using Applications.DTO.ErrorHandlers;
using Applications.DTO.Registration;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Applications.Services.Migration.Contract
{
    public interface IMigrationService
    {
        Task<ErrorHandlerDTO> SendContactsDataFile(string cmClubId,string cm_mandateId,string appVersion);
        Task<ErrorHandlerDTO> SendFinancesDataFile(string cmClubId,string cm_mandateId, string appVersion);
        List<ClubIDDTO> GetMandateClubData();
        List<ClubIDDTO> GetContactMigrationData();
        List<ClubIDDTO> GetFinanceMigrationData();

        string GetFileNameForSendingContacts(string cmClubId);
        string GetFileNameForSendingFinances(string cmClubId);

        int GetCountOfCcustomers(string dbFile);
        Task<bool> GetMigrationData(string appVersion);

        void SetMigrationStatusInDb(string cmClubId, int Status);
        int GetContactMigrationStatus();
        /// <summary>
        /// The contact pair returns nothing, while the finance pair,
        /// CheckandFinalizeFinanceMigration and UpdateClientAppFinanceMigrationStatus, returns
        /// bool, so only finance callers see an outcome.
        /// </summary>
        void CheckandFinalizeContactMigration(int Status,int clientAppStatus);
        void UpdateClientAppContactMigrationStatus(int Status,int clientAppStatus);

        /// <summary>
        /// DateTime is a value type, so these getters cannot return null; an event that has not
        /// happened must be shown by some DateTime value.
        /// </summary>
        DateTime GetContactMigrationAbortedAt();
        DateTime GetContactMigrationStartedAt();
        DateTime GetContactMigrationCompletedAt();

        DateTime GetFinamceMigrationAbortedAt();
        DateTime GetFinamceMigrationCompletedAt();
        DateTime GetFinamceMigrationStartedAt();

        int GetFinanceMigrationStatus();
        void SetFinanceMigrationStatusInDb(string cmClubId,int Status);
        bool CheckandFinalizeFinanceMigration(int status, int clientAppStatus);
        bool UpdateClientAppFinanceMigrationStatus(int Status, int clientAppStatus);
        /// <summary>
        /// Returns int, not bool, and takes different parameters from
        /// IVersionControlService.IsTableAvailable.
        /// </summary>
        int IsTableAvailable(string value, string tableName);
        string CreateFinanceDBbyMandantID(string Mandantid);
        bool IsContactCDDFPublished();
        bool IsFinanceCDDFPublished();
        bool IsContactCDDFPublishedEX();
    }
}
