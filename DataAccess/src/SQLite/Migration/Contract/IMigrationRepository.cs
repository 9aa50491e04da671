/*
 * Declares the migration storage contract for club IDs, contact migration and finance migration.
 * It exposes methods that return ClubIDDataModel lists, store server output models, set and read
 * integer status codes, report start, abort and completion times as DateTime values, and return
 * bool results for finalize, update and clear steps. Callers depend only on these signatures, so
 * any implementation can be swapped in.
 */
using DataAccess.External.LanrelorIntermediateServer.Model;
using DataAccess.Model.Registration;
using System;
using System.Collections.Generic;

namespace DataAccess.SQLite.Migration.Contract
{
    public interface IMigrationRepository
    {
       
        List<ClubIDDataModel> GetClubIDsfromDB();

        List<ClubIDDataModel> GetContactMigrationData();

        List<ClubIDDataModel> GetFinanceMigrationData();

        void InsertMigrateData(DataAccess.External.LanrelorIntermediateServer.Model.MigrationDetailsOutput migrationDetailsOutput);

        /// <summary>
        /// migrationType is a plain string, so callers and implementations must agree on its
        /// values.
        /// </summary>
        void InsertClubMigrationData(DataAccess.External.LanrelorIntermediateServer.Model.MigrateDataServerOutput migrateDataServerOutput, string migrationType);

        /// <summary>
        /// Status is a bare int rather than an enum, so the meaning of each code is fixed by the
        /// implementation.
        /// </summary>
        void SetMigrationStatusInDb(string cmClubId, int Status);
        int GetContactMigrationStatus();

        bool CheckandFinalizeContactMigration(int Status, int clientAppStatus);

        bool UpdateClientAppContactMigrationStatus(int Status, int clientAppStatus);

        bool ClearMigrationData();

        bool ClearMigrationData_finance();

        DateTime GetContactMigrationAbortedAt();
        DateTime GetContactMigrationStartedAt();
        DateTime GetContactMigrationCompletedAt();
        /// <summary>
        /// The spelling Finamce is part of these member names, so implementers and callers must
        /// match it exactly.
        /// </summary>
        DateTime GetFinamceMigrationAbortedAt();
        DateTime GetFinamceMigrationCompletedAt();
        DateTime GetFinamceMigrationStartedAt();

        int GetFinanceMigrationStatus();
        void SetFinanceMigrationStatusInDb(string cmClubId, int Status);

        bool CheckandFinalizeFinanceMigration(int status, int clientAppStatus);

        bool UpdateClientAppFinanceMigrationStatus(int Status, int clientAppStatus);

        bool RevertMigrationStatusToExported(string type, string mandateId);
        /// <summary>
        /// Returns an int rather than a bool, so the caller reads the result's meaning from the
        /// implementation.
        /// </summary>
        int IsTableAvailable(string query, string TavbleName);

        string CreateFinanceDBbyMandantID(string Mandantid);
        bool IsContactCDDFPublished();
        bool IsContactCDDFPublishedEX();
        bool IsFinanceCDDFPublished();
    }

}
