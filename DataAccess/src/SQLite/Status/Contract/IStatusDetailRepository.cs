/*
 * Declares status, client-ID and reset operations. Their results are primitive values or server
 * model types, so callers see no database types through this interface.
 */
using DataAccess.External.LanrelorIntermediateServer.Model;

namespace DataAccess.SQLite.Status.Contract
{
    public interface IStatusDetailRepository
    {
        int GetStatus();
        string GetLastUpdated();
        
        string InsertData(DataAccess.External.LanrelorIntermediateServer.Model.ServerDataDetails serverData);
        
        bool PerformMigrationReset();

        void UpdateLastAccessed();

        void ResetContactMigrationInClientApp(int status);

        ClientAppStatusInput GetClientAppMigrationStatus();

        /// <summary>
        /// failedTable is passed by ref, so an implementation can hand back a table name alongside
        /// the bool result. The caller must pass an assigned string.
        /// </summary>
        bool IsPrerequisitesAvailable(ref string failedTable);

        string GetCMClientIDFromDB();
        void UpdateCMClientIDFromDB(string CMClientId);

        AuthTokenInput GetClientAppMandatorTitles(AuthTokenInput input);

        bool ResetUpdatedTime();
        bool RemoveLocalDB();
    }
}
