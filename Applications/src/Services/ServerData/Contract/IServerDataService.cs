/*
 * Declares exchanges of server data and migration status for the client app, plus resets of the
 * migration, the update time and the local database. Each reset reports its result as a bool.
 */
using DataAccess.External.LanrelorIntermediateServer.Model;
using System.Threading.Tasks;

namespace Applications.Services.ServerData.Contract
{
    public interface IServerDataService
    {
        int GetStatusFromDB();
        Task<ServerDataDetails> GetServerData(string appVersion);
        ServerDataDetails IsServerDataChanged(string appVersion);
        Task<ClientAppStatusOutput> SendMigrationStatus(ClientAppStatusInput clientApp,string appVersion);

        bool ResetMigration();
        void UpdateLastAccessed();
        /// <summary>
        /// failedTable is passed by ref, so an implementation can hand a table name back beside the
        /// bool result.
        /// </summary>
        bool IsPrerequisitesAvailable(ref string failedTable);
        ClientAppStatusInput GetClientAppMigrationStatus();
        bool ResetUpdatedTime();
        bool RemoveLocalDB();
    }
}
