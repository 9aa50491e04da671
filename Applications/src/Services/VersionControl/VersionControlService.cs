/*
 * Checks versions against the intermediate server and runs SQL that the server supplies against
 * the local database. GetVersionData maps the local version DTO into a request input, sends it,
 * and maps the server's output back into a ServerVersionDTO. The remaining methods read the local
 * configuration or execute queries through the version details repository.
 */
using Applications.DTO.Version;
using Applications.Services.AuthTokenGeneration;
using DataAccess.External;
using DataAccess.External.Contract;
using DataAccess.External.LanrelorIntermediateServer.Model;
using DataAccess.SQLite;
using NLog;
using System;

namespace Applications.Services.VersionControl
{
    public class VersionControlService : Contract.IVersionControlService
    {
        private readonly ILanrelorIntermediateServerClient _lanrelorIntermediateServerClient;
        private readonly ILogger _logger;
        private readonly ITokenGeneratorService _tokenGeneratorService;
        private readonly IVersionDetailsRepository _versionDetailsRepository;

        public VersionControlService(ILanrelorIntermediateServerClient lanrelorIntermediateServerClient, ILogger logger, ITokenGeneratorService tokenGeneratorService, IVersionDetailsRepository versionDetailsRepository)
        {
            _lanrelorIntermediateServerClient = lanrelorIntermediateServerClient;
            _logger = logger;
            _tokenGeneratorService = tokenGeneratorService;
            _versionDetailsRepository = versionDetailsRepository;
        }

        public ServerVersionDTO GetVersionData(VersionDetailsDTO versionDetailsDTO, string appVersion)
        {
            var param = _tokenGeneratorService.GenerateAuthenticationToken(appVersion);
            // Blocks synchronously on the task's Result. Nothing here catches errors, so a failed
            // send reaches the caller wrapped in an AggregateException.
            var response = _lanrelorIntermediateServerClient.SendVersionDetails(MapDto(versionDetailsDTO), "", appVersion);
            return MapToDTO(response.Result);
        }

        public int IsTableAvailable(string query)
        {
            return _versionDetailsRepository.IsTableAvailable(query);
        }

        /// <summary>
        /// Copies every field of the server output one to one. A null response would throw here.
        /// </summary>
        ServerVersionDTO MapToDTO(VersionDetailsOutput versionDetails)
        {
            return new ServerVersionDTO
            {
                api_version = versionDetails.api_version,
                app_location = versionDetails.app_location,
                app_version = versionDetails.app_version,
                db_query = versionDetails.db_query,
                db_version = versionDetails.db_version,
                message = versionDetails.message,
                updater_version = versionDetails.updater_version
            };
        }
        /// <summary>
        /// Only the api, app and db versions are sent to the server.
        /// </summary>
        VersionDetailsInput MapDto(VersionDetailsDTO versionDTO)
        {
            return new VersionDetailsInput
            {
                api_version = versionDTO.api_version,
                app_version = versionDTO.app_version,
                db_version = versionDTO.db_version
            };
        }

        public string GetDbVersion()
        {
           // Reads the configuration entry stored under the key "db_version".
           return  _versionDetailsRepository.GetConfigValueByParam("db_version");
        }

        /// <summary>
        /// Returns the number of rows the repository reports. Any exception gives 0, so a 0 result
        /// can mean no rows changed or that the query failed.
        /// </summary>
        public int ExecuteQueryFromServer(string query)
        {
            var rowsAffected = 0;
            try
            {
                rowsAffected = _versionDetailsRepository.ExecuteQueryFromServer(query);
            }
            catch (Exception e)
            {
            }
            return rowsAffected;
        }
    }
}
