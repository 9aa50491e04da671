/*
 * Connects the local status store to the remote intermediate server. Local reads, resets and
 * migration state are handed straight to the status repository. Each remote call generates an
 * authentication token from the app version, sends it with the request, and saves any non-null
 * server data through InsertData. LastUpdatedTime turns the stored timestamp into a fixed format
 * and is used as the "since" marker in IsServerDataChanged. Most failures come back as null or
 * false instead of raising an exception, so callers must check for those values.
 */
using Applications.DTO.Registration;
using Applications.Services.AuthTokenGeneration;
using DataAccess.External;
using DataAccess.External.Contract;
using DataAccess.External.LanrelorIntermediateServer.Model;
using DataAccess.SQLite;
using DataAccess.SQLite.Status.Contract;
using NLog;
using System;
using System.Threading.Tasks;

namespace Applications.Services.ServerData
{
    public class ServerDataService : Contract.IServerDataService
    {
        private readonly ILanrelorIntermediateServerClient _lanrelorIntermediateServerClient;
        private readonly ILogger _logger;
        private readonly IStatusDetailRepository _statusDetailRepository;
        private readonly ITokenGeneratorService _tokenGeneratorService;

        public ServerDataService(ILanrelorIntermediateServerClient lanrelorIntermediateServerClient, ILogger logger, IStatusDetailRepository statusDetailRepository, ITokenGeneratorService tokenGeneratorService)
        {
            _lanrelorIntermediateServerClient = lanrelorIntermediateServerClient;
            _logger = logger;
            _statusDetailRepository = statusDetailRepository;
            _tokenGeneratorService = tokenGeneratorService;
        }

        public int GetStatusFromDB()
        {

            return _statusDetailRepository.GetStatus();

        }

        public bool RemoveLocalDB()
        {
            return _statusDetailRepository.RemoveLocalDB();
        }

        /// <summary>
        /// failedTable is passed by ref so that the repository can write back which table it found
        /// missing; this method only forwards it.
        /// </summary>
        public bool IsPrerequisitesAvailable(ref string failedTable)
        {
            return _statusDetailRepository.IsPrerequisitesAvailable(ref failedTable);
        }

        /// <summary>
        /// The return value is always true; an exception from the repository reaches the caller
        /// instead of turning into false.
        /// </summary>
        public bool ResetUpdatedTime()
        {
            _statusDetailRepository.ResetUpdatedTime();
            return true;
        }

        public string LastUpdatedTime()
        {
            // The stored value is parsed with DateTime.Parse using the current culture. A null or
            // unparseable value throws, and the catch below turns that into a null result.
            var updatedTime = _statusDetailRepository.GetLastUpdated();
            try
            {
                updatedTime = DateTime.Parse(updatedTime).ToString("yyyy-MM-dd HH:mm:ss");
                return updatedTime;
            }
            catch (Exception ex)
            {
                var error = ex.Message;
                return null;
            }
        }

        public ClientAppStatusInput GetClientAppMigrationStatus() 
        {
            return _statusDetailRepository.GetClientAppMigrationStatus();
        }

        public async Task<ClientAppStatusOutput> SendMigrationStatus(ClientAppStatusInput clientapp, string appVersion)
        {
            ClientAppStatusOutput serverdata = null;

            // A null or empty status is replaced with "0" before sending. This changes the
            // caller's object in place.
            if (clientapp.financemigration_status == null || clientapp.financemigration_status == string.Empty)
            {
                clientapp.financemigration_status = "0";
            }
            if (clientapp.contactmigration_status == null || clientapp.contactmigration_status == string.Empty)
            {
                clientapp.contactmigration_status = "0";
            }

            // Any failure while creating the token or sending leaves serverdata as null, so null
            // is what the caller gets.
            try
            {
                var token = _tokenGeneratorService.GenerateAuthenticationToken(appVersion);
                serverdata = await _lanrelorIntermediateServerClient.SendMigrationStatus(clientapp, token, appVersion).ConfigureAwait(false);
            }
            catch (Exception ex)
            {

            }

            return serverdata;
        }

        public async Task<ServerDataDetails> GetServerData(string appVersion)
        {
            ServerDataDetails serverData = null;
            try
            {
                var token = _tokenGeneratorService.GenerateAuthenticationToken(appVersion);
                    serverData = await _lanrelorIntermediateServerClient.GetDataFromServer(token, appVersion)
                   .ConfigureAwait(false);
                // Only a non-null response is saved. If InsertData throws after a successful
                // fetch, the error is logged and the fetched data is still returned.
                if (serverData != null)
                    _statusDetailRepository.InsertData(serverData);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failed to get or store server data.");
            }
           
            return serverData;
        }

        public ServerDataDetails IsServerDataChanged(string appVersion)
        {
            ServerDataDetails serverData = null;
            try
            {
                var token = _tokenGeneratorService.GenerateAuthenticationToken(appVersion);
                // LastUpdatedTime() may be null here and is passed through unchanged. Reading
                // result.Result blocks until the task finishes, and a failure there surfaces as an
                // AggregateException, which the catch turns into null.
                var result = _lanrelorIntermediateServerClient.GetDataFromServerEX(token, appVersion, LastUpdatedTime());
                if (result.Result != null)
                {
                    _statusDetailRepository.InsertData(result.Result);
                    serverData = result.Result;
                }
            }
            catch (Exception e)
            {
                return null;
            }
            return serverData;
        }

        /// <summary>
        /// Returns false when the repository reset throws, so callers can tell that the reset
        /// failed.
        /// </summary>
        public bool ResetMigration()
        {
            try
            {
                _statusDetailRepository.PerformMigrationReset();
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public void UpdateLastAccessed()
        {
            _statusDetailRepository.UpdateLastAccessed();
        }
    }
}
