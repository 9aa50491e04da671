/*
 * Produces an auth token for intermediate server calls, reusing a copy held in the injected
 * application state. GenerateAuthenticationToken probes connectivity and checks the cache. On a
 * miss it builds the license input from the database and environment values, asks the server
 * client for a token, and caches both the token and the refresh token. Any exception that reaches
 * it is logged and turned into string.Empty, so callers get a string, not an exception.
 */
using DataAccess.External.Contract;
using DataAccess.External.LanrelorIntermediateServer.Model;
using DataAccess.SQLite;
using Infrastructure.Cache.Contract;
using NLog;
using Settings;
using System;
using System.Configuration;
using System.Net;
using System.Threading.Tasks;

namespace Applications.Services.AuthTokenGeneration
{
    public class TokenGeneratorService : ITokenGeneratorService
    {
		#region private fields

		private readonly ILanrelorIntermediateServerClient _lanrelorIntermediateServerClient;
        private readonly ILogger _logger;
        private readonly IApplicationState _applicationState;
        private readonly ITokenDetailsRepository _tokenDetailsRepository;
        /// <summary>
        /// The static NLog logger writes the debug and warning lines, while the injected _logger
        /// receives the exception on failure.
        /// </summary>
        private static Logger log = LogManager.GetCurrentClassLogger();
        private const string TokenKey = "FG_SERVER_JWT_TOKEN";
        private const string RefreshTokenKey = "FG_SERVER_JWT_REFRESHTOKEN";

		#endregion

		#region constructor

		public TokenGeneratorService(ILanrelorIntermediateServerClient lanrelorIntermediateServerClient, ILogger logger, IApplicationState applicationState, ITokenDetailsRepository tokenDetailsRepository)
        {
            _lanrelorIntermediateServerClient = lanrelorIntermediateServerClient;
            _logger = logger;
            _applicationState = applicationState;
            _tokenDetailsRepository = tokenDetailsRepository;
        }

		#endregion

		#region public methods

		public string GenerateAuthenticationToken(string appVersion)
        {
            try
            {
                
                // Returns null only when neither probe reaches a host. Every other failure below
                // returns string.Empty, so callers can tell being offline from a failed request.
                if (CheckForInternetConnection())
                {
                    string token = GetTokenFromCache(TokenKey);
                    string refreshToken = GetTokenFromCache(RefreshTokenKey);
                    // A cached token is returned with no check here of its age or validity. A new
                    // one is fetched only when the cache holds none or reading it failed.
                    if(!string.IsNullOrEmpty(token))
                    {
                        return token;
                    }
                    else
                    {
                        log.SetProperty("user", "unknown");
                        log.Debug("Initiated Token Generation");
                        AuthTokenInput authTokenInput = GetLicenseKeyFromDB();
                        if (authTokenInput != null)
                        {
                            // Result blocks until the server call finishes. A failing call throws
                            // an AggregateException, which the outer catch turns into
                            // string.Empty.
                            Task<AuthTokenOutput> getAuthTokenTask = _lanrelorIntermediateServerClient.GetAuthToken(authTokenInput, appVersion);
                            // This runs before Result is read, so the last accessed time is
                            // written even if the token request then fails.
                            _tokenDetailsRepository.UpdateLastAccessedTime();
                            SetTokenInCache(TokenKey, getAuthTokenTask.Result.Token);
                            SetTokenInCache(RefreshTokenKey, getAuthTokenTask.Result.RefreshToken);
                            log.Debug("Token generated successfully");
                            return getAuthTokenTask.Result.Token;
                        }
                        // Reached when the license input is null. GetLicenseKeyFromDB assigns
                        // fields on the repository's result, so a null from the repository throws
                        // there instead and also ends in string.Empty via the catch.
                        return string.Empty;
                    }

                }
                else
                {
                    log.Warn("No Internet connection");
                    return null;
                }
            }
            catch(Exception ex)
            {
                _logger.Error(ex, "Token generation failed.");
                return string.Empty;
            }
        }

        public void UpdateCMClientIDFromDB(string CMClientId)
        {
            _tokenDetailsRepository.UpdateCMClientIDFromDB(CMClientId);
        }

        /// <summary>
        /// Tries to open the configured domain URL. Any exception, including one from a missing
        /// setting, falls back to a fixed public host, so true means some host answered, not
        /// necessarily the intermediate server.
        /// </summary>
        public static bool CheckForInternetConnection()
        {
            try
            {
                string MAINHOST = ConfigurationManager.AppSettings["LanreLorIntermediateServer:DomainUrl"];

                using (var client = new WebClient())
                {
                    using (client.OpenRead(MAINHOST))
                    {
                        return true;
                    }
                }
            }
            catch
            {
                return CheckforInterConnectionEx();
            }
        }

        private static bool CheckforInterConnectionEx()
        {
            try
            {
                const string EXTERNALHOST = "https://google.com";

                using (var client = new WebClient())
                {
                    using (client.OpenRead(EXTERNALHOST))
                    {
                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Adds the app's environment values to the repository's license input and writes its
        /// clientId and client_app_id back through UpdateInstallationId, so every call also updates
        /// the database.
        /// </summary>
        public AuthTokenInput GetLicenseKeyFromDB()
        {
            AuthTokenInput authTokenInput = _tokenDetailsRepository.GetLicenseKeyFromDB();
            authTokenInput.clientInfo = new ClientAppInfo();
            authTokenInput.clientInfo.APPConnectionString = EnvironMentVariables.APPConnectionString;
            authTokenInput.clientInfo.AppVersion = EnvironMentVariables.AppVersion;
            authTokenInput.clientInfo.CMVersion = EnvironMentVariables.CMVersion;
            authTokenInput.clientInfo.OSInfo = EnvironMentVariables.OSInfo;
            authTokenInput.clientInfo.AppInstallPath = EnvironMentVariables.AppInstallPath;
            _tokenDetailsRepository.UpdateInstallationId(authTokenInput.clientId, authTokenInput.client_app_id);

            return authTokenInput;

        }

        public string GetCMClientIDFromDB()
        {
            return _tokenDetailsRepository.GetCMClientIDFromDB();
        }

		#endregion

		#region private methods

		/// <summary>
		/// Returns string.Empty both when the key is absent and when reading throws, so an empty
		/// result means no usable token.
		/// </summary>
		private string GetTokenFromCache(string key)
        {
            try
            {
                if (_applicationState.IsKeyAvailable(key))
                {
                    return _applicationState.GetValue<string>(key);
                }
                return string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// If SetValue throws, the key is removed and the set is retried once. An exception from
        /// the retry is not caught here and reaches GenerateAuthenticationToken's catch.
        /// </summary>
        private void SetTokenInCache(string key, string value)
        {
            try
            {
                _applicationState.SetValue(key,value);
            }
            catch
            {
                _applicationState.RemoveValue(key);
                _applicationState.SetValue(key, value);
            }
        }

		#endregion
	}
}
